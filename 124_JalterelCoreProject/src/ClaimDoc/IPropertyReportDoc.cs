/*
 * Holds the fields of a property report: enclosure checkboxes, a photo count,
 * coverage-verification flags, analysis and cause text, adjustment, subrogation and salvage
 * sections, follow-up notes, a report number and a total reserve.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IPropertyReportDoc {
    bool EnclosedProofOfLoss { get; set; }

    bool EnclosedStatementOfInsured { get; set; }

    bool EnclosedContentsInventory { get; set; }

    bool EnclosedDetailedEstimate { get; set; }

    bool EnclosedDiagrams { get; set; }

    bool EnclosedRepCostForm { get; set; }

    bool EnclosedValuation { get; set; }

    bool EnclosedISOCS { get; set; }

    bool EnclosedPublicRecords { get; set; }

    /// <summary>
    /// EnclosedOther1 and EnclosedOther2 each pair with a Desc string; flag and description are set
    /// separately.
    /// </summary>
    bool EnclosedOther1 { get; set; }

    bool EnclosedOther2 { get; set; }

    string EnclosedOther1Desc { get; set; }

    string EnclosedOther2Desc { get; set; }

    int NumPhotos { get; set; }

    bool CoverageVerifiedInsuredPolicy { get; set; }

    bool CoverageVerifiedAgentAdvice { get; set; }

    bool CoverageVerfiedCompanyAdvice { get; set; }

    string CovAnalysis { get; set; }

    string CauseDesc { get; set; }

    string DescRisk { get; set; }

    bool AdjustmentWorksheetAttached { get; set; }

    /// <summary>
    /// AdjustmentPerAdjuster and AdjustmentPerInv are separate booleans, so the interface does not
    /// make them exclusive.
    /// </summary>
    bool AdjustmentPerAdjuster { get; set; }

    bool AdjustmentPerInv { get; set; }

    string AdjustmentDesc { get; set; }

    /// <summary>
    /// Subrogation, Salvage and AgentContacted each pair a flag with a description string in the
    /// same way.
    /// </summary>
    bool Subrogation { get; set; }

    string SubrogationDesc { get; set; }

    bool Salvage { get; set; }

    string SalvageDesc { get; set; }

    string ToBeDone { get; set; }

    bool AgentContacted { get; set; }

    string AgentContactedDesc { get; set; }

    string AdditionalComments { get; set; }

    string ReportNumber { get; set; }

    double TotalReserve { get; set; }
  }
}
