using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The labor supporting events of a transfer container.
    /// </summary>
    public interface ITransferLaborSupportingEventsDoc : ICollectionDoc<ITransferLaborSupportingEventDoc>
    {
    }
}
