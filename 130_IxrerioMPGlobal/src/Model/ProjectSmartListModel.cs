/*
 * Backs a list of estimate projects. It defines the grid columns and the context menu, and fills
 * rows either from the filtered estimate table or from the user's recent-projects list. Menu,
 * button, drag and filter actions become calls on the estimate table or the estimate manager, or
 * events that a presenter handles. Each row is keyed by profile code plus project name, and edits
 * refresh single rows in place through UpdateSLRow rather than reloading everything. Xm8State is
 * shared by every step, and some actions switch its profile, while _skipRefresh, _grpRefresh and
 * _isInitialing decide when RefreshProjectList may reload the whole list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Win32;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using static Ixrerio.Busi.MioPtrXeoptr;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.DataReports;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.Global.Model {
  public class ProjectSmartListModel : SmartListModel {
    #region Public class members

    /// <summary>
    /// Report name handed to ShowNotes handlers by PrintNotes.
    /// </summary>
    public const string NOTES_REPORT = "PROJECT_NOTES";

    #endregion Public class members

    #region Public and private class data

    /// <summary>
    /// May be null; many actions check it and do nothing when it is missing.
    /// </summary>
    private Ixrerio.Busi.DataTransfer.IEstimateManager EstimateManager { get; set; }
    private XfrDelegates XfrDelegates { get; set; }

    /// <summary>
    /// Maps a profile-company code to its description and is filled by SetupCompanyDescHash.
    /// Dictionary.Add throws on a code already present, so a repeated code in the selection items,
    /// or a second fill, raises an exception inside that callback.
    /// </summary>
    private readonly Dictionary<string, string> _companyDescHash = new Dictionary<string, string>();
    /// <summary>
    /// Profile codes with the ClaimManager availability, filled asynchronously by SetupCaches.
    /// Until that callback runs the list is empty, ClaimManagerAllowed returns false, and the
    /// Activity Report menu stays disabled.
    /// </summary>
    private readonly List<string> _profilesAllowingClaimManager = new List<string>();

    public Action<RoofRequestNotePresenter> ShowNoteDialog;
    public Action<MultAdmDLImportLogPresenter> ShowResultDialog;

    /// <summary>
    /// Localized filter captions copied from RS in the constructor. The filter combo holds these
    /// texts, so ApplyFilter, SetFilter and RetrieveFilter recognize built-in filters by comparing
    /// against them.
    /// </summary>
    private string SHOW_ALL_TEXT;
    private string SHOW_NONE_TEXT;
    private string SHOW_CURRENT_USER_TEXT;
    private string FILTER_NOT_APPLIED_TEXT;
    private string SHOW_FEMA_FLOOD_TEXT;
    /// <summary>
    /// Set true only inside the SetupCompanyDescHash callback; InitColumn reads it once when
    /// building CompanyCol.
    /// </summary>
    private bool _showCompanyColumn;
    private bool _showFilter;
    private bool _isRecentProjects;
    private bool _hasAnyValuation;
    /// <summary>
    /// Set by OnDelete and read by the delete callbacks, choosing between removing rows one by one
    /// and a single reload at the end.
    /// </summary>
    private bool _grpRefresh;
    /// <summary>
    /// True only while OnApplyClicked runs, so the combo change it causes by setting
    /// SmartComboBoxSelectedValue is ignored by SetFilter.
    /// </summary>
    private bool _searchApplied;
    private bool _isRemote;
    /// <summary>
    /// Filter text that was selected when the filter dialog opened; restored if that dialog is
    /// cancelled.
    /// </summary>
    private string _prevSelectedFilter;
    /// <summary>
    /// Suppresses RefreshProjectList while a new project is being added; set in AddProject and
    /// cleared by the add callback or by FinishAdd.
    /// </summary>
    private bool _skipRefresh;
    /// <summary>
    /// Rows captured by SetPayload and handed to the base list as the drag payload.
    /// </summary>
    private List<ProjectsDragContainer> _dragContainer;
    /// <summary>
    /// True only while the constructor runs, so ActivateFilterAndRefresh skips its reload then; the
    /// constructor loads data through InitializeCachesAsync(ReloadData) instead.
    /// </summary>
    private bool _isInitialing;

    #endregion Public and private class data

    #region Public and private class delegates, events, columns

    public delegate void ShowPropertyMapSaveFormDelegate(List<SmartListRow> selectedProjects, int cvtType, string trgName, string trgPath);
    internal event ShowPropertyMapSaveFormDelegate ShowPropertyMapSaveForm;

    public delegate void DecryptDelegate(string originalProfile, List<EstimateKeyItem> keys, OdtCpye odtCpye, IXm8State xm8State);
    internal event DecryptDelegate Decrypt;

    public delegate void EncryptDelegate(IXm8State xm8State);
    internal event EncryptDelegate Encrypt;

    public delegate void AskMappingQuestionDelegate(string message, int cvtType);
    internal event AskMappingQuestionDelegate AskMappingQuestion;

    internal SmartListColumn NameCol { get; set; }
    internal SmartListColumn DescCol { get; set; }
    internal SmartListColumn LabelCol { get; set; }
    internal SmartListColumn StatusCol { get; set; }
    internal SmartListColumn StatusDisplayCol { get; set; }
    internal SmartListColumn ProjectTypeCol { get; set; }
    internal SmartListColumn ProjectTypeDisplayCol { get; set; }
    internal SmartListColumn JobTypeCol { get; set; }
    internal SmartListColumn LineItemTotalCol { get; set; }
    internal SmartListColumn GrandTotalCol { get; set; }
    internal SmartListColumn GrandTotalDisplayCol { get; set; }
    internal SmartListColumn EstimatorCol { get; set; }
    internal SmartListColumn IdCol { get; set; }
    internal SmartListColumn BranchFileNumCol { get; set; }
    internal SmartListColumn CompanyCol { get; set; }
    internal SmartListColumn ClaimNumCol { get; set; }
    internal SmartListColumn ProfileCodeCol { get; set; }
    internal SmartListColumn ProfileDisplayCol { get; set; }
    internal SmartListColumn CreationDateCol { get; set; }
    internal SmartListColumn LastModifyDateCol { get; set; }
    internal SmartListColumn HomePhoneCol { get; set; }
    internal SmartListColumn FlagsCol { get; set; }
    internal SmartListColumn AsgnNameCol { get; set; }
    internal SmartListColumn CollaborateCol { get; set; }
    internal SmartListColumn ProgressLockCol { get; set; }

    public delegate void ImportScopeDelegate(object sender, ScopeImportEventArgs scopeImportEventArgs);
    public event ImportScopeDelegate ImportScope;

    /// <summary>
    /// When no handler is attached, ResetQRProject proceeds without asking.
    /// </summary>
    internal event Func<string, Result> AskYesNoQueston;

    public delegate void DisplayProjectInfoDelegate(EstimateInfoDialogPresenter estimateInfoDialogPresenter);
    internal event DisplayProjectInfoDelegate DisplayProjectInfo;

    public delegate void DisplayLabelDelegate(object sender, EventArgs e, string colName, LabelColor.ColorEnum labelColor);

    public delegate void SetRowStyleBoldDelegate(object sender, EventArgs e);

    public delegate void RefreshXactNetDelegate();

    /// <summary>
    /// Warnings raised through this event are dropped when no handler is attached.
    /// </summary>
    internal event MessageDelegate WarningMessage;

    public delegate void ShowMergeWizardDelegate(MergeInfo mergeInfo);
    internal event ShowMergeWizardDelegate ShowMergeWizard;

    internal event EventHandler RowLoadedEvent;

    public delegate void OpenProjectFilterSLDelegate(ProjFilterSLPresenter filterDialogPresenter);
    internal event OpenProjectFilterSLDelegate OpenProjectFilterSL;

    public delegate void ShowResultDialogDelegate(MultAdmDLImportLogPresenter logPresenter);

    public delegate void ShowNotesDelegate(List<SmartListRow> projects, string reportName);
    public event ShowNotesDelegate ShowNotes;

    public delegate void ProjectSLSelectionChangedEventHandler(object sender, ProjectSLSelectionChangedEventArgs e);
    public event ProjectSLSelectionChangedEventHandler SelectionChanged;


    #endregion Public and private class delegates, events, columns

    #region Public and private class constants and static fields

    /// <summary>
    /// Prefix of the valuation ID built in CreateValuationAsgn, followed by clock ticks and the
    /// user code.
    /// </summary>
    private const string FIELD_VAL = "FLD";

    /// <summary>
    /// Values passed around as cvtType or progType; they pick which mapping program's registry
    /// keys, file layout and executable are used.
    /// </summary>
    private const int MAP_TYPE_STREETS = 1;
    private const int MAP_TYPE_ATLAS_USA = 2;
    
    // Registry path and keys for Streets
    private const string STREETS_BASE = @"Software\Microsoft\AutoMap";
    /// <summary>
    /// Formatted with the newest version subkey name by GetMapPath; the InstallTo value under the
    /// resulting key gives the program folder.
    /// </summary>
    private const string STREETS_PATTERN = @"Software\Microsoft\AutoMap\{0}\USA";

    // Registry path and keys for Atlas USA
    private const string ATLAS_USA_LOCATION = "Path";
    private const string ATLAS_USA_BASE = @"Software\DeLorme";
    private const string ATLAS_USA_NAME_NEW = "SA";
    /// <summary>
    /// Formatted with the version text taken from an SA-prefixed subkey by GetDelPath; the value
    /// named by ATLAS_USA_LOCATION under it gives the program folder.
    /// </summary>
    private const string ATLAS_USA_PATTERN_NEW = @"Software\DeLorme\SA{0}\SysPaths\App\0";

    // Registry executables
    private const string ATLAS_USA_EXE_PATTERN = "sa{0}.exe";
    /// <summary>
    /// Combined with the install folder by GetMapPath. The other program's exe name comes from
    /// ATLAS_USA_EXE_PATTERN and the version, e.g. version 2005 gives sa2005.exe.
    /// </summary>
    private const string STREETS_EXE = "streets.exe";

    /// <summary>
    /// Address key looked up in the client's addresses when writing mapping rows; an estimate
    /// without it produces no row.
    /// </summary>
    private const string CONT_PROPERTY = "Property";

    /// <summary>
    /// Item names for the context menu controllers created in SetContextMenu.
    /// </summary>
    public static string OPEN_ALL_MENU = "_openAllMenu";
    public static string CLOSE_ALL_MENU = "_closeAllMenu";
    public static string INFO_RENAME_MENU = "_infoRenameMenu";
    public static string MERGE_MENU = "_mergeProjectMenu";
    public static string ACTIVITY_REPORT_MENU = "_activityReportMenu";
    public static string PRINT_MENU = "_printMenu";
    public static string PRINT_PROJECT_MENU = "_printProjectMenu";
    public static string PRINT_BLANK_WO_MENU = "_printBlankWOMenu";
    public static string PRINT_NOTES_MENU = "_printNotesMenu";
    public static string UNLOCK_MENU = "_unlockMenu";
    public static string VIEW_MENU = "_viewMenu";
    public static string DELETE_MENU = "_deleteMenu";
    public static string DATA_TRANS_MENU = "_dataTransferMenu";
    public static string QR_RESET_MENU = "_resetMenu";
    public static string STATUS_MENU = "_statusMenu";
    public static string COMPLETE_MENU = "_completeMenu";
    public static string INPROGRESS_MENU = "_inProgressMenu";
    public static string ROOF_MEASUREMENT_MENU = "_roofMeasurementMenu";
    public static string CREATE_VALUATION_MENU = "_createValuationMenu";
    public static string MARK_AS_OPENED_MENU = "_markAsOpenedMenu";
    public static string MARK_AS_UNOPENED_MENU = "_markAsUnopenedMenu";
    public static string SEND_TO_PSA_MENU = "_sendToPSAMenu";
    public static string STREETS_MENU = "_streetsMenu";
    public static string ATLAS_USA_MENU = "_atlasUSAMenu";
    public static string DECRYPT_MENU = "_decryptMenu";
    public static string ENCRYPT_MENU = "_encryptMenu";
    public static string KILL_PT_MENU = "_killPTMenu";
    public static string ARCHIVE_MENU = "_archiveMenu";

    #endregion Public and private class constants and static fields

    #region Public and private properties

    private ContextMenuController OpenAllMenu { get; set; }
    private ContextMenuController CloseAllMenu { get; set; }
    private ContextMenuController InfoRenameMenu { get; set; }
    private ContextMenuController MergeMenu { get; set; }
    private ContextMenuController ActivityReportMenu { get; set; }
    private ContextMenuController PrintMenu { get; set; }
    private ContextMenuController PrintProjectMenu { get; set; }
    private ContextMenuController PrintBlankWOMenu { get; set; }
    private ContextMenuController PrintNotesMenu { get; set; }
    private ContextMenuController ViewMenu { get; set; }
    private ContextMenuController UnlockMenu { get; set; }
    private ContextMenuController SendToPSAMenu { get; set; }
    private ContextMenuController DeleteMenu { get; set; }
    private ContextMenuController DataTransferMenu { get; set; }
    private ContextMenuController QRResetMenu { get; set; }
    private ContextMenuController StatusMenu { get; set; }
    private ContextMenuController CompleteMenu { get; set; }
    private ContextMenuController InProgressMenu { get; set; }
    private ContextMenuController RoofMeasurementMenu { get; set; }
    private ContextMenuController CreateValuationMenu { get; set; }
    private ContextMenuController MarkAsOpenedMenu { get; set; }
    private ContextMenuController MarkAsUnopenedMenu { get; set; }
    private ContextMenuController StreetsMenu { get; set; }
    private ContextMenuController AtlasUSAMenu { get; set; }
    private ContextMenuController RemoveFromListMenu { get; set; }
    private ContextMenuController DecryptMenu { get; set; }
    private ContextMenuController EncryptMenu { get; set; }
    private ContextMenuController KillPTMenu { get; set; }
    private ContextMenuController ArchiveMenu { get; set; }

    public IXm8State Xm8State { get; set; }
    /// <summary>
    /// Each read calls XfrDelegates.RemoteXm8StateFunction again with the current user and profile,
    /// so code that reads it twice makes two requests. Returns null when no delegates were supplied
    /// or the call fails; on failure the failure text is shown first.
    /// </summary>
    private IXm8State RemoteXm8State {
      get {
        if (XfrDelegates == null || XfrDelegates.RemoteXm8StateFunction == null)
          return null;
        string failure;
        var xm8StateParams = new RemoteXm8StateParams(Xm8State.UserCode, Xm8State.ProfileCode, XfrDelegates.DynamicProgressDelegates);
        if (!XfrDelegates.RemoteXm8StateFunction(xm8StateParams, out failure)) {
          DisplayInfoMessage(failure, string.Empty, string.Empty, null);
          return null;
        }
        return xm8StateParams.RemoteXm8State;
      }
    }
    private string Name { get; set; }
    public ButtonController InfoRename;
    public ButtonController RemoveProj;
    #endregion Public and private properties

    #region Public and internal class methods

    /// <summary>
    /// Order matters here. Captions and state come first, and SetupCaches starts its asynchronous
    /// chain before the columns are built. InitSmartList then creates the columns, buttons and
    /// menus that CheckMapping later shows or hides, and XfrDelegates is read only after that. Row
    /// data arrive through ReloadData once the profile caches are initialized.
    /// </summary>
    public ProjectSmartListModel(IXm8State xm8State, SmartListModel.SLFlags flags,
      SmartListModel.SmartListIDEnum smartListIdEnum,
      bool hideButtonList, bool isRecentProjects, bool showFilter,
      IEstimateManager estimateManager)
      : base(smartListIdEnum) {
      _isInitialing = true;
      SHOW_ALL_TEXT = RS.SHOW_ALL_TEXT;
      SHOW_NONE_TEXT = RS.SHOW_NONE_TEXT;
      SHOW_CURRENT_USER_TEXT = RS.SHOW_CURRENT_USER_TEXT;
      SHOW_FEMA_FLOOD_TEXT = RS.SHOW_FEMA_FLOOD_TEXT;
      FILTER_NOT_APPLIED_TEXT = RS.FILTER_NOT_APPLIED_TEXT;
      Xm8State = xm8State;
      // _isRemote chooses which last-used filter slot is read and written, and whether the default
      // filter is None rather than All.
      _isRemote = Xm8State.IsRemote;
      EstimateManager = estimateManager;

      SetupCaches();

      _showFilter = showFilter;
      _isRecentProjects = isRecentProjects;
      _hasAnyValuation = Xm8State.IsAvailable(AvailableEnum.DM5_VALUATIONS);

      Name = RS.GLOBAL_ALL_PROJECTS;

      InitSmartList(hideButtonList, flags);

      Xm8State.CoreTables.ProfileMethods.InitializeCachesAsync(ReloadData);

      // The empty callback means nothing extra follows the combo fill; RetrieveFilter inside
      // SetUpFilter still applies the stored filter.
      if (_showFilter) {
        SetUpFilter(() => { });
      }
      // The null-conditional covers a missing estimate manager and leaves XfrDelegates null, so
      // RemoteXm8State then returns null.
      XfrDelegates = estimateManager?.XnetConnectResults.XfrDelegates;

      CheckMapping();
      _isInitialing = false;
    }

    internal bool IsRecentProjects {
      get { return _isRecentProjects; }
    }

    private void InitSmartList(bool hideButtonList, SLFlags flags) {
      InitColumn(hideButtonList);
      // The remote panel, like the search panel, is never shown in recent-projects mode.
      ShowRemotePanel = !_isRecentProjects && Xm8State.CompanyType == CompanyTypeEnum.Remote;

      ShowGroupPanel = false;
      ShowButtonsPanel = !hideButtonList;
      ShowSearchPanel = !_isRecentProjects;
      ShowComboBox = false;
      ShowSmartComboBox = _showFilter;
      ButtonListDockingSide = ButtonListDockSide.Right;
      // ShowSelectRow is always added on top of the caller's flags.
      Flags = flags | SLFlags.ShowSelectRow;
      SkipStandardDeleteValidation = true;
      // Drag and drop are enabled only when the DM4 data-transfer feature is unavailable; the same
      // check decides whether DataTransferMenu is created.
      if (!Xm8State.IsAvailable(AvailableEnum.DM4_DATA_TRANSFER)) { 
        DragAllowed = true;
        DropAllowed = true;
      }
      // Without an estimate manager Duplicate is removed as well as copy, cut and paste, since
      // OnDuplicate needs the manager.
      RemoveOptions(EstimateManager == null ?
        new List<ContextMenuController> { DuplicateMni, CopyMni, CutMni, PasteMni } :
        new List<ContextMenuController> { CopyMni, CutMni, PasteMni });

      // Recent-projects mode adds Remove From List before Add; otherwise Info/Rename goes before
      // Add and Cancel, Edit and OK are removed.
      if (_isRecentProjects) {
        RemoveProj = new ButtonController(true, RS.REMOVE_FROM_LIST, RemoveFromList);
        InsertButton(RemoveProj, AddButton, false);
      } else {
        InfoRename = new ButtonController(true, RS.IXRERIO_INFO_RENAME, ShowProjectInfo);
        //On some localized strings, sizes are a bit bigger
        //So this workaround is needed.
        if (Core.Sys.Cultures.Current == "fr-CA" || Core.Sys.Cultures.Current == "nl-NL") {
          InfoRename.Width = 90;
        }

        InsertButton(InfoRename, AddButton, false);
        var removedButton = new List<ButtonController> { CancelButton, EditButton, OkButton };
        RemoveButtons(removedButton);

        // select last used estimate / profile
        if (SysMath.IsFlagOff((ulong)Flags, (ulong)SLFlags.DoNotDefaultSelect) && !_isRemote) {
          // The stored pair, project name then profile, is the one SaveSettings wrote. It is
          // applied only when the caller did not pass DoNotDefaultSelect, the state is not remote,
          // and both parts are non-empty.
          var lastUsed = Xm8State.UserLastUsed;
          if (!String.IsNullOrEmpty(lastUsed.Project) && !String.IsNullOrEmpty(lastUsed.ProjectProfile)) {
            var array = new[] { lastUsed.Project, lastUsed.ProjectProfile };
            SelectedKeys = new List<object[]> { array };
          }
        }
      }
      // Runs after all buttons are inserted, so the widest one, including a widened InfoRename,
      // sets the common width.
      ResizeButtonList();
      SetContextMenu();
    }
    /// <summary>
    /// Makes every button as wide as the widest; the appended 0 keeps Max from throwing on an empty
    /// list. Example: widths 75, 90 and 80 all become 90.
    /// </summary>
    private void ResizeButtonList() {
      var maxWidth = ButtonList.ButtonList.Cast<ButtonController>().Select(btn => (int)btn.Width).Concat(new[] { 0 }).Max();
      var maxWidth2 = maxWidth;
      foreach (var button in ButtonList.ButtonList.Cast<ButtonController>().Where(button => maxWidth2 > (int)button.Width)) {
        button.Width = maxWidth;
      }
    }

    /// <summary>
    /// The argument is the constructor's hideButtonList; when true, label, status, type, totals,
    /// ID, dates, phone, estimator and company columns are built hidden. The always-hidden columns
    /// keep raw values (status, type, grand total, flags, collaborate, progress lock) that the
    /// display columns and the menu rules rely on.
    /// </summary>
    private void InitColumn(bool forDashboard) {
      NameCol = new SmartListColumn("Name", RS.DATA_TRANS_PROJECT, typeof (string), true, false, false, true, true, true) { Width = 120 };
      ColumnsList.Add(NameCol);

      // The description column is captioned Client when the text file manager feature is available
      // and Insured otherwise.
      var descColLabel = Xm8State.IsAvailable(AvailableEnum.TEXT_FILE_MANAGER) ? RS.GLOBAL_CLIENT : RS.GLOBAL_INSURED;
      DescCol = new SmartListColumn("Desc", descColLabel, typeof(string), true, false, false, true, true, true) { Width = 150 };
      ColumnsList.Add(DescCol);

      LabelCol = new SmartListColumn("Label", RS.GLOBAL_LABEL, typeof (int), true, false, false, false, !forDashboard, true) { 
        Width = 55, 
        MinWidth = 55, MaxWidth = 55, 
        AlwaysHidden = forDashboard
      };
      ColumnsList.Add(LabelCol);

      StatusCol = new SmartListColumn("Status", "Status", typeof(string), true, false, false, true, false, true) { 
        AlwaysHidden = true
      };
      ColumnsList.Add(StatusCol);

      StatusDisplayCol = new SmartListColumn("StatusDisplay", RS.GLOBAL_STATUS, typeof(string), true, false, false, true, !forDashboard, true) { Width = 100 };
      ColumnsList.Add(StatusDisplayCol);

      ProjectTypeCol = new SmartListColumn("ProjectType", "Type", typeof(int), true, false, false, true, false, true) { 
        AlwaysHidden = true
      };
      ColumnsList.Add(ProjectTypeCol);

      var descIsVisible = Xm8State.IsAvailable(AvailableEnum.WORKORDER_SUPPORT) && !forDashboard;
      ProjectTypeDisplayCol = new SmartListColumn("ProjectTypeDisplay", RS.GLOBAL_TYPE, typeof(string), true, false, false, true, descIsVisible, true) {
        Width = 100
      };
      ColumnsList.Add(ProjectTypeDisplayCol);

      JobTypeCol = new SmartListColumn("JobType", RS.PLC_CH_JOB_TYPE, typeof(string), true, false, false, true, !forDashboard, true) { Width = 100 };
      ColumnsList.Add(JobTypeCol);

      LineItemTotalCol = new SmartListColumn("LineItemTotal", RS.LINE_ITEM_TOTAL, typeof(int), true, false, false, false, false, true) { Width = 80 };
      ColumnsList.Add(LineItemTotalCol);

      GrandTotalCol = new SmartListColumn("GrandTotal", "GrandTotal", typeof(double), true, false, false, false, false, true) { 
        AlwaysHidden = true
      };
      ColumnsList.Add(GrandTotalCol);

      // GrandTotalDisplay holds formatted text, so custom sorting is enabled on it; GrandTotalCol
      // keeps the numeric value.
      GrandTotalDisplayCol = new SmartListColumn("GrandTotalDisplay", RS.GRAND_TOTAL, typeof(string), true, false, false, true, !forDashboard, true) { Width = 80, IsCustomSortingEnabled = true };
      ColumnsList.Add(GrandTotalDisplayCol);

      IdCol = new SmartListColumn("ID", RS.GLOBAL_ID, typeof(string), true, false, false, true, !forDashboard, true) { Width = 80, AlwaysHidden = forDashboard };
      ColumnsList.Add(IdCol);

      EstimatorCol = new SmartListColumn("Estimator", RS.CONTACT_EST, typeof(string), true, false, false, true, false, true) {
        AlwaysHidden = false, Width = 100
      };
      // Estimator visibility is settled asynchronously, once it is known whether any profile has
      // the estimator contact; in dashboard mode it stays hidden whatever the answer.
      Xm8State.AnyProfilesWithAvailableAsync(AvailableEnum.CONTACT_ESTIMATOR, isAvailable => {
        var visible = forDashboard ? false : isAvailable;
        EstimatorCol.IsVisible = visible;
        EstimatorCol.AlwaysHidden = !visible;
      });
      ColumnsList.Add(EstimatorCol);

      var visibleBranch = Xm8State.IsAvailable(AvailableEnum.BRANCH_FILE_NUMBER);
      BranchFileNumCol = new SmartListColumn("BranchFileNum", RS.GLOBAL_BRANCH_FILE_NUM, typeof(string), true, false, false, true, visibleBranch, true) { Width = 140 };
      ColumnsList.Add(BranchFileNumCol);

      // _showCompanyColumn is read at this moment and only becomes true in an asynchronous
      // callback, so the company column starts visible only if that callback has already run.
      CompanyCol = new SmartListColumn("Company", RS.GLOBAL_COMPANY, typeof (string), true, false, false, true, _showCompanyColumn && !forDashboard, true) {Width = 60};
      ColumnsList.Add(CompanyCol);
      ClaimNumCol = new SmartListColumn("ClaimNum", RS.GLOBAL_FILE_NUMBER, typeof(string), true, false, false, true, true, true) { Width = 120 };
      ColumnsList.Add(ClaimNumCol);
      ProfileCodeCol = new SmartListColumn("ProfileCode", RS.GLOBAL_PROFILE, typeof(string), true, false, false, true, false, true) { 
        Width = 100, AlwaysHidden = true
      };
      ColumnsList.Add(ProfileCodeCol);
      var profileDisplayIsVisible = true;
      ProfileDisplayCol = new SmartListColumn("ProfileDisplay", RS.GLOBAL_PROFILE, typeof(string), true, false, false, true, profileDisplayIsVisible, true) {
        Width = 120, AlwaysHidden = !profileDisplayIsVisible
      };
      ColumnsList.Add(ProfileDisplayCol);

      CreationDateCol = new SmartListColumn("CreationDate", RS.GLOBAL_CREATION_DATE, typeof(XWDateTime), true, false, false, true, !forDashboard, true) { Width = 130 };
      ColumnsList.Add(CreationDateCol);
      LastModifyDateCol = new SmartListColumn("LastModified", RS.GLOBAL_LAST_MOD_DATE, typeof(XWDateTime), true, false, false, true, !forDashboard, true) { Width = 130 };
      ColumnsList.Add(LastModifyDateCol);

      HomePhoneCol = new SmartListColumn("HomePhone", RS.GLOBAL_HOME_PHONE, typeof (string), true, false, false, true, !forDashboard, true) {Width = 90};
      ColumnsList.Add(HomePhoneCol);

      FlagsCol = new SmartListColumn("Flags", RS.GLOBAL_FLAGS, typeof (int), false, false, false, false, false, true) {
        AlwaysHidden = true
      };
      AsgnNameCol = new SmartListColumn("AsgnName", "AsgnName", typeof (string), false, false, false, false, false, true) {
        AlwaysHidden = true
      };
      ColumnsList.Add(FlagsCol);
      CollaborateCol = new SmartListColumn("Collaborate", RS.GLOBAL_COLLABORATE, typeof (bool), false, false, false, false, false, true) {
        AlwaysHidden = true
      };
      ColumnsList.Add(CollaborateCol);
      ProgressLockCol = new SmartListColumn("ProgressLock", RS.GLOBAL_PROGRESS_LOCK, typeof(bool), false, false, false, false, false, true) {
        AlwaysHidden = true
      };
      ColumnsList.Add(ProgressLockCol);
    }

    /// <summary>
    /// Nothing is created in read-only mode, which leaves every menu property null; that is why
    /// EnableDisableContextMenu and CheckMapping null-check each one. Items are placed relative to
    /// the base menu's SEND_TO_MENU and DUPLICATE_MENU entries.
    /// </summary>
    private void SetContextMenu() {
      if (!ReadOnly) {
        if (_isRecentProjects) {
          RemoveFromListMenu = new ContextMenuController(DATA_TRANS_MENU, RS.REMOVE_FROM_LIST, RemoveFromList);
          InsertContextMenuItem(RemoveFromListMenu, SEND_TO_MENU);
        }

        if (DebugMode.OpenCloseAll) {
          OpenAllMenu = new ContextMenuController(OPEN_ALL_MENU, RS.OPEN_ALL, OpenAllProjects);
          InsertContextMenuItem(OpenAllMenu, DUPLICATE_MENU);
        }

        InfoRenameMenu = new ContextMenuController(INFO_RENAME_MENU, RS.IXRERIO_INFO_RENAME, ShowProjectInfo) {
          IsEnabled = false
        };
        InsertContextMenuItem(InfoRenameMenu, DUPLICATE_MENU);

        // PrintMenu has no action of its own and only groups the three print items added below it.
        PrintMenu = new ContextMenuController(PRINT_MENU, RS.PRINT, (string)null);
        InsertContextMenuItem(PrintMenu, SEND_TO_MENU);

        PrintProjectMenu = new ContextMenuController(PRINT_PROJECT_MENU, RS.PRINT_PROJECT, PrintProject) { IsEnabled = false };
        PrintMenu.AddMenuItem(PrintProjectMenu);

        PrintBlankWOMenu = new ContextMenuController(PRINT_BLANK_WO_MENU, RS.PRINT_BLANK_WO, PrintBlankWorkOrder) { IsEnabled = false };
        PrintMenu.AddMenuItem(PrintBlankWOMenu);

        PrintNotesMenu = new ContextMenuController(PRINT_NOTES_MENU, RS.PRINT_NOTES, PrintNotes) { IsEnabled = false };
        PrintMenu.AddMenuItem(PrintNotesMenu);

        MergeMenu = new ContextMenuController(MERGE_MENU, RS.MERGE_PROJECT, MergeProjects) { IsEnabled = false };
        InsertContextMenuItem(MergeMenu, SEND_TO_MENU);

        // Starts hidden and becomes visible once any profile offers the activity report; whether
        // it is enabled is decided per selection in EnableDisableContextMenu.
        ActivityReportMenu = new ContextMenuController(ACTIVITY_REPORT_MENU, RS.ACTIVITY_REPORT, ShowActivityReport) { IsVisible = false };
        InsertContextMenuItem(ActivityReportMenu, SEND_TO_MENU);
        Xm8State.AnyProfilesWithAvailableAsync(AvailableEnum.ActivityReport, isAvailable => {
          ActivityReportMenu.IsVisible = isAvailable;
        });
        if (!Xm8State.IsAvailable(AvailableEnum.DM4_DATA_TRANSFER)) {
          DataTransferMenu = new ContextMenuController(DATA_TRANS_MENU, RS.PROJ_UI_DATA_TRANSFER, DataTransfer);
          InsertContextMenuItem(DataTransferMenu, SEND_TO_MENU, true);
        }

        UnlockMenu = new ContextMenuController(UNLOCK_MENU, RS.OPTION_UNLOCK, UnlockProject) { IsEnabled = false };
        InsertContextMenuItem(UnlockMenu, SEND_TO_MENU);

        ViewMenu = new ContextMenuController(VIEW_MENU, RS.OPTION_VIEW, ViewProject) { IsEnabled = false };
        InsertContextMenuItem(ViewMenu, SEND_TO_MENU);

        DeleteMenu = new ContextMenuController(DELETE_MENU, RS.GLOBAL_DELETE, OnDelete) { IsEnabled = false };
        InsertContextMenuItem(DeleteMenu, SEND_TO_MENU);

        QRResetMenu = new ContextMenuController(QR_RESET_MENU, RS.RESET_QR, ResetQRProject) { IsEnabled = false };
        InsertContextMenuItem(QRResetMenu, SEND_TO_MENU);

        // Created enabled with no action attached.
        RoofMeasurementMenu = new ContextMenuController(ROOF_MEASUREMENT_MENU, RS.EW2_REQ_ROOF_MEASUREMENTS, (string)null) { IsEnabled = true };
        InsertContextMenuItem(RoofMeasurementMenu, SEND_TO_MENU);

        // _hasAnyValuation was read in the constructor, so the valuation menu exists only if
        // valuations were available at that time.
        if (_hasAnyValuation) {
          CreateValuationMenu = new ContextMenuController(CREATE_VALUATION_MENU, RS.CREATE_VALUATION_ASGN, CreateValuationAsgn) { IsEnabled = false };
          InsertContextMenuItem(CreateValuationMenu, SEND_TO_MENU);
        }

        MarkAsOpenedMenu = new ContextMenuController(MARK_AS_OPENED_MENU, RS.MARK_AS_OPENED, MarkProjectAsOpened) { IsVisible = false };
        InsertContextMenuItem(MarkAsOpenedMenu, SEND_TO_MENU);

        MarkAsUnopenedMenu = new ContextMenuController(MARK_AS_UNOPENED_MENU, RS.MARK_AS_UNOPENED, MarkProjectAsUnopened) { IsVisible = false };
        InsertContextMenuItem(MarkAsUnopenedMenu, SEND_TO_MENU);

        StreetsMenu = new ContextMenuController(STREETS_MENU, RS.STREET_MSFT, OpenStreetDialog) { IsEnabled = false };
        InsertContextMenuItem(StreetsMenu, SEND_TO_MENU, true);

        AtlasUSAMenu = new ContextMenuController(ATLAS_USA_MENU, RS.ATLAS_USA_DELORME, OpenAtlasUSADialog) { IsEnabled = false };
        InsertContextMenuItem(AtlasUSAMenu, SEND_TO_MENU);

        SendToPSAMenu = new ContextMenuController(SEND_TO_PSA_MENU, RS.SEND_TO_PSA, SendToPSA) { IsEnabled = false };
        InsertContextMenuItem(SendToPSAMenu, SEND_TO_MENU);

        if (DebugMode.DecryptOption) {
          DecryptMenu = new ContextMenuController(DECRYPT_MENU, "Decrypt Estimate...", DecryptProject) { IsEnabled = false };
          InsertContextMenuItem(DecryptMenu, SEND_TO_MENU);
          EncryptMenu = new ContextMenuController(ENCRYPT_MENU, "Encrypt...", EncryptProjects);
          InsertContextMenuItem(EncryptMenu, SEND_TO_MENU);
        }

        if (DebugMode.RemovePaymentTracker) {
          KillPTMenu = new ContextMenuController(KILL_PT_MENU, "Remove Payment Tracker", KillPT);
          InsertContextMenuItem(KillPTMenu, SEND_TO_MENU);
        }

        if (DebugMode.ArchiveEstimate) {
          ArchiveMenu = new ContextMenuController(ARCHIVE_MENU, "Archive", ArchiveProjects);
          InsertContextMenuItem(ArchiveMenu, SEND_TO_MENU);

          KillPTMenu = new ContextMenuController(KILL_PT_MENU, "Remove Payment Tracker", KillPT) { IsEnabled = false };
          InsertContextMenuItem(KillPTMenu, SEND_TO_MENU);
        }
      }
    }

    /// <summary>
    /// Leaves only the name and description columns visible.
    /// </summary>
    public void InitColumnsForCopyFromProject() {
      NameCol.IsVisible = true;
      DescCol.IsVisible = true;

      LabelCol.IsVisible = false;
      StatusCol.IsVisible = false;
      StatusDisplayCol.IsVisible = false;
      ProjectTypeCol.IsVisible = false;
      ProjectTypeDisplayCol.IsVisible = false;
      JobTypeCol.IsVisible = false;
      LineItemTotalCol.IsVisible = false;
      GrandTotalCol.IsVisible = false;
      GrandTotalDisplayCol.IsVisible = false;
      IdCol.IsVisible = false;
      EstimatorCol.IsVisible = false;
      BranchFileNumCol.IsVisible = false;
      CompanyCol.IsVisible = false;
      ClaimNumCol.IsVisible = false;
      ProfileCodeCol.IsVisible = false;
      ProfileDisplayCol.IsVisible = false;
      CreationDateCol.IsVisible = false;
      LastModifyDateCol.IsVisible = false;
      HomePhoneCol.IsVisible = false;
      FlagsCol.IsVisible = false;
      AsgnNameCol.IsVisible = false;
      CollaborateCol.IsVisible = false;
      ProgressLockCol.IsVisible = false;
    }

    /// <summary>
    /// Fills the filter combo with built-in and saved filters, then reselects and applies the
    /// stored filter before calling OnComplete.
    /// </summary>
    public void SetUpFilter(Action OnComplete) {
      GetProjectFilterItems(items => {
        FillSmartComboBox(items);
        RetrieveFilter();
        OnComplete();
      });
    }

    /// <summary>
    /// Runs with the current selection on every selection change. Flags accumulate over all rows:
    /// valOrWorkorder and isAssignment hold only if every row qualifies, while isMOBCat, isNACat,
    /// isQr and hasValuation hold if any row does. A null or empty selection keeps the defaults,
    /// and every enable below is gated by the selection count, so nothing row-dependent turns on.
    /// </summary>
    private void EnableDisableContextMenu(List<SmartListRow> selectedRows) {
      int selectedCount = selectedRows == null ? 0 : selectedRows.Count;
      if (DebugMode.DecryptOption && DecryptMenu != null)
        DecryptMenu.IsEnabled = (selectedCount > 0);
      if (DebugMode.RemovePaymentTracker && KillPTMenu != null)
        KillPTMenu.IsEnabled = (selectedCount == 1);

      bool valOrWorkorder = true, isAssignment = true, isValuation = true,
        isNACat = false, isMOBCat = false,
        selectedGreaterThenZero = (selectedCount >= 1),
        selectedOnlyOne = (selectedCount == 1),
        hasValuation = false, available311 = true, unlockEnabled = false;

      var isQr = false;
      if (selectedRows != null) {
        // The explicit ProjectSLRow type in foreach casts each row, so a row of any other type
        // throws InvalidCastException.
        foreach (ProjectSLRow projectRow in selectedRows) {
          if (selectedGreaterThenZero) {
            valOrWorkorder &= (projectRow.ProjectType == (int)ProjectType.Standard || projectRow.ProjectType == (int)ProjectType.FemaFlood);
          }

          isMOBCat |= (projectRow.Status == (int)ProjectStatus.Uploaded);
          isNACat |= (projectRow.Status == (int)ProjectStatus.Em);
          isQr |= (projectRow.Status == (int)ProjectStatus.Qr);
          isAssignment &= projectRow.AsgnName.Length > 0;
          // isValuation also folds in the running isMOBCat and isNACat, so once a row with
          // Uploaded or Em status is seen it stays false. Example: row A is an assignment that is
          // neither collaborated nor locked, and row B is Uploaded; the value is true after A and
          // false after B.
          isValuation &= isAssignment && !projectRow.Collaborate && !projectRow.ProgressLock && !isMOBCat && !isNACat;
          hasValuation |= (projectRow.ProjectType == (int)ProjectType.Valuation);
          // available311 requires every row to be progress-locked and to carry the LockedFor311
          // flag; UnlockProject acts on exactly those rows.
          available311 &= ((projectRow.ProgressLock) && ProjInfoDoc.GetFlag(ProjectFlagIndexes.LockedFor311, projectRow.Flags));
          // Assigned rather than combined, so it reflects the last row in the loop. It is used
          // only when exactly one row is selected, and ResetQRProject checks the same conditions.
          unlockEnabled = (projectRow.AsgnName == "QR" && !ProjInfoDoc.IsStatusCompleted((ProjectStatus)projectRow.Status) && !projectRow.ProgressLock);
        }
      }

      if (QRResetMenu != null) {
        QRResetMenu.IsEnabled = selectedOnlyOne ? unlockEnabled : false;
        QRResetMenu.IsVisible = Xm8State.IsAvailable(AvailableEnum.RESET_QR);  
      }

      if (PrintProjectMenu != null)
        PrintProjectMenu.IsEnabled = selectedOnlyOne;

      if (PrintBlankWOMenu != null)
        PrintBlankWOMenu.IsEnabled = selectedOnlyOne ? valOrWorkorder : false;

      if (PrintNotesMenu != null)
        PrintNotesMenu.IsEnabled = selectedGreaterThenZero;

      if (PrintMenu != null)
        PrintMenu.IsEnabled = selectedGreaterThenZero;

      if (StatusMenu != null)
        StatusMenu.IsEnabled = selectedGreaterThenZero && !hasValuation;

      // The && chain stops at selectedOnlyOne, so selectedRows[0] is read only when exactly one
      // row exists; that row's profile must also be in the ClaimManager cache.
      if (ActivityReportMenu != null) 
        ActivityReportMenu.IsEnabled = selectedOnlyOne && valOrWorkorder != false &&
          ClaimManagerAllowed(selectedRows[0] as ProjectSLRow);

      if (_hasAnyValuation && CreateValuationMenu != null) 
        CreateValuationMenu.IsEnabled = selectedGreaterThenZero && valOrWorkorder ? isValuation : false;

      if (UnlockMenu != null)
        UnlockMenu.IsEnabled = selectedGreaterThenZero ? available311 : false;

      if (ViewMenu != null)
        ViewMenu.IsEnabled = selectedOnlyOne;

      if (DeleteMenu != null) {
        DeleteMenu.IsEnabled = selectedGreaterThenZero;
        // Delete stays visible unless the list flags carry SL_READ_ONLY.
        DeleteMenu.IsVisible = SysMath.IsFlagOff((ulong)Flags, (ulong)SLFlags.SL_READ_ONLY);
      }

      if (MergeMenu != null) {
        MergeMenu.IsEnabled = selectedGreaterThenZero;

        // Without the active-assignments feature, a selection that includes any row with Qr status
        // cannot be merged.
        if (!Xm8State.IsAvailable(AvailableEnum.ACTIVE_ASSIGNMENTS)) { 
          if (isQr)
            MergeMenu.IsEnabled = false;
        }
      }

      if (StreetsMenu != null)
        StreetsMenu.IsEnabled = selectedGreaterThenZero;

      if (AtlasUSAMenu != null)
        AtlasUSAMenu.IsEnabled = selectedGreaterThenZero;

      if (InfoRenameMenu != null) {
        InfoRenameMenu.IsEnabled = selectedOnlyOne;
        if (InfoRename != null)
          InfoRename.IsEnabled = selectedOnlyOne;
      }
      if (SendToPSAMenu != null) {
        SendToPSAMenu.IsVisible = Xm8State.IsAvailable(AvailableEnum.EXPORT_TO_PSA);
        SendToPSAMenu.IsEnabled = selectedGreaterThenZero ? valOrWorkorder : false;
      }
      // Mark As Opened appears when some selected row has the Unopened flag, and Mark As Unopened
      // when some row lacks it; both appear for a mixed selection and neither without one.
      if (MarkAsOpenedMenu != null && MarkAsUnopenedMenu != null) {
        if (selectedGreaterThenZero) {
          bool unopenedProjectsSelected;
          bool openedProjectsSelected;
          GetOpenedAndUnopenedProjectsSelected(selectedRows,
            out unopenedProjectsSelected, out openedProjectsSelected);
          MarkAsOpenedMenu.IsVisible = openedProjectsSelected;
          MarkAsUnopenedMenu.IsVisible = unopenedProjectsSelected;
        } else {
          MarkAsOpenedMenu.IsVisible = false;
          MarkAsUnopenedMenu.IsVisible = false;
        }
      }
      if (RemoveFromListMenu != null)
        RemoveFromListMenu.IsEnabled = selectedGreaterThenZero;

      if (RoofMeasurementMenu != null)
        RoofMeasurementMenu.IsEnabled = selectedGreaterThenZero;

      if (DebugMode.OpenCloseAll) {
        if (OpenAllMenu != null)
          OpenAllMenu.IsVisible = DebugMode.OpenCloseAll;

        if (CloseAllMenu != null)
          CloseAllMenu.IsVisible = DebugMode.OpenCloseAll;
      }
    }

    /// <summary>
    /// Uses the focused row, not the selection list. The full record is read under the row's
    /// profile, and the info dialog opens unless the row is a valuation whose module is missing.
    /// </summary>
    private void ShowProjectInfo() {
      var estimateRecord = CurrentItem as ProjectSLRow;
      if (estimateRecord == null) {
        return;
      }
      string profileCode = estimateRecord.ProfileCode;
      string projCode = estimateRecord.Name;

      var estData = new EstData(Xm8State);
      Xm8State.Xm8Tables.Estimate.GetRecordExAsync(Xm8State, estData, profileCode, projCode, estimateRecord0 => {
        if (ProjectTypeEnabled(estimateRecord0)) {
          EditProjectInfo(estimateRecord0, Xm8State);
        }
      });
    }

    /// <summary>
    /// Rows whose Flags equal 1 trigger a warning that new assignments can't be removed, yet
    /// DeleteProjectFromRecentProjectsList is still called for them. The warning appears once after
    /// the loop, then the list reloads keeping the selection.
    /// </summary>
    private void RemoveFromList() {
      var selectedRows = GetSelectedRows();
      bool hasAssignments = false;
      foreach (ProjectSLRow selectedRow in selectedRows) {
        if (selectedRow.Flags == 1) {
          hasAssignments = true;
        }
        var profileCode = selectedRow.ProfileCode;
        var projCode = selectedRow.Name;
        Xm8State.LastUsedProjectsDoc.DeleteProjectFromRecentProjectsList(profileCode, projCode);
      }
      if (hasAssignments && WarningMessage != null) {
        WarningMessage(RS.CANNOT_REMOVE_NEW_ASSIGNMENTS);
      }
      RefreshProjectList(true);
    }

    /// <summary>
    /// When the user-data call returns null, OnComplete gets an empty list without even the
    /// built-in entries. Otherwise the order is All, None and Current user, then FEMA flood (with
    /// RSA flood profiles) and Filter not applied (remote company outside recent mode), then each
    /// saved filter code.
    /// </summary>
    private void GetProjectFilterItems(Action<IEnumerable<SmartItem>> OnComplete) {
      var userDataTypes = new List<UserDataType> { UserDataType.ProjectFilter };
      Xm8State.CoreTables.UserData.GetSelectionItemsAsync(Xm8State.UserCode, userDataTypes, (items) => {
        var listSmartItemToReturn = new List<SmartItem>();
        if (items != null) {
          listSmartItemToReturn.Add(new SmartItem(SHOW_ALL_TEXT));
          listSmartItemToReturn.Add(new SmartItem(SHOW_NONE_TEXT));
          listSmartItemToReturn.Add(new SmartItem(SHOW_CURRENT_USER_TEXT));

          if (Xm8State.IsAvailable(AvailableEnum.RSA_FLOOD_PROFILES))
            listSmartItemToReturn.Add(new SmartItem(SHOW_FEMA_FLOOD_TEXT));
          if (!_isRecentProjects && Xm8State.CompanyType == CompanyTypeEnum.Remote)
            listSmartItemToReturn.Add(new SmartItem(FILTER_NOT_APPLIED_TEXT));
          listSmartItemToReturn.AddRange(items.Select(item => new SmartItem(item.Code)));
        }
        OnComplete(listSmartItemToReturn);
      });
    }

    /// <summary>
    /// WaitingForData is set before the request and cleared in its callback. The normal list asks
    /// the estimate table for the items passing its active filter; recent-projects mode sends the
    /// name/profile pairs stored in LastUsedProjectsDoc together with the user code.
    /// </summary>
    protected sealed override void GetData([NotNull] Action<IEnumerable<SmartListRow>> OnGetDataComplete) {
      WaitingForData = true;
      var estimate = Xm8State.Xm8Tables.Estimate;
      if (!_isRecentProjects) {
        estimate.GetFilterSelectionItemsAsync(list => {
          WaitingForData = false;
          var rowsFromItems = GetRowsFromItems(list);
          OnGetDataComplete(rowsFromItems);
        });
      } else {
        var recentProjects = Xm8State.LastUsedProjectsDoc.RecentProjects;
        var estimateKeyItems = new List<EstimateKeyItem>(recentProjects.Select(p => new EstimateKeyItem {
          Name = p.Name,
          Profile = p.Profile
        }));
        estimate.GetRecentProjectsSelectionItemsAsync(estimateKeyItems, Xm8State.UserCode, null, list => {
          WaitingForData = false;
          var rowsFromItems = GetRowsFromItems(list);
          OnGetDataComplete(rowsFromItems);
        });
      }
    }

    /// <summary>
    /// A null item list stays null, so the caller can tell missing data from an empty result;
    /// otherwise the rows are materialized into a list.
    /// </summary>
    private IEnumerable<SmartListRow> GetRowsFromItems(IEnumerable<EstimateSelectionItem> items) {
      if (items == null) {
        return null;
      }
      return items.Select(RowFromSelectionItem).Cast<SmartListRow>().ToList();
    }

    /// <summary>
    /// Copies one selection item into a row and derives the display columns: status text, type
    /// text, currency-formatted total, translated profile name and formatted phone. ClaimNum comes
    /// from Extra and HomePhone from Extra2.
    /// </summary>
    private ProjectSLRow RowFromSelectionItem(EstimateSelectionItem item) {
      var row = new ProjectSLRow {
        Item = item,
        Name = item.Name,
        Desc = item.Description,
        Label = (int)item.LabelColor,
        Status = (int)item.ProjectStatus,
        StatusDisplay = GetProjectStatus(item.ProjectStatus, item.AssignmentName, item.Collaborate, item.ProgressLock),
        ProjectType = (int)item.ProjectType,
        ProjectTypeDisplay = GetTypeDisplay(item.ProjectType, item.ValuationType),
        ValuationType = item.ValuationType,
        ValuationId = item.ValuationId,
        LCMType = (int)item.LCMType,
        JobType = item.JobType,
        LineItemTotal = item.TotalLineItems,
        GrandTotal = item.GrandTotal,
        GrandTotalDisplay = GetGrandTotalDisplay(item.GrandTotal, item.CurrencyID, Xm8State.CurrencyInfo.Currencies),
        ID = item.User,
        Estimator = item.Estimator,
        BranchFileNum = item.BranchFile,
        Company = item.ProfileCompany,
        ClaimNum = item.Extra,
        ProfileCode = item.Profile,
        ProfileDisplay = GetProfileName(item.Profile),
        CreationDate = item.Created,
        LastModified = item.Modified,
        HomePhone = GetPhoneDisplay(item.Extra2, Xm8State),
        Flags = item.Flags,
        AsgnName = item.AssignmentName,
        ProgressLock = item.ProgressLock,
      };

      return row;
    }

    private string GetProfileCode(string profileName) {
      return GetProfileCode(profileName, Xm8State.CoreTables);
    }

    private string GetProfileName(string profileCode) {
      return GetProfileName(profileCode, Xm8State.CoreTables);
    }

    /// <summary>
    /// Empty input gives empty output, as does a number that fails validation for the chosen
    /// format. North America formatting is used when NORTH_AMERICA_SURVECOST is available and free
    /// form otherwise; a valid number is stripped to raw form and then reformatted.
    /// </summary>
    public static string GetPhoneDisplay(string homePhone, IXm8State xm8State) {
      if (String.IsNullOrEmpty(homePhone)) {
        return String.Empty;
      }

      var phoneFormat = PhoneFormats.FreeForm;
      if (xm8State.IsAvailable(AvailableEnum.NORTH_AMERICA_SURVECOST)) {
        phoneFormat = PhoneFormats.NorthAmerica;
      }

      if (!PhoneFormatting.ValidatePhone(phoneFormat, homePhone)) {
        return String.Empty;
      }

      var phone = PhoneFormatting.GetPhoneUnformatted(phoneFormat, homePhone);
      return PhoneFormatting.GetPhoneFormatted(phone, phoneFormat);
    }

    /// <summary>
    /// A negative currencyID returns the literal "-1". A total equal to zero by
    /// SysMath.CompareDoubles returns empty text, and ID 0 uses the current culture's currency
    /// format. Any other ID clones the current culture's number format and swaps in that currency's
    /// symbol when currenciesDoc has the ID, so digits and separators still follow the culture.
    /// </summary>
    public static String GetGrandTotalDisplay(double grandTotal, int currencyID, CurrenciesDoc currenciesDoc) {
      if (currencyID < 0) {
        return "-1";
      }

      var numberFormats = new NumberFormatInfo[currenciesDoc.Count()];
      if (SysMath.CompareDoubles(grandTotal, 0.0) == 0) {
        return string.Empty;
      }
      if (currencyID == 0) {
        return grandTotal.ToString("C");
      }
      if (currencyID >= numberFormats.Length) {
        numberFormats = new NumberFormatInfo[currencyID + 1];
      }
      if (numberFormats[currencyID] == null) {
        numberFormats[currencyID] = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
        CurrencyDoc currencyDoc;
        if (currencyID != 0 && currenciesDoc.Get(currencyID, out currencyDoc)) {
          numberFormats[currencyID].CurrencySymbol = currencyDoc.Symbol;
        }
      }
      return grandTotal.ToString("C", numberFormats[currencyID]);
    }

    /// <summary>
    /// Types not listed in the switch give empty text. Both valuation kinds show the valuation
    /// type's display text, a space, then the short valuation word.
    /// </summary>
    public static String GetTypeDisplay(ProjectType type, ValuationType valuationType) {
      var typeDisplay = String.Empty;
      switch (type) {
        case ProjectType.Standard:
          typeDisplay = RS.ESTIMATE;
          break;
        case ProjectType.Valuation:
        case ProjectType.Valuation360:
        {
          var projInfoDoc = new ProjInfoDoc();
          typeDisplay = projInfoDoc.ValuationTypeList.GetDisplayText(valuationType) + " " + RS.VALUATION_SHORT;
          break;
        }
        case ProjectType.WorkOrder:
          typeDisplay = RS.GLOBAL_WORKORDER;
          break;
        case ProjectType.PricingTask:
          typeDisplay = RS.PRICING_TASK;
          break;
        case ProjectType.FemaFlood:
          typeDisplay = RS.GLOBAL_FEMA_FLOOD;
          break;
      }
      return typeDisplay;
    }

    /// <summary>
    /// Wraps the status text from ProjInfoDoc in square brackets. The assignment name yields three
    /// flags: non-empty, equal to XFLDESTX, and equal to QR. asgnName must not be null, since its
    /// Length is read.
    /// </summary>
    public static string GetProjectStatus(ProjectStatus projectStatus,
      string asgnName, bool isCollaborate, bool isProgressLock) {
      return "[" + ProjInfoDoc.ProjectStatusString(projectStatus,
        asgnName.Length > 0,
        asgnName == "XFLDESTX",
        asgnName == "QR",
        isCollaborate,
        isProgressLock) + "]";
    }

    /// <summary>
    /// Starts an asynchronous chain: ClaimManager profiles are cached first, then SetupCompanyDescs
    /// asks whether any profile has the claim executive summary and, if so, loads company
    /// descriptions. A null profile list keeps the previous cache but still continues the chain.
    /// </summary>
    private void SetupCaches() {
      Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.ClaimManager, profiles => {
        if (profiles != null) {
          _profilesAllowingClaimManager.Clear();
          _profilesAllowingClaimManager.AddRange(profiles);
        }
        SetupCompanyDescs();
      });
    }

    private void SetupCompanyDescs() {
      Xm8State.AnyProfilesWithAvailableAsync(AvailableEnum.CLAIM_EXEC_SUMMARY, isAvailable => {
        if (isAvailable)
          SetupCompanyDescHash();
      });
    }

    /// <summary>
    /// Only a non-null result stores descriptions and sets _showCompanyColumn.
    /// </summary>
    private void SetupCompanyDescHash() {
      Xm8State.CoreTables.ProfileLists.GetSelectionItemsAsync(null, ProfileListType.ProfileCompany, true, selectionItems => {
        if (selectionItems != null) {
          foreach (var selectionItem in selectionItems) {
            _companyDescHash.Add(selectionItem.Code, selectionItem.Desc);
          }
          _showCompanyColumn = true;
        }
      });
    }

    /// <summary>
    /// Keys are captured before the rows are replaced, because UpdateSLRow swaps in new row
    /// objects; reselecting by key restores the selection. Each project is reread and then updated
    /// or removed on its own.
    /// </summary>
    public void UpdateSLBatch(List<SmartListRow> projects, bool keepSelection) {
      var selectedKeys = GetKeys(projects);
      foreach (var project in projects.Cast<ProjectSLRow>()) {
        UpdateSLRow(project.ProfileCode, project.Name);
      }

      if (keepSelection) {
        SelectProjects(new List<object[]>(selectedKeys.ToArray()));
      }
    }

    /// <summary>
    /// Update a single project inside an already populated projects smartlist
    /// with the regards of profileCode and projCode
    /// If projcode - profilecode doesnt exist anymore or
    /// most likely estimate-profile (EE) doesnt exist
    /// </summary>
    private ProjectSLRow UpdateSLRow(string profileCode, string projCode) {
      ProjectSLRow row;
      EstimateRecord rec;
      // CodeNotInSmartList is true when the filtered read fails, so this branch runs when the
      // estimate still exists and passes the active filter. An existing row is replaced at its old
      // index, keeping list order; a new one is appended. Example: a row at index 5 is removed and
      // its fresh copy inserted at 5. Any exception requests a full reload and returns null.
      if (!CodeNotInSmartList(profileCode, projCode, out rec)) {
        try {
          row = GetRowFromList(profileCode, projCode);
          //Collection does not allow sort, therefore simulate it
          bool insertRow = row != null;
          int insertPos = 0;
          if (insertRow) {
            insertPos = ListData.IndexOf(row);
            ListData.Remove(row);
          }

          row = RowFromSelectionItem(rec);
          if (insertRow) {
            ListData.Insert(insertPos, row);
          } else {
            ListData.Add(row);
          }
        } catch {
          RefreshProjectList(false);
          return null;
        }
      } else {//but if it is and we had it in the list, we need to remove it
        // The returned row is the removed one, or null when the project was not listed.
        row = GetRowFromList(profileCode, projCode);
        if (row != null) {
          ListData.Remove(row);
        }
      }
      return row;
    }

    /// <summary>
    /// Async version
    /// </summary>
    private void UpdateSLRowAsync([NotNull] string profileCode, [NotNull] string projCode, [NotNull] Action<ProjectSLRow> onComplete) {
      // Same replace-in-place logic as UpdateSLRow, driven by the asynchronous filtered read,
      // where success plays the role of !CodeNotInSmartList. A null onComplete skips the read
      // entirely; on an exception a full reload is requested and the handler gets null.
      var handler = onComplete;
      if (handler == null) return;

      CodeNotInSmartListAsyc(profileCode, projCode, (success, estRec) => {
        ProjectSLRow row;
        if (success) {
          try {
            row = GetRowFromList(profileCode, projCode);
            //Collection does not allow sort, therefore simulate it
            bool insertRow = row != null;
            int insertPos = 0;
            if (insertRow) {
              insertPos = ListData.IndexOf(row);
              ListData.Remove(row);
            }

            row = RowFromSelectionItem(estRec);
            if (insertRow) {
              ListData.Insert(insertPos, row);
            } else {
              ListData.Add(row);
            }
          } catch {
            RefreshProjectList(false);
            handler(null);
            return;
          }
        } else {//but if it is and we had it in the list, we need to remove it
          row = GetRowFromList(profileCode, projCode);
          if (row != null) {
            ListData.Remove(row);
          }
        }
        handler(row);
      });
    }

    /// <summary>
    /// Returns true when the filtered estimate read fails, meaning the project no longer exists or
    /// no longer passes the current filter; estRec holds the record on success.
    /// </summary>
    internal bool CodeNotInSmartList(string profileCode, string projCode, out EstimateRecord estRec) {
      return !(Xm8State.Xm8Tables.Estimate.FilteredGet(profileCode, projCode, out estRec));
    }

    /// <summary>
    /// Async version
    /// </summary>
    internal void CodeNotInSmartListAsyc([NotNull] string profileCode, [NotNull] string projCode, [NotNull] Action<bool, EstimateRecord> onComplete) {
      Xm8State.Xm8Tables.Estimate.FilteredGetAsync(profileCode, projCode, onComplete);      
    }

    /// <summary>
    /// Rows are identified by the pair of project name and profile code; returns the first match or
    /// null.
    /// </summary>
    private ProjectSLRow GetRowFromList(string profileCode, string projCode) {
      return ListData.Cast<ProjectSLRow>()
        .FirstOrDefault(row => row.Name == projCode && row.ProfileCode == profileCode);
    }

    /// <summary>
    /// Replaces SelectedKeys wholesale, then asks the base list to apply them.
    /// </summary>
    private void SelectProjects(List<object[]> selectedKeys) {
      SelectedKeys.Clear();
      foreach (var item in selectedKeys) {
        SelectedKeys.Add(item);
      }
      SetSelectKeys();
    }

    /// <summary>
    /// Runs against a copy of the state switched to the record's profile, so the list's own
    /// Xm8State keeps its profile; a non-empty reason from the switch is shown as a warning. The
    /// dialog is fully read-only when status, progress lock or the sent flag say so, or when the
    /// project is open in the estimate manager.
    /// </summary>
    private void EditProjectInfo(EstimateRecordEx record, IXm8State xm8State) {

      xm8State.ChangeProfileAsCopyAsync(record.Profile, (stateCopy, reason) => {
        if (reason.Length > 0 && WarningMessage != null) {
          WarningMessage(reason);
        }

        var estTables = stateCopy as IXm8State;

        var isFullReadOnly = EstData.IsReadOnlyStatus(record.ProjectStatus, record.ProgressLock, record.SentToAltaBex) ||
            (EstimateManager != null && EstimateManager.IsProjectOpen(record.Profile, record.Name));

        var infoModel = new EstimateInfoDialogModel(estTables, record, isFullReadOnly);
        var infoPresenter = new EstimateInfoDialogPresenter(infoModel);
        infoPresenter.WindowClosedEvent += ProjectInfoClosed;
        if (DisplayProjectInfo != null) {
          // The list reloads right after DisplayProjectInfo returns, keeping the selection;
          // ProjectInfoClosed later fixes up rows after a rename.
          DisplayProjectInfo(infoPresenter);
          RefreshProjectList(true);
        }
      });
    }

    /// <summary>
    /// Acts only when the dialog was accepted. The recent-projects list is updated first, so a
    /// rename follows the project. The row under the old code is refreshed, which drops it after a
    /// rename; the smart object is then deleted and the row under the new code is loaded. The
    /// project is selected by new code and profile display name, after the first refresh and again
    /// after the second.
    /// </summary>
    private void ProjectInfoClosed(EstimateInfoDialogModel model) {

      if (model.DialogAccepted) {
        var profileCode = model.EstRec.Profile;
        var oldProjCode = model.OldProjCode;

        Xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(profileCode, oldProjCode, model.ProjectCode);

        UpdateSLRowAsync(profileCode, oldProjCode, (projectSLRow) => {
          if (oldProjCode != model.ProjectCode) {
            if (Xm8State.CoreTables.SmartObject != null) {
              Xm8State.CoreTables.SmartObject.Delete(model.EstRec.SmartObject);
            }
            UpdateSLRowAsync(profileCode, model.ProjectCode, otherSLRow => {
              SelectProjects(new List<object[]> { new[] { model.ProjectCode, GetProfileName(profileCode) } });
            });
          }
          SelectProjects(new List<object[]> { new[] { model.ProjectCode, GetProfileName(profileCode) } });
        });
      }
    }

    /// <summary>
    /// Reads each selected record by profile and code, sets or clears Unopened and writes it back;
    /// records that can't be read are skipped. The batch update then redraws those rows and keeps
    /// the selection.
    /// </summary>
    private void SetUnOpenedFlag(bool unOpened) {
      var selectedRows = GetSelectedRows();
      var items = GetProjItems(selectedRows);
      foreach (var item in items) {
        EstimateRecord record;
        if (Xm8State.Xm8Tables.Estimate.Get(item.Profile, item.ProjCode, out record)) {
          record.Unopened = unOpened;
          Xm8State.Xm8Tables.Estimate.UpdateRec(record.Profile, record.Name, record);
        }
      }
      UpdateSLBatch(selectedRows, true);
    }

    /// <summary>
    /// Adding is allowed only when the Add button is in the button list and is both visible and
    /// enabled, so a double-click on empty space obeys the same state as the button.
    /// </summary>
    private bool CanAdd() {
      return ButtonList.ButtonList.Contains(AddButton) && AddButton.IsVisible && AddButton.IsEnabled;
    }

    private bool IsLocked(string profile, string name, LockTypeEnum lockNeeded) {
      return Xm8State.Xm8Tables.Estimate.IsLocked(profile, name, lockNeeded);
    }

    /// <summary>
    /// On failure the reason names the project and the users holding it, joined with commas; a
    /// trailing comma or space is trimmed.
    /// </summary>
    private bool Lock(string profile, string name, LockTypeEnum lockNeeded, out string reason) {
      reason = string.Empty;
      string[] otherUsers;
      var result = Xm8State.Xm8Tables.Estimate.Lock(profile, name, lockNeeded, null, out otherUsers);
      if (!result) {
        var text = new StringBuilder();
        text.Append(RS.GLOBAL_PROJ_ALREADY_IN_USE(name, string.Join(", ", otherUsers)));
        reason = text.ToString().TrimEnd(',', ' ');
      }
      return result;
    }

    private void Unlock(string profile, string name) {
      Xm8State.Xm8Tables.Estimate.Unlock(profile, name);
    }

    protected override void OnOpen() {
      OpenProject(GetSelectedRows());
    }

    /// <summary>
    /// Does nothing without an estimate manager. Each row opens separately; an exception for one
    /// row is logged and shown, and the loop carries on with the next.
    /// </summary>
    private void OpenProject(IEnumerable<SmartListRow> selectedRows) {
      if (EstimateManager != null) {
        foreach (ProjectSLRow projRow in selectedRows) {
          var profileCode = projRow.ProfileCode;
          var projCode = projRow.Name;
          var projectType = (ProjectType)projRow.ProjectType;
          var user = projRow.ID;

          try {
            OpenProject(profileCode, projCode, projectType, projRow.ValuationType, projRow.ValuationId, user);
          } catch (Exception ex) {
            Log.LogException(ex);
            DisplayInfoMessage(ex.Message, String.Empty, String.Empty, null);
          }
        }
      }
    }

    /// <summary>
    /// Add Project.
    /// </summary>
    protected override void OnAdd() {
      AddProject();
    }

    /// <summary>
    /// Passes empty profile and project codes, leaving both to the estimate manager. _skipRefresh
    /// holds off list reloads until the add callback or FinishAdd clears it.
    /// </summary>
    private void AddProject() {
      if (!CanAdd()) {
        return;
      }
      if (EstimateManager != null) {
        var profileCode = string.Empty;
        var projCode = string.Empty;
        _skipRefresh = true;

        // The callback only clears _skipRefresh; no row is added here.
        EstimateManager.AddProjectAsync(profileCode, projCode, false, ProjectType.Standard, ValuationType.Unknown, true, false, null,
          (profile, newProjName, valType, valuationId, success) => {
            _skipRefresh = false;
          });
      }
    }

    /// <summary>
    /// Projects = selected Projects,
    /// </summary>
    protected override void OnDelete([NotNull] List<SmartListRow> selectedRows) {
      // Uses one reload at the end instead of per-row removal when more than 100 rows are deleted
      // and the list is more than four times larger, using integer division. Example: 1000 rows
      // with 150 selected gives 1000/150 = 6 > 4, so one reload; 500 rows with 150 selected gives
      // 3, so rows are removed one by one.
      var listSize = ListData.Count;
      _grpRefresh = selectedRows.Count > 100 && listSize/selectedRows.Count > 4;
      // Counts assignments, meaning a non-empty assignment name on a Standard, Valuation or
      // FemaFlood project, so the confirmation text can state how many are about to be deleted.
      var numberOfAssignments = selectedRows
        .Cast<ProjectSLRow>()
        .Select(row => new { row, type = (ProjectType)row.ProjectType })
        .Select(a => a.row.AsgnName.Length > 0 &&
                     (a.type == ProjectType.Standard || a.type == ProjectType.Valuation || a.type == ProjectType.FemaFlood))
        .Count(isAssignment => isAssignment);

      var deleteSub = numberOfAssignments > 0 ?
        RS.GLOBAL_PROJ_SL_DELETE_INCL_ASSIGN(numberOfAssignments.ToString()) : RS.GLOBAL_PROJ_SL_DELETE_ITEMS;

      // Deletion starts only when the user confirms.
      SysAction.RunAction(ConfirmDelete, deleteSub, deleteProjectAnswer => {
        if (deleteProjectAnswer) {
          OnConfirmDelete(selectedRows);
        }
      });
    }
    /// <summary>
    /// Each row is deleted through the estimate manager. Its callback removes the row unless a
    /// group reload is pending, then signals the completer; the Next step reloads once when
    /// _grpRefresh is set. Nothing happens without an estimate manager.
    /// </summary>
    private void OnConfirmDelete([NotNull] ICollection<SmartListRow> selectedRows) {
      if (EstimateManager != null) {
        AsyncTask.Begin().ForEach(selectedRows.Cast<ProjectSLRow>(), (row, completer) => {
          var profileCode = row.ProfileCode;
          var projCode = row.Name;
          EstimateManager.DeleteProjectAsync(profileCode, projCode, false, result => {
            if (!_grpRefresh) {
              RemoveDataRow(row.ProfileCode, projCode);
            }
            completer.Continue();
          });
        }).Next(completer => {
          if (_grpRefresh) {
            RefreshProjectList(false);
          }
          completer.CompleteTask();
        }).Start();
      }
    }

    private void RemoveDataRow(string profileCode, string projCode) {
      var row = GetRowFromList(profileCode, projCode);
      if (row != null) {
        ListData.Remove(row);
      }
    }

    protected override void OnView() {
      ViewProject();
    }

    /// <summary>
    /// Opens every row in the list, not only the selection, and only under the OpenCloseAll debug
    /// switch.
    /// </summary>
    private void OpenAllProjects() {
      if (DebugMode.OpenCloseAll) {
        OpenProject(ListData);
      }
    }

    /// <summary>
    /// Projects = selected project.
    /// </summary>
    protected override void OnDuplicate() {
      ProjectSLRow projectRow = null;
      var selectedRows = GetSelectedRows();

      if (selectedRows != null && selectedRows.Count > 0) {
        projectRow = selectedRows[0] as ProjectSLRow;
      }

      if (projectRow == null)
        return;

      // A project locked for modification is not duplicated; the user is warned instead. After
      // duplication, the new project's row is added or refreshed and made current.
      if (Xm8State.Xm8Tables.Estimate.IsLocked(projectRow.ProfileCode, projectRow.Name, LockTypeEnum.Modify)) {
        DisplayWarningMessage(RS.PROJECT_DUPLICATION_WARNING);
        return;
      }
      var profileCode = projectRow.ProfileCode;
      var projCode = projectRow.Name;
      if (EstimateManager != null) {
        EstimateManager.DuplicateProjectAsync(profileCode, projCode,
          (success, newProfileCode, newProjectCode, projType, valType) => UpdateSL(newProfileCode, newProjectCode, true));
      }
    }

    /// <summary>
    /// Needs a focused ProjectSLRow and an estimate manager; the print item is enabled only for a
    /// single selection. The document is loaded through a state copy switched to the row's profile,
    /// valuation rows need their module, and WaitingForData is cleared only in the innermost
    /// callback.
    /// </summary>
    internal void PrintProject() {
      WaitingForData = true;
      var projectRow = CurrentItem as ProjectSLRow;
      var profileCode = projectRow.ProfileCode;
      var projCode = projectRow.Name;

      Xm8State.ChangeProfileAsCopyAsync(profileCode, (stateCopy, reason) => {
        if (reason.Length > 0 && WarningMessage != null) {
          WarningMessage(reason);
        }
        var estTables = stateCopy as IXm8State;
        var estFillUpData = new EstData(estTables);
        estTables.Xm8Tables.Estimate.SelectEstimateDocAsync(estFillUpData, projCode, profileCode, false, (successful, newEstimate, reasonCode) => {
          if (successful && newEstimate != null) {
            estFillUpData.CloneReferenceFrom(newEstimate);
            if (CheckValuationAvailable(projCode, estFillUpData.Info.ValuationType)) {
              EstimateManager.PrintProjectFromEstimate(estFillUpData);
            }
          }
          WaitingForData = false;
        });
      });
    }

    /// <summary>
    /// Uses the first selected row, so GetSelectedRows must return a non-empty list; the menu item
    /// is enabled only when exactly one row is selected.
    /// </summary>
    internal void PrintBlankWorkOrder() {
      var selectedRows = GetSelectedRows();
      if (selectedRows != null) {
        var projectRow = selectedRows[0] as ProjectSLRow;
        if (EstimateManager != null && projectRow != null) {
          EstimateManager.PrintBlankWO(projectRow.ProfileCode, projectRow.Name);
        }
      }
    }

    /// <summary>
    /// Selected rows go onto a stack and are validated one at a time against a state copy; rows
    /// whose name no longer validates are dropped. Popping reverses the order: selecting A, B and C
    /// yields validProjects C, B, A when all pass.
    /// </summary>
    internal void PrintNotes() {
      var selectedRows = new Stack<ProjectSLRow>(GetSelectedRows().Cast<ProjectSLRow>());
      var validProjects = new List<SmartListRow>();
      var showNotes = ShowNotes;

      if (selectedRows.Any() && showNotes != null) {
        IXm8State copy = Xm8State.ConstructICopy() as IXm8State;
        ValidateCodesRecursive(selectedRows, validProjects, copy, () => showNotes(validProjects, NOTES_REPORT));
      }
    }

    /// <summary>
    /// Recursion continues from each validation callback, so only one validation is in flight and
    /// onComplete runs once, after the stack is empty. An empty stack calls onComplete at once.
    /// </summary>
    private static void ValidateCodesRecursive(Stack<ProjectSLRow> projects, ICollection<SmartListRow> validProjects, IXm8State xm8State, Action onComplete) {
      if (projects.Count == 0) {
        var handler = onComplete;
        if (handler != null) {
          handler();
        }
        return;
      }
      var project = projects.Pop();
      ValidateCode(project, xm8State, success => {
        if (success) {
          validProjects.Add(project);
        }
        ValidateCodesRecursive(projects, validProjects, xm8State, onComplete);
      });
    }

    private static void ValidateCode([NotNull] ProjectSLRow project, IXm8State xm8State, Action<bool> onComplete) {
      // A null callback returns before any check; the valuation flag for the name check comes from
      // the row's ProjectType.
      var handler = onComplete;
      if (handler == null) return;

      ProjectNameValidation.ValidateProjectNameAsync(project.ProjectType == (int) ProjectType.Valuation,
        project.Name, project.ProfileCode, xm8State, (status, projCode, reason) => {
          // A project counts as valid when its name is valid, for a new record (Ok) or an existing
          // one (Duplicate).
          handler((status == ProjectNameStatusEnum.Ok) ||
                  (status == ProjectNameStatusEnum.Duplicate));
        });
    }

    /// <summary>
    /// The callback gets null when the row is not a ProjectSLRow, the record is missing, or a
    /// valuation lacks its module. Otherwise an info dialog model is built, with the project's open
    /// state as its read-only flag, only to produce a copy of the estimate carrying its notes.
    /// </summary>
    internal void GetEstimate(SmartListRow projectRow, [NotNull] Action<EstData> onComplete) {
      var project = projectRow as ProjectSLRow;
      if (project == null) {
        onComplete(null);
        return;
      }
      var profileCode = project.ProfileCode;
      var projectCode = project.Name;

      var estimate = new EstData(Xm8State);

      Xm8State.Xm8Tables.Estimate.GetRecordExAsync(Xm8State, estimate, profileCode, projectCode, record => {
        if (record == null || !ProjectTypeEnabled(record)) {
          onComplete(null);
          return;
        }

        var projectIsOpen = EstimateManager != null && EstimateManager.IsProjectOpen(record.Profile, record.Name);

        var infoModel = new EstimateInfoDialogModel(Xm8State, record, projectIsOpen);
        onComplete(infoModel.GetProjectCopyWithNewNotes(infoModel.Notes));
      });
    }

    /// <summary>
    /// Only Standard and FemaFlood projects can be merged; the first other row shows a warning and
    /// stops. Mixing the two kinds only warns, and the wizard still opens with every selected row's
    /// name, profile display name and profile code.
    /// </summary>
    internal void MergeProjects() {
      var selectedRows = GetSelectedRows();
      if (selectedRows == null) {
        return;
      }

      var estimateCount = 0;
      var femaCount = 0;
      foreach (ProjectSLRow projectRow in selectedRows) {
        if (projectRow.ProjectType != (int)ProjectType.Standard && projectRow.ProjectType != (int)ProjectType.FemaFlood) {
          if (WarningMessage != null) {
            var text = Xm8State.IsAvailable(AvailableEnum.RSA_FLOOD_PROFILES) ? RS.MERGE_ONLY_ESTIMATES_AND_FEMAFLOODS(ApplicationData.GetApplicationForDisplay()) : RS.MERGE_ONLY_ESTIMATES(ApplicationData.GetApplicationForDisplay());
            WarningMessage(text);
          }
          return;
        }

        if (projectRow.ProjectType == (int)ProjectType.Standard) {
          estimateCount++;
        } else if (projectRow.ProjectType == (int)ProjectType.FemaFlood) {
          femaCount++;
        }
      }
      if (estimateCount > 0 && femaCount > 0) {
        if (WarningMessage != null) {
          WarningMessage(RS.MERGE_ONLY_ON_PROJECTS_SAME_TYPE(ApplicationData.GetApplicationForDisplay()));
        }
      }

      var mergeInfo = new MergeInfo();
      EstNameProfName[] selectedItems;
      GetSelectedProjNamesAndProfileNames(selectedRows, out selectedItems);
      if (selectedItems != null && selectedItems.Length > 0) {
        mergeInfo.MergeEstimates.AddRange(selectedItems);
      }

      if (ShowMergeWizard != null) {
        ShowMergeWizard(mergeInfo);
      }
    }

    /// <summary>
    /// Opens each selected project at the activity destination and shows failures that carry a
    /// reason; the loop stops once the estimate manager reports it is shutting down.
    /// </summary>
    private void ShowActivityReport() {
      var selectedRowsFunc = GetSelectedRows;
      List<SmartListRow> selectedRows = null;
      if (selectedRowsFunc != null) {
        selectedRows = selectedRowsFunc();
      }
      if (EstimateManager != null && selectedRows != null && selectedRows.Count > 0) {
        foreach (ProjectSLRow projectRow in selectedRows) {
          var profileCode = projectRow.ProfileCode;
          var projCode = projectRow.Name;
          var projectType = (ProjectType)projectRow.ProjectType;
          var user = projectRow.ID;

          EstimateManager.OpenProjectAsync(profileCode, projCode, projectType, projectRow.ValuationType, projectRow.ValuationId, user, false, false, EWDestination.Activity,
            (wasAdded, reason) => {
              if (!wasAdded && !String.IsNullOrEmpty(reason)) {
                DisplayWarningMessage(reason);
              }
            });
          if (EstimateManager.XnetConnectResults.ShuttingDown) {
            return;
          }
        }
      }
    }

    /// <summary>
    /// Hands the whole selection, possibly null, to the estimate manager.
    /// </summary>
    internal void DataTransfer() {
      if (EstimateManager != null) {
        List<SmartListRow> selectedRows = null;
        var selectedRowsFunc = GetSelectedRows;
        if (selectedRowsFunc != null) {
          selectedRows = selectedRowsFunc();
        }
        EstimateManager.DataTransfer(selectedRows);
      }
    }

    /// <summary>
    /// Only rows that are progress-locked and carry LockedFor311 are changed. Each one is locked
    /// for modification, its document reloaded, ProgressLock and SentToAltaBex cleared and saved,
    /// then unlocked and redrawn. Rows whose lock can't be taken are skipped silently.
    /// </summary>
    private void UnlockProject() {
      var selectedRows = GetSelectedRows();
      if (selectedRows != null) {
        foreach (ProjectSLRow projRow in selectedRows) {
          var estimate = Xm8State.Xm8Tables.Estimate;
          if (projRow.ProgressLock && ProjInfoDoc.GetFlag(ProjectFlagIndexes.LockedFor311, projRow.Flags)) {
            string[] users;
            if (estimate.Lock(projRow.ProfileCode, projRow.Name, LockTypeEnum.Modify, null, out users)) {
              var data = new EstData(Xm8State);
              string message;
              if (estimate.SelectDoc(projRow.ProfileCode, projRow.Name, data, true, out message)) {
                data.Info.ProgressLock = false;
                data.Info.SentToAltaBex = false;
                estimate.UpdateDoc(data.Xm8State, projRow.ProfileCode, projRow.Name, data);
              }
              estimate.Unlock(projRow.ProfileCode, projRow.Name);
              UpdateSLRow(projRow.ProfileCode, projRow.Name);
            }
          }
        }
      }
    }

    /// <summary>
    /// Projects = selected Projects, One at a time...
    /// </summary>
    private void ViewProject() {
      var selectedRows = GetSelectedRows();
      if (selectedRows != null) {
        var projRow = selectedRows[0] as ProjectSLRow;
        if (EstimateManager != null && projRow != null) {
          var profileCode = projRow.ProfileCode;
          var projCode = projRow.Name;
          var projectType = (ProjectType)projRow.ProjectType;
          var user = projRow.ID;

          // Only the first selected row is used, and a valuation row needs its module; a failed
          // open with a reason is shown.
          if (ProjectTypeEnabled(profileCode, projCode)) {
            EstimateManager.OpenProjectAsync(profileCode, projCode, projectType, projRow.ValuationType, projRow.ValuationId, user, true, false, EWDestination.None,
            (wasAdded, reason) => {
              if (!wasAdded && !String.IsNullOrEmpty(reason)) {
                DisplayWarningMessage(reason);
              }
            });
            if (EstimateManager.XnetConnectResults.ShuttingDown) {
              return;
            }
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds a QR assignment from the document kept in OrigDoc and OrigAttachedFiles. The row
    /// must be a QR assignment that is neither completed nor progress-locked, the same test that
    /// enables the menu, and answering No stops it. Every exit after the lock is taken unlocks
    /// again.
    /// </summary>
    private void ResetQRProject() {
      var selectedRows = GetSelectedRows();
      if (selectedRows != null) {
        var projRow = selectedRows[0] as ProjectSLRow;
        if (projRow == null || projRow.AsgnName != "QR" || ProjInfoDoc.IsStatusCompleted((ProjectStatus)projRow.Status) || projRow.ProgressLock)
          return;

        if (AskYesNoQueston != null) {
          var result = AskYesNoQueston(RS.RESET_QR_CONTIUNE_MSG);
          if (result == Result.No)
            return;
        }

        var profileCode = projRow.ProfileCode;
        var projCode = projRow.Name;
        var estimate = Xm8State.Xm8Tables.Estimate;
        string[] users;
        if (estimate.Lock(profileCode, projCode, LockTypeEnum.Modify, null, out users)) {
          string message;
          var data = new EstData(Xm8State);
          if (estimate.SelectDoc(profileCode, projCode, data, true, out message)) {
            var projInfoDoc = data.Info;
            var origProjCode = projInfoDoc.ProjCode;
            // Read user from the sv_user.
            var originalUser = projInfoDoc.User;
            // Read user from the sv_lastmodifieduser.
            var lastModifiedUser = projInfoDoc.LastModifiedUser;
            // A project whose info has CanResetQR false is refused with a warning.
            if (!projInfoDoc.CanResetQR) {
              var warning = RS.CANNOT_RESET_QR(RS.OLD_QR_ASSIGNMENT);
              DisplayWarningMessage(warning);
              estimate.Unlock(profileCode, projCode);
              return;
            }

            var origDoc = projInfoDoc.OrigDoc;
            var origFiles = projInfoDoc.OrigAttachedFiles;
            // Put original xml file and attached files in a XactZip object
            XactZip porigXactZip = new XactZip();
            // Stored attachments, if any, are loaded into a temporary archive and copied across.
            // The original document is added as XACTDOC.XML, and the archive is saved to bytes and
            // reloaded as an EstimateDoc without double zipping.
            if (origFiles != null) {
              XactZip torigXactZip = new XactZip();
              if (!torigXactZip.Load(origFiles, out message)) {
                var warning = RS.CANNOT_RESET_QR(message);
                DisplayWarningMessage(warning);
                estimate.Unlock(profileCode, projCode);
                return;
              }
              torigXactZip.CopyTo(porigXactZip, null, true);
            }
            porigXactZip.AddFile("XACTDOC.XML", origDoc);
            // Convert to byte[]
            byte[] owPackage;
            porigXactZip.SaveToByteArray(false, out owPackage);
            // Write zipped file back to the project
            var editDoc = new EstimateDoc { DoubleZip = false };
            editDoc.Load(owPackage, true);
            EstData origEstimate;
            if (!EstData.LoadFromDoc(editDoc, Xm8State, out origEstimate, out message)) {
              var warning = RS.CANNOT_RESET_QR(message);
              DisplayWarningMessage(warning);
              estimate.Unlock(profileCode, projCode);
              return;
            }
            // The rebuilt info starts from the current info but keeps the project code, user and
            // last-modified user read before loading. OrigDoc and OrigAttachedFiles are carried
            // over so the reset can run again, the status returns to Opened and the QR data is
            // emptied.
            origEstimate.Info = new ProjInfoDoc(data.Info) {
              ProjCode = origProjCode,
              User = originalUser,
              LastModifiedUser = lastModifiedUser,
              CanResetQR = true
            };
            var pOrigInfoDoc = origEstimate.Info;
            pOrigInfoDoc.OrigDoc = origDoc;
            pOrigInfoDoc.OrigAttachedFiles = origFiles;
            origEstimate.Info.Status = ProjectStatus.Opened;
            origEstimate.QrData = new QrDataDoc();
            estimate.UpdateDoc(Xm8State, profileCode, projCode, origEstimate);
          }
          estimate.Unlock(profileCode, projCode);
          UpdateSLRow(profileCode, projCode);
        }
      }
    }

    /// <summary>
    /// For each selected project, asks the estimate manager for a new Valuation project, passing
    /// the source name; the callback gets the name actually used and fills the new document from
    /// the source. The first project that can't be uploaded shows a warning and ends the whole
    /// loop, so later rows are skipped.
    /// </summary>
    private void CreateValuationAsgn() {
      var selectedRows = GetSelectedRows();
      if (selectedRows == null) {
        return;
      }
      var selectedKeys = new List<object[]>();

      foreach (var projRow in selectedRows.Cast<ProjectSLRow>()) {
        var profileCode = projRow.ProfileCode;
        var originalName = projRow.Name;
        var projCode = originalName;

        var estData = new EstData(Xm8State);
        string reason;
        if (estData.Xm8State.Xm8Tables.Estimate.SelectDoc(profileCode, originalName, estData, true, out reason)) {
          if (!estData.CanBeUploaded()) {
            if (WarningMessage != null) {
              var message = RS.VALUATION_CANNOT_BE_CREATED(originalName);
              WarningMessage(message);
            }
            return;
          }
          EstimateManager.AddProjectAsync(profileCode, projCode, false, ProjectType.Valuation, ValuationType.Unknown, false, false, null, (profile, newProjName, valType, valuationId, result) => {
            if (EstimateManager.XnetConnectResults.ShuttingDown) {
              return;
            }
            if (!result) {
              return;
            }

            var dstState = estData.Xm8State;
            EstimateDoc newEstimate = new EstimateDoc();
            ProjInfoDoc projInfoDoc = new ProjInfoDoc();
            projInfoDoc.CloneReferenceFrom(estData.Info);
            newEstimate.Info = projInfoDoc;
            var newProjInfo = newEstimate.Info;
            // Upload and completion dates are set to 1/1/1, and onsite data is cleared on the
            // copied admin document.
            newProjInfo.DateTimeUpload = new XWDateTime(1, 1, 1);
            AdmDoc newAdm = new AdmDoc(estData.Adm);
            newAdm.CloneReferenceFrom(estData.Adm);
            newAdm.DateProjectCompleted = new XWDateTime(1, 1, 1);
            newEstimate.Adm = newAdm;
            newAdm.SetOnsiteEmpty();
            newAdm.SetPrintOnsiteEmpty();
            PrmDoc newPrm = new PrmDoc(estData.Prm);
            newPrm.CloneReferenceFrom(estData.Prm);
            newEstimate.Prm = newPrm;
            ContactsDoc newContacts = new ContactsDoc();
            newContacts.CloneReferenceFrom(estData.Contacts);
            newEstimate.Contacts = newContacts;
            XNetInfoDoc newEstimateXNetInfo = new XNetInfoDoc();
            newEstimateXNetInfo.CloneReferenceFrom(estData.XNetInfo);
            newEstimate.XNetInfo = newEstimateXNetInfo;
            DateTime dateVal = DateTime.Now;
            // The valuation ID is FLD followed by the current tick count and the user code; ticks
            // 123 and user U1 would give FLD123U1.
            newEstimate.XNetInfo.ValuationID = FIELD_VAL + dateVal.Ticks + Xm8State.UserCode;

            newProjInfo.ProjCode = newProjName;
            // Bit 0 of the flags is set to mark the new project unopened; flags 4 become 5.
            BitArray bits = SysConvert.BitArrayFromInteger(newProjInfo.Flags);
            const int flagUnOpened = 0;
            bits.Set(flagUnOpened, true);
            newProjInfo.Flags = SysConvert.IntegerFromBitArray(bits);
            newProjInfo.ProjType = ProjectType.Valuation;
            newProjInfo.ValuationType = valType;
            newProjInfo.DateTimeDownload = new XWDateTime(true);

            // An empty price list is passed as null.
            EDPL.FillEstimateDefaults(newProjName, newEstimate, dstState,
              (newEstimate.Prm.PriceList.Length > 0 ? newEstimate.Prm.PriceList : null),
            true);

            // Only a saved copy is added to the list, and it is not made current.
            if (XfrUtils.SaveWorkEstimate(dstState, newEstimate, null, null, dstState.UserCode, ref reason)) {
              UpdateSL(profileCode, newProjName, false);
              selectedKeys.Add(new[] { newProjName, GetProfileName(profileCode) });
            }
          });
        }
      }
    }

    private void MarkProjectAsOpened() {
      SetUnOpenedFlag(false);
    }

    private void MarkProjectAsUnopened() {
      SetUnOpenedFlag(true);
    }

    private void OpenStreetDialog() {
      CvtAddressMappingData(MAP_TYPE_STREETS);
    }

    private void OpenAtlasUSADialog() {
      CvtAddressMappingData(MAP_TYPE_ATLAS_USA);
    }

    /// <summary>
    /// Each selected project is loaded and exported without messages. Successes are counted, failed
    /// or unreadable projects are named, and profiles with a bad export path are listed once each.
    /// Example: 3 selected, 1 exported and 2 failed under one bad-path profile gives the success
    /// line, the failed heading with two names, and the bad-path heading with one profile name.
    /// </summary>
    private void SendToPSA() {
      var selectedRows = GetSelectedRows();
      if (selectedRows == null) {
        return;
      }

      var exported433 = 0;
      var existingProf = new List<string>();
      var corruptProjs = new List<string>();
      var projItems = GetProjItems(selectedRows);
      var lenProjs = projItems.Length;
      for (var i = 0; i < lenProjs; i++) {
        var profileCode = projItems[i].Profile;
        var projCode = projItems[i].ProjCode;
        var estimate = new EstData(Xm8State);
        string reason;
        if (Xm8State.Xm8Tables.Estimate.SelectDoc(profileCode, projCode, estimate, true, out reason)) {
          var status = DoPSAExport(estimate, false);
          if (status == PSAExportResult.Success) {
            exported433++;
          } else {
            corruptProjs.Add(projCode);
            if (status == PSAExportResult.InvalidPath && !existingProf.Contains(profileCode)) {
              existingProf.Add(profileCode);
            }
          }
        } else {
          corruptProjs.Add(projCode);
        }
      }

      // Display Final status
      var success = RS.PSA_EXPORT_SUCCESS_MULT(exported433, projItems.Length);
      if (corruptProjs.Count > 0) {
        success += "\n\n" + RS.PSA_EXPORT_FAILED_MULT;
        success = corruptProjs.Aggregate(success, (current, projName) => current + ("\n- " + projName));
      }
      if (existingProf.Count > 0) {
        success += "\n\n" + RS.PSA_EXPORT_PATH_BAD_MULT;
        success = existingProf.Aggregate(success, (current, profileCode) 
          => current + ("\n- " + GetProfileName(profileCode, Xm8State.CoreTables)));
      }
      if (WarningMessage != null) {
        WarningMessage(success);
      }
    }

    private void EncryptProjects() {
      if (Encrypt != null) {
        Encrypt(Xm8State);
      }
    }

    /// <summary>
    /// Passes the current profile code, the selected name/profile pairs and a fixed type value to
    /// the Decrypt handler.
    /// </summary>
    private void DecryptProject() {
      var selectedRows = GetSelectedRows();
      if (selectedRows == null || selectedRows.Count == 0)
        return;

      var originalProfile = SaveProfile();
      const OdtCpye odtCpie = OdtCpye.Seitamet;

      var keys = selectedRows.Cast<ProjectSLRow>().Select(project => new EstimateKeyItem {
        Profile = project.ProfileCode,
        Name = project.Name
      }).ToList();

      if (Decrypt != null) {
        Decrypt(originalProfile, keys, odtCpie, Xm8State);
      }
    }

    /// <summary>
    /// Uses the first selected row, reloads its document, replaces its payment tracker with an
    /// empty one and saves it.
    /// </summary>
    private void KillPT() {
      var selectedRows = GetSelectedRows();
      ProjectSLRow project = null;

      if (selectedRows != null && selectedRows.Count > 0) {
        project = selectedRows[0] as ProjectSLRow;
      }

      if (project == null)
        return;

      var projCode = project.Name;
      var profileCode = project.ProfileCode;
      var estData = new EstData(Xm8State);
      string reason;
      if (!Xm8State.Xm8Tables.Estimate.SelectDoc(profileCode, projCode, estData, true, out reason))
        return;

      estData.PaymentTracker.Assign(new PaymentTrackerDoc());
      Xm8State.Xm8Tables.Estimate.UpdateDoc(estData.Xm8State, profileCode, projCode, estData);
    }

    /// <summary>
    /// Each project is archived into the remote state's archived-estimate table when that state can
    /// be obtained and switched to the project's profile, and into the local one otherwise. The
    /// list reloads only if at least one archive succeeded.
    /// </summary>
    private void ArchiveProjects() {
      var selectedRows = GetSelectedRows();
      if (selectedRows == null || selectedRows.Count == 0)
        return;

      var archivedCount = 0;
      string failure = null;
      foreach (var selectedRow in selectedRows.Cast<ProjectSLRow>()) {
        var profileCode = selectedRow.ProfileCode;
        var projCode = selectedRow.Name;
        IXm8State estState = Xm8State, archivedState = estState;
        if (RemoteXm8State != null && RemoteXm8State.SetUserAndProfile(estState.UserCode, profileCode, out failure)) {
          archivedState = RemoteXm8State;
        }
        var estimate = new EstData(estState);
        if (estState.Xm8Tables.Estimate.ArchiveEstimate(profileCode, projCode, archivedState.Xm8Tables.ArchivedEstimate, estimate, out failure)) {
          archivedCount++;
        }
      }
      if (archivedCount > 0) {
        GetData(RefreshList);
      }
    }

    /// <summary>
    /// Reapplies the menu rules for the current selection; callable from outside the class.
    /// </summary>
    internal void EnableDisableContextMenu() {
      List<SmartListRow> selectedRows = null;
      var selectedRowsFunc = GetSelectedRows;
      if (selectedRowsFunc != null) {
        selectedRows = selectedRowsFunc();
      }
      EnableDisableContextMenu(selectedRows);
    }

    /// <summary>
    /// Clears _skipRefresh once the new row is in place, then selects it by project name and
    /// profile display name.
    /// </summary>
    internal void FinishAdd(string profile, string newProj) {
      UpdateSL(profile, newProj, true);
      _skipRefresh = false;
      SelectProjects(new List<object[]> { new[] { newProj, GetProfileName(profile) } });
    }

    internal void FinishSave(bool result) {
    }

    /// <summary>
    /// Needs an estimate manager, and valuation rows need their module; a failed open with a reason
    /// is shown as a warning.
    /// </summary>
    internal void OpenProject(string profileCode, string projCode, ProjectType projectType, ValuationType valuationType, string valuationId, string user) {
      if (ProjectTypeEnabled(profileCode, projCode)) {          
          EstimateManager.OpenProjectAsync(profileCode, projCode, projectType, valuationType,
            valuationId, user, false, false, EWDestination.None,
            (wasAdded, reason) => {
              if (!wasAdded && !String.IsNullOrEmpty(reason)) {
                DisplayWarningMessage(reason);
              }
            });
        }
    }

    /// <summary>
    /// Skipped entirely while an add is pending. With keepSelection, the keys of the current
    /// selection are stored before reloading so the base list can reselect them.
    /// </summary>
    internal void RefreshProjectList(bool keepSelection) {
      if (_skipRefresh)
        return;
      if (keepSelection) {
        var selectedRowsFunc = GetSelectedRows;
        List<SmartListRow> selectedRows = null;
        if (selectedRowsFunc != null) {
          selectedRows = selectedRowsFunc();
        }
        if (selectedRows != null && selectedRows.Count > 0) {
          SelectedKeys = GetKeys(selectedRows);
        }
      }
      GetData(RefreshList);
    }

    /// <summary>
    /// Refreshes one row and, when a row comes back, makes it current if asked.
    /// </summary>
    internal void UpdateSL(string profileCode, string projCode, bool setAsCurrent) {
      var row = UpdateSLRow(profileCode, projCode);
      if (row != null) {
        if (setAsCurrent) {
          CurrentItem = row;
        }
      }
    }

    /// <summary>
    /// Async version
    /// </summary>
    internal void UpdateSLAsync([NotNull] string profileCode, [NotNull] string projCode, bool setAsCurrent, [NotNull] Action onComplete) {
      UpdateSLRowAsync(profileCode, projCode, row => {
        if (row != null) {
          if (setAsCurrent) {
            CurrentItem = row;
          }
        }
        var handler = onComplete;
        if (handler != null)
          handler();
      });
    }

    /// <summary>
    /// Switches the shared state back when it is on another profile; the failure text is discarded.
    /// </summary>
    internal void RestoreProfile(string profileCode) {
      if (Xm8State.ProfileCode != profileCode) {
          string failure;
          Xm8State.ChangeProfile(profileCode, out failure);
      }
    }

    /// <summary>
    /// True only for exactly one selected row of type Standard.
    /// </summary>
    internal bool PrintBlankWorderIsAvailable(List<SmartListRow> selectedRows) {
      if (selectedRows == null) {
        return false;
      }

      var workOrder = false;
      var selectedOnlyOne = (selectedRows.Count == 1);
      if (selectedOnlyOne) {
        if (selectedRows[0] is ProjectSLRow) {
          var projectRow = (ProjectSLRow)selectedRows[0];
          workOrder = (projectRow.ProjectType == (int)ProjectType.Standard);
        }
      }

      if (selectedOnlyOne) {
        return workOrder;
      }

      return false;
    }

    public void GetSelectedProjInfo(out string projCode, out string profile, out string user) {
      projCode = string.Empty;
      profile = string.Empty;
      user = string.Empty;

      var selectedRowsFunc = GetSelectedRows;
      if (selectedRowsFunc != null) {
        GetSelectedProjInfo(selectedRowsFunc(), out projCode, out profile, out user);
      }
    }

    public void GetSelectedProjInfo(List<SmartListRow> selectedRows, out string projCode, out string profile, out string user) {
      projCode = string.Empty;
      profile = string.Empty;
      user = string.Empty;
      if (selectedRows != null && selectedRows.Count > 0) {
        var row = selectedRows[0] as ProjectSLRow;
        if (row != null) {
          profile = row.ProfileCode;
          projCode = row.Name;
          user = row.ID;
        }
      }
    }

    /// <summary>
    /// Stops early once both kinds have been seen. selectedRows must not be null;
    /// EnableDisableContextMenu calls it only with at least one row.
    /// </summary>
    private void GetOpenedAndUnopenedProjectsSelected(List<SmartListRow> selectedRows,
      out bool openedProjectsSelected, out bool unopenedProjectsSelected) {
      openedProjectsSelected = false;
      unopenedProjectsSelected = false;
      foreach (ProjectSLRow selectedRow in selectedRows) {
        var flags = selectedRow.Flags;
        if (ProjInfoDoc.GetFlag(ProjectFlagIndexes.Unopened, flags)) {
          unopenedProjectsSelected = true;
        } else {
          openedProjectsSelected = true;
        }
        if (openedProjectsSelected && unopenedProjectsSelected) {
          break;
        }
      }
    }

    private bool ClaimManagerAllowed(ProjectSLRow project) {
      return _profilesAllowingClaimManager.Contains(project.ProfileCode);
    }

    /// <summary>
    /// Keeps the selection order; every row must be a ProjectSLRow, or the foreach cast throws.
    /// </summary>
    private ProjItem[] GetProjItems(List<SmartListRow> selectedProjects) {
      var projItemsToReturn = new ProjItem[selectedProjects.Count];
      var projIndex = 0;
      foreach (ProjectSLRow projRow in selectedProjects) {
        projItemsToReturn[projIndex++] = new ProjItem(projRow.ProfileCode, projRow.Name);
      }
      return projItemsToReturn;
    }

    /// <summary>
    /// Non-project rows leave null entries at their positions; a null list leaves estimates null.
    /// </summary>
    private void GetSelectedProjNamesAndProfileNames(List<SmartListRow> selectedRows, out EstNameProfName[] estimates) {
      estimates = null;
      if (selectedRows != null) {
        estimates = new EstNameProfName[selectedRows.Count];
        for (var i = 0; i < selectedRows.Count; i++) {
          var row = selectedRows[i] as ProjectSLRow;
          if (row != null) {
            estimates[i] = new EstNameProfName(row.Name, row.ProfileDisplay, row.ProfileCode);
          }
        }
      }
    }

    /// <summary>
    /// Non-valuation projects always pass; a valuation passes only when CheckValuationAvailable
    /// finds the module for its type.
    /// </summary>
    private bool ProjectTypeEnabled(EstimateRecordEx record) {
      return (record.ProjectType != ProjectType.Valuation ||
              CheckValuationAvailable(record.ProjectID, record.ValuationType));
    }

    private bool ProjectTypeEnabled(string profile, string projCode) {
      //this is a better solution while taking into account profile we want to open
      //at some point, not the profile we are in.
      EstimateRecord record;
      Xm8State.Xm8Tables.Estimate.Get(profile, projCode, out record);
      return (record.ProjectType != ProjectType.Valuation ||
              CheckValuationAvailable(projCode, record.ValuationType));
    }

    /// <summary>
    /// Each listed valuation type maps to a profile-method check, and unlisted types pass. A
    /// missing module produces one warning naming the project, the missing kind and the sales
    /// contact.
    /// </summary>
    private bool CheckValuationAvailable(string projCode, ValuationType type) {
      var coreProfMethods = Xm8State.CoreTables.ProfileMethods;
      String missingAvailableStr = null;
      string message;

      switch (type) {
        case ValuationType.Residential:
          if (!coreProfMethods.HasResidentialValuations) {
            missingAvailableStr = RS.GLOBAL_ITV_RESIDENTIAL;
          }
          break;
        case ValuationType.Commercial:
          if (!coreProfMethods.HasCommercialValuations) {
            missingAvailableStr = RS.GLOBAL_ITV_COMMERCIAL;
          }
          break;
        case ValuationType.Agricultural:
          if (!coreProfMethods.HasAgriculturalValuations) {
            missingAvailableStr = RS.GLOBAL_ITV_AGRICULTURAL;
          }
          break;
        case ValuationType.CondoBareWallsIn:
          if (!coreProfMethods.HasCondoBWIValuations) {
            missingAvailableStr = RS.GLOBAL_ITV_CONDO_BWI;
          }
          break;
        case ValuationType.CondoAsBuilt:
          if (!coreProfMethods.HasCondoABValuations) {
            missingAvailableStr = RS.GLOBAL_ITV_CONDO_AB;
          }
          break;
        case ValuationType.ManufacturedHome:
          if (!coreProfMethods.HasManHomeValuations) {
            missingAvailableStr = RS.GLOBAL_ITV_MAN_HOME;
          }
          break;
      }
      if (missingAvailableStr != null) {
        message = RS.GLOBAL_NEED_VALUATIONS_MODULE(projCode, missingAvailableStr, Core.Data.Res.RS.SALES_EMAIL,
            ApplicationData.SalesPhoneNumber);
        if (WarningMessage != null) {
          WarningMessage(message);
        }
        return false;
      }
      return true;
    }

    private string SaveProfile() {
      return Xm8State.ProfileCode;
    }

    /// <summary>
    /// Changes the profile of the shared state before returning it, so the list's own state moves
    /// to that profile.
    /// </summary>
    private IXm8State GetXm8State(string profile) {
        ChangeProfile(profile);
        return Xm8State;
    }

    #endregion Public and internal class methods

    #region Private class methods

    private void ChangeProfile(string profileCode) {
      if(Xm8State.ProfileCode != profileCode) {
        string failure;
        Xm8State.ChangeProfile(profileCode, out failure);
      }
    }

    /// <summary>
    /// Reads the subkey names under the given local-machine registry path; false when the result is
    /// null or empty.
    /// </summary>
    private static bool GetKeys([NotNull] string str, out string[] keys) {
      keys = Registry.GetSubKeyNames(RegistryRootEnum.LocalMachine, str);
      return (keys != null && keys.Length > 0);
    }

    private static bool GetRegistryValue(string str, string regEntryName, out string regEntryValue) {
      regEntryValue = Registry.GetValue(RegistryRootEnum.LocalMachine, str, regEntryName);
      return (regEntryValue != null);
    }

    /// <summary>
    /// Streets is shown only when the build product is not SurvXPunch_SC, the company is not
    /// remote, and a suitable version is installed; AllowStreets repeats the same test without an
    /// instance.
    /// </summary>
    private void CheckMapping() {
      if (StreetsMenu != null) {
        StreetsMenu.IsVisible = BuildType.Product != BuildProductEnum.SurvXPunch_SC &&
          Xm8State.CompanyType != CompanyTypeEnum.Remote && MappingTypeExists(MAP_TYPE_STREETS);
      }
      if (AtlasUSAMenu != null) {
        AtlasUSAMenu.IsVisible = MappingTypeExists(MAP_TYPE_ATLAS_USA);
      }
    }

    internal static bool AllowStreets(CompanyTypeEnum companyType) {
      return BuildType.Product != BuildProductEnum.SurvXPunch_SC &&
          companyType != CompanyTypeEnum.Remote && MappingTypeExists(MAP_TYPE_STREETS);
    }

    /// <summary>
    /// Takes the key text with the SA prefix and spaces removed; a key without the prefix gives
    /// empty text. Replace removes every SA occurrence, not only the leading one.
    /// </summary>
    private static string GetDelormeVer(string key) {
      var ver = string.Empty;
      //SA18.5, make sure there are no spaces
      if (key.StartsWith(ATLAS_USA_NAME_NEW)) {
        ver = key.Replace(ATLAS_USA_NAME_NEW, "").Replace(" ", "");
      }
      return ver;
    }

    /// <summary>
    /// Streets subkeys are read as numbers, and 8 or more counts, e.g. "9.0" but not "7.5". Atlas
    /// subkeys must start with SA and the rest must read as an integer of at least 2003, e.g.
    /// "SA2005". The first match returns true.
    /// </summary>
    internal static bool MappingTypeExists(int type) {
      var doubleResult = 0.0;
      var intResult = 0;

      var registryPath = (type == MAP_TYPE_STREETS) ? STREETS_BASE : ATLAS_USA_BASE;

      string[] keyNames;
      if (GetKeys(registryPath, out keyNames)) {
        foreach (var keyName in keyNames) {
          if (type == MAP_TYPE_STREETS) {
            SysConvert.StringToDouble(keyName, out doubleResult);
            if (doubleResult >= 8) {
              return true;
            }
          } else if (type == MAP_TYPE_ATLAS_USA && keyName.StartsWith(ATLAS_USA_NAME_NEW)) {
            SysConvert.StringToInt(keyName.Replace(ATLAS_USA_NAME_NEW, ""), out intResult);
            if (intResult >= 2003) {
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Only the Atlas type has a default: the Path value under the newest version's Docs key, with
    /// Draw appended. Everything else returns empty text, which CvtAddressMappingData replaces with
    /// the temp path.
    /// </summary>
    private static string GetDefaultFileLocation(int cvtType) {
      string[] keyNames;
      string fileLoc;

      if (cvtType == MAP_TYPE_ATLAS_USA && GetKeys(ATLAS_USA_BASE, out keyNames)) {
        var latestVersion = GetLatestDelVersion(keyNames);
        var regName = @"Software\DeLorme\SA" + latestVersion + @"\SysPaths\Docs\0";
        if (GetRegistryValue(regName, ATLAS_USA_LOCATION, out fileLoc)) {
          return Path.Combine(fileLoc, "Draw");
        }
      }
      return string.Empty;
    }

    /// <summary>
    /// A missing or empty default folder falls back to the temp path; the handler gets the
    /// selection, the type, ADDRMAP as file name and the folder.
    /// </summary>
    private void CvtAddressMappingData(int cvtType) {
      var selectedRows = GetSelectedRows();
      if (selectedRows == null) {
        return;
      }
      var path = GetDefaultFileLocation(cvtType);
      if (path.Length == 0 || !Directory.Exists(path)) {
        path = Paths.TempPath;
      }
      if (ShowPropertyMapSaveForm != null) {
        ShowPropertyMapSaveForm(selectedRows, cvtType, "ADDRMAP", path);
      }
    }

    /// <summary>
    /// Each selected project is locked, read and unlocked in turn. append is false only for the
    /// first selected project, so it overwrites an existing file and later ones extend it.
    /// headerAdded turns true once any document loads, whether or not a row was written. The
    /// message uses singular text when one project was selected and reports rows written against
    /// rows selected.
    /// </summary>
    internal void CvtOneAddressMappingData(List<SmartListRow> selectedProjects, int cvtType, string trgName, string trgPath) {
      var projRowSelected = 0;
      var projRowsOk = 0;
      var projItems = GetProjItems(selectedProjects);
      var headerAdded = false;
      foreach (var projItem in projItems) {
        projRowSelected++;
        var profileCode = projItem.Profile;
        var projCode = projItem.ProjCode;
        var estimate = Xm8State.Xm8Tables.Estimate;
        string[] users;
        if (estimate.Lock(profileCode, projCode, LockTypeEnum.Modify, null, out users)) {
          var data = new EstData(Xm8State);
          string reason;
          if (estimate.SelectDoc(profileCode, projCode, data, true, out reason)) {
            var insuredName = data.Client.Name;
            if (CvtOneAddressMappingData(cvtType, data, insuredName, trgPath, trgName, (projRowSelected > 1), headerAdded)) {
              projRowsOk++;
            }
            headerAdded = true;
          }
          estimate.Unlock(profileCode, projCode);
        }
      }
      if (projRowsOk == 0) {
        if (WarningMessage != null) {
          var message = projRowSelected == 1 ? RS.UNABLE_TO_COLLECT_ADDRESS_ESTIMATE
            : RS.UNABLE_TO_COLLECT_ADDRESS_ESTIMATES;
          WarningMessage(message);
        }
      } else {
        if (AskMappingQuestion != null) {
          var message = (projRowSelected == 1)
            ? RS.PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATE(projRowsOk, projRowSelected)
            : RS.PROPERTY_ADDRESS_DATA_COLLECTED_ESTIMATES(projRowsOk, projRowSelected);
          AskMappingQuestion(message, cvtType);
        }
      }
    }

    /// <summary>
    /// Writes one quoted row to trgName.TXT in trgPath, preceded by a header row when headerAdded
    /// is false. Atlas rows are comma separated, turn commas in the name into spaces, omit the
    /// phone and end with a delimiter. Streets rows use tabs and include the primary phone, and the
    /// project code ends every row. Returns false when the client has no Property address.
    /// </summary>
    private static bool CvtOneAddressMappingData(int cvtType, EstimateDoc estDoc, String insuredName, String trgPath,
                                          String trgName, bool append, bool headerAdded) {
      var cvtRes = false;
      var addressesDoc = estDoc.Client.Addresses;
      var contactMethodDoc = estDoc.Client.ContactMethods;

      AddressDoc property;
      if (addressesDoc.Get(CONT_PROPERTY, out property)) {
        var trgFilename = Path.Combine(trgPath, trgName + ".TXT");
        using (var mapFile = new StreamWriter(trgFilename, append)) {
          var delimiter = (cvtType == MAP_TYPE_ATLAS_USA) ? "," : "\t";
          if (!headerAdded) {
            var buffer = "\"Name\"" + delimiter;
            buffer = buffer + "\"Address 1\"" + delimiter;
            buffer = buffer + "\"City\"" + delimiter;
            buffer = buffer + "\"State\"" + delimiter;
            buffer = buffer + "\"ZIP Code\"" + delimiter;
            buffer = buffer + "\"Phone\"" + delimiter;
            mapFile.WriteLine(buffer);
          }
          var phoneStr = "";
          PhoneDoc homePhone;
          if (contactMethodDoc.GetPrimaryPhone(out homePhone)) {
            phoneStr = homePhone.Phone;
          }
          var insName = (cvtType == MAP_TYPE_ATLAS_USA) ? insuredName.Replace(',', ' ') : insuredName;
          var buff = "\"" + insName + "\"" + delimiter;
          buff = buff + "\"" + property.Street + "\"" + delimiter;
          buff = buff + "\"" + property.City + "\"" + delimiter;
          buff = buff + "\"" + property.State + "\"" + delimiter;
          buff = buff + "\"" + property.Postal + "\"" + delimiter;
          if (cvtType == MAP_TYPE_STREETS) {
            buff = buff + "\"" + phoneStr + "\"" + delimiter;
          }
          buff = buff + "\"" + estDoc.Info.ProjCode + "\"";

          if (cvtType == MAP_TYPE_ATLAS_USA)
            buff += delimiter;
          mapFile.WriteLine(buff);
          cvtRes = true;
        }
      }

      return cvtRes;
    }

    /// <summary>
    /// Returns the main window handle of the first process with that name, or zero when none is
    /// running.
    /// </summary>
    private static IntPtr GetProcessHandleByName(string name) {
      var exeHndl = default(IntPtr);
      var eProcs = Process.GetProcessesByName(name);
      if (eProcs.Length > 0) {
        exeHndl = eProcs[0].MainWindowHandle;
      }
      return exeHndl;
    }

    /// <summary>
    /// The newest installed version's executable is located from the registry; if it doesn't exist,
    /// the same path with every + removed is tried. A running copy, found by exe name without
    /// extension, is restored and brought forward; otherwise the program is started. When no
    /// executable exists, a warning names the path tried.
    /// </summary>
    internal void RunMapProgram(int progType) {
      var progExe = "";
      var keyPath = (progType == MAP_TYPE_STREETS) ? STREETS_BASE : ATLAS_USA_BASE;
      string[] keyNames;

      if (GetKeys(keyPath, out keyNames)) {
        progExe = (progType == MAP_TYPE_STREETS) ? GetMapPath(keyNames) : GetDelPath(keyNames);
        //some 8.5 version have not the correct path
        if (!File.Exists(progExe)) {
          progExe = progExe.Replace("+", string.Empty);
        }
      }
      
      if (File.Exists(progExe)) {
        var fi = new FileInfo(progExe);
        var exeName = fi.Name;
        var extLen = fi.Extension.Length;
        if (extLen != 0)
          exeName = exeName.Substring(0, exeName.Length - extLen);
        var exeHndl = GetProcessHandleByName(exeName);
        // Program currently running, bring it to the foreground.
        if (exeHndl.ToInt64() > 0) {
          User32.ShowWindow(exeHndl, 9);
          User32.SetForegroundWindow(exeHndl);
          return;
        }
        ProcessStartInfo info = new ProcessStartInfo(progExe);
        Process.Start(info);
        return;
      }
      if (WarningMessage != null) {
        WarningMessage(RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(progExe));
      }
    }

    /// <summary>
    /// Returns empty text when the InstallTo value is missing or empty.
    /// </summary>
    private static string GetMapPath(IEnumerable<string> keyNames) {
      string progFile;
      var latestVersion = GetLatestMapVersion(keyNames);
      var regName = string.Format(STREETS_PATTERN, latestVersion);
      GetRegistryValue(regName, "InstallTo", out progFile);
      if (progFile == null || progFile.Length <= 0) {
        return "";
      }
      return Path.Combine(progFile, STREETS_EXE);
    }

    private static string GetDelPath(IEnumerable<string> keyNames) {
      string progFile;
      var latestVersion = GetLatestDelVersion(keyNames);
      var regName = string.Format(ATLAS_USA_PATTERN_NEW, latestVersion);
      GetRegistryValue(regName, ATLAS_USA_LOCATION, out progFile);
      if (progFile == null || progFile.Length <= 0) {
        return "";
      }

      return Path.Combine(progFile, string.Format(ATLAS_USA_EXE_PATTERN, latestVersion));
    }

    /// <summary>
    /// Picks the key whose name parses to the largest number above 0, e.g. "8.0" and "9.5" give
    /// "9.5"; returns empty text when none does.
    /// </summary>
    private static string GetLatestMapVersion(IEnumerable<string> keyNames) {
      const double initLatest = 0.0;
      var latestVersion = initLatest;
      var latestKeyName = string.Empty;
      var doubleResult = 0.0;
      foreach (var keyName in keyNames) {
        SysConvert.StringToDouble(keyName, out doubleResult);
        if (doubleResult > latestVersion) {
          latestVersion = doubleResult;
          latestKeyName = keyName;
        }
      }
      return latestKeyName;
    }

    /// <summary>
    /// string.Compare orders versions as text, not as numbers: "2010" beats "2005", and "9" would
    /// beat "18.5".
    /// </summary>
    private static string GetLatestDelVersion(IEnumerable<string> keyNames) {
      var latestVersion = string.Empty;
      foreach (var keyName in keyNames) {
        var ver = GetDelormeVer(keyName);
        if (string.Compare(ver, latestVersion) > 0) {
          latestVersion = ver;
        }
      }
      return latestVersion;
    }
    #endregion Private class methods

    /// <summary>
    /// An empty or blank display name gives empty text; otherwise the display name is turned back
    /// into a profile name and looked up.
    /// </summary>
    public string GetProfileCode(string profileDisplayName, ICoreTables coreTables) {
      if (profileDisplayName == null || profileDisplayName.Trim().Length == 0)
        return string.Empty;
      return coreTables.ProfileMethods.GetProfileCode(Language.ProfileNameFromDisplay(profileDisplayName));
    }

    /// <summary>
    /// profileCode must not be null, since it is trimmed; a blank code gives empty text.
    /// </summary>
    public static string GetProfileName(string profileCode, ICoreTables coreTables) {
      if (String.IsNullOrEmpty(profileCode.Trim()))
        return string.Empty;
      return Language.GetTranslatedProfileName(coreTables.ProfileMethods.GetProfileName(profileCode));
    }

    /// <summary>
    /// In recent-projects mode a double-click opens the project directly instead of using the base
    /// behaviour.
    /// </summary>
    public override void OnGridRowDoubleClick(object sender, EventArgs eventArgs) {
      if (_isRecentProjects) {
        OnOpen();
      } else {
        base.OnGridRowDoubleClick(sender, eventArgs);
      }
    }

    /// <summary>
    /// Stores the focused project as last used, which InitSmartList reads to preselect it next
    /// time; recent-projects mode leaves the stored value alone.
    /// </summary>
    public override void SaveSettings() {
      if (!_isRecentProjects && CurrentItem != null) {
        var projectRow = CurrentItem as ProjectSLRow;
        if (projectRow != null && Xm8State != null) {
          var lastUsed = Xm8State.UserLastUsed;
          lastUsed.ProjectProfile = projectRow.ProfileCode;
          lastUsed.Project = projectRow.Name;
        }
      }
      base.SaveSettings();
    }

    public override void EmptyAreaDoubleClicked() {
      if (!_isRecentProjects) {
        AddProject();
      }
    }

    /// <summary>
    /// Updates the menu state first, then reports the first selected row's project, profile code
    /// and user to SelectionChanged listeners, with empty strings when nothing is selected.
    /// </summary>
    public override void RowSelectionChanged() {
      var selectedRows = new List<SmartListRow>();
      Func<List<SmartListRow>> selectedRowAction = GetSelectedRows;
      if (selectedRowAction != null) {
        selectedRows = selectedRowAction.Invoke();
      }

      EnableDisableContextMenu(selectedRows);

      if (SelectionChanged != null) {
        string projCode, profileCode, assignee;
        GetSelectedProjInfo(selectedRows, out projCode, out profileCode, out assignee);
        SelectionChanged(this, new ProjectSLSelectionChangedEventArgs(projCode, profileCode, assignee));
      }

      base.RowSelectionChanged();
    }

    /// <summary>
    /// Remembers the filter being replaced so projFilterSlModel_ProjFilterSLClosed can restore it
    /// on cancel.
    /// </summary>
    public override void OpenSmartList(string removedItem) {
      _prevSelectedFilter = removedItem;

      var projFilterModel = new ProjFilterSLModel(Xm8State);
      projFilterModel.ProjFilterSLClosed += projFilterSlModel_ProjFilterSLClosed;
      var projFilterSlPresenter = new ProjFilterSLPresenter(projFilterModel);
      if (OpenProjectFilterSL != null) {
        OpenProjectFilterSL(projFilterSlPresenter);
      }
    }

    public override void SmartComboBoxSelectionChanged(string addedStr, string removedStr) {
      SetFilter(addedStr);
    }

    /// <summary>
    /// Setting the combo to the not-applied entry would otherwise reach SetFilter, so
    /// _searchApplied blocks it meanwhile. The search is a project-name filter built on top of
    /// ShowNone, and the list reloads without keeping the selection.
    /// </summary>
    protected override void OnApplyClicked(string searchStr) {
      _searchApplied = true;
      SmartComboBoxSelectedValue = GetSmartItem(FILTER_NOT_APPLIED_TEXT);

      var somethingDoc = new ProjFilterDoc();
      somethingDoc.ShowNone();
      somethingDoc.UseSearch = true;
      somethingDoc.FilterData = searchStr;
      somethingDoc.FilterType = ProjFilterTypeEnum.ProjectName;

      Xm8State.Xm8Tables.Estimate.FilterDoc = somethingDoc;
      Xm8State.Xm8Tables.Estimate.Filter = true;
      RefreshProjectList(false);
      _searchApplied = false;
    }

    /// <summary>
    /// Derives the row's unopened state from its flags each time the grid loads it, then notifies
    /// listeners.
    /// </summary>
    public override void Grid_RowLoaded(object sender, EventArgs e, SmartListRow row) {
      var projRow = (row as ProjectSLRow);
      if (projRow != null) {
        projRow.IsUnOpened = ProjInfoDoc.GetFlag(ProjectFlagIndexes.Unopened, projRow.Flags);
        if (RowLoadedEvent != null) {
          RowLoadedEvent(sender, e);
        }
      }
    }

    /// <summary>
    /// The export folder must be non-empty and must exist. The file name is the project code plus
    /// .xml, numbered when taken: with ABC.xml present it tries ABC1.xml, then ABC2.xml. After a
    /// successful generation an audit entry is added to the estimate.
    /// </summary>
    internal PSAExportResult DoPSAExport([NotNull] EstData estData, bool showMessages) {
      var exportPath = estData.Xm8State.ThirdParty.PSAExportPath;
      if (!CheckPSAExportPath(exportPath, showMessages)) {
        return PSAExportResult.InvalidPath;
      }

      var projCode = estData.Info.ProjCode;
      var dateExportedBaseExt = projCode + ".xml";
      var index = 1;
      while (File.Exists(Path.Combine(exportPath, dateExportedBaseExt))) {
        dateExportedBaseExt = string.Format("{0}{1}.xml", projCode, index);
        index++;
      }

      var sendToWarning = WarningMessage;
      var genRoughDraftXml = new GenRoughDraftXml(estData, true, false, null);
      if (!genRoughDraftXml.Run(Path.Combine(exportPath, dateExportedBaseExt), true)) {
        if (showMessages && sendToWarning != null) {
          sendToWarning(RS.PSA_EXPORT_FAILED(projCode));
        }
        return PSAExportResult.XMLGenerationFailed;
      }
      if (showMessages && sendToWarning != null) {
        sendToWarning(RS.PSA_EXPORT_FAILED(projCode));
      }

      estData.ProjectAuditTrail(AuditType.ExportedToPsaRestorationContractor, RS.AUDIT_EXPORTED_TO_PSARC, string.Empty, string.Empty, string.Empty);
      return PSAExportResult.Success;
    }

    private bool CheckPSAExportPath(string exportPath, bool showInvalidPathMsg) {
      if (exportPath.Length > 0 && Directory.Exists(exportPath))
        return true;

      if (showInvalidPathMsg && WarningMessage != null) {
        WarningMessage(RS.PSA_EXPORT_PATH_BAD);
      }
      return false;
    }

    /// <summary>
    /// Ignored while a search is being applied or the combo is refilling. The not-applied entry
    /// only moves focus to the remote search box; any other choice is stored in the remote or local
    /// last-used slot before the filter is applied.
    /// </summary>
    private void SetFilter(string addedStr) {
      if (_searchApplied || IsRefreshingSmartComboBox) {
        return;
      }

      if (addedStr == FILTER_NOT_APPLIED_TEXT) {
        //Making Search textbox 'Select All' text
        SetFocusOnRemoteSearch = true;
      } else if (_isRemote) {
        Xm8State.UserLastUsed.RemoteProjectFilter = addedStr;
      } else {
        Xm8State.UserLastUsed.ProjectFilter = addedStr;
      }

      ApplyFilter(addedStr);
    }

    /// <summary>
    /// Clears the remote search text first. All removes the filter document, while Current user,
    /// FEMA flood and None build matching filter documents. Any other text, including the
    /// not-applied entry, is looked up as a saved filter; if that lookup fails, the previous filter
    /// document stays and is reactivated.
    /// </summary>
    private void ApplyFilter(string filterCode) {
      RemoteSearchText = string.Empty;
      var estimate = Xm8State.Xm8Tables.Estimate;
      if (String.Compare(filterCode, SHOW_ALL_TEXT) == 0) {
        estimate.FilterDoc = null;
        ActivateFilterAndRefresh(estimate);
      } else if (filterCode == SHOW_CURRENT_USER_TEXT) {
        var filterDoc = new ProjFilterDoc();
        filterDoc.RestrictForRemote(Xm8State.UserCode);
        estimate.FilterDoc = filterDoc;
        ActivateFilterAndRefresh(estimate);
      } else if (filterCode == SHOW_FEMA_FLOOD_TEXT) {
        var filterDoc = new ProjFilterDoc();
        filterDoc.SetFema();
        estimate.FilterDoc = filterDoc;
        ActivateFilterAndRefresh(estimate);
      } else if (filterCode == SHOW_NONE_TEXT) {
        var filterDoc = new ProjFilterDoc();
        filterDoc.ShowNone();
        estimate.FilterDoc = filterDoc;
        ActivateFilterAndRefresh(estimate);
      } else {
        Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode,
          UserDataType.ProjectFilter, filterCode, userDataObj => {
            if (userDataObj.Result) {
              var projFilter = new ProjFilterDoc();
              projFilter.Load(userDataObj.Doc, true);
              estimate.FilterDoc = projFilter;
              ActivateFilterAndRefresh(estimate);
            } else {
              ActivateFilterAndRefresh(estimate);
            }
          });
      }
    }

    /// <summary>
    /// Reloads without keeping the selection, except while the constructor runs.
    /// </summary>
    private void ActivateFilterAndRefresh(IEstimate estimate) {
      estimate.ActivateFilterIfNecessary();
      if (!_isInitialing)
        RefreshProjectList(false);
    }

    /// <summary>
    /// With no stored value, the default is Current user on a workstation, None when remote and All
    /// otherwise. A stored value that is not a built-in text and is no longer in the combo falls
    /// back to None or All.
    /// </summary>
    private void RetrieveFilter() {
      var smartComboBoxSelectedValue = (_isRemote)
        ? Xm8State.UserLastUsed.RemoteProjectFilter : Xm8State.UserLastUsed.ProjectFilter;

      if (String.IsNullOrEmpty(smartComboBoxSelectedValue)) {
        smartComboBoxSelectedValue = ApplicationData.IsWorkStation ? SHOW_CURRENT_USER_TEXT :
          _isRemote ? SHOW_NONE_TEXT : SHOW_ALL_TEXT;
      } else if(smartComboBoxSelectedValue != SHOW_ALL_TEXT &&
        smartComboBoxSelectedValue != SHOW_NONE_TEXT &&
        smartComboBoxSelectedValue != SHOW_CURRENT_USER_TEXT &&
        !IsItemExistInSmartComboBox(smartComboBoxSelectedValue)) {
        smartComboBoxSelectedValue = _isRemote ? SHOW_NONE_TEXT : SHOW_ALL_TEXT;
      }

      SmartComboBoxSelectedValue = GetSmartItem(smartComboBoxSelectedValue);
      ApplyFilter(smartComboBoxSelectedValue);
    }

    /// <summary>
    /// The combo is refilled from the stored filters before anything is selected. OK selects and
    /// applies the chosen code; cancel restores the remembered filter, or the default item when it
    /// can't be found, and reapplies it.
    /// </summary>
    private void projFilterSlModel_ProjFilterSLClosed(Result result, String selectedFilterCode) {
      GetProjectFilterItems(items => {
        RefreshSmartComboBox(items);
        if (result == Result.OK) {
          SmartComboBoxSelectedValue = GetSmartItem(selectedFilterCode);
          SmartComboBoxSelectionChanged(SmartComboBoxSelectedValue.Content, _prevSelectedFilter);
        } else {
          if (!String.IsNullOrEmpty(_prevSelectedFilter)) {
            SmartComboBoxSelectedValue = GetSmartItem(_prevSelectedFilter) ?? GetDefaultSmartItem();

            SmartComboBoxSelectionChanged(_prevSelectedFilter, string.Empty);
          }
        }
      });
    }

    /// <summary>
    /// Any row locked for modification cancels the drag with a warning. Otherwise each row is added
    /// to the payload and, where the feature allows, exported to a transfer file whose path joins
    /// DataFiles.
    /// </summary>
    public override bool SetPayload(List<SmartListRow> selectedRows) {
      var allFiles = new List<String>();
      if (selectedRows != null && selectedRows.Count > 0) {
        _dragContainer = new List<ProjectsDragContainer>(selectedRows.Count);
        foreach (ProjectSLRow row in selectedRows) {
          var profileCode = row.ProfileCode;
          var projCode = row.Name;
          if (Xm8State.Xm8Tables.Estimate.IsLocked(profileCode, projCode, LockTypeEnum.Modify)) {
            DisplayWarningMessage(RS.PROJECT_DRAG_DROP_WARNING);
            return false;
          }

          _dragContainer.Add(new ProjectsDragContainer(projCode, profileCode));
          TransferSingleFile(projCode, profileCode, ref allFiles);
        }
        if (allFiles.Count != 0)
          DataFiles = allFiles;
      }


      Payload = _dragContainer;  
      return true;
    }

    /// <summary>
    /// Needs PROJECT_DRAG_DROP. The state switches to the project's profile and switches back in
    /// finally, even on error. Estimates with an XnID are skipped when RECV_MOB_ASGN_NO_UNZIP is
    /// available. A successful transfer into the temp Xfer folder adds the resulting file name to
    /// allFiles; errors are only logged.
    /// </summary>
    private void TransferSingleFile(string projCode, string profileCode, ref List<String> allFiles) {
      if (!Xm8State.IsAvailable(AvailableEnum.PROJECT_DRAG_DROP)) {
        return;
      }

      var temporaryPath = Path.Combine(Paths.TempPath, "Xfer");
      if (!Directory.Exists(temporaryPath)) {
        Directory.CreateDirectory(temporaryPath);
      }

      var originalProfile = Xm8State.ProfileCode;
      try {
        ProfileUtils.SwitchProfile(profileCode, Xm8State);

        var conflictActions = new ConflictActions();
        var xfrData = new XfrData(Ixrerio.Data.XfrDataType.Project, Xm8State, Xm8State, null, conflictActions, null, null) {
          Action = XfrAction.Send,
          Path = temporaryPath,
          Items = new XfrItems(),
        };
        var xfrItem = new XfrItem(Ixrerio.Data.XfrDataType.Project, profileCode, projCode, null);

        var estimate = new EstData(xfrData.SourceXm8State);
        var estimateRecord = xfrData.SourceObjTbl as IEstimate;
        EstimateRecord estRec;
        if (estimateRecord != null && estimateRecord.Get(profileCode, projCode, out estRec) && estRec != null) {
          if (estRec.XnID.Length != 0 && Xm8State.IsAvailable(AvailableEnum.RECV_MOB_ASGN_NO_UNZIP)) {
            return;
          }
          string reason;
          if (!estimateRecord.SelectDoc(estRec.Profile, estRec.Name, estimate, true, out reason)) {
            return;
          }
          xfrItem.Code = estimate.Info.ProjCode;
          xfrItem.Desc = estRec.Description;
          xfrItem.Doc = estimate;
          xfrData.Items.Add(xfrItem);

          var engine = new XfrEngine(xfrData.SourceXm8State, xfrData.TargetXm8State, conflictActions);
          if (engine.DoTransfer(xfrData) == XfrStatus.Success) {
            var zipFile = xfrItem.GetFilename(xfrData.Path);
            allFiles.Add(zipFile);
          }
        }
      } catch (Exception ex) {
        Log.LogException(ex);
      } finally {
        ProfileUtils.SwitchProfile(originalProfile, Xm8State);
      }
    }

    /// <summary>
    /// With a payload, only scope drag containers are accepted, and only while
    /// DraggingOverBlankArea has marked dropping possible; without a payload, the presence of
    /// external data files decides.
    /// </summary>
    protected override bool IsDropAllowed(object payload) {
      if (payload != null) {
        return (payload is List<ScopeDragContainer>) && IsDroppingPossible;
      }

      return (DataFiles != null);
    }

    /// <summary>
    /// Each dropped scope becomes a new-project import option carrying its code, profile and user;
    /// the ImportScope listener performs the import.
    /// </summary>
    protected override void DoDrop() {
      var actPayload = Payload as List<ScopeDragContainer>;
      if (actPayload != null) {

        var scopeImportOptions = new List<ScopeImportOptions>();
        foreach (var scopeDragContainer in actPayload) {
          var importOptions = new ScopeImportOptions {
            NewProject = true,
            ScopeName = scopeDragContainer.ProjectCode,
            ScopeProfileCode = scopeDragContainer.ProfileCode,
            User = scopeDragContainer.User
          };
          scopeImportOptions.Add(importOptions);
        }
        if (ImportScope != null) {
          ImportScope(this, new ScopeImportEventArgs(scopeImportOptions));
        }
      }
    }

    /// <summary>
    /// Hovering over a row behaves like hovering over blank space, since every drop creates a new
    /// project.
    /// </summary>
    public override void DraggingOverRow(SmartListRow row) {
      DraggingOverBlankArea();
    }

    public override void DraggingOverBlankArea() {
      var txt = RS.CREATE_PROJ_FROM_SCOPE;
      DragActionContent = txt;
      IsDroppingPossible = true;
    }

    /// <summary>
    /// Callback for the profile-cache initialization started in the constructor; it loads the list.
    /// </summary>
    private void ReloadData() {
      GetData(RefreshList);
    }
  }
}
