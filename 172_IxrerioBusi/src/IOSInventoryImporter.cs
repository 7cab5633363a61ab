/*
 * Imports a mobile contents inventory, held in a LossDoc, into an estimate. Import waits for the
 * category cache and the depreciation list through nested callbacks, then converts the scope into
 * the XSS cache. After that it runs ImportInternal, and it reports (success, error message)
 * through a Task. ImportInternal copies the admin info and attaches a uniquely named parent
 * grouping under the root group. It then adds one room grouping per room and calls ImportItem for
 * each item. ImportItem inserts the item line and then its note, image and audio lines, threading
 * lastItemID by ref so that each line follows the previous one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using Core.Data;
using Core.Data.ContentsScope;
using Core.Data.Estimation;
using Core.Data.ContentsMobile;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.Monetary;
using ItemDoc = Core.Data.ContentsMobile.ItemDoc;
using ItemType = Ixrerio.Data.ProjDoc.ItemType;

namespace Ixrerio.Busi
{
    public class IOSInventoryImporter
    {
        /// <summary>
        /// Source inventory read by ImportInternal and ImportAdminInfo: its rooms with their items,
        /// and its admin info.
        /// </summary>
        readonly LossDoc _lossDoc;

        public IOSInventoryImporter([NotNull] LossDoc lossDoc)
        {
            _lossDoc = lossDoc;
        }

        /// <summary>
        /// The returned task completes inside the innermost callback. If the XSS conversion fails,
        /// it yields (false, "") and ImportInternal never runs.
        /// </summary>
        public Task<Tuple<bool, string /*errorMsg*/>> Import([NotNull] EstData ed)
        {
            // Bridges the callback-based cache and depreciation loaders to the Task this method
            // returns.
            var tcs = new TaskCompletionSource<Tuple<bool, string>>();

            MILCatCache.GetCategoriesAsync(ed.Xm8State, group =>
                {
                    ed.EnsureDeprListAsync(() =>
                    {
                        // convert the scope to XSSCache
                        ed.InitXSSCache(false);
                        // The cache is closed on both paths: here before reporting the failure,
                        // and below before ImportInternal runs.
                        if (!ed.ConvertToXSS(_lossDoc))
                        {
                            ed.CloseXSSCache();
                            tcs.TrySetResult(new Tuple<bool, string>(false, ""));
                            return;
                        }
                        ed.CloseXSSCache();

                        string errorMsg;
                        bool result = ImportInternal(ed, out errorMsg);
                        tcs.TrySetResult(new Tuple<bool, string>(result, errorMsg));
                    });
                });


            return tcs.Task;
        }

        /// <summary>
        /// Returns true only when every non-null item imported. errorMsg stays null on full success
        /// and otherwise holds the message for the first failure.
        /// </summary>
        bool ImportInternal([NotNull] EstData ed, out string errorMsg)
        {
            var retVal = true;
            errorMsg = null;
            // This start entry is written up front and removed at the end if no item was imported,
            // so an import of zero items leaves no trace in the audit trail.
            ed.ProjectAuditTrail(AuditType.CONTENTS_SCOPE_IMPORT,
                                 string.Empty,
                                 "",
                                 "",
                                 "");

            // Admin info is merged into the estimate's client data before any grouping is created.
            ImportAdminInfo(_lossDoc.AdminInfo, ed);

            // Takes the key of the first coverage whose type is Contents. If there is none,
            // FirstOrDefault yields a default pair and the grouping coverage ID becomes 0.
            var coverageId = ed.GetCoverageIDsAndTypes().FirstOrDefault(coveragePair => coveragePair.Value == CovBaseType.Contents).Key;

            var parentGrpDesc = RS.CONTENTS_SCOPE;
            var count = 2;
            var itemsImported = 0;
            GroupingDoc dummy;
            // Finds an unused description by adding a counter that starts at 2. For example, if
            // "X" and "X 2" already exist, the loop ends with "X 3", where X is RS.CONTENTS_SCOPE.
            while (ed.RootGroup.GetByDesc(parentGrpDesc, out dummy))
            {
                parentGrpDesc = string.Format("{0} {1}", RS.CONTENTS_SCOPE, count++);
            }

            // The parent grouping is attached to the root group, and every room grouping is
            // attached beneath it.
            var parentGrpDoc = CreateGrouping(parentGrpDesc, ed.NextAvailGrpID, coverageId);
            ed.AttachGroup(ed.RootGroup, parentGrpDoc);

            // pl stays null when no price list is available or OpenPL returns null, and EDPL is
            // still built with that null.
            PriceList pl = null;
            if (ed.PriceListAvailable)
            {
                var plDoc = EDPL.EDPL.OpenPL(ed.Prm.PriceList, ed.Xm8State);
                if (plDoc != null)
                    pl = new PriceList(plDoc);
            }

            var edpl = new EDPL.EDPL(ed, pl);

            // Null rooms and null items are skipped without counting as failures.
            foreach (RoomDoc room in _lossDoc.Rooms)
            {
                if (room != null)
                {
                    // Create a room grouping for each room in our collection
                    var grpRoomDoc = CreateGrouping(room.Name, ed.NextAvailGrpID, coverageId);
                    ed.AttachGroup(parentGrpDoc, grpRoomDoc);

                    int lastItemId;
                    // Seeds lastItemId with the last item already in the new room group.
                    // ImportItem then advances it by ref, so the lines of successive items stay in
                    // order.
                    ed.GetLastItemInGrp(grpRoomDoc.ID, out lastItemId);

                    foreach (ItemDoc item in room.Items)
                    {
                        if (item != null)
                        {
                            // A failed item does not stop the loop: the remaining items are still
                            // tried, and only the first failure sets errorMsg.
                            if (!ImportItem(item, edpl, grpRoomDoc.ID, ref lastItemId))
                            {
                                retVal = false;
                                if (errorMsg == null)
                                    errorMsg = RS.SMOBJ_CONTENTS_SCOPE_IMPORT_ERROR(ed.Info.ProjCode);
                            }
                            else
                            {
                                // Counts only items whose ImportItem call returned true, which
                                // includes every attached note and media line.
                                itemsImported++;
                            }
                        }
                    }
                }
            }

            // The completion entry records how many items were imported and the estimate's
            // quick-lookup total.
            if (itemsImported > 0)
            {
                ed.ProjectAuditTrail(AuditType.ContentsScopeInventoryImport,
                                     itemsImported.ToString(),
                                     ed.QuickLookup.Total,
                                     "",
                                     "",
                                     "");
            }
            else
            {
                // With nothing imported, the start entry written above is removed, but only if it
                // is still the last audit entry.
                AuditEntryDoc auditBelrinex;
                var hasEntry = ed.AuditEntries.GetLast(out auditBelrinex);

                if (hasEntry && auditBelrinex.Type == AuditType.CONTENTS_SCOPE_IMPORT)
                {
                    ed.AuditEntries.Remove(auditBelrinex);
                }
            }

            // Can be false even though some items were imported.
            return retVal;
        }

        /// <summary>
        /// Builds the item from a default MIL entry, overlays the inventory fields, and inserts it
        /// after lastItemID. It then inserts an internal note, images and voice memos after it,
        /// each one moving lastItemID forward. If the main insert fails, it returns false and
        /// inserts nothing else. If any attached insert fails, it returns false, but the other
        /// lines stay inserted.
        /// </summary>
        static bool ImportItem([NotNull] ItemDoc itemDoc, [NotNull] EDPL.EDPL edpl, int grpID, ref int lastItemID)
        {
            // Passed as the insert-position argument of every LIN_InsertItemIgnoreSplit call in
            // this method.
            const int insertAtEnd = 0;
            var retVal = true;

            var ed = edpl.ED;

            var transferItemDoc = TransferItemDoc.Create();

            //get a default item
            var srcFromMIL = new SearchResultItem
                                 {
                                     GroupID = SearchResultItem.GetContentsGroupId(CountryType.USA),
                                     VendorID = -1,
                                     ItemID = -1
                                 };


            // Fills the transfer item from a MIL lookup in the US contents group with vendor and
            // item IDs of -1, then applies variation defaults before any inventory values
            // overwrite it.
            transferItemDoc.GetFromMIL(ed.Xm8State, ed, 0, srcFromMIL);
            ed.SetVariationDefaults(transferItemDoc);

            //set the defaults, some we need to do after item is attached
            var catCode = itemDoc.CatCode;
            // The category and the selection code are applied only when a category code exists, so
            // a selection code without a category is ignored.
            if (!string.IsNullOrEmpty(catCode))
            {
                var matchingDefinedCategory = XactContentsImport.GetCat(edpl, catCode);
                // A recognised category supplies its own code and taxable flag. An unknown code is
                // kept as given and the item is marked taxable.
                if (matchingDefinedCategory != null)
                {
                    transferItemDoc.Taxable = matchingDefinedCategory.Taxable;
                    transferItemDoc.Cat = matchingDefinedCategory.Code;
                }
                else
                {
                    transferItemDoc.Taxable = true;
                    transferItemDoc.Cat = catCode;
                }

                var selCode = itemDoc.SelCode;
                if (!string.IsNullOrEmpty(selCode))
                    transferItemDoc.Sel = selCode;
            }

            // Use is assigned before SetLifeExpectancy is called. Age and the 100 percent
            // depreciation cap are assigned after that call.
            transferItemDoc.DeprecUse = itemDoc.Use;
            ed.SetLifeExpectancy(ed.Xm8State, transferItemDoc);
            transferItemDoc.Age = itemDoc.Age;
            transferItemDoc.MaxDeprecPercent = 100;

            transferItemDoc.Desc = CreateDesc(itemDoc);
            // The quantity lost goes into both the numeric Qty and the Calc text.
            transferItemDoc.Qty = (double)itemDoc.QuantityLost;
            transferItemDoc.Calc = itemDoc.QuantityLost.ToString(); 
            transferItemDoc.Source = SearchResultItem.SourceEnum.Contents;
            transferItemDoc.Tags.Add(new Tag {Name = "Source Name", TagStringValue = RS.CONTENTS_SCOPE });
            transferItemDoc.AddDefaultTags(ed.Prm.Tags);
            transferItemDoc.ReportedCost = itemDoc.ReportedCost;

            // The reported cost is also put on the "+" activity as its material amount, and the
            // activity is created if it is missing.
            var maintActTransfer = transferItemDoc.FindActivityCreateIfNeeded("+");
            maintActTransfer.MatNCS = itemDoc.ReportedCost;

            //insert it
            var inserted = ed.LIN_InsertItemIgnoreSplit(grpID, lastItemID, ed.NextAvailLinID, transferItemDoc, insertAtEnd, LinInsertSource.User);

            if (!inserted)
                return false; //no point in continuing

            //we want so set this field for items created below
            lastItemID = transferItemDoc.RefItemID;

            //note - purchased from, barcode, pricing source
            var sb = new StringBuilder();
            // Each non-empty field among purchased-from, barcode and barcode symbology becomes one
            // formatted entry of the note. A null formatted string is appended as "".
            if (itemDoc.PurchasedFrom.Length > 0)
                sb.AppendItem(RS.XCIMPORT_PURCHASED_FROM((object)itemDoc.PurchasedFrom) ?? "");

            if (itemDoc.BarcodeStr.Length > 0)
                sb.AppendItem(RS.XCIMPORT_BARCODE((object)itemDoc.BarcodeStr) ?? "");

            if (itemDoc.BarcodeSymbology.Length > 0)
                sb.AppendItem(RS.XCIMPORT_BARCODE_SYMBOLOGY((object)itemDoc.BarcodeSymbology) ?? "");

            string noteString = sb.ToString();
            // The note is inserted only when at least one field was present. It is internal,
            // attached and marked as auto-created. lastItemID takes the note's RefItemID before
            // the insert result is checked.
            if (noteString.Length > 0)
            {
                var noteTransfer = TransferItemDoc.Create();
                noteTransfer.Type = ItemType.Note;
                noteTransfer.ItemNote.Text = noteString;
                noteTransfer.ItemAutoCreated = ItemAutoCreatedType.CS_IMPORT_NOTE;
                noteTransfer.ItemNote.InternalNote = true;
                noteTransfer.Attached = true;
                inserted = ed.LIN_InsertItemIgnoreSplit(grpID, lastItemID, ed.NextAvailLinID, noteTransfer, insertAtEnd, LinInsertSource.User);
                lastItemID = noteTransfer.RefItemID;
                if (!inserted)
                    retVal = false;
            }

            //images
            foreach (var image in itemDoc.Images)
            {
                // Images with no data file are skipped. Each remaining image becomes an attached
                // image line after the previous line.
                var filename = image.GetDataFile(false);
                if (!string.IsNullOrEmpty(filename))
                {
                    var imgTransfer = TransferItemDoc.Create();
                    imgTransfer.Type = ItemType.Image;
                    imgTransfer.ItemImage.Type = image.FileName;
                    imgTransfer.ItemImage.Desc = image.Description;
                    imgTransfer.ItemImage.DateTaken = image.DateAdded;
                    imgTransfer.ItemImage.TakenBy = "iOS User";
                    imgTransfer.Attached = true;
                    imgTransfer.ItemImage.SetImageFile(filename);

                    // Media lines go into the main item's RefGrpID, while the note goes into
                    // grpID.
                    inserted = ed.LIN_InsertItemIgnoreSplit(transferItemDoc.RefGrpID, lastItemID,
                                                       ed.NextAvailLinID, imgTransfer, insertAtEnd, LinInsertSource.User);

                    lastItemID = imgTransfer.RefItemID;
                    if (!inserted)
                        retVal = false;
                }
            }

            //audio
            foreach (var audio in itemDoc.VoiceMemos)
            {
                // Voice memos follow the same pattern as images, and a null description becomes
                // "".
                string filename = audio.GetDataFile(false);
                if (!string.IsNullOrEmpty(filename))
                {
                    var audioTransfer = TransferItemDoc.Create();
                    audioTransfer.Type = ItemType.Sound;
                    audioTransfer.ItemSound.Desc = audio.Description ?? "";
                    audioTransfer.ItemSound.DateTaken = audio.DateCreated;
                    audioTransfer.Attached = true;
                    audioTransfer.ItemSound.SetSoundFile(filename);

                    inserted = ed.LIN_InsertItemIgnoreSplit(transferItemDoc.RefGrpID, lastItemID,
                                                       ed.NextAvailLinID, audioTransfer, insertAtEnd, LinInsertSource.User);

                    lastItemID = audioTransfer.RefItemID;
                    if (!inserted)
                        retVal = false;
                }
            }

            // True only if the main line and every attached line were inserted.
            return retVal;
        }

        [NotNull]
        static string CreateDesc([NotNull] ItemDoc item)
        {
            var sb = new StringBuilder();

            if (item.Brand.Length > 0)
                sb.AppendItem("", item.Brand);

            //add formatting
            var model = item.ModelNumber;
            if (model.Length > 0)
                sb.AppendItem(" ", IDbUtils.AddModelFormatting(model));

            if (item.Description.Length > 0)
                sb.AppendItem(", ", item.Description);

            return sb.ToString();
        }

        [NotNull]
        static GroupingDoc CreateGrouping(string name, int id, int covId)
        {
            var grp = new GroupingDoc
                          {
                              Desc = name,
                              Code = SketchClient.GetValidCodeFromName(name),
                              ID = id,
                              Type = GroupingType.Room,
                              CoverageID = covId,
                              SubcoverageID = 0,
                              Source = GroupingSource.Estimate
                          };
            return grp;
        }

        /// <summary>
        /// Overwrites the client's name, both dates and the email. Phones and addresses are merged
        /// by type: a type the client already has is updated in place, and a new type is added.
        /// </summary>
        static void ImportAdminInfo([NotNull] AdminInfoDoc adminInfo, [NotNull] EstData destDoc)
        {
            destDoc.Client.Name = adminInfo.Name;
            destDoc.Adm.DateInspected = adminInfo.DateInspected;
            destDoc.Adm.DateContacted = adminInfo.DateContacted;
            destDoc.Client.ContactMethods.Email = new Ixrerio.Data.Contact.EmailDoc{ Address = adminInfo.Email};

            foreach (PhoneDoc phone in adminInfo.Phones)
            {
                // Phones with no type are skipped. For both a new and an existing phone, the
                // number, extension and primary flag are written only when the number and the
                // extension are both non-null.
                if (phone != null && !String.IsNullOrEmpty(phone.Type))
                {
                    Ixrerio.Data.Contact.PhoneDoc destPhone;
                    if (!destDoc.Client.ContactMethods.GetPhone(phone.Type, out destPhone))
                    {
                        // NO matching phone persent in ScopeDoc, so add it
                        if (phone.Number != null && phone.Ext != null)
                        {
                            var newPhone = new Ixrerio.Data.Contact.PhoneDoc
                                {
                                    PhoneUnformatted = phone.Number,
                                    Extension = phone.Ext,
                                    Primary = phone.IsPrimary,
                                    Type = phone.Type
                                };
                            destDoc.Client.ContactMethods.AddPhone(newPhone);
                        }
                    }
                    else
                    {
                        if (phone.Number != null && phone.Ext != null)
                        {
                            destPhone.PhoneUnformatted  = phone.Number;
                            destPhone.Extension = phone.Ext;
                            destPhone.Primary = phone.IsPrimary;
                        }
                    }     
                }
            }

            // Addresses are written only when State is non-null. An update keeps the existing
            // Type, because that is the key that matched it.
            foreach (AddressDoc addr in adminInfo.Addresses)
            {
                Ixrerio.Data.Contact.AddressDoc destAddr;
                if (!destDoc.Client.Addresses.Get(addr.Type, out destAddr))
                {
                    if (addr.State != null)
                    {
                        var newAddress = new Ixrerio.Data.Contact.AddressDoc
                        {
                            Street = addr.Street1,
                            Street2 = addr.Street2,
                            Street3 = addr.Street3,
                            City = addr.City,
                            State = addr.State,
                            Postal = addr.Zip,
                            Country = addr.Country,
                            County = addr.County,
                            Format = addr.Format,
                            Primary = addr.IsPrimary,
                            Type = addr.Type
                        };
                        destDoc.Client.Addresses.Add(newAddress);
                    }
                }
                else
                {
                    if (addr.State != null)
                    {
                        destAddr.Street = addr.Street1;
                        destAddr.Street2 = addr.Street2;
                        destAddr.Street3 = addr.Street3;
                        destAddr.City = addr.City;
                        destAddr.State = addr.State;
                        destAddr.Postal = addr.Zip;
                        destAddr.Country = addr.Country;
                        destAddr.County = addr.County;
                        destAddr.Format = addr.Format;
                        destAddr.Primary = addr.IsPrimary;
                    }
                }
            }
        }

    }
}
