/*
 * Answers report questions about an ICC adjuster report by reading the claim's ICCAdjusterReport
 * document, which the constructor takes from the estimate data. GetValue turns a question ID into
 * one read-only property and passes its value back through the out parameter. Most properties
 * return a document field unchanged. OccupancyType instead chooses between the preliminary report
 * and the adjuster report, and SubstantialDamage and RepetitiveLoss are derived from the Provision
 * value. Filters that ask for all answers are declined before any lookup, and the filter is not
 * examined further.
 */
using System;

using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    /// <summary>
    /// Implements IAnswerBase over a single estimate's data. The properties read through the
    /// document reference stored at construction; OccupancyType is the exception and reads
    /// ClaimInfo again on each access.
    /// </summary>
    public class ICCAdjusterReportAB : IAnswerBase
    {
        #region Private Members

        /// <summary>
        /// Estimate data kept so the occupancy lookup can reach ClaimInfo, and through it the
        /// preliminary report, on every call.
        /// </summary>
        private EstDataBase _estData;
        /// <summary>
        /// Adjuster report document that every property except OccupancyType reads from. It is
        /// fetched once in the constructor rather than per question.
        /// </summary>
        private IICCAdjusterReportDoc _iccAdjusterReportDoc;

        #endregion

        #region Ctor

        /// <summary>
        /// If Estimate or ClaimInfo is null, the dereference on the report line throws here at
        /// construction, before any question is asked.
        /// </summary>
        public ICCAdjusterReportAB(EstDataBase estData)
        {
            _estData = estData;
            _iccAdjusterReportDoc = _estData.Estimate.ClaimInfo.ICCAdjusterReport;
        }

        #endregion

        #region IAnswerBase members

        /// <summary>
        /// Returns OK with the boxed property value for a known ID. A request for all answers gives
        /// NotHandled, and an ID with no case gives NotFound; in both of those cases answer stays
        /// null. Doubles, DateTimes, bools and the provision enum come back boxed, so a caller must
        /// unbox to the matching type.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // Assigned first so that every return path, including the early NotHandled one, leaves
            // the out parameter set.
            answer = null;

            ABStatus status = ABStatus.OK;

            // Only the filter's AllAnswers flag is consulted; no other part of the filter affects
            // the result.
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            switch ((ABID)question.QuestionID)
            {
                case ABID.ACV_DAMAGES:
                    answer = this.ACVDamages;
                    break;
                case ABID.AMOUNT_PAID_UNDER_ICC:
                    answer = this.AmountPaidUnderICC;
                    break;
                case ABID.BLDG_PAYMENT:
                    answer = this.BuildingPayment;
                    break;
                case ABID.COMMUNITY_NAME:
                    answer = this.CommunityName;
                    break;
                case ABID.CURRENT_VAL_BY_OFFICIAL:
                    answer = this.CurrentValByOfficial;
                    break;
                case ABID.DATE_OF_DECLARATION:
                    answer = this.DateOfDeclaration;
                    break;
                case ABID.DATE_OF_VAL:
                    answer = this.DateOfVal;
                    break;
                case ABID.DATE_PRIOR_CLAIM:
                    answer = this.DatePriorClaim;
                    break;
                // The FOOD_ZONE ID is the one that yields the report's FloodZone string.
                case ABID.FOOD_ZONE:
                    answer = this.FloodZone;
                    break;
                case ABID.FULL_COST_NOT_LIMITED:
                    answer = this.FullCostNotLimited;
                    break;
                case ABID.INSURER:
                    answer = this.Insurer;
                    break;
                case ABID.LOCAL_OFFICIAL:
                    answer = this.LocalOfficial;
                    break;
                case ABID.LOCAL_OFFICIAL_PHONE:
                    answer = this.LocalOfficialPhone;
                    break;
                // The six Mit* cases each return a bool flag stored on the report document.
                case ABID.MIT_DEMO_ELEV_FP:
                    answer = this.MitDemoElevFP;
                    break;
                case ABID.MIT_DEMOLITION:
                    answer = this.MitDemolition;
                    break;
                case ABID.MIT_ELEVATION:
                    answer = this.MitElevation;
                    break;
                case ABID.MIT_FLOODPROOFING:
                    answer = this.MitFloodProofing;
                    break;
                case ABID.MIT_RELOC_ELEV_FP:
                    answer = this.MitRelocElevFP;
                    break;
                case ABID.MIT_RELOCATION:
                    answer = this.MitRelocation;
                    break;
                case ABID.NFIPACC_REQUIREMENT:
                    answer = this.NFIPACCRequirement;
                    break;
                case ABID.NEW_ADDR:
                    answer = this.NewAddress;
                    break;
                case ABID.NEW_FLOOD_RISK_ZONE:
                    answer = this.NewFloodRiskZone;
                    break;
                case ABID.OCCUPANCY_TYPE:
                    answer = this.OccupancyType;
                    break;
                case ABID.POLICY_NUMBER:
                    answer = this.PolicyNumber;
                    break;
                case ABID.PRIOR_VAL_BASIS:
                    answer = this.PriorValBasis;
                    break;
                // ICC_PROVISION returns the enum value itself. SUBSTANTIAL_DAMAGE and
                // REPETITIVE_LOSS further down return bools compared against the same Provision
                // field.
                case ABID.ICC_PROVISION:
                    answer = this.ICCProvision;
                    break;
                case ABID.RCV_DAMAGES:
                    answer = this.RCVDamages;
                    break;
                case ABID.TOLD_BY_OFFICIAL:
                    answer = this.ToldByOfficial;
                    break;
                case ABID.VAL_BASIS:
                    answer = this.ValBasis;
                    break;
                case ABID.VAL_OF_STRUCT_PRIOR:
                    answer = this.ValOfStructPrior;
                    break;
                case ABID.SUBSTANTIAL_DAMAGE:
                    answer = this.SubstantialDamage;
                    break;
                case ABID.REPETITIVE_LOSS:
                    answer = this.RepetitiveLoss;
                    break;
                case ABID.DATE_PRIOR_VALUATION:
                    answer = this.DatePriorValuation;
                    break;
                // Status becomes NotFound, and answer keeps the null set at the top.
                default:
                    status = ABStatus.NotFound;
                    break;
            }
            return status;
        }

        /// <summary>
        /// Picks the occupancy source from the claim's UseNewFloodFormUI flag. When the flag is
        /// set, the preliminary report's building occupancy enum is converted to a string by
        /// FloodFormUtils. Otherwise the adjuster report's stored OccupancyType text is returned as
        /// it is. ClaimInfo is read again on each call instead of going through the cached report
        /// field.
        /// </summary>
        private string GetOccupancyValueFromICCAdjusterRpt()
        {
            IClaimInfoDoc claimInfo = _estData.Estimate.ClaimInfo;
            string occupancy;
            if (claimInfo.UseNewFloodFormUI)
                Accumulation.FloodFormUtils.OccupancyEnumToString(claimInfo.PreliminaryRpt.Building.Occupancy, out occupancy);
            else
                occupancy = claimInfo.ICCAdjusterReport.OccupancyType;
            return occupancy;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The money amounts below pass straight through from the report document, with no rounding
        /// or defaulting in this class.
        /// </summary>
        public double ACVDamages
        {
            get { return _iccAdjusterReportDoc.ACVDamages;  }
        }

        public double AmountPaidUnderICC
        {
            get { return _iccAdjusterReportDoc.AmountPaidUnderICC; }
        }

        public double BuildingPayment
        {
            get { return _iccAdjusterReportDoc.BldgPayment ; }
        }

        public double CurrentValByOfficial
        {
            get { return _iccAdjusterReportDoc.CurrentValByOfficial; }
        }

        public double FullCostNotLimited
        {
            get { return _iccAdjusterReportDoc.FullCostNotLimited; }
        }

        public double RCVDamages
        {
            get { return _iccAdjusterReportDoc.RCVDamages; }
        }

        public double ValOfStructPrior
        {
            get { return _iccAdjusterReportDoc.ValOfStructPrior; }
        }

        /// <summary>
        /// Dates are returned as the DateTime values the document holds.
        /// </summary>
        public DateTime DateOfDeclaration
        {
            get { return _iccAdjusterReportDoc.DateOfDeclaration; }
        }

        public DateTime DateOfVal
        {
            get { return _iccAdjusterReportDoc.DateOfVal; }
        }

        public DateTime DatePriorClaim
        {
            get { return _iccAdjusterReportDoc.DatePriorClaim; }
        }

        public DateTime DatePriorValuation
        {
            get { return _iccAdjusterReportDoc.DatePriorValuation; }
        }

        public ICCAdjusterProvisionEnum ICCProvision
        {
            get { return _iccAdjusterReportDoc.Provision; }
        }

        public string CommunityName
        {
            get { return _iccAdjusterReportDoc.CommunityName; }
        }

        public string FloodZone
        {
            get { return _iccAdjusterReportDoc.FloodZone; }
        }

        public string Insurer
        {
            get { return _iccAdjusterReportDoc.Insurer; }
        }

        public string LocalOfficial
        {
            get { return _iccAdjusterReportDoc.LocalOfficial; }
        }

        public string LocalOfficialPhone
        {
            get { return _iccAdjusterReportDoc.LocalOfficialPhone; }
        }

        public string NewAddress
        {
            get { return _iccAdjusterReportDoc.NewAddr; }
        }

        public string NewFloodRiskZone
        {
            get { return _iccAdjusterReportDoc.NewFloodRiskZone; }
        }

        /// <summary>
        /// Unlike the other string properties, this one depends on UseNewFloodFormUI; the private
        /// lookup above does the choosing.
        /// </summary>
        public string OccupancyType
        {
            get { return GetOccupancyValueFromICCAdjusterRpt(); }
        }

        public string PolicyNumber
        {
            get { return _iccAdjusterReportDoc.PolicyNumber; }
        }

        public string PriorValBasis
        {
            get { return _iccAdjusterReportDoc.PriorValBasis; }
        }

        public string ValBasis
        {
            get { return _iccAdjusterReportDoc.ValBasis; }
        }

        public bool MitDemoElevFP
        {
            get { return _iccAdjusterReportDoc.MitDemoElevFP; }
        }

        public bool MitDemolition
        {
            get { return _iccAdjusterReportDoc.MitDemolition; }
        }

        public bool MitElevation
        {
            get { return _iccAdjusterReportDoc.MitElevation; }
        }

        public bool MitFloodProofing
        {
            get { return _iccAdjusterReportDoc.MitFloodProofing; }
        }

        public bool MitRelocElevFP
        {
            get { return _iccAdjusterReportDoc.MitRelocElevFP; }
        }

        public bool MitRelocation
        {
            get { return _iccAdjusterReportDoc.MitRelocation; }
        }

        public bool NFIPACCRequirement
        {
            get { return _iccAdjusterReportDoc.NFIPACCRequirement; }
        }

        public bool ToldByOfficial
        {
            get { return _iccAdjusterReportDoc.ToldByOfficial; }
        }

        /// <summary>
        /// True only when Provision equals SubstantialDamage; any other provision value gives
        /// false.
        /// </summary>
        public bool SubstantialDamage
        {
            get { return _iccAdjusterReportDoc.Provision == ICCAdjusterProvisionEnum.SubstantialDamage; }
        }

        /// <summary>
        /// True only when Provision equals RepetitiveLoss, compared against the same field as
        /// SubstantialDamage.
        /// </summary>
        public bool RepetitiveLoss
        {
            get { return _iccAdjusterReportDoc.Provision == ICCAdjusterProvisionEnum.RepetitiveLoss; }
        }

        #endregion
    }
}
