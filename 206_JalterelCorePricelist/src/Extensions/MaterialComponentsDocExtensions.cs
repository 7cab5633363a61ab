/*
 * Helpers for a collection of material components: a full copy into another collection, lookup by
 * code, and the highest ID in use.
 */
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class MaterialComponentsDocExtensions
	{
		public static void CopyTo(this IMaterialComponentsDoc source, IMaterialComponentsDoc dest)
		{
			// The destination is cleared first, so afterwards it holds exactly one new item per
			// source item, in source order.
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				var materialComponentDoc = dest.CreateItem();
				sourceItem.CopyTo(materialComponentDoc);
				dest.Items.Add(materialComponentDoc);
			}
		}

		public static bool Get(this IMaterialComponentsDoc doc, string code, out IMaterialComponentDoc result)
		{
			result = doc.Get(code);
			return result != null;
		}

		public static IMaterialComponentDoc Get(this IMaterialComponentsDoc doc, string code)
		{
			// Returns the first item whose code matches exactly, or null when none does.
			return doc.Items.FirstOrDefault(d => d.Code == code);
		}

		public static int GetLastUsedId(this IMaterialComponentsDoc self)
		{
			// Starting at zero means an empty collection, or one whose IDs are all zero or
			// negative, reports 0.
			var maxId = 0;

			foreach (var matComponent in self.Items)
			{
				var id = matComponent.ID;
				if (id > maxId)
				{
					maxId = id;
				}
			}
			return maxId;
		}
	}
}
