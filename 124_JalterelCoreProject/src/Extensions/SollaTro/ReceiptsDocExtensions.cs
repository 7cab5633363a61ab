/*
 * Replaces the destination receipt list with copies of the source receipts in order, clearing it
 * first so that no earlier receipts remain.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReceiptsDocExtensions
    {
        public static void CopyTo(this IReceiptsDoc source, IReceiptsDoc dest)
        {
            dest.Items.Clear();

            foreach (IReceiptDoc item in source.Items)
            {
                var newItem = dest.CreateItem();

                item.CopyTo(newItem);

                dest.Items.Add(newItem);
            }
        }
    }
}
