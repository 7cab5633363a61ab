/*
 * Copies and orders assembly summaries by their three fields: CmpRef, SptRef and DirectYield.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SumAssemblyDocExtensions
    {
        public static void CopyTo(this ISumAssemblyDoc source, ISumAssemblyDoc dest)
        {
            dest.CmpRef = source.CmpRef;
            dest.SptRef = source.SptRef;
            dest.DirectYield = source.DirectYield;
        }

        public static int Compare(this ISumAssemblyDoc self, ISumAssemblyDoc peer)
        {
            int  cmp;
            // The order is CmpRef, then SptRef, then DirectYield; a tie on all three returns 0.
            if ((cmp = self.CmpRef.CompareTo(peer.CmpRef)) != 0)
                return cmp;
            if ((cmp = self.SptRef.CompareTo(peer.SptRef)) != 0)
                return cmp;

            cmp = self.DirectYield.CompareTo(peer.DirectYield);
            return cmp;
        }
    }
}
