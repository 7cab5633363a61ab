/*
 * Copies an ICC adjuster report field by field. All its values are flat, covering damages and
 * payments, community and local official, valuation and declaration dates, flood zones, mitigation
 * choices, policy and occupancy details. None goes through a nested CopyTo.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ICCAdjusterReportDocExtensions
    {
        public static void CopyTo(this IICCAdjusterReportDoc source, IICCAdjusterReportDoc dest)
        {
            // Only the listed properties reach dest; any property later added to
            // IICCAdjusterReportDoc stays at dest's previous value until it is added here.
            dest.ACVDamages = source.ACVDamages;
            dest.AmountPaidUnderICC = source.AmountPaidUnderICC;
            dest.BldgPayment = source.BldgPayment;
            dest.CommunityName = source.CommunityName;
            dest.CurrentValByOfficial = source.CurrentValByOfficial;
            dest.DateOfVal = source.DateOfVal;
            dest.DateOfDeclaration = source.DateOfDeclaration;
            dest.DatePriorClaim = source.DatePriorClaim;
            dest.DatePriorValuation = source.DatePriorValuation;
            dest.FloodZone = source.FloodZone;
            dest.FullCostNotLimited = source.FullCostNotLimited;
            dest.Insurer = source.Insurer;
            dest.LocalOfficial = source.LocalOfficial;
            dest.LocalOfficialPhone = source.LocalOfficialPhone;
            // The six mitigation flags from MitDemoElevFP through MitRelocation are copied one by
            // one; a new mitigation option needs its own line.
            dest.MitDemoElevFP = source.MitDemoElevFP;
            dest.MitDemolition = source.MitDemolition;
            dest.MitElevation = source.MitElevation;
            dest.MitFloodProofing = source.MitFloodProofing;
            dest.MitRelocElevFP = source.MitRelocElevFP;
            dest.MitRelocation = source.MitRelocation;
            dest.NFIPACCRequirement = source.NFIPACCRequirement;
            dest.NewAddr = source.NewAddr;
            dest.NewFloodRiskZone = source.NewFloodRiskZone;
            dest.OccupancyType = source.OccupancyType;
            dest.PolicyNumber = source.PolicyNumber;
            dest.PriorValBasis = source.PriorValBasis;
            dest.Provision = source.Provision;
            dest.RCVDamages = source.RCVDamages;
            dest.ToldByOfficial = source.ToldByOfficial;
            dest.ValBasis = source.ValBasis;
            dest.ValOfStructPrior = source.ValOfStructPrior;
        }
    }
}
