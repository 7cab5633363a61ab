/*
 * Copies a property report onto another record field by field. It covers the enclosure checklist,
 * coverage verification, cause and risk descriptions, adjustment, subrogation and salvage details,
 * agent contact, report number and total reserve. Each yes/no item travels with its description
 * field, so the pair stays consistent on dest.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class PropertyReportDocExtensions
    {
        public static void CopyTo(this IPropertyReportDoc source, IPropertyReportDoc dest)
        {
            // Enclosure flags, including the two other slots whose descriptions follow, mark what
            // accompanies the report.
            dest.EnclosedProofOfLoss = source.EnclosedProofOfLoss;
            dest.EnclosedStatementOfInsured = source.EnclosedStatementOfInsured;
            dest.EnclosedContentsInventory = source.EnclosedContentsInventory;
            dest.EnclosedDetailedEstimate = source.EnclosedDetailedEstimate;
            dest.EnclosedDiagrams = source.EnclosedDiagrams;
            dest.EnclosedRepCostForm = source.EnclosedRepCostForm;
            dest.EnclosedValuation = source.EnclosedValuation;
            dest.EnclosedISOCS = source.EnclosedISOCS;
            dest.EnclosedPublicRecords = source.EnclosedPublicRecords;
            dest.EnclosedOther1 = source.EnclosedOther1;
            dest.EnclosedOther2 = source.EnclosedOther2;
            dest.EnclosedOther1Desc = source.EnclosedOther1Desc;
            dest.EnclosedOther2Desc = source.EnclosedOther2Desc;
            dest.NumPhotos = source.NumPhotos;
            // Coverage may be verified from the insured's policy, from agent advice or from
            // company advice, and each is copied as its own flag.
            dest.CoverageVerifiedInsuredPolicy = source.CoverageVerifiedInsuredPolicy;
            dest.CoverageVerifiedAgentAdvice = source.CoverageVerifiedAgentAdvice;
            dest.CoverageVerfiedCompanyAdvice = source.CoverageVerfiedCompanyAdvice;
            dest.CovAnalysis = source.CovAnalysis;
            dest.CauseDesc = source.CauseDesc;
            dest.DescRisk = source.DescRisk;
            // Adjustment basis flags come before the adjustment description, and subrogation and
            // salvage below follow the same flag-then-description pattern.
            dest.AdjustmentWorksheetAttached = source.AdjustmentWorksheetAttached;
            dest.AdjustmentPerAdjuster = source.AdjustmentPerAdjuster;
            dest.AdjustmentPerInv = source.AdjustmentPerInv;
            dest.AdjustmentDesc = source.AdjustmentDesc;
            dest.Subrogation = source.Subrogation;
            dest.SubrogationDesc = source.SubrogationDesc;
            dest.Salvage = source.Salvage;
            dest.SalvageDesc = source.SalvageDesc;
            dest.ToBeDone = source.ToBeDone;
            dest.AgentContacted = source.AgentContacted;
            dest.AgentContactedDesc = source.AgentContactedDesc;
            dest.AdditionalComments = source.AdditionalComments;
            // Report number and total reserve are copied as stored, and nothing here recomputes
            // the reserve.
            dest.ReportNumber = source.ReportNumber;
            dest.TotalReserve = source.TotalReserve;
        }
    }
}
