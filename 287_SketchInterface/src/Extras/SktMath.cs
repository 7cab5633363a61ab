/*
 * Static numeric helpers for the sketch code: named single-bit masks, power-of-ten tables,
 * tolerance constants, tolerant double comparisons, rounding, vector length and direction
 * classification, and bit-flag operations on uint and ulong words. Each tolerant comparison has a
 * two-argument form that uses DBL_EPSILON (1e-3) and a form that takes an explicit tolerance.
 * CompareDoubles and Ceiling use the tighter DBL_SMALL_EPSILON (1e-6). Fsign, VQuadrant and
 * DistCmp make their zero and one tests through the EQ0, EQ and EQ1 extension methods of
 * SktMathExt, so tolerance rules must stay the same across both classes. No method keeps state
 * between calls.
 */
using System;

namespace Sketch.Interface.Extras
{
    public static class SktMath
    {
        /// <summary>
        /// Pi divided by two, the radian measure of a right angle.
        /// </summary>
        public const double NINETY_DEGREES_RAD = 1.57079632679489661923132169164;
        /// <summary>
        /// BITn equals 1 shifted left by n. BIT0 to BIT31 are uint and BIT32 to BIT63 are ulong, so
        /// masks above bit 31 only work with the ulong overloads of the flag methods below.
        /// </summary>
        public const uint BIT0 = (uint)1;
        public const uint BIT1 = (uint)2;
        public const uint BIT2 = (uint)4;
        public const uint BIT3 = (uint)8;
        public const uint BIT4 = (uint)16;
        public const uint BIT5 = (uint)32;
        public const uint BIT6 = (uint)64;
        public const uint BIT7 = (uint)128;
        public const uint BIT8 = (uint)256;
        public const uint BIT9 = (uint)512;
        public const uint BIT10 = (uint)1024;
        public const uint BIT11 = (uint)2048;
        public const uint BIT12 = (uint)4096;
        public const uint BIT13 = (uint)8192;
        public const uint BIT14 = (uint)16384;
        public const uint BIT15 = (uint)32768;
        public const uint BIT16 = (uint)65536;
        public const uint BIT17 = (uint)131072;
        public const uint BIT18 = (uint)262144;
        public const uint BIT19 = (uint)524288;
        public const uint BIT20 = (uint)1048576;
        public const uint BIT21 = (uint)2097152;
        public const uint BIT22 = (uint)4194304;
        public const uint BIT23 = (uint)8388608;
        public const uint BIT24 = (uint)16777216;
        public const uint BIT25 = (uint)33554432;
        public const uint BIT26 = (uint)67108864;
        public const uint BIT27 = (uint)134217728;
        public const uint BIT28 = (uint)268435456;
        public const uint BIT29 = (uint)536870912;
        public const uint BIT30 = (uint)1073741824;
        public const uint BIT31 = (uint)2147483648;
        public const ulong BIT32 = (ulong)4294967296;
        public const ulong BIT33 = (ulong)8589934592;
        public const ulong BIT34 = (ulong)17179869184;
        public const ulong BIT35 = (ulong)34359738368;
        public const ulong BIT36 = (ulong)68719476736;
        public const ulong BIT37 = (ulong)137438953472;
        public const ulong BIT38 = (ulong)274877906944;
        public const ulong BIT39 = (ulong)549755813888;
        public const ulong BIT40 = (ulong)1099511627776;
        public const ulong BIT41 = (ulong)2199023255552;
        public const ulong BIT42 = (ulong)4398046511104;
        public const ulong BIT43 = (ulong)8796093022208;
        public const ulong BIT44 = (ulong)17592186044416;
        public const ulong BIT45 = (ulong)35184372088832;
        public const ulong BIT46 = (ulong)70368744177664;
        public const ulong BIT47 = (ulong)140737488355328;
        public const ulong BIT48 = (ulong)281474976710656;
        public const ulong BIT49 = (ulong)562949953421312;
        public const ulong BIT50 = (ulong)1125899906842624;
        public const ulong BIT51 = (ulong)2251799813685248;
        public const ulong BIT52 = (ulong)4503599627370496;
        public const ulong BIT53 = (ulong)9007199254740992;
        public const ulong BIT54 = (ulong)18014398509481984;
        public const ulong BIT55 = (ulong)36028797018963968;
        public const ulong BIT56 = (ulong)72057594037927936;
        public const ulong BIT57 = (ulong)144115188075855872;
        public const ulong BIT58 = (ulong)288230376151711744;
        public const ulong BIT59 = (ulong)576460752303423488;
        public const ulong BIT60 = (ulong)1152921504606846976;
        public const ulong BIT61 = (ulong)2305843009213693952;
        public const ulong BIT62 = (ulong)4611686018427387904;
        public const ulong BIT63 = (ulong)9223372036854775808;
        /// <summary>
        /// The empty mask. IsFlagOn with NOBITS always gives false, and IsFlagSubsetOn with NOBITS
        /// always gives true.
        /// </summary>
        public const uint NOBITS = (uint)0;

