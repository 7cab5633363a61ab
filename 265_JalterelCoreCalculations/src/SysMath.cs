namespace Jalterel.Core.Calculations
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public static class SysMath
    {
        /// <summary>
        /// Unexplained constant table; it is not read anywhere in this class.
        /// </summary>
        private static readonly double[] S_QCS = new double[] { 0.0, .19509032201612828, 0.3826834323650898, 0.5555702330196022, 0.7071067811865476, 0.8314696123025452, 0.9238795325112867, 0.9807852804032304, 1.0 };

        /// <summary>
        /// Indexed by decimal places, so index n holds 10^-n. AdjustTotalDecisively uses it as one
        /// unit of the last kept place, which limits decPlaces to 0..16.
        /// </summary>
        public static readonly double[] DOUBLE_SUB_POWERS_OF_TEN = new double[] { 1e0, 1e-1, 1e-2, 1e-3, 1e-4, 1e-5, 1e-6, 1e-7, 1e-8,
        	    1e-9, 1e-10, 1e-11, 1e-12, 1e-13, 1e-14, 1e-15, 1e-16};

        public static readonly float[] FLOAT_SUB_POWERS_OF_TEN = new float[] { 1e0f, 1e-1f, 1e-2f, 1e-3f, 1e-4f, 1e-5f, 1e-6f, 1e-7f,
        	    1e-8f, 1e-9f};

        /// <summary>
        /// Descending order: index 0 is 10^7 and the last index is 1.
        /// </summary>
        public static readonly int[] INT_POWERS_OF_TEN = new int[] { 10000000, 1000000, 100000, 10000, 1000, 100, 10, 1 };

        /// <summary>
        /// Compares two doubles
        /// </summary>
        /// <param name="d1">Double 1</param>
        /// <param name="d2">Double 2</param>
        /// <returns>True if Double1 = Double2, False otherwise.</returns>
        public static bool AreEqual(Double? d1, Double? d2)
        {
            // Two nulls count as equal. Exactly one null is never equal to a value.
            if (!d1.HasValue || !d2.HasValue)
            {
                return (!d1.HasValue && !d2.HasValue);
            }

            // Uses the 1e-6 tolerance of CompareDoubles, not the 0.001 tolerance of DoubleEQ.
            return CompareDoubles(d1.Value, d2.Value) == 0;
        }

        /// <summary>
        /// This function will compare two doubles
        /// </summary>
        /// <param name="d1">Double 1</param>
        /// <param name="d2">Double 2</param>
        /// <returns>0 if equal. -1 if double 1 less. 1 if Double 1 greater </returns>
        public static int CompareDoubles(Double d1, Double d2)
        {
            // Compare the numbers to 6 decimal places
            return (Math.Abs(d1 - d2) < 0.000001) ? 0 : ((d1 < d2) ? -1 : 1);
        }

        /// <summary>
        /// This function will compare two floats
        /// </summary>
        /// <param name="d1">Flot 1</param>
        /// <param name="d2">Float 2</param>
        /// <returns>0 if equal. -1 if float 1 less. 1 if Float 1 greater </returns>
        public static int CompareFloats(float d1, float d2)
        {
            // Compare the numbers to 4 decimal places
            return (Math.Abs(d1 - d2) < 0.0001) ? 0 : ((d1 < d2) ? -1 : 1);
        }

        /// <summary>
        /// Default tolerance is 0.001, much looser than the 1e-6 used by CompareDoubles.
        /// </summary>
        public static bool DoubleEQ(double x, double v)
        {
            return DoubleEQ(x, v, 0.001);
        }

        /// <summary>
        /// This function acts as Double.Equal but with a precision - it's usefull
        /// for checking the output of user created expressions and functions in
        /// a UI since there's no guarantee that exact value will be returned (very
        /// small fractions between two otherwise equal values may cause mismatch).
        /// </summary>
        public static bool DoubleEQ(Double x, Double v, Double e)
        {
            // Absolute difference. The tolerance check below is inclusive: 1.001 against 1.0 with
            // e = 0.001 is equal.
            Double dif = (x > v) ? x - v : v - x;
            // If either input is NaN, the comparisons on dif are false, so NaN is never equal to
            // anything.
            return (dif >= 0 && dif <= e);
        }

        public static bool DoubleLE(Double x, Double v)
        {
            return DoubleLE(x, v, 0.001);
        }

        /// <summary>
        /// This function acts as (Double.X LE Double.V) but with a precision - it's usefull
        /// for checking the output of user created expressions and functions in
        /// a UI since there's no guarantee that exact value will be returned (very
        /// small fractions between two otherwise equal values may cause mismatch).
        /// </summary>
        public static bool DoubleLE(Double x, Double v, Double e)
        {
            // True when x is within e of v or strictly below it. So 1.0005 <= 1.0 holds with the
            // default tolerance.
            Double dif = (x > v) ? x - v : v - x;
            return (dif >= 0 && dif <= e) || (x < v);
        }

        public static bool DoubleGT(double x, double v)
        {
            return DoubleGT(x, v, 0.001);
        }

        /// <summary>
        /// This function acts as (Double.X GT Double.V) but with a precision - it's usefull
        /// for checking the output of user created expressions and functions in
        /// a UI since there's no guarantee that exact value will be returned (very
        /// small fractions between two otherwise equal values may cause mismatch).
        /// </summary>
        public static bool DoubleGT(double x, double v, double e)
        {
            // True only when x exceeds v by more than e. A difference inside the tolerance is
            // never greater.
            var dif = (x > v) ? x - v : v - x;
            return (dif >= 0 && dif <= e) ? false : x > v;
        }

        /// <summary>
        /// This function is designed to compensate for tiny floating point errors which can cause value such as 100.00 to
        /// become 100.0000001 due to floating point numerical errors that occur during calculations.  The errors tend
        /// to be quite small with this function treating any values with non-zero numbers in the 7th place after the
        /// decimal place as a true value.
        /// </summary>
        public static double Ceiling(double num)
        {
            // Subtracting 1e-6 first keeps noise from pushing a whole number up. 100.0000001 gives
            // 100, while 100.000002 still gives 101.
            return Math.Ceiling(num - 0.000001);
        }

        /// <summary>
        /// Implements Double.Round(ex, x) except using +- 1E-8 rather than +-1E-11
        /// Designed to round values which may be lacking the precision (i.e. trailing 0's removed)
        /// to allow reasonable rounding calculations (e.g. 0.50 will be .501 or .4999, 100.00 will
        /// become 100.001 or 99.999) so that proper rounding will occur.  This is something which
        /// can NOT be done without proper precision in the .Round() functions.
        /// </summary>
        public static double Round(double num, int places)
        {
            // Nudges the value away from zero before rounding, so a midpoint lost to binary noise
            // still rounds outward. For example, 0.125 stored slightly low still rounds to 0.13.
            // Math.Round defaults to banker's rounding, so the nudge also turns 2.5 into 3 rather
            // than 2. Above a magnitude of 10000, a 1e-11 nudge is lost to double precision, so
            // 1e-8 is used instead.
            if (num < 0)
                return num < -10000 ? Math.Round(num - 1E-08, places) : Math.Round(num - 1E-11, places);
            else if (num > 10000)
                return Math.Round(num + 1E-08, places);
            else
                return Math.Round(num + 1E-11, places);
        }

        /// <summary>
        /// This function should be used when you want to round a double to an int.  By default it uses a sign sensitive
        /// offset so that it rounds correctly based on the sign of the double.
        /// </summary>
        public static int RoundDoubleToInt(double d)
        {
            // The int cast truncates toward zero, so the half is added with the sign of d: 2.5
            // gives 3 and -2.5 gives -3.
            return (int)(d + ((d > 0) ? 0.5 : -0.5));
        }

        /// <summary>
        /// This function will take in an integer and return the next largest power of two.
        /// If the number is already a power of two, then it will return the same number.
        /// </summary>
        /// <remarks>
        /// This function is based on a well-known bit twiddling algorithm.
        /// It should be a highly efficient way of finding powers of 2 for integers.
        /// </remarks>
        /// <param name="num">An integer to calculate the power of 2 from.</param>
        /// <returns>An integer which is the next highest positive power of two for the num.</returns>
        public static int RoundUpToPowerOf2(int num)
        {
            // Decrementing first makes exact powers map to themselves. 8 becomes 7, the shifts
            // fill to 0b111, and the increment gives 8 again; 5 gives 8. An input of 0 gives 0.
            num--;
            // Each OR copies the highest set bit into all lower bits, so the value becomes 2^k - 1
            // before the increment.
            num |= num >> 1;
            num |= num >> 2;
            num |= num >> 4;
            num |= num >> 8;
            num |= num >> 16;
            num++;
            return num;
        }

        /// <summary>
        /// This function will adjust a set of values to be equal the specified total value.  The
        /// values in the array will be adjusted until the total of the array becomes equal to
        /// the total parameter.
        /// </summary>
        /// <param name="resultArray">Array of doubles which need to be adjusted to bring values equal to total.</param>
        /// <param name="total">The total which the array needs to be adjusted to.</param>
        public static void AdjustTotal(double[] resultArray, double total)
        {
            // Null or empty arrays are left unchanged.
            if (resultArray == null)
                return;

            int lenResult = resultArray.Length;
            if (lenResult == 0)
                return;

            double resultTotal = 0;
            int i;
            for (i = 0; i < lenResult; i++)
                resultTotal += resultArray[i];

            //Check to see if the values don't add up to the total
            if (CompareDoubles(total, resultTotal) != 0)
            {
                //Look through starting the last non zero entry
                for (i = lenResult - 1; i >= 0; i--)
                {
                    //If this is a non-zero this, figure out how much the total 
                    //was off by and adjust it; break out of the loop
                    if (resultArray[i] != 0)
                    {
                        // The whole difference goes onto the last non-zero entry. No other entry
                        // changes, and zeros stay zero.
                        resultArray[i] += (total - resultTotal);
                        break;
                    }
                }
                //If this is zero, then set the first result value to be
                //equal to the total.
                if (i == -1)
                    resultArray[0] = total;
            }
        }

        /// <summary>
        /// Rounds every non-zero entry to decPlaces, then corrects the rounded sum one unit of the
        /// last place at a time until it equals total rounded the same way. Example with 2 places:
        /// 0.335, 0.335, 0.33 rounds to 0.34, 0.34, 0.33. The sum is 1.01, so against a total of 1
        /// one entry that was rounded up gets 0.01 taken back.
        /// </summary>
        public static void AdjustTotalDecisively(double[] resultArray, double total, int decPlaces)
        {
            // decPlaces must be a valid index into DOUBLE_SUB_POWERS_OF_TEN, or the lookup below
            // throws.
            if (resultArray == null || resultArray.Length == 0) return;
            List<AdjRankingInfo> negRndingDiffs, posRndingDiffs, zeros;
            double rndedSubtotal = FillDifferenceLists(resultArray, decPlaces, out negRndingDiffs, out posRndingDiffs, out zeros);
            var rndedTotal = Round(total, decPlaces);
            //Check to see if the values don't add up to the total
            if (CompareDoubles(rndedSubtotal, rndedTotal) != 0)
            {
                // Re-rounding strips binary noise so that the zero check in the adjustment loop
                // can end.
                var totalDiff = Round(rndedTotal - rndedSubtotal, decPlaces);
                var incrementAmt = DOUBLE_SUB_POWERS_OF_TEN[decPlaces];
                List<AdjRankingInfo> list;
                // Removing value goes first to entries that were rounded up; adding value goes
                // first to entries that were rounded down. Zero entries are used only when nothing
                // was rounded.
                if (Math.Sign(totalDiff) < 0)
                {
                    // The step carries the sign of totalDiff, so subtracting it each time moves
                    // totalDiff toward zero.
                    incrementAmt = -incrementAmt;
                    list = GetListPreparedForAdjustments(negRndingDiffs, posRndingDiffs, zeros);
                }
                else
                {
                    list = GetListPreparedForAdjustments(posRndingDiffs, negRndingDiffs, zeros);
                }
                AdjustTotalBasedOnRanking(list, resultArray, decPlaces, totalDiff, incrementAmt);
            }
        }

        /// <summary>
        /// Rounds the array in place and returns the sum of the rounded non-zero entries. Each
        /// index lands in exactly one list, and a list stays null if no entry falls into it.
        /// Entries within 1e-6 of zero are neither rounded nor summed.
        /// </summary>
        private static double FillDifferenceLists(double[] resultArray, int decPlaces, out List<AdjRankingInfo> negRndingDiffs, out List<AdjRankingInfo> posRndingDiffs, out List<AdjRankingInfo> zeros)
        {
            negRndingDiffs = null;
            posRndingDiffs = null;
            zeros = null;
            var rndedSubTotal = 0.0;
            if (resultArray == null) return rndedSubTotal;
            int lenResult = resultArray.Length;

            int len = resultArray.Length;
            for (int i = 0; i < len; i++)
            {
                var valueBeforeRecalc = resultArray[i];
                if (CompareDoubles(valueBeforeRecalc, 0) == 0)
                {
                    zeros = zeros ?? new List<AdjRankingInfo>(lenResult);
                    zeros.Add(new AdjRankingInfo(i, 0));
                    continue;
                }
                var roundedValue = Round(resultArray[i], decPlaces);
                resultArray[i] = roundedValue;
                var roundingDiff = valueBeforeRecalc - roundedValue;
                // A negative difference means the entry was rounded up. The stored magnitude is
                // always non-negative.
                if (Math.Sign(roundingDiff) < 0)
                {
                    negRndingDiffs = negRndingDiffs ?? new List<AdjRankingInfo>(lenResult);
                    negRndingDiffs.Add(new AdjRankingInfo(i, -roundingDiff));
                }
                else
                {
                    posRndingDiffs = posRndingDiffs ?? new List<AdjRankingInfo>(lenResult);
                    posRndingDiffs.Add(new AdjRankingInfo(i, roundingDiff));
                }
                rndedSubTotal += roundedValue;
            }
            return rndedSubTotal;
        }

        private static List<AdjRankingInfo> GetListPreparedForAdjustments(List<AdjRankingInfo> primaryList, List<AdjRankingInfo> secondaryList, List<AdjRankingInfo> zeros)
        {
            if (primaryList != null && primaryList.Count > 0)
            {
                // The primary list is ordered by AdjRankingInfo.CompareTo_HighestToLowest. The
                // secondary list uses the default ordering of AdjRankingInfo.
                primaryList.Sort((x, y) => AdjRankingInfo.CompareTo_HighestToLowest(x, y));
                return primaryList;
            }
            if (secondaryList != null && secondaryList.Count > 0)
            {
                secondaryList.Sort();
                return secondaryList;
            }
            // This may return null if there were no zero entries either; the caller then does
            // nothing.
            return zeros;
        }

        private static void AdjustTotalBasedOnRanking(List<AdjRankingInfo> list, double[] resultArray, int decPlaces, double totalDiff, double incrementAmt)
        {
            if (list == null || list.Count == 0) return;
            // Walks the list repeatedly, one step per entry, so a difference larger than the list
            // length wraps around. It only returns when totalDiff reaches zero.
            while (true)
            {
                foreach (var item in list)
                {
                    resultArray[item.Index] = Round(resultArray[item.Index] + incrementAmt, decPlaces);
                    totalDiff = Round(totalDiff - incrementAmt, decPlaces);
                    if (CompareDoubles(totalDiff, 0) == 0) return;
                }
            }
        }

        /// <summary>
        /// This function will adjust a set of values to be equal the specified total value.  The
        /// values in the array will be adjusted until the total of the array becomes equal to
        /// the total parameter.
        /// </summary>
        /// <param name="resultArray">Array of doubles which need to be adjusted to bring values equal to total.</param>
        /// <param name="row">The row of the array which we need to check.</param>
        /// <param name="total">The total which the array needs to be adjusted to.</param>
        public static void AdjustTotal(double[,] resultArray, int row, double total)
        {
            // Same as the one-dimensional overload, but only the given row is summed and adjusted.
            // row must be within the first dimension.
            if (resultArray == null)
                return;

            int lenResult = resultArray.GetLength(1);
            if (lenResult == 0)
                return;

            double resultTotal = 0;
            int i;
            for (i = 0; i < lenResult; i++)
                resultTotal += resultArray[row, i];

            //Check to see if the values don't add up to the total
            if (CompareDoubles(total, resultTotal) != 0)
            {
                //Look through starting the last non zero entry
                for (i = lenResult - 1; i >= 0; i--)
                {
                    //If this is a non-zero this, figure out how much the total 
                    //was off by and adjust it; break out of the loop
                    if (resultArray[row, i] != 0)
                    {
                        resultArray[row, i] += (total - resultTotal);
                        break;
                    }
                }
                //If this is zero, then set the first result value to be
                //equal to the total.
                if (i == -1)
                    resultArray[row, 0] = total;
            }
        }

        /// <summary>
        /// This function will take a list of doubles and perform a proportional adjustment
        /// to bring the values equal to the total.
        /// </summary>
        /// <param name="list">The list of doubles that contain the values.</param>
        /// <param name="total">The total value that the values are to be adjusted to.</param>
        public static void ProportionallyAdjustTotal(double[] list, double total, int? decPlaces, bool roundTotal)
        {
            // Null or empty input is left unchanged.
            if (list == null || list.Length == 0)
                return;

            int len = list.Length;
            double pTotal = 0;
            int zeroCount = 0;
            for (int i = 0; i < len; i++)
            {
                if (list[i] == 0)
                    zeroCount++;
                pTotal += list[i];
            }
            //All of the values are 0.  Distribute the total evenly between the
            //values
            if (zeroCount == len)
            {
                // When every entry is zero there are no proportions to use, so the total is split
                // evenly. For example, 4 entries and a total of 10 gives 2.5 each.
                double dist = total / len;
                for (int i = 0; i < len; i++)
                    list[i] = dist;
            }
            else
            {
                double diffTotal = total - pTotal;

                if (diffTotal != 0)
                {
                    // Non-zero entries that cancel out to a zero sum cannot be scaled, so the
                    // difference is shared equally among the non-zero entries only.
                    if (pTotal == 0)
                    {
                        double dist = diffTotal / (len - zeroCount);
                        for (int i = 0; i < len; i++)
                        {
                            if (list[i] != 0)
                                list[i] += dist;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < len; i++)
                        {
                            // Each entry moves in proportion to its share of the current sum. For
                            // example, 1 and 3 with a total of 8 become 2 and 6.
                            double prop = list[i] / pTotal;
                            list[i] += (prop * diffTotal);
                        }
                    }
                }
            }

            // Smoothing carries rounding remainders forward. AdjustTotal then puts any leftover on
            // the last non-zero entry.
            if (decPlaces != null)
                SmoothDoubleArray(list, decPlaces.Value);

            if (roundTotal && decPlaces != null)
                AdjustTotal(list, Round(total, decPlaces.Value));
            else
                AdjustTotal(list, total);
        }

        /// <summary>
        /// This function will take a list of doubles and perform a proportional adjustment based on the values in a row
        /// to bring the values equal to the total.
        /// </summary>
        /// <param name="list">The list of doubles that contain the values.</param>
        /// <param name="total">The total value that the values are to be adjusted to.</param>
        public static void ProportionallyAdjustTotal(double[,] list, int row, double total, int decPlaces, bool roundTotal)
        {
            if (list == null)
                return;
            int len = list.GetLength(1);
            if (len == 0)
                return;

            double pTotal = 0;
            int zeroCount = 0;
            for (int i = 0; i < len; i++)
            {
                if (list[row, i] == 0)
                    zeroCount++;
                pTotal += list[row, i];
            }
            //All of the values are 0.  Distribute the total evenly between the
            //values
            if (zeroCount == len)
            {
                // Same steps as the one-dimensional overload, applied to a single row. Here
                // rounding is always applied.
                double dist = total / len;
                for (int i = 0; i < len; i++)
                    list[row, i] = dist;
            }
            else
            {
                double diffTotal = total - pTotal;

                if (diffTotal != 0)
                {
                    if (pTotal == 0)
                    {
                        double dist = diffTotal / (len - zeroCount);
                        for (int i = 0; i < len; i++)
                        {
                            if (list[row, i] != 0)
                                list[row, i] += dist;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < len; i++)
                        {
                            double prop = list[row, i] / pTotal;
                            list[row, i] += (prop * diffTotal);
                        }
                    }
                }
            }
            SmoothDoubleArray(list, row, decPlaces);
            if (roundTotal)
                AdjustTotal(list, row, Round(total, decPlaces));
            else
                AdjustTotal(list, row, total);
        }

        /// <summary>
        /// This function will take a specified double array and apply rounding to it
        /// smoothing out the trailing digits and adding them to the next element in the
        /// array.
        /// </summary>
        /// <param name="list">List of doubles to smooth.</param>
        /// <param name="decPlaces">The number of decimal places to round the smoothed values to.</param>
        public static void SmoothDoubleArray(double[] list, int decPlaces)
        {
            if (list == null)
                return;

            int len = list.Length;
            for (int i = 0; i < len; i++)
            {
                // This is plain Math.Round with banker's rounding, not the nudged Round above.
                double rVal = Math.Round(list[i], decPlaces);
                double diff = list[i] - rVal;
                // The remainder is carried into the next entry, so running sums stay close to the
                // original. For example, 1.004, 1.004, 1.004 with 2 places becomes 1.00, 1.01,
                // 1.00. The last entry's remainder is dropped.
                if ((i + 1) < len)
                    list[i + 1] += diff;
                list[i] = rVal;
            }
        }

        public static void SmoothDoubleArray(double[,] list, int row, int decPlaces)
        {
            if (list == null)
                return;

            int len = list.GetLength(1);
            for (int i = 0; i < len; i++)
            {
                double rVal = Math.Round(list[row, i], decPlaces);
                double diff = list[row, i] - rVal;
                if ((i + 1) < len)
                    list[row, i + 1] += diff;
                list[row, i] = rVal;
            }
        }

        public static double DoubleArraySum(double[] list)
        {
            if (list == null)
                return 0;

            int len = list.Length;
            double result = 0;
            for (int i = 0; i < len; i++)
                result += list[i];

            return result;
        }

        /// <summary>
        /// Check to see if a double is negative or not
        /// </summary>
        /// <returns>True if its negative, false otherwise</returns>
        public static bool IsNegative(double x)
        {
            return x < 0;
        }

        public static bool IsZero(double d)
        {
            return (-0.000001 < d) && (d < 0.000001);
        }

        public static bool IsZeroOrNegative(double d)
        {
            // Tiny positives below 1e-6 also count as zero or negative.
            return d < 0.000001;
        }

        /// <summary>
        /// Makes sure we don't have negative numbers at least
        /// </summary>
        public static double AtLeastZero(double d)
        {
            return d < 0 ? 0 : d;
        }

        public static void SetFlag(ref uint flags, uint setFlag)
        {
            flags |= setFlag;
        }

        public static void ClearFlag(ref uint flags, uint clearFlag)
        {
            flags &= ~clearFlag;
        }

        /// <summary>
        /// Returns true if specified bit(s) are set in the flag
        /// </summary>
        public static bool IsFlagOn(uint flags, uint tstFlag)
        {
            // With several bits in tstFlag, this is true if any one of them is set. A tstFlag of 0
            // always gives false.
            return (flags & tstFlag) != 0;
        }

        public static void AssignFlag(ref uint flags, uint setFlag, bool cond)
        {
            if (cond)
                SetFlag(ref flags, setFlag);
            else
                ClearFlag(ref flags, setFlag);
        }
    }
}
