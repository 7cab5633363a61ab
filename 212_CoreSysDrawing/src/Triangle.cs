using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Core.Sys.Drawing
{
    public static class Triangle
    {
        /// <summary>
        /// Atan2 gives the angle in radians in the range -pi to pi, measured from the positive x
        /// axis toward positive y.
        /// </summary>
        public static double AngleBetweenPoints(Point origin, Point other, bool useDegrees)
        {
            //use radians
            double rad = (double)Math.Atan2(other.Y - origin.Y, other.X - origin.X);

            if(useDegrees)
            {
                return SysMath.RadToDeg(rad);
            }
            return rad;
        }

        /// <summary>
        /// Create triangle points from center angle in a given direction
        /// </summary>
        /// <param name="anglePointingInDegrees">Center line of triangle in degrees</param>
        /// <param name="triangleSharpnessInDegrees">Side of equitorial triangle point angle in degrees</param>
        /// <param name="sideWidth">length of triangle sides</param>
        /// <param name="origin">The point to center triangle between</param>
        /// <returns>Point array of the three verticies of the triangle</returns>
        public static Point[] CreateTrianglePoints(double anglePointingInDegrees, double triangleSharpnessInDegrees, double sideWidth, Point origin)
        {
            //Convert degrees to radian and normalize
            double direction = SysMath.DegToRad(180 + anglePointingInDegrees);
            double triangleSharpness = SysMath.DegToRad(triangleSharpnessInDegrees);
            //Calculate angle of sharp corners
            double sharpCornerAngle1 = direction + triangleSharpness / 2;
            double sharpCornerAngle2 = direction - triangleSharpness / 2;
            //Calculate the points of the sharp corners
            double x1 = sideWidth * Math.Cos(sharpCornerAngle1) + origin.X;
            double y1 = sideWidth * Math.Sin(sharpCornerAngle1) + origin.Y;
            double x2 = sideWidth * Math.Cos(sharpCornerAngle2) + origin.X;
            double y2 = sideWidth * Math.Sin(sharpCornerAngle2) + origin.Y;
            //Add all three triangle points to the array
            return new System.Windows.Point[] { origin, new Point(x1, y1), new Point(x2, y2) };
        }

        /// <summary>
        /// Returns the midpoint of the base, points 1 and 2, not the centroid; points[0] is not
        /// used.
        /// </summary>
        public static Point CenterPointFromTriangle(IList<Point> points)
        {
            Point point = default(Point);
            point.X = points[1].X - (points[1].X - points[2].X) / 2;
            point.Y = points[1].Y - (points[1].Y - points[2].Y) / 2;
            return point;
        }
    }
}
