/*
 * Stores a tessellation as parallel flat lists: three position values per point, three normal
 * values per point, one edge flag per point, plus copies of the source polygons. The Tesselate
 * overloads build a normal list and pass it, through the nested Tesselator, to
 * PolygonTriangulator.TriangulatePolygon. That method appends data through AddPoint, AddNormal and
 * SetEdge. Points are read back in consecutive triples as triangles. Transform and Translate
 * rewrite the stored lists in place.
 */
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
   [Serializable]
   public class TessInfo
   {
      #region Constructors

      public TessInfo()
      {
         _coords = new List<Double>();
         _normals = new List<Double>();
         _edgeFlags = new List<Boolean>();
      }

      // Copy constructor.
      public TessInfo(TessInfo tess)
      {
         // Fresh lists are built before Set copies the contents, so the copy never shares lists
         // with tess.
         _coords = new List<Double>();
         _normals = new List<Double>();
         _edgeFlags = new List<Boolean>();
         Set(tess);
      }

      /// <summary>
      /// A copy with every point's coordinates multiplied by scale (the OpenGL engines' scaled
      /// drawing copy); normals and edge flags are copied as they are.
      /// </summary>
      public TessInfo(TessInfo tess, Double scale)
         : this(tess)
      {
         for (Int32 i = 0; i < _coords.Count; ++i)
            _coords[i] *= scale;
      }
      #endregion // Constructors

      #region Methods

      /// <summary>
      /// Count and PointCount both give the number of points. TriangleCount assumes three points
      /// per triangle: 9 points give 3, and 10 also give 3.
      /// </summary>
      public Int32 Count { get { return _coords.Count / 3; } }
      public Int32 PointCount { get { return _coords.Count / 3; } }
      public Int32 TriangleCount { get { return PointCount / 3; } }
      /// <summary>
      /// An index at or past the end appends one flag rather than writing at i, so flags must be
      /// filled in order.
      /// </summary>
      public void SetEdge(Int32 i, Boolean isEdge)
      {
         if (i >= _edgeFlags.Count)
         {
            _edgeFlags.Add(isEdge);
            return;
         }
         _edgeFlags[i] = isEdge;
      }
      /// <summary>
      /// An out-of-range index returns PointD.Origin instead of throwing, and GetNormal does the
      /// same.
      /// </summary>
      public PointD GetPoint(Int32 i)
      {
         if (i >= 0 && i < _coords.Count / 3)
         {
            Int32 ii = i * 3;
            return new PointD(_coords[ii], _coords[ii + 1], _coords[ii + 2]);
         }
         return PointD.Origin;
      }
      /// <summary>
      /// Triangle i starts at coordinate i*9: for example, i = 2 reads entries 18 to 26. An
      /// out-of-range index yields an empty Polygon.
      /// </summary>
      public void GetTriangle(Int32 i, out Polygon triangle)
      {
         if (i >= 0 && i < TriangleCount)
         {
            Int32 ii = i * 3 * 3;
            PointD p1 = new PointD(_coords[ii], _coords[ii + 1], _coords[ii + 2]);
            PointD p2 = new PointD(_coords[ii + 3], _coords[ii + 4], _coords[ii + 5]);
            PointD p3 = new PointD(_coords[ii + 6], _coords[ii + 7], _coords[ii + 8]);
            triangle = new Polygon();
            triangle.SetAsTriangle(p1, p2, p3);
         }
         else
            triangle = new Polygon();
      }
      /// <summary>
      /// Clears first, so this replaces rather than merges. _originalpolys receives the same
      /// polygon objects that tess holds.
      /// </summary>
      public void Set(TessInfo tess)
      {
         Clear();
         _coords.AddRange(tess._coords);
         _normals.AddRange(tess._normals);
         _edgeFlags.AddRange(tess._edgeFlags);
         _originalpolys.AddRange(tess._originalpolys);
      }
      public void Clear()
      {
         _coords.Clear();
         _normals.Clear();
         _edgeFlags.Clear();
         _originalpolys.Clear();
      }
      /// <summary>
      /// A point's normal is read at the same index as its position, so every point needs a normal.
      /// Normals go through TransformVector and are then renormalized.
      /// </summary>
      public void Transform(Mat4 m)
      {
         Int32 cnt = PointCount;
         for (Int32 i = 0; i < cnt; ++i)
         {
            Int32 j = i * 3;
            PointD pt = new PointD(_coords[j], _coords[j + 1], _coords[j + 2]);
            pt = m.Transform(pt);
            _coords[j] = pt.X;
            _coords[j + 1] = pt.Y;
            _coords[j + 2] = pt.Z;
            pt = new PointD(_normals[j], _normals[j + 1], _normals[j + 2]);
            pt = m.TransformVector(pt);
            pt = pt.Normalize();
            _normals[j] = pt.X;
            _normals[j + 1] = pt.Y;
            _normals[j + 2] = pt.Z;
         }
      }
      /// <summary>
      /// Only positions move; the normals are directions and stay as they are.
      /// </summary>
      public void Translate(PointD offset)
      {
         Int32 cnt = PointCount;
         for (Int32 i = 0; i < cnt; ++i)
         {
            Int32 j = i * 3;
            PointD pt = new PointD(_coords[j], _coords[j + 1], _coords[j + 2]) + offset;
            _coords[j] = pt.X;
            _coords[j + 1] = pt.Y;
            _coords[j + 2] = pt.Z;
         }
      }
      public PointD GetNormal(Int32 i)
      {
         if (i >= 0 && i < _normals.Count / 3)
         {
            Int32 ii = i * 3;
            return new PointD(_normals[ii], _normals[ii + 1], _normals[ii + 2]);
         }
         return PointD.Origin;
      }
      /// <summary>
      /// The live list is returned, so a caller's edits change this TessInfo. GetCoords and
      /// GetEdgeFlags behave the same.
      /// </summary>
      public List<Double> GetNormals()
      {
         return _normals;
      }
      public Int32 AddPoint(PointD pt)
      {
         Int32 retval = PointCount;
         _coords.Add(pt.X);
         _coords.Add(pt.Y);
         _coords.Add(pt.Z);
         return retval;
      }
      /// <summary>
      /// Returns PointCount - 1, the index of the most recently added point, so it pairs with a
      /// preceding AddPoint.
      /// </summary>
      public Int32 AddNormal(PointD pt)
      {
         Int32 retval = PointCount - 1;
         _normals.Add(pt.X);
         _normals.Add(pt.Y);
         _normals.Add(pt.Z);
         return retval;
      }
      public void AddEdgeFlag(Boolean value)
      {
         _edgeFlags.Add(value);
      }
      public List<Double> GetCoords()
      {
         return _coords;
      }
      public List<Boolean> GetEdgeFlags()
      {
         return _edgeFlags;
      }
      /// <summary>
      /// Intersects the ray with the plane through the first point and its normal and returns the
      /// parameter along rayVec. The result is -1 when there are fewer than three points, or when
      /// the ray is parallel to the plane (dot product zero by EQ0).
      /// </summary>
      public Double RayIntersectT(PointD nearPt, PointD rayVec)
      {
         Double retVal = -1;
         if (PointCount >= 3)
         {
            PointD sn = GetNormal(0);
            PointD sv = GetPoint(0);
            Double D = rayVec.DotProduct(sn);
            if (SktMathExt.EQ0(D) == false)
            {
               // this is the intersection of the line and the plane
               // of the polygon.
               retVal = PointD.Vector(nearPt, sv).DotProduct(sn) / D;
            }
         }
         return retVal;
      }
      public void Tesselate(Polygon poly)
      {
         Polygons polys = new Polygons();
         polys.Add(poly);
         Tesselate(polys);
      }
      public void Tesselate(Polygon poly, PointD normal)
      {
         Polygons polys = new Polygons();
         polys.Add(poly);
         Tesselate(polys, normal);
      }
      /// <summary>
      /// Uses each polygon's own surface normal, three values per polygon.
      /// </summary>
      public void Tesselate(Polygons polys)
      {
         List<Double> norms = new List<Double>(polys.Count * 3);
         for (Int32 i = 0; i < polys.Count; ++i)
         {
            PointD norm = polys[i].GetSurfaceNormal();
            norms.Add(norm.X);
            norms.Add(norm.Y);
            norms.Add(norm.Z);
         }
         Tesselator.Tesselate(this, polys, norms);
      }

      /// <summary>
      /// This tesselation sets all the normals to this value.
      /// </summary>
      /// <param name="polys"></param>
      /// <param name="normal"></param>
      public void Tesselate(Polygons polys, PointD normal)
      {
         // A zero normal falls back to each polygon's own surface normal.
         if (normal.IsZero() == true)
         {
            Tesselate(polys);
            return;
         }
         List<Double> norms = new List<Double>(polys.Count * 3);
         for (Int32 i = 0; i < polys.Count; ++i)
         {
            norms.Add(normal.X);
            norms.Add(normal.Y);
            norms.Add(normal.Z);
         }
         Tesselator.Tesselate(this, polys, norms);
      }
      public void Tesselate(Polygons polys, List<Double> normals)
      {
         Tesselator.Tesselate(this, polys, normals);
      }
      internal static class Tesselator
      {
         public static void Tesselate(TessInfo tess, Polygons polys, List<Double> normals)
         {
            // An empty list returns before anything is recorded. Otherwise copies of the inputs go
            // into _originalpolys before triangulation appends points.
            if (polys.Count < 1)
               return;
            foreach (Polygon p in polys)
            {
               Polygon pp = new Polygon(p);
               tess._originalpolys.Add(pp);
            }
            PolygonTriangulator.TriangulatePolygon(tess, polys, normals);
         }
      }

      #endregion Methods

      #region Private Fields
      private List<Double> _normals;
      private List<Double> _coords;
      private List<Boolean> _edgeFlags;
      /// <summary>
      /// Copies of the polygons passed to Tesselate, added to on every call until Clear.
      /// </summary>
      public readonly Polygons _originalpolys = new Polygons();
      #endregion // Private Fields

   }
}
