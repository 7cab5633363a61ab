/*
 * Process-wide holder for the current IXm8State, with helpers that read settings from it and
 * change or delete user data. Access to the state goes through a lock. Most helpers copy Xm8State
 * into a local once and then work on that copy outside the lock. Culture changes run on a
 * background worker, guarded by the _settingCulture flag, and other code can join their completion
 * through RegisterCultureSetEventIfRunning. ClearTablesForUser works in a fixed order: profiles
 * other than ID 1, the user's estimates, the user record, the shared tables, the sync file, and
 * then preference flags. Table wipes set FilterLevel to None so DeleteAll reaches every row, then
 * restore the prior level.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Shared.Interfaces;
using Shared.ItemSearch.Macros;
using Shared.Managers;
using Shared.Util;
using System;
using Ixrerio.Busi;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Shared.IoC;
using System.IO;
using Shared.Logging;
using System.ComponentModel;

namespace Shared.Data
{
    /// <summary>
    /// Process-wide access to the current Ixrerio state plus helpers that change user data; most
    /// members dereference Xm8State without a null check.
    /// </summary>
    public static class GlobalXm8StateWrapper
    {
        #region Managed State Instance
        private static object _xm8StateLock = new object();
        private static Ixrerio.Interface.ITables.IXm8State _xm8State;
        public static Ixrerio.Interface.ITables.IXm8State Xm8State
        {
            get
            {
                lock (_xm8StateLock)
                {
                    return _xm8State;
                }
            }
            set
            {
                lock (_xm8StateLock)
                {
                    _xm8State = value;
                }
            }
        }

        /// <summary>
        /// Runs the action under the state lock only when the state's nullness matches
        /// nullCondition; for example, true runs it only while no state is set. The state cannot be
        /// swapped while the action runs. The nested getter re-enters the same lock, which C# lock
        /// allows. Returns true whenever the condition matched, even if the action is null.
        /// </summary>
        public static bool RunIfXm8StateNull(Action action, bool nullCondition)
        {
            lock (_xm8StateLock)
            {
                if ((Xm8State == null) == nullCondition)
                {
                    action?.Invoke();
                    return true;
                }
                return false;
            }
        }

        #endregion

        public static string XactNetAddress
        {
            get
            {
                bool isDefaultValue;
                // isDefaultValue is discarded, so this returns whatever address the ini record
                // yields, including a default.
                return IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out isDefaultValue);
            }
        }

        /// <summary>
        /// Returns an empty string when GetXactNetAddress reports a default value, so callers can
        /// tell that no address was registered.
        /// </summary>
        public static string RegisteredXactNetAddress
        {
            get
            {
                bool isDefaultValue;
                string xactNetAddress = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out isDefaultValue);
                return isDefaultValue ? string.Empty : xactNetAddress;
            }
        }

        public static bool LoginRequired
        {
            get
            {
                // False when there is no state or no instance settings, rather than throwing.
                return Xm8State != null && Xm8State.InstanceSettings != null
                       ? Xm8State.InstanceSettings.PasswordForMobileRequired
                       : false;
            }
        }

        /// <summary>
        /// Copies the password flag from the stored instance settings into both the in-memory
        /// settings and the preferences, keeping LoginRequired and the preference in step. Nothing
        /// changes if the record is missing or null.
        /// </summary>
        public static void UpdateRequiredPasswordFromDB()
        {
            Core.Sys.XactDocs.XactDoc instanceDoc;
            if (Xm8State.CoreTables.InstanceData.Get(InstanceDataType.InstanceSettings, out instanceDoc) && instanceDoc != null)
            {
                var settingsDoc = new InstanceSettingsDoc();
                settingsDoc.CloneReferenceFrom(instanceDoc);
                bool passwordRequired = settingsDoc.PasswordForMobileRequired;
                Xm8State.InstanceSettings.PasswordForMobileRequired = passwordRequired;
                FactoryManager.PreferenceFactory.Create().LoginRequired = passwordRequired;
            }
        }

        #region Culture Wrapper - To prevent a specific culture for a thread being changed to another culture once this object is running in parallel on a thread.
        public static event EventHandler<EventArgs> Xm8StateCultureSetEvent;

        private static object _cultureLock = new object();
        /// <summary>
        /// True from the start of SetXm8StateCultureAsync until its completion handler runs.
        /// </summary>
        private static bool _settingCulture = false;

        /// <summary>
        /// Returns at once if a change is already running, so that request's culture is dropped,
        /// not queued. The worker sets CultureCode only when a state exists, the culture is
        /// non-empty, and it differs from the current one. The completion handler then clears the
        /// flag and raises Xm8StateCultureSetEvent whether or not anything changed.
        /// </summary>
        public static void SetXm8StateCultureAsync(string culture)
        {
            if (_settingCulture)
                return;

            lock (_cultureLock)
            {
                _settingCulture = true;
            }

            XactBackgroundWorker backworker = new XactBackgroundWorker();

            // The handlers are declared as null first so each lambda can refer to itself when it
            // unsubscribes.
            DoWorkEventHandler doWork = null;
            RunWorkerCompletedEventHandler completedWork = null;

            doWork = (s, e) =>
            {
                // Unsubscribing inside the handler leaves the worker holding no reference to this
                // closure after the run.
                backworker.DoWork -= doWork;

                if (Xm8State != null && !string.IsNullOrEmpty(culture) && Xm8State.CultureCode != culture)
                    Xm8State.CultureCode = culture;
            };

            completedWork = (s, e) =>
            {
                backworker.RunWorkerCompleted -= completedWork;
                lock (_cultureLock)
                {
                    _settingCulture = false;
                }

                // Raised after the flag is cleared, so a handler that reads IsSettingCulture sees
                // false. The sender is null because the event is static.
                Xm8StateCultureSetEvent?.Invoke(null, EventArgs.Empty);
            };

            backworker.DoWork += doWork;
            backworker.RunWorkerCompleted += completedWork;

            backworker.RunWorkerAsync();
        }

        /// <summary>
        /// Will register as a Xm8StateCultureSetEvent handler if SetXm8StateCultureAsync() is currently executing.
        /// </summary>
        /// <param name="eventHandler"></param>
        /// <returns>True if successfully registered. False if there is no process running; caller should call method being registered as SetXm8StateCultureAsync() has finished executing.</returns>
        public static bool RegisterCultureSetEventIfRunning(EventHandler<EventArgs> eventHandler)
        {
            // The check and the subscription share the lock that the completion handler takes to
            // clear the flag. So either the handler is added before the flag clears, and the later
            // Invoke calls it, or this returns false.
            lock (_cultureLock)
            {
                if (_settingCulture)
                {
                    Xm8StateCultureSetEvent += eventHandler;
                    return true;
                }
                else
                    return false;
            }
        }

        public static bool IsSettingCulture
        {
            get
            {
                lock (_cultureLock)
                {
                    return _settingCulture;
                }
            }
        }
        #endregion

        /// <summary>
        /// Copies the service-layer record field by field into a core UserRecord, with UserDoc
        /// becoming UserBytes, and delegates to the core overload. A null record returns false.
        /// </summary>
        public static bool UpdateUserRecAndReload(Ixrerio.Data.NetworkingModels.UserRecord userRecFromServicesLayer)
        {
            if (userRecFromServicesLayer == null)
            {
                return false;
            }
            var userRec = new Core.Interface.ITables.UserRecord
            {
                UserBytes = userRecFromServicesLayer.UserDoc,
                Code = userRecFromServicesLayer.Code,
                AlternateLogin = userRecFromServicesLayer.AlternateLogin,
                Email = userRecFromServicesLayer.Email,
                Instance = userRecFromServicesLayer.Instance,
                InstanceType = userRecFromServicesLayer.InstanceType,
                IsAdmin = userRecFromServicesLayer.IsAdmin,
                LastLogin = userRecFromServicesLayer.LastLogin,
                Name = userRecFromServicesLayer.Name,
                Xid = userRecFromServicesLayer.Xid,
                XidLogin = userRecFromServicesLayer.XidLogin
            };
            return UpdateUserRecAndReload(userRec);
        }


        /// <summary>
        /// Tries an update keyed by Code, then one keyed by Xid, then an Add; it fails only if all
        /// three fail. On success it selects this user with a null profile argument, and on that
        /// success it resets the state and stores Code and Xid in preferences. If selection fails
        /// it returns false, but the record has already been written.
        /// </summary>
        public static bool UpdateUserRecAndReload(Core.Interface.ITables.UserRecord userRec)
        {
            if (userRec == null)
            {
                //keeps from accidently deleting the db
                return false;
            }
            var state = Xm8State;
            var prefs = FactoryManager.PreferenceFactory.Create();

            var existingUser = state.CoreTables.User;
            if (!existingUser.Update(userRec.Code, userRec) &&
                !existingUser.Update(userRec.Xid, userRec) &&
                !existingUser.Add(userRec))
            {
                return false;
            }


            string error;
            if (state.SetUserAndProfile(userRec.Code, null, out error))
            {

                //Need to reset all because the culture might have changed                
                state.ResetAll();

                prefs.UserCode = userRec.Code;
                prefs.Xid = userRec.Xid;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets XidLogin on the current state user's record. Returns false for an empty login, a
        /// user that cannot be read, or a failed update.
        /// </summary>
        public static bool UpdateUserRec(string xidLogin)
        {
            if (string.IsNullOrEmpty(xidLogin))
            {
                return false;
            }

            var state = Xm8State;
            var prefs = FactoryManager.PreferenceFactory.Create();

            var user = state.CoreTables.User;
            Core.Interface.ITables.UserRecord record;

            if (user.Get(state.UserCode, out record))
            {
                // whenever the code (xid) isn't in the database, we still need to make sure the prefs xid is set
                if (record.XidLogin == prefs.FendanexID)
                {
                    // we now need to set (or reset) this pref to what the SW is expeciting to find
                    prefs.FendanexID = xidLogin;
                }

                record.XidLogin = xidLogin;

                if (user.Update(record.Code, record))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts estimates on a copy from ConstructICopy, so switching user there leaves the
        /// shared state's user and profile untouched. Returns 0 and logs a warning when the user
        /// cannot be selected.
        /// </summary>
        public static int CountLocalProjects(string userCode)
        {
            Ixrerio.Interface.ITables.IXm8State actionTablesICopy = Xm8State.ConstructICopy() as Ixrerio.Interface.ITables.IXm8State;

            string error;
            if (actionTablesICopy.SetUserAndProfile(userCode, null, out error))
            {
                return actionTablesICopy.Xm8Tables.Estimate.Count();
            }

            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger.Log(Logging.MessageLevel.Warning, Logging.MessageSensitivity.Normal, $"Could not set User and Profile for Xm8State. Reason: {error}");
            return 0;
        }

        public static void ClearTablesForUser(string userCode)
        {
            // Reads the state and preferences once; each step below uses these same instances.
            var state = Xm8State;
            var prefs = FactoryManager.PreferenceFactory.Create();

            DeleteAllProfilesButCarrier(state);
            DeleteEstimates(userCode, state);
            state.CoreTables.User.Delete(userCode);

            DeleteOtherTables(state);
            DeleteSyncDataFile();

            ResetPreferencesPostDelete(userCode, prefs);
        }

        static void DeleteAllProfilesButCarrier(Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            var installedProfileTable = xm8State.CoreTables.InstalledProfile;
            var priorLevel = installedProfileTable.FilterLevel;
            // Filtering is turned off so Get returns every installed profile, not just those the
            // current filter allows.
            installedProfileTable.FilterLevel = FilterLevelEnum.None;

            var profileRecs = installedProfileTable.Get(null, -1);


            foreach (var profileRec in profileRecs)
            {
                if (profileRec.ID != 1) //Reserving first profile (carrier profile) as it never gets redownloaded
                {
                    installedProfileTable.Delete(profileRec.ID);
                }
            }

            // Restores the caller's filter level, which stays None if a Delete above throws.
            installedProfileTable.FilterLevel = priorLevel;
        }

        /// <summary>
        /// Selects the user on a copy of the state so the shared state is untouched. If selection
        /// fails, no estimates are deleted and nothing is reported.
        /// </summary>
        static void DeleteEstimates(string userCode, Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            Ixrerio.Interface.ITables.IXm8State actionTablesICopy = xm8State.ConstructICopy() as Ixrerio.Interface.ITables.IXm8State;

            string error;
            if (actionTablesICopy.SetUserAndProfile(userCode, null, out error))
            {
                var estimateFilterLevel = actionTablesICopy.Xm8Tables.Estimate.FilterLevel;
                actionTablesICopy.Xm8Tables.Estimate.FilterLevel = FilterLevelEnum.None;
                actionTablesICopy.Xm8Tables.Estimate.DeleteAll();
                actionTablesICopy.Xm8Tables.Estimate.FilterLevel = estimateFilterLevel;
            }
        }

        /// <summary>
        /// Each listed table is wiped through DeleteTable, which clears every row regardless of the
        /// table's filter level.
        /// </summary>
        static void DeleteOtherTables(Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            var tables = new ITable[]
            {
            xm8State.CoreTables.GlobalData,
            xm8State.CoreTables.IniFile,
            xm8State.CoreTables.InstanceData,
            xm8State.CoreTables.Profile,
            xm8State.CoreTables.Role,
            xm8State.Xm8Tables.CompanyHeader,
            xm8State.Xm8Tables.GroupCode,
            xm8State.Xm8Tables.Macro,
            xm8State.Xm8Tables.ModelOpeningStatement,
            xm8State.Xm8Tables.ProfileData,
            xm8State.Xm8Tables.UserProfileData
            };
            //--Cannot re-add carrier user profile
            //Did not delete: xm8State.CoreTables.InstalledProfile, xm8State.Xm8Tables.CarrierUserProfile,

            foreach (var table in tables)
            {
                DeleteTable(table);
            }
        }

        /// <summary>
        /// Opens the item search database in the given directory and drops its macro tables. The
        /// using block disposes the table object afterwards.
        /// </summary>
        static void DeleteUserMacros(string localDatabaseDir)
        {
            using (var userMacros = new UserMacrosTable(Path.Combine(localDatabaseDir, "itemSearch.db")))
            {
                userMacros.DropMacroTables();
            }
        }

        /// <summary>
        /// Test helper that removes the user's estimates, the user macro tables, and every price
        /// list row. It always returns true.
        /// </summary>
        public static bool DeleteSelectedDataForTesting(string userCode, Ixrerio.Interface.ITables.IXm8State state, string localDatabaseDir)
        {
            DeleteEstimates(userCode, state);
            DeleteUserMacros(localDatabaseDir);
            DeleteTable(state.Xm8Tables.PriceList);
            return true;
        }

        /// <summary>
        /// Removes SyncedData.json from the sync data directory if it is present.
        /// </summary>
        static void DeleteSyncDataFile()
        {
            var prefs = FactoryManager.PreferenceFactory.Create();
            var syncedDataFile = Path.Combine(prefs.SyncDataFilesDir, "SyncedData.json");

            if (System.IO.File.Exists(syncedDataFile))
            {
                System.IO.File.Delete(syncedDataFile);
            }
        }

        #region Public Helper Methods

        /// <summary>
        /// FilterLevel None lets DeleteAll reach every row; the prior level is restored afterwards,
        /// but not if DeleteAll throws.
        /// </summary>
        public static void DeleteTable(ITable table)
        {
            var filterLevel = table.FilterLevel;
            table.FilterLevel = FilterLevelEnum.None;
            table.DeleteAll();
            table.FilterLevel = filterLevel;
        }

        /// <summary>
        /// Marks global data and the initial profile sync as not done in preferences. The userCode
        /// argument is not read.
        /// </summary>
        static void ResetPreferencesPostDelete(string userCode, IPreferences prefs)
        {
            prefs.GlobalDataSynced = false;
            prefs.HasPerformedInitialProfileSync = false;
        }

        #endregion Public Helper methods

        #region Clear Data Sync SmartObject Cache

        /// <summary>
        /// Deletes each file directly inside the inbox directory and then the directory itself. It
        /// then deletes, by Stamp, the smart object records that GetRecs returns for the "I"
        /// argument and the Inventory type.
        /// </summary>
        public static void ClearDataSyncSmartObjectTable()
        {
            var prefs = FactoryManager.PreferenceFactory.Create();

            if (Directory.Exists(prefs.InboxDir))
            {
                DirectoryInfo di = new DirectoryInfo(prefs.InboxDir);

                foreach (System.IO.FileInfo file in di.GetFiles())
                {
                    file.Delete();
                }

                // Non-recursive delete, so it needs the directory emptied by the loop above.
                Directory.Delete(prefs.InboxDir, false);
            }

            var syncSmartObjectsTable = Xm8State.CoreTables.SmartObject;

            if (syncSmartObjectsTable.GetRecs(
                    null, 
                    new[] { "I" },
                    new[] { Core.Sys.SmartObjectTypeEnum.Inventory }, 
                    out var recs))
            {
                foreach (var rec in recs)
                {
                    syncSmartObjectsTable.Delete(rec.Stamp);
                }
            }
        }

        #endregion
    }
}
