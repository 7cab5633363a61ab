using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
   /// <summary>
   /// Adds vertical studs under each roof ridge to the studs a wall polygon already gathers, so the
   /// ridge load has framing beneath it.
   /// </summary>
   internal class FrameRoofPoly : FramePoly
   {
      private StdRoof2 _pRoof;

      public FrameRoofPoly(Polygons polys, WallBase pWall, double studDepth, StdRoof2 pRoof)
         : base(polys, pWall, studDepth)
      {
         _pRoof = pRoof;
      }

      protected override void GatherPossibleStuds(in BoundingCube bc, LineSegs studs, PlatePos platePos)
      {
         base.GatherPossibleStuds(in bc, studs, platePos);

         // Check the roof type of the roof and get possible studs if the roof is aligned
         // with its base. RidgeLine will be longer than base if the roof doesn't
         // align with its base.
         if (_pRoof.RoofType == RoofType.Hip) return; // Hip won't need a stud under the ridge

         List<PointD> ridgeStuds = new List<PointD>();

         LineSeg WallLine = _pWall.GetSurfaceLine(0);

         PointD roofNormal = _pRoof.Orientation;
         PointD WallNormal = _pWall.GetNormal();

         // A roof whose orientation is at right angles to the wall has no ridge crossing this
         // wall, so the list stays empty and no ridge studs are added.
         if (!roofNormal.IsRightAngleTo(WallNormal))
         {
            int ridgeCount = _pRoof.RidgeCount;

            for (int i = 0; i < ridgeCount; i++)
            {
               PointD ridge = CalcRidgePoint(i);

               // Each ridge point is snapped onto the wall's first surface line so the stud lands
               // on the wall even when the ridge point sits off it.
               PointD snapPt = WallLine.SnapPointXY(ridge, 1e-06);

               ridgeStuds.Add(snapPt);
            }

         }

         // transform all the ridge studs from the roof system back to the wall system

         int nStudCount = ridgeStuds.Count;

         // Ridge points are computed in roof space; each one goes through the wall transform
         // before it is compared with the bounding cube's wall-space Y.
         for (int i = 0; i < nStudCount; i++)
         {
            PointD pt = ridgeStuds[i];

            pt = _trans.Matrix.Transform(pt);

            ridgeStuds[i] = pt;
         }

         AddRidgeStuds(bc.Hi, ridgeStuds, studs);
      }

      /// <summary>
      /// Each stud runs straight up from its ridge point to the bounding cube's top Y, keeping the
      /// point's X and Z.
      /// </summary>
      private static void AddRidgeStuds(PointD hi,
         List<PointD> ridgeStuds, LineSegs studs)
      {
         int nrbStudCount = ridgeStuds.Count;

         for (int i = 0; i < nrbStudCount; i++)
         {
            PointD pt = ridgeStuds[i];

            PointD p1 = pt;
            PointD p2 = new PointD(pt.X, hi.Y, pt.Z);

            LineSeg ls = new LineSeg(p1, p2);

            studs.Add(ls);
         }
      }

      /// <summary>
      /// Returns the origin for a missing roof or an out-of-range index rather than throwing, so
      /// callers always get a point.
      /// </summary>
      private PointD CalcRidgePoint(int index)
      {
         if (_pRoof != null)
         {
            if (index < 0 || index >= _pRoof.RidgeCount)
            {
               return PointD.Origin;
            }

            Polygon FPPoly = _pRoof.GetFPPoly();

            _pRoof.CalcExtremeFPPts(FPPoly, out var maxPt, out var minPt, true);

            // The ridge position scales the span between the two extreme footprint points; the
            // result is an offset added back onto maxPt.
            PointD maxPtAtPosition = PointD.ScaledVector(maxPt, minPt, _pRoof.GetRidgePosition(index));

            PointD ridgePt = maxPt + maxPtAtPosition;

            return ridgePt;
         }

         return PointD.Origin;
      }
   }
}
