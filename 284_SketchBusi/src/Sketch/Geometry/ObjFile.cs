using Sketch.Data.Res;

namespace Sketch.Geometry
{
    /// <summary>
    /// Represents the native OBJ file format as an External Geometry.
    /// More information about the OBJ file format: https://en.wikipedia.org/wiki/Wavefront_.obj_file
    /// </summary>
    public class ObjFile : IExternalGeometry
    {
        public static readonly string RENDERING_MODE_DEFAULT = RS.RENDER_MODE_DEFAULT;
        public static readonly string RENDERING_MODE_WIREFRAME = RS.RENDER_MODE_WIREFRAME;

        private readonly string _uniqueID;
        private readonly List<Segment> _lines;
        private readonly List<Face> _faces;
        private readonly BoundingCube _boundingCube;
        private readonly Material _material;

        public int NumPoints => 0;
        public int NumLines => _lines.Count;
        public int NumFaces => _faces.Count;
        public BoundingCube BoundingCube => _boundingCube;
        public string UniqueID => _uniqueID;
        public Material Material => _material;

        /// <summary>
        /// Made by ObjFileImporter; the bounding cube spans the points of the lines and faces, and
        /// material is the textured material of the file, if any.
        /// </summary>
        internal ObjFile(string uniqueID, List<Segment> lines, List<Face> faces, BoundingCube boundingCube, Material material)
        {
            _uniqueID = uniqueID;
            _lines = lines;
            _faces = faces;
            _boundingCube = boundingCube;
            _material = material;
        }

        private static readonly string[] _renderingModes = new string[] { RENDERING_MODE_DEFAULT, RENDERING_MODE_WIREFRAME };

        public string[] RenderingModes()
        {
            return _renderingModes;
        }

        public IExternalGeometryView GetView(string renderingMode)
        {
            ExternalGeometryView externalView = null;

            if (renderingMode == RENDERING_MODE_DEFAULT)
            {
                // Faces are passed by reference, so later changes to the file's faces show in this
                // view.
                externalView = new ExternalGeometryView(null, null, _lines, _faces, _boundingCube);
            }
            else if (renderingMode == RENDERING_MODE_WIREFRAME)
            {
                List<Segment> allLines = new List<Segment>(_lines);

                foreach (Face f in _faces)
                {
                    // Add a line between each consecutive points on the shape
                    PointD previous = f.Polygon.P0;
                    // Builds a closed outline: n points give n-1 segments here plus the closing
                    // one below, so a triangle yields 3 segments.
                    for (int i = 1; i < f.Polygon.Count; i++)
                    {
                        PointD current = f.Polygon[i];
                        allLines.Add(new Segment(new LineSeg(previous, current), f.Color));
                        previous = current;
                    }

                    // Last line that connects the last point with P0
                    allLines.Add(new Segment(new LineSeg(previous, f.Polygon.P0), f.Color));
                }

                // The wireframe view has no faces, so GetTriangles on it would enumerate null.
                externalView = new ExternalGeometryView(null, null, allLines, null, _boundingCube);
            }

            return externalView;
        }
    }
}
