/*
 * Holds one charge's figures, each kept per coverage: the base it is calculated from, the
 * resulting extended amount and a quantity, plus an activity breakdown of the extended amount.
 * Base and quantity grow through the add methods as items and components arrive. Extended amounts
 * and the breakdown are stored through the setters by whatever computes them. BaseAmount and
 * ExtendedAmount total across all coverages.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    public class PermitOrFeeInfo
    {
        // ExtendedAmount and BaseAmount are maintained at the same level of detail
        [NotNull] private ActivityBreakdown _amountBD = new ActivityBreakdown();
        [NotNull] private BreakdownByIdDoubleVal _amountByCov;
        [NotNull] private BreakdownByIdDoubleVal _baseByCov;
        [NotNull] private BreakdownByIdDoubleVal _qty;
        /// <summary>
        /// PermitAndFeeList sets this true for price-list fees and leaves those out of its
        /// per-coverage charge counts.
        /// </summary>
        public bool IsPriceListFee { get; private set; }

        public PermitOrFeeInfo( bool isPriceListFee )
        {
            _amountByCov = new BreakdownByIdDoubleVal();
            _baseByCov = new BreakdownByIdDoubleVal();
            _qty = new BreakdownByIdDoubleVal();
            IsPriceListFee = isPriceListFee;
        }

        /// <summary>
        /// Unlike the other constructor, all breakdowns here come from Assign, which replaces the
        /// field-initialised _amountBD.
        /// </summary>
        public PermitOrFeeInfo( [NotNull] PermitOrFeeInfo peer )
        {
            Assign( peer );
        }

        /// <summary>
        /// Makes deep copies so the two instances don't share breakdowns. IsPriceListFee is
        /// copied from the peer.
        /// </summary>
        public void Assign( [NotNull] PermitOrFeeInfo peer )
        {
            IsPriceListFee = peer.IsPriceListFee;
            _amountBD = new ActivityBreakdown( peer._amountBD );
            _amountByCov = new BreakdownByIdDoubleVal( peer._amountByCov );
            _baseByCov = new BreakdownByIdDoubleVal( peer._baseByCov );
            _qty = new BreakdownByIdDoubleVal( peer._qty );
        }

        public double GetBaseAmountByCoverage( int covID )
        {
            return _baseByCov.GetAmountByID( covID );
        }

        public void SetBaseAmountByCoverage( int covID, double baseAmount )
        {
            _baseByCov.Set( covID, baseAmount );
        }

        /// <summary>
        /// Adds a precomputed amount straight to the coverage's base, with no activity or
        /// price-type filtering.
        /// </summary>
        public void AddRawToBaseAmountByCoverage( int covID, double baseAmount )
        {
            _baseByCov.Add( covID, baseAmount );
        }

        /// <summary>
        /// Passes null in place of an activity code; the PermitsFeesDoc path in PermitAndFeeList
        /// uses this form.
        /// </summary>
        public void AddItemToBaseAmount([NotNull] ActivityBreakdown itemActBD, int covID )
        {
            AddItemActToBaseAmount( itemActBD, null, covID );
        }

        public void AddItemActToBaseAmount([NotNull] ActivityBreakdown itemActBD, string activity, int covID )
        {
            // Sums the breakdown as an RCV subtotal limited to the single coverage, then adds the
            // sum to that coverage's current base. For example, a base of 100 and an item subtotal
            // of 40 leave 140.
            var sumValues = new ActBDCalcSumValues
            {
                act = activity,
                vType = ValueType.RCV,
                epType = ExtPriceType.Subtotal,
                CoveragesAndSublimits = new CoverageAndSublimitCollection( 1 )
            };
            sumValues.CoveragesAndSublimits.Add( covID, null );
            double curBValue = GetBaseAmountByCoverage( covID );
            double baseAmount = itemActBD.CalculateSum( sumValues );
            SetBaseAmountByCoverage( covID, curBValue + baseAmount );
        }

        public double GetExtendedAmountByCoverage( int covID )
        {
            return _amountByCov.GetAmountByID(covID);
        }

        public void SetExtendedAmountByCoverage( int covID, double extAmount )
        {
            _amountByCov.Set( covID, extAmount );
        }

        public double GetQtyByCoverage( int covID )
        {
            return _qty.GetAmountByID( covID );
        }

        public void SetQtyByCoverage( int covID, double qty )
        {
            _qty.Set( covID, qty );
        }

        /// <summary>
        /// Accumulates rather than replaces, unlike SetQtyByCoverage.
        /// </summary>
        public void AddToQuantity( double qty, int covID )
        {
            _qty.Add( covID, qty );
        }

        [NotNull]
        public List<int> GetCoverageIDsWithValue()
        {
            // Walks the extended amounts by index; a coverage with a base or quantity but a zero
            // extended amount is not listed.
            var result = new List<int>();
            int numCovs = _amountByCov.Count;
            for( int i = 0; i < numCovs; i++ )
            {
                double value = _amountByCov.GetNthAmount(i);
                if( !SysMath.IsZero(value) )
                    result.Add( _amountByCov.GetNthID(i) );
            }
            return result;
        }

        public double BaseAmount
        {
            get { return _baseByCov.GetTotal(); }
        }

        public double ExtendedAmount
        {
            get { return _amountByCov.GetTotal(); }
        }

        /// <summary>
        /// Amount is the summation of extended amounts
        /// </summary>
        [NotNull]
        public ActivityBreakdown ExtendedAmountBD
        {
            get { return _amountBD; }
            // Calls Assign on the held breakdown instead of replacing the reference, so the object
            // the getter returns stays the one held here.
            set { _amountBD.Assign(value); }
        }
    }
}
