/*
 * Extension methods on double that mirror SktMath's tolerant comparisons and add shortcuts against
 * 0 and 1, plus int extensions that wrap indices around a ring of numPoints items. Overloads
 * without e use SktMath.DBL_EPSILON (1e-3); the others take the tolerance explicitly.
 * SktMath.Fsign, VQuadrant and DistCmp depend on EQ0, EQ and EQ1 from here.
 */
using System;

namespace Sketch.Interface.Extras
{
    public static class SktMathExt
    {
        #region Double Extensions
        /// <summary>
        /// Compare two doubles
        /// </summary>
        public static bool EQ(this double x, double v)
        {
            double delta = x - v;
            return (delta <= SktMath.DBL_EPSILON && delta >= -SktMath.DBL_EPSILON);
        }
        public static bool EQ(this double x, double v, double e)
        {
            double delta = x - v;
            return (delta <= e && delta >= -e);
        }

        /// <summary>
        /// True for x in the closed band from -1e-3 to 1e-3, so 0.0008 counts as zero.
        /// </summary>
        public static bool EQ0(this double x)
        {
            return (x <= SktMath.DBL_EPSILON && x >= -SktMath.DBL_EPSILON);
        }
        public static bool EQ0(this double x, double e)
        {
            return (x <= e && x >= -e);
        }

        /// <summary>
        /// Same closed band centred on 1: 0.9995 and 1.0008 count as one, while 1.002 does not.
        /// </summary>
        public static bool EQ1(this double x)
        {
            return (x <= 1d + SktMath.DBL_EPSILON && x >= 1d - SktMath.DBL_EPSILON);
        }
        public static bool EQ1(this double x, double e)
        {
            return (x <= e + 1d && x >= -e + 1d);
        }

        /// <summary>
        /// Passes near either end of the unit interval: 0.0005 and 0.9995 pass, 0.5 fails.
        /// </summary>
        public static bool EQ0_1(this double x)
        {
            return (x.EQ0() || x.EQ1());
        }
        public static bool EQ0_1(this double x, double e)
        {
            return (x.EQ0(e) || x.EQ1(e));
        }

        public static bool LE(this double x, double v)
        {
            //	Exact compare first

            if (x <= v)
                return (true);

            return (x - v <= SktMath.DBL_EPSILON);
        }
        public static bool LE(this double x, double v, double e)
        {
            //	Exact compare first

            if (x <= v)
                return (true);

            return (x - v <= e);
        }

        /// <summary>
        /// One-sided test: anything up to +1e-3 counts as at or below zero, so 0.0005 passes, and
        /// so does every negative value.
        /// </summary>
        public static bool LE0(this double x)
        {
            return (x <= SktMath.DBL_EPSILON);
        }
        public static bool LE0(this double x, double e)
        {
            return (x <= e);
        }

        public static bool LE1(this double x)
        {
            return (x <= 1d + SktMath.DBL_EPSILON);
        }
        public static bool LE1(this double x, double e)
        {
            return (x <= e + 1d);
        }

        public static bool GE(this double x, double v)
        {
            //	Exact compare first

            if (x >= v)
                return (true);

            return (v - x <= SktMath.DBL_EPSILON);
        }
        public static bool GE(this double x, double v, double e)
        {
            //	Exact compare first

            if (x >= v)
                return (true);

            return (v - x <= e);
        }

        /// <summary>
        /// Values down to -1e-3 count as non-negative. LT0 is its exact negation for non-NaN input.
        /// </summary>
        public static bool GE0(this double x)
        {
            return (x >= -SktMath.DBL_EPSILON);
        }
        public static bool GE0(this double x, double e)
        {
            return (x >= -e);
        }

        public static bool GE1(this double x)
        {
            return (x >= 1d - SktMath.DBL_EPSILON);
        }
        public static bool GE1(this double x, double e)
        {
            return (x >= 1d - e);
        }

        public static bool LT(this double x, double v)
        {
            //	Exact compare first

            if (x >= v)
                return (false);

            return (v - x > SktMath.DBL_EPSILON);
        }
        public static bool LT(this double x, double v, double e)
        {
            //	Exact compare first

            if (x >= v)
                return (false);

            return (v - x > e);
        }

