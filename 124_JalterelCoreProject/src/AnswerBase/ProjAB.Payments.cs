/*
 * Answers payment-tracker questions about an item's receipts, the tracker's payments, and each
 * payment's distributions, references, group receipts and totals. Each GetValue method reads one
 * ABPair filter. If no filter follows it, the method answers QuestionID by writing _answer.
 * Otherwise it switches on the next filter's question ID and passes that filter to a narrower
 * method. The return is ABStatus: OK once _answer is set; NotFound for a missing index, payment or
 * image; InvalidAnswer for a bad payment number; NotHandled for an unknown question or a filter
 * chain that goes on too long. Coinsurance and excess answers read adjustments that GetPTPmtAdj or
 * GetPTPmtAdjAllCovs cache in fields, topped up by two helpers that find ACV left unpaid by
 * earlier payments or paid on supplements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.PaymentTracker;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.AnswerBase
{
	public partial class ProjAB
	{
		//
		private ABStatus GetValueFromPaymentTrackerItemActReceipts(ABPair filter, IPTItemActDoc itemAct)
		{
			// Replaces the passed itemAct with the one the estimate returns for its ID, and gets
			// the item document that only RCB_ESTIMATED_REMAINING uses.
			EstData.Estimate.Get(itemAct.ID, out itemAct, out var itemDoc);
			var filterItemActReceipt = filter.Next;
			// With no receipt filter, every answer is an aggregate over all of the item act's
			// receipts.
			if (filterItemActReceipt == null)
			{
				//Only ABID.RECEIPTS has been specified.
				var receipts = itemAct.Receipts;
				switch ((ABID)QuestionID)
				{
					case ABID.QTY:
						_answer = itemAct.GetQuantityReplaced(receipts);
						return ABStatus.OK;
					case ABID.AMOUNT:
						_answer = receipts.GetTotalReceiptsTotal();
						return ABStatus.OK;
					case ABID.ALLOWED:
						_answer = itemAct.GetTotalAllowedTotal(receipts, PayTrackInfo.PaymentTracker);
						return ABStatus.OK;
					case ABID.ACV:
						_answer = itemAct.GetACVTotal(PayTrackInfo.PaymentTracker, receipts);
						return ABStatus.OK;
					case ABID.RCB:
						_answer = itemAct.GetRCBenefitsTotal(receipts, PayTrackInfo.PaymentTracker);
						return ABStatus.OK;
					case ABID.QTY_NOT_REPLACED:
						_answer = itemAct.GetQuantityNotReplaced(receipts);
						return ABStatus.OK;
					case ABID.RCB_ESTIMATED_REMAINING:
						_answer = itemAct.GetRemainingRCBenefits(PayTrackInfo.PaymentTracker, itemDoc, receipts);
						return ABStatus.OK;
				}
			}
			else switch ((ABID)filterItemActReceipt.Question.QuestionID)
				{
					// The RECEIPT filter's answer is the zero-based receipt index that is passed
					// down.
					case ABID.RECEIPT:
						return GetValueFromPaymentTrackerItemActReceipt(filterItemActReceipt, itemAct,
							filterItemActReceipt.Answer.GetInt());

				}
			// Reached for an unrecognized question in either branch.
			return ABStatus.NotHandled;
		}
		//
		private ABStatus GetValueFromPaymentTrackerItemActReceipt(ABPair filter, IPTItemActDoc itemAct, int receiptIdx)
		{
			// A single receipt is the end of the chain, so any further filter is not handled.
			if (filter.Next != null) return ABStatus.NotHandled;
			var receipts = itemAct.Receipts;
			// Indexes past the end give NotFound: with 3 receipts, index 3 returns NotFound.
			if (receiptIdx >= receipts.Items.Count) return ABStatus.NotFound;
			var receipt = receipts.Items[receiptIdx];
			if (receipt == null) return ABStatus.NotFound;
			switch ((ABID)QuestionID)
			{
				case ABID.DESC:
					_answer = receipt.Desc;
					return ABStatus.OK;
				case ABID.QTY:
					_answer = receipt.Qty;
					return ABStatus.OK;
				case ABID.AMOUNT:
					_answer = receipt.ReceiptTotal;
					return ABStatus.OK;
				case ABID.ALLOWED:
					_answer = itemAct.GetTotalAllowed(receipts, receipt, PayTrackInfo.PaymentTracker);
					return ABStatus.OK;
				case ABID.ACV:
					_answer = itemAct.GetACV(receipts, receipt);
					return ABStatus.OK;
				case ABID.RCB:
					_answer = itemAct.GetRCBenefits(receipts, receipt, PayTrackInfo.PaymentTracker);
					return ABStatus.OK;
				case ABID.DATE:
					_answer = receipt.Date;
					return ABStatus.OK;
				case ABID.NOTE:
					_answer = receipt.Note;
					return ABStatus.OK;
				case ABID.IMAGE_EXISTS:
					_answer = receipt.HasImage;
					return ABStatus.OK;
				case ABID.IMAGE:
					if (receipt.HasImage)
					{
						// The receipt holds only an image ID. The image record is looked up in the
						// tracker's ReceiptImages, and its content is then fetched by file name. A
						// null attachment becomes NotFound.
						var image = _estData.Estimate.PaymentTracker.ReceiptImages.GetById(receipt.ImageID);
						_answer = _estData.GetAttachmentSync(image.ImageReference.XssFileName);
						return (_answer != null) ? ABStatus.OK : ABStatus.NotFound;
					}
					// If no image, return "image not found".
					return ABStatus.NotFound;
				// The ID is reported only when HasImage is set, so a stale ImageID on an imageless
				// receipt is never returned.
				case ABID.IMAGE_ID:
					if (receipt.HasImage)
					{
						_answer = receipt.ImageID;
						return ABStatus.OK;
					}
					// If no image, return "image not found".
					return ABStatus.NotFound;
			}
			return ABStatus.NotHandled;
		}
		//
		private ABStatus GetValueFromPaymentTrackerPayments(ABPair filter)
		{
			var filterPayment = filter.Next;
			// With no payment filter, only tracker-wide counts and totals can be answered.
			if (filterPayment == null)
			{
				//Only ABID.PAYMENTS has been specified.
				switch ((ABID)QuestionID)
				{
					case ABID.TOTAL_PAYMENTS:
						// The total is built from every coverage in the estimate, so it is not
						// limited to the coverages of any one payment.
						var allCovs = new CoverageIDList();
						_estData.Estimate.FillWithAllCoverages(allCovs);
						_answer = _estData.Estimate.PaymentTracker.GetTotalPayments(_estData.Estimate, allCovs);
						return ABStatus.OK;
					case ABID.PAYMENT_COUNT:
						_answer = _estData.Estimate.PaymentTracker.Payments.Items.Count;
						return ABStatus.OK;
				}
				// At this level an unknown question yields NotFound, not NotHandled.
				return ABStatus.NotFound;
			}
			switch ((ABID)filterPayment.Question.QuestionID)
			{
				case ABID.PAYMENT:
					// A number that is out of range, or a current payment that is out of range,
					// gives InvalidAnswer before any lookup.
					if (!GetPaymentNum(filterPayment, out int num))
						return ABStatus.InvalidAnswer;
					return GetValueFromPaymentTrackerPayment(filterPayment, num);
			}
			return ABStatus.NotHandled;
		}
		//
		private bool GetPaymentNum(ABPair filter, out int paymentNum)
		{
			// The answer "C", in any case, selects the estimate's current payment; any other
			// answer is read as an integer. Either way it must fall in [0, Count). With 4
			// payments, "c" with current payment 2 passes, while 4 or -1 fails.
			if (filter.Answer.Answer is string && String.Compare(filter.Answer.GetString(), "C", StringComparison.OrdinalIgnoreCase) == 0)
				paymentNum = _estData.CurrentPaymentTrackerPayment;
			else
				paymentNum = filter.Answer.GetInt();
			if (paymentNum < 0 || paymentNum >= _estData.Estimate.PaymentTracker.Payments.Items.Count)
				return false;
			return true;
		}
		//
		private ABStatus GetValueFromPaymentTrackerPayment(ABPair filter, int paymentNum)
		{
			var payments = _estData.Estimate.PaymentTracker.Payments;
			// Both a failed GetNth and a null entry give NotFound.
			if (!payments.GetNth(paymentNum, out var payment) || payment == null)
				return ABStatus.NotFound;
			// These are the worksheet amounts for this payment. They may be null, so later cases
			// check for null and fall back or use 0.0.
			var wsAmounts = PayTrackInfo.Amounts.WSAmounts.GetAmountsForPayment(paymentNum);
			var filterPaymentItem = filter.Next;
			if (filterPaymentItem == null)
			{
				switch ((ABID)QuestionID)
				{
					case ABID.SUPPLEMENT:
						_answer = payment.SupplementNum;
						return ABStatus.OK;
					case ABID.IS_SUPPLEMENT:
						{
							// The flags are computed from the coverages in the payment's
							// distributions; the type text output is discarded here.
							var flags = PTInfo.GetPaymentFlags(PayTrackInfo, payment.PTPaymentDists.GetCoverageIDList(), payment, out _);
							// A payment flagged to print a supplement is also reported as a
							// supplement.
							_answer = (flags & PTPayTypeFlags.Supplement) > 0 || (flags & PTPayTypeFlags.PrintSupp) > 0;
						}
						return ABStatus.OK;
					case ABID.VOIDED:
						_answer = payment.Voided;
						return ABStatus.OK;
					case ABID.RECUT:
						_answer = payment.Recut;
						return ABStatus.OK;
					case ABID.TYPE:
						_answer = payment.PaymentType;
						return ABStatus.OK;
					case ABID.TYPE_TEXT:
						// This is the same call as IS_SUPPLEMENT, but here the flags are ignored
						// and only the type text is kept.
						PTInfo.GetPaymentFlags(PayTrackInfo, payment.PTPaymentDists.GetCoverageIDList(), payment, out string type);
						_answer = type;
						return ABStatus.OK;
					case ABID.DATE:
						_answer = payment.Date;
						return ABStatus.OK;
					case ABID.AMOUNT:
						_answer = payment.GetAmount();
						return ABStatus.OK;
					case ABID.ACV:
						_answer = payment.ACVAmount;
						return ABStatus.OK;
					case ABID.RCD_AMOUNT:
						_answer = payment.RCDeferredAmount;
						return ABStatus.OK;
					case ABID.RCB_DEFERRED_PAYMENT:
						// When no per-payment worksheet amounts exist, the overall worksheet
						// amounts are used for the payment's coverages.
						_answer = wsAmounts != null
							? wsAmounts.GetRCBCurrentPayment(payment.PTPaymentDists.GetCoverageIDList())
							: PayTrackInfo.Amounts.WSAmounts.GetRCBCurrentPayment(payment.PTPaymentDists.GetCoverageIDList());
						return ABStatus.OK;
					case ABID.ACV_PAID:
						{
							// Reads the snapshot stored with the payment, not the live tracker,
							// and is limited to the payment's coverages.
							_answer = payment.PaymentTrackerSnapShot.GetSummedACVOfItemsPaid(payment.PTPaymentDists.GetCoverageIDList());
							return ABStatus.OK;
						}
					case ABID.PRIOR_ACV:
						//This uses PaymentTrackerSnapShot, so check to see if any RC from any prior payments are now removed from PTInfoPayTrackerSnapshot.  This question
						//would be used for prior PR and MP payments.
						if (SysMath.CompareDoubles(payment.GetAmount(), payment.RCDeferredAmount) != 0)
						{
							var covs = payment.PTPaymentDists.GetCoverageIDList();
							var diffs = PTInfo.GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, PayTrackInfo, covs);
							_answer = diffs.TotalItemsAddedACV;
						}
						else
							_answer = 0.0;
						return ABStatus.OK;
					case ABID.DEDUCT_ADJUSTED:
						// Adds the prior unused deductible taken from the payment's snapshot
						// (called with true) to PayTrackInfo.GetResDedFromPayment for this
						// payment.
						_answer = PTInfo.GetPriorUnusedDeductible(payment.PaymentTrackerSnapShot, payment.PTPaymentDists.GetCoverageIDList(), true) + PayTrackInfo.GetResDedFromPayment(payment);
						return ABStatus.OK;
					case ABID.DELETED:
					case ABID.ADDITIONS:
						//This uses PaymentTrackerSnapShot, so check to see if any RC from any prior payments are now removed from PTInfoPayTrackerSnapshot.  This question
						//would be used for prior PR and MP payments.
						if (SysMath.CompareDoubles(payment.GetAmount(), payment.RCDeferredAmount) != 0)
						{
							var covs = payment.PTPaymentDists.GetCoverageIDList();
							// Diffs the payment's snapshot against the current PayTrackInfo for
							// the payment's coverages. The shared case then picks either the ACV
							// added or the ACV deleted.
							var diffs = PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot,
								PayTrackInfo, covs, false, false, false, false);
							diffs.GetACVAdditionsAndDeletions(out double added, out double deleted, false);
							_answer = ((ABID)QuestionID == ABID.ADDITIONS) ? added : deleted;
						}
						else
							_answer = 0.0;
						return ABStatus.OK;
					case ABID.COINSURANCE:
						// GetPTPmtAdj fills _cachedPTPmtAdj for this payment and must run before
						// the cache is read.
						GetPTPmtAdj(paymentNum);
						{
							// Both parts are rounded to cents before they are added: CoInsRC
							// 100.456 becomes 100.46, plus a post-adjustment CoInsACV of 20.004
							// becoming 20.00, for a total of 120.46. The ACV part is added only
							// when the helper returns true.
							var total = SysMath.Round(_cachedPTPmtAdj.CoInsRC, 2);
							//now get any 2nd loss type.
							if (GetACVAdjForPrevUnpaidAndSupplement(paymentNum, payment, out var postAdj))
								total += SysMath.Round(postAdj.CoInsACV, 2);
							_answer = total;
						}
						return ABStatus.OK;
					case ABID.EXCEEDING_LIMITS:
						{
							// This follows the coinsurance pattern: cached RC excess, plus the ACV
							// excess from prior-unpaid and supplement adjustments when present.
							GetPTPmtAdj(paymentNum);
							var total = SysMath.Round(_cachedPTPmtAdj.ExcessRC, 2);
							//now get any 2nd loss type.
							if (GetACVAdjForPrevUnpaidAndSupplement(paymentNum, payment, out var postAdj))
								total += SysMath.Round(postAdj.ExcessACV, 2);
							_answer = total;
						}
						return ABStatus.OK;
					case ABID.OVERAGE:
						GetPTPmtAdj(paymentNum);
						// Overage comes straight from the cached adjustments, with no ACV top-up
						// and no rounding.
						_answer = _cachedPTPmtAdj.OverPayment;
						return ABStatus.OK;
					case ABID.CHECK_NUM:
						_answer = payment.CheckNumber;
						return ABStatus.OK;
					case ABID.USER_ID:
						_answer = payment.UserID;
						return ABStatus.OK;
					case ABID.NOTE:
						_answer = payment.Note;
						return ABStatus.OK;
					case ABID.DEFERRED_NOTES:
						_answer = payment.DeferredNotes;
						return ABStatus.OK;
					case ABID.PAYMENT_DIST_COUNT:
						_answer = payment.PTPaymentDists.Items.Count;
						return ABStatus.OK;
					case ABID.PAYMENT_REF_COUNT:
						_answer = payment.PTPaymentRefs.Items.Count;
						return ABStatus.OK;
					//
					case ABID.PMT_GRP_RECEIPTS_CNT:
						// If the group receipts can't be built, the count is 0.
						_answer = GetPTPmtGrpReceipts(paymentNum, out var grpRecs) ? grpRecs.Count : 0;
						return ABStatus.OK;
					case ABID.NON_REC_DEPREC:
						// Reuses the grpRecs variable declared in the previous case, because
						// switch sections share a scope.
						_answer = GetPTPmtGrpReceipts(paymentNum, out grpRecs) ? grpRecs.HasNonRecDep : false;
						return ABStatus.OK;
				}
			}
			else switch ((ABID)filterPaymentItem.Question.QuestionID)
				{
					case ABID.PAYMENT_TRACKER:
						// The rest of the filter chain is evaluated against this payment's
						// snapshot and worksheet amounts, not the live tracker.
						return GetValueFromPaymentTracker(filterPaymentItem.Next, payment.PaymentTrackerSnapShot,
							wsAmounts, true);
					case ABID.PAYMENT_DIST:
						{
							int paymentDistIdx = filterPaymentItem.Answer.GetInt();
							// The distribution index comes from the filter's answer; range checks
							// happen in the callee.
							return GetValueFromPaymentTrackerPaymentDist(filterPaymentItem, payment, paymentDistIdx);
						}
					case ABID.PAYMENT_REF:
						{
							int paymentRefIdx = filterPaymentItem.Answer.GetInt();
							return GetValueFromPaymentTrackerPaymentRef(filterPaymentItem, paymentNum, paymentRefIdx);
						}
					case ABID.LOSS_OF_USE:
						// The two trailing arguments are passed as null at this entry point.
						return GetValueFromPaymentTrackerPaymentLossOfUse(filterPaymentItem, payment, null, null);
					case ABID.GROUP_RECEIPT:
						return GetValueFromPTPmtGrpReceipt(filterPaymentItem, paymentNum);
					case ABID.TOTAL_PAYMENTS:
						// Per-payment totals are resolved over all coverages by
						// GetValueFromPTPaymentTotalPayments.
						return GetValueFromPTPaymentTotalPayments(filterPaymentItem, paymentNum, payment, wsAmounts);
				}
			return ABStatus.NotHandled;
		}
		//Determine if any ACV from previous payments has been removed from the payments.
		private bool GetACVAdjForPrevUnpaidAndSupplement(int paymentIdx, IPTPaymentDoc payment, out PTPaymentAdjustments adj)
		{
			// A payment that is entirely RC deferred carries no ACV, so there is nothing to
			// adjust. Callers then add no ACV part.
			if (SysMath.CompareDoubles(payment.GetAmount(), payment.RCDeferredAmount) == 0)
			{
				adj = null;
				return false;
			}
			var covs = payment.PTPaymentDists.GetCoverageIDList();
			// Finds the coverages that still have ACV unpaid from earlier payments, then gets the
			// unpaid-ACV adjustments for this payment limited to those coverages.
			PTInfo.GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, PayTrackInfo, covs, out CoverageIDList covsWithPriorUnpaidACV);
			adj = PayTrackInfo.GetPaymentAdjustmentsUnpaidACV(paymentIdx, covsWithPriorUnpaidACV);
			// ACV paid on a supplement for the other coverages is added onto the same excess and
			// coinsurance totals.
			if (GetACVAdjForSupplement(paymentIdx, payment, covsWithPriorUnpaidACV, out var suppAdj, out var suppCovs))
			{
				adj.ExcessACV += suppAdj.ExcessACV;
				adj.CoInsACV += suppAdj.CoInsACV;
			}
			//Now for supplements whose ACV was entirely removed.
			if (payment.PaymentTrackerSnapShot.SupplementNum > 0)
			{
				//Step 1: Determine if any covs have had ACV removed and that there is a following supplement.
				// Check covs in previous payment.  If any covs do not meet the criteria and don't reside in
				// either list of covs, then find another supplement.
				foreach (int cov in covs)
				{
					// Only coverages found in neither list are checked. Each one is diffed alone,
					// so its own TotalACV decides whether the snapshot's deductible values are
					// added.
					if (!covsWithPriorUnpaidACV.Contains(cov) && !suppCovs.Contains(cov))
					{
						//Now things get a litle tricky. Prior payment's/PayTrackInfo coverage may have had its ACV entirely removed.
						//We need to find the next supplement in the Payment Tracker, snapshot to see if the coverage has had its ACV removed.
						var tmpCovs = new CoverageIDList { cov };
						var diffs = PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot, PayTrackInfo, tmpCovs, false, false, false, false);
						if (SysMath.CompareDoubles(diffs.TotalACV, 0) > 0)
						{
							// The snapshot's deductible entry for the coverage is created if it is
							// missing, so the reads below always have an object.
							var tmpDeductInfo = payment.PaymentTrackerSnapShot.Deducts.GetByIDCreateIfNecessary(cov);
							//This deductible represents the following supplement's values. Adding them to the ACV unpaid payments.
							adj.ExcessACV += tmpDeductInfo.ExcessACV;
							adj.CoInsACV += tmpDeductInfo.CoInsACV;
							//Hack to get around the defect 50982.  So back out difference: payTrackInfo - ( paytrackSnapshot
							// + following paytrack snapshot(tmpdeductinfo)) -  line item ACV 
							if (_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982))
							{
								// When the estimate enables this flag, any remaining positive gap
								// is added to excess. That gap is TotalACV minus the adjustments
								// and the payment's ACV. For example, 1000 − 200 deduct − 50 coins
								// − 100 excess − 500 ACV gives 150, and a negative gap adds 0.
								adj.ExcessACV += Math.Max(diffs.TotalACV - adj.Deduct - adj.Salvage -
												 adj.CoInsACV - adj.ExcessACV - adj.SettlementFactor - adj.OverPayment -
												 payment.ACVAmount, 0.0);
							}
						}
					}
				}
			}
			//
			return true;
		}
		//Determine if ACV from a supplement has been paid.
		private bool GetACVAdjForSupplement(int paymentIdx, IPTPaymentDoc payment,
			CoverageIDList covsWithPriorACV, out PTPaymentAdjustments adj, out CoverageIDList suppCovs)
		{
			//suppCovs will contain all covs whose ACV has been paid on a supplement, but ONLY if prior ACV is not applied.
			suppCovs = new CoverageIDList();
			// Only payments flagged as supplements can have supplement-paid ACV.
			var covs = payment.PTPaymentDists.GetCoverageIDList();
			var flags = PTInfo.GetPaymentFlags(PayTrackInfo, covs, payment, out _);
			if ((flags & PTPayTypeFlags.Supplement) > 0)
			{
				foreach (int cov in covs)
				{
					// Candidates are coverages without prior unpaid ACV whose distribution in this
					// payment has a positive ACV amount.
					if (!covsWithPriorACV.Contains(cov))
					{
						if (payment.PTPaymentDists.GetByCov(cov, out IPTPaymentDistDoc payDist))
						{
							if (SysMath.CompareDoubles(payDist.GetACVAmount(), 0) > 0)
							{
								suppCovs.Add(cov);
							}
						}
					}
				}
				//
				if (suppCovs.Count > 0)
				{
					//Now find an earlier ACV only payment that includes any prior stuff attached to the supplement.
					var snapShot = payment.PaymentTrackerSnapShot;
					// Walks the snapshot's payments backward. The inner loop decrements i before
					// reading, so it checks from the second-to-last payment down to the first, and
					// it stops once no candidates remain.
					for (int i = snapShot.Payments.Items.Count - 1; i >= 0; --i)
					{
						var allPayment = snapShot.Payments.Items[i];
						while (--i >= 0 && suppCovs.Count > 0)
						{
							allPayment = snapShot.Payments.Items[i];
							var coversPaid = new CoverageIDList();

							foreach (int cov in suppCovs)
							{
								// Check for coverages that are in the given list,
								// and don't already exist in the covers paid by supplement list.
								IPTPaymentDistDoc payDist;
								bool areCoveragePaid = allPayment.PTPaymentDists.GetByCov(cov, out payDist);
								if (areCoveragePaid && (SysMath.CompareDoubles(payDist.GetACVAmount(), 0) > 0))
								{
									if (!coversPaid.Contains(cov))
										coversPaid.Add(cov);
								}
							}

							// Coverages are collected first and removed afterward, so suppCovs is
							// never changed while it is being enumerated.
							foreach (var cov in coversPaid)
							{								
								if (suppCovs.Contains(cov)) suppCovs.Remove(cov);
							}
						}
					}
					// Coverages that no earlier payment paid ACV on count as paid only by this
					// supplement, so their unpaid-ACV adjustments are returned.
					if (suppCovs.Count > 0)
					{
						//Calc the deductibles apportioned to the ACV unpaid payments.
						adj = PayTrackInfo.GetPaymentAdjustmentsUnpaidACV(paymentIdx, suppCovs);
						return true;
					}
				}
			}
			//
			adj = null;
			// suppCovs is always assigned, even when empty, so the caller can call Contains on it
			// after a false return.
			return false;
		}
		//
		private ABStatus GetValueFromPTPaymentTotalPayments(ABPair filter, int paymentNum, IPTPaymentDoc payment, WorksheetAmounts wsAmounts)
		{
			// Unlike the per-payment cases, these totals mostly span AllCoverageIDList rather than
			// only the payment's coverages.
			if (filter.Next != null) return ABStatus.NotHandled;
			switch ((ABID)QuestionID)
			{
				case ABID.ACV_PAID:
					_answer = payment.PaymentTrackerSnapShot.GetSummedACVOfItemsPaid(AllCoverageIDList);
					return ABStatus.OK;
				case ABID.RCB_PAID:
					// Missing worksheet amounts give 0.0 rather than NotFound.
					_answer = wsAmounts?.GetWorksheetDataPiece(PTDataPiece.RCBPaid, AllCoverageIDList) ?? 0.0;
					return ABStatus.OK;
				case ABID.COINS_ACV:
					// GetPTPmtAdjAllCovs fills _cachedPTPmtAdjAllCovs; each case below calls it
					// before reading that field.
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.CoInsACV;
					return ABStatus.OK;
				case ABID.COINS_RC:
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.CoInsRC;
					return ABStatus.OK;
				case ABID.DEDUCT:
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.Deduct;
					return ABStatus.OK;
				case ABID.DEDUCT_ADJUSTED:
					_answer = PayTrackInfo.GetResDedFromPayment(payment);
					return ABStatus.OK;
				case ABID.OVER_LIMITS_ACV:
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.ExcessACV;
					return ABStatus.OK;
				case ABID.OVER_LIMITS_RC:
				{
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.ExcessRC;
					return ABStatus.OK;
				}
				case ABID.EXCEEDING_LIMITS:
					{
						// Reported as unadjusted estimated remaining RCB minus adjusted RCB: 800
						// unadjusted with 650 adjusted gives 150.
						double rcbEstimated = wsAmounts?.GetRCBEstRem(AllCoverageIDList) ?? 0.0;
						_answer = payment.PaymentTrackerSnapShot.GetRCBEstimatedRemainingUnadjusted(AllCoverageIDList) - rcbEstimated;
						return ABStatus.OK;
					}
				case ABID.SALVAGE:
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.Salvage;
					return ABStatus.OK;
				case ABID.OVERAGE:
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.OverPayment;
					return ABStatus.OK;
				case ABID.SETTLEMENT:
					GetPTPmtAdjAllCovs(paymentNum);
					_answer = _cachedPTPmtAdjAllCovs.SettlementFactor;
					return ABStatus.OK;
				case ABID.ACV_PAYMENTS:
				{
					// Adds ACV paid and advances paid from the worksheet, then the snapshot's
					// prior unused deductible for the payment's coverages (called with false),
					// then GetResDedFromPayment.
					var paid = wsAmounts != null
						? (wsAmounts.GetACVPaid(AllCoverageIDList) + wsAmounts.GetAdvancesPaid(AllCoverageIDList))
						: 0.0;
					_answer = paid +
							  PTInfo.GetPriorUnusedDeductible(payment.PaymentTrackerSnapShot,
								  payment.PTPaymentDists.GetCoverageIDList(), false) +
							  PayTrackInfo.GetResDedFromPayment(payment);
					return ABStatus.OK;
				}
				case ABID.RC_PAYMENTS:
					_answer = wsAmounts?.GetRCPaid(AllCoverageIDList) ?? 0.0;
					return ABStatus.OK;
				case ABID.RCB_ESTIMATED_REMAINING:
					_answer = payment.PaymentTrackerSnapShot.GetRCBEstimatedRemainingUnadjusted(AllCoverageIDList);
					return ABStatus.OK;
				case ABID.RCB_ESTIMATED_REMAINING_ADJ:
					_answer = wsAmounts?.GetRCBEstRem(AllCoverageIDList) ?? 0.0;
					return ABStatus.OK;
				case ABID.SF_ESTIMATE_TOTAL_LESS_FEES:
					{
						// Both totals are rounded to cents before subtracting: 10250.004 becomes
						// 10250.00 and 250.006 becomes 250.01, giving 9999.99.
						var estRoundTotal = SysMath.Round(_projAmounts.ReportTots.PermitAndFeesTotal, 2);
						double sfEstRoundTotal = wsAmounts != null
							? SysMath.Round(wsAmounts.GetWorksheetDataPiece(PTDataPiece.SFEstimateTotal, AllCoverageIDList),
								2)
							: 0.0;
						_answer = SysMath.Round(sfEstRoundTotal - estRoundTotal, 2);
						return ABStatus.OK;
					}
				case ABID.SF_ACV_SUBTOTAL:
					_answer = wsAmounts?.GetSFACVSubtotal(AllCoverageIDList) ?? 0.0;
					return ABStatus.OK;
				case ABID.SF_AMOUNT_DUE_CUSTOMER:
					_answer = wsAmounts?.GetTotalPaymentPending(AllCoverageIDList) ?? 0.0;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		//
		private ABStatus GetValueFromPTPmtGrpReceipt(ABPair filter, int paymentIdx)
		{
			if (filter.Next != null) return ABStatus.NotHandled;
			// The group-receipt index comes from the filter's answer. If the list can't be built,
			// or the index is past its end, the result is NotFound.
			int idx = filter.Answer.GetInt();
			if (!GetPTPmtGrpReceipts(paymentIdx, out var grpRecs) || idx >= grpRecs.Count)
				return ABStatus.NotFound;
			var row = grpRecs[idx];
			switch ((ABID)QuestionID)
			{
				case ABID.DESC:
					_answer = row.Description;
					return ABStatus.OK;
				case ABID.AMOUNT:
					_answer = row.Amount;
					return ABStatus.OK;
				case ABID.ALLOWED:
					_answer = row.Allowed;
					return ABStatus.OK;
				case ABID.PRIOR_ACV:
					_answer = row.PriorACV;
					return ABStatus.OK;
				case ABID.PRIOR_PMT:
					_answer = row.PriorDeferred;
					return ABStatus.OK;
				case ABID.SUBTOTAL:
					// A negative subtotal is reported as 0: −12.5 becomes 0.0.
					_answer = Math.Max(row.Subtotal, 0.0);
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		//
		private ABStatus GetValueFromPaymentTrackerPaymentDist(ABPair filter, IPTPaymentDoc payment, int num)
		{
			if (filter.Next != null) return ABStatus.NotHandled;
			// ElementAtOrDefault yields null for any out-of-range index, including a negative one,
			// which then becomes NotFound.
			var paymentDist = payment.PTPaymentDists.Items.ElementAtOrDefault(num);
			if (paymentDist == null) return ABStatus.NotFound;
			switch ((ABID)QuestionID)
			{
				case ABID.COVERAGE:
					_answer = paymentDist.CoverageID;
					return ABStatus.OK;
				case ABID.COVERAGE_DESC:
					// The coverage name is looked up by ID, then passed through the data
					// provider's translator to get display text.
					var title = _estData.GetCovNameFromID(paymentDist.CoverageID, false);
					_answer = _estData.GetGeneralDataProvider().GetTranslator().CoverageDescToDisplay(title);                    
					return ABStatus.OK;
				case ABID.AMOUNT:
					_answer = paymentDist.Amount;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
	}
}
