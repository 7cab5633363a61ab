namespace Sketch.Busi
{
    using System.Collections.Generic;
    using System.Linq;

    using Sketch.Sys;
    using Core = Sketch.Sys.SysCore;
    using Math = System.Math;
    using SysMath = Core.Sys.SysMath;

    using Sketch.Interface;
    using Sketch.Busi.Data;

    using Core.Sys;
    using Sketch.Data.Res;

    /// <summary>
    /// Builds snap candidates from other surfaces' free corners: each corner gives one horizontal
    /// and one vertical guide line in plan. Edges can then snap to corners or to lines aligned with
    /// them.
    /// </summary>
    public class SnappingToEndPoints
    {
        public SnapPointRecords UniqueList2D;    // an xy plane unique list of points excluding currently groups points
        public SnapLineRecords SnappableLines; // other objects lines translated to points that are 90 degree to
        public LineSeg SnappedLineRef;

        public ExteriorSurface ExSurf; // the surface being moved or edited
        public int HandleIndex; // 1 for the top handle and 3 for the bttom handle

        public  SnappingToEndPoints(ExteriorSurfaces exSurfs, bool is3D, ExteriorSurface exSurf, int handleIndex)
        {
            ExSurf = exSurf;
            HandleIndex = handleIndex;
            // Any handle other than 1 or 3 is forced to 3, so the fixed point in SnapCheck is
            // always index 1 or 0.
            if (HandleIndex != 1 && HandleIndex != 3)
            {
                HandleIndex = 3; // we're only fixed to work with the endpoint edit, not the tail edit.
            }
            UniqueList2D = SnapPointRecords.GetUnattachedVerticies(exSurfs, is3D);
            if (exSurf != null)
            {
                PointD p1, p2;
                var pA = exSurf.GetPoint(0);
                p1 = pA.ProjectXY();
                p2 = exSurf.GetPoint(1).ProjectXY( );

                // remove the points that are in the group
                UniqueList2D.Remove(p1);
                UniqueList2D.Remove(p2);
            }
            // Each guide line is SCALE_FEET * 5000 long and centred on its point. The step of 90
            // gives angles 0 and 90, so there are two lines per point.
            SnappableLines = GetSnappableLinesFromPoints(UniqueList2D, Sketch.Interface.Extras.SktUnits.SketchUnitsPerFoot * 5000, 90, is3D);
            SnappedLineRef = null;


        }

        /// <summary>
        /// Since we are only using points to start, when the height changes, we need to adjust the UniqueList and SnappableLines
        /// </summary>
        /// <param name="height"></param>

        public void SetHeight(double height)
        {
            // Guide lines and points are rebuilt at the new height, so 3D checks compare at the
            // edited surface's level.
            SnappableLines = SnapLineRecords.SetToHeight(SnappableLines, height);
            UniqueList2D = SnapPointRecords.SetToHeight(UniqueList2D, height);
        }

        /// <summary>
        /// Get the snappable lines that cross the moving edge.
        /// </summary>
        /// <param name="movingEdge"></param>
        /// <param name="ptIndex"></param>
        /// <param name="minDistance"></param>
        /// <returns></returns>
        public SnapLineRecords GetIntersections(LineSeg movingEdge, int ptIndex, double minDistance)
        {
            SnapLineRecords lines = SnappableLines; // the candidates
            SnapLineRecords hits = new SnapLineRecords();
            if (lines == null || !lines.Any())
            {
                return hits;
            }

            if (ptIndex != 0 && ptIndex != 1) // we're moving the endpoint of this surface, not the tail point
            {
                return hits;
            }

            if (movingEdge == null)
            {
                return hits;
            }

            double h = movingEdge.GetLength();
            if (h.EQ(0))
            {
                return hits;
            }
            // minDistance is turned into a fraction of the edge length. For example, for a 10-unit
            // edge with minDistance 1, delta is 0.1. With ptIndex 0 the range is [-0.1, 1]; with
            // ptIndex 1 it is [0, 1.1]. That lets hits fall just past the moving end but never
            // beyond the fixed end.
            double delta = minDistance / h;
            double tmax = ptIndex == 0 ? -delta : 0;
            double tmin = ptIndex == 0 ? 1 : 1 + delta;

            int canCount = lines.Count;

            for (int canIx = 0; canIx < canCount; canIx++)
            {
                // if we're editing the endpoint, the tail is in the way and all values less than that must be ignored as close snaps
                SnapLineRecord canRec = lines[canIx];
                LineSeg canline = canRec.Edge;
                PointD intPoint = new  PointD();
                if (canline.Intersects(movingEdge, out intPoint, false))
                {
                    // SnapT gives the intersection's parameter along the edge, where 0 is the
                    // first point and 1 the second.
                    double t = movingEdge.SnapT(intPoint);
                    if (t.GE(tmax) && t.LE(tmin))
                    {
                        hits.Add(canRec);
                    }
                }
            }
            return hits;
        }

        /// <summary>
        /// uses plane view draw to to display snap info
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="movingEdge"></param>
        /// <param name="ptIndex"></param>
        /// <param name="minDistance"></param>
        public void PlanView(DisplayParams dp, LineSeg movingEdge, int ptIndex, double minDistance)
        {
            SnapLineRecords lines = GetIntersections(movingEdge, ptIndex, minDistance);
            if (lines.Any())
            {
                dp.engine.SetPenColor(Core.STDCOLOR_HIGHLIGHT);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
                dp.engine.SetLineWidth(1);
                lines.RenderLines(dp);
            }
        }

        public void PlanView(DisplayParams dp)
        {
            if (SnappedLineRef == null)
            {
                return;
            }
            // may also be able to use SnapLine.RenderLine
            dp.engine.SetPenColor(Core.STDCOLOR_HIGHLIGHT);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
            dp.engine.SetLineWidth(1);
            dp.engine.Line(SnappedLineRef);
        }

        /// <summary>
        /// Look through the snappable lines. Note that when we reverse the extrusions, we also have to introduce
        /// surf-is-reversed which means report the points in their original order instead of their extrusion order.
        /// So find THE closest line.
        /// </summary>
        /// <param name="point"></param>
        /// <param name="snapDistance"></param>
        /// <param name="distanceSquared"></param>
        /// <param name="correctionVector"></param>
        /// <returns></returns>
        public bool SnapCheck(PointD point, double snapDistance, out double distanceSquared, out PointD correctionVector)
        {
            // This is cleared first, so a failed check leaves nothing highlighted in PlanView.
            SnappedLineRef = null;
            PointD doc = point.ProjectXY();

            // This is a plain point search, so the nearest line may lie in any direction. The
            // edge's angle is not kept, unlike the other overload.
            var found = SnapSearch.Find(SnappableLines, doc, 1016d, true);
            // the canididate could be further away than the closest group because this is just a point search.  For edit, we have a line that needs to keep its angle
            if (found.FoundAtLeastOneNear)
            {
                distanceSquared = found.NearDistanceSq;
                SnappedLineRef = found.Canidate.Edge;
                // The correction points to the closest point on the line from the XY-projected
                // input point.
                correctionVector = found.CorrectionVector; // closest point to point.ProjectXY();
                return true;
            }

            distanceSquared = 0;
            correctionVector = new PointD();
            return false;

        }

        /// <summary>
        /// With findClosest - it's allow to snap the from the mouse point ot the closest line regardless of proximity.
        /// With no bias for closeness, you can snap from a long distance away.  Plus, things lines plan are on higher Z planes, 
        /// so it's plausible to be half a mile away and intersect a line..
        /// </summary>
        /// <param name="point"></param>
        /// <param name="snapToAngles"></param>
        /// <param name="snapDistance">tolerance in screen pixels where we check for lines</param>
        /// <param name="correctionVector"></param>
        /// <returns></returns>
        public bool SnapCheck(PointD point, bool snapToAngles, double snapDistance, out PointD correctionVector)
        {
            SnappedLineRef = null;
            if (ExSurf == null)
            {
                correctionVector = new PointD();
                return false;
            }

            // The handle being edited moves and the other end stays fixed. Handle 1 keeps point 0
            // fixed, and handle 3 keeps point 1 fixed.
            int ixFixed = this.HandleIndex == 1 ? 0 : 1;
            PointD doc = point.ProjectXY();
            PointD surfPoint;
            {
                PointD pt = ExSurf.GetPoint(ixFixed);
                surfPoint = pt.ProjectXY();
            }
            if (snapToAngles)
            {
                // Angle snapping rounds the direction from the fixed point to a multiple of 22.5
                // degrees before the line search.
                EditPrimitive.SnapToAngle(surfPoint, ref doc, 22.5);
            }
            LineSeg sketchLine = new LineSeg(surfPoint, doc);
            // The sketch line from the fixed point is kept at its angle, so the snapped point
            // slides along that direction onto a guide line.
            var found = SnapSearch.FindPointAndPerserveAngle(SnappableLines, sketchLine, 1, false, 1016d);
            if (found.FoundAtLeastOneNear)
            {
                SnappedLineRef = found.Canidate.Edge;
                // The correction is taken from the original point, not the angle-snapped one, so
                // it includes the angle adjustment. Only its XY part is kept.
                correctionVector = (found.FinalPoint - point).ProjectXY();
                return true;
            }

            correctionVector = new PointD();
            return false;

        }


        /// <summary>
        /// Return a set of lines that are 90 degrees of length perpendicular of the point.  
        /// This is for making "snap" lines to intersect other objects.
        /// </summary>
        /// <param name="points"></param>
        /// <param name="length"></param>
        /// <param name="stepSize"></param>
        /// <param name="is3D"></param>
        /// <returns></returns>
        public static SnapLineRecords GetSnappableLinesFromPoints(SnapPointRecords points, double length, double stepSize, bool is3D)
        {

            if (points == null || !points.Any())
            {
                return new SnapLineRecords();
            }
            int pntsCount = points.Count;
            // The capacity is two lines per point: one at 0 degrees and one at 90 degrees.
            SnapLineRecords lines = new SnapLineRecords(2 * pntsCount);
            for (int pntIx = 0; pntIx < pntsCount; pntIx++)
            {
                SnapPointRecordSpot pnt = points[pntIx];
                SnapLineRecord snapRec = new SnapLineRecord();
                snapRec.Edge = GetCenteredLineFromPointByAngle(pnt.Point, length, 0);
                snapRec.ObjPtr = pnt.ObjPtr;
                snapRec.SideID = pnt.SideID;
                lines.Add(snapRec);
                snapRec = new SnapLineRecord();
                snapRec.Edge = GetCenteredLineFromPointByAngle(pnt.Point, length, 90);
                snapRec.ObjPtr = pnt.ObjPtr;
                snapRec.SideID = pnt.SideID;
                lines.Add(snapRec);
            }
            return lines;
        }



        /// <summary>
        /// Get a line centered at point that runs from -length/2 to length/2 away from the degreesangle.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="length"></param>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public static LineSeg GetCenteredLineFromPointByAngle(PointD pt, double length, double degrees)
        {
            double rad = SysMath.DegToRad(degrees);


            // For example, with length 10 at 90 degrees, x is about 0 and y is 5, so the line runs
            // from pt-(0,5) to pt+(0,5). Z offsets are 0, so both ends keep pt's height.
            double x = Math.Cos(rad) * .5 * length;
            double y = Math.Sin(rad) * .5 * length;
            PointD pt1 = pt + new PointD(-x, -y, 0);
            PointD pt2 = pt + new PointD(x, y, 0);
            LineSeg line = new LineSeg(pt1, pt2);
            return line;
        }

    }
}
