// Written from its callers (ProjAmounts, PolicyLimitExcess; GetLinInfo for 168, 025 and 233): the tree lacks this
// part's ItemDistributedAmounts. The other version, Jalterel.Core.Project.Accumulation.ItemDistributedAmounts
// (268_JalterelCoreProject/src/Accumulation/ItemDistributedAmounts.cs), is the model; here it works on EstData,
// TransferItemDoc and this part's ItemDistributed, ActivityBreakdown and ReportTotals.
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// The amounts of each line item and summary item by activity, distributed by coverage and sublimit; the
    /// component charges (BSC) are spread over the items that use the component.
    /// </summary>
    public class ItemDistributedAmounts
    {
        /// <summary>
        /// Estimate data is set once by the constructor. It supplies coverage ids, summary ids,
        /// components, sales taxes and the flag methods that choose among the distribution rules
        /// below.
        /// </summary>
        private readonly EstData m_estData;
        /// <summary>
        /// Line entries whose transfer item has PaidIfIncurred false, keyed by BuildKey(item id,
        /// activity). Add puts each entry into this list or m_linPwiData, never both, so lookups
        /// can try one list and then the other.
        /// </summary>
        private readonly SysSortedList<string, ItemDistributed> m_linNonPwiData = new SysSortedList<string, ItemDistributed>();
        private readonly SysSortedList<string, ItemDistributed> m_linPwiData = new SysSortedList<string, ItemDistributed>();
        /// <summary>
        /// Summary entries keyed by BuildKey(summary id, activity). Each one accumulates the line
        /// entries of that summary id and activity, and it is a separate object from those line
        /// entries, so adjusting one list leaves the others as they are.
        /// </summary>
        private readonly SysSortedList<string, ItemDistributed> m_sumData = new SysSortedList<string, ItemDistributed>();
        /// <summary>
        /// Maps item id to the transfer item's own activity, which can be "&amp;". A sorted list
        /// keyed by int, so GetNthLineItem walks the items in ascending id order and LineItemCount
        /// counts each id once.
        /// </summary>
        private readonly SysSortedList<int, string> m_linIDsAndActs = new SysSortedList<int, string>();

        public ItemDistributedAmounts([NotNull] EstData estData)
        {
            m_estData = estData;
        }

        /// <summary>
        /// One entry per activity of the breakdown goes to the PWI or the non-PWI list, and the same amounts are
        /// merged into the summary entry of sumID and that activity.
        /// </summary>
        internal void Add([NotNull] ActivityBreakdown actBD, int itemID, int sumID, [NotNull] TransferItemDoc trItem)
        {
            // PaidIfIncurred chooses the list the line entries go to and is stored on each entry
            // by FillItemDistributed.
            bool isPWI = trItem.PaidIfIncurred;
            int coverageID;
            int subCoverageID;
            // The coverage ids are resolved once per transfer item and shared by every activity
            // entry built in the loop.
            m_estData.ResolveCoverageIDs(trItem, false, out coverageID, out subCoverageID);
            int numActs = actBD.Count;

            for (int actNum = 0; actNum < numActs; actNum++)
            {
                ActivityInfo actInfo = actBD.Values[actNum];
                string actCode = actInfo.ActCode;

                // A fresh entry for each activity, so an item with "-" and "+" activities gets two
                // entries, keyed "...-" and "...+".
                ItemDistributed itemDist = new ItemDistributed(coverageID, subCoverageID);
                itemDist._id = itemID;
                itemDist._act = actCode;
                itemDist._unit = trItem.Unit;

                FillItemDistributed(itemDist, actInfo, isPWI);

                // BuildKey puts the same item under different activities under distinct keys, and
                // GetLinInfo later finds them the same way.
                string itemKey = BuildKey(itemID, actCode);
                if (isPWI)
                {
                    m_linPwiData.Add(itemKey, itemDist);
                }
                else
                {
                    m_linNonPwiData.Add(itemKey, itemDist);
                }

                // The summary key reuses actCode, so an item's "+" amounts only ever merge into
                // its summary's "+" entry.
                itemKey = BuildKey(sumID, actCode);
                ItemDistributed sumItemDist;
                if (m_sumData.TryGetValue(itemKey, out sumItemDist))
                {
                    // The stored entry is replaced by the result of the + operator rather than
                    // changed in place. Anything that kept the old summary object will not see the
                    // new total.
                    m_sumData[itemKey] = sumItemDist + itemDist;
                }
                else
                {
                    // The first item for this summary and activity starts the entry. Its id is
                    // then switched to sumID so that the summary entry carries the summary's id
                    // and not the item's.
                    sumItemDist = new ItemDistributed(itemDist);
                    sumItemDist._id = sumID;
                    m_sumData.Add(itemKey, sumItemDist);
                }
            }

            // An item whose breakdown has no activities stores no entry, so it is left out of
            // LineItemCount and GetNthLineItem. AddIfNotExists keeps the first activity recorded
            // for an id that is added again.
            if (numActs > 0)
            {
                m_linIDsAndActs.AddIfNotExists(itemID, trItem.Act);
            }
        }

        /// <summary>
        /// The id zero-padded to ten digits followed by the activity, so that the sorted lists order by id, then
        /// by activity: id 42 and act "+" give "0000000042+".
        /// </summary>
        internal static string BuildKey(int id, string act)
        {
            // With "d10", ids below ten digits sort numerically as strings: "0000000009-" comes
            // before "0000000042+". The activity code then decides the order within one id.
            return id.ToString("d10") + act;
        }

        /// <summary>
        /// "&amp;" stands for the "-" and "+" entries of the item together; null when the item has no entry.
        /// </summary>
        [CanBeNull]
        public ItemDistributed GetLinInfo(int itemID, string act)
        {
            ItemDistributed itemDist;
            // With "&", both halves are looked up. If only one exists it is returned as is. If
            // neither exists, null comes back. If both exist, they are combined with the +
            // operator, which returns a new value.
            if (act == "&")
            {
                ItemDistributed iDist1;
                ItemDistributed iDist2;
                GetLinInfo(BuildKey(itemID, "-"), out iDist1);
                GetLinInfo(BuildKey(itemID, "+"), out iDist2);
                if (iDist1 == null)
                {
                    return iDist2;
                }
                if (iDist2 == null)
                {
                    return iDist1;
                }
                return iDist1 + iDist2;
            }

            // Any other activity is a single-key lookup. An unknown item or activity gives null.
            return GetLinInfo(BuildKey(itemID, act), out itemDist) ? itemDist : null;
        }

        private bool GetLinInfo(string key, out ItemDistributed itemDist)
        {
            // The non-PWI list is tried first. The second TryGetValue runs only when the first
            // misses, and it overwrites itemDist, so the out value is whatever the PWI lookup
            // found.
            return m_linNonPwiData.TryGetValue(key, out itemDist) || m_linPwiData.TryGetValue(key, out itemDist);
        }

        private int LinCount
        {
            // Line entries of both lists, one per item and activity, so it can exceed
            // LineItemCount. It is the range GetNthLin accepts.
            get { return m_linNonPwiData.Count + m_linPwiData.Count; }
        }

        /// <summary>
        /// Number of line items that have at least one activity.
        /// </summary>
        public int LineItemCount
        {
            get { return m_linIDsAndActs.Count; }
        }

        /// <summary>
        /// Runs over the non-PWI entries first, then the PWI entries; null out of range.
        /// </summary>
        [CanBeNull]
        private ItemDistributed GetNthLin(int n)
        {
            // Indices 0 to nonPwiCount-1 address the non-PWI list. With 3 non-PWI and 2 PWI
            // entries, n = 4 maps to PWI index 1 and n = 5 gives null.
            if (n < m_linNonPwiData.Count)
            {
                return m_linNonPwiData.Values[n];
            }
            int offset = n - m_linNonPwiData.Count;
            return offset < m_linPwiData.Count ? m_linPwiData.Values[offset] : null;
        }

        /// <summary>
        /// The nth line item under its own activity (all its activities when that is "&amp;").
        /// </summary>
        [CanBeNull]
        public ItemDistributed GetNthLineItem(int n)
        {
            if (n < m_linIDsAndActs.Count)
            {
                // The nth item by ascending id is looked up under its recorded activity. For "&"
                // this goes through the combining branch of GetLinInfo.
                return GetLinInfo(m_linIDsAndActs.Keys[n], m_linIDsAndActs.Values[n]);
            }
            return null;
        }

        [CanBeNull]
        public ItemDistributed GetSumInfo(int sumID, string act)
        {
            ItemDistributed itemDist;
            // Summary entries are looked up only by exact activity. There is no "&" handling here,
            // unlike GetLinInfo.
            return m_sumData.TryGetValue(BuildKey(sumID, act), out itemDist) ? itemDist : null;
        }

        /// <summary>
        /// Base, tax and add-ons are the RCV values; depreciation, salvage and quantity are taken with Total as
        /// the price type.
        /// </summary>
        internal static void FillItemDistributed([NotNull] ItemDistributed itemDist, [NotNull] ActivityInfo actInfo, bool isPWI)
        {
            // One ActBDCalcSumValues object is reused for every query. Each step changes only
            // vType or epType, so the order matters: the first three sums keep vType RCV, and
            // every sum from _recDep on keeps epType Total.
            ActBDCalcSumValues sInfo = new ActBDCalcSumValues();
            sInfo.act = null;
            sInfo.vType = ValueType.RCV;
            sInfo.epType = ExtPriceType.Subtotal;
            itemDist._base = actInfo.CalculateSum(sInfo);

            sInfo.epType = ExtPriceType.TaxTotal;
            itemDist._tax = actInfo.CalculateSum(sInfo);

            sInfo.epType = ExtPriceType.Addons;
            itemDist._addons = actInfo.CalculateSum(sInfo);

            sInfo.vType = ValueType.RecoverableDeprec;
            sInfo.epType = ExtPriceType.Total;
            itemDist._recDep = actInfo.CalculateSum(sInfo);

            sInfo.vType = ValueType.NonRecoverableDeprec;
            itemDist._nonRecDep = actInfo.CalculateSum(sInfo);

            sInfo.vType = ValueType.SalvageInsured;
            itemDist._salvageInsured = actInfo.CalculateSum(sInfo);

            sInfo.vType = ValueType.Salvage;
            itemDist._salvageTotal = actInfo.CalculateSum(sInfo);

            sInfo.vType = ValueType.Qty;
            itemDist._qty = actInfo.CalculateSum(sInfo);

            // The flag is stored so that later readers of the entry know which list it came from.
            itemDist._isPWI = isPWI;
        }

        /// <summary>
        /// Adds the items that use another contractor labour component of the same code, skipping keys already
        /// in the list.
        /// </summary>
        private void AddItemsWithDisabledBSCAndSameCode(int cmpID, [NotNull] ComponentInfo cmpInfo, [NotNull] List<string> itemList)
        {
            ComponentDoc cmpDoc;
            // A component id that Get cannot resolve adds nothing, and the list keeps only the
            // items found for cmpID itself.
            if (!m_estData.Get(cmpID, out cmpDoc))
            {
                return;
            }
            string cmpCode = cmpDoc.Code;
            ContractorLabComponentsDoc labCmps = m_estData.Components.ContractorLabComponents;
            ComponentDoc lcDoc;
            if (labCmps.GetFirst(out lcDoc))
            {
                do
                {
                    // Only other components with the same code are used. cmpID itself was already
                    // handled by the caller's GetItemsUsingComponent call.
                    if (lcDoc.Code == cmpCode && lcDoc.ID != cmpID)
                    {
                        foreach (string key in GetItemsUsingComponent(lcDoc.ID, cmpInfo))
                        {
                            // Contains on a List is a linear scan, so duplicates are avoided at a
                            // cost that grows with the list.
                            if (!itemList.Contains(key))
                            {
                                itemList.Add(key);
                            }
                        }
                    }
                }
                while (labCmps.GetNext(ref lcDoc));
            }
        }

        /// <summary>
        /// Spreads the component charge, its tax and its add-ons over the items using the component.
        /// </summary>
        internal void DistributeBSC([NotNull] ActivityBreakdown bscActBD, int cmpID, [NotNull] ComponentInfo cmpInfo, [NotNull] Settings settings)
        {
            // The item list is built before any coverage is looked at. Both distribution paths
            // rely on the same list and on its order, which fixes the order of the coverages found
            // below.
            List<string> itemList = GetItemsUsingComponent(cmpID, cmpInfo);
            AddItemsWithDisabledBSCAndSameCode(cmpID, cmpInfo, itemList);

            List<int> usedCoverages = new List<int>();
            int count = itemList.Count;
            for (int i = 0; i < count; i++)
            {
                ItemDistributed itemDist;
                // Distinct coverage ids are kept in the order their first item appears. Keys that
                // no longer resolve in either line list are skipped.
                if (GetLinInfo(itemList[i], out itemDist) && !usedCoverages.Contains(itemDist._covID))
                {
                    usedCoverages.Add(itemDist._covID);
                }
            }

            // IsDefect27ResetRepriceFlagSet chooses the rule. Both paths fill the same per-item
            // breakdowns through AddBscToItemsOfCov, so later readers do not depend on which path
            // ran.
            if (!m_estData.IsDefect27ResetRepriceFlagSet())
            {
                DistributeBSCOlder(bscActBD, cmpID, cmpInfo, itemList, usedCoverages, settings);
            }
            else
            {
                DistributeBSCNewest(bscActBD, cmpID, cmpInfo, itemList, usedCoverages, settings);
            }
        }

        /// <summary>
        /// The charge, its tax and its add-ons are first split by coverage; each coverage's share is then spread
        /// over that coverage's items in proportion to their own base, tax and add-ons.
        /// </summary>
        private void DistributeBSCNewest([NotNull] ActivityBreakdown bscActBD, int cmpID, [NotNull] ComponentInfo cmpInfo,
            [NotNull] IList<string> itemList, [NotNull] IList<int> usedCoverages, [NotNull] Settings settings)
        {
            double[] bscBaseAmountPerCov;
            double[] bscTaxAmountPerCov;
            double[] bscAddonsAmountPerCov;
            // Per-coverage totals are computed once, before the loop, so each coverage's share is
            // fixed before any item receives its part.
            GetBscAmountsPerCov(bscActBD, cmpInfo, settings, usedCoverages, out bscBaseAmountPerCov, out bscTaxAmountPerCov, out bscAddonsAmountPerCov);

            for (int idxCov = 0; idxCov < usedCoverages.Count; idxCov++)
            {
                int covID = usedCoverages[idxCov];
                double[] bscBase;
                double[] bscTax;
                double[] bscAddons;
                // The arrays cover the whole item list. Items of other coverages carry zero
                // weight, so they receive no part of this coverage's share.
                GetItemAmountsOfCov(itemList, covID, false, out bscBase, out bscTax, out bscAddons);

                // Each array is scaled to its coverage total in proportion to the item amounts.
                // Item bases of 100 and 300 against a coverage share of 40 give 10 and 30.
                SysMath.ProportionallyAdjustTotal(bscBase, bscBaseAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax, bscTaxAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscAddons, bscAddonsAmountPerCov[idxCov], 2, true);

                // The arrays keep the item list's indices, which is how AddBscToItemsOfCov pairs
                // each share with its item.
                AddBscToItemsOfCov(itemList, covID, cmpID, cmpInfo, bscBase, bscTax, bscAddons);
            }
        }

        /// <summary>
        /// The older distribution: each coverage's share follows the component's adjusted quantity for it, and
        /// the add-ons and taxes are read only when the fix for defect 47539 is on.
        /// </summary>
        private void DistributeBSCOlder([NotNull] ActivityBreakdown bscActBD, int cmpID, [NotNull] ComponentInfo cmpInfo,
            [NotNull] IList<string> itemList, [NotNull] IList<int> usedCoverages, [NotNull] Settings settings)
        {
            // Only the "+" activity of the charge's breakdown is read for tax and add-ons.
            ActivityInfo bscActInfo = bscActBD["+"];
            double bscAmt = cmpInfo.GetBscAmt(settings);
            double bscTax;
            double bscAddons;
            // IsDefect47539FlagSet chooses ValueType.RCV. Otherwise the sums are taken with
            // ValueType.None.
            GetBscTaxAndAddons(bscActInfo, m_estData.IsDefect47539FlagSet() ? ValueType.RCV : ValueType.None, out bscTax, out bscAddons);

            for (int idxCov = 0; idxCov < usedCoverages.Count; idxCov++)
            {
                int covID = usedCoverages[idxCov];
                double[] bscBase;
                double[] bscTax1;
                double[] bscTax2;
                // Without the fix for defect 49219 the item add-ons weight the tax split and the item tax the
                // add-ons split.
                GetItemAmountsOfCov(itemList, covID, !m_estData.IsDefect49219FlagSet(), out bscBase, out bscTax1, out bscTax2);

                // The coverage's share of the old-version adjusted quantity. A coverage holding 3
                // of 12 units gives 0.25, so a charge of 200 puts 50 on this coverage before it is
                // spread over the items.
                double multAmtForCov = cmpInfo.GetOldVerAdjustedQty(covID, true, true, false) /
                    cmpInfo.GetOldVerAdjustedQty(true, true, false);

                // The same fraction scales the base, tax and add-ons totals. Each array is then
                // fitted to its total, using the item amounts as weights.
                SysMath.ProportionallyAdjustTotal(bscBase, bscAmt * multAmtForCov, 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax1, bscTax * multAmtForCov, 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax2, bscAddons * multAmtForCov, 2, true);

                AddBscToItemsOfCov(itemList, covID, cmpID, cmpInfo, bscBase, bscTax1, bscTax2);
            }
        }

        /// <summary>
        /// The base, tax and add-ons of the listed items of one coverage (zero for the items of other coverages).
        /// </summary>
        private void GetItemAmountsOfCov([NotNull] IList<string> itemList, int covID, bool swapTaxAndAddons,
            out double[] bscBase, out double[] bscTax, out double[] bscAddons)
        {
            // All three arrays are sized to the full item list and start at zero. That zero is
            // what items of other coverages, and keys that do not resolve, keep.
            int itemCount = itemList.Count;
            bscBase = new double[itemCount];
            bscTax = new double[itemCount];
            bscAddons = new double[itemCount];
            for (int idxItem = 0; idxItem < itemCount; idxItem++)
            {
                ItemDistributed itemDist;
                if (GetLinInfo(itemList[idxItem], out itemDist) && itemDist._covID == covID)
                {
                    bscBase[idxItem] = itemDist.Base;
                    // When swapTaxAndAddons is true, the tax array holds the items' add-ons and
                    // the add-ons array holds their tax. This only changes which weights each
                    // total is spread by.
                    bscTax[idxItem] = swapTaxAndAddons ? itemDist.Addons : itemDist.Tax;
                    bscAddons[idxItem] = swapTaxAndAddons ? itemDist.Tax : itemDist.Addons;
                }
            }
        }

        /// <summary>
        /// Puts each item's share of the component charge on the item and on its summary item.
        /// </summary>
        private void AddBscToItemsOfCov([NotNull] IList<string> itemList, int covID, int cmpID, [NotNull] ComponentInfo cmpInfo,
            [NotNull] double[] bscBase, [NotNull] double[] bscTax, [NotNull] double[] bscAddons)
        {
            ComponentDoc cmpDoc;
            // The code is read once per call. When the component cannot be found, cmpCode is null
            // and AddBsc leaves the entries' _bscCode unchanged.
            string cmpCode = m_estData.Get(cmpID, out cmpDoc) ? cmpDoc.Code : null;

            for (int idxItem = 0; idxItem < itemList.Count; idxItem++)
            {
                ItemDistributed itemDist;
                // The same filter as GetItemAmountsOfCov. It keeps the zero shares of other
                // coverages' items from being written onto them.
                if (!GetLinInfo(itemList[idxItem], out itemDist) || itemDist._covID != covID)
                {
                    continue;
                }
                AddBsc(itemDist, cmpID, cmpCode, cmpInfo.BscIsPwiOnly, bscBase[idxItem], bscTax[idxItem], bscAddons[idxItem]);

                // The summary entry is found from the item's summary id and the item's own
                // activity. Each item's share is therefore also added to its summary, so summaries
                // gather the shares of all their items.
                ItemDistributed sumItemDist = GetSumInfo(m_estData.GetSumIDFromLinID(itemDist.ID), itemDist.Act);
                if (sumItemDist != null)
                {
                    AddBsc(sumItemDist, cmpID, cmpCode, cmpInfo.BscIsPwiOnly, bscBase[idxItem], bscTax[idxItem], bscAddons[idxItem]);
                }
            }
        }

        private static void AddBsc([NotNull] ItemDistributed itemDist, int cmpID, [CanBeNull] string cmpCode, bool bscIsPwiOnly,
            double bscBase, double bscTax, double bscAddons)
        {
            if (cmpCode != null)
            {
                // A later component with a code overwrites the earlier code, so an entry keeps the
                // code of the last component added to it.
                itemDist._bscCode = cmpCode;
            }
            itemDist._bscAmountByCmpID.Add(cmpID, bscBase);
            itemDist._taxOnBSCByCmpID.Add(cmpID, bscTax);
            itemDist._addonsOnBSCByCmpID.Add(cmpID, bscAddons);
            if (bscIsPwiOnly)
            {
                // The full amount grows only for charges that are PWI only. It sums the three
                // parts, so a share of 10 + 0.80 + 2 adds 12.80.
                itemDist._pwiBSCFullAmount += bscBase + bscTax + bscAddons;
            }
        }

        /// <summary>
        /// Spreads the credit of a component charge over the items and then splits each item's share among the
        /// given components in proportion to what those components already put on the item. Returns the base
        /// amount per coverage.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal DistributeFakeCreditBsc([NotNull] ActivityBreakdown bscActBD, [NotNull] ComponentInfo cmpInfo,
            [NotNull] IDRefList cmpIDs, [NotNull] List<string> itemList, [NotNull] List<int> usedCoverages, [NotNull] Settings settings)
        {
            double[] bscBaseAmountPerCov;
            double[] bscTaxAmountPerCov;
            double[] bscAddonsAmountPerCov;
            // Per-coverage totals come from the same routine as DistributeBSCNewest, so the credit
            // is split by coverage in the same fractions.
            GetBscAmountsPerCov(bscActBD, cmpInfo, settings, usedCoverages, out bscBaseAmountPerCov, out bscTaxAmountPerCov, out bscAddonsAmountPerCov);

            BreakdownByIdDoubleVal ret = new BreakdownByIdDoubleVal();
            int itemCount = itemList.Count;
            int numCmps = cmpIDs.Count;
            for (int idxCov = 0; idxCov < usedCoverages.Count; idxCov++)
            {
                int covID = usedCoverages[idxCov];
                // The returned breakdown holds each coverage's base total before it is spread, one
                // entry per coverage in usedCoverages order.
                ret.Add(covID, bscBaseAmountPerCov[idxCov]);

                double[] bscBase;
                double[] bscTax;
                double[] bscAddons;
                GetItemAmountsOfCov(itemList, covID, false, out bscBase, out bscTax, out bscAddons);

                SysMath.ProportionallyAdjustTotal(bscBase, bscBaseAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax, bscTaxAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscAddons, bscAddonsAmountPerCov[idxCov], 2, true);

                // One row per item and one column per component in cmpIDs. Rows of items outside
                // this coverage stay zero.
                double[,] bscBaseFromCmp = new double[itemCount, numCmps];
                double[,] bscTaxFromCmp = new double[itemCount, numCmps];
                double[,] bscAddonFromCmp = new double[itemCount, numCmps];

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    ItemDistributed itemDist;
                    if (!GetLinInfo(itemList[idxItem], out itemDist) || itemDist._covID != covID)
                    {
                        continue;
                    }
                    double baseSum = 0;
                    double taxSum = 0;
                    double addonSum = 0;
                    for (int idxCmp = 0; idxCmp < numCmps; idxCmp++)
                    {
                        // The item's existing amounts from the listed components, summed to weight
                        // the split. This runs before anything in this call is added to the item.
                        baseSum += itemDist._bscAmountByCmpID.GetAmountByID(cmpIDs[idxCmp]);
                        taxSum += itemDist._taxOnBSCByCmpID.GetAmountByID(cmpIDs[idxCmp]);
                        addonSum += itemDist._addonsOnBSCByCmpID.GetAmountByID(cmpIDs[idxCmp]);
                    }

                    for (int idxCmp = 0; idxCmp < numCmps; idxCmp++)
                    {
                        int cmpID = cmpIDs[idxCmp];
                        // An item with a share of 30 that already holds 10 from one component and
                        // 20 from another gives 10 and 20. When the sum is zero or negative, that
                        // row stays at zero.
                        if (!SysMath.IsZeroOrNegative(baseSum))
                        {
                            bscBaseFromCmp[idxItem, idxCmp] = bscBase[idxItem] * itemDist._bscAmountByCmpID.GetAmountByID(cmpID) / baseSum;
                        }
                        if (!SysMath.IsZeroOrNegative(taxSum))
                        {
                            bscTaxFromCmp[idxItem, idxCmp] = bscTax[idxItem] * itemDist._taxOnBSCByCmpID.GetAmountByID(cmpID) / taxSum;
                        }
                        if (!SysMath.IsZeroOrNegative(addonSum))
                        {
                            bscAddonFromCmp[idxItem, idxCmp] = bscAddons[idxItem] * itemDist._addonsOnBSCByCmpID.GetAmountByID(cmpID) / addonSum;
                        }
                    }

                    // The row overload fits row idxItem of the matrix to the item's share, so the
                    // per-component parts of one item add back to it after rounding.
                    SysMath.ProportionallyAdjustTotal(bscBaseFromCmp, idxItem, bscBase[idxItem], 2, true);
                    SysMath.ProportionallyAdjustTotal(bscTaxFromCmp, idxItem, bscTax[idxItem], 2, true);
                    SysMath.ProportionallyAdjustTotal(bscAddonFromCmp, idxItem, bscAddons[idxItem], 2, true);
                }

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    ItemDistributed itemDist;
                    if (!GetLinInfo(itemList[idxItem], out itemDist) || itemDist._covID != covID)
                    {
                        continue;
                    }
                    // The summary entry is looked up once per item and receives the same
                    // per-component parts as the item. It is skipped when the item has no summary
                    // entry for its activity.
                    ItemDistributed sumItemDist = GetSumInfo(m_estData.GetSumIDFromLinID(itemDist.ID), itemDist.Act);
                    for (int idxCmp = 0; idxCmp < numCmps; idxCmp++)
                    {
                        int cmpID = cmpIDs[idxCmp];
                        // The item's whole share counts once toward the PWI full amount, not once per component.
                        double fullAmount = idxCmp == 0 ? bscBase[idxItem] + bscTax[idxItem] + bscAddons[idxItem] : 0;
                        AddBscShare(itemDist, cmpID, cmpInfo.BscIsPwiOnly, bscBaseFromCmp[idxItem, idxCmp],
                            bscTaxFromCmp[idxItem, idxCmp], bscAddonFromCmp[idxItem, idxCmp], fullAmount);
                        if (sumItemDist != null)
                        {
                            AddBscShare(sumItemDist, cmpID, cmpInfo.BscIsPwiOnly, bscBaseFromCmp[idxItem, idxCmp],
                                bscTaxFromCmp[idxItem, idxCmp], bscAddonFromCmp[idxItem, idxCmp], fullAmount);
                        }
                    }
                }
            }

            return ret;
        }

        private static void AddBscShare([NotNull] ItemDistributed itemDist, int cmpID, bool bscIsPwiOnly,
            double bscBase, double bscTax, double bscAddons, double pwiFullAmount)
        {
            // Unlike AddBsc, _bscCode is not touched. The PWI full amount is passed in rather than
            // rebuilt from the three parts.
            itemDist._bscAmountByCmpID.Add(cmpID, bscBase);
            itemDist._taxOnBSCByCmpID.Add(cmpID, bscTax);
            itemDist._addonsOnBSCByCmpID.Add(cmpID, bscAddons);
            if (bscIsPwiOnly)
            {
                itemDist._pwiBSCFullAmount += pwiFullAmount;
            }
        }

        /// <summary>
        /// Overhead and profit (the add-ons) and each sales tax of the "+" activity, each rounded to two decimals.
        /// </summary>
        private void GetBscTaxAndAddons([NotNull] ActivityInfo bscActInfo, ValueType vType, out double bscTax, out double bscAddons)
        {
            ActBDCalcSumValues sInfo = new ActBDCalcSumValues();
            sInfo.vType = vType;
            sInfo.epType = ExtPriceType.Overhead;
            // Each part is rounded before being added. Overhead of 10.004 and profit of 5.004 give
            // 15.00, where rounding their sum of 15.008 would give 15.01.
            bscAddons = SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);
            sInfo.epType = ExtPriceType.Profit;
            bscAddons += SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);

            bscTax = 0;
            // One sum per sales tax index, each rounded to two decimals. With no sales taxes,
            // bscTax stays 0.
            int numTaxes = m_estData.SalesTaxes.Count;
            sInfo.epType = ExtPriceType.Taxes;
            sInfo.eptType = ExtPriceTaxType.Total;
            for (int idx = 0; idx < numTaxes; idx++)
            {
                sInfo.taxNum = idx;
                bscTax += SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);
            }
        }

        /// <summary>
        /// The component charge, its tax and its add-ons split by coverage in the fractions the component gives,
        /// rounded so that the shares add back to the whole amounts.
        /// </summary>
        private void GetBscAmountsPerCov([NotNull] ActivityBreakdown bscActBD, [NotNull] ComponentInfo cmpInfo, [NotNull] Settings settings,
            [NotNull] IList<int> usedCoverages,
            out double[] bscBaseAmountPerCov, out double[] bscTaxAmountPerCov, out double[] bscAddonsAmountPerCov)
        {
            // Base, tax and add-ons are always read as RCV here, unlike DistributeBSCOlder, where
            // the value type depends on a flag.
            double bscAmt = cmpInfo.GetBscAmt(settings);
            double bscTax;
            double bscAddons;
            GetBscTaxAndAddons(bscActBD["+"], ValueType.RCV, out bscTax, out bscAddons);

            int numCovs = usedCoverages.Count;
            bscBaseAmountPerCov = new double[numCovs];
            bscTaxAmountPerCov = new double[numCovs];
            bscAddonsAmountPerCov = new double[numCovs];
            for (int idxCov = 0; idxCov < numCovs; idxCov++)
            {
                // The fraction of the charge given to each coverage by GetBscQtyFrac. Each of the
                // three amounts is multiplied by the same fraction.
                double covFrac = cmpInfo.GetBscQtyFrac(usedCoverages[idxCov], settings);
                bscBaseAmountPerCov[idxCov] = bscAmt * covFrac;
                bscTaxAmountPerCov[idxCov] = bscTax * covFrac;
                bscAddonsAmountPerCov[idxCov] = bscAddons * covFrac;
            }

            // Each array is fitted back to its whole amount. For a base of 100 split 1/3 and 2/3,
            // the shares 33.333... and 66.666... end with two decimals that add up to 100.
            SysMath.ProportionallyAdjustTotal(bscBaseAmountPerCov, bscAmt, 2, true);
            SysMath.ProportionallyAdjustTotal(bscTaxAmountPerCov, bscTax, 2, true);
            SysMath.ProportionallyAdjustTotal(bscAddonsAmountPerCov, bscAddons, 2, true);
        }

        /// <summary>
        /// Keys of the line items (under their activity) whose summary item uses the component. Credit summary
        /// items are skipped; items under a PWI summary item count only when the charge is PWI only.
        /// </summary>
        [NotNull]
        private List<string> GetItemsUsingComponent(int cmpID, [NotNull] ComponentInfo cmpInfo)
        {
            List<string> itemList = new List<string>();
            // An empty dictionary means no coverage counts as an additional upgrade here. Every
            // non-credit summary item linked to the component is used directly.
            SysSortedList<string> sumItemActs = GetSummaryItemActsUsingComponent(cmpID, new Dictionary<int, int>());

            int count = LinCount;
            // LinCount and GetNthLin walk both line lists, non-PWI first, so PWI items are
            // considered as well.
            for (int idxItem = 0; idxItem < count; idxItem++)
            {
                ItemDistributed itemDist = GetNthLin(idxItem);
                if (itemDist == null)
                {
                    continue;
                }
                int linID = itemDist._id;
                int sumID = m_estData.GetSumIDFromLinID(linID);
                SumItemDoc sumItem;
                bool hasSum = m_estData.Get(sumID, out sumItem);
                // Items under a credit summary item are never listed, whatever the charge's flags.
                if (hasSum && sumItem.IsCredit)
                {
                    continue;
                }
                // When the charge is not PWI only, an item needs a summary item that has
                // PaidIfIncurred false. Items without any summary item are then skipped too.
                if (cmpInfo.BscIsPwiOnly || (hasSum && !sumItem.PaidIfIncurred))
                {
                    // The summary key uses the line item's activity. The item is listed only when
                    // its summary uses the component under that same activity.
                    if (sumItemActs.Contains(BuildKey(sumID, itemDist._act)))
                    {
                        itemList.Add(BuildKey(linID, itemDist._act));
                    }
                }
            }

            return itemList;
        }

        /// <summary>
        /// Summary items of the additional upgrade coverages are used only when no other summary item links to
        /// the component.
        /// </summary>
        [NotNull]
        private SysSortedList<string> GetSummaryItemActsUsingComponent(int cmpID, [NotNull] Dictionary<int, int> addlUpgrdCovs)
        {
            SysSortedList<string> list = new SysSortedList<string>();
            List<SumItemDoc> upgrades = new List<SumItemDoc>();
            // Becomes false as soon as one non-upgrade summary item is found. From then on, the
            // upgrade summary items collected in the loop are dropped.
            bool continueWithSameSum = true;

            int numSumLinks = m_estData.QuickLookup.GetCmpNumSumLinks(cmpID);
            for (int linkIdx = 0; linkIdx < numSumLinks; linkIdx++)
            {
                SumItemDoc sumItem;
                if (m_estData.Get(m_estData.QuickLookup.GetCmpNthSumLink(cmpID, linkIdx), out sumItem) && !sumItem.IsCredit)
                {
                    // If summary items 5 (coverage 1) and 7 (coverage 2) link to the component and
                    // coverage 2 is an upgrade, only item 5's activities are listed. If only item
                    // 7 linked, item 7 would be used.
                    if (addlUpgrdCovs.ContainsKey(sumItem.CoverageID))
                    {
                        upgrades.Add(sumItem);
                    }
                    else
                    {
                        continueWithSameSum = false;
                        AddSumItemActsToList(sumItem, cmpID, list);
                    }
                }
            }

            if (continueWithSameSum)
            {
                // Upgrade summary items are added only after the loop, since whether they count
                // depends on every link.
                foreach (SumItemDoc item in upgrades)
                {
                    AddSumItemActsToList(item, cmpID, list);
                }
            }

            return list;
        }

        /// <summary>
        /// One key per activity of the summary item that has an assembly of the component.
        /// </summary>
        private static void AddSumItemActsToList([NotNull] SumItemDoc sumItem, int cmpID, [NotNull] SysSortedList<string> list)
        {
            SumActivityDoc actDoc;
            if (!sumItem.SumActivities.GetFirst(out actDoc))
            {
                return;
            }
            do
            {
                SumAssemblyDoc assmDoc = null;
                SumAssembliesDoc assemblies = actDoc.SumAssemblies;
                if (assemblies.GetFirst(out assmDoc))
                {
                    do
                    {
                        // The break stops at the first assembly of the component in an activity.
                        // AddIfNotExists keeps one key per summary item and activity even across
                        // several calls.
                        if (assmDoc.CmpRef == cmpID)
                        {
                            list.AddIfNotExists(BuildKey(sumItem.ID, actDoc.Act));
                            break;
                        }
                    }
                    while (assemblies.GetNext(ref assmDoc));
                }
            }
            while (sumItem.SumActivities.GetNext(ref actDoc));
        }

        private void AddSumItemActsUsingSameCmpCodeAndDiffID(int cmpID, [NotNull] SysSortedList<string> list, [NotNull] Dictionary<int, int> addlUpgrdCovs)
        {
            ComponentDoc cmpDoc;
            if (!m_estData.Get(cmpID, out cmpDoc))
            {
                return;
            }
            string cmpCode = cmpDoc.Code;
            ContractorLabComponentsDoc labCmps = m_estData.Components.ContractorLabComponents;
            ComponentDoc lcDoc;
            if (labCmps.GetFirst(out lcDoc))
            {
                do
                {
                    if (lcDoc.Code == cmpCode && lcDoc.ID != cmpID)
                    {
                        // Each same-code component applies the upgrade rule of
                        // GetSummaryItemActsUsingComponent on its own, with the same
                        // addlUpgrdCovs. AddIfNotExists merges the keys into the caller's list.
                        foreach (string key in GetSummaryItemActsUsingComponent(lcDoc.ID, addlUpgrdCovs))
                        {
                            list.AddIfNotExists(key);
                        }
                    }
                }
                while (labCmps.GetNext(ref lcDoc));
            }
        }

        /// <summary>
        /// For each coverage, fits three lists to the report totals: the non-PWI items to the non-PWI amounts,
        /// the PWI items to the PWI amounts (no depreciation) and the summary items to the coverage's amounts.
        /// </summary>
        internal void AdjustTotalsToMatchReportTotals([NotNull] ReportTotals reportTotals)
        {
            // The coverages are walked through GetFirst and GetNext with true as their first
            // argument. No coverage means nothing is adjusted.
            CoveragesDoc coverages = m_estData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc;
            if (!coverages.GetFirst(true, out covDoc))
            {
                return;
            }
            do
            {
                int covID = covDoc.ID;

                // Each report add-on amount is rounded before the two are added, the same way
                // GetBscTaxAndAddons rounds its parts.
                double addons = SysMath.Round(reportTotals.GetAddons1WithPermitAndFeesAmountByCov(covID), 2) +
                                SysMath.Round(reportTotals.GetAddons2WithPermitAndFeesAmountByCov(covID), 2);
                double addonsPWI = SysMath.Round(reportTotals.GetAddons1PWIAmountByCov(covID), 2) +
                                   SysMath.Round(reportTotals.GetAddons2PWIAmountByCov(covID), 2);
                // Depreciation totals are passed unrounded. The PWI call below gets 0 for both,
                // which fits any PWI depreciation to zero.
                double recDep = reportTotals.GetRecoverableDeprecWithAddonsByCov(covID);
                double nonRecDep = reportTotals.GetNonRecoverableDeprecWithAddonsByCov(covID);

                // Non-PWI items get the coverage's add-ons minus the PWI add-ons. With add-ons of
                // 120 of which 20 are PWI, the non-PWI items are fitted to 100 and the PWI items
                // to 20.
                AdjustTotalsToMatchReportTotals(covID, m_linNonPwiData, reportTotals.GetBSCNoPWIByCov(covID),
                    reportTotals.GetSalesTaxAmountNoPwiNoAddlChargesByCov(covID), addons - addonsPWI, recDep, nonRecDep);
                AdjustTotalsToMatchReportTotals(covID, m_linPwiData, reportTotals.GetBSCPWIByCov(covID),
                    reportTotals.GetSalesTaxPWIAmountByCov(covID), addonsPWI, 0, 0);
                // Summary entries are fitted to the coverage's full totals, because they are
                // separate objects from the line entries adjusted just above.
                AdjustTotalsToMatchReportTotals(covID, m_sumData, reportTotals.GetBSCByCov(covID),
                    reportTotals.GetSalesTaxAmountByCov(covID), addons, recDep, nonRecDep);
            }
            while (coverages.GetNext(true, ref covDoc));
        }

        private void AdjustTotalsToMatchReportTotals(int covID, [NotNull] SysSortedList<string, ItemDistributed> fullList,
            double totalBSC, double totalTax, double totalAddons, double totalRecDeprec, double totalNonRecDeprec)
        {
            List<ItemDistributed> covList = new List<ItemDistributed>();
            // Only this coverage's entries are collected. The list holds the same objects as
            // fullList, so writing to covList changes the stored entries.
            foreach (ItemDistributed linItem in fullList.Values)
            {
                if (linItem._covID == covID)
                {
                    covList.Add(linItem);
                }
            }

            int numItems = covList.Count;
            // Item tax and the tax on the component charge are scaled together to the one report total: the first
            // half holds the item amounts, the second half the component-charge amounts of the same items.
            double[] vals = new double[numItems * 2];

            // Only with IsDefect43810FlagSet are the component-charge bases fitted to the report's
            // total. Otherwise they keep their distributed values.
            if (m_estData.IsDefect43810FlagSet())
            {
                double[] totalBScVals = new double[numItems];
                for (int idx = 0; idx < numItems; idx++)
                {
                    totalBScVals[idx] = covList[idx]._bscAmountByCmpID.GetTotal();
                }
                SysMath.ProportionallyAdjustTotal(totalBScVals, totalBSC, 2, false);
                for (int idx = 0; idx < numItems; idx++)
                {
                    covList[idx]._bscAmountByCmpID.AdjustTotal(totalBScVals[idx]);
                }
            }

            for (int idx = 0; idx < numItems; idx++)
            {
                vals[idx] = covList[idx]._tax;
                // Item taxes of 6 and 4 and component-charge taxes of 2 and 0 (12 in all), fitted
                // to a report total of 24, become 12, 8, 4 and 0.
                vals[idx + numItems] = covList[idx]._taxOnBSCByCmpID.GetTotal();
            }
            // The false argument here, and in the calls below, differs from the true passed by the
            // distribution methods.
            SysMath.ProportionallyAdjustTotal(vals, totalTax, 2, false);
            for (int idx = 0; idx < numItems; idx++)
            {
                covList[idx]._tax = vals[idx];
                covList[idx]._taxOnBSCByCmpID.AdjustTotal(vals[idx + numItems]);
            }

            for (int idx = 0; idx < numItems; idx++)
            {
                vals[idx] = covList[idx]._addons;
                vals[idx + numItems] = covList[idx]._addonsOnBSCByCmpID.GetTotal();
            }
            SysMath.ProportionallyAdjustTotal(vals, totalAddons, 2, false);
            for (int idx = 0; idx < numItems; idx++)
            {
                covList[idx]._addons = vals[idx];
                covList[idx]._addonsOnBSCByCmpID.AdjustTotal(vals[idx + numItems]);
            }

            // A new array of numItems is made because depreciation has no component-charge half.
            vals = new double[numItems];
            for (int idx = 0; idx < numItems; idx++)
            {
                vals[idx] = covList[idx]._recDep;
            }
            SysMath.ProportionallyAdjustTotal(vals, totalRecDeprec, 2, false);
            for (int idx = 0; idx < numItems; idx++)
            {
                covList[idx]._recDep = vals[idx];
            }

            for (int idx = 0; idx < numItems; idx++)
            {
                vals[idx] = covList[idx]._nonRecDep;
            }
            SysMath.ProportionallyAdjustTotal(vals, totalNonRecDeprec, 2, false);
            for (int idx = 0; idx < numItems; idx++)
            {
                covList[idx]._nonRecDep = vals[idx];
            }

            // The cap runs after both depreciation fits, so it sees the scaled values. Any cent it
            // moves is not fitted back to the report totals.
            AdjustRecDeprecToNotExceedRCV(covList);

            // Salvage due to depreciation is capped at the ACV.
            foreach (ItemDistributed iDist in covList)
            {
                double acv = iDist.ACV;
                // Magnitudes are compared so that negative amounts are capped too. A salvage of
                // -50 against an ACV of -30 becomes -30, and the cap takes the ACV's value and
                // sign.
                if (System.Math.Abs(iDist._salvageInsured) > System.Math.Abs(acv))
                {
                    iDist._salvageInsured = acv;
                }
                if (System.Math.Abs(iDist._salvageTotal) > System.Math.Abs(acv))
                {
                    iDist._salvageTotal = acv;
                }
            }
        }

        /// <summary>
        /// Caps each item's recoverable depreciation at its RCV and hands the excess back, a cent at a time, to
        /// items still under theirs (at most two passes).
        /// </summary>
        private static void AdjustRecDeprecToNotExceedRCV([NotNull] IList<ItemDistributed> list)
        {
            double recDepDif = 0;
            // The second pass lets entries listed before an over-limit entry pick up cents from
            // the excess found after them.
            for (int extra = 0; extra < 2; extra++)
            {
                foreach (ItemDistributed itemDist in list)
                {
                    double recDep = itemDist.RecDepreciation;
                    // Entries with zero recoverable depreciation neither give nor take cents.
                    if (SysMath.CompareDoubles(recDep, 0.0) == 0)
                    {
                        continue;
                    }
                    double rcv = itemDist.RCV;
                    int comp = SysMath.CompareDoubles(System.Math.Abs(recDep), System.Math.Abs(rcv));
                    if (comp > 0)
                    {
                        // With RecDepreciation 105 and RCV 100, the entry is set to 100 and 5 is
                        // carried. A later entry at 40 against an RCV of 50 gets 0.01, leaving
                        // 4.99.
                        recDepDif += recDep - rcv;
                        itemDist._recDep = rcv;
                    }
                    else if (comp < 0 && SysMath.CompareDoubles(recDepDif, 0) != 0)
                    {
                        // While at least a cent is carried, the entry gains a cent. Otherwise it
                        // loses a cent and the carried amount rises by one cent.
                        if (SysMath.CompareDoubles(recDepDif, 0.01) >= 0)
                        {
                            itemDist._recDep += 0.01;
                            recDepDif -= 0.01;
                        }
                        else
                        {
                            itemDist._recDep -= 0.01;
                            recDepDif += 0.01;
                        }
                    }
                }

                // The loop stops early once the carried amount reaches zero. After two passes,
                // whatever is still carried stays off the entries.
                if (SysMath.CompareDoubles(recDepDif, 0) == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The component charge's base by coverage, read from the summary items that use the component.
        /// </summary>
        [NotNull]
        internal BreakdownByIdDoubleVal GetBSCBaseForCoverages2(int cmpID, [NotNull] Dictionary<int, int> addlUpgrdCovs)
        {
            BreakdownByIdDoubleVal ret = new BreakdownByIdDoubleVal();
            // Built with the caller's addlUpgrdCovs, so the upgrade-coverage rule applies to what
            // is read here.
            SysSortedList<string> sumItemActsUsingComponent = GetSummaryItemActsUsingComponent(cmpID, addlUpgrdCovs);
            // Same-code components with another id count too, unless only the fix for defect 53606 is on.
            if (m_estData.IsDefect55788FlagSet() || !m_estData.IsDefect53606FlagSet())
            {
                AddSumItemActsUsingSameCmpCodeAndDiffID(cmpID, sumItemActsUsingComponent, addlUpgrdCovs);
            }

            // Keys found only through same-code components are still read for cmpID's own amount
            // on that summary entry.
            foreach (string key in sumItemActsUsingComponent)
            {
                ItemDistributed sumDist;
                if (m_sumData.TryGetValue(key, out sumDist))
                {
                    // Add is called once per summary key, so a coverage can receive several
                    // entries when several summary items or activities use the component.
                    ret.Add(sumDist._covID, sumDist._bscAmountByCmpID.GetAmountByID(cmpID));
                }
            }

            return ret;
        }
    }
}
