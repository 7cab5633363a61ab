/*
 * Manages a Sector that acts as a reference object mounted on a wall, roof wall, exterior surface
 * or roof: it lists its quantity variables, redraws containers when its flags change, and keeps it
 * positioned when its container moves. When the containing wall moves, ContainWallMoved gets
 * paired end points from GetWallAndSectInfo, which orders the extremes found by GetPolyHiLo. It
 * then builds a translate, rotate, scale, rotate, translate transform, adds the GetWallTransforms
 * offset, applies it through TransformSector, and finishes with ValidatePosition. ValidatePosition
 * writes its result to IsValid. Most methods read the shared _interiorPoly and
 * _containWallSurface.
 */
using System;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Data;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;

namespace Sketch.Busi
{
    public partial class Sector : Room, ICanMarkReplace
    {
        #region ACCESS METHODS
        /// <summary>
        /// Builds the variable list from the metric flag, the parapet-cap element type, whether
        /// this is a reference object, and whether internal variables are wanted. The numeric
        /// argument follows the dimension in every entry here: 1 for lengths, 2 for areas, 3 for
        /// volumes. Imperial mode adds entries that metric lacks (SQ, SY, CF, CY). A linear
        /// variable is named LM in metric and LF in imperial.
        /// </summary>
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            VariableDefs variableDefs = new VariableDefs();
            bool isMetric = GetIsMetric();

