/*
 * Places a flight of stairs interactively, driven by the `Stage` of StairFlightPrim. The first
 * mouse move advances `Init` to `Placing`. While placing, moves hover the stair and record whether
 * the position is valid; after a successful release, moves drag the current flight or landing
 * instead. Each release either starts dragging, begins another segment, or finishes the op. On
 * finishing or Escape, the pieces go into the document behind an undo point unless
 * `IsCompletelyInsideRoom` is true. The `_valid` flag from the last hover or drag selects the
 * cursor.
 */
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using System;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class StairFlightOp : EditOp
	{
		/// <summary>
		/// This is the same object as the base `_prim`, kept with its concrete type to avoid casts.
		/// </summary>
		readonly StairFlightPrim _stairPrim;
		/// <summary>
		/// Holds the result of the last `MoveTo` or `DragTo`. It starts true, so the normal cursor
		/// shows before any move.
		/// </summary>
		bool _valid = true;

		public StairFlightOp( IWorkspaceController wc ) : base( SKT_OP_ID.OP_STAIRS, wc )
		{
			Document doc = _wc.GetDoc();

			_stairPrim = new StairFlightPrim( doc, _wc.GetView() );
			_prim = _stairPrim;

			_prim.IsOrthoConstrainEvent += IsOrthoConstrain;
			_cursorID = 113;
		}

		void Hover( ref PointD currPt )
		{
			_measurements.Clear();
			_valid = _stairPrim.MoveTo( ref currPt, _measurements );
			// Only hovering runs `StandardInit`; `Drag` fills the measurements without it.
			_measurements.StandardInit();
		}

		void Drag( ref PointD currPt )
		{
			_measurements.Clear();
			_valid = _stairPrim.DragTo(ref currPt, _measurements);
		}

		public override EDIT_OP_RET Paint( UIInfo info )
		{
			DisplayParams dp = new DisplayParams( 0, _wc.GetView(), _wc.Engine );
			_stairPrim.Display( dp );
			_measurements.Display( dp );
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void Finish()
		{
		}

		public override EDIT_OP_RET LButtonDown( UIInfo info, PT_USE_TYPE usePtAs )
		{
			// Presses do nothing; every stage change happens on the button release.
			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET LButtonUp( UIInfo info, PT_USE_TYPE usePtAs )
		{
			PointD currPt = info.GetCursorPos( usePtAs );

			switch ( _stairPrim.Stage )
			{
				case StairPlaceStage.Placing:
				{
					// Releasing where placement is refused ends the op without adding anything.
					if ( _stairPrim.CanPlace( ref currPt ) )
					{
						_stairPrim.StartDragging( ref currPt );
					}
					else
					{
						return EDIT_OP_RET.OPR_DONE;
					}

					break;
				}

				case StairPlaceStage.DraggingStairs:
				case StairPlaceStage.DraggingLanding:
				{
					// If `AddObj` returns true, another segment starts; if false, placement ends.
					if ( _stairPrim.AddObj() )
					{
						_stairPrim.StartAnotherObj( _wc.GetView() );
					}
					else
					{
						// The objects are committed, with an undo point first, only when the stair
						// is not completely inside a room; otherwise the op ends without adding
						// them.
						if ( !_stairPrim.IsCompletelyInsideRoom() )
						{
							_wc.AddUndo();
							_stairPrim.AddObjsToDoc( _wc.GetView() );
						}
						return EDIT_OP_RET.OPR_DONE;
					}

					break;
				}
			}

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET MouseMove( UIInfo info, PT_USE_TYPE usePtAs )
		{
			PointD currPt = info.GetCursorPos( usePtAs );
			switch (_stairPrim.Stage)
			{
				case StairPlaceStage.Init:
					_stairPrim.Stage = StairPlaceStage.Placing;
					Hover(ref currPt);
					break;

				case StairPlaceStage.Placing:
					Hover(ref currPt);
					break;

				// This case covers `DraggingStairs`, `DraggingLanding` and any other stage.
				default:
					Drag(ref currPt);
					break;
			}

			// A redraw is requested after every move, whatever the stage.
			_wc.SendUINotification( UINotification.INVALIDATE_ONLY );

			return EDIT_OP_RET.OPR_SUCCESS;
		}

		public override EDIT_OP_RET HandleSpecialKeyDownMessages( UIInfo info, MESSAGE_ID msg )
		{
			switch ( msg )
			{
				case MESSAGE_ID.SKE_ESCAPE:
					// Escape commits the pieces under the same rule as finishing on a release.
					if ( !_stairPrim.IsCompletelyInsideRoom() )
					{
						_wc.AddUndo();
						_stairPrim.AddObjsToDoc( _wc.GetView() );
					}

					CleanUpLevelOnRButtonDownOrEscape();
					KeyboardState = KEYBOARD_STATE.KB_INACTIVE;

					return EDIT_OP_RET.OPR_DONE;

				case MESSAGE_ID.MSG_PASTE_STAIR:
					_nextEditOp = new PasteOp( _wc, EDIT_MODE.EM_NORMAL, false, true, false );
					((PasteOp)_nextEditOp).SetPasteDoc( 60015, 0, 1 );
					_nextEditOp.MouseMove( info );
					_wc.ViewChanged( true );
					_wc.SendUINotification( UINotification.CHANGE_TOOLBAR_SELECT, UIUpdateFlags.STAIR_TBAR, 1 );
					// Both flags are returned so the workspace ends this op and continues with the
					// PasteOp.
					return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_NEXTOP;

				case MESSAGE_ID.MSG_SHIFT_ROTATE:
				{
					if ( !_wc.IsCopyMode )
					{
						// Shift held rotates counterclockwise; without Shift the rotation is
						// clockwise. In copy mode the message falls through to the base handler.
						bool cw = !_wc.IsShiftMode;
						RotateStair( cw );
						return EDIT_OP_RET.OPR_SUCCESS;
					}

					break;
				}
			}

			return base.HandleSpecialKeyDownMessages( info, msg );
		}

		public void RotateStair( bool cw )
		{
			// Rotation applies only while placing; in any other stage the call does nothing.
			// Clockwise uses the negative increment, which `Angle.ToTurnDegrees` converts before
			// rotating.
			if ( _stairPrim.Stage == StairPlaceStage.Placing )
			{
				double angle = cw ? -DimDefs.StdAngleIncr : DimDefs.StdAngleIncr;
				_stairPrim.RotateOrientation( Angle.ToTurnDegrees(angle) );
				_measurements.Clear();
				_stairPrim.GetMoveMeasurements( _measurements );
				_measurements.StandardInit();
				_wc.SendUINotification( UINotification.PAINT );
			}
		}

		public override EDIT_OP_RET SetPointer( UIInfo info )
		{
			if ( !_valid )
			{
				// An invalid position shows cursor 2 and skips the base `SetPointer`.
				_wc.SendUINotification( UINotification.SET_CURSOR, 2 );
				return EDIT_OP_RET.OPR_SUCCESS;
			}
			else
			{
				_wc.SendUINotification( UINotification.SET_CURSOR, _cursorID );
				return base.SetPointer( info );
			}
		}
	}
}
