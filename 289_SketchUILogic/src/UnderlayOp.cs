/*
 * A selection-mode op built around one underlay: the constructor creates a `Sel` primitive for the
 * given ID. Button presses and mouse moves return success without acting, and `Finish` requests a
 * full invalidate.
 */
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using System;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class UnderlayOp : EditOp
	{
		readonly SelBase _selPrim;

		public UnderlayOp(WorkspaceController wc, SktID underlayID)
			: base(SKT_OP_ID.OP_SELECT, wc)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			// The display parameters come from the workspace's current view and engine when the op
			// is created.
			_selPrim = new Sel(wc.GetDoc(), dp, underlayID);
		}

		public override EDIT_OP_RET LButtonDown( UIInfo info, PT_USE_TYPE usePtAs )
		{
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET MouseMove( UIInfo info, PT_USE_TYPE usePtAs )
		{
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void Finish()
		{
			_wc.SendUINotification( UINotification.INVALIDATE );
		}
	}
}
