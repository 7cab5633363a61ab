/*
 * Collects the roof faces of one level and keeps their running area total. It also groups roofs
 * into roof groups, keyed by group ID. AddFace stores each face ID once and adds its area to
 * AreaTotal, and SquaresTotal and GetAreaWaste are derived from that sum. Roof groups are created
 * the first time they are asked for and are kept in ascending key order; key 0 belongs to the
 * main-structure group. The other totals are plain values set by callers.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// A collection of all roofs in a single level, with a bunch of other information
    /// that's needed for the smart dimension annotation
    /// </summary>
    public class LevelRoofAnnotationInfo : IAnnotationGroup
    {
        public double[] Bounds;

        public string LevelName { get; set; }
        public SktID LevelID { get; set; }
        public long LevelGroupID { get; set; }
        public int DocumentIdx { get; set; }
        public long DocumentGroupID { get; set; }
        public SktID StructureID { get; set; }
        /// <summary>
        /// Only AddFace changes this, so it is the sum of the areas of distinct faces added so far.
        /// </summary>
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
        public bool IsWireframeRoof { get; set; }

        public SortedDictionary<long, RoofGroupAnnotationInfo> RoofGroups
        {
            get;
            private set;
        }

        public RoofGroupAnnotationInfo GetRoofGroupByGrpId(SktID roofGroupID)
        {
            RoofGroupAnnotationInfo rgai;

            // The SktID is cast to long to serve as the key. A missing group is created and
            // stored, so later calls with the same ID return the same instance.
            if (!this.RoofGroups.TryGetValue((long)roofGroupID, out rgai))
            {
                rgai = new RoofGroupAnnotationInfo { GroupID = (long)roofGroupID };
                this.RoofGroups.Add((long)roofGroupID, rgai);
            }
            return rgai;
        }

        public RoofGroupAnnotationInfo GetRoofGroupForMainStructure()
        {
            RoofGroupAnnotationInfo rgai;

            // Key 0 is the main-structure slot. The group created here keeps its default GroupID
            // of 0, and GetRoofGroupByGrpId with ID 0 returns this same entry.
            if (!this.RoofGroups.TryGetValue(0, out rgai))
            {
                rgai = new RoofGroupAnnotationInfo();
                this.RoofGroups.Add(0, rgai);
            }

            return rgai;
        }

        public LevelRoofAnnotationInfo()
        {
            this.RoofGroups = new SortedDictionary<long, RoofGroupAnnotationInfo>();
        }

        public double SquaresTotal
        {
            // Divides area by 100 to give squares, e.g. an AreaTotal of 2500 gives 25.
            get { return AreaTotal / 100d; }
        }

        public override bool AddFace(SktFaceID faceID, string faceName, double area, double squares, double slope, double[] boundsIn)
        {
            bool isNewFace = false;
            // A face ID that is already present is ignored: its area is not added again and the
            // method returns false.
            if (!base.Faces.ContainsKey(faceID))
            {
                base.Faces.Add(faceID, new RoofAnnotationFaceInfo(faceID, faceName, area, squares, slope, boundsIn));
                this.AreaTotal += area;
                isNewFace = true;
            }

            return isNewFace;
        }

        public double GetAreaWaste(double wastePercent)
        {
            // wastePercent is applied as a fraction, e.g. an AreaTotal of 2000 with 0.10 gives
            // 2200. A zero or negative total is returned unchanged.
            if (this.AreaTotal > 0)
            {
                return AreaTotal + AreaTotal * wastePercent;
            }
            else return AreaTotal;
        }
    }
}
