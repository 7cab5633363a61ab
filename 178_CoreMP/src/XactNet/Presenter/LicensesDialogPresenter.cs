using System;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.MP.XactNet.Model;
using Core.Data.XactNet;
using Core.Data.Res;
using System.Windows.Controls;

namespace Core.MP.XactNet.Presenter
{
    /// <summary>
    /// This class is used to show a dialog that allows the user to select the products and quantities of licenses to be
    /// added or removed from the SP-S installation.
    /// </summary>
    public class LicensesDialogPresenter : PresenterDialog<LicensesDialogModel>
    {
        [NotNull] private string _windowTitle;
        [NotNull] private string _instructions;
        [NotNull] private ButtonListModel _buttonList;
        [NotNull] private ObservableCollection<InstallInfo> _productsList;
        [NotNull] private readonly ButtonController _nextButton;

        /// <summary>True if there was not an error in the Init function, false otherwise.</summary>
        public bool NoWarnings { get; private set; }

        /// <summary>
        /// The three buttons are added in Back, Next, Cancel order and laid out horizontally; only
        /// Next is kept in a field because SetFieldStates toggles it.
        /// </summary>
        public LicensesDialogPresenter([NotNull] LicensesDialogModel model) : base(model)
        {
            ProductsList = new ObservableCollection<InstallInfo>();
            ButtonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
            ButtonList.ButtonList.Add(new ButtonController(true, "< "+RS.BACK, BackButtonClick));
            ButtonList.ButtonList.Add(_nextButton = new ButtonController(true, RS.NEXT + " >", NextButtonClick));
            ButtonList.ButtonList.Add(new ButtonController(true, RS.CANCEL, CancelButtonClick));
        }

        public override void Initialized()
        {
            // Init runs here rather than in the constructor so ShowWarning, assigned after
            // construction, can report an empty or invalid product list.
            NoWarnings = Init();
        }

        public System.Action<string> ShowWarning;

        public System.Action<ChangeLicensesDialogPresenter> ShowChangeLicensesDialog;
        
        [NotNull]
        public string Instructions => _instructions;

        [NotNull]
        public string WindowTitle => _windowTitle;

        [NotNull]
        public ObservableCollection<InstallInfo> ProductsList
        {
            get { return _productsList; }
            set
            {
                _productsList = value;
                OnChange(nameof(ProductsList));
            }
        }

        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            [NotNull]
            set
            {
                _buttonList = value;
                OnChange(nameof(ButtonList));
            }
        }

        private bool Adding => _model.Adding;

        private bool XactNet => _model.VelmeRo;

        [NotNull]
        public InstallReturnState ReturnState
        {
            get
            {
                return _model.ReturnState;
            }
            set
            {
                _model.ReturnState = value;
            }
        }

        [NotNull] private InstallData InstallData => _model.InstallData;

        [NotNull]
        private ICoreState CoreState => _model.CoreState;

        /// <summary>True if there is not an error, false otherwise.</summary>
        private bool Init()
        {
            // Set the window title and text boxes (depends on adding or removing)
            _windowTitle = Adding ? RS.ADD_LICENSES_DIALOG_TITLE : RS.REMOVE_LICENSES_DIALOG_TITLE;
            _instructions = string.Format("{0}  {1}", RS.INSTALLED_PRODUCTS, Adding ? RS.DOUBLE_CLICK_TO_ADD_LICENSES : RS.DOUBLE_CLICK_TO_REMOVE_LICENSES);
            // Set the config doc.
            ConfigDoc configDoc;
            IConfig config = CoreState.CoreTables.Config;
            // If no config document is stored, an empty one is used, so a remove dialog then fails
            // the installed-code check below.
            if (!config.Get(out configDoc))
            {
                configDoc = new ConfigDoc();
            }

            // If this is a remove dialog and there are no products in the system, return an error.
            if (!Adding && configDoc.InstalledCode.Length <= 0)
            {
                if (ShowWarning != null)
                {
                    ShowWarning(RS.ERR_23011);
                }

                ReturnState = InstallReturnState.Cancel;
                return false;
            }

            ProductList prodList = InstallData.ProductList;

            foreach (ProductData prod in prodList)
            {
                ValidateAndAddData(prod, configDoc);
            }

            // If there are no products in the list return an error.
            if (ProductsList.Count == 0)
            {
                if (ShowWarning != null)
                {
                    ShowWarning(Adding ? RS.ERR_23010 : RS.ERR_23011);
                }

                ReturnState = InstallReturnState.Cancel;
                return false;
            }

            SetFieldStates();
            return true;
        }

