/*
 * Draws a window opening in plan, elevation and 3D views. Geometry depends on the window style
 * (fixed, hung, horizontal sliding, casement) and on whether the host wall is arced. Plan drawing
 * first sets pen and fill through SetDrawProps, then runs a per-style routine. That routine draws
 * once for each overlapping wall, snapping the opening's center line onto that wall's center line.
 * Ends and a containment barrier are added per wall afterwards. 3D drawing builds polygons per
 * style: straight walls go through Get3DPane (frame plus optional grid), arced walls through
 * arc-solid routines. The stored lists are then rendered in the order frame, grid, edges.
 * Everything reads shared base-class state (_opening, _pView, _pEngine, _normal, _dispFlags).
 */
namespace Sketch.Busi;

using System.Collections.Generic;

using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

using static Sketch.Sys.SysCore;

/// <summary>
/// The primary constructor only forwards the opening and the isMetric flag to DrawWallOpening; this
/// class adds no fields of its own.
/// </summary>
internal class DrawWindow(WallOpening opening, bool isMetric) : DrawWallOpening(opening, isMetric)
{
    /// <summary>
    /// Elevation views skip the plan styles entirely and only call DrawElevation. A WindowType
    /// outside the four handled cases draws no outline, but ends and barrier are still drawn.
    /// </summary>
    protected override void DrawPlan(DisplayParams dp)
    {
        // Draw props are set for the edge set before InitFootprints, so the footprints and the
        // style routines start from the edge colors.
        SetDrawProps(GeomWindowFlags.GSID_WINDOW_EDGES);
        InitFootprints();

        if (_pView.Type != View.ViewType.Elevation)
        {
            switch (_opening.WindowType)
            {
                case WindowStyleID.SKT_WT_FIXED: DrawPlanFixed(); break;
                case WindowStyleID.SKT_WT_HUNG: DrawPlanHung(); break;
                case WindowStyleID.SKT_WT_HORIZ_SLIDING: DrawPlanHorizSliding(); break;
                case WindowStyleID.SKT_WT_CASEMENT: DrawPlanCasement(); break;
            }

            // Runs once per overlapping wall, so an opening spanning two walls gets its barrier
            // drawn twice; ends are drawn only for straight walls.
            foreach (Dimensioned pO in _opening.GetAllOverlapingWalls())
            {
                bool isArc = WallOpening.HelperIsArcedWall(pO);
                if (!isArc)
                    DrawPlanEnds(false);

                DrawPlanContainmentBarrier(dp, _wallFootprints, isArc);
            }
        }
        else
        {
            DrawElevation();
        }
    }

    /// <summary>
    /// Polygons are rebuilt only when _fillList is set. The render indices 1, 2 and 0 match the set
    /// IDs this class assigns when building: frame faces 1 in Get3DPane, grid 2 in Get3DGrid, edges
    /// 0 in Get3DEdges.
    /// </summary>
    protected override void Draw3D(DisplayParams dp)
    {
        if (_fillList)
        {
            PolygonDisplaySet polySet = new();
            Get3DPolygons(polySet, true);
            AddToRenderList(polySet);
        }

        // Frame and grid sets are rendered only under either of these display flags, the same pair
        // SetDrawProps checks. Each set gets its own SetDrawProps call first so its colors differ.
        if (_pView.IsDisplayFlagOn(2048) || _pView.IsDisplayFlagOn(67108864))
        {
            SetDrawProps(GeomWindowFlags.GSID_WINDOW_FRAME);
            _pList.Render(1, _pEngine, _pView.DisplayFlagsValue, _rft);
            SetDrawProps(GeomWindowFlags.GSID_WINDOW_GRID);
            _pList.Render(2, _pEngine, _pView.DisplayFlagsValue, _rft);
        }

        // Edges are rendered last regardless of the display flags, so they are drawn after any
        // frame and grid.
        SetDrawProps(GeomWindowFlags.GSID_WINDOW_EDGES);
        _pList.Render(0, _pEngine, _pView.DisplayFlagsValue, _rft);
        Draw3DContainmentBarrier(dp);
    }

