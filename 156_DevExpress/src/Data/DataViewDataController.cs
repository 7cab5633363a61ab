/*
 * Adapts a System.Data DataView to the grid data controller. The view's table supplies the
 * columns, locale and case sensitivity, and the view's Allow flags gate editing. The view's Sort
 * string is read back into the controller's sort columns. Row-move notifications become a delete
 * plus an add of row handles, and summaries are recomputed afterwards. A Detached DataRow at the
 * end of the view is counted apart and refused by CanRowAdded.
 */
namespace DevExpress.Data {
	using System;
	using System.ComponentModel;
	using System.Data;
	using DevExpress.XtraGrid;
	using System.Globalization;

	public class DataViewDataController : MasterViewDataController {
		public DataViewDataController(DataManager manager) : base(manager) { }
		/// <summary>
		/// Uses the current culture when no table is bound; otherwise the table's Locale and
		/// CaseSensitive settings take over, so comparisons match the DataTable's own.
		/// </summary>
		protected override void UpdateLocale() {
			locale = CultureInfo.CurrentCulture;
			if(DataAdapter.DataView != null && DataAdapter.DataView.Table != null) {
				locale = DataAdapter.DataView.Table.Locale;
				CaseSensitive = DataAdapter.DataView.Table.CaseSensitive;
			}
		}

		public DataViewDataAdapter DataAdapter { get { return base.DataAdapter as DataViewDataAdapter; } }

		/// <summary>
		/// Counts at most one detached row, and only when it is the last row of the adapter; e.g. 5
		/// rows with the fifth Detached gives 1, while a Detached third row gives 0.
		/// </summary>
		protected override int DetachedRowCount {
			get {
				if(!IsReady) return 0;
				int cnt = DataAdapter.RowCount;
				if(cnt < 1) return 0;
				DataRow row = DataAdapter.GetDataRow(cnt - 1);
				if(row != null && row.RowState == DataRowState.Detached) return 1;
				return 0;
			}
		}

		public override bool AllowNew { get { return IsReady ? DataAdapter.DataView.AllowNew : false; } }
		public override bool AllowEdit { get { return IsReady ? DataAdapter.DataView.AllowEdit : false; } }
		public override bool AllowDelete { get { return IsReady ? DataAdapter.DataView.AllowDelete : false; } }
		/// <summary>
		/// Readiness rests only on a DataView being bound; until then the Allow flags above report
		/// false and the methods below return early.
		/// </summary>
		public override bool IsReady { get { return DataAdapter.DataView != null; } }
		public override bool CanSort { get { return true; } }
		public override bool CanFilter { get { return true; } }
		
		protected override CustomDataAdapter CreateDataAdapter() {
			return new DataViewDataAdapter(this);
		}

		/// <summary>
		/// The sort is read back from the view's own Sort string rather than kept separately, so a
		/// sort set directly on the DataView is reflected too.
		/// </summary>
		protected override void UpdateControllerSorting() {
			if(DataAdapter.IsReady) ParseColumnSortString(DataAdapter.DataView.Sort);
		}

		/// <summary>
		/// Column handles equal DataColumn ordinals, because each info is initialised with
		/// col.Ordinal in table order.
		/// </summary>
		protected override void LoadColumnDefinitions() {
			if(!IsReady) return;
			Columns.Clear();
			foreach(DataColumn col in DataAdapter.DataView.Table.Columns) {
				DataColumnInfo info = this.CreateDataColumnInfo();
				info.Init(new DataColumnInitInfo(null, col.ColumnName, col.Caption, col.DataType, col.ReadOnly, col.Ordinal));
				Columns.Add(info);
			}
		}

		/// <summary>
		/// When filtered-out rows are wanted, this walks the underlying table rather than the view,
		/// so rows hidden by the view's filter are included. Deleted rows contribute their Original
		/// version, since their current version cannot be read.
		/// </summary>
		protected override object[] GetColumnValues(int columnHandle, int maxCount, bool bIncludeFilteredOut) {
			if(!bIncludeFilteredOut)
				return base.GetColumnValues(columnHandle, maxCount, bIncludeFilteredOut);
			if(!IsReady) return null;
			int n = DataAdapter.DataView.Table.Rows.Count;
			// A maxCount of -1 means no limit; e.g. 100 table rows with maxCount 20 yields an
			// array of 20.
			if(maxCount != -1 && n > maxCount) n = maxCount;
			if(!IsValidColumnHandle(columnHandle) || (n < 1)) return null;
			object[] obs = new object[n];
			for(int i = 0; i < n; i++)
			{
				DataRow row = DataAdapter.DataView.Table.Rows[i];
				object value = row.RowState == DataRowState.Deleted ? row[columnHandle, DataRowVersion.Original] : row[columnHandle];
				// Null, DBNull and non-comparable values leave their slot null, so the array
				// length still equals the number of rows scanned.
				if(value != null && !(value is DBNull) && value is IComparable)
					obs[i] = value;
			}
			return obs;
		}

