// Stand-in for Xceed.Grid's GridControl (written for this project): a plain Windows Forms control holding columns and
// rows. It shows them as a plain table (fixed header rows, header rows, then the data rows sorted on the columns that
// have a sort direction), keeps a current row and cell and a selection, scrolls a row at a time, sends mouse and drag
// events to the row or cell under the pointer, and edits a cell through its CellEditorManager's control (placed over
// the cell; the value is taken back when the edit ends, unless the editor's Validating handler refuses it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    public class GridControl : Control, ISupportInitialize
    {
        private readonly ColumnList _columns;
        private readonly DataRowList _dataRows;
        private readonly RowList _fixedHeaderRows;
        private readonly RowList _headerRows;
        private readonly SelectedRowList _selectedRows;
        /// <summary>
        /// The stub never groups rows: Groups is read by none of its sorting, layout or painting
        /// code, so data rows always show as one flat list, unlike Xceed Grid, which shows data
        /// rows under their groups.
        /// </summary>
        private readonly GroupList _groups = new GroupList();
        private readonly SortedColumnList _sortedColumns;
        private readonly VisualGridElementStyleList _dataRowTemplateStyles;
        private Row _currentRow;
        private Cell _currentCell;
        private Cell _editingCell;
        private VisualGridElement _hovered;
        private int _topRow;

        public GridControl()
        {
            _columns = new ColumnList(this);
            _dataRows = new DataRowList(this);
            _fixedHeaderRows = new RowList(this);
            _headerRows = new RowList(this);
            _selectedRows = new SelectedRowList(this);
            _sortedColumns = new SortedColumnList(this);
            _dataRowTemplateStyles = new VisualGridElementStyleList(this);
            DataRowTemplate = new DataRow();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                     | ControlStyles.Selectable | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            InactiveSelectionBackColor = SystemColors.InactiveCaption;
            SelectionMode = SelectionMode.MultiExtended;
        }

        public ColumnList Columns => _columns;

        public DataRowList DataRows => _dataRows;

        public RowList FixedHeaderRows => _fixedHeaderRows;

        public RowList HeaderRows => _headerRows;

        public SelectedRowList SelectedRows => _selectedRows;

        public GroupList Groups => _groups;

        public SortedColumnList SortedColumns => _sortedColumns;

        public VisualGridElementStyleList DataRowTemplateStyles => _dataRowTemplateStyles;

        /// <summary>The row DataRows.AddNew copies.</summary>
        public DataRow DataRowTemplate { get; set; }

        /// <summary>
        /// FixedColumnSplitter and RowSelectorPane are only created here and are never laid out or
        /// painted, unlike Xceed Grid, which draws a row selector beside each row.
        /// </summary>
        public FixedColumnSplitter FixedColumnSplitter { get; } = new FixedColumnSplitter();

        public RowSelectorPane RowSelectorPane { get; } = new RowSelectorPane();

        /// <summary>
        /// ScrollBars is stored but never read, so this stub shows no scroll bars. Rows scroll only
        /// through the mouse wheel, Scroll, the arrow keys and BringIntoView, unlike Xceed Grid,
        /// which shows the scroll bars this property asks for.
        /// </summary>
        public GridScrollBars ScrollBars { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public Color InactiveSelectionBackColor { get; set; }

        public bool ReadOnly { get; set; }

        public Row CurrentRow
        {
            get { return _currentRow; }
            set
            {
                if (value == _currentRow) return;
                EndEdit(true);
                _currentRow = value;
                var cellRow = value as CellRow;
                if (_currentCell != null && (cellRow == null || _currentCell.ParentRow != cellRow))
                    _currentCell = cellRow != null && _currentCell.ParentColumn != null && _currentCell.ParentColumn.Index < cellRow.Cells.Count
                        ? cellRow.Cells[_currentCell.ParentColumn.Index] : null;
                Invalidate();
            }
        }

        /// <summary>The current cell; setting it ends the edit of the cell before and makes its row current.</summary>
        public Cell CurrentCell
        {
            get { return _currentCell; }
            set
            {
                if (value == _currentCell) return;
                EndEdit(true);
                _currentCell = value;
                if (value != null) CurrentRow = value.ParentRow;
                Invalidate();
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            Invalidate();
        }

        /// <summary>The data rows as shown: sorted on the sorted columns (else on the columns with a sort direction).</summary>
        public ReadOnlyDataRowList GetSortedDataRows(bool recursive)
        {
            var sortOn = _sortedColumns.Count > 0 ? new List<Column>(_sortedColumns.Items) : _columns.Items.FindAll(c => c.SortDirection != SortDirection.None);
            sortOn.RemoveAll(c => c.SortDirection == SortDirection.None || c.Index < 0);
            // OrderBy is a stable sort: rows that compare equal keep the order they were added in.
            var rows = _dataRows.Cast<DataRow>().OrderBy(row => row, Comparer<DataRow>.Create((a, b) =>
            {
                foreach (var column in sortOn)
                {
                    int result = Compare(a.Cells[column.Index].Value, b.Cells[column.Index].Value);
                    if (result != 0) return column.SortDirection == SortDirection.Descending ? -result : result;
                }
                return 0;
            })).ToList();
            return new ReadOnlyDataRowList(rows);
        }

        private static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is string || b is string) return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
            var comparable = a as IComparable;
            return comparable != null && a.GetType() == b.GetType() ? comparable.CompareTo(b) : 0;
        }

        /// <summary>The row, else the cell, under a point of the grid (null over empty space).</summary>
        public VisualGridElement GetVisualGridElementAtPoint(Point point)
        {
            foreach (var row in LaidOutRows())
            {
                if (!row.Bounds.Contains(point)) continue;
                var cellRow = row as CellRow;
                if (cellRow != null)
                    foreach (Cell cell in cellRow.Cells)
                        if (!cell.Bounds.IsEmpty && cell.Bounds.Contains(point)) return cell;
                return row;
            }
            return null;
        }

        /// <summary>Moves the current cell along the current row's visible columns.</summary>
        public void MoveCurrentCell(HorizontalDirection direction)
        {
            var row = _currentRow as CellRow;
            if (row == null) return;
            var columns = VisibleColumns();
            if (columns.Count == 0) return;
            int at = _currentCell == null ? -1 : columns.IndexOf(_currentCell.ParentColumn);
            switch (direction)
            {
                case HorizontalDirection.First: at = 0; break;
                case HorizontalDirection.Last: at = columns.Count - 1; break;
                case HorizontalDirection.Left: at = at <= 0 ? 0 : at - 1; break;
                case HorizontalDirection.Right: at = at < 0 ? 0 : Math.Min(at + 1, columns.Count - 1); break;
            }
            CurrentCell = row.Cells[columns[at].Index];
        }

        /// <summary>Scrolls the scrolling rows by one.</summary>
        public void Scroll(ScrollDirection direction)
        {
            int count = ScrollingRows().Count;
            _topRow = Math.Max(0, Math.Min(count - 1, _topRow + (direction == ScrollDirection.Down ? 1 : -1)));
            Invalidate();
        }

        internal void BringIntoView(Row row)
        {
            var rows = ScrollingRows();
            int index = rows.IndexOf(row);
            if (index < 0) return;
            if (index < _topRow) _topRow = index;
            else
            {
                LaidOutRows();
                while (_topRow < index && (row.Bounds.IsEmpty || row.Bounds.Bottom > ClientSize.Height))
                {
                    _topRow++;
                    LaidOutRows();
                }
            }
            Invalidate();
        }

        protected virtual void PaintFocusRectangle(VisualGridElement gridElement, Graphics graphics, Rectangle displayRectangle,
            Color backColor, Color foreColor, bool printing)
        {
            ControlPaint.DrawFocusRectangle(graphics, displayRectangle, foreColor, backColor);
        }

        internal void ColumnAdded()
        {
            foreach (var row in AllRows())
                (row as CellRow)?.EnsureCells(_columns);
            Invalidate();
        }

        internal void RowAdded(Row row)
        {
            (row as CellRow)?.EnsureCells(_columns);
            Invalidate();
        }

        internal void RowRemoved(Row row)
        {
            if (_editingCell != null && _editingCell.ParentRow == row) EndEdit(false);
            _selectedRows.Remove(row);
            if (_currentRow == row)
            {
                _currentRow = null;
                _currentCell = null;
            }
            Invalidate();
        }

        internal Color BackColorOf(VisualGridElement element)
        {
            var row = element as Row ?? (element as Cell)?.ParentRow;
            if (row != null && row.IsSelected) return Focused || ContainsFocus ? SystemColors.Highlight : InactiveSelectionBackColor;
            if (element.HasBackColor) return element.BackColor;
            if (row != null && row.HasBackColor) return row.BackColor;
            if (row is DataRow && _dataRowTemplateStyles.Count > 0)
            {
                int index = ScrollingRows().IndexOf(row);
                var style = _dataRowTemplateStyles[Math.Max(0, index) % _dataRowTemplateStyles.Count];
                if (!style.BackColor.IsEmpty) return style.BackColor;
            }
            return BackColor;
        }

        internal Color ForeColorOf(VisualGridElement element)
        {
            var row = element as Row ?? (element as Cell)?.ParentRow;
            if (row != null && row.IsSelected && (Focused || ContainsFocus)) return SystemColors.HighlightText;
            return element.ForeColor;
        }

        /// <summary>What a click on a row (or one of its cells) does: the row becomes current and selected, the cell
        /// current and, where it has an editor and may be edited, edited.</summary>
        internal void ClickRow(Row row, Cell cell)
        {
            if (row == null || !row.CanBeCurrent) return;
            Focus();
            // A click does not extend the selection with Shift. A Shift-click clears the selection
            // and selects the clicked row, unlike the MultiExtended mode of Windows Forms, where
            // Shift selects the range from the last selected item. No branch handles
            // SelectionMode.None, so a click still selects a row in that mode.
            if ((ModifierKeys & Keys.Control) != 0 && SelectionMode != SelectionMode.One)
            {
                row.IsSelected = !row.IsSelected;
            }
            else
            {
                _selectedRows.Clear();
                _selectedRows.Add(row);
            }
            if (cell != null && cell.CanBeCurrent)
            {
                bool wasCurrent = cell == _currentCell;
                CurrentCell = cell;
                if (wasCurrent || cell.CellEditorDisplayConditions != CellEditorDisplayConditions.None) BeginEdit(cell);
            }
            else
            {
                CurrentRow = row;
            }
        }

        private void BeginEdit(Cell cell)
        {
            if (_editingCell == cell || cell.ReadOnly || cell.CellEditorManager == null) return;
            EndEdit(true);
            LaidOutRows();
            if (cell.Bounds.IsEmpty) return;
            var control = cell.CellEditorManager.Activate(cell, cell.Bounds);
            if (control == null) return;
            if (!Controls.Contains(control)) Controls.Add(control);
            control.Visible = true;
            _editingCell = cell;
            cell.CellEditorControl = control;
            control.Focus();
        }

        /// <summary>Ends the edit under way: the editor's value goes to the cell when commit is set and the editor
        /// takes it as valid.</summary>
        private void EndEdit(bool commit)
        {
            var cell = _editingCell;
            if (cell == null) return;
            _editingCell = null;
            var control = cell.CellEditorControl;
            cell.CellEditorControl = null;
            var manager = cell.CellEditorManager;
            if (manager != null && control != null && commit)
            {
                object value;
                if (manager.Validate(control, cell, out value)) cell.Value = value;
            }
            if (control != null)
            {
                control.Visible = false;
                Controls.Remove(control);
            }
            Invalidate();
        }

        private IEnumerable<Row> AllRows()
        {
            foreach (Row row in _fixedHeaderRows) yield return row;
            foreach (Row row in _headerRows) yield return row;
            foreach (Row row in _dataRows) yield return row;
        }

        private List<Row> ScrollingRows()
        {
            var rows = new List<Row>();
            foreach (Row row in _headerRows) if (row.Visible) rows.Add(row);
            foreach (DataRow row in GetSortedDataRows(true)) if (row.Visible) rows.Add(row);
            return rows;
        }

        /// <summary>The visible columns by VisibleIndex (OrderBy is stable: ties keep the columns' order).</summary>
        private List<Column> VisibleColumns()
        {
            return _columns.Items.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        }

        /// <summary>Lays the rows out from the top (fixed header rows, then the scrolling rows from the first one shown) and
        /// returns the rows that got a place.</summary>
        private List<Row> LaidOutRows()
        {
            var shown = new List<Row>();
            var columns = VisibleColumns();
            foreach (var row in AllRows())
            {
                row.Bounds = Rectangle.Empty;
                var cellRow = row as CellRow;
                if (cellRow != null) foreach (Cell cell in cellRow.Cells) cell.Bounds = Rectangle.Empty;
            }
            int y = 0;
            var rows = new List<Row>();
            foreach (Row row in _fixedHeaderRows) if (row.Visible) rows.Add(row);
            int fixedCount = rows.Count;
            var scrolling = ScrollingRows();
            _topRow = Math.Max(0, Math.Min(_topRow, Math.Max(0, scrolling.Count - 1)));
            rows.AddRange(scrolling.GetRange(_topRow, scrolling.Count - _topRow));
            int width = 0;
            foreach (var column in columns) width += column.Width;
            width = Math.Max(width, ClientSize.Width);
            foreach (var row in rows)
            {
                if (y >= ClientSize.Height && shown.Count > fixedCount) break;
                row.Bounds = new Rectangle(0, y, width, row.Height);
                var cellRow = row as CellRow;
                if (cellRow != null)
                {
                    int x = 0;
                    foreach (var column in columns)
                    {
                        if (column.Index < cellRow.Cells.Count) cellRow.Cells[column.Index].Bounds = new Rectangle(x, y, column.Width, row.Height);
                        x += column.Width;
                    }
                }
                shown.Add(row);
                y += row.Height;
            }
            return shown;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            foreach (var row in LaidOutRows())
            {
                var rowArgs = new GridPaintEventArgs(e.Graphics, row.Bounds);
                row.PaintBackground(rowArgs);
                row.PaintForeground(rowArgs);
                var cellRow = row as CellRow;
                if (cellRow == null) continue;
                foreach (Cell cell in cellRow.Cells)
                {
                    if (cell.Bounds.IsEmpty || cell.IsBeingEdited) continue;
                    var cellArgs = new GridPaintEventArgs(e.Graphics, cell.Bounds);
                    cell.PaintBackground(cellArgs);
                    cell.PaintForeground(cellArgs);
                    e.Graphics.DrawRectangle(SystemPens.ControlLight, cell.Bounds.X, cell.Bounds.Y, cell.Bounds.Width - 1, cell.Bounds.Height - 1);
                }
            }
            if (_currentCell != null && !_currentCell.Bounds.IsEmpty && !_currentCell.IsBeingEdited && Focused)
                PaintFocusRectangle(_currentCell, e.Graphics, _currentCell.Bounds, BackColorOf(_currentCell), ForeColorOf(_currentCell), false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var element = GetVisualGridElementAtPoint(e.Location);
            if (element == null) EndEdit(true);
            element?.OnMouseDown(ToElement(element, e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var element = GetVisualGridElementAtPoint(e.Location);
            element?.OnMouseUp(ToElement(element, e));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var element = GetVisualGridElementAtPoint(e.Location);
            if (element != _hovered)
            {
                _hovered?.OnMouseLeave(EventArgs.Empty);
                _hovered = element;
                _hovered?.OnMouseEnter(EventArgs.Empty);
            }
            element?.OnMouseMove(ToElement(element, e));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hovered?.OnMouseLeave(e);
            _hovered = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Scroll(e.Delta > 0 ? ScrollDirection.Up : ScrollDirection.Down);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            var element = GetVisualGridElementAtPoint(PointToClient(new Point(e.X, e.Y)));
            if (element != null && element.AllowDrop) element.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            var element = GetVisualGridElementAtPoint(PointToClient(new Point(e.X, e.Y)));
            if (element != null && element.AllowDrop) element.OnDragDrop(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>Arrows move the current row and cell, Escape drops the edit under way, Enter ends it, an editor's
        /// activation key starts one.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                    var rows = ScrollingRows().FindAll(r => r.CanBeCurrent);
                    int at = rows.IndexOf(_currentRow) + (e.KeyCode == Keys.Down ? 1 : -1);
                    if (at >= 0 && at < rows.Count)
                    {
                        var row = rows[at];
                        CurrentRow = row;
                        // Shift or Control with Up or Down adds the new row without checking
                        // SelectionMode, so even SelectionMode.One can end up with several
                        // selected rows. Windows Forms' One mode allows only a single selected
                        // item.
                        if ((e.Modifiers & (Keys.Shift | Keys.Control)) == 0) _selectedRows.Clear();
                        _selectedRows.Add(row);
                        row.BringIntoView();
                    }
                    e.Handled = true;
                    break;
                case Keys.Left:
                    MoveCurrentCell(HorizontalDirection.Left);
                    e.Handled = true;
                    break;
                case Keys.Right:
                    MoveCurrentCell(HorizontalDirection.Right);
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    EndEdit(false);
                    break;
                case Keys.Enter:
                    EndEdit(true);
                    break;
                default:
                    if (_currentCell != null && _currentCell.CellEditorManager != null
                        && _currentCell.CellEditorManager.IsActivationKey(_currentCell, e.KeyData))
                        BeginEdit(_currentCell);
                    break;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate();
        }

        private static MouseEventArgs ToElement(VisualGridElement element, MouseEventArgs e)
        {
            return new MouseEventArgs(e.Button, e.Clicks, e.X - element.Bounds.X, e.Y - element.Bounds.Y, e.Delta);
        }
    }
}
