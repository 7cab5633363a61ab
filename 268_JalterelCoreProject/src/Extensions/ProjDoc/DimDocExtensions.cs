/*
 * Deep-copies a dimension document: the summed variables go into the destination's existing block,
 * then its items are cleared and rebuilt from CreateItem instances in source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimDocExtensions
    {
        public static void CopyTo(this IDimDoc source, IDimDoc dest)
        {
            source.DimVarsSum.CopyTo(dest.DimVarsSum);
            dest.Items.Clear();

            foreach (IDimSubroomDoc sourceItem in source.Items)
            {
                IDimSubroomDoc destItem = dest.CreateItem();
                sourceItem.CopyTo(destItem);
                dest.Items.Add(destItem);
            }
        }
    }
}
