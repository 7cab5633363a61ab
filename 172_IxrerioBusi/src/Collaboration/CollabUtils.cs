/*
 * Moves contents-collaboration data between an estimate (EstData) and its CollabProject document.
 * Outgoing requests build a ProjectDoc or ProjectInfoDoc from the estimate's claim, client, claim
 * rep and contents line items, send it through an ISmartObjectHelper, and finish by saving through
 * SaveAsync. Incoming documents are first appended to the collab project's inventory,
 * additional-info and receipts histories. GetImportData then turns pending entries into ImportData
 * rows with a per-item status, and Import applies those rows as new line items, item updates or
 * payment-tracker receipts. Each entry an import marks Imported is later purged by
 * CleanUpOldImports.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Threading;
using Core.Busi.SollaTro;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Tag = Core.Data.Tag;
using ProjectDoc = Core.Data.SollaTro.ProjectDoc;
using ItemDoc = Core.Data.SollaTro.ItemDoc;
using ImageDoc = Core.Data.SollaTro.ImageDoc;
using ClaimRepDoc = Core.Data.SollaTro.ClaimRepDoc;
using CompanyHeaderDoc = Core.Data.SollaTro.CompanyHeaderDoc;
using SearchData = Ixrerio.Busi.Search.SearchData;
using TransferItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.Busi.Collaboration
{
    /// <summary>
    /// The class is static and non-generic, which the C# language requires because AppendItem and
    /// GetByDesc are declared in it as extension methods.
    /// </summary>
    public static class CollabUtils
    {
        #region SollaTrooration
        /// <summary>
        /// This prefix has two uses. It is passed to SketchClient.GetValidCodeFromName to build the
        /// code of each imported top-level group. Through _groupReg, it also marks the groups that
        /// GetLongGroupName leaves out of room names, namely groups whose code is the prefix
        /// followed only by digits.
        /// </summary>
        private const string GROUP_CODE = "XCC";
        /// <summary> This function is not intended to be used for smart object parts besides the initiation of a collaboration</summary>
        public static void SendItemsToSollaTroorationAsync([NotNull] ISmartObjectHelper smartObjectHelper, [NotNull] EstData ed, string lcid, Action<bool> OnComplete)
        {
            // The receipts request holds every qualifying contents item, grouped into rooms. Only
            // after the send finishes is a history copy of this same doc recorded.
            ReceiptsHistoryEntryDoc doc = GetReceiptsHistoryDoc(ed);
            ProjectDoc projDoc = new ProjectDoc();
            projDoc.ReceiptsHistory.Add(doc);
            // Starts from a ProjectInfoDoc built from the stored project info, so fields such as
            // the email settings carry over. RefreshInfoDoc then overwrites the claim, insured,
            // claim rep and company header fields with live estimate values.
            projDoc.ProjectInfo = new ProjectInfoDoc(ed.CollabProject.ProjectInfo);
            RefreshInfoDoc(projDoc.ProjectInfo, ed, lcid);

            // Called after RefreshInfoDoc, so it works on the final field values.
            projDoc.ProjectInfo.MakeBackwardsCompatible();

            // Nothing is sent and OnComplete gets false when there are no contents items to
            // request receipts for.
            if (doc.Rooms.Count > 0)
            {
                // The callback runs once the helper reports back. soFileName is kept so that
                // LastReceiptSmartObjectName names the file from the most recent receipts send.
                SendDocAsSmartObjectAsync(smartObjectHelper, ed, projDoc, SmartObjectTypeEnum.XCCReceipts, (result, soFileName) =>
                {
                    // The history entry is recorded and the estimate saved whatever the value of
                    // result, because the callback does not test it first.
                    ReceiptsHistoryEntryDoc sentReceiptsHistoryDoc = new ReceiptsHistoryEntryDoc(doc);
                    ed.CollabProject.ReceiptsHistory.Add(sentReceiptsHistoryDoc);
                    ed.CollabProject.LastReceiptSmartObjectName = soFileName;
                    // OnComplete receives the send result and runs only after the save has
                    // finished.
                    SaveAsync(ed, () => OnComplete.RunAction(result));
                });
            }
            else
            {
                OnComplete.RunAction(false);
            }
        }

        /// <summary> This function is not intended to be used for smart object parts besides the initiation of a collaboration</summary>
        public static void SendReportsToSollaTroorationAsync([NotNull] ISmartObjectHelper smartObjectHelper, string zipFile, [NotNull] List<ReportFileInfo> fileInfos, [NotNull] EstData ed, string lcid, bool wasManuallySent, [NotNull] Action<bool> OnComplete)
        {
            // File.ReadAllBytes loads the whole zip into memory under a fixed attachment name. A
            // missing file throws here, before anything is sent.
            ReportsDoc doc = new ReportsDoc();
            doc.SetFile("zippedReports.zip", File.ReadAllBytes(zipFile));
            foreach (ReportFileInfo fileInfo in fileInfos)
            {
                // Each report's file name gets ".PDF" appended, so a FileName of "Summary" is
                // listed as "Summary.PDF".
                doc.Add(new ReportFileInfoDoc
                        {
                            ReportCode = fileInfo.Code,
                            ReportFileName = $"{fileInfo.FileName}.PDF",
                            ReportDescription = fileInfo.Desc
                        });
            }

            // A new Guid for each send identifies this reports entry in the history.
            var doc2 = new ReportsHistoryEntryDoc
                       {
                           Guid = Guid.NewGuid().ToString(),
                           Reports = doc
                       };
            ProjectDoc projectDoc = new ProjectDoc();
            projectDoc.ReportsHistory.Add(doc2);
            projectDoc.ProjectInfo = new ProjectInfoDoc(ed.CollabProject.ProjectInfo);
            RefreshInfoDoc(projectDoc.ProjectInfo, ed, lcid);
            // Whether the send was manual travels with the outgoing project document.
            projectDoc.WasManuallySent = wasManuallySent;
            projectDoc.ProjectInfo.MakeBackwardsCompatible();

            SendDocAsSmartObjectAsync(smartObjectHelper, ed, projectDoc, SmartObjectTypeEnum.Report, (result, soFileName) =>
            {
                // The stored history copy has its file cleared, so the estimate keeps the report
                // list but not the zipped bytes.
                ReportsHistoryEntryDoc sentReportsHistoryDoc = new ReportsHistoryEntryDoc(doc2);
                sentReportsHistoryDoc.Reports.SetFile(string.Empty, null);
                ed.CollabProject.ReportsHistory.Add(sentReportsHistoryDoc);
                ed.CollabProject.LastReportSmartObjectName = soFileName;
                SaveAsync(ed, () => OnComplete.RunAction(result));
            });
        }

        /// <summary>
        /// True only for a collaboration assignment whose collab project has an inventory history
        /// containing at least one entry.
        /// </summary>
        public static bool CanReImportInventory([NotNull] EstData ed) { return IsCollabAssignment(ed) && ed.CollabProject.HasInventoryHistory && ed.CollabProject.InventoryHistory.Count > 0; }

        /// <summary>
        /// Copies the name and info text from the estimate's company header. When a logo exists, it
        /// also stores a scaled JPEG of that logo on the target doc.
        /// </summary>
        public static void FillCompanyHeaderDoc([NotNull] EstData ed, [NotNull] CompanyHeaderDoc companyHeaderDoc)
        {
            Ixrerio.Data.CompanyHeaderDoc estimateCompanyHeader = ed.Prm.CompanyHeader;

            companyHeaderDoc.Name = estimateCompanyHeader.Name;
            companyHeaderDoc.Info = estimateCompanyHeader.Info;

            // A null or zero-length image leaves the target's logo as it was.
            if (estimateCompanyHeader.Image != null && estimateCompanyHeader.Image.Length > 0)
            {
                using (Image originalImage = Image.FromStream(new MemoryStream(estimateCompanyHeader.Image)))
                using (Image scaledImage = XImage.Scale(originalImage, 200, 100))
                {
                    // ToArray copies the stream's contents, so the byte array stays usable after
                    // the using blocks dispose both images.
                    MemoryStream ms = new MemoryStream();
                    scaledImage.Save(ms, ImageFormat.Jpeg);
                    byte[] b = ms.ToArray();

                    companyHeaderDoc.SetLogo(b, scaledImage.Width, scaledImage.Height, "JPG", RS.COMPANY_LOGO);
                }
            }
        }

        /// <summary>
        /// All five conditions must hold: the estimate is an assignment, it has a collab project,
        /// contents collaboration is available, core tables are loaded, and contents has been
        /// purchased.
        /// </summary>
        public static bool IsCollabAssignment([NotNull] EstData ed)
        {
            IXm8State xm8State = ed.Xm8State;
            bool isCollab = ed.Info.IsAsgn && ed.HasCollabProject && ed.ContentsCollaborationIsAvailable
                            && xm8State.CoreTables != null && ed.PurchasedXactContents;

            return isCollab;
        }

        /// <summary>
        /// Builds the create or receipts message. It is a ProjectInfoDoc holding token-expanded
        /// email text, with a nested ProjectDoc that carries a receipts request for every
        /// qualifying contents item.
        /// </summary>
        public static void CreateCollaborationReceiptRequestAsync
        (
            [NotNull] ISmartObjectHelper smartObjectHelper,
            [NotNull] EstData ed,
            string lcid,
            bool wasManuallySent,
            bool isInitiatingCollaboration,
            Action<bool, string> OnComplete
        )
        {
            // The serializer expands tokens in the stored email content against this estimate and
            // its ProjAmounts, ignoring nothing.
            TokenSerializer tokens = new TokenSerializer(ed, new ProjAmounts(ed, ProjAmountsIgnore.IgnoreNone));
            // A CreationDate whose DateTime is the default value is replaced with the current UTC
            // time. Any earlier date is kept across resends.
            XWDateTime dateTime = ed.CollabProject.ProjectInfo.CreationDate;
            ProjectInfoDoc infoDoc = new ProjectInfoDoc
                                     {
                                         CreationDate = dateTime.DateTime == default(DateTime) ? new XWDateTime(DateTime.UtcNow) : dateTime,
                                         InsuredEmail = ed.CollabProject.ProjectInfo.InsuredEmail,
                                         EmailContent = tokens.ConvertTextTokensToString(ed.CollabProject.ProjectInfo.EmailContent),
                                         CCAdjuster = ed.CollabProject.ProjectInfo.CCAdjuster
                                     };

            RefreshInfoDoc(infoDoc, ed, lcid);
            ReceiptsHistoryEntryDoc doc = GetReceiptsHistoryDoc(ed);
            // The receipts entry is added to the project nested in infoDoc. The nested project's
            // info is then removed and WasManuallySent is set on it, in that order.
            infoDoc.ProjectDoc.ReceiptsHistory.Add(doc);
            infoDoc.ProjectDoc.RemoveProjectInfoDoc();
            infoDoc.ProjectDoc.WasManuallySent = wasManuallySent;

            infoDoc.MakeBackwardsCompatible();

            if (doc.Rooms.Count > 0)
            {
                SmartObjectTypeEnum smartType = SmartObjectTypeEnum.XCCReceipts;
                // Starting a collaboration sends XCCCreate. Otherwise the same content goes out as
                // XCCReceipts.
                if (isInitiatingCollaboration)
                    smartType = SmartObjectTypeEnum.XCCCreate;

                SendDocAsSmartObjectAsync(smartObjectHelper, ed, infoDoc, smartType, result =>
                {
                    // No history entry is recorded on this path. The message string is empty
                    // whether the send succeeded or not.
                    SaveAsync(ed, () => OnComplete.RunAction(result, string.Empty));
                });
            }
            else
            {
                // When there are no contents items, a collaboration that was being started is
                // reset. The caller then gets false and the no-coverage resource string.
                if(isInitiatingCollaboration)
                    ed.ResetCollabProject();
                OnComplete.RunAction(false, RS.XCC_RECEIPTS_REQUEST_NOT_SENT_NO_COVERAGE);
            }
        }

        /// <summary>
        /// Collects every contents line item of type Item that is not marked for replacement. Items
        /// go into rooms named by GetLongGroupName, with ages split into years and months, a unit
        /// price and a depreciation base price.
        /// </summary>
        [NotNull]
        public static ReceiptsHistoryEntryDoc GetReceiptsHistoryDoc([NotNull] EstData ed)
        {
            // The same Guid serves as both Guid and RequestGuid, and Request is true, which marks
            // this entry as its own request.
            string guid = Guid.NewGuid().ToString();

            ReceiptsHistoryEntryDoc doc = new ReceiptsHistoryEntryDoc
                                          {
                                              Guid = guid,
                                              RequestGuid = guid,
                                              Request = true
                                          };
            // One price-data object and one calculator are shared by every item built below.
            ProjExtendedPriceData extPrice = new ProjExtendedPriceData();
            ProjExtendedPriceCalculator epc = new ProjExtendedPriceCalculator(ed);

            // Null pairs, notes, images, replaced items and items of any coverage base type other
            // than Contents are all dropped before grouping.
            var itemGroups = ed.GetAllItemPairs().Where(itemPair =>
                                                        {
                                                            if (itemPair == null)
                                                                return false;
                                                            return (itemPair.TransferItem.Type == TransferItemType.Item && !itemPair.TransferItem.MarkedForReplacement
                                                                    && itemPair.TransferItem.CoverageBaseType == CovBaseType.Contents);
                                                        }).
                GroupBy(itemPair => itemPair == null ? string.Empty : GetLongGroupName(string.Empty, itemPair.Grouping));
            foreach (var groups in itemGroups)
            {
                // Each distinct long group name becomes one room. Items from different groups that
                // produce the same name share that room.
                RoomDoc room = new RoomDoc { Name = groups.Key };
                doc.Rooms.Add(room);
                // Age is split into whole years and rounded months. An Age of 3.75 gives 3 years
                // and 0.75 × 12 = 9 months. An Age of 3.99 gives 3 years and 12 months, because
                // 11.88 rounds to 12. The cast to int truncates quantities, so 2.5 is sent as 2.
                // Depreciation is the depreciation BasePrice when GetFromTransferItem succeeds and
                // 0 otherwise; its error text is not used.
                var items = groups.Select(grp => new { grp, age = grp == null ? 0 : Math.Floor(grp.TransferItem.Age) })
                                  .Select(b => new { b.grp, b.age, months = SysMath.Round((b.grp.TransferItem.Age - b.age) * 12, 0) })
                                  .Select(b => new ItemDoc
                                               {
                                                   ID = b.grp.TransferItem.RefItemID,
                                                   LineNumber = b.grp.TransferItem.LineNumber,
                                                   Description = b.grp.TransferItem.Desc,
                                                   QuantityLost = (int)b.grp.TransferItem.Qty,
                                                   AgeYears = (int)b.age,
                                                   AgeMonths = (int)b.months,
                                                   Use = b.grp.TransferItem.DeprecUse,
                                                   CostToReplace = b.grp.TransferItem.GetUnitPrice(b.grp.TransferItem.Act, ed.QuickLookup.UnitPriceDecPlaces),
                                                   VendorUrl = b.grp.TransferItem.WebURL,
                                                   Depreciation = extPrice.GetFromTransferItem(epc, b.grp.TransferItem, out string error) ? (extPrice.GetDeprec() ?? new ExtendedPriceData()).BasePrice : 0
                                               }
                                  );
                // The ItemDoc query is deferred, so unit prices and depreciation are calculated
                // only as this loop enumerates it.
                foreach (ItemDoc tempItemDoc in items)
                {
                    if (tempItemDoc != null)
                        room.Items.Add(tempItemDoc);
                }
            }

            return doc;
        }

        /// <summary>
        /// Sends either an additional-info request, when addlInfoRequest is true, or a create
        /// message. Either can carry adjuster notes keyed by RefItemID. Every item that gets a note
        /// is also tagged in the estimate with requestTime.
        /// </summary>
        public static void CreateSollaTroorationRequestAsync
        (
            [NotNull] ISmartObjectHelper smartObjectHelper,
            [NotNull] Ixrerio.Busi.EDPL.EDPL edpl,
            IDictionary<int, string> itemNotePair,
            string generalNote,
            bool addlInfoRequest,
            XWDateTime requestTime,
            string lcid,
            Action<bool> OnComplete
        )
        {
            EstData ed = edpl.ED;
            TokenSerializer tokens = new TokenSerializer(ed, new ProjAmounts(ed, ProjAmountsIgnore.IgnoreNone));
            // CreationDate is always the current UTC time here.
            // CreateCollaborationReceiptRequestAsync, by contrast, keeps an existing date.
            ProjectInfoDoc infoDoc = new ProjectInfoDoc
                                     {
                                         CreationDate = new XWDateTime(DateTime.UtcNow),
                                         InsuredEmail = ed.CollabProject.ProjectInfo.InsuredEmail,
                                         EmailContent = tokens.ConvertTextTokensToString(ed.CollabProject.ProjectInfo.EmailContent),
                                         CCAdjuster = ed.CollabProject.ProjectInfo.CCAdjuster
                                     };
            RefreshInfoDoc(infoDoc, ed, lcid);
            ProjectDoc projDoc = new ProjectDoc();
            // A null or empty note map skips building the additional-info entry and skips tagging
            // items.
            bool hasAdditionalInfoToSend = itemNotePair != null && itemNotePair.Count > 0;
            if (hasAdditionalInfoToSend)
            {
                string guid = Guid.NewGuid().ToString();
                AdditionalInfoHistoryEntryDoc doc = new AdditionalInfoHistoryEntryDoc
                                                    {
                                                        Guid = guid,
                                                        RequestGuid = guid,
                                                        Request = true,
                                                        GeneralNote = tokens.GetRtfEditorText(generalNote)
                                                    };

                //we need to reset the uiexchange because modifying an item will automatically unselect it in the grid
                CSEstUIExchange tempUiExchange = ed.UIExchange;
                ed.UIExchange = null;
                // This is an inner join, so notes whose key matches no RefItemID in the estimate
                // are dropped. Null pairs are keyed by int.MinValue. Matches are then grouped by
                // long group name.
                var itemGroups = itemNotePair.Join(ed.GetAllItemPairs(),
                                    notePair => notePair.Key,
                                    groupingPair => groupingPair == null ? int.MinValue : groupingPair.TransferItem.RefItemID,
                                    (notePair, groupingPair) => new { notePair, groupingPair })
                                             .Select(b => new { b, item = new { b.groupingPair.Grouping, Note = b.notePair.Value, b.groupingPair.TransferItem } })
                                             .GroupBy(b => GetLongGroupName(string.Empty, b.item.Grouping), b => b.item);
                // Items marked for replacement are removed after the join, so notes on them are
                // neither sent nor tagged. CostToReplace here is ReportedCost, not the unit price
                // used for receipts, and a null note becomes empty before RTF conversion. The
                // ToArray calls evaluate every query before the loop below modifies line items.
                var docGroups = itemGroups.Select(itemGroup => new
                                                               {
                                                                   name = itemGroup?.Key,
                                                                   items = itemGroup.Select(item => new { item, trItem = item?.TransferItem })
                                                                                    .Select(rl => new { rl, years = Math.Floor(rl.trItem.Age) })
                                                                                    .Select(rm => new { rm, months = SysMath.Round((rm.rl.trItem.Age - rm.years) * 12, 0) })
                                                                                    .Where(m => !m.rm.rl.trItem.MarkedForReplacement)
                                                                                    .Select(m => new ItemDoc
                                                                                                 {
                                                                                                     ID = m.rm.rl.trItem.RefItemID,
                                                                                                     LineNumber = m.rm.rl.trItem.LineNumber,
                                                                                                     Description = m.rm.rl.trItem.Desc,
                                                                                                     QuantityLost = (int)m.rm.rl.trItem.Qty,
                                                                                                     AgeYears = (int)m.rm.years,
                                                                                                     AgeMonths = (int)m.months,
                                                                                                     Use = m.rm.rl.trItem.DeprecUse,
                                                                                                     CostToReplace = m.rm.rl.trItem.ReportedCost,
                                                                                                     AdjusterNote = tokens.GetRtfEditorText(m.rm.rl.item.Note ?? string.Empty)
                                                                                                 })
                                                                                    .ToArray()
                                                               }).ToArray();
                foreach (var g1 in docGroups)
                {
                    RoomDoc room = new RoomDoc { Name = g1.name };
                    doc.Rooms.Add(room);
                    foreach (ItemDoc tempItemDoc in g1.items)
                    {
                        if (tempItemDoc != null)
                        {
                            room.Items.Add(tempItemDoc);
                            // A fresh TransferItemDoc is loaded from the line item with this ID.
                            // Only when that load succeeds does the item get an "Additional Info
                            // Date Requested" tag holding requestTime in database format.
                            TransferItemDoc trItem = TransferItemDoc.Create();
                            if (trItem.GetFromLinObj(ed, tempItemDoc.ID) == ErrorStatus.Success)
                            {
                                Tag collabAddlInfoTag = new Tag();
                                collabAddlInfoTag.Name = "Additional Info Date Requested";
                                collabAddlInfoTag.Type = TagTypeEnum.DateTime;
                                collabAddlInfoTag.TagStringValue = Core.Sys.XWDateTime.ToDb(requestTime);
                                trItem.Tags.Add(collabAddlInfoTag);

                                // Sketch refresh is turned off before each modify and is not
                                // turned back on in this method.
                                ed.SketchHost.RefreshSketch = false;
                                // Writes the tagged copy back over the line item with this ID.
                                edpl.LIN_ModifyItemIgnoreSplit(tempItemDoc.ID, trItem, true);
                            }
                        }
                    }
                }

                ed.UIExchange = tempUiExchange;
                // With the exchange restored, line items are refreshed once for all of the
                // modifications.
                tempUiExchange?.EDCommRefreshLineItems();

                projDoc.AdditionalInfoHistory.Add(doc);

                // The estimate's history gets its own entry built from doc. This happens before
                // the send, so it is recorded even if the send fails.
                AdditionalInfoHistoryEntryDoc sentAdditionalInfoHistoryDoc = new AdditionalInfoHistoryEntryDoc(doc);
                ed.CollabProject.AdditionalInfoHistory.Add(sentAdditionalInfoHistoryDoc);
            }

            infoDoc.MakeBackwardsCompatible();

            // An additional-info request sends projDoc with infoDoc attached as its ProjectInfo.
            // When there were no notes, projDoc carries no additional-info history.
            if (addlInfoRequest)
            {
                projDoc.ProjectInfo = infoDoc;

                SendDocAsSmartObjectAsync(smartObjectHelper, ed, projDoc, SmartObjectTypeEnum.XCCAdditionalInfo, result =>
                {
                    SaveAsync(ed, () => OnComplete.RunAction(result));
                });
            }
            else
            {
                // smartType is always XCCCreate here, so infoDoc is what gets sent, with the
                // additional-info project nested inside it only when there are notes.
                SmartObjectTypeEnum smartType = SmartObjectTypeEnum.XCCCreate;
                if (hasAdditionalInfoToSend)
                {
                    // When there are notes, the project that holds them is nested inside the
                    // create message, and its own project info is removed.
                    infoDoc.ProjectDoc = projDoc;
                    infoDoc.ProjectDoc.RemoveProjectInfoDoc();
                }
                else
                {
                    // Without notes, the create message goes out with no nested project.
                    infoDoc.RemoveProjectDoc();
                }

                SendDocAsSmartObjectAsync(smartObjectHelper, ed, smartType == SmartObjectTypeEnum.XCCCreate ? (XactDoc)infoDoc : projDoc, smartType, result =>
                {
                    SaveAsync(ed, () => OnComplete.RunAction(result));
                });
            }
        }

        /// <summary>
        /// Saves through the UI exchange when one is attached, then clears the exchange's changed
        /// flag. With no exchange, nothing is saved and OnComplete runs at once.
        /// </summary>
        public static void SaveAsync([NotNull] EstData ed, Action OnComplete)
        {
            if (ed.UIExchange != null)
                ed.UIExchange.EDCommSaveEstimateAsync(() =>
                                                      {
                                                          // ed.UIExchange is read again inside the callback,
                                                          // so it has to still be attached when the save
                                                          // completes.
                                                          ed.UIExchange.EDCommResetChanged();
                                                          OnComplete.RunAction();
                                                      });
            else
                OnComplete.RunAction();
        }

        /// <summary>
        /// Overload for callers that do not need the smart object file name; the name is dropped.
        /// </summary>
        private static void SendDocAsSmartObjectAsync([NotNull] ISmartObjectHelper smartObjectHelper, [NotNull] EstData ed, [NotNull] XactDoc doc, SmartObjectTypeEnum commType, Action<bool> OnComplete)
        {
            SendDocAsSmartObjectAsync(smartObjectHelper, ed, doc, commType, (result, soFileName) => OnComplete.RunAction(result));
        }

        private static void SendDocAsSmartObjectAsync([NotNull] ISmartObjectHelper smartObjectHelper, [NotNull] EstData ed, [NotNull] XactDoc doc, SmartObjectTypeEnum commType, Action<bool, string> OnComplete)
        {
            // The estimate's transaction IDs, profile code, project code and claim number go to
            // the helper with the doc. The helper's result and file name are passed through
            // unchanged.
            smartObjectHelper.SendDocAsSmartObjectAsync(doc, commType, ed.XNetInfo.TransactionID, ed.XNetInfo.TransactionID2, ed.Info.ProfileCode, ed.Info.ProjCode, ed.Adm.CoverageLossInfo.Claim, (result, soFileName) => OnComplete.RunAction(result, soFileName));
        }

        /// <summary> Grabs the primary phone number, or an empty string if there is none</summary>
        private static string GetBestPhone([NotNull] ContactMethodsDoc contactMethods)
        {
            PhoneDoc tempPhoneDoc;
            return !contactMethods.GetPrimaryPhone(out tempPhoneDoc) ? string.Empty : tempPhoneDoc.GetFullPhoneNumber(false);
        }

        /// <summary> Completes the project info doc since values could be changed on either side</summary>
        private static void RefreshInfoDoc([NotNull] ProjectInfoDoc infoDoc, [NotNull] EstData ed, string lcid)
        {
            // Every field set below is overwritten on each call, so the doc always reflects the
            // estimate's current claim, client and company data.
            infoDoc.NewAssignmentID = ed.XNetInfo.TransactionID;
            infoDoc.Profile = ed.Xm8State.ProfileCode;
            infoDoc.ClaimNum = ed.Adm.CoverageLossInfo.Claim;
            infoDoc.PolicyNum = ed.Adm.CoverageLossInfo.Policy;
            infoDoc.DateOfLoss = ed.Adm.DateOfLoss;
            infoDoc.TypeOfLoss = ed.Adm.CoverageLossInfo.TOL.Code;

            infoDoc.InsuredName = ed.Client.Name;
            // InsuredPhone is null when the client has no contact methods. It is empty when
            // contact methods exist but none is a primary phone.
            infoDoc.InsuredPhone = ed.Client.ContactMethods == null ? null : GetBestPhone(ed.Client.ContactMethods);
            AddressDoc tempAddressDoc;
            // Without a primary address, the insured street, city, state and zip keep whatever
            // values the doc already had.
            if (ed.Client.Addresses.GetPrimary(out tempAddressDoc))
            {
                infoDoc.InsuredStreet = tempAddressDoc.AllStreets(" ");
                infoDoc.InsuredCity = tempAddressDoc.City;
                infoDoc.InsuredState = tempAddressDoc.State;
                infoDoc.InsuredZip = tempAddressDoc.Postal;
            }

            ClaimRepDoc claimRepDoc = new ClaimRepDoc();
            // The claim rep email comes from the stored collab project info rather than from the
            // estimate's contacts.
            FillClaimRepDoc(ed, claimRepDoc, ed.CollabProject.ProjectInfo.ClaimRepDoc.Email, lcid);
            infoDoc.ClaimRepDoc = claimRepDoc;

            CompanyHeaderDoc companyHeaderDoc = new CompanyHeaderDoc();
            FillCompanyHeaderDoc(ed, companyHeaderDoc);
            infoDoc.CompanyHeaderDoc = companyHeaderDoc;
            infoDoc.Xm8Version = ed.Info.Version;
        }

        /// <summary>
        /// Name, position, company, primary address and primary phone are filled only when the
        /// estimate's claim rep has a non-empty QuickCode. Email and Lcid are set in every case, so
        /// a rep without a QuickCode yields a doc holding only those two values.
        /// </summary>
        public static void FillClaimRepDoc([NotNull] EstData ed, [NotNull] ClaimRepDoc claimRepDoc, string adjusterEmail, string lcid)
        {
            Ixrerio.Data.Contact.ClaimRepDoc rep = ed.Contacts.ClaimRep;
            if (!string.IsNullOrEmpty(rep.QuickCode))
            {
                claimRepDoc.Name = rep.Name;
                claimRepDoc.Position = rep.Position;
                claimRepDoc.Company = rep.Company.Name;

                AddressDoc tempAddressDoc;
                if (rep.Addresses.GetPrimary(out tempAddressDoc))
                {
                    claimRepDoc.Street1 = tempAddressDoc.Street;
                    claimRepDoc.Street2 = tempAddressDoc.Street2;
                    claimRepDoc.City = tempAddressDoc.City;
                    claimRepDoc.State = tempAddressDoc.State;
                    claimRepDoc.PostalCode = tempAddressDoc.Postal;
                    // The country is stored as its name, looked up through Country.GetName.
                    claimRepDoc.Country = Country.GetName(tempAddressDoc.Country);
                }

                PhoneDoc tempPhoneDoc;
                if (rep.ContactMethods.GetPrimaryPhone(out tempPhoneDoc))
                    claimRepDoc.Phone = tempPhoneDoc.GetFullPhoneNumber(false);
            }

            claimRepDoc.Email = adjusterEmail;
            claimRepDoc.Lcid = lcid;
        }
        #endregion SollaTrooration

        #region MergeReceiptsToEstimate
        /// <summary>
        /// The pattern is anchored at both ends. It matches codes that are the prefix followed by
        /// one or more digits, but not the prefix alone or the prefix followed by letters.
        /// </summary>
        private static readonly Regex _groupReg = new Regex("^" + GROUP_CODE + "[0-9]+$");

        /// <summary>
        /// Builds a room name by placing each ancestor's description in front while walking up the
        /// parents. The walk stops at a group with no parent, or one whose code matches _groupReg,
        /// and that group's own description is not added. For example, Kitchen under Main Level
        /// under a parentless root gives "Main Level Kitchen".
        /// </summary>
        private static string GetLongGroupName(string name, GroupingDoc grp)
        {
            // This trimmed value is returned only when grp is null. The stop branch below returns
            // name exactly as it was passed in.
            string retVal = (name ?? string.Empty).TrimEnd(new char[0]);

            if (grp != null)
            {
                GroupingDoc parent;
                // && binds tighter than ||, so the condition reads: no parent, or a non-null code
                // that matches the pattern.
                if(!grp.GetGroupParent(out parent) || grp.Code != null && _groupReg.IsMatch(grp.Code))
                    retVal = name;
                else
                {
                    name = string.Format("{0} {1}", grp.Desc, name);
                    // If GetGroupParent returns true with a null parent, the walk ends with this
                    // group's description included.
                    retVal = parent == null ? name.TrimEnd(new char[0]) : GetLongGroupName(name.TrimEnd(new char[0]), parent);
                }
            }
            return retVal;
        }
        #endregion

        #region MergeToEstimate
        /// <summary>
        /// Returns flags naming which histories hold unimported incoming entries. It calls
        /// CleanUpOldImports first, which can set ed.Changed, so even this check can mark the
        /// estimate as changed.
        /// </summary>
        public static CollabImportInfo HasPendingImports([NotNull]EstData ed)
        {
            if(!ed.HasCollabProject)
                return CollabImportInfo.None;

            CleanUpOldImports(ed);
            CollabImportInfo retVal = CollabImportInfo.None;
            if (HasPendingInventoryImports(ed))
                retVal |= CollabImportInfo.Inventory;
            if (HasPendingAdditionalInfoImports(ed))
                retVal |= CollabImportInfo.AdditionalInfo;
            if (HasPendingReceiptImports(ed))
                retVal |= CollabImportInfo.Receipts;

            return retVal;
        }

        private static bool HasPendingInventoryImports([NotNull]EstData ed)
        {
            ProjectDoc collabDoc = ed.CollabProject;
            // Inventory entries count as pending whenever they are not imported; no Request filter
            // applies to them.
            if (collabDoc.HasInventoryHistory)
                return collabDoc.InventoryHistory.Any(doc => doc != null && !doc.Imported);

            return false;
        }

        private static bool HasPendingAdditionalInfoImports([NotNull]EstData ed)
        {
            ProjectDoc collabDoc = ed.CollabProject;
            // Entries built by this class's outgoing requests have Request set to true and are
            // excluded, so only received, unimported responses count.
            if (collabDoc.HasAdditionalInfoHistory)
                return collabDoc.AdditionalInfoHistory.Any(doc => doc != null && !doc.Request && !doc.Imported);

            return false;
        }

        private static bool HasPendingReceiptImports([NotNull]EstData ed)
        {
            ProjectDoc collabDoc = ed.CollabProject;
            if (collabDoc.HasReceiptsHistory)
                return collabDoc.ReceiptsHistory.Any(doc => doc != null && !doc.Request && !doc.Imported);

            return false;
        }

        /// <summary>
        /// Removes every imported entry from the inventory, additional-info and receipts histories.
        /// Changed is set once at least one entry is removed. Null entries stay in place.
        /// </summary>
        public static void CleanUpOldImports([NotNull]EstData estimateData)
        {
            ProjectDoc collabDoc = estimateData.CollabProject;
            if (collabDoc.HasInventoryHistory)
            {
                // ToArray takes a snapshot first, so Remove does not change the list while it is
                // being enumerated. All is used only to run the lambda; because the lambda always
                // returns true, every match is visited.
                var importedInventories = collabDoc.InventoryHistory.Where(inventoryEntry => inventoryEntry != null && inventoryEntry.Imported).ToArray();
                importedInventories.All(inventoryEntry =>
                                        {
                                            collabDoc.InventoryHistory.Remove(inventoryEntry);
                                            estimateData.Changed = true;
                                            return true;
                                        });
            }

            if (collabDoc.HasAdditionalInfoHistory)
            {
                var importedAdditionalInfo = collabDoc.AdditionalInfoHistory.Where(additionalInfoEntry => additionalInfoEntry != null && additionalInfoEntry.Imported).ToArray();
                // Same snapshot-then-remove pattern, applied to additional-info entries.
                importedAdditionalInfo.All(additionalInfoEntry =>
                                            {
                                                collabDoc.AdditionalInfoHistory.Remove(additionalInfoEntry);
                                                estimateData.Changed = true;
                                                return true;
                                            });
            }

            if (collabDoc.HasReceiptsHistory)
            {
                var importedReceipts = collabDoc.ReceiptsHistory.Where(receiptsEntry => receiptsEntry != null && receiptsEntry.Imported).ToArray();
                // Same snapshot-then-remove pattern, applied to receipts entries.
                importedReceipts.All(receiptsEntry =>
                                     {
                                         collabDoc.ReceiptsHistory.Remove(receiptsEntry);
                                         estimateData.Changed = true;
                                         return true;
                                     });
            }
        }
        #endregion

        #region FetchAllFromServer
        /// <summary>
        /// Returns the line number from the item's summary reference, or 0 when the estimate has no
        /// item with this ID.
        /// </summary>
        private static int GetLineNumber([NotNull]EstData ed, int itemID)
        {
            Ixrerio.Data.ProjDoc.ItemDoc item;
            bool rv = ed.Get(itemID, out item);
            int lineNumber = 0;
            if (rv)
            {
                ItemSummaryRefDoc summaryRefDoc;
                item.GetSummaryRef(out summaryRefDoc);
                lineNumber = summaryRefDoc.LineNumber;
            }

            return lineNumber;
        }

        /// <summary>
        /// True when the estimate holds an item with this ID; the item itself is discarded.
        /// </summary>
        private static bool ItemExistsInEstimate([NotNull]EstData ed, int itemID)
        {
            Ixrerio.Data.ProjDoc.ItemDoc dummy;
            return ed.Get(itemID, out dummy);
        }
        #endregion

        #region GetImportData
        [NotNull]
        public static ImportData GetImportData(CollabImportInfo importInfo, [NotNull]EstData ed)
        {
            // getAll is false, so only unimported inventory entries are returned.
            return GetImportData(importInfo, ed, false);
        }

        [NotNull]
        public static ImportData GetImportData(CollabImportInfo importInfo, [NotNull]EstData ed, bool getAll)
        {
            // The switch matches exact values. A combined flags value such as Inventory | Receipts
            // falls to default and yields empty data, so callers pass one kind at a time.
            switch (importInfo)
            {
                case CollabImportInfo.Inventory:
                    return GetInventoryImportData(ed, getAll);
                case CollabImportInfo.AdditionalInfo:
                    return GetAdditionalInfoImportData(ed);
                case CollabImportInfo.Receipts:
                    return GetReceiptImportData(ed);
                default:
                    return new ImportData {DocData = new List<ImportDocData>()};
            }
        }

        [NotNull]
        private static ImportData GetInventoryImportData([NotNull]EstData ed, bool getAll)
        {
            ImportData retVal = new ImportData { DocData = new List<ImportDocData>() };
            if (HasPendingInventoryImports(ed) || getAll)
            {
                //we don't need to iterate through back and forth conversations, as each request is standalone
                foreach (InventoryHistoryEntryDoc historyEntry in ed.CollabProject.InventoryHistory)
                {
                    if (getAll || !historyEntry.Imported)
                    {
                        retVal.DocData.Add(new ImportDocData {ImportDoc = historyEntry});
                    }
                }
            }

            return retVal;
        }

        [NotNull]
        private static string CreateDesc([NotNull]ItemDoc item)
        {
            StringBuilder builder = new StringBuilder();

            if (item.Brand != null) builder.AppendItem("", item.Brand);
            if (!string.IsNullOrEmpty(item.ModelNumber)) builder.AppendItem(" ", item.ModelNumber);
            if (item.Description != null) builder.AppendItem(", ", item.Description);

            return builder.ToString();
        }

        /// <summary>
        /// Uses ", " as the default separator.
        /// </summary>
        public static void AppendItem([NotNull]this StringBuilder builder, [NotNull]object obj)
        {
            AppendItem(builder, ", ", obj);
        }

        /// <summary>
        /// The text of obj is tested rather than obj itself, so a value whose ToString is empty
        /// adds nothing, not even a separator.
        /// </summary>
        public static void AppendItem([NotNull]this StringBuilder builder, string deliminator, [NotNull]object obj)
        {
            string item = obj.ToString();

            if (string.IsNullOrEmpty(item))
                return;

            if (builder.Length > 0)
                builder.Append(deliminator);
            builder.Append(item);
        }

        /// <summary>
        /// Walks the sequence from doc.GetFirst through GetNext. It returns true at the first child
        /// whose Desc equals desc under ordinal, case-sensitive string equality.
        /// </summary>
        public static bool GetByDesc([NotNull]this GroupingDoc doc, string desc, out GroupingDoc child)
        {
            if (doc.GetFirst(out child))
                do
                {
                    if (child.Desc == desc)
                        return true;
                } while (child.GetNext(ref child));

            return false;
        }

        [NotNull]
        private static ImportData GetAdditionalInfoImportData([NotNull]EstData ed)
        {
            ImportData retVal = new ImportData { DocData = new List<ImportDocData>() };
            if (HasPendingAdditionalInfoImports(ed))
            {
                // The cross join below compares every request with every history entry, so its
                // cost grows with requests times entries.
                IEnumerable<AdditionalInfoHistoryEntryDoc> allRequests = ed.CollabProject.AdditionalInfoHistory.Where(request => request != null && request.Request);
                //we first need to find all requests
                var allRequestsAndResponses = allRequests
                    //and all their responses, which might itself be a request
                    .SelectMany(request => ed.CollabProject.AdditionalInfoHistory, (request, response) => new {request, response})
                    //we only want valid responses not yet imported
                    .Where(b => !b.response.Imported && !b.response.Request)
                    //where the linking guids match up
                    .Where(b => b.request.Guid == b.response.RequestGuid)
                    .Select(b => new {Request = b.request, Response = b.response});

                foreach (var pair in allRequestsAndResponses.Where(pair => pair != null && pair.Request != null && pair.Response != null))
                {
                    ImportDocData tempData = new ImportDocData { ImportDoc = pair.Response, Items = new List<CollabItem>() };
                    retVal.DocData.Add(tempData);//need it immediately, even if there are is no data, history must refresh regardless

                    // Copies the loop variable for use inside the lambdas below.
                    var tempPair = pair;
                    // Rooms are ignored when matching. A response item pairs with every request
                    // item that has the same ID in any room, so an ID repeated across request
                    // rooms yields more than one row.
                    var items = tempPair.Response.Rooms.SelectMany(upRoom => upRoom?.Items, (upRoom, upItem) => new {upRoom, upItem})
                                    .SelectMany(b => tempPair.Request.Rooms, (b, origRoom) => new {b.upRoom, b.upItem, origRoom})
                                    .SelectMany(b => b.origRoom.Items, (b, origItem) => new {b.upRoom, b.upItem, b.origRoom, origItem})
                                    .Where(b => b.upItem.ID == b.origItem.ID)
                                    .Select(b => new {UpItem = b.upItem, OrigItem = b.origItem});

                    foreach (var itemPair in items)
                    {
                        if (itemPair != null)
                        {
                            // An item deleted from the estimate since the request was sent is
                            // marked NotImportedDeleted and gets line number 0.
                            bool existsInEstimate = ItemExistsInEstimate(ed, itemPair.OrigItem.ID);
                            int lineNumber = GetLineNumber(ed, itemPair.OrigItem.ID);

                            ItemDoc origItem = itemPair.OrigItem;
                            ItemDoc upItem = itemPair.UpItem;

                            // Only each response image's data-file path, from GetDataFile(false),
                            // and its metadata are kept. UpdateItem later adds only images that
                            // have such a path.
                            tempData.Items.Add(new AddInfoItem
                                                {
                                                    ID = itemPair.OrigItem.ID,
                                                    Status = existsInEstimate ? CollabImportStatus.Imported : CollabImportStatus.NotImportedDeleted,
                                                    LineNumber = lineNumber,
                                                    //make the new note
                                                    Note = itemPair.UpItem.Note,
                                                    OldDescription = origItem != null ? CreateDesc(origItem) : null,
                                                    OldQuantity = itemPair.OrigItem.QuantityLost,
                                                    OldAgeYears = itemPair.OrigItem.AgeYears,
                                                    OldAgeMonths = itemPair.OrigItem.AgeMonths,
                                                    OldCost = itemPair.OrigItem.CostToReplace,
                                                    NewDescription = upItem != null ? CreateDesc(upItem) : null,
                                                    NewQuantity = itemPair.UpItem.QuantityLost,
                                                    NewAgeYears = itemPair.UpItem.AgeYears,
                                                    NewAgeMonths = itemPair.UpItem.AgeMonths,
                                                    NewCost = itemPair.UpItem.CostToReplace,
                                                    NewImages = itemPair.UpItem.Images.Select(imageDoc => imageDoc == null ? null : new ImageData
                                                                                                                                    {
                                                                                                                                        XssPath = imageDoc.GetDataFile(false),
                                                                                                                                        Desc = imageDoc.Description,
                                                                                                                                        Name = imageDoc.FileName,
                                                                                                                                        TakenBy = imageDoc.TakenBy,
                                                                                                                                        DateTaken = imageDoc.DateTaken
                                                                                                                                    })
                                                }
                                              );
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Indexes payment tracker rows by item RefID, numbering them 0, 1, 2 and so on across all
        /// worksheet headers in order. Items with no activities are skipped and take no number.
        /// Item activity ID lists are built once per coverage within a header. A RefID seen twice
        /// keeps its later row.
        /// </summary>
        [NotNull]
        private static Dictionary<int, PTRow> GetPTRowMap([NotNull]PTInfo ptInfo)
        {
            Dictionary<int, PTRow> itemMap = new Dictionary<int, PTRow>();
            int index = 0;

            foreach (PTHeaderDoc header in ptInfo.PaymentTracker.Worksheet)
            {
                Dictionary<int, ItemActIDList> matIDs = new Dictionary<int, ItemActIDList>();

                foreach (PTItemDoc ptItemDoc in header)
                {
                    if (ptItemDoc.Count == 0)
                        continue;

                    int coverageID = ptItemDoc.CoverageID;
                    if (!matIDs.Keys.Contains(coverageID))
                        matIDs[coverageID] = PTInfo.GetItemActIDs(header, coverageID);

                    ItemActIDList matID = matIDs[coverageID];

                    // ptItemDoc[0] is the first activity; the Count check above guarantees it
                    // exists.
                    itemMap[ptItemDoc.RefID] = new PTRow(index++, string.Empty, ptItemDoc[0], ptItemDoc, header, ptInfo, matID);
                }
            }

            return itemMap;
        }

        [NotNull]
        private static ImportData GetReceiptImportData([NotNull]EstData ed)
        {
            ImportData retVal = new ImportData { DocData = new List<ImportDocData>() };
            if (HasPendingReceiptImports(ed))
            {
                //this is a mapping of RefItemID to a count of receipted items to determine if we are going over on an item when we go through again
                Dictionary<int, int> itemIDCountMap = new Dictionary<int, int>();
                PTInfo ptInfo = new PTInfo(ed);
                // The payment tracker is generated in real-time mode when missing, so items can be
                // matched to activities. AccumulateAll then brings its amounts up to date.
                if (!ptInfo.PaymentTracker.Generated)
                {
                    bool wasGenerated;
                    ptInfo.GenerateDataIfNecessary(PaymentTrackerType.RealTime, out wasGenerated);
                }

                ptInfo.Amounts.AccumulateAll(true);
                // ptInfo travels in the import data. ImportReceipts later adds receipts to the
                // activities resolved from it here.
                retVal.PayTrackInfo = ptInfo;

                Dictionary<int, PTRow> itemMap = GetPTRowMap(ptInfo);

                foreach (ReceiptsHistoryEntryDoc receiptsHistoryEntry in ed.CollabProject.ReceiptsHistory.Where(tempReceipt => tempReceipt != null && !tempReceipt.Request && !tempReceipt.Imported))
                {
                    ImportDocData data = new ImportDocData { ImportDoc = receiptsHistoryEntry, Items = new List<CollabItem>() };
                    retVal.DocData.Add(data);//need it immediately, even if there are is no data, history must refresh regardless

                    foreach (RoomDoc room in receiptsHistoryEntry.Rooms)
                        foreach (ItemDoc item in room.Items)
                        {
                            bool existsInEstimate = ItemExistsInEstimate(ed, item.ID);
                            int lineNumber = GetLineNumber(ed, item.ID);
                            // ptItem is null when the item has no payment tracker row, which makes
                            // an existing item NotImportedNoPTInfo.
                            PTRow ptItem = GetPTRow(item.ID, itemMap);

                            foreach (ItemReceiptInfoDoc receiptInfo in item.ReceiptInfos)
                            {
                                // HasImage is the no resource string when the receipt Guid is not
                                // found or the receipt's file name is empty, and yes otherwise.
                                ReceiptDoc tempDoc = receiptsHistoryEntry.Receipts == null ? null : receiptsHistoryEntry.Receipts.FirstOrDefault(rDoc => rDoc != null && rDoc.Guid == receiptInfo.ReceiptGuid);
                                data.Items.Add(new ReceiptItem
                                                {
                                                    Status = GetReceiptStatus(existsInEstimate, item.ID, ptItem, receiptInfo.QuantityReplaced, itemIDCountMap),
                                                    LineNumber = lineNumber,
                                                    ID = item.ID,
                                                    Description = CreateDesc(item),
                                                    Amount = receiptInfo.PurchasePrice,
                                                    Quantity = receiptInfo.QuantityReplaced,
                                                    Note = receiptInfo.Note,
                                                    PTItemAct = ptItem == null ? null : ptItem.ActDoc,
                                                    ReceiptGuid = receiptInfo.ReceiptGuid,
                                                    HasImage = tempDoc == null || string.IsNullOrEmpty(tempDoc.FileName) ? RS.NO : RS.YES
                                                });
                            }
                        }
                }
            }

            return retVal;
        }

        [CanBeNull]
        private static PTRow GetPTRow(int itemID, [NotNull] Dictionary<int, PTRow> itemMap)
        {
            PTRow value;
            // Null when the item has no payment tracker row.
            return itemMap.TryGetValue(itemID, out value) ? value : null;
        }

        /// <summary>
        /// Decides whether one receipt line can be applied and, if it can, records the item's
        /// running receipted quantity in quantityMap. Lines are checked in order, so earlier lines
        /// claim quantity first. Example: activity quantity 5 with 3 already receipted; a line for
        /// 2 totals 5 and is Imported; a following line for 1 totals 6 and is
        /// NotImportedExceededQuantity, leaving the map at 5.
        /// </summary>
        private static CollabImportStatus GetReceiptStatus(bool itemExists, int itemID, PTRow item, int quantityReplaced, [NotNull] Dictionary<int, int> quantityMap)
        {
            CollabImportStatus retVal = CollabImportStatus.Imported;
            if (itemExists)
            {
                //if it has an act, an act with no receipts (receipted when imported), or a partial
                PTItemActDoc act = item?.ActDoc;
                if (act != null)
                {
                    // This check comes before any quantity work, so such an item never touches
                    // quantityMap.
                    if (!item.CanUseReceipts)
                        retVal = CollabImportStatus.NotImportedCantUseReceipts;
                    else
                    {
                        // The first time an item is seen, its total starts from the receipts
                        // already on the activity. The cast truncates, so 2.5 becomes 2.
                        if (!quantityMap.TryGetValue(itemID, out int newQuant))
                            newQuant = (int)act.Receipts.GetTotalQuantity();

                        newQuant += quantityReplaced;
                        // Only accepted lines update the map, so a rejected line does not use up
                        // quantity for later lines.
                        if (newQuant > act.Quantity)
                            retVal = CollabImportStatus.NotImportedExceededQuantity;
                        else
                            quantityMap[itemID] = newQuant;
                    }
                }
                else
                {
                    retVal = CollabImportStatus.NotImportedNoPTInfo;
                }
            }
            else
            {
                retVal = CollabImportStatus.NotImportedDeleted;
            }

            return retVal;
        }
        #endregion

        #region DownloadFileData
        /// <summary>
        /// Runs ConvertToXSS on the downloaded doc between InitXSSCache and CloseXSSCache, then
        /// appends its inventory, additional-info and receipts entries to the estimate's collab
        /// project. Returns false only when conversion fails. When the estimate has no collab
        /// project, it returns true and nothing is added.
        /// </summary>
        public static bool InitialImportIntoCollabProjectDocData([NotNull]EstData estData, [NotNull]ProjectDoc downloadedCollabDoc)
        {
            ProjectDoc collabProject = estData.CollabProject;
            if (collabProject != null)
            {
                estData.InitXSSCache();
                if (!estData.ConvertToXSS(downloadedCollabDoc))
                {
                    // The cache is closed on the failure path too, before returning false.
                    estData.CloseXSSCache();
                    return false;
                }
                estData.CloseXSSCache();

                bool added = false;
                // |= on bool does not short-circuit, so all three histories are appended whatever
                // the earlier results.
                added |= ImportDownloadedInventoryIntoCollabProjectDocData(estData, collabProject, downloadedCollabDoc);
                added |= ImportDownloadedAdditionalInfoIntoCollabProjectDocData(estData, collabProject, downloadedCollabDoc);
                added |= ImportDownloadedReceiptsIntoCollabProjectDocData(estData, collabProject, downloadedCollabDoc);

                // The project list is refreshed once, and only when something was added.
                if (added)
                    JalterelMessage.Instance().RefreshProjectSL();
            }
            return true;
        }

        /// <summary>
        /// For each non-null downloaded inventory entry, appends a new entry built from it, sets
        /// Unopened, and updates the recent-projects list and the project list entry.
        /// </summary>
        private static bool ImportDownloadedInventoryIntoCollabProjectDocData([NotNull]EstData estData, [NotNull]ProjectDoc collabProject, [NotNull]ProjectDoc downloadedCollabDoc)
        {
            bool addedNewInventory = false;
            ProjInfoDoc projInfo = estData.Info;
            IXm8State xm8State = estData.Xm8State;

            if (downloadedCollabDoc.HasInventoryHistory)
            {
                foreach (InventoryHistoryEntryDoc historyEntry in downloadedCollabDoc.InventoryHistory)
                {
                    if (historyEntry == null)
                        continue;

                    projInfo.Unopened = true;
                    collabProject.InventoryHistory.Add(new InventoryHistoryEntryDoc(historyEntry));
                    addedNewInventory = true;

                    xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(projInfo.ProfileCode, projInfo.ProjCode);
                    JalterelMessage.Instance().UpdateProjectSL(projInfo.ProfileCode, projInfo.ProjCode, true);
                }
            }

            return addedNewInventory;
        }

        /// <summary>
        /// Same per-entry pattern as the inventory import, applied to additional-info entries.
        /// </summary>
        private static bool ImportDownloadedAdditionalInfoIntoCollabProjectDocData([NotNull]EstData estData, [NotNull]ProjectDoc collabProject, [NotNull]ProjectDoc downloadedCollabDoc)
        {
            bool addedNewInventory = false;
            ProjInfoDoc projInfo = estData.Info;
            IXm8State xm8State = estData.Xm8State;

            if (downloadedCollabDoc.HasAdditionalInfoHistory)
            {
                foreach (AdditionalInfoHistoryEntryDoc historyEntry in downloadedCollabDoc.AdditionalInfoHistory)
                {
                    projInfo.Unopened = true;
                    collabProject.AdditionalInfoHistory.Add(new AdditionalInfoHistoryEntryDoc(historyEntry));
                    addedNewInventory = true;

                    xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(projInfo.ProfileCode, projInfo.ProjCode);
                    JalterelMessage.Instance().UpdateProjectSL(projInfo.ProfileCode, projInfo.ProjCode, true);
                }
            }

            return addedNewInventory;
        }

        /// <summary>
        /// Same per-entry pattern, applied to receipts entries.
        /// </summary>
        private static bool ImportDownloadedReceiptsIntoCollabProjectDocData([NotNull]EstData estData, [NotNull]ProjectDoc collabProject, [NotNull]ProjectDoc downloadedCollabDoc)
        {
            bool addedNewInventory = false;
            ProjInfoDoc projInfo = estData.Info;
            IXm8State xm8State = estData.Xm8State;

            if (downloadedCollabDoc.HasReceiptsHistory)
            {
                foreach (ReceiptsHistoryEntryDoc historyEntry in downloadedCollabDoc.ReceiptsHistory)
                {
                    projInfo.Unopened = true;
                    collabProject.ReceiptsHistory.Add(new ReceiptsHistoryEntryDoc(historyEntry));
                    addedNewInventory = true;

                    xm8State.LastUsedProjectsDoc.UpdateRecentProjectsList(projInfo.ProfileCode, projInfo.ProjCode);
                    JalterelMessage.Instance().UpdateProjectSL(projInfo.ProfileCode, projInfo.ProjCode, true);
                }
            }

            return addedNewInventory;
        }
        #endregion

        #region ImportProjectDocData

        /// <summary>
        /// Dispatches on a single kind; None or a combined value reports false. The inventory
        /// import's search list is dropped here.
        /// </summary>
        public static void Import(CollabImportInfo importInfo, [NotNull] Ixrerio.Busi.EDPL.EDPL edPl, [NotNull]ImportData data, Action<bool> OnComplete)
        {
            switch (importInfo)
            {
                case CollabImportInfo.Inventory:
                    ImportInventory(edPl, data, new XactContentsImportOptions(), (result, searchList) => OnComplete.Invoke(result));
                    break;
                case CollabImportInfo.AdditionalInfo:
                    OnComplete.RunAction(ImportAdditionalInfoResponse(edPl.ED, data));
                    break;
                case CollabImportInfo.Receipts:
                    ImportReceipts(edPl.ED, data, result =>
                    {
                        OnComplete.RunAction(result);
                    });
                    break;
                default:
                    OnComplete.RunAction(false);
                    break;
            }
        }

        /// <summary>
        /// Loads categories and then the depreciation list asynchronously before importing. Any
        /// exception is logged and becomes a false result with no search list.
        /// </summary>
        public static void ImportInventory([NotNull] Ixrerio.Busi.EDPL.EDPL edPl, [NotNull]ImportData data, XactContentsImportOptions opts, Action<bool, SearchData> onComplete)
        {
            // Captured on the calling thread before the async calls, so the grouping-modified
            // notification can later be posted back to that thread.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            MILCatCache.GetCategoriesAsync(edPl.ED.Xm8State, group => edPl.ED.EnsureDeprListAsync(() => { SearchData searchList;
                bool importSucceeded;
                // The exchange is saved before the import because ImportInventoryInternal detaches
                // it. The catch restores it if the import threw part way through.
                CSEstUIExchange uiExchange = edPl.ED.UIExchange;
                try
                {
                    importSucceeded = ImportInventoryInternal(edPl, data, opts, out searchList, dispatcher);
                }
                catch (Exception e)
                {
                    Log.WriteLog(LogLevel.Error, "Collaboration Import Failed: " + e.Message);
                    searchList = null;
                    importSucceeded = false;
                    edPl.ED.UIExchange = uiExchange;
                }

                onComplete.RunAction(importSucceeded, searchList);
                }));
        }

        /// <summary>
        /// For each inventory entry, creates a uniquely named top-level group under the root and a
        /// subgroup for each named room. It also adds project images for room images, line items
        /// with note and image lines for room items, and attached documents, then marks the entry
        /// imported. Inserts chain through seqItemID. After the first failed insert, the &amp;&amp;
        /// skips every later insert, but groups, images and documents are still added.
        /// </summary>
        private static bool ImportInventoryInternal([NotNull]Ixrerio.Busi.EDPL.EDPL edPl, [NotNull]ImportData data, XactContentsImportOptions opts, [CanBeNull] out SearchData searchData, Dispatcher currentDispatcher)
        {
            int lineItemCount = 0;
            EstData ed = edPl.ED;
            bool success = true;
            searchData = null;

            CSEstUIExchange tempUIExchange = ed.UIExchange;
            ed.UIExchange = null;

            // With nothing to import, no audit entry is written and the exchange is restored at
            // once.
            if (data.DocData.Count == 0)
            {
                ed.UIExchange = tempUIExchange;
                return true;
            }

            // A Settings audit entry is written first. If no line items are inserted, it is
            // removed at the end, provided it is still the last entry.
            ed.ProjectAuditTrail(AuditType.Settings, string.Empty, string.Empty, string.Empty, string.Empty);

            // Every imported group goes to the first Contents coverage. With none, FirstOrDefault
            // yields a default pair and the coverage ID is 0.
            var firstContentsCoverage = ed.GetCoverageIDsAndTypes().FirstOrDefault(coveragePair => coveragePair.Value == CovBaseType.Contents);
            int parentCoverageID = firstContentsCoverage.Key;

            string groupName = RS.XACTCONTENTS_COLLABORATION;
            int groupNameNumber = 2;
            int nextAvailableOrdID = 0;

            // OfType drops null docs and any ImportDoc that is not an inventory entry.
            foreach (InventoryHistoryEntryDoc historyEntry in data.DocData?.Select(invData => invData?.ImportDoc).OfType<InventoryHistoryEntryDoc>())
            {
                string nameToUse = groupName;
                // Picks a free name among the root's children: the base name, then the base name
                // followed by 2, 3 and so on. The counter is shared across entries. If the base
                // name and "name 2" exist, the first entry gets "name 3", and the next entry tries
                // the base name and then "name 4".
                while (ed.RootGroup.GetByDesc(nameToUse, out GroupingDoc dummyDoc))
                    nameToUse = string.Format("{0} {1}", groupName, groupNameNumber++);

                GroupingDoc topLevelGroup = new GroupingDoc {Desc = nameToUse, Code = SketchClient.GetValidCodeFromName(CollabUtils.GROUP_CODE), ID = ed.NextAvailGrpID, Type = GroupingType.Normal, CoverageID = parentCoverageID, SubcoverageID = 0, Source = GroupingSource.User};
                ed.AttachGroup(ed.RootGroup, topLevelGroup);

                foreach (RoomDoc room in historyEntry.Rooms)
                {
                    #region images

                    foreach (ImageDoc image in room.Images)
                    {
                        if (image != null)
                        {
                            string imageDesc = string.Empty;
                            // The image description combines room and image text. It is "Den -
                            // Sofa" when both exist, otherwise whichever one is non-empty,
                            // otherwise empty.
                            if (room.Name.Length > 0)
                            {
                                if (image.Description.Length > 0)
                                    imageDesc = string.Format("{0} - {1}", room.Name, image.Description);
                                else imageDesc = room.Name;
                            }
                            else if (image.Description.Length > 0)
                                imageDesc = image.Description;

                            ProjImageDoc projDoc = new ProjImageDoc
                                                   {
                                                       Desc = imageDesc,
                                                       Type = image.Name,
                                                       TakenBy = image.TakenBy,
                                                       DateTaken = image.DateTaken
                                                   };
                            ProjImageDoc tempDoc = projDoc;
                            // The ID is taken before the image is added, and the image is added
                            // only once its file has been set.
                            tempDoc.ID = ed.Images.NextAvailID;

                            string dataFile = image.GetDataFile(false);
                            if (string.IsNullOrEmpty(dataFile)) // no xss handle
                            {
                                // An image with neither a data file nor inline data is skipped,
                                // and its reserved ID is never used.
                                if (image.Data == null)
                                    continue;

                                ed.SetAttachment(tempDoc.GetImageFile(true), image.Data);
                            }
                            else
                            {
                                tempDoc.SetImageFile(dataFile);
                            }
                            ed.Images.Add(tempDoc);
                        }
                    }

                    #endregion images

                    #region line items

                    // Rooms without items create no subgroup, but their images were still imported
                    // above.
                    if (room.Items.Count > 0)
                    {
                        GroupingDoc leafGroup;
                        // Items from an unnamed room go straight into the top-level group.
                        if(string.IsNullOrEmpty(room.Name))
                        {
                            leafGroup = topLevelGroup;
                        }
                        else
                        {
                            leafGroup = new GroupingDoc {Desc = room.Name, Code = SketchClient.GetValidCodeFromName(room.Name), ID = ed.NextAvailGrpID, Type = GroupingType.Normal, CoverageID = parentCoverageID, SubcoverageID = 0, Source = GroupingSource.User};
                            ed.AttachGroup(topLevelGroup, leafGroup);
                        }

                        // seqItemID starts at the group's last item. Each insert below then moves
                        // it to the line just inserted, so items, notes and images follow one
                        // another in order.
                        ed.GetLastItemInGrp(leafGroup.ID, out int seqItemID);

                        ProjExtendedPriceData extPrice = new ProjExtendedPriceData();
                        ProjExtendedPriceCalculator epc = new ProjExtendedPriceCalculator(ed);
                        foreach (ItemDoc item in room.Items)
                        {
                            if (item != null)
                            {
                                double age = 0;
                                // Age is years plus months divided by 12, rounded to two places. 2
                                // years 6 months gives 2.5, and 1 year 1 month gives 1.08. With
                                // neither field present, age stays 0.
                                if (item.HasAgeMonths || item.HasAgeYears)
                                    age = SysMath.Round(item.AgeYears + item.AgeMonths / 12d, 2);

                                TransferItemDoc newItem = TransferItemDoc.Create();

                                //use values supplied from the supplied item
                                SearchResultItem transferItem = new SearchResultItem {GroupID = SearchResultItem.GetContentsGroupId(CountryType.USA), VendorID = -1, ItemID = -1};
                                // The new item is seeded from a blank contents search result, with
                                // vendor and item set to -1, and from variation defaults. The
                                // collaboration values below then overwrite it.
                                newItem.GetFromMIL(ed.Xm8State, ed, 0, transferItem);
                                ed.SetVariationDefaults(newItem);

                                // Category work runs only when the item has a category code. A
                                // known category supplies Taxable and Cat. An unknown one makes
                                // the item taxable and keeps the raw code when it is non-empty.
                                // SelCode is applied only inside this branch.
                                if (item.HasCatCode)
                                {
                                    CategoryDoc catDoc = XactContentsImport.GetCat(edPl, item.CatCode);
                                    if (catDoc != null)
                                    {
                                        newItem.Taxable = catDoc.Taxable;
                                        newItem.Cat = catDoc.Code;
                                    }
                                    else
                                    {
                                        newItem.Taxable = true;
                                        if (item.HasCatCode && !string.IsNullOrEmpty(item.CatCode))
                                            newItem.Cat = item.CatCode;
                                    }

                                    if (item.HasSelCode)
                                        newItem.Sel = item.SelCode ?? String.Empty;
                                }

                                ed.SetLifeExpectancy(ed.Xm8State, newItem);
                                newItem.Age = age;
                                newItem.MaxDeprecPercent = 100;
                                newItem.Desc = CreateDesc(item);
                                newItem.Qty = item.QuantityLost;
                                // Calc mirrors the quantity as text, so a quantity of 3 gives "3"
                                // and the two stay in line.
                                newItem.Calc = item.QuantityLost.ToString();
                                newItem.Source = SearchResultItem.SourceEnum.ContentsCollaboration;
                                newItem.DeprecUse = item.Use;
                                newItem.Tags.Add(new Tag {Name = "Source Name", TagStringValue = RS.XACTCONTENTS_COLLABORATION});
                                newItem.AddDefaultTags(ed.Prm.Tags);

                                // The reported cost also becomes MatNCS on the "+" activity, which
                                // FindActivityCreateIfNeeded creates if it is missing.
                                newItem.ReportedCost = item.CostToReplace;
                                TransferItemActivityDoc firstAct = newItem.FindActivityCreateIfNeeded("+");
                                firstAct.MatNCS = item.CostToReplace;

                                // With highlighting on, items that ShouldSkipItem flags against
                                // HighlightItemsAbove are marked skipped and stamped with the last
                                // modifying user.
                                if (opts.HighlightItems && XactContentsImport.ShouldSkipItem(newItem, opts.HighlightItemsAbove, extPrice, epc))
                                {
                                    newItem.Skipped = true;
                                    newItem.SkippedUser = ed.Info.LastModifiedUser;
                                }

                                success = success && ed.LIN_InsertItemIgnoreSplit(leafGroup.ID, seqItemID, ed.NextAvailLinID, newItem, 0, LinInsertSource.Standard, false);

                                if (success)
                                {
                                    lineItemCount++;
                                    // Search candidates are every inserted item when highlighting
                                    // is off, or only the skipped items when it is on. searchData
                                    // stays null when none qualify.
                                    if (opts.DoSearch && (!opts.HighlightItems || newItem.Skipped))
                                    {
                                        if (searchData == null)
                                            searchData = new SearchData();
                                        searchData.Add(new SearchItem {ItemID = newItem.RefItemID, Desc = newItem.Desc, CatCode = newItem.Cat});
                                    }
                                }

                                // seqItemID advances even when this item's insert did not succeed.
                                seqItemID = newItem.RefItemID;

                                // Extra inventory columns are collected into one internal note
                                // line placed right after the item.
                                string note = GetNoteText(item, historyEntry);
                                if (note.Length > 0)
                                {
                                    TransferItemDoc noteItem = GetSollaTroMILItemNoteItem(note);
                                    success = success && ed.LIN_InsertItemIgnoreSplit(leafGroup.ID, seqItemID, ed.NextAvailLinID, noteItem, 0, LinInsertSource.Standard, false);
                                    seqItemID = noteItem.RefItemID;
                                }

                                // Item images become attached image lines in the item's group,
                                // placed after the item and its note. Images with neither a data
                                // file nor inline data are skipped.
                                foreach (ImageDoc image in item.Images)
                                {
                                    TransferItemDoc imageItem = TransferItemDoc.Create();

                                    imageItem.Type = TransferItemType.Image;
                                    imageItem.ItemImage.Desc = image.Description;
                                    imageItem.ItemImage.Type = image.Name;
                                    imageItem.ItemImage.TakenBy = image.TakenBy;
                                    imageItem.ItemImage.DateTaken = image.DateTaken;
                                    imageItem.Attached = true;

                                    string dataFile = image.GetDataFile(false);
                                    if (string.IsNullOrEmpty(dataFile)) // no xss handle
                                    {
                                        if (image.Data == null)
                                            continue;

                                        ed.SetAttachment(imageItem.ItemImage.GetImageFile(true), image.Data);
                                    }
                                    else
                                    {
                                        imageItem.ItemImage.SetImageFile(dataFile);
                                    }
                                    success = success && ed.LIN_InsertItemIgnoreSplit(newItem.RefGrpID, seqItemID, ed.NextAvailLinID, imageItem, 0, LinInsertSource.Standard, false);
                                    seqItemID = imageItem.RefItemID;
                                }
                            }
                        }
                    }

                    #endregion line items
                }

                #region Documents
                // Each document is attached from its data and file name; the returned ordinal is
                // not used afterwards.
                foreach (DocumentDoc document in historyEntry.Documents)
                    ed.AttachedDocs.Add(document.Data, document.FileName, out nextAvailableOrdID);
                #endregion Documents

                // The entry is marked imported even if an insert failed, so CleanUpOldImports
                // below removes it either way.
                historyEntry.Imported = true;
                ed.Changed = true;
            }

            #region Audit
            // Writes a Sync audit entry with the inserted count and total when anything was
            // inserted. Otherwise it removes the earlier Settings entry.
            if (lineItemCount > 0)
                ed.ProjectAuditTrail(AuditType.Sync, lineItemCount.ToString(), ed.QuickLookup.Total, string.Empty, string.Empty, string.Empty);
            else if (ed.AuditEntries.GetLast(out AuditEntryDoc doc) && doc.Type == AuditType.Settings)
                ed.AuditEntries.Remove(doc);
            #endregion
            
            CleanUpOldImports(edPl.ED);

            ed.UIExchange = tempUIExchange;
            if (ed.UIExchange != null && currentDispatcher != null)
            {
                // The grouping-modified notification is queued on the captured dispatcher rather
                // than called directly.
                currentDispatcher.BeginInvoke(new Action(ed.UIExchange.EDCommGroupingStructModified));
            }

            return success;
        }

        [NotNull]
        private static string GetNoteText([NotNull]ItemDoc item, [NotNull]InventoryHistoryEntryDoc inventoryHistoryEntry)
        {
            StringBuilder builder = new StringBuilder();

            if (item.HasReplacementSource)
            {
                string header = inventoryHistoryEntry.HasItemFieldMap
                    ? inventoryHistoryEntry.ItemFieldMap.GetReplacementCostSourceHeader(BaseResourceClass.GetCulture())
                    : RS.COLLABORATION_IMPORT_REPLACEMENT_SOURCE;

                builder.AppendItem(RS.COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE(header ?? string.Empty, item.ReplacementSource ?? string.Empty));
            }

            if (item.HasOriginalCost)
            {
                string header = inventoryHistoryEntry.HasItemFieldMap
                    ? inventoryHistoryEntry.ItemFieldMap.GetOriginalCostHeader(BaseResourceClass.GetCulture())
                    : RS.COLLABORATION_IMPORT_ORIGINAL_COST;

                builder.AppendItem(RS.COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE(header ?? string.Empty, item.OriginalCost.ToString("C")));
            }

            if (item.HasValueAtTimeOfLoss)
            {
                string header = inventoryHistoryEntry.HasItemFieldMap
                    ? inventoryHistoryEntry.ItemFieldMap.GetValueAtTimeOfLossHeader(BaseResourceClass.GetCulture())
                    : RS.COLLABORATION_IMPORT_VALUE_AT_TIME_OF_LOSS;

                builder.AppendItem(RS.COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE(header ?? string.Empty, item.ValueAtTimeOfLoss.ToString("C")));
            }

            if (item.HasPurchasedFrom)
            {
                string header = inventoryHistoryEntry.HasItemFieldMap
                    ? inventoryHistoryEntry.ItemFieldMap.GetPurchasedFromHeader(BaseResourceClass.GetCulture())
                    : RS.COLLABORATION_IMPORT_PURCHASED_FROM;

                builder.AppendItem(RS.COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE(header ?? string.Empty, item.PurchasedFrom ?? string.Empty));
            }

            if (item.HasPurchaseMethod)
            {
                MethodEnum method = item.PurchaseMethod;
                // None adds nothing. A method outside the four handled cases adds its header with
                // an empty value.
                if(method != MethodEnum.None)
                {
                    string describedMethod = string.Empty;
                    switch (method)
                    {
                        case MethodEnum.Cash:
                            describedMethod = RS.XCIMPORT_METHOD_CASH;
                            break;
                        case MethodEnum.Charge:
                            describedMethod = RS.XCIMPORT_METHOD_CHARGE;
                            break;
                        case MethodEnum.Check:
                            describedMethod = RS.XCIMPORT_METHOD_CHECK;
                            break;
                        case MethodEnum.Gift:
                            describedMethod = RS.XCIMPORT_METHOD_GIFT;
                            break;
                    }

                    string header = inventoryHistoryEntry.HasItemFieldMap
                        ? inventoryHistoryEntry.ItemFieldMap.GetMethodHeader(BaseResourceClass.GetCulture())
                        : RS.COLLABORATION_IMPORT_PURCHASE_METHOD;

                    builder.AppendItem(RS.COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE(header ?? string.Empty, describedMethod));
                }
            }

            if (item.HasBusinessUse)
            {
                BusinessUseEnum businessUse = item.BusinessUse;
                // NotSpecified adds nothing. Used and not used map to the yes and no strings.
                if(businessUse != BusinessUseEnum.NotSpecified)
                {
                    string describedUse = string.Empty;
                    switch(businessUse)
                    {
                        case BusinessUseEnum.UsedForBusiness:
                            describedUse = RS.EWD2_YES;
                            break;
                        case BusinessUseEnum.NotUsedForBusiness:
                            describedUse = RS.EWD2_NO;
                            break;
                    }

                    string header = inventoryHistoryEntry.HasItemFieldMap
                        ? inventoryHistoryEntry.ItemFieldMap.GetBusinessUseHeader(BaseResourceClass.GetCulture())
                        : RS.COLLABORATION_IMPORT_BUSINESS_USE;

                    builder.AppendItem(RS.COLLABORATION_IMPORT_COLUMN_NAME_VALUE_NOTE(header ?? string.Empty, describedUse));
                }
            }

            // The result is empty when the item has none of these fields, and then no note line is
            // inserted.
            return builder.ToString();
        }

        /// <summary>
        /// Applies one additional-info response to an existing line item. It inserts the old
        /// summary and the new note as internal note lines, then overwrites description, quantity,
        /// age and reported cost, marks the item skipped and tags the receive date. Finally it adds
        /// new images. Returns true only when the line item could be loaded.
        /// </summary>
        private static bool UpdateItem([NotNull]AddInfoItem item, [NotNull]EstData ed, XWDateTime importDateTime)
        {
            bool alreadyUpdated = false;
            TransferItemDoc trItem = TransferItemDoc.Create();

            //we put a note on it
            if (trItem.GetFromLinObj(ed, item.ID) == ErrorStatus.Success)
            {
                alreadyUpdated = true;
                #region Get Old Note
                string oldItemTextNote = item.OldItemStr;
                if (!string.IsNullOrEmpty(oldItemTextNote))
                    AttachNoteToItem(trItem, ed, oldItemTextNote);
                #endregion Get Old Note

                #region Add new note
                if (!string.IsNullOrEmpty(item.Note))
                    AttachNoteToItem(trItem, ed, item.Note);
                #endregion Add new note

                #region Update Tags / Values
                // A null new description is stored as empty text.
                trItem.Desc = item.NewDescription ?? string.Empty;
                trItem.Qty = item.NewQuantity;
                trItem.Calc = item.NewQuantity.ToString(); // keeping the calc and summary in line here... 

                trItem.Age = item.NewAge;
                trItem.ReportedCost = item.NewCost;
                // Every updated item is marked skipped.
                trItem.Skipped = true;

                Tag colAddlTag = new Tag
                                 {
                                     Name = "Additional Info Date Received",
                                     Type = TagTypeEnum.DateTime,
                                     TagStringValue = Core.Sys.XWDateTime.ToDb(importDateTime)
                                 };
                trItem.Tags.Add(colAddlTag);

                // The modified copy is written back after the note lines have been inserted.
                ed.LIN_ModifyItemNoPLCheck(item.ID, trItem, false, true);
                #endregion Update Tags / Values

                #region Add new images
                if (item.NewImages != null)
                {
                    foreach (ImageData image in item.NewImages)
                    {
                        // Only images with a data path are added. Each one goes after the last
                        // item in the item's attachment set, which is looked up again for each
                        // image.
                        if(!string.IsNullOrEmpty(image.XssPath))
                        {
                            TransferItemDoc imageItem = TransferItemDoc.Create();
                            imageItem.ItemImage = new ItemImageDoc
                                                  {
                                                      Desc = image.Desc,
                                                      Type = image.Name,
                                                      DateTaken = image.DateTaken,
                                                      TakenBy = image.TakenBy
                                                  };
                            imageItem.ItemImage.SetImageFile(image.XssPath);
                            imageItem.Attached = true;

                            int lastItemInAttachmentSet = ed.GetLastItemInAttachmentSet(trItem.RefItemID);

                            ed.LIN_InsertItemIgnoreSplit(trItem.RefGrpID, lastItemInAttachmentSet, ed.NextAvailLinID, imageItem, 0, LinInsertSource.Standard, false);
                        }
                    }
                }
                #endregion Add new images
            }

            return alreadyUpdated;
        }

        /// <summary>
        /// Inserts the note as an attached line right after the given item, in the item's group.
        /// </summary>
        private static void AttachNoteToItem([NotNull]TransferItemDoc trItem, [NotNull]EstData ed, string noteText)
        {
            TransferItemDoc noteItem = GetSollaTroMILItemNoteItem(noteText);
            ed.LIN_InsertItemIgnoreSplit(trItem.RefGrpID, trItem.RefItemID, ed.NextAvailLinID, noteItem, 0, LinInsertSource.Standard, false);
        }

        [NotNull]
        private static TransferItemDoc GetSollaTroMILItemNoteItem(string noteText)
        {
            TransferItemDoc noteItem = TransferItemDoc.Create();
            noteItem.Type = TransferItemType.Note;
            noteItem.ItemNote.Text = noteText ?? string.Empty;
            noteItem.ItemAutoCreated = ItemAutoCreatedType.SollaTroMILItemNote;
            noteItem.ItemNote.InternalNote = true;
            noteItem.Attached = true;
            return noteItem;
        }

        /// <summary>
        /// Updates every item with Imported status across all response docs and marks each doc
        /// imported. It then writes or removes the audit entry, purges imported history and
        /// refreshes the UI. Always returns true.
        /// </summary>
        private static bool ImportAdditionalInfoResponse([NotNull]EstData ed, [NotNull] ImportData data)
        {
            CSEstUIExchange tempUIExchange = ed.UIExchange;
            ed.UIExchange = null;

            int updatedItems = 0;

            ed.ProjectAuditTrail(AuditType.Settings, string.Empty, string.Empty, string.Empty, string.Empty);
            XWDateTime importDateTime = data.ImportDateTime;
            if (data.DocData != null)
                foreach (ImportDocData docData in data.DocData.Where(addData => !(addData == null)))
                {
                    if (docData.Items != null)
                    {
                        // Count uses UpdateItem as its predicate, so each eligible item is updated
                        // once and only items whose line item loaded are counted. Cast requires
                        // every such item to be an AddInfoItem.
                        updatedItems += docData.Items.Where(item => item != null && item.Status == CollabImportStatus.Imported).Cast<AddInfoItem>().Count(item => item != null && UpdateItem(item, ed, importDateTime));
                    }
                    // Docs are marked imported even when none of their items were updated.
                    docData.ImportDoc.Imported = true;
                }

            #region Audit
            if (updatedItems > 0)
                ed.ProjectAuditTrail(AuditType.Resync, updatedItems.ToString(), ed.QuickLookup.Total, string.Empty, string.Empty, string.Empty);
            else if (ed.AuditEntries.GetLast(out AuditEntryDoc doc) && doc.Type == AuditType.Settings)
                ed.AuditEntries.Remove(doc);
            #endregion

            ed.Changed = true;
            CleanUpOldImports(ed);

            // Keeps any exchange attached in the meantime, and otherwise restores the saved one.
            ed.UIExchange = ed.UIExchange ?? tempUIExchange;
            ed.UIExchange?.Refresh(CommunicateMessage.RefreshAll);

            return true;
        }

        /// <summary>
        /// Adds each Imported receipt line to its payment tracker activity, then marks entries
        /// imported, purges them and saves. Within one history entry, lines that share a receipt
        /// Guid share one stored image.
        /// </summary>
        private static void ImportReceipts([NotNull]EstData ed, [NotNull]ImportData data, Action<bool> OnComplete)
        {
            CSEstUIExchange tempUIExchange = ed.UIExchange;
            ed.UIExchange = null;
            // Without payment tracker info, nothing is imported and entries stay unimported, yet
            // the result is still true.
            if (data.PayTrackInfo == null)
            {
                ed.UIExchange = tempUIExchange;
                OnComplete.RunAction(true);
                return;
            }

            foreach (ImportDocData iData in data.DocData)
            {
                ReceiptsHistoryEntryDoc receiptsHistoryEntry = iData.ImportDoc as ReceiptsHistoryEntryDoc;

                if (receiptsHistoryEntry == null)
                    continue;

                // Maps a receipt Guid to the image ID already created for it in this entry, so a
                // receipt covering several items stores its image once. -1 means no image has been
                // created yet.
                Dictionary<string, int> imagedReceipts = new Dictionary<string, int>();

                if (iData.Items != null)
                {
                    foreach (ReceiptItem item in iData.Items.Where(item => item != null && item.Status == CollabImportStatus.Imported))
                    {
                        string rGuid = item.ReceiptGuid;
                        ReceiptDoc receipt = receiptsHistoryEntry.Receipts == null ? null : receiptsHistoryEntry.Receipts.FirstOrDefault(rDoc => rDoc != null && rDoc.Guid == rGuid);
                        int imageID;
                        if (receipt != null && receipt.Guid != null)
                        {
                            if (!imagedReceipts.TryGetValue(receipt.Guid, out imageID))
                                imageID = -1;
                        }
                        else
                        {
                            imageID = -1;
                        }

                        // A line whose receipt Guid is not in the entry's Receipts is skipped, and
                        // the entry is still marked imported.
                        if (receipt != null)
                        {
                            imageID = ImportReceipt(data.PayTrackInfo, ed, receipt, item, imageID);

                            if (receipt.Guid != null)
                                imagedReceipts[receipt.Guid] = imageID;
                        }
                    }
                }

                receiptsHistoryEntry.Imported = true;
            }

            CleanUpOldImports(ed);

            ed.UIExchange = ed.UIExchange ?? tempUIExchange;
            ed.UIExchange?.Refresh(CommunicateMessage.RefreshAll);
            // The estimate is saved before OnComplete runs, and the result is always true.
            SaveAsync(ed, () => OnComplete.RunAction(true));
        }

        /// <summary>
        /// Creates a PTReceiptDoc on the line's activity and adds the receipt image if it is not
        /// stored yet. It then recalculates the actual replacement cost and updates the highlight
        /// and partial flags. Returns the image ID to reuse for the same receipt, or the incoming
        /// ID when the receipt has no image.
        /// </summary>
        private static int ImportReceipt([NotNull]PTInfo ptInfo, [NotNull]EstData estData, [NotNull]ReceiptDoc receipt, [NotNull]ReceiptItem item, int imageID)
        {
            // ARCTax is applied as a fraction. An Amount of 100 with ARCTax 0.07 gives
            // SalesTaxRate 7 and ReceiptTotal 107.00, while SubTotal stays 100.
            PTReceiptDoc newReceipt = new PTReceiptDoc
                                      {
                                          Qty = item.Quantity,
                                          Desc = receipt.Description,
                                          Date = receipt.DatePurchased,
                                          SubTotal = item.Amount, // the pt receipt doc entries are labelled as total due but are really the subtotal; adding in the previous tax causes recalc issues.
                                          SalesTaxRate = item.PTItemAct.ARCTax * 100,
                                          ReceiptTotal = SysMath.Round(item.Amount + (item.Amount * item.PTItemAct.ARCTax), 2),
                                          Note = item.Note ?? string.Empty,
                                          HasImage = !string.IsNullOrEmpty(receipt.FileName),
                                          PTBenefitsWithinCoverage = ptInfo.EstData.Info.PTBenefitsWithinCoverage
                                      };

            if (newReceipt.HasImage)
            {
                // A new image is created only for the first line of a receipt; later lines reuse
                // imageID. Inline data is stored as an attachment; otherwise the receipt's data
                // file is referenced.
                if (imageID < 0)
                {
                    imageID = ptInfo.PaymentTracker.ReceiptImages.NextAvailID;
                    ProjImageDoc tempDoc = new ProjImageDoc
                                           {
                                               ID = imageID,
                                               DateTaken = receipt.DatePurchased,
                                               Type = Path.GetFileNameWithoutExtension(receipt.FileName)
                                           };

                    if (receipt.Data != null)
                        estData.SetAttachment(tempDoc.GetImageFile(true), receipt.Data);
                    else
                        tempDoc.SetImageFile(receipt.GetDataFile(false));
                    ptInfo.PaymentTracker.ReceiptImages.Add(tempDoc);
                }
                newReceipt.ImageID = imageID;
            }

            item.PTItemAct.Receipts.Add(newReceipt);
            // The receipt is added first, so the recalculated cost includes it.
            ptInfo.SetActualReplacementCostFromReceipts(item.PTItemAct.ID);

            // Highlight is set when ARC and ReplacementCost are both above 0; it is never cleared
            // here.
            if (item.PTItemAct.ARC > 0 && item.PTItemAct.ReplacementCost > 0)
                item.PTItemAct.Highlight = true;

            // The activity is partial while its receipted quantity is below its quantity. With a
            // quantity of 5, receipts totalling 3 make it partial and receipts totalling 5 do not.
            item.PTItemAct.IsPartial = SysMath.CompareDoubles(item.PTItemAct.Quantity, item.PTItemAct.Receipts.GetTotalQuantity()) > 0;

            return imageID;
        }
        #endregion

        #region getPreview
        /// <summary>
        /// Renders a notification preview as HTML from the current claim rep, the company header
        /// and the email RTF. The RTF is converted to HTML and its tokens expanded. The
        /// instructions slot holds the resource text inside escaped angle brackets, and the action
        /// link is a no-op script URL.
        /// </summary>
        public static string GetCollaborationPreviewHTML([NotNull]EstData ed, string emailRTF, string adjusterEmail, string lcid)
        {
            ClaimRepDoc claimRepDoc = new ClaimRepDoc();
            FillClaimRepDoc(ed, claimRepDoc, adjusterEmail, lcid);
            CompanyHeaderDoc companyHeaderDoc = new CompanyHeaderDoc();
            FillCompanyHeaderDoc(ed, companyHeaderDoc);

            TokenSerializer tokens = new TokenSerializer(ed, new ProjAmounts(ed, ProjAmountsIgnore.IgnoreNone));
            NotificationRequestDocument doc = new NotificationRequestDocument
                                              (
                                                  companyHeaderDoc,
                                                  claimRepDoc,
                                                  tokens.ConvertTextTokensToString(RtfParser.ConvertToHtml(emailRTF)),
                                                  string.Format("&lt;{0}&gt;", RS.CREATE_COLLABORATION_CARRIER_DEFINED_INSTRUCTIONS),
                                                  "javascript: void(0)",
                                                  "http://www.inventory-signup.example/account/CreateAccount.aspx",
                                                  true
                                              );
            string retVal = doc.GetHtml();
            return retVal;
        }
        #endregion
    }
}
