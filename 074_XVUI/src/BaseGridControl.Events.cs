/*
 * Handles the grid's editor, mouse, sorting and room-header events, and exports the visible view
 * as a table. ShowingEditor picks an editor for the focused cell and builds its items or mask. For
 * the text editor it stores mask data in _currentMaskData, which ValueChanging then uses to check
 * each keystroke for percentage and currency cells. Room-header clicks and hovers run one of two
 * selection paths, chosen by the data source's DistributionType. GetViewAsTable walks the item
 * rows in order and adds a header row and a summary row around each group it finds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using Ixrerio.Data.Res;
using System.Windows.Forms;

namespace XV.UI
{
	#region FocusRowChangedEventArgs
	/// <summary>
	/// Event argument that contain the ID of selected row
	/// </summary>
	public class FocusRowChangedEventArgs : EventArgs
	{
		public FocusRowChangedEventArgs(string id)
		{
			ID = id;
		}
		/// <summary>
		/// Set only by the constructor; handlers read the focused row's SummaryID here.
		/// </summary>
		public string ID {get; private set;}
	}
	#endregion FocusRowChangedEventArgs

	#region GridColumnIndexComparer
	/// <summary>
	/// Sorts grid columns by AbsoluteIndex, lowest first: indices 3 and 5 give -2, so the column at
	/// 3 comes first. Passing anything other than a GridColumn throws on the cast.
	/// </summary>
	internal class GridColumnIndexComparer : System.Collections.IComparer
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
			return ((DevExpress.XtraGrid.Columns.GridColumn) x).AbsoluteIndex - ((DevExpress.XtraGrid.Columns.GridColumn) y).AbsoluteIndex;
		}

		#endregion
	}
	#endregion GridColumnIndexComparer

	/// <summary>
	/// Base class for grid controls.
	/// </summary>
	public partial class BaseGridControl : System.Windows.Forms.UserControl
	{
		#region protected enum HoverTargets
		/// <summary>
		/// Enumerates hover targets
		/// </summary>
		protected enum HoverTargets
		{
			None = 0,
			Row,
			Column,
			GroupRowBtn,
			DetailsExpandBtn,
			LevelBtn,
			RowBtn,
			DetailHeader,
			RoomScrollBtnLeft,
			RoomScrollBtnRight
		}
		#endregion protected enum HoverTargets

		#region Editor Events
		/// <summary>
		/// If the group-total editor is shown and loses focus, it is closed the same way a Tab key
		/// would close it.
		/// </summary>
		private void _groupTotalEditor_Leave(object sender, EventArgs e)
		{
			if (_showGroupTotalEditor && _groupTotalEditor.Visible)
			{
				CloseEditor(Keys.Tab, false);
			}
		}

		/// <summary>
		/// Cancels any edit that would break the percentage or currency limits in _currentMaskData,
		/// which ShowingEditor sets. Other mask types return without checks. For example, with
		/// Dig=5, Dec=2 and Neg=true, the text "-1,234.5" becomes "-1234.5": length 7, separator at
		/// 5, sign at 0, so the limit rises to 6 and the edit is allowed. "12.345" puts the
		/// separator at 2, which is less than 6-2-1=3, so that edit is cancelled for having too
		/// many decimals.
		/// </summary>
		private void _repositoryItemTextEdit_ValueChanging(object sender, ChangingEventArgs e)
		{
			NumberFormatInfo format = NumberFormatInfo.CurrentInfo;
			string symbol;
			string groupSeparator;
			string decimalSeparator;
			string negativeSign;

			if (_currentMaskData.MaskType == EditorMaskType.Percentage)
			{
				symbol = format.PercentSymbol;
				groupSeparator = format.PercentGroupSeparator;
				decimalSeparator = format.PercentDecimalSeparator;
				negativeSign = format.NegativeSign;
			}
			else if (_currentMaskData.MaskType == EditorMaskType.Currency)
			{
				symbol = format.CurrencySymbol;
				groupSeparator = format.CurrencyGroupSeparator;
				decimalSeparator = format.CurrencyDecimalSeparator;
				negativeSign = format.NegativeSign;
			}
			else
			{
				return;
			}

			int decimals = _currentMaskData.Dec;
			int digits = _currentMaskData.Dig;
			bool allowNegative = _currentMaskData.Neg;

			// Spaces, the symbol and group separators are removed first, so they never count
			// toward the length or the separator positions.
			string text = e.NewValue.ToString().Replace(" ", "").Replace(symbol, "").Replace(groupSeparator, "");
			int length = text.Length;
			int decimalIndex = text.IndexOf(decimalSeparator);
			int negativeIndex = text.IndexOf(negativeSign);

			// A leading minus sign takes one position, so the integer-digit limit is raised by one
			// to allow for it.
			if (allowNegative && negativeIndex == 0)
				digits++;

			// Rejects any of these: too many digits with no separator, too many decimals, too many
			// integer digits, a separator when Dec is 0, more than one separator, a minus sign in
			// the middle, or any minus sign when negatives are not allowed.
			if ((decimalIndex < 0 && length > digits)
				|| (decimalIndex >= 0 && (decimalIndex < length - decimals - 1 || decimalIndex > digits || decimals == 0))
				|| decimalIndex != text.LastIndexOf(decimalSeparator)
				|| (allowNegative && negativeIndex > 0 && negativeIndex < length - 1)
				|| (!allowNegative && negativeIndex >= 0))
			{
				e.Cancel = true;
				return;
			}

			// Once the separator and sign are removed, every character left must be a digit.
			text = text.Replace(decimalSeparator, "").Replace(negativeSign, "");
			length = text.Length;
			for (int i = 0; i < length; i++)
			{
				if (!char.IsDigit(text, i))
				{
					e.Cancel = true;
					return;
				}
			}
		}

		/// <summary>
		/// Opens an editor only when _allowShowEditor was set beforehand, and clears that flag
		/// again, so each opening needs its own permission. _tempType overrides the computed editor
		/// type for one opening. It is cleared only on the path that reaches the end.
		/// </summary>
		protected void _gridView_ShowingEditor(object sender, CancelEventArgs e)
		{
			if (!_allowShowEditor)
			{
				e.Cancel = true;
				return;
			}
			_allowShowEditor = false;

			CellEditorType editorType = _tempType;
			if (editorType == CellEditorType.None)
				editorType = GetCellEditor(_gridView.FocusedRowHandle, _gridView.FocusedColumn);

			switch (editorType)
			{
				case CellEditorType.ComboBox:
				{
					DataRow row = _gridView.GetDataRow(_gridView.FocusedRowHandle);
					DataColumn column = _itemsTable.Columns[_gridView.FocusedColumn.FieldName];
					bool disableTextEditor = false;
					// Returns the choices for this cell and sets disableTextEditor by reference.
					// Null options cancel the edit.
					GridCellOption[] options = _data.GetCellOptions(row, column, ref disableTextEditor);
					if (options == null)
					{
						e.Cancel = true;
						return;
					}

					// The shared combo box's items are rebuilt for each cell, inside
					// BeginInit/EndInit.
					PersistentComboBox properties = _repositoryItemComboBox.Properties;
					((ISupportInitialize)_repositoryItemComboBox).BeginInit();
					properties.TextEditStyle = disableTextEditor ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard;
					properties.Items.Clear();
					foreach (GridCellOption option in options)
					{
						properties.Items.Add(option.ToString());
					}
					// The drop-down button is added only when none exists, so buttons do not pile
					// up on later openings.
					if (properties.Buttons.Count == 0)
					{
						properties.Buttons.Add(new EditorButton("", false, (ButtonPredefines)(-1), (Image)null, -1,
							HorizontalAlignment.Center,
							new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0),
							SystemColors.WindowText, Color.Empty, Keys.None, (BorderStyles)3));
					}
					((ISupportInitialize)_repositoryItemComboBox).EndInit();
					break;
				}
				case CellEditorType.TextEdit:
				{
					DataRow row = _gridView.GetDataRow(_gridView.FocusedRowHandle);
					DataColumn column = _itemsTable.Columns[_gridView.FocusedColumn.FieldName];
					// Stored in a field so that ValueChanging can check keystrokes against these
					// limits.
					_currentMaskData = _data.GetEditorMask(row, column);
					_repositoryItemTextEdit.Properties.MaxLength = _currentMaskData.MaxLength;
					// Percentage and currency cells turn off the built-in mask and rely on
					// ValueChanging. Other cells use the mask string supplied by the data source.
					if (_currentMaskData.MaskType != EditorMaskType.Other)
					{
						_repositoryItemTextEdit.Properties.MaskData.MaskType = MaskType.None;
					}
					else
					{
						_repositoryItemTextEdit.Properties.MaskData.MaskType = (MaskType)2;
						_repositoryItemTextEdit.Properties.MaskData.Blank = "";
						_repositoryItemTextEdit.Properties.MaskData.EditMask = _currentMaskData.Mask;
					}
					break;
				}
				case CellEditorType.Custom:
				case CellEditorType.None:
					e.Cancel = true;
					return;
			}

			// Scrolls the focused row into view before the editor opens.
			if (_gridView.IsRowVisible(_gridView.FocusedRowHandle) != RowVisibleState.Visible)
				_gridView.MakeRowVisible(_gridView.FocusedRowHandle, false);

			_tempType = CellEditorType.None;
		}

		private void _repositoryItemComboBox_Leave(object sender, EventArgs e)
		{
			// Leaving the combo box closes its editor as if Return were pressed.
			CloseEditor(Keys.Return, true);
		}
		#endregion Editor Events

		#region Grid Events
		protected void _grid_PostKeyPress(object sender, KeyPressEventArgs e)
		{
			// A key press clears the permission flag, so typing alone does not open an editor
			// through ShowingEditor.
			_allowShowEditor = false;
		}

		protected void _grid_PreResize(object sender, EventArgs e)
		{
			// Closes any open editor before the grid is resized.
			CloseEditor();
		}

		protected void _gridView_DataManagerReset(object sender, EventArgs e)
		{
		}

		protected virtual void _grid_MouseUp(object sender, MouseEventArgs e)
		{
			// Releases both room-header scroll buttons on mouse-up.
			_roomHeaderScroller.LeftButton(false);
			_roomHeaderScroller.RightButton(false);
		}

		protected void _gridView_StartSorting(object sender, EventArgs e)
		{
			// Paired with EndSorting, which restores this scroll position after the grid sorts.
			SaveVertScrollPosition();
		}

		protected void _gridView_EndSorting(object sender, EventArgs e)
		{
			RestoreVertScrollPosition();
		}

		/// <summary>
		/// Over a data cell, shows the cell text as a tooltip when the text, measured in Tahoma
		/// 8.25pt, is as wide as the column or wider. The description and category columns lose 20
		/// pixels of width for this check. If the text fits, the current tooltip is left as it is.
		/// Away from cells, the control's own _toolTipText is shown, or all tooltips are removed
		/// when that text is blank.
		/// </summary>
		protected void _gridView_MouseMove(object sender, MouseEventArgs e)
		{
			GridHitInfo hitInfo = _gridView.CalcHitInfo(new Point(e.X, e.Y));
			if (hitInfo.InRowCell && hitInfo.Column.ColumnHandle != -1 && hitInfo.RowHandle != -1 && hitInfo.Column.VisibleIndex >= 0)
			{
				DataRow row;
				DataColumn column;
				try
				{
					row = _gridView.GetDataRow(hitInfo.RowHandle);
					// The grid column's ColumnHandle is used as an index into _itemsTable. If
					// either lookup throws, the handler does nothing.
					column = _itemsTable.Columns[hitInfo.Column.ColumnHandle];
				}
				catch
				{
					return;
				}
				if (row == null || column == null)
					return;

				string text = row[column.Ordinal].ToString();
				SizeF textSize;
				using (Graphics graphics = Graphics.FromHwnd(this.Handle))
				{
					using (Font font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0))
					{
						textSize = graphics.MeasureString(text, font);
					}
				}

				int width = hitInfo.Column.Width;
				if (hitInfo.Column == _itemDescriptionCol || hitInfo.Column == _itemCatSelCol)
					width -= 20;

				if (textSize.Width >= width)
					_toolTip.SetToolTip(_grid, text);
			}
			else
			{
				if (_toolTipText == null || _toolTipText.Trim().Length == 0)
				{
					_toolTip.RemoveAll();
					return;
				}
				_toolTip.SetToolTip(_grid, _toolTipText);
			}
		}

		protected void _gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// Custom cells get the text editor here, although ShowingEditor cancels editing for
			// them. Types with no case get null.
			switch (GetCellEditor(e.RowHandle, e.Column))
			{
				case CellEditorType.ComboBox:
					e.RepositoryItem = _repositoryItemComboBox;
					break;
				case CellEditorType.SpinButton:
					e.RepositoryItem = _repositoryItemSpinEdit;
					break;
				case CellEditorType.TextEdit:
					e.RepositoryItem = _repositoryItemTextEdit;
					break;
				case CellEditorType.CheckBox:
					e.RepositoryItem = _repositoryItemCheckEdit;
					break;
				case CellEditorType.Custom:
					e.RepositoryItem = _repositoryItemTextEdit;
					break;
				default:
					e.RepositoryItem = null;
					break;
			}
		}

		protected void _gridView_MouseWheel(object sender, MouseEventArgs e)
		{
			// Scrolling the wheel closes any open editor as if Delete were pressed.
			CloseEditor(Keys.Delete, true);
		}
		#endregion Grid Events

		#region Room Header Events
		/// <summary>
		/// These menu and header-button handlers pass straight on to the expand, collapse and
		/// selection helpers.
		/// </summary>
		private void _expandGroupingCols_Click(object sender, EventArgs e)
		{
			ExpandColumns();
		}

		private void _collapseGroupingCols_Click(object sender, EventArgs e)
		{
			CollapseColumns();
		}

		private void _selectAllRoomsMenuItem_Click(object sender, EventArgs e)
		{
			SelectAllRooms(false);
		}

		private void _deselectAllMenuItem_Click(object sender, EventArgs e)
		{
			DeselectAll();
		}

		private void _roomHeaderImageCntrl_CollapseBtnClicked()
		{
			CollapseColumns();
		}

		private void _roomHeaderControl_ExpandBtnClicked()
		{
			ExpandColumns();
		}

		private void _roomHeaderControl_ShowRoomMenu(int visibleRoomIdx, int x, int y)
		{
			ShowRoomHeaderMenu(visibleRoomIdx, x, y);
		}

		/// <summary>
		/// When doSelection is true, it applies the selection through the path that matches
		/// DistributionType. Otherwise it only tracks hovering, and only for Connected grids.
		/// There, the hovered group index and any drag-start index are turned into column
		/// AbsoluteIndex values that drive header highlighting. A negative hovered index, or any
		/// other distribution type, clears the highlight.
		/// </summary>
		private void _roomHeaderImageCntrl_RoomSelection(int multiSelStartGrpIdx, int hoveredGrpIdx, bool doSelection)
		{
			if (doSelection)
			{
				if (_data.DistributionType == GridDistribType.Disconnected)
					DoRoomHeaderSelectionDisconnected(hoveredGrpIdx, multiSelStartGrpIdx);
				else
					DoRoomHeaderSelectionConnected(hoveredGrpIdx, multiSelStartGrpIdx);
				return;
			}

			if (hoveredGrpIdx < 0 || _data.DistributionType != GridDistribType.Connected)
			{
				_dragStartColumnIndex = -1;
				UpdateHoverTarget(HoverTargets.Column, -1, false);
				InvalidateColumnHeaders();
				return;
			}

			GridColumn[] roomColumns = GetRoomColumns();
			if (multiSelStartGrpIdx >= 0)
				_dragStartColumnIndex = roomColumns[multiSelStartGrpIdx].AbsoluteIndex;
			else
				_dragStartColumnIndex = -1;

			GridColumn hoveredColumn = roomColumns[hoveredGrpIdx];
			UpdateHoverTarget(HoverTargets.Column, hoveredColumn.AbsoluteIndex, false);
			InvalidateColumnHeaders();
		}

		/// <summary>
		/// A single click toggles field 4 of that group row. A drag sets field 4 to true on every
		/// row in the range. For example, starting at 5 and hovering at 2 sets rows 2 through 5.
		/// Negative indices are skipped, so a click with a hovered index of -1 changes nothing, and
		/// the data source is then notified.
		/// </summary>
		private void DoRoomHeaderSelectionDisconnected(int hoveredGrpIdx, int multiSelStartGrpIdx)
		{
			int first;
			int last;
			bool singleSelection = multiSelStartGrpIdx < 0 || hoveredGrpIdx == multiSelStartGrpIdx;
			if (singleSelection)
			{
				first = last = hoveredGrpIdx;
			}
			else
			{
				first = Math.Min(hoveredGrpIdx, multiSelStartGrpIdx);
				last = Math.Max(hoveredGrpIdx, multiSelStartGrpIdx);
			}

			for (int i = first; i <= last; i++)
			{
				if (i >= 0)
				{
					DataRow groupRow = _groupsTable.Rows[i];
					groupRow[4] = singleSelection ? !(bool)groupRow[4] : true;
				}
			}

			_data.SelectionChanged();
			_dragStartColumnIndex = -1;
		}

		/// <summary>
		/// A drag selects every grid column whose AbsoluteIndex lies between the two ends, whatever
		/// kind of column it is. For example, start 7 and hover 4 give columns 4, 5, 6 and 7, a
		/// count of 4. Afterwards, hover highlighting is turned off for the clicked column.
		/// DoEvents lets the header repaint before the grid is invalidated.
		/// </summary>
		private void DoRoomHeaderSelectionConnected(int hoveredGrpIdx, int multiSelStartGrpIdx)
		{
			GridColumn[] selection;
			GridColumn[] roomColumns = GetRoomColumns();
			GridColumn hoveredColumn = roomColumns[hoveredGrpIdx];
			bool singleSelection = multiSelStartGrpIdx < 0 || hoveredGrpIdx == multiSelStartGrpIdx;
			if (singleSelection)
			{
				selection = new GridColumn[] { hoveredColumn };
			}
			else
			{
				GridColumn startColumn = roomColumns[multiSelStartGrpIdx];
				int first = Math.Min(startColumn.AbsoluteIndex, hoveredColumn.AbsoluteIndex);
				int last = Math.Max(startColumn.AbsoluteIndex, hoveredColumn.AbsoluteIndex);
				int count = last - first + 1;
				selection = new GridColumn[count];
				for (int i = 0; i < count; i++)
				{
					selection[i] = _gridView.Columns[first + i];
				}
			}

			SelectRoomColumns(selection, singleSelection);
			_dragStartColumnIndex = -1;
			InvalidateColumnHeaders();
			_disableHoverColumnIndex = hoveredColumn.AbsoluteIndex;
			_roomHeaderControl.DisabledHoverVisibleIdx = GetRoomColumnsVisibleIndex(_disableHoverColumnIndex);
			_roomHeaderControl.Invalidate();
			Application.DoEvents();
			_gridView.Invalidate();
		}

		/// <summary>
		/// Disconnected grids ask the data source for a menu with no column context. Connected
		/// grids pass the clicked room column and the selected columns, then add the fixed select,
		/// deselect, expand and collapse items after a separator. The separator is added only if
		/// the data source reported none. _contextMenuShowing is true only while Show runs.
		/// </summary>
		private void ShowRoomHeaderMenu(int visibleRoomIdx, int x, int y)
		{
			if (_data.DistributionType == GridDistribType.Disconnected)
			{
				bool hasSeparator;
				ContextMenu menu = Data.GetRoomHeaderMenu(null, null, out hasSeparator);
				if (menu != null)
				{
					_contextMenuShowing = true;
					menu.Show(this, new Point(x, y));
					_contextMenuShowing = false;
				}
			}
			else if (_data.DistributionType == GridDistribType.Connected)
			{
				GridColumn[] visibleColumns = GetVisibleRoomColumns();
				// Nothing is shown when visibleRoomIdx is beyond the visible room columns.
				if (visibleColumns == null || visibleColumns.Length <= visibleRoomIdx)
					return;

				DataColumn[] selectedColumns = null;
				if (_selectedColumns.Count > 0)
				{
					selectedColumns = new DataColumn[_selectedColumns.Count];
					int index = 0;
					foreach (GridColumn selectedColumn in _selectedColumns)
					{
						selectedColumns[index++] = _itemsTable.Columns[selectedColumn.ColumnHandle];
					}
				}

				GridColumn roomColumn = visibleColumns[visibleRoomIdx];
				DataColumn roomDataColumn = _itemsTable.Columns[roomColumn.ColumnHandle];
				bool hasSeparator;
				ContextMenu menu = Data.GetRoomHeaderMenu(roomDataColumn, selectedColumns, out hasSeparator);
				if (menu != null)
				{
					_expandGroupingCols.Enabled = _roomHeaderControl.ExpandBtnEnabled;
					_collapseGroupingCols.Enabled = _roomHeaderControl.CollapseBtnEnabled;
					_deselectAllMenuItem.Enabled = _selectedColumns.Count > 0;
					// Select-all stays enabled while fewer columns are selected than filtered.
					_selectAllRoomsMenuItem.Enabled = _selectedColumns.Count < _filteredColumns.Count;
					if (!hasSeparator)
						menu.MenuItems.Add(new MenuItem("-"));
					menu.MenuItems.Add(_selectAllRoomsMenuItem);
					menu.MenuItems.Add(_deselectAllMenuItem);
					menu.MenuItems.Add(_expandGroupingCols);
					menu.MenuItems.Add(_collapseGroupingCols);
					_contextMenuShowing = true;
					menu.Show(this, new Point(x, y));
					_contextMenuShowing = false;
				}
			}
		}
		#endregion Room Header Events

		#region Public Methods
		public void SetFocusToGrid()
		{
			_grid.Focus();
		}

		public DataTable GetViewAsTable()
		{
			List<string> filteredColumns;
			// Same export as the overload below, with its list of filtered column names thrown
			// away.
			return GetViewAsTable(out filteredColumns);
		}

		/// <summary>
		/// Builds a string table. Its first column, IsGroup, marks header and summary rows. After
		/// it come the visible columns, plus room columns hidden by filtering, minus _lastCol. Room
		/// columns take their caption from field 1 of their group row, or a resource text when
		/// there is no group row. If rows A and B belong to group g1 and C to g2, the rows come out
		/// as header g1, A, B, summary g1, header g2, C, summary g2.
		/// </summary>
		public DataTable GetViewAsTable(out List<string> filteredColumns)
		{
			filteredColumns = new List<string>();
			_gridView.BeginUpdate();

			DataTable table = new DataTable("Matrix Table");
			List<GridColumn> columns = new List<GridColumn>();
			foreach (GridColumn column in _gridView.Columns)
			{
				if ((column.VisibleIndex >= 0 || (IsRoomColumn(column) && _filteredColumns.Contains(column))) && column != _lastCol)
				{
					if (_data.FilterDetailsAndTotals && IsRoomColumn(column) && _selectedColumns.Contains(column))
						filteredColumns.Add(column.Name);
					columns.Add(column);
				}
			}

			DataColumn tableColumn = table.Columns.Add("IsGroup", typeof(bool));
			tableColumn.DefaultValue = false;
			foreach (GridColumn column in columns)
			{
				if (IsRoomColumn(column))
				{
					string caption = RS.EWD2_NO_ROOM_FOUND;
					DataRow roomRow = GetRoomGroupRow(column);
					if (roomRow != null)
						caption = (string)roomRow[1];
					tableColumn = table.Columns.Add(column.Name, typeof(string));
					tableColumn.Caption = caption;
				}
				else
				{
					tableColumn = table.Columns.Add(column.Name, typeof(string));
					tableColumn.Caption = column.Caption;
				}
				tableColumn.DefaultValue = "";
			}

			string text;
			int rowCount = _itemsTable.Rows.Count;
			int groupHandle = 0;
			for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
			{
				DataRow itemRow = _itemsTable.Rows[rowIndex];
				if (itemRow == null)
					continue;

				DataRow newRow = table.NewRow();
				// The index into _itemsTable's rows is used directly as the grid row handle. Any
				// parent other than -999999 counts as a group, and groupHandle of 0 means no group
				// has been seen yet.
				int parentHandle = _gridView.GetParentRowHandle(rowIndex);
				if (parentHandle != -999999)
				{
					if (groupHandle == 0)
					{
						groupHandle = parentHandle;
						DataRow headerRow = table.NewRow();
						headerRow[0] = true;
						headerRow[1] = _gridView.GetRowGroupDisplayText(groupHandle).Trim();
						table.Rows.Add(headerRow);
					}
					else if (parentHandle != groupHandle)
					{
						DataRow totalRow = table.NewRow();
						totalRow[0] = true;
						Hashtable summaryValues = _gridView.GetGroupSummaryValues(groupHandle);
						// Only the first group summary is used. Its display text goes into the
						// last column of the summary row.
						text = _gridView.GroupSummary[0].GetDisplayText(summaryValues[_gridView.GroupSummary[0]], true);
						totalRow[totalRow.ItemArray.Length - 1] = text;
						table.Rows.Add(totalRow);

						groupHandle = parentHandle;
						DataRow headerRow = table.NewRow();
						headerRow[0] = true;
						headerRow[1] = _gridView.GetRowGroupDisplayText(groupHandle).Trim();
						table.Rows.Add(headerRow);
					}
				}

				int columnIndex = 1;
				foreach (GridColumn column in columns)
				{
					text = _gridView.GetRowCellDisplayText(rowIndex, column);
					newRow[columnIndex++] = text;
				}
				table.Rows.Add(newRow);
			}

			// Closes the last group, which never gets a parent change to trigger its summary row.
			if (groupHandle != 0 && groupHandle != -999999)
			{
				DataRow totalRow = table.NewRow();
				totalRow[0] = true;
				Hashtable summaryValues = _gridView.GetGroupSummaryValues(groupHandle);
				text = _gridView.GroupSummary[0].GetDisplayText(summaryValues[_gridView.GroupSummary[0]], true);
				totalRow[totalRow.ItemArray.Length - 1] = text;
				table.Rows.Add(totalRow);
			}

			_gridView.EndUpdate();
			return table;
		}
		#endregion Public Methods

		#region Protected Methods
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// Focus given to the control is passed on to the inner grid.
			SetFocusToGrid();
		}

		/// <summary>
		/// Raises FocusRowChanged with the focused row's SummaryID. Nothing is raised when there
		/// are no subscribers or the focused handle has no data row. The handler is copied into a
		/// local before it is checked.
		/// </summary>
		protected void CallFocusRowChanged()
		{
			FocusRowChangedEventHandler handler = this.FocusRowChanged;
			if (handler != null)
			{
				DataRow row = _gridView.GetDataRow(_gridView.FocusedRowHandle);
				if (row != null)
				{
					FocusRowChangedEventArgs args = new FocusRowChangedEventArgs(row["SummaryID"].ToString());
					handler(this, args);
				}
			}
		}
		#endregion Protected Methods

		#region Private Methods
		private void ReplaceLanguageForColumnHeaders()
		{
			// Sets the activity column's header text from the localized resource.
			_itemActivityCol.Caption = RS.BASE_GRID_CONTROL_ITEM_ACTIVITY_COLUMN_HEADER;
		}
		#endregion Private Methods
	}
}
