/*
 * Models a staircase as a kind of room: it keeps a working riser count within the rise and
 * tread-width limits, measures ceiling, floor-base and finish areas and the finished length of
 * walls along the steps, and draws the steps, angled-tread handles, ceiling and framing. Most
 * geometry comes from the shared AllStairs list and the _orientation travel vector. Drawing code
 * fills each RenderList group (risers, treads, ceiling, framing) only when that group is empty and
 * then renders it, so a filled group is reused until it is emptied. The constructor runs Construct
 * to set defaults before anything else reads the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
  [Serializable]
  public partial class Staircase : Room {
    #region "Constants"
    private const double TREAD_THICKNESS = 127.0;
    private const double DEFAULT_ARROW_LENGTH = 3492.50;
    private const double ARROW_HEAD_OFFSET = 444.50;
    /// <summary>
    /// Divisor applied to raw areas when isMetric is true; CalcCAS, CalcFBS, CalcFAS and the
    /// opening test in GetWallPerim all choose between this and FPS_AREA_UNIT.
    /// </summary>
    private const double METRIC_AREA_UNIT = 2.5e+07;
    private const double FPS_AREA_UNIT = 2322576.0;
    /// <summary>
    /// Half-length of each arm of the cross drawn at the angled-tread centre point.
    /// </summary>
    private const double PT_DRAG_SIZE = 762.0;
    /// <summary>
    /// Distance the last step's risers are moved back against _orientation in GetStepsPolygons.
    /// </summary>
    private const double LAST_RISER_OFFSET = 7.9375;
    /// <summary>
    /// Length of the ray cast from the start point along _orientation in CalculateTotalLength, so
    /// the end point can be snapped onto it.
    /// </summary>
    private const double TOTAL_LENGTH_LINE_LENGTH = 1e+09;
    #endregion
    #region "Private"

    #region Members
    /// <summary>
    /// Checks the given staircase, not this one; a staircase with fewer than 2 risers always
    /// passes. Otherwise both bounds are inclusive: a width exactly equal to MinTreadWidth or
    /// MaxTreadWidth is accepted, because only strictly smaller or larger values fail.
    /// </summary>
    public bool ValidateWidth(Staircase pStairCase) {
      if (pStairCase.RiserCount < 2) {
        return true;
      }
      var width = pStairCase.NoseToNoseWidth;

      return !(width < DimDefs.MinTreadWidth) && !(width > DimDefs.MaxTreadWidth);
    }

    private bool _isAdjustOtherStairs = true;
    private double _totalLength;
    private double _totalRise;
    /// <summary>
    /// Working riser count; AdjustRiserCount changes it step by step and then pushes it through the
    /// RiserCount property.
    /// </summary>
    private uint _riserCount;
    private double _stairOvercut;
    private double _treadOverhang;
    private double _treadBaseHeight;
    /// <summary>
    /// Direction of travel up the stairs, used as a vector for the tread-overhang shift, the
    /// last-riser offset, riser facing and the total-length ray. Construct starts it at the origin.
    /// </summary>
    private PointD _orientation;
    private double _topCeilingHeight;
    private double _ceilingStepLength;
    private bool _calcTopSurfaces;

    private bool _exterior;
    private bool _isUpholstered;

    private bool _hasRoomUnder;


    private StaircaseFramingConstructionType _staircaseConstruction;
    private string _roughStringers;
    private string _risers;
    private string _treads;
    private string _finishedTreads;
    private string _startingStep;
    private string _skirtWall;
    private string _skirtOpen;
    private uint _numRoughStringers;

    /// <summary>
    /// Centre of the angled treads; the edit handles are drawn only when this has a value.
    /// </summary>
    private PointD? _angledTreadCenterPt;

    private bool _angledTreadCW;
    private bool _angledTreads;
    /// <summary>
    /// Polygons of invalid steps, filled in red in plan view when not null.
    /// </summary>
    private Polygons _badStairs;
    /// <summary>
    /// With _endPt, the ends of the dashed handle lines; those lines are skipped while _startPt is
    /// zero.
    /// </summary>
    private PointD _startPt;
    private PointD _endPt;

    private bool _stairBelow;
    private bool _hasArcedWall;
    private bool _isStairs;

    private bool _isOpen;
    private bool _wrapTreads;
    private int _numContinuousCuts;
    private bool _continuousCutsEnabled;

    private SktMaterialInfo _renderMaterialTread;
    private SktMaterialInfo _renderMaterialRiser;


    private PointD _lastOrientation;
    private Polygon _angledTreadsPlaneEqPoly;
    private List<Stair> _allStairs;
    #endregion Members


    /// <summary>
    /// All of these shape checks return true whatever room is passed.
    /// </summary>
    private static bool ValidateShape() {
      return ValidateShape(null);
    }

    public static bool IsValidShape(Room room) {
      return true;
    }

    private static bool ValidateShape(Room pRoom) {
      return true;
    }

    /// <summary>
    /// Each loop changes only _riserCount, so it ends only once the property it tests moves back
    /// into range. The decreasing loops also stop at DimDefs.MinRiserCount. The increasing loops
    /// have no such floor or ceiling.
    /// </summary>
    private void AdjustRiserCount(bool checkRise, bool checkRun) {
      if (checkRise) {
        // First reduces risers while each riser is too short, then adds risers while each is too
        // tall.
        while (RiserHeight < DimDefs.MinRiserHeight) {
          if (_riserCount <= DimDefs.MinRiserCount) {
            break;
          }

          _riserCount--;
        }

        while (RiserHeight > DimDefs.MaxRiserHeight) {
          _riserCount++;
        }
      }

      // The run check is skipped when the nose-to-nose width equals the total length, unless
      // _isStairs is already set.
      if (checkRun && (NoseToNoseWidth != TotalLength || _isStairs)) {
        while (NoseToNoseWidth < DimDefs.MinTreadWidth) {
          if (_riserCount <= DimDefs.MinRiserCount) {
            break;
          }

          _riserCount--;
          // When removing risers leaves a single tread, the staircase is flagged as stairs, and
          // later run checks always apply.
          if (TreadCount == 1) {
            _isStairs = true;
          }
        }

        while (NoseToNoseWidth > DimDefs.MaxTreadWidth) {
          _riserCount++;
        }
      }

      // Assigned through the property so that its setter's handling applies to the final count.
      RiserCount = _riserCount;
    }

    /// <summary>
    /// Builds the ceiling surface for the current ceiling type, clips each polygon to the top
    /// surfaces, then sums the areas and converts the total. Other ceiling types give 0. For a
    /// stepped ceiling, only the upper and stepped faces count; the vertical face is left out.
    /// </summary>
    private double CalcCAS(bool isMetric) {
      double area = 0;
      var ceilPolys = new Polygons();
      switch (_ceilingType) {
        case CeilingTypeID.FLAT_CEILING:
          // A flat ceiling is a copy of the interior polygon lifted to CeilingHeight.
          var ceilPoly = new Polygon(_interiorPoly);
          var translate = new PointD(0, 0, CeilingHeight);
          ceilPoly.Translate(translate);
          ceilPolys.Add(ceilPoly);
          break;

        case CeilingTypeID.SLOPED_CEILING:
          ceilPolys.Add(GetSlopedCeilingPoly(false));
          break;

        case CeilingTypeID.STEPPED_CEILING:
          var steppedPoly = new Polygon(4);
          var ceilingPoly = new Polygon(4);
          var verticalPoly = new Polygon(4);
          GetSteppedCeilingPolys(steppedPoly, ceilingPoly, verticalPoly);
          ceilPolys.Add(ceilingPoly);
          ceilPolys.Add(steppedPoly);
          break;
      }

      foreach (var poly in ceilPolys) {
        ClipTopSurfaces(poly);
        area += poly.Area();
      }
      return area / (isMetric ? METRIC_AREA_UNIT : FPS_AREA_UNIT);
    }

    /// <summary>
    /// Uses the interior polygon's area projected on the XY plane, so the stair slope does not
    /// change the result.
    /// </summary>
    private double CalcFBS(bool isMetric) {
      return InteriorPolygon.AreaXY() / (isMetric ? METRIC_AREA_UNIT : FPS_AREA_UNIT);
    }

    /// <summary>
    /// Adds riser faces (closed stairs only, the last step included), tread areas for every step
    /// but the last, and the strip that wraps the tread overhang. Example: with an overhang of 25
    /// and a first riser line of 900 perpendicular to travel, the first wrap strip adds 900 × 25 =
    /// 22500 before conversion.
    /// </summary>
    public double CalcFAS(bool isMetric, bool isStairCarpet) {
      double area = 0;
      double sideArea = 0;
      double wrapArea = 0;
      Polygon oldPoly = null;

      for (var i = 0; i < AllStairs.Count; i++) {
        var step = AllStairs[i];
        if (!IsStairOpen) {
          foreach (var riser in step.GetRiserPolys()) {
            sideArea += riser.Area();
          }
        }

        // The last step adds risers only; its tread is not counted.
        if (i == AllStairs.Count - 1) {
          continue;
        }

        var tread = step.Tread;
        var thisArea = tread.AreaXY();
        area += thisArea;

        // Carpet on open stairs with wrapped treads covers each tread top and bottom, so the tread
        // area is counted twice.
        if (isStairCarpet && IsStairOpen && WrapTreads) {
          area += thisArea;
        }

        if (!SktMathExt.LE0(TreadOverhang)) {
          LineSeg wrapSeg = null;
          // The wrap edge is the riser line at a right angle to the travel direction; steps
          // without one add no wrap area.
          foreach (var seg in step.RiserLines) {
            if (seg.GetVectorXY().IsRightAngleTo(_orientation)) {
              wrapSeg = seg;
              break;
            }
          }

          if (wrapSeg != null) {
            // Moves that edge back against travel by the overhang to get the nosing line.
            var xlate = -_orientation * TreadOverhang;
            var currSeg =wrapSeg.Translate(xlate);

            // After the first step, the nosing line cuts the previous tread. The piece holding a
            // point 10 units ahead of the midpoint along travel is the wrap strip; otherwise the
            // other piece is used.
            if (oldPoly != null) {
              var partoly = new Polygons();
              var parNotTri = new Polygons();
              if (oldPoly.LineIntersectXY(currSeg, partoly, parNotTri)) {
                var pt = currSeg.GetMidPoint();
                pt += _orientation * 10;
                if (partoly[0].IsPtInside(pt)) {
                  wrapArea += partoly[0].AreaXY();
                } else {
                  wrapArea += parNotTri[0].AreaXY();
                }
              }
            } else {
              // On the first overhanging step there is no earlier tread, so the strip is the
              // quadrilateral between the riser line and its shifted copy.
              var newPoly = new Polygon(wrapSeg.P0, wrapSeg.P1, currSeg.P1, currSeg.P0);
              wrapArea += newPoly.AreaXY();
            }
          }

          // Updated only inside the overhang branch, so it always holds the last tread that had a
          // positive overhang.
          oldPoly = tread;
        }
      }

      area += sideArea;
      area += wrapArea;
      
      return area / (isMetric ? METRIC_AREA_UNIT : FPS_AREA_UNIT);
    }

    /// <summary>
    /// Gives the finished length along a wall where the wall's surfaces meet the given polygons'
    /// sides, less the lengths inside deductible openings. A null wall, null polygons or a missing
    /// wall give 0.
    /// </summary>
    private double GetWallPerim(Wall wall, Polygons fcsPolys) {
      if (wall == null || fcsPolys == null || wall.WallType == StaircaseWallType.MISSING ||
        wall.IsMissing()) {
        return 0;
      }

      var ostarType = BuildNumber;
      var pBaseWallSide = wall.GetSide(ID);
      var surfpolys = wall.GetSurfacePolys(pBaseWallSide);
      var openings = new WallOpenings(wall.GetWallOpenings());

      var goodLines = new LineSegs();

      var badLines = new LineSegs();

      foreach (var surfPoly in surfpolys) {
        // Only side 0 of each surface polygon is compared with the polygon sides.
        var surfLine = surfPoly.GetSide(0);
        foreach (var fcsPoly in fcsPolys) {
          for (var fcsHorzLine = 0; fcsHorzLine < fcsPoly.Count; fcsHorzLine++) {
            var horzLine = fcsPoly.GetSide(fcsHorzLine);
            if (!horzLine.IsSegOnSegXY(surfLine)) {
              continue;
            }

            // Angled treads clip the matching side to the surface polygon; straight stairs take
            // their segment from GetWallPerimStraightStair.
            if (AngledTreads) {
              GetLineSegInPoly(surfPoly, ref horzLine, goodLines);
            } else {
              goodLines.Add(GetWallPerimStraightStair(surfPoly, fcsPoly));
            }


            // The opening pass runs again for every side that matched, adding the clipped pieces
            // to badLines each time.
            foreach (var opening in openings) {
              if (!opening.DeductOpening) {
                continue;
              }


              // The opening's own area is converted with the same divisor as the other area totals
              // before it is compared with DeductOpeningArea.
              var unit = GetIsMetric() ? METRIC_AREA_UNIT : FPS_AREA_UNIT;
              var nonDedArea = opening.CalcSurfaceArea(wall, pBaseWallSide, false) / unit;
              // Builds older than BUILD_2016_SEP_SU23 compare with a plain <=; newer builds use
              // SktMathExt.LE. In both cases, openings whose area does not exceed the threshold
              // are not deducted.
              if (ostarType < SketchBuildNumberEnum.BUILD_2016_SEP_SU23
                ? nonDedArea <= opening.DeductOpeningArea
                : SktMathExt.LE(nonDedArea, opening.DeductOpeningArea)) {
                continue;
              }


              var polys = new Polygons();
              opening.GetShapePolys(polys, pBaseWallSide);
              foreach (var poly in polys) {
                GetLineSegInPoly(poly, ref horzLine, badLines);
              }
            }
          }
        }
      }

      double badLineLen = 0;
      double goodLineLen = 0;
      foreach (var badLine in badLines) {
        badLineLen += badLine.GetLength();
      }

      foreach (var goodLine in goodLines) {
        goodLineLen += goodLine.GetLength();
      }

      return goodLineLen - badLineLen;
    }

    /// <summary>
    /// Passes the staircase type set to Room, then sets all staircase defaults.
    /// </summary>
    public Staircase(ObjectsContainer container, SktID objID)
      : base(container, TypeID.Staircase, objID, _typeIDs) {
      Construct();
    }

    /// <summary>
    /// Room's IDs are added first, so the set holds every Room type plus Staircase.
    /// </summary>
    protected static void AddToTypeIDs(TypeIDs typeIDs) {
      Room.AddToTypeIDs(typeIDs);
      typeIDs.Add(TypeID.Staircase);
    }

    private static TypeIDs InitTypeIDs() {
      var ret = new TypeIDs();
      AddToTypeIDs(ret);

      return ret;
    }

    /// <summary>
    /// Sets defaults for a new staircase; the ceiling heights depend on the order of the steps
    /// below.
    /// </summary>
    private void Construct() {
      _orientation = PointD.Origin;

      _lastOrientation = PointD.Origin;
      _totalLength = 0;
      TotalRise = DimDefs.DefaultElevationInc;
      _riserCount = 0;
      _treadOverhang = DimDefs.DefaultTreadOverhang;

      // Copied before the flat-ceiling raise below, so the top height keeps the unraised base
      // value.
      _topCeilingHeight = _baseCeilingHeight;
      _ceilingStepLength = 0;
      _calcTopSurfaces = true;
      _hasRoomUnder = false;
      AllStairs = new List<Stair>();

      _angledTreadsPlaneEqPoly = new Polygon();

      // A flat ceiling's base height is raised by the total rise so it sits above the top step.
      if (_ceilingType == CeilingTypeID.FLAT_CEILING) {
        _baseCeilingHeight += TotalRise;
      }

      _staircaseConstruction = StaircaseFramingConstructionType.Framed;
      // Every framing option starts as NONE_OPTION; while stringers, risers and treads are all
      // NONE, FillRenderListFraming draws the plain steps instead.
      _roughStringers = DataDrivenMethods.NONE_OPTION;
      _risers = DataDrivenMethods.NONE_OPTION;
      _treads = DataDrivenMethods.NONE_OPTION;
      _finishedTreads = DataDrivenMethods.NONE_OPTION;
      _startingStep = DataDrivenMethods.NONE_OPTION;
      _skirtWall = DataDrivenMethods.NONE_OPTION;
      _skirtOpen = DataDrivenMethods.NONE_OPTION;
      _numRoughStringers = 3;
      _exterior = false;
      _isUpholstered = false;
      _stairBelow = false;
      _isOpen = false;
      _wrapTreads = false;
      _numContinuousCuts = 0;


      _continuousCutsEnabled = false;

      _numHiddenVars = 1;
      GroupType = SktGroupingType.Staircase;
    }


    /// <summary>
    /// Draws nothing when printing. Otherwise it outlines every tread except the last step's, fills
    /// bad steps in red, then adds the angled-tread handles.
    /// </summary>
    private void PlanDisplaySteps(DisplayParams dp) {
      if (!dp.view.IsDisplayFlagOn(DispFlags.DFRC_PRINT)) {
        foreach (var step in AllStairs) {
          if (step.Last) {
            continue;
          }
          dp.engine.Polygon(step.Tread, RenderFillType.RFT_OUTLINE);
        }

        if (_badStairs != null) {
          dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
          dp.engine.SetFillStyle(RenderFillStyle.RFS_NONE);
          foreach (var poly in _badStairs) {
            dp.engine.Polygon(poly, RenderFillType.RFT_FILL);
          }
        }

        CameraDisplayAngledTredEditHandleLines(dp);
      }
    }

    /// <summary>
    /// Draws only for a selected staircase with angled treads and a known centre. It draws a solid
    /// cross of ±PT_DRAG_SIZE at the level's floor elevation and dashed lines to the start and end
    /// points. The pen colour is restored at the end.
    /// </summary>
    public void CameraDisplayAngledTredEditHandleLines(DisplayParams dp) {
      if (!dp.view.IsObjSelected(ID) || !_angledTreads || _angledTreadCenterPt == null) {
        return;
      }

      dp.engine.BeginImmediateModeCapture();
      var oldColor = dp.engine.GetPenColor();
      dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
      dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
      dp.engine.SetLineWidth(1);

      var levelElev = GetLevel().FloorElev;

      var _newPt = _angledTreadCenterPt.Value.SetZ(levelElev);
      var tempPt = new PointD(_newPt.X - PT_DRAG_SIZE, _newPt.Y, _newPt.Z);
      var tempPtEnd = new PointD(_newPt.X + PT_DRAG_SIZE, _newPt.Y, _newPt.Z);
      dp.engine.Line(tempPt, tempPtEnd);

      tempPt = new PointD(_newPt.X, _newPt.Y - PT_DRAG_SIZE, _newPt.Z);
      tempPtEnd = new PointD(_newPt.X, _newPt.Y + PT_DRAG_SIZE, _newPt.Z);
      dp.engine.Line(tempPt, tempPtEnd);

      if (!_startPt.IsZero()) {
        dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
        var _startPtReal = _startPt.SetZ(levelElev);
        var _endPtReal = _endPt.SetZ(levelElev);

        dp.engine.Line(_newPt, _startPtReal);
        dp.engine.Line(_newPt, _endPtReal);
      }

      dp.engine.SetPenColor(oldColor);
      dp.engine.EndImmediateModeCapture();
    }


    /// <summary>
    /// Collects tread and riser faces for rendering. Treads lose self-intersecting loops and are
    /// reversed in place so their normal points up. Closed stairs also add their risers; each riser
    /// is copied and reversed when its normal points along the direction of travel.
    /// </summary>
    public void GetStepsPolygons(out Polygons riserPolys, out Polygons treadPolys) {
      var oVert = new PointD(0, 0, 1);
      treadPolys = new Polygons();
      riserPolys = new Polygons();
      var stepCount = AllStairs.Count;
      var oTarUnitDir = _orientation.Normalize();
      for (var i = 0; i < stepCount; i++) {
        var step = AllStairs[i];
        if (step.Tread.SelfIntersect()) {
          new CarpetPolygonInflate().RemoveLoops(step.Tread);
        }

        var normal = step.Tread.GetSurfaceNormal();
        if (normal.DotProduct(oVert) < 0) {
          step.Tread.Reverse();
        }

        treadPolys.Add(step.Tread);
        if (IsStairOpen) {
          continue;
        }


        foreach (var p2Riser in step.GetRiserPolys()) {
          // Only the final step's risers are shifted back by LAST_RISER_OFFSET.
          if (i == stepCount - 1) {
            p2Riser.Translate(-_orientation * LAST_RISER_OFFSET);
          }

          var oReversed = new Polygon(p2Riser);
          normal = oReversed.GetSurfaceNormal();
          normal = normal.Normalize();

          if (normal.DotProduct(oTarUnitDir) > 0) {
            oReversed.Reverse();
          }

          riserPolys.Add(oReversed);
        }
      }
    }

    /// <summary>
    /// Fills the riser and tread groups of the render list when either is empty, then renders them.
    /// Risers use the ceiling colour and treads the floor colour, unless the object is highlighted
    /// (checked first) or selected.
    /// </summary>
    private void CameraDisplaySteps(DisplayParams dp, RenderFillType fill) {
      var mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);

      if (mode == SelectiveViewMode.HIDE) {
        return;
      }

      CameraDisplayAngledTredEditHandleLines(dp);


      if (!IsValidShape()) {
        if (RenderListIsEmpty()) {
          _badStairs.ForEach(poly => RenderList.Polygon(poly, (long)GeomSetFlags.GSID_FLOOR));
        }

        DrawProps.GetDrawProp(DrawingProps.INVALID).SetProps(dp.engine);
        RenderList.Render((long)GeomSetFlags.GSID_FLOOR, dp.engine, dp.view.DisplayFlagsValue, fill);
      }


      var wantFill = mode != SelectiveViewMode.OUTLINE &&
        (dp.view.IsDisplayFlagOn(DispFlags.DFRC_ZSHADE) ||
          dp.view.IsDisplayFlagOn(DispFlags.DFRC_SFILL));

      // Textures are used only when fill is wanted, a floor texture exists and the fill type is
      // not outline.
      var useTextures = wantFill && GetFloorTextureID(dp.view) != 0 &&
        fill != RenderFillType.RFT_OUTLINE;

      var riserListEmpty = RenderListIsEmpty((long)GeomSetFlags.GSID_STAIRCASE_RISER);
      var treadListEmpty = RenderListIsEmpty((long)GeomSetFlags.GSID_STAIRCASE_TREAD);
      // A landing never counts its riser group as empty, so its geometry is rebuilt only when the
      // tread group is empty.
      if (IsALanding()) {
        riserListEmpty = false;
      }

      if (riserListEmpty || treadListEmpty) {
        Polygons riserPolys;
        Polygons treadPolys;
        GetStepsPolygons(out riserPolys, out treadPolys);
        foreach (var riserPoly in riserPolys) {
          if (useTextures) {
            DrawTexturedStCasePoly(riserPoly, GetFloorTextureID(dp.view),
              GeomSetFlags.GSID_STAIRCASE_RISER);
          } else {
            RenderList.Polygon(riserPoly, (long)GeomSetFlags.GSID_STAIRCASE_RISER);
          }
        }

        foreach (var treadPoly in treadPolys) {
          if (useTextures) {
            DrawTexturedStCasePoly(treadPoly, GetFloorTextureID(dp.view),
              GeomSetFlags.GSID_STAIRCASE_TREAD);
          } else {
            RenderList.Polygon(treadPoly, (long)GeomSetFlags.GSID_STAIRCASE_TREAD);
          }
        }
      }

      var dft = DrawingProps.CEILING_SURFACE;

      if (mode != SelectiveViewMode.OUTLINE) {
        dft = DrawingProps.CEILING_SURFACE;
      }

      var drawProps = DrawProps.GetDrawProp(dft);
      drawProps.SetProps(dp.engine);

      int color;
      if (dp.view.IsObjHighlighted(ID)) {
        color = SysCore.STDCOLOR_HIGHLIGHT;
      } else {
        color = dp.view.IsObjSelected(ID) ? SysCore.STDCOLOR_SELECTED : _ceilingColor;
      }
      if (useTextures) {
        dp.engine.SetTextureMode(RenderTextureMode.RTM_MODULATE);
        dp.engine.SetFillColor(color);
      } else if (wantFill) {
        dp.engine.SetFillColor(color);
      }

      // Open stairs have no risers to render.
      if (!IsStairOpen) {
        RenderList.Render((long)GeomSetFlags.GSID_STAIRCASE_RISER, dp.engine, dp.view.DisplayFlagsValue, fill);
      }

      drawProps.SetProps(dp.engine);

      if (dp.view.IsObjHighlighted(ID)) {
        color = SysCore.STDCOLOR_HIGHLIGHT;
      } else {
        color = dp.view.IsObjSelected(ID) ? SysCore.STDCOLOR_SELECTED : _floorColor;
      }
      if (useTextures) {
        dp.engine.SetTextureMode(RenderTextureMode.RTM_MODULATE);
        dp.engine.SetFillColor(color);
      } else if (wantFill) {
        dp.engine.SetFillColor(color);
      }

      RenderList.Render((long)GeomSetFlags.GSID_STAIRCASE_TREAD, dp.engine, dp.view.DisplayFlagsValue, fill);


    }

    public SktMaterialInfo GetRenderMaterialTread() {
      return _renderMaterialTread;
    }

    public SktMaterialInfo GetRenderMaterialRiser() {
      return _renderMaterialRiser;
    }


    /// <summary>
    /// Returns false with all outputs null for other ceiling types. A stepped ceiling fills all
    /// three polygons; a sloped one fills only ceilingPoly; a flat one lifts the interior polygon
    /// to AbsoluteCeilingHeight. Every non-null output is reversed before return.
    /// </summary>
    public bool GetCeilingPolygons(out Polygon stepPoly, out Polygon ceilingPoly,
      out Polygon vertPoly) {
      stepPoly = null;
      ceilingPoly = null;
      vertPoly = null;
      var ret = false;

      if (CeilingType == CeilingTypeID.STEPPED_CEILING) {
        stepPoly = new Polygon(4);
        ceilingPoly = new Polygon(4);
        vertPoly = new Polygon(4);
        GetSteppedCeilingPolys(stepPoly, ceilingPoly, vertPoly);
        ret = true;
      } else if (CeilingType == CeilingTypeID.SLOPED_CEILING) {
        ceilingPoly = GetSlopedCeilingPoly(false);
        ret = true;
      } else if (CeilingType == CeilingTypeID.FLAT_CEILING) {
        ceilingPoly = new Polygon(_interiorPoly);
        var pt = PointD.Origin;
        pt = pt.SetZ(AbsoluteCeilingHeight);
        ceilingPoly.Translate(pt);
        ret = true;
      }

      stepPoly?.Reverse();
      ceilingPoly?.Reverse();
      vertPoly?.Reverse();
      return ret;
    }


    /// <summary>
    /// Fills the ceiling group once, when it is empty, the staircase is not exterior and a ceiling
    /// type is known. It renders the group only when doors and windows are shown and the render
    /// list is not empty.
    /// </summary>
    private void CameraDisplayCeiling(DisplayParams dp, RenderFillType rft) {
      var useTextures = (dp.view.IsDisplayFlagOn(DispFlags.DFRC_ZSHADE) ||
        dp.view.IsDisplayFlagOn(DispFlags.DFRC_SFILL)) && GetCeilingTextureID(dp.view) != 0;

      Polygon stepPoly;
      Polygon ceilingPoly;
      Polygon vertPoly;
      if (RenderListIsEmpty((long)GeomSetFlags.GSID_CEILING) && !IsExterior &&
        GetCeilingPolygons(out stepPoly, out ceilingPoly, out vertPoly)) {
        if (CeilingType == CeilingTypeID.STEPPED_CEILING) {
          if (useTextures) {
            var normal = ceilingPoly.GetSurfaceNormal();
            CalcTexturedCeilingPoly(ceilingPoly, normal, dp.view);
          } else {
            RenderList.Polygon(ceilingPoly, (long)GeomSetFlags.GSID_CEILING);
          }
          if (useTextures) {
            // The vertical face's normal is negated before texturing.
            var normal = -(vertPoly.GetSurfaceNormal());
            CalcTexturedCeilingPoly(vertPoly, normal, dp.view);
          } else {
            RenderList.Polygon(vertPoly, (long)GeomSetFlags.GSID_CEILING);
          }
          if (useTextures) {
            var normal = stepPoly.GetSurfaceNormal();
            CalcTexturedCeilingPoly(stepPoly, normal, dp.view);
          } else {
            RenderList.Polygon(stepPoly, (long)GeomSetFlags.GSID_CEILING);
          }
        } else if (CeilingType == CeilingTypeID.SLOPED_CEILING) {
          var pPoly = GetSlopedCeilingPoly(false);

          if (useTextures) {
            var normal = pPoly.GetSurfaceNormal();
            CalcTexturedCeilingPoly(pPoly, normal, dp.view);
          } else {
            RenderList.Polygon(pPoly, (long)GeomSetFlags.GSID_CEILING);
          }
        } else if (CeilingType == CeilingTypeID.FLAT_CEILING) {
          var pPoly = new Polygon(_interiorPoly);
          var pt = PointD.Origin;
          pt = pt.SetZ(AbsoluteCeilingHeight);
          pPoly.Translate(pt);

          // The normal comes from the unreversed copy pPoly, while the polygon drawn is
          // ceilingPoly, which GetCeilingPolygons returned reversed.
          if (useTextures) {
            var normal = pPoly.GetSurfaceNormal();
            CalcTexturedCeilingPoly(ceilingPoly, normal, dp.view);
          } else {
            RenderList.Polygon(ceilingPoly, (long)GeomSetFlags.GSID_CEILING);
          }
        }
      }

      if (dp.view.IsDisplayFlagOn(DispFlags.DFRC_DOORWIN) && !RenderListIsEmpty()) {
        var drawProps = DrawProps.GetDrawProp(DrawingProps.WALL);
        drawProps.SetProps(dp.engine);
        if (dp.view.IsDisplayFlagOn(DispFlags.DFRC_ZSHADE) ||
          dp.view.IsDisplayFlagOn(DispFlags.DFRC_SFILL)) {
          dp.engine.SetFillColor(_ceilingColor);
        }

        RenderList.Render((long)GeomSetFlags.GSID_CEILING, dp.engine, dp.view.DisplayFlagsValue, rft);
      }
    }


    /// <summary>
    /// Builds the framing group only when it is empty, then renders it in pine colour with
    /// modulated texturing.
    /// </summary>
    private void DisplayFraming(DisplayParams dp, RenderFillType rft) {
      if (RenderListIsEmpty((long)GeomSetFlags.GSID_STAIRCASE_FRAMING)) {
        var level = GetLevel();
        FillRenderListFraming(dp, level, rft);
      }

      dp.engine.SetTextureMode(RenderTextureMode.RTM_MODULATE);

      var color = SysCore.STDCOLOR_WOOD_PINE;
      dp.engine.SetPenColor(color);
      dp.engine.SetFillColor(color);

      RenderList.Render((long)GeomSetFlags.GSID_STAIRCASE_FRAMING, dp.engine, dp.view.DisplayFlagsValue, rft);
    }

    /// <summary>
    /// Texture ID 1 is requested only when surface fill is off and shading or solid fill is on; 0
    /// is requested otherwise. Each framing category is added only when its option is set, and
    /// risers only on closed stairs.
    /// </summary>
    private void FillRenderListFraming(DisplayParams dp, Level pLevel, RenderFillType rft) {
      var texID = 0;
      if (!dp.view.IsDisplayFlagOn(DispFlags.DFRC_SURFACEFILL)) {
        if (dp.view.IsDisplayFlagOn(DispFlags.DFRC_ZSHADE) ||
          dp.view.IsDisplayFlagOn(DispFlags.DFRC_SFILL)) {
          texID = 1;
        }
      }
      var framer = pLevel.StaircaseFramer;

      if (_roughStringers != DataDrivenMethods.NONE_OPTION) {
        FillRenderListFramingItems(framer.GetRoughStringers(), texID);
      }

      if (!IsStairOpen && _risers != DataDrivenMethods.NONE_OPTION) {
        FillRenderListFramingItems(framer.GetRisers(), texID);
      }

      if (_treads != DataDrivenMethods.NONE_OPTION) {
        FillRenderListFramingItems(framer.GetTreads(), texID);
      }

      if (_roughStringers == DataDrivenMethods.NONE_OPTION && _risers == DataDrivenMethods.NONE_OPTION &&
        _treads == DataDrivenMethods.NONE_OPTION) {
        CameraDisplaySteps(dp, rft);
      }
    }

    /// <summary>
    /// The level's framer holds items for every staircase, so items from other objects are skipped.
    /// Each item is extruded along its up vector into volume faces.
    /// </summary>
    private void FillRenderListFramingItems(FramingItems items, int texID) {
      foreach (PolyFramingItem framingItem in items) {
        if (framingItem.ObjectID != ID) {
          continue;
        }

        var drawPolys = Polygon.GetVolumePolys(framingItem.Polygon, framingItem.UpVector);
        foreach (var drawPoly in drawPolys) {
          DrawTexturedStCasePoly(drawPoly, texID, GeomSetFlags.GSID_STAIRCASE_FRAMING);
        }
      }
    }

    /// <summary>
    /// Empty polygons add nothing. The tessellated polygon gets texture coordinates anchored at its
    /// first point and oriented along side 1 when the texture has a non-zero ID; otherwise it is
    /// added untextured.
    /// </summary>
    private void DrawTexturedStCasePoly(Polygon poly, int texID, GeomSetFlags flag) {
      if (poly.Count == 0) {
        return;
      }

      var texPoly = new GeomD();
      var tTexture = new Texture(texID, Host);

      var tess = new TessInfo();
      tess.Tesselate(poly);

      var texId = tTexture.GetID();
      if (texId != 0) {
        var aPt = poly.P0;
        var sideVec = poly.GetSideVector(1);
        tTexture.CalculateCoords(tess, aPt, sideVec, texPoly);
        RenderList.TexturedPolygon(tess, texPoly.GetPoints(), texId, (long) flag);
      } else {
        RenderList.Polygon(tess, (long) flag);
      }
    }

    /// <summary>
    /// Works the same as DrawTexturedStCasePoly, but tessellates with the given normal and always
    /// uses the ceiling texture and group.
    /// </summary>
    private void CalcTexturedCeilingPoly(Polygon pPoly, PointD normal, View view) {
      var tessInfo = new TessInfo();
      tessInfo.Tesselate(pPoly, normal);
      var tTexture = new Texture(GetCeilingTextureID(view), Host);
      var textureId = tTexture.GetID();
      if (textureId != 0) {
        var texPoly = new GeomD();
        var aPt = pPoly.P0;
        var sidePt = pPoly.GetSideVector(1);
        tTexture.CalculateCoords(tessInfo, aPt, sidePt, texPoly);
        RenderList.TexturedPolygon(tessInfo, texPoly.GetPoints(), textureId,
          (long) GeomSetFlags.GSID_CEILING);
      } else {
        RenderList.Polygon(tessInfo, (long) GeomSetFlags.GSID_CEILING);
      }
    }


    /// <summary>
    /// Total length is measured along the travel direction. The end point is snapped onto a long
    /// ray cast from the start point along _orientation, and the XY distance to that snapped point
    /// is stored. Example: start (0,0), orientation (1,0) and an end point snapped to (3000,0) give
    /// a length of 3000.
    /// </summary>
    private void CalculateTotalLength() {
      PointD startPt;
      PointD endPt;

      GetStartAndEndPoints(GetRoomPolygon(false, false, !_hasArcedWall),
        _angledTreads,
        out startPt, out endPt);
      var start = new LineSeg(startPt, _orientation, TOTAL_LENGTH_LINE_LENGTH);

      var end = start.SnapPointXY(endPt);

      _totalLength = startPt.Distance2D(end);
    }

    #endregion "Private"
  }
}
