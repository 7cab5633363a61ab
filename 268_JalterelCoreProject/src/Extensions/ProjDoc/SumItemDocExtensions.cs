/*
 * Extension methods over a single ISumItemDoc that filter, compare, copy and inspect it. Compare
 * sets a field-by-field order that starts with Cat, Sel and Act by ordinal comparison.
 * SumItemsDocExtensions.Add keeps lists sorted with that order, and the filter overloads use the
 * same Cat-first order so a caller scanning a sorted list can stop once items move past the
 * requested Cat. Each field Compare reads is also set by CopyTo or passed to a nested CopyTo,
 * which moves one item's content onto another. The remaining helpers answer yes/no questions about
 * the item's search result and its activity list.
 */
using Sketch.CoreEnumerations;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {

    public static class SumItemDocExtensions {

        #region Extensions
        /// <summary>
        /// Tests the item against optional filters. A null string or null coverageID skips that
        /// test, and SumType.None skips the component test; every supplied filter must match
        /// exactly, using ordinal string equality. endIteration is raised only on a failed match
        /// whose Cat sorts after catCode. A caller walking items kept in Compare order, which is
        /// Cat first, can stop there, because no later item can match that Cat.
        /// </summary>
        public static bool MeetsFilterCriteria(this ISumItemDoc sumItemDoc, string catCode, string selCode, string actCode, int? coverageID, SumType sumType, out bool endIteration) {
            // Cleared first because an out parameter must be assigned on every path, including a
            // successful match.
            endIteration = false;

            if (catCode == null || sumItemDoc.Cat == catCode) {
                if (selCode == null || sumItemDoc.Sel == selCode) {
                    if (actCode == null || sumItemDoc.Act == actCode) {
                        if (coverageID == null || sumItemDoc.CoverageID == (int)coverageID) {
                            // Components requires FromComponent to be true, and any other value
                            // except None requires it to be false. For example, sumType Components
                            // with FromComponent false fails here.
                            if (sumType == SumType.None || (sumType == SumType.Components) == sumItemDoc.FromComponent) {
                                return true;
                            }
                        }
                    }
                }
            }

            // Reached only on a mismatch. With catCode "B" and item Cat "C" the ordinal comparison
            // is positive, so endIteration becomes true. With item Cat "A" it stays false and the
            // scan continues. With a null catCode nothing ends early.
            if (catCode != null && string.CompareOrdinal(sumItemDoc.Cat, catCode) > 0) {
                endIteration = true;
            }

            return false;
        }

        /// <summary>
        /// Both the ItemID and the GroupID of SearchResultItem must be strictly positive; zero or a
        /// negative value in either gives false.
        /// </summary>
        public static bool IsFromMIL(this ISumItemDoc sumItemDoc) {
            return sumItemDoc.SearchResultItem.ItemID > 0 && sumItemDoc.SearchResultItem.GroupID > 0;
        }

        /// <summary>
        /// Scalar properties are assigned directly. SearchResultItem, MILRetiredInfo, History,
        /// SumActivities and PCARecons go through their own CopyTo, with dest's existing instances
        /// as the target, so dest keeps those objects and they must already exist on it. ID is
        /// copied as well, so dest ends up carrying source's ID.
        /// </summary>
        public static void CopyTo(this ISumItemDoc source, ISumItemDoc dest) {
            dest.Cat = source.Cat;
            dest.CatId = source.CatId;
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
        /// Compares two items field by field and returns the first nonzero result, so earlier
        /// fields dominate. Cat, Sel, Act, Sku, Desc and Unit come first, by ordinal comparison;
        /// this is the Cat-first order that endIteration in the filter overloads and
        /// SumItemsDocExtensions.Add rely on. ID is not compared, so two items that differ only in
        /// ID compare equal.
        /// </summary>
        public static int Compare(this ISumItemDoc self, ISumItemDoc peer) {
            int ret = string.CompareOrdinal(self.Cat, peer.Cat);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.Sel, peer.Sel);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.Act, peer.Act);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.Sku, peer.Sku);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.Desc, peer.Desc);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.Unit, peer.Unit);

            if (ret != 0) {
                return ret;
            }

            // When both items carry a nonzero ItemID, their SearchResultItem strings are compared
            // ordinally. Otherwise only the ItemIDs are compared, so an item with ItemID 0 sorts
            // before one with ItemID 5. Two items with ItemID 0 tie here and fall through to the
            // next fields.
            if (self.SearchResultItem.ItemID != 0 && peer.SearchResultItem.ItemID != 0) {
                ret = string.CompareOrdinal(self.SearchResultItem.ToString(), peer.SearchResultItem.ToString());

                if (ret != 0) {
                    return ret;
                }
            }
            else {
                ret = self.SearchResultItem.ItemID.CompareTo(peer.SearchResultItem.ItemID);

                if (ret != 0) {
                    return ret;
                }
            }

            // MILRetiredInfo follows the same pattern: the full strings are compared only when
            // both are RetiredItem drill-downs. In any other combination only DrillDownItemID is
            // compared.
            if (self.MILRetiredInfo.DrillDownType == DrillDownEnum.RetiredItem && peer.MILRetiredInfo.DrillDownType == DrillDownEnum.RetiredItem) {
                ret = string.CompareOrdinal(self.MILRetiredInfo.ToString(), peer.MILRetiredInfo.ToString());

                if (ret != 0) {
                    return ret;
                }
            }
            else {
                ret = self.MILRetiredInfo.DrillDownItemID.CompareTo(peer.MILRetiredInfo.DrillDownItemID);

                if (ret != 0) {
                    return ret;
                }
            }

            // From here on, booleans, numbers and enums use their own CompareTo, so for a bool,
            // false sorts before true.
            ret = self.Taxable.CompareTo(peer.Taxable);

            if (ret != 0) {
                return ret;
            }

            ret = self.OPable.CompareTo(peer.OPable);

            if (ret != 0) {
                return ret;
            }

            ret = self.BSCDontApply.CompareTo(peer.BSCDontApply);

            if (ret != 0) {
                return ret;
            }

            ret = self.IsHomeowner.CompareTo(peer.IsHomeowner);

            if (ret != 0) {
                return ret;
            }

            ret = self.IsCredit.CompareTo(peer.IsCredit);

            if (ret != 0) {
                return ret;
            }

            ret = self.CoverageID.CompareTo(peer.CoverageID);

            if (ret != 0) {
                return ret;
            }

            ret = self.SublimitCoverage.CompareTo(peer.SublimitCoverage);

            if (ret != 0) {
                return ret;
            }

            ret = self.SketchClass.CompareTo(peer.SketchClass);

            if (ret != 0) {
                return ret;
            }

            ret = self.SketchGroup.CompareTo(peer.SketchGroup);

            if (ret != 0) {
                return ret;
            }

            ret = self.ManagementInformationReviewed.CompareTo(peer.ManagementInformationReviewed);

            if (ret != 0) {
                return ret;
            }

            // CompareOrdinal places null before any non-null string, so a missing Owner sorts
            // first.
            ret = string.CompareOrdinal(self.Owner, peer.Owner);

            if (ret != 0) {
                return ret;
            }

            ret = self.Skipped.CompareTo(peer.Skipped);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.SkippedUser, peer.SkippedUser);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.TaskProjectGUID, peer.TaskProjectGUID);

            if (ret != 0) {
                return ret;
            }

            ret = self.SketchAlgorithmType.CompareTo(peer.SketchAlgorithmType);

            if (ret != 0) {
                return ret;
            }

            ret = string.CompareOrdinal(self.PriceNote, peer.PriceNote);

            if (ret != 0) {
                return ret;
            }

            ret = self.LifeExpectancy.CompareTo(peer.LifeExpectancy);

            if (ret != 0) {
                return ret;
            }

            ret = self.DepreciationMaxPercent.CompareTo(peer.DepreciationMaxPercent);

            if (ret != 0) {
                return ret;
            }

            ret = self.PaidIfIncurred.CompareTo(peer.PaidIfIncurred);

            if (ret != 0) {
                return ret;
            }

            ret = self.XVACV.CompareTo(peer.XVACV);

            if (ret != 0) {
                return ret;
            }

            ret = self.ShowPrefix.CompareTo(peer.ShowPrefix);

            if (ret != 0) {
                return ret;
            }

            ret = self.XactInfoID.CompareTo(peer.XactInfoID);

            if (ret != 0) {
                return ret;
            }

            // These string fields use the instance CompareTo, which is culture-sensitive rather
            // than ordinal, and it is called on self's value.
            ret = self.WebURL.CompareTo(peer.WebURL);

            if (ret != 0) {
                return ret;
            }

            ret = self.Source.CompareTo(peer.Source);

            if (ret != 0) {
                return ret;
            }

            ret = self.SourceDescription.CompareTo(peer.SourceDescription);

            if (ret != 0) {
                return ret;
            }

            ret = self.ItemAddedSource.CompareTo(peer.ItemAddedSource);

            if (ret != 0) {
                return ret;
            }

            ret = self.ItemAddedSourceDescription.CompareTo(peer.ItemAddedSourceDescription);

            if (ret != 0) {
                return ret;
            }

            ret = self.FromComponent.CompareTo(peer.FromComponent);

            if (ret != 0) {
                return ret;
            }

            // The activity lists are compared through their own Compare, and a nonzero result
            // there decides the order.
            ret = self.SumActivities.Compare(peer.SumActivities);

            if (ret != 0) {
                return ret;
            }

            ret = self.LaborMinimumID.CompareTo(peer.LaborMinimumID);

            if (ret != 0) {
                return ret;
            }

            // A result of 0 means every compared field matched. Fields that CopyTo sets but this
            // method skips, such as Vendor or ID, have no effect on equality.
            return 0;
        }

        /// <summary>
        /// Applies the same filter as the other overload, plus an exact Desc match when desc is
        /// non-null. endIteration still depends only on Cat, so a Desc mismatch on its own never
        /// ends the iteration.
        /// </summary>
        public static bool MeetsFilterCriteria(this ISumItemDoc self, string desc, string catCode, string selCode, string actCode, int? coverageID, SumType sumType, out bool endIteration) {
            endIteration = false;

            if (catCode == null || self.Cat == catCode) {
                if (desc == null || self.Desc == desc) {
                    if (selCode == null || self.Sel == selCode) {
                        if (actCode == null || self.Act == actCode) {
                            if (coverageID == null || self.CoverageID == (int)coverageID) {
                                if (sumType == SumType.None || (sumType == SumType.Components) == self.FromComponent) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            if (catCode != null && string.CompareOrdinal(self.Cat, catCode) > 0) {
                endIteration = true;
            }

            return false;
        }

        #region Old Overloaded Methods
        /// <summary>
        /// Sets Factor on the first activity whose Act equals act by exact string equality; if none
        /// matches, nothing changes. factor may be null and is assigned unchanged.
        /// </summary>
        public static void SetFactorForActivity(this ISumItemDoc self, string act, int? factor) {
            var sumAct = self.SumActivities.Items.FirstOrDefault(x => x.Act == act);

            if (sumAct != null) {
                sumAct.Factor = factor;
            }
        }

        /// <summary>
        /// True when at least one activity in SumActivities has UnitPriceModified set; an empty
        /// activity list gives false.
        /// </summary>
        public static bool UnitPriceModified(this ISumItemDoc self) {
            return self.SumActivities.Items.FirstOrDefault(x => x.UnitPriceModified) != null;
        }

        /// <summary>
        /// Same test as UnitPriceModified, applied to the SoftCostsModified flag.
        /// </summary>
        public static bool SoftCostsModified(this ISumItemDoc self) {
            return self.SumActivities.Items.FirstOrDefault(x => x.SoftCostsModified) != null;
        }

        /// <summary>
        /// Matches only items whose SearchResultItem.ItemID is nonzero. milStoreId, milItemID and
        /// milGroupID each act as a wildcard when 0; otherwise each must equal VendorID, ItemID and
        /// GroupID respectively. A null coverageID skips the coverage test. Example: milStoreId 0,
        /// milItemID 12, milGroupID 0 and coverageID null match any item whose ItemID is 12.
        /// </summary>
        public static bool DoesSumItemMatch(this ISumItemDoc item, decimal milStoreId, decimal milItemID, decimal milGroupID, int? coverageID) {
            if (item.SearchResultItem.ItemID != 0) {
                if (milStoreId == 0 || item.SearchResultItem.VendorID == milStoreId) {
                    if (milItemID == 0 || item.SearchResultItem.ItemID == milItemID) {
                        if (milGroupID == 0 || item.SearchResultItem.GroupID == milGroupID) {
                            if (coverageID.HasValue) {
                                return item.CoverageID == coverageID.Value;
                            }
                            else {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
        #endregion

        #endregion
    }
}
