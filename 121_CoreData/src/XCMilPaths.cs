using System;
using System.IO;
using System.Linq;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Used by XCMil to describe where the elements of its MIL search database reside.
    /// </summary>
    public class XCMilPaths
    {
        // File system layout
        private const string MILSEARCH_FOLDER = @"MILSearch";
        /// <summary>
        /// The index lives under MILSearch\2865, so every create path below the root begins with
        /// these two folders.
        /// </summary>
        private const string XCMIL_FOLDER = MILSEARCH_FOLDER + @"\2865";

        /// <summary>
        /// The version of the 2865 Lucene index.
        /// This is a hard override on the instance creator 
        /// and the Jalterel Release Versioning Process (XRVP)
        /// which passes the Jalterel version to launch instance.
        /// </summary>
        private const string XCMIL_VERSION = "28";

        /// <summary>
        /// This suffix marks a folder that is still being built; MostRecentExistingInstance skips
        /// any folder with an extension, so such a folder is never picked for a search.
        /// </summary>
        private const string INPROGRESS_EXTENSION = ".inprogress";

        /// <summary>
        /// An InstanceID is a string representation of the number which originated from a DateTime.Now.Ticks value.
        /// The most recent instance is determined from the original DateTime.Now.Ticks value, not the InstanceID string.
        /// This should be a YUGE number.
        /// </summary>
        [NotNull]
        private string _instanceID;

        private bool _isCreate;

        public XCMilPaths()
        {
            // The placeholder passes the 14-digit check in the InstanceID setter, so paths can be
            // built before a real instance is set.
            InstanceID = "00000000000000";
            Department = "";
            Country = CountryType.UNKNOWN;
            // The fixed version here takes the place of any version passed in from outside;
            // callers can still overwrite it through the Version setter.
            Version = XCMIL_VERSION;
            // These are really only important to set for the creation process. Choose a directory that should always exist.
            LuceneIndexRootCreatePath = Paths.TempPath;
            // The temp path is the fallback when the registry key cannot be set up; any exception
            // from that setup is swallowed and the fallback is kept.
            var root = LuceneIndexRootCreatePath;
            try {
                string errMsg;
                if (Core.Sys.Registry.InitGlobalRegistryKey(out errMsg)) {
                    root = Core.Data.Paths.DataXM8DataPath;
                }
            }
            catch {
            }

            // Search and SmartObject roots share the data path, while the create root stays on the
            // temp path.
            SmartObjectRootCreatePath = LuceneIndexRootSearchPath = root;
        }
        
        /// <summary>
        /// The create flag makes GetBaseDataPath return create paths instead of looking for a
        /// search instance.
        /// </summary>
        public XCMilPaths(bool isCreate)
            : this()
        {
            _isCreate = isCreate;
        }

        /// <summary>
        /// This copies every setting except the create flag, so the copy always behaves as a search
        /// object.
        /// </summary>
        public XCMilPaths([NotNull] XCMilPaths xcMilPaths)
        {
            LuceneIndexRootSearchPath = xcMilPaths.LuceneIndexRootSearchPath;
            LuceneIndexRootCreatePath = xcMilPaths.LuceneIndexRootCreatePath;
            SmartObjectRootCreatePath = xcMilPaths.SmartObjectRootCreatePath;
            LuceneIndexRootDeployPath = xcMilPaths.LuceneIndexRootDeployPath;
            SmartObjectRootHTTPPath = xcMilPaths.SmartObjectRootHTTPPath;
            URLHTTPRootPath = xcMilPaths.URLHTTPRootPath;

            Country = xcMilPaths.Country;
            InstanceID = xcMilPaths.InstanceID;
            Department = xcMilPaths.Department;
            Version = xcMilPaths.Version;
            PlatformParent = xcMilPaths.PlatformParent;
        }

        /// <summary>
        /// A null root keeps the defaults from the parameterless constructor; a relative root is
        /// made absolute against the current directory.
        /// </summary>
        public XCMilPaths([CanBeNull] string rootPath)
            : this()
        {
            if (rootPath != null)
            {
                // All three roots are set to the same folder, which replaces the registry-based
                // search root.
                rootPath = Path.GetFullPath(rootPath);
                LuceneIndexRootSearchPath = LuceneIndexRootCreatePath = SmartObjectRootCreatePath = rootPath;
            }
        }

        public XCMilPaths([NotNull] string rootPath, CountryType country)
            : this(rootPath)
        {
            Country = country;
        }

        public XCMilPaths([NotNull] string rootPath, CountryType country, bool isCreate)
            : this(rootPath, country)
        {
            _isCreate = isCreate;
        }

        [NotNull]
        public string InstanceID
        {
            private get { return _instanceID; }
            set
            {
                long tempLong;
                // The value must be exactly 14 characters that parse as a long, for example
                // "00000000000000". Null throws before this message can be built.
                if (value.Length != 14 || !long.TryParse(value, out tempLong))
                {
                    throw new ArgumentException(@"InstanceID's are 14 decimal digits long, value attempted is " + value);
                }
                _instanceID = value; 
            }
        }

        public CountryType Country { get; set; }

        public string Version { private get; set; }

        [NotNull]
        public string Department { get; set; }

        /// <summary>
        /// by passes instanceID to upload, fetch and download a common hierarchy for
        /// apps running dynamic opsy deploy
        /// </summary>
        public string PlatformParent { private get; set; }

        /// <summary>
        /// The local source directory. Everything is built from below here. When deploying XCMil, this is synonymous with the deploy path.
        /// When querying the lucene index, this is that path from which the search path will be built.
        /// </summary>
        [NotNull]
        public string LuceneIndexRootCreatePath { get; set; }

        /// <summary>
        /// Where the lucene index for a country will go. May mean nothing if this really isn't the leaf node of the create path.
        /// Exists here for convenience of the 'why do this' database.
        /// </summary>
        [NotNull]
        public string LuceneIndexCountryCreatePath
        {
            // Example: Root\MILSearch\2865\<InstanceID>\28\<code>. Note that the version comes
            // after the instance here.
            get { return BuildPath(LuceneIndexRootCreatePath, XCMIL_FOLDER, InstanceID, Version, CountryCode.GetCode2(Country)); }
        }

        /// <summary>
        /// If you're using the creation paths, the department has been specified, and we care about the where the department folder should be.
        /// </summary>
        [NotNull]
        public string LuceneIndexDepartmentCreatePath
        {
            get { return BuildPath(LuceneIndexCountryCreatePath, Department); }
        }

        /// <summary>
        /// The local root directory where the SmartObjectFiles will be created.
        /// </summary>
        [NotNull]
        public string SmartObjectRootCreatePath { get; set; }

        /// <summary>
        /// The local SmartObjectFiles directory.
        /// </summary>
        [NotNull]
        public string SmartObjectCreatePath
        {
            // SmartObject files skip the MILSearch folders: Root\<InstanceID>\<Version>\<code>.
            get { return BuildPath(SmartObjectRootCreatePath, InstanceID, Version, CountryCode.GetCode2(Country)); }
        }

        /// <summary>
        /// The local destination for a Lucene search.
        /// </summary>
        [NotNull]
        public string LuceneIndexRootSearchPath { get; set; }

        /// <summary>
        /// The path to the Info file for the department as it currently exists, this should be available from the search side
        /// </summary>
        [NotNull]
        public string LuceneIndexSearchDepartmentInfoFilePath
        {
            get
            {
                string instancePath;
                // On a server this uses the configured InstanceID; otherwise it uses the newest
                // instance folder on disk. If neither is found, it falls back to the path built
                // from InstanceID.
                if (GetLuceneIndexSearchFolderInstance(LuceneIndexDepartmentSearchPath, out instancePath))
                {
                    return BuildPath(instancePath, "Info.xml");
                }
                return BuildPath(LuceneIndexDepartmentInstanceSearchPath, "Info.xml");
            }
        }

        [NotNull]
        public string LuceneIndexCountrySearchPath
        {
            // PlatformParent, when set, replaces MILSearch\2865, so several apps can share one
            // hierarchy. Search paths have no version folder.
            get { return BuildPath(LuceneIndexRootSearchPath, this.PlatformParent ?? XCMIL_FOLDER, CountryCode.GetCode2(Country)); }
        }

        /// <summary>
        /// Where the lucene index for a department will go. This is really the first folder that has useful content for most purposes.
        ///  It depends on InstanceID, so if you need InstanceID, set that first!!!
        /// </summary>
        [NotNull]
        public string LuceneIndexDepartmentSearchPath
        {
            get
            {
                return BuildPath(
                    LuceneIndexRootSearchPath,
                    PlatformParent ?? XCMIL_FOLDER,
                    CountryCode.GetCode2(Country),
                    Department);
            }
        }

        /// <summary>
        /// Exists here for convenience of the 'why do this' database. This is the leaf directory where the lucene index folder structure resides.
        /// EXPECTS that this path has been appropriately built. See GetLuceneIndexSearchFolderInstance below for selecting destination for a search.
        /// </summary>
        [NotNull]
        public string LuceneIndexDepartmentInstanceSearchPath
        {
            get { return BuildPath(LuceneIndexDepartmentSearchPath, InstanceID); }
        }

        /// <summary>
        /// The path to the final destination of Lucene index files.
        /// If this isn't the leaf node of LuceneIndexDeployDepartmentRoot, then it should be.
        /// The idea is that deploying should always put the current index where it needs to be, in a folder named with the instanceID.
        /// </summary>
        [NotNull]
        public string LuceneIndexDepartmentInstanceDeployPath
        {
            get { return BuildPath(LuceneIndexDeployPathParent, InstanceID); }
        }

        /// <summary>
        /// A temporary directory used while deploying a new index.
        ///   Just the path to the temp dir, no ops done with it here.
        /// </summary>
        [NotNull]
        public string LuceneIndexDepartmentInstanceDeployCreatingPath
        {
            get { return LuceneIndexDepartmentInstanceDeployPath + INPROGRESS_EXTENSION; }
        }

        /// <summary>
        /// A temporary directory used while creating the search index.  Esentially the deploy method
        /// without risking unusable search index
        ///   Just the path to the temp dir, no ops done with it here.
        /// </summary>
        [NotNull]
        public string LuceneIndexDepartmentInstanceSearchCreatingPath
        {
            // This is the search instance folder with ".inprogress" added, for example
            // ...\Dept\<InstanceID>.inprogress.
            get { return LuceneIndexDepartmentInstanceSearchPath + INPROGRESS_EXTENSION; }
        }

        /// <summary>
        /// The root of the insance file structure The path to the final destination of Lucene index files.
        /// If this isn't the leaf node of LuceneIndexDeployDepartmentRoot, then it should be.
        /// The idea is that deploying should always put the current index where it needs to be, in a folder named with the instanceID.
        /// </summary>
        [NotNull]
        public string LuceneIndexRootDeployPath { private get; set; }
        
        /// <summary>
        /// The path to the final destination of Lucene index files.
        /// If this isn't the leaf node of LuceneIndexDeployDepartmentRoot, then it should be.
        /// The idea is that deploying should always put the current index where it needs to be, in a folder named with the instanceID.
        /// </summary>
        [NotNull]
        public string LuceneIndexDeployPath
        {
            get { return BuildPath(LuceneIndexDeployDepartmentRoot, InstanceID); }
        }

        /// <summary>
        /// The path to the index temporary folder.
        /// The idea is that deploying should move the current index to delete folder (dateTime.Ticks) where it needs to be, 
        /// and the new instance will be placed in a folder named with the instanceID.
        /// </summary>
        [NotNull]
        public string LuceneIndexDeployPathParent
        {
            get { return LuceneIndexDeployDepartmentRoot; }
        }

        /// <summary>
        /// The root of the department's deploy Lucene index path, which should always exist. The instances will be under here.
        /// </summary>
        private string LuceneIndexDeployDepartmentRoot
        {
            get { return BuildPath(LuceneIndexDeployCountryRoot, Department); }
        }

        /// <summary>
        /// The root of the country's deploy Lucene index path, which should always exist. The departments will be under here.
        /// </summary>
        [NotNull]
        public string LuceneIndexDeployCountryRoot
        {
            get
            {
                // LuceneIndexRootDeployPath has no default, so it must be set before deploy paths
                // are read.
                return BuildPath(
                    LuceneIndexRootDeployPath,
                    LuceneIndexDeltaDeployPath,
                    CountryCode.GetCode2(Country));
            }
        }

        /// <summary>
        /// by passes instanceID to upload, fetch and download a common hierarchy for
        /// apps running dynamic opsy deploy
        /// </summary>
        [NotNull]
        public string LuceneIndexDeltaDeployPath
        {
            get { return BuildPath(PlatformParent ?? XCMIL_FOLDER); }
        }

        /// <summary>
        /// The root where SmartObject files exist.
        /// </summary>
        [NotNull]
        public string SmartObjectRootHTTPPath { private get; set; }

        /// <summary>
        /// The complete instance path to the the SmartObject files.
        /// </summary>
        [NotNull]
        public string SmartObjectInstanceHTTPPath
        {
            get { return BuildPath(SmartObjectCountryHTTPPath, InstanceID); }
        }

        /// <summary>
        /// The part of the SmartObject file path that is relative to the server.
        /// </summary>
        [NotNull]
        public string SmartObjectCountryHTTPPath
        {
            get { return BuildPath(SmartObjectRootHTTPPath, CountryCode.GetCode2(Country)); }
        }

        /// <summary>
        /// The root of the path to the SmartObject files, as it will appear on the client.
        /// </summary>
        [NotNull]
        public string URLHTTPRootPath { private get; set; }

        /// <summary>
        /// The path to the SmartObject files as it will appear on the client.
        /// </summary>
        [NotNull]
        public string URLHTTPPath
        {
            // The backslashes produced by Path.Combine are turned into forward slashes for the
            // client URL.
            get { return URLCombine(URLHTTPRootPath, CountryCode.GetCode2(Country), InstanceID); }
        }

        /* 
         * Methods for fetching all the important Paths
         */

        [CanBeNull]
        private static bool IsServer
        {
            get { return BuildType.Online == BuildOnlineEnum.OnlineServer; }
        }

        #region Helpers

        /// <summary>
        /// This is true when an instance path was found. On a server it is always true, because the
        /// path is built from InstanceID and no folder is looked up.
        /// </summary>
        [NotNull] public bool GetLuceneIndexSearchPath([NotNull] out string searchPath)
        {
            return GetLuceneIndexSearchFolderInstance(LuceneIndexDepartmentSearchPath, out searchPath);
        }

        /// <summary>
        /// The path where the Lucene index should exist for use.
        /// </summary> 
        [NotNull]
        public string GetBaseDataPath()
        {
            return GetBaseDataPath(null);
        }

        /// <summary>
        /// The path where the Lucene index should exist for use.
        /// </summary>
        [NotNull]
        public string GetBaseDataPath([CanBeNull] string department, bool throwOnNotFound = true)
        {
            string indexPath;
            if (string.IsNullOrEmpty(department))
            {
                // With no department the result is the country folder; nothing is checked on disk.
                indexPath = _isCreate ?
                    LuceneIndexCountryCreatePath :
                    LuceneIndexCountrySearchPath;
            }
            else
            {
                // This changes the Department on the object, so later department paths use this
                // value.
                this.Department = department;
                if (_isCreate)
                {
                    indexPath = LuceneIndexDepartmentCreatePath;
                }
                else if (!GetLuceneIndexSearchPath(out indexPath) && throwOnNotFound)
                {
                    throw new DirectoryNotFoundException(String.Format(@"MIL Instance Directory for {0} not found", LuceneIndexDepartmentSearchPath));
                }
                
            }
            return indexPath;
        }

        /// <summary>
        /// Get the path to the Info file.
        /// </summary>
        [NotNull]
        public string GetInfoFilePath([CanBeNull] string department)
        {
            return Path.Combine(GetBaseDataPath(department), "Info.xml");
        }

        /// <summary>
        /// Get a path to the directory for the index.
        /// </summary> 
        [NotNull]
        public string GetSearchIndexPath(string department)
        {
            return GetSearchIndexPath(department, false);
        }

        /// <summary>
        /// Get a path to the directory for the index.
        /// </summary> 
        [NotNull]
        public string GetSearchIndexPath(bool delete)
        {
            return GetSearchIndexPath(null, delete);
        }

        /// <summary>
        /// Get a path to the directory for the index.
        /// </summary> 
        [NotNull]
        public string GetSearchIndexPath([CanBeNull] string department, bool delete)
        {
            // With delete true, an existing index folder is wiped and recreated empty.
            return EnsureFolderExists(Path.Combine(GetBaseDataPath(department), "MILSearchIndex"), delete, true);
        }

        /// <summary>
        /// Get a path to the directory for the index.
        /// </summary> 
        [NotNull]
        public string GetHierarchyIndexPath(bool delete = false)
        {
            // The hierarchy lives in a department folder named "Hierarchy", so this overwrites
            // Department.
            return EnsureFolderExists(Path.Combine(GetBaseDataPath("Hierarchy"), "MILHierarchyIndex"),
                                      delete, true);
        }

        /// <summary>
        /// Get a path to the depreciation index.
        /// </summary> 
        [NotNull]
        public string GetDepreciationIndexPath(string department)
        {
            return GetDepreciationIndexPath(department, false);
        }

        /// <summary>
        /// Get a path to the depreciation index.
        /// </summary> 
        [NotNull]
        public string GetDepreciationIndexPath(bool delete)
        {
            return GetDepreciationIndexPath(null, delete);
        }

        [NotNull]
        private string GetDepreciationIndexPath([CanBeNull] string department, bool delete)
        {
            return EnsureFolderExists(Path.Combine(GetBaseDataPath(department), "MILDeprIndex"), delete, true);
        }

        /// <summary>
        /// Get a path to a department's auto-complete word index (Core.Busi's local MIL search
        /// opens it); kept beside the department's other indexes, as they are.
        /// </summary>
        [NotNull]
        public string GetAutoIndexPath(string department)
        {
            return EnsureFolderExists(Path.Combine(GetBaseDataPath(department), "MILAutoIndex"), false, true);
        }

        /// <summary>
        /// Get a path to a department's auto-complete phrase index (Core.Busi's local MIL search
        /// opens it); kept beside the department's other indexes, as they are.
        /// </summary>
        [NotNull]
        public string GetAutoPhraseIndexPath(string department)
        {
            return EnsureFolderExists(Path.Combine(GetBaseDataPath(department), "MILAutoPhraseIndex"), false, true);
        }

        /// <summary>
        /// Get a path to the directory for the index.
        /// </summary> 
        [NotNull]
        public string GetAttributeIndexPath(bool delete = false)
        {
            return EnsureFolderExists(Path.Combine(GetBaseDataPath("Hierarchy"), "MILAttributeIndex"), delete,
                                      true);
        }

        [NotNull]
        public string GetHierarchyFolderPath(bool delete = false)
        {
            return EnsureFolderExists(GetBaseDataPath("Hierarchy"), delete, true);
        }

        /// <summary>
        /// A file of line delimited guids for attributes flagged as 'Required'.
        /// </summary>
        [NotNull]
        public string GetRequiredAttributesFilePath()
        {
            return Path.Combine(GetHierarchyFolderPath(), "RequiredAttributes.dat");
        }

        /// <summary>
        /// A file detailing attribute type replacements for attribute with type="T" to type="B, I, ..."
        /// </summary>
        [NotNull]
        public string GetTypeReplacementsFilePath()
        {
            return Path.Combine(GetHierarchyFolderPath(), "TypeReplacements.dat");
        }

        /// <summary>
        /// The hierarchy download file, prefixed with the language code for languages other than English.
        /// </summary>
        [NotNull]
        public string GetHierarchyDownloadFilePath(string languageCode = null)
        {
            // "en" in any case, null or empty gives Hierarchy.dat; any other code gives, for
            // example, "fr_Hierarchy.dat".
            return Path.Combine(GetHierarchyFolderPath(), string.IsNullOrEmpty(languageCode) || languageCode.ToLower()=="en"
                ? "Hierarchy.dat" : string.Format("{0}_{1}", languageCode, "Hierarchy.dat"));
        }

        [NotNull]
        public string EnsureFolderExists([NotNull] string path, bool delete, bool create)
        {
            // An empty path is returned as is, so nothing is created at the current directory.
            if (String.IsNullOrEmpty(path))
                return path;

            if (!Directory.Exists(path))
            {
                if (create)
                    Directory.CreateDirectory(path);
            }
            else if (delete)
            {
                // This is a recursive delete: everything below the path is lost before the folder
                // is recreated.
                Directory.Delete(path, true);
                if (create)
                    Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// Given a directory containing many related instanced folders (instanceIDs are the dirname), find the most recent by instanceDt
        /// </summary>
        /// <param name="basePath">The full path to the parent directory.</param>
        /// <returns>Returns the full path to the desired folder.</returns>
        private static string MostRecentExistingInstance([NotNull] string basePath)
        {
            // The result is empty if the base path is missing or unreadable, or if no subfolder
            // holds a valid instance ID.
            var mostRecentPath = string.Empty;

            try
            {
                var instancePaths = GetDirectories(basePath);
                var timeStamp = new DateTime(0);
                foreach (var path in instancePaths)
                {
                    DateTime instanceDt;
                    string instanceId;
                    // Folders with an extension, such as ".inprogress" ones, are skipped. The
                    // newest is picked by the time decoded from the ID, not by string order.
                    if (string.IsNullOrEmpty(Path.GetExtension(path)) &&
                        GetInstanceFromPath(path, out instanceId, out instanceDt) && instanceDt.Ticks > timeStamp.Ticks)
                    {
                        mostRecentPath = path;
                        timeStamp = instanceDt;
                    }
                }
            }
            catch
            {
                // ignored
            }
            return mostRecentPath;
        }

        private static string[] GetDirectories([NotNull] string basePath)
        {
            return Directory.GetDirectories(basePath);
        }

        /// <summary>
        /// Using the base path generate a path to the MIL Instance folder. Return false if no instance folder was found, true otherwise.
        /// </summary>
        /// <param name="basePath">Base directory path.</param>
        /// <param name="instancePath">The hoped for folder destination, and the result of the method.</param>
        /// <returns></returns>
        private bool GetLuceneIndexSearchFolderInstance([NotNull] string basePath, out string instancePath)
        {
            // A server trusts InstanceID without checking disk; clients search for the newest
            // instance.
            instancePath = IsServer ? Path.Combine(basePath, InstanceID) : MostRecentExistingInstance(basePath);
            return !string.IsNullOrEmpty(instancePath);
        }

        /// <summary>
        /// Paths are used differently and in different places within XCMil. This is a concenience method for cleaning up the functions above.
        /// </summary>
        /// <param name="paramlist"></param>
        /// <returns>Path</returns>
        [NotNull]
        private static string BuildPath([NotNull] params string[] paramlist)
        {
            return Path.Combine(paramlist);
        }

        /// <summary>
        /// A method for combining paths to make a URL path.
        /// </summary>
        /// <param name="paramlist"></param>
        /// <returns>URL path</returns>
        [NotNull]
        public string URLCombine([NotNull] params string[] paramlist)
        {
            var result = Path.Combine(paramlist);
            result = result.Replace('\\', '/');
            return result;
        }

        [CanBeNull] public static string GetDepartmentIDFromPath(string departmentPath)
        {
            var pathParts = departmentPath.Split(new[] { '\\', '/' });
            var index = GetCountryIndexFromPathParts(pathParts);
            // The segment after the first one that parses as a country code is taken as the
            // department. Null means no country segment or nothing after it.
            if (index == -1 || (index + 1 >= pathParts.Length))
            {
                return null;
            }

            return pathParts[index + 1];
        }

        private static int GetCountryIndexFromPathParts(string[] pathParts)
        {
            for (int index = 0; index < pathParts.Length; index++)
            {
                var part = pathParts[index];
                // Any segment that happens to match a code counts, so an earlier folder named like
                // a code would be chosen instead.
                var country = CountryCode.GetFromCode(part);
                if (country != CountryType.UNKNOWN)
                {
                    return index;
                }
            }

            return -1;
        }

        public static bool IsInstanceFolderPath(string instancePath)
        {
            var instanceID = Path.GetFileName(instancePath);
            DateTime dt;
            return SysConvert.InstanceIDToDateTime(instanceID, out dt);
        }

        public static bool GetInstanceFromPath(string path, out string instanceID, out DateTime instanceDt)
        {
            // The first path segment that decodes as an instance ID wins, whatever its position.
            var pathParts = path.Split(new[] { '\\', '/' });
            foreach (var part in pathParts)
            {
                if (SysConvert.InstanceIDToDateTime(part, out instanceDt))
                {
                    instanceID = part;
                    return true;
                }
            }

            instanceDt = DateTime.MinValue;
            instanceID = null;
            return false;
        }

        /// <summary>
        /// Knowing your folder structure you can get the index instance from a search oprerration
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public string GetInstanceIDFromLuceneSearchPath()
        {
            string path;
            if (GetLuceneIndexSearchFolderInstance(LuceneIndexDepartmentSearchPath, out path))
            {
                // GetFileNameWithoutExtension drops anything after a dot in the folder name.
                return Path.GetFileNameWithoutExtension(path);
            }

            return string.Empty;
        }

        [CanBeNull]
        public static string GetDepartmentInstancePathFromIndexPath(string instanceIndexPath)
        {
            // This just takes the parent folder, so it relies on the instance\index nesting.
            return Path.GetDirectoryName(instanceIndexPath);
        }

        [CanBeNull]
        public static string GetDepartmentPathFromInstancePath(string instancePath)
        {
            return Path.GetDirectoryName(instancePath);
        }
        #endregion
    }
}
