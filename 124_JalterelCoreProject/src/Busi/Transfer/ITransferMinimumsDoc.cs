using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The transfer minimum list of the document.
    /// </summary>
    public interface ITransferMinimumsDoc : ICollectionDoc<ITransferMinimumDoc>
    {
    }
}
