/*
 * Handles the grid's default actions: hit tests for the expand, scroll and detail buttons,
 * expanding and collapsing groups, dispatching a cell's default action to an in-place editor or a
 * row-wide fill, clearing selected cells, selecting room columns, and keeping the scroll position
 * across row commits. Several pieces of state are shared between methods: the expanded and
 * fully-collapsed group sets, the selected room columns, the saved focus and top index, and the
 * two editor flags. Bulk row changes are wrapped in StartDataUpdate/EndDataUpdate or
 * BeginUpdate/EndUpdate pairs. SaveVertScrollPosition must run before RestoreVertScrollPosition.
 */
using System;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;
using Core.UI;

namespace XV.UI
{
	public partial class BaseGridControl : UserControl
	{
		/// <summary>
		/// Returns one value per grouped column, in group order. For a group row the values come
		/// from its first child row's cells. With no grouped columns the array is empty.
		/// </summary>
		protected object[] GetGroupValues(int rowHandle)
		{
			var groupedCount = _gridView.GroupedColumnCount;
			var groupValues = new object[groupedCount];
			var rHandle = rowHandle;
			if (_gridView.IsGroupRow(rowHandle))
			{
				rHandle = _gridView.GetChildRowHandle(rowHandle, 0);
			}
			for (int i = 0; i < groupValues.Length; i++)
			{
				groupValues[i] =
					_gridView.GetRowCellValue(rHandle, _gridView.GetGroupColumn(i));
			}

			return groupValues;
		}

		/// <summary>
		/// Hit only in the strip EXPAND_BUTTON_OFFSET_X wide just left of LevelIndent, outside any
		/// column. If LevelIndent were 40 and the offset 16, integer X from 25 through 39 hits. The
		/// row must be first in its group, or last in a group whose parent handle is in the
		/// expanded set. DrawRowButtonOnHeader being false keeps this test and the header test
		/// below from both matching.
		/// </summary>
		protected bool RowExpandButtonHitTest(GridHitInfo hit)
		{
			return
				_data != null &&
				_data.DrawGroupExpandButton &&
				!_data.DrawRowButtonOnHeader &&
				hit.InRow &&
				hit.Column == null &&
				hit.HitPoint.X < _gridView.LevelIndent &&
				hit.HitPoint.X > (_gridView.LevelIndent - EXPAND_BUTTON_OFFSET_X) &&
				(IsFirstInGroup(hit.RowHandle) ||
					(IsLastInGroup(hit.RowHandle) &&
					_expandedGroupRowHandles.Contains(
						_gridView.GetParentRowHandle(hit.RowHandle))));
		}

		/// <summary>
		/// Here the button sits at the right edge of the description column, offset by the cat-sel
		/// column's width when that column is shown. The band is CHECK_RECT_WIDTH wide.
		/// </summary>
		protected bool GroupRowExpandButtonHitTest(GridHitInfo hit)
		{
			return
				_data != null &&
				_data.DrawGroupExpandButton &&
				_data.DrawRowButtonOnHeader &&
				hit.InRow &&
				hit.Column == null &&
				hit.HitPoint.X < (ShowCatSelColumn ? _itemCatSelCol.Width : 0) + _itemDescriptionCol.Width &&
				hit.HitPoint.X >
				((ShowCatSelColumn ? _itemCatSelCol.Width : 0) + _itemDescriptionCol.Width - CHECK_RECT_WIDTH);
		}

		/// <summary>
		/// The left button stops responding once the first visible room column is the first
		/// filtered one. With no filtered columns, endOfRange stays false and only the column and
		/// rectangle checks decide.
		/// </summary>
		protected bool RoomScrollBtnLeftHitTest(GridHitInfo hit)
		{
			GridColumn firstColumn = GetFirstVisibleRoomColumn();
			bool endOfRange = _filteredColumns.Count > 0 ?
				(firstColumn == _filteredColumns[0]) : false;

			return
				!endOfRange &&
				hit.Column == firstColumn &&
				GetRoomScrollBtnLeftRect().Contains(hit.HitPoint);
		}

