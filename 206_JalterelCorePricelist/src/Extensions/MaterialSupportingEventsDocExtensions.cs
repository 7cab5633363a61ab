/*
 * Helpers for a collection of material supporting events: replacing another collection's contents
 * with copies of these items, finding an item by code, and reporting the largest ID.
 */
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class MaterialSupportingEventsDocExtensions
	{
		public static void CopyTo(this IMaterialSupportingEventsDoc source, IMaterialSupportingEventsDoc dest)
		{
			// Clearing comes first; each copy is created by the destination's own CreateItem, then
			// filled and added.
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				var materialSupportingEventDoc = dest.CreateItem();
				sourceItem.CopyTo(materialSupportingEventDoc);
				dest.Items.Add(materialSupportingEventDoc);
			}
		}

		public static bool Get(this IMaterialSupportingEventsDoc doc, string code, out IMaterialSupportingEventDoc result)
		{
			result = doc.Get(code);
			return result != null;
		}

		public static IMaterialSupportingEventDoc Get(this IMaterialSupportingEventsDoc doc, string code)
		{
			// The first exact code match wins; null is returned if there is none, which the bool
			// overload turns into false.
			return doc.Items.FirstOrDefault(d => d.Code == code);
		}

		public static int GetLastUsedId(this IMaterialSupportingEventsDoc self)
		{
			// With an empty list, or no positive IDs, the result is 0.
			var maxId = 0;

			foreach (var matSupportingEvent in self.Items)
			{
				var id = matSupportingEvent.ID;
				if (id > maxId)
				{
					maxId = id;
				}
			}
			return maxId;
		}
	}
}
