/*
 * Replaces the destination list with items made by dest, each filled from the source material at
 * the same position, so the source order is kept.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class RestoredMaterialsDocExtensions
    {
        public static void CopyTo(this IRestoredMaterialsDoc source, IRestoredMaterialsDoc dest)
        {
            // The destination's previous items are discarded first, so the lists do not merge.
            dest.Items.Clear();
            foreach (var restoredMaterial in source.Items)
            {
                var newMat = dest.CreateItem();
                restoredMaterial.CopyTo(newMat);
                dest.Items.Add(newMat);
            }
        }
    }
}
