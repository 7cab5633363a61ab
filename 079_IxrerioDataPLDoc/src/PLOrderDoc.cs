/*
 * Groups order entries into one ItemsOrderDoc container per category. Adding a single entry finds
 * or creates the container for its Cat, and that container handles replacement and sorting. Adding
 * a whole container replaces any existing container with the same Cat. ToDictionary and ToList
 * expose the nested result as lookups or as one flat list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.PLDoc
{
public class PLOrderDoc : XactDocContainer<ItemsOrderDoc>
{
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PL_ORDER_DOC");

    public PLOrderDoc() : base(TAG_NAME)
    {

    }

    public PLOrderDoc([NotNull] PLOrderDoc peer) : base(peer)
    {
    } 
 
    public override void Add([CanBeNull] ItemsOrderDoc appendBeforeDoc, [NotNull] ItemsOrderDoc itemDoc)
    {
        // A new container replaces the old one wholesale, so entries held only by the old
        // container are dropped.
        var orderItem = this.FirstOrDefault(items => items.Cat == itemDoc.Cat); 
        if (orderItem != null)
        {
            RemoveChild(orderItem);
        } 
        base.Add(appendBeforeDoc, itemDoc);
    }

    public void Add([NotNull] ItemOrderDoc childDoc)
    {
        // Looks up the container by category, creating an empty one on first use.
        if (!Get(childDoc.Cat, out ItemsOrderDoc container))
        {
            container = new ItemsOrderDoc(childDoc.Cat);
            Add(container);
        }
        container.Add(childDoc);
        childDoc.XMLChanged = true;
    }

    public Dictionary<string, Dictionary<string, ItemOrderDoc>> ToDictionary()
    {
        // Enumerable.ToDictionary throws on duplicate keys; the Add paths keep Cat and Sel unique,
        // so duplicates should not arise.
        return this.ToDictionary(itemsOrderDoc => itemsOrderDoc.Cat,
            itemsOrderDoc => itemsOrderDoc.ToDictionary(itemOrderDoc => itemOrderDoc.Sel));
    }

    public List<ItemOrderDoc> ToList()
    {
        // Output follows container order, then each container's SortValue/Sel order.
        List<ItemOrderDoc> result = new List<ItemOrderDoc>();
        foreach (ItemsOrderDoc itemsOrderDoc in this)
        {
            result.AddRange(itemsOrderDoc);
        }

        return result;
    }
}
}
