using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Data;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Core.Sys;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Jalterel.Core.Project.ProjDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using GroupMarks = Ixrerio.Busi.EstimateData.GroupMarks;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;
using Tag = Jalterel.Core.Pricelist.Tag;
using TagCollection = Jalterel.Core.Pricelist.TagCollection;
using TagTypeEnum = Jalterel.Core.Pricelist.TagTypeEnum;
using Item = Core.Data.Item;
using SysMath = Jalterel.Core.Calculations.SysMath;
using RS = Ixrerio.Data.Res.RS;
using Core.Sys.NoRes;


// Out of the build (#if false): nothing in the tree calls ContentsImportExportManager, and its body names
// transfer-item calls, flags and networking models that no version of Ixrerio.Busi.EstimateData or Ixrerio.Data holds.
#if false
namespace Ixrerio.Busi.DataTransfer
{
    using EDPL = Ixrerio.Busi.EDPL.EDPL;

    public class ContentsImportExportManager
    {
        public const string
            XML_FILE_NAME = "VendorExchange.XML";

        /// <summary>
        /// Attempts to send a contents inventory export to LitigationManagement over the Internet via XactNet.
        /// </summary>
        /// <param name="edpl">The open estimate.</param>
        /// <returns>Will indicate whether the transmission was successful.</returns>
        public static async Task<bool> SendContentsExportAsync(EDPL edpl)
        {
            EstData ed = edpl.ED;
            string exportId = Guid.NewGuid().ToString();
            XWDateTime date = new XWDateTime(true);

            // Stamps every eligible, not yet exported contents item with the new export ID and
            // counts them. This runs before the save so the stamps are stored with the estimate;
            // later cancel, reclaim and import find the items by that ID.
            ed = GetItemsInfo(ed, exportId, false, out int count);


            //populate this doc in estdata
            ed.ProjectAuditTrail(AuditType.ExportContents, RS.EXPORT_CONTENTS_AUDIT_ENTRY_MESSAGE(count));

            bool result = false;//true will mean success

            // The estimate is saved before anything is sent, so the server never gets an export
            // the estimate has no stamps for. If the save fails, the method returns false and no
            // network call is made.
            bool successfulSave = await Task.Run(() => edpl.SaveEstimate(savePC:false, saveTransfer:true, confirmation:out _));
            // The estimate stays marked as changed only when the save failed, so the user can
            // still save the stamped items.
            ed.Changed = !successfulSave;
            
            if (successfulSave)
            {
                result = await CreateContentsExportTask(ed, GenerateExportXml(ed, exportId));
                // An export record is added only after the server accepted the transfer. Import,
                // cancel and reclaim look up exports through these records.
                if (result)
                {
                    ed.EstimateDoc.ExportRecords.Add(new ExportContentsItemsRecordDoc() { Count = count, Date = date, ExportID = exportId });
                    ed.Changed = !await Task.Run(() => edpl.SaveEstimate(savePC:false, saveTransfer:true, confirmation:out _));
                }
            }

            return result;
        }
        
        private static async Task<bool> CreateContentsExportTask(EstData estData, ContentsInventoryTransferDoc doc)
        {
            try
            {
                // Execute runs the delegate against the resolved client. Only a
                // NetworkTaskException is caught here; it turns into false.
                var result = await NetworkApi.Resolve<IContentsExport>().Execute(async client =>
                {
                    var taskId = Guid.NewGuid().ToString(); //Generate a unique task Id
                    await client.ExportContentsItems(CreateContentsExport(estData, doc, taskId));
                    return true;
                });

                return result;
            }
            catch (NetworkTaskException nte)
            {
                Log.WriteLog($"Network task exception when doing an xactcontents export: {nte.Message}");
                return false;
            }
        }

        #region kills

        #region ui

        /// <summary>
        /// Attempts to send a contents inventory cancellation export to LitigationManagement via XactNet. Only estimates that have already been exported via SendContentsExportAsync can be used with this function.
        /// </summary>
        public static async Task<bool> CreateContentsExportCancelAsync(EDPL edpl, string exportId)
        {
            EstData ed = edpl.ED;
            // The UI exchange is captured before the items are restored and put back after the
            // network call.
            CSEstUIExchange uiExchange = ed.UIExchange;
            // Cancelling clears the export ID from the items that carry it. The count is how many
            // items were released and goes into the audit entry.
            ed = GetItemsInfo(ed, exportId, true, out int count );

            bool result = await SendContentsExportCancelTaskAsync(ed, GenerateCancelXml(ed, exportId));

            ed.UIExchange = uiExchange;

            // Marks the first record whose ID matches. This happens whatever the network result
            // was, and does nothing if no record matches.
            MarkExportRecordAsCanceled(ed.EstimateDoc.ExportRecords, exportId);
            
            //populate this doc in estdata
            ed.ProjectAuditTrail(AuditType.ExportContentsCancel, RS.EXPORT_CONTENTS_CANCEL_AUDIT_ENTRY_MESSAGE(count));

            // The save is not awaited, so the caller gets the network result before the save
            // finishes. The changed flag is updated when the save calls back.
            edpl.SaveEstimateAsync(successfulSave => { ed.Changed = !successfulSave; });
            return result;
        }
        
