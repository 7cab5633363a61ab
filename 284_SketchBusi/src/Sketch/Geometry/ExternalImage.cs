/*
 * Wraps raw image bytes as an external geometry with no points, lines or faces and a single
 * rendering mode. The constructor is private, so Import is the only way to create one, and the
 * file name serves as the unique ID. Views built from it give the bytes back only as a thumbnail.
 */
using Sketch.Data.Res;
using System.Runtime.CompilerServices;

namespace Sketch.Geometry
{
    /// <summary>
    /// Represents an external image geometry.
    /// </summary>
    public class ExternalImage : IExternalGeometry
    {
        public static readonly string RENDERING_MODE_DEFAULT = "Default";

        private readonly byte[] _imageData;
        private readonly BoundingCube _boundingCube;
        private readonly string _uniqueID;

        private ExternalImage(string uniqueID, byte[] imageData)
        {
            _uniqueID = uniqueID;
            _imageData = imageData;
        }

        public string UniqueID => _uniqueID;
        public int NumPoints => 0;
        public int NumLines => 0;
        public int NumFaces => 0;
        public BoundingCube BoundingCube => _boundingCube;

        /// <summary>
        /// renderingMode is ignored; a fresh view over the same bytes is returned on each call.
        /// </summary>
        public IExternalGeometryView GetView(string renderingMode)
        {
            return new ExternalImageView(_imageData);
        }

        /// <summary>
        /// Builds a new array on each call, so callers may change it freely.
        /// </summary>
        public string[] RenderingModes()
        {
            return new string[] { RENDERING_MODE_DEFAULT };
        }

        internal static ExternalGeometryImportData Import(string uniqueID, byte[] imageData)
        {
            return new ExternalGeometryImportData(new ExternalImage(uniqueID, imageData));
        }
    }
}
