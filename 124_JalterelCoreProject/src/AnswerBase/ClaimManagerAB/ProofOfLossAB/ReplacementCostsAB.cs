/*
 * Answers the replacement-cost section of a proof-of-loss report from an estimate. The constructor
 * caches references to the report document, project type, coverage loss info, claim info and loss
 * info. The properties compute their values on each read from three sources: those references,
 * ProofOfLossUtils helpers, or FloodFormUtils totals over the coverage types that
 * FloodFormUtils.RC_GetCoverageTypes picks from the report. GetValue answers only a flat question
 * with no nested path. Several per-building and per-contents properties have no question ID there
 * and are read by direct property access.
 */
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB {
	public class ReplacementCostsAB : IAnswerBase {
		private EstDataBase _estData;
		private IReplacementCostRptDoc _replacementCostRptDoc;
		private ProjectType _projType;
		private ICovLossInfoDoc _covLossInfo;
		private IClaimInfoDoc _claimInfo;
		private ILossInfoDoc _lossInfo;

		public ReplacementCostsAB(EstDataBase estData) {
			_estData = estData;
			// These references are taken once. Members that read _estData.Estimate again, such as
			// ContentsBetterDepreciation and BuildingACVClaim, see later replacements of those
			// objects, while the cached fields do not.
			_replacementCostRptDoc = estData.Estimate.ClaimInfo.ReplacementCostRpt;
			_projType = estData.Estimate.Info.ProjType;
			_covLossInfo = estData.Estimate.Adm.CoverageLossInfo;
			_claimInfo = estData.Estimate.ClaimInfo;
			_lossInfo = _claimInfo.LossInfo;
		}

		/// <summary>
		/// An all-answers filter is declined first, and any question ID not listed below also gives
		/// NotHandled with a null answer.
		/// </summary>
		public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer) {
			answer = null;

			if ( filter.Answer.AllAnswers ) {
				return ABStatus.NotHandled;
			}

			// Any filter with a further pair is declined, because this answerer has no
			// sub-categories.
			if ( filter.Next == null ) {

				switch ( (ABID)question.QuestionID ) {
					case ABID.AGENCY:
						answer = Agency;
						return ABStatus.OK;
					case ABID.CSZ:
						answer = CSZ;
						return ABStatus.OK;
					case ABID.AGENT:
						answer = Agent;
						return ABStatus.OK;
					case ABID.PROPERTY_TYPE:
						answer = PropertyType;
						return ABStatus.OK;
					case ABID.AMOUNT:
						answer = Amount;
						return ABStatus.OK;
					case ABID.RCV:
						answer = RCV;
						return ABStatus.OK;
					case ABID.REPAIR:
						answer = Repair;
						return ABStatus.OK;
					case ABID.DEPREC:
						answer = BuildingDepreciation;
						return ABStatus.OK;
					case ABID.LOSS:
						answer = Loss;
						return ABStatus.OK;
					case ABID.DEDUCT:
						answer = Deduct;
						return ABStatus.OK;
					case ABID.ACV_CLAIM:
						answer = ACVClaim;
						return ABStatus.OK;
					case ABID.DAYS:
						answer = Days;
						return ABStatus.OK;
					case ABID.SUPP_CLAIM:
						answer = SuppClaim;
						return ABStatus.OK;
					case ABID.DISCLAIMER:
						answer = Disclaimer;
						return ABStatus.OK;
					case ABID.FILED_UNITS:
						answer = FiledUnits;
						return ABStatus.OK;
					case ABID.TOTAL_INS_AMT:
						answer = TotalInsuranceAmt;
						return ABStatus.OK;
					case ABID.TOTAL_VAL_RCV:
						answer = TotalValRCV;
						return ABStatus.OK;
					case ABID.TOTAL_RCL:
						answer = TotalRCL;
						return ABStatus.OK;
					case ABID.TOTAL_BETTER_DEPREC:
						answer = TotalBetterDepreciation;
						return ABStatus.OK;
					case ABID.TOTAL_ACV_LOSS:
						answer = TotalACVLoss;
						return ABStatus.OK;
					case ABID.TOTAL_DED_APPLIED:
						answer = TotalDeductibleApplied;
						return ABStatus.OK;
					case ABID.UPDATED_ACV_CLAIM:
						answer = UpdatedACVClaim;
						return ABStatus.OK;
				}
			}

			answer = null;
			return ABStatus.NotHandled;
		}

		public string Agency {
			get {
				// Joins street and city-state-zip with one space. A null part concatenates as
				// empty, so an empty street yields a leading space.
				return _replacementCostRptDoc.AgentStreet + " " + _replacementCostRptDoc.AgentCSZ;
			}
		}

		public string CSZ {
			get {
				return _replacementCostRptDoc.AgentCSZ;
			}
		}

		public string Agent {
			get {
				return _replacementCostRptDoc.AgentName;
			}
		}

		public string PropertyType {
			get {
				return _replacementCostRptDoc.PropertyType;
			}
		}

		public double Amount {
			get {
				return ProofOfLossUtils.BuildingInsuranceAmtOld(_estData);
			}
		}

		public double TotalInsuranceAmt {
			get {
				// Unlike the other FloodFormUtils totals here, this one passes true as the second
				// argument when choosing coverage types.
				return FloodFormUtils.RC_GetTotalInsuranceAmt(_estData, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc, true));
			}
		}

		public double BuildingInsuranceAmt {
			get {
				return ProofOfLossUtils.BuildingInsuranceAmtBetter(_estData);
			}
		}

		public double ContentsInsuranceAmt {
			get {
				return ProofOfLossUtils.ContentsInsuranceAmtBetter(_estData);
			}
		}

		/// <summary>
		/// BuildingAmount is an alias for Amount, the Old building insurance amount, while
		/// BuildingInsuranceAmt uses the Better variant.
		/// </summary>
		public double BuildingAmount {
			get {
				return Amount;
			}
		}

		public double ContentsAmount {
			get {
				return ProofOfLossUtils.ContentsInsuranceAmtOld(_estData);
			}
		}

		public double Repair {
			get {
				return _replacementCostRptDoc.FullRepair;
			}
		}

		public double ContentsDepreciation {
			get {
				return _lossInfo.Depreciation.Contents;
			}
		}

		public double Loss {
			get {
				// Uses the loss info's building depreciation directly, whereas ACVClaim subtracts
				// ProofOfLossUtils.BuildingDepreciationOld. Example: a full repair of 10000 less
				// 2500 depreciation gives 7500 before the AtLeastZero call.
				return SysMath.AtLeastZero(_replacementCostRptDoc.FullRepair - _lossInfo.Depreciation.Building);
			}
		}

		public double Deduct {
			get {
				return _replacementCostRptDoc.Deductibles;
			}
		}

		public double ACVClaim {
			get {
				// Example: repair 10000, building depreciation 2000 and deductibles 1000 give
				// 7000, which is then passed through AtLeastZero.
				return SysMath.AtLeastZero(Repair - BuildingDepreciation - Deduct);
			}
		}

		public int Days {
			get {
				return _replacementCostRptDoc.DaysToFile;
			}
		}

		public double SuppClaim {
			get {
				// With the new flood form UI, the supplemental claim comes from coverage loss
				// totals for the report's coverage types. Otherwise it is the stored building
				// recoverable depreciation, returned without the AtLeastZero call.
				if ( _estData.Estimate.ClaimInfo.UseNewFloodFormUI ) {
					CovBaseType[] filter = FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc);
					return SysMath.AtLeastZero(FloodFormUtils.RC_GetSuppClaimAmt(_covLossInfo, filter, _projType));
				}

				return _estData.Estimate.ClaimInfo.LossInfo.RecoverableDepreciation.Building;
			}
		}

		public string Disclaimer {
			get {
				// A non-empty report disclaimer takes precedence; a null or empty one falls back
				// to the project defaults disclaimer.
				if ( !string.IsNullOrEmpty(_replacementCostRptDoc.Disclaimer) ) {
					return _replacementCostRptDoc.Disclaimer;
				}

				return _estData.GetGeneralDataProvider().GetProjectDefaultsDoc().Disclaimer;
			}
		}

		public string FiledUnits {
			get {
				string units;
				// The helper fills units through its out parameter, and the result is returned
				// lower-cased.
				FloodFormUtils.FiledUnitsEnumToString(_replacementCostRptDoc.FiledUnits, out units, true);
				return units.ToLower();
			}
		}

		public double TotalValRCV {
			get {
				return FloodFormUtils.RC_GetFullReplacementCostAmt(_covLossInfo, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc), _projType);
			}
		}

		public double BuildingValRCV {
			get {
				return ProofOfLossUtils.BuildingReplacementCostValueBetter(_estData);
			}
		}

		/// <summary>
		/// RCV and BuildingRCV return the same Old value, while the ValRCV members use the Better
		/// ProofOfLossUtils variants.
		/// </summary>
		public double RCV {
			get {
				return ProofOfLossUtils.BuildingReplacementCostValueOld(_estData);
			}
		}

		public double BuildingRCV {
			get {
				return RCV;
			}
		}

		public double ContentsValRCV {
			get {
				return ProofOfLossUtils.ContentsReplacementCostValueBetter(_estData);
			}
		}

		public double ContentsRCV {
			get {
				return ProofOfLossUtils.ContentsReplacementCostValueOld(_estData);
			}

		}

		public double TotalRCL {
			get {
				return FloodFormUtils.RC_GetFullRepairAmt(_covLossInfo, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc), _projType);
			}
		}

		public double BuildingRCL {
			get {
				return ProofOfLossUtils.BuildingRepairCost(_estData);
			}
		}

		public double ContentsRCL {
			get {
				return ProofOfLossUtils.ContentsRepairCost(_estData);
			}
		}

		public double TotalBetterDepreciation {
			get {
				return FloodFormUtils.RC_GetDepreciationAmt(_covLossInfo, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc), _projType);
			}
		}

		public double BuildingBetterDepreciation {
			get {

				return ProofOfLossUtils.BuildingDepreciationBetter(_estData);
			}
		}

		public double BuildingDepreciation {
			get {
				return ProofOfLossUtils.BuildingDepreciationOld(_estData);
			}
		}

		public double ContentsBetterDepreciation {
			get {
				// Restricted to the Contents coverage type, unlike TotalBetterDepreciation, which
				// uses the types chosen from the report.
				return FloodFormUtils.RC_GetDepreciationAmt(_estData.Estimate.Adm.CoverageLossInfo, new CovBaseType[] { CovBaseType.Contents }, _estData.Estimate.Info.ProjType);
			}
		}

		public double TotalACVLoss {
			get {
				return FloodFormUtils.RC_GetACVLossAmt(_covLossInfo, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc), _projType);
			}
		}

		public double TotalDeductibleApplied {
			get {
				return FloodFormUtils.RC_GetDeductiblesAndExcessAmt(_covLossInfo, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc), _projType);
			}
		}

		public double BuildingDeductibleApplied {
			get {
				return ProofOfLossUtils.BuildingDeductibleApplied(_estData);
			}
		}

		public double ContentsDeductibleApplied {
			get {
				return ProofOfLossUtils.ContentsDeductibleApplied(_estData);
			}
		}

		public double UpdatedACVClaim {
			get {
				// Uses the same coverage types and project type as the other totals, so
				// TOTAL_ACV_LOSS, TOTAL_DED_APPLIED and this answer all describe one coverage
				// selection.
				return FloodFormUtils.RC_GetACVClaimAmt(_covLossInfo, FloodFormUtils.RC_GetCoverageTypes(_replacementCostRptDoc), _projType);
			}
		}

		public double BuildingACVClaim {
			get {
				// IncludeOtherStructures widens the coverage list from Structural alone to
				// Structural plus OtherStructures, so the claim total covers both.
				return FloodFormUtils.RC_GetACVClaimAmt(_estData.Estimate.Adm.CoverageLossInfo,
					(_replacementCostRptDoc.IncludeOtherStructures) ? new CovBaseType[] { CovBaseType.Structural, CovBaseType.OtherStructures } : new CovBaseType[] { CovBaseType.Structural },
				_estData.Estimate.Info.ProjType);
			}
		}

		public double ContentsACVClaim {
			get {
				return FloodFormUtils.RC_GetACVClaimAmt(_estData.Estimate.Adm.CoverageLossInfo, new CovBaseType[] { CovBaseType.Contents }, _estData.Estimate.Info.ProjType);
			}
		}

		public double BuildingNetClaim {
			get {
				return ProofOfLossUtils.BuildingNetClaim(_estData);
			}
		}

		public double ContentsNetClaim {
			get {
				return ProofOfLossUtils.ContentsNetClaim(_estData);
			}
		}

	}
}
