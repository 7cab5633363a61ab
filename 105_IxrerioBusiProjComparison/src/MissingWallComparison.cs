/*
 * Pairs up the missing walls of two compared subrooms and records which walls are matched, added
 * or removed, and which properties differ. If one side has no subroom or no missing walls, every
 * wall on the other side is reported unmatched. Otherwise each first-side wall is scored against a
 * shared pool of second-side walls. SetBestMatch gives each second-side wall one holder,
 * displacing a weaker holder and re-matching it. Matches, MatchConfidences and the pool carry this
 * state across calls, and results are built only after all first-side walls are processed.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.ProjComparison
{
	public static class MissingWallComparison
	{
		/// <summary>
		/// Builds a one-sided result from a wall index, so one fill loop can emit Added results
		/// (index 2 only) or Removed results (index 1 only).
		/// </summary>
		private delegate MissingWallComparisonResult CreateMissingWallComparisonResultDelegate(int missingWallIdx);
		private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.41; // If best match is still lower than this, discard it.
		/// <summary>
		/// Relative weights passed to ConfidenceFactor for the four sub-scores in
		/// CompareMissingWalls; opens-to counts most and quantity least, and together they sum to
		/// 86.
		/// </summary>
		private const double WEIGHT_OPENS_TO = 36;
		private const double WEIGHT_QTY = 5;
		private const double WEIGHT_DIMENSIONS = 18;
		private const double WEIGHT_OPENS_INTO = 27;

		public static void CompareMissingWalls([NotNull] SubroomComparisonResults subroomResults, bool modification)
		{
			var subroomInfo1 = subroomResults.SubroomInfo1;
			var subroomInfo2 = subroomResults.SubroomInfo2;

			foreach (var result in subroomResults)
			{
				if (result == null)
				{
					continue;
				}

				CompareMissingWalls(result, subroomInfo1, subroomInfo2, modification);
			}
		}

		/// <summary>
		/// The checks run in order, so by the Removed check subroomInfo1 and subroomIdx1 are known
		/// to be non-null, which makes the Value access there valid. If neither side is usable,
		/// nothing is written.
		/// </summary>
		private static void CompareMissingWalls([NotNull] SubroomComparisonResult subroomResult, [CanBeNull] SubroomInfo subroomInfo1, [CanBeNull] SubroomInfo subroomInfo2, bool modification)
		{
			var subroomIdx1 = subroomResult.SubroomIndex1;
			var subroomIdx2 = subroomResult.SubroomIndex2;


			// If this is an Added Subroom and SubroomInfo1 and Idx1 are not available use SubroomInfo2 and Idx2.
			if (subroomResult.ComparisonType == ComparisonType.Added || subroomInfo1 == null || subroomIdx1 == null)
			{
				if (subroomInfo2 != null && subroomIdx2 != null)
				{
					AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx2.Value, subroomInfo2, CreateMissingWallResultWithMissingWallIndex2);
				}
				return;
			}

			// If this is a Removed Subroom and SubroomInfo2 and Idx2 are not available use SubroomInfo1 and Idx1.
			if (subroomResult.ComparisonType == ComparisonType.Removed || subroomInfo2 == null || subroomIdx2 == null)
			{
				AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx1.Value, subroomInfo1, CreateMissingWallResultWithMissingWallIndex1);
				return;
			}

			var mwInfo1 = new MissingWallInfo(subroomInfo1, subroomIdx1.Value);
			var mwInfo2 = new MissingWallInfo(subroomInfo2, subroomIdx2.Value);

			// If there are no missing walls in subroom1 then all missing walls in subroom2 are Added.
			if (mwInfo1.Count == 0)
			{
				AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx2.Value, subroomInfo2, CreateMissingWallResultWithMissingWallIndex2);
				return;
			}

			// If there are no missing walls in subroom2 then all missing walls in subroom1 were Removed.
			if (mwInfo2.Count == 0)
			{
				AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx1.Value, subroomInfo1, CreateMissingWallResultWithMissingWallIndex1);
				return;
			}

			// From here on analyze each missing wall individually.
			var bestMatches = new Matches();
			// bestMatches maps a first-side index to its chosen second-side index,
			// highestConfidenceLevelsForEst2 records the confidence of the current holder of each
			// second-side index, and missingWall2Indexes is the candidate pool, which shrinks when
			// a perfect match claims a wall.
			var highestConfidenceLevelsForEst2 = new MatchConfidences();
			var missingWall2Indexes = GetAllMissingWallIndexes(mwInfo2);
			var mwCount1 = mwInfo1.Count;
			// First-side walls are processed in index order, and a later wall can take a
			// second-side wall from an earlier one by scoring higher.
			for (int mwIdx1 = 0; mwIdx1 < mwCount1; mwIdx1++)
			{
				CompareMissingWall1AgainstMissingWall2FullSet(mwInfo1, mwInfo2, mwIdx1, missingWall2Indexes, modification, bestMatches, highestConfidenceLevelsForEst2);
			}

			// Create Diffs
			subroomResult.MissingWallResults = CreateMissingWallResultsFromMatches(mwInfo1, mwInfo2, bestMatches, highestConfidenceLevelsForEst2, modification);
		}

		/// <summary>
		/// Reports every wall of one subroom as unmatched, filling index 1 or index 2 through the
		/// factory. With zero walls MissingWallResults is not assigned, so it keeps its previous
		/// value.
		/// </summary>
		private static void AddMissingWallsFromNonMatchedSubroom([NotNull] SubroomComparisonResult subroomResult, int subroomIdx, [NotNull] SubroomInfo subroomInfo, [NotNull] CreateMissingWallComparisonResultDelegate CreateMissingWallComparisonResultMethod)
		{
			var mwInfo = new MissingWallInfo(subroomInfo, subroomIdx);
			if (mwInfo.Count > 0)
			{
				var retResults = new MissingWallComparisonResults();
				for (int i = 0; i < mwInfo.Count; i++)
				{
					retResults.Add(CreateMissingWallComparisonResultMethod(i));
				}
				subroomResult.MissingWallResults = retResults;
			}
		}

		[NotNull]
		private static MissingWallComparisonResult CreateMissingWallResultWithMissingWallIndex1(int missingWallIndex1)
		{
			return new MissingWallComparisonResult { MissingWallIndex1 = missingWallIndex1 };
		}

		[NotNull]
		private static MissingWallComparisonResult CreateMissingWallResultWithMissingWallIndex2(int missingWallIndex2)
		{
			return new MissingWallComparisonResult { MissingWallIndex2 = missingWallIndex2 };
		}

		/// <summary>
		/// Returns 0 to Count-1, for example [0, 1, 2] for three walls; callers mutate it as a
		/// candidate pool or as a set of still-unmatched indexes.
		/// </summary>
		[NotNull]
		private static List<int> GetAllMissingWallIndexes([NotNull] MissingWallInfo missingWallInfo)
		{
			var retList = new List<int>();
			for (int i = 0; i < missingWallInfo.Count; i++)
			{
				retList.Add(i);
			}
			return retList;
		}
	    
		private static void CompareMissingWall1AgainstMissingWall2FullSet([NotNull] MissingWallInfo mwInfo1, [NotNull] MissingWallInfo mwInfo2, int mwIdx1, [NotNull] List<int> missingWalls2, bool modification, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
	    {
			var matches2 = FindMatches(mwInfo1, mwInfo2, mwIdx1, missingWalls2, modification);
			SetBestMatch(mwInfo1, mwInfo2, mwIdx1, missingWalls2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
	    }

		/// <summary>
		/// Keeps only positive scores. An exact 1 is decisive: the partial matches found so far are
		/// cleared and the scan stops, so the result holds only that index.
		/// </summary>
		[NotNull]
		private static MatchConfidences FindMatches([NotNull] MissingWallInfo mwInfo1, [NotNull] MissingWallInfo mwInfo2, int mwIdx1, [NotNull] List<int> missingWalls2, bool modification)
		{
			var matches2 = new MatchConfidences();
			foreach (var mwIdx2 in missingWalls2)
			{
				var confidence = CompareMissingWalls(mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification);
				if (SysMath.CompareDoubles(confidence, 0) <= 0)
				{
					continue;
				}

				if (SysMath.CompareDoubles(confidence, 1) == 0)
				{
					matches2.Clear();
					matches2.Add(mwIdx2, 1);
					break;
				}

				matches2.Add(mwIdx2, confidence);
			}
			return matches2;
		}

		/// <summary>
		/// Returns 0 outright when sketch types differ or cannot be read; otherwise returns the
		/// ConfidenceFactor value of the four weighted sub-scores, each of which is 0 when either
		/// wall cannot be read.
		/// </summary>
		private static double CompareMissingWalls([NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2, bool modification)
		{
			if (!SketchTypesMatch(mwInfo1, mwIdx1, mwInfo2, mwIdx2))
				return 0;

			var confidencFactor = new ConfidenceFactor();
			confidencFactor.AddWeightedValue(CompareOpensTo(mwInfo1, mwIdx1, mwInfo2, mwIdx2), WEIGHT_OPENS_TO);
			confidencFactor.AddWeightedValue(CompareQuantities(mwInfo1, mwIdx1, mwInfo2, mwIdx2), WEIGHT_QTY);
			confidencFactor.AddWeightedValue(CompareDimensions(mwInfo1, mwIdx1, mwInfo2, mwIdx2), WEIGHT_DIMENSIONS);
			confidencFactor.AddWeightedValue(CompareOpensInto(mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification), WEIGHT_OPENS_INTO);

			return confidencFactor.Value;
		}

		/// <summary>
		/// For non-sketch walls, GetSketchType leaves both types at the same placeholder, so two
		/// existing non-sketch walls always count as the same type.
		/// </summary>
		private static bool SketchTypesMatch([NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2)
		{
			Sketch.CoreEnumerations.WOPTypeID type1, type2;
			if (!mwInfo1.GetSketchType(mwIdx1, out type1) || !mwInfo2.GetSketchType(mwIdx2, out type2))
			{
				return false;
			}
			return type1 == type2;
		}

		/// <summary>
		/// Gives 1 only when both the floor flag and the ceiling flag agree; a single mismatch
		/// gives 0, with no partial credit.
		/// </summary>
		private static double CompareOpensTo([NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2)
		{
			bool opensToFloor1, opensToFloor2, opensToCeiling1, opensToCeiling2;
			if (!mwInfo1.GetOpensTo(mwIdx1, out opensToFloor1, out opensToCeiling1) || !mwInfo2.GetOpensTo(mwIdx2, out opensToFloor2, out opensToCeiling2))
			{
				return 0;
			}

			// ReSharper disable once MergeConditionalExpression
			return opensToFloor1 == opensToFloor2 && opensToCeiling1 == opensToCeiling2 ? 1 : 0;
		}

		private static double CompareQuantities([NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2)
		{
			int qty1, qty2;
			if (!mwInfo1.GetQuantity(mwIdx1, out qty1) || !mwInfo2.GetQuantity(mwIdx2, out qty2))
			{
				return 0;
			}

			// ReSharper disable once MergeConditionalExpression
			return qty1 == qty2 ? 1 : 0;
		}

		/// <summary>
		/// Gives half credit each for equal length and equal height. For example, the same length
		/// with a different height scores 0.5.
		/// </summary>
		private static double CompareDimensions([NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2)
		{
			double length1, length2, height1, height2;
			if (!mwInfo1.GetDimensions(mwIdx1, out length1, out height1) || !mwInfo2.GetDimensions(mwIdx2, out length2, out height2))
			{
				return 0;
			}

			double result = 0;
			if (SysMath.CompareDoubles(length1, length2) == 0) result += 0.5;
			if (SysMath.CompareDoubles(height1, height2) == 0) result += 0.5;

			return result;
		}

		/// <summary>
		/// Either side may be the exterior constant from MissingWallInfo rather than a name; the
		/// score itself, and how modification affects it, come from
		/// GroupingComparison.CompareGrpCodes.
		/// </summary>
		private static double CompareOpensInto([NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2, bool modification)
		{
			string exteriorOrGroupin1, exteriorOrGroupin2;
			if (!mwInfo1.GetOpensInto(mwIdx1, out exteriorOrGroupin1) || !mwInfo2.GetOpensInto(mwIdx2, out exteriorOrGroupin2))
			{
				return 0;
			}
			return GroupingComparison.CompareGrpCodes(exteriorOrGroupin1, exteriorOrGroupin2, modification);
		}


		/// <summary>
		/// Takes candidates in the order FindBestMatch yields them and assigns at most one before
		/// the break. A candidate already held at equal or higher confidence is dropped and the
		/// next one is tried; if every candidate is dropped, mwIdx1 stays unmatched.
		/// </summary>
		private static void SetBestMatch([NotNull] MissingWallInfo mwInfo1, [NotNull] MissingWallInfo mwInfo2, int mwIdx1, [NotNull] List<int> missingWalls2, bool modification, [NotNull] MatchConfidences matches2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
		{
			int mwIdx2;
			double bestConfidence;
			while (matches2.FindBestMatch(out mwIdx2, out bestConfidence))
			{
				// A perfect match takes the wall out of the shared pool, so later first-side walls
				// no longer score against it.
				if (SysMath.CompareDoubles(bestConfidence, 1) == 0)
				{
					missingWalls2.Remove(mwIdx2);
				}

				double highestConfidence;
				if (highestConfidenceLevelsForSecondEst.TryGetValue(mwIdx2, out highestConfidence))
				{
					if (SysMath.CompareDoubles(highestConfidence, bestConfidence) >= 0)
					{
						matches2.Remove(mwIdx2);
						continue;
					}

					// New matching pair. Remove old wall from estimate 1!
					int oldEst1Key;
					// The new pair and its confidence are stored before the displaced first-side
					// wall is re-matched. In that recursive pass its old partner now carries a
					// higher recorded confidence, so it is rejected.
					var est2KeyIsInUse = bestMatches.FindEst1KeyfromEst2Key(mwIdx2, out oldEst1Key);
					bestMatches.Add(mwIdx1, mwIdx2);
					highestConfidenceLevelsForSecondEst[mwIdx2] = bestConfidence;

					if (est2KeyIsInUse)
					{
						bestMatches.Remove(oldEst1Key);
						CompareMissingWall1AgainstMissingWall2FullSet(mwInfo1, mwInfo2, oldEst1Key, missingWalls2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
					}
				}
				else
				{
					bestMatches.Add(mwIdx1, mwIdx2);
					highestConfidenceLevelsForSecondEst.Add(mwIdx2, bestConfidence);
				}

				break;
			}
		}

		/// <summary>
		/// Matched pairs come first with their difference flags, then leftover first-side walls as
		/// Removed, then leftover second-side walls as Added.
		/// </summary>
		[NotNull]
		private static MissingWallComparisonResults CreateMissingWallResultsFromMatches([NotNull] MissingWallInfo mwInfo1, [NotNull] MissingWallInfo mwInfo2, [NotNull] Matches matches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst, bool modification)
		{
			var mwIdxs1 = GetAllMissingWallIndexes(mwInfo1);
			var mwIdxs2 = GetAllMissingWallIndexes(mwInfo2);

			var results = new MissingWallComparisonResults();

			foreach (var match in matches)
			{
				var mwIdx1 = match.Key;
				var mwIdx2 = match.Value;

				// Discard matches with very low confidence. Those will be treated as Added/Removed.
				double confidence;
				// The stored confidence is the kept pair's score. For example, 0.40 is below 0.41,
				// so the pair is skipped and both walls fall through to the leftover loops as one
				// Removed and one Added result.
				if (highestConfidenceLevelsForSecondEst.TryGetValue(mwIdx2, out confidence) && confidence < DISCARD_MATCH_BELOW_CONFIDENCE)
					continue;

				MissingWallComparisonResult result = new MissingWallComparisonResult
				                                     {
					                                     MissingWallIndex1 = mwIdx1,
					                                     MissingWallIndex2 = mwIdx2
				                                     };
				SetDifferences(result, mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification);
				results.Add(result);
				mwIdxs1.Remove(mwIdx1);
				mwIdxs2.Remove(mwIdx2);
			}

			foreach (var mwIdx1 in mwIdxs1)
			{
				results.Add(new MissingWallComparisonResult { MissingWallIndex1 = mwIdx1 });
			}
			foreach (var mwIdx2 in mwIdxs2)
			{
				results.Add(new MissingWallComparisonResult { MissingWallIndex2 = mwIdx2 });
			}

			return results;
		}

		/// <summary>
		/// Recomputes the sub-scores for a kept pair and flags each one that is not exactly 1; a
		/// mismatch in the opens-to flags is reported as a type difference.
		/// </summary>
		private static void SetDifferences([NotNull] MissingWallComparisonResult result, [NotNull] MissingWallInfo mwInfo1, int mwIdx1, [NotNull] MissingWallInfo mwInfo2, int mwIdx2, bool modification)
		{
			result.TypeDiffers = !(SketchTypesMatch(mwInfo1, mwIdx1, mwInfo2, mwIdx2) && SysMath.CompareDoubles(CompareOpensTo(mwInfo1, mwIdx1, mwInfo2, mwIdx2), 1) == 0);
			result.QuantityDiffers = SysMath.CompareDoubles(CompareQuantities(mwInfo1, mwIdx1, mwInfo2, mwIdx2), 1) != 0;
			result.DimensionsDiffer = SysMath.CompareDoubles(CompareDimensions(mwInfo1, mwIdx1, mwInfo2, mwIdx2), 1) != 0;
			result.OpensIntoDiffers = SysMath.CompareDoubles(CompareOpensInto(mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification), 1) != 0;
		}
    }
}
