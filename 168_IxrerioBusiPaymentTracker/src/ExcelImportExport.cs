/*
 * Writes one coverage's payment tracker rows to a protected .xls workbook through Excel
 * automation, and later reads the edited workbook back to add purchase receipts. Export fills
 * Sheet1 with one row per eligible line item and Sheet2 with a version, coverage ID and creator
 * marker. Import checks those Sheet2 values with GetVersionAndCovIDFromFile, then reads Sheet1
 * through the Jet OLE DB provider and matches each row to a PTRow by the ID in the hidden last
 * column. The column constants are shared by both directions, so Sheet1's layout and the import's
 * column ordinals must stay in step. Both operations report their end through events rather than
 * return values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.OleDb;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using System.IO;
using System.Globalization;

namespace Ixrerio.Busi.PaymentTracker
{
    /// <summary>
    /// The class holds no per-call state, so a single instance can run an export and then an
    /// import. Callers subscribe to ExcelImportComplete or ExcelExportComplete to learn when a call
    /// has finished.
    /// </summary>
    public class ExcelImportExport
    {
        /// <summary>
        /// These are 1-based Excel column numbers for Sheet1. Export writes through them directly,
        /// and import turns them into 0-based reader ordinals with GetIndexForImport.
        /// </summary>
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
        private const int ID_COL = 18;
        /// <summary>
        /// A zero depreciation or salvage amount is written as this text instead of 0, so those
        /// cells show a dash.
        /// </summary>
        private object ZERO_PLACEHOLDER = "---";

        /// <summary>
        /// These are 1-based column numbers on Sheet2, where row 1 holds the labels and row 2 holds
        /// the values.
        /// </summary>
        private const int VERSION_COL = 1;
        private const int COVERAGEID_COL = 2;
        private const int PAYMENT_TRACKER_COL = 3;
        private const double VERSION_1 = 1;
        private const string PAYMENT_TRACKER_EXPORT = "Payment Tracker Export";
        /// <summary>
        /// Both worksheets are protected with this password on export.
        /// </summary>
        private const string SHEET_PASSWORD = "<sheet-protection-password>";
        /// <summary>
        /// Receives every message gathered during an import. An empty collection means each row was
        /// applied.
        /// </summary>
        public delegate void ExcelProcessCompleteDelegate(ObservableCollection<string> errorMsgs);
        public event ExcelProcessCompleteDelegate ExcelImportComplete;
        public event EventHandler ExcelExportComplete;

        /// <summary>
        /// Runs synchronously. ExcelExportComplete is raised before this method returns.
        /// </summary>
        public void ExportToExcel(PTInfo ptInfo, int coverageId, string fileName)
        {
            DoExcelExport(ptInfo, coverageId, fileName);
        }

        /// <summary>
        /// Runs synchronously. Any problems are delivered through ExcelImportComplete and are not
        /// thrown.
        /// </summary>
        public void ImportFromExcel(PTInfo ptInfo, string fileName)
        {
            DoExcelImport(fileName, ptInfo);
        }

        /// <summary>
        /// Builds Sheet1 as the editable table and Sheet2 as hidden metadata, then saves the
        /// workbook in the Excel 97-2003 format, which is the only format the import side accepts.
        /// </summary>
        private void DoExcelExport(PTInfo ptInfo, int coverageId, string fileName)
        {
            var cd = ptInfo.Amounts.CovDataList[coverageId];
            if (cd != null)
            {
                Microsoft.Office.Interop.Excel.Application excel = null;
                Microsoft.Office.Interop.Excel.Workbook excelworkBook = null;
                try
                {
                    excel = new Microsoft.Office.Interop.Excel.Application();
                    excel.Visible = false;
                    excel.DisplayAlerts = false;
                    excelworkBook = excel.Workbooks.Add(System.Reflection.Missing.Value);

                    Microsoft.Office.Interop.Excel.Worksheet ws = excelworkBook.Worksheets[1];
                    Microsoft.Office.Interop.Excel.Worksheet wsValue = excelworkBook.Worksheets[2];
                    // For any culture other than LCID 1033, money columns get the text format "@"
                    // instead of the "$0.00" currency format.
                    bool a1FormatRequired = CultureInfo.CurrentCulture.LCID != 1033;
                    string cellFormat = "$0.00";
                    if (a1FormatRequired) cellFormat = "@"; 

                    // Row 1 of Sheet1 holds the header labels. Data rows start at row 2.
                    Microsoft.Office.Interop.Excel.Range ran = ws.Cells;
                    ran[1, 1] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_ITEMNUM;
                    ran[1, 2] = RS.PT_CH_DESC;
                    ran[1, 3] = RS.SUBLIMIT;
                    ran[1, 4] = RS.PT_CH_QUANTITY;
                    ran[1, 5] = RS.PT_CH_BASE;
                    ran[1, 6] = RS.PT_CH_TAX;
                    ran[1, 7] = RS.PT_CH_REPCOST;
                    ran[1, 8] = RS.PT_CH_RECDEP;
                    ran[1, 9] = RS.PT_CH_NONRECDEP;
                    ran[1, 10] = RS.PT_CH_ACV;
                    ran[1, 11] = RS.PT_CH_SALRETINS;
                    ran[1, 12] = RS.PT_CH_ADJTOT;
                    ran[1, 13] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_QTYREPLACED;
                    ran[1, 14] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_PREV_PRICE;
                    ran[1, 15] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_QTYREPLACED;
                    ran[1, 16] = RS.PMT_TRACKER_EXCEL_EXPORT_HDR_PRICE;
                    ran[1, 17] = RS.PT_CH_NOTES;

                    int row = 2;

                    // Each optional column starts out hidden and becomes visible as soon as any
                    // exported row has a non-empty or non-zero value for it.
                    bool sublimitHidden = true, recdepHidden = true, nonrecdepHidden = true, salvHidden = true, prevQtyReplacedHidden = true, prevPurchasePriceHidden = true;
                    foreach (var wsRow in cd.WSData)
                    {
                        // Only rows that are not deleted, have Act "+", and are either partial or
                        // have an empty ARC are exported.
                        if (!wsRow.Deleted && wsRow.Act == "+" &&
                            (wsRow.Partial || wsRow.ARCEmpty))
                        {
                            // Rows with a non-zero RefLabMinID are skipped. GetPTItemsHash applies
                            // the same test, so those rows also cannot be matched on import.
                            if (wsRow.Item.RefLabMinID == 0)
                            {
                                var prevQtyReplaced = wsRow.Receipts.GetTotalQuantity();
                                var prevPurchasePrice = wsRow.ActRepCostMod;

                                ran[row, ITEM_NUM_COL] = wsRow.PTAct.LineNumber;
                                ran[row, DESC_COL] = ptInfo.GetTranslatedItemDesc(wsRow.Item.ID, wsRow.PTAct.Act, wsRow.PTAct.IsPWI, false);
                                ran[row, SUBLIMIT_COL] = wsRow.Sublimit;
                                ran[row, QTY_COL] = wsRow.Quantity;
                                ran[row, ESTAMT_COL] = wsRow.BaseAmount;
                                ran[row, TAX_COL] = wsRow.SalesTax;
                                ran[row, REPLCOST_COL] = wsRow.RepCost;
                                // Deductions are written as negative numbers. For example, a
                                // RecDep of 25 appears as -25, and a RecDep of 0 appears as the
                                // placeholder.
                                ran[row, LESS_RECOV_DEPR_COL] =
                                    wsRow.RecDep == 0 ? ZERO_PLACEHOLDER : wsRow.RecDep * -1;
                                ran[row, LESS_NONRECOV_DEPR_COL] =
                                    wsRow.NonRecDep == 0 ? ZERO_PLACEHOLDER : wsRow.NonRecDep * -1;
                                ran[row, ACV_COL] = wsRow.ACV;
                                ran[row, LESS_SALVRET_COL] =
                                    wsRow.SalRetIns == 0 ? ZERO_PLACEHOLDER : wsRow.SalRetIns * -1;
                                ran[row, ADJUSTED_TOTAL_COL] = wsRow.AdjTot;
                                ran[row, PREV_QTY_REPLACED] = prevQtyReplaced;
                                ran[row, PREV_PURCHASE_PRICE] = prevPurchasePrice;
                                ran[row, ID_COL] = wsRow.Item.RefID;

                                // Sublimit is a string, so its column is shown when any row has a
                                // non-empty value. The other columns are shown when any row has a
                                // non-zero value.
                                if (!String.IsNullOrEmpty(wsRow.Sublimit)) sublimitHidden = false;
                                if (wsRow.RecDep != 0) recdepHidden = false;
                                if (wsRow.NonRecDep != 0) nonrecdepHidden = false;
                                if (wsRow.SalRetIns != 0) salvHidden = false;
                                if (prevQtyReplaced != 0) prevQtyReplacedHidden = false;
                                if (prevPurchasePrice != 0) prevPurchasePriceHidden = false;
                                row++;
                            }
                        }
                    }

                    // A two-cell range followed by EntireColumn selects the whole column of its
                    // letter, here column A.
                    Microsoft.Office.Interop.Excel.Range ranCol = ws["A1", "A2"].EntireColumn;
                    ranCol.ColumnWidth = 5;
                    ranCol.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

                    ranCol = ws["B1", "B2"].EntireColumn;
                    ranCol.ColumnWidth = 40;
                    ranCol.WrapText = true;

                    ranCol = ws["C1", "C2"].EntireColumn;
                    ranCol.ColumnWidth = 10;
                    ranCol.Hidden = sublimitHidden;

                    ranCol = ws["D1", "D2"].EntireColumn;
                    ranCol.ColumnWidth = 6;
                    ranCol.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                    ranCol = ws["E1", "E2"].EntireColumn;
                    ranCol.ColumnWidth = 11;
                    ranCol.NumberFormat = cellFormat;

                    ranCol = ws["F1", "F2"].EntireColumn;
                    ranCol.ColumnWidth = 10;
                    ranCol.NumberFormat = cellFormat;

                    // G1 to L1 with EntireColumn formats columns G through L together with one
                    // width, one money format and right alignment.
                    ranCol = ws["G1", "L1"].EntireColumn;
                    ranCol.ColumnWidth = 11;
                    ranCol.NumberFormat = cellFormat;
                    ranCol.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;

                    ranCol = ws["M1", "M2"].EntireColumn;
                    ranCol.ColumnWidth = 11;
                    ranCol.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;

                    ranCol = ws["N1", "N2"].EntireColumn;
                    ranCol.ColumnWidth = 11;
                    ranCol.NumberFormat = cellFormat;
                    ranCol.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;

                    // Column H is hidden when no exported row has recoverable depreciation. The
                    // K1:L2 range hides both columns K and L when no row has a salvage value.
                    ws["H1", "H2"].EntireColumn.Hidden = recdepHidden;
                    ws["I1", "I2"].EntireColumn.Hidden = nonrecdepHidden;
                    ws["K1", "L2"].EntireColumn.Hidden = salvHidden;
                    ws["M1", "M2"].EntireColumn.Hidden = prevQtyReplacedHidden;
                    ws["N1", "N2"].EntireColumn.Hidden = prevPurchasePriceHidden;

                    ranCol = ws["O1", "O2"].EntireColumn;
                    ranCol.ColumnWidth = 15;
                    // Quantity replaced accepts only whole numbers of 0 or more. Purchase price
                    // accepts decimals of 0 or more, and notes accept at most 150 characters.
                    // Excel stops entries that fail these rules.
                    ranCol.Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateWholeNumber, Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertStop, Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlGreaterEqual, 0, Type.Missing);
                    ranCol.Validation.ErrorMessage = RS.PMT_TRACKER_EXCEL_EXPORT_WHOLENUMMSG;

                    ranCol = ws["P1", "P2"].EntireColumn;
                    ranCol.ColumnWidth = 15;
                    ranCol.NumberFormat = cellFormat;
                    ranCol.Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateDecimal, Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertStop, Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlGreaterEqual, 0, Type.Missing);
                    ranCol.Validation.ErrorMessage = RS.PMT_TRACKER_EXCEL_EXPORT_NUMMSG;

                    ranCol = ws["Q1", "Q2"].EntireColumn;
                    ranCol.ColumnWidth = 26;
                    ranCol.WrapText = true;
                    ranCol.Validation.Add(Microsoft.Office.Interop.Excel.XlDVType.xlValidateTextLength, Microsoft.Office.Interop.Excel.XlDVAlertStyle.xlValidAlertStop, Microsoft.Office.Interop.Excel.XlFormatConditionOperator.xlLessEqual, 150, Type.Missing);
                    ranCol.Validation.ErrorMessage = RS.PMT_TRACKER_EXCEL_EXPORT_NOTEMSG;

                    // Column R holds the item RefID that import uses to match rows. It is hidden
                    // but still written and read.
                    ws["R1", "R2"].EntireColumn.Hidden = true;

                    // The data rows from A2 to the last written row in column N get a light gray
                    // fill. The header row gets a darker gray fill below.
                    ws["A2", String.Format("N{0}", row - 1)].Interior.Color = System.Drawing.Color.FromArgb(242, 242, 242).ToArgb();
                    Microsoft.Office.Interop.Excel.Range ranHeader = ws["A1", "Q1"];
                    ranHeader.Font.Bold = true;
                    ranHeader.Font.Size = 10;
                    ranHeader.WrapText = true;
                    ranHeader.Interior.Color = System.Drawing.Color.FromArgb(216, 216, 216).ToArgb();
                    ranHeader.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;
                    ranHeader.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                    ranHeader.RowHeight = 45;

                    // The border frame covers the header and every written row, ending at column
                    // Q.
                    Microsoft.Office.Interop.Excel.Range tableRange = ws["A1", String.Format("Q{0}", row - 1)];
                    tableRange.Borders.Color = System.Drawing.Color.FromArgb(255, 255, 255).ToArgb();
                    tableRange.BorderAround(Type.Missing, Microsoft.Office.Interop.Excel.XlBorderWeight.xlMedium,
                                             Microsoft.Office.Interop.Excel.XlColorIndex.xlColorIndexAutomatic, Type.Missing);

                    //second worksheet
                    {
                        // Sheet2 row 2 holds the values that GetVersionAndCovIDFromFile checks
                        // before any import: version 1, the coverage ID, and the creator marker.
                        Microsoft.Office.Interop.Excel.Range ranValue = wsValue.Cells;
                        ranValue[1, VERSION_COL] = "Version";
                        ranValue[2, VERSION_COL] = VERSION_1;

                        ranValue[1, COVERAGEID_COL] = "CoverageID";
                        ranValue[2, COVERAGEID_COL] = coverageId;

                        ranValue[1, PAYMENT_TRACKER_COL] = "Created By";
                        ranValue[2, PAYMENT_TRACKER_COL] = PAYMENT_TRACKER_EXPORT;

                        // Hides columns A through C of Sheet2, so the metadata is present but not
                        // shown.
                        wsValue["A1", "C2"].EntireColumn.Hidden = true;

                        //allow user to have qty replaced and purchase price (allow edit)
                        ranCol = ws["O2", "Q2"];
                        // Cells are locked by default. Unlocking columns O to Q and then locking
                        // the header cells O1 to Q1 leaves only the data cells in those three
                        // columns editable once the sheet is protected.
                        ranCol.EntireColumn.Locked = false;

                        //keep the header cells for qty replaced, purchase price and notes locked
                        ws["O1", "Q1"].Locked = true;

                        //protect the worksheet
                        ws.Protect(SHEET_PASSWORD, true, true, true, false, false, false, false, false, false, false, false, false, false, false, false);
                        // Protection must come after the lock changes above, because locking only
                        // takes effect on a protected sheet.
                        wsValue.Protect(SHEET_PASSWORD, true, true, true, false, false, false, false, false, false, false, false, false, false, false, false);

                        excelworkBook.Title = String.Format("{0} {1} - {2}", PAYMENT_TRACKER_EXPORT, VERSION_1, cd.CoverageName);
                        // xlExcel8 writes a binary .xls file. GetVersionAndCovIDFromFile rejects
                        // any other extension, and the Jet 4.0 provider in GetConnectionStr reads
                        // this format.
                        excelworkBook.SaveAs(fileName, Microsoft.Office.Interop.Excel.XlFileFormat.xlExcel8, Type.Missing,
                            Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        excel.DisplayAlerts = true;
                    }
                }
                catch {}
                finally
                {
                    // Closes the workbook without saving again and quits Excel, whether or not the
                    // save succeeded, so no hidden Excel process is left running.
                    if (excelworkBook != null) excelworkBook.Close(false, Type.Missing, Type.Missing);
                    if (excel != null) excel.Quit();
                }
            }
            // This event is raised even when the coverage had no data and nothing was written.
            if (ExcelExportComplete != null) ExcelExportComplete(null, EventArgs.Empty);
        }

        /// <summary>
        /// Adds at most one receipt per Sheet1 row and gathers a message for each row it rejects.
        /// Receipts added before a later exception stay in place.
        /// </summary>
        private void DoExcelImport(string fileName, PTInfo ptInfo)
        {
            double? version;
            int? coverageId;
            // Both values come back null when the file is missing, is not .xls, has no Sheet2
            // data, has a version other than 1, or has a different creator.
            GetVersionAndCovIDFromFile(fileName, out version, out coverageId);
            var errs = new ObservableCollection<string>();

            // A file that passes the version check but names a coverage that is not in this PTInfo
            // gets its own message below.
            if (version.HasValue && coverageId.HasValue)
            {
                //check if valid coverageid
                var covData = ptInfo.Amounts.CovDataList.ContainsKey(coverageId.Value) ?
                    ptInfo.Amounts.CovDataList[coverageId.Value] : null;

                if (covData != null)
                {
                    String connectionString = GetConnectionStr(fileName);

                    OleDbDataReader dr = null;
                    OleDbConnection con = null;
                    try
                    {
                        using (con = new OleDbConnection(connectionString))
                        using (OleDbCommand cmd = con.CreateCommand())
                        {
                            // The ordinals follow the export layout. For example, DESC_COL 2
                            // becomes ordinal 1, and ID_COL 18 becomes ordinal 17.
                            var descIndex = GetIndexForImport(DESC_COL);
                            var qtyReplacedIndex = GetIndexForImport(QTY_REPLACED_COL);
                            var priceIndex = GetIndexForImport(PRICE_COL);
                            var notesIndex = GetIndexForImport(NOTES_COL);
                            var idIndex = GetIndexForImport(ID_COL);
                            var lineNumberIndex = GetIndexForImport(ITEM_NUM_COL);

                            // Looks up each spreadsheet row's RefID against this dictionary.
                            var items = GetPTItemsHash(covData);
                            // With HDR=Yes, row 1 is treated as headers, so the reader starts at
                            // the first data row. The A1:R9999 range limits an import to 9998
                            // rows.
                            cmd.CommandText = "SELECT * FROM [Sheet1$A1:R9999]";
                            con.Open();
                            dr = cmd.ExecuteReader();
                            while (dr.Read())
                            {
                                // Reading stops at the first row with an empty ID cell. Rows after
                                // a blank ID are never processed.
                                if (dr[idIndex] == DBNull.Value) break;

                                var id = Convert.ToInt32(dr[idIndex]);
                                var item = items.ContainsKey(id) ? items[id] : null;
                                if (item != null)
                                {
                                    var receipt = new PTReceiptDoc();
                                    // A blank or zero quantity replaced counts as one unit.
                                    var qtyReplaced = dr[qtyReplacedIndex] != DBNull.Value ? Convert.ToDouble(dr[qtyReplacedIndex]) : 0;
                                    if (qtyReplaced == 0) qtyReplaced = 1;
                                    // Rejects a row when this receipt would push the total
                                    // replaced past the item quantity. For example, with a
                                    // quantity of 5, receipts totalling 3 and a new entry of 3,
                                    // the total is 6, which is greater than 5, so the row is
                                    // rejected.
                                    if (qtyReplaced + item.Receipts.GetTotalQuantity() > item.Quantity)
                                    {
                                        errs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_QTY_EXCEEDED(dr[lineNumberIndex]));
                                    }
                                    else if (dr[priceIndex] == DBNull.Value || Convert.ToDouble(dr[priceIndex]) == 0)
                                    {
                                        // A row needs a non-zero price to produce a receipt. The
                                        // quantity check above takes precedence when both fail.
                                        errs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_NO_PRICE(dr[lineNumberIndex]));
                                    }
                                    else
                                    {
                                        // The receipt is dated at import time, not at any date
                                        // found in the sheet.
                                        receipt.Date = new XWDateTime(DateTime.Now);
                                        // ARCTax is held as a fraction, so 0.08 is stored here as
                                        // a rate of 8.
                                        receipt.SalesTaxRate = item.ActDoc.ARCTax * 100;
                                        receipt.Desc = dr[descIndex] != DBNull.Value ? Convert.ToString(dr[descIndex]) : String.Empty;
                                        receipt.Qty = qtyReplaced;
                                        receipt.SubTotal = Convert.ToDouble(dr[priceIndex]);
                                        receipt.Note = dr[notesIndex] != DBNull.Value ? Convert.ToString(dr[notesIndex]) : String.Empty;
                                        // The total is the subtotal plus tax on it, rounded to
                                        // cents. For example, a subtotal of 100 with an ARCTax of
                                        // 0.08 gives 108.00.
                                        receipt.ReceiptTotal = Core.Sys.SysMath.Round(receipt.SubTotal * (item.ActDoc.ARCTax) + receipt.SubTotal, 2);
                                        receipt.TotalAllowedOverageUserEntered = 0;
                                        receipt.PTBenefitsWithinCoverage = ((ProjectDoc)ptInfo.EstData).Info.PTBenefitsWithinCoverage;

                                        // The receipt has to be added before the replacement cost
                                        // is recomputed from receipts and before Partial is
                                        // reevaluated. Partial stays true while the item quantity
                                        // is still greater than the receipt total.
                                        item.Receipts.Add(receipt);
                                        ptInfo.SetActualReplacementCostFromReceipts(item.ID);
                                        item.Partial = Core.Sys.SysMath.CompareDoubles(item.Quantity, item.Receipts.GetTotalQuantity()) > 0;
                                    }
                                }
                                else
                                {
                                    // Rows whose ID is not among the eligible items are reported
                                    // by their line number and skipped. The import goes on with
                                    // the next row.
                                    errs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_ITEM_NOT_FOUND(dr[lineNumberIndex]));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception stops the rest of the rows. Its message joins the row
                        // messages already gathered.
                        errs.Add(ex.Message);
                    }
                    finally
                    {
                        if (dr != null) dr.Close();
                        if (con != null) con.Close();
                    }
                }
                else
                {
                    errs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_COVERAGE_NOT_FOUND);
                }
            }
            else
            {
                errs.Add(RS.PMT_TRACKER_EXCEL_IMPORT_INVALID_FILE);
            }

            // Raised on every path, with an empty collection when nothing went wrong.
            if (ExcelImportComplete != null) ExcelImportComplete(errs);
        }

        /// <summary>
        /// Maps RefID to its row, keeping only rows whose item is not deleted, whose Act is "+",
        /// and whose RefLabMinID is zero. When two rows share a RefID, the first one found is kept.
        /// </summary>
        private static Dictionary<int, PTRow> GetPTItemsHash(CovData covData)
        {
            var ret = new Dictionary<int, PTRow>();
            foreach (var wsRow in covData.WSData)
            {
                var id = wsRow.Item.RefID;
                if (!wsRow.Item.Deleted && wsRow.Act == "+" &&
                    wsRow.Item.RefLabMinID == 0 && !ret.ContainsKey(id))
                {
                    ret.Add(id, wsRow);
                }
            }
            return ret;
        }

        /// <summary>
        /// Converts a 1-based Excel column number into the 0-based ordinal used by OleDbDataReader.
        /// </summary>
        private static int GetIndexForImport(int index)
        {
            return index - 1;
        }

        /// <summary>
        /// Reads the first data row of Sheet2, which is row 2 because of HDR=Yes, and returns the
        /// version and coverage ID only when the file looks like one of this class's exports. Any
        /// read failure yields two nulls.
        /// </summary>
        private static void GetVersionAndCovIDFromFile(string fileName, out double? version, out int? coverageId)
        {
            version = null;
            coverageId = null;
            if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                // The extension comparison is done in lower case, so ".XLS" is also accepted.
                string extension = Path.GetExtension(fileName).ToLower();
                bool valid = extension == ".xls";
                if (valid)
                {
                    String connectionString = GetConnectionStr(fileName);

                    OleDbDataReader dr = null;
                    OleDbConnection con = null;
                    try
                    {
                        using (con = new OleDbConnection(connectionString))
                        using (OleDbCommand cmd = con.CreateCommand())
                        {
                            // Only the first row matters. A sheet with no data row leaves both
                            // outputs null.
                            cmd.CommandText = "SELECT * FROM [Sheet2$A1:C9999]";
                            con.Open();
                            dr = cmd.ExecuteReader();

                            if (dr.Read())
                            {
                                var versionIndex = GetIndexForImport(VERSION_COL);
                                var covIndex = GetIndexForImport(COVERAGEID_COL);
                                var creatorIndex = GetIndexForImport(PAYMENT_TRACKER_COL);

                                if (dr[versionIndex] != DBNull.Value)
                                {
                                    version = Convert.ToDouble(dr[versionIndex]);
                                    // Any version other than 1 is treated as unknown, which makes
                                    // the import reject the file.
                                    if (version != VERSION_1 || version == null) version = null;
                                }
                                if (dr[covIndex] != DBNull.Value)
                                {
                                    coverageId = Convert.ToInt32(dr[covIndex]);
                                }
                                // A blank creator cell does not reject the file. Only a different,
                                // non-empty value clears both outputs.
                                if (dr[creatorIndex] != DBNull.Value && dr[creatorIndex].ToString() != PAYMENT_TRACKER_EXPORT)
                                {
                                    version = null;
                                    coverageId = null;
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Errors such as a missing Sheet2 or a file that cannot be opened are
                        // turned into an "invalid file" result here rather than thrown.
                        version = null;
                        coverageId = null;
                    }
                    finally
                    {
                        if (dr != null) dr.Close();
                        if (con != null) con.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string for any extension other than .xls. The import path reaches this
        /// method only after the .xls check in GetVersionAndCovIDFromFile has passed.
        /// </summary>
        private static String GetConnectionStr(string fileName)
        {
            String connectionString = String.Empty;
            string extension = Path.GetExtension(fileName).ToLower();
            if (extension == ".xls")
            {
                    var builder = new OleDbConnectionStringBuilder();
                    builder.Provider = "Microsoft.Jet.OLEDB.4.0";
                    builder.DataSource = fileName;
                    // "Excel 8.0" matches the xlExcel8 save format. HDR=Yes treats the first row
                    // as headers, and IMEX=1 reads mixed-type columns as text, which the Convert
                    // calls then parse.
                    builder["Extended Properties"] = "Excel 8.0;HDR=Yes;IMEX=1";
                    connectionString = builder.ConnectionString;
            }
            return connectionString;
        }
    }
}
