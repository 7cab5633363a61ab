/*
 * Static helpers for stored version numbers, the recycle bin and the language list. Code versions
 * come from BuildNo.MAJOR_VERSION and ApplicationData.VersionControl; data versions live in
 * GlobalData as text, each with a CRC kept in a TextDoc beside it, and a stored value counts only
 * while its CRC matches. A separate data version in InstanceData carries no CRC. Recycle bins
 * detached from tables leave their logs in one static buffer until it is cleared.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
    public class Utils
    {
        /// <summary>
        /// Shared by every caller for the life of the process; it only grows until
        /// DeleteRecycleBinErrorLog clears it.
        /// </summary>
        [NotNull]
        static readonly StringBuilder _recycleBinLog = new StringBuilder();

        #region VERSION CONTROL
        /// <summary>
        /// The major and minor entries share the VersionControl type and differ only by these
        /// codes.
        /// </summary>
        private const string VERSION_CONTROL_MAJOR = "Major";
        private const string VERSION_CONTROL_MINOR = "";
        
        public static int GetVersionControl([NotNull] ICoreState coreState, bool addIfNotExist)
        {
            // When adding is allowed, the code's own minor version is stored if no entry exists.
            return GetVersionControl(coreState, VERSION_CONTROL_MINOR, addIfNotExist ? ApplicationData.VersionControl : null);
        }
        
        private static int GetVersionControlMajor([NotNull] ICoreState coreState, bool addIfNotExist)
        {
            return GetVersionControl(coreState, VERSION_CONTROL_MAJOR, addIfNotExist ? BuildNo.MAJOR_VERSION : null);
        }

        private static int GetVersionControl([NotNull] ICoreState coreState, [NotNull] string code, [CanBeNull] string valueToAdd)
        {
            XactDoc xactDoc;
            string data;
            int version;
            // A stored value is returned only if it parses as an int and the TextDoc text equals
            // its CRC; an entry that fails either check gives -1 and is not rewritten.
            if (coreState.CoreTables.GlobalData.Get(GlobalDataType.VersionControl, code, out data, out xactDoc))
            {
                if (int.TryParse(data, out version))
                {
                    var textDoc = new TextDoc();
                    if (xactDoc != null) textDoc.CloneReferenceFrom(xactDoc);
                    // The CRC also depends on whether the company type is Central, so an entry
                    // written under one type does not verify under the other.
                    if (data != null && Convert.ToUInt32(textDoc.Text) == CRCClass.GetCRC(data, (uint)version, coreState.CompanyType == CompanyTypeEnum.Central))
                        return version;
                }
            }
            else if (valueToAdd != null)
            {
                var versionToAdd = Convert.ToInt32(valueToAdd);
                if (SetVersionControl(coreState, versionToAdd, code)) return versionToAdd;
            }
            return -1;
        }

        public static bool SetVersionControl([NotNull] ICoreState coreState, int version)
        {
            return SetVersionControl(coreState, version, VERSION_CONTROL_MINOR);
        }

        public static bool SetVersionControlMajor([NotNull] ICoreState coreState, int version)
        {
            return SetVersionControl(coreState, version, VERSION_CONTROL_MAJOR);
        }
        
        private static bool SetVersionControl([NotNull] ICoreState coreState, int version, [NotNull] string code)
        {
            var data = version.ToString(CultureInfo.InvariantCulture);
            // The stored text and the CRC are both built from the invariant-culture string,
            // matching the check in GetVersionControl.
            var xactDoc = new TextDoc { Text = CRCClass.GetCRC(data, (uint) version, coreState.CompanyType == CompanyTypeEnum.Central).ToString(CultureInfo.InvariantCulture) };
            return coreState.CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.VersionControl, code, data, xactDoc);
        }

        public static void GetVersionInfo([NotNull] ICoreState coreState, out int codeMajor, out int codeMinor, out int dataMajor, out int dataMinor, bool addIfNotExist)
        {
            codeMajor = Convert.ToInt32(BuildNo.MAJOR_VERSION);
            codeMinor = Convert.ToInt32(ApplicationData.VersionControl);
            // Each data value is -1 when its entry is missing and not added, or fails
            // verification.
            dataMajor = GetVersionControlMajor(coreState, addIfNotExist);
            dataMinor = GetVersionControl(coreState, addIfNotExist);
        }
        
        public static int CompareCodeToDataVersion(int codeMajor, int codeMinor, int dataMajor, int dataMinor, [CanBeNull] out string reason)
        {
            // Major decides first and minor only on a tie; the result is the raw difference, not
            // -1/0/1. Code 3.5 against data 3.7 gives -2 and "Code version (3.5) is less than data
            // version (3.7)".
            var res = codeMajor - dataMajor;
            if (res == 0)
                res = codeMinor - dataMinor;
            reason = null;
            if (res != 0)
            {
                var codeCompare = res > 0 ? "greater than" : "less than";
                reason = string.Format("Code version ({0}.{1}) is {2} data version ({3}.{4})", codeMajor, codeMinor,
                    codeCompare, dataMajor, dataMinor);
            }
            return res;
        }

        public static int CompareCodeToDataVersion([NotNull] ICoreState coreState, bool addIfNotExist, [CanBeNull] out string reason)
        {
            int codeMajor, codeMinor, dataMajor, dataMinor;
            GetVersionInfo(coreState, out codeMajor, out codeMinor, out dataMajor, out dataMinor, addIfNotExist);
            return CompareCodeToDataVersion(codeMajor, codeMinor, dataMajor, dataMinor, out reason);
        }

        public static int GetDataVersion(ICoreTables coreTables)
        {
            XactDoc xactDoc;
            string data;
            int version;
            // -1 when coreTables is null, the entry is missing or its text is not a number.
            if (coreTables != null)
                if (coreTables.InstanceData.Get(InstanceDataType.DataVersion, string.Empty, out data, out xactDoc))
                    if (int.TryParse(data, out version))
                        return version;
            return -1;
        }

        public static bool SetDataVersion(int version, ICoreTables coreTables)
        {
            // False only when coreTables is null or AddOrUpdate fails.
            if (coreTables != null)
                return coreTables.InstanceData.AddOrUpdate(null, InstanceDataType.DataVersion, string.Empty,
                    version.ToString(CultureInfo.InvariantCulture), null);
            return false;
        }
        #endregion

        #region RECYCLE BIN
        public static bool GetRecycleBinDoc(ICoreTables coreTables, out RecycleBinDoc recycleBinDoc)
        {
            // A doc is always returned; a null coreTables gives true with an empty doc, and a
            // stored entry with no document leaves it empty too.
            recycleBinDoc = new RecycleBinDoc();
            
            if (coreTables != null)
            {
                XactDoc xactDoc;
                if (coreTables.InstanceData.Get(InstanceDataType.RecycleBin, out xactDoc))
                {
                    if (xactDoc != null) recycleBinDoc.CloneReferenceFrom(xactDoc);
                }
                else // Set to default if not set yet
                {
                    // Defaults are a ProjRecycle folder under Paths.LocalDataXm8Path and 7 days;
                    // the folder is created best effort before the defaults are stored.
                    recycleBinDoc.Path = Paths.LocalDataXm8Path + "\\ProjRecycle\\";
                    recycleBinDoc.NumDays = 7;
                    try
                    {
                        // Ensure Recycle Bin folder exists
                        if (!Directory.Exists(recycleBinDoc.Path))
                            Directory.CreateDirectory(recycleBinDoc.Path);
                    }
                    catch { } // Fail silently

                    if (!coreTables.InstanceData.AddOrUpdate(false, InstanceDataType.RecycleBin, recycleBinDoc))
                        return false; // No point continuing if we cannot add to database
                }
            }
            
            return true;
        }

        // NOTE: Destination path in recycle bin doc should already have been checked by now. This is done to prevent duplicate effort in the database table
        public static bool SetRecycleBinDoc(ICoreTables coreTables, RecycleBinDoc recycleBinDoc)
        {
            // A null coreTables counts as success without storing anything.
            if (coreTables != null)
                if (!coreTables.InstanceData.AddOrUpdate(null, InstanceDataType.RecycleBin, recycleBinDoc))
                    return false;
            return true;
        }

        public static void EnableRecycleBin(ICoreState coreState, ITable table)
        {
            // Null arguments are ignored; each call builds a new bin from
            // RecycleBinFactory.Current, replacing the table's current bin.
            if (coreState != null && table != null)
            {
                // The recycle bin is attached only when the ProjectRecycleBin feature is
                // available; otherwise the table's current bin is left as it is.
                if (coreState.IsAvailable(AvailableEnum.ProjectRecycleBin))
                    table.RecycleBin = RecycleBinFactory.Current.CreateRecycleBin(coreState.CoreTables);
            }
        }

        public static void DisableRecycleBin(ITable table)
        {
            if (table != null)
            {
                // The bin is detached first, and its log is kept only for builds that are not
                // online, adding to logs of bins detached earlier.
                var recycleBin = table.RecycleBin;
                table.RecycleBin = null;
                if (recycleBin != null && BuildType.Online == BuildOnlineEnum.NotOnline)
                {
                    var log = recycleBin.GetLog();
                    if (log != null && log.Length > 0)
                        _recycleBinLog.Append(log);
                }
            }
        }

        public static string GetRecycleBinErrorLog()
        {
            // Reading leaves the buffer as it is; DeleteRecycleBinErrorLog empties it.
            return _recycleBinLog.ToString();
        }

        public static void DeleteRecycleBinErrorLog()
        {
            _recycleBinLog.Clear();
        }
        #endregion

        /// <summary>
        /// Loads the languages this installation offers (culture code -> display name) and hands
        /// them on with the entry of the current UI culture as the selected one; when that culture
        /// is not listed, the first entry is selected (an empty pair for an empty list).
        /// Named by 041's and 103's language pickers, which no version of the class held.
        /// </summary>
        public static void GetCurrentEnvironmentLanguagesWithDefaultSelectedAync([NotNull] ICoreState coreState,
            [NotNull] Action<System.Collections.Generic.Dictionary<string, string>, System.Collections.Generic.KeyValuePair<string, string>> onComplete)
        {
            // Everything happens inside the callback; null records give an empty dictionary and a
            // default pair.
            coreState.LanguageMethods.GetAvailableLanguagesAsync(false, records =>
            {
                var languages = new System.Collections.Generic.Dictionary<string, string>();
                var selected = new System.Collections.Generic.KeyValuePair<string, string>();
                if (records != null)
                {
                    foreach (LanguageRecord record in records)
                    {
                        // A repeated code keeps the first display name it came with.
                        if (languages.ContainsKey(record.Code))
                            continue;
                        languages.Add(record.Code, record.DisplayName);
                        // The first entry is kept until the current culture's entry comes.
                        if (selected.Key == null || string.Compare(record.Code, Cultures.Current, StringComparison.OrdinalIgnoreCase) == 0)
                            selected = new System.Collections.Generic.KeyValuePair<string, string>(record.Code, record.DisplayName);
                    }
                }
                onComplete(languages, selected);
            });
        }
    }
}
