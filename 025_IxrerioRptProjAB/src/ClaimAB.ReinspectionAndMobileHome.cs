/*
 * Answers claim autofill questions from reinspection, property report, agreed appraisal, insured
 * correspondence and mobile home worksheet data. Each GetValueFrom method switches on the current
 * question ID held in the _question field, writes the value into the shared _answer field and
 * returns OK, or returns NotHandled and leaves _answer untouched. A wildcard filter (AllAnswers)
 * is refused with WildcardNotSupported. The property report, agreed appraisal and insured
 * correspondence methods also refuse a chained filter (Next), while the mobile home worksheet uses
 * the chained filter's question to route into one of two appraisal sections. Some values come from
 * _estData, policy limits or the preliminary report rather than from the document passed in.
 */
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Microsoft.Office.Interop.Word;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Rpt.ContactAB;


namespace Ixrerio.Rpt.ProjAB
{
	/// <summary>
	/// Generates the Claim specific Autofill.  
	/// This portion includes the reinspection fields, property report, agreed appraisal report, 
	/// insured correspondence and mobile home worksheet.
	/// </summary>
	public partial class ClaimAB
	{
		/// <summary>
		/// Answer for a ReinspectionPlusDoc question
		/// </summary>
		private Core.Sys.ABStatus GetValueFromReinspection(
			[NotNull] ReinspectionPlusDoc doc, 
			[NotNull] Core.Sys.ABPair filter)
		{
			// A wildcard filter is refused. Unlike the property report path, a chained filter
			// (filter.Next) is not checked here, so only the current question decides the answer.
			if (filter.Answer.AllAnswers)
				return Core.Sys.ABStatus.WildcardNotSupported;

			// The question comes from the _question field, not from filter; filter is only
			// inspected for the wildcard flag. Each handled case sets _answer and returns OK at
			// once.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.ReinspContractorName:
					// Empty free-text values become two spaces rather than an empty string. For
					// example, ContractorName "" yields "  ", while a name such as "Roofer" passes
					// through unchanged. The same fallback is used for every Expl field and for
					// SalvageSubrogation.
					_answer = (doc.ContractorName.Length > 0) ? doc.ContractorName : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspWhoSelectedContractor:
					// Assigned as stored, without the two-space fallback used for the contractor
					// name just above.
					_answer =  doc.WhoSelectedContractor;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRepairsCompleted:
					// Tri-state answers are turned into text by GetStringForYesNoUnsetEnum. The
					// Expl case that follows each of them uses the two-space fallback instead.
					_answer = GetStringForYesNoUnsetEnum(doc.RepairsCompleted);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRepairsCompletedExpl:
					_answer = (doc.RepairsCompletedExpl.Length > 0) ? doc.RepairsCompletedExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspInsuredRepairs:
					_answer = GetStringForYesNoUnsetEnum(doc.InsuredRepairs);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspInsuredRepairsExpl:
					_answer = (doc.InsuredRepairsExpl.Length > 0) ? doc.InsuredRepairsExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspDeductible:
					// Deductible and PercentCompleted are passed through as stored, with no
					// fallback and no formatting here.
					_answer = doc.Deductible;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspPercentCompleted:
					_answer = doc.PercentCompleted;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspPercentCompletedExpl:
					_answer = (doc.PercentCompletedExpl.Length > 0) ? doc.PercentCompletedExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspScopeRepairs:
					_answer = GetStringForYesNoUnsetEnum(doc.ScopeRepairs);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspScopeRepairsExpl:
					_answer = (doc.ScopeRepairsExpl.Length > 0) ? doc.ScopeRepairsExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRepairsNecessary:
					_answer = GetStringForYesNoUnsetEnum(doc.RepairsNecessary);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRepairsNecessaryExpl:
					_answer = (doc.RepairsNecessaryExpl.Length > 0) ? doc.RepairsNecessaryExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRoomDimensions:
					_answer = GetStringForYesNoUnsetEnum(doc.RoomDimensions);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRoomDimensionsExpl:
					_answer = (doc.RoomDimensionsExpl.Length > 0) ? doc.RoomDimensionsExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspMaterialQuality:
					_answer = GetStringForYesNoUnsetEnum(doc.MaterialQuality);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspMaterialQualityExpl:
					_answer = (doc.MaterialQualityExpl.Length > 0) ? doc.MaterialQualityExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspProperPrices:
					_answer = GetStringForYesNoUnsetEnum(doc.ProperPrices);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspProperPricesExpl:
					_answer = (doc.ProperPricesExpl.Length > 0) ? doc.ProperPricesExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspInsuredSatisfaction:
					_answer = GetStringForYesNoUnsetEnum(doc.InsuredSatisfaction);
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspInsuredSatisfactionExpl:
					_answer = (doc.InsuredSatisfactionExpl.Length > 0) ? doc.InsuredSatisfactionExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspSalvageSubrogation:
					_answer = (doc.SalvageSubrogation.Length > 0) ? doc.SalvageSubrogation : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspValueAtRisk:
					_answer = GetStringForYesNoUnsetEnum(doc.ValueAtRisk); // this one is YesNoUnsetEnum
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspCalculationAccurate:
					_answer = GetStringForYesNoUnsetEnum(doc.CalculationAccurate); // this one is YesNoUnsetEnum
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspCalculationAccurateExpl:
					_answer = (doc.CalculationAccurateExpl.Length > 0) ? doc.CalculationAccurateExpl : "  ";
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspEnclosedPhotos:
					// The Enclosed, invoice, claim and inspection fields from here down are passed
					// through unchanged and get no two-space fallback, so an empty value stays
					// empty.
					_answer = doc.EnclosedPhotos;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspEnclosedContSupplements:
					_answer = doc.EnclosedContSupplements;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspEnclosedServiceInvoice:
					_answer = doc.EnclosedServiceInvoice;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspEnclosedValuation:
					_answer = doc.EnclosedValuation;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspContractorsInvoiceTotal:
					_answer = doc.ContractorsInvoiceTotal;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspPropertyDamaged:
					_answer = doc.PropertyDamaged;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspInvoiceAdjustments:
					_answer = doc.InvoiceAdjustments;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspRecommendedClaim:
					_answer = doc.RecommendedClaim;
					return Core.Sys.ABStatus.OK;

				case ABID.ReinspInspectionCompleted:
					_answer = doc.InspectionCompleted;
					return Core.Sys.ABStatus.OK;

				default:
					// An unknown question ID leaves _answer as it was and reports NotHandled.
					return Core.Sys.ABStatus.NotHandled;
			}

		}

