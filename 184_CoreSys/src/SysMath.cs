/*
 * Static numeric helpers for tolerance-based comparison and rounding, for spreading a total over
 * an array so that its rounded parts still add up, for bit-flag masks, and for coarse trigonometry
 * on 32-step angles. The array methods change the caller's array in place and keep no state
 * between calls; the only static field is the read-only table QuickSin reads.
 * ProportionallyAdjustTotal runs in a fixed order: it spreads the total, calls SmoothDoubleArray
 * to round while carrying remainders forward, and then calls AdjustTotal to put any leftover on
 * the last non-zero entry. AdjustTotalDecisively instead takes FillDifferenceLists, then
 * GetListPreparedForAdjustments, then AdjustTotalBasedOnRanking.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
	public static class SysMath
	{

		#region Bit flags
		// Bare bit flags
		public const uint BIT0 = 1U;
		public const uint BIT1 = 2U;
		public const uint BIT2 = 4U;
		public const uint BIT3 = 8U;
		public const uint BIT4 = 16U;
		public const uint BIT5 = 32U;
		public const uint BIT6 = 64U;
		public const uint BIT7 = 128U;
		public const uint BIT8 = 256U;
		public const uint BIT9 = 512U;
		public const uint BIT10 = 1024U;
		public const uint BIT11 = 2048U;
		public const uint BIT12 = 4096U;
		public const uint BIT13 = 8192U;
		public const uint BIT14 = 16384U;
		public const uint BIT15 = 32768U;
		public const uint BIT16 = 65536U;
		public const uint BIT17 = 131072U;
		public const uint BIT18 = 262144U;
		public const uint BIT19 = 524288U;
		public const uint BIT20 = 1048576U;
		public const uint BIT21 = 2097152U;
		public const uint BIT22 = 4194304U;
		public const uint BIT23 = 8388608U;
		public const uint BIT24 = 16777216U;
		public const uint BIT25 = 33554432U;
		public const uint BIT26 = 67108864U;
		public const uint BIT27 = 134217728U;
		public const uint BIT28 = 268435456U;
		public const uint BIT29 = 536870912U;
		public const uint BIT30 = 1073741824U;
		public const uint BIT31 = 2147483648U;
		/// <summary>
		/// From bit 32 up the constants are ulong, because a uint holds only bits 0 to 31; the
		/// ulong overloads of the flag helpers take these.
		/// </summary>
		public const ulong BIT32 = 4294967296UL;
		public const ulong BIT33 = 8589934592UL;
		public const ulong BIT34 = 17179869184UL;
		public const ulong BIT35 = 34359738368UL;
		public const ulong BIT36 = 68719476736UL;
		public const ulong BIT37 = 137438953472UL;
		public const ulong BIT38 = 274877906944UL;
		public const ulong BIT39 = 549755813888UL;
		public const ulong BIT40 = 1099511627776UL;
		public const ulong BIT41 = 2199023255552UL;
		public const ulong BIT42 = 4398046511104UL;
		public const ulong BIT43 = 8796093022208UL;
		public const ulong BIT44 = 17592186044416UL;
		public const ulong BIT45 = 35184372088832UL;
		public const ulong BIT46 = 70368744177664UL;
		public const ulong BIT47 = 140737488355328UL;
		public const ulong BIT48 = 281474976710656UL;
		public const ulong BIT49 = 562949953421312UL;
		public const ulong BIT50 = 1125899906842624UL;
		public const ulong BIT51 = 2251799813685248UL;
		public const ulong BIT52 = 4503599627370496UL;
		public const ulong BIT53 = 9007199254740992UL;
		public const ulong BIT54 = 18014398509481984UL;
		public const ulong BIT55 = 36028797018963968UL;
		public const ulong BIT56 = 72057594037927936UL;
		public const ulong BIT57 = 144115188075855872UL;
		public const ulong BIT58 = 288230376151711744UL;
		public const ulong BIT59 = 576460752303423488UL;
		public const ulong BIT60 = 1152921504606846976UL;
		public const ulong BIT61 = 2305843009213693952UL;
		public const ulong BIT62 = 4611686018427387904UL;
		public const ulong BIT63 = 9223372036854775808UL;

		/// <summary>
		/// Empty mask: IsFlagOn with it is always false and IsFlagOff always true.
		/// </summary>
		public const uint NOBITS = (uint)(0);
		#endregion

		#region Constants
		public const double SIN45 = 0.70710678118654757;
		/// <summary>
		/// Round adds this amount away from zero for magnitudes up to 10000, so a value stored just
		/// under a midpoint still rounds up.
		/// </summary>
		public const double DBL_SNAP_FUDGE = 0.000000000010;	// Used for rounding
		/// <summary>
		/// Nine entries, indexed 0 to 8 by QuickSin after it folds the angle; values rise from 0.0
		/// to 1.0.
		/// </summary>
		private static readonly double[] s_qcs = new double[]{0.0, 0.19509032201612828, 0.3826834323650898, 0.5555702330196022, 0.7071067811865476,
																0.8314696123025452, 0.9238795325112867, 0.9807852804032304, 1.0};
		#endregion
		/// <summary>
		/// Default tolerance of the DoubleEQ/LE/GE/LT/GT family and Fsign; it is far looser than
		/// DBL_SMALL_EPSILON, which CompareDoubles uses.
		/// </summary>
		public const double DBL_EPSILON = 1e-3;
		public const double VECSORT_EPSILON = 1e-5;			// VECSORT
		public const double DBL_SMALL_EPSILON = 1e-6;
		public const double DIST_COMPARE_EPSILON = 1e-2;
		public const int COORD_EPSILON = 3;

		public static int CompareDoubles(double d1, double d2)
		{
			// Differences under 1e-6 count as equal, so CompareDoubles(1.0, 1.0000005) is 0.
			if (Math.Abs(d1 - d2) < DBL_SMALL_EPSILON)
				return 0;
			if (d1 < d2)
				return -1;
			return 1;
		}

		public static int CompareFloats(float d1, float d2)
		{
			// Floats get a coarser 1e-4 band than doubles.
			if (Math.Abs(d1 - d2) < 0.0001)
				return 0;
			if (d1 < d2)
				return -1;
			return 1;
		}

		public static bool DoubleEQ(double x, double v)
		{
			return DoubleEQ(x, v, DBL_EPSILON);
		}

		public static bool DoubleEQ(double x, double v, double e)
		{
			// del is never negative unless an input is NaN; then every test fails and DoubleEQ
			// returns false.
			double del = (x > v ? x - v : v - x);
			if (del >= 0 && del <= e)
				return true;
			return false;
		}

		public static bool DoubleLE(double x, double v)
		{
			return DoubleLE(x, v, DBL_EPSILON);
		}

		/// <summary>
		/// True when x is below v or within e of it (inclusive); with the default 1e-3,
		/// DoubleLE(1.0005, 1.0) is true.
		/// </summary>
		public static bool DoubleLE(double x, double v, double e)
		{
			double del = (x > v ? x - v : v - x);
			if (del >= 0 && del <= e)
				return true;
			return x < v;
		}
		public static bool DoubleGE(double x, double v)
		{
			return DoubleGE(x, v, DBL_EPSILON);
		}

		public static bool DoubleGE(double x, double v, double e)
		{
			double del = (x > v ? x - v : v - x);
			if (del >= 0 && del <= e)
				return true;
			return x > v;
		}

		public static bool DoubleLT(double x, double v)
		{
			return DoubleLT(x, v, DBL_EPSILON);
		}

		/// <summary>
		/// Values within e are not "less", so DoubleLT(1.0, 1.0005) is false under the default
		/// tolerance.
		/// </summary>
		public static bool DoubleLT(double x, double v, double e)
		{
			double del = (x > v ? x - v : v - x);
			if (del >= 0 && del <= e)
				return false;
			return x < v;
		}

		public static bool DoubleGT(double x, double v)
		{
			return DoubleGT(x, v, DBL_EPSILON);
		}

		public static bool DoubleGT(double x, double v, double e)
		{
			double del = (x > v ? x - v : v - x);
			if (del >= 0 && del <= e)
				return false;
			return x > v;
		}

		public static double Ceiling(double num)
		{
			// Subtracting 1e-6 first keeps noise from pushing a whole number up: 3.0000001 becomes
			// 2.9999991, whose ceiling is 3, not 4.
			return Math.Ceiling(num - DBL_SMALL_EPSILON);
		}

		public static double Round(double num, int places)
		{
			// Math.Round by default rounds a midpoint to even, so 0.125 at two places would give
			// 0.12; after the nudge away from zero it becomes 0.12500000001 and gives 0.13. Above
			// 10000 in magnitude a larger 1e-8 nudge is added instead.
			if (num < 0.0)
			{
				if (num < -10000.0)
					return Math.Round(num - 0.00000001, places);
				return Math.Round(num - DBL_SNAP_FUDGE, places);
			}

			if (num > 10000.0)
				return Math.Round(num + 0.00000001, places);
			return Math.Round(num + DBL_SNAP_FUDGE, places);
		}

		/// <summary>
		/// Rounds an amount to cents (two places), as Ixrerio.Rpt.DataReports' totals call it with no place count.
		/// </summary>
		public static double Round(double num)
		{
			return Round(num, 2);
		}

		public static int RoundDoubleToInt(double d)
		{
			// Adds half away from zero and truncates, so 2.5 gives 3 and -2.5 gives -3; checked
			// makes a result outside int range throw OverflowException.
			return checked((int)(d + (d > 0 ? 0.5f : -0.5f)));
		}

		public static int RoundUpToPowerOf2(int num)
		{
			// Decrementing first keeps exact powers unchanged: 8 goes to 7, the shifts smear its
			// top bit down to 7, and the increment gives 8 again; 5 goes to 4, then 7, then 8. An
			// input of 0 becomes -1, stays -1 through the shifts, and returns 0.
			num--;
			num |= num >> 1;
			num |= num >> 2;
			num |= num >> 4;
			num |= num >> 8;
			num |= num >> 16;
			num++;
			return num;
		}

		#region General math
		public static double StandardDeviation([NotNull] double[] nums, out double mean)
		{
			// Population deviation (divides by count, not count - 1): {2, 4} gives mean 3 and
			// deviation 1. An empty array returns 0 with mean 0.
			int count = nums.Length;
			if (count == 0)
			{
				mean = 0;
				return 0;
			}

			mean = DoubleArraySum(nums) / count;
			double sum = 0;
			for (int i = 0; i < count; ++i)
			{
				double tmp = nums[i] - mean;
				sum += tmp * tmp;
			}
			return Math.Sqrt(sum / count);
		}

		public static void AdjustTotal(double[] resultArray, double total)
		{
			if (resultArray == null)
				return;
			int len = resultArray.Length;
			if (len == 0)
				return;
			double resTotal = 0.0;
			int x = 0;
			for (; x < len; x++)
				resTotal += resultArray[x];
			// The whole gap goes to the last non-zero element: {1, 2, 0} with total 4 becomes {1,
			// 3, 0}. When every element is exactly zero, element 0 is set to total.
			if (CompareDoubles(total, resTotal) != 0)
			{
				for (x = len - 1; x >= 0; x--)
				{
					if (resultArray[x] != 0)
					{
						resultArray[x] += total - resTotal;
						break;
					}
				}
				if (x == -1)
					resultArray[0] = total;
			}
		}

		public static void AdjustTotalDecisively(double[] resultArray, double total, int decPlaces)
		{
			if (resultArray == null || resultArray.Length == 0)
				return;

			List<AdjRankingInfo> negRndingDiffs;
			List<AdjRankingInfo> posRndingDiffs;
			List<AdjRankingInfo> zeros;
			// This call rounds every non-zero element in place, so resultArray is already changed
			// before the early return below.
			double resTotal = FillDifferenceLists(resultArray, decPlaces, out negRndingDiffs, out posRndingDiffs, out zeros);
			double unroundedTotalDiff = Round(total, decPlaces);

			if (CompareDoubles(resTotal, unroundedTotalDiff) == 0)	// Already matched, nothing to do
				return;

			double totalDiff = Round(unroundedTotalDiff - resTotal, decPlaces);
			// One step per adjustment, read from SysConvert.DOUBLE_SUB_POWERS_OF_TEN at index
			// decPlaces; it is negated when the total has to drop.
			double incrementAmt = SysConvert.DOUBLE_SUB_POWERS_OF_TEN[decPlaces];
			List<AdjRankingInfo> fixedOrder;

			// Elements in negRndingDiffs were rounded up, so when the total must fall they are the
			// first to lose a step; when it must rise, the elements rounded down (posRndingDiffs)
			// gain first. zeros is used only when both lists are empty.
			if (Math.Sign(totalDiff) < 0)	// Need to subtract from total:
			{
				incrementAmt = -incrementAmt;
				fixedOrder = GetListPreparedForAdjustments(negRndingDiffs, posRndingDiffs, zeros);
			}
			else	// Need ADD to total
				fixedOrder = GetListPreparedForAdjustments(posRndingDiffs, negRndingDiffs, zeros);

			AdjustTotalBasedOnRanking(fixedOrder, resultArray, decPlaces, totalDiff, incrementAmt);
		}

		private static double FillDifferenceLists([NotNull] double[] resultArray, int decPlaces, out List<AdjRankingInfo> negRndingDiffs,
			out List<AdjRankingInfo> posRndingDiffs, out List<AdjRankingInfo> zeros)
		{
			negRndingDiffs = null;
			posRndingDiffs = null;
			zeros = null;
			double resTotal = 0.0;
			int capacity = resultArray.Length;
			for (int x = resultArray.Length, i = 0; i < x; i++)
			{
				double val = resultArray[i];
				// Values within 1e-6 of zero are neither rounded nor counted in the returned sum.
				// Example at two places: {0.333, 0.336, 0} becomes {0.33, 0.34, 0}; index 0 goes
				// to posRndingDiffs with 0.003, index 1 to negRndingDiffs with 0.004, index 2 to
				// zeros, and the method returns 0.67.
				if (CompareDoubles(val, 0) == 0)
				{
					if (zeros == null)
						zeros = new List<AdjRankingInfo>(capacity);
					zeros.Add(new AdjRankingInfo(i, 0));
					continue;
				}
				double rounded = Round(resultArray[i], decPlaces);
				resultArray[i] = rounded;
				// An element that rounds to itself has diff 0 and lands in posRndingDiffs.
				double diff = val - rounded;
				if (Math.Sign(diff) < 0)
				{
					if (negRndingDiffs == null)
						negRndingDiffs = new List<AdjRankingInfo>(capacity);
					negRndingDiffs.Add(new AdjRankingInfo(i, -diff));
				}
				else
				{
					if (posRndingDiffs == null)
						posRndingDiffs = new List<AdjRankingInfo>(capacity);
					posRndingDiffs.Add(new AdjRankingInfo(i, diff));
				}
				resTotal += rounded;
			}
			return resTotal;
		}

		[NotNull]
		private static List<AdjRankingInfo> GetListPreparedForAdjustments(List<AdjRankingInfo> list1,
			List<AdjRankingInfo> list2, List<AdjRankingInfo> zeros)
		{
			if (list1 != null && list1.Count > 0)
			{
				// The preferred list is ordered with AdjRankingInfo.CompareTo_HighestToLowest; the
				// fallback list below uses the type's default ordering.
				list1.Sort(AdjRankingInfo.CompareTo_HighestToLowest);
				return list1;
			}
			if (list2 != null && list2.Count > 0)
			{
				list2.Sort();
				return list2;
			}
			return zeros;
		}

		private static void AdjustTotalBasedOnRanking([NotNull] List<AdjRankingInfo> list, [NotNull] double[] resultArray,
			int decPlaces, double totalDiff, double incrementAmt)
		{
			while (true)
			{
				// Steps go to the entries in list order, wrapping back to the first entry as often
				// as needed; it stops as soon as the remaining difference is within 1e-6 of zero.
				foreach (AdjRankingInfo ranking in list)
				{
					resultArray[ranking.Index] = Round(resultArray[ranking.Index] + incrementAmt, decPlaces);
					totalDiff = Round(totalDiff - incrementAmt, decPlaces);
					if (CompareDoubles(totalDiff, 0) == 0)
						return;
				}
			}
		}

		/// <summary>
		/// Same as the one-dimensional AdjustTotal, applied to the columns of a single row; row
		/// must be a valid first index.
		/// </summary>
		public static void AdjustTotal(double[,] resultArray, int row, double total)
		{
			if (resultArray == null)
				return;
			int len = resultArray.GetLength(1);
			if (len == 0)
				return;
			double resTotal = 0.0;
			int x = 0;
			for (; x < len; x++)
				resTotal += resultArray[row, x];
			if (CompareDoubles(total, resTotal) != 0)
			{
				for (x = len - 1; x >= 0; x--)
				{
					if (resultArray[row, x] != 0)
					{
						resultArray[row, x] += total - resTotal;
						break;
					}
				}
				if (x == -1)
					resultArray[row, 0] = total;
			}
		}

		/// <summary>
		/// outOfContention must be at least as long as resultArray. Flagged elements are left out
		/// of the sum and never receive the gap.
		/// </summary>
		public static void AdjustTotal(double[] resultArray, double total, [NotNull] bool[] outOfContention)
		{
			if (resultArray == null)
				return;
			int len = resultArray.Length;
			if (len == 0)
				return;
			double resTotal = 0.0;
			int x = 0;
			for (; x < len; x++)
			{
				if (!outOfContention[x])	// Skip bail out items
					resTotal += resultArray[x];
			}
			if (CompareDoubles(total, resTotal) != 0)
			{
				for (x = len - 1; x >= 0; x--)
				{
					if (!outOfContention[x] && resultArray[x] != 0)	// Skip bail out items
					{
						resultArray[x] += total - resTotal;
						break;
					}
				}
				// When no eligible element is non-zero, the first unflagged element takes the
				// whole total; if every element is flagged, nothing changes.
				if (x == -1)	// All got bailed. Clear the pain
				{
					for (x = 0; x < len; x++)
					{
						if (!outOfContention[x])
						{
							resultArray[x] = total;
							break;
						}
					}
				}
			}
		}

		public static void ProportionallyAdjustTotal([NotNull] double[] list, double total, [CanBeNull] int? decPlaces, bool roundTotal)
		{
			int len = list.Length;
			if (len == 0)
				return;

			double sum = 0.0;
			int numZeros = 0;
			for (int x = 0; x < len; ++x)
			{
				// Exact zeros are counted here, while the later steps use CompareDoubles
				// tolerance.
				if (list[x] == 0)
					++numZeros;
				sum += list[x];
			}

			if (numZeros == len)
			{
				double total_each = total / len;
				for (int x = 0; x < len; ++x)
					list[x] = total_each;
			}
			else
			{
				double diff = total - sum;	// How much do we need to add or subtract?
				if (diff != 0)
				{
					// sum can be zero with non-zero entries when positives and negatives cancel;
					// then the gap is split evenly over the non-zero entries.
					if (sum == 0)	// Use length to divide difference amongst the values
					{
						double diff_each = diff / (len - numZeros);
						for (int x = 0; x < len; ++x)
						{
							if (list[x] != 0)	// Only change non-zeros
								list[x] += diff_each;	// add to base qty
						}
					}
					else	// sum != 0
					{
						for (int x = 0; x < len; ++x)
						{
							// Each entry gets its share of the gap: {1, 3} with total 8 has sum 4
							// and diff 4, so 1 becomes 1 + 0.25 * 4 = 2 and 3 becomes 3 + 0.75 * 4
							// = 6.
							double percent = (list[x] / sum);
							list[x] += percent * diff;		// add to base qty
						}
					}
				}
			}
			// With decPlaces null there is no smoothing, and the final adjustment aims at the
			// unrounded total even when roundTotal is true.
			if (decPlaces.HasValue)
				SmoothDoubleArray(list, (int)decPlaces);

			// Adjust to get the total correct up TOTALS column
			if (roundTotal && decPlaces.HasValue)
				AdjustTotal(list, Round(total, (int)decPlaces));
			else
				AdjustTotal(list, total);
		}

		public static void ProportionallyAdjustTotal([NotNull] double[,] list, int row, double total, int decPlaces, bool roundTotal)
		{
			int len = list.GetLength(1);
			if (len == 0)
				return;
			double sum = 0.0;
			int numZeros = 0;
			for (int x = 0; x < len; ++x)
			{
				if (list[row, x] == 0)
					++numZeros;
				sum += list[row, x];
			}

			if (numZeros == len)
			{
				double total_each = total / len;
				for (int x = 0; x < len; ++x)
					list[row, x] = total_each;
			}
			else
			{
				double diff = total - sum;	// How much do we need to add or subtract?
				if (diff != 0)
				{
					if (sum == 0)	// Use length to divide difference amongst the values
					{
						double diff_each = diff / (len - numZeros);
						for (int x = 0; x < len; ++x)
						{
							if (list[row, x] != 0)	// Only change non-zeros
								list[row, x] += diff_each;	// add to base qty
						}
					}
					else	// sum != 0
					{
						for (int x = 0; x < len; ++x)
						{
							double percent = (list[row, x] / sum);
							list[row, x] += percent * diff;		// add to base qty
						}
					}
				}
			}
			// This overload always smooths the row, because decPlaces is not nullable here.
			SmoothDoubleArray(list, row, decPlaces);

			// Adjust to get the total correct up TOTALS column
			if (roundTotal)
				AdjustTotal(list, row, Round(total, decPlaces));
			else
				AdjustTotal(list, row, total);
		}

		public static void ProportionallyAdjustTotal([NotNull] double[] list, double?[] mins, double total, int decPlaces, bool roundTotal)
		{
			ProportionallyAdjustTotal(list, mins, total, decPlaces, roundTotal, false);
		}

		public static void ProportionallyAdjustTotal([NotNull] double[] list, double?[] mins, double total, int decPlaces, bool roundTotal, bool ignoreMinTotal)
		{
			int len = list.Length;
			if (len == 0)
				return;
			// Starts all false and keeps its flags across passes, so an item pinned at its minimum
			// stays out of every later spread.
			bool[] outOfContention = new bool[len];
			bool doItAgain;
			do
			{
				double sum = 0.0;
				int numZeros = 0;
				for (int x = 0; x < len; ++x)
				{
					if (!outOfContention[x])	// Skip bail out items
					{
						if (list[x] == 0)
							++numZeros;
						sum += list[x];
					}
				}

				if (numZeros == len)
				{
					double total_each = total / len;
					for (int x = 0; x < len; ++x)
					{
						if (!outOfContention[x])
							list[x] = total_each;
					}
				}
				else
				{
					double diff = total - sum;	// How much do we need to add or subtract?
					if (diff != 0)
					{
						if (sum == 0)	// Use length to divide difference amongst the values
						{
							double diff_each = diff / (len - numZeros);
							for (int x = 0; x < len; ++x)
							{
								if (!outOfContention[x] && list[x] != 0)	// Only change non-zeros
									list[x] += diff_each;	// add to base qty
							}
						}
						else	// sum != 0
						{
							for (int x = 0; x < len; ++x)
							{
								if (!outOfContention[x])
								{
									double percent = (list[x] / sum);
									list[x] += percent * diff;		// add to base qty
								}
							}
						}
					}
				}
				SmoothDoubleArray(list, decPlaces, outOfContention);

				// Adjust to get the total correct up TOTALS column
				if (roundTotal)
					AdjustTotal(list, Round(total, decPlaces), outOfContention);
				else
					AdjustTotal(list, total, outOfContention);

				doItAgain = false;
				// When mins is not null it is indexed for every position of list, so it must be at
				// least as long.
				if (mins != null)
				{
					for (int x = 0; x < len; ++x)
					{
						if (!outOfContention[x])	// Skip bail out items
						{
							if (x < len && mins[x].HasValue)
							{
								double min = mins[x].Value;
								if (CompareDoubles(list[x], min) < 0) // If item is below it's minimum retail cost..
								{
									// An item below its minimum is pinned at that minimum, its
									// amount leaves the total unless ignoreMinTotal is set, and the whole spread is redone over
									// the rest. Each pass pins at least one more item, so the loop
									// ends within len passes.
									if (!ignoreMinTotal)
										total -= min;				// The total shouldn't include a chunk for bail out (but scrap should)
									outOfContention[x] = true;	// and all further calcs shouldn't affect it
									list[x] = min;				// Smash data right away
									doItAgain = true;			// and let's do this whole thing again
								}
							}
						}
					}
				}
			} while (doItAgain);
		}

		public static void SmoothDoubleArray([NotNull] double[] list, int decPlaces, [NotNull] bool[] outOfContention)
		{
			int len = list.Length;
			double rem = 0.0;
			for (int x = 0; x < len; ++x)
			{
				if (!outOfContention[x])
				{
					list[x] += rem;
					// Remainders skip flagged items and carry to the next unflagged one; the last
					// unflagged item's remainder is dropped. Example at two places: {0.333, 0.333,
					// 0.334} gives 0.33 (carry 0.003), then 0.336 becomes 0.34 (carry -0.004),
					// then 0.330 becomes 0.33, for a sum of 1.00.
					double rounded = Math.Round(list[x], decPlaces);
					rem = list[x] - rounded;
					list[x] = rounded;
				}
			}
		}

		// Normalize all values in Array to the decimal place requested, passing remainder forward to the next value.
		public static void SmoothDoubleArray([NotNull] double[] list, int decPlaces)
		{
			int len = list.Length;
			for (int x = 0; x < len; ++x)
			{
				// Math.Round is used here, not SysMath.Round, so midpoints round to even without a
				// nudge; the remainder from the last element is discarded.
				double rounded = Math.Round(list[x], decPlaces);
				double rem = list[x] - rounded;
				if (x + 1 < len)
					list[x + 1] += rem;
				list[x] = rounded;
			}
		}

		public static void SmoothDoubleArray([NotNull] double[,] list, int row, int decPlaces)
		{
			int len = list.GetLength(1);
			for (int x = 0; x < len; ++x)
			{
				// Carries remainders along one row, as the one-dimensional overload does.
				double rounded = Math.Round(list[row, x], decPlaces);
				double rem = list[row, x] - rounded;
				if (x + 1 < len)
					list[row, x + 1] += rem;
				list[row, x] = rounded;
			}
		}

		public static double DoubleArraySum([NotNull] double[] list)
		{
			int len = list.Length;
			double sum = 0.0;
			for (int x = 0; x < len; ++x)
				sum += list[x];
			return sum;
		}

		public static double RoundFeetInchesValueToNearestInch(double feetInchVal)
		{
			// Works in inches: 5.04 feet is 60.48 inches, which rounds to 60 and returns 5.0.
			double inches = Round(feetInchVal * 12.0, 0);
			return (inches / 12.0);
		}

		public static void ReduceLargeSetSmallToZero(ref double num1, ref double num2)
		{
			// The smaller value is taken from the larger one and then zeroed: (5, 3) becomes (2,
			// 0). Values equal within 1e-6 go to the else branch, leaving num1 at 0 and num2 at
			// the tiny difference.
			if (CompareDoubles(num1, num2) > 0)
			{
				num1 = num1 - num2;
				num2 = 0;
			}
			else
			{
				num2 = num2 - num1;
				num1 = 0;
			}
		}

		public static bool IsOdd(int num)
		{
			// A negative odd number has remainder -1, which is also non-zero, so -3 counts as odd.
			return (0 != (num % 2));
		}

		public static int Other(int x)
		{
			// 0 maps to 1; every other value maps to 0.
			return ((x == 0) ? 1 : 0);
		}

		public static bool IsNegative(double x)
		{
			return (x < 0.0);
		}

		public static bool IsZero(double d)
		{
			// Open band of 1e-6 around zero; IsZeroOrNegative below treats anything under 1e-6,
			// such as 5e-7, as zero or negative.
			return (1.0e-6 > d && d > -1.0e-6);
		}

		public static bool IsZeroOrNegative(double d)
		{
			return (DBL_SMALL_EPSILON > d);
		}

		public static double AtLeastZero(double d)
		{
			return (d < 0.0) ? 0.0 : d;
		}

		public static double KeepInRange(double val, double min, double max)
		{
			return (val < min) ? min : ((val > max) ? max : val);
		}

		public static double ModF(double val, out double intPart)
		{
			// The cast truncates toward zero and the fraction is returned as a magnitude: -2.75
			// gives intPart -2 and returns 0.75.
			intPart = (int) val;
			return Math.Abs(val - intPart);
		}

		public static double FastLength(double x, double y, double z)
		{
			// Exact-zero components are skipped, and a single non-zero component returns its
			// absolute value; every branch gives the Euclidean length.
			if (x == 0.0)
			{
				if (y == 0.0)
				{
					if (z == 0.0)
						return 0.0;
					return Math.Abs(z);
				}
				if (z == 0.0)
					return Math.Abs(y);
				return Math.Sqrt(y * y + z * z);    // Call to Math.Sqrt() can be faster than Math.Abs() if value is below a threshold
			}
			if (y == 0.0)
			{
				if (z == 0.0)
					return Math.Abs(x);
				return Math.Sqrt(x * x + z * z);    // Call to Math.Sqrt() can be faster than Math.Abs() if value is below a threshold
			}
			if (z == 0.0)
				return Math.Sqrt(x * x + y * y);
			return Math.Sqrt(x * x + y * y + z * z);
		}

		// Sign function with fudge factor
		public static int Fsign(double a)
		{
			return Fsign(a, DBL_EPSILON);
		}

		public static int Fsign(double a, double e)
		{
			// Magnitudes within e count as zero, so with the default 1e-3, Fsign(0.0005) is 0.
			if (DoubleEQ(a, 0, e))
				return 0;
			if (a < 0)
				return -1;
			return 1;
		}

		public static uint VQuadrant(double x, double y, double eps)
		{
			// Eight sectors counterclockwise from the positive x axis: directions along an axis
			// are even (0 right, 2 up, 4 left, 6 down) and quadrant interiors are odd (1, 3, 5,
			// 7). A point at the origin matches the first test with y not positive and returns 6.
			if (DoubleEQ(x, 0.0, eps))
				return (uint)(y > 0.0 ? 2 : 6);
			if (DoubleEQ(y, 0.0, eps))
				return (uint)(x > 0.0 ? 0 : 4);
			if (x > 0.0)
				return (uint)(y > 0.0 ? 1 : 7);
			return (uint)(y > 0.0 ? 3 : 5);
		}

		public static bool DistCmp(double d0, double d1)
		{
			return DistCmp(d0, d1, DIST_COMPARE_EPSILON);
		}

		public static bool DistCmp(double d0, double d1, double e)
		{
			if (d0 != 0.0 && d1 != 0.0)
				return DoubleEQ((d0 > d1) ? d1 / d0 : d0 / d1, 1.0, e);
			return DoubleEQ(d0, d1, 1.0 + e);
		}

		public static double SafeDivide(double num, double denom)
		{
			// Any denominator within 1e-6 of zero returns 0 instead of a huge or infinite
			// quotient.
			if (IsZero(denom))
				return 0.0;
			return num / denom;
		}
		#endregion

		#region Flag handling
		public static void SetFlag(ref uint flags, uint setFlag)
		{
			flags |= setFlag;
		}

		public static void SetFlag(ref ulong flags, ulong setFlag)
		{
			flags |= setFlag;
		}

		public static void ToggleFlag(ref uint flags, uint toggleFlag)
		{
			flags ^= toggleFlag;
		}

		public static void ToggleFlag(ref ulong flags, ulong toggleFlag)
		{
			flags ^= toggleFlag;
		}

		public static void ClearFlag(ref uint flags, uint clearFlag)
		{
			flags &= ~clearFlag;
		}

		public static void ClearFlag(ref ulong flags, ulong clearFlag)
		{
			flags &= ~clearFlag;
		}

		public static bool IsFlagOn(uint flags, uint tstFlag)
		{
			// With a multi-bit mask this is true if any one of its bits is set; IsOnlyFlag below
			// needs an exact match of the whole value.
			return ((flags & tstFlag) != 0);
		}

		public static bool IsFlagOn(ulong flags, ulong tstFlag)
		{
			return ((flags & tstFlag) != 0);
		}

		public static bool IsFlagOff(uint flags, uint tstFlag)
		{
			return ((flags & tstFlag) == 0);
		}

		public static bool IsFlagOff(ulong flags, ulong tstFlag)
		{
			return ((flags & tstFlag) == 0);
		}

		public static bool IsOnlyFlag(uint flags, uint tstFlag)
		{
			return (flags == tstFlag);
		}

		public static bool IsOnlyFlag(ulong flags, ulong tstFlag)
		{
			return (flags == tstFlag);
		}

		public static void AssignFlag(ref uint flags, uint setFlag, bool cond)
		{
			// Sets every bit of setFlag when cond is true and clears them all otherwise.
			if (cond)
				SetFlag(ref flags, setFlag);
			else
				ClearFlag(ref flags, setFlag);
		}

		public static void AssignFlag(ref ulong flags, ulong setFlag, bool cond)
		{
			if (cond)
				SetFlag(ref flags, setFlag);
			else
				ClearFlag(ref flags, setFlag);
		}
		#endregion

		#region Trig
		public static double QuickSin(int a)
		{
			// One unit is 11.25 degrees, so 32 units make a full turn; a negative value is shifted
			// up by one turn, e.g. -3 becomes 29.
			if (a < 0)		// Should never be negative, but just in case...
				a += 32;
			// The low four bits give the position within a half turn and bit 16 selects the
			// negated half; positions past 8 are mirrored to 16 - q so the index stays in 0..8.
			// Example: 20 gives q 4 with the sign bit set, returning -s_qcs[4].
			int q = a & 15;
			bool b = (a & 16) != 0;
			if (q > 8)
				q = 16 - q;
			return b ? -s_qcs[q] : s_qcs[q];
		}

		public static double QuickCos(int a)		// Should never be negative, so don't bother checking
		{
			// Shifts by a quarter turn (8 units), wrapping 24..31 down by 24 instead of adding 8,
			// so the index stays within 0..31; 28 becomes 4.
			a = (a > 23) ? a - 24 : a + 8;
			return (QuickSin(a));
		}

		public static int QuickAngle(double degrees)
		{
			// Converts degrees to 11.25-degree units, rounded half away from zero: 90 degrees
			// gives 8.
			return SysMath.RoundDoubleToInt(degrees / 11.25);
		}

		public static double DegToRad(double theta)
		{
			return ((theta) * (Math.PI / 180.0));
		}

		public static double RadToDeg(double theta)
		{
			return ((theta) * (180.0 / Math.PI));
		}
		#endregion
	}
}
