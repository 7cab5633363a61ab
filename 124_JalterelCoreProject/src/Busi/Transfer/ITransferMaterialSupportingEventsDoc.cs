using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The material supporting events of a transfer container.
    /// </summary>
    public interface ITransferMaterialSupportingEventsDoc : ICollectionDoc<ITransferMaterialSupportingEventDoc>
    {
    }
}
