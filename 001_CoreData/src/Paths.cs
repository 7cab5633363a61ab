/*
 * Works out where the application keeps its data, software, temp and log folders, and caches each
 * answer in a static field. The data path comes first: a non-empty DataPathOverride wins,
 * otherwise the registry value is used. A folder counts as valid only if it holds ft.ini. On
 * workstations a missing data folder can be redirected, either through a redirection.txt file or
 * through a registered handler. Every other data folder is built under that path on first use,
 * created if allowed, and then cached. DataPathOverride must be set before any path is read, and a
 * registry change event clears all caches through ResetCache.
 */
namespace Core.Data
{
	using Core.Sys;
	using Core.Sys.NoRes;
	using System;
	using System.Diagnostics;
	using System.IO;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Project;

	public class Paths
	{
		private static string _dataPathOverride = null;
		private static string _dataPath = null;
		private static string _valuationBackupsPath = null;
		private static string _dataCorePath = null;
		private static string _dataCoreDataPath = null;
		private static string _itemHierarchyPath = null;
		private static string _dataXm8Path = null;
		private static string _dataXm8DataPath = null;
		private static string _dataXm8PLIndexPath = null;
		private static string _dataXm8ProfilesPath = null;
		private static string _dataXm8HelpPath = null;
		private static string _dataXCentralPath = null;
		private static string _dataXCentralDataPath = null;
		private static string _messageInboxPath = null;
		private static string _messageOutboxPath = null;
		private static string _updatePath = null;
		private static string _softwarePath = null;
		private static string _softwareCorePath = null;
		private static string _softwareXm8Path = null;
		private static string _softwareXm8TemplatesPath = null;
		private static string _otherGenSoftwarePath = null;
		private static string _otherGenSoftwareCorePath = null;
		private static string _officeTemplatesPath = null;
		private static string _officeFinalReportsPath = null;
		private static string _inboxPath = null;
		private static string _outboxPath = null;
		private static string _feedbackPath = null;
		private static string _backupPath = null;
		private static string _commonDataPath = null;
		private static string _commonDataBackupPath = null;
		/// <summary>
		/// Shared switch read by CreateIfNotExistsAndAllowed. GetDataPath clears it before asking
		/// the redirect handler and sets it back only when the handler gives a valid, different
		/// path; otherwise it stays false and no later folder creation happens.
		/// </summary>
		private static bool AllowFolderCreation = true;
		private static string _dbPath = null;
		private static Settings _dbSettings = null;
		private static GetRedirectedDataPathHandler _redirectedDataPathFunction = null;
		/// <summary>
		/// Runs before the first use of any Paths member, so every cached path is cleared whenever
		/// the global base registry changes.
		/// </summary>
		static Paths()
		{
			Registry.GlobalBaseRegistyChanged += ResetCacheEvent;
		}

		public static GetRedirectedDataPathHandler GetRedirectedDataPathFunction
		{
			get { return _redirectedDataPathFunction; }
		}


		public static void ResetCacheEvent(Object obj, EventArgs args)
		{
			Paths.ResetCache();
		}

