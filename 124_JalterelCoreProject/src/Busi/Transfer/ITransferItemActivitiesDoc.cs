using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi.Transfer
{
    /// <summary>
    /// The transfer item activity list of the document.
    /// </summary>
    public interface ITransferItemActivitiesDoc : ICollectionDoc<ITransferItemActivityDoc>
    {
    }
}
