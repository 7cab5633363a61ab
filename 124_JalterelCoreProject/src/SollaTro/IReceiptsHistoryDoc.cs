using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The receipts history entry list of the document.
    /// </summary>
    public interface IReceiptsHistoryDoc : ICollectionDoc<IReceiptsHistoryEntryDoc>
    {
    }
}
