/*
 * Triangulates planar polygons with holes. TriangulatePolygon takes the first polygon as the
 * outline and uses GetRotateToZAxisTranslateToOrigin to move every polygon into the XY plane. It
 * then sorts the rest into holes and solids by winding, splits the solids at each hole's centroid,
 * cuts the holes out, and ear-clips each piece. Each piece is carried back with the second matrix
 * and appended to a TessInfo with one shared normal. TesselatePolyWithHoles works in XY: it splits
 * the outline against overlapping holes, then runs each piece and its contained holes through
 * TessInfo, which calls back into TriangulatePolygon. TriangulatorLine keeps a line as a*x + b*y +
 * c = 0, and TriangulatorLineSegment adds end points, length and extents.
 */
using System;
using static System.Math;
using System.Collections.Generic;

namespace Sketch.Sys
{
   public static class PolygonTriangulator
   {
      /// <summary>
      /// polygons[0] is the outline, and only the first three entries of normals are read. They
      /// become the normal stored for every emitted vertex. Nothing is added to tess when the input
      /// is empty, when there are fewer than three normal values, or when the outline's surface
      /// normal is zero.
      /// </summary>
      public static void TriangulatePolygon(TessInfo tess, Polygons polygons, List<Double> normals)
      {
         if (polygons == null || polygons.Count < 1 || normals == null || normals.Count < 3)
            return;
         Polygon poly = polygons[0];
         Mat4[] rotTranMats = GetRotateToZAxisTranslateToOrigin(poly);
         if (rotTranMats == null || rotTranMats.Length < 2)
            return;
         // After m1 the outline faces +Z. Any other polygon whose normal has a negative dot
         // product with +Z is wound the other way and is taken as a hole; the rest stay as
         // separate solid regions.
         PointD normal = new PointD(0, 0, 1);
         Polygons holes = new Polygons();
         Polygons clean = new Polygons();
         Mat4 m1 = rotTranMats[0];
         // Copies are transformed, so the caller's polygons keep their original coordinates.
         Polygon startingPoly = new Polygon(poly);
         startingPoly.Transform(m1);
         clean.Add(startingPoly);
         for (Int32 p = 1; p < polygons.Count; ++p)
         {
            Polygon t = new Polygon(polygons[p]);
            t.Transform(m1);
            if (t.GetSurfaceNormal().DotProduct(normal) < 0)
               holes.Add(t);
            else
               clean.Add(t);
         }
         if (holes.Count > 0)
         { // work with holes;
            Polygons back = new Polygons();
            Polygons front = new Polygons();
            PointD xNorm = new PointD(1, 0, 0);
            // Each hole's centroid and the X direction define the vertical line x = centroid.X.
            // Every solid piece is split along it into back and front parts, and those parts
            // replace the pieces before the next hole is used.
            foreach (Polygon h in holes)
            {
               PointD centroid = h.GetCentroidXY();
               back.Clear();
               front.Clear();
               foreach (Polygon c in clean)
                  PolygonEpsilon.PolygonLineSplitXY(c, centroid, xNorm, back, front, 1e-06);
               clean.Clear();
               clean.AddRange(back);
               clean.AddRange(front);
            }
            // Now cut out a hole.
            Polygons back2 = new Polygons();
            Polygons back3 = new Polygons();
            Polygons back4 = new Polygons();
            Polygons t2 = new Polygons();
            // Each hole is then subtracted from every piece. When IntersectXY reports a hit, the
            // pieces in its first output list replace the piece; otherwise the piece is kept
            // unchanged. back2 and back3 receive the other outputs and are not used further.
            foreach (Polygon h in holes)
            {
               t2.Clear();
               foreach (Polygon o in clean)
               {
                  back2.Clear();
                  back3.Clear();
                  back4.Clear();
                  if (o.IntersectXY(h, back4, back2, back3))
                     t2.AddRange(back4);
                  else
                     t2.Add(o);
               }
               clean.Clear();
               clean.AddRange(t2);
            }
         }
         PointD pt = new PointD(normals[0], normals[1], normals[2]);
         Mat4 m2 = rotTranMats[1];
         for (Int32 p = 0; p < clean.Count; ++p)
         {
            // Each piece is ear-clipped on its own in the XY plane. Its result polygons are copied
            // before m2 carries them back to the original plane and position.
            TriangulatorPolygonShape shape = new TriangulatorPolygonShape(clean[p]);
            shape.CutEar();
            Polygon[] rets = shape.GetAnswerPolys();
            Polygon[] newRets = new Polygon[rets.Length];
            for (Int32 j = 0; j < rets.Length; ++j)
            {
               Polygon r = new Polygon(rets[j]);
               r.Transform(m2);
               newRets[j] = r;
            }
            // index starts at the current flag count, so the flags line up with the points
            // appended here even when tess already holds data. The first vertex of each result
            // polygon gets false and the others get true.
            Int32 index = tess.GetEdgeFlags().Count;
            foreach (Polygon t in newRets)
            {
               for (Int32 i = 0; i < t.Count; ++i)
               {
                  tess.AddPoint(t[i]);
                  tess.AddNormal(pt);
                  tess.SetEdge(index, i != 0);
                  ++index;
               }
            }
         }
      }

