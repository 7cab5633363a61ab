using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The minimum list of the document.
    /// </summary>
    public interface IMinimumsDoc : ICollectionDoc<IMinimumDoc>
    {
    }
}
