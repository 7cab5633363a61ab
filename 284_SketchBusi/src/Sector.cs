/*
 * Sector is a Room-derived sketch area that records which group, wall, roof face or wire face it
 * sits in, along with hole and exclusion flags, reference-object heights, a slope with an
 * orientation, render materials, a symbol and moisture-style readings. Its main calculation picks
 * a plane from the containing object. GetMostTruthfulPlaneEqRaw makes that choice, and the
 * ProjectToCorrectHeight overloads use the plane to lift points onto the sector surface and offset
 * them along its normal. Persistence is tag based: Write emits each field under its tag, and Read
 * pulls them back, with some fields read only from newer file versions. CopyFrom duplicates every
 * field from another Sector, and FixupIDs remaps the SktID references.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Data.Res;

namespace Sketch.Busi
{
    [Serializable]
    public partial class Sector : Room, ICanMarkReplace
    {
        /// <summary>
        /// This one constant plays several roles: it is the numerator that scales slope in
        /// SetSlope, the length of the probe vector in Transform, the display offset when the
        /// containing group is a Room, and the default Height given to skylights.
        /// </summary>
        private const double MIN_3D_FLOOR_OFFSET = 127.0;
        private const double DIST_FROM_WALL = 76.2; // 3 inches in metric.

        /// <summary>
        /// The three render materials are optional. Write emits a material only when its reference
        /// is non-null, and CopyFrom shares the source's references.
        /// </summary>
        private SktMaterialInfo _renderMaterialSurface = null;
        private SktMaterialInfo _renderMaterialChimney = null;
        private SktMaterialInfo _renderMaterialChimneyCap = null;
        /// <summary>
        /// Write emits base height and height only when this flag is set. Read also turns it on for
        /// simple-format streams that carry a positive height.
        /// </summary>
        private bool _isRefObject;
        private bool _autoStretch;
        private bool _hole;
        private bool _flooringHole;
        private bool _excludeAreaBehind;
        private bool _excludeLinearBehind;
        private bool _excludeLinearBehindCeiling;
        private bool _excludeFloorBehind;
        private bool _excludeCeilingAbove;
        /// <summary>
        /// FixupIDs remaps the group, wall, exterior-surface and pre-custom-group IDs. The
        /// roof-face and wire-face IDs are not passed through FixupIDs.
        /// </summary>
        private SktID _containGroupID;
        private SktID _containWallID;
        private int _containWallSurface;
        private SktFaceID _containRoofFace;
        private SktFaceID _containWireFace;
        private SktID _containExteriorSurfaceID;
        /// <summary>
        /// Holds the containing group a sector had before it was moved into a CustomReportGroup, so
        /// that MoveToCustomGroup(null) can put it back.
        /// </summary>
        private SktID _preCustomGroupContainGroupID;
        private double _baseHeight;
        private String _piType;
        private double _height;
        /// <summary>
        /// Direction in the XY plane along which the slope rises. A sloped level sector takes its
        /// plane's base point as the polygon vertex with the smallest dot product against this
        /// vector. It defaults to +Y, and Transform rotates it.
        /// </summary>
        private PointD _orientation;
        private Int32 _refAreaColor;
        private Int32 _refAreaTextureID;
        private Int32 _planDisplaySortOrder;
        /// <summary>
        /// A value of -1 means no symbol. SortPlanDisplay is true only for values above zero.
        /// </summary>
        private Int32 _symbolID;
        private bool _underStairs;
        private bool _hideMeasure;
        /// <summary>
        /// Stored already scaled by SetSlope. HasSlope treats zero or any negative value as flat.
        /// </summary>
        private double _slope;
        private bool _imageRect;
        private String _imageInspectionImageId;
        private bool _markedReplace;
        private bool _userMarkedReplace;
        private SktID _roofWireHoleID;
        private double _equipmentDays;

        private uint _secFlags;
        private bool? _isValbenixInteriorItem;

        /// <summary>
        /// Public construction uses TypeID.Sector and the class's type ID set. Subclasses go
        /// through the protected constructor with their own values.
        /// </summary>
        public Sector(ObjectsContainer container, SktID objID)
            : this(container, TypeID.Sector, objID, _typeIDs)
        {
        }

        /// <summary>
        /// Sets the defaults that Read and CopyFrom later overwrite: no containment, auto-stretch
        /// on, fill colour from the sector surface draw property, orientation +Y, symbol -1 and
        /// empty readings. The hidden-variable count is 1 in metric and 2 otherwise.
        /// </summary>
        protected Sector(ObjectsContainer container, TypeID sketchType, SktID objID, TypeIDs typeIDs)
            : base(container, sketchType, objID, typeIDs)
        {
            AbbrevPrefix = RS.REFERENCE_AREA_ABBREV;
            _containGroupID = SktID.None;
            _containWallID = SktID.None;
            _preCustomGroupContainGroupID = SktID.None;
            _autoStretch = true;
            _hole = false;
            _flooringHole = false;
            _excludeAreaBehind = false;
            _excludeLinearBehind = false;
            _excludeFloorBehind = false;
            _excludeCeilingAbove = false;
            _excludeLinearBehindCeiling = false;
            _piType = "";
            _isRefObject = false;
            _baseHeight = 0.0;
            _height = 0.0;
            _secFlags = 0;
            _orientation = new PointD(0.0, 1.0, 0.0);
            _refAreaColor = DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor;
            _refAreaTextureID = 0;
            _containRoofFace = SktFaceID.None;
            _containWireFace = SktFaceID.None;
            _containExteriorSurfaceID = SktID.None;
            _symbolID = -1;
            _hideMeasure = false;
            _planDisplaySortOrder = 0;
            IsValidOnRoof = true;
            _numHiddenVars = GetIsMetric() ? 1 : 2;
            _readings = new Readings();
        }

        public override void SetInteriorPolygon(Polygon poly)
        {
            // A hole cut into a Deck changes that deck's shape, so the deck is flagged dirty
            // before the base class stores the new polygon. A null or non-Deck group fails the
            // `is` test and is left alone.
            if (Hole)
            {
                Group containGroup = GetByID<Group>(_containGroupID);
                if (containGroup is Deck)
                    containGroup.Dirty = true;
            }
            base.SetInteriorPolygon(poly);
        }

        /// <summary>
        /// When the map has no entry for the new element type, SymbolID keeps its current value.
        /// </summary>
        public override void PIElementTypeChanged()
        {
            int symbolID;
            if (GetMapPiElementToSymbol().TryGetValue(PIElementType, out symbolID))
                SymbolID = symbolID;
        }

        public override int SortOrder
        {
            get { return _planDisplaySortOrder; }
            set { _planDisplaySortOrder = value; }
        }

        /// <summary>
        /// The input slope is scaled by 127/1524 before it is stored. For example, slope 12 gives
        /// 12 * 127 / 1524 = 1.0 and slope 6 gives 0.5. orientXY is stored as passed, without
        /// normalising.
        /// </summary>
        public void SetSlope(double slope, PointD orientXY)
        {
            _slope = slope * MIN_3D_FLOOR_OFFSET / 1524.0;
            _orientation = orientXY;
        }
        /// <summary>
        /// Restores the constructor defaults, so HasSlope becomes false and a sector contained by a
        /// level or document falls back to the flat floor plane.
        /// </summary>
        public void ResetSlope()
        {
            _orientation = new PointD(0.0, 1.0, 0.0);
            _slope = 0;
        }

        public bool HasSlope
        {
            get { return _slope > 0.0; }
        }

        /// <summary>
        /// Under a StdRoof2 parent, the code is made unique across the whole level. The
        /// abbreviation number also comes from the level, but only when the wall ID is valid. In
        /// every other case both come from pGroup.
        /// </summary>
        public void SetWallCodeAndAbbrev(TypeID typeId, SktID containWallId, Group pGroup, Level level)
        {
            // -1 is the "not yet chosen" marker. A negative result from the level also falls
            // through to pGroup's numbering below.
            int newCode = -1;
            String newCode1 = Code;
            if (pGroup.IsA(TypeID.StdRoof2))
            {
                MakeCodeUnique(ref newCode1, (Group)level);
                Code = newCode1;
                if (IDMethods.IsValid(containWallId))
                    newCode = level.GetUniqueNumber(typeId, ID);
            }
            else
            {
                MakeCodeUnique(ref newCode1, pGroup);
                Code = newCode1;
            }

            if (newCode < 0)
                newCode = pGroup.GetUniqueNumber(typeId, ID);

            AbbrevNum = newCode;
        }

        /// <summary>
        /// Returns InteriorPolygon, with its Z values dropped onto the sector plane when the sector
        /// has a slope and a plane can be found. Otherwise the polygon comes back unprojected.
        /// </summary>
        public Polygon GetSlopedPoly()
        {
            Polygon pPolygon = InteriorPolygon;
            PlaneEq planeEq;
            if (HasSlope && GetMostTruthfulPlaneEq(out planeEq))
            {
                pPolygon.ProjectZToPlane(planeEq);
            }

            return pPolygon;
        }

        /// <summary>
        /// Two-point form. If no plane can be found it returns false and sets upNormal to the
        /// origin. Otherwise each point ends up heightScailer * Height + addedHeight along the
        /// plane normal. For example, Height 100, heightScailer 0.5 and addedHeight 10 give an
        /// offset of 60.
        /// </summary>
        public bool ProjectToCorrectHeight(ref PointD pt0, double heightScailer0, ref PointD pt1, double heightScailer1, double addedHeight, out PointD upNormal)
        {
            PlaneEq planeEq = PlaneEq.Empty;
            double scale;
            double displayHeightOffset;
            if (!GetMostTruthfullProjectionData(out scale, out planeEq, out displayHeightOffset))
            {
                upNormal = PointD.Origin;
                return false;
            }
            // We need to translate the height so that the sector has a local height of zero.
            PointD heightOffsetPoint = new PointD(0, 0, BaseHeight + displayHeightOffset);
            planeEq = planeEq.Translate2(heightOffsetPoint);
            // Need to flatten the walls
            if (IsVertical)
            {
                ProjectToPlane(ref pt0, heightScailer0 * scale + addedHeight, planeEq);
                ProjectToPlane(ref pt1, heightScailer1 * scale + addedHeight, planeEq);
            }
            else
            {
                ProjectToCorrectHeight(ref pt0, heightScailer0 * scale + addedHeight, planeEq);
                ProjectToCorrectHeight(ref pt1, heightScailer1 * scale + addedHeight, planeEq);
            }
            upNormal = planeEq.GetNormal();
            return true;
        }

        /// <summary>
        /// Single-point form. If no plane can be found, pt is left unchanged and nothing reports
        /// the failure.
        /// </summary>
        public void ProjectToCorrectHeight(ref PointD pt, double heightScailer, double addedHeight)
        {
            PlaneEq planeEq;
            double scale;
            double displayHeightOffset;
            if (!GetMostTruthfullProjectionData(out scale, out planeEq, out displayHeightOffset))
                return;
            // We need to translate the height so that the sector has a local height of zero.
            PointD heightOffsetPoint = new PointD(0, 0, BaseHeight + displayHeightOffset);
            planeEq = planeEq.Translate2(heightOffsetPoint);
            ProjectToCorrectHeight(ref pt, heightScailer * scale + addedHeight, planeEq);
        }

        /// <summary>
        /// Keeps the point's X and Y and moves it vertically onto the plane, then pushes it
        /// heightOffset along the plane normal.
        /// </summary>
        public static void ProjectToCorrectHeight(ref PointD pt, double heightOffset, PlaneEq planeEq)
        {
            PointD _orgPt = pt.ProjectZToPlane(ref planeEq);
            PointD heightOffsetPoint = planeEq.GetNormal() * heightOffset;
            pt = _orgPt + heightOffsetPoint;
        }

        /// <summary>
        /// Moves the point to its orthogonal foot on the plane, which can change X and Y too, then
        /// offsets it along the normal. This is the projection used for vertical sectors.
        /// </summary>
        public static void ProjectToPlane(ref PointD pt, double heightOffset, PlaneEq planeEq)
        {
            PointD _orgPt = planeEq.ProjectPointToPlane(pt);
            PointD heightOffsetPoint = planeEq.GetNormal() * heightOffset;
            pt = _orgPt + heightOffsetPoint;
        }

        public bool NeedsToBeOnRoof
        {
            get { return IsRoofPanel || IsSkylight; }
        }

        /// <summary>
        /// If either argument is null or empty, nothing changes. The class argument is only checked
        /// for emptiness; the stored class is always PI_CLASS_ROOF.
        /// </summary>
        public void SetupPIElementType(String piElementType, String piElementClass)
        {
            if (String.IsNullOrEmpty(piElementType) || String.IsNullOrEmpty(piElementClass))
                return;

            PIElementType = piElementType;
            PIElementClass = PI_CLASS_ROOF;

            ShowLabel = false;
            // A skylight becomes a reference object. Height is assigned last, after the
            // reference-object defaults are applied.
            if (IsSkylight)
            {
                IsRefObject = true;
                SetRefObjectDefaults();
                Height = MIN_3D_FLOOR_OFFSET;
            }
        }

        /// <summary>
        /// Returns true if the point falls inside any roof face of any wire-frame group on the
        /// level. It returns false for a null level or when there are no groups, and it does not
        /// depend on the sector's own state.
        /// </summary>
        public bool IsValidRoofPlacement2D(PointD point, Level level)
        {
            if (level == null)
                return false;

            IEnumerable<RoofWireFrameGroup> wireGroups = level.GetRoofWireFrameGroups();
            foreach (RoofWireFrameGroup wg in wireGroups)
            {
                SktFaceID faceID;
                if (wg.RWF2.IsPtInsideRoofFace(point, out faceID))
                    return true;
            }
            return false;
        }

        public void MoveToCustomGroup(CustomReportGroup group)
        {
            // The previous group is saved only when it is not already a custom report group.
            // Moving from custom group C1 to C2 therefore keeps the original room R saved, and a
            // later move with null restores R and clears the saved ID.
            Group g = GetContainGroup();
            if (g != null && !g.IsA(TypeID.CustomReportGroup))
                _preCustomGroupContainGroupID = _containGroupID;

            if (group != null)
                _containGroupID = group.ID;
            else
            {
                _containGroupID = _preCustomGroupContainGroupID;
                _preCustomGroupContainGroupID = SktID.None;
                // If the saved group is gone, or none was saved, the sector falls back to its
                // level.
                if (!ObjectWithIDExists(_containGroupID))
                {
                    Level level = GetLevel();
                    _containGroupID = level.ID;
                }
            }
        }

        /// <summary>
        /// The base copy must succeed and the source must be a Sector, otherwise false is returned.
        /// IDs are copied as they are, and FixupIDs is the method that remaps them.
        /// </summary>
        protected override bool CopyFrom(Busi.Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
        {
            
            if (!base.CopyFrom(srcObj, fixup, pPath))
                return false;
            if (!srcObj.IsA(TypeID.Sector))
                return false;
            Sector ds = (Sector)srcObj;
            _containGroupID = ds._containGroupID;
            _containWallID = ds._containWallID;
            _preCustomGroupContainGroupID = ds._preCustomGroupContainGroupID;
            _containWallSurface = ds._containWallSurface;
            _containRoofFace = ds._containRoofFace;
            _containWireFace = ds._containWireFace;
            _containExteriorSurfaceID = ds._containExteriorSurfaceID;
            _isRefObject = ds._isRefObject;
            _autoStretch = ds._autoStretch; 
            _hole = ds._hole; 
            _flooringHole = ds._flooringHole;
            _excludeAreaBehind = ds._excludeAreaBehind;
            _excludeFloorBehind = ds._excludeFloorBehind;
            _excludeLinearBehind = ds._excludeLinearBehind;
            _excludeLinearBehindCeiling = ds._excludeLinearBehindCeiling;
            _excludeCeilingAbove = ds._excludeCeilingAbove;
            _piType = ds._piType;
            _baseHeight = ds._baseHeight;
            _height = ds._height;
            _orientation = ds._orientation;
            _secFlags = ds._secFlags;
            _refAreaColor = ds._refAreaColor;
            _refAreaTextureID = ds._refAreaTextureID;
            _renderMaterialSurface = ds._renderMaterialSurface;
            _renderMaterialChimney = ds._renderMaterialChimney;
            _renderMaterialChimneyCap = ds._renderMaterialChimneyCap;
            _symbolID = ds._symbolID;
            _hideMeasure = ds._hideMeasure;
            _underStairs = ds._underStairs;
            _slope = ds._slope;
            _imageRect = ds._imageRect;
            _imageInspectionImageId = ds._imageInspectionImageId;
            _roofWireHoleID = ds._roofWireHoleID;
            // The sort order goes through the property, which writes the same field as a direct
            // assignment would.
            SortOrder = ds.SortOrder;
            _markedReplace = ds._markedReplace;
            _userMarkedReplace = ds._userMarkedReplace;
            _equipmentDays = ds._equipmentDays;
            // A new Readings is constructed from the source's, so the two sectors do not hold the
            // same Readings instance.
            _readings = new Readings(ds._readings);

            return true;
        }

        /// <summary>
        /// Returning false excludes Sector, and any subclass that does not override this, from the
        /// get-all-variables call.
        /// </summary>
        public override bool IsGetAllVariablesCallAllowed()
        {
            return false;
        }

        /// <summary>
        /// Only the four SktID fields are remapped here. The face IDs and _roofWireHoleID go
        /// through unchanged.
        /// </summary>
        public override void FixupIDs(Fixup<SktID> fixup)
        {
            fixup.FixupID(ref _containGroupID);
            fixup.FixupID(ref _containWallID);
            fixup.FixupID(ref _containExteriorSurfaceID);
            fixup.FixupID(ref _preCustomGroupContainGroupID);
            base.FixupIDs(fixup);
        }
        /// <summary>
        /// Orientation is transformed as a direction: both the origin and a point 127 units along
        /// the orientation are transformed, and the normalised difference is kept. Under a pure
        /// translation by (10,0,0), the points (0,0,0) and (0,127,0) become (10,0,0) and
        /// (10,127,0), so the orientation stays (0,1,0).
        /// </summary>
        public override void Transform(Sys.Transform transform, Busi.Base pSource)
        {
            if (pSource != null)
            {
                // When a source is given, its orientation is the starting point, so repeated
                // transforms start from the source rather than compounding on this sector.
                _orientation = ((Sector)pSource)._orientation;
            }
            PointD origin = PointD.Origin;
            PointD tempXAxis = _orientation * MIN_3D_FLOOR_OFFSET;
            origin = transform.Matrix.Transform(origin);
            tempXAxis = transform.Matrix.Transform(tempXAxis);
            _orientation = PointD.NormalizedVector(origin, tempXAxis);
            // A reflection reverses winding, so the surface is flipped to keep it facing the same
            // way.
            if (transform.DoesReflectX() || transform.DoesReflectY())
            {
                this.FlipSurface();
            }

            base.Transform(transform, pSource);
        }

        /// <summary>
        /// Convenience wrapper that discards the height and the display offset.
        /// </summary>
        public bool GetMostTruthfulPlaneEq(out PlaneEq planeEq)
        {
            double height;
            double displayHeightOffset;
            return GetMostTruthfullProjectionData(out height, out planeEq, out displayHeightOffset);
        }

        /// <summary>
        /// height returns the sector's Height, which the ProjectToCorrectHeight methods use as the
        /// scale for heightScailer. On failure the plane is forced to Empty, even though the raw
        /// method filled in a fallback plane.
        /// </summary>
        public bool GetMostTruthfullProjectionData(out double height, out PlaneEq planeEqUpRelative, out double displayHeightOffset)
        {
            
            if (!GetMostTruthfulPlaneEqRaw(out planeEqUpRelative, out displayHeightOffset))
            {
                height = 0;
                planeEqUpRelative = PlaneEq.Empty;
                return false;
            }
            
            height = Height;
            
            return true;
        }

        /// <summary>
        /// Chooses the plane in this order: the sector's own polygon if it is vertical; otherwise
        /// the face of the containing Roof2, wire-frame group or wire face, flipped with an offset
        /// of 254; a containing Room's floor polygon with an offset of 127; or, for a level or
        /// document, a sloped or flat floor. Anything else, including a null group or a roof face
        /// that cannot be found, gets the sector's own polygon plane and returns false.
        /// </summary>
        private bool GetMostTruthfulPlaneEqRaw(out PlaneEq planeEq, out double displayHeightOffset)
        {
            displayHeightOffset = 0.0;
            if (IsVertical)
                {
                planeEq = InteriorPolygon.CalcPlaneEquation();
                return true;
            }
            
            Group group = GetContainGroup();
            if (group != null)
            {
                // Once a group matches one of these type tests, the remaining branches are
                // skipped. A missing face therefore goes straight to the fallback below.
                if (group.IsA(TypeID.Roof2) && _containRoofFace != SktFaceID.None)
                {
                    Roof2.Face face = ((Roof2)group).GetSharedFace(_containRoofFace);
                    if (face != null)
                    {
                        planeEq = face.eq;
                        planeEq = planeEq.Negate2();
                        displayHeightOffset = 254.0;
                        return true;
                    }
                }
                else if (group.IsA(TypeID.RoofWireFrameGroup) && _containWireFace != SktFaceID.None)
                {
                    RoofWireFace wireFace = ((RoofWireFrameGroup)group).RWF2.GetFaceByFaceID(_containWireFace);
                    if (wireFace != null)
                    {
                        planeEq = wireFace.FacePlaneEq;
                        planeEq = planeEq.Negate2();
                        displayHeightOffset = 254.0;
                        return true;
                    }
                }
                else if (group.IsA(TypeID.RoofWireFace) && _containWireFace != SktFaceID.None)
                {
                    RoofWireFace wireFace = ((RoofWireFace)group).GetFaceByIDInFaceGroup(_containWireFace);
                    if (wireFace != null)
                    {
                        planeEq = wireFace.FacePlaneEq;
                        planeEq = planeEq.Negate2();
                        displayHeightOffset = 254.0;
                        return true;
                    }
                }
                else if (group.IsA(TypeID.Room))
                {
                    Polygon interiorPoly = ((Room)group).InteriorPolygon;
                    if (interiorPoly != null)
                    {
                        planeEq = interiorPoly.CalcPlaneEquation();
                        displayHeightOffset = MIN_3D_FLOOR_OFFSET;
                        return true;
                    }
                }
                else if (group.IsA(TypeID.Level) || group.IsA(TypeID.Document))
                {
                    if (HasSlope)
                    {
                        // With no vertices there is no base point for the sloped plane.
                        if (_interiorPoly.Count == 0)
                        {
                            planeEq = new PlaneEq();
                            return false;
                        }
                        // Finds the lowest vertex along the slope direction. With orientation
                        // (0,1,0) and vertex Y values 0, 5 and 10, the first vertex has the
                        // smallest dot product and becomes the plane's base point.
                        PointD lowestPoint = _interiorPoly[0];
                        double lowestDot = lowestPoint.DotProduct(_orientation);
                        for (int i = 1; i < _interiorPoly.Count; i++ )
                        {
                            double newDot = _interiorPoly[i].DotProduct(_orientation);
                            if (lowestDot > newDot)
                            {
                                lowestPoint = _interiorPoly[i];
                                lowestDot = newDot;
                            }
                        }
                        planeEq = new PlaneEq(_slope, lowestPoint, _orientation);
                        return true;
                    }

                    // An unsloped sector on a level lies in the horizontal plane at the level's
                    // floor elevation, so FloorElev 3000 gives the plane z = 3000.
                    double floorElev = GetLevel().FloorElev;
                    PointD origin = new PointD(0.0, 0.0, floorElev);
                    PointD xAxis = new PointD(1.0, 0.0, 0.0);
                    PointD yAxis = new PointD(0.0, 1.0, 0.0);
                    planeEq = new PlaneEq(origin, xAxis, yAxis);
                    return true;
                }  
            }
            planeEq = InteriorPolygon.CalcPlaneEquation();
            return false;
        }

        /// <summary>
        /// The base record is read first. After that, fields are looked up by tag, so their order
        /// is not significant; what matters is that each tag matches the one Write uses.
        /// </summary>
        public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
                return false;

            stream.ReadField(SketchTag.ATTR_SKT_FN_SORT_ID, "SKT", ref _planDisplaySortOrder);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_HIDE_MEASURE, ref _hideMeasure);

            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, ref _containGroupID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_WALL_ID, ref _containWallID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_PRE_CUSTOM_GROUP_CONTAIN_ID, ref _preCustomGroupContainGroupID);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_WALL_SURFACE, ref _containWallSurface);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_ROOF_FACE, ref _containRoofFace);
            stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_WIRE_FACE, ref _containWireFace);
            // If the exterior-surface tag cannot be read, the ID is explicitly reset to None.
            if (!stream.ReadField(SketchTag.ATTR_SKT_FN_CONTAIN_EXTERIOR_SURFACE, ref _containExteriorSurfaceID))
                _containExteriorSurfaceID = SktID.None;

            int version = Version;

            stream.ReadBool(SketchTag.ATTR_SKT_FN_AUTO_STRETCH, ref _autoStretch);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_HOLE, ref _hole);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_FLOORING_HOLE, ref _flooringHole);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_REMOVE_AREA_BEHIND, ref _excludeAreaBehind);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_REMOVE_LINEAR_BEHIND, ref _excludeLinearBehind);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_REMOVE_FLOOR_BEHIND, ref _excludeFloorBehind);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_REMOVE_CEILING_ABOVE, ref _excludeCeilingAbove);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_REMOVE_LINEAR_BEHIND_CEILING, ref _excludeLinearBehindCeiling);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_IS_REF_OBJECT, ref _isRefObject);
            // In a simple-format stream, a positive height alone makes the sector a reference
            // object. For example, height 200 with no reference flag still sets _isRefObject.
            if (stream.ReadField(SketchTag.ATTR_SKT_FN_HEIGHT, ref _height))
            {
                _isRefObject = _isRefObject || (stream.SimpleFormat && _height > 0);
            }
            // Base height is read only for reference objects, matching Write, and those objects
            // switch to the reference-object abbreviation prefix.
            if( _isRefObject )
            {
                stream.ReadField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, ref _baseHeight);
                AbbrevPrefix = RC.GetStr("REFERENCE_OBJECT_ABBREV");
            }

            // Streams before version 0x69 carry no orientation, so the constructor's +Y is kept.
            if (version >= 0x69)
            {
                stream.ReadField(SketchTag.ATTR_SKT_FN_ORIENTATION, ref _orientation);
            }

            if (version >= 0x6C)
            {
                stream.ReadField(SketchTag.ATTR_SKT_FN_SECTOR_COLOR, ref _refAreaColor);
                // Colours saved before version 0x79 were stored in BGR order and are converted to
                // ARGB here.
                if (version < 0x79)
                    _refAreaColor = DrawProps.BgrToArgb(_refAreaColor);
                stream.ReadField(SketchTag.ATTR_SKT_FN_SECTOR_TEXTURE_ID, ref _refAreaTextureID);
            }

            _renderMaterialSurface = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);
            _renderMaterialChimney = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_CHIMNEY);
            _renderMaterialChimneyCap = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_CHIMNEY_CAP);

            // The primary symbol tag is preferred. The legacy tag is read only when the primary
            // one is absent.
            if (!stream.ReadField(SketchTag.ATTR_SKT_FN_PRIMARY_SYMBOL_ID, ref _symbolID))
                stream.ReadField(SketchTag.ATTR_SKT_FN_SYMBOL_ID, ref _symbolID);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_UNDER_STAIRS, ref _underStairs);

            stream.ReadField(SketchTag.ATTR_SKT_FN_SLOPE_EQ, ref _slope );
            stream.ReadBool(SketchTag.ATTR_SKT_FN_IMAGE_TYPE, ref _imageRect);
            stream.ReadField(SketchTag.ATTR_SKT_FN_PI_TYPE, ref _piType);
            stream.ReadField(SketchTag.ATTR_SKT_FN_IMAGE_INSPECTION_IMAGE_ID, ref _imageInspectionImageId);

            stream.ReadField(SketchTag.ATTR_SKT_FN_ROOF_WIRE_HOLE_ID, ref _roofWireHoleID);

            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, ref _markedReplace);
            stream.ReadBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, ref _userMarkedReplace);
            stream.ReadField(SketchTag.ATTR_EQUIPMENT_DAYS, ref _equipmentDays);

            // The readings are read last, after every Sector field.
            ReadForReadings(stream);
            return true;
        }

        public override bool ConvertChildren()
        {
            if (!base.ConvertChildren())
                return false;
            return true;
        }

        public override bool ConvertClientData()
        {
            return true;
        }
        
        /// <summary>
        /// Collects Room's type IDs and then adds Sector, so a subclass can chain this call and
        /// append its own type.
        /// </summary>
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Room.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.Sector);
        }
        
        /// <summary>
        /// Builds a fresh type ID set containing Room's types plus Sector.
        /// </summary>
        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }

        /// <summary>
        /// Write emits the base record first, then the Sector fields by tag. Base height and height
        /// are written only for reference objects.
        /// </summary>
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SORT_ID, "SKT", (Int64)_planDisplaySortOrder);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_HIDE_MEASURE, _hideMeasure);

            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_GROUP_ID, _containGroupID, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_WALL_ID, _containWallID, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_PRE_CUSTOM_GROUP_CONTAIN_ID, _preCustomGroupContainGroupID, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_WALL_SURFACE, _containWallSurface);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_ROOF_FACE, _containRoofFace);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_WIRE_FACE, _containWireFace);
            stream.WriteField(SketchTag.ATTR_SKT_FN_CONTAIN_EXTERIOR_SURFACE, _containExteriorSurfaceID, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_REF_OBJECT, _isRefObject);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_AUTO_STRETCH, _autoStretch);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_HOLE, _hole);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_FLOORING_HOLE, _flooringHole);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_REMOVE_AREA_BEHIND, _excludeAreaBehind);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_REMOVE_LINEAR_BEHIND, _excludeLinearBehind);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_REMOVE_FLOOR_BEHIND, _excludeFloorBehind);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_REMOVE_LINEAR_BEHIND_CEILING, _excludeLinearBehindCeiling);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_REMOVE_CEILING_ABOVE, _excludeCeilingAbove);
            stream.WriteField(SketchTag.ATTR_SKT_FN_ORIENTATION, _orientation, true);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SECTOR_COLOR, _refAreaColor);
            stream.WriteField(SketchTag.ATTR_SKT_FN_SECTOR_TEXTURE_ID, _refAreaTextureID);
            if (_renderMaterialSurface != null)
                _renderMaterialSurface.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);
            if (_renderMaterialChimney != null)
                _renderMaterialChimney.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_CHIMNEY);
            if (_renderMaterialChimneyCap != null)
                _renderMaterialChimneyCap.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_CHIMNEY_CAP);

            if (_isRefObject)
            {
                stream.WriteField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, _baseHeight, false);
                stream.WriteField(SketchTag.ATTR_SKT_FN_HEIGHT, _height, true);
            }
            // The primary tag always carries the full symbol ID. The legacy tag carries it only
            // when Symbols.IsLegacy accepts it, and 0 otherwise.
            stream.WriteField(SketchTag.ATTR_SKT_FN_PRIMARY_SYMBOL_ID, _symbolID, true);
            int tempSymbolID = _symbolID;
            if (!Symbols.IsLegacy(_symbolID))
                _symbolID = 0;

            stream.WriteField(SketchTag.ATTR_SKT_FN_SYMBOL_ID, _symbolID, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_UNDER_STAIRS, _underStairs);

            stream.WriteField(SketchTag.ATTR_SKT_FN_SLOPE_EQ, _slope, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_IMAGE_TYPE, _imageRect);
            stream.WriteField(SketchTag.ATTR_SKT_FN_PI_TYPE, _piType);
            stream.WriteField(SketchTag.ATTR_SKT_FN_IMAGE_INSPECTION_IMAGE_ID, _imageInspectionImageId);

            stream.WriteField(SketchTag.ATTR_SKT_FN_ROOF_WIRE_HOLE_ID, _roofWireHoleID, false);

            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, _markedReplace);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, _userMarkedReplace);
            stream.WriteField(SketchTag.ATTR_EQUIPMENT_DAYS, _equipmentDays, false);

            // Restores the real symbol ID, which was temporarily replaced for the legacy tag.
            _symbolID = tempSymbolID;

            WriteForReadings(stream);
        }

        public override bool IncludeInFIFWrite()
        {
            return true;
        }
         
        /// <summary>
        /// Elevation views draw the sector exactly as the plan view does.
        /// </summary>
        public override void ElevationDisplay(DisplayParams dp)
        {
            PlanDisplay(dp);
        }

        public override bool SortPlanDisplay
        {
            get { return _symbolID > 0; }
        }

        #region Readings

        /// <summary>
        /// The readings constants below give each reading kind a minimum, a maximum, a step size
        /// and, for the fractional kinds, a number of decimal places. Days and saturation move in
        /// whole steps.
        /// </summary>
        private const double ReadingDayMinValue = 0;
        private const double ReadingDayMaxValue = 99;
        private const double ReadingDayIncrement = 1;

        /// <summary>
        /// Temperature may be negative, down to -100, and can go up to 212 in 0.1 steps.
        /// </summary>
        private const double ReadingTemperatureMinValue = -100;
        private const double ReadingTemperatureMaxValue = 212;
        private const double ReadingTemperatureIncrement = 0.1;
        private const int ReadingTemperatureDecimalPlaces = 1;

        private const double ReadingHumidityMinValue = 0;
        private const double ReadingHumidityMaxValue = 120;
        private const double ReadingHumidityIncrement = 0.1;
        private const int ReadingHumidityDecimalPlaces = 1;

        private const double ReadingGPPMinValue = 0;
        private const double ReadingGPPMaxValue = 10000;
        private const double ReadingGPPIncrement = 0.1;
        private const int ReadingGPPDecimalPlaces = 1;

        private const double ReadingHoursOfOperationMinValue = 0;
        private const double ReadingHoursOfOperationMaxValue = 24;
        private const double ReadingHoursOfOperationIncrement = 0.1;
        private const int ReadingHoursOfOperationDecimalPlaces = 1;

        private const double ReadingPintsExtractedMinValue = 0;
        private const double ReadingPintsExtractedMaxValue = 99;
        private const double ReadingPintsExtractedIncrement = 0.1;
        private const int ReadingPintsExtractedDecimalPlaces = 1;

        private const double ReadingSaturationMinValue = 0;
        private const double ReadingSaturationMaxValue = 100;
        private const double ReadingSaturationIncrement = 1;

        /// <summary>
        /// Created in the constructor, rebuilt as a new object in CopyFrom, and serialized by
        /// ReadForReadings and WriteForReadings after all other Sector fields.
        /// </summary>
        private Readings _readings;

        #endregion            
    }
}
