using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// A MoveOp object represents an operation to move some selected objects and their immediate children
    /// </summary>
    [Serializable]
    public class MoveOp : EditOp
    {
        /// <summary>
        /// Return the new center point of the selected objects after the end of the edit operation
        /// </summary>
        protected virtual PointD CenterPoint
        {
            set => _centerPoint = value;
        }

        /// <summary>
        /// Flags indicating the processing status of a move operation
        /// </summary>
        [Flags]
        protected enum MoveFlags : uint
        {
            /// <summary>
            /// The actual move operation has succeeded
            /// </summary>
            MOVE_SUCEEDED = 0x01,

            /// <summary>
            /// The Move command was started with the keyboard
            /// </summary>
            MOVE_NO_EDIT_HANDLE = 0x02,

            /// <summary>
            /// The current move has no illegal intersections
            /// </summary>
            MOVE_VALID = 0x04,
            MOVE_FLIPPING = 0x08,
            SINGLE_CLICK_ROTATE = 0x10
        }

        // Holds values from the current operation
        private uint _flags; // Internal flags for this edit operation
        private PointD _originalLocation; // Original starting point
        private PointD _centerPoint;
        private Fixup<SktID> _moveFixup; // Translation map for the temporary document used in the move operation
        private readonly Selections _originalSelections; // Selections made when the Move operation began
        private bool _rotateOnMove; // Was the R command entered while moving?
        private bool _undoAdded; // Was the Undo object added to the undo list?
        private bool _inPasteBack; // Is this move operation performing a pasteback?

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wc">The project's WorkspaceController object</param>
        /// <param name="pHandle">The object's EditHandle</param>
        /// <param name="info">Information about the UIinfo current when the Move is created</param>
        public MoveOp(IWorkspaceController wc, EditHandle pHandle, UIInfo info)
            : base(SKT_OP_ID.OP_MOVE, wc)
        {
            _flags = (uint)MoveFlags.MOVE_VALID;
            _rotateOnMove = false;
            _undoAdded = false;
            _inPasteBack = false;
            _edHandle = pHandle;
            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.MOVING;

            if (pHandle == null)
                SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE);

            _moveFixup = new Fixup<SktID>();
            _originalSelections = new Selections();
            _originalLocation = PointD.Origin;
            _centerPoint = PointD.Origin;

            if (pHandle != null)
            {
                DeriveProjectionData(out _mouseProjection, _wc, info, pHandle.HotSpot);
            }
        }

        /// <summary>
        /// Handle the LButtonDown for the Move operation
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <param name="usePtAs">Use Point to indicate what the 'Position' field should be used as.</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            View view = _wc.GetView();

            _originalLocation = info.GetCursorPos(usePtAs);
            InspectionTransform(ref _originalLocation);

            // While the keyboard owns the operation, or a paste-back is undoing it, real mouse
            // clicks are ignored so they cannot start a second drag.
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE || _inPasteBack)
                return EDIT_OP_RET.OPR_SUCCESS;

            if (!_undoAdded)
            {
                _wc.AddUndo();
                _undoAdded = true;
            }

            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);

            SetDragStarted(true);

            SktID wallID = 0;
            SktID levelID = view.LevelID;
            Level parentLevel = _wc.GetDoc().GetByID<Level>(levelID);

            if (view.Type == View.ViewType.Elevation)
                wallID = view.ElevationWallID;

            Selections selections = _wc.GetSelections();

            if (selections.ObjectType == TypeID.RoofWireFrame && parentLevel != null && parentLevel.IsWireFaceGroupMode)
                selections = _wc.GetRoofWireFrameGroups();

            // Check for selections at all.
            if (selections == null || !selections.Any())
            {
                if (_undoAdded)
                {
                    // The undo entry was pushed above before the selection check; popping it here
                    // keeps the undo list from gaining an entry that changes nothing.
                    _wc.PopUndo();//remove the undo operation so that an actual undo/redo doesn't do nothing
                    _undoAdded = false;
                }
                return EDIT_OP_RET.OPR_ERROR;
            }

            Copy cpy; // The copy primitive object

            //Make a copy of the selected objects and immediate children
            cpy = new Copy(_wc.GetDoc(), view.LevelID, selections, wallID, view);

            if (_edHandle == null)
                SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE);

            // If the operation has an edit handle
            if (SktMath.IsFlagOff(_flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE))
            {
                // If there is still an edit handle, take the cursor position again.
                if (_edHandle != null)
                    _originalLocation = info.GetCursorPos(usePtAs);

                DocumentPreferences docPrefs = _wc.GetDoc().DocPrefs;

                if (docPrefs.SnapGrid)
                    _originalLocation = _originalLocation.SnapToGrid(docPrefs.SnapGridSize);

                InspectionTransform(ref _originalLocation);
            }

            TypeID tid = _wc.GetSelections().ObjectType;

            if (tid == TypeID.StdRoof2 || tid == TypeID.RoofWireFrameGroup)
                view.CheckRoofAnnotation();

            // Copy mode hands off to a PasteOp instead of moving, but never while flipping or
            // during a single-click rotate, since those must transform the originals in place.
            if (_wc.IsCopyMode && view.Type != View.ViewType.Section && Validate.IsCopyable(tid) && SktMath.IsFlagOff(_flags, (uint)MoveFlags.MOVE_FLIPPING) && SktMath.IsFlagOff(_flags, (uint)MoveFlags.SINGLE_CLICK_ROTATE))
            {
                _wc.ClearSelections();
                cpy.DoCopy(_originalLocation);

                _nextEditOp = new PasteOp(_wc, EDIT_MODE.EM_COPY, false, true);
                ((PasteOp) _nextEditOp).SetPasteDoc(60041, 0);
                SetDefaultCursor();

                ((PasteOp) _nextEditOp).SetTempClipboard(true);
                // Marking success here stops Finish from calling PasteBack, which would otherwise
                // undo the copy just handed to the PasteOp.
                SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_SUCEEDED);

                // OPR_NEXTOP tells the controller to switch to the PasteOp stored in _nextEditOp.
                return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
            }

            //Save the selections
            _wc.CopySelections(_originalSelections);

            bool multiWallsUpdateFlag = false;

            // We're doing an actual move; clear shared-snap records, where applicable.
            foreach (Selection selection in _wc.GetSelections())
            {
                Base selObj = selection.SktObject;

                if (selObj.IsA(TypeID.Wall))
                {
                    ((WallBase)selObj).ClearSharedSnapRecordIDs();
                }
                else if (selObj.IsA(TypeID.ExteriorSurface))
                {
                    ((ExteriorSurface)selObj).ClearSharedSnapRecordIDs();
                }
                else if (selObj.IsA(TypeID.Room))
                {
                    foreach (Wall wall in ((Room)selObj).GetWalls())
                    {
                        wall.ClearSharedSnapRecordIDs();
                    }
                }
                else if (selObj.IsA(TypeID.CoveringCutSketchObject))
                {
                    if (multiWallsUpdateFlag)
                        continue;

                    Base parentObject = selObj.Parent;

                    if (parentObject == null)
                        continue;

                    multiWallsUpdateFlag = true;

                    foreach (CoveringCutSketchObject cutSketchObject in parentObject.ChildrenOfType<CoveringCutSketchObject>())
                    {
                        cutSketchObject.Invalid = false;
                    }
                }
            }

            // Move the original copy
            cpy.Move(_originalLocation);

            // Move includes the DoInterfaceUpdate method and copy doesn't do this.  Need to make sure that this 
            // is done, or we'll have issues when the UpdateWallSurfaces process runs after the paste, since
            // the _wall object will not have the proper level pointer and the process will fail.
            parentLevel.Cleanup(false); // Won't update the selections since this is what we want!!
            _wc.SetClientRefresh(false);

            // Client refresh is off while the selections are cleared so that clearing them does
            // not trigger a redraw halfway through the move.
            _wc.ClearSelections();

            _wc.SetClientRefresh(true);

            _edHandle = null;

            // Now do the paste
            _prim = new Paste(_wc.GetDoc());

            // The fixup map must be empty before loading, since the loader fills it with the
            // old-to-new ID pairs used later to fix up subgroups, geometry and the elevation wall.
            _moveFixup.Clear();

            // A null paste document returns an error while the undo entry and the moved originals
            // stay in place; Finish then restores them through PasteBack because MOVE_SUCEEDED is
            // not set.
            Document pasteDoc = DocLoader.LoadClipboard(_wc.GetDoc().Manager, 0, _moveFixup);

            if (pasteDoc == null)
                return EDIT_OP_RET.OPR_ERROR;

            DisplayParams displayParams = new DisplayParams(0, view, _wc.Engine);
            BoundingCube selectionBC = pasteDoc.GetBoundingCube(displayParams);

            // The center is taken in plan only: Hi has its Z dropped, so with Lo at (0,0,0) and Hi
            // at (10,4,8) the midpoint is computed against (10,4,0).
            _centerPoint = PointD.GetMidPoint(selectionBC.Lo, selectionBC.Hi.NoZ());

            if (SktMath.IsFlagOn(_flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE))
            {
                // With no edit handle (keyboard start, flip, rotate) there is no cursor anchor, so
                // the move is anchored at the center of the pasted objects' bounding box and later
                // deltas are measured from there.
                _originalLocation = _centerPoint;
                PasteInfo pasteInfo = pasteDoc.GetPasteInfo();

                if (pasteInfo != null)
                    pasteInfo.AnchorPoint = _centerPoint;
            }

            ((Paste) _prim).PasteDoc = pasteDoc;

            View idView = view.CloneWithNewIDs<View>(null);
            idView.MoveUnder(((Paste) _prim).PasteDoc);

            SktID containerID = pasteDoc.GetPasteInfo().ContainerID;

            // Get rid of any group/subgroup membership that shouldn't be there (NOT for elevation mode, as was in original code)
            if (idView.Type != View.ViewType.Elevation && (parentLevel = pasteDoc.GetByID<Level>(containerID)) != null)
                parentLevel.Cleanup(false); // If level is null, we don't have groups

            // Update the current mouse position to force a Paste Move when the next Mouse Move event comes around
            if (SktMath.IsFlagOff(_flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE))
                _wc.CurrentEditOpMouseMove(info);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Handle the LButtonUp for the Move operation
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <param name="usePtAs">Use Point to indicate what the 'Position' field should be used as.</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            Paste paste = (Paste) _prim;

            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE || _inPasteBack)
                return EDIT_OP_RET.OPR_SUCCESS;

            if (paste == null)
                return EDIT_OP_RET.OPR_NEXTOP;

            PointD dragEnd = info.GetCursorPos(usePtAs);
            InspectionTransform(ref dragEnd);

            SktIDs srcIDs = null;
            SktIDs dstIDs = null;
            SktIDs idList = paste.GetPasteObjIDs();
            TypeID tid = paste.GetPasteObjType();

            // For sectors, each source ID is paired with its containing group ID, and groups
            // holding hole sectors are marked dirty before the move so their patterns are rebuilt.
            if (tid == TypeID.Sector)
            {
                Document doc = paste.PasteDoc;
                srcIDs = new SktIDs(idList);
                dstIDs = new SktIDs();
                Level level = _wc.GetCurrentLevel();

                foreach (SktID ID in srcIDs)
                {
                    Sector sector = doc.GetByID<Sector>(ID);
                    SktID groupID = sector.ContainGroupID;
                    dstIDs.Add(groupID);

                    Group group = level.GetByID<Group>(groupID);

                    if (sector.Hole && group != null)
                    {
                        group.Dirty = true;
                    }
                }
            }

            Document moveDoc = _wc.GetDoc();
            Result result = paste.Move(moveDoc, dragEnd, _wc.GetView(), false, idList, srcIDs, dstIDs);

            // Move failed
            if (result.Code == ResultCodes.DuplicateRooms)
            {
                PasteBack();
            }
            else
            {
                // Fix up the subgroup's component object references
                if (_wc.GetView().Type != View.ViewType.Elevation)
                {
                    // The paste's own ID remapping is merged into _moveFixup so that subgroup
                    // references and geometry point at the newly pasted objects.
                    _moveFixup = paste.Fixup.FixupIDs(_moveFixup);

                    SubgroupFixupProcessor sgfp = new SubgroupFixupProcessor(_moveFixup);
                    sgfp.Process(moveDoc);

                    _wc.GeometryBuilder()?.Fixup(_moveFixup);
                }

                // If Copying sectors, we need to set the 'dirty' flag on the sectors
                // that go into the hole, so that their patterns get recomputed.
                if (tid == TypeID.Sector)
                {
                    bool dirty = false;
                    SktIDs ids = paste.GetPasteObjIDs();
                    // The pasted IDs still refer to the paste document; fixing them up converts
                    // them to the IDs used in the current level before the lookups below.
                    paste.Fixup.FixupIDs(ids);
                    Level level = _wc.GetCurrentLevel();

                    for (int i = 0; i < ids.Count; i++)
                    {
                        Sector sector = level.GetByID<Sector>(ids[i]);

                        if (sector != null && sector.Hole)
                        {
                            Group group = sector.GetContainGroup();

                            if (group != null)
                            {
                                group.Dirty = true;
                                dirty = true;
                            }
                        }
                    }

                    if (dirty)
                        level.UpdateSurfaces();
                }

                // Wall surfaces are rebuilt both before and after the cleanup and grouping steps,
                // for every type except sectors, wall cut sketch objects and reference lines.
                if (tid != TypeID.Sector && tid != TypeID.WALL_CUT_SKETCH_OBJECT && tid != TypeID.RefLine)
                {
                    UpdateWallSurfacesProcessor updateWallSurfacesProcessor = new UpdateWallSurfacesProcessor(true);
                    updateWallSurfacesProcessor.Process(moveDoc);
                }

                bool rotating = SktMath.IsFlagOn(_flags, (uint)MoveFlags.MOVE_FLIPPING);
                bool under = _wc.GetView().IsDisplayFlagOn(DisplayFlags.VE_UNDERSTAIRS);

                // If we were moved here after a Rotate (or Flip) or a Paste Under Stairs, move any
                // Shapes on the roof to reflect our new position
                if (rotating || under)
                {
                    SktIDs idsBeingMoved = paste.GetPasteObjIDs();
                    paste.Fixup.FixupIDs(idsBeingMoved);
                    Level level = _wc.GetCurrentLevel();

                    for (int i = 0; i < idsBeingMoved.Count; i++)
                    {
                        Base sb = level.GetByID<Base>(idsBeingMoved[i]);

                        if (sb != null)
                        {

                            // The non-short-circuit & is evaluated fully here; on bool operands
                            // the result is the same as &&.
                            if (sb.IsA(TypeID.StdRoof2) & rotating)
                            {
                                StdRoof2 stdRoof2 = (StdRoof2) sb;
                                Sectors sectors = new Sectors();
                                stdRoof2.GetFaceSectors(sectors);
                                stdRoof2.GetWallSectors(sectors);
                                SetSectorContainedRoofFace(sectors, stdRoof2.ID, true);
                                List<Shape> shapes = new List<Shape>();
                                ShapeIterator.GetFaceShapes(stdRoof2, shapes);
                                stdRoof2.GetWallShapes(shapes);
                                SetShapeContainedRoofFace(shapes, stdRoof2.ID, true);
                            }

                            if (sb.IsA(TypeID.RoofWireFrameGroup))
                            {
                                RoofWireFrameGroup rg = (RoofWireFrameGroup) sb;

                                Sectors sectors = rg.RWF2.GetFaceSectors();
                                SetSectorContainedRoofFace(sectors, rg.ID, false);
                                SetShapeContainedRoofFace(ShapeIterator.GetShapesOnFaces(rg.RWF2), rg.ID, false);
                            }
                            else if (sb.IsA(TypeID.RefLine) & under)
                            {
                                ((RefLine) sb).UnderStairs = true;
                            }
                            else if (sb.IsA(TypeID.Room) & rotating)
                            {
                                IEnumerable<Wall> walls = ((Room) sb).GetWalls();
                                SktIDs checkedWallIDs = new SktIDs();

                                // Rotated rooms may now line up with neighbouring walls; each
                                // candidate pair is merged only once, and checkedWallIDs also
                                // gains the walls the merge processor absorbs.
                                foreach (Wall wall in walls)
                                {
                                    // Look for wall pairs to join
                                    if (checkedWallIDs.Contains(wall.ID))
                                        continue;

                                    MergeInfo ptrWallInfo = new MergeInfo {candContainerID = level.ID, modWall = wall};

                                    WallMergeCandidateProcessor wmcp = new WallMergeCandidateProcessor(ptrWallInfo, null, true);
                                    ResultCodes res = wmcp.Process(level);

                                    if (res != ResultCodes.RC_OK)
                                        continue;

                                    checkedWallIDs.Add(ptrWallInfo.modWall.ID);
                                    WallMergeProcessor wmp = new WallMergeProcessor(ptrWallInfo, checkedWallIDs, null);
                                    wmp.Process(moveDoc);
                                }

                                foreach (Wall wall in ((Room) sb).GetWalls())
                                {
                                    // A wall has two surfaces, index 0 and 1; reference points on
                                    // each are turned to face along that surface's new normal.
                                    for (int surfaceIndex = 0; surfaceIndex < 2; surfaceIndex++)
                                    {
                                        WallSurface wallSurf = wall.GetSurface(surfaceIndex);
                                        PointD surfNormal = wallSurf.GetSurfaceNormal();

                                        foreach (RefPoint refPtWS in wallSurf.ChildrenOfType<RefPoint>())
                                        {
                                            refPtWS.Orientation = surfNormal;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                foreach (Sector sectorM in moveDoc.GetAllSectors())
                {
                    sectorM.ValidatePosition();
                }

                // Update the roll after pasting a covering cut
                if (tid == TypeID.CoveringCutSketchObject)
                {
                    paste.UpdateRollAfterPaste();
                }

                _wc.GetCurrentLevel().Cleanup();

                // Update algorithms and the room shape positions.
                UpdateAlgorithmProcessor updateRoomShapeProcessor = new UpdateAlgorithmProcessor();
                updateRoomShapeProcessor.Process(moveDoc);

                // Flooring depends on room shapes, so it must come after UpdateAlgorithmProcessor
                // and before grouping.
                moveDoc.UpdateFlooring();                   // The room shapes need to be correctly created first
                new UpdateGroupingProcessor().Process(moveDoc); // Update the grouping processor

                // Update all the wall surfaces that need it
                switch (tid)
                {
                    case TypeID.Sector:
                    case TypeID.WALL_CUT_SKETCH_OBJECT:
                    case TypeID.RefLine:
                        break;
                    default:
                        UpdateWallSurfacesProcessor updateWallSurfacesProcessorU = new UpdateWallSurfacesProcessor(true);
                        updateWallSurfacesProcessorU.Process(moveDoc);
                        break;
                }

                moveDoc.SetModified(true);

                // The items pad will reset the scripter
                if (_wc.IsValbenixItemsTabSelected)
                    _wc.SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);

                // Selecting the pasted IDs makes the loop below act on the moved objects, not on
                // the originals.
                SelectObjects(idList);
                UpdateLineItems();

                // Update the snap info for any surfaces that need it and pattern alignment
                foreach (Selection sel in _wc.GetSelections())
                {
                    Base selObj = sel.SktObject;

                    if (selObj.IsA(TypeID.ExteriorSurface))
                    {
                        ((ExteriorSurface) selObj).BuildSharedSnapRecordIDs();
                    }
                    else if (selObj.IsA(TypeID.Room))
                    {
                        foreach (Wall wll in ((Room) selObj).GetWalls())
                            wll.MakeThisAndAllAttachedWallsDirty();
                    }

                    CheckThresholdAndNotifyImageInspection(selObj);
                }
            }

            _wc.ReSelect();

            SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_SUCEEDED);
            SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_VALID);
            SetDragStarted(false);

            // Check the user preference for automatically fixing self-intersections
            if (_wc.IHost.HasFeature(ClientFeature.AutoFixRoomShapes))
            {
                // If a self-intersection was found, undo the move
                if (_wc.GetCurrentLevel().RoomInteriorSelfIntersectsValidate())
                {
                    _wc.Undo(false);
                    return EDIT_OP_RET.OPR_DONE;
                }
            }

            return EDIT_OP_RET.OPR_DONE;
        }

        private void SetSectorContainedRoofFace(Sectors sectors, SktID groupID, bool isRoof)
        {
            if (sectors == null)
                return;

            foreach (Sector sector in sectors)
            {
                // Only sectors that already had a face are re-resolved; the && binds tighter than
                // ||, so each side checks its own face kind.
                if (isRoof && sector.ContainRoofFace.IsValid() || !isRoof && sector.ContainWireFace.IsValid())
                {
                    // compute point
                    Polygon poly = new Polygon();
                    var level = _wc.GetCurrentLevel();
                    level.GetRoomCenterPolygon(sector.ID, null, poly);

                    SktIDs groupsIDs = new SktIDs();
                    List<SktFaceID> faceIds = new List<SktFaceID>();

                    // get the info
                    if (isRoof)
                    {
                        PtInPoly.AllPointsInRoofFace(level, poly, groupsIDs, faceIds);
                    }
                    else
                    {
                        PtInPoly.AllPointsInRoofWireFace(level, poly, groupsIDs, faceIds);
                    }

                    // A single hit is taken as the face even if it belongs to another group; with
                    // several hits only the face of groupID is kept, and with none the old face
                    // stays.
                    if (faceIds.Count == 1) // if one value is returned, there is only 1 group under this point
                    {
                        if (isRoof)
                            sector.ContainRoofFace = faceIds[0];
                        else
                            sector.ContainWireFace = faceIds[0];
                    }
                    else // else more groups with same point, have to match groupID with the faceIds returned
                    {
                        // groupsIDs and faceIds are filled in parallel, so index i in one matches
                        // index i in the other.
                        for (int i = 0; i < faceIds.Count; i++)
                        {
                            if (groupID != groupsIDs[i])
                                continue;

                            if (isRoof)
                                sector.ContainRoofFace = faceIds[i];
                            else
                                sector.ContainWireFace = faceIds[i];
                            break;
                        }
                    }
                }
            }
        }

        private void SetShapeContainedRoofFace(IEnumerable<Shape> shapes, SktID groupID, bool isRoof)
        {
            var level = _wc.GetCurrentLevel();

            foreach (Shape shape in shapes)
            {
                // Shapes not placed on any face are left alone.
                if (!shape.FaceID.IsValid()) 
                    continue;

                // compute point
                SktIDs groupsIDs = new SktIDs();
                List<SktFaceID> faceIds = new List<SktFaceID>();

                // get the info
                if (isRoof)
                {
                    PtInPoly.AllPointsInRoofFace(level, shape.Poly, groupsIDs, faceIds);
                }
                else // roof wire
                {
                    PtInPoly.AllPointsInRoofWireFace(level, shape.Poly, groupsIDs, faceIds);
                }

                if (faceIds.Count == 1) // if one value is returned, there is only 1 group under this point
                {
                    shape.FaceID = faceIds[0];
                }
                else // else more groups with same point, have to match groupID with the faceIds returned
                {
                    for (int i = 0; i < faceIds.Count; i++)
                    {
                        if (groupID != groupsIDs[i]) 
                            continue;

                        shape.FaceID = faceIds[i];
                        break;
                    }
                }                               
            }
        }

        /// <summary>
        /// Handle the MouseMove for the Move operation
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <param name="usePtAs">Use Point to indicate what the 'Position' field should be used as.</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE || _inPasteBack || !IsDragStarted())
                return EDIT_OP_RET.OPR_SUCCESS;

            // Releasing the button outside a keyboard nudge ends the operation; during
            // KB_PROCESSING the button is simulated, so the check is skipped.
            if (!info.IsLButtonDown() && KeyboardState != KEYBOARD_STATE.KB_PROCESSING)
                return EDIT_OP_RET.OPR_DONE;

            PointD dragEnd = info.GetCursorPos(usePtAs);

            if (_prim == null)
                return EDIT_OP_RET.OPR_DONE;

            Paste paste = (Paste) _prim;

            // The rotate request is consumed by one move only, so later moves do not rotate again.
            paste.SetRotateOnMove(_rotateOnMove);
            _rotateOnMove = false;

            Result result = paste.Move(_wc.GetDoc(), dragEnd, _wc.GetView(), true, null, null, null);
            // MOVE_VALID follows the latest drag result, so SetPointer shows the not-allowed
            // cursor only while the current position would create duplicate rooms.
            SktMath.AssignFlag(ref _flags, (uint)MoveFlags.MOVE_VALID, result.Code != ResultCodes.DuplicateRooms);

            // Update the display in case the result changed
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Handle a special keyboard message in the Move operation
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <param name="msg">The special key ID</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            if (_inPasteBack)
                return EDIT_OP_RET.OPR_SUCCESS;

            bool duplicate = _wc.IsCopyMode;
            bool shifted = _wc.IsShiftMode;

            // Set shift key if not null
            if (_prim != null)
                ((Paste) _prim).SetSpecialKeyStates(shifted);

            switch (msg)
            {
                case MESSAGE_ID.SKE_ARROW_LEFT:
                case MESSAGE_ID.SKE_ARROW_RIGHT:
                case MESSAGE_ID.SKE_ARROW_UP:
                case MESSAGE_ID.SKE_ARROW_DOWN:
                    if (duplicate || KeyboardState != KEYBOARD_STATE.KB_INACTIVE)
                    {
                        // The first arrow press simulates a button-down at the edit handle's hot
                        // spot; pressing while the real button is held does nothing.
                        if (_ptCurr == null)
                        {
                            if (info.IsLButtonDown()) break;

                            _ptStart = _edHandle != null ? _edHandle.HotSpot : _originalLocation;
                            UIInfo tInfo = new UIInfo(info) { PosWin = _ptStart };

                            // KB_PROCESSING lets the simulated LButtonDown run past the keyboard
                            // guard, and KB_ACTIVE afterwards makes real mouse input be ignored.
                            KeyboardState = KEYBOARD_STATE.KB_PROCESSING;
                            EDIT_OP_RET result = LButtonDown(tInfo, PT_USE_TYPE.PT_LITERAL);
                            KeyboardState = KEYBOARD_STATE.KB_ACTIVE;

                            if (result != EDIT_OP_RET.OPR_SUCCESS)
                            {
                                KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
                                return result;
                            }

                            if (SktMath.IsFlagOn(_flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE))
                                _ptStart = _originalLocation;

                            _ptCurr = _ptStart;
                        }

                        double nudgeAmount = 0.0;

                        if (_wc.GetDoc().DocPrefs.SnapGrid)
                            nudgeAmount = _wc.GetDoc().DocPrefs.SnapGridSize;

                        // With snap grid off, or a grid size of zero or less, each arrow step
                        // moves 127 units.
                        if (nudgeAmount <= 0.0)
                            nudgeAmount = 127.0;

                        SetCurPtAndKeyboardState(nudgeAmount, msg);

                        UIInfo nudgeInfo = new UIInfo(info) { PosWin = _ptCurr.Value };

                        EDIT_OP_RET nudgeResult = MouseMove(nudgeInfo, PT_USE_TYPE.PT_LITERAL);
                        // The state goes back to KB_ACTIVE after each nudge so that real mouse
                        // moves stay ignored until the key is released.
                        KeyboardState = KEYBOARD_STATE.KB_ACTIVE;

                        return nudgeResult;
                    }
                    else
                    {
                        if (!shifted)
                            return EDIT_OP_RET.OPR_SUCCESS;
                    }

                    break;
                case MESSAGE_ID.SKE_ROTATE:
                    if (duplicate == false)
                    {
                        // Rotation is not allowed in elevation views; the key is consumed without
                        // effect.
                        if (_wc.GetView().Type == View.ViewType.Elevation)
                            return EDIT_OP_RET.OPR_SUCCESS;

                        _rotateOnMove = true;

                        Paste paste = _prim as Paste;

                        // Plain R turns by the negative standard increment and Shift+R by the
                        // positive one, always about the selection center taken in LButtonDown.
                        if (paste != null)
                            paste.Rotate(Angle.ToTurnDegrees(shifted ? DimDefs.StdAngleIncr : -DimDefs.StdAngleIncr), _centerPoint);

                        if (SktMath.IsFlagOff(_flags, (uint)MoveFlags.MOVE_NO_EDIT_HANDLE))
                        {
                            MouseMove(info);
                        }

                        return EDIT_OP_RET.OPR_SUCCESS;
                    }

                    break;
                case MESSAGE_ID.RBUTTONDOWN:
                    CleanUpLevelOnRButtonDownOrEscape();
                    break;
            }

            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        /// <summary>
        /// Handle a special key release message in the Move operation
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <param name="msg">The special key ID</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
        {
            if (_inPasteBack)
                return EDIT_OP_RET.OPR_SUCCESS;

            if (_prim != null)
                ((Paste) _prim).SetSpecialKeyStates(_wc.IsShiftMode);
            else
                return EDIT_OP_RET.OPR_ERROR;

            // This range test relies on SKE_ARROW_UP through SKE_ARROW_RIGHT being consecutive values in MESSAGE_ID.
            if (msg >= MESSAGE_ID.SKE_ARROW_UP && msg <= MESSAGE_ID.SKE_ARROW_RIGHT)
            {
                if (KeyboardState != KEYBOARD_STATE.KB_INACTIVE && _ptCurr != null)
                {
                    UIInfo nInfo = new UIInfo(info) { PosWin = _ptCurr.Value };

                    // Releasing an arrow commits the nudge through a simulated button-up at the
                    // last nudged point, then gives control back to the mouse.
                    KeyboardState = KEYBOARD_STATE.KB_PROCESSING;
                    EDIT_OP_RET code = LButtonUp(nInfo, PT_USE_TYPE.PT_LITERAL);
                    KeyboardState = KEYBOARD_STATE.KB_INACTIVE;

                    return code;
                }
            }

            return base.HandleSpecialKeyUpMessages(info, msg);
        }

        /// <summary>
        /// Set the mouse pointer to the pointer being used for this operation
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            if (info.IsLButtonDown())
            {
                if (SktMath.IsFlagOn(_flags, (uint)MoveFlags.MOVE_VALID))
                    _wc.SendUINotification(UINotification.SET_CURSOR, (int)Sketch.Data.Res.RC.SketchCursors.MOVING);
                else
                {
                    _wc.SendUINotification(UINotification.SET_CURSOR, (int)Sketch.Data.Res.RC.SketchCursors.NO);
                    return EDIT_OP_RET.OPR_SUCCESS;
                }
            }

            return base.SetPointer(info);
        }

        /// <summary>
        /// Display the image behind the cursor while a move operation is in progress
        /// </summary>
        /// <param name="info">The motion info. contained in a UIInfo</param>
        /// <returns>Indicates the state of the edit operation after the call</returns>
        public override EDIT_OP_RET Paint(UIInfo info)
        {
            if (_prim != null)
            {
                // This may be a problem if we ever support changing the view during a move operation.
                View view = _wc.GetView();

                // We need to clone the view and fix up the elevation wall, since it may be one of the selections
                // being copied.
                View tempView = view.CloneUpParentChain<Document>(false).GetByID<View>(view.ID);
                SktID elWall = tempView.ElevationWallID;
                _moveFixup.FixupID(ref elWall);
                tempView.ElevationWallID = elWall;

                DisplayParams displayParams = new DisplayParams((uint)DisplayFlags.VE_SELECTED, tempView, _wc.Engine);
                ((Paste) _prim).DisplayTemp(displayParams);

                if (tempView.Type == View.ViewType.Elevation)
                    ((Paste) _prim).GetAllMeasurements(true);

                _prim.DisplayMeasurements(displayParams);
            }

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Flip all objects in the Move selection horizontally
        /// </summary>
        /// <returns>Result of finishing the move operation</returns>
        public virtual EDIT_OP_RET FlipHorizontal()
        {
            // Setting MOVE_FLIPPING first keeps the LButtonDown below from taking the copy-mode
            // path.
            SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_FLIPPING);

            UIInfo info = new UIInfo();
            // An empty UIInfo is enough here because, with no edit handle, LButtonDown anchors at
            // the selection center.
            LButtonDown(info, PT_USE_TYPE.PT_LITERAL);

            ((Paste) _prim).ReflectY(_centerPoint);

            info.PosWin = _centerPoint;
            return LButtonUp(info, PT_USE_TYPE.PT_LITERAL);
        }

        /// <summary>
        /// Flip all objects in the Move selection vertically
        /// </summary>
        /// <returns>Result of finishing the move operation</returns>
        public virtual EDIT_OP_RET FlipVertical()
        {
            SktMath.SetFlag(ref _flags, (uint)MoveFlags.MOVE_FLIPPING);

            UIInfo info = new UIInfo();
            LButtonDown(info, PT_USE_TYPE.PT_LITERAL);

            ((Paste) _prim).ReflectX(_centerPoint);

            info.PosWin = _centerPoint;
            return LButtonUp(info, PT_USE_TYPE.PT_LITERAL);
        }

        /// <summary>
        /// Finish the Move edit operation
        /// </summary>
        public override void Finish()
        {
            // When the move never finished, it is either committed at the starting point (manual
            // flooring cuts mode) or rolled back, so the originals are never left removed.
            if (SktMath.IsFlagOff(_flags, (uint)MoveFlags.MOVE_SUCEEDED))
            {
                //if in manual flooring cuts mode, then erase canvas
                if (_wc.GetDoc().ManualFlooringCutsMode)
                {
                    UIInfo info = new UIInfo(){ PosWin = _originalLocation};
                    LButtonUp(info,PT_USE_TYPE.PT_LITERAL);
                }
                else
                {
                    PasteBack();
                }
            }

            RestoreRoofAnnotation();
            // This pops the clipboard document that the Copy step made for this move.
            ClipBoard.PopDoc();

            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Returns true if the current move operation is valid for the current selections
        /// </summary>
        /// <returns>True if the current Move operation is valid</returns>
        protected virtual bool IsMoveValid()
        {
            return SktMath.IsFlagOn(_flags, (uint) MoveFlags.MOVE_VALID);
        }

        /// <summary>
        /// Set the edit handle to be made from just the selected objects
        /// </summary>
        /// <param name="handle">The project's EditHandle</param>
        public override void UpdateSelection(EditHandle handle)
        {
            SktIDs list = _wc.GetSelections().GetObjectIDs();
            DeleteEditHandlesExcept(list); // Delete the ones not in the list
        }

        /// <summary>
        /// Set a flag for this move operation to true or false as indicated by parameter
        /// </summary>
        /// <param name="flag">MOVE_NO_EDIT_HANDLE or MOVE_SUCCEEDED</param>
        /// <param name="value">Do/Do Not set the flag</param>
        protected void SetMoveFlag(MoveFlags flag, bool value)
        {
            if (value)
                SktMath.SetFlag(ref _flags, (uint)flag);
            else
                SktMath.ClearFlag(ref _flags, (uint)flag);
        }

        /// <summary>
        /// Restore the original selections and delete the pasted objects created for the
        /// Move edit operation
        /// </summary>
        protected virtual void PasteBack()
        {
            // Undo can call back into this operation, so the _inPasteBack guard stops re-entry,
            // and the input handlers ignore events while it is set.
            if (_inPasteBack) return;

            if (this is RotateOp rotateOp)
                rotateOp.ResetState();

            _inPasteBack = true; // don't reselect in the Undo operation!
            // A single undo reverses the selection clearing, the removal of the originals and the
            // copy, all recorded under the entry added in LButtonDown (RotateOp adds its entry when
            // it is made).
            if (_undoAdded || this is RotateOp)
                _wc.Undo(false); // To remove the selections, the move op and the copy
            _undoAdded = false;
            _wc.SetSelections(_originalSelections);
            _inPasteBack = false;
        }

        /// <summary>
        /// Overrides superclass method.
        /// Always returns true, since we want to revert to the idle state if move is
        /// in progress when the user changes levels.
        /// </summary>
        public override bool NeedsResetOnLevelChange()
        {
            // Changing levels during a move must reset this operation, because its paste document
            // and selections belong to the old level.
            return true;
        }
    }
}
