/*
 * Pairs the tax exceptions of two sales tax documents for each already-paired sales tax and
 * reports what differs. Each first-side exception is scored against second-side candidates on
 * name, on position when modification is set, and on taxable settings. A second-side exception is
 * held by one first-side exception at a time; a higher score takes it over and sends the displaced
 * exception back through matching. Pairs recorded below 0.25 confidence are dropped, then matched
 * pairs and the leftovers of each side become results with per-field difference flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Comparison
{
    public static class TaxExceptionComparison
    {
        //Exception weights
        private const double WEIGHT_NAME = 60.0;
        private const double WEIGHT_INDEX = 20.0;
        private const double WEIGHT_TAXABLE = 20.0;
        //taxable weights
        private const double WEIGHT_TAXABLE_THRESHOLD = 10.0;
        private const double WEIGHT_TAXABLE_PORTION = 10.0;
        
        /// <summary>
        /// Pairs whose recorded confidence is under this value are not reported as matched; both
        /// exceptions then appear as unmatched results.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;
        
        #region Comparing
        /// <summary>
        /// Null entries in taxResults are skipped; a missing index or an out-of-range tax on either
        /// side yields a null exceptions doc for that side.
        /// </summary>
        public static void CompareTaxExceptions(SalesTaxComparisonResults taxResults, ISalesTaxesDoc taxes1, ISalesTaxesDoc taxes2, bool modification)
        {
            foreach (var taxResult in taxResults)
            {
                if (taxResult != null)
                {
                    var exceptions1 = GetExceptionsDoc(taxResult.SalesTaxIndex1, taxes1);
                    var exceptions2 = GetExceptionsDoc(taxResult.SalesTaxIndex2, taxes2);
                    
                    CompareTaxExceptions(taxResult, exceptions1, exceptions2, modification);
                }
            }
        }
        
        private static IExceptionsDoc GetExceptionsDoc(int? salesTaxIdx, ISalesTaxesDoc salesTaxes)
        {
            if (salesTaxIdx != null)
            {
                // ElementAtOrDefault gives null for an index past the end instead of throwing.
                var taxDoc = salesTaxes.Items.ElementAtOrDefault(salesTaxIdx.Value);
                if (taxDoc != null)
                {
                    return taxDoc.Exceptions;
                }
            }
            return null;
        }
        
        private static void CompareTaxExceptions(SalesTaxComparisonResult taxResult, IExceptionsDoc exceptions1, IExceptionsDoc exceptions2, bool modification)
        {
            // keys: exceptionIdx of est1's, values: exceptionIdx of est2's, key no longer used to get value
            var bestMatches = new Matches();
            // keys: exceptionIdx of est2's, values: corresponding confidence, used as a lookup
            var highestConfidenceLevelsForSecondEst = new MatchConfidences();
            // This candidate list is shared by every first-side exception and by the recursive
            // rematching; an exception matched at full confidence is removed from it so no later
            // exception considers it.
            var excIndexes2 = GetAllExceptionIndexes(exceptions2);

            // If either side has no exceptions doc, no pairs are formed and every existing
            // exception ends up unmatched in the results.
            if (exceptions1 != null && exceptions2 != null)
            {
                for (var excIdx1 = 0; excIdx1 < exceptions1.Items.Count; excIdx1++)
                {
                    CompareException1AgainstException2FullSet(exceptions1, exceptions2, excIdx1, excIndexes2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
                }
            }

            taxResult.TaxExceptionResults = CreateTaxExceptionResultsFromMatches(exceptions1, exceptions2, bestMatches, highestConfidenceLevelsForSecondEst);

        }

        private static List<int> GetAllExceptionIndexes(IExceptionsDoc doc)
        {
            var retValue = new List<int>();
            if (doc != null)
            {
                // Produces indexes 0 through Count-1, or an empty list for a null doc.
                retValue = doc.Items.Select((exceptionDoc, index) => index).ToList();
            }
            return retValue;
        }
        
        private static void CompareException1AgainstException2FullSet(IExceptionsDoc exceptions1, IExceptionsDoc exceptions2, 
            int idx1, List<int> excIndexes2, bool modification, Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            var matches2 = FindMatches(exceptions1, exceptions2, idx1, excIndexes2, modification);

            SetBestMatch(exceptions1, exceptions2, idx1, excIndexes2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
        }
        
        /// <summary>
        /// Collects every candidate with a positive score; a perfect 1.0 discards earlier
        /// candidates and stops the scan, so that candidate is the only one returned.
        /// </summary>
        private static MatchConfidences FindMatches(IExceptionsDoc exceptions1, IExceptionsDoc exceptions2, int idx1, List<int> excIndexes2, 
            bool modification)
        {
            var matches2 = new MatchConfidences();
            foreach (var idx2 in excIndexes2)
            {
                var excConfLevel = CompareExceptions(exceptions1, idx1, exceptions2, idx2, modification);
                if (SysMath.CompareDoubles(excConfLevel, 0) > 0)
                {
                    if (SysMath.CompareDoubles(excConfLevel, 1) == 0) // 100% confident it's a match
                    {
                        matches2.Clear();
                        matches2.Add(idx2, 1);
                        break;
                    }
                    matches2.Add(idx2, excConfLevel);
                }
            }
            return matches2;
        }
        
        private static double CompareExceptions(IExceptionsDoc exceptions1, int idx1, IExceptionsDoc exceptions2, int idx2, 
            bool modification)
        {
            var exception1 = exceptions1.Items.ElementAtOrDefault(idx1);
            var exception2 = exceptions2.Items.ElementAtOrDefault(idx2);

            // An index past either list's end scores 0, so that candidate is never collected.
            if (exception1 == null || exception2 == null)
            {
                return 0.0;
            }

            var nameConf = CompareNames(exception1.ExceptionName, exception2.ExceptionName);
            // An exact name match alone settles the score at 1.0, without weighing position or
            // taxable settings.
            if (SysMath.CompareDoubles(nameConf, 1) == 0)
            {
                return nameConf;
            }

            // Example without modification: case-only name match with same non-TaxableOnlyIf
            // taxable gives 0.75 from name at weight 60 plus 1.0 at weight 20, combined by
            // ConfidenceFactor.
            var confidence = new ConfidenceFactor();
            confidence.AddWeightedValue(nameConf, WEIGHT_NAME);
            if (modification)
            {
                confidence.AddWeightedValue(CompareIndexes(idx1, idx2), WEIGHT_INDEX);
            }
            
            CompareTaxable(confidence, exception1, exception2);

            return confidence.Value;
        }
        
        //return 0.0-1.0

        private static double CompareNames(string name1, string name2)
        {
            // Ordinal equality is tested first, so identical names score 1.0 and names differing
            // only in case score 0.75; two null names also score 1.0.
            if (name1 == name2)
            {
                return 1.0;
            }
            if (String.Equals(name1, name2, StringComparison.CurrentCultureIgnoreCase))
            {
                return 0.75;
            }
            return 0.0;
        }
        
        /// <summary>
        /// Positions within their own lists are compared only when modification is set.
        /// </summary>
        private static double CompareIndexes(int taxIdx1, int taxIdx2)
        {
            if (taxIdx1 == taxIdx2)
            {
                return 1.0;
            }
            return 0.0;
        }
        
        private static void CompareTaxable(ConfidenceFactor cf, IExceptionDoc exception1, IExceptionDoc exception2)
        {
            if (exception1.Taxable == exception2.Taxable)
            {
                cf.AddWeightedValue(1.0, WEIGHT_TAXABLE);
                
                // Threshold and portion are only weighed for TaxableOnlyIf, the only type where
                // they take part in the score.
                if (exception1.Taxable == TaxableType.TaxableOnlyIf)
                {
                    cf.AddWeightedValue(CompareTaxableThreshold(exception1.Amount, exception2.Amount), WEIGHT_TAXABLE_THRESHOLD);
                    cf.AddWeightedValue(ComparePortionTaxable(exception1.PortionTaxable, exception2.PortionTaxable), WEIGHT_TAXABLE_PORTION);
                }
            }
            else
            {
                // A taxable mismatch still records a zero at the taxable weight, while threshold
                // and portion are added only when both are TaxableOnlyIf.
                cf.AddWeightedValue(0, WEIGHT_TAXABLE);
            }
        }
        
        private static double CompareTaxableThreshold(double amount1, double amount2)
        {
            return SysMath.CompareDoubles(amount1, amount2) == 0 
                ? 1.0 
                : 0.0;
        }
        
        private static double ComparePortionTaxable(PortionTaxableType portion1, PortionTaxableType portion2)
        {
            return portion1 == portion2 
                ? 1.0 
                : 0.0;
        }

        #endregion
        #region Match & Result creation and difference detection
        
        /// <summary>
        /// Walks this exception's candidates from best down. An unclaimed candidate is taken and
        /// the loop ends. One already held at an equal or higher score is dropped and the next is
        /// tried. One held at a lower score is taken over, and its former holder is rematched
        /// against the remaining candidates. When no candidates remain, the exception stays
        /// unmatched.
        /// </summary>
        private static void SetBestMatch(IExceptionsDoc exceptions1, IExceptionsDoc exceptions2,
            int idx1, List<int> excIndexes2, bool modification, MatchConfidences matches2, Matches bestMatches, 
            MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            double confidence;
            int bestMatch2IdxKey;
            
            while (matches2.FindBestMatch(out bestMatch2IdxKey, out confidence))
            {
                // A full-confidence candidate leaves the shared list so later comparisons skip it,
                // whatever happens to the claim below.
                if (SysMath.CompareDoubles(confidence, 1) == 0)
                {
                    excIndexes2.Remove(bestMatch2IdxKey);
                }
                
                //less confident match to the exception we're looking at, 
                //    so fall through & set as best match or remove and continue
                double highestConfidenceLevelForMatch2;
                if (!highestConfidenceLevelsForSecondEst.TryGetValue(bestMatch2IdxKey, out highestConfidenceLevelForMatch2))
                {
                    bestMatches.Add(idx1, bestMatch2IdxKey);
                    highestConfidenceLevelsForSecondEst.Add(bestMatch2IdxKey, confidence);
                    break;
                }
                //less-confident match for matchedException --> continue
                if (SysMath.CompareDoubles(highestConfidenceLevelForMatch2, confidence) >= 0)
                {
                    // Ties go to the earlier claim, so an equal score never displaces an existing
                    // pair.
                    matches2.Remove(bestMatch2IdxKey);
                    continue;
                }
                //more confident match than any found so far for matchedException,
                //    so pull the rug out from under the previous match, reset and set new
                //    best match as matched pair
                int idx1WithWhomSecondBestIsPaired;
                // Example: exception 1 holds candidate 0 at 0.4 and exception 3 scores it 0.7.
                // Exception 3 takes candidate 0 at 0.7, exception 1's pair is removed and it is
                // rescored, and its 0.4 for candidate 0 now loses to the recorded 0.7.
                var result = bestMatches.FindEst1KeyfromEst2Key(bestMatch2IdxKey, out idx1WithWhomSecondBestIsPaired);
                bestMatches.Add(idx1, bestMatch2IdxKey);
                highestConfidenceLevelsForSecondEst[bestMatch2IdxKey] = confidence;

                if (result)
                {
                    // The old pair must be removed before rematching so the displaced exception
                    // can be added again under its own key; the rematch can recurse and displace
                    // others in turn.
                    bestMatches.Remove(idx1WithWhomSecondBestIsPaired);
                    CompareException1AgainstException2FullSet(exceptions1, exceptions2, 
                        idx1WithWhomSecondBestIsPaired, excIndexes2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
                }
                
                break;
            }
        }
        
        /// <summary>
        /// Results come out in three groups: matched pairs first, then first-side leftovers as
        /// removed, then second-side leftovers as added.
        /// </summary>
        private static TaxExceptionComparisonResults CreateTaxExceptionResultsFromMatches(IExceptionsDoc exceptions1, IExceptionsDoc exceptions2, 
            Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            var loosePool1 = GetAllExceptionIndexes(exceptions1);
            var loosePool2 = GetAllExceptionIndexes(exceptions2);
            var results = new TaxExceptionComparisonResults();
            
            foreach (var matchKvp in matches)
            {
                int idx1 = matchKvp.Key, idx2 = matchKvp.Value;
                double confidenceLevelForMatch2 = 0.0;

                //make sure we're still confident about our best match:
                var keyFound2 = highestConfidenceLevelsForSecondEst.TryGetValue(idx2, out confidenceLevelForMatch2);
                // Only a recorded confidence under the threshold drops the pair; a pair with no
                // recorded confidence is kept.
                if (keyFound2 && (confidenceLevelForMatch2 < DISCARD_MATCH_BELOW_CONFIDENCE))
                {
                    continue;
                }
                
                var result = new TaxExceptionComparisonResult
                {
                    ExceptionIndex1 = idx1, 
                    ExceptionIndex2 = idx2
                };
                SetDifferences(result, exceptions1, exceptions2);
                results.Add(result);

                // Only reported pairs leave the pools, so dropped pairs fall through to the
                // unmatched groups.
                loosePool1.Remove(idx1);
                loosePool2.Remove(idx2);
            }
            
            foreach (var idx1 in loosePool1)
            {
                var result = new TaxExceptionComparisonResult{ExceptionIndex1 = idx1};
                SetDifferences(result, exceptions1, exceptions2);
                results.Add(result);
            }
            
            foreach (var idx2 in loosePool2)
            {
                var result = new TaxExceptionComparisonResult{ExceptionIndex2 = idx2};
                SetDifferences(result, exceptions1, exceptions2);
                results.Add(result);
            }
            
            return results;
        }
        
        private static void SetDifferences(TaxExceptionComparisonResult result, IExceptionsDoc exceptions1, IExceptionsDoc exceptions2)
        {
            var exception1 = result.ExceptionIndex1 != null && exceptions1 != null
                ? exceptions1.Items.ElementAtOrDefault(result.ExceptionIndex1.Value)
                : null;
            var exception2 = result.ExceptionIndex2 != null && exceptions2 != null
                ? exceptions2.Items.ElementAtOrDefault(result.ExceptionIndex2.Value)
                : null;

            // When either side is missing, every difference flag is set.
            if ((exception1 == null) || (exception2 == null))
            {
                result.NameDiffers = true;
                result.TaxableDiffers = true;
                result.TaxableThresholdAmountDiffers = true;
                result.TaxablePortionDiffers = true;
                return;
            }
            
            // Only an exact name match clears this flag; a case-only difference still counts as
            // differing.
            result.NameDiffers = SysMath.CompareDoubles(CompareNames(exception1.ExceptionName, exception2.ExceptionName), 1.0) != 0;
            result.TaxableDiffers = exception1.Taxable != exception2.Taxable;

            // Threshold and portion flags stay false unless both are TaxableOnlyIf, matching how
            // they were scored.
            if (result.TaxableDiffers == false &&
                exception1.Taxable == TaxableType.TaxableOnlyIf)
            {
                result.TaxableThresholdAmountDiffers = SysMath.CompareDoubles(CompareTaxableThreshold(exception1.Amount, exception2.Amount), 1.0) != 0;
                result.TaxablePortionDiffers = SysMath.CompareDoubles(ComparePortionTaxable(exception1.PortionTaxable, exception2.PortionTaxable), 1.0) != 0;
            }
        }

        #endregion
    }
    
    // keys: index relative to tax eval doc
    public class TaxExceptionComparisonResult
    {
        private int? _exceptionIdx1;
        private int? _exceptionIdx2;
        
        /// <summary>
        /// Recomputed on every index set: only index 2 means Added, only index 1 means Removed, and
        /// both set or neither set means Matched.
        /// </summary>
        public ComparisonType ComparisonType { get; private set; }
        
        public bool NameDiffers { get; set; }
        public bool TaxableDiffers { get; set; }
        public bool TaxableThresholdAmountDiffers { get; set; }
        public bool TaxablePortionDiffers { get; set; }
        
        public int? ExceptionIndex1
        {
            get { return _exceptionIdx1; }
            set
            {
                _exceptionIdx1 = value;
                SetComparisonType();
            }
        }
        
        public int? ExceptionIndex2
        {
            get { return _exceptionIdx2; }
            set
            {
                _exceptionIdx2 = value;
                SetComparisonType();
            }
        }

        /// <summary>
        /// Added and removed results always count as differences; matched ones count only when a
        /// flag is set.
        /// </summary>
        public bool HasDifferences()
        {
            return (ComparisonType != ComparisonType.Matched) ||
                   NameDiffers ||
                   TaxableDiffers ||
                   TaxableThresholdAmountDiffers ||
                   TaxablePortionDiffers;
        }

        private void SetComparisonType()
        {
            if (!ExceptionIndex1.HasValue && ExceptionIndex2.HasValue)
            {
                ComparisonType = ComparisonType.Added;
            }
            else if (ExceptionIndex1.HasValue && !ExceptionIndex2.HasValue)
            {
                ComparisonType = ComparisonType.Removed;
            }
            else
            {
                ComparisonType = ComparisonType.Matched;
            }
        }
        
    }
    
    public class TaxExceptionComparisonResults : List<TaxExceptionComparisonResult>
    {
        /// <summary>
        /// True when any result has differences; an empty list gives false.
        /// </summary>
        public bool HasDifferences()
        {
            return this.Any(taxExceptionComparisonResult => taxExceptionComparisonResult.HasDifferences());
        }
    }
}
