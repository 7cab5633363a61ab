using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// Static cache of installed versions and the historical flag; both are computed lazily on
	/// first read and kept until ResetInstalledVersions clears the version list.
	/// </summary>
	public static class VersionData
	{
		public const string REGISTRY_KEY = @"Software\Fendanex\Versions";
		private static Dictionary<string, InstalledVersionInfo> _installedVersions = null;
		private static string _historicalVersion = null;
		const string STRING_TRUE = "Y";
		public static bool IsHistoricalVersion
		{
			get
			{
				// The cache uses "Y" for historical and "" for not, so null alone means the flag
				// has not been computed yet.
				if (_historicalVersion == null)
				{
					if (! AllowHistorical)
					{
						// short circuit for older versions
						_historicalVersion = "";
						return false;
					}
					// Get our version number.  If there's a "Y", we are historical
					_historicalVersion = STRING_TRUE;
					// get our own install location key
					string ourRegKey = Registry.GlobalBaseRegistryKey;
					if (ourRegKey != null)
					{
						foreach (InstalledVersionInfo ivi in InstalledVersions.Values)
						{
							// The registry key match ignores case, so keys that differ only by
							// case count as the same install.
							if (string.Compare(ivi.BaseRegistryKey, ourRegKey, StringComparison.CurrentCultureIgnoreCase) == 0)
							{
								_historicalVersion = ivi.IsHistorical ? STRING_TRUE : "";
								break;
							}
						}
					}
				}
				return _historicalVersion == STRING_TRUE;
			}
		}

		private static InstalledVersionInfo _standardVersion;
		public static InstalledVersionInfo StandardVersion
		{
			get
			{
				// A null result is not cached, so the install list is scanned again on every read
				// until a standard version is found.
				if (_standardVersion == null)
				{
					// find all non-historical installs
					SysSortedList<int, InstalledVersionInfo> sortedList = new SysSortedList<int, InstalledVersionInfo>();
					foreach (InstalledVersionInfo ivi in InstalledVersions.Values)
					{
						// Only non-historical installs in the same base minor series count.
						// Convert.ToInt32 throws on a non-numeric major, and the sorted list's Add
						// may throw on a duplicate major.
						if (! ivi.IsHistorical && ivi.Minor == BuildNo.BASE_MINOR_VERSION)
						{
							// put each non-historical install in our sorted list
							sortedList.Add(Convert.ToInt32(ivi.Major), ivi);
						}
					}
					// now find the newest version
					// if we are running a newer version, we have no standard version
					if (sortedList.Count > 0)
					{
						// the newest version is now the last member of the sorted list
						int key = sortedList.Keys[sortedList.Count - 1];
						// If the newest standard install is older than the running major, no
						// standard version is set.
						if (key >= Convert.ToInt32(BuildNo.MAJOR_VERSION))
						{
							_standardVersion = sortedList[key];
						}
					}
				}
				return _standardVersion;
			}
		}
		/// <summary>
		/// get all installed versions whose base minor version matches the version being run.  This will not include the current version
		/// </summary>
		public static InstalledVersionInfo[] AllOtherVersionsInSuite
		{
			get
			{
				List<InstalledVersionInfo> matchingVersions = new List<InstalledVersionInfo>();
				foreach(InstalledVersionInfo ivi in InstalledVersions.Values)
				{
					int thisBaseMinor;
					int ourBaseMinor;
					// The current install's key is skipped by comparing it with the stored value.
					// An install whose version does not parse is also skipped.
					if (ivi.Key != CurrentVersionStoredValue
						&& GetBaseMinorVersion(ivi.Version, out thisBaseMinor)
						&& SysConvert.StringToInt(BuildNo.BASE_MINOR_VERSION, out ourBaseMinor)
						&& thisBaseMinor == ourBaseMinor)
					{
						matchingVersions.Add(ivi);
					}
				}
				return matchingVersions.ToArray();
			}
		}
		public static string CurrentVersionStoredValue
		{
			get
			{
				if (IsHistoricalVersion)
				{
					// Historical builds keep the full minor in their key, while standard builds
					// use the base minor. For example, 20.013 is stored as 20.000 when it is not
					// historical.
					return FormatVersionStoredValue(BuildNo.MAJOR_VERSION, BuildNo.MINOR_VERSION, true); // minor is 3 digits
				}
				return FormatVersionStoredValue(BuildNo.MAJOR_VERSION, BuildNo.BASE_MINOR_VERSION, false); // minor is 3 digits
			}
		}
		public static string CurrentVersionActualValue
		{
			get
			{
				return FormatVersionActualValue(BuildNo.MAJOR_VERSION, BuildNo.MINOR_VERSION);
			}
		}
		public static string CurrentDbVersionStoredValue
		{
			get
			{
				if (IsHistoricalVersion)
				{
					return FormatVersionStoredValue(BuildNo.DB_MAJOR_VERSION, BuildNo.DB_MINOR_VERSION, true);
				}
				return FormatVersionStoredValue(BuildNo.DB_MAJOR_VERSION, BuildNo.DB_BASE_MINOR_VERSION, false);
			}
		}
		public static string CurrentDbVersionActualValue
		{
			get
			{
				return FormatVersionActualValue(BuildNo.DB_MAJOR_VERSION, BuildNo.DB_MINOR_VERSION);
			}
		}
		public static string NextVersionActualValue
		{
			get
			{
				string nextVersion;
				if (! IncrementActualVersion(CurrentVersionActualValue, out nextVersion))
				{
					return null;
				}
				return nextVersion;
			}
		}

		public static bool IncrementActualVersion(string version, out string nextVersion)
		{
			string major, minor;
			// The minor is parsed with its leading zeros removed, so "20.013" gives 13 and the
			// next version is "20.014".
			if (! SplitVersionStoredValue(version, out major, out minor, out bool unused))
			{
				nextVersion = null;
				return false;
			}
			if (! int.TryParse(minor, out int intMinor))
			{
				nextVersion = null;
				return false;
			}
			// The minor cannot roll over into the next hundred: 20.099 has no next version.
			// Likewise 20.100 has no previous one.
			if ((intMinor % 100) == 99)
			{
				nextVersion = null;
				return false;
			}
			intMinor++;
			nextVersion = FormatVersionActualValue(major, intMinor.ToString());
			return true;
		}

		public static bool DecrementActualVersion(string version, out string previousVersion)
		{
			string major, minor;
			if (!SplitVersionStoredValue(version, out major, out minor, out bool unused))
			{
				previousVersion = null;
				return false;
			}
			if (! int.TryParse(minor, out int intMinor))
			{
				previousVersion = null;
				return false;
			}
			// A minor ending in 00 has no previous version, because going down would cross into
			// the prior base series.
			if ((intMinor % 100) == 0)
			{
				previousVersion = null;
				return false;
			}
			intMinor--;
			previousVersion = FormatVersionActualValue(major, intMinor.ToString());
			return true;
		}

		public static string FormatVersionStoredValue([NotNull] string major, [NotNull] string minor, bool isHistorical)
		{
			// The minor is padded to 3 digits, so major "20" and minor "7" give "20.007" before
			// ComposeKey adds any historical marking.
			return InstalledVersionInfo.ComposeKey(string.Format("{0}.{1}", major, minor.PadLeft(3, '0')), isHistorical);
		}

		public static string FormatVersionActualValue([NotNull] string major, [NotNull] string minor)
		{
			return FormatVersionStoredValue(major, minor, false);
		}

		public static string StoredVersionToActual(string storedVersion, out bool isHistorical)
		{
			if (SplitVersionStoredValue(storedVersion, out string major, out string minor, out isHistorical))
			{
				return FormatVersionActualValue(major, minor);
			}
			return storedVersion;
		}

		public static bool SplitVersionStoredValue(string storedVersion, out string major, out string minor, out bool isHistorical)
		{
			// The historical marking is removed before splitting, so major and minor never include
			// it. A value without exactly one dot returns false with both outputs null.
			InstalledVersionInfo.SplitKey(storedVersion, out string actualVersion, out isHistorical);
			major = minor = null;
			string[] parts = actualVersion.Split('.');
			if (parts.Length != 2)
			{
				return false;
			}
			major = parts[0];
			// An all-zero minor such as "000" is trimmed to "0", so it still parses as a number.
			minor = parts[1].TrimStart('0'); // we always prepend 0's to make the minor length 3, but we need an actual number in our string
			if (minor.Length == 0)
			{
				minor = "0";
			}
			return true;
		}

		public static string ActualVersionToDisplay(string actualVersion, VersionDataDoc doc)
		{
			if (string.IsNullOrEmpty(actualVersion))
			{
				return string.Empty;
			}
			string major, minor;
			bool isHistorical;
			if (doc != null)
			{
				// Display text from the doc takes priority. The visibility value it returns is
				// ignored here.
				var displayText = doc.GetDisplayText(actualVersion, out string visibility);
				if (!string.IsNullOrEmpty(displayText))
				{
					return displayText;
				}
			}
			if (SplitVersionStoredValue(actualVersion, out major, out minor, out isHistorical))
			{
				return string.Format("{0}.{1}", major, minor);
			}
			return actualVersion;
		}

		public static bool GetBaseMinorVersion(string version, out int baseMinor)
		{
			baseMinor = 0;
			bool isHistorical;
			string major, minor;
			if (SplitVersionStoredValue(version, out major, out minor, out isHistorical)
				&& minor.Length > 0)
			{
				int intMinor;
				if (! SysConvert.StringToInt(minor, out intMinor))
				{
					return false;
				}
				// Integer division floors the minor to its hundred: 213 gives 200.
				baseMinor = intMinor / 100 * 100;
				return true;
			}
			return false;
		}

		/// <summary>
		/// will we allow historical build 8?
		/// </summary>
		public static bool AllowHistorical
		{
			get
			{
                // Historical installs are allowed only on IsMVI builds that are not the SolveLio
                // product and that run with Online turned off.
                if (!BuildNo.IsMVI || BuildType.Product == BuildProductEnum.SolveLio || BuildType.Online != BuildOnlineEnum.NotOnline)
                {
                    return false;
                }
                return true;
			}
		}
		public static Dictionary<string, InstalledVersionInfo> InstalledVersions
		{
			get
			{
				if (_installedVersions == null)
				{
					// load up the installed versions
					_installedVersions = new Dictionary<string, InstalledVersionInfo>();
					// When historical installs are not allowed, the list holds only the running
					// version, keyed by its stored value.
					if (! AllowHistorical)
					{
						// short circuit for older versions
						bool unused;
						InstalledVersionInfo.SplitKey(CurrentVersionStoredValue, out string currmm, out unused);
						InstalledVersionInfo ivi = new InstalledVersionInfo(currmm, false, Registry.GlobalBaseRegistryKey);
						_installedVersions.Add(ivi.Key, ivi);
					}
					else
					{
						// add local machine (does not depend in x64 vs x32 machine)
						AddInstallVersions(RegistryRootEnum.LocalMachine);
						// add Current user (independent of user profiles)
						AddInstallVersions(RegistryRootEnum.CurrentUser);
					}
				}
				return _installedVersions;
			}
		}
		/// <summary>
		/// add all the versions from a guiven Registry Install Key to our dictionary
		/// </summary>
		private static void AddInstallVersions(RegistryRootEnum installHive)
		{
			string[] keyArray = Registry.GetValueNames(installHive, REGISTRY_KEY);
			foreach (string ourKey in keyArray)
			{
				// get the version (20.13.002) and a boolean isHistorical
				InstalledVersionInfo.SplitKey(ourKey, out string ourVersion, out bool isHisorical);
				// the base key is not hard coded here, so this works with HKLM and HKCU
				string ourValue = Registry.GetValue(installHive, REGISTRY_KEY, ourKey);
				// get the actual install reg key and a boolean of wether it's a believable key
				InstalledVersionInfo.SplitValue(ourKey, ourValue, out string ourSpecificKey, out bool isBelieveable);
				if (isBelieveable)
				{
					// create a version record
					InstalledVersionInfo ivi = new InstalledVersionInfo(ourVersion, isHisorical, ourSpecificKey);
					// HKLM is read before HKCU, so for a duplicate key the HKLM entry is kept.
					// Reading InstalledVersions here returns the dictionary that is already being
					// built and does not recurse, because it is no longer null.
					if (! InstalledVersions.ContainsKey(ivi.Key))
					{
						_installedVersions.Add(ivi.Key, ivi);
					}
				}
			}
		}
		public static void ResetInstalledVersions()
		{
			_installedVersions = null;
		}

		public static void ElevateIfNeeded([NotNull] ProcessStartInfo startInfo, string versionToBeRun)
		{
			if (IsElevationNeeded(Environment.OSVersion.Version, versionToBeRun))
			{
				// The "runas" verb only takes effect when UseShellExecute is true, so both
				// properties must be set together.
				startInfo.Verb = "runas";
				startInfo.UseShellExecute = true;
			}
		}

		internal static bool IsElevationNeeded([NotNull] Version osVersion, string versionToBeRun)
		{
			if (osVersion.Major < 6)
			{
				//Windows versions below 6 (Vista and above) do not have admin privilages and are not elevatable
				return false;
			}
			if (versionToBeRun == null)
			{
				//If this method somehow gets a null as a versionToBeRun, elevate to be safe
				return true;
			}
			bool unused;
			string mm, db;
			// The split result is not checked. If it fails, mm stays null and the method returns
			// false.
			SplitVersionStoredValue(versionToBeRun, out mm, out db, out unused);
			//That isn't a V24 process, it doesn't need to be elevated
			if (mm != "24")
			{
				return false;
			}
			// Only V24 processes at minor 13 or higher need elevation; for example, "24.013" needs
			// it and "24.012" does not.
			if (!string.IsNullOrEmpty(db)
				&& int.TryParse(db.TrimStart('0'), out int minor)
				&& minor >= 13)
			{
				//That is a V24 process, and is not less than a small update 013, it needs to be elevated
				return true;
			}
			//That is a V24 process, but is less than small update 013, it doesn't need to be elevated
			return false;
		}

		public static int GetLargestAppliedSmallUpdates()
		{
			string ids = string.Empty;
			// An unreadable or missing file is treated as empty, which makes the result 0.
			try
			{
				string smallUpdates = Path.Combine(Paths.SoftwareCorePath, "SmallUpdate.dat");
				if (File.Exists(smallUpdates))
				{
					ids = File.ReadAllText(smallUpdates);
				}
			}
			catch
			{ }

			int max = 0;
			// The file holds comma-separated ids. Entries that are not integers are ignored, and
			// the result is never below 0.
			string[] idArray = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string possibleNumberString in idArray)
			{
				if (int.TryParse(possibleNumberString, out int possibleNumber) && possibleNumber > max)
				{
					max = possibleNumber;
				}
			}
			return max;
		}

		/// <summary>
		/// See if the version and revision are in the correct format.
		/// Example: 9.0.702.0
		/// </summary>
		public static bool SplitVersionAndRevisionAsInts([NotNull] string version, out int major, out int minor, out int build, out int revision)
		{
			string[] versionSplit = version.Split('.');
			if (versionSplit.Length == 4
				&& Int32.TryParse(versionSplit[0], out major)
				&& Int32.TryParse(versionSplit[1], out minor)
				&& Int32.TryParse(versionSplit[2], out build)
				&& Int32.TryParse(versionSplit[3], out revision))
			{
				return true;
			}
			// All four outputs are zeroed on failure, even when some parts did parse.
			major = minor = build = revision = 0;
			return false;
		}

		/// <summary>
		/// Returns:  -1 => versionA is smaller than versionB
		///			   0 => versionA matches versionB
		///			   1 => versionA is greater than versionB
		/// Throws BadVersionFormat Exception if either input version is in the incorrect format.
		/// Both must be (number).(number).(number).(number)
		/// </summary>
		public static int CompareVersionsAndRevisions([NotNull] string versionA, [NotNull] string versionB)
		{
			if (SplitVersionAndRevisionAsInts(versionA, out int majorA, out int minorA, out int buildA, out int revisionA)
				&& SplitVersionAndRevisionAsInts(versionB, out int majorB, out int minorB, out int buildB, out int revisionB))
			{
				//Compare major
				if (majorA != majorB)
				{
					if (majorA < majorB)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				//MAJORS ARE THE SAME(A.major == B.major), compare minor
				if (minorA != minorB)
				{
					if (minorA < minorB)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				//MINORS ARE THE SAME (A.minor == B.minor), compare build
				if (buildA != buildB)
				{
					if (buildA < buildB)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				//BUILDS ARE THE SAME (A.build == B.build), compare revision
				if (revisionA != revisionB)
				{
					if (revisionA < revisionB)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				}
				//REVISIONS ARE THE SAME (A.revision == B.revision), all version number parts are the same and this method will return 0
				return 0;
			}
			
			// The exception is thrown if either string is not exactly four integer parts.
			throw new BadVersionFormatException();
		}

		/// <summary>
		/// VersionA and VersionB should be in the actual version format (YY.mmm). Could be historical (HYY.mmm)
		/// Returns what the SysMath.CompareDoubles method would return
		/// If either version is not of a valid format it will convert that version into a 0
		/// </summary>
		public static int CompareVersions(string actualVersionA, string actualVersionB)
		{
			double valueA = ActualToValue(actualVersionA);
			double valueB = ActualToValue(actualVersionB);

			return SysMath.CompareDoubles(valueA, valueB);
		}

		/// <summary>
		/// Version should be in the actual version format (YY.mmm). Could be historical (HYY.mmm)
		/// Returns 0.0 if the version is not the correct format
		/// </summary>
		private static double ActualToValue(string actualVersion)
		{
			if (actualVersion == null)
			{
				return 0;
			}
			// The whole string is parsed as a double, so "20.013" is 20.013. Any input that does
			// not parse counts as 0 and sorts below every valid version.
			if (!SysConvert.StringToDouble(actualVersion, out double value))
			{
                return 0;
			}
			return value;
		}

		public static string XactNetVersionToJalterelVersion(string version, char delimiter)
		{
			// With anything other than exactly two parts, the input is returned unchanged. For
			// example, "2020.13" becomes "40.013".
			string[] parts = version.Split(delimiter);
			if (parts.Length == 2)
			{
				string convertedMajor = XactNetToJalterelMajor(parts[0]);
				return FormatVersionActualValue(convertedMajor, parts[1]);
			}
			else
			{
				return version;
			}
		}

		public static string JalterelVersionToXactNetVersion(string version, char delimiter)
		{
			string major, minor;
			bool unused;
			if (!SplitVersionStoredValue(version, out major, out minor, out unused))
			{
				return null;
			}
			// The minor has its zeros trimmed here, so "40.013" becomes "2020" + delimiter + "13".
			return JalterelToXactNetMajor(major) + delimiter + minor;
		}

		/// <summary>
		/// Years 2003 through 2069 map to majors 23 through 89 by subtracting 1980. The reverse
		/// conversion adds 1980 to majors in that same range.
		/// </summary>
		private const int FirstFullYearNeedingAdjustment = 2003;
		private const int LastFullYearNeedingAdjustment = 2069;
		private const int AdjustmentValue = 1980;

		public static string XactNetToJalterelMajor(string major)
		{
			int intMajor;
			if (Int32.TryParse(major, out intMajor))
			{
				if (intMajor >= FirstFullYearNeedingAdjustment && intMajor <= LastFullYearNeedingAdjustment)
				{
					return Convert.ToString(intMajor - AdjustmentValue);
				}
			}
			return major;
		}

		private const int FirstVersionNeedingAdjustment = 23;
		private const int LastVersionNeedingAdjustment = 89;

		public static string JalterelToXactNetMajor(string major)
		{
			int intMajor;
			if (Int32.TryParse(major, out intMajor))
			{
				if (intMajor >= VersionData.FirstVersionNeedingAdjustment && intMajor <= VersionData.LastVersionNeedingAdjustment)
				{
					return Convert.ToString(intMajor + AdjustmentValue);
				}
			}
			return major;
		}

		public static string ServicePackVersionToActualVersion(string version)
		{
			string major, minor;
			bool unused;
			if (!SplitVersionStoredValue(version, out major, out minor, out unused))
			{
				return null;
			}
			return FormatVersionActualValue(major, minor);
		}
	}
	public class BadVersionFormatException : ArgumentException
	{
	}
}
