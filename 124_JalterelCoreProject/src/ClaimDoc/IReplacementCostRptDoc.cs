/*
 * Holds replacement-cost report settings: DaysToFile with a FiledUnitsEnum, repair and deductible
 * amounts, agent address text, a disclaimer and inclusion flags.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface IReplacementCostRptDoc {
    int DaysToFile { get; set; }

    FiledUnitsEnum FiledUnits { get; set; }

    double FullRepair { get; set; }

    double Deductibles { get; set; }

    string PropertyType { get; set; }

    string AgentName { get; set; }

    string AgentStreet { get; set; }

    string AgentCSZ { get; set; }

    /// <summary>
    /// OldAgentStreet and OldAgentCSZ sit beside the current agent fields as a second address pair.
    /// </summary>
    string OldAgentStreet { get; set; }

    string OldAgentCSZ { get; set; }

    string Disclaimer { get; set; }

    bool IncludeOtherStructures { get; set; }
    
    bool AddlAmountInsurance { get; set; }

    bool IncludeContents { get; set; }
  }
}
