/*
 * Reads a fixed set of setup entries from FirstTime.ini in a given folder into an in-memory
 * "Setup" section and serves them by name. Load copies only the listed entries that exist in the
 * file's Setup section, and absent ones stay unset. GetValue returns an empty string for unset
 * entries, which includes every entry before Load succeeds. Decrypt turns a Base64 string into
 * text using a DES key and IV that are built in as Base64.
 */
using System.IO;

namespace Core.Sys
{
    using System;

    public class FirstTimeIni
    {
        private readonly IniFile.Section _section = new IniFile.Section("Setup");
        private readonly bool _replaceVariables = true;

        public FirstTimeIni()
        {
        }

        public string Secret
        {
            get
            {
                return GetValue("Secret");
            }
        }

        public string ApplicationRegion
        {
            get
            {
                return GetValue("Application Region");
            }
        }

        public string ApplicationEnvironment
        {
            get
            {
                return GetValue("Application Environment");
            }
        }

        private static Encryption Encryptor
        {
            get
            {
                // A new Encryption is built on every access, from fixed Base64-encoded key and IV
                // bytes.
                return new Encryption(Convert.FromBase64String("S0VZX0hFUkU="), Convert.FromBase64String("SVZfSEVSRSE="));
            }
        }

        public static string Decrypt(string inputString)
        {
            // The input must be Base64, otherwise Convert.FromBase64String throws FormatException
            // before any decryption. An empty input yields an empty string.
            return Encryptor.Decrypt(Convert.FromBase64String(inputString));
        }

        public bool GetValue(string key, out string result)
        {
            result = null;
            // The lookup ignores case, because IniFile.Key lowercases names.
            string text = _section.GetValue(key);
            if (text != null)
            {
                result = text;
                return true;
            }

            return false;
        }

        public string GetValue(string key)
        {
            string value;
            if (GetValue(key, out value))
            {
                return value;
            }

            // A missing entry and an entry stored with an empty value both come back as an empty
            // string here; the out overload tells them apart.
            return string.Empty;
        }

        public void SetValue(string key, string text)
        {
            _section.SetValue(key, text);
        }

        private void LoadOne(IniFile iniFile, string key)
        {
            string value = null;
            string reason;
            // Entries that are not found are skipped silently, and the reason is discarded.
            if (iniFile.GetValue("Setup", key, ref value, out reason))
            {
                SetValue(key, value);
            }
        }

        public bool Load(string path, out string reason)
        {
            IniFile iniFile = new IniFile(Path.Combine(path, "FirstTime.ini"));
            // A missing file fails here with the reason set, and nothing is copied.
            if (!iniFile.Load(out reason))
            {
                return false;
            }

            // Only these names are copied, and any other entry in the file's Setup section is
            // ignored. A repeated Load overwrites matching entries but keeps entries that are
            // absent from the new file.
            LoadOne(iniFile, "Data Path");
            LoadOne(iniFile, "Profiles");
            LoadOne(iniFile, "Accept Waiver");
            LoadOne(iniFile, "Encrypted XID");
            LoadOne(iniFile, "Encrypted XID Password");
            LoadOne(iniFile, "Instance To Sync");
            LoadOne(iniFile, "Application Region");
            LoadOne(iniFile, "Application Environment");
            LoadOne(iniFile, "Contents Mobile Username");
            LoadOne(iniFile, "Contents Mobile Encrypted Password");
            LoadOne(iniFile, "Secret");
            return true;
        }
    }
}
