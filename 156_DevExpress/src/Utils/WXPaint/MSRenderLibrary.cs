/*
 * Sequential-layout structs that hold native size and margin records, with converters to
 * System.Drawing types.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevExpress.Utils;
namespace DevExpress.Utils.WXPaint {
#region MS Structures
	[StructLayoutAttribute(LayoutKind.Sequential)]
	internal struct SIZE {
		public int Width;
		public int Height;
		public Size ToSize() { return new Size(Width, Height); }
	}
	[StructLayoutAttribute(LayoutKind.Sequential)]
	internal struct XPMARGINS {
		public int cxLeftWidth;      
		public int cxRightWidth;     
		public int cyTopHeight;      
		public int cyBottomHeight;   
		/// <summary>
		/// The left, top, right and bottom margins fill X, Y, Width and Height in that order, so
		/// Width and Height hold the right and bottom margins, not a size.
		/// </summary>
		public Rectangle ToRectangle() { return new Rectangle(cxLeftWidth, cyTopHeight, cxRightWidth, cyBottomHeight); }
	}
#endregion MS Structures	
}
