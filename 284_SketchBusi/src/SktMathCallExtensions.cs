using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    /// <summary>
    /// Extension forms of SktMath's and SysCore's helpers, as this part calls them
    /// (flags.IsFlagOn(bit), x.DoubleGT(v), degrees.DegreesToSlope()); the tree has only the
    /// static forms, which these call.
    /// </summary>
    internal static class SktMathCallExtensions
    {
        public static bool IsFlagOn(this uint flags, uint tstFlag) => SktMath.IsFlagOn(flags, tstFlag);

        public static bool DoubleGT(this double x, double v) => SktMath.DoubleGT(x, v);

        public static double DegreesToSlope(this double degree) => SysCore.DegreesToSlope(degree);
    }
}
