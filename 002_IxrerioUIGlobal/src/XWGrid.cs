/*
 * Extends the Xceed WinForms GridControl with these features: row lookup by an ID column, saving
 * and restoring selection and focus, a case-insensitive text search that wraps around and can call
 * an extended-search hook, export of visible columns to a DataTable, and drag state for row drag
 * and drop. Key handling sends Enter to the EnterKey event, Ctrl+F to a GridSearch window and
 * Ctrl+A to a select-all that treats rows and group headers separately. ROW_HEIGHT is one static
 * shared by every grid and by the row classes; each constructor recomputes it from the system icon
 * font. The drag fields are public or internal so Xm8ControlContainsGrid can drive a drag from its
 * row and cell callbacks.
 */
#region using

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Core.UI.Extended;
using Core.Sys;
using Core.Data.Res;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Ixrerio.Interface.ITables;

#endregion using

namespace Ixrerio.UI.Global
{
    public class XWGrid : GridControl, IGridSearchParent
    {
        #region Variable(s)

        #region Private

        #region Local

        /// <summary>
        /// Created by the first ShowSearchForm and reused afterwards; it is disposed with the grid.
        /// </summary>
        private GridSearch _searchForm;
        /// <summary>
        /// When true, Search walks HeaderRows instead of DataRows.
        /// </summary>
        private bool _searchHeaders;
        private IXm8State _xm8State;
        private bool _controlAEnabled;
        /// <summary>
        /// Kept so that a search form created later gets the same setting.
        /// </summary>
        private bool _enableExtendedSearch;
        /// <summary>
        /// Null means Search looks at every visible column. After the first AddSearchableColumn,
        /// only listed columns are searched.
        /// </summary>
        private List<Column> _searchableColumns;

        #endregion Local

        /// <summary>
        /// Set when a drag starts or hovers over an allowed row; cleared on drop, cancel or drag
        /// leave.
        /// </summary>
        internal bool _inDrag;
        /// <summary>
        /// Removed from the grid and set to null whenever a drag is cancelled.
        /// </summary>
        private Row _extraRow;
        private Row _dragRow;
        private GroupManagerRow _dragGroup;
        /// <summary>
        /// Mouse-down position used to detect the start of a drag. Point.Empty means no press is
        /// pending.
        /// </summary>
        public Point _mouseLocation = Point.Empty;
        /// <summary>
        /// When true, PaintFocusRectangle draws its own rectangle instead of the grid's default
        /// focus cue.
        /// </summary>
        public bool _doPaintFocusRect = true;
        /// <summary>
        /// Ctrl+F opens the search form only while this is true.
        /// </summary>
        private bool _canSearch = true;

        #endregion Private

        #region Public

        #region Const

        /// <summary>
        /// Icon font point size at which DEFAULT_ROW_HEIGHT applies; larger fonts make rows taller.
        /// </summary>
        internal const Double DEFAULT_FONT_SIZE = 8.25;
        internal const Int32 DEFAULT_ROW_HEIGHT = 19;
        /// <summary>
        /// Shared by all grids. AdjustRowHeight overwrites it, and the row classes read it when
        /// they set Height.
        /// </summary>
        public static Int32 ROW_HEIGHT = 19;

        #endregion Const

        #endregion Public

        #endregion Variable(s)

        #region Overrides...

        #region Constructor(s) & Destructor(s)

        public XWGrid()
        {
            // When the inactive caption color is white, selected rows in an unfocused grid use the
            // control color instead of the default inactive selection color.
            if (SystemColors.InactiveCaption.ToArgb() == Color.White.ToArgb())
            {
                InactiveSelectionBackColor = SystemColors.Control;
            }
            AdjustRowHeight();
        }

        /// <summary>
        /// Stores the state object and repeats the color and row-height setup, because it does not
        /// chain to the parameterless constructor.
        /// </summary>
        public XWGrid(IXm8State xm8State)
        {
            _xm8State = xm8State;
            
            if (SystemColors.InactiveCaption.ToArgb() == Color.White.ToArgb())
            {
                InactiveSelectionBackColor = SystemColors.Control;
            }
            AdjustRowHeight();
        }

        /// <summary>
        /// Chains to the parameterless constructor for the color and row-height setup, then sets
        /// the search flags.
        /// </summary>
        public XWGrid(bool canSearch, bool searchHeaders)
            : this()
        {
            _canSearch = canSearch;
            _searchHeaders = searchHeaders;
        }

