using System;
using Core.Sys.NoRes;

namespace Core.Db.Database
{
	/// <summary>
	/// This class is used to specify a join condition between two tables, the current table and another table.  The current table's
	/// join column is an element in the array used for the constructor.  The other table must be specified after the constructor.
	/// </summary>
	[Serializable]
	public class JoinCondition
	{
		#region *** Data members ***
		private readonly Table _tableA;
        private readonly Table _tableB;
        private readonly int _columnA = -1;
        private readonly int _columnB = -1;
		#endregion Data members

		#region *** Functions ***

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="tableA">"primary" table to join from</param>
		/// <param name="columnA">column in "primary" table</param>
		/// <param name="tableB">"foreign" table to join to</param>
		/// <param name="columnB">column in "foreign" table</param>
		public JoinCondition([NotNull] Table tableA, int columnA, [NotNull] Table tableB, int columnB)
		{
			_tableA = tableA;
			_columnA = columnA;
			_tableB = tableB;
			_columnB = columnB;
		}
		#endregion Constructors

		#region Public properties
		/// <summary>
		/// Primary table.
		/// </summary>
		public Table TableA
		{
			get
			{
				return _tableA;
			}
		}
		/// <summary>
		/// Primary column.
		/// </summary>
		public int ColumnA
		{
			get
			{
				return _columnA;
			}
		}
		/// <summary>
		/// Foreign table.
		/// </summary>
		public Table TableB
		{
			get
			{
				return _tableB;
			}
		}
		/// <summary>
		/// Foreign column.
		/// </summary>
		public int ColumnB
		{
			get
			{
				return _columnB;
			}
		}
		#endregion Public properties

		#endregion *** Functions ***
	}
}
