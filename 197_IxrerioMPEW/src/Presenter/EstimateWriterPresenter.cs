/*
 * Declares the estimate writer presenter's state: callbacks for opening dialogs, references to
 * child presenters for each estimate section, backstage menu items, backing fields for bindable
 * properties, and the events it raises. The class derives from Presenter<EstimateWriterModel> and
 * implements IDisposable. Each callback takes a ready child presenter or view model and hands it
 * to whoever assigned the callback, so the view side decides how to show it. No method is declared
 * here, so no call order or data flow can be traced through these members.
 */
namespace Ixrerio.MP.EW.Presenter {
    using System;
    using System.Collections.Generic;
    using System.Windows.Threading;
    using Core.Sys;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.MP.Presenter.UI;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.MP.ClaimManager.Presenter;
    using Ixrerio.MP.EW.Model;
    using Ixrerio.MP.EW.ViewModel;
    using Ixrerio.MP.EWD.Model;
    using Ixrerio.MP.EWD.Presenter;
    using Ixrerio.MP.EWD.Presenter.AdminInfo;
    using Ixrerio.MP.EWD.Presenter.ParameterInfo;
    using Ixrerio.MP.EWD.ViewModel;
    using Ixrerio.MP.EWD.ViewModel.XactContents;
    using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Low.Presenter;
    using Ixrerio.MP.Print.Presenter;
    using Ixrerio.MP.Proj.Model.UI;
    using Ixrerio.MP.Proj.Presenter;
    using Ixrerio.MP.Proj.Presenter.PaymentTracker;
    using Ixrerio.MP.Proj.Presenter.Project;
    using Ixrerio.MP.Proj.Presenter.UI;
    using Ixrerio.MP.Proj.Presenter.VendorInvoice;
    using Ixrerio.MP.Proj.ViewModel;
    using Ixrerio.MP.WorkOrder.Presenter;
    using Ixrerio.MP.XactNet.Presenter;

