using Sketch.Geometry;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    [Serializable]
    public static class MeasurableHelper {
        /// <summary>
        /// Threshold on the squared sine of the angle between the segment and the eye direction;
        /// 0.0078125 is 1/128, about 5 degrees off edge-on.
        /// </summary>
        public const double SINSQANGLEEPSILONFORREAD = 0.0078125;
        /// <summary>
        /// Cosine threshold: the segment midpoint must lie within 60 degrees of the view direction
        /// for text to count as readable.
        /// </summary>
        public const double COSANGLEFORFORWARDREAD = 0.5;

        /// <summary>
        /// Builds a rotation whose columns are the text axes: x along the segment, y across it
        /// facing the eye, z normal to the text plane. Each axis is flipped to agree with the
        /// camera so text never reads mirrored or upside down.
        /// </summary>
        public static Mat4 GetTextRotationConstrainedToSegment(PointD pt0, PointD pt1, RenderEngine renderengine) {
            //Set up transform for drawing text centered on side of rectangle or segment.

            // Direction perpenducular to near face of view
            PointD midpt = PointD.GetMidPoint(pt0, pt1);
            renderengine.GetLookAt(out PointD eyept, out PointD ctrpt, out PointD upvec);
            // n points from the look-at centre back toward the eye; up and vvec form the screen's
            // right and up axes.
            PointD n = PointD.NormalizedVector(ctrpt, eyept);
            PointD up = PointD.CrossProduct(upvec, n).Normalize();
            PointD vvec = PointD.CrossProduct(n, up).Normalize();

            PointD midpt2EyeVec = PointD.NormalizedVector(midpt, eyept);
            PointD x = PointD.NormalizedVector(pt0, pt1);
            // y is perpendicular to both the segment and the line of sight, so the text plane
            // contains the segment and faces the eye.
            PointD y = PointD.CrossProduct(midpt2EyeVec, x).Normalize();
            PointD z = PointD.CrossProduct(x, y).Normalize();
            //if dot products are negative, then negate

            bool upFlipped = up.DotProduct(x) < 0;
            bool vvecFlipped = vvec.DotProduct(y) < 0;
            bool n2flipped = midpt2EyeVec.DotProduct(z) < 0;
            // Each flip mirrors one axis, so an odd number of flips would leave a left-handed
            // frame; negateZ records that parity and is folded into the x flip to keep the frame
            // right-handed.
            bool negateZ = (upFlipped ^ vvecFlipped ^ n2flipped);

            if (upFlipped ^ negateZ) {
                x = -x;
            }
            if (vvecFlipped) {
                y = -y;
            }
            if (n2flipped) {
                z = -z;
            }

            var transform = new Mat4();
            transform.Set3x3Col(x, y, z);
            return transform;
        }

        /// <summary>
        /// Returns false when the segment is nearly edge-on to the eye or its midpoint sits too far
        /// off the view direction.
        /// </summary>
        public static bool IsTextReadable(PointD pt0, PointD pt1, RenderEngine renderengine) {
            renderengine.GetLookAt(out PointD eyept, out PointD ctr, out PointD upvector);

            PointD midpt = PointD.GetMidPoint(pt0, pt1);
            PointD midpt2EyeVec = PointD.NormalizedVector(eyept, midpt);
            PointD x = PointD.NormalizedVector(pt0, pt1);
            // Cross product magnitude squared is sin^2 of the angle between the two unit vectors;
            // near zero means the segment points almost at the eye.
            if (SktMathExt.EQ(PointD.CrossProduct(midpt2EyeVec, x).MagnitudeSquared, 0, SINSQANGLEEPSILONFORREAD)) {
                return false;
            }


            PointD eye2CtrVec = PointD.NormalizedVector(eyept, ctr);

            // Both vectors run from the eye, so the dot is the cosine of the angle between the
            // view direction and the midpoint.
            double curDot = eye2CtrVec.DotProduct(midpt2EyeVec);
            if (curDot <= COSANGLEFORFORWARDREAD) {
                return false;
            }
            return true;
        }

        //Get Points for the outside measurement for openings Rectangles
        public static void GetOutside3DMeasurementPointsRectangle(Polygon rectangle, Polygons surfacePolys, int openingSide, out PointD pt0, out PointD pt1) {
            //Find distance from side midpoint to surface poly rectangle (assume unjittered so that way we can compare rectangles)
            //Use distance to set dimensions
            PointD centerPoint = rectangle.GetCenterPoint();
            PointD midPoint = rectangle.GetSideMidPoint(openingSide);
            // The center is assumed inside the rectangle, so this unit vector points outward
            // through the chosen side.
            PointD diffVector = PointD.NormalizedVector(centerPoint, midPoint); //Vector pointing to outside of rectangle from center point

            //Select the biggest surfacePoly
            double maxDist = double.MinValue;
            foreach (Polygon polygon in surfacePolys) {
                foreach (PointD pt in polygon) {
                    // Signed distance of each surface vertex along the outward direction, measured
                    // from the rectangle center.
                    double tDist = diffVector.DotProduct(pt - centerPoint);
                    if (tDist > maxDist) {
                        maxDist = tDist;
                    }
                }
            }

            // No surface vertex lies beyond the center, or surfacePolys is empty (maxDist stays
            // MinValue); both out points are the origin, which callers must treat as no
            // measurement.
            if (maxDist <= 0) {
                pt0 = PointD.Origin;
                pt1 = PointD.Origin;
                return;
            }
            //Assume rectangles are parallel so center points are the same distance from centers....
            pt1 = centerPoint + (diffVector * maxDist);
            pt0 = midPoint;
        }

        //Get Points for the outside measurement for openings sectors
        public static void GetOutside3DMeasurementPoints(Polygon sectorPoly, Polygons surfacePolys, int sectorSide, out PointD pt0, out PointD pt1) {
            //Find distance from side midpoint to surface poly maxedPoint (assume unjittered so that way we can compare maxedPoints)
            //Use distance to set dimensions
            PointD norm = sectorPoly.GetSurfaceNormal();
            LineSeg sideSeg = sectorPoly.GetSide(sectorSide);
            PointD midPoint = sideSeg.GetMidPoint();
            // Side vector crossed with the surface normal gives the in-plane outward direction;
            // this holds only for the polygon's winding direction.
            PointD diffVector = PointD.CrossProduct(sideSeg.GetVector(), norm).Normalize(); //Vector pointing to outside of sector

            //Select the biggest surfacePoly
            double maxDist = double.MinValue;
            foreach (Polygon polygon in surfacePolys) {
                foreach (PointD pt in polygon) {
                    // Distances are measured from the side midpoint here, not the center, so
                    // maxDist is already the outside gap.
                    double tDist = diffVector.DotProduct(pt - midPoint);
                    if (tDist > maxDist) {
                        maxDist = tDist;
                    }
                }
            }
            // Empty surfacePolys or nothing outside the side yields origin for both points.
            if (maxDist <= 0) {
                pt0 = PointD.Origin;
                pt1 = PointD.Origin;
                return;
            }
            //Assume rectangles are parallel so center points are the same distance from centers....
            pt1 = midPoint + (diffVector * maxDist);
            pt0 = midPoint;
        }
    }
}
