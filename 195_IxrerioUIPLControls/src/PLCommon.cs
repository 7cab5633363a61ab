/*
 * Shared static helpers for the controls in this namespace: they map screen types, data-path
 * element types, instance types and activity codes to resource strings, walk WinForms control
 * trees and tree views, and drive keyboard navigation and selection on DevExpress grid views. The
 * selection helpers work in pairs. A GetSelNFocus overload records the selected and focused rows
 * as display-text keys or row-object hash codes before the grid's data changes, and the matching
 * SetSelNFocus overload finds those keys again and reselects. GetGridSel and PostDelSel bracket a
 * deletion: the first returns the selected handles highest first plus a pivot handle, the second
 * deletes rows and refocuses near that pivot. The mutable shared state is the static ItemScr and
 * the two drop-row counts, which any caller can reassign.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using NetSpell.SpellChecker;
using Ixrerio.UI.Global;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.PLControls
{
    // Constants
    public class PLCommon
    {
        #region Static Variables

        /// <summary>
        /// One value shared by every control in the process, starting at Main; a change made by one
        /// screen is seen by all others.
        /// </summary>
        public static ItmScr ItemScr = ItmScr.Main;

        /* Activity */
        public static int SPT_DROP_ROWS = 18;
        /// <summary>
        /// These are mutable statics rather than consts, so callers can change the drop-down row
        /// counts at run time; both start at 18.
        /// </summary>
        public static int CMP_DROP_ROWS = 18;

        #endregion

        #region General Consts

        /// <summary>
        /// Public consts are copied into each calling assembly at compile time, so changing one of
        /// these values means recompiling the assemblies that use it.
        /// </summary>
        public const int EVENT_DELAY = 500;         // Key-type delay
        public const int REFRESH_DELAY = 100;       // After spelling fixup etc.
        public const int ROWHEIGHT = 17;            // Default row height for grid.
        public const int ADD_TRIES = 10;            // Number of tries to add item
        public const int ITEM_DEL_THRESHOLD = 20;   // Number of Items to begin delete protection.
        public const int DUPLICATE_THRESHOLD = 20;  // Number of Items to begin duplicate protection.

        #endregion

        #region Screen Names

        public static String TopItemLabel
        {
            get
            {
                // Read from the resource class on each access rather than cached in a field.
                return Ixrerio.Data.Res.RS.PL_CONTROLS_ITEMS;
            }
        }

        /* All Screen Names */
        public static String[] ScreenNames
        {
            // A new array is built on every get. Its order must match the numeric values of
            // ScreenType, because GetScrName indexes by (int)scr and GetScrType casts the found
            // index back to ScreenType. Adding a screen means inserting its name at the matching
            // position.
            get
            {
                return new String[] {  Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_NONE,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_PL_INFO,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_BURDEN_TAXES, 
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_SALES_TAXES,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_SALES_TAX_ITEM,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_EXCEPTIONS,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_EXCEPTION_ITEMS,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_SUP_EV_MAT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_SUP_EV_LABOR,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_SUP_EV_EQUIPMENT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_COMP_MAT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_COMP_LABOR,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_COMP_EQUIPMENT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_CAT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_ALL,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_FIND,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_ALL_PROP,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_HEADING,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_ITEM,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_ACT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_ACT_LINK,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_HEADING_ACT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_HEADING_ACT_LINK,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_ADD_ACT,
                                       Ixrerio.Data.Res.RS.PL_CONTROLS_SCR_LABOR_MINIMUM_GROUPS,
                                       ""};                                    
            }
        }
        /* Get a screen name */
        public static String GetScrName(ScreenType scr)
        {
            // Builds the whole name array for a single lookup; a ScreenType whose integer value
            // lies outside the array throws IndexOutOfRangeException.
            return ScreenNames[(int)scr];
        }
        /* Get the screen type from the screen name */
        public static ScreenType GetScrType(String scrName)
        {
            // Fetched once so the loop below does not rebuild the array on every pass.
            String[] scrs = ScreenNames;

            // Linear search with exact, case-sensitive comparison; if two resource strings were
            // equal, the lower index would win.
            for (int loop = 0; loop < scrs.Length; loop++)
            {
                if (scrName == scrs[loop])
                    return (ScreenType)loop;
            }

            // An unknown name maps to None rather than throwing.
            return ScreenType.None;
        }
        /* Get Screen type from datapath */
        public static ScreenType GetScrTypeFromDP(PL_DataPath dp,XactDoc doc)
        {
            PL_DataElement cur;
            // Only the last element of the path decides the screen; the earlier elements are not
            // looked at.
            dp.PeekLast(out cur);
            
            // A path that yields no last element is treated as the top level, so the info screen
            // is shown.
            if (cur == null)
                return ScreenType.PLInfo;

            // Juris and STax both open the sales-tax screen. Any element type not listed,
            // including future additions to PLDataType, gives None.
            switch (cur.Type)
            {
            case PLDataType.Itm: return ScreenType.Item;
            case PLDataType.Hdr: return ScreenType.Header;
            case PLDataType.Cat: return ScreenType.Cat;
            case PLDataType.CmpMat: return ScreenType.CmpMat;
            case PLDataType.CmpLab: return ScreenType.CmpLab;
            case PLDataType.CmpEqu: return ScreenType.CmpEqu;
            case PLDataType.SptMat: return ScreenType.SptMat;
            case PLDataType.SptLab: return ScreenType.SptLab;
            case PLDataType.SptEqu: return ScreenType.SptEqu;
            case PLDataType.Juris: return ScreenType.STax;
            case PLDataType.STax: return ScreenType.STax;
            case PLDataType.STaxItemList: return ScreenType.STaxList;
            case PLDataType.BTax: return ScreenType.BTax;
            case PLDataType.PL: return ScreenType.PLInfo;
            case PLDataType.LabMinGrp: return ScreenType.LaborMinimums;
            case PLDataType.ItmAct: return  ScreenType.ItemActivity;
            case PLDataType.HdrAct: return ScreenType.HeaderActivity;
            default: return ScreenType.None;
            }
        }

        public static String NEW_CMP_STR
        {
            get
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEWCMP;
            }
        }

        [NotNull]
        public static String NEW_LBR_MIN_STR
        {
            get
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEWLBRMIN;
            }
        }

        public static String NEW_ITM_STR
        {
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEWITM;
            }
            
        }
        public static String NEW_SPT_STR
        { 
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEWSPT;
            }
        }
        public static String NEW_CAT_STR
        { 
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_CAT;
            }
        }
        public static String NEW_JURIS_STR
        { 
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEW_JURIS;
            }
        }
        public static String NEW_TAX_STR
        { 
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEW_TAX;
            }
        }
        public static String NEW_BTAX_STR
        { 
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEW_LABOR_TAX;
        }
        }
        public static String NEW_TAX_LIST_STR
        { 
            get 
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEW_TAX_LIST;
            }
        }
        public static String NEW_EXCEPTION_LIST_STR
        {
            get
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEW_EXCEPTION_LIST;
            }
        }
        public static String NEW_EXCEPTION_ITEM_LIST_STR
        {
            get
            {
                return Ixrerio.Data.Res.RS.PL_CONTROLS_NEW_EXCEPTION_ITEM_LIST;
            }
        }
        #endregion  // Screen Names

        #region Control utilities
        
        /// <summary>
        /// Depth-first: each control's children are set before the control itself, so every control
        /// in the subtree carries the same Enabled value explicitly, not just the top ones.
        /// </summary>
        public static void EnableControls(Control.ControlCollection ctls, bool enable)
        {
            for (int loop = 0; loop < ctls.Count; loop++)
            {
                if (ctls[loop].HasChildren)
                {
                    EnableControls(ctls[loop].Controls, enable);
                }
                ctls[loop].Enabled = enable;
            }
        }

        /// <summary>
        /// Pre-order, depth-first search that returns the first control whose Name matches exactly
        /// (case-sensitive), checking a control before its children; it returns null when nothing
        /// matches.
        /// </summary>
        public static Control FindControl(Control.ControlCollection ctls, String ctlName)
        {
            for (int loop = 0; loop < ctls.Count; loop++)
            {
                if (ctls[loop].Name == ctlName)
                    return ctls[loop];
                if (ctls[loop].HasChildren)
                {
                    Control ctl = PLCommon.FindControl(ctls[loop].Controls, ctlName);
                    if (ctl != null)
                        return ctl;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the ActiveControl chain down through nested container controls. For example, a
        /// form whose active control is a user control hosting a focused text box yields the text
        /// box.
        /// </summary>
        public static Control GetActiveControl(Control pCtl)
        {
            Control ctl = pCtl;
            Control pActive;

            // The walk stops at a control that is not a container, one with no active control, one
            // whose active control is itself, or a CalcBox, which is returned as a whole instead
            // of its inner active control.
            while ((ctl is IContainerControl) &&
                   (pActive = ((IContainerControl)ctl).ActiveControl) != null &&
                    !pActive.Equals(ctl) &&
                    !(ctl is CalcBox))
            {
                ctl = pActive;
            }

            return ctl;
        }

        #endregion  // Control utilities

        #region List utilities

        /* ProcessKey - gridview */
        public static void ProcessEPKey(ref KeyEventArgs e, DevExpress.XtraGrid.Views.Grid.GridView gridView, int pageRows)
        {
            // Defaults to handled; only the Shift/default branch clears it, and F2 takes whatever
            // the grid reports.
            bool bHandled = true;

            switch (e.KeyCode)
            {
            case Keys.Down:
                // On the last row the focus stays put, but the key is still consumed and the row
                // is reselected.
                if ((gridView.FocusedRowHandle + 1) >= gridView.RowCount)
                    goto case Keys.None;  // Reselect, forced handled

                gridView.FocusedRowHandle++;

                // Keys.None is reached only through goto and serves as the shared tail that
                // collapses the selection to the focused row.
                goto case Keys.None;
            case Keys.Up:
                // On the first row (or with no focus) the focus stays put, but the key is still
                // consumed and the row is reselected.
                if (gridView.FocusedRowHandle <= 0)
                    goto case Keys.None;  // Reselect, forced handled

                gridView.FocusedRowHandle--;
                goto case Keys.None;

            case Keys.Next:
                {
                    // Page Down moves by pageRows and clamps to the last row; with focus on 10,
                    // pageRows 18 and 20 rows, 28 becomes 19.
                    int newRow = gridView.FocusedRowHandle + pageRows;

                    if (newRow >= gridView.RowCount)
                        newRow = gridView.RowCount - 1;

                    gridView.FocusedRowHandle = newRow;

                    goto case Keys.None;
                }
            case Keys.Prior:
                {
                    // Page Up moves back by pageRows and clamps at the top; with focus on 5 and
                    // pageRows 18, -13 becomes 0.
                    int newRow = gridView.FocusedRowHandle - pageRows;

                    if (newRow < 0)
                        newRow = 0;

                    gridView.FocusedRowHandle = newRow;
                    goto case Keys.None;
                }
            case Keys.Home:
                // Plain Home goes to default and is left unhandled, so an editor can still use it;
                // only Ctrl+Home jumps to the first row.
                if (!e.Control)
                    goto default;
                gridView.FocusedRowHandle = 0;
                goto case Keys.None;
            case Keys.End:
                // Plain End is likewise left unhandled; only Ctrl+End jumps to the last row.
                if (!e.Control)
                    goto default;
                gridView.FocusedRowHandle = gridView.RowCount - 1;
                goto case Keys.None;

            case Keys.F2:
                // Our view is keyed to gridcontrol
                gridView.GridControl.ReceiveKey(e);
                bHandled = e.Handled;
                break;

            case Keys.None:
                // Clearing first and then selecting only the focused row keeps every navigation
                // key in single-row selection.
                gridView.ClearSelection();
                gridView.SelectRow(gridView.FocusedRowHandle);
                break;

            // This is the Shift keyup, and stuff
            // that we don't process ...
            case Keys.Shift:
            default:
                bHandled = false;
                break;
            }
            // Written back on every path, so a false result also resets a Handled flag set earlier
            // by another handler.
            e.Handled = bHandled;
        }

        /* ProcessKey - grid selection keys */
        public static void ProcessGridKey(ref KeyEventArgs e, DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            // Starts unhandled, so keys without the required modifiers pass through to other
            // handlers.
            bool bHandled = false;

            switch (e.KeyCode)
            {
            case Keys.Home:
                // Select up to the top
                if (e.Control && e.Shift)
                {
                    // Ctrl+Shift+Home selects from row 0 through the row that had focus; with
                    // focus on 7, rows 0 to 7 end up selected and focus moves to 0.
                    int oldFocused = gridView.FocusedRowHandle;
                    gridView.FocusedRowHandle = 0;
                    gridView.ClearSelection();
                    gridView.SelectRange(gridView.FocusedRowHandle, oldFocused);
                    bHandled = true;
                }
                break;
            case Keys.End:
                // Select down to the bottom
                if (e.Control && e.Shift)
                {
                    // Ctrl+Shift+End selects from the row that had focus to the last row, and
                    // focus moves to that last row.
                    int oldFocused = gridView.FocusedRowHandle;
                    gridView.FocusedRowHandle = gridView.RowCount - 1;
                    gridView.ClearSelection();
                    gridView.SelectRange(oldFocused, gridView.FocusedRowHandle);
                    bHandled = true;
                }
                break;
            case Keys.A:
                // Select all
                if (e.Control)
                {
                    // Ctrl+A selects every row; Shift is not checked here.
                    gridView.SelectAll();
                    bHandled = true;
                }
                break;
            }
            e.Handled = bHandled;
        }

        // ClearGridNData, clearSort false
        public static void ClearGridNData(DevExpress.XtraGrid.Views.Grid.GridView gridView, Boolean clearSort)
        {
            // Selection is cleared and focus moved to row 0 before the data is emptied, so the
            // grid does not keep handles that point at rows about to disappear.
            gridView.ClearSelection();
            if (clearSort)
                gridView.ClearSorting();

            if (gridView.RowCount > 0)
                gridView.FocusedRowHandle = 0;

            // Only IList and DataTable sources are emptied in place; any other data source is left
            // as is, though the grid is still refreshed.
            if (gridView.DataSource is System.Collections.IList)
                ((System.Collections.IList)gridView.DataSource).Clear();
            else if (gridView.DataSource is DataTable)
                ((DataTable)gridView.DataSource).Clear();

            // The grid control re-reads its source so the emptied data shows at once.
            gridView.GridControl.RefreshDataSource();
        }
        // ClearGridNData, clearSort = false
        public static void ClearGridNData(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            // This overload keeps the current sort order.
            ClearGridNData(gridView, false);
        }
        public static bool GetGridSel(DevExpress.XtraGrid.Views.Grid.GridView gridView, out int[] selRows, out int count, out int handle)
        {
            // Returns the handles of the selected rows; with none selected, all outputs are zero
            // and the result is false.
            selRows = gridView.GetSelectedRows();

            // No items!
            if (selRows == null || 
                selRows.Length == 0)
            {
                count = 0;
                handle = 0;
                return false;
            }
           
            count = selRows.Length;

            // Sort and reverse
            Array.Sort(selRows);
            Array.Reverse(selRows);

            // Play pivots
            handle = gridView.FocusedRowHandle + 1;
            if (handle <= 0)
            {
                handle = selRows[0];
            }
            else if (handle >= gridView.RowCount)
            {
                // Past the end, the pivot steps back to the nearest unselected row: with 10 rows,
                // focus on 9 and rows 7 to 9 selected, 10 becomes 6.
                do
                {
                    --handle;
                }
                while (gridView.IsRowSelected(handle));
            }

            return true;
        }

        /// <summary>
        /// Expects removeRows highest first, as GetGridSel returns them, so each deletion leaves
        /// the handles still to delete unchanged.
        /// </summary>
        public static void PostDelSel(DevExpress.XtraGrid.Views.Grid.GridView gridView, int handle, List<int> removeRows)
        {
            // Remove marked items.
            foreach (int rr in removeRows)
            {
                // Move handle
                if (rr < handle)
                    --handle;

                gridView.DeleteRow(rr);
            }

            // Refresh ...
            ((DevExpress.XtraGrid.Views.Base.BaseView)gridView).GridControl.RefreshDataSource();
            gridView.ClearSelection();

            // Adjust focused ...
            if (gridView.RowCount > 0)
            {
                // Focus is adjusted only while rows remain; after deleting every row nothing is
                // focused or selected.
                int oldFocused = gridView.FocusedRowHandle;

                // Trim negs
                if (handle > gridView.RowCount - 1)
                    handle = gridView.RowCount - 1;

                // If focus already sits on the pivot, or the focused handle is -999999,
                // ResetFocusedRow is called instead of reassigning. A pivot of 0 falls through
                // both branches and leaves focus where the grid put it.
                if (oldFocused == handle || oldFocused == -999999)
                    gridView.ResetFocusedRow();
                else if (handle > 0)
                    gridView.FocusedRowHandle = handle;

                // Reselect ...
                gridView.SelectRow(gridView.FocusedRowHandle);

            }
        }
        // Get selection
        public static void GetSelNFocus(DevExpress.XtraGrid.Views.Grid.GridView gridView, String column, out String[] selRows, out String focusRow)
        {
            // Sanity
            if (gridView == null ||
                column == null || column.Length == 0 ||
                gridView.Columns.ColumnByFieldName(column) == null ||
                gridView.SelectedRowsCount == 0)
            {
                // Both outputs are null when the grid or column is missing or nothing is selected;
                // SetSelNFocus treats null selRows as "focus row 0".
                selRows = null;
                focusRow = null;
                return;
            }

            // Keys are the cells' display texts, not values, so rows with the same text in this
            // column cannot be told apart when the selection is restored.
            int[] rows = gridView.GetSelectedRows();
            int count = rows.Length;
            selRows = new String[count];

            DevExpress.XtraGrid.Columns.GridColumn gc = gridView.Columns.ColumnByFieldName(column);

            for (int loop = 0; loop < count; loop++)
            {
                selRows[loop] = gridView.GetRowCellDisplayText(rows[loop], gc);
            }
            focusRow = gridView.GetRowCellDisplayText(gridView.FocusedRowHandle, gc);
        }
        // Get selection keyed by several columns: each row's key is its display texts in those columns run together,
        // as SetSelNFocus(gridView, columns, ...) reads them back.
        public static void GetSelNFocus(DevExpress.XtraGrid.Views.Grid.GridView gridView, String[] columns, out String[] selRows, out String focusRow)
        {
            // Both outputs stay null on any bad input, including a field name that has no column.
            selRows = null;
            focusRow = null;
            if (gridView == null || columns == null || columns.Length == 0 || gridView.SelectedRowsCount == 0)
                return;

            DevExpress.XtraGrid.Columns.GridColumn[] gc = new DevExpress.XtraGrid.Columns.GridColumn[columns.Length];
            for (int loopC = 0; loopC < columns.Length; loopC++)
            {
                gc[loopC] = gridView.Columns.ColumnByFieldName(columns[loopC]);
                if (gc[loopC] == null)
                    return;
            }

            int[] rows = gridView.GetSelectedRows();
            selRows = new String[rows.Length];
            for (int loop = 0; loop < rows.Length; loop++)
                selRows[loop] = RowKey(gridView, rows[loop], gc);
            focusRow = RowKey(gridView, gridView.FocusedRowHandle, gc);
        }

        /// <summary>
        /// Texts are joined with no separator, so the columns "A","BC" and "AB","C" produce the
        /// same key "ABC".
        /// </summary>
        private static String RowKey(DevExpress.XtraGrid.Views.Grid.GridView gridView, int row, DevExpress.XtraGrid.Columns.GridColumn[] gc)
        {
            String val = "";
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in gc)
                val += gridView.GetRowCellDisplayText(row, c);
            return val;
        }
        /// <summary>
        /// Keys are hash codes of the row objects, for use with the int[] overload of SetSelNFocus.
        /// </summary>
        public static void GetSelNFocus(DevExpress.XtraGrid.Views.Grid.GridView gridView, out int[] selRows, out int focusRow)
        {
            // Sanity
            if (gridView == null ||
                gridView.RowCount == 0 ||
                gridView.SelectedRowsCount == 0 ||
                gridView.RowCount < gridView.SelectedRowsCount)
            { 
                // Nothing selected, an empty grid or more selected than present rows gives null
                // with focus 0.
                selRows = null;
                focusRow = 0;
                return;
            }

            int[] rows = gridView.GetSelectedRows();
            int count = rows.Length;
            selRows = new int[count];

            for (int loop = 0; loop < count; loop++)
            {
                // A row is recognised again only while its object returns the same hash code, so
                // this survives re-sorting or filtering of the same objects, not reloading new
                // ones.
                selRows[loop] = gridView.GetRow(rows[loop]).GetHashCode();
            }
            focusRow = gridView.GetRow(gridView.FocusedRowHandle).GetHashCode();
        }
        // Set selection (single)
        public static void SetSelNFocus(DevExpress.XtraGrid.Views.Grid.GridView gridView, String column, String[] selRows, String focusRow)
        {
            // Sanity
            if (gridView == null || 
                column == null || String.IsNullOrEmpty(column) ||
                gridView.Columns.ColumnByFieldName(column) == null ||
                gridView.RowCount == 0)
            { 
                // On bad input the existing selection and focus are left untouched.
                return;
            }

            // always clear out old selection
            gridView.ClearSelection();
            // Reassigned on every match, so it ends as the highest matched row, or 0 when nothing
            // matched.
            int firstRow = 0;

            DevExpress.XtraGrid.Columns.GridColumn gc = gridView.Columns.ColumnByFieldName(column);
            
            if (selRows != null)
            {
                int count = selRows.Length; 
                int rowCnt = gridView.RowCount;
                bool focused = false;

                // Stops scanning once every saved key has been counted and focus has been placed;
                // loopWill counts matched rows, so duplicate display texts also count toward it.
                for (int loopRow = 0, loopWill = 0; loopRow < rowCnt && (loopWill < count || !focused); loopRow++)
                {
                    String val = gridView.GetRowCellDisplayText(loopRow, gc);

                    bool seled = false;
                    // Each row is tested against every saved key until it is both selected and, if
                    // still pending, checked for focus.
                    for (int loopSel = 0; loopSel < count && (!seled || !focused); loopSel++)
                    {
                        if (!seled && val == selRows[loopSel])
                        {
                            gridView.SelectRow(loopRow);
                            firstRow = loopRow;
                            seled = true;
                            loopWill++;
                        }
                        if (!focused && val == focusRow)
                        {
                            // When focus is already on the row, ResetFocusedRow is called instead
                            // of assigning the same handle again.
                            if (gridView.FocusedRowHandle == loopRow)
                                gridView.ResetFocusedRow();
                            else
                                gridView.FocusedRowHandle = loopRow;
                            focused = true;
                        }
                    }
                }
                // If the focus key was not found, focus goes to the highest matched row, or row 0.
                // For example, with rows "A","B","C", selRows {"B"} and focus "Z", row 1 is
                // selected and focused. An empty selRows array matches nothing, so row 0 is
                // focused.
                if (!focused)
                {
                    if (gridView.FocusedRowHandle == firstRow)
                        gridView.ResetFocusedRow();
                    else
                        gridView.FocusedRowHandle = firstRow;
                    gridView.SelectRow(gridView.FocusedRowHandle);
                }
            }
            else
            {              
                // With no saved selection, focus and selection fall back to the first row.
                if (gridView.FocusedRowHandle == 0)
                    gridView.ResetFocusedRow();
                else
                    gridView.FocusedRowHandle = 0;
                    
                gridView.SelectRow(gridView.FocusedRowHandle);
            }
        }
        // Set selection (single)
        public static void SetSelNFocus(DevExpress.XtraGrid.Views.Grid.GridView gridView, String[] columns, String[] selRows, String focusRow)
        {
            // Sanity
            if (gridView == null ||
                columns == null || columns.Length == 0 ||
                gridView.RowCount == 0)
            {
                // Returns before the selection is cleared, so a null or empty column list leaves
                // the grid unchanged.
                return;
            }

            // always clear out old selection
            gridView.ClearSelection();
            int firstRow = 0;

            int colCnt = columns.Length;
            DevExpress.XtraGrid.Columns.GridColumn[] gc = new DevExpress.XtraGrid.Columns.GridColumn[colCnt];
            for (int loopC = 0; loopC < colCnt; loopC++)
            {
                gc[loopC] = gridView.Columns.ColumnByFieldName(columns[loopC]);
                // Here the selection has already been cleared, so an unknown field name returns
                // with nothing selected or refocused.
                if (gc[loopC] == null)
                    return;
            }

            if (selRows != null)
            {
                int count = selRows.Length;
                int rowCnt = gridView.RowCount;
                bool focused = false;

                int loopWill;

                // Same matching as the single-column overload, but each row's key is its columns'
                // display texts joined in order, like RowKey in GetSelNFocus.
                for (int loopRow = loopWill = 0; loopRow < rowCnt && (loopWill < count || !focused); loopRow++)
                {
                    String val = "";
                    for (int loopC = 0; loopC < colCnt; loopC++)
                        val += gridView.GetRowCellDisplayText(loopRow, gc[loopC]);

                    bool seled = false;
                    for (int loopSel = 0; loopSel < count && (!seled || !focused); loopSel++)
                    {
                        if (!seled && val == selRows[loopSel])
                        {
                            gridView.SelectRow(loopRow);
                            firstRow = loopRow;
                            seled = true;
                            loopWill++;
                        }
                        // The focus key is compared only inside the inner loop, which does not run
                        // when selRows is empty.
                        if (!focused && val == focusRow)
                        {
                            if (gridView.FocusedRowHandle == loopRow)
                                gridView.ResetFocusedRow();
                            else
                                gridView.FocusedRowHandle = loopRow;
                            focused = true;
                        }
                    }
                }
                // Unfound focus falls back to the highest matched row, or row 0.
                if (!focused)
                {
                    if (gridView.FocusedRowHandle == firstRow)
                        gridView.ResetFocusedRow();
                    else
                        gridView.FocusedRowHandle = firstRow;
                    gridView.SelectRow(gridView.FocusedRowHandle);
                }
            }
            else
            {
                if (gridView.FocusedRowHandle == 0)
                    gridView.ResetFocusedRow();
                else
                    gridView.FocusedRowHandle = 0;
                    
                gridView.SelectRow(gridView.FocusedRowHandle);
            }
        }

        // Set selection (single)
        public static void SetSelNFocus(DevExpress.XtraGrid.Views.Grid.GridView gridView, int[] selRows, int focusRow)
        {
            // Sanity
            if (gridView == null || gridView.RowCount == 0)
            { 
                // Only an empty or null grid aborts; other input continues past this point.
                return;
            }

            // always clear out old selection
            gridView.ClearSelection();
            int firstRow = 0;

            if (selRows != null)
            {
                int count = selRows.Length;
                int rowCnt = gridView.RowCount;
                bool focused = false;

                for (int loopRow = 0, loopWill = 0; loopRow < rowCnt && (loopWill < count || !focused); loopRow++)
                {
                    // Hash of the row object, compared with values saved by the int[] overload of
                    // GetSelNFocus.
                    int realHash = ((object)gridView.GetRow(loopRow)).GetHashCode();

                    bool seled = false;
                    for (int loopSel = 0; loopSel < count && (!seled || !focused); loopSel++)
                    {
                        if (!seled && realHash == selRows[loopSel])
                        {
                            gridView.SelectRow(loopRow);
                            firstRow = loopRow;
                            seled = true;
                            loopWill++;
                        }
                        if (!focused && realHash == focusRow)
                        {
                            if (gridView.FocusedRowHandle == loopRow)
                                gridView.ResetFocusedRow();
                            else
                                gridView.FocusedRowHandle = loopRow;
                            focused = true;
                        }
                    }
                }
                // Unfound focus falls back to the highest matched row, or row 0.
                if (!focused)
                {
                    if (gridView.FocusedRowHandle == firstRow)
                        gridView.ResetFocusedRow();
                    else
                        gridView.FocusedRowHandle = firstRow;
                    gridView.SelectRow(gridView.FocusedRowHandle);
                }
            }
            else
            {
                // With no saved hashes, focus and selection go to the first row.
                if (gridView.FocusedRowHandle == 0)
                    gridView.ResetFocusedRow();
                else
                    gridView.FocusedRowHandle = 0;
                    
                gridView.SelectRow(gridView.FocusedRowHandle);
            }
        }
        #endregion  // List utilities

        #region Combo Utilities

        // Match combo.
        public static int GetSelIdx(ComboBox.ObjectCollection cmb, String itm)
        {
            // Exact match of the whole item text.
            return GetSelIdx(cmb, itm, false); 
        }
        public static int GetSelIdx(ComboBox.ObjectCollection cmb, String itm, bool partial)
        {
            // -1 means no match; it is also returned for a null collection or a null or empty
            // search text.
            int cmbIdx = (-1);

            // Sanity
            if (cmb == null || itm == null || itm.Length == 0)
                return cmbIdx;

            // Now scan
            for (int loop = 0; loop < cmb.Count; loop++)
            {
                // Partial mode is a prefix test using culture-sensitive, case-sensitive IndexOf;
                // the first item wins. With items "Box","Bag", "Ba" gives 1 in partial mode and -1
                // in exact mode.
                if (partial ? cmb[loop].ToString().IndexOf(itm) == 0 : cmb[loop].ToString() == itm)
                {
                    cmbIdx = loop;
                    break;
                }
            }

            return cmbIdx;
        }
        // ComboBoxItems
        public static int GetSelIdx(DevExpress.XtraEditors.Controls.ComboBoxItems cmb, String itm)
        {
            return GetSelIdx(cmb, itm, false);
        }
        public static int GetSelIdx(DevExpress.XtraEditors.Controls.ComboBoxItems cmb, String itm, bool partial)
        {
            int cmbIdx = (-1);

            // Sanity
            if (cmb == null || itm == null || itm.Length == 0)
                return cmbIdx;

            // Now scan
            for (int loop = 0; loop < cmb.Count; loop++)
            {
                // Same matching as the WinForms version, but on each item's Value text.
                if (partial ? cmb[loop].Value.ToString().IndexOf(itm) == 0 : cmb[loop].Value.ToString() == itm)
                {
                    cmbIdx = loop;
                    break;
                }
            }

            return cmbIdx;
        }
        // Get string
        public static String GetSelStr(ComboBox.ObjectCollection cmb, int itm)
        {
            return GetSelStr(cmb, itm, false);
        }
        public static String GetSelStr(ComboBox.ObjectCollection cmb, int itm, bool includeDef)
        {
            // An index outside 0..Count-1 or a null collection returns an empty string instead of
            // throwing.
            String str = "";

            // Sanity
            if (cmb == null || itm < 0 || itm >= cmb.Count)
                return str;

            // get it
            str = cmb[itm].ToString();

            // get out default ...
            if (!includeDef)
            {
                // Removes only the first occurrence of PLConst.Def, found case-insensitively by
                // lowercasing both strings; surrounding spaces stay, so "Box M" becomes "Box " for
                // a marker M.
                String def = PLConst.Def.ToLower();
                int idx = str.ToLower().IndexOf(def);
                if (idx >= 0)
                    str = str.Remove(idx, def.Length);
            }

            return str;
        }
        // ComboBoxItems
        public static String GetSelStr(DevExpress.XtraEditors.Controls.ComboBoxItems cmb, int itm)
        {
            return GetSelStr(cmb, itm, false);
        }
        public static String GetSelStr(DevExpress.XtraEditors.Controls.ComboBoxItems cmb, int itm, bool includeDef)
        {
            String str = "";

            // Sanity
            if (cmb == null || itm < 0 || itm >= cmb.Count)
                return str;

            // get it
            str = cmb[itm].Value.ToString();

            // get out default ...
            if (!includeDef)
            {
                // Same stripping as the WinForms overload, applied to the item's Value text.
                String def = PLConst.Def.ToLower();
                int idx = str.ToLower().IndexOf(def);
                if (idx >= 0)
                    str = str.Remove(idx, def.Length);
            }

            return str;
        }
        
        // Match simple array.
        public static bool InArray(int[] intArr, int val)
        {
            // Linear scan of the whole array; a null array throws.
            for (int i = 0; i < intArr.Length; ++i)
            {
                if (intArr[i] == val)
                    return true;
            }
            return false;
        }

        #endregion // Combo Utilities

        #region Activity utilities

        // Get reference to activity ...
        public static String GetShortActName(String act)
        {
            // Maps the single-character activity codes to short captions; any other code,
            // including null, gives an empty string.
            if (act == "+")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_REPLACE;
            else if (act == "-")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_REMOVE;
            else if (act == "R")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_RESET;
            else if (act == "I")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_INSTALL;
            else if (act == "M")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_MATERIAL;

            return "";
        }
        /* GetActName */
        public static String GetActName(String act)
        {
            // Same codes as GetShortActName, but "R", "I" and "M" map to longer captions; unknown
            // codes give an empty string.
            if (act == "+")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_REPLACE;
            else if (act == "-")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_REMOVE;
            else if (act == "R")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_DETACH_RESET;
            else if (act == "I")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_INSTALL_ONLY;
            else if (act == "M")
                return Ixrerio.Data.Res.RS.PL_CONTROLS_MAT_ONLY;

            return "";
        }
        
        // Get the last key
        public static String GetLastKey(PL_DataPath dp)
        {
            // An empty path yields an empty string.
            String retKey = "";
            PL_DataElement cur;

            // Walks from the first element to the end and keeps the key of the last element seen.
            if (dp.PeekFirst(out cur))
            {
                retKey = cur.Key;

                while (dp.PeekNext(out cur))
                {
                    retKey = cur.Key;
                }
            }
            return retKey;
        }
        // Get the Type for the last key
        public static PLDataType GetLastType(PL_DataPath dp)
        {
            // An empty path yields the PLDataType value 0.
            PLDataType retType = 0;
            PL_DataElement cur;

            if (dp.PeekFirst(out cur))
            {
                retType = cur.Type;

                while(dp.PeekNext(out cur))
                {
                    retType = cur.Type;
                }
            }
            return retType;
        }

        // Get the Screen from the Act and isHeading arguments
        public static ScreenType GetDefActScrType(bool isHeading, String act)
        {
            // Only isHeading chooses between the heading and item activity screens.
            if (isHeading) return ScreenType.HeaderActivity;
            return ScreenType.ItemActivity;
        }
        // Same but from string.
        public static ItmScr GetItmScrFromAct(String act)
        {
            // "I", "M" and any unknown code all map to the Main item screen.
            if (act == "+") return ItmScr.Replace;
            else if (act == "-") return ItmScr.Remove;
            else if (act == "R") return ItmScr.Reset;
            return ItmScr.Main;
        }
        #endregion // Activity Utilities

        #region Treeview utilities

        // Default Treenode/Tag completion
        public static TreeNode GetNodeWithTag(TreeNode node, Object tag)
        {
            // Searches in tree order from node to the end of the whole tree, not just node's
            // subtree, by stepping with GetNextNode; each step adds one level of recursion.
            if (node == null)
                    return null;
                       
            // tag must not be null, since Equals is called on it; node.Tag may be null.
            if (tag.Equals(node.Tag))
                return node;

            return GetNodeWithTag(PLCommon.GetNextNode(node), tag);
        }
        // Default node incrementor.
        public static TreeNode GetNextNode(TreeNode node)
        {
            // if first node has children, use that.
            if (node.Nodes.Count > 0)
                return node.Nodes[0];

            // if node has next that's it.
            if (node.NextNode != null)
                return node.NextNode;

            // now go up the tree till we can't any more
            while (true)
            {
                // no parent, we're done.
                if (node.Parent == null)
                    return null;

                // if parent has next use thaat
                if (node.Parent.NextNode != null)
                    return node.Parent.NextNode;

                // else go up.
                node = node.Parent;
            }
        }

        #endregion  // Treeview utilities

        #region PLSearchField consumers
        
        // Get control name from field
        public static String GetCtlNameFromField(PLSearchField field)
        {
            // Maps a search field to the Name of the control that edits it, as used with
            // FindControl; an empty string means the field has no editing control.
            switch (field)
            {
            case PLSearchField.Code:
                // Code and RelCode both resolve to the same code editor.
                return "_codeEdit";

            case PLSearchField.Cat:
                return "_cat";

            case PLSearchField.Sel:
                return "_sel";

            case PLSearchField.RelCode:
                return "_codeEdit";

            case PLSearchField.Name:
                return "_name";

            case PLSearchField.Desc:
                return "_descEdit";

            // for info only
            case PLSearchField.PctTotal:
            case PLSearchField.PctLabor:
            case PLSearchField.PctMaterial:
            case PLSearchField.PctEquip:
            case PLSearchField.SumTotal:
            case PLSearchField.SumLabor:
            case PLSearchField.SumMaterial:
            case PLSearchField.SumEquip:
                // Percentage and sum fields are display-only and have no control.
                return "";

            case PLSearchField.Calc:
                return "_calc";

            case PLSearchField.All:
            case PLSearchField.Heading:
            case PLSearchField.Item:
            case PLSearchField.Act:
            case PLSearchField.ActLink:
            case PLSearchField.AddAct:
            case PLSearchField.RelDesc:
            case PLSearchField.RelHID:
            case PLSearchField.RelMinimumHID:
            case PLSearchField.RelHas:
                return "";


            case PLSearchField.Rate:
                return "_rateEdit";
            case PLSearchField.Std:
            case PLSearchField.Overtime:
            case PLSearchField.Premium:
            case PLSearchField.Priority:
                return "";

            case PLSearchField.Base:
                return "_base";

            case PLSearchField.Result:
                return "_result";

            case PLSearchField.Unit:
            case PLSearchField.Data:
            case PLSearchField.Multiply:
                return "";
            default:
                return "";
            }
        }

        #endregion // PLSearchField consumers
        #region PLInstanceType consumers

        public static String GetInstanceName(PLInstanceType ins)
        {
            // Values without a case fall back to the enum member's own name instead of a localized
            // caption.
            switch (ins)
            {
            case PLInstanceType.PL:       return Ixrerio.Data.Res.RS.PL_CONTROLS_PL_INFO;
            case PLInstanceType.BurdenTax:   return Ixrerio.Data.Res.RS.PL_CONTROLS_GLOBAL_BURDEN;
            case PLInstanceType.LaborComponentBurdens:  return Ixrerio.Data.Res.RS.PL_CONTROLS_TRADE_BURDEN;
            case PLInstanceType.SalesTax:     return Ixrerio.Data.Res.RS.PL_CONTROLS_SALES_TAX;
            case PLInstanceType.SalesTaxItemList: return Ixrerio.Data.Res.RS.PL_CONTROLS_SALES_TAX_LIST;
            case PLInstanceType.Juris: return Ixrerio.Data.Res.RS.PL_CONTROLS_JURISDICTION;
            case PLInstanceType.Category:     return Ixrerio.Data.Res.RS.PL_CONTROLS_CATEGORY;
            case PLInstanceType.CmpMat:      return Ixrerio.Data.Res.RS.PL_CONTROLS_MAT_COMP;
            case PLInstanceType.CmpLab:      return Ixrerio.Data.Res.RS.PL_CONTROLS_LABOR_COMP;
            case PLInstanceType.CmpEqu:      return Ixrerio.Data.Res.RS.PL_CONTROLS_EQUIP_COMP;
            case PLInstanceType.SptMat:     return Ixrerio.Data.Res.RS.PL_CONTROLS_MAT_SUP_EVENT;
            case PLInstanceType.SptLab:     return Ixrerio.Data.Res.RS.PL_CONTROLS_LABOR_SUP_EVENT;
            case PLInstanceType.SptEqu:     return Ixrerio.Data.Res.RS.PL_CONTROLS_EQUP_SUP_EVENT;
            case PLInstanceType.Header:       return Ixrerio.Data.Res.RS.PL_CONTROLS_ITEM_HEADING;
            case PLInstanceType.HeaderActivity: return Ixrerio.Data.Res.RS.PL_CONTROLS_HEADING_ACT;
            case PLInstanceType.Item:         return Ixrerio.Data.Res.RS.PL_CONTROLS_ITEM;
            case PLInstanceType.ItemActivity: return Ixrerio.Data.Res.RS.PL_CONTROLS_ACT;
            default:                          return ins.ToString();
            }
        }
        // Abbreviated names
        public static String GetInstanceAbbr(PLInstanceType ins)
        {
            // Abbreviated captions; unmapped values fall back to the enum member name, as in
            // GetInstanceName.
            switch (ins)
            {
            case PLInstanceType.PL:             return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_PL_INFO;
            case PLInstanceType.BurdenTax:         return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_GLOBAL_BURDEN;
            case PLInstanceType.LaborComponentBurdens:        return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_TRADE_BURDEN;
            case PLInstanceType.SalesTax:           return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_SALES_TAX;
            case PLInstanceType.SalesTaxItemList:       return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_TAX_LIST;
            case PLInstanceType.Juris:       return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_JURIS;
            case PLInstanceType.Category:           return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_CAT;
            case PLInstanceType.CmpMat:            return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_MAT_COMP;
            case PLInstanceType.CmpLab:            return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_LAB_COMP;
            case PLInstanceType.CmpEqu:            return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_EQU_COMP;
            case PLInstanceType.SptMat:           return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_MAT_SUP_EV;
            case PLInstanceType.SptLab:           return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_LAB_SUP_EV;
            case PLInstanceType.SptEqu:           return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_EQU_SUP_EV;
            case PLInstanceType.Header:             return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_HEADING;
            case PLInstanceType.HeaderActivity:     return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_HEADING_ACT;
            case PLInstanceType.Item:               return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_ITEM;
            case PLInstanceType.ItemActivity:       return Ixrerio.Data.Res.RS.PL_CONTROLS_ABBREV_ACT;
            default:                                return ins.ToString();
            }
        }

        #endregion  // PLInstanceType consumers

        #region Stupid Hotkey Utilities ...

        // De-hotkey string os we can display
        // it.   (ie: ampersand)
        public static String DeHotKey(String str)
        {
            // Replace "&" with "&&"
            int pos = 0;
            // pos is where the next search starts; each ampersand pair is skipped as a unit.
            int found = 0;

            // Strings are immutable, so each Remove/Insert builds a new string and the input is
            // unchanged; a null input throws at the Length check.
            String retStr = str;

            // Doubles each lone '&' so WinForms shows it literally instead of as a mnemonic: "A&B"
            // becomes "A&&B", "A&&B" stays, and "&&&" becomes "&&&&".
            while (pos < retStr.Length)
            {
                found = retStr.IndexOf('&', pos);
                if (found < 0)
                    break;

                // Only copy if it's not already there.
                if (retStr.IndexOf("&&", found) != found)
                {
                    // The single '&' is replaced by "&&", making the string one character longer.
                    retStr = retStr.Remove(found, 1);
                    retStr = retStr.Insert(found, "&&");
                }

                // Jumps past the pair in both cases, so a doubled ampersand is never doubled
                // again.
                pos = found + "&&".Length;
            }

            return retStr;
        }

        #endregion  // Stupid Hotkey Utilities

        #region String Parser Utilities (former component ...)
            // Parse a string.
            // If it doesn't match simple ... return false
        public static bool ParseUnit(String full, out String unit, out String desc)
        {
            // Parse it ...!m / Each - Cubic Meter
            const String DELIM = " - ";

            // Splits at the first " - " only; "EA - Each - Box" gives unit "EA" and desc "Each -
            // Box".
            int pos = full.IndexOf(DELIM);

            // pos > 0 requires a non-empty unit, so text starting with the delimiter fails like
            // text without it.
            if (pos > 0)
            {
                unit = full.Substring(0, pos);
                desc = full.Substring(pos + DELIM.Length);

                return true;
            }

            // On failure both outputs are empty strings, never null.
            unit = "";
            desc = "";

            return false;
        }
        #endregion   // String Parser

        #region Translation Utilities
        public static String[] TranslateHdrChainToDisplay(String[] chain, IXm8State xm8State)
        {
            // A null or empty chain is returned as the same reference, not copied.
            if (chain == null || chain.Length == 0)
                return chain;

            int cCount = chain.Length;
            String[] retArray = new String[cCount];

            for (int loop = 0; loop < cCount; loop++)
                retArray[loop] = ((Core.Interface.ITables.Translator)xm8State.Translator).CatCodeToDisplay(chain[loop]);

            return retArray;
        }
        public static String[] TranslateHdrChainFromDisplay(String[] chain, IXm8State xm8State)
        {
            // A null or empty chain comes back unchanged, as in TranslateHdrChainToDisplay.
            if (chain == null || chain.Length == 0)
                return chain;

            int cCount = chain.Length;
            String[] retArray = new String[cCount];

            for (int loop = 0; loop < cCount; loop++)
                retArray[loop] = ((Core.Interface.ITables.Translator)xm8State.Translator).CatCodeFromDisplay(chain[loop]);

            return retArray;
        }


        #endregion // Translation Utilities
    }
}
