/*
 * Runs a placement edit operation in the 3D view, placing a point, line, sector or prism, custom
 * shape or wall opening, or moving an existing one. A constructor, or later SetItem, builds the
 * placement primitive held in _place3DPrim and attaches the shared scope primitive to it.
 * LButtonDown either grabs a drag object and records the start point, or hands the gesture to the
 * navigation operation. MouseMove hovers the primitive between the start point and the current
 * point. LButtonUp places or moves the object, refreshes wall surfaces and flooring, and may then
 * apply the loaded scope item. _startPt, _navStarted and the selection primitive's candidate list
 * carry state from one mouse handler to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;
using CamSel = Sketch.Busi.CamSel;
using PlacePoint3D = Sketch.Busi.PlacePoint3D;
using ScopePrim = Sketch.Busi.ScopePrim;
using View = Sketch.Busi.View;
using WOPTypeID = Sketch.CoreEnumerations.WOPTypeID;
using SKT_ATTACH_TYPE = Sketch.CoreEnumerations.SKT_ATTACH_TYPE;
using SktID = Sketch.CoreEnumerations.SktID;
using SktFaceID = Sketch.CoreEnumerations.SktFaceID;
using FixedDimensions = Sketch.CoreEnumerations.FixedDimensions;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// One instance lives for a single placement command or for moving a single object. Which
    /// constructor was used, shown by _isMove, decides how undo entries are pushed and popped.
    /// </summary>
    [Serializable]
    public class Place3dOp : EditOp
    {
        /// <summary>
        /// Placement primitive that every mouse and paint handler delegates to. It is replaced by
        /// SetItem and by CMD_SWITCH_OPENING, and each replacement gets the scope primitive
        /// reattached.
        /// </summary>
        private Place3D _place3DPrim;
        /// <summary>
        /// Used by GetCursorIDByType to pick a cursor and by SetItem to choose which primitive to
        /// build.
        /// </summary>
        private SKT_ATTACH_TYPE _itemAttachType;
        /// <summary>
        /// World start of the current drag. It is reset to the origin after each button release,
        /// and MouseMove reads a zero point as "no drag started".
        /// </summary>
        private PointD _startPt;
        /// <summary>
        /// Window position recorded together with _startPt, so that LButtonUp can test for a drag
        /// in screen space as well as in world space.
        /// </summary>
        private PointD _winStartPt;
        /// <summary>
        /// True only when the constructor that takes an existing object was used. In that case the
        /// undo entry is pushed once at construction, Escape undoes it, and LButtonUp pushes no
        /// further entry.
        /// </summary>
        private readonly bool _isMove;
        /// <summary>
        /// Navigation operation that takes over a press that hits no valid object. _navStarted
        /// routes moves and the release to it until the button goes up.
        /// </summary>
        private readonly Nav3dOp _nav3Dop;
        private bool _navStarted;
        public MESSAGE_ID MessageID { get; set; }
        /// <summary>
        /// Door or window type and style passed to PlaceOpen3D. They stay -1 unless the message
        /// constructor sets them, and CMD_SWITCH_OPENING reuses them.
        /// </summary>
        private int _specType = -1;
        private int _shapeStyle = -1;

        /// <summary>
        /// Builds the primitive from a command message. A message not handled by the switch leaves
        /// _place3DPrim null.
        /// </summary>
        public Place3dOp(WorkspaceController wc, MESSAGE_ID message, List<object> data, string piElementType = null, string piElementClass = null)
            : base(SKT_OP_ID.OP_PLACE_3D, wc)
        {
            MessageID = message;
            _isMove = false;
            // The scope primitive is created before the switch so that the guard at the end can
            // attach it to whichever primitive a case built.
            _pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
            _nav3Dop = new Nav3dOp(_wc);
            _nav3Dop.Activate();
            switch (message)
            {
                case MESSAGE_ID.SKE_REF_POINT: //XYZ Point.
                    _itemAttachType = SKT_ATTACH_TYPE.APTYPE_POINT;
                    _place3DPrim = new PlacePoint3D(_wc.GetDoc());
                    break;
                case MESSAGE_ID.SKE_REF_POINT_AC:
                case MESSAGE_ID.SKE_REF_POINT_VENT:
                case MESSAGE_ID.SKE_REF_POINT_VENT_PIPEJACK:
                case MESSAGE_ID.SKE_REF_POINT_VENT_EXHAUST:
                case MESSAGE_ID.SKE_REF_POINT_VENT_ATTIC:
                case MESSAGE_ID.SKE_REF_POINT_SAT:
                case MESSAGE_ID.SKE_REF_POINT_REF_TUBE:
                    //For MEP materials, we create a reference point.
                    string refPointMaterial = string.Empty;
                    // Maps the message to one material string. The same string is then stored as
                    // the ref point's material, element type, code and name.
                    switch (message)
                    {
                        case MESSAGE_ID.SKE_REF_POINT_AC: refPointMaterial = "ACUNIT"; break;
                        case MESSAGE_ID.SKE_REF_POINT_SAT: refPointMaterial = "SATELLITEDISH"; break;
                        case MESSAGE_ID.SKE_REF_POINT_VENT: refPointMaterial = "ROOFVENT"; break;
                        case MESSAGE_ID.SKE_REF_POINT_VENT_PIPEJACK: refPointMaterial = "ROOFVENT_PIPEJACK"; break;
                        case MESSAGE_ID.SKE_REF_POINT_VENT_EXHAUST: refPointMaterial = "ROOFVENT_EXHAUST"; break;
                        case MESSAGE_ID.SKE_REF_POINT_VENT_ATTIC: refPointMaterial = "ROOFVENT_ATTIC"; break;
                        case MESSAGE_ID.SKE_REF_POINT_REF_TUBE: refPointMaterial = "SKYLIGHT_TUBE"; break;
                    }
                                       
                    var doc = _wc.GetDoc();
                    // The ref point is added to the current level right away, at construction,
                    // before any click, and the point primitive then works on that object.
                    var refPoint = _wc.GetCurrentLevel().AddChildObject<RefPoint>();
                    refPoint.PIMaterial = refPointMaterial;
                    refPoint.PIElementType = refPointMaterial;
                    refPoint.Code = refPointMaterial;
                    refPoint.Name = refPointMaterial;
                    refPoint.IsValbenixRefPoint = true;

                    _itemAttachType = SKT_ATTACH_TYPE.APTYPE_POINT;
                    _place3DPrim = new PlacePoint3D(doc, refPoint);
                    break;
                case MESSAGE_ID.CMD_ADD_3DRECTANGULAR_PRISM: //Rectangular Prism.
                case MESSAGE_ID.CMD_ADD_ELEMENT3D: //2D Element.
                    _place3DPrim = new PlaceSector3D(_wc.GetDoc(), message, null, piElementType, piElementClass);
                    // Element3D places an area and the rectangular prism places a block.
                    _itemAttachType = (message == MESSAGE_ID.CMD_ADD_ELEMENT3D)
                                          ? SKT_ATTACH_TYPE.APTYPE_AREA
                                          : SKT_ATTACH_TYPE.APTYPE_BLOCK;
                    break;
                case MESSAGE_ID.CMD_PALCE_3DCUSTOMSHAPE:
                    _place3DPrim = new PlaceCustomShape3D(_wc.GetDoc());
                    _itemAttachType = SKT_ATTACH_TYPE.APTYPE_SHAPE;
                    break;
                case MESSAGE_ID.CMD_ADD_3DLINE: //XYZ Line.
                    _itemAttachType = SKT_ATTACH_TYPE.APTYPE_LINE;
                    _place3DPrim = new PlaceLine3D(_wc.GetDoc());
                    break;
                case MESSAGE_ID.SKE_WINDOW:
                case MESSAGE_ID.SKE_DOORWAY:
                case MESSAGE_ID.SKE_WOP_MISSING_WALL:
                    WOPTypeID wopType = WOPTypeID.SKT_WOP_STANDARD;
                    // Doors expect data as [type, style] and windows as [?, type, style], with
                    // type and style at index 1 and 2. Any other shape gives 0 and 0, and
                    // SKE_WOP_MISSING_WALL keeps the standard type with both values left at -1.
                    if (message == MESSAGE_ID.SKE_DOORWAY)
                    {
                        wopType = WOPTypeID.SKT_WOP_DOOR;
                        if (data != null
                         && data.Count == 2
                         && (data[0] is int || data[0] is DoorTypeID)
                         && (data[1] is int || data[1] is DoorStyleID))
                                {
                            _specType = (int)data[0];
                            _shapeStyle = (int)data[1];
                                }
                                else
                                {
                            _specType = 0;
                            _shapeStyle = 0;
                        }
                    }
                    else if (message == MESSAGE_ID.SKE_WINDOW)
                                {
                        wopType = WOPTypeID.SKT_WOP_WINDOW;
                        if (data != null
                         && data.Count == 3
                         && (data[1] is int || data[1] is WindowTypeID)
                         && (data[2] is int || data[2] is WindowStyleID))
                        {
                            _specType = (int)data[1];
                            _shapeStyle = (int)data[2];
                        }
                        else
                        {
                            _specType = 0;
                            _shapeStyle = 0;
                        }
                    }
                    _place3DPrim = new PlaceOpen3D(_wc.GetDoc(), wopType, _specType, _shapeStyle, null, null);
                    break;
            }

            if (_place3DPrim != null)
                            {
                _place3DPrim.ScopePrimitive = _pScopePrim;
                            }
                        }

        /// <summary>
        /// Move constructor. The object is wrapped in the primitive that matches its type.
        /// </summary>
        public Place3dOp(IWorkspaceController wc, Base pObj)
            : base(SKT_OP_ID.OP_PLACE_3D, wc)
        {
            _isMove = true;

            // Only wall openings, sectors, ref points and ref lines pass. For any other type the
            // constructor returns with no scope primitive, no navigation operation and no
            // placement primitive.
            if (!pObj.IsA(TypeID.WallOpening)
             && !pObj.IsA(TypeID.Sector)
             && !pObj.IsA(TypeID.RefPoint)
             && !pObj.IsA(TypeID.RefLine))
                return;

            _pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
            _nav3Dop = new Nav3dOp(_wc);
            _nav3Dop.Activate();

            // Undo is pushed before the primitive takes the object, so that Escape, through
            // OnRButtonDownOrEscape, can roll the whole move back.
            _wc.AddUndo();
            if (pObj.IsA(TypeID.WallOpening))
            {
                    // The opening branch leaves _itemAttachType at its default, so cursor
                    // selection falls to the opening's type.
                    _place3DPrim = new PlaceOpen3D(_wc.GetDoc(), (WallOpening)pObj);
                }
            else if (pObj.IsA(TypeID.Sector))
                {
                _place3DPrim = new PlaceSector3D(_wc.GetDoc(), (Sector)pObj);
                // A reference sector moves as a block and any other sector moves as an area.
                _itemAttachType = ((Sector)pObj).IsRefObject
                                      ? SKT_ATTACH_TYPE.APTYPE_BLOCK
                                      : SKT_ATTACH_TYPE.APTYPE_AREA;
                }
            else if (pObj.IsA(TypeID.RefPoint))
                        {
                _place3DPrim = new PlacePoint3D(_wc.GetDoc(), (RefPoint)pObj);
                _itemAttachType = SKT_ATTACH_TYPE.APTYPE_POINT;
                    }
            else if (pObj.IsA(TypeID.RefLine))
                {
                _place3DPrim = new PlaceLine3D(_wc.GetDoc(), (RefLine)pObj);
                _itemAttachType = SKT_ATTACH_TYPE.APTYPE_LINE;
                }
            else if (pObj.IsA(TypeID.Shape))
            {
                _place3DPrim = new PlaceCustomShape3D(_wc.GetDoc(), (Shape)pObj);
                _itemAttachType = SKT_ATTACH_TYPE.APTYPE_SHAPE;
            }

            if (_place3DPrim != null)
            {
                _place3DPrim.ScopePrimitive = _pScopePrim;
            }
        }

        /// <summary>
        /// The hit test is restricted to the primitive's valid types. The first candidate becomes
        /// the drag object and its intersection point becomes the start. A press on nothing starts
        /// navigation instead. With no primitive the method only selects.
        /// </summary>
        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // Each handler here configures the engine from the current view before selecting or
            // drawing with it.
            var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            dp.view.ConfigureRenderEngine(dp.engine);
            UnProjectData ud = ConvertPoint(info, usePtAs);
            TypeIDs validTypes = _place3DPrim?.GetValidTypes() ?? new TypeIDs();
            _wc.SelectPrim.Select(dp, ref ud, validTypes, true);

            if (_place3DPrim != null)
            {
                _place3DPrim.DragObject = _wc.SelectPrim.GetFirstCandidate();
                if (_place3DPrim.DragObject != null)
                {
                    PointD worldPt = ((CamSel)_wc.SelectPrim).GetFirstCandidateIntersectPt();
                    SetStartPoint(worldPt, info.PosWin);
                }
                else
                {
                _nav3Dop.LButtonDown(info, usePtAs);
                    _navStarted = true;
                }
            }

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            // Running MouseMove first refreshes the hover state at the release point, including
            // LastPosValid and the candidate list, before placement reads them.
            MouseMove(info, usePtAs);

            // A navigation gesture ends here and places nothing.
            if (_navStarted)
            {
                _nav3Dop.DragTo(info);
                _navStarted = false;
                _wc.SendUINotification(UINotification.PAINT);

                return EDIT_OP_RET.OPR_SUCCESS;
            }

            var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            dp.view.ConfigureRenderEngine(dp.engine);

            #region Get YPT

            PointD ypt = SetEndPt(info, usePtAs, dp);

            PointD winEndPoint = info.PosWin;

            // With a fixed width, the end X is forced to start X plus the width. For example, a
            // start X of 1000 and a width of 500 give an end X of 1500 whatever the mouse X is.
            if (_fixedWidth)
            {
                ypt = new PointD(_startPt.X + _initialWidth, ypt.Y, ypt.Z);
            }

            #endregion Get YPT

            // Both the world test and the screen test must pass for the release to count as a
            // drag.
            bool drag = AreWorldPointsaDrag(_startPt, ypt) && AreScreenPointsaDrag(_winStartPt, winEndPoint);

            Base pObj;
            bool wallSurfacesUpdated = false;
            // Placement runs on a drag, or when a scope primitive exists but DoScope is false. A
            // plain click while scoping skips placement and falls through to the scope step below.
            if (drag || (_pScopePrim != null && !_pScopePrim.DoScope()))
            {
                // A move pushed its undo entry in the constructor.
                if(!_isMove)
                _wc.AddUndo();

                // Sectors are skipped so the object behind them becomes the target, with the floor
                // level as a fallback. An exterior corner of a missing wall, or a missing exterior
                // surface, becomes no target.
                pObj = FindFirstCandidateNotSector();
                if (pObj == null && _place3DPrim.AllowPlaceOnLevel)
                    pObj = _place3DPrim.FindFloorLevel();
                else if (pObj != null && pObj.IsA(TypeID.EXTERIOR_CORNER))
                {
                    Wall wall = null;
                    if (pObj.Parent.IsA(TypeID.Wall))
                        wall = (Wall)pObj.Parent;
                    if (wall != null && wall.IsMissing())
                        pObj = null;
                }
                else if (pObj != null && pObj.IsA(TypeID.ExteriorSurface))
                {
                    if (((ExteriorSurface)pObj).IsMissing)
                        pObj = null;
                }

                // A custom shape may reject the end point. The method then returns success without
                // placing and without the reset of the drag state below.
                if(_place3DPrim is PlaceCustomShape3D customShape3d)
                {
                    if (!customShape3d.EndDrag(ypt))
                        return EDIT_OP_RET.OPR_SUCCESS;
                }
                bool usePrimScope = _pScopePrim != null && _pScopePrim.Loaded();
                // Place returns the new object, or null on failure, and reports whether the
                // current selection should be cleared.
                Base newObjAdded = _place3DPrim.Place(dp, pObj, usePrimScope, out var unselect);
                if (unselect)
                    _wc.ClearSelections();

                // From here on drag means "nothing was placed", which blocks the scope step at the
                // end.
                drag = (newObjAdded == null);

                if (newObjAdded != null && _pScopePrim != null)
                {
                    var op = newObjAdded as WallOpening;
                    // When the placed opening reports a replacement, the replacement is the object
                    // that is scripted, selected and scoped.
                    if (op != null && op.ReplacedBy != null)
                        newObjAdded = op.ReplacedBy;

                    Document doc = _wc.GetDoc();
                    doc.SetModified(true);

                    View view = _wc.GetView();
                    // When the view has this extended display flag set, the new object's ID is
                    // passed to the scripter.
                    if (view != null && view.IsExtDisplayFlagOn(262144u))
                        _wc.AddObjToScripter(newObjAdded.ID);

                    // Wall surfaces are rebuilt for the whole document and flooring is updated
                    // after the selection. wallSurfacesUpdated keeps the move branch below from
                    // repeating this work.
                    UpdateWallSurfacesProcessor updateWallSurfaces = new UpdateWallSurfacesProcessor(true);
                    updateWallSurfaces.Process(doc);
                    _wc.SelectObj(newObjAdded);

                    doc.UpdateFlooring();
                    wallSurfacesUpdated = true;

                    // With a scope item loaded, the new object is marked as a line item and its
                    // scope candidates are loaded at the end point.
                    if (_pScopePrim.Loaded())
                    {
                        var newDim = (Dimensioned)newObjAdded;
                        newDim.IsLineItem = true;
                        LoadScopeCandidates(info, newDim, dp, ypt, false, true);
                    }
                }
                else if (!_isMove)
                {
                    if (pObj == null || !pObj.IsA(TypeID.WallOpening))
                        _wc.PopUndo();
                }
                else
                {
                    // A failed move returns an error before the drag object and start point are
                    // reset.
                    return EDIT_OP_RET.OPR_ERROR;
                }
            } // End if.

            // Resetting to the origin makes the next MouseMove treat the pointer as not dragging.
            _place3DPrim.DragObject = null;
            SetStartPoint(PointD.Origin, PointD.Origin);

            // After a move, wall surfaces and flooring are refreshed if placement did not already
            // do so. Quantities are then recalculated for every group on the current level, and
            // the host UI is refreshed.
            if (_isMove)
            {
                Document doc = _wc.GetDoc();

                if (!wallSurfacesUpdated)
                {
                    new UpdateWallSurfacesProcessor(true).Process(doc);
                    doc.UpdateFlooring();
                }

                IHost host = doc.Host;
                foreach (Group group in _wc.GetCurrentLevel().ChildrenOfType<Group>())
                {
                    GroupingElement myGrpElem1 = new GroupingElement();
                    group.InitializeGrpElem(myGrpElem1);
                    host.RecalculateAllQuantities(myGrpElem1);
                }

                host.UIExchangeFromSketch();
            } // End if.

            // The scope step runs in scope mode when something was placed, or when no placement
            // was attempted, provided the last hover position was valid.
            if (_pScopePrim != null
             && _pScopePrim.DoScope()
             && !drag
             && _place3DPrim.LastPosValid)
            {
                pObj = _wc.SelectPrim.GetFirstCandidate();

                // When the scope item cannot be removed and the opening placer is over a wall
                // opening, the clicked opening is reinitialised from the item definition instead
                // of being scoped.
                if (_pScopePrim.ValidRemove() == false
                 && _place3DPrim is PlaceOpen3D
                 && pObj.IsA(TypeID.WallOpening))
                {
                    IItemDef2 item = _pScopePrim.Item.ItemDef;
                    WallOpening opening = pObj as WallOpening;
                    if (item != null && opening != null)
                    {
                        _wc.AddUndo();
                        opening.InitializeFromItemDef(item, null, true);
                        FinalizeAddOpening(opening.GetOwner(), opening);
                        RefreshScope();
                    }
                    return EDIT_OP_RET.OPR_SUCCESS;
                }
                // Undo is pushed around Scope and popped again if Scope reports an error.
                _wc.AddUndo();
                Scope(info, usePtAs, false, out Result result);
                if (result.IsError())
                    _wc.PopUndo();

                IItemDef2 itemDef = _pScopePrim.Item.ItemDef;
                // Flooring items trigger the controller's algorithm run after scoping.
                if (itemDef?.IsFlooring == true)
                    _wc.RunAlogorithms();

                // SetItem rebuilds the primitive from the current scope item, so the next
                // placement uses that item.
                SetItem(_pScopePrim.Item, _pScopePrim.GetRelatedItems());
                LoadScopeSelections(info, usePtAs);

                SetPointer(info);
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            // Returned when the scope step did not run.
            return EDIT_OP_RET.OPR_DONE;
        }

        /// <summary>
        /// Returns the first candidate, in the selection primitive's order, that is not a Sector.
        /// It returns null when there are no candidates or when all of them are sectors.
        /// </summary>
        Base FindFirstCandidateNotSector()
        {
            var foundObjs = new Bases();
            _wc.SelectPrim.GetAllCandidates(foundObjs);
            foreach (var o in foundObjs)
                if (!(o is Sector))
                    return o;
            return null;
        }

        /// <summary>
        /// An invalid opening is deleted from its owner and undone, and the method returns false. A
        /// valid one is scoped as a line item when a scope item is loaded. Snapped exterior
        /// surfaces of the owning wall then get a chance to take its openings.
        /// </summary>
        bool FinalizeAddOpening(Dimensioned pOwner, WallOpening pWop)
        {
            if (!pWop.IsValid)
            {
                pOwner.DeleteByID(pWop.ID);
                _wc.Undo();
                return false;
            }

            if (_pScopePrim.Loaded())
            {
                // Scope the new wallOpening.
                var newWopVarRefs = new VariableRefs();
                var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                var ypt = new PointD(0, 0, 0);
                pWop.IsLineItem = true;
                // Variable candidates are gathered at the origin, because no pointer position is
                // available here.
                pWop.GetVariableCandidates(dp, ypt, newWopVarRefs, true, false);
                _pScopePrim.SetSelections(newWopVarRefs);
                var res1 = _pScopePrim.AddItem();
                // A failed AddItem undoes the whole operation.
                if (res1.IsError())
                    _wc.Undo();
            }

            if (pOwner.IsA(TypeID.WallBase))
            {
                var wall = pOwner as WallBase;
                if (wall != null)
                {
                    var wbv = new WallBases {wall};
                    var snappedSurfaces = wall.GetAllSnappedExteriorSurfaces();
                    foreach (var surface in snappedSurfaces)
                    {
                        // The loop stops at the first surface that reports it took openings.
                        if (surface.StealOpeningsFromSnappedWalls(wbv))
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Hit-tests the pointer and returns the world end point. As a side effect it refreshes
        /// SelectPrim's candidates, which MouseMove and LButtonUp then read.
        /// </summary>
        PointD SetEndPt(UIInfo info, PT_USE_TYPE usePtAs, DisplayParams dp)
        {
            UnProjectData ud = ConvertPoint(info, usePtAs);
            TypeIDs validTypes = _place3DPrim?.GetValidTypes() ?? new TypeIDs();
            _wc.SelectPrim.Select(dp, ref ud, validTypes, true);
            Base candidate = _wc.SelectPrim.GetFirstCandidate();
            PointD ypt;
            if (candidate == null)
            {
                if(_place3DPrim != null && _place3DPrim.AllowPlaceOnLevel)
                {
                    var level = _place3DPrim.FindFloorLevel();
                    if (level != null)
                    {
                        // With no hit, the pointer ray is cut by the floor plane of the level. If
                        // t is the fraction of the near-to-far vector that reaches the plane, a
                        // near point 100 above the floor and a far point 100 below give t = 0.5,
                        // and ypt lands at floor height.
                        PointD mousePt = ud.FarPt - ud.NearPt; //get mouse direction vector
                        var plane = new PlaneEq(0, 0, -1, level.FloorElev);    //plane = (0, 0, -1, z)
                        var planeOrg = new PointD(0, 0, level.FloorElev);      //point on plane = (0, 0, z)
                        var t = plane.RayIntersectT(planeOrg, ud.NearPt, mousePt);  //((d) - N.P) / N.V, d - distance from plane   
                        PointD newPos = mousePt * t;    //V(new) = V(old)*t;, V=(V1; V2; V3) vector direction to mouse.
                        ypt = ud.NearPt + newPos;    //NearPt+V =  mouse near point + direction vector.
                    } else
                    ypt = new PointD(0, 0, 0);
                } else
                ypt = new PointD(0, 0, 0);
            }

            else
            {
                // An exterior corner of a missing wall yields the origin rather than its
                // intersection point.
                if (candidate.IsA(TypeID.EXTERIOR_CORNER))
                {
                    Wall wall = null;
                    if (candidate.Parent.IsA(TypeID.Wall))
                        wall = (Wall)candidate.Parent;
                    if (wall != null && wall.IsMissing())
                        ypt = new PointD(0, 0, 0);
                    else
                        ypt = ((CamSel)_wc.SelectPrim).GetFirstCandidateIntersectPt();
                }
                else
                    ypt = ((CamSel)_wc.SelectPrim).GetFirstCandidateIntersectPt();
            }
            return ypt;
        }

        /// <summary>
        /// Forwards the shift key state, drives navigation if it is active, and refreshes the scope
        /// hover while the button is up. It then computes the end point, picks a hover target and
        /// lets the primitive preview between the start point and the end point.
        /// </summary>
        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (_place3DPrim != null)
                _place3DPrim.ShiftKey = _shiftKeyDown;

            if (_navStarted)
            {
                _nav3Dop.DragTo(info);
                _wc.SendUINotification(UINotification.PAINT);
                return EDIT_OP_RET.OPR_SUCCESS;
            }

            var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            // Scope hover runs only while the button is up, and the view's selected object is
            // cleared first.
            if (!info.IsLButtonDown() && _pScopePrim.Loaded())
            {
                _wc.GetView().SetSelectedObj(default(SktID));

                LoadScopeSelections(info, usePtAs);
                SetScopeToolTip(info);

                _wc.GetView().IsScoping = true;
            }
            dp.view.ConfigureRenderEngine(dp.engine);

            #region Get YPT

            PointD ypt = SetEndPt(info, usePtAs, dp);

            // Unlike LButtonUp, the fixed width is applied here only while the button is held.
            if (_fixedWidth && info.IsLButtonDown())
            {
                ypt = new PointD(_startPt.X + _initialWidth, ypt.Y, ypt.Z);
            }

            #endregion Get YPT

            if (_place3DPrim != null)
            {
                // LastPosValid is cleared before DoHover, so it reflects only this hover.
                // SetPointer and LButtonUp read it.
                _place3DPrim.LastPosValid = false;
                PointD xpt = _startPt;
                // When no drag has started, the start equals the current point, so the preview has
                // zero span.
                if (xpt.IsZero())
                    xpt = ypt;

                var candidates = new Bases();
                _wc.SelectPrim.GetAllCandidates(candidates);
                Base candidate = null;
                // A sector is taken only when another candidate follows it and that candidate is
                // not an exterior corner. Exterior corners of missing walls and missing exterior
                // surfaces are skipped. For example, [Sector, ExteriorCorner, Wall] skips the
                // sector and takes the corner if its wall is not missing.
                for (var i = 0; i < candidates.Count; i++)
                {
                    if (candidates[i].IsA(TypeID.Sector))
                    {
                        if (i < candidates.Count - 1 && !candidates[i + 1].IsA(TypeID.EXTERIOR_CORNER))
                        {
                            candidate = candidates[i];
                            break;
                        }
                        continue;
                    }

                    if (candidates[i].IsA(TypeID.EXTERIOR_CORNER))
                    {
                        // The cast relies on every exterior corner being a WallSurface.
                        var dim = (WallSurface)candidates[i];

                        Wall wall = null;
                        if (dim.Parent.IsA(TypeID.Wall))
                            wall = (Wall)dim.Parent;

                        if (wall != null)
                        {
                            Property prop1 = new Property(PropID.Missing, wall.GetIsMetric());
                            if (wall.GetProperty(prop1.ID, prop1) && ((bool)prop1.Value))
                                continue;
                        }
                    }
                    else if (candidates[i].IsA(TypeID.ExteriorSurface))
                    {
                        var dim = (ExteriorSurface)candidates[i];

                        Property prop1 = new Property(PropID.Missing, dim.GetIsMetric());
                        if (dim.GetProperty(prop1.ID, prop1) && ((bool)prop1.Value))
                            continue;
                    }

                    candidate = candidates[i];
                    break;
                }
                // Falls back to the floor level, as LButtonUp does, when no candidate qualifies.
                if (candidate == null && _place3DPrim.AllowPlaceOnLevel)
                    candidate = _place3DPrim.FindFloorLevel();

                _place3DPrim.DoHover(dp, candidate, xpt, ypt);

                SetPointer(info);
            }

            _wc.SendUINotification(UINotification.PAINT);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Escape aborts, rolls back a move and returns OPR_DONE. CMD_SWITCH_OPENING cycles the
        /// opening type from standard to door to window and back to standard, and only when no
        /// scope item is loaded.
        /// </summary>
        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                case MESSAGE_ID.SKE_ESCAPE:
                    Abort();
                    KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
                    OnRButtonDownOrEscape();
                    return EDIT_OP_RET.OPR_DONE;
                case MESSAGE_ID.CMD_SWITCH_OPENING:
                    {
                        if (_place3DPrim is PlaceOpen3D openPlace && !_pScopePrim.Loaded())
                        {
                            WOPTypeID newType = WOPTypeID.SKT_WOP_STANDARD;
                            switch (openPlace.WopType)
                            {
                                case WOPTypeID.SKT_WOP_STANDARD: newType = WOPTypeID.SKT_WOP_DOOR; break;
                                case WOPTypeID.SKT_WOP_DOOR: newType = WOPTypeID.SKT_WOP_WINDOW; break;
                            }
                            // The new opening primitive keeps the door or window spec type and
                            // style chosen at construction.
                            _place3DPrim = new PlaceOpen3D(_wc.GetDoc(), newType, _specType, _shapeStyle, null, null);
                            _place3DPrim.ScopePrimitive = _pScopePrim;
                            return EDIT_OP_RET.OPR_SUCCESS;
                        }
                        break;
                    }
            }
            return EDIT_OP_RET.OPR_NOT_HANDLED;
        }

        /// <summary>
        /// Pairs with the AddUndo in the move constructor. New placements push their own undo
        /// entries in LButtonUp.
        /// </summary>
        void OnRButtonDownOrEscape()
        {
            if (_isMove)
                _wc.Undo();
        }

        public void SetStartPoint(PointD worldPt, PointD winPoint)
        {
            _startPt = worldPt;
            _winStartPt = winPoint;
        }

        /// <summary>
        /// The cursor is chosen in priority order. First come a removable scope item, or a new,
        /// unscoped opening placement over an opening of the same type. Next comes the same opening
        /// match in other cases, which gets the default cursor. Then comes an invalid hover
        /// position, and finally a cursor by type.
        /// </summary>
        public override EDIT_OP_RET SetPointer(UIInfo info)
        {
            Base dim = _wc.SelectPrim.GetFirstCandidate();
            if (_pScopePrim != null
             && (_pScopePrim.ValidRemove()
              || (!_isMove
               && !_pScopePrim.Loaded()
               && _place3DPrim is PlaceOpen3D
               && dim != null
               && dim.IsA(TypeID.WallOpening)
               && _place3DPrim.WopType == ((WallOpening)dim).OpeningType)))
        {
                _cursorID = 105;
            }
            else if (_pScopePrim != null
                  && _place3DPrim is PlaceOpen3D
                  && dim != null
                  && dim.IsA(TypeID.WallOpening)
                  && _place3DPrim.WopType == ((WallOpening)dim).OpeningType)
            {
                SetDefaultCursor();
            }
            else if (!_place3DPrim.LastPosValid)
            {
                _cursorID = 2;
            }
            else
            {
                _cursorID = GetCursorIDByType();
            }
            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Hides the tooltip only when a scope item is loaded, but always clears the view's scoping
        /// flag.
        /// </summary>
        public override void Finish()
        {
            if (_pScopePrim.Loaded())
                _wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);

            _wc.GetView().IsScoping = false;
        }

        public override void Activate()
        {
        }

        /// <summary>
        /// Rebuilds the primitive for a scope item. An item with no definition only resets the
        /// cursor and keeps the current primitive.
        /// </summary>
        public void SetItem(ISketchTransferItemDoc item, List<ISketchTransferItemDoc> relatedItems)
        {
            SetDefaultCursor();

            IItemDef2 itemDef = item.ItemDef;
            if (itemDef == null)
                return;

            _itemAttachType = itemDef.AttachType;

            LoadItemInfo(item, relatedItems);

            if (itemDef.FixedDimensions == FixedDimensions.Both ||
                itemDef.FixedDimensions == FixedDimensions.Both)
            {
                // The first default dimension becomes the fixed width that LButtonUp and MouseMove
                // apply along X.
                List<double> list = itemDef.GetDefDimensions(out var defType);
                if (list != null && list.Count > 0)
                {
                    _fixedWidth = true;
                    _initialWidth = list[0];
                }
            }

            // A block-type window or door that attaches to wall openings, for any variable ("*"),
            // is placed as an opening instead of a block.
            bool attachAsOpening = itemDef.AttachesTo(TypeIDs.GetItemDefName(TypeID.WallOpening), "*", false) &&
                                    _itemAttachType == SKT_ATTACH_TYPE.APTYPE_BLOCK && (itemDef.IsWindow || itemDef.IsDoor);

            switch (_itemAttachType)
            {
                case SKT_ATTACH_TYPE.APTYPE_AREA:
                case SKT_ATTACH_TYPE.APTYPE_BLOCK:
                    if (attachAsOpening)
                    {
                        WOPTypeID wopType = itemDef.IsWindow ? WOPTypeID.SKT_WOP_WINDOW : WOPTypeID.SKT_WOP_DOOR;
                        _place3DPrim = new PlaceOpen3D(_wc.GetDoc(), wopType, -1, -1, item, relatedItems);
                    }
                    else
                    {
                        _place3DPrim = new PlaceSector3D(_wc.GetDoc(), _itemAttachType == SKT_ATTACH_TYPE.APTYPE_BLOCK
                                                ? MESSAGE_ID.CMD_ADD_3DRECTANGULAR_PRISM
                                                : MESSAGE_ID.CMD_ADD_ELEMENT3D, item);
                    }
                    break;
                case SKT_ATTACH_TYPE.APTYPE_SHAPE:
                    _place3DPrim = new PlaceCustomShape3D(_wc.GetDoc());
                    break;
                case SKT_ATTACH_TYPE.APTYPE_LINE:
                    _place3DPrim = new PlaceLine3D(_wc.GetDoc());
                    break;
                case SKT_ATTACH_TYPE.APTYPE_POINT:
                default:
                    _place3DPrim = new PlacePoint3D(_wc.GetDoc());
                    break;
            }

            if (_place3DPrim != null)
            {
                _place3DPrim.ScopePrimitive = _pScopePrim;
            }

            // The view's scoping flag follows whether the scope primitive has an item loaded.
            _wc.GetView().IsScoping = _pScopePrim.Loaded();
        }

        /// <summary>
        /// The opening type takes priority. Only a primitive whose opening type is none of the
        /// three falls through to the attach type, where points and lines keep the default cursor.
        /// </summary>
        int GetCursorIDByType()
        {
            int cursorId = GetDefaultCursor();
            if (_place3DPrim.WopType == WOPTypeID.SKT_WOP_STANDARD)
                cursorId = 113;
            else if (_place3DPrim.WopType == WOPTypeID.SKT_WOP_DOOR)
                cursorId = 107;
            else if (_place3DPrim.WopType == WOPTypeID.SKT_WOP_WINDOW)
                cursorId = 143;
            else
            {
                switch (_itemAttachType)
                {
                    case SKT_ATTACH_TYPE.APTYPE_BLOCK: cursorId = 129; break;
                    case SKT_ATTACH_TYPE.APTYPE_AREA:
                    case SKT_ATTACH_TYPE.APTYPE_SHAPE: cursorId = 128; break;
                }
            }
            return cursorId;
        }

        /// <summary>
        /// In scope mode, matched items are registered as scoped. Each selection the item
        /// definition can attach to is highlighted, including the selected roof face, and marked
        /// selected together with its variable breakdown. The union of these sets is then drawn,
        /// followed by the primitive's preview and measurements.
        /// </summary>
        public override EDIT_OP_RET Paint(UIInfo info)
        {
            var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            #region Scope Stuff

            // Scoping.
            if (_pScopePrim.Loaded())
            {
                VariableRefs vars = new VariableRefs();
                _pScopePrim.GetMatchedItems(vars);
                foreach (VariableRef var in vars)
                {
                    dp.view.AddScopedObj(var.dimID, var.var);
                    foreach (Dimensioned other in var.otherDims)
                        dp.view.AddScopedObj(other.ID, var.var);
                }
                IItemDef2 itemDef = _pScopePrim.Item.ItemDef;
                vars.Clear();
                _pScopePrim.GetSelections(vars);
                foreach (VariableRef var in vars)
                {
                    if (var.pDim == null)
                        continue;
                    string v = var.var;
                    // The unformatted name is used for the attach check, while the original
                    // var.var is what gets recorded as selected.
                    var.pDim.UnformatVarName(ref v);

                    // Mesh objects, roof wireframe groups and roof facets get the looser attach
                    // match.
                    bool match = var.pDim.IsA(TypeID.MESH_OBJECT) ||
                                 var.pDim.IsA(TypeID.RoofWireFrameGroup) ||
                                 var.pDim.IsA(TypeID.ROOF_FACETS);
                    if (!itemDef.AttachesTo(TypeIDs.GetItemDefName(var.pDim), v, match))
                        continue;

                    // All items added should have the highlight on.
                    SktFaceID fld = 0;
                    if (var.pDim.IsA(TypeID.Roof2))
                    {
                        fld = ((Roof2)var.pDim).GetSelectedFace();
                    }
                    else if (var.pDim.IsA(TypeID.RoofWireFrameGroup))
                    {
                        fld = ((RoofWireFrameGroup)var.pDim).GetSelectedFace();
                    }

                    dp.view.AddHighlightedObj(var.dimID, fld);

                    // All items added should have the selection on.
                    dp.view.AddSelectedObj(var.dimID, var.var);
                    VariableRefs vars2 = new VariableRefs();
                    var.pDim.GetVariableBreakdown(var.var, vars2);

                    // All sub items added should have the highlight on.
                    foreach (VariableRef var2 in vars2)
                    {
                        fld = 0;
                        dp.view.AddSelectedObj(var2.dimID, var2.var);

                        if (var2.pDim != null)
                        {
                            if (var2.pDim.IsA(TypeID.Roof2))
                            {
                                fld = ((Roof2)var2.pDim).GetSelectedFace();
                            }
                            else if (var2.pDim.IsA(TypeID.RoofWireFrameGroup))
                            {
                                fld = ((RoofWireFrameGroup)var2.pDim).GetSelectedFace();
                            }
                        }
                        dp.view.AddHighlightedObj(var2.dimID, fld);
                    }
                }
            }

            // Physical stuff.
            SktIDs ss = dp.view.GetHighlightedObjIDs();
            SktIDs ss2 = dp.view.GetSelectedObjIDs();
            SktIDs ss3 = dp.view.GetScopedObjIDs();
            var ss4 = new SktIDs();
            // AppendSetUnique makes an object found in several sets be drawn once.
            ss4.AppendSetUnique(ss);
            ss4.AppendSetUnique(ss2);
            ss4.AppendSetUnique(ss3);

            // Objects are drawn one by one only when the display has no renderer.
            if (ss4.Count != 0 && dp.renderer == null)
            {
                Document doc = _wc.GetDoc();
                foreach (var id in ss4)
                {
                    Base dim = doc.GetByID<Base>(id);
                    dim?.CameraDisplay(dp);
                }
            }

            if (_place3DPrim != null)
            {
                _place3DPrim.DisplayTemp(dp);
                if (_place3DPrim.ShouldDisplayMeasurements())
                    _place3DPrim.GetCurrMeasurements3d().Display(dp);
            }

            if (_pScopePrim.Loaded() && info.MouseInsideClient)
                _wc.SendUINotification(UINotification.SHOW_SCOPE_TOOL_TIP);

            #endregion Scope Stuff

            #region Restore Display

            // Scoped and highlighted sets are rebuilt on every paint, so they are cleared
            // afterwards. The selected set is not cleared here.
            dp.view.ClearScopedObjs();
            dp.view.ClearHighlightedObjs();

            #endregion Restore Display

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Reads the primitive without a null check, so it needs a primitive to have been built.
        /// </summary>
        public WOPTypeID GetWopType() { return _place3DPrim.WopType; }

        public SKT_ATTACH_TYPE GetAttachType() { return _itemAttachType; }

        /// <summary>
        /// The threshold is 1 * 127 * 3 = 381 world units on each axis, and one axis reaching it is
        /// enough. For example, (0,0,0) to (400,10,0) is a drag, while (0,0,0) to (380,380,380) is
        /// not.
        /// </summary>
        public bool AreWorldPointsaDrag(PointD worldPt0, PointD worldPt1)
        {
            int pix = 1;
            double wx = pix * 127 * 3;
            double wy = pix * 127 * 3;
            double wz = pix * 127 * 3;
            return
                (Math.Abs(worldPt1.X - worldPt0.X) >= wx) ||
                (Math.Abs(worldPt1.Y - worldPt0.Y) >= wy) ||
                (Math.Abs(worldPt1.Z - worldPt0.Z) >= wz);
        }
    }
}