    /// <summary>
    /// With an unknown WindowType no panes are added and only the edges (when includeFrame is true)
    /// reach polySet.
    /// </summary>
    public override void Get3DPolygons(PolygonDisplaySet polySet, bool includeFrame)
    {
        switch (_opening.WindowType)
        {
            case WindowStyleID.SKT_WT_FIXED: Get3DFixed(polySet); break;
            case WindowStyleID.SKT_WT_HUNG: Get3DHung(polySet); break;
            case WindowStyleID.SKT_WT_HORIZ_SLIDING: Get3DHorizSliding(polySet); break;
            case WindowStyleID.SKT_WT_CASEMENT: Get3DCasement(polySet); break;
        }

        if (includeFrame)
            Get3DEdges(0, polySet);
    }

    /// <summary>
    /// The z order is set first for every set. The red override for an invalid opening comes last,
    /// so it replaces any pen or fill color chosen above.
    /// </summary>
    private void SetDrawProps(GeomWindowFlags setID)
    {
        SetEngineZOrder();

        int color;

        if (_pView.Type == View.ViewType.Plan)
        {
            // Beige is the plan fill unless one of the two display flags below is on.
            color = STDCOLOR_BEIGE;

            // The DOOR_OPENING drawing props supply both the engine settings and, for edges under
            // the display flags, the fill color.
            DrawProps p = DrawProps.GetDrawProp(DrawingProps.DOOR_OPENING);
            p.SetProps(_pEngine);

            if (_pView.IsDisplayFlagOn(2048) || _pView.IsDisplayFlagOn(67108864))
            {
                if (setID == GeomWindowFlags.GSID_WINDOW_EDGES)
                    color = p.FillColor;
                else
                    color = _opening.Color;
            }

            _pEngine.SetFillColor(color);
            Base.SetHighlightColorCamera(_pEngine, _pView, _opening.ID);
        }
        else
        {
            // Non-plan views hand color choice to the opening itself; the returned fill type is
            // not used here.
            DisplayParams dp = new(_dispFlags, _pView, _pEngine);
            RenderFillType fillType = default;
            _opening.SetDrawProps(dp, out fillType);
        }

        if (!_opening.IsValidNoRedo())
        {
            _pEngine.SetPenColor(MakeArgb(255, 0, 0));
            _pEngine.SetFillColor(MakeArgb(255, 0, 0));
        }
    }

    /// <summary>
    /// Called once per overlapping wall from each plan style routine. The early returns leave the
    /// pen as SetDrawProps set it, which also skips the red override at the end of this method.
    /// </summary>
    private void SetPenColorBasedOnWallType(Dimensioned pWall)
    {
        // If any of bits 8, 4, 128 or 32 is set in _dispFlags, the wall-type pen color is not
        // applied at all.
        if (SktMath.IsFlagOn(_dispFlags, 8) || SktMath.IsFlagOn(_dispFlags, 4) || SktMath.IsFlagOn(_dispFlags, 128) || SktMath.IsFlagOn(_dispFlags, 32))
            return;

        if (WallOpening.HelperIsArcedWall(pWall))
        {
            // Arced walls get a light green pen and straight walls black, unless the
            // selective-view flag for that wall kind (16 or 4) is on.
            if (_opening.IsSelectiveViewFlagOn(16, _pView)) return;

            _pEngine.SetPenColor(MakeArgb(100, 255, 100));
        }
        else
        {
            if (_opening.IsSelectiveViewFlagOn(4, _pView)) return;

            _pEngine.SetPenColor(STDCOLOR_BLACK);
        }

        if (!_opening.IsValidNoRedo())
        {
            _pEngine.SetPenColor(MakeArgb(255, 0, 0));
            _pEngine.SetFillColor(MakeArgb(255, 0, 0));
        }
    }

