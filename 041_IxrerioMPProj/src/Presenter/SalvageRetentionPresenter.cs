/*
 * Drives a salvage-retention dialog. Six radio-button flags stand for one salvage type, and an
 * amount calc box and a restored-material picklist are enabled from whichever flag is set. The
 * constructor runs its steps in a fixed order: texts, the calc box presenter, the flags taken from
 * the model's type, field states, then the toggle command. That order matters because
 * SetFieldStates reads the flags that InitRadioButtons sets. Each radio toggle re-runs
 * SetFieldStates. OKClicked checks the amount against the model's maximum before it writes the
 * chosen type back and closes. Several enable flags are written onto the model's
 * RestoredMaterialPicklistPresenter, which this dialog shares with its parent.
 */
using System.Text.RegularExpressions;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;
using Core.Data.Estimation;
using System.Windows.Input;

namespace Ixrerio.MP.Proj.Presenter
{
    public class SalvageRetentionPresenter : PresenterDialog<SalvageRetentionModel>
    {
        //Used to indicate the calcbox needs focus - new value needs setting to go through
        public delegate void SalvageRetentionCalcBoxFocus();
        /// <summary>
        /// Raised only from OKClicked, after the warning, when the amount is above the maximum. The
        /// null check means no subscriber is required.
        /// </summary>
        public event SalvageRetentionCalcBoxFocus AmountFocus;

        public delegate void ErrorWarningNoParent(string str); //shows custom error/warning
        /// <summary>
        /// Raised only by OKClicked, with the message naming the maximum amount. With no handler
        /// attached the dialog still stays open but shows nothing.
        /// </summary>
        public event ErrorWarningNoParent WarningNoParent;

        /// <summary>
        /// These hold the checked and enabled states. Of the checked flags, only Restored and
        /// NotRestored are also copied onto the model as they change; the other four reach the
        /// model only through SalvageType when OK is clicked.
        /// </summary>
        private bool _amtEnabled, _rbNotRestoredChecked, _rbRestoredChecked, _insuredChecked,
            _salvorChecked, _abandonChecked, _noneChecked, _restoredGroupEnabled, _picklistPercentEnabled;

        private string _cancelButtonText, _title;

        #region RelayCommand
        private ICommand _radioButtonToggledCommand;
        /// <summary>
        /// Set once in InitializeCommands. Executing it runs OnRadioButtonToggled, which recomputes
        /// every enabled state from the current flags.
        /// </summary>
        public ICommand RadioButtonToggledCommand
        {
            [NotNull]
            get { return _radioButtonToggledCommand; }
            [NotNull]
            set { _radioButtonToggledCommand = value; }
        }
        #endregion
        /// <summary>
        /// The order here is required. The flags must be set by InitRadioButtons before
        /// SetFieldStates reads them, and AmountPresenter must exist before the amount is reset to
        /// zero.
        /// </summary>
        public SalvageRetentionPresenter([NotNull] SalvageRetentionModel model)
            : base(model)
        {
            CancelButtonText = RS.GENERIC_CANCEL_BUTTON;
            Title = RS.SALVAGE_RETENTION_TITLE;
            InitSubPresenters();
            InitRadioButtons();
            SetFieldStates();
            InitializeCommands();
        }
        public override void Initialized()
        {
            //Utilize for Unit Tests & dev mode tests
            TestEvents();
        }
        private void InitializeCommands()
        {
            RadioButtonToggledCommand = new RelayCommand(OnRadioButtonToggled);
        }

        //Verify events are coded correctly.
        private void TestEvents()
        {}

