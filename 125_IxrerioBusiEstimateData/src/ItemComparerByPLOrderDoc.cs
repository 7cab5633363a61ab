/*
 * Orders the line items of one group by price-list sort values, taken from a dictionary keyed by
 * category and then by selector. Only when both items are summary references does it look up each
 * item's summary entry in the embedded price list. It then compares their sort values, followed by
 * an ordinal comparison of category and then selector. Ties, other item types and pairs without
 * summary entries fall back to the base comparer.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Ixrerio.Busi.PL;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.Busi.EstimateData
{
    internal class ItemComparerByPLOrderDoc : ItemComparerBase
    {
        /// <summary>
        /// Outer key is the category, inner key the selector; either level may be null.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Data.PLDoc.ItemOrderDoc>> dictionary;


        public ItemComparerByPLOrderDoc(EstData estData, Ixrerio.Data.ProjDoc.GroupingDoc group, Dictionary<string, Dictionary<string, Data.PLDoc.ItemOrderDoc>> dictionary)
            : base(estData, group.ID)
        {
            this.dictionary = dictionary;
        }
        public override int Compare(object x, object y)
        {
            return Compare((IItemDoc)x, (IItemDoc)y);
        }

        public int Compare(IItemDoc itm1, IItemDoc itm2)
        {
            if ((itm1.Type == itm2.Type) && (itm1.Type == ItemDocType.SummaryRef))
            {
                // An item with no summary entry sorts after one that has an entry; two items
                // without one keep the base comparison's order.
                var sumItm1 = _estData.EstimateDoc.EmbeddedPL.SumItems.GetFromID(_estData.EstimateDoc.GetSumIDFromLinID(itm1.ID));
                if (sumItm1 == null)
                {
                    return _estData.EstimateDoc.EmbeddedPL.SumItems.GetFromID(_estData.EstimateDoc.GetSumIDFromLinID(itm2.ID)) == null ? base.Compare(itm1, itm2) : 1;
                }

                var sumItm2 = _estData.EstimateDoc.EmbeddedPL.SumItems.GetFromID(_estData.EstimateDoc.GetSumIDFromLinID(itm2.ID));
                if (sumItm2 == null)
                {
                    return -1;
                }

                double val1 = GetCatSelValue(sumItm1.Cat, sumItm1.Sel);
                double val2 = GetCatSelValue(sumItm2.Cat, sumItm2.Sel);

                // For example, values 2 and 5 give -1. Equal values, including two missing ones at
                // -1, are then ordered by ordinal category and then by selector.
                int iOrder = val1.CompareTo(val2);
                if (iOrder == 0)
                {
                    iOrder = string.CompareOrdinal(sumItm1.Cat, sumItm2.Cat);
                    iOrder = iOrder == 0 ? string.CompareOrdinal(sumItm1.Sel, sumItm2.Sel) : iOrder;
                }

                if (iOrder != 0)
                {
                    return iOrder;
                }
            }

            return base.Compare(itm1, itm2);
        }

        private double GetCatSelValue(string cat, string sel)
        {
            // Uses the selector's own SortValue when the selector is present. When it is absent,
            // uses the SortValue of the inner dictionary's first entry in enumeration order. A
            // missing category, null dictionaries or a null value give -1, which sorts before any
            // larger value.
            if (dictionary?.ContainsKey(cat) == true)
            {
                var selDic = dictionary[cat];
                if (selDic?.ContainsKey(sel) == true)
                {
                    return selDic[sel]?.SortValue ?? -1;
                }
                else if (selDic?.FirstOrDefault().Value?.SortValue is double value)
                {
                    return value;
                }
            }

            return -1;
        }
    }
}
