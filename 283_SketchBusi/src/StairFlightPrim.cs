/*
 * Drives the interactive placement of a staircase on one level, built from alternating straight
 * flights and landings, and keeps the committed outlines until they are handed to the level. A
 * caller hovers with MoveTo, which previews one default tread in the Placing stage, and starts the
 * drag with StartDragging. It then repeats DragTo, AddObj and StartAnotherObj, which flips the
 * stage between DraggingStairs and DraggingLanding, and finishes with AddObjsToDoc. Moves and
 * drags pass the cursor by reference through chains of snaps to walls, vertices, perpendicular
 * walls, the landing and earlier outlines; each snap may move the point and rewrite the shared
 * width, direction and anchor fields. The current flight is rebuilt from _currPt, _anchorPt,
 * _orientVec and _adjWidth, and tests against the level's walls decide both whether an object may
 * be added and how it is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
  [Serializable]
  public partial class StairFlightPrim : EditPrimitive
  {
    /// <summary>
    /// Outcome of the validity tests. Valid allows AddObj and the measurements, and InvalidDraw
    /// still shows the preview outline. InvalidNoDraw hides the current flight, or in the landing
    /// stage shows the base landing instead of the stretched one.
    /// </summary>
    private enum ValidTestResult
    {
      Valid,
      InvalidDraw,
      InvalidNoDraw,
    }

    /// <summary>
    /// Snap reach shared by the vertex, wall, arc, earlier-outline and double-width snaps. For
    /// walls it is added to half the wall thickness, and for vertices it is raised to the thickness
    /// of the thickest wall at the vertex.
    /// </summary>
    private const double SNAP_AMOUNT = 762;
    /// <summary>
    /// Level of the view given to the constructor; the wall, vertex and room lookups and the final
    /// AddStairsToLevelFromPolys all go through it.
    /// </summary>
    private readonly Level _level;
    /// <summary>
    /// Preferred width from the document preferences. The working width adds _extraWidth to it,
    /// while widths measured to a wall centre line add only half of _extraWidth.
    /// </summary>
    private readonly double _width;
    /// <summary>
    /// Working width of the current flight or landing, measured across _orientVec. DragTo and
    /// MoveTo reset it to _width + _extraWidth unless _fixedWidth is set, and snaps overwrite it
    /// with distances measured between walls, vertices or a landing side.
    /// </summary>
    private double _adjWidth;
    private PointD _anchorPt;
    private PointD _currPt;
    /// <summary>
    /// Unit direction in which the current flight runs from _anchorPt towards _currPt; it starts as
    /// +Y. _lastStairOrientVec keeps the direction set by the last rotation or wall-based
    /// orientation, and SnapToDoubleWidth compares landing sides with it.
    /// </summary>
    private PointD _orientVec;
    private PointD _lastStairOrientVec;
    /// <summary>
    /// Current placement stage. Display and the drag, add and validity routines all branch on it;
    /// in the Init stage nothing is drawn.
    /// </summary>
    private StairPlaceStage _stage;
    /// <summary>
    /// True when the first committed object is a flight. StartWithStairs decides it, and it is
    /// passed along with the polygons to AddStairsToLevelFromPolys.
    /// </summary>
    private bool _stairsFirst = true;
    /// <summary>
    /// Committed outlines in placement order, with flights and landings alternating.
    /// GetTotalRiserCount reads every second entry from index 0 as a flight, and
    /// AdjustToAngledLanding rewrites the last entry.
    /// </summary>
    private readonly Polygons _addedObjs;
    /// <summary>
    /// Tread lines of the committed flights, drawn by DrawAddedObjs. _numTreadJustAdded records how
    /// many came from the last flight, so AdjustToAngledLanding can remove exactly those and
    /// regenerate them from the reshaped flight.
    /// </summary>
    private readonly List<PointD[]> _treadLines;
    /// <summary>
    /// Landing being dragged. AdjustLandingPoly resets it to _baseLandingPoly on each drag and then
    /// pushes one side out to the cursor. While it has points, flights grow from its sides and the
    /// riser height is no longer recomputed.
    /// </summary>
    private readonly Polygon _landingPoly;
    private Polygon _baseLandingPoly;
    /// <summary>
    /// Vertex the flight end snapped to in the last SnapToVert, which clears it first. A non-null
    /// value makes InitLandingPoly try an angled landing and makes AddObj skip the rectangular
    /// landing check.
    /// </summary>
    private LevelVertex _snappedVert;
    private int _numTreadJustAdded;
    /// <summary>
    /// Anchor recorded by StartDragging and handed to AddStairsToLevelFromPolys as the start of the
    /// staircase.
    /// </summary>
    private PointD _startPt;
    /// <summary>
    /// Closed outline of the room holding the first landing's centre, recorded while fewer than two
    /// objects are committed. Once set, later flights are hidden when _currPt leaves it.
    /// </summary>
    private Polygon _roomPoly;
    /// <summary>
    /// Rooms whose ceiling height drives SetRiserHeight. StartDragging gathers them from the walls
    /// or vertices snapped to, or takes the room under the start point.
    /// </summary>
    private readonly List<Room> _roomsForCeiling;
    private double _riserHeight;
    private bool _fixedWidth;
    /// <summary>
    /// Straight walls, chained from snapped vertices or landing vertices, whose direction matches a
    /// snap vector; SnapToPerpWalls looks only at these.
    /// </summary>
    private readonly Walls _perpSnapWalls;
    /// <summary>
    /// Wall thickness from the preferences when the default staircase wall type is not MISSING,
    /// otherwise zero.
    /// </summary>
    private readonly double _extraWidth;
    /// <summary>
    /// Set when StartDragging snapped to nothing; only then may SetupDragFromAnchorPt turn the
    /// flight in DimDefs.StdAngleIncr steps.
    /// </summary>
    private bool _allowRotate;
    /// <summary>
    /// Selector used by AdjustToAngledLanding to find the room under _currPt.
    /// </summary>
    private readonly Sel _selPrim;

    /// <summary>
    /// Stair width or riser height preferences of zero fall back to the DimDefs defaults. The
    /// DisplayParams built here on a DummyRenderEngine is used only to construct the selector.
    /// </summary>
    public StairFlightPrim(Document doc, View view) : base(SKT_EP_TYPE.SKT_EPT_ANGLED_TREAD_MOVE, doc)
    {
      _level = doc.GetByID<Level>(view.LevelID);
      Stage = StairPlaceStage.Init;
      _orientVec = new PointD(0, 1, 0);
      _lastStairOrientVec = new PointD(0, 1, 0);
      _width = doc.DocPrefs.StairWidth == 0 ? DimDefs.DefaultStairWidth : doc.DocPrefs.StairWidth;
      _extraWidth = 0;
      if ((StaircaseWallType)doc.DocPrefs.StairDefaultWallType != StaircaseWallType.MISSING)
        _extraWidth = doc.DocPrefs.WallThickness;
      _adjWidth = _width + _extraWidth;
      _addedObjs = new Polygons();
      _landingPoly = new Polygon();
      _treadLines = new List<PointD[]>();
      _roomsForCeiling = new List<Room>();
      _riserHeight = doc.DocPrefs.StairDesiredRiserHeight == 0
        ? DimDefs.DefaultRiserHeight
        : doc.DocPrefs.StairDesiredRiserHeight;
      _perpSnapWalls = new Walls();
      var dp = new DisplayParams(0, view, new DummyRenderEngine());
      _selPrim = new Sel(doc, dp);
    }

    public StairPlaceStage Stage
    {
      get => _stage;
      set => _stage = value;
    }

    /// <summary>
    /// Returns the ends of one side of the current flight outline. Sides follow GetStairPoly's
    /// order: 0 is the width edge at the anchor, 1 and 3 are the long sides, and 2 is the width
    /// edge at _currPt.
    /// </summary>
    public void GetStairPoints(int side, out PointD pt0, out PointD pt1)
    {
      var poly = GetStairPoly();
      poly.GetSide(side, out pt0, out pt1);
    }

    /// <summary>
    /// Passes the committed outlines to the level. Only on success are the algorithm and grouping
    /// processors run over the document, and flooring is refreshed when at least one outline was
    /// committed.
    /// </summary>
    public bool AddObjsToDoc(View view)
    {
      var result = _level.AddStairsToLevelFromPolys(_addedObjs, view, _startPt, _riserHeight, _stairsFirst,
        out var landing, "");
      if (result)
      {
        var algProc = new UpdateAlgorithmProcessor();
        algProc.Process(_doc);
        var gp = new UpdateGroupingProcessor(null);
        gp.Process(_doc);
        if (_addedObjs.Count > 0)
          _doc.UpdateFlooring();
      }

      return result;
    }

    /// <summary>
    /// After the turn, _anchorPt is placed one default tread width behind _currPt along the new
    /// direction, so the preview stays a single tread pivoting on the cursor.
    /// </summary>
    public void RotateOrientation(Angle.Turn angle)
    {
      _orientVec = _orientVec.RotateXY(angle);
      _lastStairOrientVec = _orientVec;
      _anchorPt = _currPt - _orientVec * DimDefs.DefaultTreadWidth;
    }

    /// <summary>
    /// The pen is set green first. The Placing stage draws only the tread preview, the drag stages
    /// draw the committed objects plus the current one, and other stages draw nothing.
    /// </summary>
    public void Display(DisplayParams dp)
    {
      dp.engine.SetPenColor(SysCore.STDCOLOR_GREEN);
      switch (_stage)
      {
        case StairPlaceStage.Placing:
          DrawPlacingTread(dp);
          break;
        case StairPlaceStage.DraggingStairs:
          DrawStairs(dp);
          break;
        case StairPlaceStage.DraggingLanding:
          DrawLanding(dp);
          break;
      }
    }

    /// <summary>
    /// this method is called by Mouse_Move and Dimension_NewValues.
    /// In the case of the former, _stair has already done _stair.DragTo( ... ) to identify the
    /// direction that the orientation line should be pointing during the drag
    /// currPt is passed by reference and this routine may adjust currPt for various reasons,
    /// like snapping to walls
    /// in the case of the Dimension_NewValues, currPt is set from the dimension controls.
    /// </summary>
    public bool DragTo(ref PointD currPt, Measurements measurements)
    {
      // Unless an earlier snap locked the width, each drag starts again from the preferred width
      // before the snaps narrow or widen it.
      if (!_fixedWidth)
        _adjWidth = _width + _extraWidth;
      switch (_stage)
      {
        case StairPlaceStage.DraggingStairs:
          DragToStairs(ref currPt, measurements);
          break;
        case StairPlaceStage.DraggingLanding:
          DragToLanding(ref currPt, measurements);
          break;
      }

      // Validity is judged after the snaps, on the outline they produced; measurements are skipped
      // for an invalid position.
      var ret = IsCurrObjValid() == ValidTestResult.Valid;
      if (!ret) return ret;
      GetDragMeasurments(measurements);
      measurements.Update();
      return ret;
    }

    /// <summary>
    /// Hover step before dragging: the preview is one default tread deep, with _currPt at its far
    /// edge. A vertex snap wins over a wall snap. When two walls and a single vertex are hit, the
    /// width is refitted to the distance from the vertex to the walls.
    /// </summary>
    public bool MoveTo(ref PointD currPt, Measurements measurements)
    {
      _fixedWidth = false;
      _adjWidth = _width + _extraWidth;
      var wallObjs = SnapToWall(ref currPt, DimDefs.DefaultTreadWidth, true);
      var snapObjs = SnapToVert(ref currPt, DimDefs.DefaultTreadWidth, true) ?? wallObjs;
      if (wallObjs != null && wallObjs.Count == 2 && snapObjs.Count == 1)
        AdjustWidthForVertWallSnap(ref currPt, snapObjs, wallObjs, DimDefs.DefaultTreadWidth);
      // Runs before _anchorPt is set, so the anchor lands behind the cursor along any direction
      // chosen from nearby walls.
      AssignNewOrientationIfFirstDragNextToWall(currPt);
      _currPt = currPt.NoZ();
      _anchorPt = _currPt - _orientVec * DimDefs.DefaultTreadWidth;
      var ret = IsPolyValid(GetStairPoly()) == ValidTestResult.Valid;
      if (ret)
      {
        GetMoveMeasurements(measurements, snapObjs);
        measurements.Update();
      }

      return ret;
    }

    /// <summary>
    /// Acts only in the Placing stage, by intersecting the direction lists yielded for walls near
    /// the cursor. With no wall near, or an empty shared set, nothing changes. If the set already
    /// holds _orientVec the direction is kept; otherwise the first shared candidate becomes the new
    /// direction.
    /// </summary>
    private void AssignNewOrientationIfFirstDragNextToWall(PointD currPt)
    {
      if (_stage != StairPlaceStage.Placing) return;
      List<PointD> closeVecs = null;
      foreach (var vecs in GetCloseWallsValidDirections(currPt))
      {
        if (closeVecs == null)
        {
          closeVecs = vecs;
          continue;
        }

        closeVecs = closeVecs.Intersect(vecs).ToList();
        if (closeVecs.Count < 1) return;
      }

      if (closeVecs == null) return;
      if (closeVecs.Contains(_orientVec)) return;
      _orientVec = closeVecs[0];
      _lastStairOrientVec = _orientVec;
    }

    /// <summary>
    /// Sets the start of the drag: the snapped cursor becomes _currPt, and the anchor one default
    /// tread behind it becomes _startPt. Rotation is allowed only when nothing was snapped. A
    /// flight comes first unless StartWithStairs returns false, in which case a landing is started
    /// at the anchor. Always returns true.
    /// </summary>
    public bool StartDragging(ref PointD currPt)
    {
      var objs = SnapToWall(ref currPt, DimDefs.DefaultTreadWidth, true);
      // A vertex snap, when found, replaces the wall snap result in objs.
      objs = SnapToVert(ref currPt, DimDefs.DefaultTreadWidth, true) ?? objs;
      _allowRotate = objs == null;
      _currPt = currPt.NoZ();
      _anchorPt = _currPt - _orientVec * DimDefs.DefaultTreadWidth;
      _startPt = _anchorPt;
      _stairsFirst = StartWithStairs(objs);
      if (_stairsFirst)
      {
        _stage = StairPlaceStage.DraggingStairs;
        SetupPerpSnapWalls(objs);
      }
      else
      {
        // For a landing start, _currPt moves back to the anchor, so the landing is built from the
        // start point rather than one tread ahead.
        _currPt = _anchorPt;
        InitLandingPoly(null);
        _stage = StairPlaceStage.DraggingLanding;
      }

      SetupRoomsForCeiling(currPt, objs);
      return true;
    }

    /// <summary>
    /// The DragTo routine would have determined if the current mouse pos is a VALID position for obj to be placed.
    /// this routine will add the current object to the objs and returns true if its a valid placement of the stair
    /// </summary>
    public bool AddObj()
    {
      // Returns false without adding anything when the current object is not Valid. For a flight,
      // its tread lines join _treadLines first and their count is kept for a later angled landing.
      if (IsCurrObjValid() != ValidTestResult.Valid) return false;
      Polygon poly = null;

      switch (_stage)
      {
        case StairPlaceStage.DraggingStairs:
          poly = GetStairPoly();
          if (poly != null)
          {
            var pts = GetTreadPoints(poly);
            _treadLines.AddRange(pts);
            _numTreadJustAdded = pts.Count;
          }

          break;
        case StairPlaceStage.DraggingLanding:
          poly = GetLandingPolyNoDups();
          // Only a landing placed while fewer than two objects are committed records the room
          // outline that later flights are checked against.
          if (_addedObjs.Count < 2)
            _roomPoly = GetRoomPoly(poly);
          break;
      }

      var ret = false;
      // The outline is added before the flight checks below, so a false result from them still
      // leaves it in _addedObjs.
      if (poly != null)
      {
        ret = true;
        _addedObjs.Add(poly);
        if (_stage == StairPlaceStage.DraggingStairs)
        {
          // If the new flight has a side near _currPt with straight walls parallel to it near both
          // of its ends, the add reports false.
          var snapIdx = GetClosestSideIndex(_currPt, poly);
          if (snapIdx >= 0)
          {
            poly.GetSide(snapIdx, out var pt0, out var pt1);
            var close = this.GetCloseWalls(pt0, pt1, false, true);
            ret = close[0] == null || close[1] == null;
          }

          // With no vertex snapped, a rectangular landing is built ahead of the flight now, and
          // the result becomes that landing's validity.
          if (ret && _snappedVert == null)
          {
            InitLandingPoly(null);
            ret = IsPolyValid(_baseLandingPoly) == ValidTestResult.Valid;
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// Toggles the stage. Moving to a landing builds it with the view, which allows an angled
    /// landing at a snapped vertex. Moving back to a flight recomputes the perpendicular snap walls
    /// from the landing. Always returns true.
    /// </summary>
    public bool StartAnotherObj(View view)
    {
      switch (_stage)
      {
        case StairPlaceStage.DraggingStairs:
          InitLandingPoly(view);
          _stage = StairPlaceStage.DraggingLanding;
          break;
        case StairPlaceStage.DraggingLanding:
          SetupPerpSnapWalls(null);
          _stage = StairPlaceStage.DraggingStairs;
          break;
      }

      return true;
    }

    /// <summary>
    /// Copies the committed outlines and merges neighbours in order. When a union succeeds it
    /// replaces the next outline, and the index steps back so the merged shape is tried against the
    /// one after. For A, B and C where A∪B succeeds, the list becomes [AB, C] and AB is tried
    /// against C. Only a single merged outline is tested: some room must report no intersection
    /// with it and hold its first point. Empty or disjoint sets give false.
    /// </summary>
    public bool IsCompletelyInsideRoom()
    {
      var result = false;
      var flights = new Polygons(_addedObjs.Count);
      foreach (var flight in _addedObjs)
      {
        flights.Add(new Polygon(flight));
      }

      for (var i = 0; i < flights.Count - 1; ++i)
      {
        var union = new Polygon();
        if (!flights[i].UnionXY(flights[i + 1], union)) continue;
        flights[i + 1].Set(union);
        flights.RemoveAt(i);
        --i;
      }

      if (flights.Count == 1)
      {
        var poly = flights[0];

        //test if first point
        var pt0 = poly.P0;

        var intersections = new Polygons();
        var remaintetrings = new Polygons();
        var overlaps = new Polygons();
        foreach (Room room in _level.GetRooms(true))
        {
          intersections.Clear();
          remaintetrings.Clear();
          overlaps.Clear();
          var roomPoly = room.InteriorPolygon;
          if (roomPoly.IntersectXY(poly, intersections, remaintetrings, overlaps, out _, 1e-06) ||
              intersections.Count > 0 || !roomPoly.IsPtInside(pt0)) continue;
          result = true;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Re-snaps the stored _currPt itself, preferring a vertex over a wall, before gathering the
    /// measurements.
    /// </summary>
    public void GetMoveMeasurements(Measurements measurements)
    {
      var snapObjs = SnapToVert(ref _currPt, DimDefs.DefaultTreadWidth, true) ??
                     SnapToWall(ref _currPt, DimDefs.DefaultTreadWidth, true);
      GetMoveMeasurements(measurements, snapObjs);
    }

    /// <summary>
    /// The snaps change only the caller's point; validity is judged on the outline built from the
    /// stored _currPt and _anchorPt.
    /// </summary>
    public bool CanPlace(ref PointD currPt)
    {
      var objs = SnapToVert(ref currPt, DimDefs.DefaultTreadWidth, true);
      objs ??= SnapToWall(ref currPt, DimDefs.DefaultTreadWidth, true);
      var ret = IsPolyValid(GetStairPoly()) == ValidTestResult.Valid;
      return ret;
    }

    #region private routines

    /// <summary>
    /// Returns true to start with a flight and false to start with a landing; no snap means a
    /// flight. A staircase wall is sought from the snap in one of three ways: the wall joining two
    /// snapped vertices, or a staircase wall at a single vertex whose centre line contains the
    /// segment from the vertex to the anchor, or a snapped staircase wall itself. A landing comes
    /// first only when that wall is not MISSING and one of its Staircase rooms does not contain
    /// _currPt yet reports a stair top on the wall's centre line.
    /// </summary>
    private bool StartWithStairs(Bases snapObjs)
    {
      var ret = true;
      if (snapObjs != null && snapObjs.Count > 0)
      {
        StaircaseWall staircase = null;
        if (snapObjs.Count == 2)
        {
          if (snapObjs[0].IsA(TypeID.LevelVertex))
          {
            var id = ((LevelVertex)snapObjs[0]).GetConnectingWall((LevelVertex)snapObjs[1]);
            var wall = _level.GetByID<StaircaseWall>(id);
            if (wall != null) staircase = wall;
          }
        }
        else if (snapObjs[0].IsA(TypeID.LevelVertex))
        {
          var walls = ((LevelVertex)snapObjs[0]).GetWalls();
          var seg = new LineSeg(((LevelVertex)snapObjs[0]).Point, _anchorPt);
          foreach (var wall in walls)
          {
            if (!wall.IsA(TypeID.StaircaseWall)) continue;
            if (!((StaircaseWall)wall).GetCenterLine().IsSegOnSegXY(seg)) continue;
            staircase = (StaircaseWall)wall;
            break;
          }
        }
        else if (snapObjs[0].IsA(TypeID.StaircaseWall))
        {
          staircase = (StaircaseWall)snapObjs[0];
        }

        if (staircase != null && staircase.WallType != StaircaseWallType.MISSING)
        {
          double stairTop = 0;
          for (var i = 0; i < 2; i++)
          {
            if (!(staircase.GetRoom(i) is Staircase room) || !room.IsA(TypeID.Staircase) ||
                room.InteriorPolygon.IsPtInside(_currPt) ||
                !room.IntersectsStairTop(staircase.GetCenterLine(), staircase.Thickness, out stairTop)) continue;
            ret = false;
            break;
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// Adds the measurements of each snapped wall, then one across the flight's width edge at the
    /// anchor end, which lies one flight length behind _currPt.
    /// </summary>
    private void GetMoveMeasurements(Measurements measurements, IEnumerable<Base> snapObjs)
    {
      if (snapObjs != null)
      {
        foreach (var obj in snapObjs)
        {
          if (!obj.IsA(TypeID.Wall)) continue;
          GetMeasurementsForWall(measurements, (Wall)obj, DimDefs.DefaultTreadWidth);
        }
      }

      var pt0 = GetBasePt();
      GetBasePoints(_currPt, _currPt.Distance2D(pt0), out var measurePt0, out var measurePt1);
      var line = new MeasureLine(_doc);
      line.SetLine(measurePt0, measurePt1);
      line.GetMeasurements(measurements, uint.MaxValue, false);
    }

    /// <summary>
    /// Measures along a wall the flight is snapped to; side is the wall side whose room holds
    /// _currPt, or -1. For a wall not parallel to the width edge, the span measured is the flight's
    /// long side nearer the wall, from its anchor-end corner to its far corner. For a parallel
    /// wall, nothing is added unless the width edge at offset lies on the wall's centre line within
    /// 0.001.
    /// </summary>
    private void GetMeasurementsForWall(Measurements measurements, WallBase wall, double offset)
    {
      var side = -1;
      for (var s = 0; s < 2; ++s)
      {
        var room = wall.GetRoom(s);
        if (room == null) continue;
        if (!room.InteriorPolygon.IsPtInside(_currPt)) continue;
        side = s;
        break;
      }

      var pt0 = GetBasePt();
      GetBasePoints(_currPt, _currPt.Distance2D(pt0), out var bp0, out var bp1);
      var drag0 = bp0;
      var drag1 = bp1;
      var wallVec = wall.GetVector();
      if (!wallVec.IsEqualOrOpposite(PointD.NormalizedVectorXY(bp0, bp1)))
      {
        var poly = GetStairPoly();
        var centerLine = wall.GetCenterLine();
        var sPt0 = centerLine.SnapPointXY(bp0, 1e-6);
        var sPt1 = centerLine.SnapPointXY(bp1, 1e-6);
        if (bp0.Distance2D(sPt0) < bp1.Distance2D(sPt1))
          drag1 = poly.P3;
        else
        {
          drag0 = bp1;
          drag1 = poly.P2;
        }
      }
      else
      {
        GetBasePoints(_currPt, offset, out var midBp0, out var midBp1);
        var midPt = wall.GetCenterLine().SnapPointXY(midBp0, 1e-6);
        if (midBp0.Distance2D(midPt) > 0.001) return;
      }

      var selWall = new WallSegSel();
      selWall.BeginDrag(wall, wall.ID, drag0);
      selWall.DragTo(ref drag1);
      selWall.GetMeasurements(measurements, uint.MaxValue, true);
      // Colinear walls are measured on the same room side, and only when such a side was found.
      if (side >= 0)
        AddColinearMeasurements(measurements, wall, side, default);
    }

    // This only checks angular stuff not wall thicknesses
    private bool WallBetweenTwoWalls(WallBase wall1, WallBase wall2, int side)
    {
      // Walls at the shared vertex are compared by SortValue relative to wall1, with negative
      // differences wrapped by adding 4. The sweep direction comes from side and from which end of
      // wall1 is shared. For example, with wall2 at 2 and a third wall at 3, the clockwise case
      // returns true. The result is false when the walls share no vertex.
      var id = wall1.GetSharedVert(wall2);
      if (!id.IsValid()) return false;
      var ret = false;
      var vert = _level.GetByID<LevelVertex>(id);
      var vec = wall1.GetVector(wall1.V0 == id);
      var wall1Vec = vec.SortValue();
      var clockwise = (side == 0 && wall1.V0 == id) || (side == 1 && wall1.V0 != id);
      vec = wall2.GetVector(wall2.V0 == id);
      var totalWallToWallSortVal = vec.SortValue() - wall1Vec;
      if (totalWallToWallSortVal < 0)
        totalWallToWallSortVal += 4;
      foreach (var wall in vert.GetWalls())
      {
        if (wall.ID == wall1.ID || wall.ID == wall2.ID) continue;
        vec = wall.GetVector(wall.V0 == id);
        var wallsortVal = vec.SortValue() - wall1Vec;
        if (wallsortVal < 0)
          wallsortVal += 4;
        if ((clockwise && (wallsortVal > totalWallToWallSortVal)) ||
            (!clockwise && (wallsortVal < totalWallToWallSortVal)))
        {
          ret = true;
          break;
        }
      }

      return ret;
    }

    /// <summary>
    /// Walks the chain of colinear walls from wall in both directions, adding each wall's
    /// measurements. prevWallID keeps the walk from stepping back to the wall it came from, and the
    /// walk stops where WallBetweenTwoWalls finds a wall between the pair.
    /// </summary>
    private void AddColinearMeasurements(Measurements measurements, WallBase wall, int side, SktID prevWallID)
    {
      var wallVec = wall.GetVector();
      for (var s = 0; s < 2; s++)
      {
        var id = wall.GetColinearWallID(s);
        if (!id.IsValid() || id == prevWallID) continue;
        var colinearWall = _level.GetByID<Wall>(id);
        if (colinearWall == null || WallBetweenTwoWalls(wall, colinearWall, side)) continue;
        var colinearSide = side;
        // if they are colinear and side is >= 0 then either we need to select the same side
        // or the other side, depending on the orientation of the walls
        if (colinearSide >= 0)
          colinearSide = wallVec.IsOpposite(colinearWall.GetVector()) ? colinearSide.Other() : colinearSide;
        // The mask selects one side's measurements by its bit, so side 1 gives mask 2. With no
        // side, the cast of -1 sets every bit.
        var mask = (uint)(colinearSide >= 0 ? (1 << colinearSide) : -1);
        colinearWall.GetMeasurements(measurements, mask, false);
        AddColinearMeasurements(measurements, colinearWall, colinearSide, wall.ID);
      }
    }

    /// <summary>
    /// While a flight is dragged, measures the width edge at the anchor and both long sides. While
    /// a landing is dragged, measures sides 2 and 3, which for the rectangular landing are the far
    /// edge and the side leading back from it.
    /// </summary>
    private void GetDragMeasurments(Measurements measurements)
    {
      if (_stage == StairPlaceStage.DraggingStairs)
      {
        GetStairPoints(0, out var pt0, out var pt1);
        var line0 = new MeasureLine(_doc);
        line0.SetLine(pt0, pt1);
        line0.GetMeasurements(measurements, uint.MaxValue, false);
        GetStairPoints(1, out pt0, out pt1);
        var line1 = new MeasureLine(_doc);
        line1.SetLine(pt0, pt1);
        line1.GetMeasurements(measurements, uint.MaxValue, false);
        GetStairPoints(3, out pt0, out pt1);
        var line2 = new MeasureLine(_doc);
        line2.SetLine(pt0, pt1);
        line2.GetMeasurements(measurements, uint.MaxValue, false);
      }
      else
      {
        ((GeomD)_landingPoly).GetSide(2, out var pt0, out var pt1);
        var line0 = new MeasureLine(_doc);
        line0.SetLine(pt0, pt1);
        line0.GetMeasurements(measurements, uint.MaxValue, false);
        ((GeomD)_landingPoly).GetSide(3, out pt0, out pt1);
        var line1 = new MeasureLine(_doc);
        line1.SetLine(pt0, pt1);
        line1.GetMeasurements(measurements, uint.MaxValue, false);
      }
    }

    /// <summary>
    /// With snapped objects, collects every room on either side of each snapped wall, or of each
    /// wall at a snapped vertex, without duplicates. With no snap, takes the first room of the
    /// level whose interior holds the start point.
    /// </summary>
    private void SetupRoomsForCeiling(PointD currPt, IEnumerable<Base> objs)
    {
      void CheckWall(Wall wall)
      {
        for (var i = 0; i < 2; i++)
        {
          var room = wall.GetRoom(i);
          if (room == null || _roomsForCeiling.Contains(room)) continue;
          _roomsForCeiling.Add(room);
        }
      }

      _roomsForCeiling.Clear();
      if (objs != null)
      {
        foreach (var obj in objs)
        {
          if (obj.IsA(TypeID.LevelVertex))
          {
            foreach (var wall in ((LevelVertex)obj).GetWalls())
            {
              CheckWall(wall);
            }
          }
          else if (obj.IsA(TypeID.Wall))
          {
            CheckWall((Wall)obj);
          }
        }
      }
      else
      {
        foreach (var room in _level.GetRooms(false))
        {
          if (!room.InteriorPolygon.IsPtInside(currPt)) continue;
          _roomsForCeiling.Add(room);
          break;
        }
      }
    }

    /// <summary>
    /// Rebuilds _perpSnapWalls. From a snap, the seeds are the snapped vertex or both ends of a
    /// snapped wall, and the only direction is _orientVec. From a landing, the seeds are the
    /// vertices near its corners and the directions are its side vectors. With neither, the set
    /// stays empty.
    /// </summary>
    private void SetupPerpSnapWalls(IEnumerable<Base> objs)
    {
      _perpSnapWalls.Clear();
      var snapVecs = new List<PointD>();
      var snapVerts = new LevelVerts();
      if (objs != null)
      {
        snapVecs.Add(_orientVec);
        foreach (var obj in objs)
        {
          if (obj.IsA(TypeID.LevelVertex))
          {
            snapVerts.Add((LevelVertex)obj);
          }
          else if (obj.IsA(TypeID.Wall))
          {
            var wall = (Wall)obj;
            for (var i = 0; i < 2; i++)
            {
              snapVerts.Add(wall.GetVertex(i));
            }
          }
        }
      }
      else
      {
        if (_landingPoly.Count > 0)
        {
          var verts = GetPotentialSnapVertsFromLanding();
          snapVerts.AddRange(verts);
          var poly = GetLandingPolyNoDups();
          for (var i = 0; i < poly.Count; i++)
          {
            snapVecs.Add(poly.GetSideVector(i));
          }
        }
      }

      foreach (var vert in snapVerts)
      {
        // Landing corners with no vertex near them leave null entries.
        if (vert == null) continue;
        GetWallsWithVec(vert, snapVecs, _perpSnapWalls);
      }
    }

    /// <summary>
    /// Works depth-first: each straight wall parallel or antiparallel to any of the vectors is
    /// added, and the walk continues from its other end. The Contains check stops walls from being
    /// revisited, which also ends the recursion on closed loops of walls.
    /// </summary>
    private static void GetWallsWithVec(LevelVertex vert, IEnumerable<PointD> vecs, ICollection<Wall> walls)
    {
      foreach (var wall in vert.GetWalls())
      {
        if (wall.IsArcedWall || walls.Contains(wall)) continue;
        var vec = wall.GetVector();
        foreach (var v in vecs)
        {
          if (!vec.IsEqualOrOpposite(v)) continue;
          walls.Add(wall);
          GetWallsWithVec(wall.GetVertex(wall.GetOtherEnd(vert.ID)), vecs, walls);
          break;
        }
      }
    }

    /// <summary>
    /// For each landing side, keeps the vertex nearest its start corner within the snap reach. A
    /// vertex lying on the side whose wall centre line overlaps the side counts as distance zero
    /// instead. Vertices on sector walls are skipped, and sides without a match stay null.
    /// </summary>
    private LevelVertex[] GetPotentialSnapVertsFromLanding()
    {
      var landing = GetLandingPolyNoDups();
      var verts = new LevelVertex[landing.Count];
      var minDists = new double[landing.Count];
      for (var i = 0; i < landing.Count; ++i)
      {
        minDists[i] = double.MaxValue;
      }

      foreach (var vert in _level.GetVerts())
      {
        if (_level.IsConnectedToSectorWall(vert)) continue;
        var range = SNAP_AMOUNT;
        var centerLines = new LineSegs();
        foreach (var wall in vert.GetWalls())
        {
          range = Math.Max(range, wall.Thickness);
          centerLines.Add(wall.GetCenterLine());
        }

        for (var i = 0; i < landing.Count; ++i)
        {
          var side = landing.GetSide(i);
          var pt = vert.Point;
          var dist = pt.Distance2D(side.P0);
          if (dist <= range && dist < minDists[i])
          {
            minDists[i] = dist;
            verts[i] = vert;
          }
          else if (side.IsPtOnLineXY(pt))
          {
            foreach (var centerLine in centerLines)
            {
              if (!centerLine.IsSegOnSegXY(side)) continue;
              minDists[i] = 0;
              verts[i] = vert;
              break;
            }
          }
        }
      }

      return verts;
    }

    /// <summary>
    /// Order matters, because each step sees the previous result. The drag is first tied to the
    /// anchor or landing, then the end is held back from a wall ahead, and then perpendicular
    /// walls, walls and vertices refine it.
    /// </summary>
    private void DragToStairs(ref PointD currPt, Measurements measurements)
    {
      SetupDrag(ref currPt);
      // A wall found wdth ahead pulls the end back to wdth plus half the wall's thickness from its
      // centre line, the same depth InitLandingPoly gives a landing against that wall. With _width
      // 900, _extraWidth 100 and a 200 wall, the end stops 950 + 100 = 1050 from the centre line.
      var wdth = _width + (_extraWidth * .5);
      var testPt = currPt + _orientVec * wdth;
      var endWall = SnapToWall(ref testPt, 0, false, false);
      if (endWall != null && endWall.Count == 1 && endWall[0].IsA(TypeID.Wall))
        currPt = testPt - _orientVec * (wdth + ((Wall)endWall[0]).Thickness * .5);
      var primSnapWalls = SnapToPerpWalls(ref currPt);
      var snapObjs = SnapToWall(ref currPt, 0, false);
      snapObjs = SnapToVert(ref currPt, 0, false) ?? snapObjs;
      if (_addedObjs.Count > 1) // don't snap to self!
        SnapToOtherObjs(ref currPt, snapObjs ?? primSnapWalls);
      // Must run before _currPt is stored; it acts only for the first flight.
      SetRiserHeight(currPt);

      _currPt = currPt.NoZ();
      // A lone vertex snap is remembered for the angled landing; otherwise each snapped wall adds
      // its measurements.
      if (snapObjs is { Count: 1 } && snapObjs[0].IsA(TypeID.LevelVertex))
        _snappedVert = (LevelVertex)snapObjs[0];
      else if (snapObjs != null)
      {
        foreach (var obj in snapObjs)
        {
          if (!obj.IsA(TypeID.Wall)) continue;
          GetMeasurementsForWall(measurements, (Wall)obj, 0);
        }
      }
    }

    /// <summary>
    /// Sets the width to the largest distance from the snapped vertex to either snapped wall's
    /// centre line, and locks it. For a vertex 1000 from one centre line and 0 from the other, the
    /// width is 1000, centred between the vertex and that wall and shifted offset along _orientVec.
    /// </summary>
    private void AdjustWidthForVertWallSnap(ref PointD currPt, Bases snapObjs, Bases wallObjs, double offset)
    {
      var snapPt = ((LevelVertex)snapObjs[0]).Point;
      var maxSnap = 0.0;
      Wall maxSnapWall = null;
      PointD maxSnapPt = PointD.Origin;
      foreach (Wall wall in wallObjs)
      {
        var centerLine = wall.GetCenterLine();
        var wallSnapPt = centerLine.SnapPointXY(snapPt);
        var dist = wallSnapPt.Distance2D(snapPt);
        if (dist > maxSnap)
        {
          maxSnap = dist;
          maxSnapWall = wall;
          maxSnapPt = wallSnapPt;
        }
      }

      if (maxSnapWall != null)
      {
        _adjWidth = maxSnap;
        _fixedWidth = true;
        var midPt = PointD.GetMidPoint(snapPt, maxSnapPt);
        currPt = midPt + _orientVec * offset;
      }
    }

    /// <summary>
    /// Uses only _perpSnapWalls, looking for walls that run along the flight near either end of its
    /// width edge, even beyond their ends. Two walls lock the width to the gap between their centre
    /// lines. One wall puts that width end on its centre line and, unless the width is locked, sets
    /// it to wdth plus half the thickness: 950 + 75 = 1025 for a 150 wall. Returns the walls used,
    /// or null.
    /// </summary>
    private Bases SnapToPerpWalls(ref PointD currPt)
    {
      Bases ret = null;
      GetBasePoints(currPt, 0, out var pt0, out var pt1);
      var snapWalls = GetCloseWalls(pt0, pt1, true, false, _perpSnapWalls, true);
      if (snapWalls[0] != null && snapWalls[1] != null)
      {
        var primCenterLine0 = snapWalls[0].GetCenterLine();
        var primCenterLine1 = snapWalls[1].GetCenterLine();
        var primSnapPt0 = primCenterLine0.SnapPointXY(pt0, 1e-6);
        var primSnapPt1 = primCenterLine1.SnapPointXY(pt1, 1e-6);
        var line = new LineSeg(primSnapPt0, primSnapPt1);
        currPt = line.GetMidPoint();
        _adjWidth = line.GetLengthXY();
        _fixedWidth = true;
        ret = new Bases() { snapWalls[0], snapWalls[1] };
      }
      else
      {
        var primWall = snapWalls[0] ?? snapWalls[1];
        if (primWall != null)
        {
          var snapPt = snapWalls[0] != null ? pt0 : pt1;
          var primCenterLine = primWall.GetCenterLine();
          var primSnapPt = primCenterLine.SnapPointXY(snapPt, 1e-6);
          if (!_fixedWidth)
          {
            var wdth = _width + (_extraWidth * .5);
            var primWdth = primWall.Thickness * .5;
            _adjWidth = wdth + primWdth;
          }

          var vec = PointD.ScaledVectorXY(pt0, pt1, _adjWidth);
          // The width is laid off from the wall towards the other end, so the vector is reversed
          // when the wall was found at pt1.
          if (snapWalls[1] != null)
            vec = -vec;
          var otherSnapPt = primSnapPt + vec;
          currPt = PointD.GetMidPoint(primSnapPt, otherSnapPt);
          ret = new Bases { primWall };
        }
      }

      return ret;
    }

    /// <summary>
    /// Landing drag: the cursor is tied to the base landing side it faces, then to a double-width
    /// extension, then to walls and vertices. Only when no wall or vertex is hit is it tied to
    /// earlier outlines. AdjustLandingPoly then stretches the landing to the result.
    /// </summary>
    private void DragToLanding(ref PointD currPt, Measurements measurements)
    {
      SnapToLandingPoly(ref currPt);
      SnapToDoubleWidth(ref currPt);
      var snapObjs = SnapToWall(ref currPt, 0, false);
      snapObjs = SnapToVert(ref currPt, 0, false) ?? snapObjs;
      if (snapObjs == null)
        SnapToOtherObjs(ref currPt, null);
      AdjustLandingPoly(currPt);
      _currPt = currPt.NoZ();
      if (snapObjs == null) return;
      foreach (var obj in snapObjs)
      {
        if (!obj.IsA(TypeID.Wall)) continue;
        GetMeasurementsForWall(measurements, (Wall)obj, 0);
      }
    }

    /// <summary>
    /// Returns the first room whose closed outline holds the landing's centre, or null.
    /// </summary>
    private Polygon GetRoomPoly(Polygon landingPoly)
    {
      Polygon ret = null;
      var roomPt = landingPoly.GetCenterPoint();
      foreach (var room in _level.GetRooms(false))
      {
        var closedRoomPoly = room.GetRoomPolygon(true, false);
        if (!closedRoomPoly.IsPtInside(roomPt)) continue;
        ret = closedRoomPoly;
        break;
      }

      return ret;
    }

    /// <summary>
    /// A flight is hidden when it lies inside the landing, or when _currPt leaves the recorded room
    /// outline. With a landing but no recorded room, it is also hidden while _currPt is inside any
    /// room interior. Otherwise the wall tests decide.
    /// </summary>
    private ValidTestResult IsCurrObjValid()
    {
      var poly = _stage == StairPlaceStage.DraggingStairs ? GetStairPoly() : GetLandingPolyNoDups();
      if (_stage == StairPlaceStage.DraggingStairs)
      {
        if (_landingPoly.IsPolyInsidePoly(poly))
          return ValidTestResult.InvalidNoDraw;
        if (_roomPoly != null && !_roomPoly.IsPtInside(_currPt))
          return ValidTestResult.InvalidNoDraw;
        if (_roomPoly == null && _landingPoly.Count > 0)
        {
          foreach (var room in _level.GetRooms(false))
          {
            if (room.InteriorPolygon.IsPtInside(_currPt, true, out var _)) return ValidTestResult.InvalidNoDraw;
          }
        }
      }

      return IsPolyValid(poly);
    }

    /// <summary>
    /// The test IsCurrObjValid and the placing steps make on a stair or landing polygon against
    /// the level's walls, built from the wall tests below (which nothing else calls): a side may
    /// cross wall surfaces only where it lies on a wall centre line, and no wall (straight or
    /// arced) may cross the polygon. A polygon of fewer than three points is not drawn.
    /// </summary>
    private ValidTestResult IsPolyValid(Polygon poly)
    {
      // GetLandingPolyNoDups gives an empty outline before any landing exists, so a landing stage
      // with no points is simply not drawn.
      if (poly == null || poly.Count < 3) return ValidTestResult.InvalidNoDraw;
      var walls = new Walls(_level.GetWalls(false));
      if (!IsAnyPolySideOnAnyCenterWallSeg(walls, poly) && DoesAnyPolySideIntersectAnyWallSurfaces(walls, poly))
        return ValidTestResult.InvalidDraw;
      foreach (var wall in walls)
      {
        if (!(wall.IsArcedWall ? IsArcWallValid(wall, poly) : IsWallValid(wall, poly)))
          return ValidTestResult.InvalidDraw;
      }

      return ValidTestResult.Valid;
    }

    /// <summary>
    /// The walls of the level near pt0 and pt1 (see the static overload), on the wall line only.
    /// </summary>
    private Wall[] GetCloseWalls(PointD pt0, PointD pt1, bool allowPerp, bool allowPara)
    {
      return GetCloseWalls(pt0, pt1, allowPerp, allowPara, _level.GetWalls(false), false);
    }

    /// <summary>
    /// A polygon side may cross the centre line only at a corner of the polygon or at an end of the
    /// centre line. Even then the polygon fails if it contains the centre line's midpoint, which
    /// rejects a polygon lying across a wall while touching it only at corners.
    /// </summary>
    private static bool IsWallValid(Wall wall, Polygon objPoly)
    {
      var centerLine = wall.GetCenterLine();
      for (var i = 0; i < objPoly.Count; i++)
      {
        var side = objPoly.GetSide(i);
        var intPt = new PointD();
        if (!centerLine.IntersectsXY(side, out _, out _, out intPt)) continue;
        objPoly.GetSide(i, out var objPt0, out var objPt1);
        var centerP0 = centerLine.P0;
        var centerP1 = centerLine.P1;
        if (!intPt.IsEqualByDistanceXY(objPt0) && !intPt.IsEqualByDistanceXY(objPt1) && !intPt.IsEqualByDistanceXY(centerP0) &&
            !intPt.IsEqualByDistanceXY(centerP1)) return false;
        //Obj is crossing over combined wall center line and the landing isn't on a wall center Line
        var centerPt = centerLine.GetMidPoint();
        var testPt = centerPt.NoZ();
        if (objPoly.IsPtInside(testPt, true, out _)) return false;
      }

      return true;
    }

    /// <summary>
    /// Returns true once one side lies on any wall centre line; the outer loop keeps running, but
    /// the result cannot change back.
    /// </summary>
    private static bool IsAnyPolySideOnAnyCenterWallSeg(Walls walls, Polygon stairPoly)
    {
      var ret = false;
      foreach (var wall in walls)
      {
        var centerLine = wall.GetCenterLine();
        for (var i = 0; i < stairPoly.Count; i++)
        {
          var side = stairPoly.GetSide(i);
          if (!centerLine.IsSegOnSegXY(side)) continue;
          ret = true;
          break;
        }
      }

      return ret;
    }

    /// <summary>
    /// True when a side crosses either surface line of a wall, unless that side shares an end point
    /// with the wall's centre line. That shared-end test uses exact equality, not a distance
    /// tolerance.
    /// </summary>
    private static bool DoesAnyPolySideIntersectAnyWallSurfaces(Walls walls, Polygon stairPoly)
    {
      foreach (var wall in walls)
      {
        for (var i = 0; i < stairPoly.Count; i++)
        {
          var side = stairPoly.GetSide(i);
          var wallSurfaces = new LineSegs();
          wallSurfaces.Add(wall.GetSurface(0).GetSurfaceLine());
          wallSurfaces.Add(wall.GetSurface(1).GetSurfaceLine());
          foreach (var wallSurface in wallSurfaces)
          {
            if (!wallSurface.IntersectsXY(side)) continue;
            var wallSeg = wall.GetCenterLine();
            var wallSegP0 = wallSeg.P0;
            var wallSegP1 = wallSeg.P1;
            var sideP0 = side.P0;
            var sideP1 = side.P1;
            if (wallSegP0 == sideP0 ||
                wallSegP0 == sideP1 ||
                wallSegP1 == sideP0 ||
                wallSegP1 == sideP1) continue;
            return true;
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Fails when a polygon corner projects inside the arc's span and lies nearer than SNAP_AMOUNT
    /// to it. It also fails when a side meets the arc at a point that is neither a side end nor an
    /// arc end; the second crossing is checked only when IntersectLine reports more than one.
    /// </summary>
    private static bool IsArcWallValid(Wall wall, Polygon objPoly)
    {
      var arc = wall.GetArcInfo();
      for (var i = 0; i < objPoly.Count; i++)
      {
        var side = objPoly.GetSide(i);
        var sideP0 = side.P0;
        var sideP1 = side.P1;
        if (arc.SnapPoint(sideP0, out var snapPt).Range0_1() && (snapPt.Distance2D(sideP0) < SNAP_AMOUNT)) return false;
        if (arc.SnapPoint(sideP1, out snapPt).Range0_1() && (snapPt.Distance2D(sideP1) < SNAP_AMOUNT)) return false;
        var arcIntersect = arc.IntersectLine(sideP0, sideP1, out var intPt0, out var intPt1);
        if (arcIntersect <= 0) continue;
        if (!intPt0.IsEqualByDistanceXY(sideP0) && !intPt0.IsEqualByDistanceXY(sideP1) &&
            !intPt0.IsEqualByDistanceXY(arc.StartPt) && !intPt0.IsEqualByDistanceXY(arc.EndPt)) return false;
        if (arcIntersect > 1 &&
            (!intPt1.IsEqualByDistanceXY(sideP0) && !intPt1.IsEqualByDistanceXY(sideP1) &&
             !intPt1.IsEqualByDistanceXY(arc.StartPt) &&
             !intPt1.IsEqualByDistanceXY(arc.EndPt))) return false;
      }

      return true;
    }

    /// <summary>
    /// Flights after a landing grow from the landing side; the first flight grows from the anchor.
    /// </summary>
    private void SetupDrag(ref PointD currPt)
    {
      if (_landingPoly.Count > 0)
        SetupDragFromLanding(ref currPt);
      else
        SetupDragFromAnchorPt(ref currPt);
    }

    /// <summary>
    /// Sets _anchorPt to the midpoint of the landing side facing the cursor, and range to half that
    /// side's length. When no side faces the cursor, points one unit ahead of and behind the anchor
    /// along _orientVec are tried, and the anchor stays where it was. The width is capped at the
    /// side's length, and the direction follows the cursor's offset from the side.
    /// </summary>
    private void SetupDragFromLanding(ref PointD currPt)
    {
      LineSeg side = null;
      double range = 0;
      const double epsilon = 1e-6;
      var snapIdx = GetClosestSideIndex(currPt, _landingPoly);
      if (snapIdx >= 0)
      {
        side = _landingPoly.GetSide(snapIdx);
        _anchorPt = side.GetMidPoint();
        range = side.GetLengthXY() * .5;
      }
      else // try going past the anchor until we find something
      {
        var vec = _anchorPt + _orientVec;
        snapIdx = GetClosestSideIndex(vec, _landingPoly);
        if (snapIdx >= 0)
        {
          side = _landingPoly.GetSide(snapIdx);
          range = side.GetLengthXY() * .5;
        }
        else
        {
          vec = _anchorPt - _orientVec;
          snapIdx = GetClosestSideIndex(vec, _landingPoly);
          if (snapIdx >= 0)
          {
            side = _landingPoly.GetSide(snapIdx);
            range = side.GetLengthXY() * .5;
          }
        }
      }

      if (side != null)
      {
        _adjWidth = Math.Min(_width + _extraWidth, side.GetLengthXY());
        var ptOnLine = side.SnapPointXY(currPt, epsilon);
        if (!ptOnLine.IsEqualByDistanceXY(currPt))
          _orientVec = PointD.NormalizedVectorXY(ptOnLine, currPt);
        SnapPtToOrientation(ref currPt, range);
      }
    }

    /// <summary>
    /// Rounds the turn to whole DimDefs.StdAngleIncr steps, but only when rotation is allowed and
    /// the angle between _orientVec and the vector from currPt to the anchor exceeds one step.
    /// </summary>
    private void SetupDragFromAnchorPt(ref PointD currPt)
    {
      const double epsilon = 1e-6;
      var newOrient = PointD.NormalizedVectorXY(currPt, _anchorPt);
      var diffAngle = PointD.AngularDistanceXYVec(_orientVec, newOrient, false); // always ccw in x-y plane so 0 to 180
      if ((diffAngle > DimDefs.StdAngleIncr) && _allowRotate)
      {
        var newAngle = Math.Round(diffAngle / DimDefs.StdAngleIncr);
        _orientVec = _orientVec.RotateXY(Angle.ToTurnDegrees(DimDefs.StdAngleIncr * newAngle));
        _lastStairOrientVec = _orientVec;
      }

      // Snap to orientation line
      var currentPt = _anchorPt;
      var ptB = currentPt + _orientVec;
      var snapSeg = new LineSeg(currentPt, ptB);
      // After this projection the point is on the axis, so its foot on the perpendicular through
      // the anchor is the anchor itself. _orientVec then points from the anchor to the cursor,
      // reversing when the cursor passes behind the anchor.
      currPt = snapSeg.SnapPointXY(currPt, epsilon);
      // Snap to the normal of the segment of the stair width
      var currPt1 = _anchorPt;
      ptB = currPt1 + _orientVec.RotateXY90();
      snapSeg = new LineSeg(currPt1, ptB);
      var widthPt = snapSeg.SnapPointXY(currPt, epsilon);
      if (!widthPt.IsEqualByDistanceXY(currPt))
        _orientVec = PointD.NormalizedVectorXY(widthPt, currPt);
    }

    /// <summary>
    /// Keeps the flight's width edge between the lines through the ends of the landing side, which
    /// lie range either side of the anchor. Each width end is checked against its line with IsCW;
    /// if it is outside, the centre moves so that end sits on the line. With range 600 and
    /// _adjWidth 1000, the centre may stray only 100 either side of the axis. Nothing happens when
    /// range is 0.
    /// </summary>
    private void SnapPtToOrientation(ref PointD currPt, double range)
    {
      if (range > 0)
      {
        var vec = _orientVec.RotateXY90() * (_adjWidth * .5);
        var pt0 = currPt + vec;
        var pt1 = currPt - vec;
        vec = _orientVec.RotateXY90() * range;
        var pt2 = _anchorPt + vec;
        var pt3 = _anchorPt - vec;
        var pt4 = pt2 + _orientVec;
        var newPt0 = new LineSeg(pt2, pt4).SnapPointXY(pt0, 1e-6);
        var orientVec = PointD.NormalizedVectorXY(newPt0, pt0);
        if (!orientVec.IsZero() && !PointD.IsCW(_orientVec, orientVec))
          currPt = newPt0 - orientVec * (_adjWidth * .5);
        var pt5 = pt3 + _orientVec;
        var newPt1 = new LineSeg(pt3, pt5).SnapPointXY(pt1, 1e-6);
        orientVec = PointD.NormalizedVectorXY(newPt1, pt1);
        if (!orientVec.IsZero() && PointD.IsCW(_orientVec, orientVec))
          currPt = newPt1 - orientVec * (_adjWidth * .5);
      }
    }

    /// <summary>
    /// Clears and rebuilds the landing ahead of the current flight; the angled case is tried only
    /// with a snapped vertex and a view. Otherwise a rectangle is built, _adjWidth across and as
    /// deep along _orientVec as the full width plus extra width, or wdth plus half the thickness of
    /// a wall just ahead. With 900, 100, _adjWidth 1000 and no wall, it is a 1000 square centred
    /// 500 ahead of _currPt.
    /// </summary>
    private void InitLandingPoly(View view)
    {
      _landingPoly.Clear();
      if (_snappedVert != null && view != null)
      {
        //if the stair snaps to a vertex
        AdjustToAngledLanding(view);
        if (_landingPoly.Count > 0)
        {
          if (_landingPoly.IsRectangle(false))
            SnapLandingToCloseStuff();
          return;
        }
      }

      var wallWdth = _width + _extraWidth;
      var wdth = _width + (_extraWidth * .5);
      var testPt = _currPt + _orientVec * wdth;
      var vertWall = SnapToWall(ref testPt, 0, false, false);
      if (vertWall != null && vertWall.Count == 1 && vertWall[0].IsA(TypeID.Wall))
        wallWdth = wdth + ((Wall)vertWall[0]).Thickness * .5;
      var halfLengthVec = _orientVec * (wallWdth * .5);
      _anchorPt = _currPt + halfLengthVec;
      var halfWdthVec = _orientVec.RotateXYMinus90() * (_adjWidth * .5);
      // Corners 2 and 3 form the far edge, which SnapLandingToCloseStuff moves onto walls and
      // vertices.
      _landingPoly.AddPoint(_anchorPt - halfLengthVec + halfWdthVec);
      _landingPoly.AddPoint(_anchorPt - halfLengthVec - halfWdthVec);
      _landingPoly.AddPoint(_anchorPt + halfLengthVec - halfWdthVec);
      _landingPoly.AddPoint(_anchorPt + halfLengthVec + halfWdthVec);
      SnapLandingToCloseStuff();
      _baseLandingPoly = new Polygon(_landingPoly);
    }

    /// <summary>
    /// Moves the landing's far edge onto the centre line of a wall parallel to it; when its two
    /// ends find different walls, only the nearer wall is kept. The edge then moves onto nearby
    /// vertices, Z is dropped, and the result becomes the new base landing.
    /// </summary>
    private void SnapLandingToCloseStuff()
    {
      _landingPoly.GetSide(2, out var pt0, out var pt1);
      var snappedWalls = this.GetCloseWalls(pt0, pt1, false, true);
      if (snappedWalls[0] != null && snappedWalls[1] != null && snappedWalls[0].ID != snappedWalls[1].ID)
      {
        var snapPt0 = snappedWalls[0].GetCenterLine().SnapPointXY(pt0, 1e-6);
        var snapPt1 = snappedWalls[1].GetCenterLine().SnapPointXY(pt1, 1e-6);
        var dist0 = snapPt0.Distance2D(pt0);
        var dist1 = snapPt1.Distance2D(pt1);
        if (dist0 < dist1)
          snappedWalls[1] = null;
        else
          snappedWalls[0] = null;
      }

      var wall = snappedWalls[0] ?? snappedWalls[1];
      if (wall != null)
      {
        var centerLine = wall.GetCenterLine();
        pt0 = centerLine.SnapPointXY(pt0, 1e-6);
        pt1 = centerLine.SnapPointXY(pt1, 1e-6);
      }

      SnapLandingToVerts(ref pt0, ref pt1);
      pt0 = pt0.NoZ();
      pt1 = pt1.NoZ();
      _landingPoly.P2 = pt0;
      _landingPoly.P3 = pt1;
      _baseLandingPoly = new Polygon(_landingPoly);
    }

    /// <summary>
    /// Builds a landing at the vertex the flight ended on, using the first straight wall there that
    /// is not free-standing, does not point back along the flight and borders the room under
    /// _currPt. The landing's corner splits the angle between that wall and the reversed flight.
    /// The flight's two far corners are rewritten to meet it and its tread lines are regenerated,
    /// so the last committed object must be that flight.
    /// </summary>
    private void AdjustToAngledLanding(View view)
    {
      var dp = new DisplayParams(0, view, new DummyRenderEngine());
      var typeIDs = new TypeIDs(TypeID.Room);
      var unProj = new UnProjectData(false, _currPt);
      _selPrim.Select(dp, ref unProj, typeIDs);
      var selObj = _selPrim.GetFirstCandidate();
      var testRoomID = selObj != null && selObj.IsA(TypeID.Room) ? selObj.ID : default;
      var negOrientVec = -_orientVec;
      foreach (var wall in _snappedVert.GetWalls())
      {
        if (wall.IsArcedWall)
          continue;
        var wallVec = wall.GetVector(wall.V0 == _snappedVert.ID);
        if (wall.IsFreeStanding() || wallVec.IsEqualByDistanceXY(negOrientVec) || !wall.ContainsRoomID(testRoomID))
          continue;
        // Half the angle between the wall and the reversed flight. For a wall at right angles it
        // is 45 degrees, or 135 after the adjustment below. Either way hyp is the width times
        // about 1.414 and opp equals the width, so the landing is a width-by-width square with the
        // vertex as a corner.
        var angle = Math.Acos(wallVec.DotProduct(negOrientVec)) * .5;
        var pt = _snappedVert.Point;
        var ptVec = PointD.NormalizedVectorXY(pt, _currPt);
        var toLeft = !PointD.IsCW(wallVec, _orientVec);
        var mustReflect = !PointD.IsCW(ptVec, _orientVec);
        if ((toLeft && !mustReflect) || (!toLeft && mustReflect))
          angle = Math.PI - angle;
        if (mustReflect)
          angle *= -1;
        var hyp = Math.Abs(_adjWidth / Math.Sin(angle));
        var opp = Math.Abs(_adjWidth / Math.Tan(angle));
        var polyVec = wallVec * hyp;
        polyVec = polyVec.RotateXY(Math.Cos(angle), Math.Sin(angle));
        if (toLeft != mustReflect)
        {
          pt += polyVec;
          polyVec = -polyVec;
        }

        var newWidthPtA = pt + polyVec;
        var tempPolyPt = newWidthPtA;
        _landingPoly.AddPoint(newWidthPtA);
        _addedObjs[_addedObjs.Count - 1].SetPoint(toLeft ? 2 : 3, newWidthPtA);
        newWidthPtA = pt + negOrientVec * opp;
        _landingPoly.AddPoint(newWidthPtA);
        _addedObjs[_addedObjs.Count - 1].SetPoint(toLeft ? 3 : 2, newWidthPtA);
        _landingPoly.AddPoint(pt);
        newWidthPtA = pt + wallVec * opp;
        _landingPoly.AddPoint(newWidthPtA);
        // A rectangle keeps four corners; otherwise the first corner is added again as a fifth
        // point.
        if (!_landingPoly.IsRectangle(false))
          _landingPoly.AddPoint(tempPolyPt);

        //the below statement assumes the new landing point calculations
        //end up at an index of 3.
        _anchorPt = _landingPoly.GetSideMidPoint(3).NoZ();
        //this is a bit confusing because of how _baseLandingPoly is used
        //it doesn't mean the base of the landing, it means the landing polygon used
        //when the mouse cursor is outside of the landing polygon
        _baseLandingPoly = new Polygon(_landingPoly);
        // the treeds added before we replaced the base with the new poly are not valid anymore....re-adjust
        _treadLines.RemoveRange(_treadLines.Count - _numTreadJustAdded, _numTreadJustAdded);
        _treadLines.AddRange(GetTreadPoints(_addedObjs[_addedObjs.Count - 1]));
        return;
      }
    }

    /// <summary>
    /// Moves the edge ends onto nearby vertices; when both match, both move. When only one matches,
    /// that end moves and the other is projected onto the line through it in the edge's original
    /// direction, so the edge keeps its direction.
    /// </summary>
    private void SnapLandingToVerts(ref PointD pt0, ref PointD pt1)
    {
      var landingVec = PointD.NormalizedVector(pt0, pt1);
      var closeVerts = GetCloseVertices(pt0, pt1);
      if (closeVerts[0] != null || closeVerts[1] != null)
      {
        if (closeVerts[0] != null)
          pt0 = closeVerts[0].Point;
        if (closeVerts[1] != null)
          pt1 = closeVerts[1].Point;
        if (closeVerts[0] == null || closeVerts[1] == null)
        {
          var closePt = closeVerts[0] != null ? pt0 : pt1;
          var otherPt = closePt + landingVec;
          var line = new LineSeg(closePt, otherPt);
          var snapPt = line.SnapPointXY(closeVerts[0] == null ? pt0 : pt1, 1e-6);
          if (closeVerts[0] == null)
            pt0 = snapPt;
          else
            pt1 = snapPt;
        }
      }
    }

    /// <summary>
    /// Starts from the base landing each time, so stretches never accumulate. With the cursor
    /// outside, the side facing it moves parallel to itself through the cursor, keeping its Z
    /// values. A side on y = 1000 with the cursor at y = 1400 moves to y = 1400, making the landing
    /// 400 deeper.
    /// </summary>
    private void AdjustLandingPoly(PointD currPt)
    {
      // the below value sould be used when nothing is hit
      _landingPoly.Set(_baseLandingPoly);
      if (!_baseLandingPoly.IsPtInside(currPt))
      {
        var index = GetClosestSideIndex(currPt, _baseLandingPoly);
        if (index >= 0)
        {
          _baseLandingPoly.GetSide(index, out var sidePt0, out var sidePt1);
          var z0 = sidePt0.Z;
          var z1 = sidePt1.Z;
          var vec = PointD.VectorXY(sidePt0, sidePt1);
          var perp = new LineSeg(currPt, currPt + vec);
          sidePt0 = perp.SnapPointXY(sidePt0, 1e-6);
          sidePt1 = perp.SnapPointXY(sidePt1, 1e-6);
          sidePt0 = sidePt0.SetZ(z0);
          sidePt1 = sidePt1.SetZ(z1);
          _landingPoly.SetPoint(index, sidePt0);
          _landingPoly.CircSetPoint(index + 1, sidePt1);
        }
      }
    }

    /// <summary>
    /// Snaps to the sides of committed outlines, newest first. Sides running along the flight pull
    /// the width ends sideways (slot 0), and sides across it pull the cursor lengthwise (slot 1).
    /// Each slot keeps the nearest pull within SNAP_AMOUNT.
    /// </summary>
    private void SnapToOtherObjs(ref PointD currPt, Bases otherObjs)
    {
      if (otherObjs is { Count: > 1 })
        return; // don't snap to self!
      var range = new[] { double.MaxValue, double.MaxValue };
      PointD?[] snapVec = new PointD?[2];
      for (var i = _addedObjs.Count - 1; i >= 0; --i)
      {
        for (var j = 0; j < _addedObjs[i].Count; ++j)
        {
          var side = _addedObjs[i].GetSide(j);
          var vec = side.GetVector();
          List<PointD> testPts = new List<PointD>();
          int idx;
          if (vec.IsEqualOrOpposite(_orientVec))
          {
            GetBasePoints(currPt, 0, out var pt0, out var pt1);
            testPts.Add(pt0);
            testPts.Add(pt1);
            idx = 0;
          }
          else if (vec.IsRightAngleTo(_orientVec))
          {
            testPts.Add(currPt);
            idx = 1;
          }
          else
            continue;
          foreach (var testPt in testPts)
          {
            var snapPt = side.SnapPointXY(testPt);
            var dist = snapPt.Distance2D(testPt);
            if (!(dist <= SNAP_AMOUNT) || !(dist < range[idx])) continue;
            snapVec[idx] = PointD.VectorXY(testPt, snapPt);
            range[idx] = dist;
          }
        }
      }

      for (var i = 0; i < 2; ++i)
      {
        if (!snapVec[i].HasValue) continue;
        var vec = snapVec[i].Value;
        // Without a wall or vertex snap, the pull simply moves the point. With one, if the pull
        // runs along the line to that object and a width end already sits on it, only the other
        // end moves. The width then stretches and is locked, instead of the whole edge sliding off
        // the snap.
        if (otherObjs == null)
          currPt += vec;
        else
        {
          PointD orientVec;
          PointD snapPt;
          var obj = otherObjs[0];
          if (obj.IsA(TypeID.Wall))
          {
            snapPt = ((Wall)obj).GetCenterLine().SnapPointXY(currPt);
            orientVec = PointD.NormalizedVectorXY(currPt, snapPt);
          }
          else
          {
            snapPt = ((LevelVertex)obj).Point;
            orientVec = PointD.NormalizedVectorXY(currPt, snapPt);
          }

          var wasSpecial = false;
          var snapOrientVec = vec.Normalize();
          if (orientVec.IsEqualOrOpposite(snapOrientVec))
          {
            GetBasePoints(currPt, 0, out var pt0, out var pt1);
            if (pt0.IsEqualByDistanceXY(snapPt))
            {
              pt1 += vec;
              currPt = PointD.GetMidPoint(pt0, pt1);
              _adjWidth = pt0.Distance2D(pt1);
              _fixedWidth = true;
              wasSpecial = true;
            }
            else if (pt1.IsEqualByDistanceXY(snapPt))
            {
              pt0 += vec;
              currPt = PointD.GetMidPoint(pt0, pt1);
              _adjWidth = pt0.Distance2D(pt1);
              _fixedWidth = true;
              wasSpecial = true;
            }
          }

          if (!wasSpecial)
            currPt += vec;
        }
      }
    }

    /// <summary>
    /// Applies when the landing side nearest the cursor is parallel to the last flight direction.
    /// If the cursor lies within SNAP_AMOUNT of the point exactly _adjWidth out from that side, it
    /// jumps there. With a width of 1000, a cursor 950 out snaps to 1000 out.
    /// </summary>
    private void SnapToDoubleWidth(ref PointD currPt)
    {
      var idx = GetClosestSideIndex(currPt, _baseLandingPoly);
      if (idx < 0) return;
      var side = _baseLandingPoly.GetSide(idx);
      if (!(side.GetVector().IsEqualOrOpposite(_lastStairOrientVec))) return;
      var snapPt = side.SnapPointXY(currPt, 1e-6);
      var vec = PointD.ScaledVectorXY(snapPt, currPt, _adjWidth);
      var otherPt = snapPt + vec;
      if (otherPt.Distance2D(currPt) > SNAP_AMOUNT) return;
      currPt = otherPt;
    }

    /// <summary>
    /// Turns the drag onto the base landing side facing the cursor: the anchor moves to its
    /// midpoint, the direction becomes the side vector turned 90 degrees, and the width is capped
    /// at the side's length. The cursor is then projected onto the axis through the anchor; when no
    /// side faces it, the old anchor and direction are used.
    /// </summary>
    private void SnapToLandingPoly(ref PointD currPt)
    {
      var newOrientationVec = _orientVec;
      var index = GetClosestSideIndex(currPt, _baseLandingPoly);
      if (index >= 0)
      {
        var side = _baseLandingPoly.GetSide(index);
        _anchorPt = side.GetMidPoint().NoZ();
        newOrientationVec = side.GetVector();
        newOrientationVec = newOrientationVec.RotateXY90();
        _orientVec = newOrientationVec;
        var range = side.GetLengthXY();
        if (range < _adjWidth)
          _adjWidth = range;
      }

      var currentPt = _anchorPt;
      var ptB = currentPt + newOrientationVec;
      var snapSeg = new LineSeg(currentPt, ptB);
      currPt = snapSeg.SnapPointXY(currPt, 1e-6);
    }

    /// <summary>
    /// Foot of the anchor on the flight axis through _currPt; its distance from _currPt is the
    /// flight's length.
    /// </summary>
    private PointD GetBasePt()
    {
      var otherPt = _currPt + _orientVec;
      var line = new LineSeg(_currPt, otherPt);
      var basePt = line.SnapPointXY(_anchorPt, 1e-6);
      return basePt;
    }

    /// <summary>
    /// Ends of the width edge centred on currPt, moved offset back against _orientVec. For currPt
    /// (0, 3000), direction +Y, width 1000 and offset 3000, the points lie 500 either side of (0,
    /// 0).
    /// </summary>
    private void GetBasePoints(PointD currPt, double offset, out PointD basePt0, out PointD basePt1)
    {
      var halfWidthVec = _orientVec.RotateXY90() * (_adjWidth * .5);
      var offsetVec = -_orientVec * offset;
      basePt0 = currPt + halfWidthVec + offsetVec;
      basePt1 = currPt - halfWidthVec + offsetVec;
    }

    /// <summary>
    /// Snaps the width edge at offset behind currPt to vertices. Two vertices in line with the edge
    /// set the width to their distance and lock it. A single vertex must pass IsValidSnapVert, and
    /// IsValidSnap too unless allowAnyVec; one width end then sits on it, with the other end a
    /// width away. Returns the vertices used, or null.
    /// </summary>
    private Bases SnapToVert(ref PointD currPt, double offset, bool allowAnyVec)
    {
      _snappedVert = null;
      Bases ret = null;
      GetBasePoints(currPt, offset, out var pt0, out var pt1);
      var objVec = PointD.NormalizedVectorXY(pt0, pt1);
      var closeVerts = GetCloseVertices(pt0, pt1);
      if (closeVerts[0] != null && closeVerts[1] != null)
      {
        var snapPt0 = closeVerts[0].Point;
        var snapPt1 = closeVerts[1].Point;
        var vec = PointD.NormalizedVectorXY(snapPt0, snapPt1);
        if (vec.IsEqualOrOpposite(objVec))
        {
          var line = new LineSeg(snapPt0, snapPt1);
          var midPt = line.GetMidPoint();
          currPt = midPt + _orientVec * offset;
          _adjWidth = line.GetLengthXY();
          _fixedWidth = true;
          ret = new Bases { closeVerts[0], closeVerts[1] };
        }
      }
      else
      {
        var vert = closeVerts[0] ?? closeVerts[1];
        if (vert != null)
        {
          if (!IsValidSnapVert(vert, pt0, pt1)) // test across vector, not _orientVec
            return null;

          // Unless locked, the width is wdth plus half a matching wall's thickness, or plus half
          // _extraWidth when no wall matches. With 900 and 100 that gives 950 + 50 = 1000, or 950
          // + 100 = 1050 beside a 200 wall.
          var wdth = _width + (_extraWidth * .5);
          var tmpWdth = _extraWidth * .5;
          var vertPt = vert.Point;
          var snapVec = PointD.NormalizedVectorXY(closeVerts[0] != null ? pt0 : pt1, vertPt);
          if (allowAnyVec || IsValidSnap(vert, snapVec))
          {
            // if the wall of the vert is exactly reversed, then the wallThick mult is 1. otherwise 0
            foreach (var wall in vert.GetWalls())
            {
              var testIndex = wall.V0 == vert.ID;
              if (!allowAnyVec)
                testIndex = !testIndex; // if not allowing all vecs, then only allow reversed vecs
              if (wall.GetVector(testIndex) != _orientVec) continue;
              tmpWdth = wall.Thickness * .5;
              break;
            }

            if (!_fixedWidth)
              _adjWidth = wdth + tmpWdth;
            var otherPt = vertPt + ((closeVerts[0] != null ? objVec : -objVec) * _adjWidth);
            var snapPt = PointD.GetMidPoint(vertPt, otherPt);
            currPt = snapPt + _orientVec * offset;
            Bases objs = new Bases { vert };
            ret = objs;
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// Finds the wall at the vertex that runs against _orientVec, or otherwise one running along
    /// the width edge away from the vertex, and the wall side the flight lies on. The snap is
    /// refused when WallBetweenTwoWalls finds no wall separating that wall from a colinear
    /// continuation (checked only in the first case) or from any arced wall at the vertex.
    /// </summary>
    private bool IsValidSnapVert(LevelVertex snapVert, PointD pt0, PointD pt1)
    {
      Wall wall2 = null;
      var walls = new Walls();
      var side = -1;
      SktID id = 0;
      foreach (var wall in snapVert.GetWalls())
      {
        if (wall.GetVector(wall.V0 == snapVert.ID).IsOpposite(_orientVec))
          wall2 = wall;
        if (wall.IsArcedWall)
          walls.Add(wall);
      }

      var pt = snapVert.Point;
      if (wall2 == null)
      {
        var swapped = false;
        var startPt = pt0;
        var endPt = pt1;
        if (pt.Distance2D(endPt) < pt.Distance2D(startPt))
        {
          var tmp = startPt;
          startPt = endPt;
          endPt = tmp;
          swapped = true;
        }

        var vec = PointD.NormalizedVectorXY(startPt, endPt);
        foreach (var wall in snapVert.GetWalls())
        {
          if (wall.GetVector(wall.V0 == snapVert.ID) != vec)
            continue;
          wall2 = wall;
          side = swapped ? 0 : 1;
          if (wall.V1 != snapVert.ID)
            break;
          side = side.Other();
          break;
        }
      }
      else
      {
        var vertIdx = wall2.GetEnd(snapVert.ID);
        var centerLine = wall2.GetCenterLine();
        var snapPt = centerLine.SnapPointXY(pt0);
        var snapPt1 = centerLine.SnapPointXY(pt1);
        var testPt = pt0.Distance2D(snapPt) > pt1.Distance2D(snapPt1) ? pt0 : pt1;
        var wall1Vec = wall2.GetVector(vertIdx == 0);
        var orientVec = PointD.NormalizedVectorXY(pt, testPt);
        side = PointD.IsCW(wall1Vec, orientVec) ? 0 : 1;
        if (vertIdx != 0)
          side = side.Other();
        id = wall2.GetColinearWallID(vertIdx);
      }

      if (id.IsValid())
      {
        var wall = _level.GetByID<WallBase>(id);
        if (wall != null && wall.IsA(TypeID.Wall) && !WallBetweenTwoWalls(wall2, wall, side))
          return false;
      }

      if (side >= 0)
      {
        foreach (var wall in walls)
        {
          if (!WallBetweenTwoWalls(wall2, wall, side))
            return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Accepts the vertex when the pull towards it lies along the flight axis, or when some
    /// straight wall at the vertex points against _orientVec.
    /// </summary>
    private bool IsValidSnap(LevelVertex snapVert, PointD snapVec)
    {
      var ret = snapVec.IsEqualOrOpposite(_orientVec);
      if (!ret)
      {
        foreach (var wall in snapVert.GetWalls())
        {
          if (wall.IsArcedWall)
            continue;
          var vec = wall.GetVector(wall.V0 == snapVert.ID);
          if (!vec.IsOpposite(_orientVec)) continue;
          ret = true;
          break;
        }
      }

      return ret;
    }

    private Bases SnapToWall(ref PointD currPt, double offset, bool allowPerp)
    {
      return SnapToWall(ref currPt, offset, allowPerp, true);
    }

    /// <summary>
    /// Two different walls running along the flight, found only with allowPerp, span the width
    /// between their centre lines; otherwise allowPerp keeps only the nearer wall. A wall parallel
    /// to the width edge found at one end only gives no snap. With adjustWidth and a single wall,
    /// that width end goes on its centre line at wdth plus half its thickness; otherwise the cursor
    /// shifts by the distance to the centre line.
    /// </summary>
    private Bases SnapToWall(ref PointD currPt, double offset, bool allowPerp, bool adjustWidth)
    {
      Bases ret = null;
      GetBasePoints(currPt, offset, out var pt0, out var pt1);
      var snapWalls = this.GetCloseWalls(pt0, pt1, allowPerp, true);
      if (snapWalls[0] != null && snapWalls[1] != null && snapWalls[0].ID != snapWalls[1].ID)
      {
        var centerLine0 = snapWalls[0].GetCenterLine();
        var centerLine1 = snapWalls[1].GetCenterLine();
        var snapPt0 = centerLine0.SnapPointXY(pt0, 1e-6);
        var snapPt1 = centerLine1.SnapPointXY(pt1, 1e-6);
        var wallVec0 = snapWalls[0].GetVector();
        var wallVec1 = snapWalls[1].GetVector();
        if (wallVec0.IsEqualOrOpposite(wallVec1) &&
            wallVec0.IsEqualOrOpposite(_orientVec))
        {
          var line = new LineSeg(snapPt0, snapPt1);
          var midPt = line.GetMidPoint();
          currPt = midPt + _orientVec * offset;
          if (adjustWidth)
          {
            _adjWidth = line.GetLengthXY();
            _fixedWidth = true;
          }

          ret = new Bases { snapWalls[0], snapWalls[1] };
        }
        else if (allowPerp)
        {
          double dist0 = pt0.Distance2D(snapPt0), dist1 = pt1.Distance2D(snapPt1);
          if (dist0 < dist1)
            snapWalls[1] = null;
          else
            snapWalls[0] = null;
        }
      }

      if (ret == null)
      {
        if (allowPerp || (snapWalls[0] != null && snapWalls[1] != null))
        {
          var wall = GetBestWall(snapWalls, currPt);
          if (wall != null)
          {
            var wallVec = wall.GetVector();
            var objVec = PointD.NormalizedVectorXY(pt0, pt1);
            if (snapWalls[0] == null || snapWalls[1] == null)
            {
              if (wallVec.IsEqualOrOpposite(objVec))
                return null;
            }

            var centerLine = wall.GetCenterLine();
            var testPt = snapWalls[0] != null ? pt0 : pt1;
            var snapPt = centerLine.SnapPointXY(testPt, 1e-6);
            var primVec = PointD.VectorXY(testPt, snapPt);
            if (adjustWidth && (snapWalls[0] == null || snapWalls[1] == null))
            {
              var wdth = _width + (_extraWidth * .5);
              var primWdth = wall.Thickness * .5;
              _adjWidth = wdth + primWdth;
              if (snapWalls[1] != null)
                objVec = -objVec;
              var otherPt = snapPt + (objVec * _adjWidth);
              var midPt = PointD.GetMidPoint(snapPt, otherPt);
              currPt = midPt + _orientVec * offset;
            }
            else
              currPt += primVec;

            ret = new Bases { wall };
          }
        }
      }

      return ret;
    }

    /// <summary>
    /// With two different walls, returns the first whose centre line span covers currPt's
    /// projection, or null if neither does. With one wall, returns that wall.
    /// </summary>
    private static Wall GetBestWall(Wall[] walls, PointD currPt)
    {
      Wall ret;
      // if it's hitting snapping the landing adjacent to two perp walls, use the side of the object
      var testPt = currPt;
      if (walls[0] != null && walls[1] != null && walls[0].ID != walls[1].ID)
      {
        if (walls[0].GetCenterLine().SnapTXY(testPt).Range0_1())
          ret = walls[0];
        else if (walls[1].GetCenterLine().SnapTXY(testPt).Range0_1())
          ret = walls[1];
        else
          ret = null;
      }
      else
        ret = walls[0] ?? walls[1];

      return ret;
    }

    /// <summary>
    /// For each end point, the nearest vertex within its reach, which is the larger of SNAP_AMOUNT
    /// and its thickest wall. Vertices on sector walls are skipped, and both entries may hold the
    /// same vertex.
    /// </summary>
    private LevelVertex[] GetCloseVertices(PointD pt0, PointD pt1)
    {
      var ret = new LevelVertex[2];
      var tstDists = new[] { double.MaxValue, double.MaxValue };
      var pts = new[] { pt0, pt1 };
      foreach (var vert in _level.GetVerts())
      {
        if (_level.IsConnectedToSectorWall(vert)) continue;
        var range = SNAP_AMOUNT;
        foreach (var wall in vert.GetWalls())
        {
          range = Math.Max(range, wall.Thickness);
        }

        for (var i = 0; i < 2; i++)
        {
          var vertPt = vert.Point;
          var dist = vertPt.Distance2D(pts[i]);
          if (dist > range || !(dist < tstDists[i])) continue;
          tstDists[i] = dist;
          ret[i] = vert;
        }
      }

      return ret;
    }

    // this method is here to get the correct vector that the walls connect to a point
    // used for inital stair creation for certain scenarios
    private IEnumerable<List<PointD>> GetCloseWallsValidDirections(PointD pt)
    {
      const double epsilon = 1e-3; // for dot product checking because the fp math is not great
      var snapWalls = new Wall[2];
      var minDists = new[] { double.MaxValue, double.MaxValue };
      foreach (var wall in _level.GetWalls(false))
      {
        if (wall.IsArcedWall) continue;
        var centerLine = wall.GetCenterLine();
        var dist = wall.Thickness * .5 + SNAP_AMOUNT;
        for (var j = 0; j < 2; j++)
        {
          var snapPt = centerLine.SnapPointXY(pt, out var ptOnLine, 1e-6);
          var dist0 = pt.Distance2D(ptOnLine);
          if (!snapPt.Range0_1() || !(dist0 <= dist) ||
              !(dist0 < minDists[j])) continue;
          minDists[j] = dist0;
          snapWalls[j] = wall;
        }
      }

      for (var i = 0; i < 2; i++)
      {
        if (snapWalls[i] == null) continue;
        var wallVec = snapWalls[i].GetVector();
        // Near-zero components are cleared, so a wall that is almost on an axis yields candidates
        // exactly on that axis, like the initial +Y direction.
        if (Math.Abs(wallVec.X) < epsilon)
          wallVec = new PointD(0, wallVec.Y, 0);
        if (Math.Abs(wallVec.Y) < epsilon)
          wallVec = new PointD(wallVec.X, 0, 0);
        // Candidates are the wall direction and its three quarter turns.
        var possVec = new List<PointD>
        {
          wallVec,
          wallVec.RotateXY90(),
          -wallVec,
          -wallVec.RotateXY90()
        };

        yield return possVec;
      }
    }

    /// <summary>
    /// For each end point, the nearest straight wall that is parallel (allowPara) or perpendicular
    /// (allowPerp) to pt0→pt1 and within half its thickness plus SNAP_AMOUNT of its centre line.
    /// Its projection must also lie within the wall, unless allowOffLine. A 200 wall reaches 100 +
    /// SNAP_AMOUNT, and entries stay null where nothing qualifies.
    /// </summary>
    private static Wall[] GetCloseWalls(PointD pt0, PointD pt1, bool allowPerp, bool allowPara, IEnumerable<Wall> testWalls,
      bool allowOffLine)
    {
      var ret = new Wall[2];
      var minDists = new[] { double.MaxValue, double.MaxValue };
      var pts = new[] { pt0, pt1 };
      var ptsVec = PointD.NormalizedVectorXY(pt0, pt1);
      foreach (var wall in testWalls)
      {
        if (wall.IsArcedWall) continue;
        var centerLine = wall.GetCenterLine();
        var wallVec = centerLine.GetVector();
        if (!(wallVec.IsEqualOrOpposite(ptsVec) && allowPara ||
              wallVec.IsRightAngleTo(ptsVec) && allowPerp)) continue;
        var dist = wall.Thickness * .5 + SNAP_AMOUNT;
        for (var j = 0; j < 2; j++)
        {
          var snapPt = centerLine.SnapPointXY(pts[j], out var ptOnLine, 1e-6);
          var dist0 = pts[j].Distance2D(ptOnLine);
          if (!(snapPt.Range0_1() || allowOffLine) || !(dist0 <= dist) || !(dist0 < minDists[j])) continue;
          minDists[j] = dist0;
          ret[j] = wall;
        }
      }

      return ret;
    }

    /// <summary>
    /// Builds the flight outline from the width edge at _currPt back to the width edge through the
    /// anchor's foot on the axis. The anchor-end corners come first and the far corners follow in
    /// reverse, so side 1 is the long side GetTotalRiserCount measures. With _currPt (0, 3000),
    /// anchor (0, 0) and width 1000, the corners lie 500 either side of both points.
    /// </summary>
    private Polygon GetStairPoly()
    {
      GetBasePoints(_currPt, 0, out var pt0, out var pt1);
      var pt2 = GetBasePt();
      GetBasePoints(_currPt, _currPt.Distance2D(pt2), out var pt3, out var pt4);
      //the polys are allowed to be in different orders when doing boolean ops.
      return new Polygon(pt3, pt4, pt1, pt0);
    }

    /// <summary>
    /// Works on a copy, so _landingPoly keeps any repeated corners.
    /// </summary>
    private Polygon GetLandingPolyNoDups()
    {
      var poly = new Polygon(_landingPoly);
      poly.RemoveDuplicatePoints();
      return poly;
    }

    private void DrawPlacingTread(DisplayParams dp)
    {
      var poly = GetStairPoly();
      dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
    }

    private void DrawStairs(DisplayParams dp)
    {
      var valid = IsCurrObjValid();
      if (valid != ValidTestResult.InvalidNoDraw)
      {
        var poly = GetStairPoly();
        dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
        DrawTread(dp, poly);
      }

      DrawAddedObjs(dp);
      // The rise text is left off along with the hidden flight.
      if (valid == ValidTestResult.InvalidNoDraw) return;
      DrawRiseMeasurement(dp);
    }

    private void DrawTread(DisplayParams dp, GeomD poly)
    {
      var points = GetTreadPoints(poly);
      foreach (var pts in points)
      {
        dp.engine.Line(pts[0], pts[1]);
      }
    }

    /// <summary>
    /// Writes the total rise, the risers of this and earlier flights times _riserHeight, in red at
    /// the midpoint of the far edge, in the document's metric or imperial units.
    /// </summary>
    private void DrawRiseMeasurement(DisplayParams dp)
    {
      var poly = GetStairPoly();
      var pt = GetDisplayRiseMeasurePt(poly);
      var metric = _doc.GetIsMetric();
      var rise = GetRise(poly);
      var converter = new SktUnitConvert(metric);
      var txt = converter.MakeString(rise, converter.Format);
      dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
      var font = "Arial";
      dp.engine.SetFont(font, dp.view.GetMsrFontPoints(SKT_FONT_SIZE.SKT_NORMAL_FONT, false), RenderFontStyle.REGULAR, 0);
      dp.engine.Text(txt, pt, out var _, out var _, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT);
    }

    /// <summary>
    /// Lines parallel to the start edge, one per tread boundary strictly inside the run. A run of
    /// 3000 with treads of 300 gives lines at 300, 600 and so on up to 2700: nine lines for ten
    /// treads.
    /// </summary>
    private List<PointD[]> GetTreadPoints(GeomD poly)
    {
      var retval = new List<PointD[]>();
      var pt0 = poly.P0;
      var pt1 = poly.P1;
      var pt2 = poly.P2;
      var dist = pt1.Distance2D(pt2);
      var treadWidth = GetTreadWidth(dist);
      var vec = _orientVec * treadWidth;
      for (var i = treadWidth; i < dist; i += treadWidth)
      {
        pt0 += vec;
        pt1 += vec;
        retval.Add(new[] { pt0, pt1 });
      }

      return retval;
    }

    private void DrawLanding(DisplayParams dp)
    {
      var poly = IsCurrObjValid() != ValidTestResult.InvalidNoDraw ? _landingPoly : _baseLandingPoly;
      dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
      DrawAddedObjs(dp);
    }

    private void DrawAddedObjs(DisplayParams dp)
    {
      foreach (var poly in _addedObjs)
      {
        dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
      }

      foreach (var line in _treadLines)
      {
        dp.engine.Line(line[0], line[1]);
      }
    }

    /// <summary>
    /// Index of the nearest side at least _width long whose span covers the point's projection and
    /// which the point lies outside of. Outside is tested by stepping one unit from the side
    /// towards the point. Returns -1 when no side qualifies, such as for a point inside the
    /// outline.
    /// </summary>
    private int GetClosestSideIndex(PointD currPt, Polygon poly)
    {
      var index = -1;
      var dist = double.MaxValue;
      for (var i = 0; i < poly.Count; ++i)
      {
        var side = poly.GetSide(i);
        if (SktMathExt.LT(side.GetLengthXY(), _width)) continue;
        var snapT = side.SnapPointXY(currPt, out var ptOnLine, 1e-6);
        var tstDist = ptOnLine.Distance2D(currPt);
        var offPt = ptOnLine + PointD.NormalizedVectorXY(ptOnLine, currPt);
        if (!snapT.Range0_1() || !(tstDist < dist) || poly.IsPtInside(offPt, true)) continue;
        dist = tstDist;
        index = i;
      }

      return index;
    }

    /// <summary>
    /// Risers of the current flight plus those of the committed entries at even positions, each
    /// counted from the length of side 1.
    /// </summary>
    private int GetTotalRiserCount(Polygon poly)
    {
      //we need to get the side of the poly that indcates length then divide it by the number of treads
      var sideLength = poly.GetSide(1).GetLengthXY();
      var numRisers = GetNumRisers(sideLength);
      for (var i = 0; i < _addedObjs.Count; i = i + 2)
      {
        sideLength = _addedObjs[i].GetSide(1).GetLengthXY();
        numRisers += GetNumRisers(sideLength);
      }

      return numRisers;
    }

    private double GetRise(Polygon poly)
    {
      return GetTotalRiserCount(poly) * _riserHeight;
    }

    /// <summary>
    /// Acts only before any landing exists. Inside a ceiling room, the height is that room's
    /// ceiling height plus 1524, split into the fewest risers no taller than the desired height. A
    /// ceiling of 2500 with a desired 200 gives 4024 / 200 = 20.12, so 21 risers of about 191.6.
    /// </summary>
    private void SetRiserHeight(PointD currPt)
    {
      if (_landingPoly.Count == 0)
      {
        var wasSet = false;
        double desiredHeight = !_doc.DocPrefs.StairDesiredRiserHeight.EQ0()
          ? _doc.DocPrefs.StairDesiredRiserHeight
          : DimDefs.DefaultRiserHeight;
        foreach (var room in _roomsForCeiling)
        {
          if (!room.InteriorPolygon.IsPtInside(currPt)) continue;
          double height = room.CeilingHeight + 1524;
          var count = (int)Math.Ceiling(height / desiredHeight);
          _riserHeight = count == 0 ? desiredHeight : height / count;
          wasSet = true;
          break;
        }

        // With no ceiling room under the point, the desired height is used.
        if (!wasSet)
          _riserHeight = desiredHeight;
      }
    }

    private static PointD GetDisplayRiseMeasurePt(GeomD poly)
    {
      return poly.GetSideMidPoint(2);
    }

    /// <summary>
    /// Divides the run into at least one whole tread near the preferred width, which is never taken
    /// below DimDefs.MinTreadWidth. A run of 3000 with a preferred 280 gives 10 treads of 300,
    /// provided 300 lies within the minimum and maximum.
    /// </summary>
    private double GetTreadWidth(double run)
    {
      var desTreadWdth = Math.Max(_doc.DocPrefs.StairDesiredTreadWidth, DimDefs.MinTreadWidth);
      var count = (int)(run / desTreadWdth);
      if (count == 0) count++;
      count = AdjustTreadCount(count, run);
      return run / count;
    }

    /// <summary>
    /// Moves the count by at most one step each way: one fewer when treads come out narrower than
    /// the minimum, and one more when they come out wider than the maximum.
    /// </summary>
    private int AdjustTreadCount(int treadCount, double run)
    {
      var stepWidth = run / treadCount;
      if (treadCount > 1 && stepWidth < DimDefs.MinTreadWidth)
      {
        treadCount--;
        stepWidth = run / treadCount;
      }

      if (stepWidth > DimDefs.MaxTreadWidth)
        treadCount++;

      return treadCount;
    }

    private int GetNumRisers(double run)
    {
      var count = (int)(run / DimDefs.DefaultTreadWidth);
      if (count == 0) count++;
      count = AdjustTreadCount(count, run);
      return count + 1; // add one for the riser for the last tread
    }

    #endregion
  }
}