      /// <summary>
      /// Returns triangles in the XY plane. Does not take self-intersecting
      /// polys into consideration. None of these polys should intersect each other. 
      /// The poly and holes should be co-planar.
      /// </summary>
      /// <param name="poly"></param>
      /// <param name="holes"></param>
      /// <param name="eps"></param>
      /// <returns></returns>
      public static Polygons TesselatePolyWithHoles(Polygon poly, IEnumerable<Polygon> holes, Double eps)
      {
         // Null input yields an empty list.
         Polygons retval = new Polygons();
         if (poly == null || holes == null)
            return retval;
         List<Double> normals = new List<Double>();
         // Only holes whose XY bounding box overlaps the outline's box, within eps, are tried as
         // cutters.
         BoundingCube bc = poly.GetBoundingCube();
         Polygons polys = new Polygons();
         polys.Add(poly);
         // i marks the end of the scan. When a piece is cut, it is removed, its pieces are
         // appended, and i grows by back.Count - 1 so they are scanned too. --j cancels the loop's
         // ++j, so the element that slid into slot j is examined next. Example: polys = [A], and A
         // is cut into B and C, giving [B, C], i = 2, with j = 0 next.
         for (Int32 i = polys.Count, j = 0; j < i; ++j)
         {
            Polygon p = polys[j];
            foreach (Polygon h in holes)
            {
               BoundingCube hb = h.GetBoundingCube();
               if (BoundingCube.OverlapsXY(in hb, in bc, eps, false) == false)
                  continue;
               Polygons back = new Polygons();
               Polygons back2 = new Polygons();
               Polygons back3 = new Polygons();
               if (p.IntersectXY(h, back, back2, back3))
               {
                  polys.RemoveAt(j);
                  polys.AddRange(back);
                  i += back.Count - 1;
                  --j;
                  break;
               }
            }
         }
         // Now copy the polygons to the final list
         for (Int32 i = 0; i < polys.Count; ++i)
         {
            Polygon p = polys[i];
            Polygons hs = new Polygons();
            BoundingCube pbc = p.GetBoundingCube();
            foreach (Polygon h in holes)
            {
               BoundingCube hbc = h.GetBoundingCube();
               if (BoundingCube.IsAInsideBXY(in hbc, in pbc, eps) == false || p.IsPolyInsidePoly(h, 0.001, true) == false)
                  continue;
               hs.Add(h);
            }
            if (hs.Count == 0)
            {
               retval.Add(p);
               continue;
            }
            Polygons polys2 = new Polygons();
            polys2.Add(p);
            Int32 cnt = hs.Count;
            for (Int32 j = 0; j < cnt; ++j)
            {
               Polygon h = hs[j];
               // A hole whose normal is not opposite to the piece's is copied and reversed, so the
               // caller's hole stays untouched. TriangulatePolygon then classes it as a hole by
               // its negative dot product.
               if (h.AreNormalsOppositeAndValid(p) == false)
               {
                  h = new Polygon(h);
                  h.Reverse();
               }
               polys2.Add(h);
            }
            for (Int32 j = 0; j < polys2.Count; ++j)
            {
               PointD norm = polys2[j].GetSurfaceNormal();
               normals.Add(norm.X);
               normals.Add(norm.Y);
               normals.Add(norm.Z);
            }
            // A fresh TessInfo per piece triangulates with this piece first in the list, and its
            // consecutive point triples are read back as triangles.
            TessInfo tess = new TessInfo();
            tess.Tesselate(polys2, normals);
            Int32 cnt2 = tess.TriangleCount;
            for (Int32 j = 0; j < cnt2; ++j)
            {
               tess.GetTriangle(j, out Polygon triangle);
               retval.Add(triangle);
            }
         }
         return retval;
      }

