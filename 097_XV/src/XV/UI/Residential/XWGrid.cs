/*
 * Extends a Windows Forms data grid with rows and cells that accept drops, a wrap-around text
 * search, selection save and restore keyed on an ID column, export to a DataTable, and custom key
 * and drag handling. XWDataRow builds XWDataCell cells, and both rebuild their own type when the
 * grid copies them from a template, so copied rows and cells keep the shared ROW_HEIGHT and drop
 * permission. XWGrid keeps drag state in DragRow, DragGroup and ExtraRow; setting DragRow or
 * DragGroup to a row clears the other, and CancelDrag resets them all. ROW_HEIGHT is static, so
 * AdjustRowHeight, run by every grid constructor, changes the height given to rows created
 * afterward in all grids. Search scans header or data rows from the current row and can hand off
 * to the ExtendedFind event when it wraps.
 */
using System;
using System.Collections.Generic;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Collections;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;

using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Core.UI.Extended;
using Core.Data.Res;
using System.Data;
using DataRow = Xceed.Grid.DataRow;

namespace XV.UI.Residential
{
    /// <summary>
    /// Data row whose constructors set Height from the static ROW_HEIGHT current at construction
    /// time, so each row keeps the value it was built with.
    /// </summary>
    public class XWDataRow : DataRow
    {
        public XWDataRow(XWDataRow template)
            : base(template)
        {
            Height = XWGrid.ROW_HEIGHT;
        }

        public XWDataRow(RowSelector rowSelector)
            : base(rowSelector)
        {
            Height = XWGrid.ROW_HEIGHT;
        }

        /// <summary>
        /// The base row asks this factory for its cells; returning XWDataCell gives the row cells
        /// that have AllowDrop set.
        /// </summary>
        protected override Cell CreateCell(Column parentColumn)
        {
            return new XWDataCell(parentColumn);
        }

        /// <summary>
        /// Copy hook: the copy is built through the template constructor, so it stays an XWDataRow
        /// and applies ROW_HEIGHT again.
        /// </summary>
        protected override Row CreateInstance()
        {
            XWDataRow dataRow = new XWDataRow(this);
            return dataRow;
        }
    }

    /// <summary>
    /// Cell that enables AllowDrop in both constructors, including when the grid copies it through
    /// CreateInstance.
    /// </summary>
    public class XWDataCell : DataCell
    {
        protected XWDataCell(XWDataCell template)
            : base(template)
        {
            base.AllowDrop = true;
        }

        public XWDataCell(Column parentColumn)
            : base(parentColumn)
        {
            base.AllowDrop = true;
        }

        protected override Cell CreateInstance()
        {
            return new XWDataCell(this);
        }
    }

    /// <summary>
    /// Group header row that accepts drops; its virtual members return fixed answers (drag allowed,
    /// no drop object, no data or move accepted) that a subclass can override.
    /// </summary>
    public class XWGroupManagerRow : GroupManagerRow
    {
        public XWGroupManagerRow()
            : base()
        {
            AllowDrop = true;
        }

        public XWGroupManagerRow(RowSelector rowSelector)
            : base(rowSelector)
        {
            AllowDrop = true;
        }

        public virtual bool CanDrag
        {
            get
            {
                return true;
            }
        }

        public virtual DataObject GetDropObject()
        {
            return null;
        }

        public virtual bool IsDataAllowed(IDataObject data)
        {
            return false;
        }

        public virtual bool IsMoveAllowed(Row dataRow, IDataObject data)
        {
            return false;
        }
    }

