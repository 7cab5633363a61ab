using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The transfer item assembly list of the document.
    /// </summary>
    public interface ITransferItemAssembliesDoc : ICollectionDoc<ITransferItemAssemblyDoc>
    {
    }
}
