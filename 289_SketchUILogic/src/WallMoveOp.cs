/*
 * Moves a wall, or one segment of a composite wall, by mouse drag or by typed measurement, and can
 * split off a room or break a wall segment along the way. Setup builds a WallMovePrim and
 * subscribes to its events. LButtonDown records an undo snapshot, and MouseMove calls DoFirstMove
 * once the drag passes a small threshold, which may break the wall before SetMoveWall arms the
 * move. When the primitive reports that the drag passed a vertex, or on LButtonUp, ResetEditPrim
 * commits the level, swaps in a fresh primitive and optionally restarts the drag. Typed values are
 * turned into synthetic cursor points by GetStartPtForMsrMove. In multi-op mode, RealDoc and
 * CurrentLevel point at the primitive's intermediate document, and only the primary op touches the
 * undo stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
  /// <summary>
  /// State here persists between mouse events; several flags are reset after each commit so the
  /// next drag starts fresh.
  /// </summary>
  [System.Serializable]
  public class WallMoveOp : EditOp
  {
    /// <summary>
    /// Stays true until DoFirstMove succeeds and is set back to true after every commit, so each
    /// new drag re-runs the threshold and break checks; DetermineCanOmitSave also reports it.
    /// </summary>
    private bool firstMove;
    /// <summary>
    /// Created in SetMoveWall for room breaks and kept after RoomBreak is cleared; when non-null it
    /// changes Finish, CurrentEditOpCancelMeasurement and ConfirmMeasurement.
    /// </summary>
    private RoomBreak pRoomBrkPrim;
    /// <summary>
    /// Records that this op switched display flag 128 on, so LButtonUp, Finish and Escape switch
    /// off only what this op switched on.
    /// </summary>
    private bool _bForcedOutline;
    /// <summary>
    /// Set when a button-down has already handled the click; the next LButtonUp clears it and
    /// returns without committing.
    /// </summary>
    private bool _skipLButtonUp;
    /// <summary>
    /// Last accepted typed measurement value, capped at MaxMsrmentVal when the primitive reports
    /// the maximum was reached; confirmation replays this value.
    /// </summary>
    private double _curValue;
    /// <summary>
    /// Set on the first trial measurement update; it gates confirmation by click and the display of
    /// edit handles in measurement mode.
    /// </summary>
    private bool _valueChanged;
    /// <summary>
    /// Vertex IDs of the measured wall, recorded in SetEditMsr; GetMeasurements compares them with
    /// the temp wall to tell whether an original endpoint is still shared.
    /// </summary>
    private SktID _origMsrWallVert0;
    private SktID _origMsrWallVert1;
    /// <summary>
    /// Left and right combined measurements built in SetEditMsr and repositioned by
    /// GetCombinedMeasrements to span the measured wall plus a newly connected wall.
    /// </summary>
    private LinearMeasurement _combineMsrSide0;
    private LinearMeasurement _combineMsrSide1;
    /// <summary>
    /// When true, the drag splits off a room instead of only moving the wall; set by the
    /// constructor or by copy mode in LButtonDown, and cleared in ResetEditPrim after each commit.
    /// </summary>
    private bool RoomBreak;
    /// <summary>
    /// Result of the last FinishWallBreakOp; null when no break happened or the break failed.
    /// </summary>
    private Base WallBreakNewObject;
    /// <summary>
    /// Backing fields for the multi-op properties, whose setters also push the value into the
    /// primitives.
    /// </summary>
    private bool _isMultiOp;
    private bool _isMultiOpPrimaryOp;

    /// <summary>
    /// Lets callers start directly in room-break mode; otherwise LButtonDown enables it only from
    /// copy mode.
    /// </summary>
    public WallMoveOp(IWorkspaceController wksp, EditHandle edHandle, UIInfo info, bool isRoomBreak)
      : base(SKT_OP_ID.OP_WALL_MOVE, wksp)
    {
      this.RoomBreak = isRoomBreak;
      this.Setup(edHandle, info);
    }

    public WallMoveOp(IWorkspaceController wksp, EditHandle edHandle, UIInfo info)
      : base(SKT_OP_ID.OP_WALL_MOVE, wksp)
    {
      this.Setup(edHandle, info);
    }

    /// <summary>
    /// The handle must be stored before Init, which reads it; the primitive is created afterwards
    /// and its ortho and reset events are routed back to this op.
    /// </summary>
    private void Setup(EditHandle edHandle, UIInfo info)
    {
      this.firstMove = true;
      this._edHandle = edHandle;
      this.Init(info);
      this._prim = (EditPrimitive) new WallMovePrim(this._wc.GetDoc());
      this._prim.IsOrthoConstrainEvent += new EditPrimitive.IsOrthoConstrainDelegate(this.IsOrthoConstrain);
      ((WallMovePrim) this._prim).ResetEditPrim += new Action<double, double>(this.ResetEditPrim);
      Selections msrSelections = this._wc != null ? this._wc.GetSelections() : (Selections) null;
      // Measurement mode needs a wall selection: when nothing is selected or the first selection
      // is not a wall, the handle's own wall is wrapped in a new one-item selection set.
      if (msrSelections == null || !((IEnumerable<Selection>) msrSelections).Any<Selection>() || !((IEnumerable<Selection>) msrSelections).First<Selection>().SktObject.IsA(TypeID.Wall))
      {
        if (this._edHandle.ObjPtr is Wall objPtr)
        {
          Selection selection = new Selection((Base) objPtr);
          msrSelections = new Selections();
          msrSelections.Add(selection);
        }
      }
      // The handle type decides which measurement mode the primitive starts in.
      this._prim.SetupMsrMode(this._edHandle.HandleType, msrSelections);
      this._bForcedOutline = false;
    }

    /// <summary>
    /// In a multi-op group only the primary op records or performs undo; secondary ops leave the
    /// undo stack alone.
    /// </summary>
    private void UndoAdd()
    {
      if (this.IsMultiOp && !this.IsMultiOpPrimaryOp)
        return;
      this._wc.AddUndo();
    }

    private void UndoPerform(bool resetEditOp)
    {
      if (this.IsMultiOp && !this.IsMultiOpPrimaryOp)
        return;
      this._wc.Undo(resetEditOp);
    }

    private void UndoPerform()
    {
      if (this.IsMultiOp && !this.IsMultiOpPrimaryOp)
        return;
      this._wc.Undo();
    }

    /// <summary>
    /// Returns false without a handle, or in 3D when the handle is not on a wall; in 2D it returns
    /// true at once with no further setup.
    /// </summary>
    public bool Init(UIInfo info)
    {
      if (this._edHandle == null)
        return false;
      if (!this._wc.ViewIs3D)
        return true;
      if (this._edHandle.ObjPtr == null || !this._edHandle.ObjPtr.IsA(TypeID.Wall))
        return false;
      // In 3D the level is switched to the wall's level before the break-ID list is reset, so the
      // reset applies to that level.
      this._wc.SetCurrentLevelToObjectLevel(this._edHandle.ObjPtr);
      this.CurrentLevel.MultiOpBreakNewWallIDs = new SktIDs();
      // Without caller input a temporary UIInfo is built from _ptStart so the mouse projection can
      // still be derived.
      if (info == null)
        EditOp.CreateTempUiInfoFromStartPoint(this._wc, this._ptStart, out info);
      this.DeriveProjectionData(out this._mouseProjection, this._wc, info, this._edHandle.HotSpot, this._edHandle.ObjPtr);
      return true;
    }

    /// <summary>
    /// Decides whether a room break may start from this object: null fails, a wall qualifies unless
    /// it is free-standing, and slants and dividers qualify. For example, a free-standing wall
    /// returns false, while a divider returns true.
    /// </summary>
    public static bool CanBreakThisObject(Base pObj)
    {
      if (pObj == null)
        return false;
      if (pObj.IsA(TypeID.Wall, false))
      {
        if (((WallBase) (Wall) pObj).IsFreeStanding())
          return false;
      }
      else if (!pObj.IsA(TypeID.SLANT) && !pObj.IsA(TypeID.DIVIDER))
        return false;
      return true;
    }

    public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
    {
      // The mouse projection is drawn only in 3D views.
      this._mouseProjection.DisplayFlag = this._wc.ViewIs3D;
      // While keyboard entry is active, clicks are swallowed so typing is not disturbed.
      if (this.KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
        return EDIT_OP_RET.OPR_SUCCESS;
      if (this._edHandle == null)
        return EDIT_OP_RET.OPR_DONE;
      UnProjectData wp = this.ConvertPoint(info, usePtAs);
      EHContainer editHandles = this._wc.GetEditHandles();
      EditHandle andSetEditHandle = this.IsPointInHotRect(in wp, editHandles);
      // Measurement-handle clicks are interpreted only outside room-break mode.
      if (!this.RoomBreak)
      {
        // A click on a vertical measurement handle switches into two-surface edit mode instead of
        // dragging.
        if (andSetEditHandle != null && andSetEditHandle.HandleType == SKT_EH_TYPE_ID.MEASUREMENT_VERTICAL)
          return this.SetUpEditWallMeasurement(andSetEditHandle);
        // A click away from every handle while in measurement mode, before any value was typed,
        // cancels; the skip flag stops the matching button-up from committing.
        if (this._prim.IsMsrMode && andSetEditHandle == null && !this._valueChanged)
        {
          this._skipLButtonUp = true;
          this.CurrentEditOpCancelMeasurement();
          return EDIT_OP_RET.OPR_SUCCESS;
        }
        // A click on the two-surface handle after a value was typed confirms that value.
        if (andSetEditHandle != null && andSetEditHandle.HandleType == SKT_EH_TYPE_ID.MEASUREMENT_TWO_SURFACE && this._valueChanged)
        {
          this.CurrentEditOpConfirmMeasurement();
          this._wc.SendUINotification(UINotification.CONFIRM_TWO_SURFACE_MEASUREMENT);
          return EDIT_OP_RET.OPR_SUCCESS;
        }
      }
      // When the only handle is a two-surface measurement, the click is consumed and nothing is
      // dragged.
      if (editHandles.Count == 1 && editHandles[0].HandleType == SKT_EH_TYPE_ID.MEASUREMENT_TWO_SURFACE)
      {
        this._skipLButtonUp = true;
        return EDIT_OP_RET.OPR_SUCCESS;
      }
      // A wall that cannot move ends the op with a warning, but break handles skip this check
      // because the break creates the segment to be moved.
      if (this._edHandle.BreakObj == null && !((WallMovePrim) this._prim).CanMoveWall(this._edHandle.CompWall))
      {
        this._wc.SendUINotification(UINotification.WARNING_MESSAGE, (object) RC.GetStr("WALL_NOT_MOVABLE"));
        return EDIT_OP_RET.OPR_DONE;
      }
      Base objPtr = this._edHandle.ObjPtr;
      // A room break is considered only for non-literal input, a breakable object and a composite
      // wall of at most one segment; copy mode turns it on, and it is switched off again unless
      // the cursor is on the edit handle.
      if (usePtAs != PT_USE_TYPE.PT_LITERAL && WallMoveOp.CanBreakThisObject(objPtr) && this._edHandle.CompWall.WallCount <= 1)
      {
        if (!this.RoomBreak)
          this.RoomBreak = this._wc.IsCopyMode;
        if (this.RoomBreak)
        {
          if (this.IsMouseOnEditHandle(info, PT_USE_TYPE.PT_NON_SNAPPING))
          {
            // Re-arms the first-move logic and sets status flag 32 on the primitive for the room
            // break.
            this.firstMove = true;
            ((WallMovePrim) this._prim).SetStatusFlag(32U);
          }
          else
            this.RoomBreak = false;
        }
      }
      // Any non-literal input is forced to non-snapping for the drag; literal points pass through
      // unchanged.
      PT_USE_TYPE effectiveUsePtAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_NON_SNAPPING;
      // Client refresh is suspended during the common button-down handling and restored right
      // after.
      this._wc.SetClientRefresh(false);
      EDIT_OP_RET editOpRet = this.CommonLButtonDown(info, effectiveUsePtAs);
      this._wc.SetClientRefresh();
      // The undo snapshot is taken only on success, before any drag changes, so LButtonUp can roll
      // back to it on error.
      if (editOpRet == EDIT_OP_RET.OPR_SUCCESS)
        this.UndoAdd();
      // For break handles in a plan view, display flag 128 is forced on if it was off, and the
      // fact is remembered for later clearing.
      if (this._edHandle.BreakObj != null)
      {
        DisplayParams dp = new DisplayParams(0U, this._wc.GetView(), this._wc.Engine);
        if (dp.view.Type == View.ViewType.Plan)
        {
          this._bForcedOutline = !dp.view.IsDisplayFlagOn(128U);
          if (this._bForcedOutline)
            dp.view.SetDisplayFlag(128U, true);
        }
      }
      // This view flag stays on while the button is down; Finish clears it.
      if (info.IsLButtonDown())
        this._wc.GetView().SetDisplayFlag(1048576U /*0x100000*/, true);
      return editOpRet;
    }

    /// <summary>
    /// Fits the 2D view to the bounding cube of the primitive's temporary walls.
    /// </summary>
    public void ZoomToTempWalls()
    {
      BoundingCube tempWallsBoundingCube = ((WallMovePrim) this._prim).GetTempWallsBoundingCube();
      this._wc.ZoomToObjs2D(ref tempWallsBoundingCube);
    }

    /// <summary>
    /// Enters two-surface measurement editing. It keeps the current measurement selections,
    /// resolves the first selected wall and the clicked wall on the current level by ID, and uses
    /// the clicked wall's vector as the adjoining direction (origin when there is none). It then
    /// makes the measurement with ID 11 the edited one. It returns an error only when no selected
    /// wall can be found.
    /// </summary>
    public EDIT_OP_RET SetUpEditWallMeasurement(EditHandle pSrch)
    {
      this._skipLButtonUp = true;
      this._prim.GetMsrModeParams(out SKT_EH_TYPE_ID _, out Selections msrSelections);
      this._prim.SetupMsrMode(SKT_EH_TYPE_ID.MEASUREMENT_TWO_SURFACE, msrSelections);
      Wall firstSelectedWall = this._prim.GetFirstSelectedWall();
      if (firstSelectedWall == null)
      {
        this._wc.Logger?.Log(SketchLogLevel.Error, "Unable to get original wall");
        return EDIT_OP_RET.OPR_ERROR;
      }
      Level currentLevel = this._wc.GetCurrentLevel();
      Wall byId = currentLevel.GetByID<Wall>(firstSelectedWall.ID);
      Wall objPtr = pSrch.ObjPtr as Wall;
      PointD point = PointD.Origin;
      if (objPtr != null)
      {
        objPtr = currentLevel.GetByID<Wall>(objPtr.ID);
        if (objPtr != null)
          point = ((WallBase) objPtr).GetVector();
      }
      this.UpdateNewEditHandles(byId, EditHandleMsrMode.EDIT_MSR, default(SktID), point);
      this.UpdateHighlightedMsrID(MSR_TYPE.MEASUREMENT_LEFT_WALL_TO_WALL);
      if (objPtr != null)
      {
        ((WallMovePrim) this._prim).GetMeasurements(false, false, objPtr.ID);
        Measurements measurementsList = this._prim.GetMeasurementsList();
        for (int index = 0; index < measurementsList.Count; ++index)
        {
          Measurement measurement = measurementsList[index];
          // The first measurement with ID 11 becomes the edited one; any later match is ignored.
          if (measurement.GetID() == 11U)
          {
            measurement.SetEditable(true);
            this.SetEditMsr((LinearMeasurement) measurement);
            break;
          }
        }
      }
      // The level is marked as being in measurement mode only after the handles and edited
      // measurement are set up.
      this.ZoomToTempWalls();
      currentLevel.IsMsrMode = true;
      this.SendEditMsrNotification();
      return EDIT_OP_RET.OPR_SUCCESS;
    }

    /// <summary>
    /// Collects the rooms on both sides of the handle's wall and of each composite segment, and
    /// adds each found room plus its walls to one set for cropping. Invalid IDs and rooms missing
    /// from the current level are skipped, and a wall shared by two rooms is added once because of
    /// the Contains check.
    /// </summary>
    private void CropAffectedAreas()
    {
      if (this._edHandle == null)
        return;
      List<SktID> sktIdList = new List<SktID>();
      if (this._edHandle.ObjPtr is WallBase objPtr)
      {
        if (IDMethods.IsValid(objPtr.Room0))
          sktIdList.Add(objPtr.Room0);
        if (IDMethods.IsValid(objPtr.Room1))
          sktIdList.Add(objPtr.Room1);
      }
      CompositeWall compWall = this._edHandle.CompWall;
      if (compWall != null)
      {
        for (int index = 0; index < compWall.WallCount; ++index)
        {
          Wall wallSeg = compWall.GetWallSeg(index);
          if (wallSeg != null)
          {
            if (IDMethods.IsValid(wallSeg.Room0))
              sktIdList.Add(wallSeg.Room0);
            if (IDMethods.IsValid(wallSeg.Room1))
              sktIdList.Add(wallSeg.Room1);
          }
        }
      }
      Level currentLevel = this._wc.GetCurrentLevel();
      Dimensioneds objs = new Dimensioneds();
      foreach (SktID id in sktIdList)
      {
        Room byId = currentLevel.GetByID<Room>(id);
        if (byId != null)
        {
          objs.Add((Dimensioned) byId);
          foreach (Wall wall in byId.GetWalls())
          {
            if (!objs.Contains((Dimensioned) wall))
              objs.Add((Dimensioned) wall);
          }
        }
      }
      Shape.CropShapesOnObjects((IEnumerable<Dimensioned>) objs, out Polygons _);
    }

    /// <summary>
    /// Commits the drag. After a consumed button-down it returns at once. Otherwise it rebuilds the
    /// primitive without restarting the drag, restores any forced outline, and updates the
    /// document. It undoes back to the LButtonDown snapshot on error or when floor-plan validation
    /// finds a self-intersecting room interior. Finally it crops affected shapes.
    /// </summary>
    public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
    {
      if (this._skipLButtonUp)
      {
        this._skipLButtonUp = false;
        return EDIT_OP_RET.OPR_SUCCESS;
      }
      this._mouseProjection.DisplayFlag = false;
      if (this.KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
        return EDIT_OP_RET.OPR_SUCCESS;
      PT_USE_TYPE effectiveUsePtAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_NON_SNAPPING;
      // Restart is false here, so the primitive is replaced but no new drag begins.
      EDIT_OP_RET editOpRet = this.ResetEditPrim(info, effectiveUsePtAs, false);
      this.SetDragStarted(false);
      this.firstMove = true;
      if (this._bForcedOutline)
      {
        new DisplayParams(0U, this._wc.GetView(), this._wc.Engine).view.SetDisplayFlag(128U, false);
        this._bForcedOutline = false;
      }
      // An error from the commit, such as an invalid room-break move, rolls back to the snapshot
      // and ends the op.
      if (editOpRet == EDIT_OP_RET.OPR_ERROR)
      {
        this.UndoPerform(false);
        return EDIT_OP_RET.OPR_DONE;
      }
      this._wc.GetDoc().UpdateDocAfterWallMove();
      // 3D re-selects the current object, while 2D only verifies the existing selections.
      if (this._wc.ViewIs3D)
        this.ReSelectCurrent();
      else
        this._wc.VerifySelections();
      // Validation runs only when the host offers the floor-plan validation feature.
      if (this._wc.IHost.HasFeature(ClientFeature.FloorPlanValidation) && this.CurrentLevel.RoomInteriorSelfIntersectsValidate())
      {
        this.UndoPerform(false);
        return EDIT_OP_RET.OPR_DONE;
      }
      this.CropAffectedAreas();
      this._wc.SendUINotification(UINotification.INVALIDATE);
      // The op ends once the handle or its object is gone; otherwise the commit result is passed
      // on.
      return this._edHandle != null && this._edHandle.ObjPtr != null ? editOpRet : EDIT_OP_RET.OPR_DONE;
    }

    /// <summary>
    /// Prepares a multi-op member for drag measurement: it finds the handle's wall in the document
    /// by ID, builds drag-measurement handles for it and enters vertical measurement mode with the
    /// current selections. It only logs a warning when the wall is missing.
    /// </summary>
    public void SetUpDragMeasureMultiOp()
    {
      if (this._edHandle == null || !(this._edHandle.ObjPtr is Wall handleWall))
        return;
      if (!(((Base) this._wc.SktDoc).GetByID<Wall>(handleWall.ID) is Wall docWall))
        this._wc.Logger?.Log(SketchLogLevel.Warning, "Did not find wall on doc");
      else
      {
        this.UpdateNewEditHandles(docWall, EditHandleMsrMode.DRAG_MSR, default(SktID), false, false, false, false, PointD.Origin);
        this._prim.SetupMsrMode(SKT_EH_TYPE_ID.MEASUREMENT_VERTICAL, this._wc.GetSelections());
      }
    }

    /// <summary>
    /// Adds a ghost handle at the new room's centre; this does nothing until a room break primitive
    /// exists.
    /// </summary>
    public void MultiOpAddGhostEditHandle(Base obj)
    {
      if (obj == null || this.pRoomBrkPrim == null)
        return;
      this.AddGhostEditHandle(obj, this.pRoomBrkPrim.GetNewRoomCenter());
    }

    /// <summary>
    /// Draws the temporary new room with display flag 1 added.
    /// </summary>
    public void DisplayTempNewRoom()
    {
      if (this.pRoomBrkPrim == null)
        return;
      DisplayParams dp = new DisplayParams(0U, this._wc.GetView(), this._wc.Engine);
      SktMath.SetFlag(ref dp.dispFlags, 1U);
      this.pRoomBrkPrim.DisplayTempNewRoom(dp);
    }

    /// <summary>
    /// Handler for the primitive's reset event. It commits at the primitive's current point,
    /// keeping the highlighted measurement and loop count that the new primitive would lose. For a
    /// single op it clears multi-op bookkeeping and cleans up the level. It then replays a first
    /// move to a point shifted by the value difference and applies the new value. For example, cur
    /// 120 and new 132 move the synthetic point 12 units along the measured wall and set
    /// IncreaseMsr.
    /// </summary>
    public void ResetEditPrim(double newValue, double curValue)
    {
      UIInfo info = new UIInfo() { PosWin = ((WallMovePrim) this._prim).CurrentPoint };
      MSR_TYPE highlightedMsrId = this._prim.HighlightedMsrID;
      int updateMsrLoops = ((WallMovePrim) this._prim).UpdateMsrLoops;
      // Literal point, no restart and no edit handle update, so the replay below starts from a
      // clean primitive.
      this.ResetEditPrim(info, PT_USE_TYPE.PT_LITERAL, false, false, true);
      ((WallMovePrim) this._prim).MultiOpOrigMsr = curValue;
      Level currentLevel = this.CurrentLevel;
      if (!this.IsMultiOp)
      {
        if (currentLevel.MultiOpBreakNewWallIDs != null)
          currentLevel.MultiOpBreakNewWallIDs.Clear();
        currentLevel.MultiOpWallVertexIds.Clear();
        currentLevel.ZeroLenWallVerts.Clear();
      }
      currentLevel.Cleanup(true, false);
      this._prim.HighlightedMsrID = highlightedMsrId;
      ((WallMovePrim) this._prim).UpdateMsrLoops = updateMsrLoops;
      this.firstMove = true;
      // Equal values leave nothing to replay, and the op stays in first-move state.
      if (newValue.EQ(curValue))
        return;
      PointD startPtForMsrMove = this.GetStartPtForMsrMove(newValue, curValue);
      info = new UIInfo() { PosWin = startPtForMsrMove };
      WallMovePrim wallMovePrim = (WallMovePrim) this._prim;
      if (this.DoFirstMove(info, PT_USE_TYPE.PT_LITERAL))
      {
        this.firstMove = false;
        wallMovePrim.IncreaseMsr = newValue > curValue;
        this._prim.UpdateMeasurement(this._wc.GetView(), (Measurement) this._editedMsr, newValue, this._editedMsrIs3D, true);
      }
      // When the replay hit the maximum, curValue becomes the cap that UpdateMeasurement later
      // applies.
      if (!wallMovePrim.ReachMaxMsrment)
        return;
      wallMovePrim.MaxMsrmentVal = curValue;
    }

    /// <summary>
    /// Default commit path that also refreshes edit handles.
    /// </summary>
    public EDIT_OP_RET ResetEditPrim(UIInfo info, PT_USE_TYPE useType, bool restart)
    {
      return this.ResetEditPrim(info, useType, restart, true, true);
    }

    /// <summary>
    /// Ends the drag at the cursor and commits the level: coalesce, surfaces, wall fixes and object
    /// updates. It then replaces the primitive with a fresh one that copies persistent data from
    /// the old one. If the wall can still move, it re-arms start and delta and, when restart is
    /// set, begins a new drag to the same cursor so the move continues. Otherwise it finishes the
    /// op and runs the update processors.
    /// </summary>
    public EDIT_OP_RET ResetEditPrim(UIInfo info, PT_USE_TYPE useType, bool restart, bool updateEditHandles, bool coalesceWalls)
    {
      Document realDoc = this.RealDoc;
      PointD point = info.GetCursorPos(useType);
      this._prim.UpdateDimensionsFlag = false;
      this._prim.EndDrag(this._wc.GetView(), ref point);
      // An invalid room-break move returns an error before the level is touched, leaving rollback
      // to the caller.
      if (this.RoomBreak && !((WallMovePrim) this._prim).ValidMove())
      {
        this._wc.Logger?.Log(SketchLogLevel.Error, "Room Break Failed");
        return EDIT_OP_RET.OPR_ERROR;
      }
      if (this.pRoomBrkPrim != null)
        this.pRoomBrkPrim.ShowRoomLabel();
      Level currentLevel = this.CurrentLevel;
      currentLevel.CoalesceAndDeleteWalls();
      currentLevel.UpdateSurfaces(false);
      this.DoFixWalls(realDoc, currentLevel);
      ((WallMovePrim) this._prim).UpdateWallObjects(currentLevel);
      // Level cleanup here is done only outside multi-op groups.
      if (!this.IsMultiOp && !this.IsMultiOpPrimaryOp)
        currentLevel.Cleanup(true, false);
      realDoc.SetModified(true);
      // Handlers are detached from the old primitive and attached to the new one, so events reach
      // this op only from the active primitive.
      this._prim.IsOrthoConstrainEvent -= new EditPrimitive.IsOrthoConstrainDelegate(this.IsOrthoConstrain);
      ((WallMovePrim) this._prim).ResetEditPrim -= new Action<double, double>(this.ResetEditPrim);
      // A room break covers a single commit; a continued drag moves the wall normally.
      this.RoomBreak = false;
      ((EditPrimitive) (WallMovePrim) this._prim).GetMsrModeParams(out SKT_EH_TYPE_ID msrHandleType, out Selections msrSelections);
      WallMovePrim wallMovePrim = new WallMovePrim(this._wc.SktDoc);
      wallMovePrim.MultiOpCopyPersistantDataDuringReset((WallMovePrim) this._prim, restart);
      this._prim = (EditPrimitive) wallMovePrim;
      if (this.IsMultiOp || msrHandleType == SKT_EH_TYPE_ID.MEASUREMENT_TWO_SURFACE)
        this._prim.SetupMsrMode(msrHandleType, msrSelections);
      this._prim.IsOrthoConstrainEvent += new EditPrimitive.IsOrthoConstrainDelegate(this.IsOrthoConstrain);
      ((WallMovePrim) this._prim).ResetEditPrim += new Action<double, double>(this.ResetEditPrim);
      if (updateEditHandles)
      {
        this._wc.VerifySelections();
        this.UpdateEditHandles();
      }
      EDIT_OP_RET editOpRet = EDIT_OP_RET.OPR_SUCCESS;
      // With no handle, no composite wall or an immovable wall, the op completes here and returns
      // done.
      if (this._edHandle == null || this._edHandle.CompWall == null || !((WallMovePrim) this._prim).CanMoveWall(this._edHandle.CompWall))
      {
        this.CommonLButtonUp(info, useType);
        Document doc = this.RealDoc;
        new UpdateAlgorithmProcessor().Process(doc);
        doc.UpdateFlooring();
        new UpdateGroupingProcessor((SktIDs) null).Process(doc);
        editOpRet = EDIT_OP_RET.OPR_DONE;
      }
      else
      {
        PointD pointD = this._edHandle.HotSpot;
        // In multi-op mode the start is the wall's current baseline midpoint on the level instead
        // of the handle hot spot.
        if (this.IsMultiOp)
        {
          if (this._edHandle.ObjPtr is Wall objPtr1)
          {
            Wall byId = currentLevel.GetByID<Wall>(objPtr1.ID);
            if (byId != null)
              pointD = PointD.GetMidPoint(byId.GetBaseLineEndPoint(0), byId.GetBaseLineEndPoint(1));
          }
        }
        // Delta runs from the start to the cursor; for example, start (10,0) and cursor (10,5)
        // give (0,5).
        PointD delta = PointD.Vector(pointD, point);
        this._ptStart = pointD;
        this._ptCurr = new PointD?(point);
        ((WallMovePrim) this._prim).CurrentPoint = pointD;
        if (!this.SetMoveWall(delta, restart))
          editOpRet = EDIT_OP_RET.OPR_DONE;
        else if (restart)
        {
          this._prim.BeginDrag(this._wc.GetView(), ref pointD);
          this._prim.DragTo(this._wc.GetView(), ref point);
          this._ptCurr = new PointD?(point);
        }
      }
      this._wc.SendUINotification(UINotification.INVALIDATE);
      return editOpRet;
    }

    /// <summary>
    /// Drag handler: it is ignored while typing or while a measurement handle leads the list. The
    /// first qualifying move goes through DoFirstMove, and later moves through CommonMouseMove.
    /// Passing a vertex triggers a commit with restart.
    /// </summary>
    public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
    {
      if (this.KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
        return EDIT_OP_RET.OPR_SUCCESS;
      EHContainer editHandles = this._wc.GetEditHandles();
      if (editHandles.Count > 0 && (editHandles[0].HandleType == SKT_EH_TYPE_ID.MEASUREMENT_TWO_SURFACE || editHandles[0].HandleType == SKT_EH_TYPE_ID.MEASUREMENT_VERTICAL))
        return EDIT_OP_RET.OPR_SUCCESS;
      EDIT_OP_RET editOpRet = EDIT_OP_RET.OPR_SUCCESS;
      // First-move logic needs the button down or literal input; until the threshold is crossed
      // the move is swallowed.
      if (this.firstMove && (info.IsLButtonDown() || usePtAs == PT_USE_TYPE.PT_LITERAL))
      {
        if (!this.DoFirstMove(info, usePtAs))
          return EDIT_OP_RET.OPR_SUCCESS;
        this.firstMove = false;
      }
      if (!this._isEditingMsr && (info.IsLButtonDown() || usePtAs == PT_USE_TYPE.PT_LITERAL))
      {
        double savedDragPastVertDist = -1.0;
        WallMovePrim wallMovePrim = (WallMovePrim) this._prim;
        // For literal input, DragPastVertDist is set to 1.0 for the move and restored afterwards
        // unless a reset returned first.
        if (usePtAs == PT_USE_TYPE.PT_LITERAL)
        {
          savedDragPastVertDist = wallMovePrim.DragPastVertDist;
          wallMovePrim.DragPastVertDist = 1.0;
        }
        PT_USE_TYPE effectiveUsePtAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_NON_SNAPPING;
        editOpRet = this.CommonMouseMove(info, effectiveUsePtAs);
        bool statusBit8Set = SktMath.IsFlagOn(wallMovePrim.Flags, 8U);
        // Past a vertex the level is committed and the drag restarted; during a room break this
        // happens only when status bit 8 is set.
        if (wallMovePrim.IsPastVertex() && (!this.RoomBreak || this.RoomBreak & statusBit8Set))
        {
          // Snap state is captured before the reset and written back after it.
          wallMovePrim.GetPrevSnapInfo(out bool prevSnapped, out TypeID prevSnapType, out PointD prevSnapPt);
          editOpRet = this.ResetEditPrim(info, effectiveUsePtAs, true);
          wallMovePrim.SetPrevSnapInfo(prevSnapped, prevSnapType, prevSnapPt);
          return editOpRet;
        }
        if (savedDragPastVertDist != -1.0)
          ((WallMovePrim) this._prim).DragPastVertDist = savedDragPastVertDist;
      }
      return editOpRet;
    }

    /// <summary>
    /// Reports the temp document's validation state, or Invalid when there is no temp document.
    /// </summary>
    public override ValidationErrorType GetCurrentValidationErrorType()
    {
      Document tempDoc = ((WallMovePrim) this._prim).GetTempDoc();
      return tempDoc == null ? ValidationErrorType.Invalid : tempDoc.CurrentValidationErrorType;
    }

    /// <summary>
    /// Cursor 114 is used while the button is down, cursor 1 otherwise.
    /// </summary>
    public override EDIT_OP_RET SetPointer(UIInfo info)
    {
      this._cursorID = !info.IsLButtonDown() ? 1 : 114;
      return base.SetPointer(info);
    }

    /// <summary>
    /// Starts the move once the drag is long enough. The threshold is 3 pixels in document units,
    /// and literal input always passes. It then checks a room break with TryMoveVector and, for
    /// break handles, performs the break. Finally it arms the move without warnings. A false return
    /// leaves firstMove set so the next event tries again.
    /// </summary>
    public bool DoFirstMove(UIInfo info, PT_USE_TYPE usePtAs)
    {
      double minDragDist = this._wc.GetView().UnProject1D(3);
      PointD point = info.GetCursorPos(usePtAs);
      // A zero start takes the current cursor, so that first call sees a zero vector and, for
      // non-literal input, fails the threshold.
      if (this._ptStart.IsZero())
        this._ptStart = point;
      PointD dragVector = PointD.VectorXY(this._ptStart, point);
      double dragX = Math.Abs(dragVector.X);
      // The move is rejected only when both |x| and |y| are below the threshold; for example, with
      // threshold 0.5, (0.2, 0.4) fails and (0.2, 0.6) passes.
      if (SktMathExt.LT(dragX, minDragDist))
      {
        double y = Math.Abs(dragVector.Y);
        if (SktMathExt.LT(y, minDragDist) && usePtAs != PT_USE_TYPE.PT_LITERAL)
          return false;
      }
      if (!this.TryMoveVector(dragVector))
        return false;
      if (this._edHandle.BreakObj != null)
      {
        Break breakObj = this._edHandle.BreakObj;
        Wall brokenWall = (Wall) breakObj.GetObj();
        LineSeg centerLine = brokenWall.GetCenterLine();
        PointD pointByT1 = centerLine.GetPointByT(Math.Min(breakObj.GetStartT(), breakObj.GetEndT()));
        PointD pointByT2 = centerLine.GetPointByT(Math.Max(breakObj.GetStartT(), breakObj.GetEndT()));
        // A non-empty break span must be at least twice the wall thickness; for example, a span of
        // 10 on a 6-thick wall fails.
        if (pointByT1 != pointByT2 && pointByT1.Distance(pointByT2) < brokenWall.Thickness * 2.0)
          return false;
        // The drag must also exceed both the wall thickness and DragPastVertDist before the break
        // is made.
        if (SktMathExt.LE(dragVector.Magnitude, brokenWall.Thickness))
          return false;
        WallMovePrim wallMovePrim = (WallMovePrim) this._prim;
        if (SktMathExt.LE(dragVector.Magnitude, wallMovePrim.DragPastVertDist))
          return false;
        if (!this.FinishWallBreakOp(info, dragVector))
          return false;
      }
      if (!this.SetMoveWall(dragVector, true, false))
        return false;
      return true;
    }

    /// <summary>
    /// Clears any forced outline. If a room-break primitive exists, it finishes it and undoes a
    /// started drag. It then crops affected shapes, leaves measurement mode, clears the multi-op
    /// lists and the button-down view flag, and repaints.
    /// </summary>
    public override void Finish()
    {
      if (this._bForcedOutline)
      {
        new DisplayParams(0U, this._wc.GetView(), this._wc.Engine).view.SetDisplayFlag(128U, false);
        this._bForcedOutline = false;
      }
      Level currentLevel = this.CurrentLevel;
      if (this.pRoomBrkPrim != null)
      {
        this.pRoomBrkPrim.Finish();
        if (this.IsDragStarted())
        {
          this.SetDragStarted(false);
          this.UndoPerform();
        }
      }
      this.CropAffectedAreas();
      currentLevel.IsMsrMode = false;
      if (currentLevel.MultiOpBreakNewWallIDs != null)
        currentLevel.MultiOpBreakNewWallIDs.Clear();
      currentLevel.MultiOpWallVertexIds.Clear();
      this._wc.GetView().SetDisplayFlag(1048576U /*0x100000*/, false);
      this._wc.SendUINotification(UINotification.INVALIDATE);
    }

    /// <summary>
    /// For room breaks, a throwaway RoomBreak checks whether the vector can split the room; other
    /// moves pass, and a missing handle fails.
    /// </summary>
    public bool TryMoveVector(PointD vec)
    {
      if (this._edHandle == null)
        return false;
      SktID objId = this._edHandle.GetObjID();
      if (this.RoomBreak)
      {
        RoomBreak roomBreak = new RoomBreak(this._wc.GetDoc(), objId, this.IsMultiOp, this.IsMultiOpPrimaryOp);
        return roomBreak.TryBreak(vec);
      }
      return true;
    }

    public bool WallBreakHasOccured() => this.WallBreakNewObject != null;

    public Base GetWallBreakNewObject() => this.WallBreakNewObject;

    public EditHandle GetEditHandle() => this._edHandle;

    /// <summary>
    /// The break and handle ID are read before the handles are deleted. The new object is stored
    /// even when null, so WallBreakHasOccured reflects failure. A 3D view selects the new wall's
    /// surface nearer the cursor, while a 2D view adds the object's handles. The first resulting
    /// handle becomes the active one.
    /// </summary>
    public bool FinishWallBreakOp(UIInfo info, PointD vec)
    {
      WallBreakPrim wallBreakPrim = new WallBreakPrim();
      EHInfos ehInfos = new EHInfos();
      Break breakObj = this._edHandle.BreakObj;
      int id = this._edHandle.ID;
      this.DeleteEditHandles();
      Base newObject = wallBreakPrim.DoBreak(this.CurrentLevel, breakObj, id, vec);
      this.WallBreakNewObject = newObject;
      if (newObject == null)
        return false;
      DisplayParams dp = new DisplayParams(0U, this._wc.GetView(), this._wc.Engine);
      if (this._wc.ViewIs3D)
      {
        PointD point = this._wc.Engine.UnProject(info.PosWin, 0.0);
        if (newObject.IsA(TypeID.Wall))
        {
          Wall wall = (Wall) newObject;
          WallSurface surface1 = wall.GetSurface(0);
          WallSurface surface2 = wall.GetSurface(1);
          PlaneEq planeEquation1 = surface1.GetSurfacePolyNoCopy().CalcPlaneEquation();
          PlaneEq planeEquation2 = surface2.GetSurfacePolyNoCopy().CalcPlaneEquation();
          // The surface whose plane is closer to the unprojected cursor is chosen; on a tie
          // surface2 wins.
          newObject = !(planeEquation1.Distance(point) < planeEquation2.Distance(point)) ? (Base) surface2 : (Base) surface1;
          this._wc.SelectObj(newObject);
        }
        else
        {
          this._wc.Logger?.Log(SketchLogLevel.Warning, "Expected a wall but got something else instead.");
          return false;
        }
      }
      else
      {
        newObject.GetEditHandleInfos(dp, ehInfos);
        this._wc.AddEditHandles(ehInfos);
      }
      EHContainer editHandles = this._wc.GetEditHandles();
      if (editHandles == null || editHandles.Count <= 0)
      {
        this._wc.Logger?.Log(SketchLogLevel.Warning, "Wall break did not create an edit handle.");
        return false;
      }
      this._edHandle = editHandles[0];
      return true;
    }

    private Document InterRealDoc => ((WallMovePrim) this._prim).InterRealDoc;

    /// <summary>
    /// Multi-op edits go to the primitive's intermediate document; otherwise to the workspace
    /// document.
    /// </summary>
    private Document RealDoc => this.IsMultiOp ? this.InterRealDoc : this._wc.SktDoc;

    /// <summary>
    /// In multi-op mode the workspace level is matched by ID in the intermediate document and given
    /// the same IsMsrMode. When no match exists, it logs a warning and falls back to the workspace
    /// level.
    /// </summary>
    private Level CurrentLevel
    {
      get
      {
        Level currentLevel = this._wc.GetCurrentLevel();
        if (!this.IsMultiOp)
          return currentLevel;
        Level levelById = this.InterRealDoc.GetLevelByID(currentLevel.ID);
        if (levelById == null)
        {
          this._wc.Logger?.Log(SketchLogLevel.Warning, "Level is null");
          return currentLevel;
        }
        levelById.IsMsrMode = currentLevel.IsMsrMode;
        return levelById;
      }
    }

    /// <summary>
    /// Default overload that shows warnings on failure.
    /// </summary>
    public bool SetMoveWall(PointD vec, bool breakWall) => this.SetMoveWall(vec, breakWall, true);

    /// <summary>
    /// Builds three constraint infos and hands them to the primitive. A room break splits the room
    /// first; a wall break splits the composite wall, recording new wall IDs in measurement mode;
    /// otherwise empty constraints are used. It fails when the room break fails, the measured wall
    /// would cross a constraint, or the primitive refuses the move.
    /// </summary>
    public bool SetMoveWall(PointD vec, bool breakWall, bool showMessage)
    {
      if (this._edHandle == null)
        return false;
      SktID objId = this._edHandle.GetObjID();
      ConstraintInfo wInfo1;
      ConstraintInfo wInfo2;
      ConstraintInfo wInfo3;
      if (this.RoomBreak)
      {
        this.pRoomBrkPrim = new RoomBreak(this.RealDoc, objId, this.IsMultiOp, this.IsMultiOpPrimaryOp);
        if (!this.pRoomBrkPrim.Break(vec, this._wc.GetView()))
        {
          if (showMessage)
            this._wc.SendUINotification(UINotification.WARNING_MESSAGE, (object) RC.GetStr("WALL_TOO_CLOSE_FOR_ROOM"));
          return false;
        }
        // The middle argument passed to the primitive is the moving wall's constraint, while
        // indices 0 and 1 are the side constraints.
        this.pRoomBrkPrim.GetMoveWallCInfo(out wInfo3);
        this.pRoomBrkPrim.GetConstraintInfo(0, out wInfo1);
        this.pRoomBrkPrim.GetConstraintInfo(1, out wInfo2);
      }
      else
      {
        if (breakWall)
        {
          WallBreakPrim wallBreakPrim = new WallBreakPrim();
          Level currentLevel = this.CurrentLevel;
          wallBreakPrim.DoBreakNormal(currentLevel, this._edHandle.CompWall, vec, out wInfo1, out wInfo3, out wInfo2, this.RealDoc);
          // In measurement mode the first new wall goes to the primitive, and all new IDs are
          // added to the level list, which is created if missing.
          if (currentLevel.IsMsrMode)
          {
            Walls newWalls = wallBreakPrim.GetNewWalls();
            if (newWalls.Count > 0)
              ((WallMovePrim) this._prim).SetNewWall(newWalls[0]);
            SktIDs sktIdList = new SktIDs();
            foreach (Wall wall in newWalls)
              sktIdList.Add(wall.ID);
            if (currentLevel.MultiOpBreakNewWallIDs == null)
              currentLevel.MultiOpBreakNewWallIDs = new SktIDs();
            currentLevel.MultiOpBreakNewWallIDs.AddRange((IEnumerable<SktID>) sktIdList);
          }
        }
        else
        {
          wInfo1 = new ConstraintInfo();
          wInfo2 = new ConstraintInfo();
          wInfo3 = new ConstraintInfo();
        }
      }
      bool mobileOnMobile = this.IsMovableOnMobile(in wInfo1, in wInfo2);
      if (mobileOnMobile && !((WallMovePrim) this._prim).SetMoveWall(this._edHandle.GetObjID(), this._edHandle.CompWall, ref wInfo1, ref wInfo3, ref wInfo2, vec))
      {
        if (showMessage)
          this._wc.SendUINotification(UINotification.WARNING_MESSAGE, (object) RC.GetStr("WALL_NOT_MOVABLE"));
        mobileOnMobile = false;
      }
      return mobileOnMobile;
    }

    /// <summary>
    /// Applies only in measurement mode after at least one update loop. If the measured wall's temp
    /// centre line crosses either constraint segment, other than one it equals or reverses, the
    /// primitive is marked as at its maximum and false is returned. Otherwise it returns true.
    /// </summary>
    public bool IsMovableOnMobile(in ConstraintInfo cInfo0, in ConstraintInfo cInfo1)
    {
      if (this.CurrentLevel.IsMsrMode && ((WallMovePrim) this._prim).UpdateMsrLoops > 0 && ((Measurement) this._editedMsr).GetObj() is Wall msrWall)
      {
        Wall tempLevelWall = ((WallMovePrim) this._prim).GetMsrWallOnTempLevel(msrWall.ID);
        if (tempLevelWall != null)
        {
          LineSeg centerLine = ((WallBase) tempLevelWall).GetCenterLine();
          if (centerLine != null)
          {
            LineSeg s1 = new LineSeg(cInfo0.Pt0, cInfo0.Pt1);
            LineSeg s2 = new LineSeg(cInfo1.Pt0, cInfo1.Pt1);
            if (!centerLine.IsEqualOrOpposite(s1) && centerLine.IntersectsXY(s1) || !centerLine.IsEqualOrOpposite(s2) && centerLine.IntersectsXY(s2))
            {
              ((WallMovePrim) this._prim).ReachMaxMsrment = true;
              return false;
            }
          }
        }
      }
      return true;
    }

    /// <summary>
    /// A handle without a composite wall or with one segment uses the base selection under
    /// suspended refresh. For multi-segment walls, selections belonging to other composite walls
    /// are removed.
    /// </summary>
    public override void UpdateSelection(EditHandle handle)
    {
      if (handle.CompWall == null || handle.CompWall.WallCount <= 1)
      {
        this._wc.SetClientRefresh(false);
        base.UpdateSelection(handle);
        this._wc.SetClientRefresh();
      }
      else
      {
        CompositeWall compWall = handle.CompWall;
        EHContainer editHandles = this._wc.GetEditHandles();
        for (int index = 0; index < editHandles.Count; ++index)
        {
          EditHandle listHandle = editHandles[index];
          if (listHandle.CompWall != compWall)
          {
            this._wc.RemoveSelection(listHandle.ObjPtr);
            // After each removal the scan restarts from the first handle, so it ends only after a
            // full pass with no foreign handle.
            index = -1;
          }
        }
      }
    }

    /// <summary>
    /// Escape first clears the forced outline, the handles and the level state, even when info is
    /// null; Shift is then handled before the base class.
    /// </summary>
    public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
    {
      if (msg == MESSAGE_ID.SKE_ESCAPE)
      {
        if (this._bForcedOutline)
        {
          new DisplayParams(0U, this._wc.GetView(), this._wc.Engine).view.SetDisplayFlag(128U, false);
          this._bForcedOutline = false;
        }
        this._wc.ResetEditHandles();
        this.CleanUpLevelOnRButtonDownOrEscape();
      }
      if (info == null)
        return EDIT_OP_RET.OPR_NOT_HANDLED;
      return this.HandleShiftKey(info, false, msg) ? EDIT_OP_RET.OPR_SUCCESS : base.HandleSpecialKeyDownMessages(info, msg);
    }

    public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
    {
      if (info == null)
        return EDIT_OP_RET.OPR_NOT_HANDLED;
      return this.HandleShiftKey(info, true, msg) ? EDIT_OP_RET.OPR_SUCCESS : base.HandleSpecialKeyUpMessages(info, msg);
    }

    /// <summary>
    /// The setter also pushes the flag into the primitive and, once it exists, the room-break
    /// primitive.
    /// </summary>
    public bool IsMultiOp
    {
      get => this._isMultiOp;
      set
      {
        this._isMultiOp = value;
        ((WallMovePrim) this._prim).IsMultiOp = value;
        if (this.pRoomBrkPrim == null)
          return;
        this.pRoomBrkPrim.IsMultiOp = value;
      }
    }

    /// <summary>
    /// Propagated the same way as IsMultiOp.
    /// </summary>
    public bool IsMultiOpPrimaryOp
    {
      get => this._isMultiOpPrimaryOp;
      set
      {
        this._isMultiOpPrimaryOp = value;
        ((WallMovePrim) this._prim).IsMultiOpPrimaryOp = value;
        if (this.pRoomBrkPrim == null)
          return;
        this.pRoomBrkPrim.IsMultiOpPrimaryOp = value;
      }
    }

    public bool MsrChanged => this._valueChanged;

    /// <summary>
    /// Before the first move it synthesizes a start point: trial input is offset by the value
    /// difference and sets IncreaseMsr, while a final update uses the primitive's current point. A
    /// trial update stores the value, capped at the maximum, and marks the drag started. For a
    /// single op it also refreshes measurements, zoom and edit handles on the temp wall. A final
    /// update goes straight to the base class.
    /// </summary>
    public override EDIT_OP_RET UpdateMeasurement(double newValue, LockOptions lockOption, bool trial)
    {
      if (this.firstMove)
      {
        UIInfo info;
        if (trial)
        {
          PointD startPtForMsrMove = this.GetStartPtForMsrMove(newValue, this._curValue);
          info = new UIInfo() { PosWin = startPtForMsrMove };
          if (this._editedMsr != null)
          {
            double currentMsrValue = ((Measurement) this._editedMsr).GetValue(false);
            ((WallMovePrim) this._prim).IncreaseMsr = newValue > currentMsrValue;
          }
        }
        else
          info = new UIInfo() { PosWin = ((WallMovePrim) this._prim).CurrentPoint };
        // If the synthetic first move is rejected, the update is accepted but does nothing.
        if (!this.DoFirstMove(info, PT_USE_TYPE.PT_LITERAL))
          return EDIT_OP_RET.OPR_SUCCESS;
        this.firstMove = false;
      }
      if (trial)
      {
        this._valueChanged = true;
        EDIT_OP_RET editOpRet = base.UpdateMeasurement(newValue, lockOption, trial);
        WallMovePrim wallMovePrim = (WallMovePrim) this._prim;
        if (!wallMovePrim.ReachMaxMsrment)
          this._curValue = newValue;
        else
          this._curValue = wallMovePrim.MaxMsrmentVal;
        ((WallMovePrim) this._prim).UpdateMsrLoops = 0;
        this.SetDragStarted(true);
        if (!this.IsMultiOp)
        {
          this.GetMeasurements(true);
          PointD AdjoiningWallVect = PointD.Origin;
          if (this._editedMsr != null && ((Measurement) this._editedMsr).GetObj() is Wall msrWall)
            AdjoiningWallVect = msrWall.GetVector();
          Wall tempMoveWall = this._prim.GetTempMoveWall();
          if (tempMoveWall == null)
          {
            this._wc.Logger?.Log(SketchLogLevel.Error, "Unable to get temp move wall");
            return EDIT_OP_RET.OPR_ERROR;
          }
          this.ZoomToTempWalls();
          this.UpdateNewEditHandles(tempMoveWall, EditHandleMsrMode.EDIT_MSR, default(SktID), AdjoiningWallVect);
        }
        return editOpRet;
      }
      return base.UpdateMeasurement(newValue, lockOption, false);
    }

    /// <summary>
    /// A zero start defaults lazily to the handle's hot spot.
    /// </summary>
    public PointD GetStartPt()
    {
      if (this._ptStart.IsZero() && this._edHandle != null)
        this._ptStart = this._edHandle.HotSpot;
      return this._ptStart;
    }

    /// <summary>
    /// Offsets the start by (newValue - curValue) along the measured wall's baseline direction,
    /// which is reversed for orientation -1. For example, baseline (0,0)-(10,0), orientation -1,
    /// new 100, cur 104 gives (-1,0) * -4 = (4,0). Without an edited measurement it returns the
    /// origin.
    /// </summary>
    public PointD GetStartPtForMsrMove(double newValue, double curValue)
    {
      if (this._editedMsr == null)
        return PointD.Origin;
      PointD origin = PointD.Origin;
      if (((Measurement) this._editedMsr).GetObj() is Wall msrWall)
      {
        PointD p1 = msrWall.GetBaseLineEndPoint(0);
        PointD p2 = msrWall.GetBaseLineEndPoint(1);
        PointD baseLineDir = PointD.NormalizedVector(p1, p2);
        if (this._editedMsr.GetOrientation() == -1)
          baseLineDir = -baseLineDir;
        PointD vector = baseLineDir * (newValue - curValue);
        origin += vector;
      }
      return this.GetStartPt() + origin;
    }

    /// <summary>
    /// Undo is skipped when a room-break primitive exists; in that case Finish undoes a started
    /// drag.
    /// </summary>
    public override void CurrentEditOpCancelMeasurement()
    {
      if (this.pRoomBrkPrim == null)
        this._wc.Undo();
      this._wc.SendSketchMessage(MESSAGE_ID.COMMAND_DONE);
      this._wc.ResetEditHandles();
      this._wc.SendUINotification(UINotification.INVALIDATE);
    }

    /// <summary>
    /// Clears the list, then uses combined measurements when the temp wall still shares an original
    /// endpoint, the value grew past the original and a newly connected wall exists. For example,
    /// original 120, current 130 and unchanged V0 take the combined path. Otherwise the primitive's
    /// measurements for the wall are used and optionally sent.
    /// </summary>
    private void GetMeasurements(bool sendNotification)
    {
      if (this._editedMsr == null || !(((Measurement) this._editedMsr).GetObj() is Wall msrWall))
        return;
      Wall tempLevelWall = ((WallMovePrim) this._prim).GetMsrWallOnTempLevel(msrWall.ID);
      if (tempLevelWall == null)
        return;
      SktID v0 = tempLevelWall.V0;
      SktID v1 = tempLevelWall.V1;
      bool usedCombined = false;
      this._measurements.Clear();
      if ((v0 == this._origMsrWallVert0 || v1 == this._origMsrWallVert1) && (double) this._curValue > ((WallMovePrim) this._prim).MultiOpOrigMsr && ((WallMovePrim) this._prim).GetNewConnectedWall(this.CurrentLevel, tempLevelWall) is Wall newWall)
        usedCombined = this.GetCombinedMeasrements(tempLevelWall, newWall, sendNotification);
      if (usedCombined)
        return;
      ((WallMovePrim) this._prim).GetMeasurements(false, false, tempLevelWall.ID);
      Measurements measurementsList = this._prim.GetMeasurementsList();
      if (!sendNotification)
        return;
      this.SendTwoSurfaceMsrsNotification(measurementsList);
    }

    /// <summary>
    /// Builds left and right measurements for both walls, then spans from the measured wall's
    /// endpoint farther from the new wall to the new wall's endpoint farther from Pt1. The two
    /// values are sent as a list, left first.
    /// </summary>
    private bool GetCombinedMeasrements(Wall msrWall, Wall newWall, bool sendNotification)
    {
      if (msrWall == null || newWall == null)
        return false;
      LinearMeasurement msrWallLeftMsr = new LinearMeasurement((IMeasurable) msrWall, MSR_TYPE.MEASUREMENT_LEFT_WALL_TO_WALL, msrWall.Document);
      LinearMeasurement msrWallRightMsr = new LinearMeasurement((IMeasurable) msrWall, MSR_TYPE.MEASUREMENT_RIGHT_WALL_TO_WALL, msrWall.Document);
      LinearMeasurement newWallLeftMsr = new LinearMeasurement((IMeasurable) newWall, MSR_TYPE.MEASUREMENT_LEFT_WALL_TO_WALL, newWall.Document);
      LinearMeasurement newWallRightMsr = new LinearMeasurement((IMeasurable) newWall, MSR_TYPE.MEASUREMENT_RIGHT_WALL_TO_WALL, newWall.Document);
      msrWall.GetLinearMeasurement(msrWallLeftMsr, out PointD Pt1, out PointD Pt2);
      msrWall.GetLinearMeasurement(msrWallRightMsr, out PointD Pt1_2, out PointD Pt2_2);
      newWall.GetLinearMeasurement(newWallLeftMsr, out PointD Pt3_1, out PointD Pt4_1);
      newWall.GetLinearMeasurement(newWallRightMsr, out PointD Pt3_2, out PointD Pt4_2);
      LineSeg lineSeg = new LineSeg(Pt1, Pt2);
      PointD point1;
      PointD point2;
      PointD point3;
      PointD point4;
      // If the new wall's left start lies on the measured wall's left line, the sides match; the
      // else branch pairs the new wall's right side with the measured wall's left. For example,
      // left line (0,0)-(100,0) and new left (100,0)-(140,0) give point1 (0,0), point2 (140,0) and
      // value 140.
      if (lineSeg.DistanceXY(Pt3_1).EQ0())
      {
        double distPt1Pt3_1 = Pt1.Distance2D(Pt3_1);
        double distPt2Pt3_1 = Pt2.Distance2D(Pt3_1);
        point1 = distPt1Pt3_1 > distPt2Pt3_1 ? Pt1 : Pt2;
        point3 = distPt1Pt3_1 > distPt2Pt3_1 ? Pt1_2 : Pt2_2;
        double distPt1Pt4_1 = Pt1.Distance2D(Pt4_1);
        point2 = distPt1Pt3_1 > distPt1Pt4_1 ? Pt3_1 : Pt4_1;
        point4 = distPt1Pt3_1 > distPt1Pt4_1 ? Pt3_2 : Pt4_2;
      }
      else
      {
        double distPt1Pt3_2 = Pt1.Distance2D(Pt3_2);
        double distPt2Pt3_2 = Pt2.Distance2D(Pt3_2);
        PointD point5 = distPt1Pt3_2 > distPt2Pt3_2 ? Pt1 : Pt2;
        PointD point6 = distPt1Pt3_2 > distPt2Pt3_2 ? Pt1_2 : Pt2_2;
        double distPt1Pt4_2 = Pt1.Distance2D(Pt4_2);
        point2 = distPt1Pt3_2 > distPt1Pt4_2 ? Pt3_2 : Pt4_2;
        point4 = distPt1Pt3_2 > distPt1Pt4_2 ? Pt3_1 : Pt4_1;
        point1 = point5;
        point3 = point6;
      }
      this._combineMsrSide0.SetNewMsrInfo(point1, point2);
      this._combineMsrSide1.SetNewMsrInfo(point3, point4);
      double valInch0 = point1.Distance2D(point2);
      double valInch1 = point3.Distance2D(point4);
      this._measurements.Clear();
      // Overlap checks are skipped and display flags are copied from the matching single-wall
      // measurements.
      this._combineMsrSide0.SkipOverlapCheck = true;
      this._combineMsrSide1.SkipOverlapCheck = true;
      uint displayFlags1 = msrWallLeftMsr.GetDisplayFlags();
      this._combineMsrSide0.SetDisplayFlags(displayFlags1);
      uint displayFlags2 = msrWallRightMsr.GetDisplayFlags();
      this._combineMsrSide1.SetDisplayFlags(displayFlags2);
      this._measurements.Add((Measurement) this._combineMsrSide0);
      this._measurements.Add((Measurement) this._combineMsrSide1);
      // The primitive's list is emptied so only the two combined measurements remain.
      this._prim.GetMeasurementsList().Clear();
      List<object> objectList = new List<object>();
      objectList.Add((object) valInch0);
      objectList.Add((object) valInch1);
      if (sendNotification)
        this._wc.SendUINotification(UINotification.SEND_TWO_SURFACE_MEASUREMENT_VALUE, (object) objectList);
      return true;
    }

    public override bool NeedsResetOnLevelChange() => true;

    public bool FirstMove
    {
      get => this.firstMove;
      set => this.firstMove = value;
    }

    /// <summary>
    /// In measurement mode the handles stay hidden until a value has been changed.
    /// </summary>
    public override void DisplayEditHandles(DisplayParams dp)
    {
      if (this._wc.GetCurrentLevel().IsMsrMode && !this.MsrChanged)
        return;
      base.DisplayEditHandles(dp);
    }

    /// <summary>
    /// Records the value as both current and original, and saves the measured wall's vertices. It
    /// builds both combined measurements with the measurement's orientation. The side matching ID
    /// 11 becomes side0 and is made editable and highlighted; any other ID selects side1.
    /// </summary>
    public override void SetEditMsr(LinearMeasurement msr)
    {
      if (msr == null)
        return;
      this._curValue = msr.GetValue(false);
      ((WallMovePrim) this._prim).MultiOpOrigMsr = this._curValue;
      if (((Measurement) msr).GetObj() is Wall msrWall)
      {
        this._origMsrWallVert0 = msrWall.V0;
        this._origMsrWallVert1 = msrWall.V1;
        this._combineMsrSide0 = new LinearMeasurement((IMeasurable) msrWall, MSR_TYPE.MEASUREMENT_LEFT_WALL_TO_WALL, msrWall.Document);
        this._combineMsrSide1 = new LinearMeasurement((IMeasurable) msrWall, MSR_TYPE.MEASUREMENT_RIGHT_WALL_TO_WALL, msrWall.Document);
        int orientation = msr.GetOrientation();
        if (((Measurement) msr).GetID() == 11U)
        {
          this._combineMsrSide0.SetEditable(true);
          ((Measurement) this._combineMsrSide0).SetHighlighted(true);
        }
        else
        {
          this._combineMsrSide1.SetEditable(true);
          ((Measurement) this._combineMsrSide1).SetHighlighted(true);
        }
        this._combineMsrSide0.SetOrientation(orientation);
        this._combineMsrSide1.SetOrientation(orientation);
      }
      base.SetEditMsr(msr);
    }

    /// <summary>
    /// A left-wall type highlights side0; every other type highlights side1.
    /// </summary>
    public override void SetCurrentEditMsr(MSR_TYPE type)
    {
      base.SetCurrentEditMsr(type);
      if (type == MSR_TYPE.MEASUREMENT_LEFT_WALL_TO_WALL)
      {
        ((Measurement) this._combineMsrSide0).SetHighlighted(true);
        ((Measurement) this._combineMsrSide1).SetHighlighted(false);
      }
      else
      {
        ((Measurement) this._combineMsrSide0).SetHighlighted(false);
        ((Measurement) this._combineMsrSide1).SetHighlighted(true);
      }
    }

    /// <summary>
    /// Replays the stored, capped value as a final update, then clears the measurements, the
    /// multi-op lists and the selections before finishing the operation.
    /// </summary>
    public override void CurrentEditOpConfirmMeasurement()
    {
      this.SetDragStarted(false);
      this.UpdateMeasurement(this._curValue, LockOptions.None, false);
      this.ClearMeasurements();
      Level currentLevel = this.CurrentLevel;
      if (currentLevel.MultiOpBreakNewWallIDs != null)
        currentLevel.MultiOpBreakNewWallIDs.Clear();
      currentLevel.MultiOpWallVertexIds.Clear();
      this._wc.ClearSelections();
      this._wc.OperationFinished();
      this._wc.SendSketchMessage(MESSAGE_ID.COMMAND_DONE);
      this._wc.ResetEditHandles();
      this._wc.SendUINotification(UINotification.INVALIDATE);
    }

    /// <summary>
    /// A non-primary multi-op member with a room break inserts the new room into level grouping
    /// before the primitive confirms on that level.
    /// </summary>
    public void ConfirmMeasurement(Level level)
    {
      if (this.pRoomBrkPrim != null && this.IsMultiOp && !this.IsMultiOpPrimaryOp)
        this.pRoomBrkPrim.InsertNewRoomIntoLevelGrouping();
      ((WallMovePrim) this._prim).ConfirmMeasurement(level.ID);
    }

    public override void UpdateHighlightedMsrID(MSR_TYPE type)
    {
      base.UpdateHighlightedMsrID(type);
      // Measurements are recomputed without notifying the UI after the highlight changes.
      this.GetMeasurements(false);
    }

    /// <summary>
    /// Saving can be omitted while no first move has happened.
    /// </summary>
    public override bool DetermineCanOmitSave()
    {
      return this.firstMove;
    }
  }
}
