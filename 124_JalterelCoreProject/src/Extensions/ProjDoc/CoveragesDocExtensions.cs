/*
 * Provides lookup, edit and summing helpers over the coverage list of an ICoveragesDoc, as
 * extension methods that read and change doc.Items in place. Methods named "First" take the first
 * match in Items order, and the money getters return 0 when that coverage is absent, otherwise
 * mostly reading rounded figures from the coverage's LossRecapData. Coverages point at each other
 * by ID: AssociatedCoverageID ties an additional coverage to its primary, and SharedLimitRefID and
 * SharedDeductibleRefID name the coverage whose limit or deductible is shared, with 0 meaning
 * none. Many selections go through GetList(false), which drops additional coverages. Both
 * SaveFirstCoverageDeductible overloads rerun ValidateSharedDeductibleCoverage after editing, so
 * deductible references stay one level deep.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class CoveragesDocExtensions
    {
        #region Structural Types
        /// <summary>
        /// Searches all of Items, so the match may be a removal-protection or additional coverage
        /// if it comes before the main building coverage.
        /// </summary>
        public static ICoverageDoc GetFirstStructural(this ICoveragesDoc doc)
        {
            return doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.Structural);
        }

        /// <summary>
        /// A structural removal-protection coverage counts as the removal entry when
        /// CombinedCoverageRefID is nonzero. With CombinedCoverageRefID 0 it counts as the
        /// protection entry instead (see GetBuildingProtection).
        /// </summary>
        public static ICoverageDoc GetBuildingRemoval(this ICoveragesDoc doc)
        {
            return doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.Structural && cDoc.IsRemovalProtection &&
                                                    cDoc.CombinedCoverageRefID != 0);
        }

        /// <summary>
        /// This is the counterpart of GetBuildingRemoval, matching a structural removal-protection
        /// coverage whose CombinedCoverageRefID is exactly 0.
        /// </summary>
        public static ICoverageDoc GetBuildingProtection(this ICoveragesDoc doc)
        {
            return doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.Structural && cDoc.IsRemovalProtection &&
                                                    cDoc.CombinedCoverageRefID == 0);
        }

        public static ICoverageDoc GetFirstOtherStructures(this ICoveragesDoc doc)
        {
            return doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.OtherStructures);
        }

        public static ICoverageDoc GetFirstContents(this ICoveragesDoc doc)
        {
            return doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.Contents);
        }

        /// <summary>
        /// Uses the same removal rule as GetBuildingRemoval, applied to Contents coverages: removal
        /// protection with a nonzero CombinedCoverageRefID.
        /// </summary>
        public static ICoverageDoc GetPersonalPropertyRemoval(this ICoveragesDoc doc)
        {
            return doc.Items.FirstOrDefault(cDoc => cDoc.Type == CovBaseType.Contents &&
                                                    cDoc.IsRemovalProtection &&
                                                    cDoc.CombinedCoverageRefID != 0);
        }

        /// <summary>
        /// Returns the item directly after peerCoverage in Items order. It returns null when
        /// peerCoverage is not in the list or is the last item. For example, with Items [A, B, C]
        /// and peer B it returns C, and with peer C it returns null.
        /// </summary>
        public static ICoverageDoc GetNextAdditionalCoverageDoc(
            this ICoveragesDoc covs,
            ICoverageDoc peerCoverage,
            int associatedCoverageId)
        {
            var items = covs.Items;
            var index = items.IndexOf(peerCoverage);
            if (index <= -1)
            {
                return null;
            }

            // Pre-increment moves to the next position, and ElementAtOrDefault yields null instead
            // of throwing when that position is past the end.
            return items.ElementAtOrDefault(++index);
        }
        #endregion
        #region Add, Delete, Id Checks
        /// <summary>
        /// Adds a coverage into the document.
        /// </summary>
        /// <param name="doc">This.</param>
        /// <param name="appendBeforeDoc">The document to insert the coverage document before.</param>
        /// <param name="covDoc">The coverage document to be inserted into the document.</param>
        /// <returns>The added coverage doc's new ID</returns>
        public static int AddCoverage(this ICoveragesDoc doc, ICoverageDoc appendBeforeDoc, ICoverageDoc covDoc)
        {
            // We ought not to try and add a coverage document to a project if
            // the project only has a support-only document in it. That's an artifact
            // of our import code, which doesn't really import anything.
            if (doc.Items != null && doc.Items.Count == 1)
            {
                // The placeholder is removed before NextAvailableId runs, so its ID is freed. For
                // example, a lone placeholder with ID 1 is dropped and the new coverage also
                // receives ID 1.
                var supp = doc.Items.FirstOrDefault();
                if (supp != null && supp.Type == CovBaseType.PlaceHolder)
                {
                    doc.Remove(supp);
                }
            }

            // Gaps are never refilled here, because the new ID is always one above the current
            // maximum.
            var id = doc.NextAvailableId();

            doc.AddCoverage(appendBeforeDoc, covDoc, id);

            return id;
        }

        /// <summary>
        /// This overload lets the caller choose the ID, and it throws if any existing item, primary
        /// or additional, already has that ID. covDoc.ID is written before the check, so the passed
        /// document keeps the requested ID even when the call throws.
        /// </summary>
        public static void AddCoverage(this ICoveragesDoc doc, ICoverageDoc appendBeforeDoc, ICoverageDoc covDoc, int id)
        {
            covDoc.ID = id;
            if (doc.IdIsInUse(id))
            {
                throw new Exception("ID specified for new coverage is already in use.");
            }

            // A null appendBeforeDoc appends at the end. Otherwise covDoc takes appendBeforeDoc's
            // position and moves it and everything after it back by one.
            if (appendBeforeDoc == null)
            {
                doc.Items.Add(covDoc);
            }
            else
            {
                doc.Items.Insert(doc.Items.IndexOf(appendBeforeDoc), covDoc);
            }
        }

        /// <summary>
        /// Collects IDs of every coverage, including additional ones, in Items order.
        /// </summary>
        public static CoverageIDList GetAllCoveragesIDLIst(this ICoveragesDoc doc)
        {
            var idList = new CoverageIDList();
            foreach (var cov in doc.GetList(true))
            {
                idList.Add(cov.ID);
            }

            return idList;
        }

        public static bool IdIsInUse(this ICoveragesDoc doc, int id)
        {
            return doc.Items.Any(cDoc => cDoc.ID == id);
        }

        /// <summary>
        /// Removes only that exact item reference, and nothing changes if it is not in the list.
        /// </summary>
        public static void Remove(this ICoveragesDoc doc, ICoverageDoc covDoc)
        {
            doc.Items.Remove(covDoc);
        }

        /// <summary>
        /// LINQ First throws InvalidOperationException when no coverage has this exact name. When
        /// several share the name, only the earliest is removed.
        /// </summary>
        public static void RemoveByName(this ICoveragesDoc self, string covName)
        {
            self.Items.Remove(self.Items.First(x => x.Name == covName));
        }

        /// <summary>
        /// Unlike RemoveByName, an unknown ID is ignored silently.
        /// </summary>
        public static void RemoveById(this ICoveragesDoc doc, int covDocId)
        {
            var covDoc = doc.Items.FirstOrDefault(coverageDoc => coverageDoc.ID == covDocId);
            if (covDoc != null)
            {
                doc.Items.Remove(covDoc);
            }
        }

        /// <summary>
        /// The appended 0 makes an empty list give 1 and keeps the result at least 1 even if all
        /// IDs are negative. For example, IDs {3, 7} give 8, and an empty list gives 0 + 1 = 1.
        /// </summary>
        public static int NextAvailableId(this ICoveragesDoc doc)
        {
            return doc.Items.Select(cDoc => cDoc.ID).Concat(new[] { 0, }).Max() + 1;
        }
        #endregion
        #region Get/Set Info
        /// <summary>
        /// Gets the coverage doc by ID.
        /// </summary>
        /// <param name="covsDoc">The coverages document.</param>
        /// <param name="covId">The coverage id.</param>
        /// <returns></returns>
        public static ICoverageDoc GetByID(this ICoveragesDoc covsDoc, int covId)
        {
            // Returns null when no coverage, primary or additional, has this ID. Callers such as
            // the validate methods rely on that null to detect a dangling reference.
            return covsDoc.Items.FirstOrDefault(coverageDoc => coverageDoc.ID == covId);
        }

        public static ICoverageDoc GetByName(this ICoveragesDoc self, string name)
        {
            return self.Items.FirstOrDefault(x => x.Name == name);
        }

        /// <summary>
        /// This function correctly finds the Apply To setting for both a primary coverage
        /// as well as an additional coverage
        /// </summary>
        /// <param name="covs"></param>
        /// <param name="cov"></param>
        /// <returns></returns>
        public static CovApplyTo GetApplyTo(this ICoveragesDoc covs, ICoverageDoc cov)
        {
            // An additional coverage takes its ApplyTo from the primary named by
            // AssociatedCoverageID. If that primary is missing it falls back to its own ApplyTo.
            if (cov.IsAdditionalCoverage())
            {
                var primaryCov = covs.Items.FirstOrDefault(c => c.ID == cov.AssociatedCoverageID);

                if (primaryCov != null)
                {
                    return primaryCov.ApplyTo;
                }
            }

            return cov.ApplyTo;
        }

        /// <summary>
        /// Sets the factor of all coverages with shared policy limits to the same as the given coverage, also adds the
        /// ids of any changed coverages to the given list.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="mainCovDoc"></param>
        /// <param name="sharingCoveragesChanged">out param for all the ids of the coverages that were changed</param>
        /// <returns>whether any coverages were changed</returns>
        public static bool SetSameFactorOnSharedLimitCoverages(
            this ICoveragesDoc self,
            ICoverageDoc mainCovDoc,
            out List<int> sharingCoveragesChanged)
        {
            // The out list is always a new, non-null list, and it is empty when nothing changed.
            sharingCoveragesChanged = new List<int>();

            // Walks all of Items, additional coverages included, and updates only coverages whose
            // factor actually differs. The return value therefore means something was changed, not
            // just that a sharer exists.
            foreach (var cov in self.Items)
            {
                if (cov.SharedLimitRefID == mainCovDoc.ID && cov.Factor != mainCovDoc.Factor)
                {
                    cov.Factor = mainCovDoc.Factor;
                    sharingCoveragesChanged.Add(cov.ID);
                }
            }

            return sharingCoveragesChanged.Count > 0;
        }

        /// <summary>
        /// Only primary coverages count as sharers here. Additional coverages whose
        /// SharedLimitRefID matches are ignored.
        /// </summary>
        public static bool IsAnotherCoverageSharingLimitWithThisCoverage(this ICoveragesDoc self, int covID)
        {
            return self.Items.Any(coverageDoc => !coverageDoc.IsAdditionalCoverage() && coverageDoc.SharedLimitRefID == covID);
        }

        /// <summary>
        /// A coverage takes part in limit sharing either by pointing at another coverage itself or
        /// by being pointed at by a primary coverage.
        /// </summary>
        public static bool IsCoverageSharingLimit(this ICoveragesDoc self, int covID)
        {
            if (self.Items.Any(coverageDoc => coverageDoc.ID == covID && coverageDoc.SharedLimitRefID != 0))
            {
                return true;
            }

            return IsAnotherCoverageSharingLimitWithThisCoverage(self, covID);
        }

        /// <summary>
        /// This method goes through all of the coverages and finds a matching one to the given parameters
        /// </summary>
        /// <param name="self"></param>
        /// <param name="covName"></param>
        /// <param name="covBaseType"></param>
        /// <param name="doc">The coverage doc that was found or null if none was found</param>
        /// <returns>true if a matching coverage was found</returns>
        public static bool Get(this ICoveragesDoc self, string covName, CovBaseType covBaseType, out ICoverageDoc doc)
        {
            doc = null;

            // String comparison with == is exact and case-sensitive, and the first coverage
            // matching both name and type wins.
            foreach (var cov in self.Items)
            {
                if (cov.Name == covName && cov.Type == covBaseType)
                {
                    doc = cov;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Always returns a new List, so callers may add to or remove from the result without
        /// touching Items. With true it is a copy of every item; with false the additional
        /// coverages are left out.
        /// </summary>
        public static List<ICoverageDoc> GetList(this ICoveragesDoc self, bool includeAdditionalCoverages)
        {
            var items = self.Items;

            if (!includeAdditionalCoverages)
            {
                items = self.Items
                    .Where(x => !x.IsAdditionalCoverage())
                    .ToList();
            }

            return items.ToList();
        }

        public static List<ICoverageDoc> GetListOfAdditionalCoverages(this ICoveragesDoc self, bool includeAdditionalCoverages, int coverageId)
        {
            return self.GetList(includeAdditionalCoverages)
                .Where(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == coverageId)
                .ToList();
        }

        /// <summary>
        /// A null covBaseType matches any type. The result 0 means nothing matched, since IDs from
        /// NextAvailableId start at 1.
        /// </summary>
        public static int GetFirstID(this ICoveragesDoc self, CovBaseType? covBaseType, bool includeAddlCovs)
        {
            var item = self.GetList(includeAddlCovs)
                .FirstOrDefault(x => covBaseType == null || x.Type == covBaseType.Value);

            if (item != null)
            {
                return item.ID;
            }

            return 0;
        }

        /// <summary>
        /// This method gets the type of a given coverage
        /// </summary>
        /// <param name="self"></param>
        /// <param name="covID"></param>
        /// <returns></returns>
        public static CovBaseType GetCoverageTypeFromID(this ICoveragesDoc self, int covID)
        {
            var currentCov = self.GetByID(covID);
            if (currentCov != null)
            {
                return currentCov.Type;
            }

            // An unknown ID gives Structural, which looks the same as a real building coverage.
            return CovBaseType.Structural; // if we ever get here it's an error case
        }

        /// <summary>
        /// Finds the first coverage whose policy limit is set as a percent of the coverage with
        /// this ID. The out value is null when there is none.
        /// </summary>
        public static bool GetFirstCoverageWithPercentOfId(this ICoveragesDoc self, int percentOfId, out ICoverageDoc coverageWithPercentOfId)
        {
            coverageWithPercentOfId = self.Items.FirstOrDefault(coverageDoc => coverageDoc.PolicyLimitPercentOfRefID == percentOfId);

            return coverageWithPercentOfId != null;
        }

        /// <summary>
        /// Checks position 0 of all Items. This can differ from the "first coverage" used by the
        /// deductible methods, which is the first primary coverage from GetList(false).
        /// </summary>
        public static bool IsFirstCoverage(this ICoveragesDoc self, ICoverageDoc covDoc)
        {
            return self.Items.IndexOf(covDoc) == 0;
        }

        #endregion

        #region Deductibles

        /// <summary>
        /// Reads the deductible of the first primary coverage, skipping additional coverages, and
        /// returns 0.0 when there is none.
        /// </summary>
        public static double GetFirstDeductible(this ICoveragesDoc self)
        {
            var firstCoverage = self.GetList(false).FirstOrDefault();

            if (firstCoverage == null)
            {
                return 0.0;
            }

            return firstCoverage.Deductible;
        }

        /// <summary>
        /// Changes only Deductible on the first primary coverage. It does not touch
        /// shared-deductible references and does not revalidate them, unlike
        /// SaveFirstCoverageDeductible.
        /// </summary>
        public static void SetFirstDeductible(this ICoveragesDoc self, double amount)
        {
            var firstCoverage = self.GetList(false).FirstOrDefault();

            if (firstCoverage != null)
            {
                firstCoverage.Deductible = amount;
            }
        }
        #endregion

        #region Other/PP
        /// <summary>
        /// Check if there is more than 1 sibling with type building
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static bool MoreThanOneStructuralType(this ICoveragesDoc self)
        {
            // Counts primary Structural coverages, including removal-protection ones, so a
            // building plus one removal-protection entry already gives true.
            int buildingSiblings = self.GetList(false).Count(x => x.Type == CovBaseType.Structural);

            return buildingSiblings > 1;
        }

        /// <summary>
        /// Returns true only when both a first structural and a first other-structures coverage
        /// exist and the other-structures one does not share its limit with that building.
        /// </summary>
        public static bool ShouldAddlAmountInsuranceBeCheckedForFema(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();
            var otherStruct = self.GetFirstOtherStructures();

            // Can only have one
            if (null == building || null == otherStruct)
            {
                return false;
            }

            // If shared limits .. no
            if (otherStruct.SharedLimitRefID == building.ID)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Building
        /// <summary>
        /// Gets the rounded ACV valuation of the first other structures coverage
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static double GetFirstOtherStructuralACVValuation(this ICoveragesDoc self)
        {
            // Returns the rounded ACV valuation, whereas GetOtherStructuralACVValuation further
            // down returns the unrounded ValACV.
            var otherStructures = self.GetFirstOtherStructures();
            if (otherStructures != null)
            {
                return otherStructures.LossRecapData.GetRounded_ValACV();
            }

            return 0.0;
        }

        public static double GetFirstOtherStructuralRCL(this ICoveragesDoc self)
        {
            var otherStructures = self.GetFirstOtherStructures();
            if (otherStructures != null)
            {
                return otherStructures.LossRecapData.GetRounded_RCL();
            }

            return 0.0;
        }

        public static double GetFirstOtherStructuralBetterment(this ICoveragesDoc self)
        {
            var otherStructures = self.GetFirstOtherStructures();
            if (otherStructures != null)
            {
                return otherStructures.LossRecapData.GetRounded_BettermentDepr();
            }

            return 0.0;
        }

        public static double GetFirstOtherStructuralACVClaim(this ICoveragesDoc self)
        {
            var otherStructures = self.GetFirstOtherStructures();
            if (otherStructures != null)
            {
                return otherStructures.LossRecapData.GetRounded_ACVClaim();
            }

            return 0.0;
        }
        #endregion

        #region Other + Removal
        /// <summary>
        /// Adds the building's rounded RCL, optionally the first other-structures RCL, and
        /// optionally the RCL of every primary structural removal-protection coverage. For example,
        /// 10000 + 2000 + 500 gives 12500 with both flags set.
        /// </summary>
        public static double GetFirstStructuralRCL(this ICoveragesDoc self, bool includeOtherStructure, bool includeRemovalProtection)
        {
            double result = self.GetFirstStructuralRCL();

            if (includeOtherStructure)
            {
                result += self.GetFirstOtherStructuralRCL();
            }

            if (includeRemovalProtection)
            {
                var items = self.GetList(false);
                result += items.Where(item => item.Type == CovBaseType.Structural && item.IsRemovalProtection)
                                .Sum(item => item.LossRecapData.GetRounded_RCL());
            }

            return result;
        }
        #endregion

        #region Building
        public static double GetFirstStructuralRCL(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_RCL();
            }

            return 0;
        }

        /// <summary>
        /// Despite the local name, this reads the first other-structures coverage and returns its
        /// rounded ACV loss, not its ACV valuation.
        /// </summary>
        public static double GetFirstOtherStructuralACV(this ICoveragesDoc self)
        {
            var building = self.GetFirstOtherStructures();
            if (building != null)
            {
                return building.LossRecapData.GetRounded_ACVLoss();
            }

            return 0;
        }

        /// <summary>
        /// Gives the building's rounded ACV loss, with the first other-structures ACV loss added
        /// when requested. For example, 8000 + 1500 gives 9500.
        /// </summary>
        public static double GetFirstStructuralACV(this ICoveragesDoc self, bool includeOtherStructure)
        {
            double value = self.GetFirstStructuralACV();
            if (includeOtherStructure)
            {
                value += self.GetFirstOtherStructuralACV();
            }

            return value;
        }

        public static double GetFirstStructuralACV(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();
            if (building != null)
            {
                return building.LossRecapData.GetRounded_ACVLoss();
            }

            return 0;
        }

        public static double GetFirstStructuralACVValuation(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();
            if (building != null)
            {
                return building.LossRecapData.GetRounded_ValACV();
            }

            return 0;
        }

        public static double GetFirstStructuralRCVValuation(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();
            if (building != null)
            {
                return building.LossRecapData.GetRounded_ValRCV();
            }

            return 0;
        }

        /// <summary>
        /// Returns ValACV unrounded, unlike GetFirstOtherStructuralACVValuation, which goes through
        /// GetRounded_ValACV.
        /// </summary>
        public static double GetOtherStructuralACVValuation(this ICoveragesDoc self)
        {
            var otherStructures = self.GetFirstOtherStructures();
            if (otherStructures != null)
            {
                return otherStructures.LossRecapData.ValACV;
            }

            return 0;
        }

        /// <summary>
        /// Returns ValRCV unrounded, for the same reason as the ACV counterpart above.
        /// </summary>
        public static double GetOtherStructuralRCVValuation(this ICoveragesDoc self)
        {
            var otherStructures = self.GetFirstOtherStructures();
            if (otherStructures != null)
            {
                return otherStructures.LossRecapData.ValRCV;
            }

            return 0;
        }

        public static double GetFirstStructuralBetterment(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_BettermentDepr();
            }

            return 0;
        }

        public static double GetFirstStructuralDeductibleApplied(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_DeductApplied();
            }

            return 0;
        }

        public static double GetFirstStructuralACVClaim(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_ACVClaim();
            }

            return 0;
        }

        public static double GetFirstStructuralRCVClaim(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_RCVClaim();
            }

            return 0;
        }

        public static double GetFirstStructuralPotentialSupp(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_PotentialSupp();
            }

            return 0;
        }

        /// <summary>
        /// Reserve and deductible come straight from the coverage rather than from LossRecapData,
        /// so no rounding helper applies.
        /// </summary>
        public static double GetFirstStructuralReserve(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.ReserveAmount;
            }

            return 0;
        }

        public static double GetFirstStructuralDeduct(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.Deductible;
            }

            return 0;
        }

        public static double GetFirstStructuralPriorPayments(this ICoveragesDoc self)
        {
            var building = self.GetFirstStructural();

            if (building != null)
            {
                return building.LossRecapData.GetRounded_PriorPayments();
            }

            return 0;
        }
        #endregion

        #region Contents
        /// <summary>
        /// Works like the structural RCL total but over Contents. It adds the rounded RCL of every
        /// primary Contents removal-protection coverage to the first contents RCL.
        /// </summary>
        public static double GetFirstContentsRCL(this ICoveragesDoc self, bool includeRemovalProtection)
        {
            double result = self.GetFirstContentsRCL();

            if (includeRemovalProtection)
            {
                var items = self.GetList(false);
                result += items.Where(item => item.Type == CovBaseType.Contents && item.IsRemovalProtection)
                                .Sum(item => item.LossRecapData.GetRounded_RCL());
            }

            return result;
        }

        public static double GetFirstContentsRCL(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_RCL();
            }

            return 0;
        }

        public static double GetFirstContentsACV(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_ACVLoss();
            }

            return 0;
        }

        public static double GetFirstContentsACVValuation(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_ValACV();
            }

            return 0;
        }

        public static double GetFirstContentsRCVValuation(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_ValRCV();
            }

            return 0;
        }

        /// <summary>
        /// Adds the rounded betterment depreciation of each primary Contents removal-protection
        /// coverage to that of the first contents coverage.
        /// </summary>
        public static double GetFirstContentsBetterment(this ICoveragesDoc self, bool includeRemovalProtection)
        {
            double result = self.GetFirstContentsBetterment();

            if (includeRemovalProtection)
            {
                var items = self.GetList(false);
                result += items.Where(item => item.Type == CovBaseType.Contents && item.IsRemovalProtection)
                                .Sum(item => item.LossRecapData.GetRounded_BettermentDepr());
            }

            return result;
        }

        public static double GetFirstContentsBetterment(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_BettermentDepr();
            }

            return 0;
        }

        public static double GetFirstContentsDeductibleApplied(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_DeductApplied();
            }

            return 0;
        }

        public static double GetFirstContentsRCVClaim(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_RCVClaim();
            }
            return 0;
        }

        /// <summary>
        /// The same pattern as the contents RCL and betterment totals, applied to rounded ACV claim
        /// amounts.
        /// </summary>
        public static double GetFirstContentsACVClaim(this ICoveragesDoc self, bool includeRemovalProtection)
        {
            double result = self.GetFirstContentsACVClaim();

            if (includeRemovalProtection)
            {
                var items = self.GetList(false);
                result += items.Where(item => item.Type == CovBaseType.Contents && item.IsRemovalProtection)
                                .Sum(item => item.LossRecapData.GetRounded_ACVClaim());
            }

            return result;
        }

        public static double GetFirstContentsACVClaim(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_ACVClaim();
            }

            return 0;
        }

        public static double GetFirstContentsPotentialSupp(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.LossRecapData.GetRounded_PotentialSupp();
            }

            return 0;
        }

        /// <summary>
        /// Returns ReserveAmount as stored on the first Contents coverage, or 0 when there is none.
        /// </summary>
        public static double GetFirstContentReserve(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.ReserveAmount;
            }

            return 0;
        }

        public static double GetFirstContentDeduct(this ICoveragesDoc self)
        {
            var contents = self.GetFirstContents();

            if (contents != null)
            {
                return contents.Deductible;
            }

            return 0.0;
        }
        #endregion

        #region Loss of Use
        /// <summary>
        /// Caps the loss-of-use total at the coverage limit. For example, total 1200 with limit
        /// 1000 gives 1000, and total 800 gives 800.
        /// </summary>
        public static double GetLossOfUseClaim(this ICoveragesDoc self)
        {
            var result = self.LossOfUseTotal;
            var limit = self.LossOfUseCovLimit;
            if (result > limit)
            {
                return limit;
            }

            return result;
        }
        #endregion

        #region Enumerator
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <param name="self">The This.</param>
        /// <returns>A new CoverageEnumerator object.</returns>
        public static IEnumerator GetEnumerator(this ICoveragesDoc self)
        {
            // Each call returns a new CoverageEnumerator over this document.
            return new CoverageEnumerator(self, true);
        }
        #endregion Enumerator

        /// <summary>
        /// Gets a list of the Coverage IDs.
        /// </summary>
        /// <param name="self">The This.</param>
        /// <param name="includeAddlCovs">if set to <c>true</c> include the addl covs.</param>
        /// <returns>List with all the Coverage IDs.</returns>
        public static List<int> GetCoverageIDs(this ICoveragesDoc self, bool includeAddlCovs)
        {
            // The capacity is sized for all items, but only the IDs from GetList are added, so
            // with includeAddlCovs false the list holds fewer than Items.Count entries.
            var result = new List<int>(self.Items.Count);

            var list = self.GetList(includeAddlCovs);
            result.AddRange(list.Select(item => item.ID));

            return result;
        }

        /// <summary>
        /// Gets a dictionary of the Coverage IDs for the list of additional upgrade coverages.
        /// </summary>
        /// <param name="self">The This.</param>
        /// <returns>The Dictionary of Additional Upgraded Coverage IDs.</returns>
        public static Dictionary<int, int> GetAdditionalUpgradeCoverageIDs(this ICoveragesDoc self)
        {
            // Maps each additional upgrade coverage's ID to its AssociatedCoverageID.
            // Dictionary.Add throws ArgumentException if two such coverages have the same ID.
            var result = new Dictionary<int, int>();

            var list = self.GetList(true);

            foreach (ICoverageDoc cov in list)
            {
                if (cov.IsAdditionalUpgradeCoverage())
                {
                    result.Add(cov.ID, cov.AssociatedCoverageID);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a dictionary of the Coverage IDs for the list of additional coverages.
        /// </summary>
        /// <param name="self">The This.</param>
        /// <returns>The Dictionary of Additional Coverage IDs.</returns>
        public static Dictionary<int, int> GetAdditionalCoverageIDs(this ICoveragesDoc self)
        {
            // Maps every additional coverage's ID to the ID of its primary. It has the same
            // duplicate-ID rule as the upgrade version above.
            var result = new Dictionary<int, int>();

            var list = self.GetList(true);

            foreach (ICoverageDoc cov in list)
            {
                if (cov.IsAdditionalCoverage())
                {
                    result.Add(cov.ID, cov.AssociatedCoverageID);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the AdditionalCoverageIDs list from coverages.
        /// </summary>
        /// <param name="self">The self.</param>
        /// <param name="covID">The coverage ID.</param>
        /// <returns>The ids of the additional coverages associated with the given coverage.</returns>
        public static List<int> GetAdditionalCoverageIDs(this ICoveragesDoc self, int covID)
        {
            return self.GetList(true)
                .Where(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == covID)
                .Select(addlCov => addlCov.ID)
                .ToList();
        }

        /// <summary>
        /// The out list is set only when at least one matching additional coverage exists;
        /// otherwise it stays null, not empty. The return value mirrors that.
        /// </summary>
        public static bool GetAdditionalCovsSubjectToPrimaryLimit(this ICoveragesDoc self, int covID, out List<int> addlCovIDs)
        {
            addlCovIDs = null;

            var result = self.GetList(true)
                .Where(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == covID &&
                    x.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                .Select(addlCov => addlCov.ID)
                .ToList();

            if (result.Any())
            {
                addlCovIDs = result;
            }

            return addlCovIDs != null;
        }

        /// <summary>
        /// Returns true as soon as any additional coverage is tied to this ID.
        /// </summary>
        public static bool HasAdditionalAssocCov(this ICoveragesDoc self, int id)
        {
            var result = self.GetList(true)
                .FirstOrDefault(x => x.IsAdditionalCoverage() && x.AssociatedCoverageID == id);

            return result != null;
        }

        /// <summary>
        /// Scans coverages in Items order and their sublimits in order. The first coverage holding
        /// a sublimit whose Feature equals subName exactly is returned.
        /// </summary>
        public static bool GetCoverageContainingSublimit(this ICoveragesDoc self, string subName, out ICoverageDoc doc)
        {
            doc = null;

            foreach (var cov in self.Items)
            {
                foreach (var sub in cov.SubLimits.Items)
                {
                    if (sub.Feature == subName)
                    {
                        doc = cov;
                        return true;
                    }
                }
            }

            return false;
        }

        #region Shared Deductibles

        /// <summary>
        /// Makes the first primary coverage the sole deductible holder and points every later
        /// primary coverage at it. The later ones have Deductible, PolicyDeductible and
        /// DeductibleCredit zeroed, so only the first coverage carries a deductible amount.
        /// </summary>
        public static void SetSharedDeductibleRefIDToFirstCoverage(this ICoveragesDoc self)
        {
            var controlledCoverages = self.GetList(false);

            if (controlledCoverages.Any()) // has at least one
            {
                var first = controlledCoverages.First();
                var firstCoverageID = first.ID;
                first.SharedDeductibleRefID = 0;

                foreach (var cov in controlledCoverages.Skip(1)) // we did the 0th element, so skip first
                {
                    cov.SharedDeductibleRefID = firstCoverageID;
                    cov.Deductible = 0;
                    cov.PolicyDeductible = 0;
                    cov.DeductibleCredit = 0;
                }
            }
        }

        /// <summary>
        /// Returns false for no primary coverages and true for exactly one, because All over an
        /// empty remainder is true. The first coverage's own SharedDeductibleRefID is not checked.
        /// </summary>
        public static bool AllCoveragesShareDeductibleWithFirstCoverage(this ICoveragesDoc self)
        {
            var controlledCoverages = self.GetList(false);

            if (!controlledCoverages.Any())
            {
                return false;
            }

            var firstCoverageID = controlledCoverages.First().ID;

            return controlledCoverages.Skip(1).All(coverageDoc => coverageDoc.SharedDeductibleRefID == firstCoverageID);
        }

        /// <summary>
        /// Clears references on primary coverages only, leaving deductible amounts as they are.
        /// Additional coverages keep any SharedDeductibleRefID they have.
        /// </summary>
        public static void RemoveAllSharedDeductibleReferences(this ICoveragesDoc self)
        {
            var controlledCoverages = self.GetList(false);

            foreach (var cov in controlledCoverages)
            {
                cov.SharedDeductibleRefID = 0;
            }
        }

        /// <summary>
        /// A coverage that others already point at cannot itself share, so the result is empty.
        /// That check covers all Items, additional coverages included.
        /// </summary>
        public static List<int> GetListOfCoveragesAllowedToShareDeductibleWith(this ICoveragesDoc self, int currentCoverageID)
        {
            if (self.IsAnotherCoverageSharingDeductibleWithThisCoverage(currentCoverageID))
            {
                return new List<int>();
            }

            var coveragesAllowed = new List<int>();

            // Candidates are other primary coverages that do not already point at another
            // coverage, which keeps sharing one level deep.
            foreach (var cov in self.GetList(false))
            {
                if (cov.ID != currentCoverageID && cov.SharedDeductibleRefID == 0)
                {
                    coveragesAllowed.Add(cov.ID);
                }
            }

            return coveragesAllowed;
        }

        public static bool SaveFirstCoverageDeductible(this ICoveragesDoc self, double newDeductible, out double previousDeductible, out string coverageName)
        {
            foreach (var coverageDoc in self.GetList(false).Take(1))
            {
                // This looks only at the first primary coverage and changes it when its deductible
                // differs from the new value. If it already matches, nothing changes and the outs
                // are zero and empty.
                if (SysMath.CompareDoubles(coverageDoc.Deductible, newDeductible) != 0)
                {
                    // The previous value and name are captured before the overwrite so the caller
                    // can report the change.
                    previousDeductible = coverageDoc.Deductible;

                    coverageName = coverageDoc.Name;

                    coverageDoc.Deductible = newDeductible;
                    // Clearing the reference makes the first coverage a deductible holder again.
                    // Validation then drops any references that now point at a coverage which is
                    // itself sharing.
                    coverageDoc.SharedDeductibleRefID = 0;

                    self.ValidateSharedDeductibleCoverage();

                    return true;
                }
            }
            previousDeductible = 0.0;
            coverageName = string.Empty;
            return false;
        }
        #endregion
        #region Shared Limits

        /// <summary>
        /// Gets a list of coverages IDs which are allowed to potentially share the limit with the given coverage ID.
        /// </summary>
        /// <param name="self">The self.</param>
        /// <param name="currentCoverageID">The current coverage ID.</param>
        public static List<int> GetListOfCoveragesAllowedToShareLimitWith(this ICoveragesDoc self, int currentCoverageID)
        {
            // An unknown ID skips the co-insurance test, because coverage is null, and goes on to
            // the remaining checks.
            var coverage = self.GetByID(currentCoverageID);
            if (coverage != null && coverage.CoInsurancePercent != 0)
            {
                // Coverage can't share when it has CoInsurance
                return new List<int>();
            }

            if (self.IsAnotherCoverageSharingLimitWithThisCoverage(currentCoverageID))
            {
                return new List<int>();
            }

            var coveragesAllowed = new List<int>();

            // A candidate must be a different primary coverage, point at no other coverage for its
            // limit and have no co-insurance.
            foreach (var cov in self.GetList(false))
            {
                if (cov.ID != currentCoverageID && cov.SharedLimitRefID == 0 && cov.CoInsurancePercent == 0)
                {
                    coveragesAllowed.Add(cov.ID);
                }
            }

            return coveragesAllowed;
        }

        /// <summary>
        /// Cleans up any invalid shared limit coverage ids (where there is then no longer it's primary)
        /// </summary>
        /// <param name="self"></param>
        public static void ValidateSharedLimitCoverage(this ICoveragesDoc self)
        {
            // Only primary coverages are checked, but GetByID looks up the peer among all Items. A
            // reference of 0 always ends as 0: either no coverage has ID 0, or the one with ID 0
            // is kept or reset.
            var controlledCoverages = self.GetList(false);
            foreach (var coverage in controlledCoverages)
            {
                // find our peers coverage (our tied coverage item).
                ICoverageDoc peerCoverageDoc = self.GetByID(coverage.SharedLimitRefID);

                // For example, with A(ID 1, ref 0), B(ID 2, ref 1) and C(ID 3, ref 2), B keeps its
                // reference. C is reset to 0 because its peer B points elsewhere.
                if (peerCoverageDoc == null || peerCoverageDoc.SharedLimitRefID != 0)
                {
                    // If the peer doc can not be found, or the peer doc is not a controlled coverage, then
                    // mark this documents shared refID to zero.
                    coverage.SharedLimitRefID = 0;
                }
            }
        }
        #endregion

        /// <summary>
        /// Applies the same one-level rule as ValidateSharedLimitCoverage to SharedDeductibleRefID.
        /// Each primary coverage whose peer is missing or is itself sharing is reset to 0.
        /// </summary>
        public static void ValidateSharedDeductibleCoverage(this ICoveragesDoc self)
        {
            var controlledCoverages = self.GetList(false);

            foreach (var coverage in controlledCoverages)
            {
                // find our peers coverage (our tied coverage item).
                var peerCoverageDoc = self.GetByID(coverage.SharedDeductibleRefID);

                if (peerCoverageDoc == null || peerCoverageDoc.SharedDeductibleRefID != 0)
                {
                    // If the peer doc can not be found, or the peer doc is not a controlled coverage, then
                    // mark this documents shared refID to zero.
                    coverage.SharedDeductibleRefID = 0;
                }
            }
        }

        #region Deductibles

        /// <summary>
        /// Returns the first primary coverage's deductible and fills the outs from the same
        /// coverage. All three are 0.0 when there is no primary coverage.
        /// </summary>
        public static double GetFirstDeductible(this ICoveragesDoc doc, out double policyDeductible, out double deductibleCredit)
        {
            var firstCoverage = doc.GetList(false).FirstOrDefault();

            if (firstCoverage != null)
            {
                policyDeductible = firstCoverage.PolicyDeductible;
                deductibleCredit = firstCoverage.DeductibleCredit;

                return firstCoverage.Deductible;
            }

            policyDeductible = 0.0;
            deductibleCredit = 0.0;
            return 0.0;
        }

        /// <summary>
        /// Writes all three deductible fields on the first primary coverage without revalidating
        /// shared-deductible references.
        /// </summary>
        public static void SetFirstDeductible(this ICoveragesDoc doc, double amount, double policyDeductible, double deductibleCredit)
        {
            var firstCoverage = doc.GetList(false).FirstOrDefault();

            if (firstCoverage != null)
            {
                firstCoverage.Deductible = amount;
                firstCoverage.PolicyDeductible = policyDeductible;
                firstCoverage.DeductibleCredit = deductibleCredit;
            }
        }

        public static bool SaveFirstCoverageDeductible(this ICoveragesDoc doc, double policyDeductible, double deductibleCredit, out double newDeductible, out double previousDeductible, out string coverageName)
        {
            var firstCoverage = doc.GetList(false).FirstOrDefault();

            if (firstCoverage != null)
            {
                // The new deductible is policy minus credit, rounded to 2 places and floored at 0.
                // For example, 1000 - 250 gives 750, while 1000 - 1200 gives 0.
                newDeductible = SysMath.AtLeastZero(SysMath.Round(policyDeductible - deductibleCredit, 2));

                // The coverage is updated if any of the three stored values differs, per
                // CompareDoubles, from the incoming ones.
                if (SysMath.CompareDoubles(firstCoverage.Deductible, newDeductible) != 0 ||
                    SysMath.CompareDoubles(firstCoverage.PolicyDeductible, policyDeductible) != 0 ||
                    SysMath.CompareDoubles(firstCoverage.DeductibleCredit, deductibleCredit) != 0)
                {
                    previousDeductible = firstCoverage.Deductible;

                    coverageName = firstCoverage.Name;

                    firstCoverage.Deductible = newDeductible;
                    firstCoverage.PolicyDeductible = policyDeductible;
                    firstCoverage.DeductibleCredit = deductibleCredit;
                    firstCoverage.SharedDeductibleRefID = 0;

                    doc.ValidateSharedDeductibleCoverage();

                    return true;
                }
            }
            // When nothing changed or there is no primary coverage, every out, including
            // newDeductible, comes back as 0.0 or empty, not the computed value.
            newDeductible = 0.0;
            previousDeductible = 0.0;
            coverageName = string.Empty;
            return false;
        }

        public static bool CheckAnyDeductibleCredits(this ICoveragesDoc doc)
        {
            // Looks at all Items, additional coverages included, for any credit above zero.
            return doc.Items.Any(cov => cov.DeductibleCredit > 0.0);
        }

        public static double GetTotalEffectiveCredits(this ICoveragesDoc doc)
        {
            // Sums GetEffectiveDeductibleCredit over every coverage in Items.
            return doc.Items.Sum(cov => cov.GetEffectiveDeductibleCredit());
        }

        #endregion

        /// <summary>
        /// Unlike the limit version, this counts references from additional coverages as well.
        /// </summary>
        private static bool IsAnotherCoverageSharingDeductibleWithThisCoverage(this ICoveragesDoc self, int covID)
        {
            return self.Items.Any(coverageDoc => coverageDoc.SharedDeductibleRefID == covID);
        }
        /// <summary>
        /// Returns one deductible per item in Items order, additional coverages included.
        /// </summary>
        public static List<double> GetDeductibles(this ICoveragesDoc self)
        {
            return self.Items.Select(deductible => deductible.Deductible).ToList();
        }
        /// <summary>
        /// Returns one PolicyLimit per item in Items order, additional coverages included.
        /// </summary>
        public static List<double> GetPolicyLimits(this ICoveragesDoc self)
        {
            return self.Items.Select(limit => limit.PolicyLimit).ToList();
        }

        /// <summary>
        /// Adds the first other-structures rounded ACV valuation to the building's when requested.
        /// </summary>
        public static double GetFirstStructuralACVValuation(this ICoveragesDoc source, bool includeOtherStructure)
        {
            double result = source.GetFirstStructuralACVValuation();

            if (includeOtherStructure)
            {
                result += source.GetFirstOtherStructuralACVValuation();
            }

            return result;
        }

        /// <summary>
        /// Depreciation is rounded RCV minus rounded ACV, used only when ACV is above zero and
        /// floored at 0. For example, RCV 20000 and ACV 15000 give 5000, ACV 0 gives 0 and ACV
        /// 25000 gives 0.
        /// </summary>
        public static double GetFirstStructuralValuationDeprec(this ICoveragesDoc source)
        {
            var building = source.GetFirstStructural();
            double result = 0.0;
            if (building != null)
            {
                double RCVValue = building.LossRecapData.GetRounded_ValRCV();
                double ACVValue = building.LossRecapData.GetRounded_ValACV();

                if (ACVValue > 0.0)
                {
                    result = RCVValue - ACVValue;
                    result = SysMath.AtLeastZero(result);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds to the building betterment the first other-structures betterment and each primary
        /// structural removal-protection betterment, as the flags request.
        /// </summary>
        public static double GetFirstStructuralBetterment(this ICoveragesDoc source, bool includeOtherStructure, bool includeRemovalProtection)
        {
            double result = source.GetFirstStructuralBetterment();

            if (includeOtherStructure)
            {
                result += source.GetFirstOtherStructuralBetterment();
            }

            if (includeRemovalProtection)
            {
                var items = source.GetList(false);

                foreach (var item in items)
                {
                    if (item.Type == CovBaseType.Structural && item.IsRemovalProtection)
                    {
                        result += item.LossRecapData.GetRounded_BettermentDepr();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds to the building's rounded ACV claim the first other-structures claim, each primary
        /// structural removal-protection claim and the building's rounded prior payments, as the
        /// flags request.
        /// </summary>
        public static double GetFirstStructuralACVClaim(this ICoveragesDoc source, bool includeOtherStructure, bool includeRemovalProtection, bool includeAdvPayments)
        {
            double result = source.GetFirstStructuralACVClaim();

            if (includeOtherStructure)
            {
                result += source.GetFirstOtherStructuralACVClaim();
            }

            if (includeRemovalProtection)
            {
                var items = source.GetList(false);

                foreach (var item in items)
                {
                    if (item.Type == CovBaseType.Structural && item.IsRemovalProtection)
                    {
                        result += item.LossRecapData.GetRounded_ACVClaim();
                    }
                }
            }

            if (includeAdvPayments)
            {
                result += source.GetFirstStructuralPriorPayments();
            }

            return result;
        }

        public static void CopyTo(this ICoveragesDoc source, ICoveragesDoc dest)
        {
            // The document-level settings are copied first, then the coverage list is rebuilt.
            dest.ApplyLimits = source.ApplyLimits;
            dest.LossOfUseCovLimit = source.LossOfUseCovLimit;
            dest.LossOfUseTotal = source.LossOfUseTotal;
            dest.LossOfUseReserve = source.LossOfUseReserve;
            dest.LastUsedCov = source.LastUsedCov;
            dest.LastUsedSub = source.LastUsedSub;
            dest.FloodIsSupplement = source.FloodIsSupplement;

            // Existing destination coverages are discarded. Each source coverage is copied into a
            // new item from dest.CreateItem, so the two documents keep the same order without
            // sharing the coverage objects added here.
            dest.Items.Clear();
            foreach (ICoverageDoc fromCoverageDoc in source.Items)
            {
                ICoverageDoc toCoverageDoc = dest.CreateItem();
                fromCoverageDoc.CopyTo(toCoverageDoc);
                dest.Items.Add(toCoverageDoc);
            }
        }
    }
}
