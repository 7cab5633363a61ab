// Written for the build from its callers (109 Core.UI: ColumnEditor and FolderEditor measure text; the
// editors handle WM_NCCALCSIZE; the rich text boxes print through EM_FORMATRANGE): the structures they pass,
// laid out as the Windows API defines them.
using System;
using System.Runtime.InteropServices;

namespace Core.Win32
{
	public partial class Structures
	{
		public partial struct RECT
		{
			public RECT(int left, int top, int right, int bottom)
			{
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}

			public static RECT FromRectangle(System.Drawing.Rectangle r)
			{
				return new RECT(r.Left, r.Top, r.Right, r.Bottom);
			}
		}

		/// <summary>WM_NCCALCSIZE's parameters: the proposed window rectangle first.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct NCCALCSIZE_PARAMS
		{
			public RECT rgrc0;
			public RECT rgrc1;
			public RECT rgrc2;
			public IntPtr lppos;
		}

		/// <summary>A range of characters in a rich edit control.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct CHARRANGE
		{
			public int cpMin;
			public int cpMax;
		}

		/// <summary>EM_FORMATRANGE's parameters: where and which characters a rich edit control draws.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct FORMATRANGE
		{
			public IntPtr hdc;
			public IntPtr hdcTarget;
			public RECT rc;
			public RECT rcPage;
			public CHARRANGE chrg;
		}

		/// <summary>The Win32 SIZE layout, as a class so GetTextExtentPoint32 fills it in place.</summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SIZE
		{
			public int cx;
			public int cy;
		}
	}
}
