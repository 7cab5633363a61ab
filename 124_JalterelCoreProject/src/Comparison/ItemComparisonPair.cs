/*
 * Compares a first and a second set of item amounts and derives per-coverage overwrite and
 * underwrite breakdowns from them. Amounts1 and Amounts2 are filled first, then
 * CreateOverAndUnderwrites computes both results. Those results are not refreshed when the amounts
 * change later. Pairs can be summed or subtracted component by component, and that includes the
 * already-derived overwrites and underwrites.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Comparison
{
    public class ItemComparisonPair
    {
        private ItemComparisonAmounts _amts1 = new ItemComparisonAmounts();
        private ItemComparisonAmounts _amts2 = new ItemComparisonAmounts();

        //
        // Overwrites and Underwrites are calculated for the first amounts.  If the second amount is less than the first, then
        // it's an overwrite.  If the first amount is less than the second, then that's an underwrite.
        //
        // An overwrite is calculated as Amts1 - Amts2 (reversed for recoverable depreciation), but then making the negative value 0 for all arrays.
        // An underwrite is calculated as Amts2 - Amts1 (reversed for recoverable depreciation), but then making the negative value 0 for all arrays.
        //
        private ItemComparisonAmounts _overwrites = new ItemComparisonAmounts();
        private ItemComparisonAmounts _underwrites = new ItemComparisonAmounts();

        public ItemComparisonAmounts Amounts1
        {
            get { return _amts1; }
            internal set { _amts1 = value; }
        }

        public ItemComparisonAmounts Amounts2
        {
            get { return _amts2; }
            internal set { _amts2 = value; }
        }

        public ItemComparisonAmounts Overwrites
        {
            get { return _overwrites; }
            internal set { _overwrites = value; }
        }

        public ItemComparisonAmounts Underwrites
        {
            get { return _underwrites; }
            internal set { _underwrites = value; }
        }

        /// <summary>
        /// Both sides are clamped at zero per coverage, so their sum gives the size of each
        /// difference: RCV 100 against 80 gives 20 + 0 = 20.
        /// </summary>
        public ItemComparisonAmounts GetTotalChanges() => Overwrites + Underwrites;

        /// <summary>
        /// Signed, second minus first: a positive value means the second RCV total is larger.
        /// </summary>
        public double GetRcvNetChange() => Amounts2.RcvTotal - Amounts1.RcvTotal;

        public double GetRcvNetChangeByCov(int covIndex)
        {
            return Amounts2.GetRcvByCov(covIndex) - Amounts1.GetRcvByCov(covIndex);
        }

        public void CreateOverAndUnderwrites()
        {
            // For one coverage, RCV 100 in Amounts1 and 80 in Amounts2 gives rcvDiff 20, an
            // overwrite. The reversed subtraction further down gives -20, which is clamped to 0 as
            // the underwrite.
            var rcvDiff = _amts1.GetRcv() - _amts2.GetRcv();
            AdjustNegativeAmtsToZero(ref rcvDiff);

            // Recoverable depreciation is subtracted the other way round, so 10 first and 15
            // second yields an overwrite of 5 and an underwrite of 0.
            var recDpryDiff = _amts2.GetRecDeprec() - _amts1.GetRecDeprec();
            AdjustNegativeAmtsToZero(ref recDpryDiff);

            var acvDiff = _amts1.GetAcv() - _amts2.GetAcv();
            AdjustNegativeAmtsToZero(ref acvDiff);

            // A fresh object is built on each call, so results from an earlier call are replaced,
            // not accumulated.
            _overwrites = new ItemComparisonAmounts();
            _overwrites.SetRcv(rcvDiff);
            _overwrites.SetRecDeprec(recDpryDiff);
            _overwrites.SetAcv(acvDiff);

            rcvDiff = _amts2.GetRcv() - _amts1.GetRcv();
            AdjustNegativeAmtsToZero(ref rcvDiff);

            recDpryDiff = _amts1.GetRecDeprec() - _amts2.GetRecDeprec();
            AdjustNegativeAmtsToZero(ref recDpryDiff);

            acvDiff = _amts2.GetAcv() - _amts1.GetAcv();
            AdjustNegativeAmtsToZero(ref acvDiff);

            _underwrites = new ItemComparisonAmounts();
            _underwrites.SetRcv(rcvDiff);
            _underwrites.SetRecDeprec(recDpryDiff);
            _underwrites.SetAcv(acvDiff);
        }

        /// <summary>
        /// Walks entries by position from Count - 1 down to 0 and sets to 0.0 each one that
        /// SysMath.CompareDoubles ranks below zero; the argument object is changed in place.
        /// </summary>
        private static void AdjustNegativeAmtsToZero(ref BreakdownByIdDoubleVal amounts)
        {
            const double zero = 0.0;

            for (var i = amounts.Count - 1; i >= 0; i--)
            {
                if (SysMath.CompareDoubles(amounts.GetNthAmount(i), 0.0) < 0)
                    amounts.SetNthAmount(i, zero);
            }
        }

        //
        // Operators
        //
        public static ItemComparisonPair operator +(ItemComparisonPair left, ItemComparisonPair right)
        {
            // Overwrites and Underwrites are summed as stored, not recomputed. Pair A has RCV 100
            // against 80 (overwrite 20), and pair B has 50 against 80 (underwrite 30). The sum
            // therefore holds overwrite 20 and underwrite 30, while the summed amounts, 150
            // against 160, would give 0 and 10.
            return new ItemComparisonPair
            {
                Amounts1 = left.Amounts1 + right.Amounts1,
                Amounts2 = left.Amounts2 + right.Amounts2,
                Overwrites = left.Overwrites + right.Overwrites,
                Underwrites = left.Underwrites + right.Underwrites
            };
        }

        public static ItemComparisonPair operator -(ItemComparisonPair left, ItemComparisonPair right)
        {
            return new ItemComparisonPair
            {
                Amounts1 = left.Amounts1 - right.Amounts1,
                Amounts2 = left.Amounts2 - right.Amounts2,
                Overwrites = left.Overwrites - right.Overwrites,
                Underwrites = left.Underwrites - right.Underwrites
            };
        }
    }
}
