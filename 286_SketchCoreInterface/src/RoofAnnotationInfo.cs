/*
 * Holds annotation totals for a single roof. AddFace stores each face ID once and adds its area to
 * AreaTotal, and SquaresTotal and GetAreaWaste are derived from that sum. The length and count
 * totals are plain values set by callers.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public class RoofAnnotationInfo : IAnnotationGroup
    {
        public double[] Bounds;

        public SktID RoofID { get; set; }
        public double AreaTotal { get; private set; }
        public double AverageSlope { get; set; }
        public double PredominateSlope { get; set; }
        public double RidgeLengthTotal { get; set; }
        public double HipLengthTotal { get; set; }
        public double PerimeterTotal { get; set; }
        public double EaveTotal { get; set; }
        public double RakeTotal { get; set; }
        public double FlashTotal { get; set; }
        public double StepFlashTotal { get; set; }
        public double ParapetTotal { get; set; }
        public double ValleyTotal { get; set; }
        public double CorniceStrip { get; set; }
        public int CorniceReturns { get; set; }
        public int FaceTotal { get; set; }
        public double RainGutterTotal { get; set; }

        public double SquaresTotal
        {
            get { return AreaTotal / 100d; }
        }

        public override bool AddFace(SktFaceID faceID, string faceName, double area, double squares, double slope, double[] boundsIn)
        {
            bool isNewFace = false;
            // A repeated face ID leaves both Faces and AreaTotal unchanged and returns false, so a
            // face's area is never counted twice.
            if (!Faces.ContainsKey(faceID))
            {
                Faces.Add(faceID, new RoofAnnotationFaceInfo(faceID, faceName, area, squares, slope, boundsIn));
                AreaTotal += area;
                isNewFace = true;
            }

            return isNewFace;
        }

        public double GetAreaWaste(double wastePercent)
        {
            // The waste is a fraction of the area, e.g. 1500 with 0.15 gives 1500 + 225 = 1725. A
            // zero or negative total gets no waste added.
            if (AreaTotal > 0)
            {
                return AreaTotal + AreaTotal * wastePercent;
            }
            else return AreaTotal;
        }
    }
}