    /// <summary>
    /// Draws the fixed pane as a single line or arc along the opening.
    /// </summary>
    private void DrawPlanFixed()
    {
        LineSeg openingAxis = _opening.GetCenterLine();
        PointD startPt = openingAxis.P0;
        PointD endPt = openingAxis.P1;
        foreach (Dimensioned pO in _opening.GetAllOverlapingWalls())
        {
            SetPenColorBasedOnWallType(pO);
            if (WallOpening.HelperIsArcedWall(pO))
            {
                // The arc is taken from the opening's owner rather than from pO, so every arced
                // overlapping wall redraws the same owner arc.
                Arc opArc = _opening.GetOpeningArc(_opening.GetOwner());
                _pEngine.Arc(opArc.Center, opArc.Radius, RenderFillType.RFT_OUTLINE, opArc.StartAngle, opArc.EndAngle);

                DrawArcTicks(opArc, opArc.StartPt, opArc.EndPt);
            }
            else if (pO.IsA(TypeID.Wall))
            {
                _pEngine.Line(startPt, endPt);
            }
            else
            {
                LineSeg wallCenterLine = WallOpening.HelperGetCenterLine(pO);
                PointD newStartPt = wallCenterLine.SnapPoint(startPt, 1e-06);
                PointD newEndPt = wallCenterLine.SnapPoint(endPt, 1e-06);

                _pEngine.Line(newStartPt, newEndPt);
            }
        }
    }

    /// <summary>
    /// Draws a hung window as two parallel strokes, each half the frame thickness to either side of
    /// the axis. For example, with frame thickness 2 the strokes lie at offset +1 and -1 on
    /// straight walls, or at radius r-1 and r+1 on arced walls.
    /// </summary>
    private void DrawPlanHung()
    {
        double solidAmt = DimDefs.WindowFrameThickness / 2.0;
        foreach (Dimensioned pO in _opening.GetAllOverlapingWalls())
        {
            SetPenColorBasedOnWallType(pO);
            if (WallOpening.HelperIsArcedWall(pO))
            {
                Arc opArc = _opening.GetOpeningArc(pO);
                double radius = opArc.Radius;
                Arc openingAxisArc = opArc.GetArcWithDiffRadius(radius - solidAmt);
                Arc openingAxisArcInv = opArc.GetArcWithDiffRadius(radius + solidAmt);

                _pEngine.Arc(openingAxisArc.Center, openingAxisArc.Radius, RenderFillType.RFT_OUTLINE, openingAxisArc.StartAngle, openingAxisArc.EndAngle);
                _pEngine.Arc(openingAxisArcInv.Center, openingAxisArcInv.Radius, RenderFillType.RFT_OUTLINE, openingAxisArcInv.StartAngle, openingAxisArcInv.EndAngle);

                DrawArcTicks(opArc, opArc.StartPt, opArc.EndPt);
            }
            else
            {
                LineSeg openingAxis = _opening.GetCenterLine();
                PointD startPt = openingAxis.P0;
                PointD endPt = openingAxis.P1;

                LineSeg wallCenterLine = WallOpening.HelperGetCenterLine(pO);
                PointD newStartPt = wallCenterLine.SnapPoint(startPt, 1e-06);
                PointD newEndPt = wallCenterLine.SnapPoint(endPt, 1e-06);
                openingAxis = new LineSeg(newStartPt, newEndPt);

                // The axis is first moved +solidAmt along _normal, then by -2·solidAmt, which puts
                // the second line at -solidAmt. This reuses one segment instead of translating two
                // copies from the center.
                PointD moveVec = _normal * solidAmt;
                openingAxis = openingAxis.Translate(moveVec);
                _pEngine.Line(openingAxis);
                openingAxis = openingAxis.Translate(moveVec * -2); ;
                _pEngine.Line(openingAxis);
            }
        }
    }

