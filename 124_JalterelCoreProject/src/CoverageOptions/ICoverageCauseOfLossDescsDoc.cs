using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.CoverageOptions
{
    /// <summary>
    /// The coverage cause of loss desc list of the document.
    /// </summary>
    public interface ICoverageCauseOfLossDescsDoc : ICollectionDoc<ICoverageCauseOfLossDescDoc>
    {
    }
}
