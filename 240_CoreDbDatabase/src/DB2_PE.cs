/*
 * Locates a DB2 installation from the LocalMachine registry and builds db2cmd.exe invocations.
 * Path, GetComandPath and GetCommandApplication form a chain: each derives its location from the
 * previous one and caches it in a static field. When a step fails, the method returns false and
 * leaves the ref argument untouched.
 */
using System.IO;
using Microsoft.Win32;
using Core.Sys;

namespace Core.Db.Database
{
	public class DB2_PE
	{
		#region Properties
		private static string _softwarePath;
		public static string Path
		{
			get
			{
				if (_softwarePath == null)
				{
					_softwarePath = Core.Sys.Registry.GetValue(RegistryRootEnum.LocalMachine, @"Software\IBM\DB2", "db2 path name");
					// A registry value naming a folder that does not exist counts as not
					// installed. The cache stays null, so the lookup repeats on the next read.
					if (_softwarePath != null && !Directory.Exists(_softwarePath))
						_softwarePath = null;
				}
				return _softwarePath;
			}
		}

		private static string _commandPath;
		public static bool GetComandPath(ref string path)
		{
			if (_commandPath == null)
			{
				string root = Path;
				if (root == null)
					return false;

				_commandPath = System.IO.Path.Combine(root, "bin");
				if (!Directory.Exists(_commandPath))
					_commandPath = null;
			}

			if (_commandPath != null)
			{
				path = _commandPath;
				return true;
			}

			return false;
		}

		private static string _commandApplication;

		public static bool GetCommandApplication(ref string filename)
		{
			if (_commandApplication == null)
			{
				string path = "";
				if (!GetComandPath(ref path))
					return false;

				_commandApplication = System.IO.Path.Combine(path, "db2cmd.exe");
				if (!File.Exists(_commandApplication))
					_commandApplication = null;
			}

			if (_commandApplication != null)
			{
				filename = _commandApplication;
				return true;
			}

			return false;
		}

		[Core.Sys.NoRes.NotNull]
		public static string PrepareCommand(string command)
		{
			// Example: "list tables" becomes /c /w /i db2setcp "db2 list tables".
			return string.Format(@"/c /w /i db2setcp ""db2 {0}""", command);
		}
		#endregion Properties

		public static bool IsInstalled()
		{
			return (Path != null);
		}
	}
}
