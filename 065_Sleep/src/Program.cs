/*
 * Pauses for the seconds given as the single argument, or prints usage when it is missing or
 * unparsable.
 */
using System;
using System.Threading;

namespace Sleep
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length != 1) {
                Usage();
                return;
            }
            double seconds;
            if (!Double.TryParse(args[0], out seconds)) {
                Usage();
                return;
            }
            // Converts to milliseconds, truncating: 1.5 gives 1500, 0.0004 gives 0.
            Thread.Sleep((int)(seconds * 1000));
        }

        static void Usage()
        {
            Console.WriteLine("Usage: sleep seconds (may be a fraction)");
        }
    }
}
