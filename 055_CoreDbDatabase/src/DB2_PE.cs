/*
 * Locates an IBM DB2 installation on the local machine and builds the arguments for running DB2
 * commands through it. The install directory is read from the machine registry, and the `bin`
 * folder and `db2cmd.exe` are derived from it in that order. Each result is cached in a static
 * field only after its path has been checked to exist on disk.
 */
using System;
using System.Data;
using Core.Sys;
using System.IO;

namespace Core.Db.Database
{
	public class DB2_PE
	{
		private static string _softwarePath;
		private static string _commandPath;
		private static string _commandApplication;

		public static string Path
		{
			get
			{
				// A null result is not cached as a miss, so every call re-reads the registry until
				// a path that exists is found.
				if (_softwarePath == null)
				{
					_softwarePath = Registry.GetValue(RegistryRootEnum.Machine, @"Software\IBM\DB2", "db2 path name");
					if (_softwarePath != null)
					{
						// A registry entry that names a missing directory is treated the same as
						// no installation.
						if (!Directory.Exists(_softwarePath))
							_softwarePath = null;
					}
				}

				return _softwarePath;
			}
		}

        public static bool GetComandPath(ref string path)
        {
            if (_commandPath == null)
            {
                string s = DB2_PE.Path;
                if (s == null)
                    return false;

                _commandPath = System.IO.Path.Combine(s, "bin");
                if (!Directory.Exists(_commandPath))
                    _commandPath = null;
            }
            
            if (_commandPath != null)
            {
                path = _commandPath;
                return (true);
            }

            return (false);
        }

        public static bool GetCommandApplication(ref string filename)
        {
            if (_commandApplication == null)
            {
                string s = "";
                if (!DB2_PE.GetComandPath(ref s))
                    return (false);

                _commandApplication = System.IO.Path.Combine(s, "db2cmd.exe");
                if (!File.Exists(_commandApplication))
                    _commandApplication = null;
            }
            
            if (_commandApplication != null)
            {
                filename = _commandApplication;
                return (true);
            }

            return (false);
        }
        
        [NotNull]
        public static string PrepareCommand(string command)
        {
            // Wraps the DB2 command in quotes after the fixed switches, e.g. `list db directory`
            // gives `/c /w /i db2setcp "db2 list db directory"`.
            return (String.Format(@"/c /w /i db2setcp ""db2 {0}""", command));
        }
        
        public static bool IsInstalled()
		{
			return (DB2_PE.Path != null);
		}
    }
}
