using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Report.PaymentTracker
{
    /// <summary>
    /// Represents a row with variable width columns
    /// </summary>
    class Row
    {
        /// <summary>
        /// Add column
        /// </summary>
        /// <param name="c"></param>
        internal void AddColumn(Column c)
        {
            // Columns are appended in order, and SortObjects then moves the new column's Left to
            // where the previous column ends.
            _columns.Add(c);
            SortObjects();
        }

        /// <summary>
        /// Remove a column
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="resizeSizeable"></param>
        /// <returns>The size added to each sizeable column</returns>
        internal float RemoveColumn(string columnName, bool resizeSizeable)
        {
            Column col = null;
            float retVal = 0f;
            // Only the first column with a matching name is removed. Later duplicates are left as
            // they are.
            foreach (Column c in _columns)
            {
                if (c.Name == columnName)
                {
                    col = c;
                    c.PrintColumn = false;
                    break;
                }
            }

            if (col != null)
            {
                // Not sizeable, so the removed column takes no share of its own width and is not
                // resized later.
                col.Sizable = false;

                // resize all sizeable columns now
                if (resizeSizeable)
                {
                    // The freed width is shared equally and rounded to 4 places. For example,
                    // width 30 over 3 sizeable columns adds 10 to each.
                    int num = NumSizeable();
                    float amount = num > 0 ? (float)SysMath.Round(col.Width / num, 4) : 0f;
                    retVal = amount;
                    foreach (Column c in _columns)
                    {
                        if (c.Sizable)
                            c.Width += amount;
                    }
                }

                // resize column
                col.Width = 0;
            }

            SortObjects();

            // Returns 0 when no column matched or when resizeSizeable is false.
            return retVal;
        }

        /// <summary>
        /// find the column by name
        /// </summary>
        internal Column GetColumn(string columnName)
        {
            // Callers never get null: an unknown name returns a blank, zero-width placeholder that
            // is not in the row.
            Column retVal = new Column(false, "", 0f, 0f);
            foreach (Column c in _columns)
            {
                if (c.Name == columnName)
                {
                    retVal = c;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Get the number of sizable columns
        /// </summary>
        /// <returns></returns>
        private int NumSizeable()
        {
            int num = 0;
            for (int i = 0; i < _columns.Count; ++i)
            {
                if (_columns[i].Sizable)
                    num++;
            }
            return num;
        }

        /// <summary>
        /// Lines up each column to start where the previous one ends
        /// </summary>
        private void SortObjects()
        {
            // Only the Left of the second and later columns changes. The first column keeps its
            // own Left.
            for (int i = 0; i < _columns.Count; ++i)
            {
                if (i + 1 < _columns.Count)
                {
                    Column c = _columns[i];
                    Column next = _columns[i + 1];

                    if (SysMath.CompareDoubles(c.Left + c.Width, next.Left) != 0)
                        next.Left = c.Left + c.Width;
                }
            }
        }

        /// <summary>
        /// Force the columns to adjust to a certain width
        /// </summary>
        /// <param name="size"></param>
        internal void ForceToSize(float size)
        {
            float amount;
            if (TotalWidth() > size)
            {
                // The difference is shared equally among sizeable columns. For example, a total of
                // 560 forced to 500 with 3 sizeable columns takes 20 off each.
                amount = ((TotalWidth() - size) / NumSizeable()) * -1;
            }
            else
            {
                amount = (size - TotalWidth()) / NumSizeable();
            }

            for (int i = 0; i < _columns.Count; ++i)
            {
                if (_columns[i].Sizable)
                    _columns[i].Width += amount;
            }

            SortObjects();
        }

        /// <summary>
        /// Sums up the width of all the columns
        /// </summary>
        /// <returns></returns>
        private float TotalWidth()
        {
            // Aligns the columns first so that the last column's right edge equals the total
            // width.
            SortObjects();
            float retVal = 0f;
            if (_columns.Count > 0)
                retVal = _columns[_columns.Count - 1].Left + _columns[_columns.Count - 1].Width;
            return retVal;
        }

        /// <summary>
        /// Getter for the columns
        /// </summary>
        internal List<Column> Columns { get { return _columns; } }

        #region Private
        private List<Column> _columns = new List<Column>();
        #endregion
    }
}
