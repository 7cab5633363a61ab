/*
 * Returns accumulated project amounts for an estimate, reusing a result cached on the estimate
 * data when the ignore flags equal one of six known values. Each of those values has its own cache
 * slot in EstimateAmounts and its own stale flag on EstDataBase. The flag is read to decide
 * whether the cached value can be reused, and it is reset after a fresh accumulation. Any other
 * flag value is accumulated anew on every call and is never cached.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Accumulation
{
    public static class ProjAccumUtils
    {
        /// <summary>
        /// These combinations are constants so they can serve as case labels below; only an exact
        /// match of the whole flag value selects their cache slot.
        /// </summary>
        private const ProjAmountsIgnore IGNORE_MIL_CAT_PHASE_CAT_TAM = ProjAmountsIgnore.IgnoreMILCategoryTotals 
                                                                     | ProjAmountsIgnore.IgnorePhaseTotals
                                                                     | ProjAmountsIgnore.IgnoreCatTimeAndMaterial;
        private const ProjAmountsIgnore IGNORE_PHASE_SUM_CAT_TAM = ProjAmountsIgnore.IgnoreSummaryItemTotals 
                                                                 | ProjAmountsIgnore.IgnorePhaseTotals 
                                                                 | ProjAmountsIgnore.IgnoreCatTimeAndMaterial;

        /// <summary>
        /// Makes sure the slot exists, then recomputes when the slot holds no ProjAmounts or the
        /// estimate reports it out of date. The stale flag is reset only after Accumulate returns,
        /// so if accumulation throws, both the flag and the old cached value stay as they were.
        /// </summary>
        private static void CalculateAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, ProjAmountsIgnore ignoreFlags, EstimateAmountsType amtsType, out ProjAmounts projAmts)
        {
            CachedEstimateAmounts cachedAmounts = estData.EstimateAmounts;
            if (!cachedAmounts.ContainsKey(amtsType))
                cachedAmounts.Add(amtsType, null);
            // as yields null for a slot holding any other type, which also forces a recompute.
            projAmts = cachedAmounts[amtsType] as ProjAmounts;
            var mustUpdateAmounts = projAmts == null || ProjAmountsNeedsToBeUpdated(estData, amtsType);
            if (mustUpdateAmounts)
            {
                AccumulateProjAmounts(estData, generalDataProvider, companyType, ignoreFlags, out projAmts);
                ResetWhenLastAccumulated(estData, amtsType);
                cachedAmounts[amtsType] = null;
                cachedAmounts[amtsType] = projAmts;
            }
        }

        /// <summary>
        /// Maps each cache slot to the estimate's own stale flag; an unrecognised slot is treated
        /// as current.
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
                default:
                    return false;
            }
        }

        /// <summary>
        /// Clears the stale flag for the slot that was just refreshed; an unrecognised slot does
        /// nothing.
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
        /// Builds a new ProjAmounts and runs Accumulate without reading or writing any cache slot.
        /// </summary>
        private static void AccumulateProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
        {
            projAmts = new ProjAmounts(estData, generalDataProvider, companyType, ignoreFlags);
            projAmts.Accumulate();
        }

        /// <summary>
        /// Public entry point; the caller receives either a cached or a freshly accumulated result
        /// and cannot tell which.
        /// </summary>
        public static void CalculateProjAmounts(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
        {
            GetCachedProjAmtsIfPossible(estData, generalDataProvider, companyType, ignoreFlags, out projAmts);
        }

        private static void GetCachedProjAmtsIfPossible(EstDataBase estData, IGeneralDataProvider generalDataProvider, CompanyTypeEnum companyType, ProjAmountsIgnore ignoreFlags, out ProjAmounts projAmts)
        {
            // The switch compares the full flag value, so any value not equal to one of the six
            // labels falls to default and is rebuilt on each call without being cached.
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
                case IGNORE_MIL_CAT_PHASE_CAT_TAM:
                    CalculateAmounts(estData, generalDataProvider, companyType, IGNORE_MIL_CAT_PHASE_CAT_TAM, EstimateAmountsType.MILCatPhaseCatTAM, out projAmts);
                    break;
                case IGNORE_PHASE_SUM_CAT_TAM:
                    CalculateAmounts(estData, generalDataProvider, companyType, IGNORE_PHASE_SUM_CAT_TAM, EstimateAmountsType.PhaseSumCatTAM, out projAmts);
                    break;
                default:
                    AccumulateProjAmounts(estData, generalDataProvider, companyType, ignoreFlags, out projAmts);
                    break;
            }
        }
    }
}
