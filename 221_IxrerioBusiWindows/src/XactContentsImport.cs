/*
 * Imports a contents list from an Excel workbook into an estimate in two phases. The first phase
 * opens the file through Excel interop, checks the template version on the "Inventory" sheet,
 * reads that version's block of cells into a 2D array and turns each non-empty row into an
 * ExcelRowMIL, setting zero quantities to 1 and zeroing negative ages. The second phase,
 * ImportData, runs once the estimate's depreciation list is ensured. It adds a group named after
 * the file under the root group, adds a subgroup per room name, builds one transfer item per row
 * and inserts it, followed by an optional note item. Status values carry partial problems back to
 * the caller, and StatusToMessage turns them into text.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
// Need distinct using to avoid being confused by EstimateData.Tag :(
using ProjectCoreTag = Jalterel.Core.Pricelist.Tag;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Res = Ixrerio.Data.Res.RS;
using System.Threading.Tasks;

namespace Ixrerio.Busi.Windows
{
    public class XactContentsImport
    {
        /// <summary>
        /// Quantities whose absolute value is below this count as zero and are replaced with 1 in
        /// GetMILData.
        /// </summary>
        private const double EPSILON = 0.0001;

        /// <summary>
        /// A workbook without a sheet of this name ends in WrongFormat, either through the null
        /// check in GetExcelData or through its general catch.
        /// </summary>
        private const string INVENTORY_SHEET = "Inventory";

        [CanBeNull]
        public TaskScheduler MainTaskScheduler;

        [NotNull]
        public FileInfo FI { get; }

        [CanBeNull]
        public EDPL.EDPL EDPL { get; }

        /// <summary>
        /// The EDPL passed here is checked for null in the public ImportData before anything
        /// touches the estimate.
        /// </summary>
        public XactContentsImport(
            [NotNull]                   FileInfo excelFI,
            [NotNull]                   EDPL.EDPL edpl,
            [CanBeNull]                 TaskScheduler mainTS)
        {
            FI = excelFI;
            EDPL = edpl;
            MainTaskScheduler = mainTS;
        }

        /// <summary>
        /// Everything, including the Excel automation, runs synchronously on the calling thread,
        /// and the returned task is already completed. The rows in the tuple are null whenever
        /// reading stopped before row conversion or row conversion failed.
        /// </summary>
        public Task<Tuple<ImportStatus, List<ExcelRowMIL>>> ExtractDataFromExcel()
        {
            var tcs = new TaskCompletionSource<Tuple<ImportStatus, List<ExcelRowMIL>>>();

            var status = GetMILDataFromExcel(out var rowData);
            
            tcs.TrySetResult(new Tuple<ImportStatus, List<ExcelRowMIL>>(status, rowData));
            return tcs.Task;
        }

        /// <summary>
        /// Checks run in this order: the file exists, the extension is an Excel one, the workbook
        /// can be read, and the rows can be converted. The first failing status is returned. The
        /// warning statuses from GetMILData still come with filled rows.
        /// </summary>
        public ImportStatus GetMILDataFromExcel(out List<ExcelRowMIL> excelRows)
        {
            excelRows = null;

            string filePath = FI.FullName;

            if (!FI.Exists)
            {
                return ImportStatus.FileNotFound;
            }

            if (!SysFile.IsExcelFileExt(Path.GetExtension(filePath)))
            {
                return ImportStatus.WrongFormat;
            }

            ImportStatus excelStatus = GetExcelData(filePath, out var excelData, out var versionData);

            if (excelStatus != ImportStatus.Success)
            {
                return excelStatus;
            }

            return GetMILData(excelData, versionData, out excelRows);
        }

        /// <summary>
        /// This function can be called from the main thread only!
        ///
        /// </summary>
        [CanBeNull]
        public Task<Tuple<ImportStatus, SearchData, int>> ImportData(
            [NotNull]               List<ExcelRowMIL> excelRows,
                                    XactContentsImportOptions options)
        {
            // The task is completed from inside the EnsureDeprListAsync callback, so a caller
            // awaiting it continues only after the import has run.
            var tcs = new TaskCompletionSource<Tuple<ImportStatus, SearchData, int>>();

            if (EDPL != null)
            {
                var estData = EDPL.ED;

                estData.EnsureDeprListAsync(() =>
                {
                    // UIExchange is detached for the length of the import and put back afterwards,
                    // so the item inserts run with UIExchange set to null.
                    var UIExchange = estData.UIExchange;
                    estData.UIExchange = null;

                    var status = ImportData(excelRows, options, out var searchData, out var parentGrpID);

                    estData.UIExchange = UIExchange;

                    // The estimate is marked changed whatever status the import returned.
                    estData.Changed = true;

                    tcs.TrySetResult(new Tuple<ImportStatus, SearchData, int>(status, searchData, parentGrpID));
                });
            }
            else
            {
                // Without an EDPL the task completes at once with ErrorParentGroupNotFound, no
                // search data and group 0.
                tcs.TrySetResult(new Tuple<ImportStatus, SearchData, int>(ImportStatus.ErrorParentGroupNotFound, null, 0));
            }

            return tcs.Task;
        }

        /// <summary>
        /// The two warning statuses mean the rows were still read and imported, only with
        /// quantities forced to 1 or ages reset to 0.
        /// </summary>
        public static bool WasImportSuccessful(ImportStatus status)
        {
            return status == ImportStatus.Success ||
                   status == ImportStatus.ItemsWithoutQuantityFoundAndSetTo1 ||
                   status == ImportStatus.ItemsWithInvalidAgeFound;
        }

        /// <summary>
        /// Success and any status not listed return null, so there is no text to show for them.
        /// </summary>
        public string StatusToMessage(ImportStatus status)
        {
            switch (status)
            {
                case ImportStatus.FileNotFound:
                    return Res.EWD2_CANT_ACCESS_FILE(FI.Name);
                case ImportStatus.WrongFormat:
                // A missing parent group shares the wrong-format message through the fall-through.
                case ImportStatus.ErrorParentGroupNotFound:
                    return Res.EWD2_WRONG_FORMAT_MIL;
                case ImportStatus.ItemsWithoutQuantityFoundAndSetTo1:
                    return Res.EWD2_MIL_NO_QUANTITY;
                case ImportStatus.NoProvider:
                    return Res.EXCEL_IMPORT_NO_PROVIDER;
                case ImportStatus.ItemsWithInvalidAgeFound:
                    return Res.EWD2_MIL_INVALID_AGE;
                case ImportStatus.NoItemFound:
                    return Res.EWD2_NO_ITEMS_FOUND;
                default:
                    return null;
            }
        }

        /// <returns>May return a null input.</returns>
        [CanBeNull]
        public static string GetValidatedString([CanBeNull] string name, int maxLen)
        {
            if ((name != null) && (name.Length > maxLen))
            {
                name = name.Substring(0, maxLen);
            }

            return name;
        }

        /// <summary>
        /// Starts its own Excel instance, opens the workbook and reads the whole layout block in
        /// one call. The out values are set only when the sheet and its version check both pass.
        /// </summary>
        private static ImportStatus GetExcelData(
            string filePath,
            out object[,] excelData,
            out IContentsImportVersionData versionData)
        {
            excelData = null;
            versionData = null;

            ApplicationClass excelApp = null;
            Workbook excelWorkBook = null;
            try
            {
                excelApp = new ApplicationClass();

                // The third argument opens the workbook read-only, and it is closed below without
                // saving.
                excelWorkBook = excelApp.Workbooks.Open(
                    filePath, 0, true, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                    "\t", false, false, 0, true, Type.Missing, Type.Missing);


                Worksheet wSheet = (Worksheet)((Sheets)excelWorkBook.Sheets)[INVENTORY_SHEET];
                if (wSheet == null)
                {
                    return ImportStatus.WrongFormat;
                }


                // The version is read from the sheet before the block is read, because the layout
                // decides which cells to take.
                if (!ContentsImportVersions.SheetHasValidVersion(wSheet, out versionData))
                {
                    return ImportStatus.WrongFormat;
                }

                var excelRange = wSheet.Range[versionData.RangeStart, versionData.RangeEnd];
                // Value on a multi-cell range returns a 1-based object[,] in which empty cells are
                // null. For the shown layouts it has 5000 rows.
                excelData = (object[,])excelRange.Cells.Value;
                return ImportStatus.Success;
            }
            catch (IOException)
            {
                // IOException maps to FileNotFound, while any other exception, such as a COM error
                // or a failed cast, maps to WrongFormat.
                return ImportStatus.FileNotFound;
            }
            catch
            {
                return ImportStatus.WrongFormat;
            }
            finally
            {
                // This runs on every path, including the early returns inside try. It closes the
                // workbook, quits Excel and releases both COM references.
                if (excelWorkBook != null)
                {
                    excelWorkBook.Close(false);
                    Marshal.ReleaseComObject(excelWorkBook);
                }

                if (excelApp != null)
                {
                    excelApp.Quit();
                    Marshal.ReleaseComObject(excelApp);
                }
            }
        }

        /// <summary>
        /// Converts array rows until the last row is reached or parser.EmptyRowTolerance null rows
        /// have been seen. numEmptyRows is never reset, so empty rows scattered between data rows
        /// all count toward that limit.
        /// </summary>
        private static ImportStatus GetMILData(
            object[,] excelData,
            IContentsImportVersionData versionData,
            out List<ExcelRowMIL> excelRows)
        {
            bool itemsMissingQty = false;
            bool itemMissingOrHasInvalidAge = false;

            try
            {
                var parser = new TemplateRowParser();

                // Excel arrays are 1 based, not 0  ¯\_(ツ)_/¯.
                var lastRow = excelData.GetUpperBound(0);

                // Capacity equals the row count of the block, which is the most rows that can be
                // added.
                excelRows = new List<ExcelRowMIL>(lastRow);


                int numEmptyRows = 0;
                for (int r = 1; r <= lastRow && numEmptyRows < parser.EmptyRowTolerance; r++)
                {
                    var row = GetExcelRow(excelData, r);


                    // A null result counts as an empty row and adds nothing to the list.
                    var newRow = parser.DataRowToMilRow(row, versionData);

                    if (newRow == null)
                    {
                        numEmptyRows++;
                    }
                    else
                    {
                        // A row whose combined age is negative has both age parts reset to 0 and
                        // sets the invalid-age flag.
                        if (SysMath.IsNegative(newRow.AgeMonths / 12 + newRow.AgeYears))
                        {
                            itemMissingOrHasInvalidAge = true;
                            newRow.AgeMonths = 0;
                            newRow.AgeYears = 0;
                        }

                        // A quantity of zero, within EPSILON, becomes 1. For example, a blank
                        // quantity that parses to 0 is imported as 1 item.
                        if (Math.Abs(newRow.QuantityLost) < EPSILON)
                        {
                            newRow.QuantityLost = 1;
                            itemsMissingQty = true;
                        }
                        
                        excelRows.Add(newRow);
                    }
                }
            }
            catch
            {
                // Any exception during conversion discards all rows read so far.
                excelRows = null;
                return ImportStatus.WrongFormat;
            }

            // The missing-quantity warning outranks the age warning. When both occur, only
            // ItemsWithoutQuantityFoundAndSetTo1 is returned, although both corrections were made.
            if (itemsMissingQty)
            {
                return ImportStatus.ItemsWithoutQuantityFoundAndSetTo1;
            }

            if (itemMissingOrHasInvalidAge)
            {
                return ImportStatus.ItemsWithInvalidAgeFound;
            }

            return ImportStatus.Success;
        }

        /// <summary>
        /// Copies one row of the 1-based matrix into a 0-based array. For example, with 12 columns,
        /// excelMatrix[r, 1] to excelMatrix[r, 12] become arr[0] to arr[11]. Columns are assumed to
        /// start at index 1.
        /// </summary>
        private static T[] GetExcelRow<T>(T[,] excelMatrix, int row)
        {
            var cols = excelMatrix.GetLength(1); // 1 base

            // Excel is 1 based, not 0.
            var arr = new T[cols];

            for (int c = 0; c < cols; c++)
            {
                arr[c] = excelMatrix[row, c + 1];
            }

            return arr;
        }

        /// <summary>
        /// This function can be called from the main thread only!
        ///
        /// </summary>
        /// <param name="data">
        /// Data to be imported into the estimate.
        /// </param>
        /// <param name="options">
        /// MIL import options.
        /// </param>
        /// <param name="searchData">
        /// The results from the MIL data put into the proper data structure to
        /// be searched if the <see cref="XactContentsImportOptions.DoSearch"/>
        /// flags is true.
        /// </param>
        /// <param name="parentGrpID">
        /// The main contents group id for the estimate.
        /// </param>
        /// <returns>
        /// <see cref="ImportStatus.Success"/> if no items failed to be filled
        /// in the import, otherwise
        /// <see cref="ImportStatus.ErrorParentGroupNotFound"/>.
        /// </returns>
        private ImportStatus ImportData(
            [NotNull]   IEnumerable<ExcelRowMIL> data,
            XactContentsImportOptions options,
            [CanBeNull] out SearchData searchData,
            out int parentGrpID)
        {
            // The new group is titled after the file name without its extension.
            string groupTitle = Path.GetFileNameWithoutExtension(FI.Name);

            searchData = null;
            var ed = EDPL.ED;

            // This opening audit entry is matched in finally. Finally either writes the end entry
            // with the item count and estimate total, or calls RemoveLastIfPlaceMark when nothing
            // was imported.
            ed.ProjectAuditTrail(AuditType.AtImportedMilExcel, string.Empty);

            int numFailed = 0;
            int numImportedItems = 0;


            try
            {
                // If the root group can't be found the import stops, and the finally block still
                // runs.
                if (!ed.EstimateDoc.Get(ed.RootGrpID, out IGroupingDoc parentGroup))
                {
                    parentGrpID = ed.RootGrpID;
                    return ImportStatus.ErrorParentGroupNotFound;
                }

                parentGrpID = parentGroup.ID;

                // The file-named group gets a code built from the title, at most 12 characters,
                // and a description of at most 50 characters. If attaching it fails, rows without
                // a room go straight under the root group.
                if (!string.IsNullOrEmpty(groupTitle))
                {
                    var grpID = ed.EstimateDoc.GetNextAvailGrpID();
                    IGroupingDoc groupDoc = new GroupingDoc
                    {
                        ID = grpID,
                        Code = SysString.GetValidCodeFromName(groupTitle, 12,
                            Res.DEFAULT_START_GROUP_CODE),
                        Desc = GetValidatedString(groupTitle, 50),
                        Type = GroupingType.GtRoom,
                        Source = GroupingSource.GsMilExcelImport,
                        CoverageID = -1,
                        SubcoverageID = 0
                    };

                    if (ed.AttachGroup(ref parentGroup, ref groupDoc))
                    {
                        parentGrpID = grpID;
                    }
                }


                // The global search is initialised once, from the estimate's state, before items
                // are built.
                if (!Core.Busi.XCMil.GlobalXCMILSearch.IsInitialized)
                {
                    Core.Busi.XCMil.GlobalXCMILSearch.Initialize(ed.Xm8State);
                }

                int prevItemID = 0;

                var epc = new ProjExtendedPriceCalculator(ed);
                var extPrice = new ProjExtendedPriceData();

                // Null rows are skipped.
                foreach (var excelRowMIL in data.Where(excelRowMil => excelRowMil != null))
                {
                    int grpID = parentGrpID;

                    if (!string.IsNullOrEmpty(excelRowMIL.RoomName))
                    {
                        // Rows with a room name go to a subgroup of the file group that is found
                        // or created by that name.
                        grpID = GetOrCreateGroup(parentGrpID, excelRowMIL.RoomName, ed);

                        if (grpID < 0)
                        {
                            // Items inserted before this point stay in the estimate, and finally
                            // still records them.
                            return ImportStatus.ErrorParentGroupNotFound;
                        }
                    }

                    var milItem = CreateMILItem(excelRowMIL, options, epc, extPrice);
                    InsertItem(options, milItem, excelRowMIL.Notes, grpID, prevItemID, ref searchData, ref numImportedItems, ref numFailed);
                }


                // If the file group holds no items directly, the group ID returned is moved to the
                // first child group that does. If no child has items, the file group ID is kept.
                ed.EstimateDoc.Get(parentGrpID, out GroupingDoc userDefinedGroup);
                if ((userDefinedGroup != null) && (!userDefinedGroup.Items.Any()))
                {
                    if (userDefinedGroup.GetFirst(out GroupingDoc grp))
                    {
                        bool exit;
                        do
                        {
                            exit = grp.Items.Any();
                            if (exit)
                            {
                                parentGrpID = grp.ID;
                            }
                        } while (!exit && userDefinedGroup.GetNext(ref grp));                       
                    }
                }
            }

            catch
            {
                // Any exception reports the root group with ErrorParentGroupNotFound.
                parentGrpID = ed.RootGrpID;
                return ImportStatus.ErrorParentGroupNotFound;
            }

            finally
            {
                if (numImportedItems != 0)
                {
                    ed.ProjectAuditTrail(AuditType.AtEndImportMilExcel, numImportedItems.ToString(), ed.GetTotal());
                    ed.Changed = true;
                }
                else
                {
                    ed.EstimateDoc.AuditEntries.RemoveLastIfPlaceMark();
                }
            }

            // A single failed insert, of an item or of a note, turns the whole result into
            // ErrorParentGroupNotFound.
            return numFailed > 0 ? ImportStatus.ErrorParentGroupNotFound : ImportStatus.Success;
        }

        /// <summary>
        /// Builds the description from brand, model and description. For example, "Acme", "X1" and
        /// "Lamp" give "Acme X1, Lamp", and with no brand they give "X1, Lamp".
        /// </summary>
        private TransferItemDoc CreateMILItem(
            ExcelRowMIL excelRowMil,
            XactContentsImportOptions options,
            ProjExtendedPriceCalculator epc,
            ProjExtendedPriceData extPrice)
        {
            var ed = EDPL.ED;

            var descBuilder = new StringBuilder();
            AppendString(descBuilder, excelRowMil.Brand, "");
            AppendString(descBuilder, excelRowMil.ModelNumber, " ");
            AppendString(descBuilder, excelRowMil.Description, ", ");

            var item = TransferItemDoc.Create();

            var si = new Core.Data.SearchResultItem
            {
                GroupID = Core.Data.SearchResultItem.GetContentsGroupId(CountryType.CtUS),
                VendorID = -1,
                ItemID = -1,
            };

            // The item is first filled through GetFromMIL. The row's age, condition, quantity,
            // cost and tags are then written over it.
            item.GetFromMIL(
                ed.GetGeneralDataProvider(), ed.EstimateDoc, 0,
                si, ed.AddToDatabaseIfNotAlreadyAddedTag, ed.IsCatMIL);


            EDPL.SetVariationDefaults(item);

            if (excelRowMil.HasAge)
            {
                // Age is in years, rounded to 2 places. For example, 2 years 6 months gives 2.5,
                // and 1 year 1 month gives 1.0833, which rounds to 1.08.
                item.Age = SysMath.Round(excelRowMil.AgeYears + (excelRowMil.AgeMonths / 12f), 2);
            }

            if (excelRowMil.HasUse)
            {
                // Set only when the row has a use value. Otherwise the condition left by the steps
                // above is kept.
                item.DeprecCondition = GetDeprecCondition(excelRowMil.Use);
            }

            // Needs to be done or deprec won't update age/condition.
            item.MaxDeprecPercent = 100;



            item.Desc = descBuilder.ToString();

            // Qty and Calc hold the same quantity, Calc as text. For example, 3 gives "3".
            double numRecalced = excelRowMil.QuantityLost;
            item.Qty = numRecalced;
            item.Calc = numRecalced.ToString();

            item.Source = SourceEnum.reExcelImport;
            item.ItemAddedSource = SourceEnum.reExcelImport;

            item.OriginalVendor = excelRowMil.OriginalVendor;

            // Every imported item is tagged with its source name.
            var tag = new ProjectCoreTag
            {
                Name = "Source Name",
                TagStringValue = Res.EXCEL_IMPORT,
                Type = TagTypeEnum.TtBoth
            };

            item.Tags.Add(tag);

            // No deprec type provided by MIL import.
            item.DeprecType = DeprecType.ArhWaranty;

            // Project default tags are added after the source tag.
            item.AddDefaultTags(ed.EstimateDoc.Prm.Tags);

            // The replacement cost becomes the reported cost and, when the item has a "+"
            // activity, that activity's MatNCS.
            double val = excelRowMil.RCost;
            item.ReportedCost = val;

            var pActivity = item.ItemActivities.GetByActivity("+");
            if (pActivity != null)
            {
                pActivity.MatNCS = val;
            }

            // Items are marked skipped only when highlighting is on and the helper decides they
            // should be. Skipped items record the estimate's last-modified user.
            if (options.HighlightItems &&
                XactContentsHelper.ShouldSkipItem(item, options.UseHighlightAmount, options.HighlightItemsAbove, extPrice, epc))
            {
                item.Skipped = true;
                item.SkippedUser = ed.EstimateDoc.Info.LastModifiedUser;
            }

            return item;
        }

        /// <summary>
        /// Inserts the item and, for a non-empty note, a separate note item after it in the same
        /// group. The counters are updated through ref so ImportData can total them.
        /// </summary>
        private void InsertItem(
            XactContentsImportOptions options,
            TransferItemDoc milItem,
            string noteText,
            int groupID,
            int prevItemID,
            ref SearchData searchData,
            ref int numItemsAdded,
            ref int numFailed)
        {
            if (!EDPL.LIN_InsertItemIgnoreSplit(milItem, prevItemID, out int newId, groupID, 0, LinInsertSource.lisOther)
            )
            {
                // A failed item insert counts as failed, and its note is not added.
                numFailed++;
                return;
            }

            numItemsAdded++;

            if (options.DoSearch)
            {
                // With DoSearch set, every inserted item goes into the search data when
                // highlighting is off. When highlighting is on, only skipped items do. The search
                // data is created on the first such item.
                if (!options.HighlightItems || milItem.Skipped)
                {
                    if (searchData == null)
                    {
                        searchData = new SearchData();
                    }

                    searchData.Add(
                        new SearchItem
                        {
                            ItemID = milItem.RefItemID,
                            Desc = milItem.Desc,
                            CatCode = milItem.Cat
                        });
                }
            }

            // The note is inserted after the item just added, which the new ID marks.
            prevItemID = newId;

            // The note becomes an internal, attached note item. If its insert fails, the item
            // itself still counts as added, and the note adds one to the failures.
            if (noteText.Length > 0)
            {
                var note = TransferItemDoc.Create();

                note.Type = TransferItemType.ttaddItem;
                note.ItemNote.Text = noteText;
                note.ItemAutoCreated = ItemAutoCreatedType.AtMilExcelImportNote;
                note.ItemNote.InternalNote = true;
                note.Attached = true;

                if (!EDPL.LIN_InsertItemIgnoreSplit(note, prevItemID, out newId, groupID, 0, LinInsertSource.lisOther)
                )
                {
                    numFailed++;
                    return;
                }

                prevItemID = newId;
            }
        }

        /// <summary>
        /// Returns the ID of the child group under contentsParentID whose description equals the
        /// room name, truncated to 50 characters. A new child group is created when none matches.
        /// If attaching the new group fails, the parent ID is returned.
        /// </summary>
        private static int GetOrCreateGroup(
            int contentsParentID,
            [NotNull] string roomName, [NotNull]
            EstData ed)
        {
            var grpID = contentsParentID;

            ed.EstimateDoc.Get(contentsParentID, out IGroupingDoc roomGroupsDoc);

            var validRoomName = GetValidatedString(roomName, 50);

            var code = SysString.GetValidCodeFromName(validRoomName, 12, Res.DEFAULT_START_GROUP_CODE);

            IGroupingDoc roomGroupDoc = null;
            // A code already used by a group with a different description is incremented until the
            // code is free or belongs to a group with this name, so different rooms never share a
            // group.
            while (roomGroupsDoc.GetFromCode(code, ref roomGroupDoc) && roomGroupDoc.Desc != validRoomName)
            {
                code = ed.IncrementGroupCode(code);
            }


            // After the loop the code is either unused, and a group is created, or already held by
            // this room's group, which is reused.
            if (!roomGroupsDoc.GetFromCode(code, ref roomGroupDoc))
            {
                IGroupingDoc newRoomGroup = new GroupingDoc
                {
                    ID = ed.EstimateDoc.GetNextAvailGrpID(),
                    Code = code,
                    Desc = validRoomName,
                    Type = GroupingType.GtUserDefined,
                    Source = GroupingSource.GsMilExcelImport
                };

                if (ed.AttachGroup(ref roomGroupsDoc, ref newRoomGroup))
                {
                    grpID = newRoomGroup.ID;
                }
            }
            else
            {
                grpID = roomGroupDoc.ID;
            }

            return grpID;
        }

        /// <param name="appendTo">Null does nothing.</param>
        /// <param name="textToAppend">Null does nothing.</param>
        /// <param name="separator">Assumes empty string if null.</param>
        private static void AppendString(
            [CanBeNull] StringBuilder appendTo,
            [CanBeNull] string textToAppend,
            [CanBeNull] string separator)
        {
            // Nothing is appended when the builder is null or the text is empty. The separator is
            // added only between pieces, and not when the builder already ends with it.
            if ((appendTo != null) &&
                !string.IsNullOrEmpty(textToAppend))
            {
                separator = separator ?? string.Empty;

                if ((appendTo.Length != 0) &&
                    !appendTo.ToString().EndsWith(separator))
                {
                    appendTo.Append(separator);
                }

                appendTo.Append(textToAppend);
            }
        }

        private static DeprecCondition GetDeprecCondition([CanBeNull] string useStr)
        {
            // The text is compared in lower case against the lower-cased resource strings. Heavy
            // use maps to below average, light use to above average, and any other text to
            // reUnknown.
            useStr = useStr.ToLower();

            var cond = DeprecCondition.reUnknown;
            if (useStr == Jalterel.Core.ResourceStrings.Data.RS.DEPREC_CONDITION_INS_REPLACED.ToLower())
            {
                cond = DeprecCondition.reInsReplaced;
            }
            else if (useStr == Jalterel.Core.ResourceStrings.Data.RS.DEPREC_CONDITION_NEW.ToLower())
            {
                cond = DeprecCondition.reNew;
            }
            else if (useStr == Jalterel.Core.ResourceStrings.Data.RS.DEPREC_CONDITION_BELOW_AVERAGE_RPT.ToLower() ||
                     useStr == Ixrerio.Data.Res.RS.DEPREC_USE_HEAVY.ToLower())
            {
                cond = DeprecCondition.reBelowAvg;
            }
            else if (useStr == Jalterel.Core.ResourceStrings.Data.RS.DEPREC_CONDITION_ABOVE_AVERAGE_RPT.ToLower() ||
                     useStr == Ixrerio.Data.Res.RS.DEPREC_USE_LIGHT.ToLower())
            {
                cond = DeprecCondition.reAboveAvg;
            }

            return cond;
        }
    }
}
