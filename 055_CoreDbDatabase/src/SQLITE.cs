using System.IO;
using Core.Data;

namespace Core.Db.Database
{
	public class SQLITE
	{
		public static bool IsInstalled()
		{
            // Checks only that the library file exists in the software path.
            return File.Exists(Path.Combine(Paths.SoftwareCorePath, "System.Data.SQLite.dll"));
		}
	}
}
