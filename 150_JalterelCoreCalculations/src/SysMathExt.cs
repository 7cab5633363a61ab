/*
 * Extension methods that let a double be compared with a tolerance in infix form, as x.LE(v), each
 * passing its arguments unchanged to the matching SysMath comparison.
 */
namespace Jalterel.Core.Calculations
{
    //#############################################################################################
    public static class SysMathExt
    {
        /// <summary>
        /// Without e the tolerance is SysMath.DBL_EPSILON, 0.001, so 1.0005.EQ(1.0) is true.
        /// </summary>
        public static bool EQ(this double x, double v)
	    {
		    return SysMath.DoubleEQ(x, v);
	    }

        public static bool EQ(this double x, double v, double e)
	    {
		    return SysMath.DoubleEQ(x, v, e);
	    }

        public static bool LE(this double x, double v)
	    {
		    return SysMath.DoubleLE(x, v);
	    }

	    public static bool LE(this double x, double v, double e)
	    {
		    return SysMath.DoubleLE(x, v, e);
	    }

	    public static bool GE(this double x, double v)
	    {
		    return SysMath.DoubleGE(x, v);
	    }

	    public static bool GE(this double x, double v, double e)
	    {
		    return SysMath.DoubleGE(x, v, e);
	    }

	    /// <summary>
	    /// LT and GT are strict: a gap within the tolerance counts as equal and gives false, so
	    /// 1.0005.LT(1.001) is false.
	    /// </summary>
	    public static bool LT(this double x, double v)
	    {
		    return SysMath.DoubleLT(x, v);
	    }

	    public static bool LT(this double x, double v, double e)
	    {
		    return SysMath.DoubleLT(x, v, e);
	    }

	    public static bool GT(this double x, double v)
	    {
		    return SysMath.DoubleGT(x, v);
	    }

	    public static bool GT(this double x, double v, double e)
	    {
		    return SysMath.DoubleGT(x, v, e);
	    }
    }
}
