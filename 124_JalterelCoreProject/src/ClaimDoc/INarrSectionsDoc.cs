using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The narr section list of the document.
    /// </summary>
    public interface INarrSectionsDoc : ICollectionDoc<INarrSectionDoc>
    {
    }
}
