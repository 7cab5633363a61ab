/*
 * Replaces the destination's missing-wall list with copies: the list is cleared, then each source
 * item is copied into a new CreateItem instance and appended in order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimMissingWallsDocExtensions
    {
        public static void CopyTo(this IDimMissingWallsDoc source, IDimMissingWallsDoc dest)
        {
            dest.Items.Clear();

            foreach (IDimMissingWallDoc sourceItem in source.Items)
            {
                IDimMissingWallDoc destItem = dest.CreateItem();
                sourceItem.CopyTo(destItem);
                dest.Items.Add(destItem);
            }
        }
    }
}
