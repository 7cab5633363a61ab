using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;

using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Pricelist.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
	/// <summary>
	/// Holds all accumulated totals for one payment tracker document; a non-snapshot instance also
	/// owns one child instance per non-voided payment, built over that payment's snapshot document.
	/// </summary>
	public class WorksheetAmounts
	{
		/// <summary>
		/// Order matters: items need the single-item limit maps built from the estimate, aggregate
		/// values read the RC-paid-before-supplement buckets filled from payments plus the item
		/// totals, and coverage info reads everything before it. Calling it again discards all
		/// earlier results, snapshot children included, and rebuilds them. _accumulated is set only
		/// after every step has finished, so an exception leaves it false and AccumulateIfNecessary
		/// will try again.
		/// </summary>
		public void Accumulate()
		{
			ResetAllValues();
			GetEstimateCovs();
			AccumulateEstimateValues();
			AccumulatePayments();
			AccumulateItemTotals();
			AccumulateAggregateValues();
			AccumulateCovInfo();

			this._accumulated = true;
		}

		/// <summary>
		/// Used for snapshot children so each is accumulated once, on first request through
		/// GetAmountsForPayment.
		/// </summary>
		public void AccumulateIfNecessary()
		{
			if (!this._accumulated)
			{
				Accumulate();
			}
		}

		/// <summary>
		/// Builds the per-item limit maps that AccumulateItemTotals and
		/// AddTotalAndSingleLimitOverage read later. Both are plain dictionaries filled with Add,
		/// so a coverage or sub-limit ID that appears twice throws ArgumentException;
		/// ResetEstimateValues must run first for the same reason.
		/// </summary>
		void AccumulateEstimateValues()
		{
			foreach (ICoverageDoc cov in this._estData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(true))
			{
				int covID = cov.ID;
				// Additional coverages can optionally have single item limits
				if (cov.IsAdditionalCoverage() &&
						!SysMath.IsZeroOrNegative(cov.AdditionalCoverageSingleItemLimit))
				{
					// Only additional coverages with a positive single-item limit get an entry;
					// later code treats the presence of this key as the sign that coverage-level
					// items are checked against a single limit.
					this._covSingleItemLimits.Add(covID, cov.AdditionalCoverageSingleItemLimit);
				}

				// Every coverage gets a sub map, even with no sub-limits, so AccumulateItemTotals
				// can tell a known coverage from an unknown one.
				this._subCovSingleItemLimits.Add(covID, new Dictionary<int, double>());
				foreach (ISubLimitDoc sub in cov.SubLimits.Items)
				{
					int subCovID = sub.ID;
					// Loss of use additional coverages (without single item limits) have all of their items pulled from the agg limit
					if (SysMath.CompareDoubles(sub.SingleAmount, sub.AggregateAmount) >= 0 &&
							SysMath.CompareDoubles(sub.AggregateAmount, 0) > 0)
					{
						// A sub-limit whose single amount is at least its positive aggregate is
						// stored as 0, which turns the single-item check off for it. Example:
						// single 1000 with aggregate 500 stores 0; single 100 with aggregate 500
						// stores 100; single 100 with aggregate 0 also stores 100.
						this._subCovSingleItemLimits[covID].Add(subCovID, 0);
					}
					else
					{
						this._subCovSingleItemLimits[covID].Add(subCovID, sub.SingleAmount);
					}
				}
			}
		}

		/// <summary>
		/// Runs in two passes over the payment list. The first pass, in list order, skips voided
		/// payments, builds snapshot children and routes each payment by type into advances,
		/// loss-of-use or the per-distribution totals. The second pass runs only with _affd set and
		/// adds back ACV amounts that the first pass left out.
		/// </summary>
		void AccumulatePayments()
		{
			IPTPaymentsDoc pmts = this._ptDoc.Payments;

			// curPmtIdx is the payment's position in the full list, voided payments included, so
			// snapshot keys match the indices GetAmountsForPayment is later asked for.
			int curPmtIdx = -1;

			// Get RC totals by cov
			foreach (IPTPaymentDoc pmt in pmts.Items)
			{
				curPmtIdx++;

				// Skip voided
				if (pmt.Voided)
				{
					continue;
				}

				// Make snapshot
				if (!this._isSnapshot)
				{
					// Children are built with isSnapshot true, so they never build children of
					// their own and the nesting stops at one level. Each child shares the estimate
					// data, flags and loss-of-use coverage but reads its own payment tracker
					// snapshot.
					this._snapshotAmounts.Add(curPmtIdx, new WorksheetAmounts(this._estData, pmt.PaymentTrackerSnapShot, this._affd, this._louCov,
							true, this._isBraveBex, this._isSolveLio));
				}

				switch (pmt.PaymentType)
				{
					case PTPaymentType.Advanced:
						// Advance distributions go into advances, non-loss-of-use paid and total
						// indemnity at coverage level only; their sub-distributions are not read,
						// so advances never reach per-sub breakdowns or _usedCovs.
						foreach (IPTPaymentDistDoc pmtDist in pmt.PTPaymentDists.Items)
						{
							this._advancesPaid.Add(pmtDist.CoverageID, pmtDist.Amount);
							this._nonLOUPaidCov.Add(pmtDist.CoverageID, pmtDist.Amount);
							this._totalIndemnityCost.Add(pmtDist.CoverageID, pmtDist.Amount);
						}
						break;

					case PTPaymentType.LossOfUse:
						// Loss-of-use payments are booked in full against the coverage ID given to
						// the constructor, whatever coverages the payment's distributions name.
						this._louPaid.Add(this._louCov, pmt.GetAmount());
						this._totalIndemnityCost.Add(this._louCov, pmt.GetAmount());
						break;

					default:
						// Every other type goes through the distribution walk with RC and totals
						// on; ACV is accumulated here only when _affd is off, since with _affd on
						// the second pass decides which ACV counts.
						AccumulateAmountsFromPaymentDists(pmt, curPmtIdx, !this._affd, true, true);
						break;
				}
			}

			// Count deductible absorption on supplements (attorney fee disallowed)
			if (this._affd)
			{
				// Walks payments newest first. pastSup becomes true at the first payment from an
				// earlier supplement, or after the newest ACV_RCDeferred payment that carries ACV,
				// and that payment itself is left out. Example: with SupplementNum 1, payment 1
				// (supplement 1, has ACV) only sets pastSup, then payment 0 (supplement 0) has its
				// ACV accumulated. The supplement check runs before the void check, so a voided
				// payment can still set pastSup.
				int curSup = this._ptDoc.SupplementNum;
				bool pastSup = false;
				// Starting at Count and decrementing before use gives the same indices as the
				// first pass.
				curPmtIdx = pmts.Items.Count;
				foreach (IPTPaymentDoc pmt in ((IEnumerable<IPTPaymentDoc>)pmts.Items).Reverse())
				{
					curPmtIdx--;
					if (pmt.SupplementNum < curSup)
					{
						pastSup = true;
					}

					if (pmt.Voided)
					{
						continue;
					}

					if (pmt.PaymentType == PTPaymentType.ACV_RCDeferred)
					{
						if (pastSup || !pmt.HasACV())
						{
							// Only ACV is accumulated here; RC and totals for these payments were
							// already counted in the first pass.
							AccumulateAmountsFromPaymentDists(pmt, curPmtIdx, true, false, false);
						}
						else
						{
							pastSup = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one payment's distributions into the ACV, RC and non-loss-of-use breakdowns, each
		/// part switched by its flag, and records every coverage and sub-coverage it touches in
		/// _usedCovs. Amounts are booked on the coverage row (sub 0) and then moved to each
		/// sub-distribution's row, so sub 0 ends up holding only what no sub claimed. Example: a
		/// distribution with ACV 500 whose one sub-distribution for sub 3 has ACV 200 leaves 300 on
		/// sub 0 and 200 on sub 3.
		/// </summary>
		void AccumulateAmountsFromPaymentDists(IPTPaymentDoc payment, int pmtIdx, bool accumACV, bool accumRC, bool accumTotals)
		{
			// Supplement keys are shifted by one, so payments on supplement 0 land under key 1;
			// GetRCPaidBeforeSup loops down to key 1 and relies on this.
			int suppNum = payment.SupplementNum + 1;

			// First Payment Before Supplement
			if (!this._rcPaidBeforeSup.ContainsKey(suppNum))
			{
				this._rcPaidBeforeSup.Add(suppNum, new BreakdownByTwoIDs());
			}
			if (!this._rcPaidBeforeSupCov.ContainsKey(suppNum))
			{
				this._rcPaidBeforeSupCov.Add(suppNum, new BreakdownByIdDoubleVal());
			}

			foreach (IPTPaymentDistDoc pmtDist in payment.PTPaymentDists.Items)
			{
				// The snapshot child for this payment's index, or null on a snapshot instance,
				// which has no children; it supplies the credit-item ACV as it stood at that
				// payment.
				WorksheetAmounts wa = this.GetAmountsForPayment(pmtIdx);
				int covID = pmtDist.CoverageID;

				// Get deferred amount first, as it is needed for sub-cov deferred calcs
				double defer = pmtDist.Deferred;
				// Get ACV totals by cov
				if (accumACV)
				{
					this._acvPaid.Add(covID, 0, pmtDist.GetACVAmount());
					this._acvPaidCov.Add(covID, pmtDist.GetACVAmount());
				}
				// Get RC totals by cov
				if (accumRC)
				{
					// Under _d50982 the coverage row of _rcPaid takes the whole deferred amount
					// here and loses each sub's share below; otherwise _rcPaid only receives
					// per-sub amounts.
					if(this._d50982)
					{
						this._rcPaid.Add(covID, 0, defer);
						this._rcPaidBeforeSup[suppNum].Add(covID, 0, defer);
					}
					// _rcPaidSup is keyed by the payment's own supplement number, unlike the
					// before-supplement buckets, which use the shifted key.
					this._rcPaidSup.Add(covID, payment.SupplementNum, defer);
					this._rcPaidCov.Add(covID, defer);
					this._rcPaidBeforeSupCov[suppNum].Add(covID, defer);
				}

				if (!this._usedCovs.ContainsKey(covID))
				{
					this._usedCovs.Add(covID, new List<int>());
				}

				foreach (IPTPaymentSubDistDoc subDist in pmtDist.PTPaymentSubDists.Items)
				{
					int subCovID = subDist.SubCoverageID;

					// ACV
					if (accumACV)
					{
						this._acvPaid.Add(covID, 0, -subDist.GetACVAmount());
						this._acvPaid.Add(covID, subCovID, subDist.GetACVAmount());
					}
					// RC
					if (accumRC)
					{
						double indemDefered = subDist.Deferred;
						// Credit-item totals only ever receive negative ACVs (see
						// AccumulateItemTotals), so subtracting them raises paidACV; only a sub
						// ACV more negative than the snapshot's credits lowers the deferred
						// amount. Example: sub ACV -80 with snapshot credits -30 gives paidACV
						// -50, so a deferred 200 becomes 150.
						double paidACV = subDist.GetACVAmount() - ((wa == null) ? 0 : wa.GetTotalACVOfCreditItems(covID, subCovID, false));
						if (SysMath.CompareDoubles(paidACV, 0) < 0)
						{
							indemDefered += paidACV;
						}

						//
						// Note:  The PTPaymentSubDist.Deferred should be calculated in the Project Level
						// by summing all the existing ACV on the estimate.
						// For now we are manually adjusting it with the RCB Credits on this level.
						// Once the Project Level supports RCB Credits,
						// we should re-work this logic
						//
						if(this._d50982)
						{
							this._rcPaid.Add(covID, 0, -indemDefered);
							this._rcPaidBeforeSup[suppNum].Add(covID, 0, -indemDefered);
						}
						// The adjusted deferred amount is moved from the coverage row to the sub
						// row when _d50982 is set, and only added to the sub row otherwise, in
						// both the running total and the before-supplement bucket.
						this._rcPaid.Add(covID, subCovID, indemDefered);
						this._rcPaidBeforeSup[suppNum].Add(covID, subCovID, indemDefered);
					}
					// Totals
					if (accumTotals)
					{
						this._nonLOUPaid.Add(covID, subCovID, subDist.Amount);
					}
					if (!this._usedCovs[covID].Contains(subCovID))
					{
						this._usedCovs[covID].Add(subCovID);
					}
				}

				if (accumTotals)
				{
					this._nonLOUPaidCov.Add(covID, pmtDist.Amount);
					this._totalIndemnityCost.Add(covID, pmtDist.Amount);
				}
			}
		}

		/// <summary>
		/// Walks every worksheet header, item and item activity and adds its amounts into the item
		/// breakdowns keyed by coverage and sub-coverage, along with counts, RCB overpayment,
		/// single-item-limit reductions and SF estimate totals. Deleted activities only add their
		/// RCB paid. It writes back to the document: items on coverage 0 move to coverage 1 and
		/// unknown sub-coverages are cleared to 0. It also clears and refills the
		/// benefits-within-coverage item list.
		/// </summary>
		void AccumulateItemTotals()
		{
			// lumpSalvageApplied is true for the LineItemsSum option and salvageRetention is
			// non-zero only for LumpSum; both only matter when _28Reprice is set.
			bool lumpSalvageApplied = this._estData.Estimate.Prm.SalvageOption == SalvageOptionEnum.LineItemsSum;
			int salCovID = this._estData.Estimate.Prm.SalvageCoverageID;
			double salvageRetention = this._estData.Estimate.Prm.SalvageOption == SalvageOptionEnum.LumpSum ? this._estData.Estimate.Prm.SalvageRetention : 0;

			this._ptBenefitsWithinCoverageItems.Clear();
			foreach (IPTHeaderDoc hdr in this._ptDoc.Worksheet.Items)
			{
				foreach (IPTItemDoc pti in hdr.Items)
				{
					// Coverage 0 is rewritten to 1 on the document item itself, so the change
					// persists beyond this accumulation.
					if (pti.CoverageID == 0)
					{
						pti.CoverageID = 1;
					}
					int covID = pti.CoverageID;

					int subCovID = pti.SubCoverage;
					double dbl;
					// A sub-coverage the coverage's sub-limit map doesn't know is cleared on the
					// item and treated as 0. A coverage absent from the map keeps its sub-coverage
					// unchanged, since the first ContainsKey check fails.
					if (subCovID > 0 && this._subCovSingleItemLimits.ContainsKey(covID) &&
							!this._subCovSingleItemLimits[covID].TryGetValue(subCovID, out dbl))
					{
						pti.SubCoverage = 0;
						subCovID = 0;
					}

					// Add the monies for each activity, while accumulating
					//  Estimate amounts and RCB accumulation
					foreach (IPTItemActDoc pta in pti.Items)
					{
						double rcbPaid = pta.RCBPaid;
						int suppNum = pta.SupplementNum;
						double rcbCurPmt = pta.RCBCurrentPayment;

						// Deleted activities count their RCB paid as paid on deleted items, both
						// by sub-coverage and by supplement, and add nothing else apart from
						// _rcbPaidItems below.
						if (pta.Deleted)
						{
							this._rcbPaidOfDeletedItems.Add(covID, subCovID, rcbPaid);
							this._rcbPaidOfDeletedItemsSup.Add(covID, suppNum, rcbPaid);
						}
						else
						{
							double rcItem = pta.GetReplacementCost();
							double recDepreciation = pta.RecDepreciation;
							double acv = pta.GetACV();
							double ARC = pta.ARC ?? 0;
							int grReceiptID = pta.GroupReceiptID;
							// One entry per non-deleted activity; Grouped is true whenever the
							// activity has a group receipt ID of 0 or more.
							PTBenefitsWithinCoverageItem ptBenCovItem = new PTBenefitsWithinCoverageItem
							{
								CoverageID = covID,
								SubCoverageID = subCovID,
								ReplacementCost = rcItem,
								RecoverableDepreciation = recDepreciation,
								ACV = acv,
								ActualReplacementCost = ARC,
								Grouped = (grReceiptID >= 0)
							};
							this._ptBenefitsWithinCoverageItems.Add(ptBenCovItem);
							this._baseAmount.Add(covID, subCovID, pta.BaseAmount);
							this._bsc.Add(covID, subCovID, pta.BSCAmount);
							this._addons.Add(covID, subCovID, pta.GetAddons());
							this._salesTax.Add(covID, subCovID, pta.GetSalesTax());
							this._replacementCost.Add(covID, subCovID, rcItem);
							this._recoverableDepreciation.Add(covID, subCovID, recDepreciation);
							this._nonRecoverableDepreciation.Add(covID, subCovID, pta.NonRecDepreciation);
							this._depreciation.Add(covID, subCovID, pta.Depreciation());
							this._acvItems.Add(covID, subCovID, acv);
							// With _28Reprice and LineItemsSum, item salvage is summed as usual;
							// otherwise only the salvage coverage gets its sub 0 row set to the
							// lump-sum retention, replaced rather than added on each of its
							// activities, and other coverages get no insured salvage. Without
							// _28Reprice every item's salvage is summed.
							if (this._28Reprice)
							{
								if (lumpSalvageApplied)
								{
									this._salvageInsuredItems.Add(covID, subCovID, pta.SalvageInsured);
								}
								else if (covID == salCovID)
								{
									this._salvageInsuredItems.Set(covID, 0, salvageRetention);
								}
							}
							else
							{
								this._salvageInsuredItems.Add(covID, subCovID, pta.SalvageInsured);
							}
							this._salvageOtherItems.Add(covID, subCovID, pta.SalvageOther);
							this._salvageTotalItems.Add(covID, subCovID, pta.SalvageTotal());
							this._adjustedTotal.Add(covID, subCovID, pta.AdjustedTotal());

							// RCB Totals
							this._ptDoc.GetRecDepreciationCount++;
							// The document's GetRecDepreciationCount is raised just before the
							// estimated-remaining call and lowered right after, so it returns to
							// its earlier value once the call completes.
							double rcbEstRemaining = pta.RCBEstimatedRemaining(this._ptDoc, pti);
							this._ptDoc.GetRecDepreciationCount--;
							double rcbDefPmt = pta.GetRCBDeferredPayment(this._ptDoc);
							double rcbEstTot = recDepreciation;

							// Accumulate RCB Totals
							if (pta.IsDirectReplacement)
							{
								this._directReplacement.Add(covID, subCovID, rcItem);
								this._rcbPaidOfDeletedItems.Add(covID, subCovID, rcbPaid);
								this._rcbPaidOfDeletedItemsSup.Add(covID, suppNum, rcbPaid);
							}
							else
							{
								this._arc.Add(covID, subCovID, ARC);
								this._effectiveARC.Add(covID, subCovID, pta.GetEffectiveARC());
								this._rcbEstimatedTotal.Add(covID, subCovID, rcbEstTot);
								this._rcbPaid.Add(covID, subCovID, rcbPaid);
								this._rcbPreviouslyPaid.Add(covID, subCovID, pta.RCBPreviouslyPaid);
								this._rcbEstimatedRemaining.Add(covID, subCovID, rcbEstRemaining);
								this._rcbDeferredPayment.Add(covID, subCovID, rcbDefPmt);
								// Deferred payments are split by whether the activity belongs to a
								// group receipt (ID 0 or more) or not.
								if (grReceiptID < 0)
								{
									this._rcBenPendUnGrouped.Add(covID, subCovID, rcbDefPmt);
								}
								else
								{
									this._rcBenPendGrouped.Add(covID, subCovID, rcbDefPmt);
								}
								this._rcbCurrentPayment.Add(covID, subCovID, rcbCurPmt);
								// Negative ACV marks a credit item. Only the drop since the last
								// supplement goes into the current-supplement credits. Example:
								// ACV -50 against ACV at last supplement -20 adds -30; ACV -10
								// against -20 adds nothing.
								if (SysMath.CompareDoubles(acv, 0) < 0)
								{
									this._acvCreditItems.Add(covID, subCovID, acv);
									double prevACV = pta.ACVAtLastSupplement;
									if (SysMath.CompareDoubles(acv, prevACV) < 0)
									{
										this._acvCreditItemsCurSup.Add(covID, subCovID, acv - prevACV);
									}
								}
								else if (subCovID > 0 || this._covSingleItemLimits.ContainsKey(covID))
								{
									// Non-credit activities on a sub-coverage, or on a coverage
									// with a single-item limit, get their deferred and
									// estimated-remaining RCB trimmed to the per-unit limit. With
									// _applyLimits off the limit stays 0 and both adjusters return
									// the amounts untouched with no reduction.
									double singleLimit = 0;
									if (this._applyLimits)
									{
										singleLimit = (subCovID > 0) ? this._subCovSingleItemLimits[covID][subCovID] : this._covSingleItemLimits[covID];
									}
									double reduction;
									this._singleLimitAdjRC.Add(covID, subCovID, this.GetAdjustedRCBDeferredAmount(pta, singleLimit, out reduction));
									this._singleLimitReducedRC.Add(covID, subCovID, reduction);
									this._singleLimitAdjRCRem.Add(covID, subCovID, this.GetAdjustedRCBEstimatedRemaining(pta, singleLimit, out reduction));
									this._singleLimitReducedRCRem.Add(covID, subCovID, reduction);
								}
								// RCB overpayment is the part of ACV plus RCB paid above ARC,
								// capped at RCB paid, lowered by a negative receipt rounding
								// difference and floored at 0. Example: ACV 600, RCB paid 300 and
								// ARC 800 give 100; a rounding difference of -0.02 makes it 99.98,
								// while a positive difference leaves 100.
								if (!SysMath.IsZeroOrNegative(rcbPaid) && !SysMath.IsZeroOrNegative(ARC) &&
										SysMath.CompareDoubles(acv + rcbPaid, ARC) > 0)
								{
									double rcbOverpay = acv + rcbPaid - ARC;
									if (rcbOverpay > rcbPaid)
									{
										rcbOverpay = rcbPaid;
									}
									//RecDep Rounding
									double recDiff = pta.CalculateReceiptRoundingDiff();
									rcbOverpay = SysMath.AtLeastZero(Math.Min(rcbOverpay, rcbOverpay + recDiff));
									this._rcbOverpayment.Add(covID, subCovID, rcbOverpay);
								}
							}
							// accumulate number of item activities
							this._numItemActs.Add(covID, 1);
							// accumulate number of item activities with remaining deferred pmt
							if (pta.RCBDeferredPaymentOverwritten || this._ptDoc.PayActRepCost)
							{
								// Only when the deferred payment was overwritten on the activity
								// or the document pays actual replacement cost: paid plus deferred
								// RCB above recoverable depreciation counts as an override.
								// Example: recoverable depreciation 400, paid 300 and deferred 150
								// add one override and 50 to the override amount.
								if (SysMath.CompareDoubles(rcbPaid + rcbDefPmt, rcbEstTot) > 0)
								{
									this._numActOverrides.Add(covID, 1);
									this._actOverrideAmt.Add(covID, rcbPaid + rcbDefPmt - rcbEstTot);
								}
							}
							// Counts activities that still have estimated RCB remaining above 0.
							if (SysMath.CompareDoubles(rcbEstRemaining, 0) > 0)
							{
								this._actsWithRemaining.Add(covID, 1);
							}

							// Accumulate partial actitivies
							if (pta.IsPartial)
							{
								// Partial activities with receipts credit each receipt's allowed
								// amount, then the unreceipted quantity at the estimate's unit
								// cost. Example: quantity 10 and RC 1000 give 100 per unit;
								// receipts for 4 units leave 6 units crediting 600. A quantity of
								// 0 or less makes the unit cost 0.
								if (pta.Receipts.Items.Count > 0)
								{
									double qty = pta.Quantity;
									double cost = 0;
									if (qty > 0)
									{
										// Cost from (possible change in) estimate
										cost = rcItem / qty;
									}

									double totQtyRec = 0;
									foreach (IPTReceiptDoc rec in pta.Receipts.Items)
									{
										double totalCreditQty = pta.GetTotalAllowed(pta.Receipts, rec, this._ptDoc);
										totQtyRec += rec.Qty;
										this.AddTotalAndSingleLimitOverage(covID, subCovID, totalCreditQty, rec.Qty);
									}
									double remainingQty = qty - totQtyRec;
									double extraCredit = remainingQty * cost;
									this.AddTotalAndSingleLimitOverage(covID, subCovID, extraCredit, remainingQty);
								}
								else if (SysMath.CompareDoubles(rcItem, ARC) > 0)
								{
									// Partial activities without receipts credit full RC when RC
									// exceeds ARC, otherwise ACV plus deferred plus paid RCB.
									AddTotalAndSingleLimitOverage(covID, subCovID, rcItem, pta.Quantity);
								}
								else
								{
									double credited = acv + pta.GetRCBDeferredPayment(this._ptDoc) + pta.RCBPaid;
									this.AddTotalAndSingleLimitOverage(covID, subCovID, credited, pta.Quantity);
								}
							}
							// Otherwise Complete Activities
							else if (SysMath.CompareDoubles(pta.NonRecDepreciation, 0) > 0 ||
									SysMath.CompareDoubles(ARC, 0) == 0)
							{
								// Allow Original Estimate
								this.AddTotalAndSingleLimitOverage(covID, subCovID, rcItem, pta.Quantity);
							}
							// Test Calc
							else if (SysMath.CompareDoubles(ARC, 0) > 0)
							{
								// Complete activities with positive ARC and no non-recoverable
								// depreciation credit ACV plus deferred plus paid RCB when ARC is
								// at least ACV, otherwise just ACV. With negative ARC and no
								// non-recoverable depreciation nothing reaches the SF totals.
								if (SysMath.CompareDoubles(ARC, acv) >= 0)
								{
									double credited = acv + pta.GetRCBDeferredPayment(this._ptDoc) + pta.RCBPaid;
									this.AddTotalAndSingleLimitOverage(covID, subCovID, credited, pta.Quantity);
								}
								else
								{
									this.AddTotalAndSingleLimitOverage(covID, subCovID, acv, pta.Quantity);
								}
							}
						}
						// Applies to deleted and non-deleted activities alike: RCB paid excluding
						// the current payment.
						this._rcbPaidItems.Add(covID, subCovID, rcbPaid - rcbCurPmt);

						// Count items that are on supplements
						if (pta.Show() || !this._isBraveBex)
						{
							// Activities are recorded as used for their coverage and sub-coverage
							// when shown, or always when _isBraveBex is off.
							if (!this._usedCovs.ContainsKey(covID))
							{
								this._usedCovs.Add(covID, new List<int>());
							}
							if (!this._usedCovs[covID].Contains(subCovID))
							{
								this._usedCovs[covID].Add(subCovID);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds a credited amount to the SF estimate total and, where a single-item limit applies,
		/// records the part above the limit times quantity as an overage. Example: a per-item limit
		/// of 100 with quantity 3 gives 300, so an amount of 350 records 50. A zero limit, as in
		/// every case with _applyLimits off, records no overage.
		/// </summary>
		public void AddTotalAndSingleLimitOverage(int covID, int subCovID, double amount, double qty)
		{
			this._sfEstimateTotal.Add(covID, subCovID, amount);
			if (subCovID > 0 || this._covSingleItemLimits.ContainsKey(covID))
			{
				double singleLimit = 0;
				if (this._applyLimits)
				{
					singleLimit = (subCovID > 0) ? this._subCovSingleItemLimits[covID][subCovID] : this._covSingleItemLimits[covID];
					singleLimit *= qty;
				}
				if (SysMath.CompareDoubles(singleLimit, 0) > 0 && SysMath.CompareDoubles(singleLimit, amount) < 0)
				{
					double overage = amount - singleLimit;
					this._sfOverSingleLimit.Add(covID, subCovID, overage);
				}
			}
		}

		/// <summary>
		/// Trims the activity's RCB deferred payment so ACV plus paid plus deferred stays within
		/// singleLimit per unit, returning the trimmed amount and putting the cut in reduction.
		/// Example: ACV 300, paid 100, deferred 200, quantity 2 and limit 250 give (600/2 - 250) x
		/// 2 = 100 over, so 100 is returned and reduction is 100. If the excess reaches the
		/// deferred amount, all of it is cut and 0 is returned. A zero limit or zero quantity
		/// leaves the amount untouched.
		/// </summary>
		double GetAdjustedRCBDeferredAmount(IPTItemActDoc act, double singleLimit, out double reduction)
		{
			reduction = 0;
			if (SysMath.CompareDoubles(singleLimit, 0) == 0 ||
					SysMath.CompareDoubles(act.Quantity, 0) == 0)
			{
				return act.GetRCBDeferredPayment(this._ptDoc);
			}

			double deferred = act.GetRCBDeferredPayment(this._ptDoc);
			double singleLimitDeterminingFactor = ((act.GetACV() + act.RCBPaid + deferred) / act.Quantity - singleLimit) * act.Quantity;

			if (SysMath.CompareDoubles(singleLimitDeterminingFactor, 0) > 0)
			{
				if (SysMath.CompareDoubles(deferred, singleLimitDeterminingFactor) > 0)
				{
					reduction = SysMath.Round(singleLimitDeterminingFactor, 2);
					return SysMath.Round(deferred - singleLimitDeterminingFactor, 2);
				}
				else
				{
					reduction = deferred;
					return 0;
				}
			}
			return deferred;
		}

		/// <summary>
		/// Same trimming as GetAdjustedRCBDeferredAmount, but deferred and estimated remaining both
		/// count against the limit and the cut is taken from the remaining amount only.
		/// </summary>
		double GetAdjustedRCBEstimatedRemaining(IPTItemActDoc act, double singleLimit, out double reduction)
		{
			reduction = 0;
			this._ptDoc.GetRecDepreciationCount++;
			IPTItemDoc ptiDoc;
			// The activity and its item are looked up again by ID from the estimate; act is
			// replaced by that lookup, so the rest of the method reads the activity the estimate
			// returns.
			this._estData.Estimate.Get(act.ID, out act, out ptiDoc);
			double rcbEstimatedRemaining = act.RCBEstimatedRemaining(this._ptDoc, ptiDoc);
			this._ptDoc.GetRecDepreciationCount--;
			if (SysMath.CompareDoubles(singleLimit, 0) == 0 ||
					SysMath.CompareDoubles(act.Quantity, 0) == 0)
			{
				return rcbEstimatedRemaining;
			}

			double deferred = act.GetRCBDeferredPayment(this._ptDoc);
			double singleLimitDeterminingFactor = ((act.GetACV() + act.RCBPaid + deferred + rcbEstimatedRemaining) / act.Quantity - singleLimit) * act.Quantity;

			if (SysMath.CompareDoubles(singleLimitDeterminingFactor, 0) > 0)
			{
				if (SysMath.CompareDoubles(rcbEstimatedRemaining, singleLimitDeterminingFactor) > 0)
				{
					reduction = SysMath.Round(singleLimitDeterminingFactor, 2);
					return SysMath.Round(rcbEstimatedRemaining - singleLimitDeterminingFactor, 2);
				}
				else
				{
					reduction = rcbEstimatedRemaining;
					return 0;
				}
			}
			return rcbEstimatedRemaining;
		}

		// Go through Estimate Covs
		void GetEstimateCovs()
		{
			// Seeds _usedCovs with every named coverage in the estimate and each additional
			// coverage tied to it, with empty sub lists, so coverages without items or payments
			// still get coverage info. Existing entries are kept, so a second call adds nothing
			// already present.
			ICoveragesDoc covs = this._estData.Estimate.Adm.CoverageLossInfo.Coverages;

			foreach (ICoverageDoc cov in covs.GetList(false))
			{
				if (cov.Name.Length > 0)
				{
					int covID = cov.ID;
					if (!this._usedCovs.ContainsKey(covID))
					{
						this._usedCovs.Add(covID, new List<int>());
					}

					foreach (int addCovID in covs.GetAdditionalCoverageIDs(covID))
					{
						if (!this._usedCovs.ContainsKey(addCovID))
						{
							this._usedCovs.Add(addCovID, new List<int>());
						}
					}
				}
			}
		}

		void AccumulateCovInfo()
		{
			// If nothing was recorded at all, the estimate's coverages are seeded again before any
			// coverage info is built.
			if (this._usedCovs.Count == 0)
			{
				GetEstimateCovs();
			}

			// The order is required: deductible absorption feeds outstanding settlement and RCB
			// pending; coverage infos must exist before the later loops walk them; RCB pending
			// reads the outstanding settlement and the applied deductibles recorded with it; total
			// payment reads both.
			AccumDedAbsorbed();
			CreatePTCovInfos();
			AccumOutstandingACVSettlement();
			AccumRCBDeferredPayment();
			this.AccumSFOverage();
			this.AccumTotalPayment();
		}

		/// <summary>
		/// With limits applied, spreads each coverage's positive deductible over its sub-limits in
		/// sub-limit order, each sub absorbing up to its positive excess ACV. Example: deductible
		/// 500 with subs whose excess is 200 and 400 gives 200 to the first and 300 to the second,
		/// and the loop stops once the deductible is used up. Subs without a sub-deductible entry
		/// or with no excess are passed over.
		/// </summary>
		void AccumDedAbsorbed()
		{
			if (!this._applyLimits)
			{
				return;
			}
			foreach (int covID in this._usedCovs.Keys)
			{
				ICoverageDoc cov;
				if (this._estData.Estimate.Get(covID, out cov))
				{
					IPTDeductsDoc dedsDoc = this._ptDoc.Deducts;
					IPTDeductDoc dedDoc = dedsDoc.GetByID(covID);
					if (dedDoc != null)
					{
						double deductible = dedDoc.Deduct;
						if (SysMath.CompareDoubles(deductible, 0) > 0)
						{
							foreach (ISubLimitDoc subDoc in cov.SubLimits.Items)
							{
								int subID = subDoc.ID;
								IPTSubDeductDoc subDedDoc = dedDoc.SubDeductsDoc.GetByID(subID);
								if (subDedDoc != null)
								{
									double excess = subDedDoc.ExcessACV;
									if (SysMath.CompareDoubles(excess, 0) > 0)
									{
										if (SysMath.CompareDoubles(excess, deductible) >= 0)
										{
											this._deductAbsorbedBySubs.Add(covID, subID, deductible);
											break;
										}
										else
										{
											this._deductAbsorbedBySubs.Add(covID, subID, excess);
											deductible -= excess;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one PTCoverageInfo per used coverage the estimate knows, with limits and
		/// already-applied amounts, plus sub-coverage infos for each used sub ID above 0 that has a
		/// sub-limit on the coverage. The finished list is handed to the benefits-within-coverage
		/// items so their pending and remaining totals can see the limits.
		/// </summary>
		void CreatePTCovInfos()
		{
			foreach (int covID in this._usedCovs.Keys)
			{
				// Populate the coverage and subcoverage totals
				PTCoverageInfo covInfo;
				ICoverageDoc cov;
				if (this._estData.Estimate.Get(covID, out cov))
				{
					// The effective limit is factored only when the data provider offers coverage
					// factors and the coverage has one; otherwise it equals the limit.
					bool doesFactorExist = this._estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.CoverageFactor) &&
							cov.DoesFactorExist();
					double limit = this._estData.Estimate.GetPolicyLimitAmount(cov);
					covInfo = new PTCoverageInfo
					{
						_coverageID = covID,
						_coverageName = cov.Name,
						_limit = limit,
						_effectiveLimit = doesFactorExist ? Calculate.CoverageFactoredTotal(limit, cov.Factor) : limit,
						_amountAlreadyApplied = this._directReplacement.GetTotalByLeftID(covID) + this._acvPaidCov.GetAmountByID(covID)
								+ this._advancesPaid.GetAmountByID(covID),
						_amountAlreadyAppliedForDeferred = this._rcPaidCov.GetAmountByID(covID)
					};
					SharedPolicyLimitCovList shared = this._estData.GetCovsSharingPolicyLimitWith(cov);
					if (shared != null)
					{
						covInfo._covsSharingLimit = shared;
						// A shared limit replaces the coverage's own limit for regular coverages,
						// and for additional coverages only when they have no limit of their own.
						if (!cov.IsAdditionalCoverage() || covInfo.NoLimit)
						{
							covInfo._limit = shared.SharedPolicyLimit;
							covInfo._effectiveLimit = doesFactorExist ?
									Calculate.CoverageFactoredTotal(shared.SharedPolicyLimit, cov.Factor) :
									shared.SharedPolicyLimit;
						}
					}

					this._coverageList.Add(covInfo);

					foreach (int subCovID in this._usedCovs[covID])
					{
						// Add to subCoverage if populated
						if (subCovID > 0)
						{
							ISubLimitDoc sub = cov.SubLimits.GetByID(subCovID);
							if (sub != null)
							{
								PTSubCoverageInfo subCovInfo = new PTSubCoverageInfo
								{
									_subCoverageID = subCovID,
									_subCoverageName = sub.Feature,
									_singleLimit = sub.SingleAmount,
									_aggregateLimit = sub.AggregateAmount,
									_amountAlreadyApplied = this._directReplacement.GetAmountByID(covID, subCovID) + this._acvPaid.GetAmountByID(covID, subCovID),
									_amountAlreadyAppliedForDeferred = this._rcPaid.GetAmountByID(covID, subCovID)
								};
								covInfo.Add(subCovInfo);
							}
						}
					}
				}
			}
			this._ptBenefitsWithinCoverageItems.PTCoverageList = this._coverageList;
		}

		/// <summary>
		/// The first pass computes RCB pending for every coverage without regard to those sharing
		/// its limit, so every coverage's _rcBenPend is filled. The second pass recomputes
		/// shared-limit coverages with the other coverages' pending counted against the shared
		/// limit, then fills outstanding deferred on each coverage info and its subs and takes
		/// co-insurance RC out of the sub amounts.
		/// </summary>
		void AccumRCBDeferredPayment()
		{
			int coverageCount = this._coverageList.Count;

			// First RCB deferred payment, also includes RCBs hit up by deductible
			for (int covIdx = 0; covIdx < coverageCount; covIdx++)
			{
				PTCoverageInfo covInfo = this._coverageList.GetNthCoverageInfo(covIdx);
				if (covInfo != null)
				{
					AccumRCBDeferredPayment(covInfo, true);
				}
			}

			// Next RCB deferred payment, covs that share the limit, can any RCBs if the first coverage didn't use it all up
			for (int covIdx = 0; covIdx < coverageCount; covIdx++)
			{
				PTCoverageInfo covInfo = this._coverageList.GetNthCoverageInfo(covIdx);
				if (covInfo != null)
				{
					// First, if this coverage shares its limit with another cov,
					// maybe it's deferred can get bumped up by the other shared cov's deferred pmt
					if (this._applyLimits && covInfo.LimitIsShared && !covInfo.NoLimit)
					{
						AccumRCBDeferredPayment(covInfo, false);
					}

					int covID = covInfo.CoverageID;

					// Without benefits within coverage, outstanding deferred is the coverage's
					// pending computed ignoring ACV; with it, the benefit items' pending less RC
					// already paid.
					if (!this.PTBenefitsWithinCoverage)
					{
						covInfo._outstandingDeferred = this._rcBenPendCovIgnoreACV.GetAmountByID(covID);
					}
					else
					{
						covInfo._outstandingDeferred = this.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covID) - this._rcPaidCov.GetAmountByID(covID);
					}

					double coinsRC = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID).CoInsRC;
					double totalCoverageRC = this._rcBenPend.GetAmountByID(covID, 0);
					// coinsRC is passed by reference first against the coverage-level pending
					// amount and then against each sub in turn, so each call only sees the
					// co-insurance left by earlier ones.
					SysMath.ReduceLargeSetSmallToZero(ref totalCoverageRC, ref coinsRC);

					for (int subIdx = covInfo.SubCoverageCount, i = 0; i < subIdx; ++i)
					{
						PTSubCoverageInfo subCovInfo = covInfo.GetNthSubCoverageInfo(i);
						if (subCovInfo != null)
						{
							if (!this.PTBenefitsWithinCoverage)
							{
								subCovInfo._outstandingDeferred = this._rcBenPend.GetAmountByID(covID, subCovInfo.SubCoverageID);
							}
							else
							{
								subCovInfo._outstandingDeferred = Math.Max(subCovInfo._outstandingDeferred - this._rcbPaid.GetAmountByID(covID, subCovInfo.SubCoverageID), 0);
							}

							if (SysMath.CompareDoubles(subCovInfo._outstandingDeferred, 0) > 0)
							{
								SysMath.ReduceLargeSetSmallToZero(ref subCovInfo._outstandingDeferred, ref coinsRC);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Computes pending and remaining RCB for one coverage. Each sub's pending is its
		/// single-limit-adjusted deferred run through the sub-level limit check; its remaining is
		/// the checked pending-plus-remaining less that pending. The coverage level adds sub 0's
		/// deferred and remaining on top of the subs' sums, checks the totals, and stores on sub 0
		/// only what goes beyond the subs. Example: subs pending 300 and sub 0 deferred 200 give
		/// 500; if the check leaves 450, sub 0 gets 150.
		/// </summary>
		void AccumRCBDeferredPayment(PTCoverageInfo ptCovInfo, bool ignoreDeferredPmtPending)
		{
			int covID = ptCovInfo.CoverageID;
			double totalCoverageRC = 0;
			double totalSubCoverageRC = 0;
			ICoverageDoc cov;

			if (this._estData.Estimate.Get(covID, out cov))
			{
				// Two running copies of the deductible already absorbed by subs, one for pending
				// and one for pending plus remaining, so the two checks don't consume each other's
				// deductible; without _d50982 both start at 0.
				double deductAbsorbed = this._d50982 ? this._deductAbsorbedBySubs.GetTotalByLeftID(covID) : 0;
				double deductAbsorbedCopy = deductAbsorbed;
				foreach (ISubLimitDoc subDoc in cov.SubLimits.Items)
				{
					int subID = subDoc.ID;
					double singleLimitRC = this._singleLimitAdjRC.GetAmountByID(covID, subID);
					double reducedSingleLimitRC = this._singleLimitReducedRC.GetAmountByID(covID, subID);
					double reducedRCCalc = this.GetReducedRC(singleLimitRC, ptCovInfo, subID, reducedSingleLimitRC, ref deductAbsorbed);
					// Set is used so the second pass's per-sub values take the place of the first
					// pass's.
					this._rcBenPend.Set(covID, subID, reducedRCCalc);
					totalCoverageRC += reducedRCCalc;

					double singleLimitRCRem = this._singleLimitAdjRCRem.GetAmountByID(covID, subID);
					double reducedSingleLimitRCRem = this._singleLimitReducedRCRem.GetAmountByID(covID, subID);
					double reducedRCRemCalc = this.GetReducedRC(singleLimitRC + singleLimitRCRem, ptCovInfo, subID, reducedSingleLimitRCRem, ref deductAbsorbedCopy);
					totalSubCoverageRC += SysMath.AtLeastZero(reducedRCRemCalc - reducedRCCalc);

					PTSubCoverageInfo subInfo = ptCovInfo.GetFromSubCoverageID(subID);
					if (subInfo != null && !this.PTBenefitsWithinCoverage)
					{
						subInfo._outstandingDeferred = this._rcBenPend.GetAmountByID(covID, subID);
					}
				}
			}
			double noSubDeferred = totalCoverageRC;
			totalCoverageRC += GetWorksheetDataPiece(PTDataPiece.RCBDeferredPayment, covID, 0);
			double deferredReducedSingleLimitRC = this._singleLimitReducedRC.GetAmountByID(covID, 0);
			// Two coverage-level results: one lets a negative net ACV eat into pending and records
			// co-insurance pending, the other ignores ACV; the remaining calculation below uses
			// the ACV-ignoring form.
			double reducedRCCalcCov = this.GetReducedRC(totalCoverageRC, ptCovInfo, deferredReducedSingleLimitRC, false, ignoreDeferredPmtPending, true, false);
			double reducedRCCalcIgnoreACV = this.GetReducedRC(totalCoverageRC, ptCovInfo, deferredReducedSingleLimitRC, true, ignoreDeferredPmtPending, false, false);
			this._rcBenPend.Set(covID, 0, reducedRCCalcCov - noSubDeferred);
			this._rcBenPendCov.Set(covID, reducedRCCalcCov);
			this._rcBenPendCovIgnoreACV.Set(covID, reducedRCCalcIgnoreACV);

			double noSubRemaining = totalSubCoverageRC;
			totalSubCoverageRC += GetWorksheetDataPiece(PTDataPiece.RCBEstimatedRemaining, covID, 0) + totalCoverageRC;
			double reducedRCRemCalcCov = this.GetReducedRC(totalSubCoverageRC, ptCovInfo, deferredReducedSingleLimitRC + this._singleLimitReducedRCRem.GetAmountByID(covID, 0), true, ignoreDeferredPmtPending, false, true);
			// The sub 0 remaining row and the coverage-level remaining are both floored at 0.
			this._rcBenRem.Set(covID, 0, Math.Max(reducedRCRemCalcCov - noSubRemaining - this._rcBenPend.GetAmountByID(covID, 0), 0));
			this._rcBenRemCov.Set(covID, Math.Max(reducedRCRemCalcCov - reducedRCCalcIgnoreACV, 0));
		}

		/// <summary>
		/// Limits a sub-coverage's RCB amount so settled money plus this amount stays within the
		/// sub's aggregate, using unabsorbed deductible to cover the overshoot first.
		/// deductAbsorbed is a running total shared by reference across a coverage's subs, so
		/// earlier subs use up deductible before later ones. With limits off, an unlimited coverage
		/// or a coverage the estimate lacks, the amount is only rounded.
		/// </summary>
		double GetReducedRC(double amt, PTCoverageInfo ptCovInfo, int subCovID, double reducedSingleLimitRC, ref double deductAbsorbed)
		{
			int covID = ptCovInfo.CoverageID;
			ICoverageDoc cov;

			if (this._applyLimits && !ptCovInfo.NoLimit && this._estData.Estimate.Get(covID, out cov))
			{
				IPTDeductDoc dedDoc = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
				double appliedDeductible = this._dedApplied.GetAmountByID(covID, subCovID);
				// fullyAppliedDeducts keeps the absorbed deductible as it was on entry, for the
				// maximum-credit check after the single-limit give-back.
				double fullyAppliedDeducts = deductAbsorbed;
				if (this._d50982)
				{
					IPTSubDeductDoc subDedDoc = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID).SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);

					double advAndACVAmn = this._directReplacement.GetAmountByID(covID, subCovID) + this._acvPaid.GetAmountByID(covID, subCovID);
					double rcPaid = this._rcPaid.GetAmountByID(covID, subCovID);
					// settled counts everything already committed to the sub: direct replacement,
					// ACV paid, RC paid and outstanding ACV settlement. deductApplied is worksheet
					// ACV plus RCB paid not covered by settled money or the sub's excess ACV,
					// floored at 0.
					double settled = advAndACVAmn + rcPaid + GetOutstandingACVSettlement(covID, subCovID);
					double deductApplied = Math.Max(GetWorksheetDataPiece(PTDataPiece.ACV, covID, subCovID) +
						GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, subCovID) - settled - subDedDoc.ExcessACV, 0);
					double withLim = this._d79414 ?
						settled + amt - GetOverpayment(covID, subCovID) + this._salvageInsuredItems.GetAmountByID(covID, subCovID)
						: settled + amt - GetOverpayment(covID, subCovID);

					ISubLimitDoc sub = cov.SubLimits.GetByID(subCovID);
					if (sub != null)
					{
						// Additional amount limits are treated as having no aggregate here.
						double aggLimit = (sub.IsAdditionalAmountLimit ? 0 : sub.AggregateAmount);
						// Overall Agg Limit (can't be additional amount)
						if (SysMath.CompareDoubles(aggLimit, 0) > 0)
						{
							double availableDeduct = Math.Max(dedDoc.Deduct - deductAbsorbed, 0);
							double availableLimit = Math.Max(appliedDeductible - availableDeduct, 0);
							// limitNetDeduct is how far settled plus the amount passes the
							// aggregate, less any applied deductible beyond what is still free. It
							// is offset in turn by deductible the settled money passes, by
							// deductApplied, and by free deductible; the rest comes off the
							// amount. Example: aggregate 1000, deductible 500, nothing absorbed or
							// applied, settled 900, amount 300: overshoot 200, the free 500 covers
							// it, 200 is absorbed and the amount stays 300; with only 100 free it
							// drops to 200.
							double limitNetDeduct = withLim - (aggLimit - availableLimit);

							if (SysMath.CompareDoubles(limitNetDeduct, 0) > 0)
							{
								double newDeductResolution = Math.Min(settled - (aggLimit - availableLimit), availableDeduct);
								if (SysMath.CompareDoubles(newDeductResolution, 0) > 0)
								{
									if (SysMath.CompareDoubles(newDeductResolution, limitNetDeduct) > 0)
									{
										deductAbsorbed += limitNetDeduct;
										availableDeduct -= limitNetDeduct;
										limitNetDeduct = 0;
									}
									else
									{
										limitNetDeduct -= newDeductResolution;
										deductAbsorbed += newDeductResolution;
										availableDeduct -= newDeductResolution;
									}
								}
								if (SysMath.CompareDoubles(deductApplied, 0) > 0)
								{
									if (SysMath.CompareDoubles(deductApplied, availableDeduct) >= 0)
									{
										deductAbsorbed = dedDoc.Deduct;
										availableDeduct = 0;
									}
									else
									{
										deductAbsorbed += deductApplied;
										availableDeduct -= deductApplied;
									}
								}
								if (SysMath.CompareDoubles(availableDeduct, 0) > 0)
								{
									if (SysMath.CompareDoubles(availableDeduct, limitNetDeduct) > 0)
									{
										deductAbsorbed += limitNetDeduct;
										limitNetDeduct = 0;
									}
									else
									{
										limitNetDeduct -= availableDeduct;
										deductAbsorbed = dedDoc.Deduct;
									}
								}
								amt -= limitNetDeduct;
							}
						}
						// When the single-item limit had cut something, free deductible gives that
						// cut back to the amount, up to the deductible still free, and the result
						// is checked again against the aggregate less applied deductible plus the
						// deductible that was free on entry.
						if (SysMath.CompareDoubles(reducedSingleLimitRC, 0) > 0)
						{
							double availableDeduct = Math.Max(dedDoc.Deduct - deductAbsorbed, 0);
							if (SysMath.CompareDoubles(availableDeduct, 0) > 0)
							{
								if (SysMath.CompareDoubles(availableDeduct, reducedSingleLimitRC) > 0)
								{
									deductAbsorbed += reducedSingleLimitRC;
									amt += reducedSingleLimitRC;
								}
								else
								{
									deductAbsorbed = dedDoc.Deduct;
									amt += availableDeduct;
								}
								if (SysMath.CompareDoubles(aggLimit, 0) > 0)
								{
									double maxCredit = aggLimit - appliedDeductible + (dedDoc.Deduct - fullyAppliedDeducts);
									withLim = this._d79414 ?
										settled + amt - GetOverpayment(covID, subCovID) + this._salvageInsuredItems.GetAmountByID(covID, subCovID) + this._directReplacement.GetAmountByID(covID, subCovID)
										: settled + amt - GetOverpayment(covID, subCovID);
									double excess = withLim - maxCredit;
									if (SysMath.CompareDoubles(excess, 0) > 0)
									{
										amt -= excess;
									}
								}
							}
						}
					}
				}
				else
				{
					//RCB is always capped by the limits even after a vandalism & pilferage payment or other loss condition payment
					double withLim = this._nonLOUPaid.GetAmountByID(covID, subCovID) + amt - GetOverpayment(covID, subCovID) +
						Math.Max(this._outACVSetOld.GetAmountByID(covID, subCovID), 0);

					// Without _d50982 the check uses non-loss-of-use paid plus the amount, less
					// overpayment, plus any positive old-style outstanding settlement, and offsets
					// overshoot with the document's absorbed deductible not yet used by earlier
					// subs. Only this path floors the result at 0.
					ISubLimitDoc sub = cov.SubLimits.GetByID(subCovID);
					if (sub != null && SysMath.CompareDoubles(sub.AggregateAmount, 0) > 0)
					{
						// Overall Agg Limit
						double limitDeduct = withLim - sub.AggregateAmount;
						if (SysMath.CompareDoubles(limitDeduct, 0) > 0)
						{
							double availableDeduct = dedDoc.DeductAbsorbed - deductAbsorbed;
							if (SysMath.CompareDoubles(availableDeduct, 0) > 0)
							{
								if (SysMath.CompareDoubles(availableDeduct, limitDeduct) > 0)
								{
									deductAbsorbed += limitDeduct;
									limitDeduct = 0;
								}
								else
								{
									limitDeduct -= availableDeduct;
									deductAbsorbed = dedDoc.DeductAbsorbed;
								}
							}
							amt -= limitDeduct;
						}
					}
					return Math.Max(SysMath.Round(amt, 2), 0);
				}
			}
			return SysMath.Round(amt, 2);
		}

		/// <summary>
		/// Limits a coverage-level RCB amount. Unless ignoreACV is set, a negative net ACV (ACV
		/// total less deductible plus RCB paid) comes off first; then co-insurance RC not yet
		/// covered by RCB paid, storing what was taken when setCoinsPending is set. Example: amount
		/// 1000, ACV 200, deductible 500, RCB paid 100 give net -200, leaving 800; co-insurance 300
		/// less 100 paid takes 200, leaving 600 and recording 200. The rest is checked against the
		/// coverage limit, then rounded and floored at 0.
		/// </summary>
		double GetReducedRC(double amt, PTCoverageInfo ptCovInfo, double reducedSingleLimitRC, bool ignoreACV, bool ignoreDeferredPmtPending, bool setCoinsPending, bool includeRCBEstimatedRemaining)
		{

			int covID = ptCovInfo.CoverageID;
			IPTDeductDoc dedDoc = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
			double rcbPaid = this.GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, -1);

			if (!ignoreACV)
			{
				double acv = this._acv.GetTotalByLeftID(covID) - dedDoc.Deduct + rcbPaid;
				if (SysMath.CompareDoubles(acv, 0.0) < 0)
				{
					amt += acv;
				}
			}

			if (SysMath.CompareDoubles(amt, 0.0) > 0)
			{
				double coinsRC = Math.Max(dedDoc.CoInsRC - rcbPaid, 0);
				amt -= coinsRC;

				if (SysMath.CompareDoubles(amt, 0.0) < 0)
				{
					if (setCoinsPending)
					{
						this._coInsPendCov.Set(covID, coinsRC + amt);
					}
				}
				else
				{
					if (setCoinsPending)
					{
						this._coInsPendCov.Set(covID, coinsRC);
					}

					bool exceedsLimit = false;

					if (this._applyLimits && !ptCovInfo.NoLimit)
					{
						// Pending of the coverages sharing the limit is added to the amount
						// checked against it, except when the caller asks to skip it, as the first
						// pass of AccumRCBDeferredPayment does.
						double sharedRCBDeferred = 0.0;
						if (!ignoreDeferredPmtPending && ptCovInfo.LimitIsShared)
						{
							sharedRCBDeferred = GetBreakdownAmtByCovIDList(this._rcBenPend, ptCovInfo._covsSharingLimit);
						}

						// First take into account any additional amount limits that already exist
						double reserveForOverageOnAdditional = 0.0;
						{
							// Each additional-amount sub-limit raises the limit by what is
							// committed on it, capped at its own aggregate, so money within those
							// sub-limits doesn't count against the coverage limit; with
							// includeRCBEstimatedRemaining the sub's estimated remaining RCB
							// counts as committed too.
							if (this._estData.Estimate.Get(covID, out ICoverageDoc covDoc))
							{
								foreach (ISubLimitDoc subIn in covDoc.SubLimits.Items)
								{
									if (subIn.IsAdditionalAmountLimit)
									{
										int subID = subIn.ID;
										double RCBTotal = this._directReplacement.GetAmountByID(covID, subID) + this._acvPaid.GetAmountByID(covID, subID) +
												this._rcPaid.GetAmountByID(covID, subID) +
												Math.Max(this.GetOutstandingACVSettlement(covID, subID), 0) + this._rcBenPend.GetAmountByID(covID, subID) -
												this.GetOverpayment(covID, subID) + this._salvageInsuredItems.GetAmountByID(covID, subID) +
												this._directReplacement.GetAmountByID(covID, subID);
										if (includeRCBEstimatedRemaining)
										{
											RCBTotal += this._rcbEstimatedRemaining.GetAmountByID(covID, subID);
										}
										reserveForOverageOnAdditional += Math.Min(RCBTotal, subIn.AggregateAmount);
									}
								}
							}
						}
						CoverageIDList outstanding;
						if (ptCovInfo.LimitIsShared)
						{
							outstanding = new CoverageIDList(ptCovInfo._covsSharingLimit);
							outstanding.Add(covID);
						}
						else
						{
							outstanding = new CoverageIDList();
							outstanding.Add(covID);
						}

						// totalDeferred is the outstanding ACV settlement across the coverage and
						// those sharing its limit plus this coverage's insured salvage, floored at
						// 0 unless ACV is ignored; only the _d79414 form of the check reads it.
						double totalDeferred = this.GetOutstandingACVSettlementCov(outstanding) + this._salvageInsuredItems.GetTotalByLeftID(covID);

						if (!ignoreACV)
						{
							totalDeferred = SysMath.AtLeastZero(totalDeferred);
						}

						// Add to the overall limits
						double exceedAmount = (this._d79414 ?
							GetTotNonLOUPaid(outstanding) + amt - this.GetOverpayment(outstanding) +
							totalDeferred + this._directReplacement.GetTotalByLeftID(covID) + sharedRCBDeferred :
							GetTotNonLOUPaid(outstanding) + amt - this.GetOverpayment(outstanding) +
							SysMath.AtLeastZero(this.GetOutstandingACVSettlementCov(outstanding)) + sharedRCBDeferred)
							- (ptCovInfo.EffectiveLimit + reserveForOverageOnAdditional);

						// The exceedance is paid money across the group plus the amount, less
						// overpayment, plus outstanding settlement and shared pending, measured
						// against the effective limit plus the additional-amount reserve. Example:
						// limit 10000, paid 8000, amount 3000 and outstanding 500 exceed by 1500,
						// leaving 1500. The single-item reduction applies only when the coverage
						// limit did not already cut the amount.
						if (SysMath.CompareDoubles(exceedAmount, 0.0) > 0)
						{
							exceedsLimit = true;
							amt -= exceedAmount;
						}
					}
					if (!exceedsLimit)
					{
						if (SysMath.CompareDoubles(reducedSingleLimitRC, 0.0) > 0)
						{
							amt -= reducedSingleLimitRC;
						}
					}
				}
			}
			return SysMath.AtLeastZero(SysMath.Round(amt, 2));
		}

		/// <summary>
		/// With limits applied, works out for each coverage how much of the SF estimate total lies
		/// above sub-limit aggregates, single-item limits and the coverage limit, storing it in
		/// _sfOverLimitTotal. remainingDeduct starts at the coverage deductible and is passed by
		/// reference to every reduction across the subs and then the coverage, so each sees only
		/// what earlier ones left.
		/// </summary>
		void AccumSFOverage()
		{
			if (this._applyLimits)
			{
				/*
				 *  SF OverPayment
				 *	Algorithm :  All the estimate totals (what they are entitled to)
				 *	minus (nonRecDepr + singleItemLimitOverage)
				 *	minus payments
				 *	minus subtotal limit overages
				 *	minus coverage total limit overages
				 */

				for (int covListIdx = this._coverageList.Count, covListPos = 0; covListPos < covListIdx; ++covListPos)
				{
					PTCoverageInfo ptCovInfo = this._coverageList.GetNthCoverageInfo(covListPos);

					if (ptCovInfo != null)
					{
						int covID = ptCovInfo.CoverageID;
						if (this._estData.Estimate.Get(covID, out ICoverageDoc covDoc))
						{
							IPTDeductDoc dedDoc = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
							double remainingDeduct = dedDoc.Deduct;

							double singleLimitOverageIncl = 0;
							double unlimitedSubCovTotal = 0;
							foreach (ISubLimitDoc subLimitDoc in covDoc.SubLimits.Items)
							{
								int subID = subLimitDoc.ID;
								double curSingleOveragelimit = this._sfOverSingleLimit.GetAmountByID(covID, subID);
								double curSub = this._sfEstimateTotal.GetAmountByID(covID, subID) -
										this._nonRecoverableDepreciation.GetAmountByID(covID, subID) - curSingleOveragelimit;
								// Each Subtotal's Limit
								if (SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0) > 0)
								{
									if (!subLimitDoc.IsAdditionalAmountLimit)
									{
										// Example: a sub aggregate of 1000 with 1300 estimated
										// gives an overage of 300 and caps the sub at 1000 before
										// it joins the coverage total. The Set here has to come
										// before the Add of single-item overage below, or it would
										// overwrite that amount.
										double overage = curSub - subLimitDoc.AggregateAmount;
										if (SysMath.CompareDoubles(overage, 0) > 0)
										{
											curSub -= overage;
											SysMath.ReduceLargeSetSmallToZero(ref remainingDeduct, ref overage);
											this._sfOverLimitTotal.Set(covID, subID, overage);
										}
									}
									else
									{
										// Additional-amount sub-limits add what they cover, up to
										// their aggregate, to the coverage limit checked below
										// instead of recording an overage of their own.
										double limitProvided = Math.Min(curSub, subLimitDoc.AggregateAmount);
										singleLimitOverageIncl += limitProvided;
									}
								}

								// Add single item limit overages to the sub cov limit overages
								SysMath.ReduceLargeSetSmallToZero(ref remainingDeduct, ref curSingleOveragelimit);
								this._sfOverLimitTotal.Add(covID, subID, curSingleOveragelimit);

								unlimitedSubCovTotal += curSub;
							}

							// Net limit
							if (!ptCovInfo.NoLimit)
							{
								double curSingleOveragelimit = this._sfOverSingleLimit.GetAmountByID(covID, 0);
								// The coverage check sums the subs' capped totals with sub 0's
								// estimate, net of non-recoverable depreciation and single-item
								// overage, against the effective limit plus the additional-amount
								// allowance.
								double estimateSub = unlimitedSubCovTotal + this._sfEstimateTotal.GetAmountByID(covID, 0) -
										this._nonRecoverableDepreciation.GetAmountByID(covID, 0) - curSingleOveragelimit;
								double limit = ptCovInfo.EffectiveLimit + singleLimitOverageIncl;
								double overage = estimateSub - limit;
								if (SysMath.CompareDoubles(overage, 0) > 0)
								{
									SysMath.ReduceLargeSetSmallToZero(ref remainingDeduct, ref overage);
									this._sfOverLimitTotal.Set(covID, 0, overage);
								}

								// Add single item limit overages to the main cov limit overages
								SysMath.ReduceLargeSetSmallToZero(ref remainingDeduct, ref curSingleOveragelimit);
								this._sfOverLimitTotal.Add(covID, 0, curSingleOveragelimit);
							}
						}
					}
				}
			}
		}

		/*
		 *  Total Payment Pending
		 *
		 *  For Core Earn,
		 *   It is simply the Coverages ACV Settlement Pending minus the Overpayment
		 *   However, all the COLs to must be taken into account wrt the Settlement
		 */

		void AccumTotalPayment()
		{
			// With benefits within coverage, pending is outstanding ACV settlement plus the
			// benefit items' pending less RC paid.
			for (int covListIdx = this._coverageList.Count, covListPos = 0; covListPos < covListIdx; ++covListPos)
			{
				PTCoverageInfo ptCovInfo = this._coverageList.GetNthCoverageInfo(covListPos);

				if (ptCovInfo != null)
				{
					int covID = ptCovInfo.CoverageID;
					double totalPendingPayment;
					if (this.PTBenefitsWithinCoverage)
					{
						totalPendingPayment = GetOutstandingACVSettlementCov(covID) + this.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covID) - this.GetRCPaid(covID);
					}
					else
					{
						// Rounded and then clamped to at least 0 unless _isSolveLio is set, in
						// which case a negative pending payment is kept.
						totalPendingPayment = SysMath.Round(this._outACVSetCov.GetAmountByID(covID) + GetRCBDeferredPaymentCovIgnoreACV(covID) - GetOverpayment(covID), 2);
					}

					if (!this._isSolveLio)
					{
						totalPendingPayment = SysMath.AtLeastZero(totalPendingPayment);
					}
					this._totalPaymentPending.Add(covID, totalPendingPayment);
				}
			}
		}

		/// <summary>
		/// Fills outstanding ACV settlement per coverage, then sets the outstanding ACV on each
		/// coverage info and sub info. Without _d50982 the old-style values also have the
		/// deductible taken out here; co-insurance ACV comes out in both cases. The deductible and
		/// co-insurance copies pass by reference from the coverage row through the subs in order,
		/// so each only sees what earlier ones left.
		/// </summary>
		void AccumOutstandingACVSettlement()
		{
			for (int covListIdx = this._coverageList.Count, covListPos = 0; covListPos < covListIdx; ++covListPos)
			{
				PTCoverageInfo ptCovInfo = this._coverageList.GetNthCoverageInfo(covListPos);

				if (ptCovInfo != null)
				{
					int covID = ptCovInfo.CoverageID;
					IPTDeductDoc dedDoc = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID);

					AccumOutstandingACVSettlement(ptCovInfo, dedDoc);

					// Under _28Reprice the coverage's outstanding ACV also includes what the
					// insured owes for replacement, computed in AccumulateAggregateValues.
					if (this._28Reprice)
					{
						ptCovInfo._outstandingACV = this._outACVSetCov.GetAmountByID(covID) - this._overpaymentCov.GetAmountByID(covID) + this._insuredsAmountOwedForReplacement.GetAmountByID(covID, 0);
					}
					else
					{
						ptCovInfo._outstandingACV = this._outACVSetCov.GetAmountByID(covID) - this._overpaymentCov.GetAmountByID(covID);
					}

					double dedDoc_Deduct = dedDoc.Deduct;
					double dedDoc_CoInsACV = dedDoc.CoInsACV;

					//Coverage
					double coverageOutstandingACV = this._d50982 ? this._outACVSet.GetAmountByID(covID, 0) : this._outACVSetOld.GetAmountByID(covID, 0);
					if (!this._d50982)
					{
						SysMath.ReduceLargeSetSmallToZero(ref coverageOutstandingACV, ref dedDoc_Deduct);
					}
					SysMath.ReduceLargeSetSmallToZero(ref coverageOutstandingACV, ref dedDoc_CoInsACV);

					for (int subIdx = ptCovInfo.SubCoverageCount, i = 0; i < subIdx; ++i)
					{
						PTSubCoverageInfo subCovInfo = ptCovInfo.GetNthSubCoverageInfo(i);
						// Calculate for each subCoverage
						subCovInfo._outstandingACV = this._d50982 ? this._outACVSet.GetAmountByID(covID, subCovInfo.SubCoverageID) :
																		this._outACVSetOld.GetAmountByID(covID, subCovInfo.SubCoverageID);

						if (!this._d50982)
						{
							SysMath.ReduceLargeSetSmallToZero(ref subCovInfo._outstandingACV, ref dedDoc_Deduct);
						}
						SysMath.ReduceLargeSetSmallToZero(ref subCovInfo._outstandingACV, ref dedDoc_CoInsACV);
					}
				}
			}
		}

		/// <summary>
		/// Computes outstanding ACV settlement for one coverage and its subs. When the coverage is
		/// overpaid, the coverage total comes from the negative settlement less co-insurance and
		/// excess, and the per-sub results are not added to it. Under _d50982 each sub and then sub
		/// 0 go through the per-sub overload with a shared running deductible, and the total is
		/// capped by the coverage or shared limit; otherwise each sub is settled from its adjusted
		/// ACV less money already paid.
		/// </summary>
		void AccumOutstandingACVSettlement(PTCoverageInfo ptCovInfo, IPTDeductDoc dedDoc)
		{
			int covID = ptCovInfo.CoverageID;
			CoverageIDList covIDList = new CoverageIDList { covID };
			double dedDoc_CoInsACV = dedDoc.CoInsACV;
			double dedDoc_ExcessACV = dedDoc.ExcessACV;
			bool overpaid = false;

			if (SysMath.CompareDoubles(this._overpaymentCov.GetAmountByID(covID), 0) > 0)
			{
				double adjACVSetCov = this._adjACVSetCov.GetAmountByID(covID);
				if (SysMath.CompareDoubles(adjACVSetCov, 0) < 0)
				{
					// Example: with an overpayment, a settlement of -300, co-insurance 50 and
					// excess 20 put -370 on the coverage total.
					this._outACVSetCov.Add(covID, adjACVSetCov - (dedDoc_CoInsACV + dedDoc_ExcessACV));
				}
				else
				{
					this._outACVSetCov.Add(covID, SysMath.Round(-(dedDoc_CoInsACV + dedDoc_ExcessACV), 2));
				}
				overpaid = true;
			}

			// Total of all subCoverages
			double coverageSubAmount = 0;
			double defAdjust = 0.0;

			if (this._d50982)
			{
				double deductAbsorbedBySubs = this._deductAbsorbedBySubs.GetTotalByLeftID(covID);
				double useDeduct = deductAbsorbedBySubs;
				if (this._estData.Estimate.Get(covID, out ICoverageDoc cov))
				{
					foreach (ISubLimitDoc subLimit in cov.SubLimits.Items)
					{
						double useDeductCopy = useDeduct;
						// useDeductCopy records the running deductible before each sub, so the
						// difference after the call is the deductible that sub applied, kept in
						// _dedApplied.
						double subAmount = this.AccumOutstandingACVSettlement(covID, subLimit.ID, dedDoc, deductAbsorbedBySubs, ref useDeduct, ref defAdjust, out double totalAcvSettlement);
						coverageSubAmount += subAmount;
						this._outACVSet.Add(covID, subLimit.ID, subAmount);
						this._totalAcvSettlement.Set(covID, subLimit.ID, totalAcvSettlement);
						this._dedApplied.Add(covID, subLimit.ID, useDeduct - useDeductCopy);
					}
				}

				// Sub 0 runs last so it sees the deductible the subs already applied.
				double useDeductCopyZero = useDeduct;
				double zeroSubAmount = this.AccumOutstandingACVSettlement(covID, 0, dedDoc, deductAbsorbedBySubs, ref useDeduct, ref defAdjust, out double totAcvSetZero);
				coverageSubAmount += zeroSubAmount;
				this._outACVSet.Add(covID, 0, zeroSubAmount);
				this._totalAcvSettlement.Set(covID, 0, totAcvSetZero);
				this._dedApplied.Add(covID, 0, useDeduct - useDeductCopyZero);

				if (this._applyLimits && (cov != null) && !ptCovInfo.NoLimit)
				{
					// Reduce ACVOutstanding by amount indemified to other uses outside this limit, also reduce adjustedACV amounts, so that AdjustedACV can be correct
					CoverageIDList coveragesIncluded;
					if (ptCovInfo.LimitIsShared)
					{
						coveragesIncluded = new CoverageIDList(ptCovInfo._covsSharingLimit);
						coveragesIncluded.Add(covID);
					}
					else
					{
						coveragesIncluded = new CoverageIDList();
						coveragesIncluded.Add(covID);
					}


					double coverageRCPaid = this.GetRCPaid(coveragesIncluded);
					double coverageACV = this.GetDirectReplacement(coveragesIncluded) +
							this.GetAdvancesPaid(coveragesIncluded) + coverageRCPaid + this.GetACVPaid(coveragesIncluded);
					double coverageSharedSettledACV = this.GetOutstandingACVSettlementCov(ptCovInfo._covsSharingLimit);
					double aggregate = ptCovInfo.EffectiveLimit;

					foreach (ISubLimitDoc subIn in cov.SubLimits.Items)
					{
						if (subIn.IsAdditionalAmountLimit)
						{
							int subID = subIn.ID;
							double RCBTotal = this._directReplacement.GetAmountByID(covID, subID) + this._acvPaid.GetAmountByID(covID, subID) +
									this._rcPaid.GetAmountByID(covID, subID) +
									Math.Max(this.GetOutstandingACVSettlement(covID, subID), 0) - this.GetOverpayment(covID, subID) +
									this._salvageInsuredItems.GetAmountByID(covID, subID);
							aggregate += Math.Min(RCBTotal, subIn.AggregateAmount);
						}
					}
					// Example: aggregate 10000 with 7000 paid across the group, 1000 outstanding
					// on sharing coverages and 3000 outstanding here exceeds by 1000; up to the RC
					// paid, that excess is recorded as a deferred adjustment, and this coverage's
					// outstanding drops to 2000.
					if ((SysMath.CompareDoubles((coverageACV + coverageSharedSettledACV + coverageSubAmount), (aggregate)) > 0))
					{
						double excess = coverageACV + coverageSharedSettledACV + coverageSubAmount - aggregate;

						defAdjust += Math.Min(coverageRCPaid, excess);

						coverageSubAmount = aggregate - coverageACV - coverageSharedSettledACV;
					}
				}
				// _defAdjust collects the RC cut by sub aggregates and by the coverage limit;
				// GetDeferredPaymentAdjustment sums it.
				this._defAdjust.Add(covID, defAdjust);

				if (!overpaid)
				{
					this._outACVSetCov.Add(covID, coverageSubAmount);
				}

			}
			else
			{
				if (this._estData.Estimate.Get(covID, out ICoverageDoc cov))
				{
					foreach (ISubLimitDoc subContractorBID in cov.SubLimits.Items)
					{
						int subID = subContractorBID.ID;
						double subContractorBDedDocExcessACV = dedDoc.SubDeductsDoc.GetByIDCreateIfNecessary(subID).ExcessACV;
						bool subOverpaid = false;

						// An overpaid sub records only its negative settlement less excess ACV, or
						// just the negative excess, in the old-style breakdown, and skips the
						// normal outstanding amounts.
						if (SysMath.CompareDoubles(this._overpayment.GetAmountByID(covID, subID), 0) > 0)
						{
							double adjACVSetNoDedSub = this._adjACVSetNoDeduct.GetAmountByID(covID, subID);
							if (SysMath.CompareDoubles(adjACVSetNoDedSub, 0) < 0)
							{
								this._outACVSetOld.Add(covID, subID, adjACVSetNoDedSub - subContractorBDedDocExcessACV);
							}
							else
							{
								this._outACVSetOld.Add(covID, subID, SysMath.Round(-subContractorBDedDocExcessACV, 2));
							}

							subOverpaid = true;
						}

						if (!subOverpaid)
						{
							this._outACVSetOld.Add(covID, subID, SysMath.Round(this._adjACVSetNoDeduct.GetAmountByID(covID, subID) -
									this._directReplacement.GetAmountByID(covID, subID) -
									this._acvPaid.GetAmountByID(covID, subID) -
									GetTotalRCBPaidOfDeletedItems(covID, subID) - subContractorBDedDocExcessACV, 2));

							this._outACVSet.Add(covID, subID, SysMath.Round(this._adjACVSet.GetAmountByID(covID, subID) -
									this._directReplacement.GetAmountByID(covID, subID) -
									this._acvPaid.GetAmountByID(covID, subID) -
									GetTotalRCBPaidOfDeletedItems(covID, subID) - subContractorBDedDocExcessACV, 2));
						}
						// Total settlement for these subs is adjusted ACV less the sub's excess
						// ACV, floored at 0, whether the sub is overpaid or not.
						this._totalAcvSettlement.Set(covID, subID, SysMath.AtLeastZero(SysMath.Round(this._adjACVSet.GetAmountByID(covID, subID) -
								subContractorBDedDocExcessACV, 2)));
					}
				}

				// zero-suffix
				{

					// Sub 0 rows: the old-style value keeps advances, ACV paid and co-insurance
					// in, while the other takes advances, ACV paid, co-insurance and excess ACV
					// out.
					this._outACVSetOld.Add(covID, 0, SysMath.Round(this._adjACVSetNoDeduct.GetAmountByID(covID, 0) -
							this._directReplacement.GetAmountByID(covID, 0) - GetTotalRCBPaidOfDeletedItems(covID, 0), 2));


					this._outACVSet.Add(covID, 0, SysMath.Round(this._adjACVSet.GetAmountByID(covID, 0) -
							this._directReplacement.GetAmountByID(covID, 0) -
							this.GetAdvancesPaid(covID) - this._acvPaid.GetAmountByID(covID, 0) -
							GetTotalRCBPaidOfDeletedItems(covID, 0) - (dedDoc_CoInsACV + dedDoc_ExcessACV), 2));
				}

				if (!overpaid)
				{
					this._outACVSetCov.Add(covID, SysMath.Round(this._adjACVSetCov.GetAmountByID(covID) - this.GetDirectReplacement(covID) -
							this.GetAdvancesPaid(covID) - this.GetACVPaid(covID) - this.GetTotalRCBPaidOfDeletedItems(covIDList, -1) - (dedDoc_CoInsACV + dedDoc_ExcessACV), 2));
				}

				this._totalAcvSettlement.Set(covID, 0, SysMath.AtLeastZero(SysMath.Round(this._adjACVSet.GetAmountByID(covID, 0) - (dedDoc_CoInsACV + dedDoc_ExcessACV), 2)));
			}


		}

		/// <summary>
		/// Returns one sub's outstanding ACV settlement, gives its total settlement in totalACV,
		/// and moves dedApplied forward by the deductible this sub takes. For sub 0 it first works
		/// out how much deductible the subs leave free by settling each sub again on a copy of the
		/// running deductible; those inner calls use a sub ID other than 0, so the recursion goes
		/// one level deep. RC cut by a sub's aggregate is added to defAdjust.
		/// </summary>
		double AccumOutstandingACVSettlement(int covID, int subCovID, IPTDeductDoc dedDoc, double dedAppliedToSubs, ref double dedApplied, ref double defAdjust, out double totalACV)
		{
			double excessACV = 0.0;
			double additionalDed = 0.0;
			double subsDedApplied = 0.0;
			double origDeduct = 0.0;

			if (dedDoc != null)
			{
				origDeduct = dedDoc.Deduct;
				double availableDed = origDeduct;

				if (subCovID == 0)
				{
					// Should include CoIns & Excess for the sub & cov
					excessACV = dedDoc.CoInsACV + dedDoc.ExcessACV;

					// Account for deductible absorption elsewhere
					if (this._applyLimits && this._estData.Estimate.Get(covID, out ICoverageDoc cov))
					{
						// For sub 0, the deductible already applied by earlier subs is taken from
						// what is free.
						availableDed -= dedApplied;

						double availableDedCopy = dedAppliedToSubs;
						double uselessJunk = 0.0;

						foreach (ISubLimitDoc subIn in cov.SubLimits.Items)
						{
							int subInID = subIn.ID;

							if (dedDoc.SubDeductsDoc.GetByID(subInID) is IPTSubDeductDoc subDedDoc)
							{
								// Absorb the excessACV of other subs, until it is all used up
								double subExcessACV = subDedDoc.ExcessACV - this._deductAbsorbedBySubs.GetAmountByID(covID, subInID);

								double used = this.GetACVPaid(covID, subInID) + this.GetRCPaid(covID, subInID);

								double availBedCopy = availableDedCopy;
								// The inner settlement's effect on the copy is that sub's
								// deductible use; its deferred adjustment goes to a throwaway
								// variable so it isn't counted twice.
								double giveToSubAbsorb = this.AccumOutstandingACVSettlement(covID, subInID, dedDoc, dedAppliedToSubs, ref availableDedCopy, ref uselessJunk, out _);
								availBedCopy = availableDedCopy - availBedCopy;
								// RCBTotal is worksheet ACV plus RCB paid not covered by payments,
								// that sub's settlement, the deductible it took or its unabsorbed
								// excess ACV; a positive remainder is taken from the free
								// deductible, down to 0.
								double RCBTotal = this.GetWorksheetDataPiece(PTDataPiece.ACV, covID, subInID) +
										this.GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, subInID) - (used + giveToSubAbsorb) - availBedCopy - subExcessACV;

								// Allocate any used deductibles that can be made available
								if (SysMath.CompareDoubles(RCBTotal, 0) > 0)
								{
									if (SysMath.CompareDoubles(RCBTotal, availableDed) >= 0)
									{
										availableDed = 0;
									}
									else
									{
										availableDed -= RCBTotal;
									}
								}
								excessACV -= subExcessACV;
							}
						}

						// Cannot be less than 0
						if (SysMath.CompareDoubles(excessACV, 0) < 0)
						{
							excessACV = 0;
						}

						additionalDed = dedDoc.Deduct - availableDed;
						subsDedApplied = availableDedCopy;
					}
				}
				else
				{
					if (dedDoc.SubDeductsDoc.GetByID(subCovID) is IPTSubDeductDoc subDedDoc)
					{
						excessACV = subDedDoc.ExcessACV;
					}
				}
			}

			double directACVmeasures = this.GetDirectReplacement(covID, subCovID) + ((this._d50982 && subCovID == 0) ? this.GetAdvancesPaid(covID) : 0) + this.GetACVPaid(covID, subCovID);
			// Outstanding settlement is adjusted ACV less direct replacement, advances (sub 0
			// under _d50982 only), ACV paid, reduced RCB paid on deleted items and excess ACV,
			// plus the deductible counted as applied. For sub 0 that add-back is capped at
			// dedApplied, for subs at the deductible still free.
			double updatedACVSetCovOutstanding = SysMath.Round(this._adjACVSet.GetAmountByID(covID, subCovID) - directACVmeasures -
					this.GetReducedRCBPaidOfDeletedItemsIncludingLastPayment(covID, subCovID) - excessACV +
					Math.Min(additionalDed + subsDedApplied, subCovID == 0 ? dedApplied : origDeduct - dedApplied), 2);

			double gotTaken = 0.0;
			if (subCovID != 0 && this._applyLimits && this._estData.Estimate.Get(covID, out ICoverageDoc covDoc))
			{
				ISubLimitDoc subLimitDoc = covDoc.SubLimits.GetByID(subCovID);
				if (subLimitDoc != null)
				{
					if (SysMath.CompareDoubles(updatedACVSetCovOutstanding, 0) > 0)
					{
						double availableDedForSub = origDeduct - dedApplied;
						if (SysMath.CompareDoubles(availableDedForSub, 0) > 0)
						{
							if (subLimitDoc.IsAdditionalAmountLimit)
							{
								// For additional-amount sub-limits only the part above the sub's
								// aggregate uses deductible; if that exceeds the free deductible,
								// the free deductible comes off and all of it counts as applied,
								// otherwise outstanding is capped at the aggregate.
								double dedUsed = 0;
								bool overAggDed = SysMath.CompareDoubles(updatedACVSetCovOutstanding, subLimitDoc.AggregateAmount) > 0;
								if (overAggDed)
								{
									dedUsed = updatedACVSetCovOutstanding - subLimitDoc.AggregateAmount;
								}
								if (SysMath.CompareDoubles(dedUsed, availableDedForSub) > 0)
								{
									updatedACVSetCovOutstanding -= availableDedForSub;
									dedApplied = origDeduct;
								}
								else
								{
									dedApplied += dedUsed;
									if (overAggDed)
									{
										updatedACVSetCovOutstanding = subLimitDoc.AggregateAmount;
									}
								}
							}
							else if (SysMath.CompareDoubles(updatedACVSetCovOutstanding, availableDedForSub) > 0)
							{
								// Regular sub-limits take the free deductible out of outstanding
								// settlement. Example: deductible 500 with none applied and 800
								// outstanding leaves 300 and applies all 500; with 200 outstanding
								// it applies 200 and leaves 0. gotTaken keeps that amount so the
								// aggregate check below can leave it out.
								updatedACVSetCovOutstanding -= availableDedForSub;
								gotTaken = availableDedForSub;
								dedApplied = origDeduct;
							}
							else
							{
								dedApplied += updatedACVSetCovOutstanding;
								gotTaken = updatedACVSetCovOutstanding;
								updatedACVSetCovOutstanding = 0;
							}
						}
					}

					// Sub level agg limits
					if (!subLimitDoc.IsAdditionalAmountLimit &&
							SysMath.CompareDoubles(subLimitDoc.AggregateAmount, 0) > 0)
					{
						// When paid money plus outstanding, net of deductible applied before this
						// sub, passes the sub aggregate, outstanding is cut to the aggregate less
						// paid money, not below 0, and the overshoot, capped at RC paid, is added
						// to defAdjust.
						double rcPaid = GetRCPaid(covID, subCovID);
						double totalPay = directACVmeasures + rcPaid;
						if (SysMath.CompareDoubles((totalPay + updatedACVSetCovOutstanding - (dedApplied - gotTaken)), (subLimitDoc.AggregateAmount)) > 0)
						{
							defAdjust += Math.Min(rcPaid, totalPay + updatedACVSetCovOutstanding - subLimitDoc.AggregateAmount);
							updatedACVSetCovOutstanding = Math.Max(subLimitDoc.AggregateAmount - totalPay, 0);
						}
					}
				}
			}

			if (subCovID > 0)
			{
				excessACV = excessACV - this._deductAbsorbedBySubs.GetAmountByID(covID, subCovID);
			}

			// totalACV is adjusted ACV less the excess ACV floored at 0; for subs, the deductible
			// AccumDedAbsorbed gave them comes off that excess first.
			totalACV = SysMath.Round(this._adjACVSet.GetAmountByID(covID, subCovID) -
					SysMath.AtLeastZero(excessACV), 2);
			return updatedACVSetCovOutstanding;
		}

		/// <summary>
		/// For every coverage, fills the ACV total, adjusted settlement with and without
		/// deductible, salvage totals and overpayments, first for the sub 0 row, then for each
		/// sub-limit, then across the whole coverage. Overpayment is how far the settlement falls
		/// below zero once advances, direct replacement, ACV paid and RCB paid on deleted items are
		/// taken away.
		/// </summary>
		void AccumulateAggregateValues()
		{
			// Lump salvage here means a positive lump salvage on the document, charged wholly to
			// the salvage coverage's sub 0 and coverage totals, with subs getting none.
			bool lumpSalvageApplied = SysMath.CompareDoubles(this._ptDoc.LumpSalvage, 0) > 0;
			int salCovID = this._estData.Estimate.Prm.SalvageCoverageID;

			foreach (ICoverageDoc cov in this._estData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(true))
			{
				int covID = cov.ID;
				bool isSalCoverage = covID == salCovID;

				// Coverage Total
				double totalRC = this._replacementCost.GetAmountByID(covID, 0) + this.GetPermitsAndFees(covID) - this._depreciation.GetAmountByID(covID, 0);
				double totSalInsured = lumpSalvageApplied ? (isSalCoverage ? this._ptDoc.LumpSalvage : 0) : this.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, 0);
				double totOtherSalv = lumpSalvageApplied ? 0 : this.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, 0);
				double totSalTotal = lumpSalvageApplied ? (isSalCoverage ? this._ptDoc.LumpSalvage : 0) : this.GetWorksheetDataPiece(PTDataPiece.SalvageTotal, covID, 0);
				IPTDeductDoc dedDoc = this._ptDoc.Deducts.GetByID(covID);
				// The deductible used here includes the settlement factor; a coverage without a
				// deductible entry uses 0.
				double dedAmt = dedDoc == null ? 0 : dedDoc.Deduct + dedDoc.SettlementFactor;

				// Flags a coverage whose RC is below the deductible. For _isSolveLio,
				// multi-coverage totals then clamp that coverage's value to at least 0.
				if (totalRC < dedAmt && this._acvPaid.GetAmountByID(covID, 0) < totalRC)
				{
					this._deductibleNotMetOnNegativeACV.Set(covID, 1);
				}

				// The sub 0 adjusted settlement is stored as is, possibly negative; only the
				// overpayment check floors it before subtracting payments. Example: RC 5000 less
				// deductible 1000 gives 4000; with 4500 ACV paid the check is -500, so sub 0 gets
				// an overpayment of 500. Without _d50982 the check uses the no-deductible figure
				// and leaves ACV paid out.
				double atLeastZero = (totalRC - dedAmt - totSalInsured - this.GetTotalRCOverpayment(covID, 0));
				double atLeastZeroNoDed = (totalRC - totSalInsured - (dedDoc == null ? 0 : dedDoc.SettlementFactor));
				double noSubACVCalc = this._d50982 ? this.GetReducedRCBPaidOfDeletedItemsIncludingLastPayment(covID, 0) : this.GetTotalRCBPaidOfDeletedItems(covID, 0);
				double noSubAdjACVSet;
				if (this._d50982)
				{
					noSubAdjACVSet = SysMath.Round(SysMath.AtLeastZero(atLeastZero) - this._advancesPaid.GetAmountByID(covID) - this._directReplacement.GetAmountByID(covID, 0) - this._acvPaid.GetAmountByID(covID, 0) - noSubACVCalc, 2);
				}
				else
				{
					noSubAdjACVSet = SysMath.Round(SysMath.AtLeastZero(atLeastZeroNoDed) - this._advancesPaid.GetAmountByID(covID) - this._directReplacement.GetAmountByID(covID, 0) - noSubACVCalc, 2);
				}

				this._acv.Add(covID, 0, totalRC);
				this._adjACVSet.Add(covID, 0, atLeastZero);
				this._adjACVSetNoDeduct.Add(covID, 0, atLeastZeroNoDed);
				this._salvageInsured.Add(covID, 0, totSalInsured);
				this._salvageOther.Add(covID, 0, totOtherSalv);
				this._salvageTotal.Add(covID, 0, totSalTotal);
				if (SysMath.CompareDoubles(noSubAdjACVSet, 0) < 0)
				{
					this._overpayment.Add(covID, 0, -noSubAdjACVSet);
				}

				foreach (ISubLimitDoc sub in cov.SubLimits.Items)
				{
					int subID = sub.ID;

					// Sub rows carry no deductible and no permits and fees, so their with- and
					// without-deductible values are the same.
					totalRC = this._replacementCost.GetAmountByID(covID, subID) - this._depreciation.GetAmountByID(covID, subID);
					totSalInsured = lumpSalvageApplied ? 0 : this.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, subID);
					totOtherSalv = lumpSalvageApplied ? 0 : this.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, subID);
					totSalTotal = lumpSalvageApplied ? 0 : this.GetWorksheetDataPiece(PTDataPiece.SalvageTotal, covID, subID);
					double actAtLeastZero = totalRC - totSalInsured - this.GetTotalRCOverpayment(covID, subID);
					double noSubSubACVCalc = this._d50982 ? this.GetReducedRCBPaidOfDeletedItemsIncludingLastPayment(covID, subID) : this.GetTotalRCBPaidOfDeletedItems(covID, subID);

					double noSubSubAdjACVSet;
					// When the Defect27_5UCResetReprice switch is off, the coverage's advances
					// come off every sub's overpayment check; when it is on they are left out.
					if(!this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5UCResetReprice))
					{
						noSubSubAdjACVSet = SysMath.Round(Math.Max(actAtLeastZero, 0) - this._advancesPaid.GetAmountByID(covID) - this._directReplacement.GetAmountByID(covID, subID) - this._acvPaid.GetAmountByID(covID, subID) - noSubSubACVCalc, 2);
					}
					else
					{
						noSubSubAdjACVSet = SysMath.Round(Math.Max(actAtLeastZero, 0) - this._directReplacement.GetAmountByID(covID, subID) - this._acvPaid.GetAmountByID(covID, subID) - noSubSubACVCalc, 2);
					}
					this._acv.Add(covID, subID, totalRC);
					this._adjACVSet.Add(covID, subID, actAtLeastZero);
					this._adjACVSetNoDeduct.Add(covID, subID, actAtLeastZero);
					this._salvageInsured.Add(covID, subID, totSalInsured);
					this._salvageOther.Add(covID, subID, totOtherSalv);
					this._salvageTotal.Add(covID, subID, totSalTotal);
					if (SysMath.CompareDoubles(noSubSubAdjACVSet, 0) < 0)
					{
						this._overpayment.Add(covID, subID, -noSubSubAdjACVSet);
					}
				}

				// The coverage-wide figure sums all sub rows; its unclamped settlement is what
				// _adjACVSetCov keeps and what GetOverpayment reads.
				totalRC = this._replacementCost.GetTotalByLeftID(covID) + this.GetPermitsAndFees(covID) - this._depreciation.GetTotalByLeftID(covID);

				// Ignore Additional Amount Limits here
				totSalInsured = lumpSalvageApplied ? (isSalCoverage ? this._ptDoc.LumpSalvage : 0) : this.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, covID, -1);
				double atLeastZeroTotLimited = (totalRC - dedAmt - totSalInsured);
				double covRCBPaid = this._d50982 ? this.GetReducedRCBPaidOfDeletedItemsIncludingLastPayment(covID, -1) : this.GetTotalRCBPaidOfDeletedItems(covID, -1);
				double atLeastZeroTot = SysMath.Round(SysMath.AtLeastZero(atLeastZeroTotLimited) - this._advancesPaid.GetAmountByID(covID) - this._directReplacement.GetTotalByLeftID(covID) - this._acvPaidCov.GetAmountByID(covID) - covRCBPaid, 2);

				if (SysMath.CompareDoubles(atLeastZeroTot, 0) < 0)
				{
					this._overpaymentCov.Add(covID, -atLeastZeroTot);
				}
				this._adjACVSetCov.Add(covID, atLeastZeroTotLimited);
				if (this._28Reprice)
				{
					// Example: direct replacement 3000 against a settlement of 2000 less excess
					// ACV 500 leaves 1500 owed by the insured; a settlement covering the
					// replacement gives 0.
					double insuredsAmountOwedForReplacement = SysMath.AtLeastZero(this.GetDirectReplacement(covID) - SysMath.AtLeastZero(this._adjACVSetCov.GetAmountByID(covID) - this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID).ExcessACV));
					this._insuredsAmountOwedForReplacement.Set(covID, 0, insuredsAmountOwedForReplacement);
				}
			}
		}

		void ResetAllValues()
		{
			// Every breakdown is replaced with a new empty one, including the snapshot children
			// and the coverage list; _usedCovs, _coverageList and _snapshotAmounts exist only
			// after this has run.
			this._snapshotAmounts = new SysSortedList<int, WorksheetAmounts>();

			ResetEstimateValues();
			ResetPaymentValues();
			ResetItemTotals();
			ResetCoverageList();
			ResetAggregateValues();
		}

		void ResetEstimateValues()
		{
			this._covSingleItemLimits = new Dictionary<int, double>();
			this._subCovSingleItemLimits = new Dictionary<int, Dictionary<int, double>>();
		}

		void ResetPaymentValues()
		{
			this._usedCovs = new SysSortedList<int, List<int>>();
			this._acvPaid = new BreakdownByTwoIDs();
			this._acvPaidCov = new BreakdownByIdDoubleVal();
			this._rcPaid = new BreakdownByTwoIDs();
			this._rcPaidCov = new BreakdownByIdDoubleVal();
			this._rcPaidSup = new BreakdownByTwoIDs();
			this._advancesPaid = new BreakdownByIdDoubleVal();
			this._louPaid = new BreakdownByIdDoubleVal();
			this._nonLOUPaidCov = new BreakdownByIdDoubleVal();
			this._nonLOUPaid = new BreakdownByTwoIDs();
			this._totalIndemnityCost = new BreakdownByIdDoubleVal();
			this._rcPaidBeforeSup = new SysSortedList<int, BreakdownByTwoIDs>();
			this._rcPaidBeforeSupCov = new SysSortedList<int, BreakdownByIdDoubleVal>();
			this._deductibleNotMetOnNegativeACV = new BreakdownByIdIntVal();
		}

		void ResetItemTotals()
		{
			this._baseAmount = new BreakdownByTwoIDs();
			this._bsc = new BreakdownByTwoIDs();
			this._addons = new BreakdownByTwoIDs();
			this._salesTax = new BreakdownByTwoIDs();
			this._replacementCost = new BreakdownByTwoIDs();
			this._recoverableDepreciation = new BreakdownByTwoIDs();
			this._nonRecoverableDepreciation = new BreakdownByTwoIDs();
			this._depreciation = new BreakdownByTwoIDs();
			this._acvItems = new BreakdownByTwoIDs();
			this._salvageInsuredItems = new BreakdownByTwoIDs();
			this._salvageOtherItems = new BreakdownByTwoIDs();
			this._salvageTotalItems = new BreakdownByTwoIDs();
			this._adjustedTotal = new BreakdownByTwoIDs();
			this._arc = new BreakdownByTwoIDs();
			this._effectiveARC = new BreakdownByTwoIDs();
			this._rcbEstimatedTotal = new BreakdownByTwoIDs();
			this._rcbPaid = new BreakdownByTwoIDs();
			this._rcbPreviouslyPaid = new BreakdownByTwoIDs();
			this._rcbEstimatedRemaining = new BreakdownByTwoIDs();
			this._rcbDeferredPayment = new BreakdownByTwoIDs();
			this._rcbCurrentPayment = new BreakdownByTwoIDs();
			this._rcbPaidOfDeletedItems = new BreakdownByTwoIDs();
			this._rcbPaidOfDeletedItemsSup = new BreakdownByTwoIDs();
			this._rcbPaidItems = new BreakdownByTwoIDs();
			this._rcbOverpayment = new BreakdownByTwoIDs();
			this._acvCreditItems = new BreakdownByTwoIDs();
			this._acvCreditItemsCurSup = new BreakdownByTwoIDs();
			this._rcBenPendGrouped = new BreakdownByTwoIDs();
			this._rcBenPendUnGrouped = new BreakdownByTwoIDs();
			this._singleLimitAdjRC = new BreakdownByTwoIDs();
			this._singleLimitAdjRCRem = new BreakdownByTwoIDs();
			this._directReplacement = new BreakdownByTwoIDs();
			this._insuredsAmountOwedForReplacement = new BreakdownByTwoIDs();
			this._singleLimitReducedRC = new BreakdownByTwoIDs();
			this._singleLimitReducedRCRem = new BreakdownByTwoIDs();
			this._numItemActs = new BreakdownByIdDoubleVal();
			this._actsWithRemaining = new BreakdownByIdDoubleVal();
			this._numActOverrides = new BreakdownByIdDoubleVal();
			this._actOverrideAmt = new BreakdownByIdDoubleVal();
			this._sfEstimateTotal = new BreakdownByTwoIDs();
			this._sfOverLimitTotal = new BreakdownByTwoIDs();
			this._sfOverSingleLimit = new BreakdownByTwoIDs();
		}

		void ResetCoverageList()
		{
			this._coverageList = new PTCoverageList();
			// The benefits-within-coverage object is kept across resets; only its coverage list
			// reference is swapped.
			this._ptBenefitsWithinCoverageItems.PTCoverageList = this._coverageList;
		}

		void ResetAggregateValues()
		{
			this._acv = new BreakdownByTwoIDs();
			this._adjACVSet = new BreakdownByTwoIDs();
			this._adjACVSetNoDeduct = new BreakdownByTwoIDs();
			this._adjACVSetCov = new BreakdownByIdDoubleVal();
			this._salvageInsured = new BreakdownByTwoIDs();
			this._salvageOther = new BreakdownByTwoIDs();
			this._salvageTotal = new BreakdownByTwoIDs();
			this._totalAcvSettlement = new BreakdownByTwoIDs();
			this._outACVSet = new BreakdownByTwoIDs();
			this._outACVSetOld = new BreakdownByTwoIDs();
			this._outACVSetCov = new BreakdownByIdDoubleVal();
			this._rcBenPend = new BreakdownByTwoIDs();
			this._rcBenPendCov = new BreakdownByIdDoubleVal();
			this._rcBenPendCovIgnoreACV = new BreakdownByIdDoubleVal();
			this._rcBenRem = new BreakdownByTwoIDs();
			this._rcBenRemCov = new BreakdownByIdDoubleVal();
			this._totalPaymentPending = new BreakdownByIdDoubleVal();
			this._overpayment = new BreakdownByTwoIDs();
			this._overpaymentCov = new BreakdownByIdDoubleVal();
			this._deductAbsorbedBySubs = new BreakdownByTwoIDs();
			this._coInsPendCov = new BreakdownByIdDoubleVal();
			this._defAdjust = new BreakdownByIdDoubleVal();
			this._dedApplied = new BreakdownByTwoIDs();
		}

		/// <summary>
		/// The same object for the instance's lifetime; each accumulation clears and refills its
		/// item list.
		/// </summary>
		public PTBenefitsWithinCoverage PTBenefitsWithinCoverageItems
		{
			get
			{
				return this._ptBenefitsWithinCoverageItems;
			}
		}

		/// <summary>
		/// Read from the estimate on every access; it switches outstanding deferred, total payment
		/// pending and remaining RCB to the benefit-item calculations.
		/// </summary>
		public bool PTBenefitsWithinCoverage
		{
			get
			{
				return this._estData.Estimate.Info.PTBenefitsWithinCoverage;
			}
		}

		/// <summary>
		/// With the Defect27_5ResetReprice switch on, each coverage gets its own additional charges
		/// from the document; otherwise all permits and fees go to the loss-of-use coverage given
		/// to the constructor and other coverages get 0.
		/// </summary>
		public double GetPermitsAndFees(int covID)
		{
			if (!this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5ResetReprice))
			{
				return (covID != this._louCov) ? 0d : this._ptDoc.PermitsAndFees;
			}
			return this._ptDoc.AdditionalChargesAmts.GetAmount(covID);
		}

		/// <summary>
		/// Returns the snapshot child for a payment index, accumulating it on first use, or null
		/// for voided payments, snapshot instances and unknown indices; Accumulate must have run,
		/// since the child table is created there.
		/// </summary>
		public WorksheetAmounts GetAmountsForPayment(int pmtIndex)
		{
			if (this._snapshotAmounts.TryGetValue(pmtIndex, out WorksheetAmounts wa))
			{
				wa.AccumulateIfNecessary();
				return wa;
			}
			return null;
		}

		// -- Total Indemnity Amounts
		public double GetTotalIndemnityCosts(int covID)
		{
			return this._totalIndemnityCost.GetAmountByID(covID);
		}

		public double GetTotalIndemnityCosts(IEnumerable<int> covIDs)
		{
			return GetBreakdownAmtByCovIDList(this._totalIndemnityCost, covIDs, true);
		}

		// -- Total Payments
		public double GetTotalPayments(IEnumerable<int> covIDs)
		{
			// Total payments combine non-loss-of-use and loss-of-use paid, each summed with
			// negatives allowed.
			return this.GetTotNonLOUPaid(covIDs) + this.GetTotLOUPaid(covIDs);
		}

		public double GetTotLOUPaid(int covID)
		{
			return this._louPaid.GetAmountByID(covID);
		}

		public double GetTotLOUPaid(IEnumerable<int> covIDs)
		{
			return GetBreakdownAmtByCovIDList(this._louPaid, covIDs, true);
		}

		public double GetTotNonLOUPaid(int covID)
		{
			return this._nonLOUPaidCov.GetAmountByID(covID);
		}

		// This is the nonLOU pmt total for a single coverage not including subcov total
		public double GetTotNonLOUPaid(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._nonLOUPaidCov, covIDList, true);
		}

		// -- Advances

		public double GetAdvancesPaid(int covID)
		{
			return this._advancesPaid.GetAmountByID(covID);
		}

		public double GetAdvancesPaid(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._advancesPaid, covIDList, true);
		}

		// -- ACV INDEMNITY (Payment Tracker)

		public double GetACVPaid(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._acvPaid, covID, subCovID);
		}

		public double GetACVPaid(int covID)
		{
			return this._acvPaidCov.GetAmountByID(covID);
		}

		public double GetACVPaid(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._acvPaidCov, covIDList, true);
		}

		// -- RC INDEMNITY (Payment Tracker)

		public double GetRCPaid(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._rcPaid, covID, subCovID);
		}

		public double GetRCPaid(int covID)
		{
			return this._rcPaidCov.GetAmountByID(covID);
		}

		public double GetRCPaid(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._rcPaidCov, covIDList, true);
		}

		public double GetRCPaidSup(int covID, int suppNum)
		{
			return GetBreakdownAmtByCovAndSubCov(this._rcPaidSup, covID, suppNum);
		}

		public double GetRCPaidBeforeSup(IEnumerable<int> covIDList, int suppNum)
		{
			double reducedRCAmount = 0;
			if (covIDList != null)
			{
				foreach (int covID in covIDList)
				{
					reducedRCAmount += this.GetRCPaidBeforeSup(covID, suppNum);
				}
			}
			return SysMath.Round(reducedRCAmount, 2);
		}

		/// <summary>
		/// Sums RC paid for one coverage over keys from suppNum down to 1; since each payment sits
		/// under its supplement number plus one, suppNum n covers supplements 0 through n-1.
		/// Example: payments on supplements 0 and 1 sit under keys 1 and 2, and asking for 2 sums
		/// both. _d50982 reads the per-sub buckets' coverage totals, otherwise the coverage-level
		/// buckets.
		/// </summary>
		public double GetRCPaidBeforeSup(int covID, int suppNum)
		{
			if (this._rcPaidBeforeSup.Count == 0)
			{
				return 0;
			}
			// If passed in with supplementnumber less than 0, corresponds with user does not care about supplement number
			if (suppNum < 0)
			{
				suppNum = this._rcPaidBeforeSup.Keys[this._rcPaidBeforeSup.Count - 1];
			}

			double reducedRC = 0;
			for (int i = suppNum; i > 0; i--)
			{
				if(this._d50982)
				{
					if (this._rcPaidBeforeSup.ContainsKey(i))
					{
						reducedRC += this._rcPaidBeforeSup[i].GetTotalByLeftID(covID);
					}
				}
				else
				{
					if (this._rcPaidBeforeSupCov.ContainsKey(i))
					{
						reducedRC += this._rcPaidBeforeSupCov[i].GetAmountByID(covID);
					}
				}
			}
			return SysMath.Round(reducedRC, 2);
		}

		/// <summary>
		/// Same walk for one sub-coverage, always from the per-sub buckets; a suppNum of 0 or less
		/// returns 0.
		/// </summary>
		public double GetRCPaidBeforeSup(int covID, int subCovID, int suppNum)
		{
			double retVal = 0;
			while (suppNum > 0)
			{
				if (this._rcPaidBeforeSup.ContainsKey(suppNum))
				{
					retVal += this._rcPaidBeforeSup[suppNum].GetAmountByID(covID, subCovID);
				}
				suppNum--;
			}
			return SysMath.Round(retVal, 2);
		}

		public double GetRCPaidTotal()
		{
			return this._rcPaid.Total;
		}

		/// <summary>
		/// Reads the deleted-items breakdown keyed by coverage and supplement; a negative suppNum
		/// sums every supplement of the coverage.
		/// </summary>
		public double GetTotalRCBPaidOfDeletedItems(IEnumerable<int> covIDList, int suppNum)
		{
			double totRCBPaidOfDelItems = 0;
			if (covIDList != null)
			{
				foreach (int covID in covIDList)
				{
					totRCBPaidOfDelItems += (suppNum < 0)
							? this._rcbPaidOfDeletedItemsSup.GetTotalByLeftID(covID)
							: this._rcbPaidOfDeletedItemsSup.GetAmountByID(covID, suppNum);
				}
			}
			return SysMath.Round(totRCBPaidOfDelItems, 2);
		}

		public double GetTotalRCBPaidOfDeletedItems(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._rcbPaidOfDeletedItems, covID, subCovID);
		}


		/// <summary>
		/// suppNum is looked up as the second key of _rcbPaidItems; a negative value sums all of
		/// the coverage's entries.
		/// </summary>
		public double GetRCPaidOnSupItems(IEnumerable<int> covIDList, int suppNum)
		{
			double totRCBPaidOfSupItems = 0;
			if (covIDList != null)
			{
				foreach (int covID in covIDList)
				{
					totRCBPaidOfSupItems += (suppNum < 0)
							? this._rcbPaidItems.GetTotalByLeftID(covID)
							: this._rcbPaidItems.GetAmountByID(covID, suppNum);
				}
			}
			return SysMath.Round(totRCBPaidOfSupItems, 2);
		}

		/// <summary>
		/// RCB paid on deleted items is reduced by item RCB paid beyond the RC paid before the
		/// supplement. Example: 500 on deleted items, 800 on items and 600 before the supplement
		/// leave 200 beyond it, so 300 is returned; if item RCB doesn't exceed it, the full 500
		/// stays.
		/// </summary>
		public double GetReducedRCBPaidOfDeletedItems(IEnumerable<int> covIDList, int suppNum)
		{
			double totRCBPaidOfDelItems = GetTotalRCBPaidOfDeletedItems(covIDList, suppNum);

			double reducedRCAmount = this.GetRCPaidBeforeSup(covIDList, suppNum);

			// May cause issues with BeforeSup amts being included in OnSup items at the item level?
			double totRCBPaidNotOnSupItems = this.GetRCPaidOnSupItems(covIDList, suppNum) - reducedRCAmount;

			if (SysMath.CompareDoubles(totRCBPaidNotOnSupItems, 0) > 0)
			{
				totRCBPaidOfDelItems = Math.Max(totRCBPaidOfDelItems - totRCBPaidNotOnSupItems, 0);
			}
			return SysMath.Round(totRCBPaidOfDelItems, 2);
		}

		// This version of the function should only be called from amounts where the suppnum is not yet incremented
		public double GetReducedRCBPaidOfDeletedItemsIncludingLastPayment(int covID, int subCovID)
		{
			double totRCBPaidOfDelItems = GetTotalRCBPaidOfDeletedItems(covID, subCovID);

			// Asking for the document's supplement plus one includes payments made on the current
			// supplement.
			double reducedRCAmount = this.GetRCPaidBeforeSup(covID, subCovID, this._ptDoc.SupplementNum + 1);

			double totRCBPaidNotOnSupItems = this._rcbPaidItems.GetAmountByID(covID, subCovID) - reducedRCAmount;

			if (SysMath.CompareDoubles(totRCBPaidNotOnSupItems, 0) > 0)
			{
				totRCBPaidOfDelItems = Math.Max(totRCBPaidOfDelItems - totRCBPaidNotOnSupItems, 0);
			}
			return SysMath.Round(totRCBPaidOfDelItems, 2);
		}

		/// <summary>
		/// The SF estimate total read here is already shifted by AdjustSFAmount; remaining RCB and
		/// non-recoverable depreciation across the listed coverages come off it.
		/// </summary>
		public double GetSFACVSubtotal(CoverageIDList covIDList)
		{
			double estimateTotalWithSingleLimitCoverages = this.GetWorksheetDataPiece(PTDataPiece.SFEstimateTotal, covIDList);
			double rcbEstRemaining = this.GetRCBEstRem(covIDList);
			double nonRecDepr = this.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList);

			double sub = estimateTotalWithSingleLimitCoverages - rcbEstRemaining - nonRecDepr;
			return sub;
		}

		/// <summary>
		/// Amount due is the SF subtotal less deductibles, SF over-limit amounts, non-loss-of-use
		/// payments, direct replacement and insured salvage. AdjustSFAmount calls this with its
		/// reentry flag set, so the subtotal read from inside it is not adjusted again.
		/// </summary>
		public double GetSFAmountDueCustomer(CoverageIDList covIDList)
		{
			double subTotal = this.GetSFACVSubtotal(covIDList);

			GetDeductibleExcessACVExcessRCFromCoverageIDList(covIDList, out double deduct, out double excessACV, out double excessRC);

			/*
			 * It's called SFOverage, but almost certainly means SFOverLimit,
			 * since it's being used for legacy SF formatting of EOP
			 */
			double overage = this.GetWorksheetDataPiece(PTDataPiece.SFOverage, covIDList);

			// AmountDueCustomer
			double paymentsMade = this.GetTotNonLOUPaid(covIDList);

			double other = this.GetDirectReplacement(covIDList) + this.GetSalvageInsured(covIDList);
			double amountDue = (subTotal - deduct - overage - paymentsMade - other);
			return amountDue;
		}

		/// <summary>
		/// Uses the last payment in the list, voided or not; with no coverage IDs the whole payment
		/// amount is returned, otherwise only distributions for the listed coverages are summed.
		/// </summary>
		public double GetCurrentPaymentAmount(CoverageIDList covIDs)
		{
			double amount = 0;
			IPTPaymentDoc lastPayment = ((IEnumerable<IPTPaymentDoc>)this._ptDoc.Payments.Items).LastOrDefault();
			if (this._ptDoc != null && lastPayment != null)
			{
				if (covIDs == null || covIDs.Count == 0)
				{
					amount = lastPayment.GetAmount();
				}
				else
				{
					foreach (IPTPaymentDistDoc pmtDist in lastPayment.PTPaymentDists.Items)
					{
						if (covIDs.Contains(pmtDist.CoverageID))
						{
							amount += pmtDist.Amount;
						}
					}
				}
			}
			return amount;
		}

		/// <summary>
		/// Sums deductible, excess ACV and excess RC over the listed coverages.
		/// </summary>
		void GetDeductibleExcessACVExcessRCFromCoverageIDList(CoverageIDList covIDList, out double deductible, out double excessACV, out double excessRC)
		{
			deductible = 0;
			excessACV = 0;
			excessRC = 0;

			foreach (int covID in covIDList)
			{
				IPTDeductDoc dedDoc = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID);
				deductible += dedDoc.Deduct;
				excessACV += dedDoc.ExcessACV;
				excessRC += dedDoc.ExcessRC;
			}
		}

		/// <summary>
		/// if covID is negative, delivers credit of all deferred items.  Otherwise returns the total of all deferred items which have the respective coveragetype,
		/// or, if subcovID is negative, all subcovTypes of that coverageType.
		/// </summary>
		/// <param name="covID">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <param name="subCovID">
		/// A <see cref="System.Int32"/>
		/// </param>
		/// <returns>
		/// A <see cref="System.Double"/>
		/// </returns>
		public double GetTotalACVOfCreditItems(int covID, int subCovID, bool curSupOnly)
		{
			// curSupOnly switches to the credits recorded as drops since the last supplement.
			if (covID < 0)
			{
				return curSupOnly ? this._acvCreditItemsCurSup.Total : this._acvCreditItems.Total;
			}
			else if (subCovID < 0)
			{
				return curSupOnly ? this._acvCreditItemsCurSup.GetTotalByLeftID(covID) :
						this._acvCreditItems.GetTotalByLeftID(covID);
			}
			else
			{
				return curSupOnly ? this._acvCreditItemsCurSup.GetAmountByID(covID, subCovID) :
						this._acvCreditItems.GetAmountByID(covID, subCovID);
			}
		}

		public double GetTotalACVOfCreditItems(CoverageIDList covIDList, bool curSupOnly)
		{
			double totalCreditsACVOfItems = 0;
			if (covIDList != null)
			{
				foreach (int covID in covIDList)
				{
					totalCreditsACVOfItems += this.GetTotalACVOfCreditItems(covID, -1, curSupOnly);
				}
			}
			return SysMath.Round(totalCreditsACVOfItems, 2);
		}

		public double GetTotalRCOverpayment(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._rcbOverpayment, covID, subCovID);
		}

		public double GetTotalRCOverpayment(CoverageIDList covIDList)
		{
			double totalRCOverpayment = 0;
			if (covIDList != null)
			{
				foreach (int covID in covIDList)
				{
					totalRCOverpayment += this.GetTotalRCOverpayment(covID, -1);
				}
			}
			return SysMath.Round(totalRCOverpayment, 2);
		}

		public double GetOverpayment(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._overpayment, covID, subCovID);
		}

		public double GetOverpayment(int covID)
		{
			CoverageIDList coverageIDs = new CoverageIDList();

			coverageIDs.Add(covID);

			return this.GetOverpayment(coverageIDs);
		}

		/// <summary>
		/// With the Defect27_5UCResetReprice switch on, each coverage is checked on its own and
		/// only negative results add up, and with _isSolveLio the settlement may stay negative and
		/// a negative outstanding settlement lowers the result. Otherwise settlements are clamped
		/// per coverage but payments are netted over the whole list. Example: net results of -200
		/// and +300 give 200 in the first form and 0 in the second.
		/// </summary>
		public double GetOverpayment(IEnumerable<int> covIDList)
		{
			if (this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5UCResetReprice))
			{
				double overpayment = 0;
				if (covIDList != null)
				{
					foreach (int covID in covIDList)
					{
						// Add overpayment for the given coverage
						CoverageIDList covOut = new CoverageIDList(new int[] { covID });

						double totAdjACVSetCov = this._adjACVSetCov.GetAmountByID(covID);
						totAdjACVSetCov = this._isSolveLio ?  totAdjACVSetCov : (SysMath.AtLeastZero(totAdjACVSetCov));
						// -Nonrecoverable Depreciation
						// -Salvage
						// -'No Prior Payments - Attorney Fees Should be Allowed'
						//   => total - remaining rcb - non-rec dep - aff
						// -AdvancesPaid
						// -ACVPaid
						// Note: if the deductible is used up by an additional coverage, making settlement negative
						//   its not causing an overpayment
						// ReceiptRoundingDiff not subtracted, since itwill be subtracted in reducedRCBPaid

						double reducedRCBPaid = (this._d50982)
								? this.GetReducedRCBPaidOfDeletedItems(covOut, -1)
								: this.GetTotalRCBPaidOfDeletedItems(covOut, -1);

						double excessACV = this._ptDoc.Deducts.GetByIDCreateIfNecessary(covID).ExcessACV;

						double total = SysMath.Round(totAdjACVSetCov -
								this.GetDirectReplacement(covOut) - this.GetAdvancesPaid(covOut) - this.GetACVPaid(covOut) -
								reducedRCBPaid - excessACV, 2);
						if (SysMath.IsNegative(total))
						{
							overpayment -= total;
						}
					}
				}

				// Anytime there is a negative settlement, put it back into the overpayment
				if (this._isSolveLio)
				{
					double settledOverpayment = this.GetOutstandingACVSettlementCov(covIDList);
					if (SysMath.CompareDoubles(settledOverpayment, 0) < 0)
					{
						overpayment = SysMath.AtLeastZero(overpayment + settledOverpayment);
					}
				}

				return overpayment;
			}
			else
			{
				if (covIDList != null)
				{
					double totAdjACVSetCov = 0;

					foreach (int covID in covIDList)
					{
						// Add overpayment for the given coverage
						totAdjACVSetCov += Math.Max(0, this._adjACVSetCov.GetAmountByID(covID));
					}

					if (covIDList != null)
					{
						double reducedRCBPaid = (this._d50982)
								? this.GetReducedRCBPaidOfDeletedItems(covIDList, -1)
								: this.GetTotalRCBPaidOfDeletedItems(covIDList, -1);

						double total = SysMath.Round(totAdjACVSetCov - this.GetDirectReplacement(covIDList) -
								this.GetAdvancesPaid(covIDList) - this.GetACVPaid(covIDList) - reducedRCBPaid, 2);
						if (SysMath.IsNegative(total))
						{
							return -total;
						}
					}
				}
				return 0;
			}
		}

		public double GetACVTotal(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._acv, covID, subCovID);
		}

		public double GetACVTotal(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._acv, covIDList);
		}

		// -- ADJUSTED ACTUAL CASH VALUE -- --

		public double GetAdjACVSet(int covID, int subCovID)
		{
			// The with-deductible settlement under _d50982, otherwise the no-deductible form.
			return GetBreakdownAmtByCovAndSubCov(this._d50982 ? this._adjACVSet : this._adjACVSetNoDeduct, covID, subCovID);
		}

		public double GetAdjACVSet(IEnumerable<int> covIDs)
		{
			return GetBreakdownAmtByCovIDList(this._d50982 ? this._adjACVSet : this._adjACVSetNoDeduct, covIDs);
		}

		/// <summary>
		/// Entries are summed with negatives allowed, then the whole sum is floored at 0.
		/// </summary>
		public double GetTotalAcvSettlement(IEnumerable<int> covIDs, SubLimitIDList sublimitIDs)
		{
			return (SysMath.AtLeastZero(GetBreakdownAmtByCovAndSubCov(this._totalAcvSettlement, covIDs, sublimitIDs, true)));
		}

		double GetOutstandingACVSettlement(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._d50982 ? this._outACVSet : this._outACVSetOld, covID, subCovID);
		}

		/// <summary>
		/// The effective forms floor each entry at 0 before summing and always read the
		/// current-style breakdown.
		/// </summary>
		public double GetEffectiveOutstandingACVSettlement(IEnumerable<int> covIDs, SubLimitIDList sublimitIDs)
		{
			return GetBreakdownAmtByCovAndSubCov(this._outACVSet, covIDs, sublimitIDs, false);
		}

		public double GetOutstandingACVSettlementCov(int covID)
		{
			return this._outACVSetCov.GetAmountByID(covID);
		}

		/// <summary>
		/// With _isSolveLio and more than one coverage, coverages flagged for an unmet deductible
		/// are floored at 0 inside the sum; a single coverage keeps its negative value.
		/// </summary>
		public double GetOutstandingACVSettlementCov(IEnumerable<int> covIDList)
		{
			BreakdownByIdIntVal noNegCovs = null;
			// Pass in shortcut from single covID function calls
			if (this._isSolveLio && covIDList.Count() > 1)
			{
				noNegCovs = this._deductibleNotMetOnNegativeACV;
			}
			return GetBreakdownAmtByCovIDList(this._outACVSetCov, covIDList, true, noNegCovs);
		}

		public double GetEffectiveOutstandingACVSettlementCov(CoverageIDList covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._outACVSetCov, covIDList, false);
		}

		// -- Deferred Payment Adjustment to keep it below the aggregate limit

		public double GetDeferredPaymentAdjustment(IEnumerable<int> covIDs)
		{
			return GetBreakdownAmtByCovIDList(this._defAdjust, covIDs, true);
		}

		// -- RCB DEFERRED PAYMENT (Claim Setup) - Pending -- --
		public double GetRCBDeferredPayment(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._rcBenPend, covID, subCovID);
		}

		public double GetRCBDeferredPaymentCov(int covID)
		{
			return this._rcBenPendCov.GetAmountByID(covID);
		}

		public double GetRCBDeferredPaymentCov(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._rcBenPendCov, covIDList, true);
		}

		public double GetRCBDeferredPaymentCovIgnoreACV(int covID)
		{
			return this._rcBenPendCovIgnoreACV.GetAmountByID(covID);
		}

		public double GetRCBDeferredPaymentCovIgnoreACV(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._rcBenPendCovIgnoreACV, covIDList, true);
		}

		// -- RCB DEFERRED PAYMENT (Claim Setup) - Not Yet Submitted -- --

		public double GetRCBEstRem(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._rcBenRem, covID, subCovID);
		}

		/// <summary>
		/// With benefits within coverage the remaining RCB comes from the benefit items instead of
		/// _rcBenRemCov.
		/// </summary>
		public double GetRCBEstRem(int covID)
		{
			return this.PTBenefitsWithinCoverage ? this.PTBenefitsWithinCoverageItems.GetTotalRemainingBenefits(covID)
					: this._rcBenRemCov.GetAmountByID(covID);
		}

		public double GetRCBEstRem(IEnumerable<int> covIDList)
		{
			return this.PTBenefitsWithinCoverage ? this.PTBenefitsWithinCoverageItems.GetTotalRemainingBenefits(covIDList)
					: GetBreakdownAmtByCovIDList(this._rcBenRemCov, covIDList, true);
		}

		public double GetSalvageInsured(int covID)
		{
			return this._salvageInsured.GetTotalByLeftID(covID);
		}

		public double GetSalvageInsured(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._salvageInsured, covIDList);
		}

		public double GetRCBCurrentPayment(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._rcbCurrentPayment, covIDList);
		}

		public double GetTotalPaymentPending(IEnumerable<int> covIDs)
		{
			BreakdownByIdIntVal noNegCovs = null;
			// Pass in shortcut from single covID function calls
			if (this._isSolveLio && covIDs.Count() > 1)
			{
				noNegCovs = this._deductibleNotMetOnNegativeACV;
			}
			return GetBreakdownAmtByCovIDList(this._totalPaymentPending, covIDs, true, noNegCovs);
		}

		public double GetDirectReplacement(int covID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._directReplacement, covID, -1);
		}

		public double GetDirectReplacement(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._directReplacement, covID, subCovID);
		}

		public double GetDirectReplacement(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._directReplacement, covIDList);
		}

		public double GetInsuredsAmountOwedForReplacement(int covID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._insuredsAmountOwedForReplacement, covID, -1);
		}

		public double GetInsuredsAmountOwedForReplacement(int covID, int subCovID)
		{
			return GetBreakdownAmtByCovAndSubCov(this._insuredsAmountOwedForReplacement, covID, subCovID);
		}

		public double GetInsuredsAmountOwedForReplacement(IEnumerable<int> covIDList)
		{
			return GetBreakdownAmtByCovIDList(this._insuredsAmountOwedForReplacement, covIDList);
		}

		public int GetNumItemActs(int covID)
		{
			return (int)this._numItemActs.GetAmountByID(covID);
		}

		public int GetNumActsWithRemaining(int covID)
		{
			return (int)this._actsWithRemaining.GetAmountByID(covID);
		}

		public int GetNumOverrideActs(int covID)
		{
			return (int)this._numActOverrides.GetAmountByID(covID);
		}

		public double GetActOverrideAmt(int covID)
		{
			return this._actOverrideAmt.GetAmountByID(covID);
		}

		//Worksheet data accumulation
		public double GetWorksheetDataPiece(PTDataPiece dp, int covID, int subCovID)
		{
			// Negative covID returns the grand total and negative subCovID the coverage total;
			// SFEstimateTotal is then shifted by AdjustSFAmount for that one coverage.
			double result = GetBreakdownAmtByCovAndSubCov(this.GetBD2IDFromDP(dp), covID, subCovID);

			if (dp == PTDataPiece.SFEstimateTotal)
			{
				CoverageIDList covIDs = new CoverageIDList();
				covIDs.Add(covID);
				this.AdjustSFAmount(covIDs, ref result);
			}
			return result;
		}

		/// <summary>
		/// Moves the SF amount by the gap between total payment pending and amount due to the
		/// customer; both branches add paymentPending minus dueCustomer. Example: pending 400 and
		/// due 350 add 50. The flag stops reentry: working out the amount due reads the SF estimate
		/// total again, and that inner read comes back unadjusted.
		/// </summary>
		void AdjustSFAmount(CoverageIDList covIDs, ref double amt)
		{
			if (this._inAdjustSFAmount)
			{
				return;
			}
			this._inAdjustSFAmount = true;
			double paymentPending = GetTotalPaymentPending(covIDs);
			double dueCustomer = GetSFAmountDueCustomer(covIDs);

			if (SysMath.CompareDoubles(paymentPending, dueCustomer) > 0)
			{
				amt += (paymentPending - dueCustomer);
			}
			else
			{
				amt -= (dueCustomer - paymentPending);
			}
			this._inAdjustSFAmount = false;
		}

		public double GetWorksheetDataPiece(PTDataPiece dp, CoverageIDList covIDList)
		{
			double result = GetBreakdownAmtByCovIDList(this.GetBD2IDFromDP(dp), covIDList);

			if (dp == PTDataPiece.SFEstimateTotal)
			{
				this.AdjustSFAmount(covIDList, ref result);
			}

			return result;
		}

		public double GetWorksheetDataPiece(PTDataPiece dp, CoverageIDList covIDList, SubLimitIDList subIDList)
		{
			double result = GetBreakdownAmtByCovAndSubCov(this.GetBD2IDFromDP(dp), covIDList, subIDList, true);

			if (dp == PTDataPiece.SFEstimateTotal)
			{
				this.AdjustSFAmount(covIDList, ref result);
			}

			return result;
		}

		/// <summary>
		/// Maps a data piece to the breakdown holding it; data pieces without a mapping throw.
		/// </summary>
		public BreakdownByTwoIDs GetBD2IDFromDP(PTDataPiece dp)
		{
			switch (dp)
			{
				case PTDataPiece.BaseAmount:
					return this._baseAmount;
				case PTDataPiece.BSC:
					return this._bsc;
				case PTDataPiece.Addons:
					return this._addons;
				case PTDataPiece.SalesTax:
					return this._salesTax;
				case PTDataPiece.ReplacementCost:
					return this._replacementCost;
				case PTDataPiece.RecoverableDepreciation:
					return this._recoverableDepreciation;
				case PTDataPiece.NonRecoverableDepreciation:
					return this._nonRecoverableDepreciation;
				case PTDataPiece.Depreciation:
					return this._depreciation;
				case PTDataPiece.ACV:
					return this._acvItems;
				case PTDataPiece.SalvageInsured:
					return this._salvageInsuredItems;
				case PTDataPiece.SalvageOther:
					return this._salvageOtherItems;
				case PTDataPiece.SalvageTotal:
					return this._salvageTotalItems;
				case PTDataPiece.AdjustedTotal:
					return this._adjustedTotal;
				case PTDataPiece.ARC:
					return this._arc;
				case PTDataPiece.EffectiveARC:
					return this._effectiveARC;
				case PTDataPiece.RCBEstimatedTotal:
					return this._rcbEstimatedTotal;
				case PTDataPiece.RCBPaid:
					return this._rcbPaid;
				case PTDataPiece.RCBPreviouslyPaid:
					return this._rcbPreviouslyPaid;
				case PTDataPiece.RCBEstimatedRemaining:
					return this._rcbEstimatedRemaining;
				case PTDataPiece.RCBDeferredPayment:
					return this._rcbDeferredPayment;
				case PTDataPiece.RCBCurrentPayment:
					return this._rcbCurrentPayment;
				case PTDataPiece.RCBPaidItems:
					return this._rcbPaidItems;
				case PTDataPiece.RCBPendGrouped:
					return this._rcBenPendGrouped;
				case PTDataPiece.RCBPendUnGrouped:
					return this._rcBenPendUnGrouped;
				case PTDataPiece.SFEstimateTotal:
					return this._sfEstimateTotal;
				case PTDataPiece.SFOverage:
					return this._sfOverLimitTotal;
				default:
					throw new Exception("Unknown data piece");
			}
		}

		public PTCoverageList GetCoverageList()
		{
			return this._coverageList;
		}

		/// <summary>
		/// Negative covID gives the grand total, negative subCovID the coverage total across subs,
		/// otherwise the single entry; a null breakdown gives 0.
		/// </summary>
		private static double GetBreakdownAmtByCovAndSubCov(BreakdownByTwoIDs bdID, int covID, int subCovID)
		{
			if (bdID == null)
			{
				return 0;
			}
			if (covID < 0)
			{
				return bdID.Total;
			}
			else if (subCovID < 0)
			{
				return bdID.GetTotalByLeftID(covID);
			}
			else
			{
				return bdID.GetAmountByID(covID, subCovID);
			}
		}

		/// <summary>
		/// With sub IDs, each entry is a coverage and sub-coverage pair and covIDList only has to
		/// be non-null; without them, whole coverages are summed. allowNegative false floors each
		/// entry at 0 before summing, and the sum is rounded to two places.
		/// </summary>
		private static double GetBreakdownAmtByCovAndSubCov(BreakdownByTwoIDs bdID, IEnumerable<int> covIDList, SubLimitIDList subIDList, bool allowNegative)
		{
			if (bdID == null || covIDList == null)
			{
				return 0;
			}
			double result = 0;

			// Note, this function is only called without subids when additional amount
			//  limits or net amount limits are applied, so this seems safe.
			if (subIDList == null || subIDList.Count == 0)
			{
				foreach (int covID in covIDList)
				{
					result += allowNegative ?
							bdID.GetTotalByLeftID(covID) :
							SysMath.AtLeastZero(bdID.GetTotalByLeftID(covID));
				}
			}
			else
			{
				foreach (int[] subID in subIDList)
				{
					result += allowNegative ?
							bdID.GetAmountByID(subID[0], subID[1]) :
							SysMath.AtLeastZero(bdID.GetAmountByID(subID[0], subID[1]));
				}
			}
			return SysMath.Round(result, 2);
		}

		private static double GetBreakdownAmtByCovIDList(BreakdownByTwoIDs bdID, IEnumerable<int> covIDList)
		{
			if (bdID == null || covIDList == null)
			{
				return 0;
			}
			double result = 0;
			foreach (int covID in covIDList)
			{
				result += bdID.GetTotalByLeftID(covID);
			}
			return SysMath.Round(result, 2);
		}

		/// <summary>
		/// Each coverage's value is floored at 0 when negatives aren't allowed or when
		/// covsToDisallowNegative holds 1 for it.
		/// </summary>
		private static double GetBreakdownAmtByCovIDList(BreakdownByIdDoubleVal bdID, IEnumerable<int> covIDList, bool allowNegative,
				BreakdownByIdIntVal covsToDisallowNegative = null)
		{
			if (bdID == null || covIDList == null)
			{
				return 0;
			}
			double result = 0;
			foreach (int covID in covIDList)
			{
				bool disallowNegSubCov = !allowNegative;
				if (covsToDisallowNegative != null && covsToDisallowNegative.GetAmountByID(covID) == 1)
				{
					disallowNegSubCov = true;
				}

				result += disallowNegSubCov ? SysMath.AtLeastZero(bdID.GetAmountByID(covID)) : bdID.GetAmountByID(covID);
			}
			return SysMath.Round(result, 2);
		}


		// --- Omnibus Accessors -- --
		private Dictionary<int, double> _covSingleItemLimits = new Dictionary<int, double>();
		/// <summary>
		/// Per coverage and sub-limit ID, the single-item limit used for item checks, 0 where the
		/// single amount is at least a positive aggregate; _covSingleItemLimits above holds only
		/// additional coverages with a positive single-item limit.
		/// </summary>
		private Dictionary<int, Dictionary<int, double>> _subCovSingleItemLimits
				= new Dictionary<int, Dictionary<int, double>>();

		// Payment Totals
		private BreakdownByTwoIDs _acvPaid = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _acvPaidCov = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _rcPaid = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _rcPaidCov = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _rcPaidSup = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _advancesPaid = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _louPaid = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _nonLOUPaid = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _nonLOUPaidCov = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _totalIndemnityCost = new BreakdownByIdDoubleVal();
		/// <summary>
		/// Keyed by payment supplement number plus one, the first per sub and the second per
		/// coverage; GetRCPaidBeforeSup walks the keys downward.
		/// </summary>
		private SysSortedList<int, BreakdownByTwoIDs> _rcPaidBeforeSup = new SysSortedList<int, BreakdownByTwoIDs>();
		private SysSortedList<int, BreakdownByIdDoubleVal> _rcPaidBeforeSupCov = new SysSortedList<int, BreakdownByIdDoubleVal>();

		// Issues from payment tracker
		private BreakdownByIdIntVal _deductibleNotMetOnNegativeACV = new BreakdownByIdIntVal();

		// -- Worksheet item data totals
		private BreakdownByTwoIDs _baseAmount = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _bsc = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _addons = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _salesTax = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _replacementCost = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _recoverableDepreciation = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _nonRecoverableDepreciation = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _depreciation = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _acvItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _salvageInsuredItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _salvageOtherItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _salvageTotalItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _adjustedTotal = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _arc = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _effectiveARC = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbEstimatedTotal = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbPaid = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbPreviouslyPaid = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbEstimatedRemaining = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbDeferredPayment = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbCurrentPayment = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbPaidOfDeletedItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbPaidOfDeletedItemsSup = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbPaidItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcbOverpayment = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _acvCreditItems = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _acvCreditItemsCurSup = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcBenPendGrouped = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _rcBenPendUnGrouped = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _singleLimitAdjRC = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _singleLimitAdjRCRem = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _directReplacement = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _insuredsAmountOwedForReplacement = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _singleLimitReducedRC = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _singleLimitReducedRCRem = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _numItemActs = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _actsWithRemaining = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _numActOverrides = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _actOverrideAmt = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _sfEstimateTotal = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _sfOverLimitTotal = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _sfOverSingleLimit = new BreakdownByTwoIDs();

		// -- Aggregate totals
		private BreakdownByTwoIDs _acv = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _adjACVSet = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _adjACVSetNoDeduct = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _adjACVSetCov = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _salvageInsured = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _salvageOther = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _salvageTotal = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _totalAcvSettlement = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _outACVSet = new BreakdownByTwoIDs();
		private BreakdownByTwoIDs _outACVSetOld = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _outACVSetCov = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _rcBenPend = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _rcBenPendCov = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _rcBenPendCovIgnoreACV = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _rcBenRem = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _rcBenRemCov = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _totalPaymentPending = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _overpayment = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _overpaymentCov = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _deductAbsorbedBySubs = new BreakdownByTwoIDs();
		private BreakdownByIdDoubleVal _coInsPendCov = new BreakdownByIdDoubleVal();
		private BreakdownByIdDoubleVal _defAdjust = new BreakdownByIdDoubleVal();
		private BreakdownByTwoIDs _dedApplied = new BreakdownByTwoIDs();

		// -- Constructors -- --
		public WorksheetAmounts(EstDataBase estData, IPaymentTrackerDoc ptDoc, bool affd, int louCov, bool isSnapshot,
				bool isBraveBex, bool isSolveLio)
		{
			this._estData = estData;
			this._ptDoc = ptDoc;
			this._affd = affd;
			// Limit application and the switches below are read once here, so later changes on the
			// estimate are not seen by this instance.
			this._applyLimits = this._estData.Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits;
			this._louCov = louCov;
			this._isSnapshot = isSnapshot;
			this._d50982 = this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982);
			this._d79414 = this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect79414);
			this._28Reprice = this._estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);
			this._isBraveBex = isBraveBex;
			this._isSolveLio = isSolveLio;
			this._ptBenefitsWithinCoverageItems = new PTBenefitsWithinCoverage(this._ptDoc, this._applyLimits);
		}

		private EstDataBase _estData;
		private IPaymentTrackerDoc _ptDoc;
		private bool _affd;
		private bool _applyLimits;
		private int _louCov;
		private bool _isSnapshot;
		private bool _d50982;
		private bool _d79414;
		private bool _28Reprice;
		private bool _isBraveBex;
		private bool _isSolveLio;
		private PTCoverageList _coverageList;
		/// <summary>
		/// Coverage ID to the sub-coverage IDs seen on payments or items; it decides which
		/// coverages get coverage info.
		/// </summary>
		private SysSortedList<int, List<int>> _usedCovs;
		/// <summary>
		/// Payment index to its snapshot child; empty on snapshot instances.
		/// </summary>
		private SysSortedList<int, WorksheetAmounts> _snapshotAmounts;
		private bool _accumulated;
		private PTBenefitsWithinCoverage _ptBenefitsWithinCoverageItems;
		/// <summary>
		/// Set only while AdjustSFAmount runs, to stop it reentering itself.
		/// </summary>
		private bool _inAdjustSFAmount;
	}
}
