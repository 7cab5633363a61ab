/*
 * Copies the five page state values, Setup, Attrib, Notes, Items and Print, from one page states
 * document to another by direct assignment.
 */
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Extensions.WorkOrder
{
    public static class PageStatesDocExtensions
    {
        public static void CopyTo(this IPageStatesDoc source, IPageStatesDoc dest)
        {
            dest.Setup = source.Setup;
            dest.Attrib = source.Attrib;
            dest.Notes = source.Notes;
            dest.Items = source.Items;
            dest.Print = source.Print;
        }
    }
}
