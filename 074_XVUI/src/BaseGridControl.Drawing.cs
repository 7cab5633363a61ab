/*
 * Lays out, paints and tracks hover state for a grid whose columns fall into room, detail and
 * total groups. LayoutChanged sizes the columns to fill the control width, sets up the room header
 * scroller and the grid's bounds, and then passes the scroll position to
 * UpdateRoomColumnVisibility. RefreshRoomHeaderImage and the rectangle helpers use the same column
 * widths and offsets to place the room header control and the header buttons. The column checks
 * classify a grid column by matching the ordinal of its backing DataColumn against the data
 * object's room, detail and total lists, and the row checks rely on a boolean TotalRow field and
 * group parent/child handles. UpdateHoverTarget keeps a set of hover fields, invalidates only what
 * changed, sets the tooltip text and then forces a repaint.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.Drawing;
using System.Data;
using Ixrerio.Data.Res;

namespace XV.UI{
    public partial class BaseGridControl : UserControl{
        #region LayoutEtc
        /// <summary>
        /// Recomputes column widths, scroller state and grid bounds from the current control width,
        /// inside one BeginUpdate/EndUpdate pair. It returns at once when there is no data, and
        /// also when a pass is already running, unless the nested call comes while
        /// _fromUpdateRoomColumnVisibility is set.
        /// </summary>
        protected void LayoutChanged(bool refreshRoomHeaderControl) {
            if(_data == null) return;
			// _layoutChanging blocks re-entry. It is set before any width is changed and cleared
			// only at the end.
			if(_layoutChanging && !_fromUpdateRoomColumnVisibility) return;
			_layoutChanging = true;

            // _filteredColumns.Count is used throughout as the number of room columns to lay out,
            // including those that are scrolled out of view.
            int hiddenRoomColCount = _filteredColumns.Count;
			int colTotalWidth = 0, colsWidth = 0;
            // Leaves space for the vertical scrollbar, so the width sums below never reach under
            // it.
            int width = Width - SystemInformation.VerticalScrollBarWidth;
            int visColCount = _gridView.VisibleColumnCount;

            // Both early returns happen before this call, so every path that reaches it also
            // reaches EndUpdate.
            _gridView.BeginUpdate();

            if(_proportionalSizing) {
                // Counts visible columns that are neither room columns nor one of the four fixed
                // columns. These share roomAndDetColWidth, although the sizing loop below assigns
                // it only to detail and total columns.
                int roomAndDetColCount = 0;
                for(int i = 0; i < visColCount; ++i) {
                    GridColumn col = _gridView.GetVisibleColumn(i);
                    if(!IsRoomColumn(col) && col != _lastCol && (col != _itemCatSelCol) && col != _itemDescriptionCol && col != _itemActivityCol)
                        ++roomAndDetColCount;
                }

                int roomAndDetColWidth = 0;
                // The description, category selection and activity columns keep their current
                // widths and are subtracted first.
                int otherColsWidth = _itemDescriptionCol.Width;
                otherColsWidth += ShowCatSelColumn ? _itemCatSelCol.Width : 0;
                if(ShowActivityColumn)
                    otherColsWidth += _itemActivityCol.Width;

                hiddenRoomColCount = _filteredColumns.Count;
                if(hiddenRoomColCount > 0) {
                    int avail = width - otherColsWidth;
                    // Room columns and the counted columns first share the space equally. Example:
                    // width 1000, other columns 200, 6 rooms and 2 detail columns give avail 800
                    // and 800 / 8 = 100 each.
                    _roomColumnWidth = avail / (hiddenRoomColCount + roomAndDetColCount);
                    roomAndDetColWidth = _roomColumnWidth;

                    // The minimum is the larger of _calcedMinDetailColWidth and MinRoomColumnWidth
                    // when the data asks for a calculated detail minimum; otherwise it is
                    // MinRoomColumnWidth.
                    int minWidth = _data.CalcDetailColumnMinWidth ? (_calcedMinDetailColWidth > MinRoomColumnWidth ? 
                        _calcedMinDetailColWidth : MinRoomColumnWidth) : MinRoomColumnWidth;
                    // When the equal share is too narrow, the counted columns take the minimum and
                    // the rooms split the rest. Example: avail 800, minimum 150 and 2 detail
                    // columns give (800 - 300) / 6 = 83 per room.
                    if(minWidth > roomAndDetColWidth) {
                        roomAndDetColWidth = minWidth;
                        _roomColumnWidth = (avail - roomAndDetColWidth * roomAndDetColCount) / hiddenRoomColCount;
                    }

                    // When rooms would fall below MinRoomColumnWidth, only as many rooms as fit at
                    // that width divide the space, and the others are reached by scrolling.
                    // Example: 500 left at a minimum of 120 gives 4 rooms of 125. If not even one
                    // fits, the minimum is used as is.
                    if(_roomColumnWidth < MinRoomColumnWidth) {
                        int roomColCount = (avail - roomAndDetColWidth * roomAndDetColCount) / MinRoomColumnWidth;
                        if(roomColCount > 0)
                            _roomColumnWidth = (avail - roomAndDetColWidth * roomAndDetColCount) / roomColCount;
                        else
                            _roomColumnWidth = MinRoomColumnWidth;
                    }
                } else if(roomAndDetColCount > 0) {
                    // With no room columns, the counted columns split all the width left after the
                    // fixed columns.
                    roomAndDetColWidth = (width - otherColsWidth) / roomAndDetColCount;
                }
				
                // Applies the computed widths. Columns that are neither room, detail nor total
                // columns keep their width.
                for(int i = 0; i < visColCount; ++i) {
                    GridColumn col = _gridView.GetVisibleColumn(i);
                    if(IsRoomColumn(col))
                        col.Width = _roomColumnWidth;
                    else if(IsDetailColumn(col) || IsTotalColumn(col))
                        col.Width = roomAndDetColWidth;
                }

                // Fill remaining width (necessary if detail column width is used).
                int leftoverWidth = width - (otherColsWidth + _roomColumnWidth * hiddenRoomColCount + roomAndDetColWidth
                    * roomAndDetColCount);
                // Integer division leaves a remainder, which goes to the rightmost visible column
                // that is not _lastCol. The scan stops at a room column so that room widths stay
                // equal. Example: 800 / 6 = 133 uses 798, and the 2 pixels left go to the last
                // total column. A negative remainder is ignored.
                if(leftoverWidth > 0) {
                    for(int i = visColCount - 1; i >= 0; --i) {
                        GridColumn col = _gridView.GetVisibleColumn(i);
                        if(col.Equals(_lastCol))
                            continue;

                        if(IsRoomColumn(col))
                            break;

                        col.Width = col.Width + leftoverWidth;
                        break;
                    }
                }
            }
			
            // colTotalWidth sums every visible column except the room columns and _lastCol.
            // colsWidth sums only the detail and total columns among them.
            for(int i = 0; i < visColCount; ++i) {
                GridColumn col = _gridView.GetVisibleColumn(i);

                if(IsRoomColumn(col) || col == _lastCol)
                    continue;

                colTotalWidth += col.Width;

                if(HasDetailColumns || HasTotalColumns) {
                    // A column from _firstDetailGridColumn up to, but not including,
                    // _firstTotalGridColumn is added here. Total columns are excluded here and
                    // added by the check below, so each is counted once.
                    if(col.AbsoluteIndex >= _firstDetailGridColumn) {
                        if(!HasTotalColumns || col.AbsoluteIndex < _firstTotalGridColumn) {
                            colsWidth += col.Width;
                        }
                    }
                }
				
                if(HasTotalColumns && col.AbsoluteIndex >= _firstTotalGridColumn)
                    colsWidth += col.Width;
            }

            // Only a connected distribution that has room columns gets the scrolling room area.
            // Every other case uses the branch at the end.
            if(_data.DistributionType == GridDistribType.Connected && HasRoomColumns) {
                // Makes sure the detail and total area is treated as at least _roomHeaderShear
                // wide when working out how many rooms fit.
                if(colsWidth < _roomHeaderShear)
                    colTotalWidth += _roomHeaderShear - colsWidth;

                // Space for the rooms is clamped between one room column and all of them.
                int roomsRectWidth = Math.Max(width - colTotalWidth, _roomColumnWidth);
                roomsRectWidth = Math.Min(roomsRectWidth, hiddenRoomColCount * _roomColumnWidth);

                // Example: width 1000, colTotalWidth 400, room width 100 and 10 rooms give 600 /
                // 100 = 6 rooms shown at once.
                int startingVisibleRoomCol = roomsRectWidth / _roomColumnWidth;

                // Not every room fits, so the scroller covers room indexes 0 to count - 1 with one
                // page per visible set. Value is clamped so the last page is full; 10 rooms with 6
                // visible allow values 0 to 4. The grid also gives up the height of the horizontal
                // scrollbar.
                if(startingVisibleRoomCol < hiddenRoomColCount) {
                    _roomHeaderScroller.Maximum = hiddenRoomColCount - 1;
                    _roomHeaderScroller.LargeChange = startingVisibleRoomCol;
                    _roomHeaderScroller.Enabled = true;
                    _grid.Height = ClientSize.Height - _horzScrollBar.Height - _grid.Top - 1;
                    if(_roomHeaderScroller.Value > hiddenRoomColCount - startingVisibleRoomCol)
                        _roomHeaderScroller.Value = hiddenRoomColCount - startingVisibleRoomCol;
                } else {
                    // Every room fits, so the scroller is reset and disabled and the grid takes
                    // the full client height.
                    _roomHeaderScroller.Value = 0;
                    _roomHeaderScroller.Maximum = 0;
                    _roomHeaderScroller.Enabled = false;
                    _grid.Height = ClientSize.Height - _grid.Top - 1;
                }

                // Width left after the visible rooms and the other columns goes to the rightmost
                // column that is not a room column and not _lastCol, using the same scan as the
                // remainder step above.
                int scrollbarExtra = width - (_roomColumnWidth * startingVisibleRoomCol + colTotalWidth);
                if(scrollbarExtra > 0) {
                    for(int i = visColCount - 1; i >= 0; --i) {
                        GridColumn col = _gridView.GetVisibleColumn(i);
                        if(col.Equals(_lastCol))
                            continue;

                        if(IsRoomColumn(col))
                            break;
						
                        col.Width = col.Width + scrollbarExtra;
                        break;
                    }
                }
				
                // Without proportional sizing the grid shrinks to its content plus the scrollbar,
                // so the alignment switch below can position it. With proportional sizing it spans
                // the whole control.
                if(!_proportionalSizing)
                    _grid.Width = startingVisibleRoomCol * _roomColumnWidth + colTotalWidth + scrollbarExtra + SystemInformation.VerticalScrollBarWidth;
                else
                    _grid.Width = Width;

                // Places the grid horizontally within the control. Any other alignment value
                // leaves Left unchanged.
                switch(_gridAlignment) {
                case HorizontalAlignment.Left:
                    _grid.Left = 0;
                    break;
                case HorizontalAlignment.Center:
                    _grid.Left = (Width - _grid.Width) / 2;
                    break;
                case HorizontalAlignment.Right:
                    _grid.Left = Width - _grid.Width;
                    break;
                }

                // Shows the room columns for the current scroll position. LayoutChanged lets a
                // nested call through while _fromUpdateRoomColumnVisibility is set.
                UpdateRoomColumnVisibility(_roomHeaderScroller.Value, refreshRoomHeaderControl);
            } else {
                // No room scrolling applies here, so the scroller is reset, the grid takes the
                // full height and visibility is updated from position 0.
                _roomHeaderScroller.Value = 0;
                _roomHeaderScroller.Maximum = 0;
                _roomHeaderScroller.Enabled = false;
                _grid.Height = ClientSize.Height - _grid.Top - 1;
                UpdateRoomColumnVisibility(_roomHeaderScroller.Value);
				
                // Adds back the scrollbar width that was subtracted at the start, so the grid
                // spans the control width.
                _grid.Width = width + SystemInformation.VerticalScrollBarWidth;
            }

            // The flag is cleared before EndUpdate.
            _layoutChanging = false;
            _gridView.EndUpdate();
        }
        #endregion

        #region GroupSortValues
        /// <summary>Set GroupSort values in _itemsTable based on GroupID values.</summary>
        protected void CalculateGroupSortValues() {
            DataColumn groupIdCol = _itemsTable.Columns["GroupID"];
            DataColumn groupSortCol = _itemsTable.Columns["GroupSort"];

            // Overwrites GroupSort on every row with that row's GroupID, so any earlier GroupSort
            // value is lost.
            foreach(DataRow groupScheduleItemRow in _itemsTable.Rows) {
                groupScheduleItemRow[groupSortCol] = groupScheduleItemRow[groupIdCol];
            }
        }
        #endregion

        #region AdjustedCellRect
        /// <summary>
        /// Example: bounds (10, 20, 50, 18) become (9, 19, 51, 19). The rectangle starts one pixel
        /// up and to the left so that it overlaps the neighbouring cell's border.
        /// </summary>
        protected Rectangle GetAdjustedCellRect(Rectangle bounds) {
            Rectangle rect = bounds;
            rect.Offset(-1, -1);
            rect.Width = rect.Width + 1; //since we're compensating for one border with the upper left-hand corner border, we still need to draw a right border to compensate the lower right-hand corner border.
            rect.Height = rect.Height + 1;
            return rect;
        }
        #endregion

        #region InvalidateColumnHeaders
        /// <summary>
        /// Invalidates only the column header strip at the top of the view, so header-only hover
        /// changes do not repaint the data rows.
        /// </summary>
        protected void InvalidateColumnHeaders() {
            Rectangle rect = _gridView.ViewRect;
            rect.Height = _gridView.ColumnPanelRowHeight;
            _gridView.InvalidateRect(rect);
        }
        #endregion

        #region RoomHeaderControl
        /// <summary>
        /// Parses the caption text after its first underscore as a group ID and looks it up by
        /// primary key. A caption such as "X_12" yields 12. With no underscore the whole caption is
        /// parsed. A non-numeric caption returns null.
        /// </summary>
        protected DataRow GetRoomGroupRow(GridColumn c) {
            string text = c.Caption;

            int id;
            if(int.TryParse(text.Substring(text.IndexOf('_') + 1), out id))
                return _groupsTable.Rows.Find(id);
            
            return null;
        }
        
        /// <summary>
        /// Looks the group up by the table's primary key, so the table needs a primary key. Find
        /// returns null when there is no match.
        /// </summary>
        protected DataRow GetRoomGroupRow(int id) {
            return _groupsTable.Rows.Find(id);
        }
        
        /// <summary>
        /// Copies brushes and pens from named grid styles into the header. The level and room
        /// variants share the HeaderVertLine and TargetOutline pens.
        /// </summary>
        public void SetHeaderPainting(RoomHeaderControl header) {
            header.BackgroundColor = _grid.BackColor;
            header.BackBrushHoveredLvl = _grid.Styles["TargetHeaderLvl"].BackBrush;
            header.BackBrushHoveredRoom = _grid.Styles["TargetHeader"].BackBrush;
            header.BackBrushSelectedLvl = _grid.Styles["SelectedHeaderLvl"].BackBrush;
            header.BackBrushSelectedRoom = _grid.Styles["SelectedHeader"].BackBrush;
            header.BackBrushLvl = _grid.Styles["HeaderLvl"].BackBrush;
            header.BackBrushRoom = _grid.Styles["Header"].BackBrush;
            header.ForeBrushHoveredLvl = _grid.Styles["TargetHeaderLvl"].ForeBrush;
            header.ForeBrushHoveredRoom = _grid.Styles["TargetHeader"].ForeBrush;
            header.ForeBrushSelectedLvl = _grid.Styles["SelectedHeaderLvl"].ForeBrush;
            header.ForeBrushSelectedRoom = _grid.Styles["SelectedHeader"].ForeBrush;
            header.ForeBrushLvl = _grid.Styles["HeaderLvl"].ForeBrush;
            header.ForeBrushRoom = _grid.Styles["Header"].ForeBrush;
            header.LinePenLvl = _grid.Styles["HeaderVertLine"].ForePen;
            header.LinePenRoom = _grid.Styles["HeaderVertLine"].ForePen;
            header.LinePenHoveredLvl = _grid.Styles["TargetOutline"].ForePen;
            header.LinePenHoveredRoom = _grid.Styles["TargetOutline"].ForePen;                
        }

        protected void SetHeaderBtnsState() {
            // Collapse is enabled only when at least one, but not every, filtered room column is
            // selected; 3 of 10 enables it and 10 of 10 does not. Expand is enabled while grouping
            // is not expanded.
            int visRoomCols = _selectedColumns.Count;
            _roomHeaderControl.CollapseBtnEnabled = visRoomCols < _filteredColumns.Count && visRoomCols >= 1;
            _roomHeaderControl.ExpandBtnEnabled = !_data.GroupingExpanded;
        }

        /// <summary>
        /// Hides the header when there is no data, when the distribution is Disconnected, when the
        /// view has zero width or when there is no groups table. Otherwise it shows the header and
        /// aligns it with the room columns.
        /// </summary>
        protected void RefreshRoomHeaderImage() {
            bool hideHeader = true;
            if((_data != null) && (_data.DistributionType != GridDistribType.Disconnected)) {
                Rectangle r = _gridView.ViewRect;
                if((r.Width > 0) && (_groupsTable != null))
                    hideHeader = false;
            }

            if(hideHeader) {
                if(_roomHeaderControl != null)
                    _roomHeaderControl.Hide();
                return;
            }

            if(!_roomHeaderControl.Visible)
                _roomHeaderControl.Show();   

            int rhh = RoomHeaderHeight;
            if(rhh <= 0)
                rhh =  1;

            int firstRoomOffset;
            int roomWidth;

            if(_data.DistributionType == GridDistribType.Disconnected) {
                if(_groupsTable == null) return;

                firstRoomOffset = RoomHeaderDisconnectedX;
                roomWidth = DISCONNECTED_ROOMHEADER_MIN_WIDTH;
            } else {
                // The header starts at the left edge of the first visible room column. When no
                // room column is visible, it starts at the right edge of the activity column.
                GridColumn firstVisRmCol = GetFirstVisibleRoomColumn();

                if(firstVisRmCol == null)
                    firstRoomOffset = GetColumnOffset(_itemActivityCol.AbsoluteIndex) + _itemActivityCol.Width;
                else
                    firstRoomOffset = GetColumnOffset(firstVisRmCol.AbsoluteIndex);

                roomWidth = _roomColumnWidth;
            }

            // The offset and room width keep the header cells lined up with the grid's room
            // columns. The button state is refreshed afterwards.
            _roomHeaderControl.FirstRoomOffset = firstRoomOffset;
            _roomHeaderControl.RoomWidth = roomWidth;

            SetHeaderBtnsState();
        }
        #endregion
        
        #region Draw Methods
        /// <summary>
        /// Draws one cell's background and single-line text. The background is grown by one pixel
        /// in each direction to cover the shared borders. The text area is inset by one pixel,
        /// moved 2 pixels down, and moved 2 pixels right when the text is near-aligned.
        /// </summary>
        protected void DrawCell(Rectangle rect, ViewStyle style, Brush textBrush, Graphics g, string text, 
            StringAlignment align, Font font) {

            using(StringFormat sf = new StringFormat(StringFormat.GenericDefault)) {
                sf.Alignment = align;
                sf.FormatFlags |= StringFormatFlags.NoWrap;

                // When trimming is on, everything up to and including the first semicolon is
                // dropped, so "A;B;C" is drawn as "B;C".
                if(_trimCellTextBySemicolon && text.IndexOf(';') != -1)
                    text = text.Substring(text.IndexOf(';') + 1);

                // Fill background.
                rect.Width = rect.Width + 1;
                rect.Height = rect.Height + 1;
                g.FillRectangle(style.BackBrush, rect);

                rect.Inflate(-1, -1);
                rect.Offset(align == StringAlignment.Near ? 2 : 0, 2);
                g.DrawString(text, font, textBrush, rect, sf);
            }
        }
        
        /// <summary>
        /// Draws text right-aligned at the right edge of rect and returns the narrowed rectangle
        /// the text occupies. Example: rect width 100 and a measured width of 30.4 give 31, so the
        /// rectangle moves right by 69 and 2 down.
        /// </summary>
        protected Rectangle DrawExtraText(Rectangle rect, ViewStyle style, Brush textBrush, Graphics g, string text, 
            Font font) {

            using(StringFormat sf = new StringFormat(StringFormat.GenericDefault)) {
                sf.Alignment = StringAlignment.Far;

                SizeF size = g.MeasureString(text, font);
                size.Width = size.Width + 1;
                int offset = rect.Width - (int) size.Width;
                rect.Width = (int) size.Width;
                rect.Offset(offset, 2);
                g.DrawString(text, font, textBrush, rect, sf);
            }

            return rect;
        }

        /// <summary>
        /// Keeps the row's top, but moves the left edge to LevelIndent - EXPAND_BUTTON_OFFSET_X
        /// whatever the row's own Left is, and makes the rectangle a CHECK_RECT_WIDTH square.
        /// </summary>
        protected Rectangle GetRowExpandButtonRect(Rectangle lastRowRect) {
            Rectangle rect = lastRowRect;
            rect.Offset(0 - rect.Left + _gridView.LevelIndent - EXPAND_BUTTON_OFFSET_X, 0);
            rect.Width = CHECK_RECT_WIDTH;
            rect.Height = CHECK_RECT_WIDTH;
            return rect;
        }

        /// <summary>
        /// Sums the widths of the visible columns before the first visible room column. When no
        /// room column matches, the sum covers every visible column.
        /// </summary>
        protected Rectangle GetRoomScrollBtnLeftRect() {
            GridColumn[] visCols = GetVisibleColumns();
            int i = 0, columnOffset = 0;
            while(i < visCols.Length) {
                if(visCols[i] == GetFirstVisibleRoomColumn())
                    break;

                columnOffset += visCols[i++].Width;
            }

            return GetRoomScrollBtnLeftRect(columnOffset);
        }
        
        /// <summary>
        /// Square button at (offset + 1, RoomHeaderHeight + 1), just inside the left edge of the
        /// room area.
        /// </summary>
        protected Rectangle GetRoomScrollBtnLeftRect(int columnOffset) {
            Point p = new Point(columnOffset, RoomHeaderHeight);
            Rectangle rect = new Rectangle(p, new Size(CHECK_RECT_WIDTH, CHECK_RECT_WIDTH));
            rect.Offset(1, 1);
            return rect;
        }
        
        /// <summary>
        /// Same square, moved 16 pixels left and 1 down, so its left edge sits 16 pixels before the
        /// given offset.
        /// </summary>
        protected Rectangle GetRoomScrollBtnRightRect(int columnOffset) {
            Point p = new Point(columnOffset, RoomHeaderHeight);
            Rectangle rect = new Rectangle(p, new Size(CHECK_RECT_WIDTH, CHECK_RECT_WIDTH));
            rect.Offset(-16, 1);
            return rect;
        }

        /// <summary>
        /// Unlike the left button, the sum includes the width of the last visible room column, so
        /// the offset is that column's right edge.
        /// </summary>
        protected Rectangle GetRoomScrollBtnRightRect() {
            GridColumn[] visCols = GetVisibleColumns();
            int i = 0, columnOffset = 0;
            while(i < visCols.Length) {
                columnOffset += visCols[i].Width;
                if(visCols[i++] == GetLastVisibleRoomColumn())
                    break;
            }

            return GetRoomScrollBtnRightRect(columnOffset);
        }

        /// <summary>
        /// The offset is the left edge of the first total column, or the full width of the visible
        /// columns when there is none.
        /// </summary>
        protected Rectangle GetDetailExpandButtonRect() {
            GridColumn[] visCols = GetVisibleColumns();
            int i = 0, columnOffset = 0;
            while(i < visCols.Length) {
                if(IsTotalColumn(visCols[i]))
                    break;

                columnOffset += visCols[i++].Width;
            }

            Point p = new Point(columnOffset, RoomHeaderHeight);
            Rectangle rect = new Rectangle(p, new Size(CHECK_RECT_WIDTH, CHECK_RECT_WIDTH));
            rect.Offset(1, 1);
            return rect;
        }

        protected void DrawRowExpandButton(Rectangle bounds, System.Drawing.Graphics g, int rowHandle, bool highlight) {
            Rectangle rect = GetRowExpandButtonRect(bounds);
            // The button counts as expanded when the row's parent group handle is in
            // _expandedGroupRowHandles.
            bool expanded = _expandedGroupRowHandles.Contains(_gridView.GetParentRowHandle(rowHandle));
            DrawExpandButton(rect, g, true, expanded, highlight);
        }

        protected void DrawDetailExpandButton(Graphics g) {
            // The chevron's expanded flag is passed as the opposite of _showDetail.
            DrawExpandButton(GetDetailExpandButtonRect(), g, false, !_showDetail, _hoverExpandDetail);
        }
        
        /// <summary>
        /// The chevron overloads differ only in textOnlyHighlight and the next flag, which
        /// DrawShowButton alone sets to true. All of them use the TargetHeader back brush.
        /// </summary>
        protected void DrawExpandButton(Rectangle rect, Graphics g, bool isRow, bool expanded, bool highlight) {
            BaseGridDrawing.DrawChevronButton(rect, g, isRow, expanded, highlight, false, false, _grid.Styles["TargetHeader"].BackBrush);
        }
        
        protected void DrawExpandButton(Rectangle rect, Graphics g, bool isRow, bool expanded, bool highlight, bool textOnlyHighlight) {
            BaseGridDrawing.DrawChevronButton(rect, g, isRow, expanded, highlight, textOnlyHighlight, false, _grid.Styles["TargetHeader"].BackBrush);
        }
        
        protected void DrawShowButton(Rectangle rect, Graphics g, bool isRow, bool expanded, bool highlight, bool textOnlyHighlight) {
            BaseGridDrawing.DrawChevronButton(rect, g, isRow, expanded, highlight, textOnlyHighlight, true, _grid.Styles["TargetHeader"].BackBrush);
        }
        
        /// <summary>
        /// Two nested one-pixel rectangles give a two-pixel black outline along the inside of rect.
        /// </summary>
        protected void DrawFocusRect(Rectangle rect, Graphics g) {
            g.DrawRectangle(Pens.Black, rect);
            rect.Inflate(-1, -1);
            g.DrawRectangle(Pens.Black, rect);
        }
        
        /// <summary>Draws dark lines to indicate begin and end of dynamic room columns, detail columns, and total columns.</summary>
        protected void DrawColumnGroupLines(Rectangle rect, Graphics g) {
            // Draws a line at the start of the visible rooms and one at the first total column,
            // skipping either when it is null.
            GridColumn[] visCols = new GridColumn[] { GetFirstVisibleRoomColumn(), FirstTotalColumn };
            foreach(GridColumn col in visCols) {
                if(col == null) continue;    
                int columnOffset = GetColumnOffset(col.AbsoluteIndex);
                g.DrawLine(SystemPens.ControlDarkDark, columnOffset, rect.Top, columnOffset, rect.Bottom);
            }
            // The detail line is drawn only while details are shown and the data has detail
            // columns.
            if(ShowDetail && _data.DetailColumns.Length > 0) {
                GridColumn col = this.FirstDetailColumn;
                int columnOffset = GetColumnOffset(col.AbsoluteIndex);
                g.DrawLine(SystemPens.ControlDarkDark, columnOffset, rect.Top, columnOffset, rect.Bottom);
            }
        }
        #endregion

        #region RowChecks
        protected bool IsTotalRow(int rowHandle) {
            bool isTotalRow = false;
            // The -999999 handle, handles at or past TotalRowCount, and group rows are never total
            // rows. Other rows read their boolean TotalRow field.
            if(rowHandle != -999999 && rowHandle < _gridView.TotalRowCount) {
                if(!_gridView.IsGroupRow(rowHandle)) {
                    DataRow row = _gridView.GetDataRow(rowHandle);
                    if(row != null)
                        isTotalRow = (bool)row["TotalRow"];
                }
            }
            
            return isTotalRow;
        }

        protected bool IsFirstInGroup(int rowHandle) {
            int groupRowHandle = _gridView.GetParentRowHandle(rowHandle);
            // True when the row is child 0 of its parent group.
            return rowHandle == _gridView.GetChildRowHandle(groupRowHandle, 0);
        }

        /// <summary>
        /// Returns whether the row is the last data row of its group, ignoring a trailing total
        /// row. Example: a group with 4 children whose fourth is the total treats child 2 as last.
        /// When the only child is the total, the target becomes -999999 and no row handle matches
        /// it.
        /// </summary>
        protected bool IsLastInGroup(int rowHandle) {
            int groupRowHandle = _gridView.GetParentRowHandle(rowHandle);
            int childCount = _gridView.GetChildRowCount(groupRowHandle);
            int lastRowInGroupHandle = _gridView.GetChildRowHandle(groupRowHandle, childCount - 1);
            if(IsTotalRow(lastRowInGroupHandle)) {
                lastRowInGroupHandle = -999999;
                if(childCount > 1)
                    lastRowInGroupHandle = _gridView.GetChildRowHandle(groupRowHandle, childCount - 2);
            }
            return rowHandle == lastRowInGroupHandle;
        }

        /// <summary>
        /// A grid column counts as a room column only when its FieldName names a DataColumn in
        /// _itemsTable whose ordinal the data object reports as a room. Columns without a matching
        /// DataColumn are never room, total or detail columns.
        /// </summary>
        protected bool IsRoomColumn(GridColumn col) {
            if(!HasRoomColumns) return false;

            DataColumn dc = _itemsTable.Columns[col.FieldName];
            if(dc != null) {
                if(_data.ContainsRoom(dc.Ordinal)) {
                    return true;
                }
            }

            return false;
        }
        
        protected bool IsTotalColumn(GridColumn col) {
            // A null total list means there are no total columns.
            int[] totCols = _data.TotalColumns;
            if(totCols == null) return false;

            DataColumn dc = _itemsTable.Columns[col.FieldName];
            if(dc != null) {
                if(Array.IndexOf(totCols, dc.Ordinal) != -1) {
                    return true;
                }
            }
            return false;
        }

        protected bool IsDetailColumn(GridColumn col) {
            DataColumn dc = _itemsTable.Columns[col.FieldName];
            if(dc != null) {
                if(Array.IndexOf(_data.DetailColumns, dc.Ordinal) != -1) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts a group row or a data row. It expects the total to be the group's last child and
        /// returns -999999 when that child is not a total row.
        /// </summary>
        protected int GetTotalRowHandle(int rowHandle) {
            int groupRowHandle;
            if(_gridView.IsGroupRow(rowHandle))
                groupRowHandle = rowHandle;
            else
                groupRowHandle = _gridView.GetParentRowHandle(rowHandle);
            int totalRowHandle = _gridView.GetChildRowHandle(groupRowHandle, _gridView.GetChildRowCount(groupRowHandle) - 1);
            if(!IsTotalRow(totalRowHandle))
                return -999999;
            else
                return totalRowHandle;
        }

        /// <summary>
        /// Any row handle inside the group works, because GetTotalRowHandle resolves it to the
        /// parent group first.
        /// </summary>
        protected object GetTotalRowValue(int groupHandle, GridColumn column) {
            return _gridView.GetRowCellValue(GetTotalRowHandle(groupHandle), column);
        }
        #endregion

        #region GridMiscLogic
        /// <summary>Skip to above or below the group or total rows base on the passed newFocus row.
        /// </summary>
        /// <param name="newFocusHandle">The destination row to move to.</param>
        /// <param name="prevFocusHandle">The row we are moving from.</param>
        protected void SkipGroupAndTotalRows(int newFocusHandle, int prevFocusHandle) {
            // When the target is a total row, focus jumps to the parent of the row after it. If
            // that parent handle is -999999, the previous focus is restored and nothing else
            // changes.
            if(IsTotalRow(newFocusHandle)) {
                newFocusHandle = _gridView.GetParentRowHandle(newFocusHandle + 1);
                if(newFocusHandle == -999999) {
                    _gridView.FocusedRowHandle = prevFocusHandle;
                    return;
                }
            }

            // A group or total target is replaced by the group's first child, skipping forward
            // past any total rows. Running past TotalRowCount gives -999999.
            if((IsTotalRow(newFocusHandle) || _gridView.IsGroupRow(newFocusHandle))) {
                int tmpHandle = newFocusHandle;
                newFocusHandle = _gridView.GetChildRowHandle(newFocusHandle, 0);

                while(IsTotalRow(newFocusHandle)) {
                    newFocusHandle = newFocusHandle + 1;
                    if(newFocusHandle == _gridView.TotalRowCount) {
                        newFocusHandle = -999999;
                        break;
                    }
                }

                // Landing back on the row focus came from means the user is moving upward, so the
                // search steps back one row and past any total rows. Example: from a group's first
                // child at handle 5, moving up reaches the group, resolves to 5 again and so goes
                // to 4.
                if(newFocusHandle == prevFocusHandle && newFocusHandle > 0) {
                    newFocusHandle = newFocusHandle - 1;
                    while(IsTotalRow(newFocusHandle)) {
                        newFocusHandle = newFocusHandle - 1;
                        if(newFocusHandle < 0) {
                            newFocusHandle = -999999;
                            break;
                        }
                    }
                } else if(newFocusHandle == 0 && prevFocusHandle == 0) {
                    _gridView.FocusedRowHandle = newFocusHandle;
                    return;
                }
                // The selection moves from the group or total handle to the row that is finally
                // chosen.
                _gridView.UnselectRow(tmpHandle);
                _gridView.SelectRow(newFocusHandle);
                _gridView.FocusedRowHandle = newFocusHandle;
            }
        }
        #endregion
        #region HoverTarget
        protected void UpdateHoverTarget(HoverTargets target, int handle) {
            // Room header refresh is allowed by default.
            UpdateHoverTarget(target, handle, true);
        }

        protected void UpdateHoverTarget(HoverTargets target, int handle, bool allowRoomHeaderRefresh) {
            // Hover state is frozen while a context menu is shown.
            if(_contextMenuShowing) return;

            bool invalidateColumnHeaders = true;
            // Each target sets one hover field from handle and passes the no-hover value for the
            // others; None clears them all. Only the Column case leaves the room header's own
            // hover targets untouched.
            switch(target) {
                case HoverTargets.None: UpdateHoverTarget(0, -1, -1, -1, false, -1, false, false, false, allowRoomHeaderRefresh); break;
                case HoverTargets.GroupRowBtn: UpdateHoverTarget(handle, -1, -1, -1, false, -1, false, false, false, allowRoomHeaderRefresh); break;
                case HoverTargets.Row: UpdateHoverTarget(0, handle, -1, -1, false, -1, false, false, false, allowRoomHeaderRefresh); break;
                case HoverTargets.Column: UpdateHoverTarget(0, -1, handle, -1, false, -1, false, false, false, allowRoomHeaderRefresh); invalidateColumnHeaders = false;
                    break;
                case HoverTargets.RowBtn: UpdateHoverTarget(0, -1, -1, handle, false, -1, false, false, false, allowRoomHeaderRefresh); break;
                case HoverTargets.DetailsExpandBtn: UpdateHoverTarget(0, -1, -1, -1, true, -1, false, false, false, allowRoomHeaderRefresh); break;
                case HoverTargets.LevelBtn: UpdateHoverTarget(0, -1, -1, -1, false, handle, false, false, false, allowRoomHeaderRefresh); break;
                case HoverTargets.RoomScrollBtnLeft: UpdateHoverTarget(0, -1, -1, -1, false, -1, false, true, false, allowRoomHeaderRefresh); break;
                case HoverTargets.RoomScrollBtnRight: UpdateHoverTarget(0, -1, -1, -1, false, -1, false, false, true, allowRoomHeaderRefresh); break;
                case HoverTargets.DetailHeader: UpdateHoverTarget(0, -1, -1, -1, false, -1, true, false, false, allowRoomHeaderRefresh); break;
            }
            // The column headers are invalidated only when ResetHoverTargets reports a change.
            if(invalidateColumnHeaders && (_roomHeaderControl != null) && _roomHeaderControl.ResetHoverTargets()) {
                InvalidateColumnHeaders();
            }
        }

        /// <summary>
        /// Compares each hover field with its new value and invalidates only what changed, both the
        /// old and the new area. Row and column fields use -1 for none, while the group button uses
        /// 0. The tooltip can be set by several blocks in one call, and the last matching block
        /// wins. Update then paints the invalidated areas at once.
        /// </summary>
        protected void UpdateHoverTarget(int newGroupRowHandle, int newRowHandle, int newColumnIndex,
            int newExpandRowHandle, bool newExpandDetail, int newExpandLevelIndex, bool newDetailHeader, bool newRoomScrollBtnLeft, bool newRoomScrollBtnRight,
            bool allowRoomHeaderRefresh) {
            if(newRowHandle != _hoverRowHandle) {
                if(_hoverRowHandle != -1) {
                    _gridView.InvalidateRow(_hoverRowHandle);
                }
                // A new hover row clears the disabled-hover marker.
                _disableHoverRowHandle = -1;
                _hoverRowHandle = newRowHandle;
                if(_hoverRowHandle != -1) {
                    _gridView.InvalidateRow(_hoverRowHandle);
                }
            }
            if(newGroupRowHandle != _hoverExpandGroupRowHandle) {
                int oldGroupRowHandle = _hoverExpandGroupRowHandle;
                _hoverExpandGroupRowHandle = newGroupRowHandle;
                // Both the old and the new group rows are invalidated without a -1 check, unlike
                // the other handles.
                _gridView.InvalidateRow(oldGroupRowHandle);
                _gridView.InvalidateRow(_hoverExpandGroupRowHandle);
            }
            if(newColumnIndex != _hoverColumnIndex) {
                _toolTipText = "";
                _disableHoverColumnIndex = -1;
                _hoverColumnIndex = newColumnIndex;
                if(_roomHeaderControl != null) {
                    if(_hoverColumnIndex < 0) {
                        _roomHeaderControl.UpdateHoveredRoom(-1, false);
                    } else {
                        // Converts the hovered column index into the room header's index among
                        // visible room columns.
                        _roomHeaderControl.UpdateHoveredRoom(GetRoomColumnsVisibleIndex(_hoverColumnIndex), false);
                    }
                }
                // Callers that pass false update the header's hovered room without repainting the
                // header control or the column headers.
                if(allowRoomHeaderRefresh) {
                    if(_roomHeaderControl != null) {
                        _roomHeaderControl.Invalidate();
                    }
                    InvalidateColumnHeaders();
                }
            }
            if(newExpandRowHandle != _hoverExpandRowHandle) {
                if(_hoverExpandRowHandle != -1) {
                    _gridView.InvalidateRow(_hoverExpandRowHandle);
                }
                _hoverExpandRowHandle = newExpandRowHandle;
                if(_hoverExpandRowHandle != -1) {
                    _gridView.InvalidateRow(_hoverExpandRowHandle);
                }
            }
            if(newExpandDetail != _hoverExpandDetail) {
                _hoverExpandDetail = newExpandDetail;
                // The tooltip offers to collapse details when they are shown and to expand them
                // when they are hidden.
                if(newExpandDetail) {
                    if(_showDetail)
                        _toolTipText = RS.EWD2_COLLAPSE_DETAIL_COLUMNS;
                    else
                        _toolTipText = RS.EWD2_EXPAND_DETAIL_COLUMNS;
                } else {
                    _toolTipText = "";
                }
                InvalidateColumnHeaders();
            }
            
            if(newRoomScrollBtnRight != _hoverRoomScrollBtnRight) {
                _hoverRoomScrollBtnRight = newRoomScrollBtnRight;
                InvalidateColumnHeaders();
            }
            if(newRoomScrollBtnLeft != _hoverRoomScrollBtnLeft) {
                _hoverRoomScrollBtnLeft = newRoomScrollBtnLeft;
                InvalidateColumnHeaders();
            }

            
            if(newDetailHeader != _hoverDetailHeader) {
                if(newDetailHeader) {
                    // The tooltip asks to turn the filter off when details and totals are already
                    // filtered, and to turn it on otherwise.
                    if(_data.FilterDetailsAndTotals)
                        _toolTipText = RS.EWD2_TURN_OFF_FILTER_SELECTED_ROOMS_QUESTION;
                    else
                        _toolTipText = RS.EWD2_FILTER_SELECTED_ROOMS_QUESTION;
                } else {
                    _toolTipText = "";
                }
                _hoverDetailHeader = newDetailHeader;
                InvalidateColumnHeaders();
            }
            // Control.Update paints the invalidated regions right away instead of waiting for the
            // message loop.
            _grid.Update();
        }
        #endregion
    }
}
