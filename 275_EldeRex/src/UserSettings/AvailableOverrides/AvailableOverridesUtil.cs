/*
 * Persists the override dictionary as encrypted JSON in a fixed file under the app data directory.
 * WriteOverrides ignores any failure of the file write. ReadOverrides returns null when the file
 * is missing or cannot be read, decrypted or parsed, and deletes a file it could not read.
 */
namespace EldeRex.UserSettings.AvailableOverrides
{
    using AndroidShared;
    using Newtonsoft.Json;
    using Shared.Util;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Jalterel.Core.Project;

    public static class AvailableOverridesUtil
    {
        private const string _fileName = "availableOverrides.txt";

        public static void WriteOverrides(Dictionary<AvailableEnum, bool?> dictionary)
        {
            var json = JsonConvert.SerializeObject(dictionary);
            // Serialization and encryption run outside the try, so only a failing file write is
            // silenced.
            var encryptedJson = Encryption.Encrypt(json);

            var path = Path.Combine(Preferences.Instance.DataDir, _fileName);

            try
            {
                File.WriteAllText(path, encryptedJson);
            }
            catch (Exception)
            {
            }
        }

        public static Dictionary<AvailableEnum, bool?> ReadOverrides()
        {
            var path = Path.Combine(Preferences.Instance.DataDir, _fileName);

            try
            {
                if (File.Exists(path))
                {
                    var encryptedJson = File.ReadAllText(path);
                    var json = Encryption.Decrypt(encryptedJson);

                    var availableOverrides = JsonConvert.DeserializeObject<Dictionary<AvailableEnum, bool?>>(json);

                    return availableOverrides;
                }
            }
            catch (Exception)
            {
                // After deletion, this read and later ones return null until WriteOverrides
                // creates the file again.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }

            return null;
        }
    }
}
