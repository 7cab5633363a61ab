/*
 * Helpers for named sales tax item lists: a full copy, lookup by name, and generating a name not
 * yet in use.
 */
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class SalesTaxItemListsDocExtensions
	{
		public static void CopyTo(this ISalesTaxItemListsDoc source, ISalesTaxItemListsDoc dest)
		{
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				var salesTaxItemListDoc = dest.CreateItem();
				sourceItem.CopyTo(salesTaxItemListDoc);
				dest.Items.Add(salesTaxItemListDoc);
			}
		}

		public static string GetNextAvailSalesTaxItemListName(this ISalesTaxItemListsDoc doc, string name)
		{
			var proposedName = name;
			ISalesTaxItemListDoc result;
			// XStrings.IncrementCode is applied at least once before the first check, so the name
			// passed in is never returned as is; incrementing repeats until Get finds no list with
			// that name.
			do
			{
				XStrings.IncrementCode(ref proposedName, XDef.HI_STRING_INDEX);
			} while (doc.Get(proposedName, out result));
			return proposedName;
		}

		public static bool Get(this ISalesTaxItemListsDoc doc, string name, out ISalesTaxItemListDoc result)
		{
			result = doc.Get(name);
			return result != null;
		}

		public static ISalesTaxItemListDoc Get(this ISalesTaxItemListsDoc doc, string name)
		{
			// Names are matched exactly, and the first match is returned, or null.
			return doc.Items.FirstOrDefault(d => d.Name == name);
		}
		
	}
}