		/// <summary>
		/// Mirror of the left test, using the last visible room column and the last filtered
		/// column.
		/// </summary>
		protected bool RoomScrollBtnRightHitTest(GridHitInfo hit)
		{
			GridColumn lastColumn = GetLastVisibleRoomColumn();
			bool endOfRange = _filteredColumns.Count > 0 ?
				(lastColumn == _filteredColumns[_filteredColumns.Count - 1]) : false;

			return
				!endOfRange &&
				hit.Column == lastColumn &&
				GetRoomScrollBtnRightRect().Contains(hit.HitPoint);
		}

		/// <summary>
		/// Hit only when the data defines at least one detail column and the point lies in the
		/// detail button rectangle.
		/// </summary>
		protected bool DetailExpandButtonHitTest(GridHitInfo hit)
		{
			if (_data.DetailColumns.Length > 0)
			{
				return GetDetailExpandButtonRect().Contains(hit.HitPoint);
			}

			return false;
		}

		/// <summary>
		/// Full-group collapse state is keyed by the group's display text, not its handle. Removing
		/// the text from the set means the group expands. Adding it collapses the group. The third
		/// argument makes the change non-recursive.
		/// </summary>
		protected void ToggleExpandFullGroup(int groupRowHandle)
		{
			bool isExpanded = false;
			string groupRowDisplayText = _gridView.GetRowGroupDisplayText(groupRowHandle);
			if (_collapsedFullGroupRowHandles.Contains(groupRowDisplayText))
			{
				_collapsedFullGroupRowHandles.Remove(groupRowDisplayText);
				isExpanded = true;
			}
			else
			{
				_collapsedFullGroupRowHandles.Add(groupRowDisplayText);
			}
			_gridView.SetRowExpanded(groupRowHandle, isExpanded, false);
		}

		/// <summary>
		/// Expansion here is data-driven. Every table row whose _itemSort1Col value equals one of
		/// the group values gets its ShowNow flag set. This state is keyed by row handle.
		/// </summary>
		protected void ToggleExpandGroup(int groupRowHandle)
		{
			object[] groupValues = GetGroupValues(groupRowHandle);
			bool isExpanding = true;

			DataRow focusedRow = null;
			if (_expandedGroupRowHandles.Contains(groupRowHandle))
			{
				_expandedGroupRowHandles.Remove(groupRowHandle);
				isExpanding = false;
				// On collapse the focused row is captured so focus can be moved off it if it is
				// hidden. A failure leaves it null and the focus check is skipped.
				try
				{
					focusedRow = _gridView.GetDataRow(_gridView.FocusedRowHandle);
				}
				catch
				{
				}
			}
			else
			{
				_expandedGroupRowHandles.Add(groupRowHandle);
			}

			StartDataUpdate();
			DataView gridDataView = _data.GroupedItemsView;
			bool setFocusedRow = false;
			foreach (var value in groupValues)
			{
				// Quotes are doubled for the DataTable filter syntax, so O'Brien becomes
				// 'O''Brien'. Every group value is matched against the same _itemSort1Col field.
				string filter = string.Format("{0} = '{1}'", _itemSort1Col.FieldName,
					Convert.ToString(value).Replace("'", "''"));
				DataRow[] rows = gridDataView.Table.Select(filter);
				int totalRows = rows.Length;
				for (int i = 0; i < totalRows; ++i)
				{
					rows[i]["ShowNow"] = isExpanding;
				}

				if (!isExpanding)
				{
					for (int i = 0; i < totalRows; ++i)
					{
						// After ShowNow is cleared, UpdateShowAlways decides whether the row stays
						// visible anyway. A focused row that ends up not ShowAlways will
						// disappear, so focus moves to the group row.
						_data.UpdateShowAlways(rows[i]);

						if (focusedRow != null)
						{
							if ((System.Boolean)rows[i]["ShowAlways"] == false &&
								((DataRow)rows[i]) == focusedRow)
							{
								setFocusedRow = true;
							}
						}
					}
				}
			}
			EndDataUpdate();

			if (setFocusedRow)
			{
				_gridView.FocusedRowHandle = groupRowHandle;
			}
		}

		/// <summary>
		/// Warns and stops when room columns exist but none are selected. Collapsing happens only
		/// for a proper, non-empty subset of the filtered columns. For example, 3 of 5 selected
		/// collapses, while 5 of 5 does nothing.
		/// </summary>
		protected void CollapseColumns()
		{
			int columnTotal = _selectedColumns.Count;
			if (columnTotal == 0 && RoomColumnCount > 0)
			{ //No columns selected
				MessageBoxOld.Warning(this, Ixrerio.Data.Res.RS.EWD2_MUST_SELECT_COLUMN);
				return;
			}

			if (columnTotal >= 1 && columnTotal < _filteredColumns.Count)
			{
				_data.GroupingExpanded = false;
				ResetExpandColumns();
			}
		}

