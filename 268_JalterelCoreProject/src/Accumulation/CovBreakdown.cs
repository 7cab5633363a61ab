using System;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;
namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// For dealing with the overall coverages (and sublimits) encompassing an estimate as well as the items within it.
    /// </summary>
    public class CovBreakdown
    {

        /// <summary>
        /// ACV sums take one of the depreciation getters below, either total, recoverable or
        /// non-recoverable.
        /// </summary>
        private delegate ExtendedPriceData ExtPriceGetDeprecMethod(
                        CoverageAndSublimitCollection coveragesAndSublimits);

        /// <summary>
        /// Create a new, empty instance of the CovBreakdown class
        /// </summary>
        public CovBreakdown(EstDataBase estData)
        {
            ExtPrice = new ProjExtendedPriceData();
            EstData = estData;
        }

        /// <summary>
        /// Create a new instance of the CovBreakdown class, then initialize it 
        /// from another instance
        /// </summary>
        /// <param name="peer">The instance to initialize from</param>
        public CovBreakdown(CovBreakdown peer)
        {
            // The copy does not share the peer's extended-price data or coverage list, because
            // Assign builds new instances of both.
            Assign(peer);
            EstData = peer.EstData;
        }

        /// <summary>
        /// Initialize this instance from another 
        /// instance
        /// </summary>
        /// <param name="peer">The instance to initialize from</param>
        public void Assign(CovBreakdown peer)
        {
            ExtPrice = new ProjExtendedPriceData(peer.ExtPrice);
            _covInfoList = new CovInfoList(peer._covInfoList);
            EstData = peer.EstData;
        }

        /// <summary>
        /// Add a CovBreakdown instance to this one.
        /// </summary>
        /// <param name="peer">The instance to Add to ourself.</param>
        public void Add(CovBreakdown peer)
        {
            // Add in the Transfer extended price data.
            ExtPrice += peer.ExtPrice;

            // Add in the extended division data for each coverage.
            _covInfoList.Add(peer._covInfoList);
        }

        /// <summary>
        /// Subtract a CovBreakdown instance from this one.
        /// </summary>
        /// <param name="peer">The instance to subtract from ourself.</param>
        public void Subtract(CovBreakdown peer)
        {
            // Subtract in the Transfer extended price data.
            ExtPrice -= peer.ExtPrice;

            // Subtract in the extended division data for each coverage.
            _covInfoList.Subtract(peer._covInfoList);
        }


        public ProjExtendedPriceData ExtPrice { get; private set; }

        public EstDataBase EstData { get; private set; }

        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            // Load the extended price for the current item.
            ICoverageDoc coverage;
            // When the coverage cannot be found, a factor of 100 is used.
            var found = itemFillParams.Settings.EstData.Estimate.Get(itemFillParams._trItem.KnownCoverageID, out coverage);

            if (!ExtPrice.GetFromTransferItem(itemFillParams.Settings.ExtPriceCalc, itemFillParams._trContainer,
                itemFillParams._actCode, out var errDescr, found ? coverage.Factor : 100))
            {
                // A failure to read the item's extended price stops the whole fill by throwing
                // with the reported description.
                throw new Exception(errDescr);
            }

            // Get the ids the CovInfoList is keyed on.
            EstData.ResolveCoverageIDs(itemFillParams._trItem, false, out var knownCovID, out var covID);

            // Object a little? This seems like arbitrary duties for our CoverageBreakdown classes.
            _covInfoList.GetByCovID(knownCovID).FillFromExtDiv(itemFillParams, ExtPrice.GetQty());
        }


        private CovInfoList _covInfoList = new CovInfoList();


        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            switch (cValues.vType)
            {
                // ACV values are RCV minus the chosen depreciation. A missing item gives null, and
                // missing depreciation gives the item unchanged.
                case ValueType.RCV:
                    return ExtPrice.GetItem(cValues.CoveragesAndSublimits);

                case ValueType.ACV:
                    {
                        ExtendedPriceData item = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
                        if (item == null)
                            return null;

                        ExtendedPriceData deprec = ExtPrice.GetDeprec(cValues.CoveragesAndSublimits);
                        if (deprec == null)
                            return item;

                        return item - deprec;
                    }

                case ValueType.ACVOnlySubtractRecoverable:
                    {
                        ExtendedPriceData item = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
                        if (item == null)
                            return null;

                        ExtendedPriceData recDeprec = ExtPrice.GetRecDeprec(cValues.CoveragesAndSublimits);
                        if (recDeprec == null)
                            return item;

                        return item - recDeprec;
                    }

                case ValueType.ACVOnlySubtractNonRecoverable:
                    {
                        ExtendedPriceData item = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
                        if (item == null)
                            return null;

                        ExtendedPriceData nonRecDeprec = ExtPrice.GetNonRecDeprec(cValues.CoveragesAndSublimits);
                        if (nonRecDeprec == null)
                            return item;

                        return item - nonRecDeprec;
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

                case ValueType.Factored:
                    return ExtPrice.GetFactoredItem(cValues.CoveragesAndSublimits);

                case ValueType.FactorDeduction:
                    return GetFactoredDeductionExtendedPriceData(cValues.CoveragesAndSublimits);

                default:
                    return null;
            }
        }


        /// <summary>
        /// The deduction is the unfactored item minus the factored item. It is null if either one
        /// is missing.
        /// </summary>
        private ExtendedPriceData GetFactoredDeductionExtendedPriceData(CoverageAndSublimitCollection coveragesAndSublimits)
        {
            var item = ExtPrice.GetItem(coveragesAndSublimits);
            if (item == null)
                return null;

            var factoredItem = ExtPrice.GetFactoredItem(coveragesAndSublimits);
            if (factoredItem == null)
                return null;

            return item - factoredItem;
        }


        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            switch (cValues.vType)
            {
                case ValueType.Qty:
                    // All other values are monetary, so they require some extra calculations done.
                    return ExtPrice.GetQty(cValues.CoverageIDs);

                case ValueType.SalvageInsured:
                    return ExtPrice.GetSalvage(cValues.CoverageIDs, SalvageType.Insured);

                case ValueType.SalvageSalvor:
                    return ExtPrice.GetSalvage(cValues.CoverageIDs, SalvageType.Salvor);

                case ValueType.Salvage:
                    return ExtPrice.GetSalvageTotal(cValues.CoverageIDs);

                case ValueType.ACV:
                    // Unless rounding of the pieces is requested, ACV comes from the unrounded
                    // item minus depreciation data instead of from the rounded Acv calculation.
                    if (!cValues.roundPiecesInAcvCalculation) // Unrounded by default.
                        return CalculateSumAmount(cValues); // It's not consistent that it's unrounded.
                    return CalculateAcvSum(cValues, ExtPrice.GetDeprec);

                case ValueType.ACVOnlySubtractRecoverable:
                    if (!cValues.roundPiecesInAcvCalculation) // Unrounded by default.
                        return CalculateSumAmount(cValues); // It's not consistent that it's unrounded.
                    return CalculateAcvSum(cValues, ExtPrice.GetRecDeprec);

                case ValueType.ACVOnlySubtractNonRecoverable:
                    if (!cValues.roundPiecesInAcvCalculation) // Unrounded by default.
                        return CalculateSumAmount(cValues); // It's not consistent that it's unrounded.
                    return CalculateAcvSum(cValues, ExtPrice.GetNonRecDeprec);

                case ValueType.FactorDeduction:
                    return CalculateFactorDeductionSum(cValues);

                default:
                    return CalculateSumAmount(cValues);
            }
        }


        private double CalculateSumAmount(ActBDCalcSumValues cValues)
        {
            var extPriceData = GetExtPriceData(cValues);
            if (extPriceData != null)
                return ProjAmounts.GetExtPricePiece(extPriceData, cValues);  // Pull out the one we want.
            return 0.0;
        }


        private double CalculateFactorDeductionSum(ActBDCalcSumValues cValues)
        {
            // Get the unfactored extended price
            var eP = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
            if (eP == null)
                return 0.0;
            double finalAmt = ProjAmounts.GetExtPricePiece(eP, cValues);

            // Get the percentage that's being factored out.
            var factoredEP = ExtPrice.GetFactoredItem(cValues.CoveragesAndSublimits);
            // With no factored data the deduction counts as 0, not the full amount.
            if (factoredEP != null)
                return Pricelist.Calculations.Calculate.CoverageFactorDeduction(finalAmt, ProjAmounts.GetExtPricePiece(factoredEP, cValues));

            return 0.0;
        }


        private double CalculateAcvSum(ActBDCalcSumValues cValues, ExtPriceGetDeprecMethod getDeprecMethod)
        {
            var item = ExtPrice.GetItem(cValues.CoveragesAndSublimits);
            if (item == null)
                return 0.0;
            double origAmt = ProjAmounts.GetExtPricePiece(item, cValues);  // Pull out the one we want.

            var deprec = getDeprecMethod(cValues.CoveragesAndSublimits);
            if (deprec != null)
                return Pricelist.Calculations.Calculate.Acv(origAmt, ProjAmounts.GetExtPricePiece(deprec, cValues));

            return origAmt;
        }
    }
}
