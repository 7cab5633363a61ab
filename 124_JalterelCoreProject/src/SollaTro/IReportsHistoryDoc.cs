using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The reports history entry list of the document.
    /// </summary>
    public interface IReportsHistoryDoc : ICollectionDoc<IReportsHistoryEntryDoc>
    {
    }
}
