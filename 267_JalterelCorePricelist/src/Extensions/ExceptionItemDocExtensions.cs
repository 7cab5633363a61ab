/*
 * Copies an exception item's category, selectors-to-tax mode and selector list onto another item,
 * for the per-item step of the items copy.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ExceptionItemDocExtensions
    {
        public static void CopyTo(this IExceptionItemDoc source, IExceptionItemDoc dest)
        {
            dest.Category = source.Category;
            dest.SelectorsToTax = source.SelectorsToTax;
            dest.SelectorsList = source.SelectorsList;
        }
    }
}
