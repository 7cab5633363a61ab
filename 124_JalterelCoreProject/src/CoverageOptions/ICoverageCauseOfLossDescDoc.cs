/*
 * Cause-of-loss code and description with a collection of ILanguageDescription entries.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions {
  public interface ICoverageCauseOfLossDescDoc : ICollectionDoc<ILanguageDescription> {
    string Code { get; set; }
    
    string Desc { get; set; }
  }
}
