/*
 * Drives one interactive edit of exterior surfaces: placing a new surface, moving a whole surface,
 * dragging one side, breaking or regrouping, manual edits of a polygon edge or vertex, and
 * base-height changes. The constructor fixes EditOpType and HandleIndex, then the host calls
 * BeginDrag, a series of DragTo calls and EndDrag, with PreDragMouseMove while hovering and
 * TabKeyPressed to cycle snap candidates. Unless Prebreak is set, each DragTo adjusts the point
 * for the operation, snaps it, applies it to the surface and its attached neighbours, updates
 * feedback and then clips. The neighbour records (NearExSurfacesPt0/Pt1, ExactlyTwo,
 * MultiOpExtSurfaces) are shared state that moving, clipping, material-shape upkeep and
 * wall-opening checks all reach through GetAllAssociatedSurfaces. EndDrag refits material shapes,
 * deletes surfaces of invalid size, coalesces colinear sides and revalidates wall openings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
  /// <summary>
  /// Edit primitive whose fields hold the state of one edit operation between BeginDrag and
  /// EndDrag; nearly every method dispatches on EditOpType, so a new operation kind has to be added
  /// to each of the switch statements that should handle it.
  /// </summary>
  [Serializable]
  public class ExteriorSurfacePrim : EditPrimitive
  {
    /// <summary>
    /// The exterior surface when in the middle of an edit. This object may be null
    /// when the operation is place and there is no active drag. Currently this object
    /// is transient and created on the fly to reflect how the edit operation is proceeding.
    /// </summary>
    public ExteriorSurface ExtSurface;

    /// <summary>
    /// Face normal of the <see cref="ExtSurface"/>
    /// </summary>
    public PointD ExtSurfaceFaceNormal;

    /// <summary>
    /// Array of exterior surfaces when editing a multiple set.
    /// </summary>
    public ExteriorSurfaces MultiOpExtSurfaces;

    /// <summary>
    /// This is an exterior surface edit operation.
    /// </summary>
    public ExteriorSurface.ExtSurfEditOpType EditOpType;

    /// <summary>
    /// Meaning depends on the operation: 1 drags the end side and 3 drags the start side of a side
    /// drag or break, -1 means no handle, and manual edits hold a segment id (ManualEditingBreak)
    /// or a vertex id (ManualEditingVertex) from the edit record.
    /// </summary>
    private int _handleIndex;

    public int HandleIndex
    {
      get { return _handleIndex; }
      set { _handleIndex = value; }
    }

    /// <summary>
    /// This is true when the edit was generated prior to any breaking of exterior surfaces and
    /// any local association records.
    /// </summary>
    public bool Prebreak;

    /// <summary>
    /// When false, SnapBasedOnOp returns false at once and leaves the point untouched;
    /// UpdateMeasurement turns it off for the typed edit and puts the old value back afterwards.
    /// </summary>
    public bool UseSnapPoints;
    /// <summary>
    /// In standard mode full-surface moves are constrained along the face normal and drag their
    /// attached neighbours with them; SetUseStandardMode clears or rebuilds the neighbour records
    /// when this changes.
    /// </summary>
    public bool UseStandardMode;

    /// <summary>
    /// Taken from whether the internal working view is a camera view; it turns on height filtering,
    /// turns off 2D snap line equations, and is passed to the neighbour search.
    /// </summary>
    public bool ViewIs3D;

    /// <summary>
    /// Last snapped state reported by FeedbackUpdatePlaceOntoSketch; DisplayDrag uses it to draw
    /// the initial placement line in the highlight colour instead of black.
    /// </summary>
    private bool _placeVisualFeedback;
    /// <summary>
    /// Visible levels of the internal working view, used as the snap pool source and for
    /// level-height snapping.
    /// </summary>
    public Levels SnappableLevels;
    /// <summary>
    /// Collector passed to each associated surface's Clip call in ClipSurface.
    /// </summary>
    public ExteriorSurfaceClip.ClippableCollector ClipToObjects;

    /// <summary>
    /// Manual-edit polygon state of each associated surface, keyed by surface ID and captured by
    /// GatherOriginalEditPolygons before dragging; every SetSide call gets the captured state, so
    /// each drag step starts from the state the surface had when the records were built, not from
    /// the previous step.
    /// </summary>
    private Dictionary<SktID, ExteriorSurface.PreserveManualEditState> _originalEditPolys;

    // flag if resize operation sets a width of zero, this is essentially a deletion
    // and we do not want to reselect the items in a surface performing regroup on end drag
    public bool DoNotReselect;

    #region SnapData

    /// <summary>
    /// Snap candidates built around ExtSurface; its ExSurfaces list is also where the neighbour
    /// search looks for connected surfaces, and it is rebuilt when the edit switches to another
    /// surface.
    /// </summary>
    public ExteriorSurfaceSnappables SnapToObjects;

    /// <summary>
    /// Snap working data; ClearSnapRecords and SnappingDataCollect replace it with a fresh object
    /// and carry only its ViewData over. It is created in the constructor, so DragTo can set
    /// ViewData without a null check.
    /// </summary>
    private Snapping.SnappingData _snapData;

    /// <summary>
    /// Current candidate set; SnapOptions.RequiresUpdate decides whether it can be reused for a new
    /// point, TabKeyPressed steps through it, and SnapToMoveFullSurface sets it to null when the
    /// move delta is zero.
    /// </summary>
    private Snapping.SnapOptions _snapCurrentOptions;

    /// <summary>
    /// SnappingDataCollect rebuilds the snap data only while this is true and clears it afterwards;
    /// ClearSnapRecords and SetUseStandardMode set it again.
    /// </summary>
    public bool DirtySnapRecords;

    /// <summary>
    /// Neighbours joined at the start of the surface, found through side 3; each record's SideID
    /// names the neighbour side that follows the moved point.
    /// </summary>
    public Snapping.LineRecords NearExSurfacesPt0;

    /// <summary>
    /// Neighbours joined at the end of the surface, found through side 1, handled the same way as
    /// NearExSurfacesPt0.
    /// </summary>
    public Snapping.LineRecords NearExSurfacesPt1;

    #endregion

    #region Angular right angle measurements

    // angular right angle measurements
    public AngleArcs AngleArcs;

    /// <summary>
    /// Created lazily by GetMeasurements for full-surface moves and regroups from the roofs in the
    /// snap pool, then re-centred on the surface polygon during DragTo and TabKeyPressed.
    /// </summary>
    public EdgeMeasurements RoofEdgeMeasurements;

    /// <summary>
    /// Surface Base height
    /// </summary>
    public double BaseHeight;

    /// <summary>
    /// Surface height
    /// </summary>
    public double Height;

    /// <summary>
    /// Created by SnappingDataCollect; until the first collection it is null and the feedback
    /// updates skip it.
    /// </summary>
    public Snapping.VertexSnapFeedBack FeedbackVertexSnap;

    /// <summary>
    /// Vertical line from the base height to base height plus Height at the cursor, shown in a
    /// camera view before the placed surface exists; BeginDrag clears it for placement.
    /// </summary>
    public LineSeg InitalSurfaceLine;

    #endregion

    public PointD EditHandleOffset;

    // single versus multi operations
    // exactly two associated surfaces
    public DragExactly2AssociatedSurfaces ExactlyTwo;
    /// <summary>
    /// Point where the drag began; ProposeExactlyTwo uses it, so it has to be set before neighbour
    /// records are built, which BeginDrag does first.
    /// </summary>
    public PointD StartDragPt;

    // regrouping parts
    public ExteriorSurfaces NewBreakExtSurfs;

    // regrouping 

    private ExteriorSurfaces _neighboringSurfaces;
    /// <summary>
    /// Set by BeginDrag for regroup and break when the surface already carries a material shape;
    /// EndDrag then gives the new or neighbouring surfaces material shapes too.
    /// </summary>
    private bool _startedWithMaterialShape;

    /// <summary>
    /// Normal of the first material shape found in BeginDrag; it stays the zero vector when none
    /// was found, and AddMaterialShape orients new shapes against it.
    /// </summary>
    private PointD _materialShapeNormal;

    /// <summary>
    /// Segment handle record for ManualEditingBreak; IsValidSetup rejects that operation while this
    /// is null.
    /// </summary>
    public ManualEditPolygon.HandleData ManualEditRecord;
    /// <summary>
    /// Vertex handle record for ManualEditingVertex; IsValidSetup rejects that operation while this
    /// is null.
    /// </summary>
    public ManualEditPolygon.VertexHandleData ManualVertexEditRecord;

    public SymetricSnapPointsVertical ManualEditingSnapHelper;

    /// <summary>
    /// Set when the surface reports any clipping as a manual edit starts; DisplayDrag then shows a
    /// warning tooltip and EndDrag clears it.
    /// </summary>
    public bool ManualEditingSwitchWarnUser;
    /// <summary>
    /// Armed together with the warning so that ConsiderRebuildAfterManualEditingSwitch rebuilds the
    /// snap helpers once per manual-edit setup.
    /// </summary>
    public bool ManualEditintSwitchLatch;

    /// <summary>
    /// Polygon taken from ExtSurface.ManualEditPoly.EditedPoly when a manual edit is set up, or an
    /// empty polygon when the data, surface or manual polygon is missing; side and vertex lookups
    /// by HandleIndex read from it.
    /// </summary>
    public Polygon ManualEditingCurrentPoly;

    public ManualEditSegmentMeasurementsHelper ManualEditingSegmentSnapHelper;

    // break measurements
    public ManualEditSegmentMeasurementsHelper ManualEditBreakMeasurementsHelper;

    public HeightChangeMeasurementsHelper HeightChangeMeasurements;

    /// <summary>
    /// Direction produced by ManualEditLineValidateAtStartup; edge drags are projected onto the
    /// perpendicular of this direction so the edited edge keeps its original heading.
    /// </summary>
    public PointD OriginalLineNormalizedVector;

    /// <summary>
    /// True between ManualEditBreakOpFlag and the point where the edited segment has moved far
    /// enough from its starting midpoint; while true, ManualEditLineSet gets a false flag.
    /// </summary>
    public bool ManualEditBreakOp;
    /// <summary>
    /// Midpoint of the edited segment when the break began, the reference for
    /// DragToManualEditEdge's distance test.
    /// </summary>
    public PointD ManualEditBreakOpInitPt;
    /// <summary>
    /// Built once by GetMeasurements for full-surface moves held between exactly two neighbours,
    /// then kept in step with the surface segment during drags and typed edits.
    /// </summary>
    private DepthMeasurementHelper _depthMeasurementHelper;

    /// <summary>
    /// Readonly, so it can only be filled in the constructor, where a base-height change captures
    /// it; AdjustPointChangeBaseHeight subtracts it from each drag point.
    /// </summary>
    private readonly PointD _offsetBaseHeightChange;

    /// <summary>
    /// Drawn as dash-dot highlighted lines by DisplayDrag and emptied at the start of each
    /// full-surface drag step.
    /// </summary>
    public LineSegs FeedbackLines;

    /// <summary>
    /// True once UpdateMaterialShapes or ResplitSurface could not refit the existing material
    /// shapes of some surface; RecreateMaterialShapes walks the same list.
    /// </summary>
    public bool NeedToRecreateMaterialShapes
    {
      get { return _needToRecreateMaterialShapes.Count > 0; }
    }

    /// <summary>
    /// Surfaces whose material shapes must be rebuilt as a single shape covering the whole surface.
    /// </summary>
    private ExteriorSurfaces _needToRecreateMaterialShapes = new ExteriorSurfaces();

    /// <summary>
    /// ExtSurface comes from obj and is null when obj is not an exterior surface, which only
    /// placement accepts. The handle index is chosen by operation: placement drags side 1, side
    /// drags use the caller's index, a break with optional data becomes a prebreak with no handle,
    /// manual edits take the id from their record, and the other operations use -1.
    /// </summary>
    public ExteriorSurfacePrim(Document pDoc, Base obj, int handleIndex, object optionalDataRef, ExteriorSurface.ExtSurfEditOpType editype)
      : base(SKT_EP_TYPE.SKT_EPT_EXTERIOR_SURFACE_MOVE, pDoc)
    {

      // Snappable levels and the 3D flag come from the internal working view, which is created
      // when the document does not have one yet.
      var tView = _doc.GetView("--Internal Working View--");
      if (tView == null)
      {
        tView = View.CreateView(_doc);
      }
      SnappableLevels = new Levels(View.GetVisibleLevels(tView));
      ViewIs3D = tView.Type == View.ViewType.Camera;
      NewBreakExtSurfs = new ExteriorSurfaces();
      _startedWithMaterialShape = false;
      _materialShapeNormal = default(PointD);
      _neighboringSurfaces = new ExteriorSurfaces();
      EditOpType = editype;
      if (SnappableLevels == null)
      {
        SnappableLevels = new Levels();
      }

      ExtSurface = obj as ExteriorSurface;
      SnapToObjects = new ExteriorSurfaceSnappables(SnappableLevels, ExtSurface);
      ClipToObjects = new ExteriorSurfaceClip.ClippableCollector(_doc);
      Prebreak = false;
      UseStandardMode = true;
      AngleArcs = new AngleArcs();
      // Must run before anything reads the neighbour lists, because it replaces them with empty
      // lists; ClearSnapRecords likewise creates the snap data that DragTo writes to.
      ClearAssociatedSurfaceRecords();
      ClearSnapRecords();

      EditHandleOffset = PointD.Origin;
      _offsetBaseHeightChange = PointD.Origin;
      FeedbackLines = new LineSegs();
      DoNotReselect = false;
      // Manual edit operations read their handle record here; the calls in the switch below read
      // it again and set up the vertex snap helper.
      SetEditHandleDataObject(optionalDataRef);

      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          HandleIndex = 1;
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
          HandleIndex = handleIndex;
          break;

        // The base-height offset is captured once, so every drag point of this operation is
        // measured relative to the grab position.
        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          HandleIndex = -1;
          if (ExtSurface != null)
          {
            ExtSurface.GetOffsetBaseHeightChange(out _, out _offsetBaseHeightChange);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          SetEditHandleDataObjectToManualEditBreak(optionalDataRef);
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          SetEditHandleDataObjectToManualEditVertex(optionalDataRef);
          ManualEditingSnapHelperSetup();
          break;

        // Non-null optional data makes this a prebreak: DragTo, adjusting, snapping, applying and
        // tab cycling then do nothing, and no neighbour records are built.
        case ExteriorSurface.ExtSurfEditOpType.Break:
          Prebreak = optionalDataRef != null;
          if (Prebreak)
          {
            HandleIndex = -1;
          }
          else
          {
            HandleIndex = handleIndex;
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
        case ExteriorSurface.ExtSurfEditOpType.eMultiChangeBaseHeight:
        case ExteriorSurface.ExtSurfEditOpType.eKeyIn:
          HandleIndex = -1;
          break;
      }

      // Without a surface the face normal is the zero vector, which the full-move constraint and
      // the grid decision then receive.
      ExtSurfaceFaceNormal = ExtSurface?.GetFaceNormal() ?? PointD.Origin;
    }

    /// <summary>
    /// Draws the feedback for the current operation inside one immediate-mode capture; the capture
    /// is begun only after the null check and ended after base.DisplayDrag, so both calls are
    /// always paired. Placement and break draw angle arcs, manual vertex edits draw the symmetric
    /// snap helper, and roof edge measurements, vertex snap feedback, feedback lines, snap options,
    /// snap data and depth measurements are drawn whenever they exist.
    /// </summary>
    public override void DisplayDrag(DisplayParams dp)
    {
      if (dp == null)
      {
        return;
      }

      dp.engine.BeginImmediateModeCapture();
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          // The initial line is drawn only in a camera view and only before the placed surface
          // exists, in the highlight colour when the last hover point snapped.
          if ((dp.view.Type == View.ViewType.Camera) && (ExtSurface == null) &&
              (InitalSurfaceLine != null))
          {
            if (_placeVisualFeedback)
            {
              dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
            }
            else
            {
              dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
            }
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.Line(InitalSurfaceLine);
          }
          AngleArcs.DisplayAnglarMeasurements(dp, AngleArcs);
          break;

        case ExteriorSurface.ExtSurfEditOpType.Break:
          AngleArcs.DisplayAnglarMeasurements(dp, AngleArcs);
          break;

        // The symmetric snap helper replaces the angle arcs for vertex edits.
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          // do not display angular measurements
          if (ManualEditingSnapHelper != null)
          {
            ManualEditingSnapHelper.CameraDisplay(dp);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          break;
      }

      // some features need rendering
      SnappingRendering(dp);

      // The warning tooltip stays up on every redraw while ManualEditingSwitchWarnUser is set,
      // which lasts until EndDrag.
      if (EditOpType == ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex ||
          EditOpType == ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak)
      {
        if (ManualEditingSwitchWarnUser)
        {
          ShowToolTip(RC.GetStr("WARN_USER_MANUALEDIT_SWITCH"), 5000);
        }
      }

      // lower threshold height measurements feedback
      if (RoofEdgeMeasurements != null)
      {
        RoofEdgeMeasurements.Display(dp);
      }

      if (FeedbackVertexSnap != null)
      {
        FeedbackVertexSnap.Display(dp);
      }

      // Every stored feedback line is drawn with the same dash-dot highlighted pen.
      if (FeedbackLines != null)
      {
        var numFbLines = FeedbackLines.Count;
        dp.engine.SetLineStyle(RenderLineStyle.RLS_DASHDOT);
        dp.engine.SetPenColor(SysCore.STDCOLOR_HIGHLIGHT);
        for (var n = 0; n < numFbLines; n++)
        {
          dp.engine.Line(FeedbackLines[n]);
        }
      }

      if (_snapCurrentOptions != null)
      {
        _snapCurrentOptions.PlanView(dp);
      }

      if (_snapData != null)
      {
        _snapData.PlanView(dp);
      }

      if (_depthMeasurementHelper != null)
      {
        _depthMeasurementHelper.Display(dp);
      }

      base.DisplayDrag(dp);
      dp.engine.EndImmediateModeCapture();
    }

    /// <summary>
    /// Applies a value typed into a measurement. Only linear, non-static, editable measurements
    /// bound to an object are handled; the others return false with nothing changed. Grid and point
    /// snapping are switched off during the work so the typed value is not pulled onto a snap, and
    /// both settings go back to their old values whatever the result.
    /// </summary>
    public override bool UpdateMeasurement(View view, Measurement pMsr, double newValue, bool is3D, bool trial)
    {
      if (pMsr.GetMsrType() != SKT_MSR_TYPE.MMT_LINEAR ||
          pMsr.IsStatic() || !pMsr.IsEditable() ||
          pMsr.GetObj() == null)
      {
        return false;
      }

      var savedUseSnapGrid = _doc.DocPrefs.SnapGrid;
      _doc.DocPrefs.SnapGrid = false;
      var savedUseSnapPoints = UseSnapPoints;
      SetUseSnapPoints(false);

      var done = UpdateMeasurementWork(pMsr, newValue);

      _doc.DocPrefs.SnapGrid = savedUseSnapGrid;
      SetUseSnapPoints(savedUseSnapPoints);

      // Grouping is recomputed and the primitive resynced from the sketch even when the value
      // could not be reached.
      new UpdateGroupingProcessor().Process(_doc);

      // important to resync edit primitive and many dependent state variable by refreshing edit primitive
      UIExchangeFromSketch();
      return done;
    }

    /// <summary>
    /// A surface measurement is turned into a drag: a fresh measurement of the same type and
    /// orientation is built on the temporary document, and the surface is moved along the direction
    /// from its point 0 to point 1, reversed for orientation 1. A depth measurement instead asks
    /// the helper for a target point and applies it with one DragTo, without BeginDrag or EndDrag,
    /// and reports success.
    /// </summary>
    private bool UpdateMeasurementWork(Measurement pMsr, double newValue)
    {
      // first measurement set obtains this as the selected object
      var imeasure_base = pMsr.GetObj();
      var etype_num = imeasure_base as ExteriorSurface;
      if (etype_num != null)
      {
        // This measurement reads the surface after each DragTo, so the loop below can compare the
        // live value against the target.
        var lengthMsr = new LinearMeasurement(etype_num, (MSR_TYPE)pMsr.GetID(), _tempDoc);

        lengthMsr.SetOrientation(((LinearMeasurement)pMsr).GetOrientation());

        var target = etype_num.GetPoint(0);
        var normal = etype_num.GetPoint(1);
        var normalMeasure = PointD.NormalizedVector(target, normal);
        if (lengthMsr.GetOrientation() == 1)
        {
          normalMeasure = -normalMeasure;
        }

        // The full BeginDrag/DragTo/EndDrag sequence is run, so neighbours, snapping, clipping and
        // material shapes behave as in a mouse drag.
        BeginDrag(ref StartDragPt);

        // Example: the measurement reads 10 and 12 is typed, so the first target is StartDragPt
        // plus 2 times the unit direction.
        var initialMeasureValue = lengthMsr.GetValue(lengthMsr.Is3D);
        var delta = normalMeasure * (newValue - initialMeasureValue);

        // initial movement
        var moveTarget = StartDragPt + delta;
        DragTo(ref moveTarget);

        // Up to 10 corrections follow, because neighbours, constraints or clipping can leave the
        // value short of the target; each step adds the remaining difference, and the result
        // reports whether the value was reached within SktMathExt.EQ.
        var iterationCount = 0;
        while (iterationCount < 10 && !SktMathExt.EQ(lengthMsr.GetValue(lengthMsr.Is3D), newValue))
        {
          delta = normalMeasure * (newValue - lengthMsr.GetValue(lengthMsr.Is3D));
          moveTarget += delta;
          // Z is pinned to the start height before and after each DragTo so the corrections only
          // move the surface in plan.
          moveTarget = moveTarget.SetZ(StartDragPt.Z);
          DragTo(ref moveTarget);
          moveTarget = moveTarget.SetZ(StartDragPt.Z);
          iterationCount++;
        }

        EndDrag(ref moveTarget);
        return SktMathExt.EQ(lengthMsr.GetValue(lengthMsr.Is3D), newValue);
      }
      else
      {
        // Depth measurements come from the helper created for moves between exactly two
        // neighbours; it is brought up to date with the current segment before it computes the
        // target.
        var heightMsr = imeasure_base as DepthMeasurementHelper;
        if (heightMsr != null)
        {
          if (_depthMeasurementHelper != null)
          {
            var adjSegment = ExtSurface.Get2DSegment();
            _depthMeasurementHelper.Update(adjSegment);
          }

          heightMsr.UpdateMeasurementWork(pMsr, newValue, out var targetPt);
          DragTo(ref targetPt);
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Stores the start point, prepares the operation, then rebuilds neighbour and snap records and
    /// clears the shared wall snap IDs of every associated surface; EndDrag rebuilds those IDs.
    /// Returns false only when placement cannot create a new surface.
    /// </summary>
    public bool BeginDrag(ref PointD point)
    {
      StartDragPt = point;

      // declare and evaluate opeation type
      switch (EditOpType)
      {
        // Placement continues a chain: an existing surface joins the snap pool and the new one
        // starts at its point 1. When more than one surface meets at that point, ExtSurface is set
        // to null and no surface is created, so the drag ends at EndDrag's null check.
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          {
            InitalSurfaceLine = null;
            if (ExtSurface != null)
            {
              SnapToObjects.ExSurfaces.Add(ExtSurface);
              point = ExtSurface.GetPoint(1);
              var connectedSurfaces = ExteriorSurface.CollectConnectedSurfaces(point, SnapToObjects.ExSurfaces);
              if (connectedSurfaces.Count > 1)
              {
                // dragging is probably occuring with SnapToObjects contain only previous
                // exterior surfaces in placement sequence
                ExtSurface = null;
                break;
              }
            }
            else
            {
              // The first surface of a chain starts at the snapped cursor point instead.
              SnapBasedOnOp(ref point);
            }

            if (!ExteriorSurface.CreateNewSurface(out ExtSurface, _doc))
            {
              return false;
            }

            // Both ends start at the same point, so the surface begins with zero length and DragTo
            // stretches its end side.
            ExtSurface.Construct(point, point, BaseHeight, Height);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.Break:
        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          ClearAssociatedSurfaceRecords();

          // For a regroup, material shapes on the exterior level are matched to the surface by
          // SurfaceID, and the neighbours connected at either end are remembered so their shapes
          // can be refitted at EndDrag.
          if (EditOpType == ExteriorSurface.ExtSurfEditOpType.eRegroup)
          {
            var tLevel = _doc.GetExteriorLevel();
            var levelShapes = new List<MaterialShape>(tLevel.ChildrenOfType<MaterialShape>());
            if (HasMaterialShape(ExtSurface, levelShapes, out var matShapesForSurface))
            {
              _startedWithMaterialShape = true;
              var materialShape = tLevel.GetByID<MaterialShape>(matShapesForSurface[0]);
              if(materialShape != null)
              {
                _materialShapeNormal = materialShape.Poly.GetSurfaceNormal();
              }
            }

            // Neighbours at point 0 are taken as returned; those at point 1 are added without the
            // edited surface itself.
            var exteriorSurfaces = new ExteriorSurfaces(tLevel.GetExteriorSurfaces());
            _neighboringSurfaces = ExteriorSurface.CollectConnectedSurfaces(ExtSurface.GetPoint(0), exteriorSurfaces);
            foreach (var connectedSurface in 
                     ExteriorSurface.CollectConnectedSurfaces(ExtSurface.GetPoint(1), exteriorSurfaces))
            {
              if (connectedSurface.ID != ExtSurface.ID)
              {
                _neighboringSurfaces.Add(connectedSurface);
              }
            }
          }
          else if(EditOpType == ExteriorSurface.ExtSurfEditOpType.Break)
          {
            // For a break, only the first material shape on the surface is used for the normal.
            var levelShapes = ExtSurface.GetMaterialShapesOnMe();
            var firstShape = levelShapes.FirstOrDefault();
            if (firstShape != null)
            {
              _startedWithMaterialShape = true;
              _materialShapeNormal = firstShape.Poly.GetSurfaceNormal();
            }
          }
          break;
      }

      // Neighbour records are built after StartDragPt and the operation state are set, because
      // ProposeExactlyTwo reads StartDragPt.
      UpdateAssociatedSurfacesAndSnapRecords();
      RemoveSurfFromWallSnapRecords();
      return true;
    }

    /// <summary>
    /// Runs one drag step in a fixed order: constrain the point, snap it, apply it, update
    /// feedback, then clip. Snapping sees the constrained point, and clipping runs last because the
    /// apply step reports whether clipping is needed. A prebreak ignores drags.
    /// </summary>
    public void DragTo(ref PointD point)
    {
      if (Prebreak)
      {
        return;
      }

      // The view is refreshed on every step, so snapping always works against the current internal
      // working view.
      _snapData.ViewData = _doc.GetView("--Internal Working View--");

      if (RoofEdgeMeasurements != null)
      {
        RoofEdgeMeasurements.UpdateByCenterPoint(ExtSurface.GetSurfacePolyCopy());
      }

      AdjustPointBasedOnOp(ref point);
      var isSnapped = SnapBasedOnOp(ref point);

      SetBasedOnOp(point, out var clipNeeded);

      FeedbackUpdateBasedOnOp(point, isSnapped);

      ClipSurface(clipNeeded);
    }

    /// <summary>
    /// Rebuilds the measurement list for the operation from scratch and leaves it empty without a
    /// surface. Full moves and breaks add measurements of the attached surfaces and mark the list
    /// editable, which lets UpdateMeasurement accept typed values for them; roof edge measurements
    /// are appended whenever they exist, and the list is updated at the end.
    /// </summary>
    public void GetMeasurements()
    {
      _measurements.Clear();

      if (ExtSurface == null)
      {
        return;
      }

      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          _measurements.Add(new LinearMeasurement(ExtSurface, MSR_TYPE.MSR_BREAK, _doc));
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          GetAssoicatedSurfaceMeasurements();

          // The depth helper is created once, from the surface segment and both neighbour
          // segments, with the surface's maximum height as the ceiling context.
          if (_depthMeasurementHelper == null && ExactlyTwo != null)
          {
            var tLine = ExtSurface.Get2DSegment();
            var segT0 = ExactlyTwo.ExtSurfT0.Get2DSegment();
            var segT1 = ExactlyTwo.ExtSurfT1.Get2DSegment();

            var ceilingHtContext = ExtSurface.GetMaxHeight();
            _depthMeasurementHelper = new DepthMeasurementHelper(tLine, segT0, segT1, _doc, ceilingHtContext, ExteriorSurface.EpsilonSamePoint);
          }

          if (_depthMeasurementHelper != null)
          {
            _depthMeasurementHelper.GetMeasurements(_measurements, 0, true);
          }

          // edit flag allows message to get passed on format handler
          _measurements.SetEditable(true);

          if (RoofEdgeMeasurements == null)
          {
            RoofEdgeMeasurements = EdgeMeasurements.GetAllRoofTypeEdgeMeasurements(ExtSurface.Document,
              SnapToObjects.Roofs, SnapToObjects.RoofWireFrame2List, 25 * Length.FOOT);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
          _measurements.Add(new LinearMeasurement(ExtSurface, MSR_TYPE.MSR_BREAK, true, _doc));
          _measurements.Add(new LinearMeasurement(ExtSurface, MSR_TYPE.MSR_A_IN, true, _doc));
          break;
        case ExteriorSurface.ExtSurfEditOpType.Break:
          _measurements.Add(new LinearMeasurement(ExtSurface, MSR_TYPE.MSR_BREAK, _doc));
          GetAssoicatedSurfaceMeasurements();
          _measurements.SetEditable(true);
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          if (ManualEditingSegmentSnapHelper != null)
          {
            ManualEditingSegmentSnapHelper.GetMeasurements(_measurements, 0, true);
          }
          else
          {
            ManualEditBreakMeasurementsHelper?.GetMeasurements(_measurements, 0, true);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          if (ManualEditingSnapHelper != null)
          {
            ManualEditingSnapHelper.GetMeasurements(_measurements, 0, true);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          if (HeightChangeMeasurements == null)
          {
            HeightChangeMeasurements = new HeightChangeMeasurementsHelper(ExtSurface);
          }
          HeightChangeMeasurements.GetMeasurements(_measurements, 0, true);
          break;
      }
      // end switch

      if (RoofEdgeMeasurements != null)
      {
        RoofEdgeMeasurements.GetMeasurements(_measurements, 0, true);
      }

      // standard measurements
      _measurements.Update();
    }

    /// <summary>
    /// Finishes the operation on the temporary document and level. Placement applies the final
    /// point and rejects surfaces of invalid size; the other operations refit material shapes,
    /// delete zero-size surfaces and coalesce colinear sides. DoNotReselect collects every reason
    /// the selection should not be restored. Returns false only for a rejected placement.
    /// </summary>
    public bool EndDrag(ref PointD point)
    {
      var inTempDoc = InitTempDoc();
      SetTempLev(inTempDoc);

      bool refreshMaterialShapes = false;
      // declare and evaluate opeation type
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          {
            DoNotReselect = false;
            // A null surface here means BeginDrag stopped at a junction of several surfaces, which
            // ends the operation without error.
            if (ExtSurface == null)
            {
              return true;
            }

            DragTo(ref point);

            // A surface that stayed too small after the final drag step is abandoned and the
            // method returns false.
            if (!ExtSurface.IsValidSize())
            {
              Abort();
              return false;
            }

            // if surface creation was successful, wrap up the initial by insert into the rest of the grouping object
            var level = ExtSurface.Parent as Level;
            if (level != null)
            {
              level.InsertLevelIntoGrouping();
            }
          }
          break;
        // Neighbours' shapes are refitted and the surfaces split off by the regroup receive new
        // shapes only when the surface carried a material shape at BeginDrag.
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          if (_startedWithMaterialShape)
          {
            UpdateMaterialShapes(_neighboringSurfaces);
            AddMaterialShapes(NewBreakExtSurfs);
          }

          // A true result from deleting invalid surfaces also suppresses reselection.
          DoNotReselect = DeleteZeroLengthSurfaces();
          refreshMaterialShapes = true;
          break;
        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
          UpdateMaterialShapes(GetEditedSurfaces());
          DoNotReselect = DeleteZeroLengthSurfaces();
          refreshMaterialShapes = true;
          break;

        // For a break, GetEditedSurfaces lists the edited surface first, so Skip(1) covers only
        // the neighbours, and only those without any material shape get one.
        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
        case ExteriorSurface.ExtSurfEditOpType.Break:
          var editedSurfaces = GetEditedSurfaces();
          UpdateMaterialShapes(editedSurfaces);
          if (EditOpType == ExteriorSurface.ExtSurfEditOpType.Break && _startedWithMaterialShape)
          {
            CoverEmptySurfacesWithMaterialShape(editedSurfaces.Skip(1));
          }

          // When a surface was deleted, the colinear-side coalescing below is skipped for these
          // two operations.
          DoNotReselect = DeleteZeroLengthSurfaces();

          if (!DoNotReselect)
          {
            refreshMaterialShapes = true;
          }

          break;
        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
          refreshMaterialShapes = true;
          UpdateMaterialShapes(GetEditedSurfaces());
          break;
        // Coalescing colinear sides merges the segments back when the split was undone by the
        // drag, and may itself ask for no reselection.
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          // guarantee a coalese of colinear surface edges, we wish
          // if the final end result split has been undone
          ExtSurface.ManualEditingCoalesceColinearSides(out DoNotReselect);
          UpdateMaterialShapes(GetEditedSurfaces());
          break;
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          ExtSurface.ManualEditingCoalesceColinearSides(out DoNotReselect);
          UpdateMaterialShapes(GetEditedSurfaces());
          break;
        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          UpdateMaterialShapes(GetEditedSurfaces());
          break;
      } // end switch

      // reset manual edit toggling indicator
      ManualEditingSwitchWarnUser = false;
      // The warning and break flags are reset for every operation, so the next manual edit starts
      // without them.
      ManualEditBreakOp = false;

      // coalese before any break points or extra vertices are elided
      if (refreshMaterialShapes && !ExtSurface.Disconnected)
      {
        // The selected surface is coalesced first and its no-reselect answer is combined with the
        // earlier one; each still-connected associated surface is coalesced as well.
        ExtSurface.ManualEditingCoalesceColinearSides(out var coalesceNoReselect);
        DoNotReselect = DoNotReselect || coalesceNoReselect;
        // coalese any phantom levels associated through exactly two drag, or facing contact attachement, etc.
        foreach (var associatedSurface in GetAllAssociatedSurfaces(false))
        {
          if (!associatedSurface.Disconnected)
          {
            associatedSurface.ManualEditingCoalesceColinearSides(out _);
          }
        }
      }

      // The end point becomes the start of any follow-up drag.
      StartDragPt = point;

      // ending the creation of the first exterior surface requires additional rules constraints,
      // and this would not present a large help in this case, since the followup operation could
      // be merely to create a new surface that interacts with the first one, i.e attaching
      // surfaces and it would result in the creation of an invalid surface
      if (ExtSurface == null)
      {
        // no surface present wrap up this op
        return true;
      }

      // A disconnected surface has been removed from the sketch, so clipping and opening checks
      // are skipped.
      if (ExtSurface.Disconnected)
      {
        // surface was deleted (most likely)
        return true;
      }

      // Clipping runs again after all edits, and the shared wall snap IDs cleared at BeginDrag are
      // rebuilt with a 5-inch tolerance before openings are checked.
      ClipSurface(true);

      // if omit local reselection is settled, then allow the opening to be removed
      UpdateWallSnapRecords();

      ValidateWallOpenings();

      // Measurements are cleared when the selection will not be restored, so none refer to
      // surfaces that may no longer exist.
      if (DoNotReselect)
      {
        ClearMeasurements();
      }

      return true; // success
    }

    /// <summary>
    /// Gives a material shape only to the listed surfaces that have none.
    /// </summary>
    private void CoverEmptySurfacesWithMaterialShape(IEnumerable<ExteriorSurface> surfaces)
    {
      AddMaterialShapes(surfaces.Where(x => !x.GetMaterialShapesOnMe().Any()));
    }

    /// <summary>
    /// Refits existing material shapes to each surface's new outline. A surface without shapes is
    /// skipped; a single shape gets the whole surface polygon in its own orientation; several
    /// shapes are re-split along the edges they share when those edges are parallel, and otherwise
    /// the surface is queued for recreation.
    /// </summary>
    private void UpdateMaterialShapes(ExteriorSurfaces surfaces)
    {
      foreach (var exteriorSurface in surfaces)
      {
        var matShapes = new List<MaterialShape>(exteriorSurface.GetMaterialShapesOnMe());
        if (matShapes.Count == 0)
        {
          continue;
        }

        if (matShapes.Count == 1)
        {
          matShapes[0].SetInteriorPolygon(GetOrientedMaterialShapePoly(exteriorSurface.GetPolygon(),
            matShapes[0].Normal));
        }
        else
        {
          var adjEdges = MaterialShape.GetAdjacentIdenticalEdges(matShapes);
          if (AllLineSegsAreParallel(adjEdges))
          {
            ResplitSurface(exteriorSurface, adjEdges, matShapes);
          }
          else
          {
            // surfaces are not parallel and this is
            // much more difficult to deal with
            _needToRecreateMaterialShapes.Add(exteriorSurface);
          }
        }
      }
    }

    // we want to consider just the first surface and the start and end
    // PtSnapped surfaces since multi surfaces are generally being resized
    // instead
    private ExteriorSurfaces GetEditedSurfaces()
    {
      // Returns the selected surface first, then the exterior surfaces recorded at its start and
      // end; the exactly-two neighbours and multi-selected surfaces are not included, and a
      // surface recorded at both ends appears twice.
      ExteriorSurfaces snaps = new ExteriorSurfaces();
      snaps.Add(ExtSurface);
      foreach (var lineRecord in NearExSurfacesPt0)
      {
        if(lineRecord.ObjPtr.IsA(TypeID.ExteriorSurface))
          snaps.Add(lineRecord.ObjPtr as ExteriorSurface);
      }
      foreach (var lineRecord in NearExSurfacesPt1)
      {
        if (lineRecord.ObjPtr.IsA(TypeID.ExteriorSurface))
          snaps.Add(lineRecord.ObjPtr as ExteriorSurface);
      }

      return snaps;
    }

    /// <summary>
    /// Re-divides a surface's edited polygon into as many pieces as it has material shapes by
    /// cutting along the shapes' shared edges, then hands each shape the piece it overlaps. Null
    /// inputs, a piece count that differs from the shape count, or pieces left without a shape send
    /// the surface to the recreation list.
    /// </summary>
    private void ResplitSurface(ExteriorSurface exteriorSurface, List<LineSeg> adjEdges, List<MaterialShape> matShapes)
    {
      // Sanity check
      if (adjEdges == null || matShapes == null)
      {
        _needToRecreateMaterialShapes.Add(exteriorSurface);
        return;
      }

      // The polygon is flattened into the XY plane with its flop matrix, so 2D intersection tests
      // can be used; the inverse matrix restores pieces to their place on the surface.
      var poly = exteriorSurface.ManualEditPoly.EditedPoly;
      var modifyMatrix = poly.GetFlopXYMatrix();
      modifyMatrix.Inverse4x4(out var revertMatrix);
      var flatPoly = new Polygon(poly);
      flatPoly.Transform(modifyMatrix);

      // Extending each cut line by the bounding diagonal in both directions makes it cross the
      // whole flattened polygon.
      var boundingCube = flatPoly.GetBoundingCube();
      var splitLen = boundingCube.DiagonalLength;

      var surfaces = new Polygons{flatPoly};
      var newSurfaces = new Polygons();
      // Each shared edge cuts every current piece, so k parallel edges can give k + 1 pieces.
      // Example: two shapes sharing one edge give one line and two pieces, which matches the two
      // shapes.
      foreach (var edge in adjEdges)
      {
        var line = edge.Transform(modifyMatrix).Extend(splitLen, LineSeg.ExtendDirection.Both);
        foreach (var surface in surfaces)
        {
          var splitSurfacesLeft = new Polygons();
          var splitSurfacesRight = new Polygons();
          if (surface.LineIntersectXY(line, splitSurfacesLeft, splitSurfacesRight))
          {
            newSurfaces.AddRange(splitSurfacesLeft);
            newSurfaces.AddRange(splitSurfacesRight);
          }
          else
          {
            newSurfaces.Add(surface);
          }
        }

        // The pieces from this cut become the input of the next edge.
        surfaces.Clear();
        surfaces.AddRange(newSurfaces);
        newSurfaces.Clear();
      }

      if (matShapes.Count != surfaces.Count)
      {
        _needToRecreateMaterialShapes.Add(exteriorSurface);
        return;
      }

      
      // Each shape takes the first piece its flattened polygon overlaps, and that piece is removed
      // so no other shape can take it.
      foreach (var matShape in matShapes)
      {
        var matShapePoly = matShape.Poly;
        matShapePoly.Transform(modifyMatrix);
        for (var i = 0; i < surfaces.Count; ++i)
        {
          var currentSurface = surfaces[i];
          if (matShapePoly.IntersectXY(currentSurface))
          {
            currentSurface.Transform(revertMatrix);
            currentSurface = GetOrientedMaterialShapePoly(currentSurface, matShape.Normal);
            matShape.SetInteriorPolygon(currentSurface);
            surfaces.RemoveAt(i);
            break;
          }
        }
      }

      if (surfaces.Count > 0)
      {
        // This process is too poor to deal with any division of material shapes
        _needToRecreateMaterialShapes.Add(exteriorSurface);
        return;
      }
    }

    /// <summary>
    /// Returns a copy of the polygon, reversed when its normal points away from the given one.
    /// Example: given normal (0,1,0) and polygon normal (0,-1,0), the dot product is -1, so the
    /// copy is reversed.
    /// </summary>
    private Polygon GetOrientedMaterialShapePoly(Polygon poly, PointD normal)
    {
      var currentPoly = new Polygon(poly);
      if (currentPoly.GetSurfaceNormal().DotProduct(normal) < 0)
      {
        currentPoly.Reverse();
      }

      return currentPoly;
    }

    /// <summary>
    /// Replaces all material shapes of each queued surface that sits on a level with one shape
    /// covering the whole surface polygon. The first existing shape's normal is read before the
    /// shapes are deleted; the face normal is used when there is none.
    /// </summary>
    public void RecreateMaterialShapes()
    {
      foreach (var exteriorSurface in _needToRecreateMaterialShapes)
      {
        if (exteriorSurface.Parent is Level tLevel)
        {
          var normal = exteriorSurface.GetMaterialShapesOnMe().FirstOrDefault()?.Normal
                       ?? exteriorSurface.GetFaceNormal();
          foreach (var matShape in exteriorSurface.GetMaterialShapesOnMe())
          {
            tLevel.DeleteByID(matShape.ID);
          }
          var poly = GetOrientedMaterialShapePoly(exteriorSurface.GetPolygon(), normal);
          MaterialShape.CreateNewMaterialShape(tLevel, poly, exteriorSurface.ID);
        }
      }
    }

    /// <summary>
    /// Returns true when every edge is parallel or antiparallel to the first one, tested by a zero
    /// cross product; for example (1,0,0) and (-2,0,0) give a zero cross product. Null or empty
    /// input gives false, which sends the surface to the recreation list.
    /// </summary>
    private bool AllLineSegsAreParallel(List<LineSeg> adjEdges)
    {
      if (adjEdges == null || adjEdges.Count <= 0)
      {
        return false;
      }

      var firstSeg = adjEdges[0].GetVector();
      for (var i = 1; i < adjEdges.Count; i++)
      {
        if(!PointD.CrossProduct(firstSeg, adjEdges[i].GetVector()).Magnitude.EQ0())
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Coalesces colinear sides of the selected surface and of every associated surface, without
    /// the disconnected check EndDrag applies to the associated ones; only the selected surface's
    /// answer is returned.
    /// </summary>
    public void CoalesceManualEdits(out bool doNotReselect)
    {
      ExtSurface.ManualEditingCoalesceColinearSides(out doNotReselect);
      // coalese any phantom levels associated through exactly two drag, or facing contact attachement, etc.
      foreach (var associatedSurface in GetAllAssociatedSurfaces(false))
      {
        associatedSurface.ManualEditingCoalesceColinearSides(out _);
      }
    }

    /// <summary>
    /// To allow more seemless switching from one clicked exterior surface to the next, such that the
    /// edit operation will actually switch gracefully through such operations as <see cref="ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak"/>,
    /// where we want the internal state to move from the "near by surface" internal manage edit of one to another.
    /// </summary>
    /// <param name="newExteriorSurf"></param>
    /// <param name="newEditHandle"></param>
    public void SwitchToNewExteriorObjectAndRefresh(ExteriorSurface newExteriorSurf, int newEditHandle)
    {
      ExtSurface = newExteriorSurf;
      HandleIndex = newEditHandle;
      OpSpecificDataSetup();
      // it is not clear wether the original set of snap to objects may be reused in this situation ...
      // without observing some odd behavior in the surface expand, contract.
      SnapToObjects = new ExteriorSurfaceSnappables(SnappableLevels, ExtSurface);
      // The snap pool is rebuilt around the new surface before the neighbour records, because the
      // neighbour search reads that pool.
      UpdateAssociatedSurfacesAndSnapRecords();
    }

    /// <summary>
    /// Manual edits need their handle record, and every operation except placement needs a surface.
    /// </summary>
    public bool IsValidSetup()
    {
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          if (ManualEditRecord == null)
          {
            return false;
          }
          break;
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          if (ManualVertexEditRecord == null)
          {
            return false;
          }
          break;
      }

      if (ExtSurface == null && EditOpType != ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Only the two manual edit operations read handle data; for the others the object is ignored.
    /// </summary>
    public void SetEditHandleDataObject(object dataReference)
    {
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          SetEditHandleDataObjectToManualEditBreak(dataReference);
          break;
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          SetEditHandleDataObjectToManualEditVertex(dataReference);
          break;
      }
    }

    /// <summary>
    /// With no data, surface or manual polygon, the edit gets an empty polygon and no handle. Data
    /// of the wrong type keeps the polygon but leaves no handle. Otherwise the vertex id becomes
    /// the handle, and a surface with any clipping sets the warning and arms the latch.
    /// </summary>
    private void SetEditHandleDataObjectToManualEditVertex(object dataReference)
    {
      if (dataReference == null ||
              ExtSurface == null || ExtSurface.ManualEditPoly == null)
      {
        ManualEditingCurrentPoly = new Polygon();
        HandleIndex = -1;
        return;
      }

      ManualEditingCurrentPoly = ExtSurface.ManualEditPoly.EditedPoly;

      ManualVertexEditRecord = dataReference as ManualEditPolygon.VertexHandleData;
      if (ManualVertexEditRecord == null)
      {
        HandleIndex = -1;
        return;
      }

      HandleIndex = ManualVertexEditRecord.EhVertexId;
      ManualEditingSwitchWarnUser = ExtSurface.ClippingAny();
      ManualEditintSwitchLatch = true;
    }

    /// <summary>
    /// Same rules as the vertex case, with a segment handle; a valid record also fixes the original
    /// line direction used to keep edge drags perpendicular.
    /// </summary>
    private void SetEditHandleDataObjectToManualEditBreak(object dataReference)
    {
      if (dataReference == null ||
              ExtSurface == null || ExtSurface.ManualEditPoly == null)
      {
        ManualEditingCurrentPoly = new Polygon();
        HandleIndex = -1;
        return;
      }

      ManualEditingCurrentPoly = ExtSurface.ManualEditPoly.EditedPoly;

      ManualEditRecord = dataReference as ManualEditPolygon.HandleData;
      if (ManualEditRecord == null)
      {
        HandleIndex = -1;
        return;
      }

      HandleIndex = ManualEditRecord.EhSegmentId;

      // this fixes the amount of jitter in the blue handle as it is being
      // dragged; this is transformed into original normalized vector coordinates
      // for ease of evaluation during radio button switching, etc; since it has
      // just been plucked out of an clicked edit op
      ExtSurface.ManualEditLineValidateAtStartup(ManualEditRecord, out OriginalLineNormalizedVector);

      // Any clipping on the surface raises the warning and arms the one-time rebuild.
      ManualEditingSwitchWarnUser = ExtSurface.ClippingAny();
      ManualEditintSwitchLatch = true;
    }

    /// <summary>
    /// Returns true once after a manual edit setup that raised the warning, rebuilding the segment
    /// or vertex snap helper for the current handle. The latch is cleared before the record checks,
    /// so even a missing record disarms it and later calls return false.
    /// </summary>
    public bool ConsiderRebuildAfterManualEditingSwitch()
    {
      if (ManualEditingSwitchWarnUser && ManualEditintSwitchLatch)
      {
        ManualEditintSwitchLatch = false;

        switch (EditOpType)
        {
          case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
            if (ManualEditRecord == null)
            {
              return false;
            }

            HandleIndex = ManualEditRecord.EhSegmentId;
            ManualEditingSegmentSnapHelper = new ManualEditSegmentMeasurementsHelper(HandleIndex,
                    ManualEditingCurrentPoly, _doc);
            break;

          case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
            if (ManualVertexEditRecord == null)
            {
              return false;
            }

            HandleIndex = ManualVertexEditRecord.EhVertexId;
            ManualEditingSnapHelperSetup();
            break;
        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// Handles cursor movement before a drag: the point is constrained and snapped and feedback is
    /// shown, but no surface is changed.
    /// </summary>
    public void PreDragMouseMove(ref PointD point)
    {
      var inputZ = point.Z;

      // is something available to attach to
      AdjustPointBasedOnOp(ref point);
      var isSnapped = SnapBasedOnOp(ref point);

      FeedbackUpdateBasedOnOp(point, isSnapped);

      // allow inital level heights to be adjusted
      if (EditOpType == ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch)
      {
        // For placement, the caller's Z replaces whatever Z snapping produced, so the initial
        // level height can still be chosen, and the initial line follows the cursor.
        point = point.SetZ(inputZ);
        InitalLineSet(point);
      }
    }

    public void Abort()
    {
    }

    /// <summary>
    /// Rebuilds neighbour records from the snap pool for the current handle and marks the snap data
    /// dirty. A prebreak leaves all records empty. Side drags and breaks record only the neighbours
    /// at the dragged end; full moves record both ends unless an exactly-two arrangement takes them
    /// over; placement, manual edits and base-height changes record none.
    /// </summary>
    public void UpdateAssociatedSurfacesAndSnapRecords()
    {
      ClearSnapRecords();
      ClearAssociatedSurfaceRecords();

      if (Prebreak)
      {
        return;
      }

      var snapOriginalPolys = false;
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
          snapOriginalPolys = true;
          break;

        case ExteriorSurface.ExtSurfEditOpType.Break:
        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
          snapOriginalPolys = true;
          // Handle 3 drags the start, so neighbours come from side 3 into the start list; handle 1
          // drags the end and uses side 1 and the end list.
          if (HandleIndex == 3)
          {
            // resize start
            var lrRecordSet = FindNearExteriorSurfaces(3);
            NearExSurfacesPt0.AddRange(lrRecordSet);
          }
          else if (HandleIndex == 1)
          {
            // resize end
            var lrRecordSet = FindNearExteriorSurfaces(1);
            NearExSurfacesPt1.AddRange(lrRecordSet);
          }
          // Angle snapping is seeded from the points of those neighbours.
          UpdateAttachedSurfaceVertex2DMove();
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
          var startRecordSet = FindNearExteriorSurfaces(3);
          var endRecordSet = FindNearExteriorSurfaces(1);
          // When exactly one neighbour joins at each end, both may be moved as an exactly-two
          // pair; if the proposal is accepted, the per-end lists stay empty so the neighbours are
          // not moved twice.
          if (startRecordSet.Count == 1 && endRecordSet.Count == 1)
          {
            // attempt to set relative start and end points
            ProposeExactlyTwo(startRecordSet[0].ObjPtr as ExteriorSurface, endRecordSet[0].ObjPtr as ExteriorSurface);
          }

          if (ExactlyTwo == null)
          {
            NearExSurfacesPt0.AddRange(startRecordSet);
            NearExSurfacesPt1.AddRange(endRecordSet);
          }

          snapOriginalPolys = true;
          break;
      }
      // Manual-edit states are captured only for the operations that call SetSide on their
      // surfaces.
      if (snapOriginalPolys)
      {
        GatherOriginalEditPolygons();
      }
    }

    /// <summary>
    /// A fresh map is built from the current associated surfaces, including the selected one. A
    /// surface listed twice keeps its first state, and a surface without an edit state gets no
    /// entry, so GetPreservedManualEditState returns null for it.
    /// </summary>
    public void GatherOriginalEditPolygons()
    {
      _originalEditPolys = new Dictionary<SktID, ExteriorSurface.PreserveManualEditState>();
      foreach (var surface in GetAllAssociatedSurfaces(true))
      {
        var editState = surface.GetCurrentEditPolygon();
        if (editState != null)
        {
          if (!_originalEditPolys.ContainsKey(surface.ID))
          {
            _originalEditPolys.Add(surface.ID, editState);
          }
        }
      }
    }

    private ExteriorSurface.PreserveManualEditState GetPreservedManualEditState(SktID id)
    {
      if (_originalEditPolys != null && _originalEditPolys.TryGetValue(id, out var editState))
      {
        return editState;
      }

      return null;
    }

    /// <summary>
    /// Sets up a move between two neighbours. A neighbour not given is searched at its end and
    /// taken only when exactly one is found. If the pair cannot be used, a searched end keeps all
    /// its found records, and a given neighbour is recorded only when it is connected in 2D.
    /// </summary>
    public void SetupExactly2AttachedSurfaces(ExteriorSurface attachedT0,
      ExteriorSurface attachedT1)
    {
      ClearSnapRecords();
      ClearAssociatedSurfaceRecords();

      // if no surfaces have been specified. try and use local snapping context to resolve it
      Snapping.LineRecords startRecordSet = null, endRecordSet = null;
      if (attachedT0 == null)
      {
        startRecordSet = FindNearExteriorSurfaces(3);
        if (startRecordSet.Count == 1)
        {
          attachedT0 = startRecordSet[0].ObjPtr as ExteriorSurface;
        }
      }

      if (attachedT1 == null)
      {
        endRecordSet = FindNearExteriorSurfaces(1);
        if (endRecordSet.Count == 1)
        {
          attachedT1 = endRecordSet[0].ObjPtr as ExteriorSurface;
        }
      }

      // Both neighbours must be known and accepted by ProposeExactlyTwo for the pair arrangement
      // to be kept.
      var done = (attachedT0 != null && attachedT1 != null);
      if (done)
      {
        if (!ProposeExactlyTwo(attachedT0, attachedT1) || ExactlyTwo == null)
        {
          done = false;
        }
      }

      if (!done)
      {
        if (startRecordSet != null)
        {
          NearExSurfacesPt0.AddRange(startRecordSet);
        }
        else if (ExteriorSurface.IsConnectedSurface2D(ExtSurface, attachedT0, out var lrTemp))
        {
          NearExSurfacesPt0.Add(lrTemp);
        }
        if (endRecordSet != null)
        {
          NearExSurfacesPt1.AddRange(endRecordSet);
        }
        else if (ExteriorSurface.IsConnectedSurface2D(ExtSurface, attachedT1, out var lrTemp))
        {
          NearExSurfacesPt1.Add(lrTemp);
        }
      }

      GatherOriginalEditPolygons();
    }

    /// <summary>
    /// Replaces ExactlyTwo with a new pair derived from StartDragPt and the three 2D segments; when
    /// no answer can be derived, ExactlyTwo is set to null and false is returned.
    /// </summary>
    public bool ProposeExactlyTwo(ExteriorSurface attachedSurfaceT0,
      ExteriorSurface attachedSurfaceT1)
    {
      ExactlyTwo = new DragExactly2AssociatedSurfaces();
      if (!ExactlyTwo.DeriveAnswerSet(StartDragPt, ExtSurface.Get2DSegment(),
          attachedSurfaceT0.Get2DSegment(),
          attachedSurfaceT1.Get2DSegment(), ExteriorSurface.EpsilonSamePoint))
      {
        ExactlyTwo = null;
        return false;
      }

      ExactlyTwo.SetObjects(attachedSurfaceT0, attachedSurfaceT1);
      return true;
    }

    /// <summary>
    /// A Z of exactly zero is replaced by the base height. Example: a point at Z 0 with base height
    /// 8 and Height 10 gives a line from Z 8 to Z 18.
    /// </summary>
    public void InitalLineSet(PointD point)
    {
      if (point.Z.EQ0())
      {
        point = point.SetZ(BaseHeight);
      }

      var topPoint = point.AddZ(Height);
      InitalSurfaceLine = new LineSeg(point, topPoint);
    }

    /// <summary>
    /// Returns true only when the mode changes. The neighbour records follow the old value: leaving
    /// standard mode clears them, so the surface moves alone, and entering it rebuilds them; full
    /// moves and regroups also mark the snap data dirty.
    /// </summary>
    public bool SetUseStandardMode(bool value)
    {
      if (UseStandardMode != value)
      {
        switch (EditOpType)
        {
          case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
          case ExteriorSurface.ExtSurfEditOpType.eRegroup:
            DirtySnapRecords = true;
            break;
        }

        switch (EditOpType)
        {
          case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
          case ExteriorSurface.ExtSurfEditOpType.Break:
          case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
          case ExteriorSurface.ExtSurfEditOpType.eRegroup:
            if (UseStandardMode)
            {
              ClearAssociatedSurfaceRecords();
            }
            else
            {
              UpdateAssociatedSurfacesAndSnapRecords();
            }
            break;
        }

        UseStandardMode = value;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Steps to the next snap candidate and applies it directly, without constraining or snapping
    /// the point again, then refreshes roof edge measurements for placement, moves, regroups and
    /// breaks and rebuilds the measurement list. Nothing happens for a prebreak or when no
    /// candidates exist.
    /// </summary>
    public void TabKeyPressed()
    {
      if (Prebreak)
      {
        return;
      }

      // only one willing to implement this so far
      if (_snapCurrentOptions != null)
      {
        _snapCurrentOptions.NextOption();

        // reevaluate the drag logic
        bool isSnapped = _snapCurrentOptions.GetCurrentSelectionPoint(out var point);
        SetBasedOnOp(point, out var clipNeeded);

        FeedbackUpdateBasedOnOp(point, isSnapped);

        ClipSurface(clipNeeded);

        var resetRoofEdgeMeasurements = false;
        switch (EditOpType)
        {
          case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
          case ExteriorSurface.ExtSurfEditOpType.eRegroup:
            resetRoofEdgeMeasurements = true;
            break;
          case ExteriorSurface.ExtSurfEditOpType.Break:
            resetRoofEdgeMeasurements = true;
            break;
        }

        if (resetRoofEdgeMeasurements && RoofEdgeMeasurements != null)
        {
          RoofEdgeMeasurements.UpdateByCenterPoint(ExtSurface.GetSurfacePolyCopy());
        }

        GetMeasurements();
      }
    }

    /// <summary>
    /// Rebuilds the angle arcs for placement and breaks and leaves an empty set for every other
    /// operation or when there is no surface. Arcs are measured around a centre point toward the
    /// reference points, highlighted against the standard angle increment with a 0.05 tolerance,
    /// and raised to the surface height.
    /// </summary>
    private void AngleArcMeasurementsUpdate()
    {
      if (ExtSurface == null)
      {
        AngleArcs = new AngleArcs();
        return;
      }

      var measurementCenter = PointD.Origin;
      var iterationPts = new PointDs();
      var hasCenter = true;

      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          hasCenter = AngleArcMeasurementsFromPivotPoint(out measurementCenter, out var pointsCenter2);
          iterationPts.AddRange(pointsCenter2);
          break;

        case ExteriorSurface.ExtSurfEditOpType.Break:
          // A break with neighbours measures around the dragged end toward the neighbours' far
          // points and the other end; without neighbours it falls back to the pivot measurement.
          if (!AngleArcMeasurementsFromHandleSide(out measurementCenter, out var otherPt, out var hubPts))
          {
            hasCenter = false;
          }
          else if (hubPts.Any())
          {
            iterationPts.AddRange(hubPts);
            iterationPts.Add(otherPt);
          }
          else
          {
            hasCenter = AngleArcMeasurementsFromPivotPoint(out measurementCenter, out var pointsCenter);
            iterationPts.AddRange(pointsCenter);
          }
          break;
        default:
          hasCenter = false;
          break;
      }

      if (hasCenter)
      {
        AngleArcs.Collect(measurementCenter, iterationPts, 180, out var arcs);
        AngleArcs.DetermineHighlighting(DimDefs.StdAngleIncr, 0.05, arcs);
        AngleArcs.SetBaseHeightForall(ExtSurface.GetHeight(), arcs);
        AngleArcs = new AngleArcs(arcs);
        return;
      }

      AngleArcs = new AngleArcs();
    }

    /// <summary>
    /// The centre is the dragged end: point 1 for handle 1 and point 0 for handle 3. Any other
    /// handle returns false. The reference points are the far points of all recorded neighbours and
    /// stay empty when there are none.
    /// </summary>
    private bool AngleArcMeasurementsFromHandleSide(out PointD centerPt, out PointD otherPt, out PointDs pts)
    {
      pts = new PointDs();
      if (HandleIndex == 1)
      {
        centerPt = ExtSurface.GetPoint(1);
        otherPt = ExtSurface.GetPoint(0);
      }
      else if (HandleIndex == 3)
      {
        centerPt = ExtSurface.GetPoint(0);
        otherPt = ExtSurface.GetPoint(1);
      }
      else
      {
        centerPt = PointD.Origin;
        otherPt = PointD.Origin;
        return false;
      }

      if (AnyNearSurfaces())
      {
        var pts0 = NearExSurfacesPt0.GetOppositePoints();
        var pts1 = NearExSurfacesPt1.GetOppositePoints();
        pts.AddRange(pts0);
        pts.AddRange(pts1);
      }
      return true;
    }

    /// <summary>
    /// Any near surfaces?
    /// </summary>
    /// <returns></returns>
    private bool AnyNearSurfaces()
    {
      // Null and empty lists both count as no neighbours.
      if (NearExSurfacesPt0 != null && NearExSurfacesPt0.Any())
      {
        return true;
      }

      if (NearExSurfacesPt1 != null && NearExSurfacesPt1.Any())
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// The centre is the fixed end: point 1 for handle 3 and point 0 for handle 1. The references
    /// are the moving end plus the far points of neighbours at the fixed side, or a point one unit
    /// along +X when none exist, so the angle is then measured from the X axis. Example: centre
    /// (5,5,0) gives reference (6,5,0).
    /// </summary>
    private bool AngleArcMeasurementsFromPivotPoint(out PointD centerPt, out PointDs rtn)
    {
      rtn = new PointDs();
      centerPt = PointD.Origin;
      if (ExtSurface == null)
      {
        return false;
      }

      PointD the_other;
      int sideId;
      if (HandleIndex == 3)
      {
        the_other = ExtSurface.GetPoint(0);
        centerPt = ExtSurface.GetPoint(1);
        sideId = 1;
      }
      else if (HandleIndex == 1)
      {
        the_other = ExtSurface.GetPoint(1);
        centerPt = ExtSurface.GetPoint(0);
        sideId = 3;
      }
      else
      {
        return false;
      }

      rtn.Add(the_other);
      var nearRecords = FindNearExteriorSurfaces(sideId);
      if (nearRecords.Any())
      {
        var oppPoints = nearRecords.GetOppositePoints();
        rtn.AddRange(oppPoints);
      }
      else
      {
        rtn.Add(centerPt + new PointD(1.0, 0, 0));
      }

      return true;
    }

    /// <summary>
    /// Method provides itereable collection of exterior surfaces that serve this edit operation
    /// </summary>
    public IEnumerable<ExteriorSurface> GetAllAssociatedSurfaces(bool includeSelectedSurface)
    {
      // Enumerated lazily in this order: the selected surface when asked for, start neighbours,
      // end neighbours, the exactly-two pair, then multi-selected surfaces. Nothing is
      // deduplicated, and each enumeration reads the fields as they are at that moment.
      if (ExtSurface != null & includeSelectedSurface)
      {
        yield return ExtSurface;
      }

      if (NearExSurfacesPt0 != null && NearExSurfacesPt0.Any())
      {
        foreach (var record in NearExSurfacesPt0)
        {
          if (record.ObjPtr != null && record.ObjPtr.IsA(TypeID.ExteriorSurface))
          {
            var surf = (ExteriorSurface)record.ObjPtr;
            yield return surf;
          }
        }
      }

      if (NearExSurfacesPt1 != null && NearExSurfacesPt1.Any())
      {
        foreach (var record in NearExSurfacesPt1)
        {
          if (record.ObjPtr != null && record.ObjPtr.IsA(TypeID.ExteriorSurface))
          {
            var surf = (ExteriorSurface)record.ObjPtr;
            yield return surf;
          }
        }
      }

      if (ExactlyTwo != null)
      {
        var list =
          ExactlyTwo.GetAllAssociatedSurfaces();
        foreach (var surf in list)
        {
          yield return surf;
        }
      }

      if (MultiOpExtSurfaces != null)
      {
        // placement op, multi selected surface
        foreach (var surf in MultiOpExtSurfaces)
        {
          yield return surf;
        }
      }
    }

    /// <summary>
    /// Removes the associated surfaces from the snap pool so the moving group does not snap to
    /// itself; the selected surface is not part of that set. When there are no associated surfaces
    /// the pool itself is returned, or an empty list if it is null.
    /// </summary>
    public ExteriorSurfaces GetSnappableExteriorSurfacesSubSet()
    {
      ExteriorSurfaces snappableEx;

      var combinedList = new List<ExteriorSurface>(GetAllAssociatedSurfaces(false));
      if (combinedList.Any())
      {
        // create new exterior surfaces pruned from all info
        var count = SnapToObjects.ExSurfaces.Count;
        snappableEx = new ExteriorSurfaces(count);
        for (var i = 0; i < count; i++)
        {
          var ex = SnapToObjects.ExSurfaces[i];
          if (!combinedList.Contains(ex))
          {
            snappableEx.Add(ex);
          }
        }
      }
      else
      {
        snappableEx = SnapToObjects.ExSurfaces ?? new ExteriorSurfaces();
      }

      return snappableEx;
    }

    /// <summary>
    /// The side index picks the end: 3 for the start and 1 for the end, as the callers use it.
    /// </summary>
    public Snapping.LineRecords FindNearExteriorSurfaces(int sideIndex)
    {
      return ExteriorSurface.CollectConnectedSurfaces(ExtSurface, sideIndex, SnapToObjects.ExSurfaces, ViewIs3D);
    }

    public void SnappingRendering(DisplayParams dp)
    {
    }

    /// <summary>
    /// A fresh list is always created, so a null selection leaves multi-select inactive; only
    /// exterior surfaces from the selection are kept.
    /// </summary>
    public void MultiSelectSetup(Selections sels)
    {
      MultiOpExtSurfaces = new ExteriorSurfaces();
      if (sels == null)
      {
        return;
      }

      foreach (var sel in sels)
      {
        var sObj = sel.SktObject;
        if (sObj.IsA(TypeID.ExteriorSurface))
        {
          MultiOpExtSurfaces.Add((ExteriorSurface)sObj);
        }
      }
    }

    private bool MultiSelectActive()
    {
      return MultiOpExtSurfaces != null && MultiOpExtSurfaces.Any();
    }

    /// <summary>
    /// Vertex moves set the handle side of each selected surface from its captured state;
    /// base-height changes use the point's Z as the offset; other operations change nothing.
    /// </summary>
    private void MultiSelectApplyTo(PointD point)
    {
      if (MultiOpExtSurfaces == null)
      {
        return;
      }

      var count = MultiOpExtSurfaces.Count;
      for (var i = 0; i < count; i++)
      {
        var exSurface = MultiOpExtSurfaces[i];
        switch (EditOpType)
        {
          case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
            var savedState = GetPreservedManualEditState(exSurface.ID);
            exSurface.SetSide(HandleIndex, point, false, savedState);
            break;

          case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
            exSurface.SetBaseHeightOffset(point.Z);
            break;
        }
      }
    }

    /// <summary>
    /// Pairs with UpdateWallSnapRecords: shared snap IDs are cleared at BeginDrag and rebuilt at
    /// EndDrag with a 5-inch tolerance.
    /// </summary>
    private void RemoveSurfFromWallSnapRecords()
    {
      // follow all associated surfaces
      var associatedSurfs = GetAllAssociatedSurfaces(true);
      foreach (var associatedSurface in associatedSurfs)
      {
        associatedSurface.ClearSharedSnapRecordIDs();
      }
    }

    private void UpdateWallSnapRecords()
    {
      // follow all associated surfaces
      var associatedSurfs = GetAllAssociatedSurfaces(true);
      foreach (var associatedSurface in associatedSurfs)
      {
        associatedSurface.BuildSharedSnapRecordIDs(Length.INCH * 5);
      }
    }

    /// <summary>
    /// Yields the openings of every associated surface lazily, so a surface listed twice yields its
    /// openings twice.
    /// </summary>
    private IEnumerable<WallOpening> GetAllWallOpenings()
    {
      var associatedSurfs = GetAllAssociatedSurfaces(true);
      foreach (var associatedSurface in associatedSurfs)
      {
        var wallOpenings = associatedSurface.GetWallOpenings();
        foreach (var wallOpening in wallOpenings)
        {
          yield return wallOpening;
        }
      }
    }

    public bool HasAnyOpenings()
    {
      return GetAllWallOpenings().Any();
    }
    
    /// <summary>
    /// The openings are copied to a list first because invalid ones are deleted from their owners
    /// during the loop. An opening whose position fails validation is removed only when it is not
    /// completely inside its exterior surface within 5 inches; every failing opening is marked
    /// dirty.
    /// </summary>
    private void ValidateWallOpenings()
    {
      foreach (var wallOpening in GetAllWallOpenings().ToList())
      {
        if (!wallOpening.ValidatePosition())
        {
          var owner = wallOpening.GetOwner();
          if (owner != null && owner.IsA(TypeID.ExteriorSurface))
          {
            var exteriorSurface = owner as ExteriorSurface;
            if (exteriorSurface != null && !exteriorSurface.IsOpeningCompletelyInside(wallOpening, Length.INCH * 5))
            {
              wallOpening.ForceRedraw(null);
              LineItemPasteInfo.RemoveItems(wallOpening, -1);
              owner.DeleteChild(wallOpening);
            }
          }

          wallOpening.Dirty = true;
        }
      }
    }

    /// <summary>
    /// Returns true only when the value changed.
    /// </summary>
    public bool SetUseSnapPoints(bool value)
    {
      if (UseSnapPoints != value)
      {
        UseSnapPoints = value;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Keeps the current view and starts a fresh snap data object, marking the records dirty so the
    /// next snap rebuilds them.
    /// </summary>
    public void ClearSnapRecords()
    {
      DirtySnapRecords = true;

      var tView = _snapData?.ViewData;
      _snapData = new Snapping.SnappingData
      {
        ViewData = tView
      };
    }

    /// <summary>
    /// Only full moves, regroups and base-height changes alter the point before snapping.
    /// </summary>
    private void AdjustPointBasedOnOp(ref PointD point)
    {
      if (Prebreak)
      {
        return;
      }

      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          AdjustPointMoveFullSurface(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          AdjustPointChangeBaseHeight(ref point);
          break;
      }
    }

    /// <summary>
    /// Returns whether the point was snapped, changing it in place. With snapping off or in a
    /// prebreak, nothing changes and false is returned. When the current candidates are still valid
    /// within 40 inches, RequiresUpdate handles the point and true is returned without rebuilding.
    /// </summary>
    private bool SnapBasedOnOp(ref PointD point)
    {
      if (Prebreak || !UseSnapPoints)
      {
        return false;
      }

      if (!Snapping.SnapOptions.RequiresUpdate(ref _snapCurrentOptions, ref point, Length.INCH * 40))
      {
        return true;
      }

      // Snap data is rebuilt only when dirty, before the operation-specific snap.
      SnappingDataCollect();

      var isSnapped = true;
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          isSnapped = SnapToPlaceOntoSketch(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          isSnapped = SnapToMoveFullSurface(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.Break:
          isSnapped = SnapToVertex2DMove(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
          isSnapped = SnapToMoveSingleEdge(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          isSnapped = SnapToManualEditEdge(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          isSnapped = SnapToManualEditVertex(ref point);
          break;

        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          isSnapped = SnapToChangeBaseHeight(ref point);
          break;
      }
      return isSnapped;
    }

    /// <summary>
    /// Applies the snapped point to the surfaces for the operation and reports through clipRequired
    /// whether ClipSurface must run; manual edits never ask for clipping. Placement and breaks also
    /// refresh angle arcs, and the measurement helpers are kept in step with the changed geometry.
    /// </summary>
    private void SetBasedOnOp(PointD point, out bool clipRequired)
    {
      clipRequired = false;
      if (Prebreak)
      {
        return;
      }

      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          DragToPlaceOntoSketch(point, out clipRequired);
          AngleArcMeasurementsUpdate();
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          DragToMoveFullSurface(point, out clipRequired);
          if (_depthMeasurementHelper != null)
          {
            var adjSegment = ExtSurface.Get2DSegment();
            _depthMeasurementHelper.Update(adjSegment);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.Break:
        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
          DragToVertex2DMove(point, out clipRequired);
          AngleArcMeasurementsUpdate();
          break;

        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
          DragToMoveSingleEdge(point, out clipRequired);
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          DragToManualEditEdge(point, out clipRequired);
          if (ManualEditingSegmentSnapHelper != null)
          {
            ManualEditingSegmentSnapHelper.Update(ExtSurface.ManualEditPoly.EditedPoly);
          }

          ManualEditBreakMeasurementsHelper?.Update(ExtSurface.ManualEditPoly.EditedPoly);
          break;

        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          DragToManualEditVertex(point, out clipRequired);
          if (ManualEditingSnapHelper != null)
          {
            ManualEditingSnapHelper.Update(ExtSurface.ManualEditPoly.EditedPoly);
          }
          break;

        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          DragToChangeBaseHeight(point, out clipRequired);
          break;
      }
    }

    /// <summary>
    /// Only placement and breaks show vertex snap feedback.
    /// </summary>
    private void FeedbackUpdateBasedOnOp(PointD point, bool isSnapped)
    {
      switch (EditOpType)
      {
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          FeedbackUpdatePlaceOntoSketch(point, isSnapped);
          break;

        case ExteriorSurface.ExtSurfEditOpType.Break:
          FeedbackUpdateVertex2DMove(point, isSnapped);
          break;
      }
    }

    #region Edit Op State Snapping Routines

    /// <summary>
    /// Once the placed surface exists, angle snapping is centred on its fixed point 0, so the free
    /// end snaps to angles from it.
    /// </summary>
    private bool SnapToPlaceOntoSketch(ref PointD point)
    {
      bool isSnapped;
      if (ExtSurface != null)
      {
        var origin = ExtSurface.GetPoint(0);

        _snapData.SnapToAngle2D = true;
        _snapData.SnapToAngleOriginPt2D = origin;

        _snapCurrentOptions = _snapData.UpdateSnapOptions(point);
        isSnapped = _snapCurrentOptions.GetCurrentSelectionPoint(out point);
      }
      else
      {
        _snapCurrentOptions = _snapData.UpdateSnapOptions(point);
        isSnapped = _snapCurrentOptions.GetCurrentSelectionPoint(out point);
      }
      return isSnapped;
    }

    /// <summary>
    /// Always asks for clipping; before the surface exists only the initial line follows the point,
    /// afterwards the end side moves in XY.
    /// </summary>
    private void DragToPlaceOntoSketch(PointD point, out bool clipRequired)
    {
      clipRequired = true;
      if (ExtSurface != null)
      {
        ExtSurface.SetSideChangesXy(1, point, false, null);
      }
      else
      {
        InitalLineSet(point);
      }
    }

    /// <summary>
    /// Before the surface exists, feedback is shown at base height with a top of base height plus
    /// Height; Z zero counts as unset.
    /// </summary>
    private void FeedbackUpdatePlaceOntoSketch(PointD point, bool isSnapped)
    {
      if (FeedbackVertexSnap != null)
      {
        // at this point the exterior surface may not be defined if just
        // started, so skip the first one
        if (ExtSurface != null)
        {
          FeedbackVertexSnap.SetSnap(isSnapped, point, ExtSurface);
        }
        else
        {
          if (point.Z.EQ0())
          {
            point = point.SetZ(BaseHeight);
          }

          FeedbackVertexSnap.SetSnap(isSnapped, point, BaseHeight + Height);
        }
      }
      _placeVisualFeedback = isSnapped;
    }

    /// <summary>
    /// Turns the cursor into a new midpoint for the surface. With an exactly-two pair, the pair
    /// computes the move; otherwise the offset from the current midpoint is flattened to XY and, in
    /// standard mode, constrained by the face normal. Example: midpoint (0,0,0) and cursor (3,4,7)
    /// give an offset of (3,4,0) before any constraint.
    /// </summary>
    private void AdjustPointMoveFullSurface(ref PointD point)
    {
      var adjSurface = ExtSurface.Get2DSegment().ProjectXY();
      var midPoint = adjSurface.GetMidPoint();

      PointD delta;
      if (ExactlyTwo != null)
      {
        ExactlyTwo.CalcMoveDelta(point, midPoint, out delta, out _); 
      }
      else
      {
        delta = point - midPoint;
        delta = delta.ProjectXY();
        if (UseStandardMode)
        {
          // constrain to the 90 degree axis of range
          delta = Snapping.ConstrainVector(ExtSurfaceFaceNormal, delta);
        }
      }

      point = midPoint + delta;
    }

    /// <summary>
    /// Snaps a full move by snapping both translated ends and merging their candidates into one set
    /// anchored at the cursor. Example: ends (0,0) and (10,0) with the cursor at (7,2) give an
    /// offset of (2,2), so the candidates are sought near (2,2) and (12,2). A zero offset clears
    /// the candidates and reports no snap.
    /// </summary>
    private bool SnapToMoveFullSurface(ref PointD point)
    {
      var mainSegment = ExtSurface.Get2DSegment().ProjectXY();
      var p0 = mainSegment.P0;
      var p1 = mainSegment.P1;

      var midPointSurface = PointD.GetMidPoint(p0, p1);
      var delta = point - midPointSurface;
      delta = delta.ProjectXY();
      if (delta.IsZero())
      {
        _snapCurrentOptions = null;
        return false;
      }
      var newTranslatedStart = p0 + delta;
      var newTranslatedEnd = p1 + delta;

      // options could possibly include the other snap records, at this time they are
      // not returned so the distances that the surface could be snapped off
      // of the given references
      _snapCurrentOptions = new Snapping.SnapOptions(point, _snapData.FeedbackDisplayHeightOffset);
      // With an exactly-two pair each end snaps along its neighbour's line; in standard mode each
      // end snaps in a vertical plane through it spanned by the face normal and Z; otherwise both
      // ends snap freely.
      if (ExactlyTwo != null)
      {
        // snap the translated start and end points along the lines of the two attached surfaces
        var refLineT0 = ExteriorSurface.DeriveLineEqFromLineXy(ExactlyTwo.LineSegT0);
        _snapData.InitPlaneEq(refLineT0);
        var optionsForT0 = _snapData.UpdateSnapOptions(newTranslatedStart);
        _snapCurrentOptions.AddOptions(optionsForT0);

        var refLineT1 = ExteriorSurface.DeriveLineEqFromLineXy(ExactlyTwo.LineSegT1);
        _snapData.InitPlaneEq(refLineT1);
        var optionsForT1 = _snapData.UpdateSnapOptions(newTranslatedEnd);
        _snapCurrentOptions.AddOptions(optionsForT1);
      }
      else if (UseStandardMode)
      {
        // this just forces the two references to be axes
        var planeEqS = new PlaneEq(p0, ExtSurfaceFaceNormal, new PointD(0, 0, 1));
        _snapData.InitPlaneEq(planeEqS);
        var optionsForT0 = _snapData.UpdateSnapOptions(newTranslatedStart);
        _snapCurrentOptions.AddOptions(optionsForT0);

        var planeEqE = new PlaneEq(p1, ExtSurfaceFaceNormal, new PointD(0, 0, 1));
        _snapData.InitPlaneEq(planeEqE);
        var optionsForT1 = _snapData.UpdateSnapOptions(newTranslatedEnd);
        _snapCurrentOptions.AddOptions(optionsForT1);
      }
      else
      {
        // just use the x and y axis spanning 360 degrees, no standard mode restrictions
        var optionsForT0 = _snapData.UpdateSnapOptions(newTranslatedStart);
        _snapCurrentOptions.AddOptions(optionsForT0);

        var optionsForT1 = _snapData.UpdateSnapOptions(newTranslatedEnd);
        _snapCurrentOptions.AddOptions(optionsForT1);
      }

      _snapData.FinalizeSnapOptions(_snapCurrentOptions);
      if (_snapCurrentOptions.GetCurrentSelectionPoint(out var outPoint))
      {
        point = outPoint;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Moves the surface so its midpoint lands on the point, always asking for clipping; a zero
    /// offset changes nothing. In standard mode the neighbours follow: the pair is re-solved first,
    /// then each recorded start neighbour gets its joining side at the new start and each end
    /// neighbour at the new end.
    /// </summary>
    private void DragToMoveFullSurface(PointD point, out bool clipRequired)
    {
      clipRequired = true;

      // clear feedback lines
      FeedbackLines?.Clear();

      var adjSurface = ExtSurface.Get2DSegment().ProjectXY();
      var midPoint = adjSurface.GetMidPoint();

      var delta = point - midPoint;
      if (delta.IsZero())
      {
        return;
      }

      ExtSurface.MoveFullSurface(delta);

      // may be no gain in the simultaenous movement anymore ...
      if (UseStandardMode)
      {
        if (ExactlyTwo != null)
        {
          ExactlyTwoAssoicatedSurfacesDragTo();
        }

        var startPt = ExtSurface.GetPoint(0);
        var endPt = ExtSurface.GetPoint(1);

        foreach (var lineRecord in NearExSurfacesPt0)
        {
          if (lineRecord.ObjPtr.IsA(TypeID.ExteriorSurface))
          {
            var adjExteriorSurface = (ExteriorSurface)lineRecord.ObjPtr;
            var savedState = GetPreservedManualEditState(adjExteriorSurface.ID);
            adjExteriorSurface.SetSide(lineRecord.SideID, startPt, true, savedState);
          }
        }

        foreach (var lineRecord in NearExSurfacesPt1)
        {
          if (lineRecord.ObjPtr.IsA(TypeID.ExteriorSurface))
          {
            var adjExteriorSurface = (ExteriorSurface)lineRecord.ObjPtr;
            var savedState = GetPreservedManualEditState(adjExteriorSurface.ID);
            adjExteriorSurface.SetSide(lineRecord.SideID, endPt, true, savedState);
          }
        }
      }
    }

    /// <summary>
    /// In standard mode angle snapping is centred on the fixed end (point 1 for handle 3, point 0
    /// otherwise) and only used when no neighbour records exist; otherwise angle snapping is off.
    /// </summary>
    private bool SnapToVertex2DMove(ref PointD point)
    {
      bool isSnapped;
      if (UseStandardMode)
      {
        var sideIndex = HandleIndex == 3 ? 1 : 0;
        var origin = ExtSurface.GetPoint(sideIndex);
        _snapData.SnapToAngle2D = !AnyNearSurfaces();
        _snapData.SnapToAngleOriginPt2D = origin;

        _snapCurrentOptions = _snapData.UpdateSnapOptions(point);
        isSnapped = _snapCurrentOptions.GetCurrentSelectionPoint(out point);
      }
      else
      {
        _snapData.SnapToAngle2D = false;
        _snapCurrentOptions = _snapData.UpdateSnapOptions(point);
        isSnapped = _snapCurrentOptions.GetCurrentSelectionPoint(out point);
      }

      return isSnapped;
    }

    /// <summary>
    /// The flattened point is applied to the dragged side of the surface and to the recorded side
    /// of every neighbour, so all joints at the dragged end stay together.
    /// </summary>
    private void DragToVertex2DMove(PointD point, out bool clipRequired)
    {
      clipRequired = true;

      // if z -maximization was specified, than the active surface will have
      // constructed a new polygon to handle the 3D division of the surface,
      // SetSide uses this information to adjust the point
      point = point.ProjectXY();
      var savedState = GetPreservedManualEditState(ExtSurface.ID);
      ExtSurface.SetSide(HandleIndex, point, false, savedState);

      foreach (var lineRecord in NearExSurfacesPt0)
      {
        if (lineRecord.ObjPtr.IsA(TypeID.ExteriorSurface))
        {
          var exteriorSurface = (ExteriorSurface)lineRecord.ObjPtr;
          savedState = GetPreservedManualEditState(exteriorSurface.ID);
          exteriorSurface.SetSide(lineRecord.SideID, point, false, savedState);
        }
      }

      foreach (var lineRecord in NearExSurfacesPt1)
      {
        if (lineRecord.ObjPtr.IsA(TypeID.ExteriorSurface))
        {
          var exteriorSurface = (ExteriorSurface)lineRecord.ObjPtr;
          savedState = GetPreservedManualEditState(exteriorSurface.ID);
          exteriorSurface.SetSide(lineRecord.SideID, point, false, savedState);
        }
      }
    }

    private void FeedbackUpdateVertex2DMove(PointD point, bool isSnapped)
    {
      if (FeedbackVertexSnap != null)
      {
        FeedbackVertexSnap.SetSnap(isSnapped, point, ExtSurface);
      }
    }

    /// <summary>
    /// Seeds angle snapping with the neighbours' far points plus a point of the selected surface,
    /// flattened when Z data is filtered out, with the X and Y axes as references.
    /// SnappingDataCollect calls it again for breaks because the snap data object it seeded is
    /// replaced there.
    /// </summary>
    private void UpdateAttachedSurfaceVertex2DMove()
    {
      if (_snapData == null || ExtSurface == null)
      {
        return;
      }

      PointDs pts;
      if (HandleIndex == 3 && NearExSurfacesPt0 != null)
      {
        pts = NearExSurfacesPt0.GetOppositePoints();
        pts.Add(ExtSurface.GetPoint(1));
      }
      else if (HandleIndex == 1 && NearExSurfacesPt1 != null)
      {
        pts = NearExSurfacesPt1.GetOppositePoints();
        pts.Add(ExtSurface.GetPoint(3));
      }
      else
      {
        pts = new PointDs();
      }

      if (_snapData.FilterOutZData)
      {
        var flatPts = new PointDs();
        for (var i = 0; i < pts.Count; i++)
        {
          flatPts.Add(pts[i].ProjectXY());
        }
        pts = flatPts;
      }

      _snapData.InitAngleSnapping(pts.ToArray(), new PointD(1, 0, 0), new PointD(0, 1, 0));
    }

    /// <summary>
    /// The dragged side is treated as snap points, so its perpendicular movement can snap to nearby
    /// geometry.
    /// </summary>
    private bool SnapToMoveSingleEdge(ref PointD point)
    {
      var sideIn = ExtSurface.GetSide(HandleIndex);

      // perpendicular movements of left and right edge, start and end points can be warped, 
      _snapCurrentOptions = _snapData.UpdateSnapOptionsLineAsPoints(sideIn, point, true);
      return _snapCurrentOptions.GetCurrentSelectionPoint(out point);
    }

    /// <summary>
    /// With a multi-selection, the handle side of every selected surface is moved and the selected
    /// surface is not moved separately.
    /// </summary>
    private void DragToMoveSingleEdge(PointD point, out bool clipRequired)
    {
      clipRequired = true;

      if (MultiSelectActive())
      {
        var count = MultiOpExtSurfaces.Count;
        for (var i = 0; i < count; i++)
        {
          var exSurface = MultiOpExtSurfaces[i];
          var savedState = GetPreservedManualEditState(exSurface.ID);
          exSurface.SetSide(HandleIndex, point, false, savedState);
        }
        return;
      }

      var savedSelectedState = GetPreservedManualEditState(ExtSurface.ID);
      ExtSurface.SetSide(HandleIndex, point, false, savedSelectedState);
    }

    /// <summary>
    /// Records the midpoint of the edited segment as the reference for releasing the break.
    /// </summary>
    public void ManualEditBreakOpFlag()
    {
      if (EditOpType == ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak)
      {
        ManualEditBreakOp = true;
        ManualEditBreakOpInitPt = ManualEditingCurrentPoly.GetSideMidPoint(HandleIndex);
      }
    }

    /// <summary>
    /// Needs a surface and a polygon with enough vertices. The point is first projected onto the
    /// perpendicular of the original edge direction within 0.001; if that fails it returns false
    /// and leaves the point unchanged. The projected point is then snapped against the current
    /// side.
    /// </summary>
    private bool SnapToManualEditEdge(ref PointD point)
    {
      if (ExtSurface == null || Polygon.NullOrEmpty(ManualEditingCurrentPoly, 3))
      {
        return false;
      }

      // limit the editing of the point to the perpendicular to the orginal line, in the event
      // that there are odd sizing effects
      if (!ManualEditingCurrentPoly.ProjectPointToBeOnThePerpendicular(HandleIndex, point, out var targetPt,
            0.001, OriginalLineNormalizedVector, ExtSurfaceFaceNormal))
      {
        return false;
      }

      // stop the adjustment mechanism, from conflicting with visual adjustment for jittering, etc.
      point = targetPt;
      var sideIn = ManualEditingCurrentPoly.GetSide(HandleIndex);

      // perpendicular movements of left and right edge, start and end points can be warped, 
      _snapCurrentOptions = _snapData.UpdateSnapOptionsLineAsPoints(sideIn, point, true);
      return _snapCurrentOptions.GetCurrentSelectionPoint(out point);
    }

    /// <summary>
    /// Sets the edited edge through the point without clipping and rebuilds the final polygons only
    /// when the edge was accepted. A changed segment id rebuilds the segment snap helper for the
    /// new handle and suppresses reselection.
    /// </summary>
    private void DragToManualEditEdge(PointD point, out bool clipRequired)
    {
      if (ManualEditBreakOp)
      {
        // break operation is over do not violently move the edge
        var breakPt = ManualEditingCurrentPoly.GetSideMidPoint(HandleIndex);
        // The break stays active until the segment midpoint is farther than 254 from where the
        // break began, compared as squared distances.
        if (breakPt.DistanceSquared(ManualEditBreakOpInitPt) > 254 * 254)
        {
          ManualEditBreakOp = false;
        }
      }

      clipRequired = false; // not allowed to clip
      if (!ExtSurface.ManualEditLineSet(ManualEditRecord, point, OriginalLineNormalizedVector, !ManualEditBreakOp,
            out _))
      {
        return;
      }

      // guarantee final polygon updates for terrain ops, etc.
      ExtSurface.ConstructFinalPolygons();

      if (ManualEditRecord.HasBeenUpdated)
      {
        HandleIndex = ManualEditRecord.EhSegmentId;
        ManualEditingSegmentSnapHelper = new ManualEditSegmentMeasurementsHelper(HandleIndex, ManualEditingCurrentPoly, _doc);
        DoNotReselect = true;
      }

      // The break measurement helper is created once, for the segment being edited at that time.
      if (ManualEditBreakMeasurementsHelper == null && EditOpType == ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak)
      {
        ManualEditBreakMeasurementsHelper = new ManualEditSegmentMeasurementsHelper(ManualEditRecord.EhSegmentId, ManualEditingCurrentPoly, _doc);
      }
    }

    /// <summary>
    /// Regular snapping goes first so the original point can always be reached; only an unsnapped
    /// point is passed to the symmetric helper, which may move it while the result still reports no
    /// snap.
    /// </summary>
    private bool SnapToManualEditVertex(ref PointD point)
    {
      // guarantee user is able to get to original point if desired
      _snapCurrentOptions = _snapData.UpdateSnapOptions(point);
      var isSnapped = _snapCurrentOptions.GetCurrentSelectionPoint(out point);
      // pass original point based on snap options
      if (!isSnapped)
      {
        ManualEditingSnapHelper?.SnapBasedOnOp(ref point, 0.001, Length.INCH * 20);
      }

      return isSnapped;
    }

    /// <summary>
    /// Moves the vertex and rebuilds the final polygons; manual edits never clip.
    /// </summary>
    private void DragToManualEditVertex(PointD point, out bool clipRequired)
    {
      clipRequired = false; // not allowed to clip      
      ExtSurface.ManualEditLineSet(ManualVertexEditRecord, point);
      ExtSurface.ConstructFinalPolygons();
    }

    /// <summary>
    /// Removes the grab offset captured in the constructor, so the surface keeps its position
    /// relative to where it was grabbed.
    /// </summary>
    private void AdjustPointChangeBaseHeight(ref PointD point)
    {
      point = point - _offsetBaseHeightChange;
    }

    /// <summary>
    /// Snaps the base side at the cursor and the top side at its midpoint raised by the same Z
    /// change, then merges both candidate sets. Example: base Z 0 and cursor Z 3 give a change of
    /// 3, so a top midpoint at Z 10 is tested at Z 13.
    /// </summary>
    private bool SnapToChangeBaseHeight(ref PointD point)
    {
      var sideBase = ExtSurface.GetSide(0);

      // perpendicular movements of left and right edge, start and end points can be warped,
      var optionsForT0 = _snapData.UpdateSnapOptionsLineAsPoints(sideBase, point, false);

      var diffZ = point.Z - sideBase.P0.Z;

      var sideHeight = ExtSurface.GetSide(2);
      var mid = sideHeight.GetMidPoint();
      mid = mid.AddZ(diffZ);

      var optionsForT2 = _snapData.UpdateSnapOptionsLineAsPoints(sideHeight, mid, false);

      _snapCurrentOptions = new Snapping.SnapOptions(point, _snapData.FeedbackDisplayHeightOffset);
      _snapCurrentOptions.AddOptions(optionsForT0);
      _snapCurrentOptions.AddOptions(optionsForT2);

      _snapData.FinalizeSnapOptions(_snapCurrentOptions);
      return _snapCurrentOptions.GetCurrentSelectionPoint(out point);
    }

    /// <summary>
    /// The snapped Z becomes the base height offset of the selected surface, or of each
    /// multi-selected surface when a multi-selection exists.
    /// </summary>
    private void DragToChangeBaseHeight(PointD point, out bool clipRequired)
    {
      clipRequired = true;
      if (ExtSurface == null)
      {
        return;
      }

      if (MultiSelectActive())
      {
        MultiSelectApplyTo(point);

        var count = MultiOpExtSurfaces.Count;
        for (var i = 0; i < count; i++)
        {
          var exSurface = MultiOpExtSurfaces[i];
          exSurface.SetBaseHeightOffset(point.Z);
        }
        return;
      }

      ExtSurface.SetBaseHeightOffset(point.Z);
    } 

    #endregion

    /// <summary>
    /// True when the X or Y component is within the tolerance of zero. Example: (0,1,0) gives true,
    /// while (0.7,0.7,0) gives false with the half-degree tolerance used for grid snapping.
    /// </summary>
    public bool IsVectorOrthoRectified2D(PointD normalizedVector, double epsilonRadians)
    {
      var vectorPerpNormalIsX = normalizedVector.X.EQ0(epsilonRadians);
      var vectorPerpNormalIsY = normalizedVector.Y.EQ0(epsilonRadians);
      return vectorPerpNormalIsX | vectorPerpNormalIsY;
    }

    /// <summary>
    /// Rebuilds the snap data for the current operation, but only when dirty. Common settings come
    /// first, then each operation adjusts filters and height ranges and falls through to default,
    /// which adds sources other than the moving group, applies filters, adds grid snapping when
    /// allowed and removes duplicates.
    /// </summary>
    private void SnappingDataCollect()
    {
      if (!DirtySnapRecords)
      {
        return;
      }

      ClearSnapRecords();
      // The dirty flag is cleared after ClearSnapRecords, which sets it.
      DirtySnapRecords = false;
      FeedbackVertexSnap = new Snapping.VertexSnapFeedBack();

      var tView = _snapData?.ViewData;
      _snapData = new Snapping.SnappingData {ViewData = tView};
      _snapData.EpsilonSamePoint = 0.001;
      _snapData.EpsilonParallelAngleInDegrees = 1.0;
      _snapData.EpsilonSnappingDistance = Length.INCH * 40;

      _snapData.GetLines = true;
      _snapData.GetPlanes = false;

      _snapData.SnapToExteriorSurfaceExtents = true;
      _snapData.SnapToExteriorSurfaceFinalPolys = false;
      _snapData.SnapToAerialSketchProjectedLines = true;
      _snapData.ProjLinesOmitParents.Add(TypeID.eAeralSketchMeasurables);
      _snapData.SnapToIntersections = true;

      var useSnapToGrid = false;

      switch (EditOpType)
      {
        // Placement filters heights to the span between base height and base height plus Height.
        case ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch:
          _snapData.FilterOutZData = true;
          _snapData.SnapToAngle2D = false;
          _snapData.FilterHeightFlag = ViewIs3D;
          _snapData.FilterHeightMinZ = BaseHeight;
          _snapData.FilterHeightZMax = BaseHeight + Height;
          _snapData.FeedbackDisplayHeightOffset = _snapData.FilterHeightMinZ;
          _snapData.UseSnapLinesEquations2D = !ViewIs3D;
          useSnapToGrid = true;
          goto default;

        case ExteriorSurface.ExtSurfEditOpType.MoveFullSurface:
        case ExteriorSurface.ExtSurfEditOpType.eRegroup:
          _snapData.FilterOutZData = true;
          _snapData.FilterHeightFlag = ViewIs3D;
          _snapData.FilterHeightMinZ = ExtSurface.GetMinHeight();
          _snapData.FilterHeightZMax = ExtSurface.GetMaxHeight();
          _snapData.FeedbackDisplayHeightOffset = _snapData.FilterHeightMinZ;
          _snapData.UseSnapLinesEquations2D = !ViewIs3D;
          // Full moves use grid snapping only when the face normal is within half a degree of the
          // X or Y axis.
          useSnapToGrid = IsVectorOrthoRectified2D(ExtSurfaceFaceNormal, Angle.DegToRad(0.5));
          goto default;

        case ExteriorSurface.ExtSurfEditOpType.Break:
          _snapData.FilterOutZData = true;
          _snapData.SnapToAngle2D = !AnyNearSurfaces();
          _snapData.FilterHeightFlag = ViewIs3D;
          _snapData.FilterHeightMinZ = ExtSurface.GetMinHeight();
          _snapData.FilterHeightZMax = ExtSurface.GetMaxHeight();
          _snapData.FeedbackDisplayHeightOffset = _snapData.FilterHeightMinZ;
          _snapData.UseSnapLinesEquations2D = !ViewIs3D;

          // Angle snapping is reseeded here because the snap data was just replaced.
          UpdateAttachedSurfaceVertex2DMove();
          useSnapToGrid = true;
          goto default;

        // Vertex moves snap in the surface's plane and ignore lines near its sides 1 and 3.
        case ExteriorSurface.ExtSurfEditOpType.MoveVertex:
          _snapData.SnapToAerialSketchProjectedLines = false;
          _snapData.InitLevelHeightSnapping(SnappableLevels);
          _snapData.FilterOutZData = false;
          _snapData.FilterPlaneEqFlag = true;
          _snapData.FilterPlaneEq = ExtSurface.GetPlaneEquation();
          _snapData.FeedbackDisplayHeightOffset = ExtSurface.GetMinHeight();

          // exclude other close levels for which the current edit surface has also attached too
          _snapData.FilterLinesNearThese.Add(ExtSurface.GetSide(1));
          _snapData.FilterLinesNearThese.Add(ExtSurface.GetSide(3));
          goto default;

        // Manual edge edits snap in the surface's plane; the stubs added below keep the sides next
        // to the edited segment from attracting it.
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingBreak:
          _snapData.GetPlanes = true;
          _snapData.SnapToAerialSketchProjectedLines = false;
          _snapData.FeedbackDisplayHeightOffset = ExtSurface.GetMinHeight();

          _snapData.FilterOutZData = false;
          _snapData.InitPlaneEq(ExtSurface.GetPlaneEquation());
          _snapData.FilterPlaneEqFlag = true;
          _snapData.FilterPlaneEq = _snapData.SnapPlaneEq;

          _snapData.InitLevelHeightSnapping(SnappableLevels);

          { 
            var currentSideLine = ManualEditingCurrentPoly.GetSide( HandleIndex );
            var p0Side = currentSideLine.P0;
            var p1Side = currentSideLine.P1;

            // exclude other close levels that the current edit surface at the endpoints
            int prevSideIndex = ManualEditingCurrentPoly.CircIndex(HandleIndex - 1);
            // Each stub runs 5 feet from a segment end along the previous or next side.
            var prevVector = ManualEditingCurrentPoly.GetSideVector(prevSideIndex);
            var pointArbitrary = p0Side + (prevVector * Length.FOOT * 5);
            var arbitraryLine = new LineSeg(p0Side, pointArbitrary);

            _snapData.FilterLinesNearThese.Add(arbitraryLine);

            int nextSideIndex = ManualEditingCurrentPoly.CircIndex(HandleIndex + 1);
            var nextVector = ManualEditingCurrentPoly.GetSideVector(nextSideIndex);
            var pointArbitrary2 = p1Side + (nextVector * Length.FOOT * 5);
            var arbitraryLine2 = new LineSeg(p1Side, pointArbitrary2);

            _snapData.FilterLinesNearThese.Add(arbitraryLine2);
          }

          goto default;
        // Manual vertex edits snap in the surface's plane with vertical angle snapping around the
        // vertex and rebuild the symmetric snap helper.
        case ExteriorSurface.ExtSurfEditOpType.ManualEditingVertex:
          _snapData.GetPlanes = true;
          _snapData.SnapToAerialSketchProjectedLines = false;
          _snapData.FeedbackDisplayHeightOffset = ExtSurface.GetMinHeight();

          _snapData.FilterOutZData = false;
          _snapData.InitPlaneEq(ExtSurface.GetPlaneEquation());
          _snapData.FilterPlaneEqFlag = true;
          _snapData.FilterPlaneEq = _snapData.SnapPlaneEq;

          var sides = ExtSurface.ManualEditPoly.EditedPoly;
          var angle = ExtSurface.GetAngle();
          _snapData.InitAngleSnappingVertical(sides, HandleIndex, angle);

          ManualEditingSnapHelperSetup();
          _snapData.InitLevelHeightSnapping(SnappableLevels);
          goto default;
        // Base-height changes snap in the surface's plane with level heights as targets.
        case ExteriorSurface.ExtSurfEditOpType.BaseHeightChange:
          _snapData.SnapToAerialSketchProjectedLines = false;
          _snapData.InitLevelHeightSnapping(SnappableLevels);
          _snapData.FilterOutZData = false;
          _snapData.FilterPlaneEqFlag = true;
          _snapData.FilterPlaneEq = ExtSurface.GetPlaneEquation();
          _snapData.FeedbackDisplayHeightOffset = ExtSurface.GetMinHeight();
          goto default;

        // These two operations return with the fresh snap data empty and the records no longer
        // marked dirty.
        case ExteriorSurface.ExtSurfEditOpType.eMultiChangeBaseHeight:
        case ExteriorSurface.ExtSurfEditOpType.eKeyIn:
          return;

        case ExteriorSurface.ExtSurfEditOpType.eMultiMoveSingleSide:
        default:

          // include all surfaces in the snap if they make because, for example,
          // a building is being attached to a low surface of another building,
          // include the reference to this building in the snap options for
          // accuracy purposes

          // attempt to excluded all related associated surfaces from snapping
          // to each other

          var snappableEx = GetSnappableExteriorSurfacesSubSet();

          // The snap pool minus the moving group becomes the data source.
          _snapData.AddSnapDataSourceReference(SnapToObjects, snappableEx);

          _snapData.ApplyFilters();

          // Grid snapping needs both the operation's permission and the document preference.
          if (useSnapToGrid && _doc.DocPrefs.SnapGrid)
          {
            _snapData.DetermineDataTypes();
            if (!_snapData.ContainsPiData())
            {
              _snapData.InitGridSnapping2D(_doc.DocPrefs.SnapGridSize);
            }
          }
          _snapData.RemoveDuplicates();
          break;
      }
    }

    /// <summary>
    /// Adds a measurement for each exactly-two neighbour and for each recorded neighbour at either
    /// end, all measured against the current segment.
    /// </summary>
    private void GetAssoicatedSurfaceMeasurements()
    {
      if (ExactlyTwo != null)
      {
        var assoicatedSurfaces = new ExteriorSurfaces(2);
        var addSurfs = ExactlyTwo.GetAllAssociatedSurfaces();
        assoicatedSurfaces.AddRange(addSurfs);
        GetMeasurementFromAttachedSurface(assoicatedSurfaces);
      }

      var records0 = Snapping.LineRecords.ToList(NearExSurfacesPt0);
      GetMeasurementFromAttachedSurface(records0);

      var records1 = Snapping.LineRecords.ToList(NearExSurfacesPt1);
      GetMeasurementFromAttachedSurface(records1);
    }

    private void GetMeasurementFromAttachedSurface(IEnumerable<ExteriorSurface> exSurfs)
    {
      var tLine = ExtSurface.Get2DSegment();
      foreach (var surf in exSurfs)
      {
        if (GetMeasurementFromAttachedSurface(tLine, surf, _doc, out var msr))
        {
          _measurements.Add(msr);
        }
      }
    }

    /// <summary>
    /// This method assumes that the surface in question is the same length as the currently adjacent surface,
    /// if they are linear (i.e 90 degree connected surfaces) then a linear dimension will be generated, this is
    /// only useful for that situation. 
    /// </summary>
    /// <param name="exSurfLine2D"></param>
    /// <param name="addExSurf"></param>
    /// <param name="tDoc"></param>
    /// <param name="msr"></param>
    /// <returns></returns>
    private bool GetMeasurementFromAttachedSurface(LineSeg exSurfLine2D, ExteriorSurface addExSurf, Document tDoc,
      out LinearMeasurement msr)
    {
      // Returns false only for a null surface. Orientation is 1 when the neighbour's P0 lies on
      // the line, -1 when its P1 does, and 0 when neither does; UpdateMeasurementWork reverses its
      // move direction for orientation 1.
      msr = null;
      if (addExSurf == null)
      {
        return false;
      }

      var seg = addExSurf.Get2DSegment();

      var p0 = seg.P0;
      var p1 = seg.P1;

      // what is common with the given surface?
      var orientation = 0;
      if (exSurfLine2D.IsPtOnLineXY(p0))
      {
        orientation = 1;
      }
      else if (exSurfLine2D.IsPtOnLineXY(p1))
      {
        orientation = -1;
      }

      msr = new LinearMeasurement(addExSurf, MSR_TYPE.MSR_BREAK, tDoc);
      msr.SetOrientation(orientation);
      return true;
    }

    /// <summary>
    /// Re-solves the pair after the surface moved; if no answer is found, the neighbours keep their
    /// sides. Otherwise each neighbour's joining side moves to the new start or end, and the
    /// surface is then set between those two points.
    /// </summary>
    private void ExactlyTwoAssoicatedSurfacesDragTo()
    {
      var currLines = ExtSurface.Get2DSegment();
      if (!ExactlyTwo.Drag(currLines, out var newStartPt, out var newEndPt, ExteriorSurface.EpsilonSamePoint))
      {
        return;
      }

      var savedState = GetPreservedManualEditState(ExactlyTwo.ExtSurfT0.ID);
      ExactlyTwo.ExtSurfT0.SetSideChangesXy(ExactlyTwo.ExtSurfT0ConnectedSideIndex, newStartPt, true, savedState);
      savedState = GetPreservedManualEditState(ExactlyTwo.ExtSurfT1.ID);
      ExactlyTwo.ExtSurfT1.SetSideChangesXy(ExactlyTwo.ExtSurfT1ConnectedSideIndex, newEndPt, true, savedState);
      savedState = GetPreservedManualEditState(ExtSurface.ID);
      ExtSurface.SetSideChangesXy(newStartPt, newEndPt, true, savedState);
    }

    /// <summary>
    /// The lists are replaced rather than set to null, so loops over them stay valid after
    /// clearing.
    /// </summary>
    private void ClearAssociatedSurfaceRecords()
    {
      ExactlyTwo = null;
      NearExSurfacesPt0 = new Snapping.LineRecords();
      NearExSurfacesPt1 = new Snapping.LineRecords();
    }

    private void OpSpecificDataSetup()
    {
      // do nothing at the moment
    }

    /// <summary>
    /// This method deletes the surfaces that are not valid size and removes them from the
    /// working snap lists.
    /// </summary>
    /// <returns></returns>
    private bool DeleteZeroLengthSurfaces()
    {
      // A true result means a surface was deleted, which EndDrag uses to skip reselection.
      return ExteriorSurface.DeleteIfInvalidSize(new ExteriorSurfaces(GetAllAssociatedSurfaces(true)), null);
    }

    /// <summary>
    /// call surfaces to make their internal lists
    /// safe for working with, if done sets to true and
    /// does not recall surface cleanup
    /// </summary>
    /// <param name="clipRequired"></param>
    public void ClipSurface(bool clipRequired)
    {
      // Each associated surface is clipped and then rechecks its error state; a surface listed
      // twice is clipped twice.
      if (!clipRequired)
      {
        return;
      }

      foreach (var oList in GetAllAssociatedSurfaces(true))
      {
        oList.Clip(ClipToObjects);
        // consider changes to the surface after the clipping process
        oList.ConsiderErrorState();
      }
    }

    private void ManualEditingSnapHelperSetup()
    {
      ManualEditingSnapHelper = new SymetricSnapPointsVertical(HandleIndex, ManualEditingCurrentPoly, _doc);
      // Metric documents snap by angle with arguments 5 and 80 degrees, others by rise over run
      // with 5 inches and 10 feet.
      if (_isMetric)
      {
        ManualEditingSnapHelper.FindSnapsByDegrees(5, 80);
      }
      else
      {
        ManualEditingSnapHelper.FindSnapsByRiseOverRun(Length.INCH * 5, Length.FOOT * 10);
      }
    }

    /// <summary>
    /// Collects the IDs of the shapes whose SurfaceID matches the surface and reports whether any
    /// were found.
    /// </summary>
    private bool HasMaterialShape(ExteriorSurface extSurface, List<MaterialShape> matShapes,out SktIDs matSurfIDs)
    {
      matSurfIDs = new SktIDs();
      bool hasMatShape = false;
      foreach(var matShape in matShapes)
      {
        if (matShape.SurfaceID == extSurface.ID)
        {
          matSurfIDs.Add(matShape.ID);
          hasMatShape = true;
        }
      }

      return hasMatShape;
    }

    /// <summary>
    /// Shapes go on the selected surface's level and are built from a copy of each surface's edited
    /// polygon.
    /// </summary>
    private void AddMaterialShapes(IEnumerable<ExteriorSurface> extSurfaces)
    {
      var level = ExtSurface.Parent as Level;

      foreach (var surface in extSurfaces)
      {       
        var polyCopy = new Polygon(surface.ManualEditPoly.EditedPoly);
        AddMaterialShape(level, surface, polyCopy);
      }
    }

    /// <summary>
    /// Orients the new shape against the remembered normal before creating it. A zero remembered
    /// normal has a zero cross product with anything, so the polygon is then kept as it is; a
    /// parallel normal is flipped to agree with it.
    /// </summary>
    private void AddMaterialShape(Level level, ExteriorSurface surface, Polygon poly)
    {
      var polyNormal = poly.GetSurfaceNormal();
      if (PointD.CrossProductXY(polyNormal, _materialShapeNormal).EQ0())
      {
        if (!_materialShapeNormal.IsZero())
        {
          if (polyNormal.DotProduct(_materialShapeNormal) < 0)
          {
            poly.Reverse();
          }
        }
      }
      else if (_materialShapeNormal.IsRightAngleTo(polyNormal))
      {
        // For a perpendicular surface the side is judged from the offset between the two
        // midpoints. Example: remembered normal (0,1,0), new normal (1,0,0) and an offset of
        // (4,0): neither dot product is negative, so both tests are false, they match, and the
        // polygon is reversed.
        var origLine = ExtSurface.Get2DSegment().GetMidPoint();
        var newLine = surface.Get2DSegment().GetMidPoint() - origLine;

        var newDirection = PointD.DotProductXY(polyNormal, newLine) < 0;
        var matShapeDirection = PointD.DotProductXY(_materialShapeNormal, newLine) < 0;
        if (newDirection == matShapeDirection)
        {
          poly.Reverse();
        }
      }
      else if (_materialShapeNormal.DotProduct(polyNormal) < 0)
      {
        // poly should be reversed then
        poly.Reverse();
      }

      // Any other angle flips the polygon when it faces away from the remembered normal before the
      // shape is created on the surface.
      MaterialShape.CreateNewMaterialShape(level, poly, surface.ID);
    }

  }
}
