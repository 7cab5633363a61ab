using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Sys
{
    /// <summary>
    /// This structure pairs a double floating point number with an epsilon value representing
    /// the error bound on the value. For instance 
    /// DoubleEps a = new DoubleEps(2.0, 0.01);
    /// Means that you know that the value is 2.0 +/- 0.01, so in the bounds [1.99, 2.01]
    /// </summary>
    public struct DoubleEps
    {
        /// <summary>
        /// Constructs a DoubleEps with a zero epsilon value (clamped if clamping is enabled).
        /// </summary>
        /// <param name="value"></param>
        public DoubleEps(double value)
            : this(value, 0)
        {
        }
        /// <summary>
        /// Constructs a DoubleEps with an epsilon value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="epsilon"></param>
        public DoubleEps(double value, double epsilon)
            : this(value, epsilon, clampEpsilon)
        {
        }
        /// <summary>
        /// Constructs a DoubleEps with and epsilon value, with the possibility of clamping the epsilon value to not 
        /// be smaller than what it could be given it's value.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="epsilon"></param>
        /// <param name="clampoveride"></param>
        private DoubleEps(double value, double epsilon, bool clampoveride)
        {
            // Only the magnitude of epsilon is used, so a negative epsilon acts like its absolute
            // value.
            epsilon = Math.Abs(epsilon);

            // Infinite values skip clamping, because getEpsilonForValue would return infinity for
            // them.
            if (clampoveride && !double.IsInfinity(value))
            {
                // The stored epsilon never falls below roughly one unit of rounding for the value,
                // so exact results still carry the representation error of double.
                double clampVal = getEpsilonForValue(value);
                this.v = value;
                if (epsilon > clampVal)
                {
                    this.eps = epsilon;
                }
                else
                {
                    this.eps = clampVal;
                }
            }
            else
            {
                this.v = value;
                this.eps = epsilon;
            }
        }

        /// <summary>
        /// A static boolean value that determines whether to clamp on construction
        /// </summary>
        public static bool clampEpsilon = true;

        /// <summary>
        /// The number 2^(-52)
        /// </summary>
        public static readonly double twoPower_52 = Math.Pow(2, -52);
        /// <summary>
        /// The number 2^(-970)
        /// </summary>
        public static readonly double twoPower_970 = Math.Pow(2, -970);
        /// <summary>
        /// The number 2^(-1022)
        /// </summary>
        public static readonly double twoPower_1022 = Math.Pow(2, -1022);

        /// <summary>
        /// Gets the smallest epsilon for a give value v. This is computed as the next 
        /// smallest value from v that is representable in a double floating point.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static double getEpsilonForValue(double v)
        {
            v = Math.Abs(v);
            // Below 2^-970 a relative bound would approach the subnormal range, so the absolute
            // floor 2^-1022, the smallest normal double, is used instead.
            if (v <= twoPower_970)
            {
                return twoPower_1022;
            }
            else
            {
                // Relative bound of one unit of rounding; for example v = 1024 gives 1024 * 2^-52
                // = 2^-42.
                return v * twoPower_52;
            }
        }

        /// <summary>
        /// Gets the minimum stored in this epsilon value. (inclusive)
        /// </summary>
        public double Min
        {
            get
            {
                // For infinite values the bounds stay at the value itself; adding or subtracting
                // eps would leave them unchanged anyway, unless eps were infinite.
                if (double.IsInfinity(v))
                {
                    return v;
                }
                return this.v - this.eps;
            }
        }

        /// <summary>
        /// Gets the maximum stored in this epsilon value. (inclusive)
        /// </summary>
        public double Max
        {
            get
            {
                if (double.IsInfinity(v))
                {
                    return v;
                }
                return this.v + this.eps;
            }
        }

        /// <summary>
        /// Gets the error range for this value
        /// </summary>
        public double ErrorRelative
        {
            // Division by zero here gives infinity, or NaN when eps is also 0.
            get { return eps / Math.Abs(v); }
        }

        /// <summary>
        /// Gets the sign of the number. Produces a value of 0 if it could be 0.
        /// </summary>
        public int Sign
        {
            get
            {
                // Zero is reported whenever the interval contains zero, even if v itself is
                // nonzero; for example 0.5±1 gives 0.
                if (CouldBeZero())
                {
                    return 0;
                }
                // Past this point v is not zero, so >= 0 means strictly positive.
                if (IsGreaterOrEqualZero())
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the sign of the number without taking into account epsilon. v = 0 -> sign = 0 else sign = +/-1.
        /// </summary>
        public int Sign_NoEps
        {
            get
            {
                if (this.IsZero())
                {
                    return 0;
                }
                if (this.IsGreaterOrEqualZero())
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        public override string ToString()
        {
            return v.ToString();
        }

        /// <summary>
        /// A representation space of the stored value and it's relative error.
        /// </summary>
        public string ToStringWithEps
        {
            get
            {
                return v.ToString() + "±" + eps.ToString();
            }
        }

        /// <summary>
        /// Determines exact equation with zero. Ignoring stored Epsilon.
        /// If your value was added from -1 and +1 as intervals that is [-1,-1] and [1,1], this would stil return true.
        /// </summary>
        /// <returns></returns>
        public bool IsZero()
        {
            return v == 0;
        }
        /// <summary>
        /// determines IsLessOrEqualToZero without taking Epsilon into account.
        /// </summary>
        /// <returns></returns>
        public bool IsLessOrEqualZero()
        {
            return this.v <= 0;
        }
        /// <summary>
        /// determines IsGreaterOrEqualToZero without taking Epsilon into account.
        /// </summary>
        /// <returns></returns>
        public bool IsGreaterOrEqualZero()
        {
            return this.v >= 0;
        }
        /// <summary>
        /// determines if this value, taking epsilon into consideration, may be equal to zero.
        /// </summary>
        /// <returns></returns>
        public bool CouldBeZero()
        {
            return Math.Abs(v) <= this.eps;
        }
        /// <summary>
        /// determines if this value, taking epsilon into consideration, may be LessOrEqualToZero.
        /// </summary>
        /// <returns></returns>
        public bool CouldBeLessOrEqualZero()
        {
            // The Abs term only matters for positive v whose interval reaches zero; for example
            // 0.3±0.5 is true.
            return this.v <= 0 || Math.Abs(v) <= this.eps;
        }
        /// <summary>
        /// determines if this value, taking epsilon into consideration, may be GreaterOrEqualToZero.
        /// </summary>
        /// <returns></returns>
        public bool CouldBeGreaterOrEqualZero()
        {
            return this.v >= 0 || Math.Abs(v) <= this.eps;
        }

        /// <summary>
        /// returns a DoubleEps with all possible values added from this and the given b
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public DoubleEps EpsilonUnion(DoubleEps b)
        {
            double Min_eps = Math.Min(this.Min, b.Min);
            double Max_eps = Math.Max(this.Max, b.Max);
            // Rebuilds the interval as midpoint ± half-width; for example [1,3] ∪ [2,5] gives 3±2.
            // The result goes through clamping, so it may widen slightly.
            double v_eps = (Max_eps + Min_eps) / 2;

            double eps_eps = (Max_eps - Min_eps) / 2;
            return new DoubleEps(v_eps, eps_eps);
        }
        /// <summary>
        /// returns a DoubleEps with only values that are shared between this and the given b
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public DoubleEps EpsilonIntersection(DoubleEps b)
        {
            double Min_eps = Math.Max(this.Min, b.Min);
            double Max_eps = Math.Min(this.Max, b.Max);
            double v_eps = (Max_eps + Min_eps) / 2;

            // Disjoint inputs give a negative half-width, which the constructor turns positive. An
            // empty intersection therefore still comes back as a nonempty interval; for example
            // [0,1] ∩ [3,4] gives 2±1.
            double eps_eps = (Max_eps - Min_eps) / 2;
            return new DoubleEps(v_eps, eps_eps);
        }

        /// <summary>
        /// Returns an DoubleEps with only values that are contained in all the input.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static DoubleEps EpsilonIntersection(params DoubleEps[] p)
        {
            if (p.Length == 0)
            {
                // An empty input yields NaN with eps 0, bypassing clamping; all comparisons on the
                // result are then false.
                return new DoubleEps(double.NaN, 0, false);
            }
            double Min_eps = p[0].Min;
            double Max_eps = p[0].Max;
            for (int i = 1; i < p.Length; i++)
            {
                Min_eps = Math.Max(Min_eps, p[i].Min);
                Max_eps = Math.Min(Max_eps, p[i].Max);
            }

            double v_eps = (Max_eps + Min_eps) / 2;

            double eps_eps = (Max_eps - Min_eps) / 2;

            return new DoubleEps(v_eps, eps_eps);
        }

        #region Overloaded Operators
        /// <summary>
        /// Implicitly converts the given int to a DoubleEps value (produces eps = 0, not clamped)
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static implicit operator DoubleEps(int input)
        {
            // ints bypass clamping, so integer literals are exact with eps = 0.
            return new DoubleEps(input, 0, false);
        }
        /// <summary>
        /// Implicitely converts the given double to a DoubleEps value. (produces eps = 0)
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static implicit operator DoubleEps(double input)
        {
            // Doubles, unlike ints, go through clamping and normally get a tiny nonzero eps.
            return new DoubleEps(input);
        }

        public readonly double v;
        public readonly double eps;





        /// <summary>
        /// Negates the DoubleEps value, return -a
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static DoubleEps operator -(DoubleEps a)
        {
            // Negation is exact, so the epsilon is carried over unchanged and unclamped.
            return new DoubleEps(-a.v, a.eps, false);
        }

        /// <summary>
        /// Adds a and b, logically.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps operator +(DoubleEps a, DoubleEps b)
        {
            // Absolute errors add for sums and differences; the result is clamped again, so each
            // step adds at least the rounding floor.
            return new DoubleEps(a.v + b.v, a.eps + b.eps);
        }
        /// <summary>
        /// Subtracts a and b, logically.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps operator -(DoubleEps a, DoubleEps b)
        {
            return new DoubleEps(a.v - b.v, a.eps + b.eps);
        }
        /// <summary>
        /// Multiplies a and b, logically.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps operator *(DoubleEps a, DoubleEps b)
        {
            // First-order error of a product plus the cross term; for example 2±0.1 * 3±0.2 gives
            // eps = 2*0.2 + 3*0.1 + 0.02 = 0.72.
            double v = (Math.Abs(a.v) * b.eps + Math.Abs(b.v) * a.eps + a.eps * b.eps);
            return new DoubleEps(a.v * b.v, v);
        }
        /// <summary>
        /// Divides a and b, logically.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps operator /(DoubleEps a, DoubleEps b)
        {
            // When b is near zero the reciprocal's error explodes, and when b is exactly zero it
            // becomes infinite or NaN.
            DoubleEps c = b.Reciprocal();
            return a * c;
        }


        /// <summary>
        /// Determines if a is less than (or equal to if possible) b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool IsLessOrEqual(DoubleEps b)
        {
            // Compares only the midpoint of the difference; the eps of the difference is ignored.
            return ((this - b).IsLessOrEqualZero());
        }
        /// <summary>
        /// Determines if a is greater than (or equal to if possible) b
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool IsGreaterOrEqual(DoubleEps b)
        {
            return ((this - b).IsGreaterOrEqualZero());
        }
        /// <summary>
        /// Determines if the intervales have a subinterval in common.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool CouldBeEqual(DoubleEps b)
        {
            // True when the two intervals touch within the combined eps of the difference.
            return ((this - b).CouldBeZero());
        }
        /// <summary>
        /// Determines if any member of the interval could be less than or equal to the given value.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool CouldBeLessOrEqual(DoubleEps b)
        {
            return ((this - b).CouldBeLessOrEqualZero());
        }
        /// <summary>
        /// Determines if any member of the interval could be greater than or equal to the given value.
        /// </summary>
        public bool CouldBeGreaterOrEqual(DoubleEps b)
        {
            return ((this - b).CouldBeGreaterOrEqualZero());
        }
        /// <summary>
        /// Tests if the input DoubleEps lies entirely inside [less, greater]
        /// </summary>
        /// <param name="input"></param>
        /// <param name="less"></param>
        /// <param name="greater"></param>
        /// <returns></returns>
        public bool IsBetween(DoubleEps less, DoubleEps greater)
        {
            // Uses midpoints only, so a value lying on a bound counts as inside.
            return this.IsGreaterOrEqual(less) && this.IsLessOrEqual(greater);
        }
        /// <summary>
        /// Tests if the input DoubleEps lays segregatedly inside [less, greater] 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="less"></param>
        /// <param name="greater"></param>
        /// <returns></returns>
        public bool CouldBeBetween(DoubleEps less, DoubleEps greater)
        {
            return this.CouldBeGreaterOrEqual(less) && this.CouldBeLessOrEqual(greater);
        }

        /// <summary>
        /// Tests if this's epsilon interval and b's epsilon interval overlap.
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool DoesIntersect(DoubleEps b)
        {
            // Written as negated strict comparisons so that intervals which only touch count as
            // intersecting.
            return !(this.Max < b.Min) && !(this.Min > b.Max);

        }

        /// <summary>
        /// Gets the reciprocal of this value. 1/x. Use with caution for values close to zero.
        /// </summary>
        /// <returns></returns>
        public DoubleEps Reciprocal()
        {
            double xPow2 = v * v;
            // Linear error estimate d(1/x) = dx/x²; for example 2±0.1 gives 0.5±0.025. It
            // underestimates the error when the interval comes close to zero.
            double eps = this.eps / xPow2;
            return new DoubleEps(1 / v, eps);
        }
        /// <summary>
        /// Gets the square root of this value. Use with caution for values close to zero.
        /// </summary>
        /// <returns></returns>
        public DoubleEps Sqrt()
        {
            // Linear estimate dx/(2√|x|); it divides by zero at v = 0, and a negative v gives
            // Math.Sqrt NaN.
            double eps = this.eps / (2.0 * Math.Sqrt(Math.Abs(v)));
            return new DoubleEps(Math.Sqrt(v), eps);
        }

        /// <summary>
        /// Gets the absolute value of this value.
        /// </summary>
        /// <returns></returns>
        public DoubleEps Abs()
        {
            // The error is kept as is, without clamping; an interval that straddles zero is not
            // folded.
            return new DoubleEps(Math.Abs(v), this.eps, false);
        }
        #endregion
    }
    /// <summary>
    /// Represenets a two-dimentisional vector with epsilon values
    /// </summary>
    public struct Vec2Eps
    {
        /// <summary>
        /// Constructs a Vec2Eps with DoubleEps value x and y
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public Vec2Eps(DoubleEps x, DoubleEps y)
        {
            this.X = x;
            this.Y = y;
        }
        /// <summary>
        /// Constructs a Vec2Eps with double precision value x and y, with no available epsilon values.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public Vec2Eps(double x, double y)
        {
            // Goes through the implicit double conversion, so the clamped minimal eps still
            // applies despite "no epsilon".
            this.X = x;
            this.Y = y;
        }
        /// <summary>
        /// Constructs a Vec2Eps with double precision value x and y, both with with the given epsilon values eps.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="eps"></param>
        public Vec2Eps(double x, double y, double eps)
            : this(x, y, eps, eps)
        {
        }
        /// <summary>
        /// Constructs a Vec2Eps with double precision value x and y, with the given epsilon values Xeps and Yeps respectively.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="Xeps"></param>
        /// <param name="Yeps"></param>
        public Vec2Eps(double x, double y, double Xeps, double Yeps)
        {
            this.X = new DoubleEps(x, Xeps);
            this.Y = new DoubleEps(y, Yeps);
        }

        /// <summary>
        /// Constructs a Vec2Eps with integer precision value x and y. no epsilon values
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public Vec2Eps(int x, int y)
        {
            // The int conversion keeps eps exactly zero.
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Constructs a Vec2Eps from a doubleprecision pair with an epsilon value.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="epsilon"></param>
        public Vec2Eps(PointD p, double epsilon)
        {
            this.X = new DoubleEps(p.X, epsilon);
            this.Y = new DoubleEps(p.Y, epsilon);
        }
        /// <summary>
        /// Constructs a Vec2Eps from a Doubleprecision pair without an epsilon value.
        /// </summary>
        /// <param name="p"></param>
        public Vec2Eps(PointD p)
        {
            // The double conversion applies clamping here.
            this.X = p.X;
            this.Y = p.Y;
        }
        /// <summary>
        /// The x-value epsilonated point.
        /// </summary>
        public readonly DoubleEps X;
        /// <summary>
        /// The y-value epsilonated point.
        /// </summary>
        public readonly DoubleEps Y;

        /// <summary>
        /// Gets the maximum error lay claimed of this vector.
        /// </summary>
        public double ErrorAbsoluteLarge
        {
            get { return Math.Max(this.X.eps, this.Y.eps); }
        }
        /// <summary>
        /// Gets the precise magnitude of this vector, taking epsilon in consideration. (length)
        /// </summary>
        public DoubleEps Magnitude
        {
            get
            {
                return this.MagnitudeSquared.Sqrt();
            }
        }
        /// <summary>
        /// Gets the precise magnitude of this vector squared, taking epsilon in consideration. (length * length)
        /// </summary>
        public DoubleEps MagnitudeSquared
        {
            get
            {
                // Each product widens the error, so the squared magnitude carries about 2|x|·eps +
                // eps² per axis.
                return this.X * this.X + this.Y * this.Y;
            }
        }

        /// <summary>
        /// Gets the string representation of all the epsilon values of this Vec2Eps.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return String.Format("{0}, {1}", this.X, this.Y);
        }

        /// <summary>
        /// Boolean test if this vector IsZero. Not taking epsilon values in consideration.
        /// </summary>
        public bool IsZero()
        {
            if (this.X.IsZero())
            {
                return this.Y.IsZero();
            }
            return false;
        }
        /// <summary>
        /// Boolean test if this vector could be zero. given the error values.
        /// </summary>
        public bool CouldBeZero()
        {
            // Both axes must be able to reach zero.
            if (this.X.CouldBeZero())
            {
                return this.Y.CouldBeZero();
            }
            return false;
        }
        /// <summary>
        /// Boolean test if this vector could be equal the input by testing if (this-input) could be zero.
        /// </summary>
        /// <returns></returns>
        public bool CouldBeEqual(Vec2Eps b)
        {
            return ((this - b).CouldBeZero());
        }

        /// <summary>
        /// Gets a Vec2Eps with a value that represents (n = x / |x|) and the error range is the largest of this epsilon range
        /// </summary>
        /// <returns></returns>
        public Vec2Eps Normal()
        {
            // Only an exact zero is caught. A vector that is merely near zero passes on and
            // divides by a magnitude near zero, which gives a very large error.
            if (this.IsZero())
            {
                // The default struct has v = 0 and eps = 0 on both axes.
                return new Vec2Eps();
            }
            DoubleEps mag = this.Magnitude;

            return (this / mag);
        }

        /// <summary>
        /// returns a Vec2Eps with all possible values added from this and the given b
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public Vec2Eps EpsilonUnion(Vec2Eps b)
        {
            return new Vec2Eps(this.X.EpsilonUnion(b.X), this.Y.EpsilonUnion(b.Y));
        }
        /// <summary>
        /// returns a Vec2Eps with only values that are shared between this and the given b
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public Vec2Eps EpsilonIntersection(Vec2Eps b)
        {
            return new Vec2Eps(this.X.EpsilonIntersection(b.X), this.Y.EpsilonIntersection(b.Y));
        }
        /// <summary>
        /// Returns a Vec2Eps with only values that are contained in all the input.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static Vec2Eps EpsilonIntersection(params Vec2Eps[] p)
        {
            // Each axis is intersected independently. An empty array reaches the NaN result of
            // DoubleEps.EpsilonIntersection.
            DoubleEps[] xeps = new DoubleEps[p.Length];
            DoubleEps[] yeps = new DoubleEps[p.Length];
            for (int i = 0; i < p.Length; i++)
            {
                xeps[i] = p[i].X;
                yeps[i] = p[i].Y;
            }

            return new Vec2Eps(DoubleEps.EpsilonIntersection(xeps), DoubleEps.EpsilonIntersection(yeps));
        }

        /// <summary>
        /// Tests if this's epsilon area and b's epsilon area overlap.
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool DoesIntersect(Vec2Eps b)
        {
            return this.X.DoesIntersect(b.X) && this.Y.DoesIntersect(b.Y);
        }
        /// <summary>
        /// Projects vector a onto b, returning the Qunatity of a in the direction of b. [-inf, inf];
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps ProjectAontoBMagnitude(Vec2Eps a, Vec2Eps b)
        {
            DoubleEps adotb = (a ^ b);
            // An exactly zero dot product returns the default 0±0, which also avoids dividing by a
            // zero-length b.
            if (adotb.IsZero())
            {
                return new DoubleEps(); ;
            }
            DoubleEps nMag = b.Magnitude;
            return adotb / nMag;
        }

        #region Overloaded Operators

        /// <summary>
        /// Adds vector a and b. 
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Vec2Eps operator +(Vec2Eps a, Vec2Eps b)
        {
            return new Vec2Eps(a.X + b.X, a.Y + b.Y);
        }
        /// <summary>
        /// Subtracts vector a and b.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Vec2Eps operator -(Vec2Eps a, Vec2Eps b)
        {
            return new Vec2Eps(a.X - b.X, a.Y - b.Y);
        }
        /// <summary>
        /// Scales vector a by the DoubleEps value s.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static Vec2Eps operator *(Vec2Eps a, DoubleEps s)
        {
            return new Vec2Eps(a.X * s, a.Y * s);
        }
        /// <summary>
        /// Scales vector a by the DoubleEps value s.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        public static Vec2Eps operator /(Vec2Eps a, DoubleEps s)
        {
            return new Vec2Eps(a.X / s, a.Y / s);
        }

        /// <summary>
        /// Evaluates the dot-product of a and b [-inf, inf]
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps operator ^(Vec2Eps a, Vec2Eps b)
        {
            // ^ is the dot product here, not XOR.
            return a.X * b.X + a.Y * b.Y;
        }
        /// <summary>
        /// Evaluates the cross-product of a and b. |a||b|nsin(theta) [-inf, inf]
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static DoubleEps operator %(Vec2Eps a, Vec2Eps b)
        {
            // % is the 2D cross product (z component). Its sign gives orientation and, through
            // CouldBeZero, a collinearity test.
            return (a.X * b.Y - a.Y * b.X);
        }
        #endregion
    }

    /// <summary>
    /// Bounds are defined as bound = [a, b]. Where a is the smallest value and b is the largest. used to represent an inclusive  
    /// space of possible values. This is defined for DoubleEps.
    /// </summary>
    public class BoundEps
    {
        /// <summary>
        /// Assumes bound = [+infinity, -infinity]. The smallest possible bound for DoubleEps, where everything will be added. 
        /// The largest possible DoubleEps for Min and opposite for Max
        /// </summary>
        public BoundEps()
        {
            // Starts inverted, so the first Add replaces both ends. Until then IsInside and the
            // overlap test work against infinite values.
            Min = new DoubleEps(double.PositiveInfinity); ;
            Max = new DoubleEps(double.NegativeInfinity);
        }
        /// <summary>
        /// Gets bound[0]
        /// </summary>
        public DoubleEps Min
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets bound[1]
        /// </summary>
        public DoubleEps Max
        {
            get;
            private set;
        }

        /// <summary>
        /// Extends the bounds of this box by this value. bound[0] = min(bound[0], adder), bound[1] = max(bound[1], adder)
        /// </summary>
        /// <param name="adder"></param>
        public void Add(DoubleEps adder) 
        {
            if (adder.Min < Min.Min)
            {
                // The whole interval is stored, not just its low end, so Min keeps the eps of the
                // value that set it.
                Min = adder;
            }
            if (adder.Max > Max.Max)
            {
                Max = adder;
            }
        }

        /// <summary>
        /// Determines if the input is inside this bound using Epsilon
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public bool IsInside(DoubleEps b)
        {
            return b.IsBetween(Min, Max);
        }

        /// <summary>
        /// Determines if any of the input bounds shares a space with this two-dimentional bounds.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool CouldBeOverlaping(BoundEps other) 
        {
            // Checks that the ranges could overlap using eps on both sides; touching ranges count.
            return Max.CouldBeGreaterOrEqual(other.Min) && Min.CouldBeLessOrEqual(other.Max);
        }
    }
    /// <summary>
    /// Bounds are defined as bound = [a, b]. Where a is the smallest value and b is the largest. used to represent an inclusive  
    /// space of possible values. This is defined for Vec2Eps.
    /// </summary>
    public class BoundsEps2
    {
        /// <summary>
        /// Assumes empty bounds in both directions, see BoundEps.
        /// </summary>
        public BoundsEps2()
        {
            X = new BoundEps();
            Y = new BoundEps();
        }

        /// <summary>
        /// Gets the bounds in x-direction
        /// </summary>
        public BoundEps X
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets the bounds in y-direction
        /// </summary>
        public BoundEps Y
        {
            get;
            private set;
        }

        /// <summary>
        /// Extends the bounds of this box by all of the input list of adds
        /// </summary>
        /// <param name="adds"></param>
        public void Addm(params Vec2Eps[] adds)
        {
            // A null or empty argument leaves the bounds unchanged.
            if (adds == null || adds.Length == 0)
            {
                return;
            }
            foreach (Vec2Eps v in adds)
            {
                this.Add(v);
            }
        }
        /// <summary>
        /// Extends the bounds of this box by this value. bound[0] = min(bound[0], adder), bound[1] = max(bound[1], adder)
        /// </summary>
        /// <param name="adder"></param>
        public void Add(Vec2Eps adder) 
        {
            X.Add(adder.X);
            Y.Add(adder.Y);
        }


        /// <summary>
        /// Determines if the input is inside this two-dimentional bounds, using epsilon value to safely determine if any possible values 
        /// could be within this bounds.
        /// </summary>
        /// <returns></returns>
        public bool IsInside(Vec2Eps b)
        {
            // Despite the summary, this uses the midpoint-based IsBetween, not a could-be test.
            return X.IsInside(b.X) && Y.IsInside(b.Y);
        }

        /// <summary>
        /// Determines if any of the input bounds shares a space with this two-dimentional bounds.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool CouldBeOverlaping(BoundsEps2 other) 
        {
            return X.CouldBeOverlaping(other.X) && Y.CouldBeOverlaping(other.Y);
        }
    }

    /// <summary>
    /// Provides information about the intersection of two lines.
    /// </summary>
    public class IntersectInfo
    {
        /// <summary>
        /// the point of intersection
        /// </summary>
        public Vec2Eps intersectPt;
        /// <summary>
        /// The first lines intersection t value.
        /// </summary>
        public DoubleEps L1t;
        /// <summary>
        /// The second lines intersection t value.
        /// </summary>
        public DoubleEps L2t;
        /// <summary>
        /// Determines if that there is a possible intersection on the first lines P0.
        /// </summary>
        public bool L1P0;
        /// <summary>
        /// Determines if that there is a possible intersection on the first lines P1.
        /// </summary>
        public bool L1P1;
        /// <summary>
        /// Determines if that there is a possible intersection on the second lines P0.
        /// </summary>
        public bool L2P0;
        /// <summary>
        /// Determines if that there is a possible intersection on the second lines P1.
        /// </summary>
        public bool L2P1;
        /// <summary>
        /// Inverts the t values according to input inversions of line1 and line2.
        /// </summary>
        /// <param name="invert1"></param>
        /// <param name="invert2"></param>
        /// <returns></returns>
        public IntersectInfo Invert(bool invert1, bool invert2)
        {
            IntersectInfo result = new IntersectInfo();
            result.intersectPt = this.intersectPt;
            DoubleEps one = 1;
            // Reversing a line maps its parameter t to 1 - t and swaps which endpoint is P0 and
            // which is P1.
            if (invert1)
            {
                result.L1t = one - this.L1t;
                result.L1P0 = L1P1;
                result.L1P1 = L1P0;
            }
            else
            {
                result.L1t = this.L1t;
                result.L1P0 = this.L1P0;
                result.L1P1 = this.L1P1;
            }
            if (invert2)
            {
                result.L2t = one - this.L2t;
                result.L2P0 = L2P1;
                result.L2P1 = L2P0;
            }
            else
            {
                result.L2t = this.L2t;
                result.L2P0 = this.L2P0;
                result.L2P1 = this.L2P1;
            }
            return result;
        }

        /// <summary>
        /// Returns a single IntersectInformation with only the intersection between all of the elements in the input array. 
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static IntersectInfo EpsilonIntersection(params IntersectInfo[] p)
        {
            List<Vec2Eps> pts = new List<Vec2Eps>();
            List<DoubleEps> L1t = new List<DoubleEps>();
            List<DoubleEps> L2t = new List<DoubleEps>();

            for (int i = 0; i < p.Length; i++)
            {
                IntersectInfo ii = p[i];
                // Null entries are skipped. Only when every entry is null, or the array is empty,
                // is null returned.
                if (ii != null)
                {
                    pts.Add(ii.intersectPt);
                    L1t.Add(ii.L1t);
                    L2t.Add(ii.L2t);
                }
            }
            if (pts.Count == 0)
            {
                return null;
            }
            Vec2Eps pt = Vec2Eps.EpsilonIntersection(pts.ToArray());
            DoubleEps L1t_int = DoubleEps.EpsilonIntersection(L1t.ToArray());
            DoubleEps L2t_int = DoubleEps.EpsilonIntersection(L2t.ToArray());
            return new IntersectInfo()
                {
                    intersectPt = pt,
                    L1t = L1t_int,
                    L2t = L2t_int,
                    L1P0 = L1t_int.CouldBeZero(),
                    L1P1 = L1t_int.CouldBeEqual(1),
                    L2P0 = L2t_int.CouldBeZero(),
                    L2P1 = L2t_int.CouldBeEqual(1),
                };
        }
    }

    /// <summary>
    /// Provides the information that two lines are colinear.
    /// </summary>
    public class ColinearInfo
    {
        /// <summary>
        /// the first lines P0 intersection with the second line
        /// </summary>
        public DoubleEps L1P0t;
        /// <summary>
        /// the first lines P1 intersecion with the second line.
        /// </summary>
        public DoubleEps L1P1t;
        /// <summary>
        /// the second lines P0 intersection with the first line.
        /// </summary>
        public DoubleEps L2P0t;
        /// <summary>
        /// the second lines P1 intersection with the first line.
        /// </summary>
        public DoubleEps L2P1t;
        /// <summary>
        /// Determines if the first line P0 has a possible intersection with the second line
        /// </summary>
        public bool L1P0;
        /// <summary>
        /// Determines if the first line P1 has a possible intersection with the second line
        /// </summary>
        public bool L1P1;
        /// <summary>
        /// Determines if the second line P0 has a possible intersection with the first line
        /// </summary>
        public bool L2P0;
        /// <summary>
        /// Determines if the second line P1 has a possible intersection with the first line
        /// </summary>
        public bool L2P1;
        /// <summary>
        /// Inverts truth values according to the given inversion variables.
        /// </summary>
        /// <param name="invert1"></param>
        /// <param name="invert2"></param>
        /// <returns></returns>
        public ColinearInfo Invert(bool invert1, bool invert2)
        {
            ColinearInfo result = new ColinearInfo();
            DoubleEps one = 1;
            // Reversing line 1 swaps which t belongs to its P0 and P1 and reflects line 2's
            // parameters, since those values are measured along line 1. The reverse holds for
            // invert2.
            if (invert1 && invert2)
            {
                result.L1P0t = one - this.L1P1t;
                result.L1P1t = one - this.L1P0t;
                result.L2P0t = one - this.L2P1t;
                result.L2P1t = one - this.L2P0t;
            }
            else if (invert1 && !invert2)
            {
                result.L1P0t = this.L1P1t;
                result.L1P1t = this.L1P0t;
                result.L2P0t = one - this.L2P0t;
                result.L2P1t = one - this.L2P1t;
            }
            else if (!invert1 && invert2)
            {
                result.L1P0t = one - this.L1P0t;
                result.L1P1t = one - this.L1P1t;
                result.L2P0t = this.L2P1t;
                result.L2P1t = this.L2P0t;
            }
            else
            {
                result.L1P0t = this.L1P0t;
                result.L1P1t = this.L1P1t;
                result.L2P0t = this.L2P0t;
                result.L2P1t = this.L2P1t;
            }
            if (invert1)
            {
                result.L1P0 = L1P1;
                result.L1P1 = L1P0;
            }
            else
            {
                result.L1P0 = this.L1P0;
                result.L1P1 = this.L1P1;
            }
            if (invert2)
            {
                result.L2P0 = L2P1;
                result.L2P1 = L2P0;
            }
            else
            {
                result.L2P0 = this.L2P0;
                result.L2P1 = this.L2P1;
            }
            return result;
        }
        /// <summary>
        /// Returns a single ColinearInfo object with only the same values defined for all the input ColinearInfo objects.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static ColinearInfo EpsilonIntersection(params ColinearInfo[] p)
        {
            List<DoubleEps> L1P0t = new List<DoubleEps>();
            List<DoubleEps> L1P1t = new List<DoubleEps>();
            List<DoubleEps> L2P0t = new List<DoubleEps>();
            List<DoubleEps> L2P1t = new List<DoubleEps>();
            for (int i = 0; i < p.Length; i++)
            {
                ColinearInfo ii = p[i];
                if (ii != null)
                {
                    L1P0t.Add(ii.L1P0t);
                    L1P1t.Add(ii.L1P1t);
                    L2P0t.Add(ii.L2P0t);
                    L2P1t.Add(ii.L2P1t);
                }
            }
            if (L1P0t.Count == 0)
            {
                return null;
            }

            DoubleEps L1P0t_int = DoubleEps.EpsilonIntersection(L1P0t.ToArray());
            DoubleEps L1P1t_int = DoubleEps.EpsilonIntersection(L1P1t.ToArray());
            DoubleEps L2P0t_int = DoubleEps.EpsilonIntersection(L2P0t.ToArray());
            DoubleEps L2P1t_int = DoubleEps.EpsilonIntersection(L2P1t.ToArray());
            return new ColinearInfo()
            {
                L1P0t = L1P0t_int,
                L1P1t = L1P1t_int,
                L2P0t = L2P0t_int,
                L2P1t = L2P1t_int,
                L1P0 = L1P0t_int.CouldBeBetween(0, 1) && !L1P0t_int.CouldBeZero() && !L1P0t_int.CouldBeEqual(1),
                L1P1 = L1P1t_int.CouldBeBetween(0, 1) && !L1P1t_int.CouldBeZero() && !L1P1t_int.CouldBeEqual(1),
                L2P0 = L2P0t_int.CouldBeBetween(0, 1) && !L2P0t_int.CouldBeZero() && !L2P0t_int.CouldBeEqual(1),
                L2P1 = L2P1t_int.CouldBeBetween(0, 1) && !L2P1t_int.CouldBeZero() && !L2P1t_int.CouldBeEqual(1),
            };
        }
    }
}
