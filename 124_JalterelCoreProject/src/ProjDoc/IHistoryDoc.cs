using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The modification history of the document.
    /// </summary>
    public interface IHistoryDoc : ICollectionDoc<IModificationDoc>
    {
    }
}
