/*
 * Copies a receipt info's ReceiptGuid, QuantityReplaced and PurchasePrice onto another receipt
 * info by direct assignment; no nested objects are involved.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ItemReceiptInfoDocExtensions
    {
        public static void CopyTo(this IItemReceiptInfoDoc source, IItemReceiptInfoDoc dest)
        {
            dest.ReceiptGuid = source.ReceiptGuid;
            dest.QuantityReplaced = source.QuantityReplaced;
            dest.PurchasePrice = source.PurchasePrice;
        }
    }
}
