using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The sum item list of the document.
    /// </summary>
    public interface ISumItemsDoc : ICollectionDoc<ISumItemDoc>
    {
    }
}
