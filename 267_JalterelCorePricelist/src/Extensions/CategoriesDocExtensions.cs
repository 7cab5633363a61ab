/*
 * Looks up a category by code. The out-parameter overload wraps the plain lookup and reports
 * whether a match was found.
 */
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class CategoriesDocExtensions
    {
        public static bool Get(this ICategoriesDoc doc, string code, out ICategoryDoc result)
        {
            result = Get(doc, code);
            return (result != null);
        }

        public static ICategoryDoc Get(this ICategoriesDoc doc, string code)
        {
            // Uses ordinal string equality, so a duplicate code resolves to the earliest item and
            // a missing code gives null.
            return doc.Items.FirstOrDefault(d => d.Code == code);
        }
    }
}
