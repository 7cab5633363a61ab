using System;
using System.Windows.Input;

namespace Core.Sys.Windows {

	public static class PlatformHelpers {

		/// <summary>
		/// Determines if the control or command key is pressed.
		/// </summary>
		public static bool IsControlOrCommandPressed() {
			// Uses the platform-specific key from GetCmdCtrlKey, so on Mac this checks the Windows
			// modifier flag rather than Control.
			return Keyboard.Modifiers.HasFlag(GetCmdCtrlKey());
		}

		/// <summary>
		/// Determines if the shift key is pressed.
		/// </summary>
		public static bool IsShiftPressed() {
			return Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
		}

		/// <summary>
		/// Determines if we are on Mac then returns the Cntrl or Command key
		/// </summary>
		public static ModifierKeys GetCmdCtrlKey() {
			// Mac maps to ModifierKeys.Windows; every other platform ID falls through to Control.
			if (Environment.OSVersion.Platform == PlatformID.MacOSX || System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX)) {
				return ModifierKeys.Windows; // Command key on Mac
			}
			return ModifierKeys.Control;
		}
	}
}
