/*
 * Shows a selected texture as a small swatch in a strip added to the left of a popup editor's
 * non-client area, with the texture's name as the text. The TextureID setter checks the ID against
 * the host, falls back to 0 and the None string, and requests a non-client repaint. Opening the
 * popup shows TextureDialogWin modally and takes its TextureID only when the dialog returns OK.
 * WndProc widens the non-client area and paints the swatch through DrawTexture, which places it
 * inside the border using GetNCRect and GetTextureRect.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core.UI;
using Core.Win32;
using Core.Win32.Structures;
using Sketch.Busi.Render2D;
using Sketch.Interface;
using Sketch.Sys;
using Graphics = System.Drawing.Graphics;
using System.Drawing.Drawing2D;
using Message = System.Windows.Forms.Message;


namespace Sketch.UI.Controls
{
    public class TextureEditor : PopupEditor
    {
        /// <summary>
        /// Widths of the swatch and of the whole added strip. WndProc and the rectangle helpers use
        /// the same numbers as literals.
        /// </summary>
        private const int NC_AREA_TEXTURE_WIDTH = 20;
        private const int NC_AREA_WIDTH = 25;
        private IHost _iHost;
        private int _textureID;
        public IHost IHost
        {
            get
            {
                return this._iHost;
            }
            set
            {
                this._iHost = value;
            }
        }
        public int TextureID
        {
            get
            {
                return this._textureID;
            }
            // An ID whose category is None, or any ID while no host is set, is stored as 0 with
            // the None string, so TextureID holds only IDs the host resolves to a category.
            set
            {
                this._textureID = value;
                if (this._iHost != null)
                {
                    SketchTexture sketchTexture = new SketchTexture(this._textureID, this._iHost, null);
                    if (sketchTexture.CategoryID != TextureCategory.TextureCategoryID.None)
                    {
                        this.Text = sketchTexture.UIName;
                    }
                    else
                    {
                        this._textureID = 0;
                        this.Text = Sketch.Data.Res.RC.StringNone;
                    }
                }
                else
                {
                    this._textureID = 0;
                    this.Text = Sketch.Data.Res.RC.StringNone;
                }
                // The swatch is painted in the non-client area, so that area is invalidated to
                // show the new texture.
                base.InvalidateNC();
            }
        }
        protected override EditState EditState
        {
            get
            {
                return EditState.Editing;
            }
        }

        private bool _showingPopup; // Can't use PopupVisible, one is invisible while dialog is up modal.
        public override bool PopupVisible
        {
            get { return _showingPopup; }
        }

        /// <summary>
        /// Blocks in ShowDialog until the dialog closes. The result goes through the TextureID
        /// setter, so it is checked again and repainted, and on Cancel the old ID stays.
        /// OnPopupClosed is raised on both outcomes, after _showingPopup is cleared.
        /// </summary>
        protected override void ShowPopup()
        {
            lock (new Object())
            {
                _showingPopup = true;

                var dialog = new TextureDialogWin();
                dialog.Initialize(this._iHost, this._textureID);

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.TextureID = dialog.TextureID;
                }
                _showingPopup = false;
                this.OnPopupClosed(EventArgs.Empty);
            }
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first for every message, and the cases below only adjust or
            // paint on top of its result.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case 131:
                    // Both forms of the message start with the proposed window rectangle, so only
                    // that rectangle is read and written back.
                    RECT ncCalc = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));
                    // Moving the left edge in by 25 reserves a 25-pixel strip left of the client
                    // area. For example, a proposed left of 100 gives a client area starting at
                    // 125.
                    ncCalc.left += 25;
                    Marshal.StructureToPtr(ncCalc, m.LParam, false);
                    break;
                case 132:
                    break;
                case 133:
                    // Runs after the base handler, so the swatch is drawn over whatever the base
                    // painted.
                    this.DrawTexture(m.HWnd);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Draws through the window DC, whose origin is the window's top-left corner, so both
        /// rectangles are offset by the border width. The strip is first filled with BackColor to
        /// clear the old swatch. The bitmap is then stretched into the texture rectangle if one
        /// decoded, and the outline is drawn even without a bitmap.
        /// </summary>
        private void DrawTexture(IntPtr handle)
        {
            if (this._iHost != null)
            {
                Rectangle ncRect = this.GetNCRect();
                Rectangle textureRect = this.GetTextureRect();
                IntPtr windowDC = User32.GetWindowDC(handle);
                SketchTexture sketchTexture = new SketchTexture(this._textureID, this._iHost, null);
                Bitmap theBitmap = (Bitmap)ImageHelper.ConvertByteArrayToImage(sketchTexture.Texture);

                using (Graphics graphics = Graphics.FromHdc(windowDC))
                {
                    using (SolidBrush solidBrush = new SolidBrush(this.BackColor))
                    {
                        graphics.FillRectangle(solidBrush, ncRect);
                    }
                    if (theBitmap != null)
                    {
                        graphics.DrawImage(theBitmap, textureRect);
                    }
                    // DrawRectangle covers one pixel more than the given height, so shrinking by
                    // one keeps the outline within the swatch. With ButtonSize.Height 20 it spans
                    // rows y to y+19.
                    textureRect.Height--;
                    graphics.DrawRectangle(SystemPens.WindowText, textureRect);
                }
                if (theBitmap != null)
                {
                    // The decoded bitmap and the window DC are released on every draw. The DC is
                    // released only after the Graphics built on it has been disposed.
                    theBitmap.Dispose();
                }
                User32.ReleaseDC(handle, windowDC);
            }
        }
        /// <summary>
        /// Swatch rectangle, 20 wide and as tall as the button, starting just inside the border.
        /// With no border style it starts at 0,0.
        /// </summary>
        private Rectangle GetTextureRect()
        {
            int x = 0;
            int y = 0;
            switch (base.BorderStyle)
            {
                case BorderStyle.FixedSingle:
                    x = SystemInformation.BorderSize.Width;
                    y = SystemInformation.BorderSize.Height;
                    break;
                case BorderStyle.Fixed3D:
                    x = SystemInformation.Border3DSize.Width;
                    y = SystemInformation.Border3DSize.Height;
                    break;
            }
            return new Rectangle(x, y, 20, this.ButtonSize.Height);
        }
        /// <summary>
        /// Whole strip rectangle, 25 wide, less the border at top and bottom. With a 2-pixel border
        /// and Height 22 it is (2, 2, 25, 18).
        /// </summary>
        private Rectangle GetNCRect()
        {
            int x = 0;
            int y = 0;
            switch (base.BorderStyle)
            {
                case BorderStyle.FixedSingle:
                    x = SystemInformation.BorderSize.Width;
                    y = SystemInformation.BorderSize.Height;
                    break;
                case BorderStyle.Fixed3D:
                    x = SystemInformation.Border3DSize.Width;
                    y = SystemInformation.Border3DSize.Height;
                    break;
            }
            return new Rectangle(x, y, 25, base.Height - y * 2);
        }
    }
}
