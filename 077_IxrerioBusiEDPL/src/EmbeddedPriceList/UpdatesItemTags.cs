/*
 * Merges the price list's item tags into the embedded price list document. A tag whose name
 * already exists there replaces the entry at the same position, any other tag is appended, and
 * tags found only in the embedded list are kept.
 */
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.EDPL.EmbeddedPriceList
{
    public class UpdatesItemTags
    {
        public static void UpdateItemTags(IPLDoc plDoc, IEmbeddedPLDoc embeddedPLDoc)
        {
            var plDocItemTags = embeddedPLDoc.ItemTags.Items;

            // The name-to-index map is built once before the loop; ToDictionary throws if two
            // embedded tags share a name.
            var plDocItemTagHash = plDocItemTags.Select((itemTag, index) => new {
                Index = index,
                ItemTag = itemTag})
                .ToDictionary(properties => properties.ItemTag.Name); 

            var priceListItemTags = plDoc.ItemTags.Items;

            foreach (var priceListItemTag in priceListItemTags)
            {
                var name = priceListItemTag.Name;
                if (plDocItemTagHash.ContainsKey(name))
                {
                    var index = plDocItemTagHash[name].Index;
                    plDocItemTags[index] = priceListItemTag; // update Item Tag
                }
                else
                {
                    plDocItemTags.Add(priceListItemTag); // add Item Tag
                }
            }
        }
    }
}
