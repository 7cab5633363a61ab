/*
 * Controls which properties a wall opening exposes and which of them can be edited, based on its
 * owner wall, opening type, shape and position. When the owning wall or one of its vertices moves,
 * it recomputes the opening's two centre-line end points, on straight and arced walls alike. It
 * also supplies takeoff variable names and definitions from a shared, lock-guarded list, recodes
 * the opening across the groups on both sides of its wall, and finds the walls an opening overlaps
 * using vertical range checks plus collinear segment tests. GetOwner returns the parent only when
 * it is a wall base or exterior surface, and most methods here stop or fall back when it returns
 * null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using System.Linq;

namespace Sketch.Busi
{
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
    {
        /// <summary>
        /// Decides whether a property is shown for this opening. Railing-wall owners expose Width
        /// only. Untyped openings send baluster properties to RailProps. Every other property goes
        /// through the switch, where b starts as true.
        /// </summary>
        public override bool IsValidProperty(Property prop)
        {
            // A null property is never valid; the railing-wall check below then accepts Width and
            // rejects everything else.
            if (prop == null) return false;
            Dimensioned owner = GetOwner();
            if (owner != null && owner.IsA(TypeID.RailingWall))
            {
                if (prop.ID == PropID.Width)
                    return true;
                return false;
            }

            // An opening with no type is treated as a railing gap, so the shared baluster
            // properties follow RailProps instead of the switch below.
            if (_openingType == WOPTypeID.SKT_WOP_NONE && SharedBalusterProps.IsHandledProp(prop.ID))
                return RailProps.IsValidProperty(prop);

            // Starts as true so that cases which only break, such as Width, OpeningType or COLOR,
            // are reported as valid.
            bool b = true;
            switch (prop.ID)
            {
                case PropID.BaseHeight:
                    // A single base height only makes sense for a standard-position opening on a
                    // plain wall; roof walls, fences and exterior surfaces hide it.
                    if ((owner != null && (owner.IsA(TypeID.RoofWall) || owner.IsA(TypeID.Fence) || owner.IsA(TypeID.ExteriorSurface))) || OpeningPos != WOPPosID.WOP_POS_STANDARD)
                        b = false;
                    break;
                case PropID.BaseHeightInterior:
                    // Interior base height is offered only on exterior surfaces, and only when the
                    // opening's base elevation falls inside a room on either side of some
                    // overlapping wall base.
                    if (owner != null && owner.IsA(TypeID.ExteriorSurface))
                    {
                        bool isInside = false;
                        foreach (Dimensioned dimensioned in this.GetAllOverlapingWalls())
                        {
                            if (dimensioned.IsA(TypeID.WallBase))
                            {
                                WallBase wallBase = (WallBase)dimensioned;
                                // Checks the room on each of the wall's two ends, 0 and 1.
                                for (int end = 0; end < 2; end++)
                                {
                                    Room room = wallBase.GetRoom(end);
                                    if (room != null)
                                    {
                                        Level level = room.GetLevel();
                                        // Example: FloorElev 100, FloorLevelOffset 0,
                                        // CeilingHeight 96 gives the range [100, 196], so a base
                                        // elevation of 150 counts as inside. The upper bound adds
                                        // CeilingHeight to FloorElev without the offset.
                                        if (this._baseElevationInSU >= level.FloorElev + room.FloorLevelOffset && this._baseElevationInSU <= level.FloorElev + room.CeilingHeight)
                                        {
                                            isInside = true;
                                            // Leaves the end loop; the check just below then
                                            // leaves the wall loop, so the first matching room
                                            // ends the search.
                                            break;
                                        }
                                    }
                                }
                                if (isInside)
                                    break;
                            }
                        }
                        // Even inside a room, the property is hidden once any relative-to entries
                        // exist in _beRelativeToDict.
                        b = isInside && this._beRelativeToDict.Count == 0;
                        break;
                    }
                    // Reached for owners that are not exterior surfaces, including a null owner.
                    b = false;
                    break;
                case PropID.BaseHeightExterior:
                    // Exterior and header base heights exist only for exterior-surface owners;
                    // IsPropertyReadOnly makes the header one read-only.
                    b = (owner != null && owner.IsA(TypeID.ExteriorSurface));
                    break;
                case PropID.BaseHeightHeader:
                    b = (owner != null && owner.IsA(TypeID.ExteriorSurface));
                    break;
                case PropID.BaseHeightInteriorRoom0:
                case PropID.BaseHeightInteriorRoom1:
                case PropID.BaseHeightInteriorRoom2:
                case PropID.BaseHeightInteriorRoom3:
                case PropID.BaseHeightInteriorRoom4:
                    // Each per-room base height is valid on an exterior surface only while
                    // _beRelativeToDict holds more entries than the numeric property ID minus 13.
                    b = (owner != null && owner.IsA(TypeID.ExteriorSurface) && _beRelativeToDict.Count > ((int)prop.ID - 13));
                    break;
                case PropID.DeductOpeningIfAreaGreaterThan:
                    // The area-threshold deduction follows GetCalcDimVars instead of the opening's
                    // geometry.
                    b = GetCalcDimVars();
                    break;
                case PropID.Height:
                    // Height is hidden whenever it is not set directly: an untyped opening running
                    // to the top of the wall, fence owners, non-standard positions, and triangle
                    // or trapezoid shapes, which use the OpeningA/B or peak/side heights instead.
                    if ((_openingType == WOPTypeID.SKT_WOP_NONE && GoesToTopOfWall) || (owner != null && owner.IsA(TypeID.Fence)) || OpeningPos != WOPPosID.WOP_POS_STANDARD || Shape == WOPShapeID.SKT_WSH_TRIANGLE || Shape == WOPShapeID.SKT_WSH_TRAPEZOID) 
                        b = false;
                    break;
                case PropID.Shape:
                    b = IsValidPropertyShape();
                    break;
                case PropID.WindowType:
                case PropID.Grid:
                    b = _openingType == WOPTypeID.SKT_WOP_WINDOW;
                    break;
                case PropID.DoorType:
                    b = _openingType == WOPTypeID.SKT_WOP_DOOR;
                    break;
                case PropID.DoubleDoor:
                    // Double doors are not offered for pocket or sliding doors.
                    b = _openingType ==  WOPTypeID.SKT_WOP_DOOR && _doorInfo.type != DoorTypeID.SKT_DT_POCKET && _doorInfo.type != DoorTypeID.SKT_DT_SLIDING;
                    break;
                case PropID.DoorStyle:
                    // Door style applies to doors of every door type except bifold.
                    b = _doorInfo.type != DoorTypeID.SKT_DT_BIFOLD && _openingType == WOPTypeID.SKT_WOP_DOOR;
                    break;
                case PropID.DoorAngle:
                case PropID.DoorSwing:
                    // Angle and swing apply only to doors that are not pocket or sliding.
                    b = _openingType == WOPTypeID.SKT_WOP_DOOR && _doorInfo.type != DoorTypeID.SKT_DT_POCKET && _doorInfo.type != DoorTypeID.SKT_DT_SLIDING && _doorInfo.type != DoorTypeID.SKT_DT_SLIDING;
                    break;
                case PropID.ToCeiling:
                    // To-ceiling is available only for an untyped rectangular opening in the
                    // standard position.
                    b = (_openingType == WOPTypeID.SKT_WOP_NONE && Shape == WOPShapeID.SKT_WSH_RECT && OpeningPos == WOPPosID.WOP_POS_STANDARD);
                    break;
                case PropID.Name:
                case PropID.ShowLabel:
                    b = false;
                    break;
                case PropID.OpeningPos:
                    // With no owner this break leaves b at true.
                    if (owner == null)
                        break;
                    b = (_openingType == WOPTypeID.SKT_WOP_NONE && owner.IsA(TypeID.StaircaseWall));
                    break;
                case PropID.OpeningAHeight:
                case PropID.OpeningBHeight:
                    // Triangle end heights need a shape-capable, non-door opening and only apply
                    // when the shape is a triangle.
                    if (_openingType == WOPTypeID.SKT_WOP_DOOR || !IsValidPropertyShape())
                    {
                        b = false; break;
                    }
                    b = Shape == WOPShapeID.SKT_WSH_TRIANGLE; 
                    break;
                case PropID.OpeningPeakHeight:
                case PropID.OpeningSideHeight:
                    // Trapezoid heights follow the same gate as the triangle heights, but for the
                    // trapezoid shape.
                    if (_openingType == WOPTypeID.SKT_WOP_DOOR || !IsValidPropertyShape())
                    {
                        b = false; break;
                    }
                    b = Shape == WOPShapeID.SKT_WSH_TRAPEZOID; 
                    break;
                // These stay valid for every opening, through the initial true.
                case PropID.Width:
                case PropID.OpeningType:
                case PropID.DeductOpeningHeader:
                case PropID.DeductOpening:
                case PropID.COLOR:
                case PropID.TEXTUREID:
                case PropID.RenderMaterial:
                case PropID.RenderMaterialTrimExterior:
                case PropID.RenderMaterialTrimInterior:
                case PropID.IsContainmentBarrier:
                    break;
                default:
                    // Anything not listed is decided by Dimensioned.
                    b = base.IsValidProperty(prop);
                    break;
            }
            return b;
        }

        /// <summary>
        /// Shape is never selectable for doors. Windows allow it only in the fixed style, and
        /// untyped openings always allow it; in every case the opening must be in the standard
        /// position.
        /// </summary>
        private bool IsValidPropertyShape()
        {
            if (_openingType == WOPTypeID.SKT_WOP_DOOR)
                return false;
            return (_openingType != WOPTypeID.SKT_WOP_WINDOW || _windowInfo.type == WindowStyleID.SKT_WT_FIXED) && OpeningPos == WOPPosID.WOP_POS_STANDARD;
        }

        protected override bool IsPropertyReadOnly(Property prop)
        {
            // A null property is reported as editable. OpeningType and BaseHeightHeader are
            // locked, the listed size, style and base-height properties are editable, and the rest
            // defer to the base class.
            if (prop == null) return false;
            switch (prop.ID)
            {
                case PropID.OpeningType:
                case PropID.DeductOpeningHeader:
                    return true;
                case PropID.Width:
                case PropID.Height:
                    return false;
                case PropID.WindowType:
                case PropID.DoorType:
                case PropID.DoorStyle:
                case PropID.DoubleDoor:
                    return false;
                case PropID.BaseHeight:
                case PropID.BaseHeightInterior:
                case PropID.BaseHeightExterior:
                case PropID.BaseHeightInteriorRoom0:
                case PropID.BaseHeightInteriorRoom1:
                case PropID.BaseHeightInteriorRoom2:
                case PropID.BaseHeightInteriorRoom3:
                case PropID.BaseHeightInteriorRoom4:
                case PropID.ToCeiling:
                case PropID.DeductOpening:
                case PropID.DeductOpeningIfAreaGreaterThan:
                case PropID.Shape:
                case PropID.Grid:
                case PropID.DoorAngle:
                case PropID.DoorSwing:
                    return false;
                case PropID.BaseHeightHeader:
                    return true;
                default:
                    return base.IsPropertyReadOnly(prop);
            }
        }

        /// <summary>
        /// The properties hotspot appears only for an opening that has a wall or surface owner and
        /// whose helper data for that owner is present.
        /// </summary>
        public override bool HasPropertiesHotspot()
        {
            Dimensioned owner = GetOwner();
            if (owner != null && !HelperIsMissing(owner))
                return true;
            return false;
        }

        /// <summary>
        /// Uses the same owner test as the properties hotspot, so both hotspots appear or vanish
        /// together.
        /// </summary>
        public override bool HasMoveHotspot()
        {
            Dimensioned owner = GetOwner();
            if (owner != null && !HelperIsMissing(owner))
                return true;
            return false;
        }

        public override bool ConvertClientData()
        {
            // Version-specific conversion runs only after the base conversion succeeds; a failed
            // base conversion returns false at once.
            bool bOk = base.ConvertClientData();
            if (!bOk)
                return false;
            uint version = (uint)this.Document.ConvertedVersion;
            // Documents converted from version 122 or earlier get a SharedBalusterProps child with
            // default preferences, which the baluster branch of IsValidProperty relies on.
            if (version <= 122)
            {
                SharedBalusterProps railProps = this.AddChildObject<SharedBalusterProps>();
                railProps.SetPrefOptionsToDefaults();
            }
            return true;
        }

        public override string GetDefaultCode()
        {
            // Prefix used when the opening's code is generated.
            return "WO";
        }

        /// <summary>
        /// Not that  you can really just move 1 vertex, but this method does get called when one is moved.  
        /// Rather than call it VertextMoved, I'm going to have this method figure out which end was moved and 
        /// directly determine what to do with the other end.
        /// </summary>
        /// <param name="end"></param>
        public override void VertexMoved(int end)
        {
            var e = new PointD[2];
            PointD v0, v1;
            ClearRenderList();
            int i0, i1;

            // Only wall-base and exterior-surface owners are handled; other owners, and a
            // zero-length owner, leave the opening untouched apart from the cleared render list.
            Dimensioned owner = GetOwner();
            if (owner == null)
                return;
            if (!owner.IsA(TypeID.WallBase) && !owner.IsA(TypeID.ExteriorSurface))
                return;

            
            if (HelperIsZeroLength(owner))
                return;

            // v0 is the wall end that moved and v1 the opposite end, which stays fixed.
            v0 = HelperGetBaseLineEndPoint(owner, end);
            v1 = HelperGetBaseLineEndPoint(owner, end.Other());

            e[0] = this.GetBaseLineEndPoint(0);
            e[1] = this.GetBaseLineEndPoint(1);

            // Both wall ends are moved to the opening's elevation, so distances and new end points
            // below stay at the opening's Z.
            v0 = v0.SetZ(e[0].Z);
            v1 = v1.SetZ(e[0].Z);

            // i0 becomes the opening end nearer the moved vertex. Example: v1 = (0,0), e0 = (2,0),
            // e1 = (5,0); e1 is 25 squared units from v1 against 4 for e0, so i0 = 1 and i1 = 0.
            if (e[1].DistanceSquared(v1) > e[0].DistanceSquared(v1))
            {
                i0 = 1;
                i1 = 0;
            }
            else
            {
                i0 = 0;
                i1 = 1;
            }

            // As its two uses below show, this is the unit direction from the fixed end v1 toward
            // the moved end v0.
            PointD wallVector = PointD.NormalizedVector(v1, v0);

            Arc? newArcedWallInfo = null;
            if (HelperIsArcedWall(owner))
                newArcedWallInfo = HelperGetArcInfo(owner);

            // An end attached to the moved vertex follows it exactly. If the other end is free, it
            // is placed the old opening length back along the wall.
            if (IsEndAttachedToVertex(owner, i0))
            {
                if (!IsEndAttachedToVertex(owner, i1))
                {
                    if (newArcedWallInfo.HasValue)
                    {
                        // On an arced wall the old arc length is laid from whichever arc end
                        // matches v0: forward from StartPt, or backward with a negative length
                        // from EndPt.
                        Arc currentOpeningArc = GetOpeningArc(owner);
                        var currentOpeningLength = currentOpeningArc.Length;
                        Arc newArcWallInfo = newArcedWallInfo.Value;
                        if (newArcWallInfo.StartPt.IsEqualByDistanceXY(v0))
                            e[i1] = newArcWallInfo.GetPointOnArc(newArcWallInfo.StartPt, currentOpeningLength );
                        else
                            e[i1] = newArcWallInfo.GetPointOnArc(newArcWallInfo.EndPt, -currentOpeningLength );
                    }
                    else
                    {
                        // Example: v1 = (0,0), an opening from (8,0) to (10,0) attached at v0,
                        // which moves to (12,0). The length is 2 and wallVector is (1,0), so the
                        // free end goes to (10,0) and the attached end to (12,0).
                        double currentOpeningLength = e[0].Distance(e[1]);
                        e[i1] = v0 - wallVector * currentOpeningLength;
                    }
                }
                e[i0] = v0;
            }
            else
            {
                // With no end at the moved vertex, each opening end keeps its distance from the
                // fixed end v1, measured along the arc or along the straight wall.
                if (newArcedWallInfo.HasValue)
                {
                    Arc currentOpeningArc = GetOpeningArc(owner);
                    Arc newArcWallInfo = newArcedWallInfo.Value;
                    // Distances along the arc are measured about the opening's current arc centre,
                    // not the new wall arc's centre.
                    PointD newArcWallCenter = currentOpeningArc.Center;

                    // When the new arc starts at the fixed end, distances are laid forward from
                    // StartPt; otherwise they are laid backward from EndPt with negative lengths.
                    if (newArcWallInfo.StartPt.IsEqualByDistanceXY(v1))
                    {
                        double newDistToZero = v1.DistanceAlongArc2D(e[0], newArcWallCenter);
                        double newDistToOne = v1.DistanceAlongArc2D(e[1], newArcWallCenter);
                        e[0] = newArcWallInfo.GetPointOnArc(newArcWallInfo.StartPt, newDistToZero);
                        e[1] = newArcWallInfo.GetPointOnArc(newArcWallInfo.StartPt, newDistToOne);
                    }
                    else
                    {
                        double oldDistToZero = e[0].DistanceAlongArc2D(v1, newArcWallCenter);
                        double oldDistToOne = e[1].DistanceAlongArc2D(v1, newArcWallCenter);
                        e[0] = newArcWallInfo.GetPointOnArc(newArcWallInfo.EndPt, -oldDistToZero);
                        e[1] = newArcWallInfo.GetPointOnArc(newArcWallInfo.EndPt, -oldDistToOne);
                    }
                    
                }
                else
                {
                    // Example: v1 = (0,0), ends at (2,0) and (5,0); if the wall now points along
                    // (0,1), the ends move to (0,2) and (0,5).
                    double disttToZero = v1.Distance(e[0]);
                    double distToOne = v1.Distance(e[1]);

                    e[0] = v1 + wallVector * disttToZero;
                    e[1] = v1 + wallVector * distToOne;
                }
            }
            // Attachment flags are not updated for a vertex move. ValidatePosition then checks the
            // new end points.
            UpdatePosition(e[0], e[1], false, false, newArcedWallInfo);
            ValidatePosition();
        }

        public override void WallMoved()
        {
            // The parameterless override keeps the existing attachment flags.
            WallMoved(false);
        }

        public void WallMoved(bool updateAttachmentFlags)
        {
            PointD midpoint, projectedOpeningMidpoint, v;
            var e = new PointD[2];

            Dimensioned owner = GetOwner();
            ClearRenderList();
            // Nothing is repositioned on a zero-length wall.
            if (HelperIsZeroLength(owner))
                return;

            // The wall's direction vector; below it is scaled by the old opening length to give
            // the opening's span.
            PointD oldWallVector = HelperGetVector(owner);
            
            // Reversed openings run from wall end 1 toward end 0, which decides which new wall end
            // an attached opening end snaps to.
            bool isReversed = this.IsReversedOnWall();
            
            PointD newWallEnd0 = HelperGetBaseLineEndPoint(owner, 0);
            PointD newWallEnd1 = HelperGetBaseLineEndPoint(owner, 1);
            e[0] = this.GetBaseLineEndPoint(0);
            e[1] = this.GetBaseLineEndPoint(1);
            
            Arc? newArcedWallInfo = null;
            if (HelperIsArcedWall(owner))
                newArcedWallInfo = HelperGetArcInfo(owner);

            //special case: we map to the exact position moved to.
            if (this.IsEndAttachedToVertex(owner, 0) && this.IsEndAttachedToVertex(owner, 1))
            {
                // this catches the situation in which the wall is moved but the opening
                // is located at two different vertices at the end of the wall...if that's
                // the case, this opening should stick to the vertices no matter what
                // because its not clear along which vector the opening should try to
                // map itself before...if your opening is attached at the endpoints, then
                // you should always be a help to those around you and remain at those
                // endpoints.
                e[0] = newWallEnd0;
                // With both ends attached, the opening spans the whole wall, so the old opening
                // length does not matter.
                e[1] = newWallEnd1;
            }
            else
            {
                //otherwise, we do our best to adjust it...
                double oldOpeningLength = e[0].Distance(e[1]);
                // v is the opening span from e[0] to e[1]; it is negated so a reversed opening
                // keeps its orientation.
                v = oldWallVector * oldOpeningLength;
                if (isReversed) v = -v;
                if (IsEndAttachedToVertex(owner, 0) || IsEndAttachedToVertex(owner, 1))
                {
                    if (IsEndAttachedToVertex(owner, 0))
                    {
                        // Opening end 0 snaps to the wall end it sits on, which is wall end 1 when
                        // reversed; end 1 is then rebuilt from the old length.
                        e[0] = isReversed ? newWallEnd1 : newWallEnd0;
                        if (newArcedWallInfo.HasValue)
                        {
                            Arc currentOpeningArc = GetOpeningArc(owner);
                            var currentOpeningLength = currentOpeningArc.Length;
                            Arc newArcWallInfo = newArcedWallInfo.Value;
                            // On arced walls the old arc length is laid forward from the arc
                            // start, or backward from the arc end, whichever matches the attached
                            // point.
                            if (newArcWallInfo.StartPt.IsEqualByDistanceXY(e[0]))
                                e[1] = newArcWallInfo.GetPointOnArc(newArcWallInfo.StartPt, currentOpeningLength );
                            else
                                e[1] = newArcWallInfo.GetPointOnArc(newArcWallInfo.EndPt, -currentOpeningLength );
                        }
                        else
                            e[1] = e[0] + v;
                    }
                    else
                    {
                        // Mirror of the branch above: end 1 stays on its wall vertex and end 0 is
                        // rebuilt from it.
                        e[1] = isReversed ? newWallEnd0 : newWallEnd1;
                        if (newArcedWallInfo.HasValue)
                        {
                            Arc currentOpeningArc = GetOpeningArc(owner);
                            var currentOpeningLength = currentOpeningArc.Length;
                            Arc newArcWallInfo = newArcedWallInfo.Value;
                            if (newArcWallInfo.StartPt.IsEqualByDistanceXY(e[1]))
                                e[0] = newArcWallInfo.GetPointOnArc(newArcWallInfo.StartPt, currentOpeningLength );
                            else
                                e[0] = newArcWallInfo.GetPointOnArc(newArcWallInfo.EndPt, -currentOpeningLength );
                        }
                        else
                            e[0] = e[1] - v;
                    }
                }
                else if (newArcedWallInfo.HasValue)
                {
                    // With no attached ends on an arced wall, the opening is re-centred only when
                    // its arc midpoint no longer lies on the new arc. Half the arc length is laid
                    // out on each side of the old midpoint.
                    Arc currentOpeningArc = GetOpeningArc(owner);
                    var currentOpeningLength = currentOpeningArc.Length;
                    midpoint = currentOpeningArc.GetCenterPointOnArc();
                    Arc newArcWallInfo = newArcedWallInfo.Value;
                    projectedOpeningMidpoint = newArcWallInfo.SnapPoint(midpoint);
                    // If snapping leaves the midpoint unchanged, the opening ends keep their
                    // positions.
                    if (projectedOpeningMidpoint != midpoint)
                    {
                        e[0] = newArcWallInfo.GetPointOnArc(midpoint, currentOpeningLength * -0.5);
                        e[1] = newArcWallInfo.GetPointOnArc(midpoint, currentOpeningLength * 0.5);
                    }
                }
                else
                {
                    // these cases have the opening end still on the wall line, but maybe no longer on a given vertex
                    midpoint = PointD.GetMidPoint(e[0], e[1]);
                    // On a straight wall the midpoint is snapped onto the new base line within
                    // 1e-06. Example: midpoint (5,1), span v = (4,0), wall along y = 0; the
                    // snapped point is (5,0), half of v is (2,0), and the ends become (3,0) and
                    // (7,0).
                    LineSeg baseLine = new LineSeg(newWallEnd0, newWallEnd1);
                    projectedOpeningMidpoint = baseLine.SnapPointXY(midpoint, 1e-06);

                    if (!projectedOpeningMidpoint.IsEqualByDistanceXY(midpoint))
                    {
                        v *= 0.5;
                        e[0] = projectedOpeningMidpoint - v;
                        e[1] = projectedOpeningMidpoint + v;
                    }
                }
            }

            // Unlike VertexMoved, this passes the caller's attachment-flag choice and true for the
            // second flag.
            UpdatePosition(e[0], e[1], updateAttachmentFlags, true, newArcedWallInfo);
            ValidatePosition();
        }       

        public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
        {
            // Candidates are offered for a defaults-only request, a buddy request, or a point that
            // PlanSelect reports as hitting the opening; otherwise nothing is added and the method
            // returns false.
            if (defaultsOnly || PlanSelect(dp, pt, null) != 0 || buddy)
            {
                variables.Add(CreateVariableRef(FormatLongVarName("EA")));
                // Imperial units add the LF and SF names; metric adds LM and M2 in their place.
                if (!GetIsMetric())
                    variables.Add(CreateVariableRef(FormatLongVarName("LF")));
                else
                    variables.Add(CreateVariableRef(FormatLongVarName("LM")));

                variables.Add(CreateVariableRef(FormatLongVarName("LL")));
                variables.Add(CreateVariableRef(FormatLongVarName("P")));

                if (!GetIsMetric())
                    variables.Add(CreateVariableRef(FormatLongVarName("SF")));
                else
                    variables.Add(CreateVariableRef(FormatLongVarName("M2")));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the shared _varDefs list on demand, holding the lock on the list itself for both
        /// rebuild and read.
        /// </summary>
        public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
        {
            // Locking to prevent multiple threads from corrupting static _varDefs (VSTS #671154, #673342)
            lock (_varDefs)
            {
                // The cached list is cleared when this request or the previous one asked for
                // non-line-item variables, or when the UI culture or metric setting differs from
                // the last build. A request with extras therefore always rebuilds the list.
                if (includeNonLineItemVariables || _lastVarDefRequestWasNonLineItem || Thread.CurrentThread.CurrentUICulture.Name != _lastVarDefLanguage
                    || GetIsMetric() != _lastVarDefWasMetric)
                {
                    _varDefs.Clear(); // they've changed...so clear this the fuck out so the list gets generated one more time. 
                    _lastVarDefLanguage = Thread.CurrentThread.CurrentUICulture.Name;
                    _lastVarDefWasMetric = GetIsMetric();
                }

                // Recording the request kind means the next plain request clears out the four
                // extra definitions.
                _lastVarDefRequestWasNonLineItem = includeNonLineItemVariables;

                // setup the static defs
                if (_varDefs.Count == 0)
                {
                    if (!GetIsMetric())
                    {
                        // Imperial lengths are in feet and area uses power 2 of feet; EA is a
                        // unitless count.
                        _varDefs.Add(new VariableDef("P", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.PERIMETER_LOWERCASE));
                        _varDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RS.WIDTH));
                        _varDefs.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RS.AREA));
                        _varDefs.Add(new VariableDef("EA", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT));
                    }
                    else
                    {
                        // The metric list keeps the LF code for width but uses M2 instead of SF
                        // for area.
                        _varDefs.Add(new VariableDef("P", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.PERIMETER_LOWERCASE));
                        _varDefs.Add(new VariableDef("LF", SKT_DIM_UNIT.SKT_DIM_METER, 1, RS.WIDTH));
                        _varDefs.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RS.AREA));
                        _varDefs.Add(new VariableDef("EA", SKT_DIM_UNIT.SKT_DIM_COUNT, 1, RS.SKETCH_COUNT));
                    }              
 
                    if (includeNonLineItemVariables)
                    {
                        // The header, footer, leg and opening-height lengths use inches in
                        // imperial documents, not feet.
                        SKT_DIM_UNIT lengthUnit = GetIsMetric() ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_INCH;

                        _varDefs.Add(new VariableDef("OHL", lengthUnit, 1, RS.VAR_HEADER_LEN));
                        _varDefs.Add(new VariableDef("OFL", lengthUnit, 1, RS.VAR_FOOTER_LEN));
                        _varDefs.Add(new VariableDef("OLL", lengthUnit, 1, RS.VAR_LEGS_LEN));
                        _varDefs.Add(new VariableDef("WOH", lengthUnit, 1, RS.VAR_OPENING_HEIGHT));
                    }
                }
                // Callers receive a VariableDefs built from the list while the lock is still held.
                return new VariableDefs(_varDefs);
            }
        }

        public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item,
            bool includeNonLineItemVariables)
        {
            // Evaluates against the current owner on the group side from GetGroupSide(false),
            // without SKU mode.
            return GetWOPVariable(GetOwner(), variable, out value, false, false, 0, includeNonLineItemVariables);
        }

        public bool GetWOPVariable(Dimensioned wall, string variable, out double value, bool inSKU, bool specificSurface = false, int surface = 0, bool includeNonLineItemVariables = false)
        {
            // Unless a surface is explicitly requested, the incoming surface is replaced by the
            // opening's own group side.
            if (!specificSurface)
                surface = GetGroupSide(false);
            return InternalGetVariable(wall, variable, surface, out value, inSKU, includeNonLineItemVariables);
        }

        /// <summary>
        /// Only retursn teh group for this surface...
        /// </summary>
        /// <returns></returns>
        public override Group GetGroup()
        {
            // Resolves the group on the primary side; GetOtherGroup does the same with true for
            // the opposite side.
            Dimensioned owner = GetGroupWall(false);
            if (owner == null) return null;
            return HelperGetGroup(owner, GetGroupSide(false));
        }

        public override bool IsValid
        {
            get
            {
                // A position that fails validation makes the opening invalid without running
                // IsValidNoRedo.
                if (!this.ValidatePosition()) return false; // we get called in IsValidNoRedo, but to avoid any confusion we call it here anyway
                return this.IsValidNoRedo();
            }
            set
            {
                // Passes bit 1 of _flags with the negated value, so setting false marks the
                // opening through that bit.
                SktMath.AssignFlag(ref this._flags, 1U, !value);
            }
        }

        /// <summary>
        /// If there is an opening overlapping with this one, we have to check to see if there
        /// is a conflict between the two sides.  both sides need to be checked b/c we made need
        /// to change the names.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="grp"></param>
        public override void ReCode(string code, Group grp)
        {
            // A single recode in grp is enough when multi-group openings are disabled, the opening
            // has no parent, or its parent is a wall base.
            if (DISABLE_MULTI_GROUP_OPENINGS || Parent == null || Parent.IsA(TypeID.WallBase))
            {
                ReCode(Code, code, grp, false);
                return;
            }

            Group grp1 = GetOtherGroup();
            // The other side's group is handled only when it exists and is a different object from
            // grp.
            bool grp1IsValid = grp1 != null && !ReferenceEquals(grp1,grp);

            string code0;
            
            // The old code is kept because the recodes below can change Code.
            code0 = this.Code;

            if (grp != null)
            {
                // If a child on grp's level already uses the old or new code, that child is made
                // unique first, then this opening is uniquified across all levels and the method
                // stops.
                if (UniquifyAndRecodeConflictingObjects(code0, code, grp.GetLevel()))
                {
                    GetLevel().UniquifyAcrossAllLevels(this, false);
                    return;
                }
                // Otherwise the recode runs in grp, telling it whether the other side's group will
                // be recoded too.
                ReCode(code0, code, grp, grp1IsValid);
            }

            if (grp1IsValid)
            {
                // The other side gets the same conflict check on its own level. After uniquifying,
                // grp is recoded again from the requested code to whatever Code now holds.
                if (UniquifyAndRecodeConflictingObjects(code0, code, grp1.GetLevel()))
                {
                    GetLevel().UniquifyAcrossAllLevels(this, false);
                    ReCode(code, Code, grp, true);                   
                }
                else
                {
                    // With no conflict, the other group is recoded from the old code to the new
                    // one.
                    ReCode(code0, code, grp1, false);
                }
            }
        }

        private bool UniquifyAndRecodeConflictingObjects(string code0, string code1, Level level)
        {
            // Makes every child Dimensioned, other than this opening, whose code matches either
            // code unique on the given level, and reports whether any such child was found. A null
            // code matches nothing.
            bool conflicted = false;
            if (code0 == null || code1 == null) return false;
            IEnumerable<Dimensioned> enumerable;
            // For older builds the children are sorted into their previous read order, so
            // conflicting children are uniquified in that order.
            if (BuildNumber < SketchBuildNumberEnum.BUILD_2014_SEP)
            {
                Dimensioneds buddies = new Dimensioneds(this.ChildrenOfType<Dimensioned>());
                buddies.Sort(new Comparison<Dimensioned>(Base.ComparePreviousReadOrder));
                enumerable = buddies;
            }
            else
            {
                enumerable = this.ChildrenOfType<Dimensioned>();
            }
            foreach (Dimensioned dimensioned in enumerable)
            {
                if (dimensioned.ID != this.ID && (dimensioned.Code == code0 || dimensioned.Code == code1))
                {
                    level.UniquifyAcrossAllLevels(dimensioned, false);
                    conflicted = true;
                }
            }
            return conflicted;
        }

        protected bool IsValidDoorStyleType(object boxedEnum)
        {
            // Pocket doors accept only styles ordered before Right; every other door type accepts
            // any style.
            return DoorType != DoorTypeID.SKT_DT_POCKET || (DoorStyleID)boxedEnum < DoorStyleID.Right;
        }


        public Dimensioned GetOwner()
        {
            // Only a wall-base or exterior-surface parent counts as an owner; any other parent
            // yields null.
            Base owner = Parent;
            if (owner != null)
            {
                if (owner.IsA(TypeID.WallBase) || owner.IsA(TypeID.ExteriorSurface))
                    return (Dimensioned)owner;
            }
            return null;
        }

        public Group GetOtherGroup()
        {
            // With multi-group openings disabled there is never a second group.
            if (DISABLE_MULTI_GROUP_OPENINGS)
                return null;
            Dimensioned owner = GetGroupWall(true);
            if (owner == null)
                return null;
            return HelperGetGroup(owner, GetGroupSide(true));
        }      

        // so we can keep the old way of doing "GetAllOverlappingWalls", which was used by windows for 
        // derivation to see if there were any walls of openings overlapping the opening that might push it out or 
        // in...
        public Dimensioneds GetAllOverlapingWalls_oldMethod()
        {
            // Tests every wall base on the opening's level with the older overlap rule and
            // collects the matches.
            Level level = GetLevel();
            var retVal = new Dimensioneds();
            foreach (WallBase wallBase in level.GetAllWallBases())
            {
                if (IsOpeningOverlappingWall_oldMethod(this, wallBase))
                {
                    retVal.Add(wallBase);
                }
            }
            return retVal;
        }

        public static bool IsOpeningOverlappingWall_oldMethod(WallOpening opening, WallBase wallBase)
        {
            // An opening without a centre line cannot overlap anything.
            LineSeg openingCLine = opening.GetCenterLine();
            if (openingCLine == null)
                return false; // opening is not on a wall...nothing else to do
            if (wallBase.ViewedInElevation)
            {
                // Only the rotation part of the elevation transform is applied to the centre line.
                Transform move = new Transform(), rotate = new Transform();
                wallBase.GetElevationTransforms(move, rotate, 0);
                openingCLine = openingCLine.Transform(rotate);
            }

            LineSeg result;

            if (wallBase.IsA(TypeID.RoofWall))
            {
                // Each roof polygon is reduced to the diagonal of its bounding cube, from Lo to
                // Hi, and tested as a line with tolerance 254.0.
                Polygons polys = ((RoofWall)wallBase).GetPolys();
                SketchBuildNumberEnum buildNumber = wallBase.BuildNumber;
                foreach (Polygon poly in polys)
                {
                    BoundingCube surfaceRange = poly.GetBoundingCube();
                    LineSeg surfaceLine = new LineSeg(surfaceRange.Lo, surfaceRange.Hi);

                    // before returning, if this is version 400 or greater, check to see if this opening
                    // is on a level below this wall base and if the wall base is at an elevation 
                    // higher than the center line of the opening
                    if (openingCLine.IsSegOnSegXY(surfaceLine, 1.0, true, 254.0, true, out result))
                    {
                        // In older builds a plan-view overlap is enough.
                        if (buildNumber < SketchBuildNumberEnum.BUILD_2014_SEP)
                            return true; // before vista, use the ol' straight-line 2d test
                        else if (opening.Parent != null && opening.Parent.ID != wallBase.ID)
                        {
                            // For an opening on a different wall, the opening's centre-poly Z
                            // range must overlap the polygon's Z range, compared with LT and GT;
                            // otherwise the next polygon is tried.
                            BoundingCube tempCube = opening.GetCenterPoly().GetBoundingCube();
                            if (!(tempCube.Lo.Z.LT(surfaceRange.Hi.Z) && tempCube.Hi.Z.GT(surfaceRange.Lo.Z)))
                                continue;
                            else
                                return true;
                        }
                        else
                            return true;
                    }
                }
            }
            else
            {
                // Ordinary walls use half their thickness as the sideways tolerance; for example,
                // a thickness of 6 allows 3 on either side of the centre line.
                LineSeg wbCenterLine = wallBase.GetCenterLine();
                double wbThickness = wallBase.Thickness;
                if (openingCLine.IsSegOnSegXY(wbCenterLine, 1.0, true, wbThickness * 0.5, true, out result))
                {
                    if (wallBase.BuildNumber < SketchBuildNumberEnum.BUILD_2014_SEP)
                        return true; // before vista, use the ol' straight-line 2d test
                    else if (opening.Parent != null && opening.Parent.ID != wallBase.ID)
                    {
                        // Newer builds require the opening's vertical range to overlap the wall's
                        // bounding cube before a wall other than the parent counts.
                        BoundingCube aboveCube = wallBase.GetBoundingCube(null);
                        BoundingCube tempCube = opening.GetCenterPoly().GetBoundingCube();
                        if (tempCube.Lo.Z.LT(aboveCube.Hi.Z) && tempCube.Hi.Z.GT(aboveCube.Lo.Z))
                            return true;
                    }
                    else return true;
                }
            }
            return false;
        }

        public Dimensioneds GetAllOverlapingWalls()
        {
            // The owner is always the first entry. An owner that is not an exterior surface is the
            // only wall returned, and a null owner gives an empty list.
            Dimensioned owner = this.GetOwner();
            var Contders = new Dimensioneds();

            if (owner == null) return Contders;
            
            Contders.Add(owner);


            if (!owner.IsA(TypeID.ExteriorSurface)) return Contders;

            ExteriorSurface extSurf = (ExteriorSurface)owner;

            var ContdersSnapped = new Dimensioneds();

            // only do this if the owner of the window is an exterior surface. 
            extSurf.GetSnappedWalls(ContdersSnapped);

            foreach (Dimensioned d in ContdersSnapped)
            {
                if (d.IsA(TypeID.WallSurface)) continue;
                if (d.IsA(TypeID.SectorWall)) continue;
                if (CalcIsOpeningOverlappingWall(d)) Contders.Add(d);
            }

            // if owner is a roof, the subassembly can't snap to a wallbase, we just grab all wallbases of the roofs on the level
            if (owner.IsA(TypeID.RoofWall))
            {
                // For an owner that is also a roof wall, every wall base of every StdRoof2 on its
                // level is tested with the older overlap rule.
                IEnumerable<StdRoof2> roofsOnLevel = owner.GetLevel().ChildrenOfType<StdRoof2>();

                foreach (StdRoof2 roof in roofsOnLevel)
                {
                    ContdersSnapped.AddRange(roof.ChildrenOfType<WallBase>());

                    foreach (WallBase wallBase in roof.ChildrenOfType<WallBase>())
                    {
                        // check if we already added it via snapping in the first loop
                        bool skipWallBase = false;
                        // Walls already collected are skipped by comparing IDs, so no wall is
                        // listed twice.
                        foreach (Dimensioned existing in Contders)
                        {
                            if (wallBase.ID == existing.ID)
                            {
                                skipWallBase = true;
                                break;
                            }
                        }
                        if (skipWallBase) continue;

                        if (!wallBase.IsA(TypeID.WallBase)) continue;
                        if (wallBase.IsA(TypeID.SectorWall)) continue;
                        else if (IsOpeningOverlappingWall_oldMethod(this, wallBase)) Contders.Add(wallBase);
                    }
                }
            }

            return Contders;
        }

        public bool CalcIsOpeningOverlappingWall(Dimensioned wallBase)
        {
            BoundingCube cubeTarget, cubeWall;
            LineSeg centerline, polyline, overlap;
            Transform t0, t1;
            Polygons polys;
            int count;

            // An opening positioned on a wallbase, that has another opening also
            // on this wallbase makes the openings overlap...but they're inside the same parent, so they 
            // are not overlapping...always return true if we're doing derivation off another opening on 
            // the parent wall (regardless of what type of surface it is)
            if (Parent != null && Parent.ID == wallBase.ID) return true;

            // this is how we now prevent openings on arced walls from derving openings on 
            // surfaces...this is on the side of only openings on wallbases can derive openings on surfaces
            if (Parent != null && Parent.IsA(TypeID.WallBase) && HelperIsArcedWall(Parent as Dimensioned) && wallBase.IsA(TypeID.ExteriorSurface)) return false;

            // The centre poly's bounding cube gives a quick vertical rejection before any line
            // tests run.
            cubeTarget = _centerPoly.GetBoundingCube();

            // this is a little fast check, just an up and down check to prevent derivation for Openings on surfaces
            // that are outside of the range of the wall...since openings on surfaces used to be able to reference any wall on the level
            // In Vista and above, if an opening on wall surface, it just references the wall that is it's parent, so this is
            // pointless...or...um, maybe useful for some old versions of vista
            if (wallBase.IsA(TypeID.RoofWall))
            {
                // Example: two roof polygons spanning Z 0 to 100 and 100 to 200, opening from 120
                // to 180. Only the first lies wholly below the opening, so count is 1 of 2 and the
                // test continues.
                polys = ((RoofWall)wallBase).GetPolys();
                count = 0;
                foreach (Polygon poly in polys)
                {
                    cubeWall = poly.GetBoundingCube();
                    if (cubeTarget.Hi.Z < cubeWall.Lo.Z || cubeTarget.Lo.Z > cubeWall.Hi.Z)
                        count++;
                }
                if (count == polys.Count) return false; // if count is even with polys.Count, it means that every poly was above or below the target. 
            }
            else
            {
                // A non-roof wall is rejected outright when its surface-0 polygon lies entirely
                // above or below the opening.
                cubeWall = HelperGetSurfacePoly(wallBase, 0).GetBoundingCube();
                if (cubeTarget.Hi.Z < cubeWall.Lo.Z || cubeTarget.Lo.Z > cubeWall.Hi.Z)
                    return false;
            }
            // The centre line is moved into the owner's elevation frame with the second transform,
            // so it is compared in the same frame as the wall.
            centerline = GetCenterLine();
            if (HelperViewedInElevation(GetOwner()))
            {
                t0 = new Transform();
                t1 = new Transform();
                HelperGetElevationTransforms(GetOwner(), t0, t1, 0);
                centerline = centerline.Transform(t1);
            }

            //if the parent is a roof, we need to go through each polygon for each surface to check for collinearity.
            if (wallBase.IsA(TypeID.RoofWall))
            {
                // Roof polygons use the same bounding-cube diagonal test and 254.0 tolerance as
                // the older method.
                foreach (Polygon toccPol in ((RoofWall)wallBase).GetPolys())
                {
                    cubeWall = toccPol.GetBoundingCube();
                    polyline = new LineSeg(cubeWall.Lo, cubeWall.Hi);
                    if (centerline.IsSegOnSegXY(polyline, 1, true, 254.0, true, out overlap))
                        return true;
                }
            }
            else
            {
                LineSeg wallBaseCenterLine = HelperGetCenterLine(wallBase);
                double eps;
                // The sideways tolerance is half of eps. eps is the wall base thickness, or the
                // default thickness when that is 0 and the wall is not a roof wall, plus
                // ColinearDistEpsilon. Example: thickness 6 gives a tolerance of 3 plus half the
                // epsilon.
                if (wallBase.IsA(TypeID.WallBase))
                {
                    WallBase w = (WallBase)wallBase;
                    double thickness = w.Thickness;
                    if (w.Thickness == 0 && !w.IsA(TypeID.RoofWall)) thickness = w.DefaultWallThickness; // 0 is a legacy concept

                    eps = thickness + ColinearDistEpsilon;
                }
                else if (wallBase.IsA(TypeID.ExteriorSurface))
                {
                    // An exterior surface takes its thickness from the thickest wall snapped to
                    // it, or only the epsilon when no walls are snapped; any other owner type
                    // never overlaps.
                    ExteriorSurface e = (ExteriorSurface)wallBase;
                    WallBases wbs = new WallBases();
                    e.GetSnappedWalls(wbs);
                    if (wbs.Count > 0)
                    {
                        eps = 0;
                        foreach (WallBase wb in wbs)
                        {
                            eps = Math.Max(eps, wb.Thickness);
                        }
                        eps += ColinearDistEpsilon;
                    }
                    else
                        eps = ColinearDistEpsilon;
                }
                else
                    return false;
                if (centerline.IsSegOnSegXY(wallBaseCenterLine, 1, true, eps * 0.5, true, out overlap))
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// For surface tools in vista, we need to be able to find out multiple useful things about 
        /// the surfaces at which an opening is located.  In particular, we need to know what the
        /// offset is for materials being applied, but we also need to know the layering if the openinig
        /// is applied to a wallbase.  The value returned is a 2d vector already scaled by the wall's thickness.
        /// </summary>
        /// <returns></returns>
        public PointD GetSurfaceOffsetVectorXY(Dimensioned pWall, int surface)
        {
            // With no owner, the zero vector is returned.
            PointD output = PointD.Origin;

            Dimensioned owner = GetOwner();
            if (owner == null)
                return output;
            // This is a reference comparison: the opening is being measured against a wall other
            // than its own owner.
            if (owner != pWall)
            {
                if (owner.IsA(TypeID.ExteriorSurface))
                {
                    // The surface's first point decides which face of pWall the surface sits
                    // against.
                    PointD target = ((ExteriorSurface)owner).GetPoint(0);

                    // Roof walls and other exterior surfaces get no offset.
                    if (pWall.IsA(TypeID.RoofWall))
                        return PointD.Origin;
                    if (pWall.IsA(TypeID.WallBase))
                    {
                        WallBase wallBase = (WallBase)pWall;
                        LineSeg baseLine1 = wallBase.GetSurfaceLine(0);
                        LineSeg baseLine2 = wallBase.GetSurfaceLine(1);
                        if (baseLine1 != null && baseLine2 != null)
                        {
                            // Example: dist0 = 4 and dist1 = 100 with surface 1 requested; dist0 <
                            // dist1, so the result is the wall normal times the full thickness,
                            // negated.
                            double dist0 = baseLine1.PerpendicularDistanceSquared(target);
                            double dist1 = baseLine2.PerpendicularDistanceSquared(target);
                            // the offset applies only when the requested surface is the one farther from the surface's poly
                            if (surface == 0 && dist1 < dist0 || surface == 1 && dist0 < dist1)
                            {
                                output = wallBase.GetNormal();
                                output *= wallBase.Thickness;
                                if (surface == 1)
                                    output = -output;
                            }
                        }           
                    }
                    else if (pWall.IsA(TypeID.ExteriorSurface))
                        return output;
                }
            }
            else
            {

                // On its own wall base an opening is offset half the thickness along the normal,
                // negated for surface 1; thickness 6 gives 3. An exterior-surface owner gives
                // zero.
                if (pWall.IsA(TypeID.WallBase))
                {
                    WallBase w = (WallBase)pWall;
                    output = w.GetNormal();
                    output *= w.Thickness / 2.0;
                    if (surface == 1)
                        output = -output;
                }
            }
            // Z is dropped, so callers always get a plan-view vector.
            return output.NoZ();
        }

        public PointD GetBaseLineEndPoint(int end)
        {
            // Ends 0 and 1 of the centre poly are the opening's two base-line end points, which
            // the move handlers read and rewrite.
            return this._centerPoly.GetPoint(end);
        }
    }

}
