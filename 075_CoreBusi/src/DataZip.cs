/*
 * Extracts chosen subtrees of a packed archive into local folders, and unpacks a separate help
 * archive on a worker thread. Each public unzip method loads the main archive into the shared _zip
 * the first time it is needed. It then narrows _zip with SetFilter to one top-level folder,
 * extracts it, and repeats the extraction for a company subfolder so the overrides follow the base
 * files. Some steps save a flag in SetupIni when they succeed and return early once it is set, so
 * a finished step runs once and a failed one runs again next time. Progress reporting is hooked up
 * only if Progress is set before the archive is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Sys;

namespace Core.Busi
{
    public class DataZip
    {
        #region Constants

        /// <summary>
        /// Name of the main archive, joined to the caller's folder by Open; the help archive below
        /// is loaded on its own by HelpZipThreadProc.
        /// </summary>
        private const string _filename = "xwblock.xwz";
        private const string _helpFilename = "rttblock.xwz";

        private const string _core = "core";
        private const string _company = "company";
        private const string _data = "data";
        private const string _itemHierarchy = "itemhierarchy";
        private const string _xml_data = "xml data";
        private const string _restore = "restore";
        private const string _ixrerio = "ixrerio";
        private const string _help = "help";

        private const string _profiles = "profiles";

        private const string _xcentral = "xcentral";
        private const string _inbox = "inbox";

        /// <summary>
        /// The four profile-table file names; UnzipProfileTable extracts just these from the
        /// restore folder, and the static RemoveProfileTable deletes them, so both always agree on
        /// the set.
        /// </summary>
        private static readonly List<string> _profileTableVariations = new List<string>(new string[] {"profiles.tbl", "profiles.ixf", "profiles_data.xml", "profiles_schema.xml"});

        #endregion

        #region Member Variables

        /// <summary>
        /// Shared archive, loaded at most once per instance; because its filter is stateful, each
        /// method calls SetFilter right before every UnzipAll or Unzip.
        /// </summary>
        private XactZip _zip;

        /// <summary>
        /// Used to build entry prefixes such as "core\data\" on Windows, so prefixes follow the
        /// platform separator.
        /// </summary>
        private readonly char SLASH = Path.DirectorySeparatorChar;

        #endregion

        /// <summary>
        /// Static, so it reflects the help unzip of any instance; true only while HelpZipThreadProc
        /// is running.
        /// </summary>
        public static bool IsUnzipping { get; private set; }

        #region Private Methods

        /// <summary>
        /// Builds the localized "file does not exist" message returned as the failure reason.
        /// </summary>
        private static string NotExist([NotNull] string fullname)
        {
            return RS.FILE_DOESNT_EXIST(fullname);
        }

        public bool Open([NotNull] string path, out string reason)
        {
            return Open(_filename, path, out reason);
        }

        /// <summary>
        /// Returns false with a reason when the file is missing, when XactZip.Load fails or when
        /// anything throws; _zip is assigned before Load, so after a failed load it is non-null but
        /// may not be usable.
        /// </summary>
        private bool Open([NotNull] string file_name, [NotNull] string path, out string reason)
        {
            try
            {
                string fullname = Path.Combine(path, file_name);
                var information = new FileInfo(fullname);
                if (!information.Exists)
                {
                    reason = NotExist(information.FullName);
                    return false;
                }

                _zip = new XactZip();
                if (!_zip.Load(fullname, out reason))
                    return false;

                // The handler is attached only here, so setting Progress after the first Open has
                // no effect on _zip.
                if (_progress != null)
                    _zip.ProgressHandlerFunction = ProgressHandler;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Extracts the subtree base\company\companyID\ into the same destination as the base pass,
        /// so it always runs after that pass; for example "core\data" gives the filter
        /// "core\data\company\&lt;id&gt;\". A null companyID joins as an empty string.
        /// </summary>
        private bool CheckForCompanyOverrides([NotNull] string path, [NotNull] string relativeBasePath, string companyID, out string reason)
        {
            try
            {
                // Handle overrides for this company, if they exist
                _zip.SetFilter(relativeBasePath.Trim(SLASH) + SLASH + _company + SLASH + companyID + SLASH, null, null);
                if (!_zip.UnzipAll(path, out reason))
                    return false;
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Shared body of UnzipCoreFiles and UnzipCoreDataFiles, picked by the flag; the two modes
        /// differ in filter root, excluded company folders and destination.
        /// </summary>
        private bool UnzipCoreOrDataFiles(bool unzipCoreFiles, [NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            string coreData = _core + SLASH + _data;
            if (unzipCoreFiles)
            {
                // Core mode takes "core\" but leaves out "core\data\" (handled by data mode) and
                // "core\company\" (handled by the override pass), and writes into path\core.
                var exlusions = new List<string> {coreData + SLASH, _core + SLASH + _company + SLASH};
                _zip.SetFilter(_core + SLASH, null, exlusions);

                string pathToFiles = Path.Combine(path, _core);
                if (!_zip.UnzipAll(pathToFiles, out reason))
                    return false;

                if (!CheckForCompanyOverrides(pathToFiles, _core, companyID, out reason))
                    return false;
            }
            else
            {
                // Data mode takes "core\data\" without its company folder and writes into
                // path\core\data.
                var exlusions = new List<string> {coreData + SLASH + _company + SLASH};
                _zip.SetFilter(coreData + SLASH, null, exlusions);

                string pathToFiles = Path.Combine(path, coreData);

                if (!_zip.UnzipAll(pathToFiles, out reason))
                    return false;

                if (!CheckForCompanyOverrides(pathToFiles, coreData, companyID, out reason))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Skips the work and reports success once the "UnzipCore" flag is set; the flag is written
        /// only after the base and override passes both succeed.
        /// </summary>
        public bool UnzipCoreFiles([NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            var setupIni = new SetupIni(true);
            if (setupIni.IsValueYes("UnzipCore"))
            {
                reason = null;
                return true;
            }

            bool ret = UnzipCoreOrDataFiles(true, zipPath, path, companyID, out reason);
            if (!ret)
                return false;

            setupIni.SetBoolValue("UnzipCore", true);

            return true;
        }

        public bool UnzipCoreDataFiles([NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            var setupIni = new SetupIni(false);
            if (setupIni.IsValueYes("UnzipCoreData"))
            {
                reason = null;
                return true;
            }

            bool ret = UnzipCoreOrDataFiles(false, zipPath, path, companyID, out reason);
            if (!ret)
                return false;

            setupIni.SetBoolValue("UnzipCoreData", true);

            return true;
        }

        /// <summary>
        /// The ixrerio tree is extracted without its company and profiles folders; profiles go to a
        /// different place through UnzipProfileFiles.
        /// </summary>
        public bool UnzipXm8Files([NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            var setupIni = new SetupIni(false);
            if (setupIni.IsValueYes("UnzipJalterel"))
            {
                reason = null;
                return true;
            }

            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            var exlusions = new List<string>
                                {
                                    _ixrerio + SLASH + _company + SLASH,
                                    _ixrerio + SLASH + _profiles + SLASH
                                };
            _zip.SetFilter(_ixrerio + SLASH, null, exlusions);

            string pathToFiles = Path.Combine(path, _ixrerio);

            if (!_zip.UnzipAll(pathToFiles, out reason))
                return false;

            if (!CheckForCompanyOverrides(pathToFiles, _ixrerio, companyID, out reason))
                return false;

            string inbox;
            // Profiles are unpacked into path\xcentral\inbox unless the command line has
            // NotUpdateProfileFiles; a profile failure returns false before the "UnzipJalterel"
            // flag is saved, so the whole step runs again later.
            if (!XwCommandLine.Contains(ParameterID.NotUpdateProfileFiles))
            {
                inbox = Path.Combine(Path.Combine(path, _xcentral), _inbox);
                if (!UnzipProfileFiles(zipPath, inbox, companyID, out reason))
                    return false;
            }

            setupIni.SetBoolValue("UnzipJalterel", true);

            return true;
        }

        /// <summary>
        /// Extracts the whole xcentral tree into path\xcentral, with no exclusions and no company
        /// override pass.
        /// </summary>
        public bool UnzipXcentralFiles([NotNull] string zipPath, [NotNull] string path, out string reason)
        {
            var setupIni = new SetupIni(false);
            if (setupIni.IsValueYes("UnzipXactCentral"))
            {
                reason = null;
                return true;
            }

            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            _zip.SetFilter(_xcentral + SLASH, null, null);

            if (!_zip.UnzipAll(Path.Combine(path, _xcentral), out reason))
                return false;

            setupIni.SetBoolValue("UnzipXactCentral", true);

            return true;
        }

        /// <summary>
        /// Has no SetupIni flag, so it extracts every time it is called; the "ixrerio\profiles\"
        /// tree goes straight into path, followed by the company overrides.
        /// </summary>
        public bool UnzipProfileFiles([NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            string xm8Profiles = _ixrerio + SLASH + _profiles;
            var exlusions = new List<string> {xm8Profiles + SLASH + _company + SLASH};
            _zip.SetFilter(xm8Profiles + SLASH, null, exlusions);

            if (!_zip.UnzipAll(path, out reason))
                return false;

            if (!CheckForCompanyOverrides(path, xm8Profiles, companyID, out reason))
                return false;

            reason = null;

            return true;
        }

        /// <summary>
        /// Guard on the "UnzipXml" flag around UnzipXmlDataFilesDirect, which callers may use to
        /// extract whatever the flag says.
        /// </summary>
        public bool UnzipXmlDataFiles(bool restoredDatabase, [NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            var setupIni = new SetupIni(true);
            if (setupIni.IsValueYes("UnzipXml"))
            {
                reason = null;
                return true;
            }

            if (!UnzipXmlDataFilesDirect(restoredDatabase, zipPath, path, companyID, out reason))
                return false;

            setupIni.SetBoolValue("UnzipXml", true);

            return true;
        }

        public bool UnzipXmlDataFilesDirect(bool restoredDatabase, [NotNull] string zipPath, [NotNull] string path, string companyID, out string reason)
        {
            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            var exlusions = new List<string> { _xml_data + SLASH + _company + SLASH };
            _zip.SetFilter(_xml_data + SLASH, null, exlusions);

            if (!_zip.UnzipAll(path, out reason))
                return false;

            // Pickup profile table for IXRERIO/XOS if not restoring on RT
            if (!restoredDatabase)
            {
                _zip.SetFilter(_restore + SLASH, null, null);
                if (!_zip.UnzipAll(path, out reason))
                    return false;
            }

            if (!CheckForCompanyOverrides(path, _xml_data, companyID, out reason))
                return false;

            return true;
        }

        /// <summary>
        /// Uses Unzip with the name list rather than UnzipAll, so only the four profile-table names
        /// under "restore\" are taken; reason is a ref parameter and is set to null on success.
        /// </summary>
        public bool UnzipProfileTable([NotNull] string zipPath, [NotNull] string path, ref string reason)
        {
            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            _zip.SetFilter(_restore + SLASH, _profileTableVariations, null);
            if (!_zip.Unzip(path, out reason))
                return false;

            reason = null;
            return true;
        }

        /// <summary>
        /// Missing names are skipped, so calling it twice is harmless; on an exception the loop
        /// stops, files already deleted stay deleted, and false is returned. On success reason is
        /// left unchanged.
        /// </summary>
        public static bool RemoveProfileTable([NotNull] string path, ref string reason)
        {
            try
            {
                foreach (var variation in _profileTableVariations)
                {
                    if (variation == null)
                        continue;

                    string fullname = Path.Combine(path, variation);
                    if (!File.Exists(fullname))
                        continue;

                    File.Delete(fullname);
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
        /// Extracts only core\data\itemhierarchy without its company folder and runs no override
        /// pass.
        /// </summary>
        public bool UnzipItemHierarchyFiles([NotNull] string zipPath, [NotNull] string path, out string reason)
        {
            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            string item_hierarchy = _core + SLASH + _data + SLASH + _itemHierarchy;
            var exlusions = new List<string> {item_hierarchy + SLASH + _company + SLASH};
            _zip.SetFilter(item_hierarchy + SLASH, null, exlusions);

            if (!_zip.UnzipAll(path, out reason))
                return false;

            reason = null;

            return true;
        }

        // Used to download files for online mode
        public bool UnzipFilesForOnline([NotNull] string zipPath, [NotNull] string path, out string reason)
        {
            if (_zip == null)
            {
                // Load up zip file
                if (!Open(zipPath, out reason) || _zip == null)
                    return false;
            }

            try
            {
                // Maps each entry path with its company level removed to the company names found
                // for it; the empty key marks the shared copy.
                var map = GetTargetFilesForOnline();

                foreach (var pair in map)
                {
                    // there will be cases where no suffix is supplied (-xyz in this case is the value):
                    // theKey = "-xyz-/xml data/Company/clmreports/cla effective 20100112/TOC_LETTHR.xml
                    // path=" "xdev/service/company/"
                    // folder = -xyz-
                    // theValue = "TOC_LETTHR.xml"
                    // dir = O:\xdev\service\company\-xyz-\xml data\Company\claImportReports\cla effective 20100112
                    // file = O:\xdev\service\company\-xyz-\xml data\Company\claImportReports\cla effective 20100112\TOC_LETTHR.xml

                    string folder = "-";
                    // Each company copy goes to path\<company>\<dependency>, with the company name
                    // kept as written; the folder name gathers the lower-cased names, for example
                    // keys "Acme" and "Beta" give "-acme-beta-", in the inner dictionary's
                    // enumeration order.
                    foreach (var kvp in pair.Value)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key))
                        {
                            folder += kvp.Key.ToLower();
                            folder += "-";

                            if (!ExtractOne(_zip, path, kvp.Key, pair.Key, kvp.Value, out reason))
                                return false;
                        }
                    }

                    String str;
                    // The shared copy is written under the built folder, using its own entry path
                    // as both the relative target and the entry to read; with no company keys the
                    // folder is just "-".
                    if (pair.Value.TryGetValue(string.Empty, out str))
                    {
                        if (!ExtractOne(_zip, path, folder, str, str, out reason))
                            return false;
                    }
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Lists every entry and groups them by their path with the company part removed, keyed in
        /// an inner dictionary by company name.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> GetTargetFilesForOnline()
        {
            SysDictionary<string> localFiles, relativePathForLocals;
            _zip.GetAllItems(out localFiles, out relativePathForLocals);

            // boker entry                                              
            // \_DataDev\service\company\-booker-\core\customdependencies\pkgrepository\U32LQH12.zip
            // \_DataDev\service\company\\voucher\data\schema\voucher.xsd

            var result = new Dictionary<string, Dictionary<string, string>>();

            foreach (var filepath in localFiles)
            {
                var split = filepath.Split('\\', '/');

                var containsCompanySection = false;
                var target = string.Empty;
                var buffer = new List<string>();

                // Only the third-last segment is checked for "company", case-insensitively. For
                // "a/b/company/acme/f.xml", index 2 matches, index 3 "acme" becomes the target,
                // and the key is "a\b\f.xml"; for "a/b/c/f.xml" nothing matches, the key is
                // "a\b\c\f.xml" and the target is empty.
                for (int i = 0; i < split.Length; ++i)
                {
                    if (i == split.Length - 3)
                    {
                        if (string.Compare(split[i], _company, StringComparison.InvariantCultureIgnoreCase) == 0)
                        {
                            containsCompanySection = true;
                        }
                        else
                        {
                            buffer.Add(split[i]);
                        }
                    }
                    else if (i == split.Length - 2)
                    {
                        if (containsCompanySection)
                        {
                            target = split[i];
                        }
                        else
                        {
                            buffer.Add(split[i]);
                        }
                    }
                    else
                    {
                        buffer.Add(split[i]);
                    }
                }

                var dependency = string.Join("\\", buffer.ToArray());

                Dictionary<string, string> set;
                if (!result.TryGetValue(dependency, out set))
                {
                    set = new Dictionary<string, string>();
                    result.Add(dependency, set);
                }

                // Two entries with the same key and target make Add throw; UnzipFilesForOnline
                // catches it and returns false with the message.
                set.Add(target, filepath);
            }

            return result;
        }

        /// <summary>
        /// Makes any missing parent folders, then writes the entry's bytes to the target, replacing
        /// an existing file, and turns any exception into false plus its message.
        /// </summary>
        private static bool ExtractOne(XactZip zip, string path, string folder, string relativePath, string pathInZip, out string reason)
        {
            try
            {
                string fullpath = Path.Combine(path, folder, relativePath);
                string directoryName = Path.GetDirectoryName(fullpath);
                SysFile.CreateDirectoryIfNotExist(directoryName, true);

                File.WriteAllBytes(fullpath, zip.ReadFile(pathInZip));
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Orders the folders found under path: the shared "-" folder first, then every "-" folder
        /// that does not contain "-&lt;companyType&gt;-", then the plain companyType folder last;
        /// other folders are ignored. For companyType "acme", "-acme-beta-" is skipped and "-beta-"
        /// is kept. Name matching is case-sensitive.
        /// </summary>
        public static bool GetFoldersToProcess([NotNull] string path, [NotNull] string companyType, out List<string> folders, out string reason)
        {
            folders = new List<string>();

            try
            {
                string companyWithSuffix = string.Format("-{0}-", companyType);

                string sharedFolder = null;
                string companyFolder = null;

                var di = new DirectoryInfo(path);

                foreach (var item in di.GetDirectories())
                {
                    var folder = item.Name;
                    if (folder == "-")
                    {
                        sharedFolder = folder;
                    }
                    else if (folder == companyType)
                    {
                        companyFolder = folder;
                    }
                    else if (folder.StartsWith("-") && !folder.Contains(companyWithSuffix))
                    {
                        folders.Add(folder);
                    }
                }

                // Insert ourselves at front of the list, so generic folder doesn't stomp us
                if (sharedFolder != null)
                {
                    folders.Insert(0, sharedFolder);
                }

                if (companyFolder != null)
                {
                    folders.Add(companyFolder);
                }
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Maps the resolved resource culture to a help folder name, for example "fr-CA" to
        /// "culturefre"; any culture not listed falls back to "culture".
        /// </summary>
        public static string GetCultureFolder(string culture)
        {
            switch (ResourceBase.CultureToResourceCulture(culture))
            {
                case "en-US":
                case "en-GB":
                    return "cultureeng";

                case "fr-CA":
                    return "culturefre";

                case "es-MX":
                    return "culturespa";

                case "nl-NL":
                    return "culturedut";
            }

            return "culture";
        }

        /// <summary>
        /// Bundles both paths into one object, since the worker thread's start routine takes a
        /// single argument.
        /// </summary>
        private class HelpUnzipParams
        {
            internal string _zipPath;
            internal string _baseHelpPath;
        }

        /// <summary>
        /// Runs on the worker thread with its own XactZip, so it does not touch _zip; incomplete
        /// arguments end the run quietly before IsUnzipping is set.
        /// </summary>
        private void HelpZipThreadProc(object objParam)
        {
            // Unpack parameters
            HelpUnzipParams unzipParams = objParam as HelpUnzipParams;
            if (unzipParams == null)
                return;

            if (unzipParams._baseHelpPath == null || unzipParams._zipPath == null)
                return;

            bool success = false;
            IsUnzipping = true;
            try
            {
                string destination = Path.Combine(unzipParams._baseHelpPath, _help);
                SysFile.CreateDirectoryIfNotExist(destination, false);

                string reason;
                // Load up zip file
                var helpZip = new XactZip();
                // A failed load returns at once, but the finally block still logs the result as
                // false and clears IsUnzipping.
                if (!helpZip.Load(Path.Combine(unzipParams._zipPath, _helpFilename), out reason))
                    return;

                if (_progress != null)
                    helpZip.ProgressHandlerFunction = ProgressHandler;

                Log.WriteLog(LogLevel.Message, "Start unzipping helps to '{0}'", destination);

                // Determine the subpath being requested
                helpZip.SetFilter(_help + SLASH, null, null);
                {
                    success = helpZip.UnzipAll(destination, out reason);
                }
            }
            catch (Exception ex)
            {
// ReSharper disable UnusedVariable
                Type t = ex.GetType();
            }
            finally
            {
                Log.WriteLog(LogLevel.Message, "Stop unzipping helps.  Result = {0}", success);
                
                IsUnzipping = false;
            }
        }

        /// <summary>
        /// Starts the worker and returns true right away with a null reason; the outcome shows only
        /// in the log and through IsUnzipping, which turns true only once the worker has begun.
        /// </summary>
        public bool UnzipAllCulturesHelpFiles(string zipPath, string baseHelpPath, out string reason)
        {
            reason = null;

            // These get unpacked on a worker thread so the user can start o/l and have the
            // helps extracted in the background

            var unzipParams = new HelpUnzipParams {_zipPath = zipPath, _baseHelpPath = baseHelpPath};
            CoreThread.Start("Fendanex Unzip Help", unzipParams, HelpZipThreadProc);

            return true;
        }

        /// <summary>
        /// Maps zip callbacks onto the progress sink: a call with current 0 begins a run of total
        /// steps, each call sets the item name and value, and current equal to total ends it, so
        /// with total 10 the calls for 0 and 10 open and close the display. The abort flag is never
        /// set.
        /// </summary>
        private void ProgressHandler(XactZip zip, int current, string currentName, int total, ref bool abort)
        {
            // to avoid multiple tests for null within this method
            if (_progress == null)
                return;

            if (current == 0)
            {
                ProgressHelpers.Begin(_progress, RS.UNPACKING_1_PARAM("").TrimEnd(' '), total);
            }

            ProgressHelpers.CurrentItem(_progress, currentName);
            ProgressHelpers.SetValue(_progress, current);

            if (current == total)
            {
                ProgressHelpers.End(_progress);
            }
        }

        #endregion

        #region Public Properties

        private IDynamicProgress _progress;

        /// <summary>
        /// Must be assigned before the archive is loaded for the zip progress callbacks to reach
        /// it.
        /// </summary>
        public IDynamicProgress Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        #endregion
    }
}
