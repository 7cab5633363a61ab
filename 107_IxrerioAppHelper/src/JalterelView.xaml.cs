using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.RibbonView;

using GalaSoft.MvvmLight.Messaging;

using DialogResult = System.Windows.Forms.DialogResult;
using RS = Ixrerio.Data.Res.RS;

using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Presenter;
using Ixrerio.MP.DataTransfer.ViewModel;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Messages;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.ViewModel;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.MP.Proj.Presenter.DataTransfer;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.MP.Proj.Presenter.UI;
using Ixrerio.MP.Proj.ViewModel.App;
using Ixrerio.MP.ProjMan.Presenter;
using Ixrerio.UI;
using Ixrerio.UI.Contact;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.ProjMan;
using Ixrerio.UI.Proj;
using Ixrerio.UI.Reporting;
using Ixrerio.UI.Setup;

using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Core.UI.XactNet;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.XactNet.Model;
using Core.MP.XactNet.Presenter;
using Core.Data;
using Core.Data.Res;
using Core.Data.XactNet;
using Core.Sys;
using Core.Win32;

namespace Ixrerio.App.Helper {
  /// <summary>
  /// Interaction logic for JalterelView.xaml
  /// </summary>
  public partial class JalterelView : ControlBase, IViewControl<JalterelControlPresenter, JalterelModel> {

    private JalterelControlPresenter _presenter;
    
    public JalterelView() {
      this.InitializeComponent();

      // These registrations are removed in DoCleanUp. The view is the registration token for both
      // messengers.
      PrintServiceMessenger.PrintMessenger.Register<PrintMessage>( this, PrintService );
      PrintServiceMessenger.PrintMessenger.Register<ToExcelMessage>( this, ExcelService );

      Messenger.Default.Register<ControlCenterBusyMessage>( this, OnControlCenterBusyMessageReceived );
    }

    #region SL Support

    /// <summary>
    /// Only Telerik grid data controls are exported; other grid objects in the message are ignored.
    /// </summary>
    private void ExcelService( ToExcelMessage msg ) {
      if ( msg.Grid is GridViewDataControl ) {
        SLGridUtils.SendToExcel( msg.Grid as GridViewDataControl, msg.Unbound, null, null );
      }
    }

    private void OnControlCenterBusyMessageReceived( ControlCenterBusyMessage msg ) {
      // Busy messages may arrive from any thread, so the indicator is updated through the
      // dispatcher. The content text is replaced only when turning busy on, and the last text is
      // kept when turning off.
      Dispatcher.BeginInvoke( new Action( () => {
        this._busyIndicator.IsBusy = msg.IsBusy;
        if ( msg.IsBusy ) {
          this._busyIndicator.BusyContent = msg.DisplayMessage;
        }
      } ) );
    }

    private void PrintService( PrintMessage msg ) {
      // As with export, other grid types are ignored. The preview flag is inverted to give the
      // argument that sends the output without a preview.
      if ( msg.Grid is GridViewDataControl ) {
        var reportHelper = new SLPrinting( ColScaleTypes.Grid, msg.PrintLandscape ) {
          SecondaryView = null,
          GridView = msg.Grid as GridViewDataControl
        };
        reportHelper.SendToPDF( new string[] { msg.Title }, msg.Title, !msg.ShowPreview, false );
      }
    }

    #endregion SL Support

    #region IViewControl<JalterelControlPresenter,JalterelModel> Members

