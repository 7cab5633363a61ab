/*
 * Extension methods on IProjectDoc that read and maintain an estimate document. They cover tag
 * lookups against the embedded price list, coverage and policy-limit resolution, filtered walks
 * over summary items, and walks over line items and groups through the group tree. They also
 * allocate new IDs, append audit entries and renumber lines. Groups and line items are found by
 * recursive depth-first walks that start at RootGroup. The ID allocators read the cached Last*ID
 * counters in Info and, in most paths, write them back so later calls continue from the last ID
 * issued. Line renumbering starts above the highest line number already paid as ACV in deferred
 * payment-tracker snapshots, so those printed numbers do not move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.ProjDoc.SuppEvent;
using Jalterel.Core.Project.Resequence;

namespace Jalterel.Core.Project.Extensions.EstimateDoc
{
    public static class ProjectDocExtensions
    {
        #region Category and Unit processing
        /// <summary>
        /// Checks a category code against a tag. When the category lookup finds nothing, `?.`
        /// passes null tags, but CategoryTags.HasTag still receives the raw code and the price
        /// list's NonEnglishBased flag.
        /// </summary>
        public static bool CategoryHasTag(this IProjectDoc self, string cat, CategoryTag tag)
        {
            self.EmbeddedPL.Categories.Get(cat, out var category);

            return CategoryTags.HasTag(cat, category?.GetTags(), self.EmbeddedPL.NonEnglishBased, tag);
        }
        /// <summary>
        /// Checks a unit code against a tag, reading the unit's tags from the embedded price list
        /// and passing the NonEnglishBased flag along with them.
        /// </summary>
        public static bool UnitHasTag(this IProjectDoc self, string unit, UnitTag tag)
        {
            return UnitTags.HasTag(unit, self.EmbeddedPL.Units.GetTags(unit), self.EmbeddedPL.NonEnglishBased, tag);
        }

        public static string GetDefaultUnit(this IProjectDoc self)
        {
            return self.EmbeddedPL.Units.GetDefaultUnit(self.EmbeddedPL.NonEnglishBased);
        }

        /// <summary>
        /// Looks up the tags of the associated Category and returns a boolean value indicating if the cat is Roofing.
        /// </summary>
        public static bool IsRoofing(this IProjectDoc self, string cat)
        {
            return self.CategoryHasTag(cat, CategoryTag.Roofing);
        }
        #endregion

        #region Coverage processing
        /// <summary>
        /// Returns 0 when no coverage has this name. ResolveUnknownCoverageIDs treats 0 as "not
        /// found" and moves on to its fallbacks.
        /// </summary>
        public static int GetCoverageID(this IProjectDoc self, string covName)
        {
            var coverage = self.Adm.CoverageLossInfo.Coverages.GetByName(covName);

            return coverage?.ID ?? 0;
        }

        /// <summary>
        /// Follows the try pattern. The out value is set to Unknown first so it is defined when the
        /// method returns false. It returns true only when the coverage exists and is an additional
        /// coverage.
        /// </summary>
        public static bool GetAdditionalCovType(this IProjectDoc self, int covID, out AdditionalCovType addlCovType)
        {
            addlCovType = AdditionalCovType.Unknown;

            self.Get(covID, out var coverage);

            if (coverage != null && coverage.IsAdditionalCoverage())
            {
                addlCovType = coverage.AdditionalCoverageType;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves a coverage's limit to an amount. A PolicyLimitPercentOfRefID below 1 means
        /// PolicyLimit is already an absolute amount. Otherwise PolicyLimit is a percentage of the
        /// referenced coverage's limit, which is resolved recursively, so chains of percentage
        /// references work. A missing reference yields 0.
        /// </summary>
        public static double GetPolicyLimitAmount(this IProjectDoc doc, ICoverageDoc cov)
        {
            if (cov.PolicyLimitPercentOfRefID < 1)
            {
                return cov.PolicyLimit;
            }

            if (!doc.Get(cov.PolicyLimitPercentOfRefID, out var primaryCov))
            {
                return 0d;
            }

            // Worked example: the referenced coverage resolves to 200000 and this coverage's
            // PolicyLimit is 15, so 200000 * 15 * 0.01 = 30000, rounded to two decimal places.
            return SysMath.Round(GetPolicyLimitAmount(doc, primaryCov) * cov.PolicyLimit * 0.01, 2);
        }
        #endregion

        #region Get Summary/Line items
        /// <summary>
        /// Returns an enumerable list of any sum items that match the supplied criteria
        /// Pass in a null for catCode or selCode to return a list containing all the Sums with that Act Code
        /// </summary>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, string catCode, string selCode, string div, int? coverageID)
        {
            // Null catCode, selCode or coverageID act as wildcards. Div is always compared, so a
            // null div matches only items whose Div is null. Only items with FromComponent set are
            // returned.
            foreach (var item in doc.EmbeddedPL.SumItems.Items)
            {
                // cat, sel and coverage are optional
                if ((catCode == null || item.Cat == catCode)
                    && (selCode == null || item.Sel == selCode)
                    && (coverageID == null || item.CoverageID == coverageID)
                    && item.FromComponent && item.Div == div)
                {
                    yield return item;
                }

                // since list is sorted, we can early terminate
                if (catCode != null && string.CompareOrdinal(item.Cat, catCode) > 0)
                {
                    // This stop relies on the items being ordered ordinally by Cat. Once an item's
                    // Cat sorts after catCode, no later item can match. The check runs after the
                    // yield, so the last matching item is still returned.
                    break;
                }
            }
        }

        /// <summary>
        /// To filter sums items based on arguments in <paramref name="desc"/>, <paramref name="catCode"/>, <paramref name="selCode"/>, <paramref name="actCode"/>, <paramref name="coverageID"/> and <paramref name="sumType"/>.
        /// </summary>
        /// <returns> Returns list of <see cref="ISumItemDoc"/> object</returns>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, string desc, string catCode, string selCode, string actCode, int? coverageID, SumType sumType)
        {
            foreach (var item in doc.EmbeddedPL.SumItems.Items)
            {
                // Matching and the early-stop decision are both delegated to MeetsFilterCriteria.
                // endIteration is tested after the possible yield, so an item that both matches
                // and signals the stop is still returned.
                if (item.MeetsFilterCriteria(desc, catCode, selCode, actCode, coverageID, sumType, out var endIteration))
                {
                    yield return item;
                }

                if (endIteration) { break; }
            }
        }

        /// <summary>
        /// To filter sums items based on arguments in <paramref name="catCode"/>, <paramref name="selCode"/>, <paramref name="actCode"/>, <paramref name="coverageID"/> and <paramref name="sumType"/>.
        /// </summary>
        /// <returns> Returns list of <see cref="ISumItemDoc"/> object</returns>
        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, string catCode, string selCode, string actCode, int? coverageID, SumType sumType)
        {
            foreach (var item in doc.EmbeddedPL.SumItems.Items)
            {
                // Same as the overload above but without the description filter; the stop signal
                // again comes from MeetsFilterCriteria.
                if (item.MeetsFilterCriteria(catCode, selCode, actCode, coverageID, sumType, out var endIteration))
                {
                    yield return item;
                }

                if (endIteration) { break; }
            }
        }

        public static IEnumerable<ISumItemDoc> GetSumItems(this IProjectDoc doc, decimal milStoreId, decimal milItemID, decimal milGroupID, int? coverageID)
        {
            // No early exit: every sum item is tested against the three mil IDs and the coverage
            // through DoesSumItemMatch.
            foreach (var item in doc.EmbeddedPL.SumItems.Items)
            {
                if (item.DoesSumItemMatch(milStoreId, milItemID, milGroupID, coverageID))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// A sumID of 0 returns every summary-ref line item in the tree; any other value keeps only
        /// items whose SumRef equals it. With onlySalvageItems set, only the salvage types listed
        /// below pass.
        /// </summary>
        public static IEnumerable<IItemDoc> GetItemsForSum(this IProjectDoc doc, int sumID, bool onlySalvageItems = false)
        {
            foreach (var item in doc.GetAllLineItems())
            {
                if (item.GetSummaryRef(out var summaryRef))
                {
                    if (sumID == 0 || (summaryRef.SumRef == sumID))
                    {
                        if (!onlySalvageItems)
                        {
                            yield return item;
                        }
                        else
                        {
                            // Only the Insured, Salvor and Abandoned salvage types are yielded;
                            // every other SalvageType value is skipped silently.
                            switch (summaryRef.SalvageType)
                            {
                                case SalvageType.Insured:
                                case SalvageType.Salvor:
                                case SalvageType.Abandoned:
                                    yield return item;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Enumerable of all line items
        /// </summary>
        public static IEnumerable<IItemDoc> GetAllLineItems(this IProjectDoc doc)
        {
            // Depth-first: a group's own items come before those of its child groups, in
            // collection order.
            return GetAllLineItemsHelper(doc.RootGroup);
        }

        /// <summary>
        /// Enumerable of all groups
        /// </summary>
        public static IEnumerable<IGroupingDoc> GetAllGroups(this IProjectDoc doc)
        {
            // Pre-order listing that includes RootGroup itself as the first element.
            return GetAllGroupsHelper(doc.RootGroup);
        }

        /// <summary>
        /// Get the parent of the supplied child
        /// </summary>
        public static bool GetParentOfGroupingDoc(this IProjectDoc doc, IGroupingDoc child, out IGroupingDoc parent)
        {
            // Finds the parent by scanning every group's children, so the cost grows with the size
            // of the tree. The root has no parent and returns false straight away.
            parent = null;

            if (child == doc.RootGroup) { return false; }

            foreach (var group in doc.GetAllGroups())
            {
                if (group.GroupingItems.Contains(child))
                {
                    parent = group;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only items of type SummaryRef count as line items here; other item types in the group
        /// are never yielded.
        /// </summary>
        private static IEnumerable<IItemDoc> GetAllLineItemsHelper(IGroupingDoc group)
        {
            foreach (var item in group.Items.Items)
            {
                if (item.Type == ItemDocType.SummaryRef)
                {
                    yield return item;
                }
            }

            foreach (var grp in group.GroupingItems)
            {
                foreach (var item in GetAllLineItemsHelper(grp))
                {
                    yield return item;
                }
            }
        }

        private static IEnumerable<IGroupingDoc> GetAllGroupsHelper(IGroupingDoc group)
        {
            // The group itself is yielded before any of its descendants.
            yield return group;

            foreach (var grp in group.GroupingItems)
            {
                foreach (var item in GetAllGroupsHelper(grp))
                {
                    yield return item;
                }
            }
        }
        #endregion

        #region Get Next Available methods
        /// <summary>
        /// Computes the highest LanneraID plus 1, with no cached counter. An empty list gives 1;
        /// items with LanneraIDs 3 and 7 give 8.
        /// </summary>
        public static int GetNextAvailLanneraID(this IProjectDoc self)
        {
            var lanneraID = 0;

            if (self.EmbeddedPL.SumItems.Items.Count > 0)
            {
                lanneraID = self.EmbeddedPL.SumItems.Items.Max(x => x.LanneraID);
            }

            return ++lanneraID;
        }

        public static int GetNextAvailCmpID(this IProjectDoc self)
        {
            return self.EmbeddedPL.Components.GetNextAvailId();
        }

        public static int GetNextAvailSptID(this IProjectDoc self)
        {
            return self.EmbeddedPL.SupportingEvents.GetNextAvailId();
        }

        public static int GetNextAvailGrpID(this IProjectDoc self)
        {
            // Fast path: probes up to 10 IDs after the cached LastGrpID and returns the first one
            // no group uses. For example, LastGrpID 5 with groups 6 and 7 taken returns 8. This
            // path leaves LastGrpID unchanged.
            var id = self.Info.LastGrpID;

            if (id > 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    id++;

                    if (!self.Get(id, out IGroupingDoc _))
                    {
                        return id;
                    }
                }
            }

            // Fallback when LastGrpID is 0 or all 10 probes were taken. id already holds the last
            // probed value and is only raised by the tree walk, so the result is the larger of the
            // two plus 1; it is stored as the new LastGrpID.
            GetHighestGroupingID(self.RootGroup, ref id);
            id++;
            self.Info.LastGrpID = id;

            return id;
        }

        /// <summary>
        /// Pre-order walk that only ever raises `highest`, never lowers it, so the caller's
        /// starting value acts as a floor.
        /// </summary>
        private static void GetHighestGroupingID(IGroupingDoc doc, ref int highest)
        {
            var id = doc.ID;

            if (id > highest)
            {
                highest = id;
            }

            foreach (var grp in doc.GroupingItems)
            {
                GetHighestGroupingID(grp, ref highest);
            }
        }

        /// <summary>
        /// Same probe-then-walk scheme as for groups. With saveToDoc set, LastLinID is written on
        /// every probe and ends equal to the returned ID. Passing false leaves Info untouched,
        /// which allows a peek at the next ID without reserving it.
        /// </summary>
        public static int GetNextAvailLinID(this IProjectDoc self, bool saveToDoc = true)
        {
            var id = self.Info.LastLinID;

            if (id > 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    id++;
                    if (saveToDoc)
                    {
                        self.Info.LastLinID = id;
                    }

                    if (!self.Get(id, out IItemDoc _))
                    {
                        return id;
                    }
                }
            }

            GetHighestItemID(self.RootGroup, ref id);
            id++;

            if (saveToDoc)
            {
                self.Info.LastLinID = id;
            }

            return id;
        }

        private static void GetHighestItemID(IGroupingDoc doc, ref int highest)
        {
            // Groups without items are skipped because Enumerable.Max throws on an empty sequence.
            if (doc.Items.Items.Count > 0)
            {
                highest = Math.Max(doc.Items.Items.Max(x => x.ID), highest);
            }

            foreach (var grp in doc.GroupingItems)
            {
                GetHighestItemID(grp, ref highest);
            }
        }

        /// <summary>
        /// noChange set to true turns this into a peek that never writes LastSumID.
        /// </summary>
        public static int GetNextAvailSumID(this IProjectDoc self, bool noChange = false)
        {
            var id = self.Info.LastSumID;

            if (id > 0)
            {
                for (var i = 0; i < 10; i++)
                {
                    id++;

                    if (!noChange)
                    {
                        self.Info.LastSumID = id;
                    }

                    if (!self.Get(id, out ISumItemDoc _))
                    {
                        return id;
                    }
                }
            }

            // In the fallback, the probed value is discarded and the next ID comes from the
            // sum-item collection itself rather than from a tree walk.
            id = self.EmbeddedPL.SumItems.GetNextAvailableId();

            if (!noChange)
            {
                self.Info.LastSumID = id;
            }

            return id;
        }

        /// <summary>
        /// Looks for a SumAssembly that contains a ID that matches the one supplied,
        /// returns the SumAssembly with its containing SumActivity and SumItem
        /// </summary>
        public static IEnumerable<Tuple<ISumAssemblyDoc, ISumActivityDoc, ISumItemDoc>> GetTupledSumItemsUsingSptID(this IProjectDoc self, int sptID)
        {
            // One sum item can produce several tuples: one for each assembly, under any of its
            // activities, whose SptRef equals sptID.
            foreach (var sumItem in self.EmbeddedPL.SumItems.Items)
            {
                var sumActs = sumItem.SumActivities;
                foreach (var sumAct in sumActs.Items)
                {
                    var sumAssemblies = sumAct.SumAssemblies;
                    foreach (var sumAsm in sumAssemblies.Items)
                    {
                        if (sumAsm.SptRef == sptID)
                        {
                            yield return new Tuple<ISumAssemblyDoc, ISumActivityDoc, ISumItemDoc>(sumAsm, sumAct, sumItem);
                        }
                    }
                }
            }
        }

        public static void ResolveUnknownCoverageID(this IProjectDoc self, int knownCovID, string covName, CovBaseType covBaseType, out int covID)
        {
            // Coverage-only form: it passes no known sub-limit, an empty sub-limit name and
            // allowZeroCovID false, and discards the sub-coverage result.
            self.ResolveUnknownCoverageIDs(knownCovID, covName, covBaseType, 0, string.Empty, false, out covID, out var _);
        }

        /// <summary>
        /// Resolution order for the coverage: a known ID above 0, then the lookup by name, then the
        /// first coverage of the base type, then the first coverage overall. The sub-limit follows
        /// the same idea: a known ID above 0, else a name lookup inside the resolved coverage's
        /// SubLimits. Both name strings must be non-null because their Length is read.
        /// </summary>
        public static void ResolveUnknownCoverageIDs(this IProjectDoc self, int knownCoverage, string coverage, CovBaseType baseType, int knownSubLimitCoverage, string subLimitCoverage, bool allowZeroCovID, out int coverageID, out int subCoverageID)
        {
            coverageID = 0;
            subCoverageID = 0;

            var knownCov = knownCoverage;
            if (knownCov > 0)
            {
                coverageID = knownCov;
            }
            else if (allowZeroCovID && coverageID == 0 && coverage.Length == 0)
            {
                // With allowZeroCovID set and no name given, knownCoverage (0 or below) is kept as
                // is. The method returns before the fallbacks run, so subCoverageID stays 0.
                coverageID = knownCov;
                return;
            }
            else
            {
                var covName = coverage;
                if (covName.Length > 0)
                {
                    var id = self.GetCoverageID(covName);
                    if (id != 0)
                    {
                        coverageID = id;
                    }
                }
            }

            // Last resort match base cov type
            if (coverageID == 0)
            {
                // Both fallbacks run only while no ID has been found, so a name lookup that
                // returns 0 falls through to them.
                coverageID = self.Adm.CoverageLossInfo.Coverages.GetFirstID(baseType);
            }

            // If all else failed for a match, use first cov
            if (coverageID == 0)
            {
                coverageID = self.Adm.CoverageLossInfo.Coverages.GetFirstID();
            }

            var knownSubLimitCov = knownSubLimitCoverage;
            if (knownSubLimitCov > 0)
            {
                subCoverageID = knownSubLimitCov;
            }
            else
            {
                var subLimitCovName = subLimitCoverage;
                if (coverageID != 0 && subLimitCovName.Length > 0)
                {
                    // The sub-limit is searched only inside the resolved coverage. If that
                    // coverage cannot be fetched, `?.` leaves subCoverageID at 0.
                    self.Get(coverageID, out var cov);
                    var ssubLimit = cov?.SubLimits.Get(subLimitCovName);
                    if (ssubLimit != null)
                    {
                        subCoverageID = ssubLimit.ID;
                    }
                }
            }
        }

        public static double GetCombinedCoveragePolicyLimit(this IProjectDoc self, int combinedCovID)
        {
            // Returns 0 when no combined coverage has this ID.
            if (!self.Get(combinedCovID, out ICombinedCoverageDoc combinedCov))
            {
                return 0;
            }

            return combinedCov.PolicyLimit;
        }
        #endregion


        /// <summary>
        /// Returns 0 both when the line item does not exist and when it is not a summary reference,
        /// so callers cannot tell these two cases apart.
        /// </summary>
        public static int GetSumIDFromLinID(this IProjectDoc self, int itemID)
        {
            if (!self.Get(itemID, out IItemDoc item))
            {
                return 0;
            }

            if (item.GetSummaryRef(out IItemSummaryRefDoc itemSumRef))
            {
                return itemSumRef.SumRef;
            }

            return 0;
        }

        #region Audit Trail methods
        public static void ProjectAuditTrail(this IProjectDoc self, AuditType type, string notes, string userID,
        string userName, string XID, double totalEst, int itemCount, string platForm, string xnAddress, string extra1, string extra2, string extra3)
        {
            // Builds and appends one audit entry stamped with UTC time. The entry is added through
            // AuditEntries.Items directly.
            var doc = self.AuditEntries.CreateItem();

            doc.Time = DateTime.UtcNow;
            doc.UserID = userID;
            doc.XID = XID;
            doc.UserName = userName;
            doc.AfterAmt = totalEst;
            doc.Type = type;
            doc.Note = notes;
            doc.AfterItemCount = itemCount;
            doc.Extra1 = extra1;
            doc.Extra2 = extra2;
            doc.Extra3 = extra3;
            // SessionNum is the index of the last session in SessionStats, taken as the current
            // one; with no sessions recorded it becomes -1.
            doc.SessionNum = self.SessionStats.Items.Count - 1;
            doc.JalterelPlatform = platForm;
            doc.XnAddress = xnAddress;

            self.AuditEntries.Items.Add(doc);
        }

        public static void ProjectAuditTrailFromTo(this IProjectDoc self, AuditType type, string from, string to, string userID, string userName,
            string xid, double totalEst, string notes, int itemCount, string platForm, string xnAddress, string extra1 = "", string extra2 = "", string extra3 = "")
        {
            // Same as ProjectAuditTrail but also records From and To values. The extras default to
            // empty strings, and the entry is added through AuditEntries.Add.
            var doc = self.AuditEntries.CreateItem();

            doc.Time = DateTime.UtcNow;
            doc.UserID = userID;
            doc.UserName = userName;
            doc.XID = xid;
            doc.AfterAmt = totalEst;
            doc.Type = type;
            doc.From = from;
            doc.To = to;
            doc.Note = notes;
            doc.AfterItemCount = itemCount;
            doc.Extra1 = extra1;
            doc.Extra2 = extra2;
            doc.Extra3 = extra3;
            doc.SessionNum = self.SessionStats.Items.Count - 1;
            doc.JalterelPlatform = platForm;
            doc.XnAddress = xnAddress;

            self.AuditEntries.Add(doc);
        }
        #endregion

        #region Processing between Sums and Cmps
        /// <summary>
        /// Pairs each sum item's ID with an activity code. A negative cmpID lists every activity of
        /// every sum item. Otherwise an activity is listed once if any of its assemblies has this
        /// CmpRef, even when several of them do.
        /// </summary>
        public static List<Tuple<int, string>> GetSumsActsUsingCmp(this IProjectDoc self, int cmpID)
        {
            // LanneraID, Activity Code
            var lanneraIds = new List<Tuple<int, string>>();

            foreach (var sumTemp in self.EmbeddedPL.SumItems.Items)
            {
                var actsTemp = sumTemp.SumActivities.Items;

                foreach (var actTemp in actsTemp)
                {
                    if (cmpID < 0)
                    {
                        lanneraIds.Add(Tuple.Create(sumTemp.ID, actTemp.Act));
                    }
                    else
                    {
                        if (actTemp.SumAssemblies.Items.Any(sumAsm => sumAsm.CmpRef == cmpID))
                        {
                            lanneraIds.Add(Tuple.Create(sumTemp.ID, actTemp.Act));
                        }
                    }
                }
            }

            return lanneraIds;
        }
        #endregion

        #region Get Coverage method(s)
        public static SysSortedList<int, CovBaseType> GetCoverageIDsAndTypes(this IProjectDoc self)
        {
            // Maps each coverage ID to its base type, together with the IDs and types of the
            // additional coverages returned for it, in one list sorted by key.
            var covs = new SysSortedList<int, CovBaseType>();

            var coverages = self.Adm.CoverageLossInfo.Coverages;
            foreach (var cov in coverages.GetList())
            {
                var covID = cov.ID;
                covs[covID] = cov.Type;

                var addCovList = coverages.GetListOfAdditionalCoverages(true, covID);
                foreach (var aCov in addCovList)
                {
                    covs[aCov.ID] = aCov.Type;
                }
            }

            return covs;
        }

        public static int OLD_GetCoverageForPermitsOrFees(this IProjectDoc self)
        {
            // Prefers the first Building coverage, then the first coverage of any type, and
            // returns 1 when there are no coverages at all.
            var cov = self.Adm.CoverageLossInfo.Coverages.GetList().FirstOrDefault(x => x.Type == CovBaseType.Building);
            if (cov != null)
            {
                return cov.ID;
            }

            // fall back to the first item
            cov = self.Adm.CoverageLossInfo.Coverages.GetList().FirstOrDefault();

            return cov == null ? 1 : cov.ID;
        }
        #endregion

        #region Policy Limits
        /// <summary>
        /// Will find the most specific policy limit for a given cov
        /// </summary>
        public static double GetPolicyLimit(this IProjectDoc self, ICoverageDoc cov)
        {
            // An additional coverage subject to the primary limit takes its limit from
            // AssociatedCoverageID; any other coverage takes it from SharedLimitRefID. A reference
            // of 0 means the coverage's own limit applies, and a reference that cannot be found
            // yields 0.
            var policyLimitRefId = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit ? cov.AssociatedCoverageID : cov.SharedLimitRefID;
            if (policyLimitRefId == 0)
            {
                return self.GetPolicyLimitAmount(cov);
            }

            if (!self.Get(policyLimitRefId, out ICoverageDoc rootCov))
            {
                return 0d;
            }

            return GetPolicyLimitAmount(self, rootCov);
        }

        public static SharedPolicyLimitCovList GetCovsSharingPolicyLimitWith(this IProjectDoc self, ICoverageDoc cov)
        {
            var covID = cov.ID;

            // For an additional coverage, the result is null unless it is subject to the primary
            // limit and the associated coverage exists. The list carries the associated coverage's
            // limit amount, its ID, and the other additional coverages under that primary, with
            // this coverage removed.
            if (cov.IsAdditionalCoverage())
            {
                var assocCovID = cov.AssociatedCoverageID;

                if (!cov.AdditionalCoverageSubjectToPrimaryCoverageLimit || !self.Get(assocCovID, out ICoverageDoc assocCov))
                {
                    return null;
                }

                var list = new SharedPolicyLimitCovList(self.GetPolicyLimitAmount(assocCov), assocCovID) { assocCovID };
                if (self.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(assocCovID, out var subList))
                {
                    subList.Remove(cov.ID);
                    list.AddRange(subList);
                }

                return list;
            }

            SharedPolicyLimitCovList retVal;
            int limitRefID;

            // The limit root is this coverage itself when SharedLimitRefID is 0, and in that case
            // the root ID is not added to the list. Otherwise the shared coverage is the root, its
            // ID is added first, and the result is null if that coverage is missing.
            if (cov.SharedLimitRefID == 0)
            {
                limitRefID = cov.ID;
                retVal = new SharedPolicyLimitCovList(self.GetPolicyLimitAmount(cov), limitRefID);
            }
            else
            {
                limitRefID = cov.SharedLimitRefID;
                if (!self.Get(limitRefID, out ICoverageDoc primaryCov))
                {
                    return null;
                }

                retVal = new SharedPolicyLimitCovList(self.GetPolicyLimitAmount(primaryCov), limitRefID) { limitRefID };
            }

            if (self.Adm.CoverageLossInfo.Coverages.GetAdditionalCovsSubjectToPrimaryLimit(limitRefID, out var additionalCovList) && additionalCovList != null)
            {
                retVal.AddRange(additionalCovList);
            }

            // Adds every other coverage that points at the same root. Example: coverage 3 and
            // coverage 4 both share root 1, so asking for 3 returns 1's limit with the IDs 1, any
            // additional coverages of 1, and 4.
            foreach (var covTemp in self.Adm.CoverageLossInfo.Coverages.GetList())
            {
                if (covTemp.SharedLimitRefID == limitRefID && covTemp.ID != covID)
                {
                    retVal.Add(covTemp.ID);
                }
            }

            return retVal;
        }

        #endregion

        #region Supporting Event Methods
        public static bool RemoveSupportingEvent(this IProjectDoc self, int id)
        {
            // Returns whatever Remove reports for this ID.
            return self.EmbeddedPL.SupportingEvents.Remove(id);
        }
        #endregion

        #region Sequential line number methods

        /// <summary>
        /// Line numbers at or below this minimum stay fixed. It is the highest ACV-paid line number
        /// once the payment tracker has been generated and holds payments, and 0 otherwise.
        /// </summary>
        private static int GetMinimumLineItemID(IProjectDoc self)
        {
            var paymentTracker = self.PaymentTracker;
            return paymentTracker.LastGenerated.HasValue && paymentTracker.Payments.Items.Count > 0 ? self.GetPaymentTrackerHighestItemID() : 0;
        }

        /// <summary>
        /// Resets the counter to the minimum, then renumbers summary-ref items in depth-first
        /// order. Example: with a minimum of 4 and items numbered 2, 7 and 9, the item numbered 2
        /// is kept, 7 becomes 5 and 9 becomes 6.
        /// </summary>
        public static void ResequenceLineNumbers(this IProjectDoc self)
        {
            var minimumID = GetMinimumLineItemID(self);
            self.Info.LastLineNumber = minimumID;
            self.ResequenceLineNumbers(self.RootGroup, minimumID);
        }

        private static void ResequenceLineNumbers(this IProjectDoc self, IGroupingDoc grp, int minimumID)
        {
            foreach (var item in grp.Items.Items)
            {
                if (item.Type == ItemDocType.SummaryRef)
                {
                    item.GetSummaryRef(out var sumRef);
                    if (sumRef.LineNumber > minimumID)
                    {
                        // Pre-increment keeps LastLineNumber equal to the last number handed out,
                        // so later lines continue from it.
                        sumRef.LineNumber = ++self.Info.LastLineNumber;
                    }
                }
            }

            foreach (var childGrp in grp.GroupingItems)
            {
                self.ResequenceLineNumbers(childGrp, minimumID);
            }
        }

        /// <summary>
        /// Used to resequence line numbers with a custom sort order. This will only adjust <see cref="IProjInfoDoc.LastLineNumber"/> for items that are contained in <paramref name="resequenceData"/>
        /// </summary>
        internal static void ResequenceLineNumbersWithCustomSortOrder(this IProjectDoc self, IResequenceData resequenceData)
        {
            // Nothing changes, not even LastLineNumber, when the data or its ItemData is null.
            if (resequenceData?.ItemData == null)
            {
                return;
            }

            var minimumID = GetMinimumLineItemID(self);
            var lineNumber = 0;

            // only re-sequence for items that will actually show up on the print (this also elimenates items that don't actually apply)
            foreach (var lineInfo in resequenceData.ItemData.Where(lineInfo => lineInfo != null))
            {
                lineNumber = minimumID + lineInfo.LineNumber;

                if (lineInfo.IsLaborMinimum)
                {
                    // Labor-minimum entries store their number on the LaborMinimum object rather
                    // than on an item's summary reference.
                    lineInfo.LaborMinimum.LineNumber = lineNumber;
                }
                else
                {
                    if (lineInfo.Item.Type == ItemDocType.SummaryRef)
                    {
                        if (lineInfo.Item.GetSummaryRef(out var sumRef) && sumRef != null)
                        {
                            sumRef.LineNumber = lineNumber;
                        }
                    }
                }
            }

            if (resequenceData.MetLaborMinimumData != null)
            {
                // Met labor minimums are numbered in a second pass. lineNumber carries over
                // between the passes, so the counter ends at the last number assigned.
                foreach (var labMinLineInfo in resequenceData.MetLaborMinimumData.Where(labMinLineInfo => labMinLineInfo != null && labMinLineInfo.IsLaborMinimum))
                {
                    lineNumber = minimumID + labMinLineInfo.LineNumber;
                    labMinLineInfo.LaborMinimum.LineNumber = lineNumber;
                }
            }

            // Holds the number of the last processed entry, which is the highest only if entries
            // arrive in ascending order. When no entries are processed, it becomes 0 rather than
            // the minimum.
            self.Info.LastLineNumber = lineNumber;
        }

        /// <summary>
        /// Only ACV_RCDeferred payments are read. Payments without a snapshot or worksheet are
        /// skipped, only activities marked ACVPaid count, and line numbers that do not parse as
        /// integers are ignored. The result is 0 when nothing qualifies.
        /// </summary>
        public static int GetPaymentTrackerHighestItemID(this IProjectDoc self)
        {
            var highestLineNumber = 0;

            foreach (var ptPaymentDoc in self.PaymentTracker.Payments.Items.Where(ptPaymentDoc => ptPaymentDoc.PaymentType == PTPaymentType.ACV_RCDeferred))
            {
                var paymentTrackerSnapShot = ptPaymentDoc.PaymentTrackerSnapShot;
                if (paymentTrackerSnapShot == null)
                {
                    continue;
                }

                var paymentTrackerWorksheet = paymentTrackerSnapShot.Worksheet;
                if (paymentTrackerWorksheet == null)
                {
                    continue;
                }

                foreach (var headerEntry in paymentTrackerWorksheet.Items)
                {
                    foreach (var itemEntry in headerEntry.Items)
                    {
                        var inValue = itemEntry.Items.Where(paymentTrackerItemActivity => paymentTrackerItemActivity.ACVPaid);
                        foreach (var itemActEntry in inValue)
                        {
                            if (int.TryParse(itemActEntry.LineNumber(itemEntry), out var itemLineNumber))
                            {
                                highestLineNumber = highestLineNumber > itemLineNumber ? highestLineNumber : itemLineNumber;
                            }
                        }
                    }
                }
            }
            return highestLineNumber;
        }

        #endregion
    }
}