        private static async Task<bool> SendContentsExportCancelTaskAsync(EstData estData, ContentsInventoryTransferDoc doc)
        {
            try
            {
                var result = await NetworkApi.Resolve<IContentsExport>().Execute(async client =>
                {
                    // the exportId of a cancellation export must not be a new guid, but the exported guid.
                    await client.ExportContentsItemsCancel(CreateContentsExport(estData, doc, doc.ExportID));
                    return true;
                });

                return result;
            }
            catch (NetworkTaskException nte)
            {
                Log.WriteLog($"Network task exception when canceling an xactcontents export: {nte.Message}");
            }

            return false;
        }
        #endregion

        public static ContentsInventoryTransferDoc GenerateExportXml([NotNull]EstData ed, string exportID)
        {
            var doc = ContentsInventoryTransferDoc.CreateExportDoc();
            // The sender's login is set only on full exports; reclaim and cancel documents carry
            // just the common properties.
            doc.XID = ed.Xm8State.UserRecord.XidLogin;
            SetCommonPropertiesOnExportDoc(ed, doc, exportID);

            AddressesDoc addresses = ed.EstimateDoc.Contacts.Client.Addresses;
            bool foundPropertyAddr = false;
            IAddressDoc homeAddr = null, primaryAddr = null;

            // A "Property" address wins at once and ends the loop. Otherwise the last "Home"
            // address seen is kept, and a primary address is kept only if it is not typed "Home".
            foreach (AddressDoc addr in addresses)
            {
                if (addr.Type == "Property")
                {
                    doc.LossState = addr.State;
                    foundPropertyAddr = true;
                    break;
                }
                
                if (addr.Type == "Home")
                    homeAddr = addr;
                else if (addr.Primary)
                    primaryAddr = addr;
            }
            
            // Fallback order is Home, then primary. If neither exists, LossState is left unset.
            if (!foundPropertyAddr)
            {
                if (homeAddr != null)
                    doc.LossState = homeAddr.State;
                else if (primaryAddr != null)
                    doc.LossState = primaryAddr.State;
            }
            
            doc.ClaimRepName = ed.EstimateDoc.Contacts.ClaimRep.Name;

            doc.Coverages = new ContentsInventoryTransferCoverageInfoDoc(new CoveragesDoc(ed.EstimateDoc.Adm.CoverageLossInfo.Coverages), doc, ed.EstimateDoc.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI);
                
            var inventoryDoc = new ContentsInventoryTransferInventoryDoc();
            
            // The root group comes back null when no item in the whole tree belongs to this
            // export, leaving the inventory with no groups.
            if (GenerateGroupXml(ed, exportID, ed.EstimateDoc.RootGroup, out var group, null) && group != null)
                inventoryDoc.Groups.Add(group);

            doc.Inventory = inventoryDoc;
            
            return doc;
        }

        /// <summary>
        /// Builds one group per grouping, recursing into child groupings. Returns true, with a
        /// non-null group, only when this grouping or one below it holds a matching contents item.
        /// </summary>
        private static bool GenerateGroupXml([NotNull]EstData ed, string exportID, [NotNull]GroupingDoc groupingDoc, out ContentsInventoryTransferGroupDoc group, List<int> idList = null, bool idOnly = false)
        {
            group = new ContentsInventoryTransferGroupDoc();
            bool itemValue = false;
            // An unnamed grouping, normally the root, is sent under the project code.
            // ProcessImportGroup relies on this to match an import group to an unnamed parent
            // grouping.
            group.Name = string.IsNullOrEmpty(groupingDoc.Desc) ? ed.EstimateDoc.Info.ProjCode : groupingDoc.Desc;

            ITransferContainerWithItem trItemCont = null;
            foreach (IItemDoc item in groupingDoc.Items)
            {
                // Only contents items that resolve to a transfer item are taken. In idOnly mode
                // they are picked by membership in idList, which must not be null there. Otherwise
                // they are picked by an ordinal match of their export ID.
                if (ed.GetTransferItem(item, ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, ref trItemCont) &&
                    trItemCont.Item.CoverageBaseType == CovBaseType.Contents && (idOnly ? idList.Contains(item.ID) : String.CompareOrdinal(trItemCont.Item.TaskProjectGUID, exportID) == 0))
                    {
                        itemValue = true;
                        ContentsInventoryTransferItemDoc elt;
                        // Reclaim documents carry only the item ID, written with the invariant
                        // culture so the number reads back the same on any machine.
                        if (idOnly)
                        {
                            elt = new ContentsInventoryTransferItemDoc()
                            {
                                ID = item.ID.ToString(CultureInfo.InvariantCulture)
                            };
                        }
                        else
                        {
                           elt = new ContentsInventoryTransferItemDoc(trItemCont.Item);
                            var itemNotes = ed.GetTransferItemNotes(item.ID);
                            if (itemNotes != null)
                            {
                                foreach (var note in itemNotes)
                                {
                                    // Only item-type notes that have text documents are sent.
                                    // Other attachment types are left out.
                                    if (note != null && note.NoteType == AttachmentTypeEnum.Note &&
                                        note.ItemNoteDoc != null)
                                    {
                                        elt.Notes.Add(new ContentsInventoryTransferNoteDoc(note.ItemNoteDoc.Text));
                                    }
                                }
                            }
                        }
                        group.Items.Add(elt);
                    }
            }

            // GetFirst/GetNext walk the direct child groupings. A null child ends the walk.
            if (groupingDoc.GetFirst(out GroupingDoc childGrouping) && childGrouping != null)
            {
                do
                {
                    if (GenerateGroupXml(ed, exportID, childGrouping, out var childGroup, idList, idOnly) && childGroup != null)
                    {
                        itemValue = true;
                        group.Groups.Add(childGroup);
                    }
                } while (groupingDoc.GetNext(ref childGrouping) && childGrouping != null);
            }
                
            // Setting the group to null keeps callers from adding empty branches to the document.
            if (!itemValue)//if this grouping has no contents items, dont bother it in the exported file
                group = null;

            return itemValue;
        }