		/// <summary>
		/// Answer for a PropertyReportDoc question
		/// </summary>
		private Core.Sys.ABStatus GetValueFromPropertyReport(
			[NotNull] PropertyReportDoc doc, 
			[NotNull] Core.Sys.ABPair filter)
		{
			// Both a wildcard and a chained filter are refused, so this document answers only a
			// single, unqualified question.
			if ((filter.Answer.AllAnswers) || (filter.Next != null))
				return Core.Sys.ABStatus.WildcardNotSupported;

			switch ((ABID)_question.QuestionID)
			{
				case ABID.PropRpt_EnclosedProofOfLoss:
					_answer = doc.EnclosedProofOfLoss;
					return Core.Sys.ABStatus.OK;

				// Shared_ReportNumber is also answered by GetValueFromAgreedAppraisal. Which
				// report number is returned depends only on which of the two methods the caller
				// invokes.
				case ABID.Shared_ReportNumber:
					_answer = doc.ReportNumber;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedStatementOfInsured:
					_answer = doc.EnclosedStatementOfInsured;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedContentsInventory:
					_answer = doc.EnclosedContentsInventory;
					return Core.Sys.ABStatus.OK;

				// this one is Detailed Estimate 
				case ABID.PropRpt_EnclosedFullFormEstimate:
					_answer = doc.EnclosedDetailedEstimate;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedDiagrams:
					_answer = doc.EnclosedDiagrams;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedRepCostForm:
					_answer = doc.EnclosedRepCostForm;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedISOCS:
					_answer = doc.EnclosedISOCS;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedPublicRecords:
					_answer = doc.EnclosedPublicRecords;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedOther1:
					_answer = doc.EnclosedOther1;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedOther2:
					_answer = doc.EnclosedOther2;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedOther1Desc:
					_answer = doc.EnclosedOther1Desc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedOther2Desc:
					_answer = doc.EnclosedOther2Desc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_CoverageVerifiedInsuredPolicy:
					_answer = doc.CoverageVerifiedInsuredPolicy;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_CoverageVerifiedAgentAdvice:
					_answer = doc.CoverageVerifiedAgentAdvice;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_CoverageVerifiedCompanyAdvice:
					// The question about company advice reads the document property spelled
					// CoverageVerfiedCompanyAdvice.
					_answer = doc.CoverageVerfiedCompanyAdvice;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_CovAnalysis:
					_answer = doc.CovAnalysis;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_TotalReserve:
					_answer = doc.TotalReserve;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_CauseDescription:
					_answer = doc.CauseDesc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_DescriptionOfRisk:
					_answer = doc.DescRisk;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AdjustmentPerAdjuster:
					_answer = doc.AdjustmentPerAdjuster;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AdjustmentPerInv:
					_answer = doc.AdjustmentPerInv;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AdjustmentDesc:
					_answer = doc.AdjustmentDesc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AdjustmentWorksheetAttached:
					_answer = doc.AdjustmentWorksheetAttached;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_Subrogation:
					_answer = doc.Subrogation;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_SubrogationDesc:
					_answer = doc.SubrogationDesc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_Salvage:
					_answer = doc.Salvage;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_SalvageDesc:
					_answer = doc.SalvageDesc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AgentContacted:
					_answer = doc.AgentContacted;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AgentContactedDesc:
					_answer = doc.AgentContactedDesc;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_ToBeDone:
					_answer = doc.ToBeDone;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_AdditionalComments:
					_answer = doc.AdditionalComments;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_PhotosTotalNum:
					// The photo count is read from NumPhotos as stored; no count is computed here.
					_answer = doc.NumPhotos;
					return Core.Sys.ABStatus.OK;

				case ABID.PropRpt_EnclosedValuation:
					_answer = doc.EnclosedValuation;
					return Core.Sys.ABStatus.OK;

				default:
					return Core.Sys.ABStatus.NotHandled;
			}

		}