		protected void ExpandColumns()
		{
			if (!_data.GroupingExpanded)
			{
				_data.GroupingExpanded = true;
				ResetExpandColumns();
			}
		}

		/// <summary>
		/// Filtered columns are rebuilt before the state is saved and the layout recalculated, all
		/// inside one update lock. The data is refreshed only after the lock is released.
		/// </summary>
		protected void ResetExpandColumns()
		{
			_gridView.BeginUpdate();

			ResetFilteredRoomColumns();
			SaveFilteredAndSelectedState();
			LayoutChanged(true);

			_gridView.EndUpdate();
			_data.Refresh();
		}

		/// <summary>
		/// Read-only data ignores every default action. The description and cat-sel columns run
		/// either the custom cell action or a row-wide fill. The row-wide fill restores the prior
		/// focus afterward, because the fill can move it.
		/// </summary>
		protected void DoDefaultAction(int rowHandle, GridColumn column)
		{
			if (_data.ReadOnly)
			{
				return;
			}

			// Group row can only be edited to include summary activities
			if (EditableTotalInGroupRow && _gridView.IsGroupRow(rowHandle))
			{
				_showGroupTotalEditor = true;
				_gridView.InvalidateRow(rowHandle);
				return;
			}

			if (column == _itemDescriptionCol || column == _itemCatSelCol)
			{
				if (IsRowCellDisabled(rowHandle, column))
				{
					return;
				}

				if (_data.DoCustomDefaultRowAction)
				{
					DoDefaultCellAction(rowHandle, column);
				}
				else
				{
					GridColumn focusedCol = _gridView.FocusedColumn;
					int focusedRow = _gridView.FocusedRowHandle;
					DoDefaultRowAction(rowHandle);
					SetNewFocus(focusedRow, focusedCol, true);
				}

			}
			else if (column == _itemActivityCol)
			{
				DoDefaultActivityAction(rowHandle);
			}
			else if (column == _itemCatSelCol)
			{
				DoDefaultCatSelAction(rowHandle);
			}
			else if (IsRoomColumn(column))
			{
				DoDefaultRoomAction(rowHandle, column);
			}
			else
			{
				DoDefaultCellAction(rowHandle, column);
			}
		}

		/// <summary>
		/// The table column is found by field name. The cell's current display text goes to the
		/// data layer along with the row and column.
		/// </summary>
		protected object GetDefaultCellValue(int rowHandle,
			GridColumn column)
		{
			DataRow row = _gridView.GetDataRow(rowHandle);
			DataColumn tableCol = _itemsTable.Columns[column.FieldName];
			string displayText = _gridView.GetRowCellDisplayText(rowHandle, column);

			return _data.GetDefaultValue(row, tableCol, displayText);
		}

		/// <summary>
		/// With room columns present and focus outside them, the action targets all selected room
		/// columns, or nothing if none are selected. Otherwise it targets the focused column, but
		/// only if that column is editable. The result is never null.
		/// </summary>
		protected GridColumn[] GetActionColumns()
		{
			GridColumn[] actionColumns = new GridColumn[] { };
			if (HasRoomColumns
				&& !IsRoomColumn(_gridView.FocusedColumn))
			{
				if (_selectedColumns.Count > 0)
				{
					actionColumns = _selectedColumns.ToArray();
				}
			}
			else
			{
				if (_gridView.FocusedColumn != null
					&& !_gridView.FocusedColumn.ReadOnly)
				{
					actionColumns = new[] { _gridView.FocusedColumn };
				}
			}

			return actionColumns;
		}