            if (isMetric)
            {
                variableDefs.Add(new VariableDef("FLR_RPL", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.FLOORING_MATERIALS_AREA));
                variableDefs.Add(new VariableDef("LM", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.PERIMETER_LOWERCASE));
                variableDefs.Add(new VariableDef("LL", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.LONG_WALL_LENGTH));
                variableDefs.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.AREA_LOWERCASE));
                variableDefs.Add(new VariableDef("FLR_RMV", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.FLOORING_MATERIALS_AREA_REMOVED));
            }
            else
            {
                variableDefs.Add(new VariableDef("FLR_RPL", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.FLOORING_MATERIALS_AREA));
                variableDefs.Add(new VariableDef("SQ", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.NUMBER_OF_SQUARES_LOWERCASE));
                variableDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.PERIMETER_LOWERCASE));
                variableDefs.Add(new VariableDef("LL", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.LONG_WALL_LENGTH));
                variableDefs.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.AREA_LOWERCASE));
                variableDefs.Add(new VariableDef("SY", SKT_DIM_UNIT.SKT_DIM_YARD, 2, RS.AREA_IN_SY));
                variableDefs.Add(new VariableDef("FLR_RMV", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.FLOORING_MATERIALS_AREA_REMOVED));
            }

            // The count variable is added in both unit systems and for every element type.
            variableDefs.Add(new VariableDef("EA", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT));

            // Parapet cap length
            if (_piElementType == PI_TYPE_PARAPET_CAP)
            {
                if (isMetric)
                {
                    variableDefs.Add(new VariableDef("PCL", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.PARAPET_CAP_LENGTH));
                }
                else
                {
                    variableDefs.Add(new VariableDef("PCL", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.PARAPET_CAP_LENGTH));
                }
            }


            // Volume variables are offered only for reference objects, which have a base height
            // and a height and so enclose a volume.
            if (IsRefObject)
            {
                if (isMetric)
                {
                    variableDefs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_METER, 3,
                        RS.VOLUME_LOWERCASE));
                }
                else
                {
                    variableDefs.Add(new VariableDef("V", SKT_DIM_UNIT.SKT_DIM_FOOT, 3,
                        RS.VOLUME_LOWERCASE));
                    variableDefs.Add(new VariableDef("CF", SKT_DIM_UNIT.SKT_DIM_FOOT, 3,
                        RS.VOLUME_IN_CF));
                    variableDefs.Add(new VariableDef("CY", SKT_DIM_UNIT.SKT_DIM_YARD, 3,
                        RS.VOLUME_IN_CY));
                }
            }

            // Variables used internally, not visible in the variable catalog.
            if (includeNonLineItemVariables)
            {
                // The internal vertical-area variables use inches, not feet, in imperial mode,
                // unlike the catalog variables above.
                var units = isMetric ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_INCH;

                variableDefs.Add(new VariableDef("VAH", units, 1, RS.VAR_VERTICAL_AREA_HEIGHT));
                variableDefs.Add(new VariableDef("VAW", units, 1, RS.VAR_VERTICAL_AREA_WIDTH));
                variableDefs.Add(new VariableDef("LOAA", units, 1, RS.VAR_LENGTH_OVERLAPPING_AFFECTED_AREA));
            }

            return variableDefs;
        }

        /// <summary>
        /// Grouping is kept by the owning group, so the whole update is delegated to it.
        /// </summary>
        public override void UpdateGrouping(bool forceRecalcQty)
        {
            GetGroup().UpdateGrouping(forceRecalcQty);
        }

        /// <summary>
        /// Update "automatic" reference objects such as elev pits, landings.
        /// </summary>
        public void UpdateShape()
        {
            // In image-inspection mode an image rectangle is left as it is.
            if (IsImageRect && ImageInspectionModeIsOn()) return;

            // check if is auto update - record has "auto stretch" flag on
            if (_autoStretch)
            {
                // The update algorithm starts at the origin, so the stretched shape is rebuilt
                // from there instead of from a selected point. Clearing the render list afterwards
                // forces a redraw of the new outline.
                PointD beginPoint = PointD.Origin;
                AlgorithmFactory.NewSectorUpdate(this, beginPoint).UpdateShape();
                RenderListClear();
            }
        }
        #endregion

        /// <summary>
        /// Given the current state of the selection check whether the CWS or WC is attached, and whether
        /// this object is a hole and store the results here.
        /// </summary>
        public void UpdateAttachedFlags()
        {
            // Passing null means no particular point is used when attachment is worked out.
            UpdateAttachedFlags(null);
        }

        /// <summary>
        /// Given the current state of the selection check whether the CWS or WC is attached, and whether
        /// this object is a hole and store the results here.
        /// </summary>
        public void UpdateAttachedFlags(PointD? pPoint)
        {
            // The algorithm works out the attachment and hole flags first. The redraw steps below
            // depend on the _hole and IsVertical values it leaves behind.
            AlgorithmFactory.NewSectorUpdate(this, pPoint).UpdateAttachedFlags();

            RenderListClear();
            // A hole or vertical area is drawn as part of its container, so the container's cached
            // rendering must be dropped too, or it would keep showing the old cut-out.
            if (_hole || IsVertical)
            {
                // Clear the wall to which we're assigned so it redraws the hole or vert area.
                Group pGroup = GetContainGroup();
                if (pGroup != null && pGroup.IsA(TypeID.Room))
                {
                    pGroup.ClearRenderList();
                }

                if (_containExteriorSurfaceID.IsValid())
                {
                    // Clear the roof so it redraws the hole.
                    ExteriorSurface pSurface = GetContainExteriorSurface();
                    if (pSurface != null)
                    {
                        pSurface.ClearRenderList();
                    }
                }
            }
        }

        /// <summary>
        /// The label is placed inside the interior polygon by FindLabelPosition rather than at a
        /// stored point.
        /// </summary>
        public override PointD GetAutoLabelPosition()
        {
            return new FindLabelPosition().Find(_interiorPoly, 0.6);
        }

        /// <summary>
        /// Get the format label - name and option code if requested.
        /// </summary>
        public override void GetFormattedSubLabelText(View view, out string formatted)
        {
            // The result stays empty unless the 1024 display flag is on. When the 512 flag is on,
            // the name is never added.
            string sResult = "";

            if (view.IsDisplayFlagOn(512u))
            {
                sResult = "";            // don't show name for extra work
            }

            // Example: with a non-empty Code and an abbreviation X, the result is " (X)". With an
            // empty Code it is "(X)".
            if (view.IsDisplayFlagOn(1024u))
            {
                string temp = GetAbbrev();

                // if (option) code is not empty and option code preceeding information such as
                // name or option code requested, a space between elements is required
                if (Code.Length > 0)
                {
                    sResult += " ";
                }

                sResult += "(" + temp + ")";
            }

            formatted = sResult;
        }

        public override Result ValidateCode(string code)
        {
            return ValidateCodeDimensioned(code);
        }

        #region REFERENCE OBJECT MAINTENANCE

        public void SetRefObjectDefaults()
        {
            // Name and Code are both reset to the same default text before the flags and heights
            // are cleared.
            Name = Code = "Block1";
            AbbrevPrefix = RC.GetStr("REFERENCE_OBJECT_ABBREV");
            _autoStretch = false;
            _hole = false;
            _flooringHole = false;
            _excludeAreaBehind = false;
            _excludeLinearBehind = false;
            _excludeLinearBehindCeiling = false;
            _baseHeight = DimDefs.DefaultRefObjBase;
            _height = DimDefs.DefaultRefObjHeight;

            // Each wall of this sector is marked as a reference-object edge so it is treated as
            // part of the object, not as a room wall.
            foreach (Wall wall in GetWalls())
            {
                wall.SetRefObjEdge(true);
            }
        }

        /// <summary>
        /// Pushes the hole flag to every wall and invalidates the roof and the containing room so
        /// they redraw the opening. Level flooring is recomputed only when the value actually
        /// changes.
        /// </summary>
        private void SetHole(bool hole)
        {
            // This must be computed before _hole is overwritten, or a real change could never be
            // detected.
            var dirty = hole != _hole;

            _hole = hole;

            // invalidate render list for update
            ClearRenderList();

            // set walls's hole flag
            foreach (Wall wall in GetWalls())
            {
                wall.SetHole(_hole);
            }

            // invalidate roof render list for update
            Roof2 roof = GetContainRoof();
            roof?.SetDirty();

            // invalidate room render list for update
            Group pContainGroup = GetContainGroup();
            if (pContainGroup != null && pContainGroup.IsA(TypeID.Room))
            {
                pContainGroup.ClearRenderList();
                pContainGroup.Dirty = true;
            }

            // If our hole value changed
            if (dirty)
            {
                // Flooring is recomputed at level scope, so skipping it when nothing changed
                // avoids repeated work during redundant calls.
                GetLevel().UpdateFlooring();
            }
        }

        /// <summary>
        /// Unlike SetHole, this changes only the flag and this sector's own rendering; walls and
        /// containers are left as they are.
        /// </summary>
        private void SetFlooringHole(bool flooringHole)
        {
            _flooringHole = flooringHole;

            ClearRenderList();
        }

        /// <summary>
        /// Only the walls are updated here; the sector keeps no on-wall flag of its own in this
        /// code.
        /// </summary>
        public void SetOnWall(bool onWall)
        {
            foreach (Wall wall in GetWalls())
            {
                wall.SetOnWall(onWall);
            }
        }

        /// <summary>
        /// Snap the reference object to the wall's surface.
        /// A transform is passed in if the reference object should be snapped to the wall's surface.
        /// </summary>
        public override bool SnapToWallSurface(WallSurface pSurf, Transform trans, bool forceSnap)
        {
            // xDiff and yDiff record which axes have already been corrected. bDoSnap records
            // whether any translation was added to trans.
            bool xDiff = false, yDiff = false, bDoSnap = false;
            LevelVerts verts = GetVerts();
            DisplayParams pParams = null;

            // Without forceSnap, only vertices that plan-select the surface are moved. Plan
            // selection needs display parameters from the internal working view, so the method
            // returns false when that view is missing.
            if (!forceSnap)
            {
                View pView = this.Document.GetView("--Internal Working View--");
                if (pView != null)
                {
                    pParams = new DisplayParams(0, pView, new DummyRenderEngine());
                }

                if (pParams == null)
                {
                    return false;
                }
            }

            foreach (LevelVertex vert in verts)
            {
                PointD vPoint = vert.Point;
                PointD snapPt;

                // A vertex is skipped unless PlanSelect returns exactly 1 for it.
                if (!forceSnap && pSurf.PlanSelect(pParams, vPoint) != 1)
                {
                    continue;
                }

                // The surface normal is taken before projecting. It is used both for the
                // beyond-the-arc case and for the orientation test below.
                PointD vLineVec = pSurf.GetSurfaceNormal();

                if (!pSurf.GetWall().IsArcedWall)
                {
                    snapPt = pSurf.GetSurfaceLine().SnapPoint(vPoint);
                }
                else
                {
                    Arc arc = pSurf.GetWall().GetArcInfo(pSurf.Side);
                    // sp is the position of the projection along the arc. Values from 0 to 1 fall
                    // on the arc itself.
                    double sp = arc.SnapPoint(vPoint, out snapPt);

                    // If the snap point lies beyond the arc, use the intersection along the normal or the nearest arc end
                    if (forceSnap && (sp < 0.0 || sp > 1.0))
                    {
                        // A segment of length 10 along the normal is intersected with the arc.
                        // When IntersectLine returns 0, the nearer of the two arc ends is used
                        // instead.
                        PointD perp = vPoint + vLineVec * 10.0;
                        PointD arcIntX;

                        if (arc.IntersectLine(vPoint, perp, out snapPt, out arcIntX) == 0)
                        {
                            snapPt = (vPoint.Distance2D(arc.StartPt) < vPoint.Distance2D(arc.EndPt)) ? arc.StartPt : arc.EndPt;
                        }
                    }
                }

                // A vertex already on the surface is skipped only if the object also faces along
                // the surface normal. Otherwise it still gets a zero translation, and that sets
                // bDoSnap.
                if (vPoint.IsEqualByDistanceXY(snapPt) && _orientation == vLineVec)
                {
                    continue;
                }

                // If flag is not set then snap vert.
                if (xDiff == false || yDiff == false)
                {
                    PointD vDiff;

                    // Once an axis has been corrected, later vertices may move only along the
                    // other axis. Example: a first vertex needing (2,0) sets xDiff, and a second
                    // needing (3,1) adds only (0,1). Once both axes are set, no further
                    // translation is added.
                    if (xDiff) 
                    {
                        vDiff = new PointD(0.0, snapPt.Y - vPoint.Y, 0.0);
                    }
                    else if (yDiff) 
                    {
                        vDiff = new PointD(snapPt.X - vPoint.X, 0.0, 0.0);
                    }
                    else 
                    {
                        vDiff = new PointD(snapPt.X - vPoint.X, snapPt.Y - vPoint.Y, 0.0);
                    }
                    // Each Translate call composes a further translation onto the caller's
                    // transform; nothing is applied to the sector here.
                    trans.Translate(vDiff);

                    if (vDiff.X != 0.0)
                    {
                        xDiff = true;
                    }
                    if (vDiff.Y != 0.0) 
                    {
                        yDiff = true;
                    }

                    // True is returned when at least one translation, even a zero one, was
                    // composed.
                    bDoSnap = true;
                }
            }

            return bDoSnap;
        }

        /// <summary>
        /// Moves the walls and vertices first and then the sector itself, so the label is
        /// recomputed from geometry that has already moved.
        /// </summary>
        public void TransformSector(Transform trans)
        {
            foreach (Wall wall in GetWalls())
            {
                wall.Transform(trans);
            }

            foreach (LevelVertex vert in GetVerts())
            {
                vert.Transform(trans);
            }

            Transform(trans);
            UpdateLabelPosition();
        }

        /// <summary>
        /// Re-fits the sector after its containing wall moves, using the sector's attached sides to
        /// decide which wall end to anchor to and whether to stretch along the wall. If wall or
        /// sector information cannot be found, the position is only re-validated.
        /// </summary>
        public void ContainWallMoved(SktID vertID, PointD? pMoveVector, bool isRoofWall)
        {
            PointD v1, wE0, wE1, wallVec, sE0, sE1, sectVec;
            double wAngle, sAngle;
            var trans = new Transform();
            var revTrans = new Transform();
            var store = new Transform();
            bool wallUsed = false, sideMatch0 = false, sideMatch1 = false;
            PointD translatePt, sFactor = new PointD(1.0, 1.0, 1.0);

            // False means there is no containing wall or it has zero length. The sector is then
            // left where it is, and only its validity is refreshed.
            if (!GetWallAndSectInfo(vertID, out wE0, out wE1, out wallVec, out wAngle, out sE0, out sE1, out sectVec, out sAngle))
            {
                ValidatePosition();
                return;
            }

            // See if any of our sides attach to the "unmoved" end of the wall
            var sectorWalls = GetSectorWalls();
            // sideMatch0 or sideMatch1 is set by an attached sector wall that has collapsed onto
            // sE0 or sE1, with both of its base ends at that point. Any other attached wall sets
            // wallUsed.
            foreach (SectorWall sectorWall in sectorWalls)
            {
                if (sectorWall.IsAttached())
                {
                    PointD sWE0 = sectorWall.GetBaseLineEndPoint(0);
                    PointD sWE1 = sectorWall.GetBaseLineEndPoint(1);

                    if (sE0.IsEqualByDistanceXY(sWE0) && sE0.IsEqualByDistanceXY(sWE1))
                    {
                        sideMatch0 = true;
                    }
                    else if (sE1.IsEqualByDistanceXY(sWE0) && sE1.IsEqualByDistanceXY(sWE1))
                    {
                        sideMatch1 = true;
                    }
                    else
                    {
                        wallUsed = true;
                    }
                }
            }

            // This is true unless only sideMatch1 is set, so sE1 becomes the anchor just in that
            // case and sE0 otherwise.
            if ((sideMatch0 && !sideMatch1) || (!sideMatch0 && !sideMatch1) || sideMatch0)
            {
                v1 = sE0; // v0 is the start point for translation
            }
            else
            {
                v1 = sE1; // v1 is the start point for translation
            }
            // The anchor is negated so the first translation below brings it to the origin.
            v1 = -v1;

            // Only side 0 matched, so the sector's sE0 end is pinned to the wall's wE0 end without
            // scaling.
            if (sideMatch0 && !sideMatch1)
            {
                translatePt = wE0;
            }
            else if (sideMatch1 && !sideMatch0 && !wallUsed)
            {
                translatePt = wE1;
            }
            else if (sideMatch1 && !sideMatch0)
            {
                PointD intItx;
                if (pMoveVector == null || (pMoveVector.Value.X == 0.0 && pMoveVector.Value.Y == 0.0))
                {
                    // Without a usable move vector, the point is placed along the wall at the same
                    // distance from wE0 that sE0 had.
                    PointD offset = wallVec * wE0.Distance2D(sE0);
                    intItx = wE0 + offset;
                    intItx = intItx.NoZ();
                }
                else
                {
                    GetIntersectPt(pMoveVector.Value, wE0, wE1, sE0, out intItx, false);
                }

                // compute scaling factor so the walls fits in one direction
                sFactor = GetXScaleFactor(intItx, wE1, sE0, sE1);

                // Here the sector is stretched along X to span from the computed point to wE1,
                // with the sE1 anchor placed at wE1.
                translatePt = wE1;
            }
            else if (sideMatch1)
            {
                // compute scaling factor so the walls fits in both directions
                sFactor = GetXScaleFactor(wE0, wE1, sE0, sE1);
                // Both sides matched. The sector is scaled to the full wall length and its sE0
                // anchor is placed at wE0.
                translatePt = wE0;
            }
            else if (pMoveVector == null || (pMoveVector.Value.X == 0.0 && pMoveVector.Value.Y == 0.0))
            {
                // Example: wE0 (0,0), wE1 (10,0), wallVec (1,0) and sE0 at distance 3 from wE0
                // give translatePt (3,0).
                PointD offset = wallVec * wE0.Distance2D(sE0);
                translatePt = wE0 + offset;
            }
            else
            {
                // compute intersection of wall and move vector
                if (!GetIntersectPt(pMoveVector.Value, wE0, wE1, sE0, out translatePt, false))
                {
                    // If the move line never meets the wall, the sector is marked invalid and left
                    // untransformed.
                    IsValid = false;
                    return;
                }
            }
            // The order matters: move the anchor to the origin, turn the sector baseline onto the
            // X axis, scale X only, turn it onto the wall direction, then move it to the target
            // point.
            trans.TranslateXY(v1);
            trans.RotateXY(Angle.ToTurnDegrees(-sAngle));
            trans.Scale(sFactor);
            trans.RotateXY(Angle.ToTurnDegrees(wAngle));
            trans.TranslateXY(translatePt);

            // The result is combined with the offset along the surface normal from
            // GetWallTransforms, so the sector ends up slightly off the wall surface.
            GetWallTransforms(store, revTrans);
            store.Multiply(trans);
            trans.Set(store);
            TransformSector(trans);
            ValidatePosition();
        }

        /// <summary>
        /// Keeps the sector on an exterior surface after the surface moves. A negative vertID means
        /// the whole surface moved; otherwise one of its vertices moved and the slope may have
        /// changed.
        /// </summary>
        public void ContainExteriorSurfaceMoved(long vertID)
        {
            // With no interior polygon there is nothing to project, so nothing changes.
            if (Polygon.NullOrEmpty(_interiorPoly))
                return;

            ExteriorSurface surface = GetContainExteriorSurface();

            if (surface == null)
            {
                // The containing surface no longer exists, so the link is cleared and the sector
                // stays where it is.
                ContainExteriorSurfaceID = 0;
                return;
            }

            if (vertID < 0)
            {
                // Surface moved
                Polygon surfacePoly = surface.GetSurfacePolyCopy();
                PlaneEq planeEq = surfacePoly.CalcPlaneEquation();
                PointD v0 = _interiorPoly.P0;

                // Only the XY part of the difference between the first vertex and its projection
                // onto the plane is kept. The normal offset then lifts the sector just off the
                // surface.
                PointD v1 = planeEq.ProjectPointToPlane(v0);
                v1 -= v0;
                v1 = v1.NoZ();

                PointD vecNorm = surfacePoly.GetSurfaceNormal() * MIN_3D_FLOOR_OFFSET;
                v1 += vecNorm;

                // Update position of all verts
                Transform trans = new Transform();
                trans.Translate(v1);
                TransformSector(trans);
            }
            else
            {
                // Vertex moved
                Polygon surfacePoly = surface.GetSurfacePolyCopy();
                Transform trans = new Transform();

                PointD oldNormal = surfacePoly.GetSurfaceNormal();
                PointD newNormal = _interiorPoly.GetSurfaceNormal();
                double oldAngle = oldNormal.Angle;
                double newAngle = newNormal.Angle;
                double roofAngle = oldAngle - newAngle;

                // Rotate only if the angle's differ by 1 degree
                if (Math.Abs(roofAngle) >= 1.0)
                {
                    // Rotation is done about the polygon centre, so the sector turns in place
                    // instead of swinging around the origin.
                    PointD center = _interiorPoly.GetCenterPoint();
                    trans.Translate(-center);
                    trans.RotateXY(Angle.ToTurnDegrees(roofAngle));
                    trans.Translate(center);
                }

                // The centre used for projection is taken from the polygon before the rotation
                // above is applied. Rotating about that centre leaves it unchanged.
                PlaneEq newPlaneEq = surfacePoly.CalcPlaneEquation();
                PointD newCenter = _interiorPoly.GetCenterPoint();
                PointD v1 = newPlaneEq.ProjectPointToPlane(newCenter) - newCenter;

                v1 = v1.NoZ();
                PointD vecNorm = oldNormal * MIN_3D_FLOOR_OFFSET;
                v1 += vecNorm;

                trans.Translate(v1);
                TransformSector(trans);
            }

            ValidatePosition();
        }


        /// <summary>
        /// Returns the two points spanning the polygon's wider extent: lowest and highest X, or
        /// lowest and highest Y when the Y range is larger. Example: (0,0), (4,1), (2,3) has X
        /// range 4 and Y range 3, so it gives (0,0) and (4,1). With an empty polygon both are the
        /// origin.
        /// </summary>
        private static void GetPolyHiLo(Polygon poly, out PointD e0, out PointD e1)
        {
            var pointHiX = PointD.Origin;
            var pointLoX = PointD.Origin;
            var pointHiY = PointD.Origin;
            var pointLoY = PointD.Origin;
            double xRange, yRange;

            for (int i = 0; i < poly.Count; i++)        // find mins and maxes
            {
                PointD point = poly[i];

                // The first point seeds all four trackers, so no sentinel values are needed.
                if (i == 0)
                {
                    pointHiX = point;
                    pointLoX = point;
                    pointLoY = point;
                    pointHiY = point;
                }
                else
                {
                    // pointHiX keeps the smallest X and pointLoX the largest. The strict
                    // comparisons keep the earliest point on ties.
                    pointHiX = point.X < pointHiX.X ? point : pointHiX;
                    pointLoX = point.X > pointLoX.X ? point : pointLoX;
                    pointLoY = point.Y < pointLoY.Y ? point : pointLoY;
                    pointHiY = point.Y > pointHiY.Y ? point : pointHiY;
                }
            }

            yRange = Math.Abs(pointLoY.Y - pointHiY.Y);
            xRange = Math.Abs(pointHiX.X - pointLoX.X);
            // Equal ranges fall to the X pair.
            e0 = yRange > xRange ? pointLoY : pointHiX;
            e1 = yRange > xRange ? pointHiY : pointLoX;
        }

        /// <summary>
        /// Multiplies trans by an XY translation of DIST_FROM_WALL along the contained surface's
        /// normal, and revTrans by the opposite one. Both are multiplied in rather than replaced,
        /// so callers should pass fresh transforms.
        /// </summary>
        public void GetWallTransforms(Transform trans, Transform revTrans)
        {
            var sectorPoly = new Polygon();
            var store = new Transform();
            var revStore = new Transform();
            WallBase pWall = GetContainWall();

            // With no containing wall, or an ignored roof wall, both transforms are left
            // unchanged.
            if (pWall == null)
            {
                return;
            }

            if (pWall is RoofWall roofWall && roofWall.Ignore)
            {
                return;
            }

            var polys = GetWallSurfacePolys(pWall, false);
            sectorPoly.Set(polys[0]);

            // Only the first surface polygon's normal is used.
            PointD translateVec = sectorPoly.GetSurfaceNormal();
            if (pWall.IsA(TypeID.RoofWall))        // roof walls have a flipped normal here
            {
                translateVec = -translateVec;
            }

            var revTranslateVec = -translateVec;
            translateVec *= DIST_FROM_WALL;
            revTranslateVec *= DIST_FROM_WALL;
            PointD transPt = translateVec.NoZ();
            store.Translate(transPt);
            // The Z part is dropped before translating, so the offset is purely horizontal even
            // for sloped surfaces.
            trans.Multiply(store);
            PointD revTransPt = revTranslateVec.NoZ();
            revStore.Translate(revTransPt);
            revTrans.Multiply(revStore);
        }

        /// <summary>
        /// Intersects a very long line through sE0 along moveVector with the wall base line. The
        /// wall line is extended as well unless intersectOnlyWall is set, so a hit past the wall
        /// ends counts only in that extended case.
        /// </summary>
        private static bool GetIntersectPt(PointD moveVector, PointD wE0, PointD wE1, PointD sE0, out PointD intersectPt, bool intersectOnlyWall)
        {
            PointD e1 = sE0 + moveVector;
            // Extending the move line both ways finds the wall whether it lies ahead of or behind
            // sE0.
            var bigMoveVec = LineSeg.CreateExtended(sE0, e1, 1000000000, LineSeg.ExtendDirection.Both);
            var wallLine = new LineSeg(wE0, wE1);

            if (!intersectOnlyWall)
            {
                wallLine = wallLine.ExtendLarge();
            }

            bool rc = wallLine.IntersectsXY(bigMoveVec, out uint _, out bool _, out intersectPt);
            return rc;
        }

        /// <summary>
        /// Returns a scale that stretches the sector baseline to the wall baseline length along X
        /// only. Example: a wall of length 8 and a sector baseline of 4 give (2,1,1). A zero-length
        /// sector baseline gives 1 instead of a division by zero.
        /// </summary>
        private static PointD GetXScaleFactor(PointD wE0, PointD wE1, PointD sE0, PointD sE1)
        {
            Transform trans = new Transform();
            Transform store = new Transform();
            Transform revStore = new Transform();
            var wallBaseLine = new LineSeg(wE0, wE1);
            PointD wBLVect = wallBaseLine.GetVector();
            double wBLVAngle = wBLVect.Angle;
            LineSeg sectBaseline = new LineSeg(sE0, sE1);
            PointD sBLVect = sectBaseline.GetVector();
            double sBLVAngle = sBLVect.Angle;

            // transform wall to determine the offset in the X direction
            revStore.TranslateXY(-wE0);
            store.RotateXY(Angle.ToTurnDegrees(-wBLVAngle));
            // Each baseline is moved to start at the origin and turned onto the X axis, so its X
            // extent equals its length.
            trans.Multiply(revStore);
            trans.Multiply(store);
            var xWall = wallBaseLine.Transform(trans);
            PointD v0 = xWall.P0;                // translated positions of e0 and e1
            PointD v1 = xWall.P1;

            // transform surface to determine the offset in the X direction
            revStore.Identity();
            store.Identity();
            trans.Identity();
            revStore.TranslateXY(-sE0);
            store.RotateXY(Angle.ToTurnDegrees(-sBLVAngle));
            trans.Multiply(revStore);
            trans.Multiply(store);
            sectBaseline = sectBaseline.Transform(trans);
            PointD sv0 = sectBaseline.P0;
            PointD sv1 = sectBaseline.P1;

            // determine X Scale factor
            double xOffset = Math.Abs(sv0.X - sv1.X);
            double wLen = Math.Abs(v0.X - v1.X);
            // The lengths are measured after each line is aligned with X, so the ratio does not
            // depend on the direction of either line.
            double sXScaleFactor = xOffset == 0.0 ? 1.0 : wLen / xOffset;

            return new PointD(sXScaleFactor, 1.0, 1.0);
        }

        /// <summary>
        /// Sets IsValid from the kind of container and returns the same value. A sector with none
        /// of the three container kinds is valid.
        /// </summary>
        public override bool ValidatePosition()
        {
            bool valid = true;
            WallBase pWall = GetContainWall();
            Group pRoof = GetContainGroup();
            var surface = new Polygon();

            // For a plain wall, the sector's span must lie within the surface span along the
            // surface's dominant axis, with DIST_FROM_WALL tolerance at both ends.
            if (pWall != null && pWall.IsA(TypeID.Wall))
            {
                var polys = GetWallSurfacePolys(pWall, false);
                surface.Set(polys[0]);
                var sector = new Polygon(_interiorPoly);

                // In elevation, the surface is moved into elevation space. The sector is moved too
                // only when a different surface is being viewed, since it is then still in plan
                // coordinates.
                if (pWall.ViewedInElevation)
                {
                    Transform sectTrans = new Transform();
                    pWall.GetElevationTransforms(sectTrans, null, _containWallSurface);
                    surface.Transform(sectTrans);
                    if (pWall.ViewedSurface != _containWallSurface)
                    {
                        sector.Transform(sectTrans);
                    }
                }

                PointD e0; PointD e1;
                GetPolyHiLo(surface, out e0, out e1);   // surface polygon

                PointD e0s, e1s;
                GetPolyHiLo(sector, out e0s, out e1s);   // interior polygon
                // The dominant axis is chosen from the surface extremes. Example: surface X from 0
                // to 10 lets the sector's X run from -DIST_FROM_WALL to 10 + DIST_FROM_WALL.
                bool xComp = Math.Abs(e0.X - e1.X) > Math.Abs(e0.Y - e1.Y);

                double surfMinVal = xComp ? (Math.Min(e0.X, e1.X)) : (Math.Min(e0.Y, e1.Y));

                double surfMaxVal = xComp ? (Math.Max(e0.X, e1.X)) : (Math.Max(e0.Y, e1.Y));

                double rGrpMinVal = xComp ? (Math.Min(e0s.X, e1s.X)) : (Math.Min(e0s.Y, e1s.Y));

                double rGrpMaxVal = xComp ? (Math.Max(e0s.X, e1s.X)) : (Math.Max(e0s.Y, e1s.Y));

                valid = rGrpMinVal >= (surfMinVal - DIST_FROM_WALL) && rGrpMaxVal <= (surfMaxVal + DIST_FROM_WALL);
            }

            else if (pWall != null && pWall.IsA(TypeID.RoofWall))
            {
                // A roof wall may have several surface polygons. The sector is valid if it lies
                // wholly inside any one of them, compared in elevation space.
                var sector = new Polygon(_interiorPoly);
                Transform trans = new Transform();
                bool viewed = pWall.ViewedInElevation;
                pWall.GetElevationTransforms(trans, null, _containWallSurface);

                var polys = GetWallSurfacePolys(pWall, false);
                valid = false;
                // When the wall is already viewed in elevation, the sector is assumed to be in
                // that space already, so only the surface polygons are transformed.
                if (!viewed)
                {
                    sector.Transform(trans);
                }

                for (var i = 0; i < polys.Count; i++)
                {
                    var polyWall = new Polygon(polys[i]);
                    polyWall.Transform(trans);
                    if (polyWall.IsPolyInsidePoly(sector))
                    {
                        valid = true;
                        break;
                    }
                }
            }
            else if (pRoof != null && pRoof.IsA(TypeID.Roof2))
            {
                Roof2 pRoof2 = (Roof2)pRoof;

                // On a Roof2, every interior vertex must fall inside a roof face; the first one
                // outside makes the sector invalid.
                foreach (PointD vert in _interiorPoly)
                {
                    if (!pRoof2.IsPtInsideRoofFace(vert, out SktFaceID iFace, false))
                    {
                        valid = false;
                        break;
                    }
                }
            }

            IsValid = valid;
            return valid;
        }

        /// <summary>
        /// Returns the contained surface's polygons. Callers in this class read element 0 as the
        /// primary surface.
        /// </summary>
        public Polygons GetWallSurfacePolys(WallBase pWall, bool regenerate)
        {
            // regenerate != 0 forces regeneration of the surface in
            // case the code has changed surfaces of the same length.

            // For flooring we may not want flip flags calculated,
            // which may result in an assertion.
            if (pWall.IsA(TypeID.Wall) & regenerate)
            {
                pWall.InitRawSurfaces();
            }

            // The polygons returned are those of the side recorded in _containWallSurface.
            return pWall.GetSurfacePolys(_containWallSurface);
        }

        /// <summary>
        /// Finds the wall surface's extreme end points and the sector's extreme end points, ordered
        /// so they correspond. It also returns their unit XY directions and angles. Returns false,
        /// with every output left at the origin, when there is no wall or it has zero length.
        /// </summary>
        private bool GetWallAndSectInfo(SktID vertID, out PointD wE0, out PointD wE1, out PointD wallVec, out double wallAngle, out PointD sE0, out PointD sE1, out PointD sectVec, out double sectAngle, bool regenerateSurface = false)
        {
            wallAngle = 0.0;
            sectAngle = 0.0;
            wE0 = PointD.Origin;
            wE1 = PointD.Origin;
            wallVec = PointD.Origin;
            sE0 = PointD.Origin;
            sE1 = PointD.Origin;
            sectVec = PointD.Origin;
            PointD baseLineWallPt;
            var surface = new Polygon();
            WallBase pWall = GetContainWall();

            if (pWall == null || pWall.IsZeroLength())
            {
                return false;
            }

            // With a valid vertex, the reference is the wall end opposite the one that moved;
            // otherwise it is end 0.
            if (vertID.IsValid())
            {
                int pt = pWall.GetEnd(vertID);
                baseLineWallPt = pWall.GetBaseLineEndPoint(pt.Other());
            }
            else
            {
                baseLineWallPt = pWall.GetBaseLineEndPoint(0);
            }

            var polys = GetWallSurfacePolys(pWall, regenerateSurface);
            surface.Set(polys[0]);

            GetPolyHiLo(surface, out wE0, out wE1);
            // wE0 is made the surface extreme nearer the reference end, so the wall direction runs
            // away from it.
            if (wE0.Distance2D(baseLineWallPt) > wE1.Distance2D(baseLineWallPt))
            {
                PointD temp = wE0;
                wE0 = wE1;
                wE1 = temp;
            }

            GetPolyHiLo(_interiorPoly, out sE0, out sE1);
            // sE0 is made the sector extreme nearer wE0, so the sector and wall vectors point the
            // same way.
            if (sE0.Distance2D(wE0) > sE1.Distance2D(wE0))
            {
                PointD temp = sE0;
                sE0 = sE1;
                sE1 = temp;
            }

            wallVec = PointD.NormalizedVectorXY(wE0, wE1);
            wallAngle = wallVec.Angle;
            sectVec = PointD.NormalizedVectorXY(sE0, sE1);
            sectAngle = sectVec.Angle;

            return true;
        }

        /// <summary>
        /// Reports whether a line from the middle of the sector's baseline along pMoveVector meets
        /// the containing wall's own segment, without extending it. Returns false when wall
        /// information is unavailable.
        /// </summary>
        public bool DoesIntersect(PointD pMoveVector, bool regenerateSurface)
        {
            PointD wE0, wE1, wallVec, sE0, sE1, sectVec, intersectPnt;
            double wAngle, sAngle;
            bool rc = false;

            // 0 is passed as the vertex id, so the wall end is chosen by that id's validity.
            if (GetWallAndSectInfo(0, out wE0, out wE1, out wallVec, out wAngle, out sE0, out sE1, out sectVec, out sAngle, regenerateSurface))
            {
                // The midpoint of the sector baseline is used, so the test follows the sector's
                // centre rather than either end.
                PointD sE = PointD.GetMidPoint(sE0, sE1);
                rc = GetIntersectPt(pMoveVector, wE0, wE1, sE, out intersectPnt, true);
            }

            return rc;
        }


        #endregion REFERENCE OBJECT MAINTENANCE
    }
}
