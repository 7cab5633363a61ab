/*
 * Returns the filter's categories only while the filter is active and an empty string otherwise;
 * the delegate defers reading Categories until Active has been checked.
 */
using System;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class EstFilterDocExtensions
    {
        public static string GetCategoriesIfActive(this IEstFilterDoc doc)
        {
            return doc.GetIfActive(() => doc.Categories);
        }

        private static string GetIfActive(this IEstFilterDoc doc, Func<string> property)
        {
            if (!doc.Active)
            {
                return string.Empty;
            }

            return property();
        }
    }
}
