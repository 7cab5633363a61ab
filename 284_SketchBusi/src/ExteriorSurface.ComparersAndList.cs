using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
namespace Sketch.Busi {
    /// <summary>
    /// This class represents an exterior wall
    /// </summary>
    public partial class ExteriorSurface : Dimensioned, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable {
        #region ImageInspection Debug    
        private partial class ImageInspectionStats : IDumpableObject {
            public string DumpPoints() {
                string txt = $"[Face =" + FacePolygon.DumpPoints();
                if (ImagePolygon != null) {
                    txt += "Image =" + ImagePolygon.DumpPoints();
                }

                if (ProjectedFacePolygon != null) {
                    txt += "ProjFace =" + ProjectedFacePolygon.DumpPoints();
                }

                txt += "]";
                return txt;
            }

            /// <summary>
            /// Scores each candidate as NormalDot times the average of the intersection area and
            /// the fill ratio (intersection over face area), so a head-on view that covers the face
            /// ranks highest. The result is reversed, which sorts the highest score first.
            /// </summary>
            public static int CompareByFillAndAngle(ImageInspectionStats a, ImageInspectionStats b) {
                // A zero face area gives a fill of infinity or NaN. A NaN score sorts as less than
                // every number.
                var imageFillA = a.AreaProjection_Intersection / a.AreaProjection_Face;
                var valueA = a.NormalDot * (0.5 * a.AreaProjection_Intersection + 0.5 * imageFillA);
                var imageFillB = b.AreaProjection_Intersection / b.AreaProjection_Face;
                var valueB = b.NormalDot * (0.5 * b.AreaProjection_Intersection + 0.5 * imageFillB);
                return valueB.CompareTo(valueA);//descending order
            }
            /// <summary>
            /// Tie-break chain for ordering candidates. Each key is compared only if all the keys
            /// before it are equal.
            /// </summary>
            public static int CompareForNameList_V2(ImageInspectionStats a,ImageInspectionStats b) {
                //First Try classic Distance filtering approach to exclude huge Z values
                var distThresholdCompareVal_A = a.CameraIntersectionWithPlaneOBB.Z.CompareTo(DistanceThreshold);
                var distThresholdCompareVal_B = b.CameraIntersectionWithPlaneOBB.Z.CompareTo(DistanceThreshold);
                var distanceResultCompareVal_B_A=distThresholdCompareVal_A.CompareTo(distThresholdCompareVal_B);
                if (distanceResultCompareVal_B_A!=0) {
                    return distanceResultCompareVal_B_A;
                }

                // Angles are grouped into buckets of width AngleTestInterval, and smaller buckets
                // come first. For example, with an interval of 10, angles of 3 and 9 tie, while 12
                // sorts after both.
                var angleFloorA = Math.Floor(a.NormalAngleDegrees / AngleTestInterval);
                var angleFloorB = Math.Floor(b.NormalAngleDegrees / AngleTestInterval);
                var angleResultCompareVal_B_A= angleFloorA.CompareTo(angleFloorB);
                if (angleResultCompareVal_B_A!=0) {
                    return angleResultCompareVal_B_A;
                }

                // Math.Log of a zero Z gives negative infinity, and a negative Z gives NaN. Both
                // still reach the floor and compare steps below.
                var logZA = Math.Log(a.CameraIntersectionWithPlaneOBB.Z, 2);//turn z value to log value to turn it it integer
                var logZB = Math.Log(b.CameraIntersectionWithPlaneOBB.Z, 2);//turn z value to log value to turn it it integer
                var logFloorA = Math.Floor(logZA);//use integer the logs base 2 values
                var logFloorB = Math.Floor(logZB);//comapre integer the logs base 2 values
                // B is compared against A here, so within a distance doubling band the larger band
                // sorts first. For example, Z=5 falls in band 2 and Z=9 in band 3, so Z=9 comes
                // first.
                var logFloorBCompVal = logFloorB.CompareTo(logFloorA);//compare 2^0, 2^1, 2^2, 2^3 scale
                if (logFloorBCompVal!=0) {
                    return logFloorBCompVal;
                }

                // Y is grouped into steps of 3 by rounding. For example, 4 becomes 1 and 5 becomes
                // 2. The higher group sorts first.
                var normalA_Y = Math.Round(a.CameraIntersectionWithPlaneOBB.Y / 3);
                var normalB_Y = Math.Round(b.CameraIntersectionWithPlaneOBB.Y / 3);
                var normalResultCompareVal_B_A= normalB_Y.CompareTo(normalA_Y);
                if (normalResultCompareVal_B_A!=0) {
                    return normalResultCompareVal_B_A;
                }

                // The last tie-break is ascending X, so two candidates compare equal only when
                // every key matches.
                var finalCompareVal_B_A=a.CameraIntersectionWithPlaneOBB.X.CompareTo(b.CameraIntersectionWithPlaneOBB.X);
                return finalCompareVal_B_A;
            }              
        }
        #endregion ImageInspection Debug
        #region Edit Modes
        /// <summary>
        /// The numeric values are fixed explicitly, so changing them changes the meaning of any
        /// stored or compared edit mode.
        /// </summary>
        public enum ExtSurfEditOpType {
            PlaceOntoSketch = 0,
            MoveFullSurface = 1,
            MoveVertex = 2,
            ExtentsMoveSingleEdgeWidth = 3,
            ExtentsMoveSingleEdgeHeight = 4,
            Break = 5,
            ManualEditingPreBreak = 6,
            ManualEditingBreak = 7,
            ManualEditingPreVertexBreak = 8,
            ManualEditingVertex = 9,
            BaseHeightChange = 10,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            eMultiMoveSingleSide,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            eRegroup,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            eMultiChangeBaseHeight,
            // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
            eKeyIn,
            // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
            MOVE_OPENING,
            MOVE_WALL,
            MOVE_MANUAL_EDIT_VERTEX,
            MOVE_MANUAL_EDIT_SEGMENT,
            RESHAPE_ALL,
            PLACE_PLINTH,
            MOVE_VERTEX_AND_CONNECTING,
            _MOVE_UPPER_VERTEX,
            ORTHO_DIAGONAL_VTX_CHANGE,
            ADD_OPENING,
            MOVE_OPENING_COPY,
        }
        #endregion Edit Modes
    }

    public class ExteriorSurfaces : List<ExteriorSurface> {
        public ExteriorSurfaces() {
        }

        public ExteriorSurfaces(int capasity) : base(capasity) {
        }

        public ExteriorSurfaces(IEnumerable<ExteriorSurface> collection) : base(collection) {
        }
    }
}
