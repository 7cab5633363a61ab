using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.ResourceStrings;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.XssCache;
using System.Web;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;
using ErrorStatus = Ixrerio.Busi.Transfer.ErrorStatus;
using ItemAutoCreatedType = Ixrerio.Data.ProjDoc.ItemAutoCreatedType;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;
using LinInsertSource = Ixrerio.Busi.EstimateData.LinInsertSource;
using SysLang = Core.Sys.SysLang;

namespace Ixrerio.Busi
{
    public class ImportVendorXml
    {
        private static readonly string[] SupportedAttachmentTypes = { "jpg", "jpeg", "png", ".jpg", ".jpeg", ".png", "doc", "dot", "docm", "docx", "dotx", ".doc", ".dot", ".docm", ".docx", ".dotx", "xls", "xlt", "xlsx", "xlsm", "xltx", ".xls", ".xlt", ".xlsx", ".xlsm", ".xltx", "pdf", ".pdf" }; 
        private EDPL.EDPL _edpl;

        /// <summary>
        /// Attempts to import a vendors XML document with line items and related documents/photos.
        /// </summary>
        /// <param name="data">The vendor exchange data.</param>
        /// <returns>A message with how it all went down.</returns>
        public ImportVendorStatus ImportXml(VendorExchangeData data)
        {
            this._edpl = data.EdPl;
            this.MaxDepPercent = ((ProjectDoc)this._edpl.ED.EstimateDoc).Prm.MaxDepPercent;
            var attach = data.VendorExDoc;

            // Create a vendor name for audit trail
            this.VendorName = this.GetVendorName(attach);

            var overallStatus = new ImportVendorStatus();
            var itemStatus = new ImportVendorStatus();
            var docStatus = new ImportVendorStatus();
            var status = new ImportVendorStatus();

            // Vendor Culture
            string culture = attach.GeneralInfoDoc.VendorCulture;
            // An empty culture leaves Translator null, and every GetTranslated helper then passes
            // its input through unchanged.
            if (culture.Length > 0)
            {
                // The culture variable is overwritten by reference with the supported default
                // language before SetCulture uses it.
                if (SysLang.GetSupportedDefaultLanguage(culture, out culture))
                {
                    this.Translator = new Translator(this._edpl.ED.Xm8State);
                    this.Translator.SetCulture(culture);
                }
            }

            // Must have pricelist loaded, if applicable.
            if (!this._edpl.PriceListLoaded)
            {
                // This should not happen, as there is a check before Vendor Exchange in can begin in dde's.
                overallStatus.Errors.Add(RS.VENDOR_EXCHANGE_PRICELIST_NOT_LOADED);
            }
            else
            {
                // Backup the estimate's origional state just in case something screws the pooch later on.
                this.BackupEstimateToRcycleBin(this._edpl.ED.Xm8State, ((ProjectDoc)this._edpl.ED.EstimateDoc).Info.ProfileCode, ((ProjectDoc)this._edpl.ED.EstimateDoc).Info.ProjCode);

                // Import related sketches, if applicable, the resultant dictionary is used to map related line items to their new rooms
                var sketchGroupMap = this.ImportSketch(data.SmartObjectXmlLocation, status);

                // If the sketch failed, bail out now as
                // 1) there will be import errors for the line items
                // 2) attachment images might be attached to the sketch
                if (status.Status <= ImportVendorErrorStatus.Warning)
                {
                    // Import LineItems
                    try
                    {
                        this.ImportLineItems(attach.ItemsDoc, itemStatus, sketchGroupMap);
                        if (itemStatus.Status <= ImportVendorErrorStatus.Warning)
                        {
                            // Detached notes are imported only when no item error pushed the
                            // status past SomeSuccess; prevId -1 makes each note its own line
                            // item.
                            this.ImportNotes(attach.NotesDoc, null, null, -1, true, itemStatus);
                        }
                    }
                    catch (Exception e)
                    {
                        itemStatus.Errors.Add("Item import Failed: " + e.Message);
                    }

                    // Import Attachments
                    this.ImportAttachments(attach, data.SmartObjectFileLocaions, docStatus);
                }
            }

            // Merge statuses
            overallStatus.CombineWith(itemStatus);
            overallStatus.CombineWith(docStatus);

            // Merge in sketch overall status
            overallStatus.CombineWith(status);

            // If the whole import entirely failed, then clear out all changes
            if (status.Status >= ImportVendorErrorStatus.Error)
            {
                // Create a new edpl so the user's changes are all lost (sketch / items etc)
                this._edpl = data.IgnoreChangesAndGetNewEdpl();
            }

            // Update status
            data.Status = overallStatus;

            // Mark the request as imported
            this.UpdateRequestHistory(data);

            // Save the result to the doc
            this.AddAuditTrail(this.VendorName, overallStatus, itemStatus, docStatus);

            // Set on whichever EDPL is current, so the request record and audit entries count as
            // unsaved changes even after a rollback.
            this._edpl.ED.Changed = true;
            return overallStatus;
        }

