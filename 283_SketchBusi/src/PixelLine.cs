/*
 * Instances hold luminance samples and the image points they were read from. FindLinesInPixelRow
 * splits one sampled row into runs brighter than the row's mean; it can merge runs across short
 * gaps, drop short ones and keep only the longest. Static methods pick row indexes out of a DOPL's
 * accumulation values: they smooth plateaus, find peaks and relative heights through Histogram,
 * keep tall peaks, then reduce clusters of nearby indexes to their strongest member. Further
 * helpers apply the same plateau smoothing and peak search to per-angle standard-deviation values.
 */
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    /// <summary>
    /// This class is used to generate pixel values that are stripped from a given line on an image.  PixelLine instances are generated after line indexes on a given Direcitonal Ordered Pair List have been generated.
    /// </summary>
    public class PixelLine
    {
        /// <summary>
        /// These are parallel arrays: element i of _pixelsOnLine is the luminance read at
        /// _pointsOnLine[i].
        /// </summary>
        private float[] _pixelsOnLine;
        private List<IntPoint> _pointsOnLine;

        /// <summary>
        /// Leaves both fields null, so Count throws until PixelsOnLine is assigned.
        /// </summary>
        public PixelLine()
        {
        }

        /// <summary>
        /// Constructor that accepts an array of pixel values and a list of points.  The array of pixel values indicate the luminance values of the points on the line.
        /// </summary>
        /// <param name="pixelsOnLine"></param>
        /// <param name="pointsOnLine"></param>
        public PixelLine(float[] pixelsOnLine, List<IntPoint> pointsOnLine)
        {
            _pointsOnLine = pointsOnLine;
            _pixelsOnLine = pixelsOnLine;
        }

        /// <summary>
        /// Widens the samples to double for ASV2Statistics.Mean.
        /// </summary>
        private static double[] PixelValuesToDoubleArray(float[] pixels)
        {
            double[] values = new double[pixels.Length];
            for (int x = 0; x < pixels.Length; x++)
            {
                values[x] = pixels[x];
            }
            return values;
        }

        /// <summary>
        /// A pixel row is a line that represents a higher luminance relative to the background that it runs through.
        /// </summary>
        /// <param name="pointsOnLine">Points that lie on the line</param>
        /// <param name="pixelsOnLine">Luminance values of the points that lie on the line</param>
        public List<PixelLine> FindLinesInPixelRow(List<IntPoint> pointsOnLine, float[] pixelsOnLine, bool forPerim, int numberOfLines, bool combineCloseLines, int minDistance, bool removeSmallLines, int minLength)
        {
            List<PixelLineWithStartAndEndIndexes> allLines = GetAllLinesInRow(pointsOnLine, pixelsOnLine, combineCloseLines, minDistance, removeSmallLines, minLength);
            List<PixelLine> finalLines = new List<PixelLine>();
            if (forPerim)
            {
                numberOfLines = allLines.Count;
            }
            List<PixelLineWithStartAndEndIndexes> longestLines = new List<PixelLineWithStartAndEndIndexes>(numberOfLines);
            // Sorting is ascending by point count, so taking from the end yields the longest
            // first. Example: run lengths 3,9,4,7,2 with numberOfLines 2 sort to 2,3,4,7,9 and
            // keep 9, then 7.
            if (allLines.Count > numberOfLines)
            {
                allLines.Sort(new CompareCount());
                for (int x = 1; x <= numberOfLines; x++)
                {
                    longestLines.Add(allLines[allLines.Count - x]);
                }
            }
            else
            {
                // With no more runs than requested, all are kept in the order they were found
                // along the row.
                longestLines = allLines;
            }

            foreach (PixelLineWithStartAndEndIndexes line in longestLines)
            {
                // Indexes are inclusive, so a run from 5 to 8 copies 4 samples. A merged run also
                // includes the dim gap pixels between its parts.
                PixelLine pLine = new PixelLine(new float[line.EndIndex - line.StartIndex + 1], new List<IntPoint>());
                for (int y = line.StartIndex; y <= line.EndIndex; y++)
                {
                    pLine._pixelsOnLine[y - line.StartIndex] = pixelsOnLine[y];
                    pLine._pointsOnLine.Add(pointsOnLine[y]);
                }
                finalLines.Add(pLine);
            }
            return finalLines;
        }

        /// <summary>
        /// A run is a maximal stretch of samples strictly above the mean of the whole row. Example:
        /// samples 1,5,6,1,7 have mean 4 and give runs 1..2 and 4..4. Merging happens before the
        /// length filter, so short runs close together can join and survive it.
        /// </summary>
        private static List<PixelLineWithStartAndEndIndexes> GetAllLinesInRow(List<IntPoint> pointsOnLine, float[] valuesInLine, bool combineCloseLines, int minDistance, bool removeSmallLines, int minLength)
        {
            List<PixelLineWithStartAndEndIndexes> allLines = new List<PixelLineWithStartAndEndIndexes>();
            double avg = ASV2Statistics.Mean(PixelValuesToDoubleArray(valuesInLine));
            for (int pixelNumber = 0; pixelNumber < valuesInLine.Length; pixelNumber++)
            {
                if (valuesInLine[pixelNumber] > avg)
                {
                    int beginningOfLine = pixelNumber;
                    int endOfLine = 0;
                    bool endOfLineFound = false;
                    // Shares the outer counter. After a break it sits on a sample at or below the
                    // mean, which the outer increment then skips.
                    for (; pixelNumber < valuesInLine.Length; pixelNumber++)
                    {
                        if (valuesInLine[pixelNumber] <= avg)
                        {
                            endOfLine = pixelNumber - 1;
                            endOfLineFound = true;
                            break;
                        }
                    }
                    // A run that reaches the last sample has no closing dim pixel, so it ends at
                    // the last index.
                    if (!endOfLineFound)
                    {
                        endOfLine = valuesInLine.Length - 1;
                    }
                    int newLength = endOfLine - beginningOfLine + 1;
                    float[] linePixelsValues = new float[newLength];
                    List<IntPoint> linePixelsPoints = new List<IntPoint>(newLength);
                    for (int y = beginningOfLine; y <= endOfLine; y++)
                    {
                        linePixelsValues[y - beginningOfLine] = valuesInLine[y];
                        linePixelsPoints.Add(new IntPoint(pointsOnLine[y].X, pointsOnLine[y].Y));
                    }
                    PixelLineWithStartAndEndIndexes newLine = new PixelLineWithStartAndEndIndexes(new PixelLine { _pixelsOnLine = linePixelsValues, _pointsOnLine = linePixelsPoints }, beginningOfLine, endOfLine);
                    allLines.Add(newLine);
                }
            }
            if (combineCloseLines)
            {
                CombineCloseLines(allLines, pointsOnLine, valuesInLine, minDistance);
            }
            if (removeSmallLines)
            {
                RemoveSmallLines(allLines, minLength);
            }
            return allLines;
        }

        /// <summary>
        /// Removes every run with fewer than minLength samples. The index is stepped back after
        /// each removal so the element shifted into that slot is also checked.
        /// </summary>
        private static void RemoveSmallLines(List<PixelLineWithStartAndEndIndexes> allLines, int minLength)
        {
            for (int index = 0; index < allLines.Count; index++)
            {
                PixelLineWithStartAndEndIndexes currentLine = allLines[index];

                if (currentLine.PixelLine.Count < minLength)
                {
                    allLines.Remove(currentLine);
                    index--;
                }
            }
        }

        /// <summary>
        /// The gap between neighbouring runs is the number of samples between them. When it is at
        /// most minDistance, both runs are replaced by one covering them and the gap. The index is
        /// then stepped back so the merged run is compared with the next one. Example: runs 2..4
        /// and 7..9 have a gap of 2, so minDistance 2 merges them into 2..9.
        /// </summary>
        private static void CombineCloseLines(List<PixelLineWithStartAndEndIndexes> allLines, List<IntPoint> pointsOnLine, float[] pixelsOnLine, int minDistance)
        {
            for (int index = 0; index < allLines.Count - 1; index++)
            {
                int startIndexOfPrevLine = allLines[index + 1].StartIndex;
                int endIndexOfPrevLine = allLines[index].EndIndex;
                int newMinDistance = startIndexOfPrevLine - endIndexOfPrevLine - 1;
                if (newMinDistance <= minDistance)
                {
                    int mergedLineStartIndex = allLines[index].StartIndex;
                    int mergedLineEndIndex = allLines[index + 1].EndIndex;
                    allLines.RemoveRange(index, 2);
                    int mergedLineLength = (mergedLineEndIndex - mergedLineStartIndex) + 1;
                    PixelLineWithStartAndEndIndexes mergedLine = new PixelLineWithStartAndEndIndexes(new PixelLine(new float[mergedLineLength], new List<IntPoint>(mergedLineLength)), mergedLineStartIndex, mergedLineEndIndex);
                    for (int y = mergedLineStartIndex; y <= mergedLineEndIndex; y++)
                    {
                        mergedLine.PixelLine._pixelsOnLine[y - mergedLineStartIndex] = pixelsOnLine[y];
                        mergedLine.PixelLine._pointsOnLine.Add(pointsOnLine[y]);
                    }
                    allLines.Insert(index, mergedLine);
                    index--;
                }
            }
        }

        /// <summary>
        /// Returns null unless the DOPL's angle is exactly 0.
        /// </summary>
        public static List<int> GetHorizontalLineIndexesForNormalCoordinates(DirectionalOrderedPairsList dopl, double skuPerPixel, double combineLength)
        {
            return GetHorizontalLineIndexes(dopl, skuPerPixel, combineLength);
        }

        /// <summary>
        /// Returns null unless the DOPL's angle is exactly 90. Otherwise each index is mirrored as
        /// imageWidth minus the index, so with width 640 an index of 100 becomes 540.
        /// </summary>
        public static List<int> GetVerticalLineIndexesForNormalCoordinates(DirectionalOrderedPairsList dopl, int imageWidth, double skuPerPixel, double combineLength)
        {
            List<int> horizontalIndexes = GetVerticalLineIndexes(dopl, skuPerPixel, combineLength);
            if (horizontalIndexes == null)
            {
                return null;
            }
            List<int> horizontalIndexesToReturn = new List<int>(horizontalIndexes.Count);
            List<int> temp = new List<int>();
            foreach (int index in horizontalIndexes)
            {
                int newIndex = imageWidth - index;
                temp.Add(newIndex);
            }
            horizontalIndexesToReturn.AddRange(temp);
            return horizontalIndexesToReturn;
        }

        public static List<int> GetHorizontalLineIndexes(DirectionalOrderedPairsList dopl, double skuPerPixel, double combineLength)
        {
            if (dopl.Angle != 0)
            {
                return null;
            }
            return GetLineIndexes(dopl, skuPerPixel, combineLength);
        }

        public static List<int> GetVerticalLineIndexes(DirectionalOrderedPairsList dopl, double skuPerPixel, double combineLength)
        {
            if (dopl.Angle != 90)
            {
                return null;
            }
            return GetLineIndexes(dopl, skuPerPixel, combineLength);
        }

        /// <summary>
        /// Mutates dopl through RemovePlateaus. It then keeps peaks whose relative height is more
        /// than half a standard deviation above the mean height. Finally it leaves only the
        /// strongest index in each cluster of close indexes.
        /// </summary>
        public static List<int> GetLineIndexes(DirectionalOrderedPairsList dopl, double skuPerPixel, double combineLength)
        {
            Histogram.RemovePlateaus(dopl);
            List<int> peaks = Histogram.FindPeaksInHistogram(dopl);
            // Peak bases are searched at most 10 rows either side.
            Dictionary<int, double> relativeHeights = Histogram.GetRelativePeakHeights(peaks, dopl, 10);
            double stdDev;
            List<int> edgeIndices = Histogram.FindEdgesInHistogram(relativeHeights, 0.5, out stdDev);
            CoalesceAdjacentEdges(dopl, edgeIndices);
            // The grouping distance grows with combineLength, shrinks as skuPerPixel grows, and is
            // truncated to an int.
            List<List<int>> lineGroups = GetLineGroupings(edgeIndices, (int)(1524.0 * combineLength / skuPerPixel));
            foreach (List<int> group in lineGroups)
            {
                SelectStrongestLineFromGrouping(dopl, group, edgeIndices);
            }
            return edgeIndices;
        }

        /// <summary>
        /// Finds the highest accumulation in the group and removes every other group member from
        /// edgeIndices. Members that tie for the highest value all stay, and an empty group changes
        /// nothing.
        /// </summary>
        private static void SelectStrongestLineFromGrouping(DirectionalOrderedPairsList dopl, List<int> groupIndices, List<int> edgeIndices)
        {
            if (groupIndices.Count < 1)
            {
                return;
            }
            double accumulation = double.MinValue;
            foreach (int index in groupIndices)
            {
                double currentAccum = dopl.AllDoplRows[index].AccumulationValue;
                if (currentAccum > accumulation)
                {
                    accumulation = currentAccum;
                }
            }
            for (int index = 0; index < groupIndices.Count; index++)
            {
                int indexOfIndices = groupIndices[index];
                if (dopl.AllDoplRows[indexOfIndices].AccumulationValue != accumulation)
                {
                    edgeIndices.Remove(indexOfIndices);
                }
            }
        }

        /// <summary>
        /// Chains consecutive entries whose difference is at most minDistance into groups; entries
        /// with no close neighbour form no group. Example: 10,12,14,30,31 with minDistance 3 give
        /// the groups 10,12,14 and 30,31.
        /// </summary>
        private static List<List<int>> GetLineGroupings(List<int> edgeIndices, int minDistance)
        {
            List<List<int>> lineGroupings = new List<List<int>>();
            for (int i = 0; i < edgeIndices.Count - 1; i++)
            {
                List<int> lineGrouping = new List<int>();
                int index = i;
                GetNextLineGroup(edgeIndices, lineGrouping, ref index, minDistance, false);
                // Continues after the last entry the group consumed.
                i = index;
                if (lineGrouping.Count > 0)
                {
                    lineGroupings.Add(lineGrouping);
                }
            }
            return lineGroupings;
        }

        /// <summary>
        /// Recursive, with one call per group member. It adds the current entry while the next lies
        /// within minDistance, and adds both entries when the pair ends the list. The closing entry
        /// of a chain is added only when foundLines shows the chain has started.
        /// </summary>
        private static void GetNextLineGroup(List<int> edgeIndices, List<int> lineGrouping, ref int currentIndex, int minDistance, bool foundLines)
        {
            if (edgeIndices[currentIndex + 1] - edgeIndices[currentIndex] <= minDistance)
            {
                if (lineGrouping == null)
                {
                    lineGrouping = new List<int>();
                }
                lineGrouping.Add(edgeIndices[currentIndex]);
                if (currentIndex + 2 >= edgeIndices.Count)
                {
                    lineGrouping.Add(edgeIndices[++currentIndex]);
                    return;
                }
                currentIndex = currentIndex + 1;
                GetNextLineGroup(edgeIndices, lineGrouping, ref currentIndex, minDistance, true);
                return;
            }
            if (foundLines)
            {
                lineGrouping.Add(edgeIndices[currentIndex]);
            }
        }

        private static void CoalesceAdjacentEdges(DirectionalOrderedPairsList dopl, List<int> edgeIndexes)
        {
            for (int index = 0; index < edgeIndexes.Count - 1; index++)
            {
                // Only entries exactly one below their successor start the coalescing step.
                if (edgeIndexes[index + 1] - edgeIndexes[index] == 1)
                {
                    int startIndex = edgeIndexes[index];
                    int endIndex = FindEndIndexOfAdjacentEdges(edgeIndexes, edgeIndexes[index + 1]);
                    int keepUntilEnd = startIndex;
                    double maxAccumulationValue = double.MinValue;
                    for (int currentIndex = startIndex + 1; currentIndex <= endIndex; currentIndex++)
                    {
                        double accum = dopl.AllDoplRows[index].AccumulationValue;
                        if (accum > maxAccumulationValue)
                        {
                            maxAccumulationValue = accum;
                            keepUntilEnd = currentIndex;
                        }
                    }
                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        if (i != keepUntilEnd)
                        {
                            edgeIndexes.Remove(i);
                        }
                    }
                    index = endIndex + 1;
                }
            }
        }

        /// <summary>
        /// Returns the first position, at or after startIndex, whose successor is more than one
        /// greater, recursing one position at a time.
        /// </summary>
        private static int FindEndIndexOfAdjacentEdges(List<int> edgeIndexes, int startIndex)
        {
            if (edgeIndexes[startIndex + 1] - edgeIndexes[startIndex] > 1)
            {
                return startIndex;
            }
            return FindEndIndexOfAdjacentEdges(edgeIndexes, startIndex + 1);
        }

        #region Smoothing Algorithm Applied at all Angles

        /// <summary>
        /// Applies the same ramp smoothing as Histogram.RemovePlateaus to values keyed by
        /// whole-number angles between minRange and maxRange. Each key the walk reads must exist,
        /// since the dictionary indexer throws on a missing key.
        /// </summary>
        public static void RemoveStdDevStatsPlateaus(Dictionary<double, double> stdDevStats, int minRange, int maxRange)
        {
            for (int index = minRange; index < maxRange - 1; index++)
            {
                double d1 = stdDevStats[index];
                double d2 = stdDevStats[index + 1];
                if (d1 != d2)
                {
                    continue;
                }
                int index1 = index;
                int plateauLength = 1;
                if (index + plateauLength < stdDevStats.Count - 1)
                {
                    while (stdDevStats[index] == stdDevStats[index + plateauLength + 1])
                    {
                        if (++plateauLength + index == stdDevStats.Count - 1)
                        {
                            break;
                        }
                    }
                }
                int index2 = index + plateauLength;
                int midPoint = (index1 + index2) / 2;
                for (int i = index1; i < midPoint; i++)
                {
                    if (i <= 0)
                    {
                        continue;
                    }
                    double d3 = stdDevStats[i];
                    double d4 = stdDevStats[i - 1];
                    stdDevStats[i] = (d3 + d4) / 2;
                }
                for (int i = index2; i > midPoint; i--)
                {
                    if (i >= stdDevStats.Count - 1)
                    {
                        continue;
                    }
                    double d3 = stdDevStats[i];
                    double d4 = stdDevStats[i + 1];
                    stdDevStats[i] = (d3 + d4) / 2;
                }
                index = index2;
            }
        }

        /// <summary>
        /// Returns the keys of strict local maxima from minRange+1 to maxRange-2, so the range ends
        /// can never be peaks. Reading a missing key throws.
        /// </summary>
        public static List<double> FindPeaksInStdDevStats(Dictionary<double, double> stdDevStats, int minRange, int maxRange)
        {
            List<double> peaks = new List<double>();
            for (int index = minRange + 1; index < maxRange - 1; index++)
            {
                double val = stdDevStats[index];
                if (stdDevStats[index - 1] >= val)
                {
                    continue;
                }
                if (stdDevStats[index + 1] >= val)
                {
                    continue;
                }
                peaks.Add(index);
            }
            return peaks;
        }

        #endregion

        public List<IntPoint> PointsOnLine
        {
            get { return _pointsOnLine; }
            set { _pointsOnLine = value; }
        }

        public float[] PixelsOnLine
        {
            get { return _pixelsOnLine; }
            set { _pixelsOnLine = value; }
        }

        /// <summary>
        /// Counts samples, not points; the two match when the line was built by this class.
        /// </summary>
        public int Count
        {
            get { return _pixelsOnLine.Length; }
        }

        /// <summary>
        /// StartIndex and EndIndex are inclusive positions into the full row's sample and point
        /// arrays that the run was cut from.
        /// </summary>
        private struct PixelLineWithStartAndEndIndexes
        {
            public PixelLineWithStartAndEndIndexes(PixelLine pixelLine, int startIndex, int endIndex)
            {
                PixelLine = pixelLine;
                StartIndex = startIndex;
                EndIndex = endIndex;
            }

            public PixelLine PixelLine { get; }

            public int StartIndex { get; }

            public int EndIndex { get; }
        }

        /// <summary>
        /// Orders runs by point count, ascending.
        /// </summary>
        private class CompareCount : Comparer<PixelLineWithStartAndEndIndexes>
        {
            public override int Compare(PixelLineWithStartAndEndIndexes x, PixelLineWithStartAndEndIndexes y)
            {
                return x.PixelLine._pointsOnLine.Count.CompareTo(y.PixelLine._pointsOnLine.Count);
            }
        }
    }
}
