using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Purchase Order Item Extensions
    /// </summary>
    public static class PurchaseOrderItemsExtensions
    {
        /// <summary>
        /// Copies the Source Documents items to the Destination. Note this will clear the target items, create new Items
        /// copy the data into the cleared items. The Source must be of the same type as the Destination.
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Doc to write to.</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IPurchaseOrderItems source, Jalterel.Core.Project.ProjDoc.IPurchaseOrderItems dest)
        {
            // Rebuilds with destination-created items; a source line is never added to the
            // destination directly.
            dest.Items.Clear();
            foreach (Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc parentDoc in source.Items)
            {
                Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc child = dest.CreateItem();
                PurchaseOrderItemDocExtensions.CopyTo(parentDoc, child);
                dest.Items.Add(child);
            }
        }

        /// <summary>
        /// Extension to the 'ADD'function To add if not already exists
        /// </summary>
        /// <param name="parent">The Parent Doc</param>
        /// <param name="newChild">The New child being added</param>
        public static void AddIfNotExist(this Jalterel.Core.Project.ProjDoc.IPurchaseOrderItems parent, Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc newChild)
        {
            // Duplicates are judged by Compare, not by reference or ID alone, so a line matching
            // on ID, quantity, unit, description, SKU and price is not added again even if its
            // comment differs.
            if (!parent.Contains(newChild))
            {
                parent.Items.Add(newChild);
            }
        }

        /// <summary>
        /// Determines whether the parent contains the child.
        /// </summary>
        /// <param name="parent">The Parent writable documentation</param>
        /// <param name="doc">The Documentation being searched for</param>
        /// <returns>true or false (boolean value) if the base document contians the searched for document.</returns>
        public static bool Contains(this Jalterel.Core.Project.ProjDoc.IPurchaseOrderItems parent, Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc doc)
        {
            // Linear scan with the Compare rules; the comment field is ignored.
            return parent.Items.Any(doc.Compare);
        }

        /// <summary>
        /// Finds the specified item by ID.
        /// </summary>
        /// <param name="parent">Its the same parent doc found in the normal item.</param>
        /// <param name="id">The identity of the item being searched for.</param>
        /// <returns>Returns a IPurchaseOrderItemDoc object.</returns>
        public static Jalterel.Core.Project.ProjDoc.IPurchaseOrderItemDoc FindByID(this Jalterel.Core.Project.ProjDoc.IPurchaseOrderItems parent, int id)
        {
            // Returns the first match or null; IDs are not checked for uniqueness here.
            return parent.Items.FirstOrDefault(child => child.ID == id);
        }
    }
}
