/*
 * Holds three per-coverage breakdowns for one item: RCV, recoverable depreciation and ACV, each a
 * BreakdownByIdDoubleVal keyed by coverage index. Single coverage values are read and written in
 * place. Whole breakdowns are handed out and taken in as new instances built with the
 * BreakdownByIdDoubleVal constructor. The + and - operators combine two objects breakdown by
 * breakdown into a new one.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Comparison
{
    public class ItemComparisonAmounts
    {
        /// <summary>
        /// All three fields start empty, so totals and per-coverage reads work before any Set call;
        /// ClearAmounts resets these instances rather than replacing them.
        /// </summary>
        private BreakdownByIdDoubleVal _rcv = new BreakdownByIdDoubleVal();
        private BreakdownByIdDoubleVal _recDeprec = new BreakdownByIdDoubleVal();
        private BreakdownByIdDoubleVal _acv = new BreakdownByIdDoubleVal();

        public double RcvTotal => _rcv.GetTotal();
        public double RecDeprecTotal => _recDeprec.GetTotal();
        public double AcvTotal => _acv.GetTotal();

        //
        // Get, Set RCV
        //
        public double GetRcvByCov(int covIndex) => _rcv.GetAmountByID(covIndex);
        /// <summary>
        /// Hands out a new BreakdownByIdDoubleVal built from the field; CreateOverAndUnderwrites
        /// subtracts these returned objects rather than the fields.
        /// </summary>
        public BreakdownByIdDoubleVal GetRcv() => new BreakdownByIdDoubleVal(_rcv);

        public void SetRcv(int covIndex, double amount) => _rcv.Set(covIndex, amount);

        /// <summary>
        /// Replaces the stored breakdown with one built from the argument, unlike the two-argument
        /// overload, which changes one coverage of the existing breakdown.
        /// </summary>
        public void SetRcv(BreakdownByIdDoubleVal rcv)
        {
            _rcv = new BreakdownByIdDoubleVal(rcv);
        }

        //
        // Get, Set Recoverable Depreciation
        //
        public double GetRecDeprecByCov(int covIndex) => _recDeprec.GetAmountByID(covIndex);
        public BreakdownByIdDoubleVal GetRecDeprec() => new BreakdownByIdDoubleVal(_recDeprec);

        public void SetRecDeprec(int covIndex, double amount) => _recDeprec.Set(covIndex, amount);

        public void SetRecDeprec(BreakdownByIdDoubleVal recDeprec)
        {
            _recDeprec = new BreakdownByIdDoubleVal(recDeprec);
        }


        //
        // Get, Set Acv
        //
        public double GetAcvByCov(int covIndex) => _acv.GetAmountByID(covIndex);
        public BreakdownByIdDoubleVal GetAcv() => new BreakdownByIdDoubleVal(_acv);

        public void SetAcv(int covIndex, double amount) => _acv.Set(covIndex, amount);

        public void SetAcv(BreakdownByIdDoubleVal acv)
        {
            _acv = new BreakdownByIdDoubleVal(acv);
        }

        //
        // Clear
        //
        public void ClearAmounts()
        {
            _rcv.Reset();
            _recDeprec.Reset();
            _acv.Reset();
        }

        //
        // Operators
        //
        public static ItemComparisonAmounts operator +(ItemComparisonAmounts left, ItemComparisonAmounts right)
        {
            // The object initializer can set the private fields because the operator is a member
            // of this class; each breakdown is combined with the BreakdownByIdDoubleVal +
            // operator.
            return new ItemComparisonAmounts
            {
                _rcv = left._rcv + right._rcv,
                _recDeprec = left._recDeprec + right._recDeprec,
                _acv = left._acv + right._acv
            };
        }

        public static ItemComparisonAmounts operator -(ItemComparisonAmounts left, ItemComparisonAmounts right)
        {
            return new ItemComparisonAmounts
            {
                _rcv = left._rcv - right._rcv,
                _recDeprec = left._recDeprec - right._recDeprec,
                _acv = left._acv - right._acv
            };
        }
    }
}
