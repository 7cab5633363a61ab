/*
 * Totals a payment tracker's payments by type, coverage and sub-coverage. Each public total walks
 * doc.Items, skips voided payments, and filters by PTPaymentType and sometimes SupplementNum. It
 * then adds a per-payment amount from an internal helper, which walks the payment's coverage
 * distributions and their sub-distributions. Helpers and totals both round to two places, so a
 * total is the rounded sum of rounded per-payment amounts. In the sub-coverage overloads, subCovID
 * usually means -1 for every sub-distribution, 0 for the part of a distribution left outside its
 * sub-distributions, or one positive sub-coverage; differences are noted on each method.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalterel.Core.Calculations;
    using Jalterel.Core.Collections;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentsDocExtensions
    {
        /// <summary>
        /// Get non Loss Of Use payments total
        /// </summary>
        public static double GetNonLossOfUsePaymentsTotal(this IPTPaymentsDoc doc, IList<int> covIDList)
        {
            // Every non-voided payment counts except Loss Of Use ones, so Advanced, ACV_RCDeferred
            // and any other type all add their distribution Amount for the listed coverages.
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType != PTPaymentType.LossOfUse)
                {
                    result += PTPaymentsDocExtensions.GetAmountFromPaymentDists(covIDList, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Same filter as the list overload, but sums the sub-distribution amounts of one coverage;
        /// the helper decides how subCovID selects them.
        /// </summary>
        public static double GetNonLossOfUsePaymentsTotal(this IPTPaymentsDoc doc, int covID, int subCovID)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType != PTPaymentType.LossOfUse)
                {
                    result += PTPaymentsDocExtensions.GetAmountFromPaymentDists(covID, subCovID, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Adds the Amount of every distribution whose CoverageID is in covIDList; an empty list
        /// gives 0.
        /// </summary>
        internal static double GetAmountFromPaymentDists(IList<int> covIDList, IPTPaymentDoc payment)
        {
            double result = 0;

            foreach (var distDoc in payment.PTPaymentDists.Items)
            {
                if (covIDList.Contains(distDoc.CoverageID))
                {
                    result += distDoc.Amount;
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Sums sub-distribution amounts only, never the distribution's own Amount, so a coverage
        /// with no sub-distributions gives 0.
        /// </summary>
        internal static double GetAmountFromPaymentDists(int covID, int subCovID, IPTPaymentDoc payment)
        {
            double result = 0;

            foreach (var distDoc in payment.PTPaymentDists.Items)
            {
                if (covID == distDoc.CoverageID)
                {
                    foreach (var subDistDoc in distDoc.PTPaymentSubDists.Items)
                    {
                        // Any negative subCovID takes every sub-distribution. Here 0 matches only
                        // sub-distributions stored with SubCoverageID 0, unlike the remainder
                        // meaning that 0 has in the other sub-coverage methods.
                        if (subCovID < 0 || subCovID == subDistDoc.SubCoverageID)
                        {
                            result += subDistDoc.Amount;
                        }
                    }
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Totals Advanced payments for one coverage, reading only the first distribution per
        /// payment whose CoverageID matches. Example: a distribution of 1000 with sub-distributions
        /// of 300 and 100 gives 1000 for -1 and 600 for 0. The first sub-coverage's ID gives 300.
        /// </summary>
        public static double GetAdvancedPaymentsTotalSub(this IPTPaymentsDoc doc, IProjectDoc projDoc, int covID, int subCoverageID)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.Advanced)
                {
                    var dist = payment.PTPaymentDists.Items.FirstOrDefault(p => p.CoverageID == covID);
                    if (dist != null)
                    {
                        if (subCoverageID == -1)
                        {
                            result += dist.Amount;
                        }
                        else if (subCoverageID == 0)
                        {
                            result += dist.Amount;
                            foreach (var subDist in dist.PTPaymentSubDists.Items)
                            {
                                result -= subDist.Amount;
                            }
                        }
                        else
                        {
                            // Only the first sub-distribution with that ID is counted; a missing
                            // one adds nothing.
                            var subDist = dist.PTPaymentSubDists.Items.FirstOrDefault(p => p.SubCoverageID == subCoverageID);
                            if (subDist != null)
                            {
                                result += subDist.Amount;
                            }
                        }
                    }
                }
            }

            return SysMath.Round(result, 2);
        }
        
        /// <summary>
        /// Sums the ACV (Amount minus Deferred) of non-voided ACV_RCDeferred payments over the
        /// listed coverages.
        /// </summary>
        public static double GetACVPaymentsTotal(this IPTPaymentsDoc doc, IList<int> covIDList)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    result += GetACVAmountFromPaymentDists(covIDList, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// As above, restricted to payments whose SupplementNum equals supplementNum exactly.
        /// </summary>
        public static double GetACVPaymentsTotal(this IPTPaymentsDoc doc, IList<int> covIDList, int supplementNum)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred && payment.SupplementNum == supplementNum)
                {
                    result += GetACVAmountFromPaymentDists(covIDList, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Sub-coverage form; projDoc is passed through so the helper can choose its branch.
        /// </summary>
        public static double GetACVPaymentsTotal(this IPTPaymentsDoc doc, IProjectDoc projDoc, int covID, int subCovID)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    result += GetACVAmountFromPaymentDists(projDoc, covID, subCovID, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// The ACV comes from GetACVAmount on each distribution itself, not from its
        /// sub-distributions.
        /// </summary>
        internal static double GetACVAmountFromPaymentDists(IList<int> covIDList, IPTPaymentDoc payment)
        {
            double result = 0;

            foreach (var distDoc in payment.PTPaymentDists.Items)
            {
                if (covIDList.Contains(distDoc.CoverageID))
                {
                    result += distDoc.GetACVAmount();
                }
            }

            return SysMath.Round(result, 2);
        }

        internal static double GetACVAmountFromPaymentDists(IProjectDoc projDoc, int covID, int subCovID, IPTPaymentDoc payment)
        {
            double result = 0;

            foreach (var distDoc in payment.PTPaymentDists.Items)
            {
                if (distDoc.CoverageID == covID)
                {
                    // When the Defect50982 check passes, subCovID 0 yields the distribution's ACV
                    // minus each sub-distribution's ACV, and -1 yields the sum of all
                    // sub-distribution ACVs. A positive ID yields that sub-coverage's ACV.
                    // Example: a distribution of 1000 with 200 deferred has ACV 800. With
                    // sub-distributions of ACV 250 and 100, 0 gives 450, -1 gives 350, and the
                    // first one's ID gives 250.
                    if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
                    {
                        if (subCovID == 0)
                        {
                            result += distDoc.GetACVAmount();
                        }

                        foreach (var subDistDoc in distDoc.PTPaymentSubDists.Items)
                        {
                            if (subCovID == 0)
                            {
                                result -= subDistDoc.GetACVAmount();
                            }
                            else if (subCovID == -1 || subDistDoc.SubCoverageID == subCovID)
                            {
                                result += subDistDoc.GetACVAmount();
                            }
                        }
                    }
                    else
                    {
                        // Otherwise only sub-distributions whose SubCoverageID equals subCovID
                        // count, so 0 and -1 match stored IDs rather than selecting a remainder or
                        // everything.
                        foreach (var subDistDoc in distDoc.PTPaymentSubDists.Items)
                        {
                            if (subDistDoc.SubCoverageID == subCovID)
                            {
                                result += subDistDoc.GetACVAmount();
                            }
                        }
                    }
                }
            }

            return SysMath.Round(result, 2);
        }
        
        /// <summary>
        /// RC for each listed coverage is the distribution's Deferred, reduced by any shortfall
        /// when the snapshot's credit-item ACV for that coverage exceeds the distribution's ACV,
        /// and never below 0. Example: Deferred 200, ACV 800 and credits of 900 give a shortfall of
        /// -100 and an RC of 100. Credits of 1100 give -100, which is raised to 0. A null snapshot
        /// means no credits, so the full Deferred counts.
        /// </summary>
        internal static double GetRCAmountFromPaymentDists(CoverageIDList covIDList, IPTPaymentDoc payment, IPaymentTrackerDoc snapshot)
        {
            double result = 0;

            foreach (var distDoc in payment.PTPaymentDists.Items)
            {
                if (covIDList.Contains(distDoc.CoverageID))
                {
                    // A one-item list limits the snapshot lookup to this distribution's coverage
                    // rather than every listed coverage.
                    CoverageIDList coverageIDs = new CoverageIDList();
                    coverageIDs.Add(distDoc.CoverageID);                    
                    double defer = distDoc.Deferred;
                    double tempDef = distDoc.GetACVAmount() - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(coverageIDs, false));
                    // Only a shortfall reduces the deferred amount; a positive margin leaves
                    // Deferred unchanged.
                    if (SysMath.CompareDoubles(tempDef, 0.0) < 0)
                    {
                        defer += tempDef;
                    }
                    result += Math.Max(defer, 0.0);
                }
            }

            return SysMath.Round(result, 2);
        }


        internal static double GetRCAmountFromPaymentDists(IProjectDoc projDoc, int covID, int subCovID, IPTPaymentDoc payment, IPaymentTrackerDoc snapshot)
        {
            double result = 0;

            foreach (var distDoc in payment.PTPaymentDists.Items)
            {
                if (distDoc.CoverageID == covID)
                {
                    // On the Defect50982 branch the same clamped RC is computed at each level.
                    // With subCovID 0 it is the distribution's RC minus each sub-distribution's
                    // RC, with -1 the sum of every sub-distribution's RC, and with a positive ID
                    // that sub-coverage's RC. Sub-distribution credits are looked up by coverage
                    // and that sub-distribution's own SubCoverageID.
                    if (projDoc.UseFixedCodeForDefect(DefectFlags.Defect50982))
                    {
                        if (subCovID == 0)
                        {
                            CoverageIDList coverageIDs = new CoverageIDList();
                            coverageIDs.Add(covID);
                            double defer = distDoc.Deferred;
                            double tempDef = distDoc.GetACVAmount() - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(coverageIDs, false));
                            if (SysMath.CompareDoubles(tempDef, 0.0) < 0)
                            {
                                defer += tempDef;
                            }
                            result += Math.Max(defer, 0.0);
                        }

                        foreach (var subDistDoc in distDoc.PTPaymentSubDists.Items)
                        {
                            if (subCovID == 0 || subCovID == -1 || subDistDoc.SubCoverageID == subCovID)
                            {
                                double defer = subDistDoc.Deferred;
                                double tempDef = subDistDoc.GetACVAmount() - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(covID, subDistDoc.SubCoverageID, false));
                                if (SysMath.CompareDoubles(tempDef, 0.0) < 0)
                                {
                                    defer += tempDef;
                                }
                                if (subCovID == 0)
                                {
                                    // Each sub-distribution's clamped RC is subtracted, so this
                                    // remainder can drop below 0 when the sub-distributions
                                    // together exceed the distribution.
                                    result -= Math.Max(defer, 0.0);
                                }
                                else
                                {
                                    result += Math.Max(defer, 0.0);
                                }
                            }
                        }
                    }
                    else
                    { 
                        // Otherwise only exact SubCoverageID matches count, with credits looked up
                        // by subCovID.
                        foreach (var subDistDoc in distDoc.PTPaymentSubDists.Items)
                        {
                            if (subDistDoc.SubCoverageID == subCovID)
                            {
                                double defer = subDistDoc.Deferred;
                                double tempDef = subDistDoc.GetACVAmount() - (snapshot == null ? 0.0 : snapshot.GetTotalACVOfCreditItems(covID, subCovID, false));
                                if (SysMath.CompareDoubles(tempDef, 0.0) < 0)
                                {
                                    defer += tempDef;
                                }
                                result += Math.Max(defer, 0.0);
                            }
                        }
                    }
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// GetACVPaymentsTotalAFFD
        /// - uses the same logic as GetACVPaymentsTotal but goes thru the payments in reverse order and
        /// - ignores the deferred payment left over for the current supplement
        /// </summary>
        public static double GetACVPaymentsTotalAFFD(this IPTPaymentsDoc doc, IList<int> covIDList, int currSupNum)
        {
            double result = 0;
            // ignoreDP turns true once a payment from an earlier supplement is reached or once one
            // positive payment has been skipped. After that, every matching payment is added.
            bool ignoreDP = false;

            // The explicit type argument selects Enumerable.Reverse, which walks Items last to
            // first without reordering the list.
            foreach (var payment in doc.Items.Reverse<IPTPaymentDoc>())
            {
                if (payment.SupplementNum < currSupNum)
                {
                    ignoreDP = true;
                }
                if (!payment.Voided && (payment.PaymentType == PTPaymentType.ACV_RCDeferred))
                {
                    double defAmt = PTPaymentsDocExtensions.GetACVAmountFromPaymentDists(covIDList, payment);
                    // Before ignoreDP is set, only the first payment with a positive ACV is left
                    // out; zero or negative amounts met before it are still added. Example with
                    // currSupNum 2 and payments of supplement 1 ACV 500 and supplement 2 ACV 300:
                    // the supplement 2 payment is skipped, and the supplement 1 payment sets
                    // ignoreDP and adds 500, for a total of 500.
                    if (!ignoreDP && SysMath.CompareDoubles(defAmt, 0.0) > 0)
                    {   // This is probably the deferred payment that was leftover for the supplement we are creating.
                        ignoreDP = true;
                    }
                    else
                    {
                        result += defAmt;
                    }
                }
            }
            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// GetACVPaymentsTotalAFFD
        /// - uses the same logic as GetACVPaymentsTotal but goes thru the payments in reverse order and
        /// - ignores the deferred payment left over for the current supplement
        /// </summary>
        public static double GetACVPaymentsTotalAFFD(this IPTPaymentsDoc doc, IProjectDoc projDoc, int covID, int subCovID, int currSupNum)
        {
            double result = 0;
            bool ignoreDP = false;

            foreach (var payment in doc.Items.Reverse<IPTPaymentDoc>())
            {
                if (payment.SupplementNum < currSupNum)
                {
                    ignoreDP = true;
                }
                if (!payment.Voided && (payment.PaymentType == PTPaymentType.ACV_RCDeferred))
                {
                    // Same reverse walk as the coverage-list overload, with ACV taken per
                    // sub-coverage through the projDoc-aware helper.
                    double defAmt = PTPaymentsDocExtensions.GetACVAmountFromPaymentDists(projDoc, covID, subCovID, payment);
                    if (!ignoreDP && SysMath.CompareDoubles(defAmt, 0.0) > 0)
                    {   // This is probably the deferred payment that was leftover for the supplement we are creating.
                        ignoreDP = true;
                    }
                    else
                    {
                        result += defAmt;
                    }
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Sums the full distribution Amount of non-voided Advanced payments for the listed
        /// coverages.
        /// </summary>
        public static double GetAdvancedPaymentsTotal(this IPTPaymentsDoc doc, IList<int> covIDList)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.Advanced)
                {
                    result += PTPaymentsDocExtensions.GetAmountFromPaymentDists(covIDList, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Same, limited to one supplement number.
        /// </summary>
        public static double GetAdvancedPaymentsTotal(this IPTPaymentsDoc doc, IList<int> covIDList, int supplementNum)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.Advanced && payment.SupplementNum == supplementNum)
                {
                    result += PTPaymentsDocExtensions.GetAmountFromPaymentDists(covIDList, payment);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// RC counterpart of GetACVPaymentsTotal; snapshot may be null, in which case no credit
        /// items reduce the deferred amounts.
        /// </summary>
        public static double GetRCPaymentsTotal(this IPTPaymentsDoc doc, CoverageIDList covIDList, IPaymentTrackerDoc snapshot)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    result += PTPaymentsDocExtensions.GetRCAmountFromPaymentDists(covIDList, payment, snapshot);
                }
            }

            return SysMath.Round(result, 2);
        }

        public static double GetRCPaymentsTotal(this IPTPaymentsDoc doc, IProjectDoc projDoc, int covID, int subCovID, IPaymentTrackerDoc snapshot)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    result += PTPaymentsDocExtensions.GetRCAmountFromPaymentDists(projDoc, covID, subCovID, payment, snapshot);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Stops at the first payment whose SupplementNum is at or above suppNum. Payments after it
        /// are not read even if their number is lower, so the total covers only payments placed
        /// before that point.
        /// </summary>
        public static double GetRCPaymentsBeforeSup(this IPTPaymentsDoc doc, CoverageIDList covIDList, IPaymentTrackerDoc snapshot, int suppNum)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (payment.SupplementNum >= suppNum)
                {
                    break;
                }
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    result += PTPaymentsDocExtensions.GetRCAmountFromPaymentDists(covIDList, payment, snapshot);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Same early stop as the coverage-list overload, using the sub-coverage RC helper.
        /// </summary>
        public static double GetRCPaymentsBeforeSup(this IPTPaymentsDoc doc, IProjectDoc projDoc, int covID, int subCovID, IPaymentTrackerDoc snapshot, int suppNum)
        {
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (payment.SupplementNum >= suppNum)
                {
                    break;
                }
                if (!payment.Voided && payment.PaymentType == PTPaymentType.ACV_RCDeferred)
                {
                    result += PTPaymentsDocExtensions.GetRCAmountFromPaymentDists(projDoc, covID, subCovID, payment, snapshot);
                }
            }
            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// A null afterPaymentDoc appends. Otherwise the new payment goes right after it; if
        /// afterPaymentDoc is not in Items, IndexOf gives -1 and the payment is inserted at index
        /// 0.
        /// </summary>
        public static void AddAfter(this IPTPaymentsDoc doc, IPTPaymentDoc afterPaymentDoc, IPTPaymentDoc newPaymentDoc)
        {
            if (afterPaymentDoc == null)
            {
                doc.Items.Add(newPaymentDoc);
            }
            else
            {
                int index = doc.Items.IndexOf(afterPaymentDoc);
                doc.Items.Insert(index + 1, newPaymentDoc);
            }
        }

        /// <summary>
        /// An out-of-range n, negative included, gives null and false; a stored null element also
        /// gives false.
        /// </summary>
        public static bool GetNth(this IPTPaymentsDoc source, int n, out IPTPaymentDoc doc)
        {
            doc = source.Items.ElementAtOrDefault(n);
            return (doc != null);
        }

        /// <summary>
        /// The Loss Of Use coverage is the first Structural coverage, or else the first coverage of
        /// any type. With no coverages it returns false, so the Loss Of Use totals return 0.
        /// </summary>
        private static bool IsLossOfUseCoverage(IProjectDoc projDoc, CoverageIDList covIDList)
        {
            // The OutGoing payments should be applied only to Loss Of Use Coverages
            var coverages = projDoc.Adm.CoverageLossInfo.Coverages.GetList(false);
            var lou = coverages.FirstOrDefault(x => x.Type == CovBaseType.Structural);
            if (lou == null)
            {
                // Legacy Code => When Base Coverage is 'NONE' add on the first Coverage.
                lou = coverages.FirstOrDefault();
                if (lou == null)
                {
                    return false;
                }
            }
            return covIDList.Contains(lou.ID);
        }

        public static double GetLossOfUsePaymentsTotal(this IPTPaymentsDoc doc, IProjectDoc projDoc, CoverageIDList covIDList, LossOfUseCoverageType coverageType)
        {
            // Loss Of Use payments count only when covIDList contains the Loss Of Use coverage, so
            // per-coverage totals attribute them to that one coverage.
            if (!IsLossOfUseCoverage(projDoc, covIDList))
            {
                return 0.0;
            }
            double result = 0;
            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.LossOfUse)
                {
                    // Only entries of the requested LossOfUseCoverage type count; the payment's
                    // other entries are ignored.
                    foreach (var lossOfUseDoc in payment.LossOfUseList.Items)
                    {
                        if (lossOfUseDoc.LossOfUseCoverage == coverageType)
                        {
                            result += lossOfUseDoc.Amount;
                        }
                    }
                }
            }

            return SysMath.Round(result, 2);
        }

        public static double GetLossOfUsePaymentsTotal(this IPTPaymentsDoc doc, IProjectDoc projDoc, CoverageIDList covIDList)
        {
            if (!IsLossOfUseCoverage(projDoc, covIDList))
            {
                return 0.0;
            }
            double result = 0;

            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentType.LossOfUse)
                {
                    // Here the whole payment amount from GetAmount counts, whatever its Loss Of
                    // Use entry types.
                    result += payment.GetAmount();
                }
            }

            return SysMath.Round(result, 2);
        }
                
        /// <summary>
        /// Clears dest first and fills it with new items from dest.CreateItem, each copied through
        /// the payment-level CopyTo, so passing the same collection as both arguments leaves it
        /// empty.
        /// </summary>
        public static void CopyTo(this IPTPaymentsDoc source, IPTPaymentsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newDoc = dest.CreateItem();
                item.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
