/*
 * Draws a WinForms button itself when its own flat style is System and visual themes are on;
 * otherwise it lets the base button paint, with an arrow image and control background chosen from
 * ButtonStyle. The shadowing FlatStyle property keeps the requested style in a private field while
 * handing the base class Standard, so WinForms calls OnPaint for painting. The mouse overrides
 * update pressed and hover flags and invalidate. OnPaint then layers a DevExpress-drawn
 * background, the image, the text, a focus rectangle and a tracking outline, in that order.
 * UnTheme and ReTheme swap the style out and back, and FlatStyle writes made in between are held
 * until ReTheme.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.WXPaint;
using Core.Sys;

namespace Core.UI {
    /// <summary>
    /// A button with completely themable look and feel.
    /// It draws nicely in XP even with a selected system theme, and it draws 
    /// like a standard button when Themes are turned off or a system theme is 
    /// not selected.
    /// </summary>
    ///
    public class ThemableButton : Button {

        /// <summary>
        /// Arrow bitmaps are loaded on first use by the matching private properties and kept until
        /// Dispose; the non-themed paint path may also assign one of them to Image.
        /// </summary>
        private Bitmap _sDownArrow;

        private Bitmap _sUpArrow;

        private Bitmap _sLeftArrow;

        private Bitmap _sRightArrow;

        /// <summary>
        /// Gray-out attributes built once by GetDisabledAttributes and reused for every disabled
        /// paint.
        /// </summary>
        private ImageAttributes _disabledAttributes;

        /// <summary>
        /// True between UnTheme and ReTheme; while set, the FlatStyle setter only records the value
        /// in _redoThemeFlatStyle.
        /// </summary>
        private bool _unthemed;

        private FlatStyle _redoThemeFlatStyle;

        /// <summary>
        /// Negative values make Rectangle.Inflate shrink inward, e.g. -3 pulls each edge of a 75x23
        /// client rectangle in by 3 pixels to 69x17 at (3,3).
        /// </summary>
        private const int STANDARD_DEFLATE = -3;
        private const int FOCUS_DEFLATE = -3;
        private const int TRACK_DEFLATE = -2;

        /// <summary>
        /// Hover and press flags set by the mouse overrides and read by every drawing helper to
        /// choose the hot or pressed look and the 1-pixel pressed offset.
        /// </summary>
        private bool _hovering;
        private bool _mouseDown;

        private FlatStyle _myFlatStyle = FlatStyle.Standard;
        private bool _scaleImage;
        private ButtonPredefines _myButtonStyle;
        private bool _grayDisabled;

        /// <summary>
        /// Copies the decoded image into a new Bitmap so the result stays usable after the resource
        /// stream and the temporary image are disposed; the name must match an embedded manifest
        /// resource of this assembly.
        /// </summary>
        internal static Bitmap GetResourceBitmap(string resource) 
        {
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource)) 
            {
                using (Image resourceImg = Image.FromStream(stream))
                {
                    return new Bitmap(resourceImg);
                }
            }
        }
      
        /// <summary>
        /// Goes through the shadowing FlatStyle setter, so _myFlatStyle becomes System while the
        /// base control gets Standard.
        /// </summary>
        public ThemableButton() : base()
        {
            // We'll paint ourselves, so make sure we get the windows PAINT messages.
            FlatStyle = FlatStyle.System;
        }

        // Handle Cleanup...
        protected override void Dispose(bool disposing)
        {
            if (disposing) 
            {
                // Image is cleared first because the non-themed paint path may have set it to one
                // of the cached arrow bitmaps disposed below.
                Image = null;

                if (_sDownArrow != null) 
                {
                    _sDownArrow.Dispose();
                    _sDownArrow = null;
                }

                if (_sUpArrow !=  null) 
                {
                    _sUpArrow.Dispose();
                    _sUpArrow = null;
                }

                if (_sLeftArrow !=  null) 
                {
                    _sLeftArrow.Dispose();
                    _sLeftArrow = null;
                }

                if (_sRightArrow !=  null) 
                {
                    _sRightArrow.Dispose();
                    _sRightArrow = null;
                }

                if (_disabledAttributes !=  null) 
                {
                    _disabledAttributes.Dispose();
                    _disabledAttributes = null;
                }
            }

            base.Dispose(disposing);
        }
       


        /// <summary>
        /// Each arrow property loads its resource on the first read and returns the same cached
        /// bitmap afterwards.
        /// </summary>
        private Bitmap UpArrow 
        {

            get 
            {
                if (_sUpArrow == null) 
                {
                    _sUpArrow = GetResourceBitmap("Core.UI.suarrow.gif");
                }

                return(_sUpArrow);
            }

        }


        private Bitmap DownArrow 
        {

            get 
            {
                if (_sDownArrow == null) 
                {
                    _sDownArrow = GetResourceBitmap("Core.UI.sdarrow.gif");
                }

                return(_sDownArrow);
            }

        }



        private Bitmap LeftArrow 
        {

            get 
            {
                if (_sLeftArrow == null) 
                {
                    _sLeftArrow = GetResourceBitmap("Core.UI.slarrow.gif");
                }

                return(_sLeftArrow);
            }

        }


        private Bitmap RightArrow 
        {
            get    
            {
                if (_sRightArrow == null) 
                {
                    _sRightArrow = GetResourceBitmap("Core.UI.srarrow.gif");
                }

                return(_sRightArrow);
            }
        }



        protected override void OnMouseDown(MouseEventArgs me)
        {
            _mouseDown = true;
            base.OnMouseDown(me);
            // Each mouse override changes a state flag and then invalidates so the next paint
            // reflects pressed or hot appearance.
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs me)
        {
            _mouseDown = false;
            base.OnMouseUp(me);
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hovering = true;
            base.OnMouseEnter(e);
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hovering = false;
            base.OnMouseLeave(e);
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs me)
        {
            // While the left button is held, the pressed look follows whether the pointer is
            // inside the client area; with Width 75, X = 75 counts as outside and shows the button
            // released.
            if ((me.Button == MouseButtons.Left)) 
            {
                if ((me.X < 0 || me.Y < 0 || me.X > (Width-1)
                      || me.Y > (Height-1))) 
                {
                    _mouseDown = false;
                }  
                else 
                { 
                    _mouseDown = true;
                }
            }
            base.OnMouseMove(me);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The self-painted path runs only when the requested style is System and themes are
            // enabled; the background goes first because the later steps draw over it.
            if (_myFlatStyle == FlatStyle.System && Painter.ThemesEnabled) 
            {
                // We paint ourselves
                Painter.ClearThemes();
                this.FakeXPStyles(pe.Graphics);
                this.DrawImage(pe.Graphics);
                this.DrawText(pe.Graphics);
                this.DrawFocus(pe.Graphics);
                this.DrawTrack(pe.Graphics);
            }
            else 
            {
                // We want to paint like a standard button, so let things 
                // passthrough.
            
                Image newImage = null;
                // newColor starts as Control and no case assigns anything else, so every style
                // ends with a Control background; the cases differ only in which arrow image they
                // pick.
                Color newColor = SystemColors.Control;

                ButtonPredefines btnstyle = this.ButtonStyle;

                switch (btnstyle) {
                    case ButtonPredefines.DropDown:
                        newColor = System.Drawing.SystemColors.Control;
                        newImage = DownArrow;
                        break;
                      
                    case ButtonPredefines.Up:
                        newColor = System.Drawing.SystemColors.Control;
                        newImage = this.UpArrow;
                        break;
                    case ButtonPredefines.Glyph:
                        break;
                    case ButtonPredefines.Right:
                        newColor = System.Drawing.SystemColors.Control;
                        newImage = RightArrow;
                        break;
                    case ButtonPredefines.Left:
                        newColor = System.Drawing.SystemColors.Control;
                        newImage = LeftArrow;
                        break;
                    case ButtonPredefines.Ellipsis:
                        break;
                    case ButtonPredefines.Plus:
                        break;
                    case ButtonPredefines.Delete:
                        newColor = System.Drawing.SystemColors.Control;
                       break;


                }
            
                // Setting these properties inside a paint handler can schedule another repaint, so
                // they are assigned only when the value actually differs.
                if (BackColor != newColor) 
                {
                    BackColor = newColor;
                }

                if (newImage != null && Image != newImage) 
                {
                    Image = newImage;
                }

                base.OnPaint(pe);
            }
            
        }

        [Browsable(true),  
         Category("Appearance"), 
         Description("Set to true to scale the image to fill the button"), DefaultValue(false)]
        public bool ImageScale 
        {
            get
            {
                return _scaleImage;
            }
            set
            {
                _scaleImage = value;
            }
        }

        /// <summary>
        /// Read by DrawImage, which applies the gray color matrix only when this is true and the
        /// button is disabled.
        /// </summary>
        [Description("Set to true to automatically 'gray' the image when the control is disabled")]
        [Browsable(true), 
         Category("Appearance"), 
         DefaultValue(false)]
        public bool GrayDisabled {

            get {
                return(_grayDisabled);
            }
            set {
                _grayDisabled = value;
            }
        }

        [Description("Determines the display of the control when users move the mouse over the control and click")]
        [DefaultValue(FlatStyle.System)]
        [Browsable(true),
         Category("Appearance")
        ]
        public new FlatStyle FlatStyle 
        {
            get 
            {
                return _myFlatStyle;
            }
            // Requesting System hands the base Standard so this class paints; other styles pass
            // straight through to the base.
            set {
                if (!_unthemed) {
                    _myFlatStyle = value;
                    if (_myFlatStyle == FlatStyle.System) 
                    {
                        base.FlatStyle = FlatStyle.Standard;
                    }
                    else 
                    {
                        base.FlatStyle = value;
                    }
                }
                else {
                    // Held here and applied by ReTheme.
                    _redoThemeFlatStyle = value;
                }
            }
        }

        [Category("Appearance"),
        Description("The style of the button"), DefaultValue(ButtonPredefines.Delete)]
        [Browsable(true)]
        public ButtonPredefines ButtonStyle 
        {
            get
            {
                return (_myButtonStyle);
            }
            set
            {
                _myButtonStyle = value;
            }
        }

 
        /// <summary>
        /// Saves the current style for ReTheme, then sets the private style to Standard so OnPaint
        /// skips the self-painted path, and gives the base System so the operating system draws the
        /// button.
        /// </summary>
        public void UnTheme() 
        {
            if (!_unthemed) 
            {
                // Store the current setting
                _unthemed = true;
                _redoThemeFlatStyle = FlatStyle;
                _myFlatStyle = FlatStyle.Standard;
                base.FlatStyle = FlatStyle.System;
            }
        }

        public void ReTheme() 
        {
            if (_unthemed) 
            {
                // Switch the flat style back.
                _unthemed = false;
                // _unthemed is cleared first so this assignment takes the normal setter path
                // instead of only being stored again.
                FlatStyle = _redoThemeFlatStyle;
            }
        }

        private void FakeXPStyles(Graphics g)
        {
          
            // Pressed wins over hot, and hot wins over normal, when the pointer is both down and
            // over the button.
            ButtonPredefines controlStyle = this.ButtonStyle;
            // Set the button state...
            ButtonStates buttonState = ButtonStates.Normal;
            if (_mouseDown) 
            {
                buttonState = ButtonStates.Pressed;
            }
            else if (_hovering) 
            {
               buttonState = ButtonStates.Hot;
            }

            using (SolidBrush brush = new SolidBrush(BackColor)) 
            {
                // Draw our button using DevExpress Paint engine...
                NativeCheckControlPaintArgs args = new NativeCheckControlPaintArgs(g,
                    ClientRectangle, controlStyle, buttonState,
                    brush, Enabled);

                Painter.DrawButton(args);
            }

        }
       
        /// <summary>
        /// Returns early on empty text, which also guarantees the last-character lookup below has
        /// at least one character.
        /// </summary>
        private void DrawText([NotNull] Graphics g)
        {
            if(string.IsNullOrEmpty(this.Text)) 
            {
                return;
            }

            //draw the text

            Color finalTextColour = this.ForeColor;

            if (!this.Enabled) 
            {
                finalTextColour = SystemColors.GrayText;
            }

            using(SolidBrush textBrush = new SolidBrush(finalTextColour))
            using(StringFormat textFormat = new StringFormat(StringFormat.GenericDefault))
            {
                textFormat.Alignment =  StringAlignment.Center;
                textFormat.FormatFlags = StringFormatFlags.DisplayFormatControl;
                textFormat.LineAlignment   = StringAlignment.Center;
                textFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                // The measured width is widened by the width of the last character, e.g. 40 for
                // the whole string plus 8 for its last character gives 48, which leaves slack so
                // the centered text is not clipped or wrapped inside the aligned rectangle.
                SizeF stringSz = g.MeasureString(Text, Font, ClientRectangle.Width, textFormat);

                SizeF lastCharacterSize =
                    g.MeasureString(Text[Text.Length - 1].ToString(), Font, ClientRectangle.Width, textFormat);
                stringSz.Width += lastCharacterSize.Width;

                Rectangle rectText = GetAlignedRect(TextAlign, stringSz.ToSize());

                // The 1-pixel shift down and right while pressed matches the same offset applied
                // to the image.
                if (_mouseDown) 
                {
                    rectText.X++;
                    rectText.Y++;
                }

                g.DrawString(Text, Font, textBrush, rectText, textFormat);
            }
        }

        private void DrawImage([NotNull] Graphics g)
        {
            //ibasically, just draw the image to the left of the text
            //if there is a image to be shown
            Image theImage = Image;
            // Falls back to the ImageList entry only when no Image is set and ImageIndex is a
            // valid index into that list.
            if (theImage == null && ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count) 
            {
                theImage = ImageList.Images[ImageIndex];
            }

            if (theImage != null) 
            {
                // A same-size thumbnail gives a private copy that is disposed at the end, so the
                // control's own Image, possibly a cached arrow, is never disposed here.
                theImage = theImage.GetThumbnailImage(theImage.Width,
                    theImage.Height,  null,  IntPtr.Zero);

                Rectangle imageRect = ClientRectangle;
                if (this.ImageScale) 
                {
                    // Scaled images fill the client area minus a 3-pixel inset on every side.
                    imageRect.Inflate(STANDARD_DEFLATE, STANDARD_DEFLATE);
                }
                else 
                {
                    imageRect = GetAlignedRect(ImageAlign, theImage.Size);
                    if (_myFlatStyle == FlatStyle.System && Painter.ThemesEnabled) 
                    {
                        // Unscaled images keep their natural size at the requested alignment and,
                        // on the self-painted path, are nudged inward from the edges.
                        ImgRectAdj(ref imageRect);
                    }
                }

                if (_mouseDown) 
                {
                    imageRect.X++;
                    imageRect.Y++;
                }

                // The gray attributes are used only when the button is disabled and GrayDisabled
                // is set; otherwise the image is drawn unchanged.
                if (Enabled || !_grayDisabled) 
                {
                    g.DrawImage(theImage, imageRect);
                }
                else 
                {
                    g.DrawImage(theImage, imageRect, 0.0f, 0.0f, 
                        theImage.Width, theImage.Height,
                        GraphicsUnit.Pixel, GetDisabledAttributes());
                }

                theImage.Dispose();
            } 
        }

        private ImageAttributes GetDisabledAttributes() 
        {
            if(_disabledAttributes == null) 
            {
                // Every output R, G and B receives the same weighted sum of the input channels
                // plus 0.38, so the image turns gray and lighter while alpha is kept; white
                // (1,1,1) maps to 0.2125+0.2577+0.0361+0.38 = 0.8863 in each channel.
                ColorMatrix colorMatrix = new ColorMatrix(
                    new float[][] 
                {
    
                    new float[]  {0.2125f, 0.2125f, 0.2125f, 0.0f, 0.0f},
                    new float[]  {0.2577f, 0.2577f, 0.2577f, 0.0f, 0.0f},
                    new float[]  {0.0361f, 0.0361f, 0.0361f, 0.0f, 0.0f},
                    new float[]  {   0.0f,   0.0f,    0.0f, 1.0f, 0.0f},
                    new float[]  {  0.38f,   0.38f,   0.38f, 0.0f, 1.0f}
                });


                _disabledAttributes = new ImageAttributes();
                _disabledAttributes.ClearColorKey();
                _disabledAttributes.SetColorMatrix(colorMatrix);
            }

            return(_disabledAttributes);
        }

        /// <summary>
        /// Places a rectangle of the given size in the client area by alignment, using integer
        /// division; e.g. client 75x23, size 16x16 and MiddleCenter give X = 37-8 = 29 and Y = 11-8
        /// = 3. A size larger than the client area yields negative coordinates for center and right
        /// or bottom alignment.
        /// </summary>
        private Rectangle GetAlignedRect(ContentAlignment align, Size size)
        {
            //i hate maths :-) get the rectangle within the margin
            //specified by the alignment

            Rectangle result = new Rectangle();
            result.Width = size.Width;
            result.Height = size.Height;

            // Horizontal position depends only on the Left, Center or Right part of the alignment;
            // the next switch handles Top, Middle or Bottom.
            switch (align) 
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    result.X = 0;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    result.X = ClientRectangle.Width / 2 - size.Width / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    result.X = ClientRectangle.Width - size.Width;
                    break;
            }

            switch (align) 
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    result.Y = 0;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    result.Y = ClientRectangle.Height / 2 - size.Height / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    result.Y = ClientRectangle.Height - size.Height;
                    break;
            }

            return(result);
        }

        /// <summary>
        /// Because STANDARD_DEFLATE is negative, subtracting it moves left- and top-aligned images
        /// 3 pixels right or down, and adding it moves right- and bottom-aligned images 3 pixels
        /// left or up; centered axes are left unchanged.
        /// </summary>
        private void ImgRectAdj(ref Rectangle rect)
        {
            switch (ImageAlign) 
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft: 
                    rect.X = rect.X - STANDARD_DEFLATE;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    rect.X = rect.X + STANDARD_DEFLATE;
                    break;
            }

            switch (ImageAlign) 
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    rect.Y = rect.Y - STANDARD_DEFLATE;
                    break;

                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    rect.Y = rect.Y + STANDARD_DEFLATE;
                    break;
            }
        }

        /// <summary>
        /// The focus rectangle is drawn only while focused, 3 pixels inside the client edge, using
        /// the DevExpress XPaint helper.
        /// </summary>
        private void DrawFocus(Graphics g)
        {
            if (!Focused) 
            {
                return;
            }

            Rectangle focusRect = ClientRectangle;
            focusRect.Inflate(FOCUS_DEFLATE, FOCUS_DEFLATE);
            using (XPaint xp = new XPaint()){
            xp.DrawFocusRectangle(g, focusRect,
                ForeColor, SystemColors.InactiveCaption);
            }
        }

        private void DrawTrack([NotNull] Graphics g)
        {
            // The tracking outline marks a focused button at rest and is skipped while it is
            // pressed or hovered, when the painted state already stands out.
            if (!Focused || _mouseDown || _hovering) 
            {
                return;
            }
            
            Rectangle trackRect = ClientRectangle;
            trackRect.Inflate(TRACK_DEFLATE, TRACK_DEFLATE);
            // DrawLine includes both endpoints, so width and height are reduced by one to keep the
            // right and bottom lines inside the inset; e.g. 75x23 becomes (2,2) with width 70 and
            // height 18.
            trackRect.Width--;
            trackRect.Height--;


            using (Pen trackPen = new Pen(SystemColors.InactiveCaption, 1))
            {
                // Each of the four lines stops 1 pixel short of both ends, leaving the corners
                // open; the first runs at x = 2 from y = 3 to y = 19 for the 75x23 example.
                g.DrawLine(trackPen, trackRect.X, trackRect.Y + 1,
                    trackRect.X, trackRect.Y + trackRect.Height - 1);
                g.DrawLine(trackPen, trackRect.X + trackRect.Width, trackRect.Y + 1,
                    trackRect.X + trackRect.Width, trackRect.Y + trackRect.Height - 1);

                g.DrawLine(trackPen, trackRect.X + 1, trackRect.Y + trackRect.Height,
                    trackRect.X + trackRect.Width - 1, trackRect.Y + trackRect.Height);
                g.DrawLine(trackPen, trackRect.X + 1, trackRect.Y,
                    trackRect.X + trackRect.Width - 1, trackRect.Y);
            }

        }

    }

}
