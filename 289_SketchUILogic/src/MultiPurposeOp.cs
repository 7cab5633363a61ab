/*
 * Coordinates several child edit operations so that one drag or one typed measurement moves a
 * wall, a wall vertex or a roof piece together with a copy or with neighbouring pieces. After
 * construction, one of the three Initialize methods must run. Each one builds the child ops
 * (WallMoveOp, EditDoodadOp or VertexMoveOp), registers them in _allOps and the per-object map,
 * picks the primary op as _activeOp and sets _opType. The mouse handlers then switch on _opType
 * and forward each event to the child ops, while display and confirmation go mostly through the
 * active op. The constructor turns on measure mode for the current level, and Finish clears it
 * along with the level's multi-op lists.
 */
using System;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class MultiPurposeOp : EditOp
	{
		#region Member Variables
		/// <summary>
		/// Maps an edited object's ID to the first op registered for it; a later op on the same
		/// object does not replace it. LButtonDown_WallVertex uses this map to find the op behind
		/// the clicked handle.
		/// </summary>
		private Dictionary<SktID, EditOp> _objOpPairs;

		/// <summary>
		/// Value of the measurement being edited, taken in SetEditMsr and pushed into child ops
		/// when a measurement is confirmed.
		/// </summary>
		private double _curValue;
		/// <summary>
		/// Primary child op, whose drag and measurements are displayed and which is confirmed on
		/// measurement entry. Each primary or vertex op that is initialised overwrites it, so the
		/// last one wins.
		/// </summary>
		private EditOp _activeOp;

		/// <summary>
		/// Every child op in creation order. In wall copy mode index 0 is the primary op and index
		/// 1 the secondary copy, and RestartSecondaryWallMoveOp relies on that order.
		/// </summary>
		private List<EditOp> _allOps;
		/// <summary>
		/// Read by MsrChanged, DisplayEditHandles and LButtonDown_WallVertex to decide whether a
		/// measurement was edited.
		/// </summary>
		private bool _valueChanged;
		/// <summary>
		/// Selects the WallVertex, WallCopy or RoofCopy handlers; until an Initialize method runs
		/// it keeps its default and the dispatchers fall through to OPR_SUCCESS.
		/// </summary>
		private MultiOpType _opType;

		/// <summary>
		/// Copy of the last left-button-down event and its point mode. Secondary ops created
		/// partway through a drag replay it so that they start from the same point as the primary.
		/// </summary>
		private UIInfo LButtonDownInfo;
		private PT_USE_TYPE LButtonDownUsePtAs;

		/// <summary>
		/// Object being edited. It is the key when a roof copy op is replaced, and after a wall
		/// copy confirmation it is used to reselect the wall; InitWallMoveOp and LButtonUp_WallCopy
		/// overwrite it.
		/// </summary>
		private Base OriginalObject;

		/// <summary>
		/// True when the edit handle carries a BreakObj. In that case no copy op is created up
		/// front and the primary op does not switch to drag measurement on button-up.
		/// </summary>
		private bool isBreakTool;
		/// <summary>
		/// Ensures CreateNewBreakToolSecondaryOp adds at most one extra op per session.
		/// </summary>
		private bool breakToolSecondaryOpActivated;


		#endregion
		#region MultiPurposeOp Constructor
		/// <summary>
		/// Creates the shared MultiPurposePrim and routes its ortho-constraint query to this op. It
		/// also switches the current level into measure mode, which Finish turns off again.
		/// </summary>
		public MultiPurposeOp(IWorkspaceController wc)
			: base(SKT_OP_ID.OP_MULTI_PURPOSE, wc)
		{
			_objOpPairs = new Dictionary<SktID, EditOp>();
			_allOps = new List<EditOp>();
			_prim = new MultiPurposePrim(wc.GetDoc());
			((MultiPurposePrim)_prim).IsOrthoConstrainEvent += new EditPrimitive.IsOrthoConstrainDelegate(IsOrthoConstrain);
			_wc.GetCurrentLevel().IsMsrMode = true;

			_wc.Logger?.Log(SketchLogLevel.Information, "New MultipurposeOp Created");
		}
		#endregion
		#region Methods

		/// <summary>
		/// Roof copy builds a primary EditDoodadOp that edits the original and a secondary op that
		/// copies it, both on the same handle. Setup runs first so that OriginalObject and
		/// isBreakTool match the handle.
		/// </summary>
		public void InitializeRoofWallMove(EditHandle edHandle)
		{
			Setup(edHandle);

			SetDragStarted(true);

			// The primary op is created first, so it sits at index 0 of _allOps and becomes
			// _activeOp.
			InitEditDoodadOp(edHandle, false, true);
			InitEditDoodadOp(edHandle, true, false);

			_opType = MultiOpType.RoofCopy;
		}

		/// <summary>
		/// Wall copy builds a primary WallMoveOp on the handle plus a copying secondary op on a
		/// copy of the handle. With the break tool only the primary is built, and
		/// CreateNewBreakToolSecondaryOp may add a secondary during the drag.
		/// </summary>
		public void InitializeDoubleWallMove(EditHandle edHandle)
		{
			Setup(edHandle);

			SetDragStarted(true);

			InitWallMoveOp(edHandle, false, true);
			if (!isBreakTool)
				InitWallMoveOp(edHandle, true, false);

			_opType = MultiOpType.WallCopy;
		}

		/// <summary>
		/// Sets the prim up for two-wall measurement of the current selection and creates handles
		/// around the vertex of the first selected wall. It then makes a VertexMoveOp for each
		/// WallVertex handle and a non-copy WallMoveOp for each WallSide handle, and finally
		/// highlights msrType in every child op.
		/// </summary>
		public void InitializeWallVertexMove(MSR_TYPE msrType, SktID vertID)
		{
			((MultiPurposePrim)_prim).SetupMsrMode(SKT_EH_TYPE_ID.TwoWallMsr, _wc.GetSelections());

			SetDragStarted(true);
			var currLevel = _wc.GetCurrentLevel();
			// Starts the level's list of break-created walls empty, so IDs from an earlier
			// operation are not carried over.
			currLevel.MultiOpBreakNewWallIDs = new SktIDs(Array.Empty<SktID>());
			currLevel.MultiOpVertID = vertID;

			var primaryWallToEdit = ((MultiPurposePrim)_prim).GetFirstSelectedWall();
			OriginalObject = primaryWallToEdit;
			// Falls back to the origin when no wall is selected.
			PointD primaryWallVertexPos = PointD.Origin;
			if (primaryWallToEdit != null)
				primaryWallVertexPos = primaryWallToEdit.GetVector();

			UpdateNewEditHandles(primaryWallToEdit, EditHandleMsrMode.EDGE_MSR, vertID, true, true, false, false, primaryWallVertexPos);

			var handles = _wc.GetEditHandles();
			int handleCount = handles.Count;
			for (int i = 0; i < handleCount; i++)
			{
				var handle = handles[i];
				_edHandle = handle;
				// Reassigned on every pass, so after the loop isBreakTool reflects the last handle
				// in the list.
				isBreakTool = _edHandle != null && _edHandle.BreakObj != null;
				switch (handle.HandleType)
				{
					case SKT_EH_TYPE_ID.WallVertex:
						InitVertexMoveOp(handle);
						break;
					case SKT_EH_TYPE_ID.WallSide:
						InitWallMoveOp(handle, false, false);
						break;
				}
			}

			((MultiPurposePrim)_prim).SetVertex(vertID);
			UpdateHighlightedMsrID(msrType);
			((MultiPurposePrim)_prim).GetMeasurements();
			SetCurrentEditMsr(msrType);

			_opType = MultiOpType.WallVertex;
		}

		/// <summary>
		/// Stores the handle and derives OriginalObject and isBreakTool from it; a null handle
		/// clears both.
		/// </summary>
		private void Setup(EditHandle edHandle)
		{
			_edHandle = edHandle;
			if (_edHandle == null)
			{
				OriginalObject = null;
				isBreakTool = false;
			}
			else
			{
				OriginalObject = edHandle.ObjPtr;
				isBreakTool = _edHandle.BreakObj != null;
			}
		}

		/// <summary>
		/// Builds one doodad edit op on the handle and registers nothing if the handle is null or
		/// the op's prim is not an EditDoodad. The primary op becomes _activeOp and is not flagged
		/// as a multi op; a secondary op is.
		/// </summary>
		private void InitEditDoodadOp(EditHandle edHandle, bool isCopy, bool isPrimaryOp)
		{
			if (edHandle == null)
				return;

			var doc = _wc.SktDoc;

			var doodadOp = new EditDoodadOp(_wc, edHandle, isCopy);
			var editDood = doodadOp.GetPrim() as EditDoodad;

			if (editDood == null)
				return;

			doodadOp.IsMultiOpPrimaryOp = isPrimaryOp;

			if (isPrimaryOp)
			{
				_activeOp = doodadOp;
				doodadOp.IsMultiOp = false;
			}
			else
				doodadOp.IsMultiOp = true;

			// A multi-op prim is given its own clone of the document, with object IDs kept.
			if (editDood.IsMultiOp)
				editDood.InterRealDoc = doc.CloneKeepIDs<Document>();

			AddToMultiList(doodadOp, edHandle.ObjPtr);
		}

		private void InitVertexMoveOp(EditHandle edHandle)
		{
			if (edHandle == null)
				return;

			var vertexOp = new VertexMoveOp(_wc, edHandle, null);

			_activeOp = vertexOp;

			AddToMultiList(vertexOp, edHandle.ObjPtr);
		}

		/// <summary>
		/// Wall counterpart of InitEditDoodadOp. A secondary op works on the handle returned by
		/// MultiOpCopy instead of the caller's handle. Returns the new op, or null when the handle
		/// is null or the prim is not a WallMovePrim.
		/// </summary>
		private WallMoveOp InitWallMoveOp(EditHandle edHandle, bool isCopy, bool isPrimaryOp)
		{
			if (edHandle == null)
				return null;

			if (!isPrimaryOp)
				edHandle = edHandle.MultiOpCopy();

			// Overwritten by each call, so after InitializeDoubleWallMove it holds the secondary
			// handle's object.
			OriginalObject = edHandle.ObjPtr;

			var doc = _wc.SktDoc;

			var wallOp = new WallMoveOp(_wc, edHandle, (UIInfo)null, isCopy);
            var prim = wallOp.GetPrim() as WallMovePrim;

			if (prim == null)
				return null;

			wallOp.IsMultiOpPrimaryOp = isPrimaryOp;

			if (isPrimaryOp)
			{
				_activeOp = wallOp;
				wallOp.IsMultiOp = false;
			}
			else
				wallOp.IsMultiOp = true;

			if (wallOp.IsMultiOp)
				prim.InterRealDoc = doc.CloneKeepIDs<Document>();

			AddToMultiList(wallOp, edHandle.ObjPtr);

			return wallOp;
		}

		/// <summary>
		/// Runs after a secondary wall move's prim reports a flip. It takes the first
		/// SKT_EHT_INVALID handle as _edHandle, drops the op at index 1 and replays the stored
		/// button-down and the current move into the op at index 0. It does nothing when there are
		/// fewer than two ops.
		/// </summary>
		private void RestartSecondaryWallMoveOp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			var handles = _wc.GetEditHandles();
			int handleCount = handles.Count;
			for (int i = 0; i < handleCount; i++)
			{
				var handle = handles[i];
				if (handle.HandleType == SKT_EH_TYPE_ID.SKT_EHT_INVALID)
				{
					_edHandle = handle;
					break;
				}
			}

			if (_allOps.Count < 2 || _edHandle == null)
				return;

			WallMoveOp wallA = _allOps[1] as WallMoveOp;
			if (wallA == null)
				return;

			RemoveFromMultiList(wallA, _edHandle.ObjPtr);

			WallMoveOp wallB = _allOps[0] as WallMoveOp;
			if (wallB == null)
				return;

			wallB.LButtonDown(LButtonDownInfo, LButtonDownUsePtAs);
			wallB.MouseMove(info, usePtAs);
		}

		// Starts a new WallMovePrim when there is a 'wall move during break tool'. Eg - wall doesn't fully extend in one direction during the break tool.
		private void CreateNewBreakToolSecondaryOp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (breakToolSecondaryOpActivated)
				return;

			WallMoveOp primaryOp = _activeOp as WallMoveOp;
			// Proceeds only while the primary wall op is the sole op and its wall has already been
			// broken.
			if (_edHandle == null || primaryOp == null || !primaryOp.WallBreakHasOccured() || _allOps.Count != 1)
				return;

			var newWall = primaryOp.GetWallBreakNewObject() as Wall;
			if (newWall == null)
				return;

			var templateEditHandle = primaryOp.GetEditHandle();
			if (templateEditHandle == null)
				return;

			// The new handle copies type and ID from the primary's handle but targets the wall
			// created by the break, at the current hotspot.
			EditHandle newEditHandle = new EditHandle(new EditHandleInfo(newWall, templateEditHandle.HandleType, templateEditHandle.ID, _edHandle.HotSpot));

			var secondaryOp = InitWallMoveOp(newEditHandle, true, false);
			if (secondaryOp == null)
				return;

			// Replaying the recorded button-down and then the current move lets the new op catch
			// up with a drag that is already in progress.
			secondaryOp.LButtonDown(LButtonDownInfo, LButtonDownUsePtAs);
			secondaryOp.MouseMove(info, usePtAs);

			breakToolSecondaryOpActivated = true;
		}

		/// <summary>
		/// Both arguments must be non-null. The map keeps only the first op per object, but _allOps
		/// receives every op, so two ops on one object both get events.
		/// </summary>
		private void AddToMultiList(EditOp op, Base obj)
		{
			if (op == null || obj == null)
				return;

			if (!_objOpPairs.ContainsKey(obj.ID))
				_objOpPairs.Add(obj.ID, op);


			_allOps.Add(op);
		}

		/// <summary>
		/// Removes the object's map entry whichever op it points to, then removes the op from
		/// _allOps.
		/// </summary>
		private void RemoveFromMultiList(EditOp op, Base obj)
		{
			if (op == null || obj == null)
				return;

			if (_objOpPairs.ContainsKey(obj.ID))
				_objOpPairs.Remove(obj.ID);

			if (_allOps.Contains(op))
				_allOps.Remove(op);
		}

		/// <summary>
		/// The new op is appended at the end of _allOps, not put in the old op's position.
		/// </summary>
		private void ReplaceOnList(EditOp existingOp, EditOp newOp, Base obj)
		{
			RemoveFromMultiList(existingOp, obj);
			AddToMultiList(newOp, obj);
		}

		#endregion
		#region SessionOp Overrides
		#region Public Interface

		public bool MsrChanged => _valueChanged;

		/// <summary>
		/// Clears the level's multi-op vertex and break-wall lists and its zero-length wall
		/// vertices, and leaves measure mode.
		/// </summary>
		public override void Finish()
		{
			var currLevel = _wc.GetCurrentLevel();
			currLevel.MultiOpWallVertexIds.Clear();
			currLevel.MultiOpBreakNewWallIDs?.Clear();
			currLevel.IsMsrMode = false;

			//Clear zero length walls on finish
			currLevel.ZeroLenWallVerts.Clear();

			_wc.Logger?.Log(SketchLogLevel.Information, "Finishing MultiPurposeOp");
		}

		/// <summary>
		/// Pushes _curValue into the active op and confirms it; a wall op confirms against the
		/// current level. It then clears the multi-op lists, broadcasts the confirmation, resets
		/// the handles and requests a redraw.
		/// </summary>
		public override void CurrentEditOpConfirmMeasurement()
		{
			var currLevel = _wc.GetCurrentLevel();

			if (_activeOp != null)
			{
				_activeOp.UpdateMeasurement(_curValue, LockOptions.None, false);

				if (_activeOp is WallMoveOp wallOp)
				{
					wallOp.ConfirmMeasurement(currLevel);
				}
				else if (_activeOp is VertexMoveOp vertOp)
				{
					vertOp.CurrentEditOpConfirmMeasurement();
				}
			}

			currLevel.MultiOpBreakNewWallIDs?.Clear();
			currLevel.MultiOpWallVertexIds.Clear();
			_wc.SendSketchMessage(MESSAGE_ID.EVENT_WALL_MEASUREMENT_CONFIRM);
			_wc.ResetEditHandles();
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		/// <summary>
		/// Passes the highlighted measurement to every child op; vertex ops also make their prims
		/// recompute measurements.
		/// </summary>
		public override void UpdateHighlightedMsrID(MSR_TYPE type)
		{
			base.UpdateHighlightedMsrID(type);

			foreach (var op in _allOps)
			{
				op.UpdateHighlightedMsrID(type);
				if (op is VertexMoveOp)
					((VertexMove)op.GetPrim()).GetMeasurements();
			}
		}

		/// <summary>
		/// Ends the op when the click lands on a handle with an object, or off every handle while
		/// nothing has changed. If a value was edited, it goes to the op mapped to the clicked
		/// object, and wall ops also confirm. Selections and multi-op lists are then cleared and
		/// OPR_DONE is returned; otherwise OPR_SUCCESS keeps the op alive.
		/// </summary>
		private EDIT_OP_RET LButtonDown_WallVertex(UIInfo info, PT_USE_TYPE usePtAs)
		{
			UnProjectData data = this.ConvertPoint(info, usePtAs);
			EditHandle pEHBase = IsPointInHotRect(data, _wc.GetEditHandles());
			if ((pEHBase != null && pEHBase.ObjPtr != null) || (pEHBase == null && !_valueChanged))
			{
				var currLevel = _wc.GetCurrentLevel();
				// Reaching this branch with _valueChanged true means the first condition held, so
				// pEHBase and its object are non-null here.
				if (_valueChanged)
				{

					var childSktID = pEHBase.ObjPtr.ID;
					if (_objOpPairs.ContainsKey(childSktID) && _objOpPairs[childSktID] != null)
					{
						if (_objOpPairs[childSktID] is WallMoveOp wallOp)
						{
							_objOpPairs[childSktID].UpdateMeasurement(_curValue, LockOptions.None, false);
							wallOp.ConfirmMeasurement(currLevel);
						}
						else if (_objOpPairs[childSktID] is VertexMoveOp vertOp)
						{
							_objOpPairs[childSktID].UpdateMeasurement(_curValue, LockOptions.None, false);
						}
					}
				}

				_wc.ClearSelections(true, true);

				currLevel.MultiOpBreakNewWallIDs?.Clear();
				currLevel.MultiOpWallVertexIds.Clear();
				_wc.SendUINotification(UINotification.CONFIRM_TWO_SURFACE_MEASUREMENT);
				return EDIT_OP_RET.OPR_DONE;
			}
			else if (!_valueChanged)
			{
				_wc.SendUINotification(UINotification.CONFIRM_TWO_SURFACE_MEASUREMENT);
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// A click on an invalid or wall handle goes to every op, and only the current handle is
		/// kept. A click on empty space confirms the primary wall op, clears selections and ends
		/// the op with OPR_LEFTOVER.
		/// </summary>
		private EDIT_OP_RET LButtonDown_WallCopy(UIInfo info, PT_USE_TYPE usePtAs)
		{
			UnProjectData data = this.ConvertPoint(info, usePtAs);
			EditHandle pEHBase = IsPointInHotRect(data, _wc.GetEditHandles());

			if (pEHBase != null)
			{
				if (pEHBase.HandleType == SKT_EH_TYPE_ID.SKT_EHT_INVALID || pEHBase.HandleType == SKT_EH_TYPE_ID.Wall)
				{
					foreach (EditOp op in _allOps)
						op.LButtonDown(info, usePtAs);
					DeleteEditHandlesExcept(_edHandle);
				}
			}
			else if (_activeOp is WallMoveOp wallOp)
			{
				wallOp.ConfirmMeasurement(_wc.GetCurrentLevel());
				_wc.ClearSelections();
				return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// On a wall handle, every op gets the click; a secondary op may hand over to its next op,
		/// which also gets the click. The swap on the lists waits until after the loop because
		/// changing a List during foreach throws. A click on an EnterValue handle confirms the
		/// first secondary op, and a click elsewhere confirms the active op; both end the op.
		/// </summary>
		private EDIT_OP_RET LButtonDown_RoofCopy(UIInfo info, PT_USE_TYPE usePtAs)
		{
			UnProjectData data = this.ConvertPoint(info, usePtAs);
			EditHandle pEHBase = IsPointInHotRect(data, _wc.GetEditHandles());
			if ((pEHBase != null) && (pEHBase.HandleType == SKT_EH_TYPE_ID.Wall))
			{
				EditDoodadOp doodOpToDel = null;
				EditDoodadOp doodOpToAdd = null;
				foreach (EditOp op in _allOps)
				{
					op.LButtonDown(info, usePtAs);

					if (op is EditDoodadOp doodOp && !doodOp.IsMultiOpPrimaryOp)
					{
						doodOpToDel = doodOp;
						doodOpToAdd = doodOp.GetNextOp() as EditDoodadOp;

						if (doodOpToAdd != null)
							doodOpToAdd.LButtonDown(info, usePtAs);
					}
				}

				if (doodOpToAdd != null)
					this.ReplaceOnList(doodOpToDel, doodOpToAdd, OriginalObject);
			}
			else
			{
				var currLevel = _wc.GetCurrentLevel();
				if (pEHBase != null && pEHBase.HandleType == SKT_EH_TYPE_ID.EnterValue)
				{
					foreach (EditOp op in _allOps)
					{
						if (op is EditDoodadOp doodOp && !doodOp.IsMultiOpPrimaryOp)
						{
							doodOp.ConfirmMeasurement(currLevel.ID);
							break;
						}
					}
					_wc.ClearSelections();
					return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;
				}
				else if (_activeOp is EditDoodadOp doodOp)
				{
					doodOp.ConfirmMeasurement(currLevel.ID);
					_wc.ClearSelections();
					return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER;
				}
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// The click is recorded before dispatch so that secondary ops created later in the drag
		/// can replay it.
		/// </summary>
		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			LButtonDownInfo = new UIInfo(info);
			LButtonDownUsePtAs = usePtAs;

			if (_opType == MultiOpType.WallVertex)
				return LButtonDown_WallVertex(info, usePtAs);

			if (_opType == MultiOpType.WallCopy)
				return LButtonDown_WallCopy(info, usePtAs);

			if (_opType == MultiOpType.RoofCopy)
				return LButtonDown_RoofCopy(info, usePtAs);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// For EnterValue, confirms the first secondary wall op, clears selections and handles,
		/// then reselects the original wall from the current level and keeps only the handle whose
		/// type and ID match the one being edited. For EditWallMsr, the primary op is set as the
		/// next op for typed entry. A handled value of false tells the caller to treat this as an
		/// ordinary drag end.
		/// </summary>
		private EDIT_OP_RET LbuttonUpWallCopyWithEditHandle(EditHandle pSrch, out bool handled)
		{
			if (pSrch == null)
			{
				handled = false;
				return EDIT_OP_RET.OPR_DONE;
			}

			handled = true;
			if (pSrch.HandleType == SKT_EH_TYPE_ID.EnterValue && _activeOp is WallMoveOp)
			{
				var currLevel = _wc.GetCurrentLevel();

				foreach (EditOp op in _allOps)
				{
					if (op is WallMoveOp wallOp && !wallOp.IsMultiOpPrimaryOp)
					{
						wallOp.ConfirmMeasurement(currLevel);
						var recentHandle = _edHandle;
						_wc.ClearSelections();
						DeleteEditHandles();

                        if (OriginalObject != null && recentHandle != null)
                        {
                            var origObjectFromNewDoc = currLevel.GetByID<Wall>(OriginalObject.ID);
                            if (origObjectFromNewDoc != null)
                            {
                                _wc.SelectObj(origObjectFromNewDoc);

								var ghostHandle = _wc.GetEditHandles();
                                EditHandle selEditHandle = null;
                                for (int i = 0; i < ghostHandle.Count; i++)
                                {
									var tempHandle = ghostHandle[i];
									if (tempHandle.HandleType == recentHandle.HandleType && tempHandle.ID == recentHandle.ID)
									{
										selEditHandle = tempHandle;
										break;
									}
                                }

                                if (selEditHandle != null)
                                    DeleteEditHandlesExcept(selEditHandle);
                            }

                        }
						return (EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER);
					}
				}
				return EDIT_OP_RET.OPR_DONE;
			}
			else if (pSrch.HandleType == SKT_EH_TYPE_ID.EditWallMsr)
			{
				WallMoveOp primaryOp = _activeOp as WallMoveOp;
				if (primaryOp != null && !isBreakTool)
				{
					_nextEditOp = primaryOp;
					primaryOp.SetDragStarted(true);

					// This is for when the user uses the measurements inputs.
					primaryOp.IsMultiOp = false;
					EDIT_OP_RET retVal = primaryOp.SetUpEditWallMeasurement(pSrch);
					_wc.SendUINotification(UINotification.PAINT);

					if (retVal != EDIT_OP_RET.OPR_SUCCESS)
						return retVal;
				}
				return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;
			}

			handled = false;
			return EDIT_OP_RET.OPR_DONE;
		}

		/// <summary>
		/// Ends the drag in every wall op, and an error from any op clears selections and aborts.
		/// Afterwards a primary op that did not finish switches to drag measurement (not with the
		/// break tool), and the last secondary op adds a ghost handle for the moved copy.
		/// </summary>
		private EDIT_OP_RET LButtonUp_WallCopy(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// First - Test to see if user used the measurements inputs.
			var data = this.ConvertPoint(info, usePtAs);
			EditHandle pSrch = IsPointInHotRect(data, _wc.GetEditHandles());

			var lbuResult = LbuttonUpWallCopyWithEditHandle(pSrch, out bool handled);
			if (handled)
				return lbuResult;
			// If we didn't use the measurements inputs, we continue

			WallMoveOp primaryWallOp = null;
			WallMoveOp secondaryWallOp = null;

			foreach (var op in _allOps)
			{
				var wmOp = op as WallMoveOp;
				if (wmOp == null)
				{
					_wc.Logger?.Log(SketchLogLevel.Warning, "WallMoveOp is null");
					continue;
				}

				var wmPrim = wmOp.GetPrim() as WallMovePrim;
				if (wmPrim == null)
				{
					_wc.Logger?.Log(SketchLogLevel.Warning, "WallMovePrim is null");
					continue;
				}

				var result = wmOp.LButtonUp(info, usePtAs);
				if (result == EDIT_OP_RET.OPR_ERROR)
				{
					_wc.ClearSelections(true);
					_wc.Logger?.Log(SketchLogLevel.Error, "WallMoveOp in MultiPurposeOp failed");
					return result;
				}

				if (wmOp.IsMultiOpPrimaryOp)
				{
					if (result != EDIT_OP_RET.OPR_DONE)
					{
						primaryWallOp = wmOp;
					}
				}
				else
				{
					// From here on, OriginalObject refers to the wall moved by the secondary op.
					OriginalObject = wmPrim.GetMoveWall();
					secondaryWallOp = wmOp;
				}
			}

			DeleteEditHandles();

			if (primaryWallOp != null && !isBreakTool)
				primaryWallOp.SetUpDragMeasureMultiOp();

			if (secondaryWallOp != null)
				secondaryWallOp.MultiOpAddGhostEditHandle(OriginalObject);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Ends the drag in each doodad op, and the last secondary op that did not report an error
		/// adds a ghost handle.
		/// </summary>
		private EDIT_OP_RET LButtonUp_RoofCopy(UIInfo info, PT_USE_TYPE usePtAs)
		{
			EditDoodadOp secondaryDoodOp = null;

			foreach (EditOp op in _allOps)
			{
				if (op is EditDoodadOp doodOp)
				{
					var result = doodOp.LButtonUp(info, usePtAs);
					if (result != EDIT_OP_RET.OPR_ERROR && !doodOp.IsMultiOpPrimaryOp)
						secondaryDoodOp = doodOp;
				}
			}

			if (secondaryDoodOp != null)
				secondaryDoodOp.AddGhostEditHandle();

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (_opType == MultiOpType.WallCopy)
				return LButtonUp_WallCopy(info, usePtAs);

			if (_opType == MultiOpType.RoofCopy)
				return LButtonUp_RoofCopy(info, usePtAs);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// Forwards the move to every op. If a secondary's prim flipped, the restart runs after the
		/// loop because it removes an op from _allOps.
		/// </summary>
		private EDIT_OP_RET MouseMove_WallCopy(UIInfo info, PT_USE_TYPE usePtAs)
		{
			bool restartSecondaryWallMove = false;

			foreach (var op in _allOps)
			{
				op.MouseMove(info, usePtAs);

				if (op is WallMoveOp wallOp)
				{
					if (wallOp.GetPrim() is WallMovePrim prim && !wallOp.IsMultiOpPrimaryOp)
					{
						if (prim.DidFlipOccur())
							restartSecondaryWallMove = true;
					}
				}
			}

			if (restartSecondaryWallMove)
				RestartSecondaryWallMoveOp(info, usePtAs);

			if (isBreakTool)
				CreateNewBreakToolSecondaryOp(info, usePtAs);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		private EDIT_OP_RET MouseMove_RoofCopy(UIInfo info, PT_USE_TYPE usePtAs)
		{
			foreach (EditOp op in _allOps)
				op.MouseMove(info, usePtAs);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (_opType == MultiOpType.WallCopy)
				return MouseMove_WallCopy(info, usePtAs);

			if (_opType == MultiOpType.RoofCopy)
				return MouseMove_RoofCopy(info, usePtAs);

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		/// <summary>
		/// In vertex mode the handles stay hidden until a measurement has changed.
		/// </summary>
		public override void DisplayEditHandles(DisplayParams dp)
		{
			if (_opType == MultiOpType.WallVertex && !MsrChanged)
				return;

			base.DisplayEditHandles(dp);
		}

		/// <summary>
		/// Marks the measurement editable and stores its value in _curValue. It then hands the base
		/// class's _editedMsr to every child op so that they all edit the same measurement.
		/// </summary>
		public override void SetEditMsr(LinearMeasurement msr)
		{
			if (msr == null)
				return;
			msr.SetEditable(true);
			_curValue = msr.GetValue(false);
			base.SetEditMsr(msr);

			foreach (EditOp op in _allOps)
				op.SetEditMsr(_editedMsr);
		}

		/// <summary>
		/// Vertex mode draws every child op that has started dragging; the other modes draw only
		/// the active op.
		/// </summary>
		public override void DisplayDrag(DisplayParams dp)
		{
			if (_opType == MultiOpType.WallVertex)
			{
				foreach (EditOp op in _allOps)
				{
					if (op.IsDragStarted())
						op.GetPrim().DisplayDrag(dp);
				}
			}
			else if (_activeOp != null && _activeOp.IsDragStarted())
			{
				_activeOp.GetPrim().DisplayDrag(dp);
			}
		}

		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			// 60401 means the Undo messages.
			if ((int)msg == 60401)
				_wc.Undo();

			return base.HandleSpecialKeyDownMessages(info, msg);
		}

		/// <summary>
		/// Vertex mode shows only the first vertex op's measurements, and the copy modes show the
		/// active op's.
		/// </summary>
		public override void DisplayMeasurements(DisplayParams dp)
		{
			if(_opType == MultiOpType.WallVertex)
			{
				foreach (EditOp op in _allOps)
				{
					if (op is VertexMoveOp)
					{
						op.DisplayMeasurements(dp);
						return;
					}
				}
			}
			else if (_opType == MultiOpType.WallCopy || _opType == MultiOpType.RoofCopy)
			{
				_activeOp.DisplayMeasurements(dp);
			}
		}

		/// <summary>
		/// In wall copy mode each secondary op draws its temporary new room before the base paint
		/// runs.
		/// </summary>
		public override EDIT_OP_RET Paint(UIInfo info)
		{
			if (_opType == MultiOpType.WallCopy)
			{
				foreach (var op in _allOps)
				{
					if (op is WallMoveOp wallOp && !wallOp.IsMultiOpPrimaryOp)
					{
						wallOp.DisplayTempNewRoom();
					}
				}
			}
			return base.Paint(info);
		}
		#endregion
		#endregion
	}
}
