/*
 * Handles property edits, containment queries, edit handles and roof-wire holes for a sector,
 * which is a kind of Room. SetProperty first offers a property to the readings and flooring
 * handlers, then to its own switch, and finally to SetPropertyDimensioned. Each case raises local
 * booleans, which are ORed into the caller's updateFlags only when no error occurred. The sector
 * keeps IDs of its containing group, wall, wall surface, exterior surface, roof face and wire
 * face. SetFieldsFromObject writes these IDs, and IsContainedBy, GetContainGroup and
 * ProjectToCorrectHeight read them. Setup runs InitializeFromItemDef, then ReInit from the item
 * definition, then the dimension ReInit, which rescales about an anchor and applies
 * reference-object defaults.
 */
using Sketch;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.Interface.Extras;
using Sketch.Data.Res;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public partial class Sector : Room, ICanMarkReplace
    {
        /// <summary>
        /// Returns a Result that callers check with IsError. The early RC_BAD_ARGUMENT returns skip
        /// the update-flag merge entirely, so a rejected value leaves updateFlags untouched.
        /// </summary>
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            Result rc = new Result();
            // The readings handler runs first and writes into rc. Its return value only decides
            // whether the local switch runs.
            bool bHandled = SetPropertyForReadings(prop, ref updateFlags, dependentProps, rc);

            bool bUpdateArea = false;
            bool bUpdateLF = false;
            bool bUpdateAW = false;
            bool bUpdateForSlope = false;


            // SetPropertyFlooring is the left operand, so it always runs and always assigns
            // bUpdateArea and bUpdateLF through its out parameters. The switch runs only when
            // neither handler claimed the property.
            if (!SetPropertyFlooring(prop, out bUpdateArea, out bUpdateLF) && !bHandled)
            {
                switch (prop.ID)
                {
                    case PropID.EquipmentType:
                        break;

                    case PropID.COLOR:
                        // Sets the reference fill color directly. A later TEXTUREID change
                        // overwrites it.
                        _refAreaColor = (int)prop.Value;
                        break;

                    case PropID.TEXTUREID:
                        _refAreaTextureID = (int)prop.Value;
                        // The color is recomputed from the new texture, so any color set earlier
                        // through COLOR is replaced.
                        _refAreaColor = DefaultFillColorIfNoTexture(DrawingProps.SECTOR_SURFACE, _refAreaTextureID);
                        // Drops the cached render list so the next draw rebuilds it with the new
                        // texture. The material cases below do this for the same reason.
                        RenderListClear();
                        break;

                    case PropID.RenderMaterialSurface:
                        _renderMaterialSurface = (SktMaterialInfo)prop.Value;
                        RenderListClear();
                        break;

                    case PropID.RenderMaterialSectorChimney:
                        _renderMaterialChimney = (SktMaterialInfo)prop.Value;
                        RenderListClear();
                        break;

                    case PropID.RenderMaterialSectorChimneyCap:
                        _renderMaterialChimneyCap = (SktMaterialInfo)prop.Value;
                        RenderListClear();
                        break;

                    case PropID.DISPLAYLAYER:
                        // The display layer is stored as the sector's SortOrder.
                        this.SortOrder = (int)prop.Value;
                        break;

                    case PropID.IsHole:
                        // Reference objects are rejected before any state changes. The braced
                        // block below runs only for ordinary sectors.
                        if (IsRefObject) // not allowed for Reference Objects!
                            return new Result(ResultCodes.RC_BAD_ARGUMENT);
                        {
                            bool bVal = (bool)prop.Value;
                            SetHole(bVal);
                            // Turning the hole on also makes it a flooring hole. Turning it off
                            // leaves the flooring-hole state as it was.
                            if (bVal)
                            {
                                SetFlooringHole(true);
                            }
                        }
                        // A hole change is the one non-slope case that also requests a SLOPE
                        // update.
                        bUpdateArea = bUpdateLF = bUpdateAW = bUpdateForSlope = true;
                        break;

                    case PropID.IsFlooringHole:
                        SetFlooringHole((bool)prop.Value);
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.RemoveAreaBehind:
                        _excludeAreaBehind = (bool)prop.Value;
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.RemoveLinearBehind:
                        _excludeLinearBehind = (bool)prop.Value;
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.RemoveLinearBehindCeiling:
                        _excludeLinearBehindCeiling = (bool)prop.Value;
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.RemoveFloorBehind:
                        // As with IsHole, true forces a flooring hole, while false clears only
                        // _excludeFloorBehind.
                        bool bDeleting = (bool)prop.Value;
                        _excludeFloorBehind = bDeleting;
                        if (bDeleting == true)
                        {
                            SetFlooringHole(true);
                        }
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.RemoveCeilingAbove:
                        _excludeCeilingAbove = (bool)prop.Value;
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.IsSloped:
                        // True replaces any existing slope with 1/12 (about 0.0833). False calls
                        // ResetSlope.
                        if ((bool)prop.Value)
                            _slope = 1.0 / 12.0;
                        else
                            ResetSlope();
                        RenderListClear();
                        bUpdateArea = bUpdateLF = bUpdateAW = bUpdateForSlope = true;
                        break;

                    case PropID.SectorSlope:
                        double slopeTemp = (double)prop.Value;
                        // Metric input is first converted with SysCore.DegreesToSlope and then
                        // divided by 1524. Imperial input is divided directly, so an input of 3
                        // gives 3 / 1524, about 0.00197.
                        if (GetIsMetric())
                        {
                            _slope = SysCore.DegreesToSlope(slopeTemp) / 1524.0;
                        }
                        else
                        {
                            _slope = slopeTemp / 1524.0;
                        }
                        RenderListClear();
                        bUpdateArea = bUpdateLF = bUpdateAW = bUpdateForSlope = true;
                        break;

                    case PropID.AutoStretch:
                        if (IsRefObject) // not allowed for Reference Objects!
                            return new Result(ResultCodes.RC_BAD_ARGUMENT);

                        AutoStretch = (bool)prop.Value;
                        // Attached objects have their flags refreshed right after the change, so
                        // they follow the new AutoStretch value.
                        UpdateAttachedFlags();
                        break;

                    case PropID.BaseHeight:
                        double baseHeight = (double)prop.Value;
                        // Only reference objects accept a base height. The allowed range is 0 up
                        // to DimDefs.MaxRefObjBase, and anything outside it returns a localized
                        // error.
                        if (!IsRefObject)
                            return new Result(ResultCodes.RC_BAD_ARGUMENT);
                        if (baseHeight < 0 || (baseHeight > DimDefs.MaxRefObjBase && IsRefObject))
                            return new Result(ResultCodes.RC_BAD_ARGUMENT, RC.GetStr("SKT_RESULT_SECTOR_BAD_DIST_FLOOR"));
                        BaseHeight = baseHeight;
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.FloorAbove:
                        // The incoming value is a RELATION_TO_LEVEL, and only ABOVE sets
                        // FloorAbove.
                        RELATION_TO_LEVEL prevVal = (RELATION_TO_LEVEL)prop.Value;
                        bool prevAbove = FloorAbove;
                        FloorAbove = (prevVal == RELATION_TO_LEVEL.ABOVE);
                        // When the side changes, the base height keeps its magnitude but flips
                        // sign: 300 becomes -300. When the side is unchanged, the value stays as
                        // it is.
                        if (prevAbove != FloorAbove)
                            _baseHeight = -_baseHeight;
                        RenderListClear();
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.Height:
                        double height = (double)prop.Value;
                        if (!IsRefObject)
                            return new Result(ResultCodes.RC_BAD_ARGUMENT);
                        // The bounds are inclusive. A height exactly equal to MinRefObjHeight or
                        // MaxRefObjHeight is accepted.
                        if (height < DimDefs.MinRefObjHeight || height > DimDefs.MaxRefObjHeight)
                            return new Result(ResultCodes.RC_BAD_ARGUMENT, RC.GetStr("SKT_RESULT_BAD_OBJECT_HEIGHT"));
                        Height = height;
                        bUpdateArea = bUpdateLF = bUpdateAW = true;
                        break;

                    case PropID.EquipmentDays:
                        EquipmentDays = (double)prop.Value;
                        break;

                    case PropID.EquipmentName:
                        // The equipment name is stored in PIElementType, which GetEditHandleInfos
                        // also reads to detect inspection mode.
                        PIElementType = (string)prop.Value;
                        break;

                    default:
                        // Any property not listed above goes to SetPropertyDimensioned, and its
                        // result becomes the returned rc.
                        rc = SetPropertyDimensioned(prop, ref updateFlags, dependentProps);
                        break;
                }
            }

            // The flags are ORed in, so bits the caller already set are kept.
            if (!rc.IsError())
            {
                if (bUpdateArea) updateFlags |= UpdateType.FLOORING;
                if (bUpdateLF) updateFlags |= UpdateType.ELEMENTS;
                if (bUpdateAW) updateFlags |= UpdateType.FACE_SECTIONS;
                if (bUpdateForSlope) updateFlags |= UpdateType.SLOPE;
            }

            return rc;
        }

        /// <summary>
        /// Offers variable names when only defaults are requested, when called as a buddy, or when
        /// the point hits the sector in plan (PlanSelect returns non-zero). Imperial units add SF,
        /// SY, SQ, CY, CF and LF, while metric adds M2 and LM. When it returns false, the list is
        /// left untouched.
        /// </summary>
        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
        {
            if (defaultsOnly ||
                 PlanSelect(dp, pt, null) != 0
                || buddy
                )
            {
                variables.Add(CreateVariableRef(FormatLongVarName("FLR_RPL")));
                variables.Add(CreateVariableRef(FormatLongVarName("FLR_RMV")));

                if (!GetIsMetric())
                {
                    variables.Add(CreateVariableRef(FormatLongVarName("SF")));
                    variables.Add(CreateVariableRef(FormatLongVarName("SY")));
                    variables.Add(CreateVariableRef(FormatLongVarName("SQ")));
                    variables.Add(CreateVariableRef(FormatLongVarName("CY")));
                    variables.Add(CreateVariableRef(FormatLongVarName("CF")));
                }
                else
                {
                    variables.Add(CreateVariableRef(FormatLongVarName("M2")));
                    variables.Add(CreateVariableRef(FormatLongVarName("LM")));
                }
                variables.Add(CreateVariableRef(FormatLongVarName("V")));

                if (!GetIsMetric())
                {
                    variables.Add(CreateVariableRef(FormatLongVarName("LF"))); // Linear Feet
                }
                variables.Add(CreateVariableRef(FormatLongVarName("LL")));
                variables.Add(CreateVariableRef(FormatLongVarName("EA"))); // Each
                return true;
            }
            return false;
        }

        public override void GetVariableRules(ExpressionEvaluator evaluator)
        {
            // The macros resolve against the main group if there is one, otherwise against the
            // parent, so FLR_RPL and FLR_RMV take the group's long variable names.
            Group group = GetMainGroup() ?? (Group)Parent;
            evaluator.CreateMacro("FLR_RPL").AddVariable(group.FormatLongVarName("FLR_RPL"));
            evaluator.CreateMacro("FLR_RMV").AddVariable(group.FormatLongVarName("FLR_RMV"));
        }

        /// <summary>
        /// Runs ReInit first. When a name is given, it then sets Code from name plus "_0" (so "ABC"
        /// becomes candidate "ABC_0") and clears Name. A null name leaves Code, Name and Height
        /// unchanged.
        /// </summary>
        public void InitializeFromItemDef(IItemDef2 pItemDef, bool isRefObj, PointD anchorPt, string name)
        {
            var anchor = anchorPt;
            ReInit(pItemDef, isRefObj, anchor);

            if (name != null)
            {
                // Only metric sectors look up an excavation. A matching code copies that
                // excavation's height into Height.
                if (GetIsMetric() && FindExcavation(name, out Excavate desiredExcavation))
                {
                    Height = desiredExcavation.Height;
                }

                string codeNameConst = name + "_0";

                Code = this.GetValidCodeFromName(codeNameConst);
                Name = "";
            }

        }

        public void ReInit(IItemDef2 pItemDef, bool isRefObj, PointD pAnchorPt)
        {
            // FixedWidth is true for Width or Both, and false for any other FixedDimensions value.
            FixedWidth = ((pItemDef.FixedDimensions == FixedDimensions.Width) ||
                          (pItemDef.FixedDimensions == FixedDimensions.Both));
            double baseHeight;
            // GetDefDimensions returns the default size and also supplies the base height through
            // its out parameter.
            var dim = new PointD(pItemDef.GetDefDimensions(out baseHeight));
            ReInit(dim, baseHeight, pItemDef.SymbolID, isRefObj, pAnchorPt);
        }

        /// <summary>
        /// Scales the sector in XY about the anchor so that its extent becomes dim; an axis given
        /// as -1, or with no extent yet, keeps its size. Named by ReInit; no version held it.
        /// </summary>
        private Transform GetTransform(PointD dim, PointD anchor)
        {
            BoundingCube bc = GetBoundingCube(null);
            // The scale factor is the target size divided by the current size: a current DeltaX of
            // 100 with dim.X of 200 gives sx = 2. Z is always scaled by 1, so heights stay the
            // same.
            double sx = (dim.X != -1 && bc.DeltaX > 0) ? dim.X / bc.DeltaX : 1.0;
            double sy = (dim.Y != -1 && bc.DeltaY > 0) ? dim.Y / bc.DeltaY : 1.0;
            var t = new Transform();
            // Moving the anchor to the origin, scaling, and moving it back keeps the anchor point
            // fixed while the rest of the sector stretches.
            t.Translate(-anchor);
            t.Scale(new PointD(sx, sy, 1.0));
            t.Translate(anchor);
            return t;
        }

        /// <summary>
        /// A null anchor means scaling happens about the origin. Dimension components of -1 mean
        /// "keep" throughout.
        /// </summary>
        public void ReInit(PointD dim, double baseHeight, int symbolID, bool isRefObj, PointD? pAnchorPt)
        {
            var anchor = PointD.Origin;
            if (pAnchorPt.HasValue)
                anchor = pAnchorPt.Value;

            this._symbolID = symbolID;

            // Any non-zero symbol ID hides the label.
            if (this._symbolID != 0)
            {
                ShowLabel = false;
            }

            // Scaling is skipped only when both X and Y are -1.
            if (dim.X != -1 || dim.Y != -1)
            {
                var t = GetTransform(dim, anchor);
                TransformSector(t);
            }

            if (isRefObj)
            {
                IsRefObject = true;
                // Defaults are applied before the base height and height are written, so the
                // passed values override them. A dim.Z of -1 keeps the default height.
                SetRefObjectDefaults();
                _baseHeight = baseHeight;
                if (dim.Z != -1)
                {
                    _height = dim.Z;
                }
            }
        }


        /// <summary>
        /// The flooring cut and fill preferences are copied for every sector. The five exclusion
        /// flags are taken from preferences only for reference objects.
        /// </summary>
        public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false)
        {
            // set the flags that we want to achieve the default values
            // from user prefs
            DocumentPreferences pPref = pDoc.DocPrefs;
            FloorMinFillCut = pPref.MinFillCut;
            FloorSeamOvercut = pPref.SeamAllowanceOvercut;
            FloorRoomOvercut = pPref.RollLengthOverCut;
            FloorMaxFillPieces = pPref.MaxFillPieces;
            if (IsRefObject)
            {
                _excludeAreaBehind = pPref.RemoveSFBehindBlock;
                _excludeFloorBehind = pPref.RemoveSFUnderBlock;
                _excludeLinearBehind = pPref.RemoveLFBehindBlcok;
                _excludeCeilingAbove = pPref.RemoveSFAboveBlock;
                _excludeLinearBehindCeiling = pPref.RemoveLFBehindBlockCeiling;
                // This mirrors the RemoveFloorBehind property case: removing floor behind also
                // forces a flooring hole.
                if (_excludeFloorBehind == true)
                    SetFlooringHole(true);
            }
        }

        /// <summary>
        /// Checks the object's type in order. Custom report groups and StdRoof2 objects must be the
        /// very object GetContainGroup returns. Exterior surfaces and walls match by ID, roof wire
        /// faces match by FaceID against ContainRoofFace, and any other type gives false.
        /// </summary>
        public bool IsContainedBy(Dimensioned obj)
        {
            if (obj.IsA(TypeID.CustomReportGroup) || obj.IsA(TypeID.StdRoof2)) // my group
                return (obj == GetContainGroup());

            if (obj.IsA(TypeID.ExteriorSurface))
                return obj.ID == ContainExteriorSurfaceID;

            if (obj.IsA(TypeID.WallBase))
                return obj.ID == ContainWallID;

                if (obj.IsA(TypeID.RoofWireFace)) {
                    RoofWireFace wireFace = (RoofWireFace)obj;
                    return wireFace.FaceID == ContainRoofFace;
                }
                else {
                    return false;
                }
        }

        /// <summary>
        /// A vertical sector on a wall uses the wall's group for the stored surface side. Otherwise
        /// it looks up _containGroupID, and falls back to the document cast to Group if that lookup
        /// finds nothing.
        /// </summary>
        public Group GetContainGroup()
        {
            Sketch.Busi.WallBase pWall = null;
            // A sector can be vertical through an exterior surface with no wall. In that case
            // pWall stays null and the ID-based lookup is used.
            if (IsVertical)
                pWall = GetContainWall();
            if (pWall != null)
                return pWall.GetGroup(_containWallSurface);
            return (GetByID<Sketch.Busi.Group>(_containGroupID) ?? (Group)Document);
        }

        public override SktID ContainGroupID
        {
            get
            {
                return _containGroupID;
            }
            set
            {
                _containGroupID = value;
            }
        }

        /// <summary>
        /// Needs a valid ContainRoofFace and assumes GetGroup returns a Roof2. It returns null when
        /// the face ID is invalid or the face is not found.
        /// </summary>
        public Roof2 GetContainRoof()
        {
            SktFaceID faceID = ContainRoofFace;
            if (IDMethods.IsValid(faceID))
            {
                var roof = (Roof2)GetGroup();
                var face = roof.GetFace(faceID);
                if (face != null)
                    return (face.GetRoof());
            }

            return null;
        }

        /// <summary>
        /// Returns the group's RWF2 only when ContainWireFace is valid and the sector's group is a
        /// RoofWireFrameGroup. Otherwise it returns null.
        /// </summary>
        public RoofWireFrame GetContainRoofWireFrame() {
            if (IDMethods.IsValid(ContainWireFace)) {
                RoofWireFrameGroup group = GetGroup() as RoofWireFrameGroup;
                if (group != null) {
                    return group.RWF2;
                }
            }
            return null;
        }

        /// <summary>
        /// Only 0 maps to 1. Any other value, such as 2, maps to 0.
        /// </summary>
        private void FlipSurface()
        {
            // kind of the hard way but I always want to make sure it's 1 or zero
            _containWallSurface = (_containWallSurface == 0) ? 1 : 0;
        }

        public WallBase GetContainWall()
        {
            return GetByID<Busi.WallBase>(_containWallID);
        }

        /// <summary>
        /// Returns null when the document has no exterior level. Otherwise the ID is looked up only
        /// within that level.
        /// </summary>
        public ExteriorSurface GetContainExteriorSurface()
        {
            if (this.Document.GetExteriorLevel() == null)
            {
                return null;
            }
            return this.Document.GetExteriorLevel().GetByID<ExteriorSurface>(this._containExteriorSurfaceID);
        }

        public override bool IsValid
        {

            // Validity is stored inverted: the INVALID bit is set when the sector is not valid, so
            // assigning true clears it.
            get { return !SktMath.IsFlagOn(_secFlags, (uint)SECTOR_FLAG.INVALID); }
            set { SktMath.AssignFlag(ref _secFlags, (uint)SECTOR_FLAG.INVALID, !value); }
        }

        /// <summary>
        /// Bits of _secFlags (not saved). Named by the callers; no version held them, so the
        /// values are assigned here.
        /// </summary>
        private enum SECTOR_FLAG : uint
        {
            /// <summary>
            /// Each flag is a distinct single bit, so both can be held in _secFlags at once.
            /// </summary>
            INVALID = 1u,
            ACT_AREA = 2u
        }

        private bool IsActArea()
        {
            return (SktMath.IsFlagOn(_secFlags, (uint)SECTOR_FLAG.ACT_AREA));
        }

        /// <summary>
        /// The property and the Get/SetRefAreaColor methods below all share _refAreaColor. A
        /// TEXTUREID property change also rewrites it.
        /// </summary>
        public int RefAreaColor // reference only sectors - i.e. visio shapes to photo or color 
        {
            get { return _refAreaColor; }
            set { _refAreaColor = value; }
        }

        public int RefAreaTextureID // reference only sectors - i.e. visio shapes to photo or color 
        {
            get { return _refAreaTextureID; }
            set { _refAreaTextureID = value; }
        }


        public void SetRefAreaColor(int color) // reference only sectors - i.e. visio shapes to photo or color 
        {
            _refAreaColor = color;
        }

        public int GetRefAreaColor() // reference only sectors - i.e. visio shapes to photo or color 
        {
            return _refAreaColor;
        }

        /// <summary>
        /// Only -1 counts as "no symbol" here, so a symbol ID of 0 returns true even though ReInit
        /// hides the label only for non-zero IDs.
        /// </summary>
        public bool HasSymbol()
        {
            return (this._symbolID != -1);
        }


        public override bool IsHideMeasurements()
        {
            return _hideMeasure;
        }


        /// <summary>
        /// Returns 0 for a null or empty interior polygon. For a fixed-width sector, it seeds the
        /// result with the first non-fixed-length wall's length, then replaces it with the first
        /// interior side running parallel or anti-parallel to that wall. For other sectors, it
        /// takes the longest side.
        /// </summary>
        private double GetLength()
        {
            double result = 0;
            if (Polygon.NullOrEmpty(_interiorPoly))
                return result;
            var interiorPoly = _interiorPoly;
            if (FixedWidth)
            {
                var sectorWalls = GetSectorWalls();
                var modVector = PointD.Origin;
                foreach (SectorWall wall in sectorWalls)
                {
                    if (!wall.IsFixedLength)
                    {
                        modVector = wall.GetVector();
                        result = wall.GetLength();
                        break;
                    }
                }

                // If no side lines up with the wall vector, the wall's own length from the loop
                // above is kept.
                for (int i = 0; i < _interiorPoly.Count; ++i)
                {
                    // interior Normalized means all vectors pointing out
                    var polyModVec = _interiorPoly.GetSideNonNormalizedVector(i);
                    PointD normModVector = polyModVec.Normalize();
                    // if polygon side is opposite to mod direction, we may have our side
                    if (modVector.IsEqualOrOpposite(normModVector))
                    {
                        result = polyModVec.Magnitude;
                        break;
                    }
                }
            }
            else
            {
                // default value to longest side for non fixed dim
                double outShortLength;
                interiorPoly.LongShort(out result, out outShortLength);
            }

            return result;
        }

        /// <summary>
        /// The same side-matching as GetLength, but it follows the first fixed-length wall. It
        /// starts from 0, so it returns 0 when the sector is not fixed width, the polygon is empty,
        /// or no side matches.
        /// </summary>
        public override double GetFixedWidth()
        {
            //this method figures out the "fixed length", which is not the longest side generally
            double result = 0;
            if (!FixedWidth || Polygon.NullOrEmpty(_interiorPoly))
                return result;

            var sectorWalls = GetSectorWalls();
            var modVector = PointD.Origin;
            foreach (SectorWall wall in sectorWalls)
            {
                if (wall.IsFixedLength)
                {
                    modVector = wall.GetVector();
                    break;
                }
            }

            for (int i = 0; i < _interiorPoly.Count; ++i)
            {
                // interior Normalized means all vectors pointing out
                var polyModVec = _interiorPoly.GetSideNonNormalizedVector(i);
                PointD normModVector = polyModVec.Normalize();
                // if polygon side is opposite to mod direction, we may have our side
                if (modVector.IsEqualOrOpposite(normModVector))
                {
                    result = polyModVec.Magnitude;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Changes the caller's sectorPoly in place: its Zs are zeroed and, if it runs
        /// counter-clockwise in XY, it is reversed. sectorSide is therefore read on the clockwise
        /// order.
        /// </summary>
        public void GetElevationMeasurementPoints(Polygon sectorPoly, Polygons surfacePolys, int sectorSide,
                                                  out PointD pt0, out PointD pt1)
        {
            sectorPoly.SetZs(0);
            if (sectorPoly.IsCCWXY())
            {
                sectorPoly.Reverse();
            }

            // calculate vertical vector from sectorSide
            LineSeg sideSeg = sectorPoly.GetSide(sectorSide);
            var sideNormal = sideSeg.GetVector();
            // The side direction is rotated 90 degrees in XY and stretched to a fixed length of
            // 127000 to form the test line.
            sideNormal = sideNormal.RotateXY90();

            double vertLen = 127000.0;
            sideNormal *= vertLen;

            // set test line at edge midpoint; extrude line to picture height
            // if line intersects surface polygons then we have a good side to
            // measure along -- return these points. Other wise continue with another side
            pt0 = sideSeg.GetMidPoint();
            pt1 = pt0 + sideNormal;

            // test line from Sector surface
            var testLine = new LineSeg(pt0, pt1);
            bool hit;
            uint sectIdx;
            foreach (Polygon poly in surfacePolys)
            {
                for (int i = 0; i < poly.Count; ++i)
                {
                    // IntersectsXY writes the hit point into pt1. On the first hit, pt0 stays at
                    // the side's midpoint and pt1 is the crossing point.
                    if (poly.GetSide(i).IntersectsXY(testLine, out sectIdx, out hit, out pt1))
                    {
                        return; //found what we need
                    }
                }
            }

            //didn't find a good side to use
            pt0 = PointD.Origin;
            pt1 = PointD.Origin;

        }

        // hotspot for properties dialog
        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        public override bool HasMoveHotspot()
        {
            return true;
        }

        /// <summary>
        /// A sector that is not valid on a roof always shows the single-face message for a duration
        /// of 5000. Otherwise the base class decides.
        /// </summary>
        public override bool ShowToolTipOnHover(ref string toolTipTest, ref int duration)
        {
            if (!IsValidOnRoof) {
                toolTipTest = RS.SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE;
                duration = 5000;
                return true;
            }
            return base.ShowToolTipOnHover(ref toolTipTest, ref duration);
        }



        public bool UnderStairs
        {
            get { return _underStairs; }
            set { _underStairs = value; }


        }

        /// <summary>
        /// A linear search using exact string equality on Code, where the first match wins. On a
        /// miss, the out value is a placeholder Excavate with zero height.
        /// </summary>
        private bool FindExcavation(string code, out Excavate outExc)
        {
            for (int i = 0; i < _glbExcavation.Length; ++i)
            {
                if (code.Equals(_glbExcavation[i].Code))
                {
                    outExc = _glbExcavation[i];
                    return true;
                }
            }

            outExc = new Excavate("", 0.0);
            return false;
        }

        /// <summary>
        /// Counts as vertical when either a wall ID or an exterior surface ID is valid. The group,
        /// roof and wire IDs are not checked.
        /// </summary>
        public bool IsVertical
        {
            get
            {
                return (IDMethods.IsValid(_containWallID) || IDMethods.IsValid(_containExteriorSurfaceID));
            }
        }

        /// <summary>
        /// Returns 0 for a null list. Points outside InteriorPolygon are not counted.
        /// </summary>
        public int GetNumberOfPtsInsideTestSq(List<PointD> ptsOnFace)
        {
            int num = 0;
            if (ptsOnFace == null)
                return num;

            foreach (PointD pt in ptsOnFace)
            {
                if (InteriorPolygon.IsPtInside(pt))
                    num++;
            }
            return num;
        }

        /// <summary>
        /// Inspection mode requires a non-zero symbol, extended display flag 262144, and a
        /// non-empty PIElementType. No handles are returned for staircases when display flag 4 is
        /// on, or for vertical sectors outside elevation view unless VerticalSectorEditing is on.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            bool InInspectionMode = SymbolID != 0 && dp.view.IsExtDisplayFlagOn(262144u) && !string.IsNullOrEmpty(PIElementType);
            if (dp.view.IsDisplayFlagOn(4u) && IsA(TypeID.Staircase)) // Prevent editing on Blocks
            {
                return false;
            }
            else
            {
                if (dp.view.Type != View.ViewType.Elevation && (IsVertical)
                    && !Sketch.Interface.CoolNewFeatures.IsOn(Sketch.Interface.CoolNewFeature.VerticalSectorEditing))
                {
                    return false;
                }
            }
            EHInfos ehInfosTmp = new EHInfos();
            // Camera and 3D elevation views get a height handle for reference objects. Vertical
            // sectors get a point handle and an edge-midpoint handle for each vertex, while other
            // sectors delegate to their interior wall surfaces. All other views get one move
            // handle.
            if (dp.view.Type == View.ViewType.Camera || dp.view.Type == View.ViewType.Elevation3D)
            {
                if (IsRefObject && !InInspectionMode)
                {
                    GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, out PointD heightPt);
                    ehInfosTmp.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, heightPt));
                }

                if ((IsVertical) && !InInspectionMode)
                {
                    var poly = InteriorPolygon;
                    for (int i = 0; i < poly.Count; ++i)
                    {
                        var pt = poly[i];
                        var midPoint = poly.GetSideMidPoint(i);
                        ehInfosTmp.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE, i, pt));
                        ehInfosTmp.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE, i, midPoint));
                    }
                }
                else
                {
                    if (!InInspectionMode)
                    {
                        foreach (WallSurface wallSurface in GetAllInteriorWallSurfaces())
                        {
                            wallSurface.GetEditHandleInfos(dp, ehInfosTmp);
                        }
                    }
                }
            }
            else
            {
                // The return value of GetEditHandlePt is not checked here, so the handle is added
                // with whatever point it produced.
                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out PointD heightPt);
                ehInfosTmp.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, heightPt));
            }

            // For non-vertical sectors, duplicates are removed, keeping only the first handle for
            // each object ID and handle type pair. This matters because wall surfaces can report
            // repeated handles.
            if (!IsVertical)
            {
                var e = new EHInfos(10);
                foreach (EditHandleInfo ehi in ehInfosTmp)
                {
                    bool found = false;
                    foreach (EditHandleInfo exe in e)
                    {
                        if (exe.pObj.ID == ehi.pObj.ID
                            && exe.ehType == ehi.ehType)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        e.Add(ehi);
                    }
                }
                ehInfosTmp = e;
            }


            ehInfos.AddRange(ehInfosTmp);

            return true;
        }

        /// <summary>
        /// Extended flag 1048576 switches to the inspection-mode point. Otherwise the point comes
        /// from the label's move handle. Height-change handles exist only for reference objects in
        /// camera view, and any other handle type returns false.
        /// </summary>
        override public bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            if (dp.view.IsExtDisplayFlagOn(1048576u))
            {
                return TryGetPointIfInpectionMode(dp, out pt);
            }

            var isCamera = dp.view.Type == View.ViewType.Camera;

            if (!GetLabel().GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out pt))
            {
                return false;
            }

            switch (ehType)
            {
                case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                    if (isCamera)
                        ProjectToCorrectHeight(ref pt, 1.0, 762.0);
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
                    if (!isCamera)
                        return false;

                    if (!IsRefObject)
                        return false;
                    ProjectToCorrectHeight(ref pt, 1.0, 762.0);
                    break;

                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// pos is set to the interior polygon's center first, so it holds that value even when the
        /// method returns false. True is returned immediately when dp is null or the inspection
        /// flag is off.
        /// </summary>
        private bool TryGetPointIfInpectionMode(DisplayParams dp, out PointD pos)
        {
            pos = InteriorPolygon.GetCenterPoint();

            if (dp == null || !dp.view.IsExtDisplayFlagOn(1048576u))
                return true;

            // Each step that follows (image rect, roof wire frame group, a face carrying an image
            // transform, and the level's frame transform) must succeed, or the method returns
            // false.
            if (IsImageRect == false)
                return false;

            var group = GetContainGroup();
            var rwfGroup = group as RoofWireFrameGroup;
            if (rwfGroup == null)
                return false;

            var containingFace = GetFaceIAmOn(rwfGroup);
            var transform = containingFace?.GetLevel().GetImageTransformByCurrentGlobalImageId();
            if (transform == null)
                return false;

            var frameTransform = GetLevel().GetInspectionAnnoRectTransform();
            if (frameTransform == null) {
                return false;
            }

            var faceEq = containingFace.FacePlaneEq;
            var myPolygon = new Polygon(_interiorPoly);
            // The polygon and its center are projected onto the face plane before being mapped to
            // normalized pixel space and then through the frame transform.
            myPolygon.ProjectZToPlane(faceEq);

            var center = myPolygon.GetCenterPoint();
            center = center.ProjectZToPlane(ref faceEq);

            var c = transform.TransformSketchToPixelNorm(center);
            pos = frameTransform.Transform(c);

            return true;
        }

        /// <summary>
        /// Chooses the Z from the container, in this order: vertical sectors, Roof2 faces, wire
        /// frame faces, wire faces, rooms, then levels. BaseHeight is added last in every case, so
        /// a level floor of 0 with BaseHeight 300 gives Z = 300.
        /// </summary>
        public void ProjectToCorrectHeight(ref PointD pt)
        {
            if (IsVertical)
            {
                var bounds = _interiorPoly.GetBoundingCube();
                // A vertical sector uses the lowest Z of its interior polygon.
                pt = pt.SetZ(bounds.LoZ);
            }
            else
            {
                var group = GetContainGroup();
                if (group != null && group.IsA(TypeID.Roof2) && _containRoofFace != SktFaceID.None)
                {
                    var roof = (Roof2)group;
                    var face = roof.GetSharedFace(_containRoofFace);
                    if (face != null)
                    {
                        pt = pt.ProjectZToPlane(ref face.eq);
                    }
                }
                else if (group != null && group.IsA(TypeID.RoofWireFrameGroup) && _containWireFace != SktFaceID.None)
                {
                    var rwfg = (RoofWireFrameGroup)group;
                    var face = rwfg.RWF2.GetFaceByFaceID(_containWireFace);
                    if (face != null)
                    {
                        var facePlaneEq = face.FacePlaneEq;
                        pt = pt.ProjectZToPlane(ref facePlaneEq);
                    }
                }
                else if (group != null && group.IsA(TypeID.RoofWireFace) && _containWireFace != SktFaceID.None) {
                    RoofWireFace face = ((RoofWireFace)group).GetFaceByIDInFaceGroup(_containWireFace);
                    if (face != null) {
                        var facePlaneEq = face.FacePlaneEq;
                        pt = pt.ProjectZToPlane(ref facePlaneEq);
                    }
                }
                else if (group != null && group.IsA(TypeID.Room))
                {
                    var roomBaseHeight = ((Room)group).GetRoomBaseHeightInSketchUnits();
                    pt = pt.SetZ(roomBaseHeight);
                }
                else if (group != null && group.IsA(TypeID.Level, false))
                {
                    // A sloped sector on a level projects onto its own plane equation instead of
                    // the flat floor elevation.
                    if (HasSlope)
                    {
                        GetMostTruthfulPlaneEq(out PlaneEq planeEq);
                        pt = pt.ProjectZToPlane(ref planeEq);
                    }
                    else
                    {
                        double levelFloorElev = ((Level)group).FloorElev;
                        pt = pt.SetZ(levelFloorElev);
                    }
                }
            }
            // If no branch matched, or a face lookup returned null, the incoming Z is kept and
            // only BaseHeight is added.
            pt = pt.AddZ(BaseHeight);
        }

        override public double GetRoomBaseHeightInSketchUnits()
        {
            var level = GetLevel();
            return level.FloorElev;
        }

        /// <summary>
        /// Reference objects report floor elevation plus Height. Other sectors report a ceiling
        /// equal to the floor.
        /// </summary>
        public override double GetRoomCeilingHeightInSketchUnits(bool topMost)
        {
            var floorElev = GetRoomBaseHeightInSketchUnits();
            if (IsRefObject)
                return floorElev + Height;

            return floorElev;
        }

        /// <summary>
        /// A lazy sequence. IDs that do not resolve to a SectorWall are skipped silently.
        /// </summary>
        public IEnumerable<SectorWall> GetSectorWalls()
        {
            foreach (SktID wallID in _walls)
            {
                var pWall = GetByID<SectorWall>(wallID);
                if (pWall != null)
                    yield return pWall;
            }
        }

        /// <summary>
        /// Returns exactly two walls or none. It requires a fixed-width sector with exactly four
        /// walls, two of which have a vector with |X| within 1e-06 of 1 and |Y| within 1e-06 of 0.
        /// </summary>
        WallBases GetHorizontalWalls()
        {
            var horizontalWalls = new WallBases();
            if (!FixedWidth)
                return horizontalWalls;

            var walls = new WallBases(GetWalls());
            if (walls.Count != 4)
                return horizontalWalls;

            foreach (var wall in walls) {
                var vector = wall.GetVector();
                // horizontal means x is non zero and y is zero (but vertical is also non zero) 
                if (SktMathExt.EQ1(System.Math.Abs(vector.X), 1e-06) && SktMathExt.EQ0(System.Math.Abs(vector.Y), 1e-06))
                    horizontalWalls.Add(wall);
            }
            if (horizontalWalls.Count != 2) {
                horizontalWalls.Clear();
            }
            return horizontalWalls;
        }


        /// <summary>
        /// Copies the source's containment from the paste primitive into this sector. A group
        /// missing from the target level falls back to the level itself, after the level has been
        /// inserted into grouping.
        /// </summary>
        public void SetFieldsFromObject(Base pSrcObj, EditPrimitive pastePrim, Level level)
        {
            var copyFromID = pastePrim.GetContainGroup(pSrcObj.ID);
            var copyFromWallID = pastePrim.GetContainWall(pSrcObj.ID);
            var copyFromWallSurface = pastePrim.GetContainWallSurface(pSrcObj.ID);

            var containGroup = level.GetByID<Group>(copyFromID);
            if (containGroup == null) {
                containGroup = level as Group;
                level.InsertLevelIntoGrouping();
            }

            if (containGroup.IsSubGroup() == false)
                containGroup = containGroup.GetGroup();

            // copyFromID is captured here, before any climb to the main roof group. ContainGroupID
            // therefore keeps this group, not the main group.
            copyFromID = containGroup.ID;

            var copyFromRoofFace = SktFaceID.None;
            var copyFromWireFace = SktFaceID.None;

            // Only roof containment without a wall reads a roof face. The roof that owns that face
            // is marked dirty so it gets rebuilt with the pasted sector.
            if ((containGroup.IsA(TypeID.Roof2)) && IDMethods.IsNone(copyFromWallID)) {
                if (containGroup.IsSubGroup())
                {
                    // want main group here, so jump up a level
                    containGroup = containGroup.GetMainGroup();
                }

                copyFromRoofFace = pastePrim.GetContainRoofFace(pSrcObj.ID);
                Roof2.Face face = ((Roof2)containGroup).GetFace(copyFromRoofFace);
                if (face != null)
                {
                    face.GetRoof().SetDirty();
                }
            }
            else if (containGroup.IsA(TypeID.RoofWireFrameGroup) || containGroup.IsA(TypeID.RoofWireFace)) {
                // Wire-based containers read their face through GetContainRoofFace and store it as
                // the wire face. Their roof face stays None.
                copyFromWireFace = pastePrim.GetContainRoofFace(pSrcObj.ID);
            }

            ContainGroupID = copyFromID;
            ContainWallID = copyFromWallID;
            ContainWallSurface = copyFromWallSurface;
            ContainRoofFace = copyFromRoofFace;
            ContainWireFace = copyFromWireFace;
        }


        /// <summary>
        /// Applies to skylights only. The old hole is removed before a new one is added, so the
        /// hole follows the current polygon.
        /// </summary>
        public void UpdateSkylightRoofWireHole()
        {
            if (this.IsSkylight)
            {
                this.RemoveRoofWireHole();
                this.AddAsRoofWireHole();
            }
        }

        /// <summary>
        /// Does nothing when the sector sits on no face, which leaves _roofWireHoleID unchanged.
        /// Otherwise it stores the ID of the newly created hole.
        /// </summary>
        public void AddAsRoofWireHole()
        {
            var containerWireFace = GetFaceIAmOn();

            if (containerWireFace == null)
                return;

            _roofWireHoleID = containerWireFace.AddRoofWireHole(GetPolygon());
        }

        /// <summary>
        /// Removes the roof wire hole that belongs to this skylight
        /// </summary>
        private void RemoveRoofWireHole()
        {
            // A _roofWireHoleID of 0 means no hole is held.
            if (_roofWireHoleID == 0L)
            {
                return;
            }

            RoofWireHole hole = GetByID<RoofWireHole>(_roofWireHoleID);
            RoofWireFace roofWireFace = hole?.Parent as RoofWireFace;
            // If the hole is missing or its parent is not a RoofWireFace, the stored ID is kept.
            if (roofWireFace == null) {
                return;
            }
            roofWireFace.RemoveRoofWireHole(_roofWireHoleID);
            _roofWireHoleID = 0L;
        }

        /// <summary>
        /// Wall IDs are collected first and deleted afterwards, so the wall collection is not
        /// changed while it is being enumerated. Vertices are then disconnected, and the skylight
        /// hole is removed last.
        /// </summary>
        public override void BeforeRemovedFromValbenixItems()
        {
            base.BeforeRemovedFromValbenixItems();
            var deleteIDs = new SktIDs();
            foreach (Wall wall in GetWalls())
            {
                deleteIDs.Add(wall.ID);
            }

            foreach (SktID id in deleteIDs)
            {
                DeleteByID(id);
            }

            GetVerts().ForEach(vert =>
            {
                vert.DisconnectFromParent();
            });

            RemoveRoofWireHole();
        }

    }
}
