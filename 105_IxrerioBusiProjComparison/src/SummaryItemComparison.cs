/*
 * Compares the summary items of one category between two estimates and stores the per-item results
 * on the category result. Each estimate's items are first turned into keys that pair an item ID
 * with an activity, so one item can take part once per activity. Every est1 key is then scored
 * against the est2 keys, and a greedy matcher assigns each est2 key to the est1 key with the
 * highest confidence, displacing and re-matching a weaker holder. The matches, the highest
 * confidence per est2 key and the shrinking est2 key list are shared by all these steps for the
 * category. Finally the matches and leftovers become the result list.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;


namespace Ixrerio.Busi.ProjComparison
{
  public static class SummaryItemComparison
  {
    #region Constants

    /// <summary>
    /// Used only in modification mode, where item IDs are comparable across the estimates; it is
    /// large next to the other weights so that a shared ID dominates the score.
    /// </summary>
    private const double WEIGHT_ID                      = 87;
    /// <summary>
    /// A match whose confidence is below this is thrown away when results are built: the est1 item
    /// is reported unmatched and the est2 item falls through to the leftover pass. For example, 0.2
    /// is discarded, while 0.25 is kept.
    /// </summary>
    private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25;

    /// <summary>
    /// Weight for a failed test of whether unit codes match.
    /// </summary>
    private const double WEIGHT_UNIT_CODE_FAIL = 50;

    /// <summary>
    /// Weight for a passed test of whether the unit codes match.
    /// </summary>
    private const double WEIGHT_UNIT_CODE_SUCCESS = 10;

    /// <summary>
    /// Weight for a failed test of whether the activities match.
    /// </summary>
    private const double WEIGHT_ACT_FAIL = 30;

    /// <summary>
    /// Weight for a passed test of whether the activities match.
    /// </summary>
    private const double WEIGHT_ACT_SUCCESS = 15;

    /// <summary>
    /// Weight for a passed test of whether the trades match.
    /// </summary>
    private const double WEIGHT_CAT_SUCCESS = 10;

    /// <summary>
    /// Weight for a failed test of whether the trades match.
    /// </summary>
    private const double WEIGHT_CAT_FAIL = 50;

    /// <summary>
    /// Weight for a failed test of whether source codes or selector codes match.
    /// </summary>
    private const double WEIGHT_SEL_FAIL = 30;

    /// <summary>
    /// Weight for a passed test of whether source codes or selector codes match.
    /// </summary>
    private const double WEIGHT_SEL_SUCCESS = 15;

    /// <summary>
    /// Weight for the description being within a certain limit of being the same.
    /// </summary>
    private const double WEIGHT_DESC = 15;

    /// <summary>
    /// Weight for the quantities being within a certain limit of being the same.
    /// </summary>
    private const double WEIGHT_QTY = 12;

    /// <summary>
    /// Weight for the unit prices being within a certain limit of being the same.
    /// </summary>
    private const double WEIGHT_UNIT_PRICE = 10;

    #endregion

    #region Public Methods

    /// <summary>
    /// Entry point for one category. The match state is created anew on each call, so matches found
    /// in one category never affect another, and catResult.SummaryItemResults is replaced rather
    /// than appended to.
    /// </summary>
    public static void CompareSumItems([NotNull] CategoryComparisonResult catResult,
                                       [NotNull] string cat,
                                       [NotNull] LaborMinimumVirtualizor est1,
                                       [NotNull] LaborMinimumVirtualizor est2,
                                       bool modification,
                                       bool accumRemoveWithDMO)
    {
      // Maps est1 keys to their chosen est2 key.
      ItemMatches bestMatches            = new ItemMatches();
      // Holds, per est2 key, the confidence of the est1 key currently holding it; SetBestMatch
      // uses it to decide whether a new candidate may take the key over.
      ItemMatchConfidences highestConfLvlsForEst2 = new ItemMatchConfidences();

      CompareIDs1AgainstIDs2FullSet(catResult, cat, est1, est2, bestMatches, highestConfLvlsForEst2, modification, accumRemoveWithDMO);
    }

    #endregion

    #region Private Methods
    #region Get sum IDs

    /// <summary>
    /// Builds the de-duplicated, ordered list of item/activity keys for a category, skipping items
    /// that are entirely settlement type. The accumRemoveWithDMO flag moves the remove-old part of
    /// items into the DMO category: other categories then contribute only the install part of
    /// shared items and nothing for remove-old items.
    /// </summary>
    [NotNull]
    private static List<string> GetSumIDsByCategory([NotNull] string cat, [NotNull] LaborMinimumVirtualizor virtualizor, bool accumRemoveWithDMO)
    {
      var sumIDs = new List<string>();
      bool isDMO = cat == "DMO";
      // For the DMO category, remove-old keys of all matching items in any category come first, so
      // they lead the list and the loop below cannot add them again.
      if (isDMO)
      {
        GetSumIDsByActivity(ref sumIDs, virtualizor);
      }
      
      SumItemDoc sum;
      if (virtualizor.GetFirstSum(cat, null, null, null, SumType.All, out sum) && sum != null)
      {
        do
        {
          // Inside a do-while, continue jumps to the while condition, so GetNextSum still advances
          // past the skipped item.
          if (virtualizor.IsSummaryItemCompletelySettlementType(sum.ID, false)) continue;
          
          string act = sum.Act;
          // A shared item has both a remove and an install part, so it can yield two keys, each
          // matched separately.
          if (act == ItemComparison.ACT_SHARED)
          {
            if (accumRemoveWithDMO)
            {
              // Only the DMO trade keeps the remove half of a shared item; other trades keep just
              // the install half.
              if (cat == ItemComparison.DMO_TRADE)
              {
                AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, ItemComparison.ACT_REMOVE_OLD));
                AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, ItemComparison.ACT_INSTALL_NEW));
              }
              else
              {
                AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, ItemComparison.ACT_INSTALL_NEW));
              }
            }
            else
            {
              AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, ItemComparison.ACT_REMOVE_OLD));
              AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, ItemComparison.ACT_INSTALL_NEW));
            }
          }
          else if (act == ItemComparison.ACT_REMOVE_OLD)
          {
            // When removals are gathered under DMO, a remove-old item is listed only in the DMO
            // category; otherwise it stays in its own category.
            if (accumRemoveWithDMO)
            {
              if (isDMO)
                AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, act));
            }
            else
            {
              AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, act));
            }
          }
          else
          {
            // Any other activity is listed under its own activity.
            AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, act));
          }
        }
        while (virtualizor.GetNextSum(cat, null, null, null, SumType.All, sum, out sum) && sum != null);
      }

      return sumIDs;
    }

    /// <summary>
    /// Gathers, from every category, items whose activity is remove-old or shared, as remove-old
    /// keys.
    /// </summary>
    private static void GetSumIDsByActivity([NotNull] ref List<string> sumIDs, [NotNull] LaborMinimumVirtualizor virtualizor)
    {
      GetSumIDsForDMO(ref sumIDs, ItemComparison.ACT_REMOVE_OLD, virtualizor);
      GetSumIDsForDMO(ref sumIDs, ItemComparison.ACT_SHARED,     virtualizor);
    }

    /// <summary>
    /// Whatever act is used as the filter, the key is always built with ACT_REMOVE_OLD, so a shared
    /// item contributes only its remove half here. Settlement-only items are skipped as in
    /// GetSumIDsByCategory.
    /// </summary>
    private static void GetSumIDsForDMO([NotNull] ref List<string> sumIDs, [NotNull] string act, [NotNull] LaborMinimumVirtualizor virtualizor)
    {
      SumItemDoc sum;
      if (virtualizor.GetFirstSum(null, null, act, null, SumType.All, out sum) && sum != null)
      {
        do
        {
          if (virtualizor.IsSummaryItemCompletelySettlementType(sum.ID, false)) continue;
          
          AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(sum.ID, ItemComparison.ACT_REMOVE_OLD));
        }
        while (virtualizor.GetNextSum(null, null, act, null, SumType.All, sum, out sum) && sum != null);
      }
    }

    /// <summary>
    /// Ignores null or empty keys and duplicates, keeping first-seen order. The ref is not needed
    /// for the append to be seen by the caller, since the list itself is changed in place.
    /// </summary>
    private static void AddToSumIDList([NotNull] ref List<string> sumIDs, [CanBeNull] string key)
    {
      if (!String.IsNullOrEmpty(key) && !sumIDs.Contains(key))
        sumIDs.Add(key);
    }

    #endregion

    #region Compare sum IDs from ests

    /// <summary>
    /// Drives the matching for the category: each est1 key is matched in list order, then the
    /// results are built. Because SetBestMatch can take an est2 key from an earlier est1 key, final
    /// matches depend on this order.
    /// </summary>
    private static void CompareIDs1AgainstIDs2FullSet([NotNull] CategoryComparisonResult catResult,
                                                      [NotNull] string cat,
                                                      [NotNull] LaborMinimumVirtualizor est1,
                                                      [NotNull] LaborMinimumVirtualizor est2,
                                                      [NotNull] ItemMatches bestMatches,
                                                      [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst,
                                                      bool modification,
                                                      bool accumRemoveWithDMO)
    {
      var sumIDs1 = GetSumIDsByCategory(cat, est1, accumRemoveWithDMO);
      var sumIDs2 = GetSumIDsByCategory(cat, est2, accumRemoveWithDMO);

      int keyID;
      string keyAct;
      foreach (string key1 in sumIDs1)
      {
        if (key1 == null) continue;

        ItemComparison.SplitKey(key1, out keyID, out keyAct);
        SumItemDoc item;
        if (!est1.Get(keyID, out item))
        {
          continue;
        }
        
        if (item == null || string.IsNullOrEmpty(keyAct)) continue;
        
        // Partial trade matches are allowed only for remove-old keys in the DMO trade when
        // removals are gathered there, since those items come from many trades.
        CompareSumItem1AgainstSumItems2(item, keyAct, est1, est2, sumIDs2, bestMatches, highestConfidenceLevelsForSecondEst, modification, accumRemoveWithDMO && cat == ItemComparison.DMO_TRADE && keyAct == ItemComparison.ACT_REMOVE_OLD);
      }

      catResult.SummaryItemResults = CreateSummaryItemResultsFromMatches(est1, est2, sumIDs1, sumIDs2, bestMatches, highestConfidenceLevelsForSecondEst);
    }

    /// <summary>
    /// Scores one est1 key against the remaining est2 keys and records its best match. SetBestMatch
    /// calls this again for an est1 key that has been displaced.
    /// </summary>
    private static void CompareSumItem1AgainstSumItems2([NotNull] SumItemDoc sumItem1,
                                                        [NotNull] string act1,
                                                        [NotNull] LaborMinimumVirtualizor est1,
                                                        [NotNull] LaborMinimumVirtualizor est2,
                                                        [NotNull] List<string> sumIDs2,
                                                        [NotNull] ItemMatches bestMatches,
                                                        [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst, 
                                                        bool modification,
                                                        bool allowMatchWhenCatsDontMatch)
    {
      // Find all matched SUMs for the given SumItem.
      ItemMatchConfidences matchConfs = FindMatches(sumItem1, act1, est1, est2, sumIDs2, modification, allowMatchWhenCatsDontMatch);

      SetBestMatch(est1,
                   est2,
                   sumItem1,
                   act1,
                   sumIDs2,
                   modification,
                   matchConfs,
                   bestMatches,
                   highestConfidenceLevelsForSecondEst,
                   allowMatchWhenCatsDontMatch);
    }

    /// <summary>
    /// Returns the est2 keys with a positive confidence for the est1 item. An exact match of 1
    /// clears the list and stops the scan, so the result then holds only that key.
    /// </summary>
    [NotNull]
    private static ItemMatchConfidences FindMatches([NotNull] SumItemDoc sumItem1,
                                                    [NotNull] string act1,
                                                    [NotNull] LaborMinimumVirtualizor est1,
                                                    [NotNull] LaborMinimumVirtualizor est2,
                                                    [NotNull] IEnumerable<string> sumIDs2,
                                                    bool modification,
                                                    bool allowMatchWhenCatsDontMatch)
    {
      var matchConfs = new ItemMatchConfidences();

      int keyID;
      string keyAct;
      foreach (string key2 in sumIDs2)
      {
        if (key2 == null) continue;

        ItemComparison.SplitKey(key2, out keyID, out keyAct);
        SumItemDoc item;
        if (!est2.Get(keyID, out item) || item == null || string.IsNullOrEmpty(keyAct))
          continue;

        // The cross-trade allowance also requires the est2 key to be remove-old, so both sides
        // must be removal parts.
        double conf = CompareSumItems(sumItem1, item, act1, keyAct, est1, est2, modification, allowMatchWhenCatsDontMatch && keyAct == ItemComparison.ACT_REMOVE_OLD);
        // Zero or negative confidence means the pair is ruled out, so it never becomes a
        // candidate.
        if (SysMath.CompareDoubles(conf, 0) <= 0)
          continue;

        // Quit now if we got an exact match.
        if (SysMath.CompareDoubles(conf, 1) == 0)
        {
          matchConfs.Clear();
          matchConfs.Add(key2, 1);
          break;
        }

        matchConfs.Add(key2, conf);
      }

      return matchConfs;
    }
    
    /// <summary>
    /// Scores how alike two item/activity pairs are. Hard rules come first: labor-minimum status
    /// must agree and trades must match, fully unless a cross-trade match is allowed. A zero trade
    /// score always rejects. The rest are weighted tests combined by ConfidenceFactor; tests with
    /// separate success and fail weights can count differently when they pass or fail.
    /// </summary>
    private static double CompareSumItems([NotNull] SumItemDoc sumItem1,
                                          [NotNull] SumItemDoc sumItem2,
                                          [NotNull] string act1,
                                          [NotNull] string act2,
                                          [NotNull] LaborMinimumVirtualizor est1,
                                          [NotNull] LaborMinimumVirtualizor est2,
                                          bool modification,
                                          bool allowMatchWhenCatsDontMatch)
    {
      // SumItems have to both be of the same labor minimum type.
      int ignoredAmt;
      bool isLabMin1 = est1.IsSumItemLaborMinimum(sumItem1.ID, out ignoredAmt);
      bool isLabMin2 = est2.IsSumItemLaborMinimum(sumItem2.ID, out ignoredAmt);
      // An item that is a labor minimum in one estimate but not the other never matches, whatever
      // else agrees.
      if (isLabMin1 != isLabMin2)
        return 0;

      double matchConfTrade = ItemComparison.CompareCatCodes(sumItem1.Cat, sumItem2.Cat);
      // For example, a trade score of 0.5 passes only when allowMatchWhenCatsDontMatch is true; 0
      // fails in all cases.
      if (SysMath.IsZero(matchConfTrade) || 
          (SysMath.CompareDoubles(matchConfTrade, 1) < 0 && !allowMatchWhenCatsDontMatch))
        return 0;

      var confidence = new ConfidenceFactor();
      if (modification)
      {
        double matchConfID = CompareIDs(sumItem1, sumItem2);
        // Same ID and same activity in modification mode is taken as certain, so the weighted
        // tests are skipped and FindMatches stops scanning.
        if (SysMath.CompareDoubles(matchConfID, 1) == 0 &&
            SysMath.CompareDoubles(CompareActivities(act1, act2), 1) == 0)
          return 1;

        confidence.AddWeightedValue(matchConfID, WEIGHT_ID);
      }

      confidence.AddWeightedValue(CompareUnitCodes(sumItem1, sumItem2),                                           WEIGHT_UNIT_CODE_SUCCESS, WEIGHT_UNIT_CODE_FAIL);
      confidence.AddWeightedValue(CompareActivities(act1, act2),                                                  WEIGHT_ACT_SUCCESS,       WEIGHT_ACT_FAIL);
      confidence.AddWeightedValue(matchConfTrade,                                                                 WEIGHT_CAT_SUCCESS,       WEIGHT_CAT_FAIL);
      // The selector test is told whether the item is a labor minimum and whether the trades fully
      // match.
      confidence.AddWeightedValue(ItemComparison.CompareSelCodes(sumItem1.Sel, sumItem2.Sel, isLabMin1, SysMath.CompareDoubles(matchConfTrade, 1) == 0), WEIGHT_SEL_SUCCESS,       WEIGHT_SEL_FAIL);
      confidence.AddWeightedValue(CompareDescriptions(sumItem1, sumItem2),                                        WEIGHT_DESC);
      confidence.AddWeightedValue(CompareQuantities(sumItem1, sumItem2, est1, est2),                              WEIGHT_QTY);
      confidence.AddWeightedValue(CompareUnitPrices(sumItem1, sumItem2, est1.EstData, est2.EstData, act1, act2),  WEIGHT_UNIT_PRICE);

      return confidence.Value;
    }

    private static double CompareIDs([NotNull] SumItemDoc sumItem1, [NotNull] SumItemDoc sumItem2)
    {
      if (sumItem1.ID != sumItem2.ID)
        return 0;

      return 1;
    }

    /// <summary>
    /// Takes the better of both directions, so the score does not depend on which estimate is
    /// first.
    /// </summary>
    private static double CompareActivities([NotNull] string act1, [NotNull] string act2)
    {
      double conf1 = ItemComparison.CompareAct1AgainstAct2(act1, act2);
      double conf2 = ItemComparison.CompareAct1AgainstAct2(act2, act1);
      return Math.Max(conf1, conf2);
    }

    /// <summary>
    /// Descriptions match only if equal after lowercasing with the current culture and removing
    /// spaces; for example "Drywall Patch" equals "drywallpatch". Tabs and other whitespace still
    /// count, and there is no partial score.
    /// </summary>
    private static double CompareDescriptions([NotNull] SumItemDoc sumItem1, [NotNull] SumItemDoc sumItem2)
    {
      string desc1 = sumItem1.Desc.ToLower();
      desc1 = desc1.Replace(" ", "");
      string desc2 = sumItem2.Desc.ToLower();
      desc2 = desc2.Replace(" ", "");

      if (!String.Equals(desc1, desc2))
        return 0;
      
      return 1;
    }

    /// <summary>
    /// Exact, case-sensitive string comparison; two null units count as equal.
    /// </summary>
    private static double CompareUnitCodes([NotNull] SumItemDoc sumItem1, [NotNull] SumItemDoc sumItem2)
    {
      string unittype1 = sumItem1.Unit;
      string unittype2 = sumItem2.Unit;

      if (!String.Equals(unittype1, unittype2))
        return 0;

      return 1;
    }

    private static double CompareUnitPrices([NotNull] SumItemDoc sumItem1,
                                            [NotNull] SumItemDoc sumItem2,
                                            [NotNull] EstData estData1,
                                            [NotNull] EstData estData2,
                                            [NotNull] string act1,
                                            [NotNull] string act2)
    {
      double unitPrice1 = GetSumItemUnitPrice(estData1, sumItem1, act1);
      double unitPrice2 = GetSumItemUnitPrice(estData2, sumItem2, act2);

      return ItemComparison.CompareAmounts(unitPrice1, unitPrice2);
    }

    /// <summary>
    /// Returns 0 when the item has no entry for the activity, so two items both lacking it compare
    /// as equal prices.
    /// </summary>
    private static double GetSumItemUnitPrice([NotNull] EstData estData, [NotNull] SumItemDoc sumItem, [NotNull] string act)
    {
      SumActivityDoc actDoc;
      if (sumItem.SumActivities.Get(act, out actDoc) && actDoc != null)
        return estData.SUM_GetActUnitPrice(actDoc, sumItem.IsCredit);

      return 0;
    }

    private static double CompareQuantities([NotNull] SumItemDoc sumItem1, [NotNull] SumItemDoc sumItem2, [NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2)
    {
      // Quantities come from the estimate wrapper, not from the item document.
      double qty1 = est1.GetSumItemTotalQty(sumItem1.ID);
      double qty2 = est2.GetSumItemTotalQty(sumItem2.ID);

      return ItemComparison.CompareAmounts(qty1, qty2);
    }

    #endregion

    #region Result sum ID matching

    /// <summary>
    /// Gives sumItem1's key its best free est2 key. If a candidate is held at equal or higher
    /// confidence, it is dropped from this item's candidates and the next best is tried. If it is
    /// held at lower confidence, it is taken over and the displaced est1 key is re-matched against
    /// the remaining est2 keys, which may cascade. The loop exits after one assignment or when no
    /// candidates remain.
    /// </summary>
    private static void SetBestMatch([NotNull] LaborMinimumVirtualizor est1, 
                                     [NotNull] LaborMinimumVirtualizor est2, 
                                     [NotNull] SumItemDoc sumItem1,
                                     [NotNull] string act1, 
                                     [NotNull] List<string> sumIDs2, 
                                     bool modification, 
                                     [NotNull] ItemMatchConfidences matches2, 
                                     [NotNull] ItemMatches bestMatches,
                                     [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst,
                                     bool allowMatchWhenCatsDontMatch)
    {
      var key1 = ItemComparison.BuildKey(sumItem1.ID, act1);
      while (key1 != null)
      {
        // Find (this time at the second estimate level) the most confident SumItem to match the given SumItem.
        string key2;
        double conf;
        if (!matches2.FindBestMatch(out key2, out conf) ||
            key2 == null)
          break;

        // An exact match removes the est2 key from the shared list so later est1 keys and
        // re-matches no longer consider it. Lower-confidence matches stay in the list and may
        // still be taken over.
        if (SysMath.CompareDoubles(conf, 1) == 0)
          sumIDs2.Remove(key2);

        double prevConf;
        if (highestConfidenceLevelsForSecondEst.TryGetValue(key2, out prevConf))
        {
          // Ties keep the earlier holder, so the first est1 key in list order wins equal scores.
          if (SysMath.CompareDoubles(prevConf, conf) >= 0)
          {
            matches2.Remove(key2);
            continue;
          }

          string replaced;
          // Looks up which est1 key held key2 before the new mapping is added, so it can be
          // removed afterwards.
          var belrinex1EntryReplaced = bestMatches.FindEst1KeyfromEst2Key(key2, out replaced);
          bestMatches.Add(key1, key2);
          highestConfidenceLevelsForSecondEst[key2] = conf;

          if (belrinex1EntryReplaced && replaced != null)
          {
            // The displaced key loses its match before being re-scored, so it can end up unmatched
            // if nothing else qualifies.
            bestMatches.Remove(replaced);

            // Re-run the confidence test for the replaced entry with the new list of remaining est2 SumItems.
            int id;
            string act;
            ItemComparison.SplitKey(replaced, out id, out act);

            SumItemDoc sumItem;
            // If the displaced item cannot be loaded, it simply stays unmatched.
            if (!est1.Get(id, out sumItem) || sumItem == null || string.IsNullOrEmpty(act))
              break;

            CompareSumItem1AgainstSumItems2(sumItem,
                                            act,
                                            est1,
                                            est2,
                                            sumIDs2,
                                            bestMatches,
                                            highestConfidenceLevelsForSecondEst,
                                            modification,
                                            allowMatchWhenCatsDontMatch);
          }
        }
        else
        {
          bestMatches.Add(key1, key2);
          highestConfidenceLevelsForSecondEst.Add(key2, conf);
        }

        // Reached only after an assignment; the continue above is the only path that tries another
        // candidate.
        break;
      }
    }

    /// <summary>
    /// Turns the matches into results in est1 list order. A matched pair may be preceded or
    /// followed by an est2-only result for the other half of the same est2 item, and a final pass
    /// adds est2 keys never reported. alreadyProcessed2 stops any est2 key from appearing twice.
    /// </summary>
    [NotNull]
    private static SummaryItemComparisonResults CreateSummaryItemResultsFromMatches([NotNull] LaborMinimumVirtualizor est1,
                                                                                    [NotNull] LaborMinimumVirtualizor est2,
                                                                                    [NotNull] List<string> sumIDs1,
                                                                                    [NotNull] List<string> sumIDs2,
                                                                                    [NotNull] ItemMatches matches,
                                                                                    [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst)
    {
      var results = new SummaryItemComparisonResults();
      var alreadyProcessed2 = new SysDictionary<string>();
      var calc1 = new ProjExtendedPriceCalculator(est1.EstData);
      var calc2 = new ProjExtendedPriceCalculator(est2.EstData);

      string matchingKey2;
      foreach (string key1 in sumIDs1)
      {
        if (key1 == null) continue;

        // No entry in the match map means the est1 item is reported alone, as present only in
        // est1.
        if (!matches.TryGetValue(key1, out matchingKey2) || matchingKey2 == null)
          results.Add(CreateNonMatchedSumItemResult(key1, true, est1, calc1));
        else
        {
          double conf;
          // A match below DISCARD_MATCH_BELOW_CONFIDENCE is treated as no match. Its est2 key is
          // not marked processed, so the final pass reports it as est2-only.
          if (highestConfidenceLevelsForSecondEst.TryGetValue(matchingKey2, out conf) && SysMath.CompareDoubles(DISCARD_MATCH_BELOW_CONFIDENCE, conf) > 0)
          {
            results.Add(CreateNonMatchedSumItemResult(key1, true, est1, calc1));
            continue;
          }

          int id1, id2;
          string act1, act2;
          ItemComparison.SplitKey(key1, out id1, out act1);
          ItemComparison.SplitKey(matchingKey2, out id2, out act2);

          // If we matched from Sum2+ (Install),
          // we know this SumItem doesn't match anything remove on est 1, so add a Removal-only SumResult.
          if (act2 == ItemComparison.ACT_INSTALL_NEW)
          {
            string replaced;
            // When est1 matched the install half of an est2 item, the remove half of that same
            // item is reported on its own, ahead of the pair. This happens only if it is listed,
            // unmatched and not yet reported.
            var sumKey = ItemComparison.BuildKey(id2, ItemComparison.ACT_REMOVE_OLD);
            if (sumKey != null &&
                !alreadyProcessed2.Contains(sumKey) &&
                !matches.FindEst1KeyfromEst2Key(sumKey, out replaced) &&
                sumIDs2.Contains(sumKey))
            {
              results.Add(CreateNonMatchedSumItemResult(sumKey, false, est2, calc2));
              alreadyProcessed2.Add(sumKey);
            }
          }

          SumItemDoc item1, item2;
          // The return values are ignored; a failed lookup leaves the item null, which the checks
          // below handle.
          est1.Get(id1, out item1);
          est2.Get(id2, out item2);

          var result = new SummaryItemComparisonResult { SumItemID1 = id1, SumItemID2 = id2 };
          // Variable differences are filled only when both items load and both activities are
          // known.
          if (item1 != null && item2 != null && !string.IsNullOrEmpty(act1) && !string.IsNullOrEmpty(act2))
            SetVariableDifferences(item1, act1, item2, act2, result, est1, est2);

          // Sometimes, removed items come without the add (shouldn't happen).
          if (!String.IsNullOrEmpty(act1) && !String.IsNullOrEmpty(act2))
          {
            result.Act1 = act1;
            result.Act2 = act2;
            // Totals are set per side; SetItemAmount leaves a total unset when its item failed to
            // load.
            SetItemAmount(item1, act1, est1, calc1, result, true);
            SetItemAmount(item2, act2, est2, calc2, result, false);
          }

          results.Add(result);
          // Marks the matched est2 key so neither the companion checks nor the final pass report
          // it again.
          alreadyProcessed2.Add(matchingKey2);

          // If we matched from Sum1- (Remove, or, Sum1&), 
          // we know this one doesn't match anything in install on est 2, so add an Install-only SumResult.
          if (act2 == ItemComparison.ACT_REMOVE_OLD)
          {
            string replaced;
            // Mirror of the install case: after a match on the remove half, the install half of
            // the same est2 item is reported on its own, if it is listed and unused.
            var sumKey = ItemComparison.BuildKey(id2, ItemComparison.ACT_INSTALL_NEW);
            if (sumKey != null &&
                !alreadyProcessed2.Contains(sumKey) &&
                !matches.FindEst1KeyfromEst2Key(sumKey, out replaced) &&
                sumIDs2.Contains(sumKey))
            {
              results.Add(CreateNonMatchedSumItemResult(sumKey, false, est2, calc2));
              alreadyProcessed2.Add(sumKey);
            }
          }
        }
      }

      // Create SummarItemResults for still-unprocessed SummaryItems
      CreateSummaryItemResultsFromNonMatches(sumIDs2, alreadyProcessed2, est2, calc2, false, ref results);

      return results;
    }

    /// <summary>
    /// Adds a one-sided result for every non-null key not yet in the processed set. It is called
    /// only for est2 keys, after all est1 keys are done.
    /// </summary>
    private static void CreateSummaryItemResultsFromNonMatches([NotNull] List<string> sumIDs,
                                                               [NotNull] SysDictionary<string> items2AlreadyProcessed,
                                                               [NotNull] LaborMinimumVirtualizor virtualizor,
                                                               [NotNull] ProjExtendedPriceCalculator pepc,
                                                               bool isFirstEstimate,
                                                               [NotNull] ref SummaryItemComparisonResults sumResults)
    {
      foreach (string sumKey in sumIDs)
      {
        if (sumKey == null || items2AlreadyProcessed.Contains(sumKey)) continue;

        sumResults.Add(CreateNonMatchedSumItemResult(sumKey, isFirstEstimate, virtualizor, pepc));
      }
    }

    /// <summary>
    /// Creates a SummaryItemComparisonResult based on an unmatched SummaryItem.
    /// </summary>
    /// <param name="sumKey">The key of the unmatched SummaryItem.</param>
    /// <param name="isFirstEstimate">If true, the item belongs to Est 1, otherwise to Est 2.</param>
    [NotNull]
    private static SummaryItemComparisonResult CreateNonMatchedSumItemResult([NotNull] string sumKey, bool isFirstEstimate, [NotNull] LaborMinimumVirtualizor virtualizor, [NotNull] ProjExtendedPriceCalculator pepc)
    {
      // Builds a result with one side filled, for an item that has no counterpart in the other
      // estimate.
      int id;
      string act;
      ItemComparison.SplitKey(sumKey, out id, out act);

      var result = new SummaryItemComparisonResult();
      double labHours = 0;
      SumItemDoc sum;
      // If the item cannot be loaded or the activity is empty, the result still gets the ID,
      // activity and quantity, but no total, and labor hours stay 0.
      if (virtualizor.Get(id, out sum) && !string.IsNullOrEmpty(act))
      {
        SetItemAmount(sum, act, virtualizor, pepc, result, isFirstEstimate);
        if (sum != null)
        {
          int labMin = 0;
          // Labor hours are rounded to two decimals; the labor minimum amount returned here is not
          // used.
          labHours = SysMath.Round(virtualizor.EstData.SUM_GetLaborHours(sum, act, null, true, out labMin), 2);
        }
      }

      if (isFirstEstimate)
      {
        result.SumItemID1 = id;
        result.Act1 = act;
        result.Quantity1 = virtualizor.GetSumItemTotalQty(id);
        result.LaborHours1 = labHours;
      }
      else
      {
        result.SumItemID2 = id;
        result.Act2 = act;
        result.Quantity2 = virtualizor.GetSumItemTotalQty(id);
        result.LaborHours2 = labHours;
      }


      // A one-sided result has nothing to compare against, so these flags are set to differ.
      // DescDiffers is left unset.
      result.UnitCodeDiffers  = true;
      result.SelDiffers       = true;
      result.UnitPriceDiffers = true;

      return result;
    }

    /// <summary>
    /// Fills the difference flags, quantities and labor hours for a matched pair. The flags are
    /// strict yes/no checks, separate from the weighted scoring that chose the pair.
    /// </summary>
    private static void SetVariableDifferences([NotNull] SumItemDoc sumItem1,
                                               [NotNull] string act1,
                                               [NotNull] SumItemDoc sumItem2,
                                               [NotNull] string act2,
                                               [NotNull] SummaryItemComparisonResult result,
                                               [NotNull] LaborMinimumVirtualizor est1,
                                               [NotNull] LaborMinimumVirtualizor est2)
    {
      // Turns the 0/1 unit and description scores into flags: a score of 0 means they differ.
      result.UnitCodeDiffers = SysMath.CompareDoubles(CompareUnitCodes(sumItem1, sumItem2), 0) == 0;
      // Uses direct inequality, not CompareSelCodes, so a selector that scored as a partial match
      // during matching is still reported as different.
      result.SelDiffers      = sumItem1.Sel != sumItem2.Sel;
      result.DescDiffers     = SysMath.CompareDoubles(CompareDescriptions(sumItem1, sumItem2), 0) == 0;

      double unitPrice1 = GetSumItemUnitPrice(est1.EstData, sumItem1, act1);
      double unitPrice2 = GetSumItemUnitPrice(est2.EstData, sumItem2, act2);
      // Prices are compared with SysMath.CompareDoubles here, not with the CompareAmounts scoring
      // used while matching.
      result.UnitPriceDiffers = !(SysMath.CompareDoubles(unitPrice1, unitPrice2) == 0);

      result.Quantity1 = est1.GetSumItemTotalQty(sumItem1.ID);
      result.Quantity2 = est2.GetSumItemTotalQty(sumItem2.ID);

      int minutesIgnored;
      result.LaborHours1 = SysMath.Round(est1.EstData.SUM_GetLaborHours(sumItem1, act1, null, true, out minutesIgnored), 2);
      result.LaborHours2 = SysMath.Round(est2.EstData.SUM_GetLaborHours(sumItem2, act2, null, true, out minutesIgnored), 2);
    }
    
    /// <summary>
    /// Writes the extended total price for one side, rounded to two decimals; a null item leaves
    /// the total untouched.
    /// </summary>
    private static void SetItemAmount([CanBeNull] SumItemDoc sumItem,
                                      [NotNull] string act,
                                      [NotNull] LaborMinimumVirtualizor virtualizor,
                                      [NotNull] ProjExtendedPriceCalculator pepc,
                                      [NotNull] SummaryItemComparisonResult result,
                                      bool isFirstEstimate)
    {
      if (sumItem == null) 
        return;

      double comparedTotal = SysMath.Round(virtualizor.SUM_GetExtendedPriceData(sumItem.ID, pepc, act, null, true).TotalPrice, 2);
      if (isFirstEstimate)
      {
        result.Total1 = comparedTotal;
        return;
      }

      result.Total2 = comparedTotal;
    }

    #endregion
    #endregion
  }
}
