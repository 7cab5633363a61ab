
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
                    // Sketch.Sys's ear-clipping tessellator (TessInfo) turns the face, in its own
                    // plane, into triangles of the face's own corners: three points per triangle.
                    var tess = new TessInfo();
                    tess.Tesselate(face.Polygon, face.Polygon.GetSurfaceNormal());

                    for (int i = 0; i < tess.TriangleCount; i++)
                    {
                        PointD p0 = tess.GetPoint(i * 3);
                        PointD p1 = tess.GetPoint(i * 3 + 1);
                        PointD p2 = tess.GetPoint(i * 3 + 2);
                        // Each corner takes the texture coordinate of the face corner it came from.
                        // This needs TextureCoords to have at least as many entries as the polygon
                        // has points. The same triangleTextures list is reused and overwritten for
                        // every triangle, so all triangles built here share one list instance.
                        triangleTextures[0] = face.TextureCoords[NearestCorner(face.Polygon, p0)];
                        triangleTextures[1] = face.TextureCoords[NearestCorner(face.Polygon, p1)];
                        triangleTextures[2] = face.TextureCoords[NearestCorner(face.Polygon, p2)];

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

        /// <summary>The index of the polygon corner nearest to pt (the tessellator moves corners only by rounding).</summary>
        private static int NearestCorner(Polygon polygon, PointD pt)
        {
            int nearest = 0;
            double best = double.MaxValue;
            for (int i = 0; i < polygon.Count; i++)
            {
                double d = polygon.GetPoint(i).Distance(pt);
                if (d < best)
                {
                    best = d;
                    nearest = i;
                }
            }
            return nearest;
        }
    }
}