      /// <summary>
      /// Returns rotation and second matrix. The second matrix must be inverse of the first rotation matrix
      /// AND rotated the opposite direction so that both angle components are the same.
      /// </summary>
      /// <param name="polygon"></param>
      /// <returns></returns>
      private static Mat4[] GetRotateToZAxisTranslateToOrigin(Polygon polygon)
      {
         // A zero normal returns null. Three cases feed Mat4.Rotate: already +Z gives no turn,
         // facing -Z gives a half turn about X, and otherwise the axis is source × target with the
         // cosine from their dot product, assuming a unit normal. Example: normal (1,0,0) gives
         // axis (0,-1,0), cos 0 and sin 1, a quarter turn.
         PointD target = new PointD(0, 0, 1); // Z axis
         PointD source = polygon.GetSurfaceNormal();
         if (source.IsZero())
            return null;
         Double cosa, sina;
         PointD axis;
         if (source == target)
         {
            axis = target;
            cosa = 1;
            sina = 0;
         }
         else if (source.IsOpposite(target))
         {
            axis = new PointD(1.0, 0.0, 0.0);
            cosa = -1;
            sina = 0;
         }
         else
         {
            axis = PointD.CrossProduct(source, target); // perpendicular axis.
            cosa = source.DotProduct(target); // for unit vector should be = cos(angle)
            // This is the non-negative root: the angle between two vectors lies in 0..π, and the
            // turning direction is carried by the cross-product axis.
            sina = Sqrt(1.0 - cosa * cosa);
         }
         // rotate polygon onto the Z axis and then look at where the center is.
         Mat4 m1 = new Mat4();
         m1.Rotate(cosa, sina, axis);
         // The center is measured on a rotated copy, so the translation that brings it to the
         // origin is expressed in the rotated frame.
         Polygon copy = new Polygon(polygon);
         copy.Transform(m1);
         // find centroid and move to the origin.
         PointD center = copy.GetCenterPoint();
         m1.Translate(-center);
         // m2 uses the same center, axis and cosine with the sine negated, which is the opposite
         // turn. TriangulatePolygon applies it to the ear-clipped pieces.
         Mat4 m2 = new Mat4();
         m2.Translate(center);
         m2.Rotate(cosa, -sina, axis);
         return new Mat4 [] { m1, m2 };
      }
   }

   /// <summary>
   /// Holds a line in the X-Y plane as a*x + b*y + c = 0.
   /// </summary>
   public class TriangulatorLine
   {
      protected Double a;
      protected Double b;
      protected Double c;

