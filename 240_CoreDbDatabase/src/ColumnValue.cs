/*
 * Pairs a column index with an untyped value, and both can be changed after construction.
 */
using System;
using System.Runtime.CompilerServices;

namespace Core.Db.Database
{
	[Serializable]
	public class ColumnValue
	{
		public ColumnValue(int columnIndex, object val)
		{
			Column = columnIndex;
			Value = val;
		}

		public int Column
		{
			get;
			set;
		}

		public object Value
		{
			get;
			set;
		}
	}
}