    /// <summary>
    /// Draws two sash strokes on opposite sides of the axis, each covering one half of the opening
    /// and reaching solidAmt past the middle. On an arc of length 40 with solidAmt 1, the inner
    /// piece spans 0 to 21 at radius r-1 and the outer piece spans 19 to 40 at radius r+1.
    /// </summary>
    private void DrawPlanHorizSliding()
    {
        double solidAmt = DimDefs.WindowFrameThickness / 2.0;
        foreach (Dimensioned pO in _opening.GetAllOverlapingWalls())
        {
            SetPenColorBasedOnWallType(pO);
            if (WallOpening.HelperIsArcedWall(pO))
            {
                Arc opArc = _opening.GetOpeningArc(pO);
                double arcDist = opArc.Length * 0.5;

                PointD insideArcPt = opArc.GetPointOnArc(opArc.StartPt, arcDist + solidAmt);
                PointD outsdIArcPt = opArc.GetPointOnArc(opArc.StartPt, arcDist - solidAmt);

                Arc tmpArc = opArc.GetArcSplitOnPoints(opArc.StartPt, insideArcPt);
                Arc insideOpArcIn = tmpArc.GetArcWithDiffRadius(tmpArc.Radius - solidAmt);

                tmpArc = opArc.GetArcSplitOnPoints(outsdIArcPt, opArc.EndPt);
                Arc outsideOpArcOut = tmpArc.GetArcWithDiffRadius(tmpArc.Radius + solidAmt);

                _pEngine.Arc(insideOpArcIn.Center, insideOpArcIn.Radius, RenderFillType.RFT_OUTLINE, insideOpArcIn.StartAngle, insideOpArcIn.EndAngle);
                _pEngine.Arc(outsideOpArcOut.Center, outsideOpArcOut.Radius, RenderFillType.RFT_OUTLINE, outsideOpArcOut.StartAngle, outsideOpArcOut.EndAngle);

                DrawArcTicks(opArc, opArc.StartPt, opArc.EndPt);
            }
            else
            {
                PointD normal = _normal;
                LineSeg openingAxis = _opening.GetCenterLine();
                LineSeg wallCenterLine = WallOpening.HelperGetCenterLine(pO);
                PointD startPt = openingAxis.P0;
                PointD endPt = openingAxis.P1;
                PointD cStartPt = wallCenterLine.SnapPoint(startPt, 1e-06);
                PointD cEndPt = wallCenterLine.SnapPoint(endPt, 1e-06);
                openingAxis = new LineSeg(cStartPt, cEndPt);
                LineSeg openingAxisInv = openingAxis;

                PointD midPt = openingAxis.GetMidPoint();
                PointD midPt2 = midPt;

                // The step solidAmt in a direction 90° from _normal moves the split point one way
                // for the first segment and the other way for the second. Each segment is then
                // shifted to opposite sides along _normal.
                normal = normal.RotateXY90() * solidAmt;
                midPt = midPt + normal;
                midPt2 = midPt2 - normal;

                openingAxis = new LineSeg(openingAxis.P0, midPt);
                openingAxisInv = new LineSeg(midPt2, openingAxisInv.P1);
                PointD moveVec = _normal * solidAmt;
                openingAxis = openingAxis.Translate(moveVec);
                openingAxisInv = openingAxisInv.Translate(-moveVec);
                _pEngine.Line(openingAxis);
                _pEngine.Line(openingAxisInv);
            }
        }
    }

    /// <summary>
    /// Draws the casement leaf swung open about its hinge. The angle is the configured casement
    /// angle, negated when the door rotates clockwise.
    /// </summary>
    private void DrawPlanCasement()
    {
        int angle = Angle.QuickAngle(DimDefs.CasementWindowAngle);
        if (_opening.DoorRotatesCW)
            angle = -angle;

        LineSeg openingAxis = _opening.GetCenterLine();
        PointD startPt = openingAxis.P0;
        PointD endPt = openingAxis.P1;
        foreach (Dimensioned pO in _opening.GetAllOverlapingWalls())
        {
            SetPenColorBasedOnWallType(pO);
            LineSeg wallCenterLine = WallOpening.HelperGetCenterLine(pO);
            PointD newStartPt = wallCenterLine.SnapPoint(startPt, 1e-06);
            PointD newEndPt = wallCenterLine.SnapPoint(endPt, 1e-06);
            LineSeg openingAxisNew = new(newStartPt, newEndPt);
            // The hinge point is taken from the axis after snapping to this wall, so it lies on
            // the wall's center line.
            PointD hingePt = openingAxisNew.GetPoint(_opening.HingeEnd);

            if (WallOpening.HelperIsArcedWall(pO))
            {
                Arc opArc = _opening.GetOpeningArc(pO);
                DrawArcTicks(opArc, opArc.StartPt, opArc.EndPt);

                // Whichever arc end is nearer the hinge stays fixed; equal distances fall to the
                // else branch and keep EndPt.
                if (hingePt.Distance2D(opArc.StartPt) < hingePt.Distance2D(opArc.EndPt))
                {
                    // rotEndPt is P1 of the rotated segment, that is the arc center rotated about
                    // hingePt by the casement angle. It becomes the first point of the rebuilt arc
                    // together with the fixed end and a point at the far angle.
                    PointD rotEndPt = new LineSeg(opArc.StartPt, opArc.Center)
                            .RotateXYCosSin(Angle.QuickCos(angle), Angle.QuickSin(angle), hingePt).P1;
                    PointD keepPt = opArc.GetPoint(Angle.ToTurnDegrees(opArc.EndAngle));
                    opArc = new Arc(rotEndPt, opArc.StartPt, keepPt, opArc.Flat);
                }
                else
                {
                    PointD rotEndPt = new LineSeg(opArc.EndPt, opArc.Center)
                            .RotateXYCosSin(Angle.QuickCos(angle), Angle.QuickSin(angle), hingePt).P1;
                    PointD keepPt = opArc.GetPoint(Angle.ToTurnDegrees(opArc.StartAngle), false);
                    opArc = new Arc(rotEndPt, keepPt, opArc.EndPt, opArc.Flat);
                }

                _pEngine.Arc(opArc.Center, opArc.Radius, RenderFillType.RFT_OUTLINE, opArc.StartAngle, opArc.EndAngle);
            }
            else
            {
                // Straight walls rotate the whole snapped axis about hingePt in XY and draw the
                // result as the open leaf.
                openingAxisNew = openingAxisNew.RotateXYCosSin(Angle.QuickCos(angle), Angle.QuickSin(angle), hingePt);
                _pEngine.Line(openingAxisNew);
            }
        }
    }

