/*
 * Joins a column index in one table to a column index in another. The constructor always
 * overwrites the -1 initial values.
 */
using System;
using Core.Sys;

namespace Core.Db.Database {
	[Serializable]
	public class JoinCondition {
		private readonly Table _tableA;
		private readonly Table _tableB;
		private readonly int _columnA = -1;
		private readonly int _columnB = -1;

		public JoinCondition([NotNull] Table tableA, int columnA, [NotNull] Table tableB, int columnB) {
			_tableA = tableA;
			_columnA = columnA;
			_tableB = tableB;
			_columnB = columnB;
		}

		public Table TableA {
			get {
				return _tableA;
			}
		}

		public int ColumnA {
			get {
				return _columnA;
			}
		}

		public Table TableB {
			get {
				return _tableB;
			}
		}

		public int ColumnB {
			get {
				return _columnB;
			}
		}
	}
}