    public void Initialize( JalterelControlPresenter presenter ) {
      DataContext = this._presenter = presenter;

      TabStripControl[] dataTransferButton;

      // The data transfer command button exists only when data transfer is available. Otherwise
      // the Control Center tab gets an empty command set.
      if ( _presenter.IsDataTransferAvailable ) {
        DataTransferButton dtButton = new DataTransferButton { Text = RS.DATA_TRANS_DATA_TRANSFER, Command = this._presenter.DataTransferCommand };
        dtButton.RefreshLists += presenter.OnRefreshLists;
        dataTransferButton = new TabStripControl[] { dtButton };

        // The drop handler can only be attached once the button's UI element exists, so it waits
        // for that event.
        var OnDataTransferUIComponentSetAndNotNull = new System.Action( () => {
          dtButton.UiComponent.AllowDrop = true;
          Telerik.Windows.DragDrop.DragDropManager.AddDropHandler( dtButton.UiComponent, dtButton.OnDrop );
        } );
        dtButton.UIComponentSetAndNotNull += OnDataTransferUIComponentSetAndNotNull;
        // This unhooks the button's events when the view is cleaned up, because the presenter
        // outlives this handler.
        CleanUp += ( ) => {
          dtButton.UIComponentSetAndNotNull -= OnDataTransferUIComponentSetAndNotNull;
          dtButton.RefreshLists -= presenter.OnRefreshLists;
        };
      }
      else {
        dataTransferButton = new TabStripControl[0];
      }

      // The list is kept in a field so SetProjectButtonState can enable or disable its relay
      // commands later. The print button wrapper has no command, so it is skipped there.
      _projCommands = new List<TabStripControl> {
        new TabStripCommandButton {
          Text = RS.RECYCLE_BIN_TITLE,
          Command = this.RecycleBinCommand
        },
        BuildProjectPrintButtonTabControl()
      };

      var priceListCommands = new List<TabStripCommandButton>();
      // Price list requests also depend on data transfer, so this entry is left out when data
      // transfer is unavailable.
      if ( _presenter.IsDataTransferAvailable ) {
        priceListCommands.Add( new TabStripCommandButton {
          Text = RS.REQUEST_PL_AND_PLS,
          Command = _presenter.RequestPlCommand
        } );
      }
      priceListCommands.Add( new TabStripCommandButton {
        Text = RS.FREQ_USED_ITEMS,
        Command = _presenter.FreqUsedItemsCommand
      } );
      if ( presenter.CompareMergeVisible ) {
        priceListCommands.Add( new TabStripCommandButton {
          Text = RS.PL_UI_COMPARE_MERGE,
          Command = _presenter.PlCompareMerge
        } );
      }

      var mainTabs = new List<TabStripMainTab> {
        new TabStripMainTab {
          Text = ( _presenter.IsXactContentsOnline ? RS.XACTCONTENTS : RS.JALTEREL ), IsBackstage = true
        },
        new TabStripMainTab {
          Text = RS.CONTROL_CENTER, Selected = true, Pages = new TabStripPageButton[] {
            new TabStripPageButton { Text = RS.DASHBOARD, State = TabStripButtonState.Selected, InitType = TabStripInitType.LazyDataContext, LazyInit = OnDashboardLoad },
            new TabStripPageButton { Text = RS.PREFERENCES, InitType = TabStripInitType.LazyDataContext, LazyInit = OnPreferencesLoad, Leave = OnLeavePreferences, Refresh = OnPreferencesRefresh },
            new TabStripPageButton { Text = RS.DOCUMENT_MODULES, InitType = TabStripInitType.LazyDataContext, LazyInit = OnDocumentModulesLoad },
            new TabStripPageButton { Text = RS.CONTACT_MANAGER, PageType = typeof( ContactManagerPagedSl ), InitType = TabStripInitType.LazyDataContext, LazyInit = OnContactManagerLoad}
          },
          CommandControls = dataTransferButton,
          Leave = OnLeavePreferences
        },
        new TabStripMainTab {
          Text = RS.PROJECTS, 
          Pages = new TabStripPageButton[]{
            new TabStripPageButton { Text = RS.DATA_TRANS_LOCAL, State = TabStripButtonState.Selected, InitType = TabStripInitType.LazyInitialize, LazyInit = OnProjectsLoad },
            new TabStripPageButton { Text = RS.IXRERIO_CLOUD, InitType = TabStripInitType.LazyDataContext, LazyInit = OnOnlineProjectsLoad, Refresh = OnRefreshOnline, HidesCommandControls = true }
          },
          CommandControls = _projCommands.ToArray()
        },
        new TabStripMainTab {
          Text = RS.PRICE_LIST, InitType = TabStripInitType.LazyDataContext, LazyInit = OnPriceListLoad,
          CommandControls = priceListCommands.ToArray()
        }
      };

      if ( _presenter.IsProjectManagementVisible ) {
        mainTabs.Add( new TabStripMainTab() {
          Text = RS.PROJECT_MANAGEMENT,
          Pages = new TabStripPageButton[] {
            new TabStripPageButton { Text = RS.PROJ_MAN_SCHEDULES, InitType = TabStripInitType.LazyInitialize, LazyInit = this.OnSchedulesLoad, Refresh = OnScheduleRefresh },
            new TabStripPageButton { Text = RS.PROJ_MAN_CHARTS, InitType = TabStripInitType.LazyInitialize, Refresh = this.OnResourceChartsRefresh, LazyInit = this.OnChartsLoad },
            new TabStripPageButton { Text = RS.PROJ_MAN_TEMPLATES, InitType = TabStripInitType.LazyInitialize, LazyInit = this.OnTemplatesLoad },
            new TabStripPageButton { Text = RS.PROJ_MAN_SETUP, InitType = TabStripInitType.LazyInitialize, LazyInit = this.OnPMSetupLoad, Leave = LeaveSetup , Refresh = SetupRefresh },
            new TabStripPageButton { Text = RS.PROJ_MAN_RESOURCES, InitType = TabStripInitType.LazyInitialize, LazyInit = this.OnResourcesLoad, Refresh = OnResourceRefresh }
          }
        } );
      }

      this._tabs.Initialize( this._panel, mainTabs.ToArray(), new TabStripLink[] { new TabStripLink { Text = RS.GENERIC_HELP_BUTTON, Command = new RelayCommand(_presenter.ShowHelp) } }, _presenter.ControlCenterBackstagePresenter.GetBackstage, GetDefaultQuickAccess );

      // Index 0 is the backstage tab built first in mainTabs, so index 1 selects the Control
      // Center tab. Reordering or inserting tabs ahead of it changes what opens first.
      this._tabs.SelectedIndex = 1;
      this._statusBarGrid.Background = TabStripResources.Current.TabBackgroundBrush;

      InitializePresenterEvents();
    }

