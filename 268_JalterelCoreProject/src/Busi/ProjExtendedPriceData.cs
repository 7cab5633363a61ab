/*
 * Computes and holds the extended price of one estimate line item, split by coverage into plain
 * and factored amounts, with recoverable and non-recoverable depreciation, quantity and two kinds
 * of salvage. GetFromTransferItem fills an instance from a transfer item: it prices the item,
 * applies a coverage factor, works out a depreciation base and amount, and spreads the
 * depreciation over the priced components. For the "&" act it prices "+" and "-" separately and
 * adds the two results with operator+. The read methods then return these buckets. A static
 * dictionary of coverage factors, keyed by known coverage ID, is shared by all instances.
 */
using System;
using System.Collections.Generic;

using Jalterel.Common;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Sketch.CoreInterface.IO;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Each bucket starts null and is only allocated when something is stored in it, so every
    /// reader checks for null and treats a missing bucket as no data (null or 0).
    /// </summary>
    public class ProjExtendedPriceData
    {
        /// <summary>
        /// Priced item amounts per coverage, before and after the coverage factor; the factored
        /// copy is the plain one scaled by the factor percentage.
        /// </summary>
        private CovExtendedAmounts _item;
        private CovExtendedAmounts _factoredItem;
        /// <summary>
        /// Depreciation split into recoverable and non-recoverable buckets, each with a factored
        /// twin; an item's depreciation lands in only one pair, chosen by its Recoverable flag.
        /// </summary>
        private CovExtendedAmounts _recDeprec;
        private CovExtendedAmounts _factoredRecDeprec;
        private CovExtendedAmounts _nonRecDeprec;
        private CovExtendedAmounts _factoredNonRecDeprec;
        /// <summary>
        /// Quantity and the two salvage amounts, each broken down by the department ID returned
        /// from ResolveCoverageIDs.
        /// </summary>
        private BreakdownByIdDoubleVal _qty;
        private BreakdownByIdDoubleVal _salvageInsured;
        private BreakdownByIdDoubleVal _salvageSalvor;

        public ProjExtendedPriceData()
        {
            
        }

        /// <summary>
        /// Starts with every field null, so SetInformationFromPeer only needs to copy the buckets
        /// the peer actually holds.
        /// </summary>
        public ProjExtendedPriceData(ProjExtendedPriceData peer)
        {
            SetInformationFromPeer(peer);
        }

        /// <summary>
        /// Returns the instance to the empty state, in which every Get method answers null or 0.
        /// </summary>
        public void Reset()
        {
            _item = null;
            _factoredItem = null;

            _recDeprec = null;
            _factoredRecDeprec = null;

            _nonRecDeprec = null;
            _factoredNonRecDeprec = null;

            _qty = null;

            _salvageInsured = null;
            _salvageSalvor = null;
        }

        /// <summary>
        /// Reset must come first because SetInformationFromPeer only writes fields that are
        /// non-null in the peer; without it, a bucket this instance held but the peer lacks would
        /// survive the assignment.
        /// </summary>
        public void Assign(ProjExtendedPriceData peer)
        {
            Reset();
            SetInformationFromPeer(peer);
        }

        private static void AllocateItemIfNeeded(ProjExtendedPriceData retVal)
        {
            if (retVal._item == null)
            {
                retVal._item = new CovExtendedAmounts();
            }
        }

        private static void AllocateFactoredItemIfNeeded(ProjExtendedPriceData retVal)
        {
            if (retVal._factoredItem == null)
            {
                retVal._factoredItem = new CovExtendedAmounts();
            }
        }

        private static void AllocateRecDeprecIfNeeded(ProjExtendedPriceData retVal)
        {
            if (retVal._recDeprec == null)
            {
                retVal._recDeprec = new CovExtendedAmounts();
            }
        }

        private static void AllocateNonRecDeprecIfNeeded(ProjExtendedPriceData retVal)
        {
            if (retVal._nonRecDeprec == null)
            {
                retVal._nonRecDeprec = new CovExtendedAmounts();
            }
        }

        private static void AllocateSalvInsuredIfNeeded(ProjExtendedPriceData retVal)
        {
            if (retVal._salvageInsured == null)
            {
                retVal._salvageInsured = new BreakdownByIdDoubleVal();
            }
        }

        private static void AllocateSalvSalvorIfNeeded(ProjExtendedPriceData retVal)
        {
            if (retVal._salvageSalvor == null)
            {
                retVal._salvageSalvor = new BreakdownByIdDoubleVal();
            }
        }

        /// <summary>
        /// Makes sure both factored depreciation buckets exist, so later Add or Subtract calls on
        /// them cannot meet a null target; the unfactored depreciation buckets are allocated
        /// separately and only when needed.
        /// </summary>
        private static void ProtectMeFromNull(ProjExtendedPriceData priceData)
        {
            if (priceData._factoredNonRecDeprec == null)
            {
                priceData._factoredNonRecDeprec = new CovExtendedAmounts();
            }
            if (priceData._factoredRecDeprec == null)
            {
                priceData._factoredRecDeprec = new CovExtendedAmounts();
            }
        }

        /// <summary>
        /// Copies left, then adds each of right's non-null buckets into the copy, allocating the
        /// target bucket first if left lacked it; buckets null in right are left as copied from
        /// left. The quantity breakdown comes from left only and is not combined with right.
        /// Neither operand is changed.
        /// </summary>
        public static ProjExtendedPriceData operator+(ProjExtendedPriceData left, ProjExtendedPriceData right)
        {
            var retVal = new ProjExtendedPriceData(left);
            if (right._item != null)
            {
                AllocateItemIfNeeded(retVal);
                CovExtendedAmounts.Add(retVal._item, right._item);
            }

            if (right._factoredItem != null)
            {
                AllocateFactoredItemIfNeeded(retVal);
                CovExtendedAmounts.Add(retVal._factoredItem, right._factoredItem);
            }

            if (right._recDeprec != null)
            {
                AllocateRecDeprecIfNeeded(retVal);
                CovExtendedAmounts.Add(retVal._recDeprec, right._recDeprec);
            }

            // Called unconditionally, so the result always holds both factored depreciation
            // buckets, even when neither operand had them.
            ProtectMeFromNull(retVal);
            if (right._factoredRecDeprec != null)
            {
                CovExtendedAmounts.Add(retVal._factoredRecDeprec, right._factoredRecDeprec);
            }

            if (right._nonRecDeprec != null)
            {
                AllocateNonRecDeprecIfNeeded(retVal);
                CovExtendedAmounts.Add(retVal._nonRecDeprec, right._nonRecDeprec);
            }

            if (right._factoredNonRecDeprec != null)
            {
                CovExtendedAmounts.Add(retVal._factoredNonRecDeprec, right._factoredNonRecDeprec);
            }

            if (right._salvageInsured != null)
            {
                AllocateSalvInsuredIfNeeded(retVal);
                retVal._salvageInsured.Add(right._salvageInsured);
            }

            if (right._salvageSalvor != null)
            {
                AllocateSalvSalvorIfNeeded(retVal);
                retVal._salvageSalvor.Add(right._salvageSalvor);
            }

            return retVal;
        }

        /// <summary>
        /// Mirrors operator+ bucket by bucket: a bucket present only in right is allocated empty in
        /// the copy and then has right subtracted from it, so it ends up as right's amounts
        /// subtracted from an empty bucket.
        /// </summary>
        public static ProjExtendedPriceData operator-(ProjExtendedPriceData left, ProjExtendedPriceData right)
        {
            var retVal = new ProjExtendedPriceData(left);
            if (right._item != null)
            {
                AllocateItemIfNeeded(retVal);
                CovExtendedAmounts.Subtract(retVal._item, right._item);
            }

            if (right._factoredItem != null)
            {
                AllocateFactoredItemIfNeeded(retVal);
                CovExtendedAmounts.Subtract(retVal._factoredItem, right._factoredItem);
            }

            if (right._recDeprec != null)
            {
                AllocateRecDeprecIfNeeded(retVal);
                CovExtendedAmounts.Subtract(retVal._recDeprec, right._recDeprec);
            }

            ProtectMeFromNull(retVal);
            if (right._factoredRecDeprec != null)
            {
                CovExtendedAmounts.Subtract(retVal._factoredRecDeprec, right._factoredRecDeprec);
            }

            if (right._nonRecDeprec != null)
            {
                AllocateNonRecDeprecIfNeeded(retVal);
                CovExtendedAmounts.Subtract(retVal._nonRecDeprec, right._nonRecDeprec);
            }

            if (right._factoredNonRecDeprec != null)
            {
                CovExtendedAmounts.Subtract(retVal._factoredNonRecDeprec, right._factoredNonRecDeprec);
            }

            if (right._salvageInsured != null)
            {
                AllocateSalvInsuredIfNeeded(retVal);
                retVal._salvageInsured.Subtract(right._salvageInsured);
            }

            if (right._salvageSalvor != null)
            {
                AllocateSalvSalvorIfNeeded(retVal);
                retVal._salvageSalvor.Subtract(right._salvageSalvor);
            }

            return retVal;
        }

        /// <summary>
        /// Decides whether an item may be depreciated for the given act. It rejects the item when
        /// neither material nor non-material depreciation is on, when the item is paid if incurred,
        /// or when the act is "-" and removal depreciation is off. Factored items are also
        /// excluded: if none of the three factor options is available, the estimate decides through
        /// CoverageIsFactored; otherwise the item's own ApplyFactor flag decides.
        /// </summary>
        private static bool IsItemQualifiedForDepreciation(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act)
        {
            if (!epc.IsDepreciateMaterial && !epc.IsDepreciateNonMaterial)
            {
                return false;
            }
            if (trContainer.Item.PaidIfIncurred)
            {
                return false;
            } 
            if (!epc.IsDepreciateRemoval && (act == "-"))
            {
                return false;
            }
            var estData = epc.EstData;

            var gdProvider = estData.GetGeneralDataProvider();

            if (!(gdProvider.IsAvailable( AvailableEnum.FactorOnlyReplaceItems)                   || 
                  gdProvider.IsAvailable( AvailableEnum.FactorAllExceptRemoveItems)               || 
                  gdProvider.IsAvailable( AvailableEnum.FactorItems))                             )
            {
                if (estData.CoverageIsFactored(trContainer.Item))
                    return false;
            }
            else 
            {
                if (trContainer.Item.ApplyFactor)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the amount that depreciation is applied to, or 0 when the item does not qualify;
        /// "&amp;" is the sum of its "-" and "+" bases. With both material and non-material
        /// depreciation on, the base is the whole extended price. Otherwise it is the material part
        /// or the rest, taken from the activity's material total times quantity. Example: price
        /// 300, material 20 per unit, quantity 5 gives material 100, so material-only yields 100
        /// and non-material-only yields 200.
        /// </summary>
        public double GetDepreciationBase(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act)
        {
            if (act == "&")
            {
                return GetDepreciationBase(epc, trContainer, "-") + GetDepreciationBase(epc, trContainer, "+");
            }

            if (!IsItemQualifiedForDepreciation(epc, trContainer, act))
            {
                return 0;
            }

            double retVal = 0;

            var qty = trContainer.Item.Qty;

            var itemExtPrice = trContainer.Item.GetExtendedPrice(act, qty, epc.NumUnitPriceDecPlaces);

            if (epc.IsDepreciateMaterial && epc.IsDepreciateNonMaterial)
            {
                retVal = itemExtPrice;
            }
            else
            {
                // When the item has no activity for this act, the base stays 0.
                var activity = trContainer.Item.ItemActivities.GetByActivity(act);

                if (activity != null)
                {
                    var matExtPrice = Calculate.ExtendedCost(activity.GetMaterialTotal(), qty);
                    if (trContainer.Item.CreditItem)
                    {
                        // The material part is turned into a credit amount for credit items so
                        // that its sign agrees with the item's extended price before the two are
                        // combined.
                        matExtPrice = Calculate.CreditAmount(matExtPrice);
                    }
                    
                    if (!epc.IsDepreciateNonMaterial)
                    {
                        retVal = matExtPrice;
                    }
                    else
                    {
                        retVal = itemExtPrice - matExtPrice;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Finds the depreciation base of the opposite act that pairs with this one. When the item
        /// itself is "&amp;", it is the same item's base for the other act. Otherwise, when the
        /// item refers to another item, that item is loaded and used only if it is an "&amp;" item.
        /// Returns false, with the out value 0, when there is no such pairing.
        /// </summary>
        private bool GetOtherActDepBase(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act,out double otherActDepBase)
        {
            bool isAddingAct = act == "+";

            otherActDepBase = 0;

            if (trContainer.Item.Act == "&")
            {
                if (isAddingAct)
                {
                    otherActDepBase = GetDepreciationBase(epc, trContainer, "-");
                }
                else
                {
                    otherActDepBase = GetDepreciationBase(epc, trContainer, "+");
                }
                return true;
            }

            if (trContainer.Item.RefItemID > 0)
            {
                var refItemID = trContainer.Item.RefItemID;
                var refContainerWithItem = epc.EstData.CreateNewTransferContainerWithItem();

                // The referenced item is loaded into a fresh container created by the estimate; a
                // return value of 0 is the only case in which the loaded item is looked at.
                var retVal = refContainerWithItem.Item.GetFromLinObj(refContainerWithItem.Container, 
                                                                      epc.EstData.GetGeneralDataProvider().GetTranslator(),
                                                                      epc._estData.Estimate,
                                                                      refItemID);
                if (retVal == 0)
                {
                    if (refContainerWithItem.Item.Act == "&")
                    {
                        if (isAddingAct)
                        {
                            otherActDepBase = GetDepreciationBase(epc, refContainerWithItem, "-");
                        }
                        else
                        {
                            otherActDepBase = GetDepreciationBase(epc, refContainerWithItem, "+");
                        }
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Works out depreciation for items whose depreciation is entered as an amount, limited by
        /// the maximum rate applied to the base. Without a paired act, the result is min(amount,
        /// round(base × rate, 2)): base 200, rate 0.5 and amount 120 give 100.
        /// </summary>
        private double GetAmountDepreciation(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act,double totDepBase)
        {
            bool isAddOnAct = act == "+";
            bool isRemAct = act == "-";

            double deprec = trContainer.Item.Deprec;                    // the depreciation as amount
            double otherActDepBase;        // the depreciation base of the reference item (a or r)

            double tmpDepRecovMaxRate = epc.MaxDepRate;

            // GetOtherActDepBase is only called when removal depreciation is on and the act is "+"
            // or "-", and it fills otherActDepBase as a side effect; keep this condition order so
            // the out value is set before the block uses it.
            if (epc.IsDepreciateRemoval && (isRemAct || isAddOnAct) && GetOtherActDepBase(epc,trContainer,act,out otherActDepBase))                 
            {
                // for removal - calculate using the ref depreciation
                // depreciation per act does not make sense in this case (since it depends on the other act depreciation base)
                // so the value is devided according to the depreciation bases

                var depBaseTotal     = totDepBase + otherActDepBase;
                var depreciation     = SysMath.Round(depBaseTotal   * tmpDepRecovMaxRate, 2);
                var totDepreciation  = Math.Min(deprec, depreciation); // limit the total depreciation

                double depMinRateForActivity;  // max depreciation the activity base should not pass
                double currActDepRatio;        // the ratio between the activity base and all base

                // Both acts compute the "+" share the same way: for "+" the own base is the add-on
                // base, and for "-" the other base is. Example: "+" base 200, "-" base 100, rate
                // 0.5, amount 120: total 300, cap 150, total depreciation 120, "+" share min(80,
                // 100) = 80. The "+" act returns 80 and the "-" act returns 120 − 80 = 40, so the
                // two halves add up to the limited total.
                if (isAddOnAct)                        
                {
                    currActDepRatio        = totDepBase    / depBaseTotal;
                    depMinRateForActivity  = SysMath.Round(totDepBase    * tmpDepRecovMaxRate , 2);
                }
                else
                {
                    currActDepRatio        = otherActDepBase / depBaseTotal;
                    depMinRateForActivity  = SysMath.Round(otherActDepBase * tmpDepRecovMaxRate , 2);
                }

                // the activity cannot depreciate more than max rate allows
                var currActDepreciation = Math.Min(SysMath.Round(deprec * currActDepRatio ,2),depMinRateForActivity); 

                // calculate the result according to the current activity
                if (isAddOnAct)
                {
                    return currActDepreciation;
                }
                return totDepreciation - currActDepreciation;

            }
            // no ref and not addon
            var amountDepreciation = SysMath.Round(totDepBase * tmpDepRecovMaxRate, 2);

            var totDeprecAmount = Math.Min(deprec, amountDepreciation); // limit the total depreciation

            return totDeprecAmount;
        }

        /// <summary>
        /// Calculates total depreciation before addons (depreciation base without any addons)
        /// </summary>
        /// <param name="epc">a reference to the calculator.</param>
        /// <param name="trContainer"></param>
        /// <param name="act"></param>
        /// <param name="totDepBase"></param>
        /// <returns></returns>
        private double GetDepreciationBeforeAddons(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, double totDepBase)
        {
            if (SysMath.IsZero(totDepBase) || trContainer.Item.MarkedForReplacement)
            {
                return 0;
            }

            double retVal = 0;

            double actualRecovRate;        // only used for age dep
            double localMaxDepRate;        // the max dep rate by the line item limit & the rec fact max

            switch (trContainer.Item.DeprecType)
            {
                case DeprecType.Condition:
                case DeprecType.Industry:
                    {
                        // With the defect flag set, the actual rate comes from
                        // Calculate.GetActualDepreciationRate using the item's own maximum
                        // percentage; otherwise the item percentage is limited by the calculator's
                        // maximum rate, itself limited to 1. Example: 30 percent with a maximum
                        // rate of 0.25 gives 0.25, so a base of 400 yields 100.
                        var useFixedCodeForLineItemMaxDepreciationOverwritten = epc.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.DefectLineItemMaxDepreciationOverwritten);
                                       // max dep should be calculated according to the max(for condition) or actual(for industry) recovery                        
                        var transferItem = trContainer.Item;
                        double currActualDep;
                        if (useFixedCodeForLineItemMaxDepreciationOverwritten)
                        {
                            currActualDep         = Calculate.GetActualDepreciationRate(transferItem.Deprec * .01, epc.MaxDepRate, transferItem.MaxDeprecPercent * .01);
                        }
                        else
                        {
                            localMaxDepRate = Math.Min(1, epc.MaxDepRate);
                            currActualDep         = Math.Min(transferItem.Deprec * .01, localMaxDepRate);
                        }

                        retVal                = totDepBase * currActualDep;
                        break;
                    }

                case DeprecType.Amount:
                    // For amount depreciation the amount is computed as a positive figure and only
                    // then turned into a credit amount for credit items, which the other types get
                    // from a base that already carries that sign.
                    retVal = GetAmountDepreciation(epc,trContainer,act,totDepBase);
                    if (trContainer.Item.CreditItem)
                    {
                        retVal = Calculate.CreditAmount(retVal);
                    }
                    break;

                case DeprecType.Age:
                {
                    // Age depreciation uses the lower of the item's maximum percentage and the
                    // calculator's maximum rate as its cap, and passes it to the age rate
                    // calculation along with age, life expectancy and condition.
                    localMaxDepRate = Math.Min(trContainer.Item.MaxDeprecPercent * .01, epc.MaxDepRate);

                    actualRecovRate = Calculate.DepreciationByAgeRate( trContainer.Item.Age,
                                                                        trContainer.Item.LifeExpectancy,
                                                                        trContainer.Item.DeprecCondition,
                                                                        trContainer.Item.MaxDeprecPercent,
                                                                        localMaxDepRate);

                    retVal = totDepBase* actualRecovRate;
                        break;
                    }
            }

            // Limits the depreciation to the base. For credit items or negative bases the values
            // are negative, so Math.Max keeps the magnitude from passing the base; for positive
            // bases Math.Min does the same.
            if (trContainer.Item.CreditItem || SysMath.IsNegative(totDepBase))
            {
                retVal = Math.Max(retVal, totDepBase);
            }
            else
            {
                retVal = Math.Min(retVal, totDepBase);
            }

            retVal = SysMath.Round(retVal, 2);

            //if there are warnings on item and the defect 28 bills and does not depreciate then the depreciation is 0...
            if (epc.EstData != null && epc.EstData.LIN_ShouldDisableDepreciationOptions(trContainer.Item)
                && epc.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su8ResetReprice))
            {
                retVal = 0;
            }

            return retVal;
        }


        //
        // Retrieve totDepBeforeAddons (depreciation base without any addons);
        //
        public double GetDepreciationBeforeAddons(ProjExtendedPriceCalculator epc,ITransferContainerWithItem trContainer, string act)
        {
            if (act == "&")
            {
                double addDep = GetDepreciationBeforeAddonsSingleAct(epc, trContainer, "-") +
                                GetDepreciationBeforeAddonsSingleAct(epc, trContainer, "+");

                if (IgnoreDepreciation(epc, trContainer, addDep))
                    return 0;

                return addDep;
            }
            
            if ((act == "-") || (act=="+"))
            {
                var singleDep = GetDepreciationBeforeAddonsSingleAct(epc, trContainer, act);

                if (!IgnoreDepreciation(epc, trContainer, singleDep))
                    return singleDep;

                var otherDep = GetDepreciationBeforeAddonsSingleOtherAct(epc, trContainer, act);

                var tmpDep = singleDep + otherDep;

                if (IgnoreDepreciation(epc, trContainer, tmpDep))
                    return 0;

                return singleDep;
            }
            
            var dep = GetDepreciationBeforeAddonsSingleAct(epc, trContainer, act);
            if (IgnoreDepreciation(epc, trContainer, dep))
            {
                return 0;
            }
            return dep;
        }

        /// <summary>
        /// Computes the base for the act and converts it with the private overload, so the two
        /// steps always use the same act.
        /// </summary>
        private double GetDepreciationBeforeAddonsSingleAct(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act)
        {
            var totDepBase = GetDepreciationBase(epc, trContainer, act);
            return GetDepreciationBeforeAddons(epc, trContainer, act, totDepBase);
        }

        /// <summary>
        /// Applies this item's depreciation type and settings to the paired act's base; returns 0
        /// when GetOtherActDepBase finds no pairing.
        /// </summary>
        private double GetDepreciationBeforeAddonsSingleOtherAct(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act)
        {
            double otherActDepBase;
            if (GetOtherActDepBase(epc, trContainer, act, out otherActDepBase))
            {
                return GetDepreciationBeforeAddons(epc, trContainer, act, otherActDepBase);
            }
            return 0;
        }

        /// <summary>
        /// Tells whether depreciation is small enough to be dropped. The check is off when the
        /// threshold is 0 or negative, and it covers only Condition, Industry and Age types. For
        /// per-labor-unit items and unit "RL" the value is compared per unit. Example: threshold 5,
        /// depreciation 12, quantity 4 gives 3 per unit, so it is ignored.
        /// </summary>
        private bool IgnoreDepreciation(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, double totDepBeforeAddons)
        {
            DeprecType detprecType = trContainer.Item.DeprecType;

            if (SysMath.CompareDoubles(epc.IgnoreItemDeprUnder, 0) <= 0)
            {
                return false;
            }

            // if ignore feature is on the check the depreciation base
            if ((detprecType != DeprecType.Condition)     && 
                (detprecType != DeprecType.Industry)      &&  
                (detprecType != DeprecType.Age)          )
            {
                return false;
            }

            double currTotDepBase;
            if ((epc._estData.Estimate.UnitHasTag( trContainer.Item.Unit, UnitTag.PerLaborUnit)) || 
                (trContainer.Item.Unit == "RL"))
            {
                currTotDepBase = totDepBeforeAddons / trContainer.Item.Qty;
            }
            else
            {
                currTotDepBase = totDepBeforeAddons;
            }

            if (SysMath.CompareDoubles(Math.Abs(currTotDepBase), epc.IgnoreItemDeprUnder) < 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Shared across all instances and calls: the most recent coverage factor given for each
        /// known coverage ID, used as a fallback when an item's activity has no factor of its own.
        /// </summary>
        private static Dictionary<int,int> _coverageFactors = new Dictionary<int, int>();
        /// <summary>
        /// Prices the item using its own act.
        /// </summary>
        public bool GetFromTransferItem(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, out string errMsg)
        {
            return GetFromTransferItem(epc, trContainer, trContainer.Item.Act, out errMsg);
        }

        /// <summary>
        /// Records the given coverage factor for the item's known coverage ID, replacing any
        /// earlier value, before pricing; the recorded value is only read when the item applies a
        /// factor and its activity has none.
        /// </summary>
        public bool GetFromTransferItem(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out string errMsg, int coverageFactor)
        {
            ITransferItemDoc itemDoc = trContainer.Item;

            if (!_coverageFactors.ContainsKey(itemDoc.KnownCoverageID))
            {
                _coverageFactors.Add(itemDoc.KnownCoverageID, coverageFactor);
            }
            else if (_coverageFactors[itemDoc.KnownCoverageID] != coverageFactor)
            {
                _coverageFactors[itemDoc.KnownCoverageID] = coverageFactor;
            }

            return GetFromTransferItem(epc, trContainer, act, out errMsg);
        }

        /// <summary>
        /// Works out whether depreciation is to be skipped: with an ignore threshold set, a
        /// depreciation of exactly 0 from the public GetDepreciationBeforeAddons, which returns 0
        /// when under the threshold, turns it off. For "&amp;" the same flag is passed to separate
        /// "+" and "-" passes, whose sum replaces this instance's contents.
        /// </summary>
        public bool GetFromTransferItem(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out string errMsg)
        {
            bool ignoreDeprec = false;

            if (SysMath.CompareDoubles(epc.IgnoreItemDeprUnder, 0) > 0)
            {
                if (SysMath.CompareDoubles(GetDepreciationBeforeAddons(epc, trContainer, act),0) == 0)
                {
                    ignoreDeprec = true;
                }
            }

            if (act == "&")
            {
                var tmpPos = new ProjExtendedPriceData();
                var tmpNeg = new ProjExtendedPriceData();
                // On a failure the other temporary is not computed and this instance stays
                // unchanged; errMsg carries the failing pass's message.
                if (!tmpPos.GetFromTransferItem(epc, trContainer, "+", out errMsg, ignoreDeprec))
                {
                    return false;
                }

                if (!tmpNeg.GetFromTransferItem(epc, trContainer, "-", out errMsg, ignoreDeprec))
                {
                    return false;
                }

                Assign(tmpPos + tmpNeg);
                return true;
            }

            return GetFromTransferItem(epc, trContainer, act, out errMsg, ignoreDeprec);
        }

        /// <summary>
        /// Resets and then fills this instance for a single act. Non-item transfer entries succeed
        /// with every bucket left null. Otherwise the item is priced, the factored copy is made,
        /// and depreciation is added unless skipped. Returns false, with errMsg set by the pricing
        /// call, when pricing fails.
        /// </summary>
        private bool GetFromTransferItem(ProjExtendedPriceCalculator epc, ITransferContainerWithItem trContainer, string act, out string errMsg, bool ignoreDeprec)
        {
            ITransferItemDoc item = trContainer.Item;

            errMsg = "";
            Reset();

            if (item.Type != TransferItemType.Item)
                return true;
            int depID;
            int covID;
            epc.EstData.ResolveCoverageIDs(item, false, out depID, out covID);

            _item = new CovExtendedAmounts();
            _factoredItem = new CovExtendedAmounts();
            _qty = new BreakdownByIdDoubleVal();
            _salvageInsured = new BreakdownByIdDoubleVal();
            _salvageSalvor = new BreakdownByIdDoubleVal();
            double qty = item.Qty;

            // Salvage is recorded only for "+" and "M". It is 0 for credit items when the defect
            // flag is on, and otherwise limited to the item's extended price: salvage 150 on a
            // price of 100 is stored as 100. It is filed under the department ID, in the bucket
            // chosen by the salvage type.
            if ((act == "+") || (act == "M"))
            {
                var salvAmount = item.SalvageAmount;

                if (epc.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su4ResetReprice) && item.CreditItem)
                {
                    salvAmount = 0;  
                }
                else if (salvAmount > 0)
                {
                     double itemPrice = item.GetExtendedPrice(act, item.Qty, epc.NumUnitPriceDecPlaces);
                     if (SysMath.CompareDoubles(salvAmount, itemPrice) > 0)
                     {
                          salvAmount = itemPrice;
                     }
                }

                switch (item.SalvageType)
                {
                    case Busi.SalvageType.Insured:
                        _salvageInsured.Set(depID, salvAmount);
                        break;
                    case Busi.SalvageType.Salvor:
                        _salvageSalvor.Set(depID, salvAmount);
                        break;
                }
            }

            LaborEfficienciesType laborEfficiencyType = epc.EstData.Estimate.Prm.LaborEfficienciesTypeValue;

            // The factor is a percentage; 100 means unfactored. It is taken from the activity
            // first, then from the shared dictionary, and only when the item applies a factor.
            int coverageFactor = 100;

            if (item.ApplyFactor)
            {
                var maybeCoverageFactor = item.GetFactorForActivity(act);
                if (maybeCoverageFactor.HasValue)
                {
                    coverageFactor = maybeCoverageFactor.Value;
                }
                else if (_coverageFactors.ContainsKey(item.KnownCoverageID))
                {
                    coverageFactor = _coverageFactors[item.KnownCoverageID];
                }
            }

            var itemExtPriceData = new ExtendedPriceData();
            if (!itemExtPriceData.GetFromTransferItem(epc, trContainer,
                                                     epc.UsingTaxableDefaultsPricelist, act,
                                                     true, true, true, true,
                                                     laborEfficiencyType,
                                                     epc._estData.Estimate.EmbeddedPL.CategoryForRemove,  out errMsg, coverageFactor))  return false;

            _item.Add(depID, covID, itemExtPriceData);
            // The factored copy is the priced data scaled by the percentage: a factor of 80
            // multiplies every component by 0.8.
            _factoredItem.Add(depID, covID, itemExtPriceData.Multiply(coverageFactor * 0.01, epc));

            if (!ignoreDeprec)
            {
                double totDepBase     = GetDepreciationBase(epc,trContainer, act);                  //total depreciation base (for calculation of dep amount)

                double totDepBeforeAddons = GetDepreciationBeforeAddons(epc,trContainer,act,totDepBase); // depreciation base without any addons (summed up)

                // The ratio of depreciation to base is applied to each priced component, so the
                // depreciation is spread in proportion across them. Example: 50 of depreciation on
                // a base of 200 gives 0.25, so every component is depreciated by a quarter.
                var depToDepRatio1   = (SysMath.IsZero(totDepBase)) ? 0 : (totDepBeforeAddons / totDepBase);

                if (!SysMath.IsZero(depToDepRatio1))
                {

                    // apply for all coverages according to price list's status

                    ExtendedPriceData toBeDepreciated;
                    // When every part of the price is depreciable, the already priced data is
                    // reused; otherwise the item is priced again with only the depreciable parts
                    // switched on, and that second pricing can also fail.
                    if ( epc.IsDepreciateMaterial    && 
                         epc.IsDepreciateNonMaterial &&
                         epc.IsDepreciateAddons      &&
                         epc.IsDepreciateTaxes )
                    {
                        toBeDepreciated = itemExtPriceData;
                    }
                    else
                    {
                        toBeDepreciated = new ExtendedPriceData();
                        if (!toBeDepreciated.GetFromTransferItem(epc, trContainer,
                                                                 epc.UsingTaxableDefaultsPricelist, act,
                                                                 epc.IsDepreciateMaterial,epc.IsDepreciateNonMaterial,
                                                                 epc.IsDepreciateAddons, epc.IsDepreciateTaxes,
                                                                 laborEfficiencyType, epc._estData.Estimate.EmbeddedPL.CategoryForRemove, out errMsg, coverageFactor))
                        {
                            return false;
                        }
                    }

                    // Creates the factored depreciation buckets, which the Add calls below write
                    // into.
                    ProtectMeFromNull(this);

                    ExtendedPriceData depreciation = toBeDepreciated.Multiply(depToDepRatio1, epc);

                    if (item.Recoverable)
                    {
                        AllocateRecDeprecIfNeeded(this);
                        _recDeprec.Add(depID, covID, depreciation);
                        _factoredRecDeprec.Add(depID, covID, depreciation.Multiply(coverageFactor / 100.0, epc));
                    }
                    else
                    {
                        AllocateNonRecDeprecIfNeeded(this);
                        _nonRecDeprec.Add(depID, covID, depreciation);
                        _factoredNonRecDeprec.Add(depID, covID, depreciation.Multiply(coverageFactor / 100.0, epc));
                    }
                }
            }
            // Quantity is stored under the department ID whether or not depreciation was computed.
            _qty.Set(depID, qty);

            return true;
        }

        /// <summary>
        /// Returns null when no item has been priced; otherwise the amounts are gathered through
        /// the coverage collection by CovExtendedAmounts.
        /// </summary>
        public ExtendedPriceData GetItem(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            if (_item == null)
            {
                return null;
            }
            return _item.GetExtPriceData(coveragesAndSublimits);
        }

        public ExtendedPriceData GetFactoredItem(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            return _factoredItem?.GetExtPriceData(coveragesAndSublimits);
        }

        /// <summary>
        /// Replacement cost total over the whole item, or 0 when nothing was priced.
        /// </summary>
        public double GetRcvTotal()
        {
            ExtendedPriceData extData = GetItem(null);
            if (extData == null)
            {
                return 0;
            }
            return extData.TotalPrice;
        }

        public double GetTaxTotal()
        {
            var extData = GetItem(null);
            if (extData == null)
            {
                return 0;
            }
            return extData.GetTax();
        }

        public ExtendedPriceData GetRecDeprec(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            if (_recDeprec == null)
            {
                return null;
            }
            return _recDeprec.GetExtPriceData(coveragesAndSublimits);
        }

        public ExtendedPriceData GetFactoredRecDeprec(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            if (_factoredRecDeprec == null)
            {
                return null;
            }
            return _factoredRecDeprec.GetExtPriceData(coveragesAndSublimits);
        }

        public ExtendedPriceData GetNonRecDeprec(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            if (_nonRecDeprec == null)
            {
                return null;
            }
            return _nonRecDeprec.GetExtPriceData(coveragesAndSublimits);
        }

        public ExtendedPriceData GetFactoredNonRecDeprec(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            if (_factoredNonRecDeprec == null)
            {
                return null;
            }
            return _factoredNonRecDeprec.GetExtPriceData(coveragesAndSublimits);
        }

        /// <summary>
        /// Adds the recoverable and non-recoverable parts when both exist, returns whichever one
        /// exists otherwise, and null when neither does.
        /// </summary>
        private static ExtendedPriceData GetDeprec(ExtendedPriceData recDeprec, ExtendedPriceData nonRecDeprec)
        {
            if ((recDeprec != null) && (nonRecDeprec != null))
            {
                return recDeprec + nonRecDeprec;
            }
            return recDeprec ?? nonRecDeprec;
        }

        public ExtendedPriceData GetDeprec(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            ExtendedPriceData recDep = GetRecDeprec(coveragesAndSublimits);
            ExtendedPriceData nonRecDep = GetNonRecDeprec(coveragesAndSublimits);

            return GetDeprec(recDep, nonRecDep);
        }

        /// <summary>
        /// Total depreciation of both kinds, or 0 when the item carries none.
        /// </summary>
        public double GetDeprecTotal()
        {
            ExtendedPriceData extData = GetDeprec(null);
            if (extData == null)
            {
                return 0;
            }
            return extData.TotalPrice;
        }

        /// <summary>
        /// Quantity total for the given coverage IDs, as BreakdownByIdDoubleVal computes it; 0 when
        /// no quantity was stored.
        /// </summary>
        public double GetQty(IEnumerable<int> covIDs)
        {
            if (_qty == null)
            {
                return 0;
            }
            return _qty.GetTotal(covIDs);
        }

        public double GetQty() => GetQty(null);

        /// <summary>
        /// Salvage total of the requested kind for the given coverage IDs; any other salvage type
        /// returns 0.
        /// </summary>
        public double GetSalvage(IEnumerable<int> covIDs, SalvageType salvType)
        {
            switch (salvType)
            {
                case Busi.SalvageType.Insured:
                    return _salvageInsured.GetTotal(covIDs);
                case Busi.SalvageType.Salvor:
                    return _salvageSalvor.GetTotal(covIDs);
            }
            return 0;
        }

        /// <summary>
        /// Sum of insured and salvor salvage for the given coverage IDs.
        /// </summary>
        public double GetSalvageTotal(IEnumerable<int> covIDs)
        {
            return _salvageInsured.GetTotal(covIDs) + _salvageSalvor.GetTotal(covIDs);
        }

        /// <summary>
        /// Copies each bucket the peer holds through its type's copy constructor, leaving fields
        /// the peer lacks as they are; callers either start empty or call Reset first.
        /// </summary>
        private void SetInformationFromPeer(ProjExtendedPriceData peer)
        {

            if (peer._item != null)
            {
                _item = new CovExtendedAmounts(peer._item);
            }

            if (peer._factoredItem != null)
            {
                _factoredItem = new CovExtendedAmounts(peer._factoredItem);
            }

            if (peer._recDeprec != null)
            {
                _recDeprec = new CovExtendedAmounts(peer._recDeprec);
            }
            if (peer._factoredRecDeprec != null)
            {
                _factoredRecDeprec = new CovExtendedAmounts(peer._factoredRecDeprec);
            }

            if (peer._nonRecDeprec != null)
            {
                _nonRecDeprec = new CovExtendedAmounts(peer._nonRecDeprec);
            }

            if (peer._factoredNonRecDeprec != null)
            {
                _factoredNonRecDeprec = new CovExtendedAmounts(peer._factoredNonRecDeprec);
            }

            if (peer._qty != null)
            {
                _qty = new BreakdownByIdDoubleVal(peer._qty);
            }

            if (peer._salvageInsured != null)
            {
                _salvageInsured = new BreakdownByIdDoubleVal(peer._salvageInsured);
            }

            if (peer._salvageSalvor != null)
            {
                _salvageSalvor = new BreakdownByIdDoubleVal(peer._salvageSalvor);
            }
        }
    }
}