        public void CleanUp()
        {
            // Drops the delegate reference so this importer no longer holds on to whatever it
            // captured.
            this.LoadAttachments = null;
        }

        public Action<EstData, List<string>, List<PhotoObject>> LoadAttachments { get; set; }

        /// <summary>
        /// Parses out the document and attempts to import it.
        /// </summary>
        /// <returns>The map of the sketch ids to the new grouping ids.</returns>
        private Dictionary<string, long> ImportSketch(string xmlLocation, ImportVendorStatus status)
        {
            Dictionary<string, long> oldIdToNewIdMap = new Dictionary<string, long>();
            var document = this._edpl.ED.SketchDocument;
            var smart = new Document();
            if (smart.ReadFromFile(xmlLocation))
            {
                var serrors = new List<string>();
                var swarnings = new List<string>();
                try
                {
                    if (!document.Import(smart.Bytes(), false, out oldIdToNewIdMap, out serrors, out swarnings))
                    {
                        serrors.Add("Sketch import Failed.");
                    }
                    else
                    {
                        this._edpl.ED.SketchLoaded = true;
                    }
                }
                catch (Exception e)
                {
                    serrors.Add("Sketch import Failed: " + e.Message);
                }
                status.Errors.AddRange(serrors);
                status.Warnings.AddRange(swarnings);
            }
            return oldIdToNewIdMap;
        }

        private void ImportLineItems(ImportItemsDoc itemsDoc, ImportVendorStatus status, Dictionary<string, long> sketchGroupIdMap = null)
        {
            if (itemsDoc == null)
                return;
            foreach (ImportItemDoc doc in itemsDoc)
            {
                this.ImportSingleLineItem(status, doc, sketchGroupIdMap);
                status.ItemsImported++;
            }
        }

        private void ImportAttachments(VendorExchangeDoc vendorDoc, string[] allFilesInSmartObject, ImportVendorStatus status)
        {   
            var filePaths = this.GetAttachments(allFilesInSmartObject, vendorDoc.VendorAttachmentsDoc);
            var photoObjs = this.GetImages(allFilesInSmartObject, vendorDoc.VendorImagesDoc);

            AttachmentHelper.AttachFilesQuietly(this._edpl.ED, filePaths);
            AttachmentHelper.AttachImagesQuietly(this._edpl.ED, photoObjs);

            status.DocsImported += filePaths.Count;
            status.PhotosImported += photoObjs.Count;
        }

        private void ImportNotes(NotesDoc notesDoc, GroupingDoc grouping, TransferItemDoc newItem, int prevId, bool detachedNote, ImportVendorStatus status)
        {
            var ed = this._edpl.ED;
            int addedId = 0;
            if (notesDoc != null)
            {
                foreach (NoteDoc note in notesDoc)
                {
                    // A fresh line id is taken for every note, because each note is appended or
                    // inserted as a separate line.
                    var newId = ed.EstimateDoc.GetNextAvailLinID(true);
                    // if we're importing notes that aren't associated to an item, make sure we make a new item ID so duplicate notes aren't applied to existing items
                    if (detachedNote)
                        grouping = this.GetGrouping(ed, note);

                    var importNote = Note.CreateNote(ed, newId, prevId, grouping.ID);
                    importNote.RtfDescription = SysConvert.PlainTextToRtfWithFirstPartBolded("", note.Text);
                    importNote.IsInternal = note.InternalNote;
                    // prevId below zero means there is no parent item; the note becomes a
                    // standalone line rather than being attached.
                    if (detachedNote && prevId < 0)
                    {
                        newItem = TransferItemDoc.Create();
                        newItem.Type = Jalterel.Core.Project.TransferItemType.Item;
                        importNote.SaveNoteToTransferItem(newItem);
                        ed.LIN_AppendItem(grouping.ID, newId, newItem, 0);
                    }
                    else
                    {
                        // This will attach it to the next available item.
                        importNote.IsAttached = true;
                        importNote.SaveNoteToTransferItem(newItem);
                        // Inserts the note right after the item with id prevId, so it sits under
                        // the line item it describes.
                        var lresult = this._edpl.LIN_InsertItemWithKnownID(newItem, prevId, newId, grouping.ID, 0, LinInsertSource.Standard, false, out addedId);
                    }
                    status.NotesImported++;
                }
            }
        }
        
