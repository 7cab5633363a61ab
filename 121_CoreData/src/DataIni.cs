/*
 * Reads and writes settings in data.ini under the data core path. Each public accessor first
 * resolves the file through GetFilename and falls back to a default from the caller when the path,
 * the key or a usable value is missing. The System Settings helpers back the contents search
 * timeout and the contents mobile registration name and password, while GetString and GetInt read
 * any section. Reads go through IniFile's static GetValue, except GetInt, which builds an IniFile
 * instance for the same file.
 */
using System;
using Core.Sys;

namespace Core.Data
{
    public static class DataIni
    {
        private const string FILENAME_DATA_INI = "data.ini";
        private const string SECTION_SYSTEM_SETTINGS = "System Settings";
        private const string KEY_XC_SEARCH_TIMEOUT = "XCSearchTimeout";
        private const string KEY_CONTENTS_MOBILE_USERNAME = "ContentsMobileUsername";
        private const string KEY_CONTENTS_MOBILE_PASSWORD = "ContentsMobilePassword";

        /// <summary>
        /// Any exception while resolving Paths.DataCorePath becomes a false result with a null
        /// filename, so every caller falls through to its default or to false instead of throwing.
        /// </summary>
        private static bool GetFilename(out string filename)
        {
            try
            {
                // This is a special place that should always be here, because this file is not moving
                filename = System.IO.Path.Combine(Paths.DataCorePath, FILENAME_DATA_INI);
                return true;
            }
            catch
            {
                filename = null;
                return false;
            }
        }
        
        /// <summary>
        /// Gets a value in the data.ini that should be updated using the XactDevConfig
        /// </summary>
        /// <returns></returns>
        public static string GetSystemSettingString(string key, string defaultValue)
        {
            string filename, dummyElement = null;

            if (GetFilename(out filename))
            {
                string value = null;
                if (IniFile.GetValue(filename, SECTION_SYSTEM_SETTINGS, key, ref value, out dummyElement))
                {
                    // A key that exists but holds an empty value counts as unset here, so the
                    // default wins; GetString below returns the empty value instead.
                    if (!String.IsNullOrEmpty(value))
                        return value;
                }
            }
            return defaultValue;
        }

        public static bool SetSystemSettingString(string key, string value)
        {
            string filename, dummyElement;
            // Short-circuits: if the path can't be resolved, no write is attempted and false is
            // returned.
            return GetFilename(out filename) && IniFile.SetValue(filename, SECTION_SYSTEM_SETTINGS, key, value, out dummyElement);
        }

        public static int GetInt(string section, string key, int defaultValue)
        {
            string filename, dummyElement = null;

            if (GetFilename(out filename))
            {
                var value = string.Empty;
                var iniFile = new IniFile(filename);
                int intValueGotten;
                // A key that is present but non-numeric, such as "abc", fails TryParse and gives
                // defaultValue, the same as a missing key or an unresolved path.
                if (iniFile.GetValue(section, key, ref value, out dummyElement) &&
                    int.TryParse(value, out intValueGotten))
                {
                    return intValueGotten;
                }
            }
            return defaultValue;
        }

        public static string GetString(string section, string key, string defaultValue)
        {
            string filename, dummyElement = null;

            if (GetFilename(out filename))
            {
                string value = null;
                // Whatever was read is returned once the key is found, including an empty string,
                // unlike GetSystemSettingString.
                if (IniFile.GetValue(filename, section, key, ref value, out dummyElement))
                {
                    return value;
                }
            }
            return defaultValue;
        }

        public static int GetXactContentsSearchTimeout()
        {
            // The default goes in as the string "30000", so an unset key parses back to 30000, and
            // a set but non-numeric value also falls back to 30000.
            var defaultTimeoutMs = 30 * 1000;  //30 seconds, data.ini value is in milliseconds
            var val = GetSystemSettingString(KEY_XC_SEARCH_TIMEOUT, defaultTimeoutMs.ToString());
            int retVal;
            return (int.TryParse(val, out retVal)) ? retVal : defaultTimeoutMs;
        }

        public static string GetContentsMobileRegistrationApiUsername()
        {
            return GetSystemSettingString(KEY_CONTENTS_MOBILE_USERNAME, "XContents");
        }

        public static bool SetContentsMobileRegistrationApiUsername(string username)
        {
            return SetSystemSettingString(KEY_CONTENTS_MOBILE_USERNAME, username);
        }

        public static string GetContentsMobileRegistrationApiPassword()
        {
            // Returns the built-in default whenever data.ini has no nonempty value for this key.
            return GetSystemSettingString(KEY_CONTENTS_MOBILE_PASSWORD, "<CONTENTS_MOBILE_API_PASSWORD>");
        }

        public static bool SetContentsMobileRegistrationApiPassword(string encryptedPassword)
        {
            return SetSystemSettingString(KEY_CONTENTS_MOBILE_PASSWORD, encryptedPassword);
        }
    }
}
