/*
 * Copies an exception item's category and both of its selector settings from one document to
 * another.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ExceptionItemDocExtensions
	{
		public static void CopyTo( this IExceptionItemDoc source, IExceptionItemDoc dest )
		{
			dest.Category = source.Category;
			dest.SelectorsToTax = source.SelectorsToTax;
			dest.SelectorsList = source.SelectorsList;
		}
	}
}