    /// <summary>
    /// The Cloud page revalidates the XID and instance each time it is refreshed. Other senders or
    /// data contexts are ignored.
    /// </summary>
    private void OnRefreshOnline(object sender, EventArgs e) {
      var control = sender as ProjectOnlineCenterView;
      if (control != null) {
        var vm = control.DataContext as ProjectOnlineCenterViewModel;
        if (vm != null) {
          vm.ValidateXidAndInstance();
        }
      }
    }

    /// <summary>
    /// Only command buttons backed by a RelayCommandBase are affected; other controls are ignored.
    /// </summary>
    private void SetProjectButtonState( bool visible ) {
      foreach ( TabStripControl control in _projCommands ) {
        TabStripCommandButton button = control as TabStripCommandButton;
        if ( button != null ) {
          RelayCommandBase relay = button.Command as RelayCommandBase;
          if ( relay != null ) {
            relay.IsEnabled = visible;
          }
        }
      }
    }

    public void CloseOpenTab() {
      _tabs.CloseOpenTab();
    }

    private static void GetDefaultQuickAccess( Panel tb ) {
    }


    private void InitializePresenterEvents() {
      _presenter.AddProfileEvent += OpenDialog<AddProfileDlgModel, AddProfileDlgView, AddProfileDlgPresenter>;
      _presenter.CleanUpEvent += DoCleanUp;
      _presenter.SchedulerEvent += OnSchedule;
      _presenter.ServerSchedulerEvent += OnServerSchedule;

      _presenter.ShowReportEditorEvent += ShowReportEditor;
      _presenter.ReturnLicenseEvent += OnReturnLicense;
      _presenter.AddLicenseEvent += OnAddLicense;
      _presenter.ManageUserLicenseEvent += OpenDialog<UserLicensesDialogModel, UserLicensesDialogView, UserLicensesDialogPresenter>;
      _presenter.AdminLoginEvent += OpenDialog<AdminLoginDialogModel, AdminLoginDialogView, AdminLoginDialogPresenter>;
      _presenter.ShowDebuggingFormEvent += ShowDebuggingForm;
      _presenter.ShowOfficeTemplateEvent += OpenDialog<OfficeTemplateToolboxModel, OfficeTemplateToolboxView, OfficeTemplateToolboxPresenter>;
      _presenter.ShowActivityCalendarEvent += OpenDialog<ActivityCalendarDialogModel, ActivityCalendarDialogView, ActivityCalendarDialogPresenter>;
      _presenter.ShowActivityDaycardEvent += OpenDialog<EvvezoDayCardModel, EvvezoDayCardView, EvvezoDayCardPresenter>;
      _presenter.ShowEBRCBEvent += OpenDialog<EBRCBSettingsModel, EBRCBSettingsView, EBRCBSettingsPresenter>;


      _presenter.YesNoQuestion += AskYesNoQuestion;
      _presenter.YesNoQuestionWithShowAgainText += ShowYesNoWithShowAgain;
      _presenter.ShowErrorEvent += ShowError;
      _presenter.Warning += SendWarning;

      _presenter.RunModifyLITagsEvent += OpenDialog<TagSmartListModel, TagListView, TagSmartListPresenter>;
      _presenter.ShowSignatureCapture += OpenDialog<SignatureCaptureDialogModel, SignatureCaptureDialogView, SignatureCaptureDialogPresenter>;
      _presenter.LaunchTemplateGalleryEvent += LaunchTemplateGallery;
      _presenter.ShowAboutDialogEvent += OpenDialog<AboutModel, AboutDialog, AboutPresenter>;
      _presenter.ShowInfoWithNoParentEvent += ShowInfoWithNoParent;

      _presenter.PriceListsDeleted += OnPriceListsDeleted;

      _presenter.LaunchPasswordDialog = ShowPasswordDialog;
    }

