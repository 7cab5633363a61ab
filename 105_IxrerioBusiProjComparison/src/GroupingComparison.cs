using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Core.Data.Estimation;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
    /// <summary>
    /// Pairs grouping members of two estimates by a weighted confidence score. Each est2 group goes
    /// to at most one est1 group, and anything left over is reported as one-sided.
    /// </summary>
    public static class GroupingComparison
    {
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25; // discard matches where confidence is less than this (preventing dismiscreet matches)

        // Grouping confidence-factor weights
        private const double WEIGHT_ID = 50.0; // how much the group ID means/how much we're convinced two groups are the same when they have the same ID
        private const double WEIGHT_SKETCH_TYPE = 30.0;
        private const double WEIGHT_CODE_AND_NAME = 20.0;
        private const double WEIGHT_VARIABLES = 15.0;
        private const double WEIGHT_SKETCH_CREATED = 10.0;
        private const double WEIGHT_SKETCH_SAME_PARENT = 8.0;

        // Code/name
        private const double PROB_CODE_AND_DESC_PRECISE_MATCH = 1.0; // high confidence if both code and desc are precise
        private const double FACT_DESC_NO_MATCH = 0.9; // confidence factor of code-based-confidence when desc's are different

        // Code only:
        private const double PROB_CODE_PRECISE_MATCH = 1.0;
        private const double ADDITIVE_FACT_CODE_SUFFIX_MATCHES = 0.25; // value to add closer to 1 if the two codes' suffixes both match

        // If first and last rooms (only) normally have no suffixes, but bedrooms do, we standardize so each room has a suffix
        // then, if one has '1' and other blank, they are likely a match.
        private const double FACT_CODE_SUFFIX_BLANK_VERSUS_ONE = 0.75;

        // If both codes have suffixes and the suffixes differ, then 50% confidence.
        private const double FACT_CODE_SUFFIX_EXISTS_BUT_DIFFERENT = 0.5;

        // Code base only (removing numbers at the end)
        private const double FACT_CODE_SUFFIX_BLANK_VERSUS_TWO_OR_MORE = 0.25;
        private const double PROB_CODE_BASE_PRECISE_MATCH = 1.0; // high confidence if both codes are precise

        // Code base contains the other, PLUS BOTH AT LEAST THREE CHARS LONG
        private const double PROB_CODE_BASE_CONTAINS_OTHER_LENGTH_AT_LEAST_3 = 0.8;

        // Code base w/o vowels
        private const double PROB_CODE_BASE_NO_VOWELS_PRECISE_MATCH = 0.7;
        private const double PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_3 = 0.6;
        private const double PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_2 = 0.5;


        private const double WEIGHT_F_VAR = 10.0;
        private const double WEIGHT_C_VAR = 5.0;
        private const double WEIGHT_W_VAR = 5.0;
        private const double SMALL_F_VAR = 50.0; // because the smaller the inputs, the greater the variance can be)
        private const double SMALL_C_VAR = 50.0; // because the smaller the inputs, the greater the variance can be)
        private const double SMALL_W_VAR = 240.0; // length should be more prone to errors than height and width - make sure more forgiving (between 100.0 and 250.0)) 
        private const double SMALL_SF_VAR = 100.0;

        [NotNull]
        public static GroupingComparisonResults CompareGroupingStructures([NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2, bool modification)
        {
            Matches bestMatches = new Matches(); // built as we loop, our final bestMatches
            // Keyed by est2 group, because each est2 group may belong to at most one est1 group. A
            // higher score for the same est2 group evicts the earlier est1 group, which is then
            // re-matched.
            MatchConfidences highestConfidenceLevelsForSecondEst = new MatchConfidences();  // as we loop, we store the highest confidence level of the match for each group in est2 (note - not each group in est1 - this is because each group in est2, if it has a match, should have a best match only to one group in est1) and by the time we finish this matching process, we know the best possible match for each potential pairing (i.e. the bestMatches above)

            // each grouping member in 1st estimate
            //   compare deviation against each remaining grouping member in 2nd estimate
            //   if match is better than previous best match to new est. member, replace match
            //   if match is better than existing match to est2 member, recompute existing grouping member's match(es) against remaining (with this new pair already removed)
            // for each group
            var allGrpIDs1 = GetAllGrpIDs(est1.EstData);
            var allGrpIDs2 = GetAllGrpIDs(est2.EstData);

            // The outcome can depend on this order. Exact matches take est2 groups out of the pool
            // as they are found, and ties go to whichever est1 group claimed the est2 group first.
            foreach (int grpID1 in allGrpIDs1)
                CompareGroupingMemberAgainstFullSet(est1.EstData, est2.EstData, grpID1, allGrpIDs2, modification, bestMatches, highestConfidenceLevelsForSecondEst);

            // now that we've found our best matches, create groupings 
            {
                GroupingComparisonResults results = CreateGrpResultsFromMatches(est1.EstData, est2.EstData, bestMatches, highestConfidenceLevelsForSecondEst);
                AddLaborMinimumsResult(est1, est2, results);

                return results;
            }
        }

        private static void AddLaborMinimumsResult([NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2, [NotNull] GroupingComparisonResults results)
        {
            // The labor-minimum groups are paired directly and never go through scoring.
            // Confidence is 1.0 only when both estimates have one. A one-sided entry keeps the
            // default confidence of 0.
            if (est1.HasLaborMinimums || est2.HasLaborMinimums) {
                GroupingComparisonResult labMinsResult = new GroupingComparisonResult();

                if (est1.HasLaborMinimums)
                    labMinsResult.AddGroupIDToEst1(est1.LaborMinimumGroupId);
                if (est2.HasLaborMinimums)
                    labMinsResult.AddGroupIDToEst2(est2.LaborMinimumGroupId);
                if (est1.HasLaborMinimums && est2.HasLaborMinimums)
                    labMinsResult.Confidence = 1.0;

                results.Add(labMinsResult);
            }
        }

        private static List<int> GetAllGrpIDs(EstData estData)
        {
            List<int> ret = estData.GetGroupIDs(null);
            return ret;
        }

        [NotNull]
        private static GroupingComparisonResults CreateGrpResultsFromMatches(EstData estData1, EstData estData2, Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            List<int> allGrpIDs1 = GetAllGrpIDs(estData1);
            List<int> allGrpIDs2 = GetAllGrpIDs(estData2);
            GroupingComparisonResults results = new GroupingComparisonResults();
            foreach (KeyValuePair<int, int> kvp in matches) {
                GroupingComparisonResult grpResult = new GroupingComparisonResult();
                int grpID1 = kvp.Key; // grpID of matched group in est1
                int grpID2 = kvp.Value; // grpID of matched group in est2
                double confidence;
                // Pairs scoring below DISCARD_MATCH_BELOW_CONFIDENCE are left out of the matched
                // results. Their groups stay in allGrpIDs1/allGrpIDs2 and are reported as
                // unmatched below. A score equal to the threshold is kept.
                if (!highestConfidenceLevelsForSecondEst.TryGetValue(grpID2, out confidence) || SysMath.CompareDoubles(confidence, DISCARD_MATCH_BELOW_CONFIDENCE) >= 0) {
                    grpResult.AddGroupIDToEst1(grpID1);
                    grpResult.AddGroupIDToEst2(grpID2);
                    grpResult.Confidence = confidence;
                    grpResult.VarsDiffer = SysMath.CompareDoubles(CompareGrpVariables(estData1, grpID1, estData2, grpID2), 1.0) < 0;
                    results.Add(grpResult);
                    allGrpIDs1.Remove(grpID1);
                    allGrpIDs2.Remove(grpID2);
                }
            }

            // any that weren't matched are retained as unmatched groupings
            foreach (int remaining in allGrpIDs1) {
                GroupingComparisonResult grpResult = new GroupingComparisonResult();
                grpResult.AddGroupIDToEst1(remaining);
                results.Add(grpResult);
            }

            foreach (int remaining in allGrpIDs2) {
                GroupingComparisonResult grpResult = new GroupingComparisonResult();
                grpResult.AddGroupIDToEst2(remaining);
                results.Add(grpResult);
            }

            return results;
        }

        private static void CompareGroupingMemberAgainstFullSet(EstData estData1, EstData estData2, int grpID1, [NotNull] List<int> allGrpIDs2, bool modification, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            MatchConfidences matches2 = FindMatches(estData1, estData2, grpID1, allGrpIDs2, modification);
            SetBestMatch(estData1, estData2, grpID1, allGrpIDs2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
        }

        private static void SetBestMatch(EstData estData1, EstData estData2, int grpID1, [NotNull] List<int> allGrpIDs2, bool modification, [NotNull] MatchConfidences matches2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int grpID2;
            double matchConfidence;

            // iterate over all matches, in order of the confidence, removing any assigned ones, until, we find an unassigned match
            while (matches2.FindBestMatch(out grpID2, out matchConfidence)) {
                // if we found an exact match, we can stop examining other possibilities
                if (SysMath.CompareDoubles(matchConfidence, 1) == 0)
                    allGrpIDs2.Remove(grpID2);

                // now, we can proceed by comparing the strength of this match to the current best match
                double otherStrength;
                if (highestConfidenceLevelsForSecondEst.TryGetValue(grpID2, out otherStrength)) {
                    // there is some match here; if our match is stronger skip the other one, otherwise replace the other one (and recursively make the previous best match find a new best match among the members we haven't gone over - but don't do this if this is an exact match)
                    if (SysMath.CompareDoubles(otherStrength, matchConfidence) >= 0) // they should never be equal (in which case the other one would win)
                        matches2.Remove(grpID2);
                    else {
                        // This est1 group is displacing an earlier holder. The holder is
                        // re-matched against the remaining pool. The pool already excludes any
                        // group taken by an exact match, so a chain of displacements always ends.
                        int prevGrpID;
                        bestMatches.FindEst1KeyfromEst2Key(grpID2, out prevGrpID);
                        bestMatches.Add(grpID1, grpID2);
                        highestConfidenceLevelsForSecondEst[grpID2] = matchConfidence;
                        // Add runs before Remove, and only prevGrpID's old entry is removed, so
                        // the new pair grpID1 -> grpID2 stays in place.
                        bestMatches.Remove(prevGrpID); // do this last to avoid invalidating our iterator, if one exists (for safety's sake I suppose)
                        CompareGroupingMemberAgainstFullSet(estData1, estData2, prevGrpID, allGrpIDs2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
                        break;
                    }
                } else {
                    // this is the first best match, so no need to override anything
                    bestMatches.Add(grpID1, grpID2);
                    highestConfidenceLevelsForSecondEst.Add(grpID2, matchConfidence);
                    break;
                }
            }
        }

        [NotNull]
        private static MatchConfidences FindMatches(EstData estData1, EstData estData2, int grpID1, [NotNull] List<int> allGrpIDs2, bool modification)
        {
            MatchConfidences matches = new MatchConfidences();
            foreach (var grpID2 in allGrpIDs2) {
                var val = CompareGroups(estData1, grpID1, estData2, grpID2, modification);
                // Only positive scores become candidates. A zero score means no pairing is
                // possible.
                if (SysMath.CompareDoubles(val, 0.0) > 0) {
                    // a bit odd, but we really can't have 1.0 being higher than another I don't think
                    if (SysMath.CompareDoubles(val, 1.0) == 0) {
                        // A perfect 1.0 drops every weaker candidate already collected and stops
                        // the scan. The caller then gets exactly one choice, and the rest of
                        // allGrpIDs2 is not scored for this group.
                        matches.Clear();
                        matches.Add(grpID2, 1.0);
                        break;
                    }
                    else
                        matches.Add(grpID2, val);
                }
            }
            return matches;
        }

        private static double CompareGroups(EstData estData1, int grpID1, EstData estData2, int grpID2, bool modification)
        {
            GroupingDoc grp1, grp2;
            if (!((ProjectDoc)estData1).Get(grpID1, out grp1) || !((ProjectDoc)estData2).Get(grpID2, out grp2))
                return 0.0;

            ConfidenceFactor cf = new ConfidenceFactor();

                // Root-rooms auto-match one another
            if (grpID1 == estData1.RootGrpID && grpID2 == estData2.RootGrpID)
                return 1.0;

            // Weighted value for comparing group IDs
            if (modification)
                cf.AddWeightedValue(CompareIDs(grpID1, grpID2), WEIGHT_ID);

            // Weighted value for comparing group names
            cf.AddWeightedValue(CompareGrpNames(grp1, grp2, modification), WEIGHT_CODE_AND_NAME);

            // Weighted value for comparing group dimensions and variables
            cf.AddWeightedValue(CompareGrpVariables(estData1, grp1, estData2, grp2), WEIGHT_VARIABLES);

            // Weighted value for how data was created (sketch/in qr)
            cf.AddWeightedValue(ComparbrimeRelCreated(grp1, grp2), WEIGHT_SKETCH_CREATED);

            // Weighted value for comparing sketch type
            if (grp1.Source == GroupingSource.Sketch && grp2.Source == GroupingSource.Sketch)
                cf.AddWeightedValue(ComparbrimeRelType(estData1, grpID1, estData2, grpID2), WEIGHT_SKETCH_TYPE);

            // Weighted value for comparing grouping parents
            cf.AddWeightedValue(CompareGroupParents(estData1, grp1, estData2, grp2, modification), WEIGHT_SKETCH_SAME_PARENT);

            return cf.Value;
        }

        private static double CompareIDs(int grpID1, int grpID2)
        {
            if (grpID1 == grpID2)
                return 1.0;
            return 0.0;
        }

        private static double ComparbrimeRelCreated(GroupingDoc grpDoc1, GroupingDoc grpDoc2)
        {
            if (grpDoc1.Source == grpDoc2.Source)
                return 1.0;
            return 0.0;
        }

        private static double ComparbrimeRelType(EstData estData1, int grpID1, EstData estData2, int grpID2)
        {
            // Get the sketch type for group ID 1
            int sketchType1;
            // checked makes a negative group ID throw OverflowException instead of wrapping to a
            // large uint.
            estData1.SketchDocument.GetSketchObjectType(checked((uint)grpID1), out sketchType1);

            // Get the sketch type for group ID 2
            int sketchType2;
            estData2.SketchDocument.GetSketchObjectType(checked((uint)grpID2), out sketchType2);

            // Compare them, return if we have a match.
            if (sketchType1 == sketchType2)
                return 1.0;
            else
                return 0.0;
        }
        
        private static double CompareGroupParents(EstData estData1, GroupingDoc grpDoc1, EstData estData2, GroupingDoc grpDoc2, bool modification)
        {
            GroupingDoc grpDocParent1;
            grpDoc1.GetGroupParent(out grpDocParent1);
            
            GroupingDoc grpDocParent2;
            grpDoc2.GetGroupParent(out grpDocParent2);

            // One parent at the root and the other not counts as a mismatch. Two non-root parents
            // are scored by their code and name.
            bool parentIsRoot1 = grpDocParent1.ID == estData1.RootGrpID;
            bool parentIsRoot2 = grpDocParent2.ID == estData2.RootGrpID;
            if (parentIsRoot1 && parentIsRoot2)
                return 1.0;
            else if (parentIsRoot1 || parentIsRoot2)
                return 0.0;

            return CompareGrpNames(grpDocParent1, grpDocParent2, modification);
        }

        private static double CompareGrpVariables(EstData estData1, int grpID1, EstData estData2, int grpID2)
        {
            GroupingDoc grpDoc1, grpDoc2;
            if (!((ProjectDoc)estData1).Get(grpID1, out grpDoc1) || !((ProjectDoc)estData2).Get(grpID2, out grpDoc2))
                return 0.0;

            return CompareGrpVariables(estData1, grpDoc1, estData2, grpDoc2);
        }

        private static double CompareGrpVariables(EstData estData1, GroupingDoc grpDoc1, EstData estData2, GroupingDoc grpDoc2)
        {
            DimVarsSumDoc dimVarsSumDoc1 = grpDoc1.Dim.DimVarsSum;
            DimVarsSumDoc dimVarsSumDoc2 = grpDoc2.Dim.DimVarsSum;

            // For two sketch rooms, SF decides on its own whenever either room has it. Floor,
            // ceiling and wall are compared only when neither room has SF.
            if (grpDoc1.Source == GroupingSource.Sketch && grpDoc2.Source == GroupingSource.Sketch) {
                object sfObj1, sfObj2;
                // For sketch-created rooms, compare the sketch key var (square footage)
                bool hasSF1 = estData1.GetVariableValueForGrp(grpDoc1.ID, 0, "SF", out sfObj1, true);
                bool hasSF2 = estData2.GetVariableValueForGrp(grpDoc2.ID, 0, "SF", out sfObj2, true);
                bool skipRemainingComparisons;
                // Unboxing with (double) throws InvalidCastException if the stored value is not a
                // boxed double.
                double sfVal = ComparbrimeRelRoofingSF(hasSF1, hasSF1 ? (double)sfObj1 : 0.0, hasSF2, hasSF2 ? (double)sfObj2 : 0.0, out skipRemainingComparisons);
                if (skipRemainingComparisons)
                    return sfVal;
            }

            ConfidenceFactor cf = new ConfidenceFactor();

            // Go through variables
            double floor1, floor2;
            bool hasFloor1 = dimVarsSumDoc1.GetF(out floor1);
            bool hasFloor2 = dimVarsSumDoc2.GetF(out floor2);
            // A value present on one side and missing on the other makes the whole variable score
            // 0. When it is missing on both sides, it adds no weight.
            if (CompareFloor(hasFloor1, floor1, hasFloor2, floor2, cf))
                return 0.0;

            double ceiling1, ceiling2;
            bool hasCeiling1 = dimVarsSumDoc1.GetC(out ceiling1);
            bool hasCeiling2 = dimVarsSumDoc2.GetC(out ceiling2);
            if (CompareCeiling(hasCeiling1, ceiling1, hasCeiling2, ceiling2, cf))
                return 0.0;

            double wall1, wall2;
            bool hasWall1 = dimVarsSumDoc1.GetW(out wall1);
            bool hasWall2 = dimVarsSumDoc2.GetW(out wall2);
            if (CompareWalls(hasWall1, wall1, hasWall2, wall2, cf))
                return 0.0;

            return cf.Value;
        }

        /// <summary>
        /// Returns the SF score and reports whether the rest of the comparison can be skipped. Both
        /// present means the ratio score is final. One present means 0 and final. Neither present
        /// means the caller goes on to floor, ceiling and wall.
        /// </summary>
        internal static double ComparbrimeRelRoofingSF(bool hasSF1, double sf1, bool hasSF2, double sf2, out bool skipRemainingComparisons)
        {
            bool comparable = hasSF1 && hasSF2;
            if (comparable) {
                skipRemainingComparisons = true; // if they're comparable, no need to waste CPU cycles comparing floor/ceiling/wall
                return CompareGrpVar(sf1, sf2, SMALL_SF_VAR);
            }
            if (hasSF1 || hasSF2) {
                skipRemainingComparisons = true; // if one has an SF and the other doesn't, no need to waste CPU cycles comparing floor/ceiling/wall, since there's two groups so we call it a definite mismatch
                return 0.0;
            }
            skipRemainingComparisons = false;
            return 0.0;
        }

        /// <summary>
        /// Returns true when exactly one side has a floor value, which tells the caller to give up
        /// with 0. Otherwise the floor ratio is added at weight WEIGHT_F_VAR when both sides have
        /// one.
        /// </summary>
        internal static bool CompareFloor(bool hasF1, double f1, bool hasF2, double f2, [NotNull] ConfidenceFactor cf)
        {
            if (hasF1 && hasF2) {
                double floorDimVal = CompareGrpVar(f1, f2, SMALL_F_VAR); // make sure that a small room doesn't get penalized so much
                cf.AddWeightedValue(floorDimVal, WEIGHT_F_VAR);
                return false;
            }
            if (hasF1 || hasF2) {
                return true; // return 0 overall confidence
            }
            return false;
        }

        /// <summary>
        /// Same rule as CompareFloor, for ceiling at weight WEIGHT_C_VAR.
        /// </summary>
        internal static bool CompareCeiling(bool hasC1, double c1, bool hasC2, double c2, [NotNull] ConfidenceFactor cf)
        {
            if (hasC1 && hasC2) {
                double ceilingDimVal = CompareGrpVar(c1, c2, SMALL_C_VAR); // make sure that a small room doesn't get penalized so much
                cf.AddWeightedValue(ceilingDimVal, WEIGHT_C_VAR);
                return false;
            }
            if (hasC1 || hasC2) {
                return true; // return 0 overall confidence
            }
            return false;
        }

        /// <summary>
        /// Same rule as CompareFloor, for walls at weight WEIGHT_W_VAR. Walls get a larger
        /// small-value threshold, so the gentler ratio rule covers more rooms.
        /// </summary>
        internal static bool CompareWalls(bool hasW1, double w1, bool hasW2, double w2, [NotNull] ConfidenceFactor cf)
        {
            if (hasW1 && hasW2) {
                double wallDimVal = CompareGrpVar(w1, w2, SMALL_W_VAR); // make sure that a small room doesn't get penalized so much
                cf.AddWeightedValue(wallDimVal, WEIGHT_W_VAR);
                return false;
            }
            if (hasW1 || hasW2) {
                return true; // return 0 overall confidence
            }
            return false;
        }

        ///<summary>
        /// Makes sure smaller values are allowed to differ more than larger ones.
        /// It's used when comparing square-footage, floor, ceiling, and wall values,
        /// and the smaller the value the more forgiving we are.
        ///</summary>
        private static double CompareGrpVar(double v1, double v2, double smallRoomValue)
        {
            // Both zero counts as a full match. Exactly one zero counts as no match, which also
            // avoids a zero max in the division below.
            bool v1IsBlank = SysMath.CompareDoubles(v1, 0.0) == 0;
            bool v2IsBlank = SysMath.CompareDoubles(v2, 0.0) == 0;
            if (v1IsBlank && v2IsBlank)
                return 1.0;
            if (v1IsBlank || v2IsBlank)
                return 0.0;


            double min = System.Math.Min(v1, v2);
            double max = System.Math.Max(v1, v2);
            // Worked example with smallRoomValue 50: 40 vs 50 gives 0.8, because min 40 <= 50 and
            // the ratio is used as is. 200 vs 250 gives 0.8 squared = 0.64, because min > 50.
            // Larger values are penalized harder for the same relative difference.
            var minOverMaxVal = min / max;
            if (SysMath.CompareDoubles(min, smallRoomValue) <= 0)
                return minOverMaxVal;
            return minOverMaxVal * minOverMaxVal;
        }

        private static double CompareGrpNames(GroupingDoc grpDoc1, GroupingDoc grpDoc2, bool modification)
        {
            string code1 = grpDoc1.Code;
            string desc1 = grpDoc1.Desc;
            string code2 = grpDoc2.Code;
            string desc2 = grpDoc2.Desc;

            // Codes and descriptions are compared ordinally and case-sensitively, so a change in
            // case is a mismatch.
            if (code1 == code2 && desc1 == desc2)
                return PROB_CODE_AND_DESC_PRECISE_MATCH;

            double codeOnlyVal = CompareGrpCodes(code1, code2, modification);

            if (desc1 == desc2)
                return codeOnlyVal;

            // A different description costs 10% of the code score. For example, a code score of
            // 0.75 becomes 0.675.
            return codeOnlyVal * FACT_DESC_NO_MATCH;
        }

        internal static double CompareGrpCodes(string grpCode1, string grpCode2, bool modification)
        {
            if (grpCode1 == grpCode2)
                return PROB_CODE_PRECISE_MATCH;

            // Note: This algorithm geared towards when one code is blank and the other is 1, and one code is
            // blank and one is 2-or-more in other cases - such as when the code base is the same
            // but the numbers at the end are different.

            string front1, front2, end1, end2;
            SplitGroupCode(grpCode1, out front1, out end1);
            SplitGroupCode(grpCode2, out front2, out end2);

            double baseOnlyVal = CompareGrpCodeBases(front1, front2);
            // Bases that don't match at all end the comparison here, whatever the suffixes are.
            if (SysMath.CompareDoubles(baseOnlyVal, 0.0) == 0)
                return 0.0;

            // Neither code has a numeric suffix, so only the base decides.
            if (end1.Length == 0 && end2.Length == 0)
                return baseOnlyVal;

            if (end1 == end2)
                return BringCloserToOneByFactor(baseOnlyVal, ADDITIVE_FACT_CODE_SUFFIX_MATCHES);

            // Both codes have suffixes and they differ, like 2 vs 3. When modification is set
            // these are treated as different rooms. Otherwise the base score is halved.
            if (end1.Length > 0 && end2.Length > 0 && end1 != end2) {
                if (modification)
                    return 0.0;
                else
                    return baseOnlyVal * FACT_CODE_SUFFIX_EXISTS_BUT_DIFFERENT;
            }

            // Reached only when exactly one suffix is blank. Blank vs 1 keeps 0.75 of the base
            // score. Blank vs anything else keeps 0.25.
            if (end1 == "1" || end2 == "1")
                return baseOnlyVal * FACT_CODE_SUFFIX_BLANK_VERSUS_ONE; // if *one* room (this room) only has a ONE at the end, that's also a somewhat weak match for rooms with no numbers

            return baseOnlyVal * FACT_CODE_SUFFIX_BLANK_VERSUS_TWO_OR_MORE;
        }

        private static double CompareGrpCodeBases(string grpBase1, string grpBase2)
        {
            // Exact match gives max result
            if (grpBase1 == grpBase2)
                return PROB_CODE_BASE_PRECISE_MATCH;

            // If one contains the other, we give a stepped result, with about the same amt. of precision as in the one below (for both the 'contained in each other' matching and the 'no vowels' matching
            if (grpBase1.Length >= 3 && grpBase2.Length >= 3) {
                if (grpBase1.Contains(grpBase2) || grpBase2.Contains(grpBase1))
                    return PROB_CODE_BASE_CONTAINS_OTHER_LENGTH_AT_LEAST_3;
            }

            // The stripped set is uppercase vowels, underscore and space only. Lowercase vowels
            // and '-' stay in the string.
            grpBase1 = StripVowelsAndSeparators(grpBase1);
            grpBase2 = StripVowelsAndSeparators(grpBase2);
            if (grpBase1 == grpBase2)
                return PROB_CODE_BASE_NO_VOWELS_PRECISE_MATCH;

            // If one contains the other, we give a stepped result
            if (grpBase1.Contains(grpBase2) || grpBase2.Contains(grpBase1)) {
                // The length checks use the stripped strings. A stripped base shorter than 2 can
                // match only by being exactly equal.
                if (grpBase1.Length >= 3 && grpBase2.Length >= 3)
                    return PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_3;
                if (grpBase1.Length >= 2 && grpBase2.Length >= 2)
                    return PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_2;
            }

            return 0.0;
        }

        private static string StripVowelsAndSeparators(string str)
        {
            return CompareRoutines.RemoveCharactersFromString(str, "AEIOU_ ");
        }

        private static void SplitGroupCode(string grpCode, out string grpBase, out string grpEnd)
        {
            grpBase = SysString.StripNumericFromEnd(grpCode);
            // grpEnd is whatever trails the base. It is empty when nothing was stripped.
            grpEnd = grpCode.Substring(grpBase.Length, grpCode.Length - grpBase.Length);

            // If the groupBase is still nonempty, and there is an end-part, remove any trailing separator characters from the end of the grpBase
            if (grpEnd.Length > 0 && grpBase.Length > 0) {
                char lastChar = grpBase[grpBase.Length - 1];
                if (lastChar == '-' || lastChar == '_')
                    grpBase = grpBase.Substring(0, grpBase.Length - 1);
            }
        }

        private static double BringCloserToOneByFactor(double val, double factor)
        {
            // Moves val part of the way toward 1. Example: 0.8 + (1 - 0.8) * 0.25 = 0.85. A val of
            // 1.0 stays 1.0.
            return val + (1.0 - val) * factor;
        }
    }

    public class GroupingComparisonResults : List<GroupingComparisonResult>
    {
        /// <summary>
        /// True for an empty list. False as soon as any entry has no group on one side.
        /// </summary>
        public bool IsAllMatched()
        {
            bool allMatched = true;
            foreach (GroupingComparisonResult result in this)
                if (result.GroupIDs1.Count == 0 || result.GroupIDs2.Count == 0)
                    allMatched = false;
            return allMatched;
        }

        /// <summary>
        /// Returns the first entry holding the ID. Later entries with the same ID are not looked
        /// at.
        /// </summary>
        public bool GetByEst1ID(int id, out GroupingComparisonResult retResult)
        {
            foreach (GroupingComparisonResult result in this) {
                if (result.GroupIDs1.Contains(id)) {
                    retResult = result;
                    return true;
                }
            }
            
            retResult = null;
            return false;
        }

        public bool GetByEst2ID(int id, out GroupingComparisonResult retResult)
        {
            foreach (GroupingComparisonResult result in this) {
                if (result.GroupIDs2.Contains(id)) {
                    retResult = result;
                    return true;
                }
            }

            retResult = null;
            return false;
        }

        [NotNull]
        public static GroupingComparisonResults LoadFromQrDataDoc([NotNull] QrDataDoc qrDataDoc)
        {
            GroupingComparisonResults results = new GroupingComparisonResults();

            QrDataMappedInfoDoc mappedInfo = qrDataDoc.MappedInfo;

            QrDataMappedRoomDoc mappedRoom;
            // Changed rooms are added as they are read. New rooms are added after them, and
            // removed rooms come last. An ID of 0 is left out of the result by
            // CreateAndAddGroupingResult.
            if (mappedInfo.GetFirst(out mappedRoom)) {
                List<QrDataMappedRoomDoc> addedRooms = new List<QrDataMappedRoomDoc>();
                List<QrDataMappedRoomDoc> removedRooms = new List<QrDataMappedRoomDoc>();
                do {
                    switch (mappedRoom.Type) {
                        case QRMappedType.Mapped:
                            GroupingComparisonResult grpResult = CreateAndAddGroupingResult(mappedRoom.OriginalID, mappedRoom.CurrentID, results);
                            AddItems(mappedRoom, grpResult);
                            break;
                        case QRMappedType.Added:
                            addedRooms.Add(mappedRoom);
                            break;
                        case QRMappedType.Removed:
                            removedRooms.Add(mappedRoom);
                            break;
                    }
                } while (mappedInfo.GetNext(ref mappedRoom));

                foreach(QrDataMappedRoomDoc addedRoom in addedRooms) {
                    GroupingComparisonResult grpResult = CreateAndAddGroupingResult(addedRoom.OriginalID, 0, results);
                    AddItems(addedRoom, grpResult);
                }

                foreach (QrDataMappedRoomDoc removedRoom in removedRooms) {
                    GroupingComparisonResult grpResult = CreateAndAddGroupingResult(0, removedRoom.CurrentID, results);
                    AddItems(removedRoom, grpResult);
                }
            }

            return results;
        }

        private static GroupingComparisonResult CreateAndAddGroupingResult(int originalRoomID, int currentRoomID, [NotNull] GroupingComparisonResults grpResults)
        {
            GroupingComparisonResult grpResult = new GroupingComparisonResult();

            if (originalRoomID != 0)
                grpResult.AddGroupIDToEst1(originalRoomID);
            if (currentRoomID != 0)
                grpResult.AddGroupIDToEst2(currentRoomID);

            grpResults.Add(grpResult);
            return grpResult;
        }

        private static void AddItems([NotNull] QrDataMappedRoomDoc mappedRoom, [NotNull] GroupingComparisonResult grpResult)
        {
            // build item structure for the room
            QrDataMappedItemDoc mappedItem;
            if (mappedRoom.GetFirst(out mappedItem)) {
                var addedItems = new List<QrDataMappedItemDoc>();
                var removedItems = new List<QrDataMappedItemDoc>();
                do {
                    switch (mappedItem.Type) {
                        case QRMappedType.Mapped: {
                                int itemID1, itemID2;
                                string act1, act2;
                                SplitKey(mappedItem.OriginalID, out itemID1, out act1);
                                SplitKey(mappedItem.CurrentID, out itemID2, out act2);
                                grpResult.ItemResults.Add(new ItemComparisonResult { ItemID1 = itemID1, ItemID2 = itemID2, ItemAct1 = act1, ItemAct2 = act2 });
                                break;
                            }
                        case QRMappedType.Added:
                            addedItems.Add(mappedItem);
                            break;
                        case QRMappedType.Removed:
                            removedItems.Add(mappedItem);
                            break;
                    }
                } while (mappedRoom.GetNext(ref mappedItem));

                foreach (QrDataMappedItemDoc addedItem in addedItems) {
                    int itemID1;
                    string act1;
                    SplitKey(addedItem.OriginalID, out itemID1, out act1);
                    grpResult.ItemResults.Add(new ItemComparisonResult { ItemID1 = itemID1, ItemAct1 = act1, ItemAct2 = string.Empty });
                }

                foreach (QrDataMappedItemDoc removedItem in removedItems) {
                    int itemID2;
                    string act2;
                    SplitKey(removedItem.CurrentID, out itemID2, out act2);
                    grpResult.ItemResults.Add(new ItemComparisonResult { ItemID2 = itemID2, ItemAct2 = act2, ItemAct1 = string.Empty });
                }
            }
        }

        /// <summary>
        /// Splits a key at its first non-digit. The digit prefix becomes id and the rest becomes
        /// act, for example "12abc" gives 12 and "abc". A key made only of digits, or an empty key,
        /// leaves id 0 and act empty. A key that starts with a non-digit parses an empty prefix.
        /// </summary>
        private static void SplitKey(string key, out int id, out string act)
        {
            id = 0;
            act = string.Empty;
            int len = key.Length;
            for (int i = 0; i < len; i++) {
                if (!char.IsDigit(key, i)) {
                    SysConvert.StringToInt(key.Substring(0, i), out id);
                    act = key.Substring(i);
                    break;
                }
            }
        }
    }

    public class GroupingComparisonResult
    {
        private double _confidence;
        private bool _varsDiffer;
        private SubroomComparisonResults _subroomResults;

        [NotNull]
        public ItemComparisonResults ItemResults
        {
            get { return _itemResults; }
            set { _itemResults = value; }
        }

        [NotNull]
        private IDRefList _grpIDs1 = new IDRefList();

        [NotNull]
        public IDRefList GroupIDs1
        {
            get { return _grpIDs1; }
            private set { _grpIDs1 = value; }
        }

        [NotNull]
        private IDRefList _grpIDs2 = new IDRefList();

        [NotNull]
        public IDRefList GroupIDs2
        {
            get { return _grpIDs2; }
            private set { _grpIDs2 = value; }
        }

        [NotNull]
        private ItemComparisonResults _itemResults = new ItemComparisonResults();

        [NotNull]
        public SubroomComparisonResults SubroomResults
        {
            get
            {
                // Created on first read so that HasDifferences and other callers never see null.
                if (_subroomResults == null)
                    _subroomResults = new SubroomComparisonResults();
                return _subroomResults;
            }
            set { _subroomResults = value; }
        }

        public double Confidence
        {
            get { return _confidence; }
            set { _confidence = value; }
        }

        public bool VarsDiffer
        {
            get { return _varsDiffer; }
            set { _varsDiffer = value; }
        }

        /// <summary>
        /// IDs of 0 or below are ignored, so a one-sided result can be built by passing 0 for the
        /// other side.
        /// </summary>
        public void AddGroupIDToEst1(int grpID)
        {
            if (grpID > 0) {
                IDRefList ids = GroupIDs1;
                ids.Add(grpID);
                GroupIDs1 = ids;
            }
        }

        public void AddGroupIDToEst2(int grpID)
        {
            if (grpID > 0) {
                IDRefList ids = GroupIDs2;
                ids.Add(grpID);
                GroupIDs2 = ids;
            }
        }

        public void RemoveGroupIDFromEst1(int grpID)
        {
            IDRefList ids = GroupIDs1;
            ids.Remove(grpID);
            GroupIDs1 = ids;
        }

        public void RemoveGroupIDFromEst2(int grpID)
        {
            IDRefList ids = GroupIDs2;
            ids.Remove(grpID);
            GroupIDs2 = ids;
        }

        public ComparisonType GetComparisonType()
        {
	        // An entry with no groups on either side is reported as Matched.
	        if (GroupIDs1.Count == 0 && GroupIDs2.Count > 0)
	            return ComparisonType.Added;
	        if (GroupIDs1.Count > 0 && GroupIDs2.Count == 0)
	            return ComparisonType.Removed;
	        return ComparisonType.Matched;
        }

        public bool HasDifferences()
        {
            return VarsDiffer || SubroomResults.HasDifferences() || ItemResults.HasDifferences();
        }
    }
}
