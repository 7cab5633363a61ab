/*
 * One narrative line: description with estimated loss, insurance and amount paid figures.
 */
namespace Jalterel.Core.Project.ClaimDoc {
  public interface INarrItemDoc {
    double AmountPaid { get; set; }

    string Description { get; set; }

    double EstimatedLoss { get; set; }
    
    double Insurance { get; set; }
  }
}
