using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionsListDocExtensions
    {
        /// <summary>
        /// Try-style wrapper: false and a null result when no exceptions doc has this name.
        /// </summary>
        public static bool Get(this IExceptionsListDoc doc, string name, out IExceptionsDoc result)
        {
            result = Get(doc, name);
            return (result != null);
        }

        public static IExceptionsDoc Get(this IExceptionsListDoc doc, string name)
        {
            // Exact match on Name; the first wins if names repeat.
            return doc.Items.FirstOrDefault(d => d.Name == name);
        }
    }
}
