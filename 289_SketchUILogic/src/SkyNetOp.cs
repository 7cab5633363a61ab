using System;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
    /// <summary>
    /// Draws roof wire lines; a line ending on a snapped point finishes the chain, otherwise each
    /// click starts the next line.
    /// </summary>
    [Serializable]
    public class SkyNetOp : EditOp
    {
        #region data members

        RoofWireLineType _lineType;
        bool _dragStarted;
        bool _valid = true;
        Boolean _lastDragSnapped;

        #endregion

        #region property
        public RoofWireLineType LineType
        {
			set { _lineType = value; UpdateTipInfo(); }
        }

        #endregion

		#region construction

		public SkyNetOp(WorkspaceController wc)
			: base(SKT_OP_ID.OP_SKY_NET, (IWorkspaceController)wc)
		{
			var doc = _wc.GetDoc();
			_prim = new SkyNetPrim(doc, _wc.GetView());
			_prim.IsOrthoConstrainEvent += IsOrthoConstrain;
		}

		#endregion
		#region methods

		public void CreateFaces()
		{
			((SkyNetPrim)_prim).CreateFaces();
		}

		/*
		* real-time dynamic lines
        * NOTE: Function signature changed to use referenced point to make it easier to constrain the pt
		*/
		private void Drag(ref PointD currPt)
		{
			// Measurements are rebuilt each drag frame, so old ones are cleared first.
			_measurements.Clear();

			var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			if (_dragStarted)
				_lastDragSnapped = ((SkyNetPrim)_prim).DragTo(displayParams, ref currPt);
			else if (_lineType != RoofWireLineType.NORMAL_LINE && _lineType != RoofWireLineType.ORTHO_LINE)
				((SkyNetPrim)_prim).SnapToLines(displayParams, ref currPt, _lineType);
		}

		public override EDIT_OP_RET Paint(UIInfo info)
		{
			var dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);

			// Display flag 1 is set here, while every other DisplayParams in this op uses 0.
			dp.dispFlags = 1u; 
	        
			((SkyNetPrim)_prim).Display(dp);
			_measurements.Display(dp);
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void Finish()
		{           
            if (!IgnoreCommit) //Test parameter needed for roof mode transition mode for construction 
				((SkyNetPrim)_prim).CommitChanges(); // Need a commit so that Belts can update themselves
            
            // A stale snap flag would make the next click end the line instead of starting one.
            _lastDragSnapped = false; //To avoid infinite loop of mouse move operations
		}

		public override EDIT_OP_RET LButtonDown(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// real-time dynamic lines
			var cursorPos = info.GetCursorPos(usePtAs);
			var newLine = true;

			var displayParams = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			if (((SkyNetPrim)_prim).DragStarted)
			{
				// The current line is ended and committed before deciding on a new one, so every
				// line gets its own undo step.
				_dragStarted = false;
				((SkyNetPrim)_prim).EndDrag(displayParams, ref cursorPos);
				((SkyNetPrim)_prim).CommitChanges();

				_wc.SendUINotification(UINotification.INVALIDATE);

				// Line drawing ends at snapped pts.
                // Copy Object cannot snap to a line as that will replace it without undo.
				if (_lastDragSnapped && !_wc.IsCopyMode)
					newLine = false; 
			}

			if (newLine)
			{
				_lastDragSnapped = false; // reset start snap because starting a new line
				_dragStarted = true;
				// Each new line pushes an undo, which the Ctrl+M/L handler pops to undo the last
				// line.
				_wc.AddUndo();
				((SkyNetPrim)_prim).BeginDrag(displayParams, ref cursorPos, _lineType);
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			_wc.GetDoc().SetModified(true);
			_lastDragSnapped = false; //if its Copy object mode then we want to allow another line draw
			UpdateTipInfo();; 
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET MouseMove(UIInfo info, PT_USE_TYPE usePtAs)
		{
			var temp = info.GetCursorPos(usePtAs);
			Drag(ref temp);
            _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			switch (msg)
			{
			case MESSAGE_ID.KM_CONTROLM_L:
				KeyboardState = KEYBOARD_STATE.KB_INACTIVE;
				// Only removes a line while a drag is active; otherwise no undo is popped.
				if (_dragStarted) // Undo the last point drawn
				{
					_wc.PopUndo();
					((SkyNetPrim)_prim).UndoLastLine();
				}

				return EDIT_OP_RET.OPR_DONE;

			// toggle feet and inch unit for measurements
            case MESSAGE_ID.KM_I:
				// In copy mode the key goes to the base handler instead of resetting the
				// measurements.
				if (_wc.IsCopyMode == false)
				{
					_measurements.Clear();
					_measurements.StandardInit();
					_wc.SendUINotification(UINotification.PAINT);
					return EDIT_OP_RET.OPR_SUCCESS;
				}
				else
					return base.HandleSpecialKeyDownMessages(info, msg);
            default:
	            return base.HandleSpecialKeyDownMessages(info, msg);
            }
		}

		public override EDIT_OP_RET SetPointer(UIInfo info)
		{
			// Cursor 2 is shown when _valid is false; _valid starts true and nothing here sets it
			// false.
			_wc.SendUINotification(UINotification.SET_CURSOR, !_valid ? 2 : GetDefaultCursor());
			return (EDIT_OP_RET.OPR_SUCCESS);
		}

		/// <summary>
		/// Override to stop commit changes from being called
		/// </summary>
		public Boolean IgnoreCommit { get; set; }
		#endregion
	}
}