		/// <summary>
		/// Turns a Sort string such as "[Unit Price] DESC, Name" into sort columns. Each
		/// comma-separated part is trimmed, and a trailing DESC sets descending. Surrounding
		/// brackets are removed, and the name is converted before lookup. Unknown names, and
		/// columns whose SortOrder is not None, are skipped.
		/// </summary>
		void ParseColumnSortString(string sortStr) {
			int i = 0;
			InternalClearSorting();
			if(sortStr.Length == 0) return;
			do {
				int j = sortStr.IndexOf(',', i);
				string s;
				if(j == -1) s = sortStr.Substring(i);
				else s = sortStr.Substring(i, j - i);
				// When no comma remains, j is -1, so i becomes 0 and the loop ends after this last
				// part.
				i = j + 1;
				s = s.Trim();
				if(s.Length > 0) {
					ColumnSortOrder sortOrder = ColumnSortOrder.Ascending;
					// For a bracketed name the space search starts at the last ']', so spaces
					// inside the brackets are not taken as the separator before DESC.
					j = s.StartsWith("[") ? s.IndexOf(' ', Math.Max(s.LastIndexOf(']'), 0)) : s.IndexOf(' ');
					if(j != -1) {
						if(s.Substring(j + 1).ToUpper() == "DESC")
							sortOrder = ColumnSortOrder.Descending;
						s = s.Substring(0, j);
					}
					// One-character names skip bracket stripping and name conversion.
					if(s.Length > 1) {
						if(s.StartsWith("[") && s.EndsWith("]")) s = s.Substring(1, s.Length - 2);
						s = ConvertColumnName(s, false, true);
					}
					DataColumnInfo column = Columns[s];
					if(column != null && column.SortOrder == ColumnSortOrder.None) {
						column.SortOrder = sortOrder;
						SortColumns.Add(column);
					}
				}
			} while(i != 0);
		}
		/// <summary>
		/// Treats a move as removal at the old handle plus insertion at the new one; an oldIndex
		/// below -1 is handled as a plain add.
		/// </summary>
		protected override bool DoRowMoved(int oldIndex, int newIndex) {
			bool changed = false;
			if(newIndex < 0) return false;
			if(oldIndex < -1) return DoRowAdded(newIndex);
			DataRow oldRow = DataAdapter.GetDataRow(oldIndex);
			DataRow newRow = DataAdapter.GetDataRow(newIndex);
			if(oldRow == null || newRow == null) return false;
			DataRowState oldState = oldRow.RowState;
			DataRowState newState = newRow.RowState;
			// When the two states differ and one row is Added, both indexes collapse onto the
			// Added row's index, so the delete and re-add act on the same handle.
			if(newState != oldState) {
				if(newState == DataRowState.Added) oldIndex = newIndex;
				if(oldState == DataRowState.Added) newIndex = oldIndex;
			}
			// The non-short-circuit | makes both the delete and the add run even when the first
			// one already reports a change.
			changed |= InternalRowDeleted(oldIndex, false) | InternalRowAdded(newIndex, false);
			if(IsGroupMode) CalcGroupsSummary();
			UpdateTotalSummary(newIndex);
			if(changed) {
				MakeVisibleRowList();
				RaiseVisibleListChanged();
			}
			return changed;
		}

		/// <summary>
		/// Rows without a DataRowView and Detached rows are refused; the latter are counted by
		/// DetachedRowCount instead.
		/// </summary>
		protected override bool CanRowAdded(int rowHandle) {
			DataRowView rowView = DataAdapter.GetDataRowView(rowHandle);
			if(rowView == null) return false;
			if(rowView.Row.RowState == DataRowState.Detached) return false;
			return true;
		}
	}

}