    public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable {
        #region --- fields ---

        /// <summary>
        /// Public string names for the three selected-button properties; renaming one of those
        /// properties means changing its constant to match.
        /// </summary>
        public const string PROPERTY_SELECTED_CLAIM_INFO_BUTTON = "SelectedClaimInfoButton";
        public const string PROPERTY_SELECTED_ESTIMATE_ITEMS_BUTTON = "SelectedEstimateItemsButton";
        public const string PROPERTY_SELECTED_CONTENTS_BUTTON = "SelectedContentsButton";
        /// <summary>
        /// One minute in milliseconds (60 × 1000). A count of minutes times this gives the
        /// millisecond value that System.Threading.Timer takes, e.g. 5 minutes gives 300000.
        /// </summary>
        private const int MILLISECONDS_PER_MINUTE = 60000;

        /// <summary>
        /// Every one of these delegate fields starts as null, so invoking one directly before it is
        /// assigned throws NullReferenceException.
        /// </summary>
        private Action<WorkOrderSLPresenter> _openWorkOrderSL;
        private Action<ImageViewerControlPresenter> _openImageViewer;
        private Action<UnderwritingChecklistFormPresenter> _openUnderwritingChecklist;
        private Action<PaymentTrackerGroupByPresenter> _openPaymentTrackerGroupBy;
        private Action<PaymentTrackerFormPresenter> _openPaymentTrackerForm;
        private Action<InspectionWriterPresenter> _openInspectionWriter;
        private Action<string> _showText;
        private Action _requestRefresh;
        private Action<SaveAsPresenter> _openSaveAs;
        private Action<EmailVendorItemsDialogPresenter> _openEmailVendorItems;
        private Action<LanneraSubmitViewModel> _openLanneraSubmit;
        private Action<SaveSnapshotPresenter> _openSaveSnapshot;
        private Action<SnapshotSLPresenter> _openSnapshotSL;
        /// <summary>
        /// Besides the view model, the receiver gets a parameterless Action passed along with it.
        /// </summary>
        private Action<RoomMappingViewModel, Action> _openRoomMapping;
        private Action<string, string> _showTextWithCaption;
        private Action<Ixrerio.Busi.EDPL.EDPL, IXnetCommunication> _openXnetCommunication;
        /// <summary>
        /// Takes the dialog arguments plus a callback that itself receives a FileDialogArgs.
        /// </summary>
        private Action<FileDialogArgs, Action<FileDialogArgs>> _openFileDialog;
        private Action _requestClose;
        private Action<EstimateStatusBarPresenter> _showStatusBar;
        private Action<EstimateStatusBarPresenter> _hideStatusBar;
        private Action<EstimateSaveOptionsPresenter> _openEstimateSaveOptions;
        private Action<DamageEvalAndDeprPresenter> _openDamageEvalAndDepr;
        private Action<VendorInvoiceSLDialogPresenter> _openVendorInvoiceSL;
        private Action<Ixrerio.MP.Global.Presenter.Low.ScenarioSLPresenter> _openScenarioSL;
        private Action<MultAdmDLImportLogPresenter> _openMultAdmDLImportLog;
        private Action<RoofRequestNotePresenter> _openRoofRequestNote;
        private Action<SketchPresenter> _openSketch;
        private Action<MaximumLimitsViewModel> _openMaximumLimits;
        private Action _requestSketchUpdate;
        /// <summary>
        /// Takes a string and the Action to go with it.
        /// </summary>
        private Action<string, Action> _confirmAndRun;
        private Action<SelectPLViewModel> _openSelectPriceList;
        private Action _requestUpdateA;
        private Action _requestUpdateB;
        private Action _requestUpdateC;
        private Action<EWDestination> _sendToDestination;
        private Action<CultureItem> _changeCulture;
        /// <summary>
        /// Takes a string, a Result value and a callback that receives a bool.
        /// </summary>
        private Action<string, Result, Action<bool>> _askQuestion;
        private Action<InventoryExportViewModel> _openInventoryExport;
        private Action _requestUpdateD;
        private Action<ExportXmlPresenter> _openExportXml;

        /// <summary>
        /// These are public fields, not events, so any outside code can replace the whole delegate
        /// by assignment or invoke it, unlike the events declared further down.
        /// </summary>
        public Action<Ixrerio.MP.EW.Model.View, object> PresentContent;
        public Action<ProgressFormPresenter> ShowProgressFormView;
        public Action SelectSketchToolTabEvent;
        public Action<bool> UpdateEnabledOnReadonlyChange;
        private CleanUpDelegate CleanUp;

        private EstimateDialogs _estimateDialogsInstance;
        private ProductivityStatistics _productivityStatistics;
        private EstimateStatusBarModel _statusModel;
        /// <summary>
        /// Both lists start as null, unlike _roofProviders, which gets an empty list at
        /// construction.
        /// </summary>
        private List<CompMaxInfo> _compsMaxInfo;
        private List<Violation> _violations;
        private bool _backstageInit = false;
        private CoverageLimitInfo _covLimitInfo;
        /// <summary>
        /// Protected, so classes derived from this presenter can read and set it.
        /// </summary>
        protected bool _overLimit;

        private EstimateSaveOptionsPresenter _estimateSaveOptionsPresenter;

        /// <summary>
        /// Created empty at construction, so it is not null before anything fills it.
        /// </summary>
        private List<MsrProviderDoc> _roofProviders = new List<MsrProviderDoc>();
        private MsrProviderDoc _selectedRoofProvider;

        /// <summary>
        /// One availability flag per language or culture; all start as false.
        /// </summary>
        private bool _isSpanishAvailable;
        private bool _isFrenchAvailable;
        private bool _isFrFRAvailable;
        private bool _isGbEnglishAvail;
        private bool _isNetherlandsAvail;
        private bool _isGermanAvailable;

        private string _helpPath;
        private AttachmentsDoc _originalAttachments;
        private ProjectSetting _originalSettings;

        private PrepareEstimateRepricePresenter _prepareEstimateRepricePresenter;
        private CopyFromProjectPresenter _copyFromProjectPresenter;

        /// <summary>
        /// Current selection for each of the three button groups named by the constants above.
        /// </summary>
        private ClaimInfoChildType _selectedClaimInfoButton;
        private EstimateItemsView _selectedEstimateItemsButton;
        private ContentsItemView _selectedContentsButton;

        /// <summary>
        /// A predicate asked about one AvailableEnum value at a time; null until assigned.
        /// </summary>
        private Func<AvailableEnum, bool> _isAvailable;

        /// <summary>
        /// Readonly, so it is set only in a constructor or initializer; a WPF Dispatcher runs work
        /// on the thread that owns it.
        /// </summary>
        private readonly Dispatcher _dispatcher;

        #region --- backstage items ---

        /// <summary>
        /// Backstage menu entries, each null until created.
        /// </summary>
        private TabStripBackstageItem _pmntTrackerLink;
        private TabStripBackstageItem _statusBarBackstageItem;
        private TabStripBackstageItem _saveBackstageItem;
        private TabStripBackstageItem _saveAsBackstageItem;
        private TabStripBackstageItem _quickCopyBackstageItem;
        private TabStripBackstageItem _repriceBackstageItem;
        private TabStripBackstageItem _copyFromProjBackstageItem;
        private TabStripBackstageItem _saveIterationItem;
        private TabStripBackstageItem _testingSnapShotItem;
        private TabStripBackstageItem _requestDataBackstageItem;
        private TabStripBackstageItem _inspectionBackstageItem;
        private TabStripBackstageItem _roofMeasurementBackstageItems;
        private TabStripBackstageItem _saveSnapshotBackstageItem;
        private TabStripBackstageItem _makeScenarioPermBackstageItem;
        private TabStripBackstageItem _resequenceLineNumBackstageItem;
        private TabStripBackstageItem _lanneraSubmitBackstageItem;
        private TabStripBackstageItem _resetPaymentsBackstageItem;
        private TabStripBackstageItem _thirdPartyIntegrationBackstageItem;
        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread, so
        /// UI work from that callback has to be marshalled, for example through _dispatcher.
        /// </summary>
        private System.Threading.Timer _autoSaveTimer = null;

        #endregion

        /// <summary>
        /// Previous loss lists kept apart by source, one for Ixrerio data and one for ISO data.
        /// </summary>
        private PreviousLossViewModel _previousLossViewModelIxrerio;
        /// <summary>
        /// Starts as null like its Ixrerio counterpart.
        /// </summary>
        private PreviousLossViewModel _previousLossViewModelIso;

        #region --- presenters ---

        /// <summary>
        /// Each child presenter below marked [CanBeNull] may be null, so every use needs a null
        /// check first.
        /// </summary>
        [CanBeNull]
        private AdminInfoPresenter _adminInfoPresenter;

        [CanBeNull]
        private CoverageLossPresenter _coverageLossPresenter;

        [CanBeNull]
        private ParameterInformationPresenter _parameterInformationPresenter;

        [CanBeNull]
        private PropertyInsightPresenter _propertyInsightPresenter;

        [CanBeNull]
        private AssignReferralPresenter _assignReferralPresenter;

        [CanBeNull]
        private ReportManagementPresenter _reportManagementPresenter;

        [CanBeNull]
        private EstimateItemViewPresenter _estimateViewPresenter;

        [CanBeNull]
        private XactContentsViewModel _contentsViewModel;

        [CanBeNull]
        private EstimateStatusBarPresenter _statusBarPresenter;

        [CanBeNull]
        private ChangeStatusPresenter _changeStatusPresenter;

        [CanBeNull]
        private SketchPresenter _sketchPresenter;

        [CanBeNull]
        private ActivityDiaryPresenter _activityDiaryPresenter;

        /// <summary>
        /// These four carry no annotation, yet as reference fields they also start as null.
        /// </summary>
        private ProjMasterInspectDataNew _inspector;
        private Action<bool> _onInspectionComplete;
        private PaymentTrackerFormPresenter _paymentTrackerFormPresenter;
        private RoofRequestNotePresenter _notePresenter;

        #endregion

        #region --- underlying properties ---

        private string _windowTitle;
        private bool _isBusy;
        private bool _allowChanges;
        private bool _isStatusBarVisible;
        private bool _isCoverageLimitWarningVisible;

        /// <summary>
        /// Marked [NotNull], so code that reads it may skip null checks, and every assignment has
        /// to supply a non-null string.
        /// </summary>
        [NotNull]
        private string _statusMessage;

        private bool _isImageViewSearchResultsVisible;
        private ModifyPriceListModel _modifyModel;
        private RetainDescriptionPrice _retainDescriptionPrice;
        private CoverageLimitsPresenter _covLimitsPresenter;
        /// <summary>
        /// Completion callback for the save options step, taking two bools.
        /// </summary>
        private Action<bool, bool> _onEstimateSaveOptionsComplete;
        /// <summary>
        /// A private object created once per instance. Its only use is its identity, e.g. as a lock
        /// target, and being private, no outside code can lock on it.
        /// </summary>
        private object _statementSyncObj = new object();
        private string _stateChangeOpeningStatement;
        private string _stateChangeClosingStatement;
        private string _path;

        #endregion

        #region --- collaboration ---

        /// <summary>
        /// Same callback pattern as the dialog openers above. _runWithResult receives an
        /// Action&lt;bool&gt; to call back with a result.
        /// </summary>
        private Action<CollaborationViewModel> _openCollaborationView;
        private Action<CollaborationImportViewModel> _openCollaborationImportView;
        private Action<Action<bool>> _runWithResult;

        #endregion

        #region --- Event Viewer commands ---

        /// <summary>
        /// Command objects for the event viewer, null until created.
        /// </summary>
        private RelayCommand _eventWatcherAttachedEstimateCommand;
        private RelayCommand _eventWatcherNotificationToolTipCommand;
        private RelayCommand _eventWatcherRedLightCommand;

        #endregion

        private AutoUpdateData _autoUpdateData;

        #endregion

        #region --- events ---

        /// <summary>
        /// As events, outside code can only add or remove handlers; only this class can raise them.
        /// Raising one with no handlers attached throws unless the call checks for null.
        /// </summary>
        public event Action<object> GotDataAboutFutureChanges;
        /// <summary>
        /// Both pass the estimate data, with a report template or with a string.
        /// </summary>
        public event Action<EstData, IReportTemplate> ShowPrintForm;
        public event Action<EstData, string> ShowPrint;

        public event Action<EstData> DoMicrosoftProjectCommunicate;
        public event Action<EstData, bool> DoQuickBooksCommunicate;
        public event Action<EstData> DoJobViewCommunicate;

        /// <summary>
        /// Carries no arguments, so handlers learn only that the copy happened.
        /// </summary>
        public event Action EstimateCopiedFromProject;
        /// <summary>
        /// Passes the options presenter together with a callback that receives that same presenter
        /// type.
        /// </summary>
        public event Action<ImportOptionsPresenter, Action<ImportOptionsPresenter>> OpenImportOptions;
        /// <summary>
        /// Passes the presenter itself, so a handler can tell which estimate writer is exiting.
        /// </summary>
        public event Action<EstimateWriterPresenter> Exit;
        public event Action<PrepareEstimateRepricePresenter> OpenPrepareEstimateReprice;
        public event Action<CopyFromProjectPresenter> OpenCopyFromProject;
        public event Action<RequestFormPresenter> OpenRequestForm;
        public event Action<CoverageLimitsPresenter> OpenCovLimits;

        #endregion
    }
}
