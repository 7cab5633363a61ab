using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The document list of the document.
    /// </summary>
    public interface IDocumentsDoc : ICollectionDoc<IDocumentDoc>
    {
    }
}
