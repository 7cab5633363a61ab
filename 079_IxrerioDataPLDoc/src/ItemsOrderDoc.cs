/*
 * Holds the order entries of one category and keeps them sorted by SortValue, with ties broken by
 * ordinal comparison of Sel. Add rejects children from another category, replaces any existing
 * entry with the same Sel, and then inserts the new one at its sorted position. GetKey returns
 * Cat, so a parent container can find this container by category.
 */
using System;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Data.PLDoc
{
public class ItemsOrderDoc : XactDocContainer<ItemOrderDoc>
{
    private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS_ORDER_DOC");
    private static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");

        public ItemsOrderDoc(string cat) : base(TAG_NAME)
        {
            Cat = cat;
        }

        public ItemsOrderDoc() : base(TAG_NAME)
        {

        }

    public string Cat
    {
        get => ReadString(ATTR_CAT);
        private set => Write(ATTR_CAT, value);
    }

    public override void Add([NotNull] ItemOrderDoc childDoc)
    {
        if (childDoc.Cat == Cat)
        {
            // Removing the old copy first keeps at most one entry per Sel and stops the scan below
            // from comparing against it.
            var itemToDelete = this.FirstOrDefault(item => item.Sel == childDoc.Sel);
            if (itemToDelete != null)
            {
                Remove(itemToDelete);
            }

            // Inserts before the first entry that is not smaller. With entries 1.0/"a" and
            // 2.0/"b", adding 2.0/"c" passes both (the tie compares "b" to "c", which is negative)
            // and is appended, while adding 2.0/"a" lands before "b".
            var sortValue = childDoc.SortValue;
            foreach (ItemOrderDoc sortedDoc in this)
            {
                var compResult = sortedDoc.SortValue.CompareTo(sortValue);
                compResult = compResult == 0 ? string.CompareOrdinal(sortedDoc.Sel, childDoc.Sel) : compResult;
                if (compResult >= 0)
                {
                    AddChildBefore(sortedDoc, childDoc);
                    return;
                }
            }
            AppendChild(childDoc);
        }
        else
        {
            // A category mismatch throws instead of being ignored, so the container never holds
            // foreign entries.
            throw new Exception(string.Format("Cannot add {0} with Cat: {1} to {2} with Cat: {3}", childDoc.GetType(), childDoc.Cat, GetType(), Cat));
        }
    }

    public override string GetKey() => Cat;
}
}