        /// <summary>
        /// Returns true only when the product was added to ProductsList. Each check below drops the
        /// product silently, so the order only decides which reason applies first.
        /// </summary>
        internal bool ValidateAndAddData([NotNull] ProductData prod, [NotNull] ConfigDoc configDoc)
        {
            // Skip licensed product ids other than the application itself.
            if (prod.SuiteID != InstallData.AppID && BuildType.LicensedProductIDs.ContainsKey(prod.SuiteID))
            {
                return false;
            }
            // The license profile is skipped.
            if (prod.SuiteID == 69)
            {
                return false;
            }

            ProfileRecord profile;
            ICoreTables tables = CoreState.CoreTables;
            if (!tables.Profile.Get(prod.SuiteID, out profile))
            {
                return false;
            }

            //If there is an application profile record in the db and we're not adding then we may 
            //have an id change. We use the application id to retrieve the profile record with the old id.
            if (!Adding && profile.Application == ApplicationEnum.Jalterel)
            {
                if (!tables.Profile.Get(InstallData.AppID, out profile))
                {
                    return false;
                }
            }

            // Only system profiles are product packages.
            if (!profile.IsSystemProfile)
            {
                return false;
            }

            // If the profile is not in the installed profile table, do not add it to the dialog.
            if (!tables.InstalledProfile.Exists(profile.ID))
            {
                return false;
            }

            // Get the allowed license count for the application of the profile.
            LicenseCount allowed = configDoc.GetAllowed(profile.Application);

            LicenseCounts licenseCounts = new LicenseCounts(prod.Licenses);
            // Assigned is seeded with the allowed count from the config, so Unassigned and the
            // AtLeast checks below reflect what is already licensed.
            licenseCounts.SetAssigned(allowed);
            // In AltaBex mode only product 205 is offered and the count checks are skipped;
            // otherwise 205 is always excluded.
            if (InstallData.IsAltaBex)
            {
                if (prod.SuiteID != 205)
                {
                    return false;
                }
            }
            else
            {
                if (prod.SuiteID == 205)
                {
                    return false;
                }
                // Unlimited licenses can't be changed; a zero allowance is dropped only for
                // products other than the application itself.
                if ((allowed.IsUnlimited) || (prod.SuiteID != InstallData.AppID && allowed.IsZero))
                {
                    return false;
                }
                // Adding needs at least one unassigned license to hand out; removing needs at
                // least two assigned, so removing can never take a product below one.
                if (Adding ? !licenseCounts.Unassigned.AtLeastOne : !licenseCounts.Assigned.AtLeastTwo)
                {
                    return false;
                }
            }

            // Everything checked out, so add to the item.
            InstallInfo info = new InstallInfo(licenseCounts) { Product = profile.Name, ID = prod.SuiteID };

            info.DisplayText = MakeDisplayText(info);
            ProductsList.Add(info);
            return true;
        }

        /// <summary>
        /// Button next should be enabled if any item has a requested license count that is not zero.
        /// </summary>
        private void SetFieldStates()
        {
            // Null entries are skipped. Next stays disabled until some product has a nonzero
            // requested count.
            _nextButton.IsEnabled = ProductsList.Any(info => info != null && !info.Requested.IsZero);
        }
        
        [NotNull]
        private static string MakeDisplayText([NotNull] InstallInfo info)
        {
            LicenseCount count = info.Licenses.Assigned;
            // Chooses the singular word for exactly one license, e.g. "Name (1 license)" versus
            // "Name (3 licenses)".
            string name = count.IsOne ? RS.LICENSE : RS.LICENSES;
            string displayText = $"{info.Product} ({count.Value} {name})";

            return displayText;
        }

        /// <summary>Called when the Back button is pressed.</summary>
        internal void BackButtonClick()
        {
            ReturnState = InstallReturnState.Back;
            CloseWindow();
        }

        /// <summary>Called when the Next button is pressed.</summary>
        internal void NextButtonClick()
        {
            // Only products with a nonzero request go into the selection list.
            foreach (InstallInfo info in ProductsList)
            {
                LicenseCount requested = info.Requested;
                if (!requested.IsZero)
                {
                    InstallData.SelectionList.Add(info.ID, requested, true);
                }
            }
            // Only an XactNet add goes through the assigned/unassigned check; every other case
            // goes straight to UpdateBoth.
            ReturnState =Adding && XactNet ? InstallReturnState.CheckAssignedUnassigned : InstallReturnState.UpdateBoth;

            CloseWindow();
        }

        /// <summary>Called when the Cancel button is pressed.</summary>
        internal void CancelButtonClick()
        {
            ReturnState = InstallReturnState.Cancel;
            CloseWindow();
        }

        /// <summary>
        /// Function called when user double clicks on an item in the installed products list. idNum is the profile id
        /// of the product the user double clicked on.
        /// </summary>
        public void ProductsListDoubleClick(int idNum)
        {
            int index = -1;
            InstallInfo info;
            // The loop doesn't stop at a match, so if two entries share an id the last one is
            // used.
            for (int i = 0; i < ProductsList.Count; ++i)
            {
                info = ProductsList[i];
                if (info.ID == idNum)
                {
                    index = i;
                }
            }

            if (index < 0)
            {
                // An id not in the list is ignored.
                return;
            }

            InstallInfo binding = ProductsList[index];
            ChangeLicensesDialogModel model = new ChangeLicensesDialogModel(Adding, binding, CoreState);
            ChangeLicensesDialogPresenter changeLicensesDialogPresenter = new ChangeLicensesDialogPresenter(model);
            ShowChangeLicensesDialog?.Invoke(changeLicensesDialogPresenter);

            // The item changed by the change-licenses dialog is written back at its own index so
            // the ObservableCollection raises a replace and the list shows the new text.
            binding.DisplayText = MakeDisplayText(binding);
            ProductsList[index] = binding;
            SetFieldStates();
        }
    }
}
