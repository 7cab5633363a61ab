/*
 * One worksheet line: quantity, repair cost, depreciation, and wind and flood loss as separate
 * doubles.
 */
namespace Jalterel.Core.Project.ClaimDoc {

  public interface IWksItemDoc {
    double Depreciation { get; set; }

    string Description { get; set; }
    
    double FloodLoss { get; set; }
    
    int Quantity { get; set; }
    
    double RepairCost { get; set; }

    double WindLoss { get; set; }
  }
}
