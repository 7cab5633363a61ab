/*
 * Extension form of the 0.001-tolerance equality test, callable as x.EQ(v).
 */
namespace Jalterel.Core.Calculations
{
    public static class SysMathExt
    {
        public static bool EQ(this double x, double v)
        {
            return SysMath.DoubleEQ(x, v);
        }
    }
}
