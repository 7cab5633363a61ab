/*
 * Defines a phase table whose rows hold a phase id, a description, a predecessors string and a
 * base instance. GetLayout builds the column and index layout once and caches it.
 * GetSelectionItems and GetSelectionItemsAsync run the same query: they select the phase and
 * description columns, plus predecessors on request, sorted by description or by id. RowToItem
 * then turns each row into a PhaseSelectionItem. The async variant returns its collection, or null
 * on failure, through the callback before it returns.
 */
namespace Core.Db.Tables {
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using Core.Db.Database;
	using Core.Interface.IDatabase;
	using Core.Interface.ITables;
	using Core.Sys;

	[Serializable]
	public class Phase : DalmeNixInstanceTable, IPhase {
		/// <summary>
		/// These indexes must match the order of the Column array in GetLayout.
		/// </summary>
		private const int colPhase = 0;
		private const int colDesc = 1;
		private const int colPreds = 2;
		private const int colBaseInstance = 3;

		internal const int dbLengthDesc = 40;
		internal const int dbLengthPreds = 64;

		private static TableLayout _layout;

		[NotNull]
		public static TableLayout GetLayout() {
			if(_layout == null) {
				// base_instance is non-nullable and declared with "0" as its default.
				Column[] c = {
					new Column("phase_id", Column.DataTypeEnum.Integer, false, 0, 0),
					new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
					new Column("preds", Column.DataTypeEnum.String, true, dbLengthPreds, 0),
					new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0")
				};

				// i0 pairs base instance with phase id; i1 pairs base instance with description.
				Index[] indexes = { new Index("i0", new[] { c[colBaseInstance], c[colPhase] }, true, true), new Index("i1", new[] { c[colBaseInstance], c[colDesc] }, true, false) };

				_layout = new TableLayout("phases", c, indexes);
			}

			return _layout;
		}

		public Phase([CanBeNull] Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables){}

		public Phase([NotNull] Phase table)
			: base(table){}

		public override ITable ConstructCopy() {
			return new Phase(this);
		}

		public override int BaseInstanceColumn {
			get { return colBaseInstance; }
		}

		#region IPhase Members

		private PhaseSelectionItem RowToItem(System.Data.DataRow row, bool includePreds) {
			var newPhase = new PhaseSelectionItem {Phase = GetColumnAsInteger(colPhase, row), Description = GetColumnAsString(colDesc, row)};

			// Without includePreds, Predecessors keeps its default because the column was not
			// selected.
			if(includePreds)
				newPhase.Predecessors = GetColumnAsString(colPreds, row);

			return newPhase;
		}

		public List<PhaseSelectionItem> GetSelectionItems(bool includePreds, bool sortByDesc) {
			var selectColumns = new List<int>{colPhase, colDesc};

			if(includePreds)
				selectColumns.Add(colPreds);

			var orderBy = new[] {new OrderBy(sortByDesc ? colDesc : colPhase, false)};

			System.Data.DataRowCollection rows;
			// A failed read returns null, not an empty list, so callers must check for null.
			if(!GetDataRows(selectColumns.ToArray(), null, orderBy, out rows))
				return null;

			var pList = new List<PhaseSelectionItem>();
		
			foreach(System.Data.DataRow row in rows)
				pList.Add(RowToItem(row, includePreds));

			return pList;
		}

		public void GetSelectionItemsAsync(bool includePreds, bool sortByDesc, Action<ObservableCollection<PhaseSelectionItem>> onComplete) {
			var selectColumns = new List<int> { colPhase, colDesc };

			if(includePreds)
				selectColumns.Add(colPreds);

			var orderBy = new[] { new OrderBy(sortByDesc ? colDesc : colPhase, false) };

			System.Data.DataRowCollection rows;
			// The callback receives null on failure, matching the null return of the synchronous
			// version.
			if(!GetDataRows(selectColumns.ToArray(), null, orderBy, out rows)) {
				onComplete(null);
				return;
			}

			var pList = new ObservableCollection<PhaseSelectionItem>();

			foreach(System.Data.DataRow row in rows)
				pList.Add(RowToItem(row, includePreds));

			onComplete(pList);
		}

		#endregion
	}
}
