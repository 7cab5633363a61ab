using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// The group receipts of the payment tracker, a group each.
    /// </summary>
    public interface IPTGroupReceiptsDoc : ICollectionDoc<IPTGroupReceiptGroupDoc>
    {
    }
}
