using System;
using System.Collections.Generic;
using static System.Math;

namespace Jalterel.Core.Calculations
{
    //#############################################################################################

    public static class SysMath
    {
        #region statics

        #region Bit fields

        /// <summary>
        /// Each constant has exactly one bit set; OR them together to build masks and test them
        /// with the flag helpers below.
        /// </summary>
        public const UInt32 BIT0 = (1 << 0);
        public const UInt32 BIT1 = (1 << 1);
        public const UInt32 BIT2 = (1 << 2);
        public const UInt32 BIT3 = (1 << 3);
        public const UInt32 BIT4 = (1 << 4);
        public const UInt32 BIT5 = (1 << 5);
        public const UInt32 BIT6 = (1 << 6);
        public const UInt32 BIT7 = (1 << 7);
        public const UInt32 BIT8 = (1 << 8);
        public const UInt32 BIT9 = (1 << 9);
        public const UInt32 BIT10 = (1 << 10);
        public const UInt32 BIT11 = (1 << 11);
        public const UInt32 BIT12 = (1 << 12);
        public const UInt32 BIT13 = (1 << 13);
        public const UInt32 BIT14 = (1 << 14);
        public const UInt32 BIT15 = (1 << 15);
        public const UInt32 BIT16 = (1 << 16);
        public const UInt32 BIT17 = (1 << 17);
        public const UInt32 BIT18 = (1 << 18);
        public const UInt32 BIT19 = (1 << 19);
        public const UInt32 BIT20 = (1 << 20);
        public const UInt32 BIT21 = (1 << 21);
        public const UInt32 BIT22 = (1 << 22);
        public const UInt32 BIT23 = (1 << 23);
        public const UInt32 BIT24 = (1 << 24);
        public const UInt32 BIT25 = (1 << 25);
        public const UInt32 BIT26 = (1 << 26);
        public const UInt32 BIT27 = (1 << 27);
        public const UInt32 BIT28 = (1 << 28);
        public const UInt32 BIT29 = (1 << 29);
        public const UInt32 BIT30 = (1 << 30);
        /// <summary>
        /// Bit 31 uses an unsigned literal because shifting the int 1 by 31 gives a negative value,
        /// which a UInt32 constant cannot hold.
        /// </summary>
        public const UInt32 BIT31 = (1u << 31);

        /// <summary>
        /// Bits 32 to 63 are UInt64 because they do not fit in 32 bits; the 1 is cast before
        /// shifting so the shift happens in 64 bits.
        /// </summary>
        public const UInt64 BIT32 = ((UInt64)1 << 32);
        public const UInt64 BIT33 = ((UInt64)1 << 33);
        public const UInt64 BIT34 = ((UInt64)1 << 34);
        public const UInt64 BIT35 = ((UInt64)1 << 35);
        public const UInt64 BIT36 = ((UInt64)1 << 36);
        public const UInt64 BIT37 = ((UInt64)1 << 37);
        public const UInt64 BIT38 = ((UInt64)1 << 38);
        public const UInt64 BIT39 = ((UInt64)1 << 39);
        public const UInt64 BIT40 = ((UInt64)1 << 40);
        public const UInt64 BIT41 = ((UInt64)1 << 41);
        public const UInt64 BIT42 = ((UInt64)1 << 42);
        public const UInt64 BIT43 = ((UInt64)1 << 43);
        public const UInt64 BIT44 = ((UInt64)1 << 44);
        public const UInt64 BIT45 = ((UInt64)1 << 45);
        public const UInt64 BIT46 = ((UInt64)1 << 46);
        public const UInt64 BIT47 = ((UInt64)1 << 47);
        public const UInt64 BIT48 = ((UInt64)1 << 48);
        public const UInt64 BIT49 = ((UInt64)1 << 49);
        public const UInt64 BIT50 = ((UInt64)1 << 50);
        public const UInt64 BIT51 = ((UInt64)1 << 51);
        public const UInt64 BIT52 = ((UInt64)1 << 52);
        public const UInt64 BIT53 = ((UInt64)1 << 53);
        public const UInt64 BIT54 = ((UInt64)1 << 54);
        public const UInt64 BIT55 = ((UInt64)1 << 55);
        public const UInt64 BIT56 = ((UInt64)1 << 56);
        public const UInt64 BIT57 = ((UInt64)1 << 57);
        public const UInt64 BIT58 = ((UInt64)1 << 58);
        public const UInt64 BIT59 = ((UInt64)1 << 59);
        public const UInt64 BIT60 = ((UInt64)1 << 60);
        public const UInt64 BIT61 = ((UInt64)1 << 61);
        public const UInt64 BIT62 = ((UInt64)1 << 62);
        public const UInt64 BIT63 = ((UInt64)1 << 63);

        public const UInt32 NOBITS = 0;

        #endregion Bit fields

        public const double SIN45 = 0.7071067811865476;

        /// <summary>
        /// Sine values at steps of 11.25 degrees from 0 to 90 degrees, nine entries, indexed by
        /// step 0 to 8. QuickSin folds every other angle onto this quarter.
        /// </summary>
        private static readonly double[] S_QCS = { 0.0, 0.19509032201612828, 0.3826834323650898, 0.5555702330196022, SIN45, 0.8314696123025452, 0.9238795325112867, 0.9807852804032304, 1.0 };

