namespace Sketch.Busi
{
    using Core = Sketch.Sys.SysCore;
    using Math = Core.Sys.SysMath;

    using Sketch.Interface;
    using Sketch.Sys;
    using Sketch.Data.Res;

    /// <summary>
    /// DragBuddy is used by section cut.  Additional tasks could look at surfaces that are coplanar
    /// and drag both surfaces.
    /// Currently it drags one surface, the dragit, to another endpoint location.
    /// It batch saves and restores the surface planar equation because we want to retain the 
    /// slope of the surface plane even when a vertical edge is dragged.
    /// it never will consider the user to drag one surface point up and one down, so the PlaneEq
    /// stays the same.
    /// </summary>
    public class DragBuddy
    {
        #region Enums

        public enum Side
        {
            Left,
            Right,
            Both
        };

        #endregion 


        public ExteriorSurface PSurface;
        public int SideIndex; // the side that will be attached to the "follow this"
        public int OppositeSideIndex; // the side that is projected when follow this is moved
        public PlaneEq SurfacePlaneEq;

        /// <summary>
        /// If the two surfaces share no side within 0.001, Init is never called, so PSurface stays
        /// null and SideIndex and OppositeSideIndex stay 0; Drag would then fail on PSurface.
        /// </summary>
        public DragBuddy(ExteriorSurface surface, ExteriorSurface followThis)
        {
            if (!ExteriorSurface.DetermineSharedSide(surface, followThis, out int sideIndex, out int followIndex, 0.001))
            {
                return;
            }
            Init(surface, followThis, sideIndex, followIndex);
        }

        /// <summary>
        /// Save the PlaneEq to make sure it didn't change when the surface is dragged. Save this
        /// because it is needed when dragging vertical edges because that's the only time you can
        /// change a slope.
        /// </summary>
        /// <param name="surface"></param>
        /// <param name="followThis"></param>
        /// <param name="sideIndex"></param>
        /// <param name="followIndex"></param>
        private void Init(ExteriorSurface surface, ExteriorSurface followThis, int sideIndex, int followIndex)
        {
            PSurface = surface;
            SideIndex = sideIndex;
            OppositeSideIndex = followIndex;

            Polygon poly = surface.GetSurfacePolyCopy();
            SurfacePlaneEq = poly.CalcPlaneEquation();
            // An invalid plane means the surface polygon is degenerate. A plane is rebuilt by
            // offsetting two of its points along the neighbour's normal, which gives the polygon
            // some extent so CalcPlaneEquation can succeed.
            if (!SurfacePlaneEq.IsValid)
            {
                Polygon followPoly = followThis.GetSurfacePolyCopy();
                PointD surfaceNormal = new PointD();
                surfaceNormal = followPoly.GetSurfaceNormal();
                // move the follow-side by the normal, then any other point by the normal.
                PointD target = poly.GetPoint(OppositeSideIndex);
                target = target.Add(surfaceNormal);
                // This picks a second point that is not the follow-side point: index 2 when the
                // follow side is 1, otherwise index 0.
                int ixZ = OppositeSideIndex == 1 ? 2 : 0;
                poly.SetPoint(OppositeSideIndex, target);

                target = poly.GetPoint(ixZ);
                target = target.Add(surfaceNormal);
                poly.SetPoint(ixZ, target);

                SurfacePlaneEq = poly.CalcPlaneEquation();
            }
        }

        /// <summary>
        /// Drag the surface and its attached buddy.
        /// </summary>
        /// <param name="followThis"></param>
        /// <param name="followThisPlaneEq"></param>
        public void Drag(ExteriorSurface followThis, PlaneEq followThisPlaneEq)
        {
            Polygon follow = followThis.GetSurfacePolyCopy();
            LineSeg seg2D = PSurface.Get2DSegment();

            // A zero XY length means the segment is vertical in plan. No plane intersection is
            // needed there, so the side just takes the neighbour's point and slides up or down.
            if (Math.DoubleEQ(seg2D.GetLengthXY(), 0))
            {
                // let it slid up and down the vertical wall,keeping the slope, sliding.  Rare, but could happen
                // this is SPOT ON for the case where we don't know the neighboring surface will be projected already.
                PSurface.SetSide(SideIndex, follow.GetPoint(OppositeSideIndex), false, PSurface.GetCurrentEditPolygon());
            }
            else
            {
                if (!followThisPlaneEq.IsValid)
                {
                    return; // this shouldn't happen since we will never move a flat top wall 
                }

                PointD p1 = new PointD(), p2 = new PointD();
                // The line where the saved plane meets the neighbour's plane is the new shared
                // edge. Both surfaces are set to p2 on it, so they stay joined and this surface
                // keeps its saved slope.
                SurfacePlaneEq.CalcIntersection(followThisPlaneEq, out p1, out p2);

                // keep the children consistent, keep the parents in sync.
                followThis.SetSide(OppositeSideIndex, p2, false, followThis.GetCurrentEditPolygon());
                PSurface.SetSide(SideIndex, p2, false, PSurface.GetCurrentEditPolygon());
            }
            // The cached render list would otherwise still draw the old geometry.
            PSurface.ClearRenderList();
        }

        public ExteriorSurface GetSurface()
        {
            return PSurface;
        }
    }
}
