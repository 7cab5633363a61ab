/*
 * Applies one edited property to a wall opening (window, door or plain opening), checks the new
 * value against the owning wall or exterior surface, and then reports the follow-up work the
 * caller must do through updateFlags. A property that fails IsValidProperty is turned away first.
 * When _openingType is 0, baluster properties go to RailProps, and all other properties are
 * handled by one switch on PropID. Most geometric cases store the value, then call
 * LetSnappedExteriorSurfaceStealMeIfNecessary and BuildBaseElevationDictionary in that order, and
 * then OR in update flags. Some cases clamp the value and write it back into prop.Value or into
 * dependentProps, so callers see the value that was actually applied. Unknown IDs fall through to
 * the base class, and any result that is not an error ends with ForceRedraw.
 */
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
    {
        /// <summary>
        /// Result code shared by every rejection in this method; each use pairs it with a resource
        /// message from RC.GetStr that names the specific reason.
        /// </summary>
        private const ResultCodes WopErrorResult = (ResultCodes)(-55);
        /// <summary>
        /// Lower bound used for both Width and Height; a smaller value is rejected with the
        /// matching too-small message and the current size is kept.
        /// </summary>
        private const double MinOpeningSize = 762;
        /// <summary>
        /// DeductOpeningIfAreaGreaterThan stores the entered value times this scale when
        /// GetIsMetric() is true, so an entry of 2 is stored as 5e7.
        /// </summary>
        private const double DeductAreaScaleMetric = 2.5e+07;
        /// <summary>
        /// Scale used for the same conversion when GetIsMetric() is false, so an entry of 10 is
        /// stored as 2.322576e7.
        /// </summary>
        private const double DeductAreaScaleImperial = 2.322576e+06;
        /// <summary>
        /// The Shape case accepts values 0 through LastOpeningShape except this one; for example 6
        /// and 8 pass, while 7 and 9 are rejected.
        /// </summary>
        private const int UnsupportedOpeningShape = 7;
        /// <summary>
        /// Highest shape value the Shape case accepts; anything above it, or below 0, returns the
        /// bad-shape error.
        /// </summary>
        private const int LastOpeningShape = 8;
        /// <summary>
        /// The DoorStyle case accepts integer styles from 0 through this value inclusive.
        /// </summary>
        private const int LastDoorStyle = 5;

        #region Serialization

        /// <summary>
        /// Returns RC_PROPERTY_NOT_FOUND for unknown properties and WopErrorResult plus a message
        /// for rejected values. Otherwise it returns the default Result, or whatever the base class
        /// returned. updateFlags is only ever OR-ed, so flags the caller already set are kept.
        /// dependentProps may be null; when it is given, several base-height cases fill in related
        /// properties' Value and State.
        /// </summary>
        public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
        {
            // Rejects the property before any field changes and before the redraw at the end.
            if (IsValidProperty(prop) == false)
                return new Result(ResultCodes.RC_PROPERTY_NOT_FOUND);

            // Every case except default leaves this as the default Result, so a case that ends
            // with break counts as success and triggers the redraw.
            Result result = new Result();

            // This early return skips the switch and the final ForceRedraw, and it leaves
            // updateFlags for RailProps to set; Dirty is set here because no other path runs for
            // these properties.
            if (_openingType == 0 && SharedBalusterProps.IsHandledProp(prop.ID))      // windows and doors don't have balusters
            {
                result = RailProps.SetProperty(prop, ref updateFlags, dependentProps);
                Dirty = true;
                return result;
            }

            // Captured before any change. The base-height cases use it as the opening's vertical
            // extent, and the Height case uses it to roll back a rejected height.
            double originalHeight = Height;

            switch (prop.ID)
            {
                #region ADMIN
                case PropID.COLOR:
                    _color = (int)prop.Value;
                    break;
                case PropID.TEXTUREID:
                    _textureID = (int)prop.Value;
                    _color = DefaultFillColorIfNoTexture(GetDrawingProps(), _textureID);       // when texture set then if color was 0 default to white so it now textures correctly (truer to PlanTracedOrig)
                    break;
                case PropID.RenderMaterial:
                    _renderMaterialOpening = (SktMaterialInfo)prop.Value;
                    // All three render-material cases store the material and then clear the render
                    // list; none of them sets update flags.
                    ClearRenderList();
                    break;
                case PropID.RenderMaterialTrimExterior:
                    _renderMaterialTrimExterior = (SktMaterialInfo)prop.Value;
                    ClearRenderList();
                    break;
                case PropID.RenderMaterialTrimInterior:
                    _renderMaterialTrimInterior = (SktMaterialInfo)prop.Value;
                    ClearRenderList();
                    break;
                #endregion ADMIN
                #region SPEC
                case PropID.OpeningType:
                    WOPTypeID wopVal1 = (WOPTypeID)prop.Value;
                    // Assigned through the OpeningType property, not the field, before the
                    // elevation dictionary is rebuilt and the surface re-snaps.
                    OpeningType = wopVal1;
                    BuildBaseElevationDictionary();            // in case Window, then Grid gets turned on, then type changed since base height doesn't change for window/door but snaps different rooms
                    LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                    updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    break;
                case PropID.BaseHeight:
                    {
                        // With an owner, the value must lie in 0..maxCeilingHeight -
                        // originalHeight. Because && binds tighter than ||, GoesToTopOfWall lifts
                        // only the upper limit, and a negative value is rejected either way.
                        // Example: ceiling 2400 and height 900 reject 1600 unless GoesToTopOfWall
                        // is set.
                        double newBaseHeight = (double)prop.Value;
                        Dimensioned owner = GetOwner();
                        if (owner != null)
                        {
                            double maxCeilingHeight = GetMaxRoomCeilingHeight();
                            if (newBaseHeight < 0 || newBaseHeight > maxCeilingHeight - originalHeight && !GoesToTopOfWall)
                                return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_WOP_BAD_DIST_FLOOR"));

                            // Only wall owners get the header and bearing check, which uses the
                            // wall's Bearing flag and the same ceiling limit; exterior-surface
                            // owners skip it.
                            if (owner.IsA(TypeID.WallBase))
                            {
                                WallBase pOwner = (WallBase)owner;
                                bool bearing = pOwner.Bearing;
                                if (!WallBase.ValidateHeightBaseMaxHeightHeader(Host, pOwner, originalHeight, newBaseHeight, bearing, maxCeilingHeight) && !GoesToTopOfWall)
                                    return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
                            }
                            // The owned path passes false. The ownerless branch below passes true
                            // and skips validation, the re-snap, the dictionary rebuild and the
                            // update flags.
                            SetBaseHeight(newBaseHeight, false);
                            LetSnappedExteriorSurfaceStealMeIfNecessary();
                            BuildBaseElevationDictionary();
                            updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                        }
                        else // just in case parent is gone
                        {
                            SetBaseHeight(newBaseHeight, true);
                        }
                    }
                    break;

                case PropID.BaseHeightInterior:             // goes with BaseHeightHeader ADMIN (read only but here so can update visually)
                    {
                        // MeasureWithOpt carries a size plus a sign flag: OptValue true keeps
                        // Value positive and false negates it, so (300, false) becomes -300.
                        MeasureWithOpt newVal1 = (MeasureWithOpt)prop.Value;
                        double newBaseHeightInterior1 = (bool)newVal1.OptValue ? newVal1.Value : -newVal1.Value;       // negative means below the floor of the room the opening is in
                        WallBase overlappingWall = null;
                        // Finds the first overlapping WallBase that has a room, checking room 0
                        // and then room 1, whose floor-to-ceiling band holds the opening's current
                        // elevation. The search uses the elevation before this edit, so the room
                        // chosen is the one the opening sits in now.
                        Dimensioneds overlapWalls1 = GetAllOverlapingWalls();
                        double roomFloorElevation1= 0;
                        foreach (Dimensioned di in overlapWalls1)
                        {
                            if (di.IsA(TypeID.WallBase))
                            {
                                WallBase wb1 = (WallBase)di;
                                for (int roomID1 = 0; roomID1 < 2; roomID1++)
                                {
                                    Room room1 = wb1.GetRoom(roomID1);
                                    if (room1 == null)
                                        continue;
                                    Level theRoomLevel1 = room1.GetLevel();
                                    roomFloorElevation1 = theRoomLevel1.FloorElev + room1.FloorLevelOffset;
                                    // Both ends of the band are inclusive. The lower end adds
                                    // FloorLevelOffset to the level floor, and the upper end adds
                                    // CeilingHeight to the level floor.
                                    if (_baseElevationInSU >= roomFloorElevation1 && _baseElevationInSU <= theRoomLevel1.FloorElev + room1.CeilingHeight)
                                    {
                                        overlappingWall = wb1;
                                        break;
                                    }
                                }
                            }
                            if (overlappingWall != null)
                                break;
                        }
                        // With no matching wall, nothing is changed, but the result is still
                        // success, so the redraw at the end runs.
                        if (overlappingWall == null)
                            break;
                        double maxOpeningHeight1 = overlappingWall.GetMaxOpeningHeight();
                        bool yNewGoesToTopOfWall1 = GetGoesToTopOfWall(overlappingWall, false);
                        double minHeight1 = 0;
                        double maxHeight1 = 0;
                        Dimensioned owner = GetOwner();
                        // The clamping bounds come only from an exterior-surface owner; for any
                        // other owner, both stay 0.
                        if (owner != null && owner.IsA(TypeID.ExteriorSurface))
                        {
                            ExteriorSurface exteriorSurf1 = (ExteriorSurface)owner;
                            maxHeight1 = exteriorSurf1.GetMaxHeight();
                            minHeight1 = exteriorSurf1.GetMinHeight(); 
                        }
                        // Converts the relative value to an absolute elevation: a room floor at
                        // 3000 with an entry of +900 gives 3900.
                        double elevation1 = roomFloorElevation1 + newBaseHeightInterior1;
                        if (elevation1 < minHeight1)
                        {
                            // Below the surface minimum, the elevation snaps to that minimum and
                            // the property is rewritten as a zero relative value.
                            elevation1 = minHeight1;        // reset to entire minimum elevation, not just relative floor-slab
                            newBaseHeightInterior1 = 0;
                            prop.Value = new MeasureWithOpt(0, true);
                        }
                        else if (elevation1 > maxHeight1 - originalHeight && !yNewGoesToTopOfWall1)
                        {
                            // Above the limit, both the relative value and the elevation are set
                            // to maxHeight1 - originalHeight; with max 5000 and height 1200, both
                            // become 3800.
                            newBaseHeightInterior1 = maxHeight1 - originalHeight;        // reset to max allowed
                            elevation1 = newBaseHeightInterior1;
                            prop.Value = new MeasureWithOpt(newBaseHeightInterior1, true);
                        }
                        bool yOwnerBearing1 = overlappingWall.Bearing;
                        // The header check uses the found wall's maximum opening height as its
                        // limit. If it fails and the opening does not go to the top of the wall,
                        // the elevation drops to the surface minimum and the property is rewritten
                        // as 0.
                        if (!WallBase.ValidateHeightBaseMaxHeightHeader(Host, overlappingWall, originalHeight, newBaseHeightInterior1, yOwnerBearing1, maxOpeningHeight1) && !yNewGoesToTopOfWall1)
                        {
                            elevation1 = minHeight1;        // reset to entire minimum elevation, not just relative floor-slab
                            prop.Value = new MeasureWithOpt(0, true);
                        }
                        // Single write of the absolute elevation; every clamp above only changes
                        // elevation1.
                        BaseElevation = elevation1;
                        
                        // Mirrors the result into BaseHeightExterior, measured from the opening's
                        // level floor, but only when the parent is an exterior surface. Example:
                        // elevation 2700 on a level floor of 3000 gives -300, written as (300,
                        // false).
                        if (dependentProps != null)
                        {
                            Property exteriorProp = dependentProps.Find(PropID.BaseHeightExterior);
                            if (exteriorProp != null && Parent != null && Parent.IsA(TypeID.ExteriorSurface))
                            {
                                Level openingLevel = GetLevel();
                                double exteriorBaseHeight = BaseElevation - openingLevel.FloorElev;
                                exteriorProp.Value = new MeasureWithOpt(Math.Abs(exteriorBaseHeight), exteriorBaseHeight.GE0());
                                exteriorProp.State = PropState.OK;
                            }
                        }
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  
                        BuildBaseElevationDictionary();
                        updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    }
                    break;

                // The room index is the offset from BaseHeightInteriorRoom0, so the five IDs must
                // be consecutive in PropID, which gives indexes 0 to 4. An index missing from
                // _beRelativeToDict leaves the opening unchanged.
                case PropID.BaseHeightInteriorRoom0:                // only allowed when owner is exterior surface since needed to hover header at correct elevation above the floor
                case PropID.BaseHeightInteriorRoom1:
                case PropID.BaseHeightInteriorRoom2:
                case PropID.BaseHeightInteriorRoom3:
                case PropID.BaseHeightInteriorRoom4:                // should be last BaseHeightInterior room in enum PropID
                    {
                        Dimensioned pOwner = GetOwner();
                        if (pOwner == null || pOwner.IsA(TypeID.ExteriorSurface) == false)
                            break;
                        int roomIndex = (int)prop.ID - (int)PropID.BaseHeightInteriorRoom0;
                        Room room;
                        _beRelativeToDict.TryGetValue(roomIndex, out room);
                        if (room == null)
                            break;
                        Level level = room.GetLevel();
                        MeasureWithOpt newVal = (MeasureWithOpt)prop.Value;
                        // Same sign convention as above, then made absolute using that room's
                        // level floor plus its FloorLevelOffset.
                        double newBaseHeight = (bool)newVal.OptValue ? newVal.Value : -newVal.Value;
                        newBaseHeight += level.FloorElev + room.FloorLevelOffset;
                        ExteriorSurface extOwner = (ExteriorSurface)pOwner;
                        // Clamps instead of rejecting, and prop.Value is not rewritten here. The
                        // base stays at or above point 0's Z, and the top of the opening stays at
                        // or below point 3's Z. Example: max 3000 and height 1000 turn a request
                        // of 2500 into 2000.
                        double minHeight = extOwner.GetPoint(0).Z;
                        double maxHeight = extOwner.GetPoint(3).Z;
                        if (newBaseHeight < minHeight)
                        {
                            newBaseHeight = minHeight;
                        }
                        else if (newBaseHeight + originalHeight > maxHeight)
                        {
                            newBaseHeight = maxHeight - originalHeight;
                        }
                        BaseElevation = newBaseHeight;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();
                        if (dependentProps != null)
                        {
                            // Passes the edited ID along with dependentProps so the remaining
                            // per-room entries can be refreshed to match the new elevation.
                            UpdateDependentInteriorRoomProperties(prop.ID, dependentProps);
                        }
                        BuildBaseElevationDictionary();
                        updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    }
                    break;

                case PropID.BaseHeightExterior:             // relative to the level floor of the owning exterior surface
                    {
                        MeasureWithOpt newVal1 = (MeasureWithOpt)prop.Value;
                        // Relative to the owner's level floor. This case applies only when the
                        // owner is an exterior surface; otherwise it exits without changes.
                        double baseElevExterior2 = (bool)newVal1.OptValue ? newVal1.Value : -newVal1.Value;
                        Dimensioned owner = GetOwner();
                        if (owner == null || owner.IsA(TypeID.ExteriorSurface) == false)
                            break;
                        Level level = owner.GetLevel();
                        baseElevExterior2 += level.FloorElev;
                        ExteriorSurface extOwner = (ExteriorSurface)owner;
                        double minHeight = extOwner.GetPoint(0).Z;
                        // The upper bound here is point 2's Z minus the current Height, so the
                        // base is limited such that the opening's top stays below that corner.
                        double maxHeight = extOwner.GetPoint(2).Z-Height;
                        if (baseElevExterior2 < minHeight)
                        {
                            #region WOpening below minheight of ext surface
                            {
                                baseElevExterior2 = minHeight;        // reset to entire minimum elevation, not just relative floor-slab
                                double newRelativeBaseHeight1 = baseElevExterior2 - level.FloorElev;
                                // After the lower clamp, the property is rewritten relative to the
                                // level floor, with the sign carried in the flag.
                                prop.Value = new MeasureWithOpt(Math.Abs(newRelativeBaseHeight1), newRelativeBaseHeight1.GE0());
                            }
                            #endregion WOpening below minheight of ext surface
                        }
                        else if (baseElevExterior2 > maxHeight)
                        {
                            baseElevExterior2 = maxHeight;  // reset to max 
                            double newRelativeBaseHeight1 = baseElevExterior2 - level.FloorElev;
                            // Same write-back for the upper clamp: with a level floor at 0 and a
                            // clamp to 2100, the property becomes (2100, true).
                            prop.Value = new MeasureWithOpt(Math.Abs(newRelativeBaseHeight1), newRelativeBaseHeight1.GE0());
                        }
                        BaseElevation = baseElevExterior2;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();
                        if (dependentProps != null)
                        {
                            // With no per-room entries, the single BaseHeightInterior property is
                            // filled instead. It is computed from the first overlapping wall that
                            // is not free-standing, using room 0, or room 1 if room 0 is null.
                            if (_beRelativeToDict.Count == 0)
                            {
                                Property prop1 = dependentProps.Find(PropID.BaseHeightInterior);
                                if (prop1 != null)
                                {
                                    Dimensioneds overlapWalls1 = GetAllOverlapingWalls();
                                    WallBase firstOverlappingWall1 = null;
                                    foreach (Dimensioned di1 in overlapWalls1)
                                    {
                                        if (di1.IsA(TypeID.WallBase) && !((WallBase)di1).IsFreeStanding())
                                        {
                                            firstOverlappingWall1 = (WallBase)di1;
                                            break;
                                        }
                                    }
                                    if (firstOverlappingWall1 != null)
                                    {
                                        // Reusing level is fine here because the clamped elevation
                                        // has already been computed from the owner's level.
                                        level = firstOverlappingWall1.GetLevel();
                                        Room rm = firstOverlappingWall1.GetRoom(0);
                                        if (rm == null)
                                            rm = firstOverlappingWall1.GetRoom(1);
                                        if (rm != null)
                                        {
                                            double res = level.FloorElev + rm.FloorLevelOffset;
                                            double baseElev = BaseElevation;
                                            // The interior value is measured from that wall's
                                            // level floor plus the room offset, and is written as
                                            // a magnitude with a sign flag.
                                            double newRelativeBaseHeight2 = baseElev - res;
                                            prop1.Value = new MeasureWithOpt(Math.Abs(newRelativeBaseHeight2), newRelativeBaseHeight2.GE0());
                                            prop1.State = PropState.OK;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                UpdateDependentInteriorRoomProperties(prop.ID, dependentProps);
                            }
                        }
                        BuildBaseElevationDictionary();
                        updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    }
                    break;
                #endregion SPEC
                #region DIMENSIONS
                case PropID.Width:
                    {
                        // The endpoints are captured before SetWidth so that a rejected width can
                        // be repositioned from the old baseline.
                        double originalWidth = Width;
                        double propWidth = (double)prop.Value;
                        Dimensioned owner = GetOwner();
                        PointD p1 = GetBaseLineEndPoint(0);
                        PointD p2 = GetBaseLineEndPoint(1);
                        if (propWidth < MinOpeningSize)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_WIDTH_TOO_SMALL"));
                        // The upper limit is the length HelperGetLength reports for the owner.
                        if (propWidth > HelperGetLength(owner))
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_WIDTH_TOO_BIG"));
                        SetWidth(propWidth);
                        // IsValid is read after SetWidth to detect a width the setter could not
                        // place. The rollback restores the width, recomputes the position from the
                        // saved endpoints and clears the flag before returning an error.
                        if (IsValid == false)
                        {
                            SetWidth(originalWidth);
                            UpdatePosition(p1, p2, true, false, _wallArc);
                            IsValid = true;
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_WIDTH_INVALID"));
                        }
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        BuildBaseElevationDictionary();
                        // Beyond the usual set, width changes also raise MoveOpening and
                        // DestroyedLiteItem.
                        updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility | UpdateType.MoveOpening | UpdateType.DestroyedLiteItem;     // cascade to children of parent who own this (Exterior suface comes to mind who keeps a list of children)
                    }
                    break;
                case PropID.Height:
                {
                    double propHeight = (double)prop.Value;
                    // The largest height allowed is the ceiling minus the current base height: a
                    // ceiling of 2400 with a base of 900 allows at most 1500.
                    double maxCeilingHeight = GetMaxRoomCeilingHeight();
                    double maxOpeningHeight = BaseHeight;
                    if (propHeight < MinOpeningSize)
                        return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_HEIGHT_TOO_SMALL"));
                    if (propHeight > maxCeilingHeight - maxOpeningHeight)
                        return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_HEIGHT_TOO_BIG"));
                    bool bearing = false;
                    Dimensioned owner = GetOwner();
                    if (owner != null && owner.IsA(TypeID.WallBase))
                    {
                        WallBase pOwner = (WallBase)owner;
                        bearing = pOwner.Bearing;
                    }
                    // The header check runs for wall owners and also when there is no owner;
                    // exterior-surface owners skip it.
                    if (owner == null || owner.IsA(TypeID.WallBase))
                        if (!WallBase.ValidateHeightBaseMaxHeightHeader(Host, (WallBase)owner, propHeight, BaseHeight, bearing, maxCeilingHeight))
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
                    SetHeight(propHeight);
                    if (IsValid == false)
                    {
                        // Same rollback pattern as Width, but without repositioning, because the
                        // baseline does not change.
                        SetHeight(originalHeight);
                        IsValid = true;
                        return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_HEIGHT_INVALID"));
                    }
                    LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                    BuildBaseElevationDictionary();
                    // Unlike base-height and width edits, height edits do not raise Snaps.
                    updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                }
                break;

                case PropID.OpeningAHeight:                // used for TRIANGLE, TRAPEZOID
                case PropID.OpeningBHeight:                // "  ", TRAPEZOID
                case PropID.OpeningPeakHeight:                // output only peak height of a triangle
                case PropID.OpeningSideHeight:             // output only side height of a trapezoid
                {
                    // Holds the previous value of whichever side is edited, A or B, despite its
                    // name.
                    double originalSideHeightA = 0;
                    switch (prop.ID)
                    {
                        case PropID.OpeningAHeight:
                        case PropID.OpeningSideHeight:
                            #region a-piece of height
                            {
                                double value = (double)prop.Value;
                                // For trapezoids, side A must stay strictly below side B; an A
                                // value greater than or equal to B is not stored, and IsValid is
                                // cleared to take the rollback path. Triangles have no ordering
                                // check.
                                if (_shape == WOPShapeID.SKT_WSH_TRAPEZOID && value.GE(_sideBHeight))
                                    IsValid = false;
                                else
                                {
                                    originalSideHeightA = _sideAHeight;
                                    _sideAHeight = value;
                                }

                            }
                            #endregion a-piece of height
                            break;
                        case PropID.OpeningBHeight:
                        case PropID.OpeningPeakHeight:

                            #region b-piece of height
                            {
                                double value = (double)prop.Value;
                                // The mirror check for side B: for a trapezoid, a B value at or
                                // below A clears IsValid.
                                if (_shape == WOPShapeID.SKT_WSH_TRAPEZOID && _sideAHeight.GE(value))
                                    IsValid = false;
                                else
                                {
                                    originalSideHeightA = _sideBHeight;
                                    _sideBHeight = value;
                                }
                            }
                            #endregion b-piece of height
                            break;
                        default:
                            break;
                    }
                    // The polygon is rebuilt before IsValid is checked, so problems found during
                    // the rebuild also lead to the rollback below.
                    UpdateTriangleTrapezoidCenterPoly();            // note side a and side b height properties are linked to the a and b of the trapezoid defined by the side height properties where a triangle has its peak and bottom edge defined by these same properties

                    // The rollback writes originalSideHeightA back to the edited side, rebuilds
                    // the polygon again, clears the flag and returns the height-invalid error.
                    if (IsValid == false)                       // a and b overlapped, need to reset to prior values
                    {

                        switch (prop.ID)
                        {
                            case PropID.OpeningAHeight:
                            case PropID.OpeningSideHeight:
                                _sideAHeight = originalSideHeightA;
                                break;
                            case PropID.OpeningBHeight:
                            case PropID.OpeningPeakHeight:
                                _sideBHeight = originalSideHeightA;
                                break;
                        }
                        UpdateTriangleTrapezoidCenterPoly();
                        IsValid = true;
                        return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_HEIGHT_INVALID"));
                    }
                    LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                    BuildBaseElevationDictionary();
                    updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                } break;
                #endregion DIMENSIONS
                #region ATTRIBUTES
                case PropID.DeductOpening:
                    // Passes the deduct flag to SetCalcDimVars.
                    SetCalcDimVars((bool)prop.Value);
                    updateFlags |= UpdateType.Geometry | UpdateType.Visibility | UpdateType.CLEANUP;   // don't necessariyl visually update, but let other SketchObjs know the area changed in case they care like a space or surface
                    break;
                case PropID.DeductOpeningIfAreaGreaterThan:
                    DeductOpeningArea = ((MeasureWithOpt)prop.Value).Value * (GetIsMetric() ? DeductAreaScaleMetric : DeductAreaScaleImperial);
                    updateFlags |= UpdateType.Geometry | UpdateType.Visibility | UpdateType.CLEANUP;   // don't necessariyl visually update, but let other SketchObjs know the area changed in case they care like a space or surface
                    break;

                case PropID.Shape:
                    {
                        WOPShapeID eVal = (WOPShapeID)prop.Value;
                        // The range check comes before assignment, so a rejected shape leaves the
                        // current shape in place.
                        if ((int)eVal < 0 || (int)eVal > LastOpeningShape || (int)eVal == UnsupportedOpeningShape)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BAD_OPENING_SHAPE"));
                        Shape = eVal;
                        // Only rectangles keep GoesToTopOfWall; switching to any other shape
                        // clears it. ToCeiling does not check the shape.
                        if (Shape != WOPShapeID.SKT_WSH_RECT)
                            GoesToTopOfWall = false;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        BuildBaseElevationDictionary();
                        updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    }
                    break;
                case PropID.WindowType:
                    {
                        WindowStyleID eVal = (WindowStyleID)prop.Value;
                        // The range check depends on WindowStyleID order: values from 0 through
                        // SKT_WT_CASEMENT are accepted.
                        if (eVal < 0 || eVal > WindowStyleID.SKT_WT_CASEMENT)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BAD_WINDOW_TYPE"));
                        WindowType = eVal;
                        updateFlags |= UpdateType.CLEANUP;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        BuildBaseElevationDictionary();
                    }
                    break;
                case PropID.Grid:
                    WindowGrid = (bool)prop.Value;
                    BuildBaseElevationDictionary();
                    break;
                case PropID.DoorType:
                    {
                        DoorTypeID eVal = (DoorTypeID)prop.Value;
                        // The current style is checked against the new type, because single-hung
                        // doors do not allow the MILANO, SLANT_BARN or BARN styles.
                        DoorStyleID eByDoorType = DoorStyle;
                        if (eVal == DoorTypeID.SINGLEHUNG)
                        {
                            if (eByDoorType == DoorStyleID.MILANO || eByDoorType == DoorStyleID.SLANT_BARN || eByDoorType == DoorStyleID.BARN)
                                return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_MSG_DOOR_STYLE_NA"));
                        }
                        // Choosing single-hung or sliding turns DoubleDoor off before the range
                        // check runs.
                        if (eVal == DoorTypeID.SINGLEHUNG || eVal == DoorTypeID.SKT_DT_SLIDING)           // these types can't be double doors
                        {
                            if (DoubleDoor)
                                DoubleDoor = false;
                        }
                        if (eVal < 0 || eVal >= DoorTypeID.Count)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BAD_DOOR_TYPE"));
                        DoorType = eVal;
                        updateFlags |= UpdateType.CLEANUP;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        BuildBaseElevationDictionary();
                    }
                    break;
                case PropID.DoorStyle:
                    {
                        DoorStyleID eVal = (DoorStyleID)prop.Value;
                        // The same style and type rule, checked from the other side: these styles
                        // are rejected while the door type is single-hung.
                        if (DoorType == DoorTypeID.SINGLEHUNG)
                        {
                            if (eVal == DoorStyleID.MILANO || eVal == DoorStyleID.SLANT_BARN || eVal == DoorStyleID.BARN)
                                return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_MSG_DOOR_STYLE_NA"));
                        }
                        if ((int)eVal < 0 || (int)eVal > LastDoorStyle)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BAD_DOOR_STYLE"));
                        DoorStyle = eVal;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        BuildBaseElevationDictionary();
                    }
                    break;
                case PropID.DoubleDoor:
                {
                        DoorTypeID eByDoorType = DoorType;
                        bool val = (bool)prop.Value;
                        // Turning the double door on is rejected for single-hung and sliding
                        // doors; turning it off is always allowed.
                        if ((eByDoorType == DoorTypeID.SINGLEHUNG || eByDoorType == DoorTypeID.SKT_DT_SLIDING) & val==true)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_DOUBLE_DOOR_NA"));
                        // _doubleDoorManuallySet stays false while the DoubleDoor setter and the
                        // re-snap run, and it becomes true only after both finish.
                        _doubleDoorManuallySet = false;
                        DoubleDoor = val;
                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        _doubleDoorManuallySet = true;
                    }
                    break;
                case PropID.DoorAngle:
                    {
                        int opening = (int)prop.Value;
                        // Both angle limits are inclusive and compared as integers before the cast
                        // to DoorAngleID.
                        if (opening < DimDefs.MinDoorAngle || opening > DimDefs.MaxDoorAngle)
                            return new Result(WopErrorResult, RC.GetStr("SKT_RESULT_BAD_DOOR_ANGLE"));

                        DoorAngle = (DoorAngleID)opening;
                        BuildBaseElevationDictionary();

                    }
                    break;

                case PropID.DoorSwing:
                    {
                            DoorSwingID opening = (DoorSwingID)prop.Value;
                            // RIGHT_HAND maps to clockwise rotation. If the requested swing
                            // already matches, nothing changes, so HingeEnd is not flipped twice.
                            // Example: rotation is clockwise and LEFT_HAND is requested, so
                            // rotation becomes counter-clockwise and the hinge moves to the other
                            // end.
                            if (GetDoorRotatesCW() == (opening == DoorSwingID.RIGHT_HAND ? true : false))
                                break;
                            SetDoorRotatesCW(opening == DoorSwingID.RIGHT_HAND ? true : false);
                            HingeEnd = HingeEnd.Other();
                        }
                        break;
                    case PropID.ToCeiling:
                    {
                        bool newToCeiling = (bool)prop.Value;                        
                        // No shape check is made here, so a non-rectangular opening can be set to
                        // go to the ceiling until its shape is next changed.
                        GoesToTopOfWall = newToCeiling;

                        LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                        BuildBaseElevationDictionary();
                        updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    }
                    break;

                case PropID.OpeningPos:       // called when switching between Off / Win / Door modes
                    OpeningPos = (WOPPosID)prop.Value;
                    // Switching to OFF resets the opening to the standard type, a rectangle and a
                    // base height of 0, before the re-snap.
                    if (OpeningPos == WOPPosID.OFF)
                    {
                        _openingType = WOPTypeID.SKT_WOP_STANDARD;    //openningPos had changed
                        Shape = WOPShapeID.SKT_WSH_RECT;
                        SetBaseHeight(0, false);
                    }
                    LetSnappedExteriorSurfaceStealMeIfNecessary();  // time for exterior sheets and trim to update rotation
                    BuildBaseElevationDictionary();
                    updateFlags |= UpdateType.CLEANUP | UpdateType.Geometry | UpdateType.Snaps | UpdateType.Visibility;     // cascade to children of parent who own this (Exterior surface comes to mind who keeps a list of children)
                    break;
                case PropID.IsContainmentBarrier:
                    IsContainmentBarrier = (bool)prop.Value;
                    break;
                #region ReadOnlyProps
                // Read-only property: it is accepted without changes, and the redraw still runs.
                case PropID.BaseHeightHeader:            // read only
                    break;
                #endregion ReadOnlyProps
                #endregion ATTRIBUTES
                default:
                    // Only here is result replaced, so the base class's outcome decides whether
                    // the redraw runs.
                    result = base.SetProperty(prop, ref updateFlags,dependentProps);
                    break;
            }
            // Successful edits redraw here; the early error returns above never reach this point.
            if (result.IsError() == false)
                ForceRedraw(null);
            return result;
        }

        #endregion Serialization
    }
}
