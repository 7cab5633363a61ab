/*
 * Copies a named list of exception items, rebuilding the destination's items through its own
 * CreateItem. It also finds the item for a category.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionItemsDocExtensions
    {
        public static void CopyTo(this IExceptionItemsDoc source, IExceptionItemsDoc dest)
        {
            dest.Name = source.Name;

            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newDoc = dest.CreateItem();
                item.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }

        public static bool Get(this IExceptionItemsDoc doc, string cat, out IExceptionItemDoc exceptionItem)
        {
            // The comparison is ordinal and case-sensitive, so "abc" does not find "ABC". The
            // first matching item wins, and exceptionItem is null on a miss.
            exceptionItem = doc.Items.FirstOrDefault(e => string.CompareOrdinal(e.Category, cat) == 0);
            return (exceptionItem != null);
        }
    }
}
