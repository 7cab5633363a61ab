/*
 * Answers questions about the ordered list of sales taxes, identifying each tax by its zero-based
 * position in that list.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System.Collections.Generic;
	using System.Linq;

	public static class SalesTaxesDocExtensions
	{
		/// <summary>
		/// True only when MultipleTaxRates is set and at least one tax has TaxJob Tax2.
		/// </summary>
		public static bool ContainsMultTaxJobTypes(this ISalesTaxesDoc doc)
		{
			if (!doc.MultipleTaxRates)
			{
				return false;
			}
			return doc.AnyTax2();
		}

		/// <summary>
		/// Collects positions of taxes whose TaxOP is OPOnTax, so taxes A, B and C with B and C on
		/// tax give [1, 2].
		/// </summary>
		public static List<int> GetAddonsOnTaxTypeTaxes(this ISalesTaxesDoc doc)
		{
			List<int> retVal = new List<int>();

			// Keep track of what taxInd we're dealing with.  The order of taxX should always remain constant.
			int taxInd = 0;
			foreach (ISalesTaxDoc tax in doc.Items)
			{
				if (tax.TaxOP == TaxOPType.OPOnTax)
				{
					retVal.Add(taxInd);
				}
				taxInd++;
			}

			return retVal;
		}

		public static List<int> GetTaxNums(this ISalesTaxesDoc doc)
		{
			// Lists every position from 0 to Count-1, so three taxes give [0, 1, 2].
			return doc.Items.Select((tax, index) => index).ToList();
		}

		public static bool AnyTax2(this ISalesTaxesDoc self)
		{
			return self.Items.Any(x => x.TaxJob == TaxJobType.Tax2);
		}
	}
}
