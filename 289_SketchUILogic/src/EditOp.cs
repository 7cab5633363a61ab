/*
 * Abstract base for interactive sketch edit operations. It turns mouse, keyboard and timer input
 * into edits of the workspace reached through _wc, and supplies shared helpers for edit handles,
 * measurements, rubber-band rectangles, scoping tooltips, validation and image-inspection notices.
 * The one-argument LButtonDown, MouseMove and LButtonUp read shift mode and pass PT_NON_SNAPPING
 * or PT_NORMAL to the virtual overloads. The Common* helpers drive _prim through BeginDrag, DragTo
 * and EndDrag, with the EOF_DRAG_STARTED bit of _editOpFlags tracking the drag. Arrow keys replay
 * the same down, move and up sequence with PT_LITERAL points held in _ptStart and _ptCurr.
 * CreateNextOp picks a follow-on op from a grabbed handle.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;

using System.Diagnostics;

using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using static Sketch.UI.Logic.UiCore;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data.Res;
using System.Linq;
using System.Runtime.InteropServices;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Derived ops must supply Finish and MouseMove. The workspace controller field is marked
    /// NonSerialized, so a deserialized instance has no controller until one is supplied some other
    /// way.
    /// </summary>
    [Serializable]
    public abstract class EditOp
    {

        /// <summary>
        /// Bit flags kept in _editOpFlags. EOF_DEFAULT has the same value as EOF_ALLOW_AUTOSCROLL,
        /// so the starting state allows autoscroll with no drag in progress. SetDragStarted and
        /// SetAllowAutoScroll each flip one bit without disturbing the other.
        /// </summary>
        [Flags]
        protected enum EditOpFlags : uint
        {
            EOF_NO_FLAGS = 0u,
            EOF_DRAG_STARTED = 1u,
            EOF_ALLOW_AUTOSCROLL = 2u,
            EOF_DEFAULT = 2u,
        }

        //-------------- Data members
        [NonSerialized] protected readonly IWorkspaceController _wc;

        /// <summary>
        /// Most helpers check it for null first. SetCurrentEditMsr, UpdateHighlightedMsrID,
        /// HandleShiftKey and the CommonMouseMove and CommonLButtonUp drag helpers use it directly,
        /// so a derived op that calls them must have set it.
        /// </summary>
        protected EditPrimitive _prim; // this is the thing that gets dragged...
        /// <summary>
        /// The handle this op works on. CommonLButtonDown, the arrow-key handlers and
        /// IsMouseOnEditHandle do nothing useful without it. UpdateEditHandles clears it and
        /// reports OPR_DONE once its object leaves the document, and DeleteEditHandles also clears
        /// it.
        /// </summary>
        protected EditHandle _edHandle;
        /// <summary>
        /// Where a drag begins: either the raw cursor point or the handle's hot spot.
        /// CommonMouseMove passes it by ref to BeginDrag, so the prim may adjust it.
        /// </summary>
        protected PointD _ptStart;
        /// <summary>
        /// Null until a button-down or an arrow-key move sets it. Arrow keys step it by a delta,
        /// and SetCurPtAndKeyboardState leaves everything alone while it is null.
        /// </summary>
        protected PointD? _ptCurr;
        /// <summary>
        /// GetNextOp returns this and clears it, so each queued op is handed over exactly once.
        /// </summary>
        protected EditOp _nextEditOp;
        protected EditHandle _highlightHandle;
        protected Measurement _highlightMsr;
        /// <summary>
        /// Cursor resource id sent with SET_CURSOR. InitMembers and ResetCursorToDefault set it to
        /// 1. SetPointer sends nothing while it equals the CURRENT cursor id.
        /// </summary>
        protected int _cursorID;
        /// <summary>
        /// Scoping primitive that holds the item, its selections and its highlighted objects. Only
        /// ScopeOrPhotoLoaded, RefreshScope and LoadScopeCandidates test it for null. The tooltip,
        /// item-loading and Scope paths use it directly.
        /// </summary>
        protected ScopePrim _pScopePrim;


        /// <summary>
        /// Edit mode from the constructor, EM_NORMAL by default. Scope reads it to suppress the
        /// status tip in EM_CARPET_ESTIMATOR mode.
        /// </summary>
        protected EDIT_MODE an;
        protected bool _lButtonDownFired;

        /// <summary>
        /// InitMembers creates it empty. DisplayMeasurements draws it before the prim's
        /// measurements. SendEditMsrNotification falls back to the prim's list when it is empty.
        /// </summary>
        protected Measurements _measurements; // this is the thing we display

        /// <summary>
        /// Minimum screen span along each axis for a rectangle to count as a drag. InitMembers sets
        /// both to 6, and both must be reached: a move of 10 by 3 fails because 3 is below 6.
        /// </summary>
        protected int _dragXMin, _dragYMin;

        protected EditOpFlags _editOpFlags = EditOpFlags.EOF_ALLOW_AUTOSCROLL;
        /// <summary>
        /// KB_INACTIVE when no arrow-key move is under way. It is KB_PROCESSING while a synthesized
        /// button or move event runs, and KB_ACTIVE between key events.
        /// HandleSpecialKeyDownMessages treats any non-inactive state as permission to keep
        /// nudging.
        /// </summary>
        private KEYBOARD_STATE keyboardState = KEYBOARD_STATE.KB_INACTIVE;

        /// <summary>
        /// Anchor corner for rubber-band rectangles, set by StartRect. DrawRect and GetRect(PointD)
        /// read it, so it holds the default point until StartRect runs.
        /// </summary>
        private PointD _downPoint;
        /// <summary>
        /// When false, SetScopeToolTip returns false without touching the tooltip.
        /// </summary>
        private bool _displayScopeToolTip = true;

        /// <summary>
        /// Both constructors set it true; derived ops can change it through the protected setter.
        /// </summary>
        public bool HideEditHandlesOnLButtonDown { get; protected set; }

        /// <summary>
        /// True from the first arrow press of a keyboard move until the matching key-up;
        /// IsArrowKeyMove reports it.
        /// </summary>
        protected bool _arrowKeyDown = false;
        /// <summary>
        /// Shift state captured by the one-argument mouse handlers. IsOrthoConstrain returns its
        /// negation, so ortho constraint is on unless shift was held at the last mouse event.
        /// </summary>
        protected bool _shiftKeyDown = false;

        /// <summary>
        /// Measurement being edited, either a copy made by SelectMeasurement or the prim's own
        /// object set through SetEditMsr. UpdateMeasurement applies the typed value to it and then
        /// nulls it, except on a trial run.
        /// </summary>
        protected LinearMeasurement _editedMsr;
        /// <summary>
        /// Chooses whether the 3D or 2D value and lock state of _editedMsr are read and written.
        /// </summary>
        protected bool _editedMsrIs3D;

        /// <summary>
        /// When set, GetRect keeps the x offset at the anchor and uses _initialWidth instead of the
        /// cursor's x span.
        /// </summary>
        protected bool _fixedWidth = false;

        protected double _initialWidth = 0;

        /// <summary>
        /// Set true by SelectMeasurement once an inline measurement edit has started.
        /// </summary>
        protected bool _isEditingMsr = false;
        /// <summary>
        /// Projection state behind AdjustUIInfo and MouseProjectionTypeCameraDisplay. Both skip
        /// their work when it is null.
        /// </summary>
        protected MouseProjection _mouseProjection;

        //---------------------------------
        /// <summary>
        /// This method is called after the EditOp is removed from the "stack".
        /// Derived classes should undo anything drawn on the screen.
        /// </summary>
        public abstract void Finish();

        //-----------------------------------------------
        // Not abstract: ElevationViewOp, MissingWallOp, SelectOp and UnderlayOp do not override
        // one or both of them; such an op ignores that button, as the ops' own ignoring handlers do.
        public virtual EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs) { return EDIT_OP_RET.OPR_SUCCESS; }
        public virtual EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs) { return EDIT_OP_RET.OPR_SUCCESS; }
        /// <summary>
        /// Each op must handle motion. The arrow-key handler also calls this with PT_LITERAL and a
        /// synthesized window position.
        /// </summary>
        public abstract EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs);


        /// <summary>
        /// Defaults the edit mode to EM_NORMAL and chains to the full constructor.
        /// </summary>
        protected EditOp(SKT_OP_ID ID, IWorkspaceController wc) : this(ID, wc, EDIT_MODE.EM_NORMAL)
        {
            HideEditHandlesOnLButtonDown = true;
        }
        /// <summary>
        /// Stores the op id, controller and mode. It then runs InitMembers, so every op built
        /// through either constructor starts with the same flags, keyboard state, thresholds,
        /// cursor and fresh measurement and projection objects.
        /// </summary>
        protected EditOp(SKT_OP_ID ID, IWorkspaceController wc, EDIT_MODE mode)
        {
            OpType = ID;
            _wc = wc;
            an = mode;
            HideEditHandlesOnLButtonDown = true;
            InitMembers();
        }

        private void InitMembers()
        { // typically be called in constructor.
            _editOpFlags = EditOpFlags.EOF_ALLOW_AUTOSCROLL;

            keyboardState = KEYBOARD_STATE.KB_INACTIVE;

            _displayScopeToolTip = true;

            // These thresholds are what AreScreenPointsaDrag and IsLargeEnoughOnScreen compare
            // against.
            _dragXMin = 6;
            _dragYMin = 6;

            _arrowKeyDown = false;

            _cursorID = 1;

            _measurements = new Measurements();

            _mouseProjection = new MouseProjection();

            _fixedWidth = false;
            _initialWidth = 0;
        }

        /// <summary>
        /// Sets the cursor id back to 1 and sends it at once. SetCursorID and SetDefaultCursor only
        /// store an id, which takes effect at the next SetPointer.
        /// </summary>
        public void ResetCursorToDefault()
        {
            _cursorID = 1;

            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
        }

        //-----------------------------------------------
        public bool LButtonDownFired { get { return _lButtonDownFired; } set { _lButtonDownFired = value; } }

        /// <summary>
        /// Records the anchor for DrawRect, GetRect and EndRect. Call it on button-down before any
        /// of those.
        /// </summary>
        protected void StartRect(PointD startPoint)
        {
            _downPoint = startPoint;
        }

        /// <summary>
        /// Routes an edited object's change to image-inspection notices. A roof face notifies
        /// itself. An inspection-type object notifies a face: the one passed in, which also gets
        /// its annotations rebuilt, or the face it is on now, or else its ExteriorSurface parent. A
        /// passed face that is neither a RoofWireFace nor an ExteriorSurface sends nothing, and so
        /// does a null or non-inspection object.
        /// </summary>
        protected void CheckThresholdAndNotifyImageInspection(Base modifiedObject, IImageInspectable faceIWasOn = null)
        {
            // Image inspection won't engage on rooms yet. Code in ValbenixItems was commented out
            // in 28.7.8.1 to remove Room handling in Image Inspection based Valbenix Items.

            if (modifiedObject is RoofWireFace rwf)
            {
                CheckRWFThresholdAndNotifyImageInspection(rwf);
            }
            else if (modifiedObject != null && modifiedObject.IsImageInspectionType())
            {
                RoofWireFace myFace;
                if (faceIWasOn != null)
                {
                    if (faceIWasOn is RoofWireFace myOldFace)
                    {
                        CheckRWFThresholdAndNotifyImageInspection(myOldFace);
                        // Annotations are rebuilt for the modified object's image id using the
                        // face level's current global image transform. When that transform is
                        // null, nothing is sent.
                        ResetImageInspectionImageAnnotations(
                            modifiedObject.GetImageInspectionImageId(),
                            myOldFace,
                            myOldFace.GetLevel().GetImageTransformByCurrentGlobalImageId());
                    }
                    else if (faceIWasOn is ExteriorSurface ext)
                    {
                        // The pattern variable is typed ExteriorSurface, so overload resolution
                        // picks the surface overload rather than calling this method again.
                        CheckThresholdAndNotifyImageInspection(ext);
                    }
                }
                else if ((myFace = modifiedObject.GetFaceIAmOn()) != null)
                {
                    CheckRWFThresholdAndNotifyImageInspection(myFace);
                    ResetImageInspectionImageAnnotations(
                        modifiedObject.GetImageInspectionImageId(),
                        myFace,
                        myFace.GetLevel().GetImageTransformByCurrentGlobalImageId());
                }
                else if (modifiedObject.Parent is ExteriorSurface extParent)
                {
                    // As above, this goes to the ExteriorSurface overload, not back into this
                    // method.
                    CheckThresholdAndNotifyImageInspection(extParent);
                }
            }
        }

        /// <summary>
        /// Sends per-face notices in a fixed order. First either a replace notice, which also marks
        /// the face Replaced, or the face's hit counts and damage area. Then the refreshed face
        /// data, then the face id with its action and tooltip. The action notice comes last, so it
        /// carries the Replaced value set just before.
        /// </summary>
        private void CheckRWFThresholdAndNotifyImageInspection(RoofWireFace face)
        {
            if (face != null)
            {
                if (face.UserMarkedReplace)
                {
                    // Valbenix Items extension erases all data previously sent for this face
                    // and does not accept any data sent before this message.
                    _wc.SendUINotification(UINotification.VALBENIX_ITEMS_SET_FACE_REPLACE, new List<object>() { face.ID });
                    face.ValbenixItemsAction = RoofFaceValbenixItemsAction.Replaced;
                }
                else
                {
                    // Counts use the aerial reference type. Damages and signs are sent as one
                    // summed number: 3 damages and 2 signs send 5, together with the changed flag,
                    // the damage area and the face.
                    face.GetImgInspectHitCounts(out bool changed, out int damages, out int signs, RefPoint.RefPtImageType.kAirial);
                    double damageArea = face.GetInspectionDamageArea();
                    _wc.SendUINotification(UINotification.VALBENIX_ITEMS_SET_FACE_DATA, new List<object>()
                    {
                        damages + signs,
                        changed,
                        damageArea,
                        face,
                    });
                }
                _wc.SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_FACE_UPDATED, new List<object>()
                {
                    face.PopulateFaceData()
                });
                _wc.SendUINotification(UINotification.NOTIFY_IMAGE_INSPECTION_FACE_VALBENIX_ITEMS_ACTION_UPDATE, new List<object>()
                {
                    face.FaceID,
                    face.ValbenixItemsAction,
                    face.GetValbenixItemsActionToolTip()
                });
            }
        }

        /// <summary>
        /// Sends the surface's damage area and the surface itself. A null surface sends nothing.
        /// </summary>
        protected void CheckThresholdAndNotifyImageInspection(ExteriorSurface surface)
        {
            if (surface != null)
            {
                double damageArea = surface.GetInspectionDamageArea();
                _wc.SendUINotification(UINotification.VALBENIX_ITEMS_SET_ELEVATION_DATA, new List<object>()
                {
                    damageArea,
                    surface,
                });
            }
        }

        /// <summary>
        /// False when the controller has no view; otherwise the view's photo-realism flag.
        /// </summary>
        public static bool UseNewTexturesUI(IWorkspaceController wc)
        {
            return wc.GetView()?.IsPhotoRealismEnabled ?? false;
        }

        /// <summary>
        /// Collects the current level's hit-test candidates for InspectionTransform: roof frame
        /// groups, exterior surfaces, material shapes, wall openings, and the sectors
        /// GetSectorsAllowMarkReplace returns. The return value is always true.
        /// </summary>
        public bool GetObjectsForInspectionTransform(
            out IEnumerable<RoofWireFrameGroup> rwfgs,
            out IEnumerable<ExteriorSurface> extSurfs,
            out IEnumerable<MaterialShape> matShapes,
            out IEnumerable<Sector> sectors,
            out IEnumerable<WallOpening> openings)
        {
            Level curLevel = _wc.GetCurrentLevel();
            rwfgs = curLevel.GetRoofWireFrameGroups();
            extSurfs = curLevel.GetExteriorSurfaces();
            matShapes = curLevel.ChildrenOfExactType<MaterialShape>();
            openings = curLevel.GetAllWallOpenings();
            sectors = curLevel.GetSectorsAllowMarkReplace();
            return true;
        }

        /// <summary>
        /// Convenience overload that tests the click against every candidate of the current level.
        /// clickPt is rewritten exactly as in the full overload.
        /// </summary>
        public Dimensioned InspectionTransform(ref PointD clickPt)
        {
            GetObjectsForInspectionTransform(out IEnumerable<RoofWireFrameGroup> rwfgs, 
                out IEnumerable<ExteriorSurface> extSurfs, out  IEnumerable<MaterialShape>matShapes, 
                out IEnumerable<Sector> sectors, out IEnumerable<WallOpening> openings);
            return InspectionTransform(ref clickPt, rwfgs, extSurfs, matShapes, sectors, openings);
        }

        /// <summary>
        /// Maps an inspection-image click onto the model and returns null, leaving clickPt
        /// unchanged, unless the view is in image-inspection mode. For each candidate the level
        /// transforms the click onto the candidate's plane. Among transformed points inside the
        /// candidate's polygon, the smallest distance wins. Roof faces are tested whenever groups
        /// are supplied. Surfaces and material shapes are tested only when the level's inspection
        /// mode is not None, sectors only with a non-empty PIElementType, and openings last.
        /// </summary>
        public Dimensioned InspectionTransform(ref PointD clickPt, IEnumerable<RoofWireFrameGroup> rwfgs,
                                               IEnumerable<ExteriorSurface> extSurfs, IEnumerable<MaterialShape> matShapes,
                                               IEnumerable<Sector> sectors, IEnumerable<WallOpening> openings)
        {
            bool needTransform = _wc.GetView().IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE);
            if (!needTransform)
            {
                return null;
            }

            Level curLevel = _wc.GetCurrentLevel();


            InspectionMode imode = curLevel.ImgInspMode;
            // Starting at infinity means any finite distance from the first successful transform
            // can win.
            var bestT = double.PositiveInfinity;
            var bestP = PointD.Origin;
            // Last transformed point of any candidate that passed the distance check, even when
            // the click lay outside that candidate's polygon. It becomes the returned point when
            // no candidate was hit.
            var otherP = PointD.Origin;
            Dimensioned bestF = null;

            // Shared hit test for polygon owners. For a sloped plane, both the polygon and the
            // transformed point are moved into XY with the same flop matrix, so the 2D inside test
            // compares like with like. A winner that is not Dimensioned still updates bestT and
            // bestP but leaves bestF null.
            void TestPointInPoly(IHasPolygon polyObj, PointD clickedPt)
            {
                Polygon exteriorPoly = polyObj.GetPolygon();
                var pe = exteriorPoly.CalcPlaneEquation(false);
                if (curLevel.TryTransformInspectionToModelPoint(clickedPt, pe,
                    out PointD clickIP, out var dist) && dist.LE(bestT))
                {
                    otherP = clickIP;
                    PointD relPt;
                    // a 2D based polygon doesn't have a plane equation
                    if (pe.IsFlat)
                    {
                        relPt = clickIP;
                    }
                    else
                    {
                        // A flat plane skips this step, and the transformed point is tested
                        // against the polygon as it is.
                        Mat4 toXYMat = exteriorPoly.GetFlopXYMatrix();
                        exteriorPoly.Transform(toXYMat); // a cs facet we want to work with
                        relPt = toXYMat.Transform(clickIP);
                    }
                    if (exteriorPoly.IsPtInside(relPt))
                    {
                        bestT = dist;
                        bestP = clickIP;
                        bestF = polyObj as Dimensioned;
                    }
                }
            }

            //// Find a RoofWireFace in a RWFG that is in the model space click point
            if (rwfgs != null)
            {
                foreach (RoofWireFrameGroup rwfg in rwfgs)
                {
                    // Roof faces use their stored plane equation and 2D polygon directly, with no
                    // flop into XY.
                    foreach (RoofWireFace amin in
                        ((RoofWireFrame)rwfg.RWF2).GetFaces())
                    {
                        if (curLevel.TryTransformInspectionToModelPoint(clickPt, amin.FacePlaneEq,
                            out PointD clickIP, out var dist) && dist < bestT)
                        {
                            otherP = clickIP;
                            if (amin.Polygon2D.IsPtInside(clickIP))
                            {
                                bestT = dist;
                                bestP = clickIP;
                                bestF = amin;
                            }
                        }
                    }
                }
            }
            // only need to test exterior surfaces and material shapes for some image modes
            if (imode != InspectionMode.None)
            {
                // Are we on the exterior surface?
                if (extSurfs != null)
                {
                    foreach (ExteriorSurface surface in extSurfs)
                    {
                        TestPointInPoly(surface, clickPt);
                    }
                }

                // Are we on a material shape?
                if (matShapes != null)
                {
                    foreach (MaterialShape mat in matShapes)
                    {
                        TestPointInPoly(mat, clickPt);
                    }
                }
            }

            if (sectors != null)
            {
                foreach (Sector sector in sectors)
                {
                    // Sectors without a PIElementType are never candidates.
                    if (!string.IsNullOrEmpty(sector.PIElementType))
                    {
                        TestPointInPoly(sector, clickPt);
                    }
                }
            }

            if (openings != null)
            {
                // Are we on or near a wall?
                foreach (WallOpening wo in openings)
                {
                    TestPointInPoly(wo, clickPt);
                }
            }

            // finally set the point returned to the best we can find, even if it is not on a face
            clickPt = !bestP.IsZero() ? bestP : otherP;
            return bestF;
        }

        /// <summary>
        /// Calculate MouseProjection data.  The hard work is done in
        /// MouseProjection.CalcProj, it just has to be given a point.
        /// </summary>
        public void DeriveProjectionData(out MouseProjection mouseProj, IWorkspaceController wc,
                                  UIInfo info, PointD intersectionPoint,
                                  Base edHandleObjPtr = null)
        {
            // The result always starts as a fresh projection, so nothing carries over from an
            // earlier call.
            mouseProj = new MouseProjection();

            // Without UI info, a temporary one is built by projecting intersectionPoint to the
            // screen. Its return value is not checked, so with no engine an empty UIInfo is passed
            // on.
            if (info == null)
            {
                // Fake it.
                UIInfo info2;
                CreateTempUiInfoFromStartPoint(wc, intersectionPoint, out info2);
                // If DeriveProjectionData knows about the projection plane in which the object was
                //	created, it should use it, rather than "detecting" what the orientation
                //	of a newly selected object is in "MouseProjection.CalcProj".
                //	Same argument holds for derivation of measurements and proPt snaps.
                info = info2;
            }

            // The checks run in order RefLine, Wall, IShapeType, IHasPolygon, and the first match
            // returns. An object that is both a shape and a polygon owner takes its plane from
            // IShapeType.Poly. A wall projects onto a line along its normal and turns DisplayFlag
            // on; the other cases project onto a plane through intersectionPoint.
            var objPtrValid = edHandleObjPtr != null;
            if (objPtrValid && edHandleObjPtr.IsA(TypeID.RefLine))
            {
                ((RefLine)edHandleObjPtr).GetContainerPlaneEq(out PlaneEq upe);
                mouseProj.LoadProjectionPlane(wc, info, upe, intersectionPoint);
                return;
            }
            if (objPtrValid && edHandleObjPtr.IsA(TypeID.Wall))
            {
                Wall pWall = (Wall)edHandleObjPtr;
                mouseProj.LoadProjectionLine(wc, info, intersectionPoint, pWall.GetNormal());
                mouseProj.DisplayFlag = true;
                return;
            }
            if (objPtrValid && edHandleObjPtr is IShapeType shape)
            {
                PlaneEq upe = shape.Poly.CalcPlaneEquation();
                mouseProj.LoadProjectionPlane(wc, info, upe, intersectionPoint);
                return;
            }
            if (objPtrValid && edHandleObjPtr is IHasPolygon polyObj)
            {
                PlaneEq upe = polyObj.GetPolygon().CalcPlaneEquation();
                mouseProj.LoadProjectionPlane(wc, info, upe, intersectionPoint);
                return;
            }
            {
                // Fallback for a null object or one that matched none of the checks above.
                mouseProj.LoadProjectionPlaneXY(wc, info, intersectionPoint);
                return;
            }
        }

        //---------------------------------------------------
        protected void DrawCrossHair(UIInfo info, RenderEngine engine)
        {
            // Draws red lines through the unsnapped cursor that span the pad rectangle, whose
            // corners are unprojected into model space.
            var cursorPos = info.GetCursorPos(PT_USE_TYPE.PT_NON_SNAPPING);

            var rect = _wc.PadRect;
            var topLeft = rect.GetTopLeft();
            var botRight = rect.GetBottomRight();
            // Only the bottom-right corner has its Y negated before unprojecting; the top-left
            // corner is used as it is.
            botRight = new PointD(botRight.X, -botRight.Y, botRight.Z);

            var plnTopLeft = engine.UnProject(topLeft);
            var plnbotRight = engine.UnProject(botRight);

            // The vertT points share the cursor's Y and so form the horizontal line; the horzT
            // points share its X and form the vertical one.
            var vertT1 = new PointD(plnTopLeft.X, cursorPos.Y, 0);
            var vertT2 = new PointD(plnbotRight.X, cursorPos.Y, 0);

    		var horzT1 = new PointD(cursorPos.X, plnTopLeft.Y, 0);
    		var horzT2 = new PointD(cursorPos.X, plnbotRight.Y, 0);

            // Pen color, width and style are saved and restored for the caller. The Z order is
            // left at 9 after the call.
            double oldWidth = engine.GetLineWidth();
            var oldcolor = engine.GetPenColor();
            var oldStyle = engine.GetLineStyle();

            engine.SetPenColor(SysCore.STDCOLOR_RED);
            engine.SetLineWidth(1.0);
            engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            engine.SetZOrder(9);
            engine.Line(vertT1, vertT2);
            engine.Line(horzT1, horzT2);

            engine.SetPenColor(oldcolor);
            engine.SetLineWidth(oldWidth);
            engine.SetLineStyle(oldStyle);
        }

        /// <summary>
        /// Outlines the rectangle between _downPoint and current, whichever way the drag went.
        /// Anchor (10,40) with current (30,20) gives x1=10, x2=30, y1=20, y2=40, so the rectangle
        /// is Rect(10, 40, 20, 20).
        /// </summary>
        protected void DrawRect(DisplayParams dp, PointD current)
        {
            double x1 = Math.Min(_downPoint.X, current.X);
            double y2 = Math.Max(_downPoint.Y, current.Y);

            double x2 = Math.Max(_downPoint.X, current.X);
            double y1 = Math.Min(_downPoint.Y, current.Y);

            Rect marquee = new Rect(x1, y2, x2 - x1, y2 - y1);
            Polygon poly = marquee.GetPolygon();

            // Crop ops get a solid white outline of width 2 at Z 10. Every other op gets a dashed
            // black outline of width 1 at Z 8.
            if (this is CropOp)
            {
                dp.engine.SetZOrder(10);//CROPRECTZ
                dp.engine.SetPenColor(SysCore.STDCOLOR_WHITE);
                dp.engine.SetLineWidth(2);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            }
            else
            {
                dp.engine.SetZOrder(8);//RUBBERBANDZ
                dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
                dp.engine.SetLineWidth(1);
                dp.engine.SetLineStyle(RenderLineStyle.RLS_DASH);
            }
            dp.engine.Polygon(poly, RenderFillType.RFT_OUTLINE);
        }

        //static
        /// <summary>
        /// basePt is the origin of the arrow.
        /// </summary>
        public static void DrawArrow(DisplayParams dp, PointD basePt, PointD orientation, int color, bool large = false)
        {
            var extra = large ? 16.0 * 254.0 : 4.0 * 254.0; // this is how much longer the arrow is than length
            // Small arrow: extra = 4*254 = 1016 and size = 0.75*254 = 190.5. The shaft runs from
            // basePt to basePt + orientation*1016, and the head's tip lies 1206.5 along
            // orientation, so the head's base meets the shaft's end. These lengths scale with
            // orientation's magnitude.
            var size = large ? 3.0 * 254.0 : 0.75 * 254.0;

            // The fill color is set too, so the filled head matches the shaft.
            dp.engine.SetPenColor(color);
            dp.engine.SetLineWidth(2);
            dp.engine.SetFillColor(color);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);

            // draw the arrow line
            PointD O = orientation * extra;
            PointD extraPt = basePt + O;
            dp.engine.Line(basePt, extraPt);

            // draw the arrowhead
            Polygon arr = new Polygon();
            O = (orientation * (extra + size));
            PointD arrowTipPt = basePt + O;
            CalcArrowHead(arr, arrowTipPt, orientation, size);

            // Draw the arrow head
            dp.engine.Polygon(arr, RenderFillType.RFT_FILL);
        }

        /// <summary>
        /// Appends a triangle to arrowHead without clearing it, so pass an empty polygon. The tip
        /// comes first. The base center lies size back along orientation, and the two corners lie
        /// size out from it along each 90-degree XY rotation. For orientation (1,0,0), tip (10,0)
        /// and size 2, the base center is (8,0) and the corners are (8,2) and (8,-2), in the order
        /// the rotations give.
        /// </summary>
        public static void CalcArrowHead(Polygon arrowHead, PointD arrowTipPt, PointD orientation, double size)
        {
            arrowHead.AddPoint(arrowTipPt);
            PointD O = orientation * size;
            PointD temp = arrowTipPt - O;

            O = orientation.RotateXYMinus90() * size;
            PointD tail1 = temp + O;
            arrowHead.AddPoint(tail1);
            O = orientation.RotateXY90() * size;
            PointD tail2 = temp + O;
            arrowHead.AddPoint(tail2);
        }

        protected Rect GetRect(PointD current)
        {
            return GetRect(_downPoint, current);
        }

        protected Rect GetRect(PointD initalPoint, PointD current)
        {
			// Spans include both ends, so a click with no movement still yields a 1 by 1
			// rectangle. From (5,10) to (2,14) gives Rect(2, 14, 4, 5). With _fixedWidth set, the
			// offset stays at initalPoint.X and the width is _initialWidth whatever the cursor's x
			// is.
			var usedWidth = _fixedWidth ? _initialWidth : Math.Abs(initalPoint.X - current.X) + 1;
			var usedXOffset = _fixedWidth ? initalPoint.X : Math.Min(initalPoint.X, current.X);

            return new Rect (usedXOffset, Math.Max(initalPoint.Y, current.Y), usedWidth,
                             Math.Abs(initalPoint.Y - current.Y) + 1);
        }

        /// <summary>
        /// Returns the same rectangle GetRect gives for the final point.
        /// </summary>
        protected Rect EndRect(PointD current)
        {
            return GetRect(current);
        }

        /// <summary>
        /// Both axes must reach their threshold. With the defaults, a move of 10 by 3 is not a drag
        /// and a move of 6 by 6 is.
        /// </summary>
        protected bool AreScreenPointsaDrag(PointD screenPt0, PointD screenPt1)
        {
            var dx = Math.Abs(screenPt1.X - screenPt0.X);
            var dy = Math.Abs(screenPt1.Y - screenPt0.Y);
            return ((dx >= _dragXMin) && (dy >= _dragYMin));
        }

        /// <summary>
        /// Applies the same per-axis thresholds to the world rectangle's projected screen size.
        /// </summary>
        protected bool IsLargeEnoughOnScreen(Rect sketchWorldRect)
        {
            var screenProjRect = Project(sketchWorldRect);
            return ((screenProjRect.Width >= _dragXMin) && (screenProjRect.Height >= _dragYMin));
        }

        /// <summary>
        /// Screen rectangle from the projected top-left and bottom-right corners. The width is the
        /// absolute x span and the height the absolute y span plus one: corners at (100,50) and
        /// (130,80) give width 30 and height 31.
        /// </summary>
        protected Rect Project(Rect worldRect)
        {
            var tl = worldRect.GetTopLeft();
            var br = worldRect.GetBottomRight();
            var ptl = _wc.Engine.Project(tl);
            var pbr = _wc.Engine.Project(br);
            return new Rect(ptl.X, ptl.Y,
                            Math.Abs(ptl.X - pbr.X), Math.Abs(ptl.Y - pbr.Y) + 1);
        }

        // This should actually return an "active" edit handle...
        public EditHandle GetEditHandleFromPoint(UIInfo info)
        {
            // Uses the unsnapped cursor, so the handle found is the one under the pointer, then
            // picks the nearest of the workspace's handles.
            UnProjectData pt = ConvertPoint(info, PT_USE_TYPE.PT_NON_SNAPPING);
            return IsPointInHotRect(pt, _wc.GetEditHandles());
        }

        /// <summary>
        /// Tests every handle and keeps the one whose IsPtInside distance is smallest. The first
        /// hit is always taken, so the starting bestDist of 0 never blocks it. Because the
        /// comparison is strict, ties keep the earlier handle. Returns null when no handle contains
        /// the point.
        /// </summary>
        protected EditHandle IsPointInHotRect(in UnProjectData pt, EHContainer handles)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            EditHandle pActiveHandle = null;
            double bestDist = 0d;

            for (int l = handles.Count, i = 0; i < l; i++)
            {
                EditHandle pHandle = handles[i];
                // see if we are inside of an edit Handle.
                if (pHandle.IsPtInside(dp, pt, out _, out var dist))
                {
                    if (pActiveHandle == null || dist < bestDist)
                    {
                        pActiveHandle = pHandle;
                        bestDist = dist;
                    }
                }
            }

            return pActiveHandle;
        }

        /// <summary>
        /// Every handle is cleared first, so at most one ends up active. Passing null leaves all
        /// handles inactive and does not change the cursor.
        /// </summary>
        protected void ActivateEditHandle(EditHandle pActiveHandle, EHContainer handles)
        {
            //Remove all highlights from edit handles
            for (int l = handles.Count, i = 0; i < l; i++)
                handles[i].IsActive = false;

            // Do we have a new active edit handle?
            if (pActiveHandle != null)
            {
                pActiveHandle.IsActive = true;
                _wc.SendUINotification(UINotification.SET_CURSOR, (int)Sketch.Data.Res.RC.SketchCursors.HAND);
            }
        }

        // For certain special cases, we have info in the op (typically during
        // a measurement edit) that might be valuable to send to the tipBox.
        // The tipBox has methods that the frameWin can send to it to trigger
        // regeneration of the displayed tip.  The EditOps all just need to know
        // when to send this event.
        protected void UpdateTipInfo()
        {
            _wc.SendUINotification(UINotification.UPDATE_TIP_BOX);
        }

        /// <summary>
        /// BaseFinish consults this: when it returns false and the items tab is selected,
        /// selections are saved and put back around the scripter reset.
        /// </summary>
        public virtual bool IsImmutableOp()
        {
            return false;
        }

        //---------------------------------------------------------------------
        //virtual
        public virtual EDIT_OP_RET SetPointer(UIInfo info)
        {
            // Hide pointer in readonly mode (438875)
            if (IsWorkspaceReadOnly || _cursorID == (int)Sketch.Data.Res.RC.SketchCursors.CURRENT)
            {
                // Read-only workspaces, and a cursor id of CURRENT, skip all hit testing and send
                // no cursor.
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            // Default cursor is "arrow" type cursor used by most operators.
            //  default cursor is actually set in stopIt depending on the view type.
            //	Look at the current mouse position to see if there's anything interesting 
            //	  going on...

            View view = _wc.GetView();

            DisplayParams dp = new DisplayParams(0, view, _wc.Engine);

            PointD mousePosModel = info.PosWorldNoSnap;

            var valErr = GetCurrentValidationErrorType();
            // A validation error picks a forbidding cursor only in plan view with wire display on
            // and kFOF_Engine off in dp's flags. Otherwise the hover logic below runs even while
            // an error exists.
            if (valErr != ValidationErrorType.NO_OUTLINE_ERROR &&
                view.IsDisplayFlagOn(ViewDisplayFlags.WIRE) &&
                view.Type == View.ViewType.Plan &&
                SktMath.IsFlagOff(dp.dispFlags, (uint)DisplayFlags.kFOF_Engine))
            {
                // Error types not listed here keep the previous cursor id, which is still sent at
                // the end.
                switch (valErr)
                {
                    case ValidationErrorType.BAD_POLYGON:
                    case ValidationErrorType.SELF_INTERSECT:
                    case ValidationErrorType.TOO_FEW_PTS:
                    case ValidationErrorType.DANGLING_LINE:
                        _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.NO_INTERSECTION;
                        break;
                    case ValidationErrorType.OUTSIDE_BUILDING:
                    case ValidationErrorType.JOIN_IN_CORNER:
                    case ValidationErrorType.OUTSIDE_BUILDING_EXTERIOR:
                    case ValidationErrorType.INTERSECTS_FOUNDATION:
                    case ValidationErrorType.ADJACENT_HIDDEN_LINES:
                    case ValidationErrorType.ADJACENT_MIXED_LINES:
                        _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.NO_OVERLAPPING;
                        break;
                    case ValidationErrorType.BAD_WALL:
                    case ValidationErrorType.AXIS_LINE_NO_MATCH:
                        _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.NO;
                        break;
                    case ValidationErrorType.INVALID_VALLEY:
                        _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.NO;
                        break;
                }
            }
            else if (dp.view != null)
            {
                // The op's own handle is tested first. Next, the nearest workspace handle under
                // the pointer is activated. Only when there is none are snap lines, and then the
                // level's roof wire frames, tested.
                if (IsMouseOnEditHandle(info, PT_USE_TYPE.PT_NON_SNAPPING))
                {
                    _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.HAND;
                }
                else
                {
                    UnProjectData proj = ConvertPoint(info, PT_USE_TYPE.PT_NON_SNAPPING);
                    EHContainer cont = _wc.GetEditHandles();
                    EditHandle activeEH = IsPointInHotRect(proj, cont);
                    ActivateEditHandle(activeEH, cont);

                    // With an active handle the method returns before SET_CURSOR is sent, because
                    // ActivateEditHandle has already chosen the hand cursor. When nothing is hit,
                    // the previous _cursorID is sent again.
                    if (activeEH == null)
                    {
                        // check for mouse over snapLine
                        SktID viewLevelID = view.LevelID;
                        Document doc = _wc.GetDoc();
                        Level pLevel = doc.GetByID<Level>(viewLevelID);
                        if (pLevel != null)
                        {
                            bool over = false;
                            foreach (SnapLine line in doc.GetSnapLines())
                            {
                                // This isn't fast, but I think it works.  Basically
                                // sees if the cursor is within snap distance
                                // (without compared for z coord since our current
                                // rep for snap points is 0)  Changing the plan
                                // select to take a point arg would be better...
                                // PlanSelect first computes the displayed extents
                                // of the prim, and SnapDis to make sure the mouse
                                // is with the area of the object, and then goes
                                // through the various select routines till
                                // something says ok.

                                if (line.PlanSelect(dp, mousePosModel, null) != 0L)
                                {
                                    _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.HAND;
                                    over = true;
                                    break;
                                }
                            }

                            if (!over)
                            {
                                // A plan-select hit on a roof frame gives the hand cursor in any
                                // op. Point or line hits give it only in MoveSkyNetOp and
                                // SelectOp. In other ops a point hit falls through to the line
                                // test and then to the next frame.
                                foreach (RoofWireFrame rwf in pLevel.ChildrenOfType<RoofWireFrame>())
                                {
                                    if (rwf.PlanSelect(dp, mousePosModel, null) != 0L)
                                    {
                                        _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.HAND;
                                        break;
                                    }

                                    if (rwf.PointSelect(dp, mousePosModel).IsValid())
                                    {
                                        if (this is MoveSkyNetOp || this is SelectOp)
                                        {
                                            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.HAND;
                                            break;
                                        }
                                    }

                                    if (rwf.LineSelect(dp, mousePosModel).IsValid())
                                    {
                                        if (this is MoveSkyNetOp || this is SelectOp)
                                        {
                                            _cursorID = (int)Sketch.Data.Res.RC.SketchCursors.HAND;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // This just tells the UI that an edit Handle has been hit and that it shouldn't try to beep.
                        return EDIT_OP_RET.OPR_SUCCESS;
                    }
                }

            } // end if do something based on cursor position.

            // Now set the cursor.
            _wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);

            return EDIT_OP_RET.OPR_SUCCESS;
        }// SetPointer

        /// <summary>
        /// Ops that do not override this report OPR_NOT_HANDLED for every timer id.
        /// </summary>
        public virtual EDIT_OP_RET Timer(ushort timerID)
        {
            // by default we don't handle it.
            return EDIT_OP_RET.OPR_NOT_HANDLED;
        }

        /// <summary>
        /// Entry point for real clicks. Holding shift turns off snapping for this event, and the
        /// shift state is kept in _shiftKeyDown for IsOrthoConstrain.
        /// </summary>
        public EDIT_OP_RET LButtonDown(UIInfo info)
        {
            _shiftKeyDown = _wc.IsShiftMode;
            return LButtonDown(info, _shiftKeyDown ? PT_USE_TYPE.PT_NON_SNAPPING : PT_USE_TYPE.PT_NORMAL);
        }
        public EDIT_OP_RET LButtonUp(UIInfo info)
        {
            _shiftKeyDown = _wc.IsShiftMode;
            return LButtonUp(info, _shiftKeyDown ? PT_USE_TYPE.PT_NON_SNAPPING : PT_USE_TYPE.PT_NORMAL);
        }
        public EDIT_OP_RET MouseMove(UIInfo info)
        {
            _shiftKeyDown = _wc.IsShiftMode;
            return MouseMove(info, _shiftKeyDown ? PT_USE_TYPE.PT_NON_SNAPPING : PT_USE_TYPE.PT_NORMAL);
        }

        /// <summary>
        /// SetPointer uses this to choose a forbidding cursor; ops may override it to report their
        /// own error.
        /// </summary>
        public virtual ValidationErrorType GetCurrentValidationErrorType()
        {
            return _wc.GetDoc().CurrentValidationErrorType;
        }

        //---------------------------
        public virtual EDIT_OP_RET Paint(UIInfo info)
        { // typically your op need not redefine this method.
          // display measurements after "DisplayDrag" looks bad, IMO
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            // During a drag the dragged prim is drawn with shadow flags, and handles are drawn
            // only when the prim is in measurement mode. Without a drag, handles are drawn.
            // Measurements follow with the flags reset, then the camera projection overlay.
            if (IsDragStarted())
            {
                dp.dispFlags = (uint)DisplayFlags.kFOF_DrawShadow;
                DisplayDrag(dp);
                if (_prim != null && _prim.IsMsrMode)
                {
                    DisplayEditHandles(dp);
                }
            }
            else
            {
                DisplayEditHandles(dp);
            }

            dp.dispFlags = (uint)DisplayFlags.kFOF_NONE;
            DisplayMeasurements(dp);

            MouseProjectionTypeCameraDisplay(dp); // small screen size only
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// A second call returns null until another op is queued.
        /// </summary>
        public virtual EditOp GetNextOp()
        {
            EditOp retVal = _nextEditOp;
            _nextEditOp = null;
            return retVal;
        }

        //-----------------------------------------------------
        /// <summary>
        /// Draw the "dragged" object
        /// Usually this will just be the _prim _edHandle vars if not null
        /// </summary>
        public virtual void DisplayDrag(DisplayParams dp)
        {
            // Nothing is drawn until EOF_DRAG_STARTED is set, even when _prim exists.
            if (IsDragStarted() && _prim != null)
            {
                _prim.DisplayDrag(dp);
            }
        }

        /// <summary>
        /// The op's list is drawn first, then the prim's at Z order 9; either may be absent.
        /// </summary>
        public virtual void DisplayMeasurements(DisplayParams dp)
        {
            if (_measurements != null)
            {
                _measurements.Display(dp);
            }

            if (_prim != null)
            {
                dp.engine.SetZOrder(9);
                _prim.DisplayMeasurements(dp);
                
            }
        }

        /// <summary>
        /// Relies on _measurements being non-null, which InitMembers provides. The prim's list is
        /// cleared as well when a prim exists.
        /// </summary>
        public void ClearMeasurements()
        {
            _measurements.Clear();

            if (_prim != null)
            {
                _prim.ClearMeasurements();
            }
        }

        /// <summary>
        /// Delegates to the prim; without a prim nothing happens.
        /// </summary>
        public void UpdateMeasurements()
        {
            if (_prim != null)
            {
                _prim.UpdateMeasurements();
            }
        }

        // Returns true if finished...
        public virtual EDIT_OP_RET UpdateMeasurement(
            double newValue,
            LockOptions lockOption,
            bool trial)
        {
            // Applies a typed value to _editedMsr: the lock option is set, then the prim updates
            // the geometry. A successful trial returns at once, keeping _editedMsr so the real
            // commit can follow the preview. A committed success refreshes handles and, when
            // selections verify, trims them to the first one. A failed update clears selections.
            // _editedMsr is nulled after a commit, and the result becomes OPR_DONE once no edit
            // handles remain.
            EDIT_OP_RET rv = EDIT_OP_RET.OPR_SUCCESS;

            if (_prim != null && _editedMsr != null)
            {
                // The second argument is the inverse of the 3D flag, matching how
                // SelectMeasurement reads the lock state.
                _editedMsr.SetLockState(lockOption, !_editedMsrIs3D);

                // Ask prim to update itself.  If true, update edit handles.

                if (_prim.UpdateMeasurement(_wc.GetView(), _editedMsr,
                                     newValue, _editedMsrIs3D, trial) )
                {
                    if (trial)
                        return rv;
                    if (UpdateEditHandles() == 0)
                        rv = EDIT_OP_RET.OPR_DONE;

                    // There could be instances where we want to avoid reselecting the objects
                    if (_wc.VerifySelections())
                    {
                        var selections = _wc.GetSelections();
                        if (selections.Any())
                        {
                            // Clearing and re-adding the first selection's object leaves only that
                            // one selected.
                            var sel = selections.First().SktObject;
            
                            _wc.ClearSelections();
                            _wc.AddSelection(sel);
                        }
                    }
                }
                else
                {
                    _wc.ClearSelections();
                }

                _wc.SendUINotification(UINotification.PAINT);
            }

            _editedMsr = null;

            return (_wc.GetEditHandles().Count == 0) ? EDIT_OP_RET.OPR_DONE : rv;
        }

        /// <summary>
        /// Scans every measurement for the upper and lower two-surface ids and sends both values,
        /// 0.0 for any id that is absent. If an id appears twice, the later value wins. A null list
        /// sends nothing.
        /// </summary>
        public void SendTwoSurfaceMsrsNotification(Measurements msrs)
        {
            if (msrs != null)
            {
                double upperRoof = 0.0, lowerRoof = 0.0;
                for (int i = 0; i < msrs.Count; i++)
                {
                    Measurement msr = msrs[i];

                    if (msr.GetID() == (uint)MSR_TYPE.TWO_SRF_UPPER)
                        upperRoof = msr.GetValue(false);
                    if (msr.GetID() == (uint)MSR_TYPE.TWO_SRF_LOWER)
                        lowerRoof = msr.GetValue(false);
                }

                List<object> input = new List<object>();
                input.Add(upperRoof);
                input.Add(lowerRoof);
                _wc.SendUINotification(UINotification.SEND_TWO_SURFACE_MEASUREMENT_VALUE, input);
            }
        }

        /// <summary>
        /// Read-only workspaces draw nothing. The op's own handle is highlighted, or else the
        /// workspace's active one. With a renderer present only that highlight is drawn. Otherwise
        /// every handle is drawn, and each is told whether several objects are selected.
        /// </summary>
        public virtual void DisplayEditHandles(DisplayParams dp)
        {
            if (IsWorkspaceReadOnly)
            {
                return;
            }

            if (_edHandle != null)
            {
                _edHandle.Highlight(dp);
            }
            else
            {
                EditHandle eh = _wc.GetActiveEditHandle();
                if (eh != null)
                {
                    eh.Highlight(dp);
                }
            }

            // Don't draw edit handles in UZBL.
            if (dp.renderer != null)
            {
                return;
            }

            EHContainer cont = _wc.GetEditHandles();
            bool multiple = _wc.GetSelections().Multiple();
            int l = cont.Count;
            for (int i = 0; i < l; i++)
            {
                cont[i].Display(dp, multiple);
            }
        }

        /// <summary>
        /// Keeps handles whose object is still in the document; each tries to regenerate its hot
        /// spot and otherwise falls back to Update. A handle whose object is gone is removed from
        /// the renderer and from the container. Returns OPR_DONE only when the removed handle was
        /// _edHandle.
        /// </summary>
        public EDIT_OP_RET UpdateEditHandles()
        {
            EDIT_OP_RET finish = EDIT_OP_RET.OPR_SUCCESS;
            EHContainer cont = _wc.GetEditHandles();

            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            for (int i = 0; i < cont.Count; i++)
            {
                EditHandle pHandle = cont[i];

                // If the object is no longer in the database, nuke this editHandle...
                if (_wc.SktDoc.GetByID<Base>(pHandle.GetObjID()) != null)
                {
                    // First try to regenerate the hotspot, if that fails just draw edit handle...
                    if (!pHandle.RegenerateHotSpot())
                        pHandle.Update(dp);
                }
                else
                {
                    dp.renderer?.RemoveEditHandle(pHandle);

                    if (pHandle == _edHandle)
                    {
                        _edHandle = null;
                        finish = EDIT_OP_RET.OPR_DONE;
                    }
                    cont.RemoveAt(i);
                    // With handles [A,B,C] and A removed, B moves to index 0; the decrement
                    // followed by the loop's increment revisits index 0, so B is not skipped.
                    i--;
                }
            }

            return finish;
        }

        /// <summary>
        /// The op's own and highlighted handles are dropped before the workspace clears its list,
        /// so neither is left pointing at a discarded handle.
        /// </summary>
        public void DeleteEditHandles()
        {
            _edHandle = null;
            _highlightHandle = null;
            _wc.ClearEditHandles();
        }

        /// <summary>
        /// Keeps only the given handle in the workspace. When the engine is an IRenderSketch, the
        /// renderer's handle list is rebuilt to match.
        /// </summary>
        public void DeleteEditHandlesExcept(EditHandle edHandle)
        {
            _wc.GetEditHandles().DeleteAllExcept(edHandle);
            var eh = _wc.Engine as IRenderSketch;
            if (eh != null)
            {
                eh.ClearEditHandles();
                eh.AddEditHandle(edHandle);
            }
        }

        /// <summary>
        /// Filters the workspace handles by ids, then copies whatever remains into the renderer
        /// when the engine is an IRenderSketch.
        /// </summary>
        public void DeleteEditHandlesExcept(SktIDs ids)
        {
            _wc.GetEditHandles().DeleteAllExcept(ids);
            var eh = _wc.Engine as IRenderSketch;
            if (eh != null)
            {
                eh.ClearEditHandles();
                foreach (var handle in _wc.GetEditHandles().GetEditHandles())
                {
                    eh.AddEditHandle(handle);
                }
            }
        }

        /// <summary>
        /// Requests a repaint when the op becomes current.
        /// </summary>
        public virtual void Activate()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public virtual void BaseFinish()
        {
            // The values { false, 0 } stop the scope status timer; DisplayScopeStatusTip starts it
            // with { true, time }. The derived Finish runs after the keyboard state is reset. The
            // selection list is copied before the scripter reset and put back after it.
            _wc.SendUINotification(UINotification.SCOPE_STATUS_TIMER, new List<object>() { false, 0 });
            _wc.SendUINotification(UINotification.INVALIDATE);
            KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
            Finish();

            // Maintain selections when leaving certain Valbenix Items ops if the tab is selected - 436332
            if (_wc.IsValbenixItemsTabSelected)
            {
                if (!IsImmutableOp())
                {
                    List<Selection> selections = _wc.GetSelections().ToList();
                    _wc.SendUINotification(UINotification.VALBENIX_ITEMS_RESET_SCRIPTER);
                    _wc.SetSelections(new Selections(selections));
                }
            }
        }
        /// <summary>
        /// Does nothing by default. The Tab key calls it before ending any op other than HandOp.
        /// </summary>
        public virtual void Abort()
        {
        }
        public virtual void MakeCurrent(bool current) { }
        public virtual void CameraUpdated(View view) { }
        public virtual void AdvanceToolTipIndex() { }
        // The tip box's tips: the document's, unless the op has its own (CropOp).
        public virtual List<string> GetTipInfo(out int currentIndex) { return _wc.SktDoc.GetTipInfo(out currentIndex); }
        // A right click is ignored unless the op handles it (CustomShapeOp).
        public virtual EDIT_OP_RET RButtonDown(UIInfo info) { return EDIT_OP_RET.OPR_SUCCESS; }

        /// <summary>
        /// Converts a window point by usage. PT_LITERAL drops Z without unprojecting. PT_NORMAL
        /// unprojects snapping to the grid size when grid snap is on, and uses 0.0 otherwise.
        /// PT_NON_SNAPPING unprojects plainly. Any other value yields the origin.
        /// </summary>
        protected void ConvertPoint2D(PointD pt, PT_USE_TYPE usePtAs, out PointD skPt)
        {
            if (usePtAs == PT_USE_TYPE.PT_LITERAL)
                skPt = pt.NoZ();

            else if (usePtAs == PT_USE_TYPE.PT_NORMAL)
            {
                double snapLineDist = 0.0;
                DocumentPreferences docPref = _wc.GetDoc().DocPrefs;
                if (docPref.SnapGrid)
                {
                    snapLineDist = docPref.SnapGridSize;
                }
                skPt = _wc.Engine.UnProject(pt, snapLineDist);
            }
            else if (usePtAs == PT_USE_TYPE.PT_NON_SNAPPING)
            {
                skPt = _wc.Engine.UnProject(pt);
            }
            else
                skPt = PointD.Origin;
        }

        /// <summary>
        /// Builds the model-space segment under a window point. A 2D engine gives one unprojected
        /// point, and the segment runs between Z = 3.81e6 and Z = -3.81e6 through it. Other engines
        /// unproject at depth arguments 0.0 and 1.0.
        /// </summary>
        protected LineSeg GetViewRayInModel(PointD viewPos)
        {
            PointD backPt, frontPt;
            if (_wc.Engine is RenderBase2d)
            {
                PointD projPt = _wc.Engine.UnProject(viewPos);
                frontPt = projPt.SetZ(3.81e6);
                backPt = projPt.SetZ(-3.81e6);
            }
            else
            {
                frontPt = _wc.Engine.UnProject(viewPos, 0.0);
                backPt = _wc.Engine.UnProject(viewPos, 1.0);
            }

            return new LineSeg(frontPt, backPt);
        }

        protected UnProjectData ConvertPoint(UIInfo info, PT_USE_TYPE usePtAs)
        {
            return ConvertPoint(_wc, info, usePtAs);
        }

        /// <summary>
        /// Camera views return a ray, flagged true, built from the raw window position, and ignore
        /// usePtAs. Every other view type returns the cursor position for that usage, flagged
        /// false.
        /// </summary>
        public static UnProjectData ConvertPoint(IWorkspaceController wc, UIInfo info, PT_USE_TYPE usePtAs)
        {
            View.ViewType vt = wc.GetView().Type;
            switch (vt)
            {
                case View.ViewType.Camera:
                PointD frontPt = wc.Engine.UnProject(info.PosWin, 0.0);
                PointD backPt = wc.Engine.UnProject(info.PosWin, 1.0);
                return new UnProjectData(true, PointD.Origin, frontPt, backPt);
            }

            return new UnProjectData(false, info.GetCursorPos(usePtAs));
        }

        /// <summary>
        /// Runs the workspace's select prim over the given types and reports the first candidate.
        /// pt comes from the CamSel intersection when the select prim is a CamSel, and otherwise
        /// from the converted cursor point. pt is set even when nothing was selected. With no
        /// controller or select prim, the result is false and the origin.
        /// </summary>
        protected bool Select(UIInfo info,
                   DisplayParams dp,
                   TypeIDs types,
                   out Base selectedObject,
                   out PointD pt)
        {
            selectedObject = null;
            if (_wc == null || _wc.SelectPrim == null)
            {
                pt = PointD.Origin;
                return false;
            }

            PT_USE_TYPE usePtAs =
                (dp.view.Type == View.ViewType.Camera) ?
                            PT_USE_TYPE.PT_NORMAL :
                            PT_USE_TYPE.PT_NORMAL;

            UnProjectData proj = ConvertPoint(_wc, info, usePtAs);

            if (_wc.SelectPrim.Select(dp, proj, types))
            {
                selectedObject = _wc.SelectPrim.GetFirstCandidate();
            }

            // return "ideal" pt for those select prims that can figure it out
            // (e.g., pick on a view renderer of a model kicks back the model pt)
            if (_wc.SelectPrim is CamSel camSel)
            {
                pt = camSel.GetFirstCandidateIntersectPt();
            }
            else
            {
                pt = proj.Pt;
            }

            return (selectedObject != null);
        }

        /// <summary>
        /// Delegates to the mouse projection, which may adjust info. Without one, info is left
        /// alone and OPR_SUCCESS is returned.
        /// </summary>
        public UiCore.EDIT_OP_RET AdjustUIInfo(UIInfo info)
        {
            if (_mouseProjection != null)
            {
                return _mouseProjection.AdjustUIInfo(_wc, info);
            }
            else
            {
                return UiCore.EDIT_OP_RET.OPR_SUCCESS; // did NOT do a planeSnap
            }
        }

        public void MouseProjectionTypeCameraDisplay(DisplayParams dp)
        {
            if (_mouseProjection != null)
            {
                 _mouseProjection.CameraDisplay(dp);
            }
        }

        /// <summary>
        /// Builds a UIInfo as if the cursor were at model point pt: both world positions equal pt,
        /// and the window position is its projection. Returns false, with an empty info, when the
        /// controller or engine is missing.
        /// </summary>
        public static bool CreateTempUiInfoFromStartPoint(IWorkspaceController wc, 
            PointD pt, out UIInfo info)
        {
            info = new UIInfo();
		    if (wc == null || wc.Engine == null)
                return false;

            var scrPt = wc.Engine.Project(pt);
		    info.PosWin = scrPt;
		    info.PosWorld = pt;
		    info.PosWorldNoSnap = pt;
            return true;
        }

        /// <summary>
        /// Refreshes the select prim before clearing the selections.
        /// </summary>
        public void CleanEditOpFromWorkspace()
        {
            _wc.RefreshSelectPrim();
            _wc.ClearSelections();
        }

        /// <summary>
        /// Returns true only when the hot spot regenerates. A failed regeneration clears selections
        /// and returns false. A missing handle returns false and leaves selections alone.
        /// </summary>
        public bool ReSelectCurrent()
        {   // If we have a currently selected edit handle, re-select if we can.
            if (_edHandle == null)
                return false;
    
	        if (_edHandle.RegenerateHotSpot())
		        return true;

	        CleanEditOpFromWorkspace();
	        return false;
        }

        /// <summary>
        /// Starts an inline measurement edit with the first editable linear measurement the prim
        /// finds near the cursor. A non-static, editable copy becomes _editedMsr. The workspace
        /// edit box opens at the screen projection of its bounding-cube center, with its current
        /// value and lock state. Any usage other than PT_LITERAL is forced to non-snapping, so grid
        /// snap cannot shift the pick.
        /// </summary>
        protected bool SelectMeasurement(UIInfo info, PT_USE_TYPE usePtAs)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            Measurements msrs = new Measurements();

            // We usually don't allow measurements to be on a snap grid unless we are
            // in non snap mode.
            if (usePtAs != PT_USE_TYPE.PT_LITERAL)
                usePtAs = PT_USE_TYPE.PT_NON_SNAPPING;

            //  Ideally, it would be nice for SelectMeasurements to return more than n object per bool, but this
            //  will have to do for now
            PointD pt = info.GetCursorPos(usePtAs);

            // Entries of is3Ds line up with msrs by index. A null list makes every picked
            // measurement count as 2D.
            List<bool> is3Ds;
            if (_prim != null && _prim.SelectMeasurements(dp, pt, msrs, out is3Ds))
            {
                int size = msrs.Count;
                for (int i = 0; i < size; i++)
                {
                    Measurement pMeasure = msrs[i];
                    // If the measurements aren't editable, don't let the user pick them.
                    if (pMeasure.IsEditable() && pMeasure.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR)
                    {
                        BoundingCube cube = pMeasure.GetBoundingCube(dp);
                        PointD cubeCenterPt = cube.CenterPoint;
                        var ptWin = _wc.Engine.Project(cubeCenterPt);

                        _editedMsr = (LinearMeasurement)pMeasure.CreateCopy();   // static measurements know the object that they are measuring.
                        _editedMsr.SetStatic(false);
                        _editedMsr.SetEditable(true);

                        // get original value of measurement
                        _editedMsrIs3D = is3Ds != null && is3Ds[i];
                        _wc.EditMeasurement(ptWin, _editedMsr.GetValue(_editedMsrIs3D), _editedMsr.GetLockState(!_editedMsrIs3D));
                        _isEditingMsr = true;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Short form: clears existing handles first and passes false for the multi, wall-move and
        /// vertex-move options.
        /// </summary>
        public virtual EDIT_OP_RET UpdateNewEditHandles(
            Wall wall, EditHandleMsrMode editMode, SktID vertID,
            PointD arrowDir)
        {
            return UpdateNewEditHandles(wall, editMode, vertID, true, false, false, false, arrowDir);
        }

        /// <summary>
        /// Asks the wall for measurement handle infos and adds them. With clearEHs the old handles
        /// go first and a repaint is requested; otherwise the new handles are appended without a
        /// repaint. A null wall does nothing and still returns OPR_SUCCESS.
        /// </summary>
        public virtual EDIT_OP_RET UpdateNewEditHandles(
            Wall wall, EditHandleMsrMode editMode, SktID vertID,
            bool clearEHs, bool multiMode, bool wallMove, bool vertexMove,
            PointD arrowDir)
        {
            if (wall == null)
                return EDIT_OP_RET.OPR_SUCCESS;

            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            EHInfos infos = new EHInfos();

            wall.GetMeasurementEditHandleInfos(dp, infos, editMode, vertID,
                                               multiMode, wallMove, vertexMove, arrowDir);
            if (clearEHs)
                _wc.ClearEditHandles();

            _wc.AddEditHandles(infos);

            if (clearEHs)
                _wc.SendUINotification(UINotification.PAINT);

            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Called in order to set the current msr via the msr UI.
        /// This function can only be called if IsValidCurrentEditMsr()
        /// returns true.
        /// </summary>
        public virtual void SetCurrentEditMsr(MSR_TYPE type)
        {
            // Finds the first prim measurement whose id equals type, highlights that side, and
            // edits that object directly rather than a copy. When nothing matches, nothing
            // changes.
            Measurements msrs = _prim.GetMeasurementsList();
            if (msrs != null)
            {
                for (int i = 0; i < msrs.Count; i++)
                {
                    Measurement pMsr = msrs[i];
                    if (pMsr.GetID() == (uint)type)
                    {
                        UpdateHighlightedMsrID(type);
                        SetEditMsr((LinearMeasurement)pMsr);
                        return;
                    }
                }
            }
        }

        // Helper fxn to put an edit handles over stick point
        protected void AddGhostEditHandle(Base obj, PointD pt)
        {
            // Adds one invisible ghost handle for obj, alongside the existing ones. The closure
            // captures pt, so the handle rederives to that fixed point with a zero rotation normal
            // every time. A null obj adds nothing.
            if (obj == null)
                return;

            // The rotation normal is contained in GhostEditHandleDerivePosition.
            var derivePosition = new EditHandleInfo.DerivePosition((rederiveInfo) =>
                {
                    rederiveInfo.RotationNormal = PointD.Origin;
                    rederiveInfo.Position = pt;
                    return true;
                });

            // The edit handle is invisible.
            EditHandleInfo stickPointEH = new EditHandleInfo(obj, SKT_EH_TYPE_ID.EH_INVIS_GHOST, 0, false, derivePosition);
            EHInfos stickPointInfos = new EHInfos();

            stickPointInfos.Add(stickPointEH);
            _wc.AddEditHandles(stickPointInfos);
        }

        /// <summary>
        /// Uses the op's measurements, or the prim's when the op has none, and sends only when
        /// exactly two are present. It sends their upper and lower two-surface values in that
        /// order, with 0.0 for a side not found. Any other count sends nothing.
        /// </summary>
        public void SendEditMsrNotification()
        {
            var msrs = _measurements;
            if (_measurements == null || _measurements.Count == 0)
                msrs = _prim.GetMeasurementsList();

            List<object> input = new List<object>();
            if (msrs.Count == 2)
            {
                double upperVal = 0.0, lowerVal = 0.0;
                for (int i = 0; i < msrs.Count; i++)
                {
                    var value = msrs[i].GetValue(false);
                    var msrType = (MSR_TYPE)msrs[i].GetID();

                    if (msrType == MSR_TYPE.TWO_SRF_UPPER)
                        upperVal = value;
                    else if (msrType == MSR_TYPE.TWO_SRF_LOWER)
                        lowerVal = value;
                }

                input.Add(upperVal);
                input.Add(lowerVal);
            }
            else
            {
                return;
            }

            _wc.SendUINotification(UINotification.EDIT_TWO_SURFACE_MEASUREMENT, input);
        }

        public void ToggleEditMsrSide()
        {
            // When the highlighted side is lower, upper is chosen. Any other value, including one
            // never set, selects lower.
            MSR_TYPE type = HighlightedMsrId == MSR_TYPE.TWO_SRF_LOWER ?
                            MSR_TYPE.TWO_SRF_UPPER : MSR_TYPE.TWO_SRF_LOWER;
            SetCurrentEditMsr(type);
        }

        /// <summary>
        /// Cancelling undoes the last workspace action and repaints.
        /// </summary>
        public virtual void CurrentEditOpCancelMeasurement()
        {
            _wc.Undo();
            _wc.SendUINotification(UINotification.INVALIDATE);
        }

        public virtual void CurrentEditOpConfirmMeasurement() { }

        /// <summary>
        /// Marks the measurement editable and edits that object in place; UpdateMeasurement later
        /// drops the reference.
        /// </summary>
        public virtual void SetEditMsr(LinearMeasurement msr)
        {
            msr.SetEditable(true);
            _editedMsr = msr;
        }
        public EditPrimitive GetPrim() => _prim;

        public MSR_TYPE HighlightedMsrId { get; set; }

        /// <summary>
        /// Keeps the op's and the prim's highlighted side in step, so _prim must be set.
        /// </summary>
        public virtual void UpdateHighlightedMsrID(MSR_TYPE side)
        {
            HighlightedMsrId = side;
            _prim.HighlightedMsrID = side;
        }

        /// <summary>
        /// Applies only while editing a measurement on a wall during a vertex, wall or
        /// multi-purpose move. The edit copies the orientation of the first prim linear measurement
        /// on the same wall id. Other prims, non-wall measurements, or no match leave the
        /// orientation as it is.
        /// </summary>
        public void UpdateEditMsrOrientationFromPrim()
        {
            if (_editedMsr != null)
            {
                // Update Measurement orientation if editing
                if (_prim is VertexMove || _prim is WallMovePrim || _prim is MultiPurposePrim)
                {
                    var wall = _editedMsr.GetObj() as Wall;
                    if (wall == null)
                        return;

                    var prim = _prim.GetMeasurementsList();
                    if (prim != null)
                    {
                        // Look for the measurement's prim counterpart to derive the most recent orientation
                        for (int i = 0; i < prim.Count; i++)
                        {
                            var primMsr = prim[i];
                            var primWall = primMsr.GetObj() as Wall;
                            if (primWall != null && primWall.ID == wall.ID && primMsr is LinearMeasurement)
                            {
                                _editedMsr.SetOrientation(((LinearMeasurement)primMsr).GetOrientation());
                                break;
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Shared button-down for handle-dragging ops. Without a handle, or when nothing is hit, it
        /// returns DONE|LEFTOVER. A click on an editable measurement starts a measurement edit.
        /// Otherwise a hit on _edHandle records where the drag starts. That hit is assumed for
        /// PT_LITERAL, which the arrow-key handler uses.
        /// </summary>
        protected EDIT_OP_RET CommonLButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (_edHandle == null)
                return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;

            // NEXTVER
            //  When dimension scoping is implemented make sure this function or others cooberating
            //  work well w/ scoping.

            // We usually don't allow edithandles to be dragged on a snap grid unless we are
            // in non snap mode.
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

            PointD pt = info.GetCursorPos(usePtAs);

            if (SelectMeasurement(info, usePtAs))
            {
                return EDIT_OP_RET.OPR_SUCCESS;
            }
            else
            {
                bool ehHit = usePtAs == PT_USE_TYPE.PT_LITERAL;
                if (!ehHit)
                {
                    // Outside camera views the handle test ignores snapping, so the pointer must
                    // really be on the handle; camera views keep the caller's usage.
                    PT_USE_TYPE opType = dp.view.Type == View.ViewType.Camera ? usePtAs : PT_USE_TYPE.PT_NON_SNAPPING;
                    ehHit = IsMouseOnEditHandle(info, opType);
                }
                if (ehHit)
                {
                    // Literal and non-snapping input start from the raw point. Snapping input
                    // starts from the hot spot, so the drag begins exactly at the handle.
                    if (usePtAs == PT_USE_TYPE.PT_LITERAL || usePtAs == PT_USE_TYPE.PT_NON_SNAPPING)
                        _ptStart = pt;
                    else
                        _ptStart = _edHandle.HotSpot;

                    _ptCurr = _ptStart;
                    return EDIT_OP_RET.OPR_SUCCESS;
                }
                else if (SelectMeasurement(info, usePtAs))
                {
                    return EDIT_OP_RET.OPR_SUCCESS;
                }
            }

            return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;
        }
        /// <summary>
        /// Acts only while the left button is down or for literal moves. The first such move starts
        /// the drag from _ptStart. Each move drags the prim to the cursor; DragTo may adjust the
        /// point by ref before it is stored in _ptCurr, and then a repaint is requested.
        /// </summary>
        protected EDIT_OP_RET CommonMouseMove(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (info.IsLButtonDown() || usePtAs == PT_USE_TYPE.PT_LITERAL)
            {
                PointD pt = info.GetCursorPos(usePtAs); // we don't want to snap here...

                if (!IsDragStarted())
                {
                    _prim.BeginDrag(_wc.GetView(), ref _ptStart);
                    SetDragStarted(true);
                }

                _prim.DragTo(_wc.GetView(), ref pt);
                _ptCurr = pt;
                _wc.SendUINotification(UINotification.PAINT);
            }
            return EDIT_OP_RET.OPR_SUCCESS;
        }

        /// <summary>
        /// Without a drag, the view is only invalidated. After a drag, when info still reports the
        /// left button down or the input is literal, EndDrag commits at the cursor. A failed
        /// EndDrag returns OPR_ERROR with the drag flag still set. Success clears the flag and
        /// refreshes handles, returning OPR_DONE when the op's handle lost its object.
        /// </summary>
        protected EDIT_OP_RET CommonLButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
        {
            EDIT_OP_RET rv = EDIT_OP_RET.OPR_SUCCESS;
            if (!IsDragStarted())
            {
                _wc.SendUINotification(UINotification.INVALIDATE);
            }
            else if (info.IsLButtonDown() || usePtAs == PT_USE_TYPE.PT_LITERAL)
            {
                // we don't want to snap here...
                PointD pt = info.GetCursorPos(usePtAs);

                if (!_prim.EndDrag(_wc.GetView(), ref pt))
                {
                    return EDIT_OP_RET.OPR_ERROR;
                }
                SetDragStarted(false);

                // Update changes to first (and only) selection
                if (UpdateEditHandles() == EDIT_OP_RET.OPR_DONE)
                    rv = EDIT_OP_RET.OPR_DONE;
            }

            return rv;
        }

        /// <summary>
        /// An in-progress drag is redone at the unsnapped world point, since that point shifts when
        /// the view changes; DragTo may adjust info.PosWorldNoSnap through the ref.
        /// </summary>
        public virtual void ViewChanged(UIInfo info)
        {
            if (IsDragStarted() && _prim != null)
            {
                _prim.DragTo(_wc.GetView(), ref info.PosWorldNoSnap);
            }

            // We still to update edit handles because
            // if we are zoomed into the drawing with a "ZoomIn_"
            // operator we have to make sure that our handles undo
            // the system zoom
            UpdateEditHandles();
        }

        /// <summary>
        /// Tab ends the op: HandOp asks for the next op, while other ops abort, reset the keyboard
        /// state and return OPR_DONE. Arrow keys nudge _edHandle by replaying a mouse drag with
        /// literal points. This happens only in copy mode, in shift mode, or while a keyboard move
        /// is active. Other keys, and arrows with no handle, give OPR_NOT_HANDLED.
        /// </summary>
        public virtual EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                case MESSAGE_ID.SKE_TAB:
                    {
                        if (this is HandOp)
                        {
                            return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
                        }
                        else
                        {
                            Abort();
                            KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
                            return EDIT_OP_RET.OPR_DONE;
                        }
                    }
                case MESSAGE_ID.SKE_ARROW_UP://arrow below handles both shift and no shift.
                case MESSAGE_ID.SKE_ARROW_DOWN:
                case MESSAGE_ID.SKE_ARROW_LEFT:
                case MESSAGE_ID.SKE_ARROW_RIGHT:
                    {
                        bool isShiftMode = _wc.IsShiftMode;
                        if (_wc.IsCopyMode || isShiftMode || KeyboardState != KEYBOARD_STATE.KB_INACTIVE)
                        {
                            if (_edHandle != null)
                            {
                                // First press of a keyboard move, or a move without a current
                                // point: replay a button-down at the handle's hot spot. If the
                                // real mouse button is down, the key is left unhandled, but
                                // _arrowKeyDown is already set.
                                if (!_arrowKeyDown || !_ptCurr.HasValue)
                                {
                                    _arrowKeyDown = true;
                                    if (info.IsLButtonDown())
                                    {
                                        break; // as-if not handled.
                                    }

                                    // set KeyboardState to active while within arrow key handling until LButtonUp.
                                    KeyboardState = KEYBOARD_STATE.KB_PROCESSING;

                                    // Sync up the starting position
                                    _ptStart = _edHandle.HotSpot;

                                    UIInfo tmpInfo = new UIInfo(info); tmpInfo.PosWin = _ptStart;
                                    // The synthesized button-down runs under KB_PROCESSING. Any
                                    // result other than the enum's zero value resets the keyboard
                                    // state and returns that result.
                                    EDIT_OP_RET retval = LButtonDown(tmpInfo, PT_USE_TYPE.PT_LITERAL);
                                    KeyboardState = KEYBOARD_STATE.KB_ACTIVE;
                                    if (retval != 0)
                                    {
                                        KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
                                        return retval;
                                    }

                                    // sync up the CurrentPos.
                                    _ptCurr = _ptStart;
                                }

                                double delta;
                                // Step size in window units is 50, or 500 with shift, for
                                // micro-pixel clients, and 127, or 1524 with shift, for the
                                // others. A right arrow without shift on the second kind moves
                                // _ptCurr from (1000,400) to (1127,400).
                                if (_wc.IHost.HasFeature(ClientFeature.RFG_USE_MICROPIXELS_TRUE))
                                {
                                    // This client uses micro pixel screen resolution
                                    delta = isShiftMode ? 500 : 50;
                                }
                                else
                                {
                                    // These clients use classic screen pixels
                                    delta = isShiftMode ? 1524 : 127;
                                }
                                // map msg to new PointD

                                SetCurPtAndKeyboardState(delta, msg);

                                // Pass on new position to MouseMove
                                UIInfo tempInfo2 = new UIInfo(info); tempInfo2.PosWin = _ptCurr.Value;
                                // The new point goes through the op's own MouseMove with
                                // PT_LITERAL, so an op built on CommonMouseMove drags even though
                                // no button is down.
                                MouseMove(tempInfo2, PT_USE_TYPE.PT_LITERAL);

                                // Make sure we send it back to active -- mainly for detecting KeyUp
                                KeyboardState = KEYBOARD_STATE.KB_ACTIVE;

                                // This keyboard movements has been consumed entirely - 436332
                                return EDIT_OP_RET.OPR_SUCCESS;
                            }
                        }
                    }
                    break;
            }

            return EDIT_OP_RET.OPR_NOT_HANDLED;
        }

        // This should be a temporary function until we find a better way of representing
        // the dimension scoping varaibles, so that we can filter out unwanted scoping
        // variables by group.
        protected void DisplayGroupFilteredTooltip(string groupName)
        {
            // Translates the group name when the host requires it, then shows the group-disabled
            // message as a status tip for 2500 ms.
            IHost host = _wc.IHost;
            if (host.AreTranslationsNecessary())
            {
                groupName = host.TranslateGroupNameToDisplay(groupName);
            }
            string text = string.Format(RC.GetStr("SKPASTOP_GROUP_DISABLED"), groupName);

            DisplayScopeStatusTip(text, 2500);
        }

        // only interested in a specific shift key only
        protected bool HandleShiftKey(UIInfo info, bool keyUp, MESSAGE_ID msg)
        {
            // Acts only in shift mode for non-arrow messages, and then always returns true. A drag
            // in progress is redone at the unsnapped cursor and repainted in two cases: a key-down
            // while the prim is ortho-constrained, or a key-up while it is not. That redo needs
            // _ptCurr to hold a value whenever the button is down.
            if (info == null)
                return false;

            if (_wc.IsShiftMode && !IsArrowKeyMessage(msg))
            {
                bool isOrtho = _prim.IsOrthoConstrain();
                if ((!keyUp && isOrtho) || (keyUp && !isOrtho))
                {
                    if (info.IsLButtonDown() && _prim.IsValidPointForDrag(_ptCurr.Value))
                    {
                        _prim.DragTo(_wc.GetView(), ref info.PosWorldNoSnap);
                        _wc.SendUINotification(UINotification.PAINT);
                    }
                }
                return true;
            }
            return false;
        }

        protected void CleanUpLevelOnRButtonDownOrEscape()
        {
            Level pLevel = _wc.GetCurrentLevel();
            pLevel.Cleanup();
        }

        private bool IsArrowKeyMessage(MESSAGE_ID msg)
        {
            switch (msg)
            {
                case MESSAGE_ID.SKE_ARROW_UP:
                case MESSAGE_ID.SKE_ARROW_DOWN:
                case MESSAGE_ID.SKE_ARROW_LEFT:
                case MESSAGE_ID.SKE_ARROW_RIGHT:
                    return true;
                default:
                    break;
            }
            return false;
        }

        // This method should be called from
        // within case KEY_UP/DOWN/LEFT/RIGHT of HandleSpecialKeyDownMessages
        protected void SetCurPtAndKeyboardState(double delta, MESSAGE_ID msg)
        {
            // While _ptCurr is null, neither the point nor the keyboard state changes. Up adds
            // delta to Y and down subtracts it; left and right change X. Other messages keep the
            // point but still set KB_PROCESSING.
            if (!_ptCurr.HasValue)
                return;

            var ptCurr = _ptCurr.Value;

            switch (msg)
            {
                case MESSAGE_ID.SKE_ARROW_LEFT:
                    _ptCurr = new PointD(ptCurr.X - delta, ptCurr.Y, ptCurr.Z);
                    break;
                case MESSAGE_ID.SKE_ARROW_RIGHT:
                    _ptCurr = new PointD(ptCurr.X + delta, ptCurr.Y, ptCurr.Z);
                    break;
                case MESSAGE_ID.SKE_ARROW_UP:
                    _ptCurr = new PointD(ptCurr.X, ptCurr.Y + delta, ptCurr.Z);
                    break;
                case MESSAGE_ID.SKE_ARROW_DOWN:
                    _ptCurr = new PointD(ptCurr.X, ptCurr.Y - delta, ptCurr.Z);
                    break;
            }
            KeyboardState = KEYBOARD_STATE.KB_PROCESSING;
        }

        /// <summary>
        /// An arrow key-up finishes a keyboard move. A synthesized literal button-up at _ptCurr, or
        /// at the incoming window position when _ptCurr is unset, commits the drag. The arrow flag
        /// and keyboard state are then reset, and the button-up result is returned. With no move
        /// active, only the arrow flag is cleared.
        /// </summary>
        public virtual EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
        {
            switch (msg)
            {
                case MESSAGE_ID.SKE_ARROW_UP:
                case MESSAGE_ID.SKE_ARROW_DOWN:
                case MESSAGE_ID.SKE_ARROW_LEFT:
                case MESSAGE_ID.SKE_ARROW_RIGHT:
                    {
                        if (KeyboardState != KEYBOARD_STATE.KB_INACTIVE && _edHandle != null)
                        {
                            KeyboardState = KEYBOARD_STATE.KB_PROCESSING;
                            UIInfo newInfo = new UIInfo(info);

                            if (_ptCurr.HasValue)
                                newInfo.PosWin = _ptCurr.Value;
                            EDIT_OP_RET retVal = LButtonUp(newInfo, PT_USE_TYPE.PT_LITERAL);

                            _arrowKeyDown = false;
                            KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
                            return retVal;
                        }
                        else
                        {
                            _arrowKeyDown = false;
                        }
                    }
                    break;
            }

            return EDIT_OP_RET.OPR_NOT_HANDLED;
        }

        // static
        // A factory method to do the "default" behavior when a new edit op is
        // requested from edHandle...  Factored out from ClickToolOp since this
        // looks useful elsewhere (e.g., in SelectOp).
        protected static EditOp CreateNextOp(EditHandle edHandle, IWorkspaceController _wksp, UIInfo info)
        {
            // A null handle yields null.
            if (edHandle == null)
                return null;

            // Handles with a break object are routed first, by object type: walls by handle id,
            // sky-net objects, doodads, exterior surfaces, reference shapes and material shapes.
            // Any other break object yields null. Without a break object, exterior-surface handles
            // go to ExteriorSurfaceOp, except a vertex grabbed with several selections. Everything
            // else is dispatched by handle type and then object type.
            Base pObj = edHandle.ObjPtr;

            DimensioningDialogFlag.TurnOffFlag(pObj);

            // If we have a break object then we must try to do a move op
            if (edHandle.BreakObj != null)
            {
                // Double breakaway

                // At some point, there should be a data method for insertion into
                // multiPurpose - WallWallMove, WallndoorMove, roofWall...etc.

                // If the object is a wall...	
                if (pObj.IsA(TypeID.Wall))
                {
                    // We are a vertex.
                    //	NOTE : this used to check for "IsWallEHVertex" but that wasn't general
                    //	enough since hotspots, etc. could screw up the result.  If we're going
                    //	to hack it, fine, but hack it all the way
                    switch (edHandle.ID)
                    {
                        // If hotspot 0, 2, 5 then it is a vertex...
                        case 0:
                        case 2:
                        case 5:
                            return new VertexMoveOp(_wksp, edHandle, info);

                        // else we are wallMoving a side
                        case 1: // startSide Edit Handle
                        case 3: // sideArrow EditHandle
                        case 4: // endSide Edit Handle
                            {
                                // Can't do wall-wall move in elevations or
                                // if the wall (or its end-mate) is slanted.
                                // OPTIONAL NEW VWR:
                                // In plan or roof view it might be okay to wallMove a slanted/unorthogonal
                                // wall, as long as the end-mate is not 'too steeply' slanted.
                                if (_wksp.ViewIsPlan &&
                                     WallMoveOp.CanBreakThisObject(pObj))
                                {
                                    MultiPurposeOp mop = new MultiPurposeOp(_wksp);
                                    mop.InitializeDoubleWallMove(edHandle);
                                    return mop;
                                }
                                else
                                {
                                    return new WallMoveOp(_wksp, edHandle, info);
                                }
                            }
                    }
                }
                // OPTIONAL NEW VRW:
                // We could special case FreeStanding wall and wallSurfaces not to breakaway the
                // wall and the wallSurface, but we would still have to breakaway into a multi-
                // purpose move: wallWallRoof, wallWallMove, wallRoofMove, etc...
                if (pObj.IsA(TypeID.SKYNET_TYPE))
                {
                    // Also reached by walls whose handle id matched none of the cases above.
                    return new MoveSkyNetOp(_wksp, edHandle);
                }
                if (pObj.IsA(TypeID.Doodad))
                {
                    if (_wksp.ViewIsPlan && pObj.IsA(TypeID.RoofWall) && !edHandle.BreakObj.IsVertex())
                    {
                        MultiPurposeOp mop = new MultiPurposeOp(_wksp);
                        mop.InitializeRoofWallMove(edHandle);
                        return mop;
                    }
                    else
                    {   // Forgot about roof doodads ...
                        return new EditDoodadOp(_wksp, edHandle, false);
                    }
                }
                if (edHandle.ObjType == TypeID.ExteriorSurface)
                {
                    ExteriorSurfaceOp exSurOp = new ExteriorSurfaceOp(_wksp, edHandle, null);
                    // An exterior surface op that fails its setup check yields null rather than an
                    // op.
                    if (!exSurOp.IsValidSetup())
                    {
                        return null;
                    }
                    return exSurOp;
                }
                if (pObj.IsA(TypeID.RefShape))
                {
                    RefShapeOp refPlnOp = new RefShapeOp(_wksp, edHandle, edHandle.ObjPtr);
                    return refPlnOp;
                }
                if (pObj.IsA(TypeID.MaterialShape))
                {
                    return new MaterialShapeOp(_wksp, edHandle, edHandle.ObjPtr);
                }
                return null;
            }

            if (edHandle.ObjType == TypeID.ExteriorSurface)
            {
                // doSwitch stays true except for a vertex handle with several selections. That
                // case falls through to the handle-type switch, where an ExteriorSurface vertex
                // gets a MoveOp.
                bool doSwitch = true;
                var selections = _wksp.GetSelections();
                if ((edHandle.HandleType == SKT_EH_TYPE_ID.EH_VERTEX) &&
                    selections.Multiple())
                {
                    doSwitch = false;      // proceed to a ExteriorSurfaceOp
                }
                if (doSwitch)
                {
                    ExteriorSurfaceOp exSurOp = new ExteriorSurfaceOp(_wksp, edHandle, null);
                    if (!exSurOp.IsValidSetup())
                    {
                        return null;
                    }
                    return exSurOp;
                }
            }

            // Normal edit op's
            SKT_EH_TYPE_ID hType = edHandle.HandleType;
            switch (hType)
            {
                case SKT_EH_TYPE_ID.EH_VERTEX:
                    {
                        TypeID ehObjType = edHandle.ObjType; // get the type of object (pObj might be irrelevant)
                        switch (ehObjType)
                        {
                            case TypeID.EXT_SURFACE_VERTEX_TYPE:
                                // A LevelVertex whose Count is 1 gets a FreeWallOp. Any other
                                // count, or an object that is not of that vertex type, gets a
                                // VertexMoveOp.
                                if (pObj.IsA(TypeID.EXT_SURFACE_VERTEX_TYPE) &&
                                    ((LevelVertex)pObj).Count == 1)
                                {
                                    return new FreeWallOp(_wksp, edHandle, info);
                                }
                                else
                                {
                                    return new VertexMoveOp(_wksp, edHandle, info);
                                }
                            case TypeID.WallSurface:
                                {
                                    // Note, only support "free standing" walls for wall
                                    // (e.g., not sideAngle or weirdShape "WallSurfaces")...
                                    if (pObj != null && pObj.IsA(TypeID.Wall) &&
                                        ((Wall)pObj).IsFreeStanding())
                                    {
                                        return new MoveFreeWallOp(_wksp, edHandle, info);
                                    }
                                    else
                                    {
                                        return new WallMoveOp(_wksp, edHandle, info);
                                    }
                                }
                            case TypeID.Wall:
                            case TypeID.StaircaseWall:
                            case TypeID.LANDING_TYPE:
                                {
                                    // Note, only support "free standing" walls for wall
                                    // (e.g., not sideAngle or weirdShape "WallSurfaces")...
                                    if (pObj != null && pObj.IsA(TypeID.Wall)
                                        && ((Wall)pObj).IsFreeStanding())
                                    {
                                        return new MoveFreeWallOp(_wksp, edHandle, info);
                                    }
                                    // Walls that are not free-standing, and every staircase wall
                                    // and landing, get a double wall move.
                                    MultiPurposeOp @do = new MultiPurposeOp(_wksp);
                                    @do.InitializeDoubleWallMove(edHandle);
                                    return @do;
                                }
                            case TypeID.RefShape:
                            case TypeID.REF_POLY_TYPE:
                                {
                                    RefShapeOp refPlnOp = new RefShapeOp(_wksp, edHandle, edHandle.ObjPtr);
                                    return refPlnOp;
                                }
                            case TypeID.MaterialShape:
                                {
                                    return new MaterialShapeOp(_wksp, edHandle, edHandle.ObjPtr);
                                }
                            case TypeID.FENESTRATION_TYPE:
                            case TypeID.ExteriorSurface:
                            case TypeID.TRIM_TYPE:
                            case TypeID.RoofWall:
                            case TypeID.WINDOWDOOR_TYPE:
                            case TypeID.Level:
                            case TypeID.Photo:
                            case TypeID.CREASE_TYPE:
                            case TypeID.SPOTHEIGHT_TYPE:
                            case TypeID.NGON_SURFACE_VERTEX_TYPE:
                            case TypeID.ELECTRICRECEPTACLE_TYPE:
                            case TypeID.LIGHTSWITCH_TYPE:
                            case TypeID.PHOTO_WITH_DEPTH_TYPE:
                            case TypeID.THERMOSTAT_TYPE:
                            case TypeID.RefLine:
                            case TypeID.ZOOMREGION_TYPE:
                            case TypeID.EXTERIORWALL_TYPE:
                            case TypeID.MOULDING_TYPE:
                            case TypeID.Document:
                                {
                                    return new MoveOp(_wksp, edHandle, info);
                                }

                            case TypeID.WallOpening:
                                {   // make it work in roof view?
                                    // In plan view, handle id 7 takes a plain MoveOp; any other id
                                    // or view takes MoveOpeningOp.
                                    if (_wksp.GetView().Type == View.ViewType.Plan
                                        && (edHandle.ID == 7))
                                    {   // Just grab it and move it
                                        return new MoveOp(_wksp, edHandle, info);
                                    }
                                    else
                                    {   // Let them create "wall hole edges" in elev. view, having its
                                        // _prim try, maybe move hinge line if makes sense.
                                        return new MoveOpeningOp(_wksp, edHandle);
                                    }
                                }
                            case TypeID.RoofWireFace:
                                {
                                    return new RoofWallMoveOp(_wksp, edHandle, null, false);
                                }
                        }
                    }
                    // Vertex handles on object types not listed here fall out to the final null.
                    break;
                case SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE:
                    {
                        return new NameMoveOp(_wksp, edHandle);
                    }
                // For drag-only and measurement handles, NGON_SURFACE_TYPE gets a MoveSkyNetOp
                // built without the handle. Material and reference shapes get their shape ops.
                // Every other type gets EditDoodadOp.
                case SKT_EH_TYPE_ID.EH_DRAGONLY:
                case SKT_EH_TYPE_ID.EH_MEASUREMENT:
                    {
                        TypeID tid = edHandle.ObjType;
                        switch (tid)
                        {
                            case TypeID.NGON_SURFACE_TYPE:
                                {
                                    return new MoveSkyNetOp(_wksp);
                                }
                            case TypeID.MaterialShape:
                                {
                                    return new MaterialShapeOp(_wksp, edHandle, edHandle.ObjPtr);
                                }
                            case TypeID.RefShape:
                            case TypeID.REF_POLY_TYPE:
                                {
                                    RefShapeOp refPlnOp = new RefShapeOp(_wksp, edHandle, edHandle.ObjPtr);
                                    return refPlnOp;
                                }
                            default:
                                {
                                    return new EditDoodadOp(_wksp, edHandle, false);
                                }
                        }
                    }
                case SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC:
                    {
                        return new WallArcOp(_wksp, edHandle, info);
                    }
                case SKT_EH_TYPE_ID.EH_POLYHINGIN:
                    {
                        return new AngledTreadMoveOp(_wksp, edHandle, info);
                    }
            }

            // Handle types not listed above yield null.
            return null;
        }

        // derived eventually from frameWnd update selections.
        public virtual void UpdateSelection(EditHandle handle)
        {
            _wc.ClearSelections(false);
            _wc.AddSelection(handle.ObjPtr);
            DeleteEditHandlesExcept(handle);
        }

        public void ResetHighlight()
        {
            _highlightHandle = null;
            _highlightMsr = null;
        }

        /// <summary>
        /// Adds each id's object, found through the prim, to the selection and skips ids that
        /// resolve to null. The client selection is updated once at the end. Existing selections
        /// are kept, and without a prim nothing changes.
        /// </summary>
        protected void SelectObjects(SktIDs ids )
        {
            if (_prim == null)
                return;

            var list = ids;

            foreach (var id in list)
            {
                Base obj = _prim.GetObjectByID<Base>(id);
                if (obj != null)
                {
                    _wc.AddSelection(obj, false);
                }
            }
            _wc.UpdateClientSelection();
        }

        /// <summary>
        /// True when the scope prim has an item loaded, or when the op is pasting a photo of either
        /// photo type.
        /// </summary>
        public bool ScopeOrPhotoLoaded()
        {
            bool isPaste = false;

            var paste = _prim as Paste;
            if (paste != null)
            {
                TypeID pasteType = paste.GetPasteObjType();
                isPaste = pasteType == TypeID.PHOTO_WITH_DEPTH_TYPE || pasteType == TypeID.Photo;
            }

            return (_pScopePrim != null && _pScopePrim.Loaded() || isPaste);
        }

        /// <summary>
        /// Rebuilds the scope tooltip's main lines for the loaded item. The first line fills the
        /// place or delete template, chosen by ValidRemove, with the built code and a shortened
        /// description, and shows the item's icon. An indented second line names what the item
        /// would attach to, or shows the change-space text when there is no selection description.
        /// Nothing is shown when the tooltip is disabled or info says the mouse is outside the
        /// client area; a null info counts as inside.
        /// </summary>
        public bool SetScopeToolTip(UIInfo info)
        {
            if (!_displayScopeToolTip || (info != null && !info.MouseInsideClient))
            {
                return false;
            }
            IHost host = _wc.IHost;
            var item = _pScopePrim.Item;
            ClearScopeToolTip(true, false);
            string act = item.Act;
            string cat = item.Cat;
            string desc = item.Desc;
            string sel = item.Sel;
            string translatedAct;
            string translatedDesc;
            string translatedCat;
            string translatedSel;
            string translatedUnits;
            host.TranslateItemPiecesToDisplay(cat, out translatedCat,
                              sel, out translatedSel, 
                              act, out translatedAct,
                              desc, out translatedDesc,
                              null, out translatedUnits);

            // A 60-character description shows its first 50 characters followed by "..."; 50
            // characters or fewer are shown whole.
            string itemDesc = (translatedDesc.Length > 50 ? translatedDesc.Substring(0, 50) + "..." : translatedDesc);

            _pScopePrim.GetToolTipText(out string selectionDesc, null);
            bool valid = _pScopePrim.ValidRemove();
            string textResText = !valid ? RC.GetStr("PLACE_CODE_DESC") : RC.GetStr("DELETE_CODE_DESC");

            var itemDef = item.ItemDef;
            string tempStr = textResText;
            // The template's {0} and {1} markers are filled with Replace, not string.Format.
            tempStr = tempStr.Replace("{0}", host.BuildCode(translatedCat, translatedSel, translatedAct));
            tempStr = tempStr.Replace("{1}", itemDesc);
            AddScopeToolTipLine(tempStr, true, true, (int)(itemDef?.IconID ?? 0), 0);

            if (selectionDesc.Length > 0)
            {
                string tempStr2 = selectionDesc;
                selectionDesc = !valid ? RC.GetStr("SKT_EDIT_OP_ATTACH_STR2") : RC.GetStr("SKT_EDIT_OP_ATTACH_STR");
                selectionDesc = selectionDesc.Replace("{0}", tempStr2);
                AddScopeToolTipLine(selectionDesc, true, false, 0, 1);
            }
            else
            {
                tempStr = RC.GetStr("CHANGE_SPACE");
                AddScopeToolTipLine(tempStr, true, false, 0, 1);
            }
            return true;
        }

        //---------------------------------------------------------------
        public void LoadItemInfo(ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems)
        {
            LoadItemInfo(trItem, relatedItems, false);
        }
        /// <summary>
        /// Loads the transfer item into the scope prim and, when asked, locks its Calc variable. It
        /// then sets related items and reloads the highlighted objects. The tooltip appears only
        /// once the prim reports itself loaded.
        /// </summary>
        public void LoadItemInfo(ISketchTransferItemDoc trItem, List<ISketchTransferItemDoc> relatedItems, bool lockVariable)
        {
            _pScopePrim.Item = trItem;
            if (lockVariable)
            {
                _pScopePrim.LockVariable(trItem.Calc);
            }
            _pScopePrim.SetRelatedItems(relatedItems);
            RefreshScope();

            if (_pScopePrim.Loaded())
                SetScopeToolTip(null);
        }

        public void RefreshScope()
        {
            if (_pScopePrim != null)
            {
                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                _pScopePrim.LoadHighlightedObjects(dp);
            }
        }

        /// <summary>
        /// Selects with an empty type list and the extra flag set, then returns the first candidate
        /// and whether it is multi. In camera views with a hit, intersectPt comes from the select
        /// prim cast to CamSel, so camera views must use one. Otherwise intersectPt is the
        /// converted point.
        /// </summary>
        protected Base GetSelectionCandidate(DisplayParams dp, UIInfo info, PT_USE_TYPE usePtAs, out PointD intersectPt, out bool isMulti)
        {
            UnProjectData pt = ConvertPoint(info, usePtAs);
            TypeIDs types = new TypeIDs();

            _wc.SelectPrim.Select(dp, pt, types, true);

            Base selectedObject = _wc.SelectPrim.GetFirstCandidate();
            isMulti = _wc.SelectPrim.IsFirstCandidateMulti();

            intersectPt = pt.Pt;
            if (dp.view.Type == View.ViewType.Camera && selectedObject != null)
            {
                CamSel camSel = (CamSel)_wc.SelectPrim;
                intersectPt = camSel.GetFirstCandidateIntersectPt();
            }
            return selectedObject;
        }

        /// <summary>
        /// Gathers variable references the scope item could attach to at intersectPt. It returns
        /// early for a missing scope prim, object or display params, or an object
        /// IsValidAttachCandidate rejects. Candidates the item definition forbids are removed.
        /// Buddy objects add their candidates in the buddy or color-picker cases. The resulting
        /// list becomes the scope prim's selections. When GetVariableCandidates returns false, the
        /// previous selections stay.
        /// </summary>
        public void LoadScopeCandidates(UIInfo info, Dimensioned pDim, DisplayParams dp, PointD intersectPt, bool hasBuddies, bool forceVarCans)
        {
            if (_pScopePrim == null || pDim == null || dp == null || !IsValidAttachCandidate(pDim))
                return;

            var pVarRefs = new VariableRefs();
            IItemDef2 itemDef = _pScopePrim.Item.ItemDef;

            bool usesColorPicker = false;

            // Camera views outside copy mode take the color-picker path unless the object is of
            // WINDOWDOOR_TYPE, MOULDING_TYPE or SKYNET_TYPE. That path also pulls in buddy
            // candidates.
            if (dp.view.Type == View.ViewType.Camera && !_wc.IsCopyMode
                && !pDim.IsA(TypeID.WINDOWDOOR_TYPE) && !pDim.IsA(TypeID.MOULDING_TYPE)
                && !pDim.IsA(TypeID.SKYNET_TYPE))
            {
                usesColorPicker = true;
            }
            if (pDim.GetVariableCandidates(dp, intersectPt, pVarRefs, forceVarCans | hasBuddies, false))
            {
                // Business logic to filter out some candidates
                if (itemDef != null && itemDef.CantAttach)
                {
                    // Make sure that given candidate can attach
                    for (int i = pVarRefs.Count - 1; i >= 0; i--)
                    {
                        // The loop walks backwards, so RemoveAt never shifts an entry that is
                        // still to be checked. Removing index 3 of 5 leaves indexes 0 to 2 in
                        // place for the next steps.
                        VariableRef bestCandidate = pVarRefs[i];
                        string finalVarName = bestCandidate.@var;
                        bestCandidate.pDim.UnformatVarName(ref finalVarName);
                        // Exterior walls, sky-net objects and mouldings are checked as line
                        // attachments.
                        bool isAttachToLine = bestCandidate.pDim.IsA(TypeID.EXTERIORWALL_TYPE) ||
                                              bestCandidate.pDim.IsA(TypeID.SKYNET_TYPE) ||
                                              bestCandidate.pDim.IsA(TypeID.MOULDING_TYPE);

                        if (!itemDef.AttachesTo(TypeIDs.GetItemDefName(bestCandidate.pDim), finalVarName, isAttachToLine))
                        {
                            pVarRefs.RemoveAt(i);
                            continue;
                        }
                    }
                }

                if ((hasBuddies && !pDim.IsA(TypeID.SURFACE_TYPE)) || usesColorPicker)
                {
                    // account for "buddies" (sort of variable candidate syndicates - like alias linings)
                    Bases buddies = new Bases();

                    pDim.GetBuddies(buddies, intersectPt, dp);
                    for (int i = 0; i < buddies.Count; i++)
                    {
                        Base b = buddies[i];
                        ((Dimensioned)b).GetVariableCandidates(dp, intersectPt, pVarRefs, true, false);
                    }
                }
                _pScopePrim.SetSelections(pVarRefs);
            }
        }

        /// <summary>
        /// The view's IsScoping flag is set only around the candidate search. A miss, or a hit that
        /// is not Dimensioned, clears the scope selections. Otherwise the candidate's attachable
        /// variables are loaded, with isMulti passed as hasBuddies.
        /// </summary>
        public void LoadScopeSelections(UIInfo info, PT_USE_TYPE usePtAs)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            dp.view.ConfigureRenderEngine(dp.engine);
            dp.view.IsScoping = true;
            Base candidate = GetSelectionCandidate(dp, info, usePtAs, out PointD intersectPt, out bool isMulti);
            dp.view.IsScoping = false;

            if (candidate == null || !candidate.IsA(TypeID.Dimensioned))
            {
                _pScopePrim.ClearSelections();
                return;
            }

            Dimensioned pDim = (Dimensioned)candidate;
            LoadScopeCandidates(info, pDim, dp, intersectPt, isMulti, false);
        }

        /// <summary>
        /// Any object other than a WallSurface is accepted. For a landing wall, the check casts the
        /// wall to StaircaseWall to read its type.
        /// </summary>
        private static bool IsValidAttachCandidate(Dimensioned pDim)
        {
            //If the wallsurface is parented under a room and in the ceiling, don't bother attaching waves to it
            //As we have to some how find the room we are in parent roomless walls to a level, we need to make sure that
            //the dim is a wallsurface first before we even ask if it is in the ceiling.
            if (pDim.IsA(TypeID.WallSurface))
            {
                WallSurface wallSurface = (WallSurface)pDim;
                Room room = wallSurface.GetRoom();
                if (room != null && room.CeilingType == CeilingTypeID.STEPPED_CEILING)
                    return false;

                if (wallSurface.GetWall().IsA(TypeID.LANDING_TYPE) &&
                    ((StaircaseWall)wallSurface.GetWall()).WallType ==
                    StaircaseWallType.MISSING)
                {
                    return false;
                }
            }
            return true;
        }

        public void Scope(UIInfo info, PT_USE_TYPE usePtAs, out Result result)
        {
            // Reloads selections at the cursor before scoping.
            Scope(info, usePtAs, true, out result);
        }

        /// <summary>
        /// Applies the scope item to the loaded selections; on success properties are updated for
        /// the returned index. Highlights and selections are reloaded at the cursor in every case.
        /// On success the workspace selection becomes the group of the first scoped object. A
        /// successful result with a description shows a tip for 1000 ms after two-surface or
        /// wall-to-wall switches and 3000 ms otherwise, except in carpet-estimator mode.
        /// </summary>
        public void Scope(UIInfo info, PT_USE_TYPE usePtAs, bool reLoad, out Result result)
        {
            if (reLoad)
                LoadScopeSelections(info, usePtAs);

            result = _pScopePrim.Scope(out uint Idx);
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            dp.view.ConfigureRenderEngine(dp.engine);
            if (!result.IsError())
            {
                Property.UpdateAfterSetProperty(
                    _wc.GetDoc(),
                    _wc.GetCurrentLevel(),
                    Idx);
            }
            RefreshScope();
            LoadScopeSelections(info, usePtAs);

            if (!result.IsError())
            {
                _wc.ClearSelections();
                VariableRefs pVarRefs = new VariableRefs();
                _pScopePrim.GetSelections(pVarRefs);
                if (pVarRefs.Count > 0)
                {
                    _wc.AddSelection(pVarRefs[0].pDim.GetGroup());
                }
            }

            string strDesc = result.Desc;
            if (!result.IsError() && strDesc.Length > 0 && an != EDIT_MODE.EM_CARPET_ESTIMATOR)
            {
                int tipTime = 1000; // Default
                if (result.Code != ResultCodes.SCOPE_TWO_SURFACE_SWITCH &&
                    result.Code != ResultCodes.SCOPE_WALL_TO_WALL_SWITCH)
                {
                    tipTime = 3000;
                }
                DisplayScopeStatusTip(result.Desc, tipTime);
            }

            _wc.IHost.UIExchangeFromSketch();
        }

        /// <summary>
        /// Clears only the status line, then shows the text as bold lines split at the first
        /// newline. Later newlines stay in the second line: "A", a newline, "B", a newline, "C"
        /// gives "A" and then "B", a newline, "C". Finally it starts the status timer for time
        /// milliseconds.
        /// </summary>
        public void DisplayScopeStatusTip(string tipText, int time)
        {
            ClearScopeToolTip(false, true);

            int newlinePos = tipText.IndexOf('\n');
            if (newlinePos >= 0)
            {
                var text = tipText.Substring(0, newlinePos);
                AddScopeToolTipLine(text, false, true, 0, 0);
                var nextLinePos = newlinePos + 1;
                text = tipText.Substring(nextLinePos);
                AddScopeToolTipLine(text, false, true, 0, 0);
            }
            else
            {
                AddScopeToolTipLine(tipText, false, true, 0, 0);
            }

            _wc.SendUINotification(UINotification.SCOPE_STATUS_TIMER, new List<object>() { true, time });
        }

        //---------------------------------------------------------------

        public SKT_OP_ID OpType { get; set; }

        /// <summary>
        /// Works on a uint copy because AssignFlag takes a uint by ref; only the drag bit changes.
        /// </summary>
        public void SetDragStarted(bool newVal)
        {
            uint backingVar = (uint)_editOpFlags;
            SktMath.AssignFlag(ref backingVar,
                               (uint)EditOpFlags.EOF_DRAG_STARTED, newVal);
            _editOpFlags = (EditOpFlags)backingVar;
        }

        public bool IsDragStarted()
        {
            return (_editOpFlags & EditOpFlags.EOF_DRAG_STARTED) != 0;
        }

        protected KEYBOARD_STATE KeyboardState
        {
            get { return keyboardState; }
            set { keyboardState = value; }
        }

        public bool AllowAutoScroll()
        {
            return (_editOpFlags & EditOpFlags.EOF_ALLOW_AUTOSCROLL) != 0;
        }
        protected void SetAllowAutoScroll(bool allow)
        {
            uint backingVar = (uint)_editOpFlags;
            SktMath.AssignFlag(ref backingVar,
                               (uint)EditOpFlags.EOF_ALLOW_AUTOSCROLL, allow);
            _editOpFlags = (EditOpFlags)backingVar;
        }

        //NC #24 the actual restoration of the roof annoation position
        //The Aixs:Lbl label construction require showing editHandles so the action can only be executed after op fininshed 
        protected void RestoreRoofAnnotation()
        {
            // Only when the view reports a restore are the roof annotations updated and the label
            // moved to the level's stored position.
            bool isUpdated = _wc.GetView().RestoreRoofAnnotation();
            if (isUpdated)
            {
                _wc.UpdateRoofAnnotations(); //update the Axis:Group
                _wc.GetRoofAnnotationLabel(out var roofAnnoLabel);
                if (roofAnnoLabel != null)
                {
                    roofAnnoLabel.Position = _wc.GetCurrentLevel().GetRoofAnnotationPosition();
                }
            }
        }

        /// <summary>
        /// Stores the id only; it takes effect when SetPointer next sends SET_CURSOR.
        /// </summary>
        public void SetCursorID(int cursorID)
        {
            _cursorID = cursorID;
        }

        /// <summary>
        /// The scope cursor in image-inspection mode, the arrow cursor otherwise.
        /// </summary>
        public int GetDefaultCursor()
        {
            return _wc.GetView().IsExtDisplayFlagOn(ViewDisplayFlags.IMAGE_INSPECTION_MODE) ?
                           (int)Sketch.Data.Res.RC.SketchCursors.SCOPE : (int)Sketch.Data.Res.RC.SketchCursors.ARROW;
        }

        public void SetDefaultCursor()
        {
            SetCursorID(GetDefaultCursor());
        }
        public bool IsOrthoConstrain()
        {
            return !_shiftKeyDown;
        }

        public bool IsArrowKeyMove()
        {
            return _arrowKeyDown;
        }

        public virtual bool NeedsResetOnLevelChange()
        {   // deprecated
            return false;
        }

        /// <summary>
        /// Refills selTypes. It is cleared first, then gets the selections' ObjectType when any
        /// selection exists. In multi-select mode it also gets every alternate type of the first
        /// selection's object. With no selections it stays empty.
        /// </summary>
        public void GetCurrentSelectionType(TypeIDs selTypes)
        {
            selTypes.Clear();

            _wc.VerifySelections();

            //  Will return a type of TYPE_INVALID if there are no selections
            Selections selections = _wc.GetSelections();
            if (selections.Any())
            {
                TypeID selType = selections.ObjectType;
                selTypes.Add(selType);

                // To handle select tool in multi-selection mode, we need to derive all types for the first selection(in multi-pipeline single selections are also multi), For example for two windows selected we add both window and windowGroup
                if (_wc.IsMultiSelectMode)
                {
                    var firstSelSktObjectType = selections.First().SktObject;
                    IList<TypeID> altTypes = firstSelSktObjectType.GetAlternateMultiSelectionTypes();
                    foreach (var type in altTypes)
                    {
                        selTypes.Add(type);
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// show tool tip for given duration, in milliseconds
        /// </summary>
        /// <param name="toolTip"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        public bool ShowToolTip(string toolTip, int duration)
        {   // notify host to implement this
            _wc.SendUINotification(UINotification.SHOW_TOOL_TIP, new List<object>() { toolTip, duration });
            return true;
        }

        protected void AddScopeToolTipLine(string line, bool mainLine, bool isBold, int imageIdx, int indent)
        {   // notify host to implement this
            _wc.SendUINotification(UINotification.ADD_SCOPE_TOOL_TIP_LINE, new List<object>() { line, mainLine, isBold, imageIdx, indent });
        }

        protected void ClearScopeToolTip(bool mainLines, bool statusLine)
        {   // notify host to implement this
            _wc.SendUINotification(UINotification.CLEAR_SCOPE_TOOL_TIP, new List<object>() { mainLines, statusLine });
        }

        protected void DoFixWalls()
        {
            DoFixWalls(_wc.GetDoc(), _wc.GetCurrentLevel());
        }
        protected void DoFixWalls(Document pDoc, Level curLevel)
        {
            curLevel.FixWalls();
        }

        /// <summary>
        /// Uses the prim's definitions, or the default for the workspace's metric setting when
        /// there is no prim.
        /// </summary>
        public DimDefs DimDefs
        {
            get
            {
                return _prim != null ? _prim.DimDefs : DimDefs.GetDimDef(_wc.IsMetric);
            }
        }

        /// <summary>
        /// Tests only the op's own handle, with the point converted per usePtAs; without a handle
        /// the result is false.
        /// </summary>
        public bool IsMouseOnEditHandle(UIInfo info, PT_USE_TYPE usePtAs)
        {
            if (_edHandle != null)
            {
                DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
                UnProjectData pt = ConvertPoint(info, usePtAs);
                return _edHandle.IsPtInside(dp, pt);
            }
            else
                return false;
        }

        public bool IsCopyMode()
        {
            return _wc.IsCopyMode;
        }

        public bool IsWorkspaceReadOnly { get { return _wc.ReadOnly; } }

        public bool IsValbenixItemsTabSelected { get { return _wc.IsValbenixItemsTabSelected; } }

        /// <summary>
        /// Runs the grouping processor over the document with a null id set, then flags the item
        /// list for refresh.
        /// </summary>
        public void UpdateLineItems()
        {
            Document doc = _wc.GetDoc();
            new UpdateGroupingProcessor((SktIDs)null).Process(doc);
            _wc.SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.ITEM_LIST);
        }

        /// <summary>
        /// Validates against a scratch copy. The prim's temp document is filled from the live one
        /// with ids kept, and the prim's validation flags are replaced by flag. The prim then
        /// validates the live and temp documents on the view's level. Without a prim the result is
        /// false.
        /// </summary>
        public bool DoRegressionValidation(View view, Level pLevel, PointD? pMoveVec, bool multiWallMove, EditPrimitive.ValidationFlags flag)
        {
            if (_prim != null)
            {
                SktID levelID = view.LevelID;
                Document pTempDoc = _prim.GetTempDocDocInternal(_wc.SktDoc.ID);
                pTempDoc.CopyFromKeepIDs(_wc.SktDoc);
                SktID tempID = levelID;

                // The following line fixes bug 201302 in which unsaved walls are not shown in face validation
                _prim.ClearValidationFlags();
                _prim.SetValidateFlags(flag);

                // The following hack stops pitch validation from happening in plan view
                // pitch values can be invalid in plan view as views are in ortho projection
                // and measurements can get confused.  Just stop it for now!
                if (flag == EditPrimitive.ValidationFlags.VALIDATE_PITCHES && view.Type != View.ViewType.Plan)
                {
                    // Pitch validation is removed when the view is not a plan view, and only when
                    // flag equals VALIDATE_PITCHES exactly; a combined flag set keeps it in every
                    // view.
                    _prim.ClearValidateFlags(EditPrimitive.ValidationFlags.VALIDATE_PITCHES);
                }

                return _prim.DoValidation(_wc.SktDoc, pTempDoc, tempID, levelID, view, pMoveVec,
                                          multiWallMove, false);
            }
            return false;
        }

        // This version of DoValidationRegularDoc takes validateFlags for prim and view, level, etc.
        // Our system is set up to do validation in-place. TempDoc is just a flag to avoid "recursive"
        // code.
        public bool DoValidationRegularDoc(View view, Level pLevel, PointD? pMoveVec, bool multiWallMove, EditPrimitive.ValidationFlags flag)
        {
            // Replaces the prim's validation flags with flag, then delegates to the four-argument
            // overload, with no pitch exception.
            if (_prim != null)
            {
                _prim.ClearValidationFlags();
                _prim.SetValidateFlags(flag);
                return DoValidationRegularDoc(view, pLevel, pMoveVec, multiWallMove);
            }
            return false;
        }

        // debugging name, faster in memory, for validateOp to clean dangling rwf and revert after EDIT_EXSURFACE_WALLWITHROOF
        public bool DoValidationRegularDoc(View view, Level pLevel, PointD? pMoveVec, bool multiWallMove)
        {
            // Delegates to the prim; without a prim the result is false.
            return (_prim != null && _prim.DoValidationRegularDoc(view, pLevel, pMoveVec, multiWallMove));
        }

        /// <summary>
        /// Stops modified object flags and ouput stack from writing to database - call in derived's override DetermineCanOmitSave() 
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public static bool CanOmitSave(EditOp op)
        {
            // A null op never omits saving; otherwise the op's virtual decision is used.
            if (op == null)
                return false;
            return op.DetermineCanOmitSave();
        }

        /// <summary>
        /// Stops modified object flags and ouput stack from writing to database - 
        /// </summary>
        /// <param name="opType"></param>
        /// <returns></returns>
        public static bool CanOmitSave(SKT_OP_ID opType)
        {
            // OP_PLACE_SECTOR, OP_SKY_NET_CROP, OP_PLACE_OPENING and OP_ZOOM omit saving; every
            // other op type saves.
            switch (opType)
            {
                case SKT_OP_ID.OP_PLACE_SECTOR:
                case SKT_OP_ID.OP_SKY_NET_CROP:
                case SKT_OP_ID.OP_PLACE_OPENING:
                case SKT_OP_ID.OP_ZOOM:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// returns true if objects touched (modified) by op should be stopped. All dirty decision flow
        /// is controlled by ClientMain DetermineOpSave >> CanOmitSave >> this.
        /// </summary>
        /// <returns></returns>
        public virtual bool DetermineCanOmitSave()
        {
            // The default decides by OpType alone; overrides can decide per instance.
            return CanOmitSave(OpType);
        }

        public void ResetImageInspectionImageAnnotations(string imageid, RoofWireFace face, GeoSketchTransform transform)
        {
            // Rebuilds one image's annotations for a face. It adds line outlines of each test
            // square tagged with that image id, then ellipses at the damage points of two
            // reference types, each group in its own color and all at width 5. Each test square is
            // cast to Room for its interior polygon. The host receives the annotations and the
            // three colors. A null face or transform sends nothing.
            if (face == null)
            {
                return;
            }
            if (transform == null)
            {
                return;
            }
            int face12InMilsRGBA = Color.GetColorFromArgb(0, 101, 151, 76);
            int face18InMilsRGBA = Color.GetColorFromArgb(0, 140, 1, 2);
            int face24InMilsRGBA = Color.GetColorFromArgb(0, 127, 232, 233);
            List<int> colors = new List<int> { face18InMilsRGBA, face24InMilsRGBA, face12InMilsRGBA };
            double pixWidth = transform.GetRasterSize().X;
            var sectors = face.GetTestSquaresOnFace();
            var plane = face.FacePlaneEq;
            // The plane's two basis vectors orient and size each ellipse's bounding box within the
            // face plane.
            plane.GetVectorUpSlopeBasis(out var unitZUpPlaneVecX, out var unitZUpPlaneVecY);
            List<PointD> x118Positions = face.GetInspectionDamagePoints(imageid, RefPoint.RefPtImageType.kServicePhoto);
            List<PointD> x124Positions = face.GetInspectionDamagePoints(imageid, RefPoint.RefPtImageType.kOtherDamages);
            ImageAnnotationData answer = new ImageAnnotationData();
            double width = 5;
            int color = face12InMilsRGBA;
            foreach (Sector s in sectors)
            {
                if (imageid != s.GetImageInspectionImageId())
                    continue;
                Polygon pol = ((Room)s).InteriorPolygon;
                // Adds one line annotation per side of the square's interior polygon.
                for (int l = 0; l < pol.Count; l++)
                {
                    LineSeg seg = pol.GetSide(l);
                    AddLineAnnotation(answer, seg, color, width, transform);
                }
            }

            color = face18InMilsRGBA;
            foreach (PointD pos in x118Positions)
            {
                AddEllipseAnnotation(answer, pos, color, width, transform, unitZUpPlaneVecX, unitZUpPlaneVecY);
            }

            color = face24InMilsRGBA;
            foreach (PointD pos in x124Positions)
            {
                AddEllipseAnnotation(answer, pos, color, width, transform, unitZUpPlaneVecX, unitZUpPlaneVecY);
            }
            _wc.IHost.ResetImageInspectionImageAnnotations(imageid, answer, colors);
        }
        private void AddLineAnnotation(ImageAnnotationData answer, LineSeg seg, int color, double width, GeoSketchTransform transform)
        {
            // Converts both ends into the transform's normalized pixel space, and stores the
            // color's bits as an unsigned stroke color.
            PointD pt1 = seg.P0;
            PointD pt2 = seg.P1;
            PointD screen1 = transform.TransformSketchToPixelNorm(pt1);
            PointD screen2 = transform.TransformSketchToPixelNorm(pt2);
            ImageAnnotationData.Annotation ann = new ImageAnnotationData.Annotation();
            ann.DrawType = ImageAnnotationData.AnnotationDrawType.Line;
            ann.StartX = screen1.X;
            ann.StartY = screen1.Y;
            ann.EndX = screen2.X;
            ann.EndY = screen2.Y;
            ann.StrokeColor = (uint)color;
            ann.StrokeThickness = width;
            ann.Normalized = true;
            answer.List.Add(ann);
        }

        private void AddEllipseAnnotation(ImageAnnotationData answer, PointD pos, int color, double width,
            GeoSketchTransform transform, PointD basisX, PointD basisY)
        {
            PointD horzRad = basisX * 254.0; // real world measurement of printed damages
            PointD vertRad = basisY * 254.0;
            // The box corners are pos moved one way along basisX and basisY and then the opposite
            // way. With unit bases along X and Y and pos (1000,1000), the corners are (746,1254)
            // and (1254,746) before the pixel transform.
            PointD ellipsePt1 = pos - horzRad + vertRad;
            PointD ellipsePt2 = pos + horzRad - vertRad;
            PointD screen1 = transform.TransformSketchToPixelNorm(ellipsePt1);
            PointD screen2 = transform.TransformSketchToPixelNorm(ellipsePt2);
            ImageAnnotationData.Annotation ann = new ImageAnnotationData.Annotation();
            ann.DrawType = ImageAnnotationData.AnnotationDrawType.Ellipse;
            ann.StartX = screen1.X;
            ann.StartY = screen1.Y;
            ann.EndX = screen2.X;
            ann.EndY = screen2.Y;
            ann.StrokeColor = (uint)color;
            ann.StrokeThickness = width;
            ann.Normalized = true;
            answer.List.Add(ann);
        }
    }
}
