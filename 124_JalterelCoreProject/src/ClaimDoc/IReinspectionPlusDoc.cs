/*
 * Records a reinspection checklist: contractor details, a run of YesNoUnsetEnum answers paired
 * with explanation strings, enclosure flags and invoice figures.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IReinspectionPlusDoc {
    string ContractorName { get; set; }

    string WhoSelectedContractor { get; set; }

    /// <summary>
    /// Most YesNoUnsetEnum answers have a matching Expl string set on its own; ValueAtRisk has
    /// none.
    /// </summary>
    YesNoUnsetEnum RepairsCompleted { get; set; }

    string RepairsCompletedExpl { get; set; }

    YesNoUnsetEnum InsuredRepairs { get; set; }

    string InsuredRepairsExpl { get; set; }

    /// <summary>
    /// PercentCompleted is a double with no declared range, so the scale it uses is up to the
    /// implementer.
    /// </summary>
    double PercentCompleted { get; set; }

    string PercentCompletedExpl { get; set; }

    YesNoUnsetEnum ScopeRepairs { get; set; }

    string ScopeRepairsExpl { get; set; }

    YesNoUnsetEnum RepairsNecessary { get; set; }

    string RepairsNecessaryExpl { get; set; }

    YesNoUnsetEnum RoomDimensions { get; set; }

    string RoomDimensionsExpl { get; set; }

    YesNoUnsetEnum MaterialQuality { get; set; }

    string MaterialQualityExpl { get; set; }

    YesNoUnsetEnum ProperPrices { get; set; }

    string ProperPricesExpl { get; set; }

    YesNoUnsetEnum InsuredSatisfaction { get; set; }

    string InsuredSatisfactionExpl { get; set; }

    string SalvageSubrogation { get; set; }

    YesNoUnsetEnum ValueAtRisk { get; set; }

    YesNoUnsetEnum CalculationAccurate { get; set; }

    string CalculationAccurateExpl { get; set; }

    bool EnclosedPhotos { get; set; }

    bool EnclosedContSupplements { get; set; }

    bool EnclosedServiceInvoice { get; set; }

    bool EnclosedValuation { get; set; }
    
    /// <summary>
    /// ContractorsInvoiceTotal, PropertyDamaged, InvoiceAdjustments and Deductible are independent
    /// doubles; no total is derived here.
    /// </summary>
    double ContractorsInvoiceTotal { get; set; }
    
    double PropertyDamaged { get; set; }
    
    double InvoiceAdjustments { get; set; }
    
    /// <summary>
    /// InspectionCompleted is text, not a bool or date.
    /// </summary>
    string InspectionCompleted { get; set; }
    
    double Deductible { get; set; }
  }
}
