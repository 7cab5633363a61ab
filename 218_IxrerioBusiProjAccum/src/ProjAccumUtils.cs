using System;
using Core.Data;
using Core.Sys;

using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Busi.ProjAccum
{
  /// <summary>
  /// Project Accumulation Utilities.
  /// There are various ways to exclude items from the accumulations.
  /// Some of this code should not be considered thread-safe.
  /// </summary>
  public static class ProjAccumUtils
  {
    private const ProjAmountsIgnore IGNORE_MIL_CAT_PHASE_CAT_TAM = ProjAmountsIgnore.IgnorePhaseTotals |
                                                                  ProjAmountsIgnore.IgnoreMILCategoryTotals |
                                                                  ProjAmountsIgnore.IgnoreCatTimeAndMaterial;
    private const ProjAmountsIgnore IGNORE_PHASE_SUM_CAT_TAM = ProjAmountsIgnore.IgnorePhaseTotals |
                                                               ProjAmountsIgnore.IgnoreSummaryItemTotals |
                                                               ProjAmountsIgnore.IgnoreCatTimeAndMaterial;

    /// <summary>
    /// Returns the cached totals for the type, rebuilding them when none are cached or the estimate
    /// has flagged that type stale.
    /// </summary>
    private static void CalculateAmounts([NotNull] EstData estData, 
                                        ProjAmountsIgnore ignoreFlags, EstimateAmountsType amtsType, out ProjAmounts projAmts)
    {
      CachedEstimateAmounts amounts = estData.EstimateAmounts;

      //Ensure the dictionary contains a key for this type.
      if (!amounts.ContainsKey(amtsType))
      {
        // The null placeholder lets the indexer read below work without a missing-key exception.
        amounts.Add(amtsType, null);
      }

      projAmts = amounts[amtsType] as ProjAmounts;
      if (projAmts == null || ProjAmountsNeedsToBeUpdated(estData, amtsType))
      {
        AccumulateProjAmounts(estData, ignoreFlags, out projAmts);
        // The stale flag is cleared before the rebuilt totals are stored; both must happen, or
        // every call rebuilds.
        ResetWhenLastAccumulated(estData, amtsType);
        amounts[amtsType] = projAmts;
      }
    }

    private static bool ProjAmountsNeedsToBeUpdated([NotNull] EstData estData, EstimateAmountsType amtsType)
    {
      switch (amtsType)
      {
        case EstimateAmountsType.None:
          return estData.UpdateWhenLastAccumulated_IgnoreNone;

        case EstimateAmountsType.All:
          return estData.UpdateWhenLastAccumulated_IgnoreAll;

        case EstimateAmountsType.AllExceptCompQty:
          return estData.UpdateWhenLastAccumulated_IgnoreAllExceptCompQty;
          
        case EstimateAmountsType.CatTAM:
          return estData.UpdateWhenLastAccumulated_IgnoreCatTAM;

        case EstimateAmountsType.MILCatPhaseCatTAM:
          return estData.UpdateWhenLastAccumulated_IgnoreMILCatPhaseCatTAM;
          
        case EstimateAmountsType.PhaseSumCatTAM:
          return estData.UpdateWhenLastAccumulated_IgnorePhaseSumCatTAM;
          
        // Types with no stale flag never force a rebuild once cached.
        default:
          return false;
      }
    }

    private static void ResetWhenLastAccumulated([NotNull] EstData estData, EstimateAmountsType amtsType)
    {
      switch (amtsType)
      {
        case EstimateAmountsType.None:
          estData.ResetWhenLastAccumulated_IgnoreNone();
          break;

        case EstimateAmountsType.All:
          estData.ResetWhenLastAccumulated_IgnoreAll();
          break;

        case EstimateAmountsType.AllExceptCompQty:
          estData.ResetWhenLastAccumulated_IgnoreAllExceptCompQty();
          break;

        case EstimateAmountsType.CatTAM:
          estData.ResetWhenLastAccumulated_IgnoreCatTAM();
          break;

        case EstimateAmountsType.MILCatPhaseCatTAM:
          estData.ResetWhenLastAccumulated_IgnoreMILCatPhaseCatTAM();
          break;

        case EstimateAmountsType.PhaseSumCatTAM:
          estData.ResetWhenLastAccumulated_IgnorePhaseSumCatTAM();
          break;

        default:
          break;
      }
    }

    private static void AccumulateProjAmounts([NotNull] EstData estData, ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
    {
      projAmts = new ProjAmounts(estData, ignoreFlags);
      projAmts.Accumulate();
    }

    /// <summary>
    /// Calculates ProjAmounts using the passed in ProjAmountsIgnore flags.
    /// </summary>
    /// <param name="ignoreFlags">Flags used to exclude items included in general accumulations</param>
    /// <param name="projAmts">A ProjAmounts object containing accumulated totals.</param>
    /// <remarks>
    /// This method may return a cached version of the requested accumulations.
    /// The way that modifications made to the estData it is initialized with are accounted for, is by
    /// resetting branches of the cache when the appropriate method on the estData is used.
    /// When ProjAmounts are calculated, and the 'UpdateWhenLastAccumulated' corresponding to the
    /// enum value is true, accumulations will occur, and the associated cache entry will then be 
    /// updated to the newly calculated ProjAmounts.  Otherwise, the cached version will be returned.
    /// </remarks>
    public static void CalculateProjAmounts([NotNull] EstData estData, ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
    {
      GetCachedProjAmtsIfPossible(estData, ignoreFlags, out projAmts);
    }

    /// <summary>
    /// Attempts to get the cached ProjAmounts for the input ProjAmountsIgnore flags.
    /// </summary>
    private static void GetCachedProjAmtsIfPossible([NotNull] EstData estData, ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
    {
      // Only these exact flag combinations are cached. Any other mix is accumulated fresh on every
      // call and never stored.
      switch (ignoreFlags)
      {
        case ProjAmountsIgnore.IgnoreNone:
          CalculateAmounts(estData, ProjAmountsIgnore.IgnoreNone, EstimateAmountsType.None, out projAmts);
          break;
        
        case ProjAmountsIgnore.IgnoreCatTimeAndMaterial:
          CalculateAmounts(estData, ProjAmountsIgnore.IgnoreCatTimeAndMaterial, EstimateAmountsType.CatTAM, out projAmts);
          break;
          
        case ProjAmountsIgnore.IgnoreAll:
          CalculateAmounts(estData, ProjAmountsIgnore.IgnoreAll, EstimateAmountsType.All, out projAmts);
          break;

        case ProjAmountsIgnore.IgnoreAllExceptCompQty:
          CalculateAmounts(estData, ProjAmountsIgnore.IgnoreAllExceptCompQty, EstimateAmountsType.AllExceptCompQty, out projAmts);
          break;
          
        // Combined-flag constants let these composite masks match as single switch cases.
        case IGNORE_MIL_CAT_PHASE_CAT_TAM:
          CalculateAmounts(estData, IGNORE_MIL_CAT_PHASE_CAT_TAM, EstimateAmountsType.MILCatPhaseCatTAM, out projAmts);
          break;
          
        case IGNORE_PHASE_SUM_CAT_TAM:
          CalculateAmounts(estData, IGNORE_PHASE_SUM_CAT_TAM, EstimateAmountsType.PhaseSumCatTAM, out projAmts);
          break;
          
        default:
          AccumulateProjAmounts(estData, ignoreFlags, out projAmts);
          break;
      }
    }
  }
}
