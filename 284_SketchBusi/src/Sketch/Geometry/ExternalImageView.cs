/*
 * Carries an image only as thumbnail bytes. Every geometry member is null, the bounding cube is
 * empty, and no triangles are produced, so renderers must check for null before using points,
 * lines or faces.
 */
namespace Sketch.Geometry
{
    /// <summary>
    /// Represents an image to display in an external geometry.
    /// </summary>
    public class ExternalImageView : IExternalGeometryView
    {
        private readonly byte[] _imageData;

        internal ExternalImageView(byte[] imageData)
        {
            _imageData = imageData;
        }

        public GeomD Points => null;

        public List<int> PointColors => null;

        public IList<Segment> Lines => null;

        public IList<Face> Faces => null;

        public BoundingCube BoundingCube => BoundingCube.Empty;

        public ThumbnailData Thumbnail(bool transparent)
        {
            return new ThumbnailData(_imageData, 0);
        }
        public List<Triangle> GetTriangles()
        {
            return new List<Triangle>();
        }
    }
}
