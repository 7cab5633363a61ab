/*
 * Draws RTF text into a rectangle of a GDI+ Graphics by formatting it with a hidden RichTextBox
 * and sending EM_FORMATRANGE to that control's handle. One static drawer control is created on
 * first use and reused by every later call. Each call therefore resets the font, colors and
 * content before drawing.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core.Sys;
using Core.Win32;
using static Core.Win32.Structures;

namespace Core.UI
{
    public static class RtfDrawer
    {
        private static RichTextBoxDrawer _rtfDrawer;

        public static void DrawRtfText(this Graphics graphics, string rtf, RectangleF layoutArea, Font font, Color foreColor, Color backgroundColor)
        {
            if (_rtfDrawer == null)
            {
                _rtfDrawer = new RichTextBoxDrawer();
            }

            // Every property is set on each call because the shared control keeps the previous
            // call's values.
            _rtfDrawer.Font = font;
            _rtfDrawer.ForeColor = foreColor;
            _rtfDrawer.BackColor = backgroundColor;
            _rtfDrawer.Rtf = rtf;

            _rtfDrawer.Draw(graphics, layoutArea);
        }

        private class RichTextBoxDrawer : RichTextBox
        {
            public void Draw(Graphics graphics, RectangleF layoutArea)
            {
                RECT printingArea;

                // The layout area is taken as pixels and converted to twips. The int casts
                // truncate, so a Top of 10.7 becomes 10 before conversion.
                printingArea.top = SysConvert.PixelsToTwips((int)layoutArea.Top);
                printingArea.bottom = SysConvert.PixelsToTwips((int)layoutArea.Bottom);
                printingArea.left = SysConvert.PixelsToTwips((int)layoutArea.Left);
                printingArea.right = SysConvert.PixelsToTwips((int)layoutArea.Right);

                var hdc = graphics.GetHdc();

                FORMATRANGE fmtRange;

                fmtRange.chrg.cpMax = -1;  // Indicate character from to character to 
                fmtRange.chrg.cpMin = 0;
                fmtRange.hdc = hdc;              // Use the same DC for measuring and rendering
                fmtRange.hdcTarget = hdc;        // Point at printer hDC
                fmtRange.rc = printingArea;          // Indicate the area on page to print
                fmtRange.rcPage = printingArea;       // Indicate size of page

                var wparam = new IntPtr(1);

                var lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
                Marshal.StructureToPtr(fmtRange, lparam, false);

                // The returned index of the next undrawn character is discarded, so text that does
                // not fit the area is simply not drawn.
                User32.SendMessage(Handle, WindowMessageTypes.EM_FORMATRANGE, wparam, lparam);

                Marshal.FreeCoTaskMem(lparam);
                graphics.ReleaseHdc(hdc);
            }
        }
    }
}
