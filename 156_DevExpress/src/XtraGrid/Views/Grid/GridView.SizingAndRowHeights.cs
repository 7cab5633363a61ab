/*
 * Handles a grid view's layout propagation to detail views, default per-style colors, alignments
 * and options, keyboard movement across columns and rows (including handing keyboard focus to
 * parent or detail views), multi-row selection after a focus move, and interactive column, row and
 * detail sizing. Sizing keeps its state in State, reSizingObject, _startSizerPos and
 * _currentSizerPos: DoSizing moves a reversible sizer line while dragging, and EndSizing applies
 * the new width or height and then calls StopSizing. Row heights come from GetRowHeightCore, which
 * picks the group, fixed or auto height and lets an event adjust it. Group summary, footer and
 * preview text and heights are built from the data controller's summary values and styles.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Serializing;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Frames;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Printing;
using DevExpress.XtraGrid.Printing;
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid.Views.Grid {
	public partial class GridView : ColumnView {
		/// <summary>
		/// The internalUpdateCount guard stops re-entry: if this view's or the child's
		/// LayoutChanged raises another child-layout notification, the nested call returns at once.
		/// The finally always restores the counter, even when layout throws.
		/// </summary>
		protected override void OnChildLayoutChanged(BaseView childView) {
			if(internalUpdateCount > 0) return;
			internalUpdateCount ++;
			try {
				this.LayoutChanged();
				// The child is laid out again only after the parent, and only when it reports that
				// it needs it.
				if(childView.NeedReLayoutCore)
					childView.LayoutChanged();
			}
			finally {
				internalUpdateCount --;
			}
		}

		protected override void CollapseDetail(BaseView view) {
			// Without a detail data controller there is nothing to collapse, so no layout pass
			// happens either.
			if(this.DetailDataController != null) {
				this.DetailDataController.CollapseDetails(view);
				this.LayoutChanged();
			}
		}

		protected override void OnColumnDeleted(GridColumn column) {
			// Skipped during view or control disposal, so no summary removal or re-sort runs on a
			// grid being torn down.
			if(ViewDisposing || (this.GridControl != null && this.GridControl.GridDisposing)) return;
			// Read before the base call and the summary removal, so the decision reflects the
			// column's grouping and sorting when it was deleted.
			bool needSort = column.SortOrder != ColumnSortOrder.None || column.GroupIndex > -1;
			base.OnColumnDeleted(column);
			this.TotalSummary.Remove(column.SummaryItem);
			if (needSort) {
				// Both properties are reset between BeginSort and EndSort, and the finally makes
				// EndSort run even if a setter throws.
				this.BeginSort();
				try {
					column.GroupIndex = -1;
					column.SortOrder = ColumnSortOrder.None;
				} finally {
					this.EndSort();
				}
			}
		}

		protected override void OnColumnSizeChanged(GridColumn column) {
			// Hidden columns (VisibleIndex -1) take no part in width distribution. Real widths are
			// computed, widths are recalculated from the next visible column on (resizing the
			// column at visible index 2 passes 3), and real widths are computed again before the
			// layout pass.
			if(column.VisibleIndex > -1) {
				RecalcRealColumnWidthes();
				RecalcColumnWidthes(column.VisibleIndex + 1);
				RecalcRealColumnWidthes();
				LayoutChanged();
			}
		}

		protected override void OnCreateControl() {
			LayoutChanged();
		}

		protected override BaseView CreateInstance() {
			return new GridView(this.GridControl);
		}

		/// <summary>
		/// Linear search of defaultStyleNames. An unknown name returns 0, so the color and
		/// alignment tables below give their first entry. Those tables are indexed by this result,
		/// so their entry order must match defaultStyleNames.
		/// </summary>
		internal static int CalcDefaultStyleIndex(string style) {
			for(int i = 0; i < defaultStyleNames.Length; i++) {
				if(defaultStyleNames[i] == style) return i;
			}
			return 0;
		}

		internal static bool DefaultDrawFocusRect(string style) {
			// Returns false for every style name.
			return false;
		}

		internal static StyleOptions DefaultOptions(string style) {
			// PressedColumn adds fore and back color, FocusedGroup keeps only StyleEnabled, and
			// every other name adds the default options. The checks below then replace the result
			// outright.
			StyleOptions res = StyleOptions.StyleEnabled;
			if(style == "PressedColumn")
				res |= StyleOptions.UseForeColor | StyleOptions.UseBackColor;
			else if(style != "FocusedGroup")
				res |= ViewStyle.DefaultStyleOptions;
			StyleOptions opt = ViewStyle.DefaultStyleOptions;
			opt &= ~(StyleOptions.UseBackColor | StyleOptions.UseBackColor2 | 
				StyleOptions.UseFont | StyleOptions.UseForeColor);
			// Names in rowStyleNames get the default options without the back color, second back
			// color, font and fore color flags.
			if(Array.IndexOf(rowStyleNames, style) != -1)
				res = opt;
			// Checked last, so Row, EvenRow and OddRow end with only StyleEnabled even if they
			// also appear in rowStyleNames.
			if(style == "Row" || style == "EvenRow" || style == "OddRow")
				res = StyleOptions.StyleEnabled;
			return res;
		}

		internal static string DefaultParentStyleName(string style) {
			// PressedColumn takes HeaderPanel as parent and FocusedGroup takes FocusedRow. Every
			// other style gets an empty name.
			if(style == "PressedColumn") return "HeaderPanel";
			else if(style == "FocusedGroup") return "FocusedRow";
			return "";
		}

		internal static bool DefaultWordWrap(string style) {
			if(style == "Preview") return true;
			return false;
		}

		internal static bool DefaultStyleEnabled(string style) {
			// EvenRow and OddRow are disabled by default and every other style is enabled.
			if(style == "EvenRow" || style == "OddRow") return false;
			return true;
		}

		static Color DefaultStyleBackColor(string style) {
			// The array is rebuilt on each call. It is indexed by CalcDefaultStyleIndex, so an
			// unrecognised name gets the first entry's color.
			Color[] color = new Color[] {
				SystemColors.Control,		// HeaderPanel
				SystemColors.ControlDark,	// SelectedRow
				SystemColors.Control,		// PressedColumn
				SystemColors.Window,		// Row
				SystemColors.ControlLight,	// FooterPanel
				Color.LightSkyBlue,			// GroupRow
				Color.LightSalmon,			// DetailTabHeaderLevel1
				SystemColors.ControlDark,	// DetailTabHeaderFocusedLevel1
				SystemColors.ControlDark,	// DetailTabHeaderSelectedLevel1
				SystemColors.Window,		// DetailTabPage
				SystemColors.ControlDark,	// HideSelectionRow
				SystemColors.Highlight,		// FocusedRow
				SystemColors.Window,		// EvenRow
				SystemColors.Control,		// RowSeparator
				SystemColors.Info,			// Preview
				SystemColors.Highlight,		// FocusedCell
				SystemColors.ControlDark,	// VertLine
				SystemColors.Control,		// FilterPanel
				SystemColors.Window,		// OddRow
				SystemColors.Highlight,		// SelectionRectangle
				SystemColors.InactiveCaption,	// IncrementalSearch
				SystemColors.Control,	// GroupButton
				SystemColors.ControlText,	// GroupButtonText
				SystemColors.Control,	// GroupPanel
				SystemColors.ControlText,	// GroupRowValue
				SystemColors.Control,	// GroupRowValueButton
				};
			return color[CalcDefaultStyleIndex(style)];
		}

		static Color DefaultStyleForeColor(string style) {
			Color[] color = new Color[] {
											 SystemColors.ControlText,	 // HeaderPanel
											 SystemColors.ControlText,	 // SelectedRow
											 SystemColors.ControlText,	 // PressedColumn
											 SystemColors.WindowText,	 // Row
											 SystemColors.WindowText,	 // FooterPanel
											 SystemColors.WindowText,	 // GroupRow
											 SystemColors.WindowText,   // DetailTabHeaderLevel1
											 SystemColors.ControlDark,		// DetailTabHeaderFocusedLevel1
											 SystemColors.ControlDark,   // DetailTabHeaderSelectedLevel1
											 Color.Blue,				 // DetailTabPage
											 SystemColors.ControlLightLight,	// HideSelectionRow
											 SystemColors.HighlightText,// FocusedRow
											 SystemColors.WindowText,	 // EvenRow
											 SystemColors.ControlText,	 // RowSeparator
											 SystemColors.InfoText,		 // Preview
											 SystemColors.HighlightText, // FocusedCell
											 SystemColors.ControlLightLight,	// VertLine
											 SystemColors.ControlText,	// FilterPanel
											 SystemColors.Window,		// OddRow
											 SystemColors.HighlightText,// SelectionRectangle
											 SystemColors.InactiveCaptionText,   // IncrementalSearch
											 SystemColors.ControlText,   // GroupButton
											 Color.Blue,           // GroupButtonText
											 SystemColors.ControlText,          // GroupPanel
											 SystemColors.Window,        // GroupRowValue
											 SystemColors.ControlText,        // GroupRowValueButton
											 };
			return color[CalcDefaultStyleIndex(style)];
		}

		static HorzAlignment DefaultStyleHAlignment(string style) {
			HorzAlignment[] align = new HorzAlignment[] {										 
															HorzAlignment.Near,		// HeaderPanel
															HorzAlignment.Near,		// SelectedRow
															HorzAlignment.Far,		// PressedColumn
															HorzAlignment.Default,	// Row
															HorzAlignment.Near,		// FooterPanel
															HorzAlignment.Default,	// GroupRow
															HorzAlignment.Default,	// DetailTabHeaderLevel1
															HorzAlignment.Default,	// DetailTabHeaderFocusedLevel1
															HorzAlignment.Near,		// DetailTabHeaderSelectedLevel1
															HorzAlignment.Near,		// DetailTabPage
															HorzAlignment.Near,		// HideSelectionRow
															HorzAlignment.Default,	// FocusedRow
															HorzAlignment.Default,	// EvenRow
															HorzAlignment.Default,	// RowSeparator
															HorzAlignment.Default,	// Preview
															HorzAlignment.Near,		// FocusedCell
															HorzAlignment.Near,		// VertLine
															HorzAlignment.Far,		// FilterPanel
															HorzAlignment.Default,	// OddRow
															HorzAlignment.Default,	// SelectionRectangle
															HorzAlignment.Default,	// IncrementalSearch
															HorzAlignment.Default,	// GroupButton                                                                                            
		                                                    HorzAlignment.Default,  // GroupButtonText
		                                                    HorzAlignment.Default,  // GroupPanel
		                                                    HorzAlignment.Default,  // GroupRowValue
		                                                    HorzAlignment.Center,    // GroupRowValueButton
			};
			return align[CalcDefaultStyleIndex(style)];
		}

		static VertAlignment DefaultStyleVAlignment(string style) {
			// Only Preview is top-aligned. It is also the only style that wraps words by default.
			if(style == "Preview") return VertAlignment.Top;
			return VertAlignment.Center;
		}

		protected override GridColumn GetNearestCanFocusedColumn(GridColumn col, int delta, bool allowChangeFocusedRow) {
			// Finds the focusable visible column nearest to col in the direction of delta. A null
			// col returns the current focused column. With delta 0, col itself is returned if
			// focusable, otherwise the search goes right, or left when col is the last visible
			// column.
			GridColumn currentcol = this.FocusedColumn;
			if(col == null) return FocusedColumn;
			if(delta == 0) {
				if(col.IsOption(ColumnOptions.CanFocused)) return col;
				else {
					if(col.VisibleIndex == VisibleColumns.Count - 1) delta = -1;
					else delta = 1;
				}
			}
			int index = col.VisibleIndex;
			index += delta;
			// -100 marks "no first index yet". Index is clamped to 0 or more before this check, so
			// it can never equal the marker.
			int first = -100;
			int step = 0;
			GridColumn nextCol;
			while(true) {
				// Each clamp at an edge counts a step. After three clamps the search gives up and
				// falls back to the focused column. Returning to the first probed index also ends
				// the search.
				if(index >= VisibleColumns.Count) {
					index = VisibleColumns.Count - 1;
					step++;
				}
				if(index < 0) {
					index = 0;
					step++;
				}
				if(step > 2) {
					col = currentcol;
					break;
				}
				// Example with 5 visible columns, col at index 3, delta +1, and column 4 not
				// focusable: first becomes 4 and is skipped; index 5 is clamped to 4 (step 1),
				// which equals first, so the loop breaks with col still the column at index 3.
				if(first == -100) {first = index;}
				else if(index == first) break;
				nextCol = GetVisibleColumn(index);
				if(nextCol == null) break;
				index += delta;
				if(!nextCol.IsOption(ColumnOptions.CanFocused)) {
					if(index == first) break;
					continue;
				}
				col = nextCol;
				break;
			}
			// The fallback column may itself be unfocusable, and then the result is null.
			if(col != null && !col.IsOption(ColumnOptions.CanFocused)) col = null;
			// When the search could not leave the current column and row changes are allowed, the
			// focused row moves one step as if by Tab. If the row really changed and is not a
			// group row, the search restarts with delta 0 from the first visible column (moving
			// forward) or the last (moving back), with row changes disabled so it recurses only
			// once.
			if(allowChangeFocusedRow && col != null && currentcol == col) {
				int prevFocusedRowHandle = this.FocusedRowHandle;
				DoMoveFocusedRow(delta < 0 ? -1 : 1, Keys.Tab);
				if(prevFocusedRowHandle != this.FocusedRowHandle && !IsGroupRow(this.FocusedRowHandle)) {
					col = GetNearestCanFocusedColumn(delta > 0 ? GetVisibleColumn(0) : GetVisibleColumn(VisibleColumns.Count - 1), 0, false);
				}
			}
			return col;
		}	   

		internal void DoMoveFocusedColumn(int delta) {
			// With no focused column, the first focusable visible column from the left is taken,
			// and focus stays null if none exists. Otherwise the nearest-column search is used,
			// and AutoMoveRowFocus decides whether it may wrap to another row.
			bool allowChangeRow = IsBehaviorOption(BehaviorOptionsFlags.AutoMoveRowFocus);
			if(FocusedColumn == null) {
				for(int i = 0; i < VisibleColumns.Count; i++) {
					GridColumn col = GetVisibleColumn(i);
						if(col.IsOption(ColumnOptions.CanFocused)) {
							FocusedColumn = col;
							break;
						}
				}
			}
			else {
				FocusedColumn = GetNearestCanFocusedColumn(FocusedColumn, delta, allowChangeRow);
			}
		}

		protected virtual void DoBeforeMoveFocusedRow(int delta, Keys byKey) {
		}

		protected virtual System.Collections.Hashtable CreateUniqueHash(Array arr1, Array arr2) {
			// Builds the union of both arrays as hashtable keys. Values are always true, and
			// duplicates collapse into one key. The selection code uses this set as the rows whose
			// look may have changed.
			System.Collections.Hashtable hash = new System.Collections.Hashtable();
			for(int i = arr1.Length - 1; i >= 0; i--) {
				object o = arr1.GetValue(i);
				hash[o] = true;
			}
			for(int i = arr2.Length - 1; i >= 0; i--) {
				object o = arr2.GetValue(i);
				hash[o] = true;
			}
			return hash;
		}

		internal virtual void DoAfterMoveFocusedRow(int delta, Keys byKey, int prevFocusedHandle) {
			// Does nothing unless multi-select is on. Shift extends a range from the anchor row,
			// and Control toggles the row.
			if(!IsMultiSelect) return;
			bool groupSelection = ((Control.ModifierKeys & Keys.Shift) != 0);
			bool controlSelection = ((Control.ModifierKeys & Keys.Control) != 0);
			// Without Shift the range anchor is dropped, so the next Shift move starts a new
			// range.
			if(!groupSelection) SelectionAnchorRowHandle = InvalidRowHandle;
			_lastNonDraggedFocusedRow = InvalidRowHandle;
			if(this.FocusedRowHandle != prevFocusedHandle) {
				if(groupSelection) {
					int[] oldRows = null;
					int[] newRows = null;
					// A missing or stale anchor falls back to the row that was focused before the
					// move.
					if(SelectionAnchorRowHandle == InvalidRowHandle || !DataController.IsValidRowHandle(SelectionAnchorRowHandle))
						SelectionAnchorRowHandle = prevFocusedHandle;
					try {
						if(!controlSelection) {
							// Old rows are captured only when fewer than 1000 are selected.
							// lockSelectionInvalidate is then set so repainting is done here, and
							// the finally clears it. With 1000 or more, oldRows stays null and the
							// selective repaint below is skipped.
							if(SelectedRowsCount < 1000) {
								oldRows = this.GetSelectedRows();
								if(oldRows != null)
									lockSelectionInvalidate = true;
							}
							ClearSelection();
						}
						SelectRow(SelectionAnchorRowHandle);
						SelectRange(SelectionAnchorRowHandle, FocusedRowHandle);
						if(oldRows != null) {
							newRows = this.GetSelectedRows();
							System.Collections.Hashtable hash = CreateUniqueHash(oldRows, newRows);
							// More than 10 affected rows repaint all rows. Otherwise only the rows
							// in the old-plus-new union are repainted.
							if (hash.Values.Count > 10)
								InvalidateRows();
							else {
								foreach(int rowHandle in hash.Keys){
									InvalidateRow(rowHandle);
 								}
							}
						}
						// A Shift move that changed rows ends here, and the Control and
						// single-selection rules below are skipped.
						return;
					} finally {
						lockSelectionInvalidate = false;
					}
				}
			}
			if(controlSelection) {
				// The focused row is toggled only when the move came with Keys.None.
				if(byKey == Keys.None) InvertRowSelection(this.FocusedRowHandle);
				return;
			}
			// Moving onto an already selected row without Shift keeps the selection and records
			// that row in _lastNonDraggedFocusedRow.
			if(!groupSelection && IsRowSelected(this.FocusedRowHandle)) {
				this._lastNonDraggedFocusedRow = FocusedRowHandle;
				return;
			}
			ClearSelection();
			SelectRow(this.FocusedRowHandle);
		}

		protected override void DoMoveFocusedRow(int delta, Keys byKey) {
			// The before-hook runs first. The finally runs the after-hook with the previous handle
			// on every path, including early returns that hand keyboard focus to another view.
			int prevHandle = FocusedRowHandle;
			DoBeforeMoveFocusedRow(delta, byKey);
			try {
				// With no focused row, focus goes to the first visible row and delta is ignored.
				if(FocusedRowHandle == InvalidRowHandle) {
					FocusedRowHandle = GetVisibleRowHandle(0);
					return;
				}
				int index = DataController.RowHandle2VisibleIndex(FocusedRowHandle);
				BaseView nextView = null;
				index += delta;
				if(byKey == Keys.Down || byKey == Keys.Up) {
					// In a non-zoomed detail view, Up or Down past the first row gives keyboard
					// focus to the parent view. Past the last row, Down enters this row's expanded
					// detail if there is one. Otherwise the parent is asked for the view one row
					// further, which gets focus and is moved by one row.
					if(this.IsDetailView && !this.IsZoomedView) {
						if(index < 0) {
							GridControl.KeyboardFocusView = this.parentView;
							return;
						}
						if(index >= RowCount) {
							if(byKey == Keys.Down && IsMasterRow(FocusedRowHandle) && GetMasterRowExpanded(FocusedRowHandle)) {
								nextView = GetDetailView(FocusedRowHandle);
								if(nextView != null) {
									GridControl.KeyboardFocusView = nextView;
									return;
								}
							}
							nextView = this.parentView.CanMoveFocusedRowCore(1);
							if(nextView != null && nextView.IsVisible) {
								GridControl.KeyboardFocusView = nextView;
								nextView.DoMoveFocusedRowCore(1, Keys.None);
								return;
							}
						}
					}
					// Down on an expanded master row enters its detail view instead of moving to
					// the next row.
					if(byKey == Keys.Down && IsMasterRow(FocusedRowHandle) && GetMasterRowExpanded(FocusedRowHandle)) {
						GridControl.KeyboardFocusView = GetDetailView(FocusedRowHandle);
						return;
					}
				}
				// Clamped to the valid range, so with RowCount 10 an index of 12 becomes 9. With
				// RowCount 0 the two clamps leave the index at -1.
				if(index < 0) index = 0;
				if(index >= RowCount) index = RowCount - 1;
				FocusedRowHandle = GetVisibleRowHandle(index);
				// Up landing on a different, expanded master row sends keyboard focus into that
				// row's detail view.
				if(prevHandle != FocusedRowHandle && byKey == Keys.Up && IsMasterRow(FocusedRowHandle) && GetMasterRowExpanded(FocusedRowHandle)) {
					GridControl.KeyboardFocusView = GetDetailView(FocusedRowHandle);
				}
			} finally {
				DoAfterMoveFocusedRow(delta, byKey, prevHandle);
			}
		}

		internal virtual void DoSizing(Point p) {
			// -1000 stays as the position in any state other than column, row or detail sizing.
			int newPos = -1000;
			if(State == GridState.ColumnSizing) {
				// The column sizer is kept at or to the right of the column panel's left edge plus
				// the indicator width.
				if(p.X < ViewInfo.ViewRects.ColumnPanel.Left + ViewInfo.ViewRects.IndicatorWidth)
					p.X = ViewInfo.ViewRects.ColumnPanel.Left + ViewInfo.ViewRects.IndicatorWidth;
				newPos = p.X;
			}
			if(State == GridState.RowDetailSizing || State == GridState.RowSizing) {
				newPos = p.Y;
			}
			// DrawSizerLine reads _currentSizerPos, so the old line is hidden before the field
			// changes and the new one is shown after. Nothing is redrawn when the position is
			// unchanged.
			if(newPos != this._currentSizerPos) {
				HideSizerLine();
				this._currentSizerPos = newPos;
				ShowSizerLine();
			}
		}

		internal virtual void DoUnloadRows(GridRows oldVisibleRows, GridRows visibleRows) {
			// Rows that were visible but are not in the new set get their detail view's bounds set
			// to an empty rectangle.
			foreach(GridRow row in oldVisibleRows) {
				if(visibleRows.RowByHandle(row.RowHandle) == null) {
					BaseView childView = GetDetailView(row.RowHandle);
					if(childView != null)
						childView.InternalSetViewRectCore(Rectangle.Empty);
				}
			}
		}

		protected override void DrawSizerLine() {
			int InvalidPosCoreEx = -1000;
			int y1 = InvalidPosCoreEx, y2 = InvalidPosCoreEx, x1 = InvalidPosCoreEx, x2 = InvalidPosCoreEx;
			// Column sizing draws a vertical line from the column panel top to the client bottom.
			// It is not drawn right of the column panel or left of its start plus the indicator
			// width.
			if(State == GridState.ColumnSizing) {
				x1 = this._currentSizerPos;
				y1 = ViewInfo.ViewRects.ColumnPanel.Y;
				x2 = _currentSizerPos;
				y2 = ViewInfo.ViewRects.Client.Bottom;
				if(x1 > ViewInfo.ViewRects.ColumnPanel.Right) return;
				if(x1 < ViewInfo.ViewRects.ColumnPanel.Left + ViewInfo.ViewRects.IndicatorWidth) return;
			}
			// Row and detail sizing draw a horizontal line across the rows area, and nothing is
			// drawn outside its top and bottom.
			if(State == GridState.RowDetailSizing || State == GridState.RowSizing) {
				y1 = _currentSizerPos;
				y2 = _currentSizerPos;
				x1 = ViewInfo.ViewRects.Rows.Left;
				x2 = ViewInfo.ViewRects.Rows.Right;
				if(y1 < ViewInfo.ViewRects.Rows.Top) return;
				if(y1 > ViewInfo.ViewRects.Rows.Bottom) return;
			}
			Point p1 = new Point(x1, y1), p2 = new Point(x2, y2);
			// ControlPaint.DrawReversibleLine takes screen coordinates, and drawing the same line
			// twice restores the pixels. That is how the line is hidden again.
			p1 = GridControl.PointToScreen(p1);
			p2 = GridControl.PointToScreen(p2);
			ControlPaint.DrawReversibleLine(p1, p2, GetStyleByViewName("Row").BackColor);
		}

		protected virtual void EndColumnSizing() {
			GridColumn column = reSizingObject as GridColumn;
			GridColumnInfo column_info = ViewInfo.GetGridColumnInfo(column);
			if(column_info != null) {
				// Width is measured from the column's left edge to the sizer. If the sizer is left
				// of that edge, the distance from the sizer to the right edge is used. With bounds
				// 100 to 180, a sizer at 150 gives 50 and a sizer at 90 gives 180 - 90 = 90. The
				// result is raised to the column's minimum width, indent included.
				int neww = _currentSizerPos - column_info.Bounds.Left;
				if(neww < 0) neww = column_info.Bounds.Right - _currentSizerPos;
				if(neww < GetColumnMinWidth(column)) neww = GetColumnMinWidth(column);
				column.Width = neww;
			}
		}
	
		protected virtual void EndRowSizing() {
			// reSizingObject holds a boxed row handle here. A new height of zero or less is
			// ignored. The result sets RowHeight for the whole view, so with a data rect top of 40
			// and a sizer at 62 every data row becomes 22 high.
			int rowHandle = (int)this.reSizingObject;
			GridRowInfo row_info = this.ViewInfo.GetGridRowInfo(rowHandle);
			if(row_info == null) return;
			int neww = this._currentSizerPos - row_info.DataRect.Top;
			if(neww > 0) RowHeight = neww;
		}
	
		protected virtual void EndRowDetailSizing() {
			int rowHandle = (int)this.reSizingObject;
			GridRowInfo row_info = this.ViewInfo.GetGridRowInfo(rowHandle);
			if(row_info == null) return;
			// Measured from the detail rect's top, and applied to the row's detail view only if
			// that view exists and the height is positive.
			int neww = this._currentSizerPos - row_info.DetailRect.Top;
			BaseView detailView = GetDetailView(rowHandle);
			if(detailView !=  null && neww > 0) detailView.DetailHeight = neww;
		}

		internal void EndSizing() {
			// The sizer line is always hidden and StopSizing always runs. The change is applied
			// only when the sizer moved and a resizing object is set, and the current State picks
			// which End method runs.
			HideSizerLine();
			if(this._startSizerPos != this._currentSizerPos && this.reSizingObject != null) {
				if(State == GridState.ColumnSizing) EndColumnSizing();
				if(State == GridState.RowDetailSizing) EndRowDetailSizing();
				if(State == GridState.RowSizing) EndRowSizing();
			}
			StopSizing();
		}

		protected override int GetColumnGroupIndex(GridColumn column) {
			// The column's stored group index is used until the data controller is ready and able
			// to sort.
			if(!DataController.IsReady || !DataController.CanSort)
				return column.groupIndex;
			return DataController.GetGroupIndexByColumnHandle(column.ColumnHandle);
		}

		internal virtual int GetColumnIndent(GridColumn column) {
			int retvalue = 0;
			// Only the first visible column is indented: 12 when detail buttons are shown, plus
			// one LevelIndent per grouped column. With detail buttons and two grouped columns it
			// is 12 + 2 * LevelIndent.
			if(column.VisibleIndex != 0) return retvalue;
			if(IsShowDetailButtons) retvalue += 12;
			retvalue += GroupedColumnCount * LevelIndent;
			return retvalue;
		}

		protected override int GetColumnMinWidth(GridColumn column) {
			// The indent is added so the first visible column's minimum width grows with the
			// grouping depth.
			return column.MinWidth + GetColumnIndent(column);
		}		   
	
		protected override ColumnSortOrder GetColumnSortOrder(GridColumn column) {
			// Before the data controller is ready, the stored sort order is used. Afterwards, a
			// column handle the controller does not know gives None.
			if(!DataController.IsReady)
				return column.sortOrder;
			if(DataController.IsValidColumnHandle(column.ColumnHandle))
				return DataController.GetColumnSortOrder(column.ColumnHandle);
			return ColumnSortOrder.None;
		}

		internal virtual ViewStyle GetLevelStyle(int level) {
			// With no level-style handler subscribed, every group level uses the GroupRow style.
			// Otherwise the handler may replace the style carried in the event args.
			ViewStyle defaultStyle = GetStyleByViewName("GroupRow");
			GroupLevelStyleEventHandler handler = ((GroupLevelStyleEventHandler)(Events[groupLevelStyle]));
			if(handler == null) return defaultStyle;
			GroupLevelStyleEventArgs e = new GroupLevelStyleEventArgs(level, defaultStyle);
			handler(this, e);
			return e.LevelStyle;
		}

		internal virtual int GetDetailRowWidth(int rowHandle) {
			// Subtracts one LevelIndent for each level of the row plus one more.
			return this.ViewInfo.ViewRects.ColumnPanelWidth - LevelIndent * (this.GetRowLevel(rowHandle) + 1);
		}

		internal virtual int GetFooterRowHeight() {
			return 25;
		}
	
		public virtual Hashtable GetGroupSummaryValues(int rowHandle) {
			return DataManager.GetGroupSummaryValues(rowHandle);
		}
	
		public virtual string GetGroupSummaryText(int rowHandle) {
			// Collects only summary items that are not shown in a visible column, either because
			// ShowInColumn is null or that column is hidden. The remaining slots stay null. The
			// entries are sorted with summaryComparer and joined with ", ". The result is empty
			// when there are no values or every item has a visible column.
			string retvalue = "";
			Hashtable ht = GetGroupSummaryValues(rowHandle);
			if(ht == null) return retvalue;
			int count = ht.Count;
			object[] arr = new object[count];
			for(int i = 0; i < count; i++) 
				arr[i] = null;
			int index = 0;
			foreach(DictionaryEntry de in ht) {
				GridSummaryItem item = de.Key as GridSummaryItem;
				if(item.ShowInColumn == null || item.ShowInColumn.VisibleIndex == -1) 
					arr[index++] = de;
			}
			if(index == 0) return retvalue;
			Array.Sort(arr, summaryComparer);
			for(int i = 0; i < count; i++) {
				if(arr[i] != null) {
					DictionaryEntry de = (DictionaryEntry)arr[i];
					retvalue += (retvalue.Length == 0 ? "" : ", ") + (de.Key as GridSummaryItem).GetDisplayText(((DictionaryEntry)arr[i]).Value, true);
				}
			}
			return retvalue;
		}

		public virtual DictionaryEntry GetRowSummaryItem(int rowHandle, GridColumn column) {
			// Returns the first summary entry whose item targets column. A default entry with a
			// null Key means no match, null column or no values, and the footer text below relies
			// on that to return an empty string.
			if(column == null) return new DictionaryEntry();
			Hashtable ht = GetGroupSummaryValues(rowHandle);
			if(ht == null) return new DictionaryEntry();
			foreach(DictionaryEntry de in ht) {
				if((de.Key as GridSummaryItem).ShowInColumn == column) 
					return de;
			}
			return new DictionaryEntry();
		}

		public virtual string GetRowFooterCellText(int rowHandle, GridColumn column) {
			string retvalue = "";
			DictionaryEntry de = GetRowSummaryItem(rowHandle, column);
			if(de.Key == null) return retvalue;
			return ((GridSummaryItem)de.Key).GetDisplayText(de.Value, false);
		}

		public virtual bool IsShowRowFooterCell(int rowHandle, GridColumn column) {
			// False when no summary is active or column is null. Otherwise true if any item other
			// than None targets column. rowHandle is not consulted.
			int count = GroupSummary.Count;
			if(GroupSummary.ActiveCount == 0) return false;
			if(column == null) return false;
			for(int i = 0; i < count; i++) {
				GridSummaryItem item = GroupSummary[i];
				if(item.SummaryType == SummaryItemType.None) continue;
				if(item.ShowInColumn == column) return true;
			}
			return false;
		}

		public virtual string GetRowGroupDisplayText(int rowHandle) {
			// The group column is found from the row's level, and value 0 of the group row is
			// formatted with GroupFormat as caption, cell text and summary text.
			GridColumn column = GetGroupColumn(GetRowLevel(rowHandle));
			if(column == null) return "";
			object val = DataController.GetRowValue(rowHandle, 0);
			string cellText = GetRowCellDisplayText(rowHandle, column, val);
			string footerValue = GetGroupSummaryText(rowHandle);
			return string.Format(GroupFormat, column.Caption, cellText, footerValue);
		}

		internal int GetRowHeight(Graphics graphics, int rowHandle) {
			// Uses the view info's minimum row height and allows cached auto heights.
			return GetRowHeightCore(graphics, rowHandle, viewInfo.MinRowHeight, true);
		}

		protected virtual int CalcRowAutoHeight(Graphics g, int rowHandle, bool useCache) {
			// Starts from RowHeight. Without visible columns that value is returned and nothing is
			// cached. A cached height for the handle is returned without measuring.
			int def = RowHeight;
			int colCount = this.VisibleColumns.Count;
			if(colCount == 0) return def;
			object cachedHeight;
			if(useCache) {
				cachedHeight = this.AutoRowHeightCache[rowHandle];
				if(cachedHeight != null)
					return (int)cachedHeight;
			}
			// A throwaway layout places the visible columns side by side at their visible widths
			// with a placeholder height, so cell widths match the real layout.
			GridColumnsInfo info = new GridColumnsInfo();
			int left = 0;
			for(int i = 0; i < colCount; i ++) {
				GridColumn col = this.VisibleColumns[i] as GridColumn;
				GridColumnInfo cinfo = new GridColumnInfo();
				cinfo.column = col;
				cinfo.bounds = new Rectangle(left, 0, col.VisibleWidth, 10);
				left += cinfo.Bounds.Width;
				info.Columns.Add(cinfo);
			}
			GridRowInfo row = new GridRowInfo();
			row.RowHandle = rowHandle;
			row.RowRect = new Rectangle(0, 0, left, 10);
			row.Style = ViewInfo.GetRowStyle(rowHandle, false);
			ViewInfo.CalcRowCellsDrawInfo(row, info);
			foreach(GridCellInfo cell in row.Cells) {
				ViewStyle style = cell.RealStyle;
				// RealParent is pointed at the cell's own style only for the measurement and reset
				// in finally, so the shared style is not left linked to one cell.
				try {
					if(cell.Style != null) 
						style.RealParent = cell.Style;
					cell.ViewInfo.Style = GetRowCellStyle(cell.RowHandle, cell.ColumnInfo.Column, style);
					DevExpress.XtraEditors.ViewInfo.IHeightAdaptable he = cell.ViewInfo as DevExpress.XtraEditors.ViewInfo.IHeightAdaptable;
					// Each cell whose editor info can adapt its height reports the height it needs
					// for its value width, and the largest wins. With RowHeight 18 and cells
					// needing 16 and 34, the row gets 34.
					if(he != null)
						def = Math.Max(he.CalcHeight(g, cell.CellValueRect.Width), def);
				} finally {
					if(cell.Style != null) 
						style.RealParent = null;
				}
			}
			if(useCache)
				this.AutoRowHeightCache[rowHandle] = def;
			return def;
		}

		internal int InternalGetRowHeightCore(Graphics graphics, int rowHandle, int min, bool useCache) {
			return GetRowHeightCore(graphics, rowHandle, min, useCache);
		}

		protected virtual int GetRowHeightCore(Graphics graphics, int rowHandle, int min, bool useCache) {
			// A Graphics is created only when none is passed, and only that one is disposed.
			Graphics g = graphics == null ? this.GridControl.CreateGraphics() : graphics;
			int height;
			try {
				if(IsGroupRow(rowHandle)) height = this.GroupRowHeight;
				else {
					height = this.RowHeight;
					if(IsBehaviorOption(BehaviorOptionsFlags.RowAutoHeight))
						height = CalcRowAutoHeight(g, rowHandle, useCache);
				}
				// The minimum is applied both before and after the height event, so a handler
				// cannot go below min. With min 20, auto height 18 and a handler setting 15, the
				// result is 20, or 21 with horizontal lines.
				height = Math.Max(min, height);
				RowHeightEventHandler handler = ((RowHeightEventHandler)(Events[calcRowHeight]));
				if(handler != null) {
					RowHeightEventArgs e = new RowHeightEventArgs(rowHandle, height);
					handler(this, e);
					height = e.RowHeight;
				}
				if(height < min) height = min;
				// The line pixel is added after the event, so handlers see the height without it.
				if(IsShowHorzLines) height++;
			} finally {
				if(graphics == null) g.Dispose();
			}
			return height;
		}

		public virtual int GetRowLevel(int rowHandle) {
			return DataController.GetRowLevel(rowHandle);
		}

		internal virtual string GetRowPreviewDisplayText(int rowHandle) {
			string previewdisplayText = "";
			// The field's display text is used only when a preview field is named and data is
			// ready. The event can then change or supply the text.
			if(PreviewFieldName.Length != 0 && DataController.IsReady) {
				previewdisplayText = DataController.GetRowDisplayText(rowHandle, PreviewFieldHandle);
			}
			RaiseGetPreviewDisplayText(rowHandle, ref previewdisplayText);
			return previewdisplayText;
		}

		internal virtual int GetRowPreviewHeight(int rowHandle) {
			// Zero for group rows, when preview is off, or when auto line count yields empty text.
			// The base of 4 includes 1 more when horizontal lines show.
			if(IsShowPreview == false || IsGroupRow(rowHandle)) return 0;
			ViewStyle style = GetStyleByViewName("Preview");
			int newHeight = 4 + (IsShowHorzLines ? 1 : 0);
			// Auto mode measures the real text wrapped to the preview width less PreviewIndent and
			// 4. Otherwise a fixed sample is measured and its height multiplied by
			// PreviewLineCount. With a 13-pixel line, 2 lines and horizontal lines shown, the
			// result is 4 + 1 + 26 + 2 = 33.
			string text = IsAutoCalcPreviewLineCount ? GetRowPreviewDisplayText(rowHandle) : "Wg";
			if(IsAutoCalcPreviewLineCount && text.Length == 0) return 0;
			using (Graphics g = this.GridControl.CreateGraphics()) {
				try {
					// Style resources are created for the measurement and released in finally.
					style.CreateResources();
					SizeF textSize = g.MeasureString(text, style.Font, GetRowPreviewWidth(rowHandle) - PreviewIndent - 4, style.StrFormat);
					textSize.Height *= (IsAutoCalcPreviewLineCount ? 1 : PreviewLineCount);
					newHeight += Convert.ToInt32(textSize.Height) + 2;
				} finally {
					style.ReleaseResources();
				}
			}
			return newHeight;
		}

		internal virtual int GetRowPreviewWidth(int rowHandle) {
			// Subtracts one LevelIndent per level of the row from the total column width.
			return this.ViewInfo.ViewRects.ColumnTotalWidth - LevelIndent * GetRowLevel(rowHandle);
		}

		public override ViewStyle GetStyleByViewName(string name) {
			// The view name is mapped through viewStyles to a key in the control's styles. A
			// lookup that yields null falls back to the Row style.
			ViewStyle style = (ViewStyle)((Hashtable)this.GridControl.Styles)[viewStyles[name]];
			if(style == null) style = this.GridControl.Styles["Row"];
			return style;
		}

		internal virtual bool IsShowRowFooters() {
			// Row footers need a show mode other than Hidden and at least one grouped column.
			if(GroupFooterShowMode == GroupFooterShowMode.Hidden) return false;
			if(GroupedColumnCount == 0) return false;
			return true;
		}
	}
}
