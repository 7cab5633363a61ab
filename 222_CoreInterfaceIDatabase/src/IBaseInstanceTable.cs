/*
 * A table that exposes a base instance number alongside the ITable members.
 */
namespace Core.Interface.IDatabase
{
	public interface IBaseInstanceTable : ITable
	{
		int BaseInstance { get; }
	}
}