    private ICommand MergeProjectsCommand {
      get { return this._presenter.ProjectCenterPresenter.MergeProjectsCommand; }
    }

    /// <summary>
    /// Off the UI thread, the call is re-entered on the dispatcher with the synchronous Invoke. The
    /// dialog is shown modeless, and onComplete receives its result when it closes.
    /// </summary>
    private void ShowPasswordDialog( Action<bool, string> onComplete ) {
      if ( this.Dispatcher.CheckAccess() ) {
        PasswordDialogView passwordDialog = new PasswordDialogView {
          OnClose = onComplete
        };
        passwordDialog.SetOwnerControl( this );
        passwordDialog.Show();
      }
      else {
        Action act = () => this.ShowPasswordDialog( onComplete );
        this.Dispatcher.Invoke( act );
      }
    }

    private ICommand RecycleBinCommand {
      get { return this._presenter.ProjectCenterPresenter.RecycleBinCommand; }
    }

    private ICommand DataTransferCommand {
      get { return this._presenter.ProjectCenterPresenter.DataTransferCommand; }
    }
    public event Action CleanUp;

    #endregion

    /// <summary>
    /// Every subscription here must match one made in InitializePresenterEvents or
    /// BuildProjectPrintButtonTabControl. A handler left attached keeps the view alive and reacts
    /// to presenter events after cleanup.
    /// </summary>
    private void DoCleanUp() {
      _presenter.AddProfileEvent -= OpenDialog<AddProfileDlgModel, AddProfileDlgView, AddProfileDlgPresenter>;
      _presenter.SchedulerEvent -= OnSchedule;
      _presenter.ServerSchedulerEvent -= OnServerSchedule;
      _presenter.ShowReportEditorEvent -= ShowReportEditor;
      if ( _projPrintBtn != null ) {
        _projPrintBtn.Print -= OnProjectTabPrint;
      }
      _presenter.ReturnLicenseEvent -= OnReturnLicense;
      _presenter.AddLicenseEvent -= OnAddLicense;
      _presenter.ShowActivityDaycardEvent -= OpenDialog<EvvezoDayCardModel, EvvezoDayCardView, EvvezoDayCardPresenter>;
      _presenter.ManageUserLicenseEvent -= OpenDialog<UserLicensesDialogModel, UserLicensesDialogView, UserLicensesDialogPresenter>;
      _presenter.AdminLoginEvent -= OpenDialog<AdminLoginDialogModel, AdminLoginDialogView, AdminLoginDialogPresenter>;
      _presenter.ShowDebuggingFormEvent -= ShowDebuggingForm;
      // This removes a recycle-bin handler on the project center presenter.
      _presenter.ProjectCenterPresenter.ShowRecycleBinEvent -= OpenDialog<RecycleBinSLModel, RecycleBinSLView, RecycleBinSLPresenter>;
      _presenter.ShowOfficeTemplateEvent -= OpenDialog<OfficeTemplateToolboxModel, OfficeTemplateToolboxView, OfficeTemplateToolboxPresenter>;
      _presenter.ShowActivityCalendarEvent -= OpenDialog<ActivityCalendarDialogModel, ActivityCalendarDialogView, ActivityCalendarDialogPresenter>;
      _presenter.ShowSignatureCapture -= OpenDialog<SignatureCaptureDialogModel, SignatureCaptureDialogView, SignatureCaptureDialogPresenter>;
      _presenter.ShowEBRCBEvent -= OpenDialog<EBRCBSettingsModel, EBRCBSettingsView, EBRCBSettingsPresenter>;
      _presenter.CleanUpEvent -= DoCleanUp;

      _presenter.YesNoQuestion -= AskYesNoQuestion;
      _presenter.YesNoQuestionWithShowAgainText -= ShowYesNoWithShowAgain;
      _presenter.ShowErrorEvent -= ShowError;
      _presenter.Warning -= SendWarning;

      _presenter.RunModifyLITagsEvent -= OpenDialog<TagSmartListModel, TagListView, TagSmartListPresenter>;
      _presenter.LaunchTemplateGalleryEvent -= LaunchTemplateGallery;
      _presenter.ShowAboutDialogEvent -= OpenDialog<AboutModel, AboutDialog, AboutPresenter>;
      _presenter.ShowInfoWithNoParentEvent -= ShowInfoWithNoParent;

      _presenter.PriceListsDeleted -= OnPriceListsDeleted;

      // The handlers added during Initialize run once and are then dropped, so a second cleanup
      // does not run them again.
      if ( this.CleanUp != null ) {
        this.CleanUp();
        this.CleanUp = null;
      }

      // These match the registrations in the constructor. Without them the messengers keep a
      // reference to this view after cleanup.
      PrintServiceMessenger.PrintMessenger.Unregister<PrintMessage>( this, PrintService );
      PrintServiceMessenger.PrintMessenger.Unregister<ToExcelMessage>( this, ExcelService );
      Messenger.Default.Unregister<ControlCenterBusyMessage>( this, OnControlCenterBusyMessageReceived );
    }

