/*
 * Opens and holds the local and the optional remote database connections for the field
 * application, and builds an Xm8State over each one. The Connect overloads chain from the registry
 * or settings down to one static routine that connects the shared tables first and then the
 * Ixrerio tables on top of them, offering a setup wizard on failure when allowed. After a local
 * connection, Initialize sets up import/export, version info, search and lock recovery. Remote
 * access goes through GetRemoteXm8State, which connects on first use to the server path stored in
 * local instance settings, checks version compatibility, and caches a password login per user and
 * profile. Reset clears one side's state and is called before every reconnect and by Disconnect
 * and IsValid.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using System;
using System.Windows.Forms;
using Core.Db.Database;
using Core.App.Database;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.App.FieldApp
{
  public class AppDatabase : IAppDatabase
  {
    #region Member Variables and Enums

    /// <summary>
    /// Local table managers; Xm8Tables reads through them and returns null until a local Connect
    /// succeeds.
    /// </summary>
    private Xm8TableManagers _xm8TMs;
    /// <summary>
    /// Remote table managers, set either by a direct remote Connect or lazily by
    /// InitializeRemoteXm8State.
    /// </summary>
    private Xm8TableManagers _remoteXm8TMs;
    /// <summary>
    /// Import/export helper created in Initialize from the local Xm8State.
    /// </summary>
    private MioPtrXeoptr _importExport;
    /// <summary>
    /// Remote logins keyed "user|profile", for example "U1|P1". An entry is added before its login
    /// is tried, so a later request with the same key reuses the stored ReturnXm8State without
    /// prompting again, and that state stays null if the first attempt failed or was cancelled.
    /// </summary>
    private readonly SortedList<string, RemoteLogin> _remoteLogins = new SortedList<string, RemoteLogin>();
    /// <summary>
    /// Set before the first remote initialization runs, so a failed attempt is not retried until
    /// Reset(true) clears it.
    /// </summary>
    private bool _remoteXm8StateInitialized;
    /// <summary>
    /// Limits the local-user existence check in LoginToRemoteServer to the first attempt after each
    /// remote Reset.
    /// </summary>
    private bool _authenticationAttempted;

    #endregion

    #region Properties

    public Visual Parent { get; set; }

    public Xm8Tables Xm8Tables
    {
      get { return _xm8TMs == null ? null : _xm8TMs.Ixrerio; }
    }

    public Xm8Tables RemoteXm8Tables
    {
      get { return _remoteXm8TMs == null ? null : _remoteXm8TMs.Ixrerio; }
    }

    public IXm8State Xm8State { get; private set; }

    public IXm8State RemoteXm8State { get; private set; }

    public RemoteXm8StateHandler RemoteXm8StateFunction
    {
      // Hands out the private GetRemoteXm8State as a delegate so callers such as DatabaseConnector
      // can request a remote state without seeing this object's fields.
      get { return GetRemoteXm8State; }
    }

    public IAppDatabase GetInstance
    {
      // Each read returns a new, unconnected AppDatabase; it does not return this instance.
      get { return new AppDatabase(); }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Pairs the static open and close methods below so that callers can pass both as one object.
    /// </summary>
    public static DynamicProgressDelegates GenericDynamicProgressDelegates
    {
      get
      {
        return new DynamicProgressDelegates
        {
          OpenDynamicProgressFunction = OpenDynamicProgress,
          CloseDynamicProgressFunction = CloseDynamicProgress
        };
      }
    }

    /// <summary>
    /// Picks the progress display. When a service packing version is set, a patcher UI is used, and
    /// if a service packing backup is also on, a WPF window is shown alongside it through
    /// MultipleDynamicProgress. Otherwise only the WPF window is used.
    /// </summary>
    public static IDynamicProgress OpenDynamicProgress()
    {
      if (!String.IsNullOrEmpty(ApplicationData.ServicePackingVersion))
      {
        if (ApplicationData.ServicePackingBackup)
        {
          List<IDynamicProgress> handlers = new List<IDynamicProgress>();
          handlers.Add(new DynamicProgressUI(new PatcherUIData()));
          handlers.Add(DynamicProgressWPF.Open());
          return new MultipleDynamicProgress(handlers);
        }
        return new DynamicProgressUI(new PatcherUIData());
      }
      return DynamicProgressWPF.Open();
    }

    /// <summary>
    /// Closes only DynamicProgressWPF instances, whether given directly or found inside a
    /// MultipleDynamicProgress; any other handler is left as it is.
    /// </summary>
    public static void CloseDynamicProgress(IDynamicProgress prog)
    {
      MultipleDynamicProgress mulPROG = prog as MultipleDynamicProgress;
      if (mulPROG != null)
      {
        foreach (var currentPROG in mulPROG.Handlers)
        {
          DynamicProgressWPF wpfPROG = currentPROG as DynamicProgressWPF;
          if (wpfPROG != null)
          {
            DynamicProgressWPF.Close(wpfPROG);
          }
        }
      }
      else
      {
        DynamicProgressWPF dynPROG = prog as DynamicProgressWPF;
        if (dynPROG != null)
        {
          DynamicProgressWPF.Close(dynPROG);
        }
      }
    }

    #region Local methods

    /// <summary>
    /// Resolves the remote state for parameters.User and ProfileCode and writes it to
    /// parameters.RemoteXm8State, which is null unless a state is found. A true result with a null
    /// state means no remote server is configured, the login was cancelled, or a Disconnect was
    /// requested. False comes with a reason.
    /// </summary>
    private bool GetRemoteXm8State(RemoteXm8StateParams parameters, out string reason)
    {
      parameters.RemoteXm8State = null;

      if (parameters.Disconnect)
      {
        Disconnect(true);
        reason = null;
        return true;
      }

      // Remote setup is attempted only once per connection session. If the instance settings name
      // no server path, this succeeds with RemoteXm8State left null and nothing is returned.
      if (!_remoteXm8StateInitialized)
      {
        _remoteXm8StateInitialized = true;
        if (!InitializeRemoteXm8State(parameters.DynamicProgressDelegates, out reason))
        {
          reason = RS.COULD_NOT_CONNECT_TO_REMOTE_SERVER(reason ?? String.Empty);
          return false;
        }
      }
      if (RemoteXm8State != null)
      {
        // The XactMobile build skips the per-user login and only rechecks data version
        // compatibility against the local core tables on each call.
        if (BuildType.Product == BuildProductEnum.XactMobile)
        {
          if (!ValidateRemoteDataVersion(RemoteXm8State, Xm8State.CoreTables, out reason))
            return false;
          parameters.RemoteXm8State = RemoteXm8State;
          reason = null;
          return true;
        }

        string key = string.Format("{0}|{1}", parameters.User, parameters.ProfileCode);
        if (_remoteLogins.ContainsKey(key))
        {
          reason = null;
          parameters.RemoteXm8State = _remoteLogins[key].ReturnXm8State;
          return true;
        }

        RemoteLogin remoteLogin = new RemoteLogin(parameters.User, parameters.ProfileCode);
        _remoteLogins.Add(key, remoteLogin);
        // A cancelled dialog counts as success with no state, so callers do not report an error.
        // The cached entry keeps a null ReturnXm8State, so the same key will not prompt again.
        if (!LoginToRemoteServer(remoteLogin, out reason))
        {
          if (remoteLogin.Cancelled)
          {
            reason = null;
            return true;
          }
          reason = RS.COULD_NOT_CONNECT_TO_REMOTE_SERVER(reason ?? String.Empty);
          return false;
        }
        parameters.RemoteXm8State = RemoteXm8State;
        remoteLogin.ReturnXm8State = parameters.RemoteXm8State;
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Connects to the remote path without a wizard and with pooling, then rejects the remote data
    /// if its version is incompatible. The fields are assigned only after both steps pass, so a
    /// failure leaves no remote state behind.
    /// </summary>
    private bool InitializeRemoteXm8State(DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      string remoteDataPath = GetRemoteDataPath();
      if (remoteDataPath == null)
      {
        reason = null;
        return true;
      }
      Xm8TableManagers remoteXm8TMs;
      if (!Connect(false, remoteDataPath, null, false, true, dynamicProgressDelegates, out remoteXm8TMs, out reason))
        return false;
      Xm8State remoteXm8State = new Xm8State(remoteXm8TMs.Ixrerio) {IsRemote = true};

      if (!ValidateRemoteDataVersion(remoteXm8State, Xm8State.CoreTables, out reason))
        return false;

      _remoteXm8TMs = remoteXm8TMs;
      RemoteXm8State = remoteXm8State;

      reason = null;
      return true;
    }

    /// <summary>
    /// Returns null when there is no local state, no instance settings record, or an empty
    /// RemoteServerPath. All three cases mean that no remote server is used.
    /// </summary>
    private string GetRemoteDataPath()
    {
      if (Xm8State == null)
        return null;
      XactDoc instanceSettingsDoc;
      if ((!Xm8State.CoreTables.InstanceData.Get(InstanceDataType.InstanceSettings, out instanceSettingsDoc) ||
           (instanceSettingsDoc == null)))
        return null;
      InstanceSettingsDoc doc = new InstanceSettingsDoc();
      // The stored document is cloned into a typed InstanceSettingsDoc so that RemoteServerPath
      // can be read from it.
      doc.CloneReferenceFrom(instanceSettingsDoc);
      if (string.IsNullOrEmpty(doc.RemoteServerPath))
        return null;
      return doc.RemoteServerPath;
    }

    /// <summary>
    /// Accepts the remote data when its code and data versions compare equal. Otherwise it looks
    /// for an entry in the local compatible.ini keyed by the current version value and the remote
    /// data version. Only when neither check passes is the mismatch logged and the
    /// incompatible-version reason returned.
    /// </summary>
    private static bool ValidateRemoteDataVersion(IXm8State remoteXm8State, ICoreTables localCoreTables, out string reason)
    {
      int remoteCodeMajor, remoteCodeMinor, remoteDataMajor, remoteDataMinor;
      Utils.GetVersionInfo(remoteXm8State, out remoteCodeMajor, out remoteCodeMinor, out remoteDataMajor, out remoteDataMinor, false);

      string compareReason;
      int compare = Utils.CompareCodeToDataVersion(remoteCodeMajor, remoteCodeMinor, remoteDataMajor, remoteDataMinor, out compareReason);
      if (compare == 0)
      {
        reason = null;
        return true;
      }

      if (localCoreTables != null)
      {
        string dummy1;
        string compatibleFile = VersionData.FormatVersionActualValue(remoteDataMajor.ToString(), remoteDataMinor.ToString());
        if (localCoreTables.IniFile.Get("compatible.ini", VersionData.CurrentVersionActualValue, compatibleFile, out dummy1))
        {
          reason = null;
          return true;
        }
      }

      Core.Data.Log.WriteLog(LogLevel.Debug, string.Format("Remote data version mismatch. {0}.", compareReason));
      reason = Core.Data.Res.RS.REMOTE_SERVER_INCOMPATIBLE_VERSION;
      return false;
    }

    /// <summary>
    /// Requires the profile to be installed on the remote server and the user to exist there, then
    /// authenticates before binding the remote state to that user and profile. A password already
    /// accepted for any cached login in this session is reused, so the dialog appears at most once
    /// until a login succeeds.
    /// </summary>
    private bool LoginToRemoteServer(RemoteLogin remoteLogin, out string reason)
    {
      bool remoteProfileInstalled = false;
      foreach (string profileCode in RemoteXm8State.CoreTables.GetValidProfiles())
      {
        if (profileCode == remoteLogin.ProfileCode)
        {
          remoteProfileInstalled = true;
          break;
        }
      }
      if (!remoteProfileInstalled)
      {
        reason = RS.PROFILE_NOT_INSTALLED_ON_REMOTE_SERVER(Xm8State.CoreTables.ProfileMethods.GetProfileName(remoteLogin.ProfileCode));
        return false;
      }
      UserRecord userRecord = default(UserRecord);
      if (!(RemoteXm8State.CoreTables.User.Get(remoteLogin.User, out userRecord)))
      {
        reason = RS.USER_NOT_FOUND_ON_REMOTE_SERVER(remoteLogin.User ?? String.Empty);
        return false;
      }
      UserRecord localUserRecord = default(UserRecord);

      bool authenticated = false;
      if (!_authenticationAttempted)
      {
        _authenticationAttempted = true;
        if (!(Xm8State.CoreTables.User.Get(remoteLogin.User, out localUserRecord)))
        {
          reason = RS.USER_NOT_FOUND_IN_LOCAL_DATABASE(remoteLogin.User ?? String.Empty);
          return false;
        }

        // This login entry was just created, so its flag is still false here; the scan of all
        // cached logins below decides whether a prompt is needed.
        authenticated = remoteLogin.Authenticated;
      }
      if (!authenticated)
      {
        foreach (RemoteLogin currentRemoteLogin in _remoteLogins.Values)
        {
          authenticated = currentRemoteLogin.Authenticated;
          if (authenticated)
            break;
        }
      }

      if (!authenticated)
      {
        using (GenericLoginForm loginForm = new GenericLoginForm())
        {
          loginForm.UserName = remoteLogin.User;
          loginForm.UserEnabled = false;
          loginForm.Title = RS.REMOTE_SERVER_LOGIN;
          if (loginForm.ShowDialog() == DialogResult.OK)
          {
            // The password is checked against the remote server's user record, not the local one.
            authenticated = userRecord.UserDoc.CheckPassword(loginForm.Password ?? String.Empty);
            if (authenticated)
              remoteLogin.Authenticated = authenticated;
          }
          else
          {
            remoteLogin.Cancelled = true;
          }
        }

      }

      if (!authenticated)
      {
        reason = Shared.Res.RS.LOGIN_FAILURE;
        return false;
      }
      return RemoteXm8State.SetUserAndProfile(remoteLogin.User, remoteLogin.ProfileCode, out reason);
    }

    /// <summary>
    /// Returns false as soon as a remote state can be obtained. Otherwise it reports whether a
    /// database from the previous application version, found through the registry, can be connected
    /// for the local valid profiles.
    /// </summary>
    public bool RemoteServerIsPreviousVersion(IXm8State xm8State, DynamicProgressDelegates dynamicProgressDelegates)
    {
      string reason;
      if (RemoteXm8StateFunction != null)
      {
        RemoteXm8StateParams parameters = new RemoteXm8StateParams(xm8State.UserCode, xm8State.ProfileCode, dynamicProgressDelegates);
        RemoteXm8StateFunction(parameters, out reason);
        if (parameters.RemoteXm8State != null)
        {
          return false;
        }
      }
      string dataPath = PreviousDatabase.GetRegistryDataPath(PreviousDatabase.GetDefaultApplicationVersion());
      PreviousDatabase previousDatabase;
      return MigrateEngine.ConnectToOldDatabase(dataPath, true, xm8State.CoreTables.GetValidProfiles(), out previousDatabase, out reason);
    }

    #endregion
    #endregion
    #region IDatabase Interface

    /// <summary>
    /// Uses the registry-based path with no wizard and with pooling.
    /// </summary>
    public bool Connect(bool remote, IWin32Window parent, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      return Connect(remote, parent, false, true, dynamicProgressDelegates, out reason);
    }

    public bool Connect(bool remote, string dataPath, IWin32Window parent, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      TableManager.ConnectFailureEnum dummy;
      return Connect(remote, dataPath, parent, allowWizard, usePooling, dynamicProgressDelegates, out dummy, out reason);
    }

    // The interface's form has no parent window (a wizard it allows opens unowned).
    bool IAppDatabase.Connect(bool remote, string dataPath, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      return Connect(remote, dataPath, null, allowWizard, usePooling, dynamicProgressDelegates, out reason);
    }

    /// <summary>
    /// Clears the chosen side before connecting, so a failed connect leaves that side empty rather
    /// than holding the previous connection. On success, the new managers and an Xm8State replace
    /// it; the remote state is flagged IsRemote.
    /// </summary>
    public bool Connect(bool remote, string dataPath, IWin32Window parent, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out TableManager.ConnectFailureEnum connectFailureReason, out string reason)
    {
      Reset(remote);
      Xm8TableManagers xmTMs;
      if (!Connect(remote, dataPath, parent, allowWizard, usePooling, dynamicProgressDelegates, out xmTMs, out connectFailureReason, out reason))
        return false;

      if (remote)
      {
        _remoteXm8TMs = xmTMs;
        RemoteXm8State = new Xm8State(_remoteXm8TMs.Ixrerio) {IsRemote = true};
      }
      else
      {
        _xm8TMs = xmTMs;
        Xm8State = new Xm8State(_xm8TMs.Ixrerio);
      }

      reason = null;
      return true;
    }

    /// <summary>
    /// Same flow as the path-based overload, but the connection strings come from databaseSettings
    /// and no wizard is offered.
    /// </summary>
    public bool Connect([NotNull] DatabaseSettings databaseSettings, bool usePooling, out string reason)
    {
      Reset(databaseSettings.Remote);
      Xm8TableManagers xm8Mgrs;
      if (!Connect(databaseSettings, usePooling, out xm8Mgrs, out reason))
      {
        return false;
      }

      if (databaseSettings.Remote)
      {
        _remoteXm8TMs = xm8Mgrs;
        RemoteXm8State = new Xm8State(_remoteXm8TMs.Ixrerio) { IsRemote = true };
      }
      else
      {
        _xm8TMs = xm8Mgrs;
        Xm8State = new Xm8State(_xm8TMs.Ixrerio);
      }

      reason = null;
      return true;
    }

    public static bool Connect(bool remote, string dataPath, IWin32Window parent, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out Xm8TableManagers xmTMs, out string reason)
    {
      TableManager.ConnectFailureEnum dummy;
      return Connect(remote, dataPath, parent, allowWizard, usePooling, dynamicProgressDelegates, out xmTMs, out dummy, out reason);
    }

    /// <summary>
    /// Shared tables are connected first because the Ixrerio managers are built on sharedTM.Shared.
    /// Each connection failure either returns an error or, when allowWizard is true, runs the
    /// database wizard on that manager set.
    /// </summary>
    public static bool Connect(bool remote, string dataPath, IWin32Window parent, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out Xm8TableManagers xmTMs, out TableManager.ConnectFailureEnum connectFailureReason, out string reason)
    {
      // The generic failure code is the result when the routine fails before any manager reports a
      // more specific code.
      connectFailureReason = TableManager.ConnectFailureEnum.GenericFailure;
      xmTMs = null;

      // A null path means no data path was found, and the reason reports that lookup instead of a
      // connection error.
      if (dataPath == null)
      {
        reason = RS.XC_FIELDAPP_BASE_REG;
        return false;
      }

      // One detail string is passed by reference to both Connect calls, so the second attempt may
      // start with text left by the first.
      string dummy = "";
      string commonPath;
      if (!Paths.GetCommonPath(dataPath, out commonPath, out reason))
        return false;
      SharedTableManagers sharedTM = new SharedTableManagers(new SharedTables());
      if (!sharedTM.Connect(commonPath, remote, out connectFailureReason, ref dummy, usePooling, true))
      {
        if (!allowWizard)
        {
          // The remote label is added to the message only for remote connections.
          reason = RS.UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON(remote ? RS.DATA_TRANS_REMOTE : "",
            TableManager.FormatConnectionError(connectFailureReason, dummy) ?? String.Empty);
          return false;
        }

        if (!RunWizard(remote, dataPath, parent, sharedTM, dynamicProgressDelegates, out reason))
          return false;
      }

      xmTMs = new Xm8TableManagers(new Xm8Tables(new CoreTables(sharedTM.Shared)));
      if (!xmTMs.Connect(dataPath, remote, out connectFailureReason, ref dummy, usePooling, true))
      {
        if (!allowWizard)
        {
          reason = RS.UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON(remote ? RS.DATA_TRANS_REMOTE : "",
            TableManager.FormatConnectionError(connectFailureReason, dummy) ?? String.Empty);
          return false;
        }

        if (!RunWizard(remote, dataPath, parent, xmTMs, dynamicProgressDelegates, out reason))
          return false;
      }
      reason = null;
      return true;
    }

    public static bool Connect([NotNull] DatabaseSettings databaseSettings, bool usePooling, out Xm8TableManagers xmTMs, out string reason)
    {
      xmTMs = null;
      string dummy = "";
      TableManager.ConnectFailureEnum dummyReason = default(TableManager.ConnectFailureEnum);
      SharedTableManagers sharedTM = new SharedTableManagers(new SharedTables());
      // Both connections report errors without the remote label, even when databaseSettings.Remote
      // is true.
      if (!sharedTM.Connect(databaseSettings.Common, out dummyReason, ref dummy, null, usePooling, true))
      {
        reason = RS.UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON("",
          TableManager.FormatConnectionError(dummyReason, dummy) ?? String.Empty);
        return false;
      }

      xmTMs = new Xm8TableManagers(new Xm8Tables(new CoreTables(sharedTM.Shared)));
      if (!xmTMs.Connect(databaseSettings.Normal, out dummyReason, ref dummy, null, usePooling, true))
      {
        reason = RS.UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON("",
          TableManager.FormatConnectionError(dummyReason, dummy) ?? String.Empty);
        return false;
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Runs the database wizard on the given manager set. Any result other than OK, including a
    /// cancel, becomes a connection failure with a generic reason.
    /// </summary>
    private static bool RunWizard(bool remote, string dataPath, IWin32Window parent, TableManagerCollection tmc, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      using (DatabaseWizard databaseWizard = new DatabaseWizard())
      {
        databaseWizard.Initialize(tmc, null, DatabaseWizard.StepsEnum.Both, dataPath, remote, null, null, false, DatabaseWizard.SetupTypeEnum.Typical, ExistingDatabaseEnum.Allowed, dynamicProgressDelegates);
        if (databaseWizard.ShowIfNeeded(parent) != DialogResult.OK)
        {
          reason = RS.XC_FIELDAPP_DB_CONNECT;
          return false;
        }
      }
      reason = null;
      return true;
    }

    public bool Connect(bool remote, IWin32Window parent, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      return Connect(remote, parent, allowWizard, usePooling, true, dynamicProgressDelegates, out reason);
    }

    /// <summary>
    /// When doReg is true, the global registry key is initialized first, because the data path is
    /// read from it afterwards.
    /// </summary>
    public bool Connect(bool remote, IWin32Window parent, bool allowWizard, bool usePooling, bool doReg, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      if (doReg && !Registry.InitGlobalRegistryKey(out reason))
        return false;

      string dataPath = Paths.GetDataPath();
      return Connect(remote, dataPath, parent, allowWizard, usePooling, dynamicProgressDelegates, out reason);
    }

    /// <summary>
    /// A remote reset also clears the login cache and both flags, so the next remote request
    /// connects again and asks for the password again.
    /// </summary>
    private void Reset(bool remote)
    {
      if (remote)
      {
        _remoteXm8TMs = null;
        RemoteXm8State = null;
        _remoteXm8StateInitialized = false;
        _authenticationAttempted = false;
        _remoteLogins.Clear();
      }
      else
      {
        _xm8TMs = null;
        Xm8State = null;
      }
    }

    public void Disconnect(bool remote)
    {
      Reset(remote);
    }

    public bool IsValid(bool remote, out string reason)
    {
      Xm8TableManagers xm8TMs = remote ? _remoteXm8TMs : _xm8TMs;
      if (xm8TMs == null)
      {
        reason = "Database connection has not been established.";
        return false;
      }

      // The Estimate table is used as a probe that the schema exists. If it is missing, the side
      // is reset, so later calls report that no connection is established.
      if (!xm8TMs.Ixrerio.EstimateTable.Exists())
      {
        Reset(remote);
        reason = string.Format("Table '{0}' doesn't exist.  You may need to change your database connection settings.", xm8TMs.Ixrerio.Estimate.Identity.ToUpper());
        return false;
      }
      reason = null;
      return true;
    }

    public void Uninitialize()
    {
      // clean up
      if (GlobalXCMILSearch.IsInitialized)
      {
        GlobalXCMILSearch.MILSearch.Dispose();
        GlobalXCMILSearch.MILSearch = null;
      }
    }

    /// <summary>
    /// Does work only for the local side and needs a prior successful local Connect, since it reads
    /// Xm8State and Xm8Tables. If reading the version document throws XDbException, the
    /// import/export helper and the previous-version delegate have already been set.
    /// </summary>
    public bool Initialize(bool remote, string dataPath, bool uninstalling, DynamicProgressDelegates dynamicProgressDelegates, out string reason)
    {
      if (!remote)
      {
        _importExport = new MioPtrXeoptr(Xm8State);
        if (!BuildType.IsEldaVio)
        {
          _importExport.SetupBeforeAddSmartObjToTable();
        }
        Core.Busi.VelmeRo.ProtocolManager.PreviousVersionVelmeRoAddress = GetPreviousVersionXactNetAddress;
        var coreTables = Xm8Tables.CoreTables;
        try
        {
          BuildNo.ResourceBuildInfo.VersionDataDoc = CoreState.GetVersionDataDoc(coreTables.Shared.SharedInstanceData);
        }
        catch (XDbException ex)
        {
          reason = ex.Message;
          return false;
        }

        // The search is set up on a background thread with the local state as its argument, so
        // Initialize returns before it finishes.
        CoreThread.Start("GlobalXCMILSearchInitialize", (object) Xm8State, GlobalXCMILSearchInitialize);

        // Lock crash recovery is skipped while uninstalling and in EldaVio builds.
        if (!uninstalling && !BuildType.IsEldaVio)
          coreTables.Locks.RecoverFromCrash();
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Does nothing when the argument is not an ICoreState. Otherwise it cleans up download folders
    /// before initializing the global search.
    /// </summary>
    private void GlobalXCMILSearchInitialize([NotNull] object param)
    {
      var xCState = param as ICoreState;
      if (xCState != null)
      {
        XCMilUpdateMgr.CleanupDownloadFolders(xCState);
        GlobalXCMILSearch.Initialize(xCState);
      }
    }

    /// <summary>
    /// If this installation is upgrade or migrated, this method returns the XactNet address of the previous version. Otherwise, null.
    /// </summary>
    /// <returns>The XactNet address of the previous version. Otherwise, null.</returns>
    private string GetPreviousVersionXactNetAddress()
    {
      // Runs whenever ProtocolManager calls the delegate set in Initialize, and reads the local
      // Xm8State at that time.
      string reason;
      PreviousDatabase previousDatabase;
      string dataPath = PreviousDatabase.GetRegistryDataPath(PreviousDatabase.GetDefaultApplicationVersion());
      if (!MigrateEngine.ConnectToOldDatabase(dataPath, false, Xm8State.CoreTables.GetValidProfiles(), out previousDatabase, out reason))
      {
        return null;
      }
      return previousDatabase.IniFiles.GetXactNetAddress();
    }

    #endregion

    #region RemoteLogin

    /// <summary>
    /// One cached login attempt per user and profile pair. Cancelled and Authenticated record how
    /// the dialog ended, and ReturnXm8State holds the remote state handed out for that pair after a
    /// successful login.
    /// </summary>
    private class RemoteLogin
    {
      internal readonly string User;
      internal readonly string ProfileCode;
      internal IXm8State ReturnXm8State;
      internal bool Cancelled;
      internal bool Authenticated;

      internal RemoteLogin(string user, string profileCode)
      {
        User = user;
        ProfileCode = profileCode;
      }
    }
    #endregion
  }
}
