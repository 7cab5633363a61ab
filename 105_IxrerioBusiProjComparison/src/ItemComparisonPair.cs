/*
 * Pairs the amounts of an item from two sides, Amounts1 and Amounts2, with derived Overwrites and
 * Underwrites sets that keep only the non-negative part of their differences taken in opposite
 * directions. CreateOverAndUnderwrites derives both sets from the current Amounts1 and Amounts2,
 * so it has to run after both are filled; before that the two sets are empty. The getters return
 * the stored instances themselves, so callers share them. The + and - operators combine all four
 * sets member by member, and ItemComparisonResults uses + to total many items.
 */
using System ;

using Core.Sys ;
using Ixrerio.Busi.EstimateData ;

namespace Ixrerio.Busi.ProjComparison
    {
    public class ItemComparisonPair
        {
        #region private properties
        private ItemComparisonAmounts _amts1 = new ItemComparisonAmounts ( ) ;
        private ItemComparisonAmounts _amts2 = new ItemComparisonAmounts ( ) ;
        private ItemComparisonAmounts _overwrites = new ItemComparisonAmounts ( ) ;
        private ItemComparisonAmounts _underwrites = new ItemComparisonAmounts ( ) ;
        #endregion

        #region get/set properties
        public ItemComparisonAmounts Amounts1
            {
            get
                {
                return _amts1 ;
                }
            internal set
                {
                _amts1 = value ;
                }
            }
        public ItemComparisonAmounts Amounts2
            {
            get
                {
                return _amts2 ;
                }
            internal set
                {
                _amts2 = value ;
                }
            }
        public ItemComparisonAmounts Overwrites
            {
            get
                {
                return _overwrites ;
                }
            internal set
                {
                _overwrites = value ;
                }
            }
        public ItemComparisonAmounts Underwrites
            {
            get
                {
                return _underwrites ;
                }
            internal set
                {
                _underwrites = value ;
                }
            }
        #endregion

        #region public methods
        /// <summary>
        /// Adds the two one-sided sets: an entry clipped to 20 in one and 0 in the other
        /// contributes 20, so changes in either direction add up instead of cancelling.
        /// </summary>
        public ItemComparisonAmounts GetTotalChanges ( )
            {
            return Overwrites + Underwrites ;
            }
        /// <summary>
        /// Signed difference of the Rcv totals, second minus first: 100 on side one and 80 on side
        /// two gives -20; nothing is clipped here.
        /// </summary>
        public Double GetRcvNetChange ( )
            {
            return Amounts2.RcvTotal - Amounts1.RcvTotal ;
            }
        public Double GetRcvNetChangeByCov ( Int32 covIndex )
            {
            return Amounts2.GetRcvByCov ( covIndex ) - Amounts1.GetRcvByCov ( covIndex ) ;
            }
        #endregion

        #region internal methods
        internal void CreateOverAndUnderwrites ( )
            {
            // Overwrites take Rcv and Acv as first minus second but RecDeprec as second minus
            // first; the underwrite block below uses each order reversed.
            BreakdownByIdDoubleVal rcvOw = _amts1.GetRcv ( ) - _amts2.GetRcv ( ) ;
            // The clip runs on each difference before it is stored, so an entry of -20 is saved as
            // 0 while an entry of 20 is kept.
            AdjustNegativeAmtsToZero ( ref rcvOw ) ;
            BreakdownByIdDoubleVal recDeprecOw = _amts2.GetRecDeprec ( ) - _amts1.GetRecDeprec ( ) ;
            AdjustNegativeAmtsToZero ( ref recDeprecOw ) ;
            BreakdownByIdDoubleVal acvOw = _amts1.GetAcv ( ) - _amts2.GetAcv ( ) ;
            AdjustNegativeAmtsToZero ( ref acvOw ) ;
            // A new instance replaces the old set instead of updating it, so anyone still holding
            // the previous Overwrites object keeps the old values.
            _overwrites = new ItemComparisonAmounts ( ) ;
            _overwrites.SetRcv ( rcvOw ) ;
            _overwrites.SetRecDeprec ( recDeprecOw ) ;
            _overwrites.SetAcv ( acvOw ) ;

            BreakdownByIdDoubleVal rcvUw = _amts2.GetRcv ( ) - _amts1.GetRcv ( ) ;
            AdjustNegativeAmtsToZero ( ref rcvUw ) ;
            BreakdownByIdDoubleVal recDeprecUw = _amts1.GetRecDeprec ( ) - _amts2.GetRecDeprec ( ) ;
            AdjustNegativeAmtsToZero ( ref recDeprecUw ) ;
            BreakdownByIdDoubleVal acvUw = _amts2.GetAcv ( ) - _amts1.GetAcv ( ) ;
            AdjustNegativeAmtsToZero ( ref acvUw ) ;
            _underwrites = new ItemComparisonAmounts ( ) ;
            _underwrites.SetRcv ( rcvUw ) ;
            _underwrites.SetRecDeprec ( recDeprecUw ) ;
            _underwrites.SetAcv ( acvUw ) ;
            }
        #endregion

        #region private methods
        /// <summary>
        /// Walks entries by position from last to first and sets each one that
        /// SysMath.CompareDoubles ranks below zero to 0; an empty breakdown is left as it is.
        /// </summary>
        private static void AdjustNegativeAmtsToZero ( [NotNull] ref BreakdownByIdDoubleVal amounts )
            {
            for ( Int32 i = amounts.Count - 1 ; i >= 0 ; i-- )
                {
                if ( SysMath.CompareDoubles ( amounts.GetNthAmount ( i ) , 0 ) < 0 )
                    {
                    amounts.SetNthAmount ( i , 0 ) ;
                    }
                }
            }
        #endregion

        #region addition and subtraction operators
        /// <summary>
        /// Sums each of the four sets without recomputing Overwrites and Underwrites from the
        /// summed amounts, so per-item changes do not cancel: one item overwritten by 20 and
        /// another underwritten by 20 give 20 in each set, not 0.
        /// </summary>
        [NotNull]
        public static ItemComparisonPair operator + ( [NotNull] ItemComparisonPair left , [NotNull] ItemComparisonPair right )
            {
            ItemComparisonPair ret = new ItemComparisonPair ( ) ;
            ret.Amounts1 = left.Amounts1 + right.Amounts1 ;
            ret.Amounts2 = left.Amounts2 + right.Amounts2 ;
            ret.Overwrites = left.Overwrites + right.Overwrites ;
            ret.Underwrites = left.Underwrites + right.Underwrites ;
            return ret ;
            }
        /// <summary>
        /// Subtracts set by set in the same way; the resulting Overwrites and Underwrites can hold
        /// negative entries because no clip is applied here.
        /// </summary>
        [NotNull]
        public static ItemComparisonPair operator - ( [NotNull] ItemComparisonPair left , [NotNull] ItemComparisonPair right )
            {
            ItemComparisonPair ret = new ItemComparisonPair ( ) ;
            ret.Amounts1 = left.Amounts1 - right.Amounts1 ;
            ret.Amounts2 = left.Amounts2 - right.Amounts2 ;
            ret.Overwrites = left.Overwrites - right.Overwrites ;
            ret.Underwrites = left.Underwrites - right.Underwrites ;
            return ret ;
            }
        #endregion
        }
    }
