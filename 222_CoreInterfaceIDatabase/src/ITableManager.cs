/*
 * Groups a set of tables and links to the collection it belongs to.
 */
using System.Collections.Generic;

namespace Core.Interface.IDatabase
{
	public interface ITableManager
	{
		IEnumerable<ITable> Tables { get; }
		ITableManagerCollection TableManagerCollection { get; }
	}
}
