/*
 * Answers report questions about a payment tracker by walking a chain of filter pairs, where each
 * pair picks a level (coverage, worksheet header, item, item activity) and the rest of the chain
 * is handed to the method for the next level. Each method reads the next pair: when there is none,
 * the current QuestionID picks which value is written to `_answer`; otherwise that pair's question
 * id picks the method to descend into. Coverage and sublimit lists built at the coverage level are
 * carried down to header lookups. Every method returns OK once `_answer` is set, Error when an ID
 * cannot be loaded through `_estData.Get`, and NotHandled for any question or pair it does not
 * recognise.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.Rpt.Data;
using Core.Busi;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Microsoft.CSharp;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PaymentTracker;

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		/// <summary>
		/// Entry point for payment tracker questions. With no filter it answers tracker-wide
		/// questions from `_estData` and PayTrackInfo; with a filter it dispatches on the first
		/// pair's question id and passes the whole pair on.
		/// </summary>
		private ABStatus GetValueFromPaymentTracker(
			[CanBeNull] ABPair filter,
			[NotNull] PaymentTrackerDoc pt,
			[CanBeNull] WorksheetAmounts wsAmounts,
			bool isForPayment)
		{
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.SUPPLEMENT:
						_answer = _estData.PaymentTracker.SupplementNum;
						return ABStatus.OK;
					case ABID.CURRENT_COV:
						// The answer is one more than the stored value, so a stored 0 is reported
						// as 1; CURRENT_PAYMENT below follows the same rule.
						_answer = _estData.CurrentPaymentTrackerCov + 1;
						return ABStatus.OK;
					case ABID.PayTracker_Is_Moisture_Abatement:
						_answer = pt.Type == PaymentTrackerType.IsMA;
						return ABStatus.OK;
					case ABID.CURRENT_PAYMENT:
						_answer = _estData.CurrentPaymentTrackerPayment + 1;
						return ABStatus.OK;
					case ABID.IS_PAYMENT_TRACKER_CURRENT:
						_answer = PayTrackInfo.IsDataCurrent;
						return ABStatus.OK;
					case ABID.NET_SUPPLEMENTAL_ACV_CHANGE:
						// The difference list is built over the filtered coverages and only its
						// TotalACV is kept; the RCV case below builds the same list again and
						// keeps TotalRCV, so each question pays for its own computation.
						_answer = PTInfo.GetListOfDifferences(PayTrackInfo.PaymentTracker, PayTrackInfo, TokenSerializer.FilteredCoverageIDList, true, false, false, false).TotalACV;
						return ABStatus.OK;
					case ABID.NET_SUPPLEMENTAL_RCV_CHANGE:
						_answer = PTInfo.GetListOfDifferences(PayTrackInfo.PaymentTracker, PayTrackInfo, TokenSerializer.FilteredCoverageIDList, true, false, false, false).TotalRCV;
						return ABStatus.OK;
				}
			}
			else
			{
				switch (filter.Question.QuestionID)
				{
					case (int)ABID.COVERAGE_ID:
					{
						int covID;

						// Maps the coverage answer to an ID: all answers gives -1, "C" (any case)
						// gives the current tracker coverage, "F" (any case) gives -2, and
						// anything else is read as an integer and passed through
						// GetOfficialCoverageID.
						if (filter.Answer.AllAnswers)
							covID = -1;
						else if (filter.Answer.Answer is string &&
								 string.Compare(filter.Answer.GetString(), "C", true) == 0)
							covID = _estData.CurrentPaymentTrackerCov;
						else if (filter.Answer.Answer is string &&
								 string.Compare(filter.Answer.GetString(), "F", true) == 0)
							covID = -2;
						else
							covID = GetOfficialCoverageID(filter.Answer.GetInt());

						// Only positive IDs and the two markers -1 and -2 go on; for example 0, or
						// -3, returns NotHandled, and so does a current coverage below 1 chosen by
						// "C".
						if ((covID < 1) && (covID != -1) && (covID != -2))
							return ABStatus.NotHandled;

						// The same pair is passed on, not its successor; the coverage method reads
						// Next itself to decide whether the question ends there.
						return GetValueFromPaymentTrackerCov(filter, covID, pt, wsAmounts, isForPayment);
					}

					case (int)ABID.PAYMENTS:
						return GetValueFromPaymentTrackerPayments(filter);

					case (int)ABID.HEADER:
						return GetValueFromPaymentTrackerHeader(filter, TokenSerializer.FilteredCoverageIDList, FilteredCategoryList);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Resolves covID into a coverage list, then either answers a coverage-level question or
		/// descends into worksheets or loss of use. For -1 the list is AllUsedCoverageIDList when
		/// no further pair follows and AllCoverageIDList when one does; -2 uses the filtered
		/// coverage list; any other ID gives a one-element list.
		/// </summary>
		private ABStatus GetValueFromPaymentTrackerCov(
			[NotNull] ABPair filter,
			int covID,
			[NotNull] PaymentTrackerDoc pt,
			[CanBeNull] WorksheetAmounts wsAmounts,
			bool isForPayment)
		{
			var m = filter.Next;
			var covIDList = new CoverageIDList();

			if (covID == -1)
				covIDList = m == null ? AllUsedCoverageIDList : AllCoverageIDList;
			else if (covID == -2)
				covIDList = TokenSerializer.FilteredCoverageIDList;
			else
				covIDList.Add(covID);

			var sublimitIDList = new SubLimitIDList();

			// Sublimits are filled only when coverage selection is switched on; otherwise the
			// empty list is passed to every getter that takes one.
			if (_estData.Setting.CoverageTypes.CoverageSelect)
				sublimitIDList.SetFilteredSublimits(_estData, covIDList);

			if (m == null)
			{
				switch (QuestionID)
				{
					case ABID.FILTER:
						_answer = TokenSerializer.FilteredCoverageIDList.Contains(covID);
						return ABStatus.OK;

					case ABID.BASE:
						// When no worksheet amounts were supplied, worksheet-based answers are
						// 0.000 and still return OK rather than NotHandled; most cases below
						// repeat this pattern.
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.BaseAmount, covIDList);
						return ABStatus.OK;

					case ABID.BSC:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.BSC, covIDList);
						return ABStatus.OK;

					case ABID.ADDONS:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.Addons, covIDList);
						return ABStatus.OK;

					case ABID.SALES_TAX:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.SalesTax, covIDList);
						return ABStatus.OK;

					case ABID.REPLACEMENT_COST:
						// With no category filter the value comes from the worksheet amounts; with
						// one or more filtered categories it is computed from pt with that
						// category list instead. REC_DEPREC, NON_REC_DEPREC and ACV below choose
						// their source the same way.
						if (FilteredCategoryList.Count == 0)
							_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.ReplacementCost, covIDList, sublimitIDList);
						else
							_answer = pt.GetReplacementCost(covIDList, sublimitIDList, FilteredCategoryList);
						return ABStatus.OK;

					case ABID.PERMIT_AND_FEES:
						// The cast to ProjectDoc throws InvalidCastException if `_estData` is
						// another type; the loss-of-use cases below cast the same way.
						_answer = pt.GetPermitsAndFees((ProjectDoc)_estData, covIDList);
						return ABStatus.OK;

					case ABID.REC_DEPREC:
						if (FilteredCategoryList.Count == 0)
							_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.RecoverableDepreciation, covIDList, sublimitIDList);
						else
							_answer = pt.GetRecoverableDepreciation(covIDList, sublimitIDList, FilteredCategoryList);
						return ABStatus.OK;

					case ABID.NON_REC_DEPREC:
						if (FilteredCategoryList.Count == 0)
							_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.NonRecoverableDepreciation, covIDList, sublimitIDList);
						else
							_answer = pt.GetNonRecoverableDepreciation(covIDList, sublimitIDList, FilteredCategoryList);
						return ABStatus.OK;

					case ABID.ACV:
						if (FilteredCategoryList.Count == 0)
							_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.ACV, covIDList, sublimitIDList);
						else
							_answer = pt.GetACV(covIDList, sublimitIDList, FilteredCategoryList);
						return ABStatus.OK;

					case ABID.PayTracker_ACV_Total:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetACVTotal(covIDList);
						return ABStatus.OK;

					case ABID.COINSURANCE:
						_answer = pt.GetCoinsuranceACV(covIDList);
						return ABStatus.OK;

					case ABID.EXCEEDING_LIMITS:
						_answer = pt.GetAmountOverLimitsACV(covIDList);
						return ABStatus.OK;

					case ABID.DEDUCT:
						_answer = pt.GetDeduct(covIDList);
						return ABStatus.OK;

					case ABID.SALVAGE_INSURED:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetSalvageInsured(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Total_ACV_Settlement:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetTotalAcvSettlement(covIDList, sublimitIDList);
						return ABStatus.OK;

					case ABID.ADJUSTED_ACV:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.Adjusted_ACV, covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Adjusted_ACV_Settlement:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetAdjACVSet(covIDList);
						return ABStatus.OK;

					case ABID.ACTUAL_REPL_COST:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.Adjusted_Replacement_Cost, covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Advances_Paid:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetAdvancesPaid(covIDList);
						return ABStatus.OK;

					// Gives the same value as ACV_PAID further down, since both call GetACVPaid on
					// the same list.
					case ABID.PayTracker_ACV_Payments:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetACVPaid(covIDList);
						return ABStatus.OK;

					case ABID.ACV_PMTS_IGNORE_LAST_PMT:
						_answer = pt.GetACVPaymentsAFFD(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Deferred_Payment_Adjustment:
						// When isForPayment is true the supplied amounts are used (0.000 if null);
						// when false the value always comes from PayTrackAffdAmounts and wsAmounts
						// is ignored. PayTracker_Effective_Outstanding_ACV_Settlement chooses the
						// same way.
						if (isForPayment)
							_answer = wsAmounts == null ? 0.000 : wsAmounts.GetDeferredPaymentAdjustment(covIDList);
						else
							_answer = PayTrackAffdAmounts.WSAmounts.GetDeferredPaymentAdjustment(covIDList);
						return ABStatus.OK;

					case ABID.ACV_PAID:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetACVPaid(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Outstanding_ACV_Settlement:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetOutstandingACVSettlementCov(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Effective_Outstanding_ACV_Settlement_Cov:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetEffectiveOutstandingACVSettlementCov(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Effective_Outstanding_ACV_Settlement:
						if (isForPayment)
							_answer = wsAmounts == null ? 0.000 : wsAmounts.GetEffectiveOutstandingACVSettlement(covIDList, sublimitIDList);
						else
							_answer = PayTrackAffdAmounts.WSAmounts.GetEffectiveOutstandingACVSettlement(covIDList, sublimitIDList);
						return ABStatus.OK;

					case ABID.RCB_ESTIMATED_TOTAL:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.RCBEstimatedTotal, covIDList);
						return ABStatus.OK;

					case ABID.RCB_PAID:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetRCPaid(covID);
						return ABStatus.OK;

					case ABID.PayTracker_RCB_Paid_Deleted_Items:
						// A null wsAmounts gives 0.000; otherwise a flag on `_estData` chooses the
						// reduced or the total paid amount of deleted items, both called with -1
						// as the second argument.
						_answer = wsAmounts == null
							? 0.000
							: _estData.IsDefect50982FlagSet()
								? wsAmounts.GetReducedRCBPaidOfDeletedItems(covIDList, -1)
								: wsAmounts.GetTotalRCBPaidOfDeletedItems(covIDList, -1);
						return ABStatus.OK;

					case ABID.RCB_ESTIMATED_REMAINING:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetRCBEstRem(covIDList);
						return ABStatus.OK;

					case ABID.RCB_DEFERRED_PAYMENT:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetRCBDeferredPaymentCov(covIDList);
						return ABStatus.OK;

					case ABID.ALE_PAYMENTS:
						// ALE, fair rental and rental income totals use the same call and differ
						// only in the LossOfUseCoverageType passed.
						_answer = pt.GetTotalLossOfUsePayments((ProjectDoc)_estData, covIDList, LossOfUseCoverageType.ALE);
						return ABStatus.OK;

					case ABID.FAIR_RENTAL_PAYMENTS:
						_answer = pt.GetTotalLossOfUsePayments((ProjectDoc)_estData, covIDList, LossOfUseCoverageType.FairRental);
						return ABStatus.OK;

					case ABID.PayTracker_Total_Rental_Income_Payments:
						_answer = pt.GetTotalLossOfUsePayments((ProjectDoc)_estData, covIDList, LossOfUseCoverageType.RentalIncome);
						return ABStatus.OK;

					case ABID.PayTracker_Total_LOU_Paid:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetTotLOUPaid(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Total_Non_LOU_Paid:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetTotNonLOUPaid(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Total_Payments:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetTotalPayments(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Total_Payment_Pending:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetTotalPaymentPending(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Supplements_RCV:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetWorksheetDataPiece(PTDataPiece.Savings_Recovered, covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Total_Indemnity_Costs:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetTotalIndemnityCosts(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_Overpayment:
						_answer = wsAmounts == null ? 0.000 : wsAmounts.GetOverpayment(covIDList);
						return ABStatus.OK;

					case ABID.SETTLEMENT:
						_answer = pt.GetSettlementFactor(covIDList);
						return ABStatus.OK;

					case ABID.PayTracker_ACV_FirstNonEmpty:
					{
						// A fresh one-element list is built from covID here rather than using
						// covIDList.
						var singleCovIDList = new CoverageIDList();
						singleCovIDList.Add(covID);
						// Categories are null when all categories are accumulated and the marked
						// categories otherwise; the out value is discarded. The NoAffd case below
						// passes covIDList and false for both flags.
						_answer = pt.Worksheet.GetFirstNonEmpty(out _, singleCovIDList, (_accumSettings.AllCategories ? null : _accumSettings.MarkedCats), true, true);
						return ABStatus.OK;
					}

					case ABID.PayTracker_ACV_FirstNonEmpty_NoAffd:
						_answer = pt.Worksheet.GetFirstNonEmpty(out _, covIDList, (_accumSettings.AllCategories ? null : _accumSettings.MarkedCats), false, false);
						return ABStatus.OK;
				}
			}
			else
			{
				// With a further pair, the resolved coverage list is carried down to worksheet or
				// loss-of-use handling.
				switch (m.Question.QuestionID)
				{
					case (int)ABID.PayTracker_Worksheets:
					case (int)ABID.PayTracker_Worksheet:
						return GetValueFromPaymentTrackerWorksheet(m, covIDList);

					case (int)ABID.LOSS_OF_USE:
						return GetValueFromPaymentTrackerLossOfUse(m, covIDList);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Needs one more pair after the worksheet pair and handles only HEADER below it. The
		/// header is read with a null category list, whereas a HEADER pair directly under the
		/// tracker passes FilteredCategoryList.
		/// </summary>
		private ABStatus GetValueFromPaymentTrackerWorksheet(
			[NotNull] ABPair filter,
			[NotNull] CoverageIDList covIDList)
		{
			var m = filter.Next;

			if (m == null)
				return ABStatus.NotHandled;

			switch (m.Question.QuestionID)
			{
				case (int)ABID.HEADER:
					return GetValueFromPaymentTrackerHeader(m, covIDList, null);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The pair's integer answer is the header ID loaded from `_estData`; a failed load returns
		/// Error. Every terminal value is computed by the header from the coverage list, sublimits
		/// and optional category list.
		/// </summary>
		private ABStatus GetValueFromPaymentTrackerHeader(
			[NotNull] ABPair filter,
			[NotNull] CoverageIDList covIDList,
			[CanBeNull] KeyList catList)
		{
			PTHeaderDoc hdr;
			if (_estData.Get(filter.Answer.GetInt(), out hdr) == false)
				return ABStatus.Error;

			var m = filter.Next;
			var sublimitIDList = new SubLimitIDList();

			// Sublimits follow the same rule as at coverage level: filled only when coverage
			// selection is on, empty otherwise.
			if (_estData.Setting.CoverageTypes.CoverageSelect)
				sublimitIDList.SetFilteredSublimits(_estData, covIDList);

			if (m == null)
			{
				switch (QuestionID)
				{
					case ABID.Name:
						_answer = hdr.Name;
						return ABStatus.OK;

					case ABID.BASE:
						_answer = hdr.GetBaseAmount(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.BSC:
						_answer = hdr.GetBSC(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.ADDONS:
						_answer = hdr.GetAddons(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.SALES_TAX:
						_answer = hdr.GetSalesTax(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.REPLACEMENT_COST:
						_answer = hdr.GetReplacementCost(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.REC_DEPREC:
						_answer = hdr.GetRecoverableDepreciation(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.NON_REC_DEPREC:
						_answer = hdr.GetNonRecoverableDepreciation(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.ACV:
						_answer = hdr.GetACV(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.SALVAGE_INSURED:
						_answer = hdr.GetSalvageInsured(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.ADJUSTED_ACV:
						_answer = hdr.GetAdjustedTotal(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.ACV_PAID:
						_answer = hdr.GetACVPaid(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.ACTUAL_REPL_COST:
						_answer = hdr.GetARC(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.RCB_ESTIMATED_TOTAL:
						_answer = hdr.GetRCBEstimatedTotal(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.RCB_PAID:
						_answer = hdr.GetRCBPaid(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.RCB_ESTIMATED_REMAINING:
						_answer = hdr.GetRCBEstimatedRemaining(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.RCB_DEFERRED_PAYMENT:
						_answer = hdr.GetRCBDeferredPayment(covIDList, sublimitIDList, catList);
						return ABStatus.OK;

					case ABID.PayTracker_ACV_FirstNonEmpty:
						// The out value is discarded and both flags are true, matching the
						// coverage-level ACV first non-empty case.
						_answer = hdr.GetFirstNonEmpty(out _, covIDList, catList, true, true);
						return ABStatus.OK;
				}
			}
			else
			{
				switch (m.Question.QuestionID)
				{
					case (int)ABID.PayTracker_Item:
						// The next pair's integer answer is the item ID, and that pair becomes the
						// filter for the item level.
						var itemID = m.Answer.GetInt();
						return GetValueFromPaymentTrackerItem(m, itemID);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Loads the item by ID and returns Error if the load fails or yields null. Terminal
		/// questions return item fields or descriptions; an ACT pair descends to one activity of
		/// the item.
		/// </summary>
		private ABStatus GetValueFromPaymentTrackerItem(
			[NotNull] ABPair filter,
			int itemID)
		{
			PTItemDoc item;

			if ((_estData.Get(itemID, out item) == false) ||
				(item == null))
				return ABStatus.Error;

			var m = filter.Next;

			if (m == null)
			{
				switch (QuestionID)
				{
					case ABID.PayTracker_Category:
						_answer = item.Cat;
						return ABStatus.OK;

					// Returns the item's Cat value, the same as PayTracker_Category.
					case ABID.PayTracker_Worksheet_ID:
						_answer = item.Cat;
						return ABStatus.OK;

					case ABID.PayTracker_Item_Desc:
						// The display text comes from the translator using the item's Cat, Sel and
						// Desc together.
						_answer = _estData.Xm8State.Translator.ItemDescToDisplay(item.Cat, item.Sel, item.Desc);
						return ABStatus.OK;

					case ABID.PayTracker_Translated_ItemDesc:
						// Asks PayTrackInfo for the description with no activity, so it applies to
						// the item as a whole; compare the activity-level call that passes an Act.
						_answer = PayTrackInfo.GetTranslatedItemDesc(itemID, null, item.IsPWI, false);
						return ABStatus.OK;
				}
			}
			else
			{
				switch (m.Question.QuestionID)
				{
					case (int)ABID.ACT:
						// The next pair's integer answer is the activity ID; the already loaded
						// item is passed along so its ID is available for descriptions.
						var itemActID = m.Answer.GetInt();
						return GetValueFromPaymentTrackerItemAct(m, item, itemActID);
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Loads one activity of an item and returns Error if the load fails or yields null.
		/// Terminal answers are read straight from the activity's stored fields, with no coverage,
		/// sublimit or category filtering at this level.
		/// </summary>
		private ABStatus GetValueFromPaymentTrackerItemAct(
			[NotNull] ABPair filter,
			[NotNull] PTItemDoc item,
			int itemActID)
		{
			PTItemActDoc itemAct;
			if ((_estData.Get(itemActID, out itemAct) == false) ||
				(itemAct == null))
				return ABStatus.Error;

			var m = filter.Next;

			if (m == null)
			{
				switch (QuestionID)
				{
					case ABID.PayTracker_Item_Desc:
						// Passing the activity's Act with the item ID gives the description for
						// that specific activity.
						_answer = PayTrackInfo.GetTranslatedItemDesc(item.ID, itemAct.Act, itemAct.IsPWI, false);
						return ABStatus.OK;

					case ABID.LINE_ITEM_NUM:
						_answer = itemAct.LineNumber;
						return ABStatus.OK;

					case ABID.SUPPLEMENT:
						_answer = itemAct.SupplementNum;
						return ABStatus.OK;

					case ABID.ACT:
						_answer = itemAct.Act;
						return ABStatus.OK;

					case ABID.BASE:
						_answer = itemAct.BaseAmount;
						return ABStatus.OK;

					case ABID.BSC:
						_answer = itemAct.BSCAmount;
						return ABStatus.OK;

					case ABID.ADDONS:
						_answer = itemAct.Addons;
						return ABStatus.OK;

					case ABID.SALES_TAX:
						_answer = itemAct.SalesTax;
						return ABStatus.OK;

					case ABID.REPLACEMENT_COST:
						_answer = itemAct.ReplacementCost;
						return ABStatus.OK;

					case ABID.REC_DEPREC:
						_answer = itemAct.RecDepreciation;
						return ABStatus.OK;

					case ABID.NON_REC_DEPREC:
						_answer = itemAct.NonRecDepreciation;
						return ABStatus.OK;

					case ABID.ACV:
						_answer = itemAct.ACV;
						return ABStatus.OK;

					case ABID.SALVAGE_INSURED:
						_answer = itemAct.SalvageInsured;
						return ABStatus.OK;

					case ABID.ADJUSTED_ACV:
						_answer = itemAct.AdjustedTotal;
						return ABStatus.OK;

					case ABID.ACTUAL_REPL_COST:
						_answer = itemAct.ARC;
						return ABStatus.OK;

					case ABID.RCB_ESTIMATED_TOTAL:
						_answer = itemAct.RCBEstimatedTotal;
						return ABStatus.OK;

					case ABID.RCB_PAID:
						_answer = itemAct.RCBPaid;
						return ABStatus.OK;

					case ABID.RCB_ESTIMATED_REMAINING:
						_answer = itemAct.RCBEstimatedRemaining;
						return ABStatus.OK;

					case ABID.RCB_DEFERRED_PAYMENT:
						_answer = itemAct.RCBDeferredPayment;
						return ABStatus.OK;

					case ABID.RCB_DEFERRED_NOTE:
						_answer = itemAct.RCBDeferredNote;
						return ABStatus.OK;

					case ABID.DELETED:
						_answer = itemAct.Deleted;
						return ABStatus.OK;

					case ABID.QTY:
						_answer = itemAct.Quantity;
						return ABStatus.OK;

					case ABID.RECEIPTS:
						// As a terminal question RECEIPTS gives only whether receipts exist; with
						// a further pair it descends into the receipts themselves below.
						_answer = itemAct.HasReceipts();
						return ABStatus.OK;
				}
			}
			else
			{
				switch (m.Question.QuestionID)
				{
					case (int)ABID.RECEIPTS:
						// Receipt-level questions are answered from this activity, which is passed
						// on together with the next pair.
						return GetValueFromPaymentTrackerItemActReceipts(m, itemAct);
				}
			}

			return ABStatus.NotHandled;
		}
	}
}
