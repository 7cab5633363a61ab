/*
 * Groups scatter plot points of similar color and keeps their mean RGB current as points are
 * added. The constructor seeds the group through AddScatterPlotPoint. The first call copies the
 * point's color into both the running total and the average. Each later call appends the point,
 * adds its color to the total and divides by the point count.
 */
using System.Collections.Generic;

namespace Sketch.Sys
{
    public class ScatterPlotConcentration
    {
        private FloatColor _runningTotalColor;

        public FloatColor AverageColor { get; private set; }

        public List<ScatterPlotPoint> Points { get; set; }

        public ScatterPlotConcentration(ScatterPlotPoint initialScatterPlotPoint)
        {
            AddScatterPlotPoint(initialScatterPlotPoint);
        }

        /// <summary>
        /// Adds the specified scatter plot point and triggers the recalc of the average color for this concentration.
        /// </summary>
        /// <param name="scatterPlotPoint">The scatter plot point.</param>
        public void AddScatterPlotPoint(ScatterPlotPoint scatterPlotPoint)
        {
            FloatColor c = scatterPlotPoint.Color;
            if (Points == null)
            {
                _runningTotalColor = new FloatColor(c.Red, c.Green, c.Blue, false);
                AverageColor = new FloatColor(c.Red, c.Green, c.Blue, false);
                Points = new List<ScatterPlotPoint> { scatterPlotPoint };
                return;
            }

            // Rebuilds the total from the existing points when Points is already set but no total
            // exists, as happens after Points is assigned through its public setter.
            if (_runningTotalColor == null)
            {
                _runningTotalColor = new FloatColor(0f,0f,0f, false);

                foreach (ScatterPlotPoint point in Points)
                {
                    FloatColor tempColor = point.Color;
                    _runningTotalColor.Red += tempColor.Red;
                    _runningTotalColor.Green += tempColor.Green;
                    _runningTotalColor.Blue += tempColor.Blue;
                }
            }

            //Calc the AverageColor
            Points.Add(scatterPlotPoint);
            _runningTotalColor.Red += c.Red;
            _runningTotalColor.Green += c.Green;
            _runningTotalColor.Blue += c.Blue;

            // For example, red values 0.2 and 0.4 give a total of 0.6, a count of 2 and an average
            // of 0.3; AverageColor is updated in place.
            int count = Points.Count;
            AverageColor.Red = _runningTotalColor.Red/count;
            AverageColor.Green = _runningTotalColor.Green/count;
            AverageColor.Blue = _runningTotalColor.Blue/count;
        }
    }
}