        // epsilon value used to snap to 0, 90, 180, 270
        public const double DBL_SNAP_FUDGE = 0.00000000001;
        // epsilon value used to validate certain measurements
        public const double DBL_EPSILON = 0.001;
        // epsilon value used in comparing radial/polar coordinates
        public const double VECSORT_EPSILON = 0.00001;
        // generic epsilon value to be used in lieu of hard-coding epsilons
        public const double DBL_SMALL_EPSILON = 0.000001;
        // epsilon value used in comparing original and reconstituded (via FeetInches)
        // distance values to check for round trip fidelity
        public const double DIST_COMPARE_EPSILON = 0.01;

        // epsilon value used to validate coordinate values (ie: not wildly bogus)
        public const int COORD_EPSILON = 3;

        /// <summary>
        /// Entry n is ten to the minus n, so DOUBLE_SUB_POWERS_OF_TEN[2] is 0.01, the smallest step
        /// at 2 decimal places. Valid indexes are 0 to 16.
        /// </summary>
        public static readonly double[] DOUBLE_SUB_POWERS_OF_TEN = { 1.0, 0.1, 0.01, 0.001, 0.0001,0.00001,0.000001,0.0000001,0.00000001,0.000000001,0.0000000001,0.00000000001,0.000000000001,0.0000000000001,0.00000000000001,0.000000000000001,0.0000000000000001 };
        public static readonly float[] FLOAT_SUB_POWERS_OF_TEN = { 1.0f, 0.1f, 0.01f, 0.001f, 0.0001f, 0.00001f, 0.000001f, 0.0000001f, 0.00000001f, 0.000000001f };
        /// <summary>
        /// Descending order: index 0 is ten million and index 7 is 1.
        /// </summary>
        public static readonly int[] INT_POWERS_OF_TEN = { 10000000, 1000000, 100000, 10000, 1000, 100, 10, 1 };


        /// <summary>
        /// Two nulls count as equal and a null never equals a value. Two values are equal when they
        /// lie within DBL_SMALL_EPSILON of each other.
        /// </summary>
        public static bool AreEqual(double? d1, double? d2)
        {
            if (!d1.HasValue || !d2.HasValue)
            {
                return (!d1.HasValue && !d2.HasValue);
            }
            return (SysMath.CompareDoubles(d1.Value, d2.Value) == 0);
        }

