/*
 * A RichTextBox that renders a character range onto a printer page through EM_FORMATRANGE and
 * returns where the next page should start.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core.Sys;
using Core.Win32;
using static Core.Win32.Structures;

namespace Core.UI
{
    // RichTextBoxPrintCtrl
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            RECT rectToPrint;
            RECT rectPage;

            // EM_FORMATRANGE takes its rectangles in twips, while PrintPageEventArgs bounds are in
            // hundredths of an inch.
            rectToPrint.top = SysConvert.HundredthInchToTwips(e.MarginBounds.Top);
            rectToPrint.bottom = SysConvert.HundredthInchToTwips(e.MarginBounds.Bottom);
            rectToPrint.left = SysConvert.HundredthInchToTwips(e.MarginBounds.Left);
            rectToPrint.right = SysConvert.HundredthInchToTwips(e.MarginBounds.Right);

            rectPage.top = SysConvert.HundredthInchToTwips(e.PageBounds.Top);
            rectPage.bottom = SysConvert.HundredthInchToTwips(e.PageBounds.Bottom);
            rectPage.left = SysConvert.HundredthInchToTwips(e.PageBounds.Left);
            rectPage.right = SysConvert.HundredthInchToTwips(e.PageBounds.Right);

            var hdc = e.Graphics.GetHdc();

            FORMATRANGE fmtRange;

            fmtRange.chrg.cpMax = charTo;
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;
            fmtRange.rc = rectToPrint;
            fmtRange.rcPage = rectPage;

            // A nonzero wParam makes the control render the text rather than only measure it.
            var wparam = new IntPtr(1);

            // The structure is copied to unmanaged memory for SendMessage and freed once it
            // returns, and the device context is released before the Graphics is used again.
            var lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lparam, false);

            var res = User32.SendMessage(Handle, WindowMessageTypes.EM_FORMATRANGE, wparam, lparam);

            Marshal.FreeCoTaskMem(lparam);
            e.Graphics.ReleaseHdc(hdc);

            // The result is the index just past the last character that fit, so a caller passes it
            // as charFrom for the next page.
            return res.ToInt32();
        }
    }
}
