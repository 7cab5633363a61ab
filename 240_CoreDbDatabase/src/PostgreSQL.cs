/*
 * IsInstalled reports PostgreSQL as present without checking the machine.
 */
namespace Core.Db.Database
{
	public class PostgreSQL
	{
		public static bool IsInstalled()
		{
			return true;
		}
	}
}
