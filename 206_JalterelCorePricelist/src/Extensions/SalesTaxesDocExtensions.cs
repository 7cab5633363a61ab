/*
 * Operations on a set of sales taxes: copying the header labels, codes and items into another set,
 * reporting item positions that meet a condition, checking for taxes on the second job type, and
 * comparing two sets item by item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class SalesTaxesDocExtensions
	{
		public static void CopyTo(this ISalesTaxesDoc source, ISalesTaxesDoc dest)
		{
			dest.MultipleTaxRates = source.MultipleTaxRates;
			dest.TaxLabel1 = source.TaxLabel1;
			dest.TaxLabel2 = source.TaxLabel2;
			dest.TaxCode1 = source.TaxCode1;
			dest.TaxCode2 = source.TaxCode2;
			// The items are replaced only after the header fields are copied; each destination
			// item comes from CreateItem.
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				var salesTaxDoc = dest.CreateItem();
				sourceItem.CopyTo(salesTaxDoc);
				dest.Items.Add(salesTaxDoc);
			}
		}

		public static bool ContainsMultTaxJobTypes(this ISalesTaxesDoc doc)
		{
			// When multiple tax rates are off, the answer is false even if some item uses Tax2.
			if (!doc.MultipleTaxRates)
				return false;

			return doc.AnyTax2();
		}

		public static List<int> GetAddonsOnTaxTypeTaxes(this ISalesTaxesDoc doc)
        {
			var res = new List<int>();
			var i = 0;
			// The list holds zero-based positions, not IDs; if items 0 and 2 use OPOnTax, the
			// result is [0, 2].
			foreach (var tax in doc.Items)
			{
				if (tax.TaxOP == TaxOPType.OPOnTax) res.Add(i);
				i++;
			}
            return res;
        }

		public static List<int> GetTaxNums(this ISalesTaxesDoc doc)
		{
			// Always the sequence 0 to Count-1, so three taxes give [0, 1, 2].
			return doc.Items.Select((tax, index) => index).ToList();
		}

		public static bool TaxesAreEqual(this ISalesTaxesDoc self, ISalesTaxesDoc peer, bool includeNames)
		{
			// A difference in count ends the comparison immediately.
			if (self.Items.Count != peer.Items.Count)
			{
				return false;
			}

			// Two empty sets are reported as not equal.
			if (!self.Items.Any() && !peer.Items.Any())
			{
				return false;
			}

			// Items are paired by position, so the same taxes in a different order compare
			// unequal.
			foreach (var pair in self.Items.Zip(peer.Items, Tuple.Create))
			{
				var item1 = pair.Item1;
				var item2 = pair.Item2;
				// The tax Type is compared only when includeNames is true; the rate, base and
				// other settings are always compared.
				if (includeNames && item1.Type != item2.Type)
				{
					return false;
				}

				if (item1.Rate != item2.Rate
					|| item1.Base != item2.Base
					|| item1.TaxOP != item2.TaxOP
					|| item1.Result != item2.Result
					|| item1.TaxJob != item2.TaxJob
					|| item1.ItemsToTax != item2.ItemsToTax
					|| item1.ItemList != item2.ItemList
					|| item1.ItemListContents != item2.ItemListContents)
				{
					return false;
				}
			}
			return true;
		}

		public static bool AnyTax2(this ISalesTaxesDoc self)
		{
			return self.Items.Any(x => x.TaxJob == TaxJobType.Tax2);
		}

	}
}
