/*
 * Holds estimate-wide facts for rules: the item list plus stored counts, totals and flags that
 * this class only carries, and query methods that count or test items by cat/sel pattern. Every
 * query runs through FilterItems, which applies the inherited ItemMatchesQuery to each item and
 * then an optional exact Activity filter. The subsets for modified unit prices, overhead and
 * profit, and labor components are recomputed from EstimateItems on each read. These subsets and
 * AreOverheadAndProfitZero are left out of JSON, so only the item list and the stored values are
 * serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeEffects.Rule.Attributes;
using Newtonsoft.Json;

namespace Jalterel.Rules.EvaluationObjects
{
    public class InspectableFields : InspectableEvaluationObject
    {
        /// <summary>
        /// Everything the cat/sel queries search; each item's Category and Selector form the key
        /// that the base class matches.
        /// </summary>
        [Field(DisplayName = "Items in the Estimate", Group = "Items in the Estimate")]
        public List<InspectableItem> EstimateItems { get; set; } = new List<InspectableItem>();

        [Method("Count Of Items In the Estimate For Cat/Sel", Group = "Items in the Estimate")]
        public int GetItemCount(string catSelQuery)
        {
            var itemCollection = FilterItems(catSelQuery);
            return itemCollection.Count();
        }

        [Method("Items Exist In the Estimate For Cat/Sel", Group = "Items in the Estimate")]
        public bool DoesItemExist(string catSelQuery)
        {
            var itemCollection = FilterItems(catSelQuery);
            return itemCollection.Count() > 0;
        }

        [Method("Count Of Items In the Estimate For Cat/Sel And Activity", Group = "Items in the Estimate")]
        public int GetItemCountWithActivity(string catSelQuery, string activity)
        {
            var itemCollection = FilterItems(catSelQuery, activity);
            return itemCollection.Count();
        }

        [Method("Items Exist In the Estimate For Cat/Sel And Activity", Group = "Items in the Estimate")]
        public bool DoesItemExistWithActivity(string catSelQuery, string activity)
        {
            var itemCollection = FilterItems(catSelQuery, activity);
            return itemCollection.Count() > 0;
        }

        [Method("Count Of Items In the Estimate With Overhead And Profit For Cat/Sel", Group = "Overhead & Profit")]
        public int GetOpableItemCount(string catSelQuery)
        {
            // Searches only the items whose AreOverheadAndProfitApplicable is true, passing "*" so
            // that no activity filter applies.
            var itemCollection = FilterItems(catSelQuery, "*", EstimateItemsWithOverheadAndProfit);
            return itemCollection.Count();
        }

        [Method("Count Of Items In the Estimate With Labor Component For Cat/Sel", Group = "Labor")]
        public int GetItemWithLaborComponentCount(string catSelQuery)
        {
            // Same pattern as above, limited to items with HasLaborComponent.
            var itemCollection = FilterItems(catSelQuery, "*", EstimateItemsWithLaborComponent);
            return itemCollection.Count();
        }

        [Method("All Items Of First Collection Exist In Second Collection", Group = "Items in the Estimate")]
        public bool Contains<T>(IEnumerable<T> collection1, IEnumerable<T> collection2)
        {
            return !collection1.Except(collection2).Any();
        }

        [Field(DisplayName = "All Applicable Deductibles Are Set To Zero", Settable = false, Group = "Deductibles")]
        public bool HasZeroDeductibleCoverages { get; set; }

        [Field(DisplayName = "Number Of Coverages", Settable = false, Group = "Coverages")]
        public int CoveragesCount { get; set; }

        [Field(DisplayName = "A Coverage Name Is Blank", Settable = false, Group = "Coverages")]
        public bool HasBlankCoverageName { get; set; }

        [Field(DisplayName = "Total Number Of Minimum Charges", Settable = false, Group = "Labor")]
        public int MinimumChargesCount { get; set; }

        [Field(DisplayName = "Number Of Labor Trades", Settable = false, Group = "Labor")]
        public int LaborTradesCount { get; set; }

        [Field(DisplayName = "Maximum modifiable unit price", Settable = false, Group = "Modifications")]
        public double MaxModifiableUnitPrice { get; set; }

        [Field(DisplayName = "Items with a modified unit price", Group = "Modifications")]
        [JsonIgnore]
        public List<InspectableItem> ItemsWithModifiedUnitPrices => EstimateItems.Where(item => item.IsUnitPriceModified).ToList();

        [Field(DisplayName = "Items in the Estimate With Overhead And Profit", Group = "Overhead & Profit")]
        [JsonIgnore]
        public List<InspectableItem> EstimateItemsWithOverheadAndProfit => EstimateItems.Where(item => item.AreOverheadAndProfitApplicable).ToList();

        [Field(DisplayName = "Overhead", Settable = false, Group = "Overhead & Profit")]
        public double Overhead { get; set; }
        
        [Field(DisplayName = "Profit", Settable = false, Group = "Overhead & Profit")]
        public double Profit { get; set; }
        
        [Field(DisplayName = "Ignoring Overhead And Profit", Settable = false, Group = "Overhead & Profit")]
        public bool IgnoreOverheadAndProfit { get; set; }
        
        [Field(DisplayName = "Overhead And Profit Are Zero", Settable = false, Group = "Overhead & Profit")]
        [JsonIgnore]
        public bool AreOverheadAndProfitZero
        {
            get
            {
                // Exact floating-point comparison with no tolerance, unlike Diff's 1e-6 check, so
                // 0.0000001 counts as non-zero.
                return Overhead == 0 && Profit == 0;
            }
        }

        [Field(DisplayName = "Items in the Estimate With A Labor Component", Group = "Labor")]
        [JsonIgnore]
        public List<InspectableItem> EstimateItemsWithLaborComponent => EstimateItems.Where(item => item.HasLaborComponent).ToList();

        [Field(DisplayName = "The Maximum Number Of Items In The Estimate With A Labor Component", Settable = false, Group = "Labor")]
        public int MaxItemsWithLaborComponent { get; set; }

        [Field(DisplayName = "The Dates Of All The Invoices In The Estimate", Group = "Invoices")]
        public List<DateTime> VendorInvoiceCreationDates { get; set; }

        [Field(DisplayName = "The Dates Of All The Supplemental Invoices In The Estimate", Group = "Invoices")]
        public List<DateTime> SupplementalVendorInvoiceCreationDates { get; set; }

        [Field(DisplayName = "Is Tax Jurisdiction Set", Settable = false, Group = "Taxes")]
        public bool IsTaxJurisdictionSet { get; set; }

        [Field(DisplayName = "Has The Labor Minimums Page Been Visited", Settable = false, Group = "Labor")]
        public bool LaborMinimumsPageVisited { get; set; }

        [Field(DisplayName = "Emergency Service Call During Business Hours Count", Settable = false, Group = "Service Calls")]
        public int EmergencyServiceCallDuringBusinessHoursItemCount { get; set; }

        [Field(DisplayName = "Total Number Of Items With Higher Than Standard Quality Cabinets", Settable = false, Group = "Items in the Estimate")]
        public int HigherThanStandardQualityCabinetsCount { get; set; }

        [Field(DisplayName = "The Total Cost Of All HVAC Items", Settable = false, Group = "Items in the Estimate")]
        public double TotalHVACItemsCost { get; set; }

        [Field(DisplayName = "Deductible Is Greater Than Policy Limit", Settable = false, Group = "Deductibles")]
        public bool DeductibleGreaterThanPolicyLimit { get; set; }

        [Field(DisplayName = "Estimate Has Duplicate Minimum Item", Settable = false, Group = "Minimum")]
        public bool HasDuplicateMinimumItem { get; set; }

        [Field(DisplayName = "The total cost of all ELE items", Settable = false, Group = "Items in the Estimate")]
        public double TotalELEItemsCost { get; set; }
        
        public List<InspectableItem> FilterItems(string catSelQuery, string activity ="*", List<InspectableItem> itemsToFilter = null)
        {
            // A null list means the whole estimate is searched; callers pass a pre-filtered
            // subset, such as EstimateItemsWithOverheadAndProfit, to narrow the search.
            if (itemsToFilter == null)
            {
                itemsToFilter = EstimateItems;
            }

            // With items keyed "DRY1/2" and "PNTP", the query "dry*,pnt*" matches both after
            // upper-casing, while "DRY" alone matches neither.
            var filteredItemArray = itemsToFilter.Where(item => ItemMatchesQuery(item, catSelQuery)).ToList();

            if (activity != "*")
            {
                filteredItemArray = filteredItemArray.Where(item => item.Activity == activity).ToList();
            }

            // On return this is a new list, empty when nothing matched.
            return filteredItemArray;
        }
    }
}
