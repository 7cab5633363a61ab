/*
 * A GroupBox that, while visual styles are active, handles WM_ERASEBKGND itself by filling
 * BackColor into fixed-offset areas around the border and caption. It reports WM_PRINTCLIENT as
 * handled without drawing. The caption's pixel extent is measured through GDI on the first erase
 * and cached. Text or font changes clear _boundsSet, so the next erase measures again. Mnemonic
 * ampersands are stripped before measuring. Without themes, every message goes to the base
 * GroupBox.
 */
using Core.Win32;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Core.UI;

public class NoFlickerGroupBox : GroupBox
{
    private const int WM_ERASEBKGND = 0x0014;
    private const int WM_PRINTCLIENT = 0x0318;

    /// <summary>
    /// Evaluated once per process; IsAppThemed is still queried on every message.
    /// </summary>
    private static readonly bool _hasThemeDll = UXTheme.OSHasUXThemeDLL();
    /// <summary>
    /// Right and bottom pixel edges of the caption area, valid only while _boundsSet is true.
    /// </summary>
    private int _textBottom;
    private int _textRight;
    private bool _boundsSet;

    [DllImport("gdi32.dll")]
    private static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, out Size lpSize);

    protected override void WndProc(ref Message m)
    {
        // The && short-circuits, so IsAppThemed is called only when the theme DLL is present.
        if (_hasThemeDll && UXTheme.IsAppThemed() != 0)
        {
            if (m.Msg == WM_ERASEBKGND)
            {
                WmEraseBkgnd(ref m);
                return;
            }
            if (m.Msg == WM_PRINTCLIENT)
            {
                // A result of 1 reports the message handled; nothing is drawn into the supplied
                // DC.
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }
        else
        {
            base.WndProc(ref m);
        }
    }

    private void WmEraseBkgnd(ref Message m)
    {
        Rectangle rect = ClientRectangle;
        using Graphics g = Graphics.FromHdcInternal(m.WParam);
        using Brush backBrush = new SolidBrush(BackColor);
        // Measuring needs a device context, so it is deferred to the erase, which supplies one in
        // WParam.
        if (!_boundsSet)
        {
            SetTextBounds(g);
        }
        // These seven fills cover single pixels and short runs at the bottom-left and bottom-right
        // corners, then the two rows between those corners.
        g.FillRectangle(backBrush, rect.Left, checked(rect.Height - 1), 2, 1);
        g.FillRectangle(backBrush, rect.Left, checked(rect.Height - 2), 1, 1);
        checked
        {
            g.FillRectangle(backBrush, rect.Left + 2, rect.Height - 3, 1, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Right - 2, rect.Height - 1, 2, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Right - 1, rect.Height - 2, 1, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Right - 3, rect.Height - 3, 1, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Left + 3, rect.Height - 3, rect.Width - 6, 2);
        }
        // These fills cover the top two rows across the full width, then the block left of the
        // caption down to _textBottom.
        g.FillRectangle(backBrush, rect.Left, 0, rect.Width, 2);
        g.FillRectangle(backBrush, rect.Left, 2, 7, 4);
        g.FillRectangle(backBrush, rect.Left, 6, 2, 1);
        g.FillRectangle(backBrush, rect.Left, 7, 1, 1);
        checked
        {
            g.FillRectangle(backBrush, rect.Left + 2, 8, 1, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Left + 3, 7, 4, 2);
        }
        checked
        {
            // With an empty caption, _textBottom is 10, so this fill is one row high.
            g.FillRectangle(backBrush, rect.Left + 1, 9, 6, _textBottom - 9);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Right - 2, 6, 2, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Right - 1, 7, 1, 1);
        }
        checked
        {
            g.FillRectangle(backBrush, rect.Right - 3, 8, 1, 1);
        }
        checked
        {
            // These three fills cover from the caption's right edge to the control's right side,
            // mirroring the left-hand pixels.
            g.FillRectangle(backBrush, _textRight, 7, rect.Right - 3 - _textRight, 2);
        }
        checked
        {
            g.FillRectangle(backBrush, _textRight, 2, rect.Right - _textRight, 4);
        }
        checked
        {
            g.FillRectangle(backBrush, _textRight, 9, rect.Right - _textRight - 1, _textBottom - 9);
        }
        // Fills the interior one pixel in from each side, from _textBottom down. Example: with
        // Height 100 and _textBottom 17, Y becomes 17 and Height becomes 80, covering rows 17 to
        // 96 and leaving the bottom rows to the corner fills above.
        rect.Inflate(-1, 0);
        checked
        {
            rect.Height -= _textBottom + 3;
        }
        checked
        {
            rect.Y += _textBottom;
        }
        g.FillRectangle(backBrush, rect.X, rect.Y, rect.Width, rect.Height);
        // Tells Windows the background is erased, so default erasing is skipped.
        m.Result = (IntPtr)1;
    }

    protected override void OnTextChanged(EventArgs e)
    {
        // Forces SetTextBounds to run again on the next erase; OnFontChanged does the same.
        _boundsSet = false;
        base.OnTextChanged(e);
    }

    protected override void OnFontChanged(EventArgs e)
    {
        _boundsSet = false;
        base.OnFontChanged(e);
    }

    /// <summary>
    /// Example: a caption measuring 40×13 gives _textRight 49 and _textBottom 15. An empty caption
    /// uses fixed values instead.
    /// </summary>
    private void SetTextBounds(Graphics g)
    {
        string text = GetRealText();
        Size size = GetTextSize(text, g, Font);
        if (text.Length > 0)
        {
            _textRight = checked(size.Width + 9);
            _textBottom = checked(size.Height + 2);
        }
        else
        {
            _textRight = 7;
            _textBottom = 10;
        }
        _boundsSet = true;
    }

    /// <summary>
    /// Removes each '&amp;' but keeps the character after it, skipping that character if it is
    /// another '&amp;'. Example: "Save &amp;&amp; &amp;Exit" becomes "Save &amp; Exit". A trailing
    /// '&amp;' is removed, and the loop ends because num equals the new length.
    /// </summary>
    private string GetRealText()
    {
        string text = Text;
        int num = 0;
        while ((num = text.IndexOf('&', num)) >= 0)
        {
            text = text.Remove(num, 1);
            if (num == text.Length)
            {
                break;
            }
            if (text[num] == '&')
            {
                checked
                {
                    num++;
                }
            }
        }
        return text;
    }

    /// <summary>
    /// Selects the font's HFONT into the Graphics' DC and measures in device pixels. It then
    /// restores the previous object and deletes the HFONT returned by that restore. ReleaseHdc must
    /// follow GetHdc before the Graphics is used again.
    /// </summary>
    public static Size GetTextSize(string text, Graphics g, Font font)
    {
        IntPtr hdc = g.GetHdc();

        IntPtr hfont = font.ToHfont();
        IntPtr hdc1 = Gdi32.SelectObject(hdc, hfont);


        GetTextExtentPoint32(hdc, text, text.Length, out var size);
        Gdi32.DeleteObject(Gdi32.SelectObject(hdc, hdc1));
        g.ReleaseHdc(hdc);
        return size;
    }
}
