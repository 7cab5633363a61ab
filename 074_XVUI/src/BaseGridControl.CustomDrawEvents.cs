/*
 * Paints the grid's column headers, data cells and group rows itself and sets e.Handled so
 * DevExpress skips its default painting. It also reacts to column focus, row focus and
 * room-scroller events. The paint handlers share the control's state: hover and drag indices,
 * selected and filtered columns, the focused row and column, and the sets of collapsed and
 * expanded groups. From these they pick named styles out of _grid.Styles and draw borders and
 * buttons. Painting a group row also moves, fills and shows the group total editor, and painting a
 * cell can close that editor. The focus handlers repaint the grid or its headers so the changed
 * state shows, push the focused SummaryID to _data, and raise FocusRowChanged.
 */
using System;
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Ixrerio.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using System.Collections;
using System.Data;

namespace XV.UI
{
	public partial class BaseGridControl : UserControl
	{
		protected void _gridView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
		{
			// Abort the operations if the column is the indicator column
			if (e.Column == null)
			{
				// A null column is the indicator column, so nothing is drawn here and e.Handled
				// stays false.
				return;
			}
			// Check if it is a summary column
			bool isLevelCol = IsLevelColumn(e.Column);
			Rectangle bounds = e.Bounds;
			int columnIndex = e.Column.AbsoluteIndex;
			// Stays HeaderPanel unless the hover, selection or room-column checks below replace
			// it.
			ViewStyle style = this._grid.Styles["HeaderPanel"]; // default
			// Room columns draw no caption text; only their borders and scroll buttons are
			// painted.
			string text = IsRoomColumn(e.Column) ? "" : e.Column.Caption;
			bool isVisibleRoomCol = IsRoomColumn(e.Column);
			bool isLastRowColumn = e.Column == this._lastCol;
			bool isItemDescCol = e.Column == this._itemDescriptionCol;
			bool isCatSelCol = e.Column == this._itemCatSelCol;
			bool isActivityCol = e.Column == this._itemActivityCol;
			// True for every column from the first detail column onward, or from the first total
			// column when _firstDetailGridColumn is negative, and also for the activity,
			// description and category columns. For example, with _firstDetailGridColumn = -1 and
			// _firstTotalGridColumn = 7, columns 7 and up qualify. These columns light up together
			// when the detail header is hovered or details and totals are filtered.
			bool isAtSummaryColumnBoundary = (columnIndex >= (this._firstDetailGridColumn < 0 ? this._firstTotalGridColumn : this._firstDetailGridColumn) || isActivityCol || isItemDescCol || isCatSelCol);
			bool isHovering = ((columnIndex == this._hoverColumnIndex && columnIndex != _disableHoverColumnIndex) || (_hoverDetailHeader && isAtSummaryColumnBoundary));
			bool isSelected = (this._selectedColumns.Contains(e.Column) || (_data.FilterDetailsAndTotals && isAtSummaryColumnBoundary));
			Pen borderPen = SystemPens.ControlDarkDark; // normal
			Pen topPen = borderPen;

			// Set the style based on the current state
			if (_dragStartColumnIndex != -1 && _hoverColumnIndex != -1)
			{
				// While a drag is under way, every column between the drag start and the hover
				// column is drawn as hovered. With dragStart = 3 and hover = 6, columns 3, 4 and 5
				// match the second test and column 6 is already hovered. With dragStart = 6 and
				// hover = 3, columns 4, 5 and 6 match the first test.
				if ((columnIndex > _hoverColumnIndex && columnIndex <= _dragStartColumnIndex) || (columnIndex < _hoverColumnIndex && columnIndex >= _dragStartColumnIndex))
				{
					isHovering = true;
				}
			}

			// Adjust the bounds for the column
			bounds.Offset(0, bounds.Height - COLUMN_HEADER_HEIGHT);
			// Only the bottom COLUMN_HEADER_HEIGHT pixels of the header get the cell and its
			// borders. For example, a 40 px header with a 20 px constant is moved down 20 px and
			// cut to 20 px. The background fill on the next line still uses the full e.Bounds, so
			// the strip above stays plain Control colour.
			bounds.Height = COLUMN_HEADER_HEIGHT;
			// Draw the background
			e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);

