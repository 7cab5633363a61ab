/*
 * Holds the accumulated extended price data of items together with per-coverage labor component
 * lists. FillFromTransferItem prices one transfer item into ExtPrice and adds its labor components
 * under the coverage the item resolves to. Add and Subtract combine whole breakdowns, and Assign
 * and the copy constructor duplicate the price data and coverage lists. The read methods select
 * amounts by value type and by coverages or sublimits.
 */
using System;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public class CovBreakdown
    {
        /// <summary>
        /// Keyed by coverage ID; lookups through GetByCovID create an empty entry for an ID not
        /// seen before.
        /// </summary>
        private CovInfoList _covInfoList = new CovInfoList();

        //
        // CovBreakdown Maintence methods
        //

        public CovBreakdown(EstDataBase estData)
        {
            ExtPrice = new ProjExtendedPriceData();
            EstData = estData;
        }

        /// <summary>
        /// The price data and coverage lists are copied through new objects, but EstData is shared
        /// with the peer.
        /// </summary>
        public CovBreakdown(CovBreakdown peer)
        {
            Assign(peer);
            EstData = peer.EstData;
        }

        public void Assign(CovBreakdown peer)
        {
            ExtPrice = new ProjExtendedPriceData(peer.ExtPrice);
            _covInfoList = new CovInfoList(peer._covInfoList);
            EstData = peer.EstData;
        }

        /// <summary>
        /// The += on ExtPrice replaces the reference with the operator's result, and coverage
        /// entries are merged by ID.
        /// </summary>
        public void Add(CovBreakdown peer)
        {
            ExtPrice += peer.ExtPrice;
            _covInfoList.Add(peer._covInfoList);
        }

        public void Subtract(CovBreakdown peer)
        {
            ExtPrice -= peer.ExtPrice;
            _covInfoList.Subtract(peer._covInfoList);
        }

        public CovInfo GetCovInfoByID(int covID) => _covInfoList.GetByCovID(covID);

        // ExtendedPriceData
        public ProjExtendedPriceData ExtPrice { get; private set; }

        public EstDataBase EstData { get; private set; }

        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            // An item whose coverage cannot be found is priced at a 100% factor.
            bool hasCoverage = itemFillParams.Settings.EstData.Estimate.Get(itemFillParams._trItem.KnownCoverageID, out ICoverageDoc coverage);

            int coverageFactorPercent = hasCoverage ? coverage.Factor : 100;

            if (!ExtPrice.GetFromTransferItem(itemFillParams.Settings.ExtPriceCalc,
                                              itemFillParams._trContainer,
                                              itemFillParams._actCode,
                                              out string err,
                                              coverageFactorPercent))
            {
                // A failed price fill throws with the message returned by GetFromTransferItem, so
                // no labor components are added for that item.
                throw new Exception(err);
            }

            // The labor quantity comes from ExtPrice after the fill above, so this must run
            // second. The coverage entry is created if missing.
            EstData.ResolveCoverageIDs(itemFillParams._trItem, false, out int covID, out _);
            _covInfoList.GetByCovID(covID).FillFromExtDiv(itemFillParams, ExtPrice.GetQty());
        }

        /// <summary>
        /// A negative doCov gathers the labor components of every coverage in the estimate;
        /// otherwise only the matching coverage is gathered. Because GetCovInfoByID creates
        /// entries, this also leaves an empty entry in _covInfoList for each coverage it visits.
        /// </summary>
        public LaborComponentList GetLabCompList(Settings settings, int doCov)
        {
            LaborComponentList list = new LaborComponentList();
            var estimate = settings.EstData.Estimate;

            SysSortedList<int, CovBaseType> covIDsAndTypes = estimate.GetCoverageIDsAndTypes();
            int listCount = covIDsAndTypes.Count;
            for (int i = 0; i < listCount; i++)
            {
                int covID = covIDsAndTypes.Keys[i];
                if (doCov < 0 || doCov == covID)
                {
                    //
                    // Only accumulate if the item translates to a specific coverage
                    // OR we are to accumulate everything (doCov < 0)
                    //
                    list.Add(GetCovInfoByID(covID).LabCompList);
                }
            }
            return list;
        }

        /// <summary>
        /// The ACV variants subtract all, only recoverable, or only non-recoverable depreciation
        /// from the item data. Missing depreciation leaves the full amount, and missing item data
        /// gives null. Value types not listed return default.
        /// </summary>
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            switch (cValues.vType)
            {
                case ValueType.RCV:
                    return ExtPrice.GetItem(cValues.CoveragesAndSublimits);

                case ValueType.ACV:
                {
                    var exprice = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
                    if (exprice == null)
                    {
                        return null;
                    }

                    var deprec = ExtPrice.GetDeprec(cValues.CoveragesAndSublimits);
                    return deprec != null ? exprice - deprec : exprice;
                }

                case ValueType.ACVOnlySubtractRecoverable:
                {
                    var exprice = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
                    if (exprice == null)
                    {
                        return null;
                    }

                    var deprec = ExtPrice.GetRecDeprec(cValues.CoveragesAndSublimits);
                    return deprec != null ? exprice - deprec : exprice;
                }

                case ValueType.ACVOnlySubtractNonRecoverable:
                {
                    var exprice = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
                    if (exprice == null)
                    {
                        return null;
                    }

                    var deprec = ExtPrice.GetNonRecDeprec(cValues.CoveragesAndSublimits);
                    return deprec != null ? exprice - deprec : exprice;
                }

                case ValueType.Deprec:
                    return ExtPrice.GetDeprec(cValues.CoveragesAndSublimits);

                case ValueType.RecoverableDeprec:
                    return ExtPrice.GetRecDeprec(cValues.CoveragesAndSublimits);

                case ValueType.FactoredRecoverableDeprec:
                    return ExtPrice.GetFactoredRecDeprec(cValues.CoveragesAndSublimits);

                case ValueType.NonRecoverableDeprec:
                    return ExtPrice.GetNonRecDeprec(cValues.CoveragesAndSublimits);

                case ValueType.FactoredNonRecoverableDeprec:
                    return ExtPrice.GetFactoredNonRecDeprec(cValues.CoveragesAndSublimits);

                default:
                    return default;
            }
        }

        /// <summary>
        /// Quantity and salvage are read by coverage IDs. When roundPiecesInAcvCalculation is set,
        /// the ACV variants take the replacement cost and depreciation pieces separately and
        /// combine them with Calculate.Acv at two places. Otherwise they take one piece of the
        /// already subtracted data. All other types read one piece through GetExtPriceData.
        /// </summary>
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            switch (cValues.vType)
            {
                case ValueType.Qty:
                    return ExtPrice.GetQty(cValues.CoverageIDs);

                case ValueType.SalvageInsured:
                    return ExtPrice.GetSalvage(cValues.CoverageIDs, SalvageType.Insured);

                case ValueType.SalvageSalvor:
                    return ExtPrice.GetSalvage(cValues.CoverageIDs, SalvageType.Salvor);

                case ValueType.Salvage:
                    return ExtPrice.GetSalvageTotal(cValues.CoverageIDs);

                case ValueType.ACV:
                    return cValues.roundPiecesInAcvCalculation ? CalculateAcvSum(cValues, ExtPrice.GetDeprec) : CalculateSumAmount(cValues);

                case ValueType.ACVOnlySubtractRecoverable:
                    return cValues.roundPiecesInAcvCalculation ? CalculateAcvSum(cValues, ExtPrice.GetRecDeprec) : CalculateSumAmount(cValues);

                case ValueType.ACVOnlySubtractNonRecoverable:
                    return cValues.roundPiecesInAcvCalculation ? CalculateAcvSum(cValues, ExtPrice.GetNonRecDeprec) : CalculateSumAmount(cValues);

                default:
                    break;
            }

            return CalculateSumAmount(cValues);
        }

        private double CalculateSumAmount(ActBDCalcSumValues cValues)
        {
            var extendedPriceData = GetExtPriceData(cValues);
            return extendedPriceData != null ? ProjAmounts.GetExtPricePiece(extendedPriceData, cValues) : 0.0;
        }

        /// <summary>
        /// Returns 0 when no item data exists for the coverages; with no depreciation data, the
        /// replacement cost piece is returned as is.
        /// </summary>
        private double CalculateAcvSum(ActBDCalcSumValues cValues, ExtPriceGetDeprecMethod getDeprecMethod)
        {
            var exPrice = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
            if (exPrice == null)
            {
                return default;
            }

            double rcv = ProjAmounts.GetExtPricePiece(exPrice, cValues);
            var deprec = getDeprecMethod(cValues.CoveragesAndSublimits);
            return deprec != null ? Calculate.Acv(rcv, ProjAmounts.GetExtPricePiece(deprec, cValues), 2) : rcv;
        }

        /// <summary>
        /// A null coverage list adds every stored entry. Otherwise each listed ID is added, and IDs
        /// not yet present get empty entries created.
        /// </summary>
        public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
        {
            var covIDs = cValues.CoverageIDs;

            if (covIDs == null)
            {
                int count = _covInfoList.Count;
                for (int i = 0; i < count; i++)
                {
                    labCompList.Add(_covInfoList.GetNth(i).LabCompList);
                }
            }
            else
            {
                foreach (int key in covIDs)
                {
                    labCompList.Add(_covInfoList.GetByCovID(key).LabCompList);
                }
            }
        }

        /// <summary>
        /// Matches the depreciation getters of ExtPrice so that CalculateAcvSum can take whichever
        /// depreciation kind a value type needs.
        /// </summary>
        private delegate ExtendedPriceData ExtPriceGetDeprecMethod(CoverageAndSublimitCollection coveragesAndSublimits);
    }
}
