using Sketch.Busi;
using System;
using System.Runtime.InteropServices;
using static Sketch.UI.Logic.UiCore;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.CoreEnumerations;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Edit operation that drags, reshapes or breaks off a polymorphic doodad.
	/// </summary>
    [Serializable]
	public class EditDoodadOp : EditOp
	{
        #region Constructors
        /// <summary>
        /// Constructor takes a EditHandle that is created by WorkspaceController
        /// </summary>
		/// <param name="wksp">the WorkspaceController calls this,
		///	 so just remember the pointer for future use</param>
		/// <param name="edHandle">the info that tells the EditOp about what to edit</param>
		/// <param name="isRoofCopy">whether a roof in a multi edit is broken off as a copy</param>
        public EditDoodadOp(IWorkspaceController wksp, EditHandle edHandle, bool isRoofCopy)
			: base(SKT_OP_ID.OP_EDIT_DOODAD, wksp)
		{
			 _mouseMovedOutOfEditHandle = false;
			_edHandle = edHandle;

            _isRoofCopy = isRoofCopy;

            if (edHandle != null)
			{
				DeriveProjectionData(out _mouseProjection, _wc,null, edHandle.HotSpot,
					edHandle.ObjPtr);
			}

			EditDoodad  prim = new EditDoodad(RealDoc);
			_prim = prim;
			_prim.IsOrthoConstrainEvent += new EditPrimitive.IsOrthoConstrainDelegate(this.IsOrthoConstrain);
			_prim.IsArrowKeyMoveEvent += new EditPrimitive.IsArrowKeyMoveDelegate (this.IsArrowKeyMove);
			_prim.ShowToolTipEvent += new EditPrimitive.ShowToolTipDelegate(ShowToolTip);
			_prim.BusiToUINotifyEvent += new BusiToUINotifyDelegate(_wc.BusiToUINotify);

            // If this is a line and rain gutters, calcuate and set line constraint:
            RefLine refLine = edHandle != null ? edHandle.ObjPtr as RefLine : null;
            if (refLine != null && refLine.IsRainGutter)
            {
                prim.SetLineConstraint(refLine.GetGutterMoveConstraint());
            }

            _ptStart = PointD.Origin;
			_ptCurr = PointD.Origin;
			SetDefaultCursor();
			_ehBound = new Polygon();
		}
		#endregion

		#region Mouse Message Handlers

        /// <summary>
        /// LButton Down
        /// </summary>
        /// <param name="info">information about the UI event</param>
        /// <param name="usePtAs">literal or non-snapping</param> 
        /// <returns>Success or Error</returns> 
        public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// just to be sure. Should not be set to anything else on LButtonDown
			((EditDoodad)_prim).AllowDrag = false;
			_mouseMovedOutOfEditHandle = false;

			// if keyboard is in use, reject all these mouse related messages
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
				return EDIT_OP_RET.OPR_SUCCESS;

			PointD pt = info.GetCursorPos(usePtAs);
			// The hit test is always non-snapping, so a snapped cursor position cannot pull the
			// press onto or off the handle.
			bool bHit = IsMouseOnEditHandle(info, PT_USE_TYPE.PT_NON_SNAPPING);

			if (_edHandle != null)
			{
				// A literal point starts the edit even off the handle; this path is used when the
				// press is injected rather than made by the mouse.
				if (bHit || usePtAs == PT_USE_TYPE.PT_LITERAL)
				{
					View view = _wc.GetView();

					AddUndo();

					if (_edHandle.BreakObj != null)
					{
                        // If multiOp is roof then make copy with new Roof2Surface and fix booleans.
                        bool setupCopy = false;
                        // A roof broken off in a plan-view multi edit takes its copy flag from the
                        // constructor argument; every other break uses the flag stored on the
                        // break object.
                        if (IsMultiOp && _edHandle.ObjPtr != null && _edHandle.ObjPtr.IsA(TypeID.Roof2) && _wc.ViewIsPlan)
                        {
                            setupCopy = _isRoofCopy;
                        }
                        else
                        {
                            setupCopy = _edHandle.BreakObj.IsCopy;
                        }
						// object to break (do a copy) was already setup in the edit handle
						((EditDoodad)_prim).AllowDrag = true;
                        ((EditDoodad)_prim).SetupBreak(_edHandle.BreakObj, _edHandle.HandleType, _edHandle.ID, setupCopy);
                        Base origObj =  ((EditDoodad)_prim).OrigObj;
                        if (origObj != null && origObj.IsA(TypeID.Roof2))
                        {
                            view.CheckRoofAnnotation();
                        }

                        // A copy is placed by an immediate begin/end drag at the press point, with
                        // snapping off so it lands exactly under the cursor. The op then hands
                        // over to a new op built on the copy's fresh edit handle.
                        if (setupCopy)
                        {
                            // If this is a copy, it must also slide properly.
                            ((EditDoodad)_prim).SkipSnapping = true;
                            _prim.BeginDrag(view, ref pt);
                            if (!_prim.EndDrag(view, ref pt))
                            {
                                // Returns before SkipSnapping is reset, so the flag stays set on
                                // this primitive after a failed placement.
                                return EDIT_OP_RET.OPR_ERROR;
                            }
                            ((EditDoodad)_prim).SkipSnapping = false;
                            DeleteEditHandles();
                            if (CreateEditHandleInfo())
                                _nextEditOp = EditOp.CreateNextOp(_edHandle, _wc, info);
                            if (_nextEditOp != null)
                            {
                                ((EditDoodadOp)_nextEditOp).IsMultiOp = IsMultiOp;
                                // In a multi edit the follow-on op's primitive gets its own clone
                                // of the interior document, keeping object IDs so later lookups by
                                // ID still resolve against the copy.
                                if (IsMultiOp)
                                {
                                    EditDoodad prim = _nextEditOp.GetPrim() as EditDoodad;
                                    if (prim != null)
                                        prim.InterRealDoc = RealDoc.CloneKeepIDs<Document>();
                                }
                            }
                            // DONE ends this op, LEFTOVER passes the event on, and NEXTOP tells
                            // the controller to continue with _nextEditOp.
                            return (EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER | EDIT_OP_RET.OPR_NEXTOP);
                        }
                    }
					else
					{
						// No object to break, so we must be moving an existing object
                        if (_edHandle.ObjType == TypeID.Roof2 || _edHandle.ObjType == TypeID.Roof2)
                        {
                            if (view != null)
                            {
                                view.CheckRoofAnnotation();
                            }
                        }
                        ((EditDoodad)_prim).SetupMove(_edHandle.GetObjID(), _edHandle.HandleType,
                                                      _edHandle.ID);
					}

                    _wc.ClearSelections();
                    // The handle is cleared because the press has been consumed. A literal press
                    // then rebuilds one, because for a copy move the lingering handle was already
                    // deleted.
                    _edHandle = null; // don't need it anymore
                    // In copy move we need a new edit handle and the lingering Edithandle was already deleted.
                    if (usePtAs == PT_USE_TYPE.PT_LITERAL)
                    {
                        CreateEditHandleInfo();
                    }
                    StartDrag(info, usePtAs);
					return EDIT_OP_RET.OPR_SUCCESS;
				}
			}
			
			// A press that misses the handle may still pick a measurement; otherwise the op ends
			// and the event is passed on.
			if (SelectMeasurement(info, usePtAs))
                return EDIT_OP_RET.OPR_SUCCESS;
            return (EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER);
		}

        /// <summary>
        /// MouseMove
        /// </summary> 
        /// <param name="info">information about the UI event</param>
        /// <param name="usePtAs">literal or non-snapping</param> 
        /// <returns>EditOp return code.</returns> 
        public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
				return EDIT_OP_RET.OPR_SUCCESS;

			// Current drag has started? ( it is only setup, but not necessarily started
			// unless there is successful MouseMove or KeyDown event)
			if (!IsDragStarted())
			{
				// Drag has not started and last mouse event is still within the Edit Handle,
				// so we should return. No need to change anything on MouseMove if there was
				// no last successful drag.
				return EDIT_OP_RET.OPR_SUCCESS;
			}

			// Valid Drag could have become invalid.
			if (!((EditDoodad)_prim).LastDragValid())
			{
				// for now on invalid drags, turn cursor on sheet into disallow cursor
				_cursorID = 2;
			}
			else
				SetDefaultCursor();

			PointD pt = info.GetCursorPos(usePtAs);
			// Until the cursor first leaves the handle's bounding polygon, moves inside it are
			// ignored so a small jitter on press does not drag. The exception is keyboard-driven
			// processing.
			if (_mouseMovedOutOfEditHandle == false)
			{
				if (_ehBound.IsPtInside(pt))
				{
					if (KeyboardState != KEYBOARD_STATE.KB_PROCESSING)
						return EDIT_OP_RET.OPR_SUCCESS;
				}
			}

			// if we have gotten this far, the mouse has left the edit handle.
			((EditDoodad)_prim).AllowDrag = true;
			_mouseMovedOutOfEditHandle = true;

			return CommonMouseMove(info, usePtAs);
		}
		/// <summary>
		/// On Left Mouse Button Up, either we are beginning to drag or we are done
		/// with the drag and we need to finish it.
		/// </summary>		
        public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
				return EDIT_OP_RET.OPR_SUCCESS;

            // An error from the common handler aborts before any level is dirtied or recalculated.
            EDIT_OP_RET eRet = CommonLButtonUp(info, usePtAs);
            if (eRet == EDIT_OP_RET.OPR_ERROR)
                return eRet;
            eRet = EDIT_OP_RET.OPR_DONE;

			if (CreateEditHandleInfo())
			{
				// OrigObj is dereferenced without a null check; a successful CreateEditHandleInfo
				// is relied on to imply a primitive with an original object.
				Base pObj = ((EditDoodad)_prim).OrigObj;
				StdRoof2 pPDRoof = null;
				Level pLevel = CurrentLevel();
				pLevel.Dirty = true;

				//if there is no parent, just go on
				if (pObj.IsA(TypeID.Roof2))
					pPDRoof = (StdRoof2) pObj.Parent;
				
				//if PolymorphicDoodad has a roof, then update it.
				if (pPDRoof != null)
				{
					// Shed roofs revalidate overhang offsets first so that the low gable wall
					// stays on the left even if the points were slid past each other.
					if (pPDRoof.RoofType == RoofType.Shed)
					{
						// This will make sure that if the points are slid to opposite orientations, the low gable wall always goes to the left.
						pPDRoof.ValidateOverhangOffsets();
					}
					pPDRoof.SetDirty();

					// Surfaces are rebuilt before UpdateObjects because the left/right vector and
					// overhang surfaces are derived from the updated geometry.
					Roof2.UpdateRoofSurfaces(pLevel, true, true, true, false);

                    PointD sidePointCW = PointD.Origin;
                    PointD beginPt = ((EditDoodad)_prim).BeginPt;
                    if (((EditDoodad)_prim).EditObj != null)
                    {
                        sidePointCW = ((EditDoodad)_prim).EditObj.GetEdge(((EditDoodad)_prim).EditIndex).GetMidPoint();
                    }
                    // Direction from the drag start toward the midpoint of the edited edge; the
                    // roof uses it to decide which side was moved. With no edit object it points
                    // toward the origin.
                    PointD leftRight = PointD.NormalizedVectorXY(beginPt, sidePointCW);
					Polygons LOSurfs;

                    // Vertex drags pass false, every other handle type true. _edHandle was
                    // refreshed by the CreateEditHandleInfo call above.
                    pPDRoof.UpdateObjects(_edHandle.HandleType != SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX, leftRight, out LOSurfs);
					pLevel.Cleanup();

					// Process update algorithms.
					UpdateAlgorithmProcessor updateAlgoProcessor = new UpdateAlgorithmProcessor();
					updateAlgoProcessor.Process(pLevel);

					pPDRoof.UpdateLabelPosition();

					RealDoc.SetModified(true);

					// Handles are rebuilt after the recalculation so they sit on the final roof
					// shape.
					DeleteEditHandles();
					CreateEditHandleInfo();
				}
			
                // Regroup any changes made by the edit.
                if (RealDoc != null)
                {
                    // A wall line regroups only its own group and recalculates that group's
                    // quantities, then drops cached gutter rendering for it and its neighbours.
                    // Anything else runs a full regroup of the document.
                    RefLineGeom wallGeom = pObj as RefLineGeom;
                    if (wallGeom != null)
                    {
                        Group group = ((Dimensioned)pObj.Parent).GetGroup();
                        GroupingElement grpElem = new GroupingElement();
                        group.InitializeGrpElem(grpElem);
                        RealDoc.Host.RecalculateAllQuantities(grpElem);
						wallGeom.RefLine.ClearGutterRenderListAndNeighbors();
                    }
                    else
                    {
                        UpdateGroupingProcessor groupingProcessor = new UpdateGroupingProcessor((SktIDs)null);
                        groupingProcessor.Process(RealDoc);
                    }
                    RealDoc.Host.UIExchangeFromSketch();
                }
				eRet = EDIT_OP_RET.OPR_SUCCESS;
			} // if create edit handles
			// Roof annotation is restored whether or not handles were created, matching the escape
			// path.
			RestoreRoofAnnotation();
			_wc.SendUINotification(UINotification.INVALIDATE);
			return eRet;
		}
        /// <summary>
		/// Special messages that are KEYBOARD messages (intercepted as they come in)
		/// are still passed here by EditOp class. This class should only intercept
		/// messages that it really wants for itself, and send the others back to the
		/// parent class using a base class function.
		/// In this function, the SHIFT and ESCAPE keys are handled. If the SHIFT key
		/// is used, just call the EditDoodad class drag function again with the new
		/// information from UIInfo.
		/// </summary>		
        public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			switch (msg)
			{
				case MESSAGE_ID.SKE_SHIFT: 
				{
			// Shift is recorded even with no drag in progress. Once a drag is running the current
			// non-snapped point is redragged so the constraint applies at once, without waiting
			// for a mouse move.
			_shiftKeyDown = true;

					if (_prim!=null && IsDragStarted())
					{
						_prim.DragTo(_wc.GetView(), ref info.PosWorldNoSnap);
						// invalidate is to show new drag image
						_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
						return EDIT_OP_RET.OPR_SUCCESS;
					}
					break;
				}
				case MESSAGE_ID.SKE_ESCAPE:
				{
					// Escape cleans up the level and then still falls through to the base handler.
					CleanUpLevelOnRButtonDownOrEscape();
					RestoreRoofAnnotation();
					break;
				}
			}	
		
			return base.HandleSpecialKeyDownMessages(info, msg);
		}

        public void HandleDeleteMessage()
        {
            if ( _edHandle != null && _edHandle.ObjType == TypeID.Roof2 )
            {
                ((EditDoodad)_prim).RemoveControlPoint();
            }
        }

        /// <summary>
		/// if SHIFT key has been released while Drag is started,
		/// then we have to handle this key release and use it.
		/// </summary>		
        public override EDIT_OP_RET HandleSpecialKeyUpMessages(UIInfo info, MESSAGE_ID msg)
		{
			switch (msg)
			{
				case MESSAGE_ID.MSG_SHIFTKEYUP: 
				{
					_shiftKeyDown = false;

					if (_prim!=null && IsDragStarted())
					{
						_prim.DragTo(_wc.GetView(), ref info.PosWorldNoSnap);
						// invalidate is to show new drag image
						_wc.SendUINotification(UINotification.INVALIDATE_ONLY);
					}

					// Shift-up is always consumed here and never reaches the base handler.
					return EDIT_OP_RET.OPR_SUCCESS;
				}
			}	
		
			return base.HandleSpecialKeyUpMessages(info, msg);
		}
		#endregion

		#region Exit Stuff
		
        public override void Finish()
		{
			DeleteEditHandles();
			_wc.SendUINotification(UINotification.INVALIDATE);
			// Only the notify handler is detached; the other three event subscriptions made in the
			// constructor stay attached.
			_prim.BusiToUINotifyEvent -= new BusiToUINotifyDelegate(_wc.BusiToUINotify);
		}
		#endregion

		public override void Abort()
		{
			UndoPop_Perform();
		}

		/// <summary>
		///  Returns if this edit op needs to be aborted after a level change.	
		/// </summary>	
		/// <returns>true - needs to be aborted. </returns>	
		public override bool NeedsResetOnLevelChange()
		{
			// Always true: the edited objects and level belong to the level current when the op
			// started.
			return true;
		}

		// Handles Pushing undos when in multiedit op
		private void AddUndo()
		{
			// In a multi edit only the primary op touches the undo stack, so one user action
			// pushes and pops a single undo entry.
			if (IsMultiOp && !IsMultiOpPrimaryOp)
				return;
			_wc.AddUndo();
		}
		// Handles popping undos when in multiedit op
		private void UndoPop_Perform()
		{
			if (IsMultiOp && !IsMultiOpPrimaryOp)
				return;
			_wc.PopUndo();
		}

		#region Local methods to handle dragging functions
        private void StartDrag(UIInfo info, PT_USE_TYPE usePtAs)
		{
			_ptStart = info.GetCursorPos(usePtAs);
			_prim.BeginDrag(_wc.GetView(), ref _ptStart);

			_ptCurr = _ptStart;
			SetDragStarted(true);
		}

		/// <summary>
		/// Using the information from the busineses layer EditPrimitive
		/// class, create an edit handle that is used to change a polymorphic
		/// doodad.
		/// </summary>
        bool CreateEditHandleInfo()
		{
			Sketch.Busi.EditHandleInfo	pInfo = ((EditDoodad)_prim).CreateEditHandleInfo(_wc.ViewIs3D);
			if (pInfo != null)
			{
				EHInfos	infos = new EHInfos();
				infos.Add(pInfo);

				_wc.AddEditHandles(infos);
				EHContainer handles = _wc.GetEditHandles();
				// Only the first handle is kept; one info is added, so handles[0] is assumed to be
				// it.
				if (handles != null && handles.Count > 0)
				{
					_edHandle = handles[0];
					return true;
				}
			}
			return false;
		}
		#endregion // methods to handle dragging

		#region Member Data
		/// <summary>
		/// Used to know when mouse movements are valid. Meaning, should be true after
		/// mouse leaves EditHandle square that triggered this operation.
		/// </summary>
		bool _mouseMovedOutOfEditHandle;

		/// <summary>
		/// Use to keep track of the the bounding polygon
		/// of the edit handle that initiated this edit op. Mouse moves are ignored
		/// while the cursor is within this polygon and has not yet left it.
		/// </summary>
		Polygon _ehBound;
        /// <summary>
        /// Whether a roof in a multi edit is broken off as a copy.
        /// </summary> 
        bool _isRoofCopy;
		#endregion

        #region Properties
        /// <summary>
        /// Returns True if in MultiEditOp mode
        /// </summary>
        public bool IsMultiOp
        {
            get { return _isMultiOp; }
            set
            {
                _isMultiOp = value;
                ((EditDoodad)_prim).IsMultiOp = value;
            }
        }
        bool _isMultiOp;

        /// <summary>
        /// Returns True if this should contain the real data - used only in MultiEditOp mode
        /// </summary>
        public bool IsMultiOpPrimaryOp
        {
            get { return _isMultiOpPrimaryOp; }
            set
            {
                _isMultiOpPrimaryOp = value;
                ((EditDoodad)_prim).IsMultiOpPrimaryOp = value;
            }
        }
        bool _isMultiOpPrimaryOp;

        /// <summary>
        /// Returns Interior document - used only in MultiEditOp mode
        /// </summary>
        Document InterRealDoc
        {
            get { return ((EditDoodad)_prim).InterRealDoc; }
        }

        /// <summary>
        /// Returns the workspace document, or the interior document in MultiEditOp mode
        /// </summary>
        Document RealDoc
        {
            get 
            {
                // Outside a multi edit all edits go to the workspace document; inside one they go
                // to the primitive's interior copy, which may be null until assigned.
                if (IsMultiOp == false)
                    return _wc.SktDoc;
                return InterRealDoc;
            }
        }

        Level CurrentLevel()
        {
            Level curentLevel = null;
            Base origObj =  ((EditDoodad)_prim).OrigObj;
            if (origObj != null)
            {
                curentLevel = origObj.GetLevel();
                if (IsMultiOp)
                {
                    // The level is looked up by ID in the interior document. If it is missing, the
                    // workspace's current level is used. Either way it takes the workspace
                    // measure-mode flag.
                    Level interLevel = InterRealDoc.GetLevelByID(curentLevel.ID);
                    if (interLevel != null)
                        curentLevel = interLevel;
                    else
                        curentLevel = _wc.GetCurrentLevel();
                    curentLevel.IsMsrMode = _wc.GetCurrentLevel().IsMsrMode;
                }
            }       
            return curentLevel;
        }

        /// <summary>
        /// Adds ghost edit handle at bottom of list
        /// </summary>
        public void AddGhostEditHandle()
        {

            PointD controlPointsCentroid = PointD.Origin;

            // For the roof we use the centroid of the control points as the destination for the readout line.
            if (((EditDoodad)this._prim).OrigObj is Roof2FP)
            {
                GeomD controlPoints = (((EditDoodad)_prim).OrigObj as EditableDoodad).GetControlPoints();
                controlPointsCentroid = controlPoints.GetCentroidXY();
            }

            if (_edHandle != null)
                AddGhostEditHandle(_edHandle.ObjPtr,controlPointsCentroid); 
        }

        public void ConfirmMeasurement(CoreEnumerations.SktID levelId)
        {
            ((EditDoodad)_prim).ConfirmMeasurement(levelId);
        }
        #endregion
    }
}
