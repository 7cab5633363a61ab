/*
 * Holds three parallel breakdowns of monetary amounts, Rcv, RecDeprec and Acv, for one side of an
 * item comparison. Each breakdown is a private BreakdownByIdDoubleVal addressed by coverage index.
 * The whole-breakdown getters and setters pass a newly constructed breakdown instead of sharing
 * the field reference itself. The + and - operators combine two instances breakdown by breakdown,
 * and ItemComparisonPair builds its differences and totals on them.
 */
using Core.Sys ;
using Ixrerio.Busi.EstimateData ;

namespace Ixrerio.Busi.ProjComparison
    {
    public class ItemComparisonAmounts
        {
        #region private properties
        /// <summary>
        /// Initialised here; the whole-breakdown setter below replaces it with a new instance,
        /// never with the caller's object, so it is not left null by that path.
        /// </summary>
        [NotNull]
        private BreakdownByIdDoubleVal _rcv = new BreakdownByIdDoubleVal ( ) ;

        [NotNull]
        private BreakdownByIdDoubleVal _recDeprec = new BreakdownByIdDoubleVal ( ) ;

        [NotNull]
        private BreakdownByIdDoubleVal _acv = new BreakdownByIdDoubleVal ( ) ;
        #endregion

        #region public totals
        /// <summary>
        /// Each read asks the breakdown for its total again; nothing is stored in this class.
        /// </summary>
        public double RcvTotal                                                  { get { return _rcv.GetTotal ( ) ; } }
        public double RecDeprecTotal                                            { get { return _recDeprec.GetTotal ( ) ; } }
        public double AcvTotal                                                  { get { return _acv.GetTotal ( ) ; } }
        #endregion

        #region public rcv methods
        public double GetRcvByCov ( int covIndex )                              { return _rcv.GetAmountByID ( covIndex ) ; }
        /// <summary>
        /// Returns a new breakdown built from the field, so the caller never receives the field's
        /// own reference; ItemComparisonPair subtracts these returned objects.
        /// </summary>
        public BreakdownByIdDoubleVal GetRcv ( )                                { return new BreakdownByIdDoubleVal ( _rcv ) ; }
        /// <summary>
        /// Changes one coverage entry in place, unlike the overload below, which swaps in a whole
        /// new breakdown.
        /// </summary>
        public void SetRcv ( int covIndex , double amount )                     { _rcv.Set ( covIndex , amount ) ; }
        public void SetRcv ( [NotNull] BreakdownByIdDoubleVal rcv )             { _rcv = new BreakdownByIdDoubleVal ( rcv ) ; }
        #endregion

        #region public rec deprec methods
        public double GetRecDeprecByCov ( int covIndex )                        { return _recDeprec.GetAmountByID ( covIndex ) ; }
        public BreakdownByIdDoubleVal GetRecDeprec ( )                          { return new BreakdownByIdDoubleVal ( _recDeprec ) ; }
        public void SetRecDeprec ( int covIndex , double amount )               { _recDeprec.Set ( covIndex , amount ) ; }
        public void SetRecDeprec ( [NotNull] BreakdownByIdDoubleVal recDeprec ) { _recDeprec = new BreakdownByIdDoubleVal ( recDeprec ) ; }
        #endregion

        #region public acv methods
        public double GetAcvByCov ( int covIndex )                              { return _acv.GetAmountByID ( covIndex ) ; }
        public BreakdownByIdDoubleVal GetAcv ( )                                { return new BreakdownByIdDoubleVal ( _acv ) ; }
        public void SetAcv ( int covIndex , double amount )                     { _acv.Set ( covIndex , amount ) ; }
        public void SetAcv ( [NotNull] BreakdownByIdDoubleVal acv )             { _acv = new BreakdownByIdDoubleVal ( acv ) ; }
        #endregion

        #region public methods
        /// <summary>
        /// Resets the three breakdowns in place; the field objects themselves are kept.
        /// </summary>
        public void ClearAmounts ( )
            {
            _rcv.Reset ( ) ;
            _recDeprec.Reset ( ) ;
            _acv.Reset ( ) ;
            }
        #endregion

        #region addition and subtraction operators
        /// <summary>
        /// Builds a fresh instance and fills its three fields from the breakdown type's own +
        /// operator, assigning only to the new instance; this is chained to sum many items.
        /// </summary>
        [NotNull]
        public static ItemComparisonAmounts operator + ( [NotNull] ItemComparisonAmounts left , [NotNull] ItemComparisonAmounts right )
            {
            ItemComparisonAmounts ret = new ItemComparisonAmounts ( ) ;
            ret._rcv = left._rcv + right._rcv ;
            ret._recDeprec = left._recDeprec + right._recDeprec ;
            ret._acv = left._acv + right._acv ;
            return ret ;
            }
        /// <summary>
        /// Same shape as + using the breakdown's - operator; no clipping happens here, so negative
        /// entries stay negative.
        /// </summary>
        [NotNull]
        public static ItemComparisonAmounts operator - ( [NotNull] ItemComparisonAmounts left , [NotNull] ItemComparisonAmounts right )
            {
            ItemComparisonAmounts ret = new ItemComparisonAmounts ( ) ;
            ret._rcv = left._rcv - right._rcv ;
            ret._recDeprec = left._recDeprec - right._recDeprec ;
            ret._acv = left._acv - right._acv ;
            return ret ;
            }
        #endregion
        }
    }
