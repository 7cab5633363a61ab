/*
 * Euclid's algorithm by recursion. Example: GCD(12, 18) becomes GCD(18, 12), then GCD(12, 6), then
 * GCD(6, 0), which returns 6.
 */
namespace Shared
{
    public class SketchFractionOperations
    {
        public static int GCD(int numerator, int denominator) {
                if (denominator != 0)
                    return GCD(denominator, numerator % denominator);
                 else
                    return numerator;
        }
    }
}
