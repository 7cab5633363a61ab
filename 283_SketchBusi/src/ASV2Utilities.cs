using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Static functions.
    /// </summary>
    public static class ASV2Utilities
    {
        /// <summary>
        /// The dark pixel cutoff used for snapping points.
        /// </summary>
        public const float DarkPixel = 0.0980392f;

        /// <summary>
        /// Converts a 2D <see cref="LineSeg"/> to a <see cref="ASV2LineSegment"/>.
        /// </summary>
        /// <param name="lineSeg"></param>
        /// <returns></returns>
        public static ASV2LineSegment SketchLineSegToLineSegment(LineSeg lineSeg)
        {
            if(lineSeg == null)
            {
                return null;
            }
            // The names p0 and p1 are swapped, but P0 still maps to the first point and P1 to the
            // second.
            PointD p1 = lineSeg.P0;
            PointD p0 = lineSeg.P1;
            return new ASV2LineSegment(ToASV2Point(p1), ToASV2Point(p0));
        }

        /// <summary>
        /// Measures the distance between the two projected points on a 2D Cartestian plane.
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="pt0"></param>
        /// <param name="pt1"></param>
        /// <returns></returns>
        public static double ViewPortDistance(DisplayParams dp, PointD pt0, PointD pt1)
        {
            PointD p0 = dp.engine.Project(pt0);
            PointD p1 = dp.engine.Project(pt1);
            return p0.Distance2D(p1);
        }

        /// <summary>
        /// Converts a 2D <see cref="LineSeg"/> to a <see cref="ASV2LineSegment"/>.
        /// </summary>
        /// <param name="lineSeg"></param>
        /// <returns></returns>
        public static ASV2LineSegment ToLineSegment(this LineSeg lineSeg)
        {
            return SketchLineSegToLineSegment(lineSeg);
        }

        /// <summary>
        /// Converts an <see cref="IntPoint"/> to a <see cref="PointD"/>.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static PointD PointToPointD(IntPoint point)
        {
            return new PointD(point.X, point.Y);
        }

        /// <summary>
        /// Converts a <see cref="PointD"/> to an <see cref="IntPoint"/>.
        /// </summary>
        /// <param name="pointD"></param>
        /// <returns></returns>
        public static IntPoint PointDToPoint(PointD pointD)
        {
            // Adding 0.5 and truncating rounds half up for non-negative values. Negative values
            // round toward zero: -0.7 becomes 0, not -1.
            return new IntPoint((int)(pointD.X + 0.5), (int)(pointD.Y + 0.5));
        }

        /// <summary>
        /// Converts an <see cref="IntPoint"/> to a <see cref="PointD"/>.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public static PointD ToPointD(this IntPoint point)
        {
            return PointToPointD(point);
        }

        /// <summary>
        /// Converts a <see cref="PointD"/> to an <see cref="IntPoint"/>.
        /// </summary>
        /// <param name="pointD"></param>
        /// <returns></returns>
        public static IntPoint ToASV2Point(this PointD pointD)
        {
            return PointDToPoint(pointD);
        }

        /// <summary>
        /// Returns the <see cref="ASV2EdgeType"/> as a <see cref="RoofWireLineType"/>.
        /// </summary>
        /// <param name="edgeType"></param>
        /// <returns></returns>
        public static RoofWireLineType ASV2EdgeTypeToRoofWireLineType(ASV2EdgeType edgeType)
        {
            // Unmapped edge types such as Unknown become None. This mapping and
            // RoofWireLineTypeToASV2EdgeType must be kept in step when types are added.
            switch (edgeType)
            {
                case ASV2EdgeType.Perimeter:
                    return RoofWireLineType.Edge;
                case ASV2EdgeType.FlatRidge:
                    return RoofWireLineType.Ridge;
                case ASV2EdgeType.HipRidge:
                    return RoofWireLineType.HipRidge;
                case ASV2EdgeType.Valley:
                    return RoofWireLineType.Valley;
                default: //should never get here
                    return RoofWireLineType.None;//default None.
            }
        }

        /// <summary>
        /// Returns the <see cref="RoofWireLineType"/> as an <see cref="ASV2EdgeType"/>.
        /// </summary>
        /// <param name="lineType"></param>
        /// <returns></returns>
        public static ASV2EdgeType RoofWireLineTypeToASV2EdgeType(RoofWireLineType lineType)
        {
            switch (lineType)
            {
                case RoofWireLineType.Ridge:
                    return ASV2EdgeType.FlatRidge;
                case RoofWireLineType.HipRidge:
                    return ASV2EdgeType.HipRidge;
                case RoofWireLineType.Edge:
                    return ASV2EdgeType.Perimeter;
                case RoofWireLineType.Valley:
                    return ASV2EdgeType.Valley;
                // Any line type other than the four roof types maps to Unknown, so Invalid and
                // None are not preserved in a round trip.
                default:
                    return ASV2EdgeType.Unknown;//default Unknown.
            }
        }
    }
}