    #region Methods to create/load Tab Pages, and call methods to execute Presenters associated with the Tab Pages

    /// <summary>
    /// This is what will get loaded when the user clicks "Price Lists" tab
    /// </summary>
    private Control OnPriceListLoad( TabStrip sender ) {
      // The page is returned empty right away. The view model is attached only when the
      // asynchronous initialization calls back.
      Control pageControl = new PriceListPagedSlView();
      _presenter.InitializePriceListViewModelAsync(
        delegate ( object o, EventArgs e ) {
          sender.LazyInitPage( pageControl, _presenter.PriceListPagedSlViewModel );
        } );
      return pageControl;
    }

    public event EventHandler<PriceListsDeletedEventArgs> PriceListsDeleted;

    /// <summary>
    /// Presenter notifications are re-raised with this view as the sender.
    /// </summary>
    private void OnPriceListsDeleted( object sender, PriceListsDeletedEventArgs e ) {
      if ( this.PriceListsDeleted != null ) {
        this.PriceListsDeleted.Invoke( this, e );
      }
    }

    private Control OnDashboardLoad( TabStrip sender ) {
      Control dash = new DashboardView();
      sender.LazyInitPage( dash, _presenter.ControlCenterPresenter.DashboardPresenter );


      return dash;
    }

    private Control OnPreferencesLoad( TabStrip sender ) {
      Control pref = new PreferencesView();
      sender.LazyInitPage( pref, _presenter.ControlCenterPresenter.PreferencesPresenter );
      // This marks Preferences as the current section so that leaving it triggers a save.
      // OnLeavePreferences resets it to None.
      _presenter.ControlCenterPresenter.CurrentSection = ControlCenterPresenter.ControlCenterSection.Preferences;
      return pref;
    }

    private Control OnDocumentModulesLoad( TabStrip sender ) {
      Control pageControl = new DocumentModulesView();
      // As with price lists, the data context arrives asynchronously and is bound when the
      // callback runs.
      _presenter.ControlCenterPresenter.GetDocumentModulesDataContextAsync(
        delegate ( DocumentModulesControlPresenter docModulesDataContext ) {
          sender.LazyInitPage( pageControl, docModulesDataContext );
        } );
      return pageControl;
    }

    private Control OnContactManagerLoad( TabStrip sender ) {
      // NOTE: pagetype is defined in the main tabstrip implementation above.
      Control conMan = new ContactManagerPagedSl();
      sender.LazyInitPage( conMan, _presenter.ControlCenterPresenter.ContactManagerPagedViewModel );
      return conMan;
    }

    private Control OnProjectsLoad( TabStrip sender ) {
      Control pnlControl = new ProjectCenterView();
      sender.LazyInitPage( pnlControl, _presenter.ProjectCenterPresenter );
      return pnlControl;
    }