		protected void DoDefaultRowAction(int rowHandle)
		{
			// -999999 serves as the "no total row" marker. Rows that belong to a group with a
			// total row, when percent totals are on, take the exclusive 100-percent path instead.
			if (_data.PercentTotals && GetTotalRowHandle(rowHandle) != -999999)
			{
				DoDefaultPercentRowAction(rowHandle);
			}
			else
			{
				GridColumn[] actionCols = GetActionColumns();

				foreach (GridColumn actionCol in actionCols)
				{
					// Each action column gets its default value. That value is written only after
					// the data layer accepts it, and the value written is the editor value it last
					// validated rather than the raw string.
					object defaultObj = GetDefaultCellValue(rowHandle, actionCol);
					DataRow row = _gridView.GetDataRow(rowHandle);
					DataColumn tableCol = _itemsTable.Columns[actionCol.ColumnHandle];

					if (defaultObj != null)
					{
						string defaultStr = defaultObj.ToString();
						string oldStr = null;
						if (_data.IsEditorValueValid(row, tableCol, defaultStr, null))
						{
							defaultObj = _data.GetLastValidEditorValue(defaultStr);
							_gridView.SetRowCellValue(rowHandle, actionCol, defaultObj);
						}
					}
				}
			}
			// Focus returns to the control, and the edited row is committed with the scroll
			// position kept.
			this.Focus();
			UpdateCurrentRow();
		}

		/// <summary>
		/// Percent mode lets only one sibling row in a group hold values, set to "100". This first
		/// pass scans the non-total siblings and their enabled action cells to decide whether
		/// existing entries would be lost.
		/// </summary>
		protected void DoDefaultPercentRowAction(int rowHandle)
		{
			GridColumn[] actionCols = GetActionColumns();
			int parentRowHandle = _gridView.GetParentRowHandle(rowHandle);
			int childRowHandle;
			int fullPercentRow = -999999;
			bool clearRows = false;
			for (int i = 0; i < _gridView.GetChildRowCount(parentRowHandle); ++i)
			{
				childRowHandle = _gridView.GetChildRowHandle(parentRowHandle, i);
				if (!IsTotalRow(childRowHandle))
				{
					DataRow row = _gridView.GetDataRow(childRowHandle);
					bool valuesEmpty = true;
					bool valuesFull = true;
					foreach (GridColumn actionCol in actionCols)
					{
						if (!IsRowCellDisabled(childRowHandle, actionCol))
						{
							if (row[actionCol.ColumnHandle].ToString().Length > 0)
							{ //Has percent
								valuesEmpty = false;
							}
							if (row[actionCol.ColumnHandle].ToString() != "100")
							{
								valuesFull = false;
							}
						}
					}
					// The first sibling that is all "100" is tolerated. Any other sibling with a
					// non-empty enabled cell, including a second all-"100" row, forces a
					// confirmation. For example, A=100 and B empty gives no prompt, but A=100 and
					// B=40 prompts.
					if (valuesFull && fullPercentRow == -999999)
					{
						fullPercentRow = childRowHandle;
					}
					else if (!valuesEmpty)
					{
						clearRows = true;
						break;
					}
				}
			}
			if (clearRows)
			{
				DialogResult result = MessageBoxOld.OKCancelQuestion(this, Ixrerio.Data.Res.RS.EWD2_ALL_CELLS_WILL_CLEAR);
				if (result != DialogResult.OK)
				{
					return;
				}
			}
			_gridView.BeginUpdate();
			// Total updates are paused while siblings are rewritten and turned back on before the
			// commit. The clicked row gets "100" and every other non-total sibling is cleared.
			_data.EnableTotalUpdates = false;
			for (int i = 0; i < _gridView.GetChildRowCount(parentRowHandle); ++i)
			{
				childRowHandle = _gridView.GetChildRowHandle(parentRowHandle, i);
				if (!IsTotalRow(childRowHandle))
				{
					SetRowCellValues(childRowHandle, actionCols, (childRowHandle == rowHandle) ? "100" : "");
				}
			}
			_data.EnableTotalUpdates = true;
			UpdateCurrentRow();
			_gridView.EndUpdate();
		}

		/// <summary>
		/// Each of the four wrappers below skips disabled cells and otherwise opens the cell's
		/// default editor.
		/// </summary>
		protected void DoDefaultCatSelAction(int rowHandle)
		{
			if (IsRowCellDisabled(rowHandle, _itemCatSelCol))
			{
				return;
			}

			DoDefaultEditorAction(rowHandle, _itemCatSelCol);
		}

		protected void DoDefaultActivityAction(int rowHandle)
		{
			if (IsRowCellDisabled(rowHandle, _itemActivityCol))
			{
				return;
			}
			DoDefaultEditorAction(rowHandle, _itemActivityCol);
		}

