// Written for the build from its callers (109 Core.UI: UpDownEditor and SpinnerBase draw the themed spin
// buttons): the up-down control's parts, as the Windows theme API numbers them.
namespace Core.Win32
{
	public static partial class UXTheme
	{
		/// <summary>The parts of the "spin" (up-down) theme class.</summary>
		public enum UpDownParts
		{
			UPDOWNUP = 1,
			UPDOWNDOWN = 2,
		}
	}
}
