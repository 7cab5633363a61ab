using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi.Render2D
{
    /// <summary>
    /// The print module gathers extents in the older form: an object widens a running low point
    /// and a running high point given by ref (the low one starts at PointD.Max, the high one at
    /// PointD.Min). Sketch.Busi's objects and Sketch.Sys's geometry give their BoundingCube
    /// instead; these calls join the two forms.
    /// </summary>
    internal static class BoundingCubeJoins
    {
        public static void GetBoundingCube(this Base obj, ref PointD lo, ref PointD hi, DisplayParams dp = null)
        {
            Grow(obj.GetBoundingCube(dp), ref lo, ref hi);
        }

        public static void GetBoundingCube(this Roof2 roof, ref PointD lo, ref PointD hi, DisplayParams dp, bool forEditHandles)
        {
            Grow(roof.GetBoundingCube(dp, forEditHandles), ref lo, ref hi);
        }

        public static void GetBoundingCube(this Measurements measurements, ref PointD lo, ref PointD hi, DisplayParams dp)
        {
            for (int i = 0; i < measurements.Count; i++)
                Grow(measurements[i].GetBoundingCube(dp), ref lo, ref hi);
        }

        public static void AddToBoundingCube(this GeomD geom, ref PointD lo, ref PointD hi)
        {
            foreach (PointD pt in geom)
                Grow(pt, pt, ref lo, ref hi);
        }

        public static void AddToBoundingCube(this LineSeg seg, ref PointD lo, ref PointD hi)
        {
            Grow(seg.P0, seg.P0, ref lo, ref hi);
            Grow(seg.P1, seg.P1, ref lo, ref hi);
        }

        /// <summary>The extent of the model points of one unfolded page (as GetModelPointsOfAllPages gathers them for all).</summary>
        public static void GetBoundsOfModel(this GraphExteriorSurface.UnfoldElementPage page, out PointD lo, out PointD hi)
        {
            lo = PointD.Max;
            hi = PointD.Min;
            foreach (GraphExteriorSurface.UnfoldElementLine line in page)
                foreach (GraphExteriorSurface.UnfoldElement element in line)
                    foreach (GraphExteriorSurface.UnfoldElement e in element.MyChildrenAndI())
                        foreach (Polygon poly in e.Node.Geometry3d)
                            poly.AddToBoundingCube(ref lo, ref hi);
        }

        public static void GetBoundsOfAllPagesOfModel(this GraphExteriorSurface ges, out PointD lo, out PointD hi)
        {
            lo = PointD.Max;
            hi = PointD.Min;
            foreach (PointD pt in ges.GetModelPointsOfAllPages())
                Grow(pt, pt, ref lo, ref hi);
        }

        private static void Grow(BoundingCube cube, ref PointD lo, ref PointD hi)
        {
            if (!cube.IsEmpty())
                Grow(cube.Lo, cube.Hi, ref lo, ref hi);
        }

        private static void Grow(PointD cubeLo, PointD cubeHi, ref PointD lo, ref PointD hi)
        {
            lo = PointD.GetMin(lo, cubeLo);
            hi = PointD.GetMax(hi, cubeHi);
        }
    }

    /// <summary>
    /// The print module's other calls in the older form: object paths as SktIDs (root first),
    /// children and descendants gathered into a list by type, and the view's current level set
    /// and read as a path. Sketch.Busi gives SktIDPath, ChildrenOfTypes / AllRecursiveOfTypes
    /// and View.LevelID; these calls join the two forms.
    /// </summary>
    internal static class BusiJoins
    {
        public static SktIDs GetPathIDs(this Base obj)
        {
            var ids = new List<SktID>();
            for (Base o = obj; o != null; o = o.Parent)
                ids.Insert(0, o.ID);
            return new SktIDs(ids);
        }

        /// <summary>The object a path ends at (ids are unique in a sketch).</summary>
        public static Base GetObjByPath(this Base root, SktIDs path)
        {
            return path == null || path.Count == 0 ? null : root.GetByID<Base>(path.GetLast());
        }

        public static bool GetPathOfFirstParentOfType(this Base obj, out SktIDs path, TypeID type)
        {
            Base parent = obj.GetFirstParentOfType(type);
            path = parent?.GetPathIDs();
            return parent != null;
        }

        public static void GetChildrenByType<T>(this Base obj, TypeID type, ICollection<T> list) where T : Base
        {
            foreach (T child in obj.ChildrenOfTypes<T>(new TypeIDs(type)))
                list.Add(child);
        }

        public static void GetChildrenByType<T>(this Base obj, TypeIDs types, ICollection<T> list, bool recursive) where T : Base
        {
            foreach (T child in recursive ? obj.AllRecursiveOfTypes<T>(types, true) : obj.ChildrenOfTypes<T>(types))
                list.Add(child);
        }

        public static void GetObjsByType<T>(this Base obj, TypeID type, ICollection<T> list) where T : Base
        {
            foreach (T child in obj.AllRecursiveOfTypes<T>(new TypeIDs(type), true))
                list.Add(child);
        }

        /// <summary>Rect.Zoom's vertical part: grows by zoom at the top and at the bottom.</summary>
        public static Rect ZoomVertical(this Rect rect, double zoom)
        {
            return new Rect(rect.X, rect.Y + zoom, rect.Width, rect.Height + zoom * 2);
        }

        /// <summary>The path names the level the view shows.</summary>
        public static void SetCurrent(this View view, SktIDs path)
        {
            view.LevelID = path.GetLast();
        }

        public static SktIDs GetCurrent(this View view)
        {
            return new SktIDs(view.LevelID);
        }
    }
}
