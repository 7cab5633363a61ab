/*
 * Replaces a destination recon collection's items with copies of the source's items, kept in the
 * same order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PCAReconsDocExtensions
    {

        public static void CopyTo(this IPCAReconsDoc source, IPCAReconsDoc dest)
        {
            dest.Items.Clear();
            foreach (IPCAReconDoc item in source.Items)
            {
                // The new item comes from the destination's own CreateItem, so the destination
                // never holds the source's item objects.
                IPCAReconDoc reconDoc = dest.CreateItem() as IPCAReconDoc;
                item.CopyTo(reconDoc);
                dest.Items.Add(reconDoc);
            }
        }
    }
}
