/*
 * Stores discount entries as XML-backed documents. Each entry holds a category code, a selector
 * code, a rate, a type and a data set id. A container collects these entries and can return the
 * ones that belong to a given data set. GetItemsForDataSet walks the container and keeps items
 * whose data set id is a suffix of the requested id. It files them in a sorted list keyed by
 * DiscountedItemKey. That key orders by category plus selector, but lets a wildcard selector
 * compare equal to a key it matches.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data
{
    #region DiscountedItem

    /// <summary>
    /// One discount entry. Every property reads or writes an attribute of the underlying element,
    /// and the class keeps no fields of its own.
    /// </summary>
    public class DiscountedItem : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DISCOUNTED_ITEM");
        private static readonly XMLTag ATTR_CATEGORY = XMLTagStrings.GetTag("cat");
        private static readonly XMLTag ATTR_SELECTOR = XMLTagStrings.GetTag("sel");
        private static readonly XMLTag ATTR_DISCOUNT_RATE = XMLTagStrings.GetTag("rate");
        private static readonly XMLTag ATTR_DISCOUNT_TYPE = XMLTagStrings.GetTag("type");
        private static readonly XMLTag ATTR_DATA_SET_ID = XMLTagStrings.GetTag("dataSetID");

        /// <summary>
        /// Stored as an int and cast back: Item 0, Labor 1, Equipment 2, Material 3. Reordering or
        /// inserting members changes what already-saved numbers mean.
        /// </summary>
        public enum DiscountTypeEnum
        {
            Item,
            Labor,
            Equipment,
            Material,
        }

        public DiscountedItem()
            : base(TAG_NAME)
        {
        }

        public DiscountedItem([NotNull] DiscountedItem peer)
            : base(peer)
        {
        }

        public string TagName
        {
            get
            {
                return ReadString(TAG_NAME);
            }
        }

        public string CategoryCode
        {
            get { return ReadString(ATTR_CATEGORY); }
            set { Write(ATTR_CATEGORY, value); }
        }

        public string SelectorCode
        {
            get { return ReadString(ATTR_SELECTOR); }
            set { Write(ATTR_SELECTOR, value); }
        }

        public double DiscountRate
        {
            get { return ReadDouble(ATTR_DISCOUNT_RATE); }
            set { Write(ATTR_DISCOUNT_RATE, value); }
        }

        public DiscountTypeEnum DiscountType
        {
            get { return (DiscountTypeEnum) ReadInt(ATTR_DISCOUNT_TYPE); }
            set { Write(ATTR_DISCOUNT_TYPE, (int) value); }
        }

        /// <summary>
        /// An empty value keeps the entry out of GetItemsForDataSet. Otherwise it is matched as a
        /// suffix of the requested id.
        /// </summary>
        public string DataSetID
        {
            get { return ReadString(ATTR_DATA_SET_ID); }
            set { Write(ATTR_DATA_SET_ID, value); }
        }
    }
    #endregion

    #region DiscountedItems

    public class DiscountedItems : XactDocContainer<DiscountedItem>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DISCOUNTED_ITEMS");
        private static readonly XMLTag ATTR_LAST_MODIFIED = XMLTagStrings.GetTag("lastModified");

        public DiscountedItems()
            : base(TAG_NAME)
        {
        }

        public DiscountedItems([NotNull] DiscountedItems peer)
            : base(peer)
        {
        }

        public DiscountedItems([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
            
        }

        public string TagName
        {
            get
            {
                return ReadString(TAG_NAME);
            }
        }

        /// <summary>
        /// Nothing in this class updates this value, so callers must set it themselves.
        /// </summary>
        public XWDateTime LastModified
        {
            get { return ReadDateTime(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }
        

        /// <summary>
        /// Builds a new sorted list on every call. A null or empty id returns the empty list at
        /// once. Otherwise an item is kept when the requested id ends with the item's DataSetID.
        /// For example, "EST-42" takes items with "42" or "2", but not items with "420".
        /// </summary>
        public SysSortedList<DiscountedItemKey, DiscountedItem> GetItemsForDataSet(string dataSetID)
        {
            var discItmSorted = new SysSortedList<DiscountedItemKey, DiscountedItem>();
            if (string.IsNullOrEmpty(dataSetID)) return discItmSorted;
            DiscountedItem curItem;
            // A continue inside this do-while jumps to the while condition, so GetNext still
            // advances past skipped items.
            if (GetFirst(out curItem))
                do
                {
                    var ds = curItem.DataSetID;
                    if (ds.Length == 0) continue;
                    var ep = dataSetID.EndsWith(ds);
                    if (!ep) continue;
                    discItmSorted.Add(new DiscountedItemKey(curItem.CategoryCode, curItem.SelectorCode), curItem);

                } while (GetNext(ref curItem));
            return discItmSorted;
        }
    }
    #endregion

    #region DiscountedItemKey

    /// <summary>
    /// Used for discounted item key sorting. If either of the keys contain '*' then we will look for a possibile match.
    /// </summary>
    public class DiscountedItemKey : IComparable
    {
        private readonly string _catCode;
        private readonly string _selCode;
        private readonly bool _selectorHasWild;

        /// <summary>
        /// Null codes become empty strings. The wildcard flag is worked out once, from the selector
        /// only, so a '*' in the category code does not count.
        /// </summary>
        public DiscountedItemKey(string catCode, string selCode)
        {
            _catCode = catCode ?? string.Empty;
            _selCode = selCode ?? string.Empty;
            _selectorHasWild = _selCode.Contains("*");
        }

        public string CategoryCode
        {
            get { return _catCode;}
        }

        public string SelectorCode
        {
            get { return _selCode; }
        }

        public bool SelectorHasWildCard
        {
            get { return _selectorHasWild; }
        }

        /// <summary>
        /// A null argument or a non-key sorts this key after it (1). When exactly one key has a
        /// wildcard selector, both concatenated codes go to WildcardMatch, and a match returns 0.
        /// Otherwise, and when neither or both keys have wildcards, the result compares this key's
        /// category+selector with the other's. For example, "A1*" against "B12" with no match gives
        /// a negative result.
        /// </summary>
        public int CompareTo(object obj)
        {
            var discountedItemKey = obj as DiscountedItemKey;
            if (discountedItemKey == null) return 1;
            if (SelectorHasWildCard != discountedItemKey.SelectorHasWildCard)
            {
                // one has a wild card, so do the wild card matching to identify it and return its sorted value
                string pattern;
                string candidate;
                if (SelectorHasWildCard)
                {
                    candidate = _catCode + _selCode;
                    pattern = discountedItemKey._catCode + discountedItemKey._selCode;
                }
                else
                {
                    candidate = discountedItemKey._catCode + discountedItemKey._selCode;
                    pattern = _catCode + _selCode;
                }

                // wild card match will return 0, therefore equal to
                if (SysString.WildcardMatch(pattern, candidate)) return 0;
                
                // no match, so see which one should be ordered first
                return SelectorHasWildCard ? candidate.CompareTo(pattern) : pattern.CompareTo(candidate);
            }

            // no wild cards, or both have a wild card so just return the regular comparison
            return (_catCode + _selCode).CompareTo(discountedItemKey._catCode + discountedItemKey._selCode);
        }
    }
    #endregion

}
