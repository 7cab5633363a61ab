/*
 * Triangle stores three points, a back-face flag and a unit normal computed from the point order,
 * and offers transformation, bounds, a barycentric inside test and line-plane intersection, which
 * GetIntersectionWithRay combines into a hit test. Static helpers tessellate polygons into
 * triangles. TexturedTriangle adds six texture coordinates and three colors, ColoredTriangle adds
 * three colors, and TextureCoord is the u, v pair they read.
 */
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Geometry
{
    public class Triangle
    {
        public readonly bool IsBackFace = true;
        private PointD normal_;
        public PointD Normal
        {
            get
            {
                return normal_;
            }
        }

        /// <summary>
        /// Points, A, B and C assume at least three entries; the IList constructor copies whatever
        /// length it is given.
        /// </summary>
        public readonly PointD[] Points = new PointD[3];
        public PointD A { get => Points[0]; }
        public PointD B { get => Points[1]; }
        public PointD C { get => Points[2]; }

        public Triangle(Triangle other)
        {
            // The copy shares the other triangle's Points array, so Transform on either one moves
            // the points of both; the normal is copied, not recomputed.
            Points = other.Points;
            IsBackFace = other.IsBackFace;
            normal_ = other.normal_;
        }

        public Triangle(IList<PointD> points, bool backFace = true)
        {
            Points = points.ToArray();
            IsBackFace = backFace;
            normal_ = normal();
        }

        public Triangle(PointD a, PointD b, PointD c, bool backFace = true)
        {
            Points[0] = a;
            Points[1] = b;
            Points[2] = c;
            IsBackFace = backFace;
            normal_ = normal();
        }

        /// <summary>
        /// Normal is recomputed from the transformed points.
        /// </summary>
        public void Transform(Mat4 mat)
        {
            for (int i = 0; i < 3; i++)
            {
                // Every point is replaced in place before the normal is recomputed, so the normal
                // follows the new positions and point order.
                Points[i] = mat.Transform(Points[i]);
            }
            normal_ = normal();
        }

        public BoundingCube GetBoundingCube()
        {
            GeomD geomD = new GeomD();

            geomD.AddPoint(this.A);
            geomD.AddPoint(this.B);
            geomD.AddPoint(this.C);

            return geomD.GetBoundingCube();
        }

        public double GetMinZ()
        {
            return Math.Min(Math.Min(this.A.Z, this.B.Z), this.C.Z);
        }

        public static List<Triangle> GetTrianglesFromPolygons(List<Polygon> polygons, bool backFace = true)
        {
            List<Triangle> newList = new List<Triangle>();

            // Triangles from all polygons are concatenated in polygon order, each polygon
            // tessellated separately.
            foreach (Polygon poly in polygons)
            {
                newList.AddRange(GetTrianglesFromPolygon(poly, backFace));
            }

            return newList;
        }

        public static List<Triangle> GetTrianglesFromPolygon(Polygon basePoly, bool backFace = true)
        {
            List<Triangle> newList = new List<Triangle>();

            TessInfo tessInfo = new TessInfo();
            PointD sn = basePoly.GetSurfaceNormal();
            // Tessellation uses the polygon's own surface normal; each resulting polygon gives
            // only its first three points, read with CircGetPoint, to a new Triangle.
            tessInfo.Tesselate(basePoly, sn);

            // Tesselation generally produces different triangles from the original polygons.
            // Tesselation also gets rid of hole ( see TessInfo::GetTriangle ).
            // But I don't think it matters here.
            for (int i = 0; i < tessInfo.TriangleCount; i++)
            {
                tessInfo.GetTriangle(i, out Polygon res);

                List<PointD> trianglePoints = new List<PointD>();
                for (int j = 0; j < 3; j++)
                {
                    trianglePoints.Add(res.CircGetPoint(j));
                }
                var newTriangle = new Triangle(trianglePoints, backFace);
                newList.Add(newTriangle);
            }
            return newList;
        }

        /// <summary>
        ///  https://math.stackexchange.com/questions/305642/how-to-find-surface-normal-of-a-triangle
        ///  assumes the points are in correct order
        /// </summary>
        private PointD normal()
        {
            //we are assuming the provided triangle points are in order
            // bc - ab - ca
            PointD AB = Points[1] - Points[0];
            // For A=(0,0,0), B=(1,0,0), C=(1,1,0): AB=(1,0,0), BC=(0,1,0) and their cross product
            // is (0,0,1), so counter-clockwise order seen from +Z gives a normal pointing to +Z;
            // reversing the order flips it.
            PointD BC = Points[2] - Points[1];
            PointD crossProd = PointD.CrossProduct(AB, BC);
            return crossProd.Normalize(); // the result of a cross product of two normalized vectors may not be normal
        }

        /// <summary>
        /// https://math.stackexchange.com/questions/4322/check-whether-a-point-is-within-a-3d-triangle
        /// </summary>
        public bool PointInsideTriangle(PointD P)
        {
            // Compute vectors       
            PointD v0 = C - A;
            // v0 runs to C and v1 to B, so u below weights C and v weights B. Because only dot
            // products with P - A are used, a point off the plane is tested by its projection onto
            // it.
            PointD v1 = B - A;
            PointD v2 = P - A;

            // Compute dot products
            double dot00 = v0.DotProduct(v0);
            double dot01 = v0.DotProduct(v1);
            double dot02 = v0.DotProduct(v2);
            double dot11 = v1.DotProduct(v1);
            double dot12 = v1.DotProduct(v2);

            // Compute barycentric coordinates
            double invDenom = 1d / (dot00 * dot11 - dot01 * dot01);
            // For A=(0,0,0), B=(1,0,0), C=(0,1,0) and P=(0.25,0.25,0): dot00=1, dot01=0,
            // dot02=0.25, dot11=1, dot12=0.25, so invDenom is 1, u and v are 0.25 and u+v is 0.5,
            // inside.
            double u = (dot11 * dot02 - dot01 * dot12) * invDenom;
            // The final test is strict only on u+v, so points on edges AB and AC count as inside
            // while points on edge BC do not.
            double v = (dot00 * dot12 - dot01 * dot02) * invDenom;

            // Check if point is in triangle
            return (u >= 0) && (v >= 0) && (u + v < 1);
        }

        /// <summary>
        /// Calculates intersection between ray and triangle and if yes - stores it as intersectionPoint
        /// </summary>
        public bool GetIntersectionWithRay(PointD from, PointD to, out PointD intersectionPoint)
        {
            intersectionPoint = default;
            // The direction is to - from and the intersection parameter is not clamped, so a hit
            // before from or beyond to is still reported.
            PointD vectorDirection = to - from;
            PointD planePoint = default;

            GetLinePlaneIntersection(from, vectorDirection, ref planePoint);

            if (PointInsideTriangle(planePoint))
            {
                intersectionPoint = planePoint;
                return true;
            }

            return false;
        }

        public List<LineSeg> GetSegments()
        {
            return new List<LineSeg>() {
                new LineSeg(this.A, this.B),
                new LineSeg(this.B, this.C),
                new LineSeg(this.C, this.A)
            };
        }

        /// <summary>
        /// Public form that uses this triangle's normal and first point to define the plane.
        /// </summary>
        public bool GetLinePlaneIntersection(PointD from, PointD dir, ref PointD intersectionPoint)
        {
            return GetLinePlaneIntersection(from, dir, ref intersectionPoint, Normal, Points[0]);
        }

        /// <summary>
        ///  http://mathworld.wolfram.com/Line-PlaneIntersection.html
        /// </summary>
        private bool GetLinePlaneIntersection(PointD l0, PointD l, ref PointD intersectionPoint, PointD normal, PointD pointPlane)
        {
            intersectionPoint = default;

            // d = ((pointPlane - l0)·normal) / (l·normal) and the result is l0 + l·d. With
            // l0=(0,0,5), l=(0,0,-1) and the plane z=0 with normal (0,0,1), the numerator is -5,
            // the denominator -1, d is 5 and the point is (0,0,0).
            double pointToPlane = (pointPlane - l0).DotProduct(normal);
            double rayAndPlane = l.DotProduct(normal);

            // A denominator that is not exactly zero but near zero by SktMathExt.EQ0 at 1e-6 is
            // rejected here; exactly zero falls to the branches below, which also return false.
            if (rayAndPlane != 0d && SktMathExt.EQ0(rayAndPlane, 1e-6) == true)
            {
                // "denominator too small"
                return false;
            }

            if (pointToPlane == 0 && rayAndPlane == 0)
            {
                // "no solution or infinitely many"
                return false;
            }
            else if (rayAndPlane == 0)
            {
                // "No solution"
                return false;
            }
            else
            {
                double d = pointToPlane / rayAndPlane;
                intersectionPoint = l0 + l * d;
                return true;
            }
        }
    }

    public class TexturedTriangle : Triangle
    {
        /// <summary>
        /// TexCoord is laid out as u0, v0, u1, v1, u2, v2, one pair per vertex in point order;
        /// Colors starts with the same preset value in all three slots and is overwritten only when
        /// colors are passed.
        /// </summary>
        public readonly float[] TexCoord = new float[6];
        public readonly int[] Colors = new int[3] { 0x0EFFFFFF, 0x0EFFFFFF, 0x0EFFFFFF };

        public TexturedTriangle(Triangle triangle, TextureCoord tex0, TextureCoord tex1, TextureCoord tex2, IList<int> colors = null, bool backFace = true) : base(triangle)
        {
            TexCoord[0] = tex0.Tu;
            TexCoord[1] = tex0.Tv;
            TexCoord[2] = tex1.Tu;
            TexCoord[3] = tex1.Tv;
            TexCoord[4] = tex2.Tu;
            TexCoord[5] = tex2.Tv;

            if (colors != null)
            {
                SetColors(colors);
            }
        }

        public TexturedTriangle(Triangle triangle, IList<TextureCoord> texCoord, IList<int> colors = null, bool backFace = true) : base(triangle)
        {
            // A null entry in texCoord stores 0 for both its u and v; the list itself must hold at
            // least three entries.
            TexCoord[0] = texCoord[0]?.Tu ?? 0f;
            TexCoord[1] = texCoord[0]?.Tv ?? 0f;
            TexCoord[2] = texCoord[1]?.Tu ?? 0f;
            TexCoord[3] = texCoord[1]?.Tv ?? 0f;
            TexCoord[4] = texCoord[2]?.Tu ?? 0f;
            TexCoord[5] = texCoord[2]?.Tv ?? 0f;

            if (colors != null)
            {
                SetColors(colors);
            }
        }

        public TexturedTriangle(PointD p0, PointD p1, PointD p2, TextureCoord tex0, TextureCoord tex1, TextureCoord tex2, IList<int> colors = null, bool backFace = true) : base(new List<PointD>{p0, p1, p2}, backFace)
        {
            TexCoord[0] = tex0?.Tu ?? 0f;
            TexCoord[1] = tex0?.Tv ?? 0f;
            TexCoord[2] = tex1?.Tu ?? 0f;
            TexCoord[3] = tex1?.Tv ?? 0f;
            TexCoord[4] = tex2?.Tu ?? 0f;
            TexCoord[5] = tex2?.Tv ?? 0f;

            if (colors != null)
            {
                SetColors(colors);
            }
        }

        public TexturedTriangle(IList<PointD> points, IList<TextureCoord> texCoord, IList<int> colors = null, bool backFace = true) : base(points, backFace)
        {
            TexCoord[0] = texCoord[0]?.Tu ?? 0f;
            TexCoord[1] = texCoord[0]?.Tv ?? 0f;
            TexCoord[2] = texCoord[1]?.Tu ?? 0f;
            TexCoord[3] = texCoord[1]?.Tv ?? 0f;
            TexCoord[4] = texCoord[2]?.Tu ?? 0f;
            TexCoord[5] = texCoord[2]?.Tv ?? 0f;

            if (colors != null)
            {
                SetColors(colors);
            }
        }

        /// <summary>
        /// Copies the first three colors in vertex order; any further entries are ignored.
        /// </summary>
        public void SetColors(IList<int> colors)
        {
            Colors[0] = colors[0];
            Colors[1] = colors[1];
            Colors[2] = colors[2];
        }
    }

    public class ColoredTriangle : Triangle
    {
        /// <summary>
        /// Starts as three zeros and is filled by every constructor from the given colors.
        /// </summary>
        public readonly int[] Colors = new int[3];

        public ColoredTriangle(Triangle triangle, IList<int> colors) : base(triangle)
        {
            Colors[0] = colors[0];
            Colors[1] = colors[1];
            Colors[2] = colors[2];
        }

        public ColoredTriangle(Triangle triangle, int color0, int color1, int color2) : base(triangle)
        {
            Colors[0] = color0;
            Colors[1] = color1;
            Colors[2] = color2;
        }

        public ColoredTriangle(PointD p0, PointD p1, PointD p2, int color0, int color1, int color2, bool backFace = true) : base(new List<PointD>{ p0, p1, p2}, backFace)
        {
            Colors[0] = color0;
            Colors[1] = color1;
            Colors[2] = color2;
        }

        public ColoredTriangle(IList<PointD> points, IList<int> colors, bool backFace = true) : base(points, backFace)
        {
            Colors[0] = colors[0];
            Colors[1] = colors[1];
            Colors[2] = colors[2];
        }
    }

    public class TextureCoord
    {
        public float Tu { get; set; }
        public float Tv { get; set; }

        public TextureCoord(float tu, float tv)
        {
            Tu = tu;
            Tv = tv;
        }

        /// <summary>
        /// Double inputs are narrowed to float, the type both properties store.
        /// </summary>
        public TextureCoord(double tu, double tv)
        {
            Tu = (float)tu;
            Tv = (float)tv;
        }
    }
}
