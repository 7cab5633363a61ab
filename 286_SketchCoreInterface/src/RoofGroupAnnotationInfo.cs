/*
 * Holds totals for a group of roofs, with the member roofs kept in a dictionary sorted by SktID.
 * The group sums the areas of faces added directly to it through AddFace. SquaresTotal is derived
 * from that sum, and the Roofs entries are filled by callers.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public class RoofGroupAnnotationInfo : IAnnotationGroup
    {
        public double[] Bounds;
        public double BiggestDimension;
        public bool MainStructure;

        public long GroupID { get; set; }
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
            // Area over 100 gives squares, e.g. 850 gives 8.5.
            get { return AreaTotal / 100d; }
        }

        /// <summary>
        /// Because the dictionary is sorted, GetRoofIDs returns IDs in the order SktID compares
        /// them.
        /// </summary>
        public SortedDictionary<SktID, RoofAnnotationInfo> Roofs
        {
            get;
            private set;
        }

        public RoofGroupAnnotationInfo()
        {
            this.Roofs = new SortedDictionary<SktID, RoofAnnotationInfo>();
        }

        /// <summary>
        /// Returns a new array of the current keys, so later changes to Roofs do not alter an array
        /// already returned.
        /// </summary>
        public SktID[] GetRoofIDs()
        {
            return this.Roofs.Keys.ToArray();
        }

        public override bool AddFace(SktFaceID faceID, string faceName, double area, double squares, double slope, double[] boundsIn)
        {
            bool isNewFace = false;
            // A duplicate face ID is ignored and false is returned, so AreaTotal counts each face
            // once.
            if (!Faces.ContainsKey(faceID))
            {
                Faces.Add(faceID, new RoofAnnotationFaceInfo(faceID, faceName, area, squares, slope, boundsIn));
                this.AreaTotal += area;
                isNewFace = true;
            }
            return isNewFace;
        }
    }
}
