using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// The contents wks item list of the document.
    /// </summary>
    public interface IContentsWksItemsDoc : ICollectionDoc<IContentsWksItemDoc>
    {
    }
}
