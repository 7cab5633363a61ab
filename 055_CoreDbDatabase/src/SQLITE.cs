using System.IO;
using Core.Data;

namespace Core.Db.Database
{
	public class SQLITE
	{
		public static bool IsInstalled()
		{
            // Checks only that the library file exists in the software path, or that the
            // provider this build opens SQLite through (Mono.Data.Sqlite) loads.
            if (File.Exists(Path.Combine(Paths.SoftwareCorePath, "System.Data.SQLite.dll")))
                return true;
            try
            {
                return MonoSqliteLoads();
            }
            catch (System.Exception)
            {
                return false;
            }
		}

		// Its own method, so a missing Mono.Data.Sqlite fails at the call, inside the try above.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool MonoSqliteLoads()
		{
            return File.Exists(typeof(Mono.Data.Sqlite.SqliteConnection).Assembly.Location);
		}
	}
}
