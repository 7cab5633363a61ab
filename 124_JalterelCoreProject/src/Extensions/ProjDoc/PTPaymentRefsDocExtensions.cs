/*
 * Clears the destination payment reference list, then appends a copy of each source reference,
 * made by the destination's CreateItem, in source order.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentRefsDocExtensions
    {
        public static void CopyTo(this IPTPaymentRefsDoc source, IPTPaymentRefsDoc dest)
        {
            dest.Items.Clear();
            foreach (IPTPaymentRefDoc doc in source.Items)
            {
                IPTPaymentRefDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }
    }
}
