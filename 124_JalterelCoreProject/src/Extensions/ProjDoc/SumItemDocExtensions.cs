/*
 * Extension methods on a single summary line item doc covering filtering, phase lookup, activity
 * factor access, deep copying and several orderings. Compare defines the ascending order that the
 * collection's Add keeps, with Cat as its first key, and both MeetsFilterCriteria overloads use
 * that order to tell the caller when a scan may stop. CopyTo assigns scalar properties straight
 * onto the destination and passes nested docs to their own CopyTo. GetMainPhase feeds
 * CompareByDivision, and several other helpers search SumActivities.Items for the first activity
 * that meets a condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumItemDocExtensions
    {
        /// <summary>
        /// A null code or an absent coverage ID matches any value. SumType.All accepts all items,
        /// Components accepts only items with FromComponent set, and any other value accepts only
        /// items without it.
        /// </summary>
        public static bool MeetsFilterCriteria(this ISumItemDoc sumItemDoc, string catCode, string selCode, string actCode, int? coverageID, Project.SumType sumType, out bool endIteration)
        {
            endIteration = false;
            // All five tests must pass for a match. The early-stop check below runs only after a
            // miss, so an item whose Cat equals catCode but fails another test never ends the
            // scan.
            if (((catCode == null) || (sumItemDoc.Cat == catCode)) &&
                ((selCode == null) || (sumItemDoc.Sel == selCode)) &&
                ((actCode == null) || (sumItemDoc.Act == actCode)) &&
                (!(coverageID.HasValue) || (sumItemDoc.CoverageID == coverageID)) &&
                ((sumType == Project.SumType.All) || ((sumType == Project.SumType.Components) == sumItemDoc.FromComponent)))
            {
                return true;
            }

            //for now typically sorted by catcode so we can end iteration when we reach the last desired category
            //if we want to sort by some other kind of order in the future, this code will no longer be valid
            if ((catCode != null) && (string.CompareOrdinal(sumItemDoc.Cat, catCode) > 0))
            {
                // Example: scanning for catCode "DRY" and reaching an item with Cat "ELE" gives a
                // positive CompareOrdinal, so in a Cat-ascending list no later item can have Cat
                // "DRY". An item with Cat "CAB" compares negative and the scan goes on.
                endIteration = true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty sequence when a coverage is given and the item belongs to another one.
        /// Otherwise the activity collection's own GetSumActsUsingPhase does the phase filtering. A
        /// null coverageID skips the coverage test.
        /// </summary>
        public static IEnumerable<ISumActivityDoc> GetSumActsUsingPhase(this ISumItemDoc sumItemDoc, int phaseID, int? coverageID)
        {
            if (coverageID.HasValue && (sumItemDoc.CoverageID != coverageID.Value))
                return Enumerable.Empty<ISumActivityDoc>();
            return sumItemDoc.SumActivities.GetSumActsUsingPhase(phaseID);
        }

        public static bool IsFromMIL(this ISumItemDoc sumItemDoc)
        {
            // Both IDs must be strictly positive, so an item with ItemID 7 but GroupID 0 does not
            // count.
            return ((sumItemDoc.SearchResultItem.ItemID > 0) && (sumItemDoc.SearchResultItem.GroupID > 0));
        }

        /// <summary>
        /// Copies the item property by property into an existing destination, including ID, so the
        /// copy carries its source's ID. Nested docs are written into dest's own SearchResultItem,
        /// MILRetiredInfo, History, SumActivities and PCARecons, so those must already exist on
        /// dest.
        /// </summary>
        public static void CopyTo(this ISumItemDoc source, ISumItemDoc dest)
        {
            dest.Cat = source.Cat;
            dest.Sel = source.Sel;
            dest.Act = source.Act;
            dest.ApplyFactor = source.ApplyFactor;
            dest.Sku = source.Sku;
            dest.Desc = source.Desc;
            dest.SketchTags = source.SketchTags;
            dest.Unit = source.Unit;
            dest.Div = source.Div;

            source.SearchResultItem.CopyTo(dest.SearchResultItem);
            source.MILRetiredInfo.CopyTo(dest.MILRetiredInfo);

            dest.CustomItemID = source.CustomItemID;
            dest.XactInfoID = source.XactInfoID;
            dest.WebURL = source.WebURL;
            dest.Source = source.Source;
            dest.SourceDescription = source.SourceDescription;
            dest.ItemAddedSource = source.ItemAddedSource;
            dest.ItemAddedSourceDescription = source.ItemAddedSourceDescription;
            dest.ImageURL = source.ImageURL;
            dest.Vendor = source.Vendor;
            dest.OriginalVendor = source.OriginalVendor;
            dest.ReportedCost = source.ReportedCost;
            dest.DepreciationMaxPercent = source.DepreciationMaxPercent;
            dest.LifeExpectancy = source.LifeExpectancy;
            dest.XVACV = source.XVACV;
            dest.ShowPrefix = source.ShowPrefix;
            dest.Taxable = source.Taxable;
            dest.TaxJobType = source.TaxJobType;
            dest.OPable = source.OPable;
            dest.BSCDontApply = source.BSCDontApply;
            dest.IsHomeowner = source.IsHomeowner;
            dest.IsCredit = source.IsCredit;
            dest.IsSubContractor = source.IsSubContractor;
            dest.IsGreen = source.IsGreen;
            dest.SketchClass = source.SketchClass;
            dest.SketchGroup = source.SketchGroup;
            dest.ManagementInformationReviewed = source.ManagementInformationReviewed;

            dest.TaskProjectGUID = source.TaskProjectGUID;
            dest.Owner = source.Owner;
            dest.Skipped = source.Skipped;
            dest.SkippedUser = source.SkippedUser;
            dest.SketchAlgorithmType = source.SketchAlgorithmType;
            dest.OldSketchCreated = source.OldSketchCreated;
            dest.PriceNote = source.PriceNote;
            dest.DescModified = source.DescModified;
            dest.UnitModified = source.UnitModified;
            dest.EnteredThruConversion = source.EnteredThruConversion;
            dest.WrittenBackToPL = source.WrittenBackToPL;
            dest.PaidIfIncurred = source.PaidIfIncurred;
            dest.CoverageID = source.CoverageID;
            dest.LanneraID = source.LanneraID;
            dest.FromComponent = source.FromComponent;
            dest.SublimitCoverage = source.SublimitCoverage;
            dest.ID = source.ID;

            source.History.CopyTo(dest.History);
            source.SumActivities.CopyTo(dest.SumActivities);
            source.PCARecons.CopyTo(dest.PCARecons);

            dest.CorrosionMititgationRemoveRC = source.CorrosionMititgationRemoveRC;
            dest.CorrosionMititgationReplaceRC = source.CorrosionMititgationReplaceRC;
            dest.BidItem = source.BidItem;
            dest.LaborMinimumID = source.LaborMinimumID;
        }

        /// <summary>
        /// Compares a fixed list of keys and returns the first non-zero result, so earlier keys
        /// dominate. Cat, Sel, Act, Sku, Desc and Unit come first, then search-result and
        /// retired-item identity, flags, coverage, sketch, owner and source fields, the activities
        /// and LaborMinimumID. Properties not in the list, such as ID, Div, Vendor and ApplyFactor,
        /// never affect the result. SumItemsDocExtensions.Add relies on this order to keep the
        /// collection sorted by Cat.
        /// </summary>
        public static int Compare(this ISumItemDoc self, ISumItemDoc peer)
        {
            int result = string.CompareOrdinal(self.Cat, peer.Cat);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Sel, peer.Sel);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Act, peer.Act);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Sku, peer.Sku);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Desc, peer.Desc);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Unit, peer.Unit);
            if (result != 0)
                return result;

            // Text forms are compared only when both items carry a search result. Otherwise the
            // raw ItemIDs decide, so an item with ItemID 0 sorts before one with ItemID 42.
            if ((self.SearchResultItem.ItemID != 0) && (peer.SearchResultItem.ItemID != 0))
            {
                result = string.CompareOrdinal(self.SearchResultItem.ToString(), peer.SearchResultItem.ToString());
                if (result != 0)
                    return result;
            }
            else
            {
                result = self.SearchResultItem.ItemID.CompareTo(peer.SearchResultItem.ItemID);
                if (result != 0)
                    return result;
            }

            // Retired items follow the same pattern: string forms are compared only when both are
            // RetiredItem drill-downs, and otherwise DrillDownItemID decides.
            if ((self.MILRetiredInfo.DrillDownType == Project.DrillDownEnum.RetiredItem) &&
                (peer.MILRetiredInfo.DrillDownType == Project.DrillDownEnum.RetiredItem))
            {
                result = string.CompareOrdinal(self.MILRetiredInfo.ToString(), peer.MILRetiredInfo.ToString());
                if (result != 0)
                    return result;
            }
            else
            {
                result = self.MILRetiredInfo.DrillDownItemID.CompareTo(peer.MILRetiredInfo.DrillDownItemID);
                if (result != 0)
                    return result;
            }

            result = self.Taxable.CompareTo(peer.Taxable);
            if (result != 0)
                return result;

            result = self.OPable.CompareTo(peer.OPable);
            if (result != 0)
                return result;

            result = self.BSCDontApply.CompareTo(peer.BSCDontApply);
            if (result != 0)
                return result;

            result = self.IsHomeowner.CompareTo(peer.IsHomeowner);
            if (result != 0)
                return result;

            result = self.IsCredit.CompareTo(peer.IsCredit);
            if (result != 0)
                return result;

            result = self.CoverageID.CompareTo(peer.CoverageID);
            if (result != 0)
                return result;

            result = self.SublimitCoverage.CompareTo(peer.SublimitCoverage);
            if (result != 0)
                return result;

            result = self.SketchClass.CompareTo(peer.SketchClass);
            if (result != 0)
                return result;

            result = self.SketchGroup.CompareTo(peer.SketchGroup);
            if (result != 0)
                return result;

            result = self.ManagementInformationReviewed.CompareTo(peer.ManagementInformationReviewed);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Owner, peer.Owner);
            if (result != 0)
                return result;

            result = self.Skipped.CompareTo(peer.Skipped);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.SkippedUser, peer.SkippedUser);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.TaskProjectGUID, peer.TaskProjectGUID);
            if (result != 0)
                return result;

            result = self.SketchAlgorithmType.CompareTo(peer.SketchAlgorithmType);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.PriceNote, peer.PriceNote);
            if (result != 0)
                return result;

            result = self.LifeExpectancy.CompareTo(peer.LifeExpectancy);
            if (result != 0)
                return result;

            result = self.DepreciationMaxPercent.CompareTo(peer.DepreciationMaxPercent);
            if (result != 0)
                return result;

            result = self.PaidIfIncurred.CompareTo(peer.PaidIfIncurred);
            if (result != 0)
                return result;

            result = self.XVACV.CompareTo(peer.XVACV);
            if (result != 0)
                return result;

            result = self.ShowPrefix.CompareTo(peer.ShowPrefix);
            if (result != 0)
                return result;

            result = self.XactInfoID.CompareTo(peer.XactInfoID);
            if (result != 0)
                return result;

            result = self.WebURL.CompareTo(peer.WebURL);
            if (result != 0)
                return result;

            result = self.Source.CompareTo(peer.Source);
            if (result != 0)
                return result;

            result = self.SourceDescription.CompareTo(peer.SourceDescription);
            if (result != 0)
                return result;

            result = self.ItemAddedSource.CompareTo(peer.ItemAddedSource);
            if (result != 0)
                return result;

            result = self.ItemAddedSourceDescription.CompareTo(peer.ItemAddedSourceDescription);
            if (result != 0)
                return result;

            result = self.FromComponent.CompareTo(peer.FromComponent);
            if (result != 0)
                return result;

            // Delegates to the activity collection's Compare, which decides only between items
            // that agree on every earlier key.
            result = self.SumActivities.Compare(peer.SumActivities);
            if (result != 0)
                return result;

            result = self.LaborMinimumID.CompareTo(peer.LaborMinimumID);
            if (result != 0)
                return result;

            return 0;
        }

        /// <summary>
        /// Orders by GetMainPhase, then by Cat and Sel joined into one string, then by Act and
        /// Desc. Because the strings are joined, Cat "AB" with Sel "C" and Cat "A" with Sel "BC"
        /// both give "ABC" and tie at that step. Items without activities get phase 0.
        /// </summary>
        public static int CompareByDivision(this ISumItemDoc self, ISumItemDoc peer)
        {
            var result = self.GetMainPhase().CompareTo(peer.GetMainPhase());
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Cat + self.Sel, peer.Cat + peer.Sel);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Act, peer.Act);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Desc, peer.Desc);
            if (result != 0)
                return result;

            return 0;
        }

        /// <summary>
        /// Orders by trade strings the caller supplies, then by the same Cat+Sel, Act and Desc keys
        /// as CompareByDivision. A blank trade sorts after any non-blank one: thisTrade "" against
        /// peerTrade "Drywall" returns 1, and the reverse returns -1. When both are blank, the
        /// trade step is skipped.
        /// </summary>
        public static int CompareByTrade(this ISumItemDoc self, ISumItemDoc peer, string thisTrade, string peerTrade)
        {
            var result = 0;
            if ((thisTrade.Length > 0) || (peerTrade.Length > 0))
            {
                if (thisTrade.Length == 0)
                    return 1;
                if (peerTrade.Length == 0)
                    return -1;
                result = string.CompareOrdinal(thisTrade, peerTrade);
                if (result != 0)
                    return result;
            }

            result = string.CompareOrdinal(self.Cat + self.Sel, peer.Cat + peer.Sel);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Act, peer.Act);
            if (result != 0)
                return result;

            result = string.CompareOrdinal(self.Desc, peer.Desc);
            if (result != 0)
                return result;

            return 0;
        }

        /// <summary>
        /// For an item whose Act is "&amp;", the phase comes from the first activity whose Act is
        /// "+". For any other Act it comes from the first activity in the list. Returns 0 when no
        /// such activity exists. That includes an "&amp;" item whose activities include none marked
        /// "+", because the first activity is not used as a fallback there.
        /// </summary>
        public static int GetMainPhase(this ISumItemDoc self)
        {
            if (self.Act == "&")
            {
                foreach (var sumAct in self.SumActivities.Items)
                {
                    if (sumAct.Act == "+")
                    {
                        return sumAct.PhaseID;
                    }
                }
            }
            else
            {
                var actDoc = self.SumActivities.Items.FirstOrDefault();
                if (actDoc != null)
                {
                    return actDoc.PhaseID;
                }
            }

            return 0;
        }

        /// <summary>
        /// Works like the other overload but adds an exact match on Desc, and a null desc skips
        /// that test. The early-stop flag still depends only on Cat.
        /// </summary>
        public static bool MeetsFilterCriteria(this ISumItemDoc self, string desc, string catCode, string selCode, string actCode, int? coverageID, Project.SumType sumType, out bool endIteration)
        {
            endIteration = false;
            if (((catCode == null) || (self.Cat == catCode)) &&
                ((desc == null) || (self.Desc == desc)) &&
                ((selCode == null) || (self.Sel == selCode)) &&
                ((actCode == null) || (self.Act == actCode)) &&
                (!(coverageID.HasValue) || (self.CoverageID == coverageID)) &&
                ((sumType == Project.SumType.All) || ((sumType == Project.SumType.Components) == self.FromComponent)))
            {
                return true;
            }

            //for now typically sorted by catcode so we can end iteration when we reach the last desired category
            //if we want to sort by some other kind of order in the future, this code will no longer be valid
            if ((catCode != null) && (string.CompareOrdinal(self.Cat, catCode) > 0))
            {
                endIteration = true;
            }

            return false;
        }

        /// <summary>
        /// Reads the Factor of the first activity whose Act equals act. A null result means either
        /// that no activity matched or that the match has a null Factor, and the caller cannot tell
        /// the two apart.
        /// </summary>
        public static int? GetFactorForActivity(this ISumItemDoc self, string act)
        {
            var sumActivityDoc = self.SumActivities.Items.FirstOrDefault(x => x.Act == act);
            return sumActivityDoc == null 
                ? default(int?) 
                : sumActivityDoc.Factor;
        }

        /// <summary>
        /// Updates only the first activity with a matching Act. When none matches, the call does
        /// nothing and reports nothing. Passing null clears the factor.
        /// </summary>
        public static void SetFactorForActivity(this ISumItemDoc self, string act, int? factor)
        {
            var sumActivityDoc = self.SumActivities.Items.FirstOrDefault(x => x.Act == act);
            if (sumActivityDoc != null)
            {
                sumActivityDoc.Factor = factor;
            }
        }

        /// <summary>
        /// True when at least one activity has UnitPriceModified set; an item with no activities
        /// returns false.
        /// </summary>
        public static bool UnitPriceModified(this ISumItemDoc self)
        {
            var sumActivityDoc = self.SumActivities.Items.FirstOrDefault(x => x.UnitPriceModified);
            return sumActivityDoc != null;
        }

        /// <summary>
        /// Same test as UnitPriceModified, applied to the SoftCostsModified flag.
        /// </summary>
        public static bool SoftCostsModified(this ISumItemDoc self)
        {
            var sumActivityDoc = self.SumActivities.Items.FirstOrDefault(x => x.SoftCostsModified);
            return sumActivityDoc != null;
        }

        /// <summary>
        /// A zero store, item or group argument and a null coverageID each act as wildcards, but
        /// the item itself must have a non-zero ItemID. Example: milStoreId 0, milItemID 12,
        /// milGroupID 0 and coverageID null match every item whose search result ItemID is 12,
        /// whatever its vendor or group.
        /// </summary>
        public static bool DoesSumItemMatch(this ISumItemDoc item, decimal milStoreId, decimal milItemID, decimal milGroupID, int? coverageID)
        {
            //Check to see if this item is a result of a change line item in the MIL. We want to update Grouping on all line items that came from the same change line item in the MIL.
            if ((item.SearchResultItem.ItemID != 0) && 
                ((milStoreId == 0) || (item.SearchResultItem.VendorID == milStoreId)) &&
                ((milItemID == 0) || (item.SearchResultItem.ItemID == milItemID)) && 
                ((milGroupID == 0) || (item.SearchResultItem.GroupID == milGroupID)) && 
                (!coverageID.HasValue || (item.CoverageID == coverageID)))
            {
                return true;
            }
            return false;
        }
    }
}
