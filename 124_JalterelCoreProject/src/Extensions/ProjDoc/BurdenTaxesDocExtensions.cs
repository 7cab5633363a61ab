/*
 * Looks up, sums, copies and clears a collection of burden tax entries.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class BurdenTaxesDocExtensions
	{
		public static bool Get(this IBurdenTaxesDoc taxes, string type, out IBurdenTaxDoc doc)
		{
			doc = taxes.Items.FirstOrDefault(x => x.Type == type);
			return doc != null;
		}

		public static double CalculateAccumulatedRate(this IBurdenTaxesDoc taxes)
		{
			// Percents are summed and scaled to a fraction: 5 and 2.5 give 0.075, and an empty
			// list gives 0.
			return taxes.Items.Sum(x => x.Percent) * 0.01;
		}

		public static void CopyTo(this IBurdenTaxesDoc source, IBurdenTaxesDoc dest)
		{
			dest.Items.Clear();
			foreach (var burdenTaxDoc in source.Items)
			{
				var destBurdenTaxDoc = dest.CreateItem();
				burdenTaxDoc.CopyTo(destBurdenTaxDoc);
				dest.Items.Add(destBurdenTaxDoc);
			}
		}

		/// <summary>
		/// Empties the items and also calls ResetCachedRate on the document.
		/// </summary>
		public static void Clear(this IBurdenTaxesDoc doc)
		{
			doc.Items.Clear();
			doc.ResetCachedRate();
		}
	}
}