    /// <summary>
    /// Arced owners use the arc frame builder; straight ones get one pane over the full shape
    /// polygon with no depth offset and no outer frame.
    /// </summary>
    private void Get3DFixed(PolygonDisplaySet polySet)
    {
        if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
        {
            Get3DArcFrame(polySet);
            return;
        }

        Polygon shapePoly = _opening.GetShapePoly();
        Get3DPane(shapePoly, _normal, 0, false, polySet);
    }

    /// <summary>
    /// Splits the center polygon into two sashes that overlap by one frame width. For example, if
    /// side 1 spans Z 48 with frame width 2, translateVec.Z is 23. Points 2 and 3 pull back 23, the
    /// first pane is built, and then the polygon is raised 23, so the two overlap by 2 in Z.
    /// </summary>
    private void Get3DHung(PolygonDisplaySet polySet)
    {
        if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
        {
            Get3DArcHung(polySet);
            return;
        }

        Polygon in_cgLine = _opening.GetCenterPoly();

        PointD translateVec = in_cgLine.GetSideNonNormalizedVector(1);
        // Only Z is replaced; the X and Y of the side vector stay in translateVec and are also
        // applied to points 2 and 3.
        translateVec = translateVec.SetZ((translateVec.Z - DimDefs.WindowFrameWidth) / 2.0);

        in_cgLine.AddVectToPoint(2, -translateVec);
        in_cgLine.AddVectToPoint(3, -translateVec);

        Get3DPane(in_cgLine, _normal, -1, (true), polySet);

        in_cgLine.Translate(translateVec);

        // The second sash is also pushed half a frame width along the normal so the two panes sit
        // at different depths.
        translateVec = _normal * (DimDefs.WindowFrameWidth / 2.0);
        in_cgLine.Translate(translateVec);

        Get3DPane(in_cgLine, _normal, -1, (true), polySet);
    }

    /// <summary>
    /// Same two-sash split as Get3DHung, but along side 0, moving points 1 and 2, so the sashes sit
    /// side by side rather than stacked.
    /// </summary>
    private void Get3DHorizSliding(PolygonDisplaySet polySet)
    {
        if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
        {
            Get3DArcHorizSliding(polySet);
            return;
        }

        Polygon in_cgLine = _opening.GetCenterPoly();

        PointD translateVec = in_cgLine.GetSideNonNormalizedVector(0);
        double mag = translateVec.Magnitude;
        translateVec = translateVec.ScaledVector((mag - DimDefs.WindowFrameWidth) / 2.0);

        in_cgLine.AddVectToPoint(1, -translateVec);
        in_cgLine.AddVectToPoint(2, -translateVec);

        Get3DPane(in_cgLine, _normal, -1, (true), polySet);

        in_cgLine.Translate(translateVec);

        translateVec = _normal * (DimDefs.WindowFrameWidth / 2.0);
        in_cgLine.Translate(translateVec);

        Get3DPane(in_cgLine, _normal, -1, (true), polySet);
    }