        // Returns -1 if d1 < d2, 0 if d1 = d2, and 1 if d1 > d2.
        public static int CompareDoubles(double d1, double d2)
        {
            // Values closer than DBL_SMALL_EPSILON compare as equal, so this is not a strict total
            // order. For example, a can equal b and b can equal c while a still differs from c.
            if (Math.Abs(d1 - d2) < SysMath.DBL_SMALL_EPSILON)
            {
                return 0;
            }
            else if (d1 < d2)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public static int CompareFloats(float d1, float d2)
        {
            // Floats use a coarser fixed tolerance of 0.0001, because float precision runs out far
            // sooner than double.
            if (Math.Abs(d1 - d2) < 0.0001)
            {
                return 0;
            }
            else if (d1 < d2)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public static bool DoubleEQ(double x, double v)
        {
            return SysMath.DoubleEQ(x, v, SysMath.DBL_EPSILON);
        }

        /// <summary>
        /// Inclusive tolerance: DoubleEQ(1.0, 1.001, 0.001) is true. If either value is NaN, diff
        /// is NaN, both tests fail, and the result is false.
        /// </summary>
        public static bool DoubleEQ(double x, double v, double e)
        {
            var diff = (x > v) ? (x - v) : (v - x);
            return ((diff >= 0.0) && (diff <= e));
        }

        public static bool DoubleLE(double x, double v)
        {
            return SysMath.DoubleLE(x, v, SysMath.DBL_EPSILON);
        }

        public static bool DoubleLE(double x, double v, double e)
        {
            var diff = (x > v) ? (x - v) : (v - x);
            // Less-or-equal means either within e of v, or strictly below it.
            return (((diff >= 0.0) && (diff <= e)) || (x < v));
        }

        public static bool DoubleGE(double x, double v)
        {
            return SysMath.DoubleGE(x, v, SysMath.DBL_EPSILON);
        }

        public static bool DoubleGE(double x, double v, double e)
        {
            var diff = (x > v) ? (x - v) : (v - x);
            return (((diff >= 0.0) && (diff <= e)) || (x > v));
        }

        public static bool DoubleLT(double x, double v)
        {
            return SysMath.DoubleLT(x, v, SysMath.DBL_EPSILON);
        }

        public static bool DoubleLT(double x, double v, double e)
        {
            var diff = (x > v) ? (x - v) : (v - x);
            // Strictly less means more than e below v. A value within e of v is treated as equal,
            // so the result is false.
            return (((diff >= 0.0) && (diff <= e)) ? false : (x < v));
        }

        public static bool DoubleGT(double x, double v)
        {
            return SysMath.DoubleGT(x, v, SysMath.DBL_EPSILON);
        }

        public static bool DoubleGT(double x, double v, double e)
        {
            var diff = (x > v) ? (x - v) : (v - x);
            return (((diff >= 0.0) && (diff <= e)) ? false : (x > v));
        }

        // because of an IEEE rounding problem, we need to ensure that numbers 
        // like 7.9999999998 round up to 8.0
        public static double Ceiling(double num)
        {
            // Subtracting the epsilon keeps tiny overshoots from rounding up a whole step:
            // 8.0000000001 gives 8, not 9. The catch is that any value less than 1e-6 above a
            // whole number also stays on that whole number.
            return Math.Ceiling(num - SysMath.DBL_SMALL_EPSILON);
        }

        /// <summary>
        /// The nudge away from zero makes a half that is stored just below .5, such as 2.675, round
        /// away from zero. Math.Round on its own may round it down, or to even.
        /// </summary>
        public static double Round(double num, int places)
        {
            if (num < 0)
            {
                // Above a magnitude of 10000 the fudge grows to 1e-8, because 1e-11 is lost in a
                // double's precision at that size.
                if (num < -10000)
                {
                    return Math.Round(num - 0.00000001, places);
                }
                return Math.Round(num - SysMath.DBL_SNAP_FUDGE, places);
            }
            else
            {
                if (num > 10000)
                {
                    return Math.Round(num + 0.00000001, places);
                }
                return Math.Round(num + SysMath.DBL_SNAP_FUDGE, places);
            }
        }

        public static int RoundDoubleToInt(double d)
        {
            // The cast truncates towards 0, so this rounds halves away from zero.
            return (int)(d + ((d > 0) ? 0.5 : -0.5));
        }

        /// <summary>
        /// Works by smearing the highest set bit into all the bits below it and then adding one.
        /// For example, 5 becomes 4, then 7, then 8. Exact powers of two return themselves because
        /// of the first decrement. An input of 0 returns 0, and inputs above 2^30 overflow.
        /// </summary>
        public static int RoundUpToPowerOf2(int num)
        {
            num--;
            num |= (num >> 1);
            num |= (num >> 2);
            num |= (num >> 4);
            num |= (num >> 8);
            num |= (num >> 16);
            num++;

            return num;
        }

        /// <summary>
        /// Population standard deviation, dividing by the count rather than count minus one. For
        /// {2, 4}, the mean is 3 and the result is 1. A null or empty array gives 0 and a mean of
        /// 0.
        /// </summary>
        public static double StandardDeviation(double[] nums, out double mean)
        {
            if ((nums == null) || (nums.Length == 0))
            {
                mean = 0.0;
                return 0.0;
            }
            var count = nums.Length;
            mean = DoubleArraySum(nums) / (double)count;
            var varianceSum = 0.0;
            for (var i = 0; i < count; i++)
            {
                // variance is xi - mean, sqrd
                var variance = nums[i] - mean;
                varianceSum += variance * variance;
            }
            return Math.Sqrt(varianceSum / (double)count);
        }

        /// <summary>
        /// The whole mismatch goes into the last non-zero element, so the sum equals total. If
        /// every element is zero, the first element is set to total.
        /// </summary>
        public static void AdjustTotal(double[] resultArray, double total)
        {
            if (resultArray == null)
            {
                return;
            }
            int len = resultArray.Length;
            if (len == 0)
            {
                return;
            }

            double sum = 0.0;
            int i = 0;
            for (; i < len; i++)
            {
                sum += resultArray[i];
            }
            // A mismatch smaller than DBL_SMALL_EPSILON is left untouched.
            if (0 != SysMath.CompareDoubles(total, sum))
            {
                for (i = len - 1; i >= 0; --i)
                {
                    if (resultArray[i] != 0)
                    {
                        resultArray[i] += (total - sum);
                        break;
                    }
                }

                // sum of given factored array is 0, perhaps user requested
                // some number for total even remotely related to these factors
                // in that case, stick the whole thing into the first factor
                if (-1 == i)
                {
                    resultArray[0] = total;
                }
            }
        }

        // Rounds the values of resultArray to decPlaces decimal places and adjusts them so that their sum equals total.
        public static void AdjustTotalDecisively(double[] resultArray, double total, int decPlaces)
        {
            // Sanity check. Must be an array with at least one element.
            bool invalidArrayArg = (resultArray == null || resultArray.Length == 0);
            if (invalidArrayArg)
            {
                return;
            }

            List<AdjRankingInfo> negRndingDiffs; // Elements whose rounded value is greater than the original value.
            List<AdjRankingInfo> posRndingDiffs; // Elements whose rounded value is less than the original value.
            List<AdjRankingInfo> zeros;

            double roundedTotal = FillDifferenceLists(resultArray, decPlaces, out negRndingDiffs, out posRndingDiffs, out zeros); // Gets total of rounded number values


            // If not approximately equal, then adjust total as needed.
            double origTotal = SysMath.Round(total, decPlaces); 
            // For example, 1/3 three times rounded to 0 places gives 0+0+0=0, but total 1 rounds
            // to 1. So one element gets +1, giving 1, 0, 0.
            if (SysMath.CompareDoubles(roundedTotal, origTotal) != 0)
            {
                double totalDifference = Round(origTotal - roundedTotal, decPlaces); // The difference between original total and aggregation of doubles in the array.
                double incrementPowerOfTen = DOUBLE_SUB_POWERS_OF_TEN[decPlaces]; // The smallest step at decPlaces decimal places, added to (or subtracted from) single values.
                                                                                // For instance 42.65, 22.30 and 2.31 would require a 0.01 increment to match a total of say 67.25 with exactly 2 decimal places.

                List<AdjRankingInfo> listToUseForAdj;
                // A negative difference means the rounded parts came out too high, so elements
                // that were rounded up give back a step first.
                if (Sign(totalDifference) < 0) // Either we add [Greater Total Than Reported] or subtract [Lesser Total Than Reported] to get exact value.
                {
                    incrementPowerOfTen = -incrementPowerOfTen;
                    listToUseForAdj = SysMath.GetListPreparedForAdjustments(negRndingDiffs, posRndingDiffs, zeros); // if Sign < 0, this chooses negRndingDiffs (if not empty) as list to adjust by subtract
                }
                else
                {
                    listToUseForAdj = SysMath.GetListPreparedForAdjustments(posRndingDiffs, negRndingDiffs, zeros); // if Sign > 0, this chooses posRndingDiffs (if not empty) as list to adjust by adding
                }
                // Steps are taken from the chosen list only, cycling through it until the
                // difference is used up.
                AdjustTotalBasedOnRanking(listToUseForAdj, resultArray, decPlaces, totalDifference, incrementPowerOfTen);
            }
        }

        private static double FillDifferenceLists(double[] resultArray, int decPlaces, out List<AdjRankingInfo> negRndingDiffs, out List<AdjRankingInfo> posRndingDiffs, out List<AdjRankingInfo> zeros)
        {
            negRndingDiffs = null;
            posRndingDiffs = null;
            zeros = null;
            double total = 0; // Sum of the rounded elements.
            if (resultArray == null) return total;
            int count = resultArray.Length;
            int len = resultArray.Length;
            for (int i = 0; i < len; i++)
            {
                // Round each non-zero element, add it to the total and record its rounding difference.
                double d = resultArray[i];
                // Near-zero elements are kept aside and not rounded. They are used for the
                // adjustment only when no element changed in rounding.
                if (SysMath.CompareDoubles(d, 0) == 0)
                {
                    zeros = zeros ?? new List<AdjRankingInfo>(count);
                    zeros.Add(new AdjRankingInfo(i, 0d));
                }
                else
                {
                    double roundTo = SysMath.Round(resultArray[i], decPlaces); // Round rounds to decPlaces decimals.
                    resultArray[i] = roundTo;
                    double difference = d - roundTo;
                    // An element that rounded exactly, with difference 0, goes into the positive
                    // list.
                    if (Sign(difference) < 0) // Negative rounding difference, the rounded value is greater than the original value.
                    {
                        negRndingDiffs = negRndingDiffs ?? new List<AdjRankingInfo>(count);
                        negRndingDiffs.Add(new AdjRankingInfo(i, -difference));
                    }
                    else // Positive rounding difference, the rounded value is less than or equal to the original value.
                    {
                        posRndingDiffs = posRndingDiffs ?? new List<AdjRankingInfo>(count);
                        posRndingDiffs.Add(new AdjRankingInfo(i, difference));
                    }

                    total += roundTo;
                }
            }
            return total;
        }

        /// <summary>
        /// The preferred list is ranked with the largest rounding error first, so the element that
        /// was most distorted absorbs the first step. The fallback list is ranked by index. Any of
        /// the results may be null.
        /// </summary>
        private static List<AdjRankingInfo> GetListPreparedForAdjustments(List<AdjRankingInfo> list1, List<AdjRankingInfo> list2, List<AdjRankingInfo> zeros)
        {
            // Choose the first non-empty list in the order: list1, list2, zeros
            if (list1 != null && list1.Count > 0)
            {
                list1.Sort(AdjRankingInfo.CompareTo_HighestToLowest); // Sort descendingly by rounding difference.
                return list1;
            }
            if (list2 != null && list2.Count > 0)
            {
                // The fallback list is sorted by index, using AdjRankingInfo.CompareTo.
                list2.Sort(); // if (list1 is empty) and (list2 has elements) then sort list2 by index
                return list2;
            }
            return (zeros);// if (list1, list2 are empty) choose zeros
        }

        /// <summary>
        /// totalDiff must be a whole multiple of incrementAmt with the same sign. Each pass rounds
        /// to decPlaces so the drift cannot build up. The loop relies on that to end, because it
        /// has no other exit.
        /// </summary>
        private static void AdjustTotalBasedOnRanking(List<AdjRankingInfo> list, double[] resultArray, int decPlaces, double totalDiff, double incrementAmt)
        {
            if (list == null || list.Count == 0)
            {
                return;
            }

            while (true)
            {
                // Go through the list and add or subtract incrementAmt until the difference is used up
                foreach (AdjRankingInfo curr in list)
                {

                    resultArray[curr.Index] = SysMath.Round(resultArray[curr.Index] + incrementAmt, decPlaces);
                    // Rounding after every step keeps floating error from carrying the difference
                    // past zero, which would keep the loop from ending.
                    totalDiff = SysMath.Round(totalDiff - incrementAmt, decPlaces);
                    if (0 == SysMath.CompareDoubles(totalDiff, 0))
                    {
                        return;
                    }
                }
            }
        }

        // resultArray[row][x] incr/decremented to meet a given total
        public static void AdjustTotal(double[,] resultArray, int row, double total)
        {
            if (resultArray == null)
            {
                return;
            }
            int len = resultArray.GetLength(1);// cols
            if (len == 0)
            {
                return;
            }

            double sum = 0.0;
            int i = 0;
            for (; i < len; i++)
            {
                sum += resultArray[row, i];
            }
            if (0 != SysMath.CompareDoubles(total, sum))
            {
                for (i = len - 1; i >= 0; --i)
                {
                    if (resultArray[row, i] != 0)
                    {
                        resultArray[row, i] += (total - sum);
                        break;
                    }
                }

                // sum of given factored array is 0, perhaps user requested
                // some number for total even remotely related to these factors
                // in that case, stick the whole thing into the first factor
                if (-1 == i)
                {
                    resultArray[row, 0] = total;
                }
            }
        }

        /// <summary>
        /// outOfContention must be at least as long as resultArray. Flagged elements are neither
        /// counted in the sum nor changed.
        /// </summary>
        public static void AdjustTotal(double[] resultArray, double total, bool[] outOfContention)
        {
            if (resultArray == null)
            {
                return;
            }
            int len = resultArray.Length;
            if (len == 0)
            {
                return;
            }
            double sum = 0.0;
            int i = 0;
            for (; i < len; i++)
            {
                if (!outOfContention[i])
                {
                    sum += resultArray[i];
                }
            }
            if (SysMath.CompareDoubles(total, sum) != 0)
            {
                for (i = len - 1; i >= 0; --i)
                {
                    if (!outOfContention[i] && resultArray[i] != 0)
                    {
                        resultArray[i] += (total - sum);
                        break;
                    }
                }

                // sum of given factored array is 0, perhaps user requested
                // some number for total even remotely related to these factors
                // in that case, stick the whole thing into the first factor that is not out of contention
                if (-1 == i)
                {
                    for (i = 0; i < len; ++i)
                    {
                        if (!outOfContention[i])
                        {
                            resultArray[i] = total;
                            break;
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Scales the list so it sums to total. For example, {1, 3} with total 8 gives {2, 6}.
        /// decPlaces null skips rounding, and roundTotal only matters when decPlaces is given.
        /// </summary>
        public static void ProportionallyAdjustTotal(double[] list, double total, int? decPlaces, bool roundTotal)
        {
            if (list == null || list.Length == 0)
            {
                return;
            }
            int len = list.Length;
            
            // Sum the list.
            double listTotal = 0.0;
            int zeroElements = 0;  
            int i;
            for (i = 0; i < len; i++)
            {
                if (list[i] == 0)
                {
                    ++zeroElements;
                }
                listTotal += list[i];
            }

            double adjFactor;

            // If all elements are zero then divide total equally
            if (zeroElements == len)
            {
                // If every element is zero, there are no proportions to follow, so total is split
                // evenly: total 9 over 3 elements gives 3 each.
                adjFactor = total / (double)len;
                for (i = 0; i < len; i++)
                {
                    list[i] = adjFactor;
                }
            }
            else
            {
                // otherwise compare sum of list to total given; if there's a difference, adjust
                double diffToAdj = total - listTotal;
                if (diffToAdj != 0.0)
                {
                    // A list that sums to zero, such as {2, -2}, cannot be scaled by proportion
                    // because dividing by listTotal would be division by zero. So each non-zero
                    // element gets an equal share.
                    if (listTotal == 0)
                    {
                        // If the list sums to zero, distribute the difference equally.
                        adjFactor = diffToAdj / (len - zeroElements);
                        for (i = 0; i < len; i++)
                        {
                            // Skip elements that contain zero.
                            if (list[i] != 0)
                            {
                                list[i] += adjFactor;
                            }
                        }
                    }
                    else
                    {
                        // Use percent factoring to adjust the total
                        for (i = 0; i < len; i++)
                        {
                            // Each element gains the difference in proportion to its share of the
                            // current sum.
                            double listPerc = list[i] / listTotal;

                            double validPoints = listPerc * diffToAdj;
                            list[i] += validPoints;
                        }
                    }
                }
            }

            // Smooth out the values in the list to the given decimal places, then
            // adjust what was lost (or gained) so the sum matches total.
            if (decPlaces != null)
            {
                // Rounding carries each remainder forward. The final AdjustTotal then puts what is
                // left over on the last non-zero element.
                SmoothDoubleArray(list, (int)decPlaces);
            }
            if (roundTotal == true && decPlaces != null)
            {
                AdjustTotal(list, SysMath.Round(total, (int)decPlaces));
            }
            else
            {
                AdjustTotal(list, total);
            }


        }
        // Like the above but for one row of a two-dimensional array.
        public static void ProportionallyAdjustTotal(double[,] list, int row, double total, int decPlaces, bool roundTotal)
        {
            if (list == null)
            {
                return;
            }
            int len = list.GetLength(1);
            if (len == 0)
            {
                return;
            }
            
            // Sum the list.
            double listTotal = 0.0;
            int zeroElements = 0;
            int i;
            for (i = 0; i < len; i++)
            {
                if (list[row, i] == 0)
                {
                    ++zeroElements;
                }
                listTotal += list[row, i];
            }

            double adjFactor;
            // If all elements are zero then divide total equally
            if (zeroElements == len)
            {
                adjFactor = total / (double)len;
                for (i = 0; i < len; i++)
                {
                    list[row, i] = adjFactor;
                }
            }
            else
            {
                // otherwise compare sum of list to total given; if there's a difference, adjust
                double diffToAdj = total - listTotal;
                if (diffToAdj != 0.0)
                {
                    if (listTotal == 0)
                    {
                        // If the list sums to zero, distribute the difference equally.
                        adjFactor = diffToAdj / (len - zeroElements);
                        for (i = 0; i < len; i++)
                        {
                            // Skip elements that contain zero.
                            if (list[row, i] != 0)
                            {
                                list[row, i] += adjFactor;
                            }
                        }
                    }
                    else
                    {
                        // Use percent factoring to adjust the total
                        for (i = 0; i < len; i++)
                        {
                            double listPerc = list[row, i] / listTotal;

                            double validPoints = listPerc * diffToAdj;

                            list[row, i] += validPoints;
                        }
                    }
                }
            }

            // Smooth out the values in the list to the given decimal places, then
            // adjust what was lost (or gained) so the sum matches total.
            SmoothDoubleArray(list, row, decPlaces);
            if (roundTotal)
            {
                AdjustTotal(list, row, SysMath.Round(total, decPlaces));
            }
            else
            {
                AdjustTotal(list, row, total);
            }
        }

        // Proportionally adjust a list to a given sum, honoring minimum values.
        public static void ProportionallyAdjustTotal(double[] list, double?[] mins, double total, int decPlaces, bool roundTotal)
        {
            ProportionallyAdjustTotal(list, mins, total, decPlaces, roundTotal, false);
        }

        // Proportionally adjust a list to a given sum, honoring minimum values.
        public static void ProportionallyAdjustTotal(double[] list, double?[] mins, double total, int decPlaces, bool roundTotal, bool ignoreMinTotal)
        {
            if (list == null)
            {
                return;
            }
            int len = list.Length;
            if (len == 0)
            {
                return;
            }
            // Elements that have been fixed at their minimum take no further part in the adjustment.
            bool[] outOfContention = new bool[len];
            double listTotal;
            int zeroElements;
            bool needToAdjustForMins;
            // Each pass may pin more elements at their minimum. The loop ends once a pass pins
            // none, and each element can be pinned only once.
            do
            {
                // Sum the list. Count how many zero valued elements exist.
                listTotal = 0.0; zeroElements = 0;
                for (int i = 0; i < len; i++)
                {
                    if (!outOfContention[i])
                    {
                        if (list[i] == 0)
                        {
                            ++zeroElements;
                        }
                        listTotal += list[i];
                    }
                }

                // If all elements are zero then divide total equally.
                if (zeroElements == len)
                {
                    double adjFactor = total / (double)len;
                    for (int i = 0; i < len; i++)
                    {
                        if (!outOfContention[i])
                        {
                            list[i] = adjFactor;
                        }
                    }
                }
                else
                {
                    // Compare sum of list to total given; if there's a difference, adjust.
                    double diffToAdj = total - listTotal;
                    if (diffToAdj != 0.0)
                    {
                        if (listTotal == 0)
                        {
                            // If the list sums to zero, distribute the difference equally.
                            double adjFactor = diffToAdj / (len - zeroElements);
                            for (int i = 0; i < len; i++)
                            {
                                // Skip elements out of contention, or that have zero as their value.
                                if (!outOfContention[i] && list[i] != 0)
                                {
                                    list[i] += adjFactor;
                                }
                            }
                        }
                        else
                        {
                            // Use percent factoring to adjust the total.
                            for (int i = 0; i < len; i++)
                            {
                                if (!outOfContention[i])
                                {
                                    double listPerc = list[i] / listTotal;

                                    double validPoints = listPerc * diffToAdj;
                                    list[i] += validPoints;
                                }
                            }
                        }
                    }


                }

                // Smooth out the values in the list to the given decimal places, then
                // adjust what was lost (or gained) so the sum matches total.
                SmoothDoubleArray(list, decPlaces, outOfContention);
                if (roundTotal)
                {
                    AdjustTotal(list, SysMath.Round(total, decPlaces), outOfContention);
                }
                else
                {
                    AdjustTotal(list, total, outOfContention);
                }
                
                // Any element below its minimum is set to the minimum, taken out of contention,
                // and the remaining total is distributed again.
                needToAdjustForMins = false;
                if (mins != null)
                {
                    for (int i = 0; i < len; i++)
                    {
                        if (!outOfContention[i])
                        {
                            if (mins[i] != null)
                            {
                                double comp = (double)mins[i];
                                if (SysMath.CompareDoubles(list[i], comp) < 0)
                                {
                                    // A pinned element's minimum is taken out of the total unless
                                    // ignoreMinTotal is set, so the remaining elements share what is left.
                                    if (!ignoreMinTotal)
                                    {
                                        total = total - comp;
                                    }
                                    outOfContention[i] = true;
                                    list[i] = comp;
                                    needToAdjustForMins = true;
                                }
                            }
                        }
                    }
                }
            } while (needToAdjustForMins);
        }

        // Rounds the values to decPlaces decimal places, carrying the rounding error on to the next element in contention.
        public static void SmoothDoubleArray(double[] list, int decPlaces, bool[] outOfContention)
        {
            // Sanity check. Must be an array.
            if (list == null)
            {
                return;
            }

            int len = list.Length;
            double carry = 0.0;
            for (int curr = 0; curr < len; curr++)
            {
                if (!outOfContention[curr])
                {
                    list[curr] += carry;
                    double concrete = Math.Round(list[curr], decPlaces);
                    // The carry can be negative when the value was rounded up.
                    carry = list[curr] - concrete;
                    list[curr] = concrete;
                }
            }
        }

        // Like above but without out of contention elements.
        public static void SmoothDoubleArray(double[] list, int decPlaces)
        {
            // Sanity check. Must be an array.
            if (list == null)
            {
                return;
            }

            int len = list.Length;
            for (int curr = 0; curr < len; curr++)
            {
                double concrete = Math.Round(list[curr], decPlaces);
                double carried = list[curr] - concrete;
                if (curr + 1 < len)
                {
                    list[curr + 1] += carried;
                }
                list[curr] = concrete;
            }
        }

        // Like above but for one row of a two-dimensional array.
        public static void SmoothDoubleArray(double[,] list, int row, int decPlaces)
        {
            // Sanity check. Must be an array.
            if (list == null)
            {
                return;
            }
            int cols = list.GetLength(1);
            for (int curr = 0; curr < cols; curr++)
            {
                double concrete = Math.Round(list[row, curr], decPlaces);
                double carried = list[row, curr] - concrete;
                if (curr + 1 < cols)
                {
                    list[row, curr + 1] += carried;
                }
                list[row, curr] = concrete;
            }
        }

        public static double DoubleArraySum(double[] list)
        {
            // Sanity check. Must be an array.
            if (list == null)
            {
                return 0.0;
            }

            int len = list.Length;
            double total = 0.0;
            for (int i = 0; i < len; i++)
            {
                total += list[i];
            }
            return total;
        }

        /// <summary>
        /// The value is in feet. For example, 2.51 feet is 30.12 inches, which rounds to 30 inches
        /// and gives 2.5 feet.
        /// </summary>
        public static double RoundFeetInchesValueToNearestInch(double feetInchVal)
        {
            return SysMath.Round(feetInchVal * 12.0, 0) / 12.0;
        }

        // Subtracts the smaller value from the larger one and sets the smaller one to zero.
        public static void ReduceLargeSetSmallToZero(ref double num1, ref double num2)
        {
            if (0 < SysMath.CompareDoubles(num1, num2))
            {
                num1 -= num2;
                num2 = 0.0;
            }
            else
            {
                num2 -= num1;
                num1 = 0.0;
            }
        }

        public static bool IsOdd(int num)
        {
            // Uses a not-equal test because a negative odd number gives a remainder of -1, not 1.
            return (num % 2 != 0);
        }

        public static int Other(int x)
        {
            return ((x == 0) ? (1) : (0));
        }

        public static bool IsNegative(double x)
        {
            return (x < 0.0);
        }

        /// <summary>
        /// Open interval of plus or minus 1e-6. IsZeroOrNegative uses the same upper bound.
        /// </summary>
        public static bool IsZero(double d)
        {
            return ((-1.0e-06 < d) && (d < SysMath.DBL_SMALL_EPSILON));
        }

        public static bool IsZeroOrNegative(double d)
        {
            return (d < SysMath.DBL_SMALL_EPSILON);
        }

        public static double AtLeastZero(double d)
        {
            return ((d < 0.0) ? 0.0 : d);
        }

        public static double KeepInRange(double val, double min, double max)
        {
            if (val < min)
            {
                return min;
            }
            if (val > max)
            {
                return max;
            }
            return val;
        }

        /// <summary>
        /// intPart is truncated toward zero. The returned fraction is always non-negative, so -2.5
        /// gives -2 and 0.5. Values beyond the int range overflow the cast.
        /// </summary>
        public static double ModF(double val, out double intPart)
        {
            intPart = (int)val;
            return Math.Abs(val - intPart);
        }

        /// <summary>
        /// Skips the square root when at most one component is non-zero. The result is the same as
        /// the full Euclidean length.
        /// </summary>
        public static double FastLength(double x, double y, double z)
        {
            if (x == 0)
            {
                if (y == 0)
                {
                    return ((z == 0) ? (0.0) : Math.Abs(z));
                }
                return (((z == 0) ? Math.Abs(y) : Math.Sqrt(y * y + z * z)));
            }
            if (y == 0)
            {
                return ((z == 0) ? (Math.Abs(x)) : (Math.Sqrt(x * x + z * z)));
            }
            return (z == 0) ? (Math.Sqrt(x * x + y * y)) : (Math.Sqrt(x * x + y * y + z * z));
        }

        // sign function
        // return -1 if a < 0. return 0 if a = 0. return 1 if a > 0.
        public static int Fsign(double a)
        {
            return SysMath.Fsign(a, SysMath.DBL_EPSILON);
        }

        /// <summary>
        /// Any value within e of zero counts as zero. The default e is 0.001.
        /// </summary>
        public static int Fsign(double a, double e)
        {
            if (SysMath.DoubleEQ(a, 0.0, e))
            {
                return 0;
            }
            return (a < 0.0) ? (-1) : (1);
        }

        // Returns the octant of the vector (x,y): even values lie on an axis, odd values between axes.
        public static uint VQuadrant(double x, double y, double eps)
        {
            // A zero vector, with both components within eps of zero, reports 6, because the y
            // test fails.
            if (SysMath.DoubleEQ(x, 0.0, eps))
            {
                return ((y > 0.0) ? 2u : 6u); // 2u is 90 (in degrees) and 6u is 270.
            }
            if (SysMath.DoubleEQ(y, 0.0, eps))
            {
                return ((x > 0.0) ? 0u : 4u); // 0 is 0 (360) 4u is 180
            }
            if (x > 0.0)
            {
                return ((y > 0.0) ? 1u : 7u); // 1u is 0-90, 7u is 270-360.
            }
            return ((y > 0.0) ? 3u : 5u); // 3 is 90-180, 5 is 180-270.
        }

        // indicates if the arguments are about the same distance (within the default DIST_COMPARE_EPSILON).
        public static bool DistCmp(double d0, double d1)
        {
            return SysMath.DistCmp(d0, d1, SysMath.DIST_COMPARE_EPSILON);
        }

        /// <summary>
        /// A ratio test, so the tolerance grows with magnitude: 100 and 100.5 give a ratio of about
        /// 0.995, which is within 0.01. If either value is 0, the absolute tolerance 1+e is used
        /// instead.
        /// </summary>
        public static bool DistCmp(double d0, double d1, double e)
        {
            if (d0 != 0.0 && d1 != 0.0)
            {
                double d = ((d0 > d1) ? (d1 / d0) : (d0 / d1));
                return SysMath.DoubleEQ(d, 1.0, e);
            }
            return SysMath.DoubleEQ(d0, d1, 1.0 + e);
        }

        // num / denom if denom != 0 else 0
        public static double SafeDivide(double num, double denom)
        {
            // Any denominator within plus or minus 1e-6 counts as zero.
            return (SysMath.IsZero(denom)) ? (0.0) : (num / denom);
        }

        #region Flag handling functions

        public static void SetFlag(ref uint flags, uint setFlag)
        {
            flags |= setFlag;
        }

        public static void SetFlag(ref UInt64 flags, UInt64 setFlag)
        {
            flags |= setFlag;
        }

        public static void ToggleFlag(ref uint flags, uint toggleFlag)
        {
            flags ^= toggleFlag;
        }

        public static void ToggleFlag(ref UInt64 flags, UInt64 toggleFlag)
        {
            flags ^= toggleFlag;
        }

        public static void ClearFlag(ref uint flags, uint clearFlag)
        {
            flags &= ~clearFlag;
        }

        public static void ClearFlag(ref UInt64 flags, UInt64 clearFlag)
        {
            flags &= ~clearFlag;
        }

        public static bool IsFlagOn(uint flags, uint tstFlag)
        {
            return ((flags & tstFlag) != 0u);
        }

        public static bool IsFlagOn(UInt64 flags, UInt64 tstFlag)
        {
            return ((flags & tstFlag) != 0UL);
        }

        public static bool IsFlagOff(uint flags, uint tstFlag)
        {
            return ((flags & tstFlag) == 0u);
        }

        public static bool IsFlagOff(UInt64 flags, UInt64 tstFlag)
        {
            return ((flags & tstFlag) == 0UL);
        }

        /// <summary>
        /// True only if flags equals tstFlag exactly, with no other bits set.
        /// </summary>
        public static bool IsOnlyFlag(uint flags, uint tstFlag)
        {
            return (flags == tstFlag);
        }

        public static bool IsOnlyFlag(UInt64 flags, UInt64 tstFlag)
        {
            return (flags == tstFlag);
        }

        public static void AssignFlag(ref uint flags, uint setFlag, bool cond)
        {
            if (cond)
            {
                SysMath.SetFlag(ref flags, setFlag);
            }
            else
            {
                SysMath.ClearFlag(ref flags, setFlag);
            }
        }

        public static void AssignFlag(ref UInt64 flags, UInt64 setFlag, bool cond)
        {
            if (cond)
            {
                SysMath.SetFlag(ref flags, setFlag);
            }
            else
            {
                SysMath.ClearFlag(ref flags, setFlag);
            }
        }

        #endregion Flag handling functions

        #region Quick sine and cosine approximations

        // Angles are given as steps of 11.25 degrees, so 32 steps make the full circle of 360 degrees.
        public static double QuickSin(int a)
        {
            if (a < 0)
            {
                // Only one turn is added, so inputs below -32 would still be negative; the masking
                // below relies on two's-complement wraparound for those.
                a += 32;
            }
            bool neg = (a & 16) != 0; // second half of the circle
            // Keeps the position within a half circle, 0 to 15, and then mirrors steps 9 to 15
            // onto 7 to 1.
            a &= (16 - 1);
            if (8 < a)
            {
                a = 16 - a;
            }
            return (neg ? -SysMath.S_QCS[a] : SysMath.S_QCS[a]);
        }
        public static double QuickCos(int a)
        {
            // cos(a) = sin(a+8). Inputs above 23 wrap down by 24 instead, which also lands on a+8
            // modulo 32.
            a = ((23 < a) ? (a - 24) : (a + 8)); // shift by a quarter cycle (8 steps)
            return SysMath.QuickSin(a);
        }
        public static int QuickAngle(double degrees)
        {
            // The result is in QuickSin steps. For example, 45 degrees gives 4, and halves round
            // away from zero.
            return SysMath.RoundDoubleToInt(degrees / 11.25); // number of 11.25 degree steps
        }
        public static double DegToRad(double theta)
        {
            return theta * (Math.PI / 180);
        }

        public static double RadToDeg(double theta)
        {
            return theta * (180 / Math.PI);
        }

        #endregion

        #endregion statics
    }

    //#############################################################################################
    internal class AdjRankingInfo : IComparable
    {

        public AdjRankingInfo(int index, double amt)
        {
            this.Index = index;
            this.Amt = amt; // The rounding difference of the element at the given index.
        }

        // Compares by index.
        public int CompareTo(object obj)
        {
            AdjRankingInfo other = obj as AdjRankingInfo;
            // Indexes are compared through the double tolerance, and this equals an integer
            // comparison. The argument must be an AdjRankingInfo, or other is null and this
            // throws.
            if (SysMath.CompareDoubles((double)this.Index, other.Index) == 0)
            {
                return 0;
            }
            if (this.Index > other.Index)
            {
                return 1;
            }
            return -1;
        }

        // Sorts descendingly, the biggest rounding amount to the front of the list.
        public static int CompareTo_HighestToLowest(AdjRankingInfo thisObj, AdjRankingInfo obj)
        {
            double compValue = SysMath.CompareDoubles(thisObj.Amt, obj.Amt);
            if (compValue == 0)
            {
                return thisObj.CompareTo(obj);
            }
            if (compValue == 1)
            {
                return -1; 
            }
            else
            {
                return 1; 
            }
        }

        public AdjRankingInfo(AdjRankingInfo copy)
        {
            this.Index = copy.Index;
            this.Amt = copy.Amt;
        }

        public int Index
        {
            get; set;
        }
        public double Amt
        {
            get; set;
        }
    };


}
