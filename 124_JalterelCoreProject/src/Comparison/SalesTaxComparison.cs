/*
 * Pairs the sales taxes of two estimates and records which fields of each pair differ. Each tax of
 * the first estimate is scored against the second-set taxes still in a shared candidate pool, and
 * the pair with the highest confidence wins. The match map and the per-second-tax best confidences
 * are passed by ref through every call. If a later first-set tax claims a second-set tax with
 * higher confidence, it takes that tax over and the displaced tax is re-matched recursively. The
 * final list holds the matched pairs, then the unmatched first-set taxes, then the unmatched
 * second-set taxes, and tax exceptions are compared last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    public static class SalesTaxComparison
    {
        /// <summary>
        /// Name carries three times the weight of any other criterion. The index weight only counts
        /// when modification is true.
        /// </summary>
        private const double WEIGHT_NAME = 60.0;
        private const double WEIGHT_INDEX = 20.0;
        private const double WEIGHT_RATE = 20.0;
        private const double WEIGHT_BASE = 20.0;
        private const double WEIGHT_ADDONS_TYPE = 20.0;
        private const double WEIGHT_RESULT = 20.0;
        /// <summary>
        /// A pair whose recorded confidence is under this value is dropped when results are built,
        /// so both taxes are reported as unmatched.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = .25;

        public static void CompareSalesTaxes(EstimateComparisonResults estResults, EstDataBase estData1, EstDataBase estData2, bool modification)
        {
            var salesTaxes1 = estData1.Estimate.Prm.SalesTaxes;
            var salesTaxes2 = estData2.Estimate.Prm.SalesTaxes;

            // matches maps a first-set index to its chosen second-set index. highestConfidences
            // maps a second-set index to the best confidence any first-set tax has claimed it
            // with.
            var matches = new Matches();
            var highestConfidences = new MatchConfidences();

            // This candidate pool only shrinks when a second-set tax gets a perfect score, so
            // taxes matched with lower confidence stay open to later first-set taxes.
            var set2Remainders = GetAllSalesTaxIndexes(salesTaxes2.Items.Count);
            var set1Count = salesTaxes1.Items.Count;
            for (var i = 0; i < set1Count; i++)
                CompareSalesTax1AgainstSalesTax2FullSet(salesTaxes1, salesTaxes2, i, set2Remainders, modification, ref matches, ref highestConfidences);

            // Results must exist before the exception comparison runs, because that comparison
            // receives them.
            var salesTaxResults = CreateSalesTaxResultsFromMatches(salesTaxes1, salesTaxes2, matches, highestConfidences);
            TaxExceptionComparison.CompareTaxExceptions(salesTaxResults, salesTaxes1, salesTaxes2, modification);

            estResults.SalesTaxes = salesTaxResults;
        }

        /// <summary>
        /// Builds the index list 0..taxCount-1, for example 3 gives [0, 1, 2] and 0 gives an empty
        /// list.
        /// </summary>
        private static List<int> GetAllSalesTaxIndexes(int taxCount)
        {
            var indexes = new List<int>();
            for (var i = 0; i < taxCount; i++)
                indexes.Add(i);
            return indexes;
        }

        /// <summary>
        /// Matches one first-set tax. SetBestMatch also calls it again for a tax that has lost its
        /// match.
        /// </summary>
        private static void CompareSalesTax1AgainstSalesTax2FullSet(
            ISalesTaxesDoc taxes1, ISalesTaxesDoc taxes2, int taxIdx1, List<int> taxIndexes2, bool modification,
            ref Matches bestMatches, ref MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            //compare with all of the remainder taxes in 2
            var matches2 = FindMatches(taxes1, taxes2, taxIdx1, taxIndexes2, modification);
            SetBestMatch(taxes1, taxes2, taxIdx1, taxIndexes2, modification, matches2, ref bestMatches, ref highestConfidenceLevelsForSecondEst);
        }

        /// <summary>
        /// Returns the candidate confidences for taxIdx1. Scores of zero or below are skipped. A
        /// perfect score of 1 clears earlier candidates and stops the scan, so the result holds
        /// only that candidate.
        /// </summary>
        private static MatchConfidences FindMatches(
            ISalesTaxesDoc taxes1, ISalesTaxesDoc taxes2, int taxIdx1, List<int> taxIndexes2, bool modification)
        {
            var matches = new MatchConfidences();
            foreach (var taxIdx2 in taxIndexes2)
            {
                var confidenceLevel = CompareSalesTaxes(taxes1, taxIdx1, taxes2, taxIdx2, modification);
                if (SysMath.CompareDoubles(confidenceLevel, 0) <= 0)
                    continue;

                if (SysMath.CompareDoubles(confidenceLevel, 1) == 0)
                {
                    matches.Clear();
                    matches.Add(taxIdx2, 1);
                    break;
                }
                matches.Add(taxIdx2, (double)confidenceLevel);
            }
            return matches;
        }

        /// <summary>
        /// A missing item returns 0, which FindMatches then skips. Identical Type strings return 1
        /// at once without checking the other criteria. Otherwise each criterion adds a 0 or 1
        /// (names can also give .75) with its weight, and the factor's Value is returned.
        /// </summary>
        private static double CompareSalesTaxes(ISalesTaxesDoc taxes1, int taxIdx1, ISalesTaxesDoc taxes2, int taxIdx2, bool modification)
        {
            var tax1 = taxes1.Items.ElementAtOrDefault(taxIdx1);
            var tax2 = taxes2.Items.ElementAtOrDefault(taxIdx2);
            if (tax1 == null || tax2 == null)
                return 0; //whatever our error condition is, don't match

            var nameConfidenceLevel = CompareNames(tax1.Type, tax2.Type);
            if (SysMath.CompareDoubles(nameConfidenceLevel, 1) == 0)
                return nameConfidenceLevel;
            var confidenceFactor = new ConfidenceFactor();
            confidenceFactor.AddWeightedValue(nameConfidenceLevel, WEIGHT_NAME);

            // Position only counts when modification is true.
            if (modification)
            {
                var indexConfidenceLevel = CompareIndexes(taxIdx1, taxIdx2);
                confidenceFactor.AddWeightedValue(indexConfidenceLevel, WEIGHT_INDEX);
            }
            var rateConfidenceLevel = CompareRates(tax1, tax2);
            confidenceFactor.AddWeightedValue(rateConfidenceLevel, WEIGHT_RATE);

            var baseConfidenceLevel = CompareBases(tax1, tax2);
            confidenceFactor.AddWeightedValue(baseConfidenceLevel, WEIGHT_BASE);

            var addonsTypeConfidenceLevel = CompareAddonsType(tax1, tax2);
            confidenceFactor.AddWeightedValue(addonsTypeConfidenceLevel, WEIGHT_ADDONS_TYPE);

            var resultConfidenceLevel = CompareResults(tax1, tax2);
            confidenceFactor.AddWeightedValue(resultConfidenceLevel, WEIGHT_RESULT);

            return confidenceFactor.Value;
        }

        /// <summary>
        /// Ordinal equality (two nulls included) gives 1. Equality that only ignores
        /// current-culture case, such as "State" against "STATE", gives .75. Anything else gives 0.
        /// </summary>
        private static double CompareNames(string taxName1, string taxName2)
        {
            if (taxName1 == taxName2)
                return 1;
            if (!string.Equals(taxName1, taxName2, StringComparison.CurrentCultureIgnoreCase))
                return 0;
            return .75;
        }

        private static double CompareIndexes(int taxIdx1, int taxIdx2)
        {
            if (taxIdx1 != taxIdx2)
                return 0;
            return 1;
        }

        /// <summary>
        /// Rates are equal only as SysMath.CompareDoubles judges them, and the result is all or
        /// nothing.
        /// </summary>
        private static double CompareRates(ISalesTaxDoc tax1, ISalesTaxDoc tax2)
        {
            if (SysMath.CompareDoubles(tax1.Rate, tax2.Rate) != 0)
                return 0;
            return 1;
        }

        /// <summary>
        /// Base strings are compared ignoring current-culture case.
        /// </summary>
        private static double CompareBases(ISalesTaxDoc tax1, ISalesTaxDoc tax2)
        {
            if (!string.Equals(tax1.Base, tax2.Base, StringComparison.CurrentCultureIgnoreCase))
                return 0;
            return 1;
        }

        private static double CompareAddonsType(ISalesTaxDoc tax1, ISalesTaxDoc tax2)
        {
            if (tax1.TaxOP != tax2.TaxOP)
                return 0;
            return 1;
        }

        /// <summary>
        /// Result strings are compared ignoring case, like Base.
        /// </summary>
        private static double CompareResults(ISalesTaxDoc tax1, ISalesTaxDoc tax2)
        {
            if (!string.Equals(tax1.Result, tax2.Result, StringComparison.CurrentCultureIgnoreCase))
                return 0;
            return 1;
        }

        /// <summary>
        /// Tries the candidates in the order FindBestMatch yields them. A second-set tax already
        /// held with equal or higher confidence is dropped and the next candidate is tried. One
        /// held with lower confidence is taken over. The loop stops after the first assignment, or
        /// when candidates run out, which leaves taxIdx1 unmatched.
        /// </summary>
        private static void SetBestMatch(ISalesTaxesDoc taxes1, ISalesTaxesDoc taxes2, int taxIdx1, List<int> taxIndexes2, bool modification,
            MatchConfidences matches2, ref Matches bestMatches, ref MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int bestMatchTaxIdx2;
            double bestMatchConfidenceLevel2;
            while (matches2.FindBestMatch(out bestMatchTaxIdx2, out bestMatchConfidenceLevel2))
            {
                // A perfect match leaves the pool, so no later first-set tax can contest it.
                if (SysMath.CompareDoubles(bestMatchConfidenceLevel2, 1) == 0)
                    taxIndexes2.Remove(bestMatchTaxIdx2);

                //is what I have in sufficient confidence?
                double currentBestMatchLevel2;
                if (highestConfidenceLevelsForSecondEst.TryGetValue(bestMatchTaxIdx2, out currentBestMatchLevel2))
                {
                    // A tie keeps the earlier holder because the test is >= 0.
                    if (SysMath.CompareDoubles(currentBestMatchLevel2, bestMatchConfidenceLevel2) >= 0)
                    {
                        matches2.Remove(bestMatchTaxIdx2);
                        continue;
                    }

                    //replace and retry
                    int tryToReplaceTaxIdx1;
                    // Looks up the first-set tax that currently holds this second-set tax, before
                    // the new pair is added.
                    var mustReplace = bestMatches.FindEst1KeyfromEst2Key(bestMatchTaxIdx2, out tryToReplaceTaxIdx1);

                    //add the new best
                    bestMatches.Add(taxIdx1, bestMatchTaxIdx2);
                    highestConfidenceLevelsForSecondEst[bestMatchTaxIdx2] = bestMatchConfidenceLevel2;

                    if (mustReplace)
                    {
                        //remove the replaced
                        bestMatches.Remove(tryToReplaceTaxIdx1);

                        //retry
                        CompareSalesTax1AgainstSalesTax2FullSet(taxes1, taxes2, tryToReplaceTaxIdx1, taxIndexes2, modification, ref bestMatches, ref highestConfidenceLevelsForSecondEst);
                    }
                }
                else
                {
                    //add the new best
                    bestMatches.Add(taxIdx1, bestMatchTaxIdx2);
                    highestConfidenceLevelsForSecondEst.Add(bestMatchTaxIdx2, bestMatchConfidenceLevel2);
                }

                break;
            }
        }

        /// <summary>
        /// Builds the final list: kept pairs first, then leftover first-set indexes, then leftover
        /// second-set indexes.
        /// </summary>
        private static SalesTaxComparisonResults CreateSalesTaxResultsFromMatches(ISalesTaxesDoc taxes1, ISalesTaxesDoc taxes2, Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            var set1Remainders = GetAllSalesTaxIndexes(taxes1.Items.Count);
            var set2Remainders = GetAllSalesTaxIndexes(taxes2.Items.Count);
            var results = new SalesTaxComparisonResults();

            foreach (var indexes in matches)
            {
                var taxIdx1 = indexes.Key;
                var taxIdx2 = indexes.Value;

                //if we have sufficient confidence, evaluate it
                double confidence;
                // A pair with no recorded confidence is kept.
                if (highestConfidenceLevelsForSecondEst.TryGetValue(taxIdx2, out confidence))
                {
                    // A weak pair is skipped before its indexes leave the remainders, so both
                    // sides appear below as unmatched.
                    if (confidence < DISCARD_MATCH_BELOW_CONFIDENCE)
                        continue;
                }

                var result = new SalesTaxComparisonResult { SalesTaxIndex1 = taxIdx1, SalesTaxIndex2 = taxIdx2 };
                SetDifferences(result, taxes1, taxes2);
                results.Add(result);

                //remove from the remainders
                set1Remainders.Remove(taxIdx1);
                set2Remainders.Remove(taxIdx2);
            }

            //add set 1 results
            foreach (var taxIdx1 in set1Remainders)
            {
                // Only SalesTaxIndex1 is set, so the setter marks this entry Removed.
                var result = new SalesTaxComparisonResult { SalesTaxIndex1 = taxIdx1 };
                SetDifferences(result, taxes1, taxes2);

                results.Add(result);
            }

            //add set 2 results
            foreach (var taxIdx2 in set2Remainders)
            {
                // Only SalesTaxIndex2 is set, so this entry becomes Added.
                var result = new SalesTaxComparisonResult { SalesTaxIndex2 = taxIdx2 };
                SetDifferences(result, taxes1, taxes2);

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// An entry with only one side gets every flag set. For a pair, Name is compared ignoring
        /// case, so a case-only name change that scored .75 during matching is not flagged.
        /// </summary>
        private static void SetDifferences(SalesTaxComparisonResult result, ISalesTaxesDoc taxes1, ISalesTaxesDoc taxes2)
        {
        var tax1 = result.SalesTaxIndex1.HasValue ? taxes1.Items.ElementAtOrDefault(result.SalesTaxIndex1.Value) : null;
        var tax2 = result.SalesTaxIndex2.HasValue ? taxes2.Items.ElementAtOrDefault(result.SalesTaxIndex2.Value) : null;

        if (tax1 == null || tax2 == null)
        {
            //report all as different if either is not present
            result.NameDiffers = true;
            result.RateDiffers = true;
            result.BaseDiffers = true;
            result.AddonsTypeDiffers = true;
            result.ResultDiffers = true;
            return;
        }

        result.NameDiffers = !string.Equals(tax1.Type, tax2.Type, StringComparison.CurrentCultureIgnoreCase);
        result.RateDiffers = SysMath.CompareDoubles(CompareRates(tax1, tax2), 1) != 0;
        result.BaseDiffers = SysMath.CompareDoubles(CompareBases(tax1, tax2), 1) != 0;
        result.AddonsTypeDiffers = SysMath.CompareDoubles(CompareAddonsType(tax1, tax2), 1) != 0;
        result.ResultDiffers = SysMath.CompareDoubles(CompareResults(tax1, tax2), 1) != 0;
        }
    }

    /// <summary>
    /// Holds one comparison row: the indexes on each side, the per-field flags and the nested tax
    /// exception results.
    /// </summary>
    public class SalesTaxComparisonResult
    {
        #region Variables
        private int? _salesTaxIdx1;
        private int? _salesTaxIdx2;

        private TaxExceptionComparisonResults _taxExceptionResults;
        #endregion

        #region Properties
        public ComparisonType ComparisonType { get; private set; }

        public bool NameDiffers { get; set; }
        public bool RateDiffers { get; set; }
        public bool BaseDiffers { get; set; }
        public bool AddonsTypeDiffers { get; set; }
        public bool ResultDiffers { get; set; }

        /// <summary>
        /// Each index setter recomputes ComparisonType, so the type always follows the current
        /// indexes.
        /// </summary>
        public int? SalesTaxIndex1
        {
            get { return _salesTaxIdx1; }
            set
            {
                _salesTaxIdx1 = value;
                SetComparisonType();
            }
        }

        public int? SalesTaxIndex2
        {
            get { return _salesTaxIdx2; }
            set
            {
                _salesTaxIdx2 = value;
                SetComparisonType();
            }
        }

        public TaxExceptionComparisonResults TaxExceptionResults
        {
            // Created on first read, so HasDifferences never sees a null collection through this
            // getter.
            get { return _taxExceptionResults ?? (_taxExceptionResults = new TaxExceptionComparisonResults()); }
            set { _taxExceptionResults = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// An Added or Removed entry always counts as a difference. A matched entry counts only if
        /// a flag is set or its tax exceptions differ.
        /// </summary>
        public bool HasDifferences()
        {
            if (ComparisonType != ComparisonType.Matched)
                return true;
            if (NameDiffers || RateDiffers || BaseDiffers || AddonsTypeDiffers || ResultDiffers)
                return true;
            return TaxExceptionResults.HasDifferences();
        }

        /// <summary>
        /// Only one index present decides Added or Removed. Any other combination is Matched.
        /// </summary>
        private void SetComparisonType()
        {
            if ((!SalesTaxIndex1.HasValue && SalesTaxIndex2.HasValue))
                ComparisonType = ComparisonType.Added;
            else if (SalesTaxIndex1.HasValue && (!SalesTaxIndex2.HasValue))
                ComparisonType = ComparisonType.Removed;
            else
                ComparisonType = ComparisonType.Matched;
        }
        #endregion
    }

    /// <summary>
    /// Returns true as soon as any entry has differences. An empty list returns false.
    /// </summary>
    public class SalesTaxComparisonResults : List<SalesTaxComparisonResult>
    {
        public bool HasDifferences()
        {
            foreach (var result in this)
                if (result.HasDifferences())
                    return true;
            return false;
        }
    }
}
