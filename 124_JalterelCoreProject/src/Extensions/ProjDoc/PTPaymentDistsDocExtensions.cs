/*
 * Works over a list of payment distributions keyed by coverage ID: lookup by coverage, a copy that
 * rebuilds the destination list, and extraction of every coverage ID in list order.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;
    using Jalterel.Core.Collections;
    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentDistsDocExtensions
    {
        /// <summary>
        /// Takes the first match when several entries share an ID; when none matches, subDoc is
        /// null and false is returned.
        /// </summary>
        public static bool GetByCov(this IPTPaymentDistsDoc doc, int covID, out IPTPaymentDistDoc subDoc)
        {
            subDoc = doc.Items.FirstOrDefault(s => s.CoverageID == covID);
            return subDoc != null;
        }

        public static void CopyTo(this IPTPaymentDistsDoc source, IPTPaymentDistsDoc dest)
        {
            // The destination's existing entries are discarded before copying.
            dest.Items.Clear();
            foreach (IPTPaymentDistDoc doc in source.Items)
            {
                IPTPaymentDistDoc newDoc = dest.CreateItem();
                doc.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }

        public static CoverageIDList GetCoverageIDList(this IPTPaymentDistsDoc doc)
        {
            CoverageIDList list = new CoverageIDList();

            list.AddRange(doc.Items.Select(distDoc => distDoc.CoverageID));

            return list;
        }
    }
}
