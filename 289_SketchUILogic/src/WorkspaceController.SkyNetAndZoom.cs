/*
 * Routes the workspace's SkyNet roof-wire messages, its copy, cut and delete handling, and its
 * zoom commands to the edit operations, the roof wire frame and the current level.
 * HandleSkyNetMessage is the entry point. It swaps in a new edit op, sets line types on the
 * current op or on selected wire lines, or starts entering or leaving SkyNet and its
 * correspondence display. Those transitions depend on LoadObliqueImage, whose completion callback
 * runs after the level's oblique image info is set, so IsBusy stays true until that callback
 * clears it. The zoom helpers all finish by telling the current edit op that the camera moved and
 * by refreshing the scroll bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using DisplayFlagsExt = Sketch.Sys.SysCore.DisplayFlagsExt;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        #region SkyNet

        /// <summary>
        /// Returns true when the message was consumed here and false when the caller should route
        /// it elsewhere. data is an untyped payload whose first entry, when present, is read as an
        /// int code.
        /// </summary>
        private bool HandleSkyNetMessage(MESSAGE_ID message, List<object> data)
        {
            // Starts as handled. Only the default branch of the main switch clears it, and the
            // SkyNet-mode block below can set it back to true.
            bool found = true;

            // These wire and orient messages are ignored outside SkyNet mode, so another handler
            // gets them. MESSAGE_AREAWIRE_RIDGE_LINE is not in this list, so it is handled in any
            // mode.
            if (message == MESSAGE_ID.MESSAGE_AREAWIRE_ADD_WIRE_LINE ||
                message == MESSAGE_ID.MESSAGE_TOGGLE_ADD_WIRE ||
                message == MESSAGE_ID.MESSAGE_TOGGLE_FLIP_WIRE ||
                message == MESSAGE_ID.MESSAGE_TOGGLE_DRAW_WIRE ||
                message == MESSAGE_ID.MESSAGE_AREAWIRE_STD_LINE ||
                message == MESSAGE_ID.MESSAGE_AREAWIRE_EAVE_LINE ||
                message == MESSAGE_ID.MESSAGE_AREAWIRE_RAKE_LINE ||
                message == MESSAGE_ID.MESSAGE_AREAWIRE_VALLEY_LINE ||
                message == MESSAGE_ID.MESSAGE_IDENTIFY_INTERIOR_AREAS ||
                message == MESSAGE_ID.MESSAGE_ROTATE_EXIT ||
                message == MESSAGE_ID.MESSAGE_ORIENT_IMAGE)
            {
                // IsModeOn is queried with the SkyNet message ID as the mode key.
                if (!IsModeOn(MESSAGE_ID.SKE_SKYNET))
                {
                    return false;
                }
            }


            // Every case below ends in break, so each message takes exactly one branch before the
            // SkyNet-mode block runs.
            switch (message)
            {
                // Enter and exit share one path, and the bool chooses the direction.
                case MESSAGE_ID.SKE_SKYNET_ENTER:
                case MESSAGE_ID.SKE_SKYNET_EXIT:
                    EnterOrExitSkyNet(message == MESSAGE_ID.SKE_SKYNET_ENTER);
                    break;



                // Entering correspondence can refuse and warn when there is no usable wire frame,
                // while exiting always goes ahead.
                case MESSAGE_ID.SKE_SKYNET_CORRESPOND_ENTER:
                case MESSAGE_ID.SKE_SKYNET_CORRESPOND_EXIT:
                    EnterOrExitSkyNetCoorespondence(message == MESSAGE_ID.SKE_SKYNET_CORRESPOND_ENTER);
                    break;

                // A payload code of 1 chooses the new conversion. A missing payload or any other
                // code runs the older conversion, and its messages are not used here.
                case MESSAGE_ID.MESSAGE_MEASURE_SELECT_CONVERT:
                    if (data != null && data.Count > 0 && (int)data[0] == 1)
                    {
                        ConvertNewRoofWireFrame();
                    }
                    else
                    {
                        List<string> convertMessages;
                        ConvertRoofWireFrame(out convertMessages, null);
                    }
                    break;

                // Same older conversion as the fallback above, with its output messages discarded.
                case MESSAGE_ID.MESSAGE_TOGGLE_DRAW_WIRE:
                    {
                        List<string> convertMessages;
                        ConvertRoofWireFrame(out convertMessages, null);
                    }
                    break;

                // The edit op is reset before faces are rebuilt, so no op keeps working on the old
                // faces.
                case MESSAGE_ID.MESSAGE_AREAWIRE_ADD_WIRE_LINE:
                case MESSAGE_ID.MESSAGE_REGENERATE_OBJECTS:
                    ResetEditOp();
                    CreateRoofWireFrameFaces();
                    break;

                // Without a payload nothing happens. Codes map 1 to Edge, 2 to HipRidge, 3 to
                // Ridge and 4 to Valley, and any other value leaves None.
                case MESSAGE_ID.MESSAGE_AREAWIRE_REDRAW_LINES:
                    if (data != null && data.Count > 0)
                    {
                        // An active segment-select op is kept so the selection survives, and any
                        // other op is replaced by a new SkyNetOp.
                        if (_currEditOp.OpType != SKT_OP_ID.OP_SEGMENT_SELECT)
                        {
                            var skynetOp = new SkyNetOp(this);
                            ResetEditOp(skynetOp);
                        }
                        var lineType = RoofWireLineType.None;

                        if ((int)data[0] == 1) lineType = RoofWireLineType.Edge;
                        if ((int)data[0] == 2) lineType = RoofWireLineType.HipRidge;
                        if ((int)data[0] == 4) lineType = RoofWireLineType.Valley;
                        if ((int)data[0] == 3) lineType = RoofWireLineType.Ridge;
                        ((SkyNetOp)_currEditOp).LineType = lineType;
                    }
                    break;

                // Only the image switch happens for every payload. The rest runs only in
                // slope-setter mode with roof import allowed.
                case MESSAGE_ID.MESSAGE_UPDATE_CORRESPONDENCE:
                    if (data != null && data.Count > 0)
                    {
                        // because this switches views, it sets the image correctly.
                        ChangeCorrespondenceImage((int)data[0]);

                        // IsModeOn is again keyed by a message ID, here the slope-setter one.
                        if (IsModeOn(MESSAGE_ID.MESSAGE_AREAWIRE_SET_ROO_PSLOPE2) &&
                            HostSettings.Debug_AllowRoofImport)
                        {
                            var roofWireFrame = GetRoofWireFrame();
                            if (roofWireFrame != null)
                            {
                                // The correspondence looked up is the one for the oblique image
                                // that was just made current.
                                var correspondence = roofWireFrame.GetCorrespondenceByImageID(CurrentObliqueImageID);
                                if (correspondence != null)
                                {
                                    // A missing projected transform gets one recalculation attempt
                                    // against the wire frame.
                                    if (correspondence.ProjectedTransform == null)
                                    {
                                        correspondence.RecalculateRz(roofWireFrame);
                                    }
                                    // If it is still missing, the user gets an info message and
                                    // the break leaves the switch, so the view is not switched.
                                    if (correspondence.ProjectedTransform == null)
                                    {
                                        SendUINotification(UINotification.INFO_MESSAGE,
                                            RS.WARNING_MSG_EXT_EDITOR_IMAGE_ENTER);
                                        break;
                                    }
                                }
                            }

                            // The view turns orthogonal before the correspondence display is
                            // configured, and the op is reset and re-activated against that new
                            // view.
                            ChangeViewType(MESSAGE_ID.MESSAGE_VIEW_ORTHOGONAL, true);
                            ConfigureCorrespondenceView();
                            ResetEditOp();
                            _currEditOp.Activate();
                            RefreshSelectPrim();
                            ClearSelections();

                            DisplayParams dispParamsRZ = new DisplayParams(0, GetView(), Engine);

                            Level level = GetCurrentLevel();
                            // Starts true and is cleared inside the callback when any StdRoof2 on
                            // the level does not auto-extend its walls. With no StdRoof2s it stays
                            // true.
                            bool dropWalls = true;

                            // This call kicks off an asynchronous task to get the image and then acts
                            // on it when done.  This asynchronous task can take several seconds so the IsBusy
                            // property is set to true to indicate a background task is running.
                            IsBusy = true;
                            // The lambda captures level and dropWalls, so its checks use the
                            // level's roofs as they are when the image info arrives, not as they
                            // were when the call was made.
                            level.SetObliqueImageInfo(dispParamsRZ, () =>
                            {
                                IsBusy = false;

                                foreach (var stdRoof2 in level.GetStdRoof2s())
                                {
                                    if (!stdRoof2.AutoExtendWalls)
                                    {
                                        dropWalls = false;
                                    }
                                }

                                // Zoom and view refresh wait for the image info, because they need
                                // the loaded oblique data.
                                ZoomExtents();
                                ViewChanged();

                                // The extend-walls prompt carries its op ID, so confirming it can
                                // start SKT_OP_EXTEND_STDROOF_WALLS.
                                if (dropWalls && HostSettings.Debug_AllowRoofImport)
                                {
                                    SendUINotification(UINotification.OK_CANCEL_MESSAGE,
                                        new List<object> { RS.EXTEND_ROOF_WALLS, SKT_OP_ID.SKT_OP_EXTEND_STDROOF_WALLS });
                                }

                                SendUINotification(UINotification.INVALIDATE);
                            });
                        }
                    }
                    break;

                // Does nothing when the level has no roof wire frame.
                case MESSAGE_ID.MESSAGE_RESET_ROOF_WIRE_FRAME:
                    {
                        var roofWireFrame = GetRoofWireFrame();
                        if (roofWireFrame != null)
                        {
                            // The undo point is taken before the correspondence is reset, so the
                            // reset can be undone.
                            AddUndo();
                            roofWireFrame.ResetCorrespondence(_pView.CurrentObliqueImageID);
                            // Rotation defaults to 0 radians when no aerial rectangle with an
                            // underlay image is found.
                            double aerialRotateRad = 0.0;
                            AnnoRectNew rectRotation = GetAerialWorkingAnnoRect();
                            if (rectRotation != null)
                                aerialRotateRad = rectRotation.UnderLayImageRotation;

                            // Recomputes the correspondence for the current image from the level's
                            // oblique heading plus the underlay rotation.
                            roofWireFrame.UpdateCorrespondence(_pView.CurrentObliqueImageID, GetCurrentLevel().ObliqueImageHeading, aerialRotateRad);
                            SendUINotification(UINotification.INVALIDATE);
                            ResetEditOp();
                        }
                    }
                    break;

                case MESSAGE_ID.MESSAGE_IDENTIFY_AREAS:
                    {
                        // Starts level slicing, which MESSAGE_RUN_ALGORITHM later applies.
                        var newOp = new LevelSliceOp(SKT_OP_ID.OP_LEVEL_SLICE, this);
                        ResetEditOp(newOp);
                    }
                    break;

                // Acts only while a level slice op is current, and otherwise does nothing but
                // still counts as handled.
                case MESSAGE_ID.MESSAGE_RUN_ALGORITHM:
                    if (SKT_OP_ID.OP_LEVEL_SLICE == _currEditOp.OpType)
                    {
                        var levelSliceOp = _currEditOp as LevelSliceOp;
                        if (levelSliceOp != null)
                        {
                            // After the slices are applied, the sketch is marked modified and the
                            // toolbars and selection primitive are refreshed.
                            levelSliceOp.ApplyLevelSlices();
                            SendSketchMessage(MESSAGE_ID.MESSAGE_SKETCH_MODIFIED);
                            SendUINotification(UIUpdateFlags.TOOLBARS);
                            RefreshSelectPrim();
                        }
                    }
                    break;


                // Each drawing message maps to one line type for the SkyNetOp. The standard line
                // and add-wire messages both clear it to None.
                case MESSAGE_ID.MESSAGE_AREAWIRE_STD_LINE:
                case MESSAGE_ID.MESSAGE_AREAWIRE_RIDGE_LINE:
                case MESSAGE_ID.MESSAGE_AREAWIRE_EAVE_LINE:
                case MESSAGE_ID.MESSAGE_AREAWIRE_RAKE_LINE:
                case MESSAGE_ID.MESSAGE_AREAWIRE_VALLEY_LINE:
                case MESSAGE_ID.MESSAGE_TOGGLE_ADD_WIRE:
                    {
                        // As with redraw, a segment-select op is kept and any other op is replaced
                        // by a fresh SkyNetOp.
                        if (_currEditOp.OpType != SKT_OP_ID.OP_SEGMENT_SELECT)
                        {
                            var skynetOp = new SkyNetOp(this);
                            ResetEditOp(skynetOp);
                        }
                        var lineType = RoofWireLineType.None;
                        switch (message)
                        {
                            case MESSAGE_ID.MESSAGE_AREAWIRE_EAVE_LINE:
                                lineType = RoofWireLineType.Edge;
                                break;

                            case MESSAGE_ID.MESSAGE_AREAWIRE_RAKE_LINE:
                                lineType = RoofWireLineType.Rake;
                                break;

                            case MESSAGE_ID.MESSAGE_AREAWIRE_VALLEY_LINE:
                                lineType = RoofWireLineType.Valley;
                                break;

                            case MESSAGE_ID.MESSAGE_AREAWIRE_RIDGE_LINE:
                                lineType = RoofWireLineType.Ridge;
                                break;

                            case MESSAGE_ID.MESSAGE_AREAWIRE_STD_LINE:
                            case MESSAGE_ID.MESSAGE_TOGGLE_ADD_WIRE:
                                lineType = RoofWireLineType.None;
                                break;
                        }
                        ((SkyNetOp)_currEditOp).LineType = lineType;
                        // Sends the chosen line type to the draw-lines toolbar so its selected
                        // button matches.
                        SendUINotification(UINotification.CHANGE_TOOLBAR_SELECT, UIUpdateFlags.DRAW_LINES_TBAR, lineType);
                    }
                    break;

                // Both messages only ask the UI for the crop segmenter and change no state here.
                case MESSAGE_ID.MESSAGE_TOGGLE_FLIP_WIRE:
                case MESSAGE_ID.MESSAGE_REFIND_BOUNDING_POLYGON:
                    SendUINotification(UINotification.SKYNET_CROP_SEGMENTER);
                    break;

                case MESSAGE_ID.MESSAGE_AREAWIRE_SELECT_LINE:
                    SendUINotification(UINotification.SKYNET_SEGMENT_SELECT);
                    break;

                // Checks whether re-finding the perimeter would discard existing work before
                // starting it.
                case MESSAGE_ID.MESSAGE_REFIND_PERIMETER:
                    {
                        var rwf = GetRoofWireFrame();
                        // The null-conditional makes this null only when there is no wire frame.
                        var rwfHasPolyContainment = rwf?.BoundingPolyContainsAllLines();
                        // A wire frame with children whose bounding polygon does not contain every
                        // line leads to an OK/Cancel prompt. An empty frame, a missing frame, or
                        // one that does contain every line starts the finder straight away.
                        if (rwf != null && rwf.HasChildren() && (!rwfHasPolyContainment.HasValue || (!rwfHasPolyContainment.Value)))
                        {
                            var objs = new List<object>();
                            objs.Add(RC.GetStr("WARNING_MSG_REFIND_PERIMETER"));
                            // The prompt carries the finder's op ID so that confirming can launch
                            // it.
                            objs.Add(SKT_OP_ID.OP_SKY_NET_PERIMETER_FINDER);

                            SendUINotification(UINotification.OK_CANCEL_MESSAGE, objs);
                        }
                        else
                        {
                            // The op is made current before Initialize runs, so initialization
                            // sees it as the active op.
                            var newOp = new SkyNetPerimeterFinderOp(this);
                            ResetEditOp(newOp);
                            newOp.Initialize();
                        }
                    }
                    break;

                case MESSAGE_ID.MESSAGE_IDENTIFY_INTERIOR_AREAS:
                case MESSAGE_ID.MESSAGE_AREAWIRE_AREA_ID:
                    {
                        // Here Initialize takes the controller, unlike the perimeter finder above.
                        var newOp = new SkyNetInteriorFinderOp(this);
                        ResetEditOp(newOp);
                        newOp.Initialize(this);
                    }
                    break;

                case MESSAGE_ID.MESSAGE_ORIENT_IMAGE:
                case MESSAGE_ID.MESSAGE_ORIENT_IMAGE_EXIT:
                    // Both orient messages install a new OrientOp, and the document is marked
                    // modified.
                    var op = new OrientOp(this);
                    ResetEditOp(op);
                    GetDoc().SetModified(true);
                    break;

                case MESSAGE_ID.MESSAGE_ROTATE_EXIT:
                case MESSAGE_ID.SKE_SKYNET_ROTATE:
                    // An active SegmentSelectOp is chained as the next op, so the rotate op can
                    // hand control back to it when it ends.
                    RotateOp rotateOp = new RotateOp(this, 4);
                    if(_currEditOp is SegmentSelectOp)
                    {
                        rotateOp.SetNextOp(_currEditOp);
                    }
                    ResetEditOp(rotateOp, 0, false);
                    // Reselection runs after the rotate op is installed so the selection is
                    // rebuilt for it.
                    ReSelect();
                    GetDoc().SetModified(true);
                    SendUINotification(UINotification .FLAG_ONLY,UIUpdateFlags.ITEM_LIST ); // for Valbenix items
                    break;

                // Retypes every selected wire line to the type named by the message, with the
                // standard message and any other value meaning None.
                case MESSAGE_ID.MESSAGE_TOGGLE_STANDARD_WIRE:
                case MESSAGE_ID.MESSAGE_TOGGLE_RIDGE_WIRE:
                case MESSAGE_ID.MESSAGE_TOGGLE_EAVE_WIRE:
                case MESSAGE_ID.MESSAGE_TOGGLE_RAKE_WIRE:
                case MESSAGE_ID.MESSAGE_TOGGLE_VALLEY_WIRE:
                    RoofWireLineType lineTypeToSet;
                    switch (message)
                    {
                        case MESSAGE_ID.MESSAGE_TOGGLE_RIDGE_WIRE:
                            lineTypeToSet = RoofWireLineType.Ridge;
                            break;
                        case MESSAGE_ID.MESSAGE_TOGGLE_EAVE_WIRE:
                            lineTypeToSet = RoofWireLineType.Edge;
                            break;
                        case MESSAGE_ID.MESSAGE_TOGGLE_RAKE_WIRE:
                            lineTypeToSet = RoofWireLineType.Rake;
                            break;
                        case MESSAGE_ID.MESSAGE_TOGGLE_VALLEY_WIRE:
                            lineTypeToSet = RoofWireLineType.Valley;
                            break;
                        case MESSAGE_ID.MESSAGE_TOGGLE_STANDARD_WIRE:
                        default:
                            lineTypeToSet = RoofWireLineType.None;
                            break;
                    }

                    // Undo is added before any line changes, so the whole retype is undone as one
                    // step.
                    Base[] selectedObjects = GetSelectedObjs();

                    // Start undo operation
                    AddUndo();
                    for (var i = 0; i < selectedObjects.Length; i++)
                    {
                        // Selected objects that are not RoofWireLines are skipped.
                        var rwl = selectedObjects[i] as RoofWireLine;
                        if (rwl != null)
                        {
                            rwl.LineType = lineTypeToSet;
                        }
                    }

                    // Ensure all line types are known
                    if (selectedObjects.Length > 0 && selectedObjects[0] != null)
                    {
                        // Unknown line types are updated only on the frame that parents the first
                        // selection, and only when that selection is a wire line under a
                        // RoofWireFrame.
                        if (selectedObjects[0].IsA(TypeID.RoofWireLine) &&
                            selectedObjects[0].Parent.IsA(TypeID.RoofWireFrame))
                        {
                            ((RoofWireFrame)selectedObjects[0].Parent).UpdateUnknownLineTypes();
                        }
                    }

                    SendUINotification(UINotification.INVALIDATE);
                    break;

                // Unknown messages are reported as unhandled unless the SkyNet-mode block below
                // handles them.
                default:
                    found = false;
                    break;
            }

            // These two messages are handled only in SkyNet sketch mode. They fall to the default
            // branch above, so this block is what sets found back to true.
            if (SkMode == SketchMode.SKETCH_MODE_SKYNET)
            {
                switch (message)
                {
                    // The payload's first entry, when present, sets the wire area ID. The op is
                    // reset and the selection primitive refreshed whether or not a payload came.
                    case MESSAGE_ID.MESSAGE_UPDATE_ROOF_IDS:
                        if (data != null && data.Count > 0)
                        {
                            this.WireAreaID = (int)data[0];
                        }
                        ResetEditOp();
                        RefreshSelectPrim();
                        SendUINotification(UINotification.INVALIDATE);
                        found = true;
                        break;

                    case MESSAGE_ID.MESSAGE_DELETE_ROOF_IDS:
                        //Remove current Op if it is different
                        if (_currEditOp.OpType != SKT_OP_ID.OP_SEGMENT_SELECT)
                        {
                            var skynetOp = new SkyNetOp(this);
                            ResetEditOp(skynetOp);
                        }
                        // Counts as handled whether or not the op was replaced.
                        found = true;
                        break;
                }
            }

            return found;
        }

        /// <summary>
        /// Used for both entering and leaving SkyNet. Correspondence, the exterior slope view, the
        /// exterior-areas flag and the report icon are all turned off first, so neither direction
        /// leaves them on.
        /// </summary>
        private void EnterOrExitSkyNet(bool enter)
        {
            // Exit Correspondence if we are currently in it...
            if (_pView.IsExtDisplayFlagOn((uint)DisplayFlagsExt.Correspondence))
            {
                EnterOrExitSkyNetCoorespondence(false);
            }

            if (IsModeOn(MESSAGE_ID.MESSAGE_AREAWIRE_SET_ROO_PSLOPE2))
            {
                EnterOrExitSkyNetExterior(false);
            }

            if (_pView.IsExtDisplayFlagOn((uint)DisplayFlagsExt.DisplaySkyNetExteriorAreas))
            {
                SetSkyNetFlag(DisplayFlagsExt.DisplaySkyNetExteriorAreas, false);
            }

            if (_pView.IsDisplayFlagOn(Sketch.Busi.View.DisplayFlags.ValbenixReportIcon))
            {
                _pView.SetDisplayFlag(Sketch.Busi.View.DisplayFlags.ValbenixReportIcon, false);
            }

            // Undo history is cleared on both entry and exit, so undo cannot step across the mode
            // change.
            ClearUndo();

            SetSkyNetFlag(DisplayFlagsExt.SkyNet, enter);
            ResetEditOp();
            RefreshSelectPrim();

            // The selection is kept while the items tab is showing and cleared otherwise.
            if (!IsValbenixItemsTabSelected)
            {
                ClearSelections();
            }
            
            this.SendUINotification(UINotification.UPDATE_TIP_BOX);

            // The document is marked modified before the UI is told about the mode change and
            // redrawn.
            GetDoc().SetModified(true);
            this.SendUINotification(UINotification.ENTER_EXIT_SKYNET, enter);
            this.SendUINotification(UINotification.INVALIDATE);
        }
        /// <summary>
        /// Sets the view, just switched to the orthogonal correspondence view, to show the
        /// correspondence display. Written from its callers (the correspondence update above and
        /// the recorder); no version holds its body.
        /// </summary>
        public void ConfigureCorrespondenceView()
        {
            SetSkyNetFlag(DisplayFlagsExt.Correspondence, true);
        }

        /// <summary>
        /// Entering needs a roof wire frame with no missing faces. Otherwise it warns with the
        /// slope-setter message and returns before touching any flag.
        /// </summary>
        private void EnterOrExitSkyNetCoorespondence(bool enter)
        {
            var rwf = GetRoofWireFrame();
            if (enter && rwf == null)
            {
                SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("WARNING_MSG_SLOPE_SETTER_ENTER"));
                return;
            }
            else if (enter && rwf.HasMissingFaces())
            {
                SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("WARNING_MSG_SLOPE_SETTER_ENTER"));
                return;
            }

            // The display flag follows the direction whether or not an oblique image is loaded
            // below.
            SetSkyNetFlag(DisplayFlagsExt.Correspondence, enter);

            // An ID of -1 is treated as no current oblique image, and in that case, as on exit,
            // the level's oblique cache is cleared instead.
            if (this._pView.CurrentObliqueImageID != -1 && enter)
            {
                double aerialRotateRad = 0.0;

                // The underlay rotation is read now, before the asynchronous load, and captured by
                // the callback.
                AnnoRectNew rectRotation = GetAerialWorkingAnnoRect();
                if (rectRotation != null)
                    aerialRotateRad = rectRotation.UnderLayImageRotation;

                // IsBusy is cleared only inside the completion callback, after the correspondence
                // has been updated.
                this.IsBusy = true;

                LoadObliqueImage(true, () =>
                {
                    rwf.UpdateCorrespondence(_pView.CurrentObliqueImageID, GetCurrentLevel().ObliqueImageHeading,
                        aerialRotateRad);
                    this.IsBusy = false;
                });
            }
            else
            {
                GetCurrentLevel().ClearObliqueImageCache();
            }

            // The op reset, selection refresh and UI flags run at once, without waiting for the
            // image load.
            ResetEditOp();
            RefreshSelectPrim();
            ClearSelections();

            SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.CORRESPOND);
            this.SendUINotification(UINotification.INVALIDATE);
        }

        // This is an async function and takes a callback to be called when the oblique image info has been set.
        private void LoadObliqueImage(bool zoomExtents, Action onComplete)
        {
            // A display-params index of 0 is used here, as everywhere in this file.
            var dispParams = new DisplayParams(0, GetView(), Engine);
            // onComplete is invoked directly as the last step of the callback, so callers must
            // pass a non-null action.
            GetCurrentLevel().SetObliqueImageInfo(dispParams, () =>
            {
                // Correspondence entry zooms to extents after the load, and the exterior path does
                // not.
                if (zoomExtents)
                {
                    ZoomExtents();
                }
                GetDoc().SetModified(true);
                SendUINotification(UINotification.INVALIDATE);
                onComplete();
            });
        }

        /// <summary>
        /// Mirrors the correspondence entry path without a face check. busyCalled records whether
        /// the asynchronous load started, which decides whether the cache is cleared.
        /// </summary>
        private void EnterOrExitSkyNetExterior(bool enter)
        {
            bool busyCalled = false;

            if (this._pView.CurrentObliqueImageID != -1 && enter)
            {
                double aerialRotateRad = 0.0;

                AnnoRectNew rectRotation = GetAerialWorkingAnnoRect();
                if (rectRotation != null)
                    aerialRotateRad = rectRotation.UnderLayImageRotation;

                // Without a wire frame nothing is loaded, so the cache clear below runs even on
                // entry.
                var rwf = GetRoofWireFrame();
                if (rwf != null)
                {
                    this.IsBusy = true;
                    busyCalled = true;
                    LoadObliqueImage(false, () =>
                    {
                        rwf.UpdateCorrespondence(_pView.CurrentObliqueImageID, GetCurrentLevel().ObliqueImageHeading,
                            aerialRotateRad);
                        this.IsBusy = false;
                    });
                }

            }

            // The cache is cleared on exit, with no current image, or with no wire frame.
            if (!busyCalled )
            {
                GetCurrentLevel().ClearObliqueImageCache();
            }

            ResetEditOp();
            RefreshSelectPrim();

            // As in EnterOrExitSkyNet, the selection is kept when the items tab is selected.
            if (!IsValbenixItemsTabSelected)
            {
                ClearSelections();
            }

            SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.CORRESPOND);
            this.SendUINotification(UINotification.INVALIDATE);
        }

        #endregion SkyNet

        /// <summary>
        /// Handles copy and cut, and treats any other message as delete. The workspace then always
        /// returns to the selection op, or to the 3D navigation op in camera view.
        /// </summary>
        public void HandleCopyCutOrDelete(MESSAGE_ID message)
        {
            // The copy op is created before the edit op is reset, so it exists before the
            // selection op is changed.
            var copyOp = new CopyOp(this);
            // Any other op is reset away. When selection is already current, it is only made
            // non-current so the copy op can act on its selection.
            if (_currEditOp != _currSelOp)
            {
                ResetEditOp();
            }
            else
            {
                _currSelOp.MakeCurrent(false);
            }
            if (message == MESSAGE_ID.MESSAGE_EDIT_COPY) copyOp.Copy();
            else if (message == MESSAGE_ID.MESSAGE_EDIT_CUT) copyOp.Cut();
            else
            {
                var selections = GetSelections();
                // These are worked out before deleting, because the deleted objects can no longer
                // be inspected afterwards. first is set when the first selection is a polygon
                // point, which moves the roof annotation. valbenixItem is set when any selected
                // label is an items annotation.
                bool first = false;
                bool valbenixItem = false;

                if (selections.Any())
                {
                    if (selections.First().SktObject.IsA(TypeID.LevelVertex))
                        first = true;

                    foreach (var sel in selections)
                    {
                        if (sel.SktObject.IsA(TypeID.Lbl) && ((Lbl)sel.SktObject).IsValbenixItemsAnnotation)
                        {
                            valbenixItem = true;
                            break;
                        }
                    }
                }

                // Delete runs only after both flags have been worked out from the selection.
                copyOp.Delete();

                // Moving the roof annotation takes precedence, so the items update is sent only
                // when the first selection was not a polygon point.
                if (first)
                    GetCurrentLevel().UpdateRoofAnnotationPosition();
                else if (valbenixItem)
                    SendUINotification(UINotification.NOTIFY_VALBENIX_ITEMS_ACTION_ANNO_UPDATE);

                // Selections are read again after the delete. If the first remaining one is a roof
                // annotation label, its perimeter display is turned off.
                selections = GetSelections();
                var fLabelSelection = selections.FirstOrDefault();

                if (fLabelSelection != null && fLabelSelection.SktObject.IsA(TypeID.Lbl) &&
                    ((Lbl)fLabelSelection.SktObject).IsRoofAnnotation)
                {
                    _pView.SetDisplayFlag(Sketch.Busi.View.DisplayFlags.DisplayRoofAnnoPerimeter, false);
                }
            }
            // Both the copy op and the current op are finished before the replacement op is
            // installed.
            copyOp.BaseFinish();
            _currEditOp.BaseFinish();
            {
                EditOp editOp;
                if (_pView.Type != Busi.View.ViewType.Camera)
                    editOp = _currSelOp;
                else
                    editOp = _nav3DOp;
                ResetEditOp(editOp);
                SendUINotification(UIUpdateFlags.ITEM_LIST);
                SendUINotification(UINotification.FOCUS);
            }

            // Copy leaves the sketch unchanged, so only cut and delete report a finished
            // operation.
            if (message != MESSAGE_ID.MESSAGE_EDIT_COPY) OperationFinished();
        }

        /// <summary>
        /// The edit op is reset before the current level is removed, and then the underlay combo
        /// and scroll bars are rebuilt for the level that remains.
        /// </summary>
        public void HandleLevelDelete()
        {
            ResetEditOp();
            DelLevel((long)GetCurrentLevel().ID);
            DoUpdateUnderlayCombo();
            DoUpdateScrollBars();
            OperationFinished();
        }

        /// <summary>
        /// Deselects every selected label that is a roof annotation and leaves other selections
        /// alone.
        /// </summary>
        public void RemoveExtraRoofAnnotations()
        {
            foreach (var selection in _pSelections)
            {
                if (selection.SktObject.IsA(TypeID.Lbl) && ((Lbl)selection.SktObject).IsRoofAnnotation)
                    RemoveSelection(selection.SktObject);
            }
        }

        /// <summary>
        /// Turns on the roof-annotation perimeter display and adds a visible roof annotation label
        /// at the level's computed annotation position. DoRoofAnnotation is then run for the level
        /// with false, and its HTML output is not used here.
        /// </summary>
        public void SetRoofAnnotation()
        {
            var lvl = GetCurrentLevel();
            var roofAnnoPerimFlag = Busi.View.DisplayFlags.DisplayRoofAnnoPerimeter;
            GetView().SetDisplayFlag(roofAnnoPerimFlag, true);
            var lbl = lvl.AddChildObject<Lbl>();
            lbl.Position = lvl.GetRoofAnnotationPosition();
            lbl.IsRoofAnnotation = true;
            lbl.IsVisible = true;
            string roofHTML;
            RoofAnnotation.DoRoofAnnotation(lvl, false, out roofHTML);

            SendUINotification(UINotification.INVALIDATE);

            RefreshSelectPrim();
        }

        /// <summary>
        /// Returns the first aerial rectangle that has an underlay image and a non-null ASV2Int, or
        /// null. Callers read its underlay rotation and fall back to 0 radians on null.
        /// </summary>
        public AnnoRectNew GetAerialWorkingAnnoRect()
        {
            foreach (var rect in GetAerialAnnoRects())
            {
                if (rect.HasUnderLayImage && rect.ASV2Int != null)
                {
                    return rect;
                }
            }

            return null;
        }

        /// <summary>
        /// Outside SkyNet mode this is always an empty list, so GetAerialWorkingAnnoRect then
        /// returns null.
        /// </summary>
        public List<AnnoRectNew> GetAerialAnnoRects()
        {
            List<AnnoRectNew> aerialAnnoRects = new List<AnnoRectNew>();

            if (IsModeOn(MESSAGE_ID.SKE_SKYNET))
            {
                // ChildrenOfExactType is used, so it collects direct AnnoRectNew instances on the
                // current level and skips derived types.
                aerialAnnoRects.AddRange(GetCurrentLevel().ChildrenOfExactType<AnnoRectNew>());
            }

            return aerialAnnoRects;
        }



        /// <summary>
        /// True only when exactly one selected room is a main room and every selected subgroup room
        /// has that room as its main group. Example: main A with subgroups whose MainGroupID is A
        /// gives true with mainRoom A. Two main rooms, or only subgroups, give false. Non-room
        /// selections are ignored.
        /// </summary>
        public bool AreSelectedRoomsRelated(out Room mainRoom)
        {
            // The out value stays null on every false return.
            mainRoom = null;
            Room _mainRoom = null;
            foreach (var selection in _pSelections)
            {
                if (selection.SktObject.IsA(TypeID.Room))
                {
                    Room selectedRoom = (Room)selection.SktObject;

                    if (selectedRoom.IsSubGroup() == false)
                    {
                        // A second main room returns false immediately.
                        if (_mainRoom == null)
                            _mainRoom = selectedRoom;
                        else
                            return false;
                    }
                }
            }

            if (_mainRoom == null)
                return false;

            // A second pass is needed because subgroups can only be checked once the main room is
            // known.
            foreach (var selection in _pSelections)
            {
                if (selection.SktObject.IsA(TypeID.Room))
                {
                    Room selectedRoom = (Room)selection.SktObject;
                    if (selectedRoom.IsSubGroup() == true && selectedRoom.MainGroupID != _mainRoom.ID)
                        return false;
                }
            }

            mainRoom = _mainRoom;
            return true;
        }

        /// <summary>
        /// Takes the first selected room, and returns true when its ID or its main group ID matches
        /// a group structure adjacent to any material group of the flooring estimator.
        /// </summary>
        public bool CheckSelectionForFlooring()
        {
            Room selectedRoom = null;
            foreach (var selection in _pSelections)
            {
                if (selection.SktObject.IsA(TypeID.Room))
                {
                    selectedRoom = (Room)selection.SktObject;
                    break;
                }
            }

            if (selectedRoom != null)
            {
                var groups = ((CoverFloor)GetDoc().GetFlooringEstimator()).MaterialGroups();
                SktID mainGroupID = selectedRoom.MainGroupID;
                SktID selectedRoomId = selectedRoom.ID;
                Polygon noOpeningsPoly = new Polygon();
                Polygon withOpeningPoly = new Polygon();
                // Stops at the first match. With no selected room or no match the result is false.
                foreach (var group in groups)
                {
                    foreach (var adjacentGroup in group.GetAdjacentGroups())
                    {
                        var adjacentGrouopStructs = adjacentGroup.Groups();
                        for (int i = 0, n = adjacentGrouopStructs.Count; i < n; i++)
                        {
                            SktID nativeID = adjacentGrouopStructs[i]._id;
                            if (selectedRoomId == nativeID || mainGroupID == nativeID)
                            {
                                noOpeningsPoly.Set(adjacentGrouopStructs[i]._withoutOpeningsPoly);
                                withOpeningPoly.Set(adjacentGrouopStructs[i]._wOpeningsPoly);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when the document holds any material group object of any subtype.
        /// </summary>
        public bool CheckFlooring()
        {
            return GetDoc().ChildrenOfType<MaterialGroupSketchObject>().Any();
        }

        /// <summary>
        /// A check to see if any of the selected objects are of the same type.
        /// </summary>
        /// <returns>true when the selected objects are of the same type</returns>
        public bool CanSaveSelected()
        {
            // A mixed-type selection cannot be saved.
            var selIds = _pSelections.GetObjectIDs();
            if (!AreObjectsSameType(SktDoc, selIds))
            {
                return false;
            }

            bool containsRoofLable = false;

            // Prohibit Saving of RoofLabels.
            if (_pSelections.First().SktObject.IsA(TypeID.Lbl))
            {
                foreach (var lbl in _pSelections)
                {
                    if (((Lbl)lbl.SktObject).IsRoofAnnotation)
                    {
                        containsRoofLable = true;
                        break;
                    }
                }
            }

            return containsRoofLable == false ? true : false;
        }

        /// <summary>
        /// Builds a grouping element for each qualifying selected group. Subgroups are skipped, so
        /// only main groups contribute.
        /// </summary>
        public GroupingElementCollection GetSelectedGrpElems()
        {
            GroupingElementCollection groupingElementCollection = new GroupingElementCollection();

            foreach (var selection in _pSelections)
            {
                if (selection.SktObject.IsA(TypeID.Group) &&
                    selection.SktObject.IsA(TypeID.Group) == false)
                {
                    var group = (Group)selection.SktObject;

                    if (!group.IsSubGroup()) // not a subgroup
                    {
                        // Each element is filled from its group before it is added to the
                        // collection.
                        GroupingElement grpElem = new GroupingElement();
                        group.InitializeGrpElem(grpElem);
                        groupingElementCollection.Add(grpElem);
                    }
                }
            }

            return groupingElementCollection;
        }

        /// <summary>
        /// Does nothing without a view. It zooms to Roof2 objects when exterior areas are shown in
        /// plan view, and to full extents when they are hidden. With exterior areas shown outside
        /// plan view the zoom is left alone, but the op, scroll bar and labels are still refreshed.
        /// </summary>
        public void ZoomExtents()
        {
            if (_pView == null) return;

            var dispParams = new DisplayParams(0, GetView(), Engine);

            if (_pView.IsExtDisplayFlagOn((uint)DisplayFlagsExt.DisplaySkyNetExteriorAreas) && IsModeOn(MESSAGE_ID.SKE_PLAN_VIEW))
            {
                TypeIDs types = new TypeIDs();
                types.Add(TypeID.Roof2);
                _pView.ZoomToTypes(dispParams, types);
            }
            else if (!_pView.IsExtDisplayFlagOn((uint)DisplayFlagsExt.DisplaySkyNetExteriorAreas))
                _pView.ZoomExtents(dispParams);


            // The current op is told the camera changed, so its handles follow the new zoom.
            _currEditOp.CameraUpdated(_pView);
            UpdateScrollbar();
            // Label visibility is then set from the new zoom level.
            SetLablesBasedOnZoomLevel(_pView.GetZoom());
        }

        /// <summary>
        /// Same guard as ZoomExtents: the print zoom is skipped while exterior areas are shown, but
        /// the op and scroll bar are updated anyway.
        /// </summary>
        public void ZoomForPrint()
        {
            if (_pView == null) return;

            var dispParams = new DisplayParams(0, GetView(), Engine);

            if (!_pView.IsExtDisplayFlagOn((uint)DisplayFlagsExt.DisplaySkyNetExteriorAreas))
                _pView.ZoomForPrint(dispParams);

            _currEditOp.CameraUpdated(_pView);
            UpdateScrollbar();
        }

        /// <summary>
        /// Zooms to the bounding box of the current selection.
        /// </summary>
        public void ZoomSeletion()
        {
            var box = GetSelectionBounds();
            _pView.ZoomTo(ref box);
            _currEditOp.CameraUpdated(_pView);
            UpdateScrollbar();
        }

        /// <summary>
        /// Zooms to the given types without the op, scroll bar or label refresh that ZoomExtents
        /// performs.
        /// </summary>
        public void ZoomToTypes(TypeIDs types, bool getDerived)
        {
            var dispParams = new DisplayParams(0, GetView(), Engine);
            _pView.ZoomToTypes(dispParams, types, getDerived);
        }

        /// <summary>
        /// Pads the box and zooms to it, and because bc is passed by ref the caller receives the
        /// padded box.
        /// </summary>
        public void ZoomToObjs2D(ref BoundingCube bc)
        {
            // When the picker ratio is zero, both ratios default to 0.6 and 0.25. Once set, they
            // are left as they are.
            if (SktMathExt.EQ0(_msrPickerWkspRatio))
            {
                _msrPickerWkspRatio = .6;
                _topBarWkspRatio = .25;
            }
            // Example: with DeltaY 10 the bottom drops by 6 and the top rises by 2.5. X widens by
            // two edit-handle sizes on each side, and Z is unchanged.
            double deltaY = bc.DeltaY;
            double searchHeight = deltaY * _msrPickerWkspRatio;
            double topBarHeight = deltaY * _topBarWkspRatio;

            double editHandleSize = EditHandle.EditHandleSize();
            PointD lo = new PointD(bc.Lo.X - (editHandleSize * 2),
                                                bc.Lo.Y - searchHeight,
                                                bc.Lo.Z);
            PointD hi = new PointD(bc.Hi.X + (editHandleSize * 2),
                                                bc.Hi.Y + topBarHeight,
                                                bc.Hi.Z);
            bc = new BoundingCube(lo, hi);

            _pView.ZoomTo(ref bc);
        }

        /// <summary>
        /// The zoom for the measurement picker dictates the zoom for the whole room if a wall is detected
        /// </summary>
        private void ZoomForMeasurementPicker()
        {
            {
                if (_currEditOp is WallMoveOp)
                    ((WallMoveOp)_currEditOp).ZoomToTempWalls();

            }

        }

        /// <summary>
        /// Only a Sel selection primitive reports bounds, and otherwise nothing is sent.
        /// </summary>
        public void UpdateScrollbar()
        {
            Sel sel = SelectPrim as Sel;
            if (sel != null)
            {
                List<object> objs = new List<object>();
                BoundingCube bc = sel.GetQuadTreeBounds();
                // The payload lists the high corner first and then the low corner of the quad-tree
                // bounds.
                objs.Add(bc.Hi);
                objs.Add(bc.Lo);
                SendUINotification(UINotification.UPDATE_SCROLL_BAR, objs);
            }
        }


        /// <summary>
        /// Forwards with a simulated mouse move and the other two flags false.
        /// </summary>
        public void ViewChanged()
        {
            ViewChanged(true, false, false);
        }

        /// <summary>
        /// Lets the caller choose the simulated mouse move and keeps the other two flags false.
        /// </summary>
        public void ViewChanged(bool fakeMouseMove)
        {
            ViewChanged(fakeMouseMove, false, false);
        }

    }
}
