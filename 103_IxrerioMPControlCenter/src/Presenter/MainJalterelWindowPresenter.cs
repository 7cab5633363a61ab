/*
 * Presents the main window and decides when it may close. The close paths ask the estimate manager
 * to close through CloseChildren, and PerformClose then stores the UI document. _forceShutDown
 * lets a shutdown that has already closed the children skip asking again, and PerformClose resets
 * it after one use. Once the model's database exists, a one-shot init timer runs any pending
 * command read from the registry; its query-style text opens a new project, opens a named project,
 * or refreshes. The constructor subscribes to process-wide message singletons, and DialogClosed
 * removes those subscriptions.
 */
using System;
using System.Threading.Tasks;
using Core.Analytics.Windows;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Shared;
using Shared.IoC;
using Shared.Networking;
using Shared.Notifications;
using Shared.SyncQueue.Interfaces;
using TinyMessenger;
using Jalterel.Core.Project;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Global.Model;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Windows;
using Ixrerio.MP.Low;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using ControlCenterSingleton = Ixrerio.Busi.DataTransfer.ControlCenterSingleton;

namespace Ixrerio.MP.ControlCenter.Presenter
{
  public class MainJalterelWindowPresenter : Core.Sys.Windows.PresenterDialog<MainJalterelWindowModel>
  {
    public VoidDelegate CheckConfig;
    private bool _forceShutDown;
    private bool _saveCurrentUiOnClosing;
    public Action SaveWindowInfo { get; set; }
    /// <summary>
    /// Polls until the model's AppDatabase is set; InitTimerTicked then detaches and stops it, so
    /// its work happens once.
    /// </summary>
    private readonly System.Windows.Threading.DispatcherTimer _initTimer;
    /// <summary>
    /// Counts consecutive failures of the registry command. It is reset on success, and also when
    /// the fourth failure is rethrown.
    /// </summary>
    private int _extComCrashCount;
    /// <summary>
    /// Retries a failed registry command after its interval; it stops itself on each tick, so each
    /// failure schedules exactly one retry.
    /// </summary>
    private readonly System.Windows.Threading.DispatcherTimer _extComCrashTimer;

    public XfrDelegates XfrDelegates { get; private set; }

    public MainJalterelWindowPresenter(MainJalterelWindowModel model, XfrDelegates xfrDelegates) : base(model)
    {
      // Enabled at once, so ticks begin as soon as the dispatcher runs. The interval is 1000 ticks
      // of 100 ns, so it re-checks almost continuously until InitTimerTicked stops it.
      _initTimer = new System.Windows.Threading.DispatcherTimer();
      _initTimer.IsEnabled = true;
      _initTimer.Interval = new TimeSpan(1000);
      _initTimer.Tick += InitTimerTicked;

      // Created stopped; TryRunExternal starts it only after a caught failure.
      _extComCrashTimer = new System.Windows.Threading.DispatcherTimer();
      _extComCrashTimer.Interval = new TimeSpan(3000);
      _extComCrashTimer.Tick += ExtComCrashTimerTicked;

      // Stays true unless RestartJalterel is asked not to save. In that case SaveUiDoc skips
      // marking the document initialized and skips running SaveWindowInfo.
      _saveCurrentUiOnClosing = true;

      XfrDelegates = xfrDelegates;
      // These handlers sit on process-wide singletons and would keep this presenter reachable, so
      // DialogClosed removes each of them.
      JalterelMessage.Instance().ShutDownEvent += ShutDown;
      
      PatcherMessage.Instance.PrepareToShutdownForPatchEvent += PrepareToShutdownForPatch;
      PatcherMessage.Instance.ShutdownForPatchEvent += ShutDownForPatch;
      PatcherMessage.Instance.ShowMessageBox += (message) => { ShowMessageBox(MessageType.Info, message); };
      PatcherMessage.Instance.MainWindowDispatcher = System.Windows.Application.Current.Dispatcher;

      // The dashboard reads and writes the last-used profile code through these static hooks. They
      // point into this window's UiDoc until CleanUpMemory clears them.
      DashboardPresenter.GetDefaultProfile = GetDefaultProfile;
      DashboardPresenter.SetDefaultProfile = SetDefaultProfile;
    }

    public override void Initialized()
    {
    }

    public override void CleanUpMemory()
    {
      base.CleanUpMemory();

      // Going through the property creates a history presenter if none exists yet, so this
      // unsubscription always has an instance to act on.
      NotificationsHistoryPresenter.OnShowHistory -= UpdateUIFocusStops;
      
      DashboardPresenter.GetDefaultProfile = null;
      DashboardPresenter.SetDefaultProfile = null;
    }