        /// <summary>
        /// Entry i holds 10 to the power minus i, for i from 0 to 16, so index 3 gives 0.001. Each
        /// entry is the double nearest that quotient, not an exact decimal fraction.
        /// </summary>
        public static readonly double[] DOUBLE_SUB_POWERS_OF_TEN = new double[]{  1.0,
                                                                    1.0 / 10.0,
                                                                    1.0 / 100.0,
                                                                    1.0 / 1000.0,
                                                                    1.0 / 10000.0,
                                                                    1.0 / 100000.0,
                                                                    1.0 / 1000000.0,
                                                                    1.0 / 10000000.0,
                                                                    1.0 / 100000000.0,
                                                                    1.0 / 1000000000.0,
                                                                    1.0 / 10000000000.0,
                                                                    1.0 / 100000000000.0,
                                                                    1.0 / 1000000000000.0,
                                                                    1.0 / 10000000000000.0,
                                                                    1.0 / 100000000000000.0,
                                                                    1.0 / 1000000000000000.0,
                                                                    1.0 / 10000000000000000.0,
        };

        /// <summary>
        /// Float counterpart with entries for exponents 0 to 9 only; an index above 9 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static readonly float[] FLOAT_SUB_POWERS_OF_TEN = new float[]{  1.0f,
                                                                    1.0f / 10.0f,
                                                                    1.0f / 100.0f,
                                                                    1.0f / 1000.0f,
                                                                    1.0f / 10000.0f,
                                                                    1.0f / 100000.0f,
                                                                    1.0f / 1000000.0f,
                                                                    1.0f / 10000000.0f,
                                                                    1.0f / 100000000.0f,
                                                                    1.0f / 1000000000.0f,
        };

        /// <summary>
        /// Descending order: entry i is 10 to the power 7 minus i, so index 0 is 10000000 and index
        /// 7 is 1, the reverse of the sub-power tables.
        /// </summary>
        public static readonly int[] INT_POWERS_OF_TEN = new int[]{ 10000000, 1000000, 100000, 10000, 1000, 100, 10, 1 };

        /// <summary>
        /// Snapping fudge for doubles
        /// </summary>
        public const double DBL_SNAP_FUDGE = 1e-11;

        /// <summary>
        /// Small epsilon for doubles
        /// </summary>
        public const double DBL_EPSILON = 1e-3;

        /// <summary>
        /// Epsilon used in vector calcs
        /// </summary>
        public const double VECSORT_EPSILON = 1e-5;

        /// <summary>
        /// Small epsilon for doubles
        /// </summary>
        public const double DBL_SMALL_EPSILON = 1e-6;

        /// <summary>
        /// Compare epsilon used in distance calcs
        /// </summary>
        public const double DIST_COMPARE_EPSILON = 1e-2;

        /// <summary>
        /// Small epsilon for hi-res coords
        /// </summary>
        public const int COORD_EPSILON = 3;

        /// <summary>
        /// Compare two doubles
        /// </summary>
        public static int CompareDoubles(double d1, double d2)
        {
            // Differences under 1e-6 count as equal, a tighter band than DoubleEQ's 1e-3.
            // Comparing 1.0 with 1.0000005 returns 0, while 1.0 with 1.00001 returns -1.
            if (Math.Abs(d1 - d2) < DBL_SMALL_EPSILON)
                return (0);

            if (d1 < d2)
                return (-1);

            return (1);
        }

        /// <summary>
        /// Compare two doubles
        /// </summary>
        public static bool DoubleEQ(double x, double v)
        {
            // The band is closed at both ends. A NaN input fails both tests and returns false.
            double delta = x - v;
            return (delta <= DBL_EPSILON && delta >= -DBL_EPSILON);
        }
        /// <summary>
        /// Same closed band with a caller tolerance e. A negative e makes both tests impossible at
        /// once, so the result is always false.
        /// </summary>
        public static bool DoubleEQ(double x, double v, double e)
        {
            double delta = x - v;
            return (delta <= e && delta >= -e);
        }

