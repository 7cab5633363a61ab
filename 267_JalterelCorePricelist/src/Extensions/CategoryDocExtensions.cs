/*
 * Reports whether a category's MiscCovType marks it as contents coverage.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class CategoryDocExtensions
    {
        public static bool IsContents(this ICategoryDoc doc)
        {
            return doc.MiscCovType == CovBaseType.Contents;
        }
    }
}