    public override void DialogClosed()
    {
      // The current search processor, if any, is disposed along with the window.
      IDisposable search = SearchProcessor.Current;
      if (search != null)
        search.Dispose();
      _extComCrashTimer.Tick -= ExtComCrashTimerTicked;
      JalterelMessage.Instance().ShutDownEvent -= ShutDown;

      PatcherMessage.Instance.PrepareToShutdownForPatchEvent -= PrepareToShutdownForPatch;
      PatcherMessage.Instance.ShutdownForPatchEvent -= ShutDownForPatch;
      PatcherMessage.Instance.ShowMessageBox = null;
      PatcherMessage.Instance.MainWindowDispatcher = null;

      // The menu exists only if the ControlCenterMenu property was read; its restart handler is
      // detached before disposal.
      if (_ccMenu != null)
      {
        _ccMenu.RestartJalterelEvent -= RestartJalterel;
        _ccMenu.Dispose();
      }
      SaveWindowInfo = null;
      base.DialogClosed();
    }

    public override bool OnClosing()
    {
      // Delayed statistics are sent on a background task, whatever the outcome of the close below.
      Task.Factory.StartNew(DesktopAnalytics.SendDelayedStats);
      // While any sync counted by SyncInProgress runs, the close is refused and the user is asked
      // to wait.
      if (SyncInProgress())
      {
        ShowMessageBox(MessageType.Info, Ixrerio.Data.Res.RS.PLEASE_ALLOW_JALTEREL_TO_FINISH);
        return false;
      }
      // When PerformClose refuses, the base class is not consulted.
      return PerformClose(false) && base.OnClosing();
    }

    // We need to use a setter on the public property to support using OnChange as we're currently
    // using event handlers rather than a direct call through the public property.
    public NotificationsHistoryPresenter NotificationsHistoryPresenter
    {
      get
      {
        // Assigning through the setter rather than the field gives a lazily built instance the
        // OnShowHistory subscription and the change notice as well.
        return _notificationsHistoryPresenter ?? (NotificationsHistoryPresenter = new NotificationsHistoryPresenter(
          new NotificationModel(Xm8State, new NotificationQueueHandler(), IoCContainer.Instance.Resolve<ITinyMessengerHub>())
          {
          }));
      }
      set
      {
        _notificationsHistoryPresenter = value; 
        _notificationsHistoryPresenter.OnShowHistory += UpdateUIFocusStops;
        OnChange(() => NotificationsHistoryPresenter);
      }
    }

    private NotificationsHistoryPresenter _notificationsHistoryPresenter;

    public ControlCenterMenu ControlCenterMenu
    {
      get
      {
        // Built on first read and bound to the shared history presenter; DialogClosed disposes it.
        if (_ccMenu == null)
        {
          _ccMenu = new ControlCenterMenu(Xm8State, UiDoc, null, 0, NotificationsHistoryPresenter);
          _ccMenu.RestartJalterelEvent += RestartJalterel;
        }
        return _ccMenu;
      }
    }

    /// <summary>
    /// True while the history panel is open. UpdateUIFocusStops re-announces it each time the panel
    /// raises OnShowHistory.
    /// </summary>
    public bool KeepFocusOnOverlayedView => !NotificationsHistoryPresenter.IsCollapsed;

    public Ixrerio.Interface.ITables.IAppDatabase AppDatabase => _model.AppDatabase;
    public JalterelUIDoc UiDoc => _model.UiDoc;
    public IXm8State Xm8State => _model.Xm8State;
    public string Title => _model.Title;

    public Core.Sys.WindowInfo WindowInfo
    {
      get { return _model.UiDoc.WinInfo; }
      set { _model.UiDoc.WinInfo = value; }
    }

    public bool PerformBackgroundSync => _model.PerformBackgroundSync;

    private void SaveUiDoc()
    {
      // RestartJalterel can clear this flag so the window info is not saved; the UI document
      // itself is stored either way.
      if (_saveCurrentUiOnClosing)
      {
        UiDoc.Initialized = true;
        SysAction.RunAction(SaveWindowInfo);
      }
      // Stores the document under the current user code with the JalterelUIDoc type, adding or
      // replacing the entry.
      Xm8State.CoreTables.UserData.AddOrUpdate(null, Xm8State.UserCode, Core.Interface.ITables.UserDataType.JalterelUIDoc, UiDoc);
    }
    
    private bool CloseChildren(bool forceClose, bool forceSave)
    {
      // Only the estimate manager is asked, and with none open the children count as closed.
      // Close(forceClose) returning false vetoes the close.
      if (ControlCenterSingleton.Instance.EstimateManager != null &&
        !ControlCenterSingleton.Instance.EstimateManager.Close(forceClose))
      {
        return false;
      }

      return true;
    }