        /// <summary>
        /// Each flag is the result of comparing the model's type with one enum value, so at most
        /// one flag ends up true. For example, a type of Restored makes only RestoredCheckedRB
        /// true. An enum value outside these six leaves every flag false.
        /// </summary>
        private void InitRadioButtons()
        {
            NoneChecked = _model.TrItemSalvageType == Core.Data.Estimation.SalvageType.None;
            InsuredChecked = _model.TrItemSalvageType == Core.Data.Estimation.SalvageType.Insured;
            SalvorChecked = _model.TrItemSalvageType == Core.Data.Estimation.SalvageType.Salvor;
            AbandonChecked = _model.TrItemSalvageType == Core.Data.Estimation.SalvageType.Abandoned;
            RestoredCheckedRB = _model.TrItemSalvageType == Core.Data.Estimation.SalvageType.Restored;
            NotRestoredCheckedRB = _model.TrItemSalvageType == Core.Data.Estimation.SalvageType.NotRestored;

            #region Update Shared State
            // Both RMP flags are true only when the type is Restored or NotRestored. For example,
            // Insured disables the items link label and the restored material type.
            _model.RMPPresenter.ItemsLinkLabelIsEnabled = NotRestoredCheckedRB || RestoredCheckedRB; //shared state between this and parent RMP.
            _model.RMPPresenter.ParentItemRestoredMaterialTypeIsEnabled = NotRestoredCheckedRB || RestoredCheckedRB;
            #endregion
        }
        /// <summary>
        /// The calc box follows the model's ReadOnly flag. Its alignment is set to right.
        /// </summary>
        private void InitSubPresenters()
        {
            AmountPresenter = new CalcBoxPresenter(_model.AmountPriceCalcBox);
            AmountPresenter.TextAlign = CoreHorizontalAlignment.Right;
            AmountPresenter.ReadOnly = _model.ReadOnly;
            AmountPresenter.Focus(true); //need to refocus
        }
        /// <summary>
        /// The local readOnly holds the inverse of the model's ReadOnly, so it is true when editing
        /// is allowed. Every enabled state below is combined with it.
        /// </summary>
        public void SetFieldStates() //sets view based on check marked.
        {
            bool readOnly = !_model.ReadOnly;

            //Amount Calcbox
            if (NoneChecked || AbandonChecked || NotRestoredCheckedRB || RestoredCheckedRB) //grayed
            {
                // Only Insured and Salvor keep an amount. Switching from Insured with 50 to
                // Abandon disables the box and writes 0 to the model through AmountDoubleValue.
                AmountEnabled = false;
                AmountDoubleValue = 0;     //updates view.
            }
            else
                AmountEnabled = readOnly;

            //Parent Item Link
            _model.RMPPresenter.ParentItemPresenter.LinkLabelEnabled = _model.RMPPresenter.ItemPresenterList.Count >=
                                _model.RMPPresenter.ParentItemPresenter.ComboBoxItemsCount ? false : readOnly;

            //Restored Group + Picklist
            RestoredGroupEnabled = readOnly && (RestoredCheckedRB || NotRestoredCheckedRB);
            // The restored group is enabled for either restored choice, but the percent picklist
            // only for Restored, and both only while the dialog is editable. The parent item link
            // above is disabled once the item list has at least as many entries as the combo box
            // offers; with 3 items and 3 combo entries it is off.
            PicklistPercentEnabled = readOnly && RestoredCheckedRB;
        }
        /// <summary>
        /// When the amount is above the maximum, the dialog stays open and neither the type nor the
        /// model's OK handling is applied. Otherwise the type is written back before the model's
        /// OKClicked runs, so the model sees the final choice.
        /// </summary>
        public void OKClicked()
        {
            //verify Amount max not crossed.
            if (SysMath.CompareDoubles(_model.AmountDoubleVal, _model.MaxAmount) > 0)
            {
                // "c2" formats the maximum as currency with two decimals in the current culture.
                string errStr = RS.PROJPLSHARED_UI_INVALID_SALVAGE(_model.MaxAmount.ToString("c2"));
                if (WarningNoParent != null)
                    WarningNoParent(errStr);
                if (AmountFocus != null)
                    AmountFocus();
                return;
            }

            // The int from SalvageType is cast back to the enum. This is the only place the four
            // presenter-only flags reach the model.
            _model.TrItemSalvageType = (SalvageType) SalvageType;

            _model.OKClicked();
            CloseWindow();
        }

        /// <summary>
        /// Cancel leaves the model's salvage type as it was. The NotRestored and Restored flags,
        /// however, were already copied to the model as they were toggled.
        /// </summary>
        public void CancelClicked()
        {
            _model.CancelClicked();
            CloseWindow();
        }

        private void OnRadioButtonToggled()
        {
            //Verify which check box is checked and set things like Calcbox read only if none is checked.
            SetFieldStates();
        }
        #region Properties

        //Type of salvage S9008 to S9015
        public int SalvageType
        {
            // The flags are checked in a fixed order, and the first one that is true wins. With no
            // flag set, the result is None. For example, Salvor alone returns the Salvor value.
            get
            {
                if (InsuredChecked)
                    return (int)Core.Data.Estimation.SalvageType.Insured;
                else if (SalvorChecked)
                    return (int)Core.Data.Estimation.SalvageType.Salvor;
                else if (AbandonChecked)
                    return (int)Core.Data.Estimation.SalvageType.Abandoned;
                else if (NotRestoredCheckedRB)
                    return (int)Core.Data.Estimation.SalvageType.NotRestored;
                else if (RestoredCheckedRB)
                    return (int)Core.Data.Estimation.SalvageType.Restored;
                else
                    return (int)Core.Data.Estimation.SalvageType.None; //S9007
            }
        }

