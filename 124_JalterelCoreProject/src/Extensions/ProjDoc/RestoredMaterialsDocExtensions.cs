/*
 * Copies a list of restored materials into new destination items, and sums their quantities.
 */
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class RestoredMaterialsDocExtensions
    {
        public static void CopyTo(this IRestoredMaterialsDoc source, IRestoredMaterialsDoc dest)
        {
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        } 

        public static double GetTotalQty(this IRestoredMaterialsDoc self)
        {
            // Adds the Qty of every item regardless of Type or Percent; an empty list gives 0.
            return self.Items.Sum(x => x.Qty);

        }
    }
}