		/// <summary>
		/// Answer for a AgreedAppReportDoc question
		/// </summary>
		private Core.Sys.ABStatus GetValueFromAgreedAppraisal(
			[NotNull] EstData eData, 
			[NotNull] Core.Sys.ABPair filter)
		{
			// The document is taken from eData.ClaimInfo instead of being passed in, because
			// several cases below also need eData's policy limits and coverage data. It is read
			// before the filter check, so eData.ClaimInfo is dereferenced even when the filter is
			// then refused.
			var doc = eData.ClaimInfo.AgreedAppReport;
			if ((filter.Answer.AllAnswers) || (filter.Next != null))
				return Core.Sys.ABStatus.WildcardNotSupported;

			switch ((ABID)_question.QuestionID)
			{
				case ABID.Shared_ReportNumber:
					// The same question ID is answered from the property report in
					// GetValueFromPropertyReport.
					_answer = doc.ReportNumber;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedEstimate:
					_answer = doc.EnclosedEstimate;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedOther1:
					_answer = doc.EnclosedOther1;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedOther2:
					_answer = doc.EnclosedOther2;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedOther3:
					_answer = doc.EnclosedOther3;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedOther3Desc:
					_answer = doc.EnclosedOther3Desc;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedPhotos:
					_answer = doc.EnclosedPhoto;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedOther1Desc:
					_answer = doc.EnclosedOther1Desc;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_EnclosedOther2Desc:
					_answer = doc.EnclosedOther2Desc;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_AppOther:
					_answer = doc.AppraisalOther;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_CauseOfLoss:
					_answer = doc.CauseOfLoss;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_AppNotes:
					_answer = doc.AppraisalNote;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_AppPerAdjuster:
					// The AppPerAdjuster question reads AppraisalPerWkshtAttached.
					_answer = doc.AppraisalPerWkshtAttached;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_ToBeDone:
					_answer = doc.ToBeDone;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_NextReport:
					_answer = doc.NextReportDue;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_AdditionalComments:
					_answer = doc.AdditionalComments;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_ContentsLimit:
					// The contents limit adds the summed ContentCov limits to the summed
					// CommercialPersPropCov limits. For example, limits of 50000 and 10000 give
					// 60000.
					_answer = eData.GetSummedPolicyLimit(CovBaseType.ContentCov) + eData.GetSummedPolicyLimit(CovBaseType.CommercialPersPropCov);
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_OtherItemsLimit:
					// The other-structures limit uses only the summed OtherStructureCov limits and
					// adds no other coverage type.
					_answer = eData.GetSummedPolicyLimit(CovBaseType.OtherStructureCov);
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_LOU:
					// The loss-of-use limit comes from the admin coverage data on eData, not from
					// the summed policy limits or the report document.
					_answer = eData.Adm.CoverageLossInfo.Coverages.LossOfUseCovLimit;
					return Core.Sys.ABStatus.OK;

				case ABID.AgreedApp_AppPhotos:
					// The photo count for this report is read from NoPhotos.
					_answer = doc.NoPhotos;
					return Core.Sys.ABStatus.OK;

				default:
					return Core.Sys.ABStatus.NotHandled;
			}

		}
	
