/*
 * Fills rectangles, draws focus rectangles and renders or measures text by calling GDI and USER32
 * directly on a device context taken from a Graphics. It falls back to the base XPaint for
 * non-solid brushes and vertical text. BeginPaint and EndPaint (and BeginCalc and EndCalc, which
 * forward to them) nest through a counter: the outermost BeginPaint records the HDC, and the
 * matching EndPaint clears it and deletes every cached font and brush handle. Drawing and
 * measuring use the recorded hdc rather than the Graphics argument, so they belong between those
 * calls. A checkerboard pattern brush built in the constructor draws focus edges and is freed by
 * Dispose.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace DevExpress.Utils.Paint {
	/// <summary>
	/// Win32 RECT layout with right and bottom edges instead of width and height, passed by ref to
	/// the USER32 calls below.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct GDIRect {
		public int left;
		public int top;
		public int right;
		public int bottom;
		
		public GDIRect(int l, int t, int r, int b) {
			this.left = l;
			this.top = t;
			this.right = r;
			this.bottom = b;
		}
		public GDIRect(Rectangle r) {
			this.left = r.Left;
			this.top = r.Top;
			this.right = r.Right;
			this.bottom = r.Bottom;
		}
		/// <summary>
		/// Converts edges back to size, so (2, 3, 12, 8) gives a 10 by 5 rectangle at (2, 3).
		/// </summary>
		public Rectangle ToRectangle() {
			return new Rectangle(left, top, right - left, bottom - top);
		}
	}
	[SuppressUnmanagedCodeSecurity]
	public class APIXPaint : XPaint {
		#region External API
		/// <summary>
		/// Static scratch rectangle shared by every instance; each user overwrites all four fields
		/// before a call, and DrawText in calc mode writes its result back into it.
		/// </summary>
		private static GDIRect gdiRect = new GDIRect(0, 0, 0, 0);

		const int WHITE_BRUSH = 0;

		[DllImport("GDI32.dll")]
		internal static extern int SetBkMode(IntPtr hdc, int mode);
		[DllImport("GDI32.dll")]
		private static extern int GetBkMode(IntPtr hdc);
		[DllImport("GDI32.dll")]
		private static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);
		[DllImport("GDI32.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
		[DllImport("GDI32.dll")]
		private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);
		[DllImport("GDI32.dll")]
		internal static extern int SetBkColor(IntPtr hdc, int color);
		[DllImport("GDI32.dll")]
		internal static extern int SetTextColor(IntPtr hdc, int color);
		[DllImport("GDI32.dll")]
		internal static extern IntPtr CreateSolidBrush(int color);
		[DllImport("GDI32.dll")]
		private static extern IntPtr CreateBitmap(int nWidth, int nHeight, uint cPlanes, uint cBitsPerPel, IntPtr lpvBits);
		[DllImport("GDI32.dll")]
		private static extern IntPtr CreateCompatibleDC(IntPtr hdc);
		[DllImport("GDI32.dll")]
		private static extern IntPtr GetStockObject(int fnObject);
		[DllImport("GDI32.dll")]
		private static extern int SetPixel(IntPtr hdc, int X, int Y, int color);
		[DllImport("GDI32.dll")]
		private static extern IntPtr CreatePatternBrush(IntPtr hbmp);
		[DllImport("GDI32.dll")]
		private static extern bool DeleteDC(IntPtr hObject);
		[DllImport("GDI32.dll")]
		internal static extern bool FillRgn(IntPtr hdc, IntPtr hrgn, IntPtr brush);


		[DllImport("USER32.dll", CharSet = CharSet.Auto)]
		private static extern int DrawFocusRect(IntPtr hdc, ref GDIRect gdiRect);
		[DllImport("USER32.dll", CharSet = CharSet.Auto)]
		internal static extern int FillRect(IntPtr hdc, ref GDIRect gdiRect, IntPtr brush);
		[DllImport("USER32.dll", CharSet = CharSet.Auto)]
		private static extern int FrameRect(IntPtr hdc, ref GDIRect gdiRect, IntPtr brush);
		[DllImport("USER32.dll", CharSet = CharSet.Auto)]
		private static extern int DrawText(IntPtr hdc, string text, int textLen, ref GDIRect gdiRect, uint format);
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
		private static extern int GetLastError();

		/// <summary>
		/// Indexed by StringAlignment (Near, Center, Far); these static arrays can read the
		/// constants declared below because they are compile-time consts.
		/// </summary>
		static uint[] hAlign = new uint[] { DT_LEFT, DT_CENTER, DT_RIGHT };
		/// <summary>
		/// Centered line alignment adds DT_SINGLELINE because DrawText honours DT_VCENTER only for
		/// single-line text.
		/// </summary>
		static uint[] vAlign = new uint[] { DT_TOP, DT_VCENTER | DT_SINGLELINE, DT_BOTTOM };
		const uint DT_TOP                 = 0x00000000;
		const uint DT_LEFT                = 0x00000000;
		const uint DT_CENTER              = 0x00000001;
		const uint DT_RIGHT               = 0x00000002;
		const uint DT_VCENTER             = 0x00000004;
		const uint DT_BOTTOM              = 0x00000008;
		const uint DT_WORDBREAK           = 0x00000010;
		const uint DT_SINGLELINE          = 0x00000020;
		const uint DT_EXPANDTABS          = 0x00000040;
		const uint DT_TABSTOP             = 0x00000080;
		const uint DT_NOCLIP              = 0x00000100;
		const uint DT_EXTERNALLEADING     = 0x00000200;
		const uint DT_CALCRECT            = 0x00000400;
		const uint DT_NOPREFIX            = 0x00000800;
		const uint DT_INTERNAL            = 0x00001000;
		const uint DT_EDITCONTROL         = 0x00002000;
		const uint DT_PATH_ELLIPSIS       = 0x00004000;
		const uint DT_END_ELLIPSIS        = 0x00008000;
		const uint DT_MODIFYSTRING        = 0x00010000;
		const uint DT_RTLREADING          = 0x00020000;
		const uint DT_WORD_ELLIPSIS       = 0x00040000;
		#endregion External API

		/// <summary>
		/// Valid only between the outermost BeginPaint and its matching EndPaint; initCount is the
		/// nesting depth.
		/// </summary>
		protected IntPtr hdc;
		protected int initCount;

		/// <summary>
		/// Maps each Font object to its HFONT and each GDI color (boxed int) to its HBRUSH, so
		/// repeated draws in one paint pass reuse handles.
		/// </summary>
		Hashtable fonts;
		Hashtable brushes;

		protected IntPtr halftoneBrush;

		public APIXPaint() {
			this.hdc = IntPtr.Zero;
			this.initCount = 0;
			this.fonts = new Hashtable();
			this.brushes = new Hashtable();
			CreateHalftoneBrush();
		}

		/// <summary>
		/// The first SelectObject puts the new bitmap in the memory DC and leaves the DC's previous
		/// bitmap in pattern; the second swaps them back, so the 8x8 bitmap is no longer selected
		/// when the DC is deleted. Pixels whose row and column parity match are set to 0, giving a
		/// checkerboard: (0,0) and (1,1) are 0, while (1,0) stays white.
		/// </summary>
		protected void CreateHalftoneBrush() {
			this.halftoneBrush = IntPtr.Zero;
			IntPtr pattern = CreateBitmap(8, 8, 1, 1, IntPtr.Zero);
			IntPtr hdc = CreateCompatibleDC(IntPtr.Zero);
			pattern = SelectObject(hdc, pattern);
			GDIRect gdiRect = new GDIRect(0, 0, 8, 8);
			FillRect(hdc, ref gdiRect, GetStockObject(WHITE_BRUSH));
			for(int i = 0; i < 8; i++) {
				for(int j = 0; j < 8; j++) {
					if(i % 2 == j % 2)
						SetPixel(hdc, j, i, 0);
				}
			}
			pattern = SelectObject(hdc, pattern);
			DeleteDC(hdc);
			this.halftoneBrush = CreatePatternBrush(pattern);
			DeleteObject(pattern);
		}
		/// <summary>
		/// Only the halftone brush is freed here; cached fonts and brushes are freed by the
		/// outermost EndPaint.
		/// </summary>
		public override void Dispose() {
			if(this.halftoneBrush != IntPtr.Zero) DeleteObject(halftoneBrush);
		}
		public override void BeginCalc(Graphics g) { BeginPaint(g); }
		public override void EndCalc(Graphics g) { EndPaint(g); }
		/// <summary>
		/// Only the outermost call records the handle, so nested begins keep the same hdc.
		/// </summary>
		public override void BeginPaint(Graphics g) {
			if(initCount++ == 0) {
				IntPtr dc = g.GetHdc();
				this.hdc = dc;
				g.ReleaseHdc(dc);
			}
		}

		public override void EndPaint(Graphics g) {
			// Handles from GetHFont and APICreateSolidBrush are deleted here, when the nesting
			// depth returns to zero.
			if(--initCount == 0) {
				this.hdc = IntPtr.Zero;
				ClearFonts();
				ClearBrushes();
			}
		}

		/// <summary>
		/// ToHfont creates a new GDI font on each call, so the handle is cached until ClearFonts.
		/// </summary>
		protected IntPtr GetHFont(Font font) {
			object val = fonts[font];
			if(val == null) {
				IntPtr hf = font.ToHfont();
				fonts.Add(font, hf);
				return hf;
			}
			return (IntPtr)val;
		}
		protected void ClearBrushes() {
			foreach(object val in brushes.Values) {
				DeleteObject((IntPtr)val);
			}
			brushes.Clear();
		}
		protected void ClearFonts() {
			foreach(object val in fonts.Values) {
				DeleteObject((IntPtr)val);
			}
			fonts.Clear();
		}
		/// <summary>
		/// Draws a one-pixel frame in the pen's color with FrameRect.
		/// </summary>
		public override void DrawRectangle(Graphics g, Pen pen, Rectangle r) {
			GDIRect gdiRect = new GDIRect(r);
			IntPtr brush = APICreateSolidBrush(ColorToGDIColor(pen.Color));
			FrameRect(this.hdc, ref gdiRect, brush);
		}

		public override void FillRectangle(Graphics g, Brush brush, int l, int t, int w, int h) {
			SolidBrush sb = brush as SolidBrush;
			if(sb == null) {
				base.FillRectangle(g, brush, l, t, w, h);
				return;
			}
			// RECT right and bottom are exclusive, so l = 5 and w = 10 give right = 15 and fill
			// columns 5 to 14.
			GDIRect gdiRect = new GDIRect(l, t, l + w, t + h);
			IntPtr gbrush = APICreateSolidBrush(ColorToGDIColor(sb.Color));
			FillRect(this.hdc, ref gdiRect, gbrush);
		}
		/// <summary>
		/// Produces a COLORREF (0x00BBGGRR) and drops alpha: RGB 0x123456 becomes 0x12 + 0x3400 +
		/// 0x560000 = 0x563412.
		/// </summary>
		internal static int ColorToGDIColor(Color color) {
			int rgb = color.ToArgb() & 0x00ffffff;
			return (rgb >> 16) + (rgb & 0x00ff00) + ((rgb & 0x0000ff) << 16);
		}
		/// <summary>
		/// Reverses ColorToGDIColor; the result is always opaque.
		/// </summary>
		internal static Color GDIColorToColor(int color) {
			return Color.FromArgb((color & 0x000000ff), ((color >> 8) & 0x000000ff), ((color >> 16) & 0x000000ff));
		}

		/// <summary>
		/// A monochrome pattern brush paints 0 bits in the text color and 1 bits in the background
		/// color, and the pattern is anchored to device coordinates. Choosing the colors by the
		/// parity of Left and Top makes the strip's top-left pixel black for non-negative
		/// coordinates: at (3,5) the pixel is a 0 bit and text is black; at (2,5) it is a 1 bit and
		/// the background is black. The DC colors are not restored afterwards.
		/// </summary>
		protected void DrawHalftoneRect(Graphics g, Rectangle r) {
			if(r.Left % 2 == r.Top % 2) {
				SetBkColor(hdc, 0xffffff);
				SetTextColor(hdc, 0x000000);
			}
			else {
				SetBkColor(hdc, 0x000000);
				SetTextColor(hdc, 0xffffff);
			}
			gdiRect.left = r.Left;
			gdiRect.right = r.Right;
			gdiRect.top = r.Top;
			gdiRect.bottom = r.Bottom;
			FillRect(this.hdc, ref gdiRect, this.halftoneBrush);
		}
		/// <summary>
		/// Draws four one-pixel halftone strips (top, bottom, left, right). For r = (10, 20, 30, 5)
		/// the strips lie at y = 20, y = 24, x = 10 and x = 39.
		/// </summary>
		public override void DrawFocusRectangle(Graphics g, Rectangle r, Color foreColor, Color backColor) {
			if(r.IsEmpty) return;
			Rectangle rr = r;
			rr.Height = 1;
			DrawHalftoneRect(g, rr);
			rr.Y = r.Bottom - 1;
			DrawHalftoneRect(g, rr);
			rr = r;
			rr.Width = 1;
			DrawHalftoneRect(g, rr);
			rr.X = r.Right - 1;
			DrawHalftoneRect(g, rr);
		}

		public override void FillRectangle(Graphics g, Brush brush, Rectangle r) {
			SolidBrush sb = brush as SolidBrush;
			if(sb == null) {
				base.FillRectangle(g, brush, r);
				return;
			}
			gdiRect.left = r.Left;
			gdiRect.right = r.Right;
			gdiRect.top = r.Top;
			gdiRect.bottom = r.Bottom;
			IntPtr gbrush = APICreateSolidBrush(ColorToGDIColor(sb.Color));
			FillRect(this.hdc, ref gdiRect, gbrush);
		}
		/// <summary>
		/// The returned handle belongs to the cache; callers must not delete it, because
		/// ClearBrushes does.
		/// </summary>
		protected IntPtr APICreateSolidBrush(int color) {
			IntPtr brush = IntPtr.Zero;
			object obj = brushes[color];
			if(obj == null) {
				brush = CreateSolidBrush(color);
				brushes[color] = brush;
			}
			else brush = (IntPtr)obj;
			return brush;
		}

		/// <summary>
		/// For Center/Center alignment with NoWrap, EllipsisCharacter and no hotkey prefix, the
		/// format is 0x1 | 0x4 | 0x20 | 0x8000 | 0x800 = 0x8825. Without NoWrap, DT_SINGLELINE is
		/// removed and DT_WORDBREAK added.
		/// </summary>
		private uint CalcTextFormat(StringFormat str) {
			uint format = hAlign[(int)str.Alignment];
			format |= vAlign[(int)str.LineAlignment];
			if(str.Trimming == StringTrimming.EllipsisCharacter) {
				format |= DT_END_ELLIPSIS;
			}
			if(str.Trimming == StringTrimming.EllipsisWord) {
				format |= DT_WORD_ELLIPSIS;
			}
			if((str.FormatFlags & StringFormatFlags.NoWrap) == 0) {
				format = format & ~DT_SINGLELINE | DT_WORDBREAK;
			}
			if(str.HotkeyPrefix == HotkeyPrefix.None) {
				format |= DT_NOPREFIX;
			}
			return format;
		}

		/// <summary>
		/// With DT_CALCRECT in extraFlags, DrawText only measures: the DC colors are left untouched
		/// and the measured rectangle is copied back into r. Otherwise text is drawn with a
		/// transparent background (mode 1), with the color taken from foreBrush as a SolidBrush.
		/// The previous font, background mode and text color are restored afterwards.
		/// </summary>
		protected void InternalDrawString(Graphics g, string s, Font font, ref Rectangle r, Brush foreBrush, StringFormat strFormat, uint extraFlags) {
			if(s == null) s = string.Empty;
			IntPtr hf = IntPtr.Zero;
			int prevBkMode, prevTextColor;
			prevBkMode = prevTextColor = 0;
			bool isCalcRect = (extraFlags & DT_CALCRECT) != 0;
			hf = SelectObject(this.hdc, GetHFont(font));
			if(!isCalcRect) {
				prevBkMode = GetBkMode(this.hdc);
				SetBkMode(this.hdc, 1);
				prevTextColor = SetTextColor(this.hdc, ColorToGDIColor((foreBrush as SolidBrush).Color));
			}
			gdiRect.left = r.Left;
			gdiRect.right = r.Right;
			gdiRect.top = r.Top;
			gdiRect.bottom = r.Bottom;
			uint tFormat = CalcTextFormat(strFormat) | extraFlags;
			DrawText(hdc, (string)s, s.Length, ref gdiRect, tFormat);
			SelectObject(this.hdc, hf);
			if(!isCalcRect) {
				SetBkMode(this.hdc, prevBkMode);
				SetTextColor(this.hdc, prevTextColor);
			}
			else {
				r.X = gdiRect.left;
				r.Y = gdiRect.top;
				r.Width = gdiRect.right - gdiRect.left;
				r.Height = gdiRect.bottom - gdiRect.top;
			}
		}

		/// <summary>
		/// Vertical text goes to the base painter; other text is drawn with no extra flags, so r is
		/// not measured and its local copy is discarded.
		/// </summary>
		protected override void InternalDrawString(Graphics g, string s, Font font, Rectangle r, Brush foreBrush, StringFormat strFormat) {
			if((strFormat.FormatFlags & StringFormatFlags.DirectionVertical) != 0) {
				base.InternalDrawString(g, s, font, r, foreBrush, strFormat);
				return;
			}
			InternalDrawString(g, s, font, ref r, foreBrush, strFormat, 0);
		}

	}
}