    private ControlCenterMenu _ccMenu;

    private void UpdateUIFocusStops()
    {
      OnChange(() => KeepFocusOnOverlayedView);
    }
    
    public static bool SyncInProgress()
    {
      // Because && binds tighter than ||, the preferred-connection check qualifies only the
      // profile sync. A table or cloud-list sync counts as in progress regardless of connection.
      return 
        SyncButtonPresenter.Instance.IsSyncing(SyncSource.TableSync) ||
        SyncButtonPresenter.Instance.IsSyncing(SyncSource.CloudList) ||
        SyncButtonPresenter.Instance.IsSyncing(SyncSource.ProfileSync) && InternetConnection.Current.HasPreferredConnection;
    }

    public bool PerformClose(bool forceClose, bool forceSave = false)
    {
      // After ShutDown or a patch shutdown the children have already been closed, so the forced
      // flag skips asking them again.
      if (!_forceShutDown && !CloseChildren(forceClose, forceSave))
      {
        return false;
      }

      // The flag is used once; any later close asks the children again.
      _forceShutDown = false;
      SaveUiDoc();
      CheckConfig = null;

      return true;
    }

    public bool ShouldNewFeaturesShow(string version, bool autoLoadWindow)
    {
      // The what's-new document is kept under the version it is for (as 041's JalterelWindowPresenter looks it up),
      // so the version given is the most current one.
      string mostCurrentVersion = version;

      // Don't show the window if it exists and it's auto-loaded (don't show the autoload if it was shown before)
      if (autoLoadWindow && Xm8State.CoreTables.UserData.Exists(Xm8State.UserCode, Core.Interface.ITables.UserDataType.WhatsNewFeatures, mostCurrentVersion))
      {
        return false;
      }

      // Don't show the window if there is no "What's new" content for this version
      if (!Xm8State.CoreTables.GlobalData.Exists(Core.Interface.ITables.GlobalDataType.WhatsNewFeatures, mostCurrentVersion))
      {
        return false;
      }
      return true;
    }

    public bool RestartJalterel(bool saveCurrentUi, bool signout)
    {
      if (!CloseChildren(false, false))
      {
        return false;
      }

      DeviceSettings.Instance.UserLoggedOut = signout;

      // Sets the dialog result to Retry, which sets this close apart from the other close paths,
      // none of which set a result.
      _model.DialogResult = Result.Retry;
      _saveCurrentUiOnClosing = saveCurrentUi;
      // CloseJalterel clears _forceShutDown, so PerformClose will ask the children again. They
      // have already agreed above.
      CloseJalterel();
      return true;
    }

    private void CloseJalterel()
    {
      _forceShutDown = false;
      CloseWindow();
    }

    private void ShutDown(bool restart)
    {
      // Closes the children by force; if they still refuse, the shutdown is abandoned and the
      // window stays open.
      if (CloseChildren(true, false))
      {
        if (restart)
        {
          // A restart is requested with empty arguments.
          ApplicationData.Restart = true;
          ApplicationData.RestartArgs = string.Empty;
        }

        // Set just before closing so that PerformClose does not ask the children a second time.
        _forceShutDown = true;
        CloseWindow();
      }
    }

    private bool PrepareToShutdownForPatch()
    {
      // Only closes the children and reports whether they agreed; ShutDownForPatch closes the
      // window afterwards.
      return CloseChildren(true, false);
    }

    private void ShutDownForPatch()
    {
      // Relies on the children having been closed in the prepare step, so PerformClose skips them.
      _forceShutDown = true;
      CloseWindow();
    }

    private void ExtComCrashTimerTicked(object sender, EventArgs eventArgs)
    {
      _extComCrashTimer.Stop();
      TryRunExternal();
    }

    private void InitTimerTicked(object sender, EventArgs eventArgs)
    {
      // Until the model has its database the timer keeps ticking, so a command never runs before
      // that.
      if (_model.AppDatabase == null)
        return;
      _initTimer.Tick -= InitTimerTicked;
      _initTimer.Stop();

      // The flag is cleared before the run, so a command that throws is retried by the crash timer
      // and not by this path.
      if (_model.ExternalCommand)
      {
        _model.ExternalCommand = false;
        TryRunExternal();
      }
    }

    private void TryRunExternal()
    {
      try
      {
        RunExternalCommand();

        _extComCrashCount = 0;
      }
      catch (Exception e)
      {
        _extComCrashCount++;
        // Worked example: failures one to three are logged and retried by the crash timer. The
        // fourth in a row resets the count and rethrows to the caller, which is either a timer
        // tick or InitTimerTicked.
        if (_extComCrashCount > 3)
        {
          _extComCrashCount = 0;
          throw;
        }
        Log.LogException(e);
        _extComCrashTimer.Start();
      }
    }
    