      /// <summary>
      /// Set slope and point of intersection of
      /// the line (forced to be X-Y)
      /// </summary>
      /// <param name="angleInRad"></param>
      /// <param name="point"></param>
      private void Initialize(Double angleInRad, TriangulatorPoint point)
      {
         // An angle within 1e-06 of π/2 gives a = 1, b = 0, c = -point.X, the vertical line x =
         // point.X. Otherwise a = -tan(angle) and b = 1, and c puts point on the line. Exceptions
         // raised here are caught, so the coefficients keep their previous values.
         try
         {
            if (angleInRad > 2.0 * (Double)Math.PI)
            {
               throw new TriangulatorInvalidInputGeometryDataException(string.Format("The input line angle {0} is wrong. It should be between 0-2*PI.", angleInRad));
            }
            if (Math.Abs(angleInRad - ((Double)Math.PI / 2)) < 1e-06)
            {
               //The slope is undefined, so this is a vertical line
               a = 1;
               b = 0;
               c = -point.X;
            }
            else
            {
               a = -Math.Tan(angleInRad);
               b = 1;
               c = -a * point.X - b * point.Y;
            }
         }
         catch (Exception)
         {
         }
      }

      public TriangulatorLine(TriangulatorPoint point1, TriangulatorPoint point2)
      {
         // Example: (0,0) and (1,1) give atan(1) = π/4, so a = -1, b = 1, c = 0, the line y = x.
         // Atan yields angles in (-π/2, π/2), so negative slopes pass the upper-bound check.
         // Identical points throw inside the try, which catches it and leaves a, b and c at zero.
         try
         {
            if (TriangulatorPoint.SamePoints(point1, point2))
            {
               throw new TriangulatorInvalidInputGeometryDataException("The input points are the same");
            }
            if (Math.Abs(point1.X - point2.X) < 1e-06)
            {
               Initialize(Math.PI / 2, point1);
            }
            else if (Math.Abs(point1.Y - point2.Y) < 1e-06)
            {
               Initialize(0, point1);
            }
            else
            {
               Double tan = Math.Atan((point2.Y - point1.Y) / (point2.X - point1.X));
               Initialize(tan, point1);
            }
         }
         catch (Exception)
         {
         }
      }
   }

   public class TriangulatorLineSegment : TriangulatorLine
   {
      private TriangulatorPoint m_startPoint;
      private TriangulatorPoint m_endPoint;

      public TriangulatorPoint StartPoint
      {
         get { return m_startPoint; }
      }

      public TriangulatorPoint EndPoint
      {
         get { return m_endPoint; }
      }

      public TriangulatorLineSegment(TriangulatorPoint startPoint, TriangulatorPoint endPoint) :
         base(startPoint, endPoint)
      {
         m_startPoint = startPoint;
         m_endPoint = endPoint;
      }

      /// <summary>
      /// Length measured in X and Y only; Z does not contribute.
      /// </summary>
      public Double GetLineSegmentLength()
      {
         return Sqrt((m_endPoint.X - m_startPoint.X) * (m_endPoint.X - m_startPoint.X) + (m_endPoint.Y - m_startPoint.Y) * (m_endPoint.Y - m_startPoint.Y));
      }

      /// <summary>
      /// These four give the segment's axis-aligned extents in X and Y.
      /// </summary>
      public Double GetXmin() { return Min(m_startPoint.X, m_endPoint.X); }

      public Double GetXmax() { return Max(m_startPoint.X, m_endPoint.X); }

      public Double GetYmin() { return Min(m_startPoint.Y, m_endPoint.Y); }

      public Double GetYmax() { return Max(m_startPoint.Y, m_endPoint.Y); }
   }

   /// <summary>
   /// Thrown by TriangulatorLine for a bad angle or for two identical points.
   /// </summary>
   public class TriangulatorInvalidInputGeometryDataException : Exception
   {
      public TriangulatorInvalidInputGeometryDataException()
      { }
      public TriangulatorInvalidInputGeometryDataException(string msg)
         : base(msg)
      { }
   }
}
