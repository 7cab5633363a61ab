/*
 * Gives static access to a key-value store that is either the Windows registry or an ini file,
 * chosen once and kept in a lazily built IRegistry. The low-level calls take a root hive and a
 * path; each opens a key, works on it, closes it and turns failures into null, false or empty
 * results. The relative calls work under a global base key, set directly or read by
 * InitGlobalRegistryKey. That key's hive is resolved once and kept until the base key or the store
 * choice changes. Typed getters and setters store booleans and integers as decimal strings, and
 * some keep a per-process cache of values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Windows.Input;
using System.IO;

namespace Core.Sys
{
	/// <summary>
	/// A static collection of helper functions to manipulate the registry, and to hide the details
	/// of the underlying registry API, e.g. Microsoft or ini file.
	/// </summary>
	public class Registry
	{
		// internal use only, not localized:
		public  const Char PATH_SEPARATOR = '\\';
		/// <summary>
		/// Raised with a null sender after GlobalBaseRegistryKey takes a different value; setting
		/// the same value raises nothing.
		/// </summary>
		[CanBeNull] public static EventHandler GlobalBaseRegistyChanged;
		[CanBeNull] static String _globalBaseRegistryKey = null;
		[NotNull] private static IRegistry _registry = null;
		/// <summary>
		/// Install here means the hive is not resolved yet; GetGlobalBaseRegistryHive replaces it
		/// on first use and Reset puts it back.
		/// </summary>
		[CanBeNull] private static RegistryRootEnum _globalBaseRegistryHive = RegistryRootEnum.Install;

		private static Boolean _useFileBasedRegistry = false;

		#region Key Definitions

		// internal use only, not localized:
		public const String DataPathKey = "Location";
		public const String SoftwarePathKey = "Software";
		public const String LocalDataPathKey = "LocalData";
		public const String PreferencesKey = "Preferences";
		public const String LastDPIKey = "LastDPI";
		public const String SkipConfigCheckKey = "SkipConfigCheck";
		public const String ConfigVerifiedKey = "ConfigVerified";
		public const String DisableUIAutomationKey = "DisableUIAutomation";
		public const String ProxyServerOptKey = "ProxyServerOpt";
		public const String ServicePackUpdateKey = "Update";
		public const String OfficeBasePathKey = "Office Documents Folder";
		public const String SkipServicePackBackupKey = "SkipServicePackBackup";
		public const String NoFadeKey = "NoFade";
		public const String CheckDuplicateXMLAttributes = "CheckDupeAttr";
		public const String WINDOWS_RUN_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
		public const String TIMER_APP_DESC = "XW Scheduler";
		public const String PreviousVersionBaseHive = @"Software\Fendanex";
		public const String PreviousVersionHiveSolveLio = @"JalterelSF27";
		public const String PreviousVersionHiveJalterel = @"Jalterel27";
		public const String PreviousVersionHiveRemodelers = @"WelteVan27";
		public const String PreviousVersionHiveUK = @"JalterelUK27";
		public const String PreviousVersionHive200 = @"CalleFen.200.27";
		// Named by 031 (the migration engine reads Location under it to tell a workstation install); no version held it. The
		// sub-key name is a guess.
		public const String CLIENTPATH = "Client";


		#endregion

		/// <summary>
		/// Built on first access and reused until Reset clears it; a constructor never yields null,
		/// so the file-based store is created only when UseFileBasedRegistry is true.
		/// </summary>
		[NotNull]
		private static IRegistry Reg
		{
			get
			{
				if (_registry == null)
				{
					// try the Microsoft API first, back off to the ini-file API
					if (!UseFileBasedRegistry)
						_registry = new MicrosoftRegistry();
					if (_registry == null)
						_registry = new FileBasedRegistry();
				}
				return _registry;
			}
		}

		public static String GlobalBaseRegistryKey
		{
			get { return _globalBaseRegistryKey; }
			set
			{
				// Compared before assigning so that Reset and the event run only on a real change;
				// string equality is ordinal, so a change in letter case also counts.
				Boolean changed = _globalBaseRegistryKey != value;
				_globalBaseRegistryKey = value;
				if (changed)
				{
					// Drops the resolved hive so it is found again for the new key, and drops the
					// store instance.
					Reset();
					EventHandler handler = GlobalBaseRegistyChanged;
					if (handler != null)
						handler(null, new EventArgs());
				}
			}
		}

		public static Boolean UseFileBasedRegistry
		{
			get { return _useFileBasedRegistry; }
			set
			{
				// Every assignment rebuilds the store on its next use, even when the value is
				// unchanged.
				_useFileBasedRegistry = value;
				Reset();
			}
		}

		private static void Reset()
		{
			_globalBaseRegistryHive = RegistryRootEnum.Install;
			_registry = null;
		}

		/// <summary>
		/// Use operator '+' to combine paths with '\\' character separator.
		/// </summary>
		[NotNull]
		public static String CombinePaths([CanBeNull] String path, [CanBeNull] String additionalPath)
		{
			// Joins with exactly one separator, whatever separators the parts end or start with:
			// ("A\\", "\\B") gives "A\\B", (null, "B") gives "B", ("A", null) gives "A", and
			// (null, null) gives "".
			if (!String.IsNullOrEmpty(additionalPath))
			{
				if (!String.IsNullOrEmpty(path))
					path = String.Format("{0}{1}{2}", path.TrimEnd(PATH_SEPARATOR), PATH_SEPARATOR, additionalPath.TrimStart(PATH_SEPARATOR));
				else
					path = additionalPath;
			}
			return path ?? "";
		}

		/// <summary>
		/// Figure out which is the target root for a path given the possibility of either a HKLM or HKCU entry
		/// for the desired path.
		/// 
		/// First, attempts to locate the path under HKCU.  If this exists, returns HKCU as the
		/// result.  Otherwise, returns HKLM.
		/// </summary>
		/// <param name="path"></param>
		/// <returns>root enum to appropriate hive</returns>
		public static RegistryRootEnum GetInstallHive(String path)
		{
			// check HKLM and HKCU to find which one the given path
			// is installed at.
			try
			{
				// A null path, or any exception while probing, falls through to LocalMachine; the
				// probe only opens read-only, so nothing is created.
				if (path != null)
				{
					if (DoesPathExist(RegistryRootEnum.CurrentUser, path))
						return RegistryRootEnum.CurrentUser;
				}
			}
			catch { }

			return RegistryRootEnum.LocalMachine;
		}

		[CanBeNull]
		private static IRegistryKey EnumToKey(RegistryRootEnum root, String path)
		{
			// Install means the hive is resolved per path through GetInstallHive.
			if (root == RegistryRootEnum.Install)
				return EnumToKey(GetInstallHive(path), path);
			// GetInstallHive never returns Install, so the recursion above runs at most once; the
			// store returns null for roots it does not map.
			return Reg.EnumToKey(root);
		}

		[CanBeNull]
		public static IRegistryKey OpenSubKey(RegistryRootEnum root, [NotNull] String path, Boolean writable)
		{
			try
			{
				// The root key belongs to the shared store and is not closed here; only the
				// returned sub-key is the caller's, and the caller must Close it.
				IRegistryKey RegistryKey = EnumToKey(root, path);
				if (RegistryKey != null)
					return RegistryKey.OpenSubKey(path, writable);
			}
			catch { }
			return null;
		}

		[CanBeNull]
		public static IRegistryKey CreateSubKey(RegistryRootEnum root, [NotNull] String path)
		{
			try
			{
				// Opens the path for writing, creating it if missing, as the store's CreateSubKey
				// does; any exception becomes null.
				IRegistryKey RegistryKey = EnumToKey(root, path);
				if (RegistryKey != null)
					return RegistryKey.CreateSubKey(path);
			}
			catch { }
			return null;
		}


		public static Boolean DoesPathExist(RegistryRootEnum root, [NotNull] String path)
		{
			// Opens read-only and closes at once; any failure to open, including an exception
			// swallowed in OpenSubKey, reads as false.
			IRegistryKey rk = OpenSubKey(root, path, false);
			if (rk != null)
			{
				rk.Close();
				return true;
			}
			return false;
		}

		public static void DeletePath(RegistryRootEnum root, [NotNull] String path)
		{
			try
			{
				// Removes the path and everything below it; a missing path or any error is
				// ignored.
				IRegistryKey rk = EnumToKey(root, path);
				if (rk != null)
					rk.DeleteSubKeyTree(path);
			}
			catch { }
		}

		[CanBeNull]
		public static Object GetObject(RegistryRootEnum root, [NotNull] String path, [NotNull] String key)
		{
			try
			{
				IRegistryKey reg = OpenSubKey(root, path, false);
				if (reg != null)
				{
					// The file store returns strings, while the Windows store may return other
					// types, which GetValue turns into text with ToString.
					Object obj = reg.GetValue(key);
					reg.Close();
					return obj;
				}
			}
			catch { }
			return null;
		}


		[CanBeNull]
		public static String GetValue(RegistryRootEnum root, [NotNull] String path, [NotNull] String key)
		{
			Object obj = GetObject(root, path, key);
			return obj == null ? null : obj.ToString();
		}


		public static Boolean SetValue(RegistryRootEnum root, [NotNull] String path, [NotNull] String key, [NotNull] String value)
		{
			try
			{
				// CreateSubKey is used instead of OpenSubKey so that a missing path exists before
				// the value is written.
				IRegistryKey rk = CreateSubKey(root, path);
				if (rk != null)
				{
					rk.SetValue(key, value);
					rk.Close();
					return true;
				}
			}
			catch { }
			return false;
		}

		public static void DeleteValue(RegistryRootEnum root, [NotNull] String path, [NotNull] String key)
		{
			try
			{
				IRegistryKey rk = OpenSubKey(root, path, true);
				if (rk != null)
				{
					rk.DeleteValue(key);
					rk.Close();
				}
			}
			catch { }
		}

		[NotNull]
		public static String[] GetSubKeyNames(RegistryRootEnum root, [NotNull] String path)
		{
			IRegistryKey rk = OpenSubKey(root, path, false);
			if (rk != null)
			{
				String[] returnValue = rk.GetSubKeyNames();
				rk.Close();
				return returnValue;
			}
			// A missing or unopenable path gives an empty array rather than null.
			return new String[0];
		}

		[NotNull]
		public static String[] GetValueNames(RegistryRootEnum root, [NotNull] String path)
		{
			IRegistryKey rk = OpenSubKey(root, path, false);
			if (rk != null)
			{
				String[] returnValue = rk.GetValueNames();
				rk.Close();
				return returnValue;
			}
			return new String[0];
		}

		/// <summary>
		/// Does nothing when a base key is already set; otherwise reads it relative to the
		/// executing assembly's folder.
		/// </summary>
		public static Boolean InitGlobalRegistryKey([CanBeNull] out String reason)
		{
			if (GlobalBaseRegistryKey != null)
			{
				reason = default(String);
				return true;
			}
			return InitGlobalRegistryKey((String)null, out reason);
		}

		public static Boolean InitGlobalRegistryKey([CanBeNull] String startupPath, [CanBeNull] out String reason)
		{
			if (GlobalBaseRegistryKey != null)
			{
				reason = default(String);
				return true;
			}
			String globalBaseRegistryKey = String.Empty;
			if (startupPath == null)
			{
				// With no startup path, the executing assembly's folder is used, passed without a
				// trailing separator.
				FileInfo FileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
				startupPath = SysString.EndStringWithoutPathSeparator(FileInfo.DirectoryName);
			}
			// On failure the base key stays null and reason comes from BaseRegIni.
			if (!BaseRegIni.GetBaseRegistry(startupPath, out globalBaseRegistryKey, out reason))
				return false;

			// Assigning through the property resets the store and raises GlobalBaseRegistyChanged.
			GlobalBaseRegistryKey = globalBaseRegistryKey;
			reason = default(String);
			return true;
		}

		private static RegistryRootEnum GetGlobalBaseRegistryHive()
		{
			// Resolved once and kept: if the base key exists under CurrentUser, every relative
			// call below uses CurrentUser until Reset, and a null base key resolves to
			// LocalMachine.
			if (_globalBaseRegistryHive == RegistryRootEnum.Install)
			{
				_globalBaseRegistryHive = GetInstallHive(GlobalBaseRegistryKey);
			}
			return _globalBaseRegistryHive;
		}

		[NotNull]
		public static String[] GetRegistryValueNames([CanBeNull] String additionalPath)
		{
			return GetValueNames(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey, additionalPath));
		}

		[NotNull]
		public static String[] GetRegistrySubKeyNames([CanBeNull] String additionalPath)
		{
			return GetSubKeyNames(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey, additionalPath));
		}

		public static Boolean DoesRegistryPathExist([CanBeNull] String additionalPath)
		{
			return DoesPathExist(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey, additionalPath));
		}

		[CanBeNull]
		public static String GetRegistryValue([CanBeNull] String additionalPath, [NotNull] String key)
		{
			return GetValue(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey, additionalPath), key);
		}

		public static Boolean SetRegistryValue([CanBeNull] String additionalPath, [NotNull] String key, [NotNull] String value)
		{
			return SetValue(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey, additionalPath), key, value);
		}

		public static void DeleteRegistryValue([CanBeNull] String additionalPath, [NotNull] String key)
		{
			DeleteValue(GetGlobalBaseRegistryHive(), CombinePaths(GlobalBaseRegistryKey, additionalPath), key);
		}

		public static void DeleteRegistryPath([CanBeNull] String additionalPath, [NotNull] String key)
		{
			// The base key, additionalPath and key are joined into one path and that whole
			// sub-tree is removed, e.g. base "Software\\App", additionalPath "Opt" and key "Old"
			// delete "Software\\App\\Opt\\Old".
			DeletePath(GetGlobalBaseRegistryHive(), CombinePaths(CombinePaths(GlobalBaseRegistryKey, additionalPath), key));
		}

		#region Cached Values

		/// <summary>
		/// Keyed by value name directly under the base key; filled on first read and on every
		/// cached write, and never cleared here.
		/// </summary>
		private static readonly Dictionary<String, String> _cachedValues = new Dictionary<String, String>();

		[NotNull]
		public static String GetCachedValue(String key, String defaultValue)
		{
			String value;
			if (!_cachedValues.TryGetValue(key, out value))
			{
				// A missing value caches the default too, so later calls return that first default
				// even if a different default is passed.
				value = GetValue(key, defaultValue);
				_cachedValues[key] = value;
			}
			return value;
		}

		public static void SetCachedValue(String key, String value)
		{
			// The cache is updated before the write, and SetValue swallows errors, so cached reads
			// return the new value whether or not it was stored.
			_cachedValues[key] = value;
			SetValue(key, value);
		}

		public static Boolean GetCachedBool(String key, Boolean defaultValue)
		{
			return StringToBool(GetCachedValue(key, BoolToString(defaultValue)), defaultValue);
		}

		public static void SetCachedBool(String key, Boolean value)
		{
			SetCachedValue(key, BoolToString(value));
		}

		public static int GetCachedInt(String key, int defaultValue)
		{
			return StringToInt(GetCachedValue(key, IntToString(defaultValue)), defaultValue);
		}

		public static void SetCachedInt(String key, int value)
		{
			SetCachedValue(key, IntToString(value));
		}
		
		#endregion

		public static String GetValue(String key, String defaultValue)
		{
			// An empty additional path makes CombinePaths return the base key itself, so the value
			// sits directly under it.
			String result = GetRegistryValue("", key);
			if (result == null)
				result = defaultValue;
			return result;
		}

		public static void SetValue(String key, String value)
		{
			try
			{
				SetRegistryValue("", key, value);
			}
			catch { }
		}

		/// <summary>
		/// Any integer above zero counts as true: "1" and "5" give true, "0" and "-3" give false,
		/// and text that is not an integer, such as "true", gives the default.
		/// </summary>
		private static Boolean StringToBool(String text, Boolean defaultValue)
		{
			int temp;
			if (!String.IsNullOrEmpty(text) && int.TryParse(text, out temp))
				return temp > 0;

			return defaultValue;
		}

		private static String BoolToString(Boolean value)
		{
			// Writes true as "1" and false as "0", which StringToBool reads back.
			return (value ? 1 : 0).ToString();
		}


		private static int StringToInt(String text, int defaultValue)
		{
			int temp;
			// Empty or non-integer text gives the default rather than an exception.
			if (!String.IsNullOrEmpty(text) && int.TryParse(text, out temp))
				return temp;

			return defaultValue;
		}

		private static String IntToString(int value)
		{
			return value.ToString();
		}

		public static Boolean GetBool(String key, Boolean defaultValue)
		{
			return StringToBool(GetValue(key, BoolToString(defaultValue)), defaultValue);
		}

		public static void SetBool(String key, Boolean value)
		{
			SetValue(key, BoolToString(value));
		}


		public static int GetInt(String key, int defaultValue)
		{
			return StringToInt(GetValue(key, IntToString(defaultValue)), defaultValue);
		}

		public static void SetInt(String key, int value)
		{
			SetValue(key, IntToString(value));
		}


		// Automatic properties of the application

		public static Boolean NoFade
		{
			get { return GetCachedBool(NoFadeKey, false); }
			set { SetCachedBool(NoFadeKey, value); }
		}

		public static Boolean DisableUIAutomation
		{
			get { return GetCachedBool(DisableUIAutomationKey, false); }
			set { SetCachedBool(DisableUIAutomationKey, value); }
		}

		public static Boolean CheckConfig
		{
			// Stored inverted: setting CheckConfig to true writes "0" under SkipConfigCheckKey,
			// and a missing value means checks run.
			get { return !GetCachedBool(SkipConfigCheckKey, false); }
			set { SetCachedBool(SkipConfigCheckKey, !value); }
		}

		public static int ConfigVerified
		{
			// Not cached, so each read goes to the store; -1 comes back when the value is missing
			// or not an integer.
			get { return GetInt(ConfigVerifiedKey, -1); }
			set { SetInt(ConfigVerifiedKey, value); }
		}

		public static int LastDPI
		{
			get { return GetInt(LastDPIKey, -1); }
			set { SetInt(LastDPIKey, value); }
		}
	}
}
