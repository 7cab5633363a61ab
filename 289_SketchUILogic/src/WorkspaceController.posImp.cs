/*
 * Decides, for a sketch message id, whether the workspace controller should offer the command
 * (IsMessageAvailable) and whether it may run now (IsMessageValid). The answers come from the
 * current tab, sketch mode, view type, script type, toggled modes queried through IsModeOn, and
 * the current selection. On the Valbenix items tab, validity goes through
 * IsValbenixItemsMessageValid. In SkyNet mode, both questions go through one shared table,
 * IsAStandardSkyNetValidAndAvailableMessage, with a flag choosing the validity or availability
 * branch. Because the rules read live controller state such as _pSelections, _scriptType and
 * _currEditOp, the same id can get different answers as the selection, view or modes change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Overall controller that performs actions based on a message from UserControl or Workspace.
    /// </summary>
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        #region Private Methods
        /// <summary>
        /// Undo and redo follow CanValbenixItemsRedo and CanValbenixItemsUndo. The compass,
        /// material shape group, wall opening and door selection ids are always valid here.
        /// Returning true early keeps them away from the data-driven checks below, which this path
        /// would reach with no data. Every other id gets the same answer as its availability.
        /// </summary>
        private bool IsValbenixItemsMessageValid(MESSAGE_ID id)
        {
            switch (id)
            {
                case MESSAGE_ID.kRedoValbenixItems: return CanValbenixItemsRedo;
                case MESSAGE_ID.kUndoValbenixItems: return CanValbenixItemsUndo;
                case MESSAGE_ID.kSelectAllCompassObjsMsg:
                case MESSAGE_ID.kSelectAllCompassWallsMsg:
                case MESSAGE_ID.kSelectAllCompassRailsMsg:
                case MESSAGE_ID.kSelectAllCompassRoofsMsg:
                case MESSAGE_ID.kSelectAllCompassRoof2sMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsProductMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsTextureMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsColorMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsLineTextureMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsLineColorMsg:
                case MESSAGE_ID.kSelectAllWallOpeningsMsg:
                case MESSAGE_ID.SKE_SELECT_ALL_DOORS:
                    return true;
            }
            // Called without a data list, so the optional parameter is null for any case that
            // reads it.
            return IsValbenixItemsMessageAvailableValid(id);
        }
        /// <summary>
        /// Availability rules used outside SkyNet mode and as the fallback for Valbenix validity.
        /// Unlisted ids default to true, and the long group of ids at the first false return is
        /// never offered here. The optional data list is only passed on to the wall opening,
        /// compass and material shape group helpers.
        /// </summary>
        private bool IsValbenixItemsMessageAvailableValid(MESSAGE_ID id, List<string> data = null)
        {
            switch (id)
            {
                case MESSAGE_ID.kValbenixItemsNoteMsg:
                    //confirmed that options should not be available if at least one selected isn't a the valid type
                    TypeID tid = _pSelections.ObjectType;
                    // Uses the selection's ObjectType, so one type decides the branch and then
                    // each selected object is checked against it.
                    switch (tid)
                    {
                        case TypeID.Lbl:
                            // One label that is neither a Valbenix items annotation nor a roof
                            // annotation disables the note for the whole selection. For example,
                            // two Valbenix labels plus one plain label gives false.
                            foreach (Selection sel in _pSelections)
                            {
                                // The direct cast needs every selected object to be an Lbl, which
                                // an ObjectType of Lbl is taken to mean here.
                                Lbl lbl = (Lbl)sel.SktObject;
                                if (!lbl.IsValbenixItemsAnnotation && !lbl.IsRoofAnnotation)
                                {
                                    return false;
                                }
                            }
                            return true;
                        // Contour lines and roof wire faces accept the note with no further check
                        // of the selected objects.
                        case TypeID.kValbenixContourLine:
                        case TypeID.RoofWireFace:
                            return true;
                        case TypeID.kLengthAngleLabel:
                        case TypeID.kAngleRadiusLabel:
                            // Every selected length/angle or angle/radius label must carry a
                            // non-empty PIElementType; the first one without it makes the note
                            // unavailable.
                            foreach (Selection sel in _pSelections)
                            {
                                if (string.IsNullOrEmpty(((Dimensioned)sel.SktObject).PIElementType))
                                {
                                    return false;
                                }
                            }
                            return true;
                        // Any other selection type, including one with no matching case, leaves
                        // the note unavailable.
                        default:
                            return false;
                    }
                case MESSAGE_ID.SKE_ADD_NEW_SKETCH:
                case MESSAGE_ID.kFinishMultipleRoofLineDrawingMsg:
                case MESSAGE_ID.kDrawRoofLineMsg:
                case MESSAGE_ID.SKE_WALL:
                case MESSAGE_ID.kCreateRoofPerimeterWallsMsg:
                case MESSAGE_ID.kCreateRoofPerimeterRailsMsg:
                case MESSAGE_ID.kConsolidateForMLM:
                case MESSAGE_ID.kMergeRoofsMsg:
                case MESSAGE_ID.kExtractRoof:
                case MESSAGE_ID.SKE_FLIP_HORIZ:
                case MESSAGE_ID.SKE_FLIP_VERT:
                case MESSAGE_ID.kRotateLeftMsg:
                case MESSAGE_ID.kRotateRightMsg:
                case MESSAGE_ID.SKE_MAKE_GRP:
                case MESSAGE_ID.kUngroupMsg:
                case MESSAGE_ID.kBringToFrontMsg:
                case MESSAGE_ID.kSendToBackMsg:
                case MESSAGE_ID.kAlignLeftMsg:
                case MESSAGE_ID.kAlignRightMsg:
                case MESSAGE_ID.SKE_CUT:
                case MESSAGE_ID.SKE_COPY:
                case MESSAGE_ID.kPasteInToSelectedObjectMsg:
                case MESSAGE_ID.SKE_DELETE:
                case MESSAGE_ID.kConvertFaceToRoof:
                case MESSAGE_ID.kConvertFaceToSlabQuadrilateral:
                case MESSAGE_ID.kSelectAllMatchedEntitiesMsg:
                case MESSAGE_ID.kSplitRoofMsg:
                case MESSAGE_ID.kAerialUnderlay_CreateSocomImagesFromAerialImageBorders:
                case MESSAGE_ID.kAutoRoofMsg:
                case MESSAGE_ID.kInsertColumnMsg:
                case MESSAGE_ID.SKE_ADD_LEV_ABOVE:
                case MESSAGE_ID.SKE_DEL_LEV:
                case MESSAGE_ID.kMirrorMsg:
                case MESSAGE_ID.kSelectAllConnectedEntitiesMsg:
                case MESSAGE_ID.kExplodeMsg:
                case MESSAGE_ID.kOffsetMsg:
                case MESSAGE_ID.kTrimMsg:
                case MESSAGE_ID.kRunGlitchCheckerOnSketchMsg:
                case MESSAGE_ID.kExtendMsg:
                case MESSAGE_ID.kJoinLinesMsg:
                case MESSAGE_ID.SKE_ADD_VERTEX:
                case MESSAGE_ID.kDeleteVertexMsg:
                case MESSAGE_ID.kSelectAllRoofsMsg:
                case MESSAGE_ID.kSelectAllWallsMsg:
                case MESSAGE_ID.kSelectAllRailsMsg:
                case MESSAGE_ID.kViewRoof3RidgeAnnotatationsMsg:
                case MESSAGE_ID.kSelectAllLinesMsg:
                case MESSAGE_ID.kSelectAllRoomsMsg:
                case MESSAGE_ID.kSelectAllLabelsMsg:
                case MESSAGE_ID.kSelectAllSenseBarsMsg:
                case MESSAGE_ID.kSelectAllDimensionsMsg:
                case MESSAGE_ID.kSelectAllSymbolsMsg:
                case MESSAGE_ID.kSelectAllShapesMsg:
                case MESSAGE_ID.kLockMsg:
                case MESSAGE_ID.kUnlockMsg:
                case MESSAGE_ID.kSelectSimilarObjectsMsg:
                case MESSAGE_ID.kAttachMsg:
                case MESSAGE_ID.kDetachMsg:
                case MESSAGE_ID.kConvertRoofLineToFaceEdgeMsg:
                case MESSAGE_ID.kConvertFaceEdgeToRoofLineMsg:
                case MESSAGE_ID.kConvertFaceEdgeToRoofContourLineMsg:
                case MESSAGE_ID.kConvertFaceEdgeToUserLineMsg:
                case MESSAGE_ID.kConvertFaceEdgeToLineMsg:
                case MESSAGE_ID.kFixGlitchesMsg:
                case MESSAGE_ID.kRunGlitchCheckerOnLevelMsg:
                case MESSAGE_ID.kConvertToSlabMsg:
                case MESSAGE_ID.SKE_SNAP_TO_GRID:
                case MESSAGE_ID.kSnapToObjectMsg:
                case MESSAGE_ID.kStraightenWallsMsg:
                    return false;
                // Multiple selection is always offered on this path; its selection-count rule
                // exists only in the SkyNet table.
                case MESSAGE_ID.kSelectMultipleObjectsMsg:
                    return true;
                case MESSAGE_ID.kUseCompassMsg:
                case MESSAGE_ID.kPlaceCompassMsg:
                    // Compass placement needs three things: a non-3D view, no active script, and
                    // the exterior level selected. Failing any one hides it.
                    return !ViewIs3D && _scriptType == Sketch.CoreEnumerations.ScriptType.None && IsExtLevelSelected;
                case MESSAGE_ID.kSelectAllWallOpeningsMsg:
                    // Standard wall openings and doors share one helper and differ only in the
                    // opening type passed with the data.
                    return IsSelectAllWallOpeningsAvailable(data, WOPTypeID.SKT_WOP_STANDARD);
                case MESSAGE_ID.SKE_SELECT_ALL_DOORS:
                    return IsSelectAllWallOpeningsAvailable(data, WOPTypeID.SKT_WOP_DOOR);
                case MESSAGE_ID.kSelectAllCompassObjsMsg:
                case MESSAGE_ID.kSelectAllCompassWallsMsg:
                case MESSAGE_ID.kSelectAllCompassRailsMsg:
                case MESSAGE_ID.kSelectAllCompassRoofsMsg:
                case MESSAGE_ID.kSelectAllCompassRoof2sMsg:
                    // The id is passed through so the helper can tell which compass category is
                    // asked for.
                    return IsSelectCompassObjsAvailable(id, data);
                case MESSAGE_ID.kSelectMaterialShapeGroupAsProductMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsTextureMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsColorMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsLineTextureMsg:
                case MESSAGE_ID.kSelectMaterialShapeGroupAsLineColorMsg:
                    return IsSelectMaterialShapeGroupAvailable(id, data);
                case MESSAGE_ID.SKE_DOORWAY:
                case MESSAGE_ID.SKE_WINDOW:
                case MESSAGE_ID.kAddOutdoorPoolMsg:
                case MESSAGE_ID.kAddBoatDockMsg:
                case MESSAGE_ID.kAddOutdoorRuinMsg:
                case MESSAGE_ID.SKE_DECK:
                case MESSAGE_ID.kAddNeighboringWindowMsg:
                case MESSAGE_ID.kAddImportedObjMsg:
                case MESSAGE_ID.kAddPatioMsg:
                case MESSAGE_ID.SKE_FENCE:
                case MESSAGE_ID.kAddDrivewayMsg:
                case MESSAGE_ID.kAddTreeMsg:
                    // Unlike the compass commands, these additions are not blocked in the 3D view;
                    // they only need no script and the exterior level.
                    return _scriptType == Sketch.CoreEnumerations.ScriptType.None && IsExtLevelSelected;
                case MESSAGE_ID.kShowRoofFlatSurfacesMsg:
                case MESSAGE_ID.kHideRoofFlatSurfacesMsg:
                    return ViewIsPlan;
                case MESSAGE_ID.kSync3dSketchesMsg:
                    return ViewIs3D;
                case MESSAGE_ID.kSelectAllCompassesMsg:
                case MESSAGE_ID.kSelectAllCompassesWallsMsg:
                    // Only offered while the PlanSaver script is running; any other script type,
                    // or none, hides them.
                    return _scriptType == Sketch.CoreEnumerations.ScriptType.ePlanSaver;
                case MESSAGE_ID.kShowRoofPitchesMsg:
                case MESSAGE_ID.kHideRoofPitchesMsg:
                case MESSAGE_ID.kShowRoofAreasMsg:
                case MESSAGE_ID.kHideRoofAreasMsg:
                case MESSAGE_ID.kShowWallHeightsMsg:
                case MESSAGE_ID.kHideWallHeightsMsg:
                case MESSAGE_ID.kShowLineLengthsMsg:
                case MESSAGE_ID.kHideLineLengthsMsg:
                case MESSAGE_ID.kToggleNorthArrowMsg:
                    // The show/hide overlays and the north arrow toggle are offered only in plan
                    // view.
                    return ViewIsPlan;
                case MESSAGE_ID.kShowPrivateImageMsg:
                    return ViewIs3D;
                case MESSAGE_ID.SKE_PRINT_LEVEL:
                case MESSAGE_ID.kExportPdfMsg:
                case MESSAGE_ID.SKE_EXPORT_DXF:
                case MESSAGE_ID.kExportImageMsg:
                case MESSAGE_ID.kEmailSketchMsg:
                    // Printing and exporting are never offered on this path, whatever the view or
                    // selection.
                    return false;
                default:
                    // Ids with no rule here are offered.
                    return true;
            }
        }

        /// <summary>
        /// Availability list for the aerial underlay and roof extraction ids, used by the SkyNet
        /// table when it is not checking validity. kAerialUnderlay_FixAerialUnderlayImages is not
        /// listed, so its availability comes out false here even though the validity rules can
        /// accept it.
        /// </summary>
        private bool IsSkyNetMessageAvailable(MESSAGE_ID id)
        {
            switch (id)
            {
                case MESSAGE_ID.kExtractRoof:
                case MESSAGE_ID.kAerialUnderlay_CreateSocomImagesFromAerialImageBorders:
                case MESSAGE_ID.kAerialUnderlay_ExpandZoomInfo:
                case MESSAGE_ID.kAerialUnderlay_Contract:
                case MESSAGE_ID.kAerialUnderlay_ShowAsConstructionImage:
                case MESSAGE_ID.kAerialUnderlay_SocomMatch:
                    return true;
                default:
                    return false;
            }
        }

        private bool IsSkyNetMessageValid(MESSAGE_ID id)
        {
            switch (id)
            {
                case MESSAGE_ID.kAerialUnderlay_SocomMatch:
                    // While a SkyNet edit op is running, matching is refused until a perimeter
                    // exists. With any other op type, the perimeter does not matter.
                    bool isNotCreatingRoof = _currEditOp.OpType != SKT_OP_ID.OP_SKY_NET || HasPerimeter;
                    // Matching also needs the crop step done, and neither roof texture mask mode
                    // may be on.
                    return IsCropDone && isNotCreatingRoof && !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask) && !IsModeOn(MESSAGE_ID.kToggleRoofTextureMask);
                case MESSAGE_ID.kAerialUnderlay_ExpandZoomInfo:
                    return !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask) && !IsModeOn(MESSAGE_ID.kToggleRoofTextureMask);
                case MESSAGE_ID.kAerialUnderlay_Contract:
                    return !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask) && !IsModeOn(MESSAGE_ID.kToggleRoofTextureMask);
                case MESSAGE_ID.kAerialUnderlay_CreateSocomImagesFromAerialImageBorders:
                case MESSAGE_ID.kAerialUnderlay_ShowAsConstructionImage:
                case MESSAGE_ID.kAerialUnderlay_FixAerialUnderlayImages:
                    // These commands need an underlay image on the current level, which
                    // HasAerialUnderlayImage checks only while aerial underlay mode is on.
                    return HasAerialUnderlayImage() && !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask) && !IsModeOn(MESSAGE_ID.kToggleRoofTextureMask);
                case MESSAGE_ID.kExtractRoof:
                case MESSAGE_ID.kConvertFaceToRoof:
                case MESSAGE_ID.kConvertFaceToSlabQuadrilateral:
                    // The roof list is fetched before the flag checks, so the current level must
                    // be available even when the debug flag is off.
                    var roof2s = GetCurrentLevel().GetRoof2s();
                    // Roof import needs three things together: the debug setting, the roof texture
                    // mask toggle on, and at least one roof2 on the current level.
                    return HostSettings.Debug_AllowRoofImport && IsModeOn(MESSAGE_ID.kToggleRoofTextureMask) && roof2s.Any();
                default:
                    return false;
            }
        }

        public bool HasAerialUnderlayImage()
        {
            // With aerial underlay mode off, this reports no image even if the level holds
            // rectangles with images.
            if (!IsModeOn(MESSAGE_ID.kAerialUnderlay))
                return false;
            // Scans the current level's AnnoRectNew children and stops at the first one carrying
            // an underlay image; a level with none gives false.
            var annoRects = GetCurrentLevel().ChildrenOfType<AnnoRectNew>();
            foreach (var rect in annoRects)
            {
                if (rect.HasUnderLayImage)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Shared SkyNet table. isCheckingValid is true when called from IsMessageValid and false
        /// from IsMessageAvailable. Most cases give the same answer either way. Only the roof
        /// import, aerial underlay, multiple selection, cut/copy and paste cases branch on the
        /// flag.
        /// </summary>
        private bool IsAStandardSkyNetValidAndAvailableMessage(MESSAGE_ID id, bool isCheckingValid)
        {
            // Starts false, so any id not listed in the switch that applies is refused.
            bool canBeProcessed = false;
            // Video mode gets its own short list; everything else is refused there.
            if (SkMode != SketchMode.kVideo)
            {
                switch (id)
                {
                    case MESSAGE_ID.kOpenSketchMsg:
                    case MESSAGE_ID.kFileExit:
                    case MESSAGE_ID.kImportSketchMsg:
                    case MESSAGE_ID.kSavbrimeRelMsg:
                    case MESSAGE_ID.kBackupSketchMsg:
                    case MESSAGE_ID.SKE_PASTE:
                    case MESSAGE_ID.SKE_REDO:
                    case MESSAGE_ID.SKE_UNDO:
                    case MESSAGE_ID.kUndoValbenixItems:
                    case MESSAGE_ID.kSelectAllMatchedEntitiesMsg:
                    case MESSAGE_ID.kSelectAllConnectedEntitiesMsg:
                    case MESSAGE_ID.kSelectAllAnnotationsMsg:
                    case MESSAGE_ID.kViewRoof3RidgeAnnotatationsMsg:
                    case MESSAGE_ID.kSelectAllSenseBarsMsg:
                    case MESSAGE_ID.kSelectAllSubstructuresMsg:
                    case MESSAGE_ID.kSelectAllTextBoxesMsg:
                    case MESSAGE_ID.kAerialUnderlay_Folder:
                    case MESSAGE_ID.kAerialUnderlay_Import:
                    case MESSAGE_ID.kAerialUnderlay_Export:
                    case MESSAGE_ID.kAerialUnderlay_Refresh:
                        canBeProcessed = true;
                        break;
                    case MESSAGE_ID.kOpenSketch_AsTablet:
                    case MESSAGE_ID.kImportSketch_AsTablet:
                        // Tablet variants of open and import are allowed only in tablet mode.
                        canBeProcessed = TabletMode;
                        break;
                    case MESSAGE_ID.kFinishMultipleRoofLineDrawingMsg:
                    case MESSAGE_ID.kCreateRoofPerimeterWallsMsg:
                    case MESSAGE_ID.kCreateRoofPerimeterRailsMsg:
                    case MESSAGE_ID.kConsolidateForMLM:
                    case MESSAGE_ID.kColinearAdjustmentsMsg:
                    case MESSAGE_ID.kInsertPassDoorMsg:
                    case MESSAGE_ID.kInsertColumnMsg:
                    case MESSAGE_ID.kRunGlitchCheckerOnSketchMsg:
                    case MESSAGE_ID.kRunGlitchCheckerOnLevelMsg:
                        // These commands are blocked while textures are being captured with the
                        // roof texture mask.
                        canBeProcessed = !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask);
                        break;
                    case MESSAGE_ID.kUpdateTexturePreviewImagesMsg:
                    case MESSAGE_ID.kUpdateRoofTextureImagesMsg:
                        canBeProcessed = !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask);
                        break;
                    case MESSAGE_ID.kShowRoofAttributesMsg:
                    case MESSAGE_ID.kShowWallAttributesMsg:
                    case MESSAGE_ID.kShowLevelAttributesMsg:
                        // Roof, wall and level attributes need the camera view; plan attributes
                        // need the plan view.
                        canBeProcessed = _pView.Type == View.ViewType.Camera;
                        break;
                    case MESSAGE_ID.SKE_ZOOM_IN:
                    case MESSAGE_ID.SKE_ZOOM_OUT:
                    case MESSAGE_ID.SKE_ZOOM_EXTENTS:
                    case MESSAGE_ID.SKE_ZOOM_SEL:
                    case MESSAGE_ID.SKE_HAND:
                    case MESSAGE_ID.SKE_VIEW_TOP:
                    case MESSAGE_ID.SKE_VIEW_FRONT:
                    case MESSAGE_ID.kViewSideMsg:
                    case MESSAGE_ID.kViewIsoMsg:
                        canBeProcessed = true;
                        break;
                    case MESSAGE_ID.kAerialUnderlay_PhotoCaptureMsg:
                        canBeProcessed = !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask);
                        break;
                    case MESSAGE_ID.kSavbrimeRel_WithRoofTextureMask:
                    case MESSAGE_ID.kClearRoofTextureMask:
                    case MESSAGE_ID.kApplyRoofTextureMask:
                        // The mask save, clear and apply commands work the other way round from
                        // the rest: they are allowed only while capture with the roof texture mask
                        // is on.
                        canBeProcessed = IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask);
                        break;
                    case MESSAGE_ID.kConvertFaceToRoof:
                    case MESSAGE_ID.kExtractRoof:
                    case MESSAGE_ID.kConvertFaceToSlabQuadrilateral:
                        // Validity uses the full SkyNet rules; availability only requires the
                        // debug roof import setting.
                        canBeProcessed = isCheckingValid ? IsSkyNetMessageValid(id) : HostSettings.Debug_AllowRoofImport;
                        break;
                    case MESSAGE_ID.kAescoEscoMsg:
                    case MESSAGE_ID.kChangeEscoMsg:
                    case MESSAGE_ID.kSelectAllEscoLinesMsg:
                    case MESSAGE_ID.kSelectAllAescoLinesMsg:
                    case MESSAGE_ID.kSelectAllFaceEdgesMsg:
                    case MESSAGE_ID.kConvertToRoofLine:
                    case MESSAGE_ID.kSelectAllRoofLinesMsg:
                        canBeProcessed = !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask);
                        break;
                    case MESSAGE_ID.kShowPlanAttributesMsg:
                        canBeProcessed = _pView.Type == View.ViewType.Plan;
                        break;
                    case MESSAGE_ID.kConvertRoofLineToFaceEdgeMsg:
                    case MESSAGE_ID.kConvertFaceEdgeToRoofLineMsg:
                    case MESSAGE_ID.kConvertFaceEdgeToRoofContourLineMsg:
                    case MESSAGE_ID.kConvertFaceEdgeToUserLineMsg:
                    case MESSAGE_ID.kConvertFaceEdgeToLineMsg:
                        canBeProcessed = !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask);
                        // Beyond the capture mode check, a multi-selection whose first object is a
                        // roof line must be all roof lines of one line type. For example, two roof
                        // lines of different LineType disable the conversion. A single object, or
                        // a selection that starts with a non-roof line, skips this check.
                        var objs = GetSelectedObjs();

                        if (objs.Length > 1 && objs[0].IsA(TypeID.RoofLine))
                        {
                            var lineType = ((RoofWireLine)objs[0]).LineType;
                            for (int i = 1; i < objs.Length; i++)
                            {
                                if (!objs[i].IsA(TypeID.RoofLine) || ((RoofWireLine)objs[i]).LineType != lineType)
                                {
                                    canBeProcessed = false;
                                    break;
                                }
                            }
                        }
                        break;
                    case MESSAGE_ID.kAerialUnderlay_SocomMatch:
                    case MESSAGE_ID.kAerialUnderlay_ExpandZoomInfo:
                    case MESSAGE_ID.kAerialUnderlay_Contract:
                    case MESSAGE_ID.kAerialUnderlay_CreateSocomImagesFromAerialImageBorders:
                    case MESSAGE_ID.kAerialUnderlay_ShowAsConstructionImage:
                    case MESSAGE_ID.kAerialUnderlay_FixAerialUnderlayImages:
                        // Validity uses IsSkyNetMessageValid; availability uses the
                        // IsSkyNetMessageAvailable list.
                        canBeProcessed = isCheckingValid ? IsSkyNetMessageValid(id) : IsSkyNetMessageAvailable(id);
                        // Because && binds before ||, the mask toggle alone makes this true. For
                        // example, FixAerialUnderlayImages on the availability path starts false,
                        // yet it becomes true once the roof texture mask toggle is on.
                        canBeProcessed = canBeProcessed && !IsModeOn(MESSAGE_ID.kCaptureTextureWithRoofTextureMask) ||
                                         IsModeOn(MESSAGE_ID.kToggleRoofTextureMask);
                        break;
                    case MESSAGE_ID.kSelectMultipleObjectsMsg:
                        // Always offered. To run it, there must be several selections, or exactly
                        // one that is not a Level.
                        canBeProcessed = !isCheckingValid || (_pSelections.Multiple() ||
                                                              (_pSelections.OnlyOneSelected() && !(_pSelections.First().SktObject is Level)));
                        break;
                    case MESSAGE_ID.kDemoAerialUnderlay:
                    case MESSAGE_ID.kDemoAerialUnderlay3D:
                    case MESSAGE_ID.kCleanAllRoofFacesMsg:
                    case MESSAGE_ID.kFixFlippedRoofsMsg:
                    case MESSAGE_ID.kRoofPickupFlatSurfacesMsg:
                    case MESSAGE_ID.kRecalculateRoofPitchesMsg:
                        // These roof clean-up and demo commands need a roof on the current level.
                        canBeProcessed = GetCurrentLevel().HasRoof();
                        break;
                    case MESSAGE_ID.SKE_CUT:
                    case MESSAGE_ID.SKE_COPY:
                        if (isCheckingValid)
                            canBeProcessed = Validate.IsCopyable(_pSelections.ObjectType);
                        else
                            canBeProcessed = true;
                        break;
                    case MESSAGE_ID.kPasteInToSelectedObjectMsg:
                        if (isCheckingValid)
                            canBeProcessed = (Busi.ClipBoard.IsEmpty() == false);
                        else
                            canBeProcessed = true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // In video mode only these ids pass, and they pass whether validity or
                // availability is asked.
                switch (id)
                {
                    case MESSAGE_ID.kFileExit:
                    case MESSAGE_ID.kSelectAllFaceEdgesMsg:
                    case MESSAGE_ID.kEditRestoreMsg:
                    case MESSAGE_ID.kProSketchVersion:
                        canBeProcessed = true;
                        break;
                }
            }

            return canBeProcessed;
        }

        /// <summary>
        /// Decides whether a message may run now. No version held this overload (the one-argument
        /// form forwards to it); written from the helpers of this file: on the Valbenix items tab
        /// the Valbenix rules decide, in SkyNet mode the SkyNet table (unlisted ids are refused
        /// there), and any other message may run. The data is read by none of these rules.
        /// </summary>
        public bool IsMessageValid(MESSAGE_ID id, List<Object> data)
        {
            // The tab check comes first, so on the Valbenix items tab its rules win even in SkyNet
            // mode.
            if (IsValbenixItemsTabSelected)
                return IsValbenixItemsMessageValid(id);
            if (SkMode == SketchMode.SKETCH_MODE_SKYNET)
                return IsAStandardSkyNetValidAndAvailableMessage(id, true);
            // Outside the Valbenix tab and SkyNet mode, every message may run.
            return true;
        }

        public bool IsMessageValid(MESSAGE_ID id)
        {
            // Passes null data; none of the rules reached from IsMessageValid read the data list.
            return IsMessageValid(id, null);
        }

        /// <summary>
        /// Decides whether a message is offered at all (Sketch.UI's (042) tool bars hide what is not).
        /// No version of this class held it; written from its callers and the helpers of this file,
        /// as IsMessageValid: in SkyNet mode the SkyNet table, otherwise the offered-at-all rules.
        /// </summary>
        public bool IsMessageAvailable(MESSAGE_ID id, List<string> data = null)
        {
            // Availability does not look at the tab. Outside SkyNet mode, every id goes through
            // the Valbenix availability rules with the caller's data.
            if (SkMode == SketchMode.SKETCH_MODE_SKYNET)
                return IsAStandardSkyNetValidAndAvailableMessage(id, false);
            return IsValbenixItemsMessageAvailableValid(id, data);
        }

        /// <summary>
        /// returns true if any of the selections holds a vertical shape.
        /// </summary>
        private bool HasVerticalShape(IEnumerable<Selection> selections)
        {
            // A null sequence is treated as empty and gives false.
            if (selections != null)
            {
                foreach (var v in selections)
                {
                    // Selections whose object is not a Shape are skipped rather than cast.
                    if (v.SktObject is Shape shape && shape.IsVertical())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion // Private Methods
        #region Public methods
        public void SendSketchMessage(MESSAGE_ID message)
        {
            // Forwards with null as the message payload.
            SendSketchMessage(message, null);
        }
        #endregion //Public methods
    }
}
