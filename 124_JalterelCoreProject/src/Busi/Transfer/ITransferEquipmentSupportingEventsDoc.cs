using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The equipment supporting events of a transfer container.
    /// </summary>
    public interface ITransferEquipmentSupportingEventsDoc : ICollectionDoc<ITransferEquipmentSupportingEventDoc>
    {
    }
}