        /// <summary>
        /// True when x exceeds v by no more than 1e-3, so 1.0005 is LE 1.0 but 1.002 is not. For
        /// non-NaN inputs DoubleLE(x, v) is exactly the negation of DoubleGT(x, v).
        /// </summary>
        public static bool DoubleLE(double x, double v)
        {
            //	Exact compare first

            if (x <= v)
                return (true);

            return (x - v <= DBL_EPSILON);
        }
        public static bool DoubleLE(double x, double v, double e)
        {
            //	Exact compare first

            if (x <= v)
                return (true);

            return (x - v <= e);
        }

        /// <summary>
        /// True when x falls short of v by at most the tolerance, so 0.9995 is GE 1.0. For non-NaN
        /// inputs it is the negation of DoubleLT.
        /// </summary>
        public static bool DoubleGE(double x, double v)
        {
            //	Exact compare first

            if (x >= v)
                return (true);

            return (v - x <= DBL_EPSILON);
        }
        public static bool DoubleGE(double x, double v, double e)
        {
            //	Exact compare first

            if (x >= v)
                return (true);

            return (v - x <= e);
        }

        /// <summary>
        /// Strictly less by more than the tolerance: 0.9995 is not LT 1.0, but 0.99 is.
        /// </summary>
        public static bool DoubleLT(double x, double v)
        {
            //	Exact compare first

            if (x >= v)
                return (false);

            return (v - x > DBL_EPSILON);
        }
        public static bool DoubleLT(double x, double v, double e)
        {
            //	Exact compare first

            if (x >= v)
                return (false);

            return (v - x > e);
        }

        /// <summary>
        /// Greater only when x exceeds v by more than the tolerance. Values inside the band are
        /// therefore neither GT nor LT, but are both LE and GE.
        /// </summary>
        public static bool DoubleGT(double x, double v)
        {
            //	Exact compare first

            if (x <= v)
                return (false);

            return (x - v > DBL_EPSILON);
        }
        public static bool DoubleGT(double x, double v, double e)
        {
            //	Exact compare first

            if (x <= v)
                return (false);

            return (x - v > e);
        }

        /// <summary>
        /// Subtracting 1e-6 first stops a value that overshoots an integer by rounding noise from
        /// moving up a whole step: 3.0000004 gives 3, while 3.000002 gives 4.
        /// </summary>
        public static double Ceiling(double num)
        {
            return (Math.Ceiling(num - DBL_SMALL_EPSILON));
        }

        /// <summary>
        /// Math.Round without a MidpointRounding argument rounds halves to even, so nudging the
        /// value away from zero makes midpoints round away from zero instead. Round(2.5, 0) gives 3
        /// rather than 2, and Round(-2.5, 0) gives -3. The nudge also lifts decimal halves stored
        /// slightly below the midpoint, such as 1.005 at two places, which then gives 1.01.
        /// </summary>
        public static double Round(double num, int places)
        {
            //	Snap to nothing if the number is negative

            if (num < 0)
            {
                // Beyond magnitude 10000 the nudge grows to 1e-8 because adjacent doubles lie
                // farther apart. Near 200000 they are about 2.9e-11 apart, so adding 1e-11 would
                // round back to the same value.
                if (num < -10000)
                    return (Math.Round(num - 1e-8, places));

                return (Math.Round(num - DBL_SNAP_FUDGE, places));
            }

            if (num > 10000)
                return (Math.Round(num + 1e-8, places));

            return (Math.Round(num + DBL_SNAP_FUDGE, places));
        }

        /// <summary>
        /// Adds or subtracts one half and lets the int cast truncate toward zero, which rounds
        /// halves away from zero: 2.5 gives 3, -2.5 gives -3, and 2.4 gives 2.
        /// </summary>
        public static int RoundDoubleToInt(double d)
        {
            return (int)(d + (d > 0 ? 0.5 : -0.5));
        }

        /// <summary>
        /// Copies the highest set bit of num - 1 into every lower bit, then adds one. For 5, num -
        /// 1 is 4 (binary 100), the shifts make 7 (111), and the result is 8. An exact power such
        /// as 8 becomes 7, stays 7, then returns to 8, and 1 stays 1. For 0, num - 1 is -1 with all
        /// bits set, so the result is 0.
        /// </summary>
        public static int RoundUpToPowerOf2(int num)
        {
            num--;
            num |= num >> 1;
            num |= num >> 2;
            num |= num >> 4;
            num |= num >> 8;
            num |= num >> 16;
            num++;
            return (num);
        }

        /// <summary>
        /// Converts decimal feet to inches, rounds to a whole inch with Round (halves go away from
        /// zero), and converts back. 5.46 feet is 65.52 inches, which rounds to 66, so the result
        /// is 5.5.
        /// </summary>
        public static double RoundFeetInchesValueToNearestInch(double feetInchVal)
        {
            double rdVal;
            double val;

            rdVal = SktMath.Round(feetInchVal * 12, 0);
            val = rdVal / 12;

            return (val);
        }

