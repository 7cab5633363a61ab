/*
 * Supplies a ColorDialog subclass that loads an embedded resource into unmanaged memory and steers
 * the dialog through its hook procedure, plus two IComparer classes for sorting boxed Color
 * values. The dialog allocates its buffer in the constructor, exposes it through Instance, and
 * frees it in Dispose or the finalizer. On initialisation the hook adjusts several dialog items
 * and clears Color. When item 712 is commanded, the hook reads items 706 to 708 as red, green and
 * blue, sets Color, and posts an IDOK command.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Core.UI;
using Core.UI.Extended;
using Core.Sys;
using Core.Sys.Drawing;
using Core.Sys.Extensions;
using Core.Win32;
using static Core.Win32.Structures;

namespace Core.UI.Extended
{
    public class CustomColorDialog : ColorDialog
    {
        const int IDOK = 1;
        const int EM_SETMARGINS = 0xD3;

        /// <summary>
        /// Unmanaged buffer holding the resource bytes; this instance owns it, and it is zero once
        /// freed.
        /// </summary>
        IntPtr hInstance;

        public  CustomColorDialog()
        {
            int size;
            byte[] templData;

            using (System.IO.Stream s = typeof(ColorEditor).Module.Assembly.GetManifestResourceStream(typeof(ColorEditor), "colordlg.data"))
            {
                // Takes everything from the current position to the end; the checked uint
                // conversion below throws OverflowException if this comes out negative.
                size = (int)(s.Length - s.Position);

                checked { templData = new byte[(uint)size]; }

                s.Read(templData, 0, size);
            }

            // The bytes are moved into unmanaged memory, which does not move, so the base dialog
            // can read them through the Instance pointer.
            hInstance = Marshal.AllocHGlobal(size);

            Marshal.Copy(templData, 0, hInstance, size);
        }

        protected override IntPtr Instance { get { return hInstance; }}
        protected override int Options { get { return 66; }}

        protected override void Dispose(bool disposing)
        {
            // Zeroing the handle after freeing it makes a second Dispose call, or the finalizer,
            // skip the free.
            if (hInstance != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(hInstance);
                hInstance = IntPtr.Zero;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Frees the buffer when the dialog is collected without having been disposed.
        /// </summary>
        ~CustomColorDialog()
        {
            Dispose(false);
        }

        /// <summary>
        /// Packs two 16-bit words into one int, with low in bits 0 to 15: MakeLong(IDOK, 0) gives
        /// 1, the wParam of a WM_COMMAND for the OK item.
        /// </summary>
        static int MakeLong(int low, int high)
        {
            return (high << 16) | (low & 0xffff);
        }

        /// <summary>
        /// Keeps the low 16 bits, so 0x00010002 yields 2; for WM_COMMAND that is the control ID.
        /// </summary>
        static int LoWord(int n)
        {
            return n & 0xffff;
        }

        protected override IntPtr HookProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            switch (msg)
            {
                case User32.WM_INITDIALOG:
                    // Edit items 703 to 708 each receive EM_SETMARGINS with wParam 3 and lParam
                    // zero.
                    User32.SendDlgItemMessage(hwnd, 703, EM_SETMARGINS, new IntPtr(3), IntPtr.Zero);
                    User32.SendDlgItemMessage(hwnd, 704, EM_SETMARGINS, new IntPtr(3), IntPtr.Zero);
                    User32.SendDlgItemMessage(hwnd, 705, EM_SETMARGINS, new IntPtr(3), IntPtr.Zero);
                    User32.SendDlgItemMessage(hwnd, 706, EM_SETMARGINS, new IntPtr(3), IntPtr.Zero);
                    User32.SendDlgItemMessage(hwnd, 707, EM_SETMARGINS, new IntPtr(3), IntPtr.Zero);
                    User32.SendDlgItemMessage(hwnd, 708, EM_SETMARGINS, new IntPtr(3), IntPtr.Zero);

                    {
                        IntPtr cancelButton;
                        // Items 719 and IDOK are both disabled and then hidden by a zero-size
                        // SetWindowPos, so neither can be clicked.
                        cancelButton = User32.GetDlgItem(hwnd, 719);
                        User32.EnableWindow(cancelButton, false);
                        User32.SetWindowPos(cancelButton, IntPtr.Zero, 0, 0, 0, 0, User32.SWP_HIDEWINDOW);

                        // Make the OK button invisible and disabled

                        IntPtr helpButton;
                        helpButton = User32.GetDlgItem(hwnd, IDOK);
                        User32.EnableWindow(helpButton, false);
                        User32.SetWindowPos(helpButton, IntPtr.Zero, 0, 0, 0, 0, User32.SWP_HIDEWINDOW);
                    }

                    // Resets Color to Empty each time the dialog initialises.
                    Color = System.Drawing.Color.Empty;
                    break;

                case User32.WM_COMMAND:
                    int id;

                    id = LoWord(wParam.ToInt32());

                    if (id == 712)
                    {
                        // A one-element array receives GetDlgItemInt's success flag and is reused
                        // for all three reads, so valid is updated after each call.
                        bool[] translated = new bool[1];

                        byte r, g, b;

                        // A field that is not a number or is above 255 leaves the dialog open
                        // without taking a color.
                        long rv = User32.GetDlgItemInt(hwnd, 706, translated, false);
                        bool valid = translated[0];
                        long gv = User32.GetDlgItemInt(hwnd, 707, translated, false);
                        valid = valid && translated[0];
                        long bv = User32.GetDlgItemInt(hwnd, 708, translated, false);
                        valid = valid && translated[0];

                        // The reads are unsigned, so only the upper bound needs checking, and the
                        // byte casts below cannot wrap.
                        if (!valid || rv > 255 || gv > 255 || bv > 255)
                            break;

                        r = (byte)rv;
                        g = (byte)gv;
                        b = (byte)bv;

                        Color = System.Drawing.Color.FromArgb(r, g, b);

                        // Posting rather than sending queues the OK command behind the current
                        // WM_COMMAND; lParam carries the hidden OK item's handle.
                        User32.PostMessage(hwnd, User32.WM_COMMAND, new IntPtr(MakeLong(IDOK, 0)), User32.GetDlgItem(hwnd, IDOK));
                    }
                    break;
            }

            // Every message, including the two handled above, still goes to the base hook, and its
            // return value is passed back.
            return base.HookProc(hwnd, msg, wParam, lParam);
        }

    }

    /// <summary>
    /// Orders boxed Colors by alpha, lower first (128 before 255), then by hue, saturation and
    /// brightness through SysMath.CompareFloats; unboxing throws for any argument that is not a
    /// Color.
    /// </summary>
    public class StandardColorComparer
        : IComparer
    {
        public int Compare(object x, object y)
        {
            Color color1 = (Color)x;
            Color color2 = (Color)y;

            if (color1.A < color2.A)
                return -1;
            else if (color1.A > color2.A)
                return 1;

            int cmp;

            cmp = SysMath.CompareFloats(color1.GetHue(), color2.GetHue());

            if (cmp != 0)
                return cmp;

            cmp = SysMath.CompareFloats(color1.GetSaturation(), color2.GetSaturation());

            if (cmp != 0)
                return cmp;

            cmp = SysMath.CompareFloats(color1.GetBrightness(), color2.GetBrightness());

            if (cmp != 0)
                return cmp;

            return 0;
        }
    }

    public class SystemColorComparer
        : IComparer
    {
        public int Compare(object x, object y)
        {
            Color color1 = (Color)x;
            Color color2 = (Color)y;

            // Compares Color.Name case-sensitively under the invariant culture, so the order does
            // not depend on the user's locale.
            return string.Compare(color1.Name, color2.Name, false, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