		#region Insured Correspondence

		/// <summary>
		/// Answer for a InsuredCorrespondenceDoc question
		/// </summary>
		private Core.Sys.ABStatus GetValueFromInsuredCorrespondence(
			[NotNull] InsuredCorrespondenceDoc doc, 
            string claimantName,
			[NotNull] ABPair filter)
		{
			// The same refusal rule as the property report applies: no wildcard and no chained
			// filter.
			if ((filter.Answer.AllAnswers) || (filter.Next != null))
				return Core.Sys.ABStatus.WildcardNotSupported;

			switch ((ABID)_question.QuestionID)
			{
				case ABID.Doc_IC_LetterText:
					// The letter text is returned whole, as one answer.
					_answer = doc.LetterText;
					return Core.Sys.ABStatus.OK;

				case ABID.Doc_IC_ClaimantName:
					// The claimant name is supplied by the caller, not read from the
					// correspondence document.
					_answer = claimantName;
					return Core.Sys.ABStatus.OK;

				default:
					return Core.Sys.ABStatus.NotHandled;
			}
		}

		#endregion

		#region MobileHomeWorksheet

		/// <summary>
		/// Answers for a Mobile Home Worksheet question
		/// </summary>
		private ABStatus GetValueFromMobileHomeWorksheet(
			[NotNull] MobileHomeWorksheetDoc doc, 
            [NotNull] Core.Sys.ABPair filter)
		{
			// Only the wildcard is refused up front, because a chained filter is used below for
			// routing.
			if (filter.Answer.AllAnswers)
				return Core.Sys.ABStatus.WildcardNotSupported;

			var next = filter.Next;
			// With a chained filter and any question other than SKETCH_LEVEL, the next filter's
			// question picks the appraisal section: _1About routes to section 1 and _2About to
			// section 2. Any other next question skips the main switch and ends at NotHandled.
			if ((next != null) && (_question.QuestionID != (int)ABID.SKETCH_LEVEL))
			{
				// Only the next filter's question ID is examined; its answer part is not consulted
				// here.
				int tempQuestionID = next.Question.QuestionID;
				if (tempQuestionID == (int)ABID.FloodForm_AppraisalManual_1About)
					return this.GetValueFromMobileHomeAppr1(doc, filter);
				if (tempQuestionID == (int)ABID.FloodForm_AppraisalManual_2About)
					return this.GetValueFromMobileHomeAppr2(doc, filter);
			}
			else
			{

				// This switch is reached with no chained filter, or for SKETCH_LEVEL whether or
				// not the filter is chained. In the SKETCH_LEVEL case the full filter is then
				// handed to GetValueFromSketchLevel.
				switch ((ABID)_question.QuestionID)
				{
					case ABID.FloodForm_BuildingDescription_FoundationType:
						// Foundation, model, serial number and manufacturer go through helpers
						// that read _estData.ClaimInfo rather than doc, and choose their source by
						// UseNewFloodFormUI.
						_answer = this.GetFoundationValueFromMobileHome();
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_BuildingDescription_NumberOfBedrooms:
						_answer = doc.NumBedrooms;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_BuildingDescription_ModelName:
						_answer = this.GetModelValueFromMobileHome();
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_BuildingDescription_SerialNumber:
						_answer = this.GetSerialNoValueFromMobileHome();
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_MarketValueCalculation_Repair:
						// The three market value answers read the worksheet's Cost, New and
						// SalvageVal fields directly, with no calculation here.
						_answer = doc.Cost;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_MarketValueCalculation_Replacement:
						_answer = doc.New;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_MarketValueCalculation_SalvageValue:
						_answer = doc.SalvageVal;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_Signatures_Appraiser1_Amount:
						_answer = doc.Amount;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_Remarks_Salvor:
						_answer = doc.Salvor;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_ClaimInformation_InsuranceCompanyName:
						_answer = doc.OtherInsCo;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_ClaimInformation_PolicyNumber:
						_answer = doc.PolicyNum;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_CoverageInformation_CoversFlooding:
						_answer = doc.CoversFlood;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_Customer_PageHeader_02:
						// The page header is built from the claim info, which is told whether the
						// estimate is a FEMA flood one. It does not use doc.
						_answer = _estData.ClaimInfo.GetPrintNFIPHeader(_estData.Info.IsFemaFlood);
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_MaxPayableAmount:
						_answer = doc.MaxPayableAmt;
						return Core.Sys.ABStatus.OK;

					case ABID.FloodForm_BuildingDescription_Manufacturer:
						_answer = this.GetManufacturerValueFromMobileHome();
						return Core.Sys.ABStatus.OK;

					// The MobileHome_ cases from here on pass stored worksheet values through
					// unchanged. Totals such as TotalRC and TotalACV are not recomputed here, so
					// they are whatever the worksheet holds.
					case ABID.MobileHome_Size:
						_answer = doc.Size;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_NumAxles:
						_answer = doc.NumAxles;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_TypeTieDown:
						_answer = doc.TypeTieDown;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_WheelsOnUnit:
						_answer = doc.WheelsOnUnit;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_Year:
						_answer = doc.Year;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_Color:
						_answer = doc.Color;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_PurchaseDate:
						_answer = doc.PurchaseDate;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_FurnitureIncluded:
						_answer = doc.FurnitureIncl;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_Repairable:
						_answer = doc.Repairable;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_BookValue:
						_answer = doc.BookVal;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_AmountsB:
						_answer = doc.AmountsB;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_AmountsC:
						_answer = doc.AmountsC;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_LandIncluded:
						_answer = doc.LandIncluded;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_ValueNew:
						_answer = doc.ValueNew;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_StructureDepreciation:
						_answer = doc.StructureDepreciation;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_ValueUsed:
						_answer = doc.ValueUsed;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_AdditionalOptionsRC:
						_answer = doc.AdditionalOptionsRC;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_AdditionalOptionsRCDepreciation:
						_answer = doc.AdditionalOptionsRCDepreciation;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_AdditionalOptionsAC:
						_answer = doc.AdditionalOptionsAC;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_TotalRC:
						_answer = doc.TotalRC;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_TotalDepreciation:
						_answer = doc.TotalDepreciation;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_TotalACV:
						_answer = doc.TotalACV;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_UsedBookValue:
						_answer = doc.UsedBookValue;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_MultipliedUsedBookValue:
						_answer = doc.MultipliedUsedBookValue;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_RCActionsOptions:
						_answer = doc.RCActionsOptions;
						return Core.Sys.ABStatus.OK;

					case ABID.MobileHome_Examiner:
						_answer = doc.Examiner;
						return Core.Sys.ABStatus.OK;

					case ABID.SKETCH_LEVEL:
						{ 
							string value;
							// GetValueFromSketchLevel reports success through its return value. On
							// false, the break falls through to NotHandled and _answer is not set.
							if (GetValueFromSketchLevel(filter, out value))
							{
								_answer = value;
								return Core.Sys.ABStatus.OK;
							}
							break;
						}
				}

			}
			// Reached by an unrecognised question, by a chained filter whose next question names
			// neither appraisal section, or by a failed sketch-level lookup.
			return Core.Sys.ABStatus.NotHandled;
		}

