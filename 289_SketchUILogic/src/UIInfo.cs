/*
 * Carries the state of one input event to the edit ops. It holds the cursor position in window
 * coordinates, as a snapped world point and as an unsnapped world point, along with the button
 * mask, timer, wheel, scroll and panning data. The copy constructor assigns each field from its
 * source. `GetCursorPos` returns the position that matches a `PT_USE_TYPE`.
 */
using Sketch.Sys;
using System;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class UIInfo
	{
		public PointD PosWin;
		public PointD PosWorld;
		public PointD PosWorldNoSnap;
		public MButtonStates MouseButtons;
		public int TimerID;
		public bool MouseDownWasFired;
		public bool MouseInsideClient;
		public int MouseWheelDelta;
		public ScrollCommand ScrollCommand;
		public double ScrollPos;
		public bool IsPanning;

		public UIInfo()
		{
		}

		public UIInfo( UIInfo copyFrom )
		{
			PosWin = copyFrom.PosWin;
			PosWorld = copyFrom.PosWorld;
			PosWorldNoSnap = copyFrom.PosWorldNoSnap;
			MouseButtons = copyFrom.MouseButtons;
			TimerID = copyFrom.TimerID;
			MouseDownWasFired = copyFrom.MouseDownWasFired;
			MouseInsideClient = copyFrom.MouseInsideClient;
			MouseWheelDelta = copyFrom.MouseWheelDelta;
			ScrollCommand = copyFrom.ScrollCommand;
			ScrollPos = copyFrom.ScrollPos;
			IsPanning = copyFrom.IsPanning;
		}

		public bool IsLButtonDown()
		{
			// This tests one bit of the mask, so it is true whenever LEFT is set, whatever other
			// buttons are down.
			return ( MouseButtons & MButtonStates.LEFT ) != 0;
		}

		public bool IsRButtonDown()
		{
			return ( MouseButtons & MButtonStates.RIGHT ) != 0;
		}

		public bool IsMButtonDown()
		{
			return ( MouseButtons & MButtonStates.MIDDLE ) != 0;
		}

		/// <summary>
		/// `PT_LITERAL` gives window coordinates and `PT_NON_SNAPPING` gives the unsnapped world
		/// point. Every other value falls to the default and gets the snapped `PosWorld`.
		/// </summary>
		public PointD GetCursorPos( PT_USE_TYPE useType )
		{
			switch ( useType )
			{
				case PT_USE_TYPE.PT_LITERAL:
					return PosWin;

				case PT_USE_TYPE.PT_NON_SNAPPING:
					return PosWorldNoSnap;

				default:
					return PosWorld;
			}
		}

		public override string ToString()
		{
			return String.Format( "UIInfo ButtonState: {0}, PosWindow: {1}, PosWorld: {2}, PosNoSnap: {3}"
				, MouseButtons, PosWin, PosWorld, PosWorldNoSnap );
		}
	}
}