		protected void DoDefaultCellAction(int rowHandle, GridColumn column)
		{
			if (IsRowCellDisabled(rowHandle, column))
			{
				return;
			}

			DoDefaultEditorAction(rowHandle, column);
		}

		protected void DoDefaultRoomAction(int rowHandle, GridColumn column)
		{
			if (IsRowCellDisabled(rowHandle, column))
			{
				return;
			}

			DoDefaultEditorAction(rowHandle, column);
		}

		/// <summary>
		/// Returns None for negative (group) handles or columns outside the items table. A combo
		/// box with no options is downgraded to None, so no empty drop-down opens.
		/// </summary>
		protected CellEditorType GetCellEditor(int rowHandle, GridColumn column)
		{
			CellEditorType type = CellEditorType.None;
			if (
					rowHandle >= 0 &&
					column.ColumnHandle >= 0 &&
					column.ColumnHandle < _itemsTable.Columns.Count
			)
			{
				DataRow row = _gridView.GetDataRow(rowHandle);
				DataColumn col = _itemsTable.Columns[column.ColumnHandle];
				type = _data.GetCellEditorType(row, col);
				switch (type)
				{
					case CellEditorType.ComboBox:
						if (!_data.HasCellOptions(row, col))
						{
							type = CellEditorType.None;
						}
						break;
					case CellEditorType.TextEdit:
					case CellEditorType.SpinButton:
					case CellEditorType.Custom:
					case CellEditorType.CheckBox:
					case CellEditorType.None:
					default:
						break;
				}
			}
			return type;
		}

		protected void DoDefaultEditorAction(int rowHandle, GridColumn column)
		{
			// Both flags are reset on every call, so the previous cell's choice does not carry
			// over.
			_tempType = CellEditorType.None;
			_allowShowEditor = true;
			switch (GetCellEditor(rowHandle, column))
			{
				case CellEditorType.ComboBox:
					object comboObj = GetDefaultCellValue(rowHandle, column);
					// The editor is shown first because ActiveEditor only exists afterward. The
					// default text is then prefilled and the combo is widened by
					// ComboBoxWidthAdjustment.
					_gridView.ShowEditor();
					if (comboObj != null && _gridView.ActiveEditor != null)
					{
						_gridView.ActiveEditor.Text = comboObj.ToString();
					}
					var comboBox = _gridView.ActiveEditor;
					if (comboBox != null)
					{
						var size = comboBox.Size;
						size.Width += ComboBoxWidthAdjustment;
						comboBox.Size = size;
					}
					break;

				case CellEditorType.TextEdit:
				case CellEditorType.SpinButton:
					object textObj = GetDefaultCellValue(rowHandle, column);
					_gridView.ShowEditor();

					if (textObj != null && _gridView.ActiveEditor != null)
					{
						_gridView.ActiveEditor.Text = textObj.ToString();

						// The whole default text is selected so that typing replaces it.
						if (_gridView.ActiveEditor is DevExpress.XtraEditors.TextEdit)
						{
							((DevExpress.XtraEditors.TextEdit)_gridView.ActiveEditor).SelectionStart = 0; //Hack for selection
							((DevExpress.XtraEditors.TextEdit)_gridView.ActiveEditor).SelectionLength = textObj.ToString().Length;
						}
						else
						{
							_gridView.ActiveEditor.SelectAll();
						}
					}
					break;

				case CellEditorType.CheckBox:
					_gridView.ShowEditor();
					break;

				case CellEditorType.Custom:
					DataRow row = _gridView.GetDataRow(rowHandle);
					DataColumn col = _itemsTable.Columns[column.ColumnHandle];
					// When neither the row nor the column handles the custom editor, the cell
					// falls back to text editing and _tempType records that choice. When it is
					// handled, no grid editor is allowed.
					if (!_data.CallCustomEditor(row, col)) //Not handled by row or column
					{
						_tempType = CellEditorType.TextEdit;
						textObj = GetDefaultCellValue(rowHandle, column);
						_gridView.ShowEditor();
						if (textObj != null && _gridView.ActiveEditor != null)
						{
							_gridView.ActiveEditor.Text = textObj.ToString();
							_gridView.ActiveEditor.SelectAll();
						}
					}
					else //Handled by row or column
					{
						_allowShowEditor = false;
					}
					break;

				case CellEditorType.None:
				default:
					_allowShowEditor = false;
					break;
			}
		}

