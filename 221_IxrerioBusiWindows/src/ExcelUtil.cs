/*
 * Turns an estimate's line items into a DataTable and exports it to Excel, either by driving a
 * running Excel instance through COM interop or, when Excel is not registered, by writing a
 * workbook file the user picks. The static BuildStandardDataTableForExcel creates a short-lived
 * instance, which sets the localized header names into static fields, builds the fixed columns,
 * then walks each group and its items, filtering them, filling one row per kept item and adding
 * note and tag columns as they appear. Column 0 is always the Excluded flag: both exporters skip
 * it as data but use it to gray out rows and strike through value cells. The static Col_ header
 * fields are shared state written during the build and read by SendToExcel and
 * ToExcelWorksheetDoc, so a table must be built before either exporter runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.PCL;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Microsoft.Office.Interop.Excel;
using Jalterel.Core.Calculations;
using Jalterel.Core.Extensions;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.CoverageSharedTables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using ApplicationName = Core.Sys.NoRes.ApplicationName;
using CellFormatType = Core.Data.CellFormatType;
using DataTable = System.Data.DataTable;
using Core.Sys.ScaledXML;

namespace Ixrerio.Busi.Windows
{
    /// <summary>
    /// Instances hold one estimate plus the price data and calculator reused for every item in it;
    /// callers only reach it through the static entry points.
    /// </summary>
    public class ExcelUtil
    {
        /// <summary>
        /// Evaluated once when the type is first used; it decides whether SendQuickEntryToExcel
        /// drives Excel through interop or saves a workbook file instead.
        /// </summary>
        private static readonly bool ExcelExists = Registry.DoesPathExist(RegistryRootEnum.ClassesRoot, "Excel.Application");
		private readonly EstData _ed;
        private ProjExtendedPriceData _extData;
        private ProjExtendedPriceCalculator _extCalc;
        /// <summary>
        /// Read once in the constructor, so the column creation and the row filling for one build
        /// always agree on whether the depreciation percent column exists.
        /// </summary>
        private bool _exportDepreciationPercentage;

        /// <summary>
        /// Private so that each export gets a fresh instance with its own calculator bound to the
        /// given estimate.
        /// </summary>
        private ExcelUtil([NotNull] EstData data)
        {
            _ed = data;
            _exportDepreciationPercentage = data.Xm8State.IsAvailable(AvailableEnum.IWD2_DEPR_PERCENT_ENABLE);
            _extData = new ProjExtendedPriceData();
            _extCalc = new ProjExtendedPriceCalculator(_ed);
        }
        #region STANDARD EXPORT TO EXCEL
        public static DataTable BuildStandardDataTableForExcel([NotNull] EstData data)
        {
	        var excelUtil = new ExcelUtil(data);
            return excelUtil.BuildStandardDataTableForExcel();
        }

        /// <summary>
        /// Rows come out in the order GetGroupIDs returns the groups and, within a group, in
        /// sibling order.
        /// </summary>
        private DataTable BuildStandardDataTableForExcel()
        {
            var groupIDs = _ed.GetGroupIDs();
            var datatable = CreateDataTableWithColumnHeaders();
            foreach (var group in groupIDs)
            {
                AddGroupToDataTable(group, datatable);
            }

            return datatable;
        }

        #region COLUMN HEADERS
        //is internal for unit tests
        internal static string Col_GroupCode, Col_GroupDesc, Col_Cat, Col_Sel, Col_Desc, Col_Qty, Col_Age, Col_Condition, Col_ItemAmount,
                     Col_SalesTax, Col_ReportedCost, Col_UnitCost, Col_RCV, Col_Life, Col_DeprRecoverable,
                     Col_DeprType, Col_DeprAmount, Col_DeprPercent, Col_ACV, Col_Coverage, Col_Tax, Col_Replace,
                     Col_Owner, Col_OriginalVendor;
        /// <summary>
        /// Unlike the headers above, these two never depend on the resource strings; Excluded must
        /// stay at column index 0 because both exporters start reading at index 1.
        /// </summary>
        internal const string Col_Excluded = "Excluded", Col_LineNumber = "#";


        /// <summary>
        /// Writes to static fields, so they hold the strings of the most recent build; anything
        /// that reads them before the first build sees null.
        /// </summary>
        private void AssignColumnHeaders()
        {
            Col_GroupCode  = RS.DATA_TRANS_GROUP_CODE;
            Col_GroupDesc  = Core.Data.Res.RS.GROUP_DESCRIPTION;
            Col_Cat        = RS.IXRERIO_CAT;
            Col_Sel        = RS.IXRERIO_SEL;
            Col_Desc       = RS.PL_COMP_MERGE_DESC;
            Col_Qty        = RS.QTY1;
            Col_Age        = RS.AGE;
            Col_Condition  = RS.CONDITION;
            Col_ItemAmount = RS.ITEM_AMOUNT;
            Col_SalesTax   = RS.SALES_TAX;
            Col_ReportedCost = RS.REPORTED_COST;
            Col_UnitCost   = RS.UNIT_COST;
            Col_RCV        = RS.RCV;
            Col_Life       = RS.LIFE;
            Col_DeprRecoverable = RS.DEPRECIATE_RECOVERABLE;
            Col_DeprType       = RS.DEPRECIATION_TYPE1;
            Col_DeprAmount     = RS.CCTE_DEPRECIATION_AMOUNT;
            Col_DeprPercent    = RS.DEPRECIATION_PERCENTAGE_APPLIED;
            Col_ACV            = RS.ACV;
            Col_Coverage       = RS.COVERAGE;
            Col_Tax            = RS.TAX;
            Col_Replace        = RS.REPLACE;
            Col_Owner          = RS.OWNER;
            Col_OriginalVendor = RS.ORIGINAL_VENDOR;
        }

        /// <summary>
        /// The order of Columns.Add here is the order of the exported columns; note and tag columns
        /// are appended after these as rows introduce them.
        /// </summary>
        private DataTable CreateDataTableWithColumnHeaders()
        {
            AssignColumnHeaders();
            var datatable = new DataTable();
            datatable.Columns.Add(Col_Excluded,typeof(bool));
            // The default guarantees a bool in every row, which the exporters cast directly.
            datatable.Columns[Col_Excluded].DefaultValue = false;
            datatable.Columns.Add(Col_LineNumber,typeof(int));
            datatable.Columns.Add(Col_GroupCode,typeof(string));
            datatable.Columns.Add(Col_GroupDesc,typeof(string));
            datatable.Columns.Add(Col_Desc,typeof(string));

            datatable.Columns.Add(Col_Age, typeof(double));
            datatable.Columns.Add(Col_Condition, typeof(string));
            datatable.Columns.Add(Col_Qty, typeof(double));
            datatable.Columns.Add(Col_ItemAmount, typeof(double));

            datatable.Columns.Add(Col_ReportedCost, typeof(double));

            

            datatable.Columns.Add(Col_UnitCost, typeof(double));
            datatable.Columns.Add(Col_Coverage, typeof(string));

            datatable.Columns.Add(Col_SalesTax, typeof(double));

            // Typed as string rather than double because the cell may hold the unit-price text
            // from GetUnitPrice; both exporters parse it back to a number when they can.
            datatable.Columns.Add(Col_RCV, typeof(string));

            datatable.Columns.Add(Col_Life, typeof(double));
            datatable.Columns.Add(Col_DeprType, typeof(string));
            datatable.Columns.Add(Col_DeprAmount, typeof(double));
            if (_exportDepreciationPercentage)
            {
                // Added only when the estimate's availability flag is on; FillRowFromTrItem checks
                // the same flag before writing into it.
                datatable.Columns.Add(Col_DeprPercent, typeof(double));
            }
            datatable.Columns.Add(Col_DeprRecoverable, typeof(string));

            datatable.Columns.Add(Col_ACV, typeof(double));

            datatable.Columns.Add(Col_Tax, typeof(string));
            datatable.Columns.Add(Col_Replace, typeof(string));
            

            datatable.Columns.Add(Col_Cat, typeof(string));
            datatable.Columns.Add(Col_Sel, typeof(string));


            datatable.Columns.Add(Col_Owner, typeof(string));
            datatable.Columns.Add(Col_OriginalVendor, typeof(string));
            return datatable;
        }

        #endregion
        /// <summary>
        /// A group that cannot be found, or that has no items, adds no rows.
        /// </summary>
        private void AddGroupToDataTable(int group, [NotNull]DataTable table)
        {
            GroupingDoc groupingDoc;
            if (_ed.EstimateDoc.Get(group, out groupingDoc) == false)
                return;//this shouldn't ever happen
           
            string code = groupingDoc.Code;
            string description = _ed.Translator.GrpDescToDisplay(groupingDoc.Desc);
            ItemDoc itemDoc;
            if (groupingDoc.Items.GetFirst(out itemDoc) == false)
            {
                return;
            }
            do
            {
                // A new transfer item per line; ShouldAddItemToExcel fills it through
                // GetFromLinObj, so the filter call has to run before FillRowFromTrItem reads from
                // it.
                TransferItemDoc trItem = TransferItemDoc.Create();
				if (ShouldAddItemToExcel(itemDoc, groupingDoc, trItem))
                {
					DataRow row = table.NewRow();
                    FillRowFromTrItem(trItem, row);
                    row[Col_GroupCode] = code;
                    row[Col_GroupDesc] = description;
                    // Runs before the row is added and may add new note columns to the table.
                    AddNotes(table, row, itemDoc);
                    table.Rows.Add(row);
                }
            } while (itemDoc.GetNextSibling(out itemDoc));
        }

        /// <summary>
        /// Each note gets its own column named by position, so an item with three notes creates
        /// "Note 1" to "Note 3" if they are missing; rows with fewer notes get the empty-string
        /// default in the extra columns.
        /// </summary>
        private void AddNotes([NotNull]DataTable table, [NotNull]DataRow row, [NotNull]ItemDoc item)
        {
            //we always export every coverage.
            CoverageIDList allCoverages = new CoverageIDList();
            // The coverage list is rebuilt for every item, and all coverages are passed so that
            // notes are not limited to one coverage.
            _ed.EstimateDoc.FillWithAllCoverages(allCoverages);
            List<NoteInfo> helper = _ed.GetNotesForItem(item.ID, true, false, true, false, allCoverages);
            // A null list adds nothing; an empty list adds nothing either, because the loop does
            // not run.
            if (helper == null)
                return;
            for (int i = 0; i < helper.Count; i++)
            {
                string noteCol = string.Format(RS.NOTE1 + " {0}", i + 1);
                if (!table.Columns.Contains(noteCol))
                {
                    table.Columns.Add(noteCol, typeof(string));
                    table.Columns[noteCol].DefaultValue = String.Empty;
                }
                string noteText = RtfParser.PlainTextFromRtf(helper[i].NoteText);
                // Line breaks become spaces so each note fits on one line in its cell, e.g.
                // "a\r\nb" becomes "a  b".
                noteText = noteText.Replace('\r', ' ').Replace('\n', ' ').Trim();
                row[noteCol] = noteText;
            }
        }

        private void FillRowFromTrItem([NotNull]TransferItemDoc trItem, [NotNull]DataRow row)
        {
            #region FILL ROW
            // Marked as excluded when its availability is EXCLUDED, or when the estimate filter is
            // active and the item is filtered out; availability-excluded rows reach this point
            // only when the UI shows excluded items.
            row[Col_Excluded] = (trItem.Availability == ItemAvailabilityType.EXCLUDED || _ed.EstimateDoc.EstFilter.Active && trItem.FilterExcluded);
            row[Col_LineNumber] = trItem.LineNumber;
            row[Col_Cat] = _ed.Translator.CatCodeToDisplay(trItem.Cat, _ed.EstimateDoc.EmbeddedPL.NonEnglishBased);
            row[Col_Sel] = _ed.Translator.SelCodeToDisplay(trItem.Cat,trItem.Sel, _ed.EstimateDoc.EmbeddedPL.NonEnglishBased);
            string fullDesc;
            _ed.ExpandDescAndTranslate(trItem, out fullDesc);//send pl descriptions to excel
            row[Col_Desc] = fullDesc;
            row[Col_Qty] = trItem.Qty;
            row[Col_Age] = trItem.Age;
            row[Col_Condition] = DeprecConditionMethods.GetName(trItem.DeprecCondition);
            
            string unitPrice;
            // Returns the numeric unit price and also gives a text form, which is used below to
            // choose the RCV cell's content.
            double unitPriceDouble = trItem.GetUnitPrice(trItem.Act, out unitPrice, _ed.GetUnitPriceDecPlaces());
            row[Col_UnitCost] = unitPriceDouble;
            
            double rcv;
            double acv;
            double depr;
            double salesTax;
            CalculatePrices(trItem, out depr, out acv, out rcv, out salesTax);
            // The item amount comes from the unit price, quantity and decimal places, separately
            // from the RCV total produced by CalculatePrices.
            row[Col_ItemAmount] = (double)trItem.GetExtendedPrice(trItem.Act, trItem.Qty, _ed.GetUnitPriceDecPlaces());
            row[Col_SalesTax] = (double)(SysMath.Round(salesTax, 2));
            // When GetUnitPrice produced text, that text fills the RCV cell; otherwise the
            // computed total, rounded to two places, is stored as a string in the current culture.
            row[Col_RCV] = unitPrice.Length == 0 ? SysMath.Round(rcv, 2).ToString() : unitPrice;
            row[Col_ACV] = (double)(SysMath.Round(acv, 2));
            row[Col_ReportedCost] = (double)(trItem.ReportedCost);
            row[Col_DeprAmount] = (double)(depr);
            if (_exportDepreciationPercentage)
            {
                // For example, depreciation 25 on an RCV of 200 gives 12.5, which is stored after
                // rounding to two places.
                double pct = SysMath.SafeDivide(depr, rcv)*100;
                row[Col_DeprPercent] = (double) (SysMath.Round(pct,2));
            }
           
            row[Col_Life] = (double)(trItem.LifeExpectancy);
            row[Col_DeprRecoverable] = YesNoFromBool(trItem.Recoverable);
            // Any type not listed here leaves the depreciation type cell at its default value.
            switch (trItem.DeprecType)
            {
                case DeprecType.AGE_BASED:
                    row[Col_DeprType] = RS.DEPRECIATE_BY_AGE;
                    break;
                case DeprecType.MONEY:
                    row[Col_DeprType] = RS.DEPRECIATE_BY_AMOUNT_STR;
                    break;
                case DeprecType.PERCENT:
                    row[Col_DeprType] = RS.DEPRECIATE_BY_PERCENT;
                    break;
                case DeprecType.SCHEDULE:
                    row[Col_DeprType] = RS.CUSTOM_SCHEDULE;
                    break;
                case DeprecType.NOTHING:
                    row[Col_DeprType] = Jalterel.Core.ResourceStrings.Data.RS.GLOBAL_UNKNOWN;
                    break;
            }

            var cov = _ed.GetCoverageasUsedByItem(trItem);
            // When the item has no known sub-limit coverage, the coverage's own name is used;
            // otherwise the name of the matching sub-coverage is looked up.
            row[Col_Coverage] = trItem.KnownSubLimitCoverageID == 0 ? cov.Name :  _ed.GetSubCovName(cov.CoverageID, cov.SubCoverageID);
            row[Col_Tax] = YesNoFromBool(trItem.Taxable);
            row[Col_Replace] = YesNoFromBool(trItem.MarkedForReplacement);
            row[Col_Owner] = trItem.Owner;
            row[Col_OriginalVendor] = trItem.OriginalVendor;
            AddTags(row, trItem.Tags);
            #endregion
        }

        /// <summary>
        /// Each distinct tag name becomes a string column on first sight, with an empty-string
        /// default for rows without that tag; a tag whose name equals an existing column writes
        /// into that column.
        /// </summary>
        private static void AddTags([NotNull] DataRow row, [NotNull] TagCollection tags)
        {
            DataTable table = row.Table;
            foreach (Tag tag in tags)
            {
                if (!table.Columns.Contains(tag.Name))
                {
                    table.Columns.Add(tag.Name, typeof(string));
                    table.Columns[tag.Name].DefaultValue = String.Empty;
                }
                row[tag.Name] = tag.TagStringValue;
            }
        }

        private static string YesNoFromBool(bool value) => value == false ? Jalterel.Core.ResourceStrings.Data.RS.EWD2_NO : Jalterel.Core.ResourceStrings.Data.RS.EWD2_YES;

        #region CALCULATE ITEM PRICES

        /// <summary>
        /// All four outputs start at zero and stay zero when the calculator cannot read the item,
        /// because the error text is not shown here. ACV is RCV minus depreciation. For a normal
        /// item it is clamped at zero: RCV 100 with depreciation 130 gives ACV 0 while depreciation
        /// stays 130. For a credit item a negative ACV is replaced by the RCV and depreciation is
        /// zeroed: RCV -50 with depreciation 10 gives ACV -60, so ACV becomes -50 and depreciation
        /// 0.
        /// </summary>
        private void CalculatePrices([NotNull]TransferItemDoc trItem, out double depr, out double acv, out double rcv, out double salesTax)
        {
            depr = rcv = acv = salesTax = 0;
            string outError;
            if (_extData.GetFromTransferItem(_extCalc, new TransferContainerWithItem(trItem, trItem.Container), out outError) == false)
                return;//this would show an error that was apporiate for display in a thick UI but would not work to display for Excel.
            // When the calculator has no item, an empty ExtendedPriceData supplies the tax and
            // total instead.
            ExtendedPriceData xpItem = _extData.GetItem() ?? new ExtendedPriceData();
            depr = _extData.GetDeprecTotal();
            salesTax = xpItem.GetTax();
            rcv = xpItem.TotalPrice;
            acv = rcv - depr;
            if (!trItem.CreditItem)
                acv = SysMath.AtLeastZero(acv);
            else
            {
                if (acv < 0)
                {
                    acv = rcv;
                    depr = 0.00;
                }
            }
        }

        #endregion
        #region FILTERING
        /// <summary>
        /// The checks run in a set order. Excluded or filtered-out items are dropped first.
        /// GetFromLinObj then fills trItem, and its failure also drops the item. The view-filter
        /// check needs the filled trItem, so it must come after that call. Finally, only LINE_ITEM
        /// entries are kept.
        /// </summary>
        private bool ShouldAddItemToExcel([NotNull]IItemDoc item, IGroupingDoc group, [NotNull]TransferItemDoc trItem)
        {

           if (!_ed.EstimateDoc.UI.ShowExcluded && item.Availability == ItemAvailabilityType.EXCLUDED ||_ed.EstimateDoc.EstFilter.Active && item.FilterExcluded)
                return false;
            if (trItem.GetFromLinObj(trItem.Container, _ed.Translator, _ed.EstimateDoc, item, group) != ErrorStatus.OK)
                return false;

            if (_ed.Ewd2Communicate != null && !_ed.Ewd2Communicate.IsItemInViewFilter(trItem))
            {
                return false;
            }

            return trItem.Type == TransferItemType.LINE_ITEM;
        }
        #endregion

        #region SEND TO EXCEL

        /// <summary>
        /// The table is always built first. The export path depends on ExcelExists. On the file
        /// path, the error stays empty, and cancelling the dialog writes nothing.
        /// </summary>
        public static void SendQuickEntryToExcel(EstData estData, out string error)
        {
            error = "";
            var table = BuildStandardDataTableForExcel(estData);
            if (ExcelExists)
                SendToExcel(table,out error);
            else
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog {FileName = "Book1", DefaultExt = ".xls",Filter = "Excel Files | *.xls"};
                if ((bool)saveFileDialog.ShowDialog())
                {
                    // The stream from the dialog is disposed by the using block once the workbook
                    // bytes have been written.
                    Stream fileStream = saveFileDialog.OpenFile();
                    using (fileStream)
                    {
                        // The workbook bytes are built from the same worksheet document that
                        // ToExcelWorksheetDoc produces.
                        byte[] fileBytes = Core.Busi.ExcelUtils.CreateWorkbook(ToExcelWorksheetDoc(table));
                        fileStream.Write(fileBytes, 0, fileBytes.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Table columns 1 to Count-1 map one-to-one onto sheet columns 1 to colCount, leaving out
        /// the Excluded flag. Table row i is written to sheet row i+2, below the header in row 1.
        /// </summary>
        private static void SendToExcel([NotNull]DataTable dataTable, out string error)
        {
            error = "";
            var rowCount = dataTable.Rows.Count;
            var colCount = dataTable.Columns.Count - 1;

            // The limit is checked before Excel is started, so too wide a table returns only the
            // error text.
            if (colCount > 256)
            {
                error = RS.EWD2_EXCEL_TOO_MANY_COLUMNS(colCount, 256);
                return;
            }
            // The caller's culture is saved here and restored in the finally block, even when
            // interop throws.
            var originalCulture = CultureInfo.CurrentCulture;
            Microsoft.Office.Interop.Excel.Application oExcel = null;
            try
            {
                // In any culture other than LCID 1033, every cell is formatted as text and values
                // are written as strings. In 1033, only the header row and sheet column 2 are
                // text, and numeric columns are converted back to doubles.
                var useUnicodeStyle = originalCulture.LCID != 1033;
                //Excel interop works in US culture
                Cultures.CurrentInfo = new CultureInfo(1033);
                oExcel = new Microsoft.Office.Interop.Excel.Application();
                oExcel.Visible = false;


                bool hyperLinkHack = false;
                int startVersionNumber = 0;
                // Parses the leading run of digits from Excel's version string, e.g. "16.0" gives
                // start 0, end 2 and the number 16; above 10, strings longer than 256 characters
                // are cut to their first 256.
                string verString = oExcel.Version;
                //find the first number to start our version parsing
                while (!Char.IsNumber(verString[startVersionNumber]) && startVersionNumber < verString.Length)
                    startVersionNumber++;

                if (startVersionNumber < verString.Length)
                {
                    int endVersionNumber = startVersionNumber;
                    //find the next non number so we have a parseable number to get
                    while (Char.IsNumber(verString[endVersionNumber]) && endVersionNumber < verString.Length)
                        endVersionNumber++;
                    Int32 version;
                    if (Int32.TryParse(verString.Substring(startVersionNumber, endVersionNumber - startVersionNumber),
                                       out version))
                    {
                        hyperLinkHack = version > 10;
                    }
                }

                var sheet = (Worksheet)oExcel.Workbooks.Add().ActiveSheet;
                var cells = sheet.Cells;
                if (useUnicodeStyle)
                {
                    sheet.Range[cells[1, 1], cells[rowCount + 1, colCount]].NumberFormat = "@";
                }
                else
                {
                    sheet.Range[cells[1, 1], cells[1, colCount]].NumberFormat = "@";
                    // Sheet column 2 holds table column 2, the group code, which is kept as text.
                    sheet.Range[cells[1, 2], cells[rowCount + 1, 2]].NumberFormat = "@";

                }
                for (int j = 1; j <= colCount; j++)
                {
                    cells[1, j] = dataTable.Columns[j].Caption;
                }

                // All values are gathered in this array and written with a single Value2
                // assignment further down, while number formats, colors and strikethrough are set
                // cell by cell as the rows are scanned.
                var array = new object[rowCount, colCount];
                for (int i = 0; i < rowCount; i++)
                {
                    var excluded = (bool)dataTable.Rows[i][Col_Excluded];
                    if (excluded)
                        sheet.Range[cells[i + 2, 1], cells[i + 2, colCount]].Font.Color = Color.DarkGray;
                    for (int j = 0; j < colCount; j++)
                    {
                        // Every value is first turned into a string, so a DBNull cell becomes
                        // empty text.
                        object o = dataTable.Rows[i][j + 1].ToString();
                        if (!useUnicodeStyle)
                        {
                            // Numeric and RCV cells whose text parses are stored as doubles shown
                            // with two decimals, e.g. "12.5" becomes 12.5; RCV text that does not
                            // parse stays as text.
                            if ((dataTable.Columns[j + 1].DataType == typeof(double) || dataTable.Columns[j + 1].Caption == Col_RCV) && useUnicodeStyle == false)
                            {
                                double val;
                                if (Double.TryParse((String)o, out val))
                                {
                                    o = val;
                                    sheet.Range[cells[i + 2, j + 1], cells[i + 2, j + 1]].NumberFormat = "0.00";
                                }
                            }
                        }
                        // For excluded rows the whole row has already been grayed; only the RCV
                        // and ACV cells are also struck through.
                        if (excluded && dataTable.Columns[j + 1].Caption == Col_RCV)
                            sheet.Range[cells[i + 2, j + 1], cells[i + 2, j + 1]].Font.Strikethrough = true;
                        else if (excluded && dataTable.Columns[j + 1].Caption == Col_ACV)
                            sheet.Range[cells[i + 2, j + 1], cells[i + 2, j + 1]].Font.Strikethrough = true;
                        if (hyperLinkHack && o is string && ((string)o).Length > 256)
                            o = o.ToString().Substring(0, 256);
                        array[i, j] = o;
                    }
                }
                sheet.Range[cells[1, 1], cells[1, colCount]].Font.Bold = true;
                sheet.Range[cells[1, 1], cells[1, colCount]].Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                sheet.Range[cells[2, 1], cells[rowCount + 1, colCount]].Value2 = array;
                sheet.Range[cells[1, 1], cells[rowCount + 1, colCount]].EntireColumn.AutoFit();
            }
            catch (Exception e)
            {
                // Any failure is turned into the returned error text; the Excel window is still
                // handed over in the finally block.
                error = Core.Data.Res.RS.CUI_EXCEL_EROR(e.Message);
            }
            finally
            {
                // Excel is shown and left under the user's control rather than closed, including
                // after an error.
                if (oExcel != null)
                {
                    oExcel.Visible = true;
                    oExcel.UserControl = true;
                }

                Cultures.CurrentInfo = originalCulture;//back to original.
            }
        }
        #endregion
        #endregion

        #region Export DataTable to Excel doc
        /// <summary>
        /// Returns an ExcelWorksheeDoc based on a DataTable used for QuickEntry
        /// </summary>
        [NotNull]
        public static ExcelWorksheetDoc ToExcelWorksheetDoc([NotNull]DataTable table)
        {
            #region // Write out columns
            ExcelWorksheetDoc ewDoc = new ExcelWorksheetDoc();
            DataRowCollection dataRows = table.Rows;

            // An empty table gives an empty document with no header row.
            if (dataRows.Count <= 0)
            {
                return ewDoc;
            }

            ExcelRowDoc headerRow = new ExcelRowDoc();
            headerRow.IsHeaderRow = true;

            // Header cells start from table column 1 and use zero-based document columns, so table
            // column i becomes document column i-1.
            for (int i = 1; i < table.Columns.Count; i++)
            {
                ExcelCellDoc EWD2Cell = new ExcelCellDoc();
                EWD2Cell.Value = table.Columns[i].Caption;
                EWD2Cell.Column = i - 1;
                EWD2Cell.Format = CellFormatType.TextBold;
                EWD2Cell.Alignment = ColumnAlignment.LEFT;

                headerRow.Cells.Add(EWD2Cell);
            }

            ewDoc.Rows.Add(headerRow);

            // This count includes the Excluded column, which is why the cell loop starts at 1.
            int numCols = table.Columns.Count;
            #endregion

            //For each eligible row...
            for (int rowIdx = 0; rowIdx < dataRows.Count; rowIdx++)
            {
                DataRow curRow = dataRows[rowIdx];
                bool item_excluded = (bool)curRow[Col_Excluded];

                ExcelRowDoc EWD2Row = new ExcelRowDoc();

                //Each cell in the row
                for (int i = 1; i < numCols; i++)
                {
                    ExcelCellDoc ewCell = new ExcelCellDoc();
                    DataColumn curCol = table.Columns[i];

                    // Values are read by caption; DBNull values become empty text through
                    // ToString.
                    object val = curRow[curCol.Caption] ?? "";

                    ewCell.Column = i - 1;
                    ewCell.Value = val.ToString();
                    ewCell.Alignment = ColumnAlignment.LEFT;

                    // Same rule as the interop path: double columns and RCV are converted when the
                    // text parses in the current culture, and are shown with two decimal places.
                    if (curCol.DataType == typeof(double) || curCol.Caption == Col_RCV)
                    {
                        double val_double;
                        if (double.TryParse(val.ToString(), out val_double))
                        {
                            ewCell.Value = val_double;
                            ewCell.DecimalPlaces = 2;
                        }
                    }

                    // format by style
                    if (item_excluded == true)
                    {
                        // first apply excluded
                        ewCell.TextStyle = ExcelCellTextStyle.Excluded;

                        // The strike-out flag is combined with the Excluded style, so RCV and ACV
                        // cells of excluded rows carry both styles.
                        if (table.Columns[i].Caption == Col_ACV || table.Columns[i].Caption == Col_RCV)
                        {
                            // then apply strike out
                            ewCell.TextStyle |= ExcelCellTextStyle.StrikeOut;
                        }
                    }
                    EWD2Row.Cells.Add(ewCell);
                }
                ewDoc.Rows.Add(EWD2Row);
            }
            return ewDoc;
        }

        #endregion
    }
}
