using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The narr item list of the document.
    /// </summary>
    public interface INarrItemsDoc : ICollectionDoc<INarrItemDoc>
    {
    }
}
