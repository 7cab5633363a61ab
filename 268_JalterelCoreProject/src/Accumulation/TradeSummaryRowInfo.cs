/*
 * Holds one row of summary amounts, from replacement value and depreciation through actual value,
 * each with and without the excluded portion. Instances can be copied field by field, added
 * together with the + operator to build subtotals, and report total depreciation as a derived
 * value. Fields are internal, and the three public properties have internal setters, so only
 * same-assembly code changes a row.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class TradeSummaryRowInfo
    {
        internal double _rcv;
        internal double _pwi;
        internal double _rcvMinusPWI;
        internal double _nonRecDepr;
        internal double _recDepr;
        internal double _acv;
        internal double _acvMinusPWI;


        // Summary:
        //     Constructor
        public TradeSummaryRowInfo()
        {
        }

        // Summary:
        //     Constructor
        public TradeSummaryRowInfo(TradeSummaryRowInfo peer)
        {
            // A null peer leaves every amount at zero instead of throwing.
            if (peer != null)
            {
                _rcv = peer._rcv;
                _rcvMinusPWI = peer._rcvMinusPWI;
                RcvWithAddonsOnTaxTaxNoPwi = peer.RcvWithAddonsOnTaxTaxNoPwi;
                DeprecWithAddonsOnTaxTax = peer.DeprecWithAddonsOnTaxTax;
                _nonRecDepr = peer._nonRecDepr;
                _recDepr = peer._recDepr;
                _pwi = peer._pwi;
                _acv = peer._acv;
                _acvMinusPWI = peer._acvMinusPWI;
                AcvWithAddonsOnTaxTaxNoPwi = peer.AcvWithAddonsOnTaxTaxNoPwi;
            }
        }

        public double RcvWithAddonsOnTaxTaxNoPwi { get; internal set; }

        public double Deprec
        {
            get
            {
                // Computed on each read, not stored. Example: non-recoverable 100 and recoverable
                // 40 give 140.
                return _nonRecDepr + _recDepr;
            }
        }

        public double DeprecWithAddonsOnTaxTax { get; internal set; }


        public double AcvWithAddonsOnTaxTaxNoPwi { get; internal set; }

        /// <summary>
        /// Returns a new row and leaves both operands unchanged; every amount is summed pairwise,
        /// so Deprec of the result equals the sum of both Deprec values. Both operands are
        /// dereferenced, so a null operand throws. Example: rcv 10 plus rcv 5 gives 15.
        /// </summary>
        public static TradeSummaryRowInfo operator +(TradeSummaryRowInfo left, TradeSummaryRowInfo right)
        {
            return new TradeSummaryRowInfo
            {
                _rcv = left._rcv + right._rcv,
                _pwi = left._pwi + right._pwi,
                _rcvMinusPWI = left._rcvMinusPWI + right._rcvMinusPWI,
                RcvWithAddonsOnTaxTaxNoPwi = left.RcvWithAddonsOnTaxTaxNoPwi + right.RcvWithAddonsOnTaxTaxNoPwi,
                DeprecWithAddonsOnTaxTax = left.DeprecWithAddonsOnTaxTax + right.DeprecWithAddonsOnTaxTax,
                _nonRecDepr = left._nonRecDepr + right._nonRecDepr,
                _recDepr = left._recDepr + right._recDepr,
                _acv = left._acv + right._acv,
                _acvMinusPWI = left._acvMinusPWI + right._acvMinusPWI,
                AcvWithAddonsOnTaxTaxNoPwi = left.AcvWithAddonsOnTaxTaxNoPwi + right.AcvWithAddonsOnTaxTaxNoPwi
            };
        }
    }
}
