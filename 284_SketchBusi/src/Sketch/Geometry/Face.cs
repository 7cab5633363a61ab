namespace Sketch.Geometry
{
    /// <summary>
    /// Represents a face of an ExternalGeometry.
    /// </summary>
    public class Face
    {
        public Polygon Polygon { get; private set; }
        public int Color { get; private set; }
        public List<TextureCoord> TextureCoords { get; private set; }
        public List<PointD> Normals { get; private set; }

        public int[] ColorArray => new int[] { Color, Color, Color };
        public IList<int> ColorList => new List<int>(ColorArray);

        public Face(Polygon polygon, int color, List<TextureCoord> texCoords, List<PointD> normals)
        {
            Polygon = polygon;
            Color = color;
            TextureCoords = texCoords;
            Normals = normals;

            // A neutral (0,0) coordinate is added per point so that index-based access in
            // tessellation never runs past the end.
            if (texCoords == null || texCoords.Count == 0)
            {
                TextureCoords = new List<TextureCoord>();
                for (int i = 0; i < polygon.Count; i++)
                {
                    TextureCoords.Add(new TextureCoord(0f, 0f));
                }
            }

            // If no normals are given, the flat surface normal is repeated once per point. An
            // empty list passed in is filled in place.
            if (normals == null || normals.Count == 0)
            {
                if (normals == null)
                {
                    Normals = new List<PointD>();
                }

                PointD normal = polygon.GetSurfaceNormal();
                foreach (PointD point in polygon.GetPoints_ReadOnly())
                {
                    Normals.Add(normal);
                }
            }
        }

        /// <summary>
        /// Gets the intersection of an input segment with the face plane, and inform if it intersects inside it.
        /// </summary>
        /// <param name="from">The origin of the segment.</param>
        /// <param name="to">The destination of the segment.</param>
        /// <param name="intersectionPoint">The calculate intersection with the plane.</param>
        /// <returns>True if the segment intersects with the plane inside the face polygon.
        /// False if it doesn't or intersects outside it.</returns>
        public bool GetIntersectionWithRay(PointD from, PointD to, out PointD intersectionPoint)
        {
            intersectionPoint = new PointD();
            // The face is split into triangles and tested one by one, since an intersection is
            // only inside the face if it falls in one of them.
            IList<Triangle> polys = new TrianglesSet(new List<Polygon> { Polygon }, 0, SktID.None, null).Polygons;
            PointD auxPoint = new PointD();

            foreach (Triangle poly in polys)
            {
                // The direction is to - from, so the result is intersected with the whole line
                // through both points, not just the segment between them.
                poly.GetLinePlaneIntersection(from, to - from, ref auxPoint);
                if (poly.PointInsideTriangle(auxPoint))
                {
                    intersectionPoint = auxPoint;
                    return true;
                }
            }

            return false;
        }

        public LineSegs GetSegments()
        {
            return Polygon.GetSides();
        }

        public void Transform(Mat4 affineTransform)
        {
            Polygon.Transform(affineTransform); 
        }
    }
}
