using System;
using System.Windows.Input;
using System.Runtime.InteropServices;

namespace Core.Sys
{
	public static class PlatformHelpers
	{
		/// <summary>
		/// Use this to determine if wpf platform specific control key or command key is pressed
		/// </summary>
		public static bool IsControlOrCommandPressed()
		{
			//VS-530819 OSx Control-C is not Copy text
			return Keyboard.Modifiers.HasFlag(GetCmdCtrlKey());
		}

		public static bool IsShiftPressed()
		{
			//VS-530819 OSx Control-C is not Copy text
			return Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
		}

		/// <summary>
		/// On macOS the WPF Windows modifier stands for the Command key; every other platform uses
		/// Control.
		/// </summary>
		public static ModifierKeys GetCmdCtrlKey()
		{
			//VS-530819 OSx Control-C is not Copy text
			return Environment.OSVersion.Platform == PlatformID.MacOSX || RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? ModifierKeys.Windows : ModifierKeys.Control;
		}
	}
}
