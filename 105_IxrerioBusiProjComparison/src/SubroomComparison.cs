using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.Estimation;
using Core.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
    public static class SubroomComparison
    {
        #region Private constants

        /// <summary>
        /// Don't treat a match as being truly matching if their combined match confidence level drops below this value.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;

        /// <summary>
        /// Weight of index equality in determining match confidence between 2 subrooms from 0-100.
        /// (Not the largest value because estimators can reorder the subrooms.)
        /// </summary>
        private const double WEIGHT_INDEX = 8;

        /// <summary>
        /// Weight of grouping subroom description in determining match confidence between 2 subrooms from 0-100.
        /// (Higher than index because the grouping names are often made to match, out of order.)
        /// </summary>
        private const double WEIGHT_DESC = 25;

        /// <summary>
        /// Weight of grouping subroom type in determining match confidence between 2 subrooms from 0-100.
        /// (Higher than description, because that changing would just end up being a definition difference rather
        /// than an unknown difference. It's great to say the same "Main Bath" is in both projects, but it's not great to
        /// say a bathroom thing is in both projects when in one it's a bathroom but in the other it's a laundry.)
        /// </summary>
        private const double WEIGHT_TYPE = 42;

        /// <summary>
        /// Weight of important variables in determining match confidence between 2 subrooms from 0-100.
        /// The important variables matter a fair bit, but grouped together they would be double the type's
        /// weight. The variables don't matter as much, because measureable values working out similarly is less of a big deal
        /// than the subroom having matching descriptions or matching types.
        /// </summary>
        private const double WEIGHT_VARIABLES = 25;
        #endregion Private constants

        private delegate SubroomComparisonResult CreateSubroomComparisonResultDelegate(SubroomInfo subroomInfo, int subroomIdx);

        private delegate SubroomComparisonResults CreateSubroomComparisonResultsDelegate(SubroomInfo subroomInfo);


        #region Comparison main function

        /// <summary>
        /// For each of the 1:1 grouping results, compare the subrooms
        /// </summary>
        public static void CompareSubrooms([NotNull] GroupingComparisonResults groupingResults, [NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2, bool modification)
        {
            foreach (var grpResult in groupingResults)
            {
                // Null entries in the grouping results are skipped.
                if (grpResult == null) continue;
                CompareSubrooms(grpResult, est1, est2, modification);
                // This runs after the subroom results are filled in, because it reads them.
                MissingWallComparison.CompareMissingWalls(grpResult.SubroomResults, modification);
            }
        }

        /// <summary>
        /// For a particular grouping, compare the subrooms
        /// </summary>
        private static void CompareSubrooms([NotNull] GroupingComparisonResult grpResult, [NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2, bool modification)
        {
            switch (grpResult.GetComparisonType())
            {
                case ComparisonType.Added:
                    //All subrooms in added grouping wrapped as modified subrooms
                    AddSubroomsFromNonMatchedGrouping(grpResult, grpResult.GroupIDs2[0], est2, CreateSubroomComparisonResultsWithSubroomInfo2, CreateSubroomComparisonResultWithSubroomIndex2);
                    break;
                case ComparisonType.Removed:
                    //All subrooms in removed grouping wrapped as modified subrooms
                    AddSubroomsFromNonMatchedGrouping(grpResult, grpResult.GroupIDs1[0], est1, CreateSubroomComparisonResultsWithSubroomInfo1, CreateSubroomComparisonResultWithSubroomIndex1);
                    break;
                default:
                    //try to match them up based on difference values, etc.
                    var subrooms1 = new SubroomInfo(est1, grpResult.GroupIDs1[0]);
                    var subrooms2 = new SubroomInfo(est2, grpResult.GroupIDs2[0]);
                    // If first has no subrooms and second does, they're all added.
                    if (subrooms1.Count == 0)
                    {
                        AddSubroomsFromNonMatchedGrouping(grpResult, grpResult.GroupIDs2[0], est2, CreateSubroomComparisonResultsWithSubroomInfo2, CreateSubroomComparisonResultWithSubroomIndex2);
                        break;
                    }
                    // If second has no subrooms and first does, they're all removed
                    if (subrooms2.Count == 0)
                    {
                        AddSubroomsFromNonMatchedGrouping(grpResult, grpResult.GroupIDs1[0], est1, CreateSubroomComparisonResultsWithSubroomInfo1, CreateSubroomComparisonResultWithSubroomIndex1);
                        break;
                    }

                    // We have subrooms in both groupings.
                    var matches = new Matches();
                    // Keyed by est2 subroom index. It holds the confidence of whichever est1
                    // subroom currently owns that est2 subroom.
                    var highestConfidenceLevelsForSecondEst = new MatchConfidences();
                    
                    // This list is shared by every iteration below and shrinks as subrooms are
                    // matched perfectly, so the order of est1 subrooms can affect the outcome.
                    var allSubroomIndexes2 = GetAllSubroomIndexes(subrooms2); // a collection of indices
                    var numSubrooms1 = subrooms1.Count;
                    // Subrooms are processed in index order, so subroom 0 claims its partner
                    // first.
                    for (var sub1 = 0; sub1 < numSubrooms1; ++sub1) // Starting with the first one...
                    {
                        CompareSubroom1AgainstSubroom2FullSet(subrooms1, subrooms2, sub1, allSubroomIndexes2, modification, matches,
                            highestConfidenceLevelsForSecondEst);
                    }

                    // Results are created only after every est1 subroom has been placed, because a
                    // later pass can displace an earlier pair.
                    grpResult.SubroomResults = CreateSubroomResultsFromMatches(subrooms1, subrooms2, matches, highestConfidenceLevelsForSecondEst);
                    break;
            }
        }

        /// <summary>
        /// This seems to add each subroom within an added or removed grouping, however it is also done for modified groupings that failed to match to match a modified subroomcomparisonresult.
        /// </summary>
        private static void AddSubroomsFromNonMatchedGrouping([NotNull] GroupingComparisonResult grpResult, int grpID, [NotNull] LaborMinimumVirtualizor virtualizor,
            [NotNull] CreateSubroomComparisonResultsDelegate CreateSubroomComparisonResultsMethod, [NotNull] CreateSubroomComparisonResultDelegate CreateSubroomComparisonResultMethod)
        {
            var subroomInfo = new SubroomInfo(virtualizor, grpID);
            // When there are no subrooms, SubroomResults is left unchanged.
            if (subroomInfo.Count <= 0) return;
            var subroomComparisonResults = CreateSubroomComparisonResultsMethod(subroomInfo);
            // ReSharper disable once JoinNullCheckWithUsage because the ReSharper advisor told me to do it this way
            if (subroomComparisonResults == null) return;
            for (var i = 0; i < subroomInfo.Count; ++i)
            {
                subroomComparisonResults.Add(CreateSubroomComparisonResultMethod(subroomInfo, i));
            }
            grpResult.SubroomResults = subroomComparisonResults;
        }

        /// <summary>
        /// Creates the SubroomComparisonResults with config/subroom 1, for the case where the grouping was removed
        /// </summary>
        [NotNull]
        private static SubroomComparisonResults CreateSubroomComparisonResultsWithSubroomInfo1(
            [NotNull] SubroomInfo subroomInfo1)
        {
            return new SubroomComparisonResults { SubroomInfo1 = subroomInfo1 };
        }

        /// <summary>
        /// Creates the SubroomComparisonResults with config/subroom 2, for the case where the grouping was added
        /// </summary>
        [NotNull]
        private static SubroomComparisonResults CreateSubroomComparisonResultsWithSubroomInfo2(
            [NotNull] SubroomInfo subroomInfo2)
        {
            return new SubroomComparisonResults { SubroomInfo2 = subroomInfo2 };
        }

        /// <summary>
        /// Creates the SubroomComparisonResult with subroom 1 data.
        /// (The other half doesn't exist so it shouldn't have any values.)
        /// </summary>
        [NotNull]
        private static SubroomComparisonResult CreateSubroomComparisonResultWithSubroomIndex1(
            [NotNull] SubroomInfo subroomInfo1, int subroomIndex1)
        {
            var result = new SubroomComparisonResult { SubroomIndex1 = subroomIndex1 };
            SetVariableDifferencesForUnmatchedSubrooms(subroomInfo1, subroomIndex1, result);
            return result;
        }

        /// <summary>
        /// Creates the SubroomComparisonResult with subroom 2 data.
        /// (The other half doesn't exist so it shouldn't have any values.)
        /// </summary>
        [NotNull]
        private static SubroomComparisonResult CreateSubroomComparisonResultWithSubroomIndex2(
            [NotNull] SubroomInfo subroomInfo2, int subroomIndex2)
        {
            var result = new SubroomComparisonResult { SubroomIndex2 = subroomIndex2 };
            SetVariableDifferencesForUnmatchedSubrooms(subroomInfo2, subroomIndex2, result);
            return result;
        }

        /// <summary>
        /// Returns a list of all subroom indexes in a grouping
        /// </summary>
        [NotNull]
        private static List<int> GetAllSubroomIndexes([NotNull] SubroomInfo subroomInfo)
        {
            var allIndexes = new List<int>();
            for (var i = 0; i < subroomInfo.Count; ++i)
            {
                allIndexes.Add(i);
            }
            return allIndexes;
        }

        /// <summary>
        /// Compare a subroom of est1 against all subrooms of est2, such that we figure out which match is best.
        /// </summary>
        private static void CompareSubroom1AgainstSubroom2FullSet([NotNull] SubroomInfo subroomInfo1,
            [NotNull] SubroomInfo subroomInfo2, int subroomIdx1, [NotNull] List<int> subrooms2,
            bool modification, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            var matches = FindMatches(subroomInfo1, subroomInfo2, subroomIdx1, subrooms2, modification);// Gets a list of closest matches along with their confidence levels
            SetBestMatch(subroomInfo1, subroomInfo2, subroomIdx1, subrooms2, modification, matches, bestMatches, highestConfidenceLevelsForSecondEst);
        }

        /// <summary>
        /// Figures out the closest matches for a given subroom.
        /// </summary>
        [NotNull]
        private static MatchConfidences FindMatches([NotNull] SubroomInfo subroomInfo1, [NotNull] SubroomInfo subroomInfo2,
            int subroomIdx1, [NotNull] List<int> subrooms2, bool modification)
        {
            var retval = new MatchConfidences();
            foreach (var subroom2 in subrooms2)
            {
                var confidence = CompareSubrooms(subroomInfo1, subroomIdx1, subroomInfo2, subroom2, modification);
                // Candidates with zero or negative confidence are never recorded. A subroom whose
                // only candidates score zero stays unmatched and is later reported as removed.
                if (SysMath.CompareDoubles(confidence, 0) <= 0) continue;

                // A perfect score replaces anything gathered so far, so the returned set holds
                // that single candidate. Candidates later in the list are not scored at all.
                if (SysMath.CompareDoubles(confidence, 1) == 0) // if you find a 100% confidence, we don't need to check other confidences, it's as good as it's getting
                {
                    retval.Clear();
                    retval.Add(subroom2, 1.0);
                    break;
                }
                // else
                retval.Add(subroom2, confidence);
            }
            return retval;
        }

        /// <summary>
        /// Compares a subroom in one grouping to a different subroom in a different grouping
        /// </summary>
        private static double CompareSubrooms([NotNull] SubroomInfo subroomInfo1, int subroomIdx1,
            [NotNull] SubroomInfo subroomInfo2, int subroomIdx2, bool modification)
        {
            var confidence = new ConfidenceFactor();
            // Subroom 0 of one grouping always pairs with subroom 0 of the other at full
            // confidence, before any weights are read. FindMatches then stops scanning as soon as
            // it sees that 1.0, so subroom 0 never competes for another subroom.
            if (subroomIdx1 == 0 && subroomIdx2 == 0)
            {
                return 1.0;
            }
            if (modification)
            {
                // The index weight only counts when modification is true. The weights add up to
                // 100 with it (8 + 25 + 42 + 25) and 92 without it. How they combine into a single
                // value is decided by ConfidenceFactor.
                confidence.AddWeightedValue(CompareIndexes(subroomIdx1, subroomIdx2), WEIGHT_INDEX);
            }
            confidence.AddWeightedValue(GroupingComparison.CompareGrpCodes(subroomInfo1.GetDescription(subroomIdx1), subroomInfo2.GetDescription(subroomIdx2), modification),
                WEIGHT_DESC);
            confidence.AddWeightedValue(CompareTypes(subroomInfo1, subroomIdx1, subroomInfo2, subroomIdx2),
                WEIGHT_TYPE);
            confidence.AddWeightedValue(CompareVariablesForMatching(subroomInfo1, subroomIdx1, subroomInfo2, subroomIdx2),
                WEIGHT_VARIABLES);
            return confidence.Value;
        }

        /// <summary>
        /// Returns 1 if the indexes are the same, 0 if they're not
        /// </summary>
        private static double CompareIndexes(int subroomIdx1, int subroomIdx2)
        {
            return subroomIdx1 == subroomIdx2 ? 1.0 : 0.0;
        }

        /// <summary>
        /// Returns 1 if the subroom types are the same, 0 if they're not
        /// </summary>
        private static double CompareTypes([NotNull] SubroomInfo subroomInfo1, int subroomIdx1,
            [NotNull] SubroomInfo subroomInfo2, int subroomIdx2)
        {
            // Mixing sketched and dimensioned groupings always scores zero for type.
            if (subroomInfo1.IsSketch != subroomInfo2.IsSketch)
            {
                /* They're not actually equal, but the Type value is only an indication of how closely one matches another,
                and the other variables count towards a zero anyways, so no sense being strict about this. */
                return 0.0;
            }
            if (subroomInfo1.IsSketch)
            {
                return subroomInfo1.GetSketchType(subroomIdx1) == subroomInfo2.GetSketchType(subroomIdx2) ? 1.0 : 0.0;
            }
            //else
            return subroomInfo1.GetDimensionedType(subroomIdx1) == subroomInfo2.GetDimensionedType(subroomIdx2) ? 1.0 : 0.0;
        }

        /// <summary>
        /// Compares variables important for sorting the subrooms into matches and non-matches
        /// </summary>
        private static double CompareVariablesForMatching([NotNull] SubroomInfo subroomInfo1, int subroomIdx1,
            [NotNull] SubroomInfo subroomInfo2, int subroomIdx2)
        {
            // The SF shortcut is only tried when both sides are sketched.
            if (subroomInfo1.IsSketch && subroomInfo2.IsSketch)
            {
                // If this is a sketched subroom, maybe their SF is significant.
                bool var1Found, var2Found;
                // sketchOnly is true, so dimensioned groupings never supply SF here.
                var var1 = subroomInfo1.GetVariableValue(subroomIdx1, "SF", true, out var1Found); // for SF we use sketchOnly = true because GroupingComparison.ComparbrimeRelRoofingSF would use these subroom-level values regardless.
                var var2 = subroomInfo2.GetVariableValue(subroomIdx2, "SF", true, out var2Found);
                bool success;
                // When the SF comparison cannot decide (success is false), the code falls back to
                // the floor, ceiling and walls scoring below.
                var confidence = GroupingComparison.ComparbrimeRelRoofingSF(var1Found, var1, var2Found, var2, out success);

                if (success)
                {
                    return confidence;
                }
            }

            // else, just use floor/ceiling/walls
            var confidenceFactor = new ConfidenceFactor();

            bool floor1Found, floor2Found;
            var floor1 = subroomInfo1.GetVariableValue(subroomIdx1, "F", false,  out floor1Found);
            var floor2 = subroomInfo2.GetVariableValue(subroomIdx2, "F", false,  out floor2Found);
            // If CompareFloor returns true, the whole comparison scores zero and ceiling and walls
            // are never read. The same rule applies to the ceiling and walls checks below.
            if (GroupingComparison.CompareFloor(floor1Found, floor1, floor2Found, floor2, confidenceFactor)) return 0;

            bool ceiling1Found, ceiling2Found;
            var ceiling1 = subroomInfo1.GetVariableValue(subroomIdx1, "C", false, out ceiling1Found);
            var ceiling2 = subroomInfo2.GetVariableValue(subroomIdx2, "C", false, out ceiling2Found);
            if (GroupingComparison.CompareCeiling(ceiling1Found, ceiling1, ceiling2Found, ceiling2, confidenceFactor)) return 0;

            bool walls1Found, walls2Found;
            var walls1 = subroomInfo1.GetVariableValue(subroomIdx1, "W", false, out walls1Found);
            var walls2 = subroomInfo2.GetVariableValue(subroomIdx2, "W", false, out walls2Found);
            if (GroupingComparison.CompareWalls(walls1Found, walls1, walls2Found, walls2, confidenceFactor)) return 0;

            return confidenceFactor.Value;
        }

        /// <summary>
        /// Fills in the SubroomComparisonResult with each of its variable differences for the case where we have both subrooms for the comparison result.
        /// </summary>
        private static void SetVariableDifferences([NotNull] SubroomInfo subroomInfo1, int subroomIdx1, [NotNull] SubroomInfo subroomInfo2, int subroomIdx2,
            [NotNull] SubroomComparisonResult result)
        {
            bool variableFound;
            // variableFound is overwritten by every call and never read. A variable that is
            // missing returns 0.0, so missing on both sides counts as equal.
            result.SfWallsDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "W", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "W", false, out variableFound));
            result.SfWallsCeilingsDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "WC", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "WC", false, out variableFound));
            result.SyFloorDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "SY", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "SY", false, out variableFound));
            result.SfLongWallDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "LW", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "LW", false, out variableFound));
            result.LfCeilingPerimeterDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "PC", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "PC", false, out variableFound));
            result.SfSketchRoofSurfaceDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "SF", true, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "SF", true, out variableFound));
            result.LfSketchRoofPerimeterDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "P", true, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "P", true, out variableFound));
            result.LfSketchHipLengthDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "HIP", true, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "HIP", true, out variableFound));
            result.SfCeilingDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "C", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "C", false, out variableFound));
            result.SfFloorDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "F", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "F", false, out variableFound));
            result.LfFloorPerimeterDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "PF", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "PF", false, out variableFound));
            result.SfShortWallDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "SW", false, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "SW", false, out variableFound));
            result.SqSketchRoofDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "SQ", true, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "SQ", true, out variableFound));
            result.LfSketchRoofRidgesDiffer = VariablesDiffer(subroomInfo1.GetVariableValue(subroomIdx1, "R", true, out variableFound), subroomInfo2.GetVariableValue(subroomIdx2, "R", true, out variableFound));
        }
        private static bool VariablesDiffer(double var1, double var2)
        {
            // Both values are rounded to two decimals before comparing. Example: 10.004 and 10.001
            // both become 10.00 and count as equal, while 10.006 becomes 10.01 and differs.
            return SysMath.CompareDoubles(SysMath.Round(var1, 2), SysMath.Round(var2, 2)) != 0;
        }

        /// <summary>
        /// Fills in the SubroomComparisonResult with each of its variable differences for the case where we only have a subroom
        /// on one half of the comparison result
        /// </summary>
        private static void SetVariableDifferencesForUnmatchedSubrooms([NotNull] SubroomInfo subroomInfo, int subroomIdx,
            [NotNull] SubroomComparisonResult result)
        {
            bool variableFound;
            // With no counterpart, any nonzero value is flagged as a difference. Zero or missing
            // values are not flagged.
            result.SfWallsDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "W", false, out variableFound));
            result.SfWallsCeilingsDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "WC", false, out variableFound));
            result.SyFloorDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "SY", false, out variableFound));
            result.SfLongWallDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "LW", false, out variableFound));
            result.LfCeilingPerimeterDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "PC", false, out variableFound));
            result.SfSketchRoofSurfaceDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "SF", false, out variableFound));
            result.LfSketchRoofPerimeterDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "P", false, out variableFound));
            result.LfSketchHipLengthDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "HIP", false, out variableFound));
            result.SfCeilingDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "C", false, out variableFound));
            result.SfFloorDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "F", false, out variableFound));
            result.LfFloorPerimeterDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "PF", false, out variableFound));
            result.SfShortWallDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "SW", false, out variableFound));
            result.SqSketchRoofDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "SQ", false, out variableFound));
            result.LfSketchRoofRidgesDiffer = !SysMath.IsZero(subroomInfo.GetVariableValue(subroomIdx, "R", false, out variableFound));
        }

        /// <summary>
        /// search through matches2 and find a match we haven't already tried that's the best match for this subroom. If it also is the best match for a different subroom we need to compare that one against a different subroom
        /// </summary>
        private static void SetBestMatch([NotNull] SubroomInfo subroomInfo1, [NotNull] SubroomInfo subroomInfo2, int subroomIdx1, [NotNull] List<int> subrooms2, bool modification,
            [NotNull] MatchConfidences matches2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int subroomIdx2;
            double confidence;
            // Each pass takes the highest remaining candidate. If that candidate is already held
            // at equal or higher confidence, it is dropped and the loop tries the next one. The
            // loop ends when a candidate is taken or the set runs out, which leaves this subroom
            // unmatched.
            while (matches2.FindBestMatch(out subroomIdx2, out confidence))
            {
                if (SysMath.CompareDoubles(confidence, 1.0) == 0)
                {
                    // matched subroom2 has perfect match. Remove it so later comparisons aren't wasted on it
                    subrooms2.Remove(subroomIdx2);
                }
                double highestConfidenceSoFarForSecondEst;

                if (highestConfidenceLevelsForSecondEst.TryGetValue(subroomIdx2, out highestConfidenceSoFarForSecondEst))
                {
                    // Ties go to the est1 subroom that claimed the candidate first, because an
                    // equal confidence does not displace it.
                    if (SysMath.CompareDoubles(highestConfidenceSoFarForSecondEst, confidence) >= 0)
                    {
                        //This subroom2 (match candidate) has already been claimed by a higher confidence match and are thus throwing it back into the pond of options. This will cause the wrapping while loop to find a new match for this subroom and move on.
                        matches2.Remove(subroomIdx2);
                        continue;
                    }
                    int untrimmedSubroomIdx1;
                    // This looks up the previous owner before the new pair is added, so the
                    // displaced est1 index is still known.
                    var alreadyCompared = bestMatches.FindEst1KeyfromEst2Key(subroomIdx2, out untrimmedSubroomIdx1);
                    bestMatches.Add(subroomIdx1, subroomIdx2);
                    highestConfidenceLevelsForSecondEst[subroomIdx2] = confidence;
                    // The displaced est1 subroom loses its pair and is scored again against the
                    // remaining est2 subrooms. This can recurse further if it in turn displaces
                    // another subroom. Each step needs a strictly higher confidence, so the chain
                    // cannot go back and forth forever.
                    if (alreadyCompared)
                    {
                        // We may have a better match for that other subroom now
                        bestMatches.Remove(untrimmedSubroomIdx1);
                        CompareSubroom1AgainstSubroom2FullSet(subroomInfo1, subroomInfo2, untrimmedSubroomIdx1, subrooms2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
                    }
                }
                else
                {
                    bestMatches.Add(subroomIdx1, subroomIdx2);
                    highestConfidenceLevelsForSecondEst.Add(subroomIdx2, confidence);
                }
                //If we're sure that there is no better match outthere, focus on visiting the next subroom. Note that in reality we could be using a worse match than one that has been already added. This is okay for our purpose.
                break;
            }
        }

        /// <summary>
        /// After we've gone through all the subroom matches... Go through all subroom pairs of our matches list and wrap their subroom stuff into comparison results.
        /// Furthermore, for subrooms that could not be matched, report them as removed and added
        /// </summary>
        [NotNull]
        private static SubroomComparisonResults CreateSubroomResultsFromMatches([NotNull] SubroomInfo subroomInfo1,
            [NotNull] SubroomInfo subroomInfo2, [NotNull] Matches matches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            var subroomIndexes1 = GetAllSubroomIndexes(subroomInfo1);
            var subroomIndexes2 = GetAllSubroomIndexes(subroomInfo2);
            var result = new SubroomComparisonResults { SubroomInfo1 = subroomInfo1, SubroomInfo2 = subroomInfo2 };

            foreach (var pair in matches)
            {
                var idx1 = pair.Key;
                var idx2 = pair.Value;
                double highestConfidenceForSecondEstThisTime;
                // If the subrooms are not confident enough matches, we're not going to consider them matched, but added or removed.
                if (highestConfidenceLevelsForSecondEst.TryGetValue(idx2, out highestConfidenceForSecondEstThisTime) && highestConfidenceForSecondEstThisTime < DISCARD_MATCH_BELOW_CONFIDENCE)
                {
                    continue;
                }
                
                var subroomResult = new SubroomComparisonResult {SubroomIndex1 = idx1, SubroomIndex2 = idx2};
                SetVariableDifferences(subroomInfo1, idx1, subroomInfo2, idx2, subroomResult);
                result.Add(subroomResult);
                // These lists hold 0..Count-1 in order, so removing by value takes out exactly
                // that subroom's entry.
                subroomIndexes1.Remove(idx1);
                subroomIndexes2.Remove(idx2);
            }

            // All leftovers from subroomIndexes1 are removed. We define them now because our comparison results are always expecting a store of the values from both subrooms
            foreach (var unmatchedIndex1 in subroomIndexes1)
            {
                var subroomResult = new SubroomComparisonResult { SubroomIndex1 = unmatchedIndex1};
                SetVariableDifferencesForUnmatchedSubrooms(subroomInfo1, unmatchedIndex1, subroomResult);
                result.Add(subroomResult);
            }

            // And all leftovers from subroomIndexes2 are added
            foreach (var unmatchedIndex2 in subroomIndexes2)
            {
                var subroomResult = new SubroomComparisonResult { SubroomIndex2 = unmatchedIndex2};
                SetVariableDifferencesForUnmatchedSubrooms(subroomInfo2, unmatchedIndex2, subroomResult);
                result.Add(subroomResult);
            }

            return result;
        }
        
        #endregion Comparison main function
    }


    /// <summary>
    /// A wrapper object to keep track of the grouping doc, its subrooms, and its subroom variables in one lil ol thing
    /// </summary>
    public class SubroomInfo
    {
        public bool IsSketch { get; private set; }
        public int Count { get; private set; }

        private readonly LaborMinimumVirtualizor _virtualizor;
        private readonly GroupingDoc _grpDoc;

        private List<GroupingElement> _sketchSubrooms;

        public SubroomInfo([NotNull] LaborMinimumVirtualizor virtualizor, int grpID)
        {
            _virtualizor = virtualizor;
            // If the grouping doc cannot be fetched, the constructor stops here. IsSketch stays
            // false and Count stays 0, so every accessor returns its empty default.
            if (!_virtualizor.Get(grpID, out _grpDoc)) return;
            IsSketch = _grpDoc.Source == GroupingSource.Sketch;

            if (IsSketch)
            {
                PopulatbrimeRelSubrooms(grpID);
            }
            SetCount();
        }

        private void PopulatbrimeRelSubrooms(int grpID)
        {
            GroupingElement sketchGrpWithDims;
            if (!GetSketchGrpWithDims(grpID, out sketchGrpWithDims)) return;
            // If there are no dimension subrooms, _sketchSubrooms stays null and SetCount reports
            // 0.
            if (sketchGrpWithDims.Dimensions.Subrooms.Count <= 0) return;
            _sketchSubrooms = new List<GroupingElement>();
            var subrooms = sketchGrpWithDims.Dimensions.Subrooms;
            var count = subrooms.Count;
            for (var i = 0; i < count; ++i)
            {
                var subroom = subrooms[i];
                if (subroom == null) continue;
                // Non-room elements are skipped, except at position 0, which is always kept for
                // the shared variables. Because of this, an index into _sketchSubrooms can differ
                // from the element's position in Dimensions.Subrooms.
                if (!subroom.IsRoom && i != 0) continue; // Don't get mixed up by trusses or ducts. And only get subroom 0 for the shared variables.
                _sketchSubrooms.Add(subroom);
            }
        }

        private bool GetSketchGrpWithDims(int grpID, [NotNull] out GroupingElement sketchGrpWithDims)
        {
            sketchGrpWithDims = new GroupingElement();
            _virtualizor.EstData.SketchHost.ExtractElement(grpID, ref sketchGrpWithDims);
            return _virtualizor.EstData.SketchDocument.GetDimensions(sketchGrpWithDims);
        }

        private void SetCount()
        {
            if (IsSketch)
            {
                Count = _sketchSubrooms == null ? 0 : _sketchSubrooms.Count;
                return;
            }

            // Dimensioned default grouping's don't have any subroom data unless it's a room layout grouping.  However, a 1-subroom "fake" grouping is created for the GetVariableValueForSubroom() call.

            if (_grpDoc == null)
            {
                Count = 0;
                return;
            }
            Count = _grpDoc.Dim.Count;
            GroupingDoc grpSubDoc;

            // A dimensioned grouping with no Dim entries and no child counts as one subroom. Index
            // 0 then reads its values at grouping level in GetVariableValue.
            if (Count == 0 && !_virtualizor.GetFirstChild(_grpDoc, out grpSubDoc))
            {
                Count = 1;
            }
        }

        private bool GetSketchSubroom(int idx, [CanBeNull] out GroupingElement subroom)
        {
            subroom = null;
            if (IsSketch && _sketchSubrooms != null && idx < _sketchSubrooms.Count)
            {
                subroom = _sketchSubrooms[idx];
            }
            return subroom != null;
        }

        [NotNull]
        public string GetDescription(int idx)
        {
            // Any index at or past Count returns an empty description. Negative indexes are not
            // guarded here.
            if (_grpDoc == null || idx >= Count)
            {
                return string.Empty;
            }
            if (idx == 0)
            {
                // Subroom 0's description always comes from the virtualizor, for both sketched and
                // dimensioned groupings.
                return _virtualizor.GetSubroom0Desc(_grpDoc.ID);
            }
            if (IsSketch)
            {
                string subroomDesc = null;
                GroupingElement subroom;
                if (GetSketchSubroom(idx, out subroom) && subroom != null) subroomDesc = subroom.Description;
                return subroomDesc ?? string.Empty;
            }
            var dimSubroomDoc = _grpDoc.Dim[idx];
            if (dimSubroomDoc == null)
            {
                return string.Empty;
            }
            return dimSubroomDoc.Name;
        }

        public GroupingType GetSketchType(int idx)
        {
            if (_grpDoc == null || idx >= Count)
            {
                return GroupingType.Unknown;
            }
            // Dimensioned groupings always get the Unknown default, so CompareTypes only calls
            // this when both sides are sketched.
            if (!IsSketch) return GroupingType.Unknown; // dimmed groupings should be calling GetDimensionedType instead

            var retval = GroupingType.Unknown;
            GroupingElement subroom;
            if (GetSketchSubroom(idx, out subroom) && subroom != null) retval = (GroupingType)subroom.GroupType;

            return retval;
        }

        public SubroomTypeEnum GetDimensionedType(int idx)
        {
            if (_grpDoc == null || idx >= Count)
            {
                return SubroomTypeEnum.Unknown;
            }
            if (IsSketch) return SubroomTypeEnum.Unknown; // sketch groupings should be calling GetSketchType instead

            var dimSubroomDoc = _grpDoc.Dim[idx];
            return dimSubroomDoc == null ? SubroomTypeEnum.Unknown : dimSubroomDoc.Type;
        }

        /// <summary>
        /// Get the value of a variable for a given grouping and subroom
        /// </summary>
        /// <param name="idx">A subroom index. Index zero is the subroom zero.</param>
        /// <param name="variable">Variable names can be found in Common/Data/Estimation/GroupingVariables.cs</param>
        /// <param name="sketchOnly">If false, variables for a dimensioned grouping are sourced from grouping docs. If true, it just won't look up variables.</param>
        /// <param name="variableFound">True if the value found is found, false if no value is found for the variable in question. Zero values count as found values.</param>
        /// <returns>The value of the variable as a double</returns>
        public double GetVariableValue(int idx, [NotNull] string variable, bool sketchOnly, out bool variableFound)
        {
            variableFound = false;
            if (_grpDoc == null || idx >= Count)
            {
                return 0.0;
            }
            object val;

            if (IsSketch)
            {
                GroupingElement subroom;
                if (GetSketchSubroom(idx, out subroom) && subroom != null)
                {
                    // Non-room elements, which can only be at position 0, read the grouping's
                    // variables at subroom 0 instead of their own dimensions.
                    if (!subroom.IsRoom) // if not a room, this is trim, which uses the grouping doc's variables. Note a subroom zero variable is just the roofing SF, which would come from the robustBuild regardless so that's fine, there are no other variables of interest to get.
                    {
                        if (_virtualizor.EstData.GetVariableValueForGrp(_grpDoc.ID, 0, variable, out val, true)) // note grouping sketch hi is always room hi, so grouping 0's is acceptable.
                        {
                            variableFound = true;
                            return Convert.ToDouble(val);
                        }
                    }
                    else
                    {
                        var posInVariableCollection = subroom.Dimensions.Variables.FindIndexOfVar(variable);
                        // A result of -1 means the variable is not present. variableFound then
                        // stays false and 0.0 is returned.
                        if (posInVariableCollection != -1) 
                        {
                            variableFound = true;
                            return subroom.Dimensions.Variables.GetValue(posInVariableCollection);
                        }
                    }
                }
            }
            else if (!sketchOnly)
            {
                var subroom = _grpDoc.Dim[idx];
                // ReSharper disable once MergeSequentialIfs I like this better this way
                if (subroom == null && idx == 0) // Sometimes it happens that there's one grouping with zero subrooms... Maybe this actually happens a lot, but we'll use it for the important grouping
                {
                    
                    if (_virtualizor.EstData.GetVariableValueForGrp(_grpDoc.ID, 0, variable, out val, false)) // Can't compare variables between groupings in a default dimensioned subroom if we don't look up variables on-the-fly
                    {
                        variableFound = true;
                        return Convert.ToDouble(val);
                    }
                }
                else if (_virtualizor.EstData.GetVariableValueForSubroom(_grpDoc.ID, idx, variable, out val))
                {
                    variableFound = true;
                    return Convert.ToDouble(val);
                }
            }
            return 0.0;
        }

        [CanBeNull]
        public DimensionsElement GetSketchMissingWalls(int idx)
        {
            GroupingElement subroom;
            // Returns null for dimensioned groupings and for out-of-range indexes.
            if (GetSketchSubroom(idx, out subroom) && subroom != null) return subroom.Dimensions;
            return null;
        }

        [CanBeNull]
        public DimMissingWallsDoc GetMissingWalls(int idx)
        {
            // Reads the dimensioned subroom directly from Dim.
            var subroomDoc = _grpDoc.Dim[idx];
            return subroomDoc == null ? null : subroomDoc.MissingWalls;
        }
    }

    /// <summary>
    /// Information-wise everything in SubroomComparisonResult qualifies as a child, since the results will
    /// stem out from a comparison between 2 groupings.
    /// However, we still need the grouping index in case the 1:1 grouping match is altered by the modification.
    /// </summary>
    public class SubroomComparisonResults : List<SubroomComparisonResult>
    {
        /// <summary>
        /// A wrapper object to keep track of the grouping doc, its subrooms, and its subroom variables in one lil ol thing, for configuration 1
        /// </summary>
        [CanBeNull]
        public SubroomInfo SubroomInfo1 { get; set; }

        /// <summary>
        /// A wrapper object to keep track of the grouping doc, its subrooms, and its subroom variables in one lil ol thing, for configuration 2
        /// </summary>
        [CanBeNull]
        public SubroomInfo SubroomInfo2 { get; set; }

        /// <summary>
        /// Returns the first result whose SubroomIndex1 equals the index.
        /// </summary>
        public bool GetByEst1SubroomIndex(int index, [CanBeNull] out SubroomComparisonResult retResult)
        {
            retResult = null;

            foreach (var subroomResult in this)
            {
                if (subroomResult.SubroomIndex1 == index)
                {
                    retResult = subroomResult;
                    return true;
                }
            }
            return false;
        }

        public bool GetByEst2SubroomIndex(int index, [CanBeNull] out SubroomComparisonResult retResult)
        {
            retResult = null;

            foreach (var subroomResult in this)
            {
                if (subroomResult.SubroomIndex2 == index)
                {
                    retResult = subroomResult;
                    return true;
                }
            }
            return false;
        }

        public bool HasDifferences()
        {
            foreach (var subroomResult in this)
            {
                if (subroomResult.HasDifferences())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The index returned is the position in this list, not a subroom index. -1 means no result
        /// has differences.
        /// </summary>
        public bool GetFirstSubroomWithDifferences(out int subroomIdx)
        {
            var numSubrooms = Count;
            for (var i = 0; i < numSubrooms; ++i)
            {
                var compResult = this[i];
                if (compResult.HasDifferences())
                {
                    subroomIdx = i;
                    return true;
                }
            }
            subroomIdx = -1;
            return false;
        }
    }
}
