/*
 * Routes workspace commands and mouse events to the active edit operation, then turns the
 * operation's result into UI notifications, undo points and tool switches. Mouse handlers call
 * AdjustUIInfo on _currEditOp before they forward the event, then read the returned EDIT_OP_RET
 * flags. OPR_NEXTOP installs GetNextOp() through ResetEditOp, OPR_DONE returns to the selection
 * tool or resets the op, and OPR_ERROR on button-up either undoes or reselects. Commands such as
 * flipping, opening-type changes and roof wireframe conversion share _currEditOp, _currSelOp and
 * _pSelections, and mostly end with ResetEditOp, RefreshSelectPrim and an INVALIDATE notification
 * so the view redraws. Every notification ends in the three-argument SendUINotification, which
 * raises UINotify when a listener is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Busi = Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        #region Implementation of IWorkspaceController

        ///<summary> Flip the current selection horizontally or vertically</summary>
        private void Flip(bool horiz)
        {
            // If a different edit op is active, it is reset before the flip installs a temporary
            // op of its own.
            if ( _currEditOp != _currSelOp )
                ResetEditOp();

            Busi.TypeID type = _pSelections.ObjectType;
            // The selection's combined ObjectType decides whether a flip is allowed. A type that
            // can't be flipped gets a warning and an early return, with no op created and nothing
            // moved.
            if (!Busi.Validate.IsFlipable(type))
            {
                SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("IMPROPER_SELECTION"));
                return;
            }

            // Wall openings take the MoveOpeningOp path, which also tracks group membership around
            // the move. Other flipable types go through MoveOp.
            if (type == TypeID.WallOpening && (_pView.Type != View.ViewType.Elevation || _pView.Type != View.ViewType.Elevation3D)) //Bug 43376 
            {
                MoveOpeningOp wallOpeningOp = new MoveOpeningOp(this, null);
                // The temporary op becomes the current edit op for the length of the flip, and the
                // ResetEditOp near the end replaces it.
                _currEditOp = wallOpeningOp;

                //Get the group numbers first before the flipping
                List<int> grpIdsBeforeFlip = new List<int>();
                // IDs are collected in selection order, so index i here lines up with the second
                // pass over the same _pSelections. Each object is cast to WallOpening, so a
                // selection that mixes in other object types would throw InvalidCastException on
                // this path.
                foreach (Busi.Selection sel in _pSelections)
                {
                    int grpId= ((Busi.WallOpening)sel.SktObject).GetGroup().GrpID;
                    grpIdsBeforeFlip.Add(grpId);
                }
                             
                if (horiz)
                    wallOpeningOp.FlipHorizontal();
                else
                    wallOpeningOp.FlipVertical();

                Busi.Document doc = GetDoc();
                // Algorithms, flooring and grouping are recomputed in this order, with grouping
                // last. This way the group IDs read next reflect the openings' new positions.
                new UpdateAlgorithmProcessor().Process(doc);  //to update wall objects left/right race based on new location
                doc.UpdateFlooring();
                new UpdateGroupingProcessor().Process(doc);

                //Get the group numbers again after the flipping
                List<int> grpIdsAfterFlip = new List<int>();
                foreach (Busi.Selection sel in _pSelections)
                {
                    int grpId = ((Busi.WallOpening)sel.SktObject).GetGroup().GrpID;
                    grpIdsAfterFlip.Add(grpId);
                }

                // The counter pairs each selection with its before and after IDs. This relies on
                // _pSelections keeping the same order and count across the flip.
                int i = 0;
                foreach (Busi.Selection sel in _pSelections)//Change the group if necessary
                {
                    // Example: an opening in group 3 that lands in group 5 after the flip gets
                    // ChangeItemsGroup(opening, 3, 5). An opening whose ID stays the same is
                    // skipped.
                    if (grpIdsBeforeFlip[i] !=grpIdsAfterFlip[i])
                    {
                        ChangeItemsGroup((Busi.WallOpening)sel.SktObject, grpIdsBeforeFlip[i], grpIdsAfterFlip[i]);
                    }
                    i++;
                }
            }
            else
            {
                // The selection op's target, measurements and edit handles are cleared before
                // MoveOp moves the objects, so nothing drawn for the pre-flip positions stays on
                // screen.
                _currSelOp.ClearTarget();
                _currSelOp.ClearMeasurements();
                _currSelOp.DeleteEditHandles();

                MoveOp moveOp = new MoveOp(this, null, null);
                _currEditOp = moveOp;

                if (horiz)
                    moveOp.FlipHorizontal();
                else
                    moveOp.FlipVertical();

                // must update staircase railing if sloped wall
                bool updateCurrentLevel = false;
                // Only staircases need their railing side recomputed. The level surfaces are
                // rebuilt once after the loop, and only if at least one staircase was found.
                foreach (Busi.Selection sel in _pSelections)
                {
                    if (sel.SktObject.IsA(TypeID.Staircase))
                    {
                        ((Busi.Staircase)sel.SktObject).SetRailingForStaircaseSide();
                        updateCurrentLevel = true;
                    }
                }

                if (updateCurrentLevel)
                    GetCurrentLevel().UpdateSurfaces(true, false);
            }

            // Shared tail for both paths: drop the temporary op, rebuild the pick data for the
            // moved objects, refresh the item list, then finish the operation.
            ResetEditOp();
            RefreshSelectPrim();

            SendUINotification(UINotification.INVALIDATE, UIUpdateFlags.ITEM_LIST);

            OperationFinished();
        }

        private static void ChangeItemsGroup(WallOpening opening, int oldGrpID, int newGrpID)
        {
            // Removes the line items that LineItemPasteInfo holds for this opening under oldGrpID.
            LineItemPasteInfo.RemoveItems(opening, oldGrpID, true);
        }

        private void ChangeWopType(uint msg)
        {
            // needUndo makes AddUndo and the redraw run at most once, and only when some opening
            // actually changes type, so a command that changes nothing leaves no undo step.
            bool needUndo = true;
            
            // Only acts while the selection op is the current op; during any other tool the
            // message is ignored.
            if (_currEditOp == _currSelOp)
            {
                foreach (Busi.Selection sel in _pSelections)
                {
                    // This is break, not continue. With a selection of [opening, wall, opening],
                    // only the first opening is considered.
                    if (sel.SktObject.SketchType != TypeID.WallOpening)
                        break;

                    Busi.WallOpening opening = (Busi.WallOpening)sel.SktObject;
                    WOPTypeID woptype;

                    // The message value picks the new type. A value not listed returns on the
                    // first opening, before any change or undo.
                    switch (msg)
                    {
                    case 60108: woptype = WOPTypeID.SKT_WOP_WINDOW; break;
                    case 60110: woptype = WOPTypeID.SKT_WOP_DOOR; break;
                    case 60109: woptype = WOPTypeID.SKT_WOP_STANDARD; break;
                    default: return;
                    }
                    if (woptype != opening.OpeningType)
                    {
                        if (needUndo)
                        {
                            AddUndo();
                            SendUINotification(UINotification.INVALIDATE);
                            needUndo = false;
                        }
                        opening.OpeningType = woptype;
                        // Heights are reset to the new type's defaults. GoesToTopOfWall is then
                        // cleared unless the opening is rectangular and not standard. For example,
                        // a rectangular window changed to a door keeps the flag, while the same
                        // window changed to standard loses it.
                        opening.SetDefaultHeights();
                        if (opening.Shape != WOPShapeID.SKT_WSH_RECT || woptype == WOPTypeID.SKT_WOP_STANDARD)
                            opening.GoesToTopOfWall = false;
                    }
                }
            }
        }


        ///<summary>Revese the direction that we are viewing an elevation from </summary>
        private void ElevationReverse()
        {
            // The wall comes from the view's ElevationWallID. When no wall is found, nothing
            // happens. Otherwise the objects on the viewed side are moved by the wall's
            // ElevationRevTrans, and the selection is cleared because its objects have just moved.
            Busi.WallBase wall = SktDoc.GetByID<Busi.WallBase>(_pView.ElevationWallID);
            if (wall != null)
            {
                int side = _pView.ElevationWallSurface;
                wall.TransformElevationObjects(wall.ElevationRevTrans, side, true);
                ClearSelections();
            }
        }

        private void NextLevel(bool up)
        {
            Busi.Level lvl = GetCurrentLevel();
            Busi.Structure str = lvl.GetStructure();

            SktID currID = lvl.ID;
            // The structure supplies the neighbouring level. An invalid ID, meaning there is no
            // level in that direction, keeps the current level, but the levels tab is still told
            // to update.
            SktID newID = up ? str.GetLevelAbove(currID) : str.GetLevelBelow(currID);
            if (newID.IsValid())
                SetCurrentLevel((long)newID);

            SendUINotification(UINotification.UPDATE_LEVELS_TAB);
        }

        private double GetAutoScrollIncrX(UIInfo info)
        {
            // Horizontal auto-scroll step. The viewport is changed by Zoom(-edge), and the cursor
            // (with its window Y negated) is compared against the viewport's left and right
            // bounds. The overshoot becomes a step, which is scaled from view units to ViewWidth
            // pixels.
            Sketch.Sys.Rect viewPort = _pView.GetViewPort();
            PointD cursorPt = new PointD(info.PosWin.X, -info.PosWin.Y, 0);

            double viewWidthPixels = ViewWidth;
            const double edge = 31; // 31 is for a little extra "stickiness" to left/bottom/right
            double deltaX = 0.0;
            viewPort = viewPort.Zoom(-edge);

            // Example: left 100, right 900 (width 800), ViewWidth 400, cursor X 80. Then deltaX =
            // -20, and the method returns -20 * 400 / 800 = -10. A cursor inside both bounds
            // returns 0.
            if (cursorPt.X < viewPort.Left)
                deltaX = -CalcAutoScrollIncr(viewPort.Left - cursorPt.X);

            if (cursorPt.X > viewPort.Right)
                deltaX = CalcAutoScrollIncr(cursorPt.X - viewPort.Right);

            // A zero-width viewport returns 0 here rather than dividing by zero.
            if (viewPort.Width == 0)
                return 0;

            return deltaX * viewWidthPixels / viewPort.Width;
        }

        private double GetAutoScrollIncrY(UIInfo info)
        {
            Sketch.Sys.Rect viewPort = _pView.GetViewPort();
            PointD cursorPt = new PointD(info.PosWin.X, -info.PosWin.Y, 0);
            double viewHeightPixels = ViewHeight;
            const double edge = 31; // 31 is for a little extra "stickiness" to left/bottom/right
            double deltaY = 0.0;

            viewPort = viewPort.Zoom(-edge);

            // Signs here mirror the X case through the final negation. Example: top 500, cursor Y
            // 520 gives deltaY = CalcAutoScrollIncr(-20) = -20, so the result is positive. Bottom
            // 0, cursor Y -10 gives deltaY = 10, so the result is negative.
            if (cursorPt.Y > viewPort.Top)
                deltaY = CalcAutoScrollIncr(viewPort.Top - cursorPt.Y);

            if (cursorPt.Y < viewPort.Bottom)
                deltaY = -CalcAutoScrollIncr(cursorPt.Y - viewPort.Bottom);

            if (viewPort.Height == 0)
                return 0;

            return -deltaY * viewHeightPixels / viewPort.Height;
        }

        private static double CalcAutoScrollIncr(double offset)
        {
            // Since k is 1, the increment equals the offset, and Math.Min only bounds it from
            // above. For example, 100 gives 60, 25 gives 25, and -20 gives -20.
            const double k = 1.0;
            double incr = offset * k;
            return Math.Min(incr, 60);
        }


        private bool PreScroll(ScrollCommand command)
        {
            // Returns whether the caller should go on scrolling. NONE and any 3D view stop at
            // once. SCROLLEND triggers a redraw and also returns false.
            if (command == ScrollCommand.NONE || ViewIs3D)
                return false;

            if (command == ScrollCommand.SCROLLEND)
                // draw the scene w/o ghost
            {
                SendUINotification(UINotification.INVALIDATE);
                return false;
            }

            return true;
        }

        private void PostScroll(UIInfo info)
        {
            // After the view has moved, the render engine is reconfigured from it, the current op
            // can react to the view change, and then the view is redrawn.
            _pView.ConfigureRenderEngine(Engine);
            CurrentEditOpViewChanged(info);
            SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Converts the wireframe to a roof, either preserving the positions of roof faces and borders, or offsetting according to the given positionTransform
        /// </summary>
        private bool ConvertRoofWireFrame(out List<string> badVars, Transform positionTransform)
        {
            // badVars stays null unless ConvertToRoof runs, so a caller must allow for null.
            // AddUndo comes first, so the whole conversion undoes as one step.
            badVars = null;
            AddUndo();

            //MAX-17374 Roof to wireframe convert -> if this was the last operation, we were not adding faces
            if (_currEditOp.OpType == SKT_OP_ID.OP_SKY_NET)
            {
                ((SkyNetOp)_currEditOp).CreateFaces();
                _currEditOp.Finish();
            }
            // With no wireframe on the level, success stays true. The zoom, refresh and modified
            // flag below still happen.
            RoofWireFrame rwf = GetRoofWireFrame();
            bool success = true;
            if (rwf != null)
            {
                success = rwf.ConvertToRoof(out badVars, positionTransform, false);
            }
            ZoomExtents();

            RefreshSelectPrim();
            GetDoc().SetModified(true);
            ResetEditOp();

            SendUINotification(UINotification.INVALIDATE);

            return success;
        }

        private void CreateRoofWireFrameFaces()
        {
            // Faces come from the active sky-net op, or else from the level's first wireframe. An
            // undo point is added only when one of those will create faces, but the refresh and
            // modified flag are applied either way.
            if (_currEditOp.OpType == SKT_OP_ID.OP_SKY_NET)
            {
                AddUndo();
                ((SkyNetOp)_currEditOp).CreateFaces();
            }
            else
            {
                RoofWireFrame rwf = GetRoofWireFrame();
                if (rwf != null)
                {
                    AddUndo();
                    rwf.CreateFaces();
                }
            }

            RefreshSelectPrim();
            GetDoc().SetModified(true);
            ResetEditOp();

            SendUINotification(UINotification.INVALIDATE);
        }

        private RoofWireFace GetFaceByFaceID(SktFaceID id)
        {
            Level currLevel = GetCurrentLevel();
            // Face lookup is limited to exterior levels; any other level returns null without
            // searching.
            if (!currLevel.IsExteriorLevel)
                return null;
            return currLevel.GetFaceByFaceID(id);
        }

        public RoofWireFrame GetRoofWireFrame()
        {
            // Takes the first RoofWireFrame child of the current level; callers in this class test
            // the result for null.
            return GetCurrentLevel().GetFirstChildOfType<RoofWireFrame>();
        }

        public Busi.Selections GetRoofWireFrameGroups()
        {
            // Collects the distinct RoofWireFrameGroup ancestors of the selected faces. Non-face
            // selections are ignored, and two faces in one group add that group once, through the
            // Contains check.
            Busi.Selections groups = new Busi.Selections();
            foreach(Busi.Selection sel in _pSelections)
            {
                RoofWireFace face = sel.SktObject as RoofWireFace;
                if (face != null)
                {
                    Base group = face.GetFirstParentOfType(TypeID.RoofWireFrameGroup);
                    if (group != null && !groups.Contains(group))
                        groups.Add(group);
                }
            }
            return groups;
        }


        private bool ExteriorSurfaceExists(bool failIfNotCameraView)
        {
            // Returns false when a camera view is required but not shown, or when the level isn't
            // exterior. Otherwise it returns true if at least one exterior surface exists.
            if (failIfNotCameraView && _pView.Type != View.ViewType.Camera)
                return false;
            Level currLevel = GetCurrentLevel();
            if (!currLevel.IsExteriorLevel)
                return false;
            
            return currLevel.GetAllExteriorSurfaces().Any();
        }

        private void HighlightNonHoverObjects(DisplayParams dp)
        {
            // Each ID in _nonHoverHighlightObjIDs is looked up on the current level, and IDs not
            // found there are skipped. The paired string is a tag, upper-cased so that "iws" and
            // "ulay" match too. Views other than plan and camera draw nothing, but they still
            // restore the flags and clear the view's highlight list.
            if (_nonHoverHighlightObjIDs.Count > 0)
            {
                Level level = GetCurrentLevel();
                uint oldFlags = dp.dispFlags;
                // Flag 32 is added to dp.dispFlags only while these objects are drawn. oldFlags
                // keeps the caller's value for restoring after the loop.
                SktMath.SetFlag(ref dp.dispFlags, 32u);
                foreach (KeyValuePair<SktID, string> pair in _nonHoverHighlightObjIDs)
                {
                    SktID id = pair.Key;
                    Base obj = level.GetByID<Base>(id);
                    if (obj != null)
                    {
                        string compareString = pair.Value.ToUpper();
                        bool isIWS = compareString.Equals("IWS");
                        bool isUnderlay = compareString.Equals("ULAY");
                        // In plan view, the object type is tested before the tag, so a tagged wire
                        // line or reference line is drawn as a line. In camera view, the tag is
                        // tested first.
                        if (dp.view.Type == View.ViewType.Plan)
                        {
                            if (obj.IsA(TypeID.RoofWireLine))
                            {
                                RoofWireLine line = (RoofWireLine)obj;
                                RoofWireFrame.DrawHighlightedLines(dp, line);
                            }
                            else if (obj.IsA(TypeID.RefLine))
                            {
                                // A reference line is highlighted as the straight segment between
                                // its first two control points.
                                RefLineGeom refLine = (obj as RefLine).GetLine();
                                PointD pt0 = refLine.GetControlPoint(0);
                                PointD pt1 = refLine.GetControlPoint(1);

                                LineSeg ls = new LineSeg(pt0, pt1);
                                RoofWireFrame.DrawHighlightedLines(dp, ls);
                            }
                            else if (isIWS)
                            {
                                // The tagged object is expected to be a RoofWireFace. The as-cast
                                // yields null for any other type.
                                RoofWireFace rwFace = obj as RoofWireFace;
                                RoofWireFrame.DrawHighlightedRoofUnderlay(dp, rwFace, RoofUnderlay.HighlightModeEnum.IWS);
                            }
                            else if (isUnderlay)
                            {
                                RoofWireFace rwFace = obj as RoofWireFace;
                                RoofWireFrame.DrawHighlightedRoofUnderlay(dp, rwFace, RoofUnderlay.HighlightModeEnum.ULAY);
                            }
                            else
                            {
                                obj.PlanDisplay(dp);
                            }
                        }
                        else if (dp.view.Type == View.ViewType.Camera)
                        {
                            if (isIWS)
                            {
                                RoofWireFace rwFace = obj as RoofWireFace;
                                RoofWireFrame.DrawHighlightedRoofUnderlay(dp, rwFace, RoofUnderlay.HighlightModeEnum.IWS);
                            }
                            else if (isUnderlay)
                            {
                                RoofWireFace rwFace = obj as RoofWireFace;
                                rwFace.CameraDisplay(dp); // Need normal rendering first so we can highlight over it
                                RoofWireFrame.DrawHighlightedRoofUnderlay(dp, rwFace, RoofUnderlay.HighlightModeEnum.ULAY);
                            }
                            else if (obj.IsA(TypeID.RoofWireLine))
                            {
                                RoofWireLine line = (RoofWireLine)obj;

                                // ForceColor is set only for this draw and put back to 0
                                // afterwards, so later normal draws use the line's own colour.
                                if (line.LineType == RoofWireLineType.SNAP_ARROW)
                                    line.ForceColor = SysCore.STDCOLOR_YELLOW;
                                else
                                    line.ForceColor = SysCore.STDCOLOR_WHITE;

                                obj.CameraDisplay(dp);
                                line.ForceColor = 0;
                            }
                            else if (obj.IsA(TypeID.RefLine))
                            {
                                RefLine refLine = obj as RefLine;
                                int color = refLine.LineColor;
                                // try/finally restores the reference line's own colour even if
                                // CameraDisplay throws.
                                try
                                {
                                    refLine.LineColor = SysCore.STDCOLOR_WHITE;
                                    refLine.CameraDisplay(dp);
                                }
                                finally
                                {
                                    refLine.LineColor = color;
                                }
                            }
                            else
                            {
                                obj.CameraDisplay(dp);
                            }
                        }
                    }
                }
                // dp belongs to the caller, so its flags are put back before the caller goes on
                // drawing with it.
                dp.dispFlags = oldFlags;
                dp.view.ClearHighlightOverSelectionObjs();
            }
        }

        private bool WireFrame2sExist()
        {
            Level currLevel = GetCurrentLevel();
            // Null-guards the level; returns true when it has any RoofWireFrame2.
            return (currLevel != null && currLevel.GetRoofWireFrame2s().Any());
        }

        private void ConvertWireframe2sToRoofs()
        {
            Level currLevel = GetCurrentLevel();
            // One undo point covers the whole batch, and IsBusy is raised around the work.
            AddUndo();

            IsBusy = true;

            // Faces of every RoofWireFrame2 are gathered into one list, so the positioning
            // transform is worked out from all of them together.
            RoofWireFaces allFaces = new RoofWireFaces();
            var rf2s = currLevel.GetRoofWireFrame2s();
            foreach (RoofWireFrame2 rf2 in rf2s)
            {
                allFaces.AddRange(rf2.GetFaces());
            }
            RoofImport.GetPositioningTransform(currLevel, null, allFaces);

            // Each wireframe is converted with a new Transform and the flag set to true. Each
            // call's badVars is discarded.
            foreach (RoofWireFrame2 rf2 in rf2s)
            {
                List<string> badVars;
                rf2.ConvertToRoof(out badVars, new Transform(), true);
            }
            
            // Each wireframe group on the level is deleted through a Busi.Copy wrapper. Grouping
            // is then reprocessed for the whole document.
            foreach (RoofWireFrameGroup rf in currLevel.GetRoofWireFrameGroups())
            {
                Busi.Copy groupCopy = new Busi.Copy(rf);
                uint badFileVersion = 0;
                groupCopy.Delete(ref badFileVersion);
            }

            new UpdateGroupingProcessor().Process(SktDoc);

            IsBusy = false;
        }

        private void HandleFaceSelectionForImageInspection(RoofWireFace face)
        {
            // Notifies only when the face exists, both image-inspection modes are on, and the
            // level lists the face's ID among its inspection objects. The notification carries the
            // FaceID.
            if (face == null || !IsModeOn(MESSAGE_ID.IMAGE_INSPECTION_MODE) || !IsModeOn(MESSAGE_ID.IMAGE_INSPECTION_MODE_ACTION_FIX_FACES) ||
                !GetCurrentLevel().ImgInspObjIdIsInObjList(face.ID))
            {
                return;
            }

            SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_FACE_SELECTED, new List<object> { face.FaceID });
        }

        private void ImageInspectionUndo(string undoTextureId, RoofWireFace undoFace, RoofWireFace selectedFaceChanged)
        {
            // Restores image-inspection UI state after an undo. It clears the selection and
            // rebuilds the level's geo-sketch map, then sets both from-undo flags before any
            // notification below is sent.
            ClearSelections();
            Level currLevel = GetCurrentLevel();
            currLevel.PopulateGeoSketchMap();
            _imgInspectFaceChangedFromUndo = true;
            _imgInspectImgChangedFromUndo = true;
            string currImgInspImgId = currLevel.ImgInspGetCurrImgTextureId();
            // A face-changed notification goes out only when a changed face is supplied. The
            // image-changed notification always goes out, with the level's current texture ID.
            if (selectedFaceChanged != null)
            {
                SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_FACE_CHANGED, new List<object> { selectedFaceChanged.FaceID });
            }

            SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_IMAGE_CHANGED, new List<object> { currImgInspImgId });

            if (undoFace != null)
            {
                bool isPrimaryImg;
                int damageDrawn, missingDrawn;
                undoFace.GetImgInspectHitCounts(out isPrimaryImg, out damageDrawn, out missingDrawn);
                double damageArea = undoFace.GetInspectionDamageArea();

                // The first value sent is the total of damage and missing hits. For example, 2
                // damage hits plus 1 missing hit send 3.
                SendUINotification(UINotification.VALBENIX_ITEMS_SET_FACE_DATA, new List<object> { damageDrawn + missingDrawn, isPrimaryImg, damageArea, undoFace });
                SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_FACE_VALBENIX_ITEMS_ACTION_UPDATE, new List<object> {
                        undoFace.FaceID,
                        undoFace.ValbenixItemsAction,
                        undoFace.GetValbenixItemsActionToolTip() });
            }

            // Annotations are reset only for a non-empty texture ID. With no undoFace, the ?.
            // passes a null transform.
            if (!string.IsNullOrEmpty(undoTextureId))
                _currEditOp.ResetImageInspectionImageAnnotations(undoTextureId, undoFace, undoFace?.GetLevel().GetImageTransformByCurrentGlobalImageId());
            RefreshSelectPrim();
        }

        #endregion Implementation of IWorkspaceController

        public void SendUINotification(UIUpdateFlags flags)
        {
            // The shorter overloads fill in FLAG_ONLY or NONE for missing values and null for
            // missing data.
            SendUINotification(UINotification.FLAG_ONLY, flags, null);
        }

        public void SendUINotification(UINotification notification)
        {
            SendUINotification(notification, UIUpdateFlags.NONE, null);
        }

        public void SendUINotification(UINotification notification, object data)
        {
            SendUINotification(notification, UIUpdateFlags.NONE, data);
        }

        public void SendUINotification(UINotification notification, UIUpdateFlags flags)
        {
            SendUINotification(notification, flags, null);
        }

        public void SendUINotification(UINotification notification, UIUpdateFlags flags, object data)
        {
            // The handler is copied to a local, so a listener removed between the null test and
            // the call can't cause a null invocation.
            WorkspaceUIEventHandler uiHandler = UINotify;
            if (uiHandler != null)
                uiHandler(this, new WorkspaceUIEventArgs(notification, flags, data));
        }

        public void StartAnimation()
        {
            // Only a Nav3dOp can animate; any other current op makes this a no-op.
            Nav3dOp cam = _currEditOp as Nav3dOp;
            cam?.ResetCamera((uint) MESSAGE_ID.SKE_ANIMATION);
        }

        public void CurrentEditOpPaint(UIInfo info)
        {
            if (_currEditOp != null)
            {
                _currEditOp.AdjustUIInfo(info);
                UiCore.EDIT_OP_RET ret = _currEditOp.Paint(info);
                // A paint error resets the edit op. Any other result leaves the op in place.
                if (ret == UiCore.EDIT_OP_RET.OPR_ERROR)
                    ResetEditOp();
            }
        }

        public void CurrentEditOpLButtonDown(UIInfo info)
        {
            CurrentEditOpLButtonDown(info, 0);
        }

        private void CurrentEditOpLButtonDown(UIInfo info, int recursionCount)
        {
            // With no current op, the selection op takes the event.
            if (_currEditOp == null)
                _currEditOp = _currSelOp;

            _currEditOp.AdjustUIInfo(info);
            UiCore.EDIT_OP_RET ret = _currEditOp.LButtonDown(info);
            // DONE with NEXTOP installs the op's successor. DONE alone sends the UI back to the
            // select tool, and from 3D navigation it also resets and selects.
            if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_DONE))
            {
                if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_NEXTOP))
                {
                    ResetEditOp(_currEditOp.GetNextOp(), 0, false);
                }
                else
                {
                    if (CurrentOpType == Busi.SKT_OP_ID.OP_NAVIGATE_3D)
                        SendUINotification(UINotification.RESET_AND_SELECT);
                    SendUINotification(UINotification.SET_TOOLBAR_SELECT);
                    SendSketchMessage(MESSAGE_ID.SKE_SELECT);
                }
                // RERUN replays the same event on the now-current op. Counts run from 0, so at
                // most six calls handle one press. The innermost call returns here without hiding
                // handles, but each outer call hides them as it unwinds.
                if (recursionCount > 4)
                    return;
                if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_RERUN))
                {
                    CurrentEditOpLButtonDown(info, recursionCount + 1);
                }
            }

            CurrentEditOpHideEditHandles(true);
        }

        protected void CurrentEditOpHideEditHandles(bool hide)
        {
            Busi.Data.IRenderSketch renderSketch = Engine as Busi.Data.IRenderSketch;

            // Acts only when the current op asks for hidden handles and the engine implements
            // IRenderSketch. Hiding also clears icons, while showing doesn't restore them.
            if ((_currEditOp?.HideEditHandlesOnLButtonDown ?? false) && renderSketch != null)
            {
                if (hide)
                {
                    renderSketch.HideEditHandles(true);
                    renderSketch.IconsClear();
                }
                else
                {
                    renderSketch.HideEditHandles(false);
                }
            }
        }

        private bool ResetSketchSelection(UIInfo info)
        {
            // Hit-tests the cursor with an empty type filter. A top candidate that is a Level
            // counts as no hit. Any other top candidate switches to the select tool and becomes
            // the only selection, and the method returns true.
            DisplayParams dp = new DisplayParams(0, _pView, Engine);
            UnProjectData unproj = new UnProjectData(false, info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL));
            TypeIDs flt = new TypeIDs();
            SelectPrim.Select(dp, ref unproj, flt);
            Base highestCandidate = SelectPrim.GetFirstCandidate();
            if (highestCandidate != null && !(highestCandidate is Level))
            {
                SendUINotification(UINotification.RESET_AND_SELECT);
                SendSketchMessage(MESSAGE_ID.SKE_SELECT);
                ClearSelections(false);
                AddSelection(highestCandidate);
                return true;
            }

            return false;
        }

        

        public void CurrentEditOpLButtonUp(UIInfo info)
        {
            CurrentEditOpHideEditHandles(false);

            // The copy keeps the event as received, before AdjustUIInfo, for the reselect calls
            // below.
            UIInfo lastInfo = new UIInfo(info);

            // CanOmitSave is read from the op active at release, before the result can switch ops.
            // It decides whether OperationFinished runs at the end.
            bool couldOmitSave = EditOp.CanOmitSave(_currEditOp);

            if (_currEditOp != null)
            {
                _currEditOp.LButtonDownFired = info.MouseDownWasFired;

                _currEditOp.AdjustUIInfo(info);

                PasteOp pasteOp = _currEditOp as PasteOp;
                // A click with a doodad paste op that wasn't a drag, over an existing object,
                // selects that object instead of pasting. The early return also skips
                // OperationFinished.
                if (pasteOp != null && pasteOp.GetPasteObjType() == TypeID.Doodad
                    && !pasteOp.WasDragged(info)
                    && ResetSketchSelection(lastInfo))
                    return;

                UiCore.EDIT_OP_RET ret = _currEditOp.LButtonUp(info);

                bool refreshSelectPrim = false;

                // Flags are tested in the order NEXTOP, DONE, ERROR. A result carrying both DONE
                // and NEXTOP therefore takes the next-op branch.
                if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_NEXTOP))
                {
                    ResetEditOp(_currEditOp.GetNextOp(), 0, false);
                    refreshSelectPrim = true;
                }

                else if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_DONE))
                {
                    // In camera and 3D elevation views the op is reset. Other views go back to the
                    // select tool.
                    if (_pView.Type == View.ViewType.Camera || _pView.Type == View.ViewType.Elevation3D)
                        ResetEditOp();
                    else
                    {
                        SendUINotification(UINotification.SET_TOOLBAR_SELECT);
                        SendSketchMessage(MESSAGE_ID.SKE_SELECT);
                    }
                }

                else if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_ERROR))
                {
                    // A failed paste tries to select whatever is under the cursor. Any other
                    // failed op is undone, then the UI returns to the select tool.
                    if (pasteOp != null)
                    {
                        ResetSketchSelection(lastInfo);
                    }
                    else
                    {
                        Undo();
                        SendUINotification(UINotification.SET_TOOLBAR_SELECT);
                        SendSketchMessage(MESSAGE_ID.SKE_SELECT);
                    }
                }

                else if (_currEditOp != _currSelOp && ret == UiCore.EDIT_OP_RET.OPR_SUCCESS)
                {
                    refreshSelectPrim = true;
                }

                // Pick data is refreshed only when the op now current is neither the selection op
                // nor the 3D navigation op.
                if (refreshSelectPrim && _currEditOp != _currSelOp && _currEditOp != _nav3DOp)
                    RefreshSelectPrim();
            }

            if (!couldOmitSave)
                OperationFinished();
        }


        public void CurrentEditOpMouseMove(UIInfo info)
        {
            // A missing op is logged as a warning, and the move is dropped.
            if (_currEditOp == null)
            {
                Logger?.Log(SketchLogLevel.Warning, "There is no _currEditOp in CurrentEditOpMouseMove");
                return;
            }

            _currEditOp.AdjustUIInfo(info);
            _currEditOp.SetPointer(info);

            // The latch stays true once any validation error has been seen, until a later move
            // finds none.
            _validationErrorChangedCursor = _validationErrorChangedCursor || (_currEditOp.GetCurrentValidationErrorType() != ValidationErrorType.None);

            UiCore.EDIT_OP_RET ret = _currEditOp.MouseMove(info);
            if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_DONE))
            {
                if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_NEXTOP))
                    ResetEditOp(_currEditOp.GetNextOp(), 0, false);
                else ResetEditOp();
            }

            // Example: a move with an error sets the latch. The next move without an error resets
            // the cursor to default and clears the latch. Otherwise the pointer is set again for
            // the op that is current now.
            if (_validationErrorChangedCursor && _currEditOp.GetCurrentValidationErrorType() == ValidationErrorType.None)
            {
                _currEditOp.ResetCursorToDefault();
                _validationErrorChangedCursor = false;
            }
            else
                _currEditOp.SetPointer(info);
        }

        /// <summary>Written from Sketch.UI's (042) sketch pad: the right button goes to the current op (the custom shape
        /// op finishes its vertices on it); an op that is done hands over as on a mouse move.</summary>
        public void CurrentEditOpRButtonDown(UIInfo info)
        {
            if (_currEditOp == null)
                return;
            _currEditOp.AdjustUIInfo(info);
            UiCore.EDIT_OP_RET ret = _currEditOp.RButtonDown(info);
            if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_DONE))
            {
                // Same hand-over as a mouse move. An error result isn't handled here.
                if (SktMath.IsFlagOn((uint)ret, (uint)UiCore.EDIT_OP_RET.OPR_NEXTOP))
                    ResetEditOp(_currEditOp.GetNextOp(), 0, false);
                else ResetEditOp();
            }
        }

        /// <summary>Written from Sketch.UI's (042) sketch pad, whose right click opens the context menu of the object under
        /// the pointer: that object (GetSketchObject), selected alone unless it is selected already (so a menu item acts on
        /// it, or on the selection it is part of); null over nothing.</summary>
        public Base SelectObjForContextMenu(UIInfo info)
        {
            Base obj = GetSketchObject(info);
            if (obj != null && !IsSelected((long)obj.ID))
                SelectObj(obj);
            return obj;
        }

        public void ResetMeasurements()
        {
            if (_currSelOp != null)
                _currSelOp.ResetMeasurements();
        }

        

        public bool LongPressSecondaryModeEvaluate(UIInfo info)
        {
            SKT_OP_ID opType = CurrentOpType;
            
            // GEOMETRY_LINE always allows the secondary mode. The select op allows it only over a
            // wall or doodad edit handle. The roof op allows it only in D-blend mode. All other
            // ops return false.
            switch (opType)
            {
            case Busi.SKT_OP_ID.GEOMETRY_LINE:
                return true;

            case Busi.SKT_OP_ID.OP_SELECT:
                // CurrentOpType can report OP_SELECT while the current op isn't a SelectOp; that
                // case returns false.
                SelectOp selectOp = _currEditOp as SelectOp;
                if (selectOp == null)
                    return false;
                EditHandle handle = selectOp.GetEditHandleFromPoint(info);
                if (handle == null || (handle.ObjType != TypeID.Wall && handle.ObjType != TypeID.Doodad))
                    return false;
                return true;

            case Busi.SKT_OP_ID.OP_ROOF:
                return IsModeOn(MESSAGE_ID.SKETCH_ROOF_MODE_D_BLEND);

            default:
                return false;
            }
        }

        /// <summary>
        /// Workspace View now changed to contain a MeasurementPicker so the workspace pictures must be recalculated.
        /// </summary>
        public void WorkspacePickerSizeUpdated(int workspaceHeight, int workspaceWidth, int pickerHeight, int pickerWidth, int toolbarHeight)
        {
            // These defaults remain when workspaceHeight is 0.
            _msrPickerWkspRatio = 0.6;
            _topBarWkspRatio = 0.25;

            //NaN from dividing by 0, or negative. 
            if (workspaceHeight != 0 )
            {
                double pad = 100.0;
                double halfHeight = (double)pickerHeight + pad;
                double topBarHeight = (double)toolbarHeight + pad;
                // Example: workspaceHeight 1000 and pickerHeight 200 give 300 / 700, about 0.43.
                // toolbarHeight 50 gives 150 / 850, about 0.18.
                _msrPickerWkspRatio = (halfHeight / ((double)workspaceHeight - halfHeight));
                _topBarWkspRatio = (topBarHeight / ((double)workspaceHeight - topBarHeight));
            }

            ZoomForMeasurementPicker();
        }

        public void ToggleEditMsrSide()
        {
            // Only MultiPurposeOp and WallMoveOp are toggled; other ops ignore the request.
            if (_currEditOp is MultiPurposeOp || _currEditOp is WallMoveOp)
            {
                _currEditOp.ToggleEditMsrSide();
            }
        }

        /// <summary>
        /// Only these four op types accept confirm and cancel; for any other op, both calls do
        /// nothing.
        /// </summary>
        private bool IsValidMsrModeOp => _currEditOp is MultiPurposeOp || _currEditOp is WallMoveOp || _currEditOp is SelectOp || _currEditOp is EditDoodadOp;

        public void CurrentEditOpConfirmMeasurement()
        {
            if (IsValidMsrModeOp)
            {
                _currEditOp.CurrentEditOpConfirmMeasurement();
            }
        }

        public void CurrentEditOpCancelMeasurement()
        {
            if (IsValidMsrModeOp)
            {
                _currEditOp.CurrentEditOpCancelMeasurement();
            }
        }


        //Used to trigger/activate the edit measurement func from the "Edit" toggle button
        public void CurrentEditOpStartEditMeasurement()
        {
            //workflow 1.) zoom(in or out) - at least one object is selected. 2.) click on "Edit" toggle button 
            if (_currEditOp is SelectOp)
            {
                // The selection is zoomed into view first, then edit-measurement mode starts on
                // the select op.
                ZoomSeletion();
                ((SelectOp)_currEditOp).StartEditMeasurement();
            }
        }
    }
}
