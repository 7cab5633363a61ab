/*
 * Rounds to the nearest int with ties going to even, so 2.5 gives 2, and throws OverflowException
 * outside the int range.
 */
namespace Core.Sys
{
    public static class DoubleExtensions
    {
        public static int RoundToInt(this double value)
        {
            return checked((int)System.Math.Round(value, 0));
        }
    }
}
