/*
 * An ICC adjuster report: community and official details, prior and current valuations with their
 * dates and bases, damage and payment amounts, flood zone and policy data, a provision choice, and
 * the mitigation options chosen.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IICCAdjusterReportDoc
    {
        /// <summary>
        /// ACVDamages and RCVDamages are stored side by side, and nothing here derives one from the
        /// other.
        /// </summary>
        double ACVDamages { get; set; }
        double AmountPaidUnderICC { get; set; }
        double BldgPayment { get; set; }
        string CommunityName { get; set; }
        double CurrentValByOfficial { get; set; }
        DateTime DateOfVal { get; set; }
        DateTime DateOfDeclaration { get; set; }
        DateTime DatePriorClaim { get; set; }
        DateTime DatePriorValuation { get; set; }
        string FloodZone { get; set; }
        double FullCostNotLimited { get; set; }
        string Insurer { get; set; }
        string LocalOfficial { get; set; }
        string LocalOfficialPhone { get; set; }        
        /// <summary>
        /// The six Mit flags are independent booleans, so more than one mitigation option can be
        /// marked at once.
        /// </summary>
        bool MitDemoElevFP { get; set; }
        bool MitDemolition { get; set; }
        bool MitElevation { get; set; }
        bool MitFloodProofing { get; set; }
        bool MitRelocElevFP { get; set; }
        bool MitRelocation { get; set; }
        bool NFIPACCRequirement { get; set; }
        string NewAddr { get; set; }
        string NewFloodRiskZone { get; set; }
        string OccupancyType { get; set; }
        string PolicyNumber { get; set; }
        string PriorValBasis { get; set; }
        ICCAdjusterProvisionEnum Provision { get; set; }
        double RCVDamages { get; set; }
        bool ToldByOfficial { get; set; }
        string ValBasis { get; set; }
        double ValOfStructPrior { get; set; }
    }
}
