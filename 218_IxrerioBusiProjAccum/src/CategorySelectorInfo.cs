/*
 * Groups summary item totals by category and selector, and keeps per-category time-and-material
 * buckets. CategorySelectorList is filled once in its constructor from a SummaryItemList,
 * resolving each item's document through the LaborMinimumVirtualizor. It then answers lookups and
 * steps in key order through the selectors of one category. CategoryTandMInfo splits item totals
 * into OandP and NonOandP, plus a Both bucket that receives everything.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    public class CategorySelectorInfo
    {
        public CategorySelectorInfo(string cat, string sel, string desc, ActivityBreakdown totals)
        {
            Category = cat;
            Selector = sel;
            Description = desc;
            // Builds its own ActivityBreakdown with new ActivityInfo entries, so later Add calls
            // merge into these rather than into the source's entries.
            Totals = new ActivityBreakdown(totals);
        }

        public CategorySelectorInfo([NotNull] CategorySelectorInfo peer)
        {
            Assign(peer);
        }

        public string Category { get; private set; }
        public string Selector { get; private set; }
        public string Description { get; private set; }

        [NotNull]
        public ActivityBreakdown Totals { get; private set; }

        public void Assign([NotNull] CategorySelectorInfo peer)
        {
            Category = peer.Category;
            Selector = peer.Selector;
            Description = peer.Description;
            Totals = new ActivityBreakdown(peer.Totals);
        }

        public void Add(ActivityBreakdown actBD)
        {
            Totals.Add(actBD);
        }
    }

    public class CategorySelectorList
    {
        /// <summary>
        /// Category code to a sorted list of selector code to info; both levels are sorted by key,
        /// which sets the order GetFirst and GetNext follow.
        /// </summary>
        private SysSortedList<string, SysSortedList<string, CategorySelectorInfo>> _catSelList;

        public CategorySelectorList(SummaryItemList sumItmList, LaborMinimumVirtualizor virtualizor)
        {
            _catSelList = new SysSortedList<string, SysSortedList<string, CategorySelectorInfo>>();

            SumItemDoc doc = null;
            foreach (var sumItmInfo in sumItmList.Values)
            {
                // Items that are null or whose SumID the virtualizor cannot resolve are skipped.
                if (sumItmInfo != null && virtualizor.Get(sumItmInfo.SumID, out doc))
                {
                    SysSortedList<string, CategorySelectorInfo> selList;
                    CategorySelectorInfo catSelInfo;
                    // A new category gets a new selector list and a new selector gets a new entry;
                    // a repeated category and selector adds the item's totals to the existing
                    // entry, which keeps the first item's description.
                    if ((_catSelList.Count == 0) || (!_catSelList.TryGetValue(doc.Cat, out selList)))
                    {
                        selList = new SysSortedList<string, CategorySelectorInfo>();
                        selList.Add(doc.Sel, new CategorySelectorInfo(doc.Cat, doc.Sel, doc.Desc, sumItmInfo.SumTotals));
                        _catSelList.Add(doc.Cat, selList);
                    }
                    else if (!selList.TryGetValue(doc.Sel, out catSelInfo))
                    {
                        selList.Add(doc.Sel, new CategorySelectorInfo(doc.Cat, doc.Sel, doc.Desc, sumItmInfo.SumTotals));
                    }
                    else
                    {
                        catSelInfo.Add(sumItmInfo.SumTotals);
                    }
                }
            }
        }

        public bool Get(string cat, string sel, out CategorySelectorInfo catSelInfo)
        {
            catSelInfo = null;
            SysSortedList<string, CategorySelectorInfo> selList;
            return GetSelectorList(cat, out selList) ? selList.TryGetValue(sel, out catSelInfo) : false;
        }

        public bool GetFirst(string cat, out CategorySelectorInfo catSelInfo)
        {
            catSelInfo = null;
            SysSortedList<string, CategorySelectorInfo> selList;
            if (GetSelectorList(cat, out selList))
            {
                // GetSelectorList succeeds only for a non-empty list, so index 0 exists; it holds
                // the lowest selector key.
                catSelInfo = selList.Values[0];
                return (catSelInfo != null);
            }
            return false;
        }

        public bool GetNext(string catSel, out CategorySelectorInfo catSelInfo)
        {
            catSelInfo = null;

            // The combined key needs at least four characters: the first three are the category
            // and the rest the selector, so "ABCDE" is looked up as "ABC" and "DE".
            if (catSel == null || catSel.Length < 4)
            {
                return false;
            }

            string cat = catSel.Substring(0, 3);
            string sel = catSel.Substring(3);
            return GetNext(cat, sel, out catSelInfo);
        }

        public bool GetNext(string cat, string sel, out CategorySelectorInfo catSelInfo)
        {
            catSelInfo = null;
            SysSortedList<string, CategorySelectorInfo> selList;
            if (GetSelectorList(cat, out selList))
            {
                // Returns the entry after sel in key order; false when sel is absent or is the
                // category's last selector, as stepping never crosses into another category.
                int ind = selList.IndexOfKey(sel);
                if (ind != -1 && selList.Count > ind + 1)
                {
                    catSelInfo = selList.Values[ind + 1];
                    return (catSelInfo != null);
                }
            }
            return false;
        }

        private bool GetSelectorList(string cat, out SysSortedList<string, CategorySelectorInfo> selList)
        {
            selList = null;

            // False for an empty list, a null or empty category, an unknown category or a category
            // with no selectors.
            return !((_catSelList.Count == 0) || string.IsNullOrEmpty(cat))
                && (_catSelList.TryGetValue(cat, out selList) && selList.Count > 0);
        }
    }

    public class CategoryTandMInfo
    {
        /// <summary>
        /// The three buckets are created on first access through their properties.
        /// </summary>
        private InfoByAddonType _opInfo;
        private InfoByAddonType _nonOPInfo;
        private InfoByAddonType _bothInfo;
        private string _catCode = "";

        public CategoryTandMInfo()
        {
        }

        public CategoryTandMInfo(string catCode)
        {
            _catCode = catCode;
        }

        public void Add(string actCode, [NotNull] RepairedByBreakdown totals, [NotNull] Settings settings, [NotNull] TransferItemDoc trItem)
        {
            // Every item goes into Both and into exactly one of OandP or NonOandP, chosen by its
            // OPable flag, so Both holds the union of the other two.
            Both.Add(actCode, totals, settings, trItem);
            if (trItem.OPable)
            {
                OandP.Add(actCode, totals, settings, trItem);
            }
            else
            {
                NonOandP.Add(actCode, totals, settings, trItem);
            }
        }

        public string CatCode
        {
            get { return _catCode; }
            set { _catCode = value; }
        }

        [NotNull]
        public InfoByAddonType OandP
        {
            get 
            {
                if (_opInfo == null)
                {
                    _opInfo = new InfoByAddonType();
                }
                return _opInfo; 
            }
        }

        [NotNull]
        public InfoByAddonType NonOandP
        {
            get 
            {
                if (_nonOPInfo == null)
                {
                    _nonOPInfo = new InfoByAddonType();
                }
                return _nonOPInfo; 
            }
        }

        [NotNull]
        public InfoByAddonType Both
        {
            get
            {
                if (_bothInfo == null)
                {
                    _bothInfo = new InfoByAddonType();
                }
                return _bothInfo; 
            }
        }
    }
}
