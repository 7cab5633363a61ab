using System;
using System.Text;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using System.Linq;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data.Res;

namespace Sketch.Busi
{
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
    {
        #region Public - get ui string versions of enum vals
        public string GetDoorStyleUIName(DoorStyleID style)
        {
            // Any style not listed maps to an empty string, not to a fallback name.
            return style switch
            {
                DoorStyleID.SKT_DS_FLAT => RC.GetStr("SKT_DS_FLAT"),
                DoorStyleID.SKT_DS_PANEL => RC.GetStr("SKT_DS_PANEL"),
                DoorStyleID.SKT_DS_FRENCH => RC.GetStr("SKT_DS_FRENCH"),
                DoorStyleID.SKT_DS_LOUVER => RC.GetStr("SKT_DS_LOUVER"),
                DoorStyleID.SKT_DS_HALF_LOUVER => RC.GetStr("SKT_DS_HALF_LOUVER"),
                _ => "",
            };
        }
        public string GetWindowTypeUIName(WindowStyleID type)
        {
            return type switch
            {
                WindowStyleID.SKT_WT_FIXED => RC.GetStr("SKT_WT_FIXED"),
                WindowStyleID.SKT_WT_HUNG => RC.GetStr("SKT_WT_HUNG"),
                WindowStyleID.SKT_WT_HORIZ_SLIDING => RC.GetStr("SKT_WT_HORIZ_SLIDING"),
                WindowStyleID.SKT_WT_CASEMENT => RC.GetStr("SKT_WT_CASEMENT"),
                _ => "",
            };
        }
        public string GetShapeUIName(WOPShapeID shape)
        {
            return shape switch
            {
                WOPShapeID.SKT_WSH_RECT => RC.GetStr("SKT_WSH_RECT"),
                WOPShapeID.SKT_WSH_FLAT_ARCH => RC.GetStr("SKT_WSH_FLAT_ARCH"),
                WOPShapeID.SKT_WSH_ROUND_ARCH => RC.GetStr("SKT_WSH_ROUND_ARCH"),
                WOPShapeID.SKT_WSH_ROUND => RC.GetStr("SKT_WSH_ROUND"),
                WOPShapeID.SKT_WSH_OCTAGON => RC.GetStr("SKT_WSH_OCTAGON"),
                WOPShapeID.SKT_WSH_TRAPEZOID => RC.GetStr("SKT_WSH_TRAPEZOID"),
                WOPShapeID.SKT_WSH_TRIANGLE => RC.GetStr("SKT_WSH_TRIANGLE"),
                WOPShapeID.SKT_WSH_CUSTOM => RC.GetStr("SKT_WSH_CUSTOM"),
                _ => "",
            };
        }
        public static string GetOpeningTypeUIName(WOPTypeID type)
        {
            return type switch
            {
                WOPTypeID.SKT_WOP_STANDARD => RC.GetStr("SKT_WOP_STANDARD"),
                WOPTypeID.SKT_WOP_DOOR => RC.GetStr("SKETCH_DOOR"),
                WOPTypeID.SKT_WOP_WINDOW => RC.GetStr("SKETCH_WINDOW"),
                _ => "",
            };
        }
        #endregion

        // helper function to generate a string describing the opening - used to improve performance on the missing list box
        public static string GeneratbrimeRelOpeningString(MissingWallElement mw)
        {
            // The label uses the interface's string table, not RC as in GetOpeningTypeUIName.
            // Unknown types give an empty base string.
            WOPTypeID type = (WOPTypeID)mw.Type;
            string openingString = type switch
            {
                WOPTypeID.SKT_WOP_STANDARD => Interface.SktRC.GetString("SKT_WOP_STANDARD"),
                WOPTypeID.SKT_WOP_DOOR => Interface.SktRC.GetString("SKETCH_DOOR"),
                WOPTypeID.SKT_WOP_WINDOW => Interface.SktRC.GetString("SKETCH_WINDOW"),
                _ => "",
            };

            // Doors get no floor or ceiling suffix at all. Windows add one only if they reach the
            // floor or ceiling. Plain openings that reach both get none; otherwise they name
            // floor, ceiling or neither.
            if (type != WOPTypeID.SKT_WOP_DOOR)
            {
                if (type == WOPTypeID.SKT_WOP_WINDOW)
                {
                    if (mw.OpensToCeil && mw.OpensToFloor)
                    {
                        openingString += " - " + RS.SKPROPDEF_GOES_TO_BOTH_FLOOR_CEIL;
                    }
                    else if (mw.OpensToFloor)
                    {
                        openingString += " - " + RS.SKPROPDEF_GOES_TO_FLOOR;
                    }
                    else if (mw.OpensToCeil)
                    {
                        openingString += " - " + RS.SKPROPDEF_GOES_TO_CEILING;
                    }
                }
                else if (!mw.OpensToCeil || !mw.OpensToFloor)
                {
                    if (mw.OpensToFloor)
                    {
                        openingString += " - " + RS.SKPROPDEF_GOES_TO_FLOOR;
                    }
                    else if (mw.OpensToCeil)
                    {
                        openingString += " - " + RS.SKPROPDEF_GOES_TO_CEILING;
                    }
                    else
                    {
                        openingString += " - " + RS.SKPROPDEF_GOES_TO_NEITHER;
                    }
                }
            }
            return openingString;
        }


        #region Initialization

        // Initialize opening based on type, starting T value, and ending T value - T is CBM based. 
        // if the relative T coords are negative we should use the def height and width - this happens when we lock the base height
        // or modify the height/width from the properties dialog - we don't move the end points at all
        // see WOB::MoveOpeningEnd() for that
        public bool Initialize(WOPTypeID type, double startT, double endT)
        {
            Dimensioned owner = GetOwner();

            ClearRenderList();

            if (_openingType != type)
            {
                OpeningType = type;
            }
            // A negative start T means the width comes from defaults and the current end points
            // are left as they are.
            if (SktMathExt.LT0(startT))
            {
                SetDefaultWidth();
            }
            else
            {
                // All four corners are collapsed onto the owner's first end point before the ends
                // are moved. Width and end moves then start from a known degenerate shape.
                PointD pt = HelperGetBaseLineEndPoint(owner, 0);
                _centerPoly.SetAsQuad(pt, pt, pt, pt);
                if (SktMathExt.EQ(startT, endT))
                {
                    // The wall is shorter than the default width for this type, so the opening is
                    // centred at T = 0.5 instead of at the requested point.
                    if ((_openingType == WOPTypeID.SKT_WOP_WINDOW && HelperGetLength(owner) < DimDefs.DefaultWindowWidth) ||
                        (_openingType == WOPTypeID.SKT_WOP_DOOR && HelperGetLength(owner) < DimDefs.DefaultDoorWidth))
                    {
                        SetDefaultWidth();
                        MoveCenterPoint(.5);
                    }
                    else
                    {
                        SetDefaultWidth();
                        // Equal start and end T means a single click point. The default-width
                        // opening is centred there and checked afterwards.
                        double center_t = (startT + endT) / 2;
                        MoveCenterPoint(center_t);
                        if (!IsValid)
                        {
                            double tot_len = HelperGetLength(owner);
                            //figure out the thickness
                            double thickness = 0.0f;
                            if (owner.IsA(TypeID.WallBase))
                            {
                                thickness = ((WallBase)owner).Thickness;
                            }
                            //move the center based on where we are 
                            if (SktMath.DoubleGT(center_t, .5))
                                center_t = (tot_len - (.5 * Width + DimDefs.MinDistOpeningFromWall + thickness * .5)) / tot_len;
                            else
                                center_t = (.5 * Width + DimDefs.MinDistOpeningFromWall + thickness * .5) / tot_len;
                            MoveCenterPoint(center_t);
                            ValidatePosition(); //this is called in MOC - need to call it here. 
                            if (!IsValid)
                            {
                                // The last fallback is the wall's midpoint. IsValid may still be
                                // false, and that is returned.
                                MoveCenterPoint(.5);
                                ValidatePosition();
                            }
                        }
                    }
                }
                else
                {
                    MoveEndPoint(0, startT, false, false, false);
                    MoveEndPoint(1, endT, false, false, false);
                    // On a missing wall the opening is forced to a plain opening, whatever type
                    // was asked for.
                    if (HelperIsMissing(owner))
                    {
                        OpeningType = WOPTypeID.SKT_WOP_STANDARD;
                    }
                }
            }
            SetDefaultHeights();
            SetDefaultTypeAndStyle();
            // The calc-dim flag follows the requested type, not the possibly overridden
            // OpeningType.
            SetCalcDimVars(type == WOPTypeID.SKT_WOP_STANDARD);
            return IsValid;
        }

        //InitializeOpeningFromScope - used for re-measuring holes in sketch - will resize openings based instead of changing scope based on new opening dimensions
        //if we want to resize scope openings, use the usual CalcOpeningConstraints function in ScopeBase
        public bool InitializeOpeningFromScope(WOPTypeID type, double startT, double endT)
        {
            Dimensioned owner = GetOwner();

            ClearRenderList();

            if (_openingType != type)
            {
                OpeningType = type;
            }
            
            PointD pt = HelperGetBaseLineEndPoint(owner, 0);
            _centerPoly.SetAsQuad(pt, pt, pt, pt);


            // Here the ends are placed by the between-surfaces T, with no clamp to [0,1], unlike
            // MoveEndPoint.
            MoveEndPointBetweenSurfaces(0, startT, false, false);
            MoveEndPointBetweenSurfaces(1, endT, false, false);
            if (HelperIsMissing(owner))
            {
                OpeningType = WOPTypeID.SKT_WOP_STANDARD;
            }

            SetDefaultHeights();
            SetDefaultTypeAndStyle();
            SetCalcDimVars(type == WOPTypeID.SKT_WOP_STANDARD);
            return IsValid;
        }


        // exists for the purpose of calling the required setters when changing opening when
        // our wall changes - used when dissolving walls with holes - make sure to keep up to date
        // with other functions that move the opening around in those cases.
        public void WallChanged()
        {
            ClearRenderList();
            Dimensioned owner = GetOwner();
            if (owner != null)
            {
                // Both ends are detached from wall vertices first. Attachment is recomputed
                // against the new wall rather than carried over.
                SetEndAttachedToVertex(owner, 0, false );
                SetEndAttachedToVertex(owner, 1, false);
            }
            // A gate always takes the full height of its new wall.
            if (IsGate && owner != null) Height = HelperWallHeight(owner);
            //depends on owner in any case
            WallMoved(true);
        }

        // Move center point so that the center lies on the desired T value - this DOESN'T verify
        // that the opening is valid in the new position - this should be done after this function is called
        public void MoveCenterPoint(double newT)
        {
            Dimensioned owner = GetOwner();

            ClearRenderList();

            PointD pt0 = GetBaseLineEndPoint(0);
            PointD pt1 = GetBaseLineEndPoint(1);
            PointD baseLinePoint;

            // On straight walls both ends shift by the same vector, so the width is kept exactly.
            if (_wallArc == null)
            {
                PointD midPt = PointD.GetMidPoint(pt0, pt1);
                PointD displacement = HelperGetBaseLinePoint(owner, newT) - midPt;
                pt0 += displacement;
                pt1 += displacement;
            }
            else
            {
                // On arced walls both ends rotate by the same angle about the arc centre. This
                // keeps the arc length of the opening, where a straight translation would pull the
                // ends off the arc.
                Arc ThisArc = _wallArc.Value;
                //a bit of voodoo to work around floating point issues
                Arc OpeningArc = ThisArc.GetArcSplitOnPoints(pt0, pt1);
                //Get the start and end angle and the center angle
                double StartAngle = OpeningArc.StartAngle;
                double EndAngle = OpeningArc.EndAngle;
                double centerAngle = OpeningArc.GetAngleFromCenterAndStart(OpeningArc.GetCenterPointOnArc());
                //displacement angle
                baseLinePoint = HelperGetBaseLinePoint(owner, newT);
                double DisplAngle = ThisArc.GetAngleFromCenterAndStart(baseLinePoint);
                //New Angles
                pt0 = ThisArc.GetPoint(Angle.ToTurnDegrees(StartAngle + (DisplAngle - centerAngle)));
                pt1 = ThisArc.GetPoint(Angle.ToTurnDegrees(EndAngle + (DisplAngle - centerAngle)));
            }

            UpdatePosition(pt0, pt1, true, true, _wallArc);
        }

        // Move center point based on elevation click - looks cool, also adjusts position similar to the sketch behaviour
        public void DoElevationCenterMove(PointD pt)
        {
            PointD centerPt = CalcOpeningCenter();
            // The polygon is translated by the full centre-to-click vector, so its centre lands on
            // the clicked point. Nothing is validated or re-clamped afterwards.
            PointD ptToMove = PointD.ScaledVector(centerPt, pt, centerPt.Distance2D(pt));
            _centerPoly.Translate(ptToMove);
        }

        /// <summary>
        /// Moves one side of the center polygon to the dragged point, the other sides staying. The
        /// polygon runs P0, P1 along the base line, then up, so side 0 is the bottom, side 1 the
        /// edge at end 1, side 2 the top and side 3 the edge at end 0. Assumed, as no version holds
        /// it: bottom and top move on the height axis (Y when the owner is viewed in elevation,
        /// else Z, as in SetHeight), and the base height is then read back from the polygon; the
        /// edges move their end along the wall as MoveEndPoint does. is3D is not needed for this.
        /// </summary>
        public void MoveSide(int side, PointD pt, bool is3D)
        {
            Dimensioned owner = GetOwner();
            if (_centerPoly.Count < 4)
                return;

            ClearRenderList();
            if (side == 1 || side == 3)
            {
                double t;
                if (owner != null && HelperIsArcedWall(owner))
                {
                    t = HelperGetArcInfo(owner).SnapT(pt);
                }
                else
                {
                    LineSeg baseLine = new LineSeg(HelperGetBaseLineEndPoint(owner, 0), HelperGetBaseLineEndPoint(owner, 1));
                    t = baseLine.SnapTXY(pt);
                }
                MoveEndPoint(side == 1 ? 1 : 0, t, true, true, false);
                return;
            }

            bool upIsY = owner != null && HelperViewedInElevation(owner);
            double up = upIsY ? pt.Y : pt.Z;
            int first = side == 0 ? 0 : 2;
            for (int i = first; i < first + 2; i++)
            {
                PointD p = _centerPoly.GetPoint(i);
                _centerPoly.SetPoint(i, upIsY ? new PointD(p.X, up, p.Z) : p.SetZ(up));
            }
            if (side == 0)
                UpdateBaseHeight();
            if (owner != null)
                owner.Dirty = true;
            UpdateFlag |= UpdateType.All;
        }

        // snaps to the center point of the opening's polygon
        public PointD CalcOpeningCenter()
        {
            return _centerPoly.GetCenterPoint();
        }

        // Moves end point to a particular T value relative to the total length of the baseline of the owner, unless bAllowOutOfBoundsT
        // is overridden - dim will also be updated to reflect these changes. 
        // Sets to the edges of the wall is values out of 0,1 are passed
        public void MoveEndPoint(int end, double newT, bool validate, bool isSnap, bool bAllowOutOfBoundsT)
        {
            // Outside [0,1] the T is clamped to the wall ends unless bAllowOutOfBoundsT is set.
            if (!bAllowOutOfBoundsT && newT < 0) newT = 0;
            else if (!bAllowOutOfBoundsT && newT > 1) newT = 1;

            ClearRenderList();

            Dimensioned owner = GetOwner();
            PointD[] pt = new PointD[2];
            pt[0] = GetBaseLineEndPoint(0);
            pt[1] = GetBaseLineEndPoint(1);

            pt[end] = HelperGetBaseLinePoint(owner, newT);

            // Snapping is measured from the fixed end, so the opening's width becomes a whole
            // number of grid steps rather than the end landing on the grid.
            if (isSnap && DocPrefs.SnapGrid && DocPrefs.SnapGridSize > 0) //also gotta snap it to the snap grid
            {
                double step = DocPrefs.SnapGridSize;
                int fixtedEnd = end == 0 ? 1 : 0;

                // The moving end takes the fixed end's Z, so the snapped distance is measured
                // along the wall and not skewed by a height offset.
                pt[end] = pt[end].SetZ(pt[fixtedEnd].Z); //so we don't snap to any fixed offsets
                // Half a grid step is added toward the moving end before rounding down, so the net
                // effect rounds the length to the nearest step. Example: step 12, raw length 17
                // gives 23, and that rounds down to 12; raw length 19 gives 25, and that rounds
                // down to 24.
                PointD toEnd = PointD.ScaledVector(pt[fixtedEnd], pt[end], step / 2);
                pt[end] += toEnd;
                double distT = (pt[end] - pt[fixtedEnd]).Magnitude;
                //round down
                double distTSnap = distT - (distT % step);
                pt[end] = PointD.ScaledVector(pt[fixtedEnd], pt[end], distTSnap) + pt[fixtedEnd];
            }

            //Now update
            UpdatePosition(pt[0], pt[1], true, validate, _wallArc);
        }

        //Same as MoveEndPoint, but the new position is calculated differently
        public void MoveEndPointBetweenSurfaces(int end, double newT, bool validate, bool isSnap)
        {
            ClearRenderList();

            Dimensioned owner = GetOwner();
            PointD[] pt = new PointD[2];
            pt[0] = GetBaseLineEndPoint(0);
            pt[1] = GetBaseLineEndPoint(1);

            pt[end] = HelperGetBaseLinePointBetweenSurfacesOnStraightWall(owner, newT);

            if (isSnap && DocPrefs.SnapGrid && DocPrefs.SnapGridSize > 0) //also gotta snap it to the snap grid
            {
                double step = DocPrefs.SnapGridSize;
                int fixtedEnd = end == 0 ? 1 : 0;

                // The moving end takes the fixed end's Z so the snapped distance runs along the
                // wall. Half a step is then added before rounding down, so the length rounds to
                // the nearest whole grid step.
                pt[end] = pt[end].SetZ(pt[fixtedEnd].Z); //so we don't snap to any fixed offsets
                PointD toEnd = PointD.ScaledVector(pt[fixtedEnd], pt[end], step / 2);
                pt[end] += toEnd;
                double distT = (pt[end] - pt[fixtedEnd]).Magnitude;
                //round down
                double distTSnap = distT - (distT % step);
                pt[end] = PointD.ScaledVector(pt[fixtedEnd], pt[end], distTSnap) + pt[fixtedEnd];
            }

            //Now update
            UpdatePosition(pt[0], pt[1], true, validate, _wallArc);
        }

        // these are recalculated when the owner has T values already set and calls a
        // SetsCalcDimVars function like SetDim.
        public void CalcCenterMoveConstraints(out double minT, out double maxT, out double minCenterT, out double maxCenterT)
        {
            double[] MGMinT = new double[2];
            double[] MGMaxT = new double[2];
            double[] surfWidth = new double[2];
            //End constraints
            CalcEndMoveConstraints(0, out MGMinT[0], out MGMaxT[0]);
            CalcEndMoveConstraints(1, out MGMinT[1], out MGMaxT[1]);
            //indent constraints
            minT = Math.Min(MGMinT[0], MGMinT[1]);
            maxT = Math.Max(MGMaxT[0], MGMaxT[1]);

            Dimensioned whereMounted = GetOwner();
            double lineLength;
            if (!HelperIsArcedWall(whereMounted))
            {
                surfWidth[0] = GetSurfaceWidth(whereMounted, 0);
                surfWidth[1] = GetSurfaceWidth(whereMounted, 1);
                lineLength = HelperGetLength(whereMounted);
            }
            else
            {
                // arced walls
                Arc surfArc = HelperGetArcInfo(whereMounted, 0);
                PointD startPt = GetSurfaceEndPoint(whereMounted, 0, 0);
                PointD endPt = GetSurfaceEndPoint(whereMounted, 0, 1);
                Arc surfArcTemp = surfArc.GetArcSplitOnPoints(startPt, endPt);
                surfWidth[0] = surfArcTemp.Length;

                surfArc = HelperGetArcInfo(whereMounted, 1);
                startPt = GetSurfaceEndPoint(whereMounted, 1, 0);
                endPt = GetSurfaceEndPoint(whereMounted, 1, 1);
                surfArcTemp = surfArc.GetArcSplitOnPoints(startPt, endPt);
                surfWidth[1] = surfArcTemp.Length;

                //The length of the wall is the length of the opening
                surfArc = HelperGetArcInfo(whereMounted);
                lineLength = surfArc.Length;
            }
            double deltaT;
            // deltaT is zero for a zero-length wall, which avoids a division by zero.
            if (SktMathExt.EQ0(lineLength))
            {
                deltaT = 0;
            }
            else if (_openingType == WOPTypeID.SKT_WOP_STANDARD)
            {
                // Plain openings need only half the narrower surface width, while doors and
                // windows also keep the minimum gap from the wall. Example: widths 36 and 40, gap
                // 4, length 200 gives deltaT = (18 + 4) / 200 = 0.11.
                deltaT = .5 * Math.Min(surfWidth[0], surfWidth[1]) / lineLength;
            }
            else
            {
                deltaT = ((.5 * Math.Min(surfWidth[0], surfWidth[1]) + DimDefs.MinDistOpeningFromWall) / lineLength);
            }
            minCenterT = minT + deltaT;
            maxCenterT = maxT - deltaT;
        }

        //Used when moving and scaling - gets constraints to move the appropriate end
        public void CalcEndMoveConstraints(int end, out double minT, out double maxT)
        {
            Dimensioned owner = GetOwner();
            double t0, t1;
            if (!HelperIsArcedWall(owner))
            {
                LineSeg wallSeg = HelpGetWallSegmentBetweenSurfaces(owner);

                PointD pt0P0 = wallSeg.P0, pt0P1 = wallSeg.P1;

                PointD ptF0 = HelperGetBaseLineEndPoint(owner, 0), ptF1 = HelperGetBaseLineEndPoint(owner, 1);
                LineSeg fullWallSeg = new LineSeg(ptF0, ptF1);

                //HelperGetBaseLinePoint returns factory t values, not the value we need here - need t values relative to surfaces
                t0 = fullWallSeg.SnapT(pt0P0);
                t1 = fullWallSeg.SnapT(pt0P1);
            }
            else
            {
                Arc wallArc = HelperGetArcInfo(owner);
                Arc sArc0 = HelperGetArcInfo(owner, 0);
                Arc sArc1 = HelperGetArcInfo(owner, 1);
                // Calculate the intersection between the surface arc and the wall arc
                PointD pt0P0 = wallArc.SnapPoint(sArc0.StartPt);
                PointD pt0P1 = wallArc.SnapPoint(sArc0.EndPt);
                PointD ptF0 = wallArc.SnapPoint(sArc1.StartPt);
                PointD ptF1 = wallArc.SnapPoint(sArc1.EndPt);

                //HelperGetBaseLinePoint returns factory t values, not the value
                //we need here - need t values relative to surfaces
                t0 = Math.Max(wallArc.T(pt0P0), wallArc.T(ptF0));
                t1 = Math.Min(wallArc.T(pt0P1), wallArc.T(ptF1));
            }

            // minT and maxT are ordered, so callers get minT <= maxT even when the segment runs
            // backward.
            minT = Math.Min(t0, t1);
            maxT = Math.Max(t0, t1);
        }

        // Set default values for width and height based on opening type - window has additional 
        // logic that calculates the width so that 
        public void SetDefaultWidth()
        {
            Dimensioned whereMounted = GetOwner();

            switch (_openingType)
            {
                case WOPTypeID.SKT_WOP_STANDARD:
                    // A plain opening on an owner spans the whole wall, T 0 to 1. Without an owner
                    // only the width is set.
                    if (whereMounted != null)
                    {
                        MoveEndPoint(0, 0, true, false, false);
                        MoveEndPoint(1, 1, true, false, false);
                    }
                    else SetWidth(DimDefs.DefaultStandardWidth);
                    break;
                case WOPTypeID.SKT_WOP_WINDOW:
                    //We need to test here to make sure there's enough room on the wall and that 
                    // window is valid. 
                    if (whereMounted != null && HelperGetLength(whereMounted) < DimDefs.DefaultWindowWidth)
                    {
                        double thickness = 0.0f;
                        if (whereMounted.IsA(TypeID.WallBase))
                        {
                            thickness = ((WallBase)whereMounted).Thickness;
                        }
                        // On a wall shorter than the default, the width is the wall length less
                        // its thickness and the minimum gap. Example: length 30, thickness 6, gap
                        // 4 gives 20. Non-wall owners use thickness 0.
                        SetWidth(HelperGetLength(whereMounted) - thickness - DimDefs.MinDistOpeningFromWall);
                    }
                    else
                    {
                        SetWidth(DimDefs.DefaultWindowWidth);
                    }
                    break;
                case WOPTypeID.SKT_WOP_DOOR:
                    if (whereMounted != null && HelperGetLength(whereMounted) < DimDefs.DefaultDoorWidth)
                    {
                        double thickness = 0;
                        if (whereMounted.IsA(TypeID.WallBase))
                        {
                            thickness = ((WallBase)whereMounted).Thickness;
                        }
                        SetWidth(HelperGetLength(whereMounted) - thickness - DimDefs.MinDistOpeningFromWall);
                    }
                    else
                    {
                        SetWidth(DimDefs.DefaultDoorWidth);
                    }
                    break;
            }
        }

        public void SetDefaultHeights()
        {
            WOPTypeID type = _openingType;

            switch (type)
            {
                case WOPTypeID.SKT_WOP_STANDARD:
                    Dimensioned whereMounted = GetOwner();
                    // A plain opening whose two ends both sit on wall vertices sets flag 64 and
                    // keeps its current height; otherwise it gets the default opening height.
                    if (whereMounted != null &&
                        IsEndAttachedToVertex(whereMounted, 0) &&
                        IsEndAttachedToVertex(whereMounted, 1))
                    {
                        SktMath.SetFlag(ref _flags, 64u);
                    }
                    else
                    {
                        SetHeight(DimDefs.DefaultOpeningHeight);
                    }
                    SetBaseHeight(0, false);
                    break;
                case WOPTypeID.SKT_WOP_WINDOW:
                    // A window is the only type whose base height is set with true as the second
                    // argument.
                    SetBaseHeight(DimDefs.DefaultWindowBase, true);
                    SetHeight(DimDefs.DefaultWindowHeight);
                    break;
                case WOPTypeID.SKT_WOP_DOOR:
                    SetBaseHeight(0, false);
                    SetHeight(DimDefs.DefaultDoorHeight);
                    break;
            }
        }

        public void SetDefaultTypeAndStyle()
        {
            _shape = WOPShapeID.SKT_WSH_RECT;
            _color = SysCore.STDCOLOR_BEIGE;
            _textureID = 0;
            _doorInfo.type = DoorTypeID.SKT_DT_STANDARD;
            _doorInfo.style = DoorStyleID.SKT_DS_FLAT;
            _doorInfo.angle = (int)DimDefs.DefaultDoorAngle;
            // Flag 256 is cleared along with the other styles, so each re-initialisation returns
            // to default looks.
            SktMath.ClearFlag(ref _flags, 256u);
            _windowInfo.type = WindowStyleID.SKT_WT_FIXED;
        }

        //initialize from an itemdef (for instance in the item list). 
        public void InitializeFromItemDef(IItemDef2 pItemDef, string name, bool keepOriginal)
        {
            // With keepOriginal set, type, size and properties are left alone and only the name
            // and code are updated.
            if (!keepOriginal)
            {
                double defBaseHeight = 0;
                WOPTypeID t = pItemDef.IsWindow ? WOPTypeID.SKT_WOP_WINDOW : WOPTypeID.SKT_WOP_DOOR;
                OpeningType = t;
                double defDimensions;
                PointD dim = new PointD(pItemDef.GetDefDimensions(out defDimensions));
                defBaseHeight = defDimensions;
                //See if we can figure out the base height in coordination with a wall
                Dimensioned owner = GetOwner();
                // On an exterior surface the base height becomes the largest one worked out
                // against any snapped wall, and never drops below the item default.
                if (owner != null && owner.IsA(TypeID.ExteriorSurface))
                {
                    ExteriorSurface surf = owner as ExteriorSurface;
                    if (surf != null)
                    {
                        WallBases snappedWalls = new WallBases();
                        surf.GetSnappedWalls(snappedWalls);

                        //iterate through the snapped walls - save the highest value
                        foreach (WallBase snapWall in snappedWalls)
                        {
                            defBaseHeight = Math.Max(defBaseHeight, Math.Max(CalcBaseHeightRelativeToWall(snapWall, defDimensions, 0), CalcBaseHeightRelativeToWall(snapWall, defDimensions, 1)));
                        }
                    }
                }

                SetDimensions(dim, defBaseHeight);

                //now set the prop stuff
                SetItemPropFromAttribDef(pItemDef);
            }
            if (name != null)
            {
                // The "_0" suffix is added before the code is derived, so the code comes from the
                // suffixed name.
                Name = name + "_0";
                Code = this.GetValidCodeFromName(Name);
            }
        }

        //reset the item def associated with this object
        public bool ResetFromItemDef()
        {
            return true;
        }

        #endregion

        #region Polygons

        // Get all a list of polygons that represent whatever edge is within the wall. The normals for the edge polys are
        // also passed - this is useful for TypeMgr::RenderEdge() method - was used when drawing walls with openings with edges
        public void GetEdgePolys(Polygons polys, GeomD normals)
        {
            Dimensioned owner = GetOwner();
            // Zero-thickness walls and exterior surfaces produce no edge polygons.
            if (owner.IsA(TypeID.WallBase))
            {
                if (((WallBase)owner).Thickness == 0) return; //don't draw edges - causes problems for 0 thickness walls
            }
            else if (owner.IsA(TypeID.ExteriorSurface))
            {
                return;
            }

            if (HelperIsArcedWall(owner))
            {
                GetArcEdgePolys(polys);
                return;
            }

            Polygons poly0 = GetSurfacePolys(owner, 0);
            Polygons poly1 = GetSurfacePolys(owner, 1);

            //make sure we have the same # of surface polys
            if (poly0.Count != poly1.Count || poly0.Count == 0 || poly1.Count == 0) return;

            //Get original end polygon since these contain the connected edges
            Polygon AltRefPoly = HelperGetSurfacePoly(owner, 0);

            //Now set them up normally
            for (int i = 0; i < poly0.Count; ++i)
            {
                Polygon poly0s = poly0[i]; Polygon poly1s = poly1[i];
                if (poly0s.IsEmpty() || poly1s.IsEmpty()) 
                {
                    // If any pair is empty or has a different vertex count, everything added so
                    // far is cleared, so callers never get a partial set of edges.
                    polys.Clear(); return;
                }
                //sizes don't match
                if (poly0s.Count != poly1s.Count) 
                {
                    polys.Clear(); return;
                }

                //2d - first index would have to be up or down (z0 quad) - second index would have to be left or right (x or y)
                for (int j = 0; j < poly0s.Count; ++j)
                {
                    PointD pt0P0 = poly0s.GetPoint(j), ptFP0 = poly1s.GetPoint(j),
                    ptFP1 = poly1s.CircGetPoint(j + 1), pt0P1 = poly0s.CircGetPoint(j + 1);
                    //Finally set it - double check edges.
                    bool isEdge = false;
                    // A side lying on the original surface outline is the wall's own connected
                    // edge, not an opening edge, so it is skipped.
                    for (int n = 0; n < AltRefPoly.Count; n++)
                    {
                        LineSeg seg = AltRefPoly.GetSide(n);
                        if (seg.IsPtOnSegXY(pt0P0) || seg.IsPtOnSegXY(pt0P1))
                        {
                            isEdge = true;
                            break;
                        }
                    }
                    if (!isEdge)
                    {
                        Polygon thisQuad = new Polygon(pt0P0, ptFP0, ptFP1, pt0P1);
                        // Any of the four indexed poly lists that is empty returns early, before
                        // indexing element 0.
                        if (ptFP1.Z == pt0P1.Z)
                        {
                            polys.Add(thisQuad);
                            PointD thisNorm = thisQuad.GetSurfaceNormal();
                            normals.AddPoint(thisNorm);
                        }
                    }
                }
            }
        }

        // special getEdgePolys function for arced walls
        public void GetArcEdgePolys(Polygons polys)
        {
            Polygons polys0 = new Polygons(), polys1 = new Polygons();
            GetShapePolys(polys0, 0);
            GetShapePolys(polys1, 1);

            int num0 = polys0.Count;
            int num1 = polys1.Count;

            if (num0 == 0 || num1 == 0)
            {
                return;
            }            
            
            // The longer list is always kept in polys0, so num0 >= num1 and deltaNum is never
            // negative.
            if (num1 > num0)
            {
                Polygons swap = polys0;
                polys0 = polys1;
                polys1 = swap;
                int swapNum = num0;
                num0 = num1;
                num1 = swapNum;
            }
            
            // The surplus pieces on the longer side are split between the two ends, the odd one
            // going right. Example: num0 = 7, num1 = 4 gives deltaNum = 3, leftNum = 1, rightNum =
            // 2.
            int deltaNum = num0 - num1;
            int leftNum = deltaNum / 2;
            int rightNum = deltaNum - leftNum;

            //common
            PointD p0 = polys0[0].P0;
            PointD p0Left, p0Right, p1;
            PointD p3 = polys0[0].P3;

            PointD pF0 = polys1[0].P0;
            PointD pF0Left, pF0Right, pF1;
            PointD pF3 = polys1[0].P3;



            Polygon rightPoly = new Polygon(p0, pF0, pF3, p3);
            polys.Add(rightPoly);

            p1 = polys0[num0 - 1].P1;
            p0Left = polys0[num0 - 1].P2;

            pF0Right = polys1[num1 - 1].P1;
            pF1 = polys1[num1 - 1].P2;

            Polygon leftPoly = new Polygon(pF0Right, p1, p0Left, pF1);
            polys.Add(leftPoly);

            // Each piece of the shorter side is paired with the longer-side piece offset by
            // leftNum, so the surplus pieces are left over at both ends for the triangle fans
            // below.
            for (int i = 0; i < num1; ++i)
            {
                p0 = polys0[i + leftNum].P0;
                p0Left = polys0[i + leftNum].P1;
                p0Right = polys0[i + leftNum].P2;
                p3 = polys0[i + leftNum].P3;

                pF0 = polys1[i].P0;
                pF0Left = polys1[i].P1;
                pF0Right = polys1[i].P2;
                pF3 = polys1[i].P3;


                Polygon p = new Polygon(p0, p0Left, pF0Left, pF0);            
                Polygon pF = new Polygon(pF0Right, pF3, p3, p0Right);            
                polys.Add(pF);          
                polys.Add(p);
            }

            if (deltaNum == 0) return; //earlier calculations are wrong if deltaNum is zero

            Polygon op1 = polys1[0];

            pF0 = op1.P0;
            pF0Left = op1.P1;
            pF0Right = op1.P2;
            pF3 = op1.P3;
            // Each leading surplus piece of the longer side is joined by triangles to the first
            // corner pair of the first piece on the shorter side.
            for (int i = 0; i < leftNum; ++i)
            {
                Polygon op0i = polys0[i];
                p0 = op0i.P0;
                p0Left = op0i.P1;
                p0Right = op0i.P2;
                p3 = op0i.P3;

                Polygon leftHalf = new Polygon(p0, p0Left, pF0);
                Polygon rightHalf = new Polygon(pF3, p3, p0Right);   
                polys.Add(rightHalf);        
                polys.Add(leftHalf);              
            }

            op1 = polys1[num1 - 1];

            pF0 = op1.P0;
            pF0Left = op1.P1;
            pF0Right = op1.P2;
            pF3 = op1.P3;
            // Each trailing surplus piece is joined by triangles to the corners of the last piece
            // on the shorter side; the loop covers the last rightNum indices of polys0.
            for (int i = num0 - rightNum; i < num0; ++i)
            {
                Polygon op0i = polys0[i];
                p0 = op0i.P0;
                p0Left = op0i.P1;
                p0Right = op0i.P2;
                p3 = op0i.P3;

                Polygon leftHalf = new Polygon(p0, p0Left, pF0Left);
                Polygon rightHalf = new Polygon(pF0Right, p3, p0Right);
                polys.Add(rightHalf);           
                polys.Add(leftHalf);             
            }
        }

        // Get a list of the polygons comprising the frame within the wall - used by TypeMgr3d::renderWallFrame() - 
        // sideA and sideB just hold references to the polygons - will usually have 0-4 polygons stored within
        public void GetFramePolygons(Polygons sideA, Polygons sideB)
        {
            Dimensioned owner = GetOwner();
            // This uses the room bases and ceiling heights either side. A missing room gives 0 for
            // both.
            if (owner.IsA(TypeID.WallBase))
            {
                WallBase wb = owner as WallBase;
                if (wb.Thickness == 0) return; //don't draw edges - causes problems for 0 thickness walls
                Room room0 = this.GetByID<Room>(wb.Room0);
                Room room1 = this.GetByID<Room>(wb.Room1);
                double base0 = room0 == null ? 0 : room0.GetRoomBaseHeightInSketchUnits();
                double base1 = room1 == null ? 0 : room1.GetRoomBaseHeightInSketchUnits();
                double height0 = room0 == null ? 0 : room0.CeilingHeight;
                double height1 = room1 == null ? 0 : room1.CeilingHeight;

                if (wb.IsArcedWall)
                {
                    // Arced walls take base heights only, not ceiling heights.
                    GetFramePolygonsArcedWall(wb, sideA, base0, sideB, base1);
                }
                else
                {
                    GetFramePolygonsWall(wb, sideA, base0, height0, sideB, base1, height1);
                }
            }
            else if (owner.IsA(TypeID.ExteriorSurface))
            {
                ExteriorSurface surf = owner as ExteriorSurface;
                GetFramePolygonsExtSurf(surf, sideA, sideB);
            }
        }
        #endregion
    }
}
