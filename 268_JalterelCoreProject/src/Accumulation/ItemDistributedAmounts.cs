/*
 * Accumulates the distributed amounts of an estimate per line and activity and per summary and
 * activity, and spreads a component's BSC amounts over the items that use it. Add runs per
 * transfer item: it builds one ItemDistributed per activity, files it under the line's
 * PaidIfIncurred bucket, and merges it into a summary entry. DistributeBSC and
 * DistributeFakeCreditBsc split a component's BSC base, tax and addons first by coverage and then
 * across that coverage's items, writing each share to the line entry and to its summary entry.
 * Both read the line entries Add stored, so Add must run first for an item to take part.
 * AdjustTotalsToMatchReportTotals aligns stored amounts to ReportTotals per coverage, and
 * GetBSCBaseForCoverages2 reads summary shares back by coverage. Every map uses the BuildKey
 * format.
 */
using System.Collections.Generic;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    using Tuple3Array = BreakdownByIdDoubleVal;

    /// <summary>
    /// Holds the accumulated ItemDistributed entries for one EstDataBase. All lookups use string
    /// keys made by BuildKey, and the sorted lists order entries by that key, which fixes the index
    /// order seen by GetNthLin and GetNthLineItem.
    /// </summary>
    public class ItemDistributedAmounts
    {
        /// <summary>
        /// Supplies coverage resolution, component-to-summary links and the Estimate document;
        /// every method that needs estimate data reads it through this field.
        /// </summary>
        private EstDataBase m_estData;
        /// <summary>
        /// Line entries whose transfer item has PaidIfIncurred false, keyed by BuildKey(line ID,
        /// activity code).
        /// </summary>
        private SysSortedList<string, ItemDistributed> m_linNonPwiData = new SysSortedList<string, ItemDistributed>();
        /// <summary>
        /// Line entries whose transfer item has PaidIfIncurred true, with the same key format; each
        /// Add call puts a given key in exactly one of the two line lists.
        /// </summary>
        private SysSortedList<string, ItemDistributed> m_linPwiData = new SysSortedList<string, ItemDistributed>();
        /// <summary>
        /// Summary entries keyed by BuildKey(summary ID, activity code); each one is the running +
        /// of the line entries Add filed under that summary and activity.
        /// </summary>
        private SysSortedList<string, ItemDistributed> m_sumData = new SysSortedList<string, ItemDistributed>();
        /// <summary>
        /// One entry per line ID, holding the transfer item's own Act value rather than the
        /// per-activity codes; GetNthLineItem replays these pairs through GetLinInfo.
        /// </summary>
        private SysSortedList<int, string> m_linIDsAndActs = new SysSortedList<int, string>();

        public ItemDistributedAmounts(EstDataBase estData)
        {
            m_estData = estData;
        }

        /// <summary>
        /// Builds one ItemDistributed per activity in actBD and files it twice: under the line key
        /// in one line list, and merged into the summary key. An empty breakdown stores nothing and
        /// leaves m_linIDsAndActs unchanged.
        /// </summary>
        internal void Add(ActivityBreakdown actBD, int itemID, int sumID, ITransferItemDoc trItem)
        {
            bool isPWI = trItem.PaidIfIncurred;
            // Coverage IDs are resolved once per transfer item and passed to every activity's
            // entry, so all entries made by one call carry the same coverage.
            m_estData.ResolveCoverageIDs(trItem, false, out int coverageID, out int extraCoverageID);
            int numActs = actBD.Count;

            for (int actNum = 0; actNum < numActs; actNum++)
            {
                ActivityInfo actInfo = actBD.Values[actNum];
                string actCode = actInfo.ActCode;

                ItemDistributed itemDist = new ItemDistributed(coverageID, extraCoverageID, m_estData);

                // Identity fields are set here because FillItemDistributed writes only amounts,
                // quantity, factor deduction and _isPWI.
                itemDist._id = itemID;
                itemDist._act = actCode;
                itemDist._unit = trItem.Unit;

                FillItemDistributed(itemDist, actInfo, isPWI);

                string itemKey = BuildKey(itemID, actCode);
                if (isPWI)
                {
                    m_linPwiData.Add(itemKey, itemDist);
                }
                else
                {
                    m_linNonPwiData.Add(itemKey, itemDist);
                }

                itemKey = BuildKey(sumID, actCode);
                // The first entry for a summary key creates the summary entry; later ones, from
                // other lines of the same summary, are combined through ItemDistributed's +
                // operator and the result is stored back under the key.
                if (m_sumData.TryGetValue(itemKey, out ItemDistributed sumItemDist))
                {
                    m_sumData[itemKey] = sumItemDist + itemDist;
                }
                else
                {
                    // A new instance is built from itemDist so the summary entry is a different
                    // object from the line entry; its _id is then switched to sumID.
                    sumItemDist = new ItemDistributed(itemDist);
                    sumItemDist._id = sumID;
                    m_sumData.Add(itemKey, sumItemDist);
                }
            }

            // Only lines that produced at least one activity entry count toward LineItemCount;
            // AddIfNotExists keeps the first Act recorded for an item ID.
            if (numActs > 0)
            {
                m_linIDsAndActs.AddIfNotExists(itemID, trItem.Act);
            }
        }

        /// <summary>
        /// Zero-pads the ID to ten digits before appending the activity code, so keys sort by ID
        /// first and then by code; e.g. id 42 with "+" gives "0000000042+". Line and summary keys
        /// share this format and are told apart only by which list holds them.
        /// </summary>
        internal static string BuildKey(int id, string act)
        {
            return id.ToString("d10") + act;
        }

        /// <summary>
        /// Returns the line entry for an item and activity, or null if neither line list has it.
        /// The "&amp;" code is not stored itself: it combines the "-" and "+" entries, returning
        /// whichever exists alone, or their + when both exist.
        /// </summary>
        public ItemDistributed GetLinInfo(int itemID, string act)
        {
            if (act == "&")
            {
                GetLinInfo(BuildKey(itemID, "-"), out ItemDistributed iDist1);
                GetLinInfo(BuildKey(itemID, "+"), out ItemDistributed iDist2);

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

            if (GetLinInfo(BuildKey(itemID, act), out ItemDistributed itemDist))
                return itemDist;

            return null;
        }

        /// <summary>
        /// Checks the non-PWI list before the PWI list, so a key present in both would resolve to
        /// the non-PWI entry.
        /// </summary>
        private bool GetLinInfo(string key, out ItemDistributed itemDist)
        {
            if (m_linNonPwiData.TryGetValue(key, out itemDist))
                return true;
            if (m_linPwiData.TryGetValue(key, out itemDist))
                return true;
            return false;
        }

        /// <summary>
        /// Counts entries in both line lists, one per line and activity, so it exceeds
        /// LineItemCount when a line has several activities.
        /// </summary>
        public int LinCount
        {
            get
            {
                return m_linNonPwiData.Count + m_linPwiData.Count;
            }
        }

        public int LineItemCount
        {
            get
            {
                return m_linIDsAndActs.Count;
            }
        }

        /// <summary>
        /// Treats the two line lists as one sequence, non-PWI entries first, then PWI. E.g. with 3
        /// non-PWI and 2 PWI entries, n = 4 gives PWI index 1 and n = 5 gives null.
        /// </summary>
        public ItemDistributed GetNthLin(int n)
        {
            if (n < m_linNonPwiData.Count)
            {
                return m_linNonPwiData.Values[n];
        }

            int offset = n - m_linNonPwiData.Count;
        if (offset < m_linPwiData.Count)
            {
                return m_linPwiData.Values[offset];
            }

            return null;
        }
        /// <summary>
        /// Uses the stored line ID and Act pair, so an Act of "&amp;" yields the combined "-" and
        /// "+" entry; an index past the end gives null.
        /// </summary>
        public ItemDistributed GetNthLineItem(int n)
        {
            if (n < m_linIDsAndActs.Count)
            {
                int id = m_linIDsAndActs.Keys[n];
                string actCode = m_linIDsAndActs.Values[n];

                return GetLinInfo(id, actCode);
            }

            return null;
        }

        /// <summary>
        /// Summary lookup with the same key format; returns null when Add never stored that summary
        /// and activity.
        /// </summary>
        public ItemDistributed GetSumInfo(int sumID, string act)
        {
            string itemKey = BuildKey(sumID, act);
            if (m_sumData.TryGetValue(itemKey, out ItemDistributed itemDist))
            {
                return itemDist;
            }

            return null;
        }

        /// <summary>
        /// Fills one entry by reusing a single ActBDCalcSumValues and changing only the fields that
        /// differ per read, so assignment order matters: after the RecoverableDeprec read sets
        /// epType to Total, the non-recoverable, salvage, quantity and factor deduction reads all
        /// keep Total.
        /// </summary>
        internal static void FillItemDistributed(ItemDistributed itemDist, ActivityInfo actInfo, bool isPWI)
        {
            ActBDCalcSumValues sInfo = new ActBDCalcSumValues();

            sInfo.act = null;
            // RCV is read three times with different price types to split it into base subtotal,
            // tax and addons parts.
            sInfo.vType = ValueType.RCV;
            sInfo.epType = ExtPriceType.Subtotal;
            double sum = actInfo.CalculateSum(sInfo);

            itemDist._base = sum;

            sInfo.epType = ExtPriceType.TaxTotal;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._tax = sum;

            sInfo.epType = ExtPriceType.Addons;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._addons = sum;


            sInfo.vType = ValueType.RecoverableDeprec;
            sInfo.epType = ExtPriceType.Total;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._recDep = sum;

            sInfo.vType = ValueType.NonRecoverableDeprec;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._nonRecDep = sum;

            sInfo.vType = ValueType.SalvageInsured;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._salvageInsured = sum;

            sInfo.vType = ValueType.Salvage;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._salvageTotal = sum;

            sInfo.vType = ValueType.Qty;
            sum = actInfo.CalculateSum(sInfo);
            itemDist._qty = sum;

            sInfo.vType = ValueType.FactorDeduction;
            itemDist.FactorDeduction = actInfo.CalculateSum(sInfo);

            itemDist._isPWI = isPWI;
        }

        /// <summary>
        /// Extends itemList with the items that use other ContractorLabComponents entries having
        /// cmpID's code but a different ID. Keys already in the list are skipped, so each key
        /// appears once; nothing is added when cmpID has no component document.
        /// </summary>
        internal void AddItemsWithDisabledBSCAndSameCode(int cmpID, ComponentInfo cmpInfo, List<string> itemList)
        {
            if (m_estData.Estimate.Get(cmpID, out IComponentDoc cmpDoc))
            {
                string cmpCode = cmpDoc.Code;
                foreach (IContractorLabComponentDoc lcDoc in m_estData.Estimate.EmbeddedPL.Components.ContractorLabComponents.Items)
                {
                    if (lcDoc.Code == cmpCode && lcDoc.ID != cmpID)
                    {
                        List<string> list = GetItemsUsingComponent(lcDoc.ID, cmpInfo);
                        foreach (string key in list)
                        {
                            if (!itemList.Contains(key))
                            {
                                itemList.Add(key);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spreads one component's BSC over the line items that use it. It gathers item keys, then
        /// lists the distinct coverages of those items in first-seen order; usedCoverages and
        /// numCovs index the per-coverage arrays built later. The Defect27ResetReprice flag selects
        /// which distribution routine runs.
        /// </summary>
        internal void DistributeBSC(ActivityBreakdown bscActBD, int cmpID, ComponentInfo cmpInfo, Settings settings)
        {
            List<string> itemList = GetItemsUsingComponent(cmpID, cmpInfo);
            AddItemsWithDisabledBSCAndSameCode(cmpID, cmpInfo, itemList);

            List<int> usedCoverages = new List<int>();
            int count = itemList.Count;
            for (int i = 0; i < count; i++)
            {
                string key = itemList[i];
                // Keys with no line entry are skipped here and in every distribution loop.
                if (GetLinInfo(key, out ItemDistributed itemDist) && !usedCoverages.Contains(itemDist._covID))
                {
                    usedCoverages.Add(itemDist._covID);
                }
            }
            int numCovs = usedCoverages.Count;

            if (!m_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27ResetReprice))
            {
                DistributeBSCOlder_3(bscActBD, cmpID, cmpInfo, itemList, count, usedCoverages, numCovs, settings);
            }
            else
            {
                DistributeBSCNewest(bscActBD, cmpID, cmpInfo, itemList, count, usedCoverages, numCovs, settings);
            }
        }

        /// <summary>
        /// Per coverage, items weigh by their own Base, Tax and Addons, and
        /// ProportionallyAdjustTotal receives the coverage's share as target. The resulting slots
        /// are recorded under cmpID on each line entry and also added to that line's summary entry.
        /// </summary>
        private void DistributeBSCNewest(ActivityBreakdown bscActBD, int cmpID, ComponentInfo cmpInfo,
            IList<string> itemList, int itemCount,
            IList<int> usedCoverages, int numCovs,
            Settings settings)
        {
            // The three arrays run parallel to usedCoverages, so idxCov indexes both.
            GetBscAmountsPerCov(bscActBD, cmpInfo, settings, usedCoverages, out double[] bscBaseAmountPerCov, out double[] bscTaxAmountPerCov, out double[] bscAddonsAmountPerCov);

            for (int idxCov = 0; idxCov < numCovs; idxCov++)
            {
                int covID = usedCoverages[idxCov];

                double[] bscBase = new double[itemCount];
                double[] bscTax = new double[itemCount];
                double[] bscAddons = new double[itemCount];

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    // Items of other coverages keep 0 in all three arrays and so take none of this
                    // coverage's share.
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        bscBase[idxItem] = itemDist.Base;
                        bscTax[idxItem] = itemDist.Tax;
                        bscAddons[idxItem] = itemDist.Addons;
                    }
                }

                // For weights 300 and 100 against a target of 40, a proportional split is 30 and
                // 10; the code then records each slot as that item's share.
                SysMath.ProportionallyAdjustTotal(bscBase, bscBaseAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax, bscTaxAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscAddons, bscAddonsAmountPerCov[idxCov], 2, true);

                m_estData.Estimate.Get(cmpID, out IComponentDoc cmpDoc);
                string cmpCode = cmpDoc.Code;

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        itemDist._bscCode = cmpCode;
                        itemDist._bscAmountByCmpID.Add(cmpID, bscBase[idxItem]);
                        itemDist._taxOnBSCByCmpID.Add(cmpID, bscTax[idxItem]);
                        itemDist._addonsOnBSCByCmpID.Add(cmpID, bscAddons[idxItem]);
                        // With BscIsPwiOnly set, the whole share (base plus tax plus addons) also
                        // builds up in _pwiBSCFullAmount through +=, so several components add
                        // together.
                        if (cmpInfo.BscIsPwiOnly)
                        {
                            itemDist._pwiBSCFullAmount += bscBase[idxItem] + bscTax[idxItem] + bscAddons[idxItem];
                        }

                        // Sum items
                        int sumID = m_estData.Estimate.GetSumIDFromLinID(itemDist.ID);
                        // The summary entry is found from the line's summary ID and activity, so
                        // every line under one summary adds its share to the same summary entry.
                        string actCode = itemDist.Act;
                        ItemDistributed sumItemDist = GetSumInfo(sumID, actCode);
                        if (sumItemDist != null)
                        {
                            sumItemDist._bscCode = cmpCode;
                            sumItemDist._bscAmountByCmpID.Add(cmpID, bscBase[idxItem]);
                            sumItemDist._taxOnBSCByCmpID.Add(cmpID, bscTax[idxItem]);
                            sumItemDist._addonsOnBSCByCmpID.Add(cmpID, bscAddons[idxItem]);
                            if (cmpInfo.BscIsPwiOnly)
                            {
                                sumItemDist._pwiBSCFullAmount += bscBase[idxItem] + bscTax[idxItem] + bscAddons[idxItem];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spreads a BSC over items on behalf of several component IDs at once and returns each
        /// coverage's base target. Each item's coverage share is computed as in
        /// DistributeBSCNewest, then split among cmpIDs in the ratio of what each component already
        /// recorded on that item. The split is added per component to the line entry and its
        /// summary entry.
        /// </summary>
        internal Tuple3Array DistributeFakeCreditBsc(ActivityBreakdown bscActBD, ComponentInfo cmpInfo,
            List<int> cmpIDs, List<string> itemList,
            List<int> usedCoverages,
            Settings settings)
        {
            GetBscAmountsPerCov(bscActBD, cmpInfo, settings, usedCoverages, out double[] bscBaseAmountPerCov, out double[] bscTaxAmountPerCov, out double[] bscAddonsAmountPerCov);

            Tuple3Array ret = new Tuple3Array();
            int numCovs = usedCoverages.Count;
            int itemCount = itemList.Count;
            for (int idxCov = 0; idxCov < numCovs; idxCov++)
            {
                int covID = usedCoverages[idxCov];
                // The returned breakdown holds the coverage's base target before it is spread over
                // items.
                ret.Add(covID, bscBaseAmountPerCov[idxCov]);

                double[] bscBase = new double[itemCount];
                double[] bscTax = new double[itemCount];
                double[] bscAddons = new double[itemCount];

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        bscBase[idxItem] = itemDist.Base;
                        bscTax[idxItem] = itemDist.Tax;
                        bscAddons[idxItem] = itemDist.Addons;
                    }
                }

                SysMath.ProportionallyAdjustTotal(bscBase, bscBaseAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax, bscTaxAmountPerCov[idxCov], 2, true);
                SysMath.ProportionallyAdjustTotal(bscAddons, bscAddonsAmountPerCov[idxCov], 2, true);

                int numCmps = cmpIDs.Count;
                double[,] bscBaseFromCmp = new double[itemCount, numCmps];
                double[,] bscTaxFromCmp = new double[itemCount, numCmps];
                double[,] bscAddonFromCmp = new double[itemCount, numCmps];

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        double baseSum = 0;
                        double taxSum = 0;
                        double addonSum = 0;
                        // Sums what the listed components already recorded on this item,
                        // separately for base, tax and addons; these sums are the denominators of
                        // the split below.
                        foreach (int cmpID in cmpIDs)
                        {
                            baseSum += itemDist._bscAmountByCmpID.GetAmountByID(cmpID);
                            taxSum += itemDist._taxOnBSCByCmpID.GetAmountByID(cmpID);
                            addonSum += itemDist._addonsOnBSCByCmpID.GetAmountByID(cmpID);
                        }

                        for (int idxCmp = 0; idxCmp < numCmps; idxCmp++)
                        {
                            int cmpID = cmpIDs[idxCmp];

                            // A zero or negative sum leaves that row at 0 instead of dividing.
                            // Example: earlier base 30 from component A and 10 from B gives
                            // baseSum 40, so a new base share of 8 splits into 6 for A and 2 for
                            // B.
                            if (!SysMath.IsZeroOrNegative(baseSum))
                            {
                                double portion = itemDist._bscAmountByCmpID.GetAmountByID(cmpID) / baseSum;
                                bscBaseFromCmp[idxItem, idxCmp] = bscBase[idxItem] * portion;
                            }

                            if (!SysMath.IsZeroOrNegative(taxSum))
                            {
                                double portion = itemDist._taxOnBSCByCmpID.GetAmountByID(cmpID) / taxSum;
                                bscTaxFromCmp[idxItem, idxCmp] = bscTax[idxItem] * portion;
                            }

                            if (!SysMath.IsZeroOrNegative(addonSum))
                            {
                                double portion = itemDist._addonsOnBSCByCmpID.GetAmountByID(cmpID) / addonSum;
                                bscAddonFromCmp[idxItem, idxCmp] = bscAddons[idxItem] * portion;
                            }
                        }

                        // This overload works on one row of the 2-D array, with the item's
                        // coverage share as that row's target.
                        SysMath.ProportionallyAdjustTotal(bscBaseFromCmp, idxItem, bscBase[idxItem], 2, true);
                        SysMath.ProportionallyAdjustTotal(bscTaxFromCmp, idxItem, bscTax[idxItem], 2, true);
                        SysMath.ProportionallyAdjustTotal(bscAddonFromCmp, idxItem, bscAddons[idxItem], 2, true);
                    }
                }

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        for (int idxCmp = 0; idxCmp < numCmps; idxCmp++)
                        {
                            int cmpID = cmpIDs[idxCmp];
                            itemDist._bscAmountByCmpID.Add(cmpID, bscBaseFromCmp[idxItem, idxCmp]);
                            itemDist._taxOnBSCByCmpID.Add(cmpID, bscTaxFromCmp[idxItem, idxCmp]);
                            itemDist._addonsOnBSCByCmpID.Add(cmpID, bscAddonFromCmp[idxItem, idxCmp]);
                            // The idxCmp == 0 guard adds the item's full share to
                            // _pwiBSCFullAmount once per item rather than once per component.
                            if (cmpInfo.BscIsPwiOnly && idxCmp == 0)
                            {
                                itemDist._pwiBSCFullAmount += bscBase[idxItem] + bscTax[idxItem] + bscAddons[idxItem];
                            }

                            // Sum items
                            int sumID = m_estData.Estimate.GetSumIDFromLinID(itemDist.ID);
                            string actCode = itemDist.Act;
                            ItemDistributed sumItemDist = GetSumInfo(sumID, actCode);
                            if (sumItemDist != null)
                            {
                                sumItemDist._bscAmountByCmpID.Add(cmpID, bscBaseFromCmp[idxItem, idxCmp]);
                                sumItemDist._taxOnBSCByCmpID.Add(cmpID, bscTaxFromCmp[idxItem, idxCmp]);
                                sumItemDist._addonsOnBSCByCmpID.Add(cmpID, bscAddonFromCmp[idxItem, idxCmp]);
                                if (cmpInfo.BscIsPwiOnly && idxCmp == 0)
                                {
                                    sumItemDist._pwiBSCFullAmount += bscBase[idxItem] + bscTax[idxItem] + bscAddons[idxItem];
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Works out a component's BSC base, tax and addons, then its share for each used coverage.
        /// Base comes from GetBscAmt; addons are overhead plus profit of the "+" activity; tax sums
        /// each sales tax's Total on that activity. Every activity sum is rounded to 2 decimals
        /// before being added.
        /// </summary>
        private void GetBscAmountsPerCov(ActivityBreakdown bscActBD, ComponentInfo cmpInfo, Settings settings, IList<int> usedCoverages,
            out double[] bscBaseAmountPerCov, out double[] bscTaxAmountPerCov, out double[] bscAddonsAmountPerCov)
        {
            ActivityInfo bscActInfo = bscActBD["+"];
            double bscAmt = cmpInfo.GetBscAmt(settings);
            double bscTax = 0;

            ActBDCalcSumValues sInfo = new ActBDCalcSumValues();
            sInfo.vType = ValueType.RCV;
            sInfo.epType = ExtPriceType.Overhead;
            double bscAddons = SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);
            sInfo.epType = ExtPriceType.Profit;
            bscAddons += SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);

            // One Taxes read per configured sales tax, picked by taxNum; with no sales taxes
            // bscTax stays 0.
            int numTaxes = m_estData.Estimate.Prm.SalesTaxes.Items.Count;
            sInfo.epType = ExtPriceType.Taxes;
            for (int idx = 0; idx < numTaxes; idx++)
            {
                sInfo.taxNum = idx;
                sInfo.eptType = ExtPriceTaxType.Total;
                double sum = SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);
                bscTax += sum;
            }

            int numCovs = usedCoverages.Count;
            bscBaseAmountPerCov = new double[numCovs];
            bscTaxAmountPerCov = new double[numCovs];
            bscAddonsAmountPerCov = new double[numCovs];
            // Example: bscAmt 100 with GetBscQtyFrac giving 0.25 and 0.75 yields 25 and 75. The
            // calls below pass these unrounded values with the component's full amount as target.
            for (int idxCov = 0; idxCov < numCovs; idxCov++)
            {
                int covID = usedCoverages[idxCov];
                double covFrac = cmpInfo.GetBscQtyFrac(covID, settings);

                bscBaseAmountPerCov[idxCov] = bscAmt * covFrac;
                bscTaxAmountPerCov[idxCov] = bscTax * covFrac;
                bscAddonsAmountPerCov[idxCov] = bscAddons * covFrac;
            }

            SysMath.ProportionallyAdjustTotal(bscBaseAmountPerCov, bscAmt, 2, true);
            SysMath.ProportionallyAdjustTotal(bscTaxAmountPerCov, bscTax, 2, true);
            SysMath.ProportionallyAdjustTotal(bscAddonsAmountPerCov, bscAddons, 2, true);
        }

        /// <summary>
        /// Runs when the Defect27ResetReprice flag check is false. Unlike DistributeBSCNewest, it
        /// computes the BSC figures inline, takes each coverage's share from a quantity ratio, and
        /// picks tax and addons weights by the Defect49219 flag.
        /// </summary>
        private void DistributeBSCOlder_3(ActivityBreakdown bscActBD, int cmpID, ComponentInfo cmpInfo,
            IList<string> itemList, int itemCount,
            IList<int> usedCoverages, int numCovs,
            Settings settings)
        {
            ActivityInfo bscActInfo = bscActBD["+"];
            
            double bscAmt = cmpInfo.GetBscAmt(settings);
            double bscTax = 0;

            ActBDCalcSumValues sInfo = new ActBDCalcSumValues();
            // The value type used for overhead and profit depends on this defect flag: without the
            // fix it is None, which reads no value, so the BSC addons and taxes stay 0.
            sInfo.vType = m_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect47539) ? ValueType.RCV : ValueType.None;
            sInfo.epType = ExtPriceType.Overhead;
            double bscAddons = SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);
            sInfo.epType = ExtPriceType.Profit;
            bscAddons += SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);

            int numTaxes = m_estData.Estimate.Prm.SalesTaxes.Items.Count;
            sInfo.epType = ExtPriceType.Taxes;
            for (int idx = 0; idx < numTaxes; idx++)
            {
                sInfo.taxNum = idx;
                sInfo.eptType = ExtPriceTaxType.Total;
                double sum = SysMath.Round(bscActInfo.CalculateSum(sInfo), 2);
                bscTax += sum;
            }

            for (int idxCov = 0; idxCov < numCovs; idxCov++)
            {
                int covID = usedCoverages[idxCov];
            
                double[] bscBase = new double[itemCount];
                double[] bscTax1 = new double[itemCount];
                double[] bscTax2 = new double[itemCount];

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        bscBase[idxItem] = itemDist.Base;
                        // With Defect49219 set, tax shares weigh by item Tax and addons shares by
                        // item Addons; otherwise the two weight sources are swapped, while the
                        // targets stay tax for bscTax1 and addons for bscTax2.
                        if (m_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect49219))
                        {
                            bscTax1[idxItem] = itemDist.Tax;
                            bscTax2[idxItem] = itemDist.Addons;
                        }
                        else
                        {
                            bscTax1[idxItem] = itemDist.Addons;
                            bscTax2[idxItem] = itemDist.Tax;
                        }
                    }
                }

                // Coverage share is the coverage's adjusted quantity over the whole adjusted
                // quantity; e.g. 3 of 4 gives 0.75, so a BSC of 100 targets 75. These per-coverage
                // targets are not reconciled to the component total as in GetBscAmountsPerCov.
                double multAmtForCov = cmpInfo.GetOldVerAdjustedQty(covID, true, true, false) /
                    cmpInfo.GetOldVerAdjustedQty(true, true, false);

                SysMath.ProportionallyAdjustTotal(bscBase, bscAmt * multAmtForCov, 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax1, bscTax * multAmtForCov, 2, true);
                SysMath.ProportionallyAdjustTotal(bscTax2, bscAddons * multAmtForCov, 2, true);

                m_estData.Estimate.Get(cmpID, out IComponentDoc cmpDoc);
                string cmpCode = cmpDoc.Code;

                for (int idxItem = 0; idxItem < itemCount; idxItem++)
                {
                    string key = itemList[idxItem];
                    if (GetLinInfo(key, out ItemDistributed itemDist) && itemDist._covID == covID)
                    {
                        itemDist._bscCode = cmpCode;
                        itemDist._bscAmountByCmpID.Add(cmpID, bscBase[idxItem]);
                        // bscTax1 goes to the tax map and bscTax2 to the addons map whichever
                        // weights filled them.
                        itemDist._taxOnBSCByCmpID.Add(cmpID, bscTax1[idxItem]);
                        itemDist._addonsOnBSCByCmpID.Add(cmpID, bscTax2[idxItem]);
                        if (cmpInfo.BscIsPwiOnly)
                        {
                            itemDist._pwiBSCFullAmount += bscBase[idxItem] + bscTax1[idxItem] + bscTax2[idxItem];
                        }

                        // Sum items
                        int sumID = m_estData.Estimate.GetSumIDFromLinID(itemDist.ID);
                        string actCode = itemDist.Act;
                        ItemDistributed sumItemDist = GetSumInfo(sumID, actCode);
                        if (sumItemDist != null)
                        {
                            sumItemDist._bscCode = cmpCode;
                            sumItemDist._bscAmountByCmpID.Add(cmpID, bscBase[idxItem]);
                            sumItemDist._taxOnBSCByCmpID.Add(cmpID, bscTax1[idxItem]);
                            sumItemDist._addonsOnBSCByCmpID.Add(cmpID, bscTax2[idxItem]);
                            if (cmpInfo.BscIsPwiOnly)
                            {
                                sumItemDist._pwiBSCFullAmount += bscBase[idxItem] + bscTax1[idxItem] + bscTax2[idxItem];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns line keys for lines whose summary activity is linked to cmpID. A line is skipped
        /// when its summary item exists and is a credit. Otherwise it is kept if BscIsPwiOnly is
        /// set, or its summary item exists with PaidIfIncurred false, and its summary key is in the
        /// linked set. Lines are visited in GetNthLin order.
        /// </summary>
        private List<string> GetItemsUsingComponent(int cmpID, ComponentInfo cmpInfo)
        {
            List<string> itemList = new List<string>();

            // An empty upgrade map sends every non-credit linked summary item through the direct
            // branch of GetSummaryItemActsUsingComponent.
            SysSortedList<string> sumItemActs = GetSummaryItemActsUsingComponent(cmpID, new Dictionary<int, int>());

            int count = LinCount;
            for (int idxItem = 0; idxItem < count; idxItem++)
            {
                ItemDistributed itemDist = GetNthLin(idxItem);
                if (itemDist != null)
                {
                    int linID = itemDist._id;
                    int sumID = m_estData.Estimate.GetSumIDFromLinID(linID);
                    if (!m_estData.Estimate.Get(sumID, out ISumItemDoc sumItem) || !sumItem.IsCredit)
                    {
                        if (cmpInfo.BscIsPwiOnly || (sumItem != null && !sumItem.PaidIfIncurred))
                        {
                            string act = itemDist._act;
                            string key = BuildKey(sumID, act);
                            if (sumItemActs.Contains(key))
                            {
                                key = BuildKey(linID, act);
                                itemList.Add(key);
                            }
                        }
                    }
                }
            }

            return itemList;
        }

        /// <summary>
        /// Collects summary keys for the activities of non-credit summary items linked to cmpID.
        /// Summary items whose coverage is in addlUpgrdCovs are held back and added only if no
        /// other linked non-credit summary item was found; a single other link drops all held ones.
        /// </summary>
        private SysSortedList<string> GetSummaryItemActsUsingComponent(int cmpID, Dictionary<int, int> addlUpgrdCovs)
        {
            SysSortedList<string> list = new SysSortedList<string>();
            List<ISumItemDoc> upgrades = new List<ISumItemDoc>();
            bool continueWithSameSum = true;

            int numSumLinks = m_estData.GetCmpNumSumLinks(cmpID);
            for (int linkIdx = 0; linkIdx < numSumLinks; linkIdx++)
            {
                int sumID = m_estData.GetCmpNthSumLink(cmpID, linkIdx);
                if (m_estData.Estimate.Get(sumID, out ISumItemDoc sumItem) && !sumItem.IsCredit)
                {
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

            if (continueWithSameSum && upgrades.Count > 0)
            {
                foreach (ISumItemDoc item in upgrades)
                {
                    AddSumItemActsToList(item, cmpID, list);
                }
            }

            return list;
        }

        /// <summary>
        /// Adds one key per activity having at least one assembly that references cmpID; the break
        /// stops after the first match, and AddIfNotExists prevents repeats across calls.
        /// </summary>
        public static void AddSumItemActsToList(ISumItemDoc sumItem, int cmpID, SysSortedList<string> list)
        {
            foreach (ISumActivityDoc actDoc in sumItem.SumActivities.Items)
            {
                foreach (ISumAssemblyDoc assmDoc in actDoc.SumAssemblies.Items)
                {
                    if (assmDoc.CmpRef == cmpID)
                    {
                        string key = BuildKey(sumItem.ID, actDoc.Act);
                        list.AddIfNotExists(key);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds summary keys from other ContractorLabComponents entries that share cmpID's code but
        /// not its ID, applying the same upgrade rule to each; duplicate keys are dropped.
        /// </summary>
        private void AddSumItemActsUsingSameCmpCodeAndDiffID(int cmpID, SysSortedList<string> list, Dictionary<int, int> addlUpgrdCovs)
        {
            if (m_estData.Estimate.Get(cmpID, out IComponentDoc cmpDoc))
            {
                string cmpCode = cmpDoc.Code;
                foreach (IContractorLabComponentDoc lcDoc in m_estData.Estimate.EmbeddedPL.Components.ContractorLabComponents.Items)
                {
                    if (lcDoc.Code == cmpCode && cmpID != lcDoc.ID)
                    {
                        SysSortedList<string> l = GetSummaryItemActsUsingComponent(lcDoc.ID, addlUpgrdCovs);
                        foreach (string key in l)
                        {
                            list.AddIfNotExists(key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each coverage of the estimate, aligns three lists to report figures: non-PWI lines
        /// to the no-PWI totals, PWI lines to the PWI totals with zero depreciation targets, and
        /// summaries to the full totals. E.g. addons 120 with PWI addons 20 give 100 for non-PWI
        /// lines, 20 for PWI lines and 120 for summaries.
        /// </summary>
        internal void AdjustTotalsToMatchReportTotals(ReportTotals reportTotals)
        {
            foreach (ICoverageDoc covDoc in m_estData.Estimate.Adm.CoverageLossInfo.Coverages.Items)
            {
                int covID = covDoc.ID;

                double addons = SysMath.Round(reportTotals.GetAddons1WithPermitAndFeesAmountByCov(covID), 2) + 
                                SysMath.Round(reportTotals.GetAddons2WithPermitAndFeesAmountByCov(covID), 2);
                double addonsPWI = SysMath.Round(reportTotals.GetAddons1PWIAmountByCov(covID), 2) + SysMath.Round(reportTotals.GetAddons2PWIAmountByCov(covID), 2);

                double recDep = reportTotals.GetRecoverableDeprecWithAddonsByCov(covID);
                double nonRecDep = reportTotals.GetNonRecoverableDeprecWithAddonsByCov(covID);
                double totalBSC = reportTotals.GetBSCNoPWIByCov(covID);
                double totalTax = reportTotals.GetSalesTaxAmountNoPwiNoAddlChargesByCov(covID);
                double totalAddons = addons - addonsPWI;

                AdjustTotalsToMatchReportTotals(covID, m_linNonPwiData, totalBSC, totalTax, totalAddons, recDep, nonRecDep);

                totalBSC = reportTotals.GetBSCPWIByCov(covID);
                totalTax = reportTotals.GetSalesTaxPWIAmountByCov(covID);
                totalAddons = addonsPWI;
                AdjustTotalsToMatchReportTotals(covID, m_linPwiData, totalBSC, totalTax, totalAddons, 0, 0);

                totalBSC = reportTotals.GetBSCByCov(covID);
                totalTax = reportTotals.GetSalesTaxAmountByCov(covID);
                totalAddons = addons;
                AdjustTotalsToMatchReportTotals(covID, m_sumData, totalBSC, totalTax, totalAddons, recDep, nonRecDep);
            }
        }

        /// <summary>
        /// Aligns one list's entries for a coverage in a fixed order: BSC base (only with
        /// Defect43810 set), tax, addons, recoverable and non-recoverable depreciation, then the
        /// RCV cap and salvage limits. The RCV cap reads the already adjusted tax, addons and BSC
        /// amounts, so it must come last among the adjustments.
        /// </summary>
        private void AdjustTotalsToMatchReportTotals(int covID, SysSortedList<string, ItemDistributed> fullList,
                double totalBSC, double totalTax, double totalAddons,
                double totalRecDeprec, double totalNonRecDeprec)
        {
            // Pull out LinItems for the coverage
            List<ItemDistributed> covList = new List<ItemDistributed>();
            foreach (ItemDistributed linItem in fullList.Values)
            {
                if (linItem._covID == covID)
                {
                    covList.Add(linItem);
                }
            }

            int numItems = covList.Count;
            // Sized 2n so line tax and tax-on-BSC share one target: with two items vals is [tax0,
            // tax1, bscTax0, bscTax1], and the second half goes back through AdjustTotal.
            double[] vals = new double[numItems * 2];

            // With Defect43810 set, each item's BSC base total is aligned to totalBSC and pushed
            // back into its per-component map through AdjustTotal.
            if (m_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect43810))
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
                vals[idx + numItems] = covList[idx]._taxOnBSCByCmpID.GetTotal();
            }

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

            // Depreciation has no BSC half, so a fresh n-length array is used.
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

            AdjustRecDeprecToNotExceedRCV(covList);

            //If Salvage due to deprec exceeds the ACV then adjust it so it equals the ACV
            for (int idx = 0; idx < numItems; idx++)
            {
                ItemDistributed iDist = covList[idx];
                double acv = iDist.ACV;
                // Magnitudes are compared, so sign is ignored; a capped value takes ACV itself,
                // e.g. salvage -80 against ACV 50 becomes 50.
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
        /// Caps each nonzero recoverable depreciation at the item's RCV (base, BSC base, addons,
        /// tax, addons on BSC, tax on BSC) by magnitude, keeping the removed amount in recDepDif.
        /// Items below their cap take the difference back in 0.01 steps, one step per item per
        /// pass. At most two passes run, ending early once recDepDif compares equal to 0.
        /// </summary>
        private static void AdjustRecDeprecToNotExceedRCV(IList<ItemDistributed> list)
        {
            int count = list.Count;
            double recDepDif = 0;

            for (int extra = 0; extra < 2; extra++)
            {
                for (int idx = 0; idx < count; idx ++)
                {
                    ItemDistributed itemDist = list[idx];
                    double recDep = itemDist.RecDepreciation;
                    if (SysMath.CompareDoubles(recDep, 0.0) != 0)
                    {
                        double rcv = itemDist._base + itemDist._bscAmountByCmpID.GetTotal() + itemDist._addons + itemDist._tax +
                            itemDist.AddonsOnBSC + itemDist.TaxOnBSC;

                        int comp = SysMath.CompareDoubles(System.Math.Abs(recDep), System.Math.Abs(rcv));
                        if (comp > 0)
                        {
                            // Example: recDep 105 against RCV 100 sets recDep to 100 and adds 5 to
                            // recDepDif.
                            recDepDif += (recDep - rcv);
                            itemDist._recDep = rcv;
                        }
                        else if (comp < 0 && SysMath.CompareDoubles(recDepDif, 0) != 0)
                        {
                            // A remainder of at least 0.01 moves 0.01 onto this item; any other
                            // nonzero remainder takes 0.01 off this item and adds it back to
                            // recDepDif.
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
                }

                if (SysMath.CompareDoubles(recDepDif, 0) == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns, by coverage, the BSC base that cmpID recorded on each summary activity linked
        /// to it; keys with no summary entry are skipped. Same-code components' keys join when
        /// Defect55788 is set or Defect53606 is not, and their amounts are still read under cmpID.
        /// </summary>
        internal Tuple3Array GetBSCBaseForCoverages2(int cmpID, Dictionary<int, int> addlUpgrdCovs)
        {
            Tuple3Array ret = new Tuple3Array();
            SysSortedList<string> sumItemActsUsingComponent = GetSummaryItemActsUsingComponent(cmpID, addlUpgrdCovs);
            if (m_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect55788) ||
                !m_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect53606))
            {
                AddSumItemActsUsingSameCmpCodeAndDiffID(cmpID, sumItemActsUsingComponent, addlUpgrdCovs);
            }

            int count = sumItemActsUsingComponent.Count;
            for (int idxItem = 0; idxItem < count; idxItem++)
            {
                string key = sumItemActsUsingComponent[idxItem];
                if (m_sumData.ContainsKey(key))
                {
                    int covID = m_sumData[key]._covID;
                    ret.Add(covID, m_sumData[key]._bscAmountByCmpID.GetAmountByID(cmpID));
                }
            }

            return ret;
        }
    }
}
