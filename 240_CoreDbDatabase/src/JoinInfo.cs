using System;


using Core.Data.Res;

using Core.Sys.NoRes;

namespace Core.Db.Database
{
	/// <summary>
	/// This class is used to define a join relationship between two tables.  Using this class, a Select function can return values from multiple tables,
	/// in place of multiple query functions that would have to be called, one for each table.  This class would generally never be constructed outside
	/// the Table class, so all variables are only accessible using properties (and constructors) not functions.
	/// </summary>
	[Serializable]
	public class JoinInfo
	{
		#region *** Data members ***

		/// <summary>
		/// the table that gets joined into this one
		/// </summary>
		[NotNull]
		private readonly Table _otherTable;

		/// <summary>
		/// join condition
		/// </summary>
		private readonly JoinCondition[] _joinConditions;

		/// <summary>
		/// joined where conditions (where conditions goes after join condition clause(s) in the SQL select command)
		/// </summary>
		private readonly WhereConditions _whereConditions;

		#endregion Data members

		#region *** Functions ***

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="otherTable"></param>
		/// <param name="columnsInResult"></param>
		/// <param name="joinConditions"></param>
		/// <param name="whereConditions"></param>
		public JoinInfo([NotNull] Table otherTable, int[] columnsInResult, JoinCondition[] joinConditions, WhereConditions whereConditions)
		{
			_otherTable = otherTable;
			// Unlike the other fields, ColumnsInResult can still be changed after construction.
			ColumnsInResult = columnsInResult;
			_joinConditions = joinConditions;
			_whereConditions = whereConditions;
		}
		#endregion Constructors

		#region Public functions
		/// <summary>
		/// table instance to join to
		/// </summary>
		[NotNull]
		public Table OtherTable
		{
			get
			{
				return _otherTable;
			}
		}
		/// <summary>
		/// column indexes in the results that are being queried
		/// </summary>
		public int[] ColumnsInResult { get; set; }
		/// <summary>
		/// join condition
		/// </summary>
		public JoinCondition[] JoinConditions
		{
			get
			{
				return _joinConditions;
			}
		}
		/// <summary>
		/// joined where conditions (where conditions goes after join condition clause(s) in the SQL select command)
		/// </summary>
		public WhereConditions WhereConditions
		{
			get
			{
				return _whereConditions;
			}
		}

		#endregion Public functions
		#endregion *** Functions ***
	}
}
