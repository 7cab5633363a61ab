using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Core.Sys;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.UI;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
	public partial class MigrateEngine : IDisposable
	{
	    private const string LINE_STRING = "------------------------------------------------------------------";
	    /// <summary>
	    /// Composite format whose first argument is right-aligned in an 8-character field, so 42,
	    /// "a", "b", "c" gives "      42 |a  bc".
	    /// </summary>
	    private const string FORMAT_ONE = "{0,8} |{1}  {2}{3}";

	    private DateTime _last;

	    /// <summary>
	    /// Set by Initialize through ConnectToNewDatabase; Xm8State and Deinitialize read it, so
	    /// neither may be used before Initialize succeeds.
	    /// </summary>
	    private AppDatabase _appDatabase;

	    /// <summary>
	    /// Credentials accepted for PCA modification; CheckSpecialPrivileges tries them first for
	    /// the user-roles login before prompting again.
	    /// </summary>
	    private string _pcaUser;
	    private string _pcaPassword;

	    private string _userRolesUser;
	    private string _userRolesPassword;

	    private DataRow _estRow;
	    private IXm8Tables _newXm8Tables;

	    /// <summary>
	    /// Static, so one log stream is shared by every instance; OpenLog and CloseLog work on it.
	    /// </summary>
	    private static FileStream _logFile;

	    /// <summary>
	    /// Workstation mode inverts the MigrateServer flag: in workstation mode MigrateServer true
	    /// gives a local run, otherwise MigrateServer true gives a remote run.
	    /// </summary>
	    private bool IsRemote
	    {
	        get
	        {
	            return IsWorkstationMode() ? !_params.MigrateServer : _params.MigrateServer;
	        }
	    }

	    /// <summary>
	    /// Selects the remote or local state of the connected database according to IsRemote;
	    /// _appDatabase must already be connected.
	    /// </summary>
	    private IXm8State Xm8State
	    {
	        get
	        {
	            return IsRemote ? _appDatabase.RemoteXm8State : _appDatabase.Xm8State;
	        }
	    }

        /// <summary>
        /// Reads the "Location" value under the client registry path: a missing value gives false,
        /// an empty string gives true, and any other text gives false.
        /// </summary>
        private static bool IsWorkstationMode()
        {
            var locationValue = Registry.GetRegistryValue(Registry.CLIENTPATH, "Location");
            if (locationValue == null) return false;

            // "empty string"="Workstation"
            return locationValue.Length == 0;
        }

        /// <summary>
        /// Returns false if connecting fails or a required login is cancelled; only the connection
        /// failure is shown to the user here, while a cancelled login returns without a message.
        /// </summary>
        private bool Initialize(DynamicProgressDelegates dynamicProgressDelegates)
        {
            var initialized = true;

            try
            {
                string reason;

                // Connecting also initializes the registry key and opens the log, so any later
                // failure in this method must close the log again.
                initialized = ConnectToNewDatabase(IsRemote, dynamicProgressDelegates, out _appDatabase, out reason);
                if (!initialized)
                {
                    ShowMessage("Could not initialize base registry key." + FormatReason(reason));
                    return false;
                }

                // A null owner makes any login dialog appear centered on the screen.
                initialized = CheckSpecialPrivileges(null, out reason);
                if (!initialized)
                {
                    return false;
                }

                // Values below 1 are reported and forced to 1, so a Slice of 0 becomes 1 before
                // later slice calculations use it.
                if (_params.Slice < 1)
                {
                    ShowMessage(string.Format("Slice ({0}) may not be less than 1 (will change to 1)", _params.Slice));
                    _params.Slice = 1;
                }

                if (_params.Divisions < 1)
                {
                    ShowMessage(string.Format("Divisions ({0}) may not be less than 1 (will change to 1)", _params.Divisions));
                    _params.Divisions = 1;
                }
            }
            finally
            {
                // Runs on the early returns, where initialized is false, and closes the log that
                // the connection step opened.
                if (!initialized)
                {
                    CloseLog();
                }
            }

            return true;
        }

        /// <summary>
        /// Counterpart of a successful Initialize: disconnects the new database, then closes the
        /// shared log.
        /// </summary>
        private void Deinitialize()
        {
            _appDatabase.Disconnect(false);

            CloseLog();
        }

        #region non-static members

        /// <summary>
        /// Returns false only when the user cancels a login dialog, with reason set to the
        /// could-not-authenticate text; in every other path it returns true.
        /// </summary>
        private bool CheckSpecialPrivileges(IWin32Window owner, out string reason)
        {
            reason = null;

            var pcaNeeded = false;
            var userrolesNeeded = false;

            // Go through the selected tables in the "_params" groups and check whether any of them needs special privileges

            foreach (var migrationGroup in _params.Groups)
                foreach (var migrationTable in migrationGroup.Tables)
                {
                    // Only selected tables count; PCAs and UserRoles are the two table kinds that
                    // need extra rights.
                    if (!migrationTable.Selected)
                        continue;

                    switch (migrationTable.Value)
                    {
                        case MigrateTableEnum.PCAs:
                            pcaNeeded = true;
                            break;

                        case MigrateTableEnum.UserRoles:
                            userrolesNeeded = true;
                            break;
                    }
                }

            // Indicates that at least one special privilege is needed

            if (pcaNeeded || userrolesNeeded)
            {
                var wi = System.Security.Principal.WindowsIdentity.GetCurrent();
                var user = (wi == null) ? string.Empty : wi.Name;

                var i = user.IndexOf('\\');
                if (i >= 0)
                {
                    user = user.Substring(i + 1);
                }

                var xm8Tables = Xm8State.Xm8Tables;

                // Skipped when PCA modification is already set up or the current user is allowed
                // it without a login.
                if (pcaNeeded && (null == xm8Tables.PCAModify))
                {
                    if (!xm8Tables.SetPCAModifyIfAllowed())
                    {
                        using (var glf = new GenericLoginForm())
                        {
                            // The user name is prefilled and locked, so only the password can
                            // change between attempts.
                            glf.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                            glf.UserName = user;
                            glf.UserEnabled = false;
                            glf.Title = "EBRCB Login";

                            var done = false;

                            // Repeats until the credentials are accepted; each rejected attempt
                            // shows a warning with the reason and opens the dialog again.
                            while (!done)
                            {
                                if (glf.ShowDialog(owner) != DialogResult.OK)
                                {
                                    reason = Core.Data.Res.RS.COULD_NOT_AUTHENTICATE;
                                    return false;
                                }

                                done = xm8Tables.SetPCAModifyCredentials(glf.UserName, glf.Password, out reason);
                                if (done)
                                {
                                    _pcaUser = glf.UserName;
                                    _pcaPassword = glf.Password;
                                }
                                else
                                {
                                    MessageBoxOld.Warning(owner, Shared.Res.RS.LOGIN_FAILURE + "\n\n" + reason);
                                }
                            }
                        }
                    }
                }

                // The user-roles check follows the PCA check so that credentials accepted there
                // can be reused.
                var coreTables = xm8Tables.Core;
                if (userrolesNeeded && coreTables.UserRolesModify == null)
                {
                    if (!coreTables.SetUserRolesModifyIfAllowed())
                    {
                        // Reuses the PCA credentials when a PCA login happened in this call or an
                        // earlier one; if they are rejected, reason keeps that failure until the
                        // prompt below sets it again.
                        if (_pcaUser != null && coreTables.SetUserRolesModifyCredentials(_pcaUser, _pcaPassword, out reason))
                        {
                            _userRolesUser = _pcaUser;
                            _userRolesPassword = _pcaPassword;
                        }
                        else
                        {
                            using (var glf = new GenericLoginForm())
                            {
                                glf.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
                                glf.UserName = user;
                                glf.UserEnabled = false;
                                glf.Title = "User Roles Login";

                                var done = false;

                                while (!done)
                                {
                                    if (glf.ShowDialog(owner) != DialogResult.OK)
                                    {
                                        reason = Core.Data.Res.RS.COULD_NOT_AUTHENTICATE;
                                        return false;
                                    }

                                    done = coreTables.SetUserRolesModifyCredentials(glf.UserName, glf.Password, out reason);
                                    if (done)
                                    {
                                        _userRolesUser = glf.UserName;
                                        _userRolesPassword = glf.Password;
                                    }
                                    else
                                    {
                                        MessageBoxOld.Warning(owner, Shared.Res.RS.LOGIN_FAILURE + "\n\n" + reason);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Uses the Previous settings when database settings are present, otherwise passes null so
        /// the connection is made from the old data path; shows the failure reason and returns null
        /// on failure.
        /// </summary>
        private PreviousDatabase GetPreviousTables(bool remote)
        {
            DatabaseSettings ds = null;

            if (_params.DatabaseSettings != null)
            {
                ds = _params.DatabaseSettings.Previous;
            }

            string reason;
            PreviousDatabase oldTables;
            // The profiles currently valid in the new database are passed as the installed
            // profiles for the old connection.
            if (!ConnectToOldDatabase(ds, _params.OldDataPath, remote, Xm8State.CoreTables.GetValidProfiles(), out oldTables, out reason))
            {
                ShowMessage(reason);
                return null;
            }

            return oldTables;
        }

        /// <summary>
        /// Entry point without settings: connects by the remote flag and reports progress through
        /// the given delegates.
        /// </summary>
        public static bool ConnectToNewDatabase(bool remote, DynamicProgressDelegates dynamicProgressDelegates, out AppDatabase appDatabase, out string reason)
        {
            return ConnectToNewDatabase(null, remote, dynamicProgressDelegates, out appDatabase, out reason);
        }

        /// <summary>
        /// Entry point with settings: the remote flag comes from the settings, and no progress
        /// delegates are passed.
        /// </summary>
        public static bool ConnectToNewDatabase([NotNull] DatabaseSettings databaseSettings, out AppDatabase appDatabase, out string reason)
        {
            return ConnectToNewDatabase(databaseSettings, databaseSettings.Remote, null, out appDatabase, out reason);
        }

        /// <summary>
        /// Steps run in a fixed order: registry key, log file, then database connection. A failure
        /// at any step returns false with a reason that names the step. An exception is turned into
        /// its message. appDatabase is already assigned before Connect is called, so it can be
        /// non-null even when false is returned.
        /// </summary>
        private static bool ConnectToNewDatabase(DatabaseSettings databaseSettings, bool remote, DynamicProgressDelegates dynamicProgressDelegates, out AppDatabase appDatabase, out string reason)
        {
            appDatabase = null;

            try
            {
                string reasonRegistry;
                if (!Registry.InitGlobalRegistryKey(out reasonRegistry))
                {
                    reason = "Could not initialize base registry key." + FormatReason(reasonRegistry);
                    return false;
                }

                string reasonLog;
                if (!OpenLog(out reasonLog))
                {
                    reason = "Could not open log file." + FormatReason(reasonLog);
                    return false;
                }

                appDatabase = new AppDatabase();
                // With settings the settings drive the connection; without them the remote flag
                // and progress delegates are used.
                if (databaseSettings != null)
                {
                    string reasonConnect;
                    if (!appDatabase.Connect(databaseSettings, true, out reasonConnect))
                    {
                        reason = "Could not connect to database." + FormatReason(reasonConnect);
                        return false;
                    }
                }
                else
                {
                    string reasonConnect;
                    if (!appDatabase.Connect(remote, null, false, true, dynamicProgressDelegates, out reasonConnect))
                    {
                        reason = "Could not connect to database." + FormatReason(reasonConnect);
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Entry point without settings; the remote flag is given directly.
        /// </summary>
        public static bool ConnectToOldDatabase(string oldDataPath, bool remote, [NotNull] string[] installedProfiles, out PreviousDatabase oldDatabase, out string reason)
        {
            return ConnectToOldDatabase(null, oldDataPath, remote, installedProfiles, out oldDatabase, out reason);
        }

        /// <summary>
        /// Entry point with settings; the remote flag is taken from the settings.
        /// </summary>
        public static bool ConnectToOldDatabase([NotNull] DatabaseSettings databaseSettings, string oldDataPath, [NotNull] string[] installedProfiles, out PreviousDatabase oldDatabase, out string reason)
        {
            return ConnectToOldDatabase(databaseSettings, oldDataPath, databaseSettings.Remote, installedProfiles, out oldDatabase, out reason);
        }

        /// <summary>
        /// oldDatabase is always a new PreviousDatabase, even on failure. A null or empty path
        /// skips the directory check, and a path that does not exist fails before any connection
        /// attempt.
        /// </summary>
        private static bool ConnectToOldDatabase(DatabaseSettings databaseSettings, string oldDataPath, bool remote, [NotNull] string[] installedProfiles, out PreviousDatabase oldDatabase, out string reason)
        {
            oldDatabase = new PreviousDatabase();
            reason = null;

            if (!string.IsNullOrEmpty(oldDataPath) && !Directory.Exists(oldDataPath))
            {
                reason = string.Format("Could not locate directory '{0}'", oldDataPath);
                return false;
            }

            string reasonConnect;

            if (databaseSettings != null)
            {
                if (!oldDatabase.Connect(databaseSettings, oldDataPath, installedProfiles, out reasonConnect))
                {
                    // The message names the remote case, as in "Could not connect to remote
                    // database." followed by the formatted reason.
                    reason = string.Format("Could not connect to {0}database.", remote ? "remote " : "") + FormatReason(reasonConnect);
                    return false;
                }
            }
            else
            {
                if (!oldDatabase.Connect(oldDataPath, remote, installedProfiles, out reasonConnect))
                {
                    reason = string.Format("Could not connect to {0}database.", remote ? "remote " : "") + FormatReason(reasonConnect);
                    return false;
                }
            }

            return true;
        }

        //This is always called with a non-null <paramref name="profiles"/>.
        private void AddProfile(int id, [NotNull] SortedList<string, string> profiles, bool migrateAllProfiles, [NotNull] IEnumerable<string> profilesToMigrate)
        {
            ProfileRecord pi;
            if (!Xm8State.CoreTables.Profile.Get(id, out pi)) return;
            if (pi.Application != ApplicationEnum.Adjuster) return;
            if (pi.Code == "00") return;

            // Add if the passed in list is empty or this profile is in the list to migrate
            var migrate = migrateAllProfiles;
            if (!migrate)
            {
                foreach (var profileCode in profilesToMigrate)
                {
                    if (pi.Code != profileCode) continue;

                    migrate = true;
                    break;
                }
            }

            if (!migrate) return;
            if (pi.Name == null) return;
            
            // Keys are translated names, so the SortedList orders profiles by display name; when
            // two profiles translate to the same name, the first one added keeps its code and the
            // later one is dropped.
            string name = Language.GetTranslatedProfileName(pi.Name);
            
            if (!profiles.ContainsKey(name))
                profiles.Add(name, pi.Code);
        }

        //This is always called with a non-null <paramref name="profilesToMigrate"/>.
        private SortedList<string, string> GetInstalledProfiles([NotNull] List<string> profilesToMigrate)
        {
            // An empty list means every installed profile is migrated, not none.
            var migrateAllProfiles = profilesToMigrate.Count == 0;

            var profiles = new SortedList<string, string>();

            // A null result from the installed-profile lookup leaves the list empty.
            var ids = Xm8State.CoreTables.Shared.InstalledProfile.Get(null, -1);
            if (ids != null)
            {
                foreach (var id in ids)
                {
                    AddProfile(id.ID, profiles, migrateAllProfiles, profilesToMigrate);
                }
            }

            return profiles;
        }

        // This is always called with a non-null <paramref name="oldTables"/>.
        private void GetCounts([NotNull] PreviousDatabase oldTables)
        {
            // Counts are reset first, then set only for tables that are both selected and inside
            // the filter.
            _params.Groups.ResetCounts();

            foreach (var group in _params.Groups)
                foreach (var tbl in group.Tables)
                {
                    if (!tbl.InFilterAndSelected)
                        continue;

                    var lt = GetSimpleTable(tbl.Value, oldTables);
                    // Every table that passes the filter must resolve to a table in the old
                    // database; otherwise the whole count pass stops with an exception.
                    if (lt == null)
                        throw new Exception("What does this mean?");

                    tbl.Count = lt.Count(-1);

                    // For Estimates and ArchivedEstimates the stored count is the width of the
                    // computed slice rather than the full table size: a slice with Start 100 and
                    // Stop 250 gives a count of 150.
                    if (tbl.Value == MigrateTableEnum.Estimates)
                    {
                        SetSliceStartStopValues(tbl.Count, _estimateSliceInfo);

                        // modify count to be applicable
                        tbl.Count = _estimateSliceInfo.Stop - _estimateSliceInfo.Start;
                    }

                    if (tbl.Value != MigrateTableEnum.ArchivedEstimates)
                        continue;

                    SetSliceStartStopValues(tbl.Count, _archivedEstimatesSliceInfo);

                    // modify count to be applicable
                    tbl.Count = _archivedEstimatesSliceInfo.Stop - _archivedEstimatesSliceInfo.Start;
                }
        }

        /// <returns/>
        /// <remarks>Never called with a null <paramref name="tbl"/>.</remarks>
        private static ExistingKeys GetExistingKeys(ITable tbl, int numColumnsInKey)
        {
            // A null table or null key set gives an empty result.
            var keys = new ExistingKeys();

            if (tbl == null)
            {
                return keys;
            }

            // The cast requires the concrete Core.Db.Database.Table type; any other ITable
            // implementation throws InvalidCastException.
            var ds = ((Core.Db.Database.Table)tbl).GetAllKeys();
            if (ds == null) return keys;

            var columnCount = ds.Tables[0].Columns.Count;

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                var sb = new StringBuilder();

                // The key is built from the last numColumnsInKey columns, so numColumnsInKey must
                // not exceed the column count. With columns A, B, C and numColumnsInKey 2, a row
                // with values 7, x, 12 gives "x|12".
                for (var i = columnCount - numColumnsInKey; i < columnCount; i++)
                {
                    sb.Append(IDbUtils.ObjectToString(row[i], false).Trim());
                    
                    // A separator is added only between values, so no trailing "|" appears.
                    if (i < columnCount - 1)
                        sb.Append("|");
                }
                keys.Add(sb.ToString());
            }

            ds.Dispose();

            return keys;
        }

        #endregion

        #region static members

        /// <summary>
        /// Global data types written to the new database: a fixed list of three.
        /// </summary>
        internal static GlobalDataType[] TargetGlobalDataTypes()
        {
            var globalDataPreviousTypes = new List<GlobalDataType>();

            globalDataPreviousTypes.Add(GlobalDataType.Fields);
            globalDataPreviousTypes.Add(GlobalDataType.ProviderTools);
            globalDataPreviousTypes.Add(GlobalDataType.Roof);

            return globalDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous global data type names except the excluded ones. List.Remove drops only the
        /// first match and ignores names that are absent, and the order of AllTypes is kept.
        /// </summary>
        internal static string[] SourceGlobalDataTypes()
        {
            var globalDataPreviousTypes =
                new List<string>(GlobalDataPrevious.TYPES.AllTypes);

            globalDataPreviousTypes.Remove("PLCatalog");
            globalDataPreviousTypes.Remove("SketchItemDefs");
            globalDataPreviousTypes.Remove("IntegratedSearchMappings");
            globalDataPreviousTypes.Remove("EarliestDataUpdate");
            globalDataPreviousTypes.Remove("BaseXactNetVersion");
            globalDataPreviousTypes.Remove("VersionControl");
            globalDataPreviousTypes.Remove("PricelistFilter");
            globalDataPreviousTypes.Remove("CorrosionMitigation");
            globalDataPreviousTypes.Remove("DeprList");
            globalDataPreviousTypes.Remove("MILSearchIndexName");
            globalDataPreviousTypes.Remove("PLSearchIndexName");
            globalDataPreviousTypes.Remove("XCMILCurrentInstance");
            globalDataPreviousTypes.Remove("ReposPath");

            return globalDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// Instance data types written to the new database. SchedulePhases, ScheduleTasks and
        /// RoofMeasurementXNAddr appear here even though SourceInstanceDataTypes removes names that
        /// match them, so the source and target lists are not one-to-one.
        /// </summary>
        internal static InstanceDataType[] TargetInstanceDataTypes()
        {
            var cachePreviousTypes = new List<InstanceDataType>();

            cachePreviousTypes.Add(InstanceDataType.FileImport);
            cachePreviousTypes.Add(InstanceDataType.ContactAppState);
            cachePreviousTypes.Add(InstanceDataType.CategoryMapping);
            cachePreviousTypes.Add(InstanceDataType.CatStrings);
            cachePreviousTypes.Add(InstanceDataType.DataCenterInfo);
            cachePreviousTypes.Add(InstanceDataType.FormLayoutString);
            cachePreviousTypes.Add(InstanceDataType.FormatMap);
            cachePreviousTypes.Add(InstanceDataType.IndexedDoc);
            cachePreviousTypes.Add(InstanceDataType.IntegratedSearchData);
            cachePreviousTypes.Add(InstanceDataType.IntegratedSearchIndexName);
            cachePreviousTypes.Add(InstanceDataType.ItemGroup);
            cachePreviousTypes.Add(InstanceDataType.LiveInstances);
            cachePreviousTypes.Add(InstanceDataType.DocumentMapping);
            cachePreviousTypes.Add(InstanceDataType.DataViews);
            cachePreviousTypes.Add(InstanceDataType.SchedulePhases);
            cachePreviousTypes.Add(InstanceDataType.ScheduleTasks);
            cachePreviousTypes.Add(InstanceDataType.RoofMeasurementXN);
            cachePreviousTypes.Add(InstanceDataType.RoofMeasurementXNAddr);
            cachePreviousTypes.Add(InstanceDataType.PreEstimateMapping);
            cachePreviousTypes.Add(InstanceDataType.PreservedFramesetMap);
            cachePreviousTypes.Add(InstanceDataType.OnlinePrefs);
            cachePreviousTypes.Add(InstanceDataType.OnlineUserSession);
            cachePreviousTypes.Add(InstanceDataType.BF3Add);
            cachePreviousTypes.Add(InstanceDataType.ReconstructionAreaOrder);

            return cachePreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous instance data type names except the excluded ones, in their original order.
        /// </summary>
        internal static string[] SourceInstanceDataTypes()
        {
            var cachePreviousTypes =
                new List<string>(InstanceDataPrevious.TYPES.AllTypes);

            cachePreviousTypes.Remove("MILDownloadBlocked");
            cachePreviousTypes.Remove("TranslationDocument");
            cachePreviousTypes.Remove("OriginalFeatureFlags");
            cachePreviousTypes.Remove("PostalTimeZones");
            cachePreviousTypes.Remove("CurrencyInfo");
            cachePreviousTypes.Remove("InappropriateWords");
            cachePreviousTypes.Remove("SchedulePhases");
            cachePreviousTypes.Remove("ScheduleTasks");
            cachePreviousTypes.Remove("ZipCodeXV");
            cachePreviousTypes.Remove("ZipCodeXE");
            cachePreviousTypes.Remove("RoofMeasurementXNAddr");
            cachePreviousTypes.Remove("AlternateHelpPath");
            cachePreviousTypes.Remove("RecycleBin");
            cachePreviousTypes.Remove("DataTranslationDocument");
            cachePreviousTypes.Remove("InspectionSettings");
            cachePreviousTypes.Remove("QRRules");
            cachePreviousTypes.Remove("AerialSketchInfoUrl");
            cachePreviousTypes.Remove("ProfileSettings");
            cachePreviousTypes.Remove("DataVersion");
            cachePreviousTypes.Remove("UnderwritingChecklist");

            return cachePreviousTypes.ToArray();
        }

        /// <summary>
        /// List types written to the new database; a fixed list of eight.
        /// </summary>
        internal static ListsType[] TargetListTypes()
        {
            var listsPreviousTypes = new List<ListsType>();

            listsPreviousTypes.Add(ListsType.AvailableProfiles);
            listsPreviousTypes.Add(ListsType.InstalledProfiles);
            listsPreviousTypes.Add(ListsType.ProfilesSelection);
            listsPreviousTypes.Add(ListsType.CloseableProfiles);
            listsPreviousTypes.Add(ListsType.DeclineReason);
            listsPreviousTypes.Add(ListsType.ILF);
            listsPreviousTypes.Add(ListsType.InitialReserves);
            listsPreviousTypes.Add(ListsType.QRProperties);

            return listsPreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous list type names except AddressType, InitializedProfs and PhoneType.
        /// </summary>
        internal static string[] SourceListTypes()
        {
            var listsPreviousTypes =
                new List<string>(ListsPrevious.TYPES.AllTypes);

            listsPreviousTypes.Remove("AddressType");
            listsPreviousTypes.Remove("InitializedProfs");
            listsPreviousTypes.Remove("PhoneType");

            return listsPreviousTypes.ToArray();
        }

        /// <summary>
        /// Only InitialReserves refuses overwriting; every other list type may replace existing
        /// data.
        /// </summary>
        internal static bool ListTypeAllowsOverwrite(ListsType type)
        {
            switch (type)
            {
                case ListsType.InitialReserves:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Fixed profile data types, followed by StateSettings with an empty qualifier and one
        /// StateSettings entry for each state of each country.
        /// </summary>
        internal static ProfileDataType[] TargetProfileDataTypes()
        {
            var profileDataPreviousTypes = new List<ProfileDataType>();

            profileDataPreviousTypes.Add(ProfileDataTypes.FrequentlyUsed);
            profileDataPreviousTypes.Add(ProfileDataTypes.MasterBuilderSetup);
            profileDataPreviousTypes.Add(ProfileDataTypes.QuickBooksSetup);
            profileDataPreviousTypes.Add(ProfileDataTypes.ThirdPartySettings);
            profileDataPreviousTypes.Add(ProfileDataTypes.ProjectDefaults);
            profileDataPreviousTypes.Add(ProfileDataTypes.WorkOrderJobNote);
            profileDataPreviousTypes.Add(ProfileDataTypes.WorkOrderCatNote);
            profileDataPreviousTypes.Add(ProfileDataTypes.WorkOrderRoomNote);
            profileDataPreviousTypes.Add(ProfileDataTypes.SketchOptions);
            profileDataPreviousTypes.Add(ProfileDataTypes.Referral);
            profileDataPreviousTypes.Add(ProfileDataTypes.RiskCategories);
            profileDataPreviousTypes.Add(ProfileDataTypes.ReferralFilter);
            profileDataPreviousTypes.Add(ProfileDataTypes.ReportMacro);
            profileDataPreviousTypes.Add(ProfileDataTypes.AttachedDocument);
            profileDataPreviousTypes.Add(ProfileDataTypes.TypeOfLoss);
            profileDataPreviousTypes.Add(ProfileDataTypes.SystemSettings);
            profileDataPreviousTypes.Add(ProfileDataTypes.RegionSettings);
            profileDataPreviousTypes.Add(ProfileDataTypes.SignatureText);
            profileDataPreviousTypes.Add(ProfileDataTypes.PricingTask);
            profileDataPreviousTypes.Add(ProfileDataTypes.ReturnedPricingTask);
            profileDataPreviousTypes.Add(ProfileDataTypes.UpdatedPricingTask);

            profileDataPreviousTypes.Add(new ProfileDataType(ProfileDataTypeEnum.StateSettings, String.Empty));

            // The country set depends on the build product, so a Jalterel build can produce a
            // different set of StateSettings entries.
            var countryProductType = (BuildType.Product == BuildProductEnum.Jalterel) ? CountryProductType.Jalterel : CountryProductType.Default;

            var countries = State.GetCountries(countryProductType);

            foreach (var country in countries.Keys)
            {
                var countryInfo = countries[country];

                foreach (var state in countryInfo.Keys)
                    profileDataPreviousTypes.Add(new ProfileDataType(ProfileDataTypeEnum.StateSettings, CountryCode.GetCode(country) + state));
            }

            return profileDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous profile data type names except the excluded ones, in their original order.
        /// </summary>
        internal static string[] SourceProfileDataTypes()
        {
            var profileDataPreviousTypes =
                new List<string>(ProfileDataPrevious.TYPES.AllTypes);

            profileDataPreviousTypes.Remove("OnlineSearch");
            profileDataPreviousTypes.Remove("PermitsFeesDefaults");
            profileDataPreviousTypes.Remove("XTSettings");
            profileDataPreviousTypes.Remove("AdjusterFeeSchedule");
            profileDataPreviousTypes.Remove("AdjusterFeeScheduleInfo");
            profileDataPreviousTypes.Remove("AddOnsDefinitionPDF");
            profileDataPreviousTypes.Remove("FeeInformationPDF");
            profileDataPreviousTypes.Remove("RoofingFactors");
            profileDataPreviousTypes.Remove("DiscountedItems");
            profileDataPreviousTypes.Remove("DefaultGroupSizes");
            profileDataPreviousTypes.Remove("JewelryReferral");
            profileDataPreviousTypes.Remove("UnderwritingChecklist");
            profileDataPreviousTypes.Remove("PriceAdjustments");

            return profileDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// Only ILF refuses overwriting. The check uses the enum alone, so every StateSettings
        /// entry, whatever its qualifier, may overwrite.
        /// </summary>
        internal static bool ProfileDataTypeAllowsOverwrite([NotNull] ProfileDataType type)
        {
            switch (type.Type)
            {
                case ProfileDataTypeEnum.ILF:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Profile list types written to the new database, including UserRoles, which is the kind
        /// of data that needs the user-roles login.
        /// </summary>
        internal static ProfileListType[] TargetProfileListTypes()
        {
            var profileListPreviousTypes = new List<ProfileListType>();

            profileListPreviousTypes.Add(ProfileListType.DiscountReason);
            profileListPreviousTypes.Add(ProfileListType.TypeOfContent);
            profileListPreviousTypes.Add(ProfileListType.UnderwritingQuestion);
            profileListPreviousTypes.Add(ProfileListType.UserRoles);
            profileListPreviousTypes.Add(ProfileListType.PriceListPasteInDisallowed);
            profileListPreviousTypes.Add(ProfileListType.NotesTextPasteInDisallowed);
            profileListPreviousTypes.Add(ProfileListType.GLCategory);
            profileListPreviousTypes.Add(ProfileListType.CLCategory);
            profileListPreviousTypes.Add(ProfileListType.HelpTypes);
            profileListPreviousTypes.Add(ProfileListType.AdjusterErrorReasons);
            profileListPreviousTypes.Add(ProfileListType.CommercialTaxMap);
            profileListPreviousTypes.Add(ProfileListType.ResidentialTaxMap);
            profileListPreviousTypes.Add(ProfileListType.TaxZIP);

            return profileListPreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous profile list type names except CorrectionReason and SupplementReason.
        /// </summary>
        internal static string[] SourceProfileListTypes()
        {
            var profileListPreviousTypes =
                new List<string>(ProfileListsPrevious.TYPES.AllTypes);

            profileListPreviousTypes.Remove("CorrectionReason");
            profileListPreviousTypes.Remove("SupplementReason");

            return profileListPreviousTypes.ToArray();
        }

        /// <summary>
        /// User data types written to the new database; ReposPath here shares its name with a type
        /// that SourceGlobalDataTypes removes.
        /// </summary>
        internal static UserDataType[] TargetUserDataTypes()
        {
            var userDataPreviousTypes = new List<UserDataType>();

            userDataPreviousTypes.Add(UserDataType.PasswordCache);
            userDataPreviousTypes.Add(UserDataType.LastDB);
            userDataPreviousTypes.Add(UserDataType.LastCon);
            userDataPreviousTypes.Add(UserDataType.ReposPath);
            userDataPreviousTypes.Add(UserDataType.FilterCPUISR);
            userDataPreviousTypes.Add(UserDataType.InspectionFilter);
            userDataPreviousTypes.Add(UserDataType.Personal);
            userDataPreviousTypes.Add(UserDataType.CostHistoryResponseFromGLCatalog);
            userDataPreviousTypes.Add(UserDataType.ClaimList);
            userDataPreviousTypes.Add(UserDataType.RecentSearchViews);
            userDataPreviousTypes.Add(UserDataType.VoiceNoteParams);
            userDataPreviousTypes.Add(UserDataType.CloudBackupPath);
            userDataPreviousTypes.Add(UserDataType.PendClaimsDlgInfo);
            userDataPreviousTypes.Add(UserDataType.AdjusterSpecifiedEstimateName);
            userDataPreviousTypes.Add(UserDataType.AdjusterSpecifiedLossDesc);
            userDataPreviousTypes.Add(UserDataType.ClaimNumbers);
            userDataPreviousTypes.Add(UserDataType.CustomLayoutParams);
            userDataPreviousTypes.Add(UserDataType.ScanUpdateMediaTypePrompt);

            return userDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous user data type names except the excluded ones; OnlinePrefs and
        /// OnlineUserSession are removed here but appear among the target instance types.
        /// </summary>
        internal static string[] SourceUserDataTypes()
        {
            var userDataPreviousTypes =
                new List<string>(UserDataPrevious.TYPES.AllTypes);

            userDataPreviousTypes.Remove("SLInfo");
            userDataPreviousTypes.Remove("SLDialogInfo");
            userDataPreviousTypes.Remove("SL2Info");
            userDataPreviousTypes.Remove("CC_UI");
            userDataPreviousTypes.Remove("OnlinePrefs");
            userDataPreviousTypes.Remove("OnlineUserSession");
            userDataPreviousTypes.Remove("Estimate_UI");

            return userDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// User-profile data types written to the new database; a fixed list of eleven.
        /// </summary>
        internal static UserProfileDataType[] TargetUserProfileDataTypes()
        {
            var userProfileDataPreviousTypes = new List<UserProfileDataType>();

            userProfileDataPreviousTypes.Add(UserProfileDataType.Shortcuts);
            userProfileDataPreviousTypes.Add(UserProfileDataType.SketchUI);
            userProfileDataPreviousTypes.Add(UserProfileDataType.FileImportUI);
            userProfileDataPreviousTypes.Add(UserProfileDataType.ThirdPartySettings);
            userProfileDataPreviousTypes.Add(UserProfileDataType.ListAmountsVisibility);
            userProfileDataPreviousTypes.Add(UserProfileDataType.PdeUI);
            userProfileDataPreviousTypes.Add(UserProfileDataType.ProjUI);
            userProfileDataPreviousTypes.Add(UserProfileDataType.ProjectExpressUserProfileData);
            userProfileDataPreviousTypes.Add(UserProfileDataType.SlUI);
            userProfileDataPreviousTypes.Add(UserProfileDataType.DatabaseDirectories);
            userProfileDataPreviousTypes.Add(UserProfileDataType.UserProfileData);

            return userProfileDataPreviousTypes.ToArray();
        }

        /// <summary>
        /// All previous user-profile data type names except EstimateUI, PermitsFeesDefaults and
        /// XTSettings.
        /// </summary>
        internal static string[] SourceUserProfileDataTypes()
        {
            var userProfileDataPreviousTypes =
                new List<string>(UserProfileDataPrevious.TYPES.AllTypes);

            userProfileDataPreviousTypes.Remove("EstimateUI");
            userProfileDataPreviousTypes.Remove("PermitsFeesDefaults");
            userProfileDataPreviousTypes.Remove("XTSettings");

            return userProfileDataPreviousTypes.ToArray();
        }
        #endregion
    }
}