    private void RunExternalCommand()
    {
      // The command is a query-style string held in a registry value named "Command", e.g.
      // "newproj?file=a.xml&profile=P1&type=2". An empty or missing value does nothing.
      string command = Registry.GetRegistryValue(string.Empty, "Command");
      if (!String.IsNullOrEmpty(command))
      {
        // Deleted before parsing so the same command is not run twice.
        Registry.DeleteRegistryValue(String.Empty, "Command");

        int index1, index2;
        string action;
        // Example: in "openproj?name=X" the '?' is at index 8, so the action is "openproj" and
        // index1 moves to 9, the first parameter. With no '?', the whole string is the action and
        // index1 is its length, so no parameters are read.
        index1 = command.IndexOf('?');
        if (index1 == -1)
        {
          action = command;
          index1 = command.Length;
        }
        else
        {
          action = command.Substring(0, index1);
          index1++;
        }

        if (action == "newproj")
        {
          string file = string.Empty;
          string profileCode = "XX";
          int pleType = 0;

          // Reads name=value pairs separated by '&', ignoring unknown names, and stops once no '='
          // remains. For "file=a.xml&type=2" the first pass yields "file" and "a.xml". The second
          // finds no '&', takes "2" to the end and sets index1 to the length.
          while (index1 < command.Length)
          {
            index2 = command.IndexOf('=', index1);
            if (index2 >= 0)
            {
              string name = command.Substring(index1, index2 - index1);
              index1 = index2 + 1;
              index2 = command.IndexOf('&', index1);
              string value = index2 < 0 ? command.Substring(index1) : command.Substring(index1, index2 - index1);
              index1 = index2 < 0 ? command.Length : index2 + 1;
              if (name == "file")
              {
                file = value;
              }
              else if (name == "profile")
              {
                // The profile value is mapped through ProfileMethods to a profile code.
                profileCode = Xm8State.CoreTables.ProfileMethods.GetProfileCode(value);
              }
              else if (name == "type")
              {
                if (value != null)
                {
                  // If the value does not parse, StringToInt gives 0.
                  SysConvert.StringToInt(value, out pleType);
                }
              }
            }
            else
            {
              index1 = command.Length;
            }
          }
          // "XX" means no profile code was obtained, so the current profile is used.
          if (profileCode == "XX")
          {
            profileCode = Xm8State.ProfileCode;
          }

          // Opens a new project of the parsed type number, which stays 0 when no type is given,
          // using the user's auto-create valuation type.
          ControlCenterSingleton.Instance.EstimateManager.OpenNewProject((int)pleType, profileCode, file, string.Empty, (ValuationType)Xm8State.UserSettings.AutoCreateValuationType);
        }
        else if (action == "openproj")
        {
          string projName = string.Empty;
          // The command supplies no type, so the project is always opened with ProjectType.Unknown.
          ProjectType pleType = ProjectType.Unknown;
          string profileCode = "XX";

          while (index1 < command.Length)
          {
            index2 = command.IndexOf('=', index1);
            if (index2 >= 0)
            {
              string name = command.Substring(index1, index2 - index1);
              index1 = index2 + 1;
              index2 = command.IndexOf('&', index1);
              string value = index2 < 0 ? command.Substring(index1) : command.Substring(index1, index2 - index1);
              index1 = index2 < 0 ? command.Length : index2 + 1;
              if (name == "name")
              {
                projName = value;
              }
              else if (name == "profile")
              {
                profileCode = Xm8State.CoreTables.ProfileMethods.GetProfileCode(value);
              }
            }
            else
            {
              index1 = command.Length;
            }
          }

          if (profileCode == "XX")
          {
            profileCode = Xm8State.ProfileCode;
          }

          ControlCenterSingleton.Instance.EstimateManager.OpenProjectAsync(profileCode, projName, pleType, ValuationType.Unknown, null, Xm8State.UserCode, false, false, EWDestination.None, null);
        }
        else if (action == "refresh")
        {
          // "refresh" takes no parameters. Any other action is ignored once its registry value has
          // been deleted.
          JalterelMessage.Instance().RefreshXactNet();
          JalterelMessage.Instance().RefreshProjectSL();
        }
      }
    }

    #region GetPresetProfile (for Dashboard)

    /// <summary>
    /// Backs the static dashboard hooks set in the constructor. Both use the profile code held in
    /// the UI document, which SaveUiDoc stores.
    /// </summary>
    private string GetDefaultProfile() => _model.UiDoc.PreferencesLastProfileCode;
    private void SetDefaultProfile(string profile) => _model.UiDoc.PreferencesLastProfileCode = profile;

    #endregion
  }
}
