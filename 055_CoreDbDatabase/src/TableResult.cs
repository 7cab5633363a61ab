/*
 * Pairs a table with a result string, both read-only.
 */
using System;

namespace Core.Db.Database {
	[Serializable]
	public class TableResult {
		public readonly Table Table;
		public readonly string Result;

		public TableResult(Table table, string result) {
			Table = table;
			Result = result;
		}
	}
}
