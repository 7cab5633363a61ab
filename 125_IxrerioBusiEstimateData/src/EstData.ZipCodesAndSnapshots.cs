namespace Ixrerio.Busi.EstimateData
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Core.Data;
    using Core.Data.Estimation;
    using Core.Interface.ITables;
    using Core.Sys;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Busi.XssCache;
    using Ixrerio.Data.Contact;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;

    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        #region Properties

        // Get the access cache for this project.  This would be null if we haven't initialized the access cache yet. If
        // the cache has been absent from the project (or is an older version),
        // InitXSSCache must be called.
        public IXssCache AttachmentCache => _xssAccessCache;

        #endregion

        #region Methods

        public static void MergePricingTasks(EstData firstTask, EstData secondTask)
        {
            // Coverage IDs can be out-of-sync with existing coverages. If that's the case, make sure we use a coverage ID
            // that exists in the first task.
            Dictionary<string, string> coversIDMap = MergeCoverages(firstTask, secondTask);
            // The walk goes through groups depth-first, and attachments rely on coming after their
            // owning item in this order. Keys are item IDs, so an item that appears twice is
            // stored only once.
            var secondTaskItems = new Dictionary<int, TransferItemDoc>();
            secondTask.GetAllItems(secondTask.RootGroup, ref secondTaskItems);

            int attachedToID = 0;
            bool firstItem = true;
            var storedAttachments = new List<ItemAttachments>();
            // First add all non-attachment items
            foreach (int id in secondTaskItems.Keys)
            {
                TransferItemDoc trItem = secondTaskItems[id];
                ItemDoc itemDoc;
                if (secondTask.Get(id, out itemDoc) &&
                    trItem.Type != Jalterel.Core.Project.TransferItemType.Attachment &&
                    trItem.Type != Jalterel.Core.Project.TransferItemType.ExtAttachment &&
                    trItem.Type != Jalterel.Core.Project.TransferItemType.ExtAttachmentInfo)
                {
                    // Get the ID of the last item
                    if (firstItem)
                    {
                        // The first item is placed after the last item of its group in the first
                        // task. When that group has no last item, 0 is passed as the item to
                        // insert after.
                        if (!firstTask.GetLastItemInGrp(itemDoc.GrpID, out attachedToID))
                        {
                            attachedToID = 0;
                        }

                        firstItem = false;
                    }
                    else
                    {
                        // Later items follow their previous sibling. When there is none, the
                        // insert falls back to 0.
                        attachedToID = 0;

                        ItemDoc prevItem;
                        if (itemDoc.GetPrevSibling(out prevItem))
                        {
                            attachedToID = prevItem.ID;
                        }
                    }

                    // Items that still carry a task project GUID keep their own ID. All other
                    // items take the next free ID in the first task, so the IDs of untouched items
                    // cannot collide.
                    int newID = !string.IsNullOrEmpty(trItem.TaskProjectGUID) ? itemDoc.ID : firstTask.NextAvailLinID;

                    // Get the linked coverage id and sub-limit coverage id from the trItem.
                    int coverageID;
                    int subLimitCoverageID;
                    secondTask.ResolveCoverageIDs(trItem, false, out coverageID, out subLimitCoverageID);

                    // Get the new coverage IDs
                    string[] newCoverageIDs = coversIDMap[$"{coverageID}|{subLimitCoverageID}"].Split('|');
                    trItem.KnownCoverageID = int.Parse(newCoverageIDs[0]);
                    trItem.KnownSubLimitCoverageID = int.Parse(newCoverageIDs[1]);

                    // Add the new item. 
                    firstTask.LIN_InsertItemIgnoreSplit(itemDoc.GrpID, attachedToID, newID, trItem, 0, LinInsertSource.Copy, false);

                    // An attachment that comes next in the loop hangs on the item just inserted,
                    // using the ID it has in the first task.
                    attachedToID = newID;
                }
                else if (trItem.Attached)
                {
                    // Attachments are held back until every plain item is in place. Inserting them
                    // now would shift the sibling order that the placement of later items depends
                    // on.
                    SaveAttachment(trItem, attachedToID, storedAttachments);
                }
            }

            // This must run after the loop, once every item an attachment points to exists in the
            // first task.
            firstTask.AddPricingTaskAttachments(storedAttachments);
        }

        private static void SaveAttachment(TransferItemDoc attachment, int attachedToID, List<ItemAttachments> storedAttachments)
        {
            // Get the attached item for attaching the last attachment. Create a stored attachment for the new item if
            // we need to
            ItemAttachments attachments = null;
            if (storedAttachments.Count > 0)
            {
                attachments = storedAttachments[storedAttachments.Count - 1];
            }

            // A new bucket starts whenever the owner changes. Attachments for the same owner that
            // arrive out of sequence land in separate buckets, and each bucket is inserted on its
            // own.
            if (attachments == null || attachments.ItemAttachedToID != attachedToID)
            {
                attachments = new ItemAttachments(attachedToID);
                storedAttachments.Add(attachments);
            }

            // Add the attachment
            attachments.AttachedItems.Push(attachment);
        }

        private void AddPricingTaskAttachments(List<ItemAttachments> attachments)
        {
            foreach (ItemAttachments attachment in attachments)
            {
                ItemDoc itemDoc;
                // A bucket whose owner ID does not resolve is skipped, along with all of its
                // attachments. This includes the 0 owner.
                if (Get(attachment.ItemAttachedToID, out itemDoc))
                {
                    while (attachment.AttachedItems.Count > 0)
                    {
                        int newID = NextAvailLinID;
                        LIN_InsertItemNoSplit(itemDoc.GrpID, attachment.ItemAttachedToID, newID, attachment.AttachedItems.Pop(), 0, LinInsertSource.Copy, true, false, false);
                    }
                }
            }
        }

        public bool RemovePricingTaskItems(int[] itemsToRemove, out bool allItemsRemoved)
        {
            allItemsRemoved = false;
            // A closed project is left untouched but still reports success, with allItemsRemoved
            // set to false.
            if (Info.Status == ProjectStatus.Closed)
            {
                return true;
            }

            foreach (int itemID in itemsToRemove)
            {
                LIN_ObjectDel(itemID, false, true, false);
            }

            // Every group is walked regardless of task GUID. Only a project left with no items at
            // all counts as fully removed.
            allItemsRemoved = !HasAnyItems(RootGroup);
            return true;
        }

        public bool ResetPricingTaskItemsOwner(ItemsDoc items)
        {
            ItemDoc itemDoc;
            if (items.GetFirst(out itemDoc))
            {
                do
                {
                    if (itemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.Estimate)
                    {
                        // Reset the task owner
                        TransferItemDoc trItemDoc = TransferItemDoc.Create();
                        // Only estimate items whose stored task GUID matches the transfer copy are
                        // reclaimed. Items that fail to load are skipped.
                        if (trItemDoc.GetFromLinObj(this, itemDoc.ID) == ErrorStatus.Success &&
                            itemDoc.TaskProjectGUID == trItemDoc.TaskProjectGUID)
                        {
                            ReclaimItem(itemDoc.ID, trItemDoc);
                        }
                    }
                }
                while (items.GetNext(ref itemDoc));
            }

            return true;
        }

        private void ReclaimItem(int id, TransferItemDoc trItemDoc)
        {
            // Reset the PP info and make sure the project user is the item owner
            trItemDoc.TaskProjectGUID = "";
            trItemDoc.Owner = Info.User;

            // Update
            LIN_ModifyItemNoPLCheck(id, trItemDoc, false, false);
        }

        public bool HasAnyItemsNotReturned(GroupingDoc grpDoc)
        {
            return HasAnyItems(grpDoc, true);
        }

        private static bool HasAnyItems(GroupingDoc grpDoc, bool checkTaskGUID)
        {
            if (grpDoc.Items.Count > 0)
            {
                // Anything in the items collection counts as an item. Groups removed will be tracked by their child
                // items when they are placed in the grouping array of the pp estimate file (if not pricing task, there
                // are no groups)
                if (checkTaskGUID)
                {
                    ItemDoc itemDoc;
                    if (grpDoc.Items.GetFirst(out itemDoc))
                    {
                        do
                        {
                            if (itemDoc.TaskProjectGUID.Length > 0)
                            {
                                return true;
                            }
                        }
                        while (grpDoc.Items.GetNext(ref itemDoc));
                    }
                }
                else
                {
                    return true;
                }
            }

            // Child groups are searched recursively, and the search stops at the first hit. An
            // empty tree returns false.
            GroupingDoc childGrpDoc;
            if (grpDoc.GetFirst(out childGrpDoc))
            {
                do
                {
                    if (HasAnyItems(childGrpDoc, checkTaskGUID))
                    {
                        return true;
                    }
                }
                while (grpDoc.GetNext(ref childGrpDoc));
            }

            return false;
        }

        public static bool HasAnyItems(GroupingDoc grpDoc)
        {
            return HasAnyItems(grpDoc, false);
        }

        public bool HasAnyItems()
        {
            return HasAnyItems(RootGroup);
        }

        public void GetAllItems(GroupingDoc grpDoc, ref Dictionary<int, TransferItemDoc> items)
        {
            // Add the grouping's items
            ItemDoc itemDoc;
            if (grpDoc.Items.GetFirst(out itemDoc))
            {
                do
                {
                    TransferItemDoc trItemDoc = TransferItemDoc.Create();
                    if (trItemDoc.GetFromLinObj(this, itemDoc.ID) == ErrorStatus.Success)
                    {
                        // Assigning by index rather than with Add lets an ID seen again overwrite
                        // the earlier entry instead of throwing.
                        items[itemDoc.ID] = trItemDoc;
                    }
                }
                while (grpDoc.Items.GetNext(ref itemDoc));
            }

            // Add the grouping's children's items
            GroupingDoc childGrpDoc;
            if (grpDoc.GetFirst(out childGrpDoc))
            {
                do
                {
                    GetAllItems(childGrpDoc, ref items);
                }
                while (grpDoc.GetNext(ref childGrpDoc));
            }
        }

        /// <summary>
        /// Only the items directly in each given group are collected. Child groups are not
        /// descended, and items that fail to load are dropped.
        /// </summary>
        public List<TransferItemDoc> GetAllItems(GroupingDoc[] grpDocs)
        {
            var allItems = new List<TransferItemDoc>();
            foreach (GroupingDoc grpDoc in grpDocs)
            {
                ItemDoc itemDoc;
                if (grpDoc.Items.GetFirst(out itemDoc))
                {
                    do
                    {
                        TransferItemDoc trItemDoc = TransferItemDoc.Create();
                        if (trItemDoc.GetFromLinObj(this, itemDoc.ID) == ErrorStatus.Success)
                        {
                            allItems.Add(trItemDoc);
                        }
                    }
                    while (grpDoc.Items.GetNext(ref itemDoc));
                }
            }

            return allItems;
        }

        /// <summary>
        /// Looks up the address information based on the given zip code.
        /// </summary>
        /// <param name="country">The country type that is desired.</param>
        /// <param name="zipCode">The zip code to use to search the records.</param>
        /// <param name="zipCodeRec">The zip rec to store the found address information.</param>
        /// <returns>True when the record is found.</returns>
        public bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec)
        {
            bool result = false;
            XEZipCodeRecord zipCodeRecResult = null;

            // This relies on the async call invoking the callback before it returns. If it ran
            // later, the method would return false and a null record.
            this.GetZipCodeRecordAsync(
                country,
                zipCode,
                (asyncResult, asyncZipCodeRecResult) =>
                {
                    result = asyncResult;
                    zipCodeRecResult = asyncZipCodeRecResult;
                });

            zipCodeRec = zipCodeRecResult;
            return result;
        }

        /// <summary>
        /// Looks up the address information based on the given zip code.
        /// </summary>
        /// <param name="country">The country type that is desired.</param>
        /// <param name="zipCode">The zip code to use to search the records.</param>
        /// <param name="onComplete">The action to run at the end of the method.</param>
        public void GetZipCodeRecordAsync(CountryType country, string zipCode, Action<bool, XEZipCodeRecord> onComplete)
        {
            this.Xm8State.GetZipCodeRecordAsync(
                country,
                zipCode,
                onComplete);
        }

        /// <summary>
        /// Fetches the most recently modified PL whose name contains the first four characters of the given name.
        /// </summary>
        /// <param name="matchPL">The string to match.</param>
        /// <returns>PL name if found; otherwise, empty string.</returns>
        public string GetZipCodeMatchedPL(string matchPL)
        {
            string result = null;

            // Same synchronous-callback assumption as above. If the callback is deferred, null is
            // returned rather than the empty string.
            GetZipCodeMatchedPLAsync(matchPL, pAsycResult => 
            {
                result = pAsycResult;
            });

            return result;
        }

        /// <summary>
        /// Fetches the most recently modified PL whose name contains the first four characters of the given name.
        /// </summary>
        /// <param name="matchPL">match PL name</param>
        /// <param name="onComplete">on complete call back.</param>
        public void GetZipCodeMatchedPLAsync(string matchPL, Action<string> onComplete)
        {
            var matchedPLName = string.Empty;

            // Make sure that we have all the price lists loaded.
            IPriceList plTable = this.Xm8State.Xm8Tables.PriceList;
            if (plTable != null)
            {
                this.Xm8State.GetPriceListProfilesAsync(
                    true,
                    priceListProfiles =>
                        {
                            plTable.GetSelectionItemsAsync(
                                priceListProfiles.ToList(),
                                null,
                                PLSelectionRestriction.None,
                                items =>
                                    {
                                        // A null result still completes the call, with an empty
                                        // name.
                                        if (items == null)
                                        {
                                            OnGetZipCodeMatchedPLAsyncComplete(onComplete, matchedPLName);
                                            return;
                                        }

                                        var lastestTime = new XWDateTime();
                                        // Only the first four characters of matchPL are matched,
                                        // and a name shorter than four never matches. Of all
                                        // matches, the most recently modified one wins. For
                                        // example, "ABCD123" matches any list whose name contains
                                        // "ABCD".
                                        foreach (PriceListSelectionItem i in items.Where(i => matchPL.Length >= 4 && i.Name.Contains(matchPL.Substring(0, 4)) && i.Modified > lastestTime))
                                        {
                                            lastestTime = i.Modified;
                                            matchedPLName = i.Name;
                                        }

                                        OnGetZipCodeMatchedPLAsyncComplete(onComplete, matchedPLName);
                                    });
                        });
            }
            else
            {
                // With no price list table, the callback still fires, with an empty name.
                OnGetZipCodeMatchedPLAsyncComplete(onComplete, matchedPLName);
            }
        }

        /// <summary>
        /// Complete the async callback.
        /// </summary>
        /// <param name="onComplete">The call back action.</param>
        /// <param name="matchedPLName">The matched PL.</param>
        private static void OnGetZipCodeMatchedPLAsyncComplete([CanBeNull] Action<string> onComplete, string matchedPLName)
        {
            if (onComplete != null)
            {
                onComplete(matchedPLName);
            }
        }

        /// <summary>
        /// Builds the QR data, based on the QR Rules doc given, if this is a QR assignment.
        /// </summary>
        /// <param name="qrRulesDoc">The QRRulesDoc to use to create the QR data</param>
        public void BuildQRData(QrRulesDoc qrRulesDoc)
        {
            if (!Info.IsQRAsgn || qrRulesDoc == null)
            {
                return;
            }

            XNetInfoDoc compInfoDoc = this.XNetInfo;
            string carrierID = compInfoDoc.ProfileCompanyCode;
            const string senderID = "0";

            BuildQRQuestions(qrRulesDoc, carrierID, senderID);
        }

        /// <summary>
        /// Strictly builds the QR questions, based on the carrier and sender IDs given
        /// </summary>
        private void BuildQRQuestions(QrRulesDoc qrRulesDoc, string carrierID, string senderID)
        {
            // Questions are built only once. When any already exist, the rules doc is ignored.
            if (QrData.Questions.Count != 0)
            {
                return;
            }

            List<object[]> objQuestions = qrRulesDoc.QrQuestions(carrierID, senderID);
            foreach (object[] obj in objQuestions)
            {
                BuildOneQRQuestion(obj);
            }
        }

        /// <summary>
        /// Builds a single QR question, adding it to the list of questions, and adds its group if that doesn't exist yet
        /// </summary>
        private void BuildOneQRQuestion(object[] obj)
        {
            // The object array must hold at least 12 entries in this exact slot order and with
            // these types, or the casts throw. Slot 11 is the group order and is read only when a
            // new group is created.
            var q = new QrDataQuestionDoc
                {
                    ID = (int)obj[0],
                    Group = (int)obj[1],
                    Order = (int)obj[2],
                    Opt1 = (string)obj[3],
                    Opt2 = (string)obj[4],
                    Opt3 = (string)obj[5],
                    Opt4 = (string)obj[6],
                    Opt5 = (string)obj[7],
                    Answer = (QRQuestionSelection)obj[8],
                    Description = (string)obj[9],
                    CommentsRequired = (string)obj[10]
                };

            QrData.Questions.Add(q);

            // Group 0 means the question has no group. A group already present is not added a
            // second time.
            if (q.Group == 0 || QrData.QuestionGroups.IDExists(q.Group))
            {
                return;
            }

            var qg = new QrDataQuestionGroupDoc
                {
                    ID = q.Group,
                    Order = (int)obj[11]
                };

            QrData.QuestionGroups.Add(qg);
        }

        /// <summary>
        /// Sends the jewelry quote log information once the network address is known.
        /// </summary>
        /// <param name="jrq">The jewelry quote doc.</param>
        /// <param name="sendAction">The action that sends the log information.</param>
        public void SendJewelryLogInfo(JewelryQuoteDoc jrq, Action<string, string, string, string, string, string, string, string> sendAction)
        {
            if (sendAction == null)
            {
                return;
            }

            // The claim number and profile are captured now. The remaining values are read when
            // the address callback runs.
            string claimNumber = Adm.CoverageLossInfo.Claim;
            string carrierProfile = $"{Info.ProfileCode}-{Xm8State.Xm8Tables.ProfileName}";

            IniFileRecord.GetXactNetAddressAsync(
                Xm8State.CoreTables,
                (xnAddress, isTemporary) =>
                {
                    string itemCount = jrq.Items.Count.ToString();
                    string companyName = jrq.AdminInfo.CompanyName;
                    string transactionID = XNetInfo.TransactionID;
                    // This cast throws if the claim rep is not a ContactBaseDoc.
                    string claimRepName = ((ContactBaseDoc)Contacts.ClaimRep).Name;
                    string carrierID = XNetInfo.ProfileCompanyCode;

                    sendAction(claimNumber, carrierProfile, xnAddress, itemCount, companyName, transactionID, claimRepName, carrierID);
                });
        }

        /// <summary>
        /// Fills the jewelry quote admin info, looking up the network address asynchronously.
        /// </summary>
        /// <param name="jrqDoc">The jewelry quote doc.</param>
        /// <param name="companyName">The company name.</param>
        /// <param name="onComplete">The callback when completes.</param>
        public void SaveJewelryAdminInfoAsync([NotNull] JewelryQuoteDoc jrqDoc, [CanBeNull] string companyName, [CanBeNull] Action onComplete)
        {
            // The fields are filled at once. The address arrives later, so the doc is incomplete
            // until onComplete runs.
            CommonSaveJewelryAdminInfo(jrqDoc, companyName);

            IniFileRecord.GetXactNetAddressAsync(
                Xm8State.CoreTables,
                (addr, isTemporary) =>
                {
                    jrqDoc.AdminInfo.XNAddress = addr;
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
        }

        /// <summary>
        /// Fills the jewelry quote admin info.
        /// </summary>
        /// <param name="jrqDoc">The jewelry quote doc.</param>
        /// <param name="companyName">The company name.</param>
        public void SaveJewelryAdminInfo([NotNull] JewelryQuoteDoc jrqDoc, [CanBeNull] string companyName)
        {
            CommonSaveJewelryAdminInfo(jrqDoc, companyName);

            bool isTemporary;
            jrqDoc.AdminInfo.XNAddress = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out isTemporary);
        }

        private void CommonSaveJewelryAdminInfo([NotNull] JewelryQuoteDoc jrqDoc, [CanBeNull] string companyName)
        {
            JewelryAdminInfoDoc adminInfo = jrqDoc.AdminInfo;
            adminInfo.InsuredName = ((ContactBaseDoc)Contacts.Client).Name;
            adminInfo.ClaimNumber = Adm.CoverageLossInfo.Claim;
            adminInfo.TypeOfLoss = Adm.CoverageLossInfo.TOLCode;
            adminInfo.ProfileName = $"{Info.ProfileCode}-{Xm8State.Xm8Tables.ProfileName}";
            adminInfo.CarrierID = XNetInfo.ProfileCompanyCode;
            adminInfo.TransactionID = XNetInfo.TransactionID;
            adminInfo.ClaimRepName = ((ContactBaseDoc)Contacts.ClaimRep).Name;
            adminInfo.CompanyName = companyName;
        }

        /// <summary>
        /// Fetches the jewelry data doc.
        /// </summary>
        /// <returns>The jewelry data doc.</returns>
        public JewelryDataDoc GetJewelryDataDoc()
        {
            var jewelryDataDoc = new JewelryDataDoc();

            XactDoc data;
            if (this.Xm8State.Xm8Tables.ProfileData.Get(
                ProfileDataTypes.JewelryReferral,
                out data))
            {
                // When the profile has no referral data, an empty doc is returned instead of null.
                jewelryDataDoc.Assign(data);
            }

            return jewelryDataDoc;
        }

        /// <summary>
        /// Fetches the jewelry data doc async.
        /// </summary>
        /// <param name="onComplete">The callback when completes.</param>
        public void GetJewelryDataDocAsync(Action<JewelryDataDoc> onComplete)
        {
            this.Xm8State.Xm8Tables.ProfileData.GetAsync(
                ProfileDataTypes.JewelryReferral,
                bytes =>
                {
                    var jewelryDataDoc = new JewelryDataDoc();
                    // Null bytes produce an empty doc. A load failure is not checked.
                    if(bytes != null)
                    {
                        jewelryDataDoc.Load(bytes, true);
                    }

                    SysAction.RunAction(
                        onComplete,
                        jewelryDataDoc);
                });
        }

        public void GetGroupingPaths(
            int id,
            ref List<JewelryReferralResultItemComboBoxData> list,
            ref GroupMarks groupMarks)
        {
            GetGroupingPaths(id, ref list, ref groupMarks, string.Empty);
        }

        private void GetGroupingPaths(
            int id,
            ref List<JewelryReferralResultItemComboBoxData> list,
            ref GroupMarks groupMarks,
            string prefix)
        {
            GroupingDoc grp;

            if (Get(id, out grp))
            {
                groupMarks.Mark(id);

                // The root shows the project code in place of its group description. Groups whose
                // text is empty are marked but not listed, and their children still are.
                string desc = id == RootGrpID ? Info.ProjCode : this.Translator.GrpDescToDisplay(grp.Desc);
                if (!string.IsNullOrEmpty(desc))
                {
                    list.Add(new JewelryReferralResultItemComboBoxData(grp.ID, (prefix + desc)));
                }

                GroupingDoc childGrp;
                if (grp.GetFirst(out childGrp))
                {
                    do
                    {
                        // Each nesting level prefixes two more spaces, so depth 2 shows "
                        // Name".
                        GetGroupingPaths(childGrp.ID, ref list, ref groupMarks, ("  " + prefix));
                    }
                    while (grp.GetNext(ref childGrp));
                }
            }
        }

        /// <summary>
        /// Gets the default underwriting checklist doc.
        /// </summary>
        /// <param name="uwChecklistDoc">The underwriting checklist doc.</param>
        /// <returns>Whether the data was retrived or not.</returns>
        public bool GetUnderwritingChecklistDoc(out UnderwritingChecklistDoc uwChecklistDoc)
        {
            XactDoc data;

            // Get the global data
            if (!Xm8Tables.ProfileData.Get(ProfileDataTypes.UnderwritingChecklist, out data) &&
                !Xm8State.CoreTables.GlobalData.Get(GlobalDataType.UnderwritingChecklistCustom, out data))
            {
                uwChecklistDoc = null;
                return false;
            }

            uwChecklistDoc = new UnderwritingChecklistDoc();
            // A reference clone is made from the source data, which is not deep copied.
            uwChecklistDoc.CloneReferenceFrom(data);

            return true;
        }

        /// <summary>
        /// Gets the default underwriting checklist doc.
        /// </summary>
        /// <param name="OnComplete">Whether the data was retrived or not and the checklist doc.</param>
        public void GetUnderwritingChecklistDocAsync([NotNull] Action<bool, UnderwritingChecklistDoc> OnComplete)
        {
            // Try the profile first
            Xm8Tables.ProfileData.GetAsync(
                ProfileDataTypes.UnderwritingChecklist,
                pBytes =>
                {
                    var uwChecklistDoc = new UnderwritingChecklistDoc();
                    // When the profile bytes are missing or fail to load, the same doc is reused
                    // for the global attempt.
                    if (pBytes != null && uwChecklistDoc.Load(pBytes, true))
                    {
                        OnComplete(true, uwChecklistDoc);
                        return;
                    }

                    // Try the global data second
                    Xm8State.CoreTables.GlobalData.GetAsync(
                        GlobalDataType.UnderwritingChecklistCustom,
                        iBytes =>
                        {
                            if (iBytes != null && uwChecklistDoc.Load(iBytes, true))
                            {
                                OnComplete(true, uwChecklistDoc);
                                return;
                            }
                    
                            OnComplete(false, null);
                        });
                });
        }

        public bool DoAnyUpgradeItemsExist()
        {
            return GetAllItems()
                .Any(item => ItemDoc.IsUpgradeItem(item.Availability));
        }

        public bool IsPWIVisible(TransferItemDoc trItem)
        {
            // When pawn-with-insured is unavailable, PWI is still shown for upgrade items. Credit
            // items never show it.
            if(!this.Xm8State.IsAvailable(AvailableEnum.PawnWithInsured) && !ItemDoc.IsUpgradeItem(trItem.Availability))
            {
                return false;
            }

            if (trItem.CreditItem)
            {
                return false;
            }

            return true;
        }

        public bool IsPWIEnabled(bool isSummary, SysSortedList<int, IDRefList> summaryReplacesIDs, IDRefList linReplacesIDs, TransferItemDoc trItem)
        {
            // Checks to see if this part of the button is disabled
            if (!IsPWIVisible(trItem))
            {
                return false;
            }

            // An empty selection disables PWI.
            if (trItem.Sel.Length == 0)
            {
                return false;
            }

            // An upgrade that replaces items with depreciation or PWI cannot take PWI itself.
            if (ItemDoc.IsUpgradeItem(trItem.Availability) && ContainsItemsWithDepreciationOrPWI(isSummary, summaryReplacesIDs, linReplacesIDs))
            {
                return false;
            }

            if (IsUpgradedFromNonPWIItem(isSummary, trItem))
            {
                return false;
            }

            // Any nonzero salvage amount disables PWI.
            if (!SysMath.IsZero(trItem.SalvageAmount))
            {
                return false;
            }

            return true;
        }

        private bool IsUpgradedFromNonPWIItem(bool isSummary, TransferItemDoc trItem)
        {
            return isSummary ? SUM_IsUpgradedItemContainsItemWithoutPWI(this.EstItemsGroupMarks, trItem.RefSumItemID) : LIN_IsUpgradedItemContainingItemWithoutPWI(trItem);
        }

        public bool ContainsItemsWithDepreciationOrPWI(bool isSummary, SysSortedList<int, IDRefList> summaryReplacesIDs, IDRefList linReplacesIDs)
        {
            return isSummary ? SUM_ContainsItemWithDepreciationOrPWI(summaryReplacesIDs) : LIN_ContainsItemWithDepreciationOrPWI(linReplacesIDs);
        }

        public bool IsCoverageComboEnabled(bool isReadOnly, bool isSummary, GroupMarks groupMarks, TransferItemDoc TransferItem, int coveragesCollectionCount, int replacesIdsCount)
        {
            if (!this.Xm8State.IsAvailable(AvailableEnum.AssignCoverages) || isReadOnly)
            {
                return false;
            }

            //can't set the coverages on projects with no items
            if (TransferItem.Sel.Length == 0)
            {
                return false;
            }

            // With fewer than two coverages there is nothing to choose from.
            if (coveragesCollectionCount < 2)
            {
                return false;
            }

            //Need to disable the coverage setting for A/B/C upgrade items that are receivers and for A/B/C original items
            bool isReceiverItem = replacesIdsCount > 0;

            // The && binds tighter than ||, so an ABC original item is always disabled, while an
            // ABC upgrade item is disabled only when it is a receiver.
            if (TransferItem.Availability == ItemAvailabilityType.UpgradeForABC && isReceiverItem || TransferItem.Availability == ItemAvailabilityType.OriginalItemForABC)
            {
                return false;
            }

            // Need to disable if we are editing an upgrade: a) summary items tree has upgrades
            if (isSummary)
            {
                SumItemDoc sItemDoc;
                // In summary mode only original items in an upgraded summary tree are locked. Line
                // mode locks any upgraded item.
                if (Get(TransferItem.RefSumItemID, out sItemDoc) && IsSummaryItemUpgradedOrUpgrade(groupMarks, sItemDoc.ID, false) &&
                    TransferItem.Availability == ItemAvailabilityType.Original)
                {
                    return false;
                }
            }
            else if (this.QuickLookup.IsUpgradedItem(TransferItem.RefItemID)) // Or b) if the item is an upgrade
            {
                return false;
            }

            return true;
        }

        public bool IsNonSFPWI()
        {
            return Xm8State.IsAvailable(AvailableEnum.PawnWithInsured) && !Xm8State.IsAvailable(AvailableEnum.SFStandaloneForRealzies);
        }

        public void SaveCompletedSnapshot()
        {
            // The name is the local current time in the culture's default format, so names depend
            // on the machine's culture.
            SaveSnapshot(DateTime.Now.ToString(), false);
        }

        public bool SaveSnapshot(string snapshotName, bool userCreated)
        {
            // Sketch info is saved first so that the copy includes the current sketch state.
            SavbrimeRelInfo();
            EstimateDoc estDoc = GetSnapshotCopy();

            var snapshot = new EstData(estDoc, Xm8State)
                {
                    Info = { ProjectSnapshotName = snapshotName, ProjectSnapshotChangeNum = ProjectSnapshots.GetChangeNum() }
                };

            // Save it out into a blob.
            byte[] snapshotBytes;
            // When the save fails, nothing is added and false is returned.
            if (snapshot.Save(out snapshotBytes, true))
            {
                // Put it into the document
                var snapshotDoc = new ProjectSnapshotDoc
                {
                    Name = snapshotName,
                    UserCreated = userCreated,
                    Project = snapshotBytes,
                    ChangeNum = snapshot.Info.ProjectSnapshotChangeNum
                };

                if (userCreated)
                {
                    ProjectSnapshots.Add(snapshotDoc);
                }
                else
                {
                    ProjectSnapshots.AddCompletedSnapshot(snapshotDoc);
                }

                return true;
            }

            return false;
        }

        public bool GetSnapshotEstData([NotNull] ProjectSnapshotDoc snapshot, [CanBeNull] out EstData estData)
        {
            // estData is never null, even when the load fails and false is returned.
            estData = new EstData(this.Xm8State);
            return estData.Load(snapshot.Project, true);
        }

        /// <summary>
        /// Previous versions of Ixrerio saved the pricing task external file ID as the file number in AMS.
        /// This is needed so that when we go give the return doc to AMS, they can associate it properly.
        ///
        /// This method checks all the pricing task attachments and, for each file number lower than 10,000,
        /// replaces the matching attachment with a generated copy named after its extension.
        /// </summary>
        public void ReattachBadExternalFiles()
        {
            List<byte[]> blobs;
            List<String> names, fileNumbers;
            if (GetAttachments(out blobs, out names, out fileNumbers))
            {
                // Return as soon as there is a problem.
                int attCount = blobs.Count;
                // Any mismatch between the three lists aborts the whole pass, so that indexes line
                // up.
                if (attCount != names.Count || names.Count != fileNumbers.Count)
                {
                    return;
                }

                for (int currAttachment = 0; currAttachment < attCount; currAttachment++)
                {
                    var isGeneratedAttachment = false;

                    // Do a quick check to find out if this is a "Generated Name" created attachment.
                    // If we find a non-numeric character in the file name (not including the extension), it is flagged.
                    string fileName = Path.GetFileNameWithoutExtension(names[currAttachment]) ?? string.Empty;
                    for (int iChar = 0, totalChars = fileName.Length; iChar < totalChars; iChar++)
                    {
                        // An empty name has no non-numeric character, so it is treated as not
                        // generated.
                        if (!char.IsNumber(fileName[iChar]))
                        {
                            isGeneratedAttachment = true;
                            break;
                        }
                    }

                    // If the file number (after the office number) is less than 10,000
                    if (!isGeneratedAttachment && fileNumbers[currAttachment].Length >= 4 && Convert.ToInt64(fileNumbers[currAttachment].Substring(3)) < 10000)
                    {
                        // Use the extension, without the dot, as the new file name.
                        string newFileName = Path.GetExtension(names[currAttachment]) ??
                                             string.Empty;
                        newFileName = newFileName.Replace(".", "");

                        // Find the attachment object.
                        AttachmentDoc currFile = null, prevFile = null;
                        if (Attachments.GetLast(out currFile))
                        {
                            do
                            {
                                // The previous node is captured before removal, so the backward
                                // walk survives Remove and Add. Every match with that file ID is
                                // replaced, not only the first one.
                                Attachments.GetPrev(currFile, out prevFile);
                                if (currFile.ExtFileID == fileNumbers[currAttachment])
                                {
                                    // Found it. Replace it with a generated copy under the new name.
                                    var newAtt = new AttachmentDoc
                                        {
                                            XNetGenerated = true,
                                            OrigFilename = currFile.OrigFilename,
                                            Name = currFile.Name,
                                            DateTime = currFile.DateTime,
                                            ID = currFile.ID,
                                            Type = currFile.Type
                                        };

                                    newAtt.SetAttachment(currFile.Attachment, newFileName);
                                    Attachments.Remove(currFile);
                                    // The copy keeps the original ID but is added at the end, so
                                    // the attachment order changes.
                                    Attachments.Add(newAtt);
                                }

                                currFile = prevFile;
                            }
                            while (prevFile != null);
                        }
                    }
                }
            }
        }

        public static void SetGetResourceStream(Func<Uri, Stream> func)
        {
            _getResourceStream = func;
        }

        /// <summary>
        /// Initalizes the <see cref="XssCache"/>
        /// </summary>
        public bool InitXSSCache(bool convertIfNeeded = true)
        {
            bool dataUpdated;

            return this.InitXSSCache(out dataUpdated, convertIfNeeded);
        }

        /// <summary>
        /// Initalizes the <see cref="XssCache"/>
        /// </summary>
        /// <param name="dataUpdated">Whether or not the data was updated. (Upgradings the cache to the current version.</param>
        /// <param name="convertIfNeeded">if set to <c>true</c> [convert if needed].</param>
        /// <returns>Returns a flag specifying success</returns>
        public bool InitXSSCache(out bool dataUpdated, bool convertIfNeeded = true)
        {
            bool success = true;
            dataUpdated = false;

            if (this._xssAccessCache == null) 
            {
                this._xssAccessCache = MakeXSSCache(this.Xm8State, this.Info.ProfileCode, this.Info.ProjectGUID);

                // Convert the project if we have to.
                if (convertIfNeeded && this.Info.XSSVersion != 2)
                {
                    this.Info.XSSVersion = 2;
                    success = ConvertToXSS(this, out dataUpdated);
                    // This overrides the value from ConvertToXSS, so any conversion attempt
                    // reports that the data was updated, even when it fails.
                    dataUpdated = true;
                }
            }

            return success;
        }

        #endregion
    }
}
