/*
 * Makes a column-view collection match another one by clearing it and refilling it with copies.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTColumnsViewDocExtensions
    {
        #region Extension Methods
        public static void CopyTo(this IPTColumnsViewDoc source, IPTColumnsViewDoc dest)
        {
            // Clearing first means columns that exist only in dest are dropped, and the result
            // keeps the source's column order.
            dest.Items.Clear();
            foreach (IPTColumnViewDoc item in source.Items)
            {
                IPTColumnViewDoc destItem = dest.CreateItem();
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }//EndForEach
        }//EndCopyTo

        #endregion

    }//EndStaticClass


}//EndNameSpace
