/*
 * Extension methods on IProjectDoc that copy a project document, answer tag and coverage
 * questions, query the sum items of the embedded price list and the grouping tree of line items,
 * hand out new IDs, append audit entries and renumber line items. Tree queries walk RootGroup
 * depth first through private recursive helpers, visiting a group's own items before its child
 * groups. Most queries are lazy iterators that do their work only as the caller enumerates them.
 * The ID allocators share the counters kept in Info (LastGrpID, LastLinID, LastSumID) and may
 * advance them while probing, and line renumbering likewise resets and advances
 * Info.LastLineNumber. Policy limit methods resolve percent-of and shared-limit references between
 * coverages through the document's Get lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Extensions.ChecklistDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.Extensions.Sketch;
using Jalterel.Core.Project.Extensions.SystemDoc;
using Jalterel.Core.Project.Extensions.XnPackageDoc;
using Jalterel.Core.Project.Extensions.SollaTro;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Extensions.EstimateDoc
{
    /// <summary>
    /// The class keeps no state of its own; every counter it reads or advances lives on the
    /// IProjectDoc passed in, so two calls on the same document see each other's updates.
    /// </summary>
    public static class ProjectDocExtensions
    {
        #region ProjectDocSpecificExtensions

        /// <summary>
        /// The estimate-specific copy runs only when both source and dest are IEstimateDoc; if
        /// either side is a plain project document, the general member-by-member copy runs instead.
        /// </summary>
        public static void CopyTo(this IProjectDoc source, IProjectDoc dest)
        {
            if (source is IEstimateDoc estDoc && dest is IEstimateDoc copyDoc)
            {
                EstimateDocExtensions.CopyTo(estDoc, copyDoc);
            }
            else
            {
                CopyToInternal(source, dest);
            }
        }

        /// <summary>
        /// Scalar fields are assigned directly, while sub-documents are copied through their own
        /// CopyTo into the objects dest already holds, so dest keeps its existing sub-document
        /// instances and only their contents change.
        /// </summary>
        internal static void CopyToInternal(this IProjectDoc source, IProjectDoc dest)
        {
            dest.ProjectDocID = source.ProjectDocID;
            dest.LastInProgressDate = source.LastInProgressDate;
            source.Info.CopyTo(dest.Info);
            source.Adm.CopyTo(dest.Adm);
            source.Prm.CopyTo(dest.Prm);
            source.Contacts.CopyTo(dest.Contacts);
            source.Phases.CopyTo(dest.Phases);
            source.RootGroup.CopyTo(dest.RootGroup);
            source.PersonalRootGroup.CopyTo(dest.PersonalRootGroup);
            dest.HasVisitedEstimateStatus = source.HasVisitedEstimateStatus;
            source.EmbeddedPL.CopyTo(dest.EmbeddedPL);
            source.Images.CopyTo(dest.Images);
            source.XnPackages.CopyTo(dest.XnPackages);
            source.RoofMeasurements.CopyTo(dest.RoofMeasurements);
            source.PropertyMeasurements.CopyTo(dest.PropertyMeasurements);
            source.InteriorMeasurements.CopyTo(dest.InteriorMeasurements);
            source.SketchUnderlayImages.CopyTo(dest.SketchUnderlayImages);
            source.AuditEntries.CopyTo(dest.AuditEntries);
            source.SessionStats.CopyTo(dest.SessionStats);
            source.Attachments.CopyTo(dest.Attachments);
            source.AttachedDocs.CopyTo(dest.AttachedDocs);
            source.XNetInfo.CopyTo(dest.XNetInfo);
            source.CustomFormsInfo.CopyTo(dest.CustomFormsInfo);
            source.QBAccounts.CopyTo(dest.QBAccounts);
            source.PaymentTracker.CopyTo(dest.PaymentTracker);
            source.EstChanges.CopyTo(dest.EstChanges);
            source.LMPayment.CopyTo(dest.LMPayment);
            source.ProjWorkOrders.CopyTo(dest.ProjWorkOrders);
            source.Checklist.CopyTo(dest.Checklist);
            source.ProjReportCols.CopyTo(dest.ProjReportCols);
            source.ClaimInfo.CopyTo(dest.ClaimInfo);
            source.XactInfo.CopyTo(dest.XactInfo);
            source.InspectionAudit.CopyTo(dest.InspectionAudit);
            source.Setting.CopyTo(dest.Setting);
            source.TagReport.CopyTo(dest.TagReport);
            source.ExportRecords.CopyTo(dest.ExportRecords);
            source.SFPurchaseOrder.CopyTo(dest.SFPurchaseOrder);
            source.Forty8HrInspectionDoc.CopyTo(dest.Forty8HrInspectionDoc);
            source.XIDownloadsDoc.CopyTo(dest.XIDownloadsDoc);
            source.CustomItems.CopyTo(dest.CustomItems);
            source.VendorRequests.CopyTo(dest.VendorRequests);
            source.VendorInvoices.CopyTo(dest.VendorInvoices);
            source.RoofsDoc.CopyTo(dest.RoofsDoc);
            source.PriceAdjustments.CopyTo(dest.PriceAdjustments);
            source.BSCBestPractices.CopyTo(dest.BSCBestPractices);
            source.PreviousLossesISO.CopyTo(dest.PreviousLossesISO);
            source.PreviousLossesIxrerio.CopyTo(dest.PreviousLossesIxrerio);
            source.ProjectSnapshots.CopyTo(dest.ProjectSnapshots);
            source.QrData.CopyTo(dest.QrData);
            source.UnfilteredQrData.CopyTo(dest.UnfilteredQrData);
            source.EstFilter.CopyTo(dest.EstFilter);
            source.GTAdjustment.CopyTo(dest.GTAdjustment);
            dest.LastCalculatedGrandTotal = source.LastCalculatedGrandTotal;
            dest.TotalLineItems = source.TotalLineItems;
            dest.DontAskMILReprice = source.DontAskMILReprice;
            source.MSMImport.CopyTo(dest.MSMImport);
            source.RegionSettingsDoc.CopyTo(dest.RegionSettingsDoc);
            source.AppraisalFormDoc.CopyTo(dest.AppraisalFormDoc);
            source.CollabProject.CopyTo(dest.CollabProject);
            source.CustomStatusesContainerDoc.CopyTo(dest.CustomStatusesContainerDoc);
            // ToArray gives dest a new array of its own, so later edits to one document's sketch
            // array do not show in the other; a null source array leaves dest null.
            dest.SketchElement = source.SketchElement?.ToArray();
            dest.OldSketchElement = source.OldSketchElement?.ToArray();
            // Clearing first makes dest end with the source's flags rather than the source's flags
            // added to whatever dest held before.
            dest.Flags.Clear();
            foreach (var item in source.Flags)
                dest.Flags.Add(item);
        }

        /// <summary>
        /// The category document may not exist, in which case the tags passed on are null; the
        /// category code and the price list's NonEnglishBased flag are passed along with them to
        /// CategoryTags.HasTag.
        /// </summary>
        public static bool CategoryHasTag(this IProjectDoc self, string cat, CategoryTag tag)
        {
            self.EmbeddedPL.Categories.Get(cat, out var categoryDoc);
            var tags = categoryDoc?.GetTags();
            return CategoryTags.HasTag(cat, tags, self.EmbeddedPL.NonEnglishBased, tag);
        }

        /// <summary>
        /// Units follow the same pattern: tags come from the embedded price list's units, then the
        /// unit, the NonEnglishBased flag and the wanted tag go to UnitTags.HasTag.
        /// </summary>
        public static bool UnitHasTag(this IProjectDoc self, string unit, UnitTag tag)
        {
            var tags = self.EmbeddedPL.Units.GetTags(unit);
            return UnitTags.HasTag(unit, tags, self.EmbeddedPL.NonEnglishBased, tag);
        }

        public static string GetDefaultUnit(this IProjectDoc self)
        {
            return self.EmbeddedPL.Units.GetDefaultUnit();
        }

        /// <summary>
        /// A category counts as roofing when it carries the RFG tag.
        /// </summary>
        public static bool IsRoofing(this IProjectDoc self, string cat)
        {
            return self.CategoryHasTag(cat, CategoryTag.RFG);
        }

        /// <summary>
        /// The list is cleared first, then each coverage from GetList(false) is followed directly
        /// by the IDs of its additional coverages; e.g. coverages 1 and 2, where 1 has additional
        /// coverage 5, give [1, 5, 2].
        /// </summary>
        public static void FillWithAllCoverages(this IProjectDoc self, CoverageIDList list)
        {
            list.Clear();
            var coverages = self.Adm.CoverageLossInfo.Coverages;

            foreach (var cov in coverages.GetList(false))
            {
                var covID = cov.ID;
                list.Add(covID);

                foreach (var addl in coverages.GetListOfAdditionalCoverages(true, covID))
                {
                    list.Add(addl.ID);
                }
            }
        }

        /// <summary>
        /// Builds pairs of {coverage ID, sublimit ID}, where a sublimit ID of 0 stands for the
        /// coverage itself. A coverage is added only if its ID is in covIDs and its name is among
        /// the CovName values of the coverage print filters, and then all its sublimits follow. A
        /// sublimit of a coverage that did not match is still added when its Feature is one of
        /// those filter names, even if the coverage ID is not in covIDs.
        /// </summary>
        public static void FillWithFilteredSublimits(this IProjectDoc self, SubLimitIDList list, CoverageIDList covIDs)
        {
            list.Clear();
            var coveragePrintFilters = self.Setting.CoverageTypes.CoveragePrintFilters;
            var covNames = new List<string>();
            foreach (var cpf in coveragePrintFilters.Items)
            {
                covNames.Add(cpf.CovName);
            }

            foreach (var cov in self.Adm.CoverageLossInfo.Coverages.GetList(false))
            {
                bool coverageMatches = false;
                if (covIDs.Contains(cov.ID) && covNames.Contains(cov.Name))
                {
                    list.Add(new int[] { cov.ID, 0 });
                    coverageMatches = true;
                }

                // add the sublimits, only if coverage included or sublimit included
                foreach (var subLimit in cov.SubLimits.Items)
                {
                    // Example: filter names Dwelling and Mold, and coverage 3 named Contents in
                    // covIDs with sublimit 7 whose Feature is Mold. Coverage 3 itself is left out
                    // because its name is not a filter name, yet {3, 7} is added through the
                    // Feature match.
                    if (coverageMatches || covNames.Contains(subLimit.Feature))
                    {
                        list.Add(new int[] { cov.ID, subLimit.ID });
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when no coverage has that name; ResolveUnknownCoverageIDs reads 0 as not found
        /// and moves on to its fallbacks.
        /// </summary>
        public static int GetCoverageID(this IProjectDoc self, string covName)
        {
            var cov = self.Adm.CoverageLossInfo.Coverages.GetByName(covName);
            return cov?.ID ?? 0;
        }

        /// <summary>
        /// Returns true with the coverage's additional type only for an existing additional
        /// coverage; otherwise it returns false and the type stays None.
        /// </summary>
        public static bool GetAdditionalCovType(this IProjectDoc self, int covID, out AdditionalCovType addlCovType)
        {
            addlCovType = AdditionalCovType.None;
            self.Get(covID, out ICoverageDoc cov);
            if (cov != null && cov.IsAdditionalCoverage())
            {
                addlCovType = cov.AdditionalCoverageType;
                return true;
            }
            return false;
        }

        /// <summary>
        /// An unknown coverage ID gives 0 rather than an error.
        /// </summary>
        public static double GetPolicyLimitAmount(this IProjectDoc doc, int covID)
        {
            if (!doc.Get(covID, out ICoverageDoc cov))
                return 0;

            return doc.GetPolicyLimitAmount(cov);
        }

        /// <summary>
        /// Returns the amount of the policy limit based on the percentage of another coverage
        /// NOTE: this function will call SysMath.Round to round the number to two decimals
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="cov"></param>
        /// <returns></returns>
        public static double GetPolicyLimitAmount(this IProjectDoc doc, ICoverageDoc cov)
        {
            // A PolicyLimitPercentOfRefID below 1 means PolicyLimit is an absolute amount;
            // otherwise PolicyLimit is read as a percentage of the referenced coverage's resolved
            // limit.
            if (cov.PolicyLimitPercentOfRefID < 1)
                return cov.PolicyLimit;

            // A referenced coverage that does not exist yields 0.
            if (!doc.Get(cov.PolicyLimitPercentOfRefID, out ICoverageDoc refCov))
                return 0;

            // The reference's amount is itself resolved recursively, so a chain of percent-of
            // references multiplies through; e.g. a referenced limit of 200000 and a PolicyLimit
            // of 15 give 200000 * 15 * .01 = 30000.
            return SysMath.Round(doc.GetPolicyLimitAmount(refCov) * cov.PolicyLimit * .01, 2);
        }

        /// <summary>
        /// A null catCode or selCode, or a coverageID without a value, matches anything. div has no
        /// wildcard and must equal item.Div, and only items with FromComponent set are returned.
        /// Items are read by index, with the count taken once when enumeration starts.
        /// </summary>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, string catCode, string selCode, string div, int? coverageID)
        {
            var allItems = doc.EmbeddedPL.SumItems.Items;
            int count = allItems.Count;
            for (int i = 0; i < count; i++)
            {
                var item = allItems[i];
                if (catCode == null || item.Cat == catCode)
                {
                    if (selCode == null || item.Sel == selCode)
                    {
                        if (!coverageID.HasValue || item.CoverageID == coverageID)
                        {
                            if (item.FromComponent && item.Div == div)
                            {
                                yield return item;
                            }
                        }
                    }
                }
                // The early stop assumes sum items are ordered by Cat in ordinal order, so once an
                // item's category sorts after catCode no later item can match; e.g. with catCode
                // "B", reaching an item in "C" ends the scan.
                if (catCode != null && string.CompareOrdinal(item.Cat, catCode) > 0)
                    break;
            }
        }

        /// <summary>
        /// Matching is left to MeetsFilterCriteria, which also reports through endIteration when
        /// the scan can stop. The stop check comes after the yield, so the item that ends the scan
        /// is still returned if it matched. This overload adds a description filter to the one
        /// below.
        /// </summary>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, string desc, string catCode, string selCode, string actCode, int? coverageID, SumType sumType)
        {
            var allItems = doc.EmbeddedPL.SumItems.Items;
            int count = allItems.Count;
            for (int i = 0; i < count; i++)
            {
                var item = allItems[i];
                bool endIteration;
                if (item.MeetsFilterCriteria(desc, catCode, selCode, actCode, coverageID, sumType, out endIteration))
                {
                    yield return item;
                }

                if (endIteration)
                    break;
            }
        }

        /// <summary>
        /// Same scheme as the overload above, without the description filter.
        /// </summary>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, string catCode, string selCode, string actCode, int? coverageID, SumType sumType)
        {
            var allItems = doc.EmbeddedPL.SumItems.Items;
            int count = allItems.Count;
            for (int i = 0; i < count; i++)
            {
                var item = allItems[i];
                bool endIteration;
                if (item.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out endIteration))
                {
                    yield return item;
                }

                if (endIteration)
                    break;
            }
        }

        /// <summary>
        /// Returns the ISumItemDoc found in EstimatingPriceList using the specified parameters
        /// </summary>
        /// <param name="milStoreId"></param>
        /// <param name="milItemID"></param>
        /// <param name="milGroupID"></param>
        /// <param name="doc"></param>
        /// <param name="coverageID"></param>
        /// <returns></returns>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, decimal milStoreId, decimal milItemID, decimal milGroupID, int? coverageID)
        {
            // This overload has no early stop and checks every sum item against the store, item
            // and group IDs and the coverage.
            var allItems = doc.EmbeddedPL.SumItems.Items;
            int count = allItems.Count;
            for (int i = 0; i < count; i++)
            {
                var item = allItems[i];
                if (item.DoesSumItemMatch(milStoreId, milItemID, milGroupID, coverageID))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Yields line items that refer to a summary, and sumID 0 takes every such item regardless
        /// of which sum it points at. With onlySalvageItems set, only references whose SalvageType
        /// is Insured, Salvor or Abandoned are kept, and every other salvage type is dropped.
        /// </summary>
        public static IEnumerable<IItemDoc> GetItemsForSum(this IProjectDoc doc, int sumID, bool onlySalvageItems = false)
        {
            foreach (var item in doc.GetAllLineItems())
            {
                if (item.GetSummaryRef(out var sumRef))
                {
                    if (sumID == 0 || sumRef.SumRef == sumID)
                    {
                        if (!onlySalvageItems)
                        {
                            yield return item;
                        }
                        else
                        {
                            var st = sumRef.SalvageType;
                            if (st == SalvageType.Insured || st == SalvageType.Salvor || st == SalvageType.Abandoned)
                                yield return item;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns all IItemDoc from the doc
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IEnumerable<IItemDoc> GetAllLineItems(this IProjectDoc doc)
        {
            // Line items come back depth first: a group's own SummaryRef items, then those of each
            // child group in turn.
            return doc.RootGroup.GetAllLineItemsHelper();
        }

        /// <summary>
        /// Returns all IGroupingDoc from the doc
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static IEnumerable<IGroupingDoc> GetAllGroups(this IProjectDoc doc)
        {
            // Pre-order walk that starts with RootGroup itself, so the result always holds at
            // least the root.
            return doc.RootGroup.GetAllGroupsHelper();
        }

        /// <summary>
        /// Same pre-order walk over the personal grouping tree, starting at PersonalRootGroup.
        /// </summary>
        public static IEnumerable<IPersonalGroupingDoc> GetAllPersonalGroups(this IProjectDoc doc)
        {
            return doc.PersonalRootGroup.GetAllPersonalGroupsHelper();
        }

        /// <summary>
        /// The root has no parent, so the method returns false at once for it. Otherwise every
        /// group is checked for one whose GroupingItems contains child, and the first one found is
        /// returned. A child that is not in the tree also gives false, with parent null.
        /// </summary>
        public static bool GetParentOfGroupingDoc(this IProjectDoc doc, IGroupingDoc child, out IGroupingDoc parent)
        {
            parent = null;
            if (child == doc.RootGroup)
                return false;

            foreach (var potentialParent in doc.GetAllGroups())
            {
                if (potentialParent.GroupingItems.Contains(child))
                {
                    parent = potentialParent;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same search in the personal tree, where a group's children are held in Items.
        /// </summary>
        public static bool GetParentOfPersonalGroupingDoc(this IProjectDoc doc, IPersonalGroupingDoc child, out IPersonalGroupingDoc parent)
        {
            parent = null;
            if (child == doc.PersonalRootGroup)
                return false;

            foreach (var potentialParent in doc.GetAllPersonalGroups())
            {
                if (potentialParent.Items.Contains(child))
                {
                    parent = potentialParent;
                    return true;
                }
            }
            return false;
        }

        #region Shared Helper Functions

        /// <summary>
        /// Only items of type SummaryRef count as line items, and other item types are skipped. The
        /// walk still descends into every child group, whatever its own items hold.
        /// </summary>
        private static IEnumerable<IItemDoc> GetAllLineItemsHelper(this IGroupingDoc group)
        {
            foreach (var item in group.Items.Items)
            {
                if (item.Type == ItemDocType.SummaryRef)
                    yield return item;
            }

            foreach (var child in group.GroupingItems)
            {
                foreach (var item2 in child.GetAllLineItemsHelper())
                    yield return item2;
            }
        }

        /// <summary>
        /// Yields the group before its descendants, recursing through GroupingItems.
        /// </summary>
        private static IEnumerable<IGroupingDoc> GetAllGroupsHelper(this IGroupingDoc group)
        {
            yield return group;

            foreach (var child in group.GroupingItems)
            {
                foreach (var child2 in child.GetAllGroupsHelper())
                    yield return child2;
            }
        }

        /// <summary>
        /// Personal groups keep their child groups in Items, so recursion goes through that
        /// collection.
        /// </summary>
        private static IEnumerable<IPersonalGroupingDoc> GetAllPersonalGroupsHelper(this IPersonalGroupingDoc group)
        {
            yield return group;

            foreach (var child in group.Items)
            {
                foreach (var child2 in child.GetAllPersonalGroupsHelper())
                    yield return child2;
            }
        }

        #endregion

        /// <summary>
        /// Pairs each SummaryRef item with the group that directly holds it. Groups come in
        /// pre-order, so items appear in the same order as GetAllLineItems.
        /// </summary>
        public static IEnumerable<Tuple<IItemDoc, IGroupingDoc>> GetAllLineItemsWithGroups(this IProjectDoc doc)
        {
            foreach (var group in doc.GetAllGroups())
            {
                foreach (var item in group.Items.Items)
                {
                    if (item.Type == ItemDocType.SummaryRef)
                        yield return Tuple.Create(item, group);
                }
            }
        }

        /// <summary>
        /// Finds the greatest lannera ID among the sum items and then adds one.
        /// </summary>
        /// <returns></returns>
        public static int GetNextAvailLanneraID(this IProjectDoc self)
        {
            // Starting at 0 makes the result 1 when there are no sum items.
            int nextAvailID = 0;

            if (self.EmbeddedPL.SumItems.Items.Count > 0)
            {
                // E.g. LanneraIDs 3, 7 and 4 give a maximum of 7, so 8 is returned; gaps below the
                // maximum are not reused.
                nextAvailID = self.EmbeddedPL.SumItems.Items.Max(x => x.LanneraID);
            }

            return nextAvailID + 1;
        }

        public static int GetNextAvailCmpID(this IProjectDoc self)
        {
            // The components collection's own allocator decides the ID; no Info counter is touched
            // here, unlike the grouping, line and sum allocators.
            return Extensions.ProjDoc.ComponentsDocExtensions.GetNextAvailId(self.EmbeddedPL.Components);
        }

        public static int GetNextAvailSptID(this IProjectDoc self)
        {
            // Supporting-event IDs likewise come from that collection's own allocator, with no
            // Info counter involved.
            return Extensions.ProjDoc.SuppEvent.SuppEventsDocExtensions.GetNextAvailId(self.EmbeddedPL.SupportingEvents);
        }

        /// <summary>
        /// Returns the next available grouping ID in the estimate.
        /// </summary>
        /// <returns></returns>
        public static int GetNextAvailGrpID(this IProjectDoc self)
        {
            // The search starts from the last group ID recorded in Info.
            var id = self.Info.LastGrpID;

            // With a positive counter, up to ten IDs after it are probed, and the first one Get
            // cannot find is returned without being stored back in Info.LastGrpID. E.g. LastGrpID
            // 5 with group 6 free returns 6 and leaves the counter at 5.
            if (id > 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    id++;
                    if (!self.Get(id, out IGroupingDoc temp))
                    {
                        return id;
                    }
                }
            }

            // When all ten probes are taken, id already stands at LastGrpID + 10, so the result is
            // one above the larger of that value and the highest ID in the tree. E.g. LastGrpID 5
            // with groups 6–15 in use gives 21 if the highest group is 20, and 16 if it is 12. A
            // counter of 0 or less skips probing and yields the tree maximum plus one.
            GetHighestGroupingID(self.RootGroup, ref id);
            ++id;

            // Only this fallback path records the new ID in Info.
            self.Info.LastGrpID = id;
            return id;
        }

        /// <summary>
        /// Recursively raises highest to the largest grouping ID found, the root's own ID included;
        /// it never lowers the value passed in.
        /// </summary>
        private static void GetHighestGroupingID(IGroupingDoc doc, ref int highest)
        {
            int groupID = doc.ID;
            if (groupID > highest)
                highest = groupID;
            foreach (IGroupingDoc groupItem in doc.GroupingItems)
            {
                GetHighestGroupingID(groupItem, ref highest);
            }
        }

        /// <summary>
        /// Returns the next available line item ID in the estimate.
        /// </summary>
        /// <returns></returns>
        public static int GetNextAvailLinID(this IProjectDoc self)
        {
            // Works like GetNextAvailGrpID, except that Info.LastLinID is written on every probe,
            // so a free ID found by probing is recorded too. E.g. LastLinID 10 with item 11 taken
            // and 12 free returns 12 and leaves the counter at 12.
            var id = self.Info.LastLinID;

            if (id > 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    id++;
                    self.Info.LastLinID = id;

                    if (!self.Get(id, out IItemDoc temp))
                    {
                        return id;
                    }
                }
            }

            // Fallback: one above the larger of the probed id and the highest item ID anywhere in
            // the tree.
            GetHighestItemID(self.RootGroup, ref id);
            ++id;

            self.Info.LastLinID = id;
            return id;
        }

        /// <summary>
        /// Every item's ID in each group's Items is counted, not only SummaryRef items, and the
        /// recursion covers all child groups.
        /// </summary>
        private static void GetHighestItemID(IGroupingDoc doc, ref int highest)
        {
            if (doc.Items.Items.Count > 0)
            {
                highest = Math.Max(doc.Items.Items.Max(x => x.ID), highest);
            }

            foreach (IGroupingDoc group in doc.GroupingItems)
            {
                GetHighestItemID(group, ref highest);
            }
        }

        /// <summary>
        /// Uses the same ten-step probing as the line allocator. With noChange set, Info.LastSumID
        /// is left untouched on both paths, so repeated calls on an unchanged document return the
        /// same ID.
        /// </summary>
        public static int GetNextAvailSumID(this IProjectDoc self, bool noChange = false)
        {
            int id = self.Info.LastSumID;

            if (id > 0)
            {
                // try 10 starting at the current
                for (int i = 0; i < 10; i++)
                {
                    id++;
                    if (!noChange)
                    {
                        self.Info.LastSumID = id;
                    }
                    if (!self.Get(id, out ISumItemDoc temp))
                    {
                        return id;
                    }
                }
            }

            // After ten taken IDs the probed value is dropped and the sum item collection's own
            // GetNextAvailableId decides, instead of a tree scan as in the group and line
            // allocators.
            id = self.EmbeddedPL.SumItems.GetNextAvailableId();

            if (!noChange)
            {
                self.Info.LastSumID = id;
            }

            return id;
        }

        /// <summary>
        /// Simple helper function that goes through each sum item > sum activities > sum assemblies
        /// returning all sum items with a matching sptID
        /// </summary>
        /// <param name="self"></param>
        /// <param name="sptID"></param>
        /// <returns></returns>
        public static IEnumerable<Tuple<ISumAssemblyDoc, ISumActivityDoc, ISumItemDoc>> GetTupledSumItemsUsingSptID(this IProjectDoc self, int sptID)
        {
            // Each triple gives the assembly first, then its activity and sum item, so one sum
            // item can appear several times when several of its assemblies share the sptID.
            foreach (var sumItem in self.EmbeddedPL.SumItems.Items)
            {
                var sumActs = sumItem.SumActivities;
                foreach (var sumAct in sumActs.Items)
                {
                    var sumAsms = sumAct.SumAssemblies;
                    foreach (var sumAsm in sumAsms.Items)
                    {
                        if (sumAsm.SptRef == sptID)
                        {
                            yield return new Tuple<ISumAssemblyDoc, ISumActivityDoc, ISumItemDoc>(sumAsm, sumAct, sumItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The CoverageID may be unkown and potentially not have been assigned.
        /// This function will resolve what coverageID is appropriate based upon the following:
        /// - knownCovID (if it is non zero, just return and use)
        /// - if knownCovID is 0, determine what we should set the CoverageID using the following:
        ///   1) Check to see if the estimate contains a coverage with the same name
        ///   2) Check to see if the estimate contains a coverage of the same basetype
        ///   3) If we still havent found a matching coverageID, just return the first coverageID we can find, or 0 if we cant find one 
        /// </summary>
        /// <param name="self"></param>
        /// <param name="knownCovID"></param>
        /// <param name="covName"></param>
        /// <param name="covBaseType"></param>
        /// <param name="covID"></param>
        public static void ResolveUnknownCoverageID(this IProjectDoc self, int knownCovID, string covName, CovBaseType covBaseType, out int covID)
        {
            // Passes an empty sublimit name and allowZeroCovID false, so the coverage fallbacks
            // always run, and the sublimit ID is thrown away.
            int subID;
            self.ResolveUnknownCoverageIDs(knownCovID, covName, covBaseType, 0, string.Empty, false, out covID, out subID);
        }

        /// <summary>
        /// The coverage is resolved in this order: a positive known ID as is, then a lookup by
        /// name, then the first coverage of baseType, then the first coverage of any type, and it
        /// ends at 0 only when the document has no coverages. coverage must be non-null when
        /// knownCoverage is 0 or less, and subLimitCoverage must be non-null when
        /// knownSubLimitCoverage is, since their Length is read.
        /// </summary>
        public static void ResolveUnknownCoverageIDs(this IProjectDoc self,
            int knownCoverage, string coverage, CovBaseType baseType,
            int knownSubLimitCoverage, string subLimitCoverage, bool allowZeroCovID,
            out int coverageID, out int subCoverageID)
        {
            coverageID = 0;
            subCoverageID = 0;

            int knownCov = knownCoverage;
            if (knownCoverage > 0)
            {
                coverageID = knownCov;
            }
            else
            {
                // With allowZeroCovID set and an empty name, the known value itself (0 or
                // negative) is returned at once. Both the coverage fallbacks and the sublimit
                // resolution are skipped, so subCoverageID stays 0.
                if (allowZeroCovID && coverageID == 0 && coverage.Length == 0)
                {
                    coverageID = knownCov;
                    return;
                }
                else
                {
                    string covName = coverage;
                    if (coverage.Length > 0)
                    {
                        int foundCovID = self.GetCoverageID(covName);
                        if (foundCovID != 0)
                        {
                            coverageID = foundCovID;
                        }
                    }
                }
            }

            // E.g. knownCoverage 0 and a name that matches no coverage: GetFirstID(baseType) is
            // tried, and if that also gives 0, GetFirstID(null) takes any coverage.
            if (coverageID == 0)
            {
                coverageID = self.Adm.CoverageLossInfo.Coverages.GetFirstID(baseType, false);
            }

            if (coverageID == 0)
            {
                coverageID = self.Adm.CoverageLossInfo.Coverages.GetFirstID(null, false);
            }

            // handle sublimits
            int knownSubLimitCov = knownSubLimitCoverage;
            // A positive known sublimit ID is used directly. Otherwise the sublimit is looked up
            // by name under the resolved coverage, and it stays 0 when no coverage was resolved or
            // the name is empty.
            if (knownSubLimitCov > 0)
            {
                subCoverageID = knownSubLimitCov;
            }
            else
            {
                var subLimitCov = subLimitCoverage;
                if (coverageID != 0 && subLimitCov.Length > 0)
                {
                    // The Get result is not checked. A resolved ID that names no coverage leaves
                    // cov null, and then no sublimit is found. A known coverage ID is passed
                    // through as given, without checking that it exists.
                    self.Get(coverageID, out ICoverageDoc cov);
                    var subCov = cov?.SubLimits.Get(subLimitCov);
                    if (subCov != null)
                    {
                        subCoverageID = subCov.ID;
                    }
                }
            }
        }

        /// <summary>
        /// A negative tolNum returns recons for every TOL number. Each triple also carries the
        /// owning recons collection and sum item.
        /// </summary>
        public static IEnumerable<Tuple<IPCAReconDoc, IPCAReconsDoc, ISumItemDoc>> GetPCAReconDocs(this IProjectDoc self, int tolNum)
        {
            foreach (var sumItem in self.EmbeddedPL.SumItems.Items)
            {
                foreach (var recon in sumItem.PCARecons.Items)
                {
                    if (tolNum < 0 || tolNum == recon.TOLNum)
                    {
                        yield return Tuple.Create(recon, sumItem.PCARecons, sumItem);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when no combined coverage has that ID.
        /// </summary>
        public static double GetCombinedCoveragePolicyLimit(this IProjectDoc self, int combinedCovID)
        {
            if (!self.Get(combinedCovID, out ICombinedCoverageDoc combinedCov))
                return 0;

            return combinedCov.PolicyLimit;
        }

        /// <summary>
        /// Returns 0 when the item does not exist or is not a summary reference.
        /// </summary>
        public static int GetSumIDFromLinID(this IProjectDoc self, int itemID)
        {
            if (!self.Get(itemID, out IItemDoc item))
                return 0;

            if (item.GetSummaryRef(out var sumRef))
            {
                return sumRef.SumRef;
            }

            return 0;
        }

        /// <summary>
        /// Stops at the first assembly whose CmpRef matches, searching in sum item, activity,
        /// assembly order; sumAsm is null whenever false is returned.
        /// </summary>
        public static bool GetFirstSumAsmUsingCmp(this IProjectDoc self, int cmpID, out ISumAssemblyDoc sumAsm)
        {
            sumAsm = null;
            foreach (var sumItem in self.EmbeddedPL.SumItems.Items)
            {
                foreach (var act in sumItem.SumActivities.Items)
                {
                    foreach (var sa in act.SumAssemblies.Items)
                    {
                        if (sa.CmpRef == cmpID)
                        {
                            sumAsm = sa;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The after amount is derived from the entry before it plus offset, instead of being
        /// passed in. The entry is added to AuditEntries.Items before GetBeforeAmt runs over that
        /// collection, and AfterAmt is set last from its result; e.g. a before amount of 1200 and
        /// an offset of -200 give 1000.
        /// </summary>
        public static void ProjectAuditTrailOffset(this IProjectDoc self, AuditType type, string notes,
            string userID, string userName, double offset, string platForm, string xnAddress,
            string extra1 = "", string extra2 = "", string extra3 = "")
        {
            var item = self.AuditEntries.CreateItem();
            item.Time = DateTime.UtcNow;
            item.UserID = userID;
            item.UserName = userName;
            item.Type = type;
            item.Note = notes;
            item.Extra1 = extra1;
            item.Extra2 = extra2;
            item.Extra3 = extra3;
            // SessionNum points at the last entry in SessionStats, so it is -1 when no session has
            // been recorded; the other two audit methods number their entries the same way.
            item.SessionNum = self.SessionStats.Items.Count - 1;
            item.JalterelPlatform = platForm;
            item.XnAddress = xnAddress;
            self.AuditEntries.Items.Add(item);

            item.AfterAmt = item.GetBeforeAmt(self.AuditEntries) + offset;
        }

        /// <summary>
        /// The total and line count given by the caller are stored directly as the after values.
        /// Unlike ProjectAuditTrailOffset, this method sets XID and AfterItemCount and derives
        /// nothing from earlier entries.
        /// </summary>
        public static void ProjectAuditTrail(this IProjectDoc self, AuditType type, string notes,
            string userID, string userName, string XID, double totalEst, int itemCount, string platForm, string xnAddress,
            string extra1, string extra2, string extra3)
        {
            var item = self.AuditEntries.CreateItem();
            item.Time = DateTime.UtcNow;
            item.UserID = userID;
            item.XID = XID;
            item.UserName = userName;
            item.AfterAmt = totalEst;
            item.Type = type;
            item.Note = notes;
            item.AfterItemCount = itemCount;
            item.Extra1 = extra1;
            item.Extra2 = extra2;
            item.Extra3 = extra3;
            item.SessionNum = self.SessionStats.Items.Count - 1;
            item.JalterelPlatform = platForm;
            item.XnAddress = xnAddress;
            self.AuditEntries.Items.Add(item);
        }

        // Use this helper function for when you dont have access to an existing doc, but you have the strings we need
        public static void ProjectAuditTrailFromTo(this IProjectDoc self, AuditType type,
            string from, string to, string userID, string userName, string xid, double totalEst, string notes, int itemCount,
            string platForm, string xnAddress, string extra1 = "", string extra2 = "", string extra3 = "")
        {
            // Like ProjectAuditTrail, but it also records the From and To text, and it appends
            // through AuditEntries.Add rather than adding to Items directly.
            var item = self.AuditEntries.CreateItem();
            item.Time = DateTime.UtcNow;
            item.UserID = userID;
            item.UserName = userName;
            item.XID = xid;
            item.AfterAmt = totalEst;
            item.Type = type;
            item.From = from;
            item.To = to;
            item.Note = notes;
            item.AfterItemCount = itemCount;
            item.Extra1 = extra1;
            item.Extra2 = extra2;
            item.Extra3 = extra3;
            item.SessionNum = self.SessionStats.Items.Count - 1;
            item.JalterelPlatform = platForm;
            item.XnAddress = xnAddress;
            self.AuditEntries.Add(item);
        }

        /// <summary>
        /// Walks the whole tree from RootGroup. Every item type is considered, not only SummaryRef,
        /// and an item is yielded with its image only when GetImage finds one.
        /// </summary>
        public static IEnumerable<Tuple<IItemDoc, IItemImageDoc>> GetImageItems(this IProjectDoc self)
        {
            return self.GetImageItems(self.RootGroup);
        }

        private static IEnumerable<Tuple<IItemDoc, IItemImageDoc>> GetImageItems(this IProjectDoc self, IGroupingDoc grp)
        {
            foreach (var item in grp.Items.Items)
            {
                if (item.GetImage(out var itemImage))
                {
                    yield return Tuple.Create(item, itemImage);
                }
            }

            foreach (var subGrp in grp.GroupingItems)
            {
                foreach (var tupItemItemImage in GetImageItems(self, subGrp))
                    yield return tupItemItemImage;
            }
        }

        /// <summary>
        /// Runs the empty-method cleanup on each of the seven fixed contact roles in turn.
        /// </summary>
        public static void RemoveEmptyContactMethods(this IProjectDoc self)
        {
            self.Contacts.Client.RemoveEmptyContactMethods();
            self.Contacts.ClaimRep.RemoveEmptyContactMethods();
            self.Contacts.Estimator.RemoveEmptyContactMethods();
            self.Contacts.PropertyContact.RemoveEmptyContactMethods();
            self.Contacts.SalesRep.RemoveEmptyContactMethods();
            self.Contacts.Contractor.RemoveEmptyContactMethods();
            self.Contacts.Reference.RemoveEmptyContactMethods();

        }

        /// <summary>
        /// Spins through all the sum items and sum assemblies in the estimating price list and returns 
        /// all that exist containing the specified cmpID.
        /// Sum items and the name of the activities are returned since the component does not have the sumID it is in
        /// Pass in -1 to return all the sum items and act names
        /// </summary>
        /// <param name="self"></param>
        /// <param name="cmpID"></param>
        /// <returns></returns>
        public static List<Tuple<int, string>> GetSumsActsUsingCmp(this IProjectDoc self, int cmpID)
        {
            // Any negative cmpID, not only -1, lists every activity. Otherwise an activity is
            // listed once when at least one of its assemblies uses the component, so a sum ID
            // appears once for each matching activity.
            var sums = new List<Tuple<int, string>>();
            foreach (var sumItem in self.EmbeddedPL.SumItems.Items)
            {
                foreach (var act in sumItem.SumActivities.Items)
                {
                    if (cmpID < 0)
                    {
                        sums.Add(Tuple.Create(sumItem.ID, act.Act));
                    }
                    else if (act.SumAssemblies.Items.Any(sumAsm => sumAsm.CmpRef == cmpID))
                    {
                        sums.Add(Tuple.Create(sumItem.ID, act.Act));
                    }
                }
            }
            return sums;
        }

        /// <summary>
        /// Returns a dictionary containing all coverage IDs and their base types
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static SysSortedList<int, CovBaseType> GetCoverageIDsAndTypes(this IProjectDoc self)
        {
            // Coverages are walked as in FillWithAllCoverages, each one followed by its additional
            // coverages, with every ID mapped to its base type.
            var sortedList = new SysSortedList<int, CovBaseType>();
            var coverages = self.Adm.CoverageLossInfo.Coverages;

            foreach (var cov in coverages.GetList(false))
            {
                var covID = cov.ID;
                sortedList[covID] = cov.Type;

                foreach (var addl in coverages.GetListOfAdditionalCoverages(true, covID))
                {
                    sortedList[addl.ID] = addl.Type;
                }
            }

            return sortedList;
        }

        /// <summary>
        /// Prefers the first coverage with base type Structural, then the first coverage of any kind.
        /// With no coverages it returns 1, not 0.
        /// </summary>
        public static int OLD_GetCoverageForPermitsOrFees(this IProjectDoc self)
        {
            var covDoc = self.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault(x => x.Type == CovBaseType.Structural);
            if (covDoc != null)
            {
                return covDoc.ID;
            }

            covDoc = self.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
            return covDoc?.ID ?? 1;
        }

        /// <summary>
        /// An unknown coverage ID yields 0.
        /// </summary>
        public static double GetPolicyLimit(this IProjectDoc self, int covID)
        {
            if (!self.Get(covID, out ICoverageDoc cov))
                return 0;

            return self.GetPolicyLimit(cov);
        }

        public static double GetPolicyLimit(this IProjectDoc self, ICoverageDoc cov)
        {
            // An additional coverage subject to its primary's limit takes the associated
            // coverage's limit, and any other coverage takes the one named by SharedLimitRefID.
            // Only this one reference is followed: the referenced coverage's own shared-limit
            // reference is not followed, though its percent-of reference is, through
            // GetPolicyLimitAmount.
            int refID = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ? cov.AssociatedCoverageID : cov.SharedLimitRefID;

            // if there is no shared coverage, then just return the coverages policy limit
            if (refID == 0)
                return self.GetPolicyLimitAmount(cov);

            // A reference to a coverage that does not exist gives 0.
            if (!self.Get(refID, out ICoverageDoc primaryCoverage))
                return 0;

            return self.GetPolicyLimitAmount(primaryCoverage);
        }

        /// <summary>
        /// Returns the pooled limit amount and the ID of the pool's owning coverage, plus the IDs
        /// of the other coverages drawing on that pool. null comes back for an additional coverage
        /// not subject to its primary's limit, or when the referenced primary does not exist.
        /// </summary>
        public static SharedPolicyLimitCovList GetCovsSharingPolicyLimitWith(this IProjectDoc self, ICoverageDoc cov)
        {
            int covID = cov.ID;
            SharedPolicyLimitCovList list;
            int refID;

            if (cov.IsAdditionalCoverage())
            {
                refID = cov.AssociatedCoverageID;

                if (cov.AdditionalCoverageSubjectToPrimaryCoverageLimit == false || !self.Get(refID, out ICoverageDoc associatedCov))
                {
                    return null;
                }

                // For an additional coverage the pool is the associated primary's resolved limit.
                // The list holds the primary and the other additional coverages subject to it,
                // with the coverage's own ID removed.
                list = new SharedPolicyLimitCovList(self.GetPolicyLimitAmount(associatedCov), refID);
                list.Add(refID);

                if (self.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(refID, out var addlCovs))
                {
                    // just in case
                    addlCovs.Remove(cov.ID);
                    list.AddRange(addlCovs);
                }

                return list;
            }

            // A coverage with no shared reference owns its pool, so its own ID is not added; the
            // list gets only the additional coverages subject to its limit and the coverages that
            // point at it.
            if (cov.SharedLimitRefID == 0)
            {
                refID = cov.ID;
                list = new SharedPolicyLimitCovList(self.GetPolicyLimitAmount(cov), refID);
            }
            else
            {
                refID = cov.SharedLimitRefID;
                if (!self.Get(refID, out ICoverageDoc primaryCoverage))
                {
                    return null;
                }

                list = new SharedPolicyLimitCovList(self.GetPolicyLimitAmount(primaryCoverage), refID);
                list.Add(refID);
            }

            // The out list is null-checked, because a true result here does not alone guarantee a
            // list to add.
            if (self.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(refID, out var addlCovForPrimary) && addlCovForPrimary != null)
            {
                list.AddRange(addlCovForPrimary);
            }

            // Example: coverage 1 with limit 100000, and coverages 2 and 3 both with
            // SharedLimitRefID 1. For coverage 2, refID is 1 and the amount is 100000. The list
            // gets 1, then any additional coverages subject to 1's limit, then 3 from this scan,
            // while 2 itself is skipped.
            foreach (var potentialInheritor in self.Adm.CoverageLossInfo.Coverages.GetList(false))
            {
                if (potentialInheritor.SharedLimitRefID == refID && potentialInheritor.ID != covID)
                {
                    list.Add(potentialInheritor.ID);
                }
            }

            return list;
        }

        public static bool ItemImagesExist(this IProjectDoc self)
        {
            return self.RootGroup.ItemImagesExist();
        }

        public static bool RemoveSupportingEvent(this IProjectDoc self, int id)
        {
            return self.EmbeddedPL.SupportingEvents.Remove(id);
        }

        public static bool RemoveComponent(this IProjectDoc self, int id)
        {
            return self.EmbeddedPL.Components.Remove(id);
        }

        /// <summary>
        /// Only line numbers are renumbered; group, line and sum IDs stay as they are.
        /// </summary>
        public static void Resequence(this IProjectDoc self)
        {
            self.ResequenceLineNumbers();
        }

        public static void ResequenceLineNumbers(this IProjectDoc self)
        {
            // Line numbers up to the highest one already tied to a paid ACV line in a deferred
            // payment snapshot must stay fixed. The floor is 0 unless LastGenerated is set and at
            // least one payment exists.
            var paymentTrackerDoc = self.PaymentTracker;
            // We need to keep the old line numbers that are associated to current payments  
            var minumumExistingItemIdNumber = paymentTrackerDoc.LastGenerated.HasValue && paymentTrackerDoc.Payments.Items.Count > 0 ? GetPaymentTrackerHighestItemID(self) : 0;

            // LastLineNumber restarts at the floor, so new numbers continue just above it.
            self.Info.LastLineNumber = minumumExistingItemIdNumber;
            ResequenceLineNumbers(self, self.RootGroup, minumumExistingItemIdNumber);
        }

        private static void ResequenceLineNumbers(this IProjectDoc self, IGroupingDoc grp, int minimumID)
        {
            foreach (var item in grp.Items.Items)
            {
                if (item.Type == ItemDocType.SummaryRef)
                {
                    item.GetSummaryRef(out var lineRef);
                    // Only items numbered above the floor are renumbered, in depth-first tree
                    // order; e.g. floor 4 and current numbers 2, 5, 9, 3 become 2, 5, 6, 3.
                    if (lineRef.LineNumber > minimumID)
                    {
                        lineRef.LineNumber = ++self.Info.LastLineNumber;                        
                    }                   
                }
            }

            foreach (var subGrp in grp.GroupingItems)
            {
                self.ResequenceLineNumbers(subGrp, minimumID);
            }
        }

        /// <summary>
        /// Only ACV_RCDeferred payments are scanned, and those without a snapshot or worksheet are
        /// skipped. The result is the largest line number among activities marked ACVPaid. Line
        /// numbers arrive as text, so values that do not parse as integers are ignored, and the
        /// result is 0 when nothing qualifies; e.g. paid activities on lines "12", "7" and "A" give
        /// 12.
        /// </summary>
        public static int GetPaymentTrackerHighestItemID(this IProjectDoc self)
        {
            var maxNumber = 0;
            
            foreach (var payment in self.PaymentTracker.Payments.Items.Where(ptPaymentDoc=> ptPaymentDoc.PaymentType == PTPaymentType.ACV_RCDeferred))
            {
                var ptSnapshot = payment.PaymentTrackerSnapShot;
                if (ptSnapshot == null)
                    continue;

                if (ptSnapshot.Worksheet == null)
                    continue;

                foreach (var header in ptSnapshot.Worksheet.Items)
                {
                    foreach (var item in header.Items)
                    {
                        var paymentTrackerItemActivities = item.Items.Where(paymentTrackerItemActivity => paymentTrackerItemActivity.ACVPaid);
                        foreach (var paymentTrackerItemActivity in paymentTrackerItemActivities)
                        {
                            if (int.TryParse(paymentTrackerItemActivity.LineNumber(item), out var lineNumber))
                            {
                                maxNumber = maxNumber > lineNumber ? maxNumber : lineNumber;                                
                            }
                        }
                    }
                }
            }

            return maxNumber;
        }

        #endregion //ProjectDocSpecificExtensions
    }
}