        /// <summary>
        /// Only values below -1e-3 count as negative, so -0.0005 is not LT0.
        /// </summary>
        public static bool LT0(this double x)
        {
            return (x < -SktMath.DBL_EPSILON);
        }
        public static bool LT0(this double x, double e)
        {
            return (x < -e);
        }

        /// <summary>
        /// Below 1 by more than the tolerance: 0.9995 is not LT1, but 0.99 is.
        /// </summary>
        public static bool LT1(this double x)
        {
            if (x >= 1d)
                return (false);

            return ((1d - x) > SktMath.DBL_EPSILON);
        }
        public static bool LT1(this double x, double e)
        {
            if (x >= 1d)
                return (false);

            return ((1d - x) > e);
        }

        public static bool GT(this double x, double v)
        {
            //	Exact compare first

            if (x <= v)
                return (false);

            return (x - v > SktMath.DBL_EPSILON);
        }
        public static bool GT(this double x, double v, double e)
        {
            //	Exact compare first

            if (x <= v)
                return (false);

            return (x - v > e);
        }

        /// <summary>
        /// Only values above +1e-3 count as positive, so 0.0005 is not GT0.
        /// </summary>
        public static bool GT0(this double x)
        {
            return (x > SktMath.DBL_EPSILON);
        }
        public static bool GT0(this double x, double e)
        {
            return (x > e);
        }

        public static bool GT1(this double x)
        {
            if (x <= 1d)
                return (false);

            return (x - 1d > SktMath.DBL_EPSILON);
        }
        public static bool GT1(this double x, double e)
        {
            if (x <= 1d)
                return (false);

            return (x - 1d > e);
        }

        /// <summary>
        /// Accepts the unit interval widened by the tolerance on both sides, from -1e-3 to 1.001,
        /// so -0.0005 passes.
        /// </summary>
        public static bool Range0_1(this double x)
        {
            return (x.GE0() && x.LE1());
        }
        public static bool Range0_1(this double x, double e)
        {
            return (x.GE0(e) && x.LE1(e));
        }

        /// <summary>
        /// Clamps x into the range from min to max. min is tested first, so if min exceeds max,
        /// every x below min returns min. A NaN x fails both tests and comes back unchanged.
        /// </summary>
        public static double MinMax(this double x, double min, double max)
        {
            if (x < min)
                return (min);

            if (x > max)
                return (max);

            return (x);
        }
        #endregion

        #region Int Extensions
        /// <summary>
        /// Returns an "index" circularly indexed (negative modulo)
        /// </summary>

        public static int Circ(this int index, int numPoints)
        {
            // With no items there is no valid index, so -1 is returned instead of dividing by zero
            // in the modulo below.
            if (numPoints == 0)
            {
                return (-1);
            }
            // An index already in range, one past the end, or one before the start is answered
            // without a modulo.
            if (index >= 0 && index < numPoints)
            {
                return (index);
            }
            if (index == numPoints)
            {
                return (0);
            }
            if (index == -1)
            {
                return (numPoints - 1);
            }
            // The C# remainder keeps the sign of the dividend, so -7 % 5 is -2, and adding
            // numPoints gives 3. A positive overrun such as 12 with 5 items gives 2.
            int mod = index % numPoints;
            if (mod < 0)
            {
                mod += numPoints;
            }
            return (mod);
        }

        /// <summary>
        /// convenience function
        /// </summary>
        public static int Next(this int index, int numPoints)
        {
            // Wraps forward: 4.Next(5) is 0.
            return (Circ(index + 1, numPoints));
        }
        /// <summary>
        /// convenience function
        /// </summary>
        public static int Prev(this int index, int numPoints)
        {
            // Wraps backward: 0.Prev(5) is 4.
            return (Circ(index - 1, numPoints));
        }

        /// <summary>
        /// Maps 0 to 1 and any other value, not just 1, to 0, switching between the two slots of a
        /// pair.
        /// </summary>
        public static int Other(this int x)
        {
            if (x == 0)
                return (1);
            return 0;
        }
        #endregion
    }
}
