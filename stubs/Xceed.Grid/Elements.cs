// Stand-in for Xceed.Grid's grid elements (written for this project): rows, cells and the element base they share.
// An element belongs to a GridControl once added to one of its row lists; the grid lays it out, paints it and sends it
// the mouse and drag events over it (the On... methods, which derived rows and cells override).
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    /// <summary>A row or cell: its area on the grid, its colours and font, and mouse and drag events.</summary>
    public abstract class VisualGridElement
    {
        private Color _backColor = Color.Empty;
        private Color _foreColor = Color.Empty;

        /// <summary>Where the grid last laid the element out, in grid coordinates.</summary>
        internal Rectangle Bounds;

        public event MouseEventHandler MouseDown;

        public object Tag { get; set; }

        public abstract GridControl GridControl { get; }

        public Color BackColor
        {
            get { return _backColor.IsEmpty && GridControl != null ? GridControl.BackColor : _backColor; }
            set { _backColor = value; Invalidate(); }
        }

        internal bool HasBackColor => !_backColor.IsEmpty;

        public Color ForeColor
        {
            get { return _foreColor.IsEmpty && GridControl != null ? GridControl.ForeColor : _foreColor; }
            set { _foreColor = value; Invalidate(); }
        }

        /// <summary>The grid's font.</summary>
        public Font Font => GridControl != null ? GridControl.Font : Control.DefaultFont;

        public bool AllowDrop { get; set; }

        /// <summary>The element's area in its own coordinates.</summary>
        public Rectangle ClientRectangle => new Rectangle(Point.Empty, Bounds.Size);

        public void Invalidate()
        {
            if (GridControl != null) GridControl.Invalidate(Bounds.IsEmpty ? GridControl.ClientRectangle : Bounds);
        }

        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        protected internal virtual void OnMouseUp(MouseEventArgs e) { }

        protected internal virtual void OnMouseMove(MouseEventArgs e) { }

        protected internal virtual void OnMouseEnter(EventArgs e) { }

        protected internal virtual void OnMouseLeave(EventArgs e) { }

        protected internal virtual void OnDragOver(DragEventArgs e) { }

        protected internal virtual void OnDragDrop(DragEventArgs e) { }

        /// <summary>Fills the element with its back colour (the selection colour for a selected row's parts).</summary>
        protected internal virtual void PaintBackground(GridPaintEventArgs e)
        {
            using (var brush = new SolidBrush(GridControl.BackColorOf(this)))
                e.Graphics.FillRectangle(brush, e.DisplayRectangle);
        }

        protected internal virtual void PaintForeground(GridPaintEventArgs e) { }
    }

    /// <summary>The row selector a row may be made with (the grid shows no selector pane of its own).</summary>
    public class RowSelector
    {
    }

    /// <summary>A row of the grid.</summary>
    public abstract class Row : VisualGridElement
    {
        private int _height;
        private bool _visible = true;

        internal GridControl Grid;
        internal RowList ParentList;

        protected Row()
        {
            CanBeCurrent = true;
            CanBeSelected = true;
        }

        protected Row(Row template) : this()
        {
            _height = template._height;
            _visible = template._visible;
            CanBeCurrent = template.CanBeCurrent;
            CanBeSelected = template.CanBeSelected;
            ReadOnly = template.ReadOnly;
            AllowDrop = template.AllowDrop;
            Tag = template.Tag;
            if (template.HasBackColor) BackColor = template.BackColor;
        }

        protected Row(RowSelector rowSelector) : this()
        {
        }

        public override GridControl GridControl => Grid;

        public int Height
        {
            get { return _height > 0 ? _height : Font.Height + 6; }
            set { _height = value; GridControl?.Invalidate(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; GridControl?.Invalidate(); }
        }

        public bool CanBeCurrent { get; set; }

        public bool CanBeSelected { get; set; }

        public bool ReadOnly { get; set; }

        public bool IsSelected
        {
            get { return GridControl != null && GridControl.SelectedRows.Contains(this); }
            set
            {
                if (GridControl == null || value == IsSelected) return;
                if (value) GridControl.SelectedRows.Add(this);
                else GridControl.SelectedRows.Remove(this);
            }
        }

        /// <summary>Takes the row out of the list that holds it.</summary>
        public void Remove()
        {
            ParentList?.Remove(this);
        }

        public void BringIntoView()
        {
            GridControl?.BringIntoView(this);
        }

        /// <summary>A new row like this one (the grid's row templates make their rows through it).</summary>
        protected internal abstract Row CreateInstance();

        /// <summary>A click makes the row current and selects it (with Ctrl, adds it to or takes it out of the selection).</summary>
        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (GridControl != null && e.Button == MouseButtons.Left) GridControl.ClickRow(this, null);
        }
    }

    /// <summary>A row made of one cell a column.</summary>
    public abstract class CellRow : Row
    {
        private readonly CellList _cells = new CellList();

        protected CellRow() { }

        protected CellRow(CellRow template) : base(template) { }

        protected CellRow(RowSelector rowSelector) : base(rowSelector) { }

        public CellList Cells => _cells;

        protected internal abstract Cell CreateCell(Column parentColumn);

        /// <summary>Makes the row's cells for the grid's columns (cells already made stay).</summary>
        internal void EnsureCells(ColumnList columns)
        {
            for (int i = _cells.Count; i < columns.Count; i++)
            {
                Cell cell = CreateCell(columns[i]);
                cell.ParentColumn = columns[i];
                cell.ParentRow = this;
                _cells.Add(cell);
            }
        }

        public void BeginEdit() { }

        public void EndEdit()
        {
            GridControl?.Invalidate();
        }
    }

    /// <summary>A row of data cells.</summary>
    public class DataRow : CellRow
    {
        public DataRow() { }

        public DataRow(DataRow template) : base(template) { }

        public DataRow(RowSelector rowSelector) : base(rowSelector) { }

        protected internal override Row CreateInstance()
        {
            return new DataRow(this);
        }

        protected internal override Cell CreateCell(Column parentColumn)
        {
            return new DataCell(parentColumn);
        }
    }

    /// <summary>A row of value cells, not bound to data.</summary>
    public class ValueRow : CellRow
    {
        public ValueRow() { }

        public ValueRow(ValueRow template) : base(template) { }

        public ValueRow(RowSelector rowSelector) : base(rowSelector) { }

        protected internal override Row CreateInstance()
        {
            return new ValueRow(this);
        }

        protected internal override Cell CreateCell(Column parentColumn)
        {
            return new ValueCell(parentColumn);
        }
    }

    /// <summary>The header row that shows each column's title.</summary>
    public class ColumnManagerRow : CellRow
    {
        public ColumnManagerRow()
        {
            CanBeCurrent = false;
            CanBeSelected = false;
        }

        public ColumnManagerRow(ColumnManagerRow template) : base(template) { }

        public ShowFixedColumnSplitter ShowFixedColumnSplitter { get; set; }

        protected internal override Row CreateInstance()
        {
            return new ColumnManagerRow(this);
        }

        protected internal override Cell CreateCell(Column parentColumn)
        {
            return new ColumnManagerCell(parentColumn);
        }
    }

    /// <summary>A row that shows one text across the grid.</summary>
    public class TextRow : Row
    {
        public TextRow() { }

        public TextRow(TextRow template) : base(template)
        {
            Text = template.Text;
        }

        public TextRow(RowSelector rowSelector) : base(rowSelector) { }

        public string Text { get; set; } = string.Empty;

        protected internal override Row CreateInstance()
        {
            return new TextRow(this);
        }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, e.DisplayRectangle, GridControl.ForeColorOf(this),
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>A group's footer row, showing its text.</summary>
    public class SummaryRow : TextRow
    {
    }

    /// <summary>A group's header row.</summary>
    public class GroupManagerRow : Row
    {
        public GroupManagerRow() { }

        public GroupManagerRow(GroupManagerRow template) : base(template) { }

        public GroupManagerRow(RowSelector rowSelector) : base(rowSelector) { }

        protected internal override Row CreateInstance()
        {
            return new GroupManagerRow(this);
        }
    }

    /// <summary>A cell: the value of one column in one row.</summary>
    public abstract class Cell : VisualGridElement
    {
        private object _value;
        private CellEditorManager _editor;
        private bool _editorSet;
        private HorizontalAlignment? _alignment;

        protected Cell() { }

        protected Cell(Cell template)
        {
            _value = template._value;
            _editor = template._editor;
            _editorSet = template._editorSet;
            _alignment = template._alignment;
            CellEditorDisplayConditions = template.CellEditorDisplayConditions;
            AllowDrop = template.AllowDrop;
            Tag = template.Tag;
            ParentColumn = template.ParentColumn;
        }

        protected Cell(Column parentColumn)
        {
            ParentColumn = parentColumn;
        }

        public CellRow ParentRow { get; internal set; }

        public Column ParentColumn { get; internal set; }

        public override GridControl GridControl => ParentRow?.GridControl;

        public object Value
        {
            get { return _value; }
            set { _value = value; Invalidate(); }
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get { return _alignment ?? (ParentColumn != null ? ParentColumn.HorizontalAlignment : HorizontalAlignment.Left); }
            set { _alignment = value; Invalidate(); }
        }

        /// <summary>The cell's own editor, else its column's.</summary>
        public CellEditorManager CellEditorManager
        {
            get { return _editorSet ? _editor : ParentColumn?.CellEditorManager; }
            set { _editor = value; _editorSet = true; }
        }

        /// <summary>When the editor shows without editing; the grid shows it only while the cell is edited.</summary>
        public CellEditorDisplayConditions CellEditorDisplayConditions { get; set; }

        public bool CanBeCurrent => ParentRow != null && ParentRow.CanBeCurrent && (ParentColumn == null || ParentColumn.Visible);

        public bool IsCurrent => GridControl != null && GridControl.CurrentCell == this;

        public bool ReadOnly => (ParentRow != null && ParentRow.ReadOnly) || (ParentColumn != null && ParentColumn.ReadOnly)
                                || (GridControl != null && GridControl.ReadOnly);

        public bool IsBeingEdited => CellEditorControl != null;

        /// <summary>The editor's control while the cell is edited.</summary>
        public Control CellEditorControl { get; internal set; }

        public void BringIntoView()
        {
            ParentRow?.BringIntoView();
        }

        /// <summary>The text the cell shows: its value's.</summary>
        public string GetDisplayText()
        {
            return Value == null ? string.Empty : Value.ToString();
        }

        protected internal abstract Cell CreateInstance();

        /// <summary>A click makes the cell current (its row current and selected) and starts editing it where it can be edited.</summary>
        protected internal override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (GridControl != null && e.Button == MouseButtons.Left) GridControl.ClickRow(ParentRow, this);
        }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            var image = Value as Image;
            if (image != null)
            {
                var size = new Size(Math.Min(image.Width, e.DisplayRectangle.Width), Math.Min(image.Height, e.DisplayRectangle.Height));
                int x = HorizontalAlignment == HorizontalAlignment.Center ? e.DisplayRectangle.X + (e.DisplayRectangle.Width - size.Width) / 2
                      : HorizontalAlignment == HorizontalAlignment.Right ? e.DisplayRectangle.Right - size.Width : e.DisplayRectangle.X;
                e.Graphics.DrawImage(image, new Rectangle(new Point(x, e.DisplayRectangle.Y + (e.DisplayRectangle.Height - size.Height) / 2), size));
                return;
            }
            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine
                        | (HorizontalAlignment == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter
                           : HorizontalAlignment == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, GetDisplayText(), Font, e.DisplayRectangle, GridControl.ForeColorOf(this), flags);
        }
    }

    /// <summary>A cell of a data row.</summary>
    public class DataCell : Cell
    {
        public DataCell() { }

        public DataCell(DataCell template) : base(template) { }

        public DataCell(Column parentColumn) : base(parentColumn) { }

        protected internal override Cell CreateInstance()
        {
            return new DataCell(this);
        }
    }

    /// <summary>A cell of a value row.</summary>
    public class ValueCell : Cell
    {
        public ValueCell() { }

        public ValueCell(ValueCell template) : base(template) { }

        public ValueCell(Column parentColumn) : base(parentColumn) { }

        protected internal override Cell CreateInstance()
        {
            return new ValueCell(this);
        }
    }

    /// <summary>A column header: shows its column's title.</summary>
    public class ColumnManagerCell : Cell
    {
        public ColumnManagerCell(ColumnManagerCell template) : base(template) { }

        public ColumnManagerCell(Column parentColumn) : base(parentColumn) { }

        protected internal override Cell CreateInstance()
        {
            return new ColumnManagerCell(this);
        }

        protected internal override void OnMouseDown(MouseEventArgs e) { }

        protected internal override void PaintBackground(GridPaintEventArgs e)
        {
            e.Graphics.FillRectangle(SystemBrushes.Control, e.DisplayRectangle);
            ControlPaint.DrawBorder3D(e.Graphics, e.DisplayRectangle, Border3DStyle.RaisedInner);
        }

        protected internal override void PaintForeground(GridPaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, ParentColumn?.Title ?? string.Empty, Font, e.DisplayRectangle, SystemColors.ControlText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
    }

    /// <summary>A group of rows, with its header and footer rows.</summary>
    public class Group
    {
        private readonly RowList _headerRows = new RowList(null);
        private readonly RowList _footerRows = new RowList(null);

        public string Title { get; set; } = string.Empty;

        public RowList HeaderRows => _headerRows;

        public RowList FooterRows => _footerRows;

        /// <summary>The group's data rows in the grid's order (the grid files no rows in groups of its own).</summary>
        public Xceed.Grid.Collections.ReadOnlyDataRowList GetSortedDataRows(bool recursive)
        {
            return new Xceed.Grid.Collections.ReadOnlyDataRowList(new System.Collections.Generic.List<DataRow>());
        }
    }
}
