/*
 * Implements the interactive paste tool of the sketch editor. One of the SetPasteDoc overloads
 * loads a source document, either from the clipboard or as a built-in default object, and hands it
 * to the Paste primitive; MouseMove previews it at the cursor and LButtonUp commits it. Preview
 * results set an error flag that SetPointer and WasPasteValid read. The commit is wrapped in one
 * undo step that is popped on failure, and a successful commit runs PostPaste, which does
 * type-specific follow-up work and selects the new objects. Outside plan view, wall openings are
 * routed to a separate MissingWallOp instead of the Paste primitive.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using RoofType = Sketch.CoreEnumerations.RoofType;
using System.Linq;

#endregion

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Edit operation that owns a Paste primitive in _prim and a ScopePrim in _pScopePrim, both
    /// created in the constructor; every handler below casts _prim back to Paste and relies on that
    /// construction.
    /// </summary>
    [Serializable]
    public class PasteOp : EditOp
    {
        #region Constants

        /// <summary>
        /// Bits kept in _flags. FLAG_ERROR is set by MouseMove when the preview reports an invalid
        /// scope and drives the error cursor and WasPasteValid. FLAG_TEMP_CLIPBOARD is set through
        /// SetTempClipboard and makes Finish pop the clipboard document.
        /// </summary>
        private const uint FLAG_ERROR = 1u;
        private const uint FLAG_TEMP_CLIPBOARD = 2u;

        /// <summary>
        /// Flags handed to Paste.SetPasteFlags for geometry and stair sources; PASTE_FLAG_STAIR is
        /// read back to decide whether F9 and repeated pastes step through stair types.
        /// </summary>
        private const int PASTE_FLAG_OPENING = 1;
        private const int PASTE_FLAG_STAIR = 8;
        /// <summary>
        /// Highest stair type index reached by F9 cycling; one step past it wraps _extraIndex to 0,
        /// which hands control to the stair flight tool.
        /// </summary>
        private const int STAIR_TYPE_MAX = 6;

        /// <summary>
        /// Options for DisplayParams and bits tested against the view's display and extended
        /// display flags; EXT_FLAG_INSPECTION_MODE turns off drag-sized pasting and the drag
        /// outline.
        /// </summary>
        private const uint DISPLAY_OPTIONS_NONE = 0u;
        private const uint DISPLAY_OPTIONS_DEFAULT = 1u;
        private const uint DISPLAY_FLAG_OPENINGS = 4u;
        private const uint EXT_FLAG_IMAGE_FLOOR_TAGS = 262144u;
        private const uint EXT_FLAG_INSPECTION_MODE = 1048576u;

        /// <summary>
        /// Divisor applied to an imperial dormer parent slope before it goes to the eave height
        /// dialog; SNAP_TOLERANCE_MEDIUM is the tolerance passed when exterior surfaces rebuild
        /// shared snap records.
        /// </summary>
        private const double SLOPE_BASE = 127d;
        private const double SNAP_TOLERANCE_MEDIUM = 762d;
        /// <summary>
        /// Name of the document view that FindFloorLevel searches for the lowest visible level.
        /// </summary>
        private const string WORKING_VIEW_NAME = "--Internal Working View--";

        /// <summary>
        /// Cursor ids either sent with SET_CURSOR or stored in _cursorID; CURSOR_DEFAULT is stored
        /// for generic inspection symbols placed with an index.
        /// </summary>
        private const int CURSOR_DEFAULT = -1;
        private const int CURSOR_ERROR = 2;
        private const int CURSOR_NO = 105;
        private const int CURSOR_DOOR_TEMPLATE = 107;
        private const int CURSOR_OPENING_TEMPLATE = 113;
        private const int CURSOR_PLACE_OBJECT = 128;
        private const int CURSOR_PLACE_SYMBOL = 129;
        private const int CURSOR_WINDOW_TEMPLATE = 143;

        /// <summary>
        /// Object ids accepted by SetPasteDoc. OP_CLIPBOARD loads a clipboard entry; every other id
        /// loads a default object and may get extra setup in the switch there. The id is also kept
        /// in _docID for reloading.
        /// </summary>
        private const int OP_GEOMETRY = 60011;
        private const int OP_SECTOR_COUNT = 60014;
        private const int OP_STAIR = 60015;
        private const int OP_ROOF = 60016;
        private const int OP_IMAGE_PAN = 60021;
        private const int OP_ANNOTATION = 60030;
        private const int OP_CLIPBOARD = 60041;
        private const int OP_REF_OBJ = 60106;
        private const int OP_SYMBOL = 60116;
        private const int OP_MAT_INSPECTION_GENERIC = 60119;
        private const int OP_AC_UNIT = 60120;
        private const int OP_ROOFVENT = 60121;
        private const int OP_ROOFVENT_PIPEJACK = 60122;
        private const int OP_ROOFVENT_EXHAUST = 60123;
        private const int OP_ROOFVENT_ATTIC = 60124;
        private const int OP_SATELLITEDISH = 60125;
        private const int OP_SKYLIGHT_TUBE = 60126;
        private const int OP_ROOF_ANNOTATION = 60145;
        private const int OP_GEOMETRY2 = 60181;
        private const int OP_IMAGE_RECTANGLE = 60426;
        private const int OP_REFPOINT_IMAGE = 60427;
        private const int OP_REFPOINT_IMAGE_SET = 60428;
        private const int OP_REFPOINT_IMAGE_PLACE = 60454;
        private const int OP_ROOF_WIREFRAME = 60485;
        private const int OP_IMAGE_SKYLITE = 60487;
        private const int OP_IMAGE_ROOFRECT = 60488;

        #endregion

        #region Fields

        /// <summary>
        /// Id of the last source passed to SetPasteDoc, or -1 before any load; LButtonUp reloads
        /// from it for repeated pastes and F9 compares it with OP_CLIPBOARD.
        /// </summary>
        private int _docID;
        /// <summary>
        /// Clipboard entry used for OP_CLIPBOARD loads, advanced by F9 and wrapped to 0 past the
        /// last entry.
        /// </summary>
        private int _clipboardIndex;
        private uint _flags;
        /// <summary>
        /// Center of the source document's bounding cube, used as the pivot when Shift rotates the
        /// preview.
        /// </summary>
        private PointD _centerPoint;
        /// <summary>
        /// True while the preview rotation is not a multiple of 360 degrees; a rotated paste is
        /// never sized by dragging.
        /// </summary>
        private bool _hasRotated;
        /// <summary>
        /// When true, PostPaste merges a pasted room into the room across its first missing wall.
        /// </summary>
        private readonly bool _combineGroups;
        /// <summary>
        /// Whether the target document already had a group id when the tool was created; PostPaste
        /// compares it with the current id and refreshes document tabs once a paste puts the
        /// document into a group.
        /// </summary>
        private readonly bool _docAddedToGrouping;
        /// <summary>
        /// Holds the stair type for stair pastes, the text color for annotations, and the template
        /// mode index for roof wireframes, depending on the loaded id.
        /// </summary>
        private int _extraIndex;
        /// <summary>
        /// Turns off drag-sized pasting; set for lean roofs and cleared for roof wireframe
        /// templates.
        /// </summary>
        private bool _noDrag;
        /// <summary>
        /// Set by PasteAsUnderlayImage. LButtonUp then only sends an underlay icon notification
        /// instead of pasting, and image pan loads mark the photo as not a reference.
        /// </summary>
        private bool _pasteAsUnderlay;
        private int _underlayIconId;
        /// <summary>
        /// Cached result of FindFloorLevel; it is only ever assigned there.
        /// </summary>
        private Level _floorLevel;
        private DisplayParams _dummyDp;
        private Sel _sel;
        private bool _calledFromToolbarButton;
        /// <summary>
        /// Handles wall openings in non-plan views; the mouse, paint and view handlers delegate to
        /// it in that case.
        /// </summary>
        private readonly MissingWallOp _wopOp;
        /// <summary>
        /// The template fields are only read for the audit trail entry written when a template
        /// paste ends the tool.
        /// </summary>
        private bool _isTemplatePaste;
        private string _templateName;
        private int _templateNumItems;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the Paste primitive over the current document with the toolbar and too-small-room
        /// options, and prepares the opening helper and the scope primitive. Nothing is loaded yet;
        /// the source comes from a later SetPasteDoc call.
        /// </summary>
        public PasteOp(IWorkspaceController wc, UiCore.EDIT_MODE mode, bool combineGroups, bool allowTooSmallRooms, bool calledFromToolbarButton = false) :
            base(SKT_OP_ID.OP_PASTE, wc, mode)
        {
            // -1 means no source has been loaded, so LButtonUp skips its reload step.
            _docID = -1;
            _clipboardIndex = 0;
            _flags = 0;
            _hasRotated = false;
            _combineGroups = combineGroups;

            _extraIndex = 0;
            _pasteAsUnderlay = false;
            _calledFromToolbarButton = calledFromToolbarButton;
            _prim = new Paste(_wc.GetDoc())
            {
                IsFromToolbarButtonPress = calledFromToolbarButton,
                AllowTooSmallRooms = allowTooSmallRooms
            };
            // Lets the Paste primitive query this op's ortho constraint while it positions the
            // paste.
            _prim.IsOrthoConstrainEvent += IsOrthoConstrain;

            // Standard-opening helper used only for wall openings outside plan view; SetPasteDoc
            // copies the source opening into it.
            _wopOp = new MissingWallOp(_wc, WOPTypeID.SKT_WOP_STANDARD, true, -1, -1);
            _pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
            // Snapshot of the document's group state before any paste; PostPaste compares against
            // it.
            _docAddedToGrouping = _wc.GetDoc().GrpID != 0;
        }

        #endregion

        #region MessageID
        /// <summary>
        /// Set on each main SetPasteDoc call by casting the object id to a message id.
        /// </summary>
        public MESSAGE_ID MessageID { get; set; }
        #endregion


        #region Accessors

        #region Low-Level Mouse Methods

        /// <summary>
        /// Records the press point as the start of the drag rectangle. In normal or copy mode it
        /// turns the paste preview on, unless the scope primitive reports a valid removal or the
        /// object is a wall opening. It always returns success and leaves the paste itself to
        /// LButtonUp.
        /// </summary>
        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // Outside plan view, wall openings are placed by the MissingWallOp; the same test
            // guards MouseMove, LButtonUp, Paint and ViewChanged.
            if (GetPasteObjType() == TypeID.WallOpening && _wc.GetView().Type != View.ViewType.Plan)
            {
                return _wopOp.LButtonDown(info, usePtAs);
            }

            var c = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);

            // The point is transformed before it starts the rectangle, matching the transformed
            // point LButtonUp passes to EndRect.
            InspectionTransform(ref c);
            StartRect(c);

            if (an == UiCore.EDIT_MODE.EM_NORMAL || an == UiCore.EDIT_MODE.EM_COPY)
            {
                if (!_pScopePrim.Loaded() || !_pScopePrim.ValidRemove())
                {
                    // With a scope item loaded but no selections gathered yet, the selections are
                    // picked up from the click point.
                    if (_pScopePrim.Loaded())
                    {
                        VariableRefs vars = new VariableRefs();
                        _pScopePrim.GetSelections(vars);
                        if (vars.Count <= 0)
                        {
                            LoadScopeSelections(info, usePtAs);
                        }
                    }

                    // The preview stays hidden for wall openings and while a removal is valid.
                    if (!_pScopePrim.ValidRemove() && ((Paste)_prim).GetPasteObjType() != TypeID.WallOpening)
                    {
                        ((Paste)_prim).DisplayPaste = true;
                    }
                }
            }

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Reports whether the cursor has moved far enough from the LButtonDown point to count as a
        /// drag, using the same screen-size test LButtonUp uses.
        /// </summary>
        public bool WasDragged(UIInfo info)
        {
            var c = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);
            var r = EndRect(c);

            return IsLargeEnoughOnScreen(r);
        }

        /// <summary>
        /// Commits the paste. One undo step is pushed first and popped again when the paste fails.
        /// Depending on drag size, scope state and object type, the paste is sized from the drag
        /// rectangle, applied through the scope primitive, or placed at the click point. On success
        /// the document is updated and PostPaste runs. The tool then reloads the same source and
        /// stays active, switches to the stair flight tool, or reports done.
        /// </summary>
        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            bool callToolboxButton = false;
            if (GetPasteObjType() == TypeID.WallOpening && _wc.GetView().Type != View.ViewType.Plan)
            {
                // The button state is set to LEFT before the helper processes the release.
                info.MouseButtons = MButtonStates.LEFT;
                return _wopOp.LButtonUp(info, usePtAs);
            }

            // Every path below needs the Paste primitive; without it the release fails.
            if (!(_prim is Paste p))
                return UiCore.EDIT_OP_RET.OPR_ERROR;

            var c = info.GetCursorPos(UiCore.PT_USE_TYPE.PT_NORMAL);
            InspectionTransform(ref c);

            var d = _wc.GetDoc();
            // Becomes true when the paste goes through the scope primitive; a scoped paste skips
            // the flooring update after success.
            var p1 = false;
            // A release with no recorded press starts the rectangle at the release point, so the
            // later EndRect measures from this same point.
            if (!_lButtonDownFired)
            {
                StartRect(c);
                _lButtonDownFired = true;
            }

            Result r = new Result();
            Rect dragRect;
            var type = p.GetPasteObjType();
            var pasteIDs = p.GetPasteObjIDs();

            // Restore the rotation of the roof annotation measurement
            RestoreRoofAnnotation();

            // Pushed before any document change; the error paths below pop it, but the underlay
            // path returns without popping it.
            _wc.AddUndo();
            // Underlay mode pastes nothing itself. It looks for a photo in the source and, if one
            // is found, sends the icon id, the photo scale and the click point in a UI
            // notification.
            if (_pasteAsUnderlay)
            {
                int index = 0;
                Photo photo = null;
                DocLoader.FindPhoto(p.PasteDoc, ref photo, ref index);

                // An index of 0 is treated as no photo found.
                if (index == 0)
                    return UiCore.EDIT_OP_RET.OPR_ERROR;

                double oldScale = photo.GetScale();
                double dpi = photo.GetScale();

                List<object> arrArguments = new List<object>();
                arrArguments.Add(_underlayIconId);
                arrArguments.Add(oldScale);
                arrArguments.Add(dpi);
                arrArguments.Add(c);

                // Send a request to reset displayed icons and also replace
                // the icon for underlay images to match the thumbnail
                _wc.SendUINotification(UINotification.UNDERLAY_ICON, arrArguments);

                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            else
            {

                var host = d.Host;
                // Audit only when the last preview ended without an invalid-scope error; clipboard
                // pastes from the same estimate are not audited.
                if (WasPasteValid())
                {
                    if (IsClipboardPaste)
                    {
                        // Don't audit the paste if this is a move inside an estimate
                        if (!(p.PasteDoc.GetPasteInfo().SourceName.Equals(host.GetEstimateName())))
                        {
                            host.AddAuditTrailItem(SketchAuditType.PasteFromClipboard, null);
                        }
                    }
                    else if (IsTemplatePaste)
                    {
                        host.AddAuditTrailItem(SketchAuditType.PasteFromClipboard, null);
                    }
                }

                var containerIsFiltered = false;

                // The paste only happens while the button state still reports left down; otherwise
                // r keeps its default Result for the checks below.
                if (info.IsLButtonDown())
                {
                    dragRect = EndRect(c);
                    // Drag sizes of rooms, openings, roofs, levels and stairs are rounded to the
                    // snap grid before use.
                    SnapEndRect(ref dragRect);

                    bool constrain = true;
                    bool allowPaste = true;
                    bool cantAttach = false;
                    // A loaded scope item can block drag sizing, block pasting, or block
                    // attaching.
                    ISketchTransferItemDoc trItemDoc = _pScopePrim.Item;
                    IItemDef2 item = trItemDoc?.ItemDef;

                    if (trItemDoc != null)
                    {
                        item = trItemDoc.ItemDef;
                    }

                    if (_pScopePrim.Loaded() && item != null)
                    {
                        // Drag sizing is allowed only when the item does not enforce both width
                        // and height and no removal is valid; an item enforcing both dimensions
                        // always pastes at its own size.
                        constrain = (!item.EnforceDimension(0 /* width: x of the item dims */) || !item.EnforceDimension(2 /* height: z */))
                                    && !_pScopePrim.ValidRemove();

                        // Items marked CantPaste are still allowed when IsMILItem is set.
                        if (item.CantPaste && !item.IsMILItem)
                        {
                            allowPaste = false;
                        }
                        cantAttach = (item.CantAttach) && !_pScopePrim.ValidRemove();
                    }

                    // Drag sizing applies only to a single pasted object; two or more objects keep
                    // their size.
                    constrain &= pasteIDs.Count == 1;

                    // If our count is greater than zero, check to see if we're inside a
                    // group that's been filtered. If we are, just disallow the paste.
                    if (pasteIDs.Count > 0)
                    {
                        // Only the container of the first pasted object is checked. A filtered
                        // group shows a tooltip and skips every paste branch, so r stays at its
                        // default.
                        var groupAtCursor = p.GetContainGroup(pasteIDs[0]);

                        if (IDMethods.IsValid(groupAtCursor))
                        {
                            var group = _wc.GetCurrentLevel().GetByID<Group>(groupAtCursor);

                            if (group != null && group.IsFiltered)
                            {
                                this.DisplayGroupFilteredTooltip(group.GroupDesc);

                                containerIsFiltered = true;
                            }
                        }
                    }

                    if (!containerIsFiltered)
                    {
                        // Drag-sized paste needs: dragging allowed, no inspection mode, a large
                        // enough rectangle, a shape type (not photo, annotation, reference point
                        // or opening cap), the constraints met, normal mode, no rotation, and
                        // pasting permitted.
                        if (!_noDrag && !_wc.GetView().IsExtDisplayFlagOn(EXT_FLAG_INSPECTION_MODE) &&
                            IsLargeEnoughOnScreen(dragRect) &&
                              type != TypeID.Photo &&
                              type != TypeID.annotation &&
                              type != TypeID.RefPoint &&
                              !Base.IsTypeDerivedFrom(type, TypeID.openingcap) &&
                              constrain &&
                              an == UiCore.EDIT_MODE.EM_NORMAL && !_hasRotated && allowPaste)
                        {
                            // Second corner is offset by +Width in X and -Height in Y: X=100,
                            // Y=200, W=50, H=30 gives (100,200) and (150,170).
                            PointD pt1 = new PointD(dragRect.X, dragRect.Y, 0);
                            PointD pt2 = new PointD(dragRect.X + dragRect.Width, dragRect.Y - dragRect.Height, 0);
                            r = p.PasteFunc(d, pt1, pt2, _wc.GetView(), false, pasteIDs);
                        }
                        else if (!cantAttach && _pScopePrim.DoScope())
                        {
                            p.DisplayPaste = false;
                            Result innerResult;
                            Scope(info, usePtAs, out innerResult);
                            r = innerResult;
                            p1 = true;
                        }
                        else if (_pScopePrim.Loaded() && type == TypeID.WallOpening && p.UpdateShapeFlag && an == UiCore.EDIT_MODE.EM_NORMAL)
                        {
                            var scopeText = RC.GetStr("SKPASTOP_NOT_TYPICAL_AREA");

                            this.DisplayScopeStatusTip(scopeText, 2500);
                        }
                        else if (allowPaste)
                        {
                            // Plain point paste at the click point, done only in normal or copy
                            // mode.
                            if (an == UiCore.EDIT_MODE.EM_NORMAL || an == UiCore.EDIT_MODE.EM_COPY)
                            {
                                r = p.PasteFunc(d, c, _wc.GetView(), false, pasteIDs, null);
                            }
                        }
                    }
                }

                // An invalid scope is rolled back without a message; any other error shows its
                // description as a warning and is then rolled back.
                if (r.Code == ResultCodes.SOGInvalidScope)
                {
                    _wc.PopUndo();
                    return UiCore.EDIT_OP_RET.OPR_ERROR;
                }
                if (r.IsError())
                {
                    if (r.Code != ResultCodes.SOGInvalidScope)
                    {
                        _wc.SendUINotification(UINotification.WARNING_MESSAGE, r.Desc);
                    }
                    _wc.PopUndo();
                }
                else
                {
                    // On success, wall surfaces of the current view's level are rebuilt and the
                    // document is marked modified.
                    var view = _wc.GetView().LevelID;
                    var usp = new UpdateWallSurfacesProcessor(true, view);
                    usp.Process(d);

                    d.SetModified(true);

                    // Structural types also rerun the algorithm and grouping processors. Flooring
                    // is updated for rooms, openings and stairs unless the paste went through the
                    // scope primitive.
                    if (type == TypeID.Roof2 || type == TypeID.Room || type == TypeID.Level ||
                        type == TypeID.WallOpening || type == TypeID.WallOpening ||
                        type == TypeID.RefPoint || type == TypeID.Staircase)
                    {
                        var uap = new UpdateAlgorithmProcessor();
                        uap.Process(d);
                        if (!p1)
                        {
                            if (type == TypeID.Room || type == TypeID.WallOpening || type == TypeID.Staircase)
                            {
                                d.UpdateFlooring();
                            }
                        }
                        var ugp = new UpdateGroupingProcessor(null);
                        ugp.Process(d);
                    }

                    // An error from PostPaste ends the release here and skips the reload and audit
                    // below.
                    UiCore.EDIT_OP_RET ret = PostPaste(c, type, pasteIDs);
                    if (ret == UiCore.EDIT_OP_RET.OPR_ERROR)
                    {
                        return ret;
                    }

                    // If the paste object is an image type reference point then the current op needs to
                    // be continuously run after the paste completes
                    if (type == TypeID.RefPoint)
                    {
                        RefPoint refPoint = d.GetByID<RefPoint>(pasteIDs[0]);
                        if (refPoint != null && refPoint.IsImageType)
                        {
                            callToolboxButton = true;
                        }
                    }
                }
            }

            // In copy mode, with a scope item loaded, or after an image reference point, the
            // source is loaded again so the next click pastes another copy. The op returns success
            // and stays active.
            if (_wc.IsCopyMode || _pScopePrim.Loaded() || callToolboxButton)
            {
                if (_docID >= 0)
                {
                    // Scope pastes reload with the same transfer item and its related items.
                    if (_pScopePrim.Loaded())
                    {
                        SetPasteDoc(_docID, _clipboardIndex, 0, _pScopePrim.Item, _pScopePrim.GetRelatedItems());
                    }
                    else
                    {
                        // Stair pastes instead reset the stair toolbar to index 0 and hand over to
                        // the stair flight tool, returning both DONE and NEXTOP.
                        if (SktMath.IsFlagOn(p.GetPasteFlags(), PASTE_FLAG_STAIR))
                        {
                            _extraIndex = 0;
                            _wc.SendUINotification(UINotification.CHANGE_TOOLBAR_SELECT, UIUpdateFlags.STAIR_TBAR, _extraIndex);
                            _nextEditOp = new StairFlightOp(_wc);
                            _wc.SendUINotification(UINotification.FAKE_MOUSEMOVE);
                            return UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP;
                        }
                        SetPasteDoc(_docID, _clipboardIndex);
                    }
                }

                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            // Final audit when the tool ends: clipboard pastes from a different estimate log the
            // source name and owner, and template pastes log the template name and item count.
            if (WasPasteValid())
            {
                var host = d.Host;
                if (IsClipboardPaste)
                {
                    var pi = p.PasteDoc.GetPasteInfo();
                    if (!(pi.SourceName.Equals(host.GetEstimateName())))
                    {
                        host.AddAuditTrailItem(SketchAuditType.MoveObjectFromEstimate, RS.AUDIT_PASTE_FROM_ESTIMATE(pi.SourceName, pi.SourceOwner));
                    }
                }
                else if (IsTemplatePaste)
                {
                    host.AddAuditTrailItem(SketchAuditType.SketchTemplate, TemplateName, TemplateNumItems);
                }
            }

            return UiCore.EDIT_OP_RET.OPR_DONE;
        }

        /// <summary>
        /// Runs a preview paste at the cursor on each move, records in FLAG_ERROR whether it hit an
        /// invalid scope, and requests a repaint. Outside the client area nothing is updated.
        /// </summary>
        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            if (GetPasteObjType() == TypeID.WallOpening && _wc.GetView().Type != View.ViewType.Plan)
            {
                // The helper sees no buttons pressed during a move.
                info.MouseButtons = MButtonStates.NONE;
                return _wopOp.MouseMove(info, usePtAs);
            }
            if (!info.MouseInsideClient)
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            // Scope selections and the scope tooltip follow the cursor while a scope item is
            // loaded.
            if (_pScopePrim.Loaded())
            {
                LoadScopeSelections(info, usePtAs);
                SetScopeToolTip(info);
            }
            // The missing line item warning is shown again on every move for as long as the
            // controller asks for it during a clipboard paste.
            if (_wc.SendLineItemLossMessage && IsClipboardPaste)
            {
                ShowToolTip(RS.WARNING_PASTE_ROOM_MISSING_LINE_ITEMS, 5000);
            }
            // FLAG_ERROR reflects only the latest preview: it is set on an invalid scope and
            // cleared for any other result.
            if (UpdatePosition(info, usePtAs).Code == ResultCodes.SOGInvalidScope)
            {
                SktMath.SetFlag(ref _flags, FLAG_ERROR);
            }
            else if (_pScopePrim.ValidRemove())
            {
                SktMath.ClearFlag(ref _flags, FLAG_ERROR);
            }
            else
            {
                SktMath.ClearFlag(ref _flags, FLAG_ERROR);
            }
            _wc.SendUINotification(UINotification.PAINT);

            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Gets the type of validation error for the current document.
        /// </summary>
        /// <returns>
        /// The type of validation error for the current document.
        /// </returns>
        public override ValidationErrorType GetCurrentValidationErrorType()
        {
            // Without a loaded source there is nothing to validate, so no error is reported.
            if (((Paste)_prim).PasteDoc == null)
            {
                return ValidationErrorType.None;
            }
            return ((Paste)_prim).PasteDoc.CurrentValidationErrorType;
        }

        #endregion

        #region Low-Level Keyboard Methods

        /// <summary>
        /// F9 changes the source when neither copy nor shift mode is on: to the next clipboard
        /// entry, the next roof type, or the next stair type. Shift rotates the preview by one
        /// standard angle step when not in copy mode. Other keys go to the base op.
        /// </summary>
        public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            bool isCopyMode = _wc.IsCopyMode;
            bool isShiftMode = _wc.IsShiftMode;

            if (msg == MESSAGE_ID.MESSAGE_ID_F9)
            {
                if (!isCopyMode && !isShiftMode)
                {
                    // Wraps past the last entry: with 3 clipboard entries, index 2 advances to 3
                    // and resets to 0.
                    if (_docID == OP_CLIPBOARD)
                    {
                        _clipboardIndex++;
                        if (ClipBoard.Count <= _clipboardIndex)
                            _clipboardIndex = 0;
                        if (_clipboardIndex < 0)
                            _clipboardIndex = ClipBoard.Count - 1;

                        SetPasteDoc(_docID, _clipboardIndex);
                        // The extra move refreshes the preview at the current cursor with the new
                        // source.
                        MouseMove(info);
                        _wc.SendUINotification(UINotification.PAINT);
                        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                    }
                    else if (((Paste)_prim).GetPasteObjType() == TypeID.Roof2)
                    {
                        // The Paste primitive picks the next roof type; it is reloaded as a
                        // default roof, and the roof toolbar moves to the matching button index.
                        RoofType next = ((Paste)_prim).CycleOptions();
                        SetPasteDoc(OP_ROOF, 0, (int)next);
                        _wc.SendUINotification(UINotification.CHANGE_TOOLBAR_SELECT, UIUpdateFlags.ROOF_TBAR, GetRoofIndex(next));
                        MouseMove(info);
                        return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                    }
                    else if (SktMath.IsFlagOn(((Paste)_prim).GetPasteFlags(), PASTE_FLAG_STAIR))
                    {
                        // Stair types run from 1 to STAIR_TYPE_MAX. Stepping past 6 gives 0, which
                        // leaves this tool for the stair flight tool.
                        _extraIndex++;
                        if (_extraIndex > STAIR_TYPE_MAX)
                            _extraIndex = 0;
                        if (_extraIndex == 0)
                        {
                            _wc.SendUINotification(UINotification.CHANGE_TOOLBAR_SELECT, UIUpdateFlags.STAIR_TBAR, _extraIndex);
                            _nextEditOp = new StairFlightOp(_wc);
                            _nextEditOp.MouseMove(info);
                            _wc.ViewChanged(true);
                            return UiCore.EDIT_OP_RET.OPR_DONE | UiCore.EDIT_OP_RET.OPR_NEXTOP;
                        }
                        else
                        {
                            SetPasteDoc(OP_STAIR, 0, _extraIndex);
                            _wc.SendUINotification(UINotification.CHANGE_TOOLBAR_SELECT, UIUpdateFlags.STAIR_TBAR, _extraIndex);
                            MouseMove(info);
                            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                        }
                    }
                }
            }
            else if (msg == MESSAGE_ID.SKE_SHIFT)
            {
                if (!isCopyMode)
                {
                    // The direction depends on shift mode: a positive standard increment when it
                    // is on, a negative one when it is off.
                    double angle;
                    if (_wc.IsShiftMode)
                    {
                        angle = DimDefs.StdAngleIncr;
                    }
                    else
                    {
                        angle = -DimDefs.StdAngleIncr;
                    }
                    PointD pt = info.PosWorld;
                    Rect r = GetRect(pt);
                    // No rotation is applied while the button is held with a rectangle large
                    // enough to count as a drag.
                    if (!info.IsLButtonDown() || !IsLargeEnoughOnScreen(r))
                    {
                        ((Paste)_prim).Rotate(Angle.ToTurnDegrees(angle), _centerPoint);
                        // Any rotation that is not a whole turn blocks drag sizing; returning to a
                        // multiple of 360 clears the block again.
                        _hasRotated = ((Paste)_prim).Rotation % 360 != 0;
                    }
                    MouseMove(info);

                    return UiCore.EDIT_OP_RET.OPR_SUCCESS;
                }
            }
            return base.HandleSpecialKeyDownMessages(info, msg);
        }

        /// <summary>
        /// Maps a roof type to its roof toolbar button index, from Hip at 0 to lean at 8; any other
        /// type maps to 9.
        /// </summary>
        private static int GetRoofIndex(RoofType next)
        {
            int index;
            switch (next)
            {
                case RoofType.Hip: index = 0; break;
                case RoofType.Gable: index = 1; break;
                case RoofType.Flat: index = 2; break;
                case RoofType.deck: index = 3; break;
                case RoofType.Shed: index = 4; break;
                case RoofType.Valley: index = 5; break;
                case RoofType.cath: index = 6; break;
                case RoofType.frame: index = 7; break;
                case RoofType.lean: index = 8; break;
                default: index = 9; break;
            }
            return index;
        }

        #endregion


        #endregion

        #region Methods

        /// <summary>
        /// Installs an already loaded source document in the Paste primitive. It records the center
        /// of the source's bounding cube as the rotation pivot and gives the source its own copy of
        /// the current view with fresh ids. Where the object type needs it, it prepares the opening
        /// helper or the no-drag flag, then refreshes measurements. It returns false only when
        /// there is no primitive.
        /// </summary>
        public bool SetPasteDoc(Document pasteFromDoc)
        {
            if (_prim == null)
            {
                return false;
            }
            BoundingCube bc = pasteFromDoc.GetBoundingCube(null);

            _centerPoint = bc.CenterPoint;
            ((Paste)_prim).PasteDoc = pasteFromDoc;

            Document pasteDoc = ((Paste)_prim).PasteDoc;

            if (pasteDoc != null)
            {
                View view = _wc.GetView().CloneWithNewIDs<View>(pasteDoc.Manager, null);

                view.MoveUnder(pasteDoc);
            }
            if (GetPasteObjType() == TypeID.WallOpening && _wc.GetView().Type != View.ViewType.Plan)
            {
                SktIDs ids = ((Paste)_prim).GetPasteObjIDs();

                if (ids.Count > 0)
                {
                    // Only the first pasted id is copied into the helper; its opening type picks
                    // the window, door or generic opening cursor.
                    WallOpening opng = pasteFromDoc.GetByID<WallOpening>(ids[0]);

                    _wopOp.CopyWallOpeningFrom(opng);
                    switch (opng.OpeningType)
                    {
                        case WOPTypeID.SKT_WOP_WINDOW:
                            _cursorID = CURSOR_WINDOW_TEMPLATE;
                            break;
                        case WOPTypeID.SKT_WOP_DOOR:
                            _cursorID = CURSOR_DOOR_TEMPLATE;
                            break;
                        default:
                            _cursorID = CURSOR_OPENING_TEMPLATE;
                            break;
                    }
                }
            }
            else if (GetPasteObjType() == TypeID.Roof2)
            {
                SktIDs ids = ((Paste)_prim).GetPasteObjIDs();
                if (ids.Count == 1)
                {
                    StdRoof2 roof2 = pasteFromDoc.GetByID<StdRoof2>(ids[0]);
                    if (roof2 != null)
                    {
                        // A lean roof source turns off drag-sized pasting.
                        if (roof2.RoofType == RoofType.lean)
                        {
                            _noDrag = true;
                        }
                    }
                }

            }

            ((Paste)_prim).GetAllMeasurements();

            return true;
        }

        /// <summary>
        /// Passing null here selects the transfer item overload, so extraIndex becomes 0.
        /// </summary>
        public bool SetPasteDoc(int objID, int index)
        {
            return SetPasteDoc(objID, index, null);
        }

        /// <summary>
        /// Loads without a transfer item or related items.
        /// </summary>
        public bool SetPasteDoc(int objID, int index, int extraIndex)
        {
            return SetPasteDoc(objID, index, extraIndex, null, null);
        }

        public bool SetPasteDoc(int objID, int index, ISketchTransferItemDoc trItem)
        {
            return SetPasteDoc(objID, index, 0, trItem, null);
        }

        /// <summary>
        /// Defaults the element type to empty and the height and distance from floor to 0; the
        /// symbol case only applies those values when they are non-empty or positive.
        /// </summary>
        public bool SetPasteDoc(int objID, int index, int extraIndex, ISketchTransferItemDoc trItem,
            List<ISketchTransferItemDoc> relatedItems)
        {
            return SetPasteDoc(objID, index, extraIndex, trItem, relatedItems, string.Empty, 0, 0);
        }

        /// <summary>
        /// Loads the source for an object id and prepares it. OP_CLIPBOARD reads clipboard entry
        /// index; any other id loads a default object using index and extraIndex. The switch
        /// applies per-object setup to the loaded document before SetPasteDoc(Document) installs
        /// it, and a few properties are set after installation. Returns false when there is no
        /// primitive, when the load returns nothing, or when a clipboard entry was copied in a
        /// different view type.
        /// </summary>
        public bool SetPasteDoc(int objID, int index, int extraIndex, ISketchTransferItemDoc trItem,
            List<ISketchTransferItemDoc> relatedItems, string piElementType, double height, double distFromFloor)
        {
            bool refPointMaterialInspection = false;
            MessageID = (MESSAGE_ID)objID;

            //Some default room sizes should be fixed sizes. If the copyfrom is one of those cases, update the settings
            if (trItem != null && trItem.ItemDef != null && trItem.ItemDef.FixedDimensions == FixedDimensions.Both)
            {
                // With both dimensions fixed, the first default dimension becomes the fixed
                // initial width.
                double con;
                var arr = trItem.ItemDef.GetDefDimensions(out con);
                if (arr != null && arr.Count > 0)
                {
                    _fixedWidth = true;
                    _initialWidth = arr[0];
                }
            }


            // The cursor is reset before loading; cases below may override it.
            SetDefaultCursor();

            if (_prim == null)
            {
                return false;
            }

            _docID = objID;
            Document doc;
            if (objID == OP_CLIPBOARD)
            {
                doc = DocLoader.LoadClipboard(_wc.GetDoc().Manager, index);
            }
            else
            {
                doc = DocLoader.LoadDefaultObject((uint)objID, _wc.GetDoc(), index, extraIndex);
            }

            if (doc == null)
            {
                return false;
            }

            // If this is a clipboard object, the view type must match the current view type.
            if (objID == OP_CLIPBOARD)
            {
                var pi = doc.GetPasteInfo();
                if (pi != null && pi.ViewType != _wc.GetView().Type)
                {
                    return false;
                }
            }
            // Per-object setup of the loaded document; ids without a case load unchanged.
            switch (objID)
            {
                case OP_GEOMETRY:
                // Geometry and stair sources get the opening paste flag; stairs also get the stair
                // flag that F9 and repeated pastes check.
                case OP_STAIR: //stair
                case OP_GEOMETRY2:
                {
                    ((Paste)_prim).SetPasteFlags(PASTE_FLAG_OPENING);
                    if (objID == OP_STAIR)
                    {
                        ((Paste)_prim).SetPasteFlags(PASTE_FLAG_STAIR);
                    }
                    _extraIndex = extraIndex;
                    break;
                }
                case OP_ROOF: //roof
                {
                    // Only the lean roof type turns off drag sizing.
                    _noDrag = (extraIndex == (int)RoofType.lean);
                    break;
                }
                case OP_ROOF_ANNOTATION:
                {
                    // A roof annotation loads as an annotation. objID is reassigned, so later
                    // checks treat it as OP_ANNOTATION, while _docID keeps the original id for
                    // reloads. The label is flagged as a roof annotation after installation.
                    refPointMaterialInspection = true;
                    objID = OP_ANNOTATION;
                    break;
                }
                // Reference objects are placed by shape update with the preview hidden.
                case OP_REF_OBJ: //ref object
                {
                    ((Paste)_prim).UpdateShapeFlag = true;
                    ((Paste)_prim).DisplayPaste = false;
                    ((Paste)_prim).IsRefObjectPaste = true;
                    _cursorID = CURSOR_PLACE_SYMBOL;
                    // New reference object type currently must have a fixed width sector.
                    // Could refactor into more specific location if other tools are
                    // affected.
                    if (_fixedWidth)
                    {
                        // The fixed-width flag goes on the first child of exact type Sector under
                        // the paste container.
                        Dimensioned obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID)
                            .GetFirstChildOfExactType<Sector>();
                        (obj as Sector).FixedWidth = true;
                    }

                    break;
                }
                case OP_ANNOTATION: //annotation
                {
                    _extraIndex = extraIndex;
                    break;
                }

                case OP_SECTOR_COUNT:
                case OP_IMAGE_SKYLITE:
                case OP_IMAGE_ROOFRECT:
                {
                    ((Paste)_prim).UpdateShapeFlag = true;
                    ((Paste)_prim).DisplayPaste = false;
                    _cursorID = CURSOR_PLACE_OBJECT;
                    break;
                }

                // Symbols show a preview and take their sort order and hidden state from the
                // symbol table entry at index; index also becomes the symbol id.
                case OP_SYMBOL:
                {
                    ((Paste)_prim).UpdateShapeFlag = false;
                    ((Paste)_prim).DisplayPaste = true;
                    _cursorID = CURSOR_PLACE_SYMBOL;

                    Sector obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfExactType<Sector>();

                    int order;
                    bool invisible;
                    Symbols.GetSymbolInfo(index, out order, out invisible);

                    var hostFeature = doc.Host.HasFeature(ClientFeature.EG);

                    obj.SortOrder = order;
                    // Measurements are hidden when the host has the EG feature or the symbol entry
                    // is marked invisible.
                    obj.HideMeasurements = hostFeature || invisible;

                    obj.SymbolID = index;
                    obj.ShowLabel = false;

                    // Non-positive distance and height leave the loaded values; a positive height
                    // also turns the symbol into a reference object.
                    if (distFromFloor > 0)
                    {
                        obj.BaseHeight = distFromFloor;
                    }

                    if (height > 0)
                    {
                        obj.Height = height;

                        obj.IsRefObject = true;
                        _cursorID = CURSOR_PLACE_SYMBOL;
                    }

                    if (!string.IsNullOrEmpty(piElementType))
                    {
                        obj.PIElementType = piElementType;
                    }

                    break;
                }

                case OP_MAT_INSPECTION_GENERIC:
                {
                    // A transfer item initializes the reference point from its item definition and
                    // from a code built from its category and selection; items from MIL keep the
                    // preview hidden.
                    if (trItem?.ItemDef != null)
                    {
                        RefPoint obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<RefPoint>();
                        var item = trItem.ItemDef;
                        var dist = _wc.IHost.BuildCode(trItem.Cat, trItem.Sel);
                        obj.InitializeFromItemDef(item, dist);
                        obj.IsLineItem = true;
                        LoadItemInfo(trItem, relatedItems);

                        if (trItem.IsFromMIL)
                        {
                            ((Paste)_prim).DisplayPaste = false;
                        }
                    }
                    // A positive index turns the point into a symbol with a visible preview and
                    // the default cursor.
                    if (index > 0)
                    {
                        ((Paste)_prim).UpdateShapeFlag = false;
                        ((Paste)_prim).DisplayPaste = true;

                        RefPoint obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<RefPoint>();

                        obj.SymbolID = index;
                        obj.ShowLabel = false;
                        _cursorID = CURSOR_DEFAULT;
                    }
                    break;
                }

                case OP_AC_UNIT:
                case OP_SATELLITEDISH:
                case OP_ROOFVENT:
                case OP_ROOFVENT_PIPEJACK:
                case OP_ROOFVENT_EXHAUST:
                case OP_ROOFVENT_ATTIC:
                case OP_SKYLIGHT_TUBE:
                {
                    // Each of these ids maps to one string, which is written to the reference
                    // point's material, element type, code and name before the point is flagged.
                    var id = string.Empty;

                    switch (objID)
                    {
                        case OP_AC_UNIT:
                            id = "ACUNIT";
                            break;
                        case OP_SATELLITEDISH:
                            id = "SATELLITEDISH";
                            break;
                        case OP_ROOFVENT:
                            id = "ROOFVENT";
                            break;
                        case OP_ROOFVENT_PIPEJACK:
                            id = "ROOFVENT_PIPEJACK";
                            break;
                        case OP_ROOFVENT_EXHAUST:
                            id = "ROOFVENT_EXHAUST";
                            break;
                        case OP_ROOFVENT_ATTIC:
                            id = "ROOFVENT_ATTIC";
                            break;
                        case OP_SKYLIGHT_TUBE:
                            id = "SKYLIGHT_TUBE";
                            break;
                    }

                    RefPoint obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<RefPoint>();
                    obj.PIMaterial = id;
                    obj.PIElementType = id;
                    obj.Code = id;
                    obj.Name = id;
                    obj.IsValbenixRefPoint = true;

                    break;
                }

                case OP_IMAGE_RECTANGLE:
                {
                    ((Paste)_prim).UpdateShapeFlag = false;
                    ((Paste)_prim).DisplayPaste = true;
                    _cursorID = CURSOR_PLACE_SYMBOL;

                    Sector obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfExactType<Sector>();

                    obj.IsImageRect = true;
                    obj.HideMeasurements = true;
                    obj.ShowLabel = false;
                    obj.AutoStretch = false;

                    break;
                }

                case OP_REFPOINT_IMAGE:
                case OP_REFPOINT_IMAGE_SET:
                {
                    // Both image ids load the same reference point and differ only in the image
                    // type assigned.
                    RefPoint obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<RefPoint>();
                    if (objID == OP_REFPOINT_IMAGE)
                    {
                        obj.ImageType = RefPoint.RefPtImageType.Image;
                    }
                    else if (objID == OP_REFPOINT_IMAGE_SET)
                    {
                        obj.ImageType = RefPoint.RefPtImageType.ImageSet;
                    }
                    break;
                }

                case OP_REFPOINT_IMAGE_PLACE:
                {
                    doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<RefPoint>().ImageType = RefPoint.RefPtImageType.Image;
                    _cursorID = CURSOR_PLACE_OBJECT;
                    break;
                }

                case OP_CLIPBOARD:
                {
                    ((Paste)_prim).UpdateShapeFlag = false;
                    break;
                }

                case OP_ROOF_WIREFRAME:
                {
                    _noDrag = false;
                    _extraIndex = extraIndex;

                    // Determine how the wire frame template behaves
                    if (extraIndex == 2)
                    {
                        ((Paste)_prim).RWFTemplateMode = Paste.RoofWireFrameTemplateMode.Faces;
                    }
                    else
                    {
                        ((Paste)_prim).RWFTemplateMode = Paste.RoofWireFrameTemplateMode.ExteriorRidges;
                    }

                    break;
                }
            }

            // Reference objects and sector counts with an item definition initialize the first
            // Sector child from it, anchored at the source's paste anchor point and coded from the
            // category and selection.
            if (trItem?.ItemDef != null)
            {
                if (objID == OP_REF_OBJ || objID == OP_SECTOR_COUNT)
                {
                    Sector obj = doc.GetByID<Base>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<Sector>();
                    var item = trItem.ItemDef;
                    var dist = _wc.IHost.BuildCode(trItem.Cat, trItem.Sel);

                    obj.InitializeFromItemDef(item, objID == OP_REF_OBJ,
                                              doc.GetPasteInfo().AnchorPoint, dist);

                    LoadItemInfo(trItem, relatedItems);
                    obj.IsLineItem = true;

                    double w;
                    var size = new PointD(item.GetDefDimensions(out w));
                    // A default size other than (-1, -1) switches to a visible preview with no
                    // shape update, except for items from MIL.
                    if (size.X != -1 || size.Y != -1)
                    {
                        if (!trItem.IsFromMIL)
                        {
                            ((Paste)_prim).DisplayPaste = true;
                            ((Paste)_prim).UpdateShapeFlag = false;
                        }
                    }
                }
            }
            // Installs the prepared document; the adjustments below act on the installed source.
            if (SetPasteDoc(doc))
            {
                // For image pan, index becomes the photo's Lk. The photo is a reference unless
                // underlay mode is already set, so PasteAsUnderlayImage must come before this load
                // to take effect. When index differs from extraIndex, the host supplies the photo
                // code for index.
                if (objID == OP_IMAGE_PAN)
                {
                    Photo obj = doc.GetByID<Level>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<Photo>();
                    obj.Lk = (uint)index;
                    obj.IsReference(!_pasteAsUnderlay);
                    if (index != extraIndex)
                    {
                        var imageType = "";
                        _wc.IHost.GetImageTypeByID(index, out imageType);
                        obj.PhotoCode = imageType;
                    }
                }
                else if (refPointMaterialInspection)
                {
                    doc.GetByID<Level>(doc.GetPasteInfo().ContainerID).GetFirstChildOfType<Lbl>().IsRoofAnnotation = true;
                }
                else if (IsPIElementTypeOfSector(objID))
                {
                    // Roof rectangles become roofing panels and skylights become skylight
                    // elements, each with a roof sub-description, on every pasted sector.
                    var pi = (objID == OP_IMAGE_ROOFRECT) ? "ROOFINGPANEL" : "SKYLIGHT";
                    var subDesc = "ROOF";

                    foreach (var i in ((Paste)_prim).GetPasteObjIDs())
                    {
                        var sector = doc.GetByID<Sector>(i);
                        if (sector != null)
                        {
                            sector.SetupPIElementType(pi, subDesc);
                        }
                    }
                }

                // A fixed-width first pasted object replaces the width taken from the item
                // definition earlier.
                if (doc.GetPasteInfo() != null)
                {
                    var ids = ((Paste)_prim).GetPasteObjIDs();

                    if (ids.Count > 0)
                    {
                        var dimensioned = doc.GetByID<Dimensioned>(ids[0]);
                        if (dimensioned != null && dimensioned.FixedWidth)
                        {
                            _fixedWidth = true;
                            _initialWidth = dimensioned.GetFixedWidth();
                        }
                    }
                }

                return true;
            }

            return false;

        }

        private bool IsPIElementTypeOfSector(int objID)
        {
            return objID == OP_IMAGE_ROOFRECT || objID == OP_IMAGE_SKYLITE;
        }

        /// <summary>
        /// Ends the tool. It pops the clipboard document if this paste pushed one, restores the
        /// roof annotation rotation, hides the scope tooltip and invalidates the view.
        /// </summary>
        public override void Finish()
        {
            if (SktMath.IsFlagOn(_flags, FLAG_TEMP_CLIPBOARD))
            {
                ClipBoard.PopDoc();
                SktMath.ClearFlag(ref _flags, FLAG_TEMP_CLIPBOARD);
            }

            // Restore the rotation of the roof annotation measurement
            RestoreRoofAnnotation();

            if (_pScopePrim.Loaded())
            {
                _wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);
            }
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Draws the preview. When the preview is on, it draws the Paste primitive's temporary
        /// objects and measurements; otherwise it draws a drag outline while the left button is
        /// held outside inspection mode. The scope primitive draws its own preview whenever the
        /// paste preview is off.
        /// </summary>
        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            if (info == null || !info.MouseInsideClient)
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            if (GetPasteObjType() == TypeID.WallOpening && _wc.GetView().Type != View.ViewType.Plan)
            {
                return _wopOp.Paint(info);
            }
            DisplayParams dp = new DisplayParams(DISPLAY_OPTIONS_DEFAULT, _wc.GetView(), _wc.Engine);
            if (((Paste)_prim).DisplayPaste)
            {
                ((Paste)_prim).DisplayTemp(dp);
                _prim.DisplayMeasurements(dp);
            }
            else if (info.IsLButtonDown() && !dp.view.IsExtDisplayFlagOn(EXT_FLAG_INSPECTION_MODE))
            {
                if (an == UiCore.EDIT_MODE.EM_NORMAL || an == UiCore.EDIT_MODE.EM_COPY)
                {
                    if (!_pScopePrim.Loaded() || !_pScopePrim.ValidRemove())
                    {
                        PointD pt = info.PosWorld;
                        DrawRect(dp, pt);
                    }
                }
            }

            if (_pScopePrim.Loaded() && !((Paste)_prim).DisplayPaste)
            {
                _pScopePrim.DisplayTemp(dp);
            }
            // The scope tooltip is shown again on every paint while a scope item is loaded.
            if (_pScopePrim.Loaded())
            {
                _wc.SendUINotification(UINotification.SHOW_SCOPE_TOOL_TIP);
            }
            return UiCore.EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Cursor priority: a valid removal shows CURSOR_NO. A preview error shows CURSOR_ERROR
        /// unless the source reports a validation error type, in which case the base op chooses.
        /// </summary>
        public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
        {
            if (_pScopePrim.ValidRemove())
            {
                _wc.SendUINotification(UINotification.SET_CURSOR, CURSOR_NO);
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            Document doc = ((Paste)_prim).PasteDoc;
            var valid = (doc != null) ? doc.CurrentValidationErrorType : ValidationErrorType.None;
            if (SktMath.IsFlagOn(_flags, FLAG_ERROR) && valid == ValidationErrorType.None)
            {
                _wc.SendUINotification(UINotification.SET_CURSOR, CURSOR_ERROR);
                return UiCore.EDIT_OP_RET.OPR_SUCCESS;
            }
            return base.SetPointer(info);
        }

        /// <summary>
        /// Reruns the preview at the cursor and refreshes measurements, so the preview follows view
        /// changes.
        /// </summary>
        public override void ViewChanged(UIInfo info)
        {
            if (GetPasteObjType() == TypeID.WallOpening && _wc.GetView().Type != View.ViewType.Plan)
            {
                base.ViewChanged(info);
                return;
            }
            UpdatePosition(info, UiCore.PT_USE_TYPE.PT_NORMAL);
            ((Paste)_prim).GetAllMeasurements();
        }

        #endregion

        #region Properties

        /// <summary>
        /// True unless the last MouseMove preview hit an invalid scope.
        /// </summary>
        public bool WasPasteValid()
        {
            return !SktMath.IsFlagOn(_flags, FLAG_ERROR);
        }

        /// <summary>
        /// Records whether this paste pushed a temporary clipboard document, which Finish then
        /// pops.
        /// </summary>
        public void SetTempClipboard(bool yesno)
        {
            if (yesno)
            {
                SktMath.SetFlag(ref _flags, FLAG_TEMP_CLIPBOARD);
            }
            else
            {
                SktMath.ClearFlag(ref _flags, FLAG_TEMP_CLIPBOARD);
            }
        }

        /// <summary>
        /// Must be called before an image pan load so the photo is loaded as a non-reference, and
        /// it switches LButtonUp to the underlay notification path.
        /// </summary>
        public void PasteAsUnderlayImage(int iconId)
        {
            _pasteAsUnderlay = true;
            _underlayIconId = iconId;
        }

        public bool IsClipboardPaste { get; set; }

        public TypeID GetPasteObjType()
        {
            return ((Paste)_prim).GetPasteObjType();
        }

        public Base GetFirstPasteObj()
        {
            return ((Paste)_prim).GetFirstPasteObj();
        }

        public bool IsRefObjPaste()
        {
            return ((Paste)_prim).IsRefObjectPaste;
        }

        public bool IsTemplatePaste
        {
            get { return _isTemplatePaste; }
            set { _isTemplatePaste = value; }
        }

        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }

        public int TemplateNumItems
        {
            get { return _templateNumItems; }
            set { _templateNumItems = value; }
        }

        /// <summary>
        /// Finds the level with the smallest Z value.
        /// </summary>
        /// <returns>The level with the smallest Z value.</returns>
        public Level FindFloorLevel()
        {
            // Computed once from the internal working view. If that view is missing it returns
            // null without caching, so the search runs again next time. Among equal floor
            // elevations the first level found is kept.
            if (_floorLevel == null)
            {
                View v = _wc.GetDoc().GetView(WORKING_VIEW_NAME);
                if (v == null)
                {
                    return null;
                }

                foreach (Level l in v.GetVisibleLevels())
                {
                    if (_floorLevel == null || l.FloorElev < _floorLevel.FloorElev)
                    {
                        _floorLevel = l;
                    }
                }
            }
            return _floorLevel;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Sets the end point of the paste location to the first candidate's intersection point.
        /// </summary>
        /// <param name="info">UIInfo object.</param>
        /// <param name="usePtAs">The type of point to be used.</param>
        /// <param name="dp">DisplayParams object.</param>
        /// <param name="types">Type IDs for the selectable types.</param>
        /// <returns>The candidate's intersection point.</returns>
        private PointD SetEndPt(UIInfo info, UiCore.PT_USE_TYPE usePtAs, DisplayParams dp, TypeIDs types)
        {
            // Hit-tests the selectable types at the cursor and stores the first candidate as the
            // object at the cursor. With no candidate, the cursor ray is intersected with the
            // floor plane of the lowest level, or the origin is used when there is no floor level.
            // A candidate on a wall that reports missing also gives the origin, and any other
            // candidate gives its intersection point. The result is also stored on the Paste
            // primitive.
            PointD e;
            UnProjectData ud = ConvertPoint(info, usePtAs);

            _wc.SelectPrim.Select(dp, ref ud, types, true);

            Paste p = (Paste)_prim;
            Base b = _wc.SelectPrim.GetFirstCandidate();

            p.ObjectAtCursor = b;

            if (b == null)
            {
                Level l = FindFloorLevel();
                if (l != null)
                {
                    UnProjectData floor = ud;
                    // The ray runs from the near point toward the far point; the plane has normal
                    // (0,0,-1) and the floor elevation as its constant, and the returned t scales
                    // the direction from NearPt to the hit point.
                    PointD dir = floor.FarPt - floor.NearPt;
                    PlaneEq plane = new PlaneEq(0, 0, -1, l.FloorElev);
                    PointD origin = new PointD(0, 0, l.FloorElev);
                    double t = plane.RayIntersectT(origin, floor.NearPt, dir);
                    PointD o = dir * t;
                    e = floor.NearPt + o;
                }
                else
                {
                    e = PointD.Origin;
                }
            }
            else if (b.IsA(TypeID.missing))
            {
                Wall wall = null;
                if (b.Parent.IsA(TypeID.Wall))
                {
                    wall = (Wall)b.Parent;
                }
                // A missing-type candidate whose parent wall reports missing yields the origin
                // instead of an intersection point.
                if (wall != null && wall.IsMissing())
                {
                    e = PointD.Origin;
                }
                else
                {
                    e = ((CamSel)_wc.SelectPrim).GetFirstCandidateIntersectPt();
                }
            }
            else
            {
                e = ((CamSel)_wc.SelectPrim).GetFirstCandidateIntersectPt();
            }
            p.PtOnPlaneAtMouse = e;
            return e;
        }

        /// <summary>
        /// Updates the position of the paste object.
        /// </summary>
        /// <param name="info">UIInfo object.</param>
        /// <param name="usePtAs">The type of point to be used.</param>
        /// <returns>The result of the paste preview.</returns>
        private Result UpdatePosition(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // Drives the preview. When drag sizing is allowed and a large enough rectangle is held
            // outside copy mode, it previews a rectangle paste; otherwise it previews a point
            // paste, with scope validity set on the primitive for that call only. Both calls pass
            // true for the preview argument, unlike the calls in LButtonUp.
            Paste p = (Paste)_prim;
            PointD p1 = info.GetCursorPos(usePtAs);
            // The rectangle uses the cursor point from before the inspection transform.
            Rect r = GetRect(p1);
            InspectionTransform(ref p1);

            TypeID type = ((Paste)_prim).GetPasteObjType();

            if (!_noDrag)
            {
                bool constrain = true;
                if (_pScopePrim.Loaded())
                {
                    IItemDef2 item = _pScopePrim.Item.ItemDef;
                    if (item != null)
                    {
                        constrain = (!item.EnforceDimension(0 /* width: x of the item dims */) || !item.EnforceDimension(2 /* height: z */));
                    }
                }

                var pasteObjIDs = p.GetPasteObjIDs();

                constrain &= pasteObjIDs.Count == 1;

                if (info.IsLButtonDown() && an != UiCore.EDIT_MODE.EM_COPY && IsLargeEnoughOnScreen(r)
                 && type != TypeID.Photo && type != TypeID.annotation && type != TypeID.RefPoint
                 && !Base.IsTypeDerivedFrom(type, TypeID.openingcap)
                 && constrain && !_hasRotated)
                {
                    PointD pt1 = new PointD(r.X, r.Y, 0);
                    // This preview rectangle stops one unit short on each axis: X=100, Y=200,
                    // W=50, H=30 gives corners (100,200) and (149,171).
                    PointD pt2 = new PointD(r.X + r.Width - 1, r.Y - r.Height + 1, 0);
                    Result r1 = p.PasteFunc(_wc.GetDoc(), pt1, pt2, _wc.GetView(), true, null);

                    // A wall opening drag preview that is not an invalid scope turns the preview
                    // display on.
                    if (r1.Code != ResultCodes.SOGInvalidScope && type == TypeID.WallOpening)
                    {
                        ((Paste)_prim).DisplayPaste = true;
                    }

                    return r1;
                }
            }
            // Scope validity is set only around this call and cleared afterwards, so no other
            // paste sees it.
            bool scope = _pScopePrim.Loaded() && _pScopePrim.DoScope();
            ((Paste)_prim).SetIsValidScope(scope);
            Result res = ((Paste)_prim).PasteFunc(_wc.GetDoc(), p1, _wc.GetView(), true, null, null);
            ((Paste)_prim).SetIsValidScope(false);
            return res;
        }

        /// <summary>
        /// Does stuff after a paste occurs.
        /// </summary>
        private UiCore.EDIT_OP_RET PostPaste(PointD clickPt, TypeID type, SktIDs pasteIDs)
        {
            // After a successful paste, it refreshes the view and focus, applies follow-up work
            // keyed on the type and the first pasted object, then selects the pasted objects.
            _wc.SendUINotification(UINotification.INVALIDATE);
            _wc.SendUINotification(UINotification.FOCUS);

            Document doc = _wc.GetDoc();

            // The document gained a group id after the tool was created, so the document tabs are
            // refreshed.
            if (doc.GrpID != 0 && !_docAddedToGrouping)
            {
                _wc.SendUINotification(UIUpdateFlags.DOC_TABS);
            }

            // Follow-up work is keyed on the first pasted object; if it no longer exists, the op
            // just ends.
            Base obj = doc.GetByID<Base>(pasteIDs[0]);
            if (obj == null)
            {
                return UiCore.EDIT_OP_RET.OPR_DONE;
            }

            // A pasted photo opens the image editor and skips the selection step.
            if ((type == TypeID.Photo && obj.IsA(TypeID.Photo)))
            {
                _wc.SendUINotification(UINotification.EDIT_IMAGE, obj);

                return UiCore.EDIT_OP_RET.OPR_DONE;
            }
            else if ((type == TypeID.WallOpening && obj.IsA(TypeID.WallOpening))
                    || (type == TypeID.RefPoint && obj.IsA(TypeID.RefPoint)))
            {
                // Image inspection reference points record the current image texture id of their
                // level.
                if (obj.IsImageInspectionType())
                {
                    RefPoint reft = obj as RefPoint;
                    if (reft != null)
                    {
                        Level lvl = obj.GetLevel();
                        reft.ImageInspectionImageId = lvl.ImgInspGetCurrImgTextureId();
                    }
                }

                // A loaded scope item is applied to the object just pasted, at the click point. A
                // retained selection updates flooring for flooring items and shows CURSOR_NO.
                if (_pScopePrim.Loaded())
                {
                    Dimensioned dim = (Dimensioned)obj;
                    VariableRefs selections = new VariableRefs();
                    IItemDef2 item = _pScopePrim.Item.ItemDef;

                    DisplayParams dp = new DisplayParams(DISPLAY_OPTIONS_NONE, _wc.GetView(), _wc.Engine);
                    dim.GetVariableCandidates(dp, clickPt, selections, false, false);
                    _pScopePrim.SetSelections(selections);

                    Result r1;

                    uint swm;
                    r1 = _pScopePrim.Scope(out swm);
                    if (r1.Code == ResultCodes.SOGSelectionRetain || r1.Code == ResultCodes.SOGSelectionRetainRotate)
                    {
                        if (item != null && item.IsFlooring)
                        {
                            doc.UpdateFlooring();
                        }
                        _wc.SendUINotification(UINotification.SET_CURSOR, CURSOR_NO);
                    }
                }

                View view = _wc.GetView();

                // With the openings display flag on, pasted openings and reference points are
                // marked as under stairs.
                if (view.IsDisplayFlagOn(DISPLAY_FLAG_OPENINGS))
                {
                    if (type == TypeID.WallOpening)
                    {
                        ((Sector)obj).UnderStairs = true;
                    }
                    else if (type == TypeID.RefPoint)
                    {
                        ((RefPoint)obj).UnderStairs = true;
                    }
                }

                // With image floor tags on, reference points get level-unique codes and take the
                // code as their name; both types are handed to the scripter.
                if (view.IsExtDisplayFlagOn(EXT_FLAG_IMAGE_FLOOR_TAGS))
                {
                    if (type == TypeID.RefPoint)
                    {
                        RefPoint reft = (RefPoint)obj;
                        reft.GetLevel().UniquifyCodes(false);
                        reft.Name = reft.Code;
                        _wc.AddObjToScripter(reft.ID);
                    }
                    else if (type == TypeID.WallOpening)
                    {
                        Sector sec = (Sector)obj;
                        _wc.AddObjToScripter(sec.ID);
                    }
                }

                CheckThresholdAndNotifyImageInspection(obj);
            }
            else if (type == TypeID.SnapLine && obj.IsA(TypeID.SnapLine))
            {
                ((SnapLine)obj).MoveToStruct();
            }
            else if (type == TypeID.annotation && obj.IsA(TypeID.annotation))
            {
                Lbl t = (Lbl)obj;

                // A non-zero _extraIndex is the text color chosen for this annotation.
                if (_extraIndex != 0)
                {
                    t.TextColor = _extraIndex;
                }

                if (t.IsRoofAnnotation)
                {
                    string updatedDesc;
                    RoofAnnotation.DoRoofAnnotation(obj.GetLevel(), false, out updatedDesc);
                }
                else if (t.Text.Length == 0)
                {
                    // An empty annotation is selected and opens the text editor, and it is
                    // deselected if it has no parent. The method ends here, so the selection step
                    // below is skipped.
                    _wc.SelectObj(obj);
                    _wc.SendUINotification(UINotification.SHOW_TEXT_ED);

                    if (obj.Parent == null)
                    {
                        _wc.RemoveSelection(obj);
                    }

                    return UiCore.EDIT_OP_RET.OPR_DONE;
                }
            }
            else if (type == TypeID.Roof2 && obj.IsA(TypeID.Roof2))
            {
                StdRoof2 roof = (StdRoof2)obj;
                // Dormers open the eave height dialog with the heights, the parent roof slope as
                // an angle, the left and right overhangs and the seed flags; without a parent, the
                // default dormer slope is used.
                if (roof.IsDormer)
                {
                    _wc.SelectObj(obj);
                    double eaveHeight = roof.GetEaveHeight(Roof2.Side.A);
                    double minHeight = roof.GetMinHeight();
                    double angle;
                    StdRoof2 dormerParent = roof.FindDormerParent();
                    bool isMetric = roof.GetIsMetric();
                    if (dormerParent != null)
                    {
                        // Convert slope to an angle
                        if (isMetric)
                        {
                            angle = SysCore.SlopeToDegree(dormerParent.CalcSlope(0));
                        }
                        else
                        {
                            // Imperial slopes are divided by SLOPE_BASE instead of being converted
                            // to degrees.
                            angle = (dormerParent.CalcSlope(0) / SLOPE_BASE);
                        }
                    }
                    else
                    {
                        if (isMetric)
                        {
                            angle = SysCore.SlopeToDegree(DimDefs.DefaultDormerSlope);
                        }
                        else
                        {
                            angle = (DimDefs.DefaultDormerSlope / SLOPE_BASE);
                        }
                    }
                    bool seedToNonStructure;
                    double overhang = roof.GetOverhangFromWalls(false, out seedToNonStructure);
                    bool seedTailBay;
                    double overhangRight = roof.GetOverhangFromWalls(true, out seedTailBay);
                    List<object> vars = new List<object> {
                        eaveHeight,
                        minHeight,
                        angle,
                        overhang,
                        overhangRight,
                        seedToNonStructure,
                        seedTailBay
                    };
                    _wc.SendUINotification(UINotification.SHOW_EAVEHT_DLG, vars);
                }
            }
            else if (_combineGroups && type == TypeID.Room && obj.IsA(TypeID.Room))
            {
                // Only the first missing wall is handled. The room is recoded to be unique against
                // the room across it and combined into that group; the wall then gets zero
                // thickness and the level's surfaces are rebuilt.
                Room r = (Room)obj;
                SktID skID = r.ID;
                foreach (Wall w in r.GetWalls())
                {
                    if (w.IsMissing())
                    {
                        SktID otherRmId = w.Room0;
                        // The wall stores both of its rooms; this picks the one that is not the
                        // pasted room.
                        if (otherRmId == skID)
                        {
                            otherRmId = w.Room1;
                        }
                        if (IDMethods.IsValid(otherRmId))
                        {
                            Level level = r.GetLevel();
                            Group otherRm = level.GetByID<Group>(otherRmId);
                            SubGroup g = new SubGroup(doc, level.ID);
                            string test = r.Code;
                            string tmp = test;
                            r.MakeCodeUnique(ref tmp, otherRm);
                            r.ReCode(tmp, otherRm);
                            SktIDs ids = new SktIDs();
                            ids.Add(skID);
                            // A failed combine restores the room's original code.
                            if (g.Combine(ids, otherRmId, 1, false, false).IsError())
                            {
                                r.Code = test;
                            }
                        }
                        w.SetThickness(0, true);
                        w.Dirty = true;
                        w.GetLevel().UpdateSurfaces();
                        break;
                    }
                }
            }
            else if (type == TypeID.RoofWireFace && obj.IsA(TypeID.RoofWireFace) && obj.GetLevel().IsWireFaceGroupMode)
            {
                // Wire faces in wire face group mode transfer the leader face with SktID.None as
                // the target.
                Busi.RoofWireFace.TransferLeaderFace((RoofWireFrameGroup)obj, SktID.None, false);
            }

            // Connected objects other than snap lines are selected together with every other
            // pasted id that still resolves; otherwise the selection is cleared.
            if (!obj.Disconnected && !obj.IsA(TypeID.SnapLine))
            {
                Bases objs = new Bases();
                objs.Add(obj);

                for (int i = 1; i < pasteIDs.Count; i++)
                {
                    Base tmp = doc.GetByID<Base>(pasteIDs[i]);
                    if (tmp != null)
                    {
                        objs.Add(tmp);
                    }
                }
                _wc.SelectObjs(objs);
            }
            else
            {
                _wc.ClearSelections();
            }

            Selections sels = _wc.GetSelections();
            double tol = SNAP_TOLERANCE_MEDIUM;

            // Selected exterior surfaces rebuild their shared snap records with the medium
            // tolerance.
            foreach (Selection item in sels)
            {
                Base b = item.SktObject;
                if (b.IsA(TypeID.ExteriorSurface))
                {
                    ((ExteriorSurface)b).BuildSharedSnapRecordIDs(tol);
                }
            }

            return UiCore.EDIT_OP_RET.OPR_DONE;
        }

        /// <summary>
        /// Rounds a drag rectangle's width and height to the nearest snap grid multiple for rooms,
        /// openings, roofs, levels and stairs, and keeps its left and top. With grid snapping off
        /// or a grid size of 0, the rectangle is unchanged. With grid 10, width 27 becomes 30
        /// (27+5=32, minus 32%10) and width 24 becomes 20 (24+5=29, minus 9).
        /// </summary>
        protected void SnapEndRect(ref Rect rect)
        {
            var objType = ((Paste)_prim).GetPasteObjType();
            if (objType != TypeID.WallOpening
                && objType != TypeID.Room
                && objType != TypeID.Roof2
                && objType != TypeID.Level
                && objType != TypeID.Staircase)
            {
                // only room, opening, roof, level and stair objects pasted via LButtonUp and MouseMove drag have the pasted size
                // modified by snap.  All other object types ignore the magnitude of the drag.
                return;
            }

            var pref = _wc.GetDoc().DocPrefs;

            if (!pref.SnapGrid || pref.SnapGridSize == 0)
            {
                return;
            }

            double snap = pref.SnapGridSize;

            double rc_left = rect.Left;
            double rc_top = rect.Top;
            double rc_width = rect.Width;
            rc_width += snap / 2;
            rc_width -= rc_width % snap;

            double rc_height = rect.Height;
            rc_height += snap / 2;
            rc_height -= rc_height % snap;
            rect = new Rect(rc_left, rc_top, rc_width, rc_height);
        }
        #endregion
    }
}
