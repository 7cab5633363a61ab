/*
 * Starts up and shuts down the desktop client. It connects the local and remote table sets, runs
 * first-instance, upgrade, license, version-profile and installed-profile checks, initializes
 * security, logs the user in, and starts a timer that refreshes active locks. Init (with UI) and
 * InitWithoutUI both go through SharedPreInit, which ends in CommonInit, and finish with
 * SharedPostInit; Deinit and DeInit undo this at shutdown. Nearly every step that can reach the
 * server is followed by a CheckForShutdown call, and a true result makes the caller return false
 * at once. One-time upgrade steps are counted per version in a setup ini, so each step runs once.
 * Database read failures during init are counted in the registry so repeated restarts stop after a
 * limit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.XactNet;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;
using Core.Win32;
using Ixrerio.App.FieldApp;
using Ixrerio.Busi;
using Security = Ixrerio.Busi.Security;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.Proj.Presenter.DataTransfer;
using Ixrerio.UI.DataTransfer;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Holds only static members, so the timer and its tables are process-wide state shared by
    /// SharedPostInit, DeInit and the timer callback.
    /// </summary>
    public class Xact
    {
        /// <summary>
        /// Callback used by ResetProjectDefaults. The first argument is a per-user copy that gets
        /// saved afterwards. The second is the profile's own defaults, which act as the source of
        /// values.
        /// </summary>
        private delegate void ModifyProjectDefaultsFunction(ProjDefaultsDoc doc, ProjDefaultsDoc docProfile);
        /// <summary>
        /// Registry value name. A non-empty value at start-up means a service pack did not finish,
        /// and the stored text becomes the restart arguments.
        /// </summary>
        internal const string RUN_ONCE = "XcentralRunOnce";
        /// <summary>
        /// Registry value name for the count of restarts after database read errors. Both init
        /// methods raise it on failure and delete it after a successful init.
        /// </summary>
        internal const string RESTART_ATTEMPTS = "NumOfRestarts";
        /// <summary>
        /// Delay in seconds for the lock-refresh timer. The timer is one-shot (period 0) and the
        /// callback re-arms it with this same delay.
        /// </summary>
        private const int TIMER_SECONDS = 54;
        /// <summary>
        /// Created at most once by SharedPostInit and disposed and nulled by DeInit.
        /// </summary>
        private static System.Threading.Timer _timer = null;
        /// <summary>
        /// Set by DeInit before the timer is disposed, so a callback that is already running does
        /// not re-arm the timer.
        /// </summary>
        private static bool _timerDisposed = false;
        /// <summary>
        /// Tables whose active locks the timer refreshes. SharedPostInit replaces them on every
        /// call, and DeInit clears them.
        /// </summary>
        private static ICoreTables _timerTables = null;

        /// <summary>
        /// Perform the latch protocol.  This is called from the Ixrerio.Main (to check the latch) and from
        /// CheckValidVersionPart2 (called if the version or time check fails)
        /// </summary>
        /// <param name="coreState"></param>
        /// <param name="connectionResults"></param>
        /// <returns></returns>
        internal static bool DoLatchProtocol(ICoreState coreState, ConnectionResults connectionResults)
        {
            // Do not bother to see if we are wasting our time.
            using (StandardClient client = new StandardClient())
            {
                // Only the license step of the protocol is requested; registration, inventory and
                // upload/download are all skipped.
                ProtocolParams protocolParams = new ProtocolParams(LicenseStyleEnum.CallCenter, RegisterStyleEnum.Skip,
                    InventoryStyleEnum.Skip, UploadDownloadStyleEnum.Skip);
                ConnectionParams connectionParams = new ConnectionParams(protocolParams, OutboxFlagEnum.Nothing,
                    RequestForUsersEnum.Skip, (SmartObjectTypeEnum)(-1), "");
                // The client must be initialized with the connection params and the shared results
                // object before ShowDialog. The using block disposes it on both return paths.
                client.Initialize(Core.MP.VelmeRo.Model.ClientStyleEnum.WrongPassword, connectionParams,
                    coreState, connectionResults);

                // The dialog's boolean result is the whole outcome of the latch protocol.
                if (!client.ShowDialog(false))
                    return false;

                return true;
            }
        }


        /// <summary>
        /// This function just shows the no profiles in version error.  We can retry by confirming profiles.
        /// </summary>
        /// <param name="withUI"></param>
        /// <param name="xm8State"></param>
        private static void ShowNoProfilesError(bool withUI, IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            // Without UI nothing is shown or installed; callers return false after this either
            // way.
            if (withUI)
            {
                bool useProfiles;
                using (Ixrerio.UI.NoProfilesInVersion ui = new Ixrerio.UI.NoProfilesInVersion())
                {
                    string reason;
                    // If the dialog cannot initialize, this is treated the same as the user
                    // declining, and the reason text is discarded.
                    if (!ui.Initialize(xm8State, xfrDelegates, false, out reason))
                    {
                        useProfiles = false;
                    }
                    else
                    {
                        DialogResult result = ui.ShowDialog();
                        useProfiles = (result == DialogResult.OK);
                    }
                }

                // When the user accepts, new profiles are installed from the server; the installed
                // count is not used. The shutdown check result is ignored here because the caller
                // checks for shutdown again itself.
                if (useProfiles)
                {
                    int profilesInstalled;
                    XactNetConnect.InstallNewProfiles(null, xm8State, null, out profilesInstalled, xfrDelegates);
                    CheckForShutdown(xfrDelegates);
                }
            }
        }

        /// <summary>
        /// Checks the version-specific profile and the time checker.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="xfrDelegates"></param>
        /// <returns></returns>
        private static bool CheckValidVersion(IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            // Check to see if we already have the valid version profile.  If so, we are good to go.
            // Otherwise we will have to try to get the valid profile.
            if (CheckVersionProfile(xm8State))
            {
                // Fast path: a single valid version profile is already installed, so no server
                // traffic is needed.
                return true;
            }

            // The slow path may run the latch protocol and then re-read the version profile.
            return CheckValidVersionPart2(xm8State, xfrDelegates);
        }

        /// <summary>
        /// Re-checks registration, runs the latch protocol when a license check makes sense, and
        /// then re-reads the version profile. It returns true only if that final read finds a valid
        /// version profile.
        /// </summary>
        private static bool CheckValidVersionPart2(IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            // First, make sure are base version operations are proceeding correctly.
            // This was already done to a functional base, but is necessary here to "retest" user
            // counts, etc. when we need to get a new profile.
            bool registered = XactNetConnect.IsRegisteredWithXactNet(xm8State, null, false,
                xfrDelegates);
            // Registration may contact the server, so a shutdown requested meanwhile aborts before
            // any dialog is shown.
            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }

            // A license check happens when the install is registered, or when it is not registered
            // but still has a non-empty XactNet address configured. With neither, the method
            // returns false without contacting the server.
            bool checkLicense = registered;
            if (!registered && xm8State != null)
            {
                checkLicense = !string.IsNullOrEmpty(xm8State.GetXactNetAddress(out bool firstGet));
            }

            if (checkLicense)
            {
                // The latch protocol can install or refresh the version profile, which is why the
                // profile is checked again only after it succeeds.
                bool worked = DoLatchProtocol(xm8State, xfrDelegates?.ConnectionResults);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                if (worked)
                {
                    if (CheckVersionProfile(xm8State))
                    {
                        return true;
                    }
                }
            }

            // Reached when no license check was possible, the latch dialog failed, or the version
            // profile is still not valid.
            return false;
        }

        /// <summary>
        /// Checks for the disallowed profiles -- smart objects, need to do time check.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="xfrDelegates"></param>
        /// <param name="profileVersionWasModified"></param>
        /// <returns></returns>
        private static bool CheckDisallowedProfiles(IXm8State xm8State, XfrDelegates xfrDelegates, ref bool profileVersionWasModified)
        {
            // Check for disallowed profiles.  Accept any SmartObjects with inventory records and try
            // to do a time check.
            List<SmartObjectSelectionItem> recs = xm8State.CoreTables.SmartObject.GetSelectionItems("I",
                new[] { SmartObjectTypeEnum.ServerInfo });

            // Pending ServerInfo items (status "I") are accepted through forced UI instead of
            // doing a time check. The method then returns false, and the time check waits for a
            // later call.
            if ((recs != null) && (recs.Count > 0))
            {
                SmartObjectManager.AcceptSmartObjectsForceUI(xm8State, null, xfrDelegates);
                return false;
            }

            // If at this point, we are not registered.  There is no use going any further, because we know there
            // is nothing left to check and we aren't valid.
            if (!XactNetConnect.IsRegisteredWithXactNet(xm8State, null, false, xfrDelegates))
            {
                // Unregistered installs cannot do a time check, so the method gives up before
                // loading profile data.
                return false;
            }

            // Check profile versions from the server.
            ProfileVersionData profileData = new ProfileVersionData();
            // The reason text is not used; a failed load simply ends the check.
            if (!profileData.Load(xm8State, out string reason))
            {
                return false;
            }

            // Baseline for spotting whether the reload in the second pass brings newer
            // profile-version data from the server.
            XWDateTime originalTime = profileData.CurrentAllowed.LastModified;

            // At most two passes. Pass 0 resolves pending server updates through a dialog if there
            // are any, then connects for a time check. Pass 1 reloads the profile data if no
            // updates are pending and ends there. Otherwise it resolves the updates and connects
            // again, then ends. Every path through pass 1 returns false.
            for (int i = 0; i < 2; i++)
            {
                // If we have a new one from the server, make sure we resolve profiles so the old ones
                // can be removed.  Only do this the first time through the loop.
                if (!XNetUpdateSLFunctions.IsEmpty(xm8State.CoreTables))
                {
                    XNetUpdateSLView view = new XNetUpdateSLView();
                    view.Initialize(new XNetUpdateSLPresenter(
                        new Ixrerio.MP.DataTransfer.Model.XNetUpdateSLModel(xm8State)));
                    // A closed dialog (null) counts the same as a cancel (false), and both stop
                    // the check.
                    bool? res = view.ShowDialog();
                    if ((res == null) || (!((bool) res)))
                    {
                        return false;
                    }
                }
                else if (i == 1)
                {
                    // If we didn't manage to get a new one the second time, then return false.
                    if (!profileData.Load(xm8State, out reason))
                    {
                        return false;
                    }

                    // For example, a baseline stamp earlier than the reloaded one sets the flag.
                    // SharedPreInit then reconciles profiles and runs CommonInit once more.
                    if (originalTime < profileData.CurrentAllowed.LastModified)
                    {
                        profileVersionWasModified = true;
                    }

                    return false;
                }

                // Need to do a time check
                IDynamicProgress dynamicProgress = (xfrDelegates == null) ? null :
                    xfrDelegates.DynamicProgressDelegates.OnOpenDynamicProgress();
                try
                {
                    XactNetConnect.Connect(false, true, null,
                        dynamicProgress, xm8State, xfrDelegates);
                }
                finally
                {
                    if (xfrDelegates != null)
                    {
                        xfrDelegates.DynamicProgressDelegates.OnCloseDynamicProgress(dynamicProgress);
                    }
                }

                // Always return false after the first iteration
                if (i > 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the login licenses and the XactNet address.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="xnetConnectResults"></param>
        /// <returns></returns>
        private static bool CheckLicensesAndAddress(IXm8State xm8State, XnetConnectResults? xnetConnectResults)
        {
            // A missing or null config record is replaced by a default ConfigDoc, so the checks
            // below always have an object to read.
            ConfigDoc configDoc;
            if (!xm8State.CoreTables.Config.Get(out configDoc) || (configDoc == null))
            {
                configDoc = new ConfigDoc();
            }

            // The fast path needs both a nonzero login-license count and no address error. Either
            // problem goes to the slower path, which may contact the server.
            if (!configDoc.GetLoginLicenses().IsZero && (configDoc.XactNetAddressError == 0))
            {
                return true;
            }
            else
            {
                return CheckLicensesAndAddressLicensesZero(xm8State, xnetConnectResults, configDoc);
            }
        }

        /// <summary>
        /// Handles the case where there are no login licenses or the XactNet address is in error.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="xnetConnectResults"></param>
        /// <param name="configDoc"></param>
        /// <returns></returns>
        private static bool CheckLicensesAndAddressLicensesZero([NotNull]IXm8State xm8State, 
            [NotNull] XnetConnectResults? xnetConnectResults, ConfigDoc configDoc)
        {
            // Only registered installs try the latch protocol here. Others go straight to
            // re-evaluating the config they already have.
            if (Core.Busi.XactNet.XactNetUtils.IsRegistered(xm8State))
            {
                XfrDelegates xfrDelegates = xnetConnectResults?.XfrDelegates;
                // This is the presenter's latch routine, not DoLatchProtocol in this class.
                bool registeredWithXa = RequiredConnectionDialogPresenter.DoLatchProtocol(xm8State,
                                                xfrDelegates?.ConnectionResults);

                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                // A successful latch may have changed the license count or address state, so the
                // config is read again before the re-check below.
                if (registeredWithXa)
                {
                    if (!xm8State.CoreTables.Config.Get(out configDoc) || (configDoc == null))
                    {
                        configDoc = new ConfigDoc();
                    }
                }
            }

            // The same condition as the fast path, inverted, and evaluated against the config that
            // may have been refreshed.
            if (configDoc.GetLoginLicenses().IsZero || (configDoc.XactNetAddressError != 0))
            {
                RequiredConnectionStyleEnum style = RequiredConnectionStyleEnum.NoLicenses;
                // The address-error style is used only when licenses exist. With zero licenses the
                // dialog opens with style NoLicenses.
                if (!configDoc.GetLoginLicenses().IsZero && (configDoc.XactNetAddressError != 0))
                {
                    // Maps the stored address error code to the matching dialog style.
                    style = RequiredConnectionDialogPresenter.XactNetAddressStateToRequiredConnectionStyle(
                        configDoc.XactNetAddressError);
                }

                RequiredConnectionDialogModel model =
                                new RequiredConnectionDialogModel(xm8State, style, xnetConnectResults);
                RequiredConnectionDialogPresenter presenter =
                    new RequiredConnectionDialogPresenter(model);
                RequiredConnectionDialogView view = new RequiredConnectionDialogView();

                view.Initialize(presenter);
                view.ShowDialog();

                // The presenter's dialog result decides the outcome; a null result (dialog closed
                // without a choice) becomes false.
                return (((Core.Sys.PresenterDialog<RequiredConnectionDialogModel>)presenter).DialogResult
                    .GetValueOrDefault());
            }

            // Licenses and address became valid after the latch, so no dialog is needed.
            return true;
        }

        internal static bool CheckProfiles(bool withUI, IXm8State xm8State, ref bool profileVersionWasModified, 
            XfrDelegates xfrDelegates)
        {
            bool containsValidProfiles;
            bool containsExpiredProfiles;
            bool containsDisallowedProfiles;
            // One scan sets all three flags; see GetProfileStates for the rule that a valid system
            // profile is required.
            GetProfileStates(out containsValidProfiles, out containsExpiredProfiles,
                out containsDisallowedProfiles, xm8State);

            // Valid profiles make the expired and disallowed flags irrelevant.
            if (containsValidProfiles)
            {
                return true;
            }
            else
            {
                return CheckProfilesNoValid(withUI, xm8State, ref profileVersionWasModified,
                    xfrDelegates,
                                            containsDisallowedProfiles,
                                            containsExpiredProfiles);
            }
        }

        /// <summary>
        /// Handles the case where there are no valid profiles.
        /// </summary>
        /// <param name="withUI"></param>
        /// <param name="xm8State"></param>
        /// <param name="xfrDelegates"></param>
        /// <param name="containsDisallowedProfiles"></param>
        /// <param name="containsExpiredProfiles"></param>
        /// <returns></returns>
        private static bool CheckProfilesNoValid(bool withUI, IXm8State xm8State, 
            ref bool profileVersionWasModified, XfrDelegates xfrDelegates,
            bool containsDisallowedProfiles, bool containsExpiredProfiles)
        {
            // Expired profiles take priority over disallowed ones. The latch result is returned
            // directly, and the no-profiles dialog is skipped.
            if (containsExpiredProfiles)
            {
                bool succeeded = CheckLatch(null, xm8State, xfrDelegates);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                return succeeded;
            }
            else if (containsDisallowedProfiles)
            {
                // The result is ignored, but the call can set profileVersionWasModified for the
                // caller's retry. After it, control falls through to the no-profiles dialog.
                CheckDisallowedProfiles(xm8State, xfrDelegates, ref profileVersionWasModified);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }
            }

            // Reached after disallowed-profile handling, or when there are neither valid, expired
            // nor disallowed profiles. Every path through here returns false.
            ShowNoProfilesError(withUI, xm8State, xfrDelegates);
            return false;
        }

        private static bool CommonInit(bool withUI, bool allowProfileLess, IXm8State xm8State, 
            ref bool profileVersionWasModified, XnetConnectResults? xnetConnectResults)
        {
            // Set to true if anything modifies the profile version data.
            profileVersionWasModified = false;
            // Uninstalling, or running with the CheckAppLicense parameter, bypasses every license
            // and profile check.
            if (ApplicationData.Uninstalling || XwCommandLine.Contains(ParameterID.CheckAppLicense))
            {
                return true;
            }

            // The steps run in a fixed order: licenses and address, then the version profile, then
            // installed profiles. Any failure returns before the later steps run.
            if (!CheckLicensesAndAddress(xm8State, xnetConnectResults))
            {
                return false;
            }

            XfrDelegates xfrDelegates = xnetConnectResults?.XfrDelegates;

            // CheckValidVersion deals with the version-specific profile and time checks.  If this profile
            // is not valid and we didn't do a time check, the version checking will either fail or
            // force a time check and allowing us to go to a different profile.  I'm not going to retry
            // our profiles check if this routine returns false, because it is a waste of time.
            if (!CheckValidVersion(xm8State, xfrDelegates))
            {
                return false;
            }

            // Profile-less callers need only a valid license and a valid version profile.
            if (allowProfileLess)
            {
                return true;
            }

            return CheckProfiles(withUI, xm8State, ref profileVersionWasModified, xfrDelegates);
        }

        public static bool Init([NotNull] AppDatabase database, XnetConnectResults? xnetConnectResults,
            out Security? security, out bool dontLogin)
        {
            // Set before anything else so that every early return leaves the out parameter
            // defined.
            dontLogin = false;
            // display splash screen and wait while database is loaded
            WaitDisplay waitDisplay = null;          
            try
            {
                // The shutdown check comes before retVal, so a shutdown ends init even when
                // pre-init succeeded.
                bool retVal = SharedPreInit(out waitDisplay, true, false, database, true,
                    out security, xnetConnectResults);
                if (CheckForShutdown(xnetConnectResults?.XfrDelegates))
                {
                    return false;
                }
                if (!retVal)
                {
                    return false;
                }
                if (security == null)
                {
                    return false;
                }

                // A first-time run without login succeeds here. It skips the concurrent-user
                // check, login and SharedPostInit, so no lock timer is started.
                if (FirstTime.DontLogin())
                {
                    dontLogin = true;
                    return true;
                }

                // The reason from the concurrent-user check is shown as a warning, and login is
                // never attempted.
                if (!security.CheckConcurrentUsers(out string reason))
                {
                    DisplayWarning(reason);
                    return false;
                }                

                // Login may run the latch protocol and show dialogs; the splash is passed in so it
                // can be hidden meanwhile.
                bool loginCompleted = Login(waitDisplay, security, xnetConnectResults);


                if (xnetConnectResults != null && CheckForShutdown(xnetConnectResults.XfrDelegates))
                {
                    return false;
                }

                IXm8State xm8State = security.Xm8State;

                if (loginCompleted)
                {
                    // Credentials are validated against the data-transfer service, and the outcome
                    // is stored in the XidInstanceInfo statics through the callback. Init does not
                    // wait on or read those values.
                    DataTransferService.ValidateCredentials(xm8State.UserRecord,
                        ProfileVersionData.GetFullVersionText(xm8State, true),
                        (wasValid, errorString, dictOfInstances) =>
                        {
                            XidInstanceInfo.WasConnectionMade = wasValid;
                            XidInstanceInfo.ErrorMessage = errorString;
                            XidInstanceInfo.DictionaryOfInstances = dictOfInstances;
                        });

                    // Post-login profile setup replaces the login result, so a failure here also
                    // disposes security below.
                    loginCompleted = PostLogin(xm8State, xnetConnectResults?.XfrDelegates);
                    if (xnetConnectResults != null && CheckForShutdown(xnetConnectResults.XfrDelegates))
                    {
                        return false;
                    }
                }

                if (!loginCompleted)
                {
                    security.Dispose();
                    return false;
                }

                // clear SPID when we successfully log in.
                security.UpdateCurrentUser(xm8State.UserCode);

                // Perform shared post init.
                SharedPostInit(database.Xm8State.CoreTables);
            }
            catch (XDbException ex)
            {
                // Database errors trigger a counted restart. For example, a stored "1" passes the
                // check, becomes 2, is saved, and the user is asked to restart. Once the stored
                // value is 3 or more, the exception is rethrown instead. A missing or non-numeric
                // value counts as 0.
                var numRestarts = 0;
                var regVal = Registry.GetRegistryValue(string.Empty, RESTART_ATTEMPTS);
                if (!String.IsNullOrEmpty(regVal) &&
                    Int32.TryParse(regVal, out numRestarts) &&
                    (numRestarts >= 3))
                {
                    throw;
                }
                
                numRestarts++;
                Registry.SetRegistryValue(string.Empty, RESTART_ATTEMPTS,
                    numRestarts.ToString());
                var restart = AskYesNoQuestion(RS.ERROR_READING_FROM_DATABASE(ex.Message,
                    ApplicationData.GetApplicationForDisplay()));
                if (restart)
                {
                    ApplicationData.Restart = true;
                    ApplicationData.RestartArgs = string.Empty;
                }
                security = null;
                return false;
            }
            finally
            {
                // Runs on every exit, including the exception path: the upgrade marker is cleared
                // and the splash is disposed if it was created.
                ManageProfilesData.UpgradingFromActualVersion = null;
                waitDisplay?.Dispose();
            }

            // Reached only when the try block finishes without returning, so only a full
            // successful init resets the restart counter.
            Registry.DeleteRegistryValue(string.Empty, RESTART_ATTEMPTS);

            // Even after a successful init, a detected small update offers a restart. Accepting
            // returns false so that the caller stops and restarts.
            if (xnetConnectResults?.SOResults.HasSmallUpdate == true)
            {
                var restart = AskYesNoQuestion(RS.SMALL_UPDATE_DETECTED);
                if (restart)
                {
                    ApplicationData.Restart = true;
                    ApplicationData.RestartArgs = string.Empty;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Non-interactive variant: no splash, no login dialog, and the user is switched directly
        /// to userID.
        /// </summary>
        public static bool InitWithoutUI(string userID, bool usePooling, bool allowProfileLess,
            [NotNull] AppDatabase database, out Security security, XnetConnectResults? xnetConnectResults)
        {
            // display splash screen and wait while database is loaded
            WaitDisplay waitDisplay;

            try
            {
                bool retVal = SharedPreInit(out waitDisplay, false, allowProfileLess, database,
                    usePooling, out security, xnetConnectResults);
                if (xnetConnectResults != null && CheckForShutdown(xnetConnectResults.XfrDelegates))
                {
                    return false;
                }
                if (!retVal)
                {
                    return false;
                }
                if (security == null)
                {
                    return false;
                }

                IXm8State xm8State = security.Xm8State;
                // The user is switched without a password prompt; the failure reason is discarded.
                if (!xm8State.ChangeUser(userID, out string reason))
                {
                    return false;
                }

                // Perform shared post init.
                SharedPostInit(database.Xm8State.CoreTables);
            }
            catch (XDbException)
            {
                // Same counting as Init, except that a restart is requested without asking,
                // because there is no UI.
                var numRestarts = 0;
                var regVal = Registry.GetRegistryValue(string.Empty, RESTART_ATTEMPTS);
                if (!String.IsNullOrEmpty(regVal) &&
                    Int32.TryParse(regVal, out numRestarts) &&
                    (numRestarts >= 3))
                {
                    throw;
                }

                numRestarts++;
                Registry.SetRegistryValue(string.Empty, RESTART_ATTEMPTS,
                    numRestarts.ToString());
                ApplicationData.Restart = true;
                ApplicationData.RestartArgs = string.Empty;
                security = null;
                return false;
            }

            Registry.DeleteRegistryValue(string.Empty, RESTART_ATTEMPTS);

            return true;
        }

        public static void SharedPostInit([CanBeNull] ICoreTables pCoreTables)
        {
            // The timer is created only once per process and never while uninstalling. Repeated
            // calls only replace the tables it works on.
            if (_timer == null && !ApplicationData.Uninstalling)
            {
                // The period of 0 makes the timer fire once; _timer_Elapsed re-arms it after each
                // run.
                _timer = new System.Threading.Timer(_timer_Elapsed, null, TIMER_SECONDS * 1000, 0);
                _timerDisposed = false;
            }
            _timerTables = pCoreTables;
        }

        public static void DeInit()
        {
            // The flag is set before Dispose so that a callback already in progress skips
            // re-arming the timer.
            _timerDisposed = true;
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            _timerTables = null;
        }

        private static void _timer_Elapsed(object state)
        {
            // Guards against callbacks that were queued before DeInit ran.
            if (_timer == null || _timerDisposed)
            {
                return;
            }

            // The timer is paused while the locks are updated, so a slow update never overlaps the
            // next tick.
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
            try
            {
                _timerTables?.Locks.UpdateActiveLocks();
            }
            finally
            {
                // The timer is re-armed even if UpdateActiveLocks throws, unless DeInit ran in the
                // meantime.
                if (_timer != null && !_timerDisposed)
                {
                    _timer.Change(TIMER_SECONDS * 1000, 0);
                }
            }
        }

        /// <summary>
        /// Shared non-login stuff for both with and without UI.
        /// </summary>
        /// <param name="waitDisplay"></param>
        /// <param name="withUI"></param>
        /// <param name="allowProfileLess"></param>
        /// <returns></returns>
        public static bool SharedPreInit(out WaitDisplay waitDisplay, bool withUI, 
            bool allowProfileLess, AppDatabase database, bool usePooling, out Security? security,
            XnetConnectResults? xnetConnectResults)
        {
            // Both out values are set first so that every early return leaves them defined.
            waitDisplay = null;
            security = null;

            // A historical version needs a configured standard install; uninstalling skips that
            // check.
            if (!ApplicationData.Uninstalling && !CheckForStandardInstall())
            {
                return false;
            }

            var xfrDelegates = xnetConnectResults?.XfrDelegates;

            FileStream stream = null;
            // The first-time helper is disposed before the database connects. A first-time state
            // during uninstall stops init, and the UI path also enforces the single-instance and
            // first-time flow.
            using (Xm8FirstTime firstTime = new Xm8FirstTime(null, xnetConnectResults?.DynamicProgressDelegates,
                true))
            {
                if (ApplicationData.Uninstalling && FirstTime.IsFirstTime())
                {
                    return false;
                }

                if (withUI && !firstTime.DoFirstTimeSingleInstance(false, ref stream, xfrDelegates))
                {
                    return false;
                }
            }

            // The splash appears only for the first interactive, non-silent instance. Its absence
            // also decides whether command-line forwarding runs below.
            bool showSplash = withUI && !ApplicationData.Silent && SingleInstance.IsFirstInstance();
            if (showSplash)
            {
                waitDisplay = new WaitDisplay();
                waitDisplay.Initialize();
            }

            // Local tables are connected first and then remote tables. A missing local table set
            // is also caught by the null check that follows.
            if (!ConnectXm8Tables(database, usePooling, xnetConnectResults?.DynamicProgressDelegates))
            {
                return false;
            }

            if (database.Xm8Tables == null)
            {
                return false;
            }

            // The connected state is the one the shared models read, with their preferences and message hub (as the data
            // migration tool and the installer set them up), and the services are registered before anything resolves them.
            Shared.Data.GlobalXm8StateWrapper.Xm8State = database.Xm8State;
            Shared.Managers.FactoryManager.PreferenceFactory = new Ixrerio.MP.Global.Model.PreferenceFactory();
            Shared.Util.TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            DependencyHelper.RegisterAllTheThings(database);

            // Without a splash, a forwardable command-line parameter is stored in the registry and
            // sent to the running window. This instance then stops initializing.
            if (!showSplash && ProcessCommandLine())
            {
                RunExternalCommand(database.Xm8State);
                SetFocusToCC(database.Xm8State);
                return false;
            }

            // A historical version must have a licensed standard install. A current version stops
            // if its data was upgraded by a newer version.
            if (!ApplicationData.Uninstalling)
            {
                if (VersionData.IsHistoricalVersion)
                {
                    if (!HasStandardLicenses(database))
                    {
                        return false;
                    }
                }
                else
                {
                    if (Upgraded(database))
                    {
                        return false;
                    }
                }
            }

            // A second interactive instance continues only with CheckAppLicense or when
            // IsIDAllowed(134) returns true.
            if (!SingleInstance.IsFirstInstance() && withUI)
            {
                if (!XwCommandLine.Contains(ParameterID.CheckAppLicense) && 
                    !(database.Xm8Tables.Core.ProfileMethods.IsIDAllowed(134)))
                {
                    return false;
                }
            }

            // Security must exist before the post-connect steps, which go through the database
            // state.
            bool success = Xm8FirstTime.InitSecurity(database.Xm8State, out security, waitDisplay, xfrDelegates);
            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }

            if (!success)
            {
                return false;
            }

            string reason;
            // Post-connect runs twice: first the shared pass, then the local pass, which does work
            // only on workstations. Each pass keeps its own counter in the setup ini.
            if (!DoPostConnect(database, false, out reason))
            {
                DisplaySeriousError(reason);
                return false;
            }

            if (!DoPostConnect(database, true, out reason))
            {
                DisplaySeriousError(reason);
                return false;
            }

            // Post-data-update steps run after both post-connect passes.
            if (!DoPostDataUpdate(database.Xm8State, out reason))
            {
                DisplaySeriousError(reason);
                return false;
            }

            if (!SynchronizeWithServer(database, usePooling))
            {
                return false;
            }

            // Demo mode and accept-inbox runs skip reconciling profiles; other interactive runs
            // reconcile without forcing the UI.
            if (withUI && !XwCommandLine.Contains(ParameterID.DemoMode) &&
                !XwCommandLine.Contains(ParameterID.AcceptInbox))
            {
                success = ReconcileProfiles(database.Xm8State, false, true, true, xfrDelegates);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                if (!success)
                {
                    return false;
                }
            }

            // Silent installs and patch runs ignore the run-once marker.
            if (!XwCommandLine.Contains(ParameterID.SilentInstall) && 
                !XwCommandLine.Contains(ParameterID.Patch))
            {
                string value = Registry.GetRegistryValue(string.Empty,
                    RUN_ONCE);
                if (!String.IsNullOrEmpty(value))
                {
                    if (!ApplicationData.Uninstalling)
                    {
                        DisplayInfo(RS.DETECTED_UNFINISHED_SERVICE_PACK);
                        // The marker is cleared before the restart is requested, so the next start
                        // does not report it again. The restart reuses the stored arguments.
                        Registry.SetRegistryValue(string.Empty,
                            RUN_ONCE, "");
                        ApplicationData.Restart = true;
                        ApplicationData.RestartArgs = value;
                    }
                    // Init stops whenever the marker is present, even while uninstalling, where no
                    // restart is requested.
                    return false;
                }
            }

            bool profileVersionWasModified = false; // Set if the profile version data was modified during the check.
            // CommonInit resets the flag itself; it becomes true only when CheckDisallowedProfiles
            // sees newer profile-version data.
            success = CommonInit(withUI, allowProfileLess, database.Xm8State, ref profileVersionWasModified,
                xnetConnectResults);
            if (CheckForShutdown(xnetConnectResults))
            {
                return false;
            }

            // On failure, newer profile-version data earns one retry: reconcile profiles, then run
            // CommonInit again. The retry is skipped in demo mode and accept-inbox runs.
            if (!success)
            {
                if (profileVersionWasModified && !XwCommandLine.Contains(ParameterID.DemoMode) &&
                    !XwCommandLine.Contains(ParameterID.AcceptInbox))
                {
                    success = ReconcileProfiles(database.Xm8State, false, true, true, xfrDelegates);
                    if (CheckForShutdown(xfrDelegates))
                    {
                        return false;
                    }

                    if (success)
                    {
                        success = CommonInit(withUI, allowProfileLess, database.Xm8State,
                            ref profileVersionWasModified, xnetConnectResults);
                        if (CheckForShutdown(xnetConnectResults))
                        {
                            return false;
                        }

                        if (success)
                        {
                            return true;
                        }
                    }
                }

                // Profile-less callers succeed even when CommonInit and its retry both failed.
                if (allowProfileLess)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        internal static bool UpdateIniFilesForActualVersion(ICoreTables coreTables, string currentActualVersion, out string reason)
        {
            reason = null;
            var foundIt = true;
            // Only the first installed, non-historical version whose major and base minor numbers
            // match this build is handled; the loop breaks after it.
            foreach (InstalledVersionInfo info in VersionData.InstalledVersions.Values)
            {
                // If we find one for this version, we do not update the record in the ini file.
                // For any historical events, the most recent revision is the one that we want
                // to keep...
                if (!info.IsHistorical && (info.Major == BuildNo.MAJOR_VERSION) &&
                    (info.Minor == BuildNo.BASE_MINOR_VERSION))
                {
                    IIniFile iniFileTable = coreTables.Shared.IniFile;
                    bool found = iniFileTable.Get("versions.ini",
                        "Actual Versions", info.Version, out string iniFileVersion);
                    // For example, if the ini holds a version equal to or newer than the current
                    // actual version, it is kept unchanged.
                    if (found && (VersionData.CompareVersions(currentActualVersion, iniFileVersion) <= 0))
                    {
                        // Keep the original revision
                        break;
                    }

                    // The found flag picks update or insert in the ini table. A failure produces a
                    // reason naming the table.
                    if (!iniFileTable.AddOrUpdate(found, "versions.ini",
                        "Actual Versions", info.Version, currentActualVersion))
                    {
                        reason = RS.COULD_NOT_UPDATE_VERSION_IN_TABLE(
                            iniFileTable.GetName(Core.Interface.IDatabase.NameStyleEnum.Display));
                        foundIt = false;
                    }

                    break; 
                }
            }

            // Also true when no installed version matches, in which case the ini file is not
            // touched.
            return foundIt;
        }

        /// <summary>
        /// Check to see if we already have the valid version profile
        /// </summary>
        /// <param name="coreState"></param>
        /// <returns></returns>
        internal static bool CheckVersionProfile(ICoreState coreState)
        {
            InstalledProfileRecord[] irecs =
                coreState.CoreTables.InstalledProfile.Get(coreState.CoreTables.ProfileMethods.VersionProfileID);

            // Valid only when exactly one installed record exists for the version profile ID and
            // it passes IsValid(true). Zero records or duplicates both fail.
            if ((irecs != null) && (irecs.Length == 1) && irecs[0].IsValid(true))
            {
                return true;
            }

            return false;
        }

        private static void GetProfileStates(out bool containsValidProfiles, out bool containsExpiredProfiles,
            out bool containsDisallowedProfiles, ICoreState coreState)
        {
            // Every flag starts false, so an empty record list reports no profiles of any kind.
            containsValidProfiles = containsExpiredProfiles = containsDisallowedProfiles = false;

            bool validSystemProfile = false;

            IEnumerable<JoinedProfileRecord> recs = coreState.CoreTables.GetInstalledProfileRecs(
                ApplicationEnum.FieldApp, false, false, false);

            foreach (JoinedProfileRecord rec in recs)
            {
                // Invalid records count for none of the three flags.
                if (!rec.IsValid(false))
                {
                    continue;
                }

                // A disallowed version is recorded, but such a record can never make the result
                // valid or expired.
                if (!coreState.CoreTables.Shared.InstalledProfile.IsAllowedVersion(rec.InstalledProfile))
                {
                    containsDisallowedProfiles = true;
                    continue;
                }

                if (rec.InstalledProfile.IsExpired)
                {
                    containsExpiredProfiles = true;
                }
                else
                {
                    // The "00" code marks the system profile; non-expired profiles with any other
                    // code count as valid.
                    if (rec.Profile.Code == "00")
                    {
                        validSystemProfile = true;
                    }
                    else
                    {
                        containsValidProfiles = true;
                    }
                }

                // Once both a valid system profile and a valid other profile are seen, the
                // remaining records cannot change the result.
                if (validSystemProfile && containsValidProfiles)
                {
                    break;
                }
            }

            // Without a valid system profile, no profile counts as valid.
            if (!validSystemProfile)
            {
                containsValidProfiles = false;
            }
        }

        /// <summary>
        /// Synchronizes data with the server.
        /// </summary>
        /// <param name="database"></param>
        /// <param name="usePooling"></param>
        /// <returns></returns>
        public static bool SynchronizeWithServer(AppDatabase database, bool usePooling)
        {
            // Today the ECS URL is the only item synchronized.
            if (!SynchronizeEcsUrl(database, usePooling))
            {
                return false;
            }

            return true;
        }

        public static bool SynchronizeEcsUrl(AppDatabase database, bool usePooling)
        {
            // Only Arm companies copy the URL, and the XactCentral application skips it. Both
            // cases count as success.
            if (database.Xm8State.CompanyType != CompanyTypeEnum.Arm)
            {
                return true;
            }

            if (ApplicationData.Application == ApplicationEnum.XactCentral)
            {
                return true;
            }

            // Hard-coded to 2T profile since this only happens if CompanyType is Arm 
            // and we want to do this regardless of the current profile.
            if ((database.RemoteXm8Tables != null))
            {
                // Store the data that we originally sent to the server in INI_INSTANCE_DATA, but be
                // aware that this is an encrypted version.  If for some reason the encryption algorithm
                // ever changes, then we need to have some extra logic to detect changes after
                // upgrades.
                database.RemoteXm8Tables.SetProfile("2T");
                if (database.RemoteXm8Tables.Core.InstanceData.Get(
                    InstanceDataType.ECSUrl, String.Empty, out string mangledUrl,
                    out XactDoc mangledUrlDoc))
                {
                    database.Xm8Tables.SetProfile("2T");
                    // The stored value and its document are copied from remote to local exactly as
                    // stored, without decoding. A missing remote value leaves the local data
                    // unchanged.
                    if (!database.Xm8Tables.Core.InstanceData.AddOrUpdate(null,
                        InstanceDataType.ECSUrl, String.Empty, mangledUrl, mangledUrlDoc))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// This function does not actually call confirm profile UI, but forces the profiles to be
        /// reconciled.  Set confirmOnly to true if you don't want to actually have a new profile installed
        /// right now.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="forceUI"></param>
        /// <param name="confirmOnly"></param>
        /// <param name="confirmOKOnly"></param>
        /// <param name="xfrDelegates"></param>
        /// <returns></returns>
        public static bool ReconcileProfiles(IXm8State xm8State, bool forceUI, bool confirmOnly,
            bool confirmOKOnly, XfrDelegates xfrDelegates)
        {
            bool? succeeded = null;
            string reason = null;
            // Without forced UI, the cheap check comes first: if the loaded profile data says
            // everything is resolved, the version manager is skipped.
            if (!forceUI)
            {
                // If we know we don't have to update the profiles, we are done now.
                ProfileVersionData versionData = new ProfileVersionData();
                if (versionData.Load(xm8State, out reason))
                {
                    if (versionData.EverythingResolved(out reason))
                    {
                        succeeded = true;
                    }
                }
            }

            // Reached when UI is forced, the data did not load, or something is still unresolved.
            if (succeeded == null)
            {
                succeeded = ReconcileProfilesWithVersionManager(xm8State, forceUI, confirmOnly, confirmOKOnly,
                    xfrDelegates, out reason);
            }

            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }

            // A failure is reported only with forced UI and a non-empty reason. Either way, the
            // method returns false only when a shutdown was detected.
            if (!succeeded.Value)
            {
                if (forceUI && !String.IsNullOrEmpty(reason))
                {
                    DisplayInfo(String.Format("{0}\n\n{1}", RS.COULD_NOT_MOVE_PROFILE_DATA, reason));
                }
            }

            return true;
        }

        private static bool ReconcileProfilesWithVersionManager(IXm8State xm8State, bool forceUI, bool confirmOnly, bool confirmOKOnly,
            XfrDelegates xfrDelegates, out string reason)
        {
            ProfileVersionManager manager = new ProfileVersionManager(xm8State, null, xfrDelegates);
            // The manager must load before it reconciles; a load failure returns its reason
            // unchanged.
            if (!manager.Load(xm8State, out reason))
            {
                return false;
            }

            return manager.ReconcileProfileVersions(forceUI, out reason, confirmOnly: confirmOnly, confirmOKOnly: confirmOKOnly);
        }

        /// <summary>
        /// Make sure the current instance's version is older than the standard version.
        /// </summary>
        /// <returns></returns>
        public static bool CheckForStandardInstall()
        {
            if (!VersionData.IsHistoricalVersion)
            {
                // Not a historical version... no checking for standard needs to be done.
                return true;
            }

            return CheckForStandardInstallIsHistorical();
        }

        private static bool CheckForStandardInstallIsHistorical()
        {
            // Running historical needs both a configured standard version and its configuration
            // paths. The paths themselves are discarded.
            InstalledVersionInfo standardVersionInfo = VersionData.StandardVersion;
            if (standardVersionInfo == null)
            {
                DisplaySeriousError(Core.Data.Res.RS.CANNOT_RUN_HISTORICAL_WITHOUT_CONFIGURED_STANDARD);
                return false;
            }

            if (!Paths.GetConfigurationPaths(standardVersionInfo.BaseRegistryKey, out string configPath,
                out string dataPath, out string userPath))
            {
                DisplaySeriousError(Core.Data.Res.RS.CANNOT_RUN_HISTORICAL_WITHOUT_CONFIGURED_STANDARD);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check for at least one license on the standard version.
        /// </summary>
        /// <param name="database"></param>
        /// <returns></returns>
        public static bool HasStandardLicenses(AppDatabase database)
        {
            bool success = false;
            InstalledVersionInfo standardVersionInfo = VersionData.StandardVersion;

            if (standardVersionInfo != null)
            {
                IConfig configTable = database.Xm8Tables.Core.Shared.Config;
                string oldVersion = configTable.Version;
                // The config table is pointed at the standard version only for this read; the
                // finally block restores the old version even if Get throws.
                configTable.Version = standardVersionInfo.Version;

                try
                {
                    ConfigDoc configDoc;
                    // Success requires at least one login license in the standard version's
                    // config.
                    if (configTable.Get(out configDoc) && configDoc.GetLoginLicenses().AtLeastOne)
                    {
                        success = true;
                    }
                }
                finally
                {
                    configTable.Version = oldVersion;
                }
            }

            if (!success)
            {
                DisplaySeriousError(Core.Data.Res.RS.CANNOT_RUN_HISTORICAL_WITHOUT_STANDARD);
            }

            return success;
        }

        private static bool Upgraded(AppDatabase database)
        {
            ISharedTables sharedTables = database.Xm8Tables.Core.Shared;
            string thisVersion = VersionData.CurrentVersionStoredValue;
            string newVersion;
            // Follows the chain of Major Upgrade entries. For example, A→B and B→C leave
            // thisVersion at C. A version with no entry stays unchanged, so it reports no upgrade.
            while (sharedTables.IniFile.Get("versions.ini", "Major Upgrade",
                thisVersion, out newVersion))
            {
                thisVersion = newVersion;
            }

            // return true if this version has been upgraded to something else
            if (thisVersion == VersionData.CurrentVersionStoredValue)
            {
                return false;
            }

            // The display text uses the recorded actual version when one exists and falls back to
            // the version key itself otherwise.
            if (!sharedTables.IniFile.Get("versions.ini", "Actual Versions",
                    thisVersion, out string actualVersion))
            {
                actualVersion = thisVersion;
            }

            VersionDataDoc versionDataDoc = CoreState.GetVersionDataDoc(sharedTables.SharedInstanceData);
            string actualVersionToDisplay = VersionData.ActualVersionToDisplay(actualVersion, versionDataDoc);

            DisplayInfo(Core.Data.Res.RS.DATA_UPGRADED_BY_VERSION(actualVersionToDisplay));

            return true;
        }

        public static void Deinit(AppDatabase database, ref Security? security)
        {
            // Verify that we are not unzipping any files.  If so, we shouldn't interrupt or it may
            // mess things up.
            for (int i = 0; i < 300; i++)
            {
                if (!DataZip.IsUnzipping)
                {
                    break;
                }

                Thread.Sleep(1000);
            }
            if (database != null)
            {
                // The database is uninitialized before security is torn down, followed by the
                // shared internet connection and the lock timer.
                database.Uninitialize();
                Xm8FirstTime.DeinitSecurity(database.Xm8State, ref security);
            }

            ((IDisposable)InternetConnection.Current).Dispose();
            DeInit();
        }

        #region Post Connect Processing

        internal static int GetPostConnectVersion(bool local)
        {
            // Return one more than the number of updates we know about... different possibilities to shift
            // the # of updates to match the 1 to x update stuff.
            return NumPostConnectUpdates(local, VersionData.CurrentVersionActualValue) + 1;
        }

        /// <summary>
        /// For each profile in the table of that type, get the profile-specific doc and pass it
        /// to modifyFunction.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="profileCode"></param>
        /// <param name="modifyFunction"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private static bool ResetProjectDefaults(IXm8State xm8State, string profileCode,
            ModifyProjectDefaultsFunction modifyFunction, out string reason)
        {
            // The current profile is saved so that the finally block can restore it, whether the
            // reset succeeds, fails or throws.
            string savedProfileCode = xm8State.ProfileCode;
            try
            {
                if (!xm8State.ChangeProfile(profileCode, out reason))
                {
                    return false;
                }

                int numErrors = 0;
                Dictionary<string, XactDoc> namesAndDocs = xm8State.Xm8Tables.UserProfileData.GetUserDocs(
                    Ixrerio.Interface.ITables.UserProfileDataType.ProjectDefaults);

                // This would occur if there were no entries in the table.
                if (namesAndDocs == null)
                {
                    // A null result counts as an error, so a table with no entries makes the reset
                    // fail.
                    numErrors++;
                }
                else
                {
                    ProjDefaultsDoc profileDoc = xm8State.ProfileProjDefaults;
                    foreach (KeyValuePair<string, XactDoc> kvp in namesAndDocs)
                    {
                        // Each stored doc is copied into a new ProjDefaultsDoc, changed by the
                        // callback against the profile's defaults, and written back under the same
                        // key.
                        ProjDefaultsDoc doc = new ProjDefaultsDoc();
                        doc.CloneReferenceFrom(kvp.Value);
                        modifyFunction(doc, profileDoc);

                        if (!xm8State.Xm8Tables.UserProfileData.Update(kvp.Key,
                            Ixrerio.Interface.ITables.UserProfileDataType.ProjectDefaults,
                            doc))
                        {
                            numErrors++;
                        }
                    }
                }

                // All docs are attempted even after a failed update, and one combined reason is
                // returned at the end.
                if (numErrors > 0)
                {
                    reason = Core.Data.Res.RS.COULD_NOT_UPDATE_DEFAULTS;
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions become a false result with their message; the profile is still
                // restored.
                reason = ex.Message;
                return false;
            }
            finally
            {
                xm8State.ChangeProfile(savedProfileCode, out _);
            }
        }

        private static bool DoPostConnect([NotNull] AppDatabase database, bool local, out string reason)
        {
            // The local pass does work only on workstations; elsewhere it succeeds without
            // touching the ini.
            if (local && !ApplicationData.IsWorkStation)
            {
                reason = null;
                return true;
            }

            int updateVersion = 0;

            // Update off of the actual version, not the "front version", because otherwise an intermediate
            // version (e.g. 2.091) would cause us to skip steps that need to be done after a later
            // one (e.g. 2.010).
            string currentActualVersion = VersionData.CurrentVersionActualValue;
            SetupIni setupIni = new SetupIni(local);
            // The stored counter is one-based, and 0 means this version has no record yet. The
            // read reason is overwritten by later steps.
            setupIni.GetPostConnectVersion(currentActualVersion, ref updateVersion, out reason);
            int originalUpdateVersion = updateVersion;
            try
            {
                bool newUpdate;
                // On the first run for a version, the shared pass also records the actual version
                // in versions.ini. In both passes the counter then starts at 1.
                if (updateVersion == 0)
                {
                    if (!local)
                    {
                        newUpdate = UpdateIniFilesForActualVersion(database.Xm8State.CoreTables,
                            currentActualVersion, out reason);
                        if (!newUpdate)
                        {
                            return false;
                        }
                    }

                    updateVersion = 1;
                }

                // For example, a stored counter of 3 means two steps are done, so handling starts
                // after step 2 and the number performed is added back.
                int localUpdateVersion = updateVersion - 1;
                int numPossibleUpdates = NumPostConnectUpdates(local, currentActualVersion);
                if (localUpdateVersion < numPossibleUpdates)
                {
                    newUpdate = HandlePostConnectUpdates(local, currentActualVersion,
                            ref localUpdateVersion, out reason);
                    updateVersion += localUpdateVersion;
                    if (!newUpdate)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                // Written in finally so that progress is saved even after a failed step, and only
                // when the counter changed.
                if (updateVersion != originalUpdateVersion)
                {
                    setupIni.SetPostConnectVersion(currentActualVersion, updateVersion, out reason);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the amount of possible updates for this function given the current version.
        /// </summary>
        /// <param name="local"></param>
        /// <param name="currentActualVersion"></param>
        /// <returns></returns>
        private static int NumPostConnectUpdates(bool local, string currentActualVersion)
        {
            switch (currentActualVersion)
            {
                case "27.000":
                    return 0;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Performs the number of updates actually requested.  Passes the number actually performed back
        /// in updates.
        /// </summary>
        /// <param name="local"></param>
        /// <param name="currentActualVersion"></param>
        /// <param name="updates"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private static bool HandlePostConnectUpdates(bool local, string currentActualVersion, ref int updates, out string reason)
        {
            reason = null;

            switch (currentActualVersion)
            {
                case "27.000":
                    {
                        if (local)
                        {
                            updates = 0;
                        }
                        else
                        {
                            updates = 0;
                        }
                    }
                    break;
            }

            return true;
        }

        #endregion

        #region Post Data Update Processing

        private static void ProjectDefaultChangesForDrataTia(ProjDefaultsDoc doc, ProjDefaultsDoc docProfile)
        {
            // Copies the opening and closing statements from the profile's defaults into each
            // per-user copy.
            doc.ModelOpeningStatement = docProfile.ModelOpeningStatement;
            doc.ClosingStatement = docProfile.ClosingStatement;
        }

        internal static int PostDataUpdateVersion
        {
            get
            {
                return NumPostDataUpdateUpdates(VersionData.CurrentVersionActualValue);
            }
        }

        internal static bool DoPostDataUpdate(IXm8State xm8State, out string reason)
        {
            int updateVersion = 0;
            string currentActualVersion = VersionData.CurrentVersionActualValue;
            int dataVersion = Utils.GetDataVersion(xm8State.CoreTables);
            // Steps run only when the data version equals this build's minor version. Any other
            // data version succeeds without work.
            if (dataVersion.ToString() != BuildNo.MINOR_VERSION)
            {
                reason = null;
                return true;
            }

            SetupIni setupIni = new SetupIni(false);
            // This counter is zero-based, unlike the post-connect one: 0 means no step has run
            // yet.
            setupIni.GetPostDataUpdateVersion(currentActualVersion, ref updateVersion, out reason);
            int originalUpdateVersion = updateVersion;
            try
            {
                int localUpdateVersion = updateVersion;
                int numPossibleUpdates = NumPostDataUpdateUpdates(currentActualVersion);
                // For example, on 27.005 with a stored 0, one step is possible, so the handler
                // runs.
                if (localUpdateVersion < numPossibleUpdates)
                {
                    bool newUpdate = HandlePostDataUpdateUpdates(xm8State, currentActualVersion,
                        ref localUpdateVersion, out reason);
                    updateVersion += localUpdateVersion;
                    if (!newUpdate)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                // Saved in finally and only when changed; the save error text is ignored.
                if (updateVersion != originalUpdateVersion)
                {
                    setupIni.SetPostDataUpdateVersion(currentActualVersion, updateVersion, out var iniError);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the amount of possible updates for this function given the current version.
        /// </summary>
        /// <param name="currentActualVersion"></param>
        /// <returns></returns>
        private static int NumPostDataUpdateUpdates(string currentActualVersion)
        {
            switch (currentActualVersion)
            {
                // Version 27.005 has exactly one post-data-update step; every other version has
                // none.
                case "27.005":
                    return 1;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Performs the number of updates actually requested.  Passes the number actually performed back
        /// in updates.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="currentActualVersion"></param>
        /// <param name="updates"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        private static bool HandlePostDataUpdateUpdates(IXm8State xm8State, string currentActualVersion, ref int updates,
            out string reason)
        {
            reason = null;

            switch (currentActualVersion)
            {
                case "27.005":
                    {
                        // For example, a stored 0 makes this step reset the 5R project defaults
                        // and set updates to 1, which the caller saves. A stored 1 skips it.
                        if (updates == 0)
                        {
                            if (!ResetProjectDefaults(xm8State, "5R",
                                ProjectDefaultChangesForDrataTia, out reason))
                            {
                                return false;
                            }

                            updates = 1;
                        }
                    }
                    break;

            }

            return true;
        }

        #endregion

        /// <summary>
        /// Returns a true if we are running as a standalone app.
        /// </summary>
        /// <returns></returns>
        public static bool ProcessCommandLine()
        {
            foreach (KeyValuePair<ParameterID, List<String>> kvp in XwCommandLine.Parameters)
            {
                // Only the first parameter found among NoPassword, SystemToolsUser and ClientDebug
                // is forwarded; other parameters are ignored.
                switch (kvp.Key)
                {
                    case ParameterID.NoPassword:
                    case ParameterID.SystemToolsUser:
                    case ParameterID.ClientDebug:
                        {
                            string command = XwCommandLine.IDToString(kvp.Key);
                            // For example, a parameter with values a and b becomes "name?a&b". The
                            // trailing '&' is trimmed, and a parameter without values is stored as
                            // its name alone.
                            if ((kvp.Value != null) && (kvp.Value.Count > 0))
                            {
                                command += '?';
                                foreach (string value in kvp.Value)
                                {
                                    command += value;
                                    command += '&';
                                }

                                command = command.Trim('&');
                            }
                            // The command is stored under the registry value "Command" before
                            // returning true, which stops init in SharedPreInit.
                            Registry.SetRegistryValue(string.Empty, "Command", command);
                            return true;
                        }
                }
            }

            return false;
        }

        public static bool GetCCHandle(IXm8State xm8State, out IntPtr win)
        {
            win = IntPtr.Zero;
            return false;
        }

        public static void RunExternalCommand(IXm8State xm8State)
        {
            IntPtr win;
            if (GetCCHandle(xm8State, out win))
            {
                User32.SendMessage(win, 11027, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public static void SetFocusToCC(IXm8State xm8State)
        {
            IntPtr win;
            if (GetCCHandle(xm8State, out win))
            {
                // A minimized window is restored first, because a minimized window would not
                // become visible when brought to the foreground.
                if (User32.IsIconic(win))
                {
                    User32.ShowWindow(win, User32.SW_RESTORE);
                }

                User32.SetForegroundWindow(win);
            }
        }

        public static void XactNetCommunicateExited(IXm8State? xm8State, XnetConnectResults? xnetConnectResults)
        {
            if (ApplicationData.Uninstalling)
            {
                return;
            }

            try
            {
                // Shared and profile caches are reset so that data changed during the connection
                // is read again before the after-connect callback runs.
                ISharedTables sharedTables = xm8State.CoreTables.Shared;
                sharedTables.IniFile.ResetCache();
                sharedTables.InstalledProfile.ResetCache();
                sharedTables.ProfileVersions.ResetCache();
                sharedTables.SharedProfile.ResetCache();
                xm8State.CoreTables.Profile.ResetCache();
                xnetConnectResults?.XnetConnectDelegates.ConnectionDelegates.OnAfterConnect(
                    xnetConnectResults.ConnectionResults);
            }
            catch
            {
                // Just don't do it then.
            }
        }

        internal static bool CheckForShutdown(XnetConnectResults? xnetConnectResults)
        {
            if (xnetConnectResults == null)
            {
                return false;
            }

            return CheckForShutdown(xnetConnectResults.XfrDelegates);
        }

        internal static bool CheckForShutdown(XfrDelegates xfrDelegates)
        {
            if (xfrDelegates == null)
            {
                return false;
            }

            // Present results that are not shutting down end the check. Missing results, or
            // results that are shutting down, go to the SmartObjectResults overload.
            if ((xfrDelegates.SOResults != null) && (!xfrDelegates.SOResults.ConnectionResults.ShuttingDown))
            {
                return false;
            }

            return CheckForShutdown(xfrDelegates.SOResults);
        }

        internal static bool CheckForShutdown(SmartObjectResults soResults)
        {
            // A shutdown flag on the results is enough; otherwise XactNetConnect makes the final
            // decision.
            if ((soResults != null) && soResults.ShuttingDown)
            {
                return true;
            }

            return XactNetConnect.CheckForShutdown(null,
                soResults);
        }

        // Checks if there is already an inbox item of this inventory or SO type.  We will call this for
        // SP or license notices (or anything else with version based notifications).  If there is already
        // an inbox item for any notification with this version, this will return true.
        internal static bool HasUpdateInInbox(string version, IXm8State xm8State)
        {
            ISmartObject db = xm8State.CoreTables.SmartObject;
            string[] statusCodes = { "I" };
            // Only pending (status "I") ServerInfo items are checked; their LicenseRequest
            // property must compare equal to the given version.
            if (db.GetRecs(null, statusCodes, new[] { SmartObjectTypeEnum.ServerInfo }, out SmartObjectRecord[] recs))
            {
                foreach (SmartObjectRecord rec in recs)
                {
                    PropertyList props = new PropertyList(rec.Properties);
                    string val = props.GetValue(Core.Data.PropertyID.LicenseRequest);
                    if (VersionData.CompareVersions(val, version) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // This will check to see if there is an inbox item of an Inventory type for this SP or license version.
        internal static bool HasUpdateInfo(string version, IXm8State xm8State)
        {
            // Check the inbox to see if there is at least one item left in the inbox.
            string mainPart, servicePart;
            bool decoded;
            // The version must split into parts, and its service part must parse as an integer;
            // otherwise no inbox item is reported.
            if (!VersionData.SplitVersionStoredValue(version, out mainPart, out servicePart, out decoded))
            {
                return false;
            }

            int serviceRelease;
            if (!int.TryParse(servicePart, out serviceRelease))
            {
                return false;
            }

            ISmartObject db = xm8State.CoreTables.SmartObject;
            string[] statusCodes = { "I" };
            if (db.GetRecs(null, statusCodes, new[] { SmartObjectTypeEnum.Inventory }, out SmartObjectRecord[] recs))
            {
                foreach (SmartObjectRecord rec in recs)
                {
                    SmartObject so = new SmartObject(rec, xm8State.CoreTables);
                    // Items with fewer than two files are skipped; the first two files hold the
                    // content passed to InventoryRecord.
                    if (so.Files.Count >= 2)
                    {
                        InventoryRecord inv = new InventoryRecord(so.Files[0].GetContent(true), so.Files[1].GetContent(true));
                        // Only program-target inventory is compared, using the service-pack
                        // version it carries.
                        if (inv.Target == InventoryTargetEnum.Program)
                        {
                            string possibleVersion = Core.Busi.VelmeRo.VelmeRoUtils.GetServicePackVersionFromInventoryRecord(inv);
                            if (!String.IsNullOrEmpty(possibleVersion) && 
                                (VersionData.CompareVersions(possibleVersion, version) == 0))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public static void CheckForPendingUpdates(UIElement? owner, IXm8State xm8State, XnetConnectResults? xnetConnectResults)
        {
            // We don't check for pending updates if we are doing a small update and we are about to ask
            // for an early update.
            if (XfrXactNet.HasSmallUpdate(xnetConnectResults?.SOResults, false, xm8State))
            {
                return;
            }

            InventoryRecord[] recs;
            if (!xm8State.CoreTables.Inventory.GetPendingUpdates(out recs))
            {
                return;
            }

            // Pending updates are compared with the service-pack versions already notified; each
            // new non-empty version is added.
            bool foundNonZero = false;
            InstanceSettingsDoc instSettings = xm8State.InstanceSettings;
            SysDictionary<string> sps = instSettings.ServicePackNotifications;
            foreach (InventoryRecord rec in recs)
            {
                string val = Core.Busi.VelmeRo.VelmeRoUtils.GetServicePackVersionFromInventoryRecord(rec);
                if (!String.IsNullOrEmpty(val) && (!sps.Contains(val)))
                {
                    sps.Add(val);
                    foundNonZero = true;
                }
            }

            // If every version has already been notified, nothing is saved and no update UI is
            // shown.
            if (!foundNonZero)
            {
                return;
            }

            // The notified list is saved before DoUpdates runs, so the same versions are not
            // offered again on the next start.
            instSettings.ServicePackNotifications = sps;
            xm8State.CoreTables.InstanceData.Update(InstanceDataType.General,
                instSettings);

            XactNetConnect.DoUpdates((UIWindowBase)owner, xm8State, false, false, xnetConnectResults);
        }

        public static void CheckForLicenseChanges(IXm8State xm8State,
            XnetConnectResults? xnetConnectResults)
        {
        }

        #region InstallTables

        public static bool ConnectXm8Tables(AppDatabase database, bool usePooling,
            DynamicProgressDelegates dynamicProgressDelegates)
        {
            // Local tables first, then remote; a local failure skips the remote attempt.
            if (!ConnectXm8Tables(database, false, usePooling, dynamicProgressDelegates))
            {
                return false;
            }

            if (!ConnectXm8Tables(database, true, usePooling, dynamicProgressDelegates))
            {
                return false;
            }

            return true;
        }

        private static bool ConnectXm8Tables(AppDatabase database, bool remote, bool usePooling,
            DynamicProgressDelegates? dynamicProgressDelegates)
        {
            // A table set that is already connected is left as it is and counts as success.
            if (remote)
            {
                if (database.RemoteXm8Tables != null)
                {
                    return true;
                }
            }
            else if (database.Xm8Tables != null)
            {
                return true;
            }

            bool removeActivity = false;
            string whichTableFolder = Paths.DataPath;

            // An empty data path skips connecting; the "unable to connect" warning below is shown
            // and the method still returns true.
            if (whichTableFolder.Length > 0)
            {
                if (remote)
                {
                    SetupIni setupIni = new SetupIni(true);
                    // The remote set is used only when the setup ini has HaveRemoteServer set to
                    // yes; otherwise it is skipped and counts as success.
                    if (!setupIni.IsValueYes("HaveRemoteServer"))
                    {
                        return true;
                    }
                }

                bool tryAgain = true;
                // Repeats only when the user picks Retry after the local database fails
                // validation.
                while (tryAgain)
                {
                    tryAgain = false;
                    removeActivity =
                        database.Connect(remote, whichTableFolder, null, false, usePooling,
                            dynamicProgressDelegates, out var connectFail,
                            out var errorString);

                    // A remote connection failure is not fatal; a message appears only for a
                    // missing database or a user dismissal. A local failure shows a warning and
                    // fails.
                    if (!removeActivity)
                    {
                        if (remote)
                        {
                            if (connectFail == Core.Db.Database.TableManager.ConnectFailureEnum.DatabaseDoesntExist ||
                                connectFail == Core.Db.Database.TableManager.ConnectFailureEnum.UserDismiss)
                            {
                                DisplayInfo(errorString);
                            }
                            return true;
                        }

                        DisplayWarning(errorString);
                        return false;
                    }

                    // An invalid remote database is skipped without Initialize; an invalid local
                    // one asks Retry or Cancel.
                    if (!database.IsValid(remote, out errorString))
                    {
                        if (!remote)
                        {
                            var result = MessageBoxNew.RetryCancelNoParent(errorString);
                            if (result == Result.Retry)
                            {
                                tryAgain = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (!database.Initialize(remote, whichTableFolder, ApplicationData.Uninstalling,
                        dynamicProgressDelegates, out errorString))
                    {
                        DisplaySeriousError(errorString);
                        return false;
                    }
                }
            }

            if (!removeActivity)
            {
                var errorString = RS.UNABLE_TO_CONNECT_TO_DATABASE(remote ? "remote " : "");
                DisplayWarning(errorString);
            }

            return true;
        }

        private static bool AllProfilesExpired(IXm8State xm8State)
        {
            // Expired records of every kind are counted, but only non-system profiles are counted
            // in the total. With no records, both counts are 0 and the result is true.
            var currentProfileDoc = xm8State.CoreTables.GetInstalledProfileRecs(
                xm8State.Application, false, true);

            int numProfiles = 0;
            int numExpired = 0;
            foreach (JoinedProfileRecord jpr in currentProfileDoc)
            {
                if (jpr.InstalledProfile.IsExpired)
                {
                    numExpired++;
                }
                if (!jpr.Profile.IsSystemProfile)
                {
                    numProfiles++;

                    // Put valid profiles in the cache.
                    jpr.IsValid(true);
                }
            }

            return (numExpired == numProfiles);
        }
        #endregion

        #region Latch Functions

        /// <summary>
        /// This is a wrapper around the latch protocol.  It exists only so that the split
        /// real code can be called without possibly displaying a login window after a public
        /// version key.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckLatch(System.Windows.Forms.IWin32Window? parent, IXm8State xm8State,
            XfrDelegates xfrDelegates)
        {
            // The latch date check may show UI; a shutdown during it turns the result into false.
            var succeeded =  Ixrerio.UI.Latch.CheckLatchDate(true, parent, null, xm8State, xfrDelegates);
            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }
            return succeeded;
        }
        #endregion

        #region Login Related Functions
        private static bool SkipLogin(IXm8State xm8State)
        {
            // Skipping login needs both the NoPassword parameter and password use disabled in the
            // security master settings.
            return (XwCommandLine.Parameters.ContainsKey(ParameterID.NoPassword) &&
                (xm8State.SecurityMasterDoc.UserPasswordOptions == SecurityMasterDoc.PasswordOptions.PWD_OPT_NOT_USED));
        }

        /// <summary>
        /// Calculate default userID.
        /// </summary>
        private static void GetDefaultLoginParameters(IXm8State xm8State, out string? userID)
        {
            userID = null;

            // With default-to-system enabled, the upper-cased OS user name is used. Otherwise the
            // last login from the registry is used, except under terminal services, where the ID
            // stays null.
            if (xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.LoginUserIDDefaultToSystem))
            {
                userID = ApplicationData.OSUser.ToUpper();
            }
            else
            {
                if (!ApplicationData.IsTerminalServices)
                {
                    userID = Registry.GetRegistryValue(string.Empty, "LAST_LOGIN") ?? string.Empty;
                }
            }
        }

        /// <summary>
        /// Show regular login window
        /// </summary>
        public static bool NonAutoLogin(WaitDisplay? splashScreen, Ixrerio.Busi.Security security, ref string userID)
        {
            // The splash is hidden while the modal login dialog is shown and shown again in
            // finally, unless it was disposed meanwhile.
            if (splashScreen != null)
            {
                splashScreen.Hide();
            }
            try
            {
                using (Ixrerio.UI.Login login = new Ixrerio.UI.Login())
                {
                    login.Initialize(security, userID);

                    if (login.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }

                    // The caller's user ID is replaced only after the dialog returns OK.
                    userID = login.UserID;
                }
            }
            finally
            {
                if (splashScreen != null && !splashScreen.IsDisposed)
                {
                    splashScreen.Show();
                }
            }

            return true;
        }

        private static bool AutoLogin(WaitDisplay? splashScreen, Ixrerio.Busi.Security security, string userID)
        {
            Ixrerio.UI.LoginUI loginUI = new Ixrerio.UI.LoginUI(splashScreen);
            var loginController = new LoginController(security, loginUI.YesNoQuestion,
                loginUI.ModifyUserLicenses, loginUI.ShowAssociationsWindow);

            string invalidInfoReason;
            var failedField = LoginController.FailedFieldEnum.None;
            var usePassword = security.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.LoginPasswordEntry);
            // Validation is done without a dialog, using the default user ID; the controller may
            // still ask questions through the LoginUI callbacks.
            var autoLogin = loginController.ValidateAll(userID, usePassword, null, true, (!ApplicationData.IsWorkStation), false, 
                out failedField, out invalidInfoReason);
            if (!autoLogin)
            {
                // Display the error reason, if there is one.  If the failed field is blank, do not
                // show the login screen
                if (!String.IsNullOrEmpty(invalidInfoReason))
                {
                    DisplayWarning(invalidInfoReason);
                }

                return false;
            }
            return true;
        }

        private static bool Login(WaitDisplay? splashScreen, Ixrerio.Busi.Security security,
            XnetConnectResults? xnetConnectResults)
        {
            // Logging in
            IXm8State xm8State = security.Xm8State;
            XfrDelegates xfrDelegates = xnetConnectResults?.XfrDelegates;

            // If every profile is expired, the latch runs once and the profiles are checked again.
            // Login fails if they are all still expired.
            if (AllProfilesExpired(xm8State))
            {
                CheckLatch(splashScreen, xm8State, xfrDelegates);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                if (AllProfilesExpired(xm8State))
                {
                    return false;
                }
            }
            GetDefaultLoginParameters(xm8State, out string? defaultUserID);

            // Determine if password should be used or not
            var availablePwd = xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.LoginPasswordEntry);

            bool loggedIn = false;
            // With password entry available, only automatic login is tried and its failure ends
            // login. Without it, a NoPassword auto login may succeed, and the dialog is then
            // skipped.
            if (availablePwd || SkipLogin(xm8State))
            {
                loggedIn = AutoLogin(splashScreen, security, defaultUserID);
                if (!loggedIn)
                {
                    if (availablePwd)
                    {
                        return false;
                    }
                }
            }

            if (!loggedIn)
            {
                // The login dialog is the fallback whenever automatic login was not tried, or was
                // tried only because of NoPassword and failed.
                if (!NonAutoLogin(splashScreen, security, ref defaultUserID))
                {
                    return false;
                }
            }

            // Save current language, if this user hasn't already selected one.
            xm8State.CoreTables.UserData.AddOrUpdate((bool?) null,
                xm8State.UserCode, UserDataType.PreferredCulture, CultureItem.GetPrefix(Core.Sys.Cultures.StartUpCulture.Name),
                Core.Sys.Cultures.StartUpCulture.Name, null);

            // validate the users current language
            xm8State.LanguageMethods.ValidateCurrentLanguage(true);

            // A failed clock check ends login after the user has been identified but before any
            // login time is recorded.
            if (!ValidateSysDateTime(splashScreen,xm8State))
            {
                return false;
            }

            // clear logins
            xm8State.CoreTables.Shared.SharedLocks.ChangeLockOwner("STE", "USE",
                LockTypeEnum.Session, string.Empty, null);

            // update the userdoc with current login-time
            xm8State.UserRecord.UserDoc.LastLogin = new XWDateTime(true);
            var userDoc = xm8State.UserRecord.UserDoc;
            if (userDoc.FirstLogin.IsEmpty)
            {
                userDoc.FirstLogin = new XWDateTime(true);
            }
            xm8State.SaveUserRecord(out _);

            return true;
        }

        public static void AskAboutSmallUpdates(SmartObjectResults? soResults)
        {
            // A question already asked during this run is not asked again.
            if ((soResults != null) && soResults.AlreadyAskedAboutSmallUpdate)
            {
                // Don't ask if we already asked for some reason.
                return;
            }

            XfrXactNet.HasSmallUpdate(soResults, true, null);
        }

        /// <summary>
        /// Finish logging in.
        /// </summary>
        public static bool PostLogin([NotNull]IXm8State xm8State, XfrDelegates? xfrDelegates)
        {
            // Profile setup runs only after a successful client install; otherwise post-login
            // succeeds at once.
            if (InstallData.InstallClientSucceeded)
            {
                bool succeeded = SetupProfile(xm8State, xfrDelegates);
                if (CheckForShutdown(xfrDelegates))
                {
                    return false;
                }

                return succeeded;
            }

            return true;
        }

        private static bool SetupProfile([NotNull] IXm8State xm8State, XfrDelegates? xfrDelegates)
        {
            XactNetConnect.SetupNewProfiles(null, xm8State, out var installedProfiles, xfrDelegates);
            if (CheckForShutdown(xfrDelegates))
            {
                return false;
            }

            // A shutdown requested through the connection results also fails setup. Null delegates
            // count as no shutdown.
            if ((xfrDelegates?.ConnectionResults.ShutdownInfo.Shutdown).GetValueOrDefault())
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Checks if we have a negative time difference and if so, display a messagbox to the user
        /// </summary>
        internal static bool ValidateSysDateTime(System.Windows.Forms.IWin32Window parent,ICoreState coreState)
        {
            // Installs without the second-chance date detection feature skip the check entirely.
            if (!coreState.IsAvailable(AvailableEnum.SecondChanceSysDateDetect))
            {
                // not supported in old versions
                return true;
            }
            
            InstanceSettingsDoc instSettings = coreState.InstanceSettings;
            DateTime curTime = DateTime.Now;
            bool saveInstanceSettings;
            string reason;
            ValidateSysDateTimeStatus status = ValidateSysDateTime(coreState, curTime, instSettings,
                                                                    out saveInstanceSettings, out reason);
            // The core check may stamp or lock the settings document; it is saved here before any
            // message is shown.
            if (saveInstanceSettings)
            {
                string saveReason;
                coreState.SaveInstanceSettings(out saveReason);
            }
            switch (status)
            {
                case ValidateSysDateTimeStatus.Failure:
                    MessageBoxOld.Warning(parent, reason);
                    return false;
                case ValidateSysDateTimeStatus.Warning:
                    bool setNoWarn;
                    // Choosing "don't show again" stamps the current time as the last change, so
                    // the next comparison starts from now and the warning does not repeat.
                    MessageBoxOld.Warning(parent, reason, RS.DONT_SHOW_AGAIN, out setNoWarn);
                    if (setNoWarn)
                    {
                        instSettings = coreState.InstanceSettings;
                        instSettings.DateTimeSysModifiedUTC = curTime.ToUniversalTime();
                        instSettings.SysModifiedBy = ApplicationData.ComputerName;
                        string saveReason;
                        coreState.SaveInstanceSettings(out saveReason);
                    }
                    return true;
                case ValidateSysDateTimeStatus.Success:
                    return true;
                default:                 
                    return false;
            }
        }

        /// <summary>
        /// Success lets startup continue, Warning continues after a message, and Failure blocks
        /// login.
        /// </summary>
        internal enum ValidateSysDateTimeStatus
        {
            Success,
            Failure,
            Warning
        }

        internal static ValidateSysDateTimeStatus ValidateSysDateTime(ICoreState coreState, DateTime curTime, 
                                InstanceSettingsDoc doc, out bool saveInstanceSettings, out string reason)
        {
            saveInstanceSettings = false;
            // No settings, or an Arm company, skips date checking; nothing is saved.
            if (doc == null || coreState.CompanyType == CompanyTypeEnum.Arm)
            {
                // No settings, or a company type without system date checking.
                reason = null;
                return ValidateSysDateTimeStatus.Success;
            }
            // A lock set earlier blocks every later start until the flag is cleared, and the
            // stored reason is shown each time.
            if (doc.IsSysDateLocked == true)
            {
                reason = RS.SYSTEM_DATETIME_CONFLICT + "\n\n" + doc.SysDateLockedReason;
                return ValidateSysDateTimeStatus.Failure;
            }

            DateTime curTimeUTC = curTime.ToUniversalTime();
            DateTime prevTimeUTC = doc.DateTimeSysModifiedUTC;
            TimeSpan diff = curTimeUTC.Subtract(prevTimeUTC);
            // When the clock appears to have moved back during the hour before the DST change, the
            // DST delta is added. For example, with the change at 2:00 and a 1-hour delta, a time
            // of 1:30 with diff -40 minutes becomes +20 minutes.
            if (SysMath.IsNegative(diff.TotalSeconds))
            {
                //clock was pushed back and an entry has been stored at time == end
                DaylightTime dayLight = System.TimeZone.CurrentTimeZone.GetDaylightChanges(curTime.Year);
                if (curTime < dayLight.End)
                {
                    if (curTime >= dayLight.End.Subtract(dayLight.Delta))
                    {
                        diff = diff.Add(dayLight.Delta);
                    }
                }
            }

            // For example, -2 minutes succeeds without a stamp, -1 hour gives a warning, and -6
            // hours locks the settings and fails.
            if (SysMath.IsNegative(diff.TotalSeconds))
            {
                if (diff.TotalMinutes > -3)
                {
                    reason = null;
                    return ValidateSysDateTimeStatus.Success;
                }
                else if (diff.TotalHours > -5)
                {                    
                    reason = RS.SYSTEM_DATETIME_CONFLICT_WARNING(doc.SysModifiedBy);
                    return ValidateSysDateTimeStatus.Warning;
                }
                else
                {
                    doc.IsSysDateLocked = true;
                    doc.SysDateLockedReason = RS.SYSTEM_DATETIME_CONFLICT_DETAIL(doc.SysModifiedBy, 
                                    prevTimeUTC.ToLocalTime(), ApplicationData.ComputerName, curTime);
                    saveInstanceSettings = true;
                    reason = RS.SYSTEM_DATETIME_CONFLICT + "\n\n" + doc.SysDateLockedReason;
                    return ValidateSysDateTimeStatus.Failure;
                }
            }
            
            // A zero or forward difference stamps the current time and computer name, and the
            // caller then saves them.
            doc.DateTimeSysModifiedUTC = curTimeUTC;
            doc.SysModifiedBy = ApplicationData.ComputerName;
            saveInstanceSettings = true;
            reason = null;
            return ValidateSysDateTimeStatus.Success;
        }

#region Local Methods
        /// <summary>
        /// These message helpers show their boxes without a parent window, so they can run before
        /// any main window exists.
        /// </summary>
        private static bool AskYesNoQuestion(string question)
        {
            return MessageBoxNew.YesNoQuestionNoParent(question) == Result.Yes;
        }

        private static void DisplayInfo(string info)
        {
            MessageBoxNew.InfoNoParent(info);
        }

        private static void DisplayWarning(string warning)
        {
            MessageBoxNew.WarningNoParent(warning);
        }

        private static void DisplaySeriousError(string error)
        {
            MessageBoxNew.SeriousErrorNoParent(error);
        }
        #endregion

    }
}
