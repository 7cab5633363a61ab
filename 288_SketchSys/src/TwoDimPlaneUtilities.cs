/*
 * Computes the four edge-adjacent neighbours of an integer grid point, either as out parameters or
 * as a list ordered above, right, below, left.
 */
using System.Collections.Generic;

namespace Sketch.Sys
{
    public static class TwoDimPlaneUtilities
        {
        public static void GetFourConnectivityNeighborPoints( IntPoint point, out IntPoint pointAbove, out IntPoint pointToRight, out IntPoint pointBelow, out IntPoint pointToLeft )
            {
            // Above is Y minus one, so for (3,5) the results are (3,4), (4,5), (3,6), (2,5); there
            // is no bounds check, so coordinates may go negative.
            pointAbove = new IntPoint(point.X, point.Y - 1);
            pointToRight = new IntPoint(point.X + 1, point.Y);
            pointBelow = new IntPoint(point.X, point.Y + 1);
            pointToLeft = new IntPoint(point.X - 1, point.Y);
            }
        /// <summary>
        /// just a helper, not intended for speed.
        /// </summary>
        public static List<IntPoint> GetFourConnectivityNeighborPointsAsList(IntPoint point)
        {
            IntPoint pointAbove, pointToRight, pointBelow, pointToLeft;
            GetFourConnectivityNeighborPoints(point, out pointAbove, out pointToRight, out pointBelow, out pointToLeft);
            return new List<IntPoint>() { pointAbove, pointToRight, pointBelow, pointToLeft };
        }
    }
}