    /// <summary>
    /// Grid control that implements IGridSearchParent for the GridSearch window it opens on Ctrl+F,
    /// and adds selection helpers keyed on the value of an ID column given by index.
    /// </summary>
    public class XWGrid : GridControl, IGridSearchParent
    {
        /// <summary>
        /// Icon title font size at or below which rows keep DEFAULT_ROW_HEIGHT; AdjustRowHeight
        /// adds one unit of height for each point, or part of a point, above it.
        /// </summary>
        internal const double DEFAULT_FONT_SIZE = 8.25;
        internal const int DEFAULT_ROW_HEIGHT = 19;
        /// <summary>
        /// Public and static, so it is shared by all grids; XWDataRow constructors read it and
        /// AdjustRowHeight overwrites it each time a grid is constructed.
        /// </summary>
        public static int ROW_HEIGHT = XWGrid.DEFAULT_ROW_HEIGHT;
        /// <summary>
        /// OnQueryContinueDrag and CancelDrag set this false, and OnDragDrop calls CancelDrag only
        /// while it is true.
        /// </summary>
        internal bool _inDrag = false;
        /// <summary>
        /// Reset to Point.Empty whenever a drag is cancelled.
        /// </summary>
        public Point _mouseLocation = Point.Empty;
        /// <summary>
        /// When a drag is cancelled this row is removed from the grid and the reference cleared;
        /// Dispose only clears the reference.
        /// </summary>
        private Row _extraRow = null;
        private Row _dragRow = null;
        private GroupManagerRow _dragGroup = null;
        /// <summary>
        /// When true, PaintFocusRectangle draws its own one-pixel outline in the back color instead
        /// of the library's focus rectangle.
        /// </summary>
        public bool _doPaintFocusRect = true;
        /// <summary>
        /// Created on the first ShowSearchForm call, reused after that, and disposed with the grid.
        /// </summary>
        private GridSearch _searchForm = null;
        /// <summary>
        /// When false, Ctrl+F does not open the search window.
        /// </summary>
        private bool _canSearch = true;
        /// <summary>
        /// When true, Search scans HeaderRows instead of DataRows.
        /// </summary>
        private bool _searchHeaders = false;
        private IXm8State _xm8State = null;
        /// <summary>
        /// Ctrl+A is handled in ProcessCmdKey only while this is true.
        /// </summary>
        private bool _controlAEnabled = false;

        /// <summary>
        /// Search calls this when its scan wraps past the last or first row, passing the search
        /// text already lowercased; a true result makes Search run again once without the extended
        /// step.
        /// </summary>
        public delegate bool ExtendedFindHandler(bool forward, string searchText);
        public event ExtendedFindHandler ExtendedFind = null;
        private bool _enableExtendedSearch = false;

        public delegate void LeaveEditAndAddRowHandler();
        /// <summary>
        /// Raised by ProcessCmdKey on Enter, unless an open WinTextBox dropdown takes the key; with
        /// no handler the Enter key is still consumed.
        /// </summary>
        public event LeaveEditAndAddRowHandler EnterKey = null;

        /// <summary>
        /// Created on the first non-null AddSearchableColumn call; Search tests each cell's column
        /// against it with Contains.
        /// </summary>
        List<Column> _searchableColumns = null;

        public delegate void PerformFind();

        public XWGrid()
            : base()
        {
            if (SystemColors.InactiveCaption.ToArgb() == Color.White.ToArgb())
                this.InactiveSelectionBackColor = SystemColors.Control;
            // Recomputes the shared static ROW_HEIGHT, so constructing any grid changes the height
            // of rows created after it in every grid.
            AdjustRowHeight();
        }

        /// <summary>
        /// Does not chain to the default constructor, so it repeats the same color and row height
        /// setup itself.
        /// </summary>
        public XWGrid(IXm8State xm8State)
            : base()
        {
            _xm8State = xm8State;
            if (SystemColors.InactiveCaption.ToArgb() == Color.White.ToArgb())
                this.InactiveSelectionBackColor = SystemColors.Control;
            AdjustRowHeight();
        }

        /// <summary>
        /// Chains to the default constructor first, then replaces the search flags; canSearch false
        /// disables Ctrl+F, and searchHeaders true makes Search scan HeaderRows.
        /// </summary>
        public XWGrid(bool canSearch, bool searchHeaders)
            : this()
        {
            _canSearch = canSearch;
            _searchHeaders = searchHeaders;
        }

