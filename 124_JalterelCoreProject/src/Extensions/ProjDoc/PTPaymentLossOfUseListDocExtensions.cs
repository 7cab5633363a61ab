/*
 * Replaces the destination loss-of-use list with copies of the source entries, each made by the
 * destination's CreateItem and filled through the entry-level CopyTo.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentLossOfUseListDocExtensions
    {
        public static void CopyTo(this IPTPaymentLossOfUseListDoc source, IPTPaymentLossOfUseListDoc dest)
        {
            dest.Items.Clear();
            foreach (IPTPaymentLossOfUseDoc doc in source.Items)
            {
                IPTPaymentLossOfUseDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