		/// <summary>
		/// A column whose handle is -1 counts as disabled. Otherwise the data layer decides for
		/// that row and table column.
		/// </summary>
		protected bool IsRowCellDisabled(int rowHandle, GridColumn column)
		{
			if (column.ColumnHandle != -1)
			{
				var dataRow = _gridView.GetDataRow(rowHandle);
				DataColumn tableCol = _itemsTable.Columns[column.ColumnHandle];
				return _data.IsCellDisabled(dataRow, tableCol);
			}

			return true;
		}

		/// <summary>
		/// Compares string forms and skips cells that already match or are disabled, so no needless
		/// writes occur. A DBNull cell and "" both read as "", so clearing such a cell is skipped.
		/// </summary>
		protected void SetRowCellValues(int rowHandle,
			GridColumn[] cols, object newValue)
		{
			DataRow row = _gridView.GetDataRow(rowHandle);
			foreach (GridColumn col in cols)
			{
			    if (row[col.ColumnHandle].ToString() != Convert.ToString(newValue) &&
					!IsRowCellDisabled(rowHandle, col))
				{
					_gridView.SetRowCellValue(rowHandle, col, newValue);
				}
			}
		}

		protected virtual void DoDelete()
		{
			if (_data.ReadOnly)
			{
				return;
			}

			// Selected rows arrive in descending handle order, or null when nothing is selected.
			int[] selRows = GetFilteredSortedSelRows();

			if (selRows != null && selRows.Length > 0)
			{
				int cannotDel = 0;
				GridColumn[] actionCols = GetActionColumns();
				bool isFullGroup = false;
				for (int i = 0; i < selRows.Length; ++i)
				{
					DataRow row = _gridView.GetDataRow(selRows[i]);
					if (row != null)
					{
						if (_data.CanDeleteOnRow(row, false, ref isFullGroup))
						{
							bool deleteCols = false;
							foreach (GridColumn actionCol in actionCols)
							{
								// A cell counts as empty when it holds 0, or "" for string
								// columns. Only non-empty cells the data layer allows to be
								// deleted are cleared.
								object emptyVal = 0;
								if (actionCol.ColumnType == typeof(System.String))
								{
									emptyVal = "";
								}
								if (!Equals(_gridView.GetRowCellValue(selRows[i], actionCol), emptyVal))
								{
									DataColumn col = _itemsTable.Columns[actionCol.ColumnHandle];
									if (_data.CanDeleteCell(row, col))
									{
										deleteCols = true;
										_gridView.SetRowCellValue(selRows[i], actionCol, emptyVal);
									}
								}
							}

							// A deletable row where nothing could be cleared is counted. Any such
							// row triggers the warning and suppresses the event below, although
							// cells already cleared on other rows stay cleared.
							if (!deleteCols)
							{
								++cannotDel;
							}
						}
					}
				}

				if (cannotDel > 0)
				{
					MessageBoxOld.Warning(this, Ixrerio.Data.Res.RS.EWD2_NOTHING_TO_DELETE);
					return;
				}

				// Listeners are told the focused row's SummaryID after the clear.
				FocusRowChangedEventHandler ev = this.FocusRowChanged;
				if (ev != null)
				{
					DataRow focusedRow = _gridView.GetDataRow(_gridView.FocusedRowHandle);
					if (focusedRow != null)
					{
						FocusRowChangedEventArgs args = new FocusRowChangedEventArgs(focusedRow["SummaryID"].ToString());
						ev(this, args);
					}
				}

			}
		}

		/// <summary>
		/// An explicit alignment in the column's GridColumnSettings wins. Otherwise string columns
		/// align Near and all other types align Far.
		/// </summary>
		protected System.Drawing.StringAlignment GetColumnAlign(GridColumn c)
		{
			if (c.CustomFormat != null)
			{
				GridColumnSettings settings = (GridColumnSettings)c.CustomFormat;

				if (settings.UseAlignment)
				{
					return settings.Alignment;
				}
			}

			if (c.ColumnType == typeof(System.String))
			{
				return System.Drawing.StringAlignment.Near;
			}

			return System.Drawing.StringAlignment.Far;
		}

