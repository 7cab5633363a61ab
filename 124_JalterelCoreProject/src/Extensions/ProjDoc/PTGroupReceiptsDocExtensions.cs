/*
 * Rebuilds a collection of receipt groups as copies of another, copying each group's name and
 * receipts in turn.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTGroupReceiptsDocExtensions
    {
        #region Extension Methods
        public static void CopyTo(this IPTGroupReceiptsDoc source, IPTGroupReceiptsDoc dest)
        {
            // Dest is emptied first, so its final groups are only the copies of the source groups,
            // in the same order.
            dest.Items.Clear();
            foreach (IPTGroupReceiptGroupDoc item in source.Items)
            {
                IPTGroupReceiptGroupDoc destItem = dest.CreateItem();
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }//EndForEach
        }//EndCopyTo
        #endregion
    }//EndStaticClass


}//EndNameSpace
