/*
 * Base for depth-first tree walks: VisitChildren hands each child, following FirstChild and
 * NextSib links, to the overridden VisitObject. The walk goes deeper only where VisitObject calls
 * VisitChildren.
 */
using Core.Sys.NoRes;
using Core.Sys.PCL;

namespace Core.Sys.ScaledXML
{
    public abstract class ScaledXMLVisitor
    {
        public abstract void VisitObject(Element pElem);

        public void VisitChildren([NotNull]Element pElem)
        {
            for (var child = pElem.FirstChild; child != null;child = child.NextSib)
            {
                VisitObject(child);
            }
        }
    }
}