        public static ContentsInventoryTransferDoc GenerateReclaimXml([NotNull]EstData ed, [NotNull]string exportID, List<int> itemsToReclaim)
        {
            var doc = ContentsInventoryTransferDoc.CreateReclaimDoc();
            SetCommonPropertiesOnExportDoc(ed, doc, exportID);

            // Only the listed item IDs are sent, and only those still stamped with some export,
            // because the selection runs in idOnly mode.
            if (GenerateGroupXml(ed, exportID, ed.EstimateDoc.RootGroup, out var group, itemsToReclaim, true)  && group != null)
                doc.Inventory.Groups.Add(group);

            return doc;
        }

        public static ContentsInventoryTransferDoc GenerateCancelXml([NotNull]EstData ed, string exportID)
        {
            var doc = ContentsInventoryTransferDoc.CreateCancelDoc();
            SetCommonPropertiesOnExportDoc(ed, doc, exportID);
            return doc;
        }

        private static void SetCommonPropertiesOnExportDoc([NotNull]EstData ed, [NotNull]ContentsInventoryTransferDoc doc, string exportID)
        {
            doc.MFN = ed.EstimateDoc.XNetInfo.TransactionID;
            doc.ExportID = exportID;
            doc.InsuredName = ed.EstimateDoc.Contacts.Client.Name;
            doc.ClaimNumber = ed.EstimateDoc.Adm.CoverageLossInfo.Claim;
        }
        
        #endregion

        #region imports