    private Control OnOnlineProjectsLoad( TabStrip sender ) {
      Control pnlControl = new ProjectOnlineCenterView();
      sender.LazyInitPage( pnlControl, _presenter.ProjectOnlineViewModel );
      return pnlControl;
    }

    private void ShowEstSaveAsDialog( SaveAsPresenter saveAsPresenter ) {
      var view = new SaveAsView();
      view.SetOwnerControl( this );
      view.Initialize( saveAsPresenter );
      view.ShowDialog();
    }

    private Control OnSchedulesLoad( TabStrip sender ) {
      Control pageControl = new SchedulesView();
      sender.LazyInitPage( pageControl, _presenter.ProjManControlCenterPresenter.SchedulesPresenter );
      return pageControl;
    }

    private Control OnChartsLoad( TabStrip sender ) {
      Control pageControl = new GanttChartSummaryView();
      sender.LazyInitPage( pageControl, _presenter.ProjManControlCenterPresenter.ChartsPresenter );
      return pageControl;
    }

    private Control OnTemplatesLoad( TabStrip sender ) {
      Control pageControl = new TemplatesView();
      sender.LazyInitPage( pageControl, _presenter.ProjManControlCenterPresenter.TemplatesPresenter );
      return pageControl;
    }

    private Control OnPMSetupLoad( TabStrip sender ) {
      Control pageControl = new SetupView();
      sender.LazyInitPage( pageControl, _presenter.ProjManControlCenterPresenter.SetupPresenter );
      return pageControl;
    }

    private Control OnResourcesLoad( TabStrip sender ) {
      Control pageControl = new ResourcesSmartListView();
      this._tabs.LazyInitPage( pageControl, _presenter.ProjManControlCenterPresenter.ResourcePresenter );
      return pageControl;
    }

    /// <summary>
    /// This is used both for the Preferences page and for the whole Control Center tab, so
    /// switching main tabs also saves preferences. The section is cleared right after the save
    /// starts, without waiting for it to finish.
    /// </summary>
    private void OnLeavePreferences( object sender, EventArgs arg ) {
      _presenter.ControlCenterPresenter.LeaveAndSavePreferencesIfInitializedAsync( null );
      _presenter.ControlCenterPresenter.CurrentSection = ControlCenterPresenter.ControlCenterSection.None;
    }

    #endregion Methods to create/load Tab Pages, and call methods to execute Presenters associated with the Tab Pages

    #region Methods to call static classes dealing with launching quick tools, work station

    private static void LaunchTemplateGallery( IXm8State xm8State ) {
      TemplateGallery.Launch( xm8State );
    }

    /// <summary>
    /// A dialog closed with OK requests an application restart.
    /// </summary>
    private void ShowDebuggingForm( IXm8State xm8State ) {
#if false // Xm8DebuggingForm is in no part.
      using ( Xm8DebuggingForm debuggingForm = new Xm8DebuggingForm() ) {
        debuggingForm.Initialize( xm8State );
        if ( debuggingForm.ShowDialog() == DialogResult.OK ) {
          _presenter.RestartJalterel();
        }
      }
#endif
    }

    /// <summary>
    /// Any failure while opening or running the designer shows the error and returns before usage
    /// is counted. Only a completed session increments the counter.
    /// </summary>
    private void ShowReportEditor( IXm8State xm8State ) {
      try {

        using ( FrmMain frmMain = new FrmMain() ) {
          XfrDelegates xfrDelegates = new XfrDelegates();
          frmMain.Initalize( xm8State, xfrDelegates );
          // Profiles are loaded only when state is supplied. The standard definition loads either
          // way.
          if ( xm8State != null ) {
            frmMain.LoadInstalledProfiles( xm8State.ProfileCode );
          }
          frmMain.LoadDefinition( DefinitionTypeEnum.Standard, true );
          frmMain.ShowDialog();
        }
      }
      catch ( Exception ) {
        MessageBoxNew.SeriousError( this, Core.Data.Res.RS.XACTUTIL_NO_REPORT_DESIGNER, null );
        return;
      }
      UsageCounts.Current.IncrementUsage( UsageCounts.Xm8Features.ReportEditor );
    }

