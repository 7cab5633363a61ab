/*
 * Reads, writes and deletes values under a product base key through a lazily created
 * FileBasedRegistry, choosing between the machine and user hives. Public helpers combine a
 * relative path with the base key and resolve the hive once, caching it. They then open or create
 * a subkey, act on it and close it. The base key, cached hive and backend instance are static
 * state shared by all callers. Changing the base key drops the cached hive and backend and invokes
 * GlobalBaseRegistyChanged. Most failures are swallowed and reported as null, false or an empty
 * array.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys
{
    public class Registry
    {
        /// <summary>
        /// Invoked with a null sender whenever the base key setter stores a different value.
        /// </summary>
        public static EventHandler GlobalBaseRegistyChanged;
        private static string _globalBaseRegistryKey;
        private static RegistryRootEnum _globalBaseRegistryHive = RegistryRootEnum.Unknown;
        private static readonly Dictionary<string, string> _cachedValues = new Dictionary<string, string>();
        private static IRegistry _registry;

        /// <summary>
        /// Created on first use with double-checked locking; Reset sets it back to null so the next
        /// access builds a fresh instance.
        /// </summary>
        [NotNull]
        private static IRegistry Reg
        {
            get
            {
                if (_registry == null)
                {
                    lock (typeof (Registry))
                    {
                        if (_registry == null)
                        {
                            _registry = new FileBasedRegistry();
                        }
                    }
                }
                return _registry;
            }
        }

        public static string GlobalBaseRegistryKey
        {
            get
            {
                if (_globalBaseRegistryKey == null)
                {
                    // GetBaseReg returns an empty string, so the first read stores "" through the
                    // setter. Because null differs from "", this triggers Reset and the change
                    // notification once, and later reads find a non-null key.
                    GlobalBaseRegistryKey = GetBaseReg("JalterelDesktop");
                }
                return _globalBaseRegistryKey;
            }
            set
            {
                // Comparing before assigning means that setting the same value again neither
                // resets state nor notifies.
                var changedRegKey = _globalBaseRegistryKey != value;
                _globalBaseRegistryKey = value;
                if (changedRegKey)
                {
                    Reset();
                    if (GlobalBaseRegistyChanged != null)
                    {
                        GlobalBaseRegistyChanged(null, new EventArgs());
                    }
                }
            }
        }

        private static string GetBaseReg(
            string productName)
        {
            return string.Empty;
        }

        private static void Reset()
        {
            _globalBaseRegistryHive = RegistryRootEnum.Unknown;
            _registry = null;
        }

        /// <summary>
        /// Joins with exactly one backslash: ("A\", "\B") gives "A\B". An empty addition returns
        /// path, an empty path returns the addition, and two nulls give "".
        /// </summary>
        [NotNull]
        public static string CombinePaths(
            [CanBeNull] string path,
            [CanBeNull] string additionalPath)
        {
            if (!string.IsNullOrEmpty(additionalPath))
            {
                path = !string.IsNullOrEmpty(path)
                           ? string.Format("{0}{1}{2}",
                                           path.TrimEnd('\\'),
                                           '\\',
                                           additionalPath.TrimStart('\\'))
                           : additionalPath;
            }
            return path ?? "";
        }

        /// <summary>
        /// Picks Hklm only when the path can be opened there; a null path or any exception falls
        /// back to Hkcu.
        /// </summary>
        public static RegistryRootEnum GetInstallHive(
            string path)
        {
            try
            {
                if (path != null &&
                    DoesPathExist(RegistryRootEnum.Hklm, path))
                {
                    return RegistryRootEnum.Hklm;
                }
            }
            catch
            {
            }
            return RegistryRootEnum.Hkcu;
        }

        private static IRegistryKey EnumToKey(
            RegistryRootEnum root,
            string path)
        {
            // Unknown is resolved through GetInstallHive, which yields only Hklm or Hkcu, so the
            // recursion stops after one step.
            if (root == RegistryRootEnum.Unknown)
            {
                return EnumToKey(GetInstallHive(path), path);
            }
            return Reg.EnumToKey(root);
        }

        /// <summary>
        /// Returns null when the root key cannot be obtained or opening throws; the caller owns the
        /// returned key and must Close it.
        /// </summary>
        public static IRegistryKey OpenSubKey(
            RegistryRootEnum root,
            [NotNull] string path,
            bool writable)
        {
            try
            {
                var key = EnumToKey(root, path);
                if (key != null)
                {
                    return key.OpenSubKey(path, writable);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Creates the subkey if it is missing; like OpenSubKey, it turns errors into null.
        /// </summary>
        public static IRegistryKey CreateSubKey(
            RegistryRootEnum root,
            [NotNull] string path)
        {
            try
            {
                var key = EnumToKey(root, path);
                if (key != null)
                {
                    return key.CreateSubKey(path);
                }
            }
            catch
            {
            }
            return null;
        }

        public static bool DoesPathExist(
            RegistryRootEnum root,
            [NotNull] string path)
        {
            var key = OpenSubKey(root, path, false);
            if (key != null)
            {
                key.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the key read-only, reads the raw value and closes the key; a missing key, a
        /// missing value or an exception yields null.
        /// </summary>
        public static object GetObject(
            RegistryRootEnum root,
            [NotNull] string path,
            [NotNull] string key)
        {
            try
            {
                var regKey = OpenSubKey(root, path, false);
                if (regKey != null)
                {
                    var value = regKey.GetValue(key);
                    regKey.Close();
                    return value;
                }
            }
            catch
            {
            }
            return null;
        }

        public static string GetValue(
            RegistryRootEnum root,
            [NotNull] string path,
            [NotNull] string key)
        {
            var value = GetObject(root, path, key);
            return value == null ? null : value.ToString();
        }

        /// <summary>
        /// Uses CreateSubKey so the path is created when absent; returns true only after the value
        /// was written and the key closed.
        /// </summary>
        public static bool SetValue(RegistryRootEnum root,
                                    [NotNull] string path,
                                    [NotNull] string key,
                                    [NotNull] string value)
        {
            try
            {
                var regKey = CreateSubKey(root, path);
                if (regKey != null)
                {
                    regKey.SetValue(key, value);
                    regKey.Close();
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Opens the key writable and deletes only when the value is present; a missing key or
        /// value, or any exception, leaves things silently unchanged.
        /// </summary>
        public static void DeleteValue(
            RegistryRootEnum root,
            [NotNull] string path,
            [NotNull] string key)
        {
            try
            {
                var regKey = OpenSubKey(root, path, true);
                if (regKey != null &&
                    regKey.GetValue(key) != null)
                {
                    regKey.DeleteValue(key);
                    regKey.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A missing key yields an empty array rather than null.
        /// </summary>
        public static string[] GetSubKeyNames(
            RegistryRootEnum root,
            [NotNull] string path)
        {
            var metricsKey = OpenSubKey(root, path, false);
            if (metricsKey != null)
            {
                var ret = metricsKey.GetSubKeyNames();
                metricsKey.Close();
                return ret;
            }
            return new string[0];
        }

        /// <summary>
        /// Retrieves the global registry base hive. Tries to find out where the path exists.
        /// </summary>
        private static RegistryRootEnum GetGlobalBaseRegistryHive()
        {
            // Resolved once and reused until Reset returns it to Unknown. Reading
            // GlobalBaseRegistryKey here can itself trigger that Reset before the result is
            // stored.
            if (_globalBaseRegistryHive == RegistryRootEnum.Unknown)
            {
                _globalBaseRegistryHive = GetInstallHive(GlobalBaseRegistryKey);
            }
            return _globalBaseRegistryHive;
        }

        public static bool DoesRegistryPathExist(
            [CanBeNull] string additionalPath)
        {
            return DoesGenRegistryPathExist(GlobalBaseRegistryKey, additionalPath);
        }

        public static string GetRegistryValue(
            [CanBeNull] string additionalPath,
            [NotNull] string key)
        {
            return GetGenRegistryValue(GlobalBaseRegistryKey, additionalPath, key);
        }

        /// <summary>
        /// Writes at the base key plus additionalPath in the cached hive; with base key "" and
        /// additionalPath "Settings", the path is "Settings".
        /// </summary>
        public static bool SetRegistryValue(
            [CanBeNull] string additionalPath,
            [NotNull] string key,
            [NotNull] string value)
        {
            return SetValue(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey,
                                                                      additionalPath), key, value);
        }

        public static void DeleteRegistryValue(
            [CanBeNull] string additionalPath,
            [NotNull] string key)
        {
            DeleteValue(GetGlobalBaseRegistryHive(),
                        CombinePaths(GlobalBaseRegistryKey, additionalPath), key);
        }

        /// <summary>
        /// Unlike the public wrappers it takes the base key explicitly, but the hive is still the
        /// one cached for the global base key.
        /// </summary>
        private static bool DoesGenRegistryPathExist(
            [NotNull] string baseKey,
            [CanBeNull] string additionalPath)
        {
            return DoesPathExist(GetGlobalBaseRegistryHive(), CombinePaths(baseKey, additionalPath));
        }

        private static string GetGenRegistryValue(
            [NotNull] string baseKey,
            [CanBeNull] string additionalPath,
            [NotNull] string key)
        {
            return GetValue(GetGlobalBaseRegistryHive(), CombinePaths(baseKey, additionalPath), key);
        }
    }
}
