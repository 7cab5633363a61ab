/*
 * Backs a vendor invoice screen by copying fields from a VendorInvoiceDoc and the project's
 * EstData into change-notifying properties, then writing them back when the user saves. Prices
 * come from an adjuster fee schedule that is fetched asynchronously; which schedule is used
 * depends on the policy type and on whether the invoice supplements an earlier one. Grand totals
 * are built from an add-on subtotal, a mileage subtotal and a vendor service fee subtotal, plus an
 * adjustment fee. That fee is taken from the stored amount, a gross-loss bracket, a flat phone
 * charge or a supplement rule. Setters raise OnPropertyChanged and often start recalculation,
 * while the _loading and _loadingFeeSchedule flags hold back those cascades and the tracking of
 * price edits during population. The constructor must build buttons, the schedule, the item models
 * and the supplement list before LoadData, and loading only ends in the fee schedule callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;

using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;

namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
    //****************************************************************************
    /// <summary>
    /// Used in the MP.Proj.Proj.ViewModels to represent the state of the Vendor Invoice Screen.
    /// This model will take data form a <see cref="VendorInvoiceDoc"/> and present them for the user to view and/or edit.  When
    /// the user saves the data, it will be put back in the <see cref="VendorInvoiceDoc"/> and saved to the project.
    /// </summary>
    //****************************************************************************
    public class VendorInvoiceModel: IModel
    {
        #region Events

        /// <summary>
        /// Events the presenter subscribes to: property-name notifications for binding refresh,
        /// closing, messages, child screens to open, a temporary file to display and a print
        /// request.
        /// </summary>
        internal event Action<string> OnPropertyChanged;
        internal event VoidDelegate CloseEvent;
        internal event Action<string> DisplayWarning;
        internal event Action<string> DisplayInfo;
        internal event Action<ClaimSummarySheetPresenter> ShowClaimSummarySheet;
        internal event Action<DamageEvalAndDeprPresenter> ShowDamageEvaluation;
        internal event Action<IXm8State, string> ShowFile;
        internal event Action<EstData, string> PrintEvent;

        #endregion

        #region Constants

        private const int SUPPLEMENT_ADJUSTMENT_FEE_INDEX = 2;
        private const int DROP_DOWN_MARGIN = 10;
        /// <summary>
        /// Gross-loss limit for add-ons: CalculateTotal adds the add-on subtotal only when gross
        /// loss compares strictly below it, and GrossLossValueChanged disables and zeroes add-ons
        /// when gross loss is strictly above it. At exactly 25000 the add-on fields stay editable
        /// but their subtotal is not added to the grand total.
        /// </summary>
        private const double MAX_ADD_ON_GROSS_LOSS = 25000;
        private const int RES_POS = 0;
        private const int CMC_POS = 1;
        private const int FRM_POS = 2;
        private const int FEE_ROW_HEIGHT = 24;
        private const int ADD_ONS_START_POS = 56;
        private const int SERVICE_FEE_START_POS = 40;
        private const int LBL_OFFSET = 4;
        private const int SUB_TOTAL_GAP = 4;

        private const int CTL_AO_INT_DAMAGE = 0;
        private const int CTL_AO_TWO_STORY = 1;
        private const int CTL_AO_ADD_TWO_STORY = 2;
        private const int CTL_AO_STEEP_CHARGE = 3;
        private const int CTL_AO_ADD_STEEP_CHARGE = 4;
        private const int CTL_AO_RES_OUT_BUILD = 5;
        private const int CTL_AO_FARM_OUT_BUILD = 6;
        private const int CTL_AO_WOOD_ROOF = 7;
        private const int CTL_AO_MULT_FARM = 8;
        private const int CTL_AO_SUBTOTAL = 9;

        private const int CTL_SF_SITE_ADMIN = 0;
        private const int CTL_SF_REMOTE_ADMIN = 1;
        private const int CTL_SF_UPLOAD = 2;
        private const int CTL_SF_DENIAL = 3;
        private const int CTL_SF_MISC = 4;
        private const int CTL_SF_SUBTOTAL = 5;
        private const int CTL_SF_LINK = 6;

        #endregion

        #region Commands

        /// <summary>
        /// Created in InitCommands as RelayCommands that call the private handlers in the Views
        /// region.
        /// </summary>
        internal ICommand UpdateFromEstimateCmd;
        internal ICommand ClaimSummaryCmd;
        internal ICommand DamageEvalCmd;
        internal ICommand ViewFeeInfoCmd;
        internal ICommand ViewAddOnDefCmd;

        #endregion

        #region Buttons

        /// <summary>
        /// Save buttons are enabled or disabled by SetSaveOptions; print and cancel stay enabled as
        /// constructed.
        /// </summary>
        ButtonController _printButton;
        ButtonController _saveAndSendButton;
        ButtonController _saveAndCloseButton;
        ButtonController _cancelButton;

        #endregion

        #region Models

        /// <summary>
        /// Assigned in SetupButtons, which the constructor calls first, so it is set before any
        /// handler can run.
        /// </summary>
        [NotNull]
        internal ButtonListModel VendorInvoiceButtonList { get; private set; }

        /// <summary>
        /// Add-on rows: each routes ValueChanged to its own Mark...UserPriceChanges handler and
        /// TotalUpdated to the shared OnAddOnTotalUpdate.
        /// </summary>
        internal VendorInvoiceItemModel InteriorDamageModel { get; private set; }
        internal VendorInvoiceItemModel StoryChargeModel { get; private set; }
        internal VendorInvoiceItemModel AdditionalStoryChargeModel { get; private set; }
        internal VendorInvoiceItemModel SteepChargeModel { get; private set; }
        internal VendorInvoiceItemModel AdditionalSteepChargeModel { get; private set; }
        internal VendorInvoiceItemModel ResidentialOBInspectionModel { get; private set; }
        internal VendorInvoiceItemModel FarmOBInspectionModel { get; private set; }
        internal VendorInvoiceItemModel WoodRoofInspectionModel { get; private set; }
        internal VendorInvoiceItemModel MultiFarmLocModel { get; private set; }
        /// <summary>
        /// Mileage row; its total alone forms AdjusterServiceFeeSubTotal.
        /// </summary>
        internal VendorInvoiceItemModel ASFMModel { get; private set; }
        /// <summary>
        /// Vendor service fee rows; the site and remote admin fees are kept mutually exclusive by
        /// AdminFeeChanged.
        /// </summary>
        internal VendorFeeItemModel SiteAdminFeeModel { get; private set; }
        internal VendorFeeItemModel RemoteAdminFeeModel { get; private set; }
        internal VendorFeeItemModel UploadFeeModel { get; private set; }
        internal VendorFeeItemModel DenialLetterModel { get; private set; }
        internal VendorFeeItemModel MiscFeeModel { get; private set; }
        /// <summary>
        /// Checkbox-only row with price and total hidden; when included, CalculateTotal leaves the
        /// base, phone or supplement adjustment fee at 0 outside edit mode.
        /// </summary>
        internal VendorFeeItemModel DailyRateModel { get; private set; }

        #endregion
            
        #region Member Variables

        private readonly EstData _estData;
        private readonly ProjAmounts _projAmounts;
        /// <summary>
        /// The invoice being edited. Price handlers write user-edited prices into its ServiceFees
        /// immediately, before any save.
        /// </summary>
        private readonly VendorInvoiceDoc _vendorInvoice;

        /// <summary>
        /// While true, CalculateTotal uses the stored AdjustmentFeeAmount instead of recomputing
        /// it; UpdateGrossLossFromEst clears it and nothing sets it back.
        /// </summary>
        private bool _editMode;
        private readonly bool _readOnly;

        private VendorScheduleInfoDoc _scheduleInfo;
        /// <summary>
        /// Replaced by a fresh empty document at the start of every LoadFeeScheduleAsync and filled
        /// in LoadFeeScheduleDone.
        /// </summary>
        private AdjusterFeeScheduleDoc _feeDoc;

        /// <summary>
        /// Chosen once in the constructor and never null; GetScheduleName and SetupVendorCompany
        /// read its schedule names and type.
        /// </summary>
        private VendorScheduleDoc _schedule;

        #endregion

        #region Properties

        /// <summary>
        /// Built by LoadAvailableInvoicesToSupplement; the first entry is always the "&lt;None&gt;"
        /// choice whose InvoiceDocID is "-1".
        /// </summary>
        internal List<SupplementOf> SupplementsOf { get; private set; }

        /// <summary>
        /// Starts as Cancel and is changed only by Close.
        /// </summary>
        public Result DialogResult { get; private set; }

        /// <summary>
        /// Flags below raise a change notification on every set, even when the value is unchanged;
        /// SetReadOnly turns the enable flags off together.
        /// </summary>
        private bool _isVendorCompanyEnabled = true;
        internal bool IsVendorCompanyEnabled
        {
            get { return _isVendorCompanyEnabled; }
            set { _isVendorCompanyEnabled = value; OnChange("IsVendorCompanyEnabled"); }
        }

        private bool _isSupplementOfEnabled = true;
        internal bool IsSupplementOfEnabled
        {
            get { return _isSupplementOfEnabled; }
            set { _isSupplementOfEnabled = value; OnChange("IsSupplementOfEnabled"); }
        }

        private bool _isPolicyTypeEnabled = true;
        internal bool IsPolicyTypeEnabled
        {
            get { return _isPolicyTypeEnabled; }
            set { _isPolicyTypeEnabled = value; OnChange("IsPolicyTypeEnabled"); }
        }

        private bool _isVendorStormEnabled = true;
        internal bool IsVendorStormEnabled
        {
            get { return _isVendorStormEnabled; }
            set { _isVendorStormEnabled = value; OnChange("IsVendorStormEnabled"); }
        }

        private bool _isGrossLossEnabled = true;
        internal bool IsGrossLossEnabled
        {
            get { return _isGrossLossEnabled; }
            set { _isGrossLossEnabled = value; OnChange("IsGrossLossEnabled"); }
        }

        private bool _isUpdateFromEstEnabled = true;
        internal bool IsUpdateFromEstEnabled
        {
            get { return _isUpdateFromEstEnabled; }
            set {_isUpdateFromEstEnabled = value; OnChange("IsUpdateFromEstEnabled");}
        }

        private bool _isAdjusterIDEnabled = true;
        internal bool IsAdjusterIDEnabled
        {
            get { return _isAdjusterIDEnabled; }
            set { _isAdjusterIDEnabled = value; OnChange("IsAdjusterIDEnabled"); }
        }

        /// <summary>
        /// Starts false, unlike most neighbouring enable flags.
        /// </summary>
        private bool _isAdjusterNameEnabled;
        internal bool IsAdjusterNameEnabled
        {
            get { return _isAdjusterNameEnabled; }
            set { _isAdjusterNameEnabled = value; OnChange("IsAdjusterNameEnabled"); }
        }

        private bool _isInvoiceDateReadOnly;
        internal bool IsInvoiceDateReadOnly
        {
            get { return _isInvoiceDateReadOnly; }
            set { _isInvoiceDateReadOnly = value; OnChange("IsInvoiceDateReadOnly"); }
        }

        private bool _isAdjustmentFeeEnabled = true;
        internal bool IsAdjustmentFeeEnabled
        {
            get { return _isAdjustmentFeeEnabled; }
            set { _isAdjustmentFeeEnabled = value; OnChange("IsAdjustmentFeeEnabled"); }
        }

        private bool _isAdjustmentFeesOptionsEnabled = true;
        internal bool IsAdjustmentFeesOptionsEnabled
        {
            get { return _isAdjustmentFeesOptionsEnabled; }
            set 
            {
                _isAdjustmentFeesOptionsEnabled = value; 
                OnChange("IsAdjustmentFeesOptionsEnabled"); 
            }
        }

        /// <summary>
        /// Replaced with a text built from the selected vendor company in OnVendorCompanyChange.
        /// </summary>
        private string _grandTotalText = Ixrerio.Data.Res.RS.GRAND_TOTAL;
        internal string GrandTotalText
        {
            get { return _grandTotalText; }
            set { _grandTotalText = value; OnChange("GrandTotalText"); }
        }

        private bool _isVendorCompanyEditable;
        internal bool IsVendorCompanyEditable
        {
            get { return _isVendorCompanyEditable; }
            set
            {
                _isVendorCompanyEditable = value;
                OnChange("IsVendorCompanyEditable");
            }
        }

        /// <summary>
        /// Filled by SetupVendorCompany: empty for an unknown schedule, one name for a single
        /// schedule, otherwise every schedule of type Multiple.
        /// </summary>
        internal ObservableCollection<string> VendorCompanies = new ObservableCollection<string>();

        private string _catCode;
        internal string CatCode
        {
            get { return _catCode; }
            set { _catCode = value; OnChange("CatCode"); }
        }

        private string _claimNumber;
        internal string ClaimNumber
        {
            get { return _claimNumber; }
            set { _claimNumber = value; OnChange("ClaimNumber"); }
        }

        private string _insured;
        internal string Insured
        {
            get { return _insured; }
            set { _insured = value; OnChange("Insured"); }
        }

        private string _vendorStormNum;
        internal string VendorStormNum
        {
            get { return _vendorStormNum; }
            set
            {
                _vendorStormNum = value; 
                
                OnChange("VendorStormNum");
            }
        }

        private string _adjusterID;
        internal string AdjusterID
        {
            get { return _adjusterID; }
            set { _adjusterID = value; OnChange("AdjusterID"); }
        }

        private string _adjusterName;
        internal string AdjusterName
        {
            get { return _adjusterName; }
            set { _adjusterName = value; OnChange("AdjusterName"); }
        }

        private XWDateTime _invoiceDate;
        internal XWDateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set { _invoiceDate = value; OnChange("InvoiceDate"); }
        }

        private XWDateTime _dateOfLoss;
        internal XWDateTime DateOfLoss
        {
            get { return _dateOfLoss; }
            set { _dateOfLoss = value; OnChange("DateOfLoss"); }
        }

        /// <summary>
        /// Label text built from the same limit that CalculateTotal and GrossLossValueChanged use
        /// for add-ons.
        /// </summary>
        internal string AppliesTo { get { return RS.VENDOR_INVOICE_APPLIES_AMOUNT(MAX_ADD_ON_GROSS_LOSS); } }

        private string _milageFeeText;
        internal string MilageFeeText
        {
            get { return _milageFeeText; }
            set { _milageFeeText = value; OnChange("MilageFeeText"); }
        }

        private string _feeScheduleDate;
        internal string FeeScheduleDate
        {
            get { return _feeScheduleDate; }
            set { _feeScheduleDate = value; OnChange("FeeScheduleDate"); }
        }

        private double _addOnSubTotal;
        internal double AddOnSubTotal
        {
            get { return _addOnSubTotal; }
            set { _addOnSubTotal = value; OnChange("AddOnSubTotal"); }
        }

        private double _adjusterServiceFeeSubTotal;
        internal double AdjusterServiceFeeSubTotal
        {
            get { return _adjusterServiceFeeSubTotal; }
            set { _adjusterServiceFeeSubTotal = value; OnChange("AdjusterServiceFeeSubTotal"); }
        }

        private double _serviceFeeSubTotal;
        internal double ServiceFeeSubTotal
        {
            get { return _serviceFeeSubTotal; }
            set { _serviceFeeSubTotal = value; OnChange("ServiceFeeSubTotal"); }
        }

        /// <summary>
        /// GetScheduleName compares the selection against these resources; any other value,
        /// including null, falls through to the residential schedules.
        /// </summary>
        internal List<string> PolicyTypes = new List<string>() {RS.RESIDENTIAL, RS.COMMERCIAL, RS.FARM_RANCH};

        /// <summary>
        /// Currency-formatted sum of AdjustmentFeeAmount along the chain of invoices this one
        /// supplements.
        /// </summary>
        private string _originalFeeCharged;
        internal string OriginalFeeCharged
        {
            get { return _originalFeeCharged; }
            set { _originalFeeCharged = value; OnChange("OriginalFeeCharged"); }
        }

        private double _grandTotal;
        internal double GrandTotal
        {
            get { return _grandTotal; }
            set { _grandTotal = value; OnChange("GrandTotal"); }
        }

        /// <summary>
        /// Setting gross loss re-evaluates whether add-ons are editable and, outside loading,
        /// recomputes the grand total.
        /// </summary>
        private double _grossLoss;
        internal double GrossLoss
        {
            get { return _grossLoss; }
            set 
            { 
                _grossLoss = value;
                OnChange("GrossLoss");
                GrossLossValueChanged();
            }
        }

        /// <summary>
        /// No equality guard, so each assignment refreshes GrandTotalText and, outside loading, the
        /// save button state.
        /// </summary>
        private string _selectedVendorCompany;
        internal string SelectedVendorCompany
        {
            get { return _selectedVendorCompany; }
            set
            {
                _selectedVendorCompany = value;

                OnChange("SelectedVendorCompany");
                OnVendorCompanyChange();
            }
        }

        /// <summary>
        /// Set by GetSupplement; SaveData reads its SupplementDate when a supplement is selected.
        /// </summary>
        private SupplementOf _supplementOF;
        internal SupplementOf SupplementOF
        {
            get { return _supplementOF; }
            set
            {
                if (_supplementOF == value)
                    return;

                _supplementOF = value;
                OnChange("SupplementOF");
            }
        }

        /// <summary>
        /// "-1" means the invoice supplements nothing. The equality guard keeps a repeated
        /// assignment from reloading the fee schedule through OnSupplementOfValueChange.
        /// </summary>
        private string _invoiceDocID;
        internal string SelectedInvoiceDocID
        {
            get { return _invoiceDocID; }
            set
            {
                if (_invoiceDocID == value)
                    return;

                _invoiceDocID = value;

                OnChange("SelectedInvoiceDocID");
                OnSupplementOfValueChange();
            }
        }

        /// <summary>
        /// The change handler runs before the notification; outside loading it reloads the schedule
        /// with resetType true, so schedule prices replace user-edited ones.
        /// </summary>
        private string _selectedPolicyType;
        internal string SelectedPolicyType
        {
            get { return _selectedPolicyType; }
            set
            {
                _selectedPolicyType = value;
                OnPolicyTypeChange();
                OnChange("SelectedPolicyType");
            }
        }

        /// <summary>
        /// CalculateTotal writes this property, and the setter's handler can call CalculateTotals;
        /// that handler raises _loading around its own recalculation, which stops the recursion.
        /// </summary>
        private double _adjustmentFee;
        internal double AdjustmentFee
        {
            get { return _adjustmentFee; }
            set
            {
                _adjustmentFee = value;
                OnChange("AdjustmentFee");
                OnAdjustmentFeeValueChange();
            }
        }

        internal ObservableCollection<string> AdjustmentFees { get; set; }
        private string _selectedAdjustmentFee;
        /// <summary>
        /// OnAdjustmentFeeChange runs before the notification and recomputes the total unless
        /// loading.
        /// </summary>
        internal string SelectedAdjustmentFee
        {
            get { return _selectedAdjustmentFee; }
            set
            {
                _selectedAdjustmentFee = value;
                OnAdjustmentFeeChange();
                OnChange("SelectedAdjustmentFee");
            }
        }

        /// <summary>
        /// While true, setters skip recalculation, schedule reloads and price-edit marking;
        /// LoadData holds it until the fee schedule callback, and two handlers set it briefly to
        /// block re-entrant updates.
        /// </summary>
        private bool _loading;

        /// <summary>
        /// True while LoadFeeScheduleDone assigns schedule prices, so those assignments are not
        /// recorded as user edits.
        /// </summary>
        private bool _loadingFeeSchedule;

        /// <summary>
        /// Last known price per row, seeded in LoadFeeScheduleDone; a Mark handler flags the row as
        /// edited when the current price differs from its value.
        /// </summary>
        private double _oldIDPrice;
        private double _oldTSPrice;
        private double _oldATSPrice;
        private double _oldSCPrice;
        private double _oldASCPrice;
        private double _oldROPrice;
        private double _oldFOPrice;
        private double _oldWRPrice;
        private double _oldMFPrice;
        private double _oldFMPrice;
        private double _oldSMPrice;
        private double _oldRMPrice;
        private double _oldXUPrice;
        private double _oldDLPrice;

        /// <summary>
        /// True whenever a supplemented invoice is selected; set in OnSupplementOfValueChange.
        /// </summary>
        private bool _isOriginalFeeVisible;
        internal bool IsOriginalFeeVisible
        {
            get { return _isOriginalFeeVisible; }
            set { _isOriginalFeeVisible = value; OnChange("IsOriginalFeeVisible"); }
        }

        /// <summary>
        /// Set by SetSaveOptions: true when the selected company is an empty string.
        /// </summary>
        private bool _vendorCompanyErrorVisible;
        public bool VendorCompanyErrorVisible
        { 
            get { return _vendorCompanyErrorVisible; }
            set { _vendorCompanyErrorVisible = value; OnChange("VendorCompanyErrorVisible"); }
        }

        /// <summary>
        /// Set by SetSaveOptions: true when the schedule has no adjustment fee table and the typed
        /// fee compares equal to 0.
        /// </summary>
        private bool _adjustmentFeeErrorVisible;
        public bool AdjustmentFeeErrorVisible
        { 
            get { return _adjustmentFeeErrorVisible; }
            set { _adjustmentFeeErrorVisible = value; OnChange("AdjustmentFeeErrorVisible"); }
        }
  
        public string VendorCompanyErrorText 
        {
            get { return RS.EWD2_INVALID_VALUE;  }
        }
        public string AdjustmentFeeErrorText
        {
            get { return RS.EWD2_INVALID_VALUE;  }
        }

        public bool EditMode
        {
            get { return _editMode; }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnChange("IsBusy"); }
        }

        /// <summary>
        /// Guards AdminFeeChanged, because clearing one admin fee raises that model's
        /// IncludeFeeChanged and re-enters the method.
        /// </summary>
        private bool _changeInProcess;

        #endregion

        #region Constructors
        //****************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="estData"><see cref="EstData"/> of the project.</param>
        /// <param name="projAmounts"></param>
        /// <param name="vendorInvoice"><see cref="VendorInvoiceDoc"/> that this model will represent.</param>
        /// <param name="editMode"></param>
        /// <param name="readOnly"></param>
        //****************************************************************************
        public VendorInvoiceModel(EstData estData, ProjAmounts projAmounts, VendorInvoiceDoc vendorInvoice, 
            bool editMode, bool readOnly)
        {
            // Closing without any button still reports Cancel.
            DialogResult = Result.Cancel;

            _estData = estData;
            _projAmounts = projAmounts;
            _vendorInvoice = vendorInvoice;
            _editMode = editMode;
            _readOnly = readOnly;
            
            // Buttons must exist before SetSaveOptions runs from the load callback, since it sets
            // their IsEnabled.
            SetupButtons();
            InitCommands();
            
            // Schedule lookup falls back from the profile company code to dataset "0" and finally
            // to a blank document with DatasetID "0", so _schedule is never null.
            _scheduleInfo = VendorInvoiceBusi.GetVendorScheduleInfo(_estData.Xm8State);
            _schedule = _scheduleInfo.VendorSchedules.Get(_estData.XNetInfo.ProfileCompanyCode)
                 ?? _scheduleInfo.VendorSchedules.Get("0") // Keep ".Get("0")" for now.  We won't have a new schedule for some time.  New schedules use a 0 so they will default on old apps
                    ?? new VendorScheduleDoc {DatasetID = "0"};
            // Depends on _schedule, so it must follow the lookup.
            SetupVendorCompany();

            // All three fee types start in the list; OnAdjustmentFeesEnter later adds or removes
            // the supplement entry depending on the selected invoice.
            AdjustmentFees = new ObservableCollection<string>
            {
                FeeTypeToString(VendorInvoiceAdjustmentFeeType.BaseAdjFee),
                FeeTypeToString(VendorInvoiceAdjustmentFeeType.PhoneAdjFee),
                FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee)
            };

            // Item models must exist before SetReadOnly and LoadData touch them.
            InitAddOnModels();
            InitAdjusterServiceFeesModel();
            InitVendorSericeFeeModels();

            // Runs before LoadData; the GrossLoss setter in LoadData then passes _readOnly to
            // SetAddOnsReadOnly, so add-ons stay disabled.
            if (_readOnly)
            {
                SetReadOnly();
            }

            // Must precede LoadData, because GetSupplement searches SupplementsOf to resolve the
            // stored supplement date.
            LoadAvailableInvoicesToSupplement();

            LoadData(vendorInvoice);

            // Reset on every open; ShouldRunBeforeComplete compares this date with the project's
            // LastInProgressDate.
            vendorInvoice.LastViewedDate = new XWDateTime(true);
        }

        private void InitCommands()
        {
            UpdateFromEstimateCmd = new RelayCommand(UpdateGrossLossFromEst);
            ClaimSummaryCmd = new RelayCommand(ShowClaimSummary);
            DamageEvalCmd = new RelayCommand(EvaluateDamage);
            ViewFeeInfoCmd = new RelayCommand(ViewFeeInformation);
            ViewAddOnDefCmd = new RelayCommand(ViewAddOnDefinition);
        }
        
        private void SetupButtons()
        {
            // Buttons appear in the order they are added: print, save and send, save and close,
            // cancel.
            VendorInvoiceButtonList = new ButtonListModel
                              {
                                  ListOrientation = Orientation.Horizontal
                              };
            
            _printButton = new ButtonController(true, RS.PRINT, OnPrint);
            _saveAndSendButton = new ButtonController(true, RS.SAVE_AND_SEND, OnSaveAndSend) { Width = 130 };
            _saveAndCloseButton = new ButtonController(true, RS.SAVE_AND_CLOSE, OnSaveAndClose) { Width = 130 };
            _cancelButton = new ButtonController(true, RS.CANCEL, OnCancel);

            VendorInvoiceButtonList.ButtonList.Add(_printButton);
            VendorInvoiceButtonList.ButtonList.Add(_saveAndSendButton);
            VendorInvoiceButtonList.ButtonList.Add(_saveAndCloseButton);
            VendorInvoiceButtonList.ButtonList.Add(_cancelButton);
        }

        /// <summary>
        /// Each of the nine add-ons gets its own price-edit handler, but all share one subtotal
        /// handler.
        /// </summary>
        private void InitAddOnModels()
        {
            InteriorDamageModel = new VendorInvoiceItemModel();
            InteriorDamageModel.ValueChanged += MarkIDUserPriceChanges;
            InteriorDamageModel.TotalUpdated += OnAddOnTotalUpdate;

            StoryChargeModel = new VendorInvoiceItemModel();
            StoryChargeModel.ValueChanged += MarkTSCUserPriceChanges;
            StoryChargeModel.TotalUpdated += OnAddOnTotalUpdate;

            AdditionalStoryChargeModel = new VendorInvoiceItemModel();
            AdditionalStoryChargeModel.ValueChanged += MarkATSCUserPriceChanges;
            AdditionalStoryChargeModel.TotalUpdated += OnAddOnTotalUpdate;

            SteepChargeModel = new VendorInvoiceItemModel();
            SteepChargeModel.ValueChanged += MarkSCUserPriceChanges;
            SteepChargeModel.TotalUpdated += OnAddOnTotalUpdate;

            AdditionalSteepChargeModel = new VendorInvoiceItemModel();
            AdditionalSteepChargeModel.ValueChanged += MarkASCUserPriceChanges;
            AdditionalSteepChargeModel.TotalUpdated += OnAddOnTotalUpdate;

            ResidentialOBInspectionModel = new VendorInvoiceItemModel();
            ResidentialOBInspectionModel.ValueChanged += MarkROUserPriceChanges;
            ResidentialOBInspectionModel.TotalUpdated += OnAddOnTotalUpdate;

            FarmOBInspectionModel = new VendorInvoiceItemModel();
            FarmOBInspectionModel.ValueChanged += MarkFOUserPriceChanges;
            FarmOBInspectionModel.TotalUpdated += OnAddOnTotalUpdate;

            WoodRoofInspectionModel = new VendorInvoiceItemModel();
            WoodRoofInspectionModel.ValueChanged += MarkWRUserPriceChanges;
            WoodRoofInspectionModel.TotalUpdated += OnAddOnTotalUpdate;

            MultiFarmLocModel = new VendorInvoiceItemModel();
            MultiFarmLocModel.ValueChanged += MarkMFLUserPriceChanges;
            MultiFarmLocModel.TotalUpdated += OnAddOnTotalUpdate;
        }

        private void InitAdjusterServiceFeesModel()
        {
            ASFMModel = new VendorInvoiceItemModel();
            ASFMModel.ValueChanged += MarkASFMUserPriceChanges;
            ASFMModel.TotalUpdated += OnASFMMTotalUpdate;
        }

        /// <summary>
        /// MiscFeeModel has no price-edit handler, so its price is never flagged as edited; its
        /// price is copied straight from and to the document. DailyRateModel reacts only to its
        /// checkbox and recomputes through the vendor fee handler.
        /// </summary>
        private void InitVendorSericeFeeModels()
        {
            SiteAdminFeeModel = new VendorFeeItemModel();
            SiteAdminFeeModel.IncludeFeeChanged += SiteAdminFeeChanged;
            SiteAdminFeeModel.ValueChanged += MarkSMAFUserPriceChanges;
            SiteAdminFeeModel.TotalUpdated += OnVendorServiceFeeTotalUpdated;

            RemoteAdminFeeModel = new VendorFeeItemModel();
            RemoteAdminFeeModel.IncludeFeeChanged += RemoteAdminFeeChanged;
            RemoteAdminFeeModel.ValueChanged += MarkRMAFUserPriceChanges;
            RemoteAdminFeeModel.TotalUpdated += OnVendorServiceFeeTotalUpdated;

            UploadFeeModel =  new VendorFeeItemModel();
            UploadFeeModel.ValueChanged += MarkUFUserPriceChanges;
            UploadFeeModel.TotalUpdated += OnVendorServiceFeeTotalUpdated;

            DenialLetterModel = new VendorFeeItemModel();
            DenialLetterModel.ValueChanged += MarkDLUserPriceChanges;
            DenialLetterModel.TotalUpdated += OnVendorServiceFeeTotalUpdated;

            MiscFeeModel = new VendorFeeItemModel();
            MiscFeeModel.TotalUpdated += OnVendorServiceFeeTotalUpdated;

            DailyRateModel = new VendorFeeItemModel
                                 {
                                     ShowPrice = false,
                                     ShowTotal = false
                                 };
            DailyRateModel.IncludeFeeChanged += OnVendorServiceFeeTotalUpdated;

        }

        /// <summary>
        /// Disables every header field and every row; add-ons are disabled without clearing their
        /// quantities.
        /// </summary>
        private void SetReadOnly()
        {
            IsVendorCompanyEnabled =
                IsVendorStormEnabled =
                IsAdjusterIDEnabled =
                IsAdjusterNameEnabled = false;
            IsInvoiceDateReadOnly = true;
            IsPolicyTypeEnabled =
                IsAdjustmentFeesOptionsEnabled =
                IsAdjustmentFeeEnabled =
                IsSupplementOfEnabled =
                IsUpdateFromEstEnabled =
                IsGrossLossEnabled = false;                

            SetAddOnsReadOnly(true, false);
            SetAdjusterServiceFeesReadOnly();
            SetVendorServiceFeesReadOnly();
        }

        #endregion

        /// <summary>
        /// clearAmounts zeroes every add-on quantity and is passed as true only when gross loss
        /// exceeds the add-on limit.
        /// </summary>
        private void SetAddOnsReadOnly(bool readOnly, bool clearAmounts)
        {
            InteriorDamageModel.IsEnabled =
            StoryChargeModel.IsEnabled =
            AdditionalStoryChargeModel.IsEnabled =
            SteepChargeModel.IsEnabled =
            AdditionalSteepChargeModel.IsEnabled =
            ResidentialOBInspectionModel.IsEnabled =
            FarmOBInspectionModel.IsEnabled =
            WoodRoofInspectionModel.IsEnabled =
            MultiFarmLocModel.IsEnabled = !readOnly;

            if (clearAmounts)
            {
                InteriorDamageModel.Quantity =
                StoryChargeModel.Quantity =
                AdditionalStoryChargeModel.Quantity =
                SteepChargeModel.Quantity =
                AdditionalSteepChargeModel.Quantity =
                ResidentialOBInspectionModel.Quantity =
                FarmOBInspectionModel.Quantity =
                WoodRoofInspectionModel.Quantity =
                MultiFarmLocModel.Quantity = 0;
            }
        }

        private void SetAdjusterServiceFeesReadOnly()
        {
            ASFMModel.IsEnabled = false;
        }

        private void SetVendorServiceFeesReadOnly()
        {
            SiteAdminFeeModel.IsEnabled =
            RemoteAdminFeeModel.IsEnabled =
            UploadFeeModel.IsEnabled =
            DenialLetterModel.IsEnabled =
            MiscFeeModel.IsEnabled =
            DailyRateModel.IsEnabled = false;
        }

        /// <summary>
        /// Any string that matches none of the resources, including null, maps to BaseAdjFee.
        /// </summary>
        private static VendorInvoiceAdjustmentFeeType FeeStringToType(string feeString)
        {
            if (feeString == RS.VENDOR_INVOICE_BASE_ADJ_FEE)
            {
                return VendorInvoiceAdjustmentFeeType.BaseAdjFee;
            }
            else if (feeString == RS.VENDOR_INVOICE_PHONE_ADJ_FEE)
            {
                return VendorInvoiceAdjustmentFeeType.PhoneAdjFee;
            }
            else if (feeString == RS.VENDOR_INVOICE_SUPPLEMENT_FEE)
            {
                return VendorInvoiceAdjustmentFeeType.SupplementFee;
            }

            return VendorInvoiceAdjustmentFeeType.BaseAdjFee;
        }

        /// <summary>
        /// Enum values without a case return an empty string, which is not in AdjustmentFees, so
        /// LoadData falls back to the base fee type.
        /// </summary>
        private static string FeeTypeToString(VendorInvoiceAdjustmentFeeType feeType)
        {
            switch(feeType)
            {
                case VendorInvoiceAdjustmentFeeType.BaseAdjFee:
                    return RS.VENDOR_INVOICE_BASE_ADJ_FEE;
                case VendorInvoiceAdjustmentFeeType.PhoneAdjFee:
                    return RS.VENDOR_INVOICE_PHONE_ADJ_FEE;
                case VendorInvoiceAdjustmentFeeType.SupplementFee:
                    return RS.VENDOR_INVOICE_SUPPLEMENT_FEE;
            }

            return "";
        }

        /// <summary>
        /// Three cases. An unknown schedule leaves the list empty and the company editable as free
        /// text. A Single schedule shows only its own name with the box disabled. Otherwise the
        /// list holds every schedule whose type is Multiple.
        /// </summary>
        private void SetupVendorCompany()
        {
            if (_schedule.IsUnknown)
            {
                IsVendorCompanyEditable = true;
                return;
            }

            if (_schedule.Type == ScheduleType.Single)
            {
                VendorCompanies.Add(_schedule.Name);
                IsVendorCompanyEnabled = false;
                return;
            }

            VendorSchedulesDoc vendorSchedules = _scheduleInfo.VendorSchedules;
            VendorScheduleDoc vendorSchedule;

            if (vendorSchedules.GetFirst(out vendorSchedule))
            {
                do
                {
                    if (vendorSchedule.Type == ScheduleType.Multiple)
                    {
                        VendorCompanies.Add(vendorSchedule.Name);
                    }
                } while (vendorSchedules.GetNext(ref vendorSchedule));
            }
        }

        /// <summary>
        /// Load the data from the <see cref="VendorInvoiceDoc"/> on this model.
        /// </summary>
        /// <param name="invoiceDoc"></param>
        private void LoadData(VendorInvoiceDoc invoiceDoc)
        {
            // Set first so that the property assignments below do not recalculate, reload the
            // schedule or mark price edits; it is cleared only inside the schedule callback.
            _loading = true;

            #region load data into SIO

            SelectedVendorCompany = invoiceDoc.VendorCompany;
            
            // With _loading set, OnSupplementOfValueChange skips the reload but still sets
            // IsAdjustmentFeesOptionsEnabled and IsOriginalFeeVisible.
            SelectedInvoiceDocID = GetSupplement(invoiceDoc.SupplementOf);

            CatCode = _estData.Adm.CoverageLossInfo.Catastrophe;
            ClaimNumber = _estData.Adm.CoverageLossInfo.Claim;
            Insured = _estData.Client.Name;
            VendorStormNum = invoiceDoc.StormNumber;
            AdjusterID = invoiceDoc.AdjusterID;
            AdjusterName = invoiceDoc.AdjusterName;
            InvoiceDate = invoiceDoc.InvoiceDate;
            DateOfLoss = _estData.Adm.DateOfLoss;
            // Must be set before LoadFeeScheduleAsync, which picks the schedule name from it.
            SelectedPolicyType = invoiceDoc.PolicyType;
            GrossLoss = invoiceDoc.GrossLoss;

            // A stored type missing from the list becomes the base fee. A supplement type is also
            // downgraded when GetSupplement found no matching invoice (ID "-1").
            if (AdjustmentFees.Contains(FeeTypeToString(invoiceDoc.AdjustmentFeeType)))
            {
                SelectedAdjustmentFee = FeeTypeToString(invoiceDoc.AdjustmentFeeType);

                if (_selectedAdjustmentFee == FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee) &&
                    (SelectedInvoiceDocID == "-1"))
                {
                    // Adjustment Fee Type was "Reinspection" but there was no supplemental invoice selected. Set it
                    // to the default "Base Adjustment" fee type             
                    SelectedAdjustmentFee = FeeTypeToString(VendorInvoiceAdjustmentFeeType.BaseAdjFee);
                }
            }
            else
            {
                SelectedAdjustmentFee = FeeTypeToString(VendorInvoiceAdjustmentFeeType.BaseAdjFee);
            }
           
            // Assigned while loading, so the stored amount is kept without a recalculation.
            AdjustmentFee = invoiceDoc.AdjustmentFeeAmount;
            DailyRateModel.IsIncludeFee = invoiceDoc.DailyRate;
            #endregion 

            // The callback runs even when no schedule document comes back. Counts are loaded after
            // prices and while _loading is still true, so quantity changes do not trigger totals.
            // _loading is cleared before the single final CalculateTotals.
            LoadFeeScheduleAsync(false, () =>
                                         {
                                             LoadFeeCounts();

                                             SetSaveOptions(invoiceDoc.ServiceFees.SiteManagedAdminFee, 
                                                            invoiceDoc.ServiceFees.RemoteManagedAdminFee);

                                             _loading = false;
                                             CalculateTotals(false);

                                         });
        }

        /// <summary>
        /// _feeDoc is replaced with an empty document before the fetch, so anything that runs
        /// before the callback sees a schedule with no fees. The supplement variant of the schedule
        /// is used whenever SelectedInvoiceDocID is not "-1".
        /// </summary>
        private void LoadFeeScheduleAsync(bool resetType, Action onComplete)
        {
            _loadingFeeSchedule = true;
            _feeDoc = new AdjusterFeeScheduleDoc();

            bool isSupplement = SelectedInvoiceDocID != "-1";
            string scheduleName = GetScheduleName(isSupplement);

            IProfileData profileData = _estData.Xm8Tables.ProfileData;
            profileData.GetByCodeAsync(ProfileDataTypes.AdjusterFeeSchedule, scheduleName, (b, s, doc) =>
                                                                                            LoadFeeScheduleDone(doc, 
                                                                                            resetType, onComplete));
        }

        /// <summary>
        /// A null document skips pricing, layout and totals and only runs the completion action.
        /// </summary>
        private void LoadFeeScheduleDone(byte[] xactDoc, bool resetType, Action onComplete)
        {
            if (xactDoc == null)
            {
                onComplete.RunAction();
                return;
            }

            _feeDoc.Load(xactDoc, null);

            // The adjustment fee field is editable only when the schedule has no adjustment fee
            // table and the invoice is not in edit mode.
            IsAdjustmentFeeEnabled = !_feeDoc.HasAdjustmentFees && !_editMode;

            ServiceFeesDoc serviceFees = _vendorInvoice.ServiceFees;

            // Each price follows one rule: if the stored price was never user-edited, or resetType
            // is true, use the schedule price (0 when the schedule lacks that fee); otherwise keep
            // the stored price. Example: edited flag true, stored 75, schedule 50 gives 75 on open
            // and 50 after a policy type change. The _old value gets the same number, so the next
            // edit check starts from it.
            _oldIDPrice = InteriorDamageModel.Price = !serviceFees.InteriorDamageEdited || resetType
                                                   ? _feeDoc.HasInteriorDamageFee
                                                       ? _feeDoc.InteriorDamage
                                                       : 0
                                                   : serviceFees.InteriorDamagePrice;

            _oldTSPrice = StoryChargeModel.Price = !serviceFees.MultipleStoryChargePriceEdited || resetType
                                                       ? _feeDoc.HasTwoStoryFee
                                                             ? _feeDoc.TwoStory
                                                             : 0
                                                       : serviceFees.MultipleStoryChargePrice;

            _oldATSPrice = AdditionalStoryChargeModel.Price = !serviceFees.AddlMultipleStoryChargePriceEdited || resetType
                                                                  ? _feeDoc.HasAddlTwoStoryFee
                                                                        ? _feeDoc.AddlTwoStory
                                                                        : 0
                                                                  : serviceFees.AddlMultipleStoryChargePrice;

            _oldSCPrice = SteepChargeModel.Price = !serviceFees.SteepChargePriceEdited || resetType
                                                       ? _feeDoc.HasSteepChargeFee
                                                             ? _feeDoc.SteepCharge
                                                             : 0
                                                       : serviceFees.SteepChargePrice;

            _oldASCPrice = AdditionalSteepChargeModel.Price = !serviceFees.AddlSteepChargePriceEdited || resetType
                                                                  ? _feeDoc.HasAddlSteepChargeFee
                                                                        ? _feeDoc.AddlSteepCharge
                                                                        : 0
                                                                  : serviceFees.AddlSteepChargePrice;

            _oldROPrice = ResidentialOBInspectionModel.Price = !serviceFees.ResOutBldgInspectionPriceEdited || resetType
                                                                   ? _feeDoc.HasResidentialOutbuildingFee
                                                                         ? _feeDoc.ResidentialOutbuilding
                                                                         : 0
                                                                   : serviceFees.ResOutBldgInspectionPrice;

            _oldFOPrice = FarmOBInspectionModel.Price = !serviceFees.FarmOutBldgInspectionPriceEdited || resetType
                                                            ? _feeDoc.HasFarmOutbuildingFee
                                                                  ? _feeDoc.FarmOutbuilding
                                                                  : 0
                                                            : serviceFees.FarmOutBldgInspectionPrice;
            
            _oldWRPrice = WoodRoofInspectionModel.Price = !serviceFees.WoodRoofInspectionPriceEdited || resetType
                                                              ? _feeDoc.HasWoodRoofFee
                                                                    ? _feeDoc.WoodRoof
                                                                    : 0
                                                              : serviceFees.WoodRoofInspectionPrice;

            _oldMFPrice = MultiFarmLocModel.Price = !serviceFees.MultFarmsteadLocationPriceEdited || resetType
                                                        ? _feeDoc.HasMultFarmsFee
                                                              ? _feeDoc.MultFarms
                                                              : 0
                                                        : serviceFees.MultFarmsteadLocationPrice;

            _oldFMPrice = ASFMModel.Price = !serviceFees.ExtraMileagePriceEdited || resetType
                                                     ? _feeDoc.HasMileageFee
                                                           ? _feeDoc.Mileage
                                                           : 0
                                                     : serviceFees.ExtraMileagePrice;

            // Description text that includes the schedule's BaseMileage.
            MilageFeeText = RS.VI_MILEAGE_DESC(_feeDoc.BaseMileage);

            _oldSMPrice = SiteAdminFeeModel.Price = !serviceFees.SiteManagedAdminFeePriceEdited || resetType
                                                              ? _feeDoc.HasSiteManagedFee
                                                                    ? _feeDoc.SiteManaged
                                                                    : 0
                                                              : serviceFees.SiteManagedAdminFeePrice;

            _oldRMPrice = RemoteAdminFeeModel.Price = !serviceFees.RemoteManagedAdminFeePriceEdited || resetType
                                                          ? _feeDoc.HasRemoteManagedFee
                                                                ? _feeDoc.RemoteManaged
                                                                : 0
                                                          : serviceFees.RemoteManagedAdminFeePrice;

            _oldXUPrice = UploadFeeModel.Price = !serviceFees.JalterelUploadFeePriceEdited || resetType
                                                     ? _feeDoc.HasJalterelUploadFee
                                                           ? _feeDoc.JalterelUpload
                                                           : 0
                                                     : serviceFees.JalterelUploadFeePrice;

            _oldDLPrice = DenialLetterModel.Price = !serviceFees.DenialLetterFeePriceEdited || resetType
                                                        ? _feeDoc.HasDenialLetterFee
                                                              ? _feeDoc.DenialLetter
                                                              : 0
                                                        : serviceFees.DenialLetterFeePrice;


            FeeScheduleDate = RS.VI_FEE_SCHEDULE_DATE(_feeDoc.Date.ToShortDateString());

            // The flag is cleared before totals. With resetType true, CalculateTotal overwrites
            // AdjustmentFee with the computed fee even when the schedule has no adjustment fee
            // table.
            _loadingFeeSchedule = false;
            CalculateTotals(resetType);

            // Row visibility follows which fees the loaded schedule contains.
            LayoutFeeSchedule();

            onComplete.RunAction();
        }

        /// <summary>
        /// Only runs inside the load callback while _loading is true, so these assignments do not
        /// trigger subtotal handlers. The misc price comes from the document because the schedule
        /// has no misc fee.
        /// </summary>
        private void LoadFeeCounts()
        {
            ServiceFeesDoc serviceFees = _vendorInvoice.ServiceFees;

            InteriorDamageModel.Quantity = serviceFees.InteriorDamageQty;
            StoryChargeModel.Quantity = serviceFees.MultipleStoryChargeQty;
            AdditionalStoryChargeModel.Quantity = serviceFees.AddlMultipleStoryChargeQty;
            SteepChargeModel.Quantity = serviceFees.SteepChargeQty;
            AdditionalSteepChargeModel.Quantity = serviceFees.AddlSteepChargeQty;
            ResidentialOBInspectionModel.Quantity = serviceFees.ResOutBldgInspectionQty;
            FarmOBInspectionModel.Quantity = serviceFees.FarmOutBldgInspectionQty;
            WoodRoofInspectionModel.Quantity = serviceFees.WoodRoofInspectionQty;
            MultiFarmLocModel.Quantity = serviceFees.MultFarmsteadLocationQty;
            ASFMModel.Quantity = serviceFees.ExtraMileageQty;

            SiteAdminFeeModel.IsIncludeFee = serviceFees.SiteManagedAdminFee;
            RemoteAdminFeeModel.IsIncludeFee = serviceFees.RemoteManagedAdminFee;
            UploadFeeModel.IsIncludeFee = serviceFees.JalterelUploadFee;
            DenialLetterModel.IsIncludeFee = serviceFees.DenialLetterFee;
            MiscFeeModel.IsIncludeFee = serviceFees.MiscFee;
            MiscFeeModel.Price = serviceFees.MiscPrice;
        }

        /// <summary>
        /// Offers every other invoice in the project except those whose supplement chain already
        /// reaches the current invoice. Example: if B supplements current invoice C,
        /// IsInSupplementList(C, B) follows B to C and returns true, so B is left out and no cycle
        /// can form.
        /// </summary>
        private void LoadAvailableInvoicesToSupplement()
        {
            SupplementsOf = new List<SupplementOf>
            {
                new SupplementOf
                {
                    SupplementDateDisplay = "<None>",
                    InvoiceDocID = "-1"
                }
            };

            string currentInvoiceID = _vendorInvoice.GetID();

            VendorInvoicesDoc invoicesDoc = _estData.VendorInvoices;
            VendorInvoiceDoc doc;
            string docid;

            if (invoicesDoc.GetFirst(out doc))
            {
                do
                {
                    docid = doc.GetID();
                    if (docid != currentInvoiceID && !IsInSupplementList(currentInvoiceID, doc))
                    {
                        // Entries are keyed by the candidate's creation date, which is the value
                        // an invoice stores in SupplementOf and GetSupplement later matches.
                        SupplementsOf.Add(new SupplementOf(doc.InvoiceCreationDate, docid));
                    }
                } while(invoicesDoc.GetNext(ref doc));
            }
        }

        /// <summary>
        /// Save the data on this model into a <see cref="VendorInvoiceDoc"/>.
        /// </summary>
        private void SaveData()
        {
            // Writes the screen values into the same document instance this model was built from.
            SaveData(_vendorInvoice);
        }

        /// <summary>
        /// A null company leaves both save buttons in their current state. Example: unknown
        /// schedule with an empty typed company gives canSave false and shows the company error.
        /// </summary>
        private void SetSaveOptions(bool siteAdmin, bool remoteAdmin)
        {
            if (SelectedVendorCompany == null)
            {
                return;
            }

            VendorCompanyErrorVisible = SelectedVendorCompany.Length == 0;
            
            AdjustmentFeeErrorVisible = (!_feeDoc.HasAdjustmentFees && SysMath.CompareDoubles(AdjustmentFee, 0) == 0);

            // Sending is blocked when the project's address contains
            // SmartObject.XactNetAddressDelimiter.
            bool canNotSend = (_estData.Info.XactnetAddr.IndexOf(SmartObject.XactNetAddressDelimiter) != -1);

            // Sending needs an assignment, or the VendorInvoices feature plus a packaged project.
            bool canSend = _estData.Info.IsAsgn ||
                           (_estData.Xm8State.IsAvailable(AvailableEnum.VendorInvoices) && _estData.Info.HasBeenPackaged);

            bool canSave;
            // Saving requires that both admin fees are not included together and that the schedule
            // is known or a company was typed. It then needs either a schedule adjustment fee
            // table or a typed fee greater than 0.
            if ((!siteAdmin || !remoteAdmin) && (!_schedule.IsUnknown || SelectedVendorCompany.Length > 0))
            {
                canSave = _feeDoc.HasAdjustmentFees || SysMath.CompareDoubles(AdjustmentFee, 0) > 0;
            }
            else
            {
                canSave = false;
            }

            _saveAndCloseButton.IsEnabled = canSave;
            _saveAndSendButton.IsEnabled = canSave && canSend && !canNotSend;
        }

        /// <summary>
        /// Only rows for fees present in the schedule are shown; the misc row is always visible.
        /// </summary>
        private void LayoutFeeSchedule()
        {
            InteriorDamageModel.IsVisible = _feeDoc.HasInteriorDamageFee;
            StoryChargeModel.IsVisible = _feeDoc.HasTwoStoryFee;
            AdditionalStoryChargeModel.IsVisible = _feeDoc.HasAddlTwoStoryFee;
            SteepChargeModel.IsVisible = _feeDoc.HasSteepChargeFee;
            AdditionalSteepChargeModel.IsVisible = _feeDoc.HasAddlSteepChargeFee;
            ResidentialOBInspectionModel.IsVisible = _feeDoc.HasResidentialOutbuildingFee;
            FarmOBInspectionModel.IsVisible = _feeDoc.HasFarmOutbuildingFee;
            WoodRoofInspectionModel.IsVisible = _feeDoc.HasWoodRoofFee;
            MultiFarmLocModel.IsVisible = _feeDoc.HasMultFarmsFee;
            SiteAdminFeeModel.IsVisible = _feeDoc.HasSiteManagedFee;
            RemoteAdminFeeModel.IsVisible = _feeDoc.HasRemoteManagedFee;
            UploadFeeModel.IsVisible = _feeDoc.HasJalterelUploadFee;
            DenialLetterModel.IsVisible = _feeDoc.HasDenialLetterFee;
            MiscFeeModel.IsVisible = true;
        }

        /// <summary>
        /// Subtotals must be computed before CalculateTotal, which reads them.
        /// </summary>
        private void CalculateTotals(bool resetTotal)
        {
            CalculateAddOnSubtotal();
            CalculateASFSubtotal();
            CalculateVSFSubtotal();                                  
            CalculateTotal(resetTotal);
        }

        private void CalculateAddOnSubtotal()
        {
            AddOnSubTotal = InteriorDamageModel.Total +
                            StoryChargeModel.Total +
                            AdditionalStoryChargeModel.Total +
                            SteepChargeModel.Total +
                            AdditionalSteepChargeModel.Total +
                            ResidentialOBInspectionModel.Total +
                            FarmOBInspectionModel.Total +
                            WoodRoofInspectionModel.Total +
                            MultiFarmLocModel.Total;
        }

        private void CalculateASFSubtotal()
        {
            AdjusterServiceFeeSubTotal = ASFMModel.Total;
        }

        private void CalculateVSFSubtotal()
        {
            ServiceFeeSubTotal = SiteAdminFeeModel.Total +
                                 RemoteAdminFeeModel.Total +
                                 UploadFeeModel.Total +
                                 DenialLetterModel.Total +
                                 MiscFeeModel.Total;
        }


        /// <summary>
        /// Picks the adjustment fee by mode. Edit mode uses the stored amount, refreshing the
        /// original-fee text for supplements. Otherwise it uses the base bracket fee, the flat
        /// phone charge, or the supplement rule; daily rate makes the base and phone fees 0.
        /// </summary>
        private void CalculateTotal(bool resetTotal)
        {
            double totalAdjFee = 0;
            if (_editMode)
            {
                if (_vendorInvoice.AdjustmentFeeType == VendorInvoiceAdjustmentFeeType.SupplementFee)
                {
                    double ofFee = 0;
                    VendorInvoiceDoc ofInvoice = GetOriginalInvoice();

                    if (ofInvoice != null)
                    {
                        ofFee = GetOriginalBaseFeeTotal(ofInvoice, _estData.VendorInvoices);
                    }

                    OriginalFeeCharged = string.Format("{0:C}", ofFee);
                }
                totalAdjFee = _vendorInvoice.AdjustmentFeeAmount;
            } 
            else if (SelectedAdjustmentFee == 
                FeeTypeToString(VendorInvoiceAdjustmentFeeType.BaseAdjFee))
            {
                if (!DailyRateModel.IsIncludeFee)
                {
                    totalAdjFee = GetBaseAdjustmentFee(GrossLoss);
                }
            }
            else if (SelectedAdjustmentFee == 
                FeeTypeToString(VendorInvoiceAdjustmentFeeType.PhoneAdjFee))
            {
                if (!DailyRateModel.IsIncludeFee)
                {
                    totalAdjFee = _feeDoc.HasPhoneChargeFee 
                                    ? _feeDoc.PhoneCharge 
                                    : 0;
                }
            }
            else  //This is a supplement
            {
                double originalFee = 0;
                VendorInvoiceDoc ofInvoice = GetOriginalInvoice();

                if (ofInvoice != null)
                {
                    bool adjusterIsDifferent = (string.Compare(ofInvoice.AdjusterName, AdjusterName, StringComparison.CurrentCulture) != 0);

                    totalAdjFee = GetBaseAdjustmentFeeForSupplement(GrossLoss, ofInvoice, _estData.VendorInvoices,
                        adjusterIsDifferent, DailyRateModel.IsIncludeFee, out originalFee);
                }

                OriginalFeeCharged = string.Format("{0:C}", originalFee);
            }

            
            // The computed fee replaces AdjustmentFee only with a schedule fee table, in edit
            // mode, or on reset; otherwise the user-typed AdjustmentFee is kept and used in the
            // total.
            if (_feeDoc.HasAdjustmentFees || _editMode || resetTotal)
            {
                AdjustmentFee = totalAdjFee;
            }
            else
            {
                totalAdjFee = AdjustmentFee;
            }

            // Example: gross 10000, adjustment 500, add-ons 120, mileage 30, service fees 40 gives
            // 690; at gross 30000 the add-ons are skipped and the total is 570.
            if (SysMath.CompareDoubles(GrossLoss, MAX_ADD_ON_GROSS_LOSS) < 0)
            {
                totalAdjFee += AddOnSubTotal;
            }

            totalAdjFee += AdjusterServiceFeeSubTotal + ServiceFeeSubTotal;

            GrandTotal = totalAdjFee;
        }

        /// <summary>
        /// Calculates the base fee total by using the first <see cref="BaseAdjustmentFeeDoc"/> in the fee schedule
        /// for which <paramref name="grossLoss"/> is in scale.
        /// </summary>
        /// <param name="grossLoss"></param>
        /// <returns></returns>
        private double GetBaseAdjustmentFee(double grossLoss)
        {
            // Brackets are tested in schedule order and the first match wins. Bounds are inclusive
            // and a max of 0 means no upper bound. If no bracket matches, the fee is 0. Example:
            // with brackets 0 to 10000 and 10000 to 0, a gross loss of 10000 uses the first.
            BaseAdjustmentFeeDoc baseFeeDoc;
            if (_feeDoc.BaseAdjustmentFees.GetFirst(out baseFeeDoc))
            {
                do
                {
                    double minGrossLoss = baseFeeDoc.GrossLossMin;
                    double maxGrossLoss = baseFeeDoc.GrossLossMax;

                    if (SysMath.CompareDoubles(grossLoss, minGrossLoss) >= 0)
                    {
                        if (SysMath.CompareDoubles(maxGrossLoss, 0) == 0 ||
                            SysMath.CompareDoubles(grossLoss, maxGrossLoss) <= 0)
                        {
                            return CalculateBaseAdjFee(grossLoss, baseFeeDoc);
                        }
                    }

                } while (_feeDoc.BaseAdjustmentFees.GetNext(ref baseFeeDoc));
            }

            return 0;
        }

        /// <summary>
        /// Base fee plus a percentage of the gross loss above AdditionalPctStart, never below
        /// MinimumFeeTotal. Example: base 300, start 5000, 2 percent, minimum 350: gross 12000
        /// gives 300 + 7000 × 0.02 = 440; gross 4000 gives 300, raised to 350.
        /// </summary>
        private static double CalculateBaseAdjFee(double grossLoss, BaseAdjustmentFeeDoc baseFeeDoc)
        {
            double retVal = baseFeeDoc.BaseFee;

            double remainingGrossLoss = grossLoss - baseFeeDoc.AdditionalPctStart;
            if (remainingGrossLoss > 0)
            {
                retVal += remainingGrossLoss * baseFeeDoc.AdditionalPercentage * .01;
            }

            return Math.Max(retVal, baseFeeDoc.MinimumFeeTotal);
        }

        /// <summary>
        /// Recursively sums AdjustmentFeeAmount along the SupplementOf chain until the lookup
        /// yields null. Example: B (50) supplements A (400), so the total from B is 450.
        /// </summary>
        private static double GetOriginalBaseFeeTotal(VendorInvoiceDoc originalInvoice, VendorInvoicesDoc invoicesDoc)
        {
            if (originalInvoice == null)
            {
                return 0;
            }

            double retVal = originalInvoice.AdjustmentFeeAmount;
            return retVal + GetOriginalBaseFeeTotal(invoicesDoc.Get(originalInvoice.SupplementOf), invoicesDoc);
        }

        private double GetBaseAdjustmentFeeForSupplement(double grossLoss, VendorInvoiceDoc originalInvoice,
            VendorInvoicesDoc invoicesDoc, bool adjusterIsDifferent, bool dailyRate, out double originalFee)
        {
            // The original fee is always reported through the out parameter, even when the daily
            // rate forces the returned fee to 0.
            originalFee = GetOriginalBaseFeeTotal(originalInvoice, invoicesDoc);

            if (dailyRate)
            {
                return 0;
            }

            // We have an original invoice.  it has an original gross loss.  We use the current gross loss as well as
            // the original gross loss to calculate the supplemental fee

            double originalGrossLoss = originalInvoice.GrossLoss;

            // if grossLossAmount is the same as original gross loss.  Then see if the adjusters are different or the same.
            // if they are different then the reinspection charge applies.  if they are
            // the same the fee should be 0 since no new adjustements were requested.
            if (SysMath.CompareDoubles(grossLoss, originalGrossLoss) == 0)
            {
                // Same gross loss: a different adjuster costs the reinspection charge (0 if the
                // schedule lacks it), and the same adjuster costs nothing.
                if (adjusterIsDifferent)
                {
                    return _feeDoc.HasReinspectionChargeFee
                            ? _feeDoc.ReinspectionCharge
                            : 0;
                }
                else
                {
                    return 0;
                }
            }

            // A bracket must contain both the current gross loss and the original invoice's gross
            // loss; != -1 means at least the minimum, != 1 means at most the maximum, and a 0
            // maximum means no upper bound.
            BaseAdjustmentFeeDoc baseFeeDoc;
            if (_feeDoc.BaseAdjustmentFees.GetFirst(out baseFeeDoc))
            {
                do
                {
                    double gLMin = baseFeeDoc.GrossLossMin;
                    double gLMax = baseFeeDoc.GrossLossMax;

                    double gLOrigMin = baseFeeDoc.GrossLossOrigMin;
                    double gLOrigMax = baseFeeDoc.GrossLossOrigMax;

                    // first we check grossLossAmount,  it needs to be greater than the gLMin.  Use gLMinGreatThanOrEqualTo
                    // Second we check originalFee,  it needs to be greater than the gLOrigMin. Use gLOrigMinGreatThanOrEqualTo
                    if (SysMath.CompareDoubles(grossLoss, gLMin) != -1 && SysMath.CompareDoubles(originalGrossLoss, gLOrigMin) != -1)
                    {
                        // Now we check grossLossAmount, it needs to be less than gLMax or gLMax == 0.
                        if (SysMath.CompareDoubles(gLMax, 0) == 0 || SysMath.CompareDoubles(grossLoss, gLMax) != 1)
                        {
                            // Now we check originalFee, it needs to be less than gLOrigMax or gLOrigMax == 0.
                            if (SysMath.CompareDoubles(gLOrigMax, 0) == 0 || SysMath.CompareDoubles(originalGrossLoss, gLOrigMax) != 1)
                            {
                                double retVal = CalculateBaseAdjFee(grossLoss, baseFeeDoc);
                                // Example: bracket fee 600 with original fees 450 and
                                // SubtractOutOriginalFees set returns 150.
                                if (baseFeeDoc.SubtractOutOriginalFees)
                                {
                                    retVal -= originalFee;
                                }

                                return retVal;
                            }
                        }
                    }

                } while (_feeDoc.BaseAdjustmentFees.GetNext(ref baseFeeDoc));
            }

            return 0;
        }

        private VendorInvoiceDoc GetOriginalInvoice()
        {
            return _estData.VendorInvoices.Get(SelectedInvoiceDocID);
        }

        /// <summary>
        /// Commercial and farm policy types each have their own regular and supplement schedule
        /// names; anything else uses the residential pair.
        /// </summary>
        private string GetScheduleName(bool isSupplement)
        {
            if (SelectedPolicyType == RS.COMMERCIAL)
            {
                return isSupplement
                            ? _schedule.CmcSupSchedule
                            : _schedule.CmcSchedule;
            }
            if (SelectedPolicyType == RS.FARM_RANCH)
            {
                return isSupplement
                            ? _schedule.FarmSupSchedule
                            : _schedule.FarmSchedule;
            }
            //residential
            return isSupplement
                        ? _schedule.ResSupSchedule
                        : _schedule.ResSchedule;
        }

        /// <summary>
        /// Matches the stored date against candidate creation dates, skipping the "&lt;None&gt;"
        /// entry, and sets SupplementOF as a side effect. A null date or a candidate no longer
        /// listed gives "-1" with SupplementOF cleared.
        /// </summary>
        private string GetSupplement(XWDateTime supplementDate)
        {
            foreach (SupplementOf supplement in SupplementsOf)
            {
                if (supplement.InvoiceDocID != "-1" && supplementDate == supplement.SupplementDate)
                {
                    SupplementOF = supplement;
                    return supplement.InvoiceDocID;
                }
            }

            SupplementOF = null;
            return "-1";
        }


        /// <summary>
        /// This function is used to know if you can select a particular supplement so that a given vendor invoice becomes
        /// a supplement to an existing invoice.  this function makes sure that you do not create an infinite loop, where A 
        /// is a supplement for B, B is a supplement for C, and C is a supplement for A.  This is not strictly a loop, and will
        /// require a recursive call to determine if you have a potential problem.
        /// </summary>
        /// <param name="searchID"></param>
        /// <param name="ofDoc"></param>
        /// <returns></returns>
        private bool IsInSupplementList(string searchID, VendorInvoiceDoc ofDoc)
        {
            // A match anywhere along the chain means the candidate already depends on the searched
            // invoice.
            if (ofDoc.GetID() == searchID)
                return true;

            // Recursion stops at an invoice whose SupplementOf is null or not later than
            // DateTime.MinValue.
            return ofDoc.SupplementOf != null &&
                   ofDoc.SupplementOf.DateTime > DateTime.MinValue &&
                   IsInSupplementList(searchID, _estData.VendorInvoices.Get(ofDoc.SupplementOf));
        }

        #region Saving and Sending

        /// <summary>
        /// Builds two PDFs for the same invoice ID, the full report and the invoice-only report,
        /// and uploads each as a .pdf document under its own title.
        /// </summary>
        private void SendToOutbox(EstData estData, string currentInvoiceID)
        {
            string uploadResult;

            byte[] fullReport = GetReportPDFBytes(estData, currentInvoiceID, "VENDOR_INVOICE");
            estData.UploadDocument(fullReport, "Vendor Invoice Report", null, ".pdf", false, null, "", "", out uploadResult);

            byte[] invoiceOnlyReport = GetReportPDFBytes(estData, currentInvoiceID, "VENDOR_INVOICE_ONLY");
            estData.UploadDocument(invoiceOnlyReport, "Vendor Invoice Only Report", null, ".pdf", false, null, "", "", out uploadResult);
        }

        private byte[] GetReportPDFBytes(EstData ed, string invoiceID, string reportName)
        {
            try
            {
                // GetTempFileName creates an empty file, which is deleted so the report writer can
                // create it at that path; the file is deleted again after its bytes are read.
                string fileName = Path.GetTempFileName();
                File.Delete(fileName);

                Ixrerio.Rpt.DataParse.VendorInvoice.SavePDFToFile(fileName, ed, invoiceID, reportName);

                byte[] pdfBytes = File.ReadAllBytes(fileName);
                File.Delete(fileName);

                return pdfBytes;
            }
            catch (Exception ex)
            {
                // Any failure in generation or file access shows a warning with the exception
                // message and returns null.
                if (DisplayWarning != null)
                {
                    DisplayWarning("The Vendor Invoice report failed.\n" + ex.Message);
                }

                return null;
            }
        }

        /// <summary>
        /// Starts from the RCV total with PF and add-ons. When limits apply and there is a positive
        /// overage, it subtracts amounts over limits, deductibles and coinsurance, floored at 0.
        /// Example: 50000 - 5000 - (1000 + 0) - 2000 = 42000.
        /// </summary>
        private static double GetGrossLossAmount(EstData estData, ProjAmounts projAmounts)
        {
            double grossLoss = projAmounts.ReportTots.RCVWithPFAndAddonsTotal;

            if (estData.Adm.CoverageLossInfo.Coverages.ApplyLimits &&
                SysMath.CompareDoubles(projAmounts.PolicyLimitExcessInfo.GetRCOverageAmount(), 0) > 0)
            {
                double limitedLoss = grossLoss
                                     - projAmounts.ReportTots.AmountOverLimitsFullRCTotal
                                     - (projAmounts.ReportTots.DeductACVAdjustedTotal + projAmounts.ReportTots.DeductResidualTotal)
                                     - projAmounts.ReportTots.CoinsuranceRCTotal;

                grossLoss = Math.Max(limitedLoss, 0);
            }

            return grossLoss;
        }

        /// <summary>
        /// Finds the invoice in the project by ID or adds a new one and reports that through added.
        /// It copies the edited document with Assign, then overlays the current screen values.
        /// </summary>
        private string SaveDataToEstData(EstData estData, out bool added)
        {
            added = false;

            VendorInvoiceDoc invoice;
            if (!estData.VendorInvoices.Get(_vendorInvoice.GetID(), out invoice))
            {
                invoice = new VendorInvoiceDoc();
                estData.VendorInvoices.Add(null, invoice);
                added = true;
            }

            invoice.Assign(_vendorInvoice);
            SaveData(invoice);

            return invoice.GetID();
        }

        private void SaveData(VendorInvoiceDoc invoice)
        {
            invoice.VendorCompany = SelectedVendorCompany;
            // The supplemented invoice is stored by its creation date from SupplementOF, or null
            // when "<None>" is selected.
            invoice.SupplementOf = SelectedInvoiceDocID != "-1" ? SupplementOF.SupplementDate : null;
            invoice.StormNumber = VendorStormNum;
            invoice.AdjusterID = AdjusterID;
            invoice.AdjusterName = AdjusterName;
            invoice.InvoiceDate = InvoiceDate;
            invoice.PolicyType = SelectedPolicyType;
            invoice.GrossLoss = GrossLoss;
            invoice.AdjustmentFeeType = FeeStringToType(SelectedAdjustmentFee);
            invoice.AdjustmentFeeAmount = AdjustmentFee;
            invoice.DailyRate = DailyRateModel.IsIncludeFee;

            SaveFeeCountsAndPrices(invoice);
        }

        private void SaveFeeCountsAndPrices(VendorInvoiceDoc invoice)
        {
            ServiceFeesDoc serviceFees = invoice.ServiceFees;

            serviceFees.InteriorDamageQty = InteriorDamageModel.Quantity;
            serviceFees.MultipleStoryChargeQty = StoryChargeModel.Quantity;
            serviceFees.AddlMultipleStoryChargeQty = AdditionalStoryChargeModel.Quantity;
            serviceFees.SteepChargeQty = SteepChargeModel.Quantity;
            serviceFees.AddlSteepChargeQty = AdditionalSteepChargeModel.Quantity;
            serviceFees.ResOutBldgInspectionQty = ResidentialOBInspectionModel.Quantity;
            serviceFees.FarmOutBldgInspectionQty = FarmOBInspectionModel.Quantity;
            serviceFees.WoodRoofInspectionQty = WoodRoofInspectionModel.Quantity;
            serviceFees.MultFarmsteadLocationQty = MultiFarmLocModel.Quantity;
            serviceFees.ExtraMileageQty = ASFMModel.Quantity;

            serviceFees.SiteManagedAdminFee = SiteAdminFeeModel.IsIncludeFee;
            serviceFees.RemoteManagedAdminFee = RemoteAdminFeeModel.IsIncludeFee;
            serviceFees.JalterelUploadFee = UploadFeeModel.IsIncludeFee;
            serviceFees.DenialLetterFee = DenialLetterModel.IsIncludeFee;
            // The misc fee counts as included only when its checkbox is set and its price is
            // greater than 0.
            serviceFees.MiscFee = MiscFeeModel.IsIncludeFee && MiscFeeModel.Price > 0;

            serviceFees.InteriorDamagePrice = InteriorDamageModel.Price;
            serviceFees.MultipleStoryChargePrice = StoryChargeModel.Price;
            serviceFees.AddlMultipleStoryChargePrice = AdditionalStoryChargeModel.Price;
            serviceFees.SteepChargePrice = SteepChargeModel.Price;
            serviceFees.AddlSteepChargePrice = AdditionalSteepChargeModel.Price;
            serviceFees.ResOutBldgInspectionPrice = ResidentialOBInspectionModel.Price;
            serviceFees.FarmOutBldgInspectionPrice = FarmOBInspectionModel.Price;
            serviceFees.WoodRoofInspectionPrice = WoodRoofInspectionModel.Price;
            serviceFees.MultFarmsteadLocationPrice = MultiFarmLocModel.Price;
            serviceFees.ExtraMileagePrice = ASFMModel.Price;
            serviceFees.SiteManagedAdminFeePrice = SiteAdminFeeModel.Price;
            serviceFees.RemoteManagedAdminFeePrice = RemoteAdminFeeModel.Price;
            serviceFees.JalterelUploadFeePrice = UploadFeeModel.Price;
            serviceFees.DenialLetterFeePrice = DenialLetterModel.Price;
            serviceFees.MiscPrice = MiscFeeModel.Price;
        }

        #endregion

        #region Event Handler Stuff

        /// <summary>
        /// Does nothing when no one is subscribed.
        /// </summary>
        private void OnChange(string propertyName)
        {
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged(propertyName);
            }
        }
        #region Model Controls


        #region Button Methods

        private void OnCancel()
        {
            Close(Result.Cancel);
        }

        private void OnSaveAndClose()
        {
            // Marks the project's invoice collection changed before writing the values into the
            // edited document.
            _estData.VendorInvoices.DocsHaveChanged = true;
            SaveData();

            Close(Result.OK);
        }

        private void Close(Result dialogResult)
        {
            DialogResult = dialogResult;

            if (CloseEvent != null)
            {
                CloseEvent();
            }
        }

        private void OnSaveAndSend()
        {
            VendorInvoiceDoc checkDoc;
            // The document is added to the project before saving so the report generator can find
            // it by ID.
            if (_estData.VendorInvoices.Get(_vendorInvoice.GetID(), out checkDoc) == false)
            {
                _estData.VendorInvoices.Add(null, _vendorInvoice);
            }
            
            _estData.VendorInvoices.DocsHaveChanged = true;
            SaveData();
            SendToOutbox(_estData, _vendorInvoice.GetID());

            if (DisplayInfo != null)
            {
                DisplayInfo(RS.VI_UPLOAD_SUCCEEDED);
            }

            Close(Result.OK);
        }

        private void OnPrint()
        {
            OnPrintDesktop();
        }

        /// <summary>
        /// A document added only for printing is removed again once PrintEvent returns, so the
        /// print handler must finish with it during the call.
        /// </summary>
        private void OnPrintDesktop()
        {
            bool added;
            string currentInvoiceID = SaveDataToEstData(_estData, out added);

            if (PrintEvent != null)
            {
                PrintEvent(_estData, currentInvoiceID);
            }
                        
            if (added)
            {
                _estData.VendorInvoices.Remove(_vendorInvoice.GetID());
            }
        }

        #endregion

        #region Views


        /// <summary>
        /// Leaves edit mode for the rest of the session, so later totals recompute the adjustment
        /// fee. Setting GrossLoss re-evaluates add-ons and recomputes the total before the full
        /// CalculateTotals.
        /// </summary>
        private void UpdateGrossLossFromEst()
        {
            _editMode = false;
            GrossLoss = GetGrossLossAmount(_estData, _projAmounts);

            IsAdjustmentFeeEnabled = !_feeDoc.HasAdjustmentFees;
            
            CalculateTotals(false);
        }

        /// <summary>
        /// Unless read-only, current screen values are saved into the document first so the summary
        /// sheet sees them.
        /// </summary>
        private void ShowClaimSummary()
        {
            if (!_readOnly)
            {
                SaveData();
            }

            var model = new ClaimSummarySheetModel(_estData, _vendorInvoice);
            var presenter = new ClaimSummarySheetPresenter(model);

            if (ShowClaimSummarySheet != null)
            {
                ShowClaimSummarySheet(presenter);
            }
        }

        /// <summary>
        /// The damage evaluation screen works on the invoice's Roofs data and the current claim
        /// number.
        /// </summary>
        private void EvaluateDamage()
        {
            var model = new DamageEvalAndDeprModel(_vendorInvoice.Roofs, _claimNumber);
            var presenter = new DamageEvalAndDeprPresenter(model);

            if (ShowDamageEvaluation != null)
            {
                ShowDamageEvaluation(presenter);
            }
        }

        #region Misc

        private void ViewFeeInformation()
        {
            IProfileData profileData = _estData.Xm8Tables.ProfileData;
            XactDoc infoDoc;
            if (profileData.Get(ProfileDataTypes.FeeInformationPDF, out infoDoc))
            {
                var imgDoc = new ImageDoc (XMLTagStrings.GetTag("FeeInformationPDF"));
                imgDoc.Assign(infoDoc);

                // The PDF is written to a temporary file for ShowFile and deleted as soon as the
                // handler returns, so the viewer must read it during the call.
                string fileName = Path.GetTempFileName();

                using (var str = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    str.Write(imgDoc.Image, 0, imgDoc.Image.Length);
                    str.Flush();
                    str.Close();
                }

                if (ShowFile != null)
                {
                    ShowFile(_estData.Xm8State, fileName);
                }
                File.Delete(fileName);

                ApplicationData.Collect = true;
                return;
            }

            DisplayWarning(RS.EWD2_NO_FEE_INFO);
        }

        private void ViewAddOnDefinition()
        {
            IProfileData profileData = _estData.Xm8Tables.ProfileData;
            XactDoc addOnsDoc;

            // Same temporary-file flow as the fee information view, using the add-on definitions
            // document.
            if (profileData.Get(ProfileDataTypes.AddonsDefinitionPDF, out addOnsDoc))
            {
                var imgDoc = new ImageDoc(XMLTagStrings.GetTag("AddOnsDefinitionPDF"));
                imgDoc.Assign(addOnsDoc);

                string fileName = Path.GetTempFileName();

                using (var str = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    str.Write(imgDoc.Image, 0, imgDoc.Image.Length);
                    str.Flush();
                    str.Close();
                }

                if (ShowFile != null)
                {
                    ShowFile(_estData.Xm8State, fileName);
                }
                File.Delete(fileName);

                ApplicationData.Collect = true;
                return;
            }

            DisplayWarning(RS.EWD2_NO_ADDON_DEFS);
        }
        #endregion

        #endregion
        #endregion
        #endregion

        #region Calculation Functions

        private void GrossLossValueChanged()
        {
            // The add-ons fields should only be usable if Gross Loss Amount is between 0 and 25,000. 
            // Otherwise these fields should not be editable and the existing amounts should be removed 
            // so the fields are calculated as 0.

            bool inLimits = GrossLoss > MAX_ADD_ON_GROSS_LOSS;

            // Read-only keeps add-ons disabled, but quantities are zeroed only when gross loss is
            // over the limit. Example: gross 30000 disables the add-ons and sets each quantity to
            // 0.
            SetAddOnsReadOnly(inLimits || _readOnly, inLimits);

            if (!_loading)
            {
                CalculateTotal(false);
            }
        }

        /// <summary>
        /// Each price-edit handler skips work during loading. Otherwise it sets the row's Edited
        /// flag, stores the new price as the old one, and writes the price into the edited document
        /// so a reloaded schedule will keep it.
        /// </summary>
        private void MarkMFLUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            // The Edited flag is sticky. Example: old 50, typed 60 sets it and makes 60 the old
            // price; typing 50 afterwards leaves it set.
            _vendorInvoice.ServiceFees.MultFarmsteadLocationPriceEdited  =
                _vendorInvoice.ServiceFees.MultFarmsteadLocationPriceEdited ||
                SysMath.CompareDoubles(MultiFarmLocModel.Price, _oldMFPrice) != 0;
            _oldMFPrice = MultiFarmLocModel.Price;
            _vendorInvoice.ServiceFees.MultFarmsteadLocationPrice = MultiFarmLocModel.Price;
        }

        private void MarkWRUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.WoodRoofInspectionPriceEdited  =
                _vendorInvoice.ServiceFees.WoodRoofInspectionPriceEdited ||
                SysMath.CompareDoubles(WoodRoofInspectionModel.Price, _oldWRPrice) !=0 ;
            _oldWRPrice = WoodRoofInspectionModel.Price;
            _vendorInvoice.ServiceFees.WoodRoofInspectionPrice = WoodRoofInspectionModel.Price;
        }

        private void MarkFOUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.FarmOutBldgInspectionPriceEdited  =
                _vendorInvoice.ServiceFees.FarmOutBldgInspectionPriceEdited ||
                SysMath.CompareDoubles(FarmOBInspectionModel.Price, _oldFOPrice) !=0;
            _oldFOPrice = FarmOBInspectionModel.Price;
            _vendorInvoice.ServiceFees.FarmOutBldgInspectionPrice = FarmOBInspectionModel.Price;
        }

        private void MarkROUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.ResOutBldgInspectionPriceEdited = 
                _vendorInvoice.ServiceFees.ResOutBldgInspectionPriceEdited ||
                SysMath.CompareDoubles(ResidentialOBInspectionModel.Price, _oldROPrice) != 0;
            _oldROPrice = ResidentialOBInspectionModel.Price;
            _vendorInvoice.ServiceFees.ResOutBldgInspectionPrice = ResidentialOBInspectionModel.Price;
        }

        private void MarkASCUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.AddlSteepChargePriceEdited = 
                _vendorInvoice.ServiceFees.AddlSteepChargePriceEdited ||
                SysMath.CompareDoubles(AdditionalSteepChargeModel.Price, _oldASCPrice) != 0;
            _oldASCPrice = AdditionalSteepChargeModel.Price;
            _vendorInvoice.ServiceFees.AddlSteepChargePrice = AdditionalSteepChargeModel.Price;
        }

        private void MarkSCUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.SteepChargePriceEdited = 
                _vendorInvoice.ServiceFees.SteepChargePriceEdited ||
                SysMath.CompareDoubles(SteepChargeModel.Price, _oldSCPrice) != 0;
            _oldSCPrice = SteepChargeModel.Price;
            _vendorInvoice.ServiceFees.SteepChargePrice = SteepChargeModel.Price;
        }

        private void MarkATSCUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.AddlMultipleStoryChargePriceEdited  =
                _vendorInvoice.ServiceFees.AddlMultipleStoryChargePriceEdited ||
                SysMath.CompareDoubles(AdditionalStoryChargeModel.Price, _oldATSPrice) != 0;
            _oldATSPrice = AdditionalStoryChargeModel.Price;
            _vendorInvoice.ServiceFees.AddlMultipleStoryChargePrice = AdditionalStoryChargeModel.Price;
        }

        private void MarkTSCUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.MultipleStoryChargePriceEdited = 
                _vendorInvoice.ServiceFees.MultipleStoryChargePriceEdited ||
                SysMath.CompareDoubles(StoryChargeModel.Price, _oldTSPrice) != 0;
            _oldTSPrice = StoryChargeModel.Price;
            _vendorInvoice.ServiceFees.MultipleStoryChargePrice = StoryChargeModel.Price;
        }

        private void MarkIDUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.InteriorDamageEdited = 
                _vendorInvoice.ServiceFees.InteriorDamageEdited ||
                SysMath.CompareDoubles(InteriorDamageModel.Price, _oldIDPrice) != 0;
            _oldIDPrice = InteriorDamageModel.Price;
            _vendorInvoice.ServiceFees.InteriorDamagePrice = InteriorDamageModel.Price;
        }

        /// <summary>
        /// Recomputes only the add-on subtotal before the total; the other subtotals keep their
        /// current values.
        /// </summary>
        private void OnAddOnTotalUpdate()
        {
            if (!_loading)
            {
                CalculateAddOnSubtotal();
                CalculateTotal(false);
            }
        }

        private void MarkASFMUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.ExtraMileagePriceEdited =
                _vendorInvoice.ServiceFees.ExtraMileagePriceEdited ||
                SysMath.CompareDoubles(ASFMModel.Price, _oldFMPrice) != 0;
            _oldFMPrice = ASFMModel.Price;
            _vendorInvoice.ServiceFees.ExtraMileagePrice = ASFMModel.Price;
        }

        /// <summary>
        /// Recomputes only the mileage subtotal before the total.
        /// </summary>
        private void OnASFMMTotalUpdate()
        {
            if (!_loading)
            {
                CalculateASFSubtotal();
                CalculateTotal(false);
            }
        }

        private void MarkDLUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.DenialLetterFeePriceEdited = 
                _vendorInvoice.ServiceFees.DenialLetterFeePriceEdited ||
                SysMath.CompareDoubles(DenialLetterModel.Price, _oldDLPrice) != 0;
            _oldDLPrice = DenialLetterModel.Price;
            _vendorInvoice.ServiceFees.DenialLetterFeePrice = DenialLetterModel.Price;
        }

        private void MarkUFUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.JalterelUploadFeePriceEdited = 
                _vendorInvoice.ServiceFees.JalterelUploadFeePriceEdited ||
                SysMath.CompareDoubles(UploadFeeModel.Price, _oldXUPrice) != 0;
            _oldXUPrice = UploadFeeModel.Price;
            _vendorInvoice.ServiceFees.JalterelUploadFeePrice = UploadFeeModel.Price;
        }

        private void MarkRMAFUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.RemoteManagedAdminFeePriceEdited = 
                _vendorInvoice.ServiceFees.RemoteManagedAdminFeePriceEdited ||
                SysMath.CompareDoubles(RemoteAdminFeeModel.Price, _oldRMPrice) != 0;
            _oldRMPrice = RemoteAdminFeeModel.Price;
            _vendorInvoice.ServiceFees.RemoteManagedAdminFeePrice = RemoteAdminFeeModel.Price;
        }

        private void MarkSMAFUserPriceChanges()
        {
            if (_loading || _loadingFeeSchedule)
            {
                return;
            }

            _vendorInvoice.ServiceFees.SiteManagedAdminFeePriceEdited =
                _vendorInvoice.ServiceFees.SiteManagedAdminFeePriceEdited ||
                SysMath.CompareDoubles(SiteAdminFeeModel.Price, _oldSMPrice) != 0;
            _oldSMPrice = SiteAdminFeeModel.Price;
            _vendorInvoice.ServiceFees.SiteManagedAdminFeePrice = SiteAdminFeeModel.Price;
        }

        /// <summary>
        /// Also raised by the daily-rate checkbox, so toggling it recomputes the total with the
        /// adjustment fee zeroed or restored.
        /// </summary>
        private void OnVendorServiceFeeTotalUpdated()
        {
            if (!_loading)
            {
                CalculateVSFSubtotal();
                CalculateTotal(false);
            }
        }

        private void RemoteAdminFeeChanged()
        {
            AdminFeeChanged(true);
        }

        private void SiteAdminFeeChanged()
        {
            AdminFeeChanged(false);
        }

        /// <summary>
        /// Including one admin fee excludes the other. Example: checking the site fee while the
        /// remote fee is on clears the remote fee; its change event re-enters here and returns at
        /// once because of _changeInProcess.
        /// </summary>
        private void AdminFeeChanged(bool isRemote)
        {
            if (_changeInProcess)
            {
                return;
            }

            _changeInProcess = true;

            if (!isRemote && SiteAdminFeeModel.IsIncludeFee)
            {
                RemoteAdminFeeModel.IsIncludeFee = false;
            }
            else if (isRemote && RemoteAdminFeeModel.IsIncludeFee)
            {
                SiteAdminFeeModel.IsIncludeFee = false;
            }

            _changeInProcess = false;

            SetSaveOptions(SiteAdminFeeModel.IsIncludeFee,
                           RemoteAdminFeeModel.IsIncludeFee);
        }

        /// <summary>
        /// Outside loading, a typed fee with no schedule fee table triggers a full recalculation
        /// under _loading, which blocks the setter from re-entering. The save buttons are then
        /// refreshed, because saving may depend on a positive fee.
        /// </summary>
        private void OnAdjustmentFeeValueChange()
        {
            if (!_loading)
            {
                if (!_feeDoc.HasAdjustmentFees)
                {
                    _loading = true;
                    CalculateTotals(false);
                    _loading = false;
                }

                SetSaveOptions(SiteAdminFeeModel.IsIncludeFee,
                               RemoteAdminFeeModel.IsIncludeFee);
            }
        }

        private void OnAdjustmentFeeChange()
        {
            if (!_loading)
            {
                CalculateTotal(false);
            }
        }

        /// <summary>
        /// Reloads with resetType true and no completion action, so schedule prices and the
        /// computed adjustment fee replace user values.
        /// </summary>
        private void OnPolicyTypeChange()
        {
            if (!_loading)
            {
                LoadFeeScheduleAsync(true, null);
            }
        }

        /// <summary>
        /// Selecting an invoice forces the supplement fee type and clears the site, remote and
        /// upload fees; _loading stops these assignments from recomputing one by one. Choosing
        /// "&lt;None&gt;" moves a supplement type back to base. Either way the schedule reloads
        /// without reset and totals follow in the callback.
        /// </summary>
        private void OnSupplementOfValueChange()
        {
            Action onComplete = null;

            if (!_loading)
            {
                if (SelectedInvoiceDocID != "-1")
                {
                    _loading = true;

                    if (!AdjustmentFees.Contains(FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee)))
                    {
                        AdjustmentFees.Add(FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee));
                    }

                    SelectedAdjustmentFee = FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee);

                    SiteAdminFeeModel.IsIncludeFee = false;
                    RemoteAdminFeeModel.IsIncludeFee =
                    UploadFeeModel.IsIncludeFee = false;

                    _loading = false;
                }
                else if(SelectedAdjustmentFee == FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee))
                {
                    SelectedAdjustmentFee = FeeTypeToString(VendorInvoiceAdjustmentFeeType.BaseAdjFee);
                }
            
                bool resetType = false;

                if (onComplete == null)
                {
                    onComplete = () => CalculateTotals(false);
                }

                LoadFeeScheduleAsync(resetType, onComplete);
            }

            // These flags update even during loading; adjustment fee options stay enabled only
            // without a supplement and outside read-only mode.
            IsAdjustmentFeesOptionsEnabled = SelectedInvoiceDocID == "-1" && !_readOnly;
            IsOriginalFeeVisible = SelectedInvoiceDocID != "-1";
        }

        private void OnVendorCompanyChange()
        {
            GrandTotalText = RS.VENDOR_INVOICE_GRAND_TOTAL(_selectedVendorCompany);

            if (!_loading)
            {
                SetSaveOptions(SiteAdminFeeModel.IsIncludeFee,
                               RemoteAdminFeeModel.IsIncludeFee);
            }
        }

        #endregion

        #region Misc
        /// <summary>
        /// Keeps the supplement option in the list only while a supplemented invoice is selected.
        /// </summary>
        internal void OnAdjustmentFeesEnter()
        {
            bool containsSupplementFee = AdjustmentFees.Contains(FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee));
            if (SelectedInvoiceDocID != "-1")
            {
                if (!containsSupplementFee)
                {
                    AdjustmentFees.Add(FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee));
                }
            }
            else
            {
                if (containsSupplementFee)
                {
                    AdjustmentFees.Remove(FeeTypeToString(VendorInvoiceAdjustmentFeeType.SupplementFee));
                }
            }
        }

        /// <summary>
        /// Returns true when every stored SupplementOf date later than DateTime.MinValue equals
        /// some invoice's creation date; an empty collection passes. Example: a supplement date
        /// whose invoice was deleted makes it return false.
        /// </summary>
        public static bool InvoiceSupplementsSanityCheck(EstData ed)
        {
            List<DateTime> creationTimes = new List<DateTime>();
            List<DateTime> supTimes = new List<DateTime>();

            VendorInvoiceDoc doc;

            if (ed.VendorInvoices.GetFirst(out doc))
            {
                do
                {
                    creationTimes.Add(doc.InvoiceCreationDate.DateTime);

                    if (doc.SupplementOf != null && doc.SupplementOf.DateTime > DateTime.MinValue)
                    {
                        supTimes.Add(doc.SupplementOf.DateTime);
                    }
                } while (ed.VendorInvoices.GetNext(ref doc));
            }

            foreach (DateTime time in supTimes)
            {
                if (!creationTimes.Contains(time))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the invoices while retVal holds and stops at the first one that has every required
        /// screen viewed since the last in-progress date. Wind or hail losses also require the roof
        /// screen. Returns what is computed.
        /// </summary>
        public static bool ShouldRunBeforeComplete(EstData ed)
        {
            bool IsWindHail = Ixrerio.Data.TypeOfLoss.CodeIsWindHail(ed.Adm.CoverageLossInfo.TOLCode);
            // A project that is not an assignment, or has no company schedule, returns false
            // without looking at invoices; with no invoices the result stays true.
            bool retVal = ed.Info.IsAsgn && VendorInvoiceBusi.CompanyHasSchedule(ed);

            if (retVal)
            {
                VendorInvoiceDoc doc;
                if (ed.VendorInvoices.GetFirst(out doc))
                {
                    do
                    {
                        bool inspectionUpdated = (doc.LastViewedDate > ed.LastInProgressDate);
                        bool csUpdated = doc.ClaimSummary.LastViewedDate > ed.LastInProgressDate;
                        bool drUpdated = doc.Roofs.LastViewedDate > ed.LastInProgressDate;
                        
                        if (IsWindHail)
                        {
                            // Example: a wind/hail invoice whose inspection and claim summary were
                            // viewed after LastInProgressDate but whose roofs were not keeps
                            // retVal true, and the walk continues.
                            retVal &= !inspectionUpdated || !csUpdated || !drUpdated;
                        }
                        else
                        {
                            retVal &= !inspectionUpdated || !csUpdated;
                        }

                    } while (retVal && ed.VendorInvoices.GetNext(ref doc));
                }
            }

            return retVal;
        }
        #endregion
    }
}
