using System;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Collects the summary line items that match a negotiated discount for the estimate's profile
    /// and keeps each amount twice, normal and discounted, along with running totals by category,
    /// by sales tax level, and for items and O&amp;P.
    /// </summary>
    public  class DiscountedItemAmounts
    {
        private const int DEC_PLACES = 3;
        private readonly EstDataBase _estData;
        private SysSortedList<DiscountedItemInfo> _items;
        private SysSortedList<string, NormalAndDiscounted> _catTotals;
        private SysSortedList<int, NormalAndDiscounted> _taxTotals;
        public NormalAndDiscounted ItemTotal { get; set; }
        public NormalAndDiscounted OandPTotal { get; set; }

        #region Public Methods

        public DiscountedItemAmounts(EstDataBase estData)
        {
            _estData = estData;
        }

        /// <summary>
        /// Number of DiscountedItemInfo currently tracked.
        /// </summary>
        public int NumberOfItems { get { return _items == null ? 0 : _items.Count; } }

        /// <summary>
        /// Calculate the detail amounts in IDiscountedItems.
        /// </summary>
        /// <param name="discountedItems">IDiscountedItems to accumulate.</param>
        public void Accumulate(IDiscountedItems discountedItems)
        {
            // Organize the items for better comparisson.
            if (discountedItems == null)
            {
                return;
            }
            // Only discounts whose data set ID is a suffix of the profile company code take part;
            // with no profile code nothing matches and accumulation stops here.
            var discItemsForDataSet = discountedItems.GetItemsForDataSet(_estData.Estimate.XNetInfo.ProfileCompanyCode);
            if (discItemsForDataSet.Count == 0)
            {
                return;
            }
            // The collections and totals are only created once there is at least one matching
            // discount. Until then the getters return empty or zero results, and a later
            // Accumulate call replaces everything from the previous call instead of adding to it.
            _items = new SysSortedList<DiscountedItemInfo>();
            _catTotals = new SysSortedList<string, NormalAndDiscounted>();
            _taxTotals = new SysSortedList<int, NormalAndDiscounted>();

            ItemTotal = new NormalAndDiscounted();
            OandPTotal = new NormalAndDiscounted();

            // Process all items from summary.
            foreach (ISumItemDoc sumItem in _estData.Estimate.EmbeddedPL.SumItems.Items)
            {
                // Does this summary item match one of the discounted items.
                IDiscountedItem discountedItem;
                // Lookup goes through DiscountedItemKey ordering, so a discount selector
                // containing "*" can match many summary selectors in the same category.
                if (discItemsForDataSet.TryGetValue(new DiscountedItemKey(sumItem.Cat, sumItem.Sel), out discountedItem))
                {
                    CollectInfoFromSumItem(sumItem, discountedItem.DiscountType, discountedItem.DiscountRate);
                }
            }
        }

        /// <summary>
        /// Get a DiscountedItemInfo, by index, from the items managed by this class. 
        /// This is generally used after calls to Accumulate to enumerate the accumulated items.
        /// </summary>
        /// <param name="idx">Index of the item (0-based).</param>
        /// <param name="itemInfo">the DiscountedItemInfo at _on successful return. NULL otherwise.</param>
        /// <returns>true if successful.</returns>
        public bool GetItemByIndex(int idx, out DiscountedItemInfo itemInfo)
        {
            // A negative index is not rejected here and goes straight to the indexer.
            if (_items != null && idx < _items.Count)
            {
                itemInfo = _items[idx];
                return true;
            }
            itemInfo = null;
            return false;
        }

        /// <summary>
        /// Get totals for a category. This is generally called after Accumulate has been called.
        /// </summary>
        /// <param name="categoryCode">category to find.</param>
        /// <returns>Totals for the category or an empty NormalAndDiscounted if not found.</returns>
        /// <remarks>Discounted is also totaled throughout the accumulation process.</remarks>
        public NormalAndDiscounted GetTotalForCategory(string categoryCode)
        {
            NormalAndDiscounted catTotal;
            if (_catTotals == null || !_catTotals.TryGetValue(categoryCode, out catTotal))
            {
                catTotal = new NormalAndDiscounted();
            }
            return catTotal;
        }

        /// <summary>
        /// Get the first total, by category, from the accumulated category codes. This is generally called after Accumulate has been called.
        /// </summary>
        /// <param name="catCode">The first category code, on successful return. Null otherwise.</param>
        /// <param name="total">The category's total on successful return. Null otherwise.</param>
        /// <returns>true if category data is available, other wise false.</returns>
        /// <remarks>Discounted is also totaled throughout the accumulation process.</remarks>
        public bool GetFirstCategoryTotal(out string catCode, out NormalAndDiscounted total)
        {
            if (_catTotals == null || _catTotals.Count == 0)
            {
                catCode = null;
                total = null;
                return false;
            }
            catCode = _catTotals.Keys[0];
            total = _catTotals.Values[0];
            // Returns false when the first key is empty or its total is null, even though category
            // data exists.
            return ((!string.IsNullOrEmpty(catCode)) && (total != null));
        }

        /// <summary>
        /// Get the next total, by category, from the accumulated category codes. This is generally called after a successful call to GetFirstCategoryTotal.
        /// </summary>
        /// <param name="catCode">Category Code last success call to GetFirstCategoryTotal or GetNextCategoryTotal</param>
        /// <param name="total">The category's Total last success call to GetFirstCategoryTotal or GetNextCategoryTotal</param>
        /// <returns>true if data is available, otherwise false.</returns>
        /// <remarks>Discounted is also totaled throughout the accumulation process.</remarks>
        public bool GetNextCategoryTotal(ref string catCode, ref NormalAndDiscounted total)
        {
            if (_catTotals == null || _catTotals.Count == 0)
            {
                return false;
            }
            // Iteration is stateless: the caller's last category code is looked up again, so a
            // code that is not in the list ends the walk.
            int idx = _catTotals.IndexOfKey(catCode);
            int idxNext = idx + 1;
            if (idx == -1 || idxNext >= _catTotals.Count)
            {
                return false;
            }

            catCode = _catTotals.Keys[idxNext];
            total = _catTotals.Values[idxNext];
            return ((!string.IsNullOrEmpty(catCode)) && (total != null));
        }

        /// <summary>
        /// Get totals for a tax. This is generally called after Accumulate has been called.
        /// </summary>
        /// <param name="taxNum">Tax number to get.</param>
        /// <returns>Totals for the tax or an empty NormalAndDiscounted if not found.</returns>
        /// <remarks>Discounted is also totaled throughout the accumulation process.</remarks>
        public NormalAndDiscounted GetTotalForTax(int taxNum)
        {
            NormalAndDiscounted taxTotal;

            if (_taxTotals == null || !_taxTotals.TryGetValue(taxNum, out taxTotal))
            {
                taxTotal = new NormalAndDiscounted();
            }
            return taxTotal;
        }

        /// <summary>
        /// Get the total of all tayes. This is generally called after Accumulate has been called.
        /// </summary>
        /// <returns>Totals for all taxes.</returns>
        /// <remarks>Discounted is also totaled throughout the accumulation process.</remarks>
        public NormalAndDiscounted GetTotalTax()
        {
            NormalAndDiscounted total = new NormalAndDiscounted();

            if (_taxTotals != null)
            {
                foreach (NormalAndDiscounted val in _taxTotals.Values)
                {
                    // Tax totals are summed in tax-level order; an empty list gives a zero
                    // NormalAndDiscounted.
                    total += val;
                }
            }
            return total;
        }

        /// <summary>
        /// Grand totals of items, O&P items and sales taxes. This is generally called after Accumulate has been called.
        /// </summary>
        /// <returns>Grand Totals.</returns>
        public NormalAndDiscounted GetTotals()
        {
            var total = new NormalAndDiscounted();
            if (ItemTotal != null)
            {
                total += ItemTotal;
            }
            if (OandPTotal != null)
            {
                total += OandPTotal;
            }
            // Taxes are added only after Accumulate has built the tax list; before that, the item
            // and O&P totals are null and the grand total is zero.
            if (_taxTotals != null)
            {
                total += GetTotalTax();
            }
            return total;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Get an accumulate summary item.
        /// </summary>
        /// <param name="sumItem">The summary item we're currently looking at.</param>
        /// <param name="discountType">Discount type for the item.</param>
        /// <param name="discountRate">Discount rate for the item.</param>
        /// <remarks>Some summary items actually contains info for two items (R&R). We handle that here.</remarks>
        private void CollectInfoFromSumItem(ISumItemDoc sumItem, DiscountTypeEnum discountType, double discountRate)
        {
            int sumID = sumItem.ID;
            var projTransferCtr = _estData.CreateNewTransferContainerWithItem();
            ITransferItemDoc trItem = (ITransferItemDoc)projTransferCtr.Item;
            trItem.GetFromSum(projTransferCtr.Container, _estData.GetGeneralDataProvider().GetTranslator(), _estData.Estimate, sumItem, null, ItemFlags.SumFill);

            // An "&" summary line holds both remove and replace quantities. It is split into two
            // entries, "+" and "-", and only the second is flagged as the second part, so the two
            // stay distinct when CompareTo merges items.
            if (sumItem.Act == "&")
            {
                // We have a combination remove & replace item - two activities for a single Sum line item.
                // Use "+" for remove activity
                ProcessSummaryItem(sumID, trItem, "+", false, discountType, discountRate, projTransferCtr);
                // Use "-" for replace activity 
                ProcessSummaryItem(sumID, trItem, "-", true, discountType, discountRate, projTransferCtr);
            }
            else
            {
                // single line item with one activity, including within an R &R.
                ProcessSummaryItem(sumID, trItem, sumItem.Act, false, discountType, discountRate, projTransferCtr);
            }
        }

        private void ProcessSummaryItem(
            int sumID, 
            ITransferItemDoc trItem, 
            string act, 
            bool is2ndPartOfRR, 
            DiscountTypeEnum discountType, 
            double discountRate,
            ITransferContainerWithItem transferContainer)
        {
            int mark;
            double qty, sumPrice;
            _estData.GetExtendedSummaryInfo(sumID, act,
                null,   // no group marks
                true,   // IncludeAdjustExcludeQuantities
                false,  // IncludeSummarizeQuantities,
                out mark, out qty, out sumPrice, trItem);

            // Activities with no quantity are skipped entirely, so they add nothing to the items,
            // categories or tax totals.
            if (SysMath.IsZero(qty))
            {
                return;
            }

            // The transfer item is shared by both halves of a remove and replace line, so its
            // quantity is reset for each activity before pricing.
            trItem.Qty = qty;
            var itemInfo = new DiscountedItemInfo
            {
                CategoryCode = trItem.Cat,
                SelectorCode = trItem.Sel,
                ActivityCode = act,
                Description = trItem.Desc,
                Quantity = qty,
                Unit = trItem.Unit,
                Is2ndPartOfRemoveAndReplace = is2ndPartOfRR,
                ExtendedPrice = new NormalAndDiscounted { Normal = sumPrice, Discounted = sumPrice }   // likely will be replaced.
            };
            var tia = trItem.ItemActivities.GetByActivity(act);
            // With no matching activity, the item keeps only its summary price, with no O&P and no
            // taxes.
            if (tia != null)
            {
                // Calc data for Normal and discounted.
                GetInfoFromItemActivity(itemInfo, tia, discountType, discountRate, transferContainer);
            }
            AddItem(itemInfo);
        }

        private void GetInfoFromItemActivity(
            DiscountedItemInfo itemInfo,
            ITransferItemActivityDoc itemAct,
            DiscountTypeEnum discountType,
            double discountRate,
            ITransferContainerWithItem transferContainer)
        {
            double amt = itemAct.GetUnitPrice(true, transferContainer.Item.Homeowner, transferContainer.Item.CreditItem, _estData.GetUnitPriceDecPlaces());
            itemInfo.UnitPrice = new NormalAndDiscounted { Normal = amt, Discounted = amt };
            // Stash info for UnitPriceVariationReport
            itemInfo.UnitPriceInfo = new VariationUnitPriceInfo
            {
                LaborBase = itemAct.LabBase,
                LaborBurden = itemAct.LabBurden,
                LaborMarkup = itemAct.LabMarkup,
                ContractorSuppliedMaterial = itemAct.MatCS,
                NonContractorSuppliedMaterial = itemAct.MatNCS,
                Equipment = itemAct.Equipment,
                MarketConditions = itemAct.MarketConditions,
                HomeOwnerAdjustments = itemAct.HomeownerAdjustment
            };

            ICoverageDoc coverageDoc;
            ((IProjectDoc)_estData.Estimate).Get(transferContainer.Item.KnownCoverageID, out coverageDoc);
            var actName = itemAct.Act;
            var epData = new ExtendedPriceData();
            var epc = new ProjExtendedPriceCalculator(_estData);
            string pricelistCodes;
            // final price
            epData.GetFromTransferItem(epc, transferContainer, _estData.Estimate.Prm.UsingTaxableDefaultsPricelist,
                actName, true /* item is in estimate */,
                true /* insured portion*/,
                true /* apply labor efficiency */,
                true /*returnTaxes*/,
                _estData.Estimate.Prm.LaborEfficienciesTypeValue,
                _estData.Estimate.EmbeddedPL.CategoryForRemove,
                out pricelistCodes,
                coverageDoc.Factor);

            ExtendedPriceData discountedExtPrData;
            // The normal price data is built first; the discounted copy below is priced separately
            // so that the normal amounts are never changed.
            bool applied = GetDiscountedItemActivityInfo(transferContainer, itemInfo, actName, discountType, discountRate, epc, out discountedExtPrData);

            amt = epData.GetAddonsTotal();
            itemInfo.OandP = new NormalAndDiscounted { Normal = amt, Discounted = amt };
            // If no discount was applied, the discounted O&P and taxes stay equal to the normal
            // ones.
            if (applied)
            {
                itemInfo.OandP.Discounted = discountedExtPrData.GetAddonsTotal();
            }

            itemInfo.SalesTaxes = new SysSortedList<int, NormalAndDiscounted>();
            int cntTaxes = _estData.Estimate.Prm.SalesTaxes.Items.Count;
            // Tax entries are keyed by the position of each sales tax in the estimate parameters,
            // starting from 0, and that key is also used for the totals in _taxTotals.
            for (var i = 0; i < cntTaxes; ++i)
            {
                amt = epData.GetTax(ExtendedPriceData.TaxType.TaxTotal, i);
                var taxAmt = new NormalAndDiscounted { Normal = amt, Discounted = amt };
                if (applied)
                {
                    taxAmt.Discounted = discountedExtPrData.GetTax(ExtendedPriceData.TaxType.TaxTotal, i);
                }
                itemInfo.SalesTaxes.Add(i, taxAmt);
            }
        }

        /// <summary>
        /// Get "Discounted" calculations for the accumulated item.
        /// Use the item activity/activities to determine how to discount the price according to the discount specification for the line item.
        /// </summary>
        /// <param name="transferContainer">Transfer container with item.</param>
        /// <param name="itemInfo">Accumulated item the may need to be updated for discounts.</param>
        /// <param name="act">Activity we're using to determine the activity type.</param>
        /// <param name="discountType">Discount type (applied to Activity cost).</param>
        /// <param name="discountRate">Discount rate.</param>
        /// <param name="epc">ProjExtendedPriceCalculator that we used to create the non-discounted item price.</param>
        /// <param name="discountedExtPrData">Discounted price data - null on failure.</param>
        /// <returns>true if discounted data is available, otherwise false.</returns>
        private bool GetDiscountedItemActivityInfo(
            ITransferContainerWithItem transferContainer, 
            DiscountedItemInfo itemInfo, 
            string act, 
            DiscountTypeEnum discountType, 
            double discountRate,
            ExtendedPriceCalculator epc,
            out ExtendedPriceData discountedExtPrData)
        {
            discountedExtPrData = null;
            // The check on zero quantity guards the divisions by qty below.
            if (SysMath.IsZero(transferContainer.Item.Qty))
            {
                return false;
            }
            ICoverageDoc coverageDoc;
            ((IProjectDoc)_estData.Estimate).Get(transferContainer.Item.KnownCoverageID, out coverageDoc);

            // Create a new item with the base values. This will allow us to set the discount on each activty individually, therefore 
            // preserving the necessary data to create reports that rely on unit prices (such as UnitPriceVariation and DiscountedItemDetail).
            var discountedTrCtr = _estData.CreateNewTransferContainerWithItem();
            // The discount is worked out on a copy of the container, so the transfer item used for
            // the normal price keeps its original component values.
            transferContainer.Container.CopyTo(discountedTrCtr.Container);
            discountedTrCtr = discountedTrCtr.WithItem(discountedTrCtr.Container.Items.Items.First());

            discountedExtPrData = new ExtendedPriceData();
            string pricelistCodes;
            if (discountedExtPrData.GetFromTransferItem(epc, discountedTrCtr, _estData.Estimate.Prm.UsingTaxableDefaultsPricelist,
                act, 
                true, // item is in estimate
                true, // insured portion
                true, // apply labor efficiency
                true, //returnTaxes
                _estData.Estimate.Prm.LaborEfficienciesTypeValue,
                _estData.Estimate.EmbeddedPL.CategoryForRemove,
                out pricelistCodes,
                coverageDoc.Factor))
            {
                if (discountedExtPrData.ApplyDiscount(discountType, discountRate))
                {
                    double qty = discountedTrCtr.Item.Qty;
                    // Unit prices are rounded to 3 places and extended prices to 2. For example, a
                    // discounted base of 100.00 over a quantity of 3 gives a unit price of 33.333.
                    itemInfo.UnitPrice.Discounted = SysMath.Round(discountedExtPrData.BasePrice / qty, DEC_PLACES);
                    itemInfo.ExtendedPrice.Discounted = SysMath.Round(discountedExtPrData.BasePrice, 2);
                    itemInfo.DiscountedUnitPriceInfo = new VariationUnitPriceInfo
                    {
                        LaborBase = SysMath.Round(discountedExtPrData.LabBase / qty, DEC_PLACES),
                        LaborBurden = SysMath.Round(discountedExtPrData.LabBurden / qty, DEC_PLACES),
                        LaborMarkup = SysMath.Round(discountedExtPrData.LabMarkup / qty, DEC_PLACES),
                        ContractorSuppliedMaterial = SysMath.Round(discountedExtPrData.MatCS / qty, DEC_PLACES),
                        NonContractorSuppliedMaterial = SysMath.Round(discountedExtPrData.MatNCS / qty, DEC_PLACES),
                        Equipment = SysMath.Round(discountedExtPrData.Equipment / qty, DEC_PLACES),
                        MarketConditions = SysMath.Round(discountedExtPrData.MarketConditions / qty, DEC_PLACES),
                        HomeOwnerAdjustments = SysMath.Round(discountedExtPrData.HomeownerAdjustment / qty, DEC_PLACES)
                    };

                    // Now adjust the original values to create the add ons and taxes. 
                    // Addons and taxes are a percentage of the base, so we'll compare taxes and add ons to check accuracy.
                    var tia = discountedTrCtr.Item.ItemActivities.GetByActivity(act);
                    if (tia != null)
                    {
                        // The component values are now totals for the whole quantity, so quantity
                        // is set to 1 before O&P and taxes are worked out again, to avoid
                        // multiplying by the quantity a second time.
                        discountedTrCtr.Item.Qty = 1;
                        tia.Equipment = discountedExtPrData.Equipment;
                        tia.LabBase = discountedExtPrData.LabBase;
                        tia.LabBurden = discountedExtPrData.LabBurden;
                        tia.LabMarkup = discountedExtPrData.LabMarkup;
                        tia.MatCS = discountedExtPrData.MatCS;
                        tia.MatNCS = discountedExtPrData.MatNCS;
                        tia.MarketConditions = discountedExtPrData.MarketConditions;
                        tia.HomeownerAdjustment = discountedExtPrData.HomeownerAdjustment;
                        discountedExtPrData.CalculateAddonsAndTaxes(
                            tia,
                            _estData.Estimate.Prm.UsingTaxableDefaultsPricelist,
                            1,
                            discountedTrCtr,
                            epc,
                            true,
                            true,
                            _estData.Estimate.EmbeddedPL.CategoryForRemove,
                            out pricelistCodes);
                    }
                    return true;
                }
                // Discount wasn't applied - re-evaluate Unit Price info to make sure its values are not based on a discounted price
                itemInfo.DiscountedUnitPriceInfo = new VariationUnitPriceInfo(itemInfo.UnitPriceInfo);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Add or update an item. If an existing item can be found, add to it, otherwise add it to the collection.
        /// This will also keep track of the totals for categories and Sales Tax levels.
        /// </summary>
        /// <param name="item">Item to add or update.</param>
        private void AddItem(DiscountedItemInfo item)
        {
            // Can we isolate just this item and set the amounts?
            int idx = _items.IndexOf(item);
            // IndexOf uses CompareTo, so entries with the same category, selector, activity,
            // description, unit and both unit prices are merged into one entry with summed
            // quantity and extended price. The O&P and taxes of the merged entry are not combined
            // on the stored item; they go only into the running totals.
            if (idx == -1)
            {
                // If not, we'll just add it.
                _items.Add(item);
            }
            else
            {
                _items[idx].Add(item);
            }
            ItemTotal += item.ExtendedPrice;
            if (item.OandP != null)
            {
                OandPTotal += item.OandP;
            }

            // Track each tax type.
            if (item.SalesTaxes != null)
            {
                foreach (int taxLevel in item.SalesTaxes.Keys)
                {
                    NormalAndDiscounted val;
                    if (item.SalesTaxes.TryGetValue(taxLevel, out val))
                    {
                        if (_taxTotals.ContainsKey(taxLevel))
                        {
                            _taxTotals[taxLevel] += val;
                        }
                        else
                        {
                            // The first tax value for a level is stored by reference. Later
                            // additions go through += on the list entry and depend on
                            // NormalAndDiscounted addition returning a new value.
                            _taxTotals.Add(taxLevel, val);
                        }
                    }
                }
            }

            // Track categories too.
            if (_catTotals.ContainsKey(item.CategoryCode))
            {
                _catTotals[item.CategoryCode] += item.ExtendedPrice;
            }
            else
            {
                _catTotals.Add(item.CategoryCode, item.ExtendedPrice);
            }
        }
        #endregion

    }
}
