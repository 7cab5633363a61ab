/*
 * Edits a room through its generic property interface. SetProperty first offers each change to the
 * flooring handler. If that handler does not take it, SetProperty switches on the property ID,
 * range-checks the value and writes it into ceiling, floor, slab, wall-construction or lining
 * state, or forwards it to every wall or to the base group. At the end it turns the kinds of
 * change it made into UpdateType flags for the caller. Sloped, peaked and attic ceilings keep
 * their tall-wall, peak and attic heights as rises above _baseCeilingHeight, so height edits
 * convert between absolute heights and rises. ArePropertyValuesValid cross-checks a batch of
 * proposed heights for those ceiling types and marks offending properties Invalid with a message,
 * and GetDependentProps names which other properties accompany an edited one.
 */
using System;
using System.Runtime.CompilerServices;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    /// <summary>
    /// Rooms
    /// </summary>
    public partial class Room : Group, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
    {
        /// <summary>
        /// </summary>
        public override Result SetProperty(Property prop, ref UpdateType updateFlags
            , Properties dependentProps)
        {
            // Starts as a default Result and only the default branch replaces it, with the base
            // class result. Every validation failure in the switch returns its own Result at once,
            // before any update flag is merged.
            Result rslt = new Result();
            // Each local flag records one kind of follow-up work. They become UpdateType bits only
            // at the end, and only when rslt is not an error.
            bool updateBounds = false;

            bool updateObject = false;
            bool updateScreen = false;

            bool recalculateCenters = false;

            bool updateEdges = false;

            bool updateWalls = false;

            #region Check if this is a floor thing

            // dirty and buildModel are out parameters of SetPropertyFlooring, so every switch case
            // starts from whatever it assigned and only ever overwrites them with true.
            bool dirty;
            bool buildModel;


            // When the flooring handler claims the property, the switch is skipped entirely and
            // only its dirty and buildModel results become update flags.
            if (SetPropertyFlooring(prop, out buildModel, out dirty /* Sets buildModel and dirty depending on what flooring property was changed, if any*/))
            {
                // do nothing, SetProperty did everything needed.
            }


            #endregion
            else
            {
                #region OK now we can access the members of Property all we want

                switch (prop.ID)
                {
                    case PropID.COLOR:
                        // Ceiling colour is stored without clearing the render list or raising any
                        // flag of its own.
                        _ceilingColor = (int)prop.Value;
                        break;
                    case PropID.TEXTUREID:
                        _ceilingTextureID = (int)prop.Value;
                        // A texture change recomputes the ceiling colour from the new texture ID,
                        // replacing any colour set through COLOR. It also clears the render list
                        // so the surface is rebuilt with the new look.
                        _ceilingColor = DefaultFillColorIfNoTexture(
                            DrawingProps.CEILING_SURFACE,
                            _ceilingTextureID);

                        RenderListClear();
                        break;
                    case PropID.RenderMaterial:
                        // Render materials only clear the cached render list and raise no update
                        // flags of their own.
                        _renderMaterialCeiling = (SktMaterialInfo)prop.Value;
                        RenderListClear();

                        break;
                    case PropID.RenderMaterialFloor:
                        _renderMaterialFloor = (SktMaterialInfo)prop.Value;
                        RenderListClear();
                        break;
                    // Floor proper                    
                    case PropID.GroupType:
                        // The raw integer is validated before it is cast to SktGroupingType, so a
                        // refused value never reaches the GroupType setter.
                        if (!IsValidGrpType((int)prop.Value))
                        {
                            return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_GROUP_TYPE"));
                        }
                        GroupType = (SktGroupingType)prop.Value;
                        dirty = true;
                        recalculateCenters = true;
                        break;
                    // Floor properties
                    case PropID.FloorHeight:
                        var floorHeight = (double)prop.Value;
                        // The accepted range is 0 to DimDefs.MaxFloorHeight inclusive. For
                        // example, -1 or anything above the maximum returns RC_VALIDATION_FAILED
                        // with no state changed.
                        if (floorHeight < 0 || floorHeight > DimDefs.MaxFloorHeight)
                        {
                            return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_FLOOR_HEIGHT"));
                        }
                        // Passes the current _above so only the height changes. FloorAbove does
                        // the reverse by passing the current FloorHeight.
                        SetFloorProps(floorHeight, _above);
                        updateBounds = true;
                        dirty = true;
                        recalculateCenters = true;
                        updateScreen = true;
                        break;

                    case PropID.FloorAbove:
                        bool floorAbove = false;
                        // Only RELATION_TO_LEVEL.ABOVE maps to true; every other relation value
                        // stores false.
                        if ((RELATION_TO_LEVEL)prop.Value == RELATION_TO_LEVEL.ABOVE)
                        {
                            floorAbove = true;
                        }

                        SetFloorProps(FloorHeight, floorAbove);
                        updateBounds = true;
                        dirty = true;
                        updateScreen = true;
                        recalculateCenters = true;
                        break;

                    case PropID.WallThickness:
                        var wallThickness = (double)prop.Value;
                        var level = GetLevel();
                        // Two checks run in order: first the absolute range 0 to MaxWallThickness,
                        // then Wall.ValidateWallThickness against the room's walls and its level.
                        // A true result from that call rejects the value with its own message.
                        if (wallThickness < 0 ||
                            wallThickness > DimDefs.MaxWallThickness
                            )
                        {
                            return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS"));
                        }

                        if (Wall.ValidateWallThickness(_walls, wallThickness, level))
                        {
                            return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS2"));
                        }

                        SetWallThickness(wallThickness);

                        // Wall thickness is the only case in this switch that raises updateWalls
                        // and updateEdges, alongside a model rebuild and redraw.
                        buildModel = true;
                        recalculateCenters = true;
                        updateEdges = true;
                        updateBounds = true;
                        updateWalls = true;
                        dirty = true;
                        updateScreen = true;
                        break;

                    case PropID.CeilingType:
                        var val = (CeilingTypeID)prop.Value;
                        // Negative IDs, IDs at or beyond MAX_CEILING_TYPE and CT_VAULTED are all
                        // refused. CT_TRAY_CURVE passes this check but is handled specially below.
                        if ((int)val < 0 || (int)val >= (int)CeilingTypeID.MAX_CEILING_TYPE ||
                            val == CeilingTypeID.CT_VAULTED)
                        {
                            return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                        }
                        /// if the new type is not the new type, there are dependent properties that 
                        /// need to update, which don't need to be revalidated.
                        /// 
                        /// Sloped->Flat
                        /// Peaked->flat
                        /// Attic->flat
                        /// Sloped->Peaked
                        /// Peaked->Sloped
                        /// 
                        if (dependentProps != null && dependentProps.Count > 0)
                        {
                            // CeilingType still holds the old type here, because the new value is
                            // assigned only after this block. Dependent heights tied to an old
                            // peaked or sloped ceiling are therefore marked OK, clearing any
                            // Invalid state they carry. Dependents of other old types keep their
                            // state.
                            if (CeilingType == CeilingTypeID.PEAKED_CEILING)
                            {
                                var ht = dependentProps.Find(PropID.CeilingHeight);
                                var wh = dependentProps.Find(PropID.TallWall);
                                var ph = dependentProps.Find(PropID.PeakHeight);

                                if (ht != null) { ht.State = PropState.OK; }
                                if (wh != null) { wh.State = PropState.OK; }
                                if (ph != null) { ph.State = PropState.OK; }
                            }
                            else if (CeilingType == CeilingTypeID.SLOPED_CEILING)
                            {
                                var ht = dependentProps.Find(PropID.CeilingHeight);
                                var wh = dependentProps.Find(PropID.TallWall);
                                if (ht != null) { ht.State = PropState.OK; }
                                if (wh != null) { wh.State = PropState.OK; }
                            }
                        }
                        // CT_TRAY_CURVE is accepted but never stored. prop.Value is rewritten to
                        // the current type and UpdatePropertyList is requested, so the list shows
                        // the unchanged type again. The full set of rebuild flags still follows.
                        if (val == CeilingTypeID.CT_TRAY_CURVE)
                        {
                            updateFlags |= UpdateType.UpdatePropertyList;
                            prop.Value = CeilingType;
                        }
                        else
                        {
                            CeilingType = val;
                        }
                        recalculateCenters = true;
                        buildModel = true;
                        dirty = true;
                        updateBounds = true;
                        updateObject = true;
                        updateScreen = true;
                        // Runs for every accepted ceiling type, including the tray-curve case
                        // where the type did not change.
                        UpdateConnectedWallSurfaces();
                        break;

                    case PropID.CeilingHeight:
                        {
                            var height = (double)prop.Value;
                            // Because && binds tighter than ||, the minimum height is enforced
                            // only when no custom roof is attached, while the maximum is always
                            // enforced. For example, a height below MinCeilingHeight passes when a
                            // custom roof is present.
                            if ((CustomRoofAttached.IsNone()) && (height < DimDefs.MinCeilingHeight) || height > DimDefs.MaxCeilingHeight)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_HEIGHT"));
                            }

                            // Captures the absolute heights (base plus stored rise) before
                            // CeilingHeight changes, so they can be kept fixed afterwards. b2 is
                            // the tall wall, b3 the peak and b4 the attic; those not used by the
                            // current type stay 0.
                            double b = _baseCeilingHeight;
                            double b2 = 0;
                            double b3 = 0;
                            double b4 = 0;
                            if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
                            {
                                b2 = b + GetSlopedCeiling().Rise;
                            }
                            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
                            {
                                b2 = b + GetPeakedCeiling().TallWallRise;
                                b3 = b + GetPeakedCeiling().PeakRise;
                            }
                            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
                            {
                                var a = GetAtticCeiling();
                                b2 = b + a.TallWallRise;
                                b4 = b + a.AtticRise;
                            }


                            /// Set first
                            CeilingHeight = height;
                            /// Update
                            if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
                            {
                                // Each rise is recomputed against the new height so the absolute
                                // top stays put. With a base of 8 and a rise of 4 the tall wall is
                                // 12; setting the height to 9 turns the rise into 3. Lowering the
                                // height raises the rise by the same amount.
                                GetSlopedCeiling().Rise = b2 - height;
                            }
                            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
                            {
                                GetPeakedCeiling().TallWallRise = b2 - height;
                                GetPeakedCeiling().PeakRise = b3 - height;
                            }
                            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
                            {
                                var a = GetAtticCeiling();
                                a.TallWallRise = b2 - height;
                                a.AtticRise = b4 - height;
                            }

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;
                        }
                        break;

                    case PropID.TallWall:
                    case PropID.PeakHeight:
                    case PropID.AtticHeight:
                        {
                            // Merges the edited property with its dependents so one pass applies a
                            // consistent set of heights, for example a new tall wall together with
                            // a new ceiling height from the same edit. prop goes first, so a later
                            // entry with the same ID in dependentProps wins.
                            Properties tmpP = new Properties(3);
                            tmpP.Add(prop);
                            if (dependentProps != null) { tmpP.AddRange(dependentProps); }
                            // Starts from the current absolute heights: b is the ceiling height,
                            // b1 the tall wall, b2 the peak and b3 the attic, each being base plus
                            // its stored rise.
                            double b = _baseCeilingHeight;
                            double b1 = 0;
                            double b2 = 0;
                            double b3 = 0;
                            if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
                            {
                                b1 = b + GetSlopedCeiling().Rise;
                            }
                            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
                            {
                                b1 = b + GetPeakedCeiling().TallWallRise;
                                b2 = b + GetPeakedCeiling().PeakRise;
                            }
                            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
                            {
                                var a = GetAtticCeiling();
                                b1 = b + a.TallWallRise;
                                b3 = b + a.AtticRise;
                            }

                            // Any value in the merged list replaces its starting value, and IDs
                            // outside these four are ignored. No range check happens in this case.
                            foreach (Property p in tmpP)
                            {
                                switch (p.ID)
                                {
                                    case PropID.CeilingHeight:
                                        // A CeilingHeight among the dependents moves the reference
                                        // height b, so the rises below are measured from the new
                                        // ceiling.
                                        b = (double)p.Value;

                                        break;
                                    case PropID.TallWall:
                                        b1 = (double)p.Value;
                                        break;
                                    case PropID.PeakHeight:
                                        b2 = (double)p.Value;
                                        break;
                                    case PropID.AtticHeight:
                                        b3 = (double)p.Value;
                                        break;
                                }
                            }

                            /// Set
                            CeilingHeight = b;
                            // CeilingHeight is written first and each rise is then stored relative
                            // to b. For example, with base 8 and rise 4, setting only TallWall to
                            // 14 gives ceiling 8 and rise 6. For ceiling types other than these
                            // three, only the ceiling height is written.
                            if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
                            {
                                GetSlopedCeiling().Rise = b1 - b;
                            }
                            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
                            {
                                GetPeakedCeiling().TallWallRise = b1 - b;
                                GetPeakedCeiling().PeakRise = b2 - b;
                            }
                            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
                            {
                                var a = GetAtticCeiling();
                                a.TallWallRise = b1 - b;
                                a.AtticRise = b3 - b;
                            }

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;

                    case PropID.DistanceToPeak:
                        {
                            var distToPeak = (double)prop.Value;
                            // Peak distance applies only to a peaked ceiling. Any other current
                            // type is refused with the bad-ceiling-type message before the
                            // distance is checked against DimDefs.MinPeakDistance.
                            if (_ceilingType != CeilingTypeID.PEAKED_CEILING)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                            }

                            if (distToPeak < DimDefs.MinPeakDistance)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_DIST_TO_PEAK_LT1"));
                            }

                            GetPeakedCeiling().PeakDistance = distToPeak;

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;

                    case PropID.DistanceToAttic:
                        {
                            var distToAttic = (double)prop.Value;
                            // Same two-step pattern for attic ceilings: the type is checked first,
                            // then the minimum from DimDefs.MinAtticDistance. AtticWidth below
                            // follows it with DimDefs.MinAtticWidth.
                            if (_ceilingType != CeilingTypeID.ATTIC_CEILING)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                            }

                            if (distToAttic < DimDefs.MinAtticDistance)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_DIST_TO_ATTIC"));
                            }

                            GetAtticCeiling().AtticDistance = distToAttic;

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;

                    case PropID.AtticWidth:
                        {
                            var width = (double)prop.Value;
                            if (_ceilingType != CeilingTypeID.ATTIC_CEILING)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                            }

                            if (width < DimDefs.MinAtticWidth)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_ATTIC_WIDTH"));
                            }
                            GetAtticCeiling().AtticWidth = width;

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;

                    case PropID.TrayHeight:
                        {
                            var height = (double)prop.Value;
                            // Tray settings are accepted only while the room has a TRAY_CEILING
                            // and are written straight into _tray with no range check.
                            // TrayDistance and TrayRecessDistance below follow the same pattern.
                            if (_ceilingType != CeilingTypeID.TRAY_CEILING)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                            }

                            _tray.height = height;

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;

                    case PropID.TrayDistance:
                        {
                            var trayDistance = (double)prop.Value;
                            if (_ceilingType != CeilingTypeID.TRAY_CEILING)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                            }

                            _tray.openingDistance = trayDistance;

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;

                    case PropID.TrayRecessDistance:
                        {
                            var trayDistance = (double)prop.Value;
                            if (_ceilingType != CeilingTypeID.TRAY_CEILING)
                            {
                                return new Result(ResultCodes.RC_VALIDATION_FAILED, RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE"));
                            }

                            _tray.recessedDistance = trayDistance;

                            recalculateCenters = true;
                            buildModel = true;
                            dirty = true;
                            updateBounds = true;
                            updateObject = true;
                            updateScreen = true;

                        }
                        break;
                    #region floor properties

                    case PropID.FloorColor:
                        _floorColor = (int)prop.Value;
                        break;

                    // Mirrors TEXTUREID for the floor surface: the floor colour is recomputed from
                    // the texture and the render list is cleared.
                    case PropID.FloorTextureID:
                        _floorTextureID = (int)prop.Value;
                        _floorColor = DefaultFillColorIfNoTexture(
                            DrawingProps.FLOOR_SURFACE,
                            _floorTextureID);
                        RenderListClear();
                        break;

                    #endregion


                    #region floor construction

                    case PropID.FloorConstruction:
                        // Floor and slab construction edits ask for geometry recalculation and
                        // mark the room changed, but do not themselves request a model rebuild or
                        // redraw. Only FloorConstruction also requests a bounding-cube update.
                        FloorConstruction = (FloorConstructionID)prop.Value;
                        updateBounds = true;
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.FloorFramingJoistSpacing:
                        SetFloorCenters((FramingCenterID)prop.Value);
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.FloorFramingJoists:
                        // Catalogue values arrive as SKDDItem, and only their PersistName is
                        // stored or passed on.
                        SetFloorJoists((((SKDDItem)prop.Value).PersistName));
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.FloorFramingRimBoard:
                        SetRimBoard((((SKDDItem)prop.Value).PersistName));
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.FloorFramingSheathing:
                        FloorSheathing = (((SKDDItem)prop.Value).PersistName);
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.FloorFramingBeams:
                        SetFloorBeams((((SKDDItem)prop.Value).PersistName));
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.FloorFramingDoBeams:
                        SetFloorDoBeams((bool)prop.Value);
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    // For reinforced concrete floors

                    case PropID.SlabThickness:
                        // Slab values are stored as given, with no range check in this method.
                        SlabThickness = (double)prop.Value;
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.SlabIsReinforced:
                        SlabIsReinforced = (bool)prop.Value;
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.SlabRebarSize:
                        SlabRebarSize = (((SKDDItem)prop.Value).PersistName);
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.SlabVertSpacing:
                        SlabVertSpacing = (double)prop.Value;
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    case PropID.SlabHorzSpacing:
                        SlabHorzSpacing = (double)prop.Value;
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    #endregion

                    #region Wall Construction Properties

                    /// Wall Construction Properties
                    ///
                    case PropID.WallConstruction:
                        {

                            // Only the geometry and changed flags are raised for a construction
                            // change; no model rebuild or redraw is requested here.
                            var wallConst = (WallConstructionID)prop.Value;

                            //
                            // Regardless of whether it's a custom wall
                            // or a more standard wall type (light,
                            // masonry,etc), we can count on its being
                            // implemented in terms of a subwall
                            // structure.
                            //
                            // So, we need to set the basic wall type
                            // and then adjust the properties on the,
                            // er, subwall heap

                            SetWallConstruction(wallConst);

                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;
                    #endregion

                    case PropID.FootingConstruction:
                        {

                            var footingConst = (FootingConstructionID)prop.Value;

                            // Footing construction follows the wall-construction pattern: the
                            // value goes through its setter, then the geometry and changed flags
                            // are raised.
                            SetFootingConstruction(footingConst);

                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;

                    case PropID.SlabReinforcement:
                        // For these cast-beam and slab items a null value is ignored: nothing is
                        // set and the case raises no flags of its own.
                        if (prop.Value != null)
                        {
                            SetCastBeamReinforce((((SKDDItem)prop.Value).PersistName));
                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;

                    case PropID.SlabReinforcementMesh:
                        if (prop.Value != null)
                        {
                            SetCastBeamReinforceMesh((((SKDDItem)prop.Value).PersistName));
                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;

                    case PropID.BeamBlock:
                        if (prop.Value != null)
                        {
                            SetCastBeamBeamBlock((((SKDDItem)prop.Value).PersistName));
                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;

                    case PropID.InsulationBoard:
                        if (prop.Value != null)
                        {
                            SetCastBeamInsulation((((SKDDItem)prop.Value).PersistName));
                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;

                    case PropID.FloorScreed:
                        if (prop.Value != null)
                        {
                            SetCastBeamFloorScreed((((SKDDItem)prop.Value).PersistName));
                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;

                    case PropID.Slab:
                        if (prop.Value != null)
                        {
                            SetCastBeamSlab((((SKDDItem)prop.Value).PersistName));
                            recalculateCenters = true;
                            dirty = true;
                        }
                        break;




                    case PropID.Lining:
                        {
                            // Lining edits set both the local dirty flag, which becomes
                            // UpdateType.CHANGED at the end, and the object's Dirty property right
                            // away.
                            SetWallLiningID((LiningConstructionID)prop.Value);
                            recalculateCenters = true;
                            /*april 21 2006 added to respond to changes in wall parameters*/


                            dirty = true;
                            Dirty = true;
                        }
                        break;


                    case PropID.WallLiningLayers:
                        {
                            SetWallLiningLayers((LiningLayerID)prop.Value);
                            recalculateCenters = true;
                            /*april 21 2006 added to respond to changes in wall parameters*/


                            dirty = true;
                            Dirty = true;
                        }
                        break;

                    case PropID.WallLiningBoard:
                        {
                            var persitName = ((SKDDItem)prop.Value).PersistName;
                            // The first argument is a fixed key string that tells
                            // SetWallLiningItem which lining item the persist name belongs to;
                            // WallLiningFinish passes a different key.
                            SetWallLiningItem("SKDDWLB", persitName);

                            recalculateCenters = true;
                            /*april 21 2006 added to respond to changes in wall parameters*/


                            dirty = true;
                            Dirty = true;
                        }
                        break;


                    case PropID.WallLiningFinish:
                        {
                            var persitName = ((SKDDItem)prop.Value).PersistName;
                            SetWallLiningItem("SKDDWLF", persitName);

                            recalculateCenters = true;
                            /*april 21 2006 added to respond to changes in wall parameters*/
                            dirty = true;
                            Dirty = true;
                        }
                        break;

                    // Per-wall construction details are not stored on the room. They are forwarded
                    // unchanged to each wall, sharing the same updateFlags and dependentProps.
                    case PropID.FootingHeight:
                    case PropID.FootingWidth:

                    case PropID.RebarSize:
                    case PropID.RebarNumber:

                    case PropID.JBarType:

                    case PropID.Spacing:

                    case PropID.WallFramingCenters:
                    case PropID.WallFramingStuds:

                    case PropID.WallMetalStuds:
                    case PropID.WallMetalHeadTrack:
                    case PropID.WallMetalFloorTrack:
                    case PropID.WallMetalStudCenters:

                    case PropID.WallFramingTopPlates:
                    case PropID.WallFramingTrimmers:
                    case PropID.WallFramingSheathing:

                    case PropID.ConcreteWallRebarSize:
                    case PropID.ConcreteWallRebarVert:
                    case PropID.ConcreteWallRebarHorz:

                    case PropID.BlockWallSize:
                    case PropID.CavityBlock:
                    case PropID.CavityInsulation:

                    case PropID.CavityBrickFacing:
                        // The construction of the walls dictates which one of
                        // the following will be non-null; the rest will normally be null.
                        // So when we unconditionally pass this modification to EVERY wall,
                        // we know that only the applicable values will be applied.
                        if (prop.Value != null)
                        {
                            // A null value skips the walls and raises no flags. Each wall's
                            // SetProperty result is discarded, so a wall refusing the value
                            // neither stops the others nor fails this call. The walls may still
                            // add bits to updateFlags through the shared ref.
                            foreach (Wall w in GetWalls())
                            {
                                w.SetProperty(prop, ref updateFlags, dependentProps);
                            }

                            // Besides the CHANGED flag raised at the end, the room itself is
                            // marked Dirty immediately.
                            recalculateCenters = true;
                            dirty = true;
                            Dirty = true;
                        }
                        break;



                    default:
                        // Any property not handled here goes to Group.SetProperty. Geometry and
                        // changed flags are raised regardless, but if the base returns an error
                        // none of the flags are merged.
                        rslt = base.SetProperty(prop, ref updateFlags, dependentProps);
                        recalculateCenters = true;
                        dirty = true;
                        break;

                    #endregion
                }
            }

            // Validation failures return before this point, so a refused value adds no bits to
            // updateFlags; an error from the base class likewise suppresses this mapping.
            if (!rslt.IsError())
            {
                // Bits are OR-ed in, so flags already set by the caller, by the walls or by the
                // tray-curve case are never cleared.
                if (updateBounds) updateFlags |= UpdateType.UpdateBoundingCube;
                if (updateWalls) updateFlags |= UpdateType.WALL;
                if (updateScreen) updateFlags |= UpdateType.REDRAW;
                if (updateEdges) updateFlags |= UpdateType.EDIT_HNDL;
                if (updateObject) updateFlags |= UpdateType.Object;
                if (buildModel) updateFlags |= UpdateType.Structure;
                if (recalculateCenters) updateFlags |= UpdateType.Geometry;
                if (dirty) updateFlags |= UpdateType.CHANGED;
            }
            return rslt;
        }

        /// <summary>
        /// Returns true.  This shape HAS a MOVE hotspot in its
        /// PropertyManager.
        /// </summary>
        /// <returns></returns>
        public override bool HasPropertiesHotspot()
        {
            return true;
        }

        /// <summary>
        /// Determines whether the element has a regular hotspot in its
        /// in-situ properties rendering (which can be located anywhere
        /// in local coords) that supports repositioning the bounds of
        /// the element (like the grab handle for MOVE in properties).
        /// 
        /// Returns true.  This shape HAS a MOVE hotspot in its properties
        /// display.
        /// </summary>
        /// <returns></returns>
        public override bool HasMoveHotspot()
        {
            return true;
        }

        /// <summary>
        /// validates ceiling properties against the ceiling type:
        /// *  PropID.TallWall
        /// *  PropID.PeakHeight
        /// *  PropID.CeilingHeight
        /// </summary>
        /// <param name="props"></param>
        /// <returns></returns>
        public override Result ArePropertyValuesValid(Properties props)
        {
            // Base validation runs first. Its result is returned as is for ceiling types other
            // than sloped, peaked and attic, which have no height relations to check here.
            Result r = base.ArePropertyValuesValid(props);
            if (_ceilingType != CeilingTypeID.SLOPED_CEILING &&
                _ceilingType != CeilingTypeID.PEAKED_CEILING &&
                _ceilingType != CeilingTypeID.ATTIC_CEILING) { return r; }

            // ch starts at the stored base ceiling height and is replaced by a proposed
            // CeilingHeight from the batch.
            double ch = _baseCeilingHeight;
            foreach (Property p in props)
            {
                // A batch that changes the ceiling type skips the cross-checks, so the relations
                // of the current type are not applied to it. A CeilingHeight entry earlier in the
                // list may already have had its value rewritten.
                if (p.ID == PropID.CeilingType)
                {
                    return r;
                }
                if (p.ID == PropID.CeilingHeight)
                {
                    // A value that is not a double is overwritten in the property with the height
                    // in use, so the list ends up holding the number that was checked.
                    if (p.Value.GetType() == typeof(double))
                    {
                        ch = (double)p.Value;
                    }
                    else { p.Value = ch; }
                }
            }

            // Absolute heights are derived from the stored rises on top of ch, which may already
            // be the proposed ceiling height. With ch 9 and a sloped Rise of 4, tw starts at 13
            // unless a TallWall entry overrides it. Values not used by the current type stay 0.
            double tw = 0;
            double ph = 0;
            double ph2 = 0;
            double ahw = 0;
            if (_ceilingType == CeilingTypeID.SLOPED_CEILING)
            {
                tw = ch + GetSlopedCeiling().Rise;
            }
            else if (_ceilingType == CeilingTypeID.PEAKED_CEILING)
            {
                tw = ch + GetPeakedCeiling().TallWallRise;
                ph = ch + GetPeakedCeiling().PeakRise;
            }
            else if (_ceilingType == CeilingTypeID.ATTIC_CEILING)
            {
                var ceil = GetAtticCeiling();
                tw = ch + ceil.TallWallRise;
                ph2 = ch + ceil.AtticRise;
                ahw = ceil.AtticWidth;
            }

            // error1 and error2 are true for peaked and attic ceilings respectively, and switch
            // the peak and attic terms of the checks below on or off.
            bool error1 = _ceilingType == CeilingTypeID.PEAKED_CEILING;
            bool error2 = _ceilingType == CeilingTypeID.ATTIC_CEILING;
            // Validate property values
            foreach (Property p in props)
            {
                switch (p.ID)
                {
                    case PropID.TallWall:
                        // Same rule as for CeilingHeight: a double value replaces the derived
                        // default, and anything else is overwritten with that default.
                        if (p.Value.GetType() == typeof(double))
                        {
                            tw = (double)p.Value;
                        }
                        else { p.Value = tw; }
                        break;
                    case PropID.PeakHeight:
                        if (p.Value.GetType() == typeof(double))
                        {
                            ph = (double)p.Value;
                        }
                        else { p.Value = ph; }
                        break;
                    case PropID.AtticHeight:
                        if (p.Value.GetType() == typeof(double))
                        {
                            ph2 = (double)p.Value;
                        }
                        else { p.Value = ph2; }
                        break;
                    case PropID.AtticWidth:
                        if (p.Value.GetType() == typeof(double))
                        {
                            ahw = (double)p.Value;
                        }
                        else { p.Value = ahw; }
                        break;
                }
            }





            // e5 flags TallWall when the tall wall is below the ceiling height, or, for peaked or
            // attic ceilings, when the peak or attic height is below the tall wall. Equal values
            // pass.
            bool e5 = tw < ch ||
                (error1 && (ph < tw)) ||
                (error2 && ph2 < tw);



            // e6 flags CeilingHeight when the tall wall is below it, when a peak is not strictly
            // above it, or when an attic height is below it. A peak equal to the ceiling height is
            // therefore refused, while an equal attic height is allowed.
            bool e6 = (tw < ch) ||
                (error1 && !(ph > ch)) ||
                (error2 && ph2 < ch);



            // e7 and e9 flag the peak and attic heights themselves. Worked case, peaked with ch 8,
            // tw 10, ph 9: e5 and e7 are true because 9 < 10, and e6 is false because 9 > 8. So
            // TallWall and PeakHeight turn Invalid while CeilingHeight stays OK.
            bool e7 = error1 && (!(ph > ch) || ph < tw);
            bool e9 = error2 && (ph2 < ch || ph2 < tw);


            // Indicate refused values in Error State
            foreach (Property p in props)
            {
                // Every checked property has its state rewritten, so OK here clears an earlier
                // Invalid. Properties with other IDs are left untouched, and each message is
                // chosen by the current ceiling type.
                switch (p.ID)
                {
                    case PropID.CeilingHeight:
                        p.State = e6 ? PropState.Invalid : PropState.OK;
                        if (e6)
                        {

                            // For a sloped ceiling the peak and attic terms are off, so e6 reduces
                            // to tw < ch.
                            switch (_ceilingType)
                            {
                                case CeilingTypeID.SLOPED_CEILING:
                                    p.ErrorMessage = RC.GetStr("SHORT_WALL_GREATER_THAN_TALL_WALL");
                                    break;
                                case CeilingTypeID.PEAKED_CEILING:
                                    p.ErrorMessage = RC.GetStr("SHORT_WALL_GREATER_THAN_PEAK_OR_TALL_WALL");
                                    break;
                                case CeilingTypeID.ATTIC_CEILING:
                                    p.ErrorMessage = RC.GetStr("SHORT_WALL_GREATER_THAN_ATTIC_OR_TALL_WALL");
                                    break;


                            }
                        }
                        break;
                    case PropID.TallWall:
                        // For a sloped ceiling e5 equals e6, so TallWall and CeilingHeight are
                        // always flagged together.
                        p.State = e5 ? PropState.Invalid : PropState.OK;
                        if (e5)
                        {
                            switch (_ceilingType)
                            {
                                case CeilingTypeID.SLOPED_CEILING:
                                    p.ErrorMessage = RC.GetStr("TALL_WALL_LESS_THAN_SHORT_WALL");
                                    break;
                                case CeilingTypeID.PEAKED_CEILING:
                                    p.ErrorMessage = RC.GetStr("TALL_WALL_LESS_THAN_SHORT_OR_GREATER_THAN_PEAK");
                                    break;
                                case CeilingTypeID.ATTIC_CEILING:
                                    p.ErrorMessage = RC.GetStr("TALL_WALL_LESS_THAN_SHORT_OR_GREATER_THAN_ATTIC");
                                    break;

                            }
                        }
                        break;
                    case PropID.PeakHeight:
                        p.State = e7 ? PropState.Invalid : PropState.OK;
                        if (e7) { p.ErrorMessage = RC.GetStr("PEAK_HEIGHT_LESS_THAN_SHORT_OR_TALL_WALL"); }
                        break;
                    case PropID.AtticHeight:
                        p.State = e9 ? PropState.Invalid : PropState.OK;
                        if (e9) { p.ErrorMessage = RC.GetStr("ATTIC_HEIGHT_LESS_THAN_SHORT_OR_TALL_WALL"); }
                        break;
                }
            }

            // Either a non-OK base result or any of e5, e6, e7 or e9 sends r through Set with
            // RC_VALIDATION_FAILED. The per-property details live only in each property's State
            // and ErrorMessage.
            if (r.Code == ResultCodes.RC_OK && !(e5 || e6 || e7 || e9))
            {
                return r;
            }
            else
            {
                r.Set(ResultCodes.RC_VALIDATION_FAILED);
                return r;
            }



        }

        /// <summary>
        /// Find properties in props that depend on
        /// prop. Always check base class for concrete/abstract
        /// relation! Remember to initialize and maintain this
        /// at EVERY class level!
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="props"></param>
        /// <returns></returns>
        public override Properties GetDependentProps(Property prop, Properties props)
        {
            // Null inputs yield an empty list rather than null, and a null from the base is
            // replaced as well, so callers can always iterate the result.
            if (prop == null || props == null) { return new Properties(); }
            Properties retval = base.GetDependentProps(prop, props) ?? new Properties();


            // Add local dependencies
            switch (prop.ID)
            {
                // Each AddFromOtherListByID call takes the entry with the given ID from props into
                // the result. Heights are linked both ways because SetProperty stores them as
                // rises relative to the ceiling height, so changing one shifts how the others are
                // derived.
                case PropID.TallWall:
                    retval.AddFromOtherListByID(PropID.CeilingHeight, props);
                    retval.AddFromOtherListByID(PropID.PeakHeight, props);
                    retval.AddFromOtherListByID(PropID.AtticHeight, props);
                    break;
                case PropID.CeilingHeight:
                    retval.AddFromOtherListByID(PropID.TallWall, props);
                    retval.AddFromOtherListByID(PropID.PeakHeight, props);
                    retval.AddFromOtherListByID(PropID.AtticHeight, props);
                    break;
                // PeakHeight and AtticHeight pull in the ceiling height and tall wall but not each
                // other, since _ceilingType holds only one of those types at a time.
                case PropID.PeakHeight:
                    retval.AddFromOtherListByID(PropID.CeilingHeight, props);
                    retval.AddFromOtherListByID(PropID.TallWall, props);
                    break;
                // A ceiling-type change carries all four heights, covering the dependents that the
                // CeilingType case of SetProperty looks up and marks OK.
                case PropID.CeilingType:
                    retval.AddFromOtherListByID(PropID.CeilingHeight, props);
                    retval.AddFromOtherListByID(PropID.TallWall, props);
                    retval.AddFromOtherListByID(PropID.PeakHeight, props);
                    retval.AddFromOtherListByID(PropID.AtticHeight, props);
                    break;
                // Attic distance and attic width depend on each other in both directions.
                case PropID.DistanceToAttic:
                    retval.AddFromOtherListByID(PropID.AtticWidth, props);
                    break;
                case PropID.AtticHeight:
                    retval.AddFromOtherListByID(PropID.CeilingHeight, props);
                    retval.AddFromOtherListByID(PropID.TallWall, props);
                    break;
                case PropID.AtticWidth:
                    retval.AddFromOtherListByID(PropID.DistanceToAttic, props);
                    break;
            }

            return retval;
        }
    }
}
