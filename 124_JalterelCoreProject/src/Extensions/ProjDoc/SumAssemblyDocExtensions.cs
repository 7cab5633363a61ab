/*
 * Copies the three fields of a summary assembly and orders two assemblies by CmpRef, then SptRef,
 * then DirectYield, returning the first nonzero comparison.
 */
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
            var code = self.CmpRef.CompareTo(peer.CmpRef);
            if (code != 0)
                return code;

            code = self.SptRef.CompareTo(peer.SptRef);

            if (code != 0)
                return code;

            // Reaching this line means CmpRef and SptRef are equal, so DirectYield alone decides
            // the order.
            code = self.DirectYield.CompareTo(peer.DirectYield);

            return code;
        }
    }
}