		protected void SelectRoomColumns(GridColumn[] cols, bool toggle)
		{
			if (cols == null || cols.Length == 0)
			{
				return;
			}

			List<GridColumn> changedCols = new List<GridColumn>();
			int index;

			foreach (GridColumn c in cols)
			{
				// A negative index is complemented and used as the insertion point, the form a
				// binary search returns. With an index of -1 this is position 0. When toggle is
				// false, already-selected columns stay selected.
				index = _selectedColumns.IndexOf(c);

				if (index >= 0)
				{
					if (toggle)
					{
						_selectedColumns.RemoveAt(index);
						changedCols.Add(c);
					}
				}
				else
				{
					_selectedColumns.Insert(~index, c);
					changedCols.Add(c);
				}
			}

			if (changedCols.Count > 0)
			{
				SaveFilteredAndSelectedState();

				UpdateExpandedState();

				// Only table rows with non-blank text in at least one changed column are
				// refreshed, and this happens inside one data-update batch.
				if (_data.FilterDetailsAndTotals)
				{
					DataRowCollection rowCollection = _itemsTable.Rows;
					int rowCount = rowCollection.Count;

					StartDataUpdate();
					for (int i = 0; i < rowCount; ++i)
					{
						DataRow row = rowCollection[i];
						bool hasAnyVals = false;

						foreach (GridColumn chanCol in changedCols)
						{
							string val = row[chanCol.FieldName].ToString();
							if (val != null && val.Trim().Length > 0)
							{
								hasAnyVals = true;
							}
						}

						if (hasAnyVals)
						{
							_data.RefreshRow(row, false);
						}
					}
					EndDataUpdate();
				}

				SetHeaderBtnsState();
			}
		}

		/// <summary>
		/// Records the focused row handle and top visible row for RestoreVertScrollPosition.
		/// </summary>
		protected void SaveVertScrollPosition()
		{
			_saveFocusedRow = _gridView.FocusedRowHandle;
			_saveTopIndex = _gridView.TopRowIndex;
		}

		/// <summary>
		/// Focus is restored only for a saved handle from 0 through RowCount that is not under a
		/// fully collapsed group, matched by display text. The top index follows the same group
		/// check. The event flag is set before each change.
		/// </summary>
		protected void RestoreVertScrollPosition()
		{
			int rowCount = _gridView.RowCount;
			if (
					_saveFocusedRow >= 0 &&
					_saveFocusedRow <= rowCount &&
					_saveFocusedRow != -999999
				)
			{
				_sendFocusRowChangedEvent = true;
				int parentRowHandle = _gridView.GetParentRowHandle(_saveFocusedRow);

				if (parentRowHandle == -999999 ||
					 !(_collapsedFullGroupRowHandles.Contains(
						_gridView.GetRowGroupDisplayText(parentRowHandle))))
				{
					_gridView.FocusedRowHandle = _saveFocusedRow;
				}
			}

			if (_saveTopIndex <= rowCount)
			{
				_sendFocusRowChangedEvent = true;
				int parentRowHandle = _gridView.GetParentRowHandle(_saveTopIndex);

				if (
					parentRowHandle == -999999 ||
					!(_collapsedFullGroupRowHandles.Contains(
					_gridView.GetRowGroupDisplayText(parentRowHandle))))
				{
					_gridView.TopRowIndex = _saveTopIndex;
				}
			}
		}

		/// <summary>
		/// Committing the current row can move the focus and scroll. Saving and restoring both
		/// inside one update lock keeps the view steady.
		/// </summary>
		protected void UpdateCurrentRow()
		{
			_gridView.BeginUpdate();

			SaveVertScrollPosition();
			_gridView.UpdateCurrentRow();
			RestoreVertScrollPosition();

			_gridView.EndUpdate();
		}

		protected int[] GetFilteredSortedSelRows()
		{
			return GetFilteredSortedSelRows(false);
		}

		/// <summary>
		/// Returns null when nothing is selected. Handles are sorted, and descending is the
		/// default: selecting 5, 2 and 9 gives 9, 5, 2, or 2, 5, 9 when ascend is true.
		/// </summary>
		protected int[] GetFilteredSortedSelRows(bool ascend)
		{
			if (_gridView.SelectedRowsCount == 0)
			{
				return null;
			}

			int[] rows = _gridView.GetSelectedRows();
			Array.Sort(rows);
			if (!ascend)
			{
				Array.Reverse(rows);
			}
			return rows;
		}
	}
}
