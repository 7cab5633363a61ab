/*
 * Reports whether the mode, tool or display option named by a MESSAGE_ID is currently on. IsModeOn
 * maps each id to one test against state the controller shares across its parts: mode flags and
 * properties, the current edit operation in _currEditOp, the 3D navigation op _nav3DOp, the type
 * and flag sets of the view _pView, and document preferences. Edit-op tests first compare OpType
 * and only then cast _currEditOp to the matching op class, so the cast runs only after the type
 * has matched. Ids that reach the default case, and several listed ids, return false.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Busi;
using Sketch.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        /// <summary>
        /// Returns true when the mode for id is active. The data list is read only for
        /// MSG_NESTED_CHILDREN and may be null everywhere else. Most cases read _currEditOp.OpType
        /// or call into _pView directly, so they expect both to be set; only the selective-view and
        /// rooms cases test _pView for null.
        /// </summary>
        public bool IsModeOn(MESSAGE_ID id,List<Object> data)
        {
            switch (id)
            {
                // Copy and stretch share one flag, so both ids always report the same value.
                case MESSAGE_ID.SKE_COPY_MODE:
                case MESSAGE_ID.MSG_STRETCH_MODE:
                    return IsCopyMode;
                case MESSAGE_ID.SKE_MULTI_SELECT:
                    return _isMultiSelectMode;
                case MESSAGE_ID.SKE_TOGGLE_FULLSCREEN:
                    return _isFullScreenMode;
                case MESSAGE_ID.MSG_SHIFT_MODE:
                    return IsShiftMode;

                // From here, edit-op cases follow one pattern: the OpType test comes first and &&
                // short-circuits, so a cast such as (PasteOp)_currEditOp is only reached when
                // OpType says the op is of that class.
                case MESSAGE_ID.SKE_SELECT:
                    return _currEditOp.OpType == SKT_OP_ID.OP_SELECT;
                case MESSAGE_ID.MSG_PASTE_DOODAD_OP:
                    // True for an init-doodad op of any object type, or for a paste op whose
                    // pasted type is Doodad.
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD || 
                         (_currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                          ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.Doodad);
                case MESSAGE_ID.MSG_FREE_WALL_OP:
                    // Free-standing-wall ops cover both walls and fences; IsFenceOp splits them,
                    // so this case and SKE_FENCE below are never true together.
                    return _currEditOp.OpType == SKT_OP_ID.OP_FREE_STANDING_WALL && !((FreeWallOp)_currEditOp).IsFenceOp();
                case MESSAGE_ID.SKE_FENCE:
                    return _currEditOp.OpType == SKT_OP_ID.OP_FREE_STANDING_WALL && ((FreeWallOp)_currEditOp).IsFenceOp();
                case MESSAGE_ID.MSG_COUNTER_OP:
                // Both ids share this test, so each is on while a LADDER object is being pasted.
                case MESSAGE_ID.MSG_LADDER_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.LADDER;
                case MESSAGE_ID.MSG_NOTCH_CSG_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.NOTCH_CSG;
                
                // Only the template flag is checked here, not the pasted object type, so a
                // template paste can also make a type-based paste case true.
                case MESSAGE_ID.MSG_PASTE_TEMPLATE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE
                        && ((PasteOp)_currEditOp).IsTemplatePaste;
                // Because && binds tighter than ||, this reads as (paste of REFOBJ that is not a
                // ref-object paste) or (3D place attached to elevation). This case and
                // SKE_REF_POINT below split REFOBJ pastes by IsRefObjPaste.
                case MESSAGE_ID.MSG_PASTE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.REFOBJ &&
                        !((PasteOp)_currEditOp).IsRefObjPaste() ||
                        (_currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D && 
                         ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_ELEVATION);
                // Three alternatives: a guide-mark op, a paste of a GUIDE_MARK object, or a 3D
                // place with guide-mark attachment. Any one makes the item on.
                case MESSAGE_ID.MSG_PLACE_GUIDE_MARK:
                    return _currEditOp.OpType == SKT_OP_ID.OP_GUIDE_MARK
                    || _currEditOp.OpType == SKT_OP_ID.OP_PASTE &&
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.GUIDE_MARK
                    || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                        ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_GUIDE_MARK;
                // On for a ref-object paste of any pasted type, or for a 3D place attached to a
                // ref point.
                case MESSAGE_ID.SKE_REF_POINT:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                            ((PasteOp)_currEditOp).IsRefObjPaste()
                        || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                            ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_REF_POINT;
                // Pasting a RefPoint or placing a 3D image attachment counts as attaching a ref
                // image; the front and back cases further down narrow this by image type.
                case MESSAGE_ID.MSG_ATTACH_REF_IMAGE:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE &&
                            ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.RefPoint
                        || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D && 
                            ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_IMAGE;

                // Eave points count for either an init-doodad op of type EAVEPOINT or a 3D place
                // with eave-point attachment.
                case MESSAGE_ID.MSG_INIT_EAVE_PT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD &&
                        ((InitDoodadOp)_currEditOp).GetObjType() == TypeID.EAVEPOINT
                        || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                            ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_EAVEPT;

                // Uses the same condition as MSG_PASTE_OP, so the two ids are always on or off
                // together.
                case MESSAGE_ID.MSG_PASTE_EDGE_PT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE &&
                            ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.REFOBJ &&
                            !((PasteOp)_currEditOp).IsRefObjPaste() ||
                            _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                            ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_ELEVATION;
                case MESSAGE_ID.MSG_PASTE_REFIMGPT:
                    {
                        // The outer test matches the MSG_ATTACH_REF_IMAGE condition; inside, the
                        // first pasted object decides between front and back image.
                        if(_currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                            ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.RefPoint ||
                            _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                            ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_IMAGE)
                        {
                            // The "as" cast yields null when the first paste object is not a
                            // RefPoint, and the null test on the next line then gives false.
                            RefPoint refPt = ((PasteOp)_currEditOp).GetFirstPasteObj() as RefPoint;
                            // Example: a pasted RefPoint with ImageType FRONT_IMAGE makes this
                            // case true and MSG_PASTE_BACKIMGPT false.
                            return refPt != null && refPt.ImageType == RefPoint.RefPtImageType.FRONT_IMAGE;
                        }
                        return false;
                    }

                case MESSAGE_ID.MSG_PASTE_BACKIMGPT:
                    {
                        // Same outer test as the front-image case; only the image type compared
                        // inside differs.
                        if(_currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                            ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.RefPoint ||
                            _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                            ((Place3dOp)_currEditOp).GetAttachType() == SKT_ATTACH_TYPE.ATTACH_IMAGE)
                        {
                            RefPoint refPt = ((PasteOp)_currEditOp).GetFirstPasteObj() as RefPoint;
                            // True only for a RefPoint whose ImageType is BACK_IMAGE, so a
                            // front-image point leaves this item off.
                            return refPt != null && refPt.ImageType == RefPoint.RefPtImageType.BACK_IMAGE;
                        }
                        return false;
                    }

                // Left and right share one test: a link-image op in plan view with the image angle
                // view flag on.
                case MESSAGE_ID.MSG_VIEW_LEFT3D:
                case MESSAGE_ID.MSG_VIEW_RIGHT3D:
                    return _currEditOp.OpType == SKT_OP_ID.OP_LNK_IMG && _pView.Type == View.ViewType.Plan &&
                           _pView.IsExtDisplayFlagOn(ExtDisplayFlags.IMG_ANGLE_VIEW);

                // Needs both the image inspection tab to be selected and the matching edit op;
                // either one alone gives false.
                case MESSAGE_ID.MSG_CHANGE_POINT_INSPECTION_MODE:
                    return IsImageInspectionTabSelected && _currEditOp.OpType == SKT_OP_ID.OP_CHANGE_IMG_POINT_INSPECTION_MODE;
                case MESSAGE_ID.MSG_IMAGEFILE_SAVE:
                    // This id is never reported as on.
                    return false;

                case MESSAGE_ID.MSG_SPEC_DOODAD_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_SPEC_DOODAD;
                // Standard wall openings are checked through either a missing-wall op or a 3D
                // place op by their WOP type; this id and MSG_MISSING_WALL_OPENING share the same
                // test.
                case MESSAGE_ID.MSG_MISSING_WALL_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_MISSING_WALL &&
                           ((MissingWallOp)_currEditOp).GetWopType() == WOPTypeID.SKT_WOP_STANDARD
                        || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                        ((Place3dOp)_currEditOp).GetWopType() == WOPTypeID.SKT_WOP_STANDARD;
                case MESSAGE_ID.MSG_MISSING_WALL_OPENING:
                    return _currEditOp.OpType == SKT_OP_ID.OP_MISSING_WALL &&
                           ((MissingWallOp)_currEditOp).GetWopType() == WOPTypeID.SKT_WOP_STANDARD
                        || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                        ((Place3dOp)_currEditOp).GetWopType() == WOPTypeID.SKT_WOP_STANDARD;
                // Same shape as the opening cases, but the WOP type must be CHIMNEY, so a chimney
                // and a standard opening are never on at once.
                case MESSAGE_ID.MSG_MISSING_WALL_CHIMNEY:
                    return _currEditOp.OpType == SKT_OP_ID.OP_MISSING_WALL &&
                           ((MissingWallOp)_currEditOp).GetWopType() == WOPTypeID.CHIMNEY
                        || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D &&
                        ((Place3dOp)_currEditOp).GetWopType() == WOPTypeID.CHIMNEY;

                case MESSAGE_ID.MSG_MODIFY_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_MODIFY;
                // Rotate is on for a rotate op, and also while 3D navigation is in pan mode.
                case MESSAGE_ID.SKE_ROTATE:
                    return _currEditOp.OpType == SKT_OP_ID.OP_ROTATE || 
                            (_currEditOp.OpType == SKT_OP_ID.OP_NAVIGATE_3D && 
                            _nav3DOp.NavMode == UiCore.NAV_MODE.NAV_PAN);
                case MESSAGE_ID.SKE_HAND:
                    {
                        // The classic hand tool only counts in a camera view; in plan view it is
                        // off whatever the edit op.
                        if(_pView.Type == View.ViewType.Camera)
                        {
                            if(_currEditOp.OpType == SKT_OP_ID.OP_NAVIGATE_3D || 
                                _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D || _currEditOp.OpType == SKT_OP_ID.OP_ROTATE)
                                return !_nav3DOp.New3DNav;
                        }
                        return false;
                    }
                case MESSAGE_ID.MSG_3D_HAND_OP:
                    // Unlike SKE_HAND, this neither needs a camera view nor accepts a rotate op.
                    return (_currEditOp.OpType == SKT_OP_ID.OP_NAVIGATE_3D || _currEditOp.OpType == SKT_OP_ID.OP_PLACE_3D) 
                        && _nav3DOp.New3DNav;
                // The next cases each bind one pasted object type to one id; only the type
                // returned by GetPasteObjType decides.
                case MESSAGE_ID.MSG_VERTEX_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.LevelVertex;
                case MESSAGE_ID.MSG_WIREPOINT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && 
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.WIRE_VERTEX;
                case MESSAGE_ID.MSG_LINE_CKT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE &&
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.LINE_CKT;
                case MESSAGE_ID.MSG_PASTE_CHIMNEY_START_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE &&
                        ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.CHIMNEY_START;
                // These init-doodad cases tell tools apart by the object type the op creates, such
                // as CTRLPT_WOP for segment deletion.
                case MESSAGE_ID.MSG_DELETE_SEGMENT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD &&
                        ((InitDoodadOp)_currEditOp).GetObjType() == TypeID.CTRLPT_WOP;
                case MESSAGE_ID.MSG_ANCHOR3D_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD &&
                        ((InitDoodadOp)_currEditOp).GetObjType() == TypeID.ANCHOR_WOP;
                case MESSAGE_ID.MSG_ANCHORBOLT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD &&
                        ((InitDoodadOp)_currEditOp).GetObjType() == TypeID.ANCHORBOLT_WOP;

                case MESSAGE_ID.MSG_ANGLED_CEILING_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD &&
                        ((InitDoodadOp)_currEditOp).GetObjType() == TypeID.ANGLED_CEILING_WOP;

                case MESSAGE_ID.MSG_DLG_SEGMENT_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_DOODAD && 
                        ((InitDoodadOp)_currEditOp).GetObjType() == TypeID.DLG_WOP;
                case MESSAGE_ID.MSG_INIT_WIRE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_WIRE;
                case MESSAGE_ID.MSG_ADD_LINE_OP:
                    // Break ops serve two tools: IsVertex false means adding a line, true means
                    // adding a vertex, so the two items never light together.
                    return _currEditOp.OpType == SKT_OP_ID.OP_BREAK &&
                        !((BreakOp)_currEditOp).IsVertex();
                case MESSAGE_ID.SKE_ADD_VERTEX:
                    return _currEditOp.OpType == SKT_OP_ID.OP_BREAK &&
                        ((BreakOp)_currEditOp).IsVertex();
                case MESSAGE_ID.MSG_ASSIGN_ELEV_OVERRIDE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_ASSIGN_ELEV_OP;
                case MESSAGE_ID.MSG_UNION_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_UNION;
                case MESSAGE_ID.MSG_MERGE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_MERGE;
                case MESSAGE_ID.MSG_RESIZE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_RESIZE;
                // Display options come from two separate flag sets on the view: DisplayFlags
                // through IsDisplayFlagOn and ExtDisplayFlags through IsExtDisplayFlagOn. Each
                // case must query the set its flag belongs to.
                case MESSAGE_ID.MSG_SHOW_DIMENSIONS:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.SHOW_DIM);
                case MESSAGE_ID.SKE_SHOW_SYMBOLS:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.SHOW_SYM);
                case MESSAGE_ID.MSG_SHOW_PLAN_NORTH_ARROW:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.DISPLAY_PLAN_NORTH_ARROW);
                case MESSAGE_ID.MSG_HELPLINES:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.HELPLINES);
                case MESSAGE_ID.MSG_SHOW_OVERLAP_INDICATORS:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.SHOW_OVERLAP_INDICATORS);
                // Snap and update settings come from the document preferences rather than from the
                // view.
                case MESSAGE_ID.SKE_SNAP_TO_GRID:
                    return SktDoc.DocPrefs.SnapGrid;
                case MESSAGE_ID.MSG_UPDATE_ALGORITHM_SETTING:
                    // Inverted: the item is on when manual update is off.
                    return !SktDoc.DocPrefs.ManualUpdateAlgorithm;
                case MESSAGE_ID.MSG_COVER_WALLS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.COVERWALLS);
                case MESSAGE_ID.MSG_BOXED_WALLS:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.BOXED_WALL);
                case MESSAGE_ID.MSG_FULLSIZE_WALLS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.FULLSIZE_WALLS);
                case MESSAGE_ID.MSG_HALFSIZE_WALLS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.HALFSIZE_WALLS);
                case MESSAGE_ID.MSG_SHOW_STUDS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.STUDS);
                case MESSAGE_ID.MSG_THREE_COLOR:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.THREE_COLOR);
                case MESSAGE_ID.MSG_SURFACE_HIGHLIGHT:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.SHOW_SURFACE_HL);
                case MESSAGE_ID.MSG_FPBORDER_ON:
                    return _pView.IsDisplayFlagOn(DisplayFlags.WALLB);

                case MESSAGE_ID.MSG_EXT_FPBORDER_ON:
                    return _pView.IsDisplayFlagOn(DisplayFlags.EXT_FPBORDER);

                case MESSAGE_ID.MSG_OPENING_OUTLINE_ON:
                    // Also asks IsMessageValid, so the outline item reads as off whenever that
                    // check rejects it, even with the WALLO flag set.
                    return _pView.IsDisplayFlagOn(DisplayFlags.WALLO) && IsMessageValid(MESSAGE_ID.MSG_OPENING_OUTLINE_ON);
                case MESSAGE_ID.MSG_DOODADS_ONLY:
                    return _pView.IsDisplayFlagOn(DisplayFlags.DOODADS);
                case MESSAGE_ID.MSG_OPENING_SHADING_ON:
                    return _pView.IsDisplayFlagOn(DisplayFlags.WALLO2);
                case MESSAGE_ID.MSG_DRAW_ALL_WALLS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.WALLA);
                case MESSAGE_ID.MSG_HIDE_CEILINGS:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.HIDE_PARTIALCEIL);
                case MESSAGE_ID.MSG_WALLS_FROZEN:
                    return _pView.IsDisplayFlagOn(DisplayFlags.WALLFROZEN);
                case MESSAGE_ID.MSG_ROOF_CEIL_ONLY:
                    // The three roof modes all need WALLA off. Example: ROOFS_ONLY on and
                    // DRAW_NON_MANUAL_ROOF off gives only MSG_NON_MANUAL_ROOFS_ONLY true; both off
                    // gives only this case true; both on makes both later cases true.
                    return !_pView.IsDisplayFlagOn(DisplayFlags.WALLA) &&
                           !_pView.IsDisplayFlagOn(DisplayFlags.ROOFS_ONLY) &&
                           !_pView.IsDisplayFlagOn(DisplayFlags.DRAW_NON_MANUAL_ROOF);
                case MESSAGE_ID.MSG_NON_MANUAL_ROOFS_ONLY:
                    return !_pView.IsDisplayFlagOn(DisplayFlags.WALLA) &&
                           _pView.IsDisplayFlagOn(DisplayFlags.ROOFS_ONLY);
                case MESSAGE_ID.MSG_MANUAL_ROOFS_ONLY:
                    return !_pView.IsDisplayFlagOn(DisplayFlags.WALLA) &&
                           _pView.IsDisplayFlagOn(DisplayFlags.DRAW_NON_MANUAL_ROOF);
                case MESSAGE_ID.MSG_SHOW_ALL_FLOORS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.DRAW_ALL_FLOOR);
                case MESSAGE_ID.MSG_SHOW_WALLS_ONLY:
                    // Two flags give three items: wall network alone, shape network alone, or
                    // both. With both flags off, none of the three is on.
                    return _pView.IsDisplayFlagOn(DisplayFlags.DRAW_WALL_NETWORK) &&
                           !_pView.IsDisplayFlagOn(DisplayFlags.DRAW_SHAPE_NETWORK);
                case MESSAGE_ID.MSG_SHOW_FLOORS_ONLY:
                    return !_pView.IsDisplayFlagOn(DisplayFlags.DRAW_WALL_NETWORK) &&
                           _pView.IsDisplayFlagOn(DisplayFlags.DRAW_SHAPE_NETWORK);
                case MESSAGE_ID.MSG_SHOW_WALLS_AND_FLOORS:
                    return _pView.IsDisplayFlagOn(DisplayFlags.DRAW_WALL_NETWORK) &&
                           _pView.IsDisplayFlagOn(DisplayFlags.DRAW_SHAPE_NETWORK);
                case MESSAGE_ID.MSG_SHOW_WOP_WIRE:
                    return _pView.IsDisplayFlagOn(DisplayFlags.DRAW_WOP_CONTROL_LINE);

                case MESSAGE_ID.MSG_DRAW_FLOOR:
                case MESSAGE_ID.MSG_DRAW_UPPERLEVELS:
                case MESSAGE_ID.MSG_SELF_AND_BELOW:
                    // All three ids go to WopTypeModeOn with the enum value cast to uint.
                    return WopTypeModeOn((uint)id);

                case MESSAGE_ID.SKE_PLAN_VIEW:
                    return _pView.Type == View.ViewType.Plan;

                case MESSAGE_ID.SKE_CAMERA_VIEW:
                    return _pView.Type == View.ViewType.Camera;

                case MESSAGE_ID.MSG_TRUEPLAN_VIEW:
                    // Reports the same test as SKE_PLAN_VIEW.
                    return _pView.Type == View.ViewType.Plan;

                case MESSAGE_ID.MSG_3DTO2D_VIEW:
                    // A camera view alone is not enough; the current Engine must also not be a
                    // Render3dTo2d.
                    return _pView.Type == View.ViewType.Camera && !(Engine is Render3dTo2d);

                case MESSAGE_ID.MSG_THROUGH3D_VIEW:
                    // Inverted: the item is on when the THROUGH3D flag is off.
                    return !_pView.IsDisplayFlagOn(DisplayFlags.THROUGH3D);

                case MESSAGE_ID.MSG_FILLIN3D_VIEW:
                    return _pView.IsDisplayFlagOn(DisplayFlags.DRAW_FILLIN);
                case MESSAGE_ID.MSG_PASTE_STAIR_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_PASTE && ((PasteOp)_currEditOp).GetPasteObjType() == TypeID.Staircase;
                case MESSAGE_ID.MSG_PASTE_WINDOW_OP:
                    // Read from a display flag on the view, not from the current edit op.
                    return _pView.IsDisplayFlagOn(DisplayFlags.EXT_DISPLAY_MOUSE_AS_PASTE);

                case MESSAGE_ID.MSG_TAKE_IMAGE:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.IMAGES_TAKEN);

                case MESSAGE_ID.MSG_EXTERIOR_TEXTURE_ON_OFF:
                    // Tied to the init-wall op, not to any texture setting.
                    return _currEditOp.OpType == SKT_OP_ID.OP_INIT_WALL;

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_VERTEX_OP:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.WIRE_AREA_EDITOR_MODE);
                case MESSAGE_ID.MSG_DINING_PASTE_WALL:
                    return _currEditOp.OpType == SKT_OP_ID.OP_DINING_PASTE_WALL;
                case MESSAGE_ID.MSG_DINING_PASTE_ROTATE_SQUARE:
                    return _currEditOp.OpType == SKT_OP_ID.OP_DINING_PASTE_ROTATE_SQUARE;
                case MESSAGE_ID.MSG_DINING_PASTE_ROTATE_OCTAGON:
                    return _currEditOp.OpType == SKT_OP_ID.OP_DINING_PASTE_ROTATE_OCTAGON;

                case MESSAGE_ID.MSG_WML_READ_ONLY:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.WML_READ_ONLY);

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_3D_VIEW:
                    // The 3D wire area editor needs both the editor flag and a camera view.
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.WIRE_AREA_EDITOR_MODE) &&
                           _pView.Type == View.ViewType.Camera;
                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_3D_OP:
                    return _pView.Type == View.ViewType.Camera &&
                           _currEditOp.OpType == SKT_OP_ID.OP_WIRE_AREA_EDITOR_3D;
                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_LINE_START_END_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_WIRE_AREA_EDITOR;
                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_UNION_OP:
                    // Union and merge count here only while the wire area editor flag is set;
                    // MSG_UNION_OP and MSG_MERGE_OP above test only the op type.
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.WIRE_AREA_EDITOR_MODE) &&
                           _currEditOp.OpType == SKT_OP_ID.OP_UNION;
                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_MERGE_OP:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.WIRE_AREA_EDITOR_MODE) &&
                           _currEditOp.OpType == SKT_OP_ID.OP_MERGE;
                case MESSAGE_ID.MSG_IMAGE_ANGLE_VIEW_ON_OFF:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.IMG_ANGLE_VIEW);
                case MESSAGE_ID.MSG_NESTED_CHILDREN:
                    {
                        // Only meaningful in the wire area editor mode; in other modes it is false
                        // whatever data holds.
                        if (SkMode == SketchMode.WIRE_AREA_EDITOR)
                        {
                            // data[0] must hold a boxed int area id. A null or empty list compares
                            // against -1. Example: data = [5] with WireAreaID 5 gives true; an
                            // empty list gives true only if WireAreaID is -1.
                            return WireAreaID == (data != null && data.Count > 0 ? (int)data[0] : -1);
                        }
                        return false;
                    }
                case MESSAGE_ID.MSG_VALID_NESTED_PARENTS:
                    return SkMode == SketchMode.WIRE_AREA_EDITOR &&
                           _currEditOp.OpType == SKT_OP_ID.OP_WIRE_AREA_EDITOR;
                case MESSAGE_ID.MSG_EXISTING_STRUCTURE:
                    // Existing and proposed structure are exact opposites of one flag, so exactly
                    // one of the two is on.
                    return CurrentStructureIsExisting;
                case MESSAGE_ID.MSG_PROPOSED_STRUCTURE:
                    return !CurrentStructureIsExisting;

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_SOLID:

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASHED:

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASH_DOT:

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASH_DOUBLE_DOT:

                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_SOLID_DOUBLE_LINE:
                    {
                        // All five path-style ids share this block, and the inner switch picks the
                        // one line type each id stands for.
                        Base[] selectedObjs = GetSelectedObjs();
                        // With nothing selected, no style is reported, so an empty selection shows
                        // every style off.
                        if (selectedObjs.Length < 1) return false;
                        // Only the first selected object's type is checked directly;
                        // AreSelectedObjectsSameType is what extends that check to the rest of the
                        // selection.
                        if (_pView.IsExtDisplayFlagOn(ExtDisplayFlags.WIRE_AREA_EDITOR_MODE) &&
                            AreSelectedObjectsSameType()&& selectedObjs[0].SketchType==TypeID.RoofWireLine)
                        {
                            
                            // The style shown is read from the first selected line alone.
                            RoofWireLineType wireLineType = ((RoofWireLine)selectedObjs[0]).LineType;
                            switch (id)
                            {
                                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_SOLID:
                                    return wireLineType == RoofWireLineType.SOLID;

                                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASHED:
                                    return wireLineType == RoofWireLineType.DASHED;

                                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASH_DOT:
                                    // DASH_DOT maps to the DOT line type and DASH_DOUBLE_DOT to
                                    // DOUBLE_DOT.
                                    return wireLineType == RoofWireLineType.DOT;

                                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASH_DOUBLE_DOT:
                                    return wireLineType == RoofWireLineType.DOUBLE_DOT;

                                case MESSAGE_ID.MSG_WIRE_AREA_EDITOR_PATH_STYLE_SOLID_DOUBLE_LINE:
                                    return wireLineType == RoofWireLineType.DOUBLE_LINE;


                                default:
                                    // Only the five ids listed above enter this block, so this
                                    // branch is not reached by them.
                                    return false;
                            }
                            
                        }
                        return false;
                    }
                case MESSAGE_ID.MSG_SELECT_ALL_WIRE_INVISIBLE:
                    return _pView.IsExtDisplayFlagOn(ExtDisplayFlags.SELECT_INVISIBLE_WIRE);

                case MESSAGE_ID.MSG_BACKGROUND:
                    // The background item is on with no split and the background-and-lower-image
                    // item in double-screen mode; another split mode leaves both off.
                    return ScreenSplitMode == SplitScreen.NO_SPLIT;

                case MESSAGE_ID.MSG_BACKGROUND_AND_LOWER_IMAGE:
                    return ScreenSplitMode == SplitScreen.DOUBLE_SCREEN_MODE;

                case MESSAGE_ID.MSG_ELECTRICAL_FIXTURE_OP:
                    return _currEditOp.OpType == SKT_OP_ID.OP_ELECTRICAL_FIXTURE;

                case MESSAGE_ID.MSG_CLASSIFICATION_VIEW:
                    // Selective-view cases report true when there is no view. After that, each
                    // group has a base item that is on only while neither its full-height nor its
                    // only flag is set.
                    if (_pView == null) return true;
                    // Example: with WALL_FULL_HEIGHT off and CLASSIFICATIONS_ONLY off, this is
                    // true; setting either flag turns it off and turns on the matching case below.
                    return !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.WALL_FULL_HEIGHT) &&
                           !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.CLASSIFICATIONS_ONLY);
                case MESSAGE_ID.MSG_CLASSIFICATION_VIEW_FULL_WALL:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.WALL_FULL_HEIGHT);
                case MESSAGE_ID.MSG_CLASSIFICATION_VIEW_ONLY:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.CLASSIFICATIONS_ONLY);

                case MESSAGE_ID.MSG_SHOW_FIRST_FLOOR_EDGES_ONLY:
                    if (_pView == null) return true;
                    // Same three-way pattern for floor edges: this base item is on only when
                    // neither edge flag is set.
                    return !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.SHOW_FIRST_FLOOR_WALL_EDGES) &&
                           !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.SHOW_ALL_FLOOR_EDGES);
                case MESSAGE_ID.MSG_SHOW_FIRST_FLOOR_EDGES:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.SHOW_FIRST_FLOOR_WALL_EDGES);
                case MESSAGE_ID.MSG_SHOW_ALL_FLOOR_EDGES:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.SHOW_ALL_FLOOR_EDGES);

                case MESSAGE_ID.MSG_DOORS_VIEW:
                    if (_pView == null) return true;
                    // Doors use the same pattern with DOORS_FULL_HEIGHT and DOORS_ONLY.
                    return !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.DOORS_FULL_HEIGHT) &&
                           !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.DOORS_ONLY);
                case MESSAGE_ID.MSG_DOORS_VIEW_FULL:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.DOORS_FULL_HEIGHT);
                case MESSAGE_ID.MSG_DOORS_VIEW_ONLY:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.DOORS_ONLY);

                case MESSAGE_ID.MSG_OPENING_DIMENSIONS_VIEW:
                    if (_pView == null) return true;
                    // Opening dimensions follow the same pattern with their own two flags.
                    return !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.OPENINGS_FULL_HEIGHT) &&
                           !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.OPENING_DIMENSIONS_ONLY);
                case MESSAGE_ID.MSG_OPENING_DIMENSIONS_VIEW_FULL:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.OPENINGS_FULL_HEIGHT);
                case MESSAGE_ID.MSG_OPENING_DIMENSIONS_VIEW_ONLY:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.OPENING_DIMENSIONS_ONLY);

                case MESSAGE_ID.MSG_WINDOWS_VIEW:
                    if (_pView == null) return true;
                    // Windows close out the selective-view groups with WINDOWS_FULL_HEIGHT and
                    // WINDOWS_ONLY.
                    return !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.WINDOWS_FULL_HEIGHT) &&
                           !_pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.WINDOWS_ONLY);
                case MESSAGE_ID.MSG_WINDOWS_VIEW_FULL:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.WINDOWS_FULL_HEIGHT);
                case MESSAGE_ID.MSG_WINDOWS_VIEW_ONLY:
                    if (_pView == null) return true;
                    return _pView.IsSelectiveViewFlagOn((uint)Sketch.Busi.SelectiveViewFlags.WINDOWS_ONLY);

                case MESSAGE_ID.MSG_ROOMS_ON_OFF:
                    // Unlike the selective-view cases, a missing view makes rooms report false.
                    if (_pView == null) return false;
                    return _pView.IsExtDisplayFlagOn(Sketch.Busi.ExtDisplayFlags.ROOMS);


                case MESSAGE_ID.MSG_CURRENT_STRUCTURE_AND_MERGESTOPS_ON_OFF:
                    return _pView.IsExtDisplayFlagOn(Sketch.Busi.ExtDisplayFlags.MERGE_STOPS);

                case MESSAGE_ID.MSG_INTRA_ORIGINATOR_EDITING:
                    // Editing within an originator is reported as the image-align mode.
                    return IsImageAlignMode;

                case MESSAGE_ID.MSG_BACKDROPS:
                    // Backdrops are on while the image inspection op is current.
                    return _currEditOp.OpType == SKT_OP_ID.OP_IMAGE_INSPECTION;

                case MESSAGE_ID.MSG_CUSTOM_GROUPING:
                    return IsCustomGroupingModeOn;

                case MESSAGE_ID.MSG_WM_ZONE:
                    return IsWaterMitigationZoneModeOn;

                case MESSAGE_ID.MSG_RECT_SELECT:
                case MESSAGE_ID.MSG_DOORWAY_3D:
                case MESSAGE_ID.MSG_CHIMNEY_3D:
                case MESSAGE_ID.MSG_OPENING_3D:
                case MESSAGE_ID.MSG_MOVE_FRONT_3D:
                case MESSAGE_ID.MSG_MOVE_BACK_3D:
                case MESSAGE_ID.MSG_FLIP_VERTICAL_3D:
                case MESSAGE_ID.MSG_FLIP_HORIZONTLA_3D:
                case MESSAGE_ID.MSG_PLACE_BACK_3D:
                case MESSAGE_ID.MSG_PLACE_RIGHT_3D:
                case MESSAGE_ID.MSG_PLACE_LEFT_3D:
                case MESSAGE_ID.MSG_PLACE_FRONT_3D:
                case MESSAGE_ID.MSG_PLACE_TOP_3D:
                case MESSAGE_ID.MSG_PLACE_BOTTOM_3D:
                case MESSAGE_ID.MSG_ROTATE_LEFT_3D:
                case MESSAGE_ID.MSG_ROTATE_RIGHT_3D:
                case MESSAGE_ID.MSG_HAND_OP_R2:
                case MESSAGE_ID.MSG_HAND_OP_3D_R2:
                case MESSAGE_ID.MSG_PASTE_NOTCH_CSG_FLOOR_CEILING_OP:
                case MESSAGE_ID.MSG_CONCAVE_OP:
                case MESSAGE_ID.MSG_AREA_SELECT_OP:
                    {
                        // Each listed id is on only when the current paste op or 3D place op was
                        // started by that same id. The "as" casts give null for other op types, so
                        // those fall through to false.
                        PasteOp pasteOp = _currEditOp as PasteOp;
                        // Example: a PasteOp whose MessageID is MSG_CONCAVE_OP makes only
                        // MSG_CONCAVE_OP true among these ids.
                        if(pasteOp != null && pasteOp.MessageID == id)
                        {
                            return true;
                        }

                        // Checked after the paste op; either op kind can match the id.
                        Place3dOp place3DOp = _currEditOp as Place3dOp;
                        if (place3DOp != null && place3DOp.MessageID == id)
                        {
                            return true;
                        }

                        return false;
                    }

                case MESSAGE_ID.SKE_REF_LINE_GUTTER:
                    {
                        if(IsValbenixItemsTabSelected)
                        {
                            // The null-conditional covers a missing edit op; in that case "is"
                            // sees null and the result is false. The item counts only while the
                            // Valbenix items tab is selected.
                            return _currEditOp?.GetPrim() is ValbenixGutterLinePrim;
                        }
                        return false;
                    }
                case MESSAGE_ID.SKE_REF_LINE_RIDGE_VENT:
                    {
                        // Same pattern as the gutter case, with the ridge vent line primitive.
                        if (IsValbenixItemsTabSelected)
                        {
                            return _currEditOp?.GetPrim() is ValbenixRidgeVentLinePrim;
                        }
                        return false;
                    }
                case MESSAGE_ID.MSG_AFFECTED_AREA_DELETE:
                case MESSAGE_ID.MSG_AFFECTED_AREA_FORMAT:
                case MESSAGE_ID.MSG_AFFECTED_AREA_CEILING_PIECE:
                case MESSAGE_ID.MSG_AFFECTED_AREA_MOVE:
                case MESSAGE_ID.MSG_AFFECTED_AREA_ROTATE:
                case MESSAGE_ID.MSG_AFFECTED_AREA_LINEAR_COPY:
                case MESSAGE_ID.MSG_AFFECTED_AREA_COPY:
                case MESSAGE_ID.MSG_AFFECTED_AREA_PROPERTIES:
                    // These affected-area ids are never reported as on.
                    return false;
                case MESSAGE_ID.MSG_CEILING_WALL_AREA_OP:
                    {
                        // The "is" test is false for a null or different op, and && keeps the cast
                        // from running then. A wall-area op means its prim is not a ceiling.
                        return _currEditOp is AffectedAreaOp && 
                            !((AffectedAreaOp)_currEditOp).AffectedAreaPrim.IsCeiling;
                    }
                case MESSAGE_ID.MSG_CEILING_AREA_OP:
                    {
                        // The ceiling counterpart: the same op type with the prim marked as
                        // ceiling, so only one of these two cases is true for a given op.
                        return _currEditOp is AffectedAreaOp &&
                            ((AffectedAreaOp)_currEditOp).AffectedAreaPrim.IsCeiling;
                    }
                case MESSAGE_ID.MSG_AFFECTED_AREA_ADD_WALL_OP:
                case MESSAGE_ID.MSG_AFFECTED_AREA_ADD_CEILING_OP:
                    {
                        // Adding a wall or ceiling to an affected area is never reported as on.
                        return false;
                    }
                case MESSAGE_ID.MSG_AREA_CUSTOM_SHAPE:
                    // On while the current op is an AffectedArea3dCustomShapeOp.
                    return _currEditOp is AffectedArea3dCustomShapeOp;

                case MESSAGE_ID.MSG_SHOW_OUTSIDE_SKETCH_DEBUG_VALUES:
                    {
                        // Needs both the view's OUTSIDE_DEBUG debug flag and the host setting that
                        // shows the debug menu.
                        return _pView.IsDebugFlagOn(DEBUG_FLAGS.OUTSIDE_DEBUG) && Sketch.Interface.HostSettings.Debug_ShowSketchDebugMenu;
                    }
                case MESSAGE_ID.MSG_WRITE_ROOF_DEBUG_FILES:
                case MESSAGE_ID.MSG_WRITE_IMAGE_ALIGNMENT_DEBUG_FILES:
                case MESSAGE_ID.MSG_SHOW_SKETCH_DEBUG_TOOL:
                    {
                        // These debug items follow the host setting alone, with no view check.
                        return Sketch.Interface.HostSettings.Debug_ShowSketchDebugMenu;
                    }
                case MESSAGE_ID.MSG_ELECTRICAL_MODE:
                case MESSAGE_ID.MSG_STAIR_EDITOR_MODE:

                case MESSAGE_ID.MSG_LADDER_EDITOR_MODE:
                case MESSAGE_ID.MSG_ITEMS:
                case MESSAGE_ID.MSG_LIVING_AREA:
                case MESSAGE_ID.MSG_WML_EDITOR_MODE:
                case MESSAGE_ID.MSG_DINING_EDITOR_MODE:
                case MESSAGE_ID.MSG_SAVE_DOC:
                case MESSAGE_ID.MSG_IMAGE_ALIGNMENT_MODE:
                case MESSAGE_ID.MSG_HOMES_ALIGMENT_OPERATION:
                case MESSAGE_ID.MSG_SPLIT_MODE:
                case MESSAGE_ID.MSG_3D_INTERIOR:
                    // These editor modes and actions are always reported as off here.
                    return false;
                default:
                    {
                        // Any id without its own case is treated as off.
                        return false;
                    }
            }
        }
    }
}
