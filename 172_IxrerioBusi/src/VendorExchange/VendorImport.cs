/*
 * Supplies a new discount-aware importer on every access.
 */
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;

namespace Ixrerio.Busi.VendorExchange
{
    public static class VendorImport
    {
        public static ImportVendorXml DiscountableImporter
        {
            get
            {
                // A positive discount gets a real discounter; the cast gives both branches a
                // common type.
                return new VXImportAllowDiscount((importItem, transferItem) => importItem.Discount > 0 ? new DiscountableTransferItem(transferItem) : new NullDiscount() as IDiscountable);
            }
        }
    }
}
