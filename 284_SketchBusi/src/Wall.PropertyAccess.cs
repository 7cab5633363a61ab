/*
 * Maps the wall's editable settings to and from the generic Property objects, and adds a few
 * lifecycle helpers. GetProperty fills a Property from one of three places: wall fields, the
 * full-length opening attached to both wall ends, or the rail settings of the wall's surfaces. IDs
 * it does not handle go to the base class. SetProperty works the other way: it checks some values,
 * stores them, and reports what must be rebuilt by OR-ing UpdateType bits into the caller's flags.
 * Thickness edits are checked by ValidateWallThickness on a cloned document before they are kept.
 * The remaining methods find collinear partners, give a new wall its defaults, and upgrade data
 * loaded from older files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Data.Res;
using SketchSys = Sketch.Sys;

namespace Sketch.Busi
{
    //// =============================================================
    //// CLASS Wall
    //// =============================================================
    /// <summary>
    /// <para>
    /// A Wall object is one of the main building objects in the Sketch system. In
    /// addition to defining the construction details of a wall, it records which
    /// walls it is connected to, which rooms it serves, and maintains all data related
    /// to the surfaces of the wall. It performs the core computations of wall
    /// construction algorithms.
    /// </para>
    /// </summary>
    public partial class Wall : WallBase
    {

        #region Public Methods

        /// <summary>
        /// Records wall specific settings for serialization.
        /// </summary>
        public override bool GetProperty(PropID id, Property prop)
        {
            // Roof edges and reference-object edges are not real walls, so for them no wall
            // property is reported and the caller gets false whatever the ID.
            if (IsRoof() || IsRefObjEdge())
            {
                return false;
            }

            // handle common balusters properties first
            if (SharedBalusterProps.IsHandledProp(id))
            {
                WallOpening matchingBalustrade = null;
                // The opening that counts is one attached to both vertex 0 and vertex 1 of this
                // wall, so it spans the whole wall. The first match wins and any later match is
                // ignored.
                foreach (WallOpening lOp in GetAllOverlappingWallOpenings())
                {
                    if (lOp.IsEndAttachedToVertex(this, 0) && lOp.IsEndAttachedToVertex(this, 1))
                    {
                        matchingBalustrade = lOp;
                        break;
                    }
                }

                if (matchingBalustrade != null)
                {
                    // When such a full-length opening exists, its rail settings answer for the
                    // wall, and their return value is passed straight back.
                    return matchingBalustrade.RailProps.GetProperty(id, prop);
                }
                else
                {
                    // if all surface props have same value, we can use that value; 
                    // otherwise, mark this as a multiple value property
                    List<object> allValues = new List<object>();
                    // The same prop object is filled by each surface in turn, so after the loop
                    // prop.Value holds the last surface's value, and the per-surface return values
                    // are ignored. With no surfaces, prop keeps the value it came in with and is
                    // reported as a single value.
                    foreach (WallSurface surface in GetWallSurfaces())
                    {
                        surface.RailProps.GetProperty(id, prop);
                        allValues.Add(prop.Value);
                    }

                    var hasMultipleValues = false;
                    // Every pair of collected values is compared. For surface values 1, 1, 2, the
                    // pairs (0,2) and (1,2) differ and the flag is set. The break only leaves the
                    // inner loop, but once the flag is true it stays true.
                    for (var i = 0; i < allValues.Count - 1; i++)
                    {
                        for (var j = i + 1; j < allValues.Count; j++)
                        {
                            if (allValues[i] == null || allValues[j] == null)
                            {
                                // With a null on either side, this reference comparison is true
                                // only when exactly one of the two is null, so two nulls count as
                                // equal.
                                if (allValues[i] != allValues[j])
                                {
                                    hasMultipleValues = true;
                                    break;
                                }
                            }
                            else if (!allValues[i].Equals(allValues[j]))
                            {
                                hasMultipleValues = true;
                                break;
                            }
                        }
                    }

                    // Only the flag is set here, so prop.Value still holds whatever the last
                    // surface wrote.
                    prop.IsMultipleValue = hasMultipleValues;
                    return true;
                }
            }

            switch (id)
            {
                case PropID.WallHeight:
                    prop.Value = WallHeight;
                    prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, 127);
                    break;

                case PropID.Thickness:
                    prop.Value = Thickness;
                    prop.SetRange(0, DimDefs.MaxWallThickness, 127);
                    prop.SetDefaultUnits(SktDimensionUnit.Meter, GetIsMetric());
                    break;

                case PropID.ExtendExternalSurfDown:
                    prop.Value = ExtendExtSurfaceDown;
                    break;

                case PropID.ExtendExternalSurfDownLength:
                    prop.Value = ExtendExtSurfaceDownLength;
                    prop.SetRange(0, DimDefs.MaxExtendSurfaceDownDist, 127);
                    prop.SetDefaultUnits(SktDimensionUnit.Meter, GetIsMetric());
                    break;

                case PropID.Missing:
                    // Missing is reported from IsMissing rather than a stored field, and
                    // SetProperty writes it back through SetIsMissing.
                    prop.Value = this.IsMissing();
                    break;

                case PropID.Height:
                case PropID.BaseHeight:
                case PropID.ToCeiling:
                case PropID.DeductOpening:
                    // These four IDs all describe the single opening that spans this wall end to
                    // end, found the same way as the balustrade above. With no such opening, they
                    // report neutral values: height and base 0, both flags false.
                    WallOpening matchingOpening = null;
                    foreach (WallOpening lOp in GetAllOverlappingWallOpenings())
                    {
                        if (lOp.IsEndAttachedToVertex(this, 0) && lOp.IsEndAttachedToVertex(this, 1))
                        {
                            matchingOpening = lOp;
                            break;
                        }
                    }

                    if (id == PropID.Height)
                    {
                        prop.UIName = RC.GetStr("OPENING_HEIGHT");
                        if (matchingOpening != null)
                        {
                            double height = matchingOpening.Height;
                            // An opening that goes to the top of the wall reports height 0.
                            // SetProperty uses the same convention when it validates a new base
                            // height.
                            prop.Value = matchingOpening.GoesToTopOfWall ? 0 : height;
                        }
                        else
                        {
                            prop.Value = 0.0;
                        }

                        prop.SetRange(0, DimDefs.MaxOpeningHeight, 127);
                    }
                    else if (id == PropID.ToCeiling)
                    {
                        prop.UIName = RC.GetStr("SKPROPDEF_OPENING_GOES_TO_CEILING");
                        // ToCeiling is false when there is no matching opening, so a wall with no
                        // full-length opening always shows it unchecked.
                        prop.Value = (matchingOpening != null && matchingOpening.GoesToTopOfWall);
                    }
                    else if (id == PropID.BaseHeight)
                    {
                        prop.UIName = RC.GetStr("SKPROPDEF_OPENING_BASE_HEIGHT");
                        prop.Value = matchingOpening != null ? matchingOpening.BaseHeight : 0.0;
                        prop.SetRange(0, DimDefs.MaxOpeningBase, 127);
                    }
                    else
                    {
                        if (matchingOpening != null)
                        {
                            // The panel shows the deduct setting as the inverse of the opening's
                            // calc-dim flag. SetProperty inverts it again on the way in, so a
                            // value read here and written back leaves the opening unchanged.
                            prop.Value = !(matchingOpening.GetCalcDimVars());
                        }
                        else
                        {
                            prop.Value = false;
                        }
                    }
                    break;

                case PropID.Bearing:
                    prop.Value = Bearing;
                    break;

                case PropID.FootingConstruction:
                    prop.Value = FootingConstruction;
                    // Footing construction offers two choices, each labelled from the resource ID
                    // attached to its enum value.
                    prop.AddOption(FootingConstructionID.FC_NONE, RC.GetStr(SketchResIDAttribute.GetSketchResID(FootingConstructionID.FC_NONE)));
                    prop.AddOption(FootingConstructionID.FC_CONCRETE, RC.GetStr(SketchResIDAttribute.GetSketchResID(FootingConstructionID.FC_CONCRETE)));
                    break;

                case PropID.FootingHeight:
                    prop.Value = FootingHeight;
                    prop.SetRange(0, 15240, 127);
                    prop.SetDefaultUnits(SktDimensionUnit.Meter, GetIsMetric());
                    break;

                case PropID.FootingWidth:
                    prop.Value = FootingWidth;
                    prop.SetRange(0, 15240, 127);
                    prop.SetDefaultUnits(SktDimensionUnit.Meter, GetIsMetric());
                    break;

                case PropID.RebarSize:
                    // Dropdown-backed settings are loaded through LoadFromSKDDItems with a list
                    // key and the stored code, rather than by setting prop.Value directly.
                    prop.LoadFromSKDDItems(Host, "SKDDFRS", FootingRebarSize, (long)ID, Name, GetLevel());
                    break;

                case PropID.RebarNumber:
                    prop.Value = RebarNumber;
                    prop.SetRange(0, DimDefs.MaxRebarNumber, 1);
                    break;

                case PropID.JBarType:
                    prop.LoadFromSKDDItems(Host, "SKDDJBL", JBarType, (long)ID, Name, GetLevel());
                    break;

                case PropID.Spacing:
                    prop.Value = JBarSpacing;
                    prop.SetRange(DimDefs.MinSpacerDist, DimDefs.MaxSpacerDist, 127);
                    break;

                case PropID.WallConstruction:
                    // The construction choices offered depend on the measurement system. The
                    // block-wall choice appears only in metric documents, and only when the host
                    // reports the concrete feature.
                    prop.Value = _wallConstruction;
                    prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_NONE)));
                    if (GetIsMetric())
                    {
                        prop.AddOption(WallConstructionID.WC_CAVITY, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_CAVITY)));
                        prop.AddOption(WallConstructionID.WC_CONCRETE, RC.GetStr("YES_SOLID"));
                        prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr("YES_TIMBER_STUD"));
                        if (Host.HasFeature(ClientFeature.Concrete))
                        {
                            prop.AddOption(WallConstructionID.WC_CMU, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_CMU)));
                        }
                        prop.AddOption(WallConstructionID.WC_CAVITY, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_CAVITY)));
                    }
                    else
                    {
                        prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_FRAMED)));
                        prop.AddOption(WallConstructionID.WC_CAVITY, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_CAVITY)));
                        prop.AddOption(WallConstructionID.WC_CONCRETE, RC.GetStr(SketchResIDAttribute.GetSketchResID(WallConstructionID.WC_CONCRETE)));
                    }
                    break;

                case PropID.WallFramingTopPlates:
                    prop.Value = TopPlates;
                    // Top plates offer one or two, labelled from each enum value's resource ID.
                    prop.AddOption(TopPlateID.ONE, RC.GetStr(SketchResIDAttribute.GetSketchResID(TopPlateID.ONE)));
                    prop.AddOption(TopPlateID.TWO, RC.GetStr(SketchResIDAttribute.GetSketchResID(TopPlateID.TWO)));
                    break;

                case PropID.WallFramingSheathing:
                    {
                        // Only an exterior wall has a sheathing value, read from the side that
                        // IsExterior reports. An interior wall instead marks the property
                        // read-only.
                        string cur = string.Empty;
                        int side;
                        if (IsExterior(out side))
                        {
                            cur = GetSheathing(side);
                        }
                        else
                        {
                            // hide wall sheathing for internal wall from properties panel
                            prop.ReadOnly = true;
                        }

                        // Only on exterior walls will there be a sheathing
                        if (!prop.ReadOnly)
                        {
                            prop.LoadFromSKDDItems(Host, "SKDDWSG", cur, (long)ID, Name, GetLevel());
                        }
                        else
                        {
                            // The read-only case builds a single NONE item from the sheathing list
                            // with the host translator and sets it as both the only option and the
                            // value. This branch tests prop.ReadOnly rather than the exterior
                            // check, so a property that arrived already read-only also lands here.
                            ISketchTranslator translator = Host.Translator;
                            SKDDItem noneItem = new SKDDItem("SKDDWSG", "NONE_OPTION", translator);
                            prop.AddOption(noneItem, noneItem.DisplayName);
                            prop.Value = noneItem;
                        }
                        break;
                    }

                case PropID.ConcreteWallRebarSize:
                    prop.LoadFromSKDDItems(Host, "SKDDWRS", WallRebarSize, (long)ID, Name, GetLevel());
                    break;

                case PropID.ConcreteWallRebarVert:
                    prop.Value = this._wallSpacerDistVertical;
                    prop.SetRange(381, 7620, 127);
                    break;

                case PropID.ConcreteWallRebarHorz:
                    prop.Value = _wallSpacerDistHorizontal;
                    prop.SetRange(381, 7620, 127);
                    break;

                case PropID.BlockWallSize:
                    prop.LoadFromSKDDItems(Host, "SKDDWB", BlockSize, (long)ID, Name, GetLevel());
                    break;

                case PropID.FoundationSillState:
                    prop.Value = _foundationSillState;
                    // Sill state offers automatic, added and no sill, labelled like the other enum
                    // choices.
                    prop.AddOption(FoundationSillID.AUTO_SILL, RC.GetStr(SketchResIDAttribute.GetSketchResID(FoundationSillID.AUTO_SILL)));
                    prop.AddOption(FoundationSillID.ADD_SILL, RC.GetStr(SketchResIDAttribute.GetSketchResID(FoundationSillID.ADD_SILL)));
                    prop.AddOption(FoundationSillID.NO_SILL, RC.GetStr(SketchResIDAttribute.GetSketchResID(FoundationSillID.NO_SILL)));
                    break;

                case PropID.FoundationSillPlate:
                    // Unlike the other dropdowns, the sill plate list is loaded with -1 and a null
                    // name instead of this wall's ID and name.
                    prop.LoadFromSKDDItems(Host, "SKDDFSP", FoundationSill, -1, null, GetLevel());
                    break;

                case PropID.EndBoardFraming:
                    prop.Value = _deckEndBoardFraming;

                    // One option is added per entry of EndBoardFramingTypes, each labelled from
                    // its resource ID.
                    foreach (DeckEndBoardFraming v in DeckFramingEnums.EndBoardFramingTypes)
                    {
                        string resID = RC.GetStr(SketchResIDAttribute.GetSketchResID(v));
                        prop.AddOption(v, resID);
                    }
                    break;

                case PropID.HasRoofFace:
                    // A missing wall with valid rooms on both sides is shown with no roof face and
                    // locked. Otherwise the value shown is the inverse of the stored _noRoofFace
                    // flag.
                    if (IsMissing() && ((IDMethods.IsValid(Room0)) && (IDMethods.IsValid(Room1))))
                    {
                        prop.Value = false;
                        prop.ReadOnly = true;
                    }
                    else
                    {
                        prop.Value = !(_noRoofFace);
                    }
                    break;

                case PropID.WallMetalHeadTrack:
                    // Metal head track, floor track and stud sizes are dropdowns keyed by their
                    // own lists and loaded from the stored codes.
                    prop.LoadFromSKDDItems(Host, "SKDDMSHT", _headTrack, (long)ID, Name, GetLevel());
                    break;

                case PropID.WallMetalFloorTrack:
                    prop.LoadFromSKDDItems(Host, "SKDDMSFT", _floorTrack, (long)ID, Name, GetLevel());
                    break;

                case PropID.WallMetalStuds:
                    prop.LoadFromSKDDItems(Host, "SKDDMS", _metalStudSize, (long)ID, Name, GetLevel());
                    break;

                default:
                    // IDs not listed here fall through to the base class, and its result is
                    // returned as is. Every handled case ends at the final return true.
                    return base.GetProperty(id, prop);
            } // switch

            return true;
        }

        /// <summary>
        /// Stores the wall specific setting in the object. 
        /// </summary>
        /// <returns>
        /// SK_SUCCESS or SK_FAILURE;
        /// </returns>
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            // On the switch path res is never reassigned. Every handled ID that passes its checks
            // therefore returns this default-constructed result; only the baluster branch and the
            // explicit error returns give back something else.
            Result res = new Result();
            bool geometryChanged = false; // Set on most interactions since editing spec often has geometry effects.
            bool changeUpdateDisplayList = false; // Set only when the opening forms need to be updated.
            bool regenBlueprint = false; // set after each edit if the Blueprint should be recomputed.
            // After the switch, each flag here is turned into UpdateType bits. Several map to the
            // same bit: geometryChanged and requiredClosedBoundaries both add Geometry, and
            // wallHeightChanged and updateWallIntersections both add WALL.
            bool requiredClosedBoundaries = false;
            bool wallHeightChanged = false;
            bool updateWallIntersections = false;

            // Baluster settings go to every opening attached to both wall ends, not just the
            // first, and then to every surface. res holds whichever call ran last. With no
            // matching opening and no surfaces, the default result comes back. This branch returns
            // before any locally collected flags are added; only the rail setters touch
            // updateFlags, through ref.
            if (SharedBalusterProps.IsHandledProp(prop.ID))
            {
                // hanlde balusters common properties
                foreach (WallOpening lOp in GetAllOverlappingWallOpenings())
                {
                    if (lOp.IsEndAttachedToVertex(this, 0) && lOp.IsEndAttachedToVertex(this, 1))
                    {
                        res = lOp.RailProps.SetProperty(prop, ref updateFlags, dependentProps);
                    }
                }

                foreach (WallSurface surface in GetWallSurfaces())
                {
                    res = surface.RailProps.SetProperty(prop, ref updateFlags, dependentProps);
                }
                return res;
            }
            else
            {
                switch (prop.ID)
                {
                    case PropID.Thickness:
                        // The value is unboxed before the roof check, so prop.Value must hold a
                        // boxed double even when the wall turns out to be a roof edge.
                        double newThick = (double)prop.Value;
                        double oldThick = Thickness;
                        if (IsRoof() || IsRefObjEdge())
                        {
                            return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_NOT_A_REAL_WALL"));
                        }

                        // Bounds are checked before anything changes. For example, -1 or a value
                        // above MaxWallThickness is rejected with the wall untouched.
                        if ((newThick < 0) || (newThick > DimDefs.MaxWallThickness))
                        {
                            return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS"));
                        }

                        // The new thickness goes onto the live wall before validation, because the
                        // closeness check below inspects the real level. Both failure paths
                        // restore oldThick before they return the error.
                        SetThickness(newThick, true);

                        Level level = GetLevel();
                        SktIDs ids = new SktIDs();
                        ids.Add(ID);
                        // ValidateWallThickness works on a cloned document, so its surface updates
                        // do not touch this one. This caller treats a true result as a reason to
                        // undo the change.
                        if (ValidateWallThickness(ids, newThick, level))
                        {
                            SetThickness(oldThick, true);
                            return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS2"));
                        }

                        if (level.WallTooCloseToOtherWall(null, level, level))
                        {
                            SetThickness(oldThick, true);
                            return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS2"));
                        }

                        // Thickness is the only case that sets requiredClosedBoundaries. It
                        // requests every refresh bit, since both the wall's outline and its
                        // openings move.
                        RenderListClear();
                        regenBlueprint = true;
                        geometryChanged = true;
                        updateWallIntersections = true;
                        requiredClosedBoundaries = true;
                        changeUpdateDisplayList = true;
                        wallHeightChanged = true;
                        break;

                    case PropID.ExtendExternalSurfDown:
                        // The extend-surface flag and length mark the wall dirty and request the
                        // same refresh set as a height change: geometry, wall, move-opening and
                        // plan-view bits.
                        ExtendExtSurfaceDown = (bool)prop.Value;
                        Dirty = true;
                        regenBlueprint = true;
                        geometryChanged = true;
                        updateWallIntersections = true;
                        wallHeightChanged = true;
                        changeUpdateDisplayList = true;
                        break;

                    case PropID.ExtendExternalSurfDownLength:
                        Dirty = true;
                        ExtendExtSurfaceDownLength = (double)prop.Value;
                        regenBlueprint = true;
                        geometryChanged = true;
                        updateWallIntersections = true;
                        wallHeightChanged = true;
                        changeUpdateDisplayList = true;
                        break;

                    case PropID.Missing:
                        RenderListClear();
                        bool isMissing = (bool)prop.Value;
                        SetIsMissing(isMissing);
                        regenBlueprint = true;
                        geometryChanged = true;
                        updateWallIntersections = true;
                        wallHeightChanged = true;
                        changeUpdateDisplayList = true;
                        // Being missing changes how the wall bounds rooms, so the Room bit goes
                        // straight into the caller's flags on top of the locally collected ones.
                        updateFlags |= SketchSys.UpdateType.Room;      // Tell clients that Rooms Changed
                        updateFlags |= SketchSys.UpdateType.Room;       // Update rooms.
                        break;

                    case PropID.Height:
                    case PropID.BaseHeight:
                    case PropID.ToCeiling:
                    case PropID.DeductOpening:
                        WallOpening matchingOpening = null;
                        foreach (WallOpening lOp in GetAllOverlappingWallOpenings())
                        {
                            if (lOp.IsEndAttachedToVertex(this, 0) && lOp.IsEndAttachedToVertex(this, 1))
                            {
                                matchingOpening = lOp;
                                break;
                            }
                        }

                        // Nothing is changed and no flags are added when there is no full-length
                        // opening, or when that opening's owner is not a WallBase; the default
                        // result is then returned.
                        if (matchingOpening != null)
                        {
                            Dimensioned dimOwner = matchingOpening.GetOwner();
                            if (dimOwner.IsA(TypeID.WallBase))
                            {
                                WallBase wall = (WallBase)dimOwner; // Get the wall off which this is hung.
                                // Validation uses the bearing state of the wall that owns the
                                // opening, which is not necessarily this wall.
                                bool bearing = wall.Bearing;
                                if (prop.ID == PropID.Height)
                                {
                                    // For a new height, -1 fails this check and a value above
                                    // MaxOpeningHeight fails the next. Only then is the height
                                    // paired with the opening's current base height for the
                                    // combined check against the wall.
                                    if ((double)prop.Value < 0)
                                    {     // Sanity check
                                        return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_HEIGHT_TOO_SMALL"));
                                    }

                                    if ((double)prop.Value > DimDefs.MaxOpeningHeight)
                                    {     // Sanity check
                                        return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_HEIGHT_TOO_BIG"));
                                    }

                                    if (!(WallBase.ValidateHeightBaseMaxHeightHeader(Host, wall, (double)prop.Value, matchingOpening.BaseHeight, bearing)))
                                    {
                                        return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
                                    }

                                    matchingOpening.Height = (double)prop.Value;
                                }
                                else if (prop.ID == PropID.ToCeiling)
                                {
                                    matchingOpening.GoesToTopOfWall = (bool)prop.Value;
                                }
                                else if (prop.ID == PropID.BaseHeight)
                                {
                                    if (((double)prop.Value < 0) || ((double)prop.Value > DimDefs.MaxOpeningBase))
                                    {     // Sanity check
                                        return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BAD_DIST_LEVEL"));
                                    }

                                    // For a new base height, an opening that goes to the top of
                                    // the wall is validated with height 0, which matches what
                                    // GetProperty shows.
                                    if (!(WallBase.ValidateHeightBaseMaxHeightHeader(Host, wall, matchingOpening.GoesToTopOfWall ? 0 : matchingOpening.Height,
                                        (double)prop.Value, bearing)))
                                    {
                                        return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
                                    }

                                    matchingOpening.BaseHeight = (double)prop.Value;
                                }
                                else
                                {
                                    // The incoming deduct value is stored inverted as the calc-dim
                                    // flag, the reverse of the read in GetProperty.
                                    matchingOpening.SetCalcDimVars(!((bool)prop.Value));
                                }

                                Dirty = true;
                                regenBlueprint = true;
                                geometryChanged = true;
                                updateWallIntersections = true;
                                changeUpdateDisplayList = true;
                                RenderListClear();
                            }

                        }
                        break;

                    case PropID.Bearing:
                        bool bBearing = (bool)prop.Value;
                        if (bBearing)      // If set to bearing, need to reset any openings that should go to the top of the wall.
                        {
                            // Openings from GetWallOpenings are checked one at a time with bearing
                            // forced true. At the first failure the method returns: openings
                            // checked before it keep their cleared GoesToTopOfWall flag, and
                            // SetBearing is never called.
                            foreach (WallOpening lOp in GetWallOpenings())
                            {
                                // The validation passes true for bearing, because the wall is
                                // being made bearing.
                                if (!(WallBase.ValidateHeightBaseMaxHeightHeader(Host, this, lOp.GoesToTopOfWall ? 0 : lOp.Height, lOp.BaseHeight, true)))
                                {
                                    return new Result(ResultCodes.RC_ERROR, RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
                                }

                                if (lOp.GoesToTopOfWall)
                                {
                                    lOp.GoesToTopOfWall = false;
                                }
                            }
                        }

                        // Bearing is stored only after every opening has passed. Unlike most cases
                        // here, this one sets no geometry flag.
                        SetBearing(bBearing);
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        Dirty = true;
                        break;

                    case PropID.FootingConstruction:
                        FootingConstruction = (FootingConstructionID)prop.Value;
                        // Both end vertices, 0 and 1, mark their attached walls dirty, so walls
                        // meeting this one at either end are flagged as well.
                        for (int i = 0; i < 2; i++)
                        {
                            GetVertex(i).SetWallsDirty();
                        }
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.WallHeight:
                        RenderListClear();
                        WallHeight = ((double)prop.Value);
                        wallHeightChanged = true;
                        regenBlueprint = true;
                        geometryChanged = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.FootingHeight:
                        FootingHeight = (double)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.FootingWidth:
                        FootingWidth = (double)prop.Value;
                        Dirty = true;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.RebarSize:
                        _rebarSize = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.RebarNumber:
                        // RebarNumber accepts either a boxed int or a boxed double. A double is
                        // truncated toward zero, so 3.9 becomes 3.
                        RebarNumber = (prop.Value is int) ? (int)prop.Value : (int)(double)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.JBarType:
                        // Dropdown choices store the item's PersistName, which is the code that
                        // GetProperty later passes back to LoadFromSKDDItems.
                        _jBarType = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.Spacing:
                        JBarSpacing = (double)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.WallFramingTopPlates:
                        _numTopPlates = (TopPlateID)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.WallFramingSheathing:
                        // Sheathing is written through SetSheathing, while GetProperty reads it
                        // for one side through GetSheathing.
                        SetSheathing(((SKDDItem)prop.Value).PersistName);
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.ConcreteWallRebarSize:
                        WallRebarSize = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.ConcreteWallRebarVert:
                        WallRebarVertSpacing = (double)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.ConcreteWallRebarHorz:
                        WallRebarHorzSpacing = (double)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.BlockWallSize:
                        BlockSize = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.FoundationSillPlate:
                        FoundationSill = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    // The three cavity settings are written here, but GetProperty sends these IDs
                    // to the base class.
                    case PropID.CavityBlock:
                        CavityLwBlock = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.CavityInsulation:
                        CavityInsulation = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.CavityBrickFacing:
                        CavityBrickFacing = ((SKDDItem)prop.Value).PersistName;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.FoundationSillState:
                        FoundationSillState = (FoundationSillID)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.EndBoardFraming:
                        EndBoardFraming = (DeckEndBoardFraming)prop.Value;
                        regenBlueprint = true;
                        updateWallIntersections = true;
                        break;

                    case PropID.HasRoofFace:
                        // The checkbox means the wall has a roof face, so it is stored inverted in
                        // _noRoofFace.
                        _noRoofFace = !((bool)prop.Value);
                        regenBlueprint = true;
                        geometryChanged = true;
                        updateWallIntersections = true;
                        break;

                    default:
                        return base.SetProperty(prop, ref updateFlags, dependentProps);
                } // switch
            } // else

            // Bits are OR-ed into the caller's updateFlags, so bits set earlier by the caller are
            // kept.
            if (geometryChanged)
            {
                updateFlags |= UpdateType.Geometry;      // Mark walls to have geometry change.
            }

            if (wallHeightChanged)
            {
                updateFlags |= UpdateType.WALL;      // Mark walls to have geometry change.
            }

            if (changeUpdateDisplayList)
            {
                updateFlags |= UpdateType.MoveOpening;      // Mark opening moves for updating. Geometry change implies going against a wall.
            }

            if (requiredClosedBoundaries)
            {
                updateFlags |= UpdateType.Geometry;     // Geometry has changed to invalidate open boundary regions.
            }

            if (regenBlueprint)
            {
                updateFlags |= UpdateType.UpdatePlanView;     // Mark Blueprint as needing regeneration.
            }

            if (updateWallIntersections)
            {
                updateFlags |= UpdateType.WALL;     // Mark Wall Intersections for updating.
            }

            return res;
        }

        /// <summary>
        /// Validate that the new wall thicknesses for the given wall and his collinear
        /// partners won't cause them overlap other walls.
        /// </summary> 
        public static bool ValidateWallThickness(SktIDs wallIDs, double newThick, Level level)
        {

            // The document is cloned with its IDs kept, so the same level and wall IDs can be
            // looked up in the copy; thickness changes made there leave the real document
            // untouched.
            Document pBDDoc = level.Document;

            Document pCheckDoc = pBDDoc.CloneKeepIDs<Document>();

            Level checkLevel = pCheckDoc.GetLevelByID(level.ID);
            // If the level cannot be found in the clone, true is returned, and SetProperty treats
            // that as a rejection.
            if (checkLevel == null)
            {
                return true;
            }

            // change the thickness of the given walls.
            foreach (SktID wallID in wallIDs)
            {
                // The lookup result is used without a null check, so every ID passed in must
                // belong to a wall on this level.
                WallBase pCheckWall = checkLevel.GetByID<WallBase>(wallID);
                pCheckWall.SetThickness(newThick, false);
            }

            // Surfaces are rebuilt on the copy so that the bounding cubes read below reflect the
            // new thickness.
            checkLevel.UpdateSurfaces(true, false, true, true, false);

            IValidateWallIntersection valWallInter = AlgorithmFactory.NewValidateWallIntersection(new ValidateInfo(), checkLevel, checkLevel, false);

            // The same dictionary of every wall's bounding cube is passed as both sets, so each
            // wall is checked against all the others. The original document is handed to Validate
            // together with the copy's data.
            Dictionary<SktID, BoundingCube> allWalls = checkLevel.GetWallsBoundingCubes(true);

            return valWallInter.Validate(allWalls, allWalls, pBDDoc);
        }

        /// <summary>
        /// Overridden function to get buddies for Wall.
        /// </summary>
        /// <param name="buddies">The buddies.</param>
        /// <param name="pt">The pt.</param>
        /// <param name="dp">The dp.</param>
        public override void GetBuddies(Bases buddies, PointD pt, DisplayParams dp)
        {
            Walls walls = new Walls();
            // The collinear list may contain this wall, which is why it is filtered out below so a
            // wall is never its own buddy.
            GetColinearWalls(walls);

            for (int i = 0; i < walls.Count; ++i)
            {
                // Casting to object forces a reference comparison, which bypasses any == overload
                // on the wall types.
                if ((object)walls[i] != (object)this)
                {
                    buddies.Add(walls[i]);
                }
            }
        }

        /// <summary>
        /// Client needs to be able to initialize every new wall to base robustness
        /// default values when created.
        /// </summary>
        public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false)
        {
            // The local Host comes from the document passed in and shadows the wall's own Host
            // property for the rest of the method.
            IHost Host = pDoc.Host;

            ((WallBase)this).InitializeFromOpts(Host.GetWallConstructionDefaults());

            // Defaults come from four host option sets in a fixed order: wall construction,
            // footing, deck, then wall surface. Two of them are applied through a WallBase-typed
            // reference. limitPrefsForImport is not read here.
            InitializeFromOpts(Host.GetFootingConstructionDefaults());

            InitializeFromOpts(Host.GetDeckConstructionDefaults());

            ((WallBase)this).InitializeFromOpts(Host.GetWallSurfaceDefaults());

            DocumentPreferences prefs = pDoc.DocPrefs;
            // The extend-surface settings come from the document preferences and are assigned
            // after all host defaults.
            ExtendExtSurfaceDown = prefs.ExtendSurfaceDown;
            ExtendExtSurfaceDownLength = prefs.ExtendSurfaceDownLength;
        }

        /// <summary>
        /// Converts client data from previous saved file version to latest one.
        /// </summary>
        public override bool ConvertClientData()
        {
            if (!base.ConvertClientData())
            {
                return false;
            }

            // Only documents converted from version 123 or earlier get this pass. A field whose
            // text parses as an integer is replaced by a text code. Any other value is left as it
            // is, so codes that are already text pass through unchanged.
            if (this.Document.ConvertedVersion <= 123)
            {
                int val;
                if (Int32.TryParse(this.JBarType, out val))
                {
                    // A numeric J-bar value is cast to JBarTypeID and swapped for the code that
                    // SketchOptionsConversion returns.
                    string jbarCode = SketchOptionsConversion.GetJBarCodeForConversion((JBarTypeID)val);
                    this.JBarType = jbarCode;
                }
                if (Int32.TryParse(this.FootingRebarSize, out val))
                {
                    // Rebar sizes become the labour-description resource text with {0} replaced by
                    // the number. For example, "5" becomes that text with 5 inserted.
                    string name = RC.GetStr("SKFM_REBAR_LABOR_DESC").Replace("{0}", val.ToString());
                    this.FootingRebarSize = name;
                }
                if (Int32.TryParse(this.WallRebarSize, out val))
                {
                    string name = RC.GetStr("SKFM_REBAR_LABOR_DESC").Replace("{0}", val.ToString());
                    this.WallRebarSize = name;
                }
                if (Int32.TryParse(this.FoundationSill, out val))
                {
                    // A numeric sill value is treated as a framing material ID and replaced by its
                    // full code from FramingMaterial.
                    this.FoundationSill = FramingMaterial.GetFullCode((FRAME_MATERIAL_ID)val);
                }

                if (Int32.TryParse(this.BlockSize, out val))
                {
                    string name = RC.GetStr("SKFM_FB_CONCRETE_CODE").Replace("{0}", val.ToString());
                    // For block size, "8" becomes the concrete code template filled with 8 plus a
                    // trailing "+", while "4" gets no "+".
                    if (val.ToString() != "4")
                    {
                        name += "+";
                    }
                    this.BlockSize = name;
                }
            }
            return true;
        }
        public override void ConvertFromPrevLoss()
        {
            // The base conversion runs first, and then the footing construction is reset to none.
            base.ConvertFromPrevLoss();
            _footingConstruction = FootingConstructionID.FC_NONE;
        }
        #endregion Public Methods
    }   // class Wall
}
