namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;

	public static class SalesTaxDocExtensions
	{
		public static bool GetTaxableDefault(this ISalesTaxDoc doc, string cat, string sel, string act, bool taxableDefault, string categoryForRemove, out double taxOnlyInExcessOfAmt, out bool isOnlyExcessTaxable)
		{
			// This is the fallback when no exception matches. The taxableDefault argument is not
			// read here.
			bool retVal = (doc.Exceptions.TaxDefault == TaxableDefault.Taxable);
			taxOnlyInExcessOfAmt = 0.0;
			isOnlyExcessTaxable = false;

			// Siding items use a remove activity to create expense line for the children.  These children have a remove cat
			// while the parent has a siding cat.  To properly determine DIVMAT, we must use the remove cat in this case.
			// This follows the original intent of "Division" sales tax.
			if (act == "-")
			{
				// For remove, the category for remove replaces cat before the exception lookup.
				cat = categoryForRemove;
			}

			IExceptionDoc exceptionDoc;
			if (doc.Exceptions.GetFromException(cat, sel, categoryForRemove, out exceptionDoc))
			{
				TaxableType testTaxable = exceptionDoc.Taxable;

				// Only TaxableOnlyIf sets the threshold outputs. A zero or negative amount leaves
				// the threshold at 0.
				if (testTaxable == TaxableType.TaxableOnlyIf)
				{
					if (exceptionDoc.Amount > 0.0)
					{
						taxOnlyInExcessOfAmt = exceptionDoc.Amount;
					}
					if (exceptionDoc.PortionTaxable == PortionTaxableType.OnlyAmountInExcess)
					{
						isOnlyExcessTaxable = true;
					}
				}

				// TaxableOnlyIf counts as taxable; the threshold is applied by the caller through
				// the out values.
				return (testTaxable == TaxableType.Taxable || testTaxable == TaxableType.TaxableOnlyIf);
			}
			else
			{
				return retVal;
			}
		}


		public static bool IsMaterialOnlyTax(this ISalesTaxDoc doc)
		{
			return doc.Base == "DIV_MAT" || doc.Base == "MATERIAL";
		}
	}
}
