/*
 * Exchanges roof measurement data for an estimate and distributes estimate items as pricing tasks.
 * The roof measurement methods check the address and contact before a request, queue an outbound
 * request with a zipped save of the estimate, and store returned measurement XML.
 * ReplaceAerialImages puts placeholder images in place of images whose groups came from the listed
 * aerial providers. The pricing task methods copy chosen items into a task estimate, mark the
 * originals as distributed, reclaim them, and merge a finished task back, using MergeCoverages to
 * remap its coverages. Those steps share the UseTrItemLineNumber, Info.LastLineNumber and
 * _automaticallyAddNotes settings around the LIN_ calls, and the Changed flag and the audit trail.
 */
using SketchUnderlayImageDoc = Ixrerio.Data.ProjDoc.SketchUnderlayImageDoc;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Busi.SmartObjects;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Sketch.Interface;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Builds a roof measurement request, attaches a zipped save of an estimate built from this
        /// one and writes the request to the outbox; the result is always true.
        /// </summary>
        public bool SendRoofMeasurementsToIxrerio()
        {
            // A CorrectedCnt above zero makes the request carry corrected audit data; at zero it
            // is a plain roof request.
            var m8Request = (Info.CorrectedCnt > 0) ? new Core.Busi.SmartObjects.RoofMeasurementUpdate(false, Xm8State, SmartObjectOperations.CorrectedAuditData)
                : new Core.Busi.SmartObjects.RoofMeasurementUpdate(false, Xm8State, SmartObjectOperations.RequestRoof);
           
            m8Request.Profile = Xm8State.ProfileCode;
            m8Request.TransactionID = this.XNetInfo.TransactionID;
            m8Request.TransactionID2 = this.XNetInfo.TransactionID2;
            m8Request.Recipients.Add(this.Info.XactnetAddr);

            // The save goes through a separate EstData built on a new EstimateDoc made from this
            // estimate, with DoubleZip turned off before saving.
            var x8doc = new EstimateDoc(this);
            var estData = new EstData(x8doc, Xm8State);
            estData.DoubleZip = false;

            byte[] m8EstimateData;
            estData.Save(out m8EstimateData, true);
            estData.DoubleZip = false;

            // These changes are made on estData after Save has filled m8EstimateData, so the
            // attached bytes do not contain them.
            estData.Info.DateTimeUpload = new XWDateTime(DateTime.Now, SaveFormat.DateTime);
            estData.Info.CorrectedCnt++;

            // attach audit data
            m8Request.Files.Add(new AttachedFile(m8EstimateData, "ZIP", "001", true, false));
            // The request record is created in the outbox of the core tables, and its Stamp is
            // kept in this estimate's SmartObjFilename.
            m8Request.Create(DirectoryType.Outbox, Xm8Tables.Core);
            Info.SmartObjFilename = m8Request.Record.Stamp;

            return true;
        }

        /// <summary>
        /// Returns the display labels of every field still missing before a roof measurement
        /// request; an empty list means nothing is missing. Address and claim number are checked
        /// only for a single project, and the contact is always checked. Example: single project,
        /// claim number required but blank, null contact and valid address gives the claim number
        /// label and then three contact labels.
        /// </summary>
        public static List<string> GetMissingRoofMeasurementInfo(bool multiProj, AddressDoc property, ContactDoc contact, string claimNumber, IXm8State xm8State)
        {
            var missingInfo = new List<string>();

            if (!multiProj)
            {
                missingInfo.AddRange(GetMissingRoofMeasurementAddressInfo(property));
            }

            if (!multiProj && xm8State.IsAvailable(AvailableEnum.ClaimNumberRequired) && string.IsNullOrWhiteSpace(claimNumber))
            {
                missingInfo.Add(RS.AUDIT_CLAIM_NUMBER);
            }

            // Availability of ClaimRepContact selects the claim rep labels over the estimator
            // labels for every contact check.
            var useClaimRep = xm8State.IsAvailable(AvailableEnum.ClaimRepContact);

            missingInfo.AddRange(GetMissingRoofMeasurementContactInfo(contact, useClaimRep));

            return missingInfo;
        }

        /// <summary>
        /// Each check stands alone, so a null contact adds all three labels: name, phone and email.
        /// </summary>
        private static List<string> GetMissingRoofMeasurementContactInfo(ContactDoc contact, bool useClaimRep)
        {
            var missingInfo = new List<string>();

            if (contact == null || string.IsNullOrEmpty(contact.Name))
            {
                missingInfo.Add(useClaimRep ? RS.CONTACT_REP : RS.DATA_TRANS_ESTIMATOR);
            }
            if (contact == null || contact.ContactMethods.PhoneCount <= 0)
            {
                missingInfo.Add(useClaimRep ? RS.CLAIM_REP_PHONE_NUMBER : RS.ESTIMATOR_PHONE_NUMBER);
            }
            if (contact == null || contact.ContactMethods.Email.Address.Length <= 0)
            {
                missingInfo.Add(useClaimRep ? RS.CLAIM_REP_EMAIL : RS.ESTIMATOR_EMAIL);
            }

            return missingInfo;
        }

        private static List<string> GetMissingRoofMeasurementAddressInfo(AddressDoc property)
        {
            var missingInfo = new List<string>();

            // A null property counts as missing, just like an address that fails
            // IsValidForRoofingRequest.
            if (property == null || !property.IsValidForRoofingRequest())
            {
                missingInfo.Add(RS.PROPERTY_ADDRESS);
            }

            return missingInfo;
        }

        /// <summary>
        /// Parses, validates and, when needed, repairs the measurement XML before storing it; on
        /// any failure it returns false with reason set by the step that failed and leaves the
        /// stored measurements unchanged.
        /// </summary>
        public bool AttachRoofMeasurements([NotNull] byte[] xml, out string reason)
        {
            var document = new Document();
            if (!document.ReadFromBuffer(xml))
            {
                reason = "Invalid XML";
                return false;
            }

            if (!ValidateRoofMeasurements.Validate(document, out reason))
            {
                return false;
            }

            // An empty RoofMsrVersion makes the XML go through FixRoofMeasurements first; the
            // repaired bytes replace xml, and a null result means the repair failed and has filled
            // reason.
            if (Info.RoofMsrVersion.Length == 0)
            {
                xml = FixRoofMeasurements.Fix(document, out reason);
                if (xml == null)
                {
                    return false;
                }
            }

            var rm = new RoofMeasurementDoc
            {
                RoofMeasurements = xml,
            };

            // Earlier measurement documents are removed first, so after a successful call the
            // estimate holds exactly one.
            RoofMeasurements.RemoveAll();
            RoofMeasurements.Add(rm);
            return true;
        }

        /// <summary>
        /// Collects the GroupIDs of aerial images from the two listed providers. It then replaces
        /// every estimate image and sketch underlay image in those groups with a 400 by 400 blank
        /// image whose text gives the not-available message and the coordinates. When any image was
        /// replaced, it sets Replaced on the matching aerial image records.
        /// </summary>
        public static void ReplaceAerialImages([NotNull] EstData estData)
        {
            // Each provider ID gets its own pass over the aerial image list, and groupIds holds
            // each matching GroupID only once.
            List<string> providerIds = new List<string>() { "1002", "1003" };
            var groupIds = new List<int>();
            AerialImageDoc a;
            foreach (var providerId in providerIds)
            {
                var aerialImages = estData.Info.AerialImages;
                AerialImageDoc aNext;
                // a works as a cursor: GetNext reads the following entry into aNext before a is
                // checked, and CloneReferenceFrom then moves a onto it, so the do-while checks the
                // last entry on the pass where next turns false.
                if (aerialImages.GetFirst(out a))
                {
                    bool next;
                    do
                    {
                        next = aerialImages.GetNext(a, out aNext);
                        if (a.ProviderID == providerId && !groupIds.Contains(a.GroupID))
                        {
                            groupIds.Add(a.GroupID);
                        }
                        if (next) a.CloneReferenceFrom(aNext);
                    }
                    while (next);
                }
            }

            ProjImageDoc aImageRef = null;
            SketchUnderlayImageDoc uImageRef = null;
            var sketchReplaced = false;
            var estReplaced = false;

            // With no group from the listed providers, no image is touched.
            if (groupIds.Count > 0)
            {
                ProjImageDoc im;
                if (estData.Images.GetFirst(out im))
                {
                    bool next;
                    string message;
                    do
                    {
                        next = estData.Images.GetNext(im, out aImageRef);
                        if (groupIds.Contains(im.GroupID))
                        {
                            // Estimate images show the raw Longitude and Latitude values, while
                            // underlay images below use the RS labels with six decimals, for
                            // example 12.3456789 shown as 12.345679.
                            message = String.Format("{0}\n Longitude: {1}\n Latitude: {2}", RS.IMAGE_NOT_AVAIL, im.Longitude, im.Latitude);
                            im.Image = XImage.CreateBlankImageWithText(400, 400, message);
                            // The thumbnail is rebuilt from the new image; underlay images get no
                            // thumbnail in this method.
                            im.ThumbnailImage = XImage.CreateThumbnailImageBytes(im.Image);
                            estReplaced = true;
                        }
                        if (next) im.CloneReferenceFrom(aImageRef);
                    }
                    while (next);
                }

                SketchUnderlayImageDoc us;
                if (estData.SketchUnderlayImages.GetFirst(out us))
                {
                    bool next;
                    string longitude, latitude;
                    string message;
                    do
                    {
                        next = estData.SketchUnderlayImages.GetNext(us, out uImageRef);
                        if (groupIds.Contains(us.GroupID))
                        {
                            longitude = RS.LONGITUDE(us.Longitude.ToString("F6"));
                            latitude = RS.LATITUDE(us.Latitude.ToString("F6"));
                            message = String.Format("{0}\n {1}\n {2}", RS.IMAGE_NOT_AVAIL, longitude, latitude);
                            us.Image = XImage.CreateBlankImageWithText(400, 400, message);
                            sketchReplaced = true;
                        }
                        if (next) us.CloneReferenceFrom(uImageRef);
                    }
                    while (next);
                }

                // Aerial records are flagged only when some image actually changed, and only
                // records that match both a listed provider and a collected group.
                if (sketchReplaced || estReplaced)
                {
                    var tmpAa = estData.Info.AerialImages;
                    AerialImageDoc aNext;
                    if (tmpAa.GetFirst(out a))
                    {
                        bool next;
                        do
                        {
                            next = tmpAa.GetNext(a, out aNext);
                            if (providerIds.Contains(a.ProviderID) && groupIds.Contains(a.GroupID))
                            {
                                a.Replaced = true;
                            }
                            if (next) a.CloneReferenceFrom(aNext);
                        }
                        while (next);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the task estimate and copies each listed item from origEstData in ascending id
        /// order, stamped with this project's GUID and userCode as owner. Each item is followed by
        /// the reference costing items that come right after it in its group. Ids that are not
        /// found or fail to load are skipped, and the result is always true.
        /// </summary>
        public bool SetupPricingTaskItems([NotNull] EstData origEstData, string userCode, [NotNull] int[] pricingItems)
        {
            // UseTrItemLineNumber is turned on for every append below and is not reset in this
            // method.
            UseTrItemLineNumber = true;

            // The sort works in place, so the caller's array is reordered as well, for example
            // {7,3,5} becomes {3,5,7}.
            Array.Sort(pricingItems);

            foreach (int itemId in pricingItems)
            {
                ItemDoc itemDoc;
                if (origEstData.Get(itemId, out itemDoc))
                {
                    var groupID = itemDoc.GrpID;
                    // The item itself
                    TransferItemDoc trItemDoc = TransferItemDoc.Create();
                    if (trItemDoc.GetFromLinObj(origEstData, itemId) == ErrorStatus.Success)
                    {
                        trItemDoc.RecievedStamp = new XWDateTime(true);
                        // This estimate's ProjectGUID goes into TaskProjectGUID, and SkippedUser
                        // is cleared on the copy.
                        trItemDoc.TaskProjectGUID = Info.ProjectGUID;
                        trItemDoc.Owner = userCode;
                        trItemDoc.LastPriceModifiedUser = userCode;
                        trItemDoc.SkippedUser = "";
                        LIN_AppendItem(groupID, itemId, trItemDoc, 0, LinInsertSource.Copy, true);

                        // Now add the item's costing if it exists
                        while (itemDoc.GetGroup(out GroupingDoc costingGroupDoc) && costingGroupDoc.Items.GetNext(ref itemDoc))
                        {
                            // Each GetNext by ref moves itemDoc forward within its group. The walk
                            // stops at the first item that is not Attached or is not RefCosting1,
                            // 2 or 3, so only an unbroken run of costing items directly after the
                            // item is copied.
                            if (!itemDoc.Attached)
                                break;

                            if (itemDoc.Type != Ixrerio.Data.ProjDoc.ItemType.RefCosting1
                                && itemDoc.Type != Ixrerio.Data.ProjDoc.ItemType.RefCosting2
                                && itemDoc.Type != Ixrerio.Data.ProjDoc.ItemType.RefCosting3)
                                break;

                            TransferItemDoc trCostingItemDoc = TransferItemDoc.Create();
                            // A costing item that fails to load is left out, but the walk goes on
                            // to the next one.
                            if (trCostingItemDoc.GetFromLinObj(origEstData, itemDoc.ID) == ErrorStatus.Success)
                                LIN_AppendItem(itemDoc.GrpID, itemDoc.ID, trCostingItemDoc, 0, LinInsertSource.Copy, true);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Runs on the original estimate. Every task item found here is given task.TaskGuid and
        /// task.User through LIN_ModifyItemNoPLCheck, then one audit entry is written and Changed
        /// is set.
        /// </summary>
        public void MarkItemsAsDistributed(PricingTask task)
        {
            foreach (var itemId in task.ItemIds)
            {
                ItemDoc item;
                if (Get(itemId, out item))
                {
                    // An item already tied to a task GUID and owned by someone other than the
                    // current user is recorded for reassignment from that earlier task before it
                    // is overwritten below.
                    if (item.Owner != Info.User && !string.IsNullOrEmpty(item.TaskProjectGUID))
                    {
                        // This can happen if another user loaded this group and added those items.
                        task.AddItemToReassign(item.TaskProjectGUID, item.ID);
                    }

                    var trItemDoc = TransferItemDoc.Create();
                    if (trItemDoc.GetFromLinObj(this, itemId) == ErrorStatus.Success)
                    {
                        trItemDoc.RecievedStamp = new XWDateTime(true);
                        trItemDoc.TaskProjectGUID = task.TaskGuid;
                        trItemDoc.Owner = task.User;
                        LIN_ModifyItemNoPLCheck(itemId, trItemDoc, false, false);
                    }
                }
            }

            // The count is task.ItemIds.Length, so ids that were not found are counted as well.
            ProjectAuditTrail(AuditType.PricingTaskItemsAssignedTo, RS.AUDIT_PRICING_TASK_ITEMS_ASSIGNED_TO(task.ItemIds.Length.ToString(), task.User));
            Changed = true;
        }

        /// <summary>
        /// Builds a reclaim request for every item that has a task GUID in the marked groups and in
        /// all of their nested groupings. A null groupMarks gives an empty request with no audit
        /// entry. Changed is set only when at least one such item was found.
        /// </summary>
        public PricingTaskRequest RequestDistributedItemsInGroups([NotNull] GroupMarks groupMarks)
        {
            var task = PricingTaskRequest.CreateReclaimTask(Info.ProfileCode, Xm8State.CompanyType);
            var idsByUser = new Dictionary<string, List<int>>();
            if (groupMarks == null)
                return task;

            for (var i = 0; i < groupMarks.Count; i++)
            {
                GroupingDoc group;
                if (Get(groupMarks[i], out group))
                {
                    // Lists for an owner who appears in more than one marked group are joined
                    // under one key.
                    var nextItemsByUser = AddDistributedItemsInGrouping(group, task);
                    foreach (var user in nextItemsByUser.Keys)
                    {
                        if (!idsByUser.ContainsKey(user))
                        {
                            idsByUser.Add(user, nextItemsByUser[user]);
                        }
                        else
                        {
                            idsByUser[user].AddRange(nextItemsByUser[user]);
                        }
                    }
                }
            }

            if (idsByUser.Any())
            {
                // One RS phrase is written per owner, each followed by a space; for example owners
                // userA with two items and userB with one give two phrases.
                var message = idsByUser.Aggregate(string.Empty, (current, entry) =>
                    current + RS.AUDIT_PRICING_TASK_ITEMS_RECLAIMED_FROM(entry.Value, entry.Key) + " ");

                ProjectAuditTrail(AuditType.PricingTaskItemsReclaimed, message);

                Changed = true;
            }
 
            return task;
        }

        /// <summary>
        /// Recurses depth first. It adds this group's items that have a task GUID to the request
        /// and to per-owner id lists, then folds in the lists returned for each child grouping.
        /// </summary>
        private Dictionary<string, List<int>> AddDistributedItemsInGrouping(GroupingDoc group, PricingTaskRequest request)
        {
            var idsByUser = new Dictionary<string, List<int>>();

            // First get all the item ids
            var itemsDoc = group.Items;
            foreach (ItemDoc item in itemsDoc)
            {
                if (item != null && !string.IsNullOrEmpty(item.TaskProjectGUID))
                {
                    request.AddItemToReclaim(item.TaskProjectGUID, item.ID);
                    if (!idsByUser.ContainsKey(item.Owner))
                    {
                        idsByUser.Add(item.Owner, new List<int>());
                    }
                    idsByUser[item.Owner].Add(item.ID);
                }
            }

            // Now Get all the grouping items
            GroupingDoc groupingDoc;
            // GetFirst and GetNext step through the direct child groupings only; the recursive
            // call handles deeper levels.
            if (@group.GetFirst(out groupingDoc))
            {
                do
                {
                    if (groupingDoc != null)
                    {
                        var subIdsByUser = AddDistributedItemsInGrouping(groupingDoc, request);
                        foreach (var user in subIdsByUser.Keys)
                        {
                            if (!idsByUser.ContainsKey(user))
                            {
                                idsByUser.Add(user, subIdsByUser[user]);
                            }
                            else
                            {
                                idsByUser[user].AddRange(subIdsByUser[user]);
                            }
                        }
                    }
                } while (group.GetNext(ref groupingDoc));
            }

            return idsByUser;
        }

        /// <summary>
        /// Depth first search that stops at the first item with a non-empty TaskProjectGUID, in
        /// this group or in any nested grouping.
        /// </summary>
        public bool HasDistributedItems([NotNull] GroupingDoc group)
        {
            var hasDistributedItems = false;

            // First get all the item ids
            var itemsDoc = group.Items;
            foreach (ItemDoc item in itemsDoc)
            {
                if (item != null && !string.IsNullOrEmpty(item.TaskProjectGUID))
                {
                    hasDistributedItems = true;
                    break;
                }
            }

            // Now check all the grouping items
            if (!hasDistributedItems && @group.GetFirst(out GroupingDoc groupingDoc))
            {
                do
                {
                    if (groupingDoc != null)
                    {
                        hasDistributedItems = HasDistributedItems(groupingDoc);
                        if (hasDistributedItems)
                        {
                            break;
                        }
                    }
                } while (group.GetNext(ref groupingDoc));
            }

            return hasDistributedItems;
        }

        /// <summary>
        /// Reclaims each listed item that has a task GUID or whose owner differs from the current
        /// user, ignoring case. Only items with a GUID go into the request and into the per-owner
        /// counts. The audit entry and Changed happen only when something was reclaimed, and the
        /// return value says whether that was so.
        /// </summary>
        public bool ReclaimItems([NotNull] List<int> itemsToReclaim, out PricingTaskRequest request)
        {
            request = PricingTaskRequest.CreateReclaimTask(Info.ProfileCode, Xm8State.CompanyType);
            var attached = false;
            var loweredUser = Info.User.ToLower();
            var ownerSummary = new Dictionary<string, int>();
            foreach (var itemId in itemsToReclaim)
            {
                var itemDoc = TransferItemDoc.Create();
                if (itemDoc.GetFromLinObj(this, itemId) == ErrorStatus.Success)
                {
                    // Example: with current user "usera", an item owned by "UserA" with no GUID is
                    // skipped, while one owned by "userB" with no GUID is reclaimed but left out
                    // of the request and the summary.
                    if (itemDoc.TaskProjectGUID.Length > 0 || itemDoc.Owner.ToLower() != loweredUser)
                    {
                        if (!string.IsNullOrEmpty(itemDoc.TaskProjectGUID))
                        {
                            int count;
                            // TryGetValue only tests whether the owner is present; count itself is
                            // not read.
                            if (ownerSummary.TryGetValue(itemDoc.Owner, out count))
                            {
                                ownerSummary[itemDoc.Owner]++;
                            }
                            else
                            {
                                ownerSummary[itemDoc.Owner] = 1;
                            }

                            request.AddItemToReclaim(itemDoc.TaskProjectGUID, itemId);
                        }
                        ReclaimItem(itemId, itemDoc);
                        attached = true;
                    }
                }
            }

            if (attached)
            {
                var message = ownerSummary.Aggregate(string.Empty, (current, entry) =>
                    current + RS.AUDIT_PRICING_TASK_ITEMS_RECLAIMED_FROM(entry.Value, entry.Key) + " ");
                ProjectAuditTrail(AuditType.PricingTaskItemsReclaimed, message);
                Changed = true;
            }
            return attached;
        }

        /// <summary>
        /// Merges a finished pricing task estimate back into this original and always returns true.
        /// Priced items whose task GUID still matches replace their originals in the same place
        /// with the same line number. Items with no GUID are appended as new items. Items with the
        /// Attached flag are saved against the last merged item and added at the end.
        /// </summary>
        public bool UpdatePricingTaskItems([NotNull] EstData pricingTask)
        {
            // Remove unused coverages and groups from transferred in estimate to minimize naming conflicts
            pricingTask.RemoveUnusedCoverages();
            pricingTask.RemoveUnusedSubLimits();
            // coveragesToSub maps the task's "coverage|sub" id strings to the matching strings in
            // this estimate.
            var coveragesToSub = MergeCoverages(this, pricingTask);

            // Get items
            var itemsToMerge = new Dictionary<int, TransferItemDoc>();
            pricingTask.GetAllItems(pricingTask.RootGroup, ref itemsToMerge);

            var mergeBack = true;
            var mergedBackItems = 0;
            var addedItems = 0;
            var lastItemId = 0;
            var mergedBackItemAttachments = new List<ItemAttachments>();

            // -1 means not yet computed; the value is fetched once, when the first new item is
            // met.
            var highestLineNum = -1;

            UseTrItemLineNumber = true;

            // lastItemId and mergeBack carry over from one entry to the next, so an attached entry
            // depends on the item visited just before it.
            foreach (var i in itemsToMerge.Keys)
            {
                var trDoc = itemsToMerge[i];
                if (!trDoc.Attached)
                {
                    mergeBack = true;
                    var itemDoc = TransferItemDoc.Create();

                    if (!string.IsNullOrEmpty(trDoc.TaskProjectGUID)) // This is an item that has been priced
                    {
                        ItemDoc idoc;
                        // Get the original item so we can delete and re-arrange
                        if (Get(i, out idoc) && itemDoc.GetFromLinObj(this, i) == ErrorStatus.Success && trDoc.TaskProjectGUID == itemDoc.TaskProjectGUID)
                        {
                            // Merging happens only when the original still exists here and has the
                            // same task GUID; otherwise mergeBack turns false and the attached
                            // entries that follow are skipped.
                            trDoc.RecievedStamp = new XWDateTime(true);
                            trDoc.TaskProjectGUID = "";
                            trDoc.Owner = Info.User;
                            // Clearing the GUID and resetting the owner marks the item as no
                            // longer distributed, and it keeps its original line number.
                            trDoc.LineNumber = itemDoc.LineNumber;

                            int covId; int subCovId;
                            pricingTask.ResolveCoverageIDs(trDoc, false, out covId, out subCovId);
                            // Example: an item resolved to coverage 2, sub 0, with the map holding
                            // "2|0" to "5|0", gets KnownCoverageID 5 and KnownSubLimitCoverageID
                            // 0.
                            var resolvedCoverages = coveragesToSub[string.Format("{0}|{1}", covId, subCovId)].Split('|');
                            trDoc.KnownCoverageID = int.Parse(resolvedCoverages[0]);
                            trDoc.KnownSubLimitCoverageID = int.Parse(resolvedCoverages[1]);

                            // The previous sibling's id is the anchor for putting the item back;
                            // it stays 0 when there is no previous sibling.
                            lastItemId = 0;
                            ItemDoc prev;
                            if (idoc.GetPrevSibling(out prev))
                            {
                                lastItemId = prev.ID;
                            }

                            var groupID = idoc.GrpID;
                            // The original is deleted, then the task version is inserted under the
                            // same id i in its old group after the anchor.
                            LIN_ObjectDel(i, false, true, false);
                            if (LIN_InsertItemNoSplit(groupID, lastItemId, i, trDoc, 0, LinInsertSource.Copy, true, false, false))
                            {
                                // After a successful insert, the attached entries that follow are
                                // saved against id i; mergedBackItems is counted even when the
                                // insert fails.
                                lastItemId = i;
                            }
                            mergedBackItems++;

                        }
                        else
                        {
                            mergeBack = false;
                        }
                    }
                    else // this is an item that they added
                    {
                        // UseTrItemLineNumber is off for this append only and is turned back on
                        // after it.
                        UseTrItemLineNumber = false;

                        // Get the highest line number.
                        if (highestLineNum == -1)
                        {
                            GetHighestLineNumber(RootGroup, ref highestLineNum);
                        }

                        ItemDoc idoc;
                        if (pricingTask.Get(i, out idoc))
                        {
                            // LastLineNumber is seeded with the current highest value before the
                            // append and read back after it, so the next new item continues from
                            // where this one ended.
                            Info.LastLineNumber = highestLineNum;
                            var newItemId = NextAvailLinID;
                            var groupID = idoc.GrpID;
                            trDoc.Owner = Info.User;
                            // Automatic notes are off only for this append.
                            _automaticallyAddNotes = false;
                            if (LIN_AppendItem(groupID, newItemId, trDoc, 0))
                            {
                                lastItemId = newItemId;
                                highestLineNum = Info.LastLineNumber;
                                addedItems++;
                            }
                            _automaticallyAddNotes = true;
                        }
                        UseTrItemLineNumber = true;
                    }
                }
                else
                {
                    // Save off all attachments as we merge back in.  We need to do this after
                    // the item gets into the original estimate in case they are being pasted over
                    // an existing item
                    if (mergeBack)
                    {
                        // mergeBack is false after an original failed to match, so that item's
                        // attachments are dropped.
                        SaveAttachment(trDoc, lastItemId, mergedBackItemAttachments);
                    }
                }
            }

            // All saved attachments are applied in one pass, after every item is already in this
            // estimate.
            AddPricingTaskAttachments(mergedBackItemAttachments);

            // The message can hold the priced part, the added part or both; with only added items
            // it starts with a space. The same text is written to the audit trail of both
            // estimates.
            var message = "";
            if (mergedBackItems > 0)
            {
                message = RS.AUDIT_PRICING_TASK_ITEMS_PRICED_BY(mergedBackItems.ToString(), pricingTask.Info.LastModifiedUser);
            }
            if (addedItems > 0)
            {
                message += " " + RS.AUDIT_PRICING_TASK_ITEMS_ADDED_BY(addedItems.ToString(), pricingTask.Info.LastModifiedUser);
            }
            pricingTask.ProjectAuditTrail(AuditType.PricingTaskComplete, message);
            ProjectAuditTrail(AuditType.PricingTaskComplete, message);

            return true;
        }

        /// <summary>
        /// Raises highest to the largest summary LineNumber found in the group and all its
        /// subgroups; items without a summary ref are ignored, and highest stays unchanged when
        /// none has a larger value.
        /// </summary>
        private static void GetHighestLineNumber(GroupingDoc groupDoc, ref int highest)
        {
            // Iterate over items
            ItemDoc item;
            if (groupDoc.Items.GetFirst(out item))
            {
                do
                {
                    ItemSummaryRefDoc summariesRef;
                    if (item.GetSummaryRef(out summariesRef))
                    {
                        if (summariesRef.LineNumber > highest)
                        {
                            highest = summariesRef.LineNumber;
                        }
                    }
                } while (groupDoc.Items.GetNext(ref item));
            }

            // Iterate over sub groups
            GroupingDoc subGroup;
            if (groupDoc.GetFirst(out subGroup))
            {
                do
                {
                    GetHighestLineNumber(subGroup, ref highest);
                } while (groupDoc.GetNext(ref subGroup));
            }
        }

        /// <summary>
        /// Returns a map from source "coverage|sub" strings to destination ones. A source entry
        /// matches when name, coverage id and sub id are all equal. An unmatched coverage is copied
        /// under a unique name. An unmatched sub-limit is added to its mapped destination coverage,
        /// unless that coverage was created in this call, in which case the source sub id is kept.
        /// </summary>
        private static Dictionary<string, string> MergeCoverages(EstData destination, EstData source)
        {
            var destCoverages = destination.GetCoveragesUsedInEstimate(true, true, false);
            var sourceCoverages = source.GetCoveragesUsedInEstimate(true, true, false);

            var addedNewCoverages = new List<int>();
            var mappedCoverages = new Dictionary<string, string>();

            foreach (var sourceCov in sourceCoverages)
            {
                var coverageExists = false;

                // Sub id 0 means a top-level coverage; the sub-limit branch looks up the parent's
                // "coverage|0" entry, so a parent must come before its sub-limits in
                // sourceCoverages.
                var isCoverage = sourceCov.SubCoverageID == 0;
   
                var destCovStringMatch = "";

                foreach (var destCov in destCoverages)
                {
                    if (destCov.Name == sourceCov.Name && destCov.CoverageID == sourceCov.CoverageID && destCov.SubCoverageID == sourceCov.SubCoverageID)
                    {
                        coverageExists = true;
                        destCovStringMatch = string.Format("{0}|{1}", destCov.CoverageID, destCov.SubCoverageID);
                        break;
                    }
                }
                if (coverageExists)
                {
                    mappedCoverages.Add(string.Format("{0}|{1}", sourceCov.CoverageID, sourceCov.SubCoverageID), destCovStringMatch);
                }
                else if (isCoverage) // New
                {
                    // Check if the coverage name is unique
                    var newCovName = sourceCov.Name;
                    var i = 1;
                    // The suffix is always added to the source name: if "Cov" and "Cov1" are
                    // taken, the result is "Cov2".
                    while (destination.GetCoverageID(newCovName) != 0)
                    {
                        newCovName = sourceCov.Name + i;
                        i++;
                    }

                    // Create new and append
                    var newCov = new CoverageDoc();
                    CoverageDoc estCov;
                    source.Adm.CoverageLossInfo.Coverages.GetByID(sourceCov.CoverageID, out estCov);
                    newCov.Assign(estCov);
                    newCov.Name = newCovName;

                    // A newly added coverage is mapped as "newId|0" and remembered, so that its
                    // sub-limits keep their source sub ids.
                    var newCoverageId = destination.Adm.CoverageLossInfo.Coverages.AddCoverage(null, newCov);
                    addedNewCoverages.Add(newCoverageId);
                    mappedCoverages.Add(string.Format("{0}|{1}", sourceCov.CoverageID, sourceCov.SubCoverageID), string.Format("{0}|{1}", newCoverageId, 0));
                }
                else // new sub group - Get new cov ID signature, create a new sub and appened, set derivative signature info.
                {
                   // Get the appended or matched destination coverage
                    var destCoverageId = int.Parse(mappedCoverages[string.Format("{0}|{1}", sourceCov.CoverageID, 0)].Split('|')[0]);

                    int newSubCovId;
                    // If this destination cov is not a new one, then we need to merge the subgroup
                    if (!addedNewCoverages.Contains(destCoverageId))
                    {
                        CoverageDoc destCovDoc;
                        destination.Adm.CoverageLossInfo.Coverages.GetByID(destCoverageId, out destCovDoc);

                        // The sub-limit name is made unique only within its destination coverage,
                        // using the same numbering, and is stored as Feature.
                        var newSubLimName = sourceCov.NameTrimmed;
                        var i = 1;

                        while (destination.GetSubCovID(destCoverageId, newSubLimName) != 0)
                        {
                            newSubLimName = sourceCov.NameTrimmed + i;
                            i++;
                        }

                        CoverageDoc sourceCovDoc;
                        source.Adm.CoverageLossInfo.Coverages.GetByID(sourceCov.CoverageID, out sourceCovDoc);
                        SubLimitDoc estSubDoc;
                        sourceCovDoc.SubLimits.GetByID(sourceCov.SubCoverageID, out estSubDoc);

                        var newSubLimDoc = new SubLimitDoc();
                        newSubLimDoc.Assign(estSubDoc);
                        newSubLimDoc.Feature = newSubLimName;

                        newSubCovId = destCovDoc.SubLimits.Add(newSubLimDoc);
                    }
                    else
                    {
                        newSubCovId = sourceCov.SubCoverageID;
                    }

                    // Add to mapped coverages
                    mappedCoverages.Add(string.Format("{0}|{1}", sourceCov.CoverageID, sourceCov.SubCoverageID), string.Format("{0}|{1}", destCoverageId, newSubCovId));
                }
            }

            return mappedCoverages;
        }
    }
}
