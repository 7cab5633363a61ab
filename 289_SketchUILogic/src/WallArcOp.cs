/*
 * Bends a wall into an arc while the user drags one of its edit handles. The constructor creates a
 * WallMoveArc primitive and subscribes to its ortho-constraint event. The first real drag or typed
 * measurement calls DoFirstMove to attach the handle's wall to the primitive, and later moves go
 * through CommonMouseMove. On button-up, ResetEditPrim ends the drag, rebuilds level and document
 * data, and swaps in a new primitive. It then reattaches that primitive to the refreshed handle.
 * _firstMove is set again after each release, so every drag attaches anew.
 */
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class WallArcOp : EditOp
	{
		/// <summary>
		/// Stays true until DoFirstMove succeeds for the current drag, and LButtonUp sets it back
		/// to true.
		/// </summary>
		private bool _firstMove;

		public WallArcOp(IWorkspaceController wksp, EditHandle edHandle, UIInfo info)
			: base(SKT_OP_ID.SKT_OP_WALL_ARC, wksp)
		{
			_firstMove = true;
			_edHandle = edHandle;
			_prim = new WallMoveArc(wksp.GetDoc());
			_prim.IsOrthoConstrainEvent += IsOrthoConstrain;
			if (edHandle != null)
			{
				// Projection data is derived only when a handle exists, using the handle's hot
				// spot.
				DeriveProjectionData(out _mouseProjection, _wc, null, edHandle.HotSpot);
			}
		}

		public override UiCore.EDIT_OP_RET UpdateMeasurement(double newValue, LockOptions lockOption, bool trial)
		{
			if (_firstMove)
			{
				// A measurement typed before any mouse movement attaches the wall at the
				// primitive's current point as a literal position, so DoFirstMove skips its
				// small-movement check.
				UIInfo firstMoveInfo = new UIInfo
				{
					PosWin = ((WallMoveArc)_prim).CurrentPoint
				};
				if (!DoFirstMove(firstMoveInfo, UiCore.PT_USE_TYPE.PT_LITERAL))
				{
					// If attaching fails, the measurement is dropped and _firstMove stays true, so
					// the next attempt tries again.
					return UiCore.EDIT_OP_RET.OPR_SUCCESS;
				}
				_firstMove = false;
			}
			return base.UpdateMeasurement(newValue, lockOption, trial);
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == UiCore.KEYBOARD_STATE.KB_ACTIVE)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			UiCore.PT_USE_TYPE useType = ((usePtAs != UiCore.PT_USE_TYPE.PT_LITERAL) ? UiCore.PT_USE_TYPE.PT_AUTOCAD : UiCore.PT_USE_TYPE.PT_SKETCH);
			// Client refresh is paused while CommonLButtonDown runs and is switched back on
			// afterwards.
			_wc.SetClientRefresh(refreshClient: false);
			UiCore.EDIT_OP_RET result = CommonLButtonDown(info, useType);
			_wc.SetClientRefresh();
			switch (result)
			{
			case UiCore.EDIT_OP_RET.OPR_SUCCESS:
				// An undo step is recorded only when the press succeeded.
				_wc.AddUndo();
				break;
			}
			if (info.IsLButtonDown())
			{
				// This display flag stays on while the button is held, and Finish turns it off.
				_wc.GetView().SetDisplayFlag(1048576u, value: true);
			}
			return result;
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == UiCore.KEYBOARD_STATE.KB_ACTIVE || _isEditingMsr)
			{
				if (_isEditingMsr)
				{
					// A release that ends measurement editing only clears the flag and applies no
					// geometry change.
					_isEditingMsr = false;
				}
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			UiCore.PT_USE_TYPE useType = ((usePtAs != UiCore.PT_USE_TYPE.PT_LITERAL) ? UiCore.PT_USE_TYPE.PT_AUTOCAD : UiCore.PT_USE_TYPE.PT_SKETCH);
			UiCore.EDIT_OP_RET result = ResetEditPrim(info, useType, restart: false);
			SetDragStarted(false);
			_firstMove = true;
			if (result == UiCore.EDIT_OP_RET.OPR_ERROR)
			{
				// OPR_ERROR means no edit handle survived the rebuild, so the change is rolled
				// back and the operation ends.
				_wc.Undo(false);
				return UiCore.EDIT_OP_RET.OPR_DONE;
			}
			ReSelectCurrent();
			_wc.SendUINotification(UINotification.INVALIDATE);
			_wc.IHost.UIExchangeFromSketch();
			// The operation stays active only while the handle still refers to an object.
			if (_edHandle != null && _edHandle.ObjPtr != null)
			{
				return result;
			}
			return UiCore.EDIT_OP_RET.OPR_DONE;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == UiCore.KEYBOARD_STATE.KB_ACTIVE || _isEditingMsr)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			// The wall is attached only during a real drag or for a literal point. A plain hover
			// never attaches it.
			if (_firstMove && (info.IsLButtonDown() || usePtAs == UiCore.PT_USE_TYPE.PT_LITERAL))
			{
				if (!DoFirstMove(info, usePtAs))
				{
					return UiCore.EDIT_OP_RET.OPR_SUCCESS;
				}
				_firstMove = false;
			}
			UiCore.PT_USE_TYPE useType = ((usePtAs != UiCore.PT_USE_TYPE.PT_LITERAL) ? UiCore.PT_USE_TYPE.PT_AUTOCAD : UiCore.PT_USE_TYPE.PT_SKETCH);
			return CommonMouseMove(info, useType);
		}

		public override void Finish()
		{
			_wc.GetView().SetDisplayFlag(1048576u, value: false);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		public bool DoFirstMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			// Three pixels are converted to world units. For example, if that gives 0.5, a cursor
			// 0.3 and 0.2 away from _ptStart counts as no movement, and attaching waits for a
			// larger move.
			double tolerance = _wc.GetView().UnProject1D(3);
			PointD vec = PointD.VectorXY(_ptStart, info.GetCursorPos(usePtAs));
			if (SktMathExt.LT(Math.Abs((double)vec.X), tolerance) && SktMathExt.LT(Math.Abs((double)vec.Y), tolerance) && usePtAs != UiCore.PT_USE_TYPE.PT_LITERAL)
			{
				return false;
			}
			if (!SetArcWall(vec, false))
			{
				return false;
			}
			return true;
		}

		public bool SetArcWall(PointD vec, bool showMessage)
		{
			// This reads _edHandle, so a handle must exist when it is called.
			if (!((WallMoveArc)_prim).SetArcWall(_edHandle.GetObjID(), vec))
			{
				if (showMessage)
				{
					_wc.SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("WALL_NOT_MOVABLE"));
				}
				return false;
			}
			return true;
		}

		public UiCore.EDIT_OP_RET ResetEditPrim(UIInfo info, UiCore.PT_USE_TYPE useType, bool restart)
		{
			PointD cursorPos = info.GetCursorPos(useType);
			_prim.UpdateDimensionsFlag = false;
			// The drag must end before walls are merged, surfaces are updated and the document
			// processors run.
			_prim.EndDrag(_wc.GetView(), ref cursorPos);
			Level currentLevel = _wc.GetCurrentLevel();
			currentLevel.CoalesceAndDeleteWalls();
			currentLevel.UpdateSurfaces(false);
			Document doc = _wc.GetDoc();
			new UpdateAlgorithmProcessor().Process(doc);
			doc.UpdateFlooring();
			new UpdateGroupingProcessor((SktIDs)null).Process(doc);
			DoFixWalls();
			currentLevel.Cleanup();
			doc.SetModified(true);
			// The old primitive is unsubscribed first so it no longer raises events into this
			// operation.
			_prim.IsOrthoConstrainEvent -= IsOrthoConstrain;
			_prim = new WallMoveArc(_wc.GetDoc());
			_prim.IsOrthoConstrainEvent += IsOrthoConstrain;
			_wc.VerifySelections();
			UpdateEditHandles();
			_wc.SendUINotification(UINotification.INVALIDATE);
			// UpdateEditHandles may leave _edHandle null, and that case is reported as OPR_ERROR.
			if (_edHandle == null)
			{
				return UiCore.EDIT_OP_RET.OPR_ERROR;
			}
			PointD hotSpot = _edHandle.HotSpot;
			PointD vec = PointD.Vector(hotSpot, cursorPos);
			_ptStart = hotSpot;
			_ptCurr = cursorPos;
			((WallMoveArc)_prim).CurrentPoint = hotSpot;
			if (!SetArcWall(vec, restart))
			{
				return UiCore.EDIT_OP_RET.OPR_DONE;
			}
			if (restart)
			{
				// With restart, dragging resumes at once from the hot spot to the current cursor.
				_prim.BeginDrag(_wc.GetView(), ref hotSpot);
				_prim.DragTo(_wc.GetView(), ref cursorPos);
				_ptCurr = cursorPos;
			}
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			if (msg == MESSAGE_ID.WM_SYSKEYDOWN)
			{
				// System key-downs clean up the level before the base class handles them.
				CleanUpLevelOnRButtonDownOrEscape();
			}
			return base.HandleSpecialKeyDownMessages(info, msg);
		}
	}
}
