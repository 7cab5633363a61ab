/*
 * Holds a thumbnail image as bytes together with the scale from geometry units to pixels; both are
 * set once in the constructor and only read afterwards.
 */
namespace Sketch.Geometry
{
    public class ThumbnailData
    {
        private readonly byte[] _image;
        private double _geometryUnitsToPixel;
        
        public ThumbnailData(byte[] image, double geometryUnitsToPixel)
        {
            _image = image;
            _geometryUnitsToPixel = geometryUnitsToPixel;
        }

        public byte[] Image
        {
            get
            {
                return _image;
            }

        }

        public double GeometryUnitsToPixel
        {
            get
            {
                return _geometryUnitsToPixel;
            }

        }
    }
}