        internal static bool ProcessLMImportSmartObject(EDPL edpl, ContentsInventoryTransferDoc soFile)
        {
            var ed = edpl.ED;

            // Whether this estimate has a record of the export decides, through allowUpdate,
            // whether item IDs in the file may update existing lines. Without a record, every
            // returned item is appended as a new line.
            bool recordFound = ed.EstimateDoc.ExportRecords.Get(soFile.ExportID, out var record);
            if (record != null)
            {
                // Returning true treats the file as handled, so a cancelled or already returned
                // export is not imported twice.
                if (record.Canceled || record.Returned)
                    return true;//nothing to import, the export has already been cancelled or returned
            }

            var count = 0;
            // A file with no groups returns false and changes nothing, not even the export record.
            if (soFile.Inventory.Groups.GetFirst(out ContentsInventoryTransferGroupDoc group))
            {
                do
                {
                    count += ProcessImportGroup(edpl, group, ed.EstimateDoc.RootGroup, soFile.ExportID, recordFound);
                }
                while (soFile.Inventory.Groups.GetNext(ref group));

                ITransferContainerWithItem itemCont = null;
                // Items still stamped with this export after the merge were not updated from the
                // file. They are released, tagged as exported and skipped, so they stay in the
                // estimate but cannot be exported again.
                foreach (var item in ed.GetAllItemDocs(item => (String.CompareOrdinal(soFile.ExportID, item.TaskProjectGUID) == 0) && ItemMeetsExportCriteria(item, ed, false)))
                {
                    if (item != null)
                    {
                        ed.GetTransferItem(item, ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, ref itemCont);
                        var itemDoc = itemCont.Item;
                        itemDoc.TaskProjectGUID = string.Empty;

                        var tags = itemDoc.Tags.ToList();
                        tags.Add(new Tag() {Name = "Exported to LM", TagStringValue = "TRUE"});
                        itemDoc.Tags = new TagCollection(tags);
                        
                        itemDoc.Skipped = true;
                        
                        ed.LIN_ModifyItemNoPLCheck(item.ID, itemCont, false, clearItemDetails:true);
                    }
                }
                // The audit count covers items processed from the file in every group, including
                // newly appended ones.
                ed.ProjectAuditTrail(AuditType.ExportContentsReturned, RS.EXPORT_CONTENTS_RETURNED_AUDIT_ENTRY_MESSAGE(count));
                if (ed.EstimateDoc.ExportRecords.Get(soFile.ExportID, out record))
                {
                    record.Returned = true;
                    record.ReturnedDate = new XWDateTime(true);
                }
                else
                {
                    // With no record, for example an export sent from another installation, a
                    // returned record is created so that a second import of the same file is
                    // ignored.
                    ed.EstimateDoc.ExportRecords.Add(new ExportContentsItemsRecordDoc() { Count = count, Returned = true, Date = new XWDateTime(true), ReturnedDate = new XWDateTime(true), ExportID = soFile.ExportID });
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns how many file items were handled in this group and its descendants. Items
        /// skipped by the continue below are not counted.
        /// </summary>
        private static int ProcessImportGroup(EDPL edpl, ContentsInventoryTransferGroupDoc group, GroupingDoc grouping, string exportID, bool allowUpdate)
        {
            var ed = edpl.ED;
            int count = 0;
            IItemDoc itemDoc = null;
            ITransferContainerWithItem trItemContainer = null;
            int modifiedLinID = 0;
            if (group.Items.GetFirst(out ContentsInventoryTransferItemDoc contentsInventoryTransferItemDoc))
            {
                do
                {
                    IGroupingDoc groupingDoc = grouping;//set the grouping doc to the passed in grouping each time to handle moving items between groupings
                    if (allowUpdate && contentsInventoryTransferItemDoc.TryGetID(out int id) && ed.EstimateDoc.Get(id, ref itemDoc, ref groupingDoc))//set the groupingdoc to what the item calls itself, if allowed and if possible
                    {
                        // An ID that points to a line no longer stamped with this export, or that
                        // cannot be loaded as a transfer item, is skipped entirely: no update, no
                        // notes, no count.
                        if (String.CompareOrdinal(itemDoc.TaskProjectGUID, exportID) != 0 || !ed.GetTransferItem(itemDoc, ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, ref trItemContainer))
                            continue;

                        var trItem = trItemContainer.Item;
                        // The stamp is cleared and the tag added only when UpdateItem reports a
                        // change. An unchanged item keeps its export ID, so the sweep after the
                        // merge releases it.
                        if (UpdateItem(edpl, edpl.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages, trItemContainer,
                            contentsInventoryTransferItemDoc))
                        {
                            trItem.TaskProjectGUID = string.Empty;

                            var tags = trItem.Tags.ToList();
                            tags.Add(new Tag() {Name = "Exported to LM", TagStringValue = "TRUE"});
                            trItem.Tags = new TagCollection(tags);
                            
                            ed.LIN_ModifyItemNoPLCheck(id, trItemContainer, false, true, false, false, ref modifiedLinID, true, true);
                        }
                    }
                    else
                    {
                        // IDs from the file are not reused for new lines; each one gets the next
                        // free line ID, which the notes below attach to.
                        id = ed.EstimateDoc.GetNextAvailLinID();
                        trItemContainer = Ixrerio.Busi.Transfer.TransferContainerWithItem.Create();
                        TransferItemDoc trItem = (TransferItemDoc)trItemContainer.Item;

                        // A missing category or selector, or the user-defined category or misc
                        // selector, makes a misc item. Only a full real code is looked up in the
                        // price list. The Wait blocks this thread until the lookup finishes.
                        if (
                            !contentsInventoryTransferItemDoc.TryGetCat(out var cat) ||
                            cat == ed.Translator.GetUserDefinedCategory(ed.EstimateDoc.EmbeddedPL
                                .NonEnglishBased) ||
                            !contentsInventoryTransferItemDoc.TryGetSel(out var sel) ||
                            sel == ed.Translator.GetMiscSelector(ed.EstimateDoc.EmbeddedPL.NonEnglishBased))
                        {
                            //it is a standard misc item
                            trItem.MiscItem(ed.Translator, "", edpl.ED.EstimateDoc.Info.User,
                                null, edpl.PL, ed.Translator.GetUserDefinedCategory(ed.EstimateDoc.EmbeddedPL.NonEnglishBased),
                                ed.Translator.GetMiscSelector(ed.EstimateDoc.EmbeddedPL.NonEnglishBased));
                        }
                        else
                        {
                            //it is NOT a standard misc item - it is a priced item or a parent item.
                            trItem.GetFromPriceList(trItemContainer.Container, edpl.PL, contentsInventoryTransferItemDoc.Cat,
                                contentsInventoryTransferItemDoc.Sel, "+", ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, LaborEfficienciesType.PRODUCTION_RATE, ed.Translator).Wait();
                        }

                        // Defaults come first: action "+", quantity 1 with calc "1", default unit,
                        // first contents coverage, zero unit cost. UpdateItem then overwrites
                        // whatever the file supplies.
                        if (trItem.Act.Length == 0)
                            trItem.Act = "+";
                        
                        trItem.Calc = "1";

                        trItem.Qty = 1;
                        if (trItem.Unit.Length == 0)
                            trItem.Unit = ed.EstimateDoc.GetDefaultUnit();

                        var firstCoverage = ed.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetFirstContents();
                        if (firstCoverage != null)
                            trItem.KnownCoverageID = firstCoverage.ID;

                        // The cost starts at zero, so an item that has no unit price in the file
                        // stays at zero and UpdateItem leaves it skipped.
                        ed.ChangeUnitCost(trItemContainer, 0);
                        trItem.Owner = edpl.ED.EstimateDoc.Info.User;

                        ed.SetVariationDefaults(trItem);
                        trItem.Type = TransferItemType.Item;
                        
                        UpdateItem(edpl, edpl.ED.EstimateDoc.Adm.CoverageLossInfo.Coverages, trItemContainer, contentsInventoryTransferItemDoc);//convert any of the other values onto it

                        var tags = trItem.Tags.ToList();
                        tags.Add(new Tag() {Name = "Exported to LM", TagStringValue = "TRUE"});
                        trItem.Tags = new TagCollection(tags);

                        // New lines are always appended to the grouping passed in, never to one
                        // named by the file.
                        ed.LIN_AppendItem(grouping.ID, id, trItemContainer);
                    }

                    // Vendor and note lines are inserted after line id, in the grouping the item
                    // was found in. For a new item that is the passed-in grouping. Each note takes
                    // its own fresh line ID.
                    if (contentsInventoryTransferItemDoc.TryGetPricingVendor(out var pricingVendor) && !string.IsNullOrEmpty(pricingVendor))
                    {
                        var vendorNotifierNone = TransferItemDoc.Create();
                        vendorNotifierNone.Type = TransferItemType.Note;
                        vendorNotifierNone.ItemNote.Text = RS.EXPORT_CONTENTS_IMPORT_NOTE_CONTENT(pricingVendor);
                        vendorNotifierNone.Attached = true;
                        ed.LIN_InsertItemIgnoreSplit(groupingDoc.ID, id, ed.EstimateDoc.GetNextAvailLinID(), vendorNotifierNone.ToContainer());
                    }

                    if (contentsInventoryTransferItemDoc.TryGetNote(out var libToBeNote) && !string.IsNullOrEmpty(libToBeNote))
                    {
                        var noteNotifierNone = TransferItemDoc.Create();
                        noteNotifierNone.Type = TransferItemType.Note;
                        noteNotifierNone.ItemNote.Text = libToBeNote;
                        noteNotifierNone.Attached = true;
                        ed.LIN_InsertItemIgnoreSplit(groupingDoc.ID, id, ed.EstimateDoc.GetNextAvailLinID(), noteNotifierNone.ToContainer());
                    }

                    count++;
                }
                while (group.Items.GetNext(ref contentsInventoryTransferItemDoc));
            }

            GroupingDoc matchingGrouping = null, parentGrouping = null;
            if (group.Groups.GetFirst(out ContentsInventoryTransferGroupDoc contentsInventoryTransferGroupDoc))//basically this allows us to name root groups like 'Bedroom 2' and 'Bedroom 3' and not have 2 entirely separate departments.
            {
                do
                {
                    var found = false;
                    var matchingGroups = ed.GetGroupIDs(contentsInventoryTransferGroupDoc.Name);

                    foreach (var id in matchingGroups)
                    {
                        ed.EstimateDoc.Get(id, ref matchingGrouping);
                        matchingGrouping.GetGroupParent(out parentGrouping);
                        // An existing grouping with the same name is reused only if its parent has
                        // the import parent's name, or its parent is unnamed and the import parent
                        // carries the project code, matching the naming at export. The first match
                        // wins.
                        if (string.CompareOrdinal(parentGrouping.Desc, group.Name) == 0 ||
                            (string.IsNullOrEmpty(parentGrouping.Desc) && group.Name == ed.EstimateDoc.Info.ProjCode))
                        {
                            count += ProcessImportGroup(edpl, contentsInventoryTransferGroupDoc, matchingGrouping, exportID, allowUpdate);
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // Without a match, a new grouping is created under the current one, so
                        // repeated names under different parents stay separate.
                        GroupingDoc newgrouping = new GroupingDoc() {Desc = contentsInventoryTransferGroupDoc.Name, ID = ed.EstimateDoc.GetNextAvailGrpID()};
                        ed.AttachGroup(grouping, newgrouping);
                        count += ProcessImportGroup(edpl, contentsInventoryTransferGroupDoc, newgrouping, exportID, allowUpdate);
                    }
                } while (group.Groups.GetNext(ref contentsInventoryTransferGroupDoc));
            }

            return count;
        }
        
        //function that handles updating the transferitemcontainer with all the contents of the soitem that are congruent - this is where all posssible attributes are managed!
        private static bool UpdateItem(EDPL edpl, CoveragesDoc coverages, [NotNull]ITransferContainerWithItem trItemContainer, [NotNull]ContentsInventoryTransferItemDoc item)
        {
            var trItem = trItemContainer.Item;
            bool changed = false;
            bool zeroUnitPrice = false;
            bool hasPricingVendor = false;

            if (item.TryGetCat(out var cat) && String.CompareOrdinal(trItem.Cat, cat) != 0)
            {
                changed = true;
                trItem.Cat = cat;
            }

            if (item.TryGetSel(out var sel) && String.CompareOrdinal(trItem.Sel, sel) != 0)
            {
                changed = true;
                trItem.Sel = sel;
            }

            if (changed)//important because if you dont have a cat and sel you never get the le time from the price list
            {
                var itemCode = Item.BuildCode(trItem.Cat, trItem.Sel);
                var priceListItem = edpl.PL.GetItem(itemCode);
                // A price-list life expectancy is used only for a found code that is not the misc
                // selector. Misc and unknown codes get the estimate's default.
                if (priceListItem != null && trItem.Sel != edpl.Translator.GetMiscSelector(edpl.NonEnglishBasedPL()))
                {
                    trItem.LifeExpectancy = priceListItem.LifeExpectancy;
                }
                else
                {
                    edpl.ED.SetLifeExpectancy(edpl.ED.Xm8State, trItemContainer);
                }

                ITransferCategoryDoc itemCategory = trItemContainer.GetItemCategory();
                if (itemCategory == null || itemCategory.IsInvalid())
                {
                    // A code with no valid category gets a stand-alone contents category: fully
                    // material, not O&P-able, taxed like the item, so the line stays valid.
                    itemCategory = new TransferCategoryDoc()
                    {
                        Code = trItem.Cat,
                        Desc = MiscStrings.MILCategoryDesc,
                        MatDist = 100,
                        OPable = false,
                        Taxable = trItem.Taxable,
                        IsContents = true,
                        ShowPrefix = false
                    };
                    trItemContainer.Container.Categories.AddOrOverwriteByCode(itemCategory);
                }
            }


            if (item.TryGetDesc(out var desc) && String.CompareOrdinal(trItem.Desc, desc) != 0)
            {
                changed = true;
                // The previous description is kept in OriginalItemDesc before it is overwritten.
                trItem.OriginalItemDesc = trItem.Desc;
                trItem.Desc = item.Desc;
            }

            if (item.TryGetAge(out double age) && SysMath.CompareDoubles(trItem.Age, age) != 0)
            {
                changed = true;
                trItem.Age = age;
            }

            if (item.TryGetQty(out var qty) && SysMath.CompareDoubles(trItem.Qty, qty) != 0)
            {
                changed = true;
                // The quantity is applied through the calc string, formatted with the current
                // culture, not through Qty directly.
                trItem.Calc = qty.ToString();
            }

            if (item.TryGetReportedCost(out var reportedCost) && SysMath.CompareDoubles(trItem.ReportedCost, reportedCost) != 0)
            {
                changed = true;
                trItem.ReportedCost = reportedCost;
            }

            if (item.TryGetReplaced(out var replaced) && replaced != trItem.MarkedForReplacement)
            {
                changed = true;
                trItem.MarkedForReplacement = replaced;
            }

            if(item.TryGetUnitPrice(out var unitPrice))
            {
                // A zero unit price counts as unpriced for the skipped rule below.
                zeroUnitPrice = SysMath.CompareDoubles(unitPrice, 0) == 0;
                edpl.ED.ChangeUnitCost(trItemContainer, unitPrice);
            }

            if (item.TryGetUse(out DeprecCondition use) && trItem.DeprecCondition != use)
            {
                changed = true;
                trItem.DeprecCondition = use;
            }
            
            if (item.TryGetCovID(out var covID) && trItem.KnownCoverageID != covID)
            {
                changed = true;
                // A coverage ID not present in the estimate falls back to the first contents
                // coverage. If there is none, the coverage stays as it was, though the item still
                // counts as changed.
                if (coverages.GetByID(item.CovID) != null)
                {
                    trItem.KnownCoverageID = covID;
                }
                else
                {
                    var defCov = coverages.GetFirstContents();
                    if (defCov != null)
                        trItem.KnownCoverageID = defCov.ID;
                }
            }

            if (item.TryGetSublimitCovID(out covID))
            {
                if (trItem.KnownSubLimitCoverageID != covID)
                {
                    changed = true;
                    // The sublimit is checked against the coverage already set above, so a
                    // sublimit that is not under that coverage is ignored.
                    ICoverageDoc coverageDoc = coverages.GetByID(trItem.KnownCoverageID);
                    if(coverageDoc?.SubLimits.GetByID(covID) != null)
                        trItem.KnownSubLimitCoverageID = covID;
                    
                }
            }

            if (item.TryGetPricingVendor(out var pricingVendor) && !string.IsNullOrEmpty(pricingVendor))
            {
                // Each vendor-priced import adds another "Source Name" tag; existing tags with
                // that name are not removed.
                const string vendorStr = "Source Name";
                hasPricingVendor = true;
                changed = true;

                var tags = trItem.Tags.ToList();
                tags.Add(new Tag() { Name = vendorStr, TagStringValue = pricingVendor });
                trItem.Tags = new TagCollection(tags);
                    
                trItem.LastPriceModifiedUser = pricingVendor;
                trItem.Source = SourceEnum.SOURCE_BUILD;
                trItem.SourceDescription = pricingVendor;
            }

            // items without a vendor price or with a zero unit price stay skipped
            bool skip = zeroUnitPrice || !hasPricingVendor;
            if (trItem.Skipped != skip)
            {
                trItem.Skipped = skip;
                changed = true;
            }
            return changed;
        }

        #endregion

        #region kill helpers 

        private static EstData GetItemsInfo(EstData ed, string exportId, bool isCancellingExport, out int count)
        {
            // A cancel takes items stamped with this export. An export takes unstamped items and,
            // through checkTags, leaves out items already tagged as exported.
            var itemDocList = isCancellingExport ?
                ed.GetAllItemDocs(item => (String.CompareOrdinal(exportId, item.TaskProjectGUID) == 0) && ItemMeetsExportCriteria(item, ed, false)) :
                ed.GetAllItemDocs((item) => string.IsNullOrEmpty(item.TaskProjectGUID) && ItemMeetsExportCriteria(item, ed, true));

            count = 0;
            ITransferContainerWithItem itemCont = null;
            foreach (IItemDoc item in itemDocList)
            {
                //get the itemcont from the itemdoc
                ed.GetTransferItem(item, ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, ref itemCont);
                //edit the flags in the contents
                itemCont.Item.TaskProjectGUID = isCancellingExport ? "" : exportId;
                //save the itemcont to the itemdoc - without moving it or changing its numbers on the UI
                ed.LIN_ModifyItemNoPLCheck(item.ID, itemCont, false, clearItemDetails:true);

                count++;
            }

            return ed;
        }

        private static ContentsExport CreateContentsExport(EstData estData, ContentsInventoryTransferDoc doc, string exportId = "")
        {
            byte[] soInXMLBytes;
            doc.Save(out soInXMLBytes, false);
            ContentsExport export = new ContentsExport
            {
                ContentsExportMetadata = new ContentsExportMetadata
                {
                    Clientname = estData.EstimateDoc.Contacts.Client.Name,
                    EstimateName = estData.EstimateDoc.Info.ProjCode,
                    ExportId = exportId == "" ? doc.ExportID : exportId,
                    MFN = estData.EstimateDoc.XNetInfo.TransactionID,
                    ProfileCode = estData.EstimateDoc.Info.ProfileCode,
                    ProjectId = estData.EstimateDoc.Info.ProjectGUID
                },
                ContentsInventoryTransferBytes = soInXMLBytes
            };
	        
            return export;
        }
        private static bool ItemMeetsExportCriteria(IItemDoc item, EstData ed, bool checkTags)
        {
            // Only plain items qualify. Mark scripts, groupings and notes are rejected before the
            // summary lookup.
            if (item.Type != ItemDocType.SummaryRef)//needs to be a normal item, not a mark script, grouping doc or note
                return false;
            
            //needs to be distributed (ie appropriate values whom not zero!)
            bool hasSummaryRef = item.GetSummaryRef(out IItemSummaryRefDoc refDoc);
            var toRet = hasSummaryRef ? ed.EstimateDoc.EmbeddedPL.SumItems.GetFromID(refDoc.SumRef) : null;
            // The item must resolve, through its summary reference, to a summary in the embedded
            // price list whose coverage is of contents type.
            if (!hasSummaryRef || toRet == null || ed.GetCoverageTypeFromID(toRet.CoverageID) != Ixrerio.Data.CovBaseType.Contents)//also needs to be a contents item
                return false;

            //finally, if this is for an export, make sure the item isnt already exported!
            if (checkTags)
            { 
                // Only a tag that parses as a true boolean blocks export; "TRUE" parses because
                // Boolean.TryParse ignores case. A tag that is missing or unparsable leaves the
                // item exportable.
                if (refDoc.Tags.GetTagByName("Exported to LM", out Tag tag) && Boolean.TryParse(tag.TagStringValue, out bool isExported) && isExported) 
                    return false;
            }

            return true;
        }
        #endregion

        #region reclaims
        
	    /// <summary>
	    /// Sends a contents export cancellation from one screen away - it will never be attached to a specific estimate.
	    /// </summary>
	    /// <param name="edpl"></param>
	    /// <param name="exportID"></param>
	    public static void SendExportCancellation([NotNull]EDPL edpl, string exportID, Action<bool> onComplete)
        {
            // The work runs on a thread-pool thread, so onComplete arrives off the calling thread.
            ThreadPool.QueueUserWorkItem(d =>
            {
                var numberOfItemsCancelled = 0;
                var ed = edpl.ED;
                var toCancel = ed.GetAllItemDocs(item => (String.CompareOrdinal(exportID, item.TaskProjectGUID) == 0) && ItemMeetsExportCriteria(item, ed, false));
                var uiex = ed.UIExchange;
                // The UI exchange is cleared while lines are modified in bulk and restored
                // afterwards.
                ed.UIExchange = null;
                ITransferContainerWithItem itemCont = null;
                foreach (var item in toCancel)
                {
                    ed.GetTransferItem(item, ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, ref itemCont);
                    itemCont.Item.TaskProjectGUID = String.Empty;
                    ed.LIN_ModifyItemNoPLCheck(item.ID, itemCont, false, clearItemDetails:true);
                    numberOfItemsCancelled++;
                }
                ed.UIExchange = uiex;

                MarkExportRecordAsCanceled(ed.EstimateDoc.ExportRecords, exportID);

                ed.ProjectAuditTrail(AuditType.ExportContentsCancel, RS.EXPORT_CONTENTS_CANCEL_AUDIT_ENTRY_MESSAGE(numberOfItemsCancelled));
                edpl.SaveEstimateAsync(successfulSave =>
                {
                    // The outbox cancel is created, and onComplete called, only after a successful
                    // save. If the save fails, onComplete is never called.
                    if (successfulSave)// or else we'll reclaim still
                    {
                        XfrUtils.CreateOutboxContentsExportCancel(ed.Xm8State, exportID, ed.EstimateDoc.Info.ProjCode);
                        SysAction.RunAction(onComplete, successfulSave);
                    }
                    ed.Changed = !successfulSave;
                });
            });
        }

        private static void MarkExportRecordAsCanceled([NotNull]ExportContentsItemsRecordsDoc records, string exportID)
        {
            // Only the first record with a matching ID is marked. An unknown ID changes nothing.
            if (records.GetFirst(out var record) && record != null)
            {
                do
                {
                    if (String.CompareOrdinal(record.ExportID, exportID) == 0)
                    {
                        record.Canceled = true;
                        break;
                    }
                } while (records.GetNext(ref record));
            }
        }
        /// <summary>
        /// Collects the IDs of the exported items in the marked groupings per each active export GUID.
        /// </summary>
        /// <param name="ed">The estimate whom is being operated upon.</param>
        /// <param name="groupMarks">The group distribution marks obtained from the UI.</param>
        /// <returns>The LinIDs of the exported items keyed by export GUID. Null when no groupings are marked or no exports are active and non-returned in the estimate.</returns>
        public static Dictionary<string, List<int>> PrepareItemsForReclaim(EstData ed, GroupMarks groupMarks)
        {
            // With no marks, the method returns null before touching the UI exchange.
            if (groupMarks.Count > 0)
            {
                var items = new Dictionary<string, List<int>>();

                var uiEx = ed.UIExchange;
                ed.UIExchange = null;

                if (ed.EstimateDoc.ExportRecords.GetFirst(out var record))
                {
                    do
                    {
                        // Only active exports, neither returned nor cancelled, become keys. Items
                        // stamped with any other export ID are ignored later by the ContainsKey
                        // check.
                        if (!record.Returned && !record.Canceled)
                            items.Add(record.ExportID, new List<int>());
                    } while (ed.EstimateDoc.ExportRecords.GetNext(ref record));
                }

                GroupingDoc groupingDoc = null;
                for (int i = 0; i < groupMarks.Count; ++i)
                {
                    if (ed.EstimateDoc.Get(groupMarks[i], out groupingDoc))
                        AddDistributedItemsInGrouping(groupingDoc, items);
                }

                ed.UIExchange = uiEx;

                // Null also when marks exist but no export is active. An active export whose items
                // are not in the marked groupings still returns with an empty list.
                return items.Count > 0 ? items : null;
            }

            return null;
        }
        private static void AddDistributedItemsInGrouping(GroupingDoc group, [NotNull]Dictionary<string, List<int>> ids)
        {
            var item = group.Items;
            foreach (ItemDoc workingItem in item)
            {
                if (workingItem != null && !String.IsNullOrEmpty(workingItem.TaskProjectGUID))
                {
                    if (ids.ContainsKey(workingItem.TaskProjectGUID))
                        ids[workingItem.TaskProjectGUID].Add(workingItem.ID);
                }  
            }

            // Recursion covers every nested grouping under a marked one. Overlapping marks can
            // list the same item ID twice.
            if (group.GetFirst(out GroupingDoc subGroup))
            {
                do
                {
                    if (subGroup != null)
                        AddDistributedItemsInGrouping(subGroup, ids);
                } while (group.GetNext(ref subGroup));
            }
        }
        
        //Releases the given exported items of the specified estimate and submits a reclaim per each export GUID they belonged to.
        public static void SendReclamation([NotNull]EstData ed, [NotNull]List<int> itemIDs, Action<bool> onComplete)
        {
	        // An empty list queues nothing, and onComplete is never called.
	        if (itemIDs.Any())
		        ThreadPool.QueueUserWorkItem(d =>
		        {
			        var itemsPerExport = new Dictionary<string, List<int>>();
			        // Only items in the list that are still stamped and still qualify as contents
			        // items are reclaimed. Other IDs are dropped silently.
			        var items = ed.GetAllItemDocs(item => !String.IsNullOrEmpty(item.TaskProjectGUID) && ItemMeetsExportCriteria(item, ed, false) && itemIDs.Contains(item.ID));
			        var uiEx = ed.UIExchange;
			        ed.UIExchange = null;
			        ITransferContainerWithItem itemCont = null;
			        foreach (var item in items)
			        {
				        if (item != null)
				        {
					        // IDs are grouped by the export each item was stamped with, so each
					        // export gets one reclaim.
					        if (!itemsPerExport.ContainsKey(item.TaskProjectGUID))
						        itemsPerExport.Add(item.TaskProjectGUID, new List<int>());
					        itemsPerExport[item.TaskProjectGUID].Add(item.ID);

					        ed.GetTransferItem(item, ItemFlags.EFLAG_ITEM_TYPE | ItemFlags.EFLAG_REPORTED_COST | ItemFlags.EFLAG_DISTRIBUTED, ref itemCont);
					        itemCont.Item.TaskProjectGUID = String.Empty;

					        //adds the 'exported to LM' tag back to newly reclaimed items so they cannot be exported again
					        var tags = itemCont.Item.Tags.ToList();
					        // This tag, unlike the import-side tags, is typed as boolean.
					        tags.Add(new Tag() {Name = "Exported to LM", Type = TagTypeEnum.BOOLEAN, TagStringValue = "TRUE"});
					        itemCont.Item.Tags = new TagCollection(tags);

					        ed.LIN_ModifyItemNoPLCheck(item.ID, itemCont, false, clearItemDetails:true);
				        }
			        }

			        ed.UIExchange = uiEx;

			        CreateExportReclamations(ed, itemsPerExport, onComplete);
		        });
        }
        /// <summary>
        /// Marks exports without remaining items as canceled, then prepares the outbox with SO files per Export-ID.
        /// </summary>
        /// <param name="ed">The EstData of the open estimate.</param>
        /// <param name="itemsPerExport">A list of the items that are to be reclaimed in the form of:
        /// Distribution ID (TaskProjectGUID and ExportID)
        /// Item IDs (Linids of the item documents)
        /// </param>
        public static void CreateExportReclamations(EstData ed, Dictionary<string, List<int>> itemsPerExport, Action<bool> onComplete)
        {
            foreach (var exportAndItemIDs in itemsPerExport)
            {
                // An export with no items still stamped after the reclaim is marked cancelled.
                var items = ed.GetAllItems(trItem => trItem != null && String.CompareOrdinal(exportAndItemIDs.Key, trItem.TaskProjectGUID) == 0);
                bool hasEntries = items.Any();

                if (!hasEntries)
                    MarkExportRecordAsCanceled(ed.EstimateDoc.ExportRecords, exportAndItemIDs.Key);
            }

            foreach (KeyValuePair<string, List<int>> exportAndItemIDs in itemsPerExport)
            {
                // A reclaim goes to the outbox for every export that has reclaimed items,
                // including exports just marked cancelled.
                XfrUtils.CreateOutboxContentsExportReclaim(ed.Xm8State, exportAndItemIDs.Key, ed.EstimateDoc.Info.ProjCode, exportAndItemIDs.Value);
            }
            // onComplete always receives true here; outbox creation gives no result.
            SysAction.RunAction(onComplete, true);
        }

        #endregion


    }
}
#endif
