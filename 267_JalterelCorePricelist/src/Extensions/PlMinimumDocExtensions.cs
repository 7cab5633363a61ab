/*
 * Builds a minimum's lookup key from its category padded to three characters plus its selector, so
 * "AB" and "X" give "AB X".
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System;

	public static class PlMinimumDocExtensions
	{
		public static string GetKey(this IPlMinimumDoc doc)
		{
			return BuildCode(doc.Category, doc.Selector);
		}

		private static string BuildCode(string cat, string sel)
		{
			if (cat == null)
			{
				cat = String.Empty;
			}
			if (sel == null)
			{
				sel = String.Empty;
			}
			return cat.PadRight(3) + sel;
		}

	}

}
