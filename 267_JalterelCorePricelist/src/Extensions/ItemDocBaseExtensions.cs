/*
 * Queries an item's activity list by activity code. Get returns the first activity with that code,
 * or null if there is none, and the presence and green checks build on it, with "&" standing for
 * "+" and "-" together.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System.Linq;

	public static class ItemDocBaseExtensions
	{
		public static bool Get(this IItemDocBase doc, string act, out IItemActivityDoc result)
		{
			result = Get(doc, act);
			return result != null;
		}

		public static IItemActivityDoc Get(this IItemDocBase doc, string act)
		{
			return doc.ActivityItems.FirstOrDefault(d => (d.Act == act));
		}

		public static bool IsGreen(this IItemDocBase doc, string act)
		{
			// "&" is green when either "+" or "-" is green. Codes that Activity.IsPartOf places
			// under "+" are tested as "+", and green means DefinitionGreen is non-empty.
			if (act == "&")
			{
				return doc.IsGreen("+") || doc.IsGreen("-");
			}

			var testAct = Activity.IsPartOf("+", act) ? "+" : act;
			if (doc.Get(testAct, out var activityDoc))
			{
				if (activityDoc.DefinitionGreen.Length > 0)
					return true;
			}
			return false;
		}

		public static string GetLegalActivities(this IItemDocBase doc)
		{
			var legacyActs = string.Empty;
			// Concatenates every activity code in list order, so "+" then "-" give "+-".
			foreach (var d in doc.ActivityItems)
			{
				legacyActs += d.Act;
			}
			return legacyActs;
		}

		public static bool ActExists(this IItemDocBase doc, string act)
		{
			// Here "&" needs both "+" and "-", unlike IsGreen. "M" also counts when "+" has
			// materials, and "I" when "+" has equipment or labor.
			if (act == "&")
			{
				return doc.ActExists("+")
					   && doc.ActExists("-");
			}

			foreach (var d in doc.ActivityItems)
			{
				if (act == d.Act)
					return true;

				if (d.Act == "+" && act == "M")
				{
					if (d.MaterialAssemblyList.Any())
						return true;
				}
				if (d.Act == "+" && act == "I")
				{
					if (d.EquipmentAssemblyList.Any() || d.LaborAssemblyList.Any())
						return true;
				}
			}
			return false;
		}
	}
}
