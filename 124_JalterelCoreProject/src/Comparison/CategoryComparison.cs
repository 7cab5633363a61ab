using System.Collections.Generic;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// Does comparison between the categories in Estimates
    /// </summary>
    public static class CategoryComparison
    {
        /// <summary>
        /// Fill the supplied Category Comparison Results class with the category comparison data
        /// Computes the net change per item and per category.
        /// Removes dupes from category list
        /// </summary> 
        public static void CompareCategories(CategoryComparisonResults catResults, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, bool modification = false)
        {
            // Removal lines are pooled into a separate removal category when either estimate turns
            // off accumulating removals with their category. One side off is enough to switch the
            // comparison to that mode.
            var accumRemoveWithDMO = !est1.EstData.Estimate.Setting.AccumulateRemovalWithCategory || !est2.EstData.Estimate.Setting.AccumulateRemovalWithCategory;
            // get all the categories from the first estimate and put in a hashset for easy indexing
            var catCodes1 = GetCategoryCodesByEstimate(est1);
            // get all the categories from the second estimate and put in a hashset for easy indexing
            var catCodes2 = GetCategoryCodesByEstimate(est2);
            
            //make the complete list of category codes for both estimates, skip the dupes
            var allCatCodes = GetAllCategoryCodes(catCodes1, catCodes2, accumRemoveWithDMO, est1.EstData.Estimate.EmbeddedPL.CategoryForRemove, est2.EstData.Estimate.EmbeddedPL.CategoryForRemove);
            
            // The list is sorted and free of duplicates, so each category yields exactly one
            // result, in code order.
            foreach (var curCatCode in allCatCodes)
            {
                // The removal category of an estimate can be null or empty. It is still added to
                // the list, so it has to be skipped here.
                if(string.IsNullOrEmpty(curCatCode))
                    continue;
                // SummaryItemComparison fills the new result first. Totals and flags are computed
                // from the summary item results it leaves behind.
                var catResult = new CategoryComparisonResult();
                // compare the summary itmes for the given category
                SummaryItemComparison.CompareSumItems(catResult, curCatCode, est1, est2, modification, accumRemoveWithDMO);
                // set the category total amounts, compares the amounts if the item changed
                SetCategoryTotals(catResult);
                // set the add,mod,remove flag
                SetCategoryCode(curCatCode, catCodes1, catCodes2, catResult);
                // add the result to the collection
                catResults.Add(catResult);
            }
        }

        /// <summary>
        // sets the flags on the category code for the changes type added, modified, removed
        /// </summary>    
        private static void SetCategoryCode(string catCode, HashSet<string> catCodes1, HashSet<string> catCodes2, 
            CategoryComparisonResult catResult)
        {
            // Scans the summary items to see which change types the category holds. Items without
            // differences set no flag.
            var sumResults = catResult.SummaryItemResults;
            var addItems = false;
            var removedItems = false;
            var modItems = false;
            foreach (var result in sumResults)
            {
                if(result.HasDifferences())
                {
                    switch (result.ComparisonType)
                    {
                        case ComparisonType.Added:
                            addItems = true;
                            break;
                        case ComparisonType.Removed:
                            removedItems = true;
                            break;
                        case ComparisonType.Matched:
                            if(result.HasDifferences())
                                modItems = true;
                            break;
                    }
                }
                // A modified item already means the category is shown on both sides, so the scan
                // can stop.
                if (modItems)
                    break;
                // Additions and removals together also mean both sides, so nothing later can
                // change the outcome.
                if (addItems && removedItems)
                    break;
            }
            // Only a category whose changed items are all additions is marked Added. Only a
            // category whose changed items are all removals is marked Removed. Setting just one
            // code makes SetComparisonType choose that type.
            if (addItems && !removedItems && !modItems)
                catResult.CatCode2 = catCode;
            else if (removedItems && !addItems && !modItems)
                catResult.CatCode1 = catCode;
            else
            {
                // A mix of changes, modifications, or no changes at all sets both codes, which
                // makes the category Matched.
                catResult.CatCode1 = catCode;
                catResult.CatCode2 = catCode;
            }
        }

        /// <summary>
        /// Helper to create the set that gets enumerated over both category sets for the compare
        /// ///</summary>
        private static SysSortedList<string> GetAllCategoryCodes(HashSet<string> catCodes1, HashSet<string> catCodes2, bool accumRemoveWithDMO, 
            string catForRemove1, string catForRemove2)
        {
            // AddIfNotExists skips a code already collected from the other estimate, so shared
            // categories appear once.
            var result = new SysSortedList<string>();
            foreach(var cat in catCodes1)
            {
                if(!string.IsNullOrEmpty(cat) && CatCodeExistsInFilter(cat))
                    result.AddIfNotExists(cat);
            }
            foreach (var cat in catCodes2)
            {
                if(!string.IsNullOrEmpty(cat) && CatCodeExistsInFilter(cat))
                    result.AddIfNotExists(cat);
            }

            // The removal categories are added without the empty check or the filter. Empty values
            // are skipped later by the caller.
            if (accumRemoveWithDMO)
            {
                result.AddIfNotExists(catForRemove1);
                result.AddIfNotExists(catForRemove2);
            }

            return result;
        }

        /// <summary>
        /// This is for future use when filtering the data in screen.
        ///</summary>    
        private static bool CatCodeExistsInFilter(string catCode)
        {
            // A null or empty filter lets every category code through.
            if (CatCodesFilter == null || CatCodesFilter.Count == 0)
                return true;
            return CatCodesFilter.Contains(catCode);
        }

        /// <summary>
        /// This is for future use when filtering the data in screen.
        ///</summary>    
        public static SysSortedList<string> CatCodesFilter = new SysSortedList<string>();

        /// <summary>
        /// Helper to get a hashset of the category codes of a given estimate/category collection
        /// </summary>
        private static HashSet<string> GetCategoryCodesByEstimate(LaborMinimumVirtualizor virtualizor)
        {
            var ret = new HashSet<string>();
            ICategoryDoc cat;
            if (virtualizor.GetFirstCategory(out cat))
            {
                if (cat != null)
                {
                    do
                    {
                        // The HashSet already ignores duplicates, so this check adds nothing
                        // beyond avoiding a second lookup.
                        if (!ret.Contains(cat.Code))
                            ret.Add(cat.Code);
                    } while (virtualizor.GetNextCategory(ref cat) && cat != null);
                }
            }
            return ret;
        }

        /// <summary>
        /// Helper to inspect the tables of each item and set the category totals
        /// </summary>
        private static void SetCategoryTotals(CategoryComparisonResult catResult)
        {
            foreach (var sumItem in catResult.SummaryItemResults)
            {
                // only include items with a net change in the total
                if (sumItem.HasNetChangeDifference())
                {
                    // Identical items are left out of both totals. NetChange and the estimate
                    // totals therefore cover only items that changed.
                    catResult.TotalExcludingIdenticalItems1 += sumItem.Total1;
                    catResult.TotalExcludingIdenticalItems2 += sumItem.Total2;
                }
            }
        }
    }

    /// <summary>
    /// Contains summaryItems from two estimates that can be compared
    /// </summary>
    public class CategoryComparisonResult
    {
        private string _catCode1;
        private string _catCode2;
        private SummaryItemComparisonResults _summaryItemResults;

        /// <summary>
        /// The collection is created on first use, so this getter never returns null.
        /// </summary>
        public SummaryItemComparisonResults SummaryItemResults { get { return _summaryItemResults ?? (_summaryItemResults = new SummaryItemComparisonResults()); } set { _summaryItemResults = value; } }

        public ComparisonType ComparisonType { get; private set; }
        public double TotalExcludingIdenticalItems1 { get; set; }
        public double TotalExcludingIdenticalItems2 { get; set; }
        /// <summary>Each category is composed of different Summary Items, this indexes offsets into them</summary>
        public string CatCode1
        {
            get { return _catCode1; }
            set
            {
                _catCode1 = value;
                // Every assignment recomputes ComparisonType from both codes. For example, setting
                // CatCode2 alone gives Added, and setting CatCode1 afterwards turns it into
                // Matched.
                SetComparisonType();
            }
        }
        /// <summary>Each category is composed of different Summary Items, this indexes offsets into them</summary>
        public string CatCode2
        {
            get { return _catCode2; }
            set
            {
                _catCode2 = value;
                SetComparisonType();
            }
        }
        /// <summary>
        /// For example, totals of 100.10 and 150.255 give a net change of 50.16 after rounding to 2
        /// places.
        /// </summary>
        public double NetChange { get { return SysMath.Round(TotalExcludingIdenticalItems2 - TotalExcludingIdenticalItems1, 2); } }

        public bool HasDifferences()
        {
            // Added or Removed categories always count as different, even when their items show no
            // difference.
            return ComparisonType != ComparisonType.Matched || SummaryItemResults.HasDifferences();
        }

        public bool HasNetChangeDifference()
        {
            return SummaryItemResults.HasNetChangeDifference();
        }

        /// <summary>
        /// A null code and an empty code are treated alike here.
        /// </summary>
        private void SetComparisonType()
        {
            // if this catcode only exists in est2 then it is an additional cat code
            if (string.IsNullOrEmpty(CatCode1) && !string.IsNullOrEmpty(CatCode2))
                ComparisonType = ComparisonType.Added;
            else if (!string.IsNullOrEmpty(CatCode1) && string.IsNullOrEmpty(CatCode2))
                ComparisonType = ComparisonType.Removed;
            else
                ComparisonType = ComparisonType.Matched;
        }
    }

    /// <summary>
    /// items from two estimates that can be compared
    /// </summary>
    public class CategoryComparisonResults : List<CategoryComparisonResult>
    {
        public double GetTotalForEst1()
        {
            double ret = 0;
            foreach(var result in this)
            {
                ret += result.TotalExcludingIdenticalItems1;
            }
            // The sum is rounded once at the end, not per category.
            return SysMath.Round(ret, 2);
        }

        public double GetTotalForEst2()
        {
            double ret = 0;
            foreach (var result in this)
            {
                ret += result.TotalExcludingIdenticalItems2;
            }
            return SysMath.Round(ret, 2);
        }

        public double GetNetChange()
        {
            double ret = 0;
            foreach (var result in this)
            {
                if(result!=null)
                    ret += result.NetChange;
            }
            // Each NetChange is already rounded, but the sum is not rounded again. Null entries
            // are skipped here, but they would throw in the other loops.
            return ret;
        }

        public bool HasDifferences()
        {
            foreach (var result in this)
            {
                if (result.HasDifferences())
                    return true;
            }
            return false;
        }
    }
}
