/*
 * A DataTable copied from another table's columns, primary key and rows.
 */
using System;
using System.Data;

namespace Core.Interface.IDatabase
{
	public class KeysTable : DataTable
	{
		public KeysTable(string tableName) : base(tableName) { }

		public KeysTable(DataTable table) : base(table.TableName)
		{
			foreach (DataColumn col in table.Columns) Columns.Add(col.ColumnName, col.DataType);
			// Key columns are looked up by name in this table's own Columns, because the source
			// table's DataColumn objects cannot serve as keys here.
			PrimaryKey = Array.ConvertAll(table.PrimaryKey, col => Columns[col.ColumnName]);
			foreach (DataRow row in table.Rows) ImportRow(row);
		}
	}
}
