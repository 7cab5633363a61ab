/*
 * Rebuilds the destination document list. Clearing it first makes the copy replace rather than
 * append; each source item is then copied and added in order.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class DocumentsDocExtensions
    {
        public static void CopyTo(this IDocumentsDoc source, IDocumentsDoc dest)
        {
            dest.Items.Clear();

            foreach (IDocumentDoc item in source.Items)
            {
                var newItem = dest.CreateItem();

                item.CopyTo(newItem);

                dest.Items.Add(newItem);
            }
        }
    }
}