    private static void OnServerSchedule() {
      // An already running server scheduler is brought forward instead of starting a second one.
      // Launch failures are swallowed, so nothing is shown when the launch fails.
      IntPtr handleWindow = User32.FindWindow( null, RS.SCHED_SERVER );
      if ( handleWindow != IntPtr.Zero ) {
        User32.ShowWindow( handleWindow, 9 /*SW_RESTORE*/);
        User32.SetForegroundWindow( handleWindow );
      }
      else {
        try {
#if false // XWApplications (121) holds no LaunchServerScheduler and no part names the server scheduler's program; nothing is launched.
          XWApplications.LaunchServerScheduler( string.Empty );
#endif
        }
        catch {
        }
      }
    }

    /// <summary>
    /// The timer window title is localized, so every specific culture's title is tried. The first
    /// window found is restored, focused and sent the message, and no new timer is launched. A new
    /// timer starts only when no culture's title matches.
    /// </summary>
    private static void OnSchedule( string userCode ) {
      foreach ( CultureItem ci in SysLang.SpecificCultures.Values ) {
        string title = Core.Data.Res.RC.GetCultureStr( "XC_TIMERFORM_NOTIFY_ICON_TEXT", ci.SpecificCulture );
        IntPtr handleWindow = User32.FindWindow( null, title );
        if ( handleWindow != IntPtr.Zero ) {
          User32.ShowWindow( handleWindow, 9 /*SW_RESTORE*/);
          User32.SetForegroundWindow( handleWindow );
          User32.SendMessage( handleWindow, 11025, new IntPtr( 1 ), IntPtr.Zero );
          return;
        }
      }
      LaunchTimer(userCode);
    }

    /// <summary>
    /// Any exception from starting the timer is swallowed, so a failed launch leaves the screen
    /// unchanged.
    /// </summary>
    private static void LaunchTimer(string userCode) {
      try {
        XWApplications.LaunchTimer(userCode, string.Empty);
      }
      catch ( Exception ) {
      }
    }

    #endregion Methods to call static classes dealing with launching quick tools, work station

    #region Methods to use Xactnet to check/reserve/add/return licenses

    /// <summary>
    /// The license count runs first. The shutdown check runs only after the GetInst instance is
    /// disposed, and the license check is skipped once a shutdown has started.
    /// </summary>
    private void OnReturnLicense(IXm8State xm8State) {
      using ( GetInst getInst = new GetInst( xm8State ) ) {
        getInst.RunGetInst( null, InstallFlags.Count | InstallFlags.NoTwinSpecCount, null, null,
          ControlCenterSingleton.Instance.XnetConnectResults.ConnectionResults );
      }
      if ( CheckForShutdown() ) {
        return;
      }

      UserStillHasLicense(xm8State);
    }

    /// <summary>
    /// This mirrors OnReturnLicense but passes the Quick and NoSms flags instead of the counting
    /// flags.
    /// </summary>
    private void OnAddLicense(IXm8State xm8State) {
      using ( GetInst getInst = new GetInst( xm8State ) ) {
        getInst.RunGetInst( null, InstallFlags.Quick | InstallFlags.NoSms, null, null,
          ControlCenterSingleton.Instance.XnetConnectResults.ConnectionResults );
      }
      if ( CheckForShutdown() ) {
        return;
      }

      UserStillHasLicense(xm8State);
    }




    /// <summary>
    /// The checks run from cheapest to most involved, and the first one that reports a shutdown
    /// wins. Callers must stop all further license work when this returns true.
    /// </summary>
    private bool CheckForShutdown() {
      ControlCenterSingleton singleton = ControlCenterSingleton.Instance;
      if ( singleton.ShuttingDown ) {
        return true;
      }

      // The connection results from the last Xactnet call may carry a shutdown request, so this is
      // checked before the small-update prompt is offered.
      if ( Xact.CheckForShutdown( singleton.XnetConnectResults ) ) {
        return true;
      }

      SmartObjectResults soResults = singleton.XfrDelegates.SOResults;
      if ( InvokeShuttingDownForSmallUpdates( soResults ) ) {
        return true;
      }
      // eliminate displaying the message a second time
      if ( soResults != null &&
          soResults.ConnectionResults.ShutdownInfo.MessageShown ) {

        // Clearing both the message and the flag means a later check sees a clean ShutdownInfo.
        soResults.ConnectionResults.ShutdownInfo.Message = null;
        soResults.ConnectionResults.ShutdownInfo.MessageShown = false;
      }
      return false;
    }

