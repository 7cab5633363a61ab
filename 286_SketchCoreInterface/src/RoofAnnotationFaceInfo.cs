using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public class RoofAnnotationFaceInfo
    {
        public RoofAnnotationFaceInfo(SktFaceID faceID, string face, double area, double squares, double slope, double[] bounds)
        {
            this.FaceID = faceID;
            this.Face = face;
            // The area and the squares are stored as given, with no check that they agree.
            this.Area = area;
            this.Squares = squares;
            this.Slope = slope;
            this.Bounds = bounds;
        }

        public SktFaceID FaceID
        {
            get;
            private set;
        }
        public string Face { get; private set; }
        public double Area { get; private set; }
        public double Squares { get; private set; }
        public double Slope { get; private set; }

        //TRUE bounds - overall billBoards of pixels that are part of a specific face or annotation, non-transformed and non-corrected for aspect ratio
        public double[] Bounds { get; private set; }
    }
}
