/*
 * Answers report queries about an estimate's quality review by walking a chain of ABPair filters.
 * Each link narrows the context (info, questions, rooms, then category, item and activity), and
 * the base class's QuestionID picks the value to return. GetValue resolves one value into _answer,
 * while GetNextValue steps through keys at one level using _abEnum.ItemNum. Each key it hands out
 * is the form the matching GetValue step later looks up: group ID, question position, room group
 * ID, category key, line item ID or activity string. Question groups, item totals, rules and
 * reasons are built on first use and cached, and filters not handled here go to a ProjComparisonAB
 * over the same estimate.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using Core.Data.Res;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;

namespace Ixrerio.Rpt.ProjAB
{
	public class QualityReviewAB : AnswerBase, IEstDataAB
	{
		[NotNull]
		private readonly EstData _estData;
		private QrRulesDoc _rules;
		private readonly string _cultureCode;
		private QRQuestionAccum _questionGrps;
		private QRItemAccum _itemAccum;         
		private List<object[]> _reasons;
		private ProjComparisonAB _projCompAB;

		/// <summary>
		/// Falls back to "en-US" when the estimate state reports an empty culture code, so rule
		/// description lookups get a non-empty culture.
		/// </summary>
		public QualityReviewAB([NotNull] EstData estData)
		{
			_estData = estData;
			_cultureCode = _estData.Xm8State.CultureCode;
			if (_cultureCode.Length == 0)
				_cultureCode = "en-US";
		}

		[NotNull]
		public EstData EstData
		{
			get { return _estData; }
		}

		[NotNull]
		public string TranslatorCulture
		{
			get { return _estData.Translator.Culture; }
			set { _estData.Translator.SetCulture(value); }
		}


		/// <summary>
		/// Rebuilt from the estimate's quality review data when no accumulator exists or the cached
		/// one reports it is no longer accumulated; otherwise the same instance is reused across
		/// calls.
		/// </summary>
		private QRQuestionAccum QuestionGrps
		{
			get
			{
				if (_questionGrps == null || !_questionGrps.Accumulated) {
					_questionGrps = new QRQuestionAccum();
					_questionGrps.Accumulate(_estData.QrData);
				}
				return _questionGrps;
			}
		}

		/// <summary>
		/// Same rebuild rule as QuestionGrps: a new item accumulator is created and accumulated
		/// over the estimate when none exists or the cached one is no longer accumulated.
		/// </summary>
		private QRItemAccum ItemAccum
		{
			get
			{
				if (_itemAccum == null || !_itemAccum.Accumulated) {
					_itemAccum = new QRItemAccum(_estData);
					_itemAccum.Accumulate();
				}
				return _itemAccum;
			}
		}

		/// <summary>
		/// Created once. It is filled by cloning the QR rules global document when core tables
		/// exist and hold one, and otherwise stays an empty rules document. It is not rebuilt later
		/// even if the tables change.
		/// </summary>
		private QrRulesDoc Rules
		{
			get
			{
				if (_rules == null) {
					_rules = new QrRulesDoc();
					XactDoc temp;
					ICoreTables curTables = _estData.Xm8State.CoreTables;
					if (curTables != null && curTables.GlobalData.Get(GlobalDataType.QRRules, out temp))
						_rules.CloneReferenceFrom(temp);
				}
				return _rules;
			}
		}

		/// <summary>
		/// Loaded once for the profile's company code and then cached; GetQRRulesReasonString scans
		/// these rows.
		/// </summary>
		private List<object[]> Reasons
		{
			get
			{
				// List item 0 = QR_Rules_Reasons primary key
				// List item 1 = QR_Rules_Reasons.Reason

				if (_reasons == null)
					_reasons = Rules.QrReasons(_estData.XNetInfo.ProfileCompanyCode, "0");
				return _reasons;
			}
		}

		/// <summary>
		/// Built on first access around a QrAccumEstData wrapper of this estimate and reused
		/// afterward.
		/// </summary>
		[NotNull]
		public ProjComparisonAB ProjComparisonAB
		{
			get { return _projCompAB ?? (_projCompAB = new ProjComparisonAB(new QrAccumEstData(EstData))); }
		}


		/// <summary>
		/// The top-level check runs first, then the first link's answer ID routes the request.
		/// Info, rooms and questions are handled here with the rest of the chain; any other ID
		/// passes the whole filter to ProjComparisonAB, which writes _answer directly.
		/// </summary>
		protected override ABStatus GetValue([NotNull] ABPair filter)
		{
			ABStatus retVal = TopLevelFilterCheck(filter);
			if (retVal != ABStatus.OK)
				return retVal;
			switch ((ABID) filter.AnswerID) {
				case ABID.INFO:
					return GetValueFromInfo(filter.Next);
				case ABID.ROOMS:
					return GetValueFromRooms(filter.Next);
				case ABID.QUESTIONS:
					return GetValueFromQuestions(filter.Next);
				default:
					return ProjComparisonAB.GetValue(filter, _question, out _answer);
			}
		}

		/// <summary>
		/// With no further link, answers the reinspection date, notes or reinspector from the QR
		/// data. Otherwise the link's question selects which totals record to read. Only overwrite
		/// and underwrite pass absVal true, so those amounts are reported as magnitudes.
		/// </summary>
		private ABStatus GetValueFromInfo(ABPair filter)
		{
			if (filter == null) {
				switch (QuestionID) {
					case ABID.REINSPECTION:
						_answer = _estData.QrData.DateTimeReinspected;
						break;
					case ABID.COMMENTS:
						_answer = _estData.QrData.Notes;
						break;
					case ABID.REINSPECTOR:
						_answer = _estData.QrData.Reinspector;
						break;
					default:
						return ABStatus.NotFound;
				}
				return ABStatus.OK;
			}
			ABPair nextFilter = filter.Next;
			ABStatus retVal;
			switch ((ABID) filter.Question.QuestionID) {
				case ABID.QualityRvwRcv:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsResultTotalRCV, false);
					break;
				case ABID.QualityRvwDepreciation:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsResultTotalDepreciation, false);
					break;
				case ABID.QualityRvwAcv:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsResultTotalACV, false);
					break;
				case ABID.QualityRvwItemsProcessed:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsProcessed, false);
					break;
				case ABID.QualityRvwOverwrite:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsResultPotentialOverwrite, true);
					break;
				case ABID.QualityRvwUnderwrite:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsResultPotentialUnderwrite, true);
					break;
				case ABID.QualityRvwSupplementNeeded:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.ItemsResultSupplementNeeded, false);
					break;
				case ABID.QualityRvwApprRevisions:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.QualityReviewApproverAuthorRevisionsMade, false);
					break;
				case ABID.QualityRvwText:
					retVal = GetValueFromTotalsDoc(nextFilter, QRDataResultType.QualityReviewTextResult, false);
					break;
				default:
					retVal = ABStatus.NotFound;
					break;
			}
			return retVal;
		}


		/// <summary>
		/// Leaf step, so any further link gives NotFound. Totals are keyed by the enum's integer
		/// value as a decimal string: a type whose value is 7 is read under key "7". A missing
		/// record gives NotFound.
		/// </summary>
		private ABStatus GetValueFromTotalsDoc(ABPair filter, QRDataResultType type, bool absVal)
		{
			if (filter != null)
				return ABStatus.NotFound;

			QrDataTotalDoc totalDoc;
			if (!_estData.QrData.Totals.Get(((int) type).ToString(), out totalDoc))
				return ABStatus.NotFound;

			switch (QuestionID) {
				case ABID.RCV:
					_answer = (!absVal) ? totalDoc.RCV : Math.Abs(totalDoc.RCV);
					break;
				case ABID.DEPREC:
					_answer = (!absVal) ? totalDoc.Depreciation : Math.Abs(totalDoc.Depreciation);
					break;
				case ABID.ACV:
					_answer = (!absVal) ? totalDoc.ACV : Math.Abs(totalDoc.ACV);
					break;
				case ABID.SupplementNeeded:
					// This answer comes from an availability flag on the estimate state, not from
					// the totals record, though the record must still exist to reach here.
					_answer = !_estData.Xm8State.IsAvailable(AvailableEnum.MultiNumberedCopyReq);
					break;
				case ABID.REASON:
					_answer = totalDoc.GetReasonDescription();
					break;
				default:
					return ABStatus.NotFound;
			}
			return ABStatus.OK;
		}


		/// <summary>
		/// Only a question-group link is accepted below the questions node.
		/// </summary>
		private ABStatus GetValueFromQuestions(ABPair filter)
		{
			if (filter == null || filter.Question.QuestionID != (int) ABID.QualityRvwQuestionGroup)
				return ABStatus.NotFound;

			return GetValueFromQuestionsGroup(filter);
		}


		/// <summary>
		/// The link's answer is the group reference ID. The description is resolved from the rules
		/// by that ID and culture, while notes come from the accumulated group. A question link
		/// below it is resolved by position within the group.
		/// </summary>
		private ABStatus GetValueFromQuestionsGroup(ABPair filter)
		{
			int groupRefID = filter.Answer.GetInt();
			QuestionsByGroup qGrp;
			if (!QuestionGrps.TryGetValue(groupRefID, out qGrp))
				return ABStatus.NotFound;

			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
				switch (QuestionID) {
					case ABID.Description:
						_answer = Rules.QrQuestionGroupRefs.GetQuestionDesc(groupRefID, _cultureCode);
						break;
					case ABID.NOTES:
						_answer = qGrp.Group.Notes;
						break;
					default:
						return ABStatus.NotFound;
				}
			else if (nextFilter.Question.QuestionID == (int) ABID.QualityRvwQuestion)
				return GetValueFromQuestion(nextFilter, qGrp);
			else
				return ABStatus.NotFound;

			return ABStatus.OK;
		}


		/// <summary>
		/// The link's answer is the question's position, as handed out by
		/// GetNextValueFromQuestionsGroup. Descriptions and option texts are translated through the
		/// rules references for the culture. ANSWER1 to ANSWER5 are true only for the option that
		/// was selected.
		/// </summary>
		private ABStatus GetValueFromQuestion(ABPair filter, QuestionsByGroup qGrp)
		{
			if (filter.Next != null)
				return ABStatus.NotFound;


			QrDataQuestionDoc qDoc;
			int nth = filter.Answer.GetInt();
			if (!qGrp.GetNthQuestion(nth, out qDoc))
				return ABStatus.NotFound;

			switch (QuestionID) {
				case ABID.Description:
					_answer = Rules.QrQuestionRefs.GetQuestionDesc(qDoc.Description, _cultureCode);
					break;
				case ABID.ANSWER:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDoc.AnswerText, _cultureCode);
					break;
				case ABID.NUMBER:
					_answer = qDoc.GetNumberOfAnswerOptions();
					break;
				case ABID.ITEM_DESC1:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDoc.Opt1, _cultureCode);
					break;
				case ABID.ITEM_DESC2:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDoc.Opt2, _cultureCode);
					break;
				case ABID.ITEM_DESC3:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDoc.Opt3, _cultureCode);
					break;
				case ABID.ITEM_DESC4:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDoc.Opt4, _cultureCode);
					break;
				case ABID.ITEM_DESC5:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDoc.Opt5, _cultureCode);
					break;
				case ABID.ANSWER1:
					_answer = (qDoc.Answer == QRQuestionSelection.Opt1);
					break;
				case ABID.ANSWER2:
					_answer = (qDoc.Answer == QRQuestionSelection.Opt2);
					break;
				case ABID.ANSWER3:
					_answer = (qDoc.Answer == QRQuestionSelection.Opt3);
					break;
				case ABID.ANSWER4:
					_answer = (qDoc.Answer == QRQuestionSelection.Opt4);
					break;
				case ABID.ANSWER5:
					_answer = (qDoc.Answer == QRQuestionSelection.Opt5);
					break;
				case ABID.NOTES:
					_answer = qDoc.Notes;
					break;
				// Combines the selected option text with the notes. With no notes the option text
				// stands; with notes but no option text the notes stand alone; with both, they go
				// through the ITEM_AVAILABLE_UPDATED resource format.
				case ABID.QRQuestionSelectAndNotes:
				{
					string answerDesc = Rules.QrOptionRefs.GetOptionDesc(qDoc.AnswerText, _cultureCode);
					string notes = qDoc.Notes;
					if (notes.Length > 0) {
						if (answerDesc.Length > 0) {
							answerDesc = Ixrerio.Data.Res.RS.ITEM_AVAILABLE_UPDATED(answerDesc, notes);
						} else {
							answerDesc = notes;
						}
					}

					_answer = answerDesc;
					break;
				}
				default:
					return ABStatus.NotFound;
			}
			return ABStatus.OK;
		}


		/// <summary>
		/// With no link, only the room count is answered. A room link descends into that room; any
		/// other link is read against the whole-estimate item totals.
		/// </summary>
		private ABStatus GetValueFromRooms(ABPair filter)
		{
			if (filter == null) {
				if (QuestionID != ABID.QualityRvwRoomCount)
					return ABStatus.NotFound;
				_answer = ItemAccum.Rooms.Count;
				return ABStatus.OK;
			}
			if (filter.Question.QuestionID == (int) ABID.QualityRvwRoom)
				return GetValueFromRoom(filter);
			return GetValueFromItemAccumTotals(filter, ItemAccum.Totals);
		}

		/// <summary>
		/// Leaf step. The link's question picks the RCV, depreciation or ACV amounts, then
		/// QuestionID picks overwrite, underwrite or all from them. Rooms, categories and items
		/// reuse this with their own totals.
		/// </summary>
		private ABStatus GetValueFromItemAccumTotals(ABPair filter, QRAccumTotals accumTotals)
		{
			if (filter.Next != null)
				return ABStatus.NotFound; // There isn't any deeper data

			switch ((ABID) filter.Question.QuestionID) {
				case ABID.RCV:
					return GetValueFromItemAccumAmounts(accumTotals.RCV);
				case ABID.DEPREC:
					return GetValueFromItemAccumAmounts(accumTotals.Depreciation);
				case ABID.ACV:
					return GetValueFromItemAccumAmounts(accumTotals.ACV);
				default:
					return ABStatus.NotFound;
			}
		}

		private ABStatus GetValueFromItemAccumAmounts(QRAccumAmounts accumAmounts)
		{
			switch (QuestionID) {
				case ABID.QualityRvwOverwrite:
					_answer = accumAmounts.Overwrite;
					break;
				case ABID.QualityRvwUnderwrite:
					_answer = accumAmounts.Underwrite;
					break;
				case ABID.QualityRvwSupplementNeeded:
					_answer = accumAmounts.All;
					break;
				default:
					return ABStatus.NotFound;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// The link's answer is the room's group ID, as handed out by GetNextValueFromRooms. Below
		/// a room, a category link descends further, and any other link is treated as a totals
		/// request for the room.
		/// </summary>
		private ABStatus GetValueFromRoom(ABPair filter)
		{
			int roomGrID = filter.Answer.GetInt();
			QRRoomInfo roomInfo;
			if (!ItemAccum.Rooms.GetByGroupID(roomGrID, out roomInfo))
				return ABStatus.NotFound;

			ABPair nextFilter = filter.Next;
			if (nextFilter == null) {
				switch (QuestionID) {
					case ABID.Description:
						_answer = roomInfo.GetRoomDescription();
						break;
					case ABID.QRRoomActionReplaceRepair:
						_answer = (int) roomInfo.ActionType;
						break;
					default:
						return ABStatus.NotFound;
				}
				return ABStatus.OK;
			}

			ABStatus retVal;
			switch ((ABID) nextFilter.Question.QuestionID) {
				case ABID.CATEGORY:
					retVal = GetValueFromRoomCategory(nextFilter, roomInfo);
					break;
				default:
					retVal = GetValueFromItemAccumTotals(nextFilter, roomInfo.Totals);
					break;
			}
			return retVal;
		}

		/// <summary>
		/// Without a further link, only the category description is answered. An item link
		/// descends, and anything else reads the category's totals.
		/// </summary>
		private ABStatus GetValueFromRoomCategory(ABPair filter, QRRoomInfo roomInfo)
		{
			int catID = filter.Answer.GetInt();
			QRCategoryInfo catInfo;
			if (!roomInfo.Categories.Get(catID, out catInfo))
				return ABStatus.NotFound;

			ABPair nextFilter = filter.Next;
			if (nextFilter == null) {
				if (QuestionID != ABID.Description)
					return ABStatus.NotFound;
				_answer = catInfo.GetCategoryDescription();
			} else {
				ABStatus retVal;
				switch ((ABID) nextFilter.Question.QuestionID) {
					case ABID.ITEM:
						retVal = GetValueFromCategoryItem(nextFilter, catInfo);
						break;
					default:
						retVal = GetValueFromItemAccumTotals(nextFilter, catInfo.Totals);
						break;
				}
				return retVal;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Items are found by line item ID, the key GetNextValueFromRoomCategory hands out. An
		/// activity link descends, and any other link reads the item's totals.
		/// </summary>
		private ABStatus GetValueFromCategoryItem(ABPair filter, QRCategoryInfo catInfo)
		{
			int lineItemID = filter.Answer.GetInt();
			QRItemInfo itemInfo;
			if (!catInfo.Items.GetByItemID(lineItemID, out itemInfo))
				return ABStatus.NotFound;

			ABPair nextFilter = filter.Next;
			if (nextFilter == null)
				switch (QuestionID) {
					case ABID.Description:
						_answer = itemInfo.GetFullDescription();
						break;
					case ABID.QualityRevwCategoryItemActivityCount:
						_answer = itemInfo.ActivityCount;
						break;
					default:
						return ABStatus.NotFound;
				}
			else if (nextFilter.Question.QuestionID == (int) ABID.QualityRvwCategoryItemActivity)
				return GetValueFromItemActivity(nextFilter, itemInfo);
			else
				return GetValueFromItemAccumTotals(nextFilter, itemInfo.Totals);

			return ABStatus.OK;
		}

		/// <summary>
		/// The activity is looked up by its string key before the leaf check, so an unknown
		/// activity and a too-deep chain both give NotFound.
		/// </summary>
		private ABStatus GetValueFromItemActivity(ABPair filter, QRItemInfo itemInfo)
		{
			string activity = filter.Answer.GetString();
			QRItemActInfo actInfo;
			if (!itemInfo.Get(activity, out actInfo))
				return ABStatus.NotFound;

			if (filter.Next != null)
				return ABStatus.NotFound;

			switch (QuestionID) {
				case ABID.Description:
					_answer = itemInfo.GetFullItemActDescription(actInfo);
					break;
				case ABID.RCV:
					// Amounts are answered with the sign flipped: an activity RCV of 120 is
					// answered as -120.
					_answer = -actInfo.RCV;
					break;
				case ABID.DEPREC:
					_answer = -actInfo.Depreciation;
					break;
				case ABID.ACV:
					_answer = -actInfo.ACV;
					break;
				case ABID.REASON:
					// The reason ID is mapped to text through the reasons table, and that text is
					// run through the reason references once for the culture.
					_answer = GetQRRulesReasonString(actInfo.Reason);
					break;
				case ABID.QRRoomActionReplaceRepair:
					_answer = (int) actInfo.ActionType;
					break;
				default:
					return ABStatus.NotFound;
			}
			return ABStatus.OK;
		}

		/// <summary>
		/// Enumerates using _abEnum.ItemNum as a position; each call answers the key at that
		/// position, or NotFound once past the end. Only rooms and questions are enumerated here,
		/// and everything else goes to ProjComparisonAB.
		/// </summary>
		protected override ABStatus GetNextValue([NotNull] ABPair filter)
		{
			ABStatus retVal = TopLevelFilterCheck(filter);
			if (retVal != ABStatus.OK)
				return retVal;
			ABPair nextFilter = filter.Next;
			switch (filter.AnswerID) {
				case (Int32) ABID.ROOMS:
					return GetNextValueFromRooms(nextFilter);
				case (Int32) ABID.QUESTIONS:
					return GetNextValueFromQuestions(nextFilter);
			}

			retVal = ProjComparisonAB.GetNextValue(filter, _question, _abEnum, out _answer);
			// After a successful delegated step the counter is moved back by one, so it ends one
			// lower than ProjComparisonAB left it.
			if (retVal == ABStatus.OK)
				_abEnum.ItemNum -= 1;
			return retVal;
		}

		/// <summary>
		/// With no link, answers the group ID at position ItemNum. The count check runs before
		/// GetByIndex, so an out-of-range position returns NotFound without the lookup.
		/// </summary>
		private ABStatus GetNextValueFromQuestions(ABPair filter)
		{
			if (filter == null) {
				if (QuestionID != ABID.QualityRvwQuestionGroup)
					return ABStatus.NotFound;

				QuestionsByGroup qGrp;
				if (_abEnum.ItemNum >= QuestionGrps.Count || !QuestionGrps.GetByIndex(_abEnum.ItemNum, out qGrp))
					return ABStatus.NotFound;
				_answer = qGrp.Group.ID;
				return ABStatus.OK;
			}
			if (filter.Question.QuestionID == (int) ABID.QualityRvwQuestionGroup)
				return GetNextValueFromQuestionsGroup(filter);
			return ABStatus.NotFound;
		}


		/// <summary>
		/// Within a group the answer is the position itself while it is below the group's question
		/// count. With 3 questions, positions 0, 1 and 2 are answered and 3 gives NotFound.
		/// GetValueFromQuestion takes that position back.
		/// </summary>
		private ABStatus GetNextValueFromQuestionsGroup(ABPair filter)
		{
			int groupRefID = filter.Answer.GetInt();
			QuestionsByGroup qGrp;
			if (!QuestionGrps.TryGetValue(groupRefID, out qGrp))
				return ABStatus.NotFound;

			if (filter.Next != null || QuestionID != ABID.QualityRvwQuestion)
				return ABStatus.NotFound;

			if (_abEnum.ItemNum < qGrp.QuestionCount) {
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}
			return ABStatus.NotFound;
		}



		/// <summary>
		/// Answers the group reference ID of the room at position ItemNum, the key GetValueFromRoom
		/// and GetNextValueFromRoom look rooms up by.
		/// </summary>
		private ABStatus GetNextValueFromRooms(ABPair filter)
		{
			if (filter == null) {
				if (QuestionID != ABID.QualityRvwRoom)
					return ABStatus.NotFound;
				QRRoomInfo roomInfo;
				if (ItemAccum.Rooms.GetByIndex(_abEnum.ItemNum, out roomInfo)) {
					_answer = roomInfo.GroupReferenceID;
					return ABStatus.OK;
				}

				return ABStatus.NotFound;
			}
			
			return filter.Question.QuestionID == (Int32) ABID.QualityRvwRoom ? GetNextValueFromRoom(filter) : ABStatus.NotFound;
		}


		/// <summary>
		/// At a room with no further link, the counter is tried directly as a category key. If that
		/// key exists, the counter itself is answered, and GetValueFromRoomCategory later passes it
		/// back to the same Get.
		/// </summary>
		private ABStatus GetNextValueFromRoom(ABPair filter)
		{
			int roomGrpID = filter.Answer.GetInt();
			QRRoomInfo roomInfo;
			if (!ItemAccum.Rooms.GetByGroupID(roomGrpID, out roomInfo))
				return ABStatus.NotFound;

			ABPair nextFilter = filter.Next;
			if (nextFilter == null) {
				if (QuestionID != ABID.CATEGORY)
					return ABStatus.NotFound;
				QRCategoryInfo catInfo;
				if (!roomInfo.Categories.Get(_abEnum.ItemNum, out catInfo))
					return ABStatus.NotFound;
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}

			return nextFilter.Question.QuestionID == (Int32) ABID.CATEGORY ? GetNextValueFromRoomCategory(nextFilter, roomInfo) : ABStatus.NotFound;
		}

		/// <summary>
		/// Answers the line item ID of the item at position ItemNum in the category, the key
		/// GetByItemID expects in the item steps.
		/// </summary>
		private ABStatus GetNextValueFromRoomCategory(ABPair filter, QRRoomInfo roomInfo)
		{
			int catID = filter.Answer.GetInt();
			QRCategoryInfo catInfo;
			if (!roomInfo.Categories.Get(catID, out catInfo))
				return ABStatus.NotFound;

			ABPair nextFilter = filter.Next;
			if (nextFilter == null) {
				if (QuestionID != ABID.ITEM)
					return ABStatus.NotFound;
				QRItemInfo itemInfo;
				if (!catInfo.Items.GetByIndex(_abEnum.ItemNum, out itemInfo))
					return ABStatus.NotFound;
				_answer = itemInfo.LineItemID;
				return ABStatus.OK;
			}
			return nextFilter.Question.QuestionID == (Int32) ABID.ITEM ? GetNextValueFromCategoryItem(nextFilter, catInfo) : ABStatus.NotFound;
		}

		/// <summary>
		/// Only the item's activities are enumerated. The activity at position ItemNum yields its
		/// Activity string, the key GetValueFromItemActivity looks up.
		/// </summary>
		private ABStatus GetNextValueFromCategoryItem(ABPair filter, QRCategoryInfo catInfo)
		{
			int lineItemID = filter.Answer.GetInt();
			QRItemInfo itemInfo;
			if (!catInfo.Items.GetByItemID(lineItemID, out itemInfo))
				return ABStatus.NotFound;

			if (filter.Next != null || QuestionID != ABID.QualityRvwCategoryItemActivity)
				return ABStatus.NotFound;
			QRItemActInfo activity;
			if (itemInfo.Get(_abEnum.ItemNum, out activity)) {
				_answer = activity.Activity;
				return ABStatus.OK;
			}

			return ABStatus.NotFound;
		}

		/// <summary>
		/// Linear scan of the reason rows. The first row whose key matches supplies the reason
		/// text, which is then translated for the culture; no match gives an empty string.
		/// </summary>
		private string GetQRRulesReasonString(int reasonID)
		{
			foreach (object[] row in Reasons)
				if ((int) row[0] == reasonID)
					return Rules.QrReasonRefs.GetReasonDesc((string) row[1], _cultureCode);
			return String.Empty;
		}


	}
}