        /// <summary>
        /// Adds the font size's excess over 8.25, rounded up, to 19. For example, a 9 point font
        /// gives 0.75, rounded up to 1, so ROW_HEIGHT becomes 20; a 12 point font gives 3.75, so
        /// 23; a size of 8.25 or less keeps 19.
        /// </summary>
        public void AdjustRowHeight()
        {
            using (Font myFont = SystemFonts.IconTitleFont)
            {
                float fontSize = myFont.Size;
                if (fontSize > DEFAULT_FONT_SIZE)
                {
                    double adjustment = fontSize - DEFAULT_FONT_SIZE;
                    int roundedAdjustment = (int)(Math.Ceiling(adjustment));
                    int newRowHeight = DEFAULT_ROW_HEIGHT + roundedAdjustment;
                    ROW_HEIGHT = newRowHeight;
                }
                else
                {
                    ROW_HEIGHT = DEFAULT_ROW_HEIGHT;
                }
            }
        }
        /// <summary>
        /// Only the managed path clears the drag references and disposes the search window; the
        /// window reference is nulled after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dragRow = null;
                _extraRow = null;
                if (_searchForm != null)
                {
                    _searchForm.Dispose();
                    _searchForm = null;
                }
            }
            base.Dispose(disposing);
        }

        public Row ExtraRow
        {
            get
            {
                return _extraRow;
            }
            set
            {
                _extraRow = value;
            }
        }

        /// <summary>
        /// Setting null repaints the whole grid. Setting a row first clears DragGroup, whose null
        /// branch only invalidates and does not call back here, so the two setters cannot loop;
        /// then the previous and new rows are repainted.
        /// </summary>
        public Row DragRow
        {
            get
            {
                return _dragRow;
            }
            set
            {
                Row myDrag = _dragRow;
                _dragRow = value;
                if (_dragRow == null)
                {
                    this.Invalidate();
                }
                else
                {
                    this.DragGroup = null;
                    if (myDrag != null)
                    {
                        myDrag.Invalidate();
                    }
                    _dragRow.Invalidate();
                }
            }
        }

        /// <summary>
        /// Mirror of DragRow: a non-null group clears DragRow, and the previous and new group rows
        /// are repainted, so at most one of the two is ever set.
        /// </summary>
        public GroupManagerRow DragGroup
        {
            get
            {
                return _dragGroup;
            }
            set
            {
                GroupManagerRow myDrag = _dragGroup;
                _dragGroup = value;
                if (_dragGroup == null)
                {
                    this.Invalidate();
                }
                else
                {
                    this.DragRow = null;
                    if (myDrag != null)
                    {
                        myDrag.Invalidate();
                    }
                    _dragGroup.Invalidate();
                }
            }
        }

        public bool ControlAEnabled
        {
            get
            {
                return _controlAEnabled;
            }
            set
            {
                _controlAEnabled = value;
            }
        }

        /// <summary>
        /// An id of 0 returns before anything changes. Otherwise the selection is cleared even if
        /// no row matches or the grid is hidden, and a found row becomes current and the only
        /// selected row.
        /// </summary>
        public void SelectAndFocusRow(int id, int colIDIndex)
        {
            if (id == 0)
                return;
            SelectedRows.Clear();
            Row row = GetRow(id, colIDIndex);
            if (row != null && this.Visible)
            {
                CurrentRow = row;
                SelectedRows.Add(row);
            }
        }

        /// <summary>
        /// Same lookup as SelectAndFocusRow, but the existing selection is left untouched.
        /// </summary>
        public void SetFocusRow(int id, int colIDIndex)
        {
            if (id == 0)
                return;
            Row row = GetRow(id, colIDIndex);
            if (row != null && this.Visible)
            {
                CurrentRow = row;
            }
        }

        /// <summary>
        /// Moves the current cell to column colDescIndex within the current row; nothing happens
        /// without a current CellRow.
        /// </summary>
        public void SetFocusToDesc(int colDescIndex)
        {
            if (CurrentRow != null && CurrentRow is CellRow)
            {
                CellRow cellRow = CurrentRow as CellRow;
                CurrentCell = cellRow.Cells[colDescIndex];
            }
        }

        /// <summary>
        /// Captures the ID values of the selected rows and of the current row for a later
        /// RestoreSelNFocus. focusRowID is -1 without a current cell row, and GetRow treats
        /// negative IDs as not found, so restore then leaves focus alone. The column must hold int
        /// values, or the unboxing cast throws.
        /// </summary>
        public void SaveSelNFocus(out List<int> selIDs, ref int focusRowID, int colIDIndex)
        {
            selIDs = GetSelectedItemIDs(colIDIndex);
            focusRowID = -1;
            if (CurrentRow != null && CurrentRow is CellRow)
                focusRowID = (int)((CurrentRow as CellRow).Cells[colIDIndex].Value);
        }

        /// <summary>
        /// String form: focusRowStr is null without a current cell row, and GetRow returns null for
        /// a null key, so restore then leaves focus alone.
        /// </summary>
        public void SaveSelNFocus(out List<string> selStrings, ref string focusRowStr, int colIDIndex)
        {
            selStrings = GetSelectedItemStrings(colIDIndex);
            focusRowStr = null;
            if (CurrentRow != null && CurrentRow is CellRow)
                focusRowStr = (string)((CurrentRow as CellRow).Cells[colIDIndex].Value);
        }

        /// <summary>
        /// Focus moves only if the saved row is found, is visible and some row is already current.
        /// SelectItems then sets IsSelected on matching rows without clearing other selected rows.
        /// </summary>
        public void RestoreSelNFocus(List<int> selIDs, int focusRowID, int colIDIndex)
        {
            Row row = GetRow(focusRowID, colIDIndex);
            if (row != null && row.Visible)
            {
                if (CurrentRow != null)
                    CurrentRow = row;
            }
            SelectItems(selIDs, colIDIndex);
        }

        /// <summary>
        /// Unlike the int overload, focus moves whenever the row is found, whether or not it is
        /// visible or any row is current.
        /// </summary>
        public void RestoreSelNFocus(List<string> selStrings, string focusRowStr, int colIdIndex)
        {
            Row row = GetRow(focusRowStr, colIdIndex);
            if (row != null)
            {
                CurrentRow = row;
            }
            SelectItems(selStrings, colIdIndex);
        }

        /// <summary>
        /// Stored for a search window created later and passed at once to an existing one.
        /// </summary>
        public void AllowExtendedFind(bool enable)
        {
            _enableExtendedSearch = enable;
            if (_searchForm != null)
            {
                _searchForm.AllowExtendedSearch(_enableExtendedSearch);
            }
        }

        //the search only checks searchable columns.  You would want to only use this
        //when you have columns that are hidden - like a hidden Id column - that could
        //match and confuse the user.  That assumes you have finished adding columns
        //
        //if none are added, then we check all columns
        public void AddSearchableColumn([CanBeNull] Column column)
        {
            // A null column returns before the list is created, so it cannot switch on column
            // filtering by itself.
            if (column == null)
                return;

            if (_searchableColumns == null)
                _searchableColumns = new List<Column>();

            _searchableColumns.Add(column);
        }

        /// <summary>
        /// Case-insensitive substring search on display text, starting next to the current row and
        /// wrapping. The loop runs rowCount + 1 times: with 5 rows, current index 3 and forward, it
        /// tests rows 4, 0, 1, 2, 3 and 4 again, offering ExtendedFind its turn on the step to 0.
        /// With no current row iLoop starts at -1, so forward starts at row 0, while backward wraps
        /// on its first step.
        /// </summary>
        public bool Search(bool useExtended, string str, bool forward)
        {
            // Both sides are lowercased with the current culture and matched with IndexOf, so "ab"
            // matches a cell showing "CAB".
            str = str.ToLower();
            int rowCount = _searchHeaders ? HeaderRows.Count : DataRows.Count;
            bool checkExtended = false;
            // An empty row collection returns false without calling ExtendedFind.
            if (rowCount == 0)
            {
                return false;
            }
            // Stays -1 when there is no current row or it is not in the scanned collection.
            int iLoop = -1;
            if (CurrentRow != null)
            {
                if (_searchHeaders)
                {
                    for (int i = 0; i < rowCount; ++i)
                    {
                        if (CurrentRow == HeaderRows[i])
                        {
                            iLoop = i;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < rowCount; ++i)
                    {
                        if (CurrentRow == DataRows[i])
                        {
                            iLoop = i;
                            break;
                        }
                    }
                }
            }
            for (int i = 0; i <= rowCount; ++i)
            {
                if (forward)
                {
                    iLoop++;
                    if (iLoop >= rowCount)
                    {
                        iLoop = 0;
                        checkExtended = true;
                    }
                }
                else
                {
                    iLoop--;
                    if (iLoop < 0)
                    {
                        iLoop = rowCount - 1;
                        checkExtended = true;
                    }
                }

                // If the handler returns true, Search reruns with useExtended false, so the rerun
                // cannot call it again; the rerun starts from whatever row is current by then.
                // Otherwise the scan goes on from the wrapped index.
                if (checkExtended)
                {
                    var extendedSearch = ExtendedFind;
                    if (useExtended && extendedSearch != null)
                    {
                        if (extendedSearch(forward, str))
                            return Search(false, str, forward);
                    }
                    checkExtended = false;
                }

                Row r;
                if (_searchHeaders)
                    r = HeaderRows[iLoop];
                else
                    r = DataRows[iLoop];
                if (r is CellRow)
                {
                    CellRow cellRow = r as CellRow;
                    // Rows that cannot become current or be selected are skipped.
                    if (cellRow.CanBeCurrent && cellRow.CanBeSelected)
                    {
                        for (int iCell = 0; iCell < cellRow.Cells.Count; iCell++)
                        {
                            // Cells are matched to Columns by position, so hidden columns are
                            // skipped even when listed as searchable.
                            if (this.Columns[iCell].Visible == false)
                                continue;

                            if (_searchableColumns != null && _searchableColumns.Contains(Columns[iCell]) == false)
                                continue;

                            Cell cell = cellRow.Cells[iCell];
                            // Null values are skipped; for other cells the displayed text, not the
                            // raw value, is compared, so display formatting affects matches.
                            if (cell.Value != null)
                            {
                                String val = cell.GetDisplayText();

                                if (val != null && val.Length != 0)
                                    if (val.ToLower().IndexOf(str) >= 0)
                                    {
                                        // clear old selection
                                        this.SelectedRows.Clear();

                                        // Set new selection
                                        CurrentRow = cellRow;
                                        this.SelectedRows.Add(cellRow);

                                        CurrentRow.BringIntoView();
                                        return true;
                                    }
                            }
                        }
                    }
                }
                else if (r is TextRow)
                {
                    // Text rows are matched on their Text and selected without the CanBeCurrent
                    // and CanBeSelected checks used for cell rows.
                    TextRow tr = r as TextRow;
                    string str1 = tr.Text;
                    if (str1.ToLower().IndexOf(str) >= 0)
                    {
                        // clear old selection
                        this.SelectedRows.Clear();
                        // Set new selection
                        this.SelectedRows.Add(tr);
                        CurrentRow = tr;

                        CurrentRow.BringIntoView();
                        return true;
                    }
                }
            }

            // After a lap with no match, one more step checks whether the next move would wrap;
            // with 5 rows and current index 3 the lap ends on row 4, the step to 5 wraps, and the
            // handler gets a turn.
            iLoop = forward ? ++iLoop : --iLoop;
            checkExtended = forward ? iLoop >= rowCount : iLoop < 0;

            if (checkExtended)
            {
                var extendedSearch = ExtendedFind;
                if (useExtended && extendedSearch != null)
                {
                    if (extendedSearch(forward, str))
                        return Search(false, str, forward);
                }
            }

            return false;

        }
        /// <summary>
        /// Linear scan of DataRows comparing the int at colIDIndex; a negative id returns null at
        /// once, and if IDs repeat the first match wins. Every data row must be a CellRow holding
        /// an int in that column, or the casts throw.
        /// </summary>
        public CellRow GetRow(int id, int colIDIndex)
        {
            if (id >= 0)
            {
                foreach (CellRow r in DataRows)
                {
                    if ((int)(r.Cells[colIDIndex].Value) == id)
                    {
                        return r;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// A null id returns null; the == test compares strings by ordinal equality, so case
        /// matters.
        /// </summary>
        public CellRow GetRow(string id, int colIDIndex)
        {
            if (id != null)
            {
                foreach (CellRow r in DataRows)
                {
                    if ((string)(r.Cells[colIDIndex].Value) == id)
                    {
                        return r;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns an empty list when nothing is selected or the first selected row is an
        /// XWGroupManagerRow, so a group header selection saves no IDs; otherwise each selected row
        /// must be a CellRow with an int in the column.
        /// </summary>
        internal List<int> GetSelectedItemIDs(int colIDIndex)
        {
            List<int> idList = new List<int>();
            if (SelectedRows.Count == 0)
                return idList;
            if (SelectedRows[0] is XWGroupManagerRow)
                return idList;
            foreach (CellRow r in SelectedRows)
            {
                idList.Add((int)(r.Cells[colIDIndex].Value));
            }
            return idList;
        }

        /// <summary>
        /// Collects the string in column colIndex of each selected row, in SelectedRows order; an
        /// empty selection gives an empty list.
        /// </summary>
        internal List<string> GetSelectedItemStrings(int colIndex)
        {
            List<string> idList = new List<string>();
            foreach (CellRow r in SelectedRows)
            {
                idList.Add((string)(r.Cells[colIndex].Value));
            }
            return idList;
        }

        /// <summary>
        /// Adds to the selection: rows whose ID appears in ids get IsSelected true and other rows
        /// keep their state. Each row scans the whole list, so the cost is rows times IDs; a null
        /// list does nothing.
        /// </summary>
        internal void SelectItems(List<int> ids, int colIDIndex)
        {
            if (ids == null)
                return;
            int rowCount = DataRows.Count;
            for (int i = 0; i < rowCount; i++)
            {
                CellRow r = DataRows[i];
                int val = (int)(r.Cells[colIDIndex].Value);
                foreach (int id in ids)
                {
                    if (val == id)
                    {
                        r.IsSelected = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the int overload, comparing string values with ==.
        /// </summary>
        internal void SelectItems(List<string> ids, int colIDIndex)
        {
            {
                int rowCount = DataRows.Count;
                for (int i = 0; i < rowCount; i++)
                {
                    CellRow r = DataRows[i];
                    string val = (string)(r.Cells[colIDIndex].Value);
                    foreach (string id in ids)
                    {
                        if (val == id)
                        {
                            r.IsSelected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// for exporting grid to Excel
        /// </summary>

        public DataTable GetDataTableForExcel()
        {
            // Maps table columns to grid columns: table column i + 1 holds grid column
            // columnList[i]. Only columns with Visible true and a VisibleIndex of 0 or more are
            // exported, in Columns order.
            List<int> columnList = new List<int>();

            DataTable dataTable = new DataTable();
            // Column 0 marks bold rows and defaults to false, so only group title and footer rows
            // set it true.
            dataTable.Columns.Add("Bold", typeof(bool));
            dataTable.Columns[0].DefaultValue = false;
            foreach (Column col in Columns)
            {
                if (col.VisibleIndex >= 0 && col.Visible)
                {
                    dataTable.Columns.Add(col.Title, typeof(string));
                    columnList.Add(col.Index);
                }
            }

            // With groups, each group writes a bold title row in column 1, then its sorted data
            // rows, then one bold row per footer with the summary text in the last column.
            if (Groups.Count > 0)
            {
                foreach (Group g in Groups)
                {
                    System.Data.DataRow bRow = dataTable.NewRow();
                    bRow[0] = true;
                    bRow[1] = g.Title;
                    dataTable.Rows.Add(bRow);
                    ReadOnlyDataRowList subrows = g.GetSortedDataRows(true);
                    foreach (DataRow r in subrows)
                    {
                        AddExcelRow(r, dataTable, columnList);
                    }
                    foreach (SummaryRow sumRow in g.FooterRows)
                    {
                        bRow = dataTable.NewRow();
                        bRow[0] = true;
                        bRow[dataTable.Columns.Count - 1] = sumRow.Text;
                        dataTable.Rows.Add(bRow);
                    }
                }
            }
            else
            {
                // Without groups, the grid's sorted data rows are exported directly.
                ReadOnlyDataRowList rowList = this.GetSortedDataRows(true);
                foreach (DataRow r in rowList)
                {
                    AddExcelRow(r, dataTable, columnList);
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Writes each listed cell as text into table column i + 1, leaving column 0 at its false
        /// default; with columnList [2, 5], grid column 2 goes to table column 1 and grid column 5
        /// to table column 2.
        /// </summary>
        internal void AddExcelRow(DataRow r, DataTable dataTable, List<int> cols)
        {
            System.Data.DataRow newRow = dataTable.NewRow();
            for (int i = 0; i < cols.Count; i++)
            {
                // A null cell value leaves its column empty.
                if (r.Cells[cols[i]].Value == null)
                {
                    continue;
                }

                if (Columns[cols[i]].DataType == typeof(Double))
                {
                    // Double values are written with two decimals and group separators in the
                    // current culture, for example 1234.5 becomes "1,234.50".
                    newRow[i + 1] = ((Double)(r.Cells[cols[i]].Value)).ToString("n2");
                }
                else
                {
                    newRow[i + 1] = (r.Cells[cols[i]].Value).ToString();
                }
            }
            dataTable.Rows.Add(newRow);
        }

        /// <summary>
        /// The window is initialized once with this grid, the grid's Location and the
        /// extended-search flag; later calls only show it again, and AllowExtendedFind reaches it
        /// through the stored reference.
        /// </summary>
        public void ShowSearchForm()
        {
            if (_searchForm == null)
            {
                _searchForm = new GridSearch();
                _searchForm.Initialize(this,
                                       Location, _enableExtendedSearch,
                                       RS.INCLUDE_ALL_ROOMS);
                _searchForm.Show(this);
            }
            else
                _searchForm.Show(this);
        }

        /// <summary>
        /// Returns RS.FIND for the IGridSearchParent interface.
        /// </summary>
        public String SearchText { get { return RS.FIND; } }

        /// <summary>
        /// Acts only on key-down and system key-down messages. Enter is consumed and raises
        /// EnterKey unless a WinTextBox editor has its dropdown open, where returning false lets
        /// the dropdown take the key. Ctrl+F and Ctrl+A go on to the base handling after acting.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (msg.Msg == (int)Msg.WM_KEYDOWN ||
                msg.Msg == (int)Msg.WM_SYSKEYDOWN)
            {
                if (keyData == Keys.Return)
                {
                    if (CurrentCell != null && CurrentCell.IsBeingEdited && CurrentCell.CellEditorControl != null && CurrentCell.CellEditorControl is WinTextBox)
                    {
                        WinTextBox wtb = CurrentCell.CellEditorControl as WinTextBox;
                        if (wtb.DroppedDown)    //if dropdown is dropped show, let it handle enter key
                            return false;
                    }
                    OnEnterKey();
                    return true;
                }
                else if (keyData == (Keys.Control | Keys.F))
                {
                    if (_canSearch)
                        ShowSearchForm();
                }
                else if (keyData == (Keys.Control | Keys.A) && ControlAEnabled)
                {
                    // If a group header is current, visible group headers are selected and data
                    // rows deselected; otherwise visible data rows are selected and headers
                    // deselected, so the two kinds are not selected together. Each data row must
                    // be an XWDataRow and each group header an XWGroupManagerRow for these casts.
                    if (CurrentRow is XWGroupManagerRow)
                    {
                        foreach (Group g in Groups)
                        {
                            foreach (XWGroupManagerRow r in g.HeaderRows)
                            {
                                r.IsSelected = r.Visible;
                            }
                        }
                        foreach (XWDataRow r in DataRows)
                        {
                            r.IsSelected = false;
                        }
                    }
                    else
                    {
                        foreach (XWDataRow r in DataRows)
                        {
                            r.IsSelected = r.Visible;
                        }
                        foreach (Group g in Groups)
                        {
                            foreach (XWGroupManagerRow r in g.HeaderRows)
                            {
                                r.IsSelected = false;
                            }
                        }
                    }
                }

                // While editing in a WinTextBox with no dropdown and no selected text, Left at the
                // first position or Right at the last returns true, which stops the grid's own
                // handling of that arrow.
                if (CurrentCell != null &&
                    CurrentCell.IsBeingEdited &&
                    CurrentCell.CellEditorControl != null &&
                    CurrentCell.CellEditorControl is WinTextBox)
                {
                    WinTextBox wtb = CurrentCell.CellEditorControl as WinTextBox;
                    TextBoxArea tba = wtb.TextBoxArea;
                    if (wtb.DroppedDown == false && tba != null && tba.SelectionLength == 0)
                    {
                        if (keyData == Keys.Left)    //left arrow
                        {
                            if (tba.CursorIsAtLeftMostPosition())
                                return true;
                        }
                        else if (keyData == Keys.Right)  //right arrow
                        {
                            if (tba.CursorIsAtRightMostPosition())
                                return true;
                        }
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Width and height shrink by one because DrawRectangle draws one pixel past its bounds on
        /// the right and bottom, so the outline stays inside the display rectangle.
        /// </summary>
        protected override void PaintFocusRectangle(VisualGridElement gridElement, Graphics graphics, Rectangle displayRectangle, Color backColor, Color foreColor, bool printing)
        {
            if (_doPaintFocusRect)
            {
                Rectangle focusRect = new System.Drawing.Rectangle(displayRectangle.Left, displayRectangle.Top, displayRectangle.Width - 1, displayRectangle.Height - 1);

                using (Pen p = new Pen(backColor, 1))
                {
                    graphics.DrawRectangle(p, focusRect);
                }
            }
            else
            {
                base.PaintFocusRectangle(gridElement, graphics, displayRectangle, backColor, foreColor, printing);
            }
        }

        /// <summary>
        /// Cancels the drag when the pointer is inside the client area but over neither a row nor a
        /// cell and the left button is no longer down. The screen mouse position is converted to
        /// client coordinates first.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);

            Point clientPoint = this.PointToClient(Control.MousePosition);
            Xceed.Grid.VisualGridElement visElem = this.GetVisualGridElementAtPoint(clientPoint);
            if (this.ClientRectangle.Contains(clientPoint) &&
                !(visElem is Xceed.Grid.Row) &&
                !(visElem is Xceed.Grid.Cell) &&
                Control.MouseButtons != MouseButtons.Left)
            {
                _mouseLocation = Point.Empty;
                e.Action = DragAction.Cancel;
                _inDrag = false;
                DragRow = null;

                if (ExtraRow != null)
                {
                    ExtraRow.Remove();
                    ExtraRow = null;
                }
            }
        }

        /// <summary>
        /// Base handling runs first; the drag state is then cleared only if _inDrag is still true.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (_inDrag)
            {
                CancelDrag();
            }
        }

        /// <summary>
        /// Clears the drag state before the base raises DragLeave.
        /// </summary>
        protected override void OnDragLeave(EventArgs e)
        {
            CancelDrag();
            base.OnDragLeave(e);
        }

        /// <summary>
        /// Setting DragRow and DragGroup to null each invalidates the whole grid; ExtraRow is
        /// removed from the grid before its reference is dropped.
        /// </summary>
        private void CancelDrag()
        {
            _mouseLocation = Point.Empty;
            _inDrag = false;
            DragRow = null;
            DragGroup = null;

            if (ExtraRow != null)
            {
                ExtraRow.Remove();
                ExtraRow = null;
            }
        }

        private void OnEnterKey()
        {
            if (EnterKey != null)
            {
                EnterKey();
            }
        }

        /// <summary>
        /// Over empty space or a column header row or cell, the drop effect becomes None and
        /// DragRow is cleared; the base runs afterward in every case, so DragOver handlers still
        /// see e.Effect and can change it.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            Point point = base.PointToClient(new Point(e.X, e.Y));
            VisualGridElement visualGridElementAtPoint = base.GetVisualGridElementAtPoint(point);

            if (visualGridElementAtPoint == null ||
                visualGridElementAtPoint is ColumnManagerCell ||
                visualGridElementAtPoint is ColumnManagerRow)
            {
                e.Effect = DragDropEffects.None;
                this.DragRow = null;
            }
            base.OnDragOver(e);
        }

    }

}
