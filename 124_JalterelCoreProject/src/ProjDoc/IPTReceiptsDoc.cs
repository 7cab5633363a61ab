using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The receipts of a payment tracker item activity.
    /// </summary>
    public interface IPTReceiptsDoc : ICollectionDoc<IPTReceiptDoc>
    {
    }
}
