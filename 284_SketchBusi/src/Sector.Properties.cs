/*
 * Gives a sector two jobs: drawing its interior polygon with the openings of whatever contains it,
 * and answering the property system. GetGeometryRenderOpenings looks for a containing wall first
 * and a containing exterior surface second, then maps the sector and each opening polygon into
 * that container's elevation plane. There it crops the sector shape opening by opening and maps
 * the results back. RenderOpenings tessellates that output into the RenderList. The property
 * members work as a set: IsValidProperty decides which IDs apply, GetProperties lists them,
 * GetProperty fills values, ranges and read-only state, and several setters clear the render list
 * or raise UpdateFlag bits so dependent data is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    public partial class Sector : Room, ICanMarkReplace

    {
        /// <summary>
        /// Fills three outputs: tessPolys with the sector outline cropped by each opening,
        /// holePolys with openings that fall wholly inside it, and normal with the outline's
        /// facing. If no container is found, all three keep their empty or origin values.
        /// </summary>
        private void GetGeometryRenderOpenings(out Polygons tessPolys, out Polygons holePolys, out PointD normal)
        {
            tessPolys = new Polygons();
            holePolys = new Polygons();
            normal = PointD.Origin;

            // A containing wall takes priority, and container starts out as that wall. If there is
            // none, the exterior surface lookup below replaces it.
            var containWall = GetContainWall();
            Dimensioned container = containWall;
            ExteriorSurface containExteriorSurface = null;
            if (containWall == null)
            {
                // We can't find a containing wall
                ContainWallID = 0;
                containExteriorSurface = GetContainExteriorSurface();
                if (containExteriorSurface == null)
                {
                    // We can't find a containing wall or basement nor a containing curtain wall or deck
                    ContainExteriorSurfaceID = 0;
                    // Leaves the outputs empty, so RenderOpenings tessellates nothing for a sector
                    // with no container.
                    return;
                }

                container = containExteriorSurface;
            }

            // tToElevWall flattens geometry into the container's elevation plane so the 2D XY
            // intersection can be used, and tToElevSector maps results back to sector space. The
            // two wall-only transforms are filled but not read again in this method.
            var tToElevWall = new Transform();
            var tToElevSector = new Transform();
            var tFromWallToContainWall = new Transform();
            var tToContainWall = new Transform();
            var wallNormal = PointD.Error;

            if (containWall != null)
            {
                // ReSharper disable once PossibleNullReferenceException !! NEVER false because of check above
                GetWallTransforms(tFromWallToContainWall, tToContainWall);
                // _containWallSurface picks which face of the wall supplies the elevation frame
                // and normal. The same value is passed to GetSurfacePolys below so the openings
                // match that face.
                containWall.GetElevationTransforms(tToElevWall, tToElevSector, _containWallSurface);
                wallNormal = containWall.GetSurface(_containWallSurface).GetSurfaceNormal();
            }
            else
            {
                // ReSharper disable once PossibleNullReferenceException !! NEVER false because of check above
                containExteriorSurface.GetElevationTransforms(tToElevWall, tToElevSector);
                wallNormal = containExteriorSurface.GetFaceNormal();
            }

            // Get our polygons in the same basic plane so we can do useful boolean operations on them
            var basePoly = new Polygon(_interiorPoly);
            // Turns the sector outline to face the same way as the container surface. This is
            // skipped when no normal is available (error point).
            if (!wallNormal.IsError() && !wallNormal.IsEqual(basePoly.GetSurfaceNormal())) basePoly.Reverse();

            var cropPolys = new Polygons();
            var psect = new PolygonIntersect();
            var outPolys = new Polygons();
            var outHoles = new Polygons();
            var outLines = new Polygons();

            // The working list starts with the whole outline. Each opening then replaces it with
            // cropped pieces, so later openings act on the output of earlier ones.
            tessPolys.Add(basePoly);
            normal = basePoly.GetSurfaceNormal();

            var wallOpenings = new WallOpenings();

            if (containWall != null)
            {
                // For a wall, openings are gathered from every overlapping wall, not only the
                // containing one.
                wallOpenings = new WallOpenings(containWall.GetAllOverlappingWallOpenings());
            }
            else
            {
                wallOpenings = new WallOpenings(containExteriorSurface.GetWallOpenings());
            }

            foreach (var openWall in wallOpenings)
            {
                // One opening may give several surface polygons relative to the container, and
                // each is applied in turn.
                foreach (var wallOpen in openWall.GetSurfacePolys(container, _containWallSurface))
                {
                    if (wallOpen.IsEmpty()) continue;

                    wallOpen.Transform(tToElevWall);

                    // The opening's first vertex, now in elevation space, is used below to test
                    // whether a non-intersecting opening lies inside the sector piece.
                    var st = wallOpen.P0;

                    // cropPolys collects the pieces produced for this one opening polygon. It is
                    // cleared here because it replaced tessPolys after the previous one.
                    cropPolys.Clear();

                    foreach (var sectPoly in tessPolys)
                    {
                        // Works on a copy because sectPoly may be kept unchanged in sector space
                        // at the else branch, and transforming it in place would corrupt it.
                        var copySector = new Polygon();
                        copySector.Set(sectPoly);

                        copySector.Transform(tToElevWall);

                        // On success the output polygons replace this piece after being mapped
                        // back to sector space. The shared output lists are cleared so the next
                        // piece does not inherit them.
                        if (psect.IntersectXY(copySector, wallOpen, outPolys, outHoles, outLines))
                        {
                            foreach (var ip in outPolys)
                            {
                                basePoly = new Polygon(ip);
                                basePoly.Transform(tToElevSector);
                                cropPolys.Add(basePoly);
                            }

                            outPolys.Clear();
                            outHoles.Clear();
                            outLines.Clear();
                        }
                        else
                        {
                            // When the outlines do not cross, an opening whose start point is
                            // inside the piece (the true argument is passed through to the inside
                            // test) becomes a separate hole. The piece itself is kept as is.
                            if (copySector.IsPtInside(st, true))
                            {
                                basePoly = new Polygon(wallOpen);
                                basePoly.Transform(tToElevSector);
                                // Holes are wound against the sector normal, so in the combined
                                // list they face the opposite way to the outline pieces.
                                if (basePoly.GetSurfaceNormal() == normal)
                                    basePoly.Reverse();
                                holePolys.Add(basePoly);
                            }

                            cropPolys.Add(sectPoly);
                        }
                    }

                    // Swaps the cropped pieces in as the working set for the next opening polygon.
                    tessPolys.Clear();
                    foreach (var p in cropPolys)
                    {
                        // Intersection output may come back with either winding, so every piece is
                        // turned to match the outline normal before reuse.
                        if (!p.GetSurfaceNormal().IsEqual(normal))
                            p.Reverse();
                    }

                    tessPolys.AddRange(cropPolys);
                }
            }
        }

        private void RenderOpenings()
        {
            // Hole polygons are appended after the cropped pieces so one tessellation pass handles
            // both. They are told apart only by their opposite winding.
            GetGeometryRenderOpenings(out var tessPolys, out var holePolys, out var normal);

            tessPolys.AddRange(holePolys);

            // For normal or mode rendering the RenderList should be generally empty
            if (RenderListIsEmpty())
            {
                // No texturing ... so use the area color only
                // Tesselate the polygons and use the compression in the provided API
               
                var tex = new Texture(_refAreaTextureID, Host);
                // An ID of 0 means the area texture did not resolve, and that selects the
                // flat-colour path below.
                var id = tex.GetID();
                var tess = new TessInfo();

                tess.Tesselate(tessPolys, normal);
                
                if (id != 0)
                {

                    // Texture coordinates are computed from the tessellation, anchored at the
                    // outline's first point and using +Z as the reference axis.
                    var zPoint = new PointD(0,0,1);
                    var texPoints = new GeomD();
                    var firstPoint = _interiorPoly.P0;

                    tex.CalculateCoords(tess, firstPoint, zPoint, texPoints);
                    RenderList.TexturedPolygon(tess, texPoints.GetPoints(), id, 0);
                }
                else
                {
                    RenderList.Polygon(tess, 0);
                }

                
            }
        }

        
        /// <summary>
        /// The hole flag is locked while the sector sits on a wall. Every other ID defers to the
        /// base rule, and a null property counts as writable.
        /// </summary>
        protected override bool IsPropertyReadOnly(Property prop)
        {
            if (prop == null) return false;

            switch (prop.ID)
            {
                case PropID.IsHole:
                    return GetContainWall() != null;

                default:
                    return base.IsPropertyReadOnly(prop);
            }
        }

        /// <summary>
        /// Each object type must determine if the given property is valid.
        /// </summary>
        public override bool IsValidProperty(Property prop)
        {
            if (prop == null) return false;

            // Reading-specific validity overrides everything, and the switch is only reached when
            // that check does not decide the property.
            if (IsValidPropertyForReadings(prop, out var valid))
                return valid;

            switch (prop.ID)
            {
                // Removing unwanted properties
                case PropID.GroupType:
                case PropID.FloorHeight:
                case PropID.WallThickness:
                case PropID.CeilingType:
                case PropID.CeilingHeight:
                case PropID.FloorConstruction:
                case PropID.FootingConstruction:
                case PropID.WallConstruction:
                    return false;

                // Ref objects only
                case PropID.RemoveAreaBehind:
                case PropID.RemoveLinearBehind:
                case PropID.RemoveLinearBehindCeiling:
                case PropID.RemoveFloorBehind:
                case PropID.RemoveCeilingAbove:
                    var isValid = IsRefObject;
                    if (GetContainGroup().IsA(TypeID.StdRoof2)) isValid = false;
                    return isValid;
                case PropID.Height:
                case PropID.BaseHeight:
                case PropID.FloorAbove:
                case PropID.IsSloped:
                    return IsRefObject;

                // Normal areas only
                case PropID.IsHole:
                    return !IsRefObject;

                case PropID.SectorSlope:
                    // Slope is offered only for a reference object whose current slope, read back
                    // through GetProperty, is greater than zero.
                    if (IsRefObject)
                    {
                        var prop1 = new Property(PropID.SectorSlope, GetIsMetric());
                        GetProperty(PropID.SectorSlope, prop1);

                        return SktMath.DoubleGT((double) prop1.Value, 0d);

                    }

                    return false;
                // on roofs
                case PropID.AutoStretch:
                    // Auto-stretch is hidden on roofs and for reference objects.
                    return GetContainRoof() == null && !IsRefObject;

                // All have these
                case PropID.COLOR:
                case PropID.TEXTUREID:
                case PropID.DISPLAYLAYER:
                    return true;

                case PropID.RenderMaterialSectorChimney:
                case PropID.RenderMaterialSectorChimneyCap:
                    return IsChimney();

                case PropID.FloorUserLayDirection:
                case PropID.FloorGroupLayDirection:
                case PropID.FloorUseScrap:
                case PropID.FloorMaxFillPieces:
                case PropID.FloorMinimumFillCut:
                case PropID.FloorMinimumFillCutWidth:
                case PropID.FloorSeamOvercut:
                case PropID.FloorRoomOvercut:
                    return HasFlooring(true);

                // Normal Area only
                case PropID.ShowLabel:
                    // The label option is only offered when no symbol is attached (SymbolID 0 or
                    // negative).
                    return SymbolID <= 0;

                case PropID.IsFlooringHole:
                    // A sector that is already a full hole cannot also be a flooring hole.
                    // Otherwise the option is offered unless the container is a StdRoof2.
                    if (_hole)
                    {
                        return false;
                    }

                    return !GetContainGroup().IsA(TypeID.StdRoof2);
                case PropID.EquipmentDays:
                    // All three equipment properties share the same switch: HasEquipmentDays.
                    return HasEquipmentDays;
                case PropID.EquipmentType:
                    return HasEquipmentDays;
                case PropID.EquipmentName:
                    return HasEquipmentDays;
                default:
                    return base.IsValidProperty(prop);
            }
        }

        /// <summary>
        /// Setting routes through SetHole and then raises area, measurement and property-list
        /// updates, because a hole changes area totals and which properties apply.
        /// </summary>
        public bool Hole
        {
            get => _hole;
            set
            {
                SetHole(value);
                UpdateFlag |= UpdateType.Area | UpdateType.MEASUREMENTS | UpdateType.UpdatePropertyList;
            }
        }

        public bool FlooringHole => _flooringHole;

        public bool ExcludeAreaBehind
        {
            get => _excludeAreaBehind;
            set => _excludeAreaBehind = value;
        }

        public bool ExcludeLinearBehind
        {
            get => _excludeLinearBehind;
            set => _excludeLinearBehind = value;
        }

        public bool ExcludeLinearBehindCeiling
        {
            get => _excludeLinearBehindCeiling;
            set => _excludeLinearBehindCeiling = value;
        }

        public bool ExcludeFloorBehind
        {
            get => _excludeFloorBehind;
            set => _excludeFloorBehind = value;
        }

        public bool ExcludeCeilingAbove
        {
            get => _excludeCeilingAbove;
            set => _excludeCeilingAbove = value;
        }

        public string PiType
        {
            get => _piType;
            set => _piType = value;
        }

        public bool AutoStretch
        {
            get => _autoStretch;
            set => _autoStretch = value;
        }

        /// <summary>
        /// The sign of _baseHeight carries the above/below relation. Values under
        /// DimDefs.MinRefObjBase force FloorAbove off, and a positive value is stored negated when
        /// FloorAbove is off. For example, 500 with FloorAbove off is stored as -500, and
        /// GetProperty negates it back to 500 for display. A value of 0 stays 0.
        /// </summary>
        public double BaseHeight
        {
            get => _baseHeight;
            set
            {
                if (value < DimDefs.MinRefObjBase) FloorAbove = false;
                _baseHeight = value;
                if (value > 0 && !FloorAbove) _baseHeight = -_baseHeight;
                // Height and base changes alter the 3D shape, so cached render output is dropped
                // and dependent data is flagged for rebuild.
                RenderListClear();
                UpdateFlag |= UpdateType.Area | UpdateType.MEASUREMENTS | UpdateType.UpdatePropertyList;
            }
        }

        public double Height
        {
            get => _height;
            set
            {
                _height = value;
                RenderListClear();
                UpdateFlag |= UpdateType.Area | UpdateType.MEASUREMENTS | UpdateType.UpdatePropertyList;
            }
        }

        public PointD Orientation
        {
            get => _orientation;
            set => _orientation = value;
        }

        /// <summary>
        /// Changing between reference object and area changes what is drawn, so the cached render
        /// list is cleared.
        /// </summary>
        public bool IsRefObject
        {
            get => _isRefObject;
            set
            {
                _isRefObject = value;
                RenderListClear();
            }
        }

        public SktFaceID ContainRoofFace
        {
            get => _containRoofFace;
            set => _containRoofFace = value;
        }

        public SktFaceID ContainWireFace
        {
            get => _containWireFace;
            set => _containWireFace = value;
        }

        public int ContainWallSurface
        {
            get => _containWallSurface;
            set => _containWallSurface = value;
        }

        public SktID ContainWallID
        {
            get => _containWallID;
            set => _containWallID = value;
        }

        public SktID ContainExteriorSurfaceID
        {
            get => _containExteriorSurfaceID;
            set => _containExteriorSurfaceID = value;
        }

        public SktID PreCustomGroupContainGroupID
        {
            get => _preCustomGroupContainGroupID;
            set => _preCustomGroupContainGroupID = value;
        }

        // Sector settings

        public int SymbolID
        {
            get => _symbolID;
            set => _symbolID = value;
        }

        public bool HideMeasurements
        {
            get => _hideMeasure;
            set => _hideMeasure = value;
        }

        public bool IsImageRect
        {
            get => _imageRect;
            set => _imageRect = value;
        }



        /// <summary>
        /// Used only when drawing image rects, to pick highlight or invalid colouring.
        /// </summary>
        public bool IsValidOnRoof { get; set; }

        /// <summary>
        /// Fixing the width locks only the horizontal walls that are SectorWalls. Releasing it
        /// unlocks every sector wall, so the two directions do not touch the same set of walls.
        /// </summary>
        public override bool FixedWidth
        {
            get => base.FixedWidth;
            set
            {
                base.FixedWidth = value;

                if (value)
                {
                    var hWalls = GetHorizontalWalls();
                    foreach (var w in hWalls)
                    {
                        if (w is SectorWall sectorWall)
                            sectorWall.IsFixedLength = true;
                    }
                }
                else
                {
                    var walls = GetSectorWalls();
                    foreach (var w in walls) w.IsFixedLength = false;
                }
            }
        }

        /// <summary>
        /// These three flags are derived from PIElementType alone and have no stored state.
        /// </summary>
        public bool IsSkylight => PIElementType == PI_TYPE_SKYLIGHT;

        public bool IsRoofPanel => PIElementType == PI_TYPE_ROOFING_PANEL;

        public bool AllowMarkReplace => PIElementType == PI_TYPE_ATTIC_VENT;

        /// <summary>
        /// Equal values return early so OnMarkReplaceChanged fires only on a real change.
        /// UserMarkedReplace below follows the same rule.
        /// </summary>
        public bool MarkedReplace
        {
            get => _markedReplace;
            set
            {
                if (value == _markedReplace) return;
                _markedReplace = value;
                OnMarkReplaceChanged();
            }
        }

        public bool UserMarkedReplace
        {
            get => _userMarkedReplace;
            set
            {
                if (value == _userMarkedReplace) return;
                _userMarkedReplace = value;
                OnMarkReplaceChanged();
            }
        }

        /// <summary>
        /// Returns the level's cached lines for this sector when present. Otherwise it builds them
        /// from the sloped outline's sides, linked to a group ID chosen from whatever contains the
        /// sector.
        /// </summary>
        public List<IRenderImageInspectionCache> GetInspectionDrawInfoCache(DisplayParams dp)
        {
            var level = GetLevel();

            var cachedLines = level.GetInspectionDrawCache(ID);

            if (cachedLines != null)
            {
                return cachedLines;
            }

            // Sectors that are neither image rects nor of roof or structural class get null
            // without anything being written to the cache.
            if (!IsImageRect && PIElementClass != PI_CLASS_ROOF && PIElementClass != PI_CLASS_STRUCTURAL)
            {
                return null;
            }
                

            SktID groupID;

            // Group ID choice runs in this order: roof face gives the containing StdRoof2; wire
            // face gives the matching face inside the wireframe group; an exterior surface gives
            // its own ID. A failed lookup yields 0.
            if (ContainRoofFace != SktFaceID.None)
            {
                groupID = GetByID<StdRoof2>(ContainGroupID)?.ID ?? 0;
            }
            else if (ContainWireFace != SktFaceID.None)
            {
                var rwfg = GetByID<RoofWireFrameGroup>(ContainGroupID);

                if (rwfg == null)
                {
                    return null;
                }

                groupID = rwfg.RWF2.GetFaceByFaceID(ContainWireFace)?.ID ?? 0;
            }
            else if (ContainExteriorSurfaceID != 0)
            {
                groupID = GetByID<ExteriorSurface>(ContainExteriorSurfaceID)?.ID ?? 0;
            }
            else
            {
                // With no roof, wire face or exterior surface, null is stored in the level cache
                // for this ID before returning.
                level.SetInspectionDrawCache(ID, null);
                return null;
            }

            var sides = GetSlopedPoly().GetSides();

            if (IsImageRect)
            {
                const string testSquare = "Test Square";
                const string sectionRoof = PI_CLASS_ROOF;

                // Image rects are hidden entirely when the selective view for the test-square roof
                // section is set to HIDE.
                if (GetSelectiveViewMode(testSquare, sectionRoof, dp) == SelectiveViewMode.HIDE)
                {
                    return null;
                }

                // Image rects are outlined at thickness 2, in highlight colour when valid on the
                // roof and in the invalid colour otherwise.
                var drawProp = IsValidOnRoof
                    ? DrawProps.GetDrawProp(DrawingProps.HIGHLIGHT)
                    : DrawProps.GetDrawProp(DrawingProps.INVALID);

                var color = drawProp.LineColor;
                const double thickness = 2;

                return Level.BuildImageInspectionCacheAsLines(ID, groupID, level, sides, color, thickness, 0, 0, true);
            }

            // Other sectors take colour, thickness, style and emphasis from the level's shared
            // settings for the display parameters.
            Level.SetImageInspectionCacheDrawSettings(dp, this, out var color2, out var thickness2, out var style2, out var emphasis);
            return Level.BuildImageInspectionCacheAsLines(ID, groupID, level, sides, color2, thickness2, style2, emphasis);
        }

        public override void GetProperties(Properties props)
        {
            // The standard dimension, flooring and reference-object entries are listed only for
            // plain sectors with no reading type and no equipment days. Equipment sectors show
            // just the equipment set.
            if (ReadingType == Readingtype.None && !HasEquipmentDays)
            {
                GetPropertiesDimensioned(props);

                if (_symbolID > 0) AddProperty(PropID.DISPLAYLAYER, props);

                AddProperty(PropID.BaseHeight, props);
                AddProperty(PropID.FloorAbove, props);
                AddProperty(PropID.Height, props);

                AddProperty(PropID.FloorUserLayDirection, props);
                AddProperty(PropID.FloorGroupLayDirection, props);
                AddProperty(PropID.FloorMinimumFillCut, props);
                AddProperty(PropID.FloorMinimumFillCutWidth, props);
                AddProperty(PropID.FloorSeamOvercut, props);
                AddProperty(PropID.FloorRoomOvercut, props);
                AddProperty(PropID.FloorUseScrap, props);
                AddProperty(PropID.FloorMaxFillPieces, props);
                // Hole flags are not offered on vertical sectors.
                if (!IsVertical)
                {
                    AddProperty(PropID.IsHole, props);
                    AddProperty(PropID.IsFlooringHole, props);
                }

                AddProperty(PropID.RemoveAreaBehind, props);
                AddProperty(PropID.RemoveLinearBehind, props);
                AddProperty(PropID.RemoveFloorBehind, props);
                AddProperty(PropID.RemoveLinearBehindCeiling, props);
                AddProperty(PropID.RemoveCeilingAbove, props);
                AddProperty(PropID.AutoStretch, props);
                AddProperty(PropID.IsSloped, props);
                AddProperty(PropID.SectorSlope, props);
            }

            if (HasEquipmentDays)
            {
                AddProperty(PropID.Name, props);
                AddProperty(PropID.EquipmentDays, props);
                AddProperty(PropID.EquipmentType, props);
                AddProperty(PropID.EquipmentName, props);
            }

            // Reading properties are always appended last, whatever branch ran above.
            GetPropertiesForReadings(props);
        }

        public override bool GetProperty(PropID id, Property prop)
        {
            // Inspection and image point filters become read-only while either inspection mode is
            // on. This runs before any value is filled.
            if (prop.Category == PROP_GROUP_ID.INSPECTION_POINT_FILTER ||
                prop.Category == PROP_GROUP_ID.IMAGE_POINT_FILTER)
            {
                if (ValbenixItemsModeIsOn() || ImageInspectionModeIsOn() )
                {
                    prop.ReadOnly = true;
                }
            }
                

            // Reading properties are answered first, and a handled one ends the call.
            if (GetPropertyForReadings(id, prop))
                return true;

            switch (id)
            {
                case PropID.COLOR:
                    prop.Value = _refAreaColor;
                    break;

                case PropID.TEXTUREID:
                    prop.Value = _refAreaTextureID;
                    break;

                case PropID.RenderMaterialSurface:
                    prop.Value = _renderMaterialSurface;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_SURFACE;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.RenderMaterialSectorChimney:
                    prop.Value = _renderMaterialChimney;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.RenderMaterialSectorChimneyCap:
                    prop.Value = _renderMaterialChimneyCap;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_SECTOR_CHIMNEY_CAP;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.DISPLAYLAYER:
                    prop.Value = SortOrder;
                    prop.SetRange(0, 10, 1);
                    break;

                case PropID.Type:
                    // A reference object shows its type as a single fixed option. Other sectors
                    // defer to the base type list.
                    if (IsRefObject)
                    {
                        prop.Value = SketchType;
                        prop.AddOption(SketchType, RC.GetStr("REFERENCE_OBJECT"));
                    }
                    else
                    {
                        return base.GetProperty(id, prop);
                    }

                    break;

                case PropID.IsHole:
                    prop.Value = _hole;
                    prop.UIName = RC.GetStr("HOLE");
                    break;

                case PropID.AutoStretch:
                    prop.Value = _autoStretch;
                    prop.UIName = RC.GetStr("AUTO_STRETCH");
                    // Auto-stretch shows but cannot be edited inside a StdRoof2.
                    var containingGroup = GetContainGroup();
                    if (containingGroup.IsA(TypeID.StdRoof2))
                    {
                        prop.ReadOnly = true;
                    }

                    break;

                case PropID.IsFlooringHole:
                    prop.Value = _flooringHole;
                    prop.UIName = RC.GetStr("FLOORING_HOLE");
                    break;

                case PropID.RemoveAreaBehind:
                    prop.Value = _excludeAreaBehind;
                    prop.UIName = RC.GetStr("REMOVE_AREA_BEHIND");
                    prop.SortIndex = 3;
                    break;

                case PropID.RemoveLinearBehind:
                    prop.Value = _excludeLinearBehind;
                    prop.UIName = RC.GetStr("REMOVE_LINEAR_BEHIND");
                    prop.SortIndex = 1;
                    break;

                case PropID.RemoveLinearBehindCeiling:
                    prop.Value = _excludeLinearBehindCeiling;
                    prop.UIName = RC.GetStr("REMOVE_LINEAR_BEHIND_CEILING");
                    prop.SortIndex = 2;
                    break;

                case PropID.RemoveFloorBehind:
                    prop.Value = _excludeFloorBehind;
                    prop.UIName = RC.GetStr("REMOVE_FLOOR_BEHIND");
                    prop.SortIndex = 4;
                    break;

                case PropID.RemoveCeilingAbove:
                    prop.Value = _excludeCeilingAbove;
                    prop.UIName = RC.GetStr("REMOVE_CEILING_ABOVE");
                    prop.SortIndex = 5;
                    break;

                case PropID.BaseHeight:
                    // Shows the magnitude with the sign removed, as stored by the BaseHeight
                    // setter. The direction appears separately as FloorAbove.
                    prop.Value = FloorAbove ? _baseHeight : -_baseHeight;
                    prop.UIName = RC.GetStr("DIST_FROM_FLOOR");
                    prop.SetRange(0, DimDefs.MaxRefObjBase, MIN_3D_FLOOR_OFFSET);
                    break;

                case PropID.FloorAbove:
                    prop.Value = FloorAbove ? RELATION_TO_LEVEL.ABOVE : RELATION_TO_LEVEL.BELOW;
                    prop.AddOption(RELATION_TO_LEVEL.ABOVE, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                    prop.AddOption(RELATION_TO_LEVEL.BELOW, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                    break;

                case PropID.Height:
                    prop.Value = _height;
                    prop.UIName = RC.GetStr("HEIGHT");
                    prop.SetRange(DimDefs.MinRefObjHeight, DimDefs.MaxRefObjHeight, MIN_3D_FLOOR_OFFSET);
                    break;

                case PropID.IsSloped:
                    // IsSloped is derived by reading SectorSlope through this same method: true
                    // when the slope exceeds zero, and read-only whenever the slope is.
                    var pro = new Property(PropID.SectorSlope, GetIsMetric());
                    GetProperty(PropID.SectorSlope, pro);

                    prop.Value = SktMath.DoubleGT((double) pro.Value, 0d);
                    prop.ReadOnly = pro.ReadOnly;
                    break;

                case PropID.SectorSlope:
                    double origSlope;
                    var container = GetContainGroup();
                    // Sectors directly on a level, document or no group keep their own editable
                    // _slope. Any other container makes the slope read-only.
                    if (container == null || container.IsA(TypeID.Level) || container.IsA(TypeID.Document))
                    {
                        origSlope = _slope;
                    }
                    else
                    {
                        // All sloped sector objects should be a part of roof at some point
                        if (_containRoofFace != SktFaceID.None &&
                            (container.IsA(TypeID.Roof2) || container.IsA(TypeID.RoofWireFrameGroup) || container.IsA(TypeID.RoofWireFace)))
                        {
                            // Slope is taken from the sector's own plane and divided by 1524 to
                            // give the stored unit. For example, a plane slope of 3048 gives
                            // origSlope 2.
                            GetMostTruthfulPlaneEq(out var planePrime);
                            origSlope = planePrime.GetSlopeSKU()/1524.0;
                        }
                        else
                        {
                            origSlope = 0;
                        }

                        prop.ReadOnly = true;
                    }

                    // Non-metric shows the slope scaled back by 1524. Metric converts that same
                    // value to degrees and shows one decimal place.
                    if (!GetIsMetric())
                    {
                        prop.Value = origSlope * 1524;
                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, MIN_3D_FLOOR_OFFSET);
                        prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    }
                    else
                    {
                        prop.PropType = PROP_TYPE.DECIMAL;
                        prop.Value = SysCore.SlopeToDegree(origSlope * 1524);
                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, 1);
                        prop.DecimalPlaces = 1;
                    }
                    break;

                case PropID.FloorUserLayDirection:
                    prop.Value = FloorUserLayDirection;
                    break;

                case PropID.FloorGroupLayDirection:
                    prop.Value = FloorGroupLayDirection;
                    break;

                case PropID.FloorMaxFillPieces:
                    prop.Value = _maxNumFillPieces;
                    // Fill-piece count is limited to 1 to 100. The overcut and cut settings below
                    // use the shared 3D offset step.
                    prop.SetRange(1, 100, 1);
                    break;

                case PropID.FloorMinimumFillCut:
                    prop.Value = _flooringMinFillCut;
                    prop.SetRange(MIN_3D_FLOOR_OFFSET, 152400, MIN_3D_FLOOR_OFFSET);
                    break;

                case PropID.FloorUseScrap:
                    prop.Value = _useFloorScrap;
                    break;

                case PropID.FloorMinimumFillCutWidth:
                    prop.Value = _flooringMinFillCutWidth;
                    prop.SetRange(0, 9144, MIN_3D_FLOOR_OFFSET);
                    break;

                case PropID.FloorSeamOvercut:
                    prop.Value = _seamOverCut;
                    prop.SetRange(0, 18288, MIN_3D_FLOOR_OFFSET);
                    break;

                case PropID.FloorRoomOvercut:
                    prop.Value = _roomOverCut;
                    prop.SetRange(0, 18288, MIN_3D_FLOOR_OFFSET);
                    break;
                case PropID.EquipmentDays:
                    prop.Value = EquipmentDays;
                    prop.DecimalPlaces = 2;
                    // Equipment days range over 0 to 999 in quarter steps, shown to two decimals.
                    prop.SetRange(0, 999, 0.25);
                    break;
                case PropID.EquipmentType:
                    prop.Value = GetEquipmentType_Value();
                    prop.ReadOnly = true;
                    break;
                case PropID.EquipmentName:
                    prop.Value = GetEquipmentName_Value();
                    // Each name option's label is looked up from the resource key in the map.
                    foreach (var kvp in GetEquipmentName_Map())
                    {
                        prop.AddOption(kvp.Key, RC.GetStr(kvp.Value));
                    }
                    break;
                default:
                    // Unhandled IDs go to the dimensioned-object handler, not the Room base. Every
                    // case that breaks out of the switch reports success.
                    return GetPropertyDimensioned(id, prop);
            }

            return true;
        }
    }
}
