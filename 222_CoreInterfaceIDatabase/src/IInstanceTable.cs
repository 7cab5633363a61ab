/*
 * A table scoped by an instance number, with per-instance copy, delete and copy construction.
 */
namespace Core.Interface.IDatabase
{
	public interface IInstanceTable : ITable
	{
		int		Instance	{ get; }

		bool	CopyInstance			(int fromInstance, int toInstance);
		bool	DeleteInstanceRecords	(int instance);
		IInstanceTable ConstructICopy(int instance);
	}
}