        /// <summary>
        /// Fills the item's description, calculation and unit (through the translator, as the codes
        /// are) and its paid-when-incurred flag from the imported item; an empty optional attribute
        /// keeps what the price list gave.
        /// </summary>
        private void AddItemDataToItem(TransferItemDoc newItem, ImportItemDoc itemDoc)
        {
            if (!string.IsNullOrEmpty(itemDoc.Desc))
                newItem.Desc = this.GetTranslatedItemDesc(newItem.Cat, newItem.Sel, itemDoc.Desc);
            if (!string.IsNullOrEmpty(itemDoc.Calc))
                newItem.Calc = this.GetTranslatedCalc(itemDoc.Calc);
            if (!string.IsNullOrEmpty(itemDoc.Unit))
                newItem.Unit = this.GetTranslatedUnit(itemDoc.Unit);
            newItem.PaidIfIncurred = itemDoc.PaidWhenIncurred;
        }

        private void AddDepreciationDataToItem(TransferItemDoc newItem, ImportItemDoc itemDoc)
        {
            ITransferItemDoc jItem = newItem;
            jItem.DeprecType = this.DepTypeify(itemDoc.DepType);

            double depValue;
            if (double.TryParse(itemDoc.Dep, out depValue))
            {
                // Only percent and custom-schedule types are capped at the estimate's
                // MaxDepPercent; age depreciation ignores the parsed value, and text that fails
                // to parse leaves Deprec unchanged.
                if (jItem.DeprecType == DeprecType.Percent || jItem.DeprecType == DeprecType.CustomSchedule)
                {
                    if (depValue > this.MaxDepPercent)
                    {
                        depValue = this.MaxDepPercent;
                    }
                    newItem.Deprec = depValue;
                }
                else if (jItem.DeprecType == DeprecType.Amount)
                    newItem.Deprec = depValue;
            }
            jItem.DeprecCondition = this.DepConditionify(itemDoc.DepCondition);
            newItem.Age = itemDoc.Age;
            newItem.Recoverable = itemDoc.Recoverable;
        }

        /// <summary>
        /// Spit out complicated string formatting to bring two implementations into line.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string GroupCodify(string s)
        {
            // Spaces become underscores and letters become upper case, so "Living Room" becomes
            // "LIVING_ROOM"; lookups and newly added groupings both use this form so they agree.
            return s.Replace(" ", "_").ToUpper();
        }

