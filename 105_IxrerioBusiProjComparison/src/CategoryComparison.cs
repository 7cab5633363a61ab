/*
 * Compares two estimates category by category. It collects each estimate's category codes and
 * takes their sorted union. For every non-empty code, SummaryItemComparison fills the summary item
 * results, and the totals and category codes are then derived from them. When either estimate does
 * not accumulate removals with their category, a DMO category is always included.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
    public static class CategoryComparison
    {
        public static void CompareCategories([NotNull] CategoryComparisonResults catResults, [NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2, bool modification)
        {
            // True when at least one estimate does not accumulate removals with their category. It
            // adds the DMO code to the list and is passed on to the summary item comparison.
            bool accumRemoveWithDMO = !est1.EstData.Setting.AccumulateRemovalWithCategory ||
                                      !est2.EstData.Setting.AccumulateRemovalWithCategory;

            var catCodes1 = GetCategoryCodesByEstimate(est1);
            var catCodes2 = GetCategoryCodesByEstimate(est2);

            SysSortedList<string> allCatCodes = GetAllCategoryCodes(catCodes1, catCodes2, accumRemoveWithDMO);

            foreach (string code in allCatCodes)
            {
                if (String.IsNullOrEmpty(code))
                {
                    continue;
                }

                CategoryComparisonResult catResult = new CategoryComparisonResult();

                // Fills catResult.SummaryItemResults, which both following steps read, so this
                // call must run first.
                SummaryItemComparison.CompareSumItems(catResult, code, est1, est2, modification, accumRemoveWithDMO);

                SetCategoryTotals(catResult);

                SetCategoryCode(code, catCodes1, catCodes2, catResult);

                catResults.Add(catResult);
            }
        }

        /// <summary>
        /// Puts the code on one side only when every differing item points the same way: only
        /// additions put it on side 2, and only removals put it on side 1. A changed item, a mix of
        /// additions and removals, or no differences at all put it on both sides. A code that is
        /// neither DMO nor in either estimate's set gets no code at all.
        /// </summary>
        private static void SetCategoryCode([NotNull] string catCode, [NotNull] SysDictionary<string> catCodes1, [NotNull] SysDictionary<string> catCodes2, [NotNull] CategoryComparisonResult catResult)
        {
            bool isValidCode = catCode == "DMO" || catCodes1.Contains(catCode) || catCodes2.Contains(catCode);
            if (isValidCode)
            {
                SummaryItemComparisonResults sumItemResults = catResult.SummaryItemResults;

                bool addedFound = false;
                bool removedFound = false;
                bool changedFound = false;
                foreach (SummaryItemComparisonResult sumItemResult in sumItemResults)
                {
                    if (sumItemResult.HasDifferences())
                    {
                        switch (sumItemResult.ComparisonType)
                        {
                            case ComparisonType.Added:
                                addedFound = true;
                                break;
                            case ComparisonType.Removed:
                                removedFound = true;
                                break;
                            case ComparisonType.Matched:
                                changedFound = true;
                                break;
                        }

                        // Once a changed item, or both kinds of one-sided item, has been found,
                        // the outcome is both sides, so the scan can stop.
                        if (changedFound || (addedFound && removedFound))
                        {
                            break;
                        }
                    }
                }

                // For example, two differing Added items and nothing else set only CatCode2, while
                // one Added item plus one Removed item set both codes.
                if (addedFound && !removedFound && !changedFound)
                {
                    catResult.CatCode2 = catCode;
                }
                else if (removedFound && !addedFound && !changedFound)
                {
                    catResult.CatCode1 = catCode;
                }
                else
                {
                    catResult.CatCode1 = catCode;
                    catResult.CatCode2 = catCode;
                }
            }
        }
        #region Collect Lists and GetValues

        /// <summary>
        /// Walks the estimate's categories from the first onward until the virtualizor reports no
        /// more or yields null, keeping each code once.
        /// </summary>
        [NotNull]
        private static SysDictionary<string> GetCategoryCodesByEstimate([NotNull] LaborMinimumVirtualizor virtualizor)
        {
            SysDictionary<string> catCodes = new SysDictionary<string>();

            CategoryDoc cat;
            if (virtualizor.GetFirstCategory(out cat) && cat != null)
            {
                do
                {
                    catCodes.AddIfNotExists(cat.Code);

                } while (virtualizor.GetNextCategory(ref cat) && cat != null);
            }

            return catCodes;
        }

        /// <summary>
        /// Returns the sorted union of both code sets without empty codes. DMO is added when the
        /// flag is set, even if neither estimate has a DMO category.
        /// </summary>
        [NotNull]
        private static SysSortedList<string> GetAllCategoryCodes([NotNull] SysDictionary<string> catCodes1, [NotNull] SysDictionary<string> catCodes2, bool accumRemoveWithDMO)
        {
            SysSortedList<string> allCatCodes = new SysSortedList<string>();

            foreach (string catCode1 in catCodes1)
            {
                if (String.IsNullOrEmpty(catCode1))
                {
                    continue;
                }

                allCatCodes.AddIfNotExists(catCode1);
            }
            foreach (string catCode2 in catCodes2)
            {
                if (String.IsNullOrEmpty(catCode2))
                {
                    continue;
                }

                allCatCodes.AddIfNotExists(catCode2);
            }

            if (accumRemoveWithDMO)
            {
                allCatCodes.AddIfNotExists("DMO");
            }

            return allCatCodes;
        }
        #endregion Collect Lists and GetValues

        /// <summary>
        /// Adds only items that have a net change difference, so items identical on both sides
        /// leave the totals untouched. The values are added to whatever the result already holds.
        /// </summary>
        private static void SetCategoryTotals([NotNull] CategoryComparisonResult catResult)
        {
            foreach (SummaryItemComparisonResult sumItemResult in catResult.SummaryItemResults)
            {
                if (sumItemResult.HasNetChangeDifference())
                {
                    catResult.TotalExcludingIdenticalItems1 += sumItemResult.Total1;
                    catResult.TotalExcludingIdenticalItems2 += sumItemResult.Total2;
                }
            }
        }
    }
}
