/*
 * Keeps a purchase order item list free of matching entries: an item is appended only when no
 * existing entry matches it under the field-by-field Compare.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PurchaseOrderItemsExtensions
    {
        public static void AddIfNotExist(this IPurchaseOrderItems parent, IPurchaseOrderItemDoc newChild)
        {
            if (!parent.Contains(newChild))
            {
                parent.Items.Add(newChild);
            }
        }

        public static bool Contains(this IPurchaseOrderItems parent, IPurchaseOrderItemDoc doc)
        {
            // The match is by field values, not by reference.
            return parent.Items.Any(doc.Compare);
        }
    }
}
