/*
 * Reads and writes setup state in an INI file named FT.ini inside a data folder. Ordinary keys
 * live in one fixed section, and SetValue stamps the app version into that section the first time
 * any key is written. Yes/no values are stored as the strings Yes and No. Per-version counters
 * live in sections named "Version <version>"; static helpers find the highest such section or the
 * version recorded in an older FT.INI. Most operations report failure as false, with a reason
 * string where the signature has one.
 */
using System;
using System.IO;
using System.Security;
using Core.Sys;
using Collections=System.Collections.Specialized;

namespace Core.Data
{
    public class SetupIni
    {
        #region Constants

        private const string FILENAME = "FT.ini";
        private const string SECTION_SETUP = "FirstTime";
        private const string FORMAT_SECTION_VERSION = "Version {0}";

        public const string KEY_VERSION = "AppVersion";
        public const string KEY_LOADED = "Loaded";
        public const string KEY_PREV_DATA_PATH = "PreviousDataPath";
        public const string KEY_PREV_DATA_VERSION = "PreviousDataVersion";
        public const string KEY_UNZIP_CORE = "UnzipCore";
        public const string KEY_UNZIP_CORE_DATA = "UnzipCoreData";
        public const string KEY_UNZIP_RTT_BASE = "UnzipRTT";
        public const string KEY_UNZIP_XC = "UnzipXactCentral";
        public const string KEY_UNZIP_IXRERIO = "UnzipJalterel";
        public const string KEY_UNZIP_XML = "UnzipXml";
        public const string KEY_WAIVER_ACCEPTED = "WaiverAccepted";
        public const string KEY_HAVE_REMOTE_SERVER = "HaveRemoteServer";
        public const string KEY_INIT_PROFILES = "ProfilesInitialized";
      
        /// <summary>
        /// Built from KEY_UNZIP_RTT_BASE so that culture-specific keys share its prefix; CultureKey
        /// fills in the culture.
        /// </summary>
        const string FORMAT_UNZIP_RTT_CULTURE = KEY_UNZIP_RTT_BASE + ":{0}";

        public const string KEY_POST_CONNECT = "PostConnect";
        public const string KEY_POST_DATA_UPDATE = "PostDataUpdate";

        public const string ANSWER_YES = "Yes";
        public const string ANSWER_NO = "No";

        private const string OLD_FT_INI = "FT.INI";
        private const string OLD_FT_SECTION = "FirstTime";
        private const string OLD_FT_VERSION = "AppVersion";

        #endregion

        #region Private Data Members

        /// <summary>
        /// The only instance state: every instance method goes through it, while the static helpers
        /// open their own IniFile.
        /// </summary>
        private readonly IniFile _iniFile;

        #endregion

        /// <summary>
        /// SetupIni
        /// </summary>
        public SetupIni(bool localDataPath)
        {
            // true picks Paths.LocalDataPath and false picks Paths.DataPath; either way the file
            // is FT.ini inside that folder.
            _iniFile = new IniFile(GetFilename(localDataPath ? Paths.LocalDataPath : Paths.DataPath));
        }

        public SetupIni(string dataPath)
        {
            _iniFile = new IniFile(GetFilename(dataPath));
        }

        /// <summary>
        /// Reads only from the fixed setup section; the version sections are reached through the
        /// PostConnect and PostDataUpdate methods.
        /// </summary>
        public bool GetValue(string key, ref string value, out string reason)
        {
            return _iniFile.GetValue(SECTION_SETUP, key, ref value, out reason);
        }

        public bool SetValue(string key, string value, out string reason)
        {
            string tempVersion = string.Empty;

            // The return value is ignored; all that matters is whether tempVersion comes back
            // empty.
            _iniFile.GetValue(SECTION_SETUP, KEY_VERSION, ref tempVersion, out reason);

            // Writes the current app version name before the first key, so a file created through
            // SetValue carries AppVersion. If that write fails, the requested key is not written.
            if (string.IsNullOrEmpty(tempVersion))
            {
                if (!_iniFile.SetValue(SECTION_SETUP, KEY_VERSION,
                                       ApplicationData.AppVersionToName(ApplicationData.CurrentAppVersion), out reason))
                    return false;
            }

            if (!_iniFile.SetValue(SECTION_SETUP, key, value, out reason))
                return false;

            return true;
        }

        /// <summary>
        /// Returns true only when the key reads back exactly "Yes", compared case-sensitively; a
        /// failed read, null, "No" or "yes" all give false.
        /// </summary>
        public bool IsValueYes(string key)
        {
            string reason;
            string s = null;
            if (GetValue(key, ref s, out reason))
            {
                if (s != null && s == ANSWER_YES)
                {
                    return true;
                }
            }
            return false;
        }

