/*
 * Tracks whether a point sits on a surface end point and draws a small green diamond there.
 * CheckSnap compares the point in XY with both ends of every surface's 2D segment. SetSnap then
 * raises a hit to the edited surface's max height, and SetSnapPoint rebuilds the diamond. Display
 * draws the diamond only while HasSnapped is true.
 */
namespace Sketch.Busi
{
    using Core = Sketch.Sys.SysCore;
    using Math = Core.Sys.SysMath;

    using Sketch.Interface;
    using Sketch.Sys;
    using Sketch.Data.Res;

    public class VertexSnapFeedBack
    {
        public PointD SnapPoint;
        public bool HasSnapped;
        public Polygon RenderShape;

        public void Display(DisplayParams dp)
        {
            if (!HasSnapped)
            {
                return;
            }
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            RenderFillType rft;
            // Plan view draws the diamond filled with green; other views draw only its green
            // outline with no fill.
            if (dp.view.Type == View.ViewType.Plan)
            {
                dp.engine.SetFillColor(Core.STDCOLOR_GREEN);
                rft = RenderFillType.PEN;
            }
            else
            {
                dp.engine.SetPenColor(Core.STDCOLOR_GREEN);
                rft = RenderFillType.RFT_NONE;
            }
            PointD color = new PointD(0, 0, 1);
            dp.engine.Polygon(RenderShape, color, rft);
        }

        public void SetSnap(bool snapped, PointD pt, ExteriorSurface extSurface)
        {
            // With no surface, the snap keeps the point's own Z.
            double height = extSurface?.GetMaxHeight() ?? pt.Z;

            this.SetSnap(snapped, pt, height);
        }


        public void SetSnap(bool snapped, PointD pt, double toHeight)
        {
            this.HasSnapped = snapped;
            // An unsnap leaves SnapPoint and RenderShape as they were; Display hides them only
            // through HasSnapped.
            if (!snapped)
            {
                return;
            }
            pt = PointD.SetZ(pt, toHeight);
            SetSnapPoint(pt);
        }

        public void SetSnapPoint(PointD pt)
        {
            this.SnapPoint = pt;
            ExteriorSurfacePrim.BuildCenteredDiamond(this.SnapPoint, Constants.SCALE_INCH * 20, out RenderShape);
        }

        /// <summary>
        /// if a point is currently on an end point of one of the surfaces, we snap to that point, otherwise, no snap
        /// </summary>
        /// <param name="exSurfs"></param>
        /// <param name="extSurface"></param>
        /// <param name="pt"></param>
        public void CheckSnap(ExteriorSurfaces exSurfs, ExteriorSurface extSurface, PointD pt)
        {
            // Cleared first so that a failed search, including an empty surface list, reports no
            // snap.
            HasSnapped = false;
            int count = exSurfs.Count;

            bool found = false;
            PointD lineP1 = new PointD(), lineP2 = new PointD();
            for (int i = 0; i < count; i++)
            {
                ExteriorSurface surf = exSurfs[i];
                // check both stretching points

                surf.Get2DSegment().GetPoints(ref lineP1, ref lineP2);
                // Only XY is compared, so end points at any height match, and the first match ends
                // the search.
                if (lineP1.IsEqualXY(pt) || lineP2.IsEqualXY(pt))
                {
                    found = true;
                    break;
                }

            }
            SetSnap(found, pt, extSurface);
        }
    }
}
