using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The coverage print filter list of the document.
    /// </summary>
    public interface ICoveragePrintFilters : ICollectionDoc<ICoveragePrintFilter>
    {
    }
}
