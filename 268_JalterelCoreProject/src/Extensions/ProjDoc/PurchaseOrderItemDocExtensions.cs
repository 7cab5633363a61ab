/*
 * Decides whether two purchase order items match field by field; Contains in the items extensions
 * uses this as its duplicate check.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PurchaseOrderItemDocExtensions
    {
        public static bool Compare(this IPurchaseOrderItemDoc lValDoc, IPurchaseOrderItemDoc peer)
        {
            // Quantity and Price go through SysMath.CompareDoubles instead of ==, while ID, Unit,
            // Description and SKUNumber must be exactly equal.
            return peer.ID == lValDoc.ID
                   && SysMath.CompareDoubles(peer.Quantity,lValDoc.Quantity) == 0
                   && peer.Unit == lValDoc.Unit
                   && peer.Description == lValDoc.Description
                   && peer.SKUNumber == lValDoc.SKUNumber
                   && SysMath.CompareDoubles(peer.Price,lValDoc.Price) == 0;
        }
    }
}