        #region AdjustRowHeight()
        public void AdjustRowHeight()
        {
            using (Font iconFont = SystemFonts.IconTitleFont)
            {
                Single iconFontSize = iconFont.Size;

                // Row height grows by the font size excess, rounded up. Example: a 9-point icon
                // font gives ceiling(0.75) = 1, so ROW_HEIGHT becomes 20. At 8.25 or below it
                // resets to 19.
                if (iconFontSize > DEFAULT_FONT_SIZE)
                {
                    Double delta = (iconFontSize - DEFAULT_FONT_SIZE);
                    // checked makes an out-of-range value throw OverflowException instead of
                    // wrapping.
                    var deltaInt = checked((Int32)Math.Ceiling(delta));
                    Int32 newRowHeight = checked(DEFAULT_ROW_HEIGHT + deltaInt);
                    ROW_HEIGHT = newRowHeight;
                }
                else
                {
                    ROW_HEIGHT = DEFAULT_ROW_HEIGHT;
                }
            }
        }
        #endregion AdjustRowHeight()

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                _dragRow = null;
                _extraRow = null;

                // The search form belongs to the grid and is disposed with it.
                if (_searchForm != null)
                {
                    _searchForm.Dispose();
                    _searchForm = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion Constructor(s) & Destructor(s)

        #endregion Overrides...

        #region Properties...

        public Row ExtraRow
        {
            get { return _extraRow; }
            set { _extraRow = value; }
        }

        public Row DragRow
        {
            get { return _dragRow; }
            set
            {
                // DragRow and DragGroup exclude each other: setting one to a non-null value clears
                // the other. Setting null repaints the whole grid; otherwise only the old and new
                // rows are invalidated, so the drop marker moves.
                Row oldRow = _dragRow;
                _dragRow = value;
                if (_dragRow == null)
                {
                    Invalidate();
                }
                else
                {
                    DragGroup = null;
                    if (oldRow != null)
                    {
                        oldRow.Invalidate();
                    }
                    _dragRow.Invalidate();
                }
            }
        }

        public GroupManagerRow DragGroup
        {
            get { return _dragGroup; }
            set
            {
                // Works like DragRow. The two setters call each other only with null, which ends
                // in a full Invalidate and goes no deeper.
                GroupManagerRow oldGroup = _dragGroup;
                _dragGroup = value;
                if (_dragGroup == null)
                {
                    Invalidate();
                }
                else
                {
                    DragRow = null;
                    if (oldGroup != null)
                    {
                        oldGroup.Invalidate();
                    }
                    _dragGroup.Invalidate();
                }
            }
        }

        public Boolean ControlAEnabled
        {
            get { return _controlAEnabled; }
            set { _controlAEnabled = value; }
        }

        #endregion Properties...

        #region Delegate(s) & Event(s)...

        #region Delegate(s)

        public delegate bool ExtendedFindHandler(bool forward, string searchText);
        public delegate void PerformFind();
        public delegate void LeaveEditAndAddRowHandler();

        #endregion Delegate(s)

        #region Event(s)

        /// <summary>
        /// Raised by OnEnterKey when Return is pressed while no text editor's drop-down is open.
        /// </summary>
        public event LeaveEditAndAddRowHandler EnterKey;
        /// <summary>
        /// Raised by Search when it wraps past the first or last row. Returning true makes Search
        /// start once more over this grid's rows, this time without the extended step.
        /// </summary>
        public event ExtendedFindHandler ExtendedFind;

        #endregion Event(s)

        #endregion Delegate(s) & Event(s)...

        #region Methods...

        #region Main Methods

        /// <summary>
        /// An id of 0 does nothing. Otherwise the selection is cleared first, so a missing row or a
        /// hidden grid leaves nothing selected.
        /// </summary>
        public void SelectAndFocusRow(Int32 id, Int32 colIDIndex)
        {
            if (id != 0)
            {
                SelectedRows.Clear();
                Row currentRow = GetRow(id, colIDIndex);

                if (currentRow != null && Visible == true)
                {
                    CurrentRow = currentRow;
                    SelectedRows.Add(currentRow);
                }
            }
        }

        /// <summary>
        /// Moves only the current row and leaves the selection untouched; an id of 0, a missing row
        /// or a hidden grid changes nothing.
        /// </summary>
        public void SetFocusRow(Int32 id, Int32 colIDIndex)
        {
            if (id != 0)
            {
                Row currentRow = GetRow(id, colIDIndex);

                if (currentRow != null && Visible == true)
                {
                    CurrentRow = currentRow;
                }
            }
        }

        public void SetFocusToDesc(Int32 colDescIndex)
        {
            // Does nothing unless the current row is a CellRow; colDescIndex has to be a valid
            // cell index.
            if (CurrentRow != null && CurrentRow is CellRow)
            {
                CurrentCell = ((CellRow)CurrentRow).Cells[colDescIndex];
            }
        }

        public void SaveSelNFocus(out List<Int32> selIDs, ref Int32 focusRowID, Int32 colIDIndex)
        {
            selIDs = GetSelectedItemIDs(colIDIndex);

            // -1 means there is no current cell row. GetRow returns null for negative ids, so
            // restoring with -1 moves no focus. The ID cell is cast to Int32, so that column has
            // to hold Int32 values.
            focusRowID = -1;

            if (CurrentRow != null && CurrentRow is CellRow)
            {
                focusRowID = (Int32)((CellRow)CurrentRow).Cells[colIDIndex].Value;
            }
        }

        public void SaveSelNFocus(out List<String> selStrings, ref String focusRowStr, Int32 colIDIndex)
        {
            selStrings = GetSelectedItemStrings(colIDIndex);

            // null means there is no focus row; GetRow(String) also treats null as not found.
            focusRowStr = null;
            if (CurrentRow != null && CurrentRow is CellRow)
            {
                focusRowStr = (String)((CellRow)CurrentRow).Cells[colIDIndex].Value;
            }
        }

        public void RestoreSelNFocus(List<Int32> selIDs, Int32 focusRowID, Int32 colIDIndex)
        {
            Row row = GetRow(focusRowID, colIDIndex);
            // The current row moves only if the target row exists, is visible and the grid already
            // has a current row. Rows are then selected on top of whatever is still selected.
            if (row != null && row.Visible == true && CurrentRow != null)
            {
                CurrentRow = row;
            }

            SelectItems(selIDs, colIDIndex);
        }

        public void RestoreSelNFocus(List<String> selStrings, String focusRowStr, Int32 colIdIndex)
        {
            Row row = GetRow(focusRowStr, colIdIndex);
            // This overload, unlike the integer one, moves focus to any row found, whatever its
            // visibility and even if the grid has no current row.
            if (row != null)
            {
                CurrentRow = row;
            }

            SelectItems(selStrings, colIdIndex);
        }

        public void AllowExtendedFind(Boolean enable)
        {
            _enableExtendedSearch = enable;

            // Also passes the setting to a search form that is already open.
            if (_searchForm != null)
            {
                _searchForm.AllowExtendedSearch(_enableExtendedSearch);
            }
        }

        public void AddSearchableColumn([CanBeNullAttribute] Column column)
        {
            // Null columns are ignored. The first column added turns on column filtering in
            // Search.
            if (column == null)
            {
                return;
            }

            if (_searchableColumns == null)
            {
                _searchableColumns = new List<Column>();
            }
            _searchableColumns.Add(column);
        }

        public Boolean Search(Boolean useExtended, String str, Boolean forward)
        {
            // Matching is a case-insensitive substring test. The search text and each cell's
            // display text are both lowercased with the current culture.
            str = str.ToLower();
            Int32 count = _searchHeaders ? HeaderRows.Count : DataRows.Count;
            Boolean search = false;

            // With no rows to walk there is nothing to match, and ExtendedFind is not called.
            if (count == 0)
            {
                return false;
            }

            // rowIndex stays -1 when there is no current row or it is not among the walked rows. A
            // forward search then starts at row 0. A backward search starts at the last row, and
            // that first step counts as a wrap, which calls ExtendedFind.
            Int32 rowIndex = -1;

            if (CurrentRow != null)
            {
                if (_searchHeaders)
                {
                    for (Int32 i = 0; i < count; i++)
                    {
                        if (CurrentRow == HeaderRows[i])
                        {
                            rowIndex = i;
                            break;
                        }
                    }
                }
                else
                {
                    for (Int32 i = 0; i < count; i++)
                    {
                        if (CurrentRow == DataRows[i])
                        {
                            rowIndex = i;
                            break;
                        }
                    }
                }
            }

            // First time, i limit at "count" so that we look back at the current
            // record.  After that we wrap around anyway.
            for (Int32 i = 0; i <= count; i++)
            {
                // When searching forward, we increment the rowIndex.  If it reaches the
                // end of the grid, the extended search is tried before wrapping around.
                if (forward)
                {
                    rowIndex++;

                    if (rowIndex >= count)
                    {
                        rowIndex = 0;
                        search = true;
                    }
                }
                else
                {
                    rowIndex--;

                    if (rowIndex < 0)
                    {
                        rowIndex = count - 1;
                        search = true;
                    }
                }

                // On a wrap, ExtendedFind gets the first chance. If it returns true, Search
                // restarts from the current row with useExtended false, so the handler is not
                // called again in that restart. If it returns false or has no subscriber, the walk
                // goes on from the wrapped index.
                if (search == true)
                {
                    ExtendedFindHandler fe = ExtendedFind;
                    if (useExtended && fe != null)
                    {
                        Boolean wrapped = fe(forward, str);
                        if (wrapped == true)
                        {
                            return Search(false, str, forward);
                        }
                    }
                    search = false;
                }

                Row row;
                if (_searchHeaders)
                {
                    row = HeaderRows[rowIndex];
                }
                else
                {
                    row = DataRows[rowIndex];
                }

                // Only rows that can be both current and selected are considered, and in them only
                // visible cells of searchable columns. Cell cc is checked against Columns[cc].
                if (row is CellRow)
                {
                    CellRow cellRow = row as CellRow;
                    if (cellRow.CanBeCurrent && cellRow.CanBeSelected)
                    {
                        for (Int32 cc = 0; cc < cellRow.Cells.Count; cc++)
                        {
                            if (Columns[cc].Visible == true)
                            {
                                if (_searchableColumns == null || _searchableColumns.Contains(Columns[cc]))
                                {
                                    Cell cell = cellRow.Cells[cc];

                                    if (cell.Value != null)
                                    {
                                        // Null values and empty display text never match. A match
                                        // clears the selection, makes that row the only selected
                                        // and current row, and scrolls it into view.
                                        String stringValue = cell.GetDisplayText();
                                        if (String.IsNullOrEmpty(stringValue) == false)
                                        {
                                            String stringValueLower = stringValue.ToLower();
                                            if (stringValueLower.IndexOf(str) >= 0)
                                            {
                                                SelectedRows.Clear();
                                                CurrentRow = cellRow;
                                                SelectedRows.Add(cellRow);
                                                CurrentRow.BringIntoView();
                                                return (true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (row is TextRow)
                {
                    var textRow = row as TextRow;
                    String text = textRow.Text;
                    // A match at any index, including the very start of a TextRow, selects that
                    // row and ends the search.
                    if (text.ToLower().IndexOf(str) >= 0)
                    {
                        SelectedRows.Clear();
                        SelectedRows.Add(textRow);
                        CurrentRow = textRow;
                        CurrentRow.BringIntoView();
                        return (true);
                    }
                }
            }

            // After count+1 steps with no match, one more step shows whether the walk ended right
            // at the boundary; only then is ExtendedFind tried one last time. Example: forward
            // with count 3 from row 1 visits rows 2, 0, 1, 2; the next step is 3, which reaches
            // the end.
            rowIndex = forward ? rowIndex + 1 : rowIndex - 1;
            search = forward ? rowIndex >= count : rowIndex < 0;

            if (search == true)
            {
                ExtendedFindHandler fe = ExtendedFind;

                if (useExtended && fe != null)
                {
                    Boolean wrapped = fe(forward, str);
                    if (wrapped == true)
                    {
                        return Search(false, str, forward);
                    }
                }
            }

            // false means no row matched and ExtendedFind, if it was called, did not return true.
            return false;
        }

        #region GetRow(Int id, Int32 colIDIndex)

        public CellRow GetRow(Int32 id, Int32 colIDIndex)
        {
            // Negative ids never match. foreach casts every data row to CellRow and its ID cell to
            // Int32, so any other row type or value type throws. The first match wins.
            if (id < 0)
            {
                return (null);
            }

            foreach (CellRow ht in DataRows)
            {
                if ((Int32)ht.Cells[colIDIndex].Value == id)
                {
                    return (ht);
                }
            }

            return (null);
        }

        #endregion GetRow(Int id, Int32 colIDIndex)

        #region GetRow(String id, Int32 colIDIndex)

        public CellRow GetRow(String id, Int32 colIDIndex)
        {
            // null never matches. The comparison is ordinal string equality, and the first match
            // wins.
            if (id == null)
            {
                return (null);
            }

            foreach (CellRow ht in DataRows)
            {
                if ((String)ht.Cells[colIDIndex].Value == id)
                {
                    return (ht);
                }
            }

            return (null);
        }

        #endregion GetRow(String id, Int32 colIDIndex)

        #region GetSelectedItemIDs()

        internal List<Int32> GetSelectedItemIDs(Int32 colIDIndex)
        {
            var mins = new List<Int32>();

            // Returns an empty list when nothing is selected or when the first selected row is a
            // group header (XWGroupManagerRow). Otherwise each selected row is cast to CellRow and
            // its ID cell to Int32.
            if (SelectedRows.Count == 0)
            {
                return (mins);
            }

            if (SelectedRows[0] is XWGroupManagerRow)
            {
                return (mins);
            }

            SelectedRowList selectedRows = SelectedRows;
            foreach (CellRow row in selectedRows)
            {
                mins.Add((Int32)row.Cells[colIDIndex].Value);
            }
            return (mins);
        }

        #endregion GetSelectedItemIDs()

        #region GetSelectedItemStrings()

        internal List<String> GetSelectedItemStrings(Int32 colIndex)
        {
            var mins = new List<String>();

            // Every selected row is cast to CellRow and its cell value to String, in selection
            // order.
            SelectedRowList selectedRows = SelectedRows;
            foreach (CellRow row in selectedRows)
            {
                mins.Add((String)row.Cells[colIndex].Value);
            }

            return (mins);
        }

        #endregion GetSelectedItemStrings()

        #region SelectItems()

        internal void SelectItems(List<Int32> ids, Int32 colIDIndex)
        {
            // A null list is ignored. Each data row whose ID is in ids gets selected, on top of
            // the current selection. The cost grows with rows times ids.
            if (ids == null)
            {
                return;
            }

            Int32 rowCount = DataRows.Count;
            for (Int32 i = 0; i < rowCount; i++)
            {
                var row = DataRows[i] as CellRow;
                var rowID = (Int32)(row.Cells[colIDIndex].Value);

                foreach (Int32 id in ids)
                {
                    if (rowID == id)
                    {
                        row.IsSelected = true;
                        break;
                    }
                }
            }
        }

        #endregion SelectItems()

        #region SelectItems()

        internal void SelectItems(List<String> ids, Int32 colIDIndex)
        {
            // Same as the integer overload, matched by string equality. ids is enumerated for
            // every row, so it has to be non-null.
            Int32 rowCount = DataRows.Count;
            for (Int32 i = 0; i < rowCount; i++)
            {
                var row = DataRows[i] as CellRow;
                var rowID = (String)row.Cells[colIDIndex].Value;

                foreach (String id in ids)
                {
                    if (rowID == id)
                    {
                        row.IsSelected = true;
                        break;
                    }
                }
            }
        }

        #endregion SelectItems()

        #region GetDataTableForExcel()

        public DataTable GetDataTableForExcel()
        {
            var cols = new List<Int32>();
            // Column 0 is a Bold flag, defaulting to false. It is followed by one string column
            // per visible column, titled by the column title, in the order the Columns collection
            // lists them. Two visible columns with the same title make Columns.Add throw
            // DuplicateNameException.
            var ret = new DataTable();

            // Bold flag column
            ret.Columns.Add("Bold", typeof(Boolean));
            ret.Columns[0].DefaultValue = false;

            foreach (Column gridcol in Columns)
            {
                if (gridcol.VisibleIndex >= 0 && gridcol.Visible == true)
                {
                    ret.Columns.Add(gridcol.Title, typeof(String));
                    // cols records the grid column index behind each output column so that
                    // AddExcelRow can read the matching cells.
                    cols.Add(gridcol.Index);
                }
            }

            // For each group: a bold row with the group title in column 1 (which needs at least
            // one visible column), then the group's sorted data rows, then one bold row per footer
            // with its text in the last column.
            if (Groups.Count > 0)
            {
                foreach (Group group in Groups)
                {
                    // Group Header
                    System.Data.DataRow r = ret.NewRow();
                    r[0] = true;
                    r[1] = group.Title;
                    ret.Rows.Add(r);

                    ReadOnlyDataRowList rA = group.GetSortedDataRows(true);
                    foreach (Xceed.Grid.DataRow row in rA)
                    {
                        AddExcelRow(row, ret, cols);
                    }

                    foreach (SummaryRow row in group.FooterRows)
                    {
                        r = ret.NewRow();
                        r[0] = true;
                        r[ret.Columns.Count - 1] = row.Text;
                        ret.Rows.Add(r);
                    }
                }
            }
            else
            {
                // Without groups, all sorted data rows are written with Bold left at false.
                ReadOnlyDataRowList rA = GetSortedDataRows(true);
                foreach (Xceed.Grid.DataRow row in rA)
                {
                    AddExcelRow(row, ret, cols);
                }
            }

            return ret;
        }

        internal void AddExcelRow(Xceed.Grid.DataRow r, DataTable dataTable, List<Int32> cols)
        {
            System.Data.DataRow row;
            row = dataTable.NewRow();

            // Output column i + 1 maps to grid column cols[i], because Bold takes position 0.
            // Double values are written with two decimals in the current culture, for example
            // 1234.5 becomes "1,234.50". A null cell value leaves its column empty.
            for (Int32 i = 0; i < cols.Count; i++)
            {
                object value = ((CellRow)r).Cells[cols[i]].Value;
                if (value == null)
                {
                    continue;
                }

                if (Columns[cols[i]].DataType == typeof(Double))
                {
                    // Double values are chosen by the column's DataType, not by the value's own
                    // type.
                    row[i + 1] = ((Double)value).ToString("n2");
                }
                else
                {
                    row[i + 1] = value.ToString();
                }
            }

            dataTable.Rows.Add(row);
        }

        #endregion GetDataTableForExcel()

        #region ShowSearchForm()

        public void ShowSearchForm()
        {
            // The form is created and initialized once. Later calls only show it again, so its
            // state is kept.
            if (_searchForm == null)
            {
                _searchForm = new GridSearch();

                _searchForm.Initialize(this, Location, _enableExtendedSearch, RS.INCLUDE_ALL_ROOMS); // RS.INCLUDE_ALL_ROOMS is temp used value to create extended search checkbox
                _searchForm.Show(this);
            }
            else
            {
                _searchForm.Show(this);
            }
        }

        #endregion ShowSearchForm()

        #region ProcessCmdKey()

        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only key-down messages are handled (WM_KEYDOWN 0x100 and WM_SYSKEYDOWN 0x104); other
            // messages go straight to the base class.
            if (msg.Msg == 0x100 || msg.Msg == 0x104)
            {
                if (keyData == Keys.Return)
                {
                    // While a text editor's drop-down list is open, Return is left to it.
                    // Otherwise Return raises EnterKey and is consumed, so the base grid never
                    // sees it.
                    if (CurrentCell != null && CurrentCell.IsBeingEdited == true && CurrentCell.CellEditorControl != null &&
                        CurrentCell.CellEditorControl is WinTextBox && ((WinTextBox)CurrentCell.CellEditorControl).DroppedDown == true)
                    {
                        return (false);
                    }

                    OnEnterKey();
                    return true;
                }

                // Ctrl+F and Ctrl+A still reach the base ProcessCmdKey after acting, unless the
                // arrow-key check below returns first.
                if (keyData == (Keys.F | Keys.Control))
                {
                    if (_canSearch)
                    {
                        ShowSearchForm();
                    }
                }
                else if (keyData == (Keys.A | Keys.Control) && (ControlAEnabled == true))
                {
                    // Select-all depends on the kind of the current row. On a group header it
                    // selects every visible group header and deselects data rows. Otherwise it
                    // selects every visible data row and deselects group headers. Groups and data
                    // rows are therefore never selected together.
                    if (CurrentRow is XWGroupManagerRow)
                    {
                        foreach (Group g in Groups)
                        {
                            foreach (XWGroupManagerRow row in g.HeaderRows)
                            {
                                row.IsSelected = row.Visible;
                            }
                        }

                        foreach (XWDataRow row in DataRows)
                        {
                            row.IsSelected = false;
                        }
                    }
                    else
                    {
                        foreach (XWDataRow row in DataRows)
                        {
                            row.IsSelected = row.Visible;
                        }

                        foreach (Group g in Groups)
                        {
                            foreach (XWGroupManagerRow row in g.HeaderRows)
                            {
                                row.IsSelected = false;
                            }
                        }
                    }
                }

                // While a text cell is being edited with no text selected and its list closed,
                // Left at the start of the text or Right at its end is consumed here. The key
                // never reaches the base grid's handling.
                if (CurrentCell != null && CurrentCell.IsBeingEdited == true && CurrentCell.CellEditorControl != null &&
                    CurrentCell.CellEditorControl is WinTextBox)
                {
                    var dropDown = CurrentCell.CellEditorControl as WinTextBox;
                    TextBoxArea textArea = dropDown.TextBoxArea;
                    if (dropDown.DroppedDown == false && textArea != null && textArea.SelectionLength == 0)
                    {
                        if (keyData == Keys.Left && textArea.CursorIsAtLeftMostPosition() == true)
                        {
                            return true;
                        }

                        if (keyData == Keys.Right && textArea.CursorIsAtRightMostPosition() == true)
                        {
                            return true;
                        }
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion ProcessCmdKey()

        #region PaintFocusRectangle()

        protected override void PaintFocusRectangle(
            VisualGridElement gridElement,
            Graphics graphics,
            Rectangle displayRectangle,
            Color backColor,
            Color foreColor,
            bool printing)
        {
            // When the flag is set, the focus rectangle is drawn one pixel inside the bounds in
            // the element's back color, the same color as the background. Otherwise the grid's
            // default painting is used.
            if ( _doPaintFocusRect )
            {
                using ( Pen focusRectPen = new Pen( backColor, 1 ) )
                {
                    graphics.DrawRectangle( focusRectPen, new Rectangle( displayRectangle.Left, displayRectangle.Top, displayRectangle.Width - 1, displayRectangle.Height - 1 ) );
                }
            }
            else 
            {
                base.PaintFocusRectangle( gridElement, ( System.Drawing.Graphics )graphics, displayRectangle, backColor, foreColor, printing );
            }
        }

        #endregion PaintFocusRectangle()

        #region OnQueryContinueDrag()

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);

            Point point = PointToClient(Control.MousePosition);
            var gridElement = GetVisualGridElementAtPoint(point) as VisualGridElement;

            // The drag is cancelled when the mouse is inside the grid but over neither a row nor a
            // cell and the left button is no longer held. The drop marker and ExtraRow are
            // cleared.
            if (ClientRectangle.Contains(point) == true && ((gridElement is Row) == false) && ((gridElement is Cell) == false)
                && Control.MouseButtons != MouseButtons.Left)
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

        #endregion OnQueryContinueDrag()

        #region OnDragDrop()

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);

            // After the base drop processing, any drag state still marked active is reset.
            if (_inDrag)
            {
                CancelDrag();
            }
        }

        #endregion OnDragDrop()

        #region OnDragLeave()

        protected override void OnDragLeave(EventArgs e)
        {
            CancelDrag();

            base.OnDragLeave(e);
        }

        /// <summary>
        /// Resets all drag state: press point, flag, both drop markers and ExtraRow. Clearing
        /// DragRow and DragGroup each triggers a full repaint.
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

        #endregion OnDragLeave()

        #region OnEnterKey()

        private void OnEnterKey()
        {
            if (EnterKey != null)
            {
                EnterKey();
            }
        }

        #endregion OnEnterKey()

        #region OnDragOver()

        protected override void OnDragOver(DragEventArgs e)
        {
            var mousePoint = PointToClient(new Point(e.X, e.Y));
            VisualGridElement overItem = GetVisualGridElementAtPoint(mousePoint);

            // Hovering over empty space, a column header cell or the column header row refuses the
            // drop and clears the row marker before the base grid handles the event.
            if ((overItem == null) || (overItem is ColumnManagerCell) || (overItem is ColumnManagerRow))
            {
                e.Effect = DragDropEffects.None;
                DragRow = null;
            }

            base.OnDragOver(e);
        }

        #endregion OnDragOver()

        #endregion Main Methods

        #endregion Methods...

        #region IGridSearchParent Members

        public string SearchText
        {
            get
            {
                return (RS.FIND);
            }
        }

        /// <summary>
        /// Explicit interface members let GridSearch focus the grid and convert points to screen
        /// coordinates through the base Control methods.
        /// </summary>
        bool IGridSearchParent.Focus()
        {
            return base.Focus();
        }

        Point IGridSearchParent.PointToScreen(Point a)
        {
            return base.PointToScreen(a);
        }

        #endregion
    }
}
