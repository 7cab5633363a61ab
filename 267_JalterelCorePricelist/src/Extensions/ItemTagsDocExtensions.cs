/*
 * Resolves item tags from the document's tag list, matching names exactly and using the first tag
 * found.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class ItemTagsDocExtensions
	{
		public static List<ItemCodeAndValue> GetItems(this IItemTagsDoc parent, string itemTagName)
		{
			var itemTagDoc = parent.Items.FirstOrDefault(i => i.Name == itemTagName);

			// Returns a new empty list when no tag has that name or its Value is null, so the
			// result is never null.
			return itemTagDoc?.Value ?? new List<ItemCodeAndValue>();
		}

		public static string GetItemCodeForTag(this IItemTagsDoc parent, ItemTag tag, BuildProductEnum buildProduct)
		{
			var tagName = ItemTags.GetTagString(tag);
			var itemTagDoc = parent.Items.FirstOrDefault(i => i.Name == tagName);
			if (itemTagDoc != null)
			{
				if (itemTagDoc.Value?.Count > 0)
					return itemTagDoc.Value.First().Code;
			}

			// ItemTags.xml does NOT define itemcode for all item tags...
			// ...so we have to default them
			bool isGlobal = buildProduct == BuildProductEnum.Global;
			// Reached when the tag is absent or has no codes. Some tags get a fixed code, a few of
			// which depend on whether buildProduct is Global, and any other tag yields an empty
			// string.
			switch (tag)
			{
				case ItemTag.BAS_EXT_DOOR:
					return isGlobal ? "DORXC" : "DORX";
				case ItemTag.BAS_EXT_LOCK:
					return isGlobal ? "IRMDORHX" : "FNHDORHX";
				case ItemTag.BAS_INT_DOOR:
					return "DORAV";
				case ItemTag.BAS_INT_KNOB:
					return isGlobal ? "IRMDORH" : "FNHDORH";
				case ItemTag.FEE_PLAN:
					return "FEEPLAN";
				case ItemTag.FEE_DEL:
					return "FEEDEL";
			}
			return String.Empty;
		}
	}
}
