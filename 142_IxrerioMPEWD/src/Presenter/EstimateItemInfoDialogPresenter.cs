using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
    /// <summary>
    ///  The presenter for the activity info form
    /// </summary>
    /// <seealso cref="EstimateItemInfoDialogModel"/>
    public class EstimateItemInfoDialogPresenter : PresenterDialog<EstimateItemInfoDialogModel>
    {
        /// <summary>
        /// The model must not be null; the commands are built here so they exist before any binding
        /// reads them.
        /// </summary>
        public EstimateItemInfoDialogPresenter([NotNull]EstimateItemInfoDialogModel model)
            : base(model)
        {
            InitializeCommands();
        }

        /// <summary>
        /// Perform any UI initializations in this call
        /// </summary>
        public override void Initialized()
        {
        }

        #region Properties
        /// <summary>
        /// If the ShowLaborInfoDialog isn't set to a valid value to Launch this Presenter, the LaborInfo button is set disabled.
        /// </summary>
        [CanBeNull]
        public Action<LaborInfoDialogPresenter> ShowLaborInfoDialog { get; set; }

        /// <summary>
        /// If the ShowMaterialInfoDialog isn't set to a valid value to Launch this Presenter, the MaterialInfo button is set disabled.
        /// </summary>
        [CanBeNull]
        public Action<MaterialInfoDialogPresenter> ShowMaterialInfoDialog { get; set; }

        /// <summary>
        /// If the ShowActivityInfoDialog isn't set to a valid value to Launch this Presenter, the ActivityInfo button is set disabled.
        /// </summary>
        [CanBeNull]
        public Action<ItemActivityPresenter> ShowActivityInfoDialog { get; set; }

        #region Commands

        /// <summary>
        /// Launches <see cref="LaborInfoDialogPresenter"/>
        /// </summary>
        [NotNull]
        public RelayCommandBase LaborInfoCommand { get; private set; }

        /// <summary>
        /// Laucnhes <see cref="ItemActivityPresenter"/>
        /// </summary>
        [NotNull]
        public RelayCommandBase ActivityInfoCommand { get; private set; }

        /// <summary>
        /// Launches <see cref="MaterialInfoDialogPresenter"/>
        /// </summary>
        [NotNull]
        public RelayCommandBase MaterialInfoCommand { get; private set; }

        /// <summary>
        /// Close the form without updating the ImageDefinition object
        /// </summary>
        [NotNull]
        public RelayCommandBase CloseCommand { get; private set; }
        #endregion

        #region Models Mapped Properties

        /// <summary>
        /// UI is only in display mode and no data modifications allowed
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Category of ImageDefinition object
        /// </summary>
        [NotNull]
        public string Category
        {
            get { return _model.Category; }
        }

        /// <summary>
        /// Selector of ImageDefinition object
        /// </summary>
        [NotNull]
        public string Selector
        {
            get { return _model.Selector; }
        }

        /// <summary>
        /// Default Activity of ImageDefinition object
        /// </summary>
        [NotNull]
        public string DefaultActivity
        {
            get { return _model.DefaultActivity; }
        }

        /// <summary>
        /// Description of ImageDefinition object
        /// </summary>
        [NotNull]
        public string Description
        {
            get { return _model.Description; }
        }

        /// <summary>
        /// Calculation of ImageDefinition object
        /// </summary>
        [NotNull]
        public string Calculation
        {
            get { return _model.Calculation; }
        }

        /// <summary>
        /// Unit Code of ImageDefinition object
        /// </summary>
        [NotNull]
        public string UnitCode
        {
            get { return _model.UnitCode; }
        }

        /// <summary>
        /// Price Attributes of ImageDefinition object
        /// </summary>
        [NotNull]
        public string PriceAttributes
        {
            get { return _model.PriceAttributes; }
        }

        ///<summary>Depreciation Life Expectancy of ImageDefinition object as a string</summary>
        ///<remarks>For mulitple prices this will be set to the first price</remarks>
        [NotNull]
        public string LifeExpectancy
        {
            get { return _model.LifeExpectancy; }
        }

        ///<summary>Depreciation Maximum Percentage of ImageDefinition object as a string</summary>
        ///<remarks>For mulitple prices this will be set to the first price</remarks>
        [NotNull]
        public string MaxDepreciation
        {
            get { return _model.MaxDepreciation; }
        }

        /// <summary>
        /// IncludedInStrLineDeprec should be displayed
        /// <see cref="ShowMarketCondition"/>
        /// </summary>
        [NotNull]
        public string IncludeInStrtLineDeprec
        {
            get { return _model.IncludeInStrtLineDeprec; }
        }

        /// <summary>
        /// Is MarketCondition property available for the ImageDefiniton (narrowest scope)
        /// </summary>
        public bool ShowMarketCondition
        {
            get { return _model.ShowMarketCondition; }
        }

        /// <summary>
        /// IncludedInStrLineDeprec should be displayed, narrower than ShowMarketCondition
        /// <see cref="ShowMarketCondition"/>
        /// </summary>
        public bool ShowHousingAdjCondition
        {
            get { return _model.ShowHousingAdjCondition; }
        }

        /// <summary>
        /// List of Activities and there Category/Selector code to bind against
        /// </summary>
        [NotNull]
        public ObservableCollection<EstimateItemInfoDialogModel.ActivityInfoModel> ActivityInfoModels
        {
            get
            {
                return _model.ActivityInfoModels;
            }
        }

        /// <summary>
        /// Value of SelectedItem in List of Activities, can be null if Activities is empty
        /// </summary>
        [CanBeNull]
        public EstimateItemInfoDialogModel.ActivityInfoModel SelectedActivityRow
        {
            get
            {
                return _model.SelectedItemActivity;
            }

            set
            {
                // A row with no Doc cannot open any of the three sub-dialogs, so all are disabled,
                // which is also the state when the list is empty.
                if (value == null || value.Doc == null)
                {
                    LaborInfoCommand.IsEnabled = false;
                    MaterialInfoCommand.IsEnabled = false;
                    ActivityInfoCommand.IsEnabled = false;
                }
                else
                {
                    LaborInfoCommand.IsEnabled = true;
                    MaterialInfoCommand.IsEnabled = true;
                    ActivityInfoCommand.IsEnabled = true;
                }

                // The model is updated after the command states, so a binding reacting to the
                // selection already sees the right enablement.
                _model.SelectedItemActivity = value;
            }
        }
        #endregion
        #endregion

        #region Methods

        private void InitializeCommands()
        {
            CloseCommand = new RelayCommand(OnClose);
            LaborInfoCommand = new RelayCommand(OnLaborInfo);
            ActivityInfoCommand = new RelayCommand(OnActivityInfo);
            MaterialInfoCommand = new RelayCommand(OnMaterialInfo);

            //set initial value.
            LaborInfoCommand.IsEnabled = false;
            ActivityInfoCommand.IsEnabled = false;
            MaterialInfoCommand.IsEnabled = false;
        }

        private void OnLaborInfo()
        {
            if (SelectedActivityRow != null)
            {
                LaborInfoDialogModel model = new LaborInfoDialogModel(SelectedActivityRow.Doc, IsReadOnly);
                LaborInfoDialogPresenter presenter = new LaborInfoDialogPresenter(model);
                // RunAction is called even when no handler was set; the null check is left to that
                // extension.
                ShowLaborInfoDialog.RunAction(presenter);
            }
        }

        private void OnActivityInfo()
        {
            if (SelectedActivityRow != null)
            {
                // The activity dialog gets the whole transfer item plus the selected activity,
                // while labor and material get only the activity Doc and IsReadOnly.
                ItemActivityModel model = new ItemActivityModel(_model.EDPL.ED.Xm8State, true, _model.TransferItem, SelectedActivityRow.Doc, _model.EDPL.PL, _model.EDPL);
                ItemActivityPresenter presenter = new ItemActivityPresenter(model);
                ShowActivityInfoDialog.RunAction(presenter);
            }
        }

        private void OnMaterialInfo()
        {
            if (SelectedActivityRow != null)
            {
                MaterialInfoDialogModel model = new MaterialInfoDialogModel(SelectedActivityRow.Doc, IsReadOnly);
                MaterialInfoDialogPresenter presenter = new MaterialInfoDialogPresenter(model);
                ShowMaterialInfoDialog.RunAction(presenter);
            }
        }

        private void OnClose()
        {
            // Closing is always reported as false since this dialog only displays information.
            DialogResult = false;
            CloseWindow();
        }
        #endregion
    }
}
