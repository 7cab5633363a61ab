/*
 * Reads string values from a registry hive chosen at run time.
 */
using Microsoft.Win32;
using Core.Sys.Windows.Interface;

namespace Core.Sys.Windows
{
    public class WindowsRegistry : IRegistryInterface
    {
        private RegistryKey _key;

        public void SetBaseKey(RegistryHive hKey, RegistryView view)
        {
            _key = RegistryKey.OpenBaseKey(hKey, view);
        }

        /// <summary>
        /// SetBaseKey must run first, or _key is null. The result is null when the subkey is
        /// missing or the value isn't a string.
        /// </summary>
        public string GetStringValue(string path, string name)
        {
            var output = _key.OpenSubKey(path);
            return (output == null) ? null : output.GetValue(name) as string;
        }
    }
}
