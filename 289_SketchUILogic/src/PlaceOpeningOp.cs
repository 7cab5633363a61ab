/*
 * Places a window, door or plain opening onto the elevation wall shown in the current view. A
 * temporary paste document holds a stripped clone of that wall with one prepared opening.
 * MouseMove previews placement through the PlaceOpening primitive on every move, and LButtonUp
 * commits it to the live document, then reruns the wall surface, algorithm, flooring and grouping
 * updates. A ScopePrim runs alongside: while it reports a valid removal, clicks go to Scope
 * instead of placing; while it holds a loaded item, the placed opening is linked to it and the
 * paste document is rebuilt so the operation stays active. SetPasteDoc supplies the paste
 * document; until then Paint draws nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static Sketch.UI.Logic.UiCore;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class PlaceOpeningOp : EditOp
    {
        /// <summary>
        /// Cursor position captured on LButtonDown; MouseMove uses it as the placement start while
        /// the left button is held, so the opening spans from the press point to the current point.
        /// </summary>
        private PointD _startPt;
        /// <summary>
        /// Result of the most recent Place call, whether from a move or a release; MouseMove
        /// chooses the cursor from it.
        /// </summary>
        private bool _lastPosValid;
        /// <summary>
        /// Not readonly because InitializeOpening overwrites it with the opening type taken from an
        /// item definition.
        /// </summary>
        private WOPTypeID _wopType;
        /// <summary>
        /// Window style for windows or door type for doors; -1 keeps the value set from user
        /// preferences.
        /// </summary>
        private readonly int _specType;
        /// <summary>
        /// Window shape for windows or door style for doors; -1 keeps the preference value.
        /// </summary>
        private readonly int _shapeStyle;
        /// <summary>
        /// The placement primitive is bound to the live document, and the scope primitive uses the
        /// workspace's unit system; the paste document is not built here.
        /// </summary>
        public PlaceOpeningOp(WorkspaceController wc, WOPTypeID wopType, int specType, int shapeStyle) : 
            base(SKT_OP_ID.OP_PLACE_OPENING, wc)
        {
            _lastPosValid = true;
            _wopType = wopType;
            _specType = specType;
            _shapeStyle = shapeStyle;
            _prim = new PlaceOpening(_wc.GetDoc(), wopType);
            _pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
        }

        /// <summary>
        /// Only opens a rubber-band rectangle and stores the press point; nothing is placed until
        /// release.
        /// </summary>
        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE dummy)
        {
            PointD currPos = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);

            StartRect(currPos);
            _startPt = currPos;
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            PlaceOpening pobj = (PlaceOpening)_prim;

            // If the UI reports no left button down, the operation ends without placing anything.
            if (!info.IsLButtonDown())
                return EDIT_OP_RET.OPR_DONE;

            var currPos = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);

            // Closes the rectangle opened in LButtonDown; its two corners become the placement
            // extents.
            var rect = EndRect(currPos);
            var topLeft = rect.GetTopLeft();
            var bottomRight = rect.GetBottomRight();

            if (_pScopePrim.ValidRemove())
            {
                Scope(info, usePtAs, out Result r);
            }
            else
            {
                // either place a new door or window or reference a NSV
                SktIDs wallOpeningID = new SktIDs();
                // The paste document holds the one opening made by InitializeOpening. After Place,
                // the first ID in the list is used to find the placed opening on the current
                // level.
                WallOpening wo = pobj.PasteDoc.GetAllWallOpenings().FirstOrDefault();
                if (wo != null)
                    wallOpeningID.Add(wo.ID);

                // The undo snapshot is taken before Place changes the document, so the placement
                // and its follow-up updates undo as one step.
                _wc.AddUndo();
                // Here Place gets false and the ID list, while MouseMove passes true and null on
                // every move. Only a true result runs the document updates below.
                _lastPosValid = pobj.Place(_wc.GetView(), topLeft, bottomRight, false, wallOpeningID);
                if (_lastPosValid)
                {
                    Document doc = _wc.GetDoc();
                    SktID currLevelID = _wc.GetView().LevelID;
                    Level currLevel = doc.GetByID<Level>(currLevelID);
                    WallOpening placedWallOpening = null;
                    if (wallOpeningID.Count > 0)
                        placedWallOpening = currLevel.GetByID<WallOpening>(wallOpeningID[0]);

                    // Derived data is rebuilt in this order after the wall geometry changes:
                    // surfaces of the current level, algorithms, flooring, then grouping.
                    new UpdateWallSurfacesProcessor(true, currLevelID).Process(doc); // update bounding polys!
                    new UpdateAlgorithmProcessor().Process(doc);
                    currLevel.UpdateFlooring(); // FinishesFloorTile
                    new UpdateGroupingProcessor().Process(doc);
                    doc.SetModified(true);  // this is necessary as we changed the data

                    if (placedWallOpening != null)  //!! WallOpening is null if place was not valid!!
                    {
                        _wc.SelectObj(placedWallOpening);

                        if (_pScopePrim.Loaded())// open scope dialog if it was a regular left mouse click
                        {
                            VariableRefs varRefs = new VariableRefs();
                            // The variable reference uses the loaded item's unit, and the opening
                            // is marked as a line item before AddItem records it.
                            varRefs.Add(placedWallOpening.CreateVariableRef(placedWallOpening.FormatLongVarName(_pScopePrim.Item.Unit)));
                            _pScopePrim.SetSelections(varRefs);
                            placedWallOpening.IsLineItem = true;
                            _pScopePrim.AddItem();
                        }

                        _wc.SendUINotification(UINotification.INVALIDATE);  // nothing is set in MouseMove(), we have to force a reselection to get a valid wall opening reference
                    }
                    // Runs whenever placement succeeded, even if the placed opening could not be
                    // found by ID.
                    doc.Host.UIExchangeFromSketch();
                }
            }
            // In copy mode or with a loaded scope item, the operation returns OPR_SUCCESS and
            // stays active with a fresh paste document. Without a scope item, SetPasteDoc(null,
            // null) gives a plain opening of the current type. Otherwise OPR_DONE ends it after
            // one placement.
            if (_wc.IsCopyMode || _pScopePrim.Loaded())
            {
                if (_pScopePrim.Loaded())
                {
                    LoadScopeSelections(info, usePtAs);
                    RefreshScope();
                    SetPasteDoc(_pScopePrim.Item, _pScopePrim.GetRelatedItems());
                    _wc.ReSelect();
                }
                else
                    SetPasteDoc(null, null);
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            else
            {
                return EDIT_OP_RET.OPR_DONE;
            }
        }

        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            PlaceOpening prim = (PlaceOpening)_prim;
            PointD currPos = info.GetCursorPos(PT_USE_TYPE.PT_NORMAL);

            if (_pScopePrim.Loaded())
            {
                LoadScopeSelections(info, usePtAs);
                SetScopeToolTip(info);
            }

            // With the button up, start and end are both the current point, so the preview follows
            // the cursor as a single point.
            PointD startPos = info.IsLButtonDown() ? _startPt : currPos;
            _lastPosValid = prim.Place(_wc.GetView(), startPos, currPos, true, null);
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            // In removal mode the cursor is always the default. Otherwise a valid position picks a
            // cursor by opening type, and an invalid one shows the NO cursor.
            if (_pScopePrim.ValidRemove())
                _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.DEFAULT;
            else
            {
                if (_lastPosValid == true)
                {
                    SetDefaultCursor();
                    // Opening types not listed keep the cursor set by SetDefaultCursor.
                    switch (_wopType)
                    {
                        case WOPTypeID.SKT_WOP_WINDOW:
                            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.WINDOW_COLON;
                            break;
                        case WOPTypeID.SKT_WOP_DOOR:
                            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.DOORWAY;
                            break;
                        case WOPTypeID.SKT_WOP_NONE:
                            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.MISSING;
                            break;
                    }
                }
                else
                    _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.NO;
            }
            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// In removal mode the default cursor is forced so it matches MouseMove; otherwise the base
        /// class decides.
        /// </summary>
        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            if (_pScopePrim.ValidRemove())
            {
                _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.DEFAULT;
                _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            else
                return base.SetPointer(info);
        }

        /// <summary>
        /// Draws the temporary opening from the paste document. It is skipped when the mouse is
        /// outside the client area or no paste document exists yet.
        /// </summary>
        public override EDIT_OP_RET Paint(UIInfo info)
        {
            if (info.MouseInsideClient == false)
                return EDIT_OP_RET.OPR_SUCCESS;

            Document pasteDoc = ((PlaceOpening)_prim).PasteDoc;
            if (pasteDoc == null)
                return EDIT_OP_RET.OPR_SUCCESS;

            View view = pasteDoc.GetView("--Internal Working View--");

            DisplayParams dp = new DisplayParams(1, view, _wc.Engine);
            ((PlaceOpening)_prim).DisplayTemp(dp);

            if (_pScopePrim.Loaded())
                _wc.SendUINotification(UINotification.SHOW_SCOPE_TOOL_TIP);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// The scope tooltip is hidden only when a scope item was loaded, matching the condition
        /// under which Paint showed it.
        /// </summary>
        public override void Finish()
        {
            if (_pScopePrim.Loaded())
                _wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        /// <summary>
        /// Builds a new temporary document each call: Structure, then Level, then a child-free
        /// clone of the current elevation wall with cloned surfaces and labels, one opening, and a
        /// view clone aimed at these. It replaces the primitive's PasteDoc and always returns true.
        /// </summary>
        public bool SetPasteDoc(ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems)
        {
            Document pasteDoc = _wc.GetDoc().Manager.CreateTempObject<Document>();
            Structure structure = pasteDoc.AddChildObject<Structure>();
            Level structLevel = structure.AddChildObject<Level>();

            // clone the current elevation wall
            SktID WallID = _wc.GetView().ElevationWallID;
            // The current view must name an elevation wall that exists on the current level.
            WallBase baseWallCurr = _wc.GetCurrentLevel().GetByID<WallBase>(WallID);
            WallBase baseWallClone = baseWallCurr.CloneWithNewIDs<WallBase>();
            //destroy the clone's children and clone label for important info about what level
            // it started on before clone
            Lbl wallLabelClone = baseWallClone.GetLabel().CloneKeepIDs<Lbl>();
            // Deleting the children also removes the label, which is why it was cloned first and
            // is moved back under the wall.
            baseWallClone.DeleteAllChildren();
            wallLabelClone.MoveUnder(baseWallClone);

            // building a complete WallBase copy except for children
            foreach (WallSurface surface in baseWallCurr.GetWallSurfaces())
            {
                // Each surface is cloned with new IDs and stripped of children. It gets a new-ID
                // clone of its own label and is hung under the wall clone. The live wall is not
                // changed.
                WallSurface cloneSurface = surface.CloneWithNewIDs<WallSurface>();
                Lbl cloneLabel = cloneSurface.GetLabel().CloneWithNewIDs<Lbl>();
                cloneSurface.DeleteAllChildren();
                cloneSurface.MoveUnder(baseWallClone);
                cloneLabel.MoveUnder(cloneSurface);
            }
            // The wall clone joins the temporary level only after all its surfaces are attached.
            baseWallClone.MoveUnder(structLevel);   // no more cloning below this pt

            InitializeOpening(baseWallClone, trItem, relatedItems); // adds door or window or box to pasteDoc

            // paste doc setup
            View cloneView = _wc.GetView().CloneWithNewIDs<View>();
            // The view clone is pointed at the temporary level and the cloned wall, so placements
            // through this view resolve inside the paste document.
            cloneView.LevelID = structLevel.ID;
            cloneView.ElevationWallID = baseWallClone.ID;
            cloneView.MoveUnder(pasteDoc);

            ((PlaceOpening)_prim).PasteDoc = pasteDoc;
            return true;
        }

        /// <summary>
        /// Adds one opening to the cloned wall. Its settings are applied in order: default square,
        /// user preferences, the explicit style ids, then any item definition. Last, a PasteInfo is
        /// added, anchored at one corner of the opening.
        /// </summary>
        private void InitializeOpening(WallBase pWall, ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems)
        {
            WallOpening pWindow = pWall.AddChildObject<WallOpening>();

            // defaults size
            PointD pt0 = new PointD( -100, -100, 0);
            // Together these make a square from (-100,-100) to (100,100), 200 units a side, before
            // preferences or an item definition may change it.
            PointD pt1 = new PointD(100, -100, 0);
            PointD pt2 = new PointD(100, 100, 0);
            PointD pt3 = new PointD(-100, 100, 0);
            Polygon polygon = new Polygon( pt0, pt1, pt2, pt3);
            pWindow.SetCenterPoly( polygon);
            pWindow.OpeningType = _wopType;

            // Preferences are applied before the explicit style ids so those ids win.
            pWindow.InitializeFromUserPrefs(_wc.GetDoc(), false);

            // For SKT_WOP_NONE both style ids are ignored and only the standard default width is
            // set.
            if (_wopType == WOPTypeID.SKT_WOP_WINDOW)
            {
                if (_specType != -1)
                    pWindow.WindowType = (WindowStyleID)_specType;
                if (_shapeStyle != -1)
                    pWindow.Shape = (WOPShapeID)_shapeStyle;
            }
            else if (_wopType == WOPTypeID.SKT_WOP_DOOR)
            {
                // set defaults
                if (_specType != -1)
                    pWindow.DoorType = (DoorTypeID)_specType;

                if (_shapeStyle != -1)
                    pWindow.DoorStyle = (DoorStyleID)_shapeStyle;
            }
            else if (_wopType == WOPTypeID.SKT_WOP_NONE)
                pWindow.SetWidth(DimDefs.DefaultStandardWidth);

            // An item definition is applied last and may change the opening type. _wopType is
            // updated so MouseMove's cursor follows it.
            if (trItem?.ItemDef != null)
            {
                IItemDef2 itemDef = trItem.ItemDef;
                string buildCode = _wc.IHost.BuildCode(trItem.Cat, trItem.Sel);
                pWindow.InitializeFromItemDef(itemDef, buildCode, false);
                LoadItemInfo(trItem, relatedItems);
                _wopType = pWindow.OpeningType;
            }
            pWindow.IsValid = true;

            // create paste info to position the window/door on a mouse move
            Polygon pWinPoly = pWindow.GetCenterPoly();
            // Corner index 3; with the default square this is (-100,100,0).
            PointD pAnchorPt = pWinPoly.GetPoint(3);

            // Added to the paste document, with its container set to the cloned wall's ID.
            PasteInfo pPasteInfo = pWall.Document.AddChildObject<PasteInfo>();
            pPasteInfo.SetContainerID(pWall.ID);    // paste onto the cloned wall
            pPasteInfo.PasteType = TypeID.WINDOW_COPYFROM;
            pPasteInfo.AnchorPoint = pAnchorPt;
        }
    }
}
