using System;
using Core.Data;
using Core.Data.Res;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using System.Collections.Generic;

namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Common base for reports.
	/// </summary>
	public partial class ProjAB : AnswerBase, IEstDataAB
	{
		#region PAYMENT TRACKER

		/// <summary>
		/// Gets data from a group receipt.
		/// </summary>
		/// <param name="filter">The filter of the next item.</param>
		/// <param name="paymentIdx">The index of the payment.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPTPmtGrpReceipt([NotNull] ABPair filter, int paymentIdx)
		{
			// Leaf step: any pair after the filter is a SyntaxError.
			ABPair next = filter.Next;
			if (next != null)
				return ABStatus.NotHandled;

			// The receipt index comes from the filter's answer, not from the enumeration position.
			int receiptIdx = filter.Answer.GetInt();

			PTPaymentGrpReceipts receipts;
			GrpReceiptRow	row;

			// A receipt index past the end, or a payment without group receipts, gives NotFound
			// rather than an error.
			if (!GetPTPmtGrpReceipts(paymentIdx, out receipts) || receiptIdx >= receipts.Count)
				return ABStatus.NotFound;

			row = receipts[receiptIdx];

			switch (QuestionID)
			{
				case ABID.Description:
					_answer = row.Description;
					break;

				case ABID.AMOUNT:
					_answer = row.Amount;
					break;

				case ABID.ALLOWED:
					_answer = row.Allowed;
					break;

				case ABID.PRIOR_ACV:
					_answer = row.PriorACV;
					break;

				case ABID.PRIOR_PMT:
					_answer = row.PriorDeferred;
					break;

				case ABID.SUBTOTAL:
					// A negative subtotal is shown as 0, so -25.00 becomes 0 while 40.00 stays
					// 40.00.
					_answer = System.Math.Max(row.Subtotal, 0);
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}

		/// <summary>
		/// Get data for a coverage within a given payment.
		/// </summary>
		/// <param name="filter">The filter of the next item.</param>
		/// <param name="payment">The payment.</param>
		/// <param name="num">The number of the coverage item within the payment.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPaymentTrackerPaymentDist([NotNull] ABPair filter, [NotNull] PTPaymentDoc payment, int num)
		{
			ABPair			next = filter.Next;

			if (next != null)
				return ABStatus.NotHandled;

			// A null coverage entry at this position gives NotFound.
			PTPaymentDistDoc dist = payment.PTPaymentDists[num];

			if (dist == null)
				return ABStatus.NotFound;

			switch (QuestionID)
			{
				case ABID.COVERAGE:
					_answer = dist.CoverageID;
					break;

				case ABID.CoverageText:
					// The coverage ID is turned into a name first, then into its display text.
					string covName = _estData.GetCovNameFromID(dist.CoverageID);
					_answer = _estData.Translator.CoverageDescToDisplay(covName);
					break;

				case ABID.AMOUNT:
					_answer = dist.Amount;
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}

		/// <summary>
		/// Get data for a coverage / expense type loss of use within a given payment.
		/// </summary>
		/// <param name="filter">The filter of the next item.</param>
		/// <param name="payment">The payment.</param>
		/// <param name="covType">The type of coverage. Null indicates all types.</param>
		/// <param name="expType">The type of expense within the coverage. Null indicates all types.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPaymentTrackerPaymentLossOfUse([NotNull] ABPair filter, PTPaymentDoc payment,
			LossOfUseCoverageType? covType, LossOfUseExpenseType? expType)
		{
			ABPair			next = filter.Next;

			if (next == null)
			{
				// Built for this one payment, so the amounts cover only this payment for the given
				// types.
				PTLossOfUseInfo	loInfo = new PTLossOfUseInfo(PayTrackInfo, payment);

				switch (QuestionID)
				{
					case ABID.AMOUNT:
						_answer = loInfo.GetAmountToPay(covType, expType);
						return ABStatus.OK;

					case ABID.PAID_TO_DATE:
						_answer = loInfo.GetPaidToDate(	covType, expType);
						return ABStatus.OK;

					case ABID.TOTAL:
						_answer = loInfo.GetTotalPaid(covType, expType);
						return ABStatus.OK;

					case ABID.NAME:
						// When both types are known the expense name wins; with only a coverage
						// type its name is used; with neither the question cannot be answered.
						if (expType.HasValue)
						{
							_answer = PaymentTrackerDoc.GetLossOfUseExpenseTypeName(expType.Value);
							return ABStatus.OK;
						}

						if (covType.HasValue)
						{
							_answer = PaymentTrackerDoc.GetLossOfUseCoverageTypeName(covType.Value);
							return ABStatus.OK;
						}
						return ABStatus.NotHandled;

					default:
						return ABStatus.NotHandled;
				}
			}

			// Each nested pair narrows the selection and recurses until no pair is left.
			switch((ABID) next.Question.QuestionID)
			{
			case ABID.LOU_COV_TYPE:
				covType = (LossOfUseCoverageType) next.Answer.GetInt();
				// Choosing a coverage clears any expense type, so a following expense filter
				// applies within this coverage.
				return GetValueFromPaymentTrackerPaymentLossOfUse(next, payment, covType, null);
    		case ABID.EXPENSE_TYPE:
				expType = (LossOfUseExpenseType) next.Answer.GetInt();
				// The coverage type chosen earlier, or null, is kept alongside the new expense
				// type.
				return GetValueFromPaymentTrackerPaymentLossOfUse(next, payment, covType, expType);
			default:
					return ABStatus.NotHandled;
			}
		}

        /// <summary>
        /// Get data for for a payment ref.
        /// </summary>
        /// <param name="filter">The filter of the next item.</param>
        /// <param name="paymentNum">The number of the payment within the payment tracker.</param>
		/// <param name="paymentRefNum">The number of the payment ref within the coverage.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPaymentTrackerPaymentRef([NotNull] ABPair filter, int paymentNum, int paymentRefNum)
		{
			ABPair			next = filter.Next;

			if (next != null)
				return ABStatus.NotHandled;

			PTPaymentDoc	payment;

			// The payment is found by position in the tracker; a position out of range gives
			// NotFound.
			if (!_estData.PaymentTracker.Payments.GetNth(paymentNum, out payment))
				return ABStatus.NotFound;

			// A null payment ref at this position gives NotFound.
			PTPaymentRefDoc	pmtRef = payment.PTPaymentRefs[paymentRefNum];

			if (pmtRef == null)
				return ABStatus.NotFound;

			switch (QuestionID)
			{
				case ABID.AMOUNT:
					_answer = pmtRef.Amount;
					break;

				case ABID.pmtref_refID:
					_answer = pmtRef.refID;
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}

		/// <summary>
		/// Get total loss of use amount within the coverage id list.
		/// </summary>
		/// <param name="filter">The filter of the next item.</param>
		/// <param name="covIDList">The list of coverage IDs (i.e. coverage types). May be empty or null. Null indicates all coverage types.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPaymentTrackerLossOfUse([NotNull] ABPair filter, [NotNull] CoverageIDList covIDList)
		{
			ABPair			next = filter.Next;
			LossOfUseCoverageType covType;

			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.AMOUNT:
					// With no further pair the total covers every loss of use type within the
					// coverage ID list.
					_answer = PayTrackInfo.PaymentTracker.GetTotalLossOfUsePayments(_estData,
						covIDList);
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
	
			switch((ABID) next.Question.QuestionID)
			{
			case ABID.LOU_COV_TYPE:
				covType = (LossOfUseCoverageType) next.Answer.GetInt();
				return GetValueFromPaymentTrackerLossOfUseCov(next, covIDList, covType);
			default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Get total loss of use amount within the coverage id list for the given coverage.
		/// </summary>
		/// <param name="filter">The filter of the next item.</param>
		/// <param name="covIDList">The list of coverage IDs (i.e. coverage types). May be empty or null. Null indicates all coverage types.</param>
		/// <param name="covType">The type of coverage.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPaymentTrackerLossOfUseCov([NotNull] ABPair filter, [NotNull] CoverageIDList covIDList,
			LossOfUseCoverageType covType)
		{
			ABPair			next = filter.Next;
			LossOfUseExpenseType expType;
	
			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.NAME:
					// At coverage level the expense-type question answers with the coverage type's
					// name.
					_answer = PaymentTrackerDoc.GetLossOfUseCoverageTypeName(covType);
					return ABStatus.OK;
				case ABID.AMOUNT:
					_answer = PayTrackInfo.PaymentTracker.GetTotalLossOfUsePayments(_estData,
						covIDList, covType);
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}
	
			switch((ABID) next.Question.QuestionID)
			{
			case ABID.EXPENSE_TYPE:
				expType = (LossOfUseExpenseType) next.Answer.GetInt();
				return GetValueFromPaymentTrackerLossOfUseExpense(next, covType, expType);
			default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Get total loss of use amount within the coverage id list for the given coverage
		/// and expense type.
		/// </summary>
		/// <param name="filter">The filter of the next item.</param>
		/// <param name="covType">The type of coverage.</param>
		/// <param name="expType">The type of expense within the coverage.</param>
		/// <returns>A valid or end status.</returns>
		private ABStatus GetValueFromPaymentTrackerLossOfUseExpense([NotNull] ABPair filter,
			LossOfUseCoverageType covType, LossOfUseExpenseType expType)
		{
			ABPair			next = filter.Next;

			if (next != null)
				return ABStatus.NotHandled;
			
			switch(QuestionID)
			{
			case ABID.NAME:
				_answer = PaymentTrackerDoc.GetLossOfUseExpenseTypeName(expType);
				return ABStatus.OK;
			case ABID.AMOUNT:
				// Built without a payment, unlike the per-payment path at 139, and answers with
				// the paid to date amount for the coverage and expense type.
				PTLossOfUseInfo	loInfo = new PTLossOfUseInfo(PayTrackInfo);
				double	paid = loInfo.GetPaidToDate(covType, expType);
				_answer = paid;
				return ABStatus.OK;
			default:
				return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next element of the payment tracker.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="pt">The estimate ab of the payment tracker.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTracker([NotNull] ABPair filter, [NotNull] PaymentTrackerDoc pt)
		{
			ABPair			next = filter.Next;
			ABStatus		status;

			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.COVERAGE_ID:
					status = GetNextCoverageID();

					// Only a successful answer is remembered as the current coverage, so a later
					// "C" filter refers to the last coverage actually answered.
					if (status == ABStatus.OK)
						_estData.CurrentPaymentTrackerCov = (int) _answer;
					return status;

				case ABID.HEADER:
					// With no further pair, the worksheet enumeration uses the serializer's
					// filtered coverage list and does not require receipts.
					return GetNextValueFromPaymentTrackerWorksheet(filter, pt, TokenSerializer.FilteredCoverageIDList, false);
				default:
					return ABStatus.NotHandled;
				}
			}

			switch ((ABID) next.Question.QuestionID)
			{
				case ABID.COVERAGE_ID:
					int	cov;

					// A "C" answer, matched without regard to case so "c" also works, means the
					// coverage remembered at 351; any other answer is read as a number.
					if (next.Answer.Answer is string && string.Compare(next.Answer.GetString(), "C", true)==0)
						cov = _estData.CurrentPaymentTrackerCov;
					else
						cov = next.Answer.GetInt();

					// A negative coverage number, whether given or remembered, ends in SyntaxError
					// and leaves the current coverage and payment unchanged.
					if (cov >= 0)
					{
						// The current payment is read before the coverage is set and written back
						// after, so it is the same before and after this step.
						int		oldPayment = _estData.CurrentPaymentTrackerPayment;

						_estData.CurrentPaymentTrackerCov = cov;
						_estData.CurrentPaymentTrackerPayment = oldPayment;
						return GetNextValueFromPaymentTrackerCov(next, cov, pt);
					}
					return ABStatus.NotHandled;

				case ABID.PAYMENTS:
					return GetNextValueFromPaymentTrackerPayments(next);

				case ABID.HEADER:
					return GetNextValueFromPaymentTrackerWorksheet(filter, pt, TokenSerializer.FilteredCoverageIDList, false);
				case ABID.pmtdist_Sequence:
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next worksheet element of the payment
		/// tracker.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="cov">The coverage identifier.</param>
		/// <param name="pt">The data of the payment tracker.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerCov([NotNull] ABPair filter,
			int cov, [NotNull] PaymentTrackerDoc pt)
		{
			CoverageIDList	covIDList;
			// A one-entry list holding only the chosen coverage restricts the worksheet walk to
			// it.
			CoverageIDList			list = new CoverageIDList();
			
			list.Add(cov);
			covIDList = list;

			ABPair			next = filter.Next;

			// A coverage filter must be followed by a worksheet pair.
			if (next == null)
				return ABStatus.NotHandled;

			switch ((ABID) next.Question.QuestionID)
			{
				case ABID.WORKSHEET:
					return GetNextValueFromPaymentTrackerWorksheet(next, pt, covIDList, false);
				case ABID.RECEIPTS:
					// Only this branch requires each item to have a receipt.
					return GetNextValueFromPaymentTrackerWorksheet(next, pt, covIDList, true);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next worksheet element of the payment
		/// tracker.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="pt">The estimate ab of the payment tracker.</param>
		/// <param name="covIDList">List of covs to use, if possible; else, use all.</param>
		/// <param name="mustHaveReceipt">If true, item must have receipt.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerWorksheet([NotNull] ABPair filter, [NotNull] PaymentTrackerDoc pt,
			[NotNull] CoverageIDList covIDList, bool mustHaveReceipt)
		{
			ABPair			next = filter.Next;
			PTWorksheetDoc	worksheet;
			int				headerID;
			PTHeaderDoc		header;

			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.HEADER:
					worksheet = pt.Worksheet;

					// ItemNum 0 marks the first call of this enumeration. Later calls resume from
					// the header ID stored in LastAnswer, not from a position.
					if (_abEnum.ItemNum == 0)
					{
						// No previous value from this enumeration. Get first.

						if (!worksheet.GetFirstNonEmpty(out header, covIDList, null, mustHaveReceipt, mustHaveReceipt))
							return ABStatus.NotFound;
						headerID = header.ID;
					}
					else
					{
						// Existing value from this enumeration. Get next.

						headerID = (int) _abEnum.LastAnswer;

						// The stored ID is looked up again to resume. Failing to find it is a
						// RunTimeError, not an end of list.
						if (!_estData.Get(headerID, out header))
							return ABStatus.Error;

						if (!worksheet.GetNextNonEmpty(ref header, covIDList, null, mustHaveReceipt, mustHaveReceipt))
							return ABStatus.NotFound;
						headerID = header.ID;
					}
					// Storing the ID here is what lets the next call continue after this header;
					// without it every call would restart at the first one.
					_abEnum.LastAnswer = headerID;
					_answer = headerID;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}

			switch((ABID) next.Question.QuestionID)
			{
			case ABID.HEADER:
				int		itemID = next.Answer.GetInt();

				return GetNextValueFromPaymentTrackerHeader(next, itemID, covIDList, mustHaveReceipt);
			default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next element of the payment
		/// tracker worksheet.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="headerID">The ID of the header representing the plIndex-th cost category.</param>
		/// <param name="covIDList">List of covs to use, if possible; else, use all.</param>
		/// <param name="mustHaveReceipt">If true, item must have receipt.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerHeader([NotNull] ABPair filter, int headerID,
			[NotNull] CoverageIDList covIDList, bool mustHaveReceipt)
		{
			ABPair		next = filter.Next;
			PTHeaderDoc	header;
			int			itemID;
			PTItemDoc	item;

			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.ITEM:
					if (!_estData.Get(headerID, out header))
						return ABStatus.NotFound;

					// Same first and next scheme as for headers, with item IDs kept in LastAnswer.
					if (_abEnum.ItemNum == 0)
					{
						// No previous value from this enumeration. Get first.

						if (!header.GetFirstNonEmpty(out item, covIDList, _accumSettings.AllCategories ? null : _accumSettings.MarkedCats, mustHaveReceipt, mustHaveReceipt))
							return ABStatus.NotFound;
						itemID = item.ID;
					}
					else
					{
						// Existing value from this enumeration. Get next.

						itemID = (int) _abEnum.LastAnswer;

 						if (!_estData.Get(itemID, out item))
 							return ABStatus.Error;

						if (!header.GetNextNonEmpty(ref item, covIDList, _accumSettings.AllCategories ? null : _accumSettings.MarkedCats, mustHaveReceipt, mustHaveReceipt))
							return ABStatus.NotFound;
						itemID = item.ID;
 					}
					_abEnum.LastAnswer = itemID;
					_answer = itemID;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}

			switch((ABID) next.Question.QuestionID)
			{
			case ABID.ITEM:
				itemID = next.Answer.GetInt();
				return GetNextValueFromPaymentTrackerItem(next, itemID, mustHaveReceipt);
			default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next element of the payment
		/// tracker worksheet.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="itemID">The ID of the item representing the plIndex-th cost category.</param>
		/// <param name="mustHaveReceipt">If true, item must have receipt.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerItem([NotNull] ABPair filter, int itemID, bool mustHaveReceipt)
		{
			ABPair				next = filter.Next;
			PTItemDoc			item;
			int					itemAct;
			PTItemActDoc		act;

			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.ACT:
					if (!_estData.Get(itemID, out item))
						return ABStatus.NotFound;

					// Same first and next scheme, keyed on activity IDs.
					if (_abEnum.ItemNum == 0)
					{
						// No previous value from this enumeration. Get first.

						if (!item.GetFirstNonEmpty(out act, mustHaveReceipt))
							return ABStatus.NotFound;
						itemAct = act.ID;
					}
					else
					{
						// Existing value from this enumeration. Get next.

						itemAct = (int) _abEnum.LastAnswer;

 						if (!_estData.Get(itemAct, out act))
 							return ABStatus.Error;

						if (!item.GetNextNonEmpty(ref act, mustHaveReceipt))
							return ABStatus.NotFound;
						itemAct = act.ID;
 					}

					// Kept so the next call resumes after this activity.
					_abEnum.LastAnswer = itemAct;
					_answer = itemAct;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
				}
			}

			// The pair after next picks the branch, while next's own answer supplies the activity
			// ID. Next must therefore have a following pair for this to be reached.
			if (next.Next == null)
				return ABStatus.NotHandled;

			switch((ABID) next.Next.Question.QuestionID)
			{
			case ABID.RECEIPTS:
				// The receipts step skips two pairs past its filter, so this chain is filter,
				// next, then exactly one more pair and nothing after.
				return GetNextValueFromPaymentTrackerReceiptsItemAct(next, next.Answer.GetInt());
			default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next element of the payment
		/// tracker worksheet.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="itemActID">The ID of the PL item activity.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerReceiptsItemAct([NotNull] ABPair filter, int itemActID)
		{
			ABPair				next = filter.Next;
			PTItemActDoc		itemAct;
			PTReceiptsDoc		receipts;

			if (next == null)
				return ABStatus.NotHandled;

			// Exactly two pairs must follow the filter: none gives SyntaxError at 628, and a third
			// gives SyntaxError here.
			next = next.Next;
			if (next != null)
				return ABStatus.NotHandled;

			switch (QuestionID)
			{
				case ABID.WorksheetReceiptSequence:
					if (!_estData.Get(itemActID, out itemAct))
						return ABStatus.NotFound;
					receipts = itemAct.Receipts;

					// The enumeration position itself is the answer. With 3 receipts the answers
					// are 0, 1 and 2, and then NotFound ends the list.
					if (_abEnum.ItemNum >= receipts.Count)
						return ABStatus.NotFound;
					_answer = _abEnum.ItemNum;
					return ABStatus.OK;
				
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Using the information from PTInfo, proceed to the next payment.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerPayments([NotNull] ABPair filter)
		{
			ABPair			next = filter.Next;
			int		plIndex;

			if (next == null)
			{
				switch (QuestionID)
				{
					case ABID.PAYMENT:
						int numPayments = _abEnum.ItemNum;

						// Payments are listed by position, from 0 up to the payment count minus
						// one.
						if (numPayments >= _estData.PaymentTracker.Payments.Count)
							return ABStatus.NotFound;
						_answer = numPayments;
						return ABStatus.OK;

					// Unknown questions end the enumeration with NotFound here, not SyntaxError.
					default:
						return ABStatus.NotFound;
				}
			}

			switch ((ABID) next.Question.QuestionID)
			{
				case ABID.PAYMENT:
					if (GetPaymentNum(next, out plIndex))
						return GetNextValueFromPaymentTrackerPayment(next, plIndex);
					// A payment number that cannot be read gives NoMatchingData, not NotFound.
					return ABStatus.NotFound;

				case ABID.LOSS_OF_USE:
					return GetNextValueFromPaymentTrackerLossOfUse(next);

				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Proceed to the next payment ref.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <param name="paymentNum">Which payment to use.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerPayment([NotNull] ABPair filter, int paymentNum)
		{
			ABPair			next = filter.Next;
			PTPaymentDoc	payment;

			// The payment is looked up before any branch, so an unknown payment number always
			// gives NotFound.
			if (!_estData.PaymentTracker.Payments.GetNth(paymentNum, out payment))
				return ABStatus.NotFound;

			if (next == null)
			{
				// The enumeration position is the answer for each list below; each list ends once
				// the position reaches its count.
				int		plIndex = _abEnum.ItemNum;

				switch (QuestionID)
				{
					case ABID.PaymentPaymentDistSequence:
						if (plIndex >= payment.PTPaymentDists.Count)
							return ABStatus.NotFound;
						_answer = plIndex;
						return ABStatus.OK;

					case ABID.PaymentPaymentRefSequence:
						if (plIndex >= payment.PTPaymentRefs.Count)
							return ABStatus.NotFound;
						_answer = plIndex;
						return ABStatus.OK;

					case ABID.GROUP_RECEIPT:
						PTPaymentGrpReceipts		receipts;

						if (GetPTPmtGrpReceipts(paymentNum, out receipts) && plIndex < receipts.Count)
						{
							_answer = plIndex;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;

					default:
						return ABStatus.NotFound;
				}
			}

			switch ((ABID) next.Question.QuestionID)
			{
				case ABID.PAYMENT_TRACKER:
					// The snapshot of the payment tracker stored with this payment is walked with
					// the same rules as the live tracker.
					return GetNextValueFromPaymentTracker(next, payment.PaymentTrackerSnapShot);

				case ABID.LOSS_OF_USE:
					return GetNextValueFromPaymentTrackerLossOfUse(next);

				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Used by GetNextValueFromPaymentTrackerPayment.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerLossOfUse([NotNull] ABPair filter)
		{
			ABPair				next = filter.Next;
			int		numCoverages;

			if (next == null)
			{
				switch(QuestionID)
				{
				case ABID.LOU_COV_TYPE:
					// The enumeration yields positions 0 up to the number of coverage types minus
					// one; these positions are later cast to the coverage type enum.
					numCoverages = Enum.GetValues(typeof(LossOfUseCoverageType)).Length;

					if (_abEnum.ItemNum >= numCoverages)
						return ABStatus.NotFound;
					_answer = _abEnum.ItemNum;
					return ABStatus.OK;
				default:
					return ABStatus.NotFound;
				}
			}

			switch((ABID) next.Question.QuestionID)
			{
			case ABID.LOU_COV_TYPE:
				return GetNextValueFromPaymentTrackerLossOfUseCov(next);
			default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Used by GetNextValueFromPaymentTrackerLossOfUse.
		/// </summary>
		/// <param name="filter">Filter for the next element. Determines format.</param>
		/// <returns>Valid, EOF if no next element, or SyntaxError if QuestionID is invalid.</returns>
		private ABStatus GetNextValueFromPaymentTrackerLossOfUseCov([NotNull] ABPair filter)
		{
			ABPair				next = filter.Next;
			int		numExpenses;

			// No further pair is accepted at the expense level; one gives NotFound.
			if (next != null)
					return ABStatus.NotFound;

			switch(QuestionID)
			{
			case ABID.EXPENSE_TYPE:
				// Same as for coverages: positions run from 0 to the number of expense types minus
				// one.
				numExpenses = Enum.GetValues(typeof(LossOfUseExpenseType)).Length;

				if (_abEnum.ItemNum >= numExpenses)
					return ABStatus.NotFound;
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			default:
				return ABStatus.NotFound;
			}
		}

		#endregion

        
    }
}
