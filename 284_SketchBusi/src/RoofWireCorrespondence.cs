/*
 * Links one underlay image to a roof wire frame and derives from that link a projection matrix and
 * point heights. FindCoordinateAxis picks an origin and X/Y axis correspondence points where two
 * perpendicular edges meet. RecalculateRz then turns their model lengths and image vectors into Rz
 * values and a spread (RelativeDifference), and builds ProjectedTransform only when that spread is
 * below 0.15. CalculateHeightFromRz is gated on the same spread. Separately, the count of
 * alignment (affine) points sets the mode, the tooltip step and how the affine image transform is
 * built. Perimeter points are graded by distance from the alignment points, weighted by height
 * agreement and rescaled to 0..1.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Interface.Extras;

using Sketch.Sys;
namespace Sketch.Busi
{
    /// <summary>
    /// Correspondences are mappings from the image(s) to the model.
    /// Each correspondence typically has a unique id, an image id,
    /// and a list of point correspondences. Each point correspondence
    /// has a pixel point in pixel coord, and a roofwirepoint id.
    /// </summary>
    [Serializable]
    public partial class RoofWireCorrespondence : Base
    {
        /// <summary>
        /// Shared type-id set, built once by InitTypeIDs and handed to the base constructor of
        /// every instance.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        /// <summary>
        /// 15 feet is 4572 mm, so heights here are in millimetres; GetInverseFactor uses this as
        /// the upper clamp, so height differences at or above it give a weight of 0.
        /// </summary>
        private const double heightThreshold = 4572; //15 feet

        /// <summary>
        /// RecalculateRz builds the projected transform, and CalculateHeightFromRz writes heights,
        /// only when RelativeDifference is strictly below this value.
        /// </summary>
        public const double RELATIVE_DIFF_THRESHOLD = 0.15;
        /// <summary>
        /// The number of points needed to project out the affine transformation
        /// </summary>
        public const int MIN_AFFINE_PTS = 3;

        #region Constructors

        /// <summary>
        /// Registers this type's id in the given set; InitTypeIDs calls it to fill the shared set.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            typeIDs.Add(TypeID.RoofWireCorrespondence);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }
        /// <summary>
        /// All axis ids start at 0, and RelativeDifference starts at Double.MaxValue, so every
        /// threshold check fails until RecalculateRz has run.
        /// </summary>
        public RoofWireCorrespondence(ObjectsContainer container, SktID objID)
            : base(container, TypeID.RoofWireCorrespondence, objID, _typeIDs)
        {
            // Initial setters
            ImageID = 0;
            OriginID = 0;
            XAxisID = 0;
            YAxisID = 0;
            // Transforms, Rz and the Rxy/A/B/C vectors are left unset here and are only filled by
            // the calculation methods.
            RelativeDifference = Double.MaxValue;
        }
        #endregion

        #region Public Accessors
        public long ImageID;
        public SktID OriginID;
        public SktID XAxisID;
        public SktID YAxisID;
        public double PreRotation;
        /// <summary>
        /// Starts empty; its count drives Mode, the tooltip step in GetTooltipString and which
        /// branch CalculateAffineTransformUsingAffinePts takes.
        /// </summary>
        public SktIDs AffinePointIDs = new SktIDs(Array.Empty<SktID>());
        /// <summary>
        /// Persisted z-axis vector in image space, used as C in RecalculateRz; it is overwritten
        /// there when SketchMath.RecommendC offers two or more candidates.
        /// </summary>
        public PointD ZAxis;
        /// <summary>
        /// Filled by SketchMath.FindRz; only Rz[0] feeds the transform and heights, while a second
        /// entry is used only to measure the spread.
        /// </summary>
        public DoubleEps[] Rz { get; private set; }
        /// <summary>
        /// Rxy holds the model lengths origin-to-X and origin-to-Y, A and B the image vectors to
        /// those points, and C the z vector, all with tolerance 0.000001.
        /// </summary>
        public Vec2Eps Rxy;
        public Vec2Eps A;
        public Vec2Eps B;
        public Vec2Eps C;
        //This gets or sets the relative/normalized error between rszs.
        public double RelativeDifference;
        /// <summary>
        /// Built once by CalculateProjectedTransfrom and then reused; only ClearAll or CopyFrom
        /// replace it.
        /// </summary>
        public Mat4 AffineImageTransform;
        public Mat4 ProjectedTransform;
        public Mat4 RotateScaleTransform; //This is a matrix completely centered at the origin that can be concatenated to get the Projected transform
        public Mat4 BackToOriginTransform; //This is matrix that will take a vector towards the origin so it can be transformed by the RotateScaleTransform, and the resulting pt taken back towards the center
        /// <summary>
        /// With 0 to 2 affine points the mode is Perimeter; with 3 or more (MIN_AFFINE_PTS) it is
        /// Both.
        /// </summary>
        public CorrespondenceType Mode
        {
            get
            {
                if (AffinePointIDs.Count >= MIN_AFFINE_PTS)
                {
                    return CorrespondenceType.Both;
                }
                return CorrespondenceType.Perimeter;
            }
        }

        #endregion

        #region I/O

        /// <summary>
        /// Reads the same fields in the same order as Write. RelativeDifference, Rz and the
        /// transforms are not persisted, so they keep their constructor values until RecalculateRz
        /// runs again.
        /// </summary>
        public override bool Read(InStream stream)
        {
            // Reads
            stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID, ref ImageID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_ORIGIN_ID, ref OriginID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_XAXIS_ID, ref XAxisID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_YAXIS_ID, ref YAxisID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_WIRE_FACE_POINT_IDS, AffinePointIDs);
            stream.ReadField(SketchTag.ATTR_SKT_FN_POINT, ref ZAxis);
            stream.ReadField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ROTATION, ref PreRotation);
            return base.Read(stream);
        }

        /// <summary>
        /// Field order must stay in step with Read; ZAxis is stored under the generic point tag.
        /// </summary>
        public override void Write(OutStream stream)
        {
            // Writes
            stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ID, ImageID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ORIGIN_ID, OriginID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_XAXIS_ID, XAxisID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_YAXIS_ID, YAxisID, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_WIRE_FACE_POINT_IDS, AffinePointIDs, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_POINT, ZAxis, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_UNDERLAY_IMG_ROTATION, PreRotation, false);
            base.Write(stream);
        }
        #endregion I/O


        // Copying & Fixups


        protected override bool CopyFrom(Base srcObj, Fixup<SktID> pFixup, SktIDPath pPath)
        {
            // Copies only when the source is a RoofWireCorrespondence, but always defers to the
            // base copy. Rz, Rxy/A/B/C, RotateScaleTransform and BackToOriginTransform are not
            // copied.
            RoofWireCorrespondence srcRoofWireCorrespondence = srcObj.IsA(TypeID.RoofWireCorrespondence) ? (RoofWireCorrespondence)srcObj : null;
            if (srcRoofWireCorrespondence != null)
            {
                this.ImageID = srcRoofWireCorrespondence.ImageID;
                this.OriginID = srcRoofWireCorrespondence.OriginID;
                this.XAxisID = srcRoofWireCorrespondence.XAxisID;
                this.YAxisID = srcRoofWireCorrespondence.YAxisID;
                AffinePointIDs.CopyFrom(srcRoofWireCorrespondence.AffinePointIDs);
                this.ZAxis = srcRoofWireCorrespondence.ZAxis;
                this.RelativeDifference = srcRoofWireCorrespondence.RelativeDifference;
                // Each non-null matrix goes through new Mat4, so the target gets its own instance
                // and does not share the source's.
                this.AffineImageTransform = srcRoofWireCorrespondence.AffineImageTransform == null ? null : new Mat4(srcRoofWireCorrespondence.AffineImageTransform);
                this.ProjectedTransform = srcRoofWireCorrespondence.ProjectedTransform == null ? null : new Mat4(srcRoofWireCorrespondence.ProjectedTransform);
                this._toolTipIndex = srcRoofWireCorrespondence._toolTipIndex;
                this.PreRotation = srcRoofWireCorrespondence.PreRotation;
            }
            return base.CopyFrom(srcObj, pFixup, pPath);
        }

        /// <summary>
        /// Remaps the axis ids and every affine point id when ids are renumbered; ImageID is a
        /// plain long and is not remapped.
        /// </summary>
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            fixup.FixupID(ref this.OriginID);
            fixup.FixupID(ref this.XAxisID);
            fixup.FixupID(ref this.YAxisID);
            fixup.FixupIDs(this.AffinePointIDs);
            base.FixupIDs(fixup);
        }
        #region Tooltips
        /// <summary>
        /// Position in ToolTips for cycling hints; AdvanceToolTipIndex wraps it and CopyFrom
        /// carries it across.
        /// </summary>
        int _toolTipIndex = 0;
        List<string> _toolTips;
        /// <summary>
        /// Built lazily on first use, always holding the same three localized hints.
        /// </summary>
        private List<string> ToolTips
        {
            get
            {
                if (_toolTips == null)
                {
                    _toolTips = new List<string>() { 
                    RC.GetStr("TIP_INFO_SLOPE_FINDER_ADJUST_INDEPENDENT_ROOF"), 
                    RC.GetStr("TIP_INFO_SLOPE_FINDER_SET_INDIVIDUAL_SLOPE"),
                    RC.GetStr("TIP_INFO_SLOPE_FINDER_SET_SLOPES")
                };
                }
                return _toolTips;
            }
        }
        /// <summary>
        /// With 0, 1 or 2 affine points, returns the single matching step prompt with index 0. With
        /// 3 or more and no ProjectedTransform, returns the set-slopes prompt. Otherwise it returns
        /// the three-entry list and the stored index. For example, 3 points and a null
        /// ProjectedTransform give just the set-slopes hint.
        /// </summary>
        public List<string> GetTooltipString(bool isSelectOp, out int currentIndex)
        {
            String tooltipStringId = null;

            //If you are performaing the first step, your options are to:
            // Specify an edge, set the affine transform data, set the Projection matrix,
            switch (this.AffinePointIDs.Count)
            {
                case 0:
                    tooltipStringId = "TIP_INFO_SLOPE_FINDER_ALIGN_FIRST_POINT";
                    break;
                case 1:
                    tooltipStringId = "TIP_INFO_SLOPE_FINDER_ALIGN_SECOND_POINT";
                    break;
                case 2:
                    tooltipStringId = "TIP_INFO_SLOPE_FINDER_ALIGN_THIRD_POINT";
                    break;
            }
            // Only reachable with 3 or more affine points, since the switch sets an id for counts
            // 0 to 2.
            if (tooltipStringId == null && this.ProjectedTransform == null)
            {
                tooltipStringId = "TIP_INFO_SLOPE_FINDER_SET_SLOPES";
            }
            if (tooltipStringId != null)
            {
                currentIndex = 0;
                return new List<string>(new[] { RC.GetStr(tooltipStringId) });
            }

            //Otherwise, track the current tooltip index
            currentIndex = this._toolTipIndex;
            return this.ToolTips;
        }
        /// <summary>
        /// Wraps modulo the list size of 3, so index 2 advances to 0.
        /// </summary>
        public void AdvanceToolTipIndex()
        {
            this._toolTipIndex++;
            this._toolTipIndex = this._toolTipIndex % this.ToolTips.Count;
        }

        #endregion Tooltips



        #region Methodss
        /// <summary>
        /// True only in Both mode, for an Edge line whose XY direction is within 10 of ±90 from the
        /// face orientation and which is itself at a right angle to vertical (horizontal). Null
        /// inputs, Perimeter mode and other line types all give false.
        /// </summary>
        public bool IsActive(LineSeg line, RoofWireLineType LineType, RoofWireFace face)
        {
            if (face == null || line == null || Mode == CorrespondenceType.Perimeter)
            {
                return false;
            }

            if (LineType == RoofWireLineType.Edge)
            {
                //Check that the angle difference is 90 degrees
                PointD vecXYline = line.GetVectorXY();
                double angleDiff = vecXYline.SubtractAngle(face.Orientation);
                if (angleDiff.EQ(90, 10) || angleDiff.EQ(-90, 10))
                {
                    //Check that the angle difference with the pitch line is 90 degrees.
                    if(line.GetVector().IsRightAngleTo(new PointD(0, 0, 1)))
                    {
                        return true;
                    }                    
                }
            }
            return false;
        }

        public bool IsActive(CorrespondenceType ty, double grade)
        {
            return IsHandleTypeActive(ty) && IsGradeActive(grade);
        }
        /// <summary>
        /// Alignment handles are always active and handles of the current mode are active; in Both
        /// mode every type is, so in Perimeter mode only Perimeter and Alignment pass.
        /// </summary>
        public bool IsHandleTypeActive(CorrespondenceType ty)
        {
            if (ty == this.Mode || ty == CorrespondenceType.Alignment)
            {
                return true;
            }
            if (Mode == CorrespondenceType.Both)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Negative grades are inactive; UpdatePerimeterGradeState gives -10 to points lying on the
        /// alignment line, which then rescale to below zero.
        /// </summary>
        public bool IsGradeActive(double grade)
        {
            if (grade < 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the origin and the X and Y axis points from two perpendicular edges meeting at a point.
        /// </summary>
        /// <param name="roofWireFrame"></param>
        public bool FindCoordinateAxis(RoofWireFrame roofWireFrame)
        {
            // Without a frame, and when no suitable corner is found, the existing axis ids are
            // left untouched.
            if (roofWireFrame == null)
            {
                return false;
            }
            //Get the nearest line to the 0, 360 degrees off the selected edge
            foreach (RoofWirePoint geoPt in roofWireFrame.ChildrenOfType<RoofWirePoint>())
            {
                // Checks every pair of edge lines meeting at this wire point; the first
                // perpendicular pair whose shared point and two far ends all have correspondence
                // points for this correspondence wins.
                RoofWireLines nearbyLines = roofWireFrame.GetRoofWireLines(geoPt.ID).GetLinesByType(RoofWireLineType.Edge);
                if (nearbyLines.Count > 1)
                {
                    for (int i = 0; i < nearbyLines.Count; i++)
                    {
                        for (int j = i + 1; j < nearbyLines.Count; j++)
                        {
                            LineSeg l1 = nearbyLines[i].GetLine();
                            LineSeg l2 = nearbyLines[j].GetLine();
                            PointD a = l1.GetVectorXY();
                            PointD b = l2.GetVectorXY();
                            if (a.IsRightAngleTo(b))
                            {
                                // Takes the end of each line that is not the shared corner; the
                                // doubled semicolon on the next line is harmless.
                                SktID idOne = nearbyLines[i].Pt0Id == geoPt.ID ? nearbyLines[i].Pt1Id : nearbyLines[i].Pt0Id;
                                SktID idTwo = nearbyLines[j].Pt0Id == geoPt.ID ? nearbyLines[j].Pt1Id : nearbyLines[j].Pt0Id; ;

                                RoofWireCorrespondencePoint ptOne = roofWireFrame.GetCorrespondencePoint(geoPt.ID, this.ID);
                                RoofWireCorrespondencePoint ptTwo = roofWireFrame.GetCorrespondencePoint(idOne, this.ID);
                                RoofWireCorrespondencePoint ptThree = roofWireFrame.GetCorrespondencePoint(idTwo, this.ID);

                                if (ptOne != null && ptTwo != null && ptThree != null)
                                {
                                    // The stored ids are correspondence point ids, not wire point
                                    // ids, which is what RecalculateRz looks up.
                                    this.OriginID = ptOne.ID;
                                    PointD axisOne = ptTwo.PointXY - ptOne.PointXY;
                                    PointD axisTwo = ptThree.PointXY - ptOne.PointXY;
                                    // Orders the axes by the sign of the XY cross product. For
                                    // example, axisOne (1,0) and axisTwo (0,1) give 1, so ptTwo
                                    // becomes X; swapping them gives -1, and the assignments swap
                                    // too.
                                    double cross = PointD.CrossProductXY(axisOne, axisTwo);
                                    if (cross >= 0)
                                    {
                                        this.XAxisID = ptTwo.ID;
                                        this.YAxisID = ptThree.ID;
                                    }
                                    else
                                    {
                                        this.XAxisID = ptThree.ID;
                                        this.YAxisID = ptTwo.ID;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        public double RecalculateRz(RoofWireFrame frame)
        {
            // NaN is never below the threshold, so a failed calculation stores NaN and skips the
            // projected transform.
            RelativeDifference = RecalculateRz(frame, this.ZAxis);
            if(RelativeDifference < RELATIVE_DIFF_THRESHOLD)
            {
                this.CalculateProjectedTransfrom(frame);
            }
            return RelativeDifference;
        }

        /// <summary>
        /// Returns NaN when any axis id is invalid or its point is missing. In the missing-point
        /// case it re-runs FindCoordinateAxis so that a later call can succeed.
        /// </summary>
        public double RecalculateRz(RoofWireFrame frame, PointD zAxisRealVec)
        {
            //Z Axis is parallel to the Z axis relative to the pitch.
            if (!this.OriginID.IsValid() || !this.XAxisID.IsValid() || !this.YAxisID.IsValid())
            {
                return double.NaN;
            }
            RoofWireCorrespondencePoint origin = frame.GetCorrespondencePoint(this.OriginID);
            RoofWireCorrespondencePoint xAxis = frame.GetCorrespondencePoint(this.XAxisID);
            RoofWireCorrespondencePoint yAxis = frame.GetCorrespondencePoint(this.YAxisID);
            if (origin == null || xAxis == null || yAxis == null)
            {
                FindCoordinateAxis(frame);
                return double.NaN;
            }
            // A point whose parent is not a RoofWirePoint is treated as sitting at the model
            // origin.
            PointD originPos = origin.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)origin.Parent).PointXY : PointD.Origin;
            PointD xAxisPos = xAxis.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)xAxis.Parent).PointXY : PointD.Origin;
            PointD yAxisPos = yAxis.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)yAxis.Parent).PointXY : PointD.Origin;
            // R3 and R4 are model-space lengths from the origin to the X and Y axis points, paired
            // below with the image-space vectors A and B.
            double R3 = xAxisPos.Distance(originPos);
            double R4 = yAxisPos.Distance(originPos);

            // Must be set before TryGetProjectedTransformFromRotateScale, which multiplies it with
            // RotateScaleTransform.
            this.BackToOriginTransform = SketchMath.GetRotateTranslateBackToOrigin(originPos, xAxisPos);

            this.Rxy = new Vec2Eps(R3, R4, 0.000001);
            this.A = new Vec2Eps(xAxis.OriginalPointXY - origin.OriginalPointXY, 0.000001);
            this.B = new Vec2Eps(yAxis.OriginalPointXY - origin.OriginalPointXY, 0.000001);
            this.C = new Vec2Eps(zAxisRealVec, 0.000001);

            // When at least two candidates come back, any in quadrant 4 or higher is negated. The
            // candidate with the greater Y then becomes ZAxis and C; if the first is not greater,
            // the second is used.
            List<PointD> options = SketchMath.RecommendC(this.Rxy, this.A, this.B);
            if (options.Count > 1)
            {
                PointD whichOne = options[0];
                PointD whichTwo = options[1];

                if (whichOne.Quadrant() >= 4)
                {
                    whichOne = -whichOne;
                }
                if (whichTwo.Quadrant() >= 4)
                {
                    whichTwo = -whichTwo;
                }
                ZAxis = whichOne.Y.GT(whichTwo.Y) ? whichOne : whichTwo;
                this.C = new Vec2Eps(this.ZAxis, 0.000001);
            }


            // A fresh matrix is passed to FindRz for it to fill, so results from an earlier run
            // are not reused.
            this.RotateScaleTransform = new Mat4();
            this.Rz = SketchMath.FindRz(this.Rxy, this.A, this.B, this.C, this.RotateScaleTransform);
            //The RotateScaleTransform should be accurate here.
            DoubleEps value = this.Rz[0].Abs();
            double err = value.ErrorRelative;
            if (this.Rz.Length > 1)
            {
                DoubleEps value2 = this.Rz[1].Abs();
                double max = Math.Max(value.v, value2.v);
                double min = Math.Min(value.v, value2.v);
                err = (max - min) / max;
            }
            return err;
        }

        /// <summary>
        /// This will try to calculate the Ax and Ay scale factors and the offsets. The Rz must be set before this will work;
        /// </summary>
        public void CalculateProjectedTransfrom(RoofWireFrame frame)
        {
            // Stops when Rz is missing, zero, NaN or infinite; in that case ProjectedTransform
            // keeps whatever value it had.
            if (this.Rz == null || this.Rz[0].v.EQ0() || double.IsNaN(Rz[0].v) || double.IsInfinity(Rz[0].v))
            {
                return;
            }
            // The z vector is divided by Rz[0] so that one unit of height maps to newC in the
            // image; this is used only by the fallback matrix below.
            Vec2Eps newC = this.C / this.Rz[0];

            // The affine transform is computed only when none is cached; an invalid or null result
            // aborts without touching ProjectedTransform.
            if (AffineImageTransform == null)
            {
                AffineImageTransform = CalculateAffineTransformUsingAffinePts(frame);
                if (AffineImageTransform != null && !Mat4.IsMat4Valid(AffineImageTransform))
                {
                    AffineImageTransform = null;
                }

                if (AffineImageTransform == null)
                {
                    return;
                }
            }

            // Prefers the rotate-scale route; the matrix below is built only when that route is
            // unavailable.
            if (this.TryGetProjectedTransformFromRotateScale(frame))
            {
                return;
            }

            // The fallback uses the affine 2x2 block for X and Y, newC as the Z column, 0 for ZZ
            // so the depth is dropped, and the affine offsets as the translation.
            ProjectedTransform = new Mat4();
            ProjectedTransform[0, 0] = AffineImageTransform[0, 0]; //XX
            ProjectedTransform[1, 0] = AffineImageTransform[1, 0]; //YX
            ProjectedTransform[0, 1] = AffineImageTransform[0, 1]; //XY
            ProjectedTransform[1, 1] = AffineImageTransform[1, 1]; //YY
            ProjectedTransform[0, 2] = newC.X.v;//ZX
            ProjectedTransform[1, 2] = newC.Y.v;//ZY
            ProjectedTransform[2, 2] = 0;//ZZ
            ProjectedTransform[0, 3] = AffineImageTransform[0, 3];//XO
            ProjectedTransform[1, 3] = AffineImageTransform[1, 3];//YO

        }

        /// <summary>
        /// Returns false when RotateScaleTransform is missing or invalid, the origin id is invalid,
        /// the origin point is missing, or its parent is not a RoofWirePoint.
        /// </summary>
        public bool TryGetProjectedTransformFromRotateScale(RoofWireFrame frame)
        {
            if (this.RotateScaleTransform == null || !Mat4.IsMat4Valid(RotateScaleTransform))
            {
                return false;
            }
            if (!this.OriginID.IsValid())
            {
                return false;
            }
            RoofWireCorrespondencePoint origin = frame.GetCorrespondencePoint(this.OriginID);
            if (origin == null)
            {
                return false;
            }
            RoofWirePoint originOfModel = null;
            if (origin.Parent.IsA(TypeID.RoofWirePoint))
            {
                originOfModel = (RoofWirePoint)origin.Parent;
            }
            if (originOfModel == null)
            {
                return false;
            }

            //translate the upper left corner to the origin;
            PointD ul = originOfModel.PointXY;
            PointD originImage = origin.PointXY;

            this.ProjectedTransform = new Mat4();
            // The product of RotateScaleTransform and BackToOriginTransform is then shifted so
            // that the model origin lands on its image point. For example, if the rotated origin
            // falls at (5,3) and the image origin is at (105,53), the shift is (100,50).
            Mat4.Multiply(this.RotateScaleTransform, this.BackToOriginTransform, ProjectedTransform);
            PointD rotatedUL = ProjectedTransform.Transform(ul);
            PointD diff = originImage - rotatedUL;
            ProjectedTransform.TranslateXY(diff);

            return true;

        }

        /// <summary>
        /// With no pre-rotation and no affine points the result is null. If any looked-up point is
        /// missing, ClearAll resets this correspondence and the partial result built so far is
        /// returned.
        /// </summary>
        public Mat4 CalculateAffineTransformUsingAffinePts(RoofWireFrame frame)
        {
            Mat4 result = null;
            // A non-zero pre-rotation first rotates the model about its origin wire point:
            // translate to zero, rotate, then translate back.
            if (PreRotation.EQ0() == false && this.OriginID.IsValid())
            {
                RoofWireCorrespondencePoint originPoint = frame.GetCorrespondencePoint(OriginID);
                if (originPoint == null)
                {
                    ClearAll();
                    return result;
                }
                PointD aroundRotation = originPoint.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)originPoint.Parent).PointXY : PointD.Origin;

                result = new Mat4();
                result.Translate(-aroundRotation);
                result.RotateXY(Angle.ToTurnDegrees(PreRotation));
                result.Translate(aroundRotation);
            }

            // With one affine point, a translation is added that moves the (possibly rotated)
            // model point onto its image point.
            if (this.AffinePointIDs.Count == 1)
            {
                RoofWireCorrespondencePoint affinePt = frame.GetCorrespondencePoint(AffinePointIDs[0]);
                if (affinePt == null)
                {
                    ClearAll();
                    return result;
                }
                PointD affinePtInPitch = affinePt.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)affinePt.Parent).PointXY : PointD.Origin;
                if (result != null)
                {
                    affinePtInPitch = result.Transform(affinePtInPitch);
                }

                PointD diffFromPitchToImg = affinePt.PointXY - affinePtInPitch;
                if (result == null)
                {
                    result = new Mat4();
                }
                result.Translate(diffFromPitchToImg);
            }
            // With two affine points, the transform is fitted from the two pairs alone, and any
            // pre-rotation built above is discarded.
            if (this.AffinePointIDs.Count == 2)
            {
                RoofWireCorrespondencePoint A = frame.GetCorrespondencePoint(AffinePointIDs[0]);
                RoofWireCorrespondencePoint B = frame.GetCorrespondencePoint(AffinePointIDs[1]);
                if (A == null || B == null)
                {
                    ClearAll();
                    return result;
                }
                PointD ptA = A.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)A.Parent).PointXY : PointD.Origin;
                PointD ptB = B.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)B.Parent).PointXY : PointD.Origin;
                result = SketchMath.FindAffineTransform(ptA, ptB, A.PointXY, B.PointXY);
                return result;
            }

            // With three or more affine points, only the first three are used and the pre-rotation
            // is again discarded.
            if (this.AffinePointIDs.Count > 2)
            {
                RoofWireCorrespondencePoint A = frame.GetCorrespondencePoint(AffinePointIDs[0]);
                RoofWireCorrespondencePoint B = frame.GetCorrespondencePoint(AffinePointIDs[1]);
                RoofWireCorrespondencePoint C = frame.GetCorrespondencePoint(AffinePointIDs[2]);
                if (A == null || B == null || C == null)
                {
                    ClearAll();
                    return result;
                }
                PointD ptA = A.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)A.Parent).PointXY : PointD.Origin;
                PointD ptB = B.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)B.Parent).PointXY : PointD.Origin;
                PointD ptC = C.Parent.IsA(TypeID.RoofWirePoint) ? ((RoofWirePoint)C.Parent).PointXY : PointD.Origin;
                result = SketchMath.FindAffineTransform(ptA, ptB, ptC, A.PointXY, B.PointXY, C.PointXY);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Requires an accepted spread, a point and Rz. The point's image displacement from its
        /// original position is projected onto C, divided by the length of C and scaled by Rz[0].
        /// Returns false without touching the height otherwise.
        /// </summary>
        public bool CalculateHeightFromRz(RoofWireCorrespondencePoint pt)
        {
            if (this.RelativeDifference < RELATIVE_DIFF_THRESHOLD && pt != null && this.Rz != null)
            {
                PointD ptXY = pt.PointXY - pt.OriginalPointXY;
                DoubleEps ptC = Vec2Eps.ProjectAontoBMagnitude(new Vec2Eps(ptXY), this.C);
                pt.Height= ptC / this.C.Magnitude * this.Rz[0];
                return true;
            }
            return false;
            
        }

        /// <summary>
        /// Resets the axis ids, affine points, vectors and cached transforms. ImageID,
        /// RotateScaleTransform and BackToOriginTransform are kept, and Rz becomes a one-element
        /// array rather than null.
        /// </summary>
        public void ClearAll()
        {
            this.OriginID = 0; this.XAxisID = 0; this.YAxisID = 0; this.AffinePointIDs.Clear();
            this.ZAxis = PointD.Origin; this.PreRotation = 0; this.Rxy = new Vec2Eps(); this.A = new Vec2Eps(); this.B = new Vec2Eps(); this.C = new Vec2Eps();
            // Double.MaxValue blocks CalculateHeightFromRz and the projected transform until
            // RecalculateRz succeeds again.
            this.RelativeDifference = Double.MaxValue;
            this.AffineImageTransform = null; this.ProjectedTransform = null; this.Rz = new DoubleEps[1];
        }
        #endregion

        /// <summary>
        /// Draws one correspondence handle at a world point, carrying the grade and the behind flag
        /// that the edit handle uses when displayed.
        /// </summary>
        public static void DrawCorrespondencePoint(DisplayParams dp, RoofWireFrame rwf, PointD worldPt, SKT_EH_TYPE_ID ehType, double grade, bool behind)
        {
            StateVariables sv = rwf.Manager.StateVars;
            EditHandle edit_handle = new EditHandle(ehType, worldPt, TypeID.RoofWireCorrespondencePoint, null, WALL_BREAK_SEG.WALL_SEG_NONE, sv);
            edit_handle._grade = grade;
            edit_handle._behind = behind;
            edit_handle.Display(dp, false);
        }

        /// <summary>
        /// Points in AffinePointIDs are marked Alignment. Any point still labelled None becomes
        /// Perimeter if IsGoodPerimeter holds, or SlopeSetting otherwise. Labels other than None
        /// are left as they are, and grades are recomputed at the end.
        /// </summary>
        public void UpdateCorrespondencePointLabels(RoofWireFrame roofWireFrame)
        {
            foreach (RoofWireCorrespondencePoint point in roofWireFrame.GetCorrespondencePoints(this.ID))
            {
                foreach (SktID selectedPointID in AffinePointIDs)
                {
                    if (point.ID == selectedPointID)
                    {
                        point.CorrespondenceType = CorrespondenceType.Alignment;
                        break;
                    }
                }
                if (point.CorrespondenceType == CorrespondenceType.None && point.IsGoodPerimeter(roofWireFrame))
                {
                    point.CorrespondenceType = CorrespondenceType.Perimeter;
                }
                else if (point.CorrespondenceType == CorrespondenceType.None)
                {
                    point.CorrespondenceType = CorrespondenceType.SlopeSetting;
                }
            }
            UpdatePerimeterGrade(roofWireFrame, ID);
        }

        /// <summary>
        /// Non-perimeter points get grade 1.0 and perimeter points refresh their heights. Affine
        /// points are then removed from the perimeter set, and the number of affine points found
        /// picks the grading rule.
        /// </summary>
        public static void UpdatePerimeterGrade(RoofWireFrame roofWireFrame, SktID correspondenceID)
        {
            RoofWireCorrespondencePoints pts = roofWireFrame.GetCorrespondencePoints(correspondenceID);
            //Update all perimeter points;
            RoofWireCorrespondencePoints perimeterPts = new RoofWireCorrespondencePoints();
            foreach (RoofWireCorrespondencePoint point in pts)
            {
                if (point.CorrespondenceType == CorrespondenceType.Perimeter)
                {
                    perimeterPts.Add(point);
                }
                else
                {
                    point.grade = 1.0;
                }
            }

            foreach (RoofWireCorrespondencePoint perimPt in perimeterPts)
            {
                perimPt.UpdateHeights(roofWireFrame);

            }
            RoofWireCorrespondence correspondence = roofWireFrame.GetCorrespondence(correspondenceID);
            // Without the correspondence, perimeter grades keep their previous values; only the
            // non-perimeter grades and heights above were updated.
            if (correspondence == null || correspondence.AffinePointIDs == null)
            {
                return;
            }
            RoofWireCorrespondencePoints perimI = new RoofWireCorrespondencePoints();
            //Update all affine points;
            foreach (SktID id in correspondence.AffinePointIDs)
            {
                RoofWireCorrespondencePoint p = roofWireFrame.GetCorrespondencePoint(id);
                if (p != null)
                {
                    perimI.Add(p);
                    perimeterPts.Remove(p);
                }
            }

            // No alignment points gives every perimeter point grade 10; one point grades by
            // distance from it; two or more grade by distance from the line through the first two.
            switch (perimI.Count)
            {
                case 0:
                    ResetPerimeterGradeState(roofWireFrame, perimeterPts);
                    break;
                case 1:
                    UpdatePerimeterGradeState(roofWireFrame, perimeterPts, perimI, false);
                    break;
                default:
                    UpdatePerimeterGradeState(roofWireFrame, perimeterPts, perimI, true);
                    break;
            }
        }

        /// <summary>
        /// A fixed grade of 10 keeps every perimeter point active, since IsGradeActive only rejects
        /// negative grades.
        /// </summary>
        private static void ResetPerimeterGradeState(RoofWireFrame roofWireFrame, RoofWireCorrespondencePoints pts)
        {
            foreach (RoofWireCorrespondencePoint pt in pts)
            {
                pt.grade = 10;
            }
        }

        ///<summary>
        ///Grades each point by its distance from the alignment point(s), weighted by how closely its heights match theirs.
        ///</summary>
        private static void UpdatePerimeterGradeState(RoofWireFrame roofWireFrame, RoofWireCorrespondencePoints pts, RoofWireCorrespondencePoints tpts, bool morethan1)
        {
            PointD fp = tpts[0].GetPositionOfWirePoint(roofWireFrame);
            LineSeg line;
            List<double> avheights;
            if (morethan1)
            {
                PointD sp = tpts[1].GetPositionOfWirePoint(roofWireFrame);
                line = new LineSeg(fp, sp);
                // Heights shared by both alignment points are preferred; Combine falls back to all
                // their heights if none are shared.
                avheights = Combine(tpts[0].GetHeights(), tpts[1].GetHeights());
            }
            else
            {
                line = LineSeg.Empty;
                avheights = tpts[0].GetHeights();
            }

            double maxdist = 0;
            double mindist = Double.PositiveInfinity;
            foreach (RoofWireCorrespondencePoint pt in pts)
            {
                PointD p = pt.GetPositionOfWirePoint(roofWireFrame);

                double dist;
                if (morethan1)
                {
                    dist = line.DistanceXY(p);
                    // Points within 0.01 of the alignment line get -10, so they are left out of
                    // min/max and stay negative after rescaling.
                    if (dist < 0.01)
                    {
                        dist = -10;
                    }
                }
                else
                {
                    dist = p.Distance2D(fp);
                }
                if (dist >= 0)
                {
                    // The weight falls linearly with the closest height gap: a gap of 0 gives 1,
                    // 2286 gives 0.5, and 4572 or more gives 0, so a height mismatch pulls the
                    // grade towards 0.
                    double factor = GetInverseFactor(
                        Math.Abs(
                            GetSmallestHeightDifference(pt.GetHeights(), avheights)),
                        0, heightThreshold);
                    dist *= factor;
                    maxdist = Math.Max(maxdist, dist);
                    mindist = Math.Min(mindist, dist);
                }
                pt.grade = dist;
            }
            // If no point had a non-negative distance, mindist stays infinite and UpdateLastStep
            // leaves the raw grades unchanged.
            UpdateLastStep(pts, mindist, maxdist);
        }

        /// <summary>
        /// Returns the items of b that also occur in a, keeping any duplicates from b; if there are
        /// none, returns a followed by b.
        /// </summary>
        private static List<double> Combine(List<double> a, List<double> b)
        {
            List<double> result = new List<double>();
            foreach (var item in b)
            {
                if (a.Contains(item))
                {
                    result.Add(item);
                }
            }
            if (result.Count > 0)
            {
                return result;
            }
            List<double> blah = new List<double>(a);
            blah.AddRange(b);
            return blah;
        }

        /// <summary>
        /// Smallest absolute difference over all height pairs; for example, target {3000} and
        /// alignment {1000, 2500} give 500. An empty list gives 0, which means full weight.
        /// </summary>
        private static double GetSmallestHeightDifference(List<double> target, List<double> alignment)
        {
            if (target.Count == 0 || alignment.Count == 0)
            {
                return 0;
            }
            double recommendedHeight = double.PositiveInfinity;
            foreach (double h in alignment)
            {
                foreach (double g in target)
                {
                    double diff = Math.Abs(g - h);
                    recommendedHeight = Math.Min(recommendedHeight, diff);
                }
            }
            return recommendedHeight;
        }


        /// <summary>
        /// Linear falloff from 1 at minclamp to 0 at maxclamp, clamped outside that range.
        /// </summary>
        private static double GetInverseFactor(double value, double minclamp, double maxclamp)
        {
            if (value <= minclamp)
            {
                return 1;
            }
            else if (value >= maxclamp)
            {
                return 0;
            }
            else
            {
                double range = maxclamp - minclamp;
                double npos = (value - minclamp) / range;
                return 1 - npos;
            }
            
        }

        /// <summary>
        /// Maps graded distances to 0..1; for example, 2, 6 and 10 become 0, 0.5 and 1. A zero
        /// range, such as a single point or all-equal distances, leaves grades unchanged.
        /// </summary>
        private static void UpdateLastStep(RoofWireCorrespondencePoints pts, double mindist, double maxdist)
        {
            double maxRange = maxdist - mindist;
            if (maxRange <= 0)
            {
                return;
            }
            foreach (RoofWireCorrespondencePoint pt in pts)
            {
                pt.grade = (pt.grade - mindist) / maxRange;
            }
        }
    }
}
