/*
 * Looks up an item's activity entries by exact Act code and answers questions built on them. The
 * code "&" stands for "+" and "-" together. IsGreen treats it as true when either one is green,
 * while ActExists needs both to exist.
 */
using System.Linq;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemDocBaseExtensions
    {
		public static bool Get(this IItemDocBase doc, string act, out IItemActivityDoc result)
		{
			result = doc.Get(act);
			return result != null;
		}

		public static IItemActivityDoc Get(this IItemDocBase doc, string act)
		{
			return doc.ActivityItems.FirstOrDefault(d => d.Act == act);
		}

		public static bool IsGreen(this IItemDocBase doc, string act)
		{
			if (act == "&")
			{
				return doc.IsGreen("+") || doc.IsGreen("-");
			}

			bool result = false;

			// Any activity that Activity.IsPartOf reports as part of "+" uses the "+" entry's
			// green definition.
			string act2 = (Activity.IsPartOf("+", act)) ? "+" : act;
			if (doc.Get(act2, out IItemActivityDoc d))
				if (d.DefinitionGreen.Length > 0)
					result = true;

			return result;
		}

		/// <summary>
		/// Concatenates the Act codes in list order; for example, entries "+" and "-" give "+-". No
		/// entries give "".
		/// </summary>
		public static string GetLegalActivities(this IItemDocBase doc)
		{
			string result = "";

			foreach (IItemActivityDoc activityTable in doc.ActivityItems)
			{
				result += activityTable.Act;
			}

			return result;
		}

		/// <summary>
		/// Besides an exact Act match, "M" counts as present when the "+" entry has material
		/// assemblies. "I" counts as present when the "+" entry has labor or equipment assemblies.
		/// </summary>
		public static bool ActExists(this IItemDocBase doc, string act)
		{
			if (act == "&")
			{
				return doc.ActExists("+") && doc.ActExists("-");
			}

			foreach (IItemActivityDoc activityItem in doc.ActivityItems)
			{
				if (act == activityItem.Act)
				{
					return true;
				}
				else if (activityItem.Act == "+" && act == "M")
				{
					if (activityItem.MaterialAssemblyList.Any())
					{
						return true;
					}
				}
				else if (activityItem.Act == "+" && act == "I")
				{
					if (activityItem.EquipmentAssemblyList.Any() || activityItem.LaborAssemblyList.Any())
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