        public bool SetBoolValue(string key, bool value)
        {
            string reason;
            // Stores Yes or No so that IsValueYes can read it back. The reason text is discarded
            // and only the bool is returned.
            return SetValue(key, (value) ? ANSWER_YES : ANSWER_NO, out reason);
        }

        public bool GetPostConnectVersion(string currentActualVersion, ref int version, out string reason)
        {
            var s = string.Empty;
            // Looks in the section for this version: for example, "5.2" reads the section "Version
            // 5.2".
            if (!_iniFile.GetValue(GetCurrentVersionSection(currentActualVersion), KEY_POST_CONNECT, ref s, out reason))
                return false;

            try
            {
                // Convert.ToInt32 throws on empty or non-numeric text. The catch turns that into
                // false, with the exception message as the reason, and leaves version unchanged.
                version = Convert.ToInt32(s);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        public bool SetPostConnectVersion(string currentActualVersion, int version, out string reason)
        {
            // Writes straight to the version section, without the AppVersion stamp that SetValue
            // adds.
            return _iniFile.SetValue(GetCurrentVersionSection(currentActualVersion), KEY_POST_CONNECT, version.ToString(), out reason);
        }

        public bool GetPostDataUpdateVersion(string currentActualVersion, ref int version, out string reason)
        {
            var s = string.Empty;
            if (!_iniFile.GetValue(GetCurrentVersionSection(currentActualVersion), KEY_POST_DATA_UPDATE, ref s, out reason))
                return false;

            try
            {
                version = Convert.ToInt32(s);
            }
            catch (Exception ex)
            {
                reason = ex.Message;
                return false;
            }

            return true;
        }

        public bool SetPostDataUpdateVersion(string currentActualVersion, int version, out string reason)
        {
            return _iniFile.SetValue(GetCurrentVersionSection(currentActualVersion), KEY_POST_DATA_UPDATE, version.ToString(), out reason);
        }

        public static string GetFilename(string dataPath)
        {
            // Path.Combine inserts a separator where needed: for example, dataPath "d" gives
            // "d\FT.ini" on Windows.
            return Path.Combine(dataPath, FILENAME);
        }

        public static string CultureKey(string culture)
        {
            // For example, culture "fr-CA" gives the key "UnzipRTT:fr-CA", so each culture has a
            // distinct key.
            return string.Format(FORMAT_UNZIP_RTT_CULTURE, culture);
        }

        /// <summary>
        /// Looks for the old FT.INI first under core\data and then in the root of the path. If
        /// neither file exists, the data is taken to be the fixed "Jalterel 2002" version.
        /// </summary>
        public static bool GetOldMajorVersion(string path, out string version, out string reason)
        {
            version = "";
            reason = "";

            // The core\data location is tried before the root, so if both files exist the one
            // under core\data wins.
            var filename = Path.Combine(Path.Combine(path, "core\\data"), OLD_FT_INI);
            bool found = File.Exists(filename);

            if (!found)
            {
                filename = Path.Combine(path, OLD_FT_INI);
                found = File.Exists(filename);
            }

            if (!found)
            {
                version = "Jalterel 2002";
            }
            else
            {
                var iniFile = new IniFile(filename);
                iniFile.GetValue(OLD_FT_SECTION, OLD_FT_VERSION, ref version, out reason);
            }

            // Reached when a found file has no usable AppVersion entry, which leaves version
            // empty.
            if (version.Length == 0)
            {
                reason = "Could not determine data version";
                return false;
            }

            return true;
        }

        private static string GetCurrentVersionSection(string currentActualVersion)
        {
            return string.Format(FORMAT_SECTION_VERSION, currentActualVersion);
        }

        public static bool GetLargestActualVersionSection(string dataPath, out string actualVersion)
        {
            actualVersion = null;

            var iniFile = new IniFile(GetFilename(dataPath));

            string reason;
            if (!iniFile.Load(out reason))
                return false;

            // Formatting with an empty string yields "Version " with a trailing space, the prefix
            // that every version section name starts with.
            var prefix = string.Format(FORMAT_SECTION_VERSION, string.Empty);

            foreach (var section in iniFile.Sections)
            {
                if (!section.Name.StartsWith(prefix))
                    continue;

                var section_actualVersion = section.Name.Substring(prefix.Length);

                // Keeps the greatest suffix seen so far. For example, with sections "Version 4.0"
                // and "Version 5.1", the suffix that VersionData.CompareVersions ranks above the
                // other is kept.
                if (actualVersion == null || VersionData.CompareVersions(section_actualVersion, actualVersion) > 0)
                    actualVersion = section_actualVersion;
            }

            // Returns false when the file fails to load or holds no version section; actualVersion
            // is then null.
            return actualVersion != null;
        }
    }
}
