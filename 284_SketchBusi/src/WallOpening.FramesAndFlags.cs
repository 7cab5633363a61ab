/*
 * Builds the frame polygons that join an opening's outline to its wall's center line or center
 * arc, and works out measurement points, surface area, drawing properties, groups and geometric
 * tests for the opening. The three GetFramePolygons methods gather surface polygons for each wall
 * side, choose a winding, and pass them to the BuildFramePolygons overloads, which emit one
 * four-point polygon per edge they keep. Much of the state is shared through _flags, whose bits
 * are read and written by the flag accessors here, and through _centerPoly, which callers copy
 * before changing. UpdateBaseHeight writes _baseHeight and _baseElevationInSU, and
 * CalcGoesToBottomOfWall later reads _baseElevationInSU.
 */
using System;
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
  public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
  {
    /// <summary>
    /// Side 0 surface polygons fill sideA and side 1 fill sideB. If the dot product of the wall
    /// normal and the first side 0 polygon's normal is at most zero (perpendicular included), side
    /// A is reversed and side B gets the opposite winding, so the two sets face away from each
    /// other.
    /// </summary>
    protected void GetFramePolygonsWall(WallBase wall, Polygons sideA, double floorHeightA, double ceiliingHeightA, Polygons sideB, double floorHeightB, double ceilingHeightB)
    {
      Polygons shapeA = GetSurfacePolys(wall, 0);
      Polygons shapeB = GetSurfacePolys(wall, 1);
      LineSeg centerLine = wall.GetCenterLine();
      // If either side has no polygons, both output lists are left untouched, even when the other
      // side has shape.
      if (shapeA.Count == 0 || shapeB.Count == 0) { return; }

      PointD surfaceNormal = shapeA[0].GetSurfaceNormal(false);
      bool reverseWinding = SktMathExt.LE(wall.GetNormal().DotProduct(surfaceNormal), 0.0);

      BuildFramePolygons(sideA, shapeA, centerLine, reverseWinding, floorHeightA, ceiliingHeightA);
      BuildFramePolygons(sideB, shapeB, centerLine, !reverseWinding, floorHeightB, ceilingHeightB);
    }

    /// <summary>
    /// Arced walls take their polygons from GetShapePolys per side and their winding from the arc's
    /// concavity, with side B flipped. No ceiling height is passed, because the arc overload only
    /// tests floor edges.
    /// </summary>
    protected void GetFramePolygonsArcedWall(WallBase wall, Polygons sideA, double floorHeightA, Polygons sideB, double floorHeightB)
    {
      Polygons surfA = new Polygons();
      Polygons surfB = new Polygons();

      GetShapePolys(surfA, 0);
      GetShapePolys(surfB, 1);

      Arc a = wall.GetArcInfo();
      bool concave = wall.IsArcConcave();

      BuildFramePolygons(sideA, surfA, a, concave, floorHeightA);
      BuildFramePolygons(sideB, surfB, a, !concave, floorHeightB);
    }

    /// <summary>
    /// Only sideA is filled here, and sideB is left as given. The outside normal is used when
    /// present, otherwise the face normal.
    /// </summary>
    protected void GetFramePolygonsExtSurf(ExteriorSurface extSurf, Polygons sideA, Polygons sideB)
    {
      Polygons shapeA = GetSurfacePolys(extSurf, 0);
      if (shapeA.Count == 0) { return; }

      PointD? n = extSurf.GetNormalOfOutside();
      if (!n.HasValue)
      {
        n = extSurf.GetFaceNormal();
      }

      // If both normal getters return null, n.Value throws InvalidOperationException.
      PointD normal = n.Value * 762 * 1;

      double floorHeight = extSurf.GetMinHeight();
      double ceilngHeight = extSurf.GetHeight();

      LineSeg centerLine = extSurf.Get2DSegment();
      // The center line is the surface's 2D segment moved opposite the scaled normal, so the
      // frame's far edge lies behind the surface.
      centerLine = centerLine.Translate(-normal);

      bool reverseWinding = false;
      // Unlike the wall case this test is strict (< 0), so a perpendicular normal keeps the normal
      // winding.
      if (n.Value.DotProduct(shapeA[0].GetSurfaceNormal()) < 0) { reverseWinding = true; }

      BuildFramePolygons(sideA, shapeA, centerLine, reverseWinding, floorHeight, ceilngHeight);
    }

    /// <summary>
    /// Works only for openings whose base height is zero. It emits frames for the edge from point 1
    /// to point 0 of each shape polygon lying at floor height, which are the edges the arc
    /// BuildFramePolygons skips for on-ground openings.
    /// </summary>
    public void GetFloorFramePolygonsArcedWall(WallBase wall, int wallSide, Polygons floorFramePolys)
    {
      if (!SktMathExt.EQ(BaseHeight, 0.0)) { return; }

      Room r = wall.GetRoom(wallSide);
      // Floor height comes from the room on wallSide, then from the room on the other side, and
      // falls back to 0 when neither side has a room.
      double floorHeight;
      if (r != null)
      {
        floorHeight = r.GetRoomBaseHeightInSketchUnits();
      }
      else
      {
        r = wall.GetRoom(1 - wallSide);
        if (r != null)
        {
          floorHeight = r.GetRoomBaseHeightInSketchUnits();
        }
        else
        {
          floorHeight = 0;
        }
      }

      Polygons surf = new Polygons();
      GetShapePolys(surf, wallSide);

      Arc a = wall.GetArcInfo();
      bool concave = wall.IsArcConcave();
      // Matches GetFramePolygonsArcedWall: side 0 uses the concavity as is and side 1 uses its
      // inverse.
      bool reverse = (wallSide == 0) ? concave : !concave;

      foreach (Polygon pp in surf)
      {
        GeomD p = (GeomD)pp;
        PointD pt1 = p.GetPoint(1);
        PointD pt0 = p.GetPoint(0);
        if (SktMathExt.EQ(pt1.Z, floorHeight) && SktMathExt.EQ(pt0.Z, floorHeight))
        {
          BuildFramePolygon(floorFramePolys, pt1, pt0, a, reverse);
        }
      }
    }

    /// <summary>
    /// Walks every edge of every opening polygon, wrapping from the last point to the first through
    /// CircGetPoint. For each edge it adds a quad from the surface edge to its XY projection on the
    /// center line, so a four-point polygon yields up to four quads. Edges are skipped when they
    /// lie on the floor of an on-ground opening or on a vertical wall edge. Ceiling edges are also
    /// skipped when the opening goes to the top and the owning group wall reports IsMissing.
    /// </summary>
    protected void BuildFramePolygons(Polygons framePolys, Polygons openPolys, LineSeg centerLine, bool reverseWinding, double floorHeight, double ceilingHeight)
    {
      bool onGround = SktMathExt.EQ(BaseHeight, 0.0);
      bool goesToTop = GoesToTopOfWall;

      foreach (Polygon p in openPolys)
      {
        for (int j = 0; j < p.Count; j++)
        {
          PointD pt0 = p.GetPoint(j);
          PointD pt1 = p.CircGetPoint(j + 1);
          
          // we can skip the floor section if the walls goe to the floor - there is nothing to draw
          if (onGround && SktMathExt.EQ(pt0.Z, floorHeight) && SktMathExt.EQ(pt1.Z, floorHeight))
          {
              continue;
          }

          if (IsEdgeOnVerticalWallEdge(pt0, pt1))
          {
            continue;
          }

          bool BelowCeiling = true;
          WallBase owner = GetGroupWall(false) as WallBase;

          // if this opening goes to the top of the wall,
          // we don't want to draw a border on the ceiling because the same
          // goes to the top of the wall, so we'd end up drawing lines on the
          // edges of the opening
          if (goesToTop && 
              owner != null && 
              owner.IsMissing())
          {
            // The ceiling is at floorHeight + ceilingHeight, so ceilingHeight counts from the
            // floor. For example, floor 100 and ceiling 2400 match edges whose two ends are both
            // at z 2500.
            if (SktMathExt.EQ(pt0.Z, floorHeight + ceilingHeight) &&
              SktMathExt.EQ(pt1.Z, floorHeight + ceilingHeight))
            {
              BelowCeiling = false;
            }
          }

            // The quad's far side is the edge's two ends projected onto the center line in XY.
            PointD cpt0 = centerLine.SnapPointXY(pt0);
          PointD cpt1 = centerLine.SnapPointXY(pt1);
          Polygon frame;
          if (BelowCeiling)
          {
            // Listing pt1 first reverses the quad's vertex order, which flips the side it faces.
            if (reverseWinding)
            {
              frame = new Polygon(pt1, pt0, cpt0, cpt1);
            }
            else
            {
              frame = new Polygon(pt0, pt1, cpt1, cpt0);
            }
            framePolys.Add(frame);
          }
        }
      }
    }

    /// <summary>
    /// Expects each polygon to have at least four points in a fixed order. End caps come only from
    /// the first polygon's 0–3 edge and the last polygon's 2–1 edge, so joins between consecutive
    /// polygons get no frame. With a single polygon, both caps come from it.
    /// </summary>
    protected void BuildFramePolygons(Polygons framePolys, Polygons openPolys, Arc centerArc, bool reverseWinding, double floorHeight)
    {
      if (openPolys.Count == 0) { return; }

      GeomD poly;

      poly = openPolys[0];
      PointD uPt0 = poly.GetPoint(0);
      PointD uPt1 = poly.GetPoint(3);
      BuildFramePolygon(framePolys, uPt0, uPt1, centerArc, reverseWinding);

      poly = openPolys[openPolys.Count - 1];
      uPt0 = poly.GetPoint(2);
      uPt1 = poly.GetPoint(1);
      BuildFramePolygon(framePolys, uPt0, uPt1, centerArc, reverseWinding);

      bool onGround = SktMathExt.EQ(BaseHeight, 0.0);

      foreach (Polygon p in openPolys)
      {
        poly = p;

        // The 3→2 edge of each polygon is always framed, while the 1→0 edge is dropped at floor
        // level for on-ground openings and is covered instead by GetFloorFramePolygonsArcedWall.
        uPt0 = poly.GetPoint(3);
        uPt1 = poly.GetPoint(2);
        BuildFramePolygon(framePolys, uPt0, uPt1, centerArc, reverseWinding);

        uPt0 = poly.GetPoint(1);
        uPt1 = poly.GetPoint(0);
        // we can skip the floor section if the walls goe to the floor - there is nothing to draw
        if (onGround && SktMathExt.EQ(uPt0.Z, floorHeight) && SktMathExt.EQ(uPt1.Z, floorHeight))
        {
          continue;
        }
        BuildFramePolygon(framePolys, uPt0, uPt1, centerArc, reverseWinding);
      }
    }

    /// <summary>
    /// Projects both surface points onto the arc with GetPointOnArc and joins them into a quad. The
    /// true branch here puts surfPt0 first, which is the opposite vertex order from the line
    /// overload's true branch.
    /// </summary>
    protected void BuildFramePolygon(Polygons framePolys, PointD surfPt0, PointD surfPt1, Arc centerArc, bool reverseWinding)
    {
      PointD cpt0 = centerArc.GetPointOnArc(surfPt0, true);
      PointD cpt1 = centerArc.GetPointOnArc(surfPt1, true);
      Polygon frame;
      if (reverseWinding)
      {
        frame = new Polygon(surfPt0, surfPt1, cpt1, cpt0);
      }
      else
      {
        frame = new Polygon(surfPt1, surfPt0, cpt0, cpt1);
      }
      framePolys.Add(frame);
    }

    /// <summary>
    /// Stores the arc before UpdatePosition so that the call receives the stored _wallArc.
    /// </summary>
    public void UpdatePositionForArc(PointD e0, PointD e1, in Arc wallArc)
    {
      _wallArc = wallArc;
      UpdatePosition(e0, e1, false, false, _wallArc);
    }

    public void Get3DMeasurementPoints(int openingSide, out PointD pt0, out PointD pt1)
    {
      Dimensioned pParent = GetOwner();
      // A copy is passed so the static overload can work on it without touching _centerPoly.
      Polygon openingPoly = new Polygon(_centerPoly);
      Get3DMeasurementPoints(pParent, openingPoly, openingSide, out pt0, out pt1);
    }

    /// <summary>
    /// Roof walls and arced walls can have several surface polygons, so those are fetched as a
    /// list. Other walls have one polygon, and if it is empty the raw surfaces are initialised and
    /// it is fetched again. The points themselves come from MeasurableHelper.
    /// </summary>
    public static void Get3DMeasurementPoints(Dimensioned pWall, Polygon openingPoly, int openingSide, out PointD pt0, out PointD pt1)
    {
      int side = HelperViewedSurface(pWall);
      
      Polygons surfacePolys;
      if (pWall.IsA(TypeID.RoofWall) || HelperIsArcedWall(pWall))
      {
        surfacePolys = HelperGetSurfacePolys(pWall, side);
      }
      else
      {
        Polygon surface = HelperGetSurfacePoly(pWall, side);
        if (surface.Count == 0)
        {
          HelperInitRawSurfaces(pWall);
          surface = HelperGetSurfacePoly(pWall, side);
        }
        Polygons list = new Polygons();
        
        list.Add(surface);
        surfacePolys = list;
      }

      MeasurableHelper.GetOutside3DMeasurementPointsRectangle(
        openingPoly,
        surfacePolys,
        openingSide,
        out pt0,
        out pt1);
    }

    /// <summary>
    /// An ExteriorSurface owner, or any owner that is not a WallBase, gets both points at the
    /// origin. For a WallBase the surfaces are gathered as in Get3DMeasurementPoints, moved into
    /// elevation space with ElevationTrans, and passed to the overload together with a copy of
    /// _centerPoly.
    /// </summary>
    public void GetElevationMeasurementPoints(int openingSide, out PointD pt0, out PointD pt1)
    {
      Dimensioned pWall = GetOwner();
      int side = HelperViewedSurface(pWall);
      //If the owner of the opening is an ExteriorSurface then the opening is already on the elevation view - NO MEASUREMENT POINT NEEDED
      if (pWall.IsA(TypeID.ExteriorSurface))
      {
        pt0 = PointD.Origin;
        pt1 = PointD.Origin;
        return;
      }

      Polygons surfacePolys;
      if (pWall.IsA(TypeID.RoofWall) || HelperIsArcedWall(pWall))
      {
        surfacePolys = HelperGetSurfacePolys(pWall, side);
      }
      else
      {
        Polygon surface = HelperGetSurfacePoly(pWall, side);
        if (surface.Count == 0)
        {
          HelperInitRawSurfaces(pWall);
          surface = HelperGetSurfacePoly(pWall, side);
        }
        Polygons list = new Polygons();
        list.Add(surface);
        surfacePolys = list;
      }
      if (pWall.IsA(TypeID.WallBase))
      {
        WallBase pWallBase = (WallBase)pWall;
        Transform t = pWallBase.ElevationTrans;
        surfacePolys.Transform(t);

        Polygon copyOpeningPoly = new Polygon(_centerPoly);
        GetElevationMeasurementPoints(copyOpeningPoly, surfacePolys, openingSide, out pt0, out pt1);
      }
      else
      {
        pt0 = PointD.Origin;
        pt1 = PointD.Origin;
      }
    }

    /// <summary>
    /// Mutates openingPoly by flattening its Z and forcing clockwise XY order, which is why callers
    /// pass a copy. It casts a segment from the midpoint of side openingSide along that side's
    /// direction rotated 90° and scaled by 127000. pt1 becomes the first crossing found in
    /// iteration order, which need not be the nearest one. If nothing is crossed, both points are
    /// set to the origin.
    /// </summary>
    public void GetElevationMeasurementPoints(Polygon openingPoly, Polygons surfacePolys, int openingSide, out PointD pt0, out PointD pt1)
    {
      openingPoly.SetZs(0.0);
      if (openingPoly.IsCCWXY())
      {
        openingPoly.Reverse();
      }

      LineSeg openingSideSegment = openingPoly.GetSide(openingSide);
      PointD openingSideNormal = openingSideSegment.GetVector();
      openingSideNormal = openingSideNormal.RotateXY90() * 127000d;

      pt0 = openingSideSegment.GetMidPoint();
      pt1 = pt0 + openingSideNormal;
      LineSeg ls = new LineSeg(pt0, pt1);
      foreach (Polygon currSurfPoly in surfacePolys)
      {
        for (int i = 0; i < currSurfPoly.Count; i++)
        {
          LineSeg surfSegment = currSurfPoly.GetSide(i);
          {
            // IntersectsXY writes pt1 even on a miss, which is why the origin is assigned again
            // after the loop.
            if (surfSegment.IntersectsXY(ls, out uint intersectFlags, out bool isCollinear, out pt1))
            {
              return;
            }
          }
        }
      }
      pt0 = PointD.Origin;
      pt1 = PointD.Origin;
    }

    public void FlipHorizontal()
    {
      Flip(true);
    }

    public void FlipVertical()
    {
      Flip(false);
    }

    /// <summary>
    /// For arced walls side and bDeducted are ignored, and the larger of the two sides' summed 3D
    /// shape areas is returned. Otherwise it picks polygons by view and owner, flattens each in
    /// place using the matrix from DeprecatedGetFlopXYMatrix, and sums the XY areas.
    /// </summary>
    public double CalcSurfaceArea(Dimensioned pWall, int side, bool bDeducted)
    {
      Polygons surfPolys;
      Transform first = new Transform();
      Transform last = new Transform();
      double area;
      if (HelperIsArcedWall(pWall))
      {
        Polygons shapeA = new Polygons();
        Polygons shapeB = new Polygons();

        GetShapePolys(shapeA, 0);
        GetShapePolys(shapeB, 1);

        double areaA = 0;
        double areaB = 0;
        foreach (Polygon poly in shapeA)
        {
          areaA += poly.Area();
        }
        foreach (Polygon poly in shapeB)
        {
          areaB += poly.Area();
        }

        // we want the bigger base area
        // the smaller base area in both cases is the abutment between the interior suface and the exterior surface
        if (areaA > areaB)
        {
          return areaA;
        }
        else
        {
          return areaB;
        }
      }
      if (HelperViewedInElevation(pWall))
      {
        // The surface polygon is used only when the opening goes to the top, so GoesToTopOfWall is
        // always true where it is passed here.
        Polygon poly = (GoesToTopOfWall ? GetSurfacePoly2(pWall, GoesToTopOfWall) : GetShapePoly());
        surfPolys = new Polygons();
        surfPolys.Add(poly);
      }
      else
      {
        Dimensioned pParent = GetOwner();
        // A roof wall owner asked for the undeducted area gets the plain shape polygon instead of
        // the wall's surface polygons.
        if (!bDeducted && pParent != null && pParent.IsA(TypeID.RoofWall))
        {
          Polygons grossPolys = new Polygons();
          grossPolys.Add(GetShapePoly());
          surfPolys = grossPolys;
        }
        else
        {
          surfPolys = GetSurfacePolys(pWall, side);
        }
      }
      area = 0.0;
      foreach (Polygon p in surfPolys)
      {
        p.DeprecatedGetFlopXYMatrix(first, last);
        p.Transform(first);
        area += p.AreaXY();
      }
      return area;
    }

    public double GetMaxRoomCeilingHeight()
    {
      Dimensioned pParent = GetOwner();
      if (pParent != null && pParent.IsA(TypeID.WallBase))
      {
        return ((WallBase)pParent).GetMaxOpeningHeight();
      }
      // Used when the owner is missing or is not a WallBase.
      return DimDefs.MaxOpeningHeight;
    }

    public DrawingProps GetDrawingProps()
    {
      // Opening types not listed below keep DEFAULT.
      DrawingProps props = DrawingProps.DEFAULT;
      switch (_openingType)
      {
        case WOPTypeID.SKT_WOP_DOOR:
          props = DrawingProps.DOOR_OPENING;
          break;
        case WOPTypeID.SKT_WOP_STANDARD:
          props = DrawingProps.WALL_OPENING;
          break;
        case WOPTypeID.SKT_WOP_WINDOW:
          props = DrawingProps.WINDOW_OPENING;
          break;
      }
      return props;
    }

    public bool SetDrawProps(DisplayParams dp, out RenderFillType rft)
    {
      int lProps = 0;
      if (base.Parent != null)
      {
        // The selective view flag tested is 4 for parents that are not exterior surfaces and 16
        // for exterior surfaces. When it is on, the props value 6 replaces the type-based props.
        // An opening without a parent always uses the type-based props.
        if ((!base.Parent.IsA(TypeID.ExteriorSurface) && IsSelectiveViewFlagOn(4u, dp.view)) ||
            (base.Parent.IsA(TypeID.ExteriorSurface) && IsSelectiveViewFlagOn(16u, dp.view)))
        {
          lProps = 6;
        }
        else
        {
          lProps = (int)GetDrawingProps();
        }
      }
      else
      {
        lProps = (int)GetDrawingProps();
      }

      return StandardSetDrawProps(dp, lProps, out rft);
    }

    public int GetGroupSide(bool bForceOther)
    {
      Dimensioned pWall = GetGroupWall(bForceOther);
      return GetGroupSide(pWall);
    }

    /// <summary>
    /// A null owner or an exterior surface gives 0. A wall that reports an exterior side gives the
    /// other side, and any other wall falls back to OpensToSide.
    /// </summary>
    public int GetGroupSide(Dimensioned pWall)
    {
      if (pWall == null || pWall.IsA(TypeID.ExteriorSurface))
      {
        return 0;
      }
      if (HelperIsExterior(pWall, out int side))
      {
        return SktMathExt.Other(side);
      }
      return OpensToSide();
    }

    /// <summary>
    /// Null groups are skipped. The type tests run in order, so the first one that matches decides
    /// which group is read: side 0 for roof walls and the GetGroupSide side for other walls.
    /// </summary>
    public Groups GetAllPossibleGroups()
    {
      Groups returnVal = new Groups();
      Dimensioneds walls = GetAllOverlapingWalls();
      foreach (Dimensioned pD in walls)
      {
        if (pD.IsA(TypeID.ExteriorSurface))
        {
          Group pGroup = pD.GetGroup();
          if (pGroup != null)
          {
            returnVal.Add(pGroup);
          }
        }
        else if (pD.IsA(TypeID.RoofWall))
        {
          RoofWall p = (RoofWall)pD;
          Group pGroup = p.GetGroup(0);
          if (pGroup != null)
          {
            returnVal.Add(pGroup);
          }
        }
        else if (pD.IsA(TypeID.WallBase))
        {
          WallBase p = (WallBase)pD;
          int side = GetGroupSide(p);
          Group pGroup = p.GetGroup(side);
          if (pGroup != null)
          {
            returnVal.Add(pGroup);
          }
        }
      }
      return returnVal;
    }

    public void DisplayWindowPane(DisplayParams dp)
    {
      // Only windows draw a pane, and all other types return at once.
      if (_openingType != WOPTypeID.SKT_WOP_WINDOW) { return; }

      Polygon copyPoly = GetShapePoly();
      dp.engine.DrawWindow(copyPoly);
    }

    /// <summary>
    /// If the owner is not a Wall, _wallArc keeps its previous value.
    /// </summary>
    public void UpdateArcInfo()
    {
      Dimensioned pParent = GetOwner();
      if (pParent != null && pParent.IsA(TypeID.Wall))
      {
        if (HelperIsArcedWall(pParent))
        {
          _wallArc = HelperGetArcInfo(pParent);
        }
        else
        {
          _wallArc = null;
        }
      }
    }

    /// <summary>
    /// Compares the first point of the opening with the first point of the chosen surface in
    /// elevation space. For example, a surface P0.Y of 100 and an opening P0.Y of 1000 give
    /// _baseHeight 900 and _baseElevationInSU 1000. Negative results are clamped to 0.
    /// </summary>
    public void UpdateBaseHeight()
    {
      Dimensioned pParent = GetOwner();
      if (pParent != null && (pParent.IsA(TypeID.Wall) || pParent.IsA(TypeID.ExteriorSurface)))
      {
        int utilSide = 0;
        if (HelperViewedInElevation(pParent))
        {
          utilSide = HelperViewedSurface(pParent);
        }
        HelperIsExterior(pParent, out var exterior);
        int surfToUseForHeight = utilSide;
        // When the viewed side is the exterior side, the height is measured against the other
        // side's surface.
        if (exterior != -1 && exterior == utilSide)
        {
          surfToUseForHeight = SktMathExt.Other(utilSide);
        }

        Polygon copyOpeningPoly = new Polygon(_centerPoly);
        Polygon surfPoly = HelperGetSurfacePoly(pParent, surfToUseForHeight);
        if (surfPoly.Count == 0)
        {
          if (pParent.IsA(TypeID.ExteriorSurface))
          {
            return;
          }
          // The wall is cloned so that InitRawSurfaces runs on the copy and leaves the owner's
          // surfaces unchanged.
          Wall pWall = pParent.CloneKeepIDs<Wall>();
          pWall.InitRawSurfaces();
          surfPoly = pWall.GetSurfacePoly(surfToUseForHeight);
        }

        Transform trans = new Transform();
        HelperGetElevationTransforms(pParent, trans, null, utilSide);
        surfPoly.Transform(trans);

        // The opening is transformed only when the owner isn't viewed in elevation, the same test
        // used in CalcGoesToBottomOfWall and IsCompletelyCoveringWall.
        if (!HelperViewedInElevation(pParent))
        {
          copyOpeningPoly.Transform(trans);
        }

        PointD surfPt = surfPoly.P0;
        PointD openPt = copyOpeningPoly.P0;

        double height = openPt.Y - surfPt.Y;
        _baseHeight = (height < 0 ? 0 : height);
        _baseElevationInSU = (openPt.Y < 0 ? 0 : openPt.Y);
      }
    }

    public bool GetCalcDimVars()
    {
      return SktMath.IsFlagOn(_flags, 8u);
    }

    public void SetCalcDimVars(bool calc)
    {
      SktMath.AssignFlag(ref _flags, 8u, calc);
    }

    /// <summary>
    /// Bit 16 selects side 1. If exactly one of bit 32 (door rotates CW) and bit 128 (reversed on
    /// wall) is set, the result is inverted. For example, 16 and 32 set with 128 clear gives 0, and
    /// 16, 32 and 128 all set gives 1.
    /// </summary>
    public int OpensToSide()
    {
      if (SktMath.IsFlagOn(_flags, 32) ^ SktMath.IsFlagOn(_flags, 128))
      {
        return (!SktMath.IsFlagOn(_flags, 16)) ? 1 : 0;
      }
      return SktMath.IsFlagOn(_flags, 16) ? 1 : 0;
    }

    public bool GetDoorRotatesCW()
    {
      return SktMath.IsFlagOn(_flags, 32u);
    }

    public void SetDoorRotatesCW(bool cw)
    {
      SktMath.AssignFlag(ref _flags, 32u, cw);
    }

    public bool IsMultiWallMode()
    {
      return GetAllOverlapingWalls().Count > 1;
    }

    public bool CalcGoesToTopOfWall(Dimensioned pWall)
    {
      // Drops the side, which is always 0.
      return CalcGoesToTopOfWall(pWall, out var side);
    }

    /// <summary>
    /// True when the opening's top (base height plus height) reaches the wall's height
    /// (HelperWallHeight); side is the wall side measured, always 0 here.
    /// </summary>
    public bool CalcGoesToTopOfWall(Dimensioned pWall, out int side)
    {
      side = 0;
      return pWall != null && SktMathExt.GE(BaseHeight + Height, HelperWallHeight(pWall));
    }

    /// <summary>
    /// For a wall other than Parent the answer is computed from the geometry. For Parent it is bit
    /// 64, and when checkEachSurface is true at least one side's ceiling bit (1024 or 2048) must
    /// also be set.
    /// </summary>
    public bool GetGoesToTopOfWall(Dimensioned wall, bool checkEachSurface)
    {
      if (!ReferenceEquals(Parent, wall))
      {
        return CalcGoesToTopOfWall(wall);
      }
      return SktMath.IsFlagOn(_flags, 64u) && (!checkEachSurface || SurfaceGoesToCeiling(wall, 0) || SurfaceGoesToCeiling(wall, 1));
    }

    /// <summary>
    /// For Parent this is only a zero test on BaseHeight with tolerance. Other walls are measured
    /// geometrically.
    /// </summary>
    public bool GetGoesToBottomOfWall(Dimensioned pWall, bool bUseHighestFloorSide)
    {
      if (ReferenceEquals(Parent, pWall))
      {
        return SktMathExt.EQ0(BaseHeight);
      }
      return CalcGoesToBottomOfWall(pWall, bUseHighestFloorSide);
    }

    /// <summary>
    /// In multi-wall mode it picks a reference polygon, then requires the polygon's bottom Z to lie
    /// within the opening's elevation span and the X extents to overlap once both are in elevation
    /// space. Touching extents count as overlapping. Outside multi-wall mode the result is only
    /// whether BaseHeight is at most zero.
    /// </summary>
    public bool CalcGoesToBottomOfWall(Dimensioned pWall, bool bUseHighestFloorSide)
    {
      BoundingCube bc = BoundingCube.Empty;
      Polygon poly = null;
      int side = 0;
      bool first = false;

      if (IsMultiWallMode())
      {
        if (pWall.IsA(TypeID.ExteriorSurface))
        {
          poly = ((ExteriorSurface)pWall).GetSurfacePolyCopy();
          bc = poly.GetBoundingCube();
        }
        else if (pWall.IsA(TypeID.RoofWall))
        {
          RoofWall rWall = (RoofWall)pWall;
          Polygons rwPolys = rWall.GetPolys();
          if (rwPolys.Count > 1)
          {
            // Combining changes the roof wall itself so that it has a single polygon to use.
            rWall.CombineWallPolys();
            rwPolys = rWall.GetPolys();
          }
          if (rwPolys.Count > 0)
          {
            poly = rwPolys[0];
            bc = poly.GetBoundingCube();
          }
        }
        else if (pWall.IsA(TypeID.WallBase))
        {
          WallBase pBase = (WallBase)pWall;
          WallSurfaces wSurfs = new WallSurfaces(pBase.GetWallSurfaces());
          foreach (WallSurface wSurf in wSurfs)
          {
            Polygon surfPoly = wSurf.GetSurfacePolyCopy();
            BoundingCube surfBC = surfPoly.GetBoundingCube();
            // bUseHighestFloorSide chooses the surface with the highest bottom Z, otherwise the
            // lowest. Only Lo is tracked here, because bc is recomputed from the chosen polygon
            // before any X test.
            if (!first || (bUseHighestFloorSide && surfBC.Lo.Z > bc.Lo.Z) || (!bUseHighestFloorSide && surfBC.Lo.Z < bc.Lo.Z))
            {
              first = true;
              bc = new BoundingCube(surfBC.Lo, bc.Hi);
              side = wSurf.Side;
              poly = surfPoly;
            }
          }
        }

        // For example, base elevation 0, Height 2000 and surface bottom 500 pass, because 0 ≤ 500
        // ≤ 2000.
        if (SktMathExt.LE(_baseElevationInSU, bc.Lo.Z) &&
            SktMathExt.GE(_baseElevationInSU + Height, bc.Lo.Z) &&
            !ReferenceEquals(poly, null))
        {
          Transform trans = new Transform();
          Polygon copyOpeningPoly = new Polygon();
          copyOpeningPoly.AddPoints(_centerPoly);
          HelperGetElevationTransforms(pWall, trans, null, side);
          if (!HelperViewedInElevation(pWall))
          {
            poly.Transform(trans);
          }
          if (!HelperViewedInElevation(GetOwner()))
          {
            copyOpeningPoly.Transform(trans);
          }

          bc = poly.GetBoundingCube();
          BoundingCube openingCube = copyOpeningPoly.GetBoundingCube();
          if (!SktMathExt.LT(openingCube.Hi.X, bc.Lo.X) && !SktMathExt.GT(openingCube.Lo.X, bc.Hi.X))
          {
            return true;
          }
        }
      }
      else if (SktMathExt.LE0(BaseHeight))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Null, roof walls, exterior surfaces, other types and sides without a room all give false.
    /// For a WallBase it compares the surface's top Z with the room's ceiling height using a plain
    /// &gt;= with no tolerance.
    /// </summary>
    public bool CalcSurfaceGoesToCeiling(Dimensioned pWall, int side)
    {
      if (pWall == null || pWall.IsA(TypeID.RoofWall) || pWall.IsA(TypeID.ExteriorSurface))
      {
        return false;
      }
      if (pWall.IsA(TypeID.WallBase))
      {
        WallBase pBase = (WallBase)pWall;
        Room pRoom = pBase.GetRoom(side);
        if (pRoom == null)
        {
          return false;
        }
        return pBase.GetSurfacePoly(side).GetMaxZ() >= pRoom.CeilingHeight;
      }
      return false;
    }

    /// <summary>
    /// Only answers for Parent, and any other wall gives false. Side 0 reads bit 1024, and any
    /// other side value reads bit 2048.
    /// </summary>
    public bool SurfaceGoesToCeiling(Dimensioned pWall, int side)
    {
      if (!ReferenceEquals(pWall, Parent))
      {
        return false;
      }
      if (side == 0)
      {
        return SktMath.IsFlagOn(_flags, 1024u);
      }
      return SktMath.IsFlagOn(_flags, 2048u);
    }

    /// <summary>
    /// For Parent it needs a door that goes to the top, with each surface checked except on
    /// staircase walls, an exact 0.0 base height, and both ends attached. Other walls need every
    /// vertex of the chosen surface, with Z dropped, to lie inside the opening shape in elevation
    /// space.
    /// </summary>
    public bool IsCompletelyCoveringWall(Dimensioned pWall)
    {
      if (pWall == null)
      {
        return false;
      }
      if (ReferenceEquals(pWall, Parent))
      {
        bool bAttachedTLeft = IsEndAttachedToVertex(pWall, 0);
        bool bAttachedTRight = IsEndAttachedToVertex(pWall, 1);
        return OpeningType == WOPTypeID.SKT_WOP_DOOR &&
          GetGoesToTopOfWall(pWall, !pWall.IsA(TypeID.StaircaseWall)) &&
          BaseHeight == 0.0 &&
          bAttachedTLeft &&
          bAttachedTRight;
      }

      Polygon copyOpeningPoly = GetShapePoly();
      Polygon surfPoly;
      int side = 0;
      if (pWall.IsA(TypeID.Wall))
      {
        Polygon poly0 = HelperGetSurfacePoly(pWall, 0);
        BoundingCube bc0 = poly0.GetBoundingCube();

        Polygon poly1 = HelperGetSurfacePoly(pWall, 1);
        BoundingCube bc1 = poly1.GetBoundingCube();

        // Side 1 is used when side 0's Z range reaches past side 1's in either direction,
        // otherwise side 0.
        if (bc0.Lo.Z < bc1.Lo.Z || bc0.Hi.Z > bc1.Hi.Z)
        {
          surfPoly = poly1;
          side = 1;
        }
        else
        {
          surfPoly = poly0;
          side = 0;
        }
      }
      else if (pWall.IsA(TypeID.RoofWall))
      {
        RoofWall rWall = (RoofWall)pWall;
        Polygons rwsfPolys = rWall.GetPolys();
        if (rwsfPolys.Count > 1)
        {
          rWall.CombineWallPolys();
          rwsfPolys = rWall.GetPolys();
        }
        if (rwsfPolys.Count == 0)
        {
          return false;
        }
        surfPoly = new Polygon(rwsfPolys[0]);
      }
      else
      {
        surfPoly = HelperGetSurfacePoly(pWall, 0);
      }

      Transform trans = new Transform();
      HelperGetElevationTransforms(pWall, trans, null, side);
      if (!HelperViewedInElevation(pWall))
      {
        surfPoly.Transform(trans);
      }

      if (!HelperViewedInElevation(GetOwner()))
      {
        copyOpeningPoly.Transform(trans);
      }
      Polygon copyPoly = new Polygon(copyOpeningPoly);

      copyPoly.SetZs(0.0);
      foreach (PointD pt in surfPoly)
      {
        if (!copyOpeningPoly.IsPtInside(pt.NoZ()))
        {
          return false;
        }
      }

      return true;
    }

    public bool IsValidNoRedo()
    {
      return !SktMath.IsFlagOn(_flags, 1);
    }

    /// <summary>
    /// For Parent it reads bit 2 for end 0 and bit 4 for other ends. For other walls it compares
    /// the opening's baseline ends with the wall's ends (openBLEnd0/1) by XY distance, crossing
    /// them when the opening is reversed on the wall.
    /// </summary>
    public bool IsEndAttachedToVertex(Dimensioned pWall, int end)
    {
      if (ReferenceEquals(Parent, pWall))
      {
        uint bit = (uint)((end != 0) ? 4 : 2);
        return SktMath.IsFlagOn(_flags, bit);
      }

      PointD openBLEnd0 = HelperGetBaseLineEndPoint(pWall, 0);
      PointD openBLEnd1 = HelperGetBaseLineEndPoint(pWall, 1);

      PointD opBLEnd0 = GetBaseLineEndPoint(0);
      PointD opBLEnd1 = GetBaseLineEndPoint(1);

      if (IsReversedOnWall())
      {
        if (end == 0)
        {
          return opBLEnd0.IsEqualByDistanceXY(openBLEnd1);
        }
        else
        {
          return opBLEnd1.IsEqualByDistanceXY(openBLEnd0);
        }
      }
      if (end == 0)
      {
        return opBLEnd0.IsEqualByDistanceXY(openBLEnd0);
      }
      return opBLEnd1.IsEqualByDistanceXY(openBLEnd1);
    }

    /// <summary>
    /// Null walls and walls other than Parent leave _flags unchanged.
    /// </summary>
    public void SetEndAttachedToVertex(Dimensioned pWall, int end, bool attached)
    {
      if (pWall == null)
      {
        return;
      }
      if (ReferenceEquals(Parent, pWall))
      {
        uint bit = (uint)((end != 0) ? 4 : 2);
        SktMath.AssignFlag(ref _flags, bit, attached);
      }
    }

    public bool IsReversedOnWall()
    {
      return SktMath.IsFlagOn(_flags, 128u);
    }

    public LineSeg GetCenterLine()
    {
      // Side 0 of the center polygon serves as the opening's center line.
      return _centerPoly.GetSide(0);
    }

    public Polygon GetCenterPoly()
    {
      // Returns a copy so that callers can change it without altering _centerPoly.
      return new Polygon(_centerPoly);
    }
  }
}
