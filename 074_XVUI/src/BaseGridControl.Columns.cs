/*
 * Builds the column layout of the DevExpress grid view behind BaseGridControl and keeps focus,
 * grouping and room-column visibility consistent while the data underneath changes. Data refreshes
 * are bracketed: StartDataUpdate records the focused column and top row and suspends painting,
 * sorting and total updates, and EndDataUpdate lifts them again and re-applies focus through
 * ResetFocus. A view is rebuilt by ResetColumns followed by the Add*Columns methods, which record
 * the absolute index of the first room, detail and total column for the lookup helpers. Room
 * columns scroll sideways as a window over _filteredColumns: CalcVisibleRoomColumns picks the
 * window from a scroll value and UpdateRoomColumnVisibility shows only those columns.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace XV.UI {
	public partial class BaseGridControl : UserControl {
		/// <summary>
		/// Footers are shown only under expanded groups when the data option is set; otherwise they
		/// are hidden entirely.
		/// </summary>
		protected void ShowFooterChanged() {
			if (_data.ShowFooterForExpandedGroups) {
				_gridView.GroupFooterShowMode = GroupFooterShowMode.VisibleIfExpanded;
			} else {
				_gridView.GroupFooterShowMode = GroupFooterShowMode.Hidden;
			}
		}
		#region BaseData stuff
		/// <summary>
		/// Event wrapper; StartDataUpdate calls BeginUpdate and BeginSort, which are only balanced
		/// by EndDataUpdate, so each start must be followed by an end.
		/// </summary>
		protected void _startDataUpdate(object sender, EventArgs e) {
			StartDataUpdate();
		}
		protected void StartDataUpdate() {
			// Captured before the view is suspended so that EndDataUpdate and ResetFocus can
			// restore the column and scroll position once rows have changed.
			_savedColumn = _gridView.FocusedColumn;
			_updateSaveTopIndex = _gridView.TopRowIndex;
			_gridView.BeginUpdate();
			_gridView.BeginSort();
			_data.EnableTotalUpdates = false;
			// While data changes, the category-selector filter is narrowed to the TotalRow
			// criterion; EndDataUpdate widens it again to TotalRow OR ShowAlways OR ShowNow.
			_itemCatSelCol.FilterInfo = new ColumnFilterInfo(ColumnFilterType.DisplayCriteria,
				null, "TotalRow");
		}
		protected void _endDataUpdate(object sender, EventArgs e) {
			EndDataUpdate();
		}
		protected void EndDataUpdate() {
			_itemCatSelCol.FilterInfo = new ColumnFilterInfo(ColumnFilterType.DisplayCriteria,
				null, "TotalRow OR ShowAlways OR ShowNow");
			_gridView.EndSort();
			// Read before ResetFocus and written back after it, so whatever ResetFocus causes to
			// be stored there is discarded whenever a focus row is being applied.
			int saveTop = _saveTopIndex;
			ResetFocus(false);
			if (_data.FocusRowID != DONT_CHANGE_FOCUS_ROWID) {
				_saveTopIndex = saveTop;
				// -999999 is the grid's invalid row handle, meaning the saved top row has no
				// parent group row.
				int rowHandle = _gridView.GetParentRowHandle(_updateSaveTopIndex);
				// _collapsedFullGroupRowHandles holds group display texts, not handles; the old
				// top row is restored unless it lies inside a group that is being kept collapsed.
				if (rowHandle == -999999 || !_collapsedFullGroupRowHandles.Contains(_gridView.GetRowGroupDisplayText(rowHandle))) {
					_gridView.TopRowIndex = _updateSaveTopIndex;
				}
			}
			// Re-enabled before EndUpdate, mirroring the order of StartDataUpdate in reverse.
			_data.EnableTotalUpdates = true;
			_gridView.EndUpdate();
		}
		/// <summary>
		/// Walks every table row to find the one whose first column equals _data.FocusRowID and
		/// focuses it; with onlyFocusRow the walk stops at that match. Otherwise, when expand
		/// buttons are drawn on the header, groups listed as collapsed are collapsed again. The
		/// table index is passed to GetParentRowHandle as if it were a row handle.
		/// </summary>
		protected void ResetFocus(bool onlyFocusRow) {
			bool drawExpandButtonOnRow = !onlyFocusRow && _data.DrawGroupExpandButton && _data.DrawRowButtonOnHeader;
			string oldLabel = "";
			int focusHandle = 0;
			bool focusFound = false;
			// Held true only for the duration of the loop, so focus changes made here can be told
			// apart from user focus changes.
			_focusRowChangedMutex = true;
			int focusParentRowHandle;
			bool ensureRowVisible = false;
			// With the DONT_CHANGE_FOCUS_ROWID sentinel, focusing and selecting are skipped, but
			// the group collapsing inside the loop still runs.
			bool skipFocus = _data.FocusRowID == DONT_CHANGE_FOCUS_ROWID;
			for (int newIndex = 0, numItems = _itemsTable.Rows.Count; newIndex < numItems; newIndex++) {
				int newIndexLocal = newIndex;
				DataRow dr = _itemsTable.Rows[newIndex];
				if (dr == null) {
					continue;
				}
				if (drawExpandButtonOnRow) {
					string newLabel = dr[_itemSort1Col.AbsoluteIndex].ToString();
					// The label check runs once per run of equal sort labels in table order;
					// labels A, A, B cause two group lookups, not three.
					if (newLabel != oldLabel) {
						oldLabel = newLabel;
						focusParentRowHandle = _gridView.GetParentRowHandle(newIndexLocal);
						if (focusParentRowHandle != -999999 && _collapsedFullGroupRowHandles.Contains(_gridView.GetRowGroupDisplayText(focusParentRowHandle))) {
							_gridView.SetRowExpanded(focusParentRowHandle, false, false);
						}
					}
				}
				// Column 0 of each table row must hold a boxed int row ID; any other type fails at
				// this cast.
				int rowID = (int)dr[0];
				if (!skipFocus && _data.FocusRowID == rowID) {
					focusHandle = GetRowHandleFromRow(dr);
					focusFound = true;
					_gridView.FocusedRowHandle = focusHandle;
					// Only recorded here; scrolling happens after the loop so the row can be moved
					// to the top of the view once.
					if (_gridView.IsRowVisible(focusHandle) != RowVisibleState.Visible) {
						ensureRowVisible = true;
					}
					if (onlyFocusRow) {
						break;
					}
				}
			}
			_focusRowChangedMutex = false;
			if (!skipFocus) {
				_sendFocusRowChangedEvent = true;
				// When the row ID was not found, the last known focus handle is used instead.
				// A negative (group row) handle is then clamped to row 0.
				if (!focusFound) {
					focusHandle = _lastFocusHandle;
				}
				if (focusHandle < 0) {
					focusHandle = 0;
				}
				// Selection and focus are applied only when the focus row is not hidden inside a
				// group that is kept collapsed.
				focusParentRowHandle = _gridView.GetParentRowHandle(focusHandle);
				if (focusParentRowHandle == -999999 || !_collapsedFullGroupRowHandles.Contains(_gridView.GetRowGroupDisplayText(focusParentRowHandle))) {
					_gridView.ClearSelection();
					_gridView.SelectRow(focusHandle);
					_gridView.FocusedRowHandle = focusHandle;
				}
				// When expand buttons are drawn, a listed parent group is collapsed again and
				// scrolling is skipped; in every other case an off-screen focus row becomes the
				// top row.
				if (drawExpandButtonOnRow) {
					focusParentRowHandle = _gridView.GetParentRowHandle(focusHandle);
					if (focusParentRowHandle != -999999 && _collapsedFullGroupRowHandles.Contains(_gridView.GetRowGroupDisplayText(focusParentRowHandle))) {
						_gridView.SetRowExpanded(focusParentRowHandle, false, false);
					} else if (ensureRowVisible) {
						_gridView.TopRowIndex = focusHandle;
					}
				} else {
					if (ensureRowVisible) {
						_gridView.TopRowIndex = focusHandle;
					}
				}
				// The column saved by StartDataUpdate is refocused only if it still belongs to the
				// view, which ColumnHandle >= 0 indicates.
				if (!onlyFocusRow && _savedColumn != null && _savedColumn.ColumnHandle >= 0) {
					_gridView.FocusedColumn = _savedColumn;
				}
			}
		}
		/// <summary>
		/// Linear search that compares DataRow references against the view's rows for handles 0 up
		/// to min(table rows, TotalRowCount) - 1. A null or unmatched row yields 0, so it cannot be
		/// told apart from the row at handle 0.
		/// </summary>
		protected int GetRowHandleFromRow(DataRow row) {
			int rowHandle = 0;
			if (row != null) {
				int count = Math.Min(_itemsTable.Rows.Count, _gridView.TotalRowCount);
				for (int i = 0; i < count; i++) {
					if (row == _gridView.GetDataRow(i)) {
						rowHandle = i;
						break;
					}
				}
			}
			return rowHandle;
		}
		#endregion
		#region PresentationLayer stuff
		protected void InitColors() {
			// Target headers get the highlight colour lightened by 1.60 and selected headers and
			// cells a paler shade at 1.80.
			Color lightColorTarget = ControlPaint.Light(SystemColors.Highlight, 1.60f);
			Color lightColorSelected = ControlPaint.Light(SystemColors.Highlight, 1.80f);
			_grid.Styles["TargetHeader"].BackColor = lightColorTarget;
			_grid.Styles["TargetHeaderLvl"].BackColor = lightColorTarget;
			_grid.Styles["SelectedHeader"].BackColor = lightColorSelected;
			_grid.Styles["SelectedHeaderLvl"].BackColor = lightColorSelected;
			_grid.Styles["SelectedCell"].BackColor = lightColorSelected;
		}
		/// <summary>
		/// The order of steps matters: ResetColumns sets the first-column indices to -1, the Add
		/// methods set them again, and SetUpSort reads _firstTotalGridColumn. With
		/// saveSelectionFilter the ShowNow flags are kept and the expand columns are reset at the
		/// end.
		/// </summary>
		protected virtual void InitSummaryView(bool saveSelectionFilter) {
			ResetColumns();
			AddRoomColumns();
			AddDetailColumns();
			AddTotalColumns();
			AddLastColumn();
			SetCustomGridColumnSettings(_itemDescriptionCol, _itemsTable.Columns[_itemDescriptionCol.FieldName]);
			SetCustomGridColumnSettings(_itemCatSelCol, _itemsTable.Columns[_itemCatSelCol.FieldName]);
			// In summary mode the ID column binds to SummaryID and the grouping column starts on
			// Phase; SetUpSort may then rebind it.
			_itemIDCol.FieldName = "SummaryID";
			_itemSort1Col.FieldName = "Phase";
			_itemCatSelCol.SortOrder = ColumnSortOrder.Ascending; 
			_itemDescriptionCol.SortOrder = ColumnSortOrder.Ascending; 
			switch (_groupBy) {
				case SummaryGroupBy.Phase:
					SetUpSort("Phase");
					break;
				case SummaryGroupBy.Category:
					SetUpSort("Category");
					break;
				case SummaryGroupBy.Trade:
					SetUpSort("Trade");
					break;
				case SummaryGroupBy.None:
					// Removes the grouping instead of calling SetUpSort, so the group summary
					// stays as it is.
					_itemSort1Col.GroupIndex = -1;
					break;
			}
			if (!saveSelectionFilter) {
				ResetShowNow();
			}
			FillSelectedAndFilteredFromGroupTable();
			_itemCatSelCol.FilterInfo = new ColumnFilterInfo(ColumnFilterType.DisplayCriteria,
				null, "TotalRow OR ShowAlways OR ShowNow");
			// Room selection is initialized on the first build, or when room columns exist but
			// none are filtered; in all other cases only the layout is refreshed.
			if (_firstInit || (_firstRoomGridColumn != -1 && _filteredColumns.Count == 0)) {
				if (!_setRoomSelected) {
					SelectAllRooms(true);
					ResetFilteredRoomColumns();
					ClearRoomSelection();
				} else {
					SelectAllRooms(false);
				}
			} else {
				LayoutChanged(false);
			}
			SaveFilteredAndSelectedState();
			if (saveSelectionFilter) {
				ResetExpandColumns();
			}
			RefreshRoomHeaderImage();
			_firstInit = false;
		}
		/// <summary>
		/// Groups by the given field. When total columns exist, group summary item 0 is pointed at
		/// the first total column, so that summary item must already exist.
		/// </summary>
		private void SetUpSort(string sortColFieldName) {
			_itemSort1Col.FieldName = sortColFieldName;
			_itemSort1Col.GroupIndex = 0;
			if (_firstTotalGridColumn != -1) {
				_gridView.GroupSummary[0].FieldName = _gridView.Columns[_firstTotalGridColumn].FieldName;
				_gridView.GroupSummary[0].ShowInColumn = _gridView.Columns[_firstTotalGridColumn];
			}
		}
		/// <summary>
		/// The grouping view shows the fixed columns and total columns only. The field name is set
		/// before CalculateGroupSortValues, and grouping uses the GroupSort values it produces.
		/// </summary>
		protected void InitGroupingView() {
			ResetColumns();
			AddTotalColumns();
			_itemIDCol.FieldName = "LineItemID";
			_itemSort1Col.FieldName = "GroupSort";
			CalculateGroupSortValues();
			_itemSort1Col.GroupIndex = 0;
			_firstInit = false;
		}
		#region Columns
		/// <summary>
		/// Clears the view and re-adds the fixed columns between BeginInit and EndInit. The
		/// first-column indices go back to -1 and the selected and filtered lists are emptied, so
		/// the Add methods must run before anything uses them.
		/// </summary>
		protected void ResetColumns() {
			_gridView.BeginInit();
			_gridView.Columns.Clear();
			_lastCol = null;
			_gridView.Columns.AddRange(new GridColumn[] { _itemIDCol, _itemCategoryCol, _itemSelectorCol, _itemCatSelCol, _itemDescriptionCol, _itemActivityCol, _itemSort1Col});
			_gridView.ClearGrouping();
			_gridView.ClearSorting();
			_firstRoomGridColumn = -1;
			_firstTotalGridColumn = -1;
			_firstDetailGridColumn = -1;
			_selectedColumns.Clear();
			_filteredColumns.Clear();
			_gridView.EndInit();
			_gridView.FocusedColumn = _itemDescriptionCol;
		}
		protected void ResetShowNow() {
			foreach(DataRow row in _itemsTable.Rows) {
				// Each row must hold a non-null bool in ShowNow, or the cast fails.
				if((bool)row["ShowNow"]) {
					row["ShowNow"] = false;
				}
			}
		}
		/// <summary>
		/// Room columns are added hidden (VisibleIndex -1); UpdateRoomColumnVisibility later shows
		/// the current scroll window.
		/// </summary>
		protected void AddRoomColumns() {
			if (!HasRoomColumns) {
				return;
			}
			bool isFirst = true;
			foreach (int itemIndex in _data.RoomColumns) {
				DataColumn dc = _itemsTable.Columns[itemIndex];
				GridColumn gridCol = _gridView.Columns.Add(dc.ColumnName);
				// Columns are recreated on each rebuild, so _savedColumn is rebound by Name to the
				// new instance so that ResetFocus can refocus it.
				if (_savedColumn != null && _savedColumn.Name == gridCol.Name) {
					_savedColumn = gridCol;
				}
				if (isFirst) {
					// GetRoomColumns treats the room columns as a contiguous block starting at
					// this absolute index.
					_firstRoomGridColumn = gridCol.AbsoluteIndex;
					isFirst = false;
				}
				gridCol.VisibleIndex = -1;
				gridCol.Width = _roomColumnWidth;
				gridCol.FormatString = "#;;";
				gridCol.Options = ColumnOptions.CanFocused;
				gridCol.ColumnEdit = _repositoryItemTextEdit;
				SetCustomGridColumnSettings(gridCol, dc);
			}
		}
		protected void AddDetailColumns() {
			if (_data.DetailColumns == null || !_showDetail) {
				return;
			}
			// When CalcDetailColumnMinWidth is set, the minimum width is the widest caption
			// measured in the header font plus 2 px, floored at MinRoomColumnWidth. For example,
			// captions measuring 40.3 and 55.8 px give 42 and 57, so 57 is kept unless
			// MinRoomColumnWidth is larger.
			_calcedMinDetailColWidth = 0;
			Graphics gfx = null;
			if (_data.CalcDetailColumnMinWidth) {
				// Created from the grid's window handle and disposed after the loop, only when the
				// width is being measured.
				gfx = Graphics.FromHwnd(_grid.Handle);
			}
			bool isFirst = true;
			foreach (int itemIndex in _data.DetailColumns) {
				DataColumn dc = _itemsTable.Columns[itemIndex];
				GridColumn gridCol = _gridView.Columns.Add(dc.ColumnName);
				if (_savedColumn != null && _savedColumn.Name == gridCol.Name) {
					_savedColumn = gridCol;
				}
				if (isFirst) {
					_firstDetailGridColumn = gridCol.AbsoluteIndex;
					isFirst = false;
				}
				if (_data.CalcDetailColumnMinWidth) {
					ViewStyle style = _grid.Styles["HeaderPanel"];
					if (gfx != null) {
						int width = (int)gfx.MeasureString(dc.Caption, style.Font).Width + 2;
						if (width > _calcedMinDetailColWidth) {
							_calcedMinDetailColWidth = width;
						}
					}
				}
				// 999 appends the column after the columns already visible.
				gridCol.VisibleIndex = 999;
				gridCol.Width = DEFAULT_TOTAL_COLUMN_WIDTH;
				gridCol.FormatString = "#;;";
				gridCol.Options = ColumnOptions.CanFocused;
				gridCol.StyleName = "Style1";
				SetCustomGridColumnSettings(gridCol, dc);
			}
			if (_data.CalcDetailColumnMinWidth) {
				if (_calcedMinDetailColWidth < MinRoomColumnWidth) {
					_calcedMinDetailColWidth = MinRoomColumnWidth;
				}
				if (gfx != null) {
					gfx.Dispose();
				}
			}
		}
		protected void AddTotalColumns() {
			if (_data.TotalColumns == null) {
				return;
			}
			bool isFirst = true;
			foreach (int itemIndex in _data.TotalColumns) {
				DataColumn dc = _itemsTable.Columns[itemIndex];
				GridColumn gridCol = _gridView.Columns.Add(dc.ColumnName);
                if (_savedColumn != null && _savedColumn.Name == gridCol.Name) {
					_savedColumn = gridCol;
				}
				if (isFirst) {
					// The first total column uses the "c2" currency format. When detail columns
					// exist, its trimmed caption gets three leading spaces, so "Total" becomes "
					// Total".
					_firstTotalGridColumn = gridCol.AbsoluteIndex;
					gridCol.FormatString = "c2";
					if (_data.DetailColumns != null && _data.DetailColumns.Length > 0) {
						string t = gridCol.Caption.Trim();
						gridCol.Caption = t.PadLeft(t.Length+3);
					}
					isFirst = false;
				} else {
					gridCol.FormatString = "#;;";
				}
				gridCol.VisibleIndex = 999;
				gridCol.Width = DEFAULT_TOTAL_COLUMN_WIDTH;
				gridCol.Options = ColumnOptions.CanFocused;
				SetCustomGridColumnSettings(gridCol, dc);
			}
		}
		protected void AddLastColumn() {
			// last col
			_lastCol = _gridView.Columns.Add();
			_lastCol.Options = ColumnOptions.None;
			_lastCol.Width = 2000;
			_lastCol.VisibleIndex = 999;
		}
		/// <summary>
		/// Settings come from _data. A null result leaves the column untouched, and Custom or None
		/// keep whatever editor is already set, such as the text editor assigned to room columns.
		/// </summary>
		protected void SetCustomGridColumnSettings(GridColumn c, DataColumn dc) {
			GridColumnSettings settings = _data.SetGridColumnOptions(c, dc);
			if (settings != null) {
				c.CustomFormat = settings;
				if (settings.UseColumnEditor) {
					switch (settings.ColumnEditor){
						case CellEditorType.Custom:
							break;
						case CellEditorType.CheckBox:
							c.ColumnEdit = _repositoryItemCheckEdit;
							break;
						case CellEditorType.ComboBox:
							c.ColumnEdit = _repositoryItemComboBox;
							break;
						case CellEditorType.None:
							break;
						case CellEditorType.SpinButton:
							c.ColumnEdit = _repositoryItemSpinEdit;
							break;
						case CellEditorType.TextEdit:
							c.ColumnEdit = _repositoryItemTextEdit;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Sums the widths of visible columns with absolute index below index. With widths 50
		/// (visible), 80 (hidden) and 60 (visible), the offset for index 3 is 110.
		/// </summary>
		protected int GetColumnOffset(int index) {
			int result = 0;
			for (int i = 0; i < index; i++) {
				GridColumn c = _gridView.Columns[i];
				if (c.VisibleIndex >= 0) {
					result += c.Width;
				}
			}
			return result;
		}
		/// <summary>
		/// Gets a list of the room columns displayed in the grid.
		/// </summary>
		/// <returns></returns>
		protected GridColumn[] GetRoomColumns() {
			// Returns null unless distribution is Connected and the view holds at least colCount
			// columns from _firstRoomGridColumn on.
			int colCount = RoomColumnCount;
			if (_data.DistributionType != GridDistribType.Connected || _firstRoomGridColumn < 0
					|| _gridView.Columns == null || _gridView.Columns.Count < (_firstRoomGridColumn + colCount)) {
				return null;
			}
			GridColumn[] result = new GridColumn[colCount];
			for (int i = 0; i < colCount; i++) {
				result[i] = _gridView.Columns[_firstRoomGridColumn + i];
			}
			return result;
		}
		protected void UpdateExpandedState() {
			int colCount = RoomColumnCount;
			// The grouping counts as expanded exactly when every room column is filtered in.
			bool newExpanded = _filteredColumns.Count == colCount;
			if (_data != null && _data.GroupingExpanded != newExpanded) {
				_data.GroupingExpanded = newExpanded;
			}
		}
		protected void ResetFilteredRoomColumns() {
			_filteredColumns.Clear();
			if (RoomColumnCount < 1) {
				return;
			}
			// Expanded grouping shows all room columns; otherwise only the currently selected
			// ones.
			_filteredColumns.AddRange((_data.GroupingExpanded) ? GetRoomColumns() : _selectedColumns.ToArray());
			UpdateExpandedState();
		}
		protected bool IsSelectedColumn(GridColumn c) {
            return _selectedColumns.Contains(c);
		}
		protected bool IsLevelColumn(GridColumn c) {
			if (!IsRoomColumn(c)) {
				return false;
			}
			DataRow row = GetRoomGroupRow(c);
			if (row == null) {
				return false;
			}
			// Column 3 of the room group row holds the level flag as a bool.
			return (bool)row[3];
		}
		protected bool IsLevelColumn(int id) {
			DataRow row = GetRoomGroupRow(id);
			if (row == null) {
				return false;
			}
			return (bool)row[3];
		}
		/// <summary>
		/// Gets all visible room columns.
		/// </summary>
		/// <returns></returns>
		protected GridColumn[] GetVisibleRoomColumns() {
			List<GridColumn> result = new List<GridColumn>();
			// Walks the columns in visible order and returns null instead of an empty array when
			// no room column is visible.
			int count = _gridView.VisibleColumnCount;
			for (int i = 0; i < count; i++) {
				GridColumn c = _gridView.GetVisibleColumn(i);
				if (IsRoomColumn(c)) {
					result.Add(c);
				}
			}
			if (result.Count == 0) {
				return null;
			}
			return result.ToArray();
		}
		/// <summary>
		/// Gets all visible columns, both room and non-room columns.
		/// </summary>
		/// <returns></returns>
		protected GridColumn[] GetVisibleColumns() {
			List<GridColumn> result = new List<GridColumn>();
			int count = _gridView.VisibleColumnCount;
			for (int i = 0; i < count; i++) {
				result.Add(_gridView.GetVisibleColumn(i));
			}
			return result.ToArray();
		}
		/// <summary>
		/// Gets the visible column index, for example for use with the <see cref="XtraGrid"/>.
		/// </summary>
		/// <param name="roomColAbsoluteIdx">The index of the room column that is being worked with. At least 
		/// one or more room columns must be visible.</param>
		/// <returns></returns>
		protected int GetRoomColumnsVisibleIndex(int roomColAbsoluteIdx) {
			// Returns the position among the visible room columns, or -1 when the column is not
			// visible or no room column is.
			GridColumn[] visibleColumns = GetVisibleRoomColumns();
			if (visibleColumns != null) {
				int i = 0;
				foreach (GridColumn item in visibleColumns) {
					if (item.AbsoluteIndex == roomColAbsoluteIdx) {
						return i;
					}
					i++;
				}
			}
			return -1;
		}
		/// <summary>
		/// Gets the first visible room column.
		/// </summary>
		/// <returns></returns>
		protected GridColumn GetFirstVisibleRoomColumn() {
			if (!HasRoomColumns) {
				return null;
			}
			GridColumn[] visibleColumns = GetVisibleRoomColumns();
			if (visibleColumns != null && visibleColumns.Length > 0) {
				return visibleColumns[0];
			}
			return null;
		}
		/// <summary>
		/// Gets the last visible room column.
		/// </summary>
		/// <returns></returns>
		protected GridColumn GetLastVisibleRoomColumn() {
			if (!HasRoomColumns) {
				return null;
			}
			GridColumn[] visibleColumns = GetVisibleRoomColumns();
			if (visibleColumns != null && visibleColumns.Length > 0) {
				return visibleColumns[visibleColumns.Length - 1];
			}
			return null;
		}
		/// <summary>
		/// Gets the current largest number of room columns that can be displayed based on the screen width and grid sizes.
		/// </summary>
		protected List<GridColumn> CalcVisibleRoomColumns() {
			return CalcVisibleRoomColumns(_roomHeaderScroller.Value);
		}
		/// <summary>
		/// Gets the largest number of room columns that can be displayed based on screen width and grid sizes.
		/// </summary>
		/// <param name="scrollValue">scroll offset to use</param>
		protected List<GridColumn> CalcVisibleRoomColumns(int scrollValue) {
			// Without scrolling (Maximum 0) or with nothing filtered, the _filteredColumns list
			// itself is returned, not a copy. Otherwise the window is LargeChange columns starting
			// at scrollValue: with 10 filtered columns, LargeChange 4 and scrollValue 8, the
			// result is columns 8 and 9.
			if (_roomHeaderScroller.Maximum == 0 || _filteredColumns.Count == 0) {
				return _filteredColumns;
			}
			List<GridColumn> result = new List<GridColumn>();
			int colCount = _roomHeaderScroller.LargeChange;
			for (int i = 0; i < colCount && (scrollValue + i) < _filteredColumns.Count; i++) {
				result.Add(_filteredColumns[scrollValue + i]);
			}
			return result;
		}
		/// <summary>
		/// Gets the room columns in the grid of certain room types (e.g. bedroom, room, suite etc).
		/// </summary>
		/// <param name="groupTypes"></param>
		protected GridColumn[] GetRoomColumnsByType(int[] groupTypes) {
			GridColumn[] roomColumns = GetRoomColumns();
			List<GridColumn> result = new List<GridColumn>();
			foreach (GridColumn oc in roomColumns) {
				DataRow groupRow = GetRoomGroupRow(oc);
				// Column 2 of the group row holds the room type, and Array.IndexOf matches it
				// against groupTypes by Equals.
				if (groupRow != null && Array.IndexOf((Array)groupTypes, groupRow[2]) >= 0) {
					result.Add(oc);
				}
			}
			return result.ToArray();
		}
		protected void SetShowDetail(bool show) {
			_showDetail = show;
			// The flag only takes effect through the full rebuild in ResetView.
			ResetView(true);
		}
		protected void ToggleFilterDetailsAndTotals() {
			_data.FilterDetailsAndTotals = !_data.FilterDetailsAndTotals;
		}
		/// <summary>
		/// Updates the room column visibility for each displayable column.
		/// </summary>
		/// <remarks>
		/// Will also update the room group datarow visibility column. The caller may need to refresh the
		/// grid if it's needed.
		/// </remarks>
		/// <param name="newValue">New scroll value to use to update the room column visibility.</param>
		protected void UpdateRoomColumnVisibility(int newValue) {
			UpdateRoomColumnVisibility(newValue, true);
		}
		protected void UpdateRoomColumnVisibility(int newValue, bool refreshRoomHeaderControl) {
			if (_data.DistributionType != GridDistribType.Connected) {
				return;
			}
			// The visible window is computed before the update block starts.
			List<GridColumn> newValueCalced = CalcVisibleRoomColumns(newValue);
			_gridView.BeginUpdate();
			foreach (GridColumn c in _gridView.Columns) {
				bool show;
				if (IsRoomColumn(c)) {
					show = (newValueCalced.Contains(c));
					DataRow groupRow = GetRoomGroupRow(c);
					if (groupRow != null) {
						// Column 6 of the room group row mirrors whether its column is shown.
						groupRow[6] = show;
					}
				} else {
					// Non-room columns keep their current visibility, but every shown column is
					// given VisibleIndex 999 in collection order, which re-appends it at the end.
					show = (c.VisibleIndex >= 0);
				}
				c.VisibleIndex = (show) ? 999 : -1;
			}
			if (refreshRoomHeaderControl) {
				RefreshRoomHeaderImage();
			}
			InvalidateColumnHeaders();
			_gridView.EndUpdate();

			// The flag is set around LayoutChanged so that a nested call to this method made
			// during it skips LayoutChanged.
			if (_data != null && !_fromUpdateRoomColumnVisibility) {
				_fromUpdateRoomColumnVisibility = true;
				LayoutChanged(false);
				_fromUpdateRoomColumnVisibility = false;
			}
		}
		#endregion
		#endregion
	}
}
