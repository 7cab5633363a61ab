using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The transfer item list of the document.
    /// </summary>
    public interface ITransferItemsDoc : ICollectionDoc<ITransferItemDoc>
    {
    }
}
