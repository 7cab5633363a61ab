/*
 * Answers quality-review queries about an estimate by walking a chain of ABPair filters one level
 * per method. GetValue and GetNextValue branch on the top-level answer ID (INFO, QUESTIONS, ROOMS,
 * USERS). Each level turns the filter's answer into a question group, room, category, item,
 * activity or user, and the last level switches on QuestionID to set the inherited _answer field.
 * GetNextValue uses _abEnum.ItemNum as the enumeration position and reports the identifier of the
 * child at that position. The accumulators, the rules document and the reasons list are built on
 * first use and cached in fields, and anything unmatched at the top level is forwarded to a
 * ProjComparisonAB.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Rules;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.Rules;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Calculations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.AnswerBase
{
	/// <summary>
	/// Implements IEstDataAB explicitly, so callers using the interface get the same estimate data
	/// as the public EstData property.
	/// </summary>
	public class QualityReviewAB : AnswerBase, IEstDataAB
	{
		/// <summary>
		/// This is the single source for the estimate, its QR data and the general data provider.
		/// It is assigned once in the constructor.
		/// </summary>
		readonly Busi.EstDataBase _estData;
		/// <summary>
		/// Not readonly, because the Rules property assigns it on first access rather than the
		/// constructor.
		/// </summary>
		IQrRulesDoc _rules;
		/// <summary>
		/// Culture used for every translated question, option and reason description. It is
		/// captured once at construction.
		/// </summary>
		readonly string _cultureCode;

		//level 1 accumulators
		QRQuestionAccum _questionGrps;
		/// <summary>
		/// Both accumulators are cached here and rebuilt by their properties whenever they are null
		/// or report Accumulated as false.
		/// </summary>
		QRItemAccum _itemAccum;
		//qr rules data
		List<object[]> _reasons;

		//level 1 AB objects
		ProjComparisonAB _projCompAB;

		/// <summary>
		/// Reads the culture code only once. Later changes made through SetTranslatorCultureAsync
		/// go to the estimate data and do not touch _cultureCode.
		/// </summary>
		public QualityReviewAB(Busi.EstDataBase estData)
		{
			_estData = estData;
			_cultureCode = _estData.GetGeneralDataProvider().GetCultureCode();
			// An empty culture code falls back to "en-US", so description lookups always receive a
			// non-empty culture.
			if (_cultureCode.Length == 0)
			{
				_cultureCode = "en-US";
			}
		}

		public Busi.EstDataBase EstData { get { return _estData; } }

		Busi.EstDataBase IEstDataAB.EstData { get { return EstData; } }

		public string TranslatorCulture
		{
			get
			{
				return _estData.GetGeneralDataProvider().GetTranslator().Culture;
			}
		}

		/// <summary>
		/// Passes straight through to the estimate data, which invokes onComplete. Nothing cached
		/// in this class is reset.
		/// </summary>
		public void SetTranslatorCultureAsync(string culture, Action onComplete)
		{
			_estData.SetCultureEDAsync(culture, onComplete);
		}

		/// <summary>
		/// Rebuilds the question-group accumulator from the estimate's QrData when there is none
		/// yet or it is no longer accumulated. Otherwise it returns the cached instance.
		/// </summary>
		QRQuestionAccum QuestionGrps
		{
			get
			{
				if (_questionGrps == null || !_questionGrps.Accumulated)
				{
					_questionGrps = new QRQuestionAccum();
					_questionGrps.Accumulate(_estData.Estimate.QrData);
				}

				return _questionGrps;
			}
		}

		/// <summary>
		/// Same lazy pattern as QuestionGrps, except the item accumulator is built from the whole
		/// estimate data rather than from QrData alone.
		/// </summary>
		QRItemAccum ItemAccum
		{
			get
			{
				if (_itemAccum == null || !_itemAccum.Accumulated)
				{
					_itemAccum = new QRItemAccum(_estData);

					_itemAccum.Accumulate();
				}
				return _itemAccum;
			}
		}

		/// <summary>
		/// The rules document is fetched from the general data provider on first access. A null
		/// result is fetched again on the next access.
		/// </summary>
		IQrRulesDoc Rules
		{
			get
			{
				if (_rules == null)
				{
					_rules = _estData.GetGeneralDataProvider().GetQrRulesDoc();
				}
				return _rules;
			}
		}

		/// <summary>
		/// Loaded once per instance for the estimate's profile company code. GetQRRulesReasonString
		/// reads ID from column 0 and the description key from column 1.
		/// </summary>
		List<object[]> Reasons
		{
			get
			{
				//get list of reasons
				//					<colDef name="ReasonID" dataType="Long"/>
				//					<colDef name="ReasonDesc" dataType="String"/>

				if (_reasons == null)
				{
					_reasons = Rules.QrReasons(_estData.Estimate.XNetInfo.ProfileCompanyCode, "0");
				}

				return _reasons;
			}
		}

		/// <summary>
		/// Created on first use from GetQrAccumEstData, which may apply a quality-review filter to
		/// the current estimate before the comparison object sees it.
		/// </summary>
		public ProjComparisonAB ProjComparisonAB
		{
			get { return _projCompAB ?? (_projCompAB = new ProjComparisonAB(GetQrAccumEstData())); }
		}

		/// <summary>
		/// Entry point for single-value queries. The filter must pass TopLevelFilterCheck first.
		/// Each handler receives filter.Next, but the default branch forwards the whole filter to
		/// ProjComparisonAB together with _question.
		/// </summary>
		protected override ABStatus GetValue(ABPair filter)
		{
			ABStatus abStatus = TopLevelFilterCheck(filter);
			if (abStatus != ABStatus.OK)
			{
				return abStatus;
			}
		
			switch ((ABID)filter.AnswerID)
			{
				case ABID.INFO:
					return GetValueFromInfo(filter.Next);
				case ABID.QUESTIONS:
					return GetValueFromQuestions(filter.Next);
				case ABID.ROOMS:
					return GetValueFromRooms(filter.Next);
				case ABID.USERS:
					return GetValueFromUsers(filter.Next);
				default:
					return ProjComparisonAB.GetValue(filter, _question, out _answer);
			}
		}

		/// <summary>
		/// With no deeper filter, this reads reinspection date, notes or reinspector straight from
		/// QrData. Otherwise the next level picks a QRDataResultType, and the level after that must
		/// be absent. OVERWRITES and UNDERWRITES ask for absolute values, so an RCV of -150 is
		/// reported as 150.
		/// </summary>
		ABStatus GetValueFromInfo(ABPair filter)
		{
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.REINSPECTION:
						_answer = _estData.Estimate.QrData.DateTimeReinspected;
						return ABStatus.OK;
					case ABID.COMMENTS:
						_answer = _estData.Estimate.QrData.Notes;
						return ABStatus.OK;
					case ABID.REINSPECTOR:
						_answer = _estData.Estimate.QrData.Reinspector;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			var nextFilter = filter.Next;
			switch ((ABID)filter.Question.QuestionID)
			{
				case ABID.BSC:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.BSC, false);
				case ABID.SALES_TAX:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.SalesTax, false);
				case ABID.OVERHEAD:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.Overhead, false);
				case ABID.PROFIT:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.Profit, false);
				case ABID.OVERWRITES:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.Overwrites, true);
				case ABID.UNDERWRITES:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.Underwrites, true);
				case ABID.ALL:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.Changes, false);
				case ABID.TOTALS:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.OrigEstTotal, false);
				case ABID.PERCENT:
					return GetValueFromTotalsDoc(nextFilter, QRDataResultType.Error, false);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Uses the first totals row whose ID equals the requested type and returns NotFound when
		/// there is none. QuestionID then picks the column. HIDE_ACV does not read the row, yet it
		/// still needs the row to exist.
		/// </summary>
		ABStatus GetValueFromTotalsDoc(ABPair filter, QRDataResultType type, bool absVal)
		{
			if (filter != null)
			{
				return ABStatus.NotHandled;
			}

			var totals = _estData.Estimate.QrData.Totals.Items.FirstOrDefault(x => x.ID == type);
			if (totals != null)
			{
				switch (QuestionID)
				{
					case ABID.RCV:
						_answer = absVal ? Math.Abs(totals.RCV) : totals.RCV;
						return ABStatus.OK;
					case ABID.DEPREC:
						_answer = absVal ? Math.Abs(totals.Depreciation) : totals.Depreciation;
						return ABStatus.OK;
					case ABID.ACV:
						_answer = absVal ? Math.Abs(totals.ACV) : totals.ACV;
						return ABStatus.OK;
					case ABID.HIDE_ACV:
						// True when the QRACVError feature is not available from the general data
						// provider.
						_answer = !_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.QRACVError);
						return ABStatus.OK;
					case ABID.REASON:
						// The reason text is resolved from the row's result type and its stored
						// reason by the GetSubtotalReasonDesc extension.
						_answer = totals.ID.GetSubtotalReasonDesc(totals.Reason);
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}
			return ABStatus.NotFound;
		}

		/// <summary>
		/// Only a QUEST_GRP level is understood below QUESTIONS. A bare QUESTIONS query is
		/// NotHandled here, although GetNextValueFromQuestions does enumerate it.
		/// </summary>
		ABStatus GetValueFromQuestions(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotHandled;
			}

			switch ((ABID)filter.Question.QuestionID)
			{
				case ABID.QUEST_GRP: //QRQuestionGrpObj
					return GetValueFromQuestionsGroup(filter);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The filter's integer answer is both the key into QuestionGrps and the index used to
		/// fetch the translated group description from the rules.
		/// </summary>
		ABStatus GetValueFromQuestionsGroup(ABPair filter)
		{
			int index = filter.Answer.GetInt();
			QuestionsByGroup qGrp;
			if (!QuestionGrps.TryGetValue(index, out qGrp))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						_answer = Rules.QrQuestionGroupRefs.GetQuestionDesc(index, _cultureCode);
						return ABStatus.OK;
					case ABID.NOTES:
						_answer = qGrp.Group.Notes;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.QUEST_ITEM:
					return GetValueFromQuestion(nextFilter, qGrp);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The integer answer selects the question by position within the group through
		/// GetNthQuestion. No deeper filter level is allowed.
		/// </summary>
		ABStatus GetValueFromQuestion(ABPair filter, QuestionsByGroup qGrp)
		{
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			IQrDataQuestionDoc qDataQ;
			int index = filter.Answer.GetInt();
			if (!qGrp.GetNthQuestion(index, out qDataQ))
			{
				return ABStatus.NotFound;
			}

			switch (QuestionID)
			{
				case ABID.DESC:
					_answer = Rules.QrQuestionRefs.GetQuestionDesc(qDataQ.Description, _cultureCode);
					return ABStatus.OK;
				case ABID.ANSWER:
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.AnswerText, _cultureCode);
					return ABStatus.OK;
				// Reports how many answer options the question has, as counted by the question
				// document.
				case ABID.NUMBER: //total Options
					_answer = qDataQ.GetNumberOfAnswerOptions();
					return ABStatus.OK;
				case ABID.ITEM_DESC1: //Opt1
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.Opt1, _cultureCode);
					return ABStatus.OK;
				case ABID.ITEM_DESC2: //Opt2
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.Opt2, _cultureCode);
					return ABStatus.OK;
				case ABID.ITEM_DESC3: //Opt3
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.Opt3, _cultureCode);
					return ABStatus.OK;
				case ABID.ITEM_DESC4: //Opt4
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.Opt4, _cultureCode);
					return ABStatus.OK;
				case ABID.ITEM_DESC5: //Opt5
					_answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.Opt5, _cultureCode);
					return ABStatus.OK;

				// Each ANSWERn flag is true only when the stored selection is that option, so at
				// most one of the five flags is true for a question.
				case ABID.ANSWER1:
					_answer = qDataQ.Answer == QRQuestionSelection.Opt1;
					return ABStatus.OK;
				case ABID.ANSWER2:
					_answer = qDataQ.Answer == QRQuestionSelection.Opt2;
					return ABStatus.OK;
				case ABID.ANSWER3:
					_answer = qDataQ.Answer == QRQuestionSelection.Opt3;
					return ABStatus.OK;
				case ABID.ANSWER4:
					_answer = qDataQ.Answer == QRQuestionSelection.Opt4;
					return ABStatus.OK;
				case ABID.ANSWER5:
					_answer = qDataQ.Answer == QRQuestionSelection.Opt5;
					return ABStatus.OK;

				case ABID.NOTES:
					_answer = qDataQ.Notes;
					return ABStatus.OK;
				// Combines the translated answer and the notes. Answer "Yes" with notes "checked"
				// goes through RS.ITEM_AVAILABLE_UPDATED("Yes", "checked"). An empty answer gives
				// just the notes, and empty notes leave the answer unchanged.
				case ABID.ANSWER_WITH_NOTE:
					string answer = Rules.QrOptionRefs.GetOptionDesc(qDataQ.AnswerText, _cultureCode);
					if (qDataQ.Notes.Length > 0)
					{
						if (answer.Length > 0)
						{
							answer = RS.ITEM_AVAILABLE_UPDATED(answer, qDataQ.Notes);
						}
						else
						{
							answer = qDataQ.Notes;
						}
					}
					_answer = answer;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// With no deeper filter, only the room count is answered. A ROOM level descends into one
		/// room. Any other question at this level is read as a column of the totals across all
		/// rooms.
		/// </summary>
		ABStatus GetValueFromRooms(ABPair filter)
		{
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.NUM_ROOMS:
						_answer = ItemAccum.Rooms.Count;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)filter.Question.QuestionID)
			{
				case ABID.ROOM: //QR Room
					return GetValueFromRoom(filter);
				default:
					return GetValueFromItemAccumTotals(filter, ItemAccum.RoomTotals);
			}
		}

		/// <summary>
		/// The filter level picks the column (RCV, DEPREC or ACV) and must be the last level. Then
		/// GetValueFromItemAccumAmounts picks the amount by QuestionID. For example, ROOMS then
		/// DEPREC with QuestionID UNDERWRITES yields RoomTotals.Depreciation.Underwrite.
		/// </summary>
		ABStatus GetValueFromItemAccumTotals(ABPair filter, QRAccumTotals accumTotals)
		{
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			switch ((ABID)filter.Question.QuestionID)
			{
				case ABID.RCV:
					return GetValueFromItemAccumAmounts(accumTotals.RCV);
				case ABID.DEPREC:
					return GetValueFromItemAccumAmounts(accumTotals.Depreciation);
				case ABID.ACV:
					return GetValueFromItemAccumAmounts(accumTotals.ACV);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Maps QuestionID onto one of the three accumulated amounts. Any other question is
		/// NotHandled.
		/// </summary>
		ABStatus GetValueFromItemAccumAmounts(QRAccumAmounts accumAmounts)
		{
			switch (QuestionID)
			{
				case ABID.OVERWRITES:
					_answer = accumAmounts.Overwrite;
					return ABStatus.OK;
				case ABID.UNDERWRITES:
					_answer = accumAmounts.Underwrite;
					return ABStatus.OK;
				case ABID.ALL:
					_answer = accumAmounts.All;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The answer is a group ID resolved with GetByGroupID, not a position. This matches the
		/// GroupReferenceID that GetNextValueFromRooms reports.
		/// </summary>
		ABStatus GetValueFromRoom(ABPair filter)
		{
			var roomIndex = filter.Answer.GetInt();
			QRRoomInfo room;
			if (!ItemAccum.Rooms.GetByGroupID(roomIndex, out room))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						_answer = room.GetRoomDescription();
						return ABStatus.OK;
					case ABID.TYPE:
						// The action type is reported as its underlying integer.
						_answer = (int)room.ActionType;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.CATEGORY: //category
					return GetValueFromRoomCategory(nextFilter, room);
				default:
					return GetValueFromItemAccumTotals(nextFilter, room.Totals);
			}
		}

		/// <summary>
		/// Categories are looked up by index through Categories.Get. Any non-ITEM level below the
		/// category is read as a totals column for that category.
		/// </summary>
		ABStatus GetValueFromRoomCategory(ABPair filter, QRRoomInfo roomInfo)
		{
			var catIndex = filter.Answer.GetInt();
			QRCategoryInfo category;
			if (!roomInfo.Categories.Get(catIndex, out category))
			{
				return ABStatus.NotFound;
			}



			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				if (QuestionID == ABID.DESC)
				{
					_answer = category.GetCategoryDescription();
					return ABStatus.OK;
				}
				return ABStatus.NotHandled;
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.ITEM:
					return GetValueFromCategoryItem(nextFilter, category);
				default:
					return GetValueFromItemAccumTotals(nextFilter, category.Totals);
			}
		}

		/// <summary>
		/// Items are resolved by item ID rather than position. This matches the LineItemID that
		/// GetNextValueFromRoomCategory reports.
		/// </summary>
		ABStatus GetValueFromCategoryItem(ABPair filter, QRCategoryInfo catInfo)
		{
			var itemIndex = filter.Answer.GetInt();
			QRItemInfo itemInfo;
			if (!catInfo.Items.GetByItemID(itemIndex, out itemInfo))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						_answer = itemInfo.GetFullDescription();
						return ABStatus.OK;
					case ABID.COUNT:
						_answer = itemInfo.ActivityCount;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.LIN_NOTE: //line note
					return GetValueFromQualityReviewNote(nextFilter, itemInfo);
				case ABID.ACTIVITY: //Acitivity note
					return GetValueFromItemActivity(nextFilter, itemInfo);
				default:
					return GetValueFromItemAccumTotals(nextFilter, itemInfo.Totals);
			}
		}

		/// <summary>
		/// Activities are keyed by the filter's string answer. The activity must exist before the
		/// depth check, so an unknown key is NotFound even when deeper levels are present.
		/// </summary>
		ABStatus GetValueFromItemActivity(ABPair filter, QRItemInfo itemInfo)
		{
			var index = filter.Answer.GetString();
			QRItemActInfo itemAct;
			if (!itemInfo.Get(index, out itemAct))
			{
				return ABStatus.NotFound;
			}

			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			switch (QuestionID)
			{
				case ABID.DESC:
					_answer = itemInfo.GetFullItemActDescription(itemAct);
					return ABStatus.OK;
				case ABID.RCV:
					// Activity amounts are reported with their sign flipped, so an RCV of 25 comes
					// back as -25.
					_answer = -itemAct.RCV;
					return ABStatus.OK;
				case ABID.DEPREC:
					_answer = -itemAct.Depreciation;
					return ABStatus.OK;
				case ABID.ACV:
					_answer = -itemAct.ACV;
					return ABStatus.OK;
				case ABID.REASON:
					// The activity's numeric reason is mapped through Reasons to its rules reason
					// text, translated once for the culture. An ID missing from Reasons gives an
					// empty string.
					_answer = GetQRRulesReasonString(itemAct.Reason);
					return ABStatus.OK;
				case ABID.TYPE:
					_answer = (int)itemAct.ActionType;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The integer answer indexes the item's quality-review notes. An index outside 0 to
		/// Count-1 gives NotFound instead of throwing.
		/// </summary>
		ABStatus GetValueFromQualityReviewNote(ABPair filter, QRItemInfo itemInfo)
		{
			if (filter.Next != null)
			{
				return ABStatus.NotHandled;
			}

			switch (QuestionID)
			{
				case ABID.TEXT:
					var index = filter.Answer.GetInt();
					if (index >= 0 && index < itemInfo.QualityReviewNotes.Count)
					{
						_answer = itemInfo.QualityReviewNotes[index];
						return ABStatus.OK;
					}
					return ABStatus.NotFound;
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Only a USER level is understood below USERS. A bare USERS query or any other question is
		/// NotHandled.
		/// </summary>
		ABStatus GetValueFromUsers(ABPair filter)
		{
			if ((filter == null) || (filter.Question.QuestionID != (int)ABID.USER))
			{
				return ABStatus.NotHandled;
			}
			return GetValueFromUser(filter);
		}

		/// <summary>
		/// Users are resolved by position in the accumulator's user-room list. A user can answer
		/// its name or variance values, or descend into one of its rooms.
		/// </summary>
		ABStatus GetValueFromUser(ABPair filter)
		{
			int userIndex = filter.Answer.GetInt();
			QrUserRoomInfo userRoomInfo;
			if (!ItemAccum.UserRooms.GetByIndex(userIndex, out userRoomInfo))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.ID:
						_answer = userRoomInfo.UserName;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.VARIANCE_AMT:
					return GetValueFromVariance(userRoomInfo.Totals, false);
				case ABID.VARIANCE_PCT:
					return GetValueFromVariance(userRoomInfo.Totals, true);
				case ABID.ROOM:
					return GetValueFromUserRoom(nextFilter, userRoomInfo);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Rooms are resolved by group ID within this user's rooms only. For DESC the group must
		/// also exist in the project document, but the text itself comes from the room info.
		/// </summary>
		ABStatus GetValueFromUserRoom(ABPair filter, QrUserRoomInfo userRoomInfo)
		{
			var groupID = filter.Answer.GetInt();

			QRRoomInfo roomInfo;
			if (!userRoomInfo.Rooms.GetByGroupID(groupID, out roomInfo))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.DESC:
						IGroupingDoc group;
						if (!((IProjectDoc)_estData.Estimate).Get(groupID, out group))
						{
							return ABStatus.NotFound;
						}
						_answer = roomInfo.GetRoomDescription();
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.VARIANCE_AMT:
					return GetValueFromVariance(roomInfo.Totals, false);
				case ABID.VARIANCE_PCT:
					return GetValueFromVariance(roomInfo.Totals, true);
				case ABID.CATEGORY:
					return GetValueFromUserCategory(nextFilter, roomInfo);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// The amount is the accumulated All figure for the column named by QuestionID. The
		/// percentage divides it by the same column of the original estimate total and multiplies
		/// by 100. For example, All 50 over an original RCV of 1000 gives 5.0. A zero or missing
		/// total is passed to SysMath.SafeDivide.
		/// </summary>
		ABStatus GetValueFromVariance(QRAccumTotals accumTotals, bool isPercent)
		{
			switch (QuestionID)
			{
				case ABID.RCV:
					_answer = isPercent ? (SysMath.SafeDivide(accumTotals.RCV.All, GetResultFromTotalsDoc(QRDataResultType.OrigEstTotal)) * 100.0) : accumTotals.RCV.All;
					return ABStatus.OK;
				case ABID.DEPREC:
					_answer = isPercent ? (SysMath.SafeDivide(accumTotals.Depreciation.All, GetResultFromTotalsDoc(QRDataResultType.OrigEstTotal)) * 100.0) : accumTotals.Depreciation.All;
					return ABStatus.OK;
				case ABID.ACV:
					_answer = isPercent ? (SysMath.SafeDivide(accumTotals.ACV.All, GetResultFromTotalsDoc(QRDataResultType.OrigEstTotal)) * 100.0) : accumTotals.ACV.All;
					return ABStatus.OK;
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Categories are looked up by index as in the room path, but a missing category returns
		/// NotHandled here rather than NotFound.
		/// </summary>
		ABStatus GetValueFromUserCategory(ABPair filter, QRRoomInfo roomInfo)
		{
			int catIndex = filter.Answer.GetInt();
			QRCategoryInfo category;
			if (!roomInfo.Categories.Get(catIndex, out category))
			{
				return ABStatus.NotHandled;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.CODE:
						_answer = category.CategoryCode;
						return ABStatus.OK;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.VARIANCE_AMT:
					return GetValueFromVariance(category.Totals, false);
				case ABID.VARIANCE_PCT:
					return GetValueFromVariance(category.Totals, true);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Reads the column named by the current QuestionID from the first totals row of the given
		/// type. It returns 0.0 when there is no row or the question is not RCV, DEPREC or ACV.
		/// </summary>
		double GetResultFromTotalsDoc(QRDataResultType resultType, bool absVal = false)
		{
			var totals = _estData.Estimate.QrData.Totals.Items.FirstOrDefault(x => x.ID == resultType);
			if (totals != null)
			{
				switch (QuestionID)
				{
					case ABID.RCV:
						return absVal ? Math.Abs(totals.RCV) : totals.RCV;
					case ABID.DEPREC:
						return absVal ? Math.Abs(totals.Depreciation) : totals.Depreciation;
					case ABID.ACV:
						return absVal ? Math.Abs(totals.ACV) : totals.ACV;
					default: break;
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Entry point for enumeration, with _abEnum.ItemNum as the current position. When the
		/// forwarded ProjComparisonAB call succeeds, ItemNum is stepped back by one.
		/// </summary>
		protected override ABStatus GetNextValue(ABPair filter)
		{
			ABStatus abStatus = TopLevelFilterCheck(filter);
			if (abStatus != ABStatus.OK)
			{
				return abStatus;
			}

			var nextFilter = filter.Next;

			switch ((ABID)filter.AnswerID)
			{
				case ABID.QUESTIONS:
					return GetNextValueFromQuestions(nextFilter);
				case ABID.ROOMS:
					return GetNextValueFromRooms(nextFilter);
				case ABID.USERS:
					return GetNextValueFromUsers(nextFilter);
				default:
					abStatus = ProjComparisonAB.GetNextValue(filter, _question, _abEnum, out _answer);
					if (abStatus == ABStatus.OK)
					{
						_abEnum.ItemNum--;
					}
					return abStatus;
			}
		}

		/// <summary>
		/// Groups are enumerated by position. The value reported is the group's ID, not the
		/// position, and a position at or past Count ends the enumeration with NotFound.
		/// </summary>
		ABStatus GetNextValueFromQuestions(ABPair filter)
		{
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.GROUP:
						QuestionsByGroup qGrp;
						if (_abEnum.ItemNum < QuestionGrps.Count && QuestionGrps.GetByIndex(_abEnum.ItemNum, out qGrp))
						{
							_answer = qGrp.Group.ID;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)filter.Question.QuestionID)
			{
				case ABID.QUEST_GRP: //question group
					return GetNextValueFromQuestionsGroup(filter);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Enumerates questions inside one group and reports the position itself. A group with 3
		/// questions yields 0, 1, 2 and then NotFound.
		/// </summary>
		ABStatus GetNextValueFromQuestionsGroup(ABPair filter)
		{
			int index = filter.Answer.GetInt();
			QuestionsByGroup qGrp;
			if (!QuestionGrps.TryGetValue(index, out qGrp))
			{
				return ABStatus.NotFound;
			}

			if (filter.Next != null || QuestionID != ABID.QUESTION)
			{
				return ABStatus.NotHandled;
			}

			if (_abEnum.ItemNum < qGrp.QuestionCount)
			{
				_answer = _abEnum.ItemNum;
				return ABStatus.OK;
			}
			return ABStatus.NotFound;
		}

		/// <summary>
		/// Rooms are enumerated by position and each is reported by its GroupReferenceID, the form
		/// that the group-ID lookups in the value path take.
		/// </summary>
		ABStatus GetNextValueFromRooms(ABPair filter)
		{
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.ROOM:
						QRRoomInfo room;
						if (ItemAccum.Rooms.GetByIndex(_abEnum.ItemNum, out room))
						{
							_answer = room.GroupReferenceID;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)filter.Question.QuestionID)
			{
				case ABID.ROOM: //room
					return GetNextValueFromRoom(filter);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// With no deeper level, the categories of the room are enumerated, and the position itself
		/// is the reported value.
		/// </summary>
		ABStatus GetNextValueFromRoom(ABPair filter)
		{
			var groupID = filter.Answer.GetInt();
			QRRoomInfo roomInfo;
			if (!ItemAccum.Rooms.GetByGroupID(groupID, out roomInfo))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.CATEGORY:
						QRCategoryInfo category;
						if (roomInfo.Categories.Get(_abEnum.ItemNum, out category))
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.CATEGORY: //category
					return GetNextValueFromRoomCategory(nextFilter, roomInfo);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Items of a category are enumerated by position and reported by LineItemID, which
		/// GetValueFromCategoryItem resolves with GetByItemID.
		/// </summary>
		ABStatus GetNextValueFromRoomCategory(ABPair filter, QRRoomInfo roomInfo)
		{
			var catIndex = filter.Answer.GetInt();
			QRCategoryInfo category;
			if (!roomInfo.Categories.Get(catIndex, out category))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.ITEM:
						QRItemInfo item;
						if (category.Items.GetByIndex(_abEnum.ItemNum, out item))
						{
							_answer = item.LineItemID;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
				}
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.ITEM: //item
					return GetNextValueFromCategoryItem(nextFilter, category);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// With no deeper level, this enumerates note positions or activities. An activity is
		/// reported by its Activity value, which GetValueFromItemActivity later looks up by string.
		/// A position past the end, or any deeper level, falls through to NotFound.
		/// </summary>
		ABStatus GetNextValueFromCategoryItem(ABPair filter, QRCategoryInfo catInfo)
		{
			var itemIndex = filter.Answer.GetInt();
			QRItemInfo item;
			if (!catInfo.Items.GetByItemID(itemIndex, out item))
			{
				return ABStatus.NotFound;
			}

			if (filter.Next == null)
			{
				switch (QuestionID)
				{
					case ABID.LIN_NOTE:
						if (_abEnum.ItemNum >= 0 && _abEnum.ItemNum < item.QualityReviewNotes.Count)
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
						break;
					case ABID.ACTIVITY:
						QRItemActInfo itemAct;
						if (item.Get(_abEnum.ItemNum, out itemAct))
						{
							_answer = itemAct.Activity;
							return ABStatus.OK;
						}
						break;
					default:
						return ABStatus.NotHandled;
				}
			}

			return ABStatus.NotFound;
		}

		/// <summary>
		/// Users are enumerated by position, and the position is the reported value, matching the
		/// index lookup in GetValueFromUser.
		/// </summary>
		ABStatus GetNextValueFromUsers(ABPair filter)
		{
			if (filter == null)
			{
				switch (QuestionID)
				{
					case ABID.USER:
						QrUserRoomInfo userRoom;
						if (ItemAccum.UserRooms.GetByIndex(_abEnum.ItemNum, out userRoom))
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
				}
			}
			if (filter.Question.QuestionID == (int)ABID.USER)
			{
				return GetNextValueFromUser(filter);
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Enumerates the rooms of one user by position and reports each room's GroupReferenceID.
		/// It can also descend into a single user room.
		/// </summary>
		ABStatus GetNextValueFromUser(ABPair filter)
		{
			if (filter == null)
			{
				return ABStatus.NotFound;
			}

			var userIndex = filter.Answer.GetInt();
			QrUserRoomInfo userRoomInfo;
			if (!ItemAccum.UserRooms.GetByIndex(userIndex, out userRoomInfo))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.ROOM:
						QRRoomInfo roomInfo;
						if (userRoomInfo.Rooms.GetByIndex(_abEnum.ItemNum, out roomInfo))
						{
							_answer = roomInfo.GroupReferenceID;
							return ABStatus.OK;
						}
						return ABStatus.NotFound;
					default:
						return ABStatus.NotHandled;
                }
			}

			switch ((ABID)nextFilter.Question.QuestionID)
			{
				case ABID.ROOM: //room
					return GetNextValueFromUserRoom(nextFilter, userRoomInfo);
				default:
					return ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Only categories of a user room can be enumerated. An exhausted enumeration or an unknown
		/// question returns NotHandled rather than NotFound, because both cases break out to the
		/// final return.
		/// </summary>
		ABStatus GetNextValueFromUserRoom(ABPair filter, QrUserRoomInfo userRoomInfo)
		{
			if (filter == null)
			{
				return ABStatus.NotFound;
			}

			var groupID = filter.Answer.GetInt();

			QRRoomInfo roomInfo;
			if (!userRoomInfo.Rooms.GetByGroupID(groupID, out roomInfo))
			{
				return ABStatus.NotFound;
			}

			var nextFilter = filter.Next;
			if (nextFilter == null)
			{
				switch (QuestionID)
				{
					case ABID.CATEGORY:
						QRCategoryInfo category;
						if (roomInfo.Categories.Get(_abEnum.ItemNum, out category))
						{
							_answer = _abEnum.ItemNum;
							return ABStatus.OK;
						}
						break;
					default:
						break;
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Linear search over Reasons in which the first row whose ID matches wins. Its description
		/// key is translated for _cultureCode, and no match yields an empty string.
		/// </summary>
		string GetQRRulesReasonString(int reasonID)
		{
			//for each of the Reasons
			//get ID
			foreach (var element in Reasons)
			{
				if ((int)element[0] == reasonID)
				{
					return Rules.QrReasonRefs.GetReasonDesc((string)element[1], _cultureCode);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Pairs the original and current estimate data. Only when their estimate filters differ is
		/// a quality-review filter applied to the current estimate against the original, without
		/// UI, before the pair is returned.
		/// </summary>
		QrAccumEstData GetQrAccumEstData()
		{
			QrAccumEstData ed = new QrAccumEstData(EstData);
			if (!ed.OriginalEstData.Estimate.EstFilter.Equals(ed.CurrentEstData.Estimate.EstFilter))
			{
				Busi.FilterEstimate.CreateFilterEstimate(ed.CurrentEstData, ed.OriginalEstData, EstFilterType.QualityReview).ApplyFilterNoUI(null);
			}
			return ed;
		}
	}
}
