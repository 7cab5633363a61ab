/*
 * Compares the BSC components of two estimates and records, for each component, whether it was
 * added, removed or matched, and whether its apply type, hours or rate differ; it also fills the
 * BSC totals. Components are grouped by code. A code that holds one component on each side is
 * paired directly. Codes with several components go through a greedy matching that scores every
 * candidate pair and lets a later, stronger match take a partner away from an earlier one, after
 * which the displaced component is matched again. Pairs whose recorded confidence falls below the
 * discard threshold are split into a removal and an addition. When neither estimate uses the BSC
 * labor cost model, the result is an empty list.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
    public static class BSCComparison
    {
        /// <summary>
        /// CreateBscResultsFromMatches keeps a pairing only if its recorded confidence is at least
        /// this value; a weaker pairing is reported as a separate removal and addition.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;
        /// <summary>
        /// These are the weights for the criteria scored in CompareBscs. Each criterion scores 1 or
        /// 0, and the ID criterion is only added when modification is true.
        /// </summary>
        private const double WEIGHT_ID = 10.0;
        private const double WEIGHT_APPLY = 30.0;
        private const double WEIGHT_HOURS = 30.0;
        private const double WEIGHT_RATE = 30.0;

        #region Compare BSCs
        /// <summary>
        /// Entry point taking raw estimate data. Project amounts for both estimates, limited by
        /// IgnoreAllExceptCompQty, are calculated only when the comparison is valid, so estimates
        /// without the BSC model skip that work.
        /// </summary>
        public static void CompareBSCs([NotNull] EstimateComparisonResults results, [NotNull] EstData estData1, [NotNull] EstData estData2, bool doIndividualComparison, bool modification)
        {
            if (ComparisonIsValid(estData1, estData2))
            {
                ProjAmounts projAmts1;
                ProjAccumUtils.CalculateProjAmounts(estData1, ProjAmountsIgnore.IgnoreAllExceptCompQty, out projAmts1);

                ProjAmounts projAmts2;
                ProjAccumUtils.CalculateProjAmounts(estData2, ProjAmountsIgnore.IgnoreAllExceptCompQty, out projAmts2);

                CompareBSCs(results, projAmts1, projAmts2, doIndividualComparison, modification);
            }
            else
            {
                // Neither estimate uses the BSC labor cost model, so an empty result replaces
                // whatever BSCs the results held before.
                results.BSCs = new BSCComparisonResults();
            }
        }

        /// <summary>
        /// When doIndividualComparison is false, results.BSCs is left as it was and only its totals
        /// are filled, so it must already hold a list.
        /// </summary>
        public static void CompareBSCs([NotNull] EstimateComparisonResults results, [NotNull] ProjAmounts projAmts1, [NotNull] ProjAmounts projAmts2, bool doIndividualComparison, bool modification)
        {
            //Do we have comparable estimates, i.e. labor grouped?
            if (ComparisonIsValid(projAmts1.Settings.EstData, projAmts2.Settings.EstData))
            {
                if (doIndividualComparison)
                {
                    CompareBSCs(results, projAmts1, projAmts2, modification);
                }

                // Calculate the totals and store them no matter what.
                results.BSCs.FillTotalsFromActBD(results, projAmts1, projAmts2);
            }
            else
            {
                results.BSCs = new BSCComparisonResults();
            }
        }

        /// <summary>
        /// The comparison is valid when at least one of the two estimates uses the BSC labor cost
        /// model; both need not.
        /// </summary>
        private static bool ComparisonIsValid([NotNull] EstData estData1, [NotNull] EstData estData2)
        {
            //Do we have comparable estimates, i.e. labor grouped?
            return estData1.GetEffectiveLaborCostModel() == LCMChoice.BSC ||
                       estData2.GetEffectiveLaborCostModel() == LCMChoice.BSC;
        }

        private static void CompareBSCs([NotNull] EstimateComparisonResults results, [NotNull] ProjAmounts projAmts1, [NotNull] ProjAmounts projAmts2, bool modification)
        {
            BSCComparisonResults bscResults = new BSCComparisonResults();

            // Component IDs grouped by BSC code. A code may repeat within one estimate, which
            // gives a list with several IDs.
            Dictionary<string, List<int>> bscCodesAndIDs1 = GetBscCodesAndIDs(projAmts1);
            Dictionary<string, List<int>> bscCodesAndIDs2 = GetBscCodesAndIDs(projAmts2);

            EstData estData1 = projAmts1.Settings.EstData;
            EstData estData2 = projAmts2.Settings.EstData;

            // Codes from estimate 1 are processed first. Each handled code is removed from the
            // estimate 2 map, so the second loop sees only codes that exist in estimate 2 alone.
            foreach (string code in bscCodesAndIDs1.Keys)
            {
                if (!string.IsNullOrEmpty(code))
                {
                    List<int> ids1 = bscCodesAndIDs1[code];

                    List<int> ids2;
                    if (bscCodesAndIDs2.TryGetValue(code, out ids2))
                    {
                        // A single component on each side with the same code is paired directly
                        // without scoring, whatever its confidence would be.
                        if (ids2.Count == 1 && ids1.Count == 1)
                        {
                            AddNewBscResult(bscResults, estData1, estData2, ids1[0], ids2[0]);
                        }
                        else
                        {
                            // Matching removes perfectly matched IDs from ids2 so they are not
                            // offered again. The copy keeps the full list for building results,
                            // where IDs left unmatched become additions.
                            List<int> ids2WithDups = new List<int>(ids2);
                            Matches bestMatches = new Matches();
                            // For each estimate 2 ID, holds the confidence of the estimate 1
                            // component that currently claims it; a later candidate can take the
                            // ID over only with a higher confidence.
                            MatchConfidences highestConfidenceLevelsForSecondEst = new MatchConfidences();
                            foreach (int id1 in ids1)
                            {
                                CompareBsc1AgainstBsc2FullSet(estData1, estData2, id1, ids2, bestMatches, highestConfidenceLevelsForSecondEst, modification);
                            }
                            CreateBscResultsFromMatches(bscResults, estData1, estData2, ids1, ids2WithDups, bestMatches, highestConfidenceLevelsForSecondEst);
                        }
                        bscCodesAndIDs2.Remove(code);
                    }
                    else
                    {
                        // The code is absent from estimate 2, so every component carrying it is
                        // reported as removed.
                        foreach (int id1 in ids1)
                        {
                            AddNewBscResult(bscResults, estData1, estData2, id1, null);
                        }
                    }
                }
            }

            // Only codes never seen in estimate 1 remain here, so each of their components is
            // reported as added.
            foreach (string code in bscCodesAndIDs2.Keys)
            {
                if (!string.IsNullOrEmpty(code))
                {
                    List<int> ids2 = bscCodesAndIDs2[code];
                    foreach (int id2 in ids2)
                    {
                        AddNewBscResult(bscResults, estData1, estData2, null, id2);
                    }
                }
            }

            results.BSCs = bscResults;
        }

        /// <summary>
        /// Builds one result, whose ComparisonType follows from which IDs are given. If either ID
        /// is missing, or either component cannot be loaded, all three difference flags are set.
        /// </summary>
        private static void AddNewBscResult([NotNull] BSCComparisonResults bscResults, [NotNull] EstData estData1, [NotNull] EstData estData2, [CanBeNull] int? cmpID1, [CanBeNull] int? cmpID2)
        {
            BSCComparisonResult bscResult = new BSCComparisonResult
                                            {
                                                ComponentID1 = cmpID1,
                                                ComponentID2 = cmpID2
                                            };

            ComponentDoc cmp1;
            ComponentDoc cmp2;

            if (!cmpID1.HasValue || !cmpID2.HasValue || 
                    !estData1.Get(cmpID1.Value, out cmp1) || cmp1 == null ||
                    !estData2.Get(cmpID2.Value, out cmp2) || cmp2 == null)
            {
                bscResult.ApplyDiffers = true;
                bscResult.HoursDiffer = true;
                bscResult.RateDiffers = true;
            }
            else
            {
                BscApplyType apply1 = estData1.GetBscApplyType(cmp1);
                BscApplyType apply2 = estData2.GetBscApplyType(cmp2);
                bscResult.ApplyDiffers = apply1 != apply2;

                // Hours count only when the component applies. For example, Yes with a BscQty of 4
                // against No with a BscQty of 4 compares 4 with 0, so HoursDiffer is true; two
                // non-applying components never differ in hours.
                double hours1 = apply1 == BscApplyType.Yes ? cmp1.BscQty : 0;
                double hours2 = apply2 == BscApplyType.Yes ? cmp2.BscQty : 0;
                bscResult.HoursDiffer = SysMath.CompareDoubles(hours1, hours2) != 0;

                double rate1 = EstData.GetComponentUnitPrice(cmp1);
                double rate2 = EstData.GetComponentUnitPrice(cmp2);
                bscResult.RateDiffers = SysMath.CompareDoubles(rate1, rate2) != 0;
            }

            bscResults.Add(bscResult);
        }

        private static void CompareBsc1AgainstBsc2FullSet([NotNull] EstData estData1, [NotNull] EstData estData2, int id1, [NotNull] List<int> bscs2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst, bool modification)
        {
            // Scores id1 against the remaining candidates, then claims the best one, which may
            // displace a previous holder and match that holder again.
            MatchConfidences matches2 = FindMatches(estData1, estData2, id1, bscs2, modification);

            SetBestMatch(estData1, estData2, id1, bscs2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
        }

        /// <summary>
        /// Returns the candidates whose confidence is above zero. A perfect score of 1 clears the
        /// other candidates and stops the scan, so the result then holds only that ID.
        /// </summary>
        [NotNull]
        private static MatchConfidences FindMatches([NotNull] EstData estData1, [NotNull] EstData estData2, int id1, [NotNull] List<int> bscs2, bool modification)
        {
            MatchConfidences matches2 = new MatchConfidences();

            foreach (int id2 in bscs2)
            {
                double matchConfidence = CompareBscs(estData1, estData2, id1, id2, modification);
                if (SysMath.CompareDoubles(matchConfidence, 0) > 0)
                {
                    if (SysMath.CompareDoubles(matchConfidence, 1) == 0)
                    {
                        matches2.Clear();
                        matches2.Add(id2, 1);
                        break;
                    }

                    matches2.Add(id2, matchConfidence);
                }
            }
            return matches2;
        }

        /// <summary>
        /// Returns 0 when either component cannot be loaded, which FindMatches treats as no
        /// candidate. Otherwise each criterion adds its 1 or 0 score with its weight to a
        /// ConfidenceFactor, whose Value is the result.
        /// </summary>
        private static double CompareBscs([NotNull] EstData estData1, [NotNull] EstData estData2, int id1, int id2, bool modification)
        {
            ComponentDoc cmp1;
            ComponentDoc cmp2;

            if (!estData1.Get(id1, out cmp1) || cmp1 == null ||
                !estData2.Get(id2, out cmp2) || cmp2 == null)
            {
                return 0;
            }

            ConfidenceFactor confFactor = new ConfidenceFactor();
            if (modification)
            {
                // Equal IDs count toward the confidence only when modification is true.
                confFactor.AddWeightedValue(CompareIDs(id1, id2), WEIGHT_ID);
            }
            confFactor.AddWeightedValue(CompareApply(estData1, estData2, cmp1, cmp2), WEIGHT_APPLY);
            confFactor.AddWeightedValue(CompareHours(cmp1, cmp2), WEIGHT_HOURS);
            confFactor.AddWeightedValue(CompareRates(cmp1, cmp2), WEIGHT_RATE);

            double retVal = confFactor.Value;
            return retVal;
        }

        private static double CompareIDs(int id1, int id2)
        {
            return id1 == id2 ? 1 : 0;
        }

        private static double CompareApply([NotNull] EstData estData1, [NotNull] EstData estData2, [NotNull] ComponentDoc cmp1, [NotNull] ComponentDoc cmp2)
        {
            if (estData1.GetBscApplyType(cmp1) != estData2.GetBscApplyType(cmp2))
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Unlike AddNewBscResult, this compares the raw BscQty values whatever the apply type is.
        /// </summary>
        private static double CompareHours([NotNull] ComponentDoc cmp1, [NotNull] ComponentDoc cmp2)
        {
            if (SysMath.CompareDoubles(cmp1.BscQty, cmp2.BscQty) != 0)
            {
                return 0;
            }

            return 1;
        }

        private static double CompareRates([NotNull] ComponentDoc cmp1, [NotNull] ComponentDoc cmp2)
        {
            double rate1 = EstData.GetComponentUnitPrice(cmp1);
            double rate2 = EstData.GetComponentUnitPrice(cmp2);

            if (SysMath.CompareDoubles(rate1, rate2) != 0)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Claims at most one estimate 2 ID for id1 and returns after the first assignment. If
        /// every candidate is held at an equal or higher confidence, the candidates run out and id1
        /// stays unmatched.
        /// </summary>
        private static void SetBestMatch([NotNull] EstData estData1, [NotNull] EstData estData2, int id1, [NotNull] List<int> bscs2, bool modification, [NotNull] MatchConfidences matches2, [NotNull] Matches bestMatches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            int id2;
            double matchConfidence;
            while (matches2.FindBestMatch(out id2, out matchConfidence))
            {
                // A perfect match is taken out of the shared candidate list, so no later search
                // can be offered it, including the re-matching of a displaced component.
                if (SysMath.CompareDoubles(matchConfidence, 1) == 0)
                {
                    bscs2.Remove(id2);
                }

                double previosConfidence = 0;

                // Ties go to the earlier claimant: an ID already held at an equal or higher
                // confidence is dropped from this candidate set, and the next best candidate is
                // tried.
                if (highestConfidenceLevelsForSecondEst.TryGetValue(id2, out previosConfidence))
                {
                    //The id already has an assigned match, so see if we should re-assign it.
                    if (SysMath.CompareDoubles(previosConfidence, matchConfidence) >= 0)
                    {
                        //Not a better match, so remove it from list and move on.
                        matches2.Remove(id2);
                        continue;
                    }

                    //We have a better match, so remove the old match and attempt to match it up with something else.
                    int id1Prev;
                    // The displaced holder is looked up before the new pairing replaces the claim
                    // on id2.
                    bool hasPrevMatch = bestMatches.FindEst1KeyfromEst2Key(id2, out id1Prev);

                    bestMatches.Add(id1, id2);
                    highestConfidenceLevelsForSecondEst[id2] = matchConfidence;
                    if (hasPrevMatch)
                    {
                        bestMatches.Remove(id1Prev);

                        // The displaced component is scored again against the remaining
                        // candidates. Because id2 is now held at a higher confidence, that
                        // component can only land elsewhere or stay unmatched, and the recursion
                        // follows any chain of displacements.
                        CompareBsc1AgainstBsc2FullSet(estData1, estData2, id1Prev, bscs2, bestMatches, highestConfidenceLevelsForSecondEst, modification);
                    }
                }
                else
                {
                    // The ID is unclaimed, so id1 takes it at this confidence.
                    bestMatches.Add(id1, id2);
                    highestConfidenceLevelsForSecondEst.Add(id2, matchConfidence);
                }
                return;
            }
        }

        /// <summary>
        /// Turns the final pairings into results. A pair whose recorded confidence is below the
        /// discard threshold is not reported as matched, and both of its IDs stay in the lists.
        /// Every ID left in ids1 then becomes a removal, and every ID left in ids2 an addition.
        /// </summary>
        private static void CreateBscResultsFromMatches([NotNull] BSCComparisonResults bscResults, [NotNull] EstData estData1, [NotNull] EstData estData2, [NotNull] List<int> ids1, [NotNull] List<int> ids2, [NotNull] Matches matches, [NotNull] MatchConfidences highestConfidenceLevelsForSecondEst)
        {
            foreach (var matchPair in matches)
            {
                int id1 = matchPair.Key;
                int id2 = matchPair.Value;

                double matchConfidence;
                // For example, a pair held at 0.2 is skipped and yields one removed and one added
                // result, while a pair held at 0.25 or more is reported as a match.
                if (!(highestConfidenceLevelsForSecondEst.TryGetValue(id2, out matchConfidence) && matchConfidence < DISCARD_MATCH_BELOW_CONFIDENCE))
                {
                    AddNewBscResult(bscResults, estData1, estData2, id1, id2);
                    ids1.Remove(id1);
                    ids2.Remove(id2);
                }
            }

            foreach (int id1 in ids1)
            {
                AddNewBscResult(bscResults, estData1, estData2, id1, null);
            }

            foreach (int id2 in ids2)
            {
                AddNewBscResult(bscResults, estData1, estData2, null, id2);
            }
        }
        #endregion Compare BSCs

        #region Get Breakdowns based on key (code)
        /// <summary>
        /// Groups the estimate's BSC components, as returned by GetBSCList(false), by code and
        /// keeps the IDs in list order; components that share a code end up in one list.
        /// </summary>
        [NotNull]
        private static Dictionary<string, List<int>> GetBscCodesAndIDs([NotNull] ProjAmounts projAmts)
        {
            Dictionary<string, List<int>> bscCodesAndIDs = new Dictionary<string, List<int>>();
            List<ComponentDoc> bscs = projAmts.Settings.EstData.GetBSCList(false);

            foreach (ComponentDoc bsc in bscs)
            {
                string code = bsc.Code;

                List<int> ids;
                if (bscCodesAndIDs.TryGetValue(code, out ids))
                {
                    ids.Add(bsc.ID);
                    bscCodesAndIDs[code] = ids;
                }
                else
                {
                    bscCodesAndIDs.Add(bsc.Code, new List<int> { bsc.ID });
                }
            }

            return bscCodesAndIDs;
        }
        #endregion Get Breakdowns based on key (code)
   }
}
