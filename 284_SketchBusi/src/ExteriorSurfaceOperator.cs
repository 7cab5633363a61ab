/*
 * Helpers for exterior surface geometry, all static: they build vertical quads from a plan line
 * and a Z range, read a wall surface's first side, and test Z ranges and directions. They also
 * draw polygons and line sets through a DisplayParams engine. The public fields carry no logic of
 * their own; callers assign them before the instance is used.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace Sketch.Busi
{
    [Serializable]
    public class ExteriorSurfaceOperator
    {
        public Document Doc;                                // dependency to be set externally
        public Level ExteriorLevel;                         // dependency to be set externally
        public ExteriorSurface OmitThisSurface;             // for the context menu, a dependency to be set externally
        public ExteriorSurfaces ExSurfaces;                 // dependency to be set externally
        public WallSurfaces CurrentWallSurfaces;            // dependency to be set externally
        public WallSurfaces CurrentRoofWallSuraces;         // dependency to be set externally
        public StdRoof2s Roofs;                             // dependency to be set externally
        public RoofWireFrames RoofWireFrameList;            // dependency to be set externally
        public List<RoofWireFrame2> RoofWireFrame2List;     // dependency to be set externally

        /// <summary>
        /// Builds a four-sided polygon standing on the segment pt0–pt1, with corners in the order
        /// bottom-left, bottom-right, top-right, top-left. "Left" is the endpoint with the smaller
        /// X. For pt0.X = 5 and pt1.X = 2, v0 is pt1 at tBottom. When the two X values are equal,
        /// the else branch runs and pt1 comes first.
        /// </summary>
        public static Polygon LineToPlane(PointD pt0, PointD pt1, double tTop, double tBottom)
        {
            Polygon poly = new Polygon(4);
            PointD v0, v1, v2, v3;
            if (pt0.X < pt1.X)
            {
                v0 = pt0.SetZ(tBottom);
                v1 = pt1.SetZ(tBottom);
                v2 = pt1.SetZ(tTop);
                v3 = pt0.SetZ(tTop);
            }
            else
            {
                v0 = pt1.SetZ(tBottom);
                v1 = pt0.SetZ(tBottom);
                v2 = pt0.SetZ(tTop);
                v3 = pt1.SetZ(tTop);
            }
            poly.SetAsQuad(v0, v1, v2, v3);
            return poly;
        }

        public static bool GetLineSegFromWallSurface(WallSurface wallSurface, out LineSeg lineSeg)
        {
            // The first side of the surface polygon is taken as the wall's line. A null or empty
            // polygon yields false with lineSeg set to null.
            Polygon poly = wallSurface.GetSurfacePolyNoCopy();
            if (Polygon.NullOrEmpty(poly))
            {
                lineSeg = null;
                return false;
            }
            lineSeg = poly.GetSide(0);
            return true;
        }

        // all degrees are in literal decimal
        public static bool IsPointWithinZ(PointD pt, double minZ, double maxZ, double epsilonMinMax)
        {
            // The point is inside the range only if it is neither above maxZ nor below minZ, each
            // compared with the tolerance epsilonMinMax.
            double z = pt.Z;
            if (z.GT(maxZ, epsilonMinMax)) return false;
            if (z.LT(minZ, epsilonMinMax)) return false;
            return true;
        }

        public static bool IsLineWithinZ(LineSeg line, double minZ, double maxZ, double epsilonMinMax)
        {
            // The endpoints are put in low-to-high order first, so the overload below can treat
            // the first value as the lower one.
            double lowPt = line.P0.Z;
            double hiPt = line.P1.Z;
            if (lowPt > hiPt)
                return IsLineWithinZ(hiPt, lowPt, minZ, maxZ, epsilonMinMax);
            else
                return IsLineWithinZ(lowPt, hiPt, minZ, maxZ, epsilonMinMax);
        }

        public static bool IsLineWithinZ(double lowPt, double hiPt, double minZ, double maxZ, double epsilonMinMax)
        {
            // This is an overlap test, not containment: a segment reaching into the range at all
            // passes. With low 0, high 10 and range 5..20, the result is true.
            if (lowPt.GT(maxZ, epsilonMinMax)) return false;
            if (hiPt.LT(minZ, epsilonMinMax)) return false;
            return true;
        }

        public static bool ParallelCheck(double objLineAngle, double exSurfAngle, double epsilonAngle)
        {
            // Angles that are not positive get 360 added, so -90 becomes 270 and 0 becomes 360;
            // the 360 is wrapped back below.
            double a0 = (objLineAngle > 0) ? objLineAngle : 360 + objLineAngle;
            double a1 = (exSurfAngle > 0) ? exSurfAngle : 360 + exSurfAngle;
            if (a0.EQ(a1, epsilonAngle)) return true;
            // This is the opposite direction of the surface. For objLineAngle -90 and exSurfAngle
            // 90, a0 is 270 and a1 is 90, so the first test fails; a3 is 270, so the pair is
            // reported parallel.
            double a3 = exSurfAngle + 180;

            if (a3.GE(360, epsilonAngle)) a3 -= 360;
            if (a0.GE(360, epsilonAngle)) a0 -= 360;
            if (a0.EQ(a3, epsilonAngle)) return true;
            return false;
        }

        public static void RenderAsLines(DisplayParams dp, Polygon poly)
        {
            if (Polygon.NullOrEmpty(poly))
                return;
            // Each side is drawn with its points as stored, with no view transformation.
            for (int i = 0; i < poly.Count; ++i)
            {
                poly.GetSide(i, out PointD pt0, out PointD pt1);
                dp.engine.Line(pt0, pt1);
            }
        }

        public static void RenderLines(DisplayParams dp, LineSeg[] lines)
        {
            if (lines == null)
                return;
            foreach (LineSeg line in lines)
            {
                // Null entries are skipped, and each line is mapped by dp.view.GetDisplayLine into
                // display coordinates before drawing.
                if (line == null)
                    continue;
                LineSeg dspLine = dp.view.GetDisplayLine(line);
                dp.engine.Line(dspLine);
            }
        }

    }   // end of class ExteriorSurfaceOperator
}
