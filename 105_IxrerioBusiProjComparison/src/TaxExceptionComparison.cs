/*
 * Pairs the tax exceptions of two estimates for each sales tax that a SalesTaxComparisonResult
 * links, and stores the outcome on that result. For each first-side exception, FindMatches scores
 * it against the still-open second-side indexes and SetBestMatch claims the best one, taking a
 * second-side exception over from a weaker earlier claimant and re-matching that claimant. The
 * open index list, the chosen pairs and the best confidence held per second-side index are shared
 * across the pass for one tax. CreateTaxExceptionResultsFromMatches then turns pairs into Matched
 * results, drops weak ones and reports leftovers as Removed or Added.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjPLShared;

namespace Ixrerio.Busi.ProjComparison {
	public static class TaxExceptionComparison {
		private const double WEIGHT_NAME = 60;
		private const double WEIGHT_INDEX = 20;

		private const double WEIGHT_TAXABLE = 20;
		private const double WEIGHT_TAXABLE_THRESHOLD = 10;
		private const double WEIGHT_TAXABLE_PORTION = 10;
		private const double DISCARD_MATCH_BELOW_CONFIDENCE = .25;

		/// <summary>
		/// Each tax's exceptions are compared only with those of its linked tax; null entries are
		/// skipped.
		/// </summary>
		public static void CompareTaxExceptions([NotNull] SalesTaxComparisonResults taxResults, [NotNull] SalesTaxesDoc taxes1, [NotNull] SalesTaxesDoc taxes2, bool modification) {
			foreach(SalesTaxComparisonResult taxResult in taxResults) {
				if(taxResult == null) {
					continue;
				}

				CompareTaxExceptions(taxResult, GetExceptionsDoc(taxResult.SalesTaxIndex1, taxes1), GetExceptionsDoc(taxResult.SalesTaxIndex2, taxes2), modification);
			}
		}
		[CanBeNull]
		private static ExceptionsDoc GetExceptionsDoc(int? salesTaxIdx, [NotNull] SalesTaxesDoc salesTaxes) {
			if(salesTaxIdx != null) {
				SalesTaxDoc salesTax = salesTaxes[salesTaxIdx.Value];
				if(salesTax != null) {
					return salesTax.Exceptions;
				}
			}
			return null;
		}
		/// <summary>
		/// The pairing state starts empty for each tax. When either side has no exceptions no
		/// pairing runs, so every exception of the other side ends up Added or Removed.
		/// </summary>
		private static void CompareTaxExceptions([NotNull] SalesTaxComparisonResult taxResult, [CanBeNull] ExceptionsDoc exceptions1, [CanBeNull] ExceptionsDoc exceptions2, bool modification) {
			Matches matches = new Matches();
			MatchConfidences highestConfidenceLevelsForSecondEst = new MatchConfidences();
			List<int> excIndexes2 = GetAllExceptionIndexes(exceptions2);
			if(exceptions1 != null && exceptions2 != null) {
				for(int idx1 = 0; idx1 < exceptions1.Count; idx1++) {
					CompareException1AgainstException2FullSet(exceptions1, exceptions2, idx1, excIndexes2, modification, matches, highestConfidenceLevelsForSecondEst);
				}
			}
			taxResult.TaxExceptionResults = CreateTaxExceptionResultsFromMatches(exceptions1, exceptions2, matches, highestConfidenceLevelsForSecondEst);
		}
		[NotNull]
		private static List<int> GetAllExceptionIndexes([CanBeNull] ExceptionsDoc doc) {
			List<int> exceptionIndexes = new List<int>();
			if(doc != null && doc.Count > 0) {
				for(int i = 0; i < doc.Count; i++) {
					exceptionIndexes.Add(i);
				}
			}
			return exceptionIndexes;
		}

		private static void CompareException1AgainstException2FullSet([NotNull] ExceptionsDoc exceptions1, [NotNull] ExceptionsDoc exceptions2, int idx1, [NotNull] List<int> excIndexes2, bool modification, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst) {
			MatchConfidences matches = FindMatches(exceptions1, exceptions2, idx1, excIndexes2, modification);
			SetBestMatch(exceptions1, exceptions2, idx1, excIndexes2, modification, matches, bestMatches, highestConfidenceLevelsForSecondEst);
		}
		[NotNull]
		private static MatchConfidences FindMatches([NotNull] ExceptionsDoc exceptions1, [NotNull] ExceptionsDoc exceptions2, int idx1, [NotNull] List<int> excIndexes2, bool modification) {
			// Only scores above zero become candidates; a perfect score clears the others and
			// stops the scan, leaving that index as the sole candidate.
			MatchConfidences matches = new MatchConfidences();
			foreach(int idx2 in excIndexes2) {
				double confidence = CompareExceptions(exceptions1, idx1, exceptions2, idx2, modification);
				if(SysMath.CompareDoubles(confidence, 0) > 0) {
					if(SysMath.CompareDoubles(confidence, Constants.ONE_HUNDRED_PERCENT) == 0) {
						matches.Clear();
						matches.Add(idx2, Constants.ONE_HUNDRED_PERCENT);
						break;
					}
					matches.Add(idx2, confidence);
				}
			}
			return matches;
		}
		/// <summary>
		/// An exact name match returns a perfect score at once. Otherwise the score is a weighted
		/// average: name 60 (0.75 for a case-only difference), index 20 only for modifications,
		/// same taxable type 20, and, when both are TaxableOnlyIf, threshold 10 and portion 10.
		/// E.g. different names, no modification and the same non-conditional taxable type give a
		/// quarter of ONE_HUNDRED_PERCENT.
		/// </summary>
		private static double CompareExceptions([NotNull] ExceptionsDoc exceptions1, int idx1, [NotNull] ExceptionsDoc exceptions2, int idx2, bool modification) {
			ExceptionDoc exception1 = exceptions1[idx1];
			ExceptionDoc exception2 = exceptions2[idx2];
			if(exception1 == null || exception2 == null) {
				return 0;
			}
			double nameConfidence = CompareNames(exception1.ExceptionName, exception2.ExceptionName);
			if(SysMath.CompareDoubles(nameConfidence, Constants.ONE_HUNDRED_PERCENT) == 0) {
				return nameConfidence;
			}
			ConfidenceFactor cf = new ConfidenceFactor();
			cf.AddWeightedValue(nameConfidence, WEIGHT_NAME);
			if(modification) {
				cf.AddWeightedValue(CompareIndexes(idx1, idx2), WEIGHT_INDEX);
			}
			CompareTaxable(cf, exception1, exception2);
			return cf.Value;
		}
		private static double CompareNames([NotNull] string name1, [NotNull] string name2) {
			if(name1 == name2) {
				return Constants.ONE_HUNDRED_PERCENT;
			}
			if(String.Equals(name1, name2, StringComparison.CurrentCultureIgnoreCase)) {
				return 0.75;
			}
			return 0;
		}
		private static double CompareIndexes(int taxIdx1, int taxIdx2) {
			if(taxIdx1 != taxIdx2) {
				return 0;
			}
			return Constants.ONE_HUNDRED_PERCENT;
		}
		private static void CompareTaxable([NotNull] ConfidenceFactor cf, [NotNull] ExceptionDoc exception1, [NotNull] ExceptionDoc exception2) {
			// Threshold and portion weights enter only when both are TaxableOnlyIf, so they
			// neither help nor hurt other taxable types.
			if(exception1.Taxable == exception2.Taxable) {
				cf.AddWeightedValue(Constants.ONE_HUNDRED_PERCENT, WEIGHT_TAXABLE);
				if(exception1.Taxable == ExceptionDoc.TaxableType.TaxableOnlyIf) {
					cf.AddWeightedValue(CompareTaxableThreshold(exception1.Amount, exception2.Amount), WEIGHT_TAXABLE_THRESHOLD);
					cf.AddWeightedValue(ComparePortionTaxable(exception1.PortionTaxable, exception2.PortionTaxable), WEIGHT_TAXABLE_PORTION);
				}
			}
			else {
				cf.AddWeightedValue(0, WEIGHT_TAXABLE);
			}
		}
		private static double CompareTaxableThreshold(double amount1, double amount2) {
			if(SysMath.CompareDoubles(amount1, amount2) != 0) {
				return 0;
			}
			return Constants.ONE_HUNDRED_PERCENT;
		}
		private static double ComparePortionTaxable(ExceptionDoc.PortionTaxableType portion1, ExceptionDoc.PortionTaxableType portion2) {
			if(portion1 != portion2) {
				return 0;
			}
			return Constants.ONE_HUNDRED_PERCENT;
		}

		/// <summary>
		/// Takes candidates best first. A perfect score removes the index from the shared open list
		/// so later first-side exceptions skip it. An unclaimed index is claimed; one held with
		/// equal or higher confidence is dropped and the next candidate tried; one held with lower
		/// confidence is taken over. At most one pair is added per call, and with no successful
		/// candidate the exception stays unmatched.
		/// </summary>
		private static void SetBestMatch([NotNull] ExceptionsDoc exceptions1, [NotNull] ExceptionsDoc exceptions2, int idx1, [NotNull] List<int> excIndexes2, bool modification, [NotNull] MatchConfidences matches2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst) {
			double newConfidence;
			int idx2;
			while(matches2.FindBestMatch(out idx2, out newConfidence)) {
				if(SysMath.CompareDoubles(newConfidence, Constants.ONE_HUNDRED_PERCENT) == 0) {
					excIndexes2.Remove(idx2);
				}
				double existingConfidence;
				if(highestConfidenceLevelsForSecondEst.TryGetValue(idx2, out existingConfidence)) {
					if(SysMath.CompareDoubles(existingConfidence, newConfidence) >= 0) {
						matches2.Remove(idx2);
						continue;
					}
					int idx2Old1;
					// The previous owner is looked up before the new pair is added, or the search
					// could return the new pair instead.
					bool foundPrevEstMatch = bestMatches.FindEst1KeyfromEst2Key(idx2, out idx2Old1);
					bestMatches.Add(idx1, idx2);
					highestConfidenceLevelsForSecondEst[idx2] = newConfidence;
					if(foundPrevEstMatch) {
						// The displaced exception's pair is removed before it is re-matched so its
						// new Add does not collide with the old key; on that rerun it skips idx2,
						// whose held confidence now exceeds its own.
						bestMatches.Remove(idx2Old1);
						CompareException1AgainstException2FullSet(exceptions1, exceptions2, idx2Old1, excIndexes2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
						break;
					}
				}
				else {
					bestMatches.Add(idx1, idx2);
					highestConfidenceLevelsForSecondEst.Add(idx2, newConfidence);
				}
				break;
			}
		}

		[NotNull]
		private static TaxExceptionComparisonResults CreateTaxExceptionResultsFromMatches([CanBeNull] ExceptionsDoc exceptions1, [CanBeNull] ExceptionsDoc exceptions2, [NotNull] Matches matches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst) {
			List<int> unmatched1 = GetAllExceptionIndexes(exceptions1);
			List<int> unmatched2 = GetAllExceptionIndexes(exceptions2);
			TaxExceptionComparisonResults results = new TaxExceptionComparisonResults();
			foreach(KeyValuePair<int, int> kvp in matches) {
				int idx1 = kvp.Key;
				int idx2 = kvp.Value;
				double confidence;
				// The confidence stored for idx2 is that of its final pair, so a pair under 0.25
				// is dropped and both indexes stay unmatched, reported as a removal and an
				// addition.
				if(highestConfidenceLevelsForSecondEst.TryGetValue(idx2, out confidence) && confidence < DISCARD_MATCH_BELOW_CONFIDENCE) {
					continue;
				}
				TaxExceptionComparisonResult matchedResult = new TaxExceptionComparisonResult {
					ExceptionIndex1 = idx1,
					ExceptionIndex2 = idx2
				};
				SetDifferences(matchedResult, exceptions1, exceptions2);
				results.Add(matchedResult);
				unmatched1.Remove(idx1);
				unmatched2.Remove(idx2);
			}
			// Results are ordered matched pairs first, then removals, then additions.
			foreach(int idx1 in unmatched1) {
				TaxExceptionComparisonResult oldRemoval = new TaxExceptionComparisonResult {
					ExceptionIndex1 = idx1
				};
				SetDifferences(oldRemoval, exceptions1, exceptions2);
				results.Add(oldRemoval);
			}
			foreach(int idx2 in unmatched2) {
				TaxExceptionComparisonResult newAddition = new TaxExceptionComparisonResult {
					ExceptionIndex2 = idx2
				};
				SetDifferences(newAddition, exceptions1, exceptions2);
				results.Add(newAddition);
			}
			return results;
		}
		private static void SetDifferences([NotNull] TaxExceptionComparisonResult result, [CanBeNull] ExceptionsDoc exceptions1, [CanBeNull] ExceptionsDoc exceptions2) {
			ExceptionDoc exception1 = result.ExceptionIndex1 != null && exceptions1 != null ? exceptions1[result.ExceptionIndex1.Value] : null;
			ExceptionDoc exception2 = result.ExceptionIndex2 != null && exceptions2 != null ? exceptions2[result.ExceptionIndex2.Value] : null;
			if(exception1 == null || exception2 == null) {
				result.NameDiffers = true;
				result.TaxableDiffers = true;
				result.TaxableThresholdAmountDiffers = true;
				result.TaxablePortionDiffers = true;
				return;
			}
			// Names differing only in case still count as differing, since they score 0.75.
			// Threshold and portion flags are set only when both are TaxableOnlyIf and otherwise
			// keep their default false.
			result.NameDiffers = SysMath.CompareDoubles(CompareNames(exception1.ExceptionName, exception2.ExceptionName), Constants.ONE_HUNDRED_PERCENT) != 0;
			result.TaxableDiffers = exception1.Taxable != exception2.Taxable;
			if(!result.TaxableDiffers && exception1.Taxable == ExceptionDoc.TaxableType.TaxableOnlyIf) {
				result.TaxableThresholdAmountDiffers = SysMath.CompareDoubles(CompareTaxableThreshold(exception1.Amount, exception2.Amount), Constants.ONE_HUNDRED_PERCENT) != 0;
				result.TaxablePortionDiffers = SysMath.CompareDoubles(ComparePortionTaxable(exception1.PortionTaxable, exception2.PortionTaxable), Constants.ONE_HUNDRED_PERCENT) != 0;
			}
		}
	}
}
