/*
 * Base user control for screens that host an XWGrid. It holds the tooltip and the read-only flag,
 * and provides the callbacks that XWTextRow and XWValueCell pass their mouse, drag and paint
 * events to. A mouse press records _mouseLocation in the grid. A move of more than three pixels
 * starts DoDragDrop with GetDropObject. DoDragOver marks the target row or group and sets the
 * allowed effect, and DoDrop calls MoveRows or CopyRows. The IGridDragDrop hooks here refuse every
 * drag and drop, so drag support comes from overriding CanDrag, IsDataAllowed, IsMoveAllowed and
 * the other hooks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;

using Core.Data;
using Core.Sys;
using Core.UI;

using Ixrerio.Busi;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;
using Xceed.Grid.Editors;
using Xceed.Editors;
using Xceed.Grid.Collections;

namespace Ixrerio.UI.Global
{
    public class Xm8ControlContainsGrid : Xm8UserControl, IWindowHandle, IGridDragDrop
    {
        /// <summary>
        /// Height in pixels of the band at the top and bottom of the grid, beyond the fixed header
        /// rows; hovering in it during a drag scrolls the grid.
        /// </summary>
        private const int SCROLL_AREA = 10;

        public static readonly Font GroupFont = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        public static Color AltBackColor = Color.FromArgb(239, 239, 239);

        protected XWGrid _gridControl;
        protected bool _readOnly;
        protected Xceed.Grid.Row _currentRow;
        protected ToolTip toolTip;
        /// <summary>
        /// While set, leaving the grid does not end an edit in progress.
        /// </summary>
        protected bool _modalWindowOpen;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (toolTip != null))
            {
                toolTip.Dispose();
                toolTip = null;
            }
            base.Dispose(disposing);
        }

        public override void Initialize(IXm8State xm8State)
        {
            base.Initialize(xm8State);
            toolTip = new ToolTip();
            // Drop markers are drawn near the top edge of a row unless DragLinesOnBottom is set.
            DragLinesOnBottom = false;
        }


        /// <summary>
        /// Also passes the value to the grid if one is attached. DoMouseMove never starts a drag
        /// while this is true.
        /// </summary>
        public virtual bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (_gridControl != null)
                {
                    _gridControl.ReadOnly = _readOnly;
                }
            }
        }

        public bool DragLinesOnBottom { get; set; }


        #region IGridDragDrop

        public virtual DataObject GetDropObject() { return null; }

        public virtual bool IsDataAllowed(IDataObject data) { return false; }
        public virtual bool IsDropAllowed(IDataObject data) { return false; }

        public virtual bool IsMoveAllowed(Row dataRow, IDataObject data) { return false; }

        public virtual Row DragRow
        {
            get { return null; }
            set { }
        }

        public virtual bool IsNewAttachAllowed(Row dataRow, IDataObject data) { return false; }

        public virtual void MoveRows(Row dataRow, IDataObject data) { }

        public virtual void CopyRows(DragEventArgs e) { }

        public virtual bool CanDrag
        {
            get { return false; }
        }

        #endregion IGridDragDrop

        // make sure data is not left in edit mode - 2746
        protected virtual void _gridControl_Leave(object sender, EventArgs e)
        {
            // Suppressed while _modalWindowOpen is set, so the edit stays active while a modal
            // window is shown.
            if (!_modalWindowOpen)
            {
                if (_gridControl != null && _gridControl.CurrentCell != null && _gridControl.CurrentCell.IsBeingEdited)
                {
                    _gridControl.CurrentCell = null;
                }
            }
        }

        #region IWindowHandle

        public virtual bool CanClose()
        {
            // Ends any pending cell edit the same way as leaving the grid, then always allows
            // closing.
            _gridControl_Leave(this, EventArgs.Empty);
            return true;
        }

        // get key for keeping selected rows
        public virtual void DoMouseDown(VisualGridElement ele, MouseEventArgs e, ref bool keepSelection, out bool doBase)
        {
            doBase = true;
            Row row = null;
            Cell cell = null;
            if (ele is Xceed.Grid.Row)
            {
                row = ele as Xceed.Grid.Row;
            }
            else if (ele is Xceed.Grid.Cell)
            {
                cell = ele as Xceed.Grid.Cell;
                row = cell.ParentRow;
            }
            // keepSelection and doBase both start true, so base click handling runs unless the
            // left-click case below changes them.
            keepSelection = true;
            _gridControl._mouseLocation = new Point(e.X, e.Y);
            // A right-click on a row that belongs to a multi-row selection keeps that selection.
            // Otherwise the clicked row becomes the only selected row, and the current row if it
            // can be.
            if (e.Button == MouseButtons.Right)
            {
                if (row != null && row.GridControl != null)
                {
                    // maintain existing selected rowlist
                    if (!(row.GridControl.SelectedRows.Count > 1 && row.IsSelected))
                    {
                        row.GridControl.SelectedRows.Clear();
                        if (row.CanBeCurrent && row.GridControl != null) row.GridControl.CurrentRow = row;
                        if (row.CanBeSelected) _gridControl.SelectedRows.Add(row);
                    }
                }
            }
            if (e.Button == MouseButtons.Left)
            {
                // A left-click without Ctrl on an already selected row only moves the current cell
                // and skips base handling, so the selection survives. DoMouseUp then narrows it to
                // this row because keepSelection is false.
                if ((row != null) && (row.IsSelected) && ((ModifierKeys & Keys.Control) == 0))
                {
                    if ((cell != null) && !cell.IsCurrent && cell.CanBeCurrent)
                    {
                        if (row.GridControl != null)
                        {
                            cell.GridControl.CurrentCell = cell;
                        }
                    }

                    keepSelection = false;
                    doBase = false;
                }
            }
        }

        // remove rows from selectedrowlist if needed
        public virtual void DoMouseUp(VisualGridElement ele, MouseEventArgs e, bool keepSelection)
        {
            Row row = null;
            Cell cell;
            if (ele is Xceed.Grid.Row)
            {
                row = ele as Xceed.Grid.Row;
            }
            else if (ele is Xceed.Grid.Cell)
            {
                cell = ele as Xceed.Grid.Cell;
                row = cell.ParentRow;
            }
            _gridControl._mouseLocation = Point.Empty;
            // Example: with three rows selected, a left click on one of them leaves only that row
            // selected on release. With one row selected, nothing changes.
            if (row != null && row.IsSelected && !keepSelection)
            {
                if (row.GridControl.SelectedRows.Count != 1)
                {
                    row.GridControl.SelectedRows.Clear();
                    row.GridControl.SelectedRows.Add(row);
                }
            }

            // mouse-up - prevent group and ingredient row from being selected at the same time
            if (row == null) return;
            SelectedRowList list = row.GridControl.SelectedRows;
            int count = list.Count;
            // With several rows selected, rows of the other kind than the current row are
            // deselected. The walk starts from the end, so it still works if deselecting removes
            // entries from the list.
            if (count > 1)
            {
                if (row.GridControl.CurrentRow is XWGroupManagerRow) // user is trying to add a bunch of groups
                {
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if (!(list[i] is XWGroupManagerRow))
                        {
                            list[i].IsSelected = false;
                        }
                    }
                }
                else // once not a group - don't allow a group row to be selected
                {
                    for (int i = count - 1; i >= 0; i--)
                    {
                        if (list[i] is XWGroupManagerRow)
                        {
                            list[i].IsSelected = false;
                        }
                    }
                }
            }
        }

        public void DoMouseMove(MouseEventArgs e)
        {
            Xceed.Grid.Row currentRow = _gridControl.CurrentRow;
            Xceed.Grid.Cell currentCell = _gridControl.CurrentCell;
            // Updated on every move; DoPaintBackground reads it to decide whether to draw a group
            // drop marker.
            _onGroupDrag = currentRow is XWGroupManagerRow;
            if ((_gridControl._mouseLocation != Point.Empty) &&
               (currentRow != null) && (!ReadOnly) && (CanDrag))
            {
                if ((currentCell == null) || (!currentCell.IsBeingEdited))
                {
                    Point pt = _gridControl._mouseLocation;
                    const int mouseTolerance = 3;
                    // A drag starts only after the pointer moves more than 3 pixels on either axis
                    // from the press point, for example a press at (10,10) and a move to (14,10).
                    // _mouseLocation is cleared before DoDragDrop, so later moves cannot start
                    // another drag.
                    if ((Math.Abs(pt.X - e.X) > mouseTolerance) || (Math.Abs(pt.Y - e.Y) > mouseTolerance))
                    {
                        _gridControl._inDrag = true;
                        DataObject dropData = GetDropObject();
                        _gridControl._mouseLocation = Point.Empty;
                        currentRow.GridControl.DoDragDrop(dropData, DragDropEffects.Move);
                    }
                }
            }
        }

        public void DoDragOver(VisualGridElement ele, DragEventArgs e)
        {
            Row dataRow = null;
            GroupManagerRow groupRow = null;
            // Group header rows are matched before the general Row test, so they get the group
            // branch.
            if (ele is XWGroupManagerRow)
            {
                groupRow = ele as Xceed.Grid.GroupManagerRow;
            }
            else if (ele is Xceed.Grid.Row)
            {
                dataRow = ele as Xceed.Grid.Row;
            }
            else if (ele is Xceed.Grid.Cell)
            {
                Xceed.Grid.Cell cell = ele as Xceed.Grid.Cell;
                dataRow = cell.ParentRow;
            }
            if (groupRow != null)
            {
                Point cp = groupRow.GridControl.PointToClient(new Point(e.X, e.Y));
                // Hovering less than SCROLL_AREA plus the fixed header height from the top scrolls
                // up; the same distance from the bottom scrolls down. Example: one fixed header
                // row of height 19 gives y < 29 at the top and y > Height - 29 at the bottom.
                if (cp.Y < SCROLL_AREA + (groupRow.GridControl.FixedHeaderRows.Count * XWGrid.ROW_HEIGHT)) groupRow.GridControl.Scroll(Xceed.Grid.ScrollDirection.Up);
                if (cp.Y + SCROLL_AREA + ((groupRow.GridControl.FixedHeaderRows.Count) * XWGrid.ROW_HEIGHT) > ele.GridControl.Height)
                    groupRow.GridControl.Scroll(Xceed.Grid.ScrollDirection.Down);
                if (IsDataAllowed(e.Data))
                {
                    if (IsMoveAllowed(groupRow, e.Data))
                    {
                        e.Effect = DragDropEffects.Move;

                        _gridControl.DragGroup = groupRow;
                        _gridControl._inDrag = true;

                        IsNewAttachAllowed(groupRow, e.Data); // set to allow drop from menu - may want to notify user
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                        _gridControl.DragGroup = null;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    _gridControl.DragRow = null;
                }
            }
            else if (dataRow != null)
            {
                Point cp = dataRow.GridControl.PointToClient(new Point(e.X, e.Y));
                if (cp.Y < SCROLL_AREA + (dataRow.GridControl.FixedHeaderRows.Count * XWGrid.ROW_HEIGHT)) dataRow.GridControl.Scroll(Xceed.Grid.ScrollDirection.Up);
                if (cp.Y + SCROLL_AREA + ((dataRow.GridControl.FixedHeaderRows.Count) * XWGrid.ROW_HEIGHT) > ele.GridControl.Height)
                    dataRow.GridControl.Scroll(Xceed.Grid.ScrollDirection.Down);
                // On a data row a move is tried first. Failing that, a copy is offered if
                // IsDropAllowed accepts the data. Both mark the row for the drop marker and flag
                // the drag as active.
                if (IsDataAllowed(e.Data))
                {
                    if (IsMoveAllowed(dataRow, e.Data))
                    {
                        e.Effect = DragDropEffects.Move;

                        _gridControl.DragRow = dataRow;
                        _gridControl._inDrag = true;

                        IsNewAttachAllowed(dataRow, e.Data); // set to allow drop from menu - may want to notify user
                    }
                    else if (IsDropAllowed(e.Data))
                    {
                        e.Effect = DragDropEffects.Copy;

                        _gridControl.DragRow = dataRow;
                        _gridControl._inDrag = true;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                        _gridControl.DragRow = null;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                    _gridControl.DragRow = null;
                }
            }
        }

        public void DoDrop(VisualGridElement ele, DragEventArgs e)
        {
            Row dataRow = null;

            if (ele is Xceed.Grid.Row)
            {
                dataRow = ele as Xceed.Grid.Row;
            }
            else if (ele is Xceed.Grid.Cell)
            {
                Xceed.Grid.Cell cell = ele as Xceed.Grid.Cell;
                dataRow = cell.ParentRow;
            }

            // Works only while a drag is in progress. The marker and flag are cleared first; then
            // the effect set during DoDragOver picks MoveRows or CopyRows.
            if (_gridControl._inDrag)
            {
                _gridControl.DragRow = null;
                _gridControl._inDrag = false;
                if (dataRow != null)
                {
                    if (e.Effect == DragDropEffects.Move)
                    {
                        MoveRows(dataRow, e.Data);
                    }
                    else if (e.Effect == DragDropEffects.Copy)
                    {
                        CopyRows(e);
                    }
                }
            }
        }


        public void DoMouseEnter(VisualGridElement ele, EventArgs e, object value)
        {
            if (value != null)
            {
                string toolTipText = value.ToString();

                // The text is measured in the element's font. A tooltip is shown only when the
                // text is wider than the element and the value is not a bool; otherwise the
                // tooltip is cleared and hidden. A null value leaves the tooltip as it is.
                Graphics g = CreateGraphics();
                float tipWidth = g.MeasureString(toolTipText, ele.Font).Width;
                Rectangle r = ele.ClientRectangle;

                if (tipWidth > r.Width && !(value is bool))
                {
                    toolTip.SetToolTip(_gridControl, value.ToString());
                }
                else
                {
                    toolTip.SetToolTip(_gridControl, "");
                    toolTip.Hide(_gridControl);
                }
            }
        }

        private bool _onGroupDrag;
        public void DoPaintBackground(VisualGridElement ele, GridPaintEventArgs e)
        {
            Row dataRow = null;
            GroupManagerRow groupRow = null;
            if (ele is XWGroupManagerRow)
            {
                groupRow = ele as Xceed.Grid.GroupManagerRow;
            }
            else if (ele is Xceed.Grid.Row)
            {
                dataRow = ele as Xceed.Grid.Row;
            }
            else if (ele is Xceed.Grid.Cell)
            {
                Xceed.Grid.Cell cell = ele as Xceed.Grid.Cell;
                dataRow = cell.ParentRow;
            }

            // A data row under the drag gets a red band at its top edge, or near its bottom with
            // DragLinesOnBottom, and the method returns. A group header gets a green band only
            // while the current row is a group header.
            if ((dataRow != null) && (_gridControl.DragRow == dataRow))
            {
                Rectangle r = ele.ClientRectangle;
                if (DragLinesOnBottom)
                {
                    e.Graphics.FillRectangle(Brushes.Red, r.Left, r.Bottom - 2, r.Width, r.Bottom);
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.Red, r.Left, r.Top, r.Width, r.Top + 2);
                }

                return;
            }

            if ((_onGroupDrag) && (groupRow != null) && (_gridControl.DragGroup == groupRow))
            {
                Rectangle r = ele.ClientRectangle;
                e.Graphics.FillRectangle(Brushes.Green, r.Left, r.Top, r.Width, r.Top + 2);
            }
        }
        #endregion IWindowHandle

        // DANGER!!! - do not call this function on a general load/refresh as it will cause the
        //             column widths to be distorted - it only makes sense to call this in the LAYOUT_READY event
        protected void LoadGridState(ViewDoc viewDoc)
        {
            // BeginInit and EndInit wrap the column changes so the grid applies them as one batch.
            _gridControl.BeginInit();
            if ((viewDoc != null) && (viewDoc.Columns != null))
            {
                _gridControl.SortedColumns.Clear();
                ColumnDoc columnDoc;
                // GetFirst and GetNext walk the saved columns; each is applied to the grid column
                // whose index is ColNum.
                if (viewDoc.Columns.GetFirst(out columnDoc))
                {
                    do
                    {
                        SetColumnAttributes(_gridControl.Columns[columnDoc.ColNum], columnDoc);
                    } while (viewDoc.Columns.GetNext(ref columnDoc));
                }
            }
            _gridControl.EndInit();
        }

        private void SetColumnAttributes(Xceed.Grid.Column column, ColumnDoc columnDoc)
        {
            if (column == null) return;

            column.Width = columnDoc.Width;
            column.VisibleIndex = columnDoc.VisibleIndex;
            column.Visible = !columnDoc.Hidden;

            // Any non-negative SortIndex marks a sorted column. Columns are added to SortedColumns
            // in the order they are walked, not ordered by SortIndex.
            if (columnDoc.SortIndex >= 0)
            {
                _gridControl.SortedColumns.Add(column);
            }

            // A sort order not listed here leaves the column's sort direction as it was.
            switch (columnDoc.SortOrder)
            {
                case ColSortOrder.None:
                    column.SortDirection = Xceed.Grid.SortDirection.None;
                    break;
                case ColSortOrder.Asc:
                    column.SortDirection = Xceed.Grid.SortDirection.Ascending;
                    break;
                case ColSortOrder.Desc:
                    column.SortDirection = Xceed.Grid.SortDirection.Descending;
                    break;
            }
        }

        public virtual bool EditRow(Xceed.Grid.Row row)
        {
            return false;
        }

        protected virtual void CycleCurrentCellRight()
        {
            Xceed.Grid.Cell cell = _gridControl.CurrentCell;
            // If the move left the same cell current, as at the end of the row, the current cell
            // wraps to the first cell. The result is scrolled into view only while the grid is
            // visible.
            _gridControl.MoveCurrentCell(Xceed.Grid.HorizontalDirection.Right);

            if (_gridControl.CurrentCell == cell)
                _gridControl.MoveCurrentCell(Xceed.Grid.HorizontalDirection.First);

            if (_gridControl.CurrentCell != null && _gridControl.Visible)
                _gridControl.CurrentCell.BringIntoView();
        }

        protected void CycleCurrentCellLeft()
        {
            Xceed.Grid.Cell cell = _gridControl.CurrentCell;
            // Works like CycleCurrentCellRight, but moves left and wraps from the first cell to
            // the last.
            _gridControl.MoveCurrentCell(Xceed.Grid.HorizontalDirection.Left);

            if (_gridControl.CurrentCell == cell)
                _gridControl.MoveCurrentCell(Xceed.Grid.HorizontalDirection.Last);

            if (_gridControl.CurrentCell != null && _gridControl.Visible)
                _gridControl.CurrentCell.BringIntoView();
        }
    }
}
