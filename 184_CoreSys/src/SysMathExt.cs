/*
 * Exposes SysMath's double comparisons, flag test and range clamp as extension methods, so a
 * caller can write x.LE(y) instead of SysMath.DoubleLE(x, y). Each method only forwards its
 * arguments to the matching SysMath method. Overloads that take e pass that tolerance through, and
 * the others call the SysMath form without one.
 */
namespace Core.Sys
{
	public static class SysMathExt
	{
		public static bool EQ(this double x, double v)
		{
			return SysMath.DoubleEQ(x, v);
		}

		/// <summary>
		/// Supplies an explicit tolerance e for this one comparison instead of whatever SysMath
		/// uses when none is given.
		/// </summary>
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

		// Extension forms of SysMath.CompareDoubles and SysMath.IsFlagOn, as Ixrerio.Busi.ProjComparison (105)
		// calls them (rate1.CompareDoubles(rate2), ((uint)flags).IsFlagOn(bit)).
		public static int CompareDoubles(this double d1, double d2)
		{
			return SysMath.CompareDoubles(d1, d2);
		}

		public static bool IsFlagOn(this uint flags, uint tstFlag)
		{
			return SysMath.IsFlagOn(flags, tstFlag);
		}

		// Extension form of SysMath.KeepInRange, as Ixrerio.MP.ProjCalcFormula (067) calls it
		// ((_formula.Roof1Length * 1524d).KeepInRange(min, max)).
		public static double KeepInRange(this double val, double min, double max)
		{
			return SysMath.KeepInRange(val, min, max);
		}
	}
}