        /// <summary>
        /// The C# remainder keeps the sign of the dividend, so -3 % 2 is -1. Testing against zero
        /// rather than 1 makes negative odd numbers count as odd.
        /// </summary>
        public static bool IsOdd(int num)
        {
            return ((num % 2) != 0);
        }

        /// <summary>
        /// Euclidean length of (x, y, z). Components that are exactly zero are left out of the sum,
        /// and when only one component is nonzero its absolute value is returned without Math.Sqrt.
        /// The tests use exact equality, not a tolerance, so 1e-20 still counts as nonzero.
        /// </summary>
        public static double FastLength(double x, double y, double z)
        {
            if (x == 0)
            {
                if (y == 0)
                {
                    if (z == 0)
                    {
                        return (0);
                    }
                    return (Math.Abs(z));
                }
                if (z == 0)
                {
                    // x = 0
                    // yz != 0
                    return (Math.Abs(y));
                }
                return (Math.Sqrt(y * y + z * z));
            }
            if (y == 0)
            {
                // x != 0

                if (z == 0)
                {
                    return (Math.Abs(x));
                }
                return (Math.Sqrt(x * x + z * z));
            }
            if (z == 0)
            {
                // xy != 0
                return (Math.Sqrt(x * x + y * y));
            }
            return (Math.Sqrt(x * x + y * y + z * z));
        }

        /// <summary>
        /// Fast version of Sign that returns zero for "close" numbers
        /// </summary>

        public static int Fsign(double a)
        {
            // Values within 1e-3 of zero give 0, so 0.0005 gives 0 and -0.002 gives -1.
            return (Fsign(a, DBL_EPSILON));
        }
        public static int Fsign(double a, double e)
        {
            if (a.EQ0(e))
            {
                return (0);
            }
            if (a < 0)
            {
                return (-1);
            }
            return (1);
        }

        /// <summary>
        /// Sorts direction (x, y) into one of eight codes counterclockwise from the positive x
        /// axis. Even codes 0, 2, 4 and 6 are the +x, +y, -x and -y axes; odd codes 1, 3, 5 and 7
        /// are the open quadrants between them. Components within eps of zero count as lying on an
        /// axis, so (1, 0.0005) with eps 1e-3 gives 0.
        /// </summary>
        public static uint VQuadrant(double x, double y, double eps)
        {
            if (x.EQ0(eps))
            {
                // x is tested first and y > 0 is an exact test. When x is near zero and y is zero
                // or negative, including the origin, the result is 6.
                return y > 0 ? 2u : 6u;
            }

            if (y.EQ0(eps))
            {
                return x > 0 ? 0u : 4u;
            }

            // Past the axis checks, neither component is near zero, so only the signs decide the
            // quadrant.
            if (x > 0)
            {
                return y > 0 ? 1u : 7u;
            }

            return y > 0 ? 3u : 5u;
        }

        /// <summary>
        /// Relative comparison: two distances match when the smaller divided by the larger is
        /// within e of 1. Under the default 0.01, 100 and 100.5 (ratio about 0.995) match, while
        /// 100 and 102 (about 0.980) do not.
        /// </summary>
        public static bool DistCmp(double d0, double d1)
        {
            return DistCmp(d0, d1, DIST_COMPARE_EPSILON);
        }
        public static bool DistCmp(double d0, double d1, double e)
        {
            // A zero makes the ratio meaningless, so an absolute test with a band of 1 + e is used
            // instead. Under the default tolerance, 0 and 1.005 match, but 0 and 1.02 do not.
            if (d0 == 0 || d1 == 0)
            {
                return (d0.EQ(d1, 1 + e));
            }
            return ((d0 > d1 ? d1 / d0 : d0 / d1).EQ1(e));
        }

        /// <summary>
        /// Set an entry in the bit mapped data
        /// </summary>
        public static void SetFlag(ref uint flags, uint setFlag)
        {
            // OR turns on every bit in setFlag and leaves the rest untouched; setting a bit that
            // is already on changes nothing.
            flags = flags | setFlag;
        }
        public static void SetFlag(ref ulong flags, ulong setFlag)
        {
            flags = flags | setFlag;
        }

