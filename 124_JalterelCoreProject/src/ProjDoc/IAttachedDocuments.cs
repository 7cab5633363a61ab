using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The attached document list of the document.
    /// </summary>
    public interface IAttachedDocuments : ICollectionDoc<IAttachedDocument>
    {
    }
}
