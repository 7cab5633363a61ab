/*
 * Copies a minimum-charge document, zeroes its amount, and builds a lookup key from its category
 * and selector.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PlMinimumDocExtensions
	{
		public static void CopyTo(this IPlMinimumDoc source, IPlMinimumDoc dest)
		{
			dest.ID = source.ID;
			dest.Category = source.Category;
			dest.Selector = source.Selector;
			dest.Description = source.Description;
			dest.Amount = source.Amount;
			dest.Taxable = source.Taxable;
			dest.OPable = source.OPable;
			dest.PhaseID = source.PhaseID;
		}

		public static void EmptyAmount(this IPlMinimumDoc doc)
		{
			doc.Amount = 0;
		}

		public static string GetKey(this IPlMinimumDoc doc)
		{
			return BuildCode(doc.Category, doc.Selector);
		}

        private static string BuildCode(string cat, string sel)
        {
            if (cat == null) cat = "";
            if (sel == null) sel = "";
            // Null parts become empty, and the category is padded on the right to at least three
            // characters; "AB" and "X" give "AB X", while the longer "ABCD" and "X" give "ABCDX".
            return cat.PadRight(3) + sel;
        }
    }
}
