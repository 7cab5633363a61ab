using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
    //
    //RGB is a 3 dimensional color space, hence we're just customizing a 3D kd-tree here
    //
    public class RgbScatterPlot : KdTree<ScatterPlotConcentration>
    {
        public RgbScatterPlot(int dimensions, int? sizeLimit) : base(dimensions, sizeLimit)
        {
        }

        /// <summary>
        /// Euclidean distance in which a NaN component, taken as a missing value, adds nothing.
        /// </summary>
        protected override double PointDist(double[] p1, double[] p2)
        {
            double distance = 0;
            for (int i = 0; i < p1.Length; i++)
            {
                //This bit handles partial vectors
                double temp = p1[i] - p2[i];
                if (!double.IsNaN(temp))
                {
                    distance += temp*temp;
                }
            }

            return Math.Sqrt(distance);
        }

        /// <summary>
        /// Distance from a point to a box. Any axis where the point lies inside the box range adds
        /// zero.
        /// </summary>
        protected override double PointRegionDist(double[] point, double[] min, double[] max)
        {
            double distance = 0;
            for (int i = 0; i < point.Length; i++)
            {
                //This bit handles partial vectors
                double temp = 0;
                if (point[i] > max[i])
                {
                    temp = point[i] - max[i];
                }
                else if (point[i] < min[i])
                {
                    temp = point[i] - min[i];
                }

                if (!double.IsNaN(temp))
                {
                    distance += temp*temp;
                }
            }

            return Math.Sqrt(distance);
        }

        /// <summary>
        /// Joins the nearest cluster only when the new color is within the threshold of that
        /// cluster's average color; otherwise it starts a new cluster. The tree key stays the first
        /// color added, even though the average then drifts.
        /// </summary>
        public void AddPoint(ScatterPlotPoint scatterPlotPoint, float colorDistanceThreshold)
        {
            //Find the NCI if it exists already.
            FloatColor c = scatterPlotPoint.Color;
            var item = NearestNeighbor(c);
            if (item != null)
            {
                var nciItem = item.Value;

                //Find out if the new point is within range using the nci's average color.
                bool isColorInRange = RgbPlanes.IsColorinRange(c, nciItem.AverageColor, colorDistanceThreshold);
                if (isColorInRange)
                {
                    nciItem.AddScatterPlotPoint(scatterPlotPoint); //continue nci generation
                    return;
                }
            }

            double[] newpoint = { c.Red, c.Green, c.Blue };
            
            AddPoint(newpoint, new ScatterPlotConcentration(scatterPlotPoint));
        }

        /// <summary>
        /// Gets the nearest neighbor to the specified color.
        /// </summary>
        /// <param name="color">The point we're searching for.</param>
        /// <returns>
        /// The item in the KdTree that is closest to the point.
        /// </returns>
        public Entry<ScatterPlotConcentration> NearestNeighbor(FloatColor color)
        {
            List<Entry<ScatterPlotConcentration>> neighbors = NearestNeighbor(color, 1, false);
            // Returns null when the tree is empty.
            if (neighbors != null && neighbors.Count > 0)
            {
                return neighbors[0];
            }

            return null;
        }

        public List<Entry<ScatterPlotConcentration>> NearestNeighbor(FloatColor color, int count, bool sequentialSorting)
        {
            double[] point = { color.Red, color.Green, color.Blue };
            return NearestNeighbor(point, count, sequentialSorting);
        }

        //
        // End of class
        //
    }
}
