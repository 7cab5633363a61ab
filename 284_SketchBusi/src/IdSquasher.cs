/*
 * Packs a positive major number and a non-negative minor number into one int as major * multiplier
 * + minor, and recovers them with integer division and remainder. FIFIdSquasher fixes the
 * multiplier at 10000; for example, major 3 and minor 42 give 30042, which splits back into 3 and
 * 42.
 */
namespace Sketch.Busi
{
    public static class IdSquasher
    {
        public static int Squash(int multiplier, int major, int minor)
        {
            // Returns -1 for a major of zero or less or a negative minor, so every valid result is
            // positive.
            if (major <= 0 || minor < 0)
                return -1;
            // Returns -2 when minor is not below multiplier, since it would spill into the major
            // part. With multiplier 10000, any major above 214748 pushes the product past
            // int.MaxValue.
            return (multiplier - minor <= 0) ? -2 : major * multiplier + minor;
        }

        public static int UnSquashMinor(int multiplier, int squashed)
        {
            // Any squashed value of zero or less, including the -1 and -2 error codes, yields -1.
            return (squashed <= 0) ? -1 : squashed % multiplier;
        }

        public static int UnSquashMajor(int multiplier, int squashed)
        {
            return (squashed <= 0) ? -1 : squashed / multiplier;
        }

        /// <summary>
        /// Returns the major part and sets minor through the out parameter; on a value of zero or
        /// less, both are -1.
        /// </summary>
        public static int UnSquash(int multiplier, int squashed, out int minor)
        {
            if (squashed <= 0)
            {
                minor = -1;
                return -1;
            }
            minor = squashed % multiplier;
            return squashed / multiplier;
        }

    }

    public static class FIFIdSquasher
    {
        private static int __majorMultiplier = 10000;

        public static int Squash(int major, int minor)
        {
            return IdSquasher.Squash(__majorMultiplier, major, minor);
        }

        public static int UnSquashMinor(int squashed)
        {
            return IdSquasher.UnSquashMinor(__majorMultiplier, squashed);
        }

        public static int UnSquashMajor(int squashed)
        {
            return IdSquasher.UnSquashMajor(__majorMultiplier, squashed);
        }

        public static int UnSquash(int squashed, out int minor)
        {
            return IdSquasher.UnSquash(__majorMultiplier, squashed, out minor);
        }

    }
}
