using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
    /// <summary>
    /// The additional info history entry list of the document.
    /// </summary>
    public interface IAdditionalInfoHistoryDoc : ICollectionDoc<IAdditionalInfoHistoryEntryDoc>
    {
    }
}