    /// <summary>
    /// No arced-wall branch exists here; Get3DPane builds a flat frame and grid for casements even
    /// on an arced owner. The normal is rotated with the polygon so the frame is extruded along the
    /// swung pane's facing.
    /// </summary>
    private void Get3DCasement(PolygonDisplaySet polySet)
    {
        PointD normal = _normal;
        int angle = Angle.QuickAngle(DimDefs.CasementWindowAngle);
        if (_opening.DoorRotatesCW)
            angle = -angle;

        double cosAng = Angle.QuickCos(angle);
        double sinAng = Angle.QuickSin(angle);

        Polygon in_cgLine = _opening.GetCenterPoly();
        PointD hinge = in_cgLine.GetPoint(_opening.HingeEnd);
        in_cgLine.RotateXYCosSin(cosAng, sinAng, hinge);
        normal = normal.RotateXY(cosAng, sinAng);

        Get3DPane(in_cgLine, normal, 0, true, polySet);
    }

    /// <summary>
    /// Fills a FRAME_INFO with equal widths on all four sides, face and edge set 1, and hands it to
    /// Get3DFrame. The grid then uses info.innerPoly.
    /// </summary>
    private void Get3DPane(Polygon poly, PointD normal, int offsetDir, bool doOuter, PolygonDisplaySet polySet)
    {
        FRAME_INFO info = new();
        Dimensioned owner = _opening.GetOwner();
        // Frames are built only for straight owners or casements; other styles on arced owners get
        // no flat frame here.
        if (!WallOpening.HelperIsArcedWall(owner) || _opening.WindowType == WindowStyleID.SKT_WT_CASEMENT)
        {
            info.poly.Set(poly);
            info.normal = normal;
            info.thickness = DimDefs.WindowFrameThickness;
            info.frameWidth[0] = DimDefs.WindowFrameWidth;
            info.frameWidth[1] = DimDefs.WindowFrameWidth;
            info.frameWidth[2] = DimDefs.WindowFrameWidth;
            info.frameWidth[3] = DimDefs.WindowFrameWidth;
            info.offsetDir = offsetDir;
            info.doOuter = doOuter;
            info.faceSetID = 1;
            info.edgeSetID = 1;

            Get3DFrame(info, polySet);
        }
        if (_opening.WindowGrid)
        {
            // Arced non-casement owners switch to the arc grid and return without the flat grid.
            if (WallOpening.HelperIsArcedWall(owner) && _opening.WindowType != WindowStyleID.SKT_WT_CASEMENT)
            {
                Get3DArcGrid(polySet);
                return;
            }
            // A nonzero offsetDir moves the grid half a frame thickness along the normal, to the
            // negative side when offsetDir is below zero. The hung and sliding panes both pass -1.
            if (offsetDir != 0)
            {
                PointD translateVec = normal * (DimDefs.WindowFrameThickness / 2.0);
                if (offsetDir < 0)
                    translateVec = -translateVec;
                info.innerPoly.Translate(translateVec);
            }

            Get3DGrid(info.innerPoly, 2, polySet);
        }
    }

