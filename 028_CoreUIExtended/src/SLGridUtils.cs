/*
 * Exports the rows and columns of a Telerik grid view to Excel. SendToExcel picks one of two
 * paths. When the registry check finds the Excel.Application class registered, it drives an Excel
 * instance through COM interop and fills a worksheet from an in-memory value array. Otherwise it
 * asks for a file name and writes a workbook that ExcelUtils builds from a header-plus-rows array.
 * Both paths choose columns with the same filter (visible or always-exported, and not
 * never-exported), take captions from GetExportCaption, and turn each row's values into cells
 * through FillCell, which reads them from rows that implement IExcelExportable.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Microsoft.Win32;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using System.Globalization;
using OfficeInterop = Microsoft.Office.Interop.Excel;
using Core.Sys;

namespace Core.UI.Extended
{
    public class SLGridUtils
    {
        /// <summary>
        /// Prefix a column header may carry; GetExportCaption strips it so it never appears in an
        /// exported caption.
        /// </summary>
        public const string ALWAYS_HIDDEN_STRING = "AlwaysHidden";
        /// <summary>
        /// Evaluated once, when the class is first used, so the choice between the COM path and the
        /// file path stays fixed for the life of the process.
        /// </summary>
        public static readonly bool ExcelExists = Core.Sys.Registry.DoesPathExist(RegistryRootEnum.ClassesRoot, @"Excel.Application");

        /// <summary>
        /// Returns true when the COM export succeeded or a file was chosen, and false when the
        /// dialog was cancelled or the COM export failed. If view is null on the file path, nothing
        /// is written to the chosen file, yet the method still returns true.
        /// </summary>
        public static bool SendToExcel([CanBeNull] GridViewDataControl view, bool unbound = false, List<string> alwaysExportColumns = null, List<string> neverExportColumns = null)
        {
            if (ExcelExists)
            {
                // The COM path shows its own warnings and leaves Excel open for the user to save
                // or close.
                return SendToExcelCOM(view, unbound, null, null);
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "Book1";
            saveFileDialog.DefaultExt = ".xls";
            saveFileDialog.Filter = "Excel Files | *.xls";
            // ShowDialog returns a nullable bool, and only an explicit true means the user
            // confirmed a file.
            var res = saveFileDialog.ShowDialog();
            if (res != null
                && res.Value)
            {
                // The using block disposes the stream even if building the workbook throws.
                using (var excelStream = saveFileDialog.OpenFile())
                {
                    var data = ToArray(view, alwaysExportColumns, neverExportColumns);
                    if (data != null)
                    {
                        // ToArray puts the captions in row 0, so the workbook gets one header row
                        // followed by the grid rows.
                        byte[] excelDoc = ExcelUtils.CreateWorkbook(new ExcelWorksheetDoc(data, true));
                        excelStream.Write(excelDoc, 0, excelDoc.Length);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds one object[rows, columns] array and assigns it to a single range at the end, so
        /// Excel receives all cell values in one call instead of one call per cell. Any exception
        /// raised while talking to Excel is shown in a warning box and turned into false.
        /// </summary>
        private static bool SendToExcelCOM(GridViewDataControl view, bool unbound, List<string> alwaysExportColumns, List<string> neverExportColumns)
        {            
            if (!ExcelExists)
            {
                MessageBoxOld.Warning(null, RS.EXCEL_NOT_FOUND);
                return false;
            }
            if (view == null)
                return false;
            if (alwaysExportColumns == null)
                alwaysExportColumns = new List<string>();
            if (neverExportColumns == null)
                neverExportColumns = new List<string>();
            OfficeInterop.Application excel = null;
            // When true, every exported data column is given the text format "@", so Excel keeps
            // the strings from FillCell as text instead of reinterpreting them under the current
            // culture's number rules.
            bool decimalIsComma = (CultureInfo.CurrentCulture.LCID != 1033);
            try
            {
                // Creates the COM server from a fixed class id and keeps it hidden while the sheet
                // is filled.
                excel = (OfficeInterop.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.Visible = false;

                // Reads the first run of digits in the version string, after skipping any
                // non-digits before it. For example, "14.0" gives 14, so newVer is true, while
                // "10.0" gives 10 and newVer stays false. A string with no digits also leaves
                // newVer false.
                bool newVer = false;
                string version = excel.Version;
                int pos = 0;
                while (pos < version.Length && !char.IsNumber(version[pos]))
                    pos++;
                if (pos < version.Length)
                {
                    int start = pos;
                    while (pos < version.Length && char.IsNumber(version[pos]))
                        pos++;
                    int majorVersion;
                    if (int.TryParse(version.Substring(start, pos - start), out majorVersion))
                        newVer = majorVersion > 10;
                }

                OfficeInterop._Workbook workbook = excel.Workbooks.Add(Missing.Value);
                OfficeInterop._Worksheet worksheet = (OfficeInterop._Worksheet)workbook.ActiveSheet;

                // columnIndex counts visible columns and sets the second dimension of data.
                int columnIndex = 0;
                foreach (GridViewColumn col in view.Columns)
                    if (col.IsVisible)
                        columnIndex++;
                int rowCount = view.Items.Count;
                var data = new object[rowCount, columnIndex];

                int colIndex = 0;
                // In the unbound path, the first row's runtime type is searched for a property
                // named after the column. An ExcelField attribute on that property supplies the
                // number format and whether values are divided by 100.
                if (unbound)
                {
                    object dataRow0 = view.Items[0];
                    foreach (GridViewColumn col in view.Columns)
                    {
                        if (col.IsVisible ||
                            alwaysExportColumns.Contains(col.UniqueName))
                            if (!neverExportColumns.Contains(col.UniqueName))
                            {
                                // Headers go in worksheet row 1 and data starts at row 2, so each
                                // column range spans rows 2 to rowCount + 1.
                                worksheet.Cells[1, colIndex + 1] = GetExportCaption(col);
                                var div100 = false;
                                OfficeInterop.Range colRange = worksheet.Range[worksheet.Cells[2, colIndex + 1], worksheet.Cells[rowCount + 1, colIndex + 1]];
                                if (decimalIsComma)
                                {
                                    colRange.NumberFormat = "@";
                                }
                                else
                                {
                                    // The property is looked up only when decimalIsComma is false,
                                    // so under any other culture no ExcelField format or division
                                    // is applied.
                                    var prop = dataRow0.GetType().GetProperty(col.UniqueName);
                                    if (prop != null)
                                    {
                                        object[] attrs = prop.GetCustomAttributes(typeof(ExcelField), false);
                                        if (attrs.Length > 0)
                                        {
                                            var fieldExcellAttrib = (ExcelField)attrs[0];
                                            div100 = fieldExcellAttrib.Div100;
                                            colRange.NumberFormat = fieldExcellAttrib.FormatString;
                                        }
                                    }
                                }
                                for (int row = 0; row < view.Items.Count; row++)
                                {
                                    var dataRow = view.Items[row] as IExcelExportable;
                                    // With Div100 set, double and decimal values are divided by
                                    // 100 and stay numeric, so 1250.0 becomes 12.5. Values of any
                                    // other type are stored unchanged.
                                    if (div100)
                                    {
                                        var colVal = dataRow.GetColVal(col.UniqueName);
                                        if (colVal is double)
                                        {
                                            double dbl = (double)colVal / 100;
                                            data[row, colIndex] = dbl;
                                        }
                                        else
                                        if (colVal is decimal)
                                        {
                                            var dec = (decimal)colVal / 100;
                                            data[row, colIndex] = dec;
                                        }
                                        else
                                            data[row, colIndex] = colVal;
                                    }
                                    else
                                        FillCell(dataRow, row, colIndex, col, data, newVer);
                                }
                                // colIndex advances only for exported columns, which keeps the
                                // data array and the worksheet columns aligned.
                                colIndex++;
                            }
                    }
                } //if unbound
                else
                    foreach (GridViewColumn col in view.Columns)
                    {
                        if (col.IsVisible ||
                            alwaysExportColumns.Contains(col.UniqueName))
                            if (!neverExportColumns.Contains(col.UniqueName))
                            {
                                worksheet.Cells[1, colIndex + 1] = GetExportCaption(col);

                                if (decimalIsComma)
                                {
                                    OfficeInterop.Range colRange = worksheet.Range[worksheet.Cells[2, colIndex + 1], worksheet.Cells[rowCount + 1, colIndex + 1]];
                                    colRange.NumberFormat = "@";
                                }
                                for (int row = 0; row < view.Items.Count; row++)
                                {
                                    var dataRow = view.Items[row] as IExcelExportable;
                                    FillCell(dataRow, row, colIndex, col, data, newVer);
                                }
                                colIndex++;
                            }
                    }

                // colIndex now equals the number of exported columns, so row 1 from column 1 to
                // colIndex covers every header.
                OfficeInterop.Range headerRange = worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[1, colIndex]];
                headerRange.Font.Bold = true;
                headerRange.Borders[OfficeInterop.XlBordersIndex.xlEdgeBottom].LineStyle = OfficeInterop.XlLineStyle.xlContinuous;
                
                OfficeInterop.Range cellRange = worksheet.Range[worksheet.Cells[2, 1], worksheet.Cells[rowCount+1, colIndex]]; 
                // One Value2 assignment writes the whole array; data row r lands in worksheet row
                // r + 2.
                cellRange.Value2 = data;
                // AutoFit the exported columns.
                OfficeInterop.Range rng2;
                rng2 = worksheet.Range[worksheet.Cells[1, 1], worksheet.Cells[1, colIndex]];
                rng2.EntireColumn.AutoFit();

                //Make sure Excel is visible and give the user control of Excel's lifetime.
                excel.Visible = true;
                excel.UserControl = true;
                return true;
            }
            catch (Exception ex)
            {
                string mes = RS.CUI_EXCEL_EROR(ex.Message);
                MessageBoxOld.Warning(null, mes);
                return false;
            }
            finally
            {
                // Runs on success and on failure, so an instance created before an error is shown
                // and left under the user's control instead of staying hidden.
                if (excel != null)
                {
                    excel.Visible = true;
                    excel.UserControl = true;
                }
            }
        }

        /// <summary>
        /// Writes one cell of data for the given row and column. Rows that are not
        /// IExcelExportable, and columns without a UniqueName, leave the cell null. Booleans become
        /// "*" or an empty string. When newVer is set, strings are kept as strings and cut to 256
        /// characters, so a 300-character value keeps its first 256. Every other value becomes its
        /// ToString text, and null becomes an empty string.
        /// </summary>
        private static void FillCell(IExcelExportable dataRow, int rowIndex, int colIndex, GridViewColumn col, Object[,] data, bool newVer)
        {
            if (dataRow != null
                && col.UniqueName != null)
            {
                var cellVal = dataRow.GetColVal(col.UniqueName);
                if (cellVal is bool)
                    data[rowIndex, colIndex] = ((bool)cellVal) ? "*" : "";
                else
                {
                    string cellVal2 = cellVal as string;
                    if (cellVal2 != null && newVer)
                    {
                        const int MAX_ROW_LEN = 256;
                        if (cellVal2.Length > MAX_ROW_LEN)
                            cellVal = cellVal2.Substring(0, MAX_ROW_LEN);
                        data[rowIndex, colIndex] = cellVal;
                    }
                    else
                        data[rowIndex, colIndex] = cellVal != null ? cellVal.ToString() : string.Empty;
                }
            }
        }

        /// <summary>
        /// Uses the header's ToString text and drops a leading AlwaysHidden prefix, so
        /// "AlwaysHiddenTotal" is exported as "Total".
        /// </summary>
        private static string GetExportCaption(GridViewColumn col)
        {
            string res = col.Header.ToString();
            if (res.StartsWith(ALWAYS_HIDDEN_STRING))
                res = res.Substring(ALWAYS_HIDDEN_STRING.Length);
            return res;
        }

        /// <summary>
        /// Builds the array for the file path. Row 0 holds the captions and grid row i goes to row
        /// i + 1, which is why FillCell receives rowIndex + 1 and newVer is passed as true. Returns
        /// null only when view is null.
        /// </summary>
        [CanBeNull]
        private static Object[,] ToArray([CanBeNull] GridViewDataControl view, List<string> alwaysExportColumns = null, List<string> neverExportColumns = null)
        {
            if (view == null)
                return null;
            if (alwaysExportColumns == null)
                alwaysExportColumns = new List<string>();
            if (neverExportColumns == null)
                neverExportColumns = new List<string>();

            int columnIndex = 0;
            foreach (GridViewColumn col in view.Columns)
                if ((col.IsVisible && !neverExportColumns.Contains(col.UniqueName)) ||
                    alwaysExportColumns.Contains(col.UniqueName))
                    columnIndex++;
            int rowCount = view.Items.Count;
            // The extra row holds the header captions.
            Object[,] data = new object[rowCount + 1, columnIndex];


            int colIndex = 0;
            foreach (GridViewColumn col in view.Columns)
            {
                if ( col.IsVisible || 
                     alwaysExportColumns.Contains(col.UniqueName))
                    if (!neverExportColumns.Contains(col.UniqueName))
                    {
                        data[0, colIndex] = GetExportCaption(col);
                        for (int rowIndex = 0; rowIndex < view.Items.Count; rowIndex++)
                        {
                            var dataRow = view.Items[rowIndex] as IExcelExportable;
                            FillCell(dataRow, rowIndex + 1, colIndex, col, data, true);
                        }
                        colIndex++;
                    }
            }
            return data;
        }
    }
}
