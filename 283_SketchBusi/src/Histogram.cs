/*
 * Static routines here treat a DirectionalOrderedPairsList's accumulation values as a
 * one-dimensional histogram. RemovePlateaus turns equal runs into ramps, FindPeaksInHistogram
 * returns strict local maxima, GetRelativePeakHeights measures each peak above its lower base, and
 * FindEdgesInHistogram keeps the peaks whose height stands out. Callers run them in that order,
 * since plateaus would hide peaks. The instance side only wraps an angle, a row count and a row
 * list for reading values.
 */
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
    /// <summary>
    /// A histogram is a representation of a 180 degree angle of a pixel intensity profile on a black and white image.
    /// </summary>
    public class Histogram
    {
        private readonly double _angle;
        private readonly List<DoplWithAccumulationValue> _rows;
        /// <summary>
        /// RowCount is fixed at construction and only sets the capacity of Rows. ToArray reads that
        /// many rows, so Rows must hold at least RowCount entries first.
        /// </summary>
        private readonly int _rowCount;

        /// <summary>
        /// Constructor that accepts an angle and number of rows that consists of the histogram.
        /// </summary>
        public Histogram(double angle, int numberOfRows)
        {
            _angle = angle;
            _rowCount = numberOfRows;
            _rows = new List<DoplWithAccumulationValue>(_rowCount);
        }

        public double Angle { get { return _angle; } }

        public List<DoplWithAccumulationValue> Rows { get { return _rows; } }

        public int RowCount { get { return _rowCount; } }

        public double[] ToArray()
        {
            double[] values = new double[_rowCount];
            for (int x = 0; x < _rowCount; x++)
            {
                values[x] = GetValueAtRow(x);
            }
            return values;
        }

        public double GetValueAtRow(int rowIndex)
        {
            return Rows[rowIndex].AccumulationValue;
        }

        /// <summary>
        /// Returns positions whose value is strictly greater than both neighbours. The first and
        /// last rows can never be peaks, and a flat top such as 1,3,3,2 gives none.
        /// </summary>
        public static List<int> FindPeaksInHistogram(DirectionalOrderedPairsList dopl)
        {
            List<int> peaks = new List<int>();
            for (int index = 1; index < dopl.AllDoplRows.Count - 1; index++)
            {
                double val = dopl.AllDoplRows[index].AccumulationValue;
                if (dopl.AllDoplRows[index - 1].AccumulationValue >= val)
                {
                    continue;
                }
                if (dopl.AllDoplRows[index + 1].AccumulationValue >= val)
                {
                    continue;
                }
                peaks.Add(index);
            }
            return peaks;
        }

        /// <summary>
        /// Null input yields an empty list and a deviation of 0. Otherwise an entry is kept when
        /// its height exceeds mean plus std times stdDevMultiplier; for example, mean 5, std 2 and
        /// multiplier 0.5 keep heights above 6.
        /// </summary>
        public static List<int> FindEdgesInHistogram(Dictionary<int, double> relativeHeights, double stdDevMultiplier, out double stdDev)
        {
            if (relativeHeights == null)
            {
                stdDev = 0;
                return new List<int>();
            }
            double[] array = new double[relativeHeights.Count];
            relativeHeights.Values.CopyTo(array, 0);
            double mean = ASV2Statistics.Mean(array);
            double std = ASV2Statistics.StandardDeviation(array, mean);
            stdDev = std;
            List<int> edgeIndices = new List<int>();
            foreach (KeyValuePair<int, double> kvp in relativeHeights)
            {
                if (kvp.Value > mean + std * stdDevMultiplier)
                {
                    edgeIndices.Add(kvp.Key);
                }
            }
            return edgeIndices;
        }

        /// <summary>
        /// Finds each side's base by walking away from the peak until the next row is not lower,
        /// the walk has gone maxHalfBaseWidth rows, or the list ends. Height is the peak minus the
        /// lower base, rounded up. Example: values 2,5,9,4,1,3 with a peak at 2 give left base 0
        /// (value 2), right base 4 (value 1) and height 8.
        /// </summary>
        public static Dictionary<int, double> GetRelativePeakHeights(IEnumerable<int> peakIndexes, DirectionalOrderedPairsList dopl, int maxHalfBaseWidth)
        {
            Dictionary<int, double> relativeHeights = new Dictionary<int, double>();
            foreach (int peak in peakIndexes)
            {
                int leftBaseIndex = -1;
                int rightBaseIndex = -1;

                for (int x = 1; x <= maxHalfBaseWidth; x++)
                {
                    if (peak - x != 0)
                    {
                        if (dopl.AllDoplRows[peak - (x + 1)].AccumulationValue >= dopl.AllDoplRows[peak - x].AccumulationValue || x == maxHalfBaseWidth)
                        {
                            leftBaseIndex = peak - x;
                            break;
                        }
                    }
                    else
                    {
                        leftBaseIndex = peak - x;
                        break;
                    }
                }
                for (int x = 1; x <= maxHalfBaseWidth; x++)
                {
                    if (peak + x != dopl.AllDoplRows.Count - 1)
                    {
                        if (dopl.AllDoplRows[peak + (x + 1)].AccumulationValue >= dopl.AllDoplRows[peak + x].AccumulationValue || x == maxHalfBaseWidth)
                        {
                            rightBaseIndex = peak + x;
                            break;
                        }
                    }
                    else
                    {
                        rightBaseIndex = peak + x;
                        break;
                    }
                }
                // Both bases are always set when maxHalfBaseWidth is at least 1; otherwise the
                // dictionary built so far is returned.
                if (rightBaseIndex == -1 || leftBaseIndex == -1)
                {
                    return relativeHeights;
                }
                double leftBaseVal = dopl.AllDoplRows[leftBaseIndex].AccumulationValue;
                double rightBaseVal = dopl.AllDoplRows[rightBaseIndex].AccumulationValue;
                double minVal = leftBaseVal < rightBaseVal ? leftBaseVal : rightBaseVal;
                relativeHeights.Add(peak, System.Math.Ceiling(dopl.AllDoplRows[peak].AccumulationValue - minVal));
            }
            return relativeHeights;
        }

        /// <summary>
        /// Turns each run of equal values into a ramp, leaving the middle element as a strict
        /// maximum. The run's left half is averaged toward the left neighbour and its right half
        /// toward the right neighbour. Example: 1,4,4,4,4,2 becomes 1,2.5,4,3.5,3,2.
        /// </summary>
        public static void RemovePlateaus(DirectionalOrderedPairsList dopl)
        {
            for (int index = 0; index < dopl.AllDoplRows.Count - 1; index++)
            {
                if (dopl.AllDoplRows[index].AccumulationValue != dopl.AllDoplRows[index + 1].AccumulationValue)
                {
                    continue;
                }
                int index1 = index;
                int plateauLength = 1;
                // Extends the run while the following row still equals it, stopping at the last
                // row.
                if (index + plateauLength < dopl.AllDoplRows.Count - 1)
                {
                    while (dopl.AllDoplRows[index].AccumulationValue == dopl.AllDoplRows[index + plateauLength + 1].AccumulationValue)
                    {
                        if (++plateauLength + index == dopl.AllDoplRows.Count - 1)
                        {
                            break;
                        }
                    }
                }
                int index2 = index + plateauLength;
                int midPoint = (index1 + index2) / 2;
                for (int i = index1; i < midPoint; i++)
                {
                    // Row 0 has no left neighbour and is left unchanged.
                    if (i <= 0)
                    {
                        continue;
                    }
                    double avg = (dopl.AllDoplRows[i].AccumulationValue + dopl.AllDoplRows[i - 1].AccumulationValue) / 2;
                    IntPoint startPt = dopl.AllDoplRows[i].StartPoint;
                    IntPoint endPt = dopl.AllDoplRows[i].EndPoint;
                    dopl.AllDoplRows[i] = new DoplWithAccumulationValue(startPt, endPt, avg);
                }
                // Walks right to left so each average uses the already-updated right neighbour,
                // which produces a descending ramp.
                for (int i = index2; i > midPoint; i--)
                {
                    if (i >= dopl.AllDoplRows.Count - 1)
                    {
                        continue;
                    }
                    double avg = (dopl.AllDoplRows[i].AccumulationValue + dopl.AllDoplRows[i + 1].AccumulationValue) / 2;
                    IntPoint startPt = dopl.AllDoplRows[i].StartPoint;
                    IntPoint endPt = dopl.AllDoplRows[i].EndPoint;
                    dopl.AllDoplRows[i] = new DoplWithAccumulationValue(startPt, endPt, avg);
                }
                // Resumes after the run so it is not smoothed twice.
                index = index2;
            }
        }
    }
}
