/*
 * Finds straight lines in an RGB image by turning it into grayscale (optionally Sobel-filtered),
 * building per-angle DOPLs through DOPLStaticMethods, and picking the rows whose histogram peaks
 * stand out. CollectLinesInImage then splits each picked row into bright runs through PixelLine
 * and paints their luminance into a new image. The other entry points return only row indexes at
 * fixed angles (0 and 90, or a given angle and its perpendicular). Two converters map between the
 * 0–180 angle convention and the line-finder convention.
 */
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    public static class ASV2LineFinder
    {
        /// <summary>
        /// Runs the whole pipeline. The grayscale image is Sobel-filtered only when prepNeeded is
        /// true. DOPLs are built for the range rangeMin..rangeMax and passed to
        /// CollectLinesInImage; the remaining parameters go straight through to
        /// PixelLine.FindLinesInPixelRow.
        /// </summary>
        public static RgbPlanes FindLines(RgbPlanes rgbPlanes, int rangeMin, int rangeMax, int numberOfLines, bool prepNeeded, bool combineCloseLines, int minDistance, bool removeSmallLines, int minLength, bool forPerim)
        {
            Grayscale preppedImage = prepNeeded ? PrepImage(rgbPlanes) : rgbPlanes.ToGrayscale();
            Dictionary<double, DirectionalOrderedPairsList> dopls = DOPLStaticMethods.GetDoplsInRange(preppedImage, rangeMin, rangeMax);
            return CollectLinesInImage(dopls, rangeMin, rangeMax, preppedImage, numberOfLines, combineCloseLines, minDistance, removeSmallLines, minLength, forPerim);
        }

        public static Grayscale PrepImage(RgbPlanes rgbPlanes)
        {
            return SobelFilter.ApplySobelFilter(rgbPlanes.ToGrayscale());
        }

        /// <summary>
        /// Fills the out lists with row indexes for horizontal (angle 0) and vertical (angle 90)
        /// lines on the Sobel-filtered image. PixelLine mirrors the vertical indexes against the
        /// image width before returning them.
        /// </summary>
        public static void GetNormalHorizontalAndVerticalLineIndexes(RgbPlanes rgbPlanes, out List<int> horizontalLineIndexes, out List<int> verticalLineIndexes, double skuPerPixel, double combineLength)
        {
            Grayscale preppedImage = PrepImage(rgbPlanes);

            const int ANGLE_FOR_VERTICAL = 90;
            const int ANGLE_FOR_HORIZONTAL = 0;
            Dictionary<double, DirectionalOrderedPairsList> horizontalDopls = DOPLStaticMethods.GetDoplsInRange(preppedImage, ANGLE_FOR_HORIZONTAL, ANGLE_FOR_HORIZONTAL);
            Dictionary<double, DirectionalOrderedPairsList> verticalDopls = DOPLStaticMethods.GetDoplsInRange(preppedImage, ANGLE_FOR_VERTICAL, ANGLE_FOR_VERTICAL);
            horizontalLineIndexes = null;
            verticalLineIndexes = null;
            // Both out lists stay null unless both angle dictionaries are non-empty, so callers
            // must check each list for null.
            if (horizontalDopls.Count > 0 && verticalDopls.Count > 0)
            {
                verticalLineIndexes = PixelLine.GetVerticalLineIndexesForNormalCoordinates(verticalDopls[ANGLE_FOR_VERTICAL], preppedImage.Width, skuPerPixel, combineLength);
                horizontalLineIndexes = PixelLine.GetHorizontalLineIndexesForNormalCoordinates(horizontalDopls[ANGLE_FOR_HORIZONTAL], skuPerPixel, combineLength);
            }
        }

        /// <summary>
        /// Returns the strongest rows at the given angle, followed by those at the perpendicular
        /// angle, both picked by PixelLine.GetLineIndexes. Example: angle 30 gives a perpendicular
        /// of -60, so the dictionary keys looked up are the line-finder angles -30 and 60.
        /// </summary>
        public static List<DoplWithAccumulationValue> GetSnapLineDopls(Grayscale preppedImage, double skuPerPixel, int angle, double combineLength)
        {
            int angleOfEdgeLines = angle <= 0
                ? angle + 90
                : angle - 90;
            int angle180OfStraightLines = (int)OneEightyAngleToLineFinderAngle(angle);
            int angle180OfEdgeLines = (int)OneEightyAngleToLineFinderAngle(angleOfEdgeLines);

            Dictionary<double, DirectionalOrderedPairsList> dopls = DOPLStaticMethods.GetDoplsInRange(preppedImage, angle180OfStraightLines, angle180OfStraightLines);
            Dictionary<double, DirectionalOrderedPairsList> edgeDopls = DOPLStaticMethods.GetDoplsInRange(preppedImage, angle180OfEdgeLines, angle180OfEdgeLines);
            if (dopls.Count == 0 && edgeDopls.Count == 0)
            {
                // Null is returned only when neither angle produced a DOPL.
                return null;
            }
            DirectionalOrderedPairsList dopl = dopls[angle180OfStraightLines];
            DirectionalOrderedPairsList edgeDopl = edgeDopls[angle180OfEdgeLines];
            List<int> allLinesIndexes = PixelLine.GetLineIndexes(dopl, skuPerPixel, combineLength);
            List<int> allEdgeLinesIndexes = PixelLine.GetLineIndexes(edgeDopl, skuPerPixel, combineLength);
            List<DoplWithAccumulationValue> dopls180 = new List<DoplWithAccumulationValue>(allLinesIndexes.Count + allEdgeLinesIndexes.Count);
            foreach (int index in allLinesIndexes)
            {
                dopls180.Add(dopl.AllDoplRows[index]);
            }
            foreach (int index in allEdgeLinesIndexes)
            {
                dopls180.Add(edgeDopl.AllDoplRows[index]);
            }
            return dopls180;
        }

        /// <summary>
        /// Maps a line-finder angle back to the 0–180 convention. For example, -30 gives (180+30) %
        /// 180 = 30, 60 gives 120, and 0 gives 0 rather than 180.
        /// </summary>
        public static double LineFinderAngleTo180Angle(double lineFinderAngle)
        {
            return (180 - lineFinderAngle) % 180;
        }

        /// <summary>
        /// Inverse of LineFinderAngleTo180Angle: angles above 89 become 180 minus the angle and the
        /// rest are negated. So 30 gives -30, 120 gives 60 and 90 stays 90.
        /// </summary>
        public static double OneEightyAngleToLineFinderAngle(double oneEightyAngle)
        {
            return oneEightyAngle > 89 ? 180 - oneEightyAngle : -oneEightyAngle;
        }

        #region Coalesces Lines into a List of Pixel Lines

        /// <summary>
        /// Works in two passes. The first measures, for each angle, the standard deviation of its
        /// relative peak heights. The second uses the mean and spread of those per-angle values to
        /// skip weak angles and to set how far above average a peak must stand.
        /// </summary>
        public static RgbPlanes CollectLinesInImage(Dictionary<double, DirectionalOrderedPairsList> dopls, int rangeMin, int rangeMax,
            Grayscale grayscale, int numberOfLines, bool combineCloseLines, int minDistance, bool removeSmallLines, int minLength, bool forPerim)
        {
            List<List<PixelLine>> pixelLineGroups = new List<List<PixelLine>>();

            //dict of angle, standard deviation of relative peak heights
            Dictionary<double, double> stdDevStats = new Dictionary<double, double>();
            foreach (KeyValuePair<double, DirectionalOrderedPairsList> kvp in dopls)
            {
                DirectionalOrderedPairsList dopl = kvp.Value;
                // Flattens plateaus so that flat-topped maxima can register as peaks. This mutates
                // the DOPL's rows, which the second pass reads again.
                Histogram.RemovePlateaus(dopl);
                List<int> peakIndexes = dopl.PeakIndices;
                // Bases are searched at most 10 rows either side of each peak.
                Dictionary<int, double> relativeHeights = Histogram.GetRelativePeakHeights(peakIndexes, dopl, 10);
                double[] values = new double[relativeHeights.Count];
                relativeHeights.Values.CopyTo(values, 0);
                double mean = ASV2Statistics.Mean(values);
                double std = ASV2Statistics.StandardDeviation(values, mean);
                stdDevStats.Add(dopl.Angle, std);
            }
            double[] stdDevArray = new List<double>(stdDevStats.Values).ToArray();
            double meanOfStds = ASV2Statistics.Mean(stdDevArray);
            double stdOfStds = ASV2Statistics.StandardDeviation(stdDevArray, meanOfStds);

            foreach (KeyValuePair<double, DirectionalOrderedPairsList> kvp in dopls)
            {
                DirectionalOrderedPairsList dopl = kvp.Value;
                Histogram.RemovePlateaus(dopl);
                List<int> peakIndexes = Histogram.FindPeaksInHistogram(dopl);
                Dictionary<int, double> relativeHeights = Histogram.GetRelativePeakHeights(peakIndexes, dopl, 10);
                // Skips angles whose spread lies more than one standard deviation below the mean
                // of all spreads. Example: with mean 4 and deviation 1, an angle with spread 2.5
                // is below 3 and is dropped.
                if (stdDevStats[dopl.Angle] < meanOfStds + -1 * stdOfStds)
                {
                    continue;
                }
                double stdDev;
                double multiplier = ASV2Statistics.GetBestStdDevMultiplier(meanOfStds, stdOfStds, stdDevStats[dopl.Angle]);
                // Keeps the peak indexes whose relative height exceeds this angle's mean height
                // plus multiplier times its standard deviation.
                List<int> snapLineIndices = Histogram.FindEdgesInHistogram(relativeHeights, multiplier, out stdDev);
                foreach (int snapLinesIndex in snapLineIndices)
                {
                    IntPoint startPoint = dopl.AllDoplRows[snapLinesIndex].StartPoint;
                    IntPoint endPoint = dopl.AllDoplRows[snapLinesIndex].EndPoint;
                    // Rasterizes the row between its end points and reads the grayscale value at
                    // each point, so PixelsOnLine lines up index by index with pointsInLine.
                    List<IntPoint> pointsInLine = DoplLine.GetLineIndexes(startPoint.X, endPoint.X, startPoint.Y, endPoint.Y);
                    PixelLine pixelLine = new PixelLine { PixelsOnLine = grayscale.CollectGrayscalePixelValues(pointsInLine) };
                    pixelLineGroups.Add(pixelLine.FindLinesInPixelRow(pointsInLine, pixelLine.PixelsOnLine, forPerim, numberOfLines, combineCloseLines, minDistance, removeSmallLines, minLength));
                }
            }

            // Writes only the pixels on kept runs, each as a gray colour equal to its grayscale
            // intensity.
            RgbPlanes imagePlanes = new RgbPlanes(grayscale.Width, grayscale.Height);
            foreach (List<PixelLine> pixelLines in pixelLineGroups)
            {
                foreach (PixelLine pixelLine in pixelLines)
                {
                    foreach (IntPoint point in pixelLine.PointsOnLine)
                    {
                        float luminance = grayscale.GetFloatIntensity(point);
                        imagePlanes.SetFloatColor(point.X, point.Y, new FloatColor {Red = luminance, Green = luminance, Blue = luminance});
                    }
                }
            }

            return imagePlanes;
        }

        #endregion
    }
}
