using System;
using System.Collections.Generic;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.Comparison
{
	/// <summary>
	/// Pairs BSC components between two estimates by code and scores each pair's confidence so that
	/// every item is either matched, added or removed.
	/// </summary>
	public static class BSCComparison
	{
		#region Private const values
		// An arbitrary choice to get rid of very low confidence matches that are as confident in a match as a nonmatch.
		private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;

		/// <summary>
		/// Weights are relative. Without modification the maximum is 90, so one of the three
		/// 30-point factors matching scores about 1/3.
		/// </summary>
		private const double WEIGHT_ID = 10.0;
		private const double WEIGHT_APPLY = 30.0;
		private const double WEIGHT_HOURS = 30.0;
		private const double WEIGHT_RATE = 30.0;
		#endregion

		#region Static public methods
		public static void CompareBSCs(EstimateComparisonResults results, EstDataBase estData1, EstDataBase estData2, bool doIndividualComparison, bool modification)
		{
			// Comparison runs when at least one estimate uses the BSC labor cost model; otherwise
			// the result is left empty.
			if (ComparisonIsValid(estData1, estData2))
			{
				// Need ProjAmounts for the CompQty calc
				ProjAmounts projAmts1;
				// Only the component quantities are computed, which keeps this pass inexpensive.
				ProjAccumUtils.CalculateProjAmounts(estData1, estData1.GetGeneralDataProvider(), 
					estData1.GetGeneralDataProvider().GetCompanyType(), ProjAmountsIgnore.IgnoreAllExceptCompQty, out projAmts1);
				ProjAmounts projAmts2;
				ProjAccumUtils.CalculateProjAmounts(estData2, estData2.GetGeneralDataProvider(),
					estData2.GetGeneralDataProvider().GetCompanyType(), ProjAmountsIgnore.IgnoreAllExceptCompQty, out projAmts2);

				CompareBSCs(results, projAmts1, projAmts2, doIndividualComparison, modification);
				return;
			}

			// Complete results object with stats all zero
			results.BSCs = new BSCComparisonResults();
		}

		public static void CompareBSCs(EstimateComparisonResults results, ProjAmounts projAmts1, ProjAmounts projAmts2, bool doIndividualComparison, bool modification)
		{
			if (ComparisonIsValid(projAmts1.Settings.EstData, projAmts2.Settings.EstData))
			{
				if (doIndividualComparison)
				{
					CompareBSCs(results, projAmts1, projAmts2, modification);
				}

				// Totals are filled even when no per-item comparison is done.
				results.BSCs.FillTotalsFromActBD(results, projAmts1, projAmts2);
				return;
			}

			// Complete results object with stats all zero
			results.BSCs = new BSCComparisonResults();
		}
		#endregion

		#region Private methods

		private static bool ComparisonIsValid(EstDataBase estData1, EstDataBase estData2)
		{
			// Either side using BSC is enough to compare.
			return estData1.GetEffectiveLaborCostModel() == LCMChoice.BSC || estData2.GetEffectiveLaborCostModel() == LCMChoice.BSC;
		}

		private static void CompareBSCs(EstimateComparisonResults results, ProjAmounts projAmts1, ProjAmounts projAmts2, bool modification)
		{
			var bscResults = new BSCComparisonResults();

			var cmpDataByBscCode1 = GetBscCodesAndIDs(projAmts1);
			var cmpDataByBscCode2 = GetBscCodesAndIDs(projAmts2);

			EstDataBase estData1 = projAmts1.Settings.EstData;
			EstDataBase estData2 = projAmts2.Settings.EstData;

			// This needs to handle if there is more than one comp with the same bsc code on either side, and then not kill the advantage
			// of a simple compare on the vastly simpler usual case.
			foreach (var key in cmpDataByBscCode1.Keys)
			{
				// Components with an empty code are never paired or reported.
				if (!string.IsNullOrEmpty(key))
				{
					var ids1 = cmpDataByBscCode1[key];
					List<int> ids2;

					if (cmpDataByBscCode2.TryGetValue(key, out ids2))
					{
						// Matching code bscs on both sides, now sort out which is which.
						if (ids2.Count == 1 && ids1.Count == 1)
						{
							// Simple - 1 on each side
							AddNewBscResult(bscResults, estData1, estData2, ids1[0], ids2[0]);
						}
						else
						{
							// Complicated - multiple on one or both sides - find the best set of associations possible.

							// Make a full-sized copy of ids2 - we will need the fill complement of id2s in each permutation.
							var ids2FullSet = new List<int>(ids2);

							// Container for best-match associations for the full set of compare2 items
							var bestMatches = new Matches();

							// Container for record of high confidence associations for the full set of compare2 item
							var highestConfidenceLevelsForSecondEst = new MatchConfidences();

							// compare each item on side 1
							foreach (int id1 in ids1)
							{
								CompareBsc1AgainstBsc2FullSet(estData1, estData2, id1, ids2, bestMatches, highestConfidenceLevelsForSecondEst, modification);
							}

							// Create match-pairs out of the match map
							CreateBscResultsFromMatches(bscResults, estData1, estData2, ids1, ids2FullSet, bestMatches, highestConfidenceLevelsForSecondEst);
						}

						// Removing the key means the loop after this one reports only codes that
						// exist solely in estimate 2.
						cmpDataByBscCode2.Remove(key);
					}
					else
					{
						// No key match in estimate 2, so all these bsc items in estimate 1 were removed.
						foreach (int cmp1ID in ids1)
						{
							AddNewBscResult(bscResults, estData1, estData2, cmp1ID, null);
						}
					}
				}
			}

			// Anything remaining in ids2 was added
			foreach (var key in cmpDataByBscCode2.Keys)
			{
				if (!string.IsNullOrEmpty(key))
				{
					foreach (int cmp2ID in cmpDataByBscCode2[key])
					{
						AddNewBscResult(bscResults, estData1, estData2, null, cmp2ID);
					}
				}
			}

			results.BSCs = bscResults;
		}

		/// <summary>
		/// A null ID, or an ID with no component found, marks every difference flag true.
		/// </summary>
		private static void AddNewBscResult(BSCComparisonResults bscResults, EstDataBase estData1, EstDataBase estData2, int? cmpID1, int? cmpID2)
		{
			var r = new BSCComparisonResult { ComponentID1 = cmpID1, ComponentID2 = cmpID2 };
			IComponentDoc cmp1;
			IComponentDoc cmp2;

			if (cmpID1.HasValue && cmpID2.HasValue && estData1.Estimate.Get(cmpID1.Value, out cmp1) && cmp1 != null &&
				estData2.Estimate.Get(cmpID2.Value, out cmp2) && cmp2 != null)
			{
				// Apply differences?  Is the comp allowed to have BSC hours at all?
				BscApplyType applyType1 = estData1.GetBscApplyType(cmp1);
				BscApplyType applyType2 = estData2.GetBscApplyType(cmp2);

				r.ApplyDiffers = applyType1 != applyType2;

				// Hours differences - remember Application = No forces hours to 0.0
				var bsc1Hours = (applyType1 == BscApplyType.Yes ? cmp1.BscQty : 0.0);
				var bsc2Hours = (applyType2 == BscApplyType.Yes ? cmp2.BscQty : 0.0);
				r.HoursDiffer = SysMath.CompareDoubles(bsc1Hours, bsc2Hours) != 0;

				// Rate will not be in the data set - need to calculate it from the averages
				double rate1 = cmp1.GetComponentUnitPrice();
				double rate2 = cmp2.GetComponentUnitPrice();
				
				r.RateDiffers = SysMath.CompareDoubles(rate1, rate2) != 0;
			}
			else
			{
				// If either ID was null, or the component was not found in one of the pair, this is not a real match
				r.ApplyDiffers = true;
				r.HoursDiffer = true;
				r.RateDiffers = true;
			}

			bscResults.Add(r);
		}

		private static void CompareBsc1AgainstBsc2FullSet(EstDataBase estData1, EstDataBase estData2, int id1, List<int> bscs2, Matches bestMatches,
			MatchConfidences highestConfidenceLevelsForSecondEst, bool modification)
		{
			// Container for confidence ratings for *preferable* associations for a single input item compare1Bsc
			var matches2 = FindMatches(estData1, estData2, id1, bscs2, modification);

			// The second part of our challenge - the result set may have duplicate hits against a single target. 
			// In addition to keeping the highest-scoring against each bsc, we also need handling to ensure 
			// that both comps can't own the same match - one must go unmatched, and which one depends on details.
			SetBestMatch(estData1, estData2, id1, bscs2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
		}

		/// <summary>
		/// Returns candidates scoring above 0. A perfect 1.0 replaces any earlier candidates and
		/// ends the search, so later perfect matches are never considered.
		/// </summary>
		private static MatchConfidences FindMatches(EstDataBase estData1, EstDataBase estData2, int id1, List<int> bscs2, bool modification)
		{
			var matches2 = new MatchConfidences();

			foreach (int id2 in bscs2)
			{
				var confidence = CompareBscs(estData1, estData2, id1, id2, modification);

				if (SysMath.CompareDoubles(confidence, 0.0) > 0)
				{
					if (SysMath.CompareDoubles(confidence, 1.0) == 0)
					{
						// A perfect match is the best that can happen, so immediately clear any prior hits and this single perfect result is it.
						matches2.Clear();
						matches2.Add(id2, 1.0);
						break;
					}
					matches2.Add(id2, confidence);
				}
			}

			return matches2;
		}

		private static double CompareBscs(EstDataBase estData1, EstDataBase estData2, int id1, int id2, bool modification)
		{
			IComponentDoc cmp1;
			IComponentDoc cmp2;

			if (!estData1.Estimate.Get(id1, out cmp1)
				|| cmp1 == null || !estData2.Estimate.Get(id2, out cmp2)
					|| cmp2 == null)
			{
				return 0.0;
			}

			var f = new ConfidenceFactor();

			// The comparison is "transparent" in this case - IDs *do* matter.
			if (modification)
			{
				f.AddWeightedValue(CompareIDs(id1, id2), WEIGHT_ID);
			}

			f.AddWeightedValue(CompareApply(estData1, estData2, cmp1, cmp2), WEIGHT_APPLY);
			f.AddWeightedValue(CompareHours(cmp1, cmp2), WEIGHT_HOURS);
			f.AddWeightedValue(CompareRates(cmp1, cmp2), WEIGHT_RATE);

			// Assuming the weighted-average semantics noted above, with modification a match on
			// everything except ID gives 90/100 = 0.9.
			return f.Value;
		}

		private static double CompareIDs(int id1, int id2)
		{
			return id1 == id2 ? 1.0 : 0.0;
		}

		private static double CompareApply(EstDataBase estData1, EstDataBase estData2, IComponentDoc cmp1, IComponentDoc cmp2)
		{
			return estData1.GetBscApplyType(cmp1) == estData2.GetBscApplyType(cmp2) ? 1.0 : 0.0;
		}

		private static double CompareHours(IComponentDoc cmp1, IComponentDoc cmp2)
		{
			return SysMath.CompareDoubles(cmp1.BscQty, cmp2.BscQty) == 0 ? 1.0 : 0.0;
		}

		private static double CompareRates(IComponentDoc cmp1, IComponentDoc cmp2)
		{
			return SysMath.CompareDoubles(cmp1.GetComponentUnitPrice(), cmp2.GetComponentUnitPrice()) == 0 ? 1.0 : 0.0;
		}

		/// <summary>
		/// Takes id1's best remaining candidate. If another side-1 item already holds that
		/// candidate with equal or higher confidence, it moves on to the next candidate. If id1
		/// scores higher, it takes the candidate and the displaced item is matched again
		/// recursively.
		/// </summary>
		private static void SetBestMatch(EstDataBase estData1, EstDataBase estData2, int id1, List<int> bscs2, bool modification,
			MatchConfidences matches2, Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst)
		{
			// Figure out what to do with the problem of the best hit still not being unique
			int bestId2;
			double highestConfidence;
			while (matches2.FindBestMatch(out bestId2, out highestConfidence))
			{
				// A perfect match takes the item out of the shared candidate list, so other side-1
				// items no longer see it.
				if (SysMath.CompareDoubles(highestConfidence, 1.0) == 0)
				{
					// If it was a perfect 1.0 match, remove the second item from the unassigned list so that only
					// one pairing will be created.
					bscs2.Remove(bestId2);
				}

				double highestConfidenceLevelForSecondEst;
				if (highestConfidenceLevelsForSecondEst.TryGetValue(bestId2, out highestConfidenceLevelForSecondEst))
				{
					// Check to see which perm of the original estimate has the better level of confidence, and let him have this one
					// So either this item or a perm already vetted has to go unmatched. The perm "owns" a match that has
					// already been assigned; if this one has higher confidence, it claims that match and the prior one reverts to unmatched.
					if (SysMath.CompareDoubles(highestConfidenceLevelForSecondEst, highestConfidence) >= 0)
					{
						// The perm can't have this match since it has an outsiders, so have id1 retry without it
						matches2.Remove(bestId2);
						continue;
					}

					// The reverse has happened - this one has a better match, so remove the associations with the perm, then associate this pair.
					int perm1;
					bool havePerm = bestMatches.FindEst1KeyfromEst2Key(bestId2, out perm1);
					bestMatches.Add(id1, bestId2);
					highestConfidenceLevelsForSecondEst[bestId2] = highestConfidence;
					if (havePerm)
					{
						bestMatches.Remove(perm1);
						// The old perm is left unmatched, have its match redone - may unmatch another, etc, until we reach completion.
						CompareBsc1AgainstBsc2FullSet(estData1, estData2, perm1, bscs2, bestMatches, highestConfidenceLevelsForSecondEst, modification);
					}
				}
				else
				{
					// No prior match, add the association.
					bestMatches.Add(id1, bestId2);
					highestConfidenceLevelsForSecondEst.Add(bestId2, highestConfidence);
				}
				// Only one association is made per call; the loop repeats only when a candidate
				// was rejected.
				break;
			}
		}

		private static void CreateBscResultsFromMatches(BSCComparisonResults bscResults, EstDataBase estData1, EstDataBase estData2,
			List<int> ids1, List<int> ids2, Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst)
		{
			foreach (var pair in matches)
			{
				var id1 = pair.Key;
				var id2 = pair.Value;
				double conf;
				// A pair with no recorded confidence is kept rather than discarded.
				if (!highestConfidenceLevelsForSecondEst.TryGetValue(id2, out conf) || conf >= DISCARD_MATCH_BELOW_CONFIDENCE)
				{
					AddNewBscResult(bscResults, estData1, estData2, id1, id2);
					// Matched IDs are removed so that only the leftovers are reported as removed
					// or added.
					ids1.Remove(id1);
					ids2.Remove(id2);
				}
			}

			// Unmatched items on side 1
			foreach (int id1 in ids1)
			{
				AddNewBscResult(bscResults, estData1, estData2, id1, null);
			}

			// Unmatched items on side 2
			foreach (int id2 in ids2)
			{
				AddNewBscResult(bscResults, estData1, estData2, null, id2);
			}
		}

		/// <summary>
		/// Groups component IDs by code; duplicate codes collect into one list in the order they
		/// were enumerated.
		/// </summary>
		private static Dictionary<string, List<int>> GetBscCodesAndIDs(ProjAmounts projAmts)
		{
			var dict = new Dictionary<string, List<int>>();

			foreach (IComponentDoc comp in projAmts.Settings.EstData.GetBSCList(false))
			{
				var code = comp.Code;
				List<int> bscs;

				// Key on code - if two cmps have the same bsc code, don't skip compare processing - it may match the other side, 
				// if the codes are unique on the other side
				if (dict.TryGetValue(code, out bscs))
				{
					bscs.Add(comp.ID);
					dict[code] = bscs;
				}
				else
				{
					dict.Add(comp.Code, new List<int> { comp.ID });
				}
			}
			return dict;
		}
		#endregion
	}
}