        /// <summary>
        /// Created in the constructor from the model's calc box. Its ReadOnly is fixed at that
        /// time.
        /// </summary>
        public CalcBoxPresenter AmountPresenter { get; private set; } //S9020

        public RestoredMaterialPicklistPresenter RMPPresenter
        {
            get { return _model.RMPPresenter; } //S9060
        }

        /// <summary>
        /// Writes straight to the model, then notifies the view.
        /// </summary>
        public double SalvageAmount //S9020 setter for the view
        {
            get { return _model.SalvageAmount; }
            set
            {
                _model.SalvageAmount = value;
                OnChange("SalvageAmount");
            }
        }

        public bool AmountReadOnly //S9020
        {
            get { return _model.AmountReadOnly; }
            set
            {
                _model.AmountReadOnly = value;
                OnChange("AmountReadOnly");
            }
        }

        /// <summary>
        /// OKClicked compares this value with MaxAmount, and SetFieldStates writes 0 through it
        /// when the amount is not allowed.
        /// </summary>
        public double AmountDoubleValue
        {
            get { return _model.AmountDoubleVal; }
            set
            {
                _model.AmountDoubleVal = value;
                OnChange("AmountDoubleValue");
            }
        }

        /// <summary>
        /// Kept only in the presenter; the model never sees it.
        /// </summary>
        public bool AmountEnabled
        {
            get { return _amtEnabled; }
            set
            {
                _amtEnabled = value;
                OnChange("AmountEnabled");
            }
        }

        public bool NotRestoredEnabledRB //S9172
        {
            get { return _model.NotRestoredEnabledRB; }
            set
            {
                _model.NotRestoredEnabledRB = value;
                OnChange("NotRestoredEnabledRB");
            }
        }

        public bool RestoredEnabledRB //S9173
        {
            get { return _model.RestoredEnabledRB; }
            set
            {
                _model.RestoredEnabledRB = value;
                OnChange("RestoredEnabledRB");
            }
        }

        /// <summary>
        /// The value is stored locally and also copied to the model, so the model follows the
        /// Restored choices as they are toggled.
        /// </summary>
        public bool NotRestoredCheckedRB //S9014
        {
            get { return _rbNotRestoredChecked; }
            set
            {
                _rbNotRestoredChecked = value;
                _model.NotRestoredCheckedRB = _rbNotRestoredChecked;
                OnChange("NotRestoredCheckedRB");
            }
        }

        public bool RestoredCheckedRB //S9015
        {
            get { return _rbRestoredChecked; }
            set
            {
                _rbRestoredChecked = value;
                _model.RestoredCheckedRB = _rbRestoredChecked;
                OnChange("RestoredCheckedRB");
            }
        }

        public bool InsuredChecked //S9008
        {
            get { return _insuredChecked; }
            set
            {
                _insuredChecked = value;
                OnChange("InsuredChecked");
            }
        }

        public bool SalvorChecked //S9009
        {
            get { return _salvorChecked; }
            set
            {
                _salvorChecked = value;
                OnChange("SalvorChecked");
            }
        }

        public bool AbandonChecked //S9010
        {
            get { return _abandonChecked; }
            set
            {
                _abandonChecked = value;
                OnChange("AbandonChecked");
            }
        }

        public bool NoneChecked //S9011
        {
            get { return _noneChecked; }
            set
            {
                _noneChecked = value;
                OnChange("NoneChecked");
            }
        }

        public bool RestoredGroupEnabled // S9165
        {
            get { return _restoredGroupEnabled; }
            set
            {
                _restoredGroupEnabled = value;
                OnChange("RestoredGroupEnabled");
            }
        }

        /// <summary>
        /// Also pushed to the shared RMP presenter's PercentEnabled, so the picklist follows
        /// SetFieldStates.
        /// </summary>
        public bool PicklistPercentEnabled // S9166
        {
            get { return _picklistPercentEnabled; }
            set
            {
                _picklistPercentEnabled = value;
                _model.RMPPresenter.PercentEnabled = PicklistPercentEnabled;
                OnChange("PicklistPercentEnabled");
            }
        }

        /// <summary>
        /// Only the constructor sets this; the private setter keeps the view from changing it.
        /// </summary>
        public string CancelButtonText //S9175
        {
            get { return _cancelButtonText; }
            private set
            {
                _cancelButtonText = value;
                OnChange("CancelButtonText");
            }
        }

        /// <summary>
        /// Raises no change notice, so it holds the value set in the constructor.
        /// </summary>
        public string Title //S9176
        {
            get { return _title; }
            private set { _title = value; }
        }

        /// <summary>
        /// Reads the model's flag on each access. It is the same flag that gates AmountEnabled and
        /// the restored controls.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _model.ReadOnly; }
        }

        #endregion
    }
}