        private void ImportSingleLineItem(ImportVendorStatus status, ImportItemDoc item, Dictionary<string, long> sketchGroupIdMap = null)
        {
            var ed = this._edpl.ED;

            // poor implementation that doesn't make them define other required values
            if (string.IsNullOrWhiteSpace(item.Sel) || string.IsNullOrWhiteSpace(item.Cat) || string.IsNullOrWhiteSpace(item.Act))
            {
                status.Warnings.Add("Line Item XML not properly formed. " + "sel:" + item.Sel + ", cat:" + item.Cat + ", act:" + item.Act);
                return; // ignore this Line Item
            }

            // if no grouping is found, search the structure requested
            var groupingDoc = this.GetGroupingDocFromSketchId(ed, item, sketchGroupIdMap) ?? this.GetGrouping(ed, item);
            var newItem = this.CreateNewLineItem(groupingDoc, item, status);
            this.AddItemDataToItem(newItem, item);
            this.AddDepreciationDataToItem(newItem, item);
            
            var id = ed.EstimateDoc.GetNextAvailLinID(true);
            ed.LIN_AppendItem(groupingDoc.ID, id, newItem, 0);
            
            // how the vendor dde uses roof squares is to import a EA unit with a custom depreciation equal to the number of squares
            if (((ITransferItemDoc)newItem).DeprecType == DeprecType.Amount)
            {
                var newItemDeprec = TransferItemDoc.Create();
                // The item is read back from the estimate by id so that GetMaxDeprec sees the
                // stored item rather than the transfer copy.
                if (newItemDeprec.GetFromLinObj(ed.EstimateDoc, id, newItem.Act, ItemFlags.LinFill) == ErrorStatus.Success)
                {
                    var maxDep = ed.GetMaxDeprec(newItemDeprec);
                    if (newItemDeprec.Deprec > maxDep)
                    {
                        newItemDeprec.Deprec = maxDep;
                        // The modify runs only when the value is over the maximum, so items within
                        // range are never rewritten.
                        ed.LIN_ModifyItemNoPLCheck(id, newItemDeprec, false, true);
                    }
                }
            }


            this.ImportNotes(item.Notes, groupingDoc, newItem, id, false, status);

            // Code Upgrades need to be added after the top level items
            // Will add the full address of the estimate automatically
            if (item.CodeUpgrade)
            {
                // The placeholder item is added to the grouping only while AttachNote runs and is
                // taken out again right after.
                var upgradeItem = new ItemDoc();
                groupingDoc.Items.Items.Add(upgradeItem);
                ed.AttachNote(upgradeItem, id, ItemAutoCreatedType.AutoCodeUpgrade, Jalterel.Core.ResourceStrings.Data.RS.CODE_UPGRADE_NOTE_NO_ASSOCIATIONS);
                groupingDoc.Items.Items.Remove(upgradeItem);
            }
        }

        /// <summary>
        /// Creates the new item from the price list for the given grouping.
        /// </summary>
        /// <param name="grouping"></param>
        /// <param name="itemDoc">The document that contains all the parsed line item data.</param>
        /// <param name="status"></param>
        protected virtual TransferItemDoc CreateNewLineItem(GroupingDoc grouping, ImportItemDoc itemDoc, ImportVendorStatus status)
        {
            var newItem = TransferItemDoc.Create();
            var translatedCat = this.GetTranslatedCat(itemDoc.Cat);
            var translatedSel = this.GetTranslatedSel(itemDoc.Cat, itemDoc.Sel);
            var translatedAct = this.GetTranslatedAct(itemDoc.Act);
            var result = this._edpl.ED.GetFromPLAsUsedInEstimate(newItem, this._edpl.PL, grouping.ID, translatedCat, translatedSel, translatedAct, ItemFlags.LinFill);
            if (result != ErrorStatus.Success)
            {
                // A failed price-list lookup is only a warning; the item stays blank but is still
                // appended by the caller.
                status.Warnings.Add(Enum.GetName(typeof(ErrorStatus), result) + " (" + itemDoc.Cat + itemDoc.Sel + itemDoc.Act + ")");
            }
            return newItem;
        }

