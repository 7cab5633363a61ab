using System;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Busi.PaymentTracker
{
    /// <summary>
    /// Class that will keep track of db amounts for the sole
    /// use by Payment Tracker.
    /// </summary>    
    public class WorksheetAmounts
    {
        public WorksheetAmounts([NotNull]EstData estData, PaymentTrackerDoc ptDoc, bool affd,
                                int louCov, bool isSnapshot, bool isBraveBex)
        {
            _estData = estData;
            _ptDoc = ptDoc;
            _affd = affd;
            _applyLimits = _estData.Adm.CoverageLossInfo.Coverages.ApplyLimits;
            _louCov = louCov;
            _isSnapshot = isSnapshot;
            _d50982 = _estData.IsDefect50982FlagSet();
            _d79414 = _estData.IsDefect79414FlagSet();
            _28Reprice = _estData.IsDefect28ResetRepriceFlagSet();
            _isBraveBex = isBraveBex;
            _ptBenefitsWithinCoverageItems = new PTBenefitsWithinCoverage(_ptDoc, _applyLimits);
        }

        /// <summary>
        /// Accumulate all values.
        /// </summary>
        public void Accumulate()
        {
            // Resets every accumulator before recomputing, so calling Accumulate again rebuilds
            // all totals rather than adding to the earlier ones.
            ResetAllValues();
            // The step order matters. Payments must fill _usedCovs and the paid breakdowns before
            // the item totals read them. Item totals must exist before the aggregate values, and
            // all of these must exist before the coverage infos are built.
            GetEstimateCovs();
            // Single item limits have to be known before AccumulateItemTotals, because that method
            // indexes _subCovSingleItemLimits[covID][subCovID] directly and throws if a coverage
            // or subcoverage was never loaded.
            AccumulateEstimateValues();
            AccumulatePayments();
            // Runs after AccumulatePayments so that _usedCovs already holds the coverages and
            // subcoverages that received payment distributions. Item activities then only add what
            // is missing.
            AccumulateItemTotals();
            // Aggregate values read the item breakdowns (replacement cost, depreciation, salvage,
            // RCB paid of deleted items), so they must come after AccumulateItemTotals.
            AccumulateAggregateValues();
            // Coverage infos need the aggregate values, including overpayments and adjusted ACV
            // settlement, so this step comes last.
            AccumulateCovInfo();
            // The flag is set only after every step finishes. If a step throws,
            // AccumulateIfNecessary will run the whole accumulation again on the next call.
            _accumulated = true;
        }

        /// <summary>
        /// Accumulate all values if not already accumulated.
        /// </summary>
        public void AccumulateIfNecessary()
        {
            // Lazily accumulates snapshot instances, which GetAmountsForPayment creates without
            // accumulating.
            if (!_accumulated)
                Accumulate();
        }

        #region Reset Methods

        private void ResetAllValues()
        {
            // A fresh snapshot cache per run. Snapshot instances from an earlier run are dropped,
            // not reused.
            _snapshotAmounts = new SysSortedList<int, WorksheetAmounts>();
            ResetEstimateValues();
            ResetPaymentValues();
            ResetItemTotals();
            ResetCoverageList();
            ResetAggregateValues();
        }

        private void ResetEstimateValues()
        {
            // These dictionaries use Add, so they must be recreated on every run. Otherwise a
            // second Accumulate would throw on duplicate coverage IDs.
            _covSingleItemLimits = new Dictionary<int, double>();
            _subCovSingleItemLimits = new Dictionary<int, Dictionary<int, double>>();
        }

        private void ResetPaymentValues()
        {
            // _usedCovs is rebuilt from payments, items and estimate coverages on each run. Its
            // keys decide which coverages get coverage infos.
            _usedCovs = new SysSortedList<int, List<int>>();
            _acvPaid = new BreakdownByTwoIDs();
            _acvPaidCov = new BreakdownByIdDoubleVal();
            _rcPaid = new BreakdownByTwoIDs();
            _rcPaidCov = new BreakdownByIdDoubleVal();
            _rcPaidSup = new BreakdownByTwoIDs();
            _advancesPaid = new BreakdownByIdDoubleVal();
            _louPaid = new BreakdownByIdDoubleVal();
            _nonLOUPaidCov = new BreakdownByIdDoubleVal();
            _nonLOUPaid = new BreakdownByTwoIDs();
            _totalIndemnityCost = new BreakdownByIdDoubleVal();
            // Keyed by supplement number plus one, so a payment on supplement 0 lands under key 1.
            // GetRCPaidBeforeSup counts down to 1 and would never reach key 0.
            _rcPaidBeforeSup = new SysSortedList<int, BreakdownByTwoIDs>();
            _rcPaidBeforeSupCov = new SysSortedList<int, BreakdownByIdDoubleVal>();
        }

        private void ResetItemTotals()
        {
            _baseAmount = new BreakdownByTwoIDs();
            _bsc = new BreakdownByTwoIDs();
            _addons = new BreakdownByTwoIDs();
            _salesTax = new BreakdownByTwoIDs();
            _replacementCost = new BreakdownByTwoIDs();
            _recoverableDepreciation = new BreakdownByTwoIDs();
            _nonRecoverableDepreciation = new BreakdownByTwoIDs();
            _depreciation = new BreakdownByTwoIDs();
            _acvItems = new BreakdownByTwoIDs();
            _salvageInsuredItems = new BreakdownByTwoIDs();
            _salvageOtherItems = new BreakdownByTwoIDs();
            _salvageTotalItems = new BreakdownByTwoIDs();
            _adjustedTotal = new BreakdownByTwoIDs();
            _arc = new BreakdownByTwoIDs();
            _effectiveARC = new BreakdownByTwoIDs();
            _rcbEstimatedTotal = new BreakdownByTwoIDs();
            _rcbPaid = new BreakdownByTwoIDs();
            _rcbPreviouslyPaid = new BreakdownByTwoIDs();
            _rcbEstimatedRemaining = new BreakdownByTwoIDs();
            _rcbDeferredPayment = new BreakdownByTwoIDs();
            _rcbCurrentPayment = new BreakdownByTwoIDs();
            _rcbPaidOfDeletedItems = new BreakdownByTwoIDs();
            _rcbPaidOfDeletedItemsSup = new BreakdownByTwoIDs();
            _rcbPaidItems = new BreakdownByTwoIDs();
            _acvCreditItems = new BreakdownByTwoIDs();
            _acvCreditItemsCurSup = new BreakdownByTwoIDs();
            _rcBenPendGrouped = new BreakdownByTwoIDs();
            _rcBenPendUnGrouped = new BreakdownByTwoIDs();
            _singleLimitAdjRC = new BreakdownByTwoIDs();
            _singleLimitAdjRCRem = new BreakdownByTwoIDs();
            _directReplacement = new BreakdownByTwoIDs();
            _insuredsAmountOwedForReplacement = new BreakdownByTwoIDs();
            _singleLimitReducedRC = new BreakdownByTwoIDs();
            _singleLimitReducedRCRem = new BreakdownByTwoIDs();
            _numItemActs = new BreakdownByIdDoubleVal();
            _actsWithRemaining = new BreakdownByIdDoubleVal();
            _numActOverrides = new BreakdownByIdDoubleVal();
            _actOverrideAmt = new BreakdownByIdDoubleVal();
        }

        private void ResetCoverageList()
        {
            _coverageList = new PTCoverageList();
            // The benefits-within-coverage helper keeps a reference to the coverage list, so it
            // must be pointed at the new list each time the list is replaced.
            _ptBenefitsWithinCoverageItems.PTCoverageList = _coverageList;
        }

        private void ResetAggregateValues()
        {
            _acv = new BreakdownByTwoIDs();
            _adjACVSet = new BreakdownByTwoIDs();
            _adjACVSetNoDeduct = new BreakdownByTwoIDs();
            _adjACVSetCov = new BreakdownByIdDoubleVal();
            _salvageInsured = new BreakdownByTwoIDs();
            _salvageOther = new BreakdownByTwoIDs();
            _salvageTotal = new BreakdownByTwoIDs();
            _totalAcvSettlement = new BreakdownByTwoIDs();
            _outACVSet = new BreakdownByTwoIDs();
            _outACVSetOld = new BreakdownByTwoIDs();
            _outACVSetCov = new BreakdownByIdDoubleVal();
            _rcBenPend = new BreakdownByTwoIDs();
            _rcBenPendCov = new BreakdownByIdDoubleVal();
            _rcBenPendCovIgnoreACV = new BreakdownByIdDoubleVal();
            _rcBenRem = new BreakdownByTwoIDs();
            _rcBenRemCov = new BreakdownByIdDoubleVal();
            _totalPaymentPending = new BreakdownByIdDoubleVal();
            _overpayment = new BreakdownByTwoIDs();
            _overpaymentCov = new BreakdownByIdDoubleVal();
            _deductAbsorbedBySubs = new BreakdownByTwoIDs();
            _coInsPendCov = new BreakdownByIdDoubleVal();
            _defAdjust = new BreakdownByIdDoubleVal();
        }

        #endregion // Reset Methods

        #region Accumulation Methods

        [NotNull]
        private Dictionary<int, double> _covSingleItemLimits = new Dictionary<int, double>();
        ///<summary>Index is covID, value is the single item limits by subCovID.</summary>
        [NotNull]
        private Dictionary<int, Dictionary<int, double>> _subCovSingleItemLimits =
            new Dictionary<int, Dictionary<int, double>>();

        private void AccumulateEstimateValues()
        {
            // Walks every coverage, including ones passed over by GetEstimateCovs, since
            // GetFirst/GetNext are called here with true.
            CoveragesDoc allCovs = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            if (allCovs.GetFirst(true, out covDoc))
            {
                do
                {
                    int covID = covDoc.ID;

                    // A coverage-level single item limit is recorded only for additional coverages
                    // with a positive limit. Later code checks ContainsKey(covID) to decide
                    // whether the coverage has one.
                    if (covDoc.IsAdditionalCoverage &&
                        !SysMath.IsZeroOrNegative(covDoc.AdditionalCoverageSingleItemLimit))
                        _covSingleItemLimits.Add(covID, covDoc.AdditionalCoverageSingleItemLimit);

                    // Every coverage gets an entry, even one with no sublimits, so later lookups
                    // by covID find a dictionary.
                    _subCovSingleItemLimits.Add(covID, new Dictionary<int, double>());
                    foreach(SubLimitDoc sub in covDoc.SubLimits)
                    {
                        int subCovID = sub.ID;
                        // If the single limit is at least the aggregate and the aggregate is
                        // positive, the single limit can never bind before the aggregate does, so
                        // it is stored as 0 and treated as no single limit. Example: single 5000
                        // and aggregate 2000 gives 0; single 500 and aggregate 2000 keeps 500.
                        if (SysMath.CompareDoubles(sub.SingleAmount, sub.AggregateAmount) >= 0 &&
                            SysMath.CompareDoubles(sub.AggregateAmount, 0.0) > 0)
                        {
                            _subCovSingleItemLimits[covID].Add(subCovID, 0.0);
                        }
                        else
                        {
                            _subCovSingleItemLimits[covID].Add(subCovID, sub.SingleAmount);
                        }
                    }   
                } while (allCovs.GetNext(true, ref covDoc));
            }
        }

        private void AccumulatePayments()
        {
            // Amounts accumulated out of Payment and PaymentDist
            PTPaymentsDoc payments = _ptDoc.Payments;

            // i counts every payment, voided ones included, so a snapshot key matches the
            // payment's position in the list. The second pass relies on this when it counts down
            // from Count.
            int i = -1;
            foreach (PTPaymentDoc payment in payments)
            {
                i++;
                if (payment.Voided)
                    continue;
                // Only the top-level instance builds snapshots, one per non-voided payment.
                // Snapshots are created with isSnapshot true, which stops the recursion after one
                // level.
                if (!_isSnapshot)
                {
                    _snapshotAmounts.Add(i,
                        new WorksheetAmounts(_estData, payment.PaymentTrackerSnapShot,
                            _affd, _louCov, true, _isBraveBex));
                }

                switch (payment.PaymentType)
                {
                    case PTPaymentType.LossOfUse:
                        // Loss of use payments all go to the single _louCov coverage
                        // regardless of any distribution.
                        _louPaid.Add(_louCov, payment.Amount);
                        // Track all indemnity costs for the medical coverage.
                        _totalIndemnityCost.Add(_louCov, payment.Amount);
                        break;
                    case PTPaymentType.Advanced:
                        foreach (PTPaymentDistDoc dist in payment.PTPaymentDists)
                        {
                            _advancesPaid.Add(dist.CoverageID, dist.Amount);
                            _nonLOUPaidCov.Add(dist.CoverageID, dist.Amount);
                            // Track all indemnity costs for each coverage
                            _totalIndemnityCost.Add(dist.CoverageID, dist.Amount);
                        }
                        break;
                    default:
                        // In the forward pass, ACV is accumulated only when _affd is off. With
                        // _affd on, ACV is accumulated only by the reverse pass below, which
                        // avoids counting it twice.
                        AccumulateAmountsFromPaymentDists(payment, i, !_affd, true, true);
                        break;
                }
            } // Payment loop

            // With _affd on, ACV payments are walked from newest to oldest. Once a payment from an
            // earlier supplement is reached, or the first current-group ACV payment is seen, every
            // older ACV payment is accumulated.
            if (_affd)
            {
                // Must create these in reverse order for cov and subcov targets.
                int supNum = _ptDoc.SupplementNum;
                bool passedGroup = false;
                // Starts at Count so the first decrement gives the last payment's index, keeping
                // the same index scheme as the forward loop.
                i = payments.Count;
                PTPaymentDoc payment;
                if (payments.GetLast(out payment))
                {
                    do
                    {
                        i--;
                        // Once set, passedGroup stays true for every older payment.
                        if (payment.SupplementNum < supNum)
                            passedGroup = true;

                        if (payment.Voided || payment.PaymentType != PTPaymentType.ACV_RCDeferred)
                            continue;

                        // The first non-voided ACV payment with HasACV in the current supplement
                        // group is skipped, and only flips the flag. Everything older in the list
                        // is accumulated.
                        if (!passedGroup && payment.HasACV)
                            passedGroup = true;
                        else
                            AccumulateAmountsFromPaymentDists(payment, i, true, false, false);

                    } while (payments.GetPrev(ref payment));
                }
            }            
        }

        private void AccumulateAmountsFromPaymentDists([NotNull]PTPaymentDoc payment,
                                                       int pmtIdx,
                                                       bool accumACV, bool accumRC, bool accumTotals)
        {
            // Supplement number plus one is the key in the before-supplement maps. Both maps get
            // an entry even when the RC amounts are not accumulated, so the lookups below always
            // find a key.
            int suppNum = payment.SupplementNum + 1;
            if (!_rcPaidBeforeSup.ContainsKey(suppNum))
                _rcPaidBeforeSup.Add(suppNum, new BreakdownByTwoIDs());
            if (!_rcPaidBeforeSupCov.ContainsKey(suppNum))
                _rcPaidBeforeSupCov.Add(suppNum, new BreakdownByIdDoubleVal());

            foreach (PTPaymentDistDoc dist in payment.PTPaymentDists)
            {
                // The snapshot for this payment gives the credit-item ACV as of that payment. It
                // is null for voided payments, inside a snapshot, and when this runs from the
                // reverse pass of a snapshot.
                WorksheetAmounts pmtAmounts = GetAmountsForPayment(pmtIdx);
                int covID = dist.CoverageID;

                CoverageIDList covCredits = new CoverageIDList { covID };
                double distDeferred = dist.Deferred;

                // For each payment dist we are going to calculate the total ACV of the credit items.
                // We need to do this because we could have paid out on direct replacements due to an
                // ACV amount <= 500, so we could have just a credit item and 500 direct replacement.
                // If that is the case then we need to remove the credit amount from being in the
                // ACV Settlement.
                double remainingACVCredit = dist.ACVAmount - (pmtAmounts == null
                    ? 0.0
                    : pmtAmounts.GetTotalACVOfCreditItems(covCredits, false));

                // If the remaining acv is 0 or positive, then just use the deferred.
                // Otherwise we need to move the remaining ACV credit to the deferred amount.
                if (SysMath.CompareDoubles(remainingACVCredit, 0.0) < 0)
                {
                    // If the ACV goes negative, then make the deferred amount that much less.
                    distDeferred = distDeferred + remainingACVCredit;
                }

                if (accumACV)
                {
                    // The whole distribution ACV is first booked on the coverage level (subcov 0).
                    // Each subdistribution below then moves its share from subcov 0 to its own
                    // subcov, so the coverage total stays equal to the distribution ACV.
                    _acvPaid.Add(covID, 0, dist.ACVAmount);
                    _acvPaidCov.Add(covID, dist.ACVAmount);
                }
                if (accumRC)
                {
                    if (_d50982)
                    {
                        // Only with the 50982 flag is the distribution deferred booked on subcov 0
                        // first. The sub loop then moves each sub's share out, the same way as for
                        // ACV.
                        _rcPaid.Add(covID, 0, distDeferred);
                        _rcPaidBeforeSup[suppNum].Add(covID, 0, distDeferred);
                    }
                    // RC per supplement is kept with the supplement number itself, not plus one,
                    // as the right key.
                    _rcPaidSup.Add(covID, payment.SupplementNum, distDeferred);
                    _rcPaidCov.Add(covID, distDeferred);
                    _rcPaidBeforeSupCov[suppNum].Add(covID, distDeferred);
                }
                // Records that the coverage received a payment, so it gets a coverage info even
                // with no worksheet items.
                if (!_usedCovs.ContainsKey(covID))
                    _usedCovs.Add(covID, new List<int>());

                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (PTPaymentSubDistDoc subDist in dist.PTPaymentSubDists)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    int subCovID = subDist.SubCoverageID;
                    if (accumACV)
                    {
                        _acvPaid.Add(covID, 0, -subDist.ACVAmount);
                        _acvPaid.Add(covID, subCovID, subDist.ACVAmount);
                    }

                    if (accumRC)
                    {
                        // The subcoverage deferred gets the same credit-item adjustment as the
                        // distribution, but uses only this subcoverage's credit items.
                        double subDeferred = subDist.Deferred;
                        double subRemainingACVCredit = subDist.ACVAmount - (pmtAmounts == null
                            ? 0.0
                            : pmtAmounts.GetTotalACVOfCreditItems(covID, subCovID, false));

                        if (SysMath.CompareDoubles(subRemainingACVCredit, 0.0) < 0)
                        {
                            subDeferred = subDeferred + subRemainingACVCredit;
                        }

                        // Removing the ACV from the coverage.
                        if (_d50982) // The coverage is high by whatever the ACV amount is for the sub limit
                        {
                            _rcPaid.Add(covID, 0, -subDeferred);
                            _rcPaidBeforeSup[suppNum].Add(covID, 0, -subDeferred);
                        }
                        // Booked on the subcoverage whether or not the flag is set. Without 50982
                        // the coverage level is never debited, so subcov 0 of _rcPaid holds
                        // nothing from payments.
                        _rcPaid.Add(covID, subCovID, subDeferred);
                        _rcPaidBeforeSup[suppNum].Add(covID, subCovID, subDeferred);
                    }
                    if (accumTotals)
                        _nonLOUPaid.Add(covID, subCovID, subDist.Amount);
                    if (!_usedCovs[covID].Contains(subCovID))
                        _usedCovs[covID].Add(subCovID);
                }
                if (accumTotals)
                {
                    _nonLOUPaidCov.Add(covID, dist.Amount);
                    // Track all indemnity costs for each coverage
                    _totalIndemnityCost.Add(covID, dist.Amount);
                }
            }
        }

        private void AccumulateItemTotals()
        {
            bool lump = _estData.Prm.SalvageOption == SalvageOptionEnum.LineItemsSum;
            int salCovID = _estData.Prm.SalvageCoverageID;
            // The retention amount applies only under the lump-sum salvage option. Otherwise it
            // is zero.
            double retAmt = (_estData.Prm.SalvageOption == SalvageOptionEnum.LumpSum) ?
                            _estData.Prm.SalvageRetention : 0;

            // The benefits items are cleared each run because they are rebuilt here from the
            // worksheet.
            _ptBenefitsWithinCoverageItems.Clear();
            foreach (PTHeaderDoc header in _ptDoc.Worksheet)
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (PTItemDoc item in header)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    // An item with coverage 0 is moved to coverage 1. This writes back into the
                    // worksheet document itself, not just into these totals.
                    if (item.CoverageID == 0)
                        item.CoverageID = 1;
                    int covID = item.CoverageID;
                    int subCovID = item.SubCoverage;

                    foreach (PTItemActDoc act in item)
                    {
                        double rcbPaid = act.RCBPaid;
                        int act_suppNum = act.SupplementNum;
                        double rcbCurrentPayment = act.RCBCurrentPayment;
                        // A deleted activity adds only its RCB paid, to the deleted-items totals.
                        // None of its estimate amounts are counted.
                        if (act.Deleted)
                        {
                            _rcbPaidOfDeletedItems.Add(covID, subCovID, rcbPaid);
                            _rcbPaidOfDeletedItemsSup.Add(covID, act_suppNum, rcbPaid);
                        }
                        else
                        {
                            double repCost = act.ReplacementCost;
                            double recDep = act.RecDepreciation;
                            double acv = act.ACV;
                            double arc = act.ARC;
                            int groupReceiptID = act.GroupReceiptID;
                            PTBenefitsWithinCoverageItem data = new PTBenefitsWithinCoverageItem
                            {
                                CoverageID = covID,
                                SubCoverageID = subCovID,
                                ReplacementCost = repCost,
                                RecoverableDepreciation = recDep,
                                ACV = acv,
                                ActualReplacementCost = arc,
                                Grouped = groupReceiptID >= 0
                            };
                            _ptBenefitsWithinCoverageItems.Add(data);

                            // Accumulate values for direct replacements and non-deleted activities.
                            _baseAmount.Add(covID, subCovID, act.BaseAmount);
                            _bsc.Add(covID, subCovID, act.BSCAmount);
                            _addons.Add(covID, subCovID, act.Addons);
                            _salesTax.Add(covID, subCovID, act.SalesTax);
                            _replacementCost.Add(covID, subCovID, repCost);
                            _recoverableDepreciation.Add(covID, subCovID, recDep);
                            _nonRecoverableDepreciation.Add(covID, subCovID, act.NonRecDepreciation);
                            _depreciation.Add(covID, subCovID, act.Depreciation);
                            _acvItems.Add(covID, subCovID, acv);
                            // With the 28 reprice flag and line-items salvage, the item amount is
                            // added. With lump-sum (retention) salvage, only the salvage coverage gets the
                            // retention, and it is set (not added), so it is counted once per
                            // subcoverage however many acts exist. Other coverages get nothing.
                            if (_28Reprice)
                            {
                                if (lump)
                                    _salvageInsuredItems.Add(covID, subCovID, act.SalvageInsured);
                                else if (covID == salCovID)
                                    _salvageInsuredItems.Set(covID, subCovID, retAmt);
                            }
                            else
                                _salvageInsuredItems.Add(covID, subCovID, act.SalvageInsured);
                            _salvageOtherItems.Add(covID, subCovID, act.SalvageOther);
                            _salvageTotalItems.Add(covID, subCovID, act.SalvageTotal);
                            _adjustedTotal.Add(covID, subCovID, act.AdjustedTotal);

                            double rcbEstRem = act.RCBEstimatedRemaining;
                            double rcbDefPay = act.RCBDeferredPayment;
                            double rcbEstTot = act.RCBEstimatedTotal;

                            // Direct replacement RCB paid is counted with the deleted items, so it
                            // is taken out of the outstanding ACV settlement the same way as
                            // deleted items.
                            if (act.IsDirectReplacement)
                            {
                                _directReplacement.Add(covID, subCovID, repCost);

                                _rcbPaidOfDeletedItems.Add(covID, subCovID, rcbPaid);
                                _rcbPaidOfDeletedItemsSup.Add(covID, act_suppNum, rcbPaid);
                            }
                            else
                            {
                                _arc.Add(covID, subCovID, arc);
                                _effectiveARC.Add(covID, subCovID, act.EffectiveARC);
                                _rcbEstimatedTotal.Add(covID, subCovID, rcbEstTot);
                                _rcbPaid.Add(covID, subCovID, rcbPaid);
                                _rcbPreviouslyPaid.Add(covID, subCovID, act.RCBPreviouslyPaid);
                                _rcbEstimatedRemaining.Add(covID, subCovID, rcbEstRem);
                                _rcbDeferredPayment.Add(covID, subCovID, rcbDefPay);
                                if (groupReceiptID < 0)
                                    _rcBenPendUnGrouped.Add(covID, subCovID, rcbDefPay);
                                else
                                    _rcBenPendGrouped.Add(covID, subCovID, rcbDefPay);
                                _rcbCurrentPayment.Add(covID, subCovID, rcbCurrentPayment);

                                // A negative-ACV activity is a credit item. Only the part that
                                // went further negative since the last supplement counts for the
                                // current supplement. Example: ACV -150 with -100 at the last
                                // supplement adds -50.
                                if (SysMath.CompareDoubles(acv, 0) < 0)
                                {
                                    _acvCreditItems.Add(covID, subCovID, acv);
                                    double acvLastSup = act.ACVAtLastSupplement;
                                    if (SysMath.CompareDoubles(acv, acvLastSup) < 0)
                                        _acvCreditItemsCurSup.Add(covID, subCovID, acv - acvLastSup);
                                }
                                else if (subCovID > 0 || _covSingleItemLimits.ContainsKey(covID))
                                {
                                    double singleLimit = 0.0;
                                    // With limits off, the limit stays 0, and the helpers then
                                    // return the unadjusted amounts with zero reduction.
                                    if (_applyLimits)
                                        singleLimit = (subCovID > 0)
                                                          ? _subCovSingleItemLimits[covID][subCovID]
                                                          : _covSingleItemLimits[covID];

                                    double reduction;
                                    _singleLimitAdjRC.Add(covID, subCovID,
                                                          GetAdjustedRCBDeferredAmount(
                                                              act, singleLimit, out reduction));
                                    _singleLimitReducedRC.Add(covID, subCovID, reduction);
                                    _singleLimitAdjRCRem.Add(covID, subCovID,
                                                             GetAdjustedRCBEstimatedRemaining(
                                                                 act, singleLimit, out reduction));
                                    _singleLimitReducedRCRem.Add(covID, subCovID, reduction);
                                }
                            }
                            // Counts only non-deleted activities. Direct replacements are
                            // included.
                            _numItemActs.Add(covID, 1);
                            // An override counts when the deferred amount was overwritten, or when
                            // the worksheet pays act replacement cost, and paid plus deferred
                            // exceeds the estimated total. Example: paid 600, deferred 500, total
                            // 1000 gives an override amount of 100.
                            if (act.RCBDeferredPaymentOverwritten || _ptDoc.PayActRepCost)
                            {
                                if (SysMath.CompareDoubles(rcbPaid + rcbDefPay, rcbEstTot) > 0)
                                {
                                    _numActOverrides.Add(covID, 1);
                                    // This number represents the act override amount that has previously been paid.
                                    // The value that should be subtracted is only the difference between the paid amount and the
                                    // RCB Deferred Amount (If they are greater than the estimated total.)
                                    _actOverrideAmt.Add(covID, rcbPaid + rcbDefPay - rcbEstTot);
                                }
                            }
                            if (SysMath.CompareDoubles(rcbEstRem, 0) > 0)
                                _actsWithRemaining.Add(covID, 1);
                        }

                        // Accumulate values for all RCB Paid items
                        //but use the value from the previous activity for deleted acts.
                        _rcbPaidItems.Add(covID, subCovID, rcbPaid - rcbCurrentPayment);

                        // With the BraveBex option on, only activities that Show() mark the
                        // coverage or subcoverage as used. Without it, every activity does.
                        if ((act.Show() || !_isBraveBex) &&
                            (!_usedCovs.ContainsKey(covID) ||
                             !_usedCovs[covID].Contains(subCovID)))
                        {
                            if (!_usedCovs.ContainsKey(covID))
                                _usedCovs.Add(covID, new List<int>());
                            if (!_usedCovs[covID].Contains(subCovID))
                                _usedCovs[covID].Add(subCovID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used for defect 45407. It will take a passed in act, the passed in single
        ///  itemlimit and calculate the amount over the limit. Then it will calculate how much of the 
        ///  RCB deferred is over. If something is over, then it will return the adjusted amount and the
        ///  reduction.
        /// </summary>
        private static double GetAdjustedRCBDeferredAmount([NotNull]PTItemActDoc act, 
                                                           double singleLimit,
                                                            out double reduction)
        {
            reduction = 0;
            // A zero limit means no single item limit. A zero quantity would divide by zero.
            // Either way the deferred amount is returned unchanged with no reduction.
            if(SysMath.CompareDoubles(singleLimit, 0.0) == 0 || SysMath.CompareDoubles(act.Quantity, 0.0) == 0)
                return act.RCBDeferredPayment;

            double currentRCBDeferred = act.RCBDeferredPayment;
            double totalPmtPending = act.ACV + act.RCBPaid + currentRCBDeferred;
            // The per-unit overage times the quantity. Example: ACV 300, paid 200, deferred 700,
            // quantity 2, limit 400 gives (1200/2 − 400) × 2 = 400 over.
            double amtOver = (totalPmtPending/act.Quantity - singleLimit) * act.Quantity;
            if (SysMath.CompareDoubles(amtOver, 0.0) > 0)
            {
                // If the item is over by at least the deferred payment amount, then return
                // 0 as the deferred payment amount and the deferred payment as the reduction.
                if (SysMath.CompareDoubles(currentRCBDeferred, amtOver) > 0)
                {
                    reduction = SysMath.Round(amtOver, 2);
                    return SysMath.Round(currentRCBDeferred - amtOver, 2);
                }
                else
                {
                    // IF the amount remaining is less than the amount that is over, then remove
                    // the total current deferred by setting it to 0.0 and set the removed amount to the deferred.
                    reduction = currentRCBDeferred;
                    return 0.0;
                }
            }
            return currentRCBDeferred;
        }

        /// <summary>
        /// This method is used for defect 45407. It will take a passed in act, the passed in single
        ///  itemlimit and calculate the amount over the limit. Then it will calculate how much of the 
        ///  RCB Remaining is over. If something is over, then it will return the adjusted amount and the
        ///  reduction.
        /// </summary>
        private static double GetAdjustedRCBEstimatedRemaining([NotNull]PTItemActDoc act, double singleLimit, 
                                                                out double reduction)
        {
            reduction = 0;
            if(SysMath.CompareDoubles(singleLimit, 0.0) == 0 || SysMath.CompareDoubles(act.Quantity, 0.0) == 0)
                return act.RCBEstimatedRemaining;

            double currentRCBEstimatedRemaining = act.RCBEstimatedRemaining;
            // Unlike the deferred case, the pending total also includes the deferred payment, so
            // the remaining amount is cut only by what exceeds the limit once everything else is
            // counted.
            double totalPmtPending = act.ACV + act.RCBPaid + act.RCBDeferredPayment + currentRCBEstimatedRemaining;
            // Example: ACV 300, paid 200, deferred 100, remaining 600, quantity 2, limit 400 gives
            // (1200/2 − 400) × 2 = 400 over, leaving 200 remaining.
            double amtOver = (totalPmtPending / act.Quantity - singleLimit) * act.Quantity;
            if (SysMath.CompareDoubles(amtOver, 0.0) > 0)
            {
                // If the item is over by at least the remaining amount, then return
                // 0 as the remaining amount and the remaining amount as the reduction.
                if (SysMath.CompareDoubles(currentRCBEstimatedRemaining, amtOver) > 0)
                {
                    reduction = SysMath.Round(amtOver, 2);
                    return SysMath.Round(currentRCBEstimatedRemaining - amtOver, 2);
                }
                else
                {
                    // IF the amount remaining is less than the amount that is over, then remove
                    // the total current estimated remaining by setting it to 0.0 and set the removed amount to the total rem.
                    reduction = currentRCBEstimatedRemaining;
                    return 0.0;
                }
            }
            return currentRCBEstimatedRemaining;
        }

        private void GetEstimateCovs()
        {
            // Create _usedCovs to store necessary covs
            // Purpose is to get additional coverages that are not needed for
            // Individual item reporting but are needed for totals.
            // For example, total RCBPaid - Previously Paid
            // needs to contain covs that have paid deferred amounts
            // backed out but don't have a deferred amount remaining.
            CoveragesDoc estCovs = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            CoverageDoc addCovDoc = null;
            // Passes false here, unlike the estimate and aggregate loops. Only the coverages this
            // call visits, and their additional coverages, are added.
            if (estCovs.GetFirst(false, out covDoc))
            {
                do
                {
                    // A coverage with an empty name is treated as deleted and skipped, along with
                    // its additional coverages.
                    if (covDoc.Name.Length <= 0)
                        continue; // Skip <Deleted> coverages.

                    int covID = covDoc.ID;

                    // Add main to used covs.
                    if (!_usedCovs.ContainsKey(covID))
                        _usedCovs.Add(covID, new List<int>());

                    if (estCovs.GetFirstAdditionalCoverage(covID, out addCovDoc))
                    {
                        do
                        {
                            // Add additional coverage(s) to used covs.
                            int addCovID = addCovDoc.ID;

                            if (!_usedCovs.ContainsKey(addCovID))
                                _usedCovs.Add(addCovID, new List<int>());

                        } while (estCovs.GetNextAdditionalCoverage(covID, ref addCovDoc));
                    }
                } while (estCovs.GetNext(false, ref covDoc));
            }
        }

        /// <summary>
        /// Take the info we have collected and create the necessary CoverageInfos
        /// with sub info where necessary.  "EDG"-like values will be figured out here.
        /// </summary>
        private void AccumulateCovInfo()
        {
            // A safety fallback. If nothing was recorded as used, the estimate coverages are
            // loaded so coverage infos still get built.
            if (_usedCovs.Count == 0)
                GetEstimateCovs();
            // Absorbed deductibles are needed by the ACV settlement and RC pending calculations
            // that follow. Coverage infos must exist before the outstanding amounts are written
            // into them.
            AccumDedAbsorbed();
            CreatePTCovInfos();
            AccumOutstandingACVSettlement();
            AccumRCBDeferredPayment();
            AccumTotalPayment();
        }

        /// <summary>
        /// Creates _deductAbsorbedBySubs, a map of how much of the deductible has been absorbed by the Subcoverages.
        /// </summary>
        private void AccumDedAbsorbed()
        {
            // Without limits no deductible is spread over subcoverages, so _deductAbsorbedBySubs
            // stays empty.
            if (!_applyLimits)
                return;

            double deductFromExcessACVOnSubcoverage;

            // ReSharper disable PossibleMultipleEnumeration
            foreach (int covID in _usedCovs.Keys)
            {
                CoverageDoc covDoc;
                if (_estData.Get(covID, out covDoc))
                {
                    PTDeductDoc deduct = _ptDoc.Deducts.GetByID(covID);
                    if (deduct is null)
                        continue;

                    double deductFromEstimateDeductible = deduct.Deduct;
                    if(SysMath.CompareDoubles(deductFromEstimateDeductible, 0.0) <= 0)
                        continue;

                    foreach (SubLimitDoc subCovDoc in covDoc.SubLimits)
                    {
                        int subCovID = subCovDoc.ID;
                        PTSubDeductDoc subCovDedDoc = deduct.SubDeductsDoc.GetByID(subCovID);
                        if (subCovDedDoc is null)
                            continue;

                        deductFromExcessACVOnSubcoverage = subCovDedDoc.ExcessACV;
                        // Subcoverages absorb the coverage deductible in sublimit order, each up
                        // to its excess ACV, until the deductible is used up. Example: deductible
                        // 1000 with excesses 400 and 800 absorbs 400 then 600.
                        if(SysMath.CompareDoubles(deductFromExcessACVOnSubcoverage, 0.0) > 0)
                        {
                            // If the excess is bigger than the total deductible for a coverage, then
                            // assign it and bail out of this inner loop.
                            if(SysMath.CompareDoubles(deductFromExcessACVOnSubcoverage, deductFromEstimateDeductible) >= 0)
                            {
                                // The deductible is used up, so later subcoverages absorb nothing.
                                _deductAbsorbedBySubs.Add(covID, subCovID, deductFromEstimateDeductible);
                                break;
                            }
                            // After we have assigned the deductible to the map, reduce the total amount by the 
                            // value we removed, so only the positive amount goes into the new coverage.
                            _deductAbsorbedBySubs.Add(covID, subCovID, deductFromExcessACVOnSubcoverage);
                            deductFromEstimateDeductible -= deductFromExcessACVOnSubcoverage;
                        }
                    }
                }
            } // Coverage loop
            // ReSharper restore PossibleMultipleEnumeration
        }

        /// <summary>
        /// Here we create the coverage infos with their sub coverage infos.
        /// </summary>
        private void CreatePTCovInfos()
        {
            CoverageDoc covDoc;
            // ReSharper disable PossibleMultipleEnumeration
            foreach (int covID in _usedCovs.Keys)
            {
                // Used coverages that the estimate does not know are dropped from the coverage
                // list.
                if (!_estData.Get(covID, out covDoc))
                    continue;

                // The factored limit is used only when the coverage factor feature is available
                // and the factor is positive.
                bool doFactoring = _estData.Xm8State.IsAvailable(AvailableEnum.CoverageFactor) &&
                                      covDoc.Factor > 0;
                double covLimit = _estData.GetPolicyLimitAmount(covDoc);
                PTCoverageInfo covInfo = new PTCoverageInfo
                {
                    _coverageID = covID,
                    _coverageName = covDoc.Name,
                    _limit = covLimit,
                    _effectiveLimit = doFactoring
                                          ? Calculate.CoverageFactoredTotal(covLimit, covDoc.Factor)
                                          : covLimit,
                    // Amount already applied will be deducts and prior RC payments
                    _amountAlreadyApplied = _directReplacement.GetTotalByLeftID(covID) +      // direct replacements
                                            _acvPaidCov.GetAmountByID(covID) +                // ACV Owed
                                            _advancesPaid.GetAmountByID(covID), // Advances Paid
                    // The amount already paid for RCB deferred payments.
                    _amountAlreadyAppliedForDeferred = _rcPaidCov.GetAmountByID(covID)
                };
                // For coverages sharing a policy limit, the shared limit replaces the coverage's
                // own limit, except for an additional coverage that has its own limit.
                SharedPolicyLimitCovList sharees = _estData.GetCovsSharingPolicyLimitWith(covDoc);
                if (sharees != null)
                {
                    covInfo._covsSharingLimit = sharees;
                    if (!covDoc.IsAdditionalCoverage || covInfo.NoLimit)
                    {
                        // Look-in-policy additional coverage should have full amt as above.
                        covInfo._limit = sharees.SharedPolicyLimit;
                        covInfo._effectiveLimit = doFactoring
                            ? Calculate.CoverageFactoredTotal(sharees.SharedPolicyLimit,
                                                              covDoc.Factor)
                            : sharees.SharedPolicyLimit;
                    }
                }
                _coverageList.Add(covInfo);

                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (int subCovID in _usedCovs[covID])
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    // Subcoverage 0 stands for the coverage itself, and only positive IDs map to
                    // sublimits.
                    if (subCovID <= 0)
                        continue;

                    SubLimitDoc subCovDoc;
                    // Subcoverages the coverage no longer defines are skipped even when payments
                    // referenced them.
                    if (!covDoc.SubLimits.GetByID(subCovID, out subCovDoc))
                        continue;

                    PTSubCoverageInfo subCovInfo = new PTSubCoverageInfo
                    {
                        _subCoverageID = subCovID,
                        _subCoverageName = subCovDoc.Feature,
                        _singleLimit = subCovDoc.SingleAmount,
                        _aggregateLimit = subCovDoc.AggregateAmount,
                        _amountAlreadyApplied = _directReplacement.GetAmountByID(covID, subCovID) +
                                                _acvPaid.GetAmountByID(covID, subCovID),
                        _amountAlreadyAppliedForDeferred = _rcPaid.GetAmountByID(covID, subCovID)
                    };
                    covInfo.Add(subCovInfo);
                }
            } // Coverage loop
            // ReSharper restore PossibleMultipleEnumeration
            _ptBenefitsWithinCoverageItems.PTCoverageList = _coverageList;
        }

        private void AccumRCBDeferredPayment()
        {
            int n = _coverageList.Count;
            // ReSharper disable ForCanBeConvertedToForeach
            for(int i=0; i<n; i++)
            // ReSharper restore ForCanBeConvertedToForeach
            {
                PTCoverageInfo covInfo = _coverageList.GetNthCoverageInfo(i);
                // First pass: every coverage's pending RC is computed while ignoring what other
                // coverages sharing the limit have pending, so the second pass has a full
                // _rcBenPend to read.
                if(covInfo != null)
                {
                    AccumRCBDeferredPayment(covInfo, true);
                }
            }
            for(int i=0; i<n; i++)
            {
                PTCoverageInfo covInfo = _coverageList.GetNthCoverageInfo(i);
                if (covInfo != null)
                {
                    // Second pass: coverages with a real shared limit are recomputed, now counting
                    // what sharing coverages have pending.
                    if (_applyLimits && covInfo.LimitIsShared && !covInfo.NoLimit)
                    {
                        AccumRCBDeferredPayment(covInfo, false);
                    }
                    int covID = covInfo.CoverageID;

                    if(!PTBenefitsWithinCoverage)
                    {
                        covInfo._outstandingDeferred = _rcBenPendCovIgnoreACV.GetAmountByID(covID);
                    }
                    else
                    {
                        covInfo._outstandingDeferred = PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covID) - _rcPaidCov.GetAmountByID(covID);
                    }

                    // Apply any deductible we have to the coverage-level deferred pending payment.
                    double coinsAmt = _ptDoc.Deducts.GetByIDCreateIfNecessary(covID).CoInsRC;
                    double covDefPendAmt = _rcBenPend.GetAmountByID(covID, 0);
                    // Coinsurance first reduces a local copy of the coverage-level pending amount.
                    // Whatever coinsurance is left then reduces each subcoverage's outstanding
                    // deferred in order.
                    SysMath.ReduceLargeSetSmallToZero(ref covDefPendAmt, ref coinsAmt);

                    for(int j=0, ubj = covInfo.SubCoverageCount; j<ubj; j++)
                    {
                        PTSubCoverageInfo subCovInfo = covInfo.GetNthSubCoverageInfo(j);
                        if(subCovInfo != null)
                        {
                            if(!PTBenefitsWithinCoverage)
                            {
                                subCovInfo._outstandingDeferred = _rcBenPend.GetAmountByID(
                                    covID, subCovInfo.SubCoverageID);
                            }
                            else
                            {
                                // Here _outstandingDeferred is reduced from the value already held
                                // in the sub info, less what was paid, and floored at zero.
                                subCovInfo._outstandingDeferred = Math.Max(subCovInfo._outstandingDeferred - _rcbPaid.GetAmountByID(covID, subCovInfo.SubCoverageID), 0.0);
                            }
                            // Apply any deductible we have to the coverage-level deferred pending payment.
                            SysMath.ReduceLargeSetSmallToZero(
                                ref subCovInfo._outstandingDeferred, ref coinsAmt);
                        }
                    }
                }
            }
        }

        private void AccumRCBDeferredPayment(
            [NotNull] PTCoverageInfo ptCovInfo, bool ignoreDeferredPmtPending)
        {
            int covID = ptCovInfo.CoverageID;

            double totPendRCB = 0;
            double totRemRCB = 0;
            CoverageDoc covDoc;
            if (_estData.Get(covID, out covDoc))
            {
                // Without 50982, no absorbed deductible is carried in. Two separate running copies
                // are kept because the pending and the remaining calculations each use up the
                // deductible on their own.
                double deductAbsorbed = _d50982 ? _deductAbsorbedBySubs.GetTotalByLeftID(covID) : 0; 
                double deduct = deductAbsorbed;
                foreach (SubLimitDoc subCovDoc in covDoc.SubLimits)
                {
                    int subCovID = subCovDoc.ID;

                    // Get the reduced RC Deferred and Remaining Amounts due to subLimits.
                    double limAdjDefRC = _singleLimitAdjRC.GetAmountByID(covID, subCovID);
                    double redLimAdjDefRC = _singleLimitReducedRC.GetAmountByID(covID, subCovID);
                    double redSubDefRC =
                        GetReducedRC(limAdjDefRC, ptCovInfo, subCovID, redLimAdjDefRC, ref deductAbsorbed);
                    _rcBenPend.Set(covID, subCovID, redSubDefRC);
                    totPendRCB += redSubDefRC;

                    double limAdjRemRC = _singleLimitAdjRCRem.GetAmountByID(covID, subCovID);
                    double redLimAdjRemRC = _singleLimitReducedRCRem.GetAmountByID(covID, subCovID);
                    // Remaining is reduced as deferred plus remaining, then the reduced deferred
                    // is taken off. Any cut from the limit therefore hits the remaining amount
                    // before the deferred amount.
                    double redSubRemRC = SysMath.AtLeastZero(GetReducedRC(limAdjDefRC + limAdjRemRC, ptCovInfo, subCovID, redLimAdjRemRC, ref deduct) - redSubDefRC);
                    totRemRCB += redSubRemRC;

                    PTSubCoverageInfo subCovInfo = ptCovInfo.GetFromSubCoverageID(subCovID);
                    if (subCovInfo != null && !PTBenefitsWithinCoverage)
                        subCovInfo._outstandingDeferred = _rcBenPend.GetAmountByID(covID, subCovID);
                }
            }

            // Now reduce the above amounts for "unassigned" user things.
            double remRC = totPendRCB;
            // remRC keeps the subcoverage total so that, after the coverage-wide reduction, subcov
            // 0 holds only the unassigned part.
            totPendRCB += GetWorksheetDataPiece(PTDataPiece.RCBDeferredPayment, covID, 0);
            double redUnassRC = _singleLimitReducedRC.GetAmountByID(covID, 0);
            // The with-ACV result sets the coinsurance pending. The ignore-ACV result is only
            // stored for _rcBenPendCovIgnoreACV.
            double redRC = GetReducedRC(totPendRCB, ptCovInfo, redUnassRC, false, ignoreDeferredPmtPending, true);
            double redCoinRC = GetReducedRC(totPendRCB, ptCovInfo, redUnassRC, true, ignoreDeferredPmtPending, false);
            _rcBenPend.Set(covID, 0, redRC - remRC);
            _rcBenPendCov.Set(covID, redRC);
            _rcBenPendCovIgnoreACV.Set(covID, redCoinRC);

            double oldRem = totRemRCB;
            totRemRCB += GetWorksheetDataPiece(PTDataPiece.RCBEstimatedRemaining, covID, 0) +
                         totPendRCB;
            double redUnassRemRC = GetReducedRC(totRemRCB, ptCovInfo, redUnassRC + _singleLimitReducedRCRem.GetAmountByID(covID, 0), false, ignoreDeferredPmtPending, false);
            // The unassigned remaining is the coverage-wide reduced remaining less the subcoverage
            // remaining and the unassigned pending, floored at zero.
            _rcBenRem.Set(covID, 0, Math.Max(redUnassRemRC - oldRem - _rcBenPend.GetAmountByID(covID, 0), 0.0));
            _rcBenRemCov.Set(covID, Math.Max(redUnassRemRC - redRC, 0.0));
        }

        /// <summary>
        /// Take a the amount passed in and return an adjusted
        /// "limit" amount for the subcoverage based on its aggregate limit, the
        /// deductible and what is over the single item limit.
        /// </summary>
        private double GetReducedRC(
            double amt, [NotNull] PTCoverageInfo ptCovInfo, int subCovID, 
            double reducedSingleLimitRC, ref double deductAbsorbed)
        {
            int covID = ptCovInfo.CoverageID;
            CoverageDoc covDoc;
            // No reduction happens when limits are off, the coverage has no limit, or the estimate
            // does not know the coverage. The amount is only rounded and floored at zero.
            if (_applyLimits && !ptCovInfo.NoLimit && _estData.Get(covID, out covDoc))
            {
                PTDeductDoc deductDoc = _ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
                if (_d50982)
                {
                    PTSubDeductDoc subDeductDoc = deductDoc.SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);
                    double appliedToLimitSimple = _directReplacement.GetAmountByID(covID, subCovID) + _acvPaid.GetAmountByID(covID, subCovID) + _rcPaid.GetAmountByID(covID, subCovID);
                    double totalACVOwed = appliedToLimitSimple + Math.Max(GetOutstandingACVSettlement(covID, subCovID), 0.0);
                    // What is still owed on the subcoverage beyond what is already applied and its
                    // excess ACV. It is used to absorb the deductible before cutting the amount.
                    double totalAmountLeftOwedForSub = Math.Max(
                        GetWorksheetDataPiece(PTDataPiece.ACV, covID, subCovID) +
                            GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, subCovID)
                                - totalACVOwed - subDeductDoc.ExcessACV,
                        0.0);
                    // The 79414 flag also counts insured salvage and direct replacement toward the
                    // aggregate.
                    double totalPmtPending = _d79414 ? totalACVOwed + amt - GetOverpayment(covID, subCovID) + _salvageInsuredItems.GetAmountByID(covID, subCovID) + _directReplacement.GetAmountByID(covID, subCovID) : totalACVOwed + amt - GetOverpayment(covID, subCovID);
                    SubLimitDoc subLimitDoc;
                    if (covDoc.SubLimits.GetByID(subCovID, out subLimitDoc))
                    {
                        if (SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0.0) > 0) // If they didn't have an aggregate limit just ignore their applied amount for the subcoverage
                        {
                            double amtOverLimit = totalPmtPending - subLimitDoc.AggregateAmount;
                            // Here we should check to see if we need to reduce something in this subcoverage
                            if (SysMath.CompareDoubles(amtOverLimit, 0.0) > 0)
                            {
                                // The deductible not yet absorbed reduces the overage first, so
                                // only the overage beyond the deductible comes off the amount.
                                // Example: 300 over with 100 of deductible left cuts 200.
                                double amtAvailDedToApply = Math.Max(deductDoc.Deduct - deductAbsorbed, 0);
                                // If we have an amount that was overpaid, we can use it towards the deductible.
                                if (SysMath.CompareDoubles(totalAmountLeftOwedForSub, 0) > 0)
                                {
                                    // If we have more in overpayment then we need for the deductible,
                                    // remove it from the overpayment and apply it directly to the deductible.
                                    if (SysMath.CompareDoubles(totalAmountLeftOwedForSub, amtAvailDedToApply) >= 0)
                                    {
                                        deductAbsorbed = deductDoc.Deduct;
                                        amtAvailDedToApply = 0; // Then need to use all of it up for the deductible and wipe out the overpayment above
                                    }
                                    else
                                    {
                                        deductAbsorbed = deductAbsorbed + totalAmountLeftOwedForSub;
                                        amtAvailDedToApply -= totalAmountLeftOwedForSub;
                                    }
                                }
                                /* Here we need to check to see if the above contributed to the deductible and
                                 * there is still an amount remaining in the total value after all of the above. In
                                 * this case, we want to check to see if the amount remaining on the deductible is more that what is over the limit.
                                 * If it is, then we actually want to take the whole diff from the payment balance*/
                                if(SysMath.CompareDoubles(amtAvailDedToApply, 0) > 0)
                                {
                                    if(SysMath.CompareDoubles(amtAvailDedToApply, amtOverLimit) > 0)
                                    {
                                        deductAbsorbed = deductAbsorbed + amtOverLimit; // Add the amt over to what we are using for the deductible and return the whole amount as 0.0
                                        amtOverLimit = 0.0;
                                    }
                                    else
                                    {
                                        amtOverLimit -= amtAvailDedToApply; // Take the amount left in the deductible out of the amount over the limit
                                        deductAbsorbed = deductDoc.Deduct; // Then the whole deductible has been absorbed.
                                    }
                                }
                                amt -= amtOverLimit;
                            }
                        }
                        // Now we need to use up what is over the single item limit with the RC amount that is over the single item limit
                        if (SysMath.CompareDoubles(reducedSingleLimitRC, 0.0) > 0)
                        {
                            double amtAvailDedToApply = Math.Max(deductDoc.Deduct - deductAbsorbed, 0);
                            // If we have an amount that was overpaid, we can use it towards the deductible.
                            if (SysMath.CompareDoubles(amtAvailDedToApply, 0) > 0)
                            {
                                // If we have more in overpayment then we need for the deductible,
                                // remove it from the overpayment and apply it directly to the deductible.
                                if (SysMath.CompareDoubles(amtAvailDedToApply, reducedSingleLimitRC) > 0)
                                {
                                    deductAbsorbed = deductAbsorbed + reducedSingleLimitRC;
                                    amt += reducedSingleLimitRC; // Then need to use all of it up for the deductible and wipe out the overpayment above
                                }
                                else
                                {
                                    deductAbsorbed = deductDoc.Deduct;
                                    amt += amtAvailDedToApply;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without 50982, paid amounts and the old outstanding settlement are checked
                    // against the aggregate, and the deductible comes from DeductAbsorbed.
                    double totalAmountLeftOwedForSub = _nonLOUPaid.GetAmountByID(covID, subCovID) + amt - GetOverpayment(covID, subCovID) + Math.Max(_outACVSetOld.GetAmountByID(covID, subCovID), 0.0);
                    SubLimitDoc subLimitDoc;
                    if (covDoc.SubLimits.GetByID(subCovID, out subLimitDoc) && 
                        SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0.0) > 0) // If they didn't have an aggregate limit just ignore their applied amount for the subcoverage
                    {
                        double amtOverLimit = totalAmountLeftOwedForSub - subLimitDoc.AggregateAmount;

                        // Here we should check to see if we need to reduce something in this subcoverage
                        if (SysMath.CompareDoubles(amtOverLimit, 0.0) > 0)
                        {
                            double amtAvailDedToApply = deductDoc.DeductAbsorbed - deductAbsorbed;
                            // If we have an amount that was overpaid, we can use it towards the deductible.
                            if (SysMath.CompareDoubles(amtAvailDedToApply, 0) > 0)
                            {
                                // If we have more in overpayment then we need for the deductible,
                                // remove it from the overpayment and apply it directly to the deductible.
                                if (SysMath.CompareDoubles(amtAvailDedToApply, amtOverLimit) > 0)
                                {
                                    deductAbsorbed = deductAbsorbed + amtOverLimit;
                                    amtOverLimit = 0;
                                }
                                else
                                {
                                    amtOverLimit = amtOverLimit - amtAvailDedToApply;
                                    deductAbsorbed = deductDoc.DeductAbsorbed;
                                }
                            }
                            amt -= amtOverLimit;
                        }
                    }
                }
            }
            // Rounded to cents and never negative, even when the overage exceeds the amount.
            return Math.Max(SysMath.Round(amt, 2), 0.0);
        }
        private double GetReducedRC(
            double amt, [NotNull] PTCoverageInfo ptCovInfo, double reducedSingleLimitRC,
            bool ignoreACV, bool ignoreDeferredPmtPending, bool setCoinsPending)
        {
            int covID = ptCovInfo.CoverageID;
            PTDeductDoc dedDoc = _ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
            // The -1 subcoverage gives the coverage's whole RCB paid across all subcoverages.
            double coInsAmt = GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, -1);

            // Subtract applicable ACV.
            if (!ignoreACV)
            {
                // When the ACV less deductible, plus RCB paid, is negative, that shortfall comes
                // off the pending RC.
                double totPmtPend = _acv.GetTotalByLeftID(covID) - dedDoc.Deduct;
                double totPmtPendMinusRep = totPmtPend + coInsAmt;
                if (SysMath.CompareDoubles(totPmtPendMinusRep, 0) < 0)
                    amt += totPmtPendMinusRep;
            }

            // Subtract xs.
            if (SysMath.CompareDoubles(amt, 0) > 0)
            {
                // Coinsurance not yet covered by RCB paid is taken off. If the amount goes
                // negative, the coinsurance pending records only what fit.
                double coInsACV = Math.Max(dedDoc.CoInsRC - coInsAmt, 0);
                amt -= coInsACV;
                if (SysMath.CompareDoubles(amt, 0) < 0)
                {
                    if (setCoinsPending)
                        _coInsPendCov.Set(covID, coInsACV + amt);
                }
                else
                {
                    if (setCoinsPending)
                        _coInsPendCov.Set(covID, coInsACV);

                    bool hitLim = false;
                    if (_applyLimits && !ptCovInfo.NoLimit)
                    {
                        double pendOnSharee = 0;
                        if (!ignoreDeferredPmtPending && ptCovInfo.LimitIsShared)
                        {
                            pendOnSharee = GetBreakdownAmtByCovIDList(_rcBenPend, ptCovInfo._covsSharingLimit);
                        }

                        // The limit is checked against this coverage together with every coverage
                        // sharing its limit.
                        List<int> covIDCeiling = (!ptCovInfo.LimitIsShared)
                            ? new List<int> { covID }
                            : new List<int>(ptCovInfo._covsSharingLimit) { covID };

                        // Must add during totals.
                        double totLimVal = _d79414 ? GetTotNonLOUPaid(covIDCeiling) + amt - GetOverpayment(covIDCeiling) + SysMath.AtLeastZero(GetOutstandingACVSettlementCov(covIDCeiling) + _salvageInsuredItems.GetTotalByLeftID(covID)) + _directReplacement.GetTotalByLeftID(covID) + pendOnSharee : GetTotNonLOUPaid(covIDCeiling) + amt - GetOverpayment(covIDCeiling) + SysMath.AtLeastZero(GetOutstandingACVSettlementCov(covIDCeiling)) + pendOnSharee;

                        double overLim = totLimVal - ptCovInfo.EffectiveLimit;

                        if (SysMath.CompareDoubles(overLim, 0) > 0)
                        {
                            hitLim = true;
                            amt -= overLim;
                        }
                    }
                    // The single item reduction applies only when the coverage limit did not
                    // already cut the amount, so the same excess is not removed twice.
                    if (!hitLim && SysMath.CompareDoubles(reducedSingleLimitRC, 0) > 0)
                    {
                        amt -= reducedSingleLimitRC;
                    }
                }
            }
            return SysMath.AtLeastZero(SysMath.Round(amt, 2));
        }

        /// <summary>
        /// The total payment pending for each coverage: the outstanding ACV settlement
        /// plus the RC deferred payment, less any overpayment.
        /// </summary>
        private void AccumTotalPayment()
        {
            int n = _coverageList.Count;
            for (int i = 0; i < n; i++)
            {
                PTCoverageInfo covInfo = _coverageList.GetNthCoverageInfo(i);
                if (covInfo != null)
                {
                    int covID = covInfo.CoverageID;
                    // The payment pending is the positive outstanding ACV plus the pending RC,
                    // less the overpayment, and never negative.
                    _totalPaymentPending.Add(covID, SysMath.AtLeastZero(SysMath.Round(SysMath.AtLeastZero(_outACVSetCov.GetAmountByID(covID)) + GetRCBDeferredPaymentCov(covID) - GetOverpayment(covID), 2)));
                }
            }
        }

        [NotNull]
        private BreakdownByTwoIDs _deductAbsorbedBySubs = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _coInsPendCov = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByIdDoubleVal _defAdjust = new BreakdownByIdDoubleVal();

        private void AccumOutstandingACVSettlement()
        {
            int n = _coverageList.Count;
            for (int i=0; i<n; i++)
            {
                PTCoverageInfo covInfo = _coverageList.GetNthCoverageInfo(i);
                if (covInfo != null)
                {
                    int covID = covInfo.CoverageID;
                    PTDeductDoc dedDoc = _ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
                    AccumOutstandingACVSettlement(covInfo, dedDoc);

                    // Getting the Outstanding cov values
                    if (_28Reprice)
                    {
                        // With 28 reprice, the amount the insured owes for replacement is added
                        // back to the outstanding ACV.
                        covInfo._outstandingACV = _outACVSetCov.GetAmountByID(covID) - _overpaymentCov.GetAmountByID(covID) + _insuredsAmountOwedForReplacement.GetAmountByID(covID, 0);
                    }
                    else
                    {
                        covInfo._outstandingACV = _outACVSetCov.GetAmountByID(covID) - _overpaymentCov.GetAmountByID(covID);
                    }
                    // Get Deducts/Coinsurance
                    double covDed = dedDoc.Deduct;
                    double covCoins = dedDoc.CoInsACV;

                    // Handle the coverage-level amounts
                    double covOutAmt = _d50982 ? _outACVSet.GetAmountByID(covID, 0) : _outACVSetOld.GetAmountByID(covID, 0);
                    // Without 50982, the deductible is taken from the outstanding amounts here.
                    // With 50982 it was already applied per level.
                    if (!_d50982)
                    {
                        SysMath.ReduceLargeSetSmallToZero(ref covOutAmt, ref covDed);
                    }
                    SysMath.ReduceLargeSetSmallToZero(ref covOutAmt, ref covCoins);

                    // Handle the subCoverage-level amounts
                    for (int j = 0, ubj = covInfo.SubCoverageCount; j < ubj; j++)
                    {
                        PTSubCoverageInfo subCovInfo = covInfo.GetNthSubCoverageInfo(j);
                        subCovInfo._outstandingACV = _d50982 ? _outACVSet.GetAmountByID(covID, subCovInfo.SubCoverageID) : _outACVSetOld.GetAmountByID(covID, subCovInfo.SubCoverageID);
                        // Must add to outstanding amt and reduce below five / outstanding 
                        // settlement
                        if (!_d50982)
                        {
                            SysMath.ReduceLargeSetSmallToZero(ref subCovInfo._outstandingACV, ref covDed);
                        }
                        SysMath.ReduceLargeSetSmallToZero(ref subCovInfo._outstandingACV, ref covCoins);
                    }
                }
            }
        }

        private void AccumOutstandingACVSettlement(
            [NotNull] PTCoverageInfo ptCovInfo, [NotNull] PTDeductDoc dedDoc)
        {
            int covID = ptCovInfo.CoverageID;
            CoverageIDList covIDList = new CoverageIDList { covID };

            // Coinsurance is calculated strange - it is applied on the back end rather
            // than being deducted from the adjusted ACV here.  So as a workaround, just
            // imagine we *don't* need to subtract the CI.
            double coinsAmt = dedDoc.CoInsACV + dedDoc.ExcessACV;

            bool overpaid = false;
            // An overpaid coverage writes its outstanding settlement here, and the later per-level
            // totals do not overwrite it.
            if (SysMath.CompareDoubles(_overpaymentCov.GetAmountByID(covID), 0) > 0)
            {
                double totAdjACVSet = _adjACVSetCov.GetAmountByID(covID);
                if (SysMath.CompareDoubles(totAdjACVSet, 0) < 0)
                    _outACVSetCov.Add(covID, totAdjACVSet - coinsAmt);
                else
                    _outACVSetCov.Add(covID, SysMath.Round(-coinsAmt, 2));

                overpaid = true;
            }

            double outSetACVTotal = 0.0;
            double defAdj = 0;
            // With 50982, each sublimit is computed first, then the coverage level, all sharing
            // the running absorbed deductible.
            if(_d50982)
            {
                double deductAbsorbedBySubcovs = _deductAbsorbedBySubs.GetTotalByLeftID(covID);
                double deductAbsorbed = deductAbsorbedBySubcovs;
                // Must calculate outstanding settlement at each level.
                CoverageDoc covDoc;
                if (_estData.Get(covID, out covDoc))
                {
                    foreach (SubLimitDoc subLimData in covDoc.SubLimits)
                    {
                        int subCovID = subLimData.ID;
                        double totalACVOut;
                        double outSetACV = AccumOutstandingACVSettlement(
                            covID, subCovID, dedDoc, deductAbsorbedBySubcovs, ref deductAbsorbed, ref defAdj, out totalACVOut);
                        outSetACVTotal += outSetACV;
                        // Add to the subcoverage.
                        _outACVSet.Add(covID, subCovID, outSetACV);
                        _totalAcvSettlement.Set(covID, subCovID, totalACVOut);
                    }
                }

                // Do Coverage level amounts for 50982
                double totalACVOutCov;
                double outSetACVCov = AccumOutstandingACVSettlement(
                    covID, 0, dedDoc, deductAbsorbedBySubcovs, ref deductAbsorbed, ref defAdj, out totalACVOutCov);
                outSetACVTotal += outSetACVCov;
                _outACVSet.Add(covID, 0, outSetACVCov);
                _totalAcvSettlement.Set(covID, 0, totalACVOutCov);

                if (_applyLimits && covDoc != null && !ptCovInfo.NoLimit)
                {
                    List<int> covIDCeiling = (!ptCovInfo.LimitIsShared)
                                ? new List<int> { covID }
                                : new List<int>(ptCovInfo._covsSharingLimit) { covID };

                    double rcAlreadyPaid = GetRCPaid(covIDCeiling);
                    double claimTotalNow = GetDirectReplacement(covIDCeiling) +
                        GetAdvancesPaid(covIDCeiling) + rcAlreadyPaid +
                        GetACVPaid(covIDCeiling);
                    double claimTotalACVSet = GetOutstandingACVSettlementCov(
                        ptCovInfo._covsSharingLimit);
                    // If the claim total with this settlement exceeds the effective limit, the
                    // settlement is cut to fit. The deferred adjustment records the excess, capped
                    // at the RC already paid.
                    if (SysMath.CompareDoubles(claimTotalNow + claimTotalACVSet + outSetACVTotal, ptCovInfo.EffectiveLimit) > 0)
                    {
                        defAdj += Math.Min(rcAlreadyPaid, claimTotalNow + 
                            claimTotalACVSet + outSetACVTotal - ptCovInfo.EffectiveLimit);
                        outSetACVTotal = ptCovInfo.EffectiveLimit - claimTotalNow -
                                         claimTotalACVSet;
                    }
                }

                _defAdjust.Add(covID, defAdj);
                if (!overpaid)
                {
                    _outACVSetCov.Add(covID, outSetACVTotal);
                }
            }
            else
            {
                // Handle the subcoverage-level amounts
                CoverageDoc covDoc;
                if (_estData.Get(covID, out covDoc))
                {
                    foreach (SubLimitDoc subLimData in covDoc.SubLimits)
                    {
                        int subID = subLimData.ID;
                        PTSubDeductDoc subDedDoc = dedDoc.SubDeductsDoc.GetByIDCreateIfNecessary(subID);
                        double excessACVSub = subDedDoc.ExcessACV;
                        bool isNegative = false;
                        if (SysMath.CompareDoubles(_overpayment.GetAmountByID(covID, subID), 0) > 0)
                        {
                            double adjSetACVNoDeduct = _adjACVSetNoDeduct.GetAmountByID(covID, subID);
                            if (SysMath.CompareDoubles(adjSetACVNoDeduct, 0) < 0)
                                _outACVSetOld.Add(covID, subID, adjSetACVNoDeduct - excessACVSub);
                            else
                                _outACVSetOld.Add(covID, subID, SysMath.Round(-excessACVSub, 2));
                            isNegative = true;
                        }
                        if (!isNegative)
                        {
                            _outACVSetOld.Add(covID, subID, SysMath.Round(_adjACVSetNoDeduct.GetAmountByID(covID, subID) - _directReplacement.GetAmountByID(covID, subID) -
                                _acvPaid.GetAmountByID(covID, subID)
                                - GetTotalRCBPaidOfDeletedItems(covID, subID) - excessACVSub, 2));
                            _outACVSet.Add(covID, subID, SysMath.Round(_adjACVSet.GetAmountByID(covID, subID) - _directReplacement.GetAmountByID(covID, subID) -
                                            _acvPaid.GetAmountByID(covID, subID)
                                            - GetTotalRCBPaidOfDeletedItems(covID, subID) - excessACVSub, 2));
                        }
                        // The total settlement is floored at zero per subcoverage.
                        _totalAcvSettlement.Set(covID, subID, SysMath.AtLeastZero(SysMath.Round(_adjACVSet.GetAmountByID(covID, subID) - excessACVSub, 2)));

                    }
                }

                // Do Special Calc for PT coverage-level outstanding settlement.
                _outACVSetOld.Add(covID, 0, SysMath.Round(_adjACVSetNoDeduct.GetAmountByID(covID, 0) - _directReplacement.GetAmountByID(covID, 0)
                    - GetTotalRCBPaidOfDeletedItems(covID, 0), 2));
                _outACVSet.Add(covID, 0, SysMath.Round(_adjACVSet.GetAmountByID(covID, 0) - _directReplacement.GetAmountByID(covID, 0)
                    - GetAdvancesPaid(covID) - _acvPaid.GetAmountByID(covID, 0)
                    - GetTotalRCBPaidOfDeletedItems(covID, 0) - coinsAmt, 2));
                // If the coverage is overpaid the out ACV settlement has already been written.
                if (!overpaid)
                    _outACVSetCov.Add(covID, SysMath.Round(_adjACVSetCov.GetAmountByID(covID) -
                        GetDirectReplacement(covID) - GetAdvancesPaid(covID)
                        - GetACVPaid(covID)
                        - GetTotalRCBPaidOfDeletedItems(covIDList, -1) - coinsAmt, 2));
                _totalAcvSettlement.Set(covID, 0, SysMath.AtLeastZero(SysMath.Round(
                    _adjACVSet.GetAmountByID(covID, 0) - coinsAmt, 2)));
            }
        }

        private double AccumOutstandingACVSettlement(
            int covID, int subCovID, [CanBeNull] PTDeductDoc dedDoc, double dedAppliedToSubs, ref double dedApplied,
            ref double defAdjust, out double totalACV)
        {
            // Create the variables we need to do the maths and return and assign both the total ACV and Out Settlement.
            double excessACVSub = 0;
            double excessACVTot = 0;
            double outSetDed = 0;
            double dedAmt = 0;
            CoverageDoc covDoc;
            if(dedDoc != null)
            {
                dedAmt = dedDoc.Deduct;
                double dedAmtAux = dedAmt;

                // Get the Excess ACV amount for Subcoverages
                if (subCovID == 0)
                {
                    excessACVSub = dedDoc.CoInsACV + dedDoc.ExcessACV;

                    // Calculate the entire amount applied to the deductible.
                    if (_applyLimits && _estData.Get(covID, out covDoc))
                    {
                        dedAmtAux -= dedApplied;
                        double dedAtSubs = dedAppliedToSubs;
                        double outSetSubs = 0;
                        foreach (SubLimitDoc subLimData in covDoc.SubLimits)
                        {
                            PTSubDeductDoc subDedDoc = dedDoc.SubDeductsDoc.GetByID(subLimData.ID);
                            if (subDedDoc is null)
                                continue;
                            double excessOfSub = subDedDoc.ExcessACV - _deductAbsorbedBySubs.GetAmountByID(covID, subLimData.ID);
                            double plOwedSub = GetACVPaid(covID, subLimData.ID);
                            double prevDedAtSubs = dedAtSubs;
                            double subTotalACV;
                            // Recursive call on scratch ref copies (dedAtSubs, outSetSubs), so the
                            // caller's running deductible and deferred adjustment are left alone.
                            double outSet = AccumOutstandingACVSettlement(covID, subLimData.ID, dedDoc, dedAppliedToSubs, 
                                ref dedAtSubs, ref outSetSubs, out subTotalACV);
                            prevDedAtSubs = dedAtSubs - prevDedAtSubs;
                            double plOwPmtPendSub = GetRCPaid(covID, subLimData.ID);
                            double outSubCov = plOwedSub + plOwPmtPendSub + outSet;
                            double amtForSubsState = Math.Max(
                                GetWorksheetDataPiece(PTDataPiece.ACV, covID, subLimData.ID) +
                                    GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, subLimData.ID) - outSubCov - prevDedAtSubs - excessOfSub,
                                0.0);
                            // Remove deductible from this subcoverage if we still haven't gotten
                            // everything fulfilled - otherwise nix it and move on.
                            if (SysMath.CompareDoubles(amtForSubsState, 0) > 0)
                            {
                                if (SysMath.CompareDoubles(amtForSubsState, dedAmtAux) >= 0)
                                {
                                    dedAmtAux = 0;
                                }
                                else
                                {
                                    dedAmtAux -= amtForSubsState;
                                }
                            }
                            // Now remove the excess of the subcoverage from the coverage excess.
                            excessACVSub -= excessOfSub;
                        }
                        if(SysMath.CompareDoubles(excessACVSub, 0) < 0)
                        {
                            excessACVSub = 0.0;
                        }

                        excessACVTot = dedDoc.Deduct - dedAmtAux;

                        outSetDed = dedAtSubs;
                    }
                }
                else
                {
                    PTSubDeductDoc subDedDoc = dedDoc.SubDeductsDoc.GetByID(subCovID);
                    if (!(subDedDoc is null))
                        excessACVSub = subDedDoc.ExcessACV;
                }
            }

            {
                double directRep = GetDirectReplacement(covID, subCovID) + (_d50982 && subCovID == 0 ? GetAdvancesPaid(covID) : 0) + GetACVPaid(covID, subCovID);
                double totAcvSettNoDed = SysMath.Round(_adjACVSet.GetAmountByID(covID, subCovID)
                                          - directRep
                                          - GetReducedRCBPaidOfDeletedItems(covID, subCovID)
                                          - excessACVSub + Math.Min(excessACVTot + outSetDed,
                                              subCovID == 0 ? dedApplied : dedAmt - dedApplied), 2);
                // On a subcoverage, apply the remaining deductible and the aggregate limit.
                if (subCovID != 0 && _applyLimits && _estData.Get(covID, out covDoc))
                {
                    // On a subcoverage, the unapplied deductible comes off a positive settlement
                    // and dedApplied moves forward for the next sublimit.
                    if (SysMath.CompareDoubles(totAcvSettNoDed, 0) > 0)
                    {
                        double limitRemainder = dedAmt - dedApplied;
                        if (SysMath.CompareDoubles(limitRemainder, 0) > 0)
                        {
                            // If the settlement is more than what is left of the deductible, then
                            // take the whole remainder of the deductible out of it.
                            if (SysMath.CompareDoubles(totAcvSettNoDed, limitRemainder) > 0)
                            {
                                totAcvSettNoDed -= limitRemainder;
                                dedApplied = dedAmt; // Set it to the full amount so the returned value is IC value
                                                     // for subsequent values
                            }
                            else
                            {
                                // Add to the ded applied var the amount we are applying to the deductible
                                // and return so the return value is IC value for subsequent values.
                                dedApplied = dedApplied + totAcvSettNoDed;
                                totAcvSettNoDed = 0;
                            }
                        }
                    }
                    // If the coverage has an aggregate limit now we need to check to see if we have already used up
                    // that amount due to subcoverage's being paid up.
                    SubLimitDoc subLimData;
                    if (covDoc.SubLimits.GetByID(subCovID, out subLimData))
                    {
                        if (SysMath.CompareDoubles(subLimData.AggregateAmount, 0.0) > 0)
                        {
                            // Get the amount paid from the ACV and RC amounts.
                            // If the sum of these and the settlement is over the aggregate amount,
                            // then the settlement is limited to what is left of the aggregate amount.
                            double amtToCredit = GetRCPaid(covID, subCovID);
                            double totalServicesProvided = amtToCredit + directRep;
                            // Payments plus the settlement are capped at the aggregate. The
                            // deferred adjustment records the excess, up to the RC paid.
                            if (SysMath.CompareDoubles(totalServicesProvided + totAcvSettNoDed, subLimData.AggregateAmount) > 0)
                            {
                                defAdjust += (Math.Min(amtToCredit, totalServicesProvided + totAcvSettNoDed - subLimData.AggregateAmount));
                                totAcvSettNoDed = subLimData.AggregateAmount - totalServicesProvided;
                            }
                        }
                    }
                }
                // Only take away the amounts that go into our subcov.
                if(subCovID > 0)
                    excessACVSub -= _deductAbsorbedBySubs.GetAmountByID(covID, subCovID);
                totalACV = SysMath.Round(_adjACVSet.GetAmountByID(covID, subCovID) - SysMath.AtLeastZero(excessACVSub), 2);
                
                return totAcvSettNoDed;
            }
        }

        [NotNull]
        private BreakdownByTwoIDs _totalAcvSettlement = new BreakdownByTwoIDs();
        private void AccumulateAggregateValues()
        {
            // Lump salvage is in force whenever the worksheet holds a positive lump amount, and
            // then it applies only to the salvage coverage.
            bool lump = SysMath.CompareDoubles(_ptDoc.LumpSalvage, 0) > 0;
            int salCovID = _estData.Prm.SalvageCoverageID;
            CoveragesDoc allCovs = _estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            if (allCovs.GetFirst(true, out covDoc))
            {
                do
                {
                    int covID = covDoc.ID;
                    bool isCovDeductCoveringSalvage = covID == salCovID;
                    double dedPermitsAndSub = _replacementCost.GetAmountByID(covID, 0) +
                                              GetPermitsAndFees(covID) - _depreciation.GetAmountByID(covID, 0);

                    double accSettSalIns = lump
                                               ? isCovDeductCoveringSalvage
                                                     ? _ptDoc.LumpSalvage
                                                     : 0
                                               : GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, 0);

                    double amtNotApply = lump
                                             ? 0
                                             : GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, 0);

                    double initialSalvage = lump
                                                ? isCovDeductCoveringSalvage
                                                      ? _ptDoc.LumpSalvage
                                                      : 0
                                                : GetWorksheetDataPiece(
                                                    PTDataPiece.SalvageTotal, covID, 0);
                    
                    PTDeductDoc dedDoc = _ptDoc.Deducts.GetByID(covID);

                    double adjSalvage = dedPermitsAndSub -
                        (dedDoc == null ? 0 : dedDoc.Deduct + dedDoc.SettlementFactor) -
                        accSettSalIns;
                    double adjSalvageNoDeduct = dedPermitsAndSub - accSettSalIns - (dedDoc == null ? 0 : dedDoc.SettlementFactor);


                    double acbWasDeleted = _d50982 ? GetReducedRCBPaidOfDeletedItems(covID, 0) : GetTotalRCBPaidOfDeletedItems(covID, 0);
                    double overPay;
                    if(_d50982)
                    {
                        overPay = SysMath.Round(
                        SysMath.AtLeastZero(adjSalvage)
                        - _advancesPaid.GetAmountByID(covID)
                        - _directReplacement.GetAmountByID(covID, 0)
                        - _acvPaid.GetAmountByID(covID, 0)
                        - acbWasDeleted, 2);
                    }
                    else
                    {
                        overPay = SysMath.Round(
                        SysMath.AtLeastZero(adjSalvageNoDeduct)
                        - _advancesPaid.GetAmountByID(covID)
                        - _directReplacement.GetAmountByID(covID, 0)
                        - acbWasDeleted, 2);
                    }
                    _acv.Add(covID, 0, dedPermitsAndSub);
                    _adjACVSet.Add(covID, 0, adjSalvage);
                    _adjACVSetNoDeduct.Add(covID, 0, adjSalvageNoDeduct);
                    _salvageInsured.Add(covID, 0, accSettSalIns);
                    _salvageOther.Add(covID, 0, amtNotApply);
                    _salvageTotal.Add(covID, 0, initialSalvage);
                    if (SysMath.CompareDoubles(overPay, 0) < 0)
                    {
                        _overpayment.Add(covID, 0, -overPay);
                    }

                    foreach (SubLimitDoc subCov in covDoc.SubLimits)
                    {
                        int subCovID = subCov.ID;
                        dedPermitsAndSub = _replacementCost.GetAmountByID(covID, subCovID) - _depreciation.GetAmountByID(covID, subCovID);

                        accSettSalIns = lump
                                            ? 0 : GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, subCovID);
                        amtNotApply = lump ? 0 : GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, subCovID);
                        initialSalvage = lump ? 0 : GetWorksheetDataPiece(PTDataPiece.SalvageTotal, covID, subCovID);
                        double subAdjTot = dedPermitsAndSub - accSettSalIns;
                        acbWasDeleted = _d50982 ? GetReducedRCBPaidOfDeletedItems(covID, subCovID) : GetTotalRCBPaidOfDeletedItems(covID, subCovID);
                        // Without the 27_5UC flag, the subcoverage overpayment also subtracts the
                        // whole coverage's advances.
                        if (!_estData.IsDefect27_5UCResetRepriceFlagSet())
                        {
                            overPay = SysMath.Round(
                                Math.Max(subAdjTot, 0)
                                - _advancesPaid.GetAmountByID(covID)
                                - _directReplacement.GetAmountByID(covID, subCovID)
                                - _acvPaid.GetAmountByID(covID, subCovID)
                                - acbWasDeleted, 2);
                        }
                        else
                        {
                            overPay = SysMath.Round(
                                Math.Max(subAdjTot, 0)
                                - _directReplacement.GetAmountByID(covID, subCovID)
                                - _acvPaid.GetAmountByID(covID, subCovID)
                                - acbWasDeleted, 2);
                        }
                        _acv.Add(covID, subCovID, dedPermitsAndSub);
                        _adjACVSet.Add(covID, subCovID, subAdjTot);
                        _adjACVSetNoDeduct.Add(covID, subCovID, subAdjTot);
                        _salvageInsured.Add(covID, subCovID, accSettSalIns);
                        _salvageOther.Add(covID, subCovID, amtNotApply);
                        _salvageTotal.Add(covID, subCovID, initialSalvage);
                        if (SysMath.CompareDoubles(overPay, 0) < 0)
                        {
                            _overpayment.Add(covID, subCovID, -overPay);
                        }
                    }
                    dedPermitsAndSub = _replacementCost.GetTotalByLeftID(covID) + GetPermitsAndFees(covID) -
                                       _depreciation.GetTotalByLeftID(covID);
                    accSettSalIns = lump
                                        ? isCovDeductCoveringSalvage
                                              ? _ptDoc.LumpSalvage
                                              : 0
                                        : GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, -1);

                    adjSalvage = dedPermitsAndSub -
                        (dedDoc == null ? 0 : dedDoc.Deduct + dedDoc.SettlementFactor) -
                        accSettSalIns;
                    acbWasDeleted = _d50982 ? GetReducedRCBPaidOfDeletedItems(covID, -1) : GetTotalRCBPaidOfDeletedItems(covID, -1);
                    
                    overPay = SysMath.Round(
                        SysMath.AtLeastZero(adjSalvage)
                        - _advancesPaid.GetAmountByID(covID)
                        - _directReplacement.GetTotalByLeftID(covID)
                        - _acvPaidCov.GetAmountByID(covID)
                        - acbWasDeleted, 2);
                    if (SysMath.CompareDoubles(overPay, 0) < 0)
                    {
                        _overpaymentCov.Add(covID, -overPay);
                    }

                    _adjACVSetCov.Add(covID, adjSalvage);
                    if(_28Reprice)
                    {
                        // The insured owes any direct replacement beyond the positive adjusted ACV
                        // settlement less excess ACV, floored at zero.
                        double adjCovOwedForReplacement = SysMath.AtLeastZero(GetDirectReplacement(covID) - SysMath.AtLeastZero(_adjACVSetCov.GetAmountByID(covID) - _ptDoc.Deducts.GetByIDCreateIfNecessary(covID).ExcessACV));
                        _insuredsAmountOwedForReplacement.Set(covID, 0, adjCovOwedForReplacement);
                    }
                }
                while (allCovs.GetNext(true, ref covDoc));
            }
        }

        [NotNull]
        private BreakdownByIdDoubleVal _overpaymentCov = new BreakdownByIdDoubleVal();

        #endregion // Accumulation Methods

        #region Query Methods

        /// <summary>
        /// The benefits within coverage items gathered from the worksheet.
        /// </summary>
        public PTBenefitsWithinCoverage PTBenefitsWithinCoverageItems
        {
            get
            {
                return _ptBenefitsWithinCoverageItems;
            }
        }

        public bool PTBenefitsWithinCoverage
        {
            get
            {
                return _estData.Info.PTBenefitsWithinCoverage;
            }
        }

        /// <summary>
        /// For Defect 50982, we added additional charges. If the reset reprice flag is set the
        /// permits and fees come from the Additional Charges Amounts for the coverage, otherwise
        /// they are the worksheet's permits and fees on the LOU coverage.
        /// </summary>
        public double GetPermitsAndFees(int covID)
        {
            // With the 27_5 flag, every coverage gets its additional charges. Otherwise only the
            // LOU coverage carries permits and fees.
            if (_estData.IsDefect27_5ResetRepriceFlagSet())
                return _ptDoc.AdditionalChargesAmts.GetAmount(covID);
            if (covID == _louCov)
                return _ptDoc.PermitsAndFees;
            return 0.0;
        }

        public WorksheetAmounts GetAmountsForPayment(int pmtIndex)
        {
            WorksheetAmounts accum;
            // Returns null for voided payments and for snapshots themselves, since neither has a
            // cache entry.
            if (_snapshotAmounts.TryGetValue(pmtIndex, out accum))
            {
                accum.AccumulateIfNecessary();
                return accum;
            }
            return null;
        }

        #region GetPTTotalIndemnityCostsv2

        /// <summary>
        /// Gets the total indemnity costs for the passed coverage ID.
        /// </summary>
        public double GetTotalIndemnityCosts(int covID)
        {
            return _totalIndemnityCost.GetAmountByID(covID);
        }

        /// <summary>
        /// Obtains total Indemnity Costs for the passed in CoverageList.
        /// </summary>
        public double GetTotalIndemnityCosts([CanBeNull]IEnumerable<int> covIDs)
        {
            return GetBreakdownAmtByCovIDList(_totalIndemnityCost, covIDs, true);
        }

        #endregion // GetPTTotalIndemnityCostsv2


        /// <summary>
        /// Equivalent to old GetPTTotalNonZeroReservePayments.
        /// </summary>
        public double GetTotalPayments([CanBeNull]IEnumerable<int> covIDs)
        {
            return GetTotNonLOUPaid(covIDs) + GetTotLOUPaid(covIDs);
        }

        public double GetTotLOUPaid(int covID)
        {
            return _louPaid.GetAmountByID(covID);
        }

        public double GetTotLOUPaid([CanBeNull]IEnumerable<int> covIDs)
        {
            return GetBreakdownAmtByCovIDList(_louPaid, covIDs, true);
        }

        public double GetTotNonLOUPaid(int covID)
        {
            return _nonLOUPaidCov.GetAmountByID(covID);
        }

        public double GetTotNonLOUPaid(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_nonLOUPaidCov, covIDList, true);
        }

        /// <summary>
        /// Equivalent to old GetPTAdvancesPaid.
        /// </summary>
        public double GetAdvancesPaid(int covID)
        {
            return _advancesPaid.GetAmountByID(covID);
        }

        /// <summary>
        /// Equivalent to old GetPTAdvancesPaid.
        /// </summary>
        public double GetAdvancesPaid(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_advancesPaid, covIDList, true);
        }

        public double GetACVPaid(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_acvPaid, covID, subCovID);
        }
        public double GetACVPaid(int covID)
        {
            return _acvPaidCov.GetAmountByID(covID);
        }
        
        public double GetACVPaid([CanBeNull]IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_acvPaidCov, covIDList, true);
        }

        public double GetRCPaid(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_rcPaid, covID, subCovID);
        }
        public double GetRCPaid(int covID)
        {
            return _rcPaidCov.GetAmountByID(covID);
        }
        public double GetRCPaid([CanBeNull]IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_rcPaidCov, covIDList, true);
        }

        /// <summary>
        /// Gets the RC Paid at the supplement level. If set to -1,
        /// then uses the total across all supplements.
        /// </summary>
        public double GetRCPaidSup(int covID, int suppNum)
        {
            return GetBreakdownAmtByCovAndSubCov(_rcPaidSup, covID, suppNum);
        }

        public double GetRCPaidBeforeSup([CanBeNull]IEnumerable<int> covIDList, int suppNum)
        {
            double totRCPaid = 0;
            if (covIDList != null)
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (int covID in covIDList)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    totRCPaid += GetRCPaidBeforeSup(covID, suppNum);
                }
            }
            return SysMath.Round(totRCPaid, 2);
        }

        /// <summary>
        /// Total RC up to the lest recent supplement considered.
        /// </summary>
        public double GetRCPaidBeforeSup(int covID, int suppNum)
        {
            if (_rcPaidBeforeSup.Count == 0) return 0.0;
            // A negative supplement uses the highest key, that is, the latest supplement plus one.
            if (suppNum < 0) suppNum = _rcPaidBeforeSup.Keys[_rcPaidBeforeSup.Count - 1];
            double accumRCPaid = 0.0;
            // Sums keys from suppNum down to 1. Because keys are supplement plus one, passing N
            // includes supplements 0 to N−1.
            for (int i = suppNum; i > 0; i--)
            {
                if (_d50982)
                {
                    if (_rcPaidBeforeSup.ContainsKey(i))
                        accumRCPaid += _rcPaidBeforeSup[i].GetTotalByLeftID(covID);
                }
                else
                {
                    if (_rcPaidBeforeSupCov.ContainsKey(i))
                        accumRCPaid += _rcPaidBeforeSupCov[i].GetAmountByID(covID);
                }
            }
            return SysMath.Round(accumRCPaid, 2);
        }

        /// <summary>
        /// Total RC up to the lest recent supplement considered.
        /// </summary>
        public double GetRCPaidBeforeSup(int covID, int subCovID, int suppNum)
        {
            double accumRCPaid = 0.0;
            for (; suppNum > 0; suppNum--)
            {
                if (_rcPaidBeforeSup.ContainsKey(suppNum))
                    accumRCPaid +=
                        _rcPaidBeforeSup[suppNum].GetAmountByID(covID, subCovID);
            }
            return SysMath.Round(accumRCPaid, 2);
        }

        /// <summary>
        /// Total RC Paid across all coverages and subcoverages.
        /// </summary>
        public double GetRCPaidTotal()
        {
            return _rcPaid.Total;
        }

        /// <summary>
        /// RCB paid of deleted items for the coverages, on the supplement or on all of them.
        /// </summary>
        public double GetTotalRCBPaidOfDeletedItems([CanBeNull]IEnumerable<int> covIDList, int suppNum)
        {
            double returnVal = 0;
            if(covIDList != null)
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (int covID in covIDList)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    returnVal +=
                        suppNum < 0
                            ? _rcbPaidOfDeletedItemsSup.GetTotalByLeftID(covID)
                            : _rcbPaidOfDeletedItemsSup.GetAmountByID(covID, suppNum);
                }
            }
            return SysMath.Round(returnVal, 2);
        }

        /// <summary>
        /// Equivalent to GetREBPaid on a single coverage-level.
        /// </summary>
        public double GetTotalRCBPaidOfDeletedItems(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_rcbPaidOfDeletedItems, covID, subCovID);
        }

        /// <summary>
        /// Equivalent to old "GetPTRCBPaidItemsv2".
        /// </summary>
        public double GetRCPaidOnSupItems([CanBeNull]IEnumerable<int> covIDList, int suppNum)
        {
            double rcbPaidOnSup = 0;
            if (covIDList != null)
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (int covID in covIDList)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    rcbPaidOnSup += suppNum < 0 ? _rcbPaidItems.GetTotalByLeftID(covID) : _rcbPaidItems.GetAmountByID(covID, suppNum);
                }
            }
            return SysMath.Round(rcbPaidOnSup, 2);
        }

        /// <summary>
        /// Representative of GetPTRCBPaidOfDeletedItems
        /// minus GetPTRCBPaidOnDeletedItemsOnSup.  
        /// </summary>
        public double GetReducedRCBPaidOfDeletedItems(
            [CanBeNull]IEnumerable<int> covIDList, int suppNum)
        {
            double rcbPaidOfDeletedItems = GetTotalRCBPaidOfDeletedItems(covIDList, suppNum);

            // Amount of fact shift is the total the matching activites added
            // minus what the matching activities added on that supplement.
            // Only non-zero if there has been an offset on the corresponding 
            // supplement - so subtracting is a no-op in base case.
            double totRCBPaidPrior = GetRCPaidBeforeSup(covIDList, suppNum);
            
            // The fact shift is RCB paid on items beyond what payments recorded before the
            // supplement. Only a positive shift reduces the deleted-items amount, down to zero at
            // most.
            double factShift = GetRCPaidOnSupItems(covIDList, suppNum) - totRCBPaidPrior;

            if (SysMath.CompareDoubles(factShift, 0) > 0)
                rcbPaidOfDeletedItems = Math.Max(rcbPaidOfDeletedItems - factShift, 0);

            return SysMath.Round(rcbPaidOfDeletedItems, 2);
        }

        /// <summary>
        /// Representative of GetPTRCBPaidOfDeletedItems
        /// minus GetPTRCBPaidOnDeletedItemsOnSup.  
        /// </summary>
        /// <param name="covID">CoverageID</param>
        /// <param name="subCovID">SubCoverageID</param>
        public double GetReducedRCBPaidOfDeletedItems(int covID, int subCovID)
        {
            double rcbPaidOfDeletedItems = GetTotalRCBPaidOfDeletedItems(covID, subCovID);

            // Amount of fact shift is the total the matching activites added
            // minus what the matching activities added on that supplement.
            // Only non-zero if there has been an offset on the corresponding 
            // supplement - so subtracting is a no-op in base case.
            // The subcoverage on previous supplements is accounted for as well.
            double totRCBPaidPrior = 0;
            // Sums the before-supplement RC for every supplement from the current one down, each
            // supplement counted once.
            for (int sup = _ptDoc.SupplementNum; sup > 0; sup--)
            {
                if (_rcPaidBeforeSup.ContainsKey(sup))
                    totRCBPaidPrior += _rcPaidBeforeSup[sup].GetAmountByID(covID, subCovID);
            }
            double factShift = _rcbPaidItems.GetAmountByID(covID, subCovID) - totRCBPaidPrior;

            if (SysMath.CompareDoubles(factShift, 0) > 0)
                rcbPaidOfDeletedItems = Math.Max(rcbPaidOfDeletedItems - factShift, 0);

            return SysMath.Round(rcbPaidOfDeletedItems, 2);
        }

        /// <summary>
        /// Gets the sum of the ACV values from credit items that net negative.
        /// </summary>
        public double GetTotalACVOfCreditItems(int covID, int subCovID, bool curSupOnly)
        {
            // A negative coverage ID means all coverages, and a negative subcoverage means the
            // whole coverage.
            if (covID < 0)
            {
                return curSupOnly ? _acvCreditItemsCurSup.Total : _acvCreditItems.Total;
            }
            if (subCovID < 0)
            {
                return curSupOnly ?
                    _acvCreditItemsCurSup.GetTotalByLeftID(covID) :
                    _acvCreditItems.GetTotalByLeftID(covID);
            }
            return curSupOnly ?
                _acvCreditItemsCurSup.GetAmountByID(covID, subCovID) :
                _acvCreditItems.GetAmountByID(covID, subCovID);
        }

        /// <summary>
        /// Provide this for future-proofing to make up for the random reporting discrepancies
        /// from searching Total across covs in the past.
        /// </summary>
        public double GetTotalACVOfCreditItems(CoverageIDList covIDList, bool curSupOnly)
        {
            double returnVal = 0;
            if(covIDList != null)
            {
                // ReSharper disable ForCanBeConvertedToForeach
                for(int i=0, ubi = covIDList.Count; i<ubi; i++)
                // ReSharper restore ForCanBeConvertedToForeach
                {
                    returnVal += GetTotalACVOfCreditItems(covIDList[i], -1, curSupOnly);
                }
            }
            return SysMath.Round(returnVal, 2);
        }

        public double GetOverpayment(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_overpayment, covID, subCovID);
        }

        public double GetOverpayment(int covID)
        {
            CoverageIDList covIDList = new CoverageIDList { covID };
            return GetOverpayment(covIDList);
        }

        /// <summary>
        /// Get the total overpayment. If the 27_5 defect flag is on, then we are going to recalculate the
        /// overpayment per coverage, taking the excess into account.
        /// </summary>
        public double GetOverpayment(IEnumerable<int> covIDList)
        {
            // With the 27_5UC flag, overpayment is worked out per coverage after its excess ACV
            // and summed. Without it, one combined figure is computed for the list.
            if (_estData.IsDefect27_5UCResetRepriceFlagSet())
            {
                double overPayment = 0;
                if(covIDList != null)
                {
                    foreach(int id in covIDList)
                    {
                        CoverageIDList covList = new CoverageIDList(new[] { id });
                        double totAdjACVdet = Math.Max(0, _adjACVSetCov.GetAmountByID(id));
                        double rcbPaid = _d50982
                            ? GetReducedRCBPaidOfDeletedItems(covList, -1)
                            : GetTotalRCBPaidOfDeletedItems(covList, -1);
                        double deduct = _ptDoc.Deducts.GetByIDCreateIfNecessary(id).ExcessACV;
                        double retVal = SysMath.Round(totAdjACVdet - GetDirectReplacement(covList) -
                            GetAdvancesPaid(covList) - GetACVPaid(covList) -
                            rcbPaid - deduct, 2);
                        if(SysMath.IsNegative(retVal))
                        {
                            overPayment = overPayment - retVal;
                        }
                    }
                }
                return overPayment;
            }
            // Goes through all the coverages and finds the 
            // overpayment by subtracting the direct replacement, the advances paid, the actcosts paid,
            // and the rc benefits paid amounts from the 
            // total adjacv set amounts.
            if (covIDList != null)
            {
                double totAdjAcvSet = 0;
                foreach (int covID in covIDList)
                {
                    totAdjAcvSet += Math.Max(0, _adjACVSetCov.GetAmountByID(covID));
                }
                double rcbPaid = _d50982
                                 ? GetReducedRCBPaidOfDeletedItems(covIDList, -1)
                                 : GetTotalRCBPaidOfDeletedItems(covIDList, -1);
                double retVal = SysMath.Round(totAdjAcvSet - GetDirectReplacement(covIDList) -
                            GetAdvancesPaid(covIDList) - GetACVPaid(covIDList) -
                            rcbPaid, 2);
                if (SysMath.IsNegative(retVal))
                {
                    return -retVal;
                }
            }
            return 0.0;
        }

        /// <summary>
        /// Gets ACV total for a sub coverage.
        /// </summary>
        /// <param name="covID">CoverageID</param>
        /// <param name="subCovID">Can be 0 (aka main).</param>
        /// <returns>ACV total.</returns>
        public double GetACVTotal(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_acv, covID, subCovID);
        }

        /// <summary>
        /// Gets ACV total for a coverage list.
        /// </summary>
        /// <returns>ACV total.</returns>
        public double GetACVTotal(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_acv, covIDList);
        }

        public double GetAdjACVSet(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_d50982 ? _adjACVSet : _adjACVSetNoDeduct, covID, subCovID);
        }

        public double GetAdjACVSet([CanBeNull]IEnumerable<int> covIDs)
        {
            return GetBreakdownAmtByCovIDList(_d50982 ? _adjACVSet : _adjACVSetNoDeduct, covIDs);
        }

        /// <summary>
        /// This gets the Total ACVSettlement from ACVSettlement - Excess. It can only be 
        /// called after we have defined ACVSettlement above.
        /// </summary>
        public double GetTotalAcvSettlement([CanBeNull]IEnumerable<int> covIDs, [CanBeNull]SubLimitIDList sublimitIDs)
        {
            double value = GetBreakdownAmtByCovAndSubCov(
                _totalAcvSettlement, covIDs, sublimitIDs, true);
            return SysMath.AtLeastZero(value);
        }

        private double GetOutstandingACVSettlement(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_d50982 ? _outACVSet : _outACVSetOld, covID, subCovID);
        }

        /// <summary>
        /// The outstanding ACV settlement where negative amounts count as zero.
        /// </summary>
        public double GetEffectiveOutstandingACVSettlement([CanBeNull] IEnumerable<int> covIDs,
                                                           [CanBeNull] SubLimitIDList sublimitIDs)
        {
            return GetBreakdownAmtByCovAndSubCov(_outACVSet, covIDs, sublimitIDs, false);
        }

        public double GetOutstandingACVSettlementCov(int covID)
        {
            return _outACVSetCov.GetAmountByID(covID);
        }

        public double GetOutstandingACVSettlementCov(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_outACVSetCov, covIDList, true);
        }

        /// <summary>
        /// The outstanding ACV settlement of the coverages where negative amounts count as zero.
        /// </summary>
        public double GetEffectiveOutstandingACVSettlementCov(CoverageIDList covIDList)
        {
            return GetBreakdownAmtByCovIDList(_outACVSetCov, covIDList, false);
        }

        public double GetDeferredPaymentAdjustment([CanBeNull]IEnumerable<int> covIDs)
        {
            return GetBreakdownAmtByCovIDList(_defAdjust, covIDs, true);
        }

        public double GetRCBDeferredPayment(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_rcBenPend, covID, subCovID);
        }
        public double GetRCBDeferredPaymentCov(int covID)
        {
            return _rcBenPendCov.GetAmountByID(covID);
        }
        public double GetRCBDeferredPaymentCov(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_rcBenPendCov, covIDList, true);
        }

        public double GetRCBDeferredPaymentCovIgnoreACV(int covID)
        {
            return _rcBenPendCovIgnoreACV.GetAmountByID(covID);
        }

        public double GetRCBDeferredPaymentCovIgnoreACV(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_rcBenPendCovIgnoreACV, covIDList, true);
        }

        public double GetRCBEstRem(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_rcBenRem, covID, subCovID);
        }
        public double GetRCBEstRem(int covID)
        {
            if(!PTBenefitsWithinCoverage)
            {
                return _rcBenRemCov.GetAmountByID(covID);
            }
            return PTBenefitsWithinCoverageItems.GetTotalRemainingBenefits(covID);
        }
        public double GetRCBEstRem(IEnumerable<int> covIDList)
        {
            if(!PTBenefitsWithinCoverage)
            {
                return GetBreakdownAmtByCovIDList(_rcBenRemCov, covIDList, true);
            }
            return PTBenefitsWithinCoverageItems.GetTotalRemainingBenefits(covIDList);
        }


        /// <summary>
        /// Uses _salvageInsured (related to SalvageTotalItems).
        /// </summary>
        public double GetSalvageInsured(int covID)
        {
            return _salvageInsured.GetTotalByLeftID(covID);
        }
        public double GetSalvageInsured([CanBeNull]IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_salvageInsured, covIDList);
        }

        public double GetRCBCurrentPayment(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_rcbCurrentPayment, covIDList);
        }

        /// <summary>
        /// Actual desired total payment for the coverage.
        /// </summary>
        public double GetTotalPaymentPending(int covID)
        {
            if(!PTBenefitsWithinCoverage)
            {
                return _totalPaymentPending.GetAmountByID(covID);
            }
            return GetOutstandingACVSettlementCov(covID) + PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covID) - GetRCPaid(covID);
        }
        public double GetTotalPaymentPending([CanBeNull]IEnumerable<int> covIDs)
        {
            return GetBreakdownAmtByCovIDList(_totalPaymentPending, covIDs, true);
        }

        public double GetDirectReplacement(int covID)
        {
            return GetBreakdownAmtByCovAndSubCov(_directReplacement, covID, -1);
        }
        public double GetDirectReplacement(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_directReplacement, covID, subCovID);
        }
        public double GetDirectReplacement(IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_directReplacement, covIDList);
        }

        public double GetInsuredsAmountOwedForReplacement(int covID)
        {
            return GetBreakdownAmtByCovAndSubCov(_insuredsAmountOwedForReplacement, covID, -1);
        }
        public double GetInsuredsAmountOwedForReplacement(int covID, int subCovID)
        {
            return GetBreakdownAmtByCovAndSubCov(_insuredsAmountOwedForReplacement, covID, subCovID);
        }
        public double GetInsuredsAmountOwedForReplacement([CanBeNull]IEnumerable<int> covIDList)
        {
            return GetBreakdownAmtByCovIDList(_insuredsAmountOwedForReplacement, covIDList);
        }

        public int GetNumItemActs(int covID)
        {
            return (int)_numItemActs.GetAmountByID(covID);
        }

        public int GetNumActsWithRemaining(int covID)
        {
            return (int)_actsWithRemaining.GetAmountByID(covID);
        }

        public int GetNumOverrideActs(int covID)
        {
            return (int)_numActOverrides.GetAmountByID(covID);
        }

        public double GetActOverrideAmt(int covID)
        {
            return _actOverrideAmt.GetAmountByID(covID);
        }

        #region GetEdgPTwrkshtData...

        /// <summary>
        /// Get a data piece for a single combination of cov and subcov IDs.
        /// </summary>
        public double GetWorksheetDataPiece(PTDataPiece dp, int covID, int subCovID)
        {
            BreakdownByTwoIDs bTwo = GetBD2IDFromDP(dp);
            return GetBreakdownAmtByCovAndSubCov(bTwo, covID, subCovID);
        }

        /// <summary>
        /// Get the total data piece for an aggregation of cov IDs.
        /// </summary>
        public double GetWorksheetDataPiece(PTDataPiece dp, CoverageIDList covIDList)
        {
            BreakdownByTwoIDs bTwo = GetBD2IDFromDP(dp);
            return GetBreakdownAmtByCovIDList(bTwo, covIDList);
        }

        /// <summary>
        /// Get the total data piece for a granular aggregation of cov IDs and sub cov IDs.
        /// </summary>
        public double GetWorksheetDataPiece(PTDataPiece dp, 
                                            CoverageIDList covIDList, SubLimitIDList subIDList)
        {
            BreakdownByTwoIDs bTwo = GetBD2IDFromDP(dp);
            return GetBreakdownAmtByCovAndSubCov(bTwo, covIDList, subIDList, true);
        }

        [NotNull]
        public BreakdownByTwoIDs GetBD2IDFromDP(PTDataPiece dp)
        {
            switch(dp)
            {
                case PTDataPiece.BaseAmount:
                    return _baseAmount;
                case PTDataPiece.BSC:
                    return _bsc;
                case PTDataPiece.Addons:
                    return _addons;
                case PTDataPiece.SalesTax:
                    return _salesTax;
                case PTDataPiece.ReplacementCost:
                    return _replacementCost;
                case PTDataPiece.RecoverableDepreciation:
                    return _recoverableDepreciation;
                case PTDataPiece.NonRecoverableDepreciation:
                    return _nonRecoverableDepreciation;
                case PTDataPiece.Depreciation:
                    return _depreciation;
                case PTDataPiece.ACV:
                    return _acvItems;
                case PTDataPiece.SalvageInsured:
                    return _salvageInsuredItems;
                case PTDataPiece.SalvageOther:
                    return _salvageOtherItems;
                case PTDataPiece.SalvageTotal:
                    return _salvageTotalItems;
                case PTDataPiece.AdjustedTotal:
                    return _adjustedTotal;
                case PTDataPiece.ARC:
                    return _arc;
                case PTDataPiece.EffectiveARC:
                    return _effectiveARC;
                case PTDataPiece.RCBEstimatedTotal:
                    return _rcbEstimatedTotal;
                case PTDataPiece.RCBPaid:
                    return _rcbPaid;
                case PTDataPiece.RCBPreviouslyPaid:
                    return _rcbPreviouslyPaid;
                case PTDataPiece.RCBEstimatedRemaining:
                    return _rcbEstimatedRemaining;
                case PTDataPiece.RCBDeferredPayment:
                    return _rcbDeferredPayment;
                case PTDataPiece.RCBCurrentPayment:
                    return _rcbCurrentPayment;
                case PTDataPiece.RCBPaidItems:
                    return _rcbPaidItems;
                case PTDataPiece.RCBPendGrouped:
                    return _rcBenPendGrouped;
                case PTDataPiece.RCBPendUnGrouped:
                    return _rcBenPendUnGrouped;
                default:
                    // Any data piece without a breakdown here throws.
                    throw new Exception("Unknown data piece");
            }
        }

        #endregion // GetEdgPTwrkshtData...

        /// <summary>
        /// Gets the current coverage list generated in accumulation (which
        /// caching in place takes care of).
        /// </summary>
        public PTCoverageList GetCoverageList()
        {
            return _coverageList;
        }

        #endregion // Query Methods
        #region Utility Methods

        private static double GetBreakdownAmtByCovAndSubCov(BreakdownByTwoIDs bdID,
                                                            int covID, int subCovID)
        {
            if (bdID == null)
                return 0;
            // -1 IDs widen the scope: a negative coverage gives the grand total, and a negative
            // subcoverage gives the coverage total.
            if (covID < 0)
                return bdID.Total;
            if (subCovID < 0)
                return bdID.GetTotalByLeftID(covID);
            return bdID.GetAmountByID(covID, subCovID);
        }

        private static double GetBreakdownAmtByCovAndSubCov(
            [CanBeNull] BreakdownByTwoIDs bdID,
            [CanBeNull]IEnumerable<int> covIDList, [CanBeNull]SubLimitIDList subIDList, bool allowNegative)
        {
            if (bdID == null || covIDList == null)
                return 0;
            double returnVal = 0;
            // An empty subcoverage list means whole coverages. Otherwise each entry is a
            // [coverage, subcoverage] pair.
            if (subIDList == null || subIDList.Count == 0)
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (int covID in covIDList)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                    // With allowNegative false, each coverage or pair is floored at zero before
                    // summing, so credits cannot offset another coverage's amount.
                    returnVal += allowNegative ? bdID.GetTotalByLeftID(covID) : SysMath.AtLeastZero(bdID.GetTotalByLeftID(covID));
                }
            }
            else
            {
                // ReSharper disable LoopCanBeConvertedToQuery
                foreach (int[] covAndSub in subIDList)
                // ReSharper restore LoopCanBeConvertedToQuery
                {
                   returnVal += allowNegative ? bdID.GetAmountByID(covAndSub[0], covAndSub[1]) : SysMath.AtLeastZero(bdID.GetAmountByID(covAndSub[0], covAndSub[1]));
                }
            }
            return SysMath.Round(returnVal, 2);
        }

        private static double GetBreakdownAmtByCovIDList(
            BreakdownByTwoIDs bdID, IEnumerable<int> covIDList)
        {
            if (bdID == null || covIDList == null)
                return 0;
            double returnVal = 0;
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach(int covID in covIDList)
            // ReSharper restore LoopCanBeConvertedToQuery
            {
                returnVal += bdID.GetTotalByLeftID(covID);
            }
            return SysMath.Round(returnVal, 2);
        }

        private static double GetBreakdownAmtByCovIDList(
            [CanBeNull] BreakdownByIdDoubleVal bdID, [CanBeNull] IEnumerable<int> covIDList, bool allowNegative)
        {
            if (bdID == null || covIDList == null)
                return 0;
            double returnVal = 0;
            // ReSharper disable LoopCanBeConvertedToQuery
            foreach (int covID in covIDList)
            // ReSharper restore LoopCanBeConvertedToQuery
            {
                returnVal += allowNegative ? bdID.GetAmountByID(covID) : SysMath.AtLeastZero(bdID.GetAmountByID(covID));
            }
            return SysMath.Round(returnVal, 2);
        }

        #endregion // Utility Methods


        #region Private Variables

        // ReSharper disable UnusedField.Compiler

        #region PaymentDist fields

        /// <summary>
        /// Payments that were credits.
        /// </summary>
        [NotNull]
        private BreakdownByTwoIDs _acvPaid = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _acvPaidCov = new BreakdownByIdDoubleVal();
        
        /// <summary>
        /// Payments that were not credits.
        /// </summary>
        [NotNull]
        private BreakdownByTwoIDs _rcPaid = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _rcPaidCov = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByTwoIDs _rcPaidSup = new BreakdownByTwoIDs();

        /// <summary>
        /// RC paid by coverage and subcoverage, keyed by supplement number plus one.
        /// </summary>
        private SysSortedList<int, BreakdownByTwoIDs> _rcPaidBeforeSup;
        /// <summary>
        /// RC paid by coverage, keyed by supplement number plus one.
        /// </summary>
        private SysSortedList<int, BreakdownByIdDoubleVal> _rcPaidBeforeSupCov;

        /// <summary>
        /// Not payment dists - payments of an advance class.
        /// </summary>
        [NotNull]
        private BreakdownByIdDoubleVal _advancesPaid = new BreakdownByIdDoubleVal();

        /// <summary>
        /// Letter of undertakings.
        /// </summary>
        [NotNull]
        private BreakdownByIdDoubleVal _louPaid = new BreakdownByIdDoubleVal();

        /// <summary>
        /// Non-LOU is not necessarily the same as combination of RC and ACV,
        /// since advances and letters of undertakings must be considered.
        /// </summary>
        [NotNull]
        private BreakdownByTwoIDs _nonLOUPaid = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _nonLOUPaidCov = new BreakdownByIdDoubleVal();
        /// <summary>
        /// The total Indemnity costs (RC/ACV/Advance/LOU);
        /// </summary>
        [NotNull]
        private BreakdownByIdDoubleVal _totalIndemnityCost = new BreakdownByIdDoubleVal();

        [NotNull]
        private BreakdownByTwoIDs _baseAmount = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _bsc = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _addons = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _salesTax = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _replacementCost = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _recoverableDepreciation = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _nonRecoverableDepreciation = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _depreciation = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _acvItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _salvageInsuredItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _salvageOtherItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _salvageTotalItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _adjustedTotal = new BreakdownByTwoIDs();

        // ReSharper restore UnusedField.Compiler
        [NotNull]
        private BreakdownByTwoIDs _arc = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _effectiveARC = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbEstimatedTotal = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbPaid = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbPreviouslyPaid = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbEstimatedRemaining = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbDeferredPayment = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbCurrentPayment = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbPaidOfDeletedItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbPaidOfDeletedItemsSup = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcbPaidItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _acvCreditItems = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _acvCreditItemsCurSup = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcBenPendGrouped = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _rcBenPendUnGrouped = new BreakdownByTwoIDs();

        [NotNull]
        private BreakdownByTwoIDs _singleLimitAdjRC = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _singleLimitAdjRCRem = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _directReplacement = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _insuredsAmountOwedForReplacement = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _singleLimitReducedRC = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _singleLimitReducedRCRem = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _numItemActs = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByIdDoubleVal _actsWithRemaining = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByIdDoubleVal _numActOverrides = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByIdDoubleVal _actOverrideAmt = new BreakdownByIdDoubleVal();

        #endregion // PaymentDist fields

        #region CoverageInfo fields

        /// <summary>
        /// Gathers ACV values for combos of Coverage IDs and Sub IDs.
        /// </summary>
        [NotNull]
        private BreakdownByTwoIDs _acv = new BreakdownByTwoIDs();
        /// <summary>
        /// Gathers AdjACVSet values for combos of Coverage IDs and Sub IDs.
        /// </summary>
        [NotNull]
        private BreakdownByTwoIDs _adjACVSet = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _adjACVSetNoDeduct = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _adjACVSetCov = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByTwoIDs _salvageInsured = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _salvageOther = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _salvageTotal = new BreakdownByTwoIDs();
        /// <summary>
        /// Outstanding ACV settlement for combos of Coverage IDs and Sub IDs.
        /// </summary>
        [NotNull]
        private BreakdownByTwoIDs _outACVSet = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByTwoIDs _outACVSetOld = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _outACVSetCov = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByTwoIDs _rcBenPend = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _rcBenPendCov = new BreakdownByIdDoubleVal();
        [NotNull] // This will not accommodate for the ACV Settlement or Overpaid amounts, it is JUST for what is over the limit.
        private BreakdownByIdDoubleVal _rcBenPendCovIgnoreACV = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByTwoIDs _rcBenRem = new BreakdownByTwoIDs();
        [NotNull]
        private BreakdownByIdDoubleVal _rcBenRemCov = new BreakdownByIdDoubleVal();

        [NotNull]
        private BreakdownByIdDoubleVal _totalPaymentPending = new BreakdownByIdDoubleVal();
        [NotNull]
        private BreakdownByTwoIDs _overpayment = new BreakdownByTwoIDs();
        #endregion // CoverageInfo fields


        [NotNull]
        private readonly EstData _estData;
        private readonly PaymentTrackerDoc _ptDoc;

        private readonly bool _affd;

        private readonly bool _applyLimits;

        private readonly int _louCov;

        private readonly bool _isSnapshot;

        private PTCoverageList _coverageList;
        /// <summary>
        /// Key is CoverageID, value is SubCoverageIDs.
        /// </summary>
        private SysSortedList<int, List<int>> _usedCovs;
        /// <summary>
        /// Cache per loop - key is paymentDoc Index.
        /// </summary>
        private SysSortedList<int, WorksheetAmounts> _snapshotAmounts;

        private PTBenefitsWithinCoverage _ptBenefitsWithinCoverageItems;

        private readonly bool _d50982;

        private readonly bool _d79414;

        private readonly bool _28Reprice;

        private readonly bool _isBraveBex;
        #endregion // Private Variables

        private bool _accumulated;
    }
}
