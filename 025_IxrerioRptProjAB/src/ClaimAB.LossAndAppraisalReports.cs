/*
 * Pulls single values out of claim report documents (service history, statement of loss and its
 * coverages, tag, additional living expense, and the two appraisal reports) into the shared
 * _answer field. Each method switches on the current _question's QuestionID, copies the matching
 * document field into _answer and returns ABStatus.OK, or returns NotHandled when the ID has no
 * mapping. The ABPair filter chain steers the lookup: a wildcard answer is refused with
 * WildcardNotSupported, no Next pair means a direct field read, and a Next pair picks a
 * sub-document or column to read instead. _question must be set before any call, and _answer is
 * only written on the paths that return OK.
 */
using Core.Data;
using Core.Busi;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Rpt.ProjAB
{
	/// ------------------------------------------------------------
	#region ClaimAB.cs
	/// <summary>
	/// Answer building routines for ClaimInfo
	/// </summary>
	public partial class ClaimAB
	{
		#region Private Methods

		/// <summary>
		/// Format the input string data from the service history report into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromServiceHistory([NotNull] ServiceHistoryDoc doc, [NotNull] ABPair filter)
		{
			#region *** Verify if Report Data is Valid ***
			// A wildcard on the report filter can't be turned into one value, so it is refused
			// before any field is read and _answer is left as it was.
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			// The pair after the report filter decides the path: null means the question is read
			// straight off this document, otherwise that pair's question selects a nested amount
			// set.
			ABPair filter1 = filter.Next;
			if (filter1 == null)
			{
				// The field is chosen by the ID of _question, which must already be set; the
				// filter's own question is not consulted on this path.
				switch ((ABID)_question.QuestionID)
				{
					case ABID.ACV:
						_answer = doc.ACVLoss;
						break;

					case ABID.claim_DateReported:
						_answer = doc.DateReported;
						break;

					case ABID.claim_SupplementalClaim:
						_answer = doc.SupplementalClaim;
						break;

					case ABID.claim_Status:
						_answer = doc.Status;
						break;

					case ABID.RCV:
						_answer = doc.RCVLoss;
						break;

					case ABID.claim_TaxID:
						_answer = doc.TaxID;
						break;

					// A question with no mapping here returns NotHandled without touching _answer.
					default:
						return ABStatus.NotHandled;
				}

				return ABStatus.OK;
			}
			#endregion

			#region *** 1 Filter ***
			// At this level only a reserve filter is recognised, and the reserve amounts are
			// handed on to GetValueFromAmounts together with filter1.
			switch ((ABID)filter1.Question.QuestionID)
			{
				case ABID.claim_Reserve:
					return GetValueFromAmounts(doc.Reserve, filter1);
			}
			#endregion

			// A filter1 whose question is not claim_Reserve falls through to NotHandled.
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Format the input string data from the statement of loss report into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromStatementOfLossRpt([NotNull] StatementOfLossRptDoc doc, [NotNull] ABPair filter)
		{
			#region *** Verify if Report Data is Valid ***
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			// Same two-way split as the service history reader: no further pair reads the
			// top-level figures, a further pair selects a coverage block.
			ABPair filter1 = filter.Next;
			if (filter1 == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.claim_Amt:
						_answer = doc.Amount;
						break;

					case ABID.common_Desc:
						_answer = doc.Description;
						break;

					case ABID.common_DueInsured:
						_answer = doc.DueInsured;
						break;

					default:
						return ABStatus.NotHandled;
				}

				return ABStatus.OK;
			}
			#endregion

			#region *** 1 Filter ***
			// Only the coverage filter is understood here; its answer, not its question, names
			// which coverage block is read.
			switch ((ABID)filter1.Question.QuestionID)
			{
				case ABID.claim_CoverageSol:
					// The coverage letter is read from filter1's answer, and filter1 is
					// also what gets passed down. A missing or non-string
					// answer gives NoAnswer. Any value other than the five listed gives
					// InvalidAnswer, so matching is exact and case-sensitive ("a" is rejected).
					string coverage = filter1.Answer.Answer as string;
					if (coverage == null)
					{
						return ABStatus.NoAnswer;
					}

					switch (coverage)
					{
						case "A":
							return GetValueFromStatementOfLossRptCoverage(doc.A, filter1);

						case "B":
							return GetValueFromStatementOfLossRptCoverage(doc.B, filter1);

						case "C":
							return GetValueFromStatementOfLossRptCoverage(doc.C, filter1);

						case "D":
							// Coverage D uses a different document type and its own reader, which
							// answers only prior payment.
							return GetValueFromStatementOfLossRptCoverageD(doc.D, filter1);

						case "Other":
							return GetValueFromStatementOfLossRptCoverage(doc.Other, filter1);

						default:
							return ABStatus.InvalidAnswer;
					}
			}
			#endregion

			// Any other second-level filter question is NotHandled.
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Format the input string data from the statement of loss coverage into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromStatementOfLossRptCoverage([NotNull] SOLCoverageDoc doc, [NotNull] ABPair filter)
		{
			#region *** Verify if Report Data is Valid ***
			// Here filter is the coverage pair passed down from the statement of loss reader, so
			// the wildcard rule applies to the coverage choice as well.
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			// filter.Next is never examined, so pairs after the coverage pair have no effect on
			// which field is returned.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.ACV:
					_answer = doc.ACV;
					break;

				case ABID.claim_ApplyToACV:
					_answer = doc.ApplyToACV;
					break;

				case ABID.claim_ApplyToRCV:
					_answer = doc.ApplyToRCV;
					break;
					
				case ABID.claim_Coinsurance:
					_answer = doc.Coinsurance;
					break;

				case ABID.claim_PriorPayment:
					_answer = doc.PriorPayment;
					break;
				
				case ABID.RCV:
					_answer = doc.RCV;
					break;

				default:
					return ABStatus.NotHandled;
			}
			#endregion
			return ABStatus.OK;
		}

		/// <summary>
		/// Format the input string data from the statement of loss coverage D into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromStatementOfLossRptCoverageD([NotNull] SOLCoverageDDoc doc, [NotNull] ABPair filter)
		{
			#region *** Verify if Report Data is Valid ***
			if (filter.Answer.AllAnswers)
			{
				// Same wildcard rule as the reader for coverages A, B, C and Other.
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			// Only prior payment exists for coverage D; ACV, RCV, coinsurance and the apply-to
			// questions all return NotHandled here.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.claim_PriorPayment:
					_answer = doc.PriorPayment;
					break;

				default:
					return ABStatus.NotHandled;
			}
			#endregion
			return ABStatus.OK;
		}

		/// <summary>
		/// Format the input string data from the Tag report into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromTagRpt([NotNull] TagRptDoc doc, [NotNull] ABPair filter)
		{
			#region *** Verify if Report Data is Valid ***
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			// The tag report has no nested parts, so filter.Next is never read and only these six
			// layout and numbering fields can be returned.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.claim_ReportDate:
					_answer = doc.ReportDate;
					break;

				case ABID.claim_EndNumber:
					_answer = doc.EndNumber;
					break;

				case ABID.claim_StartColumn:
					_answer = doc.StartColumn;
					break;

				case ABID.claim_StartNumber:
					_answer = doc.StartNumber;
					break;

				case ABID.claim_StartRow:
					_answer = doc.StartRow;
					break;

				case ABID.claim_TopMargin:
					_answer = doc.TopMargin;
					break;

				default:
					return ABStatus.NotHandled;
			}
			#endregion
			return ABStatus.OK;
		}

		/// <summary>
		/// Format the input string data from the Additional Living Expense Report into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromALERpt([NotNull] AddlLivingExpDoc doc, [NotNull] ABPair filter)
		{
			#region *** Verify if Report Data is Valid ***
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			// With no further pair the question is read from the family info or circumstances
			// sections; a further pair instead selects the incurred or normal expense column.
			ABPair filter1 = filter.Next;
			if (filter1 == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.STREET:
						_answer = doc.FamilyInfo.TempAddr1;
						break;

					case ABID.STREET_CSZ:
						_answer = doc.FamilyInfo.TempAddr1 + " " + doc.FamilyInfo.TempAddr2;
						break;

					case ABID.ACV:
						_answer = doc.Circumstances.ACV;
						break;

					case ABID.RCV:
						_answer = doc.Circumstances.RCV;
						break;

					case ABID.INSURANCE:
						_answer = doc.Circumstances.InsCarried;
						break;

					case ABID.ROOMS:
						_answer = doc.Circumstances.NumRooms;
						break;

					case ABID.CONTENTS:
						_answer = doc.Circumstances.Contents;
						break;

					case ABID.EST_LOSS:
						_answer = doc.Circumstances.EstimatedLoss;
						break;

					case ABID.INSURED:
						_answer = doc.Circumstances.InsuredAgreed;
						break;

					case ABID.CONTRACTOR:
						_answer = doc.Circumstances.ContAgreed;
						break;

					case ABID.claim_Loss:
						_answer = doc.Loss;
						break;

					case ABID.CSZ:
						_answer = doc.FamilyInfo.TempAddr2;
						break;

					case ABID.INSURED_OCCUPATION:
						_answer = doc.FamilyInfo.InsuredOccupation;
						break;

					case ABID.SPOUSE_OCCUPATION:
						_answer = doc.FamilyInfo.SpouseOccupation;
						break;

					case ABID.FAMILY_INCOME:
						_answer = doc.FamilyInfo.FamilyIncome;
						break;

					case ABID.claim_PhoneTemp:
						// Phone numbers are not copied raw: number and extension go through
						// PhoneFormatting.FormatPhone with the default extension separator and
						// PhoneFormats.Default, and the last argument is whether
						// PreserveCountryInPhoneExt reports available in _estData.Xm8State, so
						// _estData must be set. The two business phones below use the same call
						// shape.
						_answer = PhoneFormatting.FormatPhone(doc.FamilyInfo.TempPhone, doc.FamilyInfo.TempPhoneExt,
							Core.Data.Res.RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormats.Default, (_estData.Xm8State.IsAvailable(
							AvailableEnum.PreserveCountryInPhoneExt)));
						break;

					case ABID.claim_PhoneBusIns:
						_answer = PhoneFormatting.FormatPhone(doc.FamilyInfo.InsuredBusPhone, doc.FamilyInfo.InsuredBusPhoneExt,
							Core.Data.Res.RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormats.Default, (_estData.Xm8State.IsAvailable(
							AvailableEnum.PreserveCountryInPhoneExt)));
						break;

					case ABID.claim_PhoneBusSpouse:
						_answer = PhoneFormatting.FormatPhone(doc.FamilyInfo.SpouseBusPhone, doc.FamilyInfo.SpouseBusPhoneExt,
							Core.Data.Res.RS.DEFAULT_PHONE_EXT_SEP, false, PhoneFormats.Default, (_estData.Xm8State.IsAvailable(
							AvailableEnum.PreserveCountryInPhoneExt)));
						break;

					case ABID.RESIDENCE_TYPE:
						_answer = doc.Circumstances.ResidenceTypeAsString;
						break;

					case ABID.RENTAL_VAL:
						_answer = doc.Circumstances.RentalValue;
						break;

					case ABID.OCCUPANCY:
						_answer = doc.Circumstances.NumOccupants;
						break;

					case ABID.RESTORE_TIME:
						_answer = doc.Circumstances.TimeToRestore;
						break;

					default:
						return ABStatus.NotHandled;
				}

				return ABStatus.OK;
			}
			#endregion

			#region *** 1 Filter ***
			// Only filter1's question is used to choose the column; its answer and any later pairs
			// are ignored, and the helpers take no filter, so no wildcard check happens at that
			// level.
			switch ((ABID)filter1.Question.QuestionID)
			{
				case ABID.INCURRED:
					return GetValueFromALERptIncurred(doc);
				
				case ABID.NORMAL:
					return GetValueFromALERptNormal(doc);
			}
			#endregion

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Format the input string data from the Additional Living Expense Report into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromALERptIncurred([NotNull] AddlLivingExpDoc doc)
		{			
			// Category IDs (HOUSE, UTIL, FOOD, SVC, TRANS) return that category's incurred figure,
			// the sub-IDs return its line items, and common_Total returns the document-wide
			// incurred total.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.HOUSE:
					_answer = doc.Housing.Incurred;
					break;

				case ABID.TMP_HOUSE_RECPT:
					_answer = doc.Housing.TempIncurred;
					break;

				case ABID.HOUSE_OTHER:
					_answer = doc.Housing.OtherIncurred;
					break;

				case ABID.HOUSE_OTHER_DESC:
					// The *_OTHER_DESC cases read the same OtherDesc field in both the incurred
					// and normal readers, so for them the column filter makes no difference.
					_answer = doc.Housing.OtherDesc;
					break;

				case ABID.UTIL:
					_answer = doc.Utilities.Incurred;
					break;

				case ABID.UTIL_HEAT:
					_answer = doc.Utilities.HeatIncurred;
					break;

				case ABID.UTIL_ELEC:
					_answer = doc.Utilities.GasIncurred;
					break;

				case ABID.UTIL_WATER:
					_answer = doc.Utilities.WaterIncurred;
					break;

				case ABID.UTIL_TEL:
					_answer = doc.Utilities.PhoneIncurred;
					break;

				case ABID.UTIL_OTHER:
					_answer = doc.Utilities.OtherIncurred;
					break;

				case ABID.UTIL_OTHER_DESC:
					_answer = doc.Utilities.OtherDesc;
					break;

				case ABID.FOOD:
					_answer = doc.Food.Incurred;
					break;

				case ABID.FOOD_RES:
					_answer = doc.Food.CostIncurred;
					break;

				case ABID.FOOD_MOTEL:
					_answer = doc.Food.MotelIncurred;
					break;

				case ABID.FOOD_OTHER:
					_answer = doc.Food.OtherIncurred;
					break;

				case ABID.FOOD_OTHER_DESC:
					_answer = doc.Food.OtherDesc;
					break;

				case ABID.SVC:
					_answer = doc.Services.Incurred;
					break;

				case ABID.SVC_LAUNDRY:
					_answer = doc.Services.LaundryIncurred;
					break;

				case ABID.SVC_CLEAN:
					_answer = doc.Services.DryCleanIncurred;
					break;

				case ABID.SVC_OTHER:
					_answer = doc.Services.OtherIncurred;
					break;

				case ABID.SVC_OTHER_DESC:
					_answer = doc.Services.OtherDesc;
					break;

				case ABID.TRANS:
					_answer = doc.Transportation.Incurred;
					break;

				case ABID.TRANS_AUTO:
					_answer = doc.Transportation.AutoIncurred;
					break;

				case ABID.TRANS_TAXI:
					_answer = doc.Transportation.TaxiIncurred;
					break;

				case ABID.TRANS_OTHER:
					_answer = doc.Transportation.OtherIncurred;
					break;

				case ABID.TRANS_OTHER_DESC:
					_answer = doc.Transportation.OtherDesc;
					break;

				case ABID.common_Total:
					_answer = doc.IncurredTotal;
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}

		/// <summary>
		/// Format the input string data from the Additional Living Expense Report into the
		/// the appropriate value using the filter criteria
		/// </summary>
		private ABStatus GetValueFromALERptNormal([NotNull] AddlLivingExpDoc doc)
		{	
			// Matches GetValueFromALERptIncurred ID for ID but reads the Normal-named fields; when
			// adding an ID, keep the two switches in step or one column will answer NotHandled.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.HOUSE:
					_answer = doc.Housing.Normal;
					break;

				case ABID.TMP_HOUSE_RECPT:
					_answer = doc.Housing.TempNormal;
					break;

				case ABID.HOUSE_OTHER:
					_answer = doc.Housing.OtherNormal;
					break;

				case ABID.HOUSE_OTHER_DESC:
					_answer = doc.Housing.OtherDesc;
					break;

				case ABID.UTIL:
					_answer = doc.Utilities.Normal;
					break;

				case ABID.UTIL_HEAT:
					_answer = doc.Utilities.HeatNormal;
					break;

				case ABID.UTIL_ELEC:
					_answer = doc.Utilities.GasNormal;
					break;

				case ABID.UTIL_WATER:
					_answer = doc.Utilities.WaterNormal;
					break;

				case ABID.UTIL_TEL:
					_answer = doc.Utilities.PhoneNormal;
					break;

				case ABID.UTIL_OTHER:
					_answer = doc.Utilities.OtherNormal;
					break;

				case ABID.UTIL_OTHER_DESC:
					_answer = doc.Utilities.OtherDesc;
					break;

				case ABID.FOOD:
					_answer = doc.Food.Normal;
					break;

				case ABID.FOOD_RES:
					_answer = doc.Food.CostNormal;
					break;

				case ABID.FOOD_MOTEL:
					_answer = doc.Food.MotelNormal;
					break;

				case ABID.FOOD_OTHER:
					_answer = doc.Food.OtherNormal;
					break;

				case ABID.FOOD_OTHER_DESC:
					_answer = doc.Food.OtherDesc;
					break;

				case ABID.SVC:
					_answer = doc.Services.Normal;
					break;

				case ABID.SVC_LAUNDRY:
					_answer = doc.Services.LaundryNormal;
					break;

				case ABID.SVC_CLEAN:
					_answer = doc.Services.DryCleanNormal;
					break;

				case ABID.SVC_OTHER:
					_answer = doc.Services.OtherNormal;
					break;

				case ABID.SVC_OTHER_DESC:
					_answer = doc.Services.OtherDesc;
					break;

				case ABID.TRANS:
					_answer = doc.Transportation.Normal;
					break;

				case ABID.TRANS_AUTO:
					_answer = doc.Transportation.AutoNormal;
					break;

				case ABID.TRANS_TAXI:
					_answer = doc.Transportation.TaxiNormal;
					break;

				case ABID.TRANS_OTHER:
					_answer = doc.Transportation.OtherNormal;
					break;

				case ABID.TRANS_OTHER_DESC:
					_answer = doc.Transportation.OtherDesc;
					break;

				case ABID.common_Total:
					_answer = doc.NormalTotal;
					break;

				default:
					return ABStatus.NotHandled;
			}

			return ABStatus.OK;
		}

		/// <summary>
		/// Answers appraisal-plus report questions from the whole estimate: some values are
		/// computed through Calculations, others read from ClaimInfo.AppraisalPlus, and anything
		/// unmatched goes to the shared loss recap reader.
		/// </summary>
		private ABStatus GetValueFromAppraisalPlusRpt([NotNull] EstData doc, [NotNull] ABPair filter)
		{
			// Called first, ahead of the wildcard check, so it runs on every request, including
			// one that is then refused.
			EnsureLossRecapUpdated();

			#region *** Verify if Report Data is Valid ***
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			ABPair filter1 = filter.Next;
			if (filter1 == null)
			{
				// Each computed case calls GetAdjustersReportValues again and keeps only one of
				// its three outputs.
				double x;
				double y;
				double z;

				switch ((ABID)_question.QuestionID)
				{
					case ABID.ACV:
						// ACV answers with the first output.
						Calculations.GetAdjustersReportValues(doc, out x, out y, out z);
						_answer = x;
						break;

					case ABID.RCV:
						// RCV answers with the second output.
						Calculations.GetAdjustersReportValues(doc, out x, out y, out z);
						_answer = y;
						break;

					case ABID.CAUSE_LOSS:
						_answer = doc.ClaimInfo.AppraisalPlus.CauseOfLoss;
						break;

					case ABID.DEDUCT:
						_answer = doc.ClaimInfo.AppraisalPlus.Deductible;
						break;

					case ABID.VALUE:
						// The out arguments are passed as z, y, x here, so x receives the third
						// output; VALUE therefore answers with the third value, the same one the
						// recap report returns for VALUE.
						Calculations.GetAdjustersReportValues(doc, out z, out y, out x);
						_answer = x;
						break;

					case ABID.OTHER_INS:
						_answer = doc.ClaimInfo.AppraisalPlus.OtherInsurance;
						break;

					case ABID.SALVAGE:
						_answer = doc.ClaimInfo.AppraisalPlus.Salvage;
						break;

					case ABID.EXCLUDED:
						_answer = doc.ClaimInfo.AppraisalPlus.Exclusions;
						break;

					case ABID.CONSTRUCTION:
						_answer = doc.ClaimInfo.AppraisalPlus.Construction;
						break;

					case ABID.OCCUPANCY:
						_answer = doc.ClaimInfo.AppraisalPlus.Occupancy;
						break;

					case ABID.INSURANCE:
						// INSURANCE is computed from the estimate rather than read from a stored
						// AppraisalPlus field.
						_answer = Calculations.GetInsuranceRequired(doc);
						break;
						
					default:
						// Unmatched IDs do not end here as NotHandled; the loss recap reader sets
						// _answer or returns NotHandled itself.
						return GetValueFromAppraisalLossRecap(doc.ClaimInfo.AppraisalPlus.LossRecap);
				}

				return ABStatus.OK;
			}
			#endregion

			// Any second pair is unsupported, since this report has no nested parts to select.
			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Same layout as the appraisal-plus reader but reading ClaimInfo.AppraisalRecap; only
		/// VALUE is computed.
		/// </summary>
		private ABStatus GetValueFromAppraisalRecapRpt([NotNull] EstData doc, [NotNull] ABPair filter)
		{
			// Runs before the wildcard check here too, so every request triggers it.
			EnsureLossRecapUpdated();

			#region *** Verify if Report Data is Valid ***
			if (filter.Answer.AllAnswers)
			{
				return ABStatus.WildcardNotSupported;
			}
			#endregion

			#region *** No Filter ***
			ABPair filter1 = filter.Next;
			if (filter1 == null)
			{
				switch ((ABID)_question.QuestionID)
				{
					case ABID.VALUE:
						double x;
						double y;
						double z;
						// Outputs land in y, x, z in that order, so z holds the third output. ACV
						// and RCV have no case here, fall to the loss recap reader and come back
						// NotHandled.
						Calculations.GetAdjustersReportValues(doc, out y, out x, out z);
						_answer = z;
						break;

					case ABID.CAUSE_LOSS:
						_answer = doc.ClaimInfo.AppraisalRecap.CauseOfLoss;
						break;

					case ABID.SALVAGE:
						_answer = doc.ClaimInfo.AppraisalRecap.Salvage;
						break;

					case ABID.EXCLUDED:
						_answer = doc.ClaimInfo.AppraisalRecap.Exclusions;
						break;

					case ABID.DEDUCT:
						_answer = doc.ClaimInfo.AppraisalRecap.Deductible;
						break;

					default:
						// This uses AppraisalRecap's own LossRecap, not AppraisalPlus's, so the
						// same loss recap question can get different answers in the two reports.
						return GetValueFromAppraisalLossRecap(doc.ClaimInfo.AppraisalRecap.LossRecap);
				}
				
				return ABStatus.OK;
			}
			#endregion

			return ABStatus.NotHandled;
		}

		/// <summary>
		/// Shared by both appraisal readers; it takes no filter, so the wildcard and Next checks
		/// are left to its callers.
		/// </summary>
		private ABStatus GetValueFromAppraisalLossRecap([NotNull] AppraisalLossRecap doc)
		{
			switch ((ABID)_question.QuestionID)
			{
				case ABID.claim_AdjstrEst:
					_answer = doc.AdjustersEstimate;
					break;

				case ABID.claim_AdditionalEsts:
					_answer = doc.AdditionalEstimates;
					break;

				case ABID.claim_ValuationWksheet:
					_answer = doc.ValuationWksheet;
					break;

				case ABID.claim_Inventory:
					_answer = doc.Inventory;
					break;

				case ABID.claim_Diagram:
					_answer = doc.Diagram;
					break;

				case ABID.claim_Photos:
					_answer = doc.Photos;
					break;

				case ABID.claim_Initial:
					_answer = doc.Initial;
					break;

				case ABID.claim_ConsidDeduct:
					_answer = doc.ConsideringDeduct;
					break;

				case ABID.claim_InsuredParticip:
					_answer = doc.InsuredParticipation;
					break;

				case ABID.claim_UponCompletion:
					_answer = doc.UponCompletion;
					break;

				case ABID.claim_Loss:
					// claim_Loss maps to the loss-of-use worksheet entry here, while the ALE
					// reader answers the same ID with its own Loss field.
					_answer = doc.LossOfUseWksheet;
					break;

				case ABID.claim_SOL:
					_answer = doc.SOL;
					break;

				case ABID.claim_ServiceInvoice:
					_answer = doc.ServiceInvoice;
					break;

				case ABID.claim_ISOCS:
					_answer = doc.ISOCS;
					break;

				case ABID.claim_Other:
					_answer = doc.Other;
					break;

				case ABID.claim_To:
					_answer = doc.To;
					break;

				case ABID.claim_Narrative:
					_answer = doc.Narrative;
					break;

				default:
					// Questions outside this list end the appraisal lookups as NotHandled.
					return ABStatus.NotHandled;
			}
			
			return ABStatus.OK;
		}
	
		#endregion Private Methods
	}
	#endregion ClaimAB.cs
}
