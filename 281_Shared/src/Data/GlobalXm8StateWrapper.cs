/*
 * Holds the process-wide IXm8State behind a lock and offers static helpers that act on it. The
 * helpers write a user record and reload the state for that user, count and delete a user's local
 * data, change the state's culture on a background worker, and read login and network-address
 * settings. User updates go through the core user table, then call SetUserAndProfile and ResetAll
 * on the shared state. Per-user counting and estimate deletion call SetUserAndProfile on the
 * object from ConstructICopy instead of the shared state. Table wipes turn filtering off first and
 * restore the previous level afterwards.
 */
using Core.Interface.ITables;
using System;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Data
{
    // The working copy (_xm8State) should never used to directly modify the db
    public static class GlobalXm8StateWrapper
    {
        /// <summary>
        /// Guards every read and write of _xm8State, and the check-and-run in RunIfXm8StateNull.
        /// </summary>
        private static object _xm8StateLock = new object();
        private static object _cultureLock = new object();
        private static IXm8State _xm8State = null;
        /// <summary>
        /// True from the moment a culture change is accepted until its completion handler runs. It
        /// is read and written only under _cultureLock.
        /// </summary>
        private static bool _settingCulture = false;

        public static bool UpdateUserRecAndReload(Ixrerio.Data.NetworkingModels.UserRecord userRecFromServicesLayer)
        {
            if (userRecFromServicesLayer == null) { return false; }

            // Copies the networking record field by field into a core table record. InstanceType
            // is cast between the two enums by numeric value.
            Core.Interface.ITables.UserRecord userRecToWrite = new Core.Interface.ITables.UserRecord
            {
                UserBytes = userRecFromServicesLayer.UserDoc,
                Code = userRecFromServicesLayer.Code,
                AlternateLogin = userRecFromServicesLayer.AlternateLogin,
                Email = userRecFromServicesLayer.Email,
                Instance = userRecFromServicesLayer.Instance,
                InstanceType = (Core.Data.InstanceType)userRecFromServicesLayer.InstanceType,
                IsAdmin = userRecFromServicesLayer.IsAdmin,
                LastLogin = userRecFromServicesLayer.LastLogin,
                Name = userRecFromServicesLayer.Name,
                Xid = userRecFromServicesLayer.Xid,
                XidLogin = userRecFromServicesLayer.XidLogin
            };

            return UpdateUserRecAndReload(userRecToWrite);
        }

        // The user table here updates by code only: the row holding the record's Xid is looked up first.
        private static bool UpdateByXid(IUser table, Core.Interface.ITables.UserRecord userRec)
        {
            System.Collections.Generic.List<Core.Interface.ITables.UserRecord> recs;
            // Succeeds only if the lookup returns at least one row for the record's instance type
            // and Xid, and updating the first row's code then succeeds.
            return table.GetByXid(userRec.InstanceType, userRec.Xid, out recs) && recs != null && recs.Count > 0 && table.Update(recs[0].Code, userRec);
        }

        public static bool UpdateUserRecAndReload(Core.Interface.ITables.UserRecord userRec)
        {
            if (userRec == null) { return false; }

            var state = Xm8State;
            var prefs = Managers.FactoryManager.PreferenceFactory.Create();
            var table = state.CoreTables.User;
            // Tries three ways to store the record, in order: update by its code, update the row
            // with the same Xid, then insert. The first success stops the chain. If all three
            // fail, the method returns false and leaves the state and preferences untouched.
            if (!table.Update(userRec.Code, userRec) && !UpdateByXid(table, userRec) && !table.Add(userRec))
            {
                return false;
            }

            string reason;
            // The shared state is switched to this user only after the record is stored. On
            // success the state is reset, and the user code and Xid are saved to preferences to
            // match the loaded user.
            if (state.SetUserAndProfile(userRec.Code, null, out reason))
            {
                state.ResetAll();
                prefs.UserCode = userRec.Code;
                prefs.Xid = userRec.Xid;
                return true;
            }
            return false;
        }

        public static bool UpdateUserRec(string xidLogin)
        {
            if (string.IsNullOrEmpty(xidLogin)) { return false; }

            var state = Xm8State;
            var prefs = Managers.FactoryManager.PreferenceFactory.Create();
            var table = state.CoreTables.User;
            Core.Interface.ITables.UserRecord userRecord;
            if (table.Get(state.UserCode, out userRecord))
            {
                // FendanexID moves to the new login only when it held this user's old login. A
                // preference pointing at a different login is left alone.
                if (userRecord.XidLogin == prefs.FendanexID)
                {
                    prefs.FendanexID = xidLogin;
                }
                userRecord.XidLogin = xidLogin;
                // Returns true only if the table update succeeds. The preference change above is
                // kept even when the update fails.
                if (table.Update(userRecord.Code, userRecord))
                {
                    return true;
                }
            }

            return false;
        }

        public static int CountLocalProjects(string userCode)
        {
            // SetUserAndProfile is called on the object from ConstructICopy, not on the shared
            // Xm8State, so the shared state's user selection call is skipped.
            var tmpState = Xm8State.ConstructICopy() as IXm8State;
            string reason;
            if (tmpState.SetUserAndProfile(userCode, null, out reason))
            {
                return tmpState.Xm8Tables.Estimate.Count(0);
            }
            Shared.IoC.IoCContainer.Instance.Resolve<Logging.IMobileLogger>().Log(Logging.MessageLevel.Warning, Logging.MessageSensitivity.None, string.Format("Could not set User and Profile for Xm8State. Reason: {0}", reason));
            // Returns 0 both when the user has no estimates and when the user cannot be selected.
            // Only the warning log tells the two cases apart.
            return 0;
        }

        public static void ClearTablesForUser(string userCode)
        {
            var state = Xm8State;
            var prefs = Managers.FactoryManager.PreferenceFactory.Create();

            // DeleteEstimates selects this user by code and runs before the user row below is
            // removed. Then come the other tables, the sync file, and last the sync flags in
            // preferences.
            DeleteAllProfilesButCarrier(state);
            DeleteEstimates(userCode, state);

            state.CoreTables.User.Delete(userCode);
            DeleteOtherTables(state);

            DeleteSyncDataFile();

            ResetPreferencesPostDelete(userCode, prefs);
        }

        private static void DeleteAllProfilesButCarrier(IXm8State xm8State)
        {
            var table = xm8State.CoreTables.InstalledProfile;
            var oldFilter = table.FilterLevel;
            // With filtering off, Get returns every installed profile. Only the record with ID 1
            // is kept, and the earlier filter level is put back after the loop.
            table.FilterLevel = Core.Interface.IDatabase.FilterLevelEnum.None;
            foreach (var record in table.Get((string)null, -1))
            {
                if (record.ID != 1)
                {
                    table.Delete(record.ID);
                }
            }
            table.FilterLevel = oldFilter;
        }

        private static void DeleteEstimates(string userCode, IXm8State xm8State)
        {
            var state = xm8State.ConstructICopy() as IXm8State;
            string reason;
            // If the user cannot be selected, nothing is deleted and no failure is reported to the
            // caller.
            if (state.SetUserAndProfile(userCode, null, out reason))
            {
                var oldFilter = state.Xm8Tables.Estimate.FilterLevel;
                state.Xm8Tables.Estimate.FilterLevel = Core.Interface.IDatabase.FilterLevelEnum.None;
                state.Xm8Tables.Estimate.DeleteAll(false);
                state.Xm8Tables.Estimate.FilterLevel = oldFilter;
            }
        }

        private static void DeleteOtherTables(IXm8State xm8State)
        {

            var otherTablesToDelete = new Core.Interface.IDatabase.ITable[] {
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

            // GlobalData is cleared first through its own helper. Each listed table is then
            // cleared with filtering off through DeleteTable.
            DeleteGlobalDataTable(xm8State.CoreTables.GlobalData);

            foreach (var table in otherTablesToDelete)
            {
                DeleteTable(table);
            }
        }

        private static void DeleteUserMacros(string localDatabaseDir)
        {
            // Drops the macro tables in itemSearch.db under the given directory. The using block
            // disposes the table object afterwards.
            using (var userMacrosdb = new Shared.ItemSearch.Macros.UserMacrosTable(System.IO.Path.Combine(localDatabaseDir, "itemSearch.db")))
            {
                userMacrosdb.DropMacroTables();
            }
        }

        public static bool DeleteSelectedDataForTesting(string userCode, IXm8State state, string localDatabaseDir)
        {
            // Clears the user's estimates, the user macro tables and the whole price-list table.
            // It always returns true because none of these steps reports failure.
            DeleteEstimates(userCode, state);
            DeleteUserMacros(localDatabaseDir);
            DeleteTable(state.Xm8Tables.PriceList);
            return true;
        }

        private static void DeleteSyncDataFile()
        {
            // The file name is fixed inside the preference's sync-data directory. A missing file
            // is skipped without error.
            string syncDataFile = System.IO.Path.Combine(Shared.Managers.FactoryManager.PreferenceFactory.Create().SyncDataFilesDir, "SyncedData.json");
            if (System.IO.File.Exists(syncDataFile))
            {
                System.IO.File.Delete(syncDataFile);
            }
        }

        public static void DeleteGlobalDataTable(IGlobalData table)
        {
            // The current filter is saved so that it can be restored once every row has been
            // removed.
            var filter = table.FilterLevel;
            table.FilterLevel = Core.Interface.IDatabase.FilterLevelEnum.None;

            // Every row is removed. (The mobile table kept its price-list sync settings type here; this
            // version's GlobalDataType holds no such type, so no row of it is stored.)
            table.DeleteAll(false);

            table.FilterLevel = filter;
        }

        public static void DeleteTable(Core.Interface.IDatabase.ITable table)
        {
            var filter = table.FilterLevel;
            try
            {
                // Filtering is turned off so that DeleteAll reaches every row. The finally block
                // restores the earlier level even when DeleteAll throws.
                table.FilterLevel = Core.Interface.IDatabase.FilterLevelEnum.None;
                table.DeleteAll(false);
            }
            finally
            {
                table.FilterLevel = filter;
            }
        }

        private static void ResetPreferencesPostDelete(string userCode, Interfaces.IPreferences prefs)
        {
            // Both sync flags are cleared to match the global data and profile tables deleted
            // above.
            prefs.GlobalDataSynced = false;
            prefs.HasPerformedInitialProfileSync = false;
        }

        public static void SetXm8StateCultureAsync(string culture)
        {
            lock (_cultureLock)
            {
                if (_settingCulture)
                {
                    return; //atomically fast so we don't queue a bunch of culture changes
                }
                // The flag is set under the lock before the worker starts, so a concurrent second
                // call sees it and returns. The culture it asked for is dropped, not applied
                // later.
                _settingCulture = true;
            }
            var backworker = new Util.XactBackgroundWorker();
            System.ComponentModel.DoWorkEventHandler doWork = null;
            System.ComponentModel.RunWorkerCompletedEventHandler completedWork = null;
            // Each handler first unsubscribes itself, so the worker runs it once. The culture is
            // written only when a state exists and the culture is non-empty and differs from the
            // current code.
            doWork = (s, e) =>
            {
                backworker.DoWork -= doWork;
                if (Xm8State != null && !string.IsNullOrEmpty(culture) && Xm8State.CultureCode != culture)
                {
                    Xm8State.CultureCode = culture;
                }
            };
            completedWork = (s, e) =>
            {
                backworker.RunWorkerCompleted -= completedWork;
                lock (_cultureLock)
                {
                    // The flag is cleared before the event is raised, so a handler may start
                    // another change. The event fires even when nothing changed, such as for an
                    // empty culture. Handlers added through RegisterCultureSetEventIfRunning stay
                    // subscribed afterwards.
                    _settingCulture = false;
                }
                Xm8StateCultureSetEvent?.Invoke(null, EventArgs.Empty);
            };
            backworker.DoWork += doWork;
            backworker.RunWorkerCompleted += completedWork;
            backworker.RunWorkerAsync();
        }

        public static bool RegisterCultureSetEventIfRunning(EventHandler<EventArgs> eventHandler)
        {
            lock (_cultureLock)
            {
                // The check and the subscription happen under the same lock that the completion
                // handler uses to clear the flag. A handler added while the flag is true is
                // therefore already subscribed when the event is raised. False means no change is
                // running and nothing was subscribed.
                if (_settingCulture)
                {
                    Xm8StateCultureSetEvent += eventHandler;
                    return true;
                }
            }
            return false;
        }

        public static event EventHandler<EventArgs> Xm8StateCultureSetEvent;

        public static bool RunIfXm8StateNull(Action action, bool nullCondition)
        {
            lock (_xm8StateLock)
            {
                // Runs the action while holding the lock, only when the null-ness of Xm8State
                // equals nullCondition. For example, true runs it only when no state is set.
                // Monitor locks are re-entrant, so the action may read or set Xm8State on the same
                // thread.
                if ((Xm8State == null) == nullCondition)
                {
                    action?.Invoke();
                    return true;
                }
            }
            return false;
        }

        public static IXm8State Xm8State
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

        // General helper properties
        public static string XactNetAddress
        {
            get
            {
                bool usedAMSAddress = false;
                // GetXactNetAddress reports through usedAMSAddress whether the AMS address was
                // used. This property ignores that flag; RegisteredXactNetAddress returns empty in
                // that case.
                return IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out usedAMSAddress);
            }
        }
        /// <summary>
        /// Empty if XactNet address has not been set (new install). Currently used for regulary login setup.
        /// </summary>
        public static string RegisteredXactNetAddress
        {
            get
            {
                bool usedAMSAddress = false;
                var result = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out usedAMSAddress);
                return usedAMSAddress ? string.Empty : result;
            }
        }
        public static bool LoginRequired
        {
            get
            {
                // Returns false instead of throwing when the state or its instance settings are
                // not loaded.
                if (Xm8State == null || Xm8State.InstanceSettings == null) { return false; }
                return Xm8State.InstanceSettings.PasswordForMobileRequired;
            }
        }
        public static void UpdateRequiredPasswordFromDB()
        {
            Core.Sys.XactDoc tmp;
            // Reads the InstanceSettings document and copies its password flag into both the live
            // state and preferences. If the document is missing, neither is changed.
            if (Xm8State.CoreTables.InstanceData.Get(InstanceDataType.InstanceSettings, out tmp) && tmp != null)
            {
                var instSettings = new Core.Data.InstanceSettingsDoc();
                instSettings.CloneReferenceFrom(tmp);
                var loginRequired = instSettings.PasswordForMobileRequired;
                Xm8State.InstanceSettings.PasswordForMobileRequired = loginRequired;
                Managers.FactoryManager.PreferenceFactory.Create().LoginRequired = loginRequired;
            }
        }

        public static bool IsSettingCulture
        {
            get
            {
                lock(_cultureLock)
                {
                    return _settingCulture;
                }
            }
        }
    }
}
