/*
 * Geometry helpers for DOPL rows. GetLineIndexes rasterizes the pixels between two points with an
 * error-accumulating step in the Bresenham manner. GetEndPoint finds where a ray from a start
 * point at a given angle leaves a width-by-height image, using GetSlopeFromAngle for the slope.
 */
using Sketch.Sys;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
    public static class DoplLine
    {
        /// <summary>
        /// Swaps axes for steep lines and orders the endpoints so x always increases, then steps y
        /// whenever the accumulated error reaches 0.5. The end point itself is excluded, and
        /// identical endpoints yield an empty list. Example: (0,0) to (4,2) has an error step of
        /// 0.5 and returns (0,0), (1,1), (2,1), (3,2).
        /// </summary>
        public static List<IntPoint> GetLineIndexes(int x0, int x1, int y0, int y1)
        {
            bool steep = System.Math.Abs(y1 - y0) > System.Math.Abs(x1 - x0);

            if (steep)
            {
                var tempX0 = x0;
                x0 = y0;
                y0 = tempX0;

                var tempX1 = x1;
                x1 = y1;
                y1 = tempX1;
            }
            if (x0 > x1)
            {
                var tempX0 = x0;
                x0 = x1;
                x1 = tempX0;

                var tempY0 = y0;
                y0 = y1;
                y1 = tempY0;
            }
            int deltaX = x1 - x0;
            int deltaY = System.Math.Abs(y1 - y0);
            double error = 0;
            double deltaError = (double)deltaY / (double)deltaX;

            var yStep = (y0 < y1) ? 1 : -1;
            int y = y0;
            var resultList = new List<IntPoint>();
            for (int x = x0; x < x1; x++)
            {
                // For steep lines x and y were swapped above, so the point is swapped back here.
                if (steep)
                {
                    var intPoint = new IntPoint(y, x);
                    resultList.Add(intPoint);
                }
                else
                {
                    var intPoint = new IntPoint(x, y);
                    resultList.Add(intPoint); ;
                }
                error += deltaError;

                if (error >= 0.5)
                {
                    y += yStep;
                    error -= 1d;
                }
            }
            return resultList;
        }

        /// <summary>
        /// Handles angles 0 and 90 exactly. Otherwise the y-intercept is truncated to an int, and
        /// the exit through the bottom edge (positive slope) or top edge is tried first, then the
        /// right edge. The start point is returned when neither exit lands inside the image.
        /// </summary>
        public static IntPoint GetEndPoint(IntPoint startPoint, double angle, int width, int height)
        {
            if (angle == 90)
            {
                return new IntPoint(startPoint.X, height - 1);
            }
            if (angle == 0)
            {
                return new IntPoint(width - 1, startPoint.Y);
            }
            double slope = GetSlopeFromAngle(angle);
            int yIntercept = (int)(startPoint.Y - (slope * startPoint.X));
            IntPoint endPoint = new IntPoint();
            bool modelTowardsRightOrLeft = true;
            if (slope > 0)
            {
                int xValAtYEqualsHeight = (int)(((height - yIntercept) / slope));
                if (xValAtYEqualsHeight >= 0 && xValAtYEqualsHeight < width)
                {
                    endPoint = new IntPoint(xValAtYEqualsHeight, height - 1);
                    modelTowardsRightOrLeft = false;
                }
            }
            else
            {
                int xValAtYEquals0 = (int)(-yIntercept / slope);
                if (xValAtYEquals0 >= 0 && xValAtYEquals0 < width)
                {
                    endPoint = new IntPoint(xValAtYEquals0, 0);
                    modelTowardsRightOrLeft = false;
                }
            }

            if (modelTowardsRightOrLeft)
            {
                int yValAtXEqualsWidth = (int)((slope * (width) + yIntercept));
                if (yValAtXEqualsWidth >= 0 && yValAtXEqualsWidth < height)
                {
                    endPoint = new IntPoint(width - 1, yValAtXEqualsWidth);
                }
                else
                {
                    endPoint = startPoint;
                }
            }
            return endPoint;
        }

        /// <summary>
        /// The angle is in degrees and is converted to radians before Math.Tan.
        /// </summary>
        public static double GetSlopeFromAngle(double angle)
        {
            return System.Math.Tan(Angle.DegToRad(angle));
        }
    }
}
