/*
 * A collection of ISOLItemDoc rows with coverage and coinsurance labels and a ValidCoverage flag.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc {

  public interface IStatementOfLossDoc : ICollectionDoc<ISOLItemDoc> {
    string CoverageLabel { get; set; }
    
    string CoinsLabel { get; set; }

    bool ValidCoverage { get; set; }
  }
}
