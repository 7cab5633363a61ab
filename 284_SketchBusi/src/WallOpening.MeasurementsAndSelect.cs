/*
 * Supplies the wall opening's measurements, selection tests, edit handles, preference-driven
 * setup, transform, copying and stream reading. GetMeasurements decides which measurement IDs
 * exist for the current view. GetLinearMeasurement, with GetLinearArcMeasurement when the owner
 * wall is arced, later turns each of those IDs back into end points or arc pieces. Both paths
 * resolve geometry through the owner wall and the same surface-end helpers. The selection and
 * handle methods gate on CanSelect or the selective view mode, then hit-test _centerPoly, which
 * nearly every method reads. Transform, CopyFrom and Read rebuild that polygon together with the
 * wall arc and clear the render list.
 */
namespace Sketch.Busi
{
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, Sketch.Sys.IDumpableObject
    {
        /// <summary>
        /// Returns false only when Measurable.AllowMeasurements refuses. Every other path returns
        /// true, including an opening with no owner wall, which adds nothing.
        /// </summary>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            Document a = this.Document;
            if (Measurable.AllowMeasurements(a, this) == false)
            {
                return false;
            }

            Dimensioned b = GetOwner();
            if (null == b)
            {
                // Nothing is added without an owner wall; GetLinearMeasurement also returns false
                // in that case, so any IDs added here could not be resolved to points.
                return true;
            }

            // In 3D only the eight elevation IDs are produced, each with the extra true argument,
            // whether or not the wall is viewed in elevation; the surface and end IDs never appear
            // in 3D.
            if (is3D)
            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE0, true, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE1, true, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE2, true, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE3, true, a));

                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL0, true, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL1, true, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL2, true, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL3, true, a));
                return true;
            }

            // Wall seen in plan: two surface widths (S0, S1 = wall side 0 and 1), then four end
            // measurements, each pairing an opening end (E0, E1) with a wall side.
            if (false == HelperViewedInElevation(b))
            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_SURFACE_S0, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_SURFACE_S1, a));

                // SetEditable sits between the surface widths and the end measurements; keep this
                // order when adding IDs.
                mmts.SetEditable(true);

                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END_E0S0, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END_E0S1, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END_E1S0, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_END_E1S1, a));
            }
            else
            {
                // Elevation: the four sides of _centerPoly (SIDE0..3) and the four WALL0..3
                // measurements, which GetLinearMeasurement resolves through
                // GetElevationMeasurementPoints.
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE0, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE1, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE2, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_SIDE3, a));

                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL0, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL1, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL2, a));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_ELEV_WALL3, a));
            }

            return true;
        }

        /// <summary>
        /// Only arced owner walls give an arc; otherwise it returns false and arcInfo is left as
        /// passed in. dispFlags is never changed here.
        /// </summary>
        public override bool GetLinearArcMeasurement(MSR_TYPE id, ref Sketch.Sys.Arc arcInfo, ref uint dispFlags)
        {
            Dimensioned a = GetOwner();
            if ((a == null) || !HelperIsArcedWall(a))
            {
                return false;
            }

            int b;
            // S0, E0S0 and E1S0 select wall side 0. Every other ID, including the S1 variants,
            // selects side 1.
            switch (id)
            {
                case MSR_TYPE.MSR_SURFACE_S0:
                case MSR_TYPE.MSR_END_E0S0:
                case MSR_TYPE.MSR_END_E1S0:
                    b = 0;
                    break;
                // An elevation ID also lands here; the second switch has no case for it, so
                // arcInfo keeps its incoming value while the method still returns true.
                default:
                    b = 1;
                    break;
            }

            // The surface arc of the chosen side is split at the opening's two end points on that
            // side, giving three pieces f, h and i.
            Sketch.Sys.Arc c = HelperGetArcInfo(a, b);
            Sketch.Sys.PointD d = GetSurfaceEndPoint(a, b, 0);
            Sketch.Sys.PointD e = GetSurfaceEndPoint(a, b, 1);
            Sketch.Sys.Arc f, h, i;
            c.SplitArcOnPoints(d, e, out f, out h, out i);
            // The piece h lying between the split points serves the surface widths, f serves the
            // end-0 IDs and i serves the end-1 IDs. This mirrors the point pairs that
            // GetLinearMeasurement builds for the same IDs.
            switch (id)
            {
                case MSR_TYPE.MSR_SURFACE_S0:
                case MSR_TYPE.MSR_SURFACE_S1:
                    arcInfo = h;
                    break;
                case MSR_TYPE.MSR_END_E0S0:
                case MSR_TYPE.MSR_END_E0S1:
                    arcInfo = f;
                    break;
                case MSR_TYPE.MSR_END_E1S0:
                case MSR_TYPE.MSR_END_E1S1:
                    arcInfo = i;
                    break;
            }

            return true;
        }

        /// <summary>
        /// What GetLinearMeasurement hands its surface and end helpers: the opening, its wall and
        /// the wall side measured.
        /// </summary>
        private struct LinearMeasHelper
        {
            public WallOpening owner;
            public Dimensioned pWall;
            /// <summary>
            /// Wall side, 0 or 1; GetLinearMeasurement switches it to 1 for the three S1 IDs before
            /// calling a helper, which reads it.
            /// </summary>
            public int side;
        }

        /// <summary>
        /// The opening's width on the side's surface: from its end 0 to its end 1 there.
        /// </summary>
        private void HelperOnLinearMeas(out Sketch.Sys.PointD pt0, out Sketch.Sys.PointD pt1, ref LinearMeasHelper helper)
        {
            pt0 = helper.owner.GetSurfaceEndPoint(helper.pWall, helper.side, 0);
            pt1 = helper.owner.GetSurfaceEndPoint(helper.pWall, helper.side, 1);
        }

        /// <summary>
        /// From the wall end beside the opening's end 0 to that opening end, on the side's surface.
        /// </summary>
        private void HelperOnLinearMeasEnd(out Sketch.Sys.PointD pt0, out Sketch.Sys.PointD pt1, ref LinearMeasHelper helper)
        {
            HelperOnLinearMeasToWallEnd(0, out pt0, out pt1, ref helper);
        }

        /// <summary>
        /// From the opening's end 1 to the wall end beside it, on the side's surface.
        /// </summary>
        private void HelperOnLinearMeasEnd1(out Sketch.Sys.PointD pt0, out Sketch.Sys.PointD pt1, ref LinearMeasHelper helper)
        {
            // Passing pt1 as wallPt and pt0 as openingPt puts the opening end first. Swapping them
            // would reverse the direction relative to HelperOnLinearMeasEnd.
            HelperOnLinearMeasToWallEnd(1, out pt1, out pt0, ref helper);
        }

        /// <summary>
        /// wallPt is the surface point of the wall end beside the opening's end openingEnd (a reversed
        /// opening runs against the wall), at the height of openingPt, the opening end on that surface.
        /// </summary>
        private void HelperOnLinearMeasToWallEnd(int openingEnd, out Sketch.Sys.PointD wallPt, out Sketch.Sys.PointD openingPt, ref LinearMeasHelper helper)
        {
            // Worked case: for openingEnd 0, a non-reversed opening pairs with wall end 0, while a
            // reversed one pairs with wall end 1.
            int wallEnd = helper.owner.IsReversedOnWall() ? 1 - openingEnd : openingEnd;
            openingPt = helper.owner.GetSurfaceEndPoint(helper.pWall, helper.side, openingEnd);
            // An arced wall needs the end point taken on the arc surface; the straight surface
            // point would sit off the curve.
            wallPt = HelperIsArcedWall(helper.pWall)
                ? HelperGetArcSurfacePt(helper.pWall, helper.side, wallEnd)
                : HelperGetSurfacePt(helper.pWall, helper.side, wallEnd);
            // Only Z is replaced, so the wall end is measured level with the opening end rather
            // than at the wall end's own height.
            wallPt = wallPt.SetZ(openingPt.Z);
        }

        /// <summary>
        /// Resolves one measurement ID into pt0 and pt1. It returns false with both points at
        /// Origin when there is no owner wall. It also returns false for an unknown ID, leaving
        /// whatever points were assigned. On success it writes the display flags gathered in c.
        /// </summary>
        public override bool GetLinearMeasurement(LinearMeasurement mmt, out Sketch.Sys.PointD pt0, out Sketch.Sys.PointD pt1)
        {
            LinearMeasHelper helper = default(LinearMeasHelper);
            helper.owner = this;
            // Both out points must be assigned before the first return; callers that get false see
            // Origin.
            pt0 = pt1 = Sketch.Sys.PointD.Origin;
            helper.pWall = GetOwner();
            if (null == helper.pWall)
            {
                return false;
            }

            MSR_TYPE a = (MSR_TYPE)mmt.GetID();
            helper.side = 0;
            Sketch.Sys.LineSeg b;
            uint c = 0;
            // The polygon's surface normal; every 3D case below offsets along it by half the wall
            // thickness.
            Sketch.Sys.PointD d = _centerPoly.GetSurfaceNormal();
            Sketch.Sys.PointD e;
            // f is opening end 0 on wall side 0. Only its Z is used, as the base of the height
            // offset.
            Sketch.Sys.PointD f = GetSurfaceEndPoint(helper.pWall, helper.side, 0);
            // e marks the top reference: the high corner of a roof wall's bounding cube, otherwise
            // surface point 2 of the wall's side 0.
            if (helper.pWall.IsA(TypeID.RoofWall))
            {
                RoofWall rw = (RoofWall)helper.pWall;
                e = rw.GetBoundingCube(null).Hi;
            }
            else
            {
                e = HelperGetSurfacePt(helper.pWall, 0, 2);
            }

            // Both ends get e.Z - f.Z; for example, e.Z 96 and f.Z 36 give 60. The offset is
            // written before the switch, so it is set even when an unknown ID then returns false.
            mmt.Pt0HeightOffset3D = mmt.Pt1HeightOffset3D = e.Z - f.Z;
            switch (a)
            {
                // side must be set before the helper call because the helpers read it from helper.
                case MSR_TYPE.MSR_SURFACE_S1:
                    helper.side = 1;
                    HelperOnLinearMeas(out pt0, out pt1, ref helper);
                    break;
                case MSR_TYPE.MSR_SURFACE_S0:
                    HelperOnLinearMeas(out pt0, out pt1, ref helper);
                    break;
                case MSR_TYPE.MSR_END_E0S1:
                    helper.side = 1;
                    HelperOnLinearMeasEnd(out pt0, out pt1, ref helper);
                    break;
                case MSR_TYPE.MSR_END_E0S0:
                    HelperOnLinearMeasEnd(out pt0, out pt1, ref helper);
                    break;
                case MSR_TYPE.MSR_END_E1S1:
                    helper.side = 1;
                    HelperOnLinearMeasEnd1(out pt0, out pt1, ref helper);
                    break;
                case MSR_TYPE.MSR_END_E1S0:
                    HelperOnLinearMeasEnd1(out pt0, out pt1, ref helper);
                    break;
                // The four SIDE cases differ only in the side index, so a change to one applies to
                // all four. In 3D each adds two offsets. The first runs along the normal by half
                // the wall thickness. The second runs along the vector from the side's midpoint to
                // the polygon center.
                case MSR_TYPE.MSR_ELEV_SIDE0:
                    b = _centerPoly.GetSide(0);
                    pt0 = b.P0;
                    pt1 = b.P1;
                    if (mmt.Is3D)
                    {
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                        Sketch.Sys.PointD g = _centerPoly.GetCenterPoint() - b.GetMidPoint();
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(g, false, true, false));
                    }

                    break;
                case MSR_TYPE.MSR_ELEV_SIDE1:
                    b = _centerPoly.GetSide(1);
                    pt0 = b.P0;
                    pt1 = b.P1;
                    if (mmt.Is3D)
                    {
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                        Sketch.Sys.PointD h = _centerPoly.GetCenterPoint() - b.GetMidPoint();
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(h, false, true, false));
                    }

                    break;
                case MSR_TYPE.MSR_ELEV_SIDE2:
                    b = _centerPoly.GetSide(2);
                    pt0 = b.P0;
                    pt1 = b.P1;
                    if (mmt.Is3D)
                    {
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                        Sketch.Sys.PointD i = _centerPoly.GetCenterPoint() - b.GetMidPoint();
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(i, false, true, false));
                    }

                    break;
                case MSR_TYPE.MSR_ELEV_SIDE3:
                    b = _centerPoly.GetSide(3);
                    pt0 = b.P0;
                    pt1 = b.P1;
                    if (mmt.Is3D)
                    {
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                        Sketch.Sys.PointD j = _centerPoly.GetCenterPoint() - b.GetMidPoint();
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(j, false, true, false));
                    }

                    break;
                // The four WALL cases differ only in index. 3D takes Get3DMeasurementPoints plus
                // the half-thickness normal offset. 2D takes GetElevationMeasurementPoints and
                // sets bit 131072 in c.
                case MSR_TYPE.MSR_ELEV_WALL0:
                    if (mmt.Is3D)
                    {
                        Get3DMeasurementPoints(0, out pt0, out pt1);
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                    }
                    else
                    {
                        GetElevationMeasurementPoints(0, out pt0, out pt1);
                        Sketch.Interface.Extras.SktMath.SetFlag(ref c, 131072);
                    }

                    break;
                case MSR_TYPE.MSR_ELEV_WALL1:
                    if (mmt.Is3D)
                    {
                        Get3DMeasurementPoints(1, out pt0, out pt1);
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                    }
                    else
                    {
                        GetElevationMeasurementPoints(1, out pt0, out pt1);
                        Sketch.Interface.Extras.SktMath.SetFlag(ref c, 131072);
                    }

                    break;
                case MSR_TYPE.MSR_ELEV_WALL2:
                    if (mmt.Is3D)
                    {
                        Get3DMeasurementPoints(2, out pt0, out pt1);
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                    }
                    else
                    {
                        GetElevationMeasurementPoints(2, out pt0, out pt1);
                        Sketch.Interface.Extras.SktMath.SetFlag(ref c, 131072);
                    }

                    break;
                case MSR_TYPE.MSR_ELEV_WALL3:
                    if (mmt.Is3D)
                    {
                        Get3DMeasurementPoints(3, out pt0, out pt1);
                        mmt.Container3D.Add(new LMC_OffsetAlongVec(d, HelperThickness(helper.pWall) * 0.5, true, true));
                    }
                    else
                    {
                        GetElevationMeasurementPoints(3, out pt0, out pt1);
                        Sketch.Interface.Extras.SktMath.SetFlag(ref c, 131072);
                    }

                    break;
                default:
                    // Unknown IDs leave before SetDisplayFlags, so mmt keeps its old display flags
                    // but already carries the new height offsets.
                    return false;
            }

            // helper.side is nonzero only after the three S1 cases, which therefore are the only
            // ones that also carry bit 16.
            if (helper.side != 0)
            {
                Sketch.Interface.Extras.SktMath.SetFlag(ref c, 16);
            }

            mmt.SetDisplayFlags(c);
            return true;
        }

        /// <summary>
        /// Openings hide and outline with the rooms flags, and this always returns true.
        /// </summary>
        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
        {
            hide = SelectiveViewFlags.ROOMS_HIDE;
            outline = SelectiveViewFlags.ROOMS_OUTLINE;
            return true;
        }

        /// <summary>
        /// The opening type is captured before SetDefaultTypeAndStyle runs, so the branch below
        /// follows the type the opening had on entry. With limitPrefsForImport the size, placement
        /// and style stay as they are. Only the deduct-opening preferences are applied.
        /// </summary>
        public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false)
        {
            Sketch.CoreEnumerations.WOPTypeID a = OpeningType;
            if (false == limitPrefsForImport)
            {
                SetDefaultTypeAndStyle();
            }

            // Doors take width, floor distance (as base height), height, double-door, swing and
            // angle from the document preferences.
            if (a == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_DOOR)
            {
                if (false == limitPrefsForImport)
                {
                    double e = pDoc.DocPrefs.DoorWidth;
                    double g = pDoc.DocPrefs.DoorDistanceFromFloor;
                    double j = pDoc.DocPrefs.DoorHeight;
                    bool k = pDoc.DocPrefs.DoorDouble;
                    bool l = pDoc.DocPrefs.DoorLeftHandSwing;
                    int m = pDoc.DocPrefs.DoorAngle;
                    SetWidth(e);
                    SetBaseHeight(g, true);
                    SetHeight(j);
                    DoubleDoor = k;
                    // A left-hand-swing preference means counter-clockwise rotation; false gives
                    // SetDoorRotatesCW(true).
                    SetDoorRotatesCW(false == l);
                    DoorAngle = (Sketch.Interface.DoorAngleID)m;
                }

                // DeductOpening is the inverse of the ignore preference and is applied even on
                // import.
                DeductOpening = !pDoc.DocPrefs.DoorIgnoreOpening;
                double n = pDoc.DocPrefs.DoorDeductOpening;
                DeductOpeningArea = n;
            }
            else if (a == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_WINDOW)
            {
                if (false == limitPrefsForImport)
                {
                    double b = pDoc.DocPrefs.WindowWidth;
                    double c = pDoc.DocPrefs.WindowDistanceFromFloor;
                    double d = pDoc.DocPrefs.WindowHeight;
                    bool e = pDoc.DocPrefs.WindowDisplayGrid;
                    SetWidth(b);
                    SetHeight(d);
                    WindowGrid = e;
                    Dimensioned pOwner = GetOwner();
                    // The window's floor distance is set through a BaseHeight property only when
                    // the owner is missing or is not a roof wall; a roof-wall window keeps its
                    // base height. The update type g is passed in as NONE and not read afterwards.
                    if ((pOwner == null) || !pOwner.IsA(TypeID.RoofWall))
                    {
                        Property f = new Property(PropID.BaseHeight, GetIsMetric())
                        {
                            Value = (object)c 
                        };
                        Sketch.Sys.UpdateType g = Sketch.Sys.UpdateType.NONE; 
                        SetProperty(f, ref g, null);
                    }

                    // Both flips are applied whenever a window takes its defaults, after its size
                    // and base height are set.
                    FlipHorizontal();
                    FlipVertical();
                }

                DeductOpening = !pDoc.DocPrefs.WindowIgnoreOpening;
                DeductOpeningArea = pDoc.DocPrefs.WindowDeductOpening;
            }
            else if (a == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_STANDARD)
            {
                // A standard opening uses the missing-wall preferences; SetDefaultHeights runs
                // only outside import. Any other opening type changes nothing here beyond
                // SetDefaultTypeAndStyle.
                DeductOpening = !pDoc.DocPrefs.MissingWallIgnoreOpening;
                DeductOpeningArea = pDoc.DocPrefs.MissingWallDeductOpening;
                if (false == limitPrefsForImport)
                {
                    SetDefaultHeights();
                }
            }
        }

        /// <summary>
        /// With a source, its center polygon, base height, base elevation and wall arc are copied
        /// first, so the transform is applied to the source's geometry rather than this opening's.
        /// pSource must be a WallOpening for the cast.
        /// </summary>
        public override void Transform(Sketch.Sys.Transform transform, Base pSource)
        {
            ClearRenderList();
            if (null != pSource)
            {
                WallOpening source = (WallOpening)pSource;
                _centerPoly.Set(source._centerPoly);
                _baseHeight = source._baseHeight;
                _baseElevationInSU = source._baseElevationInSU;
                System.Nullable<Sketch.Sys.Arc> wallArc = source._wallArc;
                if (!wallArc.HasValue)
                {
                    _wallArc = default(System.Nullable<Sketch.Sys.Arc>);
                }
                else
                {
                    _wallArc = new System.Nullable<Sketch.Sys.Arc>(wallArc.Value);
                }
            }

            _centerPoly.Transform(transform);
            if (_wallArc.HasValue)
            {
                // The arc is not transformed; it is rebuilt from the owner wall, and only when one
                // was already present.
                _wallArc = new System.Nullable<Sketch.Sys.Arc>(HelperGetArcInfo(GetOwner()));
            }

            // A reflecting transform toggles bit 32 of _flags. Applying two reflections restores
            // the bit.
            if (transform.DoesReflect())
            {
                Sketch.Interface.Extras.SktMath.ToggleFlag(ref _flags, 32);
            }
        }
        /// <summary>
        /// Returns 1 for a hit and 0 otherwise.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, Sketch.Sys.PointD pt, SelectionRecord record = null)
        {
            if (!CanSelect(dp))
            {
                return 0;
            }

            int a = 0;
            if (dp.view.Type != View.ViewType.Elevation)
            {
                Dimensioned b = GetOwner();
                // In a plan view an opening on a roof wall is never hit; other non-elevation views
                // go on to the tests below.
                if ((dp.view.Type == View.ViewType.Plan) && b.IsA(TypeID.RoofWall))
                {
                    return 0;
                }

                // Doors other than louvered, bifold and sliding are hit-tested against the XY
                // extent of the door bounding cube. Other doors and all other openings test only
                // side 0 of _centerPoly.
                if (OpeningType == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_DOOR && DoorType != Sketch.Interface.DoorTypeID.LOUVERED && DoorType != Sketch.Interface.DoorTypeID.SKT_DT_BIFOLD && DoorType != Sketch.Interface.DoorTypeID.SKT_DT_SLIDING)
                {
                    a = GetDoorBoundingCube().IsPtInsideXY(pt) ? 1 : 0;
                }
                else
                {
                    Sketch.Sys.LineSeg c = _centerPoly.GetSide(0);
                    a = IsSelected(dp, pt, c, record) ? 1 : 0;
                }
            }
            else
            {
                // In elevation, a hit on any side wins first; failing that, a point inside the
                // polygon also counts.
                for (int d = 0; d < _centerPoly.Count; d++)
                {
                    Sketch.Sys.LineSeg pts = _centerPoly.GetSide(d);
                    if (IsSelected(dp, pt, pts, record))
                    {
                        a = 1;
                        break;
                    }
                }

                if (a == 0)
                {
                    a = (_centerPoly.IsPtInside(pt) ? 1 : 0);
                }
            }

            return a;
        }
        /// <summary>
        /// Rectangle selection only checks overlap with _centerPoly; unlike point selection, it has
        /// no door or roof-wall special cases.
        /// </summary>
        public override int PlanSelect(DisplayParams dp, Sketch.Sys.Rect rect)
        {
            if (!CanSelect(dp))
            {
                return 0;
            }

            if (!rect.Overlap(_centerPoly))
            {
                return 0;
            }

            return 1;
        }
        public override bool CanSelect(DisplayParams dp)
        {
            SelectiveViewMode pVal = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
            // Not selectable in an elevation view unless the owner wall is viewed in elevation,
            // nor when display flag 4 is on, nor when the selective mode is hide or outline.
            if ((!HelperViewedInElevation(GetOwner()) && dp.view.Type == View.ViewType.Elevation) || dp.view.IsDisplayFlagOn(4) || pVal == SelectiveViewMode.HIDE || pVal == SelectiveViewMode.OUTLINE)
            {
                return false;
            }

            if (dp.view.IsExtDisplayFlagOn(1048576) == true)
                return false;

            return true;
        }
        /// <summary>
        /// The base test runs first, so intersectPt and t come from it even when this returns 0
        /// below.
        /// </summary>
        public override int CameraSelect(DisplayParams dp, Sketch.Sys.PointD nearPt, Sketch.Sys.PointD farPt, out Sketch.Sys.PointD intersectPt, out double t)
        {
            int a = base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
            Dimensioned b = GetOwner();
            SelectiveViewMode c = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
            // A null or missing owner wall, or a hidden or outlined opening, is never hit,
            // whatever the base test found.
            if (b == null || HelperIsMissing(b) || c == SelectiveViewMode.HIDE || c == SelectiveViewMode.OUTLINE)
            {
                return 0;
            }

            // Fallback when the base test misses: the center polygon is put into a temporary
            // render list and the ray is tested against it.
            if (a == 0)
            {
                Sketch.Sys.RenderList d = new Sketch.Sys.RenderList();
                d.Polygon(_centerPoly, 0);
                d.SetWasRendered(true);
                a = (d.RayIntersects(nearPt, farPt, out intersectPt, out t) ? 1 : 0);
            }

            return a;
        }
        /// <summary>
        /// A flag set on the view wins. Otherwise the owner wall decides, and a null or missing
        /// owner gives false.
        /// </summary>
        public override bool IsSelectiveViewFlagOn(uint flag, View view)
        {
            if (view != null && view.IsSelectiveViewFlagOn(flag))
            {
                return true;
            }

            Dimensioned a = GetOwner();
            if (a == null || HelperIsMissing(a))
            {
                return false;
            }

            return a.IsSelectiveViewFlagOn(flag, view);
        }
        /// <summary>
        /// Returns false with no handles when extended display flag 1048576 is on. The handle IDs
        /// added must match the cases in GetEditHandlePt.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            if (dp.view.IsExtDisplayFlagOn(1048576) == true)
                return false;

            Sketch.Sys.PointD a;
            // Plan-like views get three handles: the base-line ends 1 and 2, and the midpoint 0,
            // which carries the extra true argument.
            if ((dp.view.Type != View.ViewType.Elevation) && (dp.view.Type != View.ViewType.Camera) && (dp.view.Type != View.ViewType.Elevation3D))
            {
                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 1, out a);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 1, a));
                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 2, out a);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 2, a));
                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, out a);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, a, true));
            }
            else
            {
                Dimensioned pOwner = GetOwner();
                // Elevation, camera and 3D elevation views need a present owner wall; without one,
                // no handles are added and false is returned.
                if ((pOwner == null) || HelperIsMissing(pOwner))
                {
                    return false;
                }

                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 3, out a);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 3, a));
                // Handle 5, the midpoint of polygon side 2, is left out for an opening that goes
                // to the top of the wall.
                if (!GoesToTopOfWall)
                {
                    GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 5, out a);
                    ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 5, a));
                }

                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 4, out a);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 4, a));
                GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 6, out a);
                ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 6, a));
                // The center handle 7 is added only in a plain elevation view.
                if ((dp.view.Type != View.ViewType.Camera) && (dp.view.Type != View.ViewType.Elevation3D))
                {
                    GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 7, out a);
                    ehInfos.Add(new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 7, a, true));
                }
            }

            return true;
        }

        /// <summary>
        /// Both base-line end points are computed on every call, even for IDs that do not use them.
        /// An unknown ID yields Origin and still returns true.
        /// </summary>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehTypeID, int ehID, out Sketch.Sys.PointD pt)
        {
            Sketch.Sys.PointD a = GetBaseLineEndPoint(0);
            Sketch.Sys.PointD b = GetBaseLineEndPoint(1);
            switch (ehID)
            {
                case 1:
                    pt = a;
                    break;
                case 2:
                    pt = b;
                    break;
                case 0:
                    pt = GetMidPoint();
                    break;
                case 7:
                    pt = CalcOpeningCenter();
                    break;
                case 3:
                    pt = (_centerPoly.GetSideMidPoint(0));
                    break;
                case 4:
                    pt = (_centerPoly.GetSideMidPoint(1));
                    break;
                case 5:
                    pt = (_centerPoly.GetSideMidPoint(2));
                    break;
                case 6:
                    pt = (_centerPoly.GetSideMidPoint(3));
                    break;
                default:
                    pt = Sketch.Sys.PointD.Origin;
                    break;
            }

            return true;
        }

        protected override bool CopyFrom(Base srcObj, Fixup<Sketch.CoreEnumerations.SktID> fixup, Sketch.Sys.SktIDPath pPath)
        {
            // The base copy runs before the type check, so a non-WallOpening source may already
            // have had base state copied when false is returned.
            if (!base.CopyFrom(srcObj, fixup, pPath))
            {
                return false;
            }

            if (!srcObj.IsA(TypeID.WallOpening))
            {
                return false;
            }

            WallOpening src = (WallOpening)srcObj;
            _centerPoly.Set(src._centerPoly);
            _customPoly = null;
            // The custom polygon is rebuilt with new Polygon(src._customPoly) so it is not shared
            // with the source; it stays null when the source has none.
            if (!object.ReferenceEquals(null, src._customPoly))
            {
                _customPoly = new Sketch.Sys.Polygon(src._customPoly);
            }

            _doubleDoorManuallySet = src._doubleDoorManuallySet;
            _baseHeight = src._baseHeight;
            _baseElevationInSU = src._baseElevationInSU;
            _flags = src._flags;
            _openingType = src._openingType;
            _shape = src._shape;
            _windowInfo = src._windowInfo;
            _doorInfo = src._doorInfo;
            _color = src._color;
            _textureID = src._textureID;
            System.Nullable<Sketch.Sys.Arc> wallArc = src._wallArc;
            _sideAHeight = src._sideAHeight;
            _sideBHeight = src._sideBHeight;
            // The wall arc is carried over as present or absent exactly as on the source.
            if (!wallArc.HasValue)
            {
                _wallArc = default(System.Nullable<Sketch.Sys.Arc>);
            }
            else
            {
                _wallArc = new System.Nullable<Sketch.Sys.Arc>(wallArc.Value);
            }

            _renderMaterialOpening = src._renderMaterialOpening;
            _renderMaterialTrimExterior = src._renderMaterialTrimExterior;
            _renderMaterialTrimInterior = src._renderMaterialTrimInterior;
            _lastValidPt0 = src._lastValidPt0;
            _lastValidPt1 = src._lastValidPt1;
            _lastWall = src._lastWall;
            DeductOpeningArea = src.DeductOpeningArea;
            OpeningPos = src.OpeningPos;
            _markedReplace = src._markedReplace;
            _userMarkedReplace = src._userMarkedReplace;
            _isContainmentBarrier = src._isContainmentBarrier;
            // The render list is cleared last, after all geometry fields have been replaced.
            ClearRenderList();
            return true;
        }

        public override bool Read(InStream stream)
        {
            // The render list is cleared and default type and style are applied before any field
            // is read, so tags absent from the stream leave those defaults in place.
            ClearRenderList();
            SetDefaultTypeAndStyle();
            if (!base.Read(stream))
            {
                return false;
            }

            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_POLYGON, (Sketch.Sys.GeomD)_centerPoly);
            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_BASE_HEIGHT, ref _baseHeight);
            // Base elevation comes from the polygon's lowest corner. When Lo.Z is zero but Lo.Y is
            // not, Y is used; otherwise Z is. For example, Lo (x, 30, 0) gives 30, and Lo (x, 30,
            // 12) gives 12.
            Sketch.Sys.BoundingCube a = _centerPoly.GetBoundingCube();
            if (Sketch.Interface.Extras.SktMathExt.EQ0(a.Lo.Z) && !Sketch.Interface.Extras.SktMathExt.EQ0(a.Lo.Y))
            {
                _baseElevationInSU = a.Lo.Y;
            }
            else
            {
                _baseElevationInSU = a.Lo.Z;
            }

            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_FLAGS, ref _flags);
            // b is loaded with the current value before each enum ReadField, and the result is
            // cast back.
            int b = (int)_openingType;
            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_TYPE, ref b);
            _openingType = (Sketch.CoreEnumerations.WOPTypeID)b;
            Sketch.Sys.PointD c = Sketch.Sys.PointD.Origin;
            // The arc is built only when the center tag is read. Its start and end fall back to
            // Origin, and without the center tag _wallArc is not touched here.
            if (stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WO_ARC_CENTER, ref c))
            {
                Sketch.Sys.PointD d = Sketch.Sys.PointD.Origin;
                Sketch.Sys.PointD e = Sketch.Sys.PointD.Origin;
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WO_ARC_START, ref d);
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WO_ARC_END, ref e);
                _wallArc = new System.Nullable<Sketch.Sys.Arc>(new Sketch.Sys.Arc(c, d, e));
            }

            int f = 0;
            b = (int)_shape;
            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_SHAPE, ref b);
            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_NEW_SHAPE, ref f);
            // A nonzero NEW_SHAPE overrides SHAPE. For example, f = 0 with b = 3 gives shape 3,
            // while f = 5 gives shape 5 whatever b holds.
            if (f == 0)
            {
                _shape = (Sketch.Interface.WOPShapeID)b;
            }
            else
            {
                _shape = (Sketch.Interface.WOPShapeID)f;
            }

            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_COLOR, ref _color);
            stream.ReadBool(Sketch.Sys.SketchTag.ATTR_SKT_FN_DOUBLE_DOOR_MANUALLY_SET, ref _doubleDoorManuallySet);
            b = (int)OpeningPos;
            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_OPENING_POS, ref b);
            OpeningPos = (Sketch.Sys.WOPPosID)b;
            // The deduct area is read for every opening type except the cast value -1.
            if ((int)_openingType != -1)
            {
                double d2 = DeductOpeningArea;
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_DEF_DEDUCTOPENINGAREA, ref d2);
                DeductOpeningArea = d2;
            }

            // A version below 121 has its color converted from BGR to ARGB after it is read.
            if (Version < 121)
            {
                _color = Sketch.Sys.DrawProps.BgrToArgb(_color);
            }

            stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref _textureID);
            _renderMaterialOpening = SktMaterialInfo.Read(stream, Sketch.Sys.SketchTag.ATTR_SKT_RENDER_MTL_OPENING);
            _renderMaterialTrimExterior = SktMaterialInfo.Read(stream, Sketch.Sys.SketchTag.ATTR_SKT_RENDER_MTL_TRIM_EXTERIOR);
            _renderMaterialTrimInterior = SktMaterialInfo.Read(stream, Sketch.Sys.SketchTag.ATTR_SKT_RENDER_MTL_TRIM_INTERIOR);
            // Door type, style and angle are read only for doors; window type only for windows;
            // the side A and B heights for windows and standard openings.
            if (_openingType == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_DOOR)
            {
                b = (int)_doorInfo.type;
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_DOOR_TYPE, ref b);
                _doorInfo.type = (Sketch.Interface.DoorTypeID)b;
                b = (int)_doorInfo.style;
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_DOOR_STYLE, ref b);
                _doorInfo.style = (Sketch.Interface.DoorStyleID)b; 
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_DOOR_ANGLE, ref _doorInfo.angle);
            }

            if (_openingType == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_WINDOW)
            {
                b = (int)_windowInfo.type;
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WINDOW_TYPE, ref b);
                _windowInfo.type = (Sketch.Interface.WindowStyleID)b;
            }

            if (_openingType == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_WINDOW || _openingType == Sketch.CoreEnumerations.WOPTypeID.SKT_WOP_STANDARD)
            {
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WINDOW_AHEIGHT, ref _sideAHeight);
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WINDOW_BHEIGHT, ref _sideBHeight);
            }

            // _customPoly is reset on every Read and recreated only for the custom shape, so a
            // non-custom opening ends with null.
            _customPoly = null;
            if (_shape == Sketch.Interface.WOPShapeID.SKT_WSH_CUSTOM)
            {
                _customPoly = new Sketch.Sys.Polygon();
                stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_WO_CUSTOM_POLYGON, (Sketch.Sys.GeomD)_customPoly);
            }

            stream.ReadBool(Sketch.Sys.SketchTag.ATTR_SKT_FN_WIRE_FACE_MARKED_REPLACE, ref _markedReplace);
            stream.ReadBool(Sketch.Sys.SketchTag.ATTR_SKT_FN_WIRE_FACE_USER_MARKED_REPLACE, ref _userMarkedReplace);
            stream.ReadBool(Sketch.Sys.SketchTag.ATTR_SKT_FN_IS_CONTAINMENT_BARRIER, ref _isContainmentBarrier);
            return true;
        }
    }
}
