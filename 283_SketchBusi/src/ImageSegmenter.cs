namespace Sketch.Busi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sketch.Sys;

    public class ImageSegmenter
    {
        private const int DefaultDepth = 8;

        private const float DefaultConcentrationThresholdMultiplier = 0.05f;

        private const float DefaultClusterThresholdMultiplier = 0.09f;

        public const int DefaultNumberFromEachQuadrant = 2;

        public const double DefaultMinimumLength = 10;

        private const int ColorSliceThreshold = 3;

        private const double PercentCoveredThreshold = 0.6;

        private readonly Dictionary<int, ImageSegment> _segments;

        private readonly int[][] _colorSlicesImage;

        private readonly int[][] _segmentImage;

        private readonly int _bestColorSliceId;

        private readonly int _imageWidth;

        private readonly int _imageHeight;

        public int NextUniqueId { get; set; }

        public ImageSegmenter(float[][] labImage, int width, int height, int numberOfDilations)
        {
            _imageWidth = width;
            _imageHeight = height;

            // The minimum number of pixels a segment needs, derived from the number of dilations
            int dilationValue = numberOfDilations * numberOfDilations;

            // The bounds are the expected L, a and b channel ranges used to divide the cube.
            // DefaultDepth sets its resolution.
            RgbCube concentratedColorCube = new RgbCube(labImage, _imageWidth, _imageHeight,
                DefaultDepth, -5.99999978589949e-08, 100d, -88d, 96d, -126d, 85d);

            List<IRgbCubeComponent> concentrations = concentratedColorCube.GetConcentrations(DefaultConcentrationThresholdMultiplier);

            // Generate a collection of colors for each cluster in the concentrated color cube.
            List<HashSet<FloatColor>> concentrationClusters = concentratedColorCube.GetConcentrationClusters(concentrations,
                DefaultClusterThresholdMultiplier, false, true);

            // We don't need the concentrations anymore
            concentrations = null;

            // Generate the initial segment image.
            _segmentImage = CreateSegmentImage(labImage, dilationValue, concentrationClusters);

            // We don't need the clusters anymore
            concentrationClusters = null;

            // Copy of the segment image in which the color slices get combined
            _colorSlicesImage = RgbPlanes.CopyIntImage(_segmentImage, width, height);

            // Put together all sliced segments to form final color slice
            _bestColorSliceId = GetBestColorSliceId(labImage, width, height);

            // Generate the segment list
            int uniqueId;
            // The boundary finder reads both images, so this must run after the slices have been
            // merged. uniqueId returns the next id it has not used.
            _segments = BoundaryFinder.FindBoundariesInSegmentImage(_segmentImage, _colorSlicesImage, out uniqueId);
            NextUniqueId = uniqueId;
        }

        public static void ResetSegmentImageIds(int[][] image, int width, int height)
        {
            for (int i = 0; i < height; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    // Negating flips the sign of every id, so 0 stays 0. Calling this twice
                    // restores the original ids.
                    image[i][j] *= -1;
                }
            }
        }

        private int[][] CreateSegmentImage(float[][] labImage, int minSegmentCount, List<HashSet<FloatColor>> concentrationClusters)
        {
            // Initialize to all 0.
            int[][] segmentImage = GenericTwoDimPlaneUtilities<int>.Initialize2DPlane(_imageWidth, _imageHeight);
            // Cluster ids are negative, starting at -1, so they never clash with 0 for unassigned
            // pixels.
            int segmentId = -1;

            foreach (HashSet<FloatColor> concentratedSet in concentrationClusters)
            {
                // Find all pixels whose color belongs to the cluster
                List<IntPoint> pointList = new List<IntPoint>(minSegmentCount);
                int pointCount = 0;

                for (int i = 0; i < _imageHeight; i++)
                {
                    // labImage rows hold L, a, b interleaved, so pixel j starts at k = 3 * j.
                    for (int j = 0, k = 0; j < _imageWidth; j++, k += 3)
                    {
                        float l = labImage[i][k];
                        float a = labImage[i][k + 1];
                        float b = labImage[i][k + 2];
                        var col = new FloatColor(l, a, b, false);
                        if (concentratedSet.Contains(col))
                        {
                            segmentImage[i][j] = segmentId;
                            // At most minSegmentCount points are kept; that is enough to undo a
                            // small cluster, and a cluster reaching the count is never undone.
                            if (pointCount < minSegmentCount)
                            {
                                pointList.Add(new IntPoint(j, i));
                                pointCount++;
                            }
                        }
                    }
                }

                // A cluster with fewer than minSegmentCount matching pixels is erased back to 0,
                // the background id. pointList holds every such pixel because recording stops only
                // at minSegmentCount.
                if (pointCount < minSegmentCount)
                {
                    foreach (IntPoint point in pointList)
                    {
                        segmentImage[point.Y][point.X] = 0;
                    }
                }

                segmentId--;
            }

            // Cluster k was written as id -k, so ids run from -1 down to one above the final
            // segmentId; e.g. three clusters give -1, -2, -3 and the loop stops at -4.
            for (int sliceId = -1; sliceId > segmentId; sliceId--)
            {
                // Contrary to the filter applied in the next phase, here we are only interested
                // in removing small clusters that would probably have been included in the biggest
                // cluster if we had been using smaller resolutions to split the color cube.
                RgbPlanes.CleanUpSlice(segmentImage, sliceId);
            }

            return segmentImage;
        }

        public static int CompareSegmentsByCount(ImageSegment x, ImageSegment y)
        {
            int areaX = x.PixelCount;
            int areaY = y.PixelCount;
            // Ascending by pixel count, so it can be used directly as a Comparison for sorting
            // smallest first.
            return areaX != areaY ? areaX > areaY ? 1 : -1 : 0;
        }

        /// <summary>
        /// Internal method
        /// </summary>
        public int[][] GetSegmentImage()
        {
            return _segmentImage;
        }

        /// <summary>
        /// Internal method
        /// </summary>
        public int[][] GetColorSlicesImage()
        {
            return _colorSlicesImage;
        }

        /// <summary>
        /// Internal method
        /// </summary>
        public int GetBestColorSliceID()
        {
            return _bestColorSliceId;
        }

        public Dictionary<int, ImageSegment> GetSegments()
        {
            return _segments == null ? null : _segments;
        }

        /// <summary>
        /// The point is shifted from rectangle-local pixels to whole-image pixels before
        /// conversion. For example, point (5, 7) with left 100 and top 20 becomes (105, 27).
        /// </summary>
        public static PointD AddOffsetConvertToWorldPoint(AnnoRectNew annoRect, IntPoint point, int rectLeft, int rectTop)
        {
            int newX = point.X + rectLeft;
            int newY = point.Y + rectTop;
            point = new IntPoint(newX, newY);
            return annoRect.ImagePtToWorldPt(point);
        }

        private int GetBestColorSliceId(float[][] labImage, int width, int height)
        {
            int numPixels = width * height;
            double percentCovered = 0;
            int bestId = 0;
            double deviationThresholdMultiplier = 1;

            // Each pass merges more slices, because the multiplier grows by 0.5 and lowers the
            // threshold. It stops once the best slice covers at least 60% of the pixels, or when
            // the adjusted deviation drops to zero or below.
            while (percentCovered < PercentCoveredThreshold)
            {
                // Note that 0 represents the background color slice and should not be considered in the calculations
                Dictionary<int, int> sortedSlicedAreas = GetSortedSlicedAreas(GetSlicedAreas(width, height));
                // The background slice is removed before the statistics so that its usually large
                // area does not skew the mean or deviation.
                sortedSlicedAreas.Remove(0);
                double[] values = GetSlicedAreaValues(sortedSlicedAreas);

                double sum = ASV2Statistics.Mean(values);
                double standardDeviation = ASV2Statistics.StandardDeviation(values, sum);

                // Acquire a threshold that determines if more than one sliceId is needed to obtain a recognized shape.
                // Areas should have a normal bell distribution if all the colors in the image are being separated due to different variances.
                // If the standard deviation is too low it indicates a similar variance throughout the image and we cannot rely on the standard deviation
                standardDeviation = standardDeviation - (sum * deviationThresholdMultiplier);
                deviationThresholdMultiplier += .5;
                if (standardDeviation <= 0)
                {
                    break;
                }

                // The threshold is never allowed below the mean area, so only slices with
                // above-average areas are considered.
                if (standardDeviation < sum)
                {
                    // For larger sums the statistic is not as useful
                    standardDeviation = sum;
                }

                // For each slice above the threshold, combine like colored slices
                List<int> greatestAreaIds = GetGreatestAreaIds(sortedSlicedAreas, standardDeviation);
                Queue<int> greatestIdsQueue = new Queue<int>(greatestAreaIds);
                CombineLikeColoredSegments(labImage, width, height, greatestIdsQueue);

                // All segment colors that could be related to the rectangle have now been merged.
                // The largest slice should be returned as the winner unless it is only the background
                bestId = SelectGreatestCombinedSegment(width, height, greatestAreaIds, bestId);
                percentCovered = CalculatePercentCoveredBySelectedSegment(width, height, bestId, numPixels);
            }

            return bestId;
        }

        private Dictionary<int, int> GetSlicedAreas(int width, int height)
        {
            Dictionary<int, int> slicedAreas = new Dictionary<int, int>();
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int sliceId = _colorSlicesImage[y][x];
                    if (slicedAreas.ContainsKey(sliceId))
                    {
                        slicedAreas[sliceId]++;
                    }
                    else
                    {
                        slicedAreas.Add(sliceId, 1);
                    }
                }
            }
            return slicedAreas;
        }

        private static double[] GetSlicedAreaValues(Dictionary<int, int> sortedSlicedAreas)
        {
            return sortedSlicedAreas.Values.Select(n => (double)n).ToArray();
        }

        private static Dictionary<int, int> GetSortedSlicedAreas(Dictionary<int, int> slicedAreas)
        {
            // ToDictionary is relied on to keep the descending order in enumeration. Dictionary
            // does not guarantee that order, but it holds in practice when no entries have been
            // removed.
            return slicedAreas.OrderByDescending(n => n.Value).ToDictionary(n => n.Key, n => n.Value);
        }

        private static List<int> GetGreatestAreaIds(Dictionary<int, int> sortedSlicedAreas, double areaThreshold)
        {
            return sortedSlicedAreas.Where(n => n.Value > areaThreshold && n.Key != 0)
                .OrderByDescending(n => n.Value).ToDictionary(n => n.Key, n => n.Value).Keys.ToList();
        }

        /// <summary>
        /// Get the percentage of all pixels covered by a specified slice
        /// </summary>
        private double CalculatePercentCoveredBySelectedSegment(int width, int height, int bestId, int totalPixels)
        {
            int count = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    if (_colorSlicesImage[y][x] == bestId)
                    {
                        count++;
                    }
                }
            }
            // totalPixels is width * height. A zero-sized image divides by zero here and gives
            // NaN, which makes the calling loop end.
            return (double)count / totalPixels;
        }

        /// <summary>
        /// Determine the sliceId that has the great count
        /// </summary>
        private int SelectGreatestCombinedSegment(int width, int height, List<int> greatestAreaIds, int bestId)
        {
            Dictionary<int, int> combinedSegmentDictionary = new Dictionary<int, int>();
            foreach (int greatestAreaId in greatestAreaIds)
            {
                combinedSegmentDictionary.Add(greatestAreaId, 0);
            }
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int sliceId = _colorSlicesImage[y][x];
                    if (combinedSegmentDictionary.ContainsKey(sliceId))
                    {
                        combinedSegmentDictionary[sliceId]++;
                    }
                }
            }

            int greatestCount = 0;
            foreach (KeyValuePair<int, int> kvp in combinedSegmentDictionary)
            {
                int sliceCount = kvp.Value;
                // The strict comparison means that on a tie the first id in dictionary order wins.
                if (sliceCount > greatestCount)
                {
                    greatestCount = sliceCount;
                    bestId = kvp.Key;
                }
            }
            return bestId;
        }

        private void CombineLikeColoredSegments(float[][] labImage, int width, int height, Queue<int> greatestIdsQueue)
        {

            while (greatestIdsQueue.Count > 0)
            {
                int currentSliceId = greatestIdsQueue.Dequeue();

                double avgLabColorL, avgLabColorA, avgLabColorB;
                GetSliceAverageColor(currentSliceId, labImage, width, height, out avgLabColorL, out avgLabColorA, out avgLabColorB);

                // Averages are recomputed for each pair from the current image, so the dequeued
                // slice's average stays the one taken before any relabelling in this pass.
                foreach (int sliceId in greatestIdsQueue)
                {
                    double remAvgLabColorL, remAvgLabColorA, remAvgLabColorB;
                    GetSliceAverageColor(sliceId, labImage, width, height, out remAvgLabColorL, out remAvgLabColorA, out remAvgLabColorB);

                    // Get the euclidean distance between the two average colors being compared to determine if they should be combined
                    double a = avgLabColorA - remAvgLabColorA;
                    double b = avgLabColorB - remAvgLabColorB;
                    double distance = Math.Sqrt((a * a) + (b * b));

                    // Written as !(distance > threshold), so a NaN distance also counts as a match
                    // and merges.
                    if (!(distance > ColorSliceThreshold))
                    {
                        // Every pixel of the current slice is relabelled with the matched id, and
                        // that id becomes the current slice. Later matches then carry the whole
                        // merged group forward, so the group ends under the last id it matched.
                        for (int y = 0; y < height; y++)
                        {
                            for (int x = 0; x < width; x++)
                            {
                                if (_colorSlicesImage[y][x] == currentSliceId)
                                {
                                    _colorSlicesImage[y][x] = sliceId;
                                }
                            }
                        }
                        currentSliceId = sliceId;
                    }
                }
            }
        }

        public void GetSliceAverageColor(int currentSliceId, float[][] labImage, int width, int height,
                                         out double avgLabColorL, out double avgLabColorA, out double avgLabColorB)
        {
            double totalLabColorL = 0;
            double totalLabColorA = 0;
            double totalLabColorB = 0;
            int sliceCount = 0;

            for (int y = 0; y < height; y++)
            {
                for (int x = 0, lIndex = 0; x < width; x++, lIndex += 3)
                {
                    int sliceId = _colorSlicesImage[y][x];
                    if (currentSliceId == sliceId)
                    {
                        totalLabColorL += labImage[y][lIndex];
                        totalLabColorA += labImage[y][lIndex + 1];
                        totalLabColorB += labImage[y][lIndex + 2];
                        sliceCount++;
                    }
                }
            }

            // An empty slice reports the average (0, 0, 0) rather than dividing by zero.
            if (sliceCount == 0)
            {
                avgLabColorL = 0;
                avgLabColorA = 0;
                avgLabColorB = 0;
            }
            else
            {
                avgLabColorL = totalLabColorL / sliceCount;
                avgLabColorA = totalLabColorA / sliceCount;
                avgLabColorB = totalLabColorB / sliceCount;
            }
        }
    }
}
