/*
 * Pairs the sales taxes of two estimates and records, for each pair or leftover tax, which fields
 * differ. Each first-estimate tax is scored against the still-available second-estimate taxes and
 * claims its best candidate. A later tax with a higher score can take over a claimed
 * second-estimate tax, and the displaced first-estimate tax then searches again. State shared
 * across the pass is the pairing map, the highest confidence recorded per second-estimate index,
 * and a candidate index list that loses entries once they are matched perfectly. Weak pairs are
 * then dropped, unpaired taxes become removed or added entries, and tax exceptions are compared
 * against the finished results.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjComparison
{
    public static class SalesTaxComparison
    {
        /// <summary>
        /// The name weight is three times that of each other field, so a name score of 0 or 0.75
        /// outweighs any single other field. The index weight is only applied when comparing a
        /// modification.
        /// </summary>
        private const double WEIGHT_NAME = 60,
                             WEIGHT_INDEX = 20,
                             WEIGHT_RATE = 20,
                             WEIGHT_BASE = 20,
                             WEIGHT_ADDONS_TYPE = 20,
                             WEIGHT_RESULT = 20;

        /// <summary>
        /// A pair whose recorded confidence is below this is split at the end, so both taxes are
        /// reported as removed and added rather than matched.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;

        public static void CompareSalesTaxes
        (
            [NotNull] EstimateComparisonResults estResults, [NotNull] EstData estData1, [NotNull] EstData estData2, bool modification
        )
        {
            SalesTaxesDoc taxes1 = estData1.SalesTaxes,
                          taxes2 = estData2.SalesTaxes;

            // Keyed by first-estimate index, holding the claimed second-estimate index, so each
            // first-estimate tax holds at most one pair.
            var bestMatches = new Matches();                            
            // Keyed by second-estimate index; this is the confidence of the pair that currently
            // owns that tax, and a new claim must beat it.
            var highestConfidenceLevelsForSecondEst = new MatchConfidences();                            
            // Candidate pool shared by every search, including recursive re-searches; an index
            // leaves it once it has been matched with confidence 1.
            List<int> taxIndexes2 =  GetAllSalesTaxIndexes(taxes2.Count);
            
            for (int i = 0, l = taxes1.Count; i < l; i++)
            {
                CompareSalesTax1AgainstSalesTax2FullSet(taxes1, taxes2, i, taxIndexes2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
            }

            // Pairs are turned into results only after every first-estimate tax has been placed,
            // because later taxes can still steal earlier pairs.
            SalesTaxComparisonResults taxesResults = CreateSalesTaxResultsFromMatches(taxes1, taxes2, bestMatches, highestConfidenceLevelsForSecondEst);
            // Runs after the results exist, since it takes them as input together with both tax
            // sets.
            TaxExceptionComparison.CompareTaxExceptions(taxesResults, taxes1, taxes2, modification);

            estResults.SalesTaxes = taxesResults;
        }

        [NotNull]
        private static List<int> GetAllSalesTaxIndexes(int taxCount)
        {
            var taxIndexes = new List<int>();
            for (int i = 0; i < taxCount; i++)
            {
                taxIndexes.Add(i);
            }
            return taxIndexes;
        }

        private static void CompareSalesTax1AgainstSalesTax2FullSet
        ([NotNull] SalesTaxesDoc taxes1, [NotNull] SalesTaxesDoc taxes2, int taxIdx1, [NotNull] List<int> taxIndexes2, bool modification,
         [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            MatchConfidences taxMatches = FindMatches(taxes1, taxes2, taxIdx1, taxIndexes2, modification);
            SetBestMatch(taxes1, taxes2, taxIdx1, taxIndexes2, modification, taxMatches, bestMatches, highestConfidenceLevelsForSecondEst);
        }

        /// <summary>
        /// Returns every candidate with a score above 0. A perfect score of 1 discards the others
        /// and ends the scan, so an exact name match is never weighed against other candidates.
        /// </summary>
        [NotNull]
        private static MatchConfidences FindMatches([NotNull] SalesTaxesDoc taxes1, [NotNull] SalesTaxesDoc taxes2, int taxIdx1, [NotNull] List<int> taxIndexes2, bool modification)
        {
            var matches = new MatchConfidences();

            foreach (int taxIdx2 in taxIndexes2)
            {
                double taxMatch = CompareSalesTaxes(taxes1, taxIdx1, taxes2, taxIdx2, modification);
                if (taxMatch.CompareDoubles(0) > 0)
                {
                    if (taxMatch.CompareDoubles(1) == 0)
                    {
                        matches.Clear();
                        matches.Add(taxIdx2, 1);
                        break;
                    }
                    
                    matches.Add(taxIdx2, taxMatch);
                }
            }
            return matches;
        }

        private static double CompareSalesTaxes
        ([NotNull] SalesTaxesDoc taxes1, int taxIdx1, [NotNull] SalesTaxesDoc taxes2, int taxIdx2, bool modification)
        {
            // Null entries on either side score 0 and so never become candidates in FindMatches.
            SalesTaxDoc a = taxes1[taxIdx1], b = taxes2[taxIdx2];
            if (a == null || b == null)
            {
                return 0;
            }

            double nameComparison = CompareNames(a.Type, b.Type);
            // An identical name alone settles the match, and the other fields are not checked. A
            // name that differs only in case (0.75) still goes through the weighted score.
            if (nameComparison.CompareDoubles(1) == 0)
            {
                return nameComparison;
            }

            ConfidenceFactor confidence = new ConfidenceFactor();
            confidence.AddWeightedValue(nameComparison, WEIGHT_NAME);
            // Only in modification mode does staying at the same position count as evidence for a
            // match.
            if (modification)
            {
                confidence.AddWeightedValue(CompareIndexes(taxIdx1, taxIdx2), WEIGHT_INDEX);
            }
            confidence.AddWeightedValue(CompareRates(a, b), WEIGHT_RATE);
            confidence.AddWeightedValue(CompareBases(a, b), WEIGHT_BASE);
            confidence.AddWeightedValue(CompareAddonsType(a, b), WEIGHT_ADDONS_TYPE);
            confidence.AddWeightedValue(CompareResults(a, b), WEIGHT_RESULT);

            return confidence.Value;
        }

        /// <summary>
        /// Exact equality scores 1 and a case-insensitive match scores 0.75. For example, "State"
        /// against "STATE" gives 0.75.
        /// </summary>
        private static double CompareNames([NotNull] string taxName1, [NotNull] string taxName2)
        {
            if (taxName1 == taxName2)
            {
                return 1;
            }
            if (String.Equals(taxName1, taxName2, StringComparison.CurrentCultureIgnoreCase))
            {
                return 0.75;
            }
            return 0;
        }

        private static double CompareIndexes(int taxIdx1, int taxIdx2)
        {
            return taxIdx1 == taxIdx2
                       ? 1
                       : 0;
        }

        private static double CompareRates([NotNull] SalesTaxDoc tax1, [NotNull] SalesTaxDoc tax2)
        {
            return tax1.Rate.CompareDoubles(tax2.Rate) == 0
                       ? 1
                       : 0;
        }

        private static double CompareBases([NotNull] SalesTaxDoc tax1, [NotNull] SalesTaxDoc tax2)
        {
            return string.Equals(tax1.Base, tax2.Base, StringComparison.CurrentCultureIgnoreCase)
                       ? 1
                       : 0;
        }

        private static double CompareAddonsType([NotNull] SalesTaxDoc tax1, [NotNull] SalesTaxDoc tax2)
        {
            return tax1.TaxOP == tax2.TaxOP
                       ? 1
                       : 0;
        }

        private static double CompareResults([NotNull] SalesTaxDoc tax1, [NotNull] SalesTaxDoc tax2)
        {
            return String.Equals(tax1.Result, tax2.Result, StringComparison.CurrentCultureIgnoreCase)
                       ? 1
                       : 0;
        }

        /// <summary>
        /// Places at most one pair for taxIdx1. Candidates come from matches2 through
        /// FindBestMatch, and a rejected candidate is removed so that the next call yields another.
        /// When no candidate can be placed, the loop ends and the tax stays unpaired.
        /// </summary>
        private static void SetBestMatch([NotNull] SalesTaxesDoc taxes1, [NotNull] SalesTaxesDoc taxes2, int taxIdx1, [NotNull] List<int> taxIndexes2, bool modification,
                                         [NotNull] MatchConfidences matches2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int tax2Idx;
            double tax2MatchConfidence;
            while (matches2.FindBestMatch(out tax2Idx, out tax2MatchConfidence))
            {
                // A perfect match leaves the shared pool, so later first-estimate taxes do not
                // score it again.
                if (tax2MatchConfidence.CompareDoubles(1) == 0)
                {
                    taxIndexes2.Remove(tax2Idx);
                }

                double previousHighestMatch;
                if (highestConfidenceLevelsForSecondEst.TryGetValue(tax2Idx, out previousHighestMatch))
                {
                    // The current owner keeps the tax on a tie or a higher score, and this
                    // candidate is discarded in favour of the next best one.
                    if (previousHighestMatch.CompareDoubles(tax2MatchConfidence) >= 0)
                    {
                        matches2.Remove(tax2Idx);
                        continue;
                    }

                    int replacedTax1Idx;
                    // Looks up the current owner before the new pair is added, so the displaced
                    // first-estimate index is still known.
                    bool replacedFromPreviousCalc = bestMatches.FindEst1KeyfromEst2Key(tax2Idx, out replacedTax1Idx);
                    bestMatches.Add(taxIdx1, tax2Idx);

                    highestConfidenceLevelsForSecondEst[tax2Idx] = tax2MatchConfidence;
                    if (replacedFromPreviousCalc)
                    {
                        // The displaced tax loses its pair and searches the pool again. Its old
                        // candidate is now recorded with a higher confidence than its own score,
                        // so that candidate is skipped and it moves on to its next candidate or
                        // stays unpaired.
                        bestMatches.Remove(replacedTax1Idx);
                        CompareSalesTax1AgainstSalesTax2FullSet(taxes1, taxes2, replacedTax1Idx, taxIndexes2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
                    }
                }
                else
                {
                    bestMatches.Add(taxIdx1, tax2Idx);
                    highestConfidenceLevelsForSecondEst.Add(tax2Idx, tax2MatchConfidence);
                }
                // Stops after one successful placement; only rejected candidates repeat the loop.
                break;
            }
        }

        /// <summary>
        /// Output order is matched pairs first, then first-estimate-only taxes, then
        /// second-estimate-only taxes.
        /// </summary>
        [NotNull]
        private static SalesTaxComparisonResults CreateSalesTaxResultsFromMatches
        ([NotNull] SalesTaxesDoc taxes1, [NotNull] SalesTaxesDoc taxes2, [NotNull] Matches matches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            List<int> tax1Indexes = GetAllSalesTaxIndexes(taxes1.Count);
            List<int> tax2Indexes = GetAllSalesTaxIndexes(taxes2.Count);
            var taxesResults = new SalesTaxComparisonResults();

            double confidence;
            foreach (var keyPair in matches)
            {
                int tax1Idx = keyPair.Key;
                int tax2Idx = keyPair.Value;

                // The confidence stored for tax2Idx belongs to the pair being read, because every
                // takeover overwrites it. Skipping the pair leaves both indexes in the leftover
                // lists.
                if (highestConfidenceLevelsForSecondEst.TryGetValue(tax2Idx, out confidence) && confidence < DISCARD_MATCH_BELOW_CONFIDENCE)
                {
                    continue;
                }

                var taxResult = new SalesTaxComparisonResult
                                    {
                                        SalesTaxIndex1 = tax1Idx,
                                        SalesTaxIndex2 = tax2Idx
                                    };

                SetDifferences(taxResult, taxes1, taxes2);
                taxesResults.Add(taxResult);
                
                // Removing the paired indexes leaves only unpaired taxes for the two loops below.
                tax1Indexes.Remove(tax1Idx);
                tax2Indexes.Remove(tax2Idx);
            }

            // Only SalesTaxIndex1 is set, so the result's type becomes Removed.
            foreach (int tax1Idx in tax1Indexes)
            {
                var taxResult = new SalesTaxComparisonResult
                                    {
                                        SalesTaxIndex1 = tax1Idx
                                    };

                SetDifferences(taxResult, taxes1, taxes2);
                taxesResults.Add(taxResult);
            }

            // Only SalesTaxIndex2 is set, so the result's type becomes Added.
            foreach (int tax2Idx in tax2Indexes)
            {
                var taxResult = new SalesTaxComparisonResult
                                    {
                                        SalesTaxIndex2 = tax2Idx
                                    };

                SetDifferences(taxResult, taxes1, taxes2);
                taxesResults.Add(taxResult);
            }

            return taxesResults;
        }

        private static void SetDifferences([NotNull] SalesTaxComparisonResult result, [NotNull] SalesTaxesDoc taxes1, [NotNull] SalesTaxesDoc taxes2)
        {
            SalesTaxDoc tax1 = result.SalesTaxIndex1.HasValue ? taxes1[result.SalesTaxIndex1.Value] : null,
                        tax2 = result.SalesTaxIndex2.HasValue ? taxes2[result.SalesTaxIndex2.Value] : null;

            // An entry with only one side marks every field as different, including when an index
            // points to a null tax.
            if (tax1 == null || tax2 == null)
            {
                result.NameDiffers = true;
                result.RateDiffers = true;
                result.BaseDiffers = true;
                result.AddonsTypeDiffers = true;
                result.ResultDiffers = true;
                return;
            }

            // The name is compared here without regard to case, so a case-only rename scored 0.75
            // for matching but is not reported as a name difference.
            result.NameDiffers = !string.Equals(tax1.Type, tax2.Type, StringComparison.CurrentCultureIgnoreCase);
            result.RateDiffers = CompareRates(tax1, tax2).CompareDoubles(1) != 0;
            result.BaseDiffers = CompareBases(tax1, tax2).CompareDoubles(1) != 0;
            result.AddonsTypeDiffers = CompareAddonsType(tax1, tax2).CompareDoubles(1) != 0;
            result.ResultDiffers = CompareResults(tax1, tax2).CompareDoubles(1) != 0;
        }
    }

    public class SalesTaxComparisonResults: List<SalesTaxComparisonResult>
    {
        /// <summary>
        /// True as soon as one entry differs; an empty list reports no differences.
        /// </summary>
        public bool HasDifferences()
        {
            foreach (SalesTaxComparisonResult taxResult in this)
            {
                if (taxResult.HasDifferences())
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class SalesTaxComparisonResult
    {
        private int? _salesTaxIdx1, _salesTaxIdx2;
        private TaxExceptionComparisonResults _taxExceptionResults;

        public bool HasDifferences()
        {
            // Added and removed entries always count as differences, whatever their flags say.
            if (ComparisonType != ComparisonType.Matched)
            {
                return true;
            }
            if (NameDiffers || RateDiffers || BaseDiffers || AddonsTypeDiffers || ResultDiffers)
            {
                return true;
            }
            // Reached only for matched entries whose own fields agree. The getter never returns
            // null, so this call needs no null check.
            return TaxExceptionResults.HasDifferences();
        }

        public ComparisonType ComparisonType { get; private set; }

        [CanBeNull]
        public int? SalesTaxIndex1
        {
            get { return _salesTaxIdx1; }
            // Each index setter recomputes ComparisonType, so it always follows from the two
            // indexes and cannot be set from outside.
            set
            {
                _salesTaxIdx1 = value;
                SetComparisonType();
            }
        }

        [CanBeNull]
        public int? SalesTaxIndex2
        {
            get { return _salesTaxIdx2; }
            set
            {
                _salesTaxIdx2 = value;
                SetComparisonType();
            }
        }

        public bool NameDiffers { get; set; }

        public bool RateDiffers { get; set; }

        public bool BaseDiffers { get; set; }

        public bool AddonsTypeDiffers { get; set; }

        public bool ResultDiffers { get; set; }

        [NotNull]
        public TaxExceptionComparisonResults TaxExceptionResults
        {
            // Created on first read, so a null assigned through the setter is replaced by an empty
            // collection on the next read.
            get { return _taxExceptionResults ?? (_taxExceptionResults = new TaxExceptionComparisonResults()); }
            set { _taxExceptionResults = value; }
        }

        /// <summary>
        /// With both indexes set, or with neither set, the type falls through to Matched. An object
        /// initializer that sets both indexes passes through Removed or Added before ending as
        /// Matched.
        /// </summary>
        private void SetComparisonType()
        {
            if (SalesTaxIndex1 == null && SalesTaxIndex2 != null)
            {
                ComparisonType = ComparisonType.Added;
            }
            else if (SalesTaxIndex1 != null && SalesTaxIndex2 == null)
            {
                ComparisonType = ComparisonType.Removed;
            }
            else
            {
                ComparisonType = ComparisonType.Matched;
            }
        }
    }
}
