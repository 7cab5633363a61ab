
namespace Sketch.Geometry
{
    public partial class ExternalGeometryView : IExternalGeometryView
    {
        private readonly GeomD _points;
        private readonly List<int> _pointColors;
        private readonly IList<Segment> _lines;
        private readonly IList<Face> _faces;
        private readonly BoundingCube _boundingCube;

        internal ExternalGeometryView( GeomD points, List<int> pointColors, IList<Segment> lines, IList<Face> faces, BoundingCube boundingCube )
        {
            _points = points;
            _pointColors = pointColors;
            _lines = lines;
            _faces = faces;
            _boundingCube = boundingCube;
        }

        public GeomD Points => _points;

        public List<int> PointColors => _pointColors;

        public IList<Segment> Lines => _lines;

        public IList<Face> Faces => _faces;

        public BoundingCube BoundingCube => _boundingCube;

        public List<Triangle> GetTriangles()
        {
            var triangles = new List<Triangle>();
            List<TextureCoord> triangleTextures = new List<TextureCoord>();
            triangleTextures.Add(new TextureCoord(0f, 0f));
            triangleTextures.Add(new TextureCoord(0f, 0f));
            triangleTextures.Add(new TextureCoord(0f, 0f));

            // Faces with exactly three points are used as they are; all others go through the
            // tessellator.
            foreach (var face in Faces)
            {
                if (face.Polygon.Count != 3)
                {
                    PointD surfaceNormal = face.Polygon.GetSurfaceNormal();

                    Func<PointD, Vec3> createVec3 = null;
                    Func<Vec3, PointD> createPoint = null;

                    // The polygon is rotated so the dominant normal axis becomes Z before
                    // tessellating, and createPoint reverses that rotation afterwards. Comparisons
                    // use signed components, so a strongly negative normal does not count as
                    // dominant.
                    if (surfaceNormal.X > surfaceNormal.Y && surfaceNormal.X > surfaceNormal.Z)
                    {
                        createVec3 = (PointD point) => new Vec3(point.X, point.Y, point.Z);
                        createPoint = (Vec3 vec) => new PointD(vec.X, vec.Y, vec.Z);
                    }

                    // This is a separate if, not else-if, so when X dominates the else branch
                    // below overwrites the X mapping with the Z mapping.
                    if (surfaceNormal.Y > surfaceNormal.X && surfaceNormal.Y > surfaceNormal.Z)
                    {
                        createVec3 = (PointD point) => new Vec3(point.Y, point.Z, point.X);
                        createPoint = (Vec3 vec) => new PointD(vec.Z, vec.X, vec.Y);
                    }
                    else
                    {
                        createVec3 = (PointD point) => new Vec3(point.Z, point.X, point.Y);
                        createPoint = (Vec3 vec) => new PointD(vec.Y, vec.Z, vec.X);
                    }

                    var tess = new Tess();
                    var contour = new ContourVertex[face.Polygon.Count];

                    for (int i = 0; i < face.Polygon.Count; i++)
                    {
                        PointD point = face.Polygon.GetPoint(i);
                        contour[i].Position = createVec3(point);
                        // Texture coordinates travel as vertex data so they survive the
                        // tessellator's re-indexing. This needs TextureCoords to have at least as
                        // many entries as the polygon has points.
                        contour[i].Data = face.TextureCoords[i];
                    }

                    tess.AddContour(contour, ContourOrientation.Original);
                    // Polygons of size 3 make Elements a flat list of three vertex indices per
                    // triangle, as read below.
                    tess.Tessellate(WindingRule.EvenOdd, ElementType.Polygons, 3, null, default);

                    for (int i = 0; i < tess.ElementCount; i++)
                    {
                        int v0 = tess.Elements[i * 3];
                        int v1 = tess.Elements[i * 3 + 1];
                        int v2 = tess.Elements[i * 3 + 2];

                        PointD p0 = createPoint(tess.Vertices[v0].Position);
                        PointD p1 = createPoint(tess.Vertices[v1].Position);
                        PointD p2 = createPoint(tess.Vertices[v2].Position);
                        // The same triangleTextures list is reused and overwritten for every
                        // triangle, so all triangles built here share one list instance.
                        triangleTextures[0] = tess.Vertices[v0].Data as TextureCoord;
                        triangleTextures[1] = tess.Vertices[v1].Data as TextureCoord;
                        triangleTextures[2] = tess.Vertices[v2].Data as TextureCoord;

                        triangles.Add(new TexturedTriangle(new Triangle(new List<PointD> { p0, p1, p2 }, false), triangleTextures, face.ColorList, true));
                    }
                }
                else
                {
                    triangles.Add(new TexturedTriangle(new Triangle(face.Polygon.GetPoints_ReadOnly(), false), face.TextureCoords, face.ColorList, true));
                }
            }

            // Order triangles
            triangles.Sort((Triangle t1, Triangle t2) => { return t1.GetMinZ().CompareTo(t2.GetMinZ()); });
            return triangles;
        }
    }
}
