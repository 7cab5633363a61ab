using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The equipment components of a transfer container.
    /// </summary>
    public interface ITransferEquipmentComponentsDoc : ICollectionDoc<ITransferEquipmentComponentDoc>
    {
    }
}