			// If this column is the hover column, then draw a different header cell
			if (isHovering && (_hoverDetailHeader || !isItemDescCol || !isCatSelCol))
			{
				// Target - use target header style
				style = _grid.Styles[isLevelCol ? "TargetHeaderLvl" : "TargetHeader"];
				// Hovered headers take the target outline pen for the top and left edges as well.
				topPen = this._grid.Styles["TargetOutline"].ForePen;
			}
			else if (isSelected)
			{
				style = _grid.Styles["SelectedHeader"];
			}
			else if (isVisibleRoomCol)
			{
				style = _grid.Styles["Header"];
			}

			// Draw the top border
			if (isLastRowColumn && !HasTotalColumns)
			{
				// The last column with no total columns to its right gets a Control-coloured pen,
				// so its edge blends into the background.
				topPen = SystemPens.Control;
			}
			if (!isLastRowColumn)
			{
				// The last column gets no styled cell; only its background fill shows.
				this.DrawCell(bounds, style, style.ForeBrush, e.Graphics, text, this.GetColumnAlign(e.Column), style.Font);
			}
			if (!isVisibleRoomCol && !isLastRowColumn)
			{
				e.Graphics.DrawLine(topPen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
			}

			// Draw the left border and scroller buttons
			if (isVisibleRoomCol && e.Column == GetFirstVisibleRoomColumn())
			{
				e.Graphics.DrawLine(borderPen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
				// If this is the first filtered column, the left scroll button gets a white border
				// and never shows hover, since there is nothing further to scroll to that side.
				bool firstColumnInFilter = _filteredColumns.Count > 0 ? e.Column == _filteredColumns[0] : false;

				Pen borderHScroll = borderPen;
				if (firstColumnInFilter) borderHScroll = Pens.White;

				// The button is drawn 2 px inside the left edge of the first visible room column.
				BaseGridDrawing.DrawHScrollButton(GetRoomScrollBtnLeftRect(bounds.Left + 2), e.Graphics, false,
				   _hoverRoomScrollBtnLeft && !firstColumnInFilter, _grid.Styles["TargetHeader"].BackBrush,
				   borderHScroll, SystemPens.Highlight);
			}
			else if (e.Column.VisibleIndex > 0)
			{
				// Other columns with a VisibleIndex above zero get a left separator. The first
				// visible column gets none, because the grid edge serves as its border.
				e.Graphics.DrawLine(topPen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
			}

			// Draw the right Target border
			if (isVisibleRoomCol)
			{
				if (isHovering && !isLastRowColumn)
				{
					// Hovered room columns also get a right edge, which closes the target outline
					// around them.
					e.Graphics.DrawLine(topPen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom);
				}
			}

			// Draw the right border and scroller buttons
			if (isVisibleRoomCol && e.Column == GetLastVisibleRoomColumn())
			{
				// Mirrors the left button: the last filtered column gets a ControlLightLight
				// border and no hover on the right scroll button.
				bool lastColInFilter = _filteredColumns.Count > 0 ? e.Column == _filteredColumns[_filteredColumns.Count - 1] : false;

				Pen borderHScroll = borderPen;
				if (lastColInFilter) borderHScroll = SystemPens.ControlLightLight;

				BaseGridDrawing.DrawHScrollButton(GetRoomScrollBtnRightRect(bounds.Right - 2), e.Graphics, true,
				   this._hoverRoomScrollBtnRight && !lastColInFilter, _grid.Styles["TargetHeader"].BackBrush,
				   borderHScroll, SystemPens.Highlight);
			}

			// Draw highlighted line in the level column
			if (isLevelCol)
			{
				e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left + 1, bounds.Top, bounds.Left + 1, bounds.Bottom);
			}

			// Draw the right bottom corner for the Description header
			if (isItemDescCol && _useDescMenu)
			{
				Rectangle bottomRect = e.Bounds;
				// The triangle spans the description column plus the category column when that one
				// is shown.
				bottomRect.Width += this.ShowCatSelColumn ? this._itemCatSelCol.Width : 0;
				Point[] pts = new Point[3];
				// The points come only from the width and height, without adding the bounds' X or
				// Y. With width 100 and height 20 they are (90,11), (85,16) and (80,11), a small
				// downward triangle that marks the description menu.
				pts[0].X = bottomRect.Width - 10;
				pts[0].Y = bottomRect.Height - 9;
				pts[1].X = pts[0].X - 5;
				pts[1].Y = pts[0].Y + 5;
				pts[2].X = pts[0].X - 10;
				pts[2].Y = pts[0].Y;
				using (SolidBrush brush = new SolidBrush(Color.Black))
				{
					Graphics g = e.Graphics;
					g.FillPolygon(brush, pts);
				}
			}

			// Determine if we need to display a button
			if (IsTotalColumn(e.Column) && _data.DetailColumns.Length > 0)
			{
				// The caption is trimmed before padding, so repeated paints keep exactly three
				// leading spaces and don't keep growing it. For example, "Total" becomes "
				// Total". This leaves room for the detail expand button drawn next.
				string capt = e.Column.Caption.Trim();
				e.Column.Caption = capt.PadLeft(capt.Length + 3, ' ');
				DrawDetailExpandButton(e.Graphics);
			}

			// Don't want default drawing
			e.Handled = true;
		}

		protected void DrawCheck(Graphics g, Rectangle rect)
		{
			// Center the check-box in the grid cell
			int offY = rect.Height < this._images.ImageSize.Height ? (this._images.ImageSize.Height - rect.Height) * -1 : (rect.Height - this._images.ImageSize.Height) / 2;
			// Centres the image horizontally, then sizes the rectangle to the image so it is drawn
			// unscaled.
			rect.Offset((rect.Width - this._images.ImageSize.Width) / 2, offY);
			rect.Width = this._images.ImageSize.Width;
			rect.Height = this._images.ImageSize.Height;
			// Draw the check-box - both buttons in the image are the
			// same size, so we don't have to calulate which one to get
			g.DrawImage(this._images.Images[0], rect);
		}

		protected void _gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (this._showGroupTotalEditor)
			{
				// Should we close the editor?
				if (this._groupTotalEditor.Visible && this._gridView.IsRowVisible(this._gridView.FocusedRowHandle) != RowVisibleState.Visible)
				{
					// Closes the group total editor once the focused row has scrolled out of view,
					// so the editor doesn't float over unrelated rows.
					this.CloseEditor();
				}
			}
			bool isTotalRow = IsTotalRow(e.RowHandle);
			bool isHoverRow = e.RowHandle == this._hoverRowHandle && e.RowHandle != this._disableHoverRowHandle;
			bool isFocusRow = e.RowHandle == this._gridView.FocusedRowHandle;
			bool isFocusCol = e.Column == this._gridView.FocusedColumn;
			bool isUnitColumn = e.Column == this._itemDescriptionCol;
			bool isCatSelColumn = e.Column == this._itemCatSelCol;
			bool isSelected = this._gridView.IsRowSelected(e.RowHandle);
			bool isFocusedOnUnitCol = this._gridView.FocusedColumn == this._itemDescriptionCol || this._gridView.FocusedColumn == this._itemCatSelCol;
			bool isRowSelection = (!IsRoomColumn(this._gridView.FocusedColumn));
			bool isRightFrozen = false;
			bool isLastRowColumn = e.Column == this._lastCol;
			bool isReadOnly = IsRowCellDisabled(e.RowHandle, e.Column);
			Rectangle innerRect = GetAdjustedCellRect(e.Bounds);

			int visibleColumnCount = this._gridView.VisibleColumnCount;
			// Walks the visible columns from the right, skips _lastCol, and stops at the first
			// other column. isRightFrozen is true only when that rightmost real column is the one
			// being drawn. For example, with visible columns [A, B, C, _lastCol], only C gets it.
			// This tells the selection outline below where to close its right side.
			for (int i = visibleColumnCount - 1; i >= 0; i--)
			{
				GridColumn column = this._gridView.GetVisibleColumn(i);
				if (column != this._lastCol)
				{
					if (column != e.Column)
					{
						break;
					}
					else
					{
						isRightFrozen = true;
						break;
					}
				}
			}

			if (isLastRowColumn)
			{
				// The last column is filled with plain window colour, with no style or text.
				e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
			}
			else
			{
				// The description and category columns use a priority order: totals row, then
				// hover, then selection with focus on these columns, then the focused row.
				// Reordering the branches changes which style wins when several conditions hold at
				// once.
				if (isUnitColumn || isCatSelColumn)
				{
					if (isTotalRow)
					{
						// totals row, use group footer style
						e.Style = this._grid.Styles["GroupFooter"];
					}
					else if (isHoverRow)
					{
						// Target - use target header style
						e.Style = this._grid.Styles["TargetHeader"];
					}
					else if (isSelected && isFocusedOnUnitCol != false)
					{
						// unit column/row has focus, use focused header style
						e.Style = this._grid.Styles["SelectedHeader"];
					}
					else if (isFocusRow)
					{
						// Row header currently has the cursor, use focused header
						e.Style = this._grid.Styles["DefaultDesCell"];
					}
					else if (isSelected)
					{
						// Row header is selected, set the default color
						e.Style = this._grid.Styles["DefaultDesCell"];
					}
					else if (isReadOnly)
					{
						e.Style = this._grid.Styles["ReadOnlyCell"];
					}
					else
					{
						e.Style = this._grid.Styles["DefaultDesCell"];
					}
				}
				else
				{
					bool inSelectedColumns = this._selectedColumns.Contains(e.Column);
					// In other columns, a read-only cell keeps the read-only style even on the
					// totals row or when focused.
					if (isReadOnly)
					{
						// cell is disabled for edit due to some script rule
						e.Style = this._grid.Styles["ReadOnlyCell"];
					}
					else if (isTotalRow)
					{
						// Total cell, use the group footer cell
						if (_data.PercentTotals == true && e.DisplayText != "100" && e.DisplayText.Length > 0)
						{
							e.Style = this._grid.Styles["GroupFooterCellInvalid"];
						}
						else
						{
							e.Style = this._grid.Styles["GroupFooterCell"];
						}
					}
					else if (isFocusCol != false && isFocusRow != false)
					{
						// This is the currently selected/edited cell
						e.Style = this._grid.Styles["FocusedCell"];
					}
					else if (isRowSelection != false && isSelected != false && inSelectedColumns != false && IsRoomColumn(e.Column))
					{
						// Row is selected, but focus is on another part of the grid
						e.Style = this._grid.Styles["SelectedCell"];
					}
					else if (isFocusedOnUnitCol != false)
					{
						// Without selection, e.Style is left as the grid supplied it.
						if (isSelected || inSelectedColumns)
						{
							// When user clicks a header or selects a cell by dragging, we
							// should highlight the cell so they do not na to know why they
							// are not seeing their select indicated. This will occur when
							// the user clicks the single unit/desc column again
							e.Style = this._grid.Styles["SelectedRow"];
						}
					}
				}

				// Set the text color
				DataRow dRow = this._gridView.GetDataRow(e.RowHandle);
				// Asks _data for the text colour of this data row and of the DataColumn matching
				// the grid column's ColumnHandle, passing in the chosen style's ForeColor. The
				// brush is created and disposed on each paint.
				Color color = this._data.GetCellTextColor(dRow, this._itemsTable.Columns[e.Column.ColumnHandle], e.Style.ForeColor);
				using (Brush bText = new SolidBrush(color))
				{
					if (isCatSelColumn && isTotalRow != false)
					{
						// On the totals row the category column shows a total label, chosen by
						// PercentTotals, instead of the cell value, aligned far (right).
						string s = _data.PercentTotals ? RS.EWD2_TOTAL_PCT : RS.EWD2_TOTAL;
						this.DrawCell(innerRect, e.Style, bText, e.Graphics, s, StringAlignment.Far, e.Style.Font);
					}
					else
					{
						this.DrawCell(innerRect, e.Style, bText, e.Graphics, e.DisplayText, this.GetColumnAlign(e.Column), e.Style.Font);
					}
				}
			}
			if (isCatSelColumn)
			{
				if (isHoverRow)
				{
					// A hovered category cell gets a full highlight rectangle in place of the
					// normal borders.
					e.Graphics.DrawRectangle(SystemPens.Highlight, innerRect);
				}
				else
				{
					Pen leftPen = SystemPens.Control;
					Pen rightColumnPen = SystemPens.Control;
					e.Graphics.DrawLine(rightColumnPen, innerRect.Left, innerRect.Top, innerRect.Left, innerRect.Bottom);
					if (isSelected && !isLastRowColumn)
					{
						// Selected rows get black left, top and bottom lines here. The right side
						// stays open so the outline runs on into the next cell.
						e.Graphics.DrawLine(Pens.Black, innerRect.Left, innerRect.Top, innerRect.Left, innerRect.Bottom);
						e.Graphics.DrawLine(Pens.Black, innerRect.Left, innerRect.Top, innerRect.Right, innerRect.Top);
						e.Graphics.DrawLine(Pens.Black, innerRect.Left, innerRect.Bottom, innerRect.Right, innerRect.Bottom);
					}
					else if (!isLastRowColumn)
					{
						// The topmost visible row gets a dark top line, which meets the header
						// border above it.
						if (e.RowHandle == this._gridView.GetVisibleRowHandle(this._gridView.TopRowIndex))
						{
							leftPen = SystemPens.ControlDarkDark;
						}
						e.Graphics.DrawLine(leftPen, innerRect.Left, innerRect.Top, innerRect.Right, innerRect.Top);
					}
				}
			}
			else
			{
				Pen rightColumnPen = SystemPens.Control;
				Pen topPen = SystemPens.Control;
				// A dark left line marks where each block begins: the first visible room column,
				// the first detail column and the first total column.
				if ((IsRoomColumn(e.Column) && e.Column == this.GetFirstVisibleRoomColumn()) || e.Column.AbsoluteIndex == this._firstDetailGridColumn || e.Column.AbsoluteIndex == this._firstTotalGridColumn)
				{
					rightColumnPen = SystemPens.ControlDarkDark;
				}
				if (e.RowHandle == this._gridView.GetVisibleRowHandle(this._gridView.TopRowIndex))
				{
					topPen = SystemPens.ControlDarkDark;
				}
				e.Graphics.DrawLine(rightColumnPen, innerRect.Left, innerRect.Top, innerRect.Left, innerRect.Bottom);
				if (isSelected && !isLastRowColumn)
				{
					e.Graphics.DrawLine(Pens.Black, innerRect.Left, innerRect.Top, innerRect.Right, innerRect.Top);
					e.Graphics.DrawLine(Pens.Black, innerRect.Left, innerRect.Bottom, innerRect.Right, innerRect.Bottom);
					// Only the rightmost real column closes the black selection outline on the
					// right (see isRightFrozen above).
					if (isRightFrozen)
					{
						e.Graphics.DrawLine(Pens.Black, innerRect.Right, innerRect.Top, innerRect.Right, innerRect.Bottom);
					}
				}
				else if (!isLastRowColumn)
				{
					e.Graphics.DrawLine(topPen, innerRect.Left, innerRect.Top, innerRect.Right, innerRect.Top);
				}
			}
			// If a cell has the focus, draw a focus rectangle around it
			if (isFocusCol != false)
			{
				if (isFocusRow != false)
				{
					// The focus rectangle is drawn last among the cell decorations, so it sits on
					// top of the borders.
					this.DrawFocusRect(innerRect, e.Graphics);
				}
			}
			// Draw the row group button inside of the Description cell
			if ((_data.DrawGroupExpandButton && !_data.DrawRowButtonOnHeader && isUnitColumn != false && IsFirstInGroup(e.RowHandle)) ||
				 (IsLastInGroup(e.RowHandle) && _expandedGroupRowHandles.Contains(_gridView.GetParentRowHandle(e.RowHandle))))
			{
				// An expand button goes in the description cell of the first row of a group when
				// buttons are on and not drawn on the header. It also goes on the last row of a
				// group whose parent handle is in _expandedGroupRowHandles.
				DrawRowExpandButton(e.Bounds, e.Graphics, e.RowHandle, this._hoverExpandRowHandle == e.RowHandle);
			}
			e.Handled = true;
		}

