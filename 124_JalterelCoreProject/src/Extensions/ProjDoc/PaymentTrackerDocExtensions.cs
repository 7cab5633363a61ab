using System;
using System.Collections.Generic;
using Jalterel.Core.Project.ProjDoc;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Static so its members work as extensions on IPaymentTrackerDoc. ReplaceCodeUpgradeIDs,
    /// IsPermitCoverage, the two loss-of-use name lookups and the ContainsNonZero overloads that
    /// take IProjectDoc first are plain static helpers instead.
    /// </summary>
    public static class PaymentTrackerDocExtensions
    {
        /// <summary>
        /// Rewrites every item's Replaces and ReplacedBy sets through idMatching, which maps old
        /// item IDs to new ones. An ID with no entry in the map is dropped, not kept. For example,
        /// Replaces {5, 9} with the map {5→101} becomes {101}. RenumberIDs calls this last, once
        /// CodeUpgradeIDsMatching holds every renamed item.
        /// </summary>
        public static void ReplaceCodeUpgradeIDs(
            IPTWorksheetDoc worksheetDoc, Dictionary<int, int> idMatching)
        {
            foreach (IPTHeaderDoc hdr in worksheetDoc.Items)
            {
                foreach (IPTItemDoc item in hdr.Items)
                {
                    IList<int> toListInt = new List<int>();
                    foreach (int itemRefID in item.Replaces)
                    {
                        int refID;
                        if (idMatching.TryGetValue(itemRefID, out refID))
                        {
                            toListInt.Add(refID);
                        }
                    }
                    // The set is replaced by a new ReadOnlySet rather than edited in place; with
                    // no matches it becomes empty.
                    item.Replaces = new ReadOnlySet<int>((toListInt));

                    toListInt = new List<int>();
                    foreach (int itemRefID in item.ReplacedBy)
                    {
                        int refID;
                        if (idMatching.TryGetValue(itemRefID, out refID))
                        {
                            toListInt.Add(refID);
                        }
                    }
                    // Same translation for the reverse link, so both directions of a replacement
                    // pair point at the new IDs.
                    item.ReplacedBy = new ReadOnlySet<int>((toListInt));
                }
            }
        }

        /// <summary>
        /// Reports whether a non-voided ACV_RCDeferred payment issued on a supplement
        /// (SupplementNum above 0) distributed money to one of the listed coverages. It stops at
        /// the first matching distribution. With no payments or an empty list it returns false.
        /// </summary>
        public static bool GetSupplementPaymentMade(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            foreach (IPTPaymentDoc paymentDoc in doc.Payments.Items)
            {
                if (!paymentDoc.Voided &&
                    paymentDoc.PaymentType == PTPaymentType.ACV_RCDeferred &&
                    paymentDoc.SupplementNum > 0)
                {
                    foreach (IPTPaymentDistDoc distDoc in paymentDoc.PTPaymentDists.Items)
                    {
                        if (covIDList.Contains(distDoc.CoverageID))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as one item in the listed coverages that is not deleted and not a direct
        /// replacement has an action with a nonzero replacement cost and receipts. Actions whose
        /// replacement cost compares equal to zero under SysMath.CompareDoubles are ignored even if
        /// they hold receipts.
        /// </summary>
        public static bool HasAnyReceipts(this IPaymentTrackerDoc doc, CoverageIDList covIDList)
        {
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covIDList.Contains(itemDoc.CoverageID) && !itemDoc.Deleted() &&
                        !itemDoc.IsDirectReplacement())
                    {
                        foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                        {
                            if (SysMath.CompareDoubles(itemActDoc.GetReplacementCost(), 0) != 0 &&
                                itemActDoc.HasReceipts())
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Pre-increments LastPTID and returns it, so the document always remembers the highest ID
        /// issued. For example, LastPTID 40 returns 41 and leaves 41 stored. Each call consumes an
        /// ID even if the caller discards it.
        /// </summary>
        public static int GetNextAvailPTID(this IPaymentTrackerDoc doc)
        {
            return ++doc.LastPTID;
        }

        /// <summary>
        /// Based on the CoverageID, return the type of PT Doc (Room vs Category)
        /// </summary>
        /// <param name="doc">doc</param>
        /// <param name="coverageID">coverageID</param>
        /// <returns>PT Type (Room or Category)</returns>
        public static PaymentTrackerType GetGroupingTypeFromCoverageID(
            this IPaymentTrackerDoc doc, int coverageID)
        {
            // Category grouping needs both the GroupByCoverage switch and membership of the
            // coverage in the category list. Every other case falls back to ByRoom, including
            // GroupByCoverage being false.
            if (doc.GroupByCoverage && doc.GroupByCategoryCoverageIDs.Contains(coverageID))
            {
                return PaymentTrackerType.ByCategory;
            }
            return PaymentTrackerType.ByRoom;
        }

        /// <summary>
        /// Looks up a coverage/sub-coverage pair in the two-level RcbEstimatedRemaining cache. It
        /// returns null when the outer dictionary is null, the coverage key is missing, the
        /// coverage was reset to a null inner dictionary, or the sub-coverage is absent. A stored
        /// null value also comes back as null.
        /// </summary>
        public static double? RCBEstimatedRemaining(this IPaymentTrackerDoc doc, int covID, int subCovID)
        {
            if (doc.RcbEstimatedRemaining != null &&
                doc.RcbEstimatedRemaining.ContainsKey(covID) &&
                doc.RcbEstimatedRemaining[covID] != null &&
                doc.RcbEstimatedRemaining[covID].ContainsKey(subCovID))
            {
                return doc.RcbEstimatedRemaining[covID][subCovID];
            }
            return null;
        }

        /// <summary>
        /// Resets one coverage by setting its inner dictionary to null while keeping the key.
        /// Lookups then return null for all its sub-coverages, and the next
        /// AddAmountToRCBEstimatedRemainingDictionary call builds a fresh inner dictionary. A
        /// coverage with no entry is left alone.
        /// </summary>
        public static void ResetRCBEstimatedRemaining(this IPaymentTrackerDoc doc, int covID)
        {
            if (doc.RcbEstimatedRemaining != null &&
                doc.RcbEstimatedRemaining.ContainsKey(covID) &&
                doc.RcbEstimatedRemaining[covID] != null)
            {
                doc.RcbEstimatedRemaining[covID] = null;
            }
        }

        /// <summary>
        /// Removes every coverage entry; unlike the lookups above, it requires
        /// RcbEstimatedRemaining to be non-null.
        /// </summary>
        public static void ResetAllRCBEstimatedRemaining(this IPaymentTrackerDoc doc)
        {
            doc.RcbEstimatedRemaining.Clear();
        }

        /// <summary>
        /// Fills RcbEstimatedRemaining for one coverage. Each ordinary sub-limit gets its estimated
        /// RC-base total cut by GetReducedRC. Under the Defect50982 flag, additional-amount
        /// sub-limits wait for a second pass that needs ACV figures gathered in the first. Finally,
        /// sub-coverage 0 receives the coverage-level reduction of the combined sum. Amounts are
        /// added onto existing entries, so calling this twice without a reset doubles them. If
        /// projDoc has no such coverage, only the main amount is computed.
        /// </summary>
        public static void CalculateAdjustedRCBEstimatedRemaining(
            this IPaymentTrackerDoc doc, IProjectDoc projDoc, int covID)
        {
            // totalAmount collects the reduced sub-limit amounts plus the raw main amount and
            // feeds the final coverage-level reduction. addlLimitTotal collects ACV held by
            // additional-amount sub-limits, each capped at its aggregate, and raises the coverage
            // limit in that reduction.
            double totalAmount = 0;
            double addlLimitTotal = 0;

            // The counter is raised here and lowered just before the final GetReducedRC call. The
            // sub-limit work below therefore runs one level deeper than that last call. Each
            // GetReducedRC overload also raises and lowers the counter around its own body.
            doc.GetRecDepreciationCount++;
            ICoverageDoc coverageDoc;
            if (projDoc.Get(covID, out coverageDoc))
            {
                // totalACV gathers ACV that additional-amount sub-limits carry beyond their
                // aggregate. subLimitACV gathers ordinary sub-limits' ACV net of excess ACV and
                // capped at their aggregate. Both are inputs to the additional-limit GetReducedRC
                // overload in the second loop.
                IList<ISubLimitDoc> addlCovList = new List<ISubLimitDoc>();
                double totalACV = 0;
                double subLimitACV = 0;
                // Creates the coverage's deduct record when missing, so the sub-deduct lookup
                // below always has a parent.
                IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
                foreach (ISubLimitDoc subLimitDoc in coverageDoc.SubLimits.Items)
                {
                    int subCovID = subLimitDoc.ID;
                    // The worksheet's estimated RC-base total for this sub-limit alone; this is
                    // the amount the limits and deductible reduce.
                    double amt = doc.Worksheet.GetDataPiece(PTDataPiece.RCBEstimatedTotal, doc, covID, subCovID);
                    if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
                    {
                        // Additional-amount sub-limits are not reduced in this pass; only their
                        // ACV above the aggregate is noted. For example, ACV 1,200 on an aggregate
                        // of 1,000 adds 200 to totalACV, while ACV 800 adds 0.
                        if (subLimitDoc.IsAdditionalAmountLimit)
                        {
                            double ACVTotal = doc.GetACVTotal(projDoc, coverageDoc.ID, subLimitDoc.ID);
                            totalACV += SysMath.AtLeastZero(ACVTotal - subLimitDoc.AggregateAmount);
                            addlCovList.Add(subLimitDoc);
                        }
                        else
                        {
                            // Each ordinary sub-limit starts from the deductible already absorbed
                            // by all sub-limit excess ACV. dedAbsorbed and dedApplied are fresh
                            // locals each iteration, so absorption computed for one sub-limit does
                            // not carry into the next.
                            double dedAbsorbed = doc.GetDedAbsorbedBySubCovs(projDoc, covID);
                            double dedApplied = dedAbsorbed;
                            double amt1 = doc.GetReducedRC(projDoc, amt, covID, subCovID, ref dedAbsorbed, ref dedApplied);
                            doc.AddAmountToRCBEstimatedRemainingDictionary(covID, subCovID, amt1);
                            totalAmount += amt1;
                            // A missing sub-deduct counts as zero excess ACV. The contribution is
                            // ACV minus excess, capped at the aggregate. For example, ACV 900,
                            // excess 100 and aggregate 500 contribute 500.
                            IPTSubDeductDoc subDed = ded.SubDeductsDoc.GetByID(subLimitDoc.ID);
                            double excessACV = subDed != null ? subDed.ExcessACV : 0;
                            subLimitACV += Math.Min(doc.GetACVTotal(projDoc, coverageDoc.ID, subLimitDoc.ID) - excessACV, subLimitDoc.AggregateAmount);
                        }
                    }
                    else
                    {
                        // Without the flag every sub-limit goes through the four-argument overload
                        // from zero absorption, nothing is deferred, addlCovList stays empty and
                        // addlLimitTotal stays 0.
                        double dedAbsorbed = 0;
                        double amt2 = doc.GetReducedRC(projDoc, amt, covID, subCovID, ref dedAbsorbed);
                        doc.AddAmountToRCBEstimatedRemainingDictionary(covID, subCovID, amt2);
                        totalAmount += amt2;
                    }
                }
                // Second pass over additional-amount sub-limits. Each stores its full reduced
                // amount under its own ID, but only the part above its aggregate joins
                // totalAmount. Its ACV up to the aggregate raises the coverage limit. For example,
                // reduced 1,500 on aggregate 1,000 adds 500 to totalAmount, and ACV 700 adds 700
                // to addlLimitTotal.
                foreach (ISubLimitDoc subLimitDoc in addlCovList)
                {
                    double amt = doc.Worksheet.GetDataPiece(PTDataPiece.RCBEstimatedTotal, doc, covID, subLimitDoc.ID);
                    double retCost = doc.GetReducedRC(projDoc, amt, coverageDoc, subLimitDoc, totalACV, subLimitACV);
                    doc.AddAmountToRCBEstimatedRemainingDictionary(covID, subLimitDoc.ID, retCost);
                    double acvTotal = doc.GetACVTotal(projDoc, covID, subLimitDoc.ID);
                    addlLimitTotal += Math.Min(acvTotal, subLimitDoc.AggregateAmount);
                    totalAmount += SysMath.AtLeastZero(retCost - subLimitDoc.AggregateAmount);
                }
            }

            // Sub-coverage 0 is the coverage's own worksheet amount; it joins the sum unreduced,
            // because the coverage-level cap below is applied to the whole.
            double mainAmount = doc.Worksheet.GetDataPiece(PTDataPiece.RCBEstimatedTotal, doc, covID, 0);
            totalAmount += mainAmount;
            doc.GetRecDepreciationCount--;
            // The coverage-level result is stored under sub-coverage 0, so that entry reflects the
            // whole coverage, not only its sub-coverage 0 rows.
            mainAmount = doc.GetReducedRC(projDoc, totalAmount, covID, addlLimitTotal);
            doc.AddAmountToRCBEstimatedRemainingDictionary(covID, 0, mainAmount);
        }

        /// <summary>
        /// Adds amount into the [covID][subCovID] cell, creating the inner dictionary or the key
        /// when absent. A stored null counts as zero. For example, an existing 100 plus 25 stores
        /// 125, and a coverage reset to null gets a new inner dictionary holding just 25.
        /// RcbEstimatedRemaining itself must be non-null.
        /// </summary>
        static void AddAmountToRCBEstimatedRemainingDictionary(this IPaymentTrackerDoc doc, 
            int covID, int subCovID, double amount)
        {
            if (doc.RcbEstimatedRemaining.ContainsKey(covID))
            {
                if (doc.RcbEstimatedRemaining[covID] != null)
                {
                    if (doc.RcbEstimatedRemaining[covID].ContainsKey(subCovID))
                    {
                        double? curAmount = doc.RcbEstimatedRemaining[covID][subCovID];
                        if (curAmount == null)
                        {
                            doc.RcbEstimatedRemaining[covID][subCovID] = amount;
                        }
                        else
                        {
                            doc.RcbEstimatedRemaining[covID][subCovID] = doc.RcbEstimatedRemaining[covID][subCovID] + amount;
                        }
                    }
                    else
                    {
                        doc.RcbEstimatedRemaining[covID].Add(subCovID, amount);
                    }
                    
                }
                else
                {
                    Dictionary<int, double?> amounts = new Dictionary<int, double?>();
                    amounts.Add(subCovID, amount);
                    doc.RcbEstimatedRemaining[covID] = amounts;
                }
            }
            else
            {
                Dictionary<int, double?> amounts = new Dictionary<int, double?>();
                amounts.Add(subCovID, amount);
                doc.RcbEstimatedRemaining.Add(covID, amounts);
            }
        }

        /// <summary>
        /// Cuts a sub-limit amount so that what is paid or outstanding plus this amount stays
        /// within the sub-limit aggregate; any unused deductible absorbs part of the overage first.
        /// The cut applies only with limits on, an existing coverage and a positive policy limit;
        /// otherwise amt is just rounded and floored at zero. deductAbsorbed reports deductible use
        /// back to the caller. dedApplied is threaded into GetOutstandingACVSettlement, which can
        /// advance it.
        /// </summary>
        static double GetReducedRC(this IPaymentTrackerDoc doc, IProjectDoc projDoc, double amt, int covID,
            int subCovID, ref double deductAbsorbed, ref double dedApplied)
        {
            doc.GetRecDepreciationCount++;
            ICoverageDoc coverageDoc;
            if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits)
            {
                if (projDoc.Get(covID, out coverageDoc) &&
                    SysMath.CompareDoubles(projDoc.GetPolicyLimitAmount(coverageDoc), 0) > 0)
                {
                    IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
                    IPTSubDeductDoc subDed = ded.SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);
                    double directReplacementTotal = doc.GetDirectReplacement(covID, subCovID);
                    double acvPaymentTotal = doc.Payments.GetACVPaymentsTotal(projDoc, covID, subCovID);
                    double nonRetainedRcPaymentTotal = doc.Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID);

                    double retainedRcPaymentTotal = doc.Payments.GetRCPaymentsTotal(projDoc, 
                        covID, subCovID, null);
                    // Money already charged against the sub-limit: direct replacements, ACV
                    // payments, advance payments and retained RC payments.
                    double nonOutstandingPayments = directReplacementTotal +
                                                    acvPaymentTotal + nonRetainedRcPaymentTotal +
                                                    retainedRcPaymentTotal;
                    double outstandingAcv = 0;
                    // A negative outstanding settlement counts as zero, so an overpaid sub-limit
                    // cannot lower the total.
                    double totalPayments = nonOutstandingPayments + Math.Max(doc.GetOutstandingACVSettlement(
                        projDoc, covID, subCovID, ref dedApplied, ref outstandingAcv), 0);

                    // Unpaid salvage: ACV plus RC base paid, less everything counted and the
                    // sub-limit's excess ACV, floored at zero. It absorbs deductible before the
                    // over-limit amount does.
                    double respSalvageAmt = Math.Max(doc.Worksheet.GetDataPiece(PTDataPiece.ACV, doc, covID, subCovID) +
                                                     doc.Worksheet.GetDataPiece(PTDataPiece.RCBPaid, doc, covID, subCovID) -
                                                     totalPayments - subDed.ExcessACV, 0);

                    // Projected total against the sub-limit: paid and outstanding money plus the
                    // amount being reduced, less any overpayment.
                    double totalAdvRcPayments =
                        totalPayments +
                        amt
                        - doc.GetOverpayment(projDoc, covID, subCovID);
                    // Only a sub-limit with this ID and a positive aggregate can cut amt;
                    // otherwise the amount passes through untouched.
                    foreach (ISubLimitDoc subLimitDoc in coverageDoc.SubLimits.Items)
                    {
                        if (subLimitDoc.ID == subCovID &&
                            SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0) > 0)
                        {
                            // adjAmt is how far the projection exceeds the aggregate; for example,
                            // aggregate 5,000 against a projection of 5,800 gives 800.
                            double adjAmt = (totalAdvRcPayments - subLimitDoc.AggregateAmount);
                            if (SysMath.CompareDoubles(adjAmt, 0) > 0)
                            {
                                // Deductible still free to absorb is the full Deduct less what is
                                // already absorbed, floored at zero. Salvage is applied first,
                                // then the over-limit amount.
                                double dedRemainAbsorbed = Math.Max(ded.Deduct - deductAbsorbed, 0);
                                if (SysMath.CompareDoubles(respSalvageAmt, 0) > 0)
                                {
                                    // Salvage covering the free deductible marks it fully
                                    // absorbed; smaller salvage takes its share. For example, 500
                                    // free and salvage 200 raise the absorbed figure by 200 and
                                    // leave 300 free.
                                    if (SysMath.CompareDoubles(respSalvageAmt, dedRemainAbsorbed) >= 0)
                                    {
                                        deductAbsorbed = ded.Deduct;
                                        dedRemainAbsorbed = 0;
                                    }
                                    else
                                    {
                                        deductAbsorbed += respSalvageAmt;
                                        dedRemainAbsorbed -= respSalvageAmt;
                                    }
                                }
                                if (SysMath.CompareDoubles(dedRemainAbsorbed, 0) > 0)
                                {
                                    // The free deductible then soaks up the overage. Continuing
                                    // the example, 300 free against 800 over leaves 500 to cut and
                                    // marks the deductible fully absorbed. 900 free would absorb
                                    // all 800 and cut nothing.
                                    if (SysMath.CompareDoubles(dedRemainAbsorbed, adjAmt) > 0)
                                    {
                                        deductAbsorbed += adjAmt;
                                        adjAmt = 0;
                                    }
                                    else
                                    {
                                        adjAmt -= dedRemainAbsorbed;
                                        deductAbsorbed = ded.Deduct;
                                    }
                                }
                                // amt loses only what the deductible could not absorb.
                                amt -= adjAmt;
                            }                 
                        }
                    }
                }
            }
            doc.GetRecDepreciationCount--;
            // Rounded to cents and floored at zero, so a cut larger than amt yields 0.
            return Math.Max(SysMath.Round(amt, 2), 0);
        }

        // non fixed code version
        static double GetReducedRC(this IPaymentTrackerDoc doc, IProjectDoc projDoc, double amt, int covID,
            int subCovID, ref double deductAbsorbed)
        {
            // Used when the Defect50982 flag is off. It makes the same sub-limit cut, with three
            // differences: payments are the single non-loss-of-use total, salvage absorbs no
            // deductible, and the deductible available comes from the record's DeductAbsorbed
            // instead of Deduct.
            doc.GetRecDepreciationCount++;
            ICoverageDoc coverageDoc;
            if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits)
            {
                if (projDoc.Get(covID, out coverageDoc) &&
                    SysMath.CompareDoubles(projDoc.GetPolicyLimitAmount(coverageDoc), 0) > 0)
                {
                    IPTDeductDoc deductDoc = doc.Deducts.GetByIDCreateIfNecessary(covID);
                    double amtPaid = doc.Payments.GetNonLossOfUsePaymentsTotal(covID, subCovID);

                    // The four-argument outstanding settlement is added only when positive, and
                    // any overpayment is taken off.
                    double totalAdvRcPayments =
                        amtPaid +
                        amt
                        - doc.GetOverpayment(projDoc, covID, subCovID) + Math.Max(doc.GetOutstandingACVSettlement(
                                                                                      projDoc, covID, subCovID), 0);
                    foreach (ISubLimitDoc subLimitDoc in coverageDoc.SubLimits.Items)
                    {
                        if (subLimitDoc.ID == subCovID &&
                            SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0) > 0)
                        {
                            double adjAmt = (totalAdvRcPayments - subLimitDoc.AggregateAmount);
                            if (SysMath.CompareDoubles(adjAmt, 0) > 0)
                            {
                                // Not floored at zero: when deductAbsorbed already exceeds
                                // DeductAbsorbed, the difference is negative and absorption is
                                // skipped.
                                double dedRemainAbsorbed = deductDoc.DeductAbsorbed - deductAbsorbed;
                                if (SysMath.CompareDoubles(dedRemainAbsorbed, 0) > 0)
                                {
                                    if (SysMath.CompareDoubles(dedRemainAbsorbed, adjAmt) > 0)
                                    {
                                        deductAbsorbed += adjAmt;
                                        adjAmt = 0;
                                    }
                                    else
                                    {
                                        adjAmt -= dedRemainAbsorbed;
                                        deductAbsorbed = deductDoc.DeductAbsorbed;
                                    }
                                }
                                amt -= adjAmt;
                            }
                        }
                    }
                }
            }
            doc.GetRecDepreciationCount--;
            return Math.Max(SysMath.Round(amt, 2), 0);
        }

        static double GetReducedRC(this IPaymentTrackerDoc doc, IProjectDoc projDoc, double amt, int covID, 
            double addlLimitAdjustment)
        {
            // Coverage-level reduction of a summed amount. A negative maxAcv comes out of amt
            // first. If anything remains, coinsurance RC beyond RC base paid is subtracted. With
            // limits on, the result is capped at the factored policy limit plus
            // addlLimitAdjustment, less the positive part of maxAcv.
            doc.GetRecDepreciationCount++;
            IPTDeductDoc deductDoc = doc.Deducts.GetByIDCreateIfNecessary(covID);
            CoverageIDList covIdList = new CoverageIDList {covID};
            double RcBaseRemaining = doc.Worksheet.GetDataPiece(PTDataPiece.RCBPaid, doc, covIdList);
            // maxAcv is ACV less deductible and excess ACV plus RC base paid. For example, ACV
            // 10,000, deductible 1,000, excess 0 and paid 500 give 9,500. ACV 600 against a 1,000
            // deductible with nothing paid gives -400, and amt drops by 400.
            double maxAcv = doc.GetACVTotal(projDoc, covIdList) - doc.Deducts.GetDeduct(covID) -
                            deductDoc.ExcessACV + RcBaseRemaining;
            if (SysMath.CompareDoubles(maxAcv, 0) < 0)
            {
                amt += maxAcv;
            }
            if (SysMath.CompareDoubles(amt, 0) > 0)
            {
                // Coinsurance RC counts only beyond what the RC base already paid, and never adds
                // to amt.
                double amtToSubtract = Math.Max(deductDoc.CoInsRC - RcBaseRemaining, 0);
                amt -= amtToSubtract;

                ICoverageDoc coverageDoc;
                if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits)
                {
                    if (projDoc.Get(covID, out coverageDoc))
                    {
                        double policyLimit = projDoc.GetPolicyLimitAmount(coverageDoc);
                        if (SysMath.CompareDoubles(policyLimit, 0) > 0)
                        {
                            // A positive Factor is a percentage of the limit, so a limit of
                            // 100,000 with Factor 110 gives 110,000. A Factor of zero or below
                            // leaves the limit unchanged.
                            double withUpgrades = coverageDoc.Factor > 0
                                ? SysMath.Round(policyLimit * coverageDoc.Factor * .01, 2)
                                : policyLimit;
                            withUpgrades += addlLimitAdjustment;
                            double coinsuranceAmt = Math.Max((maxAcv), 0);
                            // The cap is the limit left after the ACV portion. For example,
                            // 110,000 plus 2,000 of additional-limit ACV minus a maxAcv of 9,500
                            // allows 102,500.
                            double totalLimit = withUpgrades - coinsuranceAmt;
                            if (amt > totalLimit)
                            {
                                amt = totalLimit;
                            }
                        }
                    }
                }
            }
            doc.GetRecDepreciationCount--;
            return Math.Max(SysMath.Round(amt, 2), 0);
        }

        static double GetReducedRC(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, double amt, ICoverageDoc cov, ISubLimitDoc addlCov,
            double additionalLimitAcvAppliedToMainCoverage, double subLimitAcv)
        {
            // Reduction for one additional-amount sub-limit. A negative coverage-level maxAcv
            // lowers amt; here maxAcv is built without excess ACV. With limits on, amt is capped
            // at the factored policy limit left after three amounts: the main ACV, the
            // additional-limit overflow ACV and the ordinary sub-limits' ACV. The part of this
            // sub-limit's own aggregate its ACV has not used is then added to the cap.
            doc.GetRecDepreciationCount++;
            CoverageIDList covIdList = new CoverageIDList { cov.ID };
            double RcBaseRemaining = doc.Worksheet.GetDataPiece(PTDataPiece.RCBPaid, doc, covIdList);
            double maxAcv = doc.GetACVTotal(projDoc, covIdList) -
                            doc.Deducts.GetDeduct(cov.ID) + RcBaseRemaining;
            if (SysMath.CompareDoubles(maxAcv, 0) < 0)
            {
                amt += maxAcv;
            }
            if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits)
            {
                double policyLimit = projDoc.GetPolicyLimitAmount(cov);
                double withUpgrades = cov.Factor > 0
                    ? SysMath.Round(policyLimit * cov.Factor * .01, 2)
                    : policyLimit;
                // Sub-coverage 0 ACV, including permits and fees, is the main coverage's claim on
                // the limit.
                double totalAcvForRc = doc.GetACVTotal(projDoc, cov.ID, 0);
                double amtForAddlLimit = SysMath.AtLeastZero(addlCov.AggregateAmount - doc.GetACVTotal(projDoc, cov.ID,
                                             addlCov.ID));
                // For example, limit 100,000, main ACV 60,000, overflow 200 and sub-limit ACV
                // 5,000 leave 34,800. An aggregate of 1,000 with own ACV 700 adds 300, capping amt
                // at 35,100.
                double limitForCoverage = SysMath.AtLeastZero(withUpgrades - totalAcvForRc - additionalLimitAcvAppliedToMainCoverage - subLimitAcv) + amtForAddlLimit;
                if (amt > limitForCoverage)
                {
                    amt = limitForCoverage;
                }
            }
            doc.GetRecDepreciationCount--;
            return Math.Max(SysMath.Round(amt, 2), 0);
        }

        #region Adjusted Values

        /// <summary>
        /// Overpayment across coverages. Each coverage's adjusted ACV counts as zero when negative.
        /// Direct replacements, advance and ACV payments and the reduced RC base paid on deleted
        /// items are then subtracted. A negative result is returned as a positive overpayment, and
        /// otherwise the result is 0. For example, adjusted 8,000 against payments of 8,300 gives
        /// 300.
        /// </summary>
        public static double GetOverpayment(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, CoverageIDList covIDList)
        {
            double totalAdjAcv = 0;
            foreach (int covID in covIDList)
            {
                totalAdjAcv += Math.Max(0, doc.GetAdjustedACVSettlement(projDoc, covID));
            }
            // Supplement -1 counts deleted items from every supplement.
            double totalRcbPaidRemaining = doc.GetReducedRCBPaidOfDeletedItems(covIDList, -1);
            double amt = SysMath.Round(totalAdjAcv - doc.GetDirectReplacement(covIDList) - doc.GetAdvancedPayments(covIDList) - doc.GetACVPayments(covIDList) -
                          totalRcbPaidRemaining, 2);
            if (SysMath.IsNegative(amt))
            {
                return -amt;
            }
            return 0;
        }

        /// <summary>
        /// The same overpayment rule for one sub-coverage, using the sub-coverage payment totals.
        /// The deleted-item term is the reduced figure under the Defect50982 flag and the plain
        /// total otherwise.
        /// </summary>
        public static double GetOverpayment(this IPaymentTrackerDoc doc, IProjectDoc projDoc, int covID, int subCovID)
        {
            double adjAcv = Math.Max(0, doc.GetAdjustedACVSettlement(projDoc, covID, subCovID));
            double totalRcbPaidOfDeletedItems = projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982) ?
                doc.GetReducedRCBPaidOfDeletedItems(projDoc, covID, subCovID) : doc.GetTotalRCBPaidOfDeletedItems(covID, subCovID);
            double amt = SysMath.Round(adjAcv - doc.GetDirectReplacement(covID, subCovID) -
                          doc.Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID) -
                          doc.Payments.GetACVPaymentsTotal(projDoc, covID, subCovID) - totalRcbPaidOfDeletedItems, 2);
            if (SysMath.IsNegative(amt))
            {
                return -amt;
            }
            return 0;
        }

        /// <summary>
        /// Sums RCBPaid of actions that are deleted, or whose item is a direct replacement, across
        /// the listed coverages. suppNum below zero takes every supplement; otherwise only actions
        /// of that supplement count.
        /// </summary>
        public static double GetTotalRCBPaidOfDeletedItems(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList, int suppNum)
        {
            double amt = 0;
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covIDList.Contains(itemDoc.CoverageID))
                    {
                        foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                        {
                            if (itemActDoc.Deleted || itemDoc.IsDirectReplacement())
                            {
                                if (suppNum < 0 || itemActDoc.SupplementNum == suppNum)
                                {
                                    amt += itemActDoc.RCBPaid;
                                }
                            }
                        }
                    }
                }
            }
            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Single-pair version with no supplement filter; items must match both CoverageID and
        /// SubCoverage.
        /// </summary>
        public static double GetTotalRCBPaidOfDeletedItems(this IPaymentTrackerDoc doc, int covID, int subCovID)
        {
            double amt = 0;
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covID == itemDoc.CoverageID && subCovID == itemDoc.SubCoverage)
                    {
                        foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                        {
                            if (itemActDoc.Deleted || itemDoc.IsDirectReplacement())
                            {
                                amt += itemActDoc.RCBPaid;
                            }
                        }
                    }
                }
            }
            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Coverage-level outstanding ACV without AFFD payments, discarding the deferred-adjustment
        /// output.
        /// </summary>
        public static double GetOutstandingACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID)
        {
            double t;
            return GetOutstandingACVSettlement(doc, projDoc,
                covID, false, out t);
        }

        public static double GetOutstandingACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, bool affd, out double defAdjust)
        {
            return GetOutstandingACVSettlement(doc, projDoc, covID, null, affd, out defAdjust);
        }

        /// <summary>
        /// Outstanding ACV for a coverage. When overpaid, it returns the adjusted ACV less
        /// coinsurance and excess ACV if that ACV is negative, or else just minus those two. Under
        /// the Defect50982 flag it sums the sub-coverage calculation over the selected sub-limits
        /// and sub-coverage 0. It then trims the sum so payments plus outstanding stay within the
        /// factored limit. Otherwise it takes adjusted ACV minus all payments, deleted-item RC base
        /// paid and both deduct amounts.
        /// </summary>
        public static double GetOutstandingACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, IList<int[]> subIDList, bool affd, out double defAdjust)
        {
            // defAdjust starts at 0 and grows only on the flagged path; the early overpaid return
            // leaves it at 0.
            defAdjust = 0;
            CoverageIDList covIDList = new CoverageIDList { covID };
            IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
            double dedMax = ded.CoInsACV + ded.ExcessACV;
            // Overpayment is checked first at coverage level; if any exists, the payment-based
            // calculation is skipped.
            if (SysMath.CompareDoubles(doc.GetOverpayment(projDoc, covIDList), 0) > 0)
            {
                double adjusted = doc.GetAdjustedACVSettlement(projDoc, covID);
                if (SysMath.CompareDoubles(adjusted, 0) < 0)
                {
                    return adjusted - dedMax;
                }
                return SysMath.Round(-dedMax, 2);
            }
            if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
            {
                double totalOutstanding = 0;
                // dedApplied starts at the deductible already absorbed by sub-limit excess ACV. It
                // is threaded through each sub-coverage call in order, so later sub-limits see
                // what earlier ones used; sub-coverage 0 is evaluated last.
                double dedApplied = doc.GetDedAbsorbedBySubCovs(projDoc, covID);
                ICoverageDoc coverageDoc;
                if (projDoc.Get(covID, out coverageDoc))
                {
                    foreach (ISubLimitDoc subLimitDoc in coverageDoc.SubLimits.Items)
                    {
                        // subIDList holds [coverage ID, sub-limit ID] pairs. A null or empty list
                        // takes every sub-limit, while a non-empty one takes only the listed
                        // pairs.
                        if (subIDList != null && subIDList.Count > 0 && ListHelper.ListContains(subIDList, new[] { coverageDoc.ID, subLimitDoc.ID }))
                        {
                            totalOutstanding += doc.GetOutstandingACVSettlement(projDoc, covID, subLimitDoc.ID, affd,
                                                                                doc.SupplementNum, ref dedApplied, ref defAdjust);
                        }
                        else if (subIDList == null || subIDList.Count == 0)
                        {
                            totalOutstanding += doc.GetOutstandingACVSettlement(projDoc, covID, subLimitDoc.ID, affd,
                                                                                doc.SupplementNum, ref dedApplied, ref defAdjust);
                        }
                    }
                }
                // The main coverage joins when no filter is given or the pair [coverage, 0] is
                // listed.
                if (subIDList == null || subIDList.Count == 0 || ListHelper.ListContains(subIDList, new[] { coverageDoc.ID, 0 }))
                {
                    totalOutstanding += doc.GetOutstandingACVSettlement(projDoc, covID, 0, affd, doc.SupplementNum,
                                                                        ref dedApplied, ref defAdjust);
                }
                double limitAmt = projDoc.GetPolicyLimitAmount(coverageDoc);
                if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && SysMath.CompareDoubles(limitAmt, 0) > 0)
                {
                    double withUpgrades = coverageDoc.Factor > 0
                        ? SysMath.Round(limitAmt * coverageDoc.Factor * .01, 2)
                        : limitAmt;
                    // The RC payment total bounds how much of any trimmed excess moves into
                    // defAdjust.
                    double rcPayments = doc.Payments.GetRCPaymentsTotal(covIDList, null);
                    double nonOutstandingPayment = doc.GetDirectReplacement(covIDList) +
                                                   doc.Payments.GetAdvancedPaymentsTotal(covIDList) + rcPayments +
                                                   (affd
                                                        ? doc.Payments.GetACVPaymentsTotalAFFD(covIDList, doc.SupplementNum)
                                                        : doc.Payments.GetACVPaymentsTotal(covIDList));
                    // For example, with a limit of 50,000, payments of 45,000 and 7,000
                    // outstanding, the total is 2,000 over. With RC payments of 1,500, defAdjust
                    // grows by 1,500 and outstanding becomes 5,000.
                    if (SysMath.CompareDoubles(nonOutstandingPayment + totalOutstanding, withUpgrades) > 0)
                    {
                        defAdjust += Math.Min(rcPayments,
                                              nonOutstandingPayment + totalOutstanding - withUpgrades);
                        totalOutstanding = withUpgrades - nonOutstandingPayment;
                    }
                }
                return SysMath.Round(totalOutstanding, 2);
            }
            // Path without the flag: one coverage-level figure with no limit check. affd selects
            // the AFFD ACV payment total at the current supplement number.
            return SysMath.Round(doc.GetAdjustedACVSettlement(projDoc, covID) - doc.GetDirectReplacement(covIDList) -
                doc.GetAdvancedPayments(covIDList) - (affd ? doc.GetACVPaymentsAFFD(covIDList) : doc.GetACVPayments(covIDList))
                - doc.GetTotalRCBPaidOfDeletedItems(covIDList, -1) - dedMax, 2);
        }

        public static double GetOutstandingACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, int subCovID)
        {
            // Both deduct records are created if missing. Only the sub-deduct's excess ACV is
            // subtracted, never the coverage deductible.
            IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
            IPTSubDeductDoc subDed = ded.SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);
            double dedMax = subDed.ExcessACV;

            // An overpaid sub-coverage returns the adjusted ACV less excess when that ACV is
            // negative, otherwise minus the excess.
            if (SysMath.CompareDoubles(doc.GetOverpayment(projDoc, covID, subCovID), 0) > 0)
            {
                double adjusted = doc.GetAdjustedACVSettlement(projDoc, covID, subCovID);
                if (SysMath.CompareDoubles(adjusted, 0) < 0)
                {
                    return adjusted - dedMax;
                }
                return SysMath.Round(-dedMax, 2);
            }
            // The sub-coverage settlement is its adjusted ACV minus direct replacements, advance
            // and ACV payments, deleted-item RC base paid and excess ACV.
            return SysMath.Round(doc.GetAdjustedACVSettlement(projDoc, covID, subCovID) - doc.GetDirectReplacement(covID, subCovID) -
                doc.Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID) -
                doc.Payments.GetACVPaymentsTotal(projDoc, covID, subCovID) -
                doc.GetTotalRCBPaidOfDeletedItems(covID, subCovID) - dedMax, 2);
        }

        public static double GetOutstandingACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, int subCovID, ref double dedApplied, ref double defAdjust)
        {
            // Convenience form with no AFFD and supplement 0.
            return GetOutstandingACVSettlement(doc, projDoc, covID, subCovID,
                false, 0, ref dedApplied, ref defAdjust);
        }

        public static double GetOutstandingACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, int subCovID, bool affd, int supNum, ref double dedApplied, ref double defAdjust)
        {
            // Outstanding ACV for one sub-coverage with deductible tracking. For sub-coverage 0,
            // it recurses into each sub-limit with a sub-deduct to find how much unpaid salvage
            // consumes the deductible, and removes each sub-limit's excess ACV from the
            // coinsurance-plus-excess deduction. For a sub-limit, a positive result first absorbs
            // unused deductible, advancing dedApplied. It is then capped at the aggregate, and up
            // to the RC payments' worth of the excess moves into defAdjust.
            double dedMax = 0;
            double dedMax2 = 0;
            double retRemain = 0;
            double dedTotal = 0;
            ICoverageDoc coverageDoc;
            // GetByID may return null; with no deduct record every deductible term stays 0 and
            // only payments and deleted items reduce the adjusted ACV.
            IPTDeductDoc ded = doc.Deducts.GetByID(covID);
            IPTPaymentsDoc payments = doc.Payments;
            if (ded != null)
            {
                dedTotal = ded.Deduct;
                double dedRemain = dedTotal;
                if (subCovID == 0)
                {
                    dedMax = ded.CoInsACV + ded.ExcessACV;
                    if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits)
                    {
                        if (projDoc.Get(covID, out coverageDoc))
                        {
                            // dedRemain is the deductible the caller has not yet applied; unpaid
                            // salvage in the sub-limits eats into it below.
                            dedRemain -= dedApplied;
                            // The recursive calls receive the locals dedAbsorbed and acvAdj by
                            // reference, so the caller's dedApplied and defAdjust are untouched
                            // during this walk.
                            double dedAbsorbed = doc.GetDedAbsorbedBySubCovs(projDoc, covID);
                            double acvAdj = 0;
                            foreach (ISubLimitDoc subLimitDoc in coverageDoc.SubLimits.Items)
                            {
                                IPTSubDeductDoc subDed = ded.SubDeductsDoc.GetByID(subLimitDoc.ID);
                                if (subDed != null)
                                {
                                    double subExcessACV = subDed.ExcessACV;
                                    double nonOutstandingPayment = doc.GetDirectReplacement(covID, subLimitDoc.ID) +
                                        payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subLimitDoc.ID) +
                                        (affd
                                             ? payments.GetACVPaymentsTotalAFFD(projDoc, covID,
                                                                                subLimitDoc.ID,
                                                                                supNum)
                                             : payments.GetACVPaymentsTotal(projDoc, covID, subLimitDoc.ID));
                                    double prevDedAbs = dedAbsorbed;
                                    double outstandingSalvage = doc.GetOutstandingACVSettlement(projDoc, covID,
                                                                                                subLimitDoc.ID,
                                                                                                affd, supNum,
                                                                                                ref dedAbsorbed,
                                                                                                ref acvAdj);
                                    // deductAdded is what the sub-limit call absorbed. It is taken
                                    // out of that sub-limit's unpaid salvage, so the same money is
                                    // not counted twice.
                                    double deductAdded = dedAbsorbed - prevDedAbs;
                                    double rcPayments = doc.Payments.GetRCPaymentsTotal(projDoc, covID, subLimitDoc.ID, null);

                                    double totalAdvRcPayments =
                                        nonOutstandingPayment +
                                        rcPayments +
                                        outstandingSalvage;
                                    double respSalvageAmt = Math.Max(
                                        doc.Worksheet.GetDataPiece(PTDataPiece.ACV, doc, covID, subLimitDoc.ID) +
                                        doc.Worksheet.GetDataPiece(PTDataPiece.RCBPaid, doc, covID, subLimitDoc.ID) -
                                        totalAdvRcPayments - deductAdded - subExcessACV, 0);
                                    if (SysMath.CompareDoubles(respSalvageAmt, 0) > 0)
                                    {
                                        // Salvage at least as large as the remaining deductible
                                        // clears it; smaller salvage reduces it. For example,
                                        // 1,000 remaining with salvage 400 leaves 600.
                                        if (SysMath.CompareDoubles(respSalvageAmt, dedRemain) >= 0)
                                        {
                                            dedRemain = 0;
                                        }
                                        else
                                        {
                                            dedRemain -= respSalvageAmt;
                                        }
                                    }
                                    // Each sub-limit's excess ACV moves out of the coverage
                                    // deduction, which is floored at zero after the loop.
                                    dedMax -= subExcessACV;
                                }
                            }
                            if (SysMath.CompareDoubles(dedMax, 0) < 0)
                            {
                                dedMax = 0;
                            }
                            // dedMax2 is the deductible applied by the caller plus what salvage
                            // consumed; retRemain is the total the sub-limit walk absorbed.
                            dedMax2 = ded.Deduct - dedRemain;
                            retRemain = dedAbsorbed;
                        }
                    }
                }
                else
                {
                    IPTSubDeductDoc subDed = ded.SubDeductsDoc.GetByID(subCovID);
                    if (subDed != null)
                    {
                        dedMax = subDed.ExcessACV;
                    }
                }
            }
            // Payments charged to this sub-coverage outside RC payments, with affd switching to
            // the AFFD ACV total for supNum.
            double nonOutstandingPayment2 = doc.GetDirectReplacement(covID, subCovID) +
                doc.Payments.GetAdvancedPaymentsTotalSub(projDoc, covID, subCovID) +
                (affd
                     ? doc.Payments.GetACVPaymentsTotalAFFD(projDoc, covID, subCovID,
                                                            supNum)
                     : doc.Payments.GetACVPaymentsTotal(projDoc, covID, subCovID));
            // Adjusted ACV minus payments, reduced deleted-item RC base paid and dedMax, plus a
            // deductible add-back. The add-back is limited by dedApplied for sub-coverage 0 and by
            // the unapplied deductible for a sub-limit. retRemain and dedMax2 stay 0 for
            // sub-limits and when limits are off, so the Min term is then at most 0.
            double retRemain2 =
                SysMath.Round(doc.GetAdjustedACVSettlement(projDoc, covID, subCovID) - nonOutstandingPayment2 -
                doc.GetReducedRCBPaidOfDeletedItems(projDoc, covID, subCovID) - dedMax +
                Math.Min(retRemain + dedMax2, subCovID == 0 ? dedApplied : dedTotal - dedApplied), 2);
            if (subCovID != 0)
            {

                if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && projDoc.Get(covID, out coverageDoc))
                {
                    if (SysMath.CompareDoubles(retRemain2, 0) > 0)
                    {
                        // A positive sub-limit result absorbs the deductible not yet applied and
                        // advances dedApplied for the caller. For example, deductible 1,000,
                        // applied 700 and result 500 give 300 absorbed, a result of 200 and
                        // dedApplied 1,000.
                        double dedRemainLimit = dedTotal - dedApplied;
                        if (SysMath.CompareDoubles(dedRemainLimit, 0) > 0)
                        {
                            if (SysMath.CompareDoubles(retRemain2, dedRemainLimit) > 0)
                            {
                                retRemain2 -= dedRemainLimit;
                                dedApplied = dedTotal;
                            }
                            else
                            {
                                dedApplied += retRemain2;
                                retRemain2 = 0;
                            }
                        }
                    }
                    // Additional-amount sub-limits are skipped; when this sub-coverage is itself
                    // one, the search stops without an aggregate cap.
                    foreach (ISubLimitDoc subLimitDoc in coverageDoc.SubLimits.Items)
                    {
                        if (subLimitDoc.IsAdditionalAmountLimit)
                        {
                            if (subLimitDoc.ID != subCovID)
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (subLimitDoc.ID == subCovID &&
                            SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0) > 0)
                        {
                            double totalRcPayments = doc.Payments.GetRCPaymentsTotal(projDoc, covID,
                                subLimitDoc.ID, null);
                            double totalPostLimitItems = nonOutstandingPayment2 + totalRcPayments;
                            // For example, with an aggregate of 10,000, payments of 7,000, RC
                            // payments of 1,000 and 3,000 outstanding, the total is 1,000 over.
                            // defAdjust gains 1,000 and the result becomes 2,000.
                            if (SysMath.CompareDoubles(totalPostLimitItems + retRemain2, subLimitDoc.AggregateAmount) > 0)
                            {
                                defAdjust += Math.Min(totalRcPayments,
                                                      totalPostLimitItems + retRemain2 -
                                                      subLimitDoc.AggregateAmount);
                                retRemain2 = subLimitDoc.AggregateAmount - totalPostLimitItems;
                            }
                            // Only the matching sub-limit is examined; the loop ends there whether
                            // or not it was capped.
                            break;
                        }
                    }
                }
            }
            return retRemain2;
        }

        /// <summary>
        /// Sums each listed coverage's deductible; an empty list gives 0.
        /// </summary>
        public static double GetDeduct(this IPaymentTrackerDoc doc, CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                amt += doc.Deducts.GetDeduct(covID);
            }
            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Coverage-list ACV: replacement cost plus permits and fees less depreciation, with no
        /// category filter and no rounding.
        /// </summary>
        public static double GetACVTotal(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            return doc.GetReplacementCost(covIDList, null) + doc.GetPermitsAndFees(projDoc, covIDList) -
                   doc.GetDepreciation(covIDList, null);
        }

        public static double GetACVTotal(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, int subCovID)
        {
            IList<int> covList = new List<int>();
            covList.Add(covID);
            // Permits and fees (the coverage's additional charges) are included only for
            // sub-coverage 0, so they are counted once per coverage.
            return doc.Worksheet.GetDataPiece(PTDataPiece.ReplacementCost, doc, covID, subCovID) +
                + (subCovID == 0 ? doc.GetPermitsAndFees(projDoc, covList) : 0) -
                doc.Worksheet.GetDataPiece(PTDataPiece.Depreciation, doc, covID, subCovID);
        }

        /// <summary>
        /// Coverage ACV after deductible, insured salvage and settlement factor, rounded to cents;
        /// it may be negative.
        /// </summary>
        public static double GetAdjustedACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID)
        {
            CoverageIDList covIDList = new CoverageIDList { covID };
            return SysMath.Round(doc.GetACVTotal(projDoc, covIDList) - doc.Deducts.GetDeduct(covID) -
                    doc.GetSalvageInsured(projDoc, covIDList) - doc.GetSettlementFactor(covIDList), 2);
        }

        public static double GetAdjustedACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, int subCovID)
        {
            // Under the Defect50982 flag the deductible and settlement factor come off
            // sub-coverage 0 only. Without it the deductible is not subtracted here, and only the
            // settlement factor is tied to sub-coverage 0.
            if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
            {
                return SysMath.Round(doc.GetACVTotal(projDoc, covID, subCovID) - (subCovID == 0 ?
                    doc.Deducts.GetDeduct(covID) + doc.GetSettlementFactor(covID) : 0)
                    - doc.GetSalvageInsured(projDoc, covID, subCovID), 2);
            }
            return SysMath.Round(doc.GetACVTotal(projDoc, covID, subCovID) - doc.GetSalvageInsured(projDoc, covID, subCovID)
                    - (subCovID == 0 ? doc.GetSettlementFactor(covID) : 0), 2);
        }

        /// <summary>
        /// Sums the replacement cost of actions marked IsDirectReplacement on items of the listed
        /// coverages, without rounding.
        /// </summary>
        public static double GetDirectReplacement(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covIDList.Contains(itemDoc.CoverageID))
                    {
                        foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                        {
                            if (itemActDoc.IsDirectReplacement)
                            {
                                amt += itemActDoc.GetReplacementCost();
                            }
                        }
                    }
                }
            }
            return amt;
        }

        /// <summary>
        /// RC base paid on deleted or direct-replacement actions, reduced by any part of all
        /// actions' RC base paid that the RC payments do not cover. totalRC counts every action's
        /// paid RC base minus its current payment, deleted or not. For example, 600 deleted-paid,
        /// totalRC 900 and retAmt 700 give an excess of 200 and a result of 400.
        /// </summary>
        public static double GetReducedRCBPaidOfDeletedItems(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList, int suppNum)
        {
            double totalRCBPaid = 0;
            double totalRC = 0;
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covIDList.Contains(itemDoc.CoverageID))
                    {
                        foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                        {
                            if (itemActDoc.Deleted || itemDoc.IsDirectReplacement())
                            {
                                if (suppNum < 0 || itemActDoc.SupplementNum == suppNum)
                                {
                                    totalRCBPaid += itemActDoc.RCBPaid;
                                }
                            }
                            totalRC += itemActDoc.RCBPaid - itemActDoc.RCBCurrentPayment;
                        }
                    }
                }
            }
            // A negative suppNum asks for RC payments at the document's current supplement number.
            double retAmt = doc.Payments.GetRCPaymentsBeforeSup(covIDList, null, suppNum < 0 ? doc.SupplementNum : suppNum);
            double totalRcbPaidOfDeletedItem_NoRetainage = totalRC - retAmt;
            if (SysMath.CompareDoubles(totalRcbPaidOfDeletedItem_NoRetainage, 0) > 0)
            {
                // Only a positive excess reduces the figure, and never below zero.
                totalRCBPaid = Math.Max(totalRCBPaid - totalRcbPaidOfDeletedItem_NoRetainage, 0);
            }
            return SysMath.Round(totalRCBPaid, 2);
        }

        /// <summary>
        /// Single-pair form of the reduction above, with no supplement filter on deleted actions
        /// and the current supplement for the payment lookup.
        /// </summary>
        public static double GetReducedRCBPaidOfDeletedItems(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, int subCovID)
        {
            double totalRCBPaid = 0;
            double totalRC = 0;
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covID == itemDoc.CoverageID && subCovID == itemDoc.SubCoverage)
                    {
                        foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                        {
                            if (itemActDoc.Deleted || itemDoc.IsDirectReplacement())
                            {
                                totalRCBPaid += itemActDoc.RCBPaid;
                            }
                            totalRC += itemActDoc.RCBPaid - itemActDoc.RCBCurrentPayment;
                        }
                    }
                }
            }
            double retAmt = doc.Payments.GetRCPaymentsBeforeSup(projDoc, covID, subCovID, null, doc.SupplementNum);
            double totalRcbPaidOfDeletedItem_NoRetainage = totalRC - retAmt;
            if (SysMath.CompareDoubles(totalRcbPaidOfDeletedItem_NoRetainage, 0) > 0)
            {
                totalRCBPaid = Math.Max(totalRCBPaid - totalRcbPaidOfDeletedItem_NoRetainage, 0);
            }
            return SysMath.Round(totalRCBPaid, 2);
        }

        public static double GetTotalACVOfCreditItems(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList, bool curSupOnly)
        {
            // Sums credit ACV per coverage across all sub-coverages (-1) and rounds the grand
            // total.
            return SysMath.Round(covIDList.Aggregate<int, double>(0,
                                                    (current, covID) =>
                                                    current + doc.GetTotalACVOfCreditItems(covID, -1, curSupOnly)), 2);
        }

        public static double GetTotalACVOfCreditItems(this IPaymentTrackerDoc doc,
            int covID, int subCovID, bool curSupOnly)
        {
            // Adds up negative action ACV (credits). With curSupOnly, only the drop since the last
            // supplement counts. For example, -300 against -100 at the last supplement adds -200,
            // while -50 against -100 adds nothing. A subCovID below zero matches every
            // sub-coverage.
            double amt = 0;
            foreach (IPTHeaderDoc hdrDoc in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc itemDoc in hdrDoc.Items)
                {
                    if (covID == itemDoc.CoverageID)
                    {
                        if (subCovID < 0 || subCovID == itemDoc.SubCoverage)
                        {
                            foreach (IPTItemActDoc itemActDoc in itemDoc.Items)
                            {
                                if (SysMath.CompareDoubles(itemActDoc.GetACV(), 0) < 0)
                                {
                                    if (!curSupOnly)
                                    {
                                        amt += itemActDoc.GetACV();
                                    }
                                    else
                                    {
                                        if (SysMath.CompareDoubles(itemActDoc.GetACV(),
                                                                   itemActDoc.ACVAtLastSupplement) < 0)
                                        {
                                            amt += itemActDoc.GetACV() - itemActDoc.ACVAtLastSupplement;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return SysMath.Round(amt, 2);
        }

        /// <summary>
        /// Permits belong to the first Structural coverage, or to the first coverage when there is no
        /// Structural coverage. With no coverages at all it returns false.
        /// </summary>
        public static bool IsPermitCoverage(IProjectDoc proj, CoverageIDList covIDList)
        {
            List<ICoverageDoc> covs = proj.Adm.CoverageLossInfo.Coverages.GetList(false);
            ICoverageDoc covDoc = covs.FirstOrDefault(x => x.Type == CovBaseType.Structural);
            if (covDoc == null)
            {
                covDoc = covs.FirstOrDefault();
                if (covDoc == null)
                {
                    return false;
                }
            }
            // Matched by ID, so the result is true when any listed coverage is the chosen permit
            // coverage.
            return covIDList.Contains(covDoc.ID);
        }

        /// <summary>
        /// True if any non-voided payment is ACV_RCDeferred, whatever its coverage or supplement.
        /// </summary>
        public static bool ACVPaymentMade(this IPaymentTrackerDoc doc)
        {
            foreach (IPTPaymentDoc paymentDoc in doc.Payments.Items)
            {
                if (paymentDoc.Voided == false && paymentDoc.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    return true;
                }
            }
            return false;
        }

        public static double GetSummedACVOfItemsPaid(this IPaymentTrackerDoc doc, CoverageIDList covIDList)
        {
            double totalPaid = 0;
            // Sums ACV paid per header that the worksheet's GetNonEmpty returns for these
            // coverages, without rounding.
            foreach (IPTHeaderDoc headerDoc in doc.Worksheet.GetNonEmpty(covIDList, null, false, true))
            {
                totalPaid += headerDoc.GetACVPaid(covIDList, null);
            }
            return totalPaid;
        }

        #endregion

        #region Settlement Totals

        public static double GetTotalACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID)
        {
            // Creates the deduct record if missing; the settlement is rounded, then floored at
            // zero.
            IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
            return SysMath.AtLeastZero(SysMath.Round(doc.GetAdjustedACVSettlement(projDoc, covID) - ded.CoInsACV - ded.ExcessACV, 2));
        }

        public static double GetTotalACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, int covID, IList<int[]> subIDList)
        {
            // With a sub-coverage list, sums per-pair settlements for pairs whose first element is
            // covID. Without a list, it matches the single-coverage overload.
            double ret = 0;
            if (subIDList != null && subIDList.Count > 0)
            {
                foreach (int[] subCovInfo in subIDList)
                {
                    if (covID == subCovInfo[0] && ListHelper.ListContains(subIDList, new[] { covID, subCovInfo[1] }))
                    {
                        IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
                        // Each matching pair subtracts the coverage's full coinsurance and excess
                        // ACV again. For example, adjusted ACV of 3,000 and 2,000 with 500
                        // deducted each time gives 2,500 + 1,500 = 4,000.
                        ret += SysMath.Round(doc.GetAdjustedACVSettlement(projDoc, covID, subCovInfo[1]) - ded.CoInsACV -
                                ded.ExcessACV, 2);
                        // The running total is clamped after every pair, so 2,500 followed by
                        // -3,000 gives 0.
                        ret = SysMath.AtLeastZero(ret);
                    }
                }
            }
            else
            {
                IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covID);
                ret = SysMath.Round(doc.GetAdjustedACVSettlement(projDoc, covID) - ded.CoInsACV - ded.ExcessACV, 2);
                ret = SysMath.AtLeastZero(ret);
            }
            return ret;
        }

        public static double GetTotalACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                // Each coverage's settlement is already floored at zero before summing.
                amt += doc.GetTotalACVSettlement(projDoc, covID);
            }
            return SysMath.Round(amt, 2);
        }

        public static double GetTotalACVSettlement(this IPaymentTrackerDoc doc,
            IProjectDoc projDoc, CoverageIDList covIDList, IList<int[]> subIDList)
        {
            double amt = 0;
            foreach (int covID in covIDList)
            {
                amt += doc.GetTotalACVSettlement(projDoc, covID, subIDList);
            }
            return SysMath.Round(amt, 2);
        }

        public static double GetRCITV(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            // Sums CoInsRC per coverage, creating missing deduct records as it goes. The three
            // methods below do the same for CoInsACV, ExcessACV and ExcessRC, and none of the four
            // rounds.
            double amt = 0;
            foreach (int covId in covIDList)
            {
                IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covId);
                amt += ded.CoInsRC;
            }
            return amt;
        }

        public static double GetACVITV(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covId in covIDList)
            {
                IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covId);
                amt += ded.CoInsACV;
            }
            return amt;
        }

        public static double GetOverLimits(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covId in covIDList)
            {
                IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covId);
                amt += ded.ExcessACV;
            }
            return amt;
        }

        public static double GetRCOverLimits(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            double amt = 0;
            foreach (int covId in covIDList)
            {
                IPTDeductDoc ded = doc.Deducts.GetByIDCreateIfNecessary(covId);
                amt += ded.ExcessRC;
            }
            return amt;
        }

        #endregion

        #region RC_BaseRemaining

        public static double GetRCBEstimatedRemainingUnadjusted(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            // Raw worksheet total, without the reductions CalculateAdjustedRCBEstimatedRemaining
            // applies.
            return doc.Worksheet.GetDataPiece(PTDataPiece.RCBEstimatedRemaining, doc, covIDList);
        }

        #endregion

        #region Totals

        public static double GetTotalNonLossOfUsePayments(this IPaymentTrackerDoc doc, CoverageIDList covIDList)
        {
            return doc.Payments.GetNonLossOfUsePaymentsTotal(covIDList);
        }

        public static double GetTotalLossOfUsePayments(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            return doc.Payments.GetLossOfUsePaymentsTotal(projDoc, covIDList);
        }

        public static double GetTotalLossOfUsePayments(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList, LossOfUseCoverageType coverageType)
        {
            return doc.Payments.GetLossOfUsePaymentsTotal(projDoc, covIDList, coverageType);
        }

        public static double GetTotalPayments(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            // Non-loss-of-use and loss-of-use payments added together.
            return doc.Payments.GetNonLossOfUsePaymentsTotal(covIDList) +
                   doc.Payments.GetLossOfUsePaymentsTotal(projDoc, covIDList);
        }

        public static double GetTotalIndemnityCosts(this IPaymentTrackerDoc doc, IProjectDoc projDoc,
            CoverageIDList covIDList)
        {
            // Floored at zero.
            return Math.Max(0, doc.GetTotalPayments(projDoc, covIDList));
        }

        public static double GetAdvancedPayments(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            return doc.Payments.GetAdvancedPaymentsTotal(covIDList);
        }

        public static double GetACVPayments(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            return doc.Payments.GetACVPaymentsTotal(covIDList);
        }

        public static double GetACVPaymentsAFFD(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            // The AFFD total is taken at the document's current supplement number.
            return doc.Payments.GetACVPaymentsTotalAFFD(covIDList, doc.SupplementNum);
        }

        public static double GetACVPayments(this IPaymentTrackerDoc doc, IList<int> covIDList,
            int supplementNum)
        {
            return doc.Payments.GetACVPaymentsTotal(covIDList, supplementNum);
        }

        #endregion

        #region Worksheet Data Values

        public static double GetReplacementCost(this IPaymentTrackerDoc doc, IList<int> covIDList,
            IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.ReplacementCost, doc, covIDList,
                                              catList);
        }

        public static double GetReplacementCost(this IPaymentTrackerDoc doc, 
            IList<int> covIDList, IList<int[]> subIDList, IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.ReplacementCost, doc, covIDList, subIDList,
                                              catList);
        }

        /// <summary>
        /// Like the list version but filtered by sub-coverage; a subCovID below zero matches every
        /// sub-coverage of the coverage.
        /// </summary>
        public static double GetDirectReplacement(this IPaymentTrackerDoc doc, int covID, int subCovID)
        {
            double replacementCosts = 0;
            foreach (IPTHeaderDoc header in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc item in header.Items)
                {
                    if (item.CoverageID == covID)
                    {
                        if (item.SubCoverage == subCovID || subCovID < 0)
                        {
                            foreach (IPTItemActDoc itemAct in item.Items)
                            {
                                if (itemAct.IsDirectReplacement)
                                {
                                    replacementCosts += itemAct.GetReplacementCost();
                                }
                            }
                        }
                    }
                }
            }
            return replacementCosts;
        }

        /// <summary>
        /// Deductible already absorbed by sub-limits: the sum of their sub-deduct excess ACV,
        /// capped at the coverage deductible and rounded. Sub-limits count only with limits on, and
        /// a missing deduct record gives 0. For example, excess of 300 and 900 against a deductible
        /// of 1,000 gives 1,000.
        /// </summary>
        public static double GetDedAbsorbedBySubCovs(this IPaymentTrackerDoc doc, IProjectDoc projDoc, 
            int covID)
        {
            double totalDedAbsorbed = 0;
            IPTDeductDoc ded = doc.Deducts.GetByID(covID);
            if (ded != null)
            {
                ICoverageDoc cov;
                if (projDoc.Adm.CoverageLossInfo.Coverages.ApplyLimits && projDoc.Get(covID, out cov))
                {
                    foreach (ISubLimitDoc subLimitDoc in cov.SubLimits.Items)
                    {
                        IPTSubDeductDoc subDed = ded.SubDeductsDoc.GetByID(subLimitDoc.ID);
                        if (subDed != null)
                        {
                            totalDedAbsorbed += subDed.ExcessACV;
                        }
                    }
                }
                totalDedAbsorbed = SysMath.Round(Math.Min(totalDedAbsorbed, ded.Deduct), 2);
            }
            return totalDedAbsorbed;
        }

        public static double GetPermitsAndFees(this IPaymentTrackerDoc doc,
                                               IProjectDoc projDoc, IList<int> covIDList)
        {
            // Permits and fees are the summed additional charges of the listed coverages.
            return doc.GetAdditionalChargesAmt(covIDList);
        }

        public static double GetRecoverableDepreciation(this IPaymentTrackerDoc doc, IList<int> covIDList,
                                                        IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.RecoverableDepreciation, doc, covIDList,
                                              catList);
        }

        public static double GetRecoverableDepreciation(this IPaymentTrackerDoc doc, IList<int> covIDList,
            IList<int[]> subIDList, IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.RecoverableDepreciation, doc, covIDList, subIDList,
                                              catList);
        }

        public static double GetNonRecoverableDepreciation(this IPaymentTrackerDoc doc, IList<int> covIDList,
                                                           IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.NonRecoverableDepreciation, doc, covIDList,
                                              catList);
        }

        public static double GetNonRecoverableDepreciation(this IPaymentTrackerDoc doc, IList<int> covIDList,
            IList<int[]> subIDList, IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.NonRecoverableDepreciation, doc, covIDList, subIDList,
                                              catList);
        }

        public static double GetDepreciation(this IPaymentTrackerDoc doc, IList<int> covIDList,
                                             IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.Depreciation, doc, covIDList,
                                              catList);
        }

        public static double GetDepreciation(this IPaymentTrackerDoc doc, IList<int> covIDList,
            IList<int[]> subIDList, IReadOnlySet<string> catList)
        {
            return doc.Worksheet.GetDataPiece(PTDataPiece.Depreciation, doc, covIDList, subIDList,
                                              catList);
        }

        public static double GetACV(this IPaymentTrackerDoc doc, IList<int> covIDList,
            IReadOnlySet<string> catList)
        {
            // ACV here is replacement cost minus depreciation only, without the permits and fees
            // GetACVTotal adds.
            return doc.GetReplacementCost(covIDList, catList) -
                   doc.GetDepreciation(covIDList, catList);
        }

        public static double GetACV(this IPaymentTrackerDoc doc, IList<int> covIDList,
            IList<int[]> subIDList, IReadOnlySet<string> catList)
        {
            return doc.GetReplacementCost(covIDList, subIDList, catList) -
                   doc.GetDepreciation(covIDList, subIDList, catList);
        }

        public static double GetCoinsuranceACV(this IPaymentTrackerDoc doc, int covID)
        {
            // Reading creates the deduct record if absent, so this getter can add an entry to
            // Deducts; the same holds for GetAmountOverLimitsACV.
            return doc.Deducts.GetByIDCreateIfNecessary(covID).CoInsACV;
        }

        public static double GetCoinsuranceACV(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            double amt = 0;
            foreach (int id in covIDList)
            {
                amt += doc.GetCoinsuranceACV(id);
            }
            return SysMath.Round(amt, 2);
        }

        public static double GetAmountOverLimitsACV(this IPaymentTrackerDoc doc, int covID)
        {
            return doc.Deducts.GetByIDCreateIfNecessary(covID).ExcessACV;
        }

        public static double GetAmountOverLimitsACV(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            double amt = 0;
            foreach (int id in covIDList)
            {
                amt += doc.GetAmountOverLimitsACV(id);
            }
            return SysMath.Round(amt, 2);
        }

        public static double GetAdditionalChargesAmtAtLastSupplement(this IPaymentTrackerDoc doc, int covID)
        {
            return doc.AdditionalChargesAmts.GetAmountAtLastSupplement(covID);
        }

        public static double GetAdditionalChargesAmtAtLastSupplement(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            double amt = 0;
            foreach (int id in covIDList)
            {
                amt += doc.GetAdditionalChargesAmtAtLastSupplement(id);
            }
            return SysMath.Round(amt, 2);
        }

        public static void SetAdditionalChargesAmtAtLastSupplement(this IPaymentTrackerDoc doc, int covID, double val)
        {
            doc.AdditionalChargesAmts.SetAmountAtLastSupplement(covID, val);
        }

        public static void SetDeduct(this IPaymentTrackerDoc doc, int covID, double val)
        {
            doc.Deducts.SetDeduct(covID, val);
        }

        public static double GetDeductAtLastSupplement(this IPaymentTrackerDoc doc, int covID)
        {
            return doc.Deducts.GetDeductAtLastSupplement(covID);
        }

        public static double GetDeductAtLastSupplement(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            double amt = 0;
            foreach (int id in covIDList)
            {
                amt += doc.GetDeductAtLastSupplement(id);
            }
            return SysMath.Round(amt, 2);
        }

        public static void SetDeductAtLastSupplement(this IPaymentTrackerDoc doc, int covID, double val)
        {
            doc.Deducts.SetDeductAtLastSupplement(covID, val);
        }

        public static double GetSettlementFactorAtLastSupplement(this IPaymentTrackerDoc doc, int covID)
        {
            return doc.Deducts.GetSettlementFactorAtLastSupplement(covID);
        }

        public static void SetSettlementFactorAtLastSupplement(this IPaymentTrackerDoc doc, int covID,
                                                               double amount)
        {
            doc.Deducts.SetSettlementFactorAtLastSupplement(covID, amount);
        }

        public static double GetSettlementFactorAtLastSupplement(this IPaymentTrackerDoc doc, IList<int> covIdList)
        {
            double amt = 0;
            foreach (int id in covIdList)
            {
                amt += doc.GetSettlementFactorAtLastSupplement(id);
            }
            return SysMath.Round(amt, 2);
        }

        public static double GetSalvageInsured(this IPaymentTrackerDoc doc, IProjectDoc proj,
            IList<int> covIDList)
        {
            // A positive lump salvage overrides worksheet salvage: the whole amount goes to the
            // project's salvage coverage and zero to every other coverage.
            if (SysMath.CompareDoubles(doc.LumpSalvage, 0) > 0)
            {
                if (covIDList.Contains(proj.Prm.SalvageCoverageID))
                {
                    return doc.LumpSalvage;
                }
                return 0;
            }
            return doc.Worksheet.GetDataPiece(PTDataPiece.SalvageInsured, doc, covIDList);
        }

        public static double GetSalvageInsured(this IPaymentTrackerDoc doc, IProjectDoc proj,
            int covID, int subCovID)
        {
            if (SysMath.CompareDoubles(doc.LumpSalvage, 0) > 0)
            {
                // Per sub-coverage, lump salvage lands only on sub-coverage 0 of the salvage
                // coverage.
                if (covID == proj.Prm.SalvageCoverageID && subCovID == 0)
                {
                    return doc.LumpSalvage;
                }
                return 0;
            }
            return doc.Worksheet.GetDataPiece(PTDataPiece.SalvageInsured, doc, covID, subCovID);
        }

        public static double GetSalvageTotal(this IPaymentTrackerDoc doc, IProjectDoc proj,
            IList<int> covIDList)
        {
            // Same lump-salvage override for total salvage.
            if (SysMath.CompareDoubles(doc.LumpSalvage, 0) > 0)
            {
                if (covIDList.Contains(proj.Prm.SalvageCoverageID))
                {
                    return doc.LumpSalvage;
                }
                return 0;
            }
            return doc.Worksheet.GetDataPiece(PTDataPiece.SalvageTotal, doc, covIDList);
        }

        public static double GetACVPaymentsForSupplements(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            int numSups = doc.SupplementNum;
            double total = 0;
            // Supplements 1 through SupplementNum; supplement 0 is excluded and SupplementNum 0
            // gives 0.
            for (int i = 1; i <= numSups; i++)
            {
                total += doc.GetACVPayments(covIDList, i);
            }
            return SysMath.Round(total, 2);
        }

        public static double GetAdditionalChargesAmt(this IPaymentTrackerDoc doc, int covID)
        {
            return doc.AdditionalChargesAmts.GetAmount(covID);
        }

        public static double GetAdditionalChargesAmt(this IPaymentTrackerDoc doc, IList<int> covIDList)
        {
            double amt = 0;
            foreach (int id in covIDList)
            {
                amt += doc.GetAdditionalChargesAmt(id);
            }
            return SysMath.Round(amt, 2);
        }

        public static double GetSettlementFactor(this IPaymentTrackerDoc doc, int covID)
        {
            return doc.Deducts.GetSettlementFactor(covID);
        }

        public static double GetSettlementFactor(this IPaymentTrackerDoc doc, IList<int> covIdList)
        {
            double amt = 0;
            foreach (int id in covIdList)
            {
                amt += doc.GetSettlementFactor(id);
            }
            return SysMath.Round(amt, 2);
        }

        #endregion

        #region Misc

        public static void SetFlagsForNew(this IPaymentTrackerDoc doc)
        {
            // New trackers turn on the newer quantity and receipt-rounding calculations and
            // coverage grouping.
            doc.NewQtyCalc = true;
            doc.NewReceiptRCBRoundingCalc = true;
            doc.GroupByCoverage = true;
        }

        public static void SetFlagsFromExisting(this IPaymentTrackerDoc doc, IPaymentTrackerDoc ptDoc)
        {
            // Copies these three flags plus Type; CopyTo copies NewQtyCalc but not
            // NewReceiptRCBRoundingCalc.
            doc.NewQtyCalc = ptDoc.NewQtyCalc;
            doc.NewReceiptRCBRoundingCalc = ptDoc.NewReceiptRCBRoundingCalc;
            doc.GroupByCoverage = ptDoc.GroupByCoverage;
            doc.Type = ptDoc.Type;
        }

        public static void StripPaymentSnapShots(this IPaymentTrackerDoc doc)
        {
            // Empties each payment's tracker snapshot; the payments themselves stay.
            foreach (IPTPaymentDoc payment in doc.Payments.Items)
            {
                payment.PaymentTrackerSnapShot.Clear();
            }
        }

        public static void RenumberIDs(this IPaymentTrackerDoc doc)
        {
            // Hands fresh IDs from GetNextAvailPTID to group receipts first, then to headers,
            // items and actions in worksheet order, and rewrites references as it goes. Group
            // receipts go first so actions can be remapped when visited. Payment refs follow each
            // action rename, and item Replaces/ReplacedBy are translated at the end.
            SysSortedList<int, int> groupMatching = new SysSortedList<int, int>();
            foreach (IPTGroupReceiptGroupDoc groupReceiptGroupDoc in doc.GroupReceipts.Items)
            {
                foreach (IPTGroupReceiptDoc groupReceiptDoc in groupReceiptGroupDoc.Items)
                {
                    int oldID = groupReceiptDoc.ID;
                    groupReceiptDoc.ID = doc.GetNextAvailPTID();
                    int nextPT = groupReceiptDoc.ID;
                    groupMatching.Add(oldID, nextPT);
                }
            }
            foreach (IPTHeaderDoc hdr in doc.Worksheet.Items)
            {
                // Headers get new IDs too, but nothing records their old ones.
                hdr.ID = doc.GetNextAvailPTID();
                foreach (IPTItemDoc item in hdr.Items)
                {
                    int oldItemID = item.ID;
                    item.ID = doc.GetNextAvailPTID();
                    // Old-to-new item IDs accumulate in the document's CodeUpgradeIDsMatching,
                    // which is not cleared first and is read by ReplaceCodeUpgradeIDs at the end.
                    doc.CodeUpgradeIDsMatching.Add(oldItemID, item.ID);
                    foreach (IPTItemActDoc itemAct in item.Items)
                    {
                        // change group id
                        if (itemAct.GroupReceiptID >= 0 &&
                            groupMatching.ContainsKey(itemAct.GroupReceiptID))
                        {
                            // Only a non-negative ID found in the map is replaced; other group
                            // receipt IDs are left as they are.
                            itemAct.GroupReceiptID = groupMatching[itemAct.GroupReceiptID];
                        }
                        int oldItemActID = itemAct.ID;
                        itemAct.ID = doc.GetNextAvailPTID();
                        int newItemActID = itemAct.ID;
                        // Payments refer to actions by ID, so each rename is pushed to payments
                        // immediately, one old ID at a time.
                        doc.ReplacePaymentIDs(oldItemActID, newItemActID);
                    }
                }
            }
            ReplaceCodeUpgradeIDs(doc.Worksheet, doc.CodeUpgradeIDsMatching);
        }

        static void ReplacePaymentIDs(this IPaymentTrackerDoc doc, int oldID, int newID)
        {
            foreach (IPTPaymentDoc payment in doc.Payments.Items)
            {
                // Only ACV_RCDeferred payments are scanned; refs on other payment types keep their
                // IDs.
                if (payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    foreach (IPTPaymentRefDoc refDoc in payment.PTPaymentRefs.Items)
                    {
                        if (refDoc.refID == oldID)
                        {
                            refDoc.refID = newID;
                        }
                    }
                }
            }
        }

        public static void ReassignCoverageAndSubCoverage(this IPaymentTrackerDoc doc, int oldCovID,
            int newCovID, int oldSubCovID, int newSubCovID)
        {
            foreach (IPTHeaderDoc hdr in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc item in hdr.Items)
                {
                    // Both coverage and sub-coverage must match; other items of the old coverage
                    // keep their place.
                    if (item.CoverageID == oldCovID && item.SubCoverage == oldSubCovID)
                    {
                        item.CoverageID = newCovID;
                        item.SubCoverage = newSubCovID;
                    }
                }
            }
        }

        public static void ReassignCoverage(this IPaymentTrackerDoc doc, int oldCovID, int newCovID,
            Dictionary<int, int> subCovMappings)
        {
            foreach (IPTHeaderDoc hdr in doc.Worksheet.Items)
            {
                foreach (IPTItemDoc item in hdr.Items)
                {
                    // Every item of the old coverage moves. A positive sub-coverage is remapped
                    // when subCovMappings has it, while sub-coverage 0 and unmapped ones are kept.
                    if (item.CoverageID == oldCovID)
                    {
                        item.CoverageID = newCovID;
                        int newSubId;
                        if (item.SubCoverage > 0 &&
                            subCovMappings.TryGetValue(item.SubCoverage, out newSubId))
                        {
                            item.SubCoverage = newSubId;
                        }
                    }
                }
            }
        }

        public static void ReassignPTItemCoverage(this IPaymentTrackerDoc doc, int itemID,
            int newCov, int newSubCov)
        {
            foreach (IPTHeaderDoc hdr in doc.Worksheet.Items)
            {
                bool found = false;
                foreach (IPTItemDoc item in hdr.Items)
                {
                    // Matches on RefID, not ID, and stops at the first match in worksheet order.
                    if (item.RefID == itemID)
                    {
                        item.CoverageID = newCov;
                        item.SubCoverage = newSubCov;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
        }

        public static void ConvertTaxDollarsToRate(this IPaymentTrackerDoc doc)
        {
            foreach (IPTHeaderDoc hdr in doc.Worksheet.Items)
            {
                hdr.ConvertTaxDollarsToRate();
            }
        }

        public static void Clear(this IPaymentTrackerDoc doc)
        {
            // Empties each child collection and resets the scalar settings, with Type becoming
            // ByCategory and LastPTID 0. IDs issued afterwards therefore restart at 1.
            // RcbEstimatedRemaining, CodeUpgradeIDsMatching and NewReceiptRCBRoundingCalc are not
            // touched.
            doc.Worksheet.Items.Clear();
            doc.SalesTaxes.Items.Clear();
            doc.PriceAdjustments.Items.Clear();
            doc.ReceiptImages.Items.Clear();
            doc.GroupReceipts.Items.Clear();
            doc.Payments.Items.Clear();
            doc.AdditionalChargesAmts.Items.Clear();
            doc.Deducts.Items.Clear();
            doc.Type = PaymentTrackerType.ByCategory;
            doc.LastGenerated = null;
            doc.SupplementNum = 0;
            doc.NextIsCorrection = false;
            doc.PermitsAndFees = 0;
            doc.PermitsAndFeesAtLastSupplement = 0;
            doc.LumpSalvage = 0;
            doc.LumpSalvageAtLastSupplement = 0;
            doc.HasOPTaxInfo = false;
            doc.CurrentPaymentTrackerCov = 0;
            doc.CurrentPaymentTrackerPayment = 0;
            doc.GroupByCoverage = false;
            doc.Overhead = 0;
            doc.Profit = 0;
            doc.CumulativeOP = false;
            doc.NewQtyCalc = false;
            doc.LastPTID = 0;
            doc.PayActRepCost = false;
        }

        public static void CopyTo(this IPaymentTrackerDoc source, IPaymentTrackerDoc dest)
        {
            // Child collections copy through their own CopyTo, then the scalar settings follow,
            // including LastPTID, so dest continues issuing IDs where source left off.
            source.Worksheet.CopyTo(dest.Worksheet);
            source.SalesTaxes.CopyTo(dest.SalesTaxes);
            source.PriceAdjustments.CopyTo(dest.PriceAdjustments);
            source.ReceiptImages.CopyTo(dest.ReceiptImages);
            source.GroupReceipts.CopyTo(dest.GroupReceipts);
            source.Payments.CopyTo(dest.Payments);
            source.AdditionalChargesAmts.CopyTo(dest.AdditionalChargesAmts);
            source.Deducts.CopyTo(dest.Deducts);

            dest.Type = source.Type;
            dest.LastGenerated = source.LastGenerated;
            dest.SupplementNum = source.SupplementNum;
            dest.NextIsCorrection = source.NextIsCorrection;
            dest.PermitsAndFees = source.PermitsAndFees;
            dest.PermitsAndFeesAtLastSupplement = source.PermitsAndFeesAtLastSupplement;
            dest.LumpSalvage = source.LumpSalvage;
            dest.LumpSalvageAtLastSupplement = source.LumpSalvageAtLastSupplement;
            dest.HasOPTaxInfo = source.HasOPTaxInfo;
            dest.CurrentPaymentTrackerCov = source.CurrentPaymentTrackerCov;
            dest.CurrentPaymentTrackerPayment = source.CurrentPaymentTrackerPayment;
            dest.GroupByCoverage = source.GroupByCoverage;
            dest.Overhead = source.Overhead;
            dest.Profit = source.Profit;
            dest.CumulativeOP = source.CumulativeOP;
            dest.NewQtyCalc = source.NewQtyCalc;
            dest.LastPTID = source.LastPTID;
            dest.PayActRepCost = source.PayActRepCost;

            // dest's cache is cleared first, so its entries for coverages missing from source are
            // dropped; each inner dictionary is a new instance, so later edits to one document's
            // cache do not change the other.
            dest.RcbEstimatedRemaining.Clear();
            foreach (KeyValuePair<int, Dictionary<int, double?>> pair in source.RcbEstimatedRemaining)
            {
                dest.RcbEstimatedRemaining.Add(pair.Key, new Dictionary<int, double?>(pair.Value));
            }
        }

        #endregion

        #region additions from PartnerEstimating

        public static string GetLossOfUseCoverageTypeName(LossOfUseCoverageType louCovType)
        {
            // Display names for loss-of-use coverage types; any other value gives an empty string.
            switch (louCovType)
            {
                case LossOfUseCoverageType.ALE:
                    return "ALE";
                case LossOfUseCoverageType.CivilAuthority:
                    return "Civil Authority";
                case LossOfUseCoverageType.FairRental:
                    return "Fair Rental";
            }
            return "";
        }

        public static string GetLossOfUseExpenseTypeName(
            LossOfUseExpenseType louExpType)
        {
            // Display names for loss-of-use expense types; unlisted values give an empty string.
            switch (louExpType)
            {
                case LossOfUseExpenseType.Rent:
                    return "Rent/Mortgage";
                case LossOfUseExpenseType.Motel:
                    return "Motel Rental";
                case LossOfUseExpenseType.Gas:
                    return "Gas/Oil";
                case LossOfUseExpenseType.Electric:
                    return "Electric";
                case LossOfUseExpenseType.Phone:
                    return "Telephone";
                case LossOfUseExpenseType.Cable:
                    return "Cable TV/Internet";
                case LossOfUseExpenseType.Laundry:
                    return "Laundry";
                case LossOfUseExpenseType.Kennel:
                    return "Kennel/Boarding";
                case LossOfUseExpenseType.Parking:
                    return "Parking";
                case LossOfUseExpenseType.PublicTransportation:
                    return "Public Transportation";
                case LossOfUseExpenseType.Food:
                    return "Food";
                case LossOfUseExpenseType.Other:
                    return "Other";
            }
            return "";
        }

        #endregion

        #region Using sheet column name around calculating based upon worksheet rows

        public static bool ContainsNonZeroBSC(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            // Each coverage-based check asks the worksheet whether a data piece is nonzero for the
            // listed coverages.
            return doc.Worksheet.CheckForNonZeroPiece(PTDataPiece.BSC, doc, covIDList);
        }

        public static bool ContainsNonZeroAddons(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            return doc.Worksheet.CheckForNonZeroPiece(PTDataPiece.Addons, doc, covIDList);
        }

        public static bool ContainsNonZeroSalesTax(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            return doc.Worksheet.CheckForNonZeroPiece(PTDataPiece.SalesTax, doc, covIDList);
        }

        public static bool ContainsDifferentRCVFromBase(this IPaymentTrackerDoc doc,
                                                        CoverageIDList covIDList)
        {
            // RCV differs from the base when BSC, add-ons or sales tax is nonzero; evaluation
            // stops at the first true.
            return doc.ContainsNonZeroBSC(covIDList) ||
                   doc.ContainsNonZeroAddons(covIDList) ||
                   doc.ContainsNonZeroSalesTax(covIDList);
        }

        public static bool ContainsNonZeroNonRecoverableDeprec(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            return doc.Worksheet.CheckForNonZeroPiece(
                PTDataPiece.NonRecoverableDepreciation,
                doc, covIDList);
        }

        public static bool ContainsNonZeroRecoverableDeprec(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            return doc.Worksheet.CheckForNonZeroPiece(
                PTDataPiece.RecoverableDepreciation,
                doc, covIDList);
        }

        public static bool ContainsNonZeroDeprec(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            return doc.Worksheet.CheckForNonZeroPiece(PTDataPiece.Depreciation, doc, covIDList);
        }

        public static bool ContainsDifferentACVFromRCV(this IPaymentTrackerDoc doc,
                                                       CoverageIDList covIDList)
        {
            // ACV differs from RCV exactly when depreciation is nonzero.
            return doc.ContainsNonZeroDeprec(covIDList);
        }

        public static bool ContainsNonZeroSalvageInsured(this IPaymentTrackerDoc doc,
            CoverageIDList covIDList)
        {
            return doc.Worksheet.CheckForNonZeroPiece(PTDataPiece.SalvageInsured,
                                                      doc, covIDList);
        }

        public static bool ContainsNonZeroBSC(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            // These overloads test a set of item action IDs instead of coverages, through
            // PTWorksheetDocExtensions.
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(projDoc, PTDataPiece.BSC,
                                                                 paymentTracker, itemActIDList);
        }

        public static bool ContainsNonZeroAddons(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(projDoc, PTDataPiece.Addons,
                                                                 paymentTracker, itemActIDList);
        }

        public static bool ContainsNonZeroSalesTax(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(projDoc, PTDataPiece.SalesTax,
                                                                 paymentTracker, itemActIDList);
        }

        public static bool ContainsDifferentRCVFromBase(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            // Same short-circuit rule as the coverage version, applied to the given item actions.
            return ContainsNonZeroBSC(projDoc, paymentTracker, itemActIDList) ||
                   ContainsNonZeroAddons(projDoc, paymentTracker, itemActIDList) ||
                   ContainsNonZeroSalesTax(projDoc, paymentTracker, itemActIDList);
        }

        public static bool ContainsNonZeroNonRecoverableDeprec(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(
                projDoc, PTDataPiece.NonRecoverableDepreciation, paymentTracker,
                itemActIDList);
        }

        public static bool ContainsNonZeroRecoverableDeprec(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(
                projDoc, PTDataPiece.RecoverableDepreciation, paymentTracker,
                itemActIDList);
        }

        public static bool ContainsNonZeroDeprec(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(
                projDoc, PTDataPiece.Depreciation, paymentTracker, itemActIDList);
        }

        public static bool ContainsDifferentACVFromRCV(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return ContainsNonZeroDeprec(projDoc, paymentTracker, itemActIDList);
        }

        public static bool ContainsNonZeroSalvageInsured(IProjectDoc projDoc,
            IPaymentTrackerDoc paymentTracker, IList<int> itemActIDList)
        {
            return PTWorksheetDocExtensions.CheckForNonZeroPiece(
                projDoc, PTDataPiece.SalvageInsured, paymentTracker, itemActIDList);
        }

        #endregion
    }
}
