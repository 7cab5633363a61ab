/*
 * Reads, resolves and copies item tag collections. GetItems returns the value list of the first
 * tag with the given name, or a new empty list. GetItemCodeForTag prefers the first code of a
 * stored tag. When no tag is stored, it falls back to built-in codes, some of which depend on
 * whether the product is Global. For any other tag it returns "".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemTagsDocExtensions
    {
		public static List<ItemCodeAndValue> GetItems(this IItemTagsDoc parent, string itemTagName)
		{
			return parent.Items.FirstOrDefault(i => i.Name == itemTagName)?.Value ?? new List<ItemCodeAndValue>();
		}

		public static string GetItemCodeForTag(this IItemTagsDoc parent, ItemTag tag, BuildProductEnum buildProduct)
		{
			var tagString = ItemTags.GetTagString(tag);
			// A stored tag always takes precedence over the built-in defaults below. Only the
			// first tag with that name is used.
			var itemTag = parent.Items.FirstOrDefault(i => i.Name == tagString);
			if (itemTag != null)
			{
				return itemTag.Value.First().Code;
			}

			var isGlobal = buildProduct == BuildProductEnum.Global;
			switch (tag)
			{
				case ItemTag.BAS_EXT_DOOR: return isGlobal ? "DORXC" : "DORX";
				case ItemTag.BAS_EXT_LOCK: return isGlobal ? "IRMDORHX" : "FNHDORHX";
				case ItemTag.BAS_INT_DOOR: return "DORAV";
				case ItemTag.BAS_INT_KNOB: return isGlobal ? "IRMDORH" : "FNHDORH";
				case ItemTag.FEE_PLAN: return "FEEPLAN";
				case ItemTag.FEE_DEL: return "FEEDEL";
			}

			return "";
		}

		public static void CopyTo(this IItemTagsDoc source, IItemTagsDoc dest)
		{
			dest.Items.Clear();

			foreach (var sourceItemTag in source.Items)
			{
				var tag = dest.CreateItem();
				sourceItemTag.CopyTo(tag);
				dest.Items.Add(tag);
			}
		}
	}
}
