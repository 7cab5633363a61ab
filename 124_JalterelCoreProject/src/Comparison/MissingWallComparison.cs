using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// Pairs the missing walls of two versions of each subroom and records which were added,
    /// removed or matched, and which fields differ for each matched pair.
    /// </summary>
    public static class MissingWallComparison
    {
        /// <summary>
        /// Matches whose winning confidence is below this are dropped and both sides are reported
        /// unmatched. All four weights sum to 86, so with a weighted average an opens-to mismatch
        /// alone (36/86 lost) leaves about 0.58 and still passes.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.41;
        /// <summary>
        /// The four weights are relative. A dimension mismatch on one axis costs 9 of 86, about
        /// 0.10 of confidence.
        /// </summary>
        private const double WEIGHT_OPENS_TO = 36;
        private const double WEIGHT_QTY = 5;
        private const double WEIGHT_DIMENSIONS = 18;
        private const double WEIGHT_OPENS_INTO = 27;

        #region Compare Missing Walls

        /// <summary>
        /// Writes MissingWallResults onto each non-null subroom result. The modification flag only
        /// reaches the opens-into group-code comparison.
        /// </summary>
        public static void CompareMissingWalls(SubroomComparisonResults subroomResults, bool modification)
        {
            SubroomInfo subroomInfo1 = subroomResults.SubroomInfo1;
            SubroomInfo subroomInfo2 = subroomResults.SubroomInfo2;

            foreach (SubroomComparisonResult subroomResult in subroomResults)
            {
                if (subroomResult != null)
                    CompareMissingWalls(subroomResult, subroomInfo1, subroomInfo2, modification);
            }
        }

        static void CompareMissingWalls(SubroomComparisonResult subroomResult,
            SubroomInfo subroomInfo1, SubroomInfo subroomInfo2, bool modification)
        {
            var subroomIdx1 = subroomResult.SubroomIndex1;
            var subroomIdx2 = subroomResult.SubroomIndex2;

            // The added branch is checked before the removed branch, so a subroom missing from
            // both sides ends here with no results.
            if (subroomResult.ComparisonType == ComparisonType.Added || subroomInfo1 == null || !subroomIdx1.HasValue)
            {
                // Subroom was added or doesn't exist at all in subroomInfo1.
                if (subroomInfo2 != null && subroomIdx2.HasValue)
                {
                    AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx2.Value, subroomInfo2,
                        CreateMissingWallResultWithMissingWallIndex2);
                }
                // else there's no subroom at all...we shouldn't get here.

                return; // nop
            }
            
            // Reaching this point means subroomIdx1 has a value, so reading .Value below cannot
            // throw.
            if (subroomResult.ComparisonType == ComparisonType.Removed || subroomInfo2 == null || !subroomIdx2.HasValue)
            {
                // Subroom was removed or doesn't exist at all in subroomInfo2.
                AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx1.Value, subroomInfo1,
                    CreateMissingWallResultWithMissingWallIndex1);

                return; // nop
            }


            // Subroom was a match, so let's compare!
            MissingWallInfo mwInfo1 = new MissingWallInfo(subroomInfo1, subroomIdx1.Value);
            MissingWallInfo mwInfo2 = new MissingWallInfo(subroomInfo2, subroomIdx2.Value);

            // If both sides are empty, this branch runs on side 2, finds no walls and leaves
            // MissingWallResults untouched.
            if (mwInfo1.Count == 0)
            {
                // Subroom2 has missing walls, while subroom1 does not!
                AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx2.Value, subroomInfo2,
                    CreateMissingWallResultWithMissingWallIndex2);
                return; // nop
            }

            if (mwInfo2.Count == 0)
            {
                // Subroom1 has missing walls, while subroom2 does not!
                AddMissingWallsFromNonMatchedSubroom(subroomResult, subroomIdx1.Value, subroomInfo1,
                    CreateMissingWallResultWithMissingWallIndex1);
                return; // nop
            }

            Matches bestMatches = new Matches();
            // Keyed by the side-2 index. Holds the confidence of the side-1 wall that currently
            // owns that side-2 wall, which is what lets a later side-1 wall take it over.
            MatchConfidences highestConfidenceLevelsForSecondEst = new MatchConfidences();

            // Get full list of missing walls from the second subroom, this will be whittled down until
            // it is empty or the 1st subrooms matched missing walls accounted for.
            List<int> unmatchedMissingWalls2 = GetAllMissingWallIndexes(mwInfo2);
            int count = mwInfo1.Count;
            for (int i = 0; i < count; i++)
            {
                CompareMissingWall1AgainstMissingWall2FullSet(mwInfo1, mwInfo2, i,
                    unmatchedMissingWalls2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
            }

            // Built from the final pairings only after every side-1 wall has been placed, because
            // a later wall can take a partner away from an earlier one.
            subroomResult.MissingWallResults = CreateMissingWallResultsFromMatches(mwInfo1, mwInfo2,
                bestMatches, highestConfidenceLevelsForSecondEst, modification);
        }

        /// <summary>
        /// Reports every missing wall of a one-sided subroom as added or removed, depending on
        /// which factory is passed in. Does nothing when there are none, which leaves
        /// MissingWallResults unset.
        /// </summary>
        static void AddMissingWallsFromNonMatchedSubroom(SubroomComparisonResult subroomResult, int subroomIdx,
            SubroomInfo subroomInfo, CreateMissingWallComparisonResultDelegate CreateMissingWallComparisonResultMethod)
        {
            MissingWallInfo mwInfo = new MissingWallInfo(subroomInfo, subroomIdx);
            if (mwInfo.Count > 0)
            {
                MissingWallComparisonResults mwResults = new MissingWallComparisonResults();
                for (int i = 0; i < mwInfo.Count; i++)
                {
                    MissingWallComparisonResult mwResult = CreateMissingWallComparisonResultMethod(i);

                    mwResults.Add(mwResult);
                }
                subroomResult.MissingWallResults = mwResults;
            }
        }

        static MissingWallComparisonResult CreateMissingWallResultWithMissingWallIndex1(int missingWallIndex1)
        {
            MissingWallComparisonResult mwResult = new MissingWallComparisonResult();
            mwResult.MissingWallIndex1 = missingWallIndex1;
            return mwResult;
        }

        static MissingWallComparisonResult CreateMissingWallResultWithMissingWallIndex2(int missingWallIndex2)
        {
            MissingWallComparisonResult mwResult = new MissingWallComparisonResult();
            mwResult.MissingWallIndex2 = missingWallIndex2;
            return mwResult;
        }

        static List<int> GetAllMissingWallIndexes(MissingWallInfo missingWallInfo)
        {
            List<int> allMissingWallIndexes = new List<int>();
            for (int i = 0; i < missingWallInfo.Count; i++)
            {
                allMissingWallIndexes.Add(i);
            }

            return allMissingWallIndexes;
        }

        /// <summary>
        /// Can recurse through SetBestMatch when this wall displaces an earlier owner, so a side-1
        /// wall may be placed again after the loop has passed it.
        /// </summary>
        static void CompareMissingWall1AgainstMissingWall2FullSet(MissingWallInfo mwInfo1, MissingWallInfo mwInfo2,
            int mwIdx1, List<int> missingWalls2, bool modification, Matches bestMatches,
            MatchConfidences highestConfidenceLevelsForSecondEst)
        {
  
            MatchConfidences matches2 = FindMatches(mwInfo1, mwInfo2, mwIdx1, missingWalls2, modification);
            SetBestMatch(mwInfo1, mwInfo2, mwIdx1, missingWalls2, modification, matches2,
                bestMatches, highestConfidenceLevelsForSecondEst);
        }

        /// <summary>
        /// Scores one side-1 wall against every still-available side-2 wall, keeping only scores
        /// above zero. Type mismatches score 0 and so are never candidates.
        /// </summary>
        static MatchConfidences FindMatches(MissingWallInfo mwInfo1, MissingWallInfo mwInfo2,
            int mwIdx1, List<int> missingWalls2, bool modification)
        {
            MatchConfidences matches = new MatchConfidences();

            foreach (int mwIdx2 in missingWalls2)
            {
                double confidenceLevel = CompareMissingWalls(mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification);

                if (SysMath.CompareDoubles(confidenceLevel, 0) > 0)
                {
                    if (SysMath.CompareDoubles(confidenceLevel, 1.0) == 0)
                    {
                        // A perfect score throws away any partial candidates found so far, and
                        // later side-2 walls are not scored at all.
                        matches.Clear();            // No reason to continue matching if we have a perfect match
                        matches.Add(mwIdx2, 1.0);
                        break;
                    }

                    matches.Add(mwIdx2, confidenceLevel);
                }
            }

            return matches;
        }

        static double CompareMissingWalls(MissingWallInfo mwInfo1, int mwIdx1,
            MissingWallInfo mwInfo2, int mwIdx2, bool modification)
        {
            // Type is a gate rather than a weighted factor. Different sketch types, or a failed
            // lookup, give no match at all.
            if (!SketchTypesMatch(mwInfo1, mwIdx1, mwInfo2, mwIdx2))
            {
                return 0;
            }

            ConfidenceFactor confidenceFactor = new ConfidenceFactor();

            confidenceFactor.AddWeightedValue(
                CompareOpensTo(mwInfo1, mwIdx1, mwInfo2, mwIdx2), WEIGHT_OPENS_TO);

            confidenceFactor.AddWeightedValue(
                CompareQuantities(mwInfo1, mwIdx1, mwInfo2, mwIdx2), WEIGHT_QTY);

            confidenceFactor.AddWeightedValue(
                CompareDimensions(mwInfo1, mwIdx1, mwInfo2, mwIdx2), WEIGHT_DIMENSIONS);

            confidenceFactor.AddWeightedValue(
                CompareOpensInto(mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification), WEIGHT_OPENS_INTO);

            // Example: opens-to and quantity match, length matches but height does not, opens-into
            // matches. That gives 36 + 5 + 9 + 27 = 77 out of 86.
            return confidenceFactor.Value;
        }

        /// <summary>
        /// Gets a value indicating whether the two Missing Wall types match.<br />
        /// Missing Walls are always considered to match if both of them are Xact MissingWalls.<br />
        /// If both are Sketch, then they match only if they are of the same WOPTypeID.
        /// </summary>
        static bool SketchTypesMatch(MissingWallInfo mwInfo1, int mwIdx1,
            MissingWallInfo mwInfo2, int mwIdx2)
        {
            WOPTypeID type1, type2;
            // Returns false if either lookup fails. For non-sketch data GetSketchType leaves both
            // types at the same placeholder, so two valid entries always compare equal.
            if (!mwInfo1.GetSketchType(mwIdx1, out type1) || !mwInfo2.GetSketchType(mwIdx2, out type2))
            { 
                return false;
            }

            return type1 == type2;
        }

        /// <summary>
        /// Simple comparison of whether opensToFloor is the same as opensToFloor as well as whether
        /// opensToCeiling is the same as opensToCeiling.
        /// </summary>
        /// <returns>Either a 1.0 for a match or a 0.0 for not a match</returns>
        static double CompareOpensTo(MissingWallInfo mwInfo1, int mwIdx1,
            MissingWallInfo mwInfo2, int mwIdx2)
        {
            bool opensToFloor1, opensToFloor2;
            bool opensToCeiling1, opensToCeiling2;
            if (!mwInfo1.GetOpensTo(mwIdx1, out opensToFloor1, out opensToCeiling1)
                || !mwInfo2.GetOpensTo(mwIdx2, out opensToFloor2, out opensToCeiling2))
            {
                return 0.0;
            }
            if (opensToFloor1 != opensToFloor2 || opensToCeiling1 != opensToCeiling2)
            {
                return 0.0;
            }

            return 1.0;
        }

        /// <summary>
        /// Simple comparison of missing wall quantities
        /// </summary>
        /// <returns>Either a 1.0 for a match or a 0.0 for not a match</returns>
        static double CompareQuantities(MissingWallInfo mwInfo1, int mwIdx1, 
            MissingWallInfo mwInfo2, int mwIdx2)
        {
            int qty1, qty2;
            if (!mwInfo1.GetQuantity(mwIdx1, out qty1) || !mwInfo2.GetQuantity(mwIdx2, out qty2))
            {
                return 0;
            }

            // not going to compare percentage differences as we don't have an easy way to figure out
            // a multiple difference.  and I say multiple because you don't usually have a single
            // missing wall with a cardinality.  You have multiple lines with the same cardinality 
            // row next to each other until a diff cardinality gets hit.
            if (qty1 != qty2)
            {
                return 0; // no match
            }

            return 1.0;   // a match
        }

        /// <summary>
        /// Compares length and height.  Each of them that is the same adds half to the confidence
        /// level, so a perfect match will yield a 1, while totally different dimensions will yield a 0.
        /// </summary>
        static double CompareDimensions(MissingWallInfo mwInfo1, int mwIdx1, 
            MissingWallInfo mwInfo2, int mwIdx2)
        {
            double length1, length2;
            double height1, height2;
            if (!mwInfo1.GetDimensions(mwIdx1, out length1, out height1)
                || !mwInfo2.GetDimensions(mwIdx2, out length2, out height2))
            {
                return 0;
            }

            double confidenceLevel = 0; // Start at 0%;
            // The 0.5 steps make this factor 0, 0.5 or 1. Only 1 is treated as "same" by
            // SetDifferences.
            if (SysMath.CompareDoubles(length1, length2) == 0)
            {
                confidenceLevel += 0.5;  // Same length
            }

            if (SysMath.CompareDoubles(height1, height2) == 0)
            {
                confidenceLevel += 0.5;  // Same height
            }

            return confidenceLevel;
        }

        static double CompareOpensInto(MissingWallInfo mwInfo1, int mwIdx1,
            MissingWallInfo mwInfo2, int mwIdx2, bool modification)
        {
            string opensInto1, opensInto2;
            if (!mwInfo1.GetOpensInto(mwIdx1, out opensInto1) || !mwInfo2.GetOpensInto(mwIdx2, out opensInto2))
            {
                return 0;
            }

            // The result may lie between 0 and 1. It depends on the modification flag, which is
            // the only place that flag affects scoring.
            return GroupingComparison.CompareGrpCodes(opensInto1, opensInto2, modification);
        }

        /// <summary>
        /// Tries candidates from best to worst. A candidate already owned with equal or higher
        /// confidence is skipped, so ties go to the earlier side-1 wall. A strictly better score
        /// takes the side-2 wall, and the displaced side-1 wall is matched again against what
        /// remains.
        /// </summary>
        static void SetBestMatch(MissingWallInfo mwInfo1, MissingWallInfo mwInfo2, int mwIdx1,
            List<int> missingWalls2, bool modification, MatchConfidences matches2,
            Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int mwIdx2;
            double confidenceLevel;
            while (matches2.FindBestMatch(out mwIdx2, out confidenceLevel))
            {
                if (SysMath.CompareDoubles(confidenceLevel, 1.0) == 0)
                {
                    // This missing wall is an absolute match against one of the missing walls
                    // in the second subroom.  No need to compare it any further, because it
                    // will always have the highest matching confidence level
                    // SO...remove it from the list of comparable 2nd missing walls
                    missingWalls2.Remove(mwIdx2);
                }

                double highestMatchingConfidenceLevel;
                if (highestConfidenceLevelsForSecondEst.TryGetValue(mwIdx2, out highestMatchingConfidenceLevel))
                {
                    // Some other missing wall 1 in the first subroom has already compared
                    // against this missing wall 2.
                    if (SysMath.CompareDoubles(highestMatchingConfidenceLevel, confidenceLevel) >= 0)
                    {
                        // The competing match from a different missing wall 1 has a higher confidence
                        // level than the missing wall 1 we are comparing, so we will not be matching
                        // this missing wall2...at least not for this iteration, so remove it and look
                        // for a different match
                        matches2.Remove(mwIdx2);
                        continue;
                    }

                    // We've found a better match for the second missing wall
                    // Let's remove the missing wall 1 that formerly was a match and compare that one
                    // for a better match.
                    int existingMwIdx1;
                    // Reads the current owner before Add overwrites the pairing, so the displaced
                    // side-1 index is not lost.
                    bool removed = bestMatches.FindEst1KeyfromEst2Key(mwIdx2, out existingMwIdx1);
                    bestMatches.Add(mwIdx1, mwIdx2);                    // Overwrite existing
                    highestConfidenceLevelsForSecondEst[mwIdx2] = confidenceLevel;    // Overwrite existing
                    if (removed)
                    {
                        bestMatches.Remove(existingMwIdx1);
                        // The displaced wall's old partner is still in missingWalls2, but it now
                        // holds a higher confidence, so it cannot take it straight back.
                        CompareMissingWall1AgainstMissingWall2FullSet(mwInfo1, mwInfo2,
                            existingMwIdx1, missingWalls2, modification, bestMatches,
                            highestConfidenceLevelsForSecondEst);
                    }
                }
                else
                {
                    bestMatches.Add(mwIdx1, mwIdx2);
                    highestConfidenceLevelsForSecondEst.Add(mwIdx2, confidenceLevel);
                }

                // We've found the best match for this missing wall 1, nothing more to do here
                break;      // Get outta' dodge!
            }

            // There's no other matches that exceed our matching threshold.  This missing wall 1
            // has no match.
        }

        static MissingWallComparisonResults CreateMissingWallResultsFromMatches(MissingWallInfo mwInfo1, MissingWallInfo mwInfo2,
            Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst, bool modification)
        {
            List<int> unmatchedMissingWalls1 = GetAllMissingWallIndexes(mwInfo1);
            List<int> unmatchedMissingWalls2 = GetAllMissingWallIndexes(mwInfo2);
            MissingWallComparisonResults mwResults = new MissingWallComparisonResults();

            foreach (KeyValuePair<int, int> matchedPair in matches)
            {
                int mwIdx1 = matchedPair.Key;
                int mwIdx2 = matchedPair.Value;

                double matchConfidence;
                // The threshold is checked only now, so a weak match can still displace another
                // wall during pairing. Both walls then end up unmatched.
                if (highestConfidenceLevelsForSecondEst.TryGetValue(mwIdx2, out matchConfidence)
                    && matchConfidence < DISCARD_MATCH_BELOW_CONFIDENCE)
                {
                    // discard match
                    continue;
                }

                MissingWallComparisonResult mwResult = new MissingWallComparisonResult();
                mwResult.MissingWallIndex1 = mwIdx1;
                mwResult.MissingWallIndex2 = mwIdx2;
                // Scores are recomputed with the same rules used during pairing, so each flag
                // means that factor was not a full match.
                SetDifferences(mwResult, mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification);

                mwResults.Add(mwResult);
                unmatchedMissingWalls1.Remove(mwIdx1);
                unmatchedMissingWalls2.Remove(mwIdx2);
            }

            foreach (int leftOverMwIdx1 in unmatchedMissingWalls1)
            {
                mwResults.Add(new MissingWallComparisonResult() { MissingWallIndex1 = leftOverMwIdx1 });
            }

            foreach (int leftOverMwIdx2 in unmatchedMissingWalls2)
            {
                mwResults.Add(new MissingWallComparisonResult() { MissingWallIndex2 = leftOverMwIdx2 });
            }

            return mwResults;
        }

        delegate MissingWallComparisonResult CreateMissingWallComparisonResultDelegate(int missingWallIdx);

        static void SetDifferences(MissingWallComparisonResult result, 
            MissingWallInfo mwInfo1, int mwIdx1,
            MissingWallInfo mwInfo2, int mwIdx2,
            bool modification)
        {
            // Different opens-to flags are reported as a type difference, not as a separate field.
            result.TypeDiffers = !SketchTypesMatch(mwInfo1, mwIdx1, mwInfo2, mwIdx2) 
                || SysMath.CompareDoubles(CompareOpensTo(mwInfo1, mwIdx1, mwInfo2, mwIdx2), 1.0) != 0;
            result.QuantityDiffers = SysMath.CompareDoubles(CompareQuantities(mwInfo1, mwIdx1, mwInfo2, mwIdx2), 1.0) != 0;
            result.DimensionsDiffer = SysMath.CompareDoubles(CompareDimensions(mwInfo1, mwIdx1, mwInfo2, mwIdx2), 1.0) != 0;
            result.OpensIntoDiffers = SysMath.CompareDoubles(CompareOpensInto(mwInfo1, mwIdx1, mwInfo2, mwIdx2, modification), 1.0) != 0;
        }

        #endregion // Compare Missing Walls
    }
}
