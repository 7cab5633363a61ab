/*
 * Copies a named set of exception items, its name included, and finds an item by category.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ExceptionItemsDocExtensions
	{
		public static void CopyTo(this IExceptionItemsDoc source, IExceptionItemsDoc dest)
		{
			dest.Name = source.Name;
			dest.Items.Clear();
			foreach (var si in source.Items)
			{
				var di = dest.CreateItem();
				si.CopyTo(di);
				dest.Items.Add(di);
			}
		}

		public static bool Get(this IExceptionItemsDoc doc, string cat, out IExceptionItemDoc exceptionItem)
		{
			// CompareOrdinal makes this an exact, case-sensitive character match; the first
			// matching item wins.
			exceptionItem = doc.Items.FirstOrDefault(e => string.CompareOrdinal(e.Category, cat) == 0);
			return exceptionItem != null;
		}
	}
}
