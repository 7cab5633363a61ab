/*
 * Returns accumulated project amounts for an estimate, reusing a per-estimate cache where it can.
 * The public entry delegates to a dispatcher that maps six exact ignore-flag combinations to a
 * cache slot in estData.EstimateAmounts. Any other combination is accumulated fresh and never
 * stored. For a cached slot, a stored result is reused unless the estimate's matching update flag
 * is set. After a recalculation that flag is reset, so the next call with the same flags reuses
 * the stored result until something sets the flag again.
 */
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Accumulation
{
    public static class ProjAccumUtils
    {
        /// <summary>
        /// Looks up or rebuilds the ProjAmounts for one cache slot and writes the result back into
        /// the estimate's shared dictionary, so later calls with the same amtsType can reuse it.
        /// </summary>
        private static void CalculateAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType,
            ProjAmountsIgnore ignoreFlags, EstimateAmountsType amtsType, out ProjAmounts projAmts)
        {
            var cachedEstimateAmounts = estData.EstimateAmounts;

            // Adds a null entry for a first-seen slot, so the indexer below finds the key and the
            // null result forces an accumulation.
            if (!cachedEstimateAmounts.ContainsKey(amtsType))
            {
                cachedEstimateAmounts.Add(amtsType, null);
            }

            // The 'as' cast gives null for an entry that is not a ProjAmounts, which is then
            // treated like an empty slot and rebuilt.
            projAmts = cachedEstimateAmounts[amtsType] as ProjAmounts;

            if (projAmts == null || ProjAmountsNeedsToBeUpdated(estData, amtsType))
            {
                AccumulateProjAmounts(estData, generalDataProvider, companyType, ignoreFlags, out projAmts);

                // Reset comes after accumulation: if Accumulate throws, the update flag stays set
                // and the cache is left unchanged, so the next call tries again.
                ResetWhenLastAccumulated(estData, amtsType);

                cachedEstimateAmounts[amtsType] = null;
                cachedEstimateAmounts[amtsType] = projAmts;
            }
        }

        /// <summary>
        /// Reads the estimate's update flag for the given slot; a type not listed here returns
        /// false, so a stored non-null result for it would never be refreshed.
        /// </summary>
        private static bool ProjAmountsNeedsToBeUpdated(EstDataBase estData, EstimateAmountsType amtsType)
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
            }

            return false;
        }

        /// <summary>
        /// Clears the update flag for the slot just rebuilt; a type not listed here is left
        /// untouched.
        /// </summary>
        private static void ResetWhenLastAccumulated(EstDataBase estData, EstimateAmountsType amtsType)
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
            }
        }

        /// <summary>
        /// Always builds a new ProjAmounts, passing null as its last constructor argument, and
        /// accumulates it at once; the cache is not read or written here.
        /// </summary>
        private static void AccumulateProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType,
            ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
        {
            projAmts = new ProjAmounts(estData, generalDataProvider, companyType, ignoreFlags, null);

            projAmts.Accumulate();
        }

        /// <summary>
        /// Public entry; callers choose the slot only through ignoreFlags.
        /// </summary>
        public static void CalculateProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType,
            ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
        {
            GetCachedProjAmtsIfPossible(estData, generalDataProvider, companyType, ignoreFlags, out projAmts);
        }

        private static void GetCachedProjAmtsIfPossible(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType,
            ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
        {
            // The switch matches the whole flag value exactly, not individual bits, so IgnoreAll
            // plus any extra flag is not a listed case and takes the uncached default path.
            switch (ignoreFlags)
            {
                case ProjAmountsIgnore.IgnoreNone:
                    CalculateAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnoreNone, EstimateAmountsType.None, out projAmts);
                    break;
                case ProjAmountsIgnore.IgnoreAll:
                    CalculateAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnoreAll, EstimateAmountsType.All, out projAmts);
                    break;
                case ProjAmountsIgnore.IgnoreAllExceptCompQty:
                    CalculateAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnoreAllExceptCompQty, EstimateAmountsType.AllExceptCompQty, out projAmts);
                    break;
                case ProjAmountsIgnore.IgnoreCatTimeAndMaterial:
                    CalculateAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnoreCatTimeAndMaterial, EstimateAmountsType.CatTAM, out projAmts);
                    break;
                // Only this exact three-flag combination uses the MILCatPhaseCatTAM slot;
                // IgnorePhaseTotals with IgnoreCatTimeAndMaterial alone goes to the default.
                case ProjAmountsIgnore.IgnorePhaseTotals | ProjAmountsIgnore.IgnoreMILCategoryTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial:
                    CalculateAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnorePhaseTotals | ProjAmountsIgnore.IgnoreMILCategoryTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial, EstimateAmountsType.MILCatPhaseCatTAM, out projAmts);
                    break;
                case ProjAmountsIgnore.IgnorePhaseTotals | ProjAmountsIgnore.IgnoreSummaryItemTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial:
                    CalculateAmounts(estData, generalDataProvider, companyType, ProjAmountsIgnore.IgnorePhaseTotals | ProjAmountsIgnore.IgnoreSummaryItemTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial, EstimateAmountsType.PhaseSumCatTAM, out projAmts);
                    break;
                // Combinations without a slot are recalculated on every call; the result is
                // returned but not stored.
                default:
                    AccumulateProjAmounts(estData, generalDataProvider, companyType, ignoreFlags, out projAmts);
                    break;
            }
        }
    }
}
