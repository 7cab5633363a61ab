using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The material components of a transfer container.
    /// </summary>
    public interface ITransferMaterialComponentsDoc : ICollectionDoc<ITransferMaterialComponentDoc>
    {
    }
}
