/*
 * Writes a wall opening's saved fields to the sketch output stream, sends the elevation, plan and
 * camera display passes to one shared Display call, and builds the property entries the editor
 * shows for the opening. Write puts the base-class fields first and then the opening's own tags in
 * a fixed order, with some groups present only for certain opening types, shapes or an arced wall.
 * GetProperties picks which property IDs appear, GetDependentProps names the base-height entries
 * that must be refreshed together when one changes, and GetProperty fills the value, options,
 * range and image of each entry. All three read the same state: _openingType, _shape, _flags and
 * the door and window info.
 */
using System;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    public partial class WallOpening 
        : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
    {
        /// <summary>
        /// Sketch is a streaming based file format.  The object will be asked to 
        /// write out all of its save worthy fields.
        /// </summary>
        /// <param name="stream"></param>
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_TYPE",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.WOPTypeID"
        )]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_SHAPE",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.WOPShapeID"
        )]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_OPENING_POS",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.WOPPosID"
        )]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DOOR_TYPE",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.DoorTypeID"
        )]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_DOOR_STYLE",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.DoorStyleID"
        )]
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_WINDOW_TYPE",
            TypeOfData = SktTypeOfData.type_enumeration,
            FullEnumName = "Sketch.Interface.WindowStyleID"
        )]
        public override void Write(OutStream stream)
        {
            // Inherited fields are written before anything else, so the tags below always follow
            // the base-class tags in the stream.
            base.Write(stream);

            stream.WriteField(SketchTag.ATTR_SKT_FN_POLYGON, _centerPoly, true);

            stream.WriteField(SketchTag.ATTR_SKT_FN_BASE_HEIGHT, _baseHeight, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_FLAGS, _flags, true);

            stream.WriteField(SketchTag.ATTR_SKT_FN_TYPE, (int)_openingType, true);

            // Both shape tags are always written, and only one of them holds the real value. For
            // example, shape value 6 writes NEW_SHAPE=6 and SHAPE=0, while shape value 3 writes
            // NEW_SHAPE=0 and SHAPE=3.
            if ((int)_shape > 4)
            {
                // WOPShapeID enum got new shapes
                stream.WriteField(SketchTag.ATTR_SKT_FN_NEW_SHAPE, (int)_shape, false);
                stream.WriteField(SketchTag.ATTR_SKT_FN_SHAPE, 0, true);
            }
            else
            {
                stream.WriteField(SketchTag.ATTR_SKT_FN_NEW_SHAPE, 0, false);

                stream.WriteField(SketchTag.ATTR_SKT_FN_SHAPE, (int)_shape, true);
            }

            stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, _color, false);
            stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, _textureID, false);

            // Each material writes itself only when present. A null material writes no tag at all,
            // not an empty one.
            _renderMaterialOpening?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_OPENING, false);
            _renderMaterialTrimExterior?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_TRIM_EXTERIOR, false);
            _renderMaterialTrimInterior?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_TRIM_INTERIOR, false);

            stream.WriteField(SketchTag.ATTR_SKT_FN_OPENING_POS, (int)OpeningPos, false);

            stream.WriteBool(SketchTag.ATTR_SKT_FN_DOUBLE_DOOR_MANUALLY_SET, _doubleDoorManuallySet, false);

            // Door type, style and angle are written only for doors. Other opening types leave
            // these tags out.
            if (_openingType == WOPTypeID.SKT_WOP_DOOR)
            {
                stream.WriteField(SketchTag.ATTR_SKT_FN_DOOR_TYPE, (int)_doorInfo.type, true);
                stream.WriteField(SketchTag.ATTR_SKT_FN_DOOR_STYLE, (int)_doorInfo.style, false);
                stream.WriteField(SketchTag.ATTR_SKT_FN_DOOR_ANGLE, _doorInfo.angle, false);
            }

            // The window type tag is written only for windows.
            if (_openingType == WOPTypeID.SKT_WOP_WINDOW)
            {
                stream.WriteField(SketchTag.ATTR_SKT_FN_WINDOW_TYPE, (int)_windowInfo.type, true);
            }

            // Side A and B heights are written for windows and standard openings. Any other type
            // leaves both out.
            if (_openingType == WOPTypeID.SKT_WOP_WINDOW || _openingType == WOPTypeID.SKT_WOP_STANDARD)
            {
                stream.WriteField(SketchTag.ATTR_SKT_FN_WINDOW_AHEIGHT, _sideAHeight, false);
                stream.WriteField(SketchTag.ATTR_SKT_FN_WINDOW_BHEIGHT, _sideBHeight, false);
            }

            // The deduct threshold is written for every opening type whose numeric value is not
            // -1.
            if ((int)_openingType != -1)
            {
                stream.WriteField(SketchTag.ATTR_SKT_FN_DEF_DEDUCTOPENINGAREA, DeductOpeningArea, false);
            }

            // The arc's center, start and end points are written only when the opening carries a
            // wall arc.
            if (_wallArc.HasValue)
            {
                Arc arc = _wallArc.Value;
                stream.WriteField(SketchTag.ATTR_SKT_FN_WO_ARC_CENTER, arc.Center, false);
                stream.WriteField(SketchTag.ATTR_SKT_FN_WO_ARC_START, arc.StartPt, false);
                stream.WriteField(SketchTag.ATTR_SKT_FN_WO_ARC_END, arc.EndPt, false);
            }

            // A custom shape always writes its polygon tag. When _customPoly is null, an empty
            // Polygon is written in its place.
            if (_shape == WOPShapeID.SKT_WSH_CUSTOM)
            {
                Polygon poly = this._customPoly ?? new Polygon();
                stream.WriteField(SketchTag.ATTR_SKT_FN_WO_CUSTOM_POLYGON, poly, false);
            }

            // These three replace and containment-barrier flags are written for every opening,
            // whatever its type.
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, _markedReplace, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, _userMarkedReplace, false);
            stream.WriteBool(SketchTag.ATTR_SKT_FN_IS_CONTAINMENT_BARRIER, _isContainmentBarrier, false);
        }

        public override bool IncludeInFIFWrite()
        {
            return true;
        }

        /// <summary>
        /// Elevation, plan and camera display all draw the opening with the same Display call.
        /// </summary>
        public override void ElevationDisplay(DisplayParams dp)
        {
            Display(dp);
        }
        public override void PlanDisplay(DisplayParams dp)
        {
            Display(dp);
        }

        /// <summary>
        /// The SkyNet pass draws the opening only when its parent is a RoofWall. With no parent, or
        /// any other parent type, nothing is drawn.
        /// </summary>
        public override void SkyNetDisplay(DisplayParams dp)
        {
            if (Parent != null && Parent.IsA(TypeID.RoofWall))
            {
                Display(dp);
            }
        }

        public override void ClearRenderList()
        {
            // The base class clears its render list first. The search below then walks every
            // descendant, because of the recursive flag, and collects only SharedHandrailProps
            // objects.
            base.ClearRenderList();
            //Marks all of the railings as dirty.
            foreach (SharedHandrailProps sharedHandrailProps in AllRecursiveOfTypes<SharedHandrailProps>(new TypeIDs(new[] { TypeID.SharedHandrailProps }), true))
            {
                sharedHandrailProps.MarkDirtyCode();
            }
        }

        public override void CameraDisplay(DisplayParams dp)
        {
            Display(dp);
        }
        public override void GetProperties(Properties props)
        {
            base.GetProperties(props);
            // The base-elevation dictionary is built before any property is added.
            // GetDependentProps later checks _beRelativeToDict to pick between the single interior
            // property and the five per-room ones.
            BuildBaseElevationDictionary();

            // allProps must end with a 0 entry. The loop stops at the first zero, and an array
            // with no zero would run past its end.
            for (int i = 0; allProps[i] != 0; i++)
            {
                AddProperty(allProps[i], props);
            }

            // Railing properties appear only for standard openings. GetProperty sends the same IDs
            // to RailProps for those openings.
            if (_openingType == WOPTypeID.SKT_WOP_STANDARD)
            {
                RailProps.GetProperties(props);
            }

            // Render materials and the containment-barrier flag are listed for every opening type.
            AddProperty(PropID.RenderMaterial, props);
            AddProperty(PropID.RenderMaterialTrimExterior, props);
            AddProperty(PropID.RenderMaterialTrimInterior, props);
            AddProperty(PropID.IsContainmentBarrier, props);
        }

        public override Properties GetDependentProps(Property prop, Properties props)
        {
            // When either argument is null, an empty list is returned and the base class is not
            // asked.
            if (prop == null || props == null) return new Properties(); ;
            // A null result from the base class becomes an empty list, so the cases below can
            // always add to it.
            Properties dependentProps = base.GetDependentProps(prop, props) ?? new Properties();
        
            switch (prop.ID)
            {
                // Changing the interior base height refreshes the exterior base height.
                case PropID.BaseHeightInterior:
                    dependentProps.AddFromOtherListByID(PropID.BaseHeightExterior, props);
                    break;
                case PropID.BaseHeightExterior:
                    // The exterior base height fans out differently depending on the dictionary.
                    // When the dictionary is empty, it refreshes the single interior property;
                    // otherwise it refreshes all five per-room properties.
                    if (_beRelativeToDict.Count == 0)
                        dependentProps.AddFromOtherListByID(PropID.BaseHeightInterior, props);
                    else
                    {
                        dependentProps.AddFromOtherListByID(PropID.BaseHeightInteriorRoom0, props);
                        dependentProps.AddFromOtherListByID(PropID.BaseHeightInteriorRoom1, props);
                        dependentProps.AddFromOtherListByID(PropID.BaseHeightInteriorRoom2, props);
                        dependentProps.AddFromOtherListByID(PropID.BaseHeightInteriorRoom3, props);
                        dependentProps.AddFromOtherListByID(PropID.BaseHeightInteriorRoom4, props);
                    }

                    break;
                case PropID.BaseHeightInteriorRoom0:
                case PropID.BaseHeightInteriorRoom1:
                case PropID.BaseHeightInteriorRoom2:
                case PropID.BaseHeightInteriorRoom3:
                case PropID.BaseHeightInteriorRoom4:
                    // A change to one room's base height refreshes the other four rooms but not
                    // itself. For example, a change to Room2 adds Room0, Room1, Room3 and Room4.
                    foreach (PropID pId in new[]
                    {
                        PropID.BaseHeightInteriorRoom0,
                        PropID.BaseHeightInteriorRoom1,
                        PropID.BaseHeightInteriorRoom2,
                        PropID.BaseHeightInteriorRoom3, 
                        PropID.BaseHeightInteriorRoom4
                    })
                    {
                        if(pId != prop.ID)
                            dependentProps.AddFromOtherListByID(pId, props);
                    }

                    break;
            }

            return dependentProps;

        }

        public override bool GetProperty(PropID id, Property prop)
        {
            // The && binds before the ||. So every DISPLAY and BEHAVIOR property is affected, but
            // a GENERAL property only when its value type is not MeasureWithOpt. The read-only
            // mark is set before the switch, so the cases below can still change it.
            if (prop.Category == PROP_GROUP_ID.DISPLAY ||
                prop.Category == PROP_GROUP_ID.BEHAVIOR ||
                prop.Category == PROP_GROUP_ID.GENERAL && prop.ValueType != typeof(MeasureWithOpt))
            {
                if (ValbenixItemsModeIsOn() || ImageInspectionModeIsOn())
                {
                    // No need to make options or dx,dy/Length/Angle measures readonly, as read-only if false already, and this keeps the readonly look from greying them out.
                    prop.ReadOnly = true;
                }
            }

            // Type is answered here and returns at once, so it never reaches the switch below.
            if (id == PropID.Type)
            {
                prop.Value = GetOpeningTypeUIName(_openingType);
                UpdateTypeImage(prop);
                return true;
            }

            // For standard openings, any ID handled by SharedBalusterProps goes to RailProps
            // before the switch. Such an ID never reaches the cases below.
            if (_openingType == WOPTypeID.SKT_WOP_STANDARD && SharedBalusterProps.IsHandledProp(id))
            {
                return RailProps.GetProperty(id, prop);
            }

            switch (id)
            {
                case PropID.COLOR:
                    prop.Value = this._color;
                    break;
                case PropID.TEXTUREID:
                    prop.Value = this._textureID;
                    break;
                case PropID.RenderMaterial:
                    prop.Value = _renderMaterialOpening;
                    break;
                case PropID.RenderMaterialTrimExterior:
                    prop.Value = _renderMaterialTrimExterior;
                    break;
                case PropID.RenderMaterialTrimInterior:
                    prop.Value = _renderMaterialTrimInterior;
                    break;
                // The current type is listed as its only option.
                case PropID.OpeningType:
                    prop.Value = _openingType;
                    prop.AddOption(_openingType, GetOpeningTypeUIName(_openingType));
                    UpdateTypeImage(prop);
                    break;
                case PropID.BaseHeightHeader:
                    prop.SortIndex = -2;
                    prop.Value = "";
                    break;
                case PropID.BaseHeight:
                    prop.SortIndex = -2;
                    prop.Value = this.BaseHeight;
                    // The range runs from 0 to DimDefs.MaxOpeningBase. The third argument is 50 in
                    // metric and ColinearDistEpsilon otherwise.
                    prop.SetRange(0, DimDefs.MaxOpeningBase, GetIsMetric() ? 50 : ColinearDistEpsilon);
                    prop.ImageResID = "illus.wop_base.png";
                    break;
                case PropID.BaseHeightInterior:
                    Dimensioned ownr;
                    double relVal = 0;
                    double roomElev = 0;
                    // The overlapping walls are searched for a room on either side whose span
                    // contains _baseElevationInSU. The span runs from the room floor, which is the
                    // level floor plus FloorLevelOffset, up to the level floor plus CeilingHeight.
                    // relVal is BaseElevation minus that room floor. For example, a level floor of
                    // 0, an offset of 100 and a BaseElevation of 900 give roomElev 100 and relVal
                    // 800.
                    if (IsValidProperty(prop))
                    {
                        WallBase wall = null;
                        foreach (Dimensioned dimensioned in GetAllOverlapingWalls())
                        {
                            if (dimensioned.IsA(TypeID.WallBase))
                            {
                                WallBase iterWall = (WallBase)dimensioned;
                                // Both sides of the wall are checked, index 0 and index 1. A side
                                // without a room is skipped.
                                for (int i = 0; i < 2; i++)
                                {
                                    Room room = iterWall.GetRoom(i);
                                    if (room != null)
                                    {
                                        Level level = room.GetLevel();
                                        roomElev = level.FloorElev + room.FloorLevelOffset;
                                        if (_baseElevationInSU >= roomElev &&
                                            _baseElevationInSU <= level.FloorElev + room.CeilingHeight)
                                        {
                                            wall = iterWall;
                                            relVal = this.BaseElevation - roomElev;
                                            break;
                                        }
                                    }
                                }

                                // The inner break ends only the side loop, so this check ends the
                                // wall loop on the first match.
                                if (wall != null) break;
                            }
                        }

                        // When no wall matches, this break leaves the whole switch. The property
                        // then gets no value, options or range here, and the method still returns
                        // true.
                        if (wall == null) break;
                    }

                    // maxRange stays 0 unless the owner is an ExteriorSurface. At or above the
                    // room floor, it is maxHeight minus Height minus |roomElev - minHeight|; below
                    // the floor, it is |roomElev - minHeight|. For example, maxHeight 3000, Height
                    // 1200, roomElev 100 and minHeight 0 give 1700.
                    double maxRange = 0;
                    ownr = GetOwner();
                    if (ownr != null && ownr.IsA(TypeID.ExteriorSurface))
                    {
                        ExteriorSurface gableWall = (ExteriorSurface)ownr;
                        double maxHeight = gableWall.GetHeight();
                        double minHeight = gableWall.GetMinHeight();
                        maxRange = SktMathExt.GE0(relVal) ? maxHeight - this.Height - Math.Abs(roomElev - minHeight) : Math.Abs(roomElev - minHeight);
                    }
                    // The cap at MaxOpeningBase is applied in every case. A non-gable owner
                    // therefore keeps a range of 0 to 0.
                    maxRange = Math.Min(maxRange, DimDefs.MaxOpeningBase);


                    prop.SortIndex = -2;
                    prop.AddOption(true, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                    prop.AddOption(false, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                    // The measure carries the distance without its sign and an above/below flag,
                    // where true is the "above" option. For example, relVal -300 shows as 300 with
                    // "below".
                    prop.Value = new MeasureWithOpt(Math.Abs(relVal), SktMathExt.GE0(relVal));
                    prop.SetRange(0, maxRange, GetIsMetric() ? 50 : ColinearDistEpsilon);
                    prop.ImageResID = "illus.wop_base.png";
                    break;
                case PropID.BaseHeightInteriorRoom0:
                case PropID.BaseHeightInteriorRoom1:
                case PropID.BaseHeightInteriorRoom2:
                case PropID.BaseHeightInteriorRoom3:
                case PropID.BaseHeightInteriorRoom4:
                    // A valid room property is filled by GetBaseHeightInteriorRoomProperty. An
                    // invalid one gets a zero "above" value and a 0 to 0 range.
                    if (IsValidProperty(prop))
                    {
                        GetBaseHeightInteriorRoomProperty(id, prop);
                    }
                    else
                    {
                        prop.AddOption(true, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                        prop.AddOption(false, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                        prop.Value = new MeasureWithOpt(0, true);
                        prop.SetRange(0, 0, GetIsMetric() ? 50 : ColinearDistEpsilon);
                        prop.ImageResID = "illus.wop_base.png";
                    }
                    break;
                case PropID.BaseHeightExterior:
                    bool readOnly = ValbenixItemsModeIsOn() || ImageInspectionModeIsOn();
                    double relVal2 = 0;
                    double maxRange2 = 0;
                    // The exterior base height is measured from the owner level's floor elevation.
                    // Its range comes from the Z values of gable points 3 and 0. For example,
                    // lvlElev 0, BaseElevation 500 and Height 1200 give relVal2 500 and a maximum
                    // of p2.Z - 1200. When relVal2 is negative, the maximum is |lvlElev - p1.Z|
                    // instead.
                    ownr = GetOwner();
                    if (ownr != null && ownr.IsA(TypeID.ExteriorSurface))
                    {
                        double lvlElev = ownr.GetLevel().FloorElev;
                        ExteriorSurface gableWall = (ExteriorSurface)ownr;
                        PointD p1 = gableWall.GetPoint(0);
                        PointD p2 = gableWall.GetPoint(3);
                        relVal2 = this.BaseElevation - lvlElev;
                        maxRange2 = SktMathExt.GE0(relVal2) ? p2.Z - this.Height - lvlElev : Math.Abs(lvlElev - p1.Z);
                    }

                    prop.SortIndex = -2;
                    prop.ImageResID = "illus.wop_base.png";
                    prop.AddOption(true, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                    prop.AddOption(false, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                    // The same mode test locks both the measure inside the value and the property
                    // itself.
                    prop.Value = new MeasureWithOpt(Math.Abs(relVal2), SktMathExt.GE0(relVal2)) {MeasureReadOnly = readOnly};
                    prop.ReadOnly = readOnly;
                    prop.SetRange(0, maxRange2, GetIsMetric() ? 50 : ColinearDistEpsilon);
                    break;
                case PropID.Width:
                    prop.SortIndex = -3;
                    prop.Value = this.Width;
                    // The width range starts at 762 and ends at the owner length returned by
                    // HelperGetLength, cut to an int. Its third argument is ColinearDistEpsilon
                    // even in metric.
                    prop.SetRange(762, (int)HelperGetLength(GetOwner()), ColinearDistEpsilon);
                    prop.ImageResID = "illus.wop_width.png";
                    break;
                case PropID.Height:
                    prop.SortIndex = -1;
                    // When bit 64 is set in _flags, the height is shown as 0 instead of the stored
                    // Height.
                    prop.Value = SktMath.IsFlagOn(_flags, 64u) ? 0 : this.Height;
                    prop.SetRange(762, DimDefs.MaxOpeningHeight, ColinearDistEpsilon);
                    prop.ImageResID = "illus.wop_ht.png";
                    break;
                case PropID.DeductOpeningHeader:
                    // When GetCalcDimVars is false, the header reads "No". Otherwise it shows the
                    // threshold converted by the unit divisor. For example, a DeductOpeningArea of
                    // 4,645,152 shows as 2.00 in non-metric units, and 5e7 shows as 2.00 in
                    // metric.
                    if (GetCalcDimVars() == false)
                    {
                        prop.Value = RC.GetStr("SKPROP_YESNO_NO");
                    }
                    else
                    {
                        bool isMetric = GetIsMetric();
                        double area = this.DeductOpeningArea / (isMetric ? 2.5e+07 : 2.322576e+06);
                        // "N2" formats the area with two decimals and group separators.
                        prop.Value = RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_GREATER_THAN") + " " + area.ToString("N2") + " " + (isMetric ? RC.GetStr("METERS_SQUARED") : RC.GetStr("SF"));
                    }
                    
                    prop.ReadOnly = true;
                    // The header is always read-only. Its label depends on the opening type:
                    // window, door, or the generic opening text.
                    prop.UIName = OpeningType == WOPTypeID.SKT_WOP_WINDOW ? RC.GetStr("SKPROPDEF_DEDUCT_WINDOW") :
                        OpeningType == WOPTypeID.SKT_WOP_DOOR ? RC.GetStr("SKPROPDEF_DEDUCT_DOOR") : RC.GetStr("SKPROPDEF_DEDUCT_OPENING");

                    prop.TextMask = "256c";
                    break;
                case PropID.DeductOpening:
                    prop.SortIndex = 2;
                    // The checkbox value comes from GetCalcDimVars, the same test the header above
                    // uses.
                    prop.Value = this.GetCalcDimVars();
                    prop.UIName = OpeningType == WOPTypeID.SKT_WOP_WINDOW ? RC.GetStr("SKPROPDEF_DEDUCT_WINDOW") :
                        OpeningType == WOPTypeID.SKT_WOP_DOOR ? RC.GetStr("SKPROPDEF_DEDUCT_DOOR") : RC.GetStr("SKPROPDEF_DEDUCT_OPENING");
					break;

                case PropID.DeductOpeningIfAreaGreaterThan:

                    // The threshold is edited between 0 and 1000 with two decimal places. It uses
                    // the same unit divisor as the header, and it turns read-only in the same two
                    // modes.
                    prop.SetRange(0, 1000, 1);
                    prop.DecimalPlaces = 2;

                    bool isMetric0 = GetIsMetric();
                    double measure0 = this.DeductOpeningArea / (isMetric0 ? 2.5e+07 : 2.322576e+06);
                    prop.Value = new MeasureWithOpt(measure0, isMetric0 ? RC.GetStr("METERS_SQUARED") : RC.GetStr("SF")) { MeasureReadOnly = ValbenixItemsModeIsOn() || ImageInspectionModeIsOn() };

                    prop.UIName = OpeningType == WOPTypeID.SKT_WOP_WINDOW ? RC.GetStr("SKPROPDEF_DEDUCT_WINDOW_IF_AREA_GREATER_THAN") :
                        OpeningType == WOPTypeID.SKT_WOP_DOOR ? RC.GetStr("SKPROPDEF_DEDUCT_DOOR_IF_AREA_GREATER_THAN") : RC.GetStr("SKPROPDEF_DEDUCT_OPENING_IF_AREA_GREATER_THAN");

                    prop.SortIndex = 3;

                    break;
                case PropID.Shape:
                    {
                        prop.SortIndex = 0;
                        prop.Value = this._shape;
                        bool isArcedWall = HelperIsArcedWall(GetOwner());
                        // Every shape ID from 0 up to Count is offered, with two exceptions.
                        // Custom is offered only when the opening is already custom. On an arced
                        // wall, any shape that IsShapeSupportedInArcedWall rejects is also left
                        // out.
                        for (int i = 0; i < (int)WOPShapeID.Count; ++i)
                        {
                            var shape = (WOPShapeID)i;
                            if (_shape != WOPShapeID.SKT_WSH_CUSTOM && shape == WOPShapeID.SKT_WSH_CUSTOM)
                            {
                                continue;
                            }

                            if (isArcedWall && !IsShapeSupportedInArcedWall(shape))
                            {
                                continue;
                            }

                            string shapeName = GetShapeUIName(shape);
                            prop.AddOption(shape, shapeName);
                        }

                        UpdateTypeImage(prop);
                    }
                    break;
                case PropID.WindowType:
                    prop.Value = _windowInfo.type;
                    // Every window style from 0 up to Count is offered.
                    for (var i = 0; i < (int)WindowStyleID.Count; ++i)
                    {
                        prop.AddOption((WindowStyleID)i, GetWindowTypeUIName((WindowStyleID)i));
                    }

                    UpdateTypeImage(prop);
                    break;
                case PropID.Grid:
                    prop.Value = this.WindowGrid;
                    prop.ImageResID = this.WindowGrid ? "illus.window_grid.png" : "illus.window_no_grid.png";
                    break;
                case PropID.DoorType:
                    prop.Value = this._doorInfo.type;

                    Dimensioned owner = GetOwner();
                    // A fence whose door is already a gate offers only the gate type. Every other
                    // owner offers all door types except the gate.
                    if (owner != null && owner.IsA(TypeID.Fence) && _doorInfo.type == DoorTypeID.SKT_DT_GATE)
                    {
                        prop.AddOption(DoorTypeID.SKT_DT_GATE, GetDoorTypeUIName(DoorTypeID.SKT_DT_GATE));
                    }
                    else
                    {
                        for (var i = 0; i < (int) DoorTypeID.Count; ++i)
                        {
                            var x = (DoorTypeID) i;
                            if (x == DoorTypeID.SKT_DT_GATE) 
                                continue;
                            prop.AddOption(x, GetDoorTypeUIName(x));
                        }
                    }

                    UpdateTypeImage(prop);
                    break;
                case PropID.DoorStyle:
                    // Door style is filled only for doors; any other type returns true with no
                    // value. A SHED door offers only the styles up to UNIFORMPANE, and the higher
                    // indexes are skipped.
                    if (_openingType == WOPTypeID.SKT_WOP_DOOR)
                    {
                        prop.Value = this._doorInfo.style;
                        bool isShed = this.DoorType == DoorTypeID.SHED;
                        for (var i = 0; i < (int)DoorStyleID.Count; ++i)
                        {
                            if (isShed && i > (int)DoorStyleID.UNIFORMPANE)
                            {
                                continue;
                            }

                            prop.AddOption((DoorStyleID)i, GetDoorStyleUIName((DoorStyleID)i));
                        }

                        UpdateTypeImage(prop);
                    }

                    break;
                case PropID.DoubleDoor:
                    // Double door is filled only for doors; any other type returns true with no
                    // value.
                    if (_openingType == WOPTypeID.SKT_WOP_DOOR)
                    {
                        prop.Value = this.DoubleDoor;
                        UpdateTypeImage(prop);
                    }

                    break;
                case PropID.DoorAngle:
                    // The door angle offers exactly three choices: 20, 45 and 90.
                    if (_openingType == WOPTypeID.SKT_WOP_DOOR)
                    {
                        prop.Value = this._doorInfo.angle;
                        prop.AddOption(20, "20");
                        prop.AddOption(45, "45");
                        prop.AddOption(90, "90");
                        UpdateTypeImage(prop);
                    }

                    break;
                case PropID.DoorSwing:
                    if (_openingType == WOPTypeID.SKT_WOP_DOOR)
                    {
                        // The swing is derived from GetDoorRotatesCW: clockwise rotation shows as
                        // right hand and any other as left hand.
                        prop.Value = GetDoorRotatesCW() ? DoorSwingID.RIGHT_HAND : DoorSwingID.LEFT_HAND;
                        prop.AddOption(DoorSwingID.RIGHT_HAND, RC.GetStr("SKWOPEN_RIGHT_HAND"));
                        prop.AddOption(DoorSwingID.LEFT_HAND, RC.GetStr("SKWOPEN_LEFT_HAND"));
                        UpdateTypeImage(prop);
                    }
                    break;
                case PropID.ToCeiling:
                    // The illustration changes with GoesToTopOfWall, showing either the "to top"
                    // image or the "not to top" image.
                    prop.Value = this.GoesToTopOfWall;
                    prop.ImageResID = this.GoesToTopOfWall ? "illus.missing_to_top.png" : "illus.missing_not_to_top.png";
                    break;
                case PropID.OpeningPos:
                    // All four opening positions are offered, whatever the current position is.
                    prop.Value = OpeningPos;
                    prop.AddOption(WOPPosID.WOP_POS_STANDARD, RC.GetStr("WOP_POS_STANDARD"));
                    prop.AddOption(WOPPosID.WOP_POS_END_TO_END, RC.GetStr("WOP_POS_END_TO_END"));
                    prop.AddOption(WOPPosID.WOP_POS_MISSING_ABOVE_STAIR, RC.GetStr("WOP_POS_MISSING_ABOVE_STAIR"));
                    prop.AddOption(WOPPosID.WOP_POS_MISSING_BELOW_STAIR, RC.GetStr("WOP_POS_MISSING_BELOW_STAIR"));
                    break;

                case PropID.OpeningAHeight:
                case PropID.OpeningBHeight:
                    prop.SortIndex = 2;
                    switch (id)
                    {
                        case PropID.OpeningAHeight:
                            prop.Value = _sideAHeight;
                            break;
                        case PropID.OpeningBHeight:
                            prop.Value = _sideBHeight;
                            break;
                    }

                    // Side heights range from 0 to MaxOpeningHeight minus BaseHeight. A higher
                    // base therefore leaves less room above it.
                    double max0 = DimDefs.MaxOpeningHeight - this.BaseHeight;
                    prop.SetRange(0, max0, GetIsMetric() ? 50 : ColinearDistEpsilon);
                    break;
                case PropID.OpeningPeakHeight:
                case PropID.OpeningSideHeight:
                    prop.SortIndex = 1;
                    // Peak height reads the same field as side B, and side height reads the same
                    // field as side A. Only the labels and sort order differ from the A/B case
                    // above.
                    switch (id)
                    {
                        case PropID.OpeningPeakHeight:
                            prop.Value = _sideBHeight;
                            break;
                        case PropID.OpeningSideHeight:
                            prop.Value = _sideAHeight;
                            break;
                    }

                    double max2 = DimDefs.MaxOpeningHeight - this.BaseHeight;
                    prop.SetRange(0, max2, GetIsMetric() ? 50 : ColinearDistEpsilon);
                    break;
                case PropID.IsContainmentBarrier:
                    // The containment-barrier flag is read through its property, not its field.
                    prop.Value = IsContainmentBarrier;
                    break;
                default:
                    // Any ID without a case here is answered by the base class, and its result is
                    // returned as is.
                    return base.GetProperty(id, prop);
            }

            // Every case that reaches this line returns true, including the door-only cases that
            // set nothing for other opening types.
            return true;
        }
    }
}
