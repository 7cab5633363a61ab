/*
 * Drives a drag of an angled stair tread through an edit handle. The constructor wires the
 * primitive's ortho-constraint check and derives the mouse projection from the handle's hot spot.
 * The first move with the button down, or with a literal point, binds the staircase to the
 * primitive, and the shared drag code then moves it. Release rebuilds walls, surfaces, flooring
 * and grouping, refreshes the selection and marks the document modified. All mouse handlers do
 * nothing while keyboard input is active; a display flag set on press is cleared in Finish.
 */
using System;

using Sketch.Interface;
using Sketch.Sys;
using Sketch.Busi;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class AngledTreadMoveOp : EditOp
	{
		private bool _firstMove;
		public AngledTreadMoveOp(IWorkspaceController wksp, EditHandle edHandle, UIInfo info)
			: base(SKT_OP_ID.OP_ANGLED_TREAD_MOVE, wksp)
		{
			_firstMove = true;
			_edHandle = edHandle;
			_prim = new AngledTreadMovePrim(wksp.SktDoc);
			_prim.IsOrthoConstrainEvent += new EditPrimitive.IsOrthoConstrainDelegate(IsOrthoConstrain);
			if (edHandle != null)
			{
				// Without a handle, no projection is derived.
				DeriveProjectionData(out _mouseProjection, _wc, null, edHandle.HotSpot);
			}
		}

		public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == UiCore.KEYBOARD_STATE.KB_ACTIVE)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			// A literal point maps to one point-use value and anything else maps to another before
			// the shared handler runs.
			UiCore.PT_USE_TYPE type = (UiCore.PT_USE_TYPE)(usePtAs == UiCore.PT_USE_TYPE.PT_LITERAL ? 1 : 2);
			// Client refresh is switched off around the shared handler and back on afterwards.
			_wc.SetClientRefresh(false);
			UiCore.EDIT_OP_RET rt = CommonLButtonDown(info, type);
			_wc.SetClientRefresh(true);
			// An undo step is recorded only when the shared handler returns the zero result.
			if (rt == 0)
			{
				_wc.AddUndo();
			}

			_wc.GetView().SetDisplayFlag(0x100000u, true);

			return rt;
		}

		public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == UiCore.KEYBOARD_STATE.KB_ACTIVE)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			AngledTreadMovePrim prim = (AngledTreadMovePrim)_prim;
			// Walls are marked dirty before the surfaces update; the algorithm, flooring and
			// grouping steps then run on the updated level.
			prim.DirtyUpWalls();

			_wc.GetCurrentLevel().UpdateSurfaces(true);

			Document doc = _wc.SktDoc;

			new UpdateAlgorithmProcessor().Process(doc);
			doc.UpdateFlooring();
			new UpdateGroupingProcessor().Process(doc);
			SetDragStarted(false);
			// Reset so that the next drag binds the staircase again.
			_firstMove = true;

			// The 3D view reselects the current item, while the plan view rebuilds the edit
			// handles.
			if(_wc.ViewIs3D)
			{
				ReSelectCurrent();
			}
			else
			{
				UpdateEditHandles();
			}
			_wc.VerifySelections();

			_wc.SendUINotification(UINotification.INVALIDATE);
			doc.SetModified(true);
			return UiCore.EDIT_OP_RET.OPR_DONE;
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == UiCore.KEYBOARD_STATE.KB_ACTIVE)
			{
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}

			if (_firstMove)
			{
				if (info.IsLButtonDown() || usePtAs == UiCore.PT_USE_TYPE.PT_LITERAL)
				{
					((AngledTreadMovePrim)_prim).SetStaircase(_edHandle);
					_firstMove = false;
				}
			}

			UiCore.PT_USE_TYPE type = (UiCore.PT_USE_TYPE)(usePtAs == UiCore.PT_USE_TYPE.PT_LITERAL ? 1 : 2);
			UiCore.EDIT_OP_RET rt = CommonMouseMove(info, type);

			_wc.SendUINotification(UINotification.INVALIDATE);

			return rt;
		}

		public override void Finish()
		{
			_wc.GetView().SetDisplayFlag(0x100000u, false);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}
	}
}
