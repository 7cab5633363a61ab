/*
 * Describes a join with another table: the columns to include in the result, the join conditions
 * and optional where conditions. Both kinds of condition may be null, and only ColumnsInResult can
 * change after construction.
 */
using System;
using Core.Sys;

namespace Core.Db.Database {
	[Serializable]
	public class JoinInfo {
		[NotNull] private readonly Table _otherTable;
		[CanBeNull] private readonly JoinCondition[] _joinConditions;
		[CanBeNull] private readonly WhereConditions _whereConditions;

		public JoinInfo([NotNull] Table otherTable, int[] columnsInResult, JoinCondition[] joinConditions, WhereConditions whereConditions) {
			_otherTable = otherTable;
			ColumnsInResult = columnsInResult;
			_joinConditions = joinConditions;
			_whereConditions = whereConditions;
		}

		[NotNull]
		public Table OtherTable {
			get {
				return _otherTable;
			}
		}

		public int[] ColumnsInResult {
			get;
			set;
		}

		public JoinCondition[] JoinConditions {
			get {
				return _joinConditions;
			}
		}

		public WhereConditions WhereConditions {
			get {
				return _whereConditions;
			}
		}
	}
}
