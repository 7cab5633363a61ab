// Stand-in for Xceed.Grid's Column and the small types the grid's callers set (written for this project): the enums,
// the paint arguments, the row styles, the splitter and the selector pane.
using System;
using System.Drawing;
using Xceed.Grid.Editors;

namespace Xceed.Grid
{
    public enum SortDirection { None, Ascending, Descending }

    public enum ShowFixedColumnSplitter { Always, Never }

    public enum HorizontalAlignment { Left, Center, Right }

    [Flags]
    public enum CellEditorDisplayConditions { None = 0, FocusedCell = 1 }

    public enum HorizontalDirection { Left, Right, First, Last }

    public enum ScrollDirection { Up, Down }

    public enum CreateControlMode { SingleInstance, ClonedInstance }

    public enum GridScrollBars { None }

    /// <summary>Windows message numbers (the key-down messages the grids' ProcessCmdKey compares with).</summary>
    public enum Msg { WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104 }

    /// <summary>A column: its field, type, title, place, width and sort.</summary>
    public class Column
    {
        private string _title;
        private bool _visible = true;
        private int _width = 75;
        private SortDirection _sortDirection;

        internal GridControl Grid;

        public Column() { }

        public Column(string fieldName, Type dataType)
        {
            Initialize(fieldName, dataType);
        }

        public void Initialize(string fieldName, Type dataType)
        {
            FieldName = fieldName;
            DataType = dataType;
        }

        public string FieldName { get; private set; }

        public Type DataType { get; private set; }

        public string Title
        {
            get { return _title ?? FieldName; }
            set { _title = value; Grid?.Invalidate(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Grid?.Invalidate(); }
        }

        /// <summary>The column's place among the visible columns (ties keep the columns' order).</summary>
        public int VisibleIndex { get; set; }

        public int Width
        {
            get { return _width; }
            set { _width = value; Grid?.Invalidate(); }
        }

        public bool ReadOnly { get; set; }

        public bool CanBeSorted { get; set; } = true;

        /// <summary>The grid shows its rows sorted on the columns with a direction, in column order.</summary>
        public SortDirection SortDirection
        {
            get { return _sortDirection; }
            set { _sortDirection = value; Grid?.Invalidate(); }
        }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public CellEditorManager CellEditorManager { get; set; }

        public Xceed.Grid.Viewers.CellViewerManager CellViewerManager { get; set; }

        /// <summary>The column's position in its grid's Columns (-1 when in no grid).</summary>
        public int Index => Grid == null ? -1 : Grid.Columns.IndexOf(this);
    }

    /// <summary>What the grid hands an element to paint itself.</summary>
    public class GridPaintEventArgs : EventArgs
    {
        public GridPaintEventArgs(Graphics graphics, Rectangle displayRectangle)
        {
            Graphics = graphics;
            DisplayRectangle = displayRectangle;
        }

        public Graphics Graphics { get; }

        public Rectangle DisplayRectangle { get; }
    }

    /// <summary>A look the data rows take in turn (first row the first style, and so on).</summary>
    public class VisualGridElementStyle
    {
        public Color BackColor { get; set; } = Color.Empty;
    }

    /// <summary>The splitter between fixed and scrolling columns (the stand-in has no fixed columns).</summary>
    public class FixedColumnSplitter
    {
        public bool AllowRepositioning { get; set; } = true;

        public int Width { get; set; } = 4;
    }

    /// <summary>The pane of row selectors at the left (the stand-in shows none).</summary>
    public class RowSelectorPane
    {
        public bool Visible { get; set; } = true;
    }
}
