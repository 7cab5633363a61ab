/*
 * Sales tax helpers. The main method decides whether a category and selector is taxable by
 * checking the document's exceptions and falling back to the document's default. The others copy a
 * tax definition and test whether its base is material only.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class SalesTaxDocExtensions
	{
		/// <summary>
		/// Base variable names; IsMaterialOnlyTax compares a tax's Base against MATERIAL and
		/// DIV_MAT.
		/// </summary>
		public const string VAR_LABOR    = "LABOR";
        public const string VAR_DIV_LAB  = "DIV_LAB";
		public const string VAR_MATERIAL = "MATERIAL";
		public const string VAR_DIV_MAT  = "DIV_MAT";
		public const string VAR_EQUIPMENT= "EQUIPMENT";
        public const string VAR_DIV_EQU  = "DIV_EQU";
		public const string VAR_OVERHEAD = "OVERHEAD";
		public const string VAR_PROFIT   = "PROFIT";
		public const string VAR_TOTAL    = "TOTAL";
        public const string VAR_DIV_TOTAL= "DIV_TOTAL";
		public const string VAR_RATE     = "RATE";

		public static bool GetTaxableDefault(this ISalesTaxDoc doc, 
			string cat,
			string sel, 
			 string act, 
			 bool taxableDefault, 
			 string categoryForRemove,
			 out double taxOnlyInExcessOfAmt,
			 out bool isOnlyExcessTaxable)
		{
			// The document-level default, returned only when no exception applies.
			var taxable = (doc.Exceptions.TaxDefault == TaxableDefault.Taxable);

			// Default/Preset referenced value:
			taxOnlyInExcessOfAmt = 0;
			// Both out values are reset so that callers see 0 and false unless a TaxableOnlyIf
			// exception sets them.
			isOnlyExcessTaxable = false;

			// For a removal action ("-"), the lookup uses categoryForRemove in place of the given
			// category.
			if (act == "-")
				cat = categoryForRemove;

			IExceptionDoc ex;
			if (doc.Exceptions.GetFromException(cat, sel, categoryForRemove, out ex))
			{
				var t = ex.Taxable;

				// Only TaxableOnlyIf carries a threshold: a positive exception amount becomes the
				// threshold, and OnlyAmountInExcess marks that only the portion above it is taxed.
				if (t == TaxableType.TaxableOnlyIf)
				{
					if (ex.Amount > 0)
						taxOnlyInExcessOfAmt = ex.Amount;

					if (ex.PortionTaxable == PortionTaxableType.OnlyAmountInExcess)
						isOnlyExcessTaxable = true;
				}

				// A matching exception overrides the default: Taxable and TaxableOnlyIf give true,
				// and any other type gives false.
				return t == TaxableType.Taxable || t == TaxableType.TaxableOnlyIf;
			}

			return taxable;
		}

        public static void CopyTo(this ISalesTaxDoc source, ISalesTaxDoc dest)
		{
			dest.Type = source.Type;
			dest.Base = source.Base;
			dest.Rate = source.Rate;
			dest.Result = source.Result;
			dest.ItemsToTax = source.ItemsToTax;
			dest.ItemList = source.ItemList;
			dest.ExceptionsName = source.ExceptionsName;
			dest.ItemListContents = source.ItemListContents;
			source.Exceptions.CopyTo(dest.Exceptions);
			dest.TaxOP = source.TaxOP;
			dest.TaxJob = source.TaxJob;
		}

		public static bool IsMaterialOnlyTax(this ISalesTaxDoc doc)
		{
			return doc.Base == VAR_DIV_MAT || doc.Base == VAR_MATERIAL;
		}
	}
}
