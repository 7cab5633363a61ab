// Stand-in for Xceed.Grid's lists (written for this project): a row's cells, the grid's columns, row lists, the
// selection, the groups and the read-only lists of sorted rows. The lists tell their grid when they change.
using System.Collections;
using System.Collections.Generic;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
    /// <summary>A row's cells, one a column in the grid's column order.</summary>
    public class CellList : IEnumerable
    {
        private readonly List<Cell> _cells = new List<Cell>();

        public int Count => _cells.Count;

        public Cell this[int index] => _cells[index];

        internal void Add(Cell cell)
        {
            _cells.Add(cell);
        }

        public IEnumerator GetEnumerator()
        {
            return _cells.GetEnumerator();
        }
    }
}

namespace Xceed.Grid.Collections
{
    /// <summary>The grid's columns.</summary>
    public class ColumnList : IEnumerable
    {
        private readonly List<Column> _columns = new List<Column>();
        private readonly GridControl _grid;

        internal ColumnList(GridControl grid)
        {
            _grid = grid;
        }

        public int Count => _columns.Count;

        public Column this[int index] => index >= 0 && index < _columns.Count ? _columns[index] : null;

        /// <summary>The column of that field name (null when none).</summary>
        public Column this[string fieldName] => _columns.Find(c => c.FieldName == fieldName);

        public void Add(Column column)
        {
            column.Grid = _grid;
            _columns.Add(column);
            _grid?.ColumnAdded();
        }

        public int IndexOf(Column column)
        {
            return _columns.IndexOf(column);
        }

        internal List<Column> Items => _columns;

        public IEnumerator GetEnumerator()
        {
            return _columns.GetEnumerator();
        }
    }

    /// <summary>A list of the grid's rows (its fixed header rows, its header rows, a group's header and footer rows).</summary>
    public class RowList : IEnumerable
    {
        protected readonly List<Row> Rows = new List<Row>();
        protected readonly GridControl _grid;

        internal RowList(GridControl grid)
        {
            _grid = grid;
        }

        public int Count => Rows.Count;

        public Row this[int index] => Rows[index];

        public void Add(Row row)
        {
            row.Grid = _grid;
            row.ParentList = this;
            Rows.Add(row);
            if (_grid != null) _grid.RowAdded(row);
        }

        internal void Remove(Row row)
        {
            if (!Rows.Remove(row)) return;
            row.ParentList = null;
            if (_grid != null) _grid.RowRemoved(row);
            row.Grid = null;
        }

        public IEnumerator GetEnumerator()
        {
            return Rows.GetEnumerator();
        }
    }

    /// <summary>The grid's data rows; AddNew makes one from the grid's data row template.</summary>
    public class DataRowList : RowList
    {
        internal DataRowList(GridControl grid) : base(grid)
        {
        }

        public new DataRow this[int index] => (DataRow)Rows[index];

        public DataRow AddNew()
        {
            var row = (DataRow)_grid.DataRowTemplate.CreateInstance();
            Add(row);
            return row;
        }
    }

    /// <summary>The selected rows.</summary>
    public class SelectedRowList : IEnumerable
    {
        private readonly List<Row> _rows = new List<Row>();
        private readonly GridControl _grid;

        internal SelectedRowList(GridControl grid)
        {
            _grid = grid;
        }

        public int Count => _rows.Count;

        public Row this[int index] => _rows[index];

        public void Add(Row row)
        {
            if (row == null || _rows.Contains(row) || !row.CanBeSelected) return;
            if (_grid.SelectionMode == System.Windows.Forms.SelectionMode.One) _rows.Clear();
            _rows.Add(row);
            _grid.Invalidate();
        }

        public void Remove(Row row)
        {
            if (_rows.Remove(row)) _grid.Invalidate();
        }

        public void Clear()
        {
            _rows.Clear();
            _grid.Invalidate();
        }

        public bool Contains(Row row)
        {
            return _rows.Contains(row);
        }

        public IEnumerator GetEnumerator()
        {
            return _rows.ToArray().GetEnumerator();
        }
    }

    /// <summary>Data rows in the order the grid shows them.</summary>
    public class ReadOnlyDataRowList : IEnumerable
    {
        private readonly List<DataRow> _rows;

        internal ReadOnlyDataRowList(List<DataRow> rows)
        {
            _rows = rows;
        }

        public int Count => _rows.Count;

        public DataRow this[int index] => _rows[index];

        public IEnumerator GetEnumerator()
        {
            return _rows.GetEnumerator();
        }
    }

    /// <summary>The grid's groups (the stand-in files rows in none).</summary>
    public class GroupList : IEnumerable
    {
        private readonly List<Group> _groups = new List<Group>();

        public int Count => _groups.Count;

        public IEnumerator GetEnumerator()
        {
            return _groups.GetEnumerator();
        }
    }

    /// <summary>The columns the rows are sorted on, in order.</summary>
    public class SortedColumnList : IEnumerable
    {
        private readonly List<Column> _columns = new List<Column>();
        private readonly GridControl _grid;

        internal SortedColumnList(GridControl grid)
        {
            _grid = grid;
        }

        public int Count => _columns.Count;

        public void Add(Column column)
        {
            if (!_columns.Contains(column)) _columns.Add(column);
            _grid.Invalidate();
        }

        public void Clear()
        {
            _columns.Clear();
            _grid.Invalidate();
        }

        internal List<Column> Items => _columns;

        public IEnumerator GetEnumerator()
        {
            return _columns.GetEnumerator();
        }
    }

    /// <summary>The styles the data rows take in turn.</summary>
    public class VisualGridElementStyleList
    {
        private readonly List<VisualGridElementStyle> _styles = new List<VisualGridElementStyle>();
        private readonly GridControl _grid;

        internal VisualGridElementStyleList(GridControl grid)
        {
            _grid = grid;
        }

        public int Count => _styles.Count;

        public VisualGridElementStyle this[int index] => _styles[index];

        public void Add(VisualGridElementStyle style)
        {
            _styles.Add(style);
            _grid.Invalidate();
        }
    }
}
