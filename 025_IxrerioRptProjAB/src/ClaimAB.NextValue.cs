/*
 * Answers list-enumeration queries over a claim's information documents. The entry method
 * dispatches on the question ID of the filter's next pair to one handler per document kind. Each
 * handler checks whether the entry at abEnum.ItemNum exists in the list that matches the question
 * being asked. The handlers share state through fields: _question is set on entry and read by
 * every handler, and a found index is stored in _answer, which the entry method copies out. The
 * remaining helpers format hour and AM/PM text, pick a phone format, and build cached amount
 * totals lazily in a fixed order.
 */
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.Data.Res;

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ClaimAB
	{
		public enum BSFee { TandE, FlatRate, PctOfLoss, DrivingTime, AddlService, Miles, Photos, Phone, Other, Tax, All, AllandTax, NfipFeeSchedule };

		#region Main Function

		/// <summary>
		/// Handlers receive filter.Next, so inside them their filter argument is the second pair of
		/// the chain and its own Next is the third. Status stays NotHandled when there is no next
		/// pair or its question ID has no case here. answer is copied from _answer whatever the
		/// status, and handlers only write _answer on OK, so after any other result it holds
		/// whatever an earlier call left there.
		/// </summary>
		public ABStatus GetNextValueFromClaimInfo([NotNull] ABPair filter, ABQuestion question, [NotNull] ABEnum abEnum, out object answer)
		{
			var claimInfo = _estData.ClaimInfo;

			ABStatus status = ABStatus.NotHandled;

			_question = question;
			if (filter.Next != null)
			{
				switch ((ABID)filter.Next.Question.QuestionID)
				{
					case ABID.ClaimInfo_ActivityList:
						status = GetNextValueFromActivity(claimInfo.Activities, filter.Next, abEnum);
						break;

					case ABID.ClaimInfo_BuildingWksItemList:
						status = GetNextValueFromBuildingWks(claimInfo.BuildingWks, filter.Next, abEnum);
						break;

					case ABID.ClaimInfo_CSalvageWksItemList:
						status = GetNextValueFromContentsWks(claimInfo.ContentsWks, filter.Next, abEnum);
						break;

					case ABID.ClaimInfo_FinalRpt:
						status = GetNextValueFromFinalRpt(claimInfo.FinalRpt, filter.Next, abEnum);
						break;

					case ABID.ClaimInfo_NarrativeRpt:
						status = GetNextValueFromNarrativeRpt(claimInfo.NarrativeRpt, filter.Next, abEnum);
						break;

					case ABID.ClaimInfo_DayCard:
						status = GetNextValueFromDayCard(claimInfo.Daycard, filter.Next, abEnum);
						break;

					case ABID.ClaimInfo_GeneralLossRpt:
						status = GetNextValueFromGeneralLossNotes(claimInfo.GeneralLossRpt, filter.Next, abEnum);
						break;
				}
			}

			answer = _answer;
			return status;
		}
		ABStatus GetNextValueFromBuildingWks([NotNull] BuildingWksDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			// This handler answers only when this pair ends the chain and the question is the
			// generic item list. A missing item gives NoAnswer here, while the handlers from
			// FinalRpt on leave NotHandled in that case.
			if (filter.Next == null && _question.QuestionID == (int)ABID.ClaimInfo_ItemList)
			{
				var item = doc.Items[abEnum.ItemNum];
				if (item != null)
				{
					_answer = abEnum.ItemNum;
					return ABStatus.OK;
				}
				return ABStatus.NoAnswer;
			}
			return ABStatus.NotHandled;
		}
		ABStatus GetNextValueFromContentsWks([NotNull] ContentsWksDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			// Same rule as the building worksheet handler, applied to the contents worksheet
			// items.
			if (filter.Next == null && _question.QuestionID == (int)ABID.ClaimInfo_ItemList)
			{
				var item = doc.Items[abEnum.ItemNum];
				if (item != null)
				{
					_answer = abEnum.ItemNum;
					return ABStatus.OK;
				}
				return ABStatus.NoAnswer;
			}
			return ABStatus.NotHandled;
		}
		ABStatus GetNextValueFromFinalRpt([NotNull] FinalRptDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			ABStatus status = ABStatus.NotHandled;

			var next = filter.Next;
			if (next == null)
			{
				// The switch is on the question being asked (_question), not on the pair's own
				// question; an unmatched ID or a missing entry leaves NotHandled.
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimInfo_FinalRptPriorLossList:
						var ploss = doc.PriorLosses[abEnum.ItemNum];
						if (ploss != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;

					case ABID.ClaimInfo_FinalRptAlterationsList:
						var alter = doc.Alterations[abEnum.ItemNum];
						if (alter != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;
				}
			}
			return status;
		}
		ABStatus GetNextValueFromNarrativeRpt([NotNull] NarrativeRptDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			ABStatus status = ABStatus.NotHandled;

			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimInfo_NarrativeRptEnclosuresList:
						var encl = doc.Enclosures[abEnum.ItemNum];
						if (encl != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;

					case ABID.ClaimInfo_ItemList:
						var item = doc.Items[abEnum.ItemNum];
						if (item != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;

					case ABID.ClaimInfo_NarrativeRptSectionsList:
						var sect = doc.Sections[abEnum.ItemNum];
						if (sect != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;
				}
			}
			return status;
		}
		ABStatus GetNextValueFromActivity([NotNull] ActivitiesDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			ABStatus status = ABStatus.NotHandled;

			var next = filter.Next;
			// With no further pair, ItemNum indexes the activities themselves; with one,
			// next.AnswerID picks the activity and ItemNum indexes its expenses. For example,
			// AnswerID 2 and ItemNum 0 answer 0 when activity 2 has a first expense.
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimInfo_ActivityList:
						var actDoc = doc[abEnum.ItemNum];
						if (actDoc != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;
				}
			}
			else
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimInfo_ActivityList_Expenses:
						// An activity index past the end gives NoAnswer, as the item lists do.
						var actDoc = doc[next.AnswerID];
						if (actDoc == null)
						{
							status = ABStatus.NoAnswer;
							break;
						}
						// A missing expense leaves NotHandled, unlike the missing activity above.
						var expenseDoc = actDoc.Expenses[abEnum.ItemNum];
						if (expenseDoc != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;
				}
			}
			return status;
		}
		ABStatus GetNextValueFromDayCard([NotNull] EvvezoDayCardDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			ABStatus status = ABStatus.NotHandled;

			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimInfo_DayCardExpenses:
						// The day card document is indexed directly, with no item collection in
						// between.
						var expense = doc[abEnum.ItemNum];
						if (expense != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;
				}
			}
			return status;
		}
		ABStatus GetNextValueFromGeneralLossNotes([NotNull] GeneralLossRptDoc doc, [NotNull] ABPair filter, [NotNull] ABEnum abEnum)
		{
			ABStatus status = ABStatus.NotHandled;

			var next = filter.Next;
			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimInfo_GLNoteList:
						var glNote = doc.Notes[abEnum.ItemNum];
						if (glNote != null)
						{
							_answer = abEnum.ItemNum;
							status = ABStatus.OK;
						}
						break;
				}
			}
			return status;
		}

		#endregion
		#region Shared Functions

		static string GetAMPMTextFromDate([NotNull] XWDateTime time)
		{
			// An empty time gives an empty string instead of formatted text.
			if (!time.IsEmpty)
			{
				return time.ToString("tt");
			}
			else
			{
				return "";
			}
		}
		static string GetHourTextFromInt([NotNull] XWDateTime time)
		{
			// Empty values and values that do not save a time give empty text before Hour is read.
			if (time.IsEmpty || time.SavesTime == false)
			{
				return "";
			}

			var hour = time.Hour;

			// Folds a 24-hour value to 12-hour: 15 becomes 3 and maps to RS.THREE, while 12 stays
			// 12.
			if (hour > 12)
				hour -= 12;

			switch (hour)
			{
				case 1:
					return RS.ONE;
				case 2:
					return RS.TWO;
				case 3:
					return RS.THREE;
				case 4:
					return RS.FOUR;
				case 5:
					return RS.FIVE;
				case 6:
					return RS.SIX;
				case 7:
					return RS.SEVEN;
				case 8:
					return RS.EIGHT;
				case 9:
					return RS.NINE;
				case 10:
					return RS.TEN;
				case 11:
					return RS.ELEVEN;
				case 12:
				// Midnight (0) and noon (12) both read as twelve; any other value outside 1 to 11
				// falls to the default empty text.
				case 0:
					return RS.TWELVE;
				default:
					return "";
			}
		}

		PhoneFormats GetPhoneFormat()
		{
			// The wider phone format set is chosen only when the state reports that option as
			// available; otherwise the single format is used.
			if (((ICoreState)_estData.Xm8State).IsAvailable(AvailableEnum.PhoneFormatsAsWell))
			{
				return PhoneFormats.PhoneFormatsAsWell;
			}
			else
			{
				return PhoneFormats.PhoneFormatOnly;
			}
		}

		void EnsureFinalRptAmountsConfigured()
		{
			// Builds the final report amounts once and caches them in _finalRptAmts. The loss
			// recap update runs first, so FinalReportAmounts is created only after the project
			// amounts, fee schedule and BS totals are in place.
			if (_finalRptAmts == null)
			{
				EnsureLossRecapUpdated();

				_finalRptAmts = new FinalReportAmounts(_estData);
				_finalRptAmts.Accumulate(false);
			}
		}
		void EnsureLossRecapUpdated()
		{
			// The steps run only until _lossRecapUpdated is set. _projAmounts is created if
			// absent, and Accumulate and UpdateLossRecap run only when their own flags show they
			// have not run yet. The NFIP fee schedule is then loaded before BS taxes and totals
			// are computed into _bsAmounts.
			if (!_lossRecapUpdated)
			{
				if (_projAmounts == null)
				{
					ProjAccumUtils.CalculateProjAmounts(_estData, ProjAmountsIgnore.LossRecap, out _projAmounts);
				}
				if (!_projAmounts.AccumulateRan)
				{
					_projAmounts.Accumulate();
				}
				if (!_projAmounts.LossRecapHasBeenUpdated)
				{
					_projAmounts.UpdateLossRecap(true);
				}

				FloodFormUtils.LoadNfipFeeSchedule(_estData);
				FloodFormUtils.CalculateBSTaxesAndTotals(_estData, _projAmounts, out _bsAmounts);

				_lossRecapUpdated = true;
			}
		}
		#endregion
	}
}