    /// <summary>
    /// Builds two stacked sashes from arc solids, each with two end stiles one frame width long and
    /// a bottom and top rail. The upper sash sits at radius plus frame thickness. With height 48,
    /// lowest Z 30 and frame width 2, the lower sash spans Z 30 to 54 and the upper spans 52 to 78,
    /// overlapping by 2.
    /// </summary>
    private void Get3DArcHung(PolygonDisplaySet polySet)
    {
        List<long> faceSetID = [];
        faceSetID.Add(1);

        Arc fLine = _opening.GetOpeningArc(_opening.GetOwner());
        double minArcHeight = _opening.GetLowestZ();
        double halfArcHeight = _opening.Height / 2.0;

        int tmpId = _opening.GetTextureID(_pView);

        // The two trim points lie one frame width from each arc end, cutting the stile pieces from
        // the full arc.
        PointD endTrimPt = fLine.GetPointOnArc(fLine.StartPt, DimDefs.WindowFrameWidth);
        PointD startTrimPt = fLine.GetPointOnArc(fLine.StartPt, fLine.Length - DimDefs.WindowFrameWidth);
        Arc fLineTrim = fLine.GetArcSplitOnPoints(fLine.StartPt, endTrimPt);
        Arc fLineTrim2 = fLine.GetArcSplitOnPoints(startTrimPt, fLine.EndPt);
        Get3DArcSolid(fLineTrim, minArcHeight + DimDefs.WindowFrameWidth, halfArcHeight - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
        Get3DArcSolid(fLineTrim2, minArcHeight + DimDefs.WindowFrameWidth, halfArcHeight - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);

        //first cross section
        Get3DArcSolid(fLine, (minArcHeight), (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);
        Get3DArcSolid(fLine, (minArcHeight + halfArcHeight) - DimDefs.WindowFrameWidth, (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);

        // From here fLine is the outer arc, so the upper sash and its grid use the larger radius.
        fLine = fLine.GetArcWithDiffRadius(fLine.Radius + DimDefs.WindowFrameThickness);
        endTrimPt = fLine.GetPointOnArc(fLine.StartPt, DimDefs.WindowFrameWidth);
        startTrimPt = fLine.GetPointOnArc(fLine.StartPt, fLine.Length - DimDefs.WindowFrameWidth);
        fLineTrim = fLine.GetArcSplitOnPoints(fLine.StartPt, endTrimPt);
        fLineTrim2 = fLine.GetArcSplitOnPoints(startTrimPt, fLine.EndPt);
        Get3DArcSolid(fLineTrim, minArcHeight + halfArcHeight, halfArcHeight - DimDefs.WindowFrameWidth, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
        Get3DArcSolid(fLineTrim2, minArcHeight + halfArcHeight, halfArcHeight - DimDefs.WindowFrameWidth, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);

        //second cross section
        Get3DArcSolid(fLine, (minArcHeight + halfArcHeight) - DimDefs.WindowFrameWidth, (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);
        Get3DArcSolid(fLine, (minArcHeight + (halfArcHeight * 2.0)) - (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);

        if (_opening.WindowGrid)
        {
            // Taking the radius back down by the thickness gives the lower sash's grid the
            // original arc again.
            Get3DArcGrid(fLine.GetArcWithDiffRadius(fLine.Radius - DimDefs.WindowFrameThickness), halfArcHeight, minArcHeight, 0, polySet);
            Get3DArcGrid(fLine, halfArcHeight, (minArcHeight + halfArcHeight), 0, polySet);
        }
    }

    /// <summary>
    /// Builds two side-by-side sashes on an arced wall, split at the arc's middle and overlapping
    /// by one frame width. On an arc of length 40 with frame width 2, the first spans 0 to 21 and
    /// the second spans 19 to 40 at radius plus frame thickness. Each sash runs the full opening
    /// height.
    /// </summary>
    private void Get3DArcHorizSliding(PolygonDisplaySet polySet)
    {
        List<long> faceSetID = [];
        faceSetID.Add(1);

        Arc fLine = _opening.GetOpeningArc(_opening.GetOwner());
        double plusZ = _opening.Height;
        double minArcHeight = _opening.GetLowestZ();

        int tmpId = _opening.GetTextureID(_pView);

        double arcDist = fLine.Length * 0.5;
        PointD insideArcPt = fLine.GetPointOnArc(fLine.StartPt, arcDist + (DimDefs.WindowFrameWidth * 0.5));
        PointD outsdIArcPt = fLine.GetPointOnArc(fLine.StartPt, arcDist - (DimDefs.WindowFrameWidth * 0.5));
        Arc fLineTrim = fLine.GetArcSplitOnPoints(fLine.StartPt, insideArcPt);
        PointD endTrimPt = fLineTrim.GetPointOnArc(fLineTrim.StartPt, DimDefs.WindowFrameWidth);
        PointD startTrimPt = fLineTrim.GetPointOnArc(fLineTrim.StartPt, fLineTrim.Length - DimDefs.WindowFrameWidth);
        Arc fLineTrimA = fLineTrim.GetArcSplitOnPoints(fLineTrim.StartPt, endTrimPt);
        Arc fLineTrimB = fLineTrim.GetArcSplitOnPoints(startTrimPt, fLineTrim.EndPt);
        Get3DArcSolid(fLineTrimA, minArcHeight + DimDefs.WindowFrameWidth, plusZ - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);   //first cross section caps
        Get3DArcSolid(fLineTrimB, minArcHeight + DimDefs.WindowFrameWidth, plusZ - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
        Get3DArcSolid(fLineTrim, minArcHeight, (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet); //first cross section
        Get3DArcSolid(fLineTrim, minArcHeight + plusZ - DimDefs.WindowFrameWidth, (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);

        // fLineTrim is reassigned to the second sash here, so the first sash's grid further down
        // has to split the arc again.
        fLineTrim = fLine.GetArcSplitOnPoints(outsdIArcPt, fLine.EndPt);
        fLineTrim = fLineTrim.GetArcWithDiffRadius(fLineTrim.Radius + DimDefs.WindowFrameThickness);
        endTrimPt = fLineTrim.GetPointOnArc(fLineTrim.StartPt, DimDefs.WindowFrameWidth);
        startTrimPt = fLineTrim.GetPointOnArc(fLineTrim.StartPt, fLineTrim.Length - DimDefs.WindowFrameWidth);
        fLineTrimA = fLineTrim.GetArcSplitOnPoints(fLineTrim.StartPt, endTrimPt);
        fLineTrimB = fLineTrim.GetArcSplitOnPoints(startTrimPt, fLineTrim.EndPt);
        Get3DArcSolid(fLineTrimA, minArcHeight + DimDefs.WindowFrameWidth, plusZ - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
        Get3DArcSolid(fLineTrimB, minArcHeight + DimDefs.WindowFrameWidth, plusZ - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
        Get3DArcSolid(fLineTrim, minArcHeight, (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);
        Get3DArcSolid(fLineTrim, minArcHeight + plusZ - DimDefs.WindowFrameWidth, (DimDefs.WindowFrameWidth), (DimDefs.WindowFrameThickness), tmpId, faceSetID, polySet);

        if (_opening.WindowGrid)
        {
            Get3DArcGrid((fLine.GetArcSplitOnPoints(fLine.StartPt, insideArcPt)), plusZ, minArcHeight, 0, polySet);
            Get3DArcGrid(fLineTrim, plusZ, minArcHeight, 0, polySet);
        }
    }

    /// <summary>
    /// The frame is one full-height sash: two stiles one frame width long at each arc end, plus
    /// bottom and top rails. Only shapes other than SKT_WSH_TRIANGLE get it.
    /// </summary>
    private void Get3DArcFrame(PolygonDisplaySet polySet)
    {
        if (_opening.Shape != WOPShapeID.SKT_WSH_TRIANGLE && _opening.Shape != WOPShapeID.SKT_WSH_TRIANGLE)
        {
            Arc fLine = _opening.GetOpeningArc(_opening.GetOwner());

            List<long> faceSetID = [];
            faceSetID.Add(1);

            int tmpId = _opening.GetTextureID(_pView);

            double minArcHeight = _opening.GetLowestZ();
            PointD endTrimPt = fLine.GetPointOnArc(fLine.StartPt, DimDefs.WindowFrameWidth);
            PointD startTrimPt = fLine.GetPointOnArc(fLine.StartPt, fLine.Length - DimDefs.WindowFrameWidth);
            Arc fLineTrim = fLine.GetArcSplitOnPoints(fLine.StartPt, endTrimPt);
            Arc fLineTrim2 = fLine.GetArcSplitOnPoints(startTrimPt, fLine.EndPt);
            Get3DArcSolid(fLineTrim, minArcHeight + DimDefs.WindowFrameWidth, _opening.Height - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
            Get3DArcSolid(fLineTrim2, minArcHeight + DimDefs.WindowFrameWidth, _opening.Height - DimDefs.WindowFrameWidth * 2, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);

            Get3DArcSolid(fLine, minArcHeight, DimDefs.WindowFrameWidth, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
            Get3DArcSolid(fLine, (minArcHeight + _opening.Height) - DimDefs.WindowFrameWidth, DimDefs.WindowFrameWidth, DimDefs.WindowFrameThickness, tmpId, faceSetID, polySet);
        }
        // The arc grid is added whenever WindowGrid is set, so a triangle shape still gets a grid
        // without a frame.
        if (_opening.WindowGrid)
        {
            Get3DArcGrid(polySet);
        }
    }
}
