/*
 * Finds a named exception-item list by exact name. The bool overload returns false and leaves
 * result null when no name matches.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionItemsListDocExtensions
    {
        public static bool Get(this IExceptionItemsListDoc doc, string name, out IExceptionItemsDoc result)
        {
            result = Get(doc, name);
            return (result != null);
        }

        public static IExceptionItemsDoc Get(this IExceptionItemsListDoc doc, string name)
        {
            return doc.Items.FirstOrDefault(d => d.Name == name);
        }
    }
}
