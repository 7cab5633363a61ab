using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    /// <summary>
    /// The document merge list list of the document.
    /// </summary>
    public interface IDocumentMergeListsDoc : ICollectionDoc<IDocumentMergeListDoc>
    {
    }
}