        /// <summary>
        /// Each bit of toggleFlag flips between on and off, so calling twice with the same mask
        /// restores the original word.
        /// </summary>
        public static void ToggleFlag(ref uint flags, uint toggleFlag)
        {
            flags = flags ^ toggleFlag;	//  This is how you do an xor, dummy
        }
        public static void ToggleFlag(ref ulong flags, ulong toggleFlag)
        {
            flags = flags ^ toggleFlag;	//  This is how you do an xor, dummy
        }

        /// <summary>
        /// Clear an entry in the bit mapped data
        /// </summary>
        public static void ClearFlag(ref uint flags, uint clearFlag)
        {
            // AND with the complement turns off the bits of clearFlag; clearing bits that are
            // already off changes nothing.
            flags = flags & ~clearFlag;
        }
        public static void ClearFlag(ref ulong flags, ulong clearFlag)
        {
            flags = flags & ~clearFlag;
        }

        /// <summary>
        /// Test a bit mapped entry against a value.
        /// </summary>
        public static bool IsFlagOn(uint flags, uint tstFlag)
        {
            // True if any bit of tstFlag is set, not all of them; IsFlagSubsetOn requires every
            // bit. A zero mask always gives false.
            return ((flags & tstFlag) != 0);
        }
        public static bool IsFlagOn(ulong flags, ulong tstFlag)
        {
            return ((flags & tstFlag) != 0);
        }

        /// <summary>
        /// Test a bit mapped entry against a value.
        /// </summary>

        public static bool IsFlagOff(uint flags, uint tstFlag)
        {
            // True only when none of the mask's bits are set, so for a multi-bit mask it is not
            // the opposite of IsFlagSubsetOn. A zero mask always gives true.
            return ((flags & tstFlag) == 0);
        }
        public static bool IsFlagOff(ulong flags, ulong tstFlag)
        {
            return ((flags & tstFlag) == 0);
        }

        /// <summary>
        /// Test a bit mapped entry against a value.
        /// </summary>

        public static bool IsOnlyFlag(uint flags, uint tstFlag)
        {
            // Compares the whole word, so any other bit being set makes it false.
            return (flags == tstFlag);
        }
        public static bool IsOnlyFlag(ulong flags, ulong tstFlag)
        {
            return (flags == tstFlag);
        }

        /// <summary>
        /// Test a bit mapped entry to see if tstSubset subset of flags.
        /// </summary>
        /// <param name="flags">flag under consideration</param>
        /// <param name="tstSubset">subset to test for</param>

        public static bool IsFlagSubsetOn(uint flags, uint tstSubset)
        {
            // True when every bit of tstSubset is set. Flags 1011 in binary with subset 0011 gives
            // true; with subset 0110 it gives false.
            return ((flags & tstSubset) == tstSubset);
        }
        public static bool IsFlagSubsetOn(ulong flags, ulong tstSubset)
        {
            return ((flags & tstSubset) == tstSubset);
        }

        /// <summary>
        /// Assign flag based on condition
        /// </summary>
        public static void AssignFlag(ref uint flags, uint setFlag, bool cond)
        {
            // Mirrors a boolean into the flag bits in one call instead of branching between
            // SetFlag and ClearFlag at each call site.
            if (cond)
            {
                SetFlag(ref flags, setFlag);
                return;
            }

            ClearFlag(ref flags, setFlag);
        }
        public static void AssignFlag(ref ulong flags, ulong setFlag, bool cond)
        {
            if (cond)
            {
                SetFlag(ref flags, setFlag);
                return;
            }

            ClearFlag(ref flags, setFlag);
        }

        /// <summary>
        /// Return true if x is power of two
        /// </summary>

        public static bool IsPowerOfTwo(uint value)
        {
            // Subtracting one flips the lowest set bit and the zeros below it, so the AND is zero
            // only when a single bit is set: 8 & 7 is 0, while 6 & 5 is 4. The value > 0 check
            // excludes 0, which would otherwise pass.
            return (value > 0) && ((value & (value - 1)) == 0);
        }
        public static bool IsPowerOfTwo(ulong value)
        {
            return (value > 0) && ((value & (value - 1)) == 0);
        }

        /// <summary>
        /// Returns number of bits set
        /// </summary>

        public static uint NumberOfBitsSet(uint value)
        {
            // Each value & (value - 1) turns off the lowest set bit, so the loop runs once per set
            // bit. 11 (binary 1011) becomes 1010, then 1000, then 0, and the method returns 3.
            uint bits = 0;
            while (value > 0)
            {
                value = value & (value - 1);
                bits++;
            }
            return (bits);
        }

        public static uint NumberOfBitsSet(ulong value)
        {
            uint bits = 0;
            while (value > 0)
            {
                value = value & (value - 1);
                bits++;
            }
            return (bits);
        }
    }
}
