/*
 * Shows an image scaled by a zoom factor and shifted by a pixel offset, with scrollbars,
 * mouse-wheel and Ctrl+plus/minus zoom, and mouse-drag panning, and it reports clicks as fractions
 * of the image size. The shared state is _zoom plus _currPos, the client position of the image's
 * top-left corner. When the image is larger than the view, _currPos is zero or negative and the
 * scrollbars hold its negation. Changes follow a fixed order: update _zoom or _currPos, then
 * UpdateScrollbars to resize the scroll ranges, then RepositionImage to pull the image back into
 * view, then Invalidate so OnPaint redraws it with a scale-then-offset transform.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Core.Data.Res;

namespace Core.UI
{
    public class ZoomImageBox : UserControl
    {
        #region public members
        /// <summary>
        /// Receives the clicked point as a fraction of the image's width and height, so (0.5, 0.5)
        /// is the image center at any zoom.
        /// </summary>
        public delegate void ImageClickEventHandler(PointF ptVec);
        public event ImageClickEventHandler ImageClick;

        /// <summary>
        /// Each zoom step changes the zoom by 10% of its current value. CalcZoom also uses this as
        /// the lowest zoom reachable by wheel or keys.
        /// </summary>
        const float ZOOM_INCREMENT_CHANGE_RATIO = 0.1F;
        private Image _image = null;

        private float _zoom = 1.0F;
        private InterpolationMode _interpolationMode = InterpolationMode.High;

        private bool _allowPan = false;
        private bool _allowZoom = false;
        private Cursor _prevCursor = null;

        /// <summary>
        /// Top-left corner of the drawn image in client pixels. Scrollbar handlers set it to the
        /// negated scroll value, and RepositionImage keeps it in range.
        /// </summary>
        private Point _currPos = new Point(0, 0);
        /// <summary>
        /// Non-null only while a pan drag is in progress; each handled move measures its offset
        /// from this point.
        /// </summary>
        private Point? _lastHandledMouseMovePt = null;
        /// <summary>
        /// Set only on a mouse-down while panning is allowed, so ImageClick can fire only in that
        /// mode.
        /// </summary>
        private Point? _mouseDownPt = null;

        #endregion

        #region public stuff
        #region constructor
        public ZoomImageBox()
        {
            // OnPaint fills its own background and draws everything, and double buffering removes
            // the flicker from repeated invalidation while dragging.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
            InitializeComponent();
            LanguageReplacer.Replace(this);
            AllowZoom = true;
        }
        #endregion constructor
        #region Image
        /// <summary>
        /// The Image to be displayed
        /// </summary>
        [Category("Appearance"), Description("The image to be displayed")]
        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                _zoom = 1.0F;
                _currPos = new Point(0, 0);
                // Zero is within range because both scrollbars keep Minimum at 0.
                hScrollBar1.Value = 0;
                vScrollBar1.Value = 0;

                UpdateScrollbars();
                Invalidate();
            }
        }
        #endregion Image
        #region Cursor
        /// <summary>
        /// While panning is on, the hand cursor must stay visible, so a new cursor is only
        /// remembered in _prevCursor and shown once AllowPan is turned off.
        /// </summary>
        public override Cursor Cursor
        {
            set
            {
                if (AllowPan)
                    _prevCursor = value;
                else
                    base.Cursor = value;
            }
        }
        #endregion Cursor
        #region AllowPan
        /// <summary>
        /// Whether to allow the panning of an image with the mouse cursor
        /// </summary>
        public bool AllowPan
        {
            get { return _allowPan; }
            set
            {
                // _allowPan is cleared before restoring the cursor so the Cursor override passes
                // _prevCursor to the base control instead of storing it again.
                if (_allowPan && !value && _prevCursor != null)
                {
                    _allowPan = value;
                    this.Cursor = _prevCursor;
                    _prevCursor = null;
                }
                else if (!_allowPan && value)
                {
                    // The hand cursor is set while _allowPan is still false; otherwise the Cursor
                    // override would store Cursors.Hand in _prevCursor rather than show it.
                    _prevCursor = this.Cursor;
                    this.Cursor = Cursors.Hand;
                    _allowPan = value;
                }
                else
                {
                    _allowPan = value;
                }
            }
        }
        #endregion AllowPan
        #region AllowZoom
        /// <summary>
        /// Whether to allow the zooming in and out with the mouse wheel
        /// </summary>
        public bool AllowZoom
        {
            get { return _allowZoom; }
            set { _allowZoom = value; }
        }
        #endregion AllowZoom
        #region Zoom
        /// <summary>
        /// The zoom factor ... less than 1 to reduce ... more than 1 to magnify
        /// </summary>
        [Category("Appearance"), Description("The zoom factor. Less than 1 to reduce. More than 1 to magnify.")]
        public float Zoom
        {
            get { return _zoom; }
            set
            {
                // Clamps to [0.00001, 10000] so the scaled size never becomes zero, negative or
                // huge enough to overflow the int casts used for scroll ranges.
                if (value < 0.00001F)
                    value = 0.00001F;
                if (value > 10000)
                    value = 10000;
                _zoom = value;
                UpdateScrollbars();
                RepositionImage(false);
                Invalidate();
            }
        }
        #endregion Zoom
        #region InterpolationMode
        /// <summary>
        /// The interpolation mode used to smooth the drawing
        /// </summary>
        [Category("Appearance"), Description("The interpolation mode used to smooth the drawing")]
        public InterpolationMode InterpolationMode
        {
            get { return _interpolationMode; }
            set { _interpolationMode = value; }
        }
        #endregion InterpolationMode
        /// <summary>
        /// Client area minus any visible scrollbar. For example, a 150x150 control showing only the
        /// vertical bar, 17 pixels wide, gives a 133x150 rectangle.
        /// </summary>
        public Rectangle ImageClientRect
        {
            get
            {
                int width = ClientSize.Width;
                if (vScrollBar1.Visible)
                    width -= vScrollBar1.Width;
                int height = ClientSize.Height;
                if (hScrollBar1.Visible)
                    height -= hScrollBar1.Height;
                return new Rectangle(0, 0, width, height);
            }
        }
        /// <summary>
        /// The matrix scales by _zoom and then offsets by _currPos, mapping image pixels to client
        /// points, and the inverse maps back. For example, at zoom 2 with _currPos (-100, 0),
        /// client point (50, 20) maps to image pixel (75, 10).
        /// </summary>
        public Point TransformPoint(Point pt, bool toImagePt)
        {
            var matrix = new System.Drawing.Drawing2D.Matrix(_zoom, 0, 0, _zoom, _currPos.X, _currPos.Y);
            if(toImagePt)
                matrix.Invert();
            var pts = new Point[] { pt };
            matrix.TransformPoints(pts);

            return pts[0];
        }
        /// <summary>
        /// Converts between image pixels and fractions of the image size. For a 300x200 image, (75,
        /// 10) becomes (0.25, 0.05). With no image the point is returned unchanged.
        /// </summary>
        public PointF TranslatePointToImageVec(PointF pt, bool toVec)
        {
            if (Image != null)
            {
                if (toVec)
                {
                    pt.X = (pt.X / Image.Width);
                    pt.Y = (pt.Y / Image.Height);
                }
                else
                {
                    pt.X *= Image.Width;
                    pt.Y *= Image.Height;
                }
            }
            return pt;
        }
        #endregion public stuff
        #region protected stuff
        #region OnPaintBackground
        /// <summary>
        /// Left empty so the background is not erased before every paint. OnPaint clears the area
        /// itself, or calls the base background painter when there is no image.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
        {
        }
        #endregion OnPaintBackground
        #region OnPaint
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (_image == null)
            {
                base.OnPaintBackground(e);
                return;
            }

            // The control color fills the whole client area first, so any space not covered by the
            // image, including the strip under the scrollbars, is cleared.
            Brush backBrush = SystemBrushes.FromSystemColor(SystemColors.Control);
            e.Graphics.FillRectangle(backBrush, ClientRectangle);

            Rectangle clip = ImageClientRect;
            e.Graphics.Clip = new Region(clip);

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix(_zoom, 0.0F, 0.0F, _zoom, 0.0F, 0.0F);
            // Translate prepends by default, so the offset is divided by _zoom to land at exactly
            // _currPos in screen pixels after scaling. The result is the same mapping
            // TransformPoint uses.
            m.Translate((float)_currPos.X / _zoom, (float)_currPos.Y / _zoom);

            System.Drawing.Drawing2D.Matrix save = e.Graphics.Transform;
            e.Graphics.Transform = m;
            e.Graphics.InterpolationMode = _interpolationMode;
            try
            {
                e.Graphics.DrawImage(_image,
                                    new Rectangle(0, 0, _image.Width, _image.Height),
                                    0, 0, _image.Width, _image.Height,
                                    GraphicsUnit.Pixel);
            }
            catch (Exception ex)
            {
                // The identity transform is restored so the error text is drawn unscaled and
                // centered in the control instead of inside the zoomed image space.
                e.Graphics.Transform = save;
                string text = string.Format("{0}\n{1}", RS.ERROR_LOADING_IMAGE_FILE, ex.Message);

                var sform = new StringFormat();
                sform.Alignment = StringAlignment.Center;
                sform.LineAlignment = StringAlignment.Center;
                var font = new Font(Font.FontFamily, 18.0F);
                e.Graphics.DrawString(text, font, System.Drawing.SystemBrushes.InfoText, (RectangleF)DisplayRectangle, sform);
            }

            e.Graphics.Transform = save;
            base.OnPaint(e);
        }
        #endregion OnPaint
        #region OnClientSizeChanged
        protected override void OnClientSizeChanged(System.EventArgs e)
        {
            // Every resize refits the whole image into the window, so any zoom or scroll position
            // the user set is lost.
            ZoomImageToFillWindow(false);
            UpdateScrollbars();
            RepositionImage(false);
            base.OnClientSizeChanged(e);
        }
        #endregion OnClientSizeChanged
        #region OnMouseWheel
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (_allowZoom)
            {
                base.OnMouseWheel(e);
                // One wheel notch reports a Delta of 120, so each notch becomes one zoom step; a
                // notch down at zoom 1 gives 0.9.
                float zoomcount = ((float)e.Delta) / 120;
                CalcZoom(zoomcount, e.Location);
            }
        }
        #endregion OnMouseWheel
        #region UpdateScrollbars
        private void UpdateScrollbars()
        {
            if (_image == null) return;
            // Visibility compares against the full client size, but the ranges below use
            // ImageClientRect, which excludes whichever bar is shown.
            hScrollBar1.Visible = (_image.Width * _zoom > ClientSize.Width);
            vScrollBar1.Visible = (_image.Height * _zoom > ClientSize.Height);

            Rectangle clRect = ImageClientRect;
            // A width of zero or less would give zero or negative change sizes, so the range is
            // left unchanged.
            if (hScrollBar1.Visible && clRect.Width > 0)
            {
                hScrollBar1.Minimum = 0;
                hScrollBar1.SmallChange = clRect.Width / 5;
                hScrollBar1.LargeChange = clRect.Width / 2;

                // A ScrollBar can only be scrolled up to Maximum - LargeChange + 1, so LargeChange
                // is added to make the whole overflow reachable. For example, a 400-pixel-wide
                // image in a 133-pixel view gives Maximum 267 + 66 = 333.
                hScrollBar1.Maximum = (int)(_image.Width * _zoom) - clRect.Width;
                hScrollBar1.Maximum += hScrollBar1.LargeChange;
            }
            if (vScrollBar1.Visible && clRect.Height > 0)
            {
                vScrollBar1.Minimum = 0;
                vScrollBar1.SmallChange = clRect.Height / 5;
                vScrollBar1.LargeChange = clRect.Height / 2;

                vScrollBar1.Maximum = (int)(_image.Height * _zoom) - clRect.Height;
                vScrollBar1.Maximum += vScrollBar1.LargeChange;
            }
        }
        #endregion UpdateScrollbars
        #region ZoomImageToFillWindow
        /// <summary>
        /// Zooms the Image to be as large as possible while still fitting in the client Rectangle
        /// </summary>
        public void ZoomImageToFillWindow(bool onlyIfSmaller)
        {
            if (_image == null) return;
            Rectangle imgRect = ImageClientRect;
            // With onlyIfSmaller set, the image is refitted only when it already fits in both
            // directions, which enlarges small images; otherwise it is always refitted.
            bool needZoom = (_image.Width * _zoom < imgRect.Width && _image.Height * _zoom < imgRect.Height);
            if (needZoom || !onlyIfSmaller)
            {
                // The fit uses one pixel less than the view. For example, a 400x300 image in a
                // 133x150 view gives 132/400 = 0.33 and 149/300 ≈ 0.497, and the smaller factor,
                // 0.33, is kept so both sides fit.
                float xZoomDenominator = (float)(imgRect.Width - 1) / (float)_image.Width;
                float yZoomDenominator = (float)(imgRect.Height - 1) / (float)_image.Height;
                _zoom = (xZoomDenominator < yZoomDenominator) ? xZoomDenominator : yZoomDenominator;

                UpdateScrollbars();
                RepositionImage(false);
                Invalidate();
            }
        }
        #endregion ZoomImageToFillWindow
        #region Calczoom
        private void CalcZoom(float zoomCount, Point zoomPt)
        {
            if (_image != null)
            {
                // Multiplies the zoom by 1 + 0.1 × zoomCount, with a floor of 0.1. For example,
                // zoom 1 with count -12 would give -0.2 and is raised to 0.1.
                float newZoom = Math.Max(_zoom + _zoom * ZOOM_INCREMENT_CHANGE_RATIO * zoomCount, ZOOM_INCREMENT_CHANGE_RATIO);
                if (newZoom > 10000 || newZoom < 0.0001)
                    return;

                int curXScrollBarPos = 0;
                int curYScrollBarPos = 0;

                // reposition image so as to put the mouse position (instead of the image's center) where scrolling started
                Rectangle imgRect = ImageClientRect;
                // Scrollability is judged at the old zoom; when the image fits entirely,
                // RepositionImage centers it instead.
                bool horizScrollable = _image.Width * _zoom > imgRect.Width;
                bool vertScrollable = _image.Height * _zoom > imgRect.Height;
                if (horizScrollable || vertScrollable)
                {
                    // calculate rectangle (before zoom) that will be created with this zoom centered on the zoom point
                    Point mouseToImageVec = new Point(zoomPt.X - _currPos.X, zoomPt.Y - _currPos.Y);
                    double zoomRatio = newZoom / _zoom;
                    Point newMouseToImageVec = new Point((int)(mouseToImageVec.X * zoomRatio), (int)(mouseToImageVec.Y * zoomRatio));
                    if (horizScrollable)
                    {
                        curXScrollBarPos = mouseToImageVec.X - newMouseToImageVec.X;
                        // Capped at zero so zooming cannot push the image's left or top edge
                        // inside the view.
                        _currPos.X = Math.Min(0, curXScrollBarPos + _currPos.X);
                    }
                    if (vertScrollable)
                    {
                        curYScrollBarPos = mouseToImageVec.Y - newMouseToImageVec.Y;
                        _currPos.Y = Math.Min(0, curYScrollBarPos + _currPos.Y);
                    }
                }

                _zoom = newZoom;
                UpdateScrollbars();
                // The scrollbar moves opposite to the image shift, and the result is clamped
                // because setting Value outside Minimum..Maximum throws.
                hScrollBar1.Value = Math.Min(hScrollBar1.Maximum, Math.Max(hScrollBar1.Minimum, hScrollBar1.Value - curXScrollBarPos));
                vScrollBar1.Value = Math.Min(vScrollBar1.Maximum, Math.Max(vScrollBar1.Minimum, vScrollBar1.Value - curYScrollBarPos));

                RepositionImage(true);
                Invalidate();
            }
        }
        #endregion CalcZoom
        #endregion protected stuff
        #region private stuff
        #region VScrollBar
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // The image moves opposite to the scrollbar, so scroll value 80 puts the image's left
            // edge at -80.
            _currPos.Y = 0 - e.NewValue;
            Invalidate();
        }
        #endregion VScrollBar
        #region HScrollBar
        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            _currPos.X = 0 - e.NewValue;
            Invalidate();
        }
        #endregion HScrollBar
        #region ZoomImageBox Mouse
        private void ZoomImageBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (_allowPan)
            {
                _lastHandledMouseMovePt = new Point(e.X, e.Y);
                _mouseDownPt = _lastHandledMouseMovePt;
                // Capturing the mouse keeps MouseMove and MouseUp arriving even when the pointer
                // leaves the control during a drag.
                Capture = true;
            }
        }
        private void ZoomImageBox_MouseUp(object sender, MouseEventArgs e)
        {
            // A release within 1 pixel of the press in both axes counts as a click, not a drag.
            // The point is mapped back to an image pixel and then to image fractions.
            if (_mouseDownPt != null && Math.Abs(_mouseDownPt.Value.X - e.X) < 2 && Math.Abs(_mouseDownPt.Value.Y - e.Y) < 2 && ImageClick != null)
            {
                var ptAtZoomOne = TransformPoint(e.Location, true);
                var ptAtZoomOneF = new PointF(ptAtZoomOne.X, ptAtZoomOne.Y);
                ImageClick(TranslatePointToImageVec(ptAtZoomOneF, true));
            }
            if (_allowPan)
            {
                if (_lastHandledMouseMovePt != null)
                {
                    _lastHandledMouseMovePt = null;
                    // Snaps the image back into bounds, because dragging can move _currPos past
                    // the edges.
                    RepositionImage(false);
                    Invalidate();
                }
                Capture = false;
            }

            _mouseDownPt = null;
        }

        /// <summary>
        /// Keeps the image from floating out of the visible area
        /// </summary>
        private void RepositionImage(bool fromZoom)
        {
            if (_image == null) return;

            Rectangle repos = new Rectangle(_currPos.X, _currPos.Y, (int)(_image.Width * _zoom), (int)(_image.Height * _zoom));
            Rectangle imgCl = ImageClientRect;
            // When the scaled image is wider than the view, a gap on either side is closed. For
            // example, with a 133-pixel view and a 400-pixel image at X = -300, the right edge
            // sits at 100, so X shifts by 33 to -267.
            if (imgCl.Width < repos.Width)
            {
                if (imgCl.Right > repos.Right)
                    _currPos.X += imgCl.Right - repos.Right;
                else if (imgCl.Left < repos.Left)
                    _currPos.X += imgCl.Left - repos.Left;
            }
            else
                _currPos.X = (imgCl.Width - repos.Width) / 2;
            if (imgCl.Height < repos.Height)
            {
                if (imgCl.Bottom > repos.Bottom)
                    _currPos.Y += imgCl.Bottom - repos.Bottom;
                else if (imgCl.Top < repos.Top)
                    _currPos.Y += imgCl.Top - repos.Top;
            }
            else
                _currPos.Y = (imgCl.Height - repos.Height) / 2;
        }
        private void ZoomImageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_lastHandledMouseMovePt != null)
            {
                // If panning was turned off during a drag, the drag ends here and the mouse is
                // released.
                if (!_allowPan)
                {
                    _lastHandledMouseMovePt = null;
                    Capture = false;
                    return;
                }
                if (_image == null) return;
                Rectangle repos = new Rectangle(_currPos.X, _currPos.Y, (int)(_image.Width * _zoom), (int)(_image.Height * _zoom));
                // A drag moves the image only when it overflows the view in some direction; a
                // fully visible image stays centered.
                if (!ImageClientRect.Contains(repos))
                {
                    _currPos.X += e.X - _lastHandledMouseMovePt.Value.X;
                    _currPos.Y += e.Y - _lastHandledMouseMovePt.Value.Y;

                    // The scrollbars follow the drag, but clamped, since _currPos may briefly go
                    // past the scroll range until mouse-up repositions it.
                    hScrollBar1.Value = KeepInLimits(0 - _currPos.X, hScrollBar1.Minimum, hScrollBar1.Maximum);
                    vScrollBar1.Value = KeepInLimits(0 - _currPos.Y, vScrollBar1.Minimum, vScrollBar1.Maximum);

                    _lastHandledMouseMovePt = new Point(e.X, e.Y);
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Clamps a value into [lowerLimit, upperLimit]. For example, -5 in [0, 333] gives 0. The
        /// ScrollBar.Value setter throws outside Minimum..Maximum.
        /// </summary>
        private int KeepInLimits(int value, int lowerLimit, int upperLimit)
        {
            if (value < lowerLimit) return lowerLimit;
            if (value > upperLimit) return upperLimit;
            return value;
        }
        #endregion ZoomImageBox Mouse
        #region ZoomImageBox_KeyDown
        public void ZoomImageBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                Rectangle imgRect = ImageClientRect;
                // Keyboard zoom is anchored at the center of the visible area rather than at a
                // mouse position.
                Point zoomPt = new Point(imgRect.Right / 2, imgRect.Bottom / 2);
                switch (e.KeyCode)
                {
                    // Plus and minus are each accepted from both the main keyboard and the numeric
                    // keypad, but only while Ctrl is held.
                    case Keys.Oemplus:
                    case Keys.Add:
                        CalcZoom(1.0f, zoomPt);
                        break;
                    case Keys.Subtract:
                    case Keys.OemMinus:
                        CalcZoom(-1.0f, zoomPt);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion ZoomImageBox_KeyDown
        #endregion private stuff
        #region component stuff
        private IContainer components;

        #region Dispose (of components)
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose (of components)
        #region component Designer generated code

        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.HScrollBar hScrollBar1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.Location = new System.Drawing.Point(133, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 133);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar1.Location = new System.Drawing.Point(0, 133);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(133, 17);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // ZoomImageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);
            this.Name = "ZoomImageBox";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ZoomImageBox_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ZoomImageBox_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ZoomImageBox_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZoomImageBox_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion component Designer generated code
        #endregion component stuff
    }
}
