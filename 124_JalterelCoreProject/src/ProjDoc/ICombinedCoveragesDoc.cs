using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The combined coverage list of the document.
    /// </summary>
    public interface ICombinedCoveragesDoc : ICollectionDoc<ICombinedCoverageDoc>
    {
    }
}