		/// <summary>
        /// Answer for a Mobile Home Worksheet Appraisal 1 section question
		/// </summary>
		private Core.Sys.ABStatus GetValueFromMobileHomeAppr1(
			[NotNull] MobileHomeWorksheetDoc doc, 
            [NotNull] Core.Sys.ABPair filter)
		{
			// The wildcard check is repeated here because the filter is passed through from the
			// worksheet method.
			if (filter.Answer.AllAnswers)
				return Core.Sys.ABStatus.WildcardNotSupported;

			switch ((ABID)_question.QuestionID)
			{
				case ABID.FloodForm_AppraisalManual_1_Dealer:
					// Dealer, value, replacement availability and make are read from the section 1
					// (Appr1) fields.
					_answer =  doc.Appr1Dealer;
					return Core.Sys.ABStatus.OK;

				case ABID.FloodForm_AppraisalManual_1Value:
					_answer =  doc.Appr1Value;
					return Core.Sys.ABStatus.OK;

				case ABID.FloodForm_AppraisalManual_1_ReplacementAvailable:
					_answer =  doc.Appr1ReplAvail;
					return Core.Sys.ABStatus.OK;

				case ABID.FloodForm_AppraisalManual_1_Make:
					_answer =  doc.Appr1MakeOfRepl;
					return Core.Sys.ABStatus.OK;

				default:
					return Core.Sys.ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Answer for a Mobile Home Worksheet Appraisal 2 section question
		/// </summary>
		private Core.Sys.ABStatus GetValueFromMobileHomeAppr2(
			[NotNull] MobileHomeWorksheetDoc doc, 
			[NotNull] Core.Sys.ABPair filter)
		{
			if (filter.Answer.AllAnswers)
				return Core.Sys.ABStatus.WildcardNotSupported;

			// Section 2 answers the same AppraisalManual_1 question IDs as section 1 but reads the
			// Appr2 fields. The section was already chosen by the _2About check in
			// GetValueFromMobileHomeWorksheet, so these IDs alone do not tell the sections apart.
			switch ((ABID)_question.QuestionID)
			{
				case ABID.FloodForm_AppraisalManual_1_Dealer:
					_answer =  doc.Appr2Dealer;
					return Core.Sys.ABStatus.OK;

				case ABID.FloodForm_AppraisalManual_1Value:
					_answer =  doc.Appr2Value;
					return Core.Sys.ABStatus.OK;

				case ABID.FloodForm_AppraisalManual_1_ReplacementAvailable:
					_answer =  doc.Appr2ReplAvail;
					return Core.Sys.ABStatus.OK;

				case ABID.FloodForm_AppraisalManual_1_Make:
					_answer =  doc.Appr2MakeOfRepl;
					return Core.Sys.ABStatus.OK;

				default:
					return Core.Sys.ABStatus.NotHandled;
			}
		}

		/// <summary>
		/// Under the older flood form UI, the foundation is stored as text on the mobile home
		/// worksheet. Under the newer UI, the preliminary report's Foundation value is turned into
		/// text by FloodFormUtils.
		/// </summary>
		private string GetFoundationValueFromMobileHome()
		{
			// The worksheet is read from _estData here, not from the doc argument given to
			// GetValueFromMobileHomeWorksheet.
			var claimInfo = _estData.ClaimInfo;
			if (!claimInfo.UseNewFloodFormUI)
				return claimInfo.MobileHomeWorksheet.TypeFoundation;

			return FloodFormUtils.GetFoundationTypeString(claimInfo.PreliminaryRpt.Foundation, true);
		}

		/// <summary>
		/// Follows the same choice as the foundation helper: the worksheet's Manufacturer under the
		/// old UI, otherwise the Make of the preliminary report's building.
		/// </summary>
		private string GetManufacturerValueFromMobileHome()
		{
			var claimInfo = _estData.ClaimInfo;
			if (!claimInfo.UseNewFloodFormUI)
				return claimInfo.MobileHomeWorksheet.Manufacturer;

			return claimInfo.PreliminaryRpt.Building.Make;
		}

		/// <summary>
		/// The model comes from the worksheet under the old UI, otherwise from the preliminary
		/// report's building.
		/// </summary>
		private string GetModelValueFromMobileHome()
		{
			var claimInfo = _estData.ClaimInfo;
			if (!claimInfo.UseNewFloodFormUI)
				return claimInfo.MobileHomeWorksheet.Model;

			return claimInfo.PreliminaryRpt.Building.Model;
		}

		/// <summary>
		/// The serial number follows the same rule, using SerialNum on the worksheet or SerialNo on
		/// the preliminary report's building.
		/// </summary>
		private string GetSerialNoValueFromMobileHome()
		{
			var claimInfo = _estData.ClaimInfo;
			if (!claimInfo.UseNewFloodFormUI)
				return claimInfo.MobileHomeWorksheet.SerialNum;

			return claimInfo.PreliminaryRpt.Building.SerialNo;
		}

		#endregion

	}
}
