/*
 * Resolves report answers for claim questions by walking a chain of ABPair filters through the
 * claim's sub-documents: day cards and their expenses, admin info and its client, amounts,
 * assignment referral, building worksheet and cause of loss. Each GetValueFrom method first
 * rejects wildcard filters. It then either follows filter.Next into a child document or, at the
 * end of the chain, switches on the shared _question's ID and stores the value in the shared
 * _answer field. OK means _answer was set, NoAnswer means there was nothing to read, and
 * NotHandled means the question did not match at that level. Building worksheet descriptors come
 * from the worksheet or from the preliminary report, depending on UseNewFloodFormUI.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Rpt.ContactAB;
using ClaimDoc = Ixrerio.Data.ClaimDoc;

namespace Ixrerio.Rpt.ProjAB
{
	public partial class ClaimAB
	{
		#region Raw Value Reporting

		/// <summary>
		/// The wildcard test runs before the null test, so a wildcard filter on a missing day card
		/// returns WildcardNotSupported rather than NoAnswer. A Next step that is not
		/// ClaimDayCardDetails falls through to NotHandled.
		/// </summary>
		private ABStatus GetValueFromDayCard(ClaimDoc.EvvezoDayCardDoc doc, ABPair filter)
		{
			// Day Card
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			if (doc == null) // if no answer, return with empty value
				return ABStatus.NoAnswer;

			ABPair next = filter.Next;
			if (next != null)
			{
				ABID questionID = (ABID)next.Question.QuestionID;

				switch (questionID)
				{
					case ABID.ClaimDayCardDetails:
						// The detail step must carry a concrete int index. For example, an answer
						// of 2 passes doc[2] with next as its filter, and the expense method then
						// reads the field named by _question. Any non-int answer is NotHandled.
						if (next.Answer.Answer is int)
							return GetValueFromDayCardExpense(doc[next.Answer.GetInt()], next);
						else
							return ABStatus.NotHandled;	
				}
			}
			else
			{
				// At the leaf, the field is chosen by _question and not by filter.Question: the
				// filter chain picks the document and _question picks the value.
				switch ((ABID)_question.QuestionID)
				{
					case ABID.AMOUNT:
						_answer = doc.TotalAmount;
						return ABStatus.OK;
					case ABID.DATE:
						_answer = doc.StartDate;
						return ABStatus.OK;
					case ABID.D_FINISH:
						_answer = doc.FinishDate;
						return ABStatus.OK;
					case ABID.ClaimTotalMiles:
						_answer = doc.TotalMiles;
						return ABStatus.OK;
					case ABID.ClaimTotalHours:
						_answer = doc.TotalHours;
						return ABStatus.OK;
					case ABID.ClaimActivityDayReport:
						// Builds the activity day report text from the resource formatter, using
						// the short-date strings of the start and finish dates.
						_answer = Ixrerio.Data.Res.RS.PRAB_ACT_DAY_RPT(doc.StartDate.ToShortDateString(), doc.FinishDate.ToShortDateString());
						return ABStatus.OK;
					case ABID.ClaimTotalHoursTimesRate:
						_answer = doc.TotalHours_X_Rate;
						return ABStatus.OK;
					case ABID.EMP_NUMBER:
						_answer = doc.EmployeeNumber;
						return ABStatus.OK;
					case ABID.EMP_NAME:
						_answer = doc.EmployeeName;
						return ABStatus.OK;
					case ABID.ClaimDayCardBranchNumber:
						_answer = doc.BranchNumber;
						return ABStatus.OK;
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Expenses are a leaf level: only a filter with no Next reads a field, and any deeper
		/// chain returns NotHandled.
		/// </summary>
		private ABStatus GetValueFromDayCardExpense(ClaimDoc.DayCardExpenseDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			if (doc == null) // if no answer, return with empty value
				return ABStatus.NoAnswer;

			ABPair next = filter.Next;
			if (next == null)
			{
				ABID questionID = (ABID)_question.QuestionID;

				switch (questionID)
				{
					case ABID.ACTIVITY:
						_answer = doc.ActivityCode;
						return ABStatus.OK;
					case ABID.AMOUNT:
						_answer = doc.Amount;
						return ABStatus.OK;
					case ABID.D_FINISH:
						_answer = doc.CompletedDate;
						return ABStatus.OK;
					case ABID.CODE:
						_answer = doc.Code;
						return ABStatus.OK;
					case ABID.FILE_NO:
						_answer = doc.FileNumber;
						return ABStatus.OK;
					case ABID.HOURS:
						_answer = doc.Hours;
						return ABStatus.OK;
					case ABID.MILES:
						_answer = doc.Miles;
						return ABStatus.OK;
					case ABID.PROCESS:
						_answer = doc.ObjectCode;
						return ABStatus.OK;
					case ABID.PERS_CAR:
						_answer = doc.PersonalCar;
						return ABStatus.OK;
					case ABID.EMP_PAID:
						_answer = doc.PaidByEmployee;
						return ABStatus.OK;
					case ABID.LAST_MODIFIED:
						_answer = doc.Updated;
						return ABStatus.OK;
					// The same question ID as the day-card total is answered here from the single
					// expense row, because the chain depth decides which level responds.
					case ABID.ClaimTotalHoursTimesRate:
						_answer = doc.Hours_X_Rate;
						return ABStatus.OK;
					case ABID.WORK_TYPE:
						_answer = doc.WorkType;
						return ABStatus.OK;
					case ABID.ClaimDayCardExpenseWorkTypeCode:
						_answer = doc.WorkTypeCode;
						return ABStatus.OK;
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Most leaf answers come from doc, but the hour, time-of-loss and AM/PM questions read the
		/// date of loss from _estData.Adm instead.
		/// </summary>
		private ABStatus GetValueFromAdminInfo(ClaimDoc.AdminInfoDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			// AdminInfo
			ABPair next = filter.Next;

			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.BRANCH:
						_answer = doc.Branch;
						return ABStatus.OK;
					case ABID.COVERAGE:
						_answer = doc.Coverage;
						return ABStatus.OK;
					case ABID.NAME:
						_answer = doc.Name;
						return ABStatus.OK;
					case ABID.ADJUSTER_NUMBER:
						_answer = doc.AdjusterNumber;
						return ABStatus.OK;
					case ABID.ORIGIN:
						_answer = doc.Origin;
						return ABStatus.OK;
					case ABID.TYPE:
						_answer = doc.Type;
						return ABStatus.OK;
					case ABID.CASE_CREATION:
						_answer = doc.CaseCreationHour;
						return ABStatus.OK;
					case ABID.HOURS:
						// HOURS is derived from the date of loss converted to hour text, not from
						// a field on the admin document.
						_answer = GetHourTextFromInt(_estData.Adm.DateOfLoss);
						return ABStatus.OK;
					case ABID.THIRD_PARTY_CLAIMANT:
						_answer = doc.ThirdPartyClaimant;
						return ABStatus.OK;
					case ABID.ClaimThirdPartyPhone:
						// The phone and its extension are joined with the default separator, and
						// the result is shaped by GetPhoneFormat and by whether REL_PHONE_FORMAT
						// is available in Xm8State.
						_answer = PhoneFormatting.FormatPhone(doc.ThirdPartyPhone,
															  doc.ThirdPartyExt,
															  RS.DEFAULT_PHONE_EXT_SEP,
															  false,
															  GetPhoneFormat(),
															  _estData.Xm8State.
																  IsAvailable(
																	  (AvailableEnum.
																		  REL_PHONE_FORMAT)));
						return ABStatus.OK;
					case ABID.REASON:
						_answer = doc.Reason;
						return ABStatus.OK;
					case ABID.ORIG_BRANCH:
						_answer = doc.OrigBranch;
						return ABStatus.OK;
					case ABID.ORIG_FILE_NUMBER:
						_answer = doc.OrigFileNumber;
						return ABStatus.OK;
					case ABID.ACCESS_NAME:
						_answer = doc.AccessName;
						return ABStatus.OK;
					case ABID.ClaimAccessPhone:
						_answer = PhoneFormatting.FormatPhone(doc.AccessPhone,
															  doc.AccessPhoneExt,
															  RS.DEFAULT_PHONE_EXT_SEP,
															  false,
															  GetPhoneFormat(),
															  _estData.Xm8State.
																  IsAvailable(
																	  (AvailableEnum.
																		  REL_PHONE_FORMAT)));
						return ABStatus.OK;
					case ABID.ACCESS_PHONE_EXT:
						_answer = doc.AccessPhoneExt;
						return ABStatus.OK;
					case ABID.BILLING_ARRANG:
						_answer = doc.BillingArrang;
						return ABStatus.OK;
					case ABID.PHONE_CHARGE:
						_answer = doc.TelephoneCharge;
						return ABStatus.OK;
					case ABID.REFERRAL_DATE:
						_answer = doc.ReferralDate;
						return ABStatus.OK;
					case ABID.TIME_OF_LOSS:
						_answer = _estData.Adm.DateOfLoss;
						return ABStatus.OK;
					// Morning is true only when the date of loss stores a time and its hour is
					// below 12. For example, hour 11 gives morning true and afternoon false, while
					// hour 12 gives the reverse. Without a stored time, both are false.
					case ABID.ClaimIsMorning: // morning
						_answer = _estData.Adm.DateOfLoss.SavesTime && _estData.Adm.DateOfLoss.Hour < 12;
						return ABStatus.OK;
					case ABID.ClaimIsAfternoon: // noon or after noon
						_answer = _estData.Adm.DateOfLoss.SavesTime && _estData.Adm.DateOfLoss.Hour >= 12;
						return ABStatus.OK;
					case ABID.ClaimAmPmText:
						{
							// With no stored time, the AM/PM text is empty rather than derived
							// from a default hour.
							_answer = _estData.Adm.DateOfLoss.SavesTime ? GetAMPMTextFromDate(_estData.Adm.DateOfLoss) : string.Empty;
							return ABStatus.OK;
						}
					case ABID.HOURLY_RATE:
						_answer = doc.HourlyRate;
						return ABStatus.OK;
				}
			}
			else
			{
				// With a further step, only the client branch descends into a document; a currency
				// step yields NoAnswer, and any other step gives NotHandled.
				switch ((ABID)next.Question.QuestionID)
				{
					// Company
					case ABID.CLIENT:
						return GetValueFromAdminInfoInsClient(doc.ClientDoc, next);
					// Currency
					case ABID.DefaultCurrency:
						return ABStatus.NoAnswer;
				}
			}

			return ABStatus.NotHandled;
		}


		/// <summary>
		/// Only ClaimClientIDMult is answered here directly. Every other question, at the leaf or
		/// deeper, goes to ContactAB.GetValueFromCompany, which writes _answer through its out
		/// parameter and supplies the status.
		/// </summary>
		private ABStatus GetValueFromAdminInfoInsClient(ClaimDoc.ClientInfoDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			ABPair next = filter.Next;

			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ClaimClientIDMult:
						_answer = doc.ClientDesc;
						return ABStatus.OK;
				}

				return ContactAB.GetValueFromCompany(doc, filter, _question, out _answer);
			}

			// Client Ins Contact
			return ContactAB.GetValueFromCompany(doc, filter, _question, out _answer);
		}

		/// <summary>
		/// filter.Next is not consulted, so every amount question is answered at this level
		/// whatever follows in the chain.
		/// </summary>
		private ABStatus GetValueFromAmounts(ClaimDoc.AmountsDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			switch ((ABID)_question.QuestionID)
			{
				// Amounts
				case ABID.CONTENTS:
					_answer = doc.Contents;
					return ABStatus.OK;
				case ABID.OTHER:
					_answer = doc.Other;
					return ABStatus.OK;
				case ABID.TOTAL:
					_answer = doc.Total;
					return ABStatus.OK;
				case ABID.ALE:
				{
					// ALE exists only on the AmountsExDoc subtype; a plain AmountsDoc returns
					// NotHandled and leaves _answer untouched.
					AmountsExDoc ald = doc as AmountsExDoc;
					if (ald != null)
					{
						_answer = ald.ALE;
						return ABStatus.OK;
					}
					return ABStatus.NotHandled;
				}
				case ABID.APS:
					_answer = doc.APS;
					return ABStatus.OK;
				case ABID.BUILDING:
					_answer = doc.Building;
					return ABStatus.OK;
				case ABID.ClaimAmountsFRV:
				{
					// FRV uses the same subtype test as ALE, and a plain AmountsDoc is NotHandled
					// here too.
					AmountsExDoc frvOther = doc as AmountsExDoc;
					if (frvOther != null)
					{
						_answer = frvOther.FRV;
						return ABStatus.OK;
					}
					return ABStatus.NotHandled;
				}
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Only a Next step into the return product preference is handled; a question aimed at the
		/// referral document itself returns NotHandled.
		/// </summary>
		private ABStatus GetValueFromAssignReferralRpt(ClaimDoc.AssignmentReferralDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			ABPair next = filter.Next;
			if (next != null)
			{
				switch ((ABID)next.Question.QuestionID)
				{
					case ABID.ARReturnProductPreference:
						return GetValueFromARREturnProdPref(doc.ReturnProductPreference, next);
				}
			}
			return ABStatus.NotHandled;
		}

		private ABStatus GetValueFromARREturnProdPref(ClaimDoc.ARReturnProductPreference doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			// Preference fields are read without looking at filter.Next.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.EMAIL_ADDR:
					_answer = doc.EmailAddress;
					return ABStatus.OK;
				case ABID.ClaimAssignReferralVoiceMail:
					_answer = PhoneFormatting.FormatPhone(doc.FaxPhone,
														  doc.FaxPhoneExt,
														  RS.DEFAULT_PHONE_EXT_SEP,
														  false,
														  GetPhoneFormat(),
														  _estData.Xm8State.
															  IsAvailable((AvailableEnum.REL_PHONE_FORMAT)));
					return ABStatus.OK;
				case ABID.FAX_PHONE_EXT:
					_answer = doc.FaxPhoneExt;
					return ABStatus.OK;
				case ABID.LORDEVEX:
					_answer = doc.Lordevex;
					return ABStatus.OK;
				case ABID.FAX:
					_answer = doc.Fax;
					return ABStatus.OK;
				case ABID.ClaimAssignmentReferralDeliverToPostalMail:
					_answer = doc.PostalMail;
					return ABStatus.OK;
				case ABID.EMAIL:
					_answer = doc.Email;
					return ABStatus.OK;
				case ABID.ClaimAssignmentReferralFaxPhone:
					// The fax phone is formatted with an empty extension; its extension is
					// available on its own through FAX_PHONE_EXT.
					_answer = PhoneFormatting.FormatPhone(doc.FaxPhone,
														  string.Empty,
														  RS.DEFAULT_PHONE_EXT_SEP,
														  false,
														  GetPhoneFormat(),
														  _estData.Xm8State.
															  IsAvailable((AvailableEnum.REL_PHONE_FORMAT)));
					return ABStatus.OK;
			}

			return ABStatus.NotHandled;
		}

		// building
		private ABStatus GetValueFromBuildingWks(ClaimDoc.BuildingWksDoc wks, ABPair filter)
		{
			// The chain is followed only when Next exists and the question is not the sketch-level
			// one; for that question, the filter is handed whole to GetValueFromSketchLevel.
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;

			ABPair next = filter.Next;
			if (!(next == null || _question.QuestionID == (int)ABID.BuildingSketchLevelIndexMult))
			{
				// The only step accepted below the worksheet is the building item list. An int
				// answer indexes wks.Items, and a non-int answer is treated as an unsupported
				// wildcard.
				if (next.Question.QuestionID != (int)ABID.ClaimWksBldgItemMult)
					return ABStatus.NotHandled;

				if (next.Answer.Answer is int)
					return GetValueFromWksItem(wks.Items[next.Answer.GetInt()], next);
				
				return ABStatus.WildcardNotSupported;
			}

			switch ((ABID)_question.QuestionID)
			{
				case ABID.AGE:
					_answer = wks.Age;
					return ABStatus.OK;
				case ABID.ClaimActCashVal:
					// Actual cash value is replacement cost minus depreciation; for example,
					// 120000 - 30000 gives 90000.
					_answer = wks.EstReplCost - wks.Depreciation;
					return ABStatus.OK;
				case ABID.BATHS:
					_answer = wks.Baths;
					return ABStatus.OK;
				case ABID.BuildingType:
					// Building type, the wall constructions, the foundation and the finished
					// basement go through helpers that choose the data source by
					// UseNewFloodFormUI.
					_answer = GetValueFromBuildingType();
					return ABStatus.OK;
				case ABID.DATE:
					_answer = wks.ReportDate;
					return ABStatus.OK;
				case ABID.ClaimDepreciation:
					_answer = wks.Depreciation;
					return ABStatus.OK;
				case ABID.DIMENSIONS:
					_answer = wks.Dimensions;
					return ABStatus.OK;
				case ABID.BuildingExteriorWall:
					_answer = GetValueFromExteriorWallConst(true);
					return ABStatus.OK;
				case ABID.ClaimWksBldgFinishedBasement:
					_answer = GetValueFromFinishedBasement();
					return ABStatus.OK;
				case ABID.BuildingFoundation:
					_answer = GetValueFromFoundationType(true);
					return ABStatus.OK;
				case ABID.BuildingInterior:
					_answer = GetValueFromInteriorWallConst(true);
					return ABStatus.OK;
				case ABID.ClaimWksBldgRiskNumber:
					// The risk number is the NFIP header from claim info, shaped by whether the
					// claim is a FEMA flood, not a worksheet field.
					_answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
					return ABStatus.OK;
				case ABID.BuildingReplCost:
					_answer = wks.EstReplCost;
					return ABStatus.OK;
				case ABID.ROOMS:
					_answer = wks.Rooms;
					return ABStatus.OK;
				case ABID.SquareFeet:
					_answer = wks.SquareFeet;
					return ABStatus.OK;
				case ABID.STORIES:
					_answer = wks.Stories;
					return ABStatus.OK;
				case ABID.BuildingSketchLevelIndexMult:
					string callbackParams = null;
					// When no sketch level can be resolved, the result is NoAnswer rather than a
					// null OK answer.
					if (GetValueFromSketchLevel(filter, out callbackParams))
					{
						_answer = callbackParams;
						return ABStatus.OK;
					}
					return ABStatus.NoAnswer;
			}

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Image offsets and the level area hash are read from the filter first. The worksheet's
		/// PerimeterID is then used as an index into the sketch level names, and the name at that
		/// index must match PerimeterName. For example, ID 1 with names First and Second and
		/// PerimeterName Second matches, and the type and ID are taken from levelIDInfo[1].
		/// </summary>
		private bool GetValueFromSketchLevel(ABPair filter, out string callbackParams)
		{
			int deltaX, deltaY;
			uint levelAreaHash;

			ProjAB.GetSketchImagePrintInfo(filter, out deltaX, out deltaY, out levelAreaHash);

			// best-effort try to find the level in the current perimeter
			var wks = _estData.ClaimInfo.BuildingWks;
			string perimName = wks.PerimeterName;
			int perimID = wks.PerimeterID;
			List<string> levelNames = FloodFormUtils.GetSketchLevelNames(_estData);
			List<KeyValuePair<int, long>> levelIDInfo = FloodFormUtils.GetSketchLevelIDInfo(_estData); // get sketch level type and ID
			// The name list and the type/ID list are matched by position, so differing counts make
			// any index unreliable and the method gives up with a null result.
			if (levelNames.Count != levelIDInfo.Count)
			{
				callbackParams = null;
				return false;
			}
			// A negative or too-large PerimeterID would throw on indexing, so it is rejected
			// before the lists are read.
			if (perimID < 0 || perimID >= levelNames.Count)
			{
				callbackParams = null;
				return false;
			}
			// An ordinal comparison means case or culture differences count as a mismatch, and the
			// level is then not printed.
			if (!String.Equals(perimName, levelNames[perimID], StringComparison.Ordinal))
			{
				callbackParams = null;
				return false;
			}
			int lvlType;
			long lvlID;
			{
				var item = levelIDInfo[perimID];  // structs in cs and get key and value vai properties
				lvlType = item.Key;
				lvlID = levelIDInfo[perimID].Value;
			}
			// The vertical offset is passed ahead of the horizontal one, with the building sketch
			// ID, -1 for the other identifiers, the area hash and no compass. Success means the
			// encoded string is non-empty.
			callbackParams = SketchCallbackParams.ConvertToString(deltaY, deltaX, 
				lvlType, (int)SketchID.BuildingSketch, -1, lvlID, -1, levelAreaHash, /* showCompass = */ false);
			return !String.IsNullOrEmpty(callbackParams);
		}

		// building wks 
		private bool GetValueFromFinishedBasement()
		{
			// The legacy UI keeps a direct flag on the worksheet, while the new UI derives it from
			// the preliminary report's basement type.
			var ci = _estData.ClaimInfo;
			if (!(ci.UseNewFloodFormUI))
			{
				return _estData.ClaimInfo.BuildingWks.FinishedBasement;
			}
			return FloodFormUtils.GetFinishedBasement(ci.PreliminaryRpt.Basement.Type);
		}

		private string GetValueFromBuildingType()
		{
			// The legacy UI stores the building type as text on the worksheet; the new UI converts
			// the preliminary report enum through an out string.
			if (!(_estData.ClaimInfo.UseNewFloodFormUI))
			{
				return _estData.ClaimInfo.BuildingWks.BuildingType;
			}
			string str;
			FloodFormUtils.BuildingTypeEnumToString(_estData.ClaimInfo.PreliminaryRpt.Building.Type, out str);
			return str;
		}

		private string GetValueFromFoundationType(bool useOtherDesc)
		{
			// useOtherDesc is passed to the converter only on the new-UI path; legacy foundation
			// text is returned as stored.
			if (!(_estData.ClaimInfo.UseNewFloodFormUI))
			{
				return _estData.ClaimInfo.BuildingWks.FoundationType;
			}
			return FloodFormUtils.GetFoundationTypeString(_estData.ClaimInfo.PreliminaryRpt.Foundation, useOtherDesc);
		}

		private string GetValueFromInteriorWallConst(bool useOtherDesc)
		{
			// On the new-UI path, the text comes from the preliminary report's structure data, and
			// useOtherDesc is forwarded to the converter.
			if (!(_estData.ClaimInfo.UseNewFloodFormUI))
			{
				return _estData.ClaimInfo.BuildingWks.InteriorWall;
			}
			return FloodFormUtils.GetIntWallConstString(_estData.ClaimInfo.PreliminaryRpt.ExteriorStructure, useOtherDesc);
		}

		private string GetValueFromExteriorWallConst(bool useOtherDesc)
		{
			// Same split as the other descriptors: stored worksheet text for the legacy UI, and
			// the converted preliminary report walls otherwise.
			if (!(_estData.ClaimInfo.UseNewFloodFormUI))
			{
				return _estData.ClaimInfo.BuildingWks.ExteriorWall;
			}
			return FloodFormUtils.GetExtWallConstString(_estData.ClaimInfo.PreliminaryRpt.ExteriorWalls, useOtherDesc);
		}

		/// <summary>
		/// Leaf questions read the cause-of-loss document, apart from the risk number, which comes
		/// from claim info. With a Next step, the chain descends into the cause, insured or party
		/// child, and anything else is NotHandled.
		/// </summary>
		private ABStatus GetValueFromCauseOfLoss(ClaimDoc.CauseOfLossDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			ABPair next = filter.Next;

			if (next == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.FURTHER:
						_answer = doc.FurtherInvestigation;
						return ABStatus.OK;
					case ABID.INVEST:
						_answer = doc.StateInvestigation;
						return ABStatus.OK;
					case ABID.ClaimWksBldgRiskNumber:
						_answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
						return ABStatus.OK;
					case ABID.STATUTES:
						_answer = doc.LimitingStatutes;
						return ABStatus.OK;
				}
			}
			else
			{
				switch ((ABID)next.Question.QuestionID)
				{
					//Cause of Loss
					case ABID.CAUSE:
						return GetValueFromCauseOfLossCause(doc.Cause, next);
					// About Insured
					case ABID.INSURED:
						return GetValueFromCauseOfLossInsured(doc.Insured, next);
					// Party Causing
					case ABID.PARTY:
						return GetValueFromCauseOfLossParty(doc.Party, next);
				}
			}

			return ABStatus.NotHandled;
		}
		
		/// <summary>
		/// Child documents below cause of loss are leaf levels: filter.Next is ignored, and
		/// _question alone chooses the factor.
		/// </summary>
		private ABStatus GetValueFromCauseOfLossCause(ClaimDoc.COLCauseDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			switch ((ABID)_question.QuestionID)
			{
				case ABID.BUILDING:
					_answer = doc.ImproperBuilding;
					return ABStatus.OK;
				case ABID.DAM_WATER:
					_answer = doc.ExcessiveDamWaterRelease;
					return ABStatus.OK;
				case ABID.DEBRIS:
					_answer = doc.DebrisAccumulation;
					return ABStatus.OK;
				case ABID.DIVERSION:
					_answer = doc.ImproperDiversionOfWater;
					return ABStatus.OK;
				case ABID.EXPLANATION:
					_answer = doc.Explanation;
					return ABStatus.OK;
				case ABID.FLOODPLAIN:
					_answer = doc.IgnoringFloodplainManagement;
					return ABStatus.OK;
				case ABID.GRADING:
					_answer = doc.ImproperGrading;
					return ABStatus.OK;
				case ABID.OTHER:
					_answer = doc.OtherFactors;
					return ABStatus.OK;
				case ABID.PUMPS:
					_answer = doc.InadequatePumps;
					return ABStatus.OK;
				case ABID.SEWER:
					_answer = doc.InadequateSewerLines;
					return ABStatus.OK;
				case ABID.SEWER_MAINT:
					_answer = doc.NegligentMaintenanceOfSewerLines;
					return ABStatus.OK;
				case ABID.USE_PUMPS:
					_answer = doc.FailureToUsePumps;
					return ABStatus.OK;
				case ABID.WATER:
					_answer = doc.ExcessiveWaterRelease;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// DATE here returns the date the insured was advised, not a report date, because the same
		/// ID means different fields at different levels.
		/// </summary>
		private ABStatus GetValueFromCauseOfLossInsured(ClaimDoc.COLInsuredDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			switch ((ABID)_question.QuestionID)
			{
				case ABID.ADVISED:
					_answer = doc.Advised;
					return ABStatus.OK;
				case ABID.ATTORNEY:
					_answer = doc.Attorney;
					return ABStatus.OK;
				case ABID.DATE:
					_answer = doc.DateAdvised;
					return ABStatus.OK;
				case ABID.HAS_ATTY:
					_answer = doc.HasAttorney;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// INSURED at this level answers whether the causing party is insured, while the same ID
		/// one level up selects the insured child document.
		/// </summary>
		private ABStatus GetValueFromCauseOfLossParty(ClaimDoc.COLPartyDoc doc, ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return ABStatus.WildcardNotSupported;
			
			switch ((ABID)_question.QuestionID)
			{
				case ABID.ADDRESS:
					_answer = doc.Address;
					return ABStatus.OK;
				case ABID.INSURED:
					_answer = doc.IsInsured;
					return ABStatus.OK;
				case ABID.INSURED_BY:
					_answer = doc.InsuredBy;
					return ABStatus.OK;
				case ABID.NAME:
					_answer = doc.Name;
					return ABStatus.OK;
			}
			return ABStatus.NotHandled;
		}
		#endregion
	}
}
