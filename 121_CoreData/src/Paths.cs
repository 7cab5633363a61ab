/*
 * Resolves and caches the folders the application reads and writes. The roots are a data path, a
 * local data path and a software path, taken from the registry or the command line, and every
 * other folder is derived from them. Each derived property builds its path once from its parent
 * property, creates the folder through CreateIfNotExistsAndAllowed and keeps the result in a
 * static field, so one request can fill a whole chain (data path, then core, then core\data, then
 * ItemHierarchy). GetDataPath checks the configured data path for an ft.ini file. On workstations
 * it can switch to another data path named by a redirection file or returned by a registered
 * callback. ResetCache empties the caches and runs whenever the registry base changes.
 */
using Core.Sys;
using Core.Data.Res;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Core.Data {

    /// <summary>
    /// Every member is static and shared by the whole process. Most properties follow one pattern:
    /// return the cached field if it is non-null, otherwise compute the path, maybe create the
    /// folder, and store it.
    /// </summary>
    public class Paths {

        /// <summary>
        /// Callback contract: it receives a data path that failed validation and returns true
        /// together with a replacement path in redirectedDataPath.
        /// </summary>
        public delegate bool GetRedirectedDataPathHandler([NotNull] string dataPath, [NotNull] out string redirectedDataPath);

        /// <summary>
        /// Optional hook that GetDataPath consults only after the configured data path fails
        /// validation and any redirection file has not supplied a valid, different path.
        /// </summary>
        [CanBeNull]
        public static GetRedirectedDataPathHandler GetRedirectedDataPathFunction {
            get; set;
        }

        /// <summary>
        /// Folder names joined beneath the data, local data and software roots, or beneath a
        /// profile path. For example, DataXM8DataPath is the data path, then Xm8SubDir, then
        /// DataSubDir.
        /// </summary>
        private const string CoreSubDir = "core";
        private const string Xm8SubDir = "ixrerio";
        private const string XCentralSubDir = "xcentral";

        private const string ProfilesSubDir = "profiles";
        private const string PLIndexSubDir = "PLSearchIndex";
        private const string HelpSubDir = "help";
        private const string DataSubDir = "data";
        private const string AutoSubDir = "auto";

        private const string FeedbackSubDir = "feedback";

        private const string InboxSubDir = "Inbox";
        private const string OutboxSubDir = "Outbox";

        private const string XMLDataSubDir = "Xml_Data";

        private const string ItemHierarchySubDir = "ItemHierarchy";

        private const string MessageInboxSubDir = "M_INBOX";
        private const string MessageOutboxSubDir = "M_OUTBOX";

        private const string UpdateSubDir = "UPDATE";

        private const string ValuationBackupsSubDir = "Valuation_Backups";

        private const string AutoSaveSubDir = "Autosave";

        private const string TemplatesSubDir = "Templates";

        private const string BackupSubDir = "Backup";

        private const string TempSubDir = "Temp";

        private const string EstimateSubDir = "Estimate";
        private const string PriceListSubDir = "Prclist";
        private const string SystemSubDir = "System";
        private const string XpertSubDir = "Xpert";

        private const string SmartObjectsSubDir = "SmartObjects";
        private const string CustomDocumentsSubDir = "Custom Documents";
        private const string AttachedDocumentsSubDir = "Attached Documents";
        private const string PricelistFilterSubDir = "Price list filter";

        /// <summary>
        /// Suffixes appended to ProductDirName to name the office templates and final reports
        /// folders, for example "Jalterel28" + OFFICE_TEMPLATES_DIR_ENDING.
        /// </summary>
        private const string OFFICE_TEMPLATES_DIR_ENDING = " Office Templates";
        private const string OFFICE_FINAL_REPORTS_DIR_ENDING = " Office Final Reports";

        /// <summary>
        /// paths.xml lives in &lt;data path&gt;\core and holds a PATH_NAME_COMMON_DATA entry. The
        /// redirection file lives directly in a data path, and its first line names another data
        /// path.
        /// </summary>
        private const string PATHS_XML_FILENAME = "paths.xml";
        private const string PATH_NAME_COMMON_DATA = "Common Data";
        private const string REDIRECTION_FILENAME = "redirection.txt";

        // Implementation
        private static string _dataPathOverride;
        /// <summary>
        /// Cache fields. Null means "not computed yet", so a getter that ends with null will try
        /// again on its next call. ResetCache sets all of them back to null except
        /// _executingAssemblyPath.
        /// </summary>
        private static string _dataPath;
        private static string _localDataPath;
        private static string _localDataXCentralPath;
        private static string _localDataCorePath;
        private static string _localDataXm8Path;
        private static string _dataXm8SmartObjectsPath;
        private static string _valuationBackupsPath;
        private static string _dataCorePath;
        private static string _dataCoreDataPath;

        private static string _itemHierarchyPath;

        private static string _dataXm8Path;
        private static string _dataXm8DataPath;
        private static string _dataXm8PLIndexPath;
        private static string _dataXm8ProfilesPath;
        private static string _dataXm8HelpPath;

        private static string _dataXCentralPath;
        private static string _dataXCentralDataPath;
        private static string _messageInboxPath;
        private static string _messageOutboxPath;
        private static string _updatePath;
        private static string _softwarePath;
        private static string _softwareCorePath;
        private static string _softwareXm8Path;
        private static string _localDataXm8XmlDataPath;
        private static string _softwareXm8TemplatesPath;
        private static string _officeTemplatesPath;
        private static string _officeFinalReportsPath;
        private static string _inboxPath;
        private static string _outboxPath;

        private static string _feedbackPath;

        private static string _backupPath;

        private static string _commonDataPath;
        private static string _commonDataBackupPath;
        private static string _commonSoftwarePath;

        private static string _executingAssemblyPath;

        /// <summary>
        /// Process-wide switch read by CreateIfNotExistsAndAllowed. GetDataPath clears it while the
        /// redirection callback runs, so no folder is created under a data path that may be about
        /// to change.
        /// </summary>
        private static bool AllowFolderCreation = true;

        /// <summary>
        /// Runs before the first use of any member of Paths. A change of the registry base
        /// therefore clears every cached location, because paths derived from the old base would
        /// point at the wrong install.
        /// </summary>
        static Paths() {
            Sys.Registry.GlobalBaseRegistyChanged += ResetCacheEvent;
        }


        public static void ResetCacheEvent(object obj, EventArgs args) {
            ResetCache();
        }

        /// <summary>
        /// Empties a folder but keeps the folder itself. Files are deleted first and each failure
        /// is silently skipped. Then each subfolder is deleted recursively, and a failure is
        /// written to the log instead of being thrown.
        /// </summary>
        public static void CleanupPath([NotNull] string path) {
            foreach (string file in SysFile.EnumerateFiles(path)) {
                try {
                    if (file != null) {
                        System.IO.File.Delete(file);
                    }
                } catch {
                    // ignoring, We expect that some temp files couldn't be deleted.
                }
            }
            // Subfolders are handled after the files. A subfolder that still holds a locked file
            // fails as a whole and shows up in the log.
            foreach (string dir in SysFile.EnumerateDirectories(path)) {
                if (dir != null) {
                    try {
                        System.IO.Directory.Delete(dir, true);
                    } catch {
                        Log.WriteLog("Failed to delete temporary directory {0}", dir);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the common data location from &lt;dataPath&gt;\core\paths.xml. On any failure it
        /// returns false, leaves commonDataPath null and puts a message in reason: the file is
        /// missing, it cannot be loaded, or it has no entry named PATH_NAME_COMMON_DATA.
        /// </summary>
        public static bool GetCommonPath([NotNull] string dataPath, out string commonDataPath, out string reason) {

            commonDataPath = null;

            // Find the file
            string pathsXMLFile = Path.Combine(Path.Combine(dataPath, CoreSubDir), PATHS_XML_FILENAME);
            if (!File.Exists(pathsXMLFile)) {
                reason = RS.CORE_TBL_FILE_NOT_EXIST(pathsXMLFile);
                return false;
            }

            // Load file
            PathsDoc pathsDoc = new PathsDoc();
            if (!pathsDoc.Load(pathsXMLFile, false)) {
                reason = pathsDoc.LastErrorMsg;
                return false;
            }

            // Get Common Data
            PathDoc pathDoc;
            if (!pathsDoc.Get(PATH_NAME_COMMON_DATA, out pathDoc)) {
                reason = RS.COULD_NOT_FIND_X_IN_Y(PATH_NAME_COMMON_DATA, pathsXMLFile);
                return false;
            }

            // Get dir
            string dir = pathDoc.Path;
            // Relative entries are resolved against dataPath and then normalised. For example,
            // dataPath C:\D with entry ..\Common gives C:\D\..\Common, which Path.GetFullPath
            // turns into C:\Common.
            if (!Path.IsPathRooted(dir)) {
                dir = Path.Combine(dataPath, dir);
            }

            reason = null;
            commonDataPath = Path.GetFullPath(dir);
            return true;
        }

        /// <summary>
        /// Writes the common data location into &lt;dataPath&gt;\core\paths.xml, adding the entry
        /// if it is absent. It returns false if an existing file cannot be loaded, and otherwise
        /// returns the result of Save.
        /// </summary>
        public static bool SetCommonPath([NotNull] string dataPath, [NotNull] string commonDataPath) {

            PathsDoc pathsDoc = new PathsDoc();

            // Load file
            string pathsXMLFile = Path.Combine(Path.Combine(dataPath, CoreSubDir), PATHS_XML_FILENAME);
            // A missing paths.xml is not an error. The document starts empty and Save creates the
            // file.
            if (File.Exists(pathsXMLFile)) {
                if (!pathsDoc.Load(pathsXMLFile, false)) {
                    return false;
                }
            }

            // Get Common Data
            PathDoc pathDoc;
            // Only the "Common Data" entry is added or changed. Any other entries loaded from the
            // file are saved back as they were.
            if (!pathsDoc.Get(PATH_NAME_COMMON_DATA, out pathDoc)) {
                pathDoc = new PathDoc();
                pathDoc.Name = PATH_NAME_COMMON_DATA;
                pathsDoc.Add(pathDoc);
            }

            // Get canonical dir
            pathDoc.Path = GetRelativePath(dataPath, commonDataPath);

            // The path was stored relative to dataPath through GetRelativePath, so GetCommonPath
            // can resolve it again. For example, dataPath C:\D with common path C:\Common stores
            // ..\Common, which reads back as C:\Common.
            return pathsDoc.Save(pathsXMLFile, false);
        }

        /// <summary>
        /// Builds a backslash-separated path from fullBase to fullTarget by comparing their folder
        /// names. The comparison uses the current culture and ignores case. If the two paths are on
        /// different roots, fullTarget is returned unchanged, for example D:\X against base C:\A.
        /// </summary>
        [NotNull]
        public static string GetRelativePath([NotNull] string fullBase, [NotNull] string fullTarget) {

            DirectoryInfo dirBase = new DirectoryInfo(fullBase);
            DirectoryInfo dirTarget = new DirectoryInfo(fullTarget);

            if (String.Compare(dirBase.Root.FullName, dirTarget.Root.FullName, StringComparison.CurrentCultureIgnoreCase) != 0) {
                return fullTarget;
            }

            List<string> listBase = new List<string>();
            // Walks up through Parent until the root and records each folder name, then reverses
            // the list. C:\A\B gives [A, B]. The root itself adds nothing, so a root base gives an
            // empty list.
            while (dirBase.Parent != null) {
                listBase.Add(dirBase.Name);
                dirBase = dirBase.Parent;
            }
            listBase.Reverse();

            List<string> listTarget = new List<string>();
            while (dirTarget.Parent != null) {
                listTarget.Add(dirTarget.Name);
                dirTarget = dirTarget.Parent;
            }
            listTarget.Reverse();

            int i = 0;
            // Counts leading names the two lists share into i, comparing at most listBase.Count -
            // 1 names. Base C:\A\B\D with target C:\A\X gives [A, B, D] against [A, X]: A matches,
            // B does not, so i = 1.
            for (int j = 0; j < listBase.Count - 1; j++) {
                if (j >= listTarget.Count || String.Compare(listBase[j], listTarget[j], StringComparison.CurrentCultureIgnoreCase) != 0) {
                    break;
                }
                i++;
            }

            StringBuilder sb = new StringBuilder();
            // Emits one ".." for each base name from index i onward. In the example above, the
            // first ".." plus one loop pass (j = 1) gives "..\..". The "." branch is taken only
            // when listBase is empty, that is, when the base is a root.
            if (listBase.Count > i) {
                sb.Append("..");
                for (int j = listBase.Count - 2; j >= i; j--) {
                    sb.Append("\\..");
                }
            } else {
                sb.Append(".");
            }
            // Appends the target names that follow the shared prefix. The example ends as
            // "..\..\X". Base C:\A\B with target C:\A\C gives "..\C", and a root base C:\ with
            // target C:\A\C gives ".\A\C".
            for (int j = i; j < listTarget.Count; j++) {
                sb.Append("\\" + listTarget[j]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// This method will return true if all the following are true:
        ///     * the path was not left blank
        ///     * the path starts with a drive letter and colon followed by a slash
        ///     * the path is not the root dir
        /// </summary>
        /// <param name="path"></param>
        /// <param name="reason"></param>
        /// <returns></returns>
        public static bool SimpleNetworkPathValidation([NotNull] string path, out string reason) {
            // Checks only the form of the path. Empty text gives the blank reason. "C:" or
            // "\\server\share" gives the drive-letter reason, because it needs a letter, a colon
            // and a backslash. "C:\" passes that test but has no Parent, so it gives the root
            // reason. "C:\Data" returns true without touching the disk.
            reason = null;
            if (path.Length == 0) {
                reason = RS.NETWORK_DATA_PATH_MUST_NOT_BE_LEFT_BLANK;
                return false;
            }
            if (path.Length < 3 || !char.IsLetter(path[0]) || path[1] != ':' || path[2] != '\\') {
                reason = RS.NETWORK_DATA_PATH_IS_EXPECTED_TO_BEGIN_WITH_A_DRIVE_LETTER;
                return false;
            }
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Parent == null) {
                reason = RS.NETWORK_DATA_PATH_MAY_NOT_BE_A_ROOT_DIRECTORY;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Compares two paths using the current culture and ignoring case, after removing trailing
        /// directory separators. "C:\Data\" and "c:\data" therefore compare as 0. No other
        /// normalisation is done, so "C:\A\..\B" and "C:\B" differ.
        /// </summary>
        public static int PathComparision([NotNull] string path1, [NotNull] string path2) {
            return String.Compare(path1.TrimEnd(new char[] { Path.DirectorySeparatorChar }), path2.TrimEnd(new char[] { Path.DirectorySeparatorChar }), StringComparison.CurrentCultureIgnoreCase);
        }


        /// <summary>
        /// The data path given on the command line, or string.Empty if there is none. Null in the
        /// field means the command line has not been read yet. Only the first value of the DataPath
        /// parameter is used.
        /// </summary>
        public static string DataPathOverride {
            get {
                // The empty string is stored before the lookup, so a missing parameter is cached
                // as "none" and the command line is not parsed again until ResetCache. ResetCache
                // also discards any value assigned through the setter.
                if (_dataPathOverride == null) {
                    _dataPathOverride = string.Empty;
                    List<string> paths;
                    if (XwCommandLine.Parameters.TryGetValue(ParameterID.DataPath, out paths) && paths != null && paths.Count > 0) {
                        _dataPathOverride = paths[0];
                    }
                }
                return _dataPathOverride;
            }
            // The mobile start-up sets it (001's form), before anything reads it.
            set {
                _dataPathOverride = value;
            }
        }

        /// <summary>
        /// The data path as a non-null value. It wraps GetDataPath, including its validation and
        /// redirection, and throws InvalidOperationException when neither the registry nor the
        /// command line gives a data path.
        /// </summary>
        [NotNull]
        public static string DataPath {
            get {
                string dataPath = GetDataPath();
                if (dataPath == null) {
                    throw new InvalidOperationException("Registry value not found: Location");
                }

                return dataPath;
            }
            // Assigning replaces only the cached data path and skips validation and redirection.
            // Derived paths that are already cached keep pointing at the old data path until
            // ResetCache runs.
            set {
                _dataPath = value;
            }
        }

        /// <summary>
        /// Non-caching version of GetDataPath()
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        public static string GetDataPathNotCached() {
            // For SolveLio the local data path also serves as the data path.
            if (BuildType.Product == BuildProductEnum.SolveLio) {
                return GetLocalDataPathNotCached();
            } else {
                return GetDataPathFromRegistryOrCommandLine();
            }
        }

        /// <summary>
        /// Resolution order: cached value, then the raw configured path, then ft.ini validation. If
        /// that fails, a DataPath command-line parameter forces the raw path, and otherwise the
        /// redirection file and the callback are tried. Whatever path is chosen is cached, even an
        /// unvalidated one. Only a missing configuration leaves the cache null.
        /// </summary>
        [CanBeNull]
        public static string GetDataPath() {

            string dataPath = _dataPath;

            if (dataPath != null) {
                return dataPath;
            }

            dataPath = GetDataPathNotCached();

            if (dataPath == null) {
                _dataPath = null;
                return null;
            }

            string reason;

            // Validation runs with writeToRegistry false, because the path already came from the
            // registry or the command line.
            if (ValidateDataPath(dataPath, false, out reason)) {
                _dataPath = dataPath;
                return dataPath;
            }

            // A data path given on the command line is accepted even though validation failed, and
            // redirection is skipped.
            if (XwCommandLine.Contains(ParameterID.DataPath)) {
                _dataPath = dataPath;
                return dataPath;
            }

            string origPath = dataPath;

            // Redirection is tried only on workstations of products other than SolveLio, and only
            // after the configured path has failed validation. The redirection file is tried
            // first, then the callback.
            if (BuildType.Product != BuildProductEnum.SolveLio && ApplicationData.IsWorkStation) {

                // Search for redirection file
                FileInfo file = new FileInfo(Path.Combine(dataPath, REDIRECTION_FILENAME));
                // Only the first line of the redirection file counts. A read error is swallowed
                // and treated like an empty file, so resolution moves on to the callback.
                if (file.Exists) {
                    string[] lines = new string[0];
                    try {
                        lines = System.IO.File.ReadAllLines(file.FullName);
                    } catch { }
                    if (lines.Length != 0) {
                        string nextDataPath = lines[0];
                        // A redirection target must pass validation, and passing stores it in the
                        // registry "Location" value. It must also differ from the current path
                        // under PathComparision, so a file that points back at its own folder is
                        // ignored.
                        if (nextDataPath != null && ValidateDataPath(nextDataPath, true, out reason) && PathComparision(dataPath, nextDataPath) != 0) {
                            _dataPath = nextDataPath;
                            return nextDataPath;
                        }
                    }
                }

                // Folder creation is switched off before the callback runs. It is switched back on
                // only when the callback's path passes validation and differs from the current
                // one.
                if (GetRedirectedDataPathFunction != null) {
                    AllowFolderCreation = false;
                    string nextDataPath;
                    if (GetRedirectedDataPathFunction(dataPath, out nextDataPath)) {
                        if (ValidateDataPath(nextDataPath, true, out reason) && PathComparision(dataPath, nextDataPath) != 0) {
                            AllowFolderCreation = true;
                            dataPath = nextDataPath;
                            try {
                                // Writes a redirection file into the original location, creating
                                // that folder if needed. A later start then finds the redirection
                                // without calling the callback. Any failure here is swallowed.
                                if (!Directory.Exists(origPath)) {
                                    Directory.CreateDirectory(origPath);
                                }
                                File.WriteAllText(Path.Combine(origPath, REDIRECTION_FILENAME), dataPath);
                            } catch (Exception) { }
                        }
                    }
                }
            }

            // Reached when redirection was not tried or did not succeed. The data path that failed
            // validation is still cached and returned.
            _dataPath = dataPath;

            return dataPath;
        }

        /// <summary>
        /// Ordinal, case-insensitive prefix test; a null or empty argument never matches.
        /// </summary>
        public static bool NonCaseStartsWith(string fullText, string beginningText) {
            return !String.IsNullOrEmpty(fullText)
                && !String.IsNullOrEmpty(beginningText)
                && fullText.StartsWith(beginningText, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A data path is valid only when the folder exists and directly contains ft.ini.
        /// Exceptions, for example from a malformed path, are caught, and the method returns false
        /// with the CANNOT_NAVIGATE_TO_DATA_PATH reason.
        /// </summary>
        public static bool ValidateDataPath([NotNull] string dataPath, bool writeToRegistry, out string reason) {

            try {
                DirectoryInfo dataPathDir = new DirectoryInfo(dataPath);
                FileInfo ftIni = new FileInfo(Path.Combine(dataPathDir.FullName, "ft.ini"));
                if (dataPathDir.Exists && ftIni.Exists) {

                    // On success it can record the path as the registry "Location" value. Failure
                    // to write is ignored and does not affect the result.
                    if (writeToRegistry) {
                        try {
                            Sys.Registry.SetRegistryValue("", "Location", dataPath);
                        } catch (Exception) { }
                    }
                    reason = null;
                    return true;
                }
            } catch (Exception) { }

            reason = RS.CANNOT_NAVIGATE_TO_DATA_PATH(dataPath);
            return false;
        }

        /// <summary>
        /// The command-line override wins over the registry "Location" value. Either value is
        /// passed through SysString.EndStringWithPathSeparator before it is returned. It returns
        /// null when neither source has a value.
        /// </summary>
        [CanBeNull]
        internal static string GetDataPathFromRegistryOrCommandLine() {

            string dataPathOverride = DataPathOverride;
            if (dataPathOverride.Length > 0) {
                return SysString.EndStringWithPathSeparator(dataPathOverride);
            }

            string dataPath = Sys.Registry.GetRegistryValue(null, "Location");
            if (dataPath != null) {
                return SysString.EndStringWithPathSeparator(dataPath);
            }

            return null;
        }

        /// <summary>
        /// Gets the common data path configured for the current data path, creating it if needed.
        /// </summary>
        public static bool GetCommonDataPath([CanBeNull] out string commonDataPath, out string reason) {
            // The first call reads paths.xml through GetCommonPath, using DataPath, which throws
            // if no data path is configured. The result is cached only on success, so a failure is
            // retried on the next call. On a cache hit, reason is set to null.
            commonDataPath = _commonDataPath;
            if (commonDataPath == null) {
                if (!GetCommonPath(DataPath, out commonDataPath, out reason) || commonDataPath == null) {
                    return false;
                }
                // The folder is created only if CreateIfNotExistsAndAllowed permits it. The cached
                // path can therefore name a folder that does not exist.
                CreateIfNotExistsAndAllowed(commonDataPath, true);
                _commonDataPath = commonDataPath;
            } else {
                reason = null;
            }
            return true;
        }

        /// <summary>
        /// Built on GetCommonDataPath, so a failure there, with its reason, is passed straight
        /// through. On success the Backup subfolder is added and both paths are cached.
        /// </summary>
        public static bool GetCommonDataBackupPath([CanBeNull] out string commonDataBackupPath, out string reason) {
            commonDataBackupPath = _commonDataBackupPath;
            if (commonDataBackupPath == null) {
                string commonDataPath;
                if (!GetCommonDataPath(out commonDataPath, out reason) || commonDataPath == null) {
                    return false;
                }
                commonDataBackupPath = Path.Combine(commonDataPath, BackupSubDir);
                CreateIfNotExistsAndAllowed(commonDataBackupPath, true);
                _commonDataBackupPath = commonDataBackupPath;
            } else {
                reason = null;
            }
            return true;
        }

        /// <summary>
        /// Returns the LocalData path as configured in the registry.
        /// </summary>
        [CanBeNull]
        public static string GetLocalDataPathNotCached() {
            // Any number of trailing backslashes are trimmed and exactly one is added back, so
            // "C:\L\\" and "C:\L" both become "C:\L\".
            string localDataPath = Sys.Registry.GetRegistryValue(null, "LocalData");
            if (localDataPath != null) {
                return localDataPath.TrimEnd(new char[] { '\\' }) + "\\";
            }
            return null;
        }

        [CanBeNull]
        public static string GetLocalDataPath() {
            // A missing registry value leaves the field null, so the registry is read again on
            // every call until a value appears or the setter supplies one.
            string localDataPath = _localDataPath;
            if (localDataPath == null) {
                localDataPath = GetLocalDataPathNotCached();
                _localDataPath = localDataPath;
            }
            return localDataPath;
        }

        /// <summary>
        /// Returns the current local data path (including producer code).
        /// </summary>
        [NotNull]
        public static string LocalDataPath {
            get {
                string localDataPath = GetLocalDataPath();
                if (localDataPath == null) {
                    throw new InvalidOperationException("Registry value not found: LocalData");
                }

                return localDataPath;
            }
            // The assigned value bypasses the registry and is returned as it is, with no trailing
            // backslash added. Derived local data paths that are already cached are not cleared.
            set {
                _localDataPath = value;
            }

        }

        /// <summary>
        /// Returns the local data path ( Example: C:\Fendanex_Data_Local\core ) *sub folder created if not exists*
        /// </summary>
        [NotNull]
        public static string LocalDataCorePath {
            // Built from LocalDataPath, which throws InvalidOperationException when the LocalData
            // registry value is missing.
            get {
                string localDataCorePath = _localDataCorePath;
                if (localDataCorePath == null) {
                    localDataCorePath = Path.Combine(LocalDataPath, CoreSubDir);
                    CreateIfNotExistsAndAllowed(localDataCorePath, true);
                    _localDataCorePath = localDataCorePath;
                }
                return localDataCorePath;
            }
        }


        /// <summary>
        /// The *PathName properties compute the path on every call, without caching it or creating
        /// the folder. The matching cached properties reuse them.
        /// </summary>
        [NotNull]
        public static string LocalDataXm8PathName {
            get {
                return Path.Combine(LocalDataPath, Xm8SubDir);
            }
        }

        [NotNull]
        public static string DataXm8PathName {
            get {
                return Path.Combine(DataPath, Xm8SubDir);
            }
        }

        [NotNull]
        public static string DataXm8SmartObjectsPathName {
            get {
                return Path.Combine(DataXm8PathName, SmartObjectsSubDir);
            }
        }

        /// <summary>
        /// Returns the local data path ( Example: C:\Fendanex_Data_Local\ixrerio ) *sub folder created if not exists*
        /// </summary>
        [NotNull]
        public static string LocalDataXm8Path {
            get {
                string localDataXm8Path = _localDataXm8Path;
                if (localDataXm8Path == null) {
                    localDataXm8Path = LocalDataXm8PathName;
                    CreateIfNotExistsAndAllowed(localDataXm8Path, true);
                    _localDataXm8Path = localDataXm8Path;
                }
                return localDataXm8Path;
            }
        }

        /// <summary>
        /// Returns the data smart object path ( Example: &lt;data path&gt;\ixrerio\SmartObjects ) *sub folder created if not exists*
        /// </summary>
        public static string DataXm8SmartObjectsPath {
            get {
                string dataXm8SmartObjectsPath = _dataXm8SmartObjectsPath;
                if (dataXm8SmartObjectsPath == null) {
                    dataXm8SmartObjectsPath = DataXm8SmartObjectsPathName;
                    CreateIfNotExistsAndAllowed(dataXm8SmartObjectsPath, true);
                    _dataXm8SmartObjectsPath = dataXm8SmartObjectsPath;
                }
                return dataXm8SmartObjectsPath;
            }
        }

        /// <summary>
        /// Returns the local data XCentral path.
        /// Example: C:\Fendanex_Data_Local\xcentral
        /// </summary>
        public static string LocalDataXCentralPath {
            get {
                string localDataXCentralPath = _localDataXCentralPath;
                if (localDataXCentralPath == null) {
                    localDataXCentralPath = Path.Combine(LocalDataPath, XCentralSubDir);
                    CreateIfNotExistsAndAllowed(localDataXCentralPath, true);
                    _localDataXCentralPath = localDataXCentralPath;
                }
                return localDataXCentralPath;
            }
        }

        /// <summary>
        /// Location of the valuation backups
        /// Example: C:\Fendanex_Data_Local\Valuation_Backups
        /// </summary>
        public static string ValuationBackupsPath {
            get {
                string valuationBackupsPath = _valuationBackupsPath;
                if (valuationBackupsPath == null) {
                    valuationBackupsPath = Path.Combine(LocalDataPath, ValuationBackupsSubDir);
                    CreateIfNotExistsAndAllowed(valuationBackupsPath, true);
                    _valuationBackupsPath = valuationBackupsPath;
                }
                return valuationBackupsPath;
            }
        }

        /// <summary>
        /// Returns the data core path.
        /// Example: &lt;data path&gt;\core
        /// </summary>
        [NotNull]
        public static string DataCorePath {
            get {
                // Caches the result of GetDataCorePath for the current DataPath. Any data path can
                // be handed to GetDataCorePath directly without touching this cache.
                return _dataCorePath ?? (_dataCorePath = GetDataCorePath(DataPath));
            }
        }

        /// <summary>
        /// Not cached. Each call builds &lt;dataPath&gt;\core and asks CreateIfNotExistsAndAllowed
        /// to create it.
        /// </summary>
        [NotNull]
        public static string GetDataCorePath(string dataPath) {
            string corePath = SysFile.BuildPath(dataPath, CoreSubDir);

            CreateIfNotExistsAndAllowed(corePath, true);
            return corePath;
        }

        /// <summary>
        /// Returns the data core data path.
        /// Example: &lt;data path&gt;\core\data
        /// </summary>
        public static string DataCoreDataPath {
            get {
                string dataCoreDataPath = _dataCoreDataPath;

                if (dataCoreDataPath == null) {
                    dataCoreDataPath = SysFile.BuildPath(DataCorePath, DataSubDir);

                    CreateIfNotExistsAndAllowed(dataCoreDataPath, true);
                    _dataCoreDataPath = dataCoreDataPath;
                }

                return dataCoreDataPath;
            }
        }

        public static string ItemHierarchyPath {
            get {
                string itemHierarchyPath = _itemHierarchyPath;
                if (itemHierarchyPath == null) {
                    itemHierarchyPath = SysFile.BuildPath(DataCoreDataPath, ItemHierarchySubDir);
                    CreateIfNotExistsAndAllowed(itemHierarchyPath, true);
                    _itemHierarchyPath = itemHierarchyPath;
                }
                return itemHierarchyPath;
            }
        }

        /// <summary>
        /// Returns the data ixrerio path.
        /// Example: &lt;data path&gt;\ixrerio
        /// </summary>
        public static string DataXM8Path {
            get {
                string dataXm8Path = _dataXm8Path;

                if (dataXm8Path == null) {
                    dataXm8Path = SysFile.BuildPath(DataPath, Xm8SubDir);

                    CreateIfNotExistsAndAllowed(dataXm8Path, true);
                    _dataXm8Path = dataXm8Path;
                }

                return dataXm8Path;
            }
        }

        /// <summary>
        /// Returns the data ixrerio data path.
        /// Example: &lt;data path&gt;\ixrerio\data
        /// </summary>
        [NotNull]
        public static string DataXM8DataPath {
            get {
                string dataXm8DataPath = _dataXm8DataPath;
                if (dataXm8DataPath == null) {
                    dataXm8DataPath = SysFile.BuildPath(DataXM8Path, DataSubDir);

                    CreateIfNotExistsAndAllowed(dataXm8DataPath, true);
                    _dataXm8DataPath = dataXm8DataPath;
                }
                return dataXm8DataPath;
            }
        }

        /// <summary>
        /// Where help lives depends on the build. A build that is not online uses the help folder
        /// under DataXM8Path. Any online build uses a help folder next to the program folder.
        /// </summary>
        public static string DataXM8HelpPath {
            get {
                string dataXm8HelpPath = _dataXm8HelpPath;
                if (dataXm8HelpPath == null) {
                    //If we're not running online, help is in the data path
                    if (BuildType.Online == BuildOnlineEnum.NotOnline) {
                        dataXm8HelpPath = SysFile.BuildPath(DataXM8Path, HelpSubDir);
                    } else {
                        // Uses the parent of the folder that holds the ApplicationData assembly.
                        // With the assembly in C:\App\bin, help resolves to C:\App\help.
                        DirectoryInfo executingAssembly = new DirectoryInfo(ExecutingAssemblyPath);
                        dataXm8HelpPath = SysFile.BuildPath(executingAssembly.Parent.FullName, HelpSubDir);
                    }
                    CreateIfNotExistsAndAllowed(dataXm8HelpPath, true);
                    _dataXm8HelpPath = dataXm8HelpPath;
                }
                return dataXm8HelpPath;
            }
        }

        [NotNull]
        public static string DataXM8PLIndexPath {
            get {
                string dataXm8PLIndexPath = _dataXm8PLIndexPath;
                if (dataXm8PLIndexPath == null) {
                    dataXm8PLIndexPath = SysFile.BuildPath(DataXM8DataPath, PLIndexSubDir);

                    CreateIfNotExistsAndAllowed(dataXm8PLIndexPath, true);
                    _dataXm8PLIndexPath = dataXm8PLIndexPath;

                }
                return dataXm8PLIndexPath;
            }
        }

        /// <summary>
        /// Returns the data profiles path.
        /// Example: &lt;data path&gt;\ixrerio\profiles
        /// </summary>
        public static string DataXM8ProfilesPath {
            get {
                string dataXm8ProfilesPath = _dataXm8ProfilesPath;
                if (dataXm8ProfilesPath == null) {
                    dataXm8ProfilesPath = SysFile.BuildPath(DataXM8Path, ProfilesSubDir);

                    CreateIfNotExistsAndAllowed(dataXm8ProfilesPath, true);
                    _dataXm8ProfilesPath = dataXm8ProfilesPath;
                }
                return dataXm8ProfilesPath;
            }
        }

        /// <summary>
        /// Returns the data XCentral path.
        /// Example: &lt;data path&gt;\xcentral
        /// </summary>
        public static string DataXCentralPath {
            get {
                string dataXCentralPath = _dataXCentralPath;

                if (dataXCentralPath == null) {
                    dataXCentralPath = SysFile.BuildPath(DataPath, XCentralSubDir);

                    CreateIfNotExistsAndAllowed(dataXCentralPath, true);
                    _dataXCentralPath = dataXCentralPath;
                }

                return dataXCentralPath;
            }
        }

        /// <summary>
        /// Returns the data XCentral data path.
        /// Example: &lt;data path&gt;\xcentral\data
        /// </summary>
        public static string DataXCentralDataPath {
            get {
                string dataXCentralDataPath = _dataXCentralDataPath;

                if (dataXCentralDataPath == null) {
                    dataXCentralDataPath = SysFile.BuildPath(DataXCentralPath, DataSubDir);

                    CreateIfNotExistsAndAllowed(dataXCentralDataPath, true);
                    _dataXCentralDataPath = dataXCentralDataPath;
                }

                return dataXCentralDataPath;
            }
        }

        /// <summary>
        /// Returns the data message inbox path.
        /// Example: &lt;data path&gt;\xcentral\data\M_INBOX
        /// </summary>
        // added public API since product code outside this project needs to be able to clear out the message box and update directory contents
        public static string MessageInboxPath {
            get {
                string messageInboxPath = _messageInboxPath;

                if (messageInboxPath == null) {
                    messageInboxPath = SysFile.BuildPath(DataXCentralDataPath, MessageInboxSubDir);

                    CreateIfNotExistsAndAllowed(messageInboxPath, true);
                    _messageInboxPath = messageInboxPath;
                }

                return messageInboxPath;
            }
        }

        /// <summary>
        /// Returns the data message outbox path.
        /// Example: &lt;data path&gt;\xcentral\data\M_OUTBOX
        /// </summary>
        // added public API since product code outside this project needs to be able to clear out the message box and update directory contents
        public static string MessageOutboxPath {
            get {
                string messageOutboxPath = _messageOutboxPath;

                if (messageOutboxPath == null) {
                    messageOutboxPath = SysFile.BuildPath(DataXCentralDataPath, MessageOutboxSubDir);

                    CreateIfNotExistsAndAllowed(messageOutboxPath, true);
                    _messageOutboxPath = messageOutboxPath;
                }

                return messageOutboxPath;
            }
        }

        /// <summary>
        /// Returns the data UPDATE path.
        /// Example: &lt;data path&gt;\xcentral\data\UPDATE
        /// </summary>
        // has to be public for Xact Cache to work
        public static string UpdatePath {
            get {
                string updatePath = _updatePath;

                if (updatePath == null) {
                    updatePath = SysFile.BuildPath(DataXCentralDataPath, UpdateSubDir);

                    CreateIfNotExistsAndAllowed(updatePath, true);
                    _updatePath = updatePath;
                }

                return updatePath;
            }
        }

        /// <summary>
        /// Returns the inbox path for an instance.
        /// Example: &lt;data path&gt;\xcentral\Inbox or &lt;data path&gt;\xcentral\Inbox\2
        /// </summary>
        [NotNull]
        public static string GetInboxPath(int instance, bool createIfNotExists = true) {
            // Only the shared instance-0 folder is cached. Numbered instance paths are rebuilt on
            // each call.
            if (_inboxPath == null) {
                _inboxPath = SysFile.BuildPath(DataXCentralPath, InboxSubDir);
            }

            // Instance 0 means the shared inbox, and any other value gets its own numbered
            // subfolder, for example instance 2 gives Inbox\2. Negative numbers are used as they
            // are, so -1 gives Inbox\-1.
            string instanceInboxPath = instance == 0 ? _inboxPath : SysFile.BuildPath(_inboxPath, instance.ToString());

            if (createIfNotExists) {
                CreateIfNotExistsAndAllowed(instanceInboxPath, false);
            }

            return instanceInboxPath;
        }

        /// <summary>
        /// Returns the outbox path for an instance.
        /// Example: &lt;data path&gt;\xcentral\Outbox or &lt;data path&gt;\xcentral\Outbox\2
        /// </summary>
        [NotNull]
        public static string GetOutboxPath(int instance, bool createIfNotExists = true) {
            if (_outboxPath == null) {
                _outboxPath = SysFile.BuildPath(DataXCentralPath, OutboxSubDir);
            }

            string instanceOutboxPath = instance == 0 ? _outboxPath : SysFile.BuildPath(_outboxPath, instance.ToString());

            if (createIfNotExists) {
                CreateIfNotExistsAndAllowed(instanceOutboxPath, false);
            }

            return instanceOutboxPath;
        }

        [NotNull]
        public static string GetFeedbackPath(int instance, bool createIfNotExists = true) {
            // Feedback lives inside the outbox: instance 0 uses Outbox\feedback, and instance 3
            // uses Outbox\3\feedback. The outbox paths are looked up with createIfNotExists false,
            // so only the feedback folder itself is passed for creation.
            if (_feedbackPath == null) {
                _feedbackPath = Path.Combine(GetOutboxPath(0, false), FeedbackSubDir);
            }
            string path = instance == 0 ? _feedbackPath : Path.Combine(GetOutboxPath(instance, false), FeedbackSubDir);
            if (createIfNotExists) {
                CreateIfNotExistsAndAllowed(path, false);
            }
            return path;
        }

        /// <summary>
        /// Returns the current software path (including producer code), or null if a software path hasn't been configured.
        /// </summary>
        [CanBeNull]
        public static string GetSoftwarePath() {
            // Reads the registry "Software" value and adds a trailing separator. When the value is
            // missing the field stays null, so the lookup is repeated on the next call.
            string softwarePath = _softwarePath;
            if (softwarePath == null) {
                string software = Sys.Registry.GetRegistryValue(null, "Software");

                if (software != null) {
                    softwarePath = SysString.EndStringWithPathSeparator(software);
                }
                _softwarePath = softwarePath;
            }
            return softwarePath;
        }

        /// <summary>
        /// Returns the current software path (including producer code), throws an exception if there is no software installed.
        /// </summary>
        [NotNull]
        public static string SoftwarePath {
            get {
                string softwarePath = GetSoftwarePath();
                if (softwarePath == null) {
                    // Unlike DataPath and LocalDataPath, a missing value here throws
                    // NotSupportedException rather than InvalidOperationException.
                    throw new NotSupportedException("Software path not found in the registry");
                }

                return softwarePath;
            }
            set {
                _softwarePath = value;
            }
        }

        /// <summary>
        /// Cached but never created on disk. The path rests on the ProgramFiles special folder,
        /// which a 32-bit process on 64-bit Windows sees as the x86 Program Files folder.
        /// </summary>
        public static string CommonSoftwarePath {
            get {
                string commonSoftwarePath = _commonSoftwarePath;
                if (commonSoftwarePath == null) {
                    // Not created on disk. This is just Program Files\fendanex\common.
                    string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                    string fendanexPath = Path.Combine(programFiles, "fendanex");

                    commonSoftwarePath = Path.Combine(fendanexPath, "common");

                    _commonSoftwarePath = commonSoftwarePath;
                }
                return commonSoftwarePath;
            }
        }

        /// <summary>
        /// Returns the path to the Auto Save directory.
        /// Example: C:\Fendanex_Data_Local\Autosave
        /// </summary>
        public static string BackupPath {
            // The Autosave folder under LocalDataPath. It is cached but not created here, so
            // callers must create it before writing.
            get {
                if (_backupPath == null) {
                    _backupPath = Path.Combine(LocalDataPath, AutoSaveSubDir);
                }
                return _backupPath;
            }
        }

        /// <summary>
        /// Returns the core software path (including producer code).
        /// </summary>
        [NotNull]
        public static string SoftwareCorePath {
            get {
                string softwareCorePath = _softwareCorePath;
                if (softwareCorePath == null) {
                    softwareCorePath = Path.Combine(SoftwarePath, CoreSubDir);
                    CreateIfNotExistsAndAllowed(softwareCorePath, true);
                    _softwareCorePath = softwareCorePath;
                }
                return softwareCorePath;
            }
        }

        /// <summary>
        /// Returns the "\ixrerio" software path (including producer code).
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public static string SoftwareXm8Path {
            get {
                string softwareXm8Path = _softwareXm8Path;
                if (softwareXm8Path == null) {
                    softwareXm8Path = Path.Combine(SoftwarePath, Xm8SubDir);
                    CreateIfNotExistsAndAllowed(softwareXm8Path, true);
                    _softwareXm8Path = softwareXm8Path;
                }
                return softwareXm8Path;
            }
        }

        /// <summary>
        /// Returns the local data ixrerio\xml_data path.
        /// Example: ixrerio\xml_data
        /// </summary>
        public static string LocalDataXm8XMLDataPath {
            get {
                string localDataXm8XmlDataPath = _localDataXm8XmlDataPath;
                if (localDataXm8XmlDataPath == null) {
                    localDataXm8XmlDataPath = Path.Combine(LocalDataXm8Path, XMLDataSubDir);
                    CreateIfNotExistsAndAllowed(localDataXm8XmlDataPath, true);
                    _localDataXm8XmlDataPath = localDataXm8XmlDataPath;
                }
                return localDataXm8XmlDataPath;
            }
        }

        [NotNull]
        public static string SoftwareXm8TemplatesPathName {
            get {
                return Path.Combine(SoftwareXm8Path, TemplatesSubDir);
            }
        }

        /// <summary>
        /// Returns the Software\IXRERIO Templates path.
        /// Example: &lt;software path&gt;\ixrerio\Templates
        /// </summary>
        public static string SoftwareXm8TemplatesPath {
            get {
                string softwareXm8TemplatesPath = _softwareXm8TemplatesPath;
                if (softwareXm8TemplatesPath == null) {
                    softwareXm8TemplatesPath = SoftwareXm8TemplatesPathName;
                    CreateIfNotExistsAndAllowed(softwareXm8TemplatesPath, true);
                    _softwareXm8TemplatesPath = softwareXm8TemplatesPath;
                }
                return softwareXm8TemplatesPath;
            }
        }

        /// <summary>
        /// Returns the log path for this workstation.  Ensures that the path exists.
        /// </summary>
        [NotNull]
        public static string LogPath {
            // Not cached, and the folder is created on every call. A build that is not online logs
            // to <system temp>\<ProductDirName>, and any online build logs to the fixed C:\Logs.
            get {
                string logPath;
                if (BuildType.Online == BuildOnlineEnum.NotOnline) {
                    logPath = Path.Combine(SystemTempPath, ProductDirName);
                }
                else {
                    logPath = @"C:\Logs";
                }
                SysFile.CreateDirectoryIfNotExist(logPath, true);

                return logPath;
            }
        }

        /// <summary>
        /// Returns the temp path for this workstation.  Ensures that the path exists.
        /// </summary>
        [NotNull]
        public static string TempPath {
            // Uses the current application and the current instance from ApplicationData. The
            // GetTempPath(int) overload keeps the application but lets the caller choose the
            // instance.
            get {
                return GetTempPath(ApplicationData.Application, ApplicationData.Instance);
            }
        }

        /// <summary>
        /// Returns a location of a temporary file in the temp path directory.
        /// Example: "xyz" -> E:\Fendanex_Data_Local\ixrerio\Temp\2\4015905863_xyz.tmp
        /// </summary>
        [NotNull]
        public static string GetTempFilename(string prePend, string postPend) {
            return SysFile.GetTempFilename(TempPath, prePend, postPend, true);
        }

        /// <summary>
        /// Returns a location of a temporary file in the temp path directory.
        /// Example: "xyz" -> E:\Fendanex_Data_Local\ixrerio\Temp\2\4015905863_xyz.tmp
        /// </summary>
        [NotNull]
        public static string GetTempFilename(string postPend) {
            return GetTempFilename("", postPend);
        }

        /// <summary>
        /// Returns a location of a temporary file in the temp path directory.
        /// Example: E:\Fendanex_Data_Local\ixrerio\Temp\2\4015905863.tmp
        /// </summary>
        [NotNull]
        public static string GetTempFilename() {
            return GetTempFilename("", "");
        }

        /// <summary>
        /// Returns a location of a temporary file in the temp path directory.
        /// Example: E:\Fendanex_Data_Local\ixrerio\Temp\2\4015905863.tmp
        /// </summary>
        [NotNull]
        public static string GetTempFilename(int instance, string prePend, string postPend) {
            // The instance overloads choose the temp folder through GetTempPath(instance), not
            // TempPath, so their files land in that instance's folder, for example Temp\2 for
            // instance 2.
            return SysFile.GetTempFilename(GetTempPath(instance), prePend, postPend, true);
        }

        /// <summary>
        /// Returns a location of a temporary file in the temp path directory.
        /// Example: E:\Fendanex_Data_Local\ixrerio\Temp\2\4015905863.tmp
        /// </summary>
        [NotNull]
        public static string GetTempFilename(int instance) {
            return GetTempFilename(instance, "", "");
        }

        /// <summary>
        /// Names a directory inside TempPath through SysFile.GetTempDirectoryName.
        /// </summary>
        public static string GetTempDirectoryName() {
            return SysFile.GetTempDirectoryName(TempPath);
        }

        /// <summary>
        /// Returns the Jalterel temp path for an instance.  Ensures that the path exists.  The instance flag should be zero if the object being temped will used by more than one Jalterel instance simultaneously.
        /// </summary>
        [NotNull]
        public static string GetTempPath(int instance) {
            return GetTempPath(ApplicationData.Application, instance);
        }

        /// <summary>
        /// Returns the temp path for an instance.  Ensures that the path exists.  The instance flag should be zero if the object being temped will used by more than one instance simultaneously.
        /// </summary>
        [NotNull]
        private static string GetTempPath(ApplicationEnum appID, int instance) {

            // Jalterel and XactCentral each get a Temp folder under their own subfolder of the
            // local data root, through BuildTempPath. Any other application works from the system
            // temp folder.
            switch (appID) {
                case ApplicationEnum.Jalterel:
                    return BuildTempPath(Xm8SubDir, instance);
                case ApplicationEnum.XactCentral:
                    return BuildTempPath(XCentralSubDir, instance);
                default:
                    // Under Terminal Services the process id is added before the instance number,
                    // for example <temp>\4321\2. Parallel sessions then do not share files.
                    string sysTempPath = SystemTempPath;

                    if (ApplicationData.IsTerminalServices) {
                        sysTempPath = Path.Combine(sysTempPath, ApplicationData.ProcessID.ToString());
                    }

                    if (instance != 0) {
                        sysTempPath = Path.Combine(sysTempPath, instance.ToString());
                    }

                    return sysTempPath;
            }
        }

        /// <summary>
        /// Returns the Jalterel temp path for an instance.  Ensures that the path exists.  The instance flag should be zero if the object being temped will used by more than one Jalterel instance simultaneously.
        /// </summary>
        [NotNull]
        private static string BuildTempPath(string appDir, int instance) {
            // An online server keeps temp files under c:\TEMP. Everything else uses the local data
            // path. Example: local data E:\L\, ixrerio, instance 2 gives E:\L\ixrerio\Temp\2.
            string tempDriveRoot = (BuildType.Online == BuildOnlineEnum.OnlineServer) ? "c:\\TEMP" : LocalDataPath;
            string tempPath = SysFile.BuildPath(tempDriveRoot, appDir, TempSubDir);
            if (instance != 0) {
                tempPath = SysFile.BuildPath(tempPath, instance.ToString());
            }

            // Under Terminal Services a "<startup time> - <process id>" folder is added below the
            // instance folder, so two processes with the same instance number get separate
            // folders.
            if (ApplicationData.IsTerminalServices) {
                tempPath = SysFile.BuildPath(tempPath, ApplicationData.StartupDateTime + " - " + ApplicationData.ProcessID);
            }

            // Creates the folder on every call and calls SysFile directly, so AllowFolderCreation
            // and the DataPath command-line parameter do not stop it.
            SysFile.CreateDirectoryIfNotExist(tempPath, false);
            return tempPath;
        }

        /// <summary>
        /// The profile helpers below are not cached. Each one joins a fixed subfolder name to the
        /// given profile path and asks CreateIfNotExistsAndAllowed to create it on every call.
        /// </summary>
        public static string GetEstimatePath([NotNull] string profilePath) {
            string estimatePath = Path.Combine(profilePath, EstimateSubDir);
            CreateIfNotExistsAndAllowed(estimatePath, true);
            return estimatePath;
        }

        public static string GetPriceListPath([NotNull] string profilePath) {
            string priceListPath = Path.Combine(profilePath, PriceListSubDir);
            CreateIfNotExistsAndAllowed(priceListPath, true);
            return priceListPath;
        }

        public static string GetSystemPath([NotNull] string profilePath) {
            string systemPath = Path.Combine(profilePath, SystemSubDir);
            CreateIfNotExistsAndAllowed(systemPath, true);
            return systemPath;
        }

        public static string GetXpertPath([NotNull] string profilePath) {
            string xpertPath = Path.Combine(profilePath, XpertSubDir);
            CreateIfNotExistsAndAllowed(xpertPath, true);
            return xpertPath;
        }


        public static string GetCustomDocumentsPath([NotNull] string profilePath) {
            string customDocumentsPath = Path.Combine(profilePath, CustomDocumentsSubDir);
            CreateIfNotExistsAndAllowed(customDocumentsPath, true);
            return customDocumentsPath;
        }

        public static string GetAttachedDocumentsPath([NotNull] string profilePath) {
            string attachedDocumentsPath = Path.Combine(profilePath, AttachedDocumentsSubDir);
            CreateIfNotExistsAndAllowed(attachedDocumentsPath, true);
            return attachedDocumentsPath;
        }

        public static string GetPricelistFilterPath([NotNull] string profilePath) {
            string pricelistFilterPath = Path.Combine(profilePath, PricelistFilterSubDir);
            CreateIfNotExistsAndAllowed(pricelistFilterPath, true);
            return pricelistFilterPath;
        }


        /// <summary>
        /// Returns the versioned Fendanex directory.
        /// Example: Fendanex.10
        /// </summary>
        public static string VersionDirName {
            get {
                string version = "Fendanex";
                // The minor version is appended only if it contains a digit other than '0'. For
                // example "10" gives "Fendanex.10", while "00" leaves just "Fendanex".
                if (BuildNo.BASE_MINOR_VERSION.Trim('0').Length != 0) {
                    version += "." + BuildNo.BASE_MINOR_VERSION;
                }
                return version;
            }
        }

        /// <summary>
        /// Returns the product directory.
        /// Example: Jalterel28
        /// </summary>
        [NotNull]
        public static string ProductDirName {
            get {
                // The minor version is added only when a global base registry key is set and
                // VersionData reports a historical version. In that case "Jalterel28" becomes
                // "Jalterel28.<minor version>".
                string dirName = GetProdDirName(BuildType.Product);
                if (Sys.Registry.GlobalBaseRegistryKey != null) {
                    if (VersionData.IsHistoricalVersion) {
                        dirName += "." + BuildNo.MINOR_VERSION;
                    }
                }
                return dirName;
            }
        }

        [NotNull]
        public static string GetProdDirName(BuildProductEnum product) {
            // Products not listed in the switch use "Jalterel". The major version is always
            // appended, for example "Jalterel" + "28".
            string prodName = "Jalterel";
            switch (product)
            {
                case BuildProductEnum.Online:
                    prodName = "Xm8Online";
                    break;
                case BuildProductEnum.Remodelers:
                    prodName = "Remodeler";
                    break;
                case BuildProductEnum.SolveLio:
                    prodName = "JalterelSF";
                    break;
                case BuildProductEnum.Global:
                    prodName = "JalterelGlobal";
                    break;
            }
            return prodName + BuildNo.MAJOR_VERSION;
        }

        /// <summary>
        /// Returns the document templates dir.
        /// Example: &lt;My Documents&gt;\&lt;product dir&gt; Office Templates
        /// </summary>
        public static string OfficeTemplatesPath {
            get {
                string officeTemplatesPath = _officeTemplatesPath;
                // A value is cached only when its base folder exists. If the base is missing the
                // getter returns null and checks again on the next call.
                if (officeTemplatesPath == null) {

                    string officePath = OfficeTemplateBasePath;

                    string dirName = ProductDirName + OFFICE_TEMPLATES_DIR_ENDING;

                    // A configured "Office Documents Folder" registry value takes priority. If it
                    // names a folder that does not exist, there is no fallback to the Personal
                    // folder and the result is null.
                    if (!String.IsNullOrEmpty(officePath)) {
                        if (Directory.Exists(officePath)) {
                            officeTemplatesPath = Path.Combine(officePath, dirName);
                            SysFile.CreateDirectoryIfNotExist(officeTemplatesPath, true);
                            _officeTemplatesPath = officeTemplatesPath;
                        }
                    } else {
                        if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal))) {
                            officeTemplatesPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dirName);
                            SysFile.CreateDirectoryIfNotExist(officeTemplatesPath, true);
                            _officeTemplatesPath = officeTemplatesPath;
                        }
                    }

                }
                return officeTemplatesPath;
            }
        }

        /// <summary>
        /// Returns the document final reports dir.
        /// Example: &lt;My Documents&gt;\&lt;product dir&gt; Office Final Reports
        /// </summary>
        public static string OfficeFinalReportsPath {
            get {
                string officeFinalReportsPath = _officeFinalReportsPath;
                if (officeFinalReportsPath == null) {

                    // Same lookup as OfficeTemplatesPath: it uses the configured base folder, or
                    // the Personal folder when none is set, with the final reports suffix instead.
                    string officePath = OfficeTemplateBasePath;

                    string dirName = ProductDirName + OFFICE_FINAL_REPORTS_DIR_ENDING;

                    if (!String.IsNullOrEmpty(officePath)) {
                        if (Directory.Exists(officePath)) {
                            officeFinalReportsPath = Path.Combine(officePath, dirName);
                            SysFile.CreateDirectoryIfNotExist(officeFinalReportsPath, true);
                            _officeFinalReportsPath = officeFinalReportsPath;
                        }
                    } else {
                        if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal))) {
                            officeFinalReportsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dirName);
                            SysFile.CreateDirectoryIfNotExist(officeFinalReportsPath, true);
                            _officeFinalReportsPath = officeFinalReportsPath;
                        }
                    }
                }
                return officeFinalReportsPath;
            }
        }

        /// <summary>
        /// Reads or writes the "Office Documents Folder" registry value. Changing it does not clear
        /// the cached office paths, so call ClearOfficePath afterwards to make them follow the new
        /// base.
        /// </summary>
        public static string OfficeTemplateBasePath {
            get {
                return Sys.Registry.GetRegistryValue("", "Office Documents Folder");
            }
            // A non-empty value is written. Null or an empty string removes the registry value if
            // it exists, which sends both office paths back to the Personal folder.
            set {
                if (!String.IsNullOrEmpty(value)) {
                    Sys.Registry.SetRegistryValue("", "Office Documents Folder", value);
                }
                else {
                    if (Sys.Registry.GetRegistryValue("", "Office Documents Folder") != null) {
                        Sys.Registry.DeleteRegistryValue("", "Office Documents Folder");
                    }
                }
            }
        }

        /// <summary>
        /// Clears only the two office caches. The next read rebuilds them from
        /// OfficeTemplateBasePath.
        /// </summary>
        public static void ClearOfficePath() {
            _officeTemplatesPath = null;
            _officeFinalReportsPath = null;
        }

        /// <summary>
        /// Walks the tree recursively, depth first. The files of a folder come before the files of
        /// its subfolders, and the result is one flat array of paths.
        /// </summary>
        [NotNull]
        public static string[] GetAllFiles([NotNull] string path) {
            List<string> files = new List<string>();

            files.AddRange(SysFile.EnumerateFiles(path));

            foreach (string subDir in SysFile.EnumerateDirectories(path)) {
                if (subDir != null) {
                    files.AddRange(GetAllFiles(subDir));
                }
            }

            return files.ToArray();
        }

        [NotNull]
        public static string SystemTempPath {
            // Path.GetTempPath reads the TMP or TEMP environment setting and returns the path with
            // a trailing separator. It is not cached.
            get { return Path.GetTempPath(); }
        }

        public static string ExecutingAssemblyPath {
            get {
                // The folder of the assembly that defines ApplicationData. It is cached once, and
                // ResetCache never clears it, because the value does not depend on the registry.
                if (_executingAssemblyPath == null) {
                    _executingAssemblyPath = SysFile.GetAssemblyFile(typeof(ApplicationData).Assembly).DirectoryName;
                }
                return _executingAssemblyPath;
            }
        }

        /// <summary>
        /// Alias for SoftwareCorePath, so it throws whenever SoftwarePath does.
        /// </summary>
        public static string WorkingSoftwarePath {
            get {
                return SoftwareCorePath;
            }
        }

        /// <summary>
        /// Folder creation is skipped while AllowFolderCreation is false, and also for the whole
        /// run when a DataPath parameter was given on the command line. Getters still return and
        /// cache the path even when nothing was created.
        /// </summary>
        private static void CreateIfNotExistsAndAllowed([NotNull] string path, bool addToList) {
            if (AllowFolderCreation && !XwCommandLine.Contains(ParameterID.DataPath)) {
                SysFile.CreateDirectoryIfNotExist(path, addToList);
            }
        }

        /// <summary>
        /// Reads the configuration of another install from the classes root registry hive under
        /// baseRegistryKey. It does not use or change any cache.
        /// </summary>
        public static bool GetConfigurationPaths([NotNull]string baseRegistryKey, out string softwarePath, out string localDataPath, out string dataPath) {

            softwarePath = null;
            localDataPath = null;
            dataPath = null;

            bool status = false;
            try {

                dataPath = Sys.Registry.GetValue(RegistryRootEnum.ClassesRoot, baseRegistryKey, "Location");

                if (!string.IsNullOrEmpty(dataPath)) {

                    softwarePath = Sys.Registry.GetValue(RegistryRootEnum.ClassesRoot, baseRegistryKey, "Software");

                    // True only when both Location and Software are non-empty. LocalData is read
                    // only in that case and may still come back null.
                    if (!string.IsNullOrEmpty(softwarePath)) {
                        status = true;
                        localDataPath = Sys.Registry.GetValue(RegistryRootEnum.ClassesRoot, baseRegistryKey, "LocalData");
                    }
                }

            } catch {
                // An exception while reading the registry gives false, but any output values
                // already read are left in place.
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Used if a data path switch has occurred to reset the cached locations.
        /// </summary>
        public static void ResetCache() {
            // Clearing _dataPathOverride makes the next read parse the command line again, so a
            // value assigned through the DataPathOverride setter is lost. All the derived caches
            // below are rebuilt lazily from the new roots.
            _dataPathOverride = null;
            _dataPath = null;
            _localDataPath = null;
            _localDataXCentralPath = null;
            _localDataCorePath = null;
            _localDataXm8Path = null;
            _valuationBackupsPath = null;
            _dataCorePath = null;
            _dataCoreDataPath = null;
            _itemHierarchyPath = null;
            _dataXm8Path = null;
            _dataXm8DataPath = null;
            _dataXm8PLIndexPath = null;
            _dataXm8SmartObjectsPath = null;
            _dataXm8ProfilesPath = null;
            _dataXm8HelpPath = null;
            _dataXCentralPath = null;
            _dataXCentralDataPath = null;
            _messageInboxPath = null;
            _messageOutboxPath = null;
            _updatePath = null;
            _softwarePath = null;
            _softwareCorePath = null;
            _softwareXm8Path = null;
            _localDataXm8XmlDataPath = null;
            _softwareXm8TemplatesPath = null;
            _officeTemplatesPath = null;
            _officeFinalReportsPath = null;
            _inboxPath = null;
            _outboxPath = null;
            _feedbackPath = null;
            _backupPath = null;
            _commonDataPath = null;
            _commonDataBackupPath = null;
            _commonSoftwarePath = null;
        }
    }
}
