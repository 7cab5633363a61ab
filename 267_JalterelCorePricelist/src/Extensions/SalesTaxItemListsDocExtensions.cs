/*
 * Looks up a sales tax item list by exact, case-sensitive Name. It returns the first match or
 * null, and the out overload also reports whether one was found.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System.Linq;

	public static class SalesTaxItemListsDocExtensions
	{
		public static bool Get(this ISalesTaxItemListsDoc doc, string name, out ISalesTaxItemListDoc result)
		{
			result = Get(doc, name);
			return result != null;
		}

		public static ISalesTaxItemListDoc Get(this ISalesTaxItemListsDoc doc, string name)
		{
			return doc.Items.FirstOrDefault(d => (d.Name == name));
		}
	}
}
