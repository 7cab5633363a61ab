/*
 * Hands out the SQLite-backed repositories, creating a new instance on each call.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.DataAccess
{
	public class RepoFactory
	{
		public IHandlebarsCompiledTemplatesRepo MakeTemplatesRepo()
		{
			return new SQLiteCompiledTemplatesRepo();
		}

		public IReportsCollectionsRepo MakeCollectionsRepo()
		{
			return new SQLiteReportsCollectionsRepo();
		}
	}
}
