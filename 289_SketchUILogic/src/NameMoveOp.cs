/*
 * Drives a NameMove prim bound to the handle's object: each mouse event goes to the base class's
 * common handlers, with any point mode other than literal narrowed to fractional. While the
 * keyboard is active, mouse events are ignored.
 */
using System;

using Sketch.Busi;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Goes with NameMove prims which allow you to drag and rotate Doodad room names.
	/// </summary>
	[Serializable]
	public class NameMoveOp : EditOp
	{
		#region Constructors
		/// <summary>
		/// The handle must be non-null, because its object ID picks the label that the prim moves.
		/// </summary>
		public NameMoveOp(IWorkspaceController pWkspace, EditHandle edHandle)
			: base(SKT_OP_ID.OP_NAME_MOVE, pWkspace)
		{
			_prim = new NameMove(pWkspace.GetDoc());
			_edHandle = edHandle;

			((NameMove)_prim).SetMoveLabel(edHandle.GetObjID());
		}
		#endregion // Constructors - public

		#region Methods

		#endregion // Methods - public

		#region Event Handling

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
			{
				return EDIT_OP_RET.OPR_SUCCESS;
			}

			PT_USE_TYPE secondPtAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_FRAC;

			return this.CommonLButtonDown(info, secondPtAs);

		}
		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
			{
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			// The undo point is recorded before the drop changes the label.
			_wc.AddUndo();
			PT_USE_TYPE secondPtAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_FRAC;
			EDIT_OP_RET retVal = this.CommonLButtonUp(info, secondPtAs);

			// On success the handle cycles its options, the label's owner is reselected and the op
			// reports done.
			if (retVal == EDIT_OP_RET.OPR_SUCCESS)
			{
				_edHandle.CycleOptions();

				_wc.ClearSelections(false);
				_wc.AddSelection(_edHandle.ObjPtr, true);

				retVal = EDIT_OP_RET.OPR_DONE;
			}

			_wc.SendUINotification(UINotification.INVALIDATE);

			return retVal;
		}
		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE)
			{
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			PT_USE_TYPE secondPtAs = usePtAs == PT_USE_TYPE.PT_LITERAL ? PT_USE_TYPE.PT_LITERAL : PT_USE_TYPE.PT_FRAC;

			return this.CommonMouseMove(info, secondPtAs);
		}

		/// <summary>
		/// Allows the user to rotate the Room Name.
		/// </summary>
		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			// Shift rotates by one standard increment in one direction and no Shift rotates the
			// other way. The following mouse move with the same info refreshes the dragged label.
			if (msg == MESSAGE_ID.EVENT_ROTATE)
			{
				// rotate the prim.
				if (_wc.IsShiftMode)
				{
					((NameMove)_prim).Rotate(Angle.ToTurnDegrees(DimDefs.StdAngleIncr));
				}
				else
				{
					((NameMove)_prim).Rotate(Angle.ToTurnDegrees(-DimDefs.StdAngleIncr));
				}
				this.MouseMove(info);
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			else
			{
				return base.HandleSpecialKeyDownMessages(info, msg);
			}

		}

		#endregion

		#region Session Op Overrides
		public override void Finish()
		{
			_wc.SendUINotification(UINotification.INVALIDATE);
		}
		#endregion // Session Op Overrides - public
	}
}
