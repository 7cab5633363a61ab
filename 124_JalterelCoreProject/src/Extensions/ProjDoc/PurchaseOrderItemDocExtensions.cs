using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Purchase Order Item Doc Extensions
    /// </summary>
    public static class PurchaseOrderItemDocExtensions
    {
        /// <summary>
        /// Copies the Source Doc to the Destination Doc
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Document to be written to</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc source, Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc dest)
        {
            // ID is copied too, so FindByID on the destination finds the copied line under the
            // source's ID.
            dest.ID = source.ID;
            dest.Quantity = source.Quantity;
            dest.Unit = source.Unit;
            dest.Description = source.Description;
            dest.SKUNumber = source.SKUNumber;
            dest.Price = source.Price;
            // Comment is copied but is not part of Compare, so two lines differing only in comment
            // count as equal.
            dest.Comment = source.Comment;
        }

        /// <summary>
        /// Compares the SourceDoc to The DocToCompareTo
        /// </summary>
        /// <param name="lValDoc">Doc 1</param>
        /// <param name="peer">The Doc To Compare To</param>
        /// <returns>true if equal, false if not equal.</returns>
        public static bool Compare(this Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc lValDoc, Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc peer)
        {
            // Quantity and Price use CompareDoubles, not ==, so tiny floating differences still
            // match.
            return peer.ID == lValDoc.ID &&
                   SysMath.CompareDoubles(peer.Quantity, lValDoc.Quantity) == 0 &&
                   peer.Unit == lValDoc.Unit &&
                   peer.Description == lValDoc.Description &&
                   peer.SKUNumber == lValDoc.SKUNumber &&
                   SysMath.CompareDoubles(peer.Price, lValDoc.Price) == 0;
        }
    }
}
