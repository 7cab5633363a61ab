/*
 * Counts the visited element and every descendant in a depth-first walk; the total accumulates
 * across walks and is never reset.
 */
using Core.Sys.NoRes;
using Core.Sys.PCL;

namespace Core.Sys.ScaledXML
{
    public class ScaledXMLCountVisitor : ScaledXMLVisitor
    {
        private int _count;

        public override void VisitObject([NotNull] Element pElem)
        {
            _count++;
            VisitChildren(pElem);
        }

        public int GetCount()
        {
            return _count;
        }
    }
}