    private bool InvokeShuttingDownForSmallUpdates( SmartObjectResults soResults ) {
      bool result = false;

      // The result comes from the delegate that runs ShuttingDownForSmallUpdates. The first
      // delegate does nothing; only the second does the work.
      BeginInvokeIfNeeded(
        delegate( object o, EventArgs e ) {
          return;
        },
        this,
        delegate() {
          result = ShuttingDownForSmallUpdates( soResults );
          return;
        } );

      return result;
    }

    private bool ShuttingDownForSmallUpdates( SmartObjectResults soResults ) {
      Xact.AskAboutSmallUpdates( soResults );
      // ShuttingDown is checked only after the user has been asked. ShutdownInfo is marked before
      // ShutDown(false) so later checks also report a shutdown.
      if ( soResults != null && soResults.ShuttingDown && soResults.ConnectionResults != null ) {
        soResults.ConnectionResults.ShutdownInfo.ShuttingDown = true;
        JalterelMessage.Instance().ShutDown( false );
        return true;
      }
      return false;
    }

    private void UserStillHasLicense(IXm8State xm8State)
    {
      string message;
      bool foundLicense;
      // The second argument is true only when not running as a workstation. If no license is
      // found, the user is told and the application shuts down.
      bool success = LoginController.UserHasLicense(xm8State, !ApplicationData.IsWorkStation,
                                                    out foundLicense, out message);
      if (!success) {
        MessageBoxNew.InfoNoParent(Core.Data.Res.RS.USER_DOESNT_HAVE_LICENSE(xm8State.UserCode));
        JalterelMessage.Instance().ShutDown(false);
      }
    }

    #endregion

    #region Helpers to refresh particular control center tab contents, if needed

    private void OnScheduleRefresh( object sender, EventArgs args ) {
      _presenter.ProjManControlCenterPresenter.SchedulesPresenter.RefreshData( false );
    }

    private void OnResourceChartsRefresh( object sender, EventArgs args ) {
      _presenter.ProjManControlCenterPresenter.ChartsPresenter.RefreshData();
    }

    private void OnResourceRefresh( object sender, EventArgs args ) {
      _presenter.ProjManControlCenterPresenter.ResourcePresenter.Refresh();
    }

    private void SetupRefresh( object sender, EventArgs eventArgs ) {
      _presenter.ProjManControlCenterPresenter.SetupPresenter.RefreshData();
    }

    private void OnPreferencesRefresh( object sender, EventArgs args ) {
      _presenter.ControlCenterPresenter.CurrentSection = ControlCenterPresenter.ControlCenterSection.Preferences;
      _presenter.ControlCenterPresenter.PreferencesPresenter.RefreshPage();
    }

    private void LeaveSetup( object sender, EventArgs eventArgs ) {
      // The completion callback ignores the save result.
      _presenter.ProjManControlCenterPresenter.SetupPresenter.SaveData( b => { } );
    }

    #endregion Helpers to refresh particular control center tab contents, if needed

    #region Project Tab Printing by Project and SmartList

    private ProjectMenuPrintButton _projPrintBtn = null;
    private List<TabStripControl> _projCommands;

    /// <summary>
    /// The button is kept in a field so DoCleanUp can unhook its Print event.
    /// </summary>
    private TabStripControl BuildProjectPrintButtonTabControl() {
      _projPrintBtn = new ProjectMenuPrintButton() { Height = 20 };
      _projPrintBtn.Print += this.OnProjectTabPrint;
      return new TabStripControl {
        UiComponent = _projPrintBtn
      };
    }

    /// <summary>
    /// An option with no case leaves cmd null and does nothing. The command also runs only if it
    /// can execute now.
    /// </summary>
    private void OnProjectTabPrint( ProjectTabPrintOption printOption ) {
      ICommand cmd = null;
      ProjectSmartListViewModel vm = _presenter.ProjectCenterPresenter.ProjectSmartListViewModel;
      switch ( printOption ) {
        case ProjectTabPrintOption.BlankWorkOrder:
          cmd = vm.PrintBlankWorkOrderCommand;
          break;
        case ProjectTabPrintOption.SmartListPreview:
          cmd = vm.PrintPreviewListCommand;
          break;
        case ProjectTabPrintOption.Project:
          cmd = vm.PrintProjectCommand;
          break;
        case ProjectTabPrintOption.SmartList:
          cmd = vm.PrintListCommand;
          break;
      }

      if ( cmd != null && cmd.CanExecute( null ) ) {
        cmd.Execute( null );
      }
    }
    #endregion Project Tab Printing by Project and SmartList

  }
}