		/// <summary>
		/// Trailing directory separators are trimmed and case is ignored under the current culture,
		/// so "C:\Data\" and "c:\data" compare as 0. Only Path.DirectorySeparatorChar is trimmed,
		/// not the alternate separator.
		/// </summary>
		public static int PathComparision([NotNull]string path1, [NotNull]string path2)
		{
			return string.Compare(
				path1.TrimEnd(Path.DirectorySeparatorChar),
				path2.TrimEnd(Path.DirectorySeparatorChar),
				StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Given the unresolved data path, a handler returns true and fills redirectedDataPath when
		/// it can offer another folder.
		/// </summary>
		public delegate bool GetRedirectedDataPathHandler([NotNull]string dataPath, [NotNull]out string redirectedDataPath);

		#region Data Path
		/// <summary>
		/// The data path override; must be set at start up before it is read.
		/// </summary>
		public static string DataPathOverride
		{
			get
			{
				// An empty string counts as set and means no override; only null throws.
				if (_dataPathOverride == null)
				{
					throw new Exception("Make sure you set _dataPathOverride in Mobile Start Up");
				}

				return _dataPathOverride;
			}
			set
			{
				_dataPathOverride = value;
			}
		}
		
		/// <summary>
		/// This is the current data path
		/// </summary>
		[NotNull]
		public static String DataPath
		{
			get
			{
				string path = GetDataPath();
				if (path == null)
					throw new InvalidOperationException("Registry value not found: " + Core.Sys.Res.RegistryKeys.C_Location);
				return path;
			}
		}
		/// <summary>
		/// Reads the registry to get the data path when caching is turned off.
		/// </summary>
		/// <returns>
		/// The data path.
		/// </returns>
		[CanBeNull]
		public static String GetDataPathNotCached()
		{
			return GetDataPathFromRegistryOrCommandLine();
		}
		/// <summary>
		/// Gets the data path; returns the cached value if it exists
		/// </summary>
		/// <returns>
		/// The data path.
		/// </returns>
		[CanBeNull]
		public static string GetDataPath()
		{

			// Resolution order: cached value, then override or registry, then validation, then the
			// command-line exemption, then workstation redirection.
			string path = _dataPath;

			if (path != null)
			{
				return path;
			}

			path = GetDataPathNotCached();

			if (path == null)
			{
				// A missing path is not cached, so the next call reads the override and registry
				// again.
				_dataPath = null;
				return null;
			}

			string reason;
			// Validation here passes false, so a path that is already valid is never written back
			// to the registry.
			if (ValidateDataPath(path, false, out reason))
			{
				_dataPath = path;
				return path;
			}

			// A data path given on the command line is cached as is, even when it fails
			// validation, and redirection is skipped.
			if (XwCommandLine.Contains(ParameterID.DataPath))
			{
				_dataPath = path;
				return path;
			}
			string originalPath = path;
			if (BuildType.Product != BuildProductEnum.XactSF && ApplicationData.IsWorkStation)
			{
				//Doesn't exists. Trying to redirect the data path for laptop support.... don't do more checks...
				FileInfo redirectionFile = new FileInfo(Path.Combine(path, "redirection.txt"));
				// Only the first line of redirection.txt is used. A read error leaves the array
				// empty, and the file is then ignored.
				if (redirectionFile.Exists)
				{// Check if there is a => c:\Distro\DataPath containing a redireciton file needed with PLM uses for 
					// synching across multiple Workstations.
					string[] fileRead = new string[0];
					try
					{
						fileRead = File.ReadAllLines(redirectionFile.FullName);
					}
					catch
					{ }
					if (fileRead.Length > 0)
					{
						String redirectedPath = fileRead[0];
						string reason2;
						// Validating with writeToRegistry true stores an accepted redirect in the
						// registry. A redirect equal to the current path is not taken.
						if (redirectedPath != null && ValidateDataPath(redirectedPath, true, out reason2))
						{
							if (PathComparision(path, redirectedPath) != 0)
							{
								_dataPath = redirectedPath;
								return redirectedPath;
							}
						}
					}
				}

				if (GetRedirectedDataPathFunction != null)
				{
					AllowFolderCreation = false;
					string redirectedPath;
					if (GetRedirectedDataPathFunction(path, out redirectedPath))
					{
						string reason2;
						if (redirectedPath != null && ValidateDataPath(redirectedPath, true, out reason2))
						{
							if (PathComparision(path, redirectedPath) != 0)
							{
								// After a successful redirect, the target is written to
								// redirection.txt in the original folder, creating that folder if
								// needed. Later resolutions then find it through the file branch.
								// Write errors are only logged.
								AllowFolderCreation = true;
								path = redirectedPath;
								try
								{
									if (!Directory.Exists(originalPath))
										Directory.CreateDirectory(originalPath);
									File.WriteAllText(Path.Combine(originalPath, "redirection.txt"), path);
								}
								catch (Exception ex)
								{ Debug.WriteLine(ex.StackTrace); }

							}
						}
					}
				}

			}
			// Reached when no redirect applied; the unvalidated path is cached and returned
			// anyway.
			_dataPath = path;
			return path;
		}
		/// <summary>
		/// Checks to see if the <paramref name="dataPath"/> is valid.
		/// </summary>
		/// <param name="dataPath"></param>
		/// <param name="writeToRegistry"></param>
		/// <param name="reason">
		/// Returns null if the <paramref name="dataPath"/> isn't null and is a valid file path.
		/// </param>
		/// <returns>
		/// True if the <paramref name="dataPath"/> exists; otherwise false.
		/// </returns>
		public static bool ValidateDataPath([NotNull]String dataPath, bool writeToRegistry, out string reason)
		{

			// Construction errors, such as an invalid path string, leave these null, and the path
			// is then reported invalid.
			DirectoryInfo path = null;
			FileInfo file = null;
			try
			{
				path = new DirectoryInfo(dataPath);
				file = new FileInfo(Path.Combine(path.FullName, "ft.ini"));
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.StackTrace);
			}

			// A data folder is valid only when the directory exists and contains ft.ini.
			if (path != null && path.Exists && file != null && file.Exists)
			{
				if (writeToRegistry)
				{
					try
					{
						Core.Sys.Registry.SetRegistryValue("", Core.Sys.Res.RegistryKeys.C_Location, dataPath);
					}
					catch (Exception ex)
					{
						Debug.WriteLine(ex.StackTrace);
					}
				}

				reason = null;
				return true;
			}

			reason = Res.RS.CANNOT_NAVIGATE_TO_DATA_PATH(dataPath);
			return false;
		}

		[CanBeNull]
		internal static string GetDataPathFromRegistryOrCommandLine()
		{
			// Reading DataPathOverride throws if it was never set, so even the registry fallback
			// needs start-up code to assign it first.
			string overridePath = DataPathOverride;
			if (overridePath.Length > 0)
			{
				// The result always ends with a path separator, for example "D:\Data" becomes
				// "D:\Data\".
				return SysString.EndStringWithPathSeparator(overridePath);
			}

			string regPath = Core.Sys.Registry.GetRegistryValue((string)null, Core.Sys.Res.RegistryKeys.C_Location);
			if (regPath != null)
			{
				return SysString.EndStringWithPathSeparator(regPath);
			}
			return null;
		}
		#endregion

		#region Core
		/// <summary>
		/// This is the path of the valuation's datapath\core folder
		/// </summary>
		[NotNull]
		public static string DataCorePath
		{
			get { return _dataCorePath ?? (_dataCorePath = GetDataCorePath(DataPath)); }
		}
		[NotNull]
		public static string GetDataCorePath(string dataPath)
		{
			// Returns the core subfolder of the given data path and creates it when allowed; the
			// caller caches the result.
			String corePath = SysFile.BuildPath(dataPath, "core");
			CreateIfNotExistsAndAllowed(corePath, true);
			return corePath;
		}

		/// <summary>
		/// This is the valuation data path
		/// </summary>
		public static string DataCoreDataPath
		{
			get
			{
				string corePath = _dataCoreDataPath;
				if (corePath == null)
				{
					// Reading DataCorePath can itself resolve DataPath, which throws if no data
					// path is found.
					corePath = SysFile.BuildPath(DataCorePath, "data");
					CreateIfNotExistsAndAllowed(corePath, true);
					_dataCoreDataPath = corePath;
				}
				return corePath;
			}
		}

		#endregion

		#region IXRERIO
		/// <summary>
		/// This is the Q Plus path
		/// </summary>
		public static string DataXM8Path
		{
			get
			{
				string xm8Path = _dataXm8Path;
				if (xm8Path == null)
				{
					xm8Path = SysFile.BuildPath(DataPath, "ixrerio");
					CreateIfNotExistsAndAllowed(xm8Path, true);
					_dataXm8Path = xm8Path;
				}
				return xm8Path;
			}
		}

		/// <summary>
		/// This is the Q Plus data path
		/// </summary>
		[NotNull]
		public static string DataXM8DataPath
		{
			get
			{
				string xm8DataPath = _dataXm8DataPath;
				if (xm8DataPath == null)
				{
					xm8DataPath = SysFile.BuildPath(DataXM8Path, "data");
					CreateIfNotExistsAndAllowed(xm8DataPath, true);
					_dataXm8DataPath = xm8DataPath;
				}
				return xm8DataPath;
			}
		}

		[NotNull]
		public static string DataXM8PLIndexPath
		{
			get
			{
				// Reading this chain resolves DataPath, then ixrerio, then ixrerio\data, then
				// PLSearchIndex, creating and caching each level.
				string plIndexPath = _dataXm8PLIndexPath;
				if (plIndexPath == null)
				{
					plIndexPath = SysFile.BuildPath(DataXM8DataPath, "PLSearchIndex");
					CreateIfNotExistsAndAllowed(plIndexPath, true);
					_dataXm8PLIndexPath = plIndexPath;
				}
				return plIndexPath;
			}
		}

		#endregion

		#region XCentral
		/// <summary>
		/// This is the XCentral path
		/// </summary>
		public static string DataXCentralPath
		{
			get
			{
				string dataXCentralPath = _dataXCentralPath;
				if (dataXCentralPath == null)
				{
					dataXCentralPath = SysFile.BuildPath(DataPath, "xcentral");
					CreateIfNotExistsAndAllowed(dataXCentralPath, true);
					_dataXCentralPath = dataXCentralPath;
				}
				return dataXCentralPath;
			}
		}
		#endregion
		#region Central Inbox/Outbox

		[NotNull]
		public static string GetInboxPath(int instance, bool createIfNotExists = true)
		{
			// Only the base Inbox folder under xcentral is cached. Instance 0 uses it directly,
			// and instance 2 gives Inbox\2, which is rebuilt on each call.
			if (_inboxPath == null)
				_inboxPath = SysFile.BuildPath(DataXCentralPath, "Inbox");
			var path = instance == 0 ? _inboxPath : SysFile.BuildPath(_inboxPath, instance.ToString());
			if (createIfNotExists)
			{
				// Passes false for addToList, unlike the cached data folders.
				CreateIfNotExistsAndAllowed(path, false);
			}
			return path;
		}

		#endregion
		#region Software
		[CanBeNull]
		public static string GetSoftwarePath()
		{
			// When the registry has no "Software" value the result is an empty string, not null,
			// and that empty string is cached.
			return _softwarePath ?? (_softwarePath = GetGenSoftwarePath(Registry.GetRegistryValue));
		}

		/// <summary>
		/// Returns the path to the row software folder similar to registry data location
		/// </summary>
		[NotNull]
		public static string SoftwarePath
		{
			get
			{
				string path = GetSoftwarePath();
				if (path == null)
					throw new NotSupportedException("Software path not found in the registry");
				return path;
			}
		}

		/// <summary>
		/// Returns the path to the row software\\core folder
		/// </summary>
		[NotNull]
		public static string SoftwareCorePath
		{
			get { return _softwareCorePath ?? (_softwareCorePath = GetGenSoftwareCorePath(SoftwarePath)); }
		}

		[CanBeNull]
		private static string GetGenSoftwarePath(Func<string, string, string> getRegValue)
		{
			string softwareValue = getRegValue != null ? getRegValue(null, "Software") : null;
			String path = "";
			if (softwareValue != null)
				path = SysString.EndStringWithPathSeparator(softwareValue);
			return path;
		}

		private static string GetGenSoftwareCorePath(string softwarePath)
		{
			return GetGenSoftwareSubPath(softwarePath, "core");
		}

		private static string GetGenSoftwareSubPath(string softwarePath, string subDir)
		{
			// With an empty software path, Path.Combine gives the relative path "core".
			string corePath = Path.Combine(softwarePath, subDir);
			CreateIfNotExistsAndAllowed(corePath, true);
			return corePath;
		}

		#endregion


		#region  TMP, LOG, SYSTEM-TEMP, DB
		[NotNull]
		public static string LogPath
		{
			get
			{
				// Offline builds log under the system temp folder in the product directory; other
				// builds use a fixed folder. The result is not cached and the folder is ensured on
				// every read.
				String tempPath = BuildType.Online == BuildOnlineEnum.Offline
				? Path.Combine(SystemTempPath, ProductDirName)
				: "C:\\Logs";
				SysDirectory.CreateDirectoryIfNotExist(tempPath, true);
				return tempPath;
			}
		}

		[NotNull]
		public static string GetTempPath(int instance)
		{
			return GetTempPath(ApplicationData.Application, instance);
		}
		[NotNull]
		private static string GetTempPath(ApplicationEnum appID, int instance)
		{
			// Jalterel and XactCentral get temp folders under their product folders. Other
			// applications use the system temp folder, with per-process and per-instance
			// subfolders.
			if (appID == ApplicationEnum.Jalterel)
			{
				return BuildTempPath("ixrerio", instance);
			}
			else if (appID == ApplicationEnum.XactCentral)
			{
				return BuildTempPath("xcentral", instance);
			}

			// Other applications: the system temp folder, then a process-ID subfolder under
			// Terminal Services, then an instance subfolder when the instance is not 0.
			string tempPath = SystemTempPath;
			if (ApplicationData.IsTerminalServices)
				tempPath = Path.Combine(tempPath, ApplicationData.ProcessID.ToString());
			if (instance != 0)
				tempPath = Path.Combine(tempPath, instance.ToString());
			return tempPath;
		}

		[NotNull]
		private static string BuildTempPath(string appDir, int instance)
		{
			// Offline builds root temp under the uncached data path, so DataPathOverride must
			// already be set. For example, data path "D:\Data\", folder ixrerio and instance 1
			// give D:\Data\ixrerio\Temp\1.
			string tempPath = BuildType.Online == BuildOnlineEnum.Online
                                        ? "c:\\TEMP"
											: GetDataPathFromRegistryOrCommandLine();

			tempPath = SysFile.BuildPath(tempPath, appDir, "Temp");
			if (instance != 0)
				tempPath = SysFile.BuildPath(tempPath, instance.ToString());
			// Under Terminal Services, a startup-time-and-process-ID folder is added, giving each
			// process its own temp folder.
			if (ApplicationData.IsTerminalServices)
				tempPath = SysFile.BuildPath(
					 tempPath,
					 ApplicationData.StartupDateTime + " - " + ApplicationData.ProcessID);
			SysDirectory.CreateDirectoryIfNotExist(tempPath, false);
			return tempPath;
		}

		/// <summary>
		/// This is the directory name of the product
		/// </summary>
		[NotNull]
		public static string ProductDirName
		{
			get { return GetProdDirName(BuildType.Product); }
		}
		[NotNull]
		public static string GetProdDirName(BuildProductEnum product)
		{
			// Three products get a name with the major version appended; every other product
			// shares the fixed desktop name.
			switch (product)
			{
				case BuildProductEnum.Xm8Online: return "Xm8Online" + BuildNo.MAJOR_VERSION;
				case BuildProductEnum.Remodel: return "Remodeler" + BuildNo.MAJOR_VERSION;
				case BuildProductEnum.XactSF: return "JalterelSF" + BuildNo.MAJOR_VERSION;
				default:
					return "JalterelDesktop";
			}
		}


		/// <summary>
		/// Gets the system default temp path.
		/// </summary>
		[NotNull]
		public static string SystemTempPath
		{
			get { return Path.GetTempPath(); }
		}
		#endregion


		private static void CreateIfNotExistsAndAllowed([NotNull] String path, bool addToList)
		{
			// Nothing is created while AllowFolderCreation is false, or when the data path came
			// from the command line.
			if (AllowFolderCreation)
			{
				if (!XwCommandLine.Contains(ParameterID.DataPath))
				{
					SysDirectory.CreateDirectoryIfNotExist(path, addToList);
				}
			}
		}

		public static bool NonCaseStartsWith(string fullText, string beginningText)
		{
			// Either string being null or empty gives false; otherwise the prefix test is ordinal
			// and ignores case.
			return !String.IsNullOrEmpty(fullText)
				&& !String.IsNullOrEmpty(beginningText)
				&& fullText.StartsWith(beginningText, StringComparison.OrdinalIgnoreCase);
		}

		public static string PathWithReplacement(string path, string find, string replace)
		{
			Char[] seps = {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar};
			// Trailing separators are trimmed from both arguments, so find may be passed with or
			// without a closing separator.
			find = find.TrimEnd(seps);
			replace = replace.TrimEnd(seps);

			if(!NonCaseStartsWith(path, find))
			{
				return path;
			}

			// Example: path "C:\Data\core\x", find "c:\data\", replace "<data_path>" gives the
			// remainder "core\x" and the result "<data_path>\core\x". If the path equals find,
			// only replace is returned.
			var newPath = path.Substring(find.Length).TrimStart(seps);
			if(newPath.Length == 0)
			{
				return replace;
			}

			return replace + Path.DirectorySeparatorChar + newPath;
		}

		public static string DataPathToVariable(string path)
		{
			// Reading DataPath throws InvalidOperationException when no data path can be resolved.
			return PathWithReplacement(path, DataPath, "<data_path>");
		}

		public static void ResetCache()
		{
			// Clears every cached path so the next read resolves again. DataPathOverride,
			// AllowFolderCreation and the redirect handler are left unchanged.
			_dataPath = null;
			_valuationBackupsPath = null;
			_dataCorePath = null;
			_dataCoreDataPath = null;
			_itemHierarchyPath = null;
			_dataXm8Path = null;
			_dataXm8DataPath = null;
			_dataXm8PLIndexPath = null;
			_dataXm8ProfilesPath = null;
			_dataXm8HelpPath = null;
			_dataXCentralPath = null;
			_dataXCentralDataPath = null;
			_messageInboxPath = null;
			_messageOutboxPath = null;
			_updatePath = null;
			_softwarePath = null;
			_softwareCorePath = null;
			_softwareXm8Path = null;
			_softwareXm8TemplatesPath = null;
			_otherGenSoftwarePath = null;
			_otherGenSoftwareCorePath = null;
			_officeTemplatesPath = null;
			_officeFinalReportsPath = null;
			_inboxPath = null;
			_outboxPath = null;
			_feedbackPath = null;
			_backupPath = null;
			_commonDataPath = null;
			_commonDataBackupPath = null;
			_dbPath = null;
			_dbSettings = null;
		}
	}
}
