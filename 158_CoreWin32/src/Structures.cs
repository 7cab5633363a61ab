using System.Runtime.InteropServices;

namespace Core.Win32 
{
	/// <summary>
	/// Structures passed to the Win32 PInvokes.
	/// </summary>
	public partial class Structures 
	{
		/// <summary>
		/// The Win32 RECT layout: four ints, left, top, right, bottom.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public partial struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
	} // class Structures
} // namespace
