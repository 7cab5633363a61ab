using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// Static matcher that pairs each grouping of the first estimate with at most one grouping of
    /// the second. It scores every candidate pair from 0.0 to 1.0, and any grouping left unpaired
    /// is reported as removed or added.
    /// </summary>
    public static class GroupingComparison
    {
        #region Constants

        #region "Confidence Weighting"

        /// <summary>
        /// Pairs whose final confidence falls below this value are not reported as matches. Both
        /// sides then show up as removed and added instead.
        /// </summary>
        public const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;

        /// These WEIGHT_* constants are weights given to their corresponding
        /// confidence factors when calculating the aggregate 
        /// confidence factor. If one fact is stronger than
        /// another, it is "weighted" to have a greater amount of impact on the
        /// aggregate confidence whenever a match is strong or a match is weak.

        public const double WEIGHT_ID = 50.0;
        /// <summary>
        /// Only applied when both groupings come from a sketch, so a non-sketch pair is weighted
        /// without this term.
        /// </summary>
        public const double WEIGHT_SKETCH_TYPE = 30.0;
        public const double WEIGHT_CODE_AND_NAME = 20.0;
        public const double WEIGHT_VARIABLES = 15.0;
        public const double WEIGHT_SKETCH_CREATED = 10.0;
        public const double WEIGHT_SKETCH_SAME_PARENT = 8.0;

        #endregion


        #region "Variables Weighting"

        /// These WEIGHT_x_VAR constants are weights given to the floor, ceiling and wall
        /// comparisons when calculating the overall variables confidence. If one fact is stronger than
        /// another, it is "weighted" to have a greater amount of impact on the
        /// aggregate confidence whenever a match is strong or a match is weak.

        public const double WEIGHT_F_VAR = 10.0;
        public const double WEIGHT_C_VAR = 5.0;
        public const double WEIGHT_W_VAR = 5.0;

        #endregion


        #region "Variables Comparison"

        /// <summary>
        /// Size thresholds passed to CompareGrpVar. When the smaller of two values is at or below
        /// the threshold, the plain ratio is used; above it, the ratio is squared.
        /// </summary>
        public const double SMALL_F_VAR = 50.0;
        public const double SMALL_C_VAR = 50.0;
        /// <summary>
        /// Wall area gets a larger threshold than floor or ceiling.
        /// </summary>
        public const double SMALL_W_VAR = 240.0;
        public const double SMALL_SF_VAR = 100.0;

        #endregion


        #region "Probabilities That One Code/Desc Will Match Another"
        public const double PROB_CODE_AND_DESC_PRECISE_MATCH = 1.00;
        public const double FACT_DESC_NO_MATCH = 0.90;

        public const double PROB_CODE_PRECISE_MATCH = 1.00;
        /// <summary>
        /// Used with BringCloserToOneByFactor: it closes a quarter of the gap to 1.0, so a base
        /// confidence of 0.8 becomes 0.85.
        /// </summary>
        public const double ADDITIVE_FACT_CODE_SUFFIX_MATCHES = 0.25; // Brings the confidence closer to 1.0
                                                                      // when the code suffixes match.
        public const double FACT_CODE_SUFFIX_BLANK_VERSUS_ONE = 0.75;
        public const double FACT_CODE_SUFFIX_EXISTS_BUT_DIFFERENT = 0.50;
        public const double FACT_CODE_SUFFIX_BLANK_VERSUS_TWO_OR_MORE = 0.25;

        public const double PROB_CODE_BASE_PRECISE_MATCH = 1.00;
        public const double PROB_CODE_BASE_CONTAINS_OTHER_LENGTH_AT_LEAST_3 = .80;
        public const double PROB_CODE_BASE_NO_VOWELS_PRECISE_MATCH = .70;
        public const double PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_3 = .60;
        public const double PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_2 = .50;
        #endregion

        #endregion


        #region "Compare Entire Structure"
        /// <summary>
        /// Scores every grouping of est1 against all groupings of est2 and keeps only the strongest
        /// pairing per est2 grouping. Labor minimums are then appended as their own result.
        /// </summary>
        public static GroupingComparisonResults CompareGroupingStructures(LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, bool modification)
        {
            Matches bestMatches = new Matches();

            // Keyed by est2 grouping ID, holding the confidence of whichever est1 grouping
            // currently owns it. SetBestMatch uses it to decide whether a later est1 grouping may
            // take the est2 grouping over.
            MatchConfidences highestConfidenceLevelsForSecondEst = new MatchConfidences();

            List<int> est1RemainingGroupIDs = GroupingComparison.GetAllGrpIDs(est1.EstData);
            // This list is shared and shrinks during matching. SetBestMatch removes est2 groupings
            // that matched with full confidence, so later est1 groupings no longer consider them.
            List<int> est2AllGrpIDs = GroupingComparison.GetAllGrpIDs(est2.EstData);
            foreach (int est1GrpID in est1RemainingGroupIDs)
                CompareGroupingMemberAgainstFullSet(est1.EstData, est2.EstData, est1GrpID, est2AllGrpIDs, modification, bestMatches, highestConfidenceLevelsForSecondEst);

            GroupingComparisonResults results = CreateGrpResultsFromMatches(est1.EstData, est2.EstData, bestMatches, highestConfidenceLevelsForSecondEst);
            // Must run after the grouping results are built, because it only appends to them.
            AddLaborMinimumsResult(est1, est2, results);
            return results;
        }

        /// <summary>
        /// Adds one result for the labor minimum groupings whenever either estimate has them. It
        /// reads as matched with confidence 1.0 only when both do; otherwise it is added or
        /// removed.
        /// </summary>
        public static void AddLaborMinimumsResult(LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, GroupingComparisonResults results)
        {
            if (est1.HasLaborMinimums || est2.HasLaborMinimums)
            {
                GroupingComparisonResult grpResult = new GroupingComparisonResult();
                if (est1.HasLaborMinimums)
                {
                    grpResult.AddGroupIDToEst1(est1.LaborMinimumGroupId);
                }
                if (est2.HasLaborMinimums)
                {
                    grpResult.AddGroupIDToEst2(est2.LaborMinimumGroupId);
                }
                // When only one side has labor minimums, the confidence stays at its default of
                // zero.
                if (est1.HasLaborMinimums && est2.HasLaborMinimums)
                {
                    grpResult.Confidence = 1.0;
                }
                results.Add(grpResult);
            }
        }
        #endregion


        #region "Determine Levels of Confidence for Grouping Structure Comparisons"
        public static List<int> GetAllGrpIDs(EstDataBase estData)
        {
            // Passing null asks the estimate for all of its grouping IDs.
            return estData.GetGroupIDs(null);
        }

        /// <summary>
        /// Turns the best-match table into results. Accepted pairs come first, then leftover est1
        /// groupings as removed, then leftover est2 groupings as added.
        /// </summary>
        public static GroupingComparisonResults CreateGrpResultsFromMatches(EstDataBase estData1, EstDataBase estData2, Matches matches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            List<int> rmndrEst1GrpIDs = GroupingComparison.GetAllGrpIDs(estData1);
            List<int> rmndrEst2GrpIDs = GroupingComparison.GetAllGrpIDs(estData2);

            // find the matches and track them off
            GroupingComparisonResults grpResults = new GroupingComparisonResults();
            foreach (KeyValuePair<int, int> kvp in matches)
            {
                GroupingComparisonResult gcr = new GroupingComparisonResult();

                int est1GrpID = kvp.Key;
                int est2GrpID = kvp.Value;

                double confidence;

                // A pair with no recorded confidence is still kept, with a confidence of 0.0. A
                // recorded confidence exactly equal to the discard threshold is kept.
                if (
                    (!highestConfidenceLevelsForSecondEst.TryGetValue(est2GrpID, out confidence))
                    || (SysMath.CompareDoubles(confidence, DISCARD_MATCH_BELOW_CONFIDENCE) >= 0)
                   )
                {
                    gcr.AddGroupIDToEst1(est1GrpID);
                    gcr.AddGroupIDToEst2(est2GrpID);
                    gcr.Confidence = confidence;
                    // VarsDiffer is set whenever the sizes score below a full match of 1.0.
                    gcr.VarsDiffer = SysMath.CompareDoubles(GroupingComparison.CompareGrpVariables(estData1, est1GrpID, estData2, est2GrpID), 1.0) < 0;
                    grpResults.Add(gcr);

                    // Each ID is removed at most once here, because bestMatches holds one est1 key
                    // per est2 value.
                    rmndrEst1GrpIDs.Remove(est1GrpID);
                    rmndrEst2GrpIDs.Remove(est2GrpID);
                }
            }

            // now the matches are tracked off
            // track off the ones that were added / removed
            foreach (int est1ID in rmndrEst1GrpIDs)
            {
                GroupingComparisonResult gcr = new GroupingComparisonResult();
                gcr.AddGroupIDToEst1(est1ID);

                grpResults.Add(gcr);
            }
            foreach (int est2ID in rmndrEst2GrpIDs)
            {
                GroupingComparisonResult gcr = new GroupingComparisonResult();
                gcr.AddGroupIDToEst2(est2ID);
                grpResults.Add(gcr);
            }


            return grpResults;
        }
        #endregion


        #region "Compare Specific Groups"
        /// <summary>
        /// Finds the candidates for one est1 grouping and claims the best free one. This is
        /// re-entered for an est1 grouping that lost its est2 match to a stronger claimant.
        /// </summary>
        private static void CompareGroupingMemberAgainstFullSet(EstDataBase estData1, EstDataBase estData2, int grpID1, List<int> allGrpIDs2, bool modification, Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            MatchConfidences matches = FindMatches(estData1, estData2, grpID1, allGrpIDs2, modification);

            //time to determine best matches
            SetBestMatch(estData1, estData2, grpID1, allGrpIDs2, modification, matches, bestMatches, highestConfidenceLevelsForSecondEst);

        }

        /// <summary>
        /// This routine determines which is the best and will look if the
        /// current est2 grouping already has something that is a higher match.
        /// If so, it will try that match if that estimate has not been used before
        /// in this comparison.
        /// </summary>
        private static void SetBestMatch(EstDataBase estData1, EstDataBase estData2, int grpID1, List<int> allGrpIDs2, bool modification, MatchConfidences matches2, Matches bestMatches, MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int grpID2;
            double maxConfidence;
            while (matches2.FindBestMatch(out grpID2, out maxConfidence))
            {
                // A full-confidence candidate is taken out of the shared est2 list. The displaced
                // grouping's recursive search then cannot land on it again.
                if (SysMath.CompareDoubles(maxConfidence, 1.0) == 0)
                    allGrpIDs2.Remove(grpID2);

                double prevGroupingConfidence;
                if (highestConfidenceLevelsForSecondEst.TryGetValue(grpID2, out prevGroupingConfidence))
                {
                    // if the previous confidence is stronger than the one we just generated, forget about it because we have found a better match
                    if (SysMath.CompareDoubles(prevGroupingConfidence, maxConfidence) >= 0)
                        matches2.Remove(grpID2);
                    else
                    {
                        // We found something that had been used before, but was used with weaker confidence.
                        // Unassociate the prev link and recalculate using the candidates.
                        int oldGrpID1;
                        bestMatches.FindEst1KeyfromEst2Key(grpID2, out oldGrpID1);
                        // The new pair is added before the old key is removed, so oldGrpID1 must
                        // be looked up first while its link still exists.
                        bestMatches.Add(grpID1, grpID2);
                        highestConfidenceLevelsForSecondEst[grpID2] = maxConfidence;
                        // now remove the old grp1 match
                        bestMatches.Remove(oldGrpID1);
                        // This recursion terminates because each displacement strictly raises the
                        // stored confidence for that est2 grouping.
                        CompareGroupingMemberAgainstFullSet(estData1, estData2, oldGrpID1, allGrpIDs2, modification, bestMatches, highestConfidenceLevelsForSecondEst);
                        return;
                    }
                }
                else
                {
                    bestMatches.Add(grpID1, grpID2);
                    highestConfidenceLevelsForSecondEst.Add(grpID2, maxConfidence);
                    return;
                }
            }
        }
        /// <summary>
        /// This routine only finds PROBABLE matches. That is, it will discard elements
        /// that have a confidence factor of 0 and lower. Hence, if items from Est2 are not
        /// probable, then they will not be added to the match list.
        /// </summary>
        /// <param name="estData1">Estimate 1's data</param>
        /// <param name="estData2">Estimate 2's data</param>
        /// <param name="grpID1">Grouping ID from Estimate 1 to compare against all elements from Estimate 2</param>
        /// <param name="allGrpIDs2">A collection of groups from Estimate 2.</param>
        /// <returns>A collection of confidences keyed by the grouping IDs from Estimate 2.</returns>
        private static MatchConfidences FindMatches(EstDataBase estData1, EstDataBase estData2, int grpID1, List<int> allGrpIDs2, bool modification)
        {
            MatchConfidences matches = new MatchConfidences();
            foreach (int grpID2 in allGrpIDs2)
            {
                double confidence = CompareGroups(estData1, grpID1, estData2, grpID2, modification);
                // now compare the actual values
                if (SysMath.CompareDoubles(confidence, 0.0) > 0)
                {
                    // we handle complete matches differently
                    if (SysMath.CompareDoubles(confidence, 1.0) == 0)
                    {
                        // a complete match so let's drop the entire thing
                        matches.Clear();
                        matches.Add(grpID2, 1);
                        // let's get outta here since we cannot possibly get any better matches
                        break;
                    }
                    else
                        matches.Add(grpID2, confidence);
                }
            }
            return matches;
        }
        #endregion


        #region "Compare Groups"
        /// <summary>
        /// Determines circumstantially how confident we are that a grouping item (estdata1, grpID1) matches cleanly with another groupring item (estdata2, grpID2)
        /// The grouping IDs are only compared when modification is set.
        /// </summary>
        /// <param name="estData1"></param>
        /// <param name="grpID1"></param>
        /// <param name="estData2"></param>
        /// <param name="grpID2"></param>
        /// <returns>number from 0.0 - 1.0 -- 0.0 being 0% confident an not match
        /// While 1.0 is definitely we have a match.
        /// </returns>
        public static double CompareGroups(EstDataBase estData1, int grpID1, EstDataBase estData2, int grpID2, bool modification)
        {
            IGroupingDoc grpDoc1;
            if (!estData1.Estimate.Get(grpID1, out grpDoc1))
                return 0.0;

            IGroupingDoc grpDoc2;
            if (!estData2.Estimate.Get(grpID2, out grpDoc2))
                return 0.0;

            ConfidenceFactor confidence = new ConfidenceFactor();

            // if we are comparing the two top levels, they are 100% a match
            if (grpID1 == estData1.Estimate.RootGroup.ID && grpID2 == estData2.Estimate.RootGroup.ID)
                return 1.0;

            //if modification is true and this is loadsketch, we want to match by group id, not act.
            if (modification)
            {
                // With modification set, identical grouping IDs carry the heaviest weight, so an
                // edited estimate tends to pair groupings by ID.
                confidence.AddWeightedValue(CompareIDs(grpID1, grpID2), WEIGHT_ID);
            }

            confidence.AddWeightedValue(CompareGrpNames(grpDoc1, grpDoc2, modification), WEIGHT_CODE_AND_NAME);
            confidence.AddWeightedValue(CompareGrpVariables(estData1, grpDoc1, estData2, grpDoc2), WEIGHT_VARIABLES);
            confidence.AddWeightedValue(ComparbrimeRelCreated(grpDoc1, grpDoc2), WEIGHT_SKETCH_CREATED);
            // The sketch type term is only weighed when both groupings are sketch-sourced. It
            // calls the sketch lookup with the grouping IDs as sketch object IDs.
            if (grpDoc1.Source == GroupingSource.Sketch && grpDoc2.Source == GroupingSource.Sketch)
                confidence.AddWeightedValue(ComparbrimeRelType(estData1, grpID1, estData2, grpID2), WEIGHT_SKETCH_TYPE);
            confidence.AddWeightedValue(CompareGroupParents(estData1, grpDoc1, estData2, grpDoc2, modification), WEIGHT_SKETCH_SAME_PARENT);

            return confidence.Value;
        }

        public static double CompareIDs(int grpID1, int grpID2)
        {
            if (grpID1 == grpID2)
                return 1.0;
            else
                return 0.0;
        }
        
        #region Compare Sketch Interplay

        /// <summary>
        /// Any difference in source scores 0.0.
        /// </summary>
        public static double ComparbrimeRelCreated(IGroupingDoc grpDoc1, IGroupingDoc grpDoc2)
        {
            // if they come from the same source, then the confidence is 100%
            if (grpDoc1.Source == grpDoc2.Source)
                return 1.0;
            
            // anything else is 100% not the same
            return 0.0;
        }

        public static double ComparbrimeRelType(EstDataBase estData1, int grpID1, EstDataBase estData2, int grpID2)
        {
            int sketchType1, sketchType2;
            estData1.Estimate.SketchDocument.GetSketchObjectType((uint)grpID1, out sketchType1);
            estData2.Estimate.SketchDocument.GetSketchObjectType((uint)grpID2, out sketchType2);
            if (sketchType1 == sketchType2)
                return 1.0;
            else
                return 0.0;
        }
        #endregion

        /// <summary>
        /// This routine determines whether the parent of a given group is in fact the same in both estimates.
        /// Getting the matching grouping parent is more important since two doors that are the same will usually
        /// be grouped as "D01" and "D02". Therefore, grouping names as an overall subset will generally be the same.
        /// So, for example, if we encounter the scenario of a grouping name with the code "rm", this is going to be
        /// a difficult match to compare against etc, hence the existing of this routine -- which will compare the
        /// names of the parent groupings.
        /// </summary>
        /// <param name="estData1"></param>
        /// <param name="grpDoc1"></param>
        /// <param name="estData2"></param>
        /// <param name="grpDoc2"></param>
        /// <returns></returns>
        public static double CompareGroupParents(EstDataBase estData1, IGroupingDoc grpDoc1, EstDataBase estData2, IGroupingDoc grpDoc2, bool modification)
        {
            IGroupingDoc parent1, parent2;
            estData1.Estimate.GetParentOfGroupingDoc(grpDoc1, out parent1);
            estData2.Estimate.GetParentOfGroupingDoc(grpDoc2, out parent2);

            bool p1IsRootGroup = (parent1 != null && parent1.ID == estData1.Estimate.RootGroup.ID);
            bool p2IsRootGroup = (parent2 != null && parent2.ID == estData2.Estimate.RootGroup.ID);

            // if both grouping items are top level
            if (p1IsRootGroup && p2IsRootGroup)
                return 1.0;

            // if one is but another is not top level
            if (p1IsRootGroup || p2IsRootGroup)
                return 0.0;

            return CompareGrpNames(parent1, parent2, modification);
        }

        /// <summary>
        /// Returns 0.0 if either grouping ID cannot be found.
        /// </summary>
        public static double CompareGrpVariables(EstDataBase estData1, int grpID1, EstDataBase estData2, int grpID2)
        {
            IGroupingDoc grpDoc1, grpDoc2;
            if (!estData1.Estimate.Get(grpID1, out grpDoc1) || !estData2.Estimate.Get(grpID2, out grpDoc2))
                return 0.0;

            return GroupingComparison.CompareGrpVariables(estData1, grpDoc1, estData2, grpDoc2);
        }

        /// <summary>
        /// Determines the confidence of a grouping structure's variables matching another grouping structure's variables.
        /// When we compare variables, we generally compare their DimVarsSum values, find the min over the max value, and use the
        /// ratio as a value. We proceed to do this for Floor, Ceiling, and Wall sizes.
        /// 
        /// When the lower value is above the small grouping value, the ratio is squared to lower it.
        /// </summary>
        /// <param name="estData1">Estimate Data of grouping 1</param>
        /// <param name="grpDoc1">Grouping 1 we are comparing against 2</param>
        /// <param name="estData2">Estimate Data of grouping 2</param>
        /// <param name="grpDoc2">Grouping 2 we are comparing against 1</param>
        /// <returns>Value from 0.0 - 1.0 representing confidence.</returns>
        public static double CompareGrpVariables(EstDataBase estData1, IGroupingDoc grpDoc1, EstDataBase estData2, IGroupingDoc grpDoc2)
        {
            IDimVarsSumDoc dimVarsSum1 = grpDoc1.Dim.DimVarsSum;
            IDimVarsSumDoc dimVarsSum2 = grpDoc2.Dim.DimVarsSum;

            // we must use SF variables for sketch groupings as the costing structures may be different
            // since costing items may be grouped together
            if (grpDoc1.Source == GroupingSource.Sketch && grpDoc2.Source == GroupingSource.Sketch)
            {
                // try getting SF from sketch
                object sf1;
                bool hasSF1 = estData1.GetVariableValueForGrp(grpDoc1.ID, 0, "SF", out sf1,  true, estData1.GetGeneralDataProvider());
                object sf2;
                bool hasSF2 = estData2.GetVariableValueForGrp(grpDoc2.ID, 0, "SF", out sf2, true, estData2.GetGeneralDataProvider());
                // act properly if one or both rooms do not have SF
                bool comparisonComplete;
                double compareResults = ComparbrimeRelRoofingSF(hasSF1, (double)sf1, hasSF2, (double)sf2, out comparisonComplete);
                if (comparisonComplete)
                    return compareResults;
            }

            ConfidenceFactor confidence = new ConfidenceFactor();

            // floor square footage
            double f1, f2;
            bool hasF1 = dimVarsSum1.GetFloorSquareFootage(out f1);
            bool hasF2 = dimVarsSum2.GetFloorSquareFootage(out f2);

            if (CompareFloor(hasF1, f1, hasF2, f2, confidence))
                return 0.0;

            // ceiling square footage
            double c1, c2;
            bool hasC1 = dimVarsSum1.GetCeilingSquareFootage(out c1);
            bool hasC2 = dimVarsSum2.GetCeilingSquareFootage(out c2);

            if (CompareCeiling(hasC1, c1, hasC2, c2, confidence))
                return 0.0;

            // wall square footage
            double w1, w2;
            bool hasW1 = dimVarsSum1.GetWallSquareFootage(out w1);
            bool hasW2 = dimVarsSum2.GetWallSquareFootage(out w2);

            if (CompareWalls(hasW1, w1, hasW2, w2, confidence))
                return 0.0;

            return confidence.Value;
        }

        /// <summary>
        /// Special cases for when comparing Sketch rooms with SF Var's that only differ slightly.
        /// 
        /// Note that each SF variable is a shared value representing the total of differing variables,
        /// so multiple comparisons are not needed.
        /// </summary>
        /// <param name="hasSF1">If the first room has SF variable or not</param>
        /// <param name="sf1">First room's SF</param>
        /// <param name="hasSF2">If the second room has SF variable or not</param>
        /// <param name="sf2">Second room's SF</param>
        /// <param name="skipRemainingComparisons">Remaining comparisons have been skipped if this is true</param>
        /// <returns></returns>
        internal static double ComparbrimeRelRoofingSF(bool hasSF1, double sf1, bool hasSF2, double sf2, out bool skipRemainingComparisons)
        {
            if (hasSF1 && hasSF2)
            {
                skipRemainingComparisons = true;
                return GroupingComparison.CompareGrpVar(sf1, sf2, GroupingComparison.SMALL_SF_VAR);
            }
            if (hasSF1 || hasSF2)
            {
                skipRemainingComparisons = true;
                return 0.0;
            }

            skipRemainingComparisons = false;
            return 0.0;
        }

        /// <summary>
        /// Compares the first and second rooms' floor squarage footage and adds it to the ConfidenceFactor
        /// </summary>
        /// <param name="hasF1">If the first variable has floor sq foot or not</param>
        /// <param name="f1">First room's floor sq foot</param>
        /// <param name="hasF2">If second variable has floor sq foot or not</param>
        /// <param name="f2">Second room's floor sq foot</param>
        /// <param name="cf"></param>
        /// <returns></returns>
        internal static bool CompareFloor(bool hasF1, double f1, bool hasF2, double f2, ConfidenceFactor cf)
        {
            if (hasF1 && hasF2)
            {
                cf.AddWeightedValue(GroupingComparison.CompareGrpVar(f1, f2, GroupingComparison.SMALL_F_VAR), GroupingComparison.WEIGHT_F_VAR);
                return false;
            }

            return hasF1 || hasF2;
        }

        /// <summary>
        /// Compares the first and second rooms' ceiling squarage footage and adds it to the ConfidenceFactor
        /// </summary>
        /// <param name="hasC1">If the first variable has ceiling sq foot or not</param>
        /// <param name="c1">First room's ceiling sq foot</param>
        /// <param name="hasC2">If second variable has ceiling sq foot or not</param>
        /// <param name="c2">Second room's ceiling sq foot</param>
        /// <param name="cf"></param>
        /// <returns></returns>
        internal static bool CompareCeiling(bool hasC1, double c1, bool hasC2, double c2, ConfidenceFactor cf)
        {
            if (hasC1 && hasC2)
            {
                cf.AddWeightedValue(GroupingComparison.CompareGrpVar(c1, c2, GroupingComparison.SMALL_C_VAR), GroupingComparison.WEIGHT_C_VAR);
                return false;
            }

            return hasC1 || hasC2;
        }

        /// <summary>
        /// Compares the first and second rooms' wall squarage footage and adds it to the ConfidenceFactor
        /// </summary>
        /// <param name="hasW1">If the first variable has wall square footage or not</param>
        /// <param name="w1">First room's wall sq foot</param>
        /// <param name="hasW2">If second variable has wall square footage or not</param>
        /// <param name="w2">Second room's wall sq foot</param>
        /// <param name="cf"></param>
        /// <returns></returns>
        internal static bool CompareWalls(bool hasW1, double w1, bool hasW2, double w2, ConfidenceFactor cf)
        {
            if (hasW1 && hasW2)
            {
                cf.AddWeightedValue(GroupingComparison.CompareGrpVar(w1, w2, GroupingComparison.SMALL_W_VAR), GroupingComparison.WEIGHT_W_VAR);
                return false;
            }

            return hasW1 || hasW2;
        }

        /// <summary>
        /// This routine compares the value of two variables for a specified group and
        /// determines a circumstantial probability of how well they each might match.
        /// </summary>
        /// <param name="v1">var 1</param>
        /// <param name="v2">var 2</param>
        /// <param name="smallRoomValue">small room value</param>
        /// <returns>0.0 = no match; 1.0 = precise match</returns>
        public static double CompareGrpVar(double v1, double v2, double smallRoomValue)
        {
            bool v1is0 = SysMath.CompareDoubles(v1, 0.0) == 0;
            bool v2is0 = SysMath.CompareDoubles(v2, 0.0) == 0;

            // the easiest way to determine here is to see if both are 0
            if (v1is0 && v2is0)
                return 1.0;

            // if one is 0 and the other isn't, they don't match
            if (v1is0 || v2is0)
                return 0.0;

            // get the lower value
            double lowerVal = Math.Min(v1, v2);
            // get the upper value
            double higherVal = Math.Max(v1, v2);
            // determine the ratio, which 
            double ratio = lowerVal / higherVal;

            // Small areas keep the plain ratio, because a small absolute difference there is
            // proportionally large.
            if (SysMath.CompareDoubles(lowerVal, smallRoomValue) <= 0)
                return ratio;

            return ratio * ratio;
        }
        #endregion


        #region "Compare Grouping Codes and Names"
        /// <summary>
        /// This routine compares a Code and Name.  It's possible the code or name will be empty, in which
        /// case there's nothing to compare. By default, a result from CompareGrpCodes will be returned.
        /// Whenever both codes and names match, this function will return 1.0. When only the names match, the code comparison result is returned.
        /// However, when the names do not match, the result is weighted by a certain factor. This accounts for scenarios 
        /// where, in two different estimates, a "BAT" and a "Bath" might represent slightly different codes that should be compared.
        /// </summary>
        /// <param name="grpDoc1">First grouping item</param>
        /// <param name="grpDoc2">Second grouping item to compare against</param>
        /// <returns>decimal between 0.0 and 1.0 which contains the odds of a full match</returns>
        public static double CompareGrpNames(IGroupingDoc grpDoc1, IGroupingDoc grpDoc2, bool modification)
        {
            if (grpDoc1 == null || grpDoc2 == null)
                return 0.0;
            string grpCode1 = grpDoc1.Code;
            string grpName1 = grpDoc1.Desc;
            string grpCode2 = grpDoc2.Code;
            string grpName2 = grpDoc2.Desc;

            // This compares strings exactly, so case or spacing differences count as different.
            if (grpCode1 == grpCode2 && grpName1 == grpName2)
                return GroupingComparison.PROB_CODE_AND_DESC_PRECISE_MATCH;

            double confidenceFactor = CompareGrpCodes(grpCode1, grpCode2, modification);

            double descConfidence = GroupingComparison.PROB_CODE_AND_DESC_PRECISE_MATCH;
            if (grpName1 != grpName2)
            {
                descConfidence = GroupingComparison.FACT_DESC_NO_MATCH;
            }

            return confidenceFactor * descConfidence;
        }

        /// <summary>
        /// Compares two estimate group codes using the group code divided into a Base Code and a Code Ending.
        /// Returns a confidence factor of the likelihood of a code matching another group code. When both codes match precisely, returns 1.0.
        /// 
        /// For example:
        ///  RM01 = the "Base" is "RM" and the code ending is a "01".
        ///  DMG = the "Base" is DMG and the code ending does not exist.
        ///  
        /// Stipulates general rules about comparing the base code as well as the code ending.
        /// </summary>
        /// <param name="grpCode1">First grouping code to compare</param>
        /// <param name="grpCode2">Second grouping code to compare against</param>
        /// <returns>decimal between 0.0 and 1.0 that contains the expected possibility of a full match</returns>
        public static double CompareGrpCodes(string grpCode1, string grpCode2, bool modification)
        {
            if (grpCode1 == grpCode2)
                return 1.0;

            // break them up into their constituent parts, 
            // we want PV01 broken up into PV and 01 so we can compare the PV
            // against other PV's that might exist, and the 01 against 1
            // hence if we actually want to find the factor by which we will determine confidence... 
            string grpCodeBase1, grpCodeBase2, grpCodeEnd1, grpCodeEnd2;
            SplitGroupCode(grpCode1, out grpCodeBase1, out grpCodeEnd1);
            SplitGroupCode(grpCode2, out grpCodeBase2, out grpCodeEnd2);

            double confidence = CompareGrpCodeBases(grpCodeBase1, grpCodeBase2);
            // A base score of zero ends the comparison, whatever the suffixes are.
            if (SysMath.CompareDoubles(confidence, 0) == 0)
                return 0.0;

            // if both ends are 0, the base is our only value we need to return if it's non-zero
            if (grpCodeEnd1.Length == 0 && grpCodeEnd2.Length == 0)
                return confidence;

            // let's look at the grouping endings:
            // 1) both are precisely the same? then we want to return the overall confidence
            // we've just compared... however, we need to bring it up if it's already not that high:
            if (grpCodeEnd1 == grpCodeEnd2)
                return BringCloserToOneByFactor(confidence, GroupingComparison.ADDITIVE_FACT_CODE_SUFFIX_MATCHES);

            // 2) if both are not 0 chars in length and not the same, then on a modification we don't want to match them at all:
            if ((grpCodeEnd1.Length > 0) && (grpCodeEnd2.Length > 0))
            {
                if (modification)
                {
                    return 0.0;
                }
                else
                {
                    return confidence * GroupingComparison.FACT_CODE_SUFFIX_EXISTS_BUT_DIFFERENT;
                }
            }
            // 3) one of them is blank
            else
            {
                // if one is 1 and the other is blank, this is probably right
                if (grpCodeEnd1 == "1" || grpCodeEnd2 == "1")
                    return confidence * GroupingComparison.FACT_CODE_SUFFIX_BLANK_VERSUS_ONE;
                // however if one is blank and another is 2-9, we don't really know, so don't initialize it as such
                return confidence * GroupingComparison.FACT_CODE_SUFFIX_BLANK_VERSUS_TWO_OR_MORE;
            }
        }

        /// <summary>
        /// Compares a estimate's grouping code to another estimate grouping code.
        /// Compares generally by converting code's to their non-vowel options as well
        /// as look for any "contains" instance where the smaller word is contained within the
        /// larger word. For instance, RMP and RMPR would be a match where RMP is the shorter.
        /// </summary>
        /// <param name="grpBase1">group base 1</param>
        /// <param name="grpBase2">group base 2</param>
        /// <returns>decimal between 0.0 and 1.0 described as how confident we are they match</returns>
        public static double CompareGrpCodeBases(string grpBase1, string grpBase2)
        {
            // easy check:
            if (grpBase1 == grpBase2)
                return 1.0;

            // there are a lot of times that we match two items where one contains the other...
            if (grpBase1.Length >= 3 && grpBase2.Length >= 3)
            {
                if (grpBase1.Contains(grpBase2) || grpBase2.Contains(grpBase1))
                    return PROB_CODE_BASE_CONTAINS_OTHER_LENGTH_AT_LEAST_3;
            }

            // strip vowels and try again
            grpBase1 = StripVowelsAndSeparators(grpBase1);
            // After stripping, an empty base can still contain-match. The length checks below then
            // reject it, and the comparison ends at 0.0.
            grpBase2 = StripVowelsAndSeparators(grpBase2);
            if (grpBase1 == grpBase2)
                return PROB_CODE_BASE_NO_VOWELS_PRECISE_MATCH;

            // check for contains again but make sec only a length of 2>
            if (grpBase1.Contains(grpBase2) || grpBase2.Contains(grpBase1))
            {
                if (grpBase1.Length >= 3 && grpBase2.Length >= 3)
                    return GroupingComparison.PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_3;
                if (grpBase1.Length >= 2 && grpBase2.Length >= 2)
                    return GroupingComparison.PROB_CODE_BASE_NO_VOWELS_CONTAINS_OTHER_LENGTH_AT_LEAST_2;
            }

            return 0.0;
        }

        /// <summary>
        /// Stips a string of vowels and separators (underscore and space).
        /// This is used for comparing codes where "Kitchen" might possibly be "Kit" or "Bath" might possibly be "Bat"
        /// As a quick comparison when codes might match with vowels removed.
        /// </summary>
        /// <param name="str">string to remove vowels from</param>
        /// <returns>string with vowels removed</returns>
        public static string StripVowelsAndSeparators(string str)
        {
            // The character set passed lists only upper-case vowels, underscore and space.
            return CompareRoutines.RemoveCharactersFromString(str, "AEIOU_ ");
        }


        /// <summary>
        /// Splits a group code into a base code as well as an ending code. These group codes
        /// are always broken up as "base" and "end" with the end being the suffix that has numbers.
        /// </summary>
        /// <param name="grpCode">group code to split</param>
        /// <param name="grpBase">String containing the group code's base before the numbers</param>
        /// <param name="grpEnd">String containing the group code's ending after the base</param>
        public static void SplitGroupCode(string grpCode, out string grpBase, out string grpEnd)
        {
            grpBase = grpCode.TrimEnd("0123456789".ToCharArray());
            grpEnd = grpCode.Substring(grpBase.Length, grpCode.Length - grpBase.Length);
            if (grpEnd.Length > 0 && grpBase.Length > 0)
            {
                char lastChar = grpBase[grpBase.Length - 1];
                if (lastChar == '-' || lastChar == '_')
                    grpBase = grpBase.Substring(0, grpBase.Length - 1);
            }
        }
        #endregion

        #region "Helper Methods"
        /// <summary>
        /// Moves val toward 1.0 by the given fraction of the remaining gap. The result never
        /// exceeds 1.0 while val and factor are within 0..1.
        /// </summary>
        public static double BringCloserToOneByFactor(double val, double factor)
        {
            return val + (1.0 - val) * factor;
        }
        #endregion
    }
}
