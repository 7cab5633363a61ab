/*
 * Runs a backup or restore of an installed application. It first settles the registry key, the
 * software, local data and data folders, and the database settings, taking them from the command
 * line, an INI file, the registry or a backup's own registry.ini. It then mirrors folders,
 * registry keys and databases between the live install and a backup folder. DoOK is the entry
 * point once Initialize has filled Params; it routes to DoBackup or DoRestore, which lock the
 * application, write or check version.xml in the backup zip, and return a result text that is
 * logged and passed to the optional host callbacks. The path and settings properties are shared
 * state, set during initialization and read by every later step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using Xceed.FileSystem;
using FenraTor;

using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.App.FieldApp;
using Ixrerio.Data.Res;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;

using CoreRS = Core.Data.Res.RS;
using IniFile = Core.Sys.IniFile;

namespace Ixrerio.App.Backup
{
    // ******************************************************************
    // public class BackupController
    // ******************************************************************

    public class BackupController
    {
        /// <summary>
        /// Name of the zip archive inside the backup folder. The zip holds only the version
        /// document; the registry dumps, folder copies and database folders sit beside it as plain
        /// files and folders in the same backup folder.
        /// </summary>
        public const string BACKUP_FILENAME = "xwbackup.bak";

        /// <summary>
        /// version.xml is the entry written inside the zip. The two registry dumps are plain INI
        /// files in the backup folder, and InitFromCompleteBackup and RestoreOneRegistry read them
        /// back from there.
        /// </summary>
        private const string VERSION_FILENAME = "version.xml";
        private const string REGISTRY_FILENAME = "registry.ini";
        private const string VERSION_REGISTRY_FILENAME = "version registry.ini";

        // ******************************************************************
        // Properties

        public BackupParams Params { get; private set; }
        /// <summary>
        /// Registry key and the three folders of the live install. They are filled by
        /// InitFromIniFile, InitFromRegistry or InitFromCompleteBackup. VerifyPaths then makes
        /// LocalDataPath fall back to SoftwarePath and requires DataPath to be non-null.
        /// </summary>
        private string BaseRegKey { get; set; }
        private string SoftwarePath { get; set; }
        private string LocalDataPath { get; set; }
        private string DataPath { get; set; }
        /// <summary>
        /// Database settings for the install and for the shared database. Either may stay null when
        /// its settings folder is missing. A null SharedSettings turns off every shared step: the
        /// version registry, the common data folder and the shared database.
        /// </summary>
        private Settings Settings { get; set; }
        private Settings SharedSettings { get; set; }
        /// <summary>
        /// Table set from the last successful ConnectToDatabase. While no connection has succeeded
        /// it is null, and Lock, Unlock and GetBackupTables then skip locking or return an empty
        /// table list.
        /// </summary>
        private IXm8Tables Xm8Tables { get; set; }

        // ******************************************************************
        // Delegates

        public delegate bool AskYesNoHandler(string question, string caption);
        /// <summary>
        /// Callbacks the host may supply. Each is optional; the private wrappers below skip a null
        /// callback, so the controller also runs with no UI attached.
        /// </summary>
        public delegate void DisplayParametersHandler(string resultsText);
        public delegate void InitProgressHandler(string text, int max);
        public delegate void IncrementProgressHandler(string text);

        // ******************************************************************
        // Member variables

        private BackupController.DisplayParametersHandler _displayParameters;
        private BackupController.InitProgressHandler _initProgress;
        private BackupController.IncrementProgressHandler _incrementProgress;
        private BackupController.AskYesNoHandler _askYesNo;
        /// <summary>
        /// Set once settings come from an INI file given with -file. InitFromRegistry and
        /// InitFromCompleteBackup then return at once, so the INI values are not overwritten.
        /// </summary>
        private bool _initializedFromINI;
        /// <summary>
        /// Count of files that FilesMatch has found equal by name and write time, kept across every
        /// comparison this controller runs.
        /// </summary>
        private int _numMatch;

        /// <summary>
        /// Write-only hooks for the callbacks. Set them before DoOK so that progress messages and
        /// the overwrite prompt reach the host.
        /// </summary>
        public BackupController.DisplayParametersHandler DisplayParametersFunction { set { _displayParameters = value; } }
        public BackupController.InitProgressHandler InitProgressFunction { set { _initProgress = value; } }
        public BackupController.IncrementProgressHandler IncrementProgressFunction { set { _incrementProgress = value; } }
        public BackupController.AskYesNoHandler AskYesNoFunction { set { _askYesNo = value; } }

        // ******************************************************************
        // Initialization

        public bool Initialize(string applicationPath, bool silent, out string reason)
        {
            // Params must exist before InitFromCommandLine writes into it, so it is created first
            // with the caller's application path and silent flag.
            Params = new BackupParams();
            Params.ApplicationPath = applicationPath;
            Params.Silent = silent;

            // Zip licensing and the saved language are set up before any ZipArchive is opened or
            // any resource text is built.
            XceedLicenser.InitZipLicense();
            Language.RestoreLanguage();
            
            if (!InitFromCommandLine(out reason))
                return false;

            // The connection result is not consulted. Initialize reports only command-line and INI
            // failures, and a failed connection leaves Xm8Tables unset.
            ConnectToDatabase(false, out reason);

            return true;
        }

        // ******************************************************************
        // Connecting

        private bool ConnectToDatabase(bool createTables, out string reason)
        {
            // Opens the application database. When createTables is set, it checks and verifies the
            // three table groups in order: application tables, then core tables, then shared
            // tables. The first group that fails stops the method and puts its bad table name into
            // reason. Xm8Tables is replaced only after every step has passed.
            AppDatabase appDatabase = new AppDatabase();

            if (!appDatabase.Connect(false, null, false, false, false, AppDatabase.GenericDynamicProgressDelegates, out reason))
                return false;

            if (createTables)
            {
                // badTable is shared by the three checks; each failure reports whatever name the
                // failing check wrote into it.
                string badTable = string.Empty;
                if (!appDatabase.Xm8Tables.CheckAndVerifyAllTables(ref badTable))
                {
                    reason = CoreRS.CDB_UI_BAD_TABLE(badTable);
                    return false;
                }

                if (!appDatabase.Xm8Tables.CoreTables.CheckAndVerifyAllTables(ref badTable))
                {
                    reason = CoreRS.CDB_UI_BAD_TABLE(badTable);
                    return false;
                }

                if (!appDatabase.Xm8Tables.CoreTables.SharedTables.CheckAndVerifyAllTables(ref badTable))
                {
                    reason = CoreRS.CDB_UI_BAD_TABLE(badTable);
                    return false;
                }
            }

            Xm8Tables = appDatabase.Xm8Tables;
            // The current language is validated against the connected tables once they are stored.
            appDatabase.Xm8State.LanguageMethods.ValidateCurrentLanguage(true);
            return true;
        }

        // ******************************************************************
        // Reading Params

        private bool InitFromCommandLine(out string reason)
        {
            // default values

            reason = null;
            // Defaults before parsing are a partial backup with no path. Switches can change
            // these, and the checks after the loop fill in the rest.
            Params.Backup = true;
            Params.Complete = false;
            Params.BackupPath = null;

            string iniFile = null;

            string[] args = System.Environment.GetCommandLineArgs();
            int numArgs = args.Length;

            // Index 0 is the program's own path, so parsing starts at 1. Arguments without a
            // leading '-' or '/' are skipped, and so are unknown switches.
            for (int i = 1; i < numArgs; i++)
            {
                string arg = args[i];
                if (arg.StartsWith("-") || arg.StartsWith("/"))
                {
                    arg = arg.Substring(1);
                    // Switch names compare case-insensitively, so -Complete, /COMPLETE and
                    // -complete all set Params.Complete.
                    switch (arg.ToLower())
                    {
                        case "complete":
                            {
                                Params.Complete = true;
                                break;
                            }

                        case "backup":
                            {
                                Params.Backup = true;
                                // -backup, -restore and -file take the next argument as their
                                // value and step past it. As the last argument they consume
                                // nothing. For example, "app.exe -restore" leaves BackupPath null,
                                // which the check below turns into a complete backup.
                                if (++i < numArgs)
                                    Params.BackupPath = args[i];

                                break;
                            }

                        case "restore":
                            {
                                Params.Backup = false;
                                if (++i < numArgs)
                                    Params.BackupPath = args[i];

                                break;
                            }

                        case "file":
                            {
                                if (++i < numArgs)
                                    iniFile = args[i];

                                break;
                            }
                    }
                }
            }

            // With no backup path the run is forced to a complete backup. For example, "-restore
            // D:\bk -complete" keeps Backup false and Complete true, while "-complete" alone
            // becomes a complete backup.
            if (Params.BackupPath == null)
            {
                Params.Backup = true;
                Params.Complete = true;
            }

            // ForceCompleteRestore is cleared here and set only by the registry fallback below.
            Params.ForceCompleteRestore = false;
            // An INI file replaces the registry as the source of paths and database settings. If
            // the file fails to load or verify, Initialize fails.
            if (iniFile != null)
            {
                if (!InitFromIniFile(iniFile, out reason))
                    return false;
            }
            else
            {
                // A complete restore reads its paths from the backup itself in
                // InitFromCompleteBackup, so the live registry is not read here.
                if (Params.Complete && !Params.Backup)
                {
                    // Just junk the registry and paths; they are recreated during the restore
                }
                else
                {
                    // A registry failure does not fail initialization. The flags switch to a
                    // complete restore, ForceCompleteRestore is set, and the method still returns
                    // true.
                    if (!InitFromRegistry(out reason))
                    {
                        // If trying to make partial backup and registry is junked, make complete backup

                        Params.Complete = true;
                        Params.Backup = false;

                        // Don't know whether we're going to be backing up or restoring,
                        // so just force complete restore

                        Params.ForceCompleteRestore = true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Loads paths and database settings from a user-given INI file. Section names are matched
        /// exactly: "Locations" supplies the registry key and folders, and "Database" and "Shared
        /// Database" supply the two Settings objects; other sections are ignored. On success the
        /// registry key becomes the global key, and _initializedFromINI stops later registry reads
        /// from overwriting these values.
        /// </summary>
        private bool InitFromIniFile(string filename, out string reason)
        {
            IniFile iniFile = new IniFile(filename);
            if (!iniFile.Load(out reason))
                return false;

            foreach (IniFile.Section section in iniFile.Sections)
            {
                if (section.Name == "Locations")
                {
                    foreach (IniFile.SectionValue sectionValue in section.SectionValues.Values)
                    {
                        switch (sectionValue.Key)
                        {
                            // An empty value is stored as null, so later null checks treat it as
                            // absent rather than as an empty path.
                            case "RegistryKey": BaseRegKey = sectionValue.Text.Length > 0 ? sectionValue.Text : null; break;
                            case "SoftwarePath": SoftwarePath = sectionValue.Text.Length > 0 ? sectionValue.Text : null; break;
                            case "LocalDataPath": LocalDataPath = sectionValue.Text.Length > 0 ? sectionValue.Text : null; break;
                            case "DataPath": DataPath = sectionValue.Text.Length > 0 ? sectionValue.Text : null; break;
                        }
                    }

                    // When a registry key is given and only one of SoftwarePath and DataPath is
                    // set, the missing one copies the other. For example, SoftwarePath C:\App with
                    // no DataPath gives DataPath C:\App. With neither set nothing changes, and
                    // VerifyPaths fails on the null DataPath.
                    if (BaseRegKey != null)
                        if (SoftwarePath != null || DataPath != null)
                            if (DataPath == null)
                                DataPath = SoftwarePath;
                            else if (SoftwarePath == null)
                                SoftwarePath = DataPath;
                }

                else if (section.Name == "Database")
                {
                    // The new Settings replaces the property only after it loads and validates. A
                    // bad section leaves the earlier value in place and fails the whole load.
                    Settings settings = new Settings(false);
                    if (!LoadDatabaseSettings(section, settings, out reason))
                        return false;

                    Settings = settings;
                }

                else if (section.Name == "Shared Database")
                {
                    Settings sharedSettings = new Settings(false);
                    if (!LoadDatabaseSettings(section, sharedSettings, out reason))
                        return false;

                    SharedSettings = sharedSettings;
                }
            }

            if (!VerifyPaths(out reason))
                return false;

            Registry.GlobalBaseRegistryKey = BaseRegKey;
            _initializedFromINI = true;
            return true;
        }

        /// <summary>
        /// Copies the Driver, Server, User, Password and Database keys of one INI section into
        /// settings; other keys are ignored. The password text is passed through Server.Encrypt
        /// before it is stored. The section is rejected unless the driver is known and both the
        /// server and database names are non-empty.
        /// </summary>
        private static bool LoadDatabaseSettings(IniFile.Section section, Settings settings, out string reason)
        {
            reason = null;

            foreach (IniFile.SectionValue sectionValue in section.SectionValues.Values)
            {
                switch (sectionValue.Key)
                {
                    case "Driver": settings.Driver = Settings.TextToDriver(sectionValue.Text); break;
                    case "Server": settings.Server = sectionValue.Text; break;
                    case "User": settings.User = sectionValue.Text; break;
                    case "Password": settings.Password = Server.Encrypt(sectionValue.Text); break;
                    case "Database": settings.Database = sectionValue.Text; break;
                }
            }

            if (settings.Driver == DriverEnum.Unknown || settings.Server.Length == 0 || settings.Database.Length == 0)
            {
                reason = "Invalid values in shared database section of ini file";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gives LocalDataPath the value of SoftwarePath when it is null or empty, then requires
        /// DataPath to be non-null. Only null fails; an empty DataPath passes.
        /// </summary>
        private bool VerifyPaths(out string reason)
        {
            reason = null;

            if (string.IsNullOrEmpty(LocalDataPath))
                LocalDataPath = SoftwarePath;

            if (DataPath == null)
            {
                reason = "Could not determine data path";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the registry key and the three live folders through Registry and Paths, then
        /// verifies them. It derives the common data folder from DataPath and loads both Settings
        /// objects. A null common path is an error here, though GetDatabaseSettings itself accepts
        /// one.
        /// </summary>
        private bool InitFromRegistry(out string reason)
        {
            reason = null;

            if (_initializedFromINI)
                return true;

            if (!Registry.InitGlobalRegistryKey(Params.ApplicationPath, out reason))
                return false;

            BaseRegKey = Registry.GlobalBaseRegistryKey;
            SoftwarePath = Paths.SoftwarePath;
            LocalDataPath = Paths.LocalDataPath;
            DataPath = Paths.DataPath;

            if (!VerifyPaths(out reason))
                return false;

            string commonDataPath;
            // A lookup error fails the method. A lookup that succeeds but finds no common folder
            // also fails, with a message naming DataPath.
            if (!Paths.GetCommonPath(DataPath, out commonDataPath, out reason))
                return false;

            if (commonDataPath == null)
            {
                reason = CoreRS.COULD_NOT_DETERMINE_SHARED_DATA_PATH_FROM_DATA_PATH(DataPath);
                return false;
            }

            if (!GetDatabaseSettings(DataPath, commonDataPath, out reason))
                return false;

            return true;
        }

        /// <summary>
        /// Loads Settings from dataPath and SharedSettings from commonDataPath. A folder that does
        /// not exist is skipped without error and leaves its property unchanged, possibly null. A
        /// folder that exists but whose settings do not load fails, naming that folder in reason.
        /// </summary>
        private bool GetDatabaseSettings(string dataPath, string commonDataPath, out string reason)
        {
            reason = null;

            if (Directory.Exists(dataPath))
            {
                Settings settings = new Settings(dataPath, false);
                if (!settings.LoadFromXml())
                {
                    reason = CoreRS.COULD_NOT_LOAD_SETTINGS(dataPath);
                    return false;
                }

                Settings = settings;
            }

            if (commonDataPath != null && Directory.Exists(commonDataPath))
            {
                Settings sharedSettings = new Settings(commonDataPath, false);
                if (!sharedSettings.LoadFromXml())
                {
                    reason = CoreRS.COULD_NOT_LOAD_SETTINGS(commonDataPath);
                    return false;
                }

                SharedSettings = sharedSettings;
            }

            return true;
        }

        /// <summary>
        /// Fills the paths from the registry.ini saved in a backup folder instead of the live
        /// registry, so a restore targets the folders recorded at backup time. Settings come from
        /// the backup's own "data" folder, or from "local data" when "data" is missing, and from
        /// its "common data" folder.
        /// </summary>
        private bool InitFromCompleteBackup(string path, out string reason)
        {
            reason = null;

            if (_initializedFromINI)
                return true;

            if (!Registry.InitGlobalRegistryKey(Params.ApplicationPath, out reason))
                return false;

            BaseRegKey = Registry.GlobalBaseRegistryKey;

            // registry.ini is the file BackupOneRegistry wrote; its section names are key paths
            // with the root part removed.
            IniFile iniFile = new IniFile(Path.Combine(path, REGISTRY_FILENAME));
            if (!iniFile.Load(out reason))
                return false;

            foreach (IniFile.Section section in iniFile.Sections)
            {
                // The first section whose name ends with the base key, compared
                // case-insensitively, supplies the paths. For example, with base key
                // Software\X\App, section "Software\X\App" matches, while its subkey sections such
                // as "Software\X\App\Sub" do not.
                if (section.Name.ToLower().EndsWith(BaseRegKey.ToLower()))
                {
                    foreach (IniFile.SectionValue sectionValue in section.SectionValues.Values)
                    {
                        if (sectionValue.Key == "Software")
                            SoftwarePath = sectionValue.Text;
                        else if (sectionValue.Key == "Location")
                            DataPath = sectionValue.Text;
                        else if (sectionValue.Key == "LocalData")
                            LocalDataPath = sectionValue.Text;
                    }

                    break;
                }
            }

            // If no section matched, the paths keep their earlier values, and VerifyPaths decides
            // whether those are enough.
            if (!VerifyPaths(out reason))
                return false;

            string dataPath = Path.Combine(path, "data");
            if (!Directory.Exists(dataPath))
                dataPath = Path.Combine(path, "local data");

            string commonDataPath = Path.Combine(path, "common data");
            if (!GetDatabaseSettings(dataPath, commonDataPath, out reason))
                return false;

            return true;
        }

        /// <summary>
        /// Formats a Settings as lowercase "server | database" for the report, or as an empty
        /// string for null.
        /// </summary>
        private static string FormatServer(Settings settings)
        {
            if (settings != null)
                return settings.Server.ToLower() + " | " + settings.Database.ToLower();

            return "";
        }

        /// <summary>
        /// Builds the report shown to the user and appended to backup.log. Sections are joined in
        /// this order: start time, current settings, parameters, end and elapsed times, and result,
        /// separated by fixed-width rules. Parameters appear only when includeParams is set. The
        /// end section also needs endTime to differ from DateTime.MinValue, and the result appears
        /// only when result is non-null.
        /// </summary>
        private string GetParametersText(bool includeParams, DateTime endTime, string result)
        {
            string bar1 = new string('=', 104) + "\r\n";
            string bar2 = new string('-', 104) + "\r\n";

            // Start time

            string startSection = bar1 + "Start Time:\t\t" + Params.StartTime + "\r\n";

            // Params

            string paramsSection = string.Empty;
            if (includeParams)
            {
                paramsSection = bar2 +
                                "Application Path:\t" + Params.ApplicationPath + "\r\n" +
                                "Backup Path:\t\t" + Params.BackupPath + "\r\n" +
                                "Backup/Restore:\t\t" + (Params.Backup ? "Backup" : "Restore") + "\r\n" +
                                "Partial/Complete:\t" + (Params.Complete ? "Complete" : "Partial") + "\r\n";
            }

            // Current

            string settingsSection;
            {
                string versionRegistrySection = string.Empty;
                string commonDataSection = string.Empty;
                string sharedDatabaseSection = string.Empty;
                                
                // The version registry, common data and shared database lines appear only when
                // shared settings were loaded. A failed common path lookup prints an empty Common
                // Data value.
                if (SharedSettings != null)
                {
                    string sharedDataPath;
                    string reason2;

                    if (DataPath != null && Paths.GetCommonPath(DataPath, out sharedDataPath, out reason2))
                        commonDataSection = sharedDataPath;

                    versionRegistrySection = @"Version Registry:" + "\t" + @"Software\Fendanex\Versions".ToLower() + "\r\n";
                    commonDataSection = "Common Data:\t\t" + (commonDataSection == null ? "" : commonDataSection.ToLower()) + "\r\n";
                    sharedDatabaseSection = "Shared Database:\t" + FormatServer(SharedSettings) + "\r\n";
                }

                // Null paths and a null key print as empty values, so the report can be built
                // before initialization has filled everything.
                settingsSection = bar2 +
                                  "Registry:\t\t" + (BaseRegKey == null ? "" : BaseRegKey.ToLower()) + "\r\n" +
                                  versionRegistrySection +
                                  "Software:\t\t" + (SoftwarePath == null ? "" : SoftwarePath.ToLower()) + "\r\n" +
                                  "Local Data:\t\t" + (LocalDataPath == null ? "" : LocalDataPath.ToLower()) + "\r\n" +
                                  "Data:\t\t\t" + (DataPath == null ? "" : DataPath.ToLower()) + "\r\n" +
                                  commonDataSection +
                                  "Database:\t\t" + FormatServer(Settings) + "\r\n" + 
                                  sharedDatabaseSection;
            }

            // Backup/Restore

            string endSection = string.Empty;
            // Elapsed time is measured from Params.StartTime, which DoOK sets before the run
            // starts.
            if (includeParams && endTime != DateTime.MinValue)
            {
                // End time and elapsed time

                TimeSpan elapsedTime = endTime.Subtract(Params.StartTime);
                endSection = bar2 +
                             "End Time:\t\t" + endTime + "\r\n" +
                             "Elapsed:\t\t" + elapsedTime + "\r\n";
            }

            // Result

            string resultSection = string.Empty;
            // The result text goes through SysString.Indent before it is added.
            if (result != null)
                resultSection = bar2 + "Result:" + SysString.Indent(result, 3) + "\r\n";

            return startSection + settingsSection + paramsSection + endSection + resultSection + bar1;
        }

        /// <summary>
        /// These three wrappers forward to the host's callbacks and do nothing when none is set.
        /// </summary>
        private void DisplayParameters(string text)
        {
            if (_displayParameters != null)
                _displayParameters(text);
        }

        /// <summary>
        /// Each call starts a new progress phase with a label and a maximum. The run methods end by
        /// passing an empty label and 0.
        /// </summary>
        private void InitProgress(string text, int max)
        {
            if (_initProgress != null)
                _initProgress(text, max);
        }

        private void IncrementProgress(string text)
        {
            if (_incrementProgress != null)
                _incrementProgress(text);
        }

        // ******************************************************************
        // Zip file

        private static bool IsZipFile(string filename)
        {
            // Checks the file's first three bytes against a fixed signature; a file shorter than
            // three bytes counts as not a zip. Restore uses this to reject backups that are not in
            // zip form.
            bool isZipFile = false;

            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            long numBytes = fileStream.Length;
            if (numBytes >= 3)
            {
                byte[] headerBytes = new byte[3];
                fileStream.Read(headerBytes, 0, 3);

                isZipFile = (headerBytes[0] == 0x50) && (headerBytes[1] == 0x4b) && (headerBytes[2] == 0x03);
            }

            fileStream.Close();
            return isZipFile;
        }

        /// <summary>
        /// Validates the backup folder and opens its zip; the folder must exist in both modes. For
        /// a backup, an existing zip is deleted so that a new one is written. The user is asked
        /// first, unless the run is silent or automatic or no callback is set, in which case the
        /// zip is deleted without asking. For a restore, the zip must exist and pass IsZipFile. Any
        /// error opening the archive is returned as its message.
        /// </summary>
        private bool GetZipFile(string path, bool isBackup, out ZipArchive zip, out string reason)
        {
            zip = null;
            reason = "";

            string zipFile = Path.Combine(path, BACKUP_FILENAME);

            // Make sure we can navigate to backup file

            if (!Directory.Exists(path))
            {
                reason = RS.CANNOT_NAVIGATE_TO_PATH_0DOT(path);
                return false;
            }

            // Check existance

            bool exists = File.Exists(zipFile);
            if (isBackup)
            {
                if (exists) // it shouldn't be there
                {
                    bool deleteFirst = true;
                    // A "no" answer stops the backup rather than writing into the existing file.
                    if (!Params.Silent && !Params.Auto && _askYesNo != null)
                    {
                        string message = RS.BACKUP_FILE_0_ALREADY_EXISTS_IN_SPECIFIED_LOCATIONDOT1YOU_MAY_OVERWRITE_IT__OR_CHOOSE_A_NEW_LOCATIONDOT11WOULD_YOU_LIKE_TO_OVERWRITE_IT(BACKUP_FILENAME, "\n");
                        deleteFirst = _askYesNo(message, RS.BACKUP_FOUND);
                    }

                    if (deleteFirst)
                    {
                        try
                        {
                            File.Delete(zipFile);
                        }
                        catch
                        {
                            reason = RS.COULD_NOT_REMOVE_EXISTING_FILE_0_FROM_SPECIFIED_LOCATIONDOT(BACKUP_FILENAME);
                            return false;
                        }
                    }
                    else
                    {
                        reason = RS.BACKUP_0_ALREADY_EXISTS_IN_SPECIFIED_LOCATIONDOT(BACKUP_FILENAME);
                        return false;
                    }
                }
            }
            else // restoring
            {
                if (!exists) // it must be there
                {
                    reason = RS.BACKUP_FILE_0_NOT_FOUND_IN_SPECIFIED_LOCATIONDOT(BACKUP_FILENAME);
                    return false;
                }

                // Only the first bytes are checked here; the version recorded inside is checked
                // later by CheckVersionFile.
                bool isZipFile = IsZipFile(zipFile);
                if (!isZipFile)
                {
                    reason = RS.THE_BACKUP_YOU_ARE_TRYING_TO_RESTORE_IS_FROM_AN_OLDER_VERSION_OF_JALTERELDOT__THIS_UTILITY_CANNOT_RESTORE_BACKUPS_FROM_OLDER_VERSIONSDOT;
                    return false;
                }
            }

            // Open zipfile

            try
            {
                // DoCompleteBackup brackets its writes to this archive with BeginUpdate and
                // EndUpdate.
                zip = new ZipArchive(new DiskFile(zipFile));
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        // ******************************************************************
        // Locking

        private bool Lock(out string reason)
        {
            // Takes an exclusive shared lock so that no other user runs the application during the
            // backup or restore. With no connected tables it succeeds without locking. Leftover
            // locks are first recovered with RecoverFromCrash, then the "STE"/"USE" lock is
            // requested; Unlock releases the same pair.
            reason = "";

            if (Xm8Tables == null)
                return true;

            Xm8Tables.Core.Locks.RecoverFromCrash();

            string[] parameters;
            if (!Xm8Tables.Core.Shared.SharedLocks.Lock("STE", "USE", LockTypeEnum.Exclusive, null, out parameters))
            {
                reason = RS.APPLICATION_IS_IN_USEDOTPLEASE_HAVE_ALL_USERS_EXIT_AND_TRY_AGAINDOT(ApplicationData.GetApplicationForDisplay());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Releases the lock taken by Lock, so the two names must stay the same in both methods.
        /// Both callers ignore its result.
        /// </summary>
        private bool Unlock()
        {
            if (Xm8Tables == null)
                return true;

            bool result = Xm8Tables.Core.Shared.SharedLocks.Unlock("STE", "USE");
            return result;
        }

        // ******************************************************************
        // Get version file

        private static bool GetVersionDoc(ZipArchive zip, out BackupVersionDoc doc, out string reason)
        {
            // Reads version.xml out of the zip. The entry is copied into an in-memory folder, read
            // whole into a byte array and parsed as a BackupVersionDoc. A missing entry, an
            // unreadable copy, a parse error or any exception fails with a reason.
            doc = null;
            reason = "";

            try
            {
                AbstractFile zipFile = zip.GetFile(VERSION_FILENAME);
                if (!zipFile.Exists)
                {
                    reason = RS.ZIP_FILE_DOES_NOT_CONTAIN_FILE_0(VERSION_FILENAME);
                    return false;
                }

                MemoryFolder memoryFolder = new MemoryFolder();
                zipFile.CopyTo(memoryFolder, true);
                AbstractFile memoryFile = memoryFolder.GetFile(VERSION_FILENAME);
                if (!memoryFile.Exists)
                {
                    reason = RS.COULD_NOT_READ_FILE_0_FROM_MEMORY(VERSION_FILENAME);
                    return false;
                }

                Stream readStream = memoryFile.OpenRead();
                if (readStream == null)
                {
                    reason = RS.COULD_NOT_READ_FILE_0_FROM_MEMORY(VERSION_FILENAME);
                    return false;
                }

                // The whole entry is read in one call, into a buffer sized from the stream's
                // length.
                byte[] readBytes = new byte[readStream.Length];
                readStream.Read(readBytes, 0, (int)readStream.Length);

                doc = new BackupVersionDoc();
                if (!doc.Load(readBytes, false))
                {
                    reason = doc.LastErrorMsg;
                    return false;
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        // ******************************************************************
        // Backup/restore entry point

        public void PrepareBackupPath()
        {
            // If it was clear the zipfile existed, we wouldn't come here

            if (Params.Backup && Params.BackupPath != null)
            {
                // Runs only for a backup with a path. A missing folder is created. For an existing
                // folder, a partial backup's old zip is deleted now, so GetZipFile finds none and
                // does not prompt; a complete backup leaves the old zip for GetZipFile to handle.
                if (!Directory.Exists(Params.BackupPath))
                {
                    Directory.CreateDirectory(Params.BackupPath);
                }
                else if (!Params.Complete) // Remove zipfile
                {
                    string zipFile = Path.Combine(Params.BackupPath, BACKUP_FILENAME);
                    if (File.Exists(zipFile))
                        File.Delete(zipFile);
                }
            }
        }

        /// <summary>
        /// Appends the full report, with parameters, end time and result, to backup.log in the
        /// application folder. DoBackup and DoRestore both call it whether they succeed or fail.
        /// </summary>
        private void WriteToLogFile(DateTime endTime, string result)
        {
            string logFile = Path.Combine(Params.ApplicationPath, "backup.log");
            File.AppendAllText(logFile, GetParametersText(true, endTime, result));
        }

        // ******************************************************************
        // Common

        private static bool PathsMatch(string path1, string path2)
        {
            // One may be null; the only way they match is if both are null

            if (path1 == null || path2 == null)
                return path1 == path2;

            // Two non-null paths are compared with Paths.PathComparision and match when it returns
            // 0.
            return Paths.PathComparision(path1, path2) == 0;
        }

        /// <summary>
        /// The install counts as a workstation when DataPath and LocalDataPath differ, including
        /// when exactly one of them is null. BackupDatabase then exports tables instead of taking a
        /// native backup.
        /// </summary>
        private bool IsWorkstation()
        {
            return !PathsMatch(DataPath, LocalDataPath);
        }

        /// <summary>
        /// True only when the backup folder's drive is a fixed drive; a native database backup is
        /// taken only then.
        /// </summary>
        private static bool ValidBackupPath(string path)
        {
            DriveInfo driveInfo = new DriveInfo(path);
            return driveInfo.DriveType == DriveType.Fixed;
        }

        /// <summary>
        /// Decides whether a database folder holds table exports: .ixf files for the DB2 driver and
        /// .xml files otherwise. Only the folder itself is searched, not its subfolders.
        /// </summary>
        private static bool PathContainsExportedTables(string path, Server server)
        {
            string extension = server.Driver == DriverEnum.DB2 ? "ixf" : "xml";
            return Directory.GetFiles(path, "*." + extension).Length > 0;
        }

        // ******************************************************************
        // File system

        private static List<DirectoryInfo> GetSkipDirs(bool complete, string softwarePath, string dataPath)
        {
            // A complete run skips nothing. A partial run skips the software folder and two fixed
            // subfolders of the data folder. The paths are on the source side of the copy, so
            // restore passes folders inside the backup.
            List<DirectoryInfo> skipDirs = new List<DirectoryInfo>();

            if (!complete)
            {
                skipDirs.Add(new DirectoryInfo(softwarePath));
                skipDirs.Add(new DirectoryInfo(Path.Combine(dataPath, @"ixrerio\data\MILSearch")));
                skipDirs.Add(new DirectoryInfo(Path.Combine(dataPath, @"ixrerio\data\PLSearchIndex")));
            }

            return skipDirs;
        }

        /// <summary>
        /// A folder is skipped only when its full path equals a skip entry, ignoring case. Its
        /// descendants are not matched here; they drop out because the walk never enters the
        /// skipped folder.
        /// </summary>
        private static bool IsSkipDir(DirectoryInfo dir, List<DirectoryInfo> skipDirs)
        {
            foreach (DirectoryInfo skipDir in skipDirs)
            {
                if (String.Compare(dir.FullName, skipDir.FullName, true) == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors sourcePath into targetPath. CompareDirectories lists what to change, then the
        /// target is changed in four ordered steps: remove folders, copy new folders, remove files,
        /// copy new or changed files. Each step runs only if the previous one succeeded, so a
        /// failure leaves the target partly updated. Removals strip names by the target root's
        /// length because those entries live under the target; copies strip by the source root's
        /// length.
        /// </summary>
        private bool MakeDirsMatch(string sourcePath, string targetPath, List<DirectoryInfo> skipSourceDirs, out string reason)
        {
            DirectoryInfo targetDir = new DirectoryInfo(targetPath);
            DirectoryInfo sourceDir = new DirectoryInfo(sourcePath);

            DirectoryInfo[] removeDirs;
            DirectoryInfo[] copyDirs;
            FileInfo[] removeFiles;
            FileInfo[] copyFiles;
            bool success = CompareDirectories(targetDir, sourceDir, skipSourceDirs, out removeDirs, out copyDirs, out removeFiles, out copyFiles, sourceDir.FullName.Length, out reason);
            if (success)
                success = RemoveDirectories(removeDirs, targetDir.FullName.Length, out reason);

            if (success)
                success = CopyDirectories(copyDirs, targetDir, skipSourceDirs, sourceDir.FullName.Length, out reason);

            if (success)
                success = RemoveFiles(removeFiles, targetDir.FullName.Length, out reason);

            if (success)
                success = CopyFiles(copyFiles, targetDir, skipSourceDirs, sourceDir.FullName.Length, out reason);

            return success;
        }

        /// <summary>
        /// Sorts the immediate subfolders of two folders into three lists by name, compared
        /// case-sensitively. For example, target {A, B} and source {B, C} give remove {A}, match
        /// ["B"] and copy {C}. Skipped source folders are left out of the source list, so a target
        /// folder with the same name as a skipped one goes to remove.
        /// </summary>
        private static bool BuildDirectoryArrays(DirectoryInfo targetDir, DirectoryInfo sourceDir, List<DirectoryInfo> skipSourceDirs, out List<DirectoryInfo> remove, out List<string> match, out List<DirectoryInfo> copy, out string reason)
        {
            reason = null;

            remove = new List<DirectoryInfo>();
            match = new List<string>();
            copy = new List<DirectoryInfo>();

            try
            {
                DirectoryInfo[] targetDirs = targetDir.GetDirectories();
                List<DirectoryInfo> sourceDirs = new List<DirectoryInfo>();
                foreach (DirectoryInfo dir in sourceDir.GetDirectories())
                {
                    if (!IsSkipDir(dir, skipSourceDirs))
                        sourceDirs.Add(dir);
                }

                foreach (DirectoryInfo dir in targetDirs)
                    remove.Add(dir);

                foreach (DirectoryInfo dir in sourceDirs)
                    copy.Add(dir);

                foreach (DirectoryInfo targetdir in targetDirs)
                {
                    bool located = false;
                    foreach (DirectoryInfo dir in sourceDirs)
                    {
                        if (dir.Name == targetdir.Name)
                        {
                            located = true;
                            break;
                        }
                    }

                    if (located)
                    {
                        remove.Remove(targetdir);
                        match.Add(targetdir.Name);
                    }
                }

                // Copy starts with every source folder; those whose names matched are taken out,
                // leaving only folders absent from the target.
                foreach (DirectoryInfo dir in sourceDirs)
                {
                    if (match.Contains(dir.Name))
                        copy.Remove(dir);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Files match when their names and last write times are equal; size and content are not
        /// compared.
        /// </summary>
        private bool FilesMatch(FileInfo file1, FileInfo file2)
        {
            if (file1.Name != file2.Name)
                return false;

            if (file1.LastWriteTime != file2.LastWriteTime)
                return false;

            _numMatch++;
            return true;
        }

        /// <summary>
        /// Sorts the files directly inside two folders. A target file that has a same-named source
        /// file is kept off the remove list whether or not it matched, and stays on the copy list
        /// unless FilesMatch says they are equal. For example, target {a.txt at t1, b.txt} and
        /// source {a.txt at t2, c.txt} give remove {b.txt}, match [] and copy {a.txt, c.txt}, so
        /// a.txt is overwritten.
        /// </summary>
        private bool BuildFileArrays(DirectoryInfo targetDir, DirectoryInfo sourceDir, out List<FileInfo> remove, out List<string> match, out List<FileInfo> copy, out string reason)
        {
            reason = null;

            remove = new List<FileInfo>();
            match = new List<string>();
            copy = new List<FileInfo>();

            try
            {
                FileInfo[] targetFiles = targetDir.GetFiles();
                FileInfo[] sourceFiles = sourceDir.GetFiles();

                foreach (FileInfo file in targetFiles)
                    remove.Add(file);

                foreach (FileInfo file in sourceFiles)
                    copy.Add(file);

                foreach (FileInfo targetFile in targetFiles)
                {
                    bool located = false;
                    bool matched = false;

                    foreach (FileInfo sourceFile in sourceFiles)
                    {
                        if (sourceFile.Name == targetFile.Name)
                        {
                            located = true;
                            if (FilesMatch(sourceFile, targetFile))
                                matched = true;

                            break;
                        }
                    }

                    if (located)
                        remove.Remove(targetFile);

                    if (matched)
                        match.Add(targetFile.Name);
                }

                foreach (FileInfo file in sourceFiles)
                {
                    if (match.Contains(file.Name))
                        copy.Remove(file);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the two trees together from sourceDir and gathers everything MakeDirsMatch must
        /// change. At each level it sorts folders and files, then recurses only into folders
        /// present on both sides and appends their results. A folder found on only one side is
        /// listed once, at the top of that subtree, and its contents go with it in
        /// RemoveDirectories or CopyDirectory. stripLength is used only for progress text.
        /// </summary>
        private bool CompareDirectories(DirectoryInfo targetDir, DirectoryInfo sourceDir, List<DirectoryInfo> skipSourceDirs, out DirectoryInfo[] removeDirs, out DirectoryInfo[] copyDirs, out FileInfo[] removeFiles, out FileInfo[] copyFiles, int stripLength, out string reason)
        {
            reason = null;

            // If the source folder is a skip folder, return an empty folder list

            // Note - this is to handle a very special case, where the "ixrerio" folder is
            // a skip folder, but the "user" folder is not.  In this case we need to look
            // at the "user" folder, but none of its children (e.g. "home")

            if (IsSkipDir(sourceDir, skipSourceDirs))
            {
                // A skip folder contributes nothing, so nothing under it is removed or copied.
                removeDirs = new DirectoryInfo[0];
                copyDirs = new DirectoryInfo[0];
                removeFiles = new FileInfo[0];
                copyFiles = new FileInfo[0];

                return true;
            }

            removeDirs = null;
            copyDirs = null;
            removeFiles = null;
            copyFiles = null;

            string text = RS.COMPARING_DIRECTORY(GetStrippedName(sourceDir.FullName, stripLength));
            // Each folder starts its own one-step progress phase showing its path below the source
            // root.
            InitProgress(text, 1);

            List<DirectoryInfo> remove;
            List<string> match;
            List<DirectoryInfo> copy;

            if (!BuildDirectoryArrays(targetDir, sourceDir, skipSourceDirs, out remove, out match, out copy, out reason))
                return false;

            List<FileInfo> removeFilesList;
            List<string> matchFiles;
            List<FileInfo> copyFilesList;
            if (!BuildFileArrays(targetDir, sourceDir, out removeFilesList, out matchFiles, out copyFilesList, out reason))
                return false;

            // Recurse

            try
            {
                foreach (string dir in match)
                {
                    // Child paths are built by joining with a backslash; the matched name is the
                    // same on both sides.
                    DirectoryInfo targetNew = new DirectoryInfo(targetDir + @"\" + dir);
                    DirectoryInfo sourceNew = new DirectoryInfo(sourceDir + @"\" + dir);

                    DirectoryInfo[] removeDirs2;
                    DirectoryInfo[] copyDirs2;
                    FileInfo[] removeFiles2;
                    FileInfo[] copyFiles2;
                    if (!CompareDirectories(targetNew, sourceNew, skipSourceDirs, out removeDirs2, out copyDirs2, out removeFiles2, out copyFiles2, stripLength, out reason))
                        return false;

                    foreach (DirectoryInfo newDir in removeDirs2)
                        remove.Add(newDir);

                    foreach (DirectoryInfo newDir in copyDirs2)
                        copy.Add(newDir);

                    foreach (FileInfo newFile in removeFiles2)
                        removeFilesList.Add(newFile);

                    foreach (FileInfo newFile in copyFiles2)
                        copyFilesList.Add(newFile);
                }

                // The arrays are filled only after every recursive call succeeds; on failure the
                // caller gets null arrays and the reason.
                removeDirs = remove.ToArray();
                copyDirs = copy.ToArray();
                removeFiles = removeFilesList.ToArray();
                copyFiles = copyFilesList.ToArray();
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Turns an absolute path into one relative to a root of stripLength characters. For
        /// example, "C:\src\a\b.txt" with stripLength 6 ("C:\src") gives "a\b.txt". The path must
        /// be at least stripLength long. The separator the system uses is trimmed too (under Mono a
        /// kept "/" made the name rooted, and Path.Combine put the copy at the file system's root).
        /// </summary>
        private static string GetStrippedName(string fullname, int stripLength)
        {
            return fullname.Substring(stripLength).TrimStart(new char[] { '\\', Path.DirectorySeparatorChar });
        }

        /// <summary>
        /// Deletes each listed target folder with all its contents, one progress step per folder.
        /// </summary>
        private bool RemoveDirectories(DirectoryInfo[] removeDirs, int stripLength, out string reason)
        {
            reason = null;

            try
            {
                string text = RS.DELETING_DIRECTORY;
                InitProgress(text, removeDirs.Length);

                foreach (DirectoryInfo dir in removeDirs)
                {
                    string dirName = GetStrippedName(dir.FullName, stripLength);
                    IncrementProgress(text + ": " + dirName);
                    dir.Delete(true);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Recreates each listed source folder at the same relative place under targetDir, then
        /// fills it through CopyDirectory. For example, source root C:\s, folder C:\s\x\y and
        /// target root D:\t give D:\t\x\y.
        /// </summary>
        private bool CopyDirectories(DirectoryInfo[] copyDirs, DirectoryInfo targetDir, List<DirectoryInfo> skipSourceDirs, int stripLength, out string reason)
        {
            reason = null;

            try
            {
                foreach (DirectoryInfo source in copyDirs)
                {
                    string targetPath = Path.Combine(targetDir.FullName, GetStrippedName(source.FullName, stripLength));
                    DirectoryInfo target = Directory.CreateDirectory(targetPath);
                    if (!CopyDirectory(source, target, skipSourceDirs, stripLength, out reason))
                        return false;
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies a whole folder tree depth-first: subfolders not in skipSourceDirs are created and
        /// copied before this folder's files. Each folder opens a new progress phase sized to its
        /// own file count, and existing target files are overwritten.
        /// </summary>
        private bool CopyDirectory(DirectoryInfo copyDir, DirectoryInfo targetDir, List<DirectoryInfo> skipSourceDirs, int stripLength, out string reason)
        {
            reason = null;

            try
            {
                // Recursion for subdirectories

                foreach (DirectoryInfo dir in copyDir.GetDirectories())
                {
                    if (!IsSkipDir(dir, skipSourceDirs))
                    {
                        string targetPath = Path.Combine(targetDir.FullName, dir.Name);
                        DirectoryInfo exDir = Directory.CreateDirectory(targetPath);
                        if (!CopyDirectory(dir, exDir, skipSourceDirs, stripLength, out reason))
                            return false;
                    }
                }

                string text = RS.COPYING_FILE;
                FileInfo[] files = copyDir.GetFiles();
                InitProgress(text, files.Length);

                // Copy files to the destination

                foreach (FileInfo file in files)
                {
                    string fileName = GetStrippedName(file.FullName, stripLength);
                    IncrementProgress(text + ": " + fileName);
                    string targetPath = Path.Combine(targetDir.FullName, file.Name);
                    file.CopyTo(targetPath, true);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Deletes each listed target file, one progress step per file.
        /// </summary>
        private bool RemoveFiles(FileInfo[] removeFiles, int stripLength, out string reason)
        {
            reason = null;

            try
            {
                string text = RS.DELETING_FILE;
                InitProgress(text, removeFiles.Length);

                foreach (FileInfo file in removeFiles)
                {
                    string fileName = GetStrippedName(file.FullName, stripLength);
                    IncrementProgress(text + ": " + fileName);
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies each listed source file to the same relative path under targetDir, overwriting
        /// any file already there. A file whose own folder is a skip folder is passed over. The
        /// folder it goes to already exists, because the files come only from folders present on
        /// both sides.
        /// </summary>
        private bool CopyFiles(FileInfo[] copyFiles, DirectoryInfo targetDir, List<DirectoryInfo> skipSourceDirs, int stripLength, out string reason)
        {
            reason = null;

            try
            {
                string text = RS.COPYING_FILE;
                InitProgress(text, copyFiles.Length);

                foreach (FileInfo file in copyFiles)
                {
                    if (!IsSkipDir(file.Directory, skipSourceDirs))
                    {
                        string fileName = GetStrippedName(file.FullName, stripLength);
                        IncrementProgress(text + ": " + fileName);
                        file.CopyTo(Path.Combine(targetDir.FullName, fileName), true);
                    }
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        // ******************************************************************
        // Registry

        private static bool CheckPath(string path, out string reason)
        {
            // Requires a non-empty backup path and creates the folder when it is missing; a
            // creation error becomes the reason.
            reason = null;

            if (string.IsNullOrEmpty(path))
            {
                reason = RS.BACKUP_PATH_HAS_NOT_BEEN_SPECIFIED;
                return false;
            }

            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a registry key and all its subkeys as INI text. Each key becomes one section,
        /// named by the key's full name with stripName and the following separator removed,
        /// followed by one name=value line per value. Subkeys follow, each after a blank line. Only
        /// string values can be written; any other kind records a reason and marks failure, but the
        /// walk carries on. Each key is closed once its subkeys are done.
        /// </summary>
        private static bool RegistryKeyToText(IRegistryKey key, string stripName, StringBuilder text, out string reason)
        {
            reason = null;

            bool success = true;

            if (key != null)
            {
                string parentName = key.Name;
                // For example, stripName Root and key name Root\Software\X\App give section
                // [Software\X\App].
                if (parentName.StartsWith(stripName))
                    parentName = parentName.Substring(stripName.Length + 1);

                text.AppendFormat("[{0}]\r\n", parentName);

                foreach (string valueName in key.GetValueNames())
                {
                    object valueObj = key.GetValue(valueName);
                    string valueText = null;

                    if (valueObj is string)
                        valueText = valueObj.ToString();

                    if (valueText != null)
                    {
                        text.AppendFormat("{0}={1}\r\n", valueName, valueText);
                    }
                    else
                    {
                        reason = "Could not convert registry value " + key.Name + @"\" + valueName + " to text";
                        success = false;
                    }
                }

                foreach (string subkeyName in key.GetSubKeyNames())
                {
                    text.Append("\r\n");
                    // Each subkey is opened read-only and closed by the recursive call.
                    if (!RegistryKeyToText(key.OpenSubKey(subkeyName, false), stripName, text, out reason))
                        success = false;
                }

                key.Close();
            }

            return success;
        }

        /// <summary>
        /// Writes registry.ini for the base key and, when shared settings exist, version
        /// registry.ini for the fixed version key. Both are plain files in the backup folder, and
        /// the progress maximum is 2 or 1 to match.
        /// </summary>
        private bool BackupRegistry(string path, out string reason)
        {
            try
            {
                string text = RS.BACKUP_REGISTRY;
                InitProgress(text, SharedSettings != null ? 2 : 1);

                IncrementProgress(text + ": registry.ini");
                if (!BackupOneRegistry(BaseRegKey, path, REGISTRY_FILENAME, out reason))
                    return false;

                // Version registry

                if (SharedSettings != null)
                {
                    IncrementProgress(text + ": version registry.ini");
                    string versionRegKey = @"Software\Fendanex\Versions";
                    if (!BackupOneRegistry(versionRegKey, path, VERSION_REGISTRY_FILENAME, out reason))
                        return false;
                }

                IncrementProgress(text + RS.COLON_COMPLETE);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dumps one key tree to a file in path. An empty key name, or a key that does not open,
        /// still writes an empty file, so a restore always finds the file. stripName is the part of
        /// the key's full name before the given key path: full name Root\Software\X with key
        /// Software\X leaves Root.
        /// </summary>
        private static bool BackupOneRegistry(string registryKey, string path, string filename, out string reason)
        {
            StringBuilder text = new StringBuilder();

            if (!string.IsNullOrEmpty(registryKey))
            {
                RegistryRootEnum installHive = Registry.GetInstallHive(registryKey);
                IRegistryKey key = Registry.OpenSubKey(installHive, registryKey, false);
                if (key != null)
                {
                    string stripName = key.Name.Substring(0, key.Name.Length - registryKey.Length - 1);
                    if (!RegistryKeyToText(key, stripName, text, out reason))
                        return false;
                }
            }

            File.WriteAllText(Path.Combine(path, filename), text.ToString());

            reason = null;
            return true;
        }
                
        // ******************************************************************
        // Application

        private bool SyncFileSystem(string fromPath, string toPath, List<DirectoryInfo> skipSourceDirs, out string reason)
        {
            // Mirrors one folder tree from fromPath to toPath. If fromPath is itself a skip
            // folder, nothing is done at all. A missing source deletes the target tree, so the
            // copy reflects that the folder is absent. Otherwise the target is created if needed
            // and matched to the source.
            reason = null;

            // Note - the skip source dir check is a special case - forcing the application directory to sync regardless;
            // we do the special exception for the top level directory only; no subdirectories are synced if they
            // are skip dirs

            if (IsSkipDir(new DirectoryInfo(fromPath), skipSourceDirs))
                return true;

            try
            {
                if (!Directory.Exists(fromPath))
                {
                    if (Directory.Exists(toPath))
                        Directory.Delete(toPath, true);

                    return true;
                }

                if (!Directory.Exists(toPath))
                    Directory.CreateDirectory(toPath);

                if (!MakeDirsMatch(fromPath, toPath, skipSourceDirs, out reason))
                    return false;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the live folders into fixed subfolders of the backup folder, in this order:
        /// software; local data, unless it equals the software folder; data, unless it equals local
        /// data; and common data, when shared settings exist and a common path is found.
        /// RestoreFileSystem reverses this with the same names and conditions.
        /// </summary>
        private bool BackupFileSystem(bool complete, string path, out string reason)
        {
            // If backing up a complete application, don't skip anything.  Otherwise skip the
            // software directory and the MIL search directory.

            List<DirectoryInfo> skipDirs = GetSkipDirs(complete, SoftwarePath, DataPath);
            if (!SyncFileSystem(SoftwarePath, Path.Combine(path, "software"), skipDirs, out reason))
                return false;

            // A folder equal to one already copied is not copied a second time.
            if (!PathsMatch(LocalDataPath, SoftwarePath))
                if (!SyncFileSystem(LocalDataPath, Path.Combine(path, "local data"), skipDirs, out reason))
                    return false;

            if (!PathsMatch(DataPath, LocalDataPath))
                if (!SyncFileSystem(DataPath, Path.Combine(path, "data"), skipDirs, out reason))
                    return false;

            string sharedDataPath;
            // A failed common path lookup, or a lookup that finds none, skips the common data copy
            // without failing the backup.
            if (SharedSettings != null && Paths.GetCommonPath(DataPath, out sharedDataPath, out reason) && sharedDataPath != null)
                if (!SyncFileSystem(sharedDataPath, Path.Combine(path, "common data"), skipDirs, out reason))
                    return false;

            return true;
        }

        /// <summary>
        /// Backs up one database into the "database" or "shared database" subfolder; nothing is
        /// done with no settings or an empty database name. An existing database is exported table
        /// by table on a workstation, when the backup folder is not on a fixed drive, or for a
        /// partial run; otherwise a native backup is taken. A missing database has its backup
        /// folder deleted, which RestoreDatabase reads as a signal to drop the database.
        /// </summary>
        private bool BackupDatabase(bool shared, bool complete, string path, out string reason)
        {
            reason = null;

            Settings settings = shared ? SharedSettings : Settings;
            if (settings == null)
                return true;

            if (settings.Database.Length > 0)
            {
                Server server = new Server(settings.Driver, settings.Server, null, settings.User, settings.Password, false);
                Database database = new Database(server, settings.Database, settings.Owner, settings.UncBase, null);

                // shared true gives "shared database", false gives "database"; PreRestoreDatabase
                // and RestoreDatabase build the same names.
                string backupPath = Path.Combine(path, (shared ? "shared " : string.Empty) + "database");
                if (database.Exists())
                {
                    if (!Directory.Exists(backupPath))
                        Directory.CreateDirectory(backupPath);

                    // Broke: local machine is a user named ABC; database is located on ABC 
                    // or on a second machine named ABC (the network names of the machines may be
                    // different for two users named ABC)

                    // Fixed: instead of just checking to see if the database path is under the user's
                    // path, check to see if it's a NETWORK (unc) path

                    if (IsWorkstation() || !ValidBackupPath(backupPath) || !complete)
                    {
                        // Export the tables

                        List<string> files = new List<string>();
                        if (!ExportDataTables(shared, complete, backupPath, files, out reason))
                            return false;
                    }
                    else
                    {
                        // For the standalone user
                        // (in nonexceptional cases), back up the entire database

                        string text = RS.BACKUP_DATABASE + " " + settings.Database;
                        InitProgress(text, 1);

                        if (!database.Backup(backupPath, out reason))
                            return false;

                        IncrementProgress(text + RS.COLON_COMPLETE);
                    }
                }
                else
                {
                    try
                    {
                        // Database doesn't exist, so delete the backup path folder so we don't
                        // create a found condition on restore

                        if (Directory.Exists(backupPath))
                            Directory.Delete(backupPath, true);
                    }
                    catch (Exception ex)
                    {
                        reason = ex.Message;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs a backup in a fixed order: check or create the folder, read the registry, show the
        /// settings, lock, create the zip with version.xml, then write the registry dumps, the
        /// folders, the shared database and the database. Each step runs only while every earlier
        /// one succeeded, and the first failure's reason is returned. Once taken, the lock is
        /// released whatever happens afterwards, and progress is cleared at the end.
        /// </summary>
        private bool DoCompleteBackup(bool complete, string path, out string reason)
        {
            bool locked = false;

            // Make sure we can get the registry key and database settings

            bool success = CheckPath(path, out reason);
            // With settings from an INI file this returns at once and keeps those values.
            if (success)
                success = InitFromRegistry(out reason);

            // Display information about the backup/restore operation

            if (success)
                DisplayParameters(GetParametersText(false, DateTime.MinValue, null));

            // Lock total if we want a complete backup

            if (success)
                success = locked = Lock(out reason);

            // Open zipfile; create backup zip file

            ZipArchive zip = null;
            if (success)
                success = GetZipFile(path, true, out zip, out reason);

            // Backup version file

            if (zip != null)
                zip.BeginUpdate();

            if (success)
                success = BackupVersionInfo(zip, out reason);

            // EndUpdate runs whenever the zip was opened, even if writing version.xml failed, so
            // the update begun above is always closed.
            InitProgress(RS.WRITING_BACKUP_FILE, 0);
            if (zip != null)
                zip.EndUpdate();

            // Backup registry

            if (success)
                success = BackupRegistry(path, out reason);

            // Backup file system

            if (success)
                success = BackupFileSystem(complete, path, out reason);

            // Backup database

            if (success)
                success = BackupDatabase(true, complete, path, out reason);

            // Backup database

            if (success)
                success = BackupDatabase(false, complete, path, out reason);

            // Unlock totaller

            if (locked)
                Unlock();

            InitProgress("", 0);

            return success;
        }

        /// <summary>
        /// Creates the key named by an INI section under the given root and writes each of its
        /// values as text. A key that cannot be created is passed over without failing.
        /// </summary>
        private static bool SectionToRegistry(RegistryRootEnum installHive, IniFile.Section section, out string reason)
        {
            reason = null;

            try
            {
                IRegistryKey key = Registry.CreateSubKey(installHive, section.Name);
                if (key != null)
                {
                    foreach (IniFile.SectionValue sectionValue in section.SectionValues.Values)
                        key.SetValue(sectionValue.Key, sectionValue.Text);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Restores registry.ini into the base key and, when shared settings exist, version
        /// registry.ini into the fixed version key.
        /// </summary>
        private bool RestoreRegistry(string path, out string reason)
        {
            reason = null;

            bool success = true;

            try
            {
                if (!RestoreOneRegistry(path, REGISTRY_FILENAME, BaseRegKey, out reason))
                    return false;

                // The version key is restored under the same condition BackupRegistry used, so
                // with no shared settings the version dump is not read.
                if (SharedSettings != null)
                    if (!RestoreOneRegistry(path, VERSION_REGISTRY_FILENAME, @"Software\Fendanex\Versions", out reason))
                        return false;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                success = false;
            }
            finally 
            {
                // We got values from the registry, including paths for the software, data, local data and common data folders.
                // This was done originally before recreating those folders; we need to update the paths in case the
                // source is not the same location it was originally (otherwise, we could get stuck messing with the
                // destination location because we haven't recreate it yet).
                
                Paths.ResetCache();
            }

            return success;
        }

        /// <summary>
        /// Replaces one registry key tree with the contents of an INI dump. An existing key keeps
        /// its own entry but loses all its values and subkey trees; a missing key is created only
        /// when the file has sections. Each section is then written back as a key under the same
        /// root. A section that fails marks the result, but the rest are still written; a file that
        /// does not load changes nothing.
        /// </summary>
        private static bool RestoreOneRegistry(string path, string filename, string registryKey, out string reason)
        {
            IniFile iniFile = new IniFile(Path.Combine(path, filename));
            bool success = iniFile.Load(out reason);

            RegistryRootEnum installHive = Registry.GetInstallHive(registryKey);

            // Clear registry

            if (success)
            {
                IRegistryKey key = Registry.OpenSubKey(installHive, registryKey, true);
                if (key == null)
                {
                    // An empty dump with no existing key creates nothing, which matches
                    // BackupOneRegistry writing an empty file for an absent key.
                    if (iniFile.Sections.Count != 0)
                    {
                        key = Registry.CreateSubKey(installHive, registryKey);
                        if (key == null)
                            success = false;
                        else
                            key.Close();
                    }
                }
                else
                {
                    // Values and subkeys are cleared instead of deleting the key, so the key
                    // itself keeps existing while its contents are replaced.
                    foreach (string valueName in key.GetValueNames())
                        key.DeleteValue(valueName);

                    foreach (string subkeyName in key.GetSubKeyNames())
                        key.DeleteSubKeyTree(subkeyName);

                    key.Close();
                }
            }

            // Recreate registry

            if (success)
            {
                foreach (IniFile.Section section in iniFile.Sections)
                {
                    if (!SectionToRegistry(installHive, section, out reason))
                        success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Copies the backup's folders back into the live install, mirroring BackupFileSystem. The
        /// skip list is built from the backup's software and data folders because they are now the
        /// source.
        /// </summary>
        private bool RestoreFileSystem(bool complete, string path, out string reason)
        {
            string packPath = Path.Combine(path, "software");
            string dataPath = Path.Combine(path, "data");

            List<DirectoryInfo> skipDirs = GetSkipDirs(complete, packPath, dataPath);

            if (!SyncFileSystem(packPath, SoftwarePath, skipDirs, out reason))
                return false;

            // These checks use the paths read from the backup's registry.ini, matching the checks
            // made when the backup was written.
            if (!PathsMatch(LocalDataPath, SoftwarePath))
                if (!SyncFileSystem(Path.Combine(path, "local data"), LocalDataPath, skipDirs, out reason))
                    return false;

            if (!PathsMatch(DataPath, LocalDataPath))
                if (!SyncFileSystem(dataPath, DataPath, skipDirs, out reason))
                    return false;

            string sharedDataPath;
            if (SharedSettings != null && Paths.GetCommonPath(DataPath, out sharedDataPath, out reason) && sharedDataPath != null)
                if (!SyncFileSystem(Path.Combine(path, "common data"), sharedDataPath, skipDirs, out reason))
                    return false;

            return true;
        }

        /// <summary>
        /// Creates an empty database when the restore folder holds table exports and the database
        /// does not exist yet. ConnectToDatabase can then create and verify its tables before they
        /// are imported. A native backup folder or a missing folder needs no database here.
        /// </summary>
        private bool PreRestoreDatabase(bool shared, string path, out string reason)
        {
            reason = null;

            Settings settings = shared ? SharedSettings : Settings;
            if (settings == null)
                return true;

            if (settings.Database.Length > 0)
            {
                // Check if the database exists

                Server server = new Server(settings.Driver, settings.Server, null, settings.User, settings.Password, false);
                Database database = new Database(server, settings.Database, settings.Owner, settings.UncBase, null);

                // If the database is there and database folder contains xml/ixf export files

                string restorePath = Path.Combine(path, (shared ? "shared " : string.Empty) + "database");
                if (Directory.Exists(restorePath) && PathContainsExportedTables(restorePath, server))
                {
                    // Create it if it doesn't exist

                    if (!database.Exists())
                    {
                        string text = CoreRS.CDB_UI_CREATING_DB;
                        InitProgress(text, 1);

                        bool createdTables = database.Create();
                        if (!createdTables)
                        {
                            reason = CoreRS.CREATE_DATABASE_FAILED("???");
                            return false;
                        }

                        IncrementProgress(text + RS.COLON_COMPLETE);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Restores one database from the "database" or "shared database" subfolder. A missing
        /// folder means the database did not exist at backup time, so it is dropped. An empty
        /// folder is left alone. A folder with table exports is imported table by table, and
        /// anything else is treated as a native backup and restored with Database.Restore.
        /// </summary>
        private bool RestoreDatabase(bool shared, bool complete, string path, out string reason)
        {
            reason = null;

            Settings settings = shared ? SharedSettings : Settings;
            if (settings == null)
                return true;

            if (settings.Database.Length > 0)
            {
                // Check if the database exists

                Server server = new Server(settings.Driver, settings.Server, null, settings.User, settings.Password, false);
                Database database = new Database(server, settings.Database, settings.Owner, settings.UncBase, null);

                string restorePath = Path.Combine(path, (shared ? "shared " : string.Empty) + "database");

                if (Directory.Exists(restorePath))
                {
                    // If the database folder is empty, don't restore it
                    // This means the database was created instead of backed up on the target 

                    if (Directory.GetFileSystemEntries(restorePath).Length == 0)
                        return true;

                    // If pointing to an exported database

                    if (PathContainsExportedTables(restorePath, server))
                    {
                        // Delete and recreate all tables
                        return ImportDataTables(shared, complete, restorePath, out reason);
                    }

                    // Otherwise restore a native database backup
                    else
                    {
                        string text = RS.RESTORE_DATABASE + " " + settings.Database;
                        InitProgress(text, 1);

                        if (!database.Restore(restorePath, null, out reason))
                            return false;

                        IncrementProgress(text + RS.COLON_COMPLETE);
                    }
                }
                else
                {
                    // Drop runs only when the settings name a database but the backup has no
                    // folder for it.
                    if (!database.Drop())
                    {
                        reason = RS.COULD_NOT_DROP_DATABASE;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs a restore in a fixed order: read paths and settings from the backup, show them,
        /// lock, open the zip and check its version, then restore the registry and the folders.
        /// After that it creates any missing databases, reconnects with table checks, and finally
        /// restores the database and the shared database. Each step runs only while all before it
        /// succeeded. The reconnect comes after database creation, so its table check runs against
        /// the databases that will be filled.
        /// </summary>
        private bool DoCompleteRestore(bool complete, string path, out string reason)
        {
            bool locked = false;

            // Initialize from the complete back up

            bool success = InitFromCompleteBackup(path, out reason);

            // Display information about the backup/restore operation

            if (success)
                DisplayParameters(GetParametersText(false, DateTime.MinValue, null));

            // Lock total if we want a complete backup

            if (success)
                success = locked = Lock(out reason);

            // Open zipfile; create backup zip file

            ZipArchive zip = null;
            if (success)
                success = GetZipFile(path, false, out zip, out reason);

            // Get version file

            if (success)
                success = CheckVersionFile(zip, out reason);

            // Restore registry

            if (success)
                success = RestoreRegistry(path, out reason);

            // Restore file system

            if (success)
                success = RestoreFileSystem(complete, path, out reason);

            // Restore database

            if (success)
                success = PreRestoreDatabase(false, path, out reason);

            // Both creations run before ConnectToDatabase, so its table checks see any database
            // created here.
            if (success)
                success = PreRestoreDatabase(true, path, out reason);

            // Connect to database

            if (success)
                success = ConnectToDatabase(true, out reason);

            // Restore database

            if (success)
                success = RestoreDatabase(false, complete, path, out reason);

            // Restore database

            if (success)
                success = RestoreDatabase(true, complete, path, out reason);

            // Unlock

            if (locked)
                Unlock();

            InitProgress("", 0);

            return success;
        }

        /// <summary>
        /// Chooses the tables a partial backup or restore includes. The checks run in order, and
        /// the first interface a table implements decides. Only IGraphics and ISketchTextures
        /// return false, and a table matching none of them is still included by the final return. A
        /// table implementing both IConfig and IGraphics is therefore included.
        /// </summary>
        private static bool IncludeTableInPartialBackup(ITable table)
        {            
            // Core/Data

            if (table is IConfig) return true;
            if (table is IIniFile) return true;
            if (table is IInstalledProfile) return true;
            if (table is IProfileVersions) return true;
            if (table is ISharedInstanceData) return true;
            if (table is ISharedLocks) return true;
            if (table is ISharedProfile) return true;
            if (table is IGlobalData) return true;
            if (table is IInstanceData) return true;
            if (table is IInventory) return true;
            if (table is ILists) return true;
            if (table is ILocks) return true;
            if (table is IPhase) return true;
            if (table is IProfile) return true;
            if (table is IProgramUpdate) return true;
            if (table is IReportDefinition) return true;
            if (table is IReportTemplateDoc) return true;
            if (table is IReportTemplate) return true;
            if (table is IRole) return true;
            if (table is ISmartObject) return true;
            if (table is ISmartObjectFile) return true;
            if (table is IUser) return true;
            if (table is IUserData) return true;
            if (table is IUserRoles) return true;
            if (table is IXpertAlias) return true;
            if (table is ISecurityMaster) return true;

            // Ixrerio/Data

            if (table is IArchivedEstimate) return true;
            if (table is IArchivedPriceList) return true;
            if (table is ICompany) return true;
            if (table is ICompanyHeader) return true;
            if (table is IContact) return true;
            if (table is IEstimate) return true;
            if (table is IGraphics) return false;
            if (table is IGroupCode) return true;
            if (table is IInventoryItem) return true;
            if (table is IMacro) return true;
            if (table is IManufacturer) return true;
            if (table is IMessage) return true;
            if (table is IMessageTemplate) return true;
            if (table is IModelOpeningStatement) return true;
            if (table is INarrativeSection) return true;
            if (table is INetAddressGroup) return true;
            if (table is IPCA) return true;
            if (table is IPolicyForm) return true;
            if (table is IPriceList) return true;
            if (table is IPriceListFilter) return true;
            if (table is IProcess) return true;
            if (table is IProcessActivity) return true;
            if (table is IProfileData) return true;
            if (table is IProfileLists) return true;
            if (table is IRegion) return true;
            if (table is IReminder) return true;
            if (table is ISketchTemplate) return true;
            if (table is ISketchTextures) return false;
            if (table is ISysSettings) return true;
            if (table is IUserProfileData) return true;

            return true;
        }

        /// <summary>
        /// Shared tables are handled on their own; non-shared runs take the core tables and then
        /// the Ixrerio tables. Import uses the same list, so both ends read the same set.
        /// </summary>
        private bool GetBackupTables(bool shared, bool complete, out List<ITable> tables, out string reason)
        {
            reason = null;
            
            // With no connection there is nothing to list, so export and import then do no work
            // yet succeed.
            if (Xm8Tables == null)
            {
                tables = new List<ITable>();
                return true;
            }

            List<ITable> allTables = new List<ITable>();
            
            if (shared)
            {
                allTables.AddRange(Xm8Tables.Core.Shared.GetAllTables());
            }
            else
            {
                allTables.AddRange(Xm8Tables.Core.GetAllTables());
                allTables.AddRange(Xm8Tables.GetAllTables());
            }

            // A complete run takes every table; a partial run keeps only those
            // IncludeTableInPartialBackup accepts.
            if (complete)
            {
                tables = allTables;
                return true;
            }

            List<ITable> subsetTables = new List<ITable>();
            foreach (ITable table in allTables)
            {
                if (IncludeTableInPartialBackup(table))
                    subsetTables.Add(table);
            }

            tables = subsetTables;

            return true;
        }

        /// <summary>
        /// Exports each table chosen by GetBackupTables into exportPath and adds the file names
        /// written to files. If one table fails, only the files it wrote are deleted; files from
        /// tables already exported remain, and the method stops.
        /// </summary>
        private bool ExportDataTables(bool shared, bool complete, string exportPath, List<string> files, out string reason)
        {
            List<ITable> tables;
            if (!GetBackupTables(shared, complete, out tables, out reason))
                return false;

            string text = RS.EXPORTING_TABLES;
            InitProgress(text, tables.Count);

            foreach (ITable table in tables)
            {
                IncrementProgress(text + ": " + table.GetName(NameStyleEnum.Database));

                List<string> tableFiles = new List<string>();
                // Tables are exported in the ExportStyleEnum.XmlBlobsInFiles style; tableFiles
                // collects every file the table wrote, so a failure can remove them.
                if (!table.Export(exportPath, false, ExportStyleEnum.XmlBlobsInFiles, true, false, ref tableFiles, out reason))
                {
                    foreach (string file in tableFiles)
                        File.Delete(file);

                    return false;
                }

                files.AddRange(tableFiles.ToArray());
            }

            IncrementProgress(text + RS.COLON_COMPLETE);
            return true;
        }

        /// <summary>
        /// Writes a version document into version.xml in the zip, creating the entry if it is
        /// absent. The document holds the running version and the current time. CheckVersionFile
        /// later requires this version to equal the running one.
        /// </summary>
        private bool BackupVersionInfo(ZipArchive zip, out string reason)
        {
            reason = "";

            InitProgress(RS.BACKUP_VERSION_INFO, 1);

            // Create version doc

            BackupVersionDoc versionDoc = new BackupVersionDoc();
            versionDoc.Version = VersionData.CurrentVersionActualValue;
            versionDoc.Timestamp = new XWDateTime(true);

            byte[] record;
            versionDoc.Save(out record, false);

            // Create entry
            
            try
            {
                AbstractFile zipFile = zip.GetFile(VERSION_FILENAME);
                if (!zipFile.Exists)
                    zipFile.Create();

                using (Stream stream = zipFile.OpenWrite(true))
                {
                    stream.Write(record, 0, record.Length);
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            IncrementProgress(RS.BACKUP_VERSION_INFOCOLON_COMPLETE);

            return true;
        }

        /// <summary>
        /// Wraps DoCompleteBackup. reason is replaced by the success text, or by the failure text
        /// carrying the step's reason, and an exception becomes its message and stack trace. The
        /// report goes to backup.log in every case.
        /// </summary>
        private bool DoBackup(bool complete, string path, out string reason)
        {
            bool success;
            
            try
            {
                success = DoCompleteBackup(complete, path, out reason);
                reason = success ? RS.BACKUP_SUCCESSFUL : RS.BACKUP_FAILEDCOLON01("\r\n", reason);
            }
            catch (Exception ex)
            {
                reason = ex.Message + "\r\n" + ex.StackTrace;
                success = false;
            }

            WriteToLogFile(DateTime.Now, reason);

            return success;
        }

        /// <summary>
        /// Reads version.xml from the zip and fails unless its version string equals the running
        /// version exactly, so a backup made by any other version is refused.
        /// </summary>
        private bool CheckVersionFile(ZipArchive zip, out string reason)
        {
            InitProgress(RS.CHECKING_BACKUP_VERSION, 1);

            BackupVersionDoc versionDoc;
            if (!GetVersionDoc(zip, out versionDoc, out reason))
                return false;

            string currentVersion = Core.Data.VersionData.CurrentVersionActualValue;
            if (versionDoc.Version != currentVersion)
            {
                reason = RS.BACKUP_VERSION_0_DOES_NOT_MATCH_APPLICATION_VERSION_1(versionDoc.Version, currentVersion);
                return false;
            }

            IncrementProgress(RS.CHECKING_BACKUP_VERSIONCOLON_COMPLETE);

            return true;
        }

        /// <summary>
        /// Imports each table from the files in path, using the list GetBackupTables builds, the
        /// same list export used. The first failing table stops the import with its reason; tables
        /// already imported stay imported.
        /// </summary>
        private bool ImportDataTables(bool shared, bool complete, string path, out string reason)
        {
            PreWriteResultEnum[] conversions = null;

            List<ITable> tables;
            if (!GetBackupTables(shared, complete, out tables, out reason))
                return false;

            string text = RS.RESTORING_TABLES;
            InitProgress(text, tables.Count);

            foreach (ITable table in tables)
            {
                IncrementProgress(text + ": " + table.GetName(NameStyleEnum.Database));

                if (!table.Import(new RealDirectory(path), new ImportOptions(true, false, true), null, out conversions, null, out reason))
                    return false;
            }

            IncrementProgress(text + RS.COLON_COMPLETE);
            return true;
        }

        /// <summary>
        /// Wraps DoCompleteRestore the same way DoBackup does. The reason becomes the failure text
        /// with the step's reason, or the success text; exceptions become message and stack trace;
        /// and the report is logged either way.
        /// </summary>
        private bool DoRestore(bool complete, string path, out string reason)
        {
            bool success;
            
            try
            {
                success = DoCompleteRestore(complete, path, out reason);
                if (!success)
                    reason = RS.RESTORE_FAILED + ":\r\n" + reason;
                else
                    reason = RS.RESTORE_SUCCESSFUL;
            }
            catch (Exception ex)
            {
                reason = ex.Message + "\r\n" + ex.StackTrace;
                success = false;
            }

            WriteToLogFile(DateTime.Now, reason);

            return success;
        }

        /// <summary>
        /// Overrides the parsed parameters with the caller's choices, then runs as DoOK(auto).
        /// </summary>
        public bool DoOK(bool backup, bool complete, string path, bool auto)
        {
            Params.Backup = backup;
            Params.Complete = complete;
            Params.BackupPath = path;

            return DoOK(auto);
        }

        /// <summary>
        /// Runs the chosen operation. StartTime is set first, so the report's elapsed time covers
        /// the whole run. An automatic run prepares the backup folder beforehand. The final report,
        /// with parameters, end time and result, is sent to the display callback, and the
        /// operation's success is returned.
        /// </summary>
        public bool DoOK(bool auto)
        {
            Params.StartTime = DateTime.Now;
            Params.Auto = auto;

            if (Params.Auto)
                PrepareBackupPath();

            string reason;
            bool success;
            if (Params.Backup)
                success = DoBackup(Params.Complete, Params.BackupPath, out reason);
            else
                success = DoRestore(Params.Complete, Params.BackupPath, out reason);

            DisplayParameters(GetParametersText(true, DateTime.Now, reason));
            return success;
        }
       
    }
}
