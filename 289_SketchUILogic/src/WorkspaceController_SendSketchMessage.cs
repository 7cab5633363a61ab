/*
 * Takes one sketch message, a MESSAGE_ID plus an optional untyped data list, and carries out the
 * workspace controller's action for it. Actions include swapping the active edit operation through
 * ResetEditOp, flipping view display flags, changing the view type, running undoable model edits,
 * or forwarding a UI notification to the host. Invalid messages are refused and messages claimed
 * by HandleSkyNetMessage are consumed before the big switch runs. Many cases share controller
 * state: _currEditOp, _currSelOp, _nav3DOp, _pSelections and _pView, plus image-inspection fields
 * that let a face pick and the following image pick share one undo entry. The nested
 * PasteRoofWallType enum supplies the variant index that roof-wall and stair pastes hand to the
 * paste op.
 */
using Sketch.Busi;
using System;
using System.Collections.Generic;
using System.Linq;
using static Sketch.UI.Logic.UiCore;
using Sketch.CoreEnumerations;
using static Sketch.Sys.SysCore;
using static Sketch.Sys.RenderBase3d;
using static Sketch.Data.Res.RC;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        /// <summary>
        /// Returns false in several cases: when IsMessageValid rejects the message, when it falls
        /// to the default case, or when a case gives up with an explicit false (a blocked zoom, a
        /// feature-restricted tool, a clipboard paste that cannot be prepared).
        /// MSG_TOGGLE_VALIDATIONS returns its own validation result instead. Every other recognized
        /// message returns true, even when its case stops early or does nothing. data may be null
        /// for many messages, and the positions and element types it must hold differ from case to
        /// case.
        /// </summary>
        public bool SendSketchMessage(MESSAGE_ID message, List<object> data)
        {
            // Every incoming message name is logged at information level before validation, so
            // refused messages show up in the log as well. The null-conditional operator skips
            // logging when no logger is attached.
            Logger?.Log(SketchLogLevel.Information, message.ToString());

            // bDone stays true for every case except default, so a recognized message reports
            // success even when its case breaks out early without doing anything.
            bool bDone = true;

            // A refused message leaves all controller state untouched, because nothing else has
            // run yet at this point.
            if (!IsMessageValid(message))
                return false;

            // A message consumed here never reaches the switch below, so a case for the same ID
            // further down would not run. The document is fetched only after this point.
            if (HandleSkyNetMessage(message, data))
                return true;
            // skDoc is used by cases that need the document's host features or its stored views.
            // Other cases reach the same document through SktDoc or GetDoc().
            var skDoc = GetDoc();
            switch (message)
            {
                // The select tool (its button, and what the controller sends when an op is done): the view's default op.
                case MESSAGE_ID.SKE_SELECT:
                    ResetEditOp();
                    break;

                // The hand button toggles navigation. In plan view it switches between a HandOp
                // and the default op; in camera view it switches the 3D navigator between pan and
                // spin. In any other view type nothing happens, but the message still reports
                // true.
                case MESSAGE_ID.SKE_HAND:
                    if (_pView.Type == View.ViewType.Plan) 
                    {
                        // A second press while a HandOp is already active returns to the default
                        // op instead of stacking another HandOp on top.
                        if (_currEditOp is HandOp)
                            ResetEditOp();
                        else
                        {
                            var hand = new HandOp(this);

                            // The hand op records the op it interrupts as its next op, which keeps
                            // the link back to the tool that was active before.
                            hand.SetNextOp(_currEditOp);

                            // All three branches install the hand op with ResetEditOp(hand, 0,
                            // false). For SkyNet and segment-select ops, the commit-suppression
                            // flag is raised only around that call and is false again once the
                            // hand op is in place.
                            switch (_currEditOp.OpType)
                            {
                                case SKT_OP_ID.OP_SKY_NET:

                                    // The cast uses as: when OpType says OP_SKY_NET but the object
                                    // is not a SkyNetOp, nothing is installed and the new HandOp
                                    // is dropped. The segment-select branch below behaves the same
                                    // way.
                                    var skyNetOp = _currEditOp as SkyNetOp;     

                                    if (skyNetOp != null)
                                    {
                                        skyNetOp.IgnoreCommit = true;           // do not allow cmd to be commited to cache
                                        ResetEditOp(hand, 0, false);
                                        skyNetOp.IgnoreCommit = false;
                                    }

                                    break;

                                case SKT_OP_ID.OP_SEGMENT_SELECT:
                                     
                                    var segSelOp = _currEditOp as SegmentSelectOp;

                                    if (segSelOp != null)
                                    {
                                        segSelOp.IgnoreOnCommit = true;         // do not allow cmd to be commited to cache
                                        ResetEditOp(hand, 0, false);
                                        segSelOp.IgnoreOnCommit = false;
                                    }
                                    break;

                                default:

                                    ResetEditOp(hand, 0, false);

                                    break;
                            }
                        }
                    }
                    else if (_pView.Type == View.ViewType.Camera)
                    {
                        // In image-align mode, with a point-to-point alignment op active, the hand
                        // button toggles that op's own nav mode rather than the shared 3D
                        // navigator. The break leaves the whole SKE_HAND case at once.
                        if (IsImageAlignMode)
                        {
                            if (_currEditOp is ImageInspectionAlignmentPointToPointOp editOp)
                            {
                                editOp.NavMode = editOp.NavMode != UiCore.NAV_MODE.NAV_PAN ? UiCore.NAV_MODE.NAV_PAN : UiCore.NAV_MODE.NAV_SPIN;
                                SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
                                break;
                            }
                        }

                        // Toggle rule: any mode other than NAV_PAN becomes NAV_PAN, and NAV_PAN
                        // becomes NAV_SPIN. So SPIN gives PAN, and PAN gives SPIN.
                        _nav3DOp.NavMode = _nav3DOp.NavMode != UiCore.NAV_MODE.NAV_PAN ? UiCore.NAV_MODE.NAV_PAN : UiCore.NAV_MODE.NAV_SPIN;

                        // The navigator becomes the active op only when the current op reports a
                        // scope or photo loaded. It is chained back to that op with SetNextOp
                        // first. Otherwise only the navigator's mode value changes, and the bottom
                        // bar is still refreshed.
                        if (_currEditOp.ScopeOrPhotoLoaded())
                        {
                            _nav3DOp.SetNextOp(_currEditOp);
                            ResetEditOp(_nav3DOp);
                        }
                        SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
                    }
                    break;
                // MSG_NAV_PAN2 and MSG_NAV_ORBIT2 act only in camera view, setting New3DNav to
                // false or true and choosing the hand or arrow cursor. Without a navigator the
                // flag step is skipped, but the cursor and bottom bar still update.
                case MESSAGE_ID.MSG_NAV_PAN2:
                    if (_pView.Type == View.ViewType.Camera)
                    {
                        if (_nav3DOp != null && _nav3DOp.New3DNav)
                            _nav3DOp.New3DNav = false;

                        SendUINotification(UINotification.SET_CURSOR, UIUpdateFlags.TOOLBARS, SketchCursors.HAND);
                        SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
                    }
                    break;
                case MESSAGE_ID.MSG_NAV_ORBIT2:
                    if (_pView.Type == View.ViewType.Camera)
                    {
                        if (_nav3DOp != null && !_nav3DOp.New3DNav)
                            _nav3DOp.New3DNav = true;

                        SendUINotification(UINotification.SET_CURSOR, UIUpdateFlags.TOOLBARS, SketchCursors.ARROW);
                        SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
                    }
                    break;
                case MESSAGE_ID.SKE_ZOOM_IN:
                case MESSAGE_ID.SKE_ZOOM_OUT:
                    // When the 3D navigator is the active op, zoom goes to it as one step of +1
                    // (in) or -1 (out) and data is ignored. Otherwise the 2D view zooms.
                    if (_currEditOp == _nav3DOp)
                        _nav3DOp.Zoom(message == MESSAGE_ID.SKE_ZOOM_IN ? 1 : -1);
                    else
                    {
                        // While a plan annotation is being pasted, zoom is refused. False is
                        // returned before any invalidation, so the caller sees the message as not
                        // handled.
                        if (_currEditOp != null && _currEditOp.OpType == SKT_OP_ID.OP_PASTE && ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.PLAN_ANNOTATION)
                            return false;

                        // When data is given, data[0] sets how many zoom steps to take. For
                        // example, SKE_ZOOM_OUT with data [3] calls Zoom2D(false, 3); with no
                        // data, one step is taken.
                        var times = 1; var zoomIn = message == MESSAGE_ID.SKE_ZOOM_IN;

                        if (data != null)
                            times = (int)data[0];

                        Zoom2D(zoomIn, times);
                    }

                    // Both zoom paths end by invalidating the grid and the zoom tool, including
                    // the 3D navigator path.
                    SendUINotification(UINotification.INVALIDATE_GRID);
                    SendUINotification(UINotification.INVALIDATE, UIUpdateFlags.ZOOM_TOOL);
                    break;
                case MESSAGE_ID.SKE_ZOOM_SEL:
                case MESSAGE_ID.SKE_ZOOM_EXTENTS:
                case MESSAGE_ID.SKE_ZOOM_TYPES:
                case MESSAGE_ID.MSG_ZOOM_TO_SETTING:
                case MESSAGE_ID.SKE_ZOOM_FOR_PRINT:

                    // MSG_ZOOM_TO_SETTING is first turned into a concrete zoom message. Any
                    // selection gives SKE_ZOOM_SEL, except a lone selected Level, which gives
                    // SKE_ZOOM_EXTENTS; an empty selection also gives extents. When the select op
                    // is active, its focus rectangle is switched off first.
                    if (message == MESSAGE_ID.MSG_ZOOM_TO_SETTING)
                    {
                        if (_currEditOp == _currSelOp)
                            _currSelOp.FocusRectActive = false;

                        if (_pSelections.Any())
                        {
                            message = MESSAGE_ID.SKE_ZOOM_SEL;

                            if (_pSelections.OnlyOneSelected() && _pSelections.First().SktObject.IsA(TypeID.Level))
                                message = MESSAGE_ID.SKE_ZOOM_EXTENTS;
                        }
                        else
                            message = MESSAGE_ID.SKE_ZOOM_EXTENTS;
                    }

                    // Extents wins whenever it is asked for or whenever the selection's ObjectType
                    // is None, even for SKE_ZOOM_FOR_PRINT or SKE_ZOOM_TYPES. For example,
                    // SKE_ZOOM_TYPES with a None-typed selection runs ZoomExtents and never reads
                    // data.
                    if (message == MESSAGE_ID.SKE_ZOOM_EXTENTS || _pSelections.ObjectType == TypeID.None)
                        ZoomExtents();
                    else if (message == MESSAGE_ID.SKE_ZOOM_FOR_PRINT)
                        ZoomForPrint();
                    else if (message == MESSAGE_ID.SKE_ZOOM_TYPES)
                    {
                        // SKE_ZOOM_TYPES needs at least two items, data[0] a TypeIDs and data[1] a
                        // bool. Anything else falls back to zooming to extents.
                        if (data != null && data.Count > 1 && data[0] is TypeIDs && data[1] is bool)
                            ZoomToTypes((TypeIDs)data[0], (bool)data[1]);
                        else
                            ZoomExtents();
                    }
                    else
                        ZoomSeletion();

                    // ViewChanged(false) runs after every zoom variant, before the grid and zoom
                    // tool are invalidated.
                    ViewChanged(false);

                    SendUINotification(UINotification.INVALIDATE_GRID);
                    SendUINotification(UINotification.INVALIDATE, UIUpdateFlags.ZOOM_TOOL);
                    break;
                case MESSAGE_ID.MSG_SKETCH_RESET:

                    // Reset runs in a fixed order: zoom to extents, force the zoom factor to 1.0,
                    // return to the default op, call ViewChanged with its default argument, then
                    // reselect the current selection.
                    ZoomExtents();

                    _pView.SetZoom(1.0);

                    ResetEditOp();

                    ViewChanged();

                    ReSelect();

                    SendUINotification(UINotification.INVALIDATE_GRID);
                    SendUINotification(UINotification.INVALIDATE, UIUpdateFlags.ZOOM_TOOL);
                    break;
                case MESSAGE_ID.MSG_MODE_MEASURE:

                    // The measure tool is a ZoomOp built with its second argument true. It is
                    // installed with ResetEditOp's default cursor arguments.
                    var measureOp = new ZoomOp(this, true);

                    ResetEditOp(measureOp);

                    break;
                // Both damaged-area tools act only in plan view. Flood line and containment share
                // DamagedAreaOp and differ in the damage type; containment also marks the new prim
                // as an annotation. The op's own default cursor is passed to ResetEditOp.
                case MESSAGE_ID.MSG_MODE_ADD_DAMAGED_AREA_FLOOD_LINE:
                case MESSAGE_ID.MSG_MODE_ADD_DAMAGED_AREA_CONTAINMENT:
                    if (_pView.Type != View.ViewType.Plan)
                        break;

                    ClearSelections();

                    var damageTypeMessage = message == MESSAGE_ID.MSG_MODE_ADD_DAMAGED_AREA_FLOOD_LINE ? DamageTypes.FLOOD_LINE : DamageTypes.CONTAINMENT;

                    var daOp = new DamagedAreaOp(this, damageTypeMessage, TypeID.DamagedAreaShape);

                    if (daOp.GetPrim() is DamagedAreaPrim prim)
                        prim.IsAnnotation = message == MESSAGE_ID.MSG_MODE_ADD_DAMAGED_AREA_CONTAINMENT;

                    ResetEditOp(daOp, daOp.GetDefaultCursor());
                    break;
                // Mark placement uses a RefShapeOp in plan view and a Place3dOp given the message
                // and data in camera view. Any other view does nothing. Selections are cleared
                // before either op starts.
                case MESSAGE_ID.MSG_MODE_ADD_MARK:

                    if (_pView.Type == View.ViewType.Plan)
                    {
                        ClearSelections();

                        var refOp = new RefShapeOp(this);

                        ResetEditOp(refOp, refOp.GetDefaultCursor());

                        break;
                    }

                    if (_pView.Type != View.ViewType.Camera)
                        break;

                    ClearSelections();

                    var markPlaceOp = new Place3dOp(this, message, data, null, null);

                    ResetEditOp(markPlaceOp);

                    break;

                // The UI is asked to convert sectors to shapes before the host refreshes the view.
                case MESSAGE_ID.MSG_REGENERATE_PIS:

                    SendUINotification(UINotification.CONVERT_SECTORS_TO_SHAPES);

                    IHost.RefreshView();

                    break;
                // The UI fills in the Result during the warning notification. Any code other than
                // YES ends the case with no change to the model.
                case MESSAGE_ID.MSG_STDROOF_TO_RWF_CONVERT_WARNING:
                    var result = new Result();

                    SendUINotification(UINotification.STDROOF_TO_RWF_CONVERT_WARNING, result);

                    if (result.Code != ResultCodes.YES)
                        break;

                    // The undo point is taken before the current level is checked, so the whole
                    // conversion below can be undone as one step.
                    AddUndo();

                    var curLev = GetCurrentLevel();

                    if (curLev == null || !curLev.IsExteriorLevel)
                        break;

                    // Conversion steps: build a roof document from the current level, then import
                    // it as wireframe roof walls. The out levID names the level that received
                    // them, and viewLevel says whether to show it. Next, convert the level's
                    // standard roof walls to exterior surfaces for that level, delete every
                    // StdRoof2 child, and finally rebuild groupings for the whole document.
                    var roofDoc = RoofImport.GetRoofDocument(curLev, true);

                    GetThirdPartyRoofFromSketchXMLDoc(roofDoc, false, true, RS.SKETCH_ROOF_AS_WIREFRAME, out var rwfIDs, true, out _, out SktID levID, out bool viewLevel);

                    PiDataImport.ConvertStandardRoofWallsToExteriorSurfaces(curLev, levID);

                    // For each standard roof, the host deletes its grouping element with
                    // DeleteFromSketch raised only for that call. The roof object itself is then
                    // removed from the level by ID.
                    foreach (var rf in new StdRoof2s(curLev.ChildrenOfType<StdRoof2>()))
                    {
                        IHost.DeleteFromSketch = true;

                        var g = new GroupingElement();

                        rf.InitializeGrpElem(g);

                        IHost.DeleteGroupingElement(g);

                        IHost.DeleteFromSketch = false;

                        curLev.DeleteByID(rf.ID);
                    }

                    // Groupings are reprocessed once, after all roofs are gone, rather than once
                    // per roof.
                    new UpdateGroupingProcessor(null).Process(SktDoc);

                    // When the import asks for it, the level that received the wireframe becomes
                    // current, the levels tab is refreshed, and the view zooms to its extents.
                    if (viewLevel)
                    {
                        SetCurrentLevel((long)levID, false, true);
                        SendUINotification(UINotification.UPDATE_LEVELS_TAB);

                        ZoomExtents();
                    }

                    break;
                // Opens a 3D elevation of the wall behind the first selected item. An empty
                // selection does nothing.
                case MESSAGE_ID.SKE_CONVERT_WIREFRAME_TO_ROOF:

                    var selections = GetSelections();
                    var firstSelection = selections.FirstOrDefault();

                    if (firstSelection == null)
                        break;

                    WallBase selWall = null;
                    int side = -1;

                    var selObj = firstSelection.SktObject;

                    // A RoofWall is itself the wall; its side is fixed at 0. Any other selected
                    // object is treated as a WallSurface, whose wall and side are used.
                    if (selObj.SketchType == TypeID.RoofWall)
                    {
                        selWall = (WallBase)selObj;
                        side = 0;//irelevant; either 0 or 1 is valid
                    }
                    else
                    { 
                        var wallSurface = (WallSurface)selObj;
                        selWall = wallSurface.GetWall();
                        side = wallSurface.Side;
                    }

                    // The steps run in order. First the view is set up for the surface; then come
                    // the view-type notification and ViewChanged; then an undo point; then the 3D
                    // navigator becomes the active op. Toolbars and the bottom bar refresh next,
                    // and selections are cleared last with all three flags true.
                    ElevationView3DOp.SetUpCorrectSurface(GetView(), selWall, side);

                    SendUINotification(UINotification.VIEW_TYPE_CHANGE);

                    ViewChanged(false);

                    AddUndo();

                    ResetEditOp(new Nav3dOp(this));

                    SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
                    SendUINotification(UINotification.UPDATE_BOTTOM_BAR, null);

                    ClearSelections(true, true, true);

                    break;

                // The single-item paste is not started in camera view. Elsewhere, data[0] (when
                // present) becomes the third argument of SetPasteDoc, otherwise 0, and a
                // FAKE_MOUSEMOVE follows once the op is installed.
                case MESSAGE_ID.MSG_PASTE_ONLY_ITEM_FROM_CLIPBOARD:

                    ClearSelections();

                    var pasteOp = new PasteOp(this, EDIT_MODE.EM_NORMAL, false, false, false);

                    if (_pView.Type == View.ViewType.Camera)
                        break;
                    else if (data != null && data.Count > 0)
                        pasteOp.SetPasteDoc((int)message, 0, (int)data[0]);
                    else
                        pasteOp.SetPasteDoc((int)message, 0, 0);

                    ResetEditOp(pasteOp, 0);
                    SendUINotification(UINotification.FAKE_MOUSEMOVE);
                    break;

                // Shared entry for placing rooms, stairs, walls, lines, arrows and similar items.
                // A pre-switch sets the cursor or diverts a few messages. The item is then placed
                // by a Place3dOp in camera and 3D elevation views, or by a PasteOp elsewhere.
                case MESSAGE_ID.SKE_ROOM:
                case MESSAGE_ID.MSG_ADD_POLY_ROOM:
                case MESSAGE_ID.SKE_STAIRS:
                case MESSAGE_ID.SKE_ROOF:
                case MESSAGE_ID.SKE_DECK:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL:
                case MESSAGE_ID.MSG_ADD_RECTANGLE_WALL:
                case MESSAGE_ID.MSG_ADD_CIRCLE_ROOM:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_DIVIDER:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_WALL:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_LINE:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_ARROW:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOM:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_ELEVATOR_SHAFT:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_BEAM:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_COLUMN:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_STAIR:
                case MESSAGE_ID.MSG_ACTION_WALL_ROOF_WIRELINE:
                case MESSAGE_ID.MSG_ACTION_WALL_RAIN_GUTTER_WIRELINE:
                case MESSAGE_ID.MSG_ADD_TRIANGLE_ROOM:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_FLOOD_LINE:
                case MESSAGE_ID.MSG_ADD_PI_FLOOD_AREA:
                case MESSAGE_ID.MSG_ADD_PI_DAMAGED_AREA:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_SKETCH_ATTACHMENT:
                case MESSAGE_ID.MSG_PASTE_TO_TYPE_SHEET_BREAK:

                    // flags is the cursor argument later given to ResetEditOp. Only
                    // MSG_ADD_RECTANGLE_WALL sets it, to the crosshair; every other message keeps
                    // 0.
                    int flags = 0;

                    switch (message)
                    {
                        case MESSAGE_ID.MSG_ADD_RECTANGLE_WALL:
                            flags = (int)SketchCursors.CROSSHAIR;
                            break;

                        case MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL:
                        case MESSAGE_ID.MSG_ACTION_WALL_ROOF_WIRELINE:
                        case MESSAGE_ID.MSG_ACTION_WALL_RAIN_GUTTER_WIRELINE:
                        case MESSAGE_ID.MSG_ADD_TRIANGLE_ROOM:
                        case MESSAGE_ID.MSG_ADD_CIRCLE_ROOM:
                            // When the host has the BASIC_SKETCH feature, the roof-wall, wireline,
                            // triangle and circle tools are refused with false before any
                            // selection is cleared.
                            if (skDoc.Host.HasFeature(ClientFeature.BASIC_SKETCH))
                                return false;
                            break;

                        case MESSAGE_ID.SKE_STAIRS:
                            // SKE_STAIRS with null data, or with data[0] equal to 0, starts a
                            // StairFlightOp and returns at once. Any other data[0] value falls
                            // through to the generic paste path below.
                            if ((int)(data != null ? data[0] : 0) == 0)
                            {
                                ResetEditOp(new StairFlightOp(this));
                                SendUINotification(UINotification.FAKE_MOUSEMOVE);
                                return true;
                            }
                            break;

                        case MESSAGE_ID.SKE_ROOM:
                            // SKE_ROOM with a positive data[0] opens the dimensioned-room dialog
                            // instead of placing a room. Zero, a negative value or no data places
                            // a room by paste.
                            if (data != null && data.Count > 0 && (int)data[0] > 0)
                            {
                                SendUINotification(UINotification.SHOW_DIM_ROOM_DLG);
                                return true;
                            }
                            break;
                    }

                    // Selections are cleared and the PasteOp is built before the view type is
                    // checked. In 3D views a Place3dOp is installed instead.
                    ClearSelections();

                    var paste = new PasteOp(this, EDIT_MODE.EM_NORMAL, false, false, true);

                    if (_pView.Type == View.ViewType.Camera || _pView.Type == View.ViewType.Elevation3D)
                    {
                        // The helper may map the message to another element message and supplies
                        // an image name and description. The Place3dOp is built for the mapped
                        // message but keeps the original one in MessageID.
                        var elementMessage = GetPIElementTypeAndUpdateMesssageIfNecessary(message, out var itemImgName, out var itemImgDescription);
                        var newPlace = new Place3dOp(this, elementMessage, data, itemImgName, itemImgDescription) { MessageID = message };

                        message = elementMessage;

                        ResetEditOp(newPlace);
                        break;
                    }

                    // MSG_ADD_PI_DAMAGED_AREA with data[0] equal to 1 starts a flood-line
                    // DamagedAreaOp with the crosshair cursor instead of a paste.
                    if (message == MESSAGE_ID.MSG_ADD_PI_DAMAGED_AREA && data != null && data.Count > 0 && (int)data[0] == 1)
                    {
                        var damagedAreaOp = new DamagedAreaOp(this, DamageTypes.FLOOD_LINE, TypeID.DamagedAreaShape);
                        ResetEditOp(damagedAreaOp, (int)SketchCursors.CROSSHAIR);
                        break;
                    }

                    // Paste source is chosen in order. Any non-empty data for a message other than
                    // a roof wall uses data[0] as the index. A roof wall with one item uses
                    // data[0]; with two items, data[1] of 0 or 1 picks a PasteRoofWallType
                    // variant, while other values or counts set nothing. A stair with null or
                    // empty data gets CUSTOM_STAIR; every other case uses the plain form.
                    if (data != null && data.Count > 0 && message != MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL)
                        paste.SetPasteDoc((int)message, 0, (int)data[0]);
                    else if (data != null && message == MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL)
                    {
                        if (data.Count == 1)
                            paste.SetPasteDoc((int)message, 0, (int)data[0]);
                        else if (data.Count == 2)
                        {
                            if ((int)data[1] == 0)
                                paste.SetPasteDoc((int)MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL, 0, (int)PasteRoofWallType.ALREADY_EDITED_WIREFRAME_ROOFWALL);
                            else if ((int)data[1] == 1)
                                paste.SetPasteDoc((int)MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL, 0, (int)PasteRoofWallType.CUSTOM_WALL_LINE);
                        }

                        // After a roof-wall paste is prepared, the roof annotation is checked when
                        // the display flag toggled by MSG_DISPLAY_INTERIOR_ROOF_TILES_FROM_SCOPE
                        // is on.
                        if (_pView.IsDisplayFlagOn(536870912u))
                            _pView.CheckRoofAnnotation();
                    }
                    else if (message == MESSAGE_ID.MSG_PASTE_TO_TYPE_STAIR)
                        paste.SetPasteDoc((int)MESSAGE_ID.MSG_PASTE_TO_TYPE_ROOF_WALL, 0, (int)PasteRoofWallType.CUSTOM_STAIR);
                    else
                        paste.SetPasteDoc((int)message, 0);

                    // The paste op is installed with flags as its cursor, and then a fake mouse
                    // move is sent, as in the other paste paths.
                    ResetEditOp(paste, flags);

                    SendUINotification(UINotification.FAKE_MOUSEMOVE);
                    break;

                // Every compass-element message loads the stylus under the single
                // MSG_ADD_VALBENIX_COMPASS_BUTTON id; the incoming message ID is not passed on.
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_NORTH:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_NORTH_EAST:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_EAST:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_SOUTH_EAST:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_SOUTH:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_SOUTH_WEST:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_WEST:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ELEMENT_NORTH_WEST:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_FULL:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_ARROW:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_DIRECTION_BUTTONS:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_LABEL:
                case MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_NEEDLE:

                    // Needs at least five items: data[1] an int image ID, data[2] a string name,
                    // and data[3] and data[4] doubles for width and height. data[0] is not read.
                    // Any mismatch does nothing and still returns true.
                    if (data != null && data.Count >= 5 && data[1] is int && data[2] is string && data[3] is double && data[4] is double)
                    {
                        var imageID = (int)data[1];
                        var ImageName = (string)data[2];
                        var width = (double)data[3];
                        var height = (double)data[4];

                        LoadStylusWithImage(imageID, 0, (int)MESSAGE_ID.MSG_ADD_VALBENIX_COMPASS_BUTTON, ImageName, width, height);
                    }

                    break;

                // The rectangle and polygon affected-area tools share AffectedAreaOp and differ
                // only in its bool argument, which is true for rectangle. Both use the RECTSECT
                // cursor.
                case MESSAGE_ID.MSG_MODE_ADD_AFFECTED_AREA_RECT:

                    ResetEditOp(new AffectedAreaOp(SKT_OP_ID.OP_AFFECTED_AREA, this, true), (int)SketchCursors.RECTSECT);
                    break;

                case MESSAGE_ID.MSG_MODE_ADD_AFFECTED_AREA_POLY:

                    ResetEditOp(new AffectedAreaOp(SKT_OP_ID.OP_AFFECTED_AREA, this, false), (int)SketchCursors.RECTSECT);
                    break;

                // Applies the flood-line option given as an int in data[0] to the first selected
                // object when that object is a Room. A room that already has wall affected areas
                // is refused with an info message.
                case MESSAGE_ID.SKE_AFFECTED_AREA_FLOOD_LINE:
                    {
                        if (data.Count <= 0 || !(data[0] is int floodLineOption))
                            break;

                        var room = _pSelections.First().SktObject as Room;

                        if (room == null)
                            break;

                        if (room.GetWallAffectedAreas().Any())
                        {
                            SendUINotification(UINotification.INFO_MESSAGE, RS.VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED);
                            break;
                        }

                        // Undo is pushed before the change and popped again when
                        // SetFloodLineOption returns no items, so a change that alters nothing
                        // leaves no empty undo step. When it returns any item, the scripter is
                        // reset instead.
                        AddUndo();

                        if (AffectedArea.SetFloodLineOption(room, floodLineOption).Any())
                        {
                            SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);
                            break;
                        }

                        PopUndo();
                    }
                    break;

                // Applies the same flood-line option to every selected WallSurface. The first pass
                // compares each surface's ID with the current level's wall affected areas. The
                // first surface that already has one stops the scan and refuses the whole request.
                case MESSAGE_ID.SKE_AFFECTED_AREA_FLOOD_LINE_WALLSURFS:
                    {
                        if (data.Count <= 0 || !(data[0] is int floodLineOption))
                            break;

                        var isAllowed = true;
                        var wallAreas = GetCurrentLevel()?.GetWallAffectedAreas();

                        foreach (var sel in _pSelections)
                        {
                            if (!(sel.SktObject is WallSurface surface))
                                continue;

                            var hasArea = false;

                            foreach (var area in wallAreas)
                            {
                                if (area.SurfaceID == surface.ID)
                                {
                                    hasArea = true;
                                    break;
                                }
                            }

                            // isAllowed turns false as soon as any checked surface has an area.
                            // Non-surface selections are skipped and never block the request.
                            isAllowed &= !hasArea;

                            if (hasArea)
                                break;
                        }

                        if (!isAllowed)
                        {
                            SendUINotification(UINotification.INFO_MESSAGE, RS.VALBENIX_ITEMS_MENU_AFFECTED_AREA_FLOOD_LINE_NOT_ALLOWED);
                            break;
                        }

                        AddUndo();

                        // The second pass uses |= rather than ||, so SetFloodLineOption runs on
                        // every surface even after one has reported a change. For example, with
                        // three surfaces where only the first changes, all three still receive the
                        // option. If none changed, the undo entry is popped.
                        var changed = false;

                        foreach (var sel in _pSelections)
                        {
                            if (sel.SktObject is WallSurface surface)
                                changed |= AffectedArea.SetFloodLineOption(surface, floodLineOption).Any();
                        }

                        if (changed)
                        {
                            SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);
                            break;
                        }

                        PopUndo();
                    }
                    break;

                // Custom affected areas use AffectedArea3dCustomShapeOp, which also receives the
                // message itself.
                case MESSAGE_ID.MSG_MODE_ADD_AFFECTED_AREA_CUSTOM:

                    ResetEditOp(new AffectedArea3dCustomShapeOp(SKT_OP_ID.OP_AFFECTED_AREA_3D_CUSTOM_SHAPE, this, message), (int)SketchCursors.RECTSECT);
                    break;

                // Toggles view display flag 4096; without a current level nothing happens. When
                // the flag was off and turns on, XGLDRAWING and Lbl objects are removed from the
                // selection. When it was on and turns off, every Lbl on the level is made visible
                // again. Both paths repaint and refresh the select prim.
                case MESSAGE_ID.SKE_SHOW_OBJECT_LABELS:
                    {
                        var lblLevel = _pView.GetCurrentLevel();

                        if (lblLevel == null)
                            break;

                        var isLabelsOn = _pView.IsDisplayFlagOn(4096u);

                        _pView.SetDisplayFlag(4096u, !isLabelsOn);

                        if (!isLabelsOn)
                        {
                            foreach (var sel in _pSelections)
                            {
                                if (sel.SktObject.IsA(TypeID.XGLDRAWING) || sel.SktObject.IsA(TypeID.Lbl))
                                    RemoveSelection(sel.SktObject, false);
                            }
                        }
                        else
                        {
                            foreach (var lbl in lblLevel.ChildrenOfType<Lbl>())
                                lbl.IsVisible = true;
                        }

                        SendUINotification(UINotification.INVALIDATE);
                        RefreshSelectPrim();
                    }
                    break;

                // isOn is declared in this case and reused by the next one. That is legal because
                // all cases of a switch share one scope.
                case MESSAGE_ID.MSG_DISPLAY_INTERIOR_ROOF_TILES_FROM_SCOPE:

                    var isOn = _pView.IsDisplayFlagOn(536870912u);

                    _pView.SetDisplayFlag(536870912u, !isOn);

                    // The roof annotations are rebuilt after the flag flips, so they follow its
                    // new state.
                    UpdateRoofAnnotations();

                    break;

                case MESSAGE_ID.MSG_DISPLAY_VALBENIX_ITEMS_ANNOTATION:

                    // Same pattern on an extended flag: flip it, then rebuild the matching
                    // annotations.
                    isOn = _pView.IsExtDisplayFlagOn(131072u);

                    _pView.SetExtDisplayFlag(131072u, !isOn);

                    UpdateValbenixItemsAnnotations();

                    break;

                // The doodad tools (XGL items, images, triangles, ellipses and rectangles) all use
                // InitDoodadOp with a different TypeID and the raw data, with no cursor argument.
                case MESSAGE_ID.MSG_ADD_XGL_ITEM:

                    var addDoodad = new InitDoodadOp(this, TypeID.XGLDRAWING, null, null, data);
                    ResetEditOp(addDoodad);
                    break;

                case MESSAGE_ID.MSG_ADD_IMAGE:

                    var imageDoodad = new InitDoodadOp(this, TypeID.IMAGE_POINT, null, null, data);
                    ResetEditOp(imageDoodad);
                    break;

                case MESSAGE_ID.MSG_DRAW_TRIANGLES:

                    var triangles = new InitDoodadOp(this, TypeID.TRIANGLE, null, null, data);
                    ResetEditOp(triangles);

                    break;

                case MESSAGE_ID.SKE_ELLIPSE:

                    var ellipse = new InitDoodadOp(this, TypeID.AnnoEllipse, null, null, data);
                    ResetEditOp(ellipse);

                    break;

                case MESSAGE_ID.SKE_RECT:

                    var rectangle = new InitDoodadOp(this, TypeID.AnnoRectNew, null, null, data);
                    ResetEditOp(rectangle);

                    break;

                case MESSAGE_ID.MSG_ADD_FILL_AREA:

                    // data[0] is an int passed to FillColorOp, or 0 when data is null. The tool
                    // uses the paint-bucket cursor.
                    ResetEditOp(new FillColorOp(this, data != null ? (int)data[0] : 0), (int)SketchCursors.PAINTBUCKET);
                    break;

                // Stand-on-room mode only returns to the default op here.
                case MESSAGE_ID.MSG_MODE_STAND_ON_ROOM:
                    ResetEditOp();

                    break;

                // Cut room and subtract wall share BreakOp and differ in its bool argument: false
                // for cut, true for subtract.
                case MESSAGE_ID.MSG_CUT_ROOM:

                    ResetEditOp(new BreakOp(this, false));

                    break;

                case MESSAGE_ID.MSG_SUBTRACT_WALL:

                    ResetEditOp(new BreakOp(this, true));

                    break;
                case MESSAGE_ID.SKE_SPLIT:

                    ResetEditOp(new SplitOp(this));

                    break;

                // Undo and redo delegate to the controller's own Undo and Redo, with no
                // notification from this method.
                case MESSAGE_ID.SKE_UNDO:
                    Undo();

                    break;
                case MESSAGE_ID.SKE_REDO:
                    Redo();
                    break;
                // Clearing scripter answers, for all items or for the selected ones, is a pure UI
                // notification.
                case MESSAGE_ID.MSG_CLEAR_SCRIPTER_ANSWERS:

                    SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER_ANSWERS);

                    break;

                case MESSAGE_ID.MSG_CLEAR_SCRIPTER_ANSWERS_SELECTED_ITEM:

                    SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER_ANS_SEL_OBJS);

                    break;

                case MESSAGE_ID.SKE_CUT:
                case MESSAGE_ID.SKE_COPY:
                case MESSAGE_ID.SKE_DELETE:

                    // A delete whose selection ObjectType is Level is rerouted to the level-delete
                    // confirmation. Nothing is deleted here.
                    if (message == MESSAGE_ID.SKE_DELETE && GetSelections().ObjectType == TypeID.Level)
                    {
                        message = MESSAGE_ID.SKE_DEL_LEV;
                        SendUINotification(UINotification.CONFIRM_DELETE_LEVEL);
                        break;
                    }

                    // s receives the text that ConfirmCut or ConfirmDelete builds. When either
                    // returns true, the UI is asked to confirm with that text and the message. A
                    // copy skips this switch entirely.
                    var s = "";

                    var isSubOpHandledDelete = false;

                    switch (message)
                    {
                        case MESSAGE_ID.SKE_CUT:

                            if (ConfirmCut(ref s))
                                SendUINotification(UINotification.CONFIRM_DELETE, new List<object>() { s, message });

                            break;

                        case MESSAGE_ID.SKE_DELETE:

                            // A delete goes first to the active op when it is an EditDoodadOp or a
                            // Nav3dOp. The op deletes by itself, the operation is finished, and
                            // the generic path below is skipped.
                            if (_currEditOp is EditDoodadOp doodadOp)
                            {
                                doodadOp.HandleDeleteMessage();
                                isSubOpHandledDelete = true;
                                OperationFinished();
                            }

                            else if (_currEditOp is Nav3dOp nav3dOp)
                            {
                                nav3dOp.HandleDeleteMessage();
                                isSubOpHandledDelete = true;
                                OperationFinished();

                                // After a delete handled by the navigator, the scripter delete
                                // also runs when its tab is selected.
                                if (IsValbenixItemsTabSelected)
                                    HandleValbenixItemsDelete();
                            }

                            else if (ConfirmDelete(ref s))
                                SendUINotification(UINotification.CONFIRM_DELETE, new List<object>() { s, message });

                            break;
                    }

                    // Unless an op handled the delete, HandleCopyCutOrDelete runs for copy, cut
                    // and delete alike, even after a confirmation notification was sent. The
                    // scripter delete follows when its tab is selected.
                    if (isSubOpHandledDelete)
                        break;

                    HandleCopyCutOrDelete(message);

                    if(IsValbenixItemsTabSelected)
                        HandleValbenixItemsDelete();

                    break;

                // Clipboard paste first returns to the default op and then prepares the paste doc.
                // When SetPasteDoc fails, false is returned and the default op stays active.
                case MESSAGE_ID.MSG_MODE_PASTE_FROM_CLIPBOARD:

                    ClearSelections();
                    ResetEditOp();

                    var clipboardPasteOp = new PasteOp(this, EDIT_MODE.EM_NORMAL, false, true, false);

                    if (!clipboardPasteOp.SetPasteDoc((int)message, 0))
                        return false;
                    else
                    {
                        TypeID type = clipboardPasteOp.GetPasteObjType();

                        // Roof and roof-wireframe pastes check the roof annotation before the op
                        // starts, and only when a view exists.
                        if (type == TypeID.Roof2 || type == TypeID.RoofWireFrame)
                        {
                            if (_pView != null)
                                _pView.CheckRoofAnnotation();
                        }
                    }

                    // IsClipboardPaste is set before the op is installed, then a fake mouse move
                    // follows.
                    clipboardPasteOp.IsClipboardPaste = true;

                    ResetEditOp(clipboardPasteOp);
                    SendUINotification(UINotification.FAKE_MOUSEMOVE);
                    break;

                case MESSAGE_ID.MSG_TOGGLE_WALL_3D_DISPLAY:

                    // Reads and writes the same view flag, inverting it, then repaints.
                    GetView().SetDisplayFlag(4194304u, !GetView().IsDisplayFlagOn(4194304u));

                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_ONLINE_TEMPLATE:

                    SendUINotification(UINotification.ONLINE_TEMPLATE);

                    break;

                case MESSAGE_ID.MSG_ENTER_VALBENIX_ITEMS_ACTION_MODE:

                    // Entering action mode sets the ValbenixItems extended flag.
                    // SKE_VALBENIX_ITEMS_ENTER below clears that flag and also leaves custom-group
                    // and water-mitigation modes when they are on. Both rebuild the annotations,
                    // clear all undo history and refresh the tip box.
                    SetExtDisplayFlag(DisplayFlagsExt.ValbenixItems, true);
                    UpdateValbenixItemsAnnotations();
                    ClearUndo();
                    SendUINotification(UINotification.UPDATE_TIP_BOX);
                    break;

                case MESSAGE_ID.SKE_VALBENIX_ITEMS_ENTER:

                    SetExtDisplayFlag(DisplayFlagsExt.ValbenixItems, false);
                    if (IsCustomGroupingModeOn)
                        ToggleCustomGroupMode();

                    if(IsWaterMitigationZoneModeOn)
                        ToggleWaterMitigationZoneMode();

                    UpdateValbenixItemsAnnotations();
                    ClearUndo();
                    SendUINotification(UINotification.UPDATE_TIP_BOX);
                    break;

                case MESSAGE_ID.SKE_VALBENIX_ITEMS_SHOW_DISABLED_QUESTIONS:

                    SendUINotification(UINotification.VALBENIX_ITEMS_SHOW_DISABLED_QUESTIONS);

                    break;
                case MESSAGE_ID.MSG_SCRIPTER_TIP_WRITE_GROUP_VALUES:

                    SendUINotification(UINotification.VALBENIX_ITEMS_WRITE_PROFILE_DEFAULTS, data);

                    break;

                case MESSAGE_ID.MSG_SCRIPTER_TIP_NEW_TIP_VERSION_AVAILABLE:

                    // Records on the document that a new tip version exists, then refreshes the
                    // tip box.
                    GetDoc().HasNewTipFlag = true;

                    SendUINotification(UINotification.UPDATE_TIP_BOX);

                    break;

                case MESSAGE_ID.MSG_VALBENIX_ITEMS_ACTIONS_CTRL_PLUS_BUTTON_CLICK:

                    SendUINotification(UINotification.VALBENIX_ITEMS_ACTIONS_ITEMS_TOGGLE);
                    break;

                case MESSAGE_ID.MSG_VALBENIX_ITEMS_TIP_CLICK:

                    // A tip click needs exactly four items. Only data[3], cast to string, is used
                    // to look up the tip.
                    if (data?.Count != 4)
                        break;

                    ValbenixItemsTip = GetValbenixTip((string)data[3]);
                    SendUINotification(UINotification.UPDATE_TIP_BOX);

                    break;

                case MESSAGE_ID.MSG_DEBUG_CALC_INTERIOR_AREA:

                    // These debug actions run only when the host settings show the sketch debug
                    // menu; otherwise they do nothing but still report true. The debug flag
                    // toggles further down have no such gate.
                    if (!HostSettings.Debug_ShowSketchDebugMenu)
                        break;

                    _pView.ToggleDebugFlag(DEBUG_FLAGS.DEBUG_INT_POLY);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_SHOW_VALIDATION_ERRORS:

                    if (!HostSettings.Debug_ShowSketchDebugMenu)
                        break;

                    SendUINotification(UINotification.SHOW_PRICE_LIST_ERRORS);
                    break;

                case MESSAGE_ID.SKE_DEBUG_CORRUPTION_CHECK:

                    if (!HostSettings.Debug_ShowSketchDebugMenu)
                        break;

                    // Runs the standard corruption check on the current level and shows its log.
                    var res = Level.CorruptionCheck.Standard(GetCurrentLevel());

                    SendUINotification(UINotification.SHOW_CORRUPTIONS, res.Log);
                    break;

                case MESSAGE_ID.SKE_DEBUG_FIND_OBJECT:

                    if (!HostSettings.Debug_ShowSketchDebugMenu)
                        break;

                    SendUINotification(UINotification.FIND_OBJECT);
                    break;

                case MESSAGE_ID.SKE_DEBUG_RESEQUENCE_IDS:

                    if (!HostSettings.Debug_ShowSketchDebugMenu)
                        break;

                    SendUINotification(UINotification.RESEQUENCE_IDS);
                    break;

                case MESSAGE_ID.MSG_DEBUG_CG_PROC:

                    // Each debug-flag case toggles one view debug flag and invalidates the view.
                    _pView.ToggleDebugFlag(DEBUG_FLAGS.CG_PROCESS);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_DEBUG_DC_PROC:

                    _pView.ToggleDebugFlag(DEBUG_FLAGS.DC_PROCESS);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_DEBUG_CG_DESC:

                    _pView.ToggleDebugFlag(DEBUG_FLAGS.CG_DESC);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_DEBUG_DC_DESC:

                    _pView.ToggleDebugFlag(DEBUG_FLAGS.DC_DESC);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_DEBUG_CG_THROUGH_OPS:

                    _pView.ToggleDebugFlag(DEBUG_FLAGS.CG_PROCESS_THROUGH_EDIT);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_DEBUG_DC_THROUGH_OPS:

                    _pView.ToggleDebugFlag(DEBUG_FLAGS.DC_PROCESS_THROUGH_EDIT);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_COVERFLOOR_LAYDIRECTION:

                    // The roll-direction op is created once and kept in _floorRolldDirOp for later
                    // messages.
                    if (_floorRolldDirOp == null)
                        _floorRolldDirOp = new FloorRollDirectionOp(this);

                    // When the first selection is a Room, its roll direction rotates, then the
                    // default op returns and the selection is rebuilt. Whatever the first
                    // selection is, the level's surfaces are then updated, the view repaints,
                    // reselect runs again and the operation is finished.
                    if (_pSelections.First().SktObject.IsA(TypeID.Room))
                    {
                        _floorRolldDirOp.RotateRollDirection((Room)_pSelections.First().SktObject);
                        ResetEditOp();
                        ReSelect();
                    }

                    GetCurrentLevel().UpdateSurfaces(true, false, false);

                    SendUINotification(UINotification.INVALIDATE);
                    ReSelect();
                    OperationFinished();

                    break;

                case MESSAGE_ID.SKE_DEL_LEV:

                    // A direct level-delete request only asks the UI to confirm.
                    SendUINotification(UINotification.CONFIRM_DELETE_LEVEL);

                    break;

                case MESSAGE_ID.MSG_MODE_IMAGE_VIEW:

                    // The underlay tool edits the view's current underlay, found by ID, with the
                    // UNDER cursor.
                    var imgSktId = GetView().GetUnderlayID();

                    ResetEditOp(new UnderlayOp(this, imgSktId), (int)SketchCursors.UNDER);

                    break;

                case MESSAGE_ID.MSG_MODE_ADD_WALL_OPENING:
                case MESSAGE_ID.MSG_MODE_ADD_WALL_OPENING_HORIZONTALLY:
                case MESSAGE_ID.MSG_MODE_ADD_WALL_OPENING_VERTICALLY:

                    // All three wall-opening modes share one handler, which receives the message
                    // and data.
                    HandleWallOpeningMessage(message, data);

                    break;

                case MESSAGE_ID.MSG_PLACE_MAKE_AS_4_POINTS_PATCH:

                    // data[0] equal to the int 1 starts an exterior-surface op, but only when its
                    // setup is valid; an invalid setup does nothing. Any other data starts a
                    // FreeWallOp with both extra arguments null.
                    if (data != null && data.Count > 0 && data[0] is int && (int)data[0] == 1)
                    {
                        var extOp = new ExteriorSurfaceOp(this, ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch);

                        if (!extOp.IsValidSetup())
                            break;

                        ResetEditOp(extOp);
                        break;
                    }

                    ResetEditOp(new FreeWallOp(this, null, null));

                    break;

                case MESSAGE_ID.MSG_PLACE_WALL_L_SHAPE_FREE_WALL_DOUBLED:

                    // The doubled L-shape wall is a FreeWallOp whose last argument is true.
                    ResetEditOp(new FreeWallOp(this, null, true));
                    break;

                case MESSAGE_ID.MSG_PLACE_MAKE_AS_3D_POINTS_EXT_SURFACE_PATCH:

                    // Same exterior-surface op as the four-point patch with data 1; nothing starts
                    // when its setup is not valid.
                    var exOp = new ExteriorSurfaceOp(this, ExteriorSurface.ExtSurfEditOpType.PlaceOntoSketch);

                    if (!exOp.IsValidSetup())
                        break;

                    ResetEditOp(exOp);

                    break;

                case MESSAGE_ID.SKE_EXTERIOR_SURFACE_RESET:

                    // With no selected objects nothing happens. Otherwise an undo point is taken
                    // and each selected ExteriorSurface is reset.
                    var selsObjs = GetSelectedObjs();

                    if (selsObjs == null)
                        break;

                    AddUndo();

                    foreach (Base obj in selsObjs)
                    {
                        if (obj.IsA(TypeID.ExteriorSurface, false))
                            ((ExteriorSurface)obj).Reset();
                    }

                    // Measurements are then cleared from the active op, the selection is rebuilt,
                    // and measurements are recollected on the select op or the 3D navigator,
                    // whichever is active.
                    _currEditOp.ClearMeasurements();
                    ReSelect();

                    if (_currEditOp == _currSelOp)
                        _currSelOp.ResetMeasurements();
                    else if (_currEditOp == _nav3DOp)
                        _nav3DOp.CollectMeasurements();

                    break;

                case MESSAGE_ID.SKE_SHOW_GRID:

                    // Toggles the grid's extended flag. The new state is also stored in
                    // DocPrefs.Grid when preferences exist.
                    var show = _pView.IsExtDisplayFlagOn(256u);

                    _pView.SetExtDisplayFlag(256u, !show);

                    if (DocPrefs != null)
                        DocPrefs.Grid = !show;

                    SendUINotification(UINotification.INVALIDATE_GRID);
                    SendUINotification(UINotification.INVALIDATE);
                    break;
                case MESSAGE_ID.SKE_SNAP_TO_GRID:

                    // Snap-to-grid only flips the document preference, with no repaint.
                    SktDoc.DocPrefs.SnapGrid = !SktDoc.DocPrefs.SnapGrid;

                    break;

                case MESSAGE_ID.MSG_MODE_UPDATE_ALGORITHM:

                    // When manual update is on, algorithms are run before manual mode is switched
                    // off. Switching manual mode on runs nothing.
                    if (SktDoc.DocPrefs.ManualUpdateAlgorithm)
                        RunAlogorithms();

                    SktDoc.DocPrefs.ManualUpdateAlgorithm = !SktDoc.DocPrefs.ManualUpdateAlgorithm;
                    SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);

                    break;
                case MESSAGE_ID.MSG_SHOW_EDGE:

                    // Besides repainting, the select op rebuilds its measurements when it is the
                    // active op.
                    var isEdgeOn = _pView.IsDisplayFlagOn(16u);

                    _pView.SetDisplayFlag(16u, !isEdgeOn);

                    if (_currEditOp == _currSelOp)
                        _currSelOp.ResetMeasurements();

                    SendUINotification(UINotification.INVALIDATE);

                    break;
                case MESSAGE_ID.MSG_SHOW_ROOM_EDGE:

                    // The toggles from here on share one pattern: read one display or extended
                    // flag, write its inverse, then invalidate the view.
                    var isRoomEdgeOn = _pView.IsExtDisplayFlagOn(16384u);

                    _pView.SetExtDisplayFlag(16384u, !isRoomEdgeOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;
                case MESSAGE_ID.MSG_MEASURE_INT:

                    var isInternalMeasurementsOn = _pView.IsDisplayFlagOn(1073741824u);

                    _pView.SetDisplayFlag(1073741824u, !isInternalMeasurementsOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_DRAW_INTERNAL_ANGLE:

                    var isStaticOn = _pView.IsDisplayFlagOn(8388608u);
                    _pView.SetDisplayFlag(8388608u, !isStaticOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_DRAW_INTERNAL_COURSES:

                    var isInterOn = _pView.IsDisplayFlagOn(16777216u);
                    _pView.SetDisplayFlag(16777216u, !isInterOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_DRAW_AREA_OPENINGS:

                    var isAreaOpeningOn = _pView.IsExtDisplayFlagOn(524288u);
                    _pView.SetExtDisplayFlag(524288u, !isAreaOpeningOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_ITEM_NAMES:

                    var isItemNamesOn = _pView.IsExtDisplayFlagOn(1u);
                    _pView.SetExtDisplayFlag(1u, !isItemNamesOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_MODE_SUPPLY_MSR_TEXT:

                    // Starts typed measurement entry on whichever op is active.
                    CurrentEditOpStartEditMeasurement();

                    break;

                case MESSAGE_ID.MSG_SHOW_WALL_HEIGHTS:

                    var isWallHeightOn = _pView.IsDisplayFlagOn(134217728u);
                    _pView.SetDisplayFlag(134217728u, !isWallHeightOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_FLOOR_DIRECTION:

                    var isFloorDirOn = _pView.IsDisplayFlagOn(268435456u);
                    _pView.SetDisplayFlag(268435456u, !isFloorDirOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_DRAW_AB:

                    var isAbOn = _pView.IsDisplayFlagOn(128u);
                    _pView.SetDisplayFlag(128u, !isAbOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_ROOF_PITCH:

                    var isRoofPitchOn = _pView.IsExtDisplayFlagOn(2u);
                    _pView.SetExtDisplayFlag(2u, !isRoofPitchOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.SKE_ADD_VERTEX:

                    // Besides flipping its flag, this clears selections and returns to the default
                    // op, then refreshes the toolbars.
                    var isVertexOn = _pView.IsDisplayFlagOn(4u);
                    _pView.SetDisplayFlag(4u, !isVertexOn);

                    ClearSelections();
                    ResetEditOp();

                    SendUINotification(UINotification.INVALIDATE, UIUpdateFlags.TOOLBARS);

                    break;

                case MESSAGE_ID.MSG_LABEL_MODE_NONE:

                    // The three label modes are exclusive over flags 128, 2048 and 67108864. NONE
                    // clears all three, AREA sets only 2048, and PERIMETER sets only 67108864.
                    // Flag 128 is the one MSG_DRAW_AB toggles, so choosing any label mode turns it
                    // off.
                    _pView.SetDisplayFlag(128u, false);
                    _pView.SetDisplayFlag(2048u, false);
                    _pView.SetDisplayFlag(67108864u, false);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_LABEL_MODE_AREA:

                    _pView.SetDisplayFlag(128u, false);
                    _pView.SetDisplayFlag(2048u, true);
                    _pView.SetDisplayFlag(67108864u, false);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_LABEL_MODE_PERIMETER:

                    _pView.SetDisplayFlag(128u, false);
                    _pView.SetDisplayFlag(2048u, false);
                    _pView.SetDisplayFlag(67108864u, true);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_SHOW_EDIT_HANDLES:

                    var isHandlesOn = _pView.IsDisplayFlagOn(8192u);
                    _pView.SetDisplayFlag(8192u, !isHandlesOn);

                    SendUINotification(UINotification.INVALIDATE);
                    // The active op updates its edit handles after the repaint request.
                    _currEditOp.UpdateEditHandles();

                    break;

                case MESSAGE_ID.MSG_SHOW_ROOM_PERIMETER:

                    var isWallMsrOn = _pView.IsDisplayFlagOn(256u);
                    _pView.SetDisplayFlag(256u, !isWallMsrOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_DIMENSIONS:

                    var isDimensionsOn = _pView.IsDisplayFlagOn(2097152u);
                    _pView.SetDisplayFlag(2097152u, !isDimensionsOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_MEASURE_EXT:

                    // Flag 2 toggled here is one of the two that MSG_MEASURE_SHOW_ALL forces on.
                    var isExtMeasureOn = _pView.IsDisplayFlagOn(2u);
                    _pView.SetDisplayFlag(2u, !isExtMeasureOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_MODE_ADD_ROOF_VENT:
                case MESSAGE_ID.MSG_MODE_ADD_RAINGUTTER:
                    {
                        // Roof vents and rain gutters act only in plan view. The inner switch maps
                        // each message to the wireline type string given to
                        // ValbenixRoofWireLineOp.
                        if (_pView.Type != View.ViewType.Plan)
                            break;

                        string wireLineType = null;

                        switch (message)
                        {
                            case MESSAGE_ID.MSG_MODE_ADD_ROOF_VENT:
                                wireLineType = "ROOFVENT";
                                break;
                            case MESSAGE_ID.MSG_MODE_ADD_RAINGUTTER:
                                wireLineType = "RAINGUTTER";
                                break;
                        }

                        if (wireLineType == null)
                            break;

                        var wireLineOp = new ValbenixRoofWireLineOp(this, wireLineType);

                        ResetEditOp(wireLineOp);
                    }
                    break;

                case MESSAGE_ID.MSG_INSERT_ITEM:

                    // In camera and 3D elevation views an item is placed by Place3dOp. Elsewhere a
                    // symbol doodad starts, with no data passed.
                    if (_pView.Type == View.ViewType.Camera || _pView.Type == View.ViewType.Elevation3D)
                    {
                        var itemPlaceOp = new Place3dOp(this, message, data, null, null);

                        ResetEditOp(itemPlaceOp);
                        break;
                    }

                    var symbolOp = new InitDoodadOp(this, TypeID.SYMBOL, null, null, null);

                    ResetEditOp(symbolOp);
                    break;

                case MESSAGE_ID.SKE_SCALE:

                    // Scale starts an op. The flips act at once, with true for horizontal.
                    ResetEditOp(new ScaleOp(this));
                    break;

                case MESSAGE_ID.SKE_FLIP_HORIZ:

                    Flip(true);
                    break;

                case MESSAGE_ID.SKE_FLIP_VERT:

                    Flip(false);
                    break;

                case MESSAGE_ID.MSG_ARC_WALL:

                    // Arcing applies only when the selection's ObjectType is Wall. Each wall that
                    // is missing, or that borders a CURVED_ROOM, is skipped.
                    if (_pSelections.ObjectType != TypeID.Wall)
                        break;

                    foreach (var sel in _pSelections)
                    {
                        if (!sel.SktObject.IsA(TypeID.Wall))
                            continue;

                        var wall = (Wall)sel.SktObject;
                        var room0 = wall.GetRoom(0);
                        var room1 = wall.GetRoom(1);
                        // && binds tighter than ||, so arcing is blocked when either adjacent room
                        // exists and is curved. For example, a plain room0 and a CURVED_ROOM room1
                        // give canArc false.
                        var canArc = !(room0 != null && room0.IsA(TypeID.CURVED_ROOM) || room1 != null && room1.IsA(TypeID.CURVED_ROOM));

                        if (!wall.IsMissing() && canArc)
                        {
                            // Each eligible wall's arc state flips, and its control point is set
                            // from the fixed height 6096.0. Algorithms are updated once after the
                            // loop.
                            wall.IsArcedWall = !wall.IsArcedWall;
                            wall.SetArcCntrlPtFromHeight(6096.0);
                        }
                    }

                    UpdateAlgorithms();
                    break;

                case MESSAGE_ID.SKE_ROTATE:
                    {
                        // data[0] sets the angle (default 0), and data[1] the direction,
                        // defaulting to RotateDir's default value. The op is installed with a
                        // false third argument. When SingleClickRotate returns true, the default
                        // op is restored. Reselect, an item-list refresh and finishing the
                        // operation follow either way.
                        var angle = 0;

                        if (data != null && data.Count > 0)
                            angle = (int)data[0];

                        var rotateOp = new RotateOp(this, angle);

                        ResetEditOp(rotateOp, 0, false);

                        var direction = data != null && data.Count > 1 ? (RotateDir)data[1] : default(RotateDir);

                        if (rotateOp.SingleClickRotate(direction == RotateDir.CCW, angle))
                            ResetEditOp();

                        ReSelect();
                        SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.ITEM_LIST);
                        OperationFinished();
                    }
                    break;

                case MESSAGE_ID.SKE_ORIENT:

                    // With data, only the OrientOp constructor runs, receiving data[0]; the
                    // instance is not kept and nothing else happens here.
                    if (data != null && data.Count > 0)
                    {
                        new OrientOp(this, (int)data[0]);
                        break;
                    }

                    // Without data, the first selection is rotated and the op finished, then the
                    // default op is restored, the selection rebuilt and the operation finished.
                    var orientOp = new OrientOp(this);

                    orientOp.RotateOrientation(_pSelections.First().SktObject);
                    orientOp.Finish();

                    ResetEditOp();
                    ReSelect();
                    OperationFinished();
                    break;

                case MESSAGE_ID.SKE_WOP_DOORWAY:
                case MESSAGE_ID.SKE_WOP_WINDOW:
                case MESSAGE_ID.SKE_WOP_MISSING_WALL:

                    // The message value itself, cast to uint, names the new opening type.
                    // Elevation views reselect afterwards.
                    ChangeWopType((uint)message);

                    if (_pView.Type == View.ViewType.Elevation || _pView.Type == View.ViewType.Elevation3D)
                        ReSelect();

                    break;

                case MESSAGE_ID.SKE_VIEW_TOP:
                case MESSAGE_ID.SKE_VIEW_FRONT:
                case MESSAGE_ID.SKE_VIEW_BACK:
                case MESSAGE_ID.SKE_VIEW_LEFT:
                case MESSAGE_ID.SKE_VIEW_RIGHT:
                case MESSAGE_ID.SKE_VIEW_FRONT_LEFT:
                case MESSAGE_ID.SKE_VIEW_FRONT_RIGHT:
                case MESSAGE_ID.SKE_VIEW_BACK_LEFT:
                case MESSAGE_ID.SKE_VIEW_BACK_RIGHT:

                    // Camera presets work only while the 3D navigator op is active; the message
                    // cast to uint picks the preset. In VIEW_3D sketch mode the view then zooms to
                    // extents.
                    if (_currEditOp.OpType != SKT_OP_ID.OP_NAVIGATE_3D)
                        break;

                    ((Nav3dOp)_currEditOp).ResetCamera((uint)message);

                    if (SkMode == SketchMode.VIEW_3D)
                        ZoomExtents();

                    break;

                case MESSAGE_ID.SKE_ELEVATION_VIEW:
                    {
                        // Already in elevation view, nothing happens.
                        if (_pView.Type == View.ViewType.Elevation)
                            break;

                        // From plan or camera view, the current view is cloned with new IDs and
                        // stored under a fixed internal code. Any earlier copy with that code is
                        // deleted first, so at most one such restore view exists. The copy is
                        // marked as not a working view.
                        if (_pView.Type == View.ViewType.Plan || _pView.Type == View.ViewType.Camera)
                        {
                            var restoreView = skDoc.GetView("--Internal Plan View restore from Elevation View--");

                            if (restoreView != null)
                                skDoc.DeleteByID(restoreView.ID);

                            restoreView = _pView.CloneWithNewIDs<View>(null);
                            restoreView.MoveUnder(skDoc);
                            restoreView.Code = "--Internal Plan View restore from Elevation View--";
                            restoreView.IsWorkingView = false;

                            SendUINotification(UINotification.SET_CURSOR, SketchCursors.DEFAULT);
                        }

                        ChangeViewType(message, true);
                    }
                    break;

                case MESSAGE_ID.SKE_ELEVATION_VIEW_3D:
                    {
                        if (_pView.Type == View.ViewType.Elevation3D)
                            break;

                        // The same single restore view is stored as for the 2D elevation, before
                        // the surface is checked.
                        if (_pView.Type == View.ViewType.Plan || _pView.Type == View.ViewType.Camera)
                        {
                            var restoreView = skDoc.GetView("--Internal Plan View restore from Elevation View--");

                            if (restoreView != null)
                                skDoc.DeleteByID(restoreView.ID);

                            restoreView = _pView.CloneWithNewIDs<View>(null);
                            restoreView.MoveUnder(skDoc);
                            restoreView.Code = "--Internal Plan View restore from Elevation View--";
                            restoreView.IsWorkingView = false;

                            SendUINotification(UINotification.SET_CURSOR, SketchCursors.DEFAULT);
                        }

                        var surfaceSide = 0;
                        WallBase elevWall = null;

                        // The surface comes from the last selected object. A WallSurface gives its
                        // wall and side, a RoofWall gives side 0, and anything else stops the case
                        // with the restore view already stored.
                        var lastSel = GetLastSelectedObject();

                        if (lastSel is WallSurface lastSurface)
                        {
                            elevWall = lastSurface.GetWall();
                            surfaceSide = lastSurface.Side;
                        }
                        else if (lastSel is RoofWall roofWall)
                            elevWall = roofWall;
                        else
                            break;

                        // When the surface cannot be set up, the view type does not change.
                        if (!ElevationView3DOp.SetUpCorrectSurface(_pView, elevWall, surfaceSide))
                            break;

                        // Once set up, the view-type notification and ViewChanged run, then the 3D
                        // navigator becomes active and the toolbars and bottom bar refresh. No
                        // undo point is taken here, and selections are kept.
                        SendUINotification(UINotification.VIEW_TYPE_CHANGE);

                        ViewChanged(false);

                        ResetEditOp(new Nav3dOp(this));

                        SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
                        SendUINotification(UINotification.UPDATE_BOTTOM_BAR, null);
                    }
                    break;

                case MESSAGE_ID.SKE_CAMERA_VIEW:

                    // Switching to camera view also refreshes the window menu.
                    ChangeViewType(message, true);
                    SendUINotification(UINotification.UPDATE_WINDOW_MENU);
                    break;

                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_COMPASS_SWITCHED_TO_OTHER_TAB:

                    // Only a RenderBase3d engine is made current; other engines are left alone.
                    var renderEngine = Engine as RenderBase3d;

                    if (renderEngine == null)
                        break;

                    renderEngine.MakeCurrent(ViewIsSuperDetail);
                    break;

                case MESSAGE_ID.MSG_CHANGE_VIEW_PARAMETERS:

                    ChangeViewParameters(data);
                    break;

                case MESSAGE_ID.SKE_PLAN_VIEW:

                    // The arrow cursor is set before the view changes, and the select prim is
                    // refreshed after.
                    SendUINotification(UINotification.SET_CURSOR, SketchCursors.ARROW);
                    ChangeViewType(message, true);
                    RefreshSelectPrim();
                    break;

                case MESSAGE_ID.MSG_MEASURE_SHOW_ALL:

                    // Show-all only forces flags 2 and 32 on; it never turns anything off.
                    _pView.SetDisplayFlag(2u, true);
                    _pView.SetDisplayFlag(32u, true);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_MEASURE_MODE_INSIDE:

                    // Inside, outside and both set flags 512 and 1024 as (on, off), (off, on) and
                    // (on, on). SKE_MEASUREMENT_MODE uses the same mapping.
                    _pView.SetDisplayFlag(512u, true);
                    _pView.SetDisplayFlag(1024u, false);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_MEASURE_MODE_OUTSIDE:

                    _pView.SetDisplayFlag(512u, false);
                    _pView.SetDisplayFlag(1024u, true);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_MEASURE_MODE_BOTH:

                    _pView.SetDisplayFlag(512u, true);
                    _pView.SetDisplayFlag(1024u, true);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.MSG_REVERSE_ELEVATION:
                    {
                        // Reversing a 3D elevation picks the other side by this rule:
                        // ViewedSurface 1 gives 0, and any other value gives 1.
                        if (_pView.Type == View.ViewType.Elevation3D)
                        {
                            var elevWall = SktDoc.GetByID<WallBase>(_pView.ElevationWallID);

                            if (elevWall == null)
                                break;

                            var otherSide = elevWall.ViewedSurface == 1 ? 0 : 1;

                            // When the other side cannot be set up, the dispatcher is re-entered
                            // with SKE_PLAN_VIEW. The repaint, clearing of selections and return
                            // to the default op follow either way.
                            if (!ElevationView3DOp.SetUpCorrectSurface(_pView, elevWall, otherSide))
                                SendSketchMessage(MESSAGE_ID.SKE_PLAN_VIEW);

                            SendUINotification(UINotification.INVALIDATE);
                            ClearSelections();
                            ResetEditOp();
                            break;
                        }

                        if (_pView.Type != View.ViewType.Elevation)
                            break;

                        var trans = new Transform();
                        var revTrans = new Transform();

                        var wall = SktDoc.GetByID<WallBase>(_pView.ElevationWallID);

                        // ElevationReverse runs even when the wall is not found.
                        ElevationReverse();

                        if (wall != null)
                        {
                            // With a wall, the new side follows the same rule as above. Fresh
                            // transforms for that side are written to the wall, both the view and
                            // the wall record the side, and the wall's elevation objects are
                            // transformed.
                            var newSide = wall.ViewedSurface == 1 ? 0 : 1;

                            wall.GetElevationTransforms(trans, revTrans, newSide);
                            wall.ElevationTrans = trans;
                            wall.ElevationRevTrans = revTrans;
                            _pView.ElevationWallSurface = newSide;
                            wall.ViewedSurface = newSide;
                            wall.ViewedInElevation = true;
                            wall.TransformElevationObjects(trans, newSide, false);
                        }

                        SendUINotification(UINotification.INVALIDATE);
                        ClearSelections();
                        ResetEditOp();
                    }
                    break;

                case MESSAGE_ID.MSG_ADD_COMPASS:
                    {
                        // The compass is placed by a PasteOp whose source is MSG_ADD_COMPASS, with
                        // no fake mouse move afterwards.
                        var compassPaste = new PasteOp(this, EDIT_MODE.EM_NORMAL, false, false, false);

                        compassPaste.SetPasteDoc((int)MESSAGE_ID.MSG_ADD_COMPASS, 0);

                        ResetEditOp(compassPaste);
                    }
                    break;

                case MESSAGE_ID.SKE_NEXT_LEVEL:
                case MESSAGE_ID.SKE_PREV_LEVEL:

                    // One handler serves both directions: true for next, false for previous.
                    NextLevel(message == MESSAGE_ID.SKE_NEXT_LEVEL);
                    break;

                case MESSAGE_ID.SKE_MULTI_SELECT:

                    // These three mode toggles flip a controller field only, with no UI
                    // notification.
                    _isMultiSelectMode = !_isMultiSelectMode;
                    break;

                case MESSAGE_ID.MSG_SHIFT_MODE:

                    _isShiftMode = !_isShiftMode;
                    break;

                case MESSAGE_ID.SKE_COPY_MODE:

                    _isCopyMode = !_isCopyMode;
                    break;

                case MESSAGE_ID.MSG_RUN_ALGORITHMS:

                    // Running algorithms on request applies only in manual-update mode; in
                    // automatic mode the message does nothing.
                    if (SktDoc.DocPrefs.ManualUpdateAlgorithm)
                        RunAlogorithms();

                    break;

                case MESSAGE_ID.MSG_CREATE_ROOF:

                    // One undo point covers roof creation for every selected Room; other selected
                    // types are skipped.
                    AddUndo();

                    foreach (var sel in _pSelections)
                    {
                        if (sel.SktObject.IsA(TypeID.Room))
                            ((Room)sel.SktObject).CreateRoof();
                    }

                    ViewChanged();
                    break;

                case MESSAGE_ID.MSG_CANCEL_MODE:

                    // reset mode

                    ResetEditOp();

                    break;

                case MESSAGE_ID.MSG_UPDATE_TOOLBARS:

                    SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
                    break;

                case MESSAGE_ID.SKE_MEASUREMENT_MODE:

                    // data[0] picks the measurement sides: 0 is inside only, 1 is outside only,
                    // and any other value, for example 2, is both.
                    if ((int)data[0] == 0)
                    {
                        _pView.SetDisplayFlag(512u, true);
                        _pView.SetDisplayFlag(1024u, false);
                    }
                    else if ((int)data[0] == 1)
                    {
                        _pView.SetDisplayFlag(512u, false);
                        _pView.SetDisplayFlag(1024u, true);
                    }
                    else
                    {
                        _pView.SetDisplayFlag(512u, true);
                        _pView.SetDisplayFlag(1024u, true);
                    }

                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_LABEL_FONT:

                    // Convert.ToInt32 accepts any convertible value and rounds to even; for
                    // example, a double 10.6 gives 11 and 10.5 gives 10.
                    _pView.BaseFontPoints = Convert.ToInt32(data[0]);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_MEASUREMENT_FONT:

                    _pView.MsrFontPoints = Convert.ToInt32(data[0]);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_MEASUREMENT_ROUNDING:

                    // data[0] must be a boxed double here. Unboxing a boxed int throws
                    // InvalidCastException, unlike the Convert used by the font cases.
                    _pView.MsrRounding = (double)data[0];

                    if (_currEditOp == _currSelOp)
                        _currSelOp.ResetMeasurements();

                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_ROOF_MEASUREMENT_ROUNDING:

                    // The roof rounding value is stored with no repaint or measurement rebuild.
                    _pView.RoofMsrRounding = (double)data[0];
                    break;

                case MESSAGE_ID.SKE_DISPLAY_TIP:

                    // Flips the tip-box extended flag and refreshes the tip box.
                    var isTipBoxOn = _pView.IsExtDisplayFlagOn(16u);
                    _pView.SetExtDisplayFlag(16u, !isTipBoxOn);

                    SendUINotification(UINotification.UPDATE_TIP_BOX);
                    break;

                case MESSAGE_ID.MSG_REFRESH_SELECTION:

                    RefreshSelectPrim();
                    break;

                case MESSAGE_ID.SKE_COMBINE_ROOMS:

                    // The combine result goes to the UI unchanged.
                    var combineResult = CombineRooms(true);

                    SendUINotification(UINotification.COMBINE_ROOMS, combineResult);
                    break;

                case MESSAGE_ID.SKE_SEPARATE_ROOMS:
                    {
                        string itemsName;
                        var selType = _pSelections.ObjectType;

                        // The word used by the separate dialog depends on the selection's
                        // ObjectType: Roof2 gives subroofs, RoofWireFace gives faces, and anything
                        // else gives subrooms.
                        if (selType == TypeID.Roof2)
                            itemsName = RC.GetStr("SUBROOFS");
                        else if (selType == TypeID.RoofWireFace)
                            itemsName = RC.GetStr("FACES");
                        else
                            itemsName = RC.GetStr("SUBROOMS");

                        SendUINotification(UINotification.SEPARATE_ROOMS, itemsName);
                    }
                    break;

                case MESSAGE_ID.MSG_ACTION_ADD_ITEMS_TO_ESTIMATE:

                    SendUINotification(UINotification.ADD_ITEMS_TO_ESTIMATE);
                    break;

                case MESSAGE_ID.SKE_ROOF_HEIGHT:

                    SendUINotification(UINotification.SHOW_ROOF_HT_DLG);
                    break;

                case MESSAGE_ID.SKE_CUSTOM_ROOF_DLG:

                    SendUINotification(UINotification.SHOW_CUSTOM_ROOF_DLG);
                    break;

                case MESSAGE_ID.MSG_ACTION_LINE_THE_INSIDE_OF_WALLS:
                    {
                        SendUINotification(UINotification.SHOW_GENERATE_EXT_WALLS_DLG);

                    }
                    break;

                case MESSAGE_ID.MSG_1_ACTION_LINE_THE_INSIDE_OF_WALLS:
                    {
                        SendUINotification(UINotification.SHOW_GENERATE_EXT_WALLS_DLG2);

                    }
                    break;

                case MESSAGE_ID.SKE_CHANGE_EXTERIOR_WALL_WIDTH:
                    {
                        SendUINotification(UINotification.SHOW_CHANGE_EXT_WALLS_WIDTH_DLG);

                    }
                    break;

                case MESSAGE_ID.MSG_ACTION_3_IMPORT_ROOF_BETA_3D_DATA:
                    {
                        // The SHOW_IMPORT_ROOF cases differ only in the bool array they pass:
                        // {false, true}, {true, false}, {false, false, true} and {false, false}.
                        // How the receiver reads the array lies outside this method.
                        SendUINotification(UINotification.SHOW_IMPORT_ROOF, new bool[] { false, true });
                      
                    }
                    break;

                case MESSAGE_ID.MSG_ACTION_3_IMPORT_ROOF_ALPHA_3D_DATA:
                    {                        
                        SendUINotification(UINotification.SHOW_IMPORT_ROOF, new bool[] { true, false });
                       
                    }
                    break;

                case MESSAGE_ID.MSG_ACTION_3_IMPORT_ROOF_ITEMS_3D_DATA:
                    {
                        SendUINotification(UINotification.SHOW_IMPORT_ROOF, new bool[] { false, false, true });                        
                    }
                    break;
                case MESSAGE_ID.MSG_MODE_ADD_FLOOD_LINE_BACKGROUND_IMAGE:
                    {
                        int RefID = -1;

                        if (data != null && data.Count > 0)
                        {
                            RefID = (int)data[0];
                        }

                        SendUINotification(UINotification.IMPORT_UNDERLAY_IMAGE, RefID);
                    }
                    break;
                case MESSAGE_ID.SKE_INVERT_IMAGE:
                    {
                        SendUINotification(UINotification.INVERT_UNDERLAY_IMAGE);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_4_DERIVE_ROOF_STRUCTURES_FROM_EXTERIOR_SURFACES:
                    {
                        SendUINotification(UINotification.SHOW_IMPORT_ROOF, new bool[] { false, false });
                    }
                    break;
                
                case MESSAGE_ID.MSG_ACTION_3_REIMPORT_ROOF_USING_ALPHA_3D_DATA:
                    {
                        // Reimport passes false for the alpha data and true for the beta data.
                        ExportRoofAndReImport(false);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_3_1_REIMPORT_ROOF_USING_BETA_3D_DATA:
                    {
                        ExportRoofAndReImport(true);
                    }
                    break;
                case MESSAGE_ID.SKE_EXPORT_ROOF_ANNOTATION_TO_EXCEL:
                    {
                        SendUINotification(UINotification.EXPORT_ROOF);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_3_6_EXPORT_ROOF_ANNOTATION_TO_PDF:
                    {
                        SendUINotification(UINotification.EXPORT_ROOF_ANNOTATION_TO_EXCEL);
                    }
                    break;
                case MESSAGE_ID.SKE_PRINT_LEVEL:
                    {
                        SendUINotification(UINotification.SHOW_PRINT_LEVEL);
                    }
                    break;
                case MESSAGE_ID.SKE_ABOUT:
                    {
                        // Placeholders are filled by plain string replacement, not string.Format.
                        // {0} gets the current year and {1} the document version, and a literal
                        // backslash-n pair in the resource becomes a real line break.
                        var aboutInfo = Sketch.Data.Res.RC.GetStr("WKSP_SKE_ABOUT");

                        aboutInfo = aboutInfo.Replace("{0}", DateTime.Now.Year.ToString());
                        aboutInfo = aboutInfo.Replace("{1}", SktDoc.Version.ToString());
                        aboutInfo = aboutInfo.Replace("\\n", "\n");

                        SendUINotification(UINotification.INFO_MESSAGE, aboutInfo);
                    }
                    break;
                case MESSAGE_ID.SKE_DEBUG_SHOW_GROUPING:
                    {
                        SendUINotification(UINotification.DEBUG_SHOW_GROUPING);
                    }
                    break;
                case MESSAGE_ID.SKE_GENERATE_SYM_IMAGE:
                    {
                        SendUINotification(UINotification.SYMBOL_IMAGE_GENERATE);
                    }
                    break;
                case MESSAGE_ID.SKE_TEST_NEW_SYMBOL:
                    {
                        SendUINotification(UINotification.TEST_NEW_SYMBOL);
                    }
                    break;
                case MESSAGE_ID.SKE_UIR_RECORD:
                    {
                        // Autosave is disabled before recording starts.
                        SendUINotification(UINotification.DISABLE_AUTOSAVE);
                        SendUINotification(UINotification.DEBUG_RECORD);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_2_SHOW_UIR_BARCODES:
                    {
                        SendUINotification(UINotification.UIR_LOAD);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_5_LAYER_PROPERTIES:
                    {
                        // SHOW_LEVEL_PROPS receives true, false or null depending on which of the
                        // three messages arrived.
                        SendUINotification(UINotification.SHOW_LEVEL_PROPS, true);
                    }
                    break;
                case MESSAGE_ID.SKE_EDIT_LEV:
                    {
                        SendUINotification(UINotification.SHOW_LEVEL_PROPS, false);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_9_LEVEL_PROPERTIES:
                    {
                        SendUINotification(UINotification.SHOW_LEVEL_PROPS, null);
                    }
                    break;

                case MESSAGE_ID.SKE_TOGGLE_PROPOSED:
                    {
                        // SKE_TOGGLE_PROPOSED passes StructureType.Existing, and
                        // SKE_TOGGLE_EXISTING passes StructureType.Proposed.
                        SendUINotification(UINotification.CHANGE_EXISTING_PROPOSED, StructureType.Existing);
                    }
                    break;
                case MESSAGE_ID.SKE_TOGGLE_EXISTING:
                    {
                        SendUINotification(UINotification.CHANGE_EXISTING_PROPOSED, StructureType.Proposed);
                    }
                    break;

                case MESSAGE_ID.MSG_ADD_THIS_OBJECTS_EXISTING_CONDITION:
                    {
                        SendUINotification(UINotification.COPY_EXISTING);
                    }
                    break;
                case MESSAGE_ID.SKE_SHOW_FLOORING_CUTS_WINDOW:
                    {
                        SendUINotification(UINotification.SHOW_FLOORING_CUTS);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_8_LABEL:
                    {
                        SendUINotification(UINotification.RENAME);
                    }
                    break;
                case MESSAGE_ID.SKE_PROPERTIES:
                    {
                        // The popup position is computed before the properties notification. The
                        // selection is then rebuilt and the dimensioned-dialog flags of selected
                        // objects are turned off.
                        PointD point = GetPropertiesDisplayPoint();

                        SendUINotification(UINotification.SHOW_PROPS, point);
                        ReSelect();
                        TurnOffDimensionedDialogFlagsForSelected();
                    }
                    break;

                case MESSAGE_ID.MSG_SHOW_GLOBAL_ESTIMATE_VALUES:
                    {
                        SendUINotification(UINotification.GLOBAL_EST_CHANGE);
                    }
                    break;
                case MESSAGE_ID.SKE_DOC_PREFERENCES:
                    {
                        SendUINotification(UINotification.SHOW_DOC_PREFS);
                    }
                    break;
                case MESSAGE_ID.SKE_USER_PREFERENCES:
                    {
                        // The prefs dialog receives data first. The apply-on-restart note appears
                        // only when data[1] is a boxed true; null or any other type shows nothing.
                        SendUINotification(UINotification.SHOW_USER_PREFS, data);
                        bool? viaPrefsDlg = data[1] as bool?;
                        if (viaPrefsDlg == true)
                            SendUINotification(UINotification.INFO_MESSAGE, RC.GetStr("SKT_USER_PREFS_APPLY_ON_RESTART"));
                    }
                    break;
                case MESSAGE_ID.MSG_REPORT_ERROR:
                    {
                        SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("SKT_PDF_REPORT_FAILED"));
                    }
                    break;
                case MESSAGE_ID.MSG_EMAIL_ERROR:
                    {
                        // data[0] is forwarded as the warning text.
                        SendUINotification(UINotification.WARNING_MESSAGE, data[0]);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_1_FILE_CREATE:
                    {
                        // The export notifications differ only in the ExportType passed.
                        SendUINotification(UINotification.EXPORT_LEVEL, ExportType.SKETCH_XML);
                    }
                    break;

                case MESSAGE_ID.MSG_ACTION_1_EXPORT_XML_PD:
                    {
                        SendUINotification(UINotification.EXPORT_LEVEL, ExportType.XML_PD);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_1_EXPORT_CWF2SKXML:
                    {
                        SendUINotification(UINotification.EXPORT_LEVEL, ExportType.CWF2SKXML);
                    }
                    break;
                case MESSAGE_ID.SKE_SAVE_VIEW:
                    {
                        SendUINotification(UINotification.SAVE_VIEW);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_7_LOAD_VIEW_DEFAULT:
                case MESSAGE_ID.MSG_ACTION_7_LOAD_VIEW_NORMAL:
                    {
                        // Both load-view actions pass null as the slot.
                        SendUINotification(UINotification.LOAD_VIEW, null);
                    }
                    break;
                case MESSAGE_ID.SKE_LOAD_VIEW_1:
                case MESSAGE_ID.SKE_LOAD_VIEW_2:
                case MESSAGE_ID.SKE_LOAD_VIEW_3:
                case MESSAGE_ID.SKE_LOAD_VIEW_4:
                case MESSAGE_ID.SKE_LOAD_VIEW_5:
                case MESSAGE_ID.SKE_LOAD_VIEW_6:
                case MESSAGE_ID.SKE_LOAD_VIEW_7:
                case MESSAGE_ID.SKE_LOAD_VIEW_8:
                case MESSAGE_ID.SKE_LOAD_VIEW_9:
                case MESSAGE_ID.SKE_LOAD_VIEW_10:
                    {
                        // The slot is the offset from SKE_LOAD_VIEW_1 in the enum. SKE_LOAD_VIEW_1
                        // gives 0, and the others give their distance from it in the enum's order.
                        SendUINotification(UINotification.LOAD_VIEW, (int)message - (int)MESSAGE_ID.SKE_LOAD_VIEW_1);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_6_VIEW_PREFERENCES:                    
                    {
                        SendUINotification(UINotification.SHOW_VIEW_PROPS);
                    }
                    break;
                case MESSAGE_ID.SKE_LOAD_TEMPLATE:
                    {
                        SendUINotification(UINotification.SHOW_LOAD_TEMPLATE, data);
                    }
                    break;
                case MESSAGE_ID.SKE_SAVE_TEMPLATE:
                    {
                        SendUINotification(UINotification.SHOW_SAVE_TEMPLATE);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_5_VIEW_XML:
                    {
                        SendUINotification(UINotification.SHOW_INSPECT_SKETCH);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_6_DESIGNED_PIECES:
                    {
                        SendUINotification(UINotification.SHOW_MACRO_LIST, data);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_6_CREATE_NEW_MACRO:
                    {
                        // The host saves a macro for its current group ID.
                        IHost.SaveMacro(IHost.CurrentGrpID);
                    }
                    break;
                case MESSAGE_ID.MSG_MOUSE_RIGHT:
                    {
                        SendUINotification(UINotification.SHOW_PROPERTIES_POPUP);
                    }
                    break;
                case MESSAGE_ID.SKE_SKETCH_DELETE:
                    {
                        SendUINotification(UINotification.CONFIRM_DELETE_SKETCH_DOC);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_5_RENAME_DOC:
                case MESSAGE_ID.SKE_RENAME_SKETCH_DOC:
                    {
                        SendUINotification(UINotification.SHOW_RENAME_SKETCH);
                    }
                    break;
                case MESSAGE_ID.SKE_ADD_NEW_SKETCH:
                    {
                        SendUINotification(UINotification.ADD_NEW_SKETCH);
                    }
                    break;
                case MESSAGE_ID.SKE_SKETCH_SPLIT_HORIZONTAL:
                    {
                        // data is replaced by a new one-item list, 0 for horizontal and 1 for
                        // vertical. Only the parameter is reassigned, so the caller's list is
                        // untouched.
                        data = new List<object>();
                        data.Add(0);
                        SendUINotification(UINotification.SPLIT_SKETCH_SCREEN, data);
                    }
                    break;
                case MESSAGE_ID.SKE_SKETCH_SPLIT_VERTICAL:
                    {
                        data = new List<object>();
                        data.Add(1);
                        SendUINotification(UINotification.SPLIT_SKETCH_SCREEN, data);
                    }
                    break;
                case MESSAGE_ID.SKE_SKETCH_EXIT_SPLIT:
                    {
                        SendUINotification(UINotification.EXIT_SPLIT_MODE, data);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_2_ROOF_HEIGHT:
                    {
                        SendUINotification(UINotification.ROOF_FACE_HEIGHT, null);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_5_ROOF_UI_GEN_REGRESSION_TEST:
                    {
                        SendUINotification(UINotification.UI_RI_REGRESSION_TEST, null);
                    }
                    break;
                case MESSAGE_ID.MSG_ACTION_6_ROOF_REGRESSION_TEST:
                    {
                        SendUINotification(UINotification.NOUI_RI_REGRESSION_TEST, data);
                    }
                    break;
                case MESSAGE_ID.MSG_ROTATE_TO_0_DEGREES:
                case MESSAGE_ID.MSG_ROTATE_TO_90_DEGREES:
                    // Stair rotation applies only while a StairFlightOp is active; true means
                    // rotate to 0 degrees.
                    var stairOp = _currEditOp as StairFlightOp;

                    if (stairOp == null)
                        break;

                    stairOp.RotateStair(message == MESSAGE_ID.MSG_ROTATE_TO_0_DEGREES);
                    break;

                case MESSAGE_ID.SKE_ANIMATION:

                    StartAnimation();

                    break;

                case MESSAGE_ID.MSG_DEBUG_SHOW_EXTERNAL_MEASUREMENTS:

                    var isExternalMeasurementsOn = _pView.IsExtDisplayFlagOn(512u);
                    _pView.SetExtDisplayFlag(512u, !isExternalMeasurementsOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_INTERNAL_MEASUREMENTS:

                    var isInternalMsrOn = _pView.IsExtDisplayFlagOn(2097152u);
                    _pView.SetExtDisplayFlag(2097152u, !isInternalMsrOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_IMAGE_FOR_DEBUG:

                    var isForDebugOn = _pView.IsExtDisplayFlagOn(32768u);
                    _pView.SetExtDisplayFlag(32768u, !isForDebugOn);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_DEBUG_CLEAR_ALL_GRAPHICS:

                    // The clear-all-graphics processor runs whether the flag was just turned on or
                    // off.
                    var isClearGraphicsOn = _pView.IsExtDisplayFlagOn(4194304u);
                    _pView.SetExtDisplayFlag(4194304u, !isClearGraphicsOn);

                    new ClearAllGraphicsProcessor().Process(SktDoc);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.MSG_SHOW_3D_DATA_PD_ACTION_WALL_ROOF_WIRELINE_TO_EXT:
                    {
                        // Converts wireframes to roofs, while the vertices action creates exterior
                        // surfaces from wireframes and then refreshes the select prim.
                        ConvertWireframe2sToRoofs();
                    }
                    break;
                case MESSAGE_ID.MSG_SHOW_3D_DATA_PD_ACTION_WALL_ROOF_WIRELINE_TO_VERTICES:
                    {
                        ExteriorSurface.CreateExteriorsFromRwf2(skDoc);
                        RefreshSelectPrim();
                    }
                    break;

                case MESSAGE_ID.SKE_ADD_EXT_LEVEL:

                    // AddExteriorLevel may return null. The new level is added to the scripter
                    // only when the items tab is selected.
                    var lvlSelected = Level.AddExteriorLevel(GetDoc());

                    if(lvlSelected != null && IsValbenixItemsTabSelected)
                        AddObjToScripter(lvlSelected.ID);

                    // The current level changes only when a level was returned.
                    if (lvlSelected != null)
                        SetCurrentLevel((long)lvlSelected.ID);
                    SendUINotification(UINotification.UPDATE_LEVELS_TAB);

                    break;            

                case MESSAGE_ID.MSG_SHOW_ALL_LEVELS_AND_FRAMING:

                    // The selective-view cases work on bit pairs 1/2, 4/8, 16/32, 64/128 and
                    // 256/512. A show case clears both bits of its pair, and an only case sets one
                    // and clears its partner, so these messages never leave both bits of a pair
                    // set. Each case also clears selections and the active op's measurements; with
                    // no view nothing happens.
                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(1u, false);
                        _pView.SetSelectiveViewFlag(2u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_FLOOR_FRAMING:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(1u, true);
                        _pView.SetSelectiveViewFlag(2u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_ROOF_FRAMING:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(2u, true);
                        _pView.SetSelectiveViewFlag(1u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_HIPS_VALLEYS_AND_RIDGES:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(4u, false);
                        _pView.SetSelectiveViewFlag(8u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }
                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_RIDGES:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(4u, true);
                        _pView.SetSelectiveViewFlag(8u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_HIP_VALLEY:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(8u, true);
                        _pView.SetSelectiveViewFlag(4u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_DOORS_AND_WINDOWS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(16u, false);
                        _pView.SetSelectiveViewFlag(32u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;
                case MESSAGE_ID.MSG_SHOW_ONLY_WINDOWS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(16u, true);
                        _pView.SetSelectiveViewFlag(32u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_DOORS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(32u, true);
                        _pView.SetSelectiveViewFlag(16u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_FLOOR_TAGS_AND_PLAN_ANNOTATIONS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(64u, false);
                        _pView.SetSelectiveViewFlag(128u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }
                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_PLAN_ANNOTATIONS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(64u, true);
                        _pView.SetSelectiveViewFlag(128u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }
                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_FLOOR_TAGS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(128u, true);
                        _pView.SetSelectiveViewFlag(64u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }
                    break;

                case MESSAGE_ID.MSG_SHOW_WALLS_AND_ROOMS_TAGS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(256u, false);
                        _pView.SetSelectiveViewFlag(512u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_ROOMS_TAGS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(256u, true);
                        _pView.SetSelectiveViewFlag(512u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_WALLS_TAGS:

                    if (_pView != null)
                    {
                        _pView.SetSelectiveViewFlag(512u, true);
                        _pView.SetSelectiveViewFlag(256u, false);
                        ClearSelectionsAndMeasurementsFromCurrentEditOp();
                        SendUINotification(UINotification.INVALIDATE);
                    }

                    break;

                case MESSAGE_ID.MSG_TOGGLE_PROXIMITY_WARNING:
                    {
                        if (_pView == null)
                            break;

                        // The new state is computed first. Turning proximity warnings on validates
                        // the current level through the active op, if any; turning them off clears
                        // every validation display on the document.
                        var isProximityOn = !_pView.IsExtDisplayFlagOn(1024u);

                        _pView.SetExtDisplayFlag(1024u, isProximityOn);

                        if (isProximityOn)
                        {
                            if (_currEditOp != null)
                            {
                                var validationLevel = GetCurrentLevel();
                                _currEditOp.DoValidationRegularDoc(_pView, validationLevel, null, false);
                            }
                        }
                        else
                        {
                            SktDoc.ClearAllValidationErrorDisplayInfos();
                        }
                        SendUINotification(UINotification.INVALIDATE);
                    }
                    break;

                case MESSAGE_ID.MSG_TOGGLE_VALIDATIONS:

                    // Needs a view and data whose first item is a ValidationFlags.
                    if (_pView == null || data == null)
                        break;

                    var isRegressedOn = false;
                    // Both regular and regression validation run on every level, and |= keeps any
                    // true result. A failed cast or any exception ends the work with the value so
                    // far; a failed cast of data[0] yields false, since it happens before any
                    // level runs.
                    try
                    {
                        var validationFlags = (Sketch.Busi.EditPrimitive.ValidationFlags)data[0];

                        foreach (var level in SktDoc.GetAllLevels())
                        {
                            isRegressedOn |= _currEditOp.DoValidationRegularDoc(_pView, level, null, false, validationFlags);
                            isRegressedOn |= _currEditOp.DoRegressionValidation(_pView, level, null, false, validationFlags);

                        }

                    }
                    catch (Exception)
                    { 
                    }

                    // This case returns the validation result directly instead of bDone.
                    return isRegressedOn;

                case MESSAGE_ID.MSG_GE_GET_ROOF_ANNOTATIONS:

                    if (_pView == null || data == null)
                        break;

                    // data must hold three boxed doubles. Each level adds its squares total to
                    // data[0] and its average slope to data[1], and counts itself in data[2] when
                    // either value is positive. For example, starting from [0, 0, 0] with levels
                    // (10, 4) and (0, 0) gives [10, 4, 1]. Any exception stops silently with what
                    // was written so far.
                    try 
                    { 
                        foreach (var level in SktDoc.GetAllLevels())
                        {
                            var roofAnn = level.GetRoofAnnotationInfo();

                            double x = (double)data[0];
                            double y = (double)data[1];
                            double z = (double)data[2];

                            x += roofAnn.SquaresTotal;
                            y += roofAnn.AverageSlope;

                            if (roofAnn.SquaresTotal > 0 || roofAnn.AverageSlope > 0)
                                z++;

                            data[0] = x;
                            data[1] = y;
                            data[2] = z;
                        }                        
                    }
                    catch (Exception)
                    {                        
                    }
                    break;

                case MESSAGE_ID.SKE_IMAGE_ENTER:
                case MESSAGE_ID.SKE_IMAGE_EXIT:

                    var isEntering = message == MESSAGE_ID.SKE_IMAGE_ENTER;

                    if (isEntering)
                    {
                        // Entering loads image inspection when the current level lacks inspection
                        // data or a geo map. When that load fails, a warning is shown and nothing
                        // else changes.
                        bool hasLoaded = true;
                        var lastLvl = GetCurrentLevel();

                        if (lastLvl.ImgInspCurrDataIsNull() || lastLvl.GeoSketchMapData == null)
                        {
                            hasLoaded = InitImageInspection(null, null);
                        }

                        if (!hasLoaded)
                        {
                            SendUINotification(UINotification.WARNING_MESSAGE, "No RoofWireFrame imported yet.");
                            break;
                        }
                    }

                    // Entering and exiting both clear the undo history and selections, and set the
                    // image-inspection flag. The UI is sent [isEntering, current object ID,
                    // current texture ID]. Underlay images are then removed from the level and
                    // from the host.
                    ClearUndo();
                    ClearSelections();

                    SetExtDisplayFlag(DisplayFlagsExt.ImageInspection, isEntering);

                    var currLvl = GetCurrentLevel();

                    var enterImageModeData = new List<object>();
                    enterImageModeData.Add(isEntering);
                    enterImageModeData.Add(currLvl.ImgInspGetCurrObjId());
                    enterImageModeData.Add(currLvl.ImgInspGetCurrImgTextureId());

                    SendUINotification(UINotification.NOTIFY_ENTER_IMAGE_MODE,enterImageModeData);

                    currLvl.RemoveAllImgInspectionUnderlayImages();

                    IHost.RemoveAllImportedUnderlayImages();

                    // On entering, the underlay for the current texture is imported when the host
                    // knows its image ID (0 or above). In plan view the object is also marked as
                    // viewed for that texture.
                    if(isEntering)
                    { 
                        var textureId = currLvl.ImgInspGetCurrImgTextureId();

                        int imgID = IHost.GetImageIDByTextureID(textureId);

                        if (imgID >= 0)
                        {
                            SendUINotification(UINotification.IMPORT_UNDERLAY_IMAGE, imgID);
                        }

                        if (IsModeOn(MESSAGE_ID.SKE_PLAN_VIEW))
                        {
                            SetViewedAndUpdateImgInspect(currLvl.ImgInspGetCurrObj(), textureId);
                        }
                    }

                    // Entering ends here; exiting also refreshes the select prim and tip box and
                    // repaints.
                    if (isEntering)
                        break;

                    RefreshSelectPrim();
                    SendUINotification(UINotification.UPDATE_TIP_BOX);
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_IMAGE_NEXT_FACE:
                case MESSAGE_ID.SKE_IMAGE_PREV_FACE:

                    var lvl = GetCurrentLevel();

                    // Underlays are removed before stepping faces. The UI is told of the change
                    // only when the next object is a RoofWireFace.
                    lvl.RemoveAllImgInspectionUnderlayImages();

                    IHost.RemoveAllImportedUnderlayImages();

                    if (lvl.ImgInspGetNextObjInMode(message == MESSAGE_ID.SKE_IMAGE_NEXT_FACE) is RoofWireFace nextFace)
                        SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_FACE_CHANGED, new List<object>() { nextFace.FaceID } );
                    break;
                    
                case MESSAGE_ID.SKE_IMAGE_NEXT_ELEVATION:
                case MESSAGE_ID.SKE_IMAGE_PREV_ELEVATION:

                    var curLv = GetCurrentLevel();

                    curLv.RemoveAllImgInspectionUnderlayImages();

                    IHost.RemoveAllImportedUnderlayImages();

                    bool isNext = message == MESSAGE_ID.SKE_IMAGE_NEXT_ELEVATION;

                    // The step itself is left to the UI, which is sent only the direction flag.
                    SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_NEXT_PREV_ELEVATION, new List<object>() { isNext });

                    break;

                case MESSAGE_ID.SKE_IMAGE_NEXT_IMAGE:
                case MESSAGE_ID.SKE_IMAGE_PREV_IMAGE:

                    var currentLvl = GetCurrentLevel();

                    var texId = currentLvl.ImgInspGetNextImgTextureId(message == MESSAGE_ID.SKE_IMAGE_NEXT_IMAGE);
                    
                    // The image changes only when the next texture differs from the current one.
                    // For example, with a single image the same ID comes back, and nothing is
                    // removed or sent.
                    if (texId != currentLvl.ImgInspGetCurrImgTextureId())
                    {
                        currentLvl.RemoveAllImgInspectionUnderlayImages();
                        IHost.RemoveAllImportedUnderlayImages();
                        SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_IMAGE_CHANGED, new List<object>() { texId });                        
                    }

                    break;

                case MESSAGE_ID.SKE_IMAGE_INSPECTION_PANE_FACE_SELECTION:
                    if (data == null || data.Count != 1)
                        break;

                    var selFaceId = (SktID)data[0];

                    var curLevel = GetCurrentLevel();

                    // Picking the face that is already current does nothing.
                    if (selFaceId == curLevel.ImgInspGetCurrObjId())
                        break;

                    // An undo point is taken unless the pick came from undo.
                    if(!_imgInspectFaceChangedFromUndo)
                        AddUndo();                                            

                    // _imgInspectFaceChanged set here tells the next
                    // MSG_GE_IMAGE_INSPECTION_ODI_SELECT not to push its own undo, so a face pick
                    // followed by an image pick is one undo step.
                    _imgInspectFaceChanged = true;
                    _imgInspectFaceChangedFromUndo = false;

                    // face is null when the ID does not resolve to an IImageInspectable; it is
                    // still passed to ImgInspSetObj. Only a non-null face is selected in camera
                    // mode.
                    var face = ((Base)curLevel).GetByID<Base>(selFaceId) as IImageInspectable;

                    curLevel.ImgInspSetObj(face);

                    if (IsModeOn(MESSAGE_ID.SKE_CAMERA_VIEW) && face != null)
                    {
                        ClearSelections();
                        AddSelection(face as Base);                        
                    }

                    break;

                case MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_POPUP_IMAGE_SELECT:

                    // Both texture IDs must be non-empty strings; other types become null through
                    // as and stop the case.
                    string textureNewId = data[0] as string;
                    string textureOldId = data[1] as string;

                    if (string.IsNullOrEmpty(textureNewId) || string.IsNullOrEmpty(textureOldId))
                        break;

                    ChangeFaceMaterial(textureNewId, textureOldId);

                    break;

                case MESSAGE_ID.SKE_IMAGE_SET_MODE:

                    // Needs an exterior level selected and data[0] an InspectionMode. The mode is
                    // stored on the current level and the default op returns.
                    if (data == null || !IsExtLevelSelected || !(data[0] is InspectionMode mode))
                        break;

                    GetCurrentLevel().ImgInspMode = mode;

                    ResetEditOp();

                    break;

                case MESSAGE_ID.SKE_IMAGE_INSPECTION_PANE_VIEWED_TOGGLED:

                    // Only a texture already present in the current object's ImagesViewed map is
                    // flipped, and its new value is reported to the UI.
                    if (data == null || data.Count != 1 || !(data[0] is string))
                        break;

                    var currTexId = (string)data[0];
                    var currObj = GetCurrentLevel().ImgInspGetCurrObj();

                    if (currObj == null || !currObj.ImagesViewed.ContainsKey(currTexId))
                        break;

                    currObj.ImagesViewed[currTexId] = !currObj.ImagesViewed[currTexId];

                    SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_IMAGE_VIEWED_CHANGED, new List<object>() { currTexId, currObj.ImagesViewed[currTexId] });

                    break;

                case MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_ODI_SELECT:

                    if (data == null || data.Count != 1)
                        break;

                    var selTextureId = (string)data[0];

                    // Undo is skipped when a face pick just took one or when the change comes from
                    // undo. Both flags are then cleared, so a later image pick records its own
                    // step.
                    if (!_imgInspectFaceChanged && !_imgInspectImgChangedFromUndo)
                        AddUndo();

                    _imgInspectImgChangedFromUndo = false;   
                    _imgInspectFaceChanged = false;

                    var inspLevel = GetCurrentLevel();

                    ClearSelections();

                    if (IsModeOn(MESSAGE_ID.SKE_CAMERA_VIEW))
                    {
                        // In camera mode the target is the first selection, falling back to the
                        // level's current inspection object. With neither, the case stops before
                        // the texture changes.
                        var obj = _pSelections.FirstOrDefault()?.SktObject as IImageInspectable;

                        if (obj == null)
                        {
                            obj = inspLevel.ImgInspGetCurrObj();

                            if (obj == null)
                                break;

                            ClearSelections();
                            AddSelection(obj as Base);
                        }

                        // In camera mode the chosen texture goes to the object's floating
                        // rectangle; in other modes the object is marked viewed for it.
                        obj.ImageFloatingRectangle = selTextureId;
                    }
                    else
                    {
                        SetViewedAndUpdateImgInspect(inspLevel.ImgInspGetCurrObj(), selTextureId);
                    }

                    // Then underlays are removed, the texture ID is stored on the level, and the
                    // matching underlay is imported when the host knows an image ID for it.
                    inspLevel.RemoveAllImgInspectionUnderlayImages();

                    IHost.RemoveAllImportedUnderlayImages();

                    inspLevel.ImgInspSetImgTextureId(selTextureId);

                    int imgId = IHost.GetImageIDByTextureID(selTextureId);

                    if (imgId < 0)
                        break;

                    SendUINotification(UINotification.IMPORT_UNDERLAY_IMAGE, imgId);

                    break;

                case MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_SHOW_ODI:

                    var lev = GetCurrentLevel();

                    // This case works in steps. Outside plan mode it only switches to plan view.
                    // In camera mode it does nothing. Otherwise it switches to camera view and
                    // selects the current inspection object with its current texture in the
                    // floating rectangle.
                    if (!IsModeOn(MESSAGE_ID.SKE_PLAN_VIEW))
                    {
                        SendSketchMessage(MESSAGE_ID.SKE_PLAN_VIEW);
                        break;
                    }

                    if (IsModeOn(MESSAGE_ID.SKE_CAMERA_VIEW))
                        break;

                    SendSketchMessage(MESSAGE_ID.SKE_CAMERA_VIEW);

                    var currInspObj = lev.ImgInspGetCurrObj();

                    if (currInspObj == null)
                        break;

                    ClearSelections();
                    AddSelection(currInspObj as Base);
                    currInspObj.ImageFloatingRectangle = lev.ImgInspGetCurrImgTextureId();

                    break;
                case MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_SELECT_FACE_IN_PLAN:
                    if (data == null || data.Count != 1)
                        break;

                    // Face selection from the pane works only in camera mode; data[0], an int, is
                    // used as the face ID.
                    if (!IsModeOn(MESSAGE_ID.SKE_CAMERA_VIEW))
                        break;

                    var index = (int)data[0];

                    var focusedFace = GetFaceByFaceID((SktFaceID)index);

                    if (focusedFace == null)
                        break;

                    ClearSelections();
                    AddSelection(focusedFace);

                    break;

                case MESSAGE_ID.MSG_GE_IMAGE_INSPECTION_FACE_EDIT_MARK:

                    var imgInspectOp = new MarkFaceOp(this);
                    // The face-marking op is installed with its own default cursor.
                    ResetEditOp(imgInspectOp, imgInspectOp.GetDefaultCursor());
                    break;

                case MESSAGE_ID.SKE_IMAGE_IMPORT_GROUND_FILES:
                    SendUINotification(UINotification.PROMPT_IMPORT_GROUND_IMAGES);
                    break;

                case MESSAGE_ID.SKE_SELECT_NORTH_OBJS:
                case MESSAGE_ID.SKE_SELECT_EAST_OBJS:
                case MESSAGE_ID.SKE_SELECT_SOUTH_OBJS:
                case MESSAGE_ID.SKE_SELECT_WEST_OBJS:
                case MESSAGE_ID.MSG_SELECT_OBJECT_BY_COMPASS_NONE:

                    // Compass-direction, material-group and wall-opening selections delegate with
                    // data unchanged.
                    SelectCompassObjs(message, data);
                    break;

                case MESSAGE_ID.MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_WALL_OPENING:
                case MESSAGE_ID.MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_SHINGLE:
                case MESSAGE_ID.MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_SOFFIT:
                case MESSAGE_ID.MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_SIDING:
                case MESSAGE_ID.MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_TILE:

                    SelectMaterialShapeGrouping(message, data);
                    break;

                case MESSAGE_ID.SKE_SELECT_ALL_WINDOWS:

                    SelectFilteredWallOpenings(WOPTypeID.SKT_WOP_WINDOW, data);

                    break;
                case MESSAGE_ID.SKE_SELECT_ALL_DOORS:

                    SelectFilteredWallOpenings(WOPTypeID.SKT_WOP_DOOR, data);

                    break;

                case MESSAGE_ID.MSG_SELECT_ROOF_BY_NAME:
                    // Needs data[0] to be a string, which is used as the roof name.
                    if (data == null || data.Count <= 0)
                        break;

                    if (!(data[0] is string name))
                        break;

                    SelectRoofByName(name);

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_FLOOR_PLAN:
                    // Each filter starts from everything hidden and clears only its listed
                    // selective-view bits. These cases send PAINT, not INVALIDATE.
                    _pView.SelectiveViewHideAll();
                    _pView.SetSelectiveViewFlag(2u, false);
                    SendUINotification(UINotification.PAINT);

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_WALLS_AND_STAIRS:
                    _pView.SelectiveViewHideAll();
                    _pView.SetSelectiveViewFlag(2u, false);
                    _pView.SetSelectiveViewFlag(8u, false);
                    _pView.SetSelectiveViewFlag(32u, false);
                    SendUINotification(UINotification.PAINT);

                    break;

                case MESSAGE_ID.MSG_SHOW_ONLY_ROOMS_AND_STAIRS:
                    _pView.SelectiveViewHideAll();
                    _pView.SetSelectiveViewFlag(8u, false);
                    _pView.SetSelectiveViewFlag(32u, false);
                    SendUINotification(UINotification.PAINT);

                    break;

                case MESSAGE_ID.SKE_FILTER_SHOW_ALL:

                    // Showing all clears the selective-view state and repaints.
                    _pView.SelectiveViewShowAll();
                    SendUINotification(UINotification.PAINT);

                    break;

                case MESSAGE_ID.MSG_MODE_IMAGE_INSPECTION_IMAGE_SAVE_TO_STORE:

                    // When data is null, or data[0] is not a List of strings, null is passed on.
                    // Image mode is then re-entered through the dispatcher, which loads inspection
                    // data when needed.
                    var pathsToLoad = data?[0] as List<string>;

                    GetCurrentLevel().ImageInspectionAddImages(pathsToLoad);

                    SendSketchMessage(MESSAGE_ID.SKE_IMAGE_ENTER);

                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_MANUAL:

                    var op = new ImageInspectionAlignmenManualOp(this);

                    ResetEditOp(op);

                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT:

                    // Starting point-to-point alignment while already in align mode does nothing.
                    if (IsImageAlignMode)
                        break;

                    // Order: switch to camera view, install the op, announce align mode, refresh
                    // the bottom bar, ask the UI for existing model points, then zoom the view to
                    // its extents.
                    SendSketchMessage(MESSAGE_ID.SKE_CAMERA_VIEW);

                    var p2pOp = new ImageInspectionAlignmentPointToPointOp(this);

                    ResetEditOp(p2pOp);

                    SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_ALIGN_MODE_CHANGED, new List<object>() { true });
                    SendUINotification(UINotification.UPDATE_BOTTOM_BAR);
                    SendUINotification(UINotification.IMAGE_INSPECTION_P2P_RETRIEVE_MODEL_POINTS_AND_IDS);

                    var param = new DisplayParams(0, GetView(), Engine);

                    _pView.ZoomExtents(param);
                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_ADD:

                    if (data == null)
                        break;

                    // A point is added only when data is given and the active op is a
                    // point-to-point alignment op.
                    var addPointAlignOp = _currEditOp as ImageInspectionAlignmentPointToPointOp;

                    if (addPointAlignOp == null)
                        break;

                    addPointAlignOp.AddImagePoint(data);

                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_DONE:

                    var calibrateAlignOp = _currEditOp as ImageInspectionAlignmentPointToPointOp;

                    // Calibration runs only when the active op is an alignment op. Leaving align
                    // mode, the repaint and the switch back to plan view happen either way.
                    calibrateAlignOp?.Calibrate();

                    ResetEditOp();
                    SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_ALIGN_MODE_CHANGED, new List<object>() { false });
                    SendUINotification(UINotification.INVALIDATE);
                    SendSketchMessage(MESSAGE_ID.SKE_PLAN_VIEW);

                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_RESET:

                    var resetAlignOp = _currEditOp as ImageInspectionAlignmentPointToPointOp;

                    if (resetAlignOp == null)
                        break;

                    // Reset and undo act only on an active alignment op; cancel below ends align
                    // mode without calibrating.
                    resetAlignOp.Reset();

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_CANCEL:

                    ResetEditOp();
                    SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_ALIGN_MODE_CHANGED, new List<object>() { false });
                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_UNDO:

                    var undoAlignOp = _currEditOp as ImageInspectionAlignmentPointToPointOp;

                    if (undoAlignOp == null)
                        break;

                    undoAlignOp.Undo();

                    SendUINotification(UINotification.INVALIDATE);
                    break;

                case MESSAGE_ID.SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_RETRIEVE_MODEL_POINTS:

                    var alreadyEdit = _currEditOp as ImageInspectionAlignmentPointToPointOp;

                    if ( alreadyEdit == null)
                        break;

                    // Each data item must be a Tuple of long and double array holding at least
                    // three numbers. For example, (42, [1.0, 2.0, 3.0]) becomes (SktID 42,
                    // PointD(1, 2, 3)).
                    var pss = new List<Tuple<SktID, PointD>>();

                    foreach (var o in data)
                    {
                        var r = o as Tuple<long, double[]>;

                        pss.Add(Tuple.Create((SktID)r.Item1, new PointD(r.Item2[0], r.Item2[1], r.Item2[2])));
                    }

                    alreadyEdit.PopulateWithExistingPoints(pss);

                    SendUINotification(UINotification.INVALIDATE);

                    break;

                case MESSAGE_ID.SKE_TOGGLE_CUSTOM_GROUP_MODE:

                    // Custom report groups and water mitigation zones delegate each action with
                    // data unchanged.
                    ToggleCustomGroupMode();
                    break;

                case MESSAGE_ID.SKE_ADD_CUSTOM_REPORT_GROUP:

                    AddCustomReportGroup(data);
                    break;

                case MESSAGE_ID.SKE_RENAME_CUSTOM_REPORT_GROUP:

                    RenameCustomReportGroup(data);
                    break;

                case MESSAGE_ID.SKE_SELECT_CUSTOM_REPORT_GROUP:

                    SelectCustomReportGroup(data);
                    break;

                case MESSAGE_ID.SKE_DELETE_CUSTOM_REPORT_GROUP:

                    DeleteCustomReportGroup(data);
                    break;

                case MESSAGE_ID.SKE_ADD_SELECTION_TO_CUSTOM_GROUP:

                    AddSelectionToCustomGroup(data);
                    break;
                case MESSAGE_ID.SKE_VALIDATE_CUSTOM_GROUP_NAME:

                    ValidateCustomGroupName(data);
                    break;

                case MESSAGE_ID.SKE_TOGGLE_WATER_MITIGATION_ZONE_MODE:

                    ToggleWaterMitigationZoneMode();
                    break;

                case MESSAGE_ID.SKE_ADD_WATER_MITIGATION_ZONE:

                    AddWaterMitigationZone(data);
                    break;

                case MESSAGE_ID.SKE_RENAME_WATER_MITIGATION_ZONE:

                    RenameWaterMitigationZone(data);
                    break;

                case MESSAGE_ID.SKE_SELECT_WATER_MITIGATION_ZONE:

                    SelectWaterMitigationZone(data);
                    break;

                case MESSAGE_ID.SKE_DELETE_WATER_MITIGATION_ZONE:

                    DeleteWaterMitigationZone(data);
                    break;

                case MESSAGE_ID.SKE_ADD_SELECTION_TO_WATER_MITIGATION_ZONE:

                    AddSelectionToWaterMitigationZone(data);
                    break;

                case MESSAGE_ID.SKE_SELECT_WATER_MITIGATION_ZONE_ROOMS:

                    SelectWaterMitigationZoneRooms(data);
                    break;

                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_NEW_SCRIPTER_TYPE_SELECTED:

                    if (data == null || data.Count <= 0)
                        break;

                    // The script type changes only when data[0] is a ScriptType.
                    if (!(data[0] is ScriptType newScriptType))
                        break;

                    _scriptType = newScriptType;

                    break;

                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_RECOMPUTE_MEASUREMENTS:

                    RefreshView();

                    break;

                case MESSAGE_ID.SKE_3D_ENGINE_CHANGE:

                    EngineChange3D();

                    break;

                case MESSAGE_ID.MSG_UPDATE_SUPER_DETAILED_ORIENTATION:
                    {
                        // Orientation is recomputed only when an exterior level exists; the view
                        // refreshes either way.
                        var extLevel = GetExteriorLevel();

                        if (extLevel != null)
                            ExteriorSurface.SetOrientationBasedOnCycles(extLevel);

                        RefreshView();
                    }
                    break;

                case MESSAGE_ID.MSG_MODE_ADD_OPENING_SYMBOL:
                case MESSAGE_ID.MSG_WOP_TYPE_OPENING:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_LOAD_PROJECT_UI:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_SAVE_PROJECT_UI:
                case MESSAGE_ID.MSG_ASSEMBLY_START:
                case MESSAGE_ID.MSG_PLOT_START:
                case MESSAGE_ID.MSG_VALBENIX_ITEMS_INSIDE_VALUES_POPUP:
                case MESSAGE_ID.MSG_VALBENIX_ITEMS_DETAIL_LEVEL_:
                case MESSAGE_ID.SKE_DEBUG_IDS:
                case MESSAGE_ID.MSG_DEBUG_SHOW_BOUNDS:
                case MESSAGE_ID.SKE_DEBUG_NORMALS:
                case MESSAGE_ID.MSG_DEBUG_SHOW_CYCLES:
                case MESSAGE_ID.MSG_DRAW_ROOF_PITCH_ARROWS:
                case MESSAGE_ID.MSG_DRAW_FLOOR_TEXTURES:
                case MESSAGE_ID.MSG_SET_ROOF_FONT_SIZE:
                case MESSAGE_ID.MSG_SHOW_ONLY_CUSTOM:
                case MESSAGE_ID.SKE_SCRIPTOR_PLAYBACK:
                case MESSAGE_ID.MSG_EXTERIOR_SURFACE_SPLIT:
                case MESSAGE_ID.MSG_EXTERIOR_SURFACE_MERGE:
                case MESSAGE_ID.MSG_EXTERIOR_SURFACE_FLIP:
                case MESSAGE_ID.MSG_GE_SET_ROOF_ANNOTATIONS:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_QUESTION_CHANGED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_ANSWER_CHANGED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_GROUP_CHANGED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_ITEM_ADDED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_ITEM_REMOVED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_ITEM_SELECTED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_VALIDATED:
                case MESSAGE_ID.MSG_1VALBENIX_ITEMS_REFRESHED:
                    // These messages are accepted with no action, so they return true rather than
                    // the default false.
                    break;

                default:
                    // Any other message is unrecognized and reports false.
                    bDone = false;
                    break;
            }

            return bDone;
        }

        /// <summary>
        /// The variant of the roof-wall paste passed to the paste op as its extra index. No version
        /// holds it; the values follow the order the message's data[1] picks them in (0 the
        /// already edited wireframe roof wall, 1 the custom wall line), the stair paste last.
        /// </summary>
        private enum PasteRoofWallType
        {
            /// <summary>
            /// Value 0, chosen when data[1] is 0.
            /// </summary>
            ALREADY_EDITED_WIREFRAME_ROOFWALL,
            /// <summary>
            /// Value 1, chosen when data[1] is 1.
            /// </summary>
            CUSTOM_WALL_LINE,
            /// <summary>
            /// Value 2, used for a stair paste with null or empty data, sent under the roof-wall
            /// message ID.
            /// </summary>
            CUSTOM_STAIR
        }
    }
}
