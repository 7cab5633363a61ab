using System.IO;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Class to encapsulate some special Ini file handling
    /// </summary>
    public static class DataIni
    {
        /// <summary>
        /// Get the file name for the data.ini file.
        /// </summary>
        /// <param name="filename">Set to file's name</param>
        /// <returns>True if no exception</returns>
        private static bool GetFilename(out string filename)
        {
            // Try to get the filename but handle errors. 
            try
            {
                // Path lookup can throw; failure is reported as false with a null name instead of
                // an exception.
                filename = Path.Combine(Paths.DataCorePath, "data.ini");
                return true;
            }
            catch
            {
                filename = null;
                return false;
            }
        }

        /// <summary>
        /// Returns defaultValue when the path lookup fails, the key is missing, or the stored value
        /// is null or empty.
        /// </summary>
        public static string GetSystemSettingString(string key, string defaultValue)
        {
            // Get the filename.
            string filename;
            string errorMesaage;
            if (GetFilename(out filename))
            {
                // Read the value from the file.
                string value = null;
                if (
                    IniFile.GetValue(filename, "System Settings", key, ref value, out errorMesaage) &&
                    !string.IsNullOrEmpty(value))
                    return value;
            }
            return defaultValue;
        }
        /// <summary>
        /// Timeout in the units stored under XCSearchTimeout; defaults to 30000 when the key is
        /// missing or empty.
        /// </summary>
        public static int GetXactContentsSearchTimeout()
        {
            int timeout;
            string strTimeout = GetSystemSettingString("XCSearchTimeout", 30000.ToString());
            // A non-numeric value such as "abc" falls back to 30000 instead of throwing.
            if (int.TryParse(strTimeout, out timeout))
            {
                return timeout;
            }

            return 30000;
        }
    }
}
