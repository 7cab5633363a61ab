/*
 * Accumulates transfer-item totals by category code. CategoryList is a sorted list from category
 * code to CategoryInfo; its public Add picks which activity entries of an item to use and routes
 * each to a category through AddPart. AddPart also feeds the category's component list and, unless
 * the settings ignore it, its time-and-material info. AdjustExtendedAmountsByCategory then works
 * from what those adds stored. Each CategoryInfo keeps two activity breakdowns, one with every
 * item and one without labor-minimum items.
 */
using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// ItemCount will be the number to be expected
    /// when doing a diff (except count is only advisory)
    /// </summary>
    // ==
    public class CategoryInfo
    {
        private CategoryTandMInfo _catTandMInfo;

        /// <summary>
        /// The placeholder values are replaced by Assign, which copies code, count, both breakdowns
        /// and the component list; the time-and-material info is not copied and is built fresh on
        /// first access.
        /// </summary>
        public CategoryInfo([NotNull] CategoryInfo peer)
        {
            CatTotals = new ActivityBreakdown();
            CatCode = "";
            Assign(peer);
        }

        public CategoryInfo(
            [NotNull] string catCode, 
            [NotNull] ActivityBreakdown itemTotals, bool isLaborMinimum)
        {
            CatCode = catCode;
            // A category starts at one item; only the ActivityBreakdown overload of Add raises the
            // count.
            ItemCount = 1;
            CatTotals = new ActivityBreakdown(itemTotals);
            // Labor-minimum items go into CatTotals only, so CatTotalsNoLabMins starts empty for
            // them.
            CatTotalsNoLabMins = (!isLaborMinimum) ? new ActivityBreakdown(itemTotals) : new ActivityBreakdown();
            ComponentList = new ComponentList();
        }

        public CategoryInfo(
            [NotNull] string catCode,
            [NotNull] string actCode, 
            [NotNull] RepairedByBreakdown totals, bool isLaborMinimum)
        {
            CatCode = catCode;
            ItemCount = 1;
            CatTotals = new ActivityBreakdown(actCode, totals);
            CatTotalsNoLabMins = (!isLaborMinimum) ? new ActivityBreakdown(actCode, totals) : new ActivityBreakdown();
            ComponentList = new ComponentList();
        }

        // ============================================================== //

        public void Assign([NotNull] CategoryInfo peer)
        {
            CatCode = peer.CatCode;
            ItemCount = peer.ItemCount;
            CatTotals = new ActivityBreakdown(peer.CatTotals);
            CatTotalsNoLabMins = new ActivityBreakdown(peer.CatTotalsNoLabMins);
            ComponentList = new ComponentList(peer.ComponentList);
        }

        /// <summary>
        /// Adds to both breakdowns unless the item is a labor minimum, and counts one more item.
        /// </summary>
        public void Add([NotNull] ActivityBreakdown actBD, bool isLaborMinimum)
        {
            CatTotals.Add(actBD);
            if (!isLaborMinimum)
            {
                CatTotalsNoLabMins.Add(actBD);
            }
            ItemCount += 1;
        }

        /// <summary>
        /// Same split for a single activity; this overload, the one AddPart uses, leaves ItemCount
        /// unchanged.
        /// </summary>
        public void Add([NotNull] string actCode, [NotNull] RepairedByBreakdown totals, bool isLaborMinimum)
        {
            CatTotals.Add(actCode, totals);
            if (!isLaborMinimum)
            {
                CatTotalsNoLabMins.Add(actCode, totals);
            }
        }

        // ============================================================== //

        [NotNull]
        public string CatCode { get; set; }

        public int ItemCount { get; private set; }

        [NotNull]
        public ActivityBreakdown CatTotals { get; private set; }

        [NotNull]
        public ActivityBreakdown CatTotalsNoLabMins { get; private set; }

        [NotNull]
        public ComponentList ComponentList { get; private set; }

        public double LaborHours { get { return this.ComponentList.LaborHours; } }

        [NotNull]
        public CategoryTandMInfo CategoryTandMInfo
        {
            get
            {
                if (_catTandMInfo == null)
                {
                    // Created on first read with the category's current code.
                    _catTandMInfo = new CategoryTandMInfo(this.CatCode);
                }
                return _catTandMInfo;
            }
        }
    } // ==

    // ==
    public class CategoryList : SysSortedList<string, CategoryInfo>
    {
        public CategoryList()
        {
        }

        public CategoryList(CategoryList peer)
        {
            Add(peer);
        }

        public void Assign(CategoryList peer)
        {
            Clear();
            Add(peer);
        }

        /// <summary>
        /// Inserts a copy of each peer category whose code is not present; codes already here are
        /// left as they are, not summed. Assign clears first, so there every peer code is copied.
        /// </summary>
        private void Add(CategoryList peer)
        {
            int n = peer.Count;

            for (int ctr = 0; ctr < n; ++ctr)
            {
                string code = peer.Keys[ctr];
                CategoryInfo catInfo = peer.Values[ctr];

                CategoryInfo myCatInfo;
                if (!TryGetValue(code, out myCatInfo))    /* Add code to query */
                {
                    var newCpInfo = new CategoryInfo(catInfo);
                    this[code] = newCpInfo;
                }
            }   /* end - foreach catInfo in catTotals */
        }

        /// <summary>
        /// Adds a peer's ActivityBreakdown to _our_ category info (creates it if it doesn't exist).
        /// </summary>
        public void Add(
            Settings settings, string catCode, string actCode,
            ActivityBreakdown item, bool minusAccumsWithCat, 
            TransferItemDoc trItem)
        {
            ActivityInfo actInfo;

            // "DMO" items contribute only their "-" activity, always under "DMO", whatever actCode
            // and minusAccumsWithCat say.
            if (catCode == "DMO")
            {
                if (item.TryGetValue("-", out actInfo))
                {
                    AddPart(settings, catCode, "-", actInfo.ActTotals, trItem);
                }

                // leave if DMO category...
                return;
            }

            bool usePlus, useMinus, useRA;
            usePlus = useMinus = useRA = false;
            // "-" selects the item's "-" entry, "+" its "+" entry and "&" both; any other code
            // selects the entry with that same code. With "&" and minusAccumsWithCat false, "-"
            // totals go to "DMO" and "+" totals to catCode.
            if (actCode == "-")
            {
                useMinus = true;
            }
            else if (actCode == "+")
            {
                usePlus = true;
            }
            else if (actCode == "&")
            {
                useRA = true;
            }

            if (useMinus || useRA)
            {
                if (item.TryGetValue("-", out actInfo))
                {
                    if (minusAccumsWithCat)
                    {
                        AddPart(settings, catCode, "-", actInfo.ActTotals, trItem);
                    }
                    else
                    {
                        AddPart(settings, "DMO", "-", actInfo.ActTotals, trItem);
                    }
                }
            }
            if (usePlus || useRA)
            {
                if (item.TryGetValue("+", out actInfo))
                {
                    AddPart(settings, catCode, "+", actInfo.ActTotals, trItem);
                }
            }

            if (!useMinus && !usePlus && !useRA)
            {
                // An actCode the item lacks adds nothing.
                if (item.TryGetValue(actCode, out actInfo))
                {
                    AddPart(settings, catCode, actCode, actInfo.ActTotals, trItem);
                }
            }
        }

        private void AddPart(Settings settings, string catCode, string actCode, RepairedByBreakdown totals, TransferItemDoc trItem)
        {
            CategoryInfo catInfo;
            if (TryGetValue(catCode, out catInfo))
            {
                // An item counts as a labor minimum when its RefLabMinID is positive.
                catInfo.Add(actCode, totals, (trItem.RefLabMinID > 0));
            }
            else
            {
                catInfo = new CategoryInfo(catCode, actCode, totals, (trItem.RefLabMinID > 0));
                this[catCode] = catInfo;
            }

            // The component list receives the item whether or not the category already existed.
            catInfo.ComponentList.Add(settings, trItem, actCode);

            // Skipped under IgnoreCatTimeAndMaterial, matching the early return in
            // AdjustExtendedAmountsByCategory.
            if ((settings.Ignore & ProjAmountsIgnore.IgnoreCatTimeAndMaterial) == 0)
            {
                catInfo.CategoryTandMInfo.Add(actCode, totals, settings, trItem);
            }
        }

        public void AdjustExtendedAmountsByCategory([NotNull] Settings settings)
        {
            // With the flag set, AddPart never filled the time-and-material info, so there is
            // nothing to adjust.
            if ((settings.Ignore & ProjAmountsIgnore.IgnoreCatTimeAndMaterial) != 0)
            {
                return;
            }

            foreach (var kvp in this)
            {
                CategoryInfo catInfo = kvp.Value;
                if (catInfo != null)
                {
                    var catTMInfo = catInfo.CategoryTandMInfo;
                    var opInfo = catTMInfo.OandP;
                    var nonOPInfo = catTMInfo.NonOandP;
                    var bothInfo = catTMInfo.Both;

                    // Always do 'both'
                    ActivityBreakdown catTotals = catInfo.CatTotals;
                    // The category's own component list is adjusted with the Both info and type
                    // All, then each addon-type bucket adjusts its own component list with its
                    // matching type; all four use CatTotals, which includes labor-minimum items.
                    catInfo.ComponentList.AdjustExtendedAmountsByCategory(bothInfo,
                        catTotals, OPBreakdown.Type.All);
                    opInfo.CompList.AdjustExtendedAmountsByCategory(opInfo,
                        catTotals, OPBreakdown.Type.OP);
                    nonOPInfo.CompList.AdjustExtendedAmountsByCategory(nonOPInfo,
                        catTotals, OPBreakdown.Type.NonOP);
                    bothInfo.CompList.AdjustExtendedAmountsByCategory(bothInfo,
                        catTotals, OPBreakdown.Type.All);
                }
            }
        }
    } // ==
}