        /// <summary>
        /// Massages the raw attachment information into usable PhotoObjects.
        /// In whole or in part from PhotoCaptureEstimate.AttachImage; required here since the estimate isn't saved yet.
        /// </summary>
        /// <param name="allFileInSmartObject"></param>
        /// <param name="images"></param>
        /// <returns></returns>
        private List<PhotoObject> GetImages(string[] allFileInSmartObject, VendorImagesDoc images)
        {
            var ed = this._edpl.ED;
            var result = new List<PhotoObject>();
            if (images != null)
            {
                foreach (VendorImageDoc item in images)
                {
                    if (item != null)
                    {
                        var fullPath = GetFullPath(allFileInSmartObject, item.Name);
                        // Images whose names match no shipped file are skipped quietly and are not
                        // counted.
                        if (string.IsNullOrEmpty(fullPath))
                        {
                            continue;
                        }
                        var id = string.IsNullOrEmpty(fullPath) ? string.Empty : Path.GetFileNameWithoutExtension(fullPath);
                        // The image id is cut to its first 20 characters; two long names sharing a
                        // prefix will get the same id.
                        id = id.Length > 20 ? id.Substring(0, 20) : id;
                        // NextAvailableId is called on every loop pass but no image has been added
                        // yet, so every photo in this batch may get the same pid.
                        var pid = (uint)((ProjectDoc)ed.EstimateDoc).Images.NextAvailableId();
                        var photo = new PhotoObject(id, item.Desc, item.TakenBy, item.DateTaken, pid, 0)
                                    {
                                        FileName = fullPath,
                                        Latitude = item.Latitude,
                                        Longitude = item.Longitude,
                                        XScale = item.XScale,
                                        YScale = item.YScale,
                                        IsLoadFromFile = true
                                    };
                        result.Add(photo);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts a string to dep type.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private DeprecType DepTypeify(string s)
        {
            // Codes are accepted as digits or letters and are not case sensitive, so "d" and "1"
            // both mean an amount; anything else gives Unknown.
            switch (s.ToUpper().Trim())
            {
                case "0":
                case "P":
                    return DeprecType.Percent;
                case "1":
                case "D":
                    return DeprecType.Amount ;
                case "2":
                case "A":
                    return DeprecType.Age;
                case "3":
                case "C":
                    return DeprecType.CustomSchedule;
                default:
                    return DeprecType.Unknown;
            }
        }

        /// <summary>
        /// If condition is valid, return it, else just return none
        /// </summary>
        /// <param name="depCondition"></param>
        /// <returns></returns>
        private DeprecCondition DepConditionify(int depCondition)
        {
            // Only values 1 to 4 are cast to the enum; zero, negative or larger values become
            // Average (0).
            if (depCondition > 0 && depCondition < 5)
                return (DeprecCondition)depCondition;
            return DeprecCondition.Average;
        }

        /// <summary>
        /// Massages the raw attachment information into usable file paths.
        /// </summary>
        /// <param name="allFilesInSmartObject"></param>
        /// <param name="attachments"></param>
        /// <returns></returns>
        private List<string> GetAttachments(string[] allFilesInSmartObject, VendorAttachmentsDoc attachments)
        {
            var result = new List<string>();
            if (attachments != null)
            {
                // Paths are filtered by extension first, then by whether a file with that name was
                // shipped; those with no match give an empty path and are dropped.
                result.AddRange(attachments.Where(item => item != null && IsValidAttachmentFileType(item.Name)).Select(item => GetFullPath(allFilesInSmartObject, item.Name)).Where(path => !string.IsNullOrEmpty(path)));
            }
            return result;
        }

        private static bool IsValidAttachmentFileType(string filename)
        {
            var fileExt = Path.GetExtension(filename);
            // The list holds extensions with and without a leading dot, and Path.GetExtension
            // always includes the dot.
            return fileExt != null && SupportedAttachmentTypes.Contains(fileExt.ToLower());
        }

        /// <summary>
        /// Returns the requested file path from the base 64 encoded collection sent by the vendor.
        /// </summary>
        /// <param name="pathList"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static string GetFullPath(string[] pathList, string fileName)
        {
            foreach (var path in pathList)
            {
                var f = new FileInfo(path);
                // Names are compared without regard to case, and the first file with a matching
                // name wins when names repeat.
                if (fileName.ToLower().Equals(f.Name.ToLower()))
                {
                    return f.FullName;
                }
            }
            // An empty string means not found; callers drop such entries.
            return string.Empty;
        }

        /// <summary>
        /// Takes the import file structure and kind of translates it into the Xact structure meme.
        /// </summary>
        /// <param name="ed"></param>
        /// <param name="item">The document that contains all the parsed line item data.</param>
        /// <returns></returns>
        private GroupingDoc GetGrouping(EstData ed, ImportItemDoc item)
        {
            return this.GetGrouping(ed, item.Structure, item.Level, item.Room);
        }

        private GroupingDoc GetGrouping(EstData ed, NoteDoc note)
        {
            return GetGrouping(ed, note.Structure, note.Level, note.Room);
        }

        private GroupingDoc GetGrouping(EstData ed, string structure, string level, string room, bool firstAttempt = true)
        {
            var grouping = ((ProjectDoc)ed.EstimateDoc).RootGroup;
            bool needsRetry = false; 
            level = this.GetTranslatedRoom(level);
            room = this.GetTranslatedRoom(room);
            if (!string.IsNullOrEmpty(structure))
            {
                // On the first attempt nothing is created unless an earlier part matched by code;
                // on the second attempt (firstAttempt false) missing groupings are always created.
                needsRetry = this.GetGroupingDoc(ed, structure, grouping, !firstAttempt, out grouping);
            }
            if (!string.IsNullOrEmpty(level))
            {
                // needsRetry becomes true when the name matched an existing child by its group
                // code, and once true it stays true for the later parts of the path and lets them
                // be added if absent.
                needsRetry = this.GetGroupingDoc(ed, level, grouping, !firstAttempt || needsRetry, out grouping) || needsRetry;
            }
            if (!string.IsNullOrEmpty(room))
            {
                needsRetry = this.GetGroupingDoc(ed, room, grouping, !firstAttempt || needsRetry, out grouping) || needsRetry;
            }
            // try one more time if the stupid translation is causing the new grouping to fail
            if (!needsRetry && firstAttempt)
            {
                grouping = this.GetGrouping(ed, structure, level, room, false);
            }

            return grouping;
        }

        /// <summary>
        /// Returns true only when the target was found through its group code, not when it matched
        /// the root's code or was newly added; with addIfNotFound false and no match, targetDoc is
        /// left as the out value from GetFromCode.
        /// </summary>
        private bool GetGroupingDoc(EstData ed, string targetGroup, GroupingDoc rootGroup, bool addIfNotFound, out GroupingDoc targetDoc)
        {
            bool stupidTranslationCausedNewGrouping = false;
            if (rootGroup == null)
                rootGroup = ((ProjectDoc)ed.EstimateDoc).RootGroup;
            if (string.IsNullOrEmpty(targetGroup))
            {
                targetDoc = rootGroup;
            }
            else if (targetGroup.ToUpper() == rootGroup.Code)
            {
                targetDoc = rootGroup;
            }
            else if (rootGroup.GetFromCode(GroupCodify(targetGroup), out targetDoc))
            {
                stupidTranslationCausedNewGrouping = true;
            }
            else if(addIfNotFound)
            {
                targetDoc = new GroupingDoc
                {
                    Code = this.GroupCodify(targetGroup),
                    Desc = targetGroup,
                    ID = ed.EstimateDoc.GetNextAvailGrpID(true)
                };
                ed.AttachGroup(rootGroup, targetDoc);
            }
            return stupidTranslationCausedNewGrouping;
        }

        private GroupingDoc GetGroupingDocFromSketchId(EstData ed, ImportItemDoc itemDoc, Dictionary<string, long> sketchGroupIdMap)
        {
            // An empty map means no sketch was imported; in that case every item is placed by its
            // structure, level and room path.
            if (sketchGroupIdMap.Count == 0)
            {
                return null;
            }
            GroupingDoc doc;
            var room = this.GetTranslatedRoom(itemDoc.Room);
            // The key is the translated room name, so the sketch map must be keyed by the same
            // display text the translator gives back.
            var id = sketchGroupIdMap.ContainsKey(room) ? sketchGroupIdMap[room] : -1;
            if (id < 0)
            {
                // if the level has been mapped then attach all free-floating wall items to the level instead of room
                room = itemDoc.Level;
                id = sketchGroupIdMap.ContainsKey(room) ? sketchGroupIdMap[room] : -1;
                if (id < 0)
                    return null;
            }
            // If Get finds no grouping under the mapped id, doc may come back null and the caller
            // then falls back to GetGrouping.
            ed.EstimateDoc.Get((int)id, out doc);
            return doc;
        }

        private string GetVendorName(VendorExchangeDoc vendExchange)
        {
            return vendExchange != null && !string.IsNullOrEmpty(vendExchange.GeneralInfoDoc.VendorName) ? vendExchange.GeneralInfoDoc.VendorName : RS.UNKNOWN_VENDOR; 
        }

        private void UpdateRequestHistory(VendorExchangeData data)
        {
            // First, Remove any other requests for this vendor
            var currItem = this._edpl.ED.EstimateDoc.VendorRequests.GetRequest(data.VendorExDoc.GeneralInfoDoc);
            if (currItem != null)
                this._edpl.ED.EstimateDoc.VendorRequests.Items.Remove(currItem);

            var reciept = new VendorRequestDoc
            {
                GeneralInfoDoc = data.VendorExDoc.GeneralInfoDoc,
                TimeCreated = new XWDateTime(true),
                TimeRecieved = new XWDateTime(true)
            };
            this._edpl.ED.EstimateDoc.VendorRequests.Items.Add(reciept);
            // Status must already be set on data before this call, which is why ImportXml assigns
            // data.Status first.
            data.Status.SaveToDoc(reciept);
        }

        private void AddAuditTrail(string vendorName, ImportVendorStatus overallStatus, ImportVendorStatus itemStatus, ImportVendorStatus docStatus)
        {
            // Any status beyond SomeFailure writes no audit entry.
            switch (overallStatus.Status)
            {
                case ImportVendorErrorStatus.Success:
                    if (itemStatus != null && (itemStatus.ItemsImported > 0 || itemStatus.NotesImported > 0))
                    {
                        this._edpl.ED.ProjectAuditTrail(AuditType.VendorExchange, RS.AUDIT_VENDOR_EXCHANGE_IMPORT_ITEMS(itemStatus.ItemsImported, itemStatus.NotesImported, vendorName));
                    }
                    if (docStatus != null && (docStatus.DocsImported > 0 || docStatus.PhotosImported > 0))
                    {
                        this._edpl.ED.ProjectAuditTrail(AuditType.VendorExchange, RS.AUDIT_VENDOR_EXCHANGE_IMPORT_ATTACH(docStatus.DocsImported, docStatus.PhotosImported, vendorName));
                    }
                    return;
                case ImportVendorErrorStatus.Warning:
                case ImportVendorErrorStatus.Error:
                    // When statuses are partial and nothing at all was imported, a single failure
                    // entry with the combined messages is written instead.
                    if (overallStatus.TotalImported > 0)
                    {
                        if (itemStatus != null && (itemStatus.ItemsImported > 0 || itemStatus.NotesImported > 0))
                        {
                            this._edpl.ED.ProjectAuditTrail(AuditType.VendorExchange, RS.AUDIT_VENDOR_EXCHANGE_IMPORT_ITEMS_FAILED(itemStatus.ItemsImported, itemStatus.NotesImported, vendorName, itemStatus.WarningsAndErrors));
                        }
                        if (docStatus != null && (docStatus.DocsImported > 0 || docStatus.PhotosImported > 0))
                        {
                            this._edpl.ED.ProjectAuditTrail(AuditType.VendorExchange, RS.AUDIT_VENDOR_EXCHANGE_IMPORT_ATTACH_FAILED(docStatus.DocsImported, docStatus.PhotosImported, vendorName, docStatus.WarningsAndErrors));
                        }
                    }
                    else
                    {
                        this._edpl.ED.ProjectAuditTrail(AuditType.VendorExchange, RS.AUDIT_VENDOR_EXCHANGE_IMPORT_FAILED(vendorName, overallStatus.WarningsAndErrors));
                    }
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Calls the IXRERIO Backup method so that a new line item structure can be setup from the import files.
        /// </summary>
        /// <param name="xm8State"></param>
        /// <param name="profile"></param>
        /// <param name="projCode"></param>
        /// <returns></returns>
        private bool BackupEstimateToRcycleBin(IXm8State xm8State, string profile, string projCode)
        {
            // No version of the estimate table (IEstimate) in the tree has the TryAndRecycle this calls,
            // and nothing writes recycled estimate records; no backup is made.
#if false
            var backup = xm8State.Xm8Tables.Estimate;
            // Runs before any sketch or item change, so the recycled copy holds the estimate as it
            // was before the import.
            return backup.TryAndRecycle(xm8State, profile, projCode);
#else
            return false;
#endif
        }

        private string GetTranslatedRoom(string room)
        {
            return this.Translator != null ? this.Translator.GrpDescFromDisplay(room) : room;
        }

        private string GetTranslatedCat(string cat)
        {
            return this.Translator != null ? this.Translator.CatCodeFromDisplay(cat) : cat;
        }

        private string GetTranslatedSel(string cat, string sel)
        {
            return this.Translator != null ? this.Translator.SelCodeFromDisplay(cat, sel) : sel;
        }

        private string GetTranslatedAct(string act)
        {
            return this.Translator != null ? this.Translator.ActCodeFromDisplay(act) : act;
        }

        private string GetTranslatedItemDesc(string cat, string sel, string desc)
        {
            return this.Translator != null ? this.Translator.ItemDescFromDisplay(cat, sel, desc) : desc;
        }

        private string GetTranslatedCalc(string calc)
        {
            return this.Translator != null ? this.Translator.CalcFromDisplay(calc) : calc;
        }

        private string GetTranslatedUnit(string unit)
        {
            return this.Translator != null ? this.Translator.UnitCodeFromDisplay(unit) : unit;
        }

        private double MaxDepPercent { get; set; }

        private string VendorName { get; set; }

        private Translator Translator { get; set; }
    }
}
