/*
 * Draws a door set in a wall opening in three ways: as a plan symbol, as an elevation, or as 3D
 * polygons. The work is dispatched on the opening's door type: standard, gate, bifold, sliding,
 * dutch, pocket or overhead. The plan routines take a boundsOnly flag, so GetBoundingCube runs the
 * same geometry as DrawPlan but measures instead of drawing. The 3D builders split and rotate the
 * opening's centre polygon into leaves, then pass each leaf to Get3DDoor, which adds a slab and
 * either a framed panel or a second solid. Draw3D renders the collected polygons set by set,
 * calling SetDrawProps before each set. The _doLouver field is switched on only around the bottom
 * leaves of a dutch door and is read when panels are built.
 */
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using static Sketch.Sys.SysCore;
using BSurface = Sketch.Sys.RenderFillType;


namespace Sketch.Busi
{
  internal partial class DrawDoor : DrawWallOpening, IDrawDoor
  {
    public DrawDoor(WallOpening opening, bool isMetric) : base(opening, isMetric)
    { }
    /// <summary>
    /// Runs the plan routine for the door type with boundsOnly set, so the extent covers the same
    /// leaf lines DrawPlan would draw, including the closed positions. Swing arcs are not included
    /// in the extent.
    /// </summary>
    public BoundingCube GetBoundingCube()
    {
      switch (_opening.DoorType)
      {
        case DoorTypeID.SKT_DT_STANDARD: return DrawPlanStd(true);
        case DoorTypeID.SKT_DT_GATE: return DrawPlanGate(true);
        case DoorTypeID.SKT_DT_BIFOLD: return DrawPlanBifold(true);
        case DoorTypeID.SKT_DT_SLIDING: return DrawPlanSliding(true);
        case DoorTypeID.SKT_DT_DUTCH: return DrawPlanDutch(true);
        case DoorTypeID.SKT_DT_POCKET: return DrawPlanPocket(true);
        case DoorTypeID.SKT_DT_OVERHEAD: return DrawPlanOverhead(true);
      }
      // An unknown door type gives an empty extent.
      return BoundingCube.Empty;
    }
    protected override void DrawPlan(DisplayParams dp)
    {
      // The SURFACE draw properties and the footprints are set up before the view check, so
      // elevation drawing gets them as well.
      SetDrawProps((int)GeomDoorFlags.SURFACE);
      InitFootprints();
      if (_pView.Type == View.ViewType.Elevation)
      {
        DrawElevation();
        return;
      }
      switch (_opening.DoorType)
      {
        case DoorTypeID.SKT_DT_STANDARD: DrawPlanStd(false); break;
        case DoorTypeID.SKT_DT_GATE: DrawPlanGate(false); break;
        case DoorTypeID.SKT_DT_BIFOLD: DrawPlanBifold(false); break;
        case DoorTypeID.SKT_DT_SLIDING: DrawPlanSliding(false); break;
        case DoorTypeID.SKT_DT_DUTCH: DrawPlanDutch(false); break;
        case DoorTypeID.SKT_DT_POCKET: DrawPlanPocket(false); break;
        case DoorTypeID.SKT_DT_OVERHEAD: DrawPlanOverhead(false); break;
      }
      // The containment barrier is drawn after the door symbol from the wall footprints. Elevation
      // views return before reaching it.
      bool isArc = WallOpening.HelperIsArcedWall(_opening.GetOwner());
      DrawPlanContainmentBarrier(dp, _wallFootprints, isArc);
    }
    protected override void Draw3D(DisplayParams dp)
    {
      // When _fillList is set, the polygons are collected with the frame edges included and added
      // to the render list before any set is rendered.
      if (_fillList)
      {
        var polySet = new PolygonDisplaySet();
        Get3DPolygons(polySet, true);
        AddToRenderList(polySet);
      }
      // With BISONLY or DOOR_3DONLY on and a fill type other than RFT_NONE, the detailed sets are
      // rendered: surface, panel, crossbar, grid and louvers. Otherwise only surface, frame and
      // edges are rendered. Each DrawGeomSet call applies its own draw properties first.
      if ((_pView.IsDisplayFlagOn((uint)DisplayFlag.BISONLY)
        || _pView.IsDisplayFlagOn((uint)DisplayFlag.DOOR_3DONLY))
        && _rft != RenderFillType.RFT_NONE)
      {
        DrawGeomSet(GeomDoorFlags.SURFACE);
        DrawGeomSet(GeomDoorFlags.GSID_DOOR_PANEL);
        DrawGeomSet(GeomDoorFlags.CROSSBAR);
        DrawGeomSet(GeomDoorFlags.GRID);
        DrawGeomSet(GeomDoorFlags.GSID_DOOR_LOUVERS);
      }
      else
      {
        DrawGeomSet(GeomDoorFlags.SURFACE);
        DrawGeomSet(GeomDoorFlags.GSID_DOOR_FRAME);
        DrawGeomSet(GeomDoorFlags.EDGES);
      }
      Draw3DContainmentBarrier(dp);
    }
    /// <summary>
    /// A gate door uses the standard builder in 3D, just as it shares the hinged symbol in plan.
    /// includeFrame adds the edge polygons from Get3DEdges after the leaves.
    /// </summary>
    public override void Get3DPolygons(PolygonDisplaySet polySet, bool includeFrame)
    {
      switch (_opening.DoorType)
      {
        case DoorTypeID.SKT_DT_STANDARD: Get3DStd(polySet); break;
        case DoorTypeID.SKT_DT_GATE: Get3DStd(polySet); break;
        case DoorTypeID.SKT_DT_BIFOLD: Get3DBifold(polySet); break;
        case DoorTypeID.SKT_DT_SLIDING: Get3DSliding(polySet); break;
        case DoorTypeID.SKT_DT_DUTCH: Get3DDutch(polySet); break;
        case DoorTypeID.SKT_DT_POCKET: Get3DPocket(polySet); break;
        case DoorTypeID.SKT_DT_OVERHEAD: Get3DOverhead(polySet); break;
      }
      if (includeFrame)
      {
        Get3DEdges(0, polySet);
      }
    }
    #region Helper methods
    /// <summary>
    /// Sets pen and fill for one geometry set. Camera views get a fill colour computed here. Other
    /// views take their properties from the opening itself. The red override for an invalid opening
    /// comes last so it replaces whatever colour was set before it.
    /// </summary>
    void SetDrawProps(int setID)
    {
      SetEngineZOrder();
      if (_pView.Type == View.ViewType.Camera)
      {
        // Beige is kept unless a BISONLY or DOOR_3DONLY view switches to the opening's own colour.
        int color = STDCOLOR_BEIGE;
        var ddp = DrawProps.GetDrawProp(DrawingProps.DOOR_OPENING);
        if (_pView.IsDisplayFlagOn((uint)DisplayFlag.BISONLY)
          || _pView.IsDisplayFlagOn((uint)DisplayFlag.DOOR_3DONLY))
        {
          double factor = 1d;
          // Textured doors darken grid, crossbar and surface by different factors, while
          // untextured doors darken only crossbar and grid. Any other set keeps factor 1.
          if (_opening.GetTextureID(_pView) != 0)
          {
            if (setID == (int)GeomDoorFlags.GRID)
              factor = 0.85;
            if (setID == (int)GeomDoorFlags.CROSSBAR)
              factor = 0.93;
            if (setID == (int)GeomDoorFlags.SURFACE)
              factor = 0.95;
          }
          else
          {
            if (setID == (int)GeomDoorFlags.CROSSBAR ||
              setID == (int)GeomDoorFlags.GRID)
              factor = 0.95;
          }
          int c = _opening.Color;
          // Each channel is scaled, then 0.5 is added before truncating, which rounds to the
          // nearest whole value. For example, a channel of 200 with the grid factor 0.85 gives
          // 170.5, which truncates to 170.
          int red = (int)(GetRed(c) * factor + 0.5);
          int green = (int)(GetGreen(c) * factor + 0.5);
          int blue = (int)(GetBlue(c) * factor + 0.5);
          color = MakeArgb(red, green, blue);
        }
        // The fill colour is set after the door-opening drawing props are applied, so it replaces
        // any fill those props set.
        ddp.SetProps(_pEngine);
        _pEngine.SetFillColor( color);
        Base.SetHighlightColorCamera(_pEngine, _pView, _opening.ID);
      }
      else
      {
        var dp = new DisplayParams(_dispFlags, _pView, _pEngine);
        _opening.SetDrawProps(dp, out BSurface surfInfo);
      }
      // An opening that fails IsValidNoRedo is drawn in solid red, in both pen and fill, in every
      // view type.
      if (!_opening.IsValidNoRedo())
      {
        _pEngine.SetPenColor(MakeArgb(255, 0, 0));
        _pEngine.SetFillColor(MakeArgb(255, 0, 0));
      }
    }
    #region Plan symbols
    // Each plan symbol is drawn from the opening's centre line, as its 3D counterpart builds the
    // leaves from the centre polygon. With boundsOnly nothing is drawn and only the extent of the
    // leaves (open and closed) is returned.
    void PlanLine(LineSeg line, bool boundsOnly, ref BoundingCube bc)
    {
      // Both endpoints grow the bounds whether or not the line is drawn. A call with boundsOnly
      // forced to true therefore adds a position to the extent without drawing it.
      if (!boundsOnly)
        _pEngine.Line(line.P0, line.P1);
      bc = bc + line.P0;
      bc = bc + line.P1;
    }
    void SplitAtMiddle(LineSeg line, double overlap, out LineSeg door0, out LineSeg door1)
    {
      // A positive overlap makes the two halves lap over each other by that length.
      PointD along = PointD.Vector(line.P0, line.P1).Normalize() * (overlap / 2);
      PointD mid = line.GetMidPoint();
      door0 = new LineSeg(line.P0, mid + along);
      door1 = new LineSeg(mid - along, line.P1);
    }
    // Hinged leaves (standard, gate and dutch doors): the leaf or leaves stand open at the door
    // angle on the swing side, with the swing arc back to the closed position.
    BoundingCube DrawPlanHinged(bool boundsOnly)
    {
      var bc = BoundingCube.Empty;
      LineSeg line = _opening.GetCenterLine();
      // The closed leaf sits half a wall thickness off the centre line, on the side
      // GetHingedDoorOffset picks. It counts towards the bounds but is never drawn.
      line = line.Translate(_normal * GetHingedDoorOffset());
      PlanLine(line, true, ref bc);
      PointD normal0 = _normal, normal1 = _normal;
      if (_opening.DoubleDoor)
      {
        // A double door splits at the middle and pivots each half about its outer end: door0 about
        // P0 and door1 about P1, turning in opposite directions.
        SplitAtMiddle(line, 0, out LineSeg door0, out LineSeg door1);
        int angle = RotateDoors(ref door0, ref door1, ref normal0, ref normal1, true, 0, boundsOnly, _opening.DoorAngle);
        PlanLine(door0, boundsOnly, ref bc);
        PlanLine(door1, boundsOnly, ref bc);
        if (!boundsOnly)
        {
          // Each arc pivots at the leaf's hinge end and sweeps by the negated angle that leaf was
          // turned. The arc therefore runs from the open leaf back to the closed position. door1
          // was turned by the negative of the returned angle, so its arc uses +angle.
          DrawPlanArc(door0, 0, -angle);
          DrawPlanArc(door1, 1, angle);
        }
      }
      else
      {
        LineSeg door0 = line, door1 = line;
        int angle = RotateDoors(ref door0, ref door1, ref normal0, ref normal1, false, 0, boundsOnly, _opening.DoorAngle);
        PlanLine(door0, boundsOnly, ref bc);
        if (!boundsOnly)
          DrawPlanArc(door0, _opening.HingeEnd, -angle);
      }
      return bc;
    }
    /// <summary>
    /// Standard, gate and dutch doors share one plan symbol.
    /// </summary>
    BoundingCube DrawPlanStd(bool boundsOnly) => DrawPlanHinged(boundsOnly);
    BoundingCube DrawPlanGate(bool boundsOnly) => DrawPlanHinged(boundsOnly);
    BoundingCube DrawPlanDutch(bool boundsOnly) => DrawPlanHinged(boundsOnly);
    // Bifold: each door's two leaves fold open at the door angle and sit side by side.
    BoundingCube DrawPlanBifold(bool boundsOnly)
    {
      var bc = BoundingCube.Empty;
      LineSeg line = _opening.GetCenterLine();
      if (_opening.DoubleDoor)
      {
        // Each half of a double bifold is folded as its own door, hinged at its outer end: 0 for
        // the first half and 1 for the second.
        SplitAtMiddle(line, 0, out LineSeg half0, out LineSeg half1);
        DrawPlanBifoldDoor(half0, 0, boundsOnly, ref bc);
        DrawPlanBifoldDoor(half1, 1, boundsOnly, ref bc);
      }
      else
      {
        DrawPlanBifoldDoor(line, _opening.HingeEnd, boundsOnly, ref bc);
      }
      return bc;
    }
    void DrawPlanBifoldDoor(LineSeg line, int hingeEnd, bool boundsOnly, ref BoundingCube bc)
    {
      // The span is moved to the hinge side and recorded in the bounds while closed. Its two
      // leaves are then turned about their outer ends as a double pair. After that,
      // MoveBifoldDoors slides the second leaf so it meets the first one's free end, which gives
      // the folded shape.
      double offset = GetHingedDoorOffset();
      line = line.Translate(_normal * offset);
      PlanLine(line, true, ref bc);
      SplitAtMiddle(line, 0, out LineSeg door0, out LineSeg door1);
      PointD normal0 = _normal, normal1 = _normal;
      RotateDoors(ref door0, ref door1, ref normal0, ref normal1, true, 0, boundsOnly, _opening.DoorAngle);
      MoveBifoldDoors(ref door0, ref door1, normal0, normal1, offset, hingeEnd);
      PlanLine(door0, boundsOnly, ref bc);
      PlanLine(door1, boundsOnly, ref bc);
    }
    // Sliding: two panels lapping by twice the door thickness, half a thickness either side of
    // the centre line.
    BoundingCube DrawPlanSliding(bool boundsOnly)
    {
      var bc = BoundingCube.Empty;
      LineSeg line = _opening.GetCenterLine();
      // For example, with door thickness t, each panel runs t past the middle, so the two overlap
      // by 2t. door0 is then shifted +t/2 along _normal and door1 −t/2. DoorRotatesCW swaps the
      // two sides. No wall-thickness offset is applied, so the panels stay on the centre line.
      SplitAtMiddle(line, DimDefs.DoorThickness * 2, out LineSeg door0, out LineSeg door1);
      PointD shift = _normal * (DimDefs.DoorThickness / 2);
      if (_opening.DoorRotatesCW)
        shift = -shift;
      PlanLine(door0.Translate(shift), boundsOnly, ref bc);
      PlanLine(door1.Translate(-shift), boundsOnly, ref bc);
      return bc;
    }
    // Pocket: the door (or each half) slid into the wall by the pocket slide.
    BoundingCube DrawPlanPocket(bool boundsOnly)
    {
      var bc = BoundingCube.Empty;
      LineSeg line = _opening.GetCenterLine();
      // On an arced wall, the curved symbol is drawn by DrawPlanPocketDoor without any pocket
      // slide. The bounds then hold only the centre line.
      if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
      {
        PlanLine(line, true, ref bc);
        if (!boundsOnly)
        {
          if (_opening.DoubleDoor)
          {
            DrawPlanPocketDoor(line.P0, line.GetMidPoint());
            DrawPlanPocketDoor(line.P1, line.GetMidPoint());
          }
          else
            DrawPlanPocketDoor(line.P0, line.P1);
        }
        return bc;
      }
      // _normal turned a quarter turn in XY gives the slide direction. A double door's halves move
      // apart by PocketDoorSlide each, and a single door's direction is reversed when HingeEnd is
      // 1.
      PointD slide = _normal.RotateXYMinus90() * DimDefs.PocketDoorSlide;
      if (_opening.DoubleDoor)
      {
        SplitAtMiddle(line, 0, out LineSeg door0, out LineSeg door1);
        PlanLine(door0.Translate(slide), boundsOnly, ref bc);
        PlanLine(door1.Translate(-slide), boundsOnly, ref bc);
      }
      else
      {
        if (_opening.HingeEnd == 1)
          slide = -slide;
        PlanLine(line.Translate(slide), boundsOnly, ref bc);
      }
      return bc;
    }
    // Overhead: the door line just past the wall face, wider than the opening by the overlap.
    BoundingCube DrawPlanOverhead(bool boundsOnly)
    {
      var bc = BoundingCube.Empty;
      PlanLine(GetOverheadDoor(), boundsOnly, ref bc);
      return bc;
    }
    #endregion
    /// <summary>
    /// Draws a curved pocket door between startPt and midPt as two arcs, half a door thickness
    /// inside and outside the radius of that stretch of wall arc. Each end is closed by a radial
    /// line between the two radii. midPt is first constrained onto the wall arc so the second cap
    /// meets the arcs.
    /// </summary>
    void DrawPlanPocketDoor(PointD startPt, PointD midPt)
    {
      Dimensioned owner = _opening.GetOwner();
      double span = DimDefs.DoorThickness * 0.5;
      Arc arc = WallOpening.HelperGetArcInfo(owner);
      Arc rightArc = arc.GetArcSplitOnPoints(startPt, midPt);
      double radius = rightArc.Radius;
      Arc drawArc = rightArc.GetArcWithDiffRadius(radius - span);
      _pEngine.Arc(drawArc.Center, drawArc.Radius, RenderFillType.RFT_NONE,
        drawArc.StartAngle, drawArc.EndAngle);
      drawArc = rightArc.GetArcWithDiffRadius(radius + span);
      _pEngine.Arc(drawArc.Center, drawArc.Radius, RenderFillType.RFT_NONE,
        drawArc.StartAngle, drawArc.EndAngle);
      PointD p0 = arc.GetPointWithRadius(startPt, radius - span);
      PointD p1 = arc.GetPointWithRadius(startPt, radius + span);
      _pEngine.Line(p0, p1);
      arc.ConstrainPointToArc(ref midPt);
      p0 = arc.GetPointWithRadius(midPt, radius - span);
      p1 = arc.GetPointWithRadius(midPt, radius + span);
      _pEngine.Line(p0, p1);
    }
    #region Surface Generation Methods
    /// <summary>
    /// Builds standard and gate leaves the same way as the plan. The centre polygon is pulled in by
    /// DoorGap in Z, a double door is split vertically, and the leaves are rotated by RotateDoors.
    /// The hinge offset is passed negated as the offset direction of Get3DDoor. The second leaf
    /// polyN is emitted only for a double door.
    /// </summary>
    void Get3DStd(PolygonDisplaySet polySet)
    {
      Polygon poly = _opening.GetCenterPoly();
      Polygon polyN = new Polygon();
      double offset = GetHingedDoorOffset();
      InflateZ(poly, -DimDefs.DoorGap, -DimDefs.DoorGap);
      PointD normal = _normal;
      if (_opening.DoubleDoor)
      {
        SplitRectVert(poly, polyN, 0, 0);
        PointD normalN = _normal;
        RotateDoors(poly, polyN, ref normal, ref normalN, true, 0, false,
          _opening.DoorAngle);
        Get3DDoor(polyN, ref normalN, -offset, true, polySet);
      }
      else
      {
        PointD normal2 = PointD.Origin;
        RotateDoors(poly, polyN, ref normal, ref normal2, false, 0, false,
          _opening.DoorAngle);
      }
      Get3DDoor(poly, ref normal, -offset, true, polySet);
    }
    void Get3DBifold(PolygonDisplaySet polySet)
    {
      Polygon poly = _opening.GetCenterPoly();
      if (_opening.DoubleDoor)
      {
        Polygon poly2 = new Polygon();
        SplitRectVert(poly, poly2, 0, 0);
        Get3DBifoldDoor(poly, 0, polySet);
        Get3DBifoldDoor(poly2, 1, polySet);
      }
      else
      {
        Get3DBifoldDoor(poly, _opening.HingeEnd, polySet);
      }
    }
    void Get3DBifoldDoor(Polygon poly, int hingeEnd, PolygonDisplaySet polySet)
    {
      // The span is worked on as a new Polygon built from the caller's, is pulled in by DoorGap
      // and is moved by the hinge offset before splitting. This follows the same steps as
      // DrawPlanBifoldDoor.
      Polygon poly2 = new Polygon(poly);
      Polygon polyN = new Polygon();
      double offset = GetHingedDoorOffset();
      InflateZ(poly2, -DimDefs.DoorGap, -DimDefs.DoorGap);
      PointD v0 = _normal * offset;
      poly2.Translate(v0);
      SplitRectVert(poly2, polyN, 0, 0);
      PointD normalN = _normal;
      PointD normalf = _normal;
      RotateDoors(poly2, polyN, ref normalN, ref normalf, true, 0, false,
        _opening.DoorAngle);
      MoveBifoldDoors(poly2, polyN, normalN, normalf,
        offset, hingeEnd);
      Get3DDoor(poly2, ref normalN, -offset, true, polySet);
      Get3DDoor(polyN, ref normalf, -offset, true, polySet);
    }
    void Get3DSliding(PolygonDisplaySet polySet)
    {
      // An arced wall uses curved solids instead of the split rectangle.
      if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
      {
         Get3DArcSliding(polySet);
        return;
      }
      Polygon poly = _opening.GetCenterPoly();
      Polygon polyN = new Polygon();
      PointD normal = _normal;
      InflateZ(poly, -DimDefs.DoorGap, -DimDefs.DoorGap);
      // The panels are split with an argument of twice the door thickness, and then moved apart by
      // half a thickness along _normal. DoorRotatesCW swaps which panel goes to which side, as in
      // the plan.
      SplitRectVert(poly, polyN, -DimDefs.DoorThickness * 2, 0);
      normal *= DimDefs.DoorThickness / 2;
      if (_opening.DoorRotatesCW)
      {
        normal = -normal;
      }
      poly.Translate(normal);
      polyN.Translate(-normal);
      Get3DDoor(poly, ref _normal, 0, true, polySet);
      Get3DDoor(polyN, ref _normal, 0, true, polySet);
    }
    void Get3DDutch(PolygonDisplaySet polySet)
    {
      double offset = GetHingedDoorOffset();
      Polygon poly = _opening.GetCenterPoly();
      Polygon polyN = new Polygon();
      Polygon polyN2 = new Polygon();
      Polygon polyN3 = new Polygon();
      PointD normal = _normal;
      PointD normalN = _normal;
      PointD normalN2 = _normal;
      PointD normalN3 = _normal;
      InflateZ(poly, -DimDefs.DoorGap, -DimDefs.DoorGap);
      PointD origin = poly.P0;
      // The leaf is divided at half the opening height above its first corner, with a DoorGap
      // crack. According to the comments below, polyN2 is the bottom piece.
      SplitRectHoriz(poly, polyN2, origin.Z + _opening.Height / 2, DimDefs.DoorGap);
      if (_opening.DoubleDoor)
      {
        SplitRectVert(poly, polyN, 0, 0);
        SplitRectVert(polyN2, polyN3, 0, 0);
        // The upper leaves are given the explicit angle Angle.QuickAngle(10), which RotateDoors
        // uses in place of the door angle because it is positive. The lower leaves pass 0 and so
        // open to the door angle.
        RotateDoors(poly, polyN, ref normal, ref normalN, true, Angle.QuickAngle(10), false,
          _opening.DoorAngle);
        RotateDoors(polyN2, polyN3, ref normalN2, ref normalN3, true, 0, false,
          _opening.DoorAngle);
        Get3DDoor(polyN, ref normalN, -offset, true, polySet);
        // Add in louver for bottom piece
        _doLouver = true;
        // Bottom pieces are built with fullDoor false, so Get3DPanel gives them no wide bottom
        // rail. _doLouver is cleared right after each call so later panels are not affected.
        Get3DDoor(polyN3, ref normalN3, -offset, false, polySet);
        _doLouver = false;
      }
      else
      {
        RotateDoors(poly, polyN, ref normal, ref normalN, false, 
          Angle.QuickAngle(10), false, _opening.DoorAngle);
        RotateDoors(polyN2, polyN3, ref normalN2, ref normalN3, false, 0, false,
          _opening.DoorAngle);
      }
      Get3DDoor(poly, ref normal, -offset, true, polySet);
      // Add in louver for bottom piece
      _doLouver = true;
      Get3DDoor(polyN2, ref normalN2, -offset, false, polySet);
      _doLouver = false;
    }
    // DRAW POCKET DOOR
    void Get3DPocket(PolygonDisplaySet polySet)
    {
      // On an arced wall the pocket door is built from curved solids. Otherwise the door is
      // translated along the wall, as in the plan symbol.
      if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
      {
        Get3DArcPocket(polySet);
        return;
      }
      Polygon poly = _opening.GetCenterPoly();
      InflateZ(poly, -DimDefs.DoorGap, -DimDefs.DoorGap);
      // This is the same slide vector as DrawPlanPocket, so the 3D leaves land where the plan
      // symbol shows them.
      PointD v0 = _normal.RotateXYMinus90() * DimDefs.PocketDoorSlide;
      if (_opening.DoubleDoor)
      {
        Polygon polyN = new Polygon();
        SplitRectVert(poly, polyN, 0, 0);
        poly.Translate(v0);
        polyN.Translate(-v0);
        Get3DDoor(polyN, ref _normal, 0, true, polySet);
      }
      else
      {
        if (_opening.HingeEnd == 1)
        {
          v0 = -v0;
        }
        poly.Translate(v0);
      }
      Get3DDoor(poly, ref _normal, 0, true, polySet);
    }
    void Get3DOverhead(PolygonDisplaySet polySet)
    {
      if (WallOpening.HelperIsArcedWall(_opening.GetOwner()))
      {
        Get3DArcOverhead(polySet);
        return;
      }
      // The rectangle takes its base from the overhead door line and raises both ends to the
      // height of the centre polygon's P2. Side 1's Z component is then the door height.
      LineSeg line = GetOverheadDoor();
      PointD p0 = line.GetPoint(0);
      PointD p1 = line.GetPoint(1);
      Polygon poly = _opening.GetCenterPoly();
      poly.P0 = p0;
      poly.P1 = p1;
      PointD v0 = poly.P2;
      p0 = p0.SetZ(v0.Z);
      p1 = p1.SetZ(v0.Z);
      poly.P2 = p1;
      poly.P3 = p0;
      v0 = poly.GetSideNonNormalizedVector(1);
      // The section count is height divided by OverheadDoorSection, rounded to the nearest whole
      // number. For example, a height of 84 with sections of 21 gives (84 + 10.5) / 21 = 4.5,
      // which truncates to 4 sections of 21 each. A door shorter than half a section gets 0
      // sections, and nothing is built.
      int count = (int)((v0.Z + DimDefs.OverheadDoorSection / 2d) / DimDefs.OverheadDoorSection);
      if (count == 0)
        return;
      double height = v0.Z / count;
      v0 = poly.P0;
      double h0 = v0.Z;
      // Each pass cuts at the next multiple of height/count above the base, leaving an
      // OverheadDoorCrack gap. One part is emitted, and the other carries on as poly for the next
      // cut. The final part is emitted after the loop.
      for (int i = 0; i < count - 1; ++i)
      {
        h0 += height;
        Polygon polyN = new Polygon(poly);
        SplitRectHoriz(polyN, poly, h0, DimDefs.OverheadDoorCrack);
        Get3DDoor(polyN, ref _normal, 0, false, polySet);
      }
      Get3DDoor(poly, ref _normal, 0, false, polySet);
    }
    void Get3DArcOverhead(PolygonDisplaySet polySet)
    {
      LineSeg line = GetOverheadDoor();
      PointD p0 = line.GetPoint(0);
      PointD p1 = line.GetPoint(1);
      Dimensioned owner = _opening.GetOwner();
      Arc arc = WallOpening.HelperGetArcInfo(owner);
      Arc doorArc = arc.GetArcSplitOnPoints(p0, p1);
      double thickness = WallOpening.HelperThickness(owner) * 0.5;
      // The door arc is pulled in from the opening arc by half the wall thickness, the overhead
      // gap and half a door thickness, which sets it on the smaller-radius side.
      double radius = doorArc.Radius - thickness - DimDefs.OverheadDoorGap
        - DimDefs.DoorThickness * 0.5;
      double minZ = _opening.GetLowestZ();
      double height = _opening.Height;
      int count
        = (int)((height + DimDefs.OverheadDoorSection / 2d) / DimDefs.OverheadDoorSection);
      // The sections are stacked from the lowest Z. Each one starts newHeight plus one
      // OverheadDoorCrack above the one before, and all use the frame and panel set IDs.
      double newHeight = height / count;
      List<long> setIDs = new List<long>();
      setIDs.Add((long)GeomDoorFlags.GSID_DOOR_FRAME);
      setIDs.Add((long)GeomDoorFlags.GSID_DOOR_PANEL);
      doorArc = doorArc.GetArcWithDiffRadius(radius);
      for (int i = 0; i < count; ++i)
      {
        double minZi = minZ + i * (newHeight + DimDefs.OverheadDoorCrack);
        Get3DArcSolid(doorArc, minZi, newHeight, DimDefs.DoorThickness,
          _opening.GetTextureID(_pView), setIDs, polySet);
      }
    }
    void Get3DArcSliding(PolygonDisplaySet polySet)
    {
      Arc wallArc = _opening.GetOpeningArc(_opening.GetOwner());
      // minPt lies one door thickness past the arc's midpoint and maxPt one thickness before it.
      // The first panel runs from the arc start to minPt and the second from maxPt to the arc end,
      // so the two overlap by 2 × DoorThickness.
      double wallCenter = wallArc.Length * 0.5;
      PointD minPt = wallArc.GetPointOnArc(wallArc.StartPt,
        wallCenter + DimDefs.DoorThickness);
      PointD maxPt = wallArc.GetPointOnArc(wallArc.StartPt,
        wallCenter - DimDefs.DoorThickness);
      List<long> setIDs = new List<long>();
      double minZ = _opening.GetLowestZ();
      double height = _opening.Height;
      setIDs.Add((long)GeomDoorFlags.GSID_DOOR_FRAME);
      setIDs.Add((long)GeomDoorFlags.GSID_DOOR_PANEL);
      Arc rightArc = wallArc.GetArcSplitOnPoints(wallArc.StartPt, minPt);
      // The first panel moves half a door thickness to a smaller radius and the second half a
      // thickness to a larger one, so they pass each other. Both are trimmed by 2 in base, height
      // and thickness.
      Arc drawArc = rightArc.GetArcWithDiffRadius(rightArc.Radius
        - DimDefs.DoorThickness * 0.5);
      Get3DArcSolid(drawArc, minZ + 2, height - 2,  DimDefs.DoorThickness - 2,
        _opening.GetTextureID(_pView), setIDs, polySet);
      rightArc = wallArc.GetArcSplitOnPoints(maxPt, wallArc.EndPt);
      drawArc = rightArc.GetArcWithDiffRadius(rightArc.Radius
        + DimDefs.DoorThickness * 0.5);
      Get3DArcSolid(drawArc, minZ + 2, height - 2, DimDefs.DoorThickness - 2,
        _opening.GetTextureID(_pView), setIDs, polySet);
    }
    void Get3DArcPocket(PolygonDisplaySet polySet)
    {
      Arc wallArc = _opening.GetOpeningArc(_opening.GetOwner());
      Arc arc = WallOpening.HelperGetArcInfo(_opening.GetOwner());
      PointD center = arc.StartPt;
      // Positions are distances along the owner's full arc, measured from its start point.
      // wallStart is where the opening begins.
      double wallStart = center.DistanceAlongArc2D(wallArc.StartPt, arc.Center);
      double wallLength = wallArc.Length;
      // For example, with wallStart 50, an opening length of 36 and a slide of 30, a single door
      // spans 80 to 116. A double door's far half spans 98 to 116 and its near half spans 20 to
      // 38, moving in opposite directions.
      if (_opening.DoubleDoor == false)
      {
        PointD minPt = arc.GetPointOnArc(arc.StartPt,
          wallStart + DimDefs.PocketDoorSlide);
        PointD maxPt = arc.GetPointOnArc(arc.StartPt,
          wallStart + wallLength + DimDefs.PocketDoorSlide);
        Get3DArcPocketDoor(arc, minPt, maxPt, polySet);
      }
      else
      {
        PointD minPt = arc.GetPointOnArc(arc.StartPt,
          wallStart + DimDefs.PocketDoorSlide + wallLength / 2);
        PointD maxPt = arc.GetPointOnArc(arc.StartPt,
          wallStart + wallLength + DimDefs.PocketDoorSlide);
        Get3DArcPocketDoor(arc, minPt, maxPt, polySet);
        minPt = arc.GetPointOnArc(arc.StartPt,
          wallStart - DimDefs.PocketDoorSlide);
        maxPt = arc.GetPointOnArc(arc.StartPt,
          wallStart + wallLength / 2 - DimDefs.PocketDoorSlide);
        Get3DArcPocketDoor(arc, minPt, maxPt, polySet);
      }
    }
    void Get3DArcPocketDoor(Arc wallArc, PointD startPt, PointD endPt,
      PolygonDisplaySet polySet)
    {
      // The door solid covers the whole opening height from the lowest Z, with no door gap taken
      // off.
      Arc doorArc = wallArc.GetArcSplitOnPoints(startPt, endPt);
      double minZ = _opening.GetLowestZ();
      List<long> setIDs = new List<long>();
      setIDs.Add((long)GeomDoorFlags.GSID_DOOR_FRAME);
      setIDs.Add((long)GeomDoorFlags.GSID_DOOR_PANEL);
      Get3DArcSolid(doorArc, minZ, _opening.Height,
        DimDefs.DoorThickness, _opening.GetTextureID(_pView), setIDs, polySet);
    }
    #endregion
    /// <summary>
    /// Starts at the free end and steps the vector from pivot to free end one integer angle unit at
    /// a time, through Angle.QuickCos and QuickSin, until the step count equals angle. The strip
    /// has |angle| + 1 points; for example, −3 gives 4 points. An angle of 0 gives a single point.
    /// </summary>
    void DrawPlanArc(LineSeg line, int end, int angle)
    {
      Polygon poly = new Polygon();
      PointD p = line.GetPoint(end);
      PointD p0 = line.GetPoint(end.Other());
      PointD normal = PointD.Vector(p, p0);
      poly.AddPoint(p0);
      int dir = (angle > 0) ? 1 : -1;
      int i = 0;
      while (i != angle)
      {
        i += dir;
        PointD v0 = normal.RotateXY(Angle.QuickCos(i), Angle.QuickSin(i));
        p0 = p + v0;
        poly.AddPoint(p0);
      }
      _pEngine.LineStrip(poly.GetPoints());
    }
    /// <summary>
    /// Half the owner's wall thickness, signed to the swing side. The value is negated when
    /// HingeEnd is 0 without clockwise rotation, or when HingeEnd is 1 with clockwise rotation. For
    /// example, a wall thickness of 6 gives +3 or −3.
    /// </summary>
    double GetHingedDoorOffset()
    {
      double offset = WallOpening.HelperThickness(_opening.GetOwner()) * 0.5;
      if ((_opening.HingeEnd == 0 && !_opening.DoorRotatesCW)
        || (_opening.HingeEnd == 1 && _opening.DoorRotatesCW))
      {
        offset = -offset;
      }
      return offset;
    }
    int RotateDoors(ref LineSeg door0, ref LineSeg door1, ref PointD normal0,
      ref PointD normal1, bool dbl, int angle, bool getBoundsOnly, 
      DoorAngleID doorAngle)
    {
      PointD p;
      // A positive angle argument overrides the door angle. Clockwise rotation negates it, and a
      // double door with HingeEnd 1 negates it again, so two negations cancel out.
      int rotateAngle = (angle > 0) ? angle : Angle.QuickAngle((int)doorAngle);
      if (_opening.DoorRotatesCW)
      {
        rotateAngle = -rotateAngle;
      }
      if (dbl)
      {
        rotateAngle = (_opening.HingeEnd == 0) ? rotateAngle : -rotateAngle;
        // door0 and its normal turn by the signed angle about door0.P0, while door1 and its normal
        // turn the opposite way about door1.P1. The returned value is door0's angle, which
        // DrawPlanArc needs in order to sweep back.
        p = door0.P0;
        door0 = door0.RotateXYCosSin(Angle.QuickCos(rotateAngle), 
          Angle.QuickSin(rotateAngle), p);
        normal0 = normal0.RotateXY(Angle.QuickCos(rotateAngle), Angle.QuickSin(rotateAngle));
        p = door1.P1;
        door1 = door1.RotateXYCosSin(Angle.QuickCos(-rotateAngle), 
          Angle.QuickSin(-rotateAngle), p);
        normal1 = normal1.RotateXY(Angle.QuickCos(-rotateAngle), Angle.QuickSin(-rotateAngle));
      }
      else
      {
        p = door0.GetPoint(_opening.HingeEnd);
        door0 = door0.RotateXYCosSin(Angle.QuickCos(rotateAngle), 
          Angle.QuickSin(rotateAngle), p); 
        normal0 = normal0.RotateXY(Angle.QuickCos(rotateAngle), Angle.QuickSin(rotateAngle));
      }
      return rotateAngle;
    }
    /// <summary>
    /// This is the polygon form of the segment overload above. It applies the same angles and
    /// pivots through the polygons' own RotateXYCosSin rather than assigning new values.
    /// </summary>
    int RotateDoors(Polygon door0, Polygon door1, ref PointD normal0,
      ref PointD normal1, bool dbl, int angle, bool getBoundsOnly,
      DoorAngleID doorAngle)
    {
      PointD p;
      int rotateAngle = (angle > 0) ? angle : Angle.QuickAngle((int)doorAngle);
      if (_opening.DoorRotatesCW)
      {
        rotateAngle = -rotateAngle;
      }
      if (dbl)
      {
        rotateAngle = (_opening.HingeEnd == 0) ? rotateAngle : -rotateAngle;
        p = door0.P0;
        door0.RotateXYCosSin(Angle.QuickCos(rotateAngle),
          Angle.QuickSin(rotateAngle), p);
        normal0 = normal0.RotateXY(Angle.QuickCos(rotateAngle), Angle.QuickSin(rotateAngle));
        p = door1.P1;
        door1.RotateXYCosSin(Angle.QuickCos(-rotateAngle),
          Angle.QuickSin(-rotateAngle), p);
        normal1 = normal1.RotateXY(Angle.QuickCos(-rotateAngle), Angle.QuickSin(-rotateAngle));
      }
      else
      {
        p = door0.GetPoint(_opening.HingeEnd);
        door0.RotateXYCosSin(Angle.QuickCos(rotateAngle),
          Angle.QuickSin(rotateAngle), p);
        normal0 = normal0.RotateXY(Angle.QuickCos(rotateAngle), Angle.QuickSin(rotateAngle));
      }
      return rotateAngle;
    }
    void MoveBifoldDoors(ref LineSeg door0, ref LineSeg door1,
      PointD doorNormal0, PointD doorNormal1, double offsetDir, int hingeEnd)
    {
      // The hinge-end point is saved before door1 moves, so it can be restored afterwards.
      PointD p = PointD.Origin;
      if (hingeEnd == 1)
      {
        p = door1.P1;
      }
      // The target for door1.P0 starts at door0's free end and moves DoorGap along _normal turned
      // 90°. It then moves one door thickness along each leaf's normal, with signs set by the side
      // offsetDir is on. door1 is translated so its P0 lands on that target.
      PointD v0 = _normal.RotateXY90() * DimDefs.DoorGap;
      PointD v1 = door0.P1 + v0;
      v0 = doorNormal0 * ((offsetDir > 0) ? (-DimDefs.DoorThickness) : DimDefs.DoorThickness);
      v1 = v1 + v0;
      v0 = doorNormal1 * ((offsetDir > 0) ? DimDefs.DoorThickness: (-DimDefs.DoorThickness));
      v1 = v1 + v0;
      v0 = PointD.Vector(door1.P0, v1);
      door1 = door1.Translate(v0);
      // When hinged at end 1, both leaves are shifted so door1.P1 returns to its original spot.
      // The fold then hangs from that end.
      if (hingeEnd == 1)
      {
        v0 = PointD.Vector(door1.P1, p);
        door0 = door0.Translate(v0);
        door1 = door1.Translate(v0);
      }
    }
    /// <summary>
    /// This is the polygon form of the segment overload above, with the same steps and the same
    /// order.
    /// </summary>
    void MoveBifoldDoors(Polygon door0, Polygon door1,
      PointD doorNormal0, PointD doorNormal1, double offsetDir, int hingeEnd)
    {
      PointD p = PointD.Origin;
      if (hingeEnd == 1)
      {
        p = door1.P1;
      }
      PointD v0 = _normal.RotateXY90() * DimDefs.DoorGap;
      PointD v1 = door0.P1 + v0;
      v0 = doorNormal0 * ((offsetDir > 0) ? (-DimDefs.DoorThickness) : DimDefs.DoorThickness);
      v1 = v1 + v0;
      v0 = doorNormal1 * ((offsetDir > 0) ? DimDefs.DoorThickness : (-DimDefs.DoorThickness));
      v1 = v1 + v0;
      v0 = PointD.Vector(door1.P0, v1);
      door1.Translate(v0);
      if (hingeEnd == 1)
      {
        v0 = PointD.Vector(door1.P1, p);
        door0.Translate(v0);
        door1.Translate(v0);
      }
    }
    LineSeg GetOverheadDoor()
    {
      double offset = GetHingedDoorOffset();
      LineSeg centerLine = _opening.GetCenterLine();
      // The centre line moves to the wall face, then a further OverheadDoorGap plus half a door
      // thickness in the same direction. For example, a wall thickness of 6, a gap of 1 and a door
      // thickness of 2 give −3 + −2 = −5 along _normal.
      double deltaOffset = DimDefs.OverheadDoorGap + DimDefs.DoorThickness / 2;
      if (offset < 0)
      {
        deltaOffset = -deltaOffset;
      }
      PointD v0 = _normal * (offset + deltaOffset);
      LineSeg line = centerLine.Translate(v0);
      v0 = _normal;
      // Both ends are then extended by OverheadDoorOverlap along _normal turned 90°, so the door
      // is wider than the opening.
      v0 = v0.RotateXY(Angle.Turn.Deg90_0);
      v0 = v0.Multiply(DimDefs.OverheadDoorOverlap);
      PointD p0 = line.P0;
      p0 = p0 - v0;
      PointD p1 = line.P1;
      p1 = p1 + v0;
      return new LineSeg(p0, p1);
    }
    void Get3DDoor(Polygon poly, ref PointD normal, double offsetDir, bool fullDoor,
      PolygonDisplaySet polySet)
    {
      // Every leaf gets a door-thickness solid in the frame and edges sets. The four panel styles
      // add a framed panel, and any other style adds a second solid in the panel and grid sets.
      Get3DSolid(poly, ref normal, DimDefs.DoorThickness, offsetDir,
        (int)GeomDoorFlags.GSID_DOOR_FRAME, (int)GeomDoorFlags.EDGES, 1, polySet);
      switch (_opening.DoorStyle)
      {
        case DoorStyleID.STANDARD:
        case DoorStyleID.SKT_DS_PANEL:
        case DoorStyleID.COTTAGE:
        case DoorStyleID.QUEEN_ANNE:
          Get3DPanel(poly, normal, offsetDir, fullDoor, polySet);
          break;
        default:
          Get3DSolid(poly, ref normal, DimDefs.DoorThickness, offsetDir,
            (int)GeomDoorFlags.GSID_DOOR_PANEL, (int)GeomDoorFlags.GRID, 1, polySet);
          break;
      }
    }
    void Get3DPanel(Polygon poly, PointD normal, double offsetDir, bool fullDoor,
      PolygonDisplaySet polySet)
    {
      var section = new Polygon[3];
      for (int i = 0; i < section.Length; ++i)
      {
        section[i] = new Polygon();
      }
      FRAME_INFO frameInfo = new FRAME_INFO();
      double width;
      switch (_opening.DoorType)
      {
        default: width = DimDefs.DoorPanelFrame; break;
        case DoorTypeID.SKT_DT_BIFOLD: width = DimDefs.BifoldPanelFrame; break;
        case DoorTypeID.SKT_DT_OVERHEAD: width = DimDefs.OverheadPanelFrame; break;
      }
      // The bottom rail width is 2.5 times the frame width for full doors, except cottage doors.
      // For example, a width of 3 gives 7.5.
      double width0 = (fullDoor && _opening.DoorStyle != DoorStyleID.COTTAGE)
        ? width / 2 * 5 : width;
      // A nonzero offsetDir moves the polygon half a door thickness along the normal, towards the
      // side given by its sign. Only the sign matters here.
      if (offsetDir != 0)
      {
        PointD v0 = normal * (DimDefs.DoorThickness / 2);
        if (offsetDir < 0)
        {
          v0 = -v0;
        }
        poly.Translate(v0);
      }
      frameInfo.poly.Set(poly);
      frameInfo.normal = normal;
      frameInfo.thickness = DimDefs.DoorThickness;
      frameInfo.frameWidth[0] = width0;
      frameInfo.frameWidth[1] = width;
      frameInfo.frameWidth[2] = width;
      frameInfo.frameWidth[3] = width;
      frameInfo.offsetDir = 0;
      frameInfo.doOuter = true;
      frameInfo.faceSetID = (int)GeomDoorFlags.GSID_DOOR_PANEL;
      frameInfo.edgeSetID = (int)GeomDoorFlags.GRID;
      Get3DFrame(frameInfo, polySet);
      // A cottage door fills the frame's inner area with a grid and has no crossbar or panels.
      if (_opening.DoorStyle == DoorStyleID.COTTAGE)
      {
        Get3DGrid(frameInfo.innerPoly, (int)GeomDoorFlags.GRID, polySet);
        return;
      }
      // The bottom rail is set back to the normal width so the crossbar and the panel stiles use
      // it.
      frameInfo.frameWidth[0] = width;
      GetHorizCrossbars(frameInfo, section, polySet);
      GetPanels(frameInfo, section, polySet);
    }
    void GetHorizCrossbars(FRAME_INFO frameInfo, Polygon[] section,
      PolygonDisplaySet polySet)
    {
      double crossWidth = frameInfo.frameWidth[0];

      section[0].Set(frameInfo.innerPoly);
      // The doorknob height is the frame base plus DoorknobHeight truncated to an integer. A
      // crossbar is added only when the inner area reaches above it by more than the crossbar
      // width plus MinDoorPanelHeight.
      double doorknob = frameInfo.poly.P0.Z + (int)DimDefs.DoorknobHeight;
      if (section[0].P2.Z > doorknob + crossWidth + DimDefs.MinDoorPanelHeight)
      {
        // The cut leaves a gap twice the crossbar width, and the solid built from the facing
        // corners of the two parts fills that gap. If there is no cut, section[1] stays as
        // created. section[2] is not filled here.
        SplitRectHoriz(section[0], section[1], doorknob, crossWidth * 2);
        var p = section[0].P3;
        var p0 = section[0].P2;
        var p1 = section[1].P1;
        var p2 = section[1].P0;
        Polygon polyS0 = new Polygon(p, p0, p1, p2);
        Get3DSolid(polyS0, ref frameInfo.normal, DimDefs.DoorThickness, 0,
          (int)GeomDoorFlags.GSID_DOOR_PANEL, (int)GeomDoorFlags.GRID, 0, polySet);
      }
    }
    void GetPanels(FRAME_INFO frameInfo, Polygon[] section, PolygonDisplaySet polySet)
    {
      for (int i = 0; i < 3; ++i)
      {
        // Only the first section of a panel-style door gets the inset panel, and only when
        // _doLouver is off. Every other section, and the dutch bottom leaves, get louvers.
        bool noLouver = (_opening.DoorStyle == DoorStyleID.SKT_DS_PANEL && i == 0)
          && _doLouver == false;
        if (section[i].IsEmpty())
          continue;
        Polygon poly = new Polygon(section[i]);
        PointD side = poly.GetSideNonNormalizedVector(0);
        double height = side.Magnitude;
        double hEnd;
        int count;
        if (_opening.DoorType == DoorTypeID.SKT_DT_OVERHEAD)
        {
          // On an overhead door, the target panel width is the section height scaled by
          // OVERHEAD_PANEL_WSCALE, with MinDoorPanelWidth as the lower limit. The count is rounded
          // to nearest, with a minimum of 1, and then the width is made even. For example, a
          // length of 96 with a target of 30 gives 3 panels of 32.
          double y = poly.GetSideNonNormalizedVector(1).Z * OVERHEAD_PANEL_WSCALE;
          hEnd = System.Math.Max(y, DimDefs.MinDoorPanelWidth);
          count = (int)((height + hEnd / 2) / hEnd);
          count = System.Math.Max(count, 1);
          hEnd = height / count;
        }
        else if (_opening.DoorStyle == DoorStyleID.QUEEN_ANNE)
        {
          // A Queen Anne door gets two panels once side 0 is at least twice MinDoorPanelWidth plus
          // the frame width.
          double x = (DimDefs.MinDoorPanelWidth * 2) + frameInfo.frameWidth[0];
          hEnd = 0;
          count = (height < x) ? 1 : 2;
        }
        else
        {
          hEnd = 0;
          count = 1;
        }
        int j;
        for (j = 1; j < count; ++j)
        {
          Polygon nextPolygon = new Polygon();
          // Each split takes off one panel, places a stile solid between it and the remainder, and
          // continues with the remainder. The last piece is emitted after the loop.
          SplitRectVert(poly, nextPolygon, frameInfo.frameWidth[0], hEnd);
          Polygon polyS1 = new Polygon(poly.P1, nextPolygon.P0, nextPolygon.P3, poly.P2);
          GetSinglePanel(poly, frameInfo.normal, noLouver, polySet);
          Get3DSolid(polyS1, ref frameInfo.normal, DimDefs.DoorThickness, 0,
            (int)GeomDoorFlags.GSID_DOOR_PANEL, (int)GeomDoorFlags.GRID, 1, polySet);
          poly = nextPolygon;
        }
        GetSinglePanel(poly, frameInfo.normal, noLouver, polySet);
      }
    }
    void GetSinglePanel(Polygon poly, PointD normal, bool noLouver,
      PolygonDisplaySet polySet)
    {
      Texture texture = new Texture(_opening.Host);
      var section = new Polygon [2];
      for (int i = 0; i < section.Length; ++i)
      {
        section[i] = new Polygon();
      }
      // A louvered panel is a single flat quad using texture ID 17 in the louver set. The back
      // face is that quad with its corners reordered and the normal negated, so it faces the other
      // way.
      if (_opening.DoorStyle == DoorStyleID.STANDARD
        || (_opening.DoorStyle == DoorStyleID.SKT_DS_PANEL && noLouver == false))
      {
        int texId = 17;
        {
          PointD org = poly.P0;
          PointD U = poly.GetSideNonNormalizedVector(1);
          polySet.Add(poly, normal, org, U, texId, (int)GeomDoorFlags.GSID_DOOR_LOUVERS);
        }
        Polygon polyB = new Polygon(poly.P1, poly.P0, poly.P3, poly.P2);
        {
          PointD org = poly.P0;
          PointD U = poly.GetSideNonNormalizedVector(1);
          polySet.Add(polyB, -normal, org, U, texId, (int)GeomDoorFlags.GSID_DOOR_LOUVERS);
        }
        return;
      }
      // Otherwise the panel is inset by DoorPanelBorder sideways and in Z. The inset is then
      // copied and the two copies moved DoorPanelThickness to either side, giving the front and
      // back panel faces.
      PointD v0 = normal.RotateXY90() * DimDefs.DoorPanelBorder;
      section[0].Set(poly);
      PointD p = section[0].P0 - v0;
      p = p.AddZ(DimDefs.DoorPanelBorder);
      section[0].P0 = p;
      p = section[0].P1 + v0;
      p = p.AddZ(DimDefs.DoorPanelBorder);
      section[0].P1 = p;
      p = section[0].P2 + v0;
      p = p.AddZ(-DimDefs.DoorPanelBorder);
      section[0].P2 = p;
      p = section[0].P3 - v0;
      p = p.AddZ(-DimDefs.DoorPanelBorder);
      section[0].P3 = p;
      section[1].Set(section[0]);
      v0 = normal * DimDefs.DoorPanelThickness;
      section[0].Translate(v0);
      section[1].Translate(-v0);
      int texID = _opening.GetTextureID(_pView);
      PointD origin = section[0].P0;
      var U0 = section[0].GetSideNonNormalizedVector(1);
      polySet.Add(section[0], normal, origin, U0,
        texID, (int)GeomDoorFlags.GSID_DOOR_PANEL);
      Polygon polyB0 = new Polygon(section[1].P1, section[1].P0, section[1].P3, section[1].P2);
      polySet.Add(polyB0, -normal, origin, U0,
        texID, (int)GeomDoorFlags.GSID_DOOR_PANEL);
      // Four bevel quads on each side join the panel outline to the front and back faces. The
      // corner order is reversed on the front side so each surface normal faces outward. All of
      // them go in the CROSSBAR set.
      for (int i = 0; i < 4; ++i)
      {
        for (int j = 0; j < 2; ++j)
        {
          PointD p0 = poly.GetPoint(i);
          PointD p1 = poly.CircGetPoint(i + 1);
          PointD p2 = section[j].CircGetPoint(i + 1);
          PointD p3 = section[j].GetPoint(i);
          Polygon polyS;
          if (j == 0)
          {
            polyS = new Polygon(p1, p0, p3, p2);
          }
          else
          {
            polyS = new Polygon(p0, p1, p2, p3);
          }
          PointD surfNormal = polyS.GetSurfaceNormal(false);
          polySet.Add(polyS, surfNormal, origin, U0,
            texID, (int)GeomDoorFlags.CROSSBAR);
        }
      }
    }

    void DrawGeomSet(GeomDoorFlags setID)
    {
      // Draw properties depend on the set ID, so they are applied before each set is rendered.
      SetDrawProps((int)setID);
      _pList.Render((long)setID, _pEngine, _pView.DisplayFlagsValue, _rft);
    }
    #endregion
  }
}
