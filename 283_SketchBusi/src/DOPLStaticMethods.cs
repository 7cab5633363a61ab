using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class DOPLStaticMethods
    {
        // Directional Ordered Pairs List.
        public static Dictionary<double, DirectionalOrderedPairsList> GetDoplsInRange(Grayscale grayscale, int rangeMin, int rangeMax)
        {
            Dictionary<double, DirectionalOrderedPairsList> doplDictionary = new Dictionary<double, DirectionalOrderedPairsList>();
            // Angles are whole degrees from rangeMin to rangeMax inclusive; an empty range gives
            // an empty dictionary, and Add throws if two keys would be equal.
            for (int i = rangeMin; i <= rangeMax; i++)
            {
                DirectionalOrderedPairsList doPL = CreateDirectionalOrderedPairList(grayscale, (double)i);
                doplDictionary.Add(i, doPL);
            }
            return doplDictionary;
        }

        // Directional Ordered Pairs List.
        public static Dictionary<double, DirectionalOrderedPairsList> CreateDirectionalOrderedPairListsInRange(Grayscale grayscale, int start, int end)
        {
            // Keyed by doPL.Angle rather than by i, so the key is whatever angle the list reports
            // for itself.
            Dictionary<double, DirectionalOrderedPairsList> dopls = new Dictionary<double, DirectionalOrderedPairsList>(180);
            for (int i = start; i <= end; i++)
            {
                DirectionalOrderedPairsList doPL = CreateDirectionalOrderedPairList(grayscale, i);
                dopls.Add(doPL.Angle, doPL);
            }
            return dopls;
        }

        // Directional Ordered Pairs List.
        public static DirectionalOrderedPairsList CreateDirectionalOrderedPairList(Grayscale grayscale,
            double angle)
        {
            int height = grayscale.Height;
            int width = grayscale.Width;

            // Create the DOPL.
            DirectionalOrderedPairsList doPL = new DirectionalOrderedPairsList(angle);


            // Build the doPL.
            int x, y;

            // Create pairs along the top side of this image.
            if (angle > 0) // only for positive angles.
            {
                x = 0;
                // Start points run along the top edge from x = width - 1 down to x = 1; x = 0 is
                // left out because the left-side loop already starts there.
                for (int j = 1, i = width - 1; i >= j; i--)
                {
                    // Here x holds the top row (0), so it is passed as the Y coordinate.
                    var startPoint = new IntPoint(i, x);
                    var endPoint = DoplLine.GetEndPoint(startPoint, angle, width, height);
                    doPL.AllDoplRows.Add(GetDoplWithAccumultionValue(grayscale, startPoint, endPoint));
                }
            }

            // Create pairs down the left side of this image.
            IntPoint start_left_to_right_list, end_left_to_right;
            // Stops before height - 1, so the bottom-left corner comes only from the bottom-side
            // loop, and only when angle <= 0.
            for (y = 0; y < height - 1; y++)
            {
                start_left_to_right_list = new IntPoint(0, y);
                end_left_to_right = DoplLine.GetEndPoint(start_left_to_right_list, angle, width, height);
                doPL.AllDoplRows.Add(GetDoplWithAccumultionValue(grayscale, start_left_to_right_list, end_left_to_right));
            }

            // Create pairs along the bottom side of this image.
            if (angle <= 0) // only for angles of zero or less.
            {
                y = height - 1;
                // Runs from x = 1 to x = width - 1 inclusive, so the last start point sits on the
                // right edge.
                for (int j = width - 1, i = 1; i <= j; i++)
                {
                    var startPoint = new IntPoint(i, y);
                    var endPoint = DoplLine.GetEndPoint(startPoint, angle, width, height);
                    doPL.AllDoplRows.Add(GetDoplWithAccumultionValue(grayscale, startPoint, endPoint));
                }
            }

            // Peaks are found only after every row has been added, so the order of AllDoplRows
            // (top, then left, then bottom) is the order the histogram sees.
            doPL.PeakIndices.AddRange(Histogram.FindPeaksInHistogram(doPL));

            return doPL;
        }

        // Directional Ordered Pairs List.
        private static DoplWithAccumulationValue GetDoplWithAccumultionValue(Grayscale grayscale, IntPoint startPoint, IntPoint endPoint)
        {
            // Arguments go in the order x0, x1, y0, y1, not start then end.
            List<IntPoint> points = DoplLine.GetLineIndexes(startPoint.X, endPoint.X, startPoint.Y, endPoint.Y);

            // Collect the grayscale pixel values.
            float[] pixelValues = grayscale.CollectGrayscalePixelValues(points);

            // Calculate the accumulated grayscale pixel value.
            double accumuatedValue = 0;

            foreach (float pixelValue in pixelValues)
            {
                // Each value is truncated to a byte before summing, so any fraction is dropped and
                // values outside 0 to 255 do not keep their size.
                byte value = (byte)pixelValue;
                accumuatedValue += value;
            }

            // Create the pair.
            DoplWithAccumulationValue ret = new DoplWithAccumulationValue(startPoint, endPoint, accumuatedValue);

            // Provide the DOPL for this angle.
            return ret;
        }
    } // End class.
} // End namespace.
