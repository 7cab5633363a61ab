/*
 * Draws, hit-tests and measures a sector. It picks hidden or outlined display from the element
 * type and class, and it builds 3D render geometry from the interior polygon. It also rebuilds the
 * boundary walls and vertices from a new polygon, and it answers estimating variables such as
 * lengths, areas and volumes. CanSelect gates PlanSelect. PlanDisplay hands image-inspection
 * drawing to InspectionPlanDisplay. CameraDisplay fills the render list lazily from
 * GetSectorPolygonsGeometry before rendering it. SetSectorShapeAndUpdate builds the new vertices
 * and walls in temporary containers before it removes the old ones, so an early failure leaves the
 * current shape untouched.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;


using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;

namespace Sketch.Busi {
  public partial class Sector : Room, ICanMarkReplace {
    #region Selection on plan
    /// <summary>
    /// Chooses the pair of hide and outline flags that governs this sector and always returns true.
    /// Only the part of the element type before the first dot is compared, so PI_TYPE_TREE followed
    /// by ".anything" still counts as a tree. Otherwise the roof class gets roof flags, and every
    /// other sector falls back to reference-area flags.
    /// </summary>
    protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
    {
      if(!string.IsNullOrEmpty(_piElementType))
      {
        string element = _piElementType;
        int find = element.IndexOf(@".");
        // A dot at index 0 gives find == 0, which leaves the type string whole instead of cutting
        // it to an empty prefix.
        if(find > 0) element = element.Substring(0, find);

        if(element == PI_TYPE_TREE)
        {
          hide = SelectiveViewFlags.TREES_HIDE;
          outline = SelectiveViewFlags.TREES_OUTLINE;
          return true;
        }
      }

      if(_piElementClass == PI_CLASS_ROOF)
      {
        hide = SelectiveViewFlags.ROOFS_HIDE;
        outline = SelectiveViewFlags.ROOFS_OUTLINE;
      }
      else
      {
        hide = SelectiveViewFlags.REFERENCE_AREAS_HIDE;
        outline = SelectiveViewFlags.REFERENCE_AREAS_OUTLINE;
      }
      return true;
    }
    #endregion


    /// <summary>
    /// Returns 0 without hit-testing when the sector is hidden or outlined, or when it is an image
    /// rectangle. The out values are then left at the origin and 0.
    /// </summary>
    public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
    {
      intersectPt = PointD.Origin;
      t = 0.0;
      var vm = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
      if(vm == SelectiveViewMode.HIDE || vm == SelectiveViewMode.OUTLINE) return 0;
      if(IsImageRect) return 0;
      // An empty render list is filled through CameraDisplay first, so the base ray test runs
      // after the sector's geometry has been built.
      if(RenderListIsEmpty())
      {
        CameraDisplay(dp);
      }

      return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
    }

    /// <summary>
    /// Returns 2 for a hit and 0 for a miss. In image inspection mode the point is tested against
    /// the polygon projected into image space, and a sector that cannot be projected is never hit.
    /// Outside that mode the plain interior polygon is used.
    /// </summary>
    public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
    {
      if(!CanSelect(dp)) return 0;
      if(dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE))
      {
        var poly = TryGetPolygonInpectionMode();
        if(poly == null) return 0;
        if(!poly.IsPtInside(pt)) return 0;
      }
      else if(!_interiorPoly.IsPtInside(pt))
      {
        return 0;
      }

      return 2;
    }

    public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
    {
    }

    public override bool CanSelect(DisplayParams dp)
    {
      return CanSelect(dp, false);
    }

    /// <summary>
    /// Outside inspection mode, image rectangles are never selectable. Inside it, only image
    /// rectangles are, and they are judged as a "Test Square" of roof class because polygons carry
    /// no PI values of their own.
    /// </summary>
    public override bool CanSelect(DisplayParams dp, bool lblDisplay)
    {
      string piElementType = _piElementType;
      string piElementClass = _piElementClass;
      if(dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE))
      {
        if(!IsImageRect) return false;
        piElementType = "Test Square";
        piElementClass = PI_CLASS_ROOF;
      }
      else
      {
        if(IsImageRect) return false;
      }

      var vm = GetSelectiveViewMode(piElementType, piElementClass, dp, lblDisplay); //polygons don't get pi values so give it  fake

      bool renderMode = (vm == SelectiveViewMode.HIDE || vm == SelectiveViewMode.OUTLINE);
      bool planMode = dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);
      // The stairs test means that with VIEW_UNSET on only UnderStairs sectors can be selected,
      // and with it off only the others can. Vertical sectors are never selectable in a camera
      // view.
      if(renderMode || ((dp.view.Type == View.ViewType.Camera && IsVertical) || (!planMode && UnderStairs) || (planMode && !UnderStairs)))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Image rectangles are drawn only in inspection mode or with EXT_UNSET on. A return inside the
    /// using block leaves the whole method, so inspection mode and HIDE skip the dimension drawing
    /// at the end.
    /// </summary>
    public override void PlanDisplay(DisplayParams dp)
    {
      var inspectionMode = dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE);
      if(IsImageRect)
      {
        bool isValidSquare = ContainExteriorSurfaceID != 0;
        if(DamagedAreaShape.ShouldHideInCurrentInspectionMode(dp, this, isValidSquare)) return;
        if(!inspectionMode && !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
        {
          return;
        }
      }


      // Tags everything drawn inside the block with this sector's ID and resets the tag to 0 when
      // the block exits, including on an early return.
      using(new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "sector"), () => dp.engine.SetCurrentObjectID(0, @"")))
      {
        if(inspectionMode)
        {
          InspectionPlanDisplay(dp);
          return;
        }


        SelectiveViewMode vm = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
        if(vm == SelectiveViewMode.HIDE) return;

        bool zBelowFloor = SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) || (dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET) && !UnderStairs);
        // Z order 0 places the sector below the floor and 4 above it. Later steps raise it to 7
        // for symbols and image outlines, or set it to 3 for filled under-stairs areas.
        dp.engine.SetZOrder(zBelowFloor ? 0 : 4);

        RenderFillType fillType;

        if(IsImageRect)
        {
          dp.engine.SetZOrder(7);
          fillType = RenderFillType.RFT_OUTLINE;
          dp.engine.SetPenColor(SysCore.STDCOLOR_YELLOW);
          dp.engine.Polygon(_interiorPoly, fillType);
        }

        int symbolID = _symbolID;
        // A symbol ID that no longer resolves is treated as 0, so drawing falls through to the
        // plain polygon path instead of a missing symbol.
        if(symbolID > 0 && Symbols.GetSymbol(symbolID, Host) == null) symbolID = 0;
        if(symbolID > 0) dp.engine.SetZOrder(zBelowFloor ? 0 : 7);

        var defaultProps = vm == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.UNDERLAY;
        // When the standard draw properties report false, no fill, symbol or walls are drawn; only
        // the dimensions after the block follow.
        if(StandardSetDrawProps(dp, (int)defaultProps, out fillType))
        {
          if(vm == SelectiveViewMode.OUTLINE)
          {
            fillType = RenderFillType.RFT_OUTLINE;
          }
          else if(!IsValidOnRoof)
          {
            // Sectors not valid on a roof switch to roof draw properties, which can change
            // fillType.
            StandardSetDrawProps(dp, DrawingProps.ROOF, out fillType);
          }

          // vm cannot be HIDE at this point because of the earlier return, so this reduces to
          // UnderStairs.
          bool hideInFill = UnderStairs && (vm != SelectiveViewMode.HIDE);

          if(hideInFill)
          {
            bool infill = dp.view.IsDisplayFlagOn(DisplayFlags.VIEW_UNSET);
            DrawProps dp1 = DrawProps.GetDrawProp(infill ? DrawingProps.UNDERLAY : DrawingProps.SECTOR_SURFACE);
            dp1.SetProps(dp.engine);
            fillType = infill ? RenderFillType.RFT_FILL : RenderFillType.RFT_OUTLINE;
            if(infill) dp.engine.SetZOrder(3);
          }

          ISvgDraw svgDrawer = null;
          if(symbolID > 0 || fillType != RenderFillType.RFT_OUTLINE)
          {
            if(symbolID > 0)
            {
              #region DrawBitmap
              Polygon poly = new Polygon(_interiorPoly);
              // The polygon is rotated by minus the symbol angle so its bounding rectangle lines
              // up with the symbol, and Draw turns the result back by the same angle. For example,
              // an orientation angle of 90 gives angle 0 and no rotation.
              double angle = _orientation.Angle - 90.0;
              var ptCenter = poly.GetCenterPoint();
              poly.RotateXY((-angle).ToTurnDegrees(), ptCenter);
              BoundingCube bc = poly.GetBoundingCube();
              Rect rc = bc.GetRectXY();
              svgDrawer = AlgorithmFactory.NewSvgDraw(true);
              svgDrawer.OutlineOnly = fillType == RenderFillType.RFT_OUTLINE && !SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) && !SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET);
              svgDrawer.Dotted = zBelowFloor || SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET);
              svgDrawer.Underlay = vm == SelectiveViewMode.OUTLINE;

              // Only sectors that have a PI element type show a highlighted symbol when selected.
              if(!string.IsNullOrEmpty(PIElementType) && dp.view.IsObjSelected(ID))
              {
                svgDrawer.Highlighted = true;
              }

              svgDrawer.Draw(dp, symbolID, rc, ptCenter, angle);
              #endregion
            }
            else
            {
              if(vm != SelectiveViewMode.OUTLINE && !hideInFill)
              {
                // This reloads the underlay properties and overrides their fill. Holes always fill
                // white. A custom area colour is used only when it differs from the global sector
                // default, and also either no texture is set or the colour is valid.
                StandardSetDrawProps(dp, DrawingProps.UNDERLAY, out fillType, out bool useBaseColor);
                if(_hole) dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
                else if(!useBaseColor)
                {
                  var isGlobalDefaultColor = (_refAreaColor == DrawProps.GetDrawProp(DrawingProps.SECTOR_SURFACE).FillColor);
                  if(!isGlobalDefaultColor && (_refAreaTextureID == 0 || _refAreaColor != SysCore.InvalidColor))
                  {
                    dp.engine.SetFillColor(_refAreaColor);
                  }
                }
              }

              dp.engine.Polygon(_interiorPoly, fillType);
            }
          }

          // Both operands test the same flag, so the walls are drawn only when DRAW_UNSET is on.
          if(SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET) ||
            SktMath.IsFlagOn(dp.dispFlags, DisplayFlags.DRAW_UNSET))
          {
            foreach(var w in GetWalls()) w.PlanDisplay(dp);
          }
        }
      }

      PlanDisplayDimensioned(dp);
    }
    /// <summary>
    /// Draws each cached inspection item with a solid line style. When the level has no cache for
    /// this sector, nothing is drawn.
    /// </summary>
    private void InspectionPlanDisplay(DisplayParams dp)
    {
      var piInfosCache = GetInspectionDrawInfoCache(dp);
      if(piInfosCache == null)
      {
        return;
      }
      dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
      foreach(var item in piInfosCache)
      {
        item.Draw(dp);
      }
    }

    public override bool IsImageInspectionType()
    {
      return IsImageRect;
    }
    public override string GetImageInspectionImageId()
    {
      return _imageInspectionImageId;
    }
    public string ImageInspectionImageId
    {
      set { _imageInspectionImageId = value; }
    }

    /// <summary>
    /// Drops this sector's cached inspection drawing from the level.
    /// </summary>
    private void OnMarkReplaceChanged()
    {
      GetLevel().SetInspectionDrawCache(ID, null);
    }
    /// <summary>
    /// Returns null unless the sector sits in a roof wire-frame group.
    /// </summary>
    public override RoofWireFace GetFaceIAmOn()
    {
      if(GetContainGroup() is not RoofWireFrameGroup rwfg) return null;
      return GetFaceIAmOn(rwfg);
    }
    /// <summary>
    /// The stored containing face ID wins when it matches a face. Otherwise the first face whose 3D
    /// polygon contains every interior vertex is returned. An empty interior polygon passes the
    /// loop vacuously and gets the first face.
    /// </summary>
    private RoofWireFace GetFaceIAmOn(RoofWireFrameGroup rwfg)
    {
      var faces = rwfg.GetFaces();
      if(ContainWireFace.IsValid())
      {
        foreach(var face in faces)
        {
          if(face.FaceID == ContainWireFace) return face;
        }
      }

      foreach(var face in faces)
      {
        var sectorOneFaces = face.Polygon3D();
        bool onFace = true;
        for(int i = 0; i < _interiorPoly.Count; i++)
        {
          var pt = _interiorPoly[i];
          if(!sectorOneFaces.IsPtInside(pt))
          {
            onFace = false;
            break;
          }
        }
        if(onFace) return face;
      }

      return null;
    }
    private Polygon TryGetPolygonInpectionMode()
    {
      if(GetContainGroup() is not RoofWireFrameGroup rwfg) return null;
      return TryGetPolygonInpectionMode(rwfg);
    }
    /// <summary>
    /// Projects the interior polygon onto the face plane, maps each point to normalized image
    /// pixels, then maps them through the inspection annotation rectangle transform. Vertical
    /// sectors, a missing face or transform, and any point that fails the behind-camera check all
    /// give null.
    /// </summary>
    private Polygon TryGetPolygonInpectionMode(RoofWireFrameGroup rwfg)
    {
      if(IsVertical) return null;
      var currentFace = GetFaceIAmOn(rwfg);
      if(currentFace == null) return null;
      var imageTran = currentFace.GetLevel().GetImageTransformByCurrentGlobalImageId();
      if(imageTran == null) return null;
      var compTran = GetLevel().GetInspectionAnnoRectTransform();
      if(compTran == null) return null;
      var sectorOneProjected = new Polygon(_interiorPoly);
      var planeEq = currentFace.FacePlaneEq;
      sectorOneProjected.ProjectZToPlane(planeEq);
      var result = new Polygon();
      for(int i = 0; i < sectorOneProjected.Count; i++)
      {
        var pt = sectorOneProjected[i];
        if(!imageTran.TransformSketchToPixelNormWithBehindCheck(pt, out var pixelPt))
        {
          return null;
        }
        var pt1 = compTran.Transform(pixelPt);
        result.AddPoint(pt1);
      }
      return result;
    }
    /// <summary>
    /// Needs at least 3 points, and the new vertices and walls must build with at least 3 each
    /// before anything is removed. After that, the old exclusive walls and vertices are deleted,
    /// the new walls are registered, the temporary objects move into the level, and the interior
    /// polygon is replaced.
    /// </summary>
    public bool SetSectorShapeAndUpdate(Polygon poly)
    {
      if(Polygon.NullOrEmpty(poly, 3)) return false;
      var level = GetLevel();

      var vertsOne = CreateLevelVerts(poly);
      if(vertsOne == null || vertsOne.Count < 3) return false;
      var wallsOne = CreateSectorWalls(vertsOne);
      if(wallsOne.Count < 3) return false;

      if(!RemoveWallsAndVertsFromSectorAndLevel()) return false;
      foreach(var obj in wallsOne.GetTopElements())
      {
        AddWallID(obj.ID);
      }

      vertsOne.MoveTo(level);
      wallsOne.MoveTo(level);
      SetInteriorPolygon(poly);
      return true;
    }
    /// <summary>
    /// Deletes the walls and vertices used only by this sector, then the sector itself.
    /// </summary>
    public void TestSquareDelete()
    {
      RemoveWallsAndVertsFromSectorAndLevel();
      DeleteByID(ID);
    }
    /// <summary>
    /// Creates one level vertex per polygon point, in polygon order, inside a temporary container
    /// that is not yet in the level. Returns null for fewer than 3 points.
    /// </summary>
    private ObjectsContainer CreateLevelVerts(Polygon poly)
    {
      if(Polygon.NullOrEmpty(poly, 3)) return null;
      ObjectsContainer result = Manager.CreateTempContainer();
      foreach(var pt in poly)
      {
        result.CreateObject<LevelVertex>().Point = pt;
      }
      return result;
    }
    /// <summary>
    /// Wall i joins vertex i to vertex (i + 1) % count, closing the loop: 4 vertices give walls
    /// 0-1, 1-2, 2-3 and 3-0. Each wall has zero thickness, is not bearing, and is tied to this
    /// sector's ID.
    /// </summary>
    private ObjectsContainer<SectorWall> CreateSectorWalls(ObjectsContainer vertsCont)
    {
      ObjectsContainer<SectorWall> result = Manager.CreateTempContainer<SectorWall>();
      var doc = Document;
      var pl = GetLevel();
      Namespace nameSpace = new Namespace();
      // Seeds the namespace with the level's existing names and codes. Each new code is made
      // unique and then added, so walls created later in the loop cannot reuse it.
      pl.GetDimensionedNamesAndCodes(nameSpace, null, null);
      var count = vertsCont.Count;
      for(int i = 0; i < count; i++)
      {
        var sectorWall = result.CreateObject();
        sectorWall.Bearing = false;
        sectorWall.SetThickness(0.0, true);
        sectorWall.SetRoomID(0, ID);
        var v0 = (LevelVertex)vertsCont[i];
        var v1 = (LevelVertex)vertsCont[(i + 1) % count];
        InitSectorWall(sectorWall, v0, v1, doc, 0.0);
        sectorWall.ExtendExtSurfaceDown = false;
        var cd = sectorWall.Code;
        nameSpace.Uniquify(ref cd);
        sectorWall.Code = cd;
        sectorWall.Name = cd;
        nameSpace.Add(cd);
      }
      return result;
    }
    /// <summary>
    /// Links both vertices to the wall and the wall to both vertices, and sets the wall ends at the
    /// vertex points.
    /// </summary>
    private static void InitSectorWall(SectorWall pWall, LevelVertex pVert0, LevelVertex pVert1, Document doc, double height)
    {
      pVert0.AddWallID(pWall.ID);
      pVert1.AddWallID(pWall.ID);
      pWall.SetVertexIDs(pVert0.ID, pVert1.ID);

      // Set ends
      PointD pt = pVert0.Point;
      pWall.SetEnd(pVert0.ID, pt);
      pt = pVert1.Point;
      pWall.SetEnd(pVert1.ID, pt);

      // Set wall's thickness, color, texture, and y-offset from pref values
      pWall.InitializeFromUserPrefs(doc, false);

      // Set wall height
      var cp = pWall.CenterPoly;
      // Every center-polygon point gets the first vertex's Z, then points 2 and 3 are raised by
      // height. With the 0.0 passed from CreateSectorWalls, the wall stays flat.
      cp.SetZs(pVert0.Z);
      cp.AddZToPoint(2, height);
      cp.AddZToPoint(3, height);

      // To make sure other new objects get thickness
      pWall.SetTempDisplay(false);
    }
    /// <summary>
    /// Deletes only objects no other wall or room depends on, then clears all wall IDs. Always
    /// returns true.
    /// </summary>
    private bool RemoveWallsAndVertsFromSectorAndLevel()
    {
      var level = GetLevel();
      var objs = GetWallsAndVertsThatBelongOnlyToMe();
      foreach(var obj in objs)
      {
        level.DeleteChild(obj);
      }
      ClearWallIDs();
      return true;
    }
    /// <summary>
    /// A vertex is kept only when every wall touching it belongs to this sector. A wall is kept
    /// only when both of its vertices survive that test. For example, a corner shared with a
    /// neighbouring room's wall is dropped, and with it the two sector walls that meet there. Both
    /// loops run backwards so RemoveAt never skips an entry.
    /// </summary>
    private Bases GetWallsAndVertsThatBelongOnlyToMe()
    {
      Bases objs = new Bases();
      var verts = GetVerts();
      var walls = new Walls(GetWalls());
      for(int i = verts.Count - 1; i >= 0; i--)
      {
        LevelVertex v = verts[i];
        bool skipVert = false;
        foreach(Wall w in v.GetWalls())
        {
          if(!walls.Contains(w))
          {
            skipVert = true;
            break;
          }
        }
        if(skipVert)
        {
          verts.RemoveAt(i);
        }
      }
      for(int i = walls.Count - 1; i >= 0; i--)
      {
        Wall w = walls[i];
        var v0 = w.GetVertex(0);
        var v1 = w.GetVertex(1);
        if(!(verts.Contains(v0) && verts.Contains(v1)))
        {
          walls.RemoveAt(i);
        }
      }
      objs.AddRange(verts);
      objs.AddRange(walls);
      return objs;
    }
    #region Display
    /// <summary>
    /// Image rectangles render only in inspection mode or with EXT_UNSET on.
    /// </summary>
    public override void CameraDisplay(DisplayParams dp)
    {
      if(IsImageRect && !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE) && !dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET)) return;
      SelectiveViewMode vm = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
      if(vm == SelectiveViewMode.HIDE) return;

      // The render list is built only when empty and is then marked as rendered, so later frames
      // reuse it.
      if(RenderListIsEmpty())
      {
        FillRenderList();
        RenderList.SetWasRendered(true);
      }

      // The sector is outlined when the view asks for plan outlines or the selective mode is
      // OUTLINE, and filled otherwise.
      var fillType = dp.view.IsDisplayFlagOn(ViewDisplayFlags.PLAN_OUTLINE) || vm == SelectiveViewMode.OUTLINE ? RenderFillType.RFT_OUTLINE : RenderFillType.RFT_FILL;
      var dp1 = DrawProps.GetDrawProp(vm == SelectiveViewMode.OUTLINE ? DrawingProps.HIDDEN : DrawingProps.SECTOR_SURFACE);
      dp1.SetProps(dp.engine);

      if(vm != SelectiveViewMode.OUTLINE)
      {
        // Holes fill transparent. Other sectors use the stored area colour, which replaces the
        // SECTOR_SURFACE fill just set.
        var sectorColor = _hole ? SysCore.STDCOLOR_TRANSPARENT : _refAreaColor;
        dp.engine.SetFillColor(sectorColor);
      }
      var gray = SysCore.STDCOLOR_LIGHTGRAY;
      // Outlines under EXT_UNSET are forced to light gray for both pen and fill.
      if(fillType == RenderFillType.RFT_OUTLINE && dp.view.IsExtDisplayFlagOn(ViewDisplayFlags.EXT_UNSET))
      {
        dp.engine.SetPenColor(gray);
        dp.engine.SetFillColor(gray);
      }

      Base.SetHighlightColorCamera(dp.engine, dp.view, ID);
      using(new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "sector"), () => dp.engine.SetCurrentObjectID(0, @"")))
      {
        RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, fillType);
      }

      // Draw the (invisible) walls
      base.CamerasDisplayChildren(dp);
    }
    #endregion Display
    #region Other public methods
    public bool IsChimney()
    {
      return _piElementType == PI_TYPE_CHIMNEY;
    }
    public SktMaterialInfo GetRenderMaterialSurface()
    {
      return _renderMaterialSurface;
    }
    public SktMaterialInfo GetRenderMaterialChimney()
    {
      return _renderMaterialChimney;
    }
    public SktMaterialInfo GetRenderMaterialChimneyCap()
    {
      return _renderMaterialChimneyCap;
    }
    #endregion
    #region Internal methods
    /// <summary>
    /// Output lists are parallel: index i of the polygons, normals and texture-up vectors describe
    /// the same face. The order is bottom first, then top and one side per edge when the sector has
    /// height. An empty interior polygon returns three empty lists.
    /// </summary>
    public void GetSectorPolygonsGeometry(out Polygons sectorPolys, out PointDs normals, out PointDs texUps)
    {
      // Set up sector polygon
      sectorPolys = new Polygons();
      normals = new PointDs();
      texUps = new PointDs();
      var poly = new Polygon(_interiorPoly);
      if(poly.Count == 0) return; // Nothing to do, but we did nothing so might as well return
      // When projection data is found, the bottom polygon is dropped onto the best plane, raised
      // by BaseHeight plus the returned offset.
      if(GetMostTruthfullProjectionData(out var _, out var eqBest, out var heightOffsetBest))
      {
        // Always try to have base poly match up with bottom of roof wire
        var poffset = new PointD(0.0, 0.0, BaseHeight + heightOffsetBest);

        eqBest = eqBest.Translate2(poffset);
        poly.ProjectZToPlane(eqBest);
      }

      // OpenGL faces CCW
      if(!poly.IsCCWXY()) poly.Reverse();

      // Bottom of sector
      var bnorm = poly.GetSurfaceNormal();  // point normal up
      var btex = poly.GetSideVector(0);
      sectorPolys.Add(poly);
      normals.Add(bnorm);
      texUps.Add(btex);

      // Extrusion happens only when Height exceeds the projection height offset. With Height 0 and
      // offset 0, only the bottom face is produced.
      var poly0Mincz = BaseHeight + heightOffsetBest;
      var polyZMaxc = BaseHeight + Height;
      // Floor of chimney with height
      if(polyZMaxc > poly0Mincz)
      {
        var topPoly = new Polygon(poly);
        bnorm = topPoly.GetSurfaceNormal();
        // The top face is the bottom moved along its normal by Height, not straight up in Z. Side
        // quads reuse the same offset so their edges meet the top.
        var poffset = bnorm * Height;
        topPoly.Translate(poffset);
        btex = topPoly.GetSideVector(1);
        sectorPolys.Add(topPoly);
        normals.Add(bnorm);
        texUps.Add(btex);
        // Sides of sector
        for(int i = 0; i < poly.Count; i++)
        {
          // Each side quad runs p0, p1, then their raised copies in reverse order, giving four
          // points that form a closed loop around the face.
          poly.GetSide(i, out var p0, out var p1);
          var p2 = p1 + poffset;
          var p3 = p0 + poffset;
          var sidePoly = new Polygon(p0, p1, p2, p3);
          bnorm = sidePoly.GetSurfaceNormal();
          btex = sidePoly.GetSideVector(1);
          sectorPolys.Add(sidePoly);
          normals.Add(bnorm);
          texUps.Add(btex);
        }
        poly.Reverse();
      }
    }

    /// <summary>
    /// Vertical sectors yield one group per face, each carrying every opening hole for
    /// tessellation. Other sectors yield one single-polygon group per face from
    /// GetSectorPolygonsGeometry, with normals and texture vectors discarded.
    /// </summary>
    public void GetSectorDisplayPolygons(out List<Polygons> tessPolys)
    {
      tessPolys = new List<Polygons>();

      if(IsVertical)
      {
        GetGeometryRenderOpenings(out var faces, out var holes, out _);
        foreach(var face in faces)
        {
          var poly = new Polygons();
          poly.Add(face);
          poly.AddRange(holes);
          tessPolys.Add(poly);
        }
      }
      else
      {
        GetSectorPolygonsGeometry(out var sectorPolys, out var normals, out var texUps);

        foreach(var currPoly in sectorPolys)
        {
          Polygons polys = new Polygons();
          polys.Add(currPoly);
          tessPolys.Add(polys);
        }
      }
    }
    /// <summary>
    /// Vertical sectors render through RenderOpenings instead. Each face is tessellated with its
    /// own normal and textured from its first point and up vector. When the area texture resolves
    /// to ID 0, plain untextured polygons are emitted.
    /// </summary>
    private void FillRenderList()
    {
      if(IsVertical)
      {
        RenderOpenings();
        return;
      }
      GetSectorPolygonsGeometry(out var sectorPolys, out var normals, out var texUps);

      // Stream out tessellations
      var tess = new TessInfo();

      // Create the texture
      Texture tx = new Texture(_refAreaTextureID, Host);
      int texID = tx.GetID();

      // Create the texture coordinates
      GeomD coords = new GeomD();
      RenderList rl = RenderList;
      for(int i = 0; i < sectorPolys.Count; i++)
      {
        var poly = sectorPolys[i];
        var norm = normals[i];
        var upVector = texUps[i]; // For texturing

        tess.Clear();
        tess.Tesselate(poly, norm);
        var origin = poly.P0;
        tx.CalculateCoords(tess, origin, upVector, coords);

        if(texID != 0)
        {
          rl.TexturedPolygon(tess, coords.GetPoints(), texID, 0);
        }
        else
        {
          rl.Polygon(tess, 0);
        }
      }
    }
    /// <summary>
    /// A containing group defers to that group's own group. Otherwise the dimensioned lookup is
    /// used.
    /// </summary>
    public override Group GetGroup()
    {
      Group group = GetContainGroup();
      if(group != null) return group.GetGroup();
      return GetGroupDimensioned();
    }
    #endregion Other public methods
    public override bool IsActivityRefObject()
    {
      return IsActArea();
    }
    /// <summary>
    /// The name is unformatted and uppercased before matching. A sector not valid on a roof answers
    /// true with 0. A line-item case whose base lookup fails breaks to the second switch. That
    /// switch is consulted only when includeNonLineItemVariables is set, and any name it does not
    /// handle returns false.
    /// </summary>
    public override bool GetVariable(string variable, out double value, CoreInterface.ISketchTransferItemDoc item, bool includeNonLineItemVariables)
    {
      bool metric = GetIsMetric();
      var variableFormatted = variable;
      UnformatVarName(ref variableFormatted);

      value = 0.0;
      if(!IsValidOnRoof) return true;

      var variableUpper = variableFormatted.ToUpper();
      switch(variableUpper)
      {
        case "LF":
        case "LM":
          {
            // The plane stays null unless the sector lies on a known roof face or wire face, or on
            // a sloped level sector. With a null plane, each wall measures its length without one.
            PlaneEq? eq = null;
            if(GetContainGroup() is Group iOn)
            {
              if(iOn.IsA(TypeID.Roof2) && _containRoofFace != SktFaceID.None)
              {
                Roof2.Face roof = ((Roof2)iOn).GetFace(_containRoofFace);
                if(roof != null) eq = roof.eq;
              }
              else if(iOn.IsA(TypeID.RoofWireFrameGroup) && _containWireFace != SktFaceID.None)
              {
                RoofWireFace wire = ((RoofWireFrameGroup)iOn).RWF2.GetFaceByFaceID(_containWireFace);
                if(wire != null) eq = wire.FacePlaneEq;
              }
              else if(iOn.IsA(TypeID.RoofWireFace) && _containWireFace != SktFaceID.None)
              {
                RoofWireFace wire = ((RoofWireFace)iOn).GetFaceByIDInFaceGroup(_containWireFace);
                if(wire != null) eq = wire.FacePlaneEq;
              }
              else if(iOn.IsA(TypeID.Level) && HasSlope)
              {
                // Finds the vertex lowest along the orientation, meaning the smallest dot product.
                // For orientation (0,1) and points with y 5, 2 and 8, it picks the point with y 2,
                // and the slope plane passes through that point.
                var orienOrigin = _interiorPoly[0];
                var bottomMostDot = orienOrigin.DotProduct(_orientation);
                for(int i = 1; i < _interiorPoly.Count; i++)
                {
                  var pt2 = _interiorPoly[i];
                  var dot = pt2.DotProduct(_orientation);
                  if(bottomMostDot > dot)
                  {
                    orienOrigin = _interiorPoly[i];
                    bottomMostDot = dot;
                  }
                }
                eq = new PlaneEq(_slope, orienOrigin, _orientation);
              }
            }

            value = 0.0;
            foreach(Wall iWall in GetWalls())
            {
              value += iWall.GetLength(eq);
            }
            // The summed wall length is divided by 5000 for LM and by 1524 otherwise. For example,
            // walls totalling 3048 give an LF of 2.0.
            if(variableUpper.Equals("LM"))
              value /= 5000.0;
            else
              value /= 1524.0;
            return true;
          }
        case "SF":
        case "M2":
        case "SQ":
        case "F":
        case "FLR_RMV":
          // SF, M2, SQ, F and FLR_RMV all start from the base F value. SQ divides it by
          // ReadingSaturationMaxValue, and FLR_RMV is zeroed for holes.
          if(!base.GetVariable("F", out value, item, includeNonLineItemVariables)) break;
          if(variableUpper.Equals("SQ"))
            value = value / ReadingSaturationMaxValue;
          if(variableUpper.Equals("FLR_RMV"))
          {
            if(_hole)
            {
              value = 0;
            }
          }
          return true;
        case "SY":
          return base.GetVariable("SY", out value, item, includeNonLineItemVariables);
        case "CF":
        case "V":
          // Volume is area times Height over a divisor. V picks the divisor by units, while CF
          // always uses 1524.
          if(!base.GetVariable("F", out value, item, includeNonLineItemVariables)) break;
          if(variableUpper.Equals("V"))
            value = value * (Height / (metric ? 5000.0 : 1524));
          else
            value = value * (Height / 1524.0);
          return true;
        case "CY":
          if(!base.GetVariable("SY", out value, item, includeNonLineItemVariables)) break;
          value = value * (Height / 4572.0);
          return true;
        case "LL":
          value = GetLength() / (metric ? 5000.0 : 1524.0);
          return true;
        case "FLR_RPL":
          // Horizontal sectors take the flooring estimator's replacement total for this item's
          // flooring group. Vertical sectors fall back to the base F value.
          if(!IsVertical)
          {
            var doc = Document;
            value = doc.GetFlooringEstimator().GetFlooringReplaceTotalsByGroup(BusiCore.GetFlooringGroupName(item, this));
            return true;
          }
          if(!base.GetVariable("F", out value, item, includeNonLineItemVariables)) break;
          return true;
        case "EA":
          value = 1.0;
          return true;
        case "PCL":
          value = _interiorPoly.GetLongestDistance() / (metric ? 5000.0 : 1524.0);
          return true;
        default: break;
      }

      if(includeNonLineItemVariables)
      {
        switch(variableUpper)
        {
          case "VAH":
            {
              BoundingCube bc = GetBoundingCube(null);
              value = bc.DeltaZ / (metric ? 5000.0 : 1524.0);
              return true;
            }
          case "VAW":
            {
              BoundingCube bc = GetBoundingCube(null);
              value = bc.DiagonalLengthXY / (metric ? 5000.0 : 1524.0);
              return true;
            }
          // Reports the LL length and returns true whatever the inner lookup returned.
          case "LOAA":
            GetVariable("LL", out value, item, false);
            return true;
        }
      }

      return false;
    }
  }
}
