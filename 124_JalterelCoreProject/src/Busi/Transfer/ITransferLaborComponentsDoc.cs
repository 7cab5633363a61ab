using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The labor components of a transfer container.
    /// </summary>
    public interface ITransferLaborComponentsDoc : ICollectionDoc<ITransferLaborComponentDoc>
    {
    }
}
