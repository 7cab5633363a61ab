/*
 * Writes a coverage's payment tracker rows to an Excel workbook and reads that workbook back to
 * add receipts. On export, one row goes to the first sheet for each active added line item that
 * still needs replacement. Only the replaced-quantity, price and notes columns are left editable,
 * and a second hidden sheet records a version, the coverage ID and a creator marker. On import,
 * that hidden sheet is checked first through OLE DB. The edited rows are then matched to tracker
 * rows by the hidden item ID column, and each accepted row becomes a receipt. Both operations
 * finish by raising their completion event, and import passes back every error message it
 * collected.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Data.OleDb;
using Ixrerio.Busi.PaymentTracker;
using System.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Data.Res;
using System.Drawing;
using System.Globalization;

namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Export and import share the column constants below, so the sheet layout written by the
    /// export must match what the import reads, position for position.
    /// </summary>
    public class ExcelImportExport
    {
        //Header row
        private const int ITEM_NUM_COL = 1;
        private const int DESC_COL = 2;
        private const int SUBLIMIT_COL = 3;
        private const int QTY_COL = 4;
        private const int ESTAMT_COL = 5;
        private const int TAX_COL = 6;
        private const int REPLCOST_COL = 7;
        private const int LESS_RECOV_DEPR_COL = 8;
        private const int LESS_NONRECOV_DEPR_COL = 9;
        private const int ACV_COL = 10;
        private const int LESS_SALVRET_COL = 11;
        private const int ADJUSTED_TOTAL_COL = 12;
        private const int PREV_QTY_REPLACED = 13;
        private const int PREV_PURCHASE_PRICE = 14;
        private const int QTY_REPLACED_COL = 15;
        private const int PRICE_COL = 16;
        private const int NOTES_COL = 17;
        /// <summary>
        /// Column R is hidden on export and holds the item's RefID, which is the only key the
        /// import uses to find the matching tracker row.
        /// </summary>
        private const int ID_COL = 18;

        //Version/CoverageID hidden worksheet
        private const int VERSION_COL = 1;
        private const int COVERAGEID_COL = 2;
        /// <summary>
        /// This column holds a marker string, so the import can reject workbooks from other sources
        /// that also carry a version and coverage ID.
        /// </summary>
        private const int PAYMENT_TRACKER_COL = 3;

        //Version control
        private const double VERSION_1 = 1;
        /// <summary>
        /// The import compares the hidden sheet's "Created By" cell with this exact string, and the
        /// string is also used in the workbook title.
        /// </summary>
        private const string PAYMENT_TRACKER_EXPORT = "Payment Tracker Export";

        /// <summary>
        /// This is written in place of a zero deduction, so the depreciation and salvage columns
        /// show a dash instead of 0.
        /// </summary>
        private object ZERO_PLACEHOLDER = "---";

        public delegate void ExcelProcessCompleteDelegate(List<string> errorMsgs);
        public event ExcelProcessCompleteDelegate ExcelImportComplete;
        public event EventHandler ExcelExportComplete;

        /// <summary>
        /// Runs synchronously and raises ExcelExportComplete when done, whether the workbook was
        /// saved or not.
        /// </summary>
        public void ExportToExcel(PTInfo ptInfo, int coverageId, string fileName)
        {
            DoExcelExport(ptInfo, coverageId, fileName);
        }

        /// <summary>
        /// Runs synchronously and reports its outcome only through ExcelImportComplete; an empty
        /// message list means every row was accepted.
        /// </summary>
        public void ImportFromExcel(PTInfo ptInfo,  string fileName)
        {
            DoExcelImport(fileName, ptInfo);
        }

        private void DoExcelExport(PTInfo ptInfo, int coverageId, string fileName)
        {
            // The coverage ID picks the coverage data, and the same ID is stored in the hidden
            // sheet so the import can find this coverage again.
            CovData covData = ptInfo.Amounts.CovDataList[coverageId];
            if (covData != null)
            {
                Application excel = null;
                _Workbook book = null;

                _Worksheet sheet;
                _Worksheet hiddenSheet;
                Range r;

                // For any culture whose LCID is not 1033, the money columns get the text format
                // "@" instead of the "$0.00" number format.
                bool printInChina = CultureInfo.CurrentCulture.LCID != 1033;
                string dollarFormat = "$0.00";
                if (printInChina) dollarFormat = "@";

                try
                {
                    excel = new Application();
                    excel.Visible = false;
                    excel.DisplayAlerts = false;

                    // Worksheets 1 and 2 of the new workbook are used directly, and the import
                    // later reads them by the names Sheet1 and Sheet2, which this code never
                    // changes.
                    book = excel.Workbooks.Add(Type.Missing);

                    sheet = (_Worksheet)book.Worksheets[1];
                    hiddenSheet = (_Worksheet)book.Worksheets[2];

                    //row 1 is header, data starts in row 2
                    sheet.Cells[1, ITEM_NUM_COL] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_ITEMNUM; 
                    sheet.Cells[1, DESC_COL] = RS.PT_CH_DESC;
                    sheet.Cells[1, SUBLIMIT_COL] = RS.SUBLIMIT;
                    sheet.Cells[1, QTY_COL] = RS.PT_CH_QUANTITY;
                    sheet.Cells[1, ESTAMT_COL] = RS.PT_CH_BASE;
                    sheet.Cells[1, TAX_COL] = RS.PT_CH_TAX;
                    sheet.Cells[1, REPLCOST_COL] = RS.PT_CH_REPCOST;
                    sheet.Cells[1, LESS_RECOV_DEPR_COL] = RS.PT_CH_RECDEP;
                    sheet.Cells[1, LESS_NONRECOV_DEPR_COL] = RS.PT_CH_NONRECDEP;
                    sheet.Cells[1, ACV_COL] = RS.PT_CH_ACV;
                    sheet.Cells[1, LESS_SALVRET_COL] = RS.PT_CH_SALRETINS;
                    sheet.Cells[1, ADJUSTED_TOTAL_COL] = RS.PT_CH_ADJTOT;
                    sheet.Cells[1, PREV_QTY_REPLACED] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_QTYREPLACED;
                    sheet.Cells[1, PREV_PURCHASE_PRICE] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_PRICE;
                    sheet.Cells[1, QTY_REPLACED_COL] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_QTYREPLACED;
                    sheet.Cells[1, PRICE_COL] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_PRICE;
                    sheet.Cells[1, NOTES_COL] = RS.PT_CH_NOTES;

                    // This is the next sheet row to write; after the loop, rowIndex - 1 is the
                    // last data row, and it sizes the shading and border ranges.
                    Int32 rowIndex = 2;

                    //hide the columns not being used
                    Boolean hideSubLimit = true;
                    Boolean hideRecDepr = true;
                    Boolean hideNonRecDepr = true;
                    Boolean hideSalvDepr = true;

                    Boolean hidePrevQty = true;
                    Boolean hidePrevPrice = true;

                    double prevQty;
                    double prevPrice;

                    foreach (PTRow ptRow in covData.WSData)
                    {
                        // A row is exported only when it is not deleted, is an added ("+") action,
                        // is partial or has an empty ARC, and has no RefLabMinID. The import's
                        // lookup table uses a similar filter, so exported rows can be matched on
                        // the way back.
                        if ((!ptRow.Deleted) && (ptRow.Act == "+"))
                        {
                            if ((ptRow.Partial) || (ptRow.ARCEmpty))
                            {
                                if (ptRow.Item.RefLabMinID == 0)
                                {
                                    // The previous quantity and price show what has already been
                                    // receipted; the import adds new receipts on top of this same
                                    // receipt total.
                                    prevQty = ptRow.Receipts.GetTotalQuantity();
                                    prevPrice = ptRow.ActRepCostMod;
                                    sheet.Cells[rowIndex, ITEM_NUM_COL] = ptRow.PTAct.LineNumber;
                                    sheet.Cells[rowIndex, DESC_COL] = ptInfo.GetTranslatedItemDesc(ptRow.Item.ID, ptRow.PTAct.Act, ptRow.PTAct.IsPWI, false);
                                    sheet.Cells[rowIndex, SUBLIMIT_COL] = ptRow.Sublimit;
                                    sheet.Cells[rowIndex, QTY_COL] = ptRow.Quantity;
                                    sheet.Cells[rowIndex, ESTAMT_COL] = ptRow.BaseAmount;
                                    sheet.Cells[rowIndex, TAX_COL] = ptRow.SalesTax;
                                    sheet.Cells[rowIndex, REPLCOST_COL] = ptRow.RepCost;
                                    // Deductions are written as negative numbers, for example a
                                    // RecDep of 25 becomes -25, and a zero becomes the
                                    // placeholder.
                                    sheet.Cells[rowIndex, LESS_RECOV_DEPR_COL] = (ptRow.RecDep == 0) ? ZERO_PLACEHOLDER : (ptRow.RecDep * -1);
                                    sheet.Cells[rowIndex, LESS_NONRECOV_DEPR_COL] = (ptRow.NonRecDep == 0) ? ZERO_PLACEHOLDER : (ptRow.NonRecDep * -1);
                                    sheet.Cells[rowIndex, ACV_COL] = ptRow.ACV;
                                    sheet.Cells[rowIndex, LESS_SALVRET_COL] = (ptRow.SalRetIns == 0) ? ZERO_PLACEHOLDER : (ptRow.SalRetIns * -1);
                                    sheet.Cells[rowIndex, ADJUSTED_TOTAL_COL] = ptRow.AdjTot;
                                    sheet.Cells[rowIndex, PREV_QTY_REPLACED] = prevQty;
                                    sheet.Cells[rowIndex, PREV_PURCHASE_PRICE] = prevPrice;
                                    sheet.Cells[rowIndex, ID_COL] = ptRow.Item.RefID;

                                    if (!String.IsNullOrEmpty(ptRow.Sublimit))
                                        hideSubLimit = false;
                                    if (ptRow.RecDep != 0)
                                        hideRecDepr = false;
                                    if (ptRow.NonRecDep != 0)
                                        hideNonRecDepr = false;
                                    if (ptRow.SalRetIns != 0)
                                        hideSalvDepr = false;
                                    if (prevQty != 0)
                                        hidePrevQty = false;
                                    if (prevPrice != 0)
                                        hidePrevPrice = false;

                                    rowIndex++;
                                }
                            }
                        }
                    }

                    //Set column widths and number formats
                    r = sheet.Range["A1","A2"].EntireColumn;
                    r.ColumnWidth = 5;
                    r.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    r = sheet.Range["B1", "B2"].EntireColumn;
                    r.ColumnWidth = 40;
                    r.WrapText = true;
                    r = sheet.Range["C1", "C2"].EntireColumn;
                    r.ColumnWidth = 10;
                    r.Hidden = hideSubLimit;
                    r = sheet.Range["D1", "D2"].EntireColumn;
                    r.ColumnWidth = 6;
                    r.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    r = sheet.Range["E1", "E2"].EntireColumn;
                    r.ColumnWidth = 11;
                    r.NumberFormat = dollarFormat;
                    r = sheet.Range["F1", "F2"].EntireColumn;
                    r.ColumnWidth = 10;
                    r.NumberFormat = dollarFormat;
                    r = sheet.Range["G1", "L1"].EntireColumn;
                    r.ColumnWidth = 11;
                    r.NumberFormat = dollarFormat;
                    r.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    r = sheet.Range["M1", "M2"].EntireColumn;
                    r.ColumnWidth = 11;
                    r.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                    r = sheet.Range["N1", "N2"].EntireColumn;
                    r.ColumnWidth = 11;
                    r.NumberFormat = dollarFormat;
                    r.HorizontalAlignment = XlHAlign.xlHAlignRight;
                    sheet.Range["H1", "H2"].EntireColumn.Hidden = hideRecDepr;
                    sheet.Range["I1", "I2"].EntireColumn.Hidden = hideNonRecDepr;
                    // Columns K and L are both hidden here, which means the adjusted total is
                    // hidden along with salvage whenever every row has a zero SalRetIns.
                    sheet.Range["K1", "L2"].EntireColumn.Hidden = hideSalvDepr;
                    sheet.Range["M1", "M2"].EntireColumn.Hidden = hidePrevQty;
                    sheet.Range["N1", "N2"].EntireColumn.Hidden = hidePrevPrice;

                    // Columns O, P and Q are the user-editable input columns. A stop-style
                    // validation rejects a bad entry in Excel itself before the file ever reaches
                    // the import.
                    r = sheet.Range["O1","O2"].EntireColumn;
                    r.ColumnWidth = 15;
                    // Quantity replaced must be a whole number of 0 or more, and the import treats
                    // 0 or blank as 1.
                    r.Validation.Add(XlDVType.xlValidateWholeNumber, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlGreaterEqual, 0, Type.Missing);
                    r.Validation.ErrorMessage = RS.PMT_TRACKER_EXCEL_EXPORT_WHOLENUMMSG;

                    r = sheet.Range["P1", "P2"].EntireColumn;
                    r.ColumnWidth = 15;
                    r.NumberFormat = dollarFormat;
                    r.Validation.Add(XlDVType.xlValidateDecimal, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlGreaterEqual, 0, Type.Missing);
                    r.Validation.ErrorMessage = RS.PMT_TRACKER_EXCEL_EXPORT_NUMMSG;

                    r = sheet.Range["Q1", "Q2"].EntireColumn;
                    r.ColumnWidth = 26;
                    r.WrapText = true;
                    // Notes are limited to 150 characters.
                    r.Validation.Add(XlDVType.xlValidateTextLength, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlLessEqual, 150, Type.Missing);
                    r.Validation.ErrorMessage = RS.PMT_TRACKER_EXCEL_EXPORT_NOTEMSG;

                    r = sheet.Range["R1", "R2"].EntireColumn;
                    r.Hidden = true;

                    //light gray background for data
                    sheet.Range["A2", "N" + (rowIndex - 1)].Interior.Color = Color.FromArgb(242, 242, 242).ToArgb();

                    //color and format headers
                    r = sheet.Range["A1","Q1"];
                    r.Font.Bold = true;
                    r.Font.Size = 10;
                    r.WrapText = true;
                    r.Interior.Color = Color.FromArgb(216, 216, 216).ToArgb();
                    r.VerticalAlignment = XlVAlign.xlVAlignCenter;
                    r.HorizontalAlignment = XlHAlign.xlHAlignLeft;
                    r.RowHeight = 45;

                    //add borders
                    r = sheet.Range["A1", "Q" + (rowIndex - 1)];
                    r.Borders.Color = Color.FromArgb(255, 255, 255).ToArgb();
                    r.BorderAround(Type.Missing, XlBorderWeight.xlMedium, XlColorIndex.xlColorIndexAutomatic, Type.Missing);

                    //add the version number and coverage ID to a hidden sheet
                    //for use during import
                    hiddenSheet.Cells[1, VERSION_COL] = "Version";
                    hiddenSheet.Cells[2, VERSION_COL] = VERSION_1;
                    hiddenSheet.Cells[1, COVERAGEID_COL] = "CoverageID";
                    hiddenSheet.Cells[2, COVERAGEID_COL] = coverageId;
                    hiddenSheet.Cells[1,PAYMENT_TRACKER_COL] = "Created By";
                    hiddenSheet.Cells[2,PAYMENT_TRACKER_COL] = PAYMENT_TRACKER_EXPORT;
                    hiddenSheet.Range["A1", "C2"].EntireColumn.Hidden = true;

                    // Unlocking O to Q and then relocking their header cells means that, once the
                    // sheet is protected, only the data cells of those three columns can be
                    // edited.
                    r = sheet.Range["O2", "Q2"];
                    r.EntireColumn.Locked = false;
                    sheet.Range["O1", "Q1"].Locked = true;

                    sheet.Protect("<sheet-protection-password>", true, true, true, false, false,
                                        false, false, false, false, false, false, false,
                                        false, false, false);

                    hiddenSheet.Protect("<sheet-protection-password>", true, true, true, false, false,
                                        false, false, false, false, false, false, false,
                                        false, false, false);

                    // The xlExcel8 format writes a legacy .xls workbook, which is the only
                    // extension the import accepts and the only one GetConnectionStr can open.
                    book.Title = String.Format("{0} {1} - {2}", PAYMENT_TRACKER_EXPORT, VERSION_1, covData.CoverageName);
                    book.SaveAs(fileName, XlFileFormat.xlExcel8, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    excel.DisplayAlerts = true;
                }

                catch { }
                    
                finally
                {
                    // The workbook is closed without saving again and Excel is quit on every path,
                    // so an exception leaves no workbook open in the invisible instance.
                    if (book != null)
                        book.Close(false, Type.Missing, Type.Missing);
                    if (excel != null)
                        excel.Quit();
                }
            }

            // The event is raised with a null sender and empty args even when the coverage was
            // missing or the export failed.
            if (ExcelExportComplete != null)
                ExcelExportComplete(null, EventArgs.Empty);
        }

        private void DoExcelImport(String fileName, PTInfo ptInfo)
        {
            Double? version;
            Int32? coverageId;
            // Both values come back null unless the file is an existing .xls whose hidden sheet
            // has version 1 and an accepted creator marker.
            GetVersionAndCovIDFromFile(fileName, out version, out coverageId);

            List<String> excelErrorMsgs = new List<String>();

            if (version != null && coverageId != null)
            {
                // A coverage ID from the file that is no longer in this tracker leads to the
                // coverage-not-found message instead of an exception.
                CovData covData = ptInfo.Amounts.CovDataList.ContainsKey(coverageId.Value) ? ptInfo.Amounts.CovDataList[coverageId.Value] : null;

                if (covData != null)
                {
                    String connectionStr = ExcelImportExport.GetConnectionStr(fileName);

                    OleDbDataReader dataReader = null;

                    try
                    {
                        using (OleDbConnection connection = new OleDbConnection(connectionStr))
                        using (OleDbCommand sqlCmd = connection.CreateCommand())
                        {
                            // The reader's ordinals are zero-based, while the constants are
                            // one-based Excel columns, so for example ID_COL 18 becomes ordinal
                            // 17.
                            Int32 descCol = ExcelImportExport.GetIndexForImport(DESC_COL);
                            Int32 qtyRepCol = ExcelImportExport.GetIndexForImport(QTY_REPLACED_COL);
                            Int32 priceCol = ExcelImportExport.GetIndexForImport(PRICE_COL);
                            Int32 noteCol = ExcelImportExport.GetIndexForImport(NOTES_COL);
                            Int32 idCol = ExcelImportExport.GetIndexForImport(ID_COL);
                            Int32 lineNumCol = ExcelImportExport.GetIndexForImport(ITEM_NUM_COL);

                            // Built once before reading, so each sheet row is a dictionary lookup
                            // by RefID instead of a search of WSData.
                            Dictionary<Int32, PTRow> ptItems = ExcelImportExport.GetPTItemsHash(covData);

                            // With HDR=Yes the header row is consumed as column names, so the
                            // first Read returns sheet row 2. Only the first 9999 sheet rows are
                            // read.
                            sqlCmd.CommandText = "SELECT * FROM [Sheet1$A1:R9999]";
                            connection.Open();
                            dataReader = sqlCmd.ExecuteReader();


                            while (dataReader.Read())
                            {
                                // Reading stops at the first row whose ID cell is blank, so any
                                // rows below a gap in column R are ignored.
                                if (dataReader[idCol] == DBNull.Value)
                                    break;

                                Int32 refId = Convert.ToInt32(dataReader[idCol]);
                                PTRow ptRow = ptItems.ContainsKey(refId) ? ptItems[refId] : null;

                                if (ptRow != null)
                                {
                                    PTReceiptDoc recpt = new PTReceiptDoc();
                                    Double recpts = (dataReader[qtyRepCol] != DBNull.Value) ? Convert.ToDouble(dataReader[qtyRepCol]) : 0.0;

                                    if (recpts == 0)
                                    {
                                        //If quantity replaced is empty or 0, it doesn't make sense to have a price entered.  Default
                                        //quantity replaced to 1.
                                        recpts = 1;
                                    }

                                    // Rejects a row that would push the receipted quantity past
                                    // the line quantity. For example, with Quantity 3 and 2
                                    // already receipted, entering 2 gives 4 > 3 and the row is
                                    // rejected. Because blank becomes 1, a fully receipted item is
                                    // rejected even when its quantity cell is left empty.
                                    if ((recpts + ptRow.Receipts.GetTotalQuantity()) > ptRow.Quantity)
                                    {
                                        excelErrorMsgs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_QTY_EXCEEDED(dataReader[lineNumCol]));
                                    }
                                    else if ((dataReader[priceCol] == DBNull.Value) || (Convert.ToDouble(dataReader[priceCol]) == 0))
                                    {
                                        excelErrorMsgs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_NO_PRICE(dataReader[lineNumCol]));
                                    }
                                    else
                                    {
                                        recpt.Date = new XWDateTime(DateTime.Now, SaveFormat.XML);
                                        // ARCTax is a fraction, and it is stored as a percentage
                                        // on the receipt. For example, 0.0825 becomes 8.25.
                                        recpt.SalesTaxRate = ptRow.ActDoc.ARCTax * 100;
                                        recpt.Desc = (dataReader[descCol] != DBNull.Value) ? Convert.ToString(dataReader[descCol]) : String.Empty;
                                        recpt.Qty = recpts;
                                        recpt.SubTotal = Convert.ToDouble(dataReader[priceCol]);
                                        recpt.Note = (dataReader[noteCol] != DBNull.Value) ? Convert.ToString(dataReader[noteCol]) : String.Empty;
                                        // The total is the subtotal plus its tax, rounded to
                                        // cents. For example, a subtotal of 100 with an ARCTax of
                                        // 0.0825 gives 108.25.
                                        recpt.ReceiptTotal = SysMath.Round((recpt.SubTotal * ptRow.ActDoc.ARCTax) + recpt.SubTotal, 2);
                                        recpt.TotalAllowedOverageUserEntered = 0;

                                        recpt.PTBenefitsWithinCoverage = ((ProjectDoc)ptInfo.EstData).Info.PTBenefitsWithinCoverage;

                                        // Adding the receipt before recomputing matters, because
                                        // SetActualReplacementCostFromReceipts and the partial
                                        // check below both read the updated receipt list.
                                        ptRow.Receipts.Add(recpt);
                                        ptInfo.SetActualReplacementCostFromReceipts(ptRow.ID);

                                        //remove partial status on line item if entire quantity replaced
                                        ptRow.Partial = SysMath.CompareDoubles(ptRow.Quantity, ptRow.Receipts.GetTotalQuantity()) > 0;
                                    }
                                }
                                else
                                {
                                    excelErrorMsgs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND(dataReader[lineNumCol]));
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        excelErrorMsgs.Add(ex.Message);
                    }
                    
                    finally
                    {
                        if (dataReader != null)
                            dataReader.Close();
                    }
                }
                else
                {
                    excelErrorMsgs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_COVERAGE_NOT_FOUND);
                }
            }
            else
            {
                excelErrorMsgs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_INVALID_FILE);
            }
            
            // The event always fires, with either the collected messages or the single
            // invalid-file or coverage-not-found message.
            if (ExcelImportComplete != null)
                ExcelImportComplete(excelErrorMsgs);
        }

        /// <summary>
        /// Maps RefID to the tracker row. If several rows share a RefID, only the first one in
        /// WSData is kept, and the import applies receipts to that row alone.
        /// </summary>
        private static Dictionary<Int32, PTRow> GetPTItemsHash(CovData covData)
        {
            Dictionary<Int32, PTRow> ptItems = new Dictionary<Int32, PTRow>();
            Int32 refId;

            foreach (PTRow ptRow in covData.WSData)
            {
                refId = ptRow.Item.RefID;
                // The import checks Item.Deleted, while the export filter checks the row's own
                // Deleted flag and also requires the row to be partial or to have an empty ARC.
                if (!ptRow.Item.Deleted && ptRow.Act == "+" && ptRow.Item.RefLabMinID == 0 && !ptItems.ContainsKey(refId))
                {
                    ptItems.Add(refId, ptRow);
                }
            }

            return ptItems;
        }

        /// <summary>
        /// Converts a one-based Excel column number into the zero-based ordinal that
        /// OleDbDataReader uses.
        /// </summary>
        private static int GetIndexForImport(int index)
        {
            return (index - 1);
        }
        private static void GetVersionAndCovIDFromFile(string fileName, out Double? version, out Int32? coverageId)
        {
            version = null;
            coverageId = null;

            // Files that are missing, have no name or do not have the .xls extension are rejected
            // before any connection is attempted, and both outputs stay null.
            if (!String.IsNullOrEmpty(fileName) &&
                File.Exists(fileName) &&
                Path.GetExtension(fileName).ToLower() == ".xls")
            {
                String connectionStr = ExcelImportExport.GetConnectionStr(fileName);

                OleDbDataReader dataReader = null;

                try
                {
                    using (OleDbConnection connection = new OleDbConnection(connectionStr))
                    using (OleDbCommand sqlCmd = connection.CreateCommand())
                    {
                        // Only the first record, which is sheet row 2 because of HDR=Yes, is read
                        // from the hidden sheet written by the export.
                        sqlCmd.CommandText = "SELECT * FROM [Sheet2$A1:C9999]";
                        connection.Open();
                        dataReader = sqlCmd.ExecuteReader();


                        if (dataReader.Read())
                        {
                            Int32 verCol = ExcelImportExport.GetIndexForImport(VERSION_COL);
                            Int32 covCol = ExcelImportExport.GetIndexForImport(COVERAGEID_COL);
                            Int32 paymentTrackerCol = ExcelImportExport.GetIndexForImport(PAYMENT_TRACKER_COL);
                            
                            if (dataReader[verCol] != DBNull.Value)
                            {
                                version = Convert.ToDouble(dataReader[verCol]);
                                // Any version other than 1 is treated as unreadable, and the
                                // import then reports the file as invalid.
                                if (version != VERSION_1)
                                    version = null;
                            }
                            
                            if (dataReader[covCol] != DBNull.Value)
                            {
                                coverageId = Convert.ToInt32(dataReader[covCol]);
                            }

                            //Since this could possibly be an estimate file we need to make
                            //sure we don't set the coverage level for this.
                            if (dataReader[paymentTrackerCol] != DBNull.Value)
                            {
                                if (dataReader[paymentTrackerCol].ToString() != PAYMENT_TRACKER_EXPORT)
                                {
                                    version = null;
                                    coverageId = null;
                                }
                            }
                        }
                    }

                }
                catch
                {
                    version = null;
                    coverageId = null;
                }
                finally
                {
                    if (dataReader != null)
                        dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Create an appropriate connection string depending on the file extension
        /// </summary>
        private static String GetConnectionStr(String fileName)
        {
            // Only .xls gets a connection string; any other extension returns an empty string. The
            // Jet 4.0 provider with Excel 8.0 reads the legacy format, HDR=Yes treats row 1 as
            // headers, and IMEX=1 makes the provider read mixed-type columns as text.
            String ext = Path.GetExtension(fileName).ToLower();
            String connectionStr = String.Empty;

            if (ext == ".xls")
            {
                connectionStr = String.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=""Excel 8.0;HDR=Yes;IMEX=1""", fileName);
            }

            return connectionStr;
        }
    }
}
