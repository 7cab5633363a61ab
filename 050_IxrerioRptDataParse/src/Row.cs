/*
 * Keeps a row of report columns laid out left to right, where each column's Left follows from the
 * previous column's Left plus Width. Adding a column, removing one by name or forcing the row to a
 * target width changes widths and then reruns the layout pass, so the positions stay contiguous.
 * Removal hides a column and can hand its width to the remaining resizable columns. TotalWidth
 * reads the right edge of the last column after a fresh layout.
 */
#region Using Directives

using System.Collections.Generic;

#endregion Using Directives

namespace Ixrerio.Rpt.DataParse
{
    internal class Row
    {
        #region Private Members

        /// <summary>
        /// List order is the layout order, and the first column's Left is never changed by the
        /// layout pass.
        /// </summary>
        private List<Column> _columns = new List<Column>();

        #endregion Private Members

        #region Constructors

        public Row()
        {
        }

        #endregion Constructors

        #region Internal Members

        internal List<Column> Columns
        {
            get { return _columns; }
        }

        internal void AddColumn(Column column)
        {
            _columns.Add(column);
            SortObjects();
        }

        /// <summary>
        /// Returns the width share added to each resizable column, or 0 when no column matches or
        /// resizing is off.
        /// </summary>
        internal float RemoveColumn(string columnName, bool resizeSizeable)
        {
            Column removed = null;
            float added = 0f;

            foreach (Column column in _columns)
            {
                if (column.Name == columnName)
                {
                    removed = column;
                    column.PrintColumn = false;
                    break;
                }
            }

            if (removed != null)
            {
                // Cleared before NumSizeable runs, so the hidden column is not counted and gets no
                // share of its own width.
                removed.Sizable = false;
                if (resizeSizeable)
                {
                    // Each other resizable column gets the hidden column's width divided by the
                    // count of those columns, rounded to 4 places, e.g. 30 / 4 = 7.5. With none,
                    // the share is 0.
                    int num = NumSizeable();
                    float share = num > 0 ? (float)Core.Sys.SysMath.Round((double)(removed.Width / num), 4) : 0f;
                    added = share;
                    foreach (Column column in _columns)
                    {
                        if (column.Sizable)
                        {
                            column.Width += share;
                        }
                    }
                }
                // Zeroed after the share is taken from it, so the layout pass then moves the
                // following columns left.
                removed.Width = 0f;
            }

            SortObjects();
            return added;
        }

        [Core.Sys.NotNull]
        internal Column GetColumn(string columnName)
        {
            // Placeholder returned when no name matches; it is not in the list, so changes to it
            // don't reach the row.
            Column result = new Column(false, "", 0f, 0f);
            foreach (Column column in _columns)
            {
                if (column.Name == columnName)
                {
                    result = column;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the same delta to each resizable column, e.g. total 100, size 90 and two resizable
        /// columns give a delta of -5 each.
        /// </summary>
        internal void ForceToSize(float size)
        {
            float delta;
            if (TotalWidth() > size)
            {
                delta = (TotalWidth() - size) / NumSizeable() * -1f;
            }
            else
            {
                delta = (size - TotalWidth()) / NumSizeable();
            }

            for (int i = 0; i < _columns.Count; i++)
            {
                if (_columns[i].Sizable)
                {
                    _columns[i].Width += delta;
                }
            }
            SortObjects();
        }

        #endregion Internal Members

        #region Private Methods

        private int NumSizeable()
        {
            int count = 0;
            for (int i = 0; i < _columns.Count; i++)
            {
                if (_columns[i].Sizable)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Walks neighbouring pairs in order, so a change to one Left carries on to every later
        /// column.
        /// </summary>
        private void SortObjects()
        {
            for (int i = 0; i < _columns.Count; i++)
            {
                if (i + 1 < _columns.Count)
                {
                    Column current = _columns[i];
                    Column next = _columns[i + 1];
                    if (Core.Sys.SysMath.CompareDoubles((double)(current.Left + current.Width), (double)next.Left) != 0)
                    {
                        next.Left = current.Left + current.Width;
                    }
                }
            }
        }

        private float TotalWidth()
        {
            // Runs the layout pass first, so the last column's Left reflects the current widths;
            // an empty row gives 0.
            SortObjects();
            float total = 0f;
            if (_columns.Count > 0)
            {
                total = _columns[_columns.Count - 1].Left + _columns[_columns.Count - 1].Width;
            }
            return total;
        }

        #endregion Private Methods
    }
}
