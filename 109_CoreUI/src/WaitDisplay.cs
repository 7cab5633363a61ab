/*
 * A borderless splash form that shows a product image while the application works. For every
 * product except Rx, the window is created layered and its image is pushed to the screen through
 * UpdateLayeredWindow from OnLoad and OnPaint, so the bitmap's alpha shapes the window. For Rx it
 * stays a normal window whose BackgroundImage the base class paints centred. Callers use
 * Initialize, which picks the image and sizes the form before Show, because OnLoad draws that
 * image.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data;
using Core.Win32;

namespace Core.UI
{
    public class WaitDisplay : FormBase
    {
        private IContainer components = null;
        private Panel _pnlBorder;


        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;

                switch (BuildType.Product)
                {
                    case BuildProductEnum.Rx:
                        break; // use regular so we can copy to memory and present it as a flattened background
                    default:
                        // The layered style is what lets UpdateLayeredWindow draw this window;
                        // only non-Rx builds get it.
                        cp.ExStyle |= Win32Constants.WS_EX_LAYERED;
                        break;
                }

                return cp;
            }
        }

        public WaitDisplay()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public void Initialize()
        {
            LoadImage();
            Show();
        }

        #region Load/draw

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            switch (BuildType.Product)
            {
                case BuildProductEnum.Rx:
                    break;
                default:
                    // Draws as soon as the form loads, so the layered window shows the image
                    // before any paint.
                    DrawLoadingImg(BackgroundImage);
                    break;
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            switch (BuildType.Product)
            {
                case BuildProductEnum.Rx:
                    base.OnPaint(e);
                    break;
                default:
                    // Non-Rx builds skip base painting and push the layered image again instead.
                    DrawLoadingImg(BackgroundImage);
                    break;
            }
        }

        private void DrawLoadingImg(System.Drawing.Image backgroundImage)
        {
            // Selects a GDI bitmap of the image into a memory DC compatible with the screen, then
            // hands it to UpdateLayeredWindow, which sizes the window to the bitmap and places it
            // at its current Left and Top.
            IntPtr screenDc = User32.GetDC(IntPtr.Zero);
            IntPtr hMemoryDc = Gdi32.CreateCompatibleDC(screenDc);
            // Any exception in these steps is swallowed, so a failed draw never reaches OnLoad or
            // OnPaint.
            try
            {
                // load image
                System.Drawing.Bitmap b = new System.Drawing.Bitmap(backgroundImage);
                IntPtr hBit = b.GetHbitmap(System.Drawing.Color.FromArgb(0));
                IntPtr oldBit = Gdi32.SelectObject(hMemoryDc, hBit);


                #region Update layered window memory device
                // update layered window memory device
                System.Drawing.Size size = b.Size;
                System.Drawing.Point ps = new System.Drawing.Point(0, 0);
                // The window's screen position; the source point ps takes the bitmap from its
                // top-left corner.
                System.Drawing.Point pt = new System.Drawing.Point(Left, Top);

                // SourceConstantAlpha of 255 leaves the bitmap's own alpha unscaled, and
                // AcSrcAlpha makes the blend use the per-pixel alpha.
                User32.Blendfunction blend = new User32.Blendfunction
                {
                    BlendOp = Win32Constants.AcSrcOver,
                    BlendFlags = 0,
                    SourceConstantAlpha = 255,
                    AlphaFormat = Win32Constants.AcSrcAlpha
                };

                User32.UpdateLayeredWindow(Handle, screenDc, ref pt, ref size, hMemoryDc, ref ps, 0, ref blend, 2);
                #endregion

                b.Dispose();

                User32.ReleaseDC(IntPtr.Zero, screenDc);
                if (hBit != IntPtr.Zero)
                {
                    // The original bitmap is selected back into the DC before hBit is deleted,
                    // because GDI cannot delete a bitmap that is still selected into a DC.
                    Gdi32.SelectObject(hMemoryDc, oldBit);
                    Gdi32.DeleteObject(hBit);
                }
                Gdi32.DeleteDC(hMemoryDc);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        private void LoadImage()
        {
            switch (BuildType.Product)
            {
                case BuildProductEnum.Rx:
                    BackgroundImage = Properties.Resources.xrLoading;
                    break;
                default:
                    BackgroundImage = Properties.Resources.xm8Loading;
                    break;
            }


            // Width and Height follow the image, so the window matches the bitmap that the layered
            // update draws.
            Text = ApplicationData.GetProductBuildName(BuildType.Product, InstanceType.DLL);
            Width = BackgroundImage.Width;
            Height = BackgroundImage.Height;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._pnlBorder = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _pnlBorder
            // 
            this._pnlBorder.BackColor = System.Drawing.Color.Transparent;
            this._pnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._pnlBorder.Dock = DockStyle.Fill;
            this._pnlBorder.Location = new System.Drawing.Point(0, 0);
            this._pnlBorder.Name = "_pnlBorder";
            this._pnlBorder.Size = new System.Drawing.Size(521, 405);
            this._pnlBorder.TabIndex = 2;
            // 
            // WaitDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(521, 405);
            Controls.Add(this._pnlBorder);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WaitDisplay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WaitDisplay";
            this.ResumeLayout(false);

        }


        #endregion
    }
}
