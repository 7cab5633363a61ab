/*
 * Maps one int column index to another, with no members of its own.
 */
using System.Collections.Generic;

namespace Core.Db.Database {
	public class ColumnMap : Dictionary<int, int> {
	}
}
