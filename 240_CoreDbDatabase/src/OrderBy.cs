using System;

namespace Core.Db.Database
{
	/// <summary>
	/// This class is used to represent the ordering on a column in a select command.
	/// </summary>
	[Serializable]
	public class OrderBy
	{
		public readonly bool Descending;
		/// <summary>
		/// -1 is the unset value. Every constructor call overwrites it.
		/// </summary>
		public readonly int Column = -1;

		public OrderBy(int columnIndex, bool descending)
		{
			Column = columnIndex;
			Descending = descending;
		}
	}
}
