/*
 * Drives the install, uninstall and license-change flow for the VelmeRo client. Run backs up the
 * Config and InstalledProfile tables, can clear them, then calls RunGetInst, and puts the backup
 * back when the result is nonzero. RunGetInst picks one of four paths from InstallDataPlus:
 * key-code install, key-code-free install, or the matching uninstall of each. Their int results
 * share one scheme: 0 for success, 1 for connect-only (XactNet), -1 for failure or cancel. Each
 * dialog runs on its own STA thread while the caller blocks on the shared static ThreadStopped
 * event, so dialog threads must not overlap. During the online step an InstallClient raises
 * InstallProducts, which GetInstEventHandler routes back into DoInstallProducts.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;

using Core.Busi;
using Core.Busi.VelmeRo;
using Core.Data;
using Core.Data.Res;
using Core.Data.VelmeRo;
using Core.Interface.ITables;
using Core.MP.VelmeRo.Model;
using Core.MP.VelmeRo.Presenter;
using Core.Sys;

namespace Core.UI.VelmeRo
{
    /// <summary>
    /// Holds the core state and an optional log writer for one run; the static members share the
    /// dialog-thread event and the parent window.
    /// </summary>
    public class GetInst : IDisposable
    {
        #region Fields

        /// <summary>
        /// Set by each dialog thread when its work ends. Each Start...Thread method resets it
        /// before starting a thread and blocks until it is set, and only then reads Result from the
        /// param object. Because it is a single static event, a second dialog thread started while
        /// one is pending would reset the signal the first caller is waiting on.
        /// </summary>
        [NotNull]
        private static readonly ManualResetEvent ThreadStopped = new ManualResetEvent(false);

        #endregion Fields

        #region Construction/Destruction

        /// <summary>
        /// Only stores the core state; no table is read until RunGetInst.
        /// </summary>
        public GetInst([NotNull] ICoreState coreState)
        {
            _coreState = coreState;
        }

        #endregion Construction/Destruction

        #region Methods

        #region Static

        #region Public methods

        /// <summary>
        /// Returns true only when RunGetInst gives 0. Every other result, including 1 for
        /// connect-only, triggers a restore of the backed-up tables and returns false. A failed
        /// path or backup check shows a serious error and returns false before RunGetInst is
        /// called.
        /// </summary>
        public static bool Run(
            IWin32Window parent, ICoreState coreState, [NotNull]ConnectionResults connectionResults,
            InstallFlags flags, bool removeConfig, string errorTitle, string operation, bool noAppError,
            string profilesToInstall = null, int? numLicenses = null)
        {
            // Cleared first so a success flag from an earlier run cannot be read afterwards;
            // VelmeRoInstall and VelmeRoUninstall set it from the client's return state.
            InstallData.InstallClientSucceeded = false;
            _parent = parent;

            bool pathsOk = false;
            // Both the local data path and the data path must resolve; either one null counts as a
            // broken installation.
            if (Paths.GetLocalDataPath() != null && Paths.GetDataPath() != null)
            {
                pathsOk = true;
            }

            if (!pathsOk)
            {
                MessageBoxOld.SeriousError(parent, "Unable to find registry keys. You will need to reinstall this application.");
                return false;
            }

            IConfig configTable = coreState.CoreTables.Config;
            IInstalledProfile instTable = coreState.CoreTables.InstalledProfile;

            ConfigDoc oldConfigDoc;
            // The single config document is kept in memory; RestoreConfig writes it back if the
            // run fails.
            if (!configTable.Get(out oldConfigDoc))
            {
                MessageBoxOld.SeriousError(parent, "Could not backup Config (Get Config.Live)");
                return false;
            }

            // FIXED: #1123 InstalledProfile.Live file is getting emptied during license upgrade
            InstalledProfileRecord[] oldInstRecs = instTable.Get(-1);   // get all records
            // The backup is trusted only when the records read match the table's own count. For
            // example, 3 read against a count of 3 passes, while a null read (taken as 0) against
            // a count of 2 stops here, so a partial backup is never used for a restore.
            var instCountOrig = oldInstRecs == null ? 0 : oldInstRecs.Length;
            var instCountActual = instTable.Count(-1, -1);              // count all records
            if (instCountOrig != instCountActual)
            {
                MessageBoxOld.SeriousError(parent, "Could not backup Config (Get InstalledProfiles.Live)");
                return false;
            }

            // With removeConfig set, both tables are emptied so the run starts with no config; the
            // backups taken above remain in memory for a restore.
            if (removeConfig)
            {
                if (!configTable.Delete())
                {
                    MessageBoxOld.SeriousError(parent, "Could not backup Config (Delete Config.Live)");
                    return false;
                }
                if (!instTable.Delete(-1))
                {
                    MessageBoxOld.SeriousError(parent, "Could not backup Config (Delete InstallProfiles.Live)");
                    return false;
                }
            }

            // A fresh instance per run; any log file an uninstall path opens is closed by that
            // path's own finally block.
            var getInst = new GetInst(coreState);
            int ret = getInst.RunGetInst(
                parent, flags, profilesToInstall, numLicenses, connectionResults);
            if (ret != 0)
            {
                string reason;
                // A restore is attempted for every nonzero result, including 1 from a connect-only
                // answer.
                bool restored = RestoreConfig(configTable, oldConfigDoc, instTable, oldInstRecs, out reason);

                // Don't display error message for subscribe if all we did was restore the configuration.
                if (!noAppError || !restored)
                {
                    // With noAppError set and a successful restore, no message appears at all.
                    // Otherwise, for operation "subscribe" the text is "Failed to subscribe.", and
                    // the restore reason is appended when restoring also failed.
                    string msg = string.Format("Failed to {0}.", operation);
                    if (!restored)
                    {
                        msg += string.Format("\n\nAlso failed to restore to original state (reason: '{0}')", reason);
                    }

                    MessageBoxOld.SeriousErrorNoParent(msg);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs a full install with no flags (0) and removeConfig true, so existing config is
        /// cleared first. noAppError is false, so any failure is reported to the user.
        /// </summary>
        public static bool Subscribe(
            IWin32Window parent, ICoreState coreState, [NotNull]ConnectionResults connectionResults)
        {
            _parent = parent;

            // The product's display name is fed into both resource strings, the error title and
            // the operation text.
            string appForDisplay = ApplicationData.GetApplicationForDisplay();
            string errorTitle = RS.SUBSCRIBING_TO_PRODUCT(appForDisplay);
            string operation = RS.SUBSCRIBE_TO_PRODUCT(appForDisplay);

            return Run(
                parent, coreState, connectionResults, 0, true, errorTitle, operation, false);
        }

        #endregion Public methods

        #endregion Static

        /// <summary>
        /// Releases the log writer through Dispose(bool). Calling it again is harmless because that
        /// method clears the writer field.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns -1 when InstallDataPlus cannot initialise from the flags, profile list and
        /// license count. Otherwise it returns the chosen path's 0, 1 or -1.
        /// </summary>
        public int RunGetInst(
            IWin32Window parent, InstallFlags flags, string profilesToInstall, int? numLicenses,
            [NotNull]ConnectionResults connectionResults)
        {
            int ret = -1;

            var installData = new InstallDataPlus(_coreState);
            if (!installData.Initialize(flags, profilesToInstall, numLicenses))
            {
                return -1;
            }

            // The key-code-free path is taken only when Ixrerio is set and a key code is already
            // present.
            bool ixrerio = installData.Ixrerio && !String.IsNullOrEmpty(installData.KeyCode);
            // For example, with Uninstall set, Ixrerio set and key code "ABC", NoKeyCodeUninstall
            // runs. With Ixrerio set but an empty key code and no Uninstall, the ordinary Install
            // runs.
            if (installData.Uninstall)
            {
                if (ixrerio)
                {
                    ret = NoKeyCodeUninstall(parent, connectionResults, installData);
                }
                else
                {
                    ret = Uninstall(parent, connectionResults, installData);
                }
            }
            else if (ixrerio)
            {
                ret = NoKeyCodeInstall(parent, connectionResults, installData);
            }
            else
            {
                ret = Install(parent, connectionResults, installData);
            }
            return ret;
        }

        #region Private methods

        #region Static

        /// <summary>
        /// Writes the backups over whatever the failed run left behind. The config table is cleared
        /// and the saved document added. Then every installed profile record is deleted and the
        /// saved ones re-added in their original order. Only Add failures are reported: the first
        /// one stops the restore and sets reason. A null record array leaves the profile table
        /// empty.
        /// </summary>
        private static bool RestoreConfig(
            IConfig configTbl, ConfigDoc configDoc, IInstalledProfile installedTbl, InstalledProfileRecord[] installedRecs,
            out string reason)
        {
            reason = "";

            // Restore the original config record
            configTbl.Delete();
            if (!configTbl.Add(configDoc))
            {
                reason = String.Format("Could not restore Config");
                return false;
            }

            // Restore the original installed profile records
            //FIXED: #1129 InstalledProfile.Live file is getting emptied on license upgrade
            installedTbl.Delete(-1);

            if (installedRecs != null)
            {
                for (int i = 0; i < installedRecs.Length; ++i)
                {
                    if (!installedTbl.Add(installedRecs[i]))
                    {
                        reason = String.Format("Could not restore Installed Profiles");
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writes saved xcentral.ini records back with AddOrUpdate, except keys "IP Address" and
        /// "Port", which keep whatever values they have now. Records added during the run are left
        /// in place because nothing is deleted.
        /// </summary>
        private static void RestoreIniFileRecs([NotNull]IIniFile iniTbl, [NotNull]IniFileRecord[] iniRecs)
        {
            for (int i = 0; i < iniRecs.Length; ++i)
            {
                switch (iniRecs[i].Key)
                {
                    case "IP Address":
                    case "Port":
                        break;
                    default:
                        iniTbl.AddOrUpdate(null, iniRecs[i]);
                        break;
                }
            }
        }

        #region Threads and Dialogs

        /// <summary>
        /// Runs ShowProductsForm on a new STA thread, which WinForms dialogs need, and blocks the
        /// caller until ThreadStopped is set. The dialog's result comes back through the
        /// ProductsParam object.
        /// </summary>
        private static InstallReturnState StartProductsThread(string profilesToInstall, int? numLicenses, bool velmeRo, bool allowZeroLicenses, [NotNull]InstallData installData, ICoreState coreState)
        {
            ThreadStopped.Reset();

            var param = new ProductsParam(profilesToInstall, numLicenses, velmeRo, allowZeroLicenses, installData, coreState);
            var productsThread = CoreThread.Create("Fendanex Products Form", ShowProductsForm);
            productsThread.SetApartmentState(ApartmentState.STA);
            productsThread.Start(param);
            // The wait has no timeout, so the caller stays blocked until the dialog thread
            // signals.
            WaitHandle.WaitAll(new ManualResetEvent[] { ThreadStopped });

            return param.Result;
        }

        private static void ShowProductsForm(object param)
        {
            ProductsParam dlgParam = (ProductsParam)param;
            ICoreState coreState = dlgParam.CoreState;

            // standardVersion stays false when the standard version info cannot be loaded.
            bool standardVersion = false;
            var standardVersionInfo = new StandardVersionInfo();
            if (standardVersionInfo.Load(coreState.CoreTables))
            {
                standardVersion = standardVersionInfo.IsLargestStandardVersion;
            }

            var versionInfo = new ManageProfilesData(null);
            string reason;
            // If version data fails to load, the result is Cancel and the caller is released at
            // once without any dialog.
            if (!versionInfo.Load(coreState, out reason))
            {
                dlgParam.Result = InstallReturnState.Cancel;
                ThreadStopped.Set();
            }
            else
            {
                var controller = new ProductsDialogController(
                    dlgParam.VelmeRo, dlgParam.ProfilesToInstall, dlgParam.AllowZeroLicenses, dlgParam.InstallData, versionInfo, standardVersion);

                var model = new ProductsModel(controller);
                var presenter = new ProductsPresenter(model);

                var dlg = new ProductsView();
                // The result is copied and the waiting caller released only from this closed
                // handler. ShowDialogIfNeeded must therefore end by raising WindowClosedEvent, or
                // the caller stays blocked.
                Presenter<ProductsModel>.ClosedAction closedAction = delegate(ProductsModel m)
                    {
                        dlgParam.Result = controller.ReturnState;
                        ThreadStopped.Set();
                    };
                // Subscribed before the view is initialised and shown, so a close during display
                // is not missed.
                presenter.WindowClosedEvent += closedAction;
                dlg.Initialize(presenter);

                presenter.ShowDialogIfNeeded(dlgParam.NumLicenses, coreState);
            }
        }

        /// <summary>
        /// Same thread-and-wait pattern as StartProductsThread. The result starts as Cancel in
        /// LicensesParam.
        /// </summary>
        [NotNull]
        private static InstallReturnState StartLicensesThread(bool adding, bool velmeRo, bool allowZeroLicenses, [NotNull]InstallDataPlus installDataPlus, [NotNull]ICoreState coreState)
        {
            ThreadStopped.Reset();

            var param = new LicensesParam(adding, velmeRo, allowZeroLicenses, installDataPlus, coreState);
            var licensesThread = CoreThread.Create("Fendanex Licenses Form", ShowLicensesForm);
            licensesThread.SetApartmentState(ApartmentState.STA);
            licensesThread.Start(param);
            WaitHandle.WaitAll(new ManualResetEvent[] { ThreadStopped });

            return param.Result;
        }

        /// <summary>
        /// A param that is not a LicensesParam leaves Result untouched but still releases the
        /// waiting caller.
        /// </summary>
        private static void ShowLicensesForm([CanBeNull]object param)
        {
            var licensesParam = param as LicensesParam;
            if (licensesParam != null)
            {
                licensesParam.Result = ShowLicensesForm(licensesParam.Adding, licensesParam.VelmeRo, licensesParam.AllowZeroLicenses, licensesParam.InstallDataPlus, licensesParam.CoreState);
            }

            ThreadStopped.Set();
        }

        /// <summary>
        /// Called on its own thread for removal (adding false) and directly from DoInstallProducts
        /// for adding, which runs it on the calling thread. When removing, the current products are
        /// added to the install data before the model is built. If the presenter reports warnings,
        /// no dialog is shown and Cancel is returned.
        /// </summary>
        [NotNull]
        private static InstallReturnState ShowLicensesForm(bool adding, bool velmeRo, bool allowZeroLicenses, [NotNull]InstallDataPlus installDataPlus, [NotNull]ICoreState coreState)
        {
            if (!adding)
            {
                installDataPlus.AddCurrentProducts();
            }

            var presenter = new LicensesDialogPresenter(new LicensesDialogModel(adding, velmeRo, allowZeroLicenses, installDataPlus, coreState));

            var dlg = new LicensesDialogView();
            dlg.Initialize(presenter);
            if (presenter.NoWarnings)
            {
                dlg.ShowDialog();
                return presenter.ReturnState;
            }

            return InstallReturnState.Cancel;
        }

        /// <summary>
        /// Same thread-and-wait pattern for the key code dialog; useSetup tells the model whether
        /// to start from setup data.
        /// </summary>
        private static InstallReturnState StartKeyCodeThread(bool useSetup, ICoreState coreState, [NotNull]InstallData installData)
        {
            ThreadStopped.Reset();

            var param = new KeyCodeParam(useSetup, coreState, installData);
            var keyCodeThread = CoreThread.Create("Fendanex KeyCode Form", ShowKeyCodeForm);
            keyCodeThread.SetApartmentState(ApartmentState.STA);
            keyCodeThread.Start(param);
            WaitHandle.WaitAll(new ManualResetEvent[] { ThreadStopped });

            return param.Result;
        }

        /// <summary>
        /// Skips the dialog when setup data is complete and ValidateAll succeeds with a valid
        /// format, returning the presenter's state at once; the authorized flag plays no part in
        /// that choice. In every other case UseSetup is put back to its value on entry and the
        /// dialog is shown modally.
        /// </summary>
        private static InstallReturnState ShowDialogIfNeeded([NotNull]KeyCodeDialogPresenter presenter)
        {
            bool origUseSetup = presenter.UseSetup;

            string key;
            if (presenter.IsSetupComplete(out key))
            {
                // Just check to see if we can just use Setup
                bool validFormat, authorized;
                string reason;
                if (presenter.ValidateAll(key, out validFormat, out authorized, out reason))
                {
                    if (validFormat)
                    {
                        return presenter.ReturnState;
                    }
                }
                // If invoked from Setup (silent flag), display message about why we can't use setup info
                if (ApplicationData.Silent)
                {
                    // In silent mode the reason the setup data could not be used goes to the log
                    // instead of the user.
                    Core.Data.Log.WriteLog(LogLevel.Essential, reason);
                }
            }

            // Restore original value and show the dialog
            presenter.UseSetup = origUseSetup;

            var dlg = new KeyCodeDialogView();
            dlg.Initialize(presenter);
            dlg.ShowDialog();

            return presenter.ReturnState;
        }

        /// <summary>
        /// Builds model and presenter on the dialog thread itself, so all UI objects belong to that
        /// STA thread, then releases the caller after the result is stored.
        /// </summary>
        private static void ShowKeyCodeForm(object param)
        {
            var keyCodeParam = (KeyCodeParam)param;

            var model = new KeyCodeDialogModel(keyCodeParam.CoreState, keyCodeParam.InstallData, keyCodeParam.UseSetup);

            var presenter = new KeyCodeDialogPresenter(model);

            keyCodeParam.Result = ShowDialogIfNeeded(presenter);

            ThreadStopped.Set();
        }

        #endregion Threads and Dialogs

        #region Uninstall

        /// <summary>
        /// Attempts both deletes even if the first fails and logs a single line for the combined
        /// outcome. The result is not passed back, so the uninstall paths return 0 either way.
        /// </summary>
        private void RemoveConfigFile()
        {
            IConfig configTable = _coreState.CoreTables.Config;
            IInstalledProfile instTable = _coreState.CoreTables.InstalledProfile;

            bool success = true;
            if (!configTable.Delete())
            {
                success = false;
            }
            if (!instTable.Delete(-1))
            {
                success = false;
            }

            if (!success)
            {
                Log("Config records NOT deleted");
            }
            else
            {
                Log("Config records deleted");
            }
        }

        #endregion Uninstall

        /// <summary>
        /// Closes any log already open, then opens the named file in append mode in the folder
        /// named by the temp environment variable. When that variable is unset, the relative name
        /// resolves against the current directory. For example, with temp set to folder T, the file
        /// is T\Ixrerio_Uninstall.log.
        /// </summary>
        private void OpenLog(string fileName)
        {
            Dispose();

            if (_logFile == null)
            {
                string temp = Environment.GetEnvironmentVariable("temp");
                string path = temp == null ? fileName : Path.Combine(temp, fileName);

                var fileStream = new FileStream(path, FileMode.Append);
                _logFile = new StreamWriter(fileStream);
            }
        }

        /// <summary>
        /// Each line is flushed at once, so the file holds everything written so far even if the
        /// run stops partway. It does nothing while no log is open.
        /// </summary>
        private void Log(string message)
        {
            if (_logFile != null)
            {
                _logFile.WriteLine(message);
                _logFile.Flush();
            }
        }

        #endregion Static

        #region Privates

        /// <summary>
        /// Snapshots xcentral.ini before the loop so each non-success exit can put the saved values
        /// back. Returns 0 for Finish, 1 when the key code dialog itself answers XactNet, and -1
        /// otherwise.
        /// </summary>
        private int Install(IWin32Window parent, [NotNull]ConnectionResults connectionResults, [NotNull]InstallDataPlus installDataPlus)
        {
            IIniFile iniTable = _coreState.CoreTables.IniFile;
            IniFileRecord[] iniFileRecs = iniTable.GetRecords("xcentral.ini", null, null);

            InstallReturnState ret;
            // Repeats the key code dialog while the result is XactNet (connect only). A Back answer is
            // turned into XactNet so the dialog is shown again; an XactNet answer from the
            // dialog itself restores the ini records and returns 1 at once.
            do
            {
                // Each pass shows the key code dialog again with the same UseSetup value. An
                // XactNet returned from VelmeRoInstall also repeats the loop, while Cancel or
                // Finish from the dialog leave the switch unchanged. Example trace: Back turns
                // into XactNet and the dialog shows again; then Continue leads to VelmeRoInstall,
                // which gives Finish, so the method returns 0.
                ret = StartKeyCodeThread(connectionResults.UseSetup, _coreState, installDataPlus);
                switch (ret)
                {
                    case InstallReturnState.Back:
                        ret = InstallReturnState.XactNet;
                        break;
                    case InstallReturnState.Continue:
                        // Ixrerio - still install but no keycode needed;
                        ret = VelmeRoInstall(parent, connectionResults, installDataPlus);
                        break;
                    case InstallReturnState.XactNet:
                        RestoreIniFileRecs(iniTable, iniFileRecs);
                        return 1;
                }
            } while (ret == InstallReturnState.XactNet);

            // Only Finish counts as success; Cancel and every other state restore the ini
            // records and give -1.
            if (ret == InstallReturnState.Finish)
            {
                return 0;
            }

            RestoreIniFileRecs(iniTable, iniFileRecs);
            return -1;
        }

        /// <summary>
        /// Returns Cancel when there are no connection results or the dialup settings dialog is not
        /// confirmed. Otherwise it runs the install client in status-only style and returns its
        /// state, or Cancel if the client dialog returns false.
        /// </summary>
        private InstallReturnState VelmeRoInstall(IWin32Window parent, [NotNull]ConnectionResults connectionResults, [NotNull]InstallDataPlus installDataPlus)
        {
            if (connectionResults == null)
            {
                return InstallReturnState.Cancel;
            }

            // Show dialup config dlg if dialup times out.  (This is also shown in the
            // Connect() function for initial connect)
            var configController = new DialupConfigController(_coreState, connectionResults.UseSetup, false);
            DialogResult result = configController.ShowDialogIfNeeded(parent);
            if (result != DialogResult.OK)
            {
                return InstallReturnState.Cancel;
            }

            using (var client = new InstallClient(installDataPlus))
            {
                client.Initialize(ClientStyleEnum.StatusOnly, false, _coreState, connectionResults);
                // While the client dialog runs, its InstallProducts event calls back into
                // DoInstallProducts on this instance. The finally block unhooks the handler before
                // the using block disposes the client.
                var handlers = new GetInstEventHandler(this);
                handlers.HookEvents(client);

                try
                {
                    // The key code is copied onto the client before its dialog starts.
                    client.KeyCode = installDataPlus.KeyCode;

                    var ret = client.ShowDialog(parent, false)
                       ? client.ReturnState
                       : InstallReturnState.Cancel;

                    // Sets the static success flag that Run clears at its start.
                    InstallData.InstallClientSucceeded = ret == InstallReturnState.Finish;

                    // #767: #1902 License Install not feeding back to user
                    if (installDataPlus.LicenseInstall && InstallData.InstallClientSucceeded)
                    {
                        MessageBoxOld.Info(parent, RS.OPERATION_SUCCESSFUL);
                    }

                    return ret;
                }
                finally
                {
                    handlers.UnhookEvents(client);
                }
            }
        }

        /// <summary>
        /// Returns -1 when core state or its tables are missing; otherwise 0 for Finish, 1 for
        /// XactNet, and -1 for anything else.
        /// </summary>
        private int NoKeyCodeInstall(IWin32Window parent, [NotNull]ConnectionResults connectionResults, [NotNull]InstallDataPlus installDataPlus)
        {
            if (_coreState == null || _coreState.CoreTables == null)
            {
                return -1;
            }

            string connectMode;
            IIniFile iniFileTbl = _coreState.CoreTables.IniFile;
            // Reads the Connect value from the User section of xcentral.ini; this value chooses
            // whether the online install runs.
            iniFileTbl.Get("xcentral.ini", "User", "Connect", out connectMode);

            InstallReturnState ret = InstallReturnState.XactNet;
            // An empty Connect value, or "Velmero" compared case-insensitively, means the online
            // install runs. Any other mode leaves the result at XactNet (connect only), which returns 1.
            if (connectMode.Length == 0 || String.Compare(connectMode, "Velmero", true) == 0)
            {
                ret = VelmeRoInstall(parent, connectionResults, installDataPlus);
            }

            if (ret == InstallReturnState.Finish)
            {
                return 0;
            }

            if (ret == InstallReturnState.XactNet)
            {
                return 1;
            }

            return -1;
        }

        /// <summary>
        /// For each selection, removes its license count from the allowed licenses of the
        /// application named by that suite's profile. It works on the existing config document, or
        /// on a new one when none exists. Suites missing from the profile table are logged and
        /// skipped. The document is then updated or added according to whether it already existed.
        /// </summary>
        private void RemoveFromConfigFile([NotNull]InstallData installData)
        {
            Log("RemoveFromConfigFile begin");

            IConfig configTbl = _coreState.CoreTables.Config;

            ConfigDoc configDoc;
            bool exists = configTbl.Get(out configDoc);
            if (!exists)
            {
                configDoc = new ConfigDoc();
            }

            ProfileRecord profileRec = null;
            IProfile profileTbl = _coreState.CoreTables.Profile;
            SelectionList selectionList = installData.SelectionList;
            foreach (SelectionData selectionData in selectionList)
            {
                Log(String.Format(
                    "Selection list value (suiteID = {0}; installs = {1})",
                    selectionData.SuiteID, selectionData.Licenses));

                // FIXED: #1134 Uninstall allows weak and strong product version code on same machine (uninstall of straight v4 was deleting whole config record)
                if (profileTbl.Get(selectionData.SuiteID, out profileRec))
                {
                    Log("SuiteID found in profile table");
                    LicenseDoc licenseDoc = configDoc.GetOrAddLicenseDoc(profileRec.Application);
                    // The new allowed value comes from Allowed.Remove with the selection's license
                    // count. It is applied through Security.ChangeAllowedLicenses with the user
                    // code.
                    Security.ChangeAllowedLicenses(licenseDoc, licenseDoc.Allowed.Remove(selectionData.Licenses), _coreState.UserCode);
                }
                else
                {
                    Log("SuiteID NOT found in profile table");
                }
            }

            if (exists)
            {
                configTbl.Update(configDoc);
            }
            else
            {
                configTbl.Add(configDoc);
            }
        }

        /// <summary>
        /// Returns 0 only when a non-license uninstall finishes and the config tables are cleared.
        /// Every other outcome restores the xcentral.ini snapshot and returns -1.
        /// </summary>
        private int Uninstall(IWin32Window parent, [NotNull]ConnectionResults connectionResults, [NotNull]InstallDataPlus installDataPlus)
        {
            // The log opened here stays open for all nested calls, including VelmeRoUninstall and
            // RemoveFromConfigFile, and is closed by the finally block.
            OpenLog("Ixrerio_Uninstall.log");

            try
            {
                Log("Uninstall begin");

                // Snapshot taken before the client runs so the ini values can be put back after a
                // failed removal.
                IniFileRecord[] iniFileRecs = _coreState.CoreTables.IniFile.GetRecords("xcentral.ini", null, null);

                InstallReturnState ret = VelmeRoUninstall(parent, connectionResults, installDataPlus);
                if (ret == InstallReturnState.Finish)
                {
                    if (installDataPlus.LicenseInstall)
                    {
                        RemoveFromConfigFile(installDataPlus);
                    }
                    else
                    {
                        RemoveConfigFile();
                        
                        // Company code might be blank if exiting early on but
                        // that's fine, since we already have the license files.
                        Log("Uninstall returing '0'");
                        return 0;
                    }
                }

                RestoreIniFileRecs(_coreState.CoreTables.IniFile, iniFileRecs);

                Log("Uninstall returing '-1'");
                return -1;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Runs the removal client and returns its state, or Cancel when the client dialog returns
        /// false. For a license removal, the licenses dialog first runs on its own thread.
        /// </summary>
        private InstallReturnState VelmeRoUninstall(IWin32Window parent, [NotNull]ConnectionResults connectionResults, [NotNull]InstallDataPlus installDataPlus)
        {
            Log("VelmeRoUninstall begin");

            InstallReturnState ret;
            if (installDataPlus.LicenseInstall)
            {
                Log("License Install = true");

                // Removing licences: adding is false, the online flag is true and zero licences
                // are not allowed. Any answer other than UpdateBoth ends the uninstall before the
                // server is contacted.
                ret = StartLicensesThread(false, true, false, installDataPlus, _coreState);
                if (ret != InstallReturnState.UpdateBoth)
                {
                    Log(String.Format("VelmeRoUninstall returning '{0}'", ret));
                    return ret;
                }
            }
            else
            {
                Log("License Install = false");
            }

            using (var client = new InstallClient(installDataPlus))
            {
                // The true argument here, against false in VelmeRoInstall, is the only difference
                // in how the client is set up for removal.
                client.Initialize(ClientStyleEnum.StatusOnly, true, _coreState, connectionResults);
                var handlers = new GetInstEventHandler(this);
                handlers.HookEvents(client);

                try
                {
                    ret = client.ShowDialog(parent, false)
                       ? client.ReturnState
                       : InstallReturnState.Cancel;
                }
                finally
                {
                    handlers.UnhookEvents(client);
                }
            }

            // LicenseInstall is read again after the client ran. The success message and the
            // callers' choice between RemoveFromConfigFile and RemoveConfigFile both use this
            // current value.
            Log(string.Format("License install = {0} (it might have changed)", installDataPlus.LicenseInstall ? "true" : "false"));

            InstallData.InstallClientSucceeded = ret == InstallReturnState.Finish;

            // #767: #1902 License Install not feeding back to user
            if (installDataPlus.LicenseInstall && InstallData.InstallClientSucceeded)
            {
                MessageBoxOld.Info(parent, RS.OPERATION_SUCCESSFUL);
            }

            Log(string.Format("VelmeRoUninstall returing '{0}'", ret));
            return ret;
        }

        /// <summary>
        /// The removal runs only for an empty Connect value or "Velmero" in any letter case. Any
        /// other value, such as "X", gives 1 without contacting the server. Unlike Uninstall, no
        /// xcentral.ini snapshot is taken or restored.
        /// </summary>
        private int NoKeyCodeUninstall(IWin32Window parent, [NotNull]ConnectionResults connectionResults, [NotNull]InstallDataPlus installDataPlus)
        {
            OpenLog("Ixrerio_NoKeyCodeUninstall.log");

            try
            {
                Log("NoKeyCodeUninstall begin");

                InstallReturnState ret = InstallReturnState.XactNet;
                string connectMode;
                _coreState.CoreTables.IniFile.Get("xcentral.ini", "User", "Connect", out connectMode);
	            Log(string.Format("Connect Mode from '{0}\\{1}' = '{2}'", Paths.DataCorePath, "xcentral.ini", connectMode));

                // Uninstall typically called no matter what after the fact, so we MUST check here even though we don't have to on install (since the screen we're going catches it).
                if (connectMode.Length == 0 || String.Compare(connectMode, "Velmero", true) == 0)
                {
                    ret = VelmeRoUninstall(parent, connectionResults, installDataPlus);
                }

                if (ret == InstallReturnState.Finish)
                {
                    if (installDataPlus.LicenseInstall)
                    {
                        RemoveFromConfigFile(installDataPlus);
                    }
                    else
                    {
                        RemoveConfigFile();
                        Log("NoKeyCodeUninstall returning '0'");
                        return 0;
                    }
                }
                else if (ret == InstallReturnState.XactNet)
                {
                    Log("NoKeyCodeUninstall returning '1'");
                    return 1;
                }

                Log("NoKeyCodeUninstall returning '-1'");
                return -1;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Called through GetInstEventHandler while an InstallClient dialog is running. If the
        /// install data fails the current-version check against the version profile ID, the reason
        /// is shown and Cancel returned. A license install shows the licenses dialog directly on
        /// the calling thread in adding mode. Otherwise the products dialog runs on its own STA
        /// thread with the data's profile list and license count.
        /// </summary>
        internal InstallReturnState DoInstallProducts(InstallClient client, bool allowZeroLicenses, [NotNull]InstallDataPlus installDataPlus)
        {
            if (installDataPlus == null)
            {
                return InstallReturnState.Cancel;
            }

            string reason;
            if (!ProtocolManager.CheckForCurrentVersion(
                    installDataPlus, _coreState.CoreTables.ProfileMethods.VersionProfileID, out reason))
            {
                MessageBoxOld.SeriousErrorNoParent(reason);
                return InstallReturnState.Cancel;
            }

            InstallReturnState ret;
            if (installDataPlus.LicenseInstall)
            {
               ret = ShowLicensesForm(true, true, allowZeroLicenses, installDataPlus, _coreState);
            }
            else
            {
               ret = StartProductsThread(installDataPlus.ProfilesToInstall, installDataPlus.NumLicenses, true, allowZeroLicenses, installDataPlus, _coreState);
            }

            return ret;
        }

        #endregion Privates

        #endregion Private methods

        /// <summary>
        /// Only the log writer is owned here; with disposing false nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _logFile != null)
            {
                _logFile.Dispose();
                _logFile = null;
            }
        }

        #endregion Methods

        #region Data members

        /// <summary>
        /// Shared by the instance paths; every table read and write goes through its CoreTables.
        /// </summary>
        private readonly ICoreState _coreState;
        /// <summary>
        /// Open only between OpenLog and Dispose, so Log writes nothing during the install paths,
        /// which never open a log.
        /// </summary>
        private StreamWriter _logFile;

        private static IWin32Window _parent;

        /// <summary>
        /// Carries arguments into the products dialog thread and its result back. Result is written
        /// on that thread and read by the caller only after ThreadStopped is set.
        /// </summary>
        private class ProductsParam
        {
            #region Fields

            internal readonly ICoreState CoreState;
            internal readonly string ProfilesToInstall;
            internal readonly int? NumLicenses;
            internal readonly bool VelmeRo;
            internal readonly bool AllowZeroLicenses;
            internal readonly InstallData InstallData;
            internal InstallReturnState Result;

            #endregion Fields

            #region Construction/Destruction

            internal ProductsParam(string profilesToInstall, int? numLicenses, bool velmeRo, bool allowZeroLicenses, [NotNull]InstallData installData, ICoreState coreState)
            {
                ProfilesToInstall = profilesToInstall;
                NumLicenses = numLicenses;
                VelmeRo = velmeRo;
                AllowZeroLicenses = allowZeroLicenses;
                InstallData = installData;
                CoreState = coreState;
            }

            #endregion Construction/Destruction
        }

        /// <summary>
        /// Arguments and result for the licenses dialog thread. Result starts as Cancel, which is
        /// what the caller sees if the dialog code never assigns it.
        /// </summary>
        private class LicensesParam
        {
            #region Fields

            internal readonly bool Adding;
            [NotNull]
            internal readonly ICoreState CoreState;
            internal readonly bool VelmeRo;
            internal readonly bool AllowZeroLicenses;
            [NotNull]
            internal readonly InstallDataPlus InstallDataPlus;
            [NotNull]
            internal InstallReturnState Result;

            #endregion Fields
            
            #region Construction/Destruction

            internal LicensesParam(bool adding, bool velmeRo, bool allowZeroLicenses, [NotNull]InstallDataPlus installDataPlus, [NotNull]ICoreState coreState)
            {
                Adding = adding;
                VelmeRo = velmeRo;
                AllowZeroLicenses = allowZeroLicenses;
                InstallDataPlus = installDataPlus;
                CoreState = coreState;
                Result = InstallReturnState.Cancel;
            }

            #endregion Construction/Destruction
        }

        /// <summary>
        /// Arguments and result for the key code dialog thread; Result is filled in by
        /// ShowKeyCodeForm before the event is set.
        /// </summary>
        private class KeyCodeParam
        {
            #region Fields

            internal readonly ICoreState CoreState;
            internal readonly bool UseSetup;
            internal readonly InstallData InstallData;
            internal InstallReturnState Result;

            #endregion Fields

            #region Construction/Destruction

            internal KeyCodeParam(bool useSetup, ICoreState coreState, [NotNull]InstallData installData)
            {
                UseSetup = useSetup;
                CoreState = coreState;
                InstallData = installData;
            }

            #endregion Construction/Destruction
        }
        #endregion Data members
    }

    /// <summary>
    /// Bridges InstallClient.InstallProducts to GetInst.DoInstallProducts. Disposing this object
    /// also disposes the owning GetInst and closes its log; the install paths only hook and unhook
    /// it.
    /// </summary>
    class GetInstEventHandler : IDisposable
    {
        #region Fields

        private readonly GetInst _owner;

        #endregion Fields
        
        #region Construction/Destruction

        internal GetInstEventHandler(GetInst owner)
        {
            _owner = owner;
        }
        #endregion Construction/Destruction

        #region Methods
        
        internal void HookEvents(InstallClient client)
        {
            client.InstallProducts += OnInstallProducts;
        }

        /// <summary>
        /// A null client is ignored, so unhooking is harmless when the client was never created.
        /// </summary>
        internal void UnhookEvents(InstallClient client)
        {
            if (client != null)
            {
                client.InstallProducts -= OnInstallProducts;
            }
        }

        /// <summary>
        /// When the sender is a control called from another thread, the call is marshalled onto its
        /// UI thread with Invoke. Invoke blocks until DoInstallProducts returns, so ret holds the
        /// result afterwards. Any other sender runs the call directly, and Cancel is returned if
        /// nothing assigns ret.
        /// </summary>
        internal InstallReturnState OnInstallProducts(object sender, InstallEventArgs e)
        {
            var ret = InstallReturnState.Cancel;

            var form = sender as Control;
            if (form != null && form.InvokeRequired)
            {
                form.Invoke(
                    (VoidDelegate) (() => ret = _owner.DoInstallProducts(sender as InstallClient,
                        e.AllowZeroLicenses, e.InstallDataPlus)));
            }
            else
            {
                ret = _owner.DoInstallProducts(sender as InstallClient, e.AllowZeroLicenses, e.InstallDataPlus);
            }

            return ret;
        }

        #endregion Methods

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing the handler disposes the owner GetInst too, not just this object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _owner != null)
            {
                _owner.Dispose();
            }
        }

        #endregion IDisposable Members
    }
}
