/*
 * Checks receipt-group membership by receipt ID and copies a receipt group, its name and its
 * receipts, onto another group.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTGroupReceiptGroupDocExtensions
    {
        #region Extension Methods
        /// <summary>
        /// This is a linear scan of Items comparing ID, and it returns false for an empty group.
        /// </summary>
        public static bool ContainsRecID(this IPTGroupReceiptGroupDoc doc, int recID)
        {
            return doc.Items.Any(recDoc => recDoc.ID == recID);
        }//EndContainsRecID

        public static void CopyTo(this IPTGroupReceiptGroupDoc source, IPTGroupReceiptGroupDoc dest)
        {
            // The name is set, then the receipts list is cleared and refilled with fresh copies,
            // so dest keeps none of its earlier receipts.
            dest.Name = source.Name;
            dest.Items.Clear();
            foreach (IPTGroupReceiptDoc item in source.Items)
            {
                IPTGroupReceiptDoc destItem = dest.CreateItem();
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }//EndForEach
        }//EndCopyTo
        #endregion

    }//EndStaticClass


}//EndNameSpace
