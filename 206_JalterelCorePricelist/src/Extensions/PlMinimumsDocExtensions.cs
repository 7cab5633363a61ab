/*
 * Helpers for the minimum-charge collection: a full copy, lookup by numeric ID or by the category
 * and selector key, and picking the next ID.
 */
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PlMinimumsDocExtensions
	{
		public static void CopyTo(this IPlMinimumsDoc source, IPlMinimumsDoc dest)
		{
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				// Each copy comes from the destination's CreateItem and is filled before it is
				// added, after the destination has been cleared.
				var plMinimumDoc = dest.CreateItem();
				sourceItem.CopyTo(plMinimumDoc);
				dest.Items.Add(plMinimumDoc);
			}
		}

		public static bool Get(this IPlMinimumsDoc doc, int id, out IPlMinimumDoc result)
		{
			result = doc.Get(id);
			return result != null;
		}

		public static IPlMinimumDoc Get(this IPlMinimumsDoc doc, int id)
		{
			return doc.Items.FirstOrDefault(d => d.ID == id);
		}

		public static bool Get(this IPlMinimumsDoc doc, string key, out IPlMinimumDoc result)
		{
			result = doc.Get(key);
			return result != null;
		}

		public static IPlMinimumDoc Get(this IPlMinimumsDoc doc, string key)
		{
			// The key is rebuilt for every item on each call, so the match follows the current
			// category and selector values.
			return doc.Items.FirstOrDefault(d => d.GetKey() == key);
		}

		public static int GetNextAvailableID(this IPlMinimumsDoc doc)
		{
			// An empty collection gives 1; otherwise the result is the largest ID plus one, so IDs
			// 1, 4 and 2 give 5.
			if (doc.Items.Any())
			{
				var current_max = doc.Items.Max(d => d.ID);
				return current_max + 1;
			}
			return 1;
		}
	}
}