		protected void _gridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			if (e.FocusedColumn == null)
			{
				// Value outside of grid - keep the current focus
				this._gridView.FocusedColumn = e.PrevFocusedColumn;
				// A null focused column means focus moved off the grid's columns. Restoring the
				// previous column keeps a column focused.
				return;
			}
			// Update the cells for unit selection
			if (this._selectedColumns.Count > 0)
			{
				if (e.FocusedColumn == this._itemDescriptionCol || e.PrevFocusedColumn == this._itemDescriptionCol || e.FocusedColumn == this._itemCatSelCol || e.PrevFocusedColumn == this._itemCatSelCol)
				{
					// Cell styles depend on whether focus is on the description or category
					// column. So the whole grid is repainted, but only when a column selection
					// exists and focus enters or leaves those columns.
					this._gridView.Invalidate();
				}
			}
			// Headers are always repainted, because their styles follow focus and selection.
			this.InvalidateColumnHeaders();
		}

		protected void _gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			// Guards against re-entry: a call that arrives while the flag is set does nothing.
			if (this._focusRowChangedMutex == false)
			{
				this._focusRowChangedMutex = true;
				if (this._gridView.RowCount == 0)
				{
					FocusRowChangedEventHandler focusRowChanged = this.FocusRowChanged;
					if (focusRowChanged != null)
					{
						// An empty grid reports "-1" as the focused SummaryID.
						FocusRowChangedEventArgs empty = new FocusRowChangedEventArgs("-1");
						focusRowChanged(this, empty);
					}
				}

				if (this.EditableTotalInGroupRow == false)
				{
					// Moves focus past group and total rows when group totals can't be edited.
					// Otherwise, with total updates on, it only records the new handle.
					this.SkipGroupAndTotalRows(e.FocusedRowHandle, e.PrevFocusedRowHandle);
				}
				else if (_data.EnableTotalUpdates == true)
				{
					_lastFocusHandle = e.FocusedRowHandle;
				}
				// Reads FocusedRowHandle again rather than e.FocusedRowHandle, because the skip
				// above may have moved focus.
				DataRow dRow = this._gridView.GetDataRow(this._gridView.FocusedRowHandle);
				// Notify the data class that the user has navigated to a new level, so we can
				// refresh the summary data on the controls with relationship to the current level.
				if (dRow != null && _data.EnableTotalUpdates == true)
				{
					// SummaryID is turned into text and then parsed as an int; a non-numeric value
					// would throw here.
					this._data.FocusRowID = Convert.ToInt32(dRow["SummaryID"].ToString());
					_lastFocusHandle = e.FocusedRowHandle;
				}
				// The flag is cleared before the event is raised, so focus changes made by
				// subscribers are handled normally.
				this._focusRowChangedMutex = false;
				FocusRowChangedEventHandler focusRowChangedEvent = this.FocusRowChanged;
				// The event is sent only when _sendFocusRowChangedEvent is set and a data row is
				// focused. The flag is reset afterwards, so it covers a single focus change.
				if (focusRowChangedEvent != null && this._sendFocusRowChangedEvent == true && dRow != null)
				{
					FocusRowChangedEventArgs e2 = new FocusRowChangedEventArgs(dRow["SummaryID"].ToString());
					focusRowChangedEvent(this, e2);
				}
				this._sendFocusRowChangedEvent = false;
			}
		}

		protected void _roomHeaderScroller_Scroll(object sender, ScrollEventArgs e)
		{
			// Only update the visible cells, if grid is connected
			if (this._data.DistributionType == GridDistribType.Connected)
			{
				// Room column visibility follows the scroller only for connected distribution.
				this.UpdateRoomColumnVisibility(e.NewValue);
			}
		}

		protected void _gridView_CustomDrawGroupRow(object sender, RowCustomDrawEventArgs e)
		{
			Rectangle bounds = e.Bounds;
			string groupSummaryText = (string)this._gridView.GetRowGroupDisplayText(e.RowHandle);
			if (this._lastCol != null)
			{
				// Only make as wide as the fixed columns
				bounds.Width = this.GetColumnOffset(this._lastCol.AbsoluteIndex);
			}
			bool drawGroupBorder;
			string firstGroupID;
			using (Font groupRowFont = new Font(e.Style.Font, FontStyle.Bold))
			{
				// Paints the whole strip with the group style first. The group name is then drawn
				// over just the description and category widths.
				this.DrawCell(bounds, e.Style, e.Style.ForeBrush, e.Graphics, "", StringAlignment.Near, groupRowFont);
				Rectangle boundsName = bounds;
				boundsName.Width = this._itemDescriptionCol.Width + (this.ShowCatSelColumn ? this._itemCatSelCol.Width : 0);
				this.DrawCell(boundsName, e.Style, e.Style.ForeBrush, e.Graphics, groupSummaryText, StringAlignment.Near, groupRowFont);
				// The group display text is also the key for the editable total and for
				// _collapsedFullGroupRowHandles.
				firstGroupID = (string)this._gridView.GetRowGroupDisplayText(e.RowHandle);
				drawGroupBorder = true;
				if (this.EditableTotalInGroupRow) // summary for group
				{
					// Get the value of the row total
					bool focused = (this._gridView.FocusedRowHandle == e.RowHandle);
					// The true argument asks for the display text of the total. The false call
					// further down loads the raw value into the editor.
					groupSummaryText = _data.GetEditableGroupRowTotal(firstGroupID, true);
					Rectangle rectGroupSummaryText = this.DrawExtraText(bounds, e.Style, e.Style.ForeBrush, e.Graphics, groupSummaryText, groupRowFont);
					bool groupInEditMode = false;
					if (this._showGroupTotalEditor)
					{
						// Should we close the editor?
						if (this._groupTotalEditor.Visible && this._gridView.IsRowVisible(this._gridView.FocusedRowHandle) != RowVisibleState.Visible)
						{
							this.CloseEditor();
						}
						else if (focused)
						{
							// The editor box ends 3 px left of the right edge of the drawn summary
							// text. It is converted from grid coordinates to this control's client
							// coordinates via screen coordinates, because the editor is a child of
							// this control.
							Rectangle groupEditRect = new Rectangle(rectGroupSummaryText.Right - this._groupTotalEditor.Width - 3, bounds.Top, this._groupTotalEditor.Width + 2, bounds.Height - 1);
							Point pt = this.PointToClient(this._grid.PointToScreen(new Point(groupEditRect.Left + 1, bounds.Top + 1)));
							this._groupTotalEditor.Location = new Point(pt.X, pt.Y);
							// Only on first show are the mask (taken from group column 0), the
							// value and _lastEditedGroupRowHandle set. Later paints just move the
							// editor.
							if (!this._groupTotalEditor.Visible)
							{
								DataColumn dCol = this._itemsTable.Columns[this._gridView.GetGroupColumn(0).ColumnHandle];
								this._currentMaskData = _data.GetEditorMask(null, dCol);
								string gRowVal = _data.GetEditableGroupRowTotal(firstGroupID, false);
								this._groupTotalEditor.Text = gRowVal;
								this._lastEditedGroupRowHandle = e.RowHandle;
								this._groupTotalEditor.BringToFront();
								this._groupTotalEditor.Show();
								this._groupTotalEditor.Focus();
							}
							// In edit mode the usual border is replaced by black lines on the
							// left, top and bottom, up to the editor. A dotted box marks the
							// editor's place under it.
							drawGroupBorder = false;
							groupInEditMode = true;
							e.Graphics.DrawLine(Pens.Black, bounds.Left, bounds.Top, rectGroupSummaryText.Right - groupEditRect.Width, bounds.Top);
							e.Graphics.DrawLine(Pens.Black, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
							e.Graphics.DrawLine(Pens.Black, bounds.Left, bounds.Bottom - 1, rectGroupSummaryText.Right - groupEditRect.Width, bounds.Bottom - 1);
							using (Pen dashPen = new Pen(Color.Black, 1.0f))
							{
								dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
								e.Graphics.FillRectangle(SystemBrushes.Window, groupEditRect);
								e.Graphics.DrawRectangle(dashPen, groupEditRect);
							}
						}
					}
					if (focused && !groupInEditMode)
					{
						drawGroupBorder = false;
						// When focused but not editing, a focus rectangle marks where the editor
						// would appear, and the whole row gets a black outline.
						this.DrawFocusRect(new Rectangle(rectGroupSummaryText.Right - this._groupTotalEditor.Width - 1, bounds.Top, this._groupTotalEditor.Width, bounds.Height - 1), e.Graphics);
						e.Graphics.DrawLine(Pens.Black, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
						e.Graphics.DrawLine(Pens.Black, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
						e.Graphics.DrawLine(Pens.Black, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
						e.Graphics.DrawLine(Pens.Black, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
					}
				}
				else
				{
					// Without editable totals, the first group summary is drawn only when total
					// columns exist and the group is fully collapsed.
					if (this._firstTotalGridColumn != -1 && this._collapsedFullGroupRowHandles.Contains(firstGroupID))
					{
						Hashtable hash = this._gridView.GetGroupSummaryValues(e.RowHandle);
						groupSummaryText = this._gridView.GroupSummary[0].GetDisplayText(hash[this._gridView.GroupSummary[0]], true);
						this.DrawExtraText(bounds, e.Style, e.Style.ForeBrush, e.Graphics, groupSummaryText, groupRowFont);
					}
				}
			}
			if (drawGroupBorder)
			{
				e.Graphics.DrawLine(SystemPens.Control, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
				e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
			}
			if (this.DrawLinesInGroupRow)
			{
				this.DrawColumnGroupLines(bounds, e.Graphics);
			}
			bounds.Offset(bounds.Width + 1, 0);
			Rectangle bounds2 = e.Bounds;
			// Fills the area to the right of the fixed part with window colour. For example, with
			// e.Bounds 800 px wide and bounds 300 px wide, the fill starts 301 px in and is 499 px
			// wide.
			bounds.Width = bounds2.Width - (bounds.Width + 1);
			e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
			if (_data.DrawGroupExpandButton && _data.DrawRowButtonOnHeader)
			{
				Rectangle rect = e.Bounds;
				// The expand button is a CHECK_RECT_WIDTH square, 1 px down, at the right end of
				// the description and category widths. It shows as expanded when the group is not
				// in _collapsedFullGroupRowHandles.
				rect.Offset((this.ShowCatSelColumn ? this._itemCatSelCol.Width : 0) + this._itemDescriptionCol.Width - CHECK_RECT_WIDTH - 1, 1);
				rect.Width = CHECK_RECT_WIDTH;
				rect.Height = CHECK_RECT_WIDTH;
				this.DrawExpandButton(rect, e.Graphics, true, !this._collapsedFullGroupRowHandles.Contains(firstGroupID), this._hoverExpandGroupRowHandle == e.RowHandle);
			}
			e.Handled = true;
		}
	}
}
