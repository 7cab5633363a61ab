/*
 * Implements the part of the grid view that expands and collapses master and group rows, opens the
 * cell editor, keeps the scroll bars in step with the scroll position, raises the view's events
 * and measures layout. Scroll bar handlers copy the scroll position into TopRowIndex or LeftCoord.
 * DoTopRowIndexChanged and DoLeftCoordChanged then recompute viewInfo and call UpdateScrollBars,
 * which pushes RowCount, TopRowIndex and column widths back into scrollInfo. The counters
 * _lockUpdate, lockScrollUpdate and lockLayout, together with the _vScrolling flag, stop the
 * scroll and layout work from running while an update is pending or while it is already running.
 * Each Raise* helper reads its handler from the Events list, and for the "-ing" events a handler
 * can refuse the change by clearing Allow.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView : DevExpress.XtraGrid.Views.Base.ColumnView
    {
        /// <summary>
        /// Opens or closes the detail of a master row. A relationIndex of -1 means the row as a
        /// whole: it is compared against the row's overall expanded state, and on expand it is
        /// replaced by DefaultRelationIndex. The method does nothing when there is no master-detail
        /// controller, when the index is not below the relation count, or when the row is not a
        /// master row. Opening a different relation on an already expanded row first collapses the
        /// open detail. The Collapsed and Expanded events are raised only after the finally block
        /// has refreshed the layout.
        /// </summary>
        public void SetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expand)
        {
            if(DetailDataController == null)
                return;
            if(relationIndex >= GetRelationCount(rowHandle))
                return;
            if(!IsMasterRow(rowHandle)) return;

            HideDetailTip();

            bool collapseAll = false;
            if(relationIndex == -1)
            {
                if(GetMasterRowExpanded(rowHandle) == expand)
                    return;
            }
            else
            {
                // A specific relation is compared against its own expanded state, so expanding
                // relation 1 while relation 0 is open passes this test and sets collapseAll.
                if(GetMasterRowExpandedEx(rowHandle, relationIndex) == expand)
                    return;
                if(expand && GetMasterRowExpanded(rowHandle))
                    collapseAll = true;
            }
            if(!expand)
            {
                // Collapsing is always checked and done for the whole row (-1), whatever
                // relationIndex was passed.
                if(!CanCollapseMasterRowEx(rowHandle, -1)) return;
                BeginUpdate();
                try 
                {
                    DetailDataController.CollapseDetails(rowHandle);
                } 
                finally 
                {
                    EndUpdate();
                }
                RaiseMasterRowCollapsed(rowHandle);
                return;
            }

            if(relationIndex == -1)
                relationIndex = DefaultRelationIndex;
            DevExpress.XtraGrid.Views.Base.BaseView detailView = null;
            bool detailExpanded = false;
            try
            {
                if(collapseAll)
                {
                    // If the collapse is refused, collapseAll is cleared before returning. The
                    // finally block then skips CancelUpdateCore, because BeginUpdate was never
                    // called, and no Collapsed event fires. LayoutChanged still runs there, since
                    // detailView is null.
                    if(!CanCollapseMasterRowEx(rowHandle, -1))
                    {
                        collapseAll = false;
                        return;
                    }
                    // This lock stays open through the expand step and is released by
                    // CancelUpdateCore in the finally block.
                    BeginUpdate();
                    DetailDataController.CollapseDetails(rowHandle);
                }
                if(CanExpandMasterRowEx(rowHandle, relationIndex))
                {
                    // With this option, every other expanded master row is collapsed before the
                    // new detail is created.
                    if(IsBehaviorOption(BehaviorOptionsFlags.AllowOnlyOneMasterRowExpanded))
                        CollapseAllDetails();

                    DevExpress.XtraGrid.Views.Base.BaseView parentView = null;
                    string relName = string.Empty;
                    detailView = CreateLevelDefault(rowHandle, relationIndex,
                        ref parentView, ref relName);
                    // The new detail view is locked while the controller binds it and defaults are
                    // applied. The lock is released by detailView.CancelUpdateCore in the finally
                    // block.
                    detailView.BeginUpdate();

                    DevExpress.Data.DetailInfo info = DetailDataController.ExpandDetail(rowHandle, relationIndex, detailView);
                    // With no detail list, the expansion is undone, the new view is disposed, and
                    // detailExpanded stays false, so no Expanded event is raised.
                    if (info.DetailList == null) 
                    {
                        DataController.CollapseDetails(rowHandle);
                        detailView.Dispose();
                        detailView = null;
                    }
                    else
                    {
                        ApplyLevelDefaults(detailView, parentView, info, relName);
                        GridControl.RegisterView(detailView);
                        detailExpanded = true;
                    }
                }
            }
            finally
            {
                if(collapseAll)
                    CancelUpdateCore();
                // A detail view is zoomed only when AutoZoomDetail and AllowZoomDetail are both
                // set and the view allows zooming. In every other case, including a failed
                // expansion, the layout is recalculated.
                if(detailView != null)
                {
                    detailView.CancelUpdateCore();
                    if(IsBehaviorOption(BehaviorOptionsFlags.AutoZoomDetail) &&
                        IsBehaviorOption(BehaviorOptionsFlags.AllowZoomDetail) &&
                       detailView.IsAllowZoomDetailCore)
                        detailView.ZoomView();
                    else
                        LayoutChanged();
                }
                else
                    LayoutChanged();
            }
            if(collapseAll)
                RaiseMasterRowCollapsed(rowHandle);
            if(detailExpanded)
                RaiseMasterRowExpanded(rowHandle, relationIndex);
        }

        /// <summary>
        /// Changes a group's state directly through the data controller, with no group-row check
        /// and no events. The recursive flag is passed through to ExpandGroup or CollapseGroup.
        /// </summary>
        public void SetRowExpanded(int rowHandle, bool expanded, bool recursive)
        {
            if(expanded)
                DataController.ExpandGroup(rowHandle, recursive);
            else
                DataController.CollapseGroup(rowHandle, recursive);
            LayoutChanged();
        }
        /// <summary>
        /// Changes a single group row without recursion. Nothing happens for non-group rows or when
        /// the row is already in the requested state. An Expanding or Collapsing handler that
        /// clears Allow cancels the change, and the matching Expanded or Collapsed event fires only
        /// after the change is made.
        /// </summary>
        public void SetRowExpanded(int rowHandle, bool expanded)
        {
            if(!IsGroupRow(rowHandle)) return;
            if(GetRowExpanded(rowHandle) == expanded) return;
            if(expanded)
            {
                if(!RaiseGroupRowExpanding(rowHandle)) return;
            }
            else
                if(!RaiseGroupRowCollapsing(rowHandle)) return;

            SetRowExpanded(rowHandle, expanded, false);
            if (expanded)
                RaiseGroupRowExpanded(rowHandle);
            else
                RaiseGroupRowCollapsed(rowHandle);
        }
        /// <summary>
        /// Opens the editor only in the Normal state, with a valid, non-group focused row and a
        /// focused column. The column is scrolled into view before the cell info is looked up. If
        /// the cell still has no info, no editor is opened.
        /// </summary>
        public override void ShowEditor()
        {
            if (this.State != GridState.Normal || !CanShowEditor) return;
            if (FocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle ||
                IsGroupRow(FocusedRowHandle)) return;
            if(FocusedColumn == null) return;
            
            MakeColumnVisible(FocusedColumn);
            GridControl.KeyboardFocusView = this;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell = ViewInfo.GetGridCellInfo(FocusedRowHandle, FocusedColumn.AbsoluteIndex);
            if(cell == null) return;

            ActivateEditor(cell);
        }
        public void UpdateColumnsCustomization()
        {
            if (CustomizationForm != null)
                CustomizationForm.UpdateColumns();
        }
        /// <summary>
        /// Only a detail view that is not already zoomed can zoom, and only if its parent allows
        /// it. The control's current DefaultView is stored in prevActiveView before the zoom,
        /// inside an update lock.
        /// </summary>
        public override void ZoomView()
        {
            if (!IsDetailView || IsZoomedView) return;
            if (!ParentView.IsAllowZoomDetailCore) return;

            BeginUpdate();
            try 
            {
                prevActiveView = GridControl.DefaultView;
                GridControl.ZoomView(this);
            } 
            finally 
            {
                EndUpdate();
            }
        }
        /// <summary>
        /// Reports the property as worth persisting only when it differs from DefaultScrollStyle.
        /// </summary>
        internal bool ShouldSerializeScrollStyle() { return ScrollStyle != DefaultScrollStyle; }
        [
        Editor(typeof(DevExpress.Utils.Editors.AttributesEditor), typeof(UITypeEditor)),
        Category("Behavior")
        ]
        public ScrollStyleFlags ScrollStyle { 
            get { return scrollStyle; }
            // Only stores the flags and does not refresh the layout. The scroll handlers read the
            // LiveHorzScroll and LiveVertScroll bits each time a scroll event arrives.
            set 
            {
                if(this.ScrollStyle != value)
                {
                    scrollStyle = value;
                }
            }
         }
        internal bool ShouldSerializeBehaviorOptions() { return BehaviorOptions != DefaultBehaviorOptions; }
        [
        DevExpress.Utils.Serializing.XtraSerializableProperty,
        Editor(typeof(DevExpress.Utils.Editors.AttributesEditor), typeof(UITypeEditor)),
        Category("Behavior"),
        Localizable(true),
        ]
        public BehaviorOptionsFlags BehaviorOptions { 
            get { return behaviorOptions; }
            set 
            {
                if(this.BehaviorOptions != value)
                {
                    behaviorOptions = value;
                    // Besides refreshing the layout, this copies the KeepGroupExpandedOnSorting
                    // bit into DataManager.SaveExpandedGroups, so the two stay in sync whenever
                    // the options change.
                    DataManager.SaveExpandedGroups = IsBehaviorOption(BehaviorOptionsFlags.KeepGroupExpandedOnSorting);
                    LayoutChanged();
                }
            }
         }
        internal bool ShouldSerializePrintOptions() { return PrintOptions != DefaultPrintOptions; }
        [
        DevExpress.Utils.Serializing.XtraSerializableProperty,
        Editor(typeof(DevExpress.Utils.Editors.AttributesEditor), typeof(UITypeEditor)),
        Category("Printing"),
        Localizable(true),
        ]
        public PrintOptionsFlags PrintOptions { 
            get { return printOptions; }
            set 
            {
                // Unlike the other option setters, this one stores the value without a layout
                // refresh.
                if(PrintOptions != value)
                {
                    printOptions = value;
                }
            }
         }
        [
        DefaultValue(DrawFocusRectStyle.CellFocus),
        DevExpress.Utils.Serializing.XtraSerializableProperty,
        Category("Appearance"),
        Localizable(true)
        ]
        public DrawFocusRectStyle FocusRectStyle { 
            get { return focusRectStyle; }
            set 
            {
                if(FocusRectStyle == value)
                    return;
                focusRectStyle = value;
                LayoutChanged();
            }
        }
        [
        DefaultValue(ViewBorderStyle.ThinFlat),
        DevExpress.Utils.Serializing.XtraSerializableProperty,
        Category("Appearance"),
        Localizable(true)
        ]
        public ViewBorderStyle BorderStyle { 
            get { return borderStyle; }
            set 
            {
                if(this.BorderStyle != value)
                {
                    borderStyle = value;
                    LayoutChanged();
                }
            }
        }

        /// <summary>
        /// Does nothing while an update lock is held, and does nothing when called again from
        /// inside itself, which lockScrollUpdate prevents. Both bars are updated twice because
        /// showing one bar can change what the other needs. If either bar's visibility changed, the
        /// layout is redone and the scroll client rectangle is recomputed from ViewRect.
        /// </summary>
        void InternalUpdateScrollBars()
        {
            if (_lockUpdate != 0) return;
            if(lockScrollUpdate > 0) return;
            lockScrollUpdate ++;
            try
            {
                bool oldHScroll = scrollInfo.HScrollVisible,
                    oldVScroll = scrollInfo.VScrollVisible;
                UpdateHScrollBar();
                UpdateVScrollBar();
                
                // second pass
                UpdateHScrollBar();
                UpdateVScrollBar();
                if(oldHScroll != scrollInfo.HScrollVisible ||
                    oldVScroll != scrollInfo.VScrollVisible)
                {
                    LayoutChanged();
                    scrollInfo.ClientRect = Rectangle.Empty;
                }
                 scrollInfo.ClientRect = viewInfo.CalcScrollRect(this, ViewRect);
            }
            finally
            {
                lockScrollUpdate --;
            }
        }
        
        /// <summary>
        /// Used only in live horizontal mode. If applying the position throws HideException, the
        /// bar is reset from the current LeftCoord.
        /// </summary>
        protected void OnHScroll(object sender, EventArgs e)
        {
            if((ScrollStyle & ScrollStyleFlags.LiveHorzScroll) == 0)
                return;
            try 
            {
                LeftCoord = scrollInfo.HScrollPos;
            } 
            catch (HideException) 
            {
                UpdateHScrollBar();
            }
        }

        void OnScrollInfoChanged()
        {
        }

        /// <summary>
        /// Used only when live horizontal scrolling is off. The position is applied once, on
        /// EndScroll, and intermediate positions are ignored.
        /// </summary>
        void OnHorzScroll(object sender, ScrollEventArgs e)
        {
            if((ScrollStyle & ScrollStyleFlags.LiveHorzScroll) != 0)
                return;
            ScrollEventType type = e.Type;
            if (type == ScrollEventType.EndScroll)
            {
                LeftCoord = scrollInfo.HScrollPos;
            }
        }

        /// <summary>
        /// Builds the tip shown while the vertical thumb is dragged. A group row gives "Group: "
        /// and its display text. A data row gives "DataRow: " and the VertScrollTipFieldName
        /// column's text, or the row handle when that column does not exist. The CalcVertScrollTip
        /// handler may then replace the result.
        /// </summary>
        protected string GetVertScrollTip(int visibleIndex)
        {
            int rowHandle = GetVisibleRowHandle(visibleIndex);
            string prefix = string.Empty;

            if(IsGroupRow(rowHandle))
                prefix = "Group: " + GetRowGroupDisplayText(rowHandle);
            else 
            {
                int fieldHandle = DataController.Columns.GetColumnHandle(VertScrollTipFieldName);
                string s = string.Empty;
                if(fieldHandle != -1)
                    s = DataController.GetRowDisplayText(rowHandle, fieldHandle);
                else
                {
                    s = rowHandle.ToString();
                    // Past the last row the handle is invalid. When rows exist, the total count is
                    // shown instead, so 50 rows give "DataRow: 50".
                    if(rowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                    {
                        if(TotalRowCount == 0)
                            prefix = "";
                        else
                            s = TotalRowCount.ToString();
                    }
                }
                prefix = "DataRow: " + s;
            }
            RaiseGetVertScrollTip(rowHandle, ref prefix);
            return prefix;
        }
        /// <summary>
        /// Used only when live vertical scrolling is off. During a drag, the tip is updated and
        /// shown right-aligned at the scroll bar's screen position. On EndScroll, the position
        /// becomes TopRowIndex and the tip is hidden.
        /// </summary>
        void OnVertScroll(object sender, ScrollEventArgs e)
        {
            if((ScrollStyle & ScrollStyleFlags.LiveVertScroll) != 0)
                return;
            ScrollEventType type = e.Type;
            if (type == ScrollEventType.EndScroll)
            {
                TopRowIndex = scrollInfo.VScrollPos;
                GridToolTip.HideTip();
                return;
            }
            string str = GetVertScrollTip(scrollInfo.VScrollPos);
            if(str == null || str.Length == 0)
                GridToolTip.HideTip();
            else 
                GridToolTip.ToolTip = str;
            if(!GridToolTip.Visible)
            {
                GridToolTip.ToolTipAlignment = StringAlignment.Far;
                GridToolTip.ShowTip(scrollInfo.VScroll.PointToScreen(Point.Empty), scrollInfo.VScroll.PointToScreen(Point.Empty));
            }
        }

        /// <summary>
        /// Used only in live vertical mode. _vScrolling prevents re-entry while TopRowIndex is
        /// being applied. On HideException, the bar is resynced from TopRowIndex.
        /// </summary>
        void OnVScroll(object sender, EventArgs e)
        {
            if((ScrollStyle & ScrollStyleFlags.LiveVertScroll) == 0 ||
                _vScrolling)
                return;
            _vScrolling = true;
            try 
            {
                TopRowIndex = scrollInfo.VScrollPos;
            } 
            catch (HideException) 
            {
                UpdateVScrollBar();
            }
            _vScrolling = false;
        }
        /// <summary>
        /// Returns true only when the range, the large change and the position already equal the
        /// column total width, the panel width (clamped at 0) and LeftCoord. UpdateHScrollBar uses
        /// this to skip resetting the bar.
        /// </summary>
        protected virtual bool CheckHScrollBarValues()
        {
            if(scrollInfo.HScrollRange == ViewInfo.ViewRects.ColumnTotalWidth)
                if(scrollInfo.HScroll.LargeChange == ((ViewInfo.ViewRects.ColumnPanelWidth > 0) ? ViewInfo.ViewRects.ColumnPanelWidth : 0))
                    if(scrollInfo.HScrollPos == LeftCoord)
                        return true;
            
            return false;
        }
        void UpdateHScrollBar()
        {
            scrollInfo.HScrollVisible = IsNeededHScrollBar;
            if(scrollInfo.HScrollVisible)
            {
                if(!CheckHScrollBarValues())
                {
                        // With columns 900 pixels wide in total and a 600-pixel panel, the range
                        // is 900 and the large change is 600. A negative panel width becomes a
                        // large change of 0.
                        scrollInfo.HScrollRange = ViewInfo.ViewRects.ColumnTotalWidth;
                        scrollInfo.HScroll.SmallChange = 10;
                        scrollInfo.HScroll.LargeChange = 1;
                        scrollInfo.HScroll.LargeChange = (ViewInfo.ViewRects.ColumnPanelWidth > 0) ? ViewInfo.ViewRects.ColumnPanelWidth : 0;
                        scrollInfo.HScrollPos = LeftCoord;
                        scrollInfo.CheckHScroll();
                }
            } 
            else
            {
                // With no horizontal bar, the offset is reset to 0 so that no columns stay hidden
                // off the left edge.
                LeftCoord = 0;
            }
        }
        void UpdateScrollBars()
        {
            InternalUpdateScrollBars();
        }
        void UpdateVScrollBar()
        {
            scrollInfo.VScrollVisible = IsNeededVScrollBar;
            if(scrollInfo.VScrollVisible)
            {
                // The range is RowCount, never below 0. The page size is the number of loaded row
                // infos, at least 1, so 200 rows with 25 on screen give a range of 200 and a large
                // change of 25.
                scrollInfo.VScrollRange = Math.Max(0, RowCount);
                scrollInfo.VScrollPos = TopRowIndex;
                int largeChange = viewInfo.RowsInfo.Rows.Count;
                if (largeChange < 1) largeChange = 1;
                scrollInfo.VScroll.LargeChange = largeChange;
            } 
        }

        /// <summary>
        /// Null when the data controller is not a MasterViewDataController. SetMasterRowExpandedEx
        /// returns at once in that case.
        /// </summary>
        protected virtual DevExpress.Data.MasterViewDataController DetailDataController
        {
            get { return DataController as DevExpress.Data.MasterViewDataController; }
        }

        /// <summary>
        /// Caches the PreviewFieldName column handle. -1 means not looked up yet, and -2 means
        /// looked up and not found, so a missing column is not searched for again.
        /// OnDataManager_DataSourceChanged resets the cache to -1.
        /// </summary>
        protected virtual int PreviewFieldHandle
        {
            get
            {
                if(previewFieldHandle == -1)
                {
                    previewFieldHandle = DataController.Columns.GetColumnHandle(PreviewFieldName);
                    if(previewFieldHandle == -1)
                        previewFieldHandle = -2;
                }
                return previewFieldHandle;
            }
        }

        public void InvokeMenuItemClick(GridMenuItemClickEventArgs e)
        {
            GridMenuItemClickEventHandler handler = (GridMenuItemClickEventHandler)Events[gridMenuItemClick];
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// ShowGridMenu handlers receive Allow set to true. They can replace the menu, set it to
        /// null or clear Allow, and the menu is shown at point p over the grid control only if it
        /// is non-null and still allowed.
        /// </summary>
        internal virtual void DoShowGridMenu(ContextMenu menu, Point p)
        {
            GridMenuEventArgs e = new GridMenuEventArgs(menu, p, true);
            RaiseShowGridMenu(e);
            if(e.Menu == null || !e.Allow) return;
            e.Menu.Show(GridControl, p);
        }

        /// <summary>
        /// Allow starts as true and a handler can clear it. With no handler attached, expanding is
        /// always allowed.
        /// </summary>
        protected virtual bool RaiseGroupRowExpanding(int rowHandle)
        {
            RowAllowEventHandler handler = (RowAllowEventHandler)Events[groupRowExpanding];
            if (handler != null) {
                RowAllowEventArgs e = new RowAllowEventArgs(rowHandle, true);
                handler(this, e);
                return e.Allow;
            }
            return true;
        }
        /// <summary>
        /// Same contract as RaiseGroupRowExpanding: with no handler, collapsing is allowed.
        /// </summary>
        protected virtual bool RaiseGroupRowCollapsing(int rowHandle)
        {
            RowAllowEventHandler handler = (RowAllowEventHandler)Events[groupRowCollapsing];
            if (handler != null) {
                RowAllowEventArgs e = new RowAllowEventArgs(rowHandle, true);
                handler(this, e);
                return e.Allow;
            }
            return true;
        }
        protected virtual void RaiseGroupRowCollapsed(int rowHandle)
        {
            RowEventHandler handler = (RowEventHandler)Events[groupRowCollapsed];
            if (handler != null) 
            {
                RowEventArgs e = new RowEventArgs(rowHandle);
                handler(this, e);
            }
        }
        protected virtual void RaiseGroupRowExpanded(int rowHandle)
        {
            RowEventHandler handler = (RowEventHandler)Events[groupRowExpanded];
            if (handler != null) 
            {
                RowEventArgs e = new RowEventArgs(rowHandle);
                handler(this, e);
            }
        }

        /// <summary>
        /// The Collapsed event always carries relation index -1, because collapsing closes every
        /// detail of the row.
        /// </summary>
        protected virtual void RaiseMasterRowCollapsed(int rowHandle)
        {
            CustomMasterRowEventHandler handler = (CustomMasterRowEventHandler)Events[masterRowOnCollapsed];
            if (handler != null)
            {
                CustomMasterRowEventArgs e = new CustomMasterRowEventArgs(rowHandle, -1);
                handler(this, e);
            }
        }
        protected virtual void RaiseMasterRowExpanded(int rowHandle, int relationIndex)
        {
            CustomMasterRowEventHandler handler = (CustomMasterRowEventHandler)Events[masterRowOnExpanded];
            if (handler != null)
            {
                CustomMasterRowEventArgs e = new CustomMasterRowEventArgs(rowHandle, relationIndex);
                handler(this, e);
            }
        }
        protected virtual void RaiseShowGridMenu(GridMenuEventArgs e)
        {
            GridMenuEventHandler handler = (GridMenuEventHandler)Events[showGridMenu];
            if (handler != null) handler(this, e);
        }

        protected virtual void RaiseColumnFilterChanged()
        {
            EventHandler handler = (EventHandler)Events[columnFilterChanged];
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void RaiseSelectionChanged(SelectionChangedEventArgs e)
        {
            SelectionChangedEventHandler handler = (SelectionChangedEventHandler)Events[selectionChanged];
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Reuses the preview-text event arguments: the handler sees the current tip text, and its
        /// PreviewText replaces it, including with an empty string.
        /// </summary>
        protected virtual void RaiseGetVertScrollTip(int rowHandle, ref string s)
        {
            CalcPreviewTextEventHandler handler = (CalcPreviewTextEventHandler)Events[calcVertScrollTip];
            if (handler != null) 
            {
                CalcPreviewTextEventArgs e = new CalcPreviewTextEventArgs(rowHandle, s);
                handler(this, e);
                s = e.PreviewText;
            }
        }
        protected virtual void RaiseGetPreviewDisplayText(int rowHandle, ref string s)
        {
            CalcPreviewTextEventHandler handler = (CalcPreviewTextEventHandler)Events[calcPreviewText];
            if (handler != null) 
            {
                CalcPreviewTextEventArgs e = new CalcPreviewTextEventArgs(rowHandle, s);
                handler(this, e);
                s = e.PreviewText;
            }
        }
        /// <summary>
        /// Raises any visible column whose width or visible width is below its minimum up to that
        /// minimum. The widths are written to the backing fields, not through the properties.
        /// </summary>
        protected virtual void CheckMinColumnWidthes()
        {
            int count = VisibleColumns.Count;
            for(int n = 0; n < count; n++)
            {
                DevExpress.XtraGrid.Columns.GridColumn column = GetVisibleColumn(n);
                int minWidth = GetColumnMinWidth(column);
                if (column.VisibleWidth < minWidth) column.visibleWidth = minWidth;
                if (column.Width < minWidth) column.width = minWidth;
            }
        }
        /// <summary>
        /// With SmartVertScrollBar on and a nonzero index, the loop walks the top row backwards,
        /// measuring the loaded rows each time, until they fill the row area. For example, if rows
        /// from index 8 measure 40 pixels in a 100-pixel area and each row is 20 pixels, the loop
        /// tries 7, 6 and 5 and stops at 5.
        /// </summary>
        protected virtual int CheckTopRowIndex(int newTopRowIndex)
        {
            if(!IsBehaviorOption(BehaviorOptionsFlags.SmartVertScrollBar) || newTopRowIndex == 0)
                return newTopRowIndex;
            int startIndex = newTopRowIndex,
                viewTotalHeight = ViewInfo.ViewRects.Rows.Height,
                calcedRowTotalHeight = 0;
            int oldHeight = -1;
            while(true)
            {
                if(newTopRowIndex < 0)
                {
                    newTopRowIndex = 0;
                    break;
                }
                int loaded = 0;
                using(System.Drawing.Graphics gr = GridControl.CreateGraphics())
                {
                    loaded = LoadVisibleRows(gr, viewInfo, newTopRowIndex, true, 
                        out calcedRowTotalHeight);
                }
                // Having stepped back, the rows now overflow the area and reach the last row.
                // Stepping forward one row avoids cutting off the bottom.
                if(startIndex > newTopRowIndex && 
                    calcedRowTotalHeight > viewTotalHeight && 
                    newTopRowIndex + loaded == RowCount)
                {
                    newTopRowIndex ++;
                    break;
                }
                // The previous candidate fitted and this one overflows, so the previous index, one
                // higher, is kept.
                if(oldHeight != -1 && oldHeight <  viewTotalHeight && 
                    calcedRowTotalHeight > viewTotalHeight)
                {
                    newTopRowIndex ++;
                    break;
                }
                if(calcedRowTotalHeight >= viewTotalHeight)
                    break;
                newTopRowIndex --;
                oldHeight = calcedRowTotalHeight;
            }
            return newTopRowIndex;
        }

        /// <summary>
        /// Closes the editor first. If posting the current row is requested and fails, focus does
        /// not move. Otherwise the new handle is stored, scrolled into view and pushed to
        /// DataManager.CurrentRow, and the previous, old and new rows are repainted unless an
        /// update lock is held.
        /// </summary>
        protected override void DoChangeFocusedRow(int currentRowHandle, int newRowHandle, bool raiseUpdateCurrentRow)
        {
            CloseEditor();
            if (raiseUpdateCurrentRow && !UpdateCurrentRow()) return;
            int oldFocused = _focusedRowHandle;
            _focusedRowHandle = newRowHandle;
            MakeRowVisible(FocusedRowHandle, true);
            DataManager.CurrentRow = FocusedRowHandle;
            if(_lockUpdate == 0)
            {
                RefreshRow(currentRowHandle, false);
                RefreshRow(newRowHandle, false);
                // The stored focus can differ from the handle the caller passed as current. In
                // that case the stored row is repainted as well, and it is passed to the base
                // method as the old row.
                if(currentRowHandle != oldFocused)
                    RefreshRow(oldFocused, false);
            }
            base.DoChangeFocusedRow(oldFocused, FocusedRowHandle, raiseUpdateCurrentRow);
        }
        /// <summary>
        /// Skipped while a layout is already running. Minimum widths are enforced first. View
        /// rectangles and column widths are then computed twice, with the second pass flagged,
        /// before the rows from topRowIndex are loaded and the view info is built.
        /// </summary>
        protected virtual void DoInternalLayout()
        {
            if (lockLayout != 0)    return;
            using (System.Drawing.Graphics gr = GridControl.CreateGraphics())
            {
                try 
                {
                    lockLayout ++;
                    int rh = 0;
                    CheckMinColumnWidthes();
                    for (int n = 0; n < 2; n ++)
                    {
                        viewInfo.CalcViewRects(this, ViewRect, n == 1);
                        RecalcColumnWidthes(-1);
                    }

                    LoadVisibleRows(gr, viewInfo, topRowIndex, false, out rh);
                    viewInfo.CalcViewInfo(this, false);
                }
                finally 
                {
                    lockLayout --;
                }
            }
        }
        /// <summary>
        /// The editor is closed even while updates are locked. Only the recalculation, repaint and
        /// LeftCoordChanged event wait for the lock to be released.
        /// </summary>
        protected virtual void DoLeftCoordChanged()
        {
            CloseEditor();

            if (_lockUpdate != 0) return;

            ViewInfo.CalcViewInfo(this, false);
            UpdateScrollBars();
            InvalidateRows();
            InvalidateColumnHeader(null);
            InvalidateFooter();
            EventHandler handler = (EventHandler)Events[leftCoordChanged];
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reloads the rows from the new TopRowIndex and rebuilds the view info before the scroll
        /// bars are synced and TopRowChanged fires. Unlike DoLeftCoordChanged, this does not check
        /// _lockUpdate.
        /// </summary>
        protected virtual void DoTopRowIndexChanged()
        {
            int realHeight;
            CloseEditor();
            using(System.Drawing.Graphics gr = GridControl.CreateGraphics())
            {
                LoadVisibleRows(gr, viewInfo, TopRowIndex, false, out realHeight);
            }
            viewInfo.CalcViewInfo(this, false);
            UpdateScrollBars();
            InvalidateRows();
            EventHandler handler = (EventHandler)Events[topRowChanged];
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected override void ClearViewInfo()
        {
            viewInfo.IsReady = false;
            viewInfo.Clear();
        }

        /// <summary>
        /// An invalid current row is passed through CheckNewRow before focusing. Focus moves
        /// without posting the current row, because the change came from the data manager.
        /// </summary>
        protected override void OnDataManager_CurrentChanged(object sender, EventArgs e)
        {
            HideEditor();
            int current = DataManager.CurrentRow;
            if(!DataController.IsValidRowHandle(current))
                current = CheckNewRow(current);
            DoChangeFocusedRowInternal(current, false);
        }

        /// <summary>
        /// When the new-item row is shown and there are no real data rows, an invalid handle
        /// becomes DataRowCount - 1, so a DataRowCount of 1 gives handle 0.
        /// </summary>
        protected override int CheckNewRow(int newRowHandle)
        {
            if (newRowHandle == GridControl.InvalidRowHandle &&
                IsShowNewItemRow && DataManager.DataController.RealDataRowCount == 0)
                return DataManager.DataController.DataRowCount - 1;
            else 
                return base.CheckNewRow(newRowHandle);
        }

        /// <summary>
        /// A new data source invalidates the cached auto row heights and the preview column handle,
        /// which is reset to "not looked up". The focused row is selected again after the base
        /// handling.
        /// </summary>
        protected override void OnDataManager_DataSourceChanged(object sender, EventArgs e)
        {
            AutoRowHeightCache.Clear();
            previewFieldHandle = -1;
            base.OnDataManager_DataSourceChanged(sender, e);
            SelectRow(FocusedRowHandle);
        }

        protected override void OnDataManager_VisibleListChanged(object sender, EventArgs e)
        {
            LayoutChanged();
        }

        /// <summary>
        /// Only rows that have row info are refreshed. For other rows, the method returns before
        /// calling the base RefreshRow.
        /// </summary>
        protected override void RefreshRow(int rowHandle, bool updateEditor)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfo info = ViewInfo.GetGridRowInfo(rowHandle);
            if(info == null) return;
            ViewInfo.UpdateRowData(info, true);
            InvalidateRow(rowHandle);
            base.RefreshRow(rowHandle, updateEditor);
        }

        protected override void SetEditingState()
        {
            state = GridState.Editing;
        }

        protected virtual void UpdateSorting()
        {
	        DataController.UpdateSorting();
        }

        /// <summary>
        /// The editor is closed when it loses focus, unless it is being disposed.
        /// </summary>
        internal virtual void OnEditorLostFocus(object sender, EventArgs e)
        {
            if (ActiveEditor != null && !ActiveEditor.Disposing)
                CloseEditor();
        }

        internal virtual void OnEditorGotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A read-only column or view opens no editor. Horizontal alignment is taken from the
        /// FocusedCell style, then from the column style, and then from the column's default text
        /// alignment. Each step is used only when the previous one is Default.
        /// </summary>
        internal virtual void ActivateEditor(DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell)
        {
            if(cell == null) return;
            if (cell.ColumnInfo.Column.ReadOnly || ReadOnly) 
                return;
            editingCell = cell;
            if(editingCell != null)
                InvalidateRow(editingCell.RowHandle);
            ViewStyle cellStyle = new ViewStyle();
            GetStyleByViewName("FocusedCell").AssignTo(cellStyle);
            if(cellStyle.HAlignment == HorzAlignment.Default && cell.ColumnInfo.Column.Style != null)
                cellStyle.HAlignment = cell.ColumnInfo.Column.Style.HAlignment;
            if (cellStyle.HAlignment == HorzAlignment.Default)
                cellStyle.HAlignment = cell.ColumnInfo.DefaultCellTextAlignment;
            UpdateEditor(GetRowCellRepositoryItem(cell.RowHandle, cell.ColumnInfo.Column), cell.Persistent, cell.CellValueRect,
                cellStyle, cell.CellValue, cell.ColumnInfo.Column.Format, cell.ColumnInfo.Column.FormatString);
        }

        protected override DevExpress.Utils.StyleDefaults[] GetDefaultPrintStyles() { return defaultPrintStyles; }
        /// <summary>
        /// Creates the print style only when none with that name exists. Existing print styles are
        /// left as they are.
        /// </summary>
        protected override void AddPrintStyle(StyleDefaults def, bool refresh)
        {
            DevExpress.Utils.ViewStyle style = PrintStyles[def.Name];
            if(style == null)
            {
                style = PrintStyles.Add(def.Name, this.GetType().Name);
                AddPrintStyle(style, refresh);
            }
        }

        /// <summary>
        /// Resets a style to the defaults for its name inside BeginUpdate and CancelUpdate. The
        /// parent name is cleared before the values are set and restored last. A style reported as
        /// disabled loses its UseBackColor option.
        /// </summary>
        internal static void AddStyle(string styleName, DevExpress.Utils.ViewStyle s)
        {
            s.BeginUpdate();
            s.ParentStyleName = "";
            s.SetStyleAsInternal();
            s.BackColor = DefaultStyleBackColor(styleName);
            s.ForeColor = DefaultStyleForeColor(styleName);
            s.Font = DevExpress.Utils.ViewStyle.DefaultFont;
            s.HAlignment = DefaultStyleHAlignment(styleName);
            s.VAlignment = DefaultStyleVAlignment(styleName);
            s.WordWrap = DefaultWordWrap(styleName);
            s.Options = DefaultOptions(styleName);
            s.DrawFocusRect = DefaultDrawFocusRect(styleName);
            if (!DefaultStyleEnabled(styleName)) s.Options &= ~StyleOptions.UseBackColor;
            s.ParentStyleName = DefaultParentStyleName(styleName);
            s.CancelUpdate();
        }
        /// <summary>
        /// A style that already exists is reset to its defaults only when refresh is true. A
        /// missing style is created under the view's type name.
        /// </summary>
        internal virtual void AddStyle(string style, bool refresh)
        {
            DevExpress.Utils.ViewStyle viewStyle;
            if (GridControl.Styles.Contains(style))
            {
                if (!refresh)
                    return;
                viewStyle = GridControl.Styles[style];
            }
            else
            {
                viewStyle = GridControl.Styles.Add(style, this.GetType().Name);
            }
            AddStyle(style, viewStyle);
        }
        /// <summary>
        /// The view's scroll bars are hosted as child controls of the grid control.
        /// </summary>
        protected override void AddToGridControl()
        {
            GridControl.Controls.Add(ScrollInfo.HScroll);
            GridControl.Controls.Add(ScrollInfo.VScroll);
        }

        /// <summary>
        /// Fixed-width columns keep their width. Otherwise the width is the widest of the header,
        /// the footer summary and the sampled cells. For example, a 60-pixel caption with a filter
        /// button and a sort glyph gives 60 + 17 + 17 + 8 = 102.
        /// </summary>
        protected override int CalcColumnBestWidth(DevExpress.XtraGrid.Columns.GridColumn column)
        {
            int res=0;
            if (column.IsOption(DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth))
                return column.Width;
            using(System.Drawing.Graphics g = GridControl.CreateGraphics())
            {
                DevExpress.Utils.ViewStyle rowStyle = GetWidestRowStyle();
                SizeF textSize = GetStyleByViewName("HeaderPanel").CalcTextSize(g, column.Caption, 0);
                res = Convert.ToInt32(textSize.Width) + (CanShowFilterButton(column) ? 17: 0) + ((column.SortOrder != DevExpress.XtraGrid.ColumnSortOrder.None) ? 17 : 0) + 8;
                if(IsViewOption(ViewOptionsFlags.ShowFooter) && column.SummaryItem.SummaryType != SummaryItemType.None)
                {
                    textSize = GetStyleByViewName("FooterPanel").CalcTextSize(g, column.SummaryText, 0);
                    res = Math.Max(Convert.ToInt32(textSize.Width) + 10, res);
                }
                int cc = TotalRowCount,
                    topRowHandle = TopRowIndex;
                // A BestFitMaxRowCount of -1, an invalid top row, or fewer rows than the limit
                // means all rows are measured from 0. Otherwise a window of BestFitMaxRowCount
                // rows is measured from the top visible row. With 1000 rows, a limit of 100 and
                // top handle 950, the window is moved back to start at 900.
                if(BestFitMaxRowCount == -1 ||
                    topRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle ||
                    cc < BestFitMaxRowCount)
                    topRowHandle = 0;
                else 
                {
                    topRowHandle = GetVisibleRowHandle(topRowHandle);
                    if(cc - topRowHandle < BestFitMaxRowCount)
                        topRowHandle = RowCount - BestFitMaxRowCount;
                    cc = topRowHandle + BestFitMaxRowCount;
                }
                if(topRowHandle < 0) topRowHandle = 0;

                int ind = GetColumnIndent(column);
                for(int n = topRowHandle; n < cc; n ++)
                {
                    int ri = n;
                    // The loop stops at the first invalid row handle.
                    if(!DataController.IsValidRowHandle(ri)) break;
                    DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ei = column.ColumnEditProperties.CreateViewInfo();
                    if (column.Format != null)
                    {
                        ei.CustomFormat = column.CustomFormat;
                        ei.Format = column.Format;
                        ei.FormatString = column.FormatString;
                    }
                    ei.EditValue = GetRowCellValue(ri, column);
                    viewInfo.UpdateEditViewInfo(ei, column, ri);
                    ei.Style = column.Style;
                    if(ei.Style == null)
                        ei.Style = rowStyle;
                    ei.Update(column.ColumnEditProperties);
                    Size s = ei.CalcBestFit(g);
                    // A cell's width is its best-fit width plus 5 pixels of padding plus the
                    // column indent.
                    int nn = s.Width + 4 + 1 + ind;
                    if (nn > res) res = nn;
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the cached height while the size equals the current ViewRect. Otherwise it
        /// measures with a fresh GridViewInfo swapped into viewInfo, so the live layout is not
        /// disturbed. It runs two passes when the old info is not ready, and caches the result only
        /// for the current size.
        /// </summary>
        protected override int CalcRealViewHeight(System.Drawing.Rectangle viewRect)
        {
            if(calculatedRealViewHeight != -1 && viewRect.Size == ViewRect.Size)
                return calculatedRealViewHeight;
            int rh = viewRect.Height;
            int loadedHeight = 0;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo newInfo = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo(this),
                oldInfo = viewInfo,
                oldViewInfo = viewInfo;
            viewInfo = newInfo;
            RefreshVisibleColumnsList();
            for(int iteration = 0; iteration < (oldInfo.IsReady ? 1 : 2) ; iteration++)
            {
                try 
                {
                    using(Graphics gr = GridControl.CreateGraphics())
                    {
                        viewInfo.PrepareCalcRealViewHeight(viewRect, oldViewInfo);
                        LoadVisibleRows(gr, viewInfo, TopRowIndex, false, out loadedHeight);
                        rh = viewInfo.CalcRealViewHeight(viewRect);
                    }
                }
                catch
                {
                }
                oldViewInfo = viewInfo;
            }
            viewInfo = oldInfo;
            if(viewRect.Size == ViewRect.Size)
                calculatedRealViewHeight = rh;
            return rh;
        }
        /// <summary>
        /// With no focused row, the first visible row is used. If moving by delta leaves the range
        /// from 0 to RowCount - 1, a detail view asks its parent and a top-level view returns null.
        /// With 10 rows, index 9 and delta 1, the target is 10, which is out of range.
        /// </summary>
        protected override DevExpress.XtraGrid.Views.Base.BaseView CanMoveFocusedRow(int delta)
        {
            int focusedRowHandle = FocusedRowHandle;
            if(focusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
            {
                focusedRowHandle = GetVisibleRowHandle(0);
                if(focusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                    return null;
            }

            int newIndex = DataController.RowHandle2VisibleIndex(focusedRowHandle) + delta;
            DevExpress.XtraGrid.Views.Base.BaseView me = this;
            if(newIndex < 0) me = null;
            if(newIndex >= RowCount) me = null;
            

            if(me == null && IsDetailView)
                me = ParentView.CanMoveFocusedRowCore(delta);
            return me;
        }

        /// <summary>
        /// Builds the view info on demand. It returns true only if the info is ready afterwards.
        /// </summary>
        protected override bool CheckViewInfo ()
        {
            if (viewInfo.IsReady) return true;
            viewInfo.CalcViewInfo(this, false);
            return viewInfo.IsReady;
        }
    }
}
