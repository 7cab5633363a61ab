/*
 * Holds a list of triangles for rendering, and every change to the list calls
 * InvalidateGeometry(true). It can be built from triangles directly, from polygons triangulated
 * with one color or one color per polygon, or from a bounding cube. GetVertices flattens the list
 * into per-vertex arrays, three vertices per triangle, and widens caller-supplied bounds. The
 * static helpers put texture coordinates on bounding-cube triangles and pick outline segments,
 * returned as vertex index pairs in the same three-per-triangle layout.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Geometry
{
    public class TrianglesSet : RenderableGeometry
    {
        public List<Triangle> Polygons => _polygons;
        private List<Triangle> _polygons = new List<Triangle>();

        /// <summary>
        /// Records which triangle first contributed a segment, plus a running segment counter taken
        /// across all triangles.
        /// </summary>
        public class IdTriangleIdSegment
        {
            public int idTriangle = -1;
            public int idSegment = -1;

            public IdTriangleIdSegment(int idxTri, int idxSegment)
            {
                this.idTriangle = idxTri;
                this.idSegment = idxSegment;
            }
        }

        public TrianglesSet(List<Triangle> triangles, SktID sktId, string name)
            : base(sktId, name)
        {
            Update(triangles);
        }
        public TrianglesSet(List<Polygon> polygons, int color, SktID sktId, string name)
            : base(sktId, name)
        {
            foreach (var polygon in polygons)
            {
                // Each polygon is triangulated, and every resulting triangle gets the same color
                // on all three vertices.
                var triangles = Triangle.GetTrianglesFromPolygon(polygon, true);
                foreach (var triangle in triangles)
                {
                    _polygons.Add(new ColoredTriangle(triangle, color,color,color));
                }
            }
            InvalidateGeometry(true);
        }
        public TrianglesSet(List<Polygon> polygons, List<int> colors, SktID sktId, string name)
            : base(sktId, name)
        {
            // Colors are matched to polygons by position: the nth polygon's triangles take the nth
            // color.
            using (var enumerator = colors.GetEnumerator())
            {
                foreach (var polygon in polygons)
                {
                    enumerator.MoveNext();
                    int c = enumerator.Current;
                    var triangles = Triangle.GetTrianglesFromPolygon(polygon, true);
                    foreach (var triangle in triangles)
                    {
                        _polygons.Add(new ColoredTriangle(triangle, c, c, c));
                    }
                }
            }
            InvalidateGeometry(true);
        }
        public TrianglesSet(BoundingCube cube, int color, SktID sktId, string name)
            : this(cube.GetPolygons(), color, sktId, name)
        {
        }

        /// <summary>
        /// A null list is ignored and the current triangles stay. Otherwise the caller's list is
        /// stored as is, not copied, so a later Clear also empties it.
        /// </summary>
        public void Update(List<Triangle> polygons)
        {
            if (polygons == null)
                return;
            _polygons = polygons;
            InvalidateGeometry(true);
        }
        public void Clear()
        {
            _polygons.Clear();
            InvalidateGeometry(true);
        }

        public static List<Triangle> AddtextureCoordsToBoundingCube(List<Triangle> boundingCubeTriangles, BoundingCube boundingCube)
        {
            List<Triangle> triangles = new List<Triangle>();
            foreach (var boundingCubeTriangle in boundingCubeTriangles)
            {
                List<TextureCoord> texCoords = new List<TextureCoord>();
                List<int> colors = new List<int>();
                for (int pointIndex = 0; pointIndex < 3; pointIndex++)
                {
                    PointD point = boundingCubeTriangle.Points[pointIndex];
                    // Texture coordinates come from exact comparison with the cube's low X and low
                    // Y. For example, a vertex at (LoX, HiY) gets (0, 1), and any other X or Y
                    // value gets 1.
                    float u = point.X == boundingCube.LoX ? 0.0f : 1.0f;
                    float v = point.Y == boundingCube.LoY ? 0.0f : 1.0f;

                    colors.Add(Color.GetColorFromArgb(255, Convert.ToByte(u * 255), Convert.ToByte(v * 255), 128));
                    texCoords.Add(new TextureCoord(u, v));
                }

                triangles.Add(new TexturedTriangle(boundingCubeTriangle, texCoords, null, true));
            }

            return triangles;
        }

        public void GetVertices(out PointD[] points, out int[] colors, out float[] texCoords, ref PointD minXYZ,
                                ref PointD maxXYZ)
        {
            // Arrays are sized before the empty check, so an empty set returns zero-length arrays
            // and leaves the bounds unchanged. For example, 4 triangles give 12 points, 12 colors
            // and 24 texture floats.
            uint verticesCount = Convert.ToUInt32(_polygons.Count * 3);
            texCoords = new float[verticesCount * 2];
            points = new PointD[verticesCount];
            colors = new int[verticesCount];
            if (_polygons.Count == 0)
                return;
            // Bounds start from the caller's values, so repeated calls can grow one box across
            // several sets.
            double minX = minXYZ.X;
            double minY = minXYZ.Y;
            double minZ = minXYZ.Z;
            double maxX = maxXYZ.X;
            double maxY = maxXYZ.Y;
            double maxZ = maxXYZ.Z;
            // The first triangle decides the layout for the whole list. Colored sets fill colors
            // and leave texCoords zero; textured sets do the reverse.
            if (_polygons[0] is ColoredTriangle)
            {
                int index = 0;
                foreach (var polygon in _polygons)
                {
                    var polyPrism = polygon as ColoredTriangle;
                    for (uint i = 0; i < 3; i++)
                    {
                        points[(index * 3) + i] = polyPrism.Points[(int)i];
                        minX = Math.Min(minX, polyPrism.Points[(int)i].X);
                        minY = Math.Min(minY, polyPrism.Points[(int)i].Y);
                        minZ = Math.Min(minZ, polyPrism.Points[(int)i].Z);
                        maxX = Math.Max(maxX, polyPrism.Points[(int)i].X);
                        maxY = Math.Max(maxY, polyPrism.Points[(int)i].Y);
                        maxZ = Math.Max(maxZ, polyPrism.Points[(int)i].Z);
                    }
                    for (uint i = 0; i < 3; i++)
                    {
                        colors[(index * 3) + i] = polyPrism.Colors[(int)i];
                    }
                    ++index;
                }
            }
            else if (_polygons[0] is TexturedTriangle)
            {
                int index = 0;
                foreach (var polygon in _polygons)
                {
                    var polyPrism = polygon as TexturedTriangle;
                    for (uint i = 0; i < 3; i++)
                    {
                        points[(index * 3) + i] = polyPrism.Points[(int)i];
                        minX = Math.Min(minX, polyPrism.Points[(int)i].X);
                        minY = Math.Min(minY, polyPrism.Points[(int)i].Y);
                        minZ = Math.Min(minZ, polyPrism.Points[(int)i].Z);
                        maxX = Math.Max(maxX, polyPrism.Points[(int)i].X);
                        maxY = Math.Max(maxY, polyPrism.Points[(int)i].Y);
                        maxZ = Math.Max(maxZ, polyPrism.Points[(int)i].Z);
                    }

                    // Each textured triangle supplies six floats, a u,v pair per vertex, at offset
                    // index × 6.
                    for (uint i = 0; i < 6; i++)
                    {
                        texCoords[(index * 6) + i] = polyPrism.TexCoord[(int)i];
                    }
                    ++index;
                }
            }
            minXYZ = new PointD(minX, minY,minZ);
            maxXYZ = new PointD(maxX,maxY,maxZ);
        }
        /// <summary>
        /// Finds segments to draw as outlines. A segment is dropped when a later triangle shares
        /// it, in either direction, and the two normals are equal or opposite. Segments used only
        /// once remain. Each remaining segment becomes two vertex indices of the form triangle × 3
        /// + corner, matching the GetVertices layout.
        /// </summary>
        public static List<uint> CalculateAdjacentSegmentsIndicesOutsideAngleRange(List<Triangle> triangles, double minAngleRadians)
        {
            Dictionary<LineSeg, IdTriangleIdSegment> map = new Dictionary<LineSeg, IdTriangleIdSegment>();
            int currentTriangleIndex = 0;
            int currentLineSegIndex = 0;
            double cosMinAngle = Math.Cos(minAngleRadians);

            foreach (var triangle in triangles)
            {
                var segments = triangle.GetSegments();
                foreach (var segment in segments)
                {
                    var copySeg = new LineSeg(segment.P1, segment.P0);
                    IdTriangleIdSegment idTriangleIdSegment;
                    // Looking up the reversed copy as well matches a shared edge that neighbouring
                    // triangles traverse in opposite directions.
                    if (map.TryGetValue(segment, out idTriangleIdSegment) || map.TryGetValue(copySeg, out idTriangleIdSegment))
                    {
                        var currentTriangleNormal = triangles[currentTriangleIndex].Normal;
                        var neighborTriangleNormal =triangles[idTriangleIdSegment.idTriangle].Normal;
                        if (currentTriangleNormal.IsEqualOrOpposite(neighborTriangleNormal))
                        {
                            double dot = neighborTriangleNormal.DotProduct(currentTriangleNormal);
                            if (currentTriangleNormal.IsEqualOrOpposite(neighborTriangleNormal) ||
                                (dot < cosMinAngle))
                            {
                                // Both orientations are removed, so the shared edge is gone
                                // whichever direction was stored.
                                map.Remove(segment);
                                map.Remove(copySeg);
                            }
                        }
                    }
                    else if(!map.TryGetValue(copySeg,out idTriangleIdSegment))
                    {
                        map[segment] = new IdTriangleIdSegment(currentTriangleIndex, currentLineSegIndex);
                    }
                    ++currentLineSegIndex;
                }
                ++currentTriangleIndex;
            }
            var indices = new List<uint>();
            foreach (var segment in map.Keys)
            {
                IdTriangleIdSegment idTriangleIdSegment = map[segment];
                int indexP0 = -1;
                int indexP1 = -1;
                for (int i = 0; i < 3 && indexP0 == -1;i++)
                {
                    // Corner indices are found by comparing the segment's endpoints with the
                    // stored triangle's points, so the pair refers to that first triangle's
                    // vertices.
                    if (triangles[idTriangleIdSegment.idTriangle].Points[i] == segment.P0)
                    {
                        indexP0 = idTriangleIdSegment.idTriangle * 3 + i;
                    }
                }
                for (int i = 0; i < 3 && indexP1 == -1; i++)
                {
                    if (triangles[idTriangleIdSegment.idTriangle].Points[i] == segment.P1)
                    {
                        indexP1 = idTriangleIdSegment.idTriangle * 3 + i;
                    }
                }
                indices.Add((uint)indexP0);
                indices.Add((uint)indexP1);
            }
            return indices;
        }
    }
}
