/*
 * Computes a sample's mean and population standard deviation, and picks 1, 0.5 or -0.2 by whether
 * a third value lies below mean plus one deviation, below mean plus two, or at or beyond that.
 */
using System;

namespace Sketch.Sys
{
    public static class ASV2Statistics
    {
        public static double Mean(double[] values)
        {
            double sum = 0;
            foreach (var x in values)
                sum += x;
            // An empty array gives 0/0, which is NaN.
            return sum / values.Length;
        }
        public static double StandardDeviation(double[] values, double mean)
        {
            double sum = 0;
            foreach (var x in values)
                sum += Math.Pow((x - mean), 2);
            return Math.Sqrt(sum / values.Length);
        }
        public static double GetBestStdDevMultiplier(double mean, double stdDev, double doplStdDev)
        {
            if (doplStdDev < mean + stdDev)
                return 1;
            if (doplStdDev < mean + stdDev * 2)
                return 0.5;
            return -0.2;
        }
    }
}
