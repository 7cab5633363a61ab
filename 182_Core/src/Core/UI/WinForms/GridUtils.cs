/*
 * Exports a DevExpress GridView to a new Excel workbook through Office interop, and reports
 * whether the export succeeded. SendToExcel picks the columns to export and writes a bold header
 * row. It fills a row-by-column object array cell by cell through FillCell, then writes that array
 * to the sheet in one assignment and shows Excel to the user. While it runs, the process culture
 * is switched to LCID 1033 and restored afterwards. ExcelExists is computed once from the
 * registry, so callers can check it before offering the export.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Core.Data.Res;
using Core.Sys;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using System.Reflection;

namespace Core.UI.WinForms {
    public class GridUtils {
	    /// <summary>
	    /// Prefix removed from the front of column captions before they are written as Excel
	    /// headers.
	    /// </summary>
	    public const string ALWAYS_HIDDEN_STRING = "AlwaysHidden";

        public static bool ExcelExists
        {
            get { return _excelExists; }
        }
        /// <summary>
        /// Evaluated once when the type is initialised, by checking the current user's class
        /// registration for the Excel automation object.
        /// </summary>
        private readonly static bool _excelExists = Registry.DoesPathExist(RegistryRootEnum.CurrentUser, "software\\classes\\Excel.Application");

        public static bool SendToExcel(GridView view)
        {
            return SendToExcel(view, false);
        }

        public static bool SendToExcel(GridView view, bool unbound)
        {
            return SendToExcel(view, unbound, null, null);
        }

        public static bool SendToExcel(GridView view, bool unbound, List<string> alwaysExportColumns, List<string> neverExportColumns)
        {
            return SendToExcel(view, unbound, alwaysExportColumns, neverExportColumns, null);
        }
		
        /// <summary>
        /// Returns false without starting Excel when the view is null or has no rows. The null
        /// column lists become empty lists so the filter below can call Contains on them.
        /// </summary>
        public static bool SendToExcel(GridView view, bool unbound, List<string> alwaysExportColumns, List<string> neverExportColumns, ITokenConverter convertTokens) {
            if(null == view || 0 == view.TotalRowCount)
                return false;

            if(null == alwaysExportColumns) 
                alwaysExportColumns = new List<string>();

            if(null == neverExportColumns) 
                neverExportColumns = new List<string>();

            CultureInfo cultImp = CultureInfo.CurrentCulture;
            Application xlApp = null;
            try {
                // A non-1033 culture marks the export as foreign: column ranges get text format
                // "@" and cells receive grid display text, so Excel does not reparse
                // locale-formatted values.
                bool foreign = (1033 != cultImp.LCID);
                Cultures.CurrentInfo = new CultureInfo(1033);

                xlApp = new Microsoft.Office.Interop.Excel.Application();
                xlApp.Visible = false;

                // Takes the first run of digits in Excel's version string as the major version,
                // for example "12.0" gives 12. Any value above 10 enables the string path in
                // FillCell.
                bool newVer = false;
                { // Check new version
                    int index = 0;
                    while(false == char.IsNumber(xlApp.Version[index]) && index < xlApp.Version.Length)
                        index++; 
                    if(index < xlApp.Version.Length) {
                        int first = index;
                        while(true == char.IsNumber(xlApp.Version[index]) && index < xlApp.Version.Length) 
                            index++;
                        int verNumber;
                        if(int.TryParse(xlApp.Version.Substring(first, index - first), out verNumber))
                            newVer = verNumber > 10;
                    }
                }

                Workbook wb = xlApp.Workbooks.Add(System.Reflection.Missing.Value);
                Worksheet ws = ((Worksheet)(wb.ActiveSheet));
               
                List<GridColumn> exportColumns = view.Columns.Cast<GridColumn>().Where(c => (c.VisibleIndex >= 0 || alwaysExportColumns.Contains(c.FieldName)) && false == neverExportColumns.Contains(c.FieldName)).ToList();
                int columnCount = exportColumns.Count;
                int rowCount = view.TotalRowCount;
                
                // The exported columns are the visible and always-export ones, less the never-export
                // ones; the array is sized by them.
                object[,] newData = new object[rowCount, columnCount];

                int outColIndex = 0;
                // In unbound mode, number formats come from ExcelField attributes on the
                // properties of the first row object. The column's FieldName is looked up as a
                // property name on that object.
                if(true == unbound) {
                    object dataObj = view.GetRow(0);
                    foreach(GridColumn gc in exportColumns) {
                        ws.Cells[1, outColIndex + 1] = GetExportCaption(gc);

                        bool fillDiv100 = false;
                        // Covers the data rows of this column only; sheet row 1 holds the header,
                        // so data runs from row 2 to rowCount + 1.
                        Range rng = ws.Range[ws.Cells[2, outColIndex + 1], ws.Cells[rowCount + 1, outColIndex + 1]];
                        if(true == foreign)
                            rng.NumberFormat = "@";
                        else {
                            PropertyInfo pi = dataObj.GetType().GetProperty(gc.FieldName);
                            if(pi != (PropertyInfo)null) {
                                object[] ofs = pi.GetCustomAttributes(typeof(ExcelField), false);
                                if(ofs.Length > 0) {
                                    ExcelField ef = (ExcelField)ofs[0];
                                    // Div100 columns are stored divided by 100, for example 25.0
                                    // becomes 0.25. Double and decimal values are scaled, and any
                                    // other type is copied unchanged.
                                    fillDiv100 = ef.Div100;
                                    rng.NumberFormat = ef.FormatString;
                                }
                            }
                        }
                        for(int i = 0; i < rowCount; i++) {
                            if(true == fillDiv100) {
                                object val;
                                if(true == foreign) {
                                    val = view.GetRowCellDisplayText(i, gc);
                                } else {
                                    val = view.GetRowCellValue(i, gc);
                                }
                                if(val is double) {
                                    double val2 = ((double)val) / 100.0;
                                    newData[i, outColIndex] = val2;
                                } else {
                                    if(val is decimal) {
                                        decimal val2 = ((decimal)val) / 100.0M;
                                        newData[i, outColIndex] = val2;
                                    } else {
                                        newData[i, outColIndex] = val;
                                    }
                                }
                            } else {
                                // Columns without Div100 use the same per-cell conversion as the
                                // bound path.
                                FillCell(view, i, outColIndex, gc, newData, newVer, foreign, convertTokens);
                            }
                        }
                        outColIndex++;
                    }
                } else {
                    foreach(GridColumn gc in exportColumns) {
                        ws.Cells[1, outColIndex + 1] = GetExportCaption(gc);

                        if(true == foreign) {
                            Range rng = ws.Range[ws.Cells[2, outColIndex + 1], ws.Cells[rowCount + 1, outColIndex + 1]];
                            rng.NumberFormat = "@";
                        }
                        for(int i = 0; i < rowCount; ++i)
                            FillCell(view, i, outColIndex, gc, newData, newVer, foreign, convertTokens);
                        outColIndex++;
                    }
                }
                // outColIndex now equals the number of exported columns, so this spans exactly the
                // header cells.
                Range head = ws.Range[ws.Cells[1, 1], ws.Cells[1, outColIndex]];
                head.Font.Bold = true;
                head.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                Range data= ws.Range[ws.Cells[2, 1], ws.Cells[rowCount + 1, outColIndex]];
                // Writes the whole array in one interop call instead of one call per cell.
                data.Value2 = newData;
                Range all = ws.Range[ws.Cells[1, 1], ws.Cells[1, outColIndex]];
                // AutoFit is applied to the full columns under the header cells, which sizes them
                // for the data rows as well.
                all.EntireColumn.AutoFit();


                xlApp.Visible = true;
                xlApp.UserControl = true;
            } catch(Exception e) {
                string msg = RS.CUI_EXCEL_EROR(e.Message);
                MessageBox.Warning(null, msg, null);
                return false;
            } finally {
                // Repeated here so that a partly built workbook is left visible and under user
                // control after an exception.
                if(xlApp != null) {
                    xlApp.Visible = true;
                    xlApp.UserControl = true;
                }
                Cultures.CurrentInfo = cultImp;
            }
            return true;
        }

		/// <summary>
		/// Uses an empty header when the column hides its caption. Removes the AlwaysHidden prefix,
		/// so "AlwaysHiddenTotal" becomes "Total".
		/// </summary>
		private static string GetExportCaption(GridColumn col) {
		    string res;
		    if(col.NoCaption) {
		        res = "";
		    } else {
		        res = (col.Caption);
		    }
		    if(res.StartsWith(ALWAYS_HIDDEN_STRING)) {
		        res = res.Substring(ALWAYS_HIDDEN_STRING.Length);
		    }
		    return (res);
		}

        private static void FillCell(GridView view, int row, int column, GridColumn col, object[,] data, bool newVer, bool foreign, ITokenConverter convertTokens) {
            // A column with a CustomFormat contributes its display text, so the checks below see a
            // string rather than the raw value.
            object cv = col.CustomFormat == null ? view.GetRowCellValue(row, col) : view.GetRowCellDisplayText(row, col);
            if(cv is bool) {
                // Booleans are written as an asterisk for true and an empty string for false.
                data[row, column] = (bool)cv ? "*" : "";
                return;
            }
            if(cv is string) {
                // Strings take this branch only when the Excel major version is above 10. They are
                // cut to 256 characters and passed through the optional token converter. With
                // older versions, strings fall through to the display-text cases below.
                if(newVer) {
                    string val = (string)cv;
                    if(val.Length > (256))
                        cv = val.Substring(0, 256);
                    if(convertTokens != null) {
                        cv = convertTokens.ConvertToken((string)cv);
                    }
                    data[row, column] = cv;
                    return;
                }
            }
            // Foreign exports, dates, XWDateTime values and enums are written as the grid's
            // formatted text.
            if(foreign || cv is DateTime || cv is XWDateTime || cv is Enum) {
                data[row, column] = view.GetRowCellDisplayText(row, col);
                return;
            }
            // Numeric values are kept as raw numbers so Excel can calculate with them and apply
            // column number formats.
            if(cv is Decimal || cv is Int32 || cv is float || cv is Double) {
                data[row, column] = cv;
                return;
            }
            // Any other type falls back to the grid's display text.
            data[row, column] = view.GetRowCellDisplayText(row, col);
        }
    }
}
