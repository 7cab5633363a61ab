/*
 * Draws an image token in the report editor and builds its property-grid entries. Draw decodes the
 * token's image bytes into a bitmap scaled by the editor zoom ratio and keeps it in _image. It
 * rebuilds that bitmap only when the section size, the size mode or the byte array reference has
 * changed since the last build. It then draws the base frame with a transparent background,
 * followed by either corner brackets when there is no image or the bitmap placed according to the
 * size mode. The cached bitmap is released only through Dispose, because the finalizer path leaves
 * it alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Core.Rpt.Data;
using System.IO;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.Reporting
{
    /// <summary>GUI representation of graphic token</summary>
    internal class GUIGraphic : GUIToken, IDisposable
    {
        /// <summary>
        /// Zoom-scaled copy of the decoded image, owned by this object; null when the token has no
        /// image bytes, which switches Draw to the corner-bracket placeholder.
        /// </summary>
        private Bitmap _image;
        /// <summary>
        /// Pen color for the four corner marks drawn when there is no image.
        /// </summary>
        private Color _bracketColor = Color.Black;
        /// <summary>
        /// Section size at the last bitmap rebuild; it starts at 0x0, so the first Draw of a sized
        /// section rebuilds.
        /// </summary>
        private SizeF _prevSize = new Size(0, 0);
        /// <summary>
        /// Size mode and byte array seen at the last rebuild. The bytes are compared by reference,
        /// so assigning a new array with identical content still forces a rebuild.
        /// </summary>
        private EnumSizeMode _prevSizeMode = EnumSizeMode.StretchImage;
        private byte[] _prevImageBytes = null;

        public GUIGraphic(IXm8State xm8State, float x, float y, float width, float height)
            : base(xm8State, x, y, width, height)
        {
        }

        /// <summary> destructor </summary>
        ~GUIGraphic()
        {
            // The finalizer path passes false, so only the byte reference is dropped and the
            // bitmap is not touched.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // The bitmap has already been released here, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose disposes and nulls the bitmap; Draw treats a null _image as
            // having no image.
            if (disposing)
                // don't forget to kill managed resources
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }

            // Clearing the stored byte reference makes the next Draw with image bytes see a change
            // and rebuild the bitmap.
            _prevImageBytes = null;
        }


        /// <summary>
        /// Constructor without geometry; position and size come from the base class.
        /// </summary>
        public GUIGraphic(IXm8State xm8State)
            : base(xm8State)
        {
        }

        /// <summary></summary>
        internal override void Draw(Graphics g)
        {
            // When InBoundries is false nothing is drawn, and the cache is not refreshed either.
            if (InBoundries())
            {
                GraphicToken gToken = (GraphicToken)MyToken;
                SizeF curSize = new SizeF(Width, Height);
                // Cache check: a rebuild happens when the section size, the size mode or the
                // ImageBytes reference differs from what the last rebuild stored.
                if (_prevSize != curSize || _prevSizeMode != SizeMode || _prevImageBytes != gToken.ImageBytes)
                {
                    // The old bitmap is disposed before it is replaced, so its GDI+ memory is
                    // released at once.
                    if (_image != null)
                    {
                        _image.Dispose();
                        _image = null;
                    }

                    if (gToken.ImageBytes != null)
                    {
                        // Read-only stream over the token bytes. The decoded image is used only
                        // inside the using block, where it is copied into a new bitmap.
                        MemoryStream stream = new MemoryStream(gToken.ImageBytes, false);
                        using (Image temp = Image.FromStream(stream, true))
                        {
                            //need to resize image based on zoom ratio
                            int w = (int)SysMath.Round(temp.Width * FrmReportEditor.ZoomRatio, 0);
                            // Bitmap size is the decoded size times the zoom ratio, rounded. For
                            // example, a 120x80 image at zoom 1.5 gives a 180x120 bitmap. Section
                            // size plays no part here; the size-mode cases below handle fitting.
                            int h = (int)SysMath.Round(temp.Height * FrmReportEditor.ZoomRatio, 0);

                            _image = new Bitmap(w, h);

                            using (Graphics imgGraphics = Graphics.FromImage(_image))
                            {
                                // Drawing the decoded image into the full destination rectangle
                                // performs the scaling.
                                imgGraphics.DrawImage(temp, new Rectangle(0, 0, w, h));
                            }
                        }
                        stream.Close();
                    }
                    else
                    {
                        _image = null;
                    }

                    // The cache keys are stored even when ImageBytes is null, so a token without
                    // image bytes does not rebuild on every Draw.
                    _prevImageBytes = gToken.ImageBytes;
                    _prevSize = curSize;
                    _prevSizeMode = SizeMode;
                }

                {
                    // The base frame is drawn while the background color is temporarily
                    // transparent, and the property is then restored. This matches GetProperties
                    // hiding the background-color entry.
                    Color temp = BackGroundColor;
                    BackGroundColor = Color.Transparent;
                    base.Draw(g);
                    BackGroundColor = temp;

                    // The diagonal cross is skipped in AutoSize mode and when there is no bitmap.
                    if (SizeMode != EnumSizeMode.AutoSize && _image != null)
                    {
                        try
                        {
                            // When the section exactly matches the bitmap's pixel size, an X is
                            // drawn corner to corner in the border color. Any exception from this
                            // drawing is swallowed by the empty catch.
                            if (Width == _image.Width && Height == _image.Height)
                            {
                                using (SolidBrush brush = new SolidBrush(base.BorderColor))
                                using (Pen pen = new Pen(brush))
                                {
                                    g.DrawLine(pen, new PointF(X, Y), new PointF(X + Width, Y + Height));
                                    g.DrawLine(pen, new PointF(X, Y + Height), new PointF(X + Width, Y));
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Placeholder for a missing image: four L-shaped corner marks, each arm 4 pixels
                // long, inset 3 pixels from the section's corners.
                if (_image == null)
                {
                    SolidBrush brush = new SolidBrush(_bracketColor);
                    Pen pen = new Pen(brush, 1f);

                    g.DrawLine(pen, X + 3f, Y + 3f, X + 7f, Y + 3f);
                    g.DrawLine(pen, X + 3f, Y + 3f, X + 3f, Y + 7f);

                    g.DrawLine(pen, X + 3f, Y + Height - 3f, X + 7f, Y + Height - 3f);
                    g.DrawLine(pen, X + 3f, Y + Height - 3f, X + 3f, Y + Height - 7f);

                    g.DrawLine(pen, X + Width - 3f, Y + 3f, X + Width - 7f, Y + 3f);
                    g.DrawLine(pen, X + Width - 3f, Y + 3f, X + Width - 3f, Y + 7f);

                    g.DrawLine(pen, X + Width - 3f, Y + Height - 3f, X + Width - 7f, Y + Height - 3f);
                    g.DrawLine(pen, X + Width - 3f, Y + Height - 3f, X + Width - 3f, Y + Height - 7f);
                }
                else
                {
                    //to line up with translated bracket
                    float x = X + Width / 2.0f;
                    // x and y are the section's center and tX and tY are half the bitmap's size;
                    // together they center the image on the section.
                    float y = Y + Height / 2.0f;
                    float tX = _image.Width / 2.0f;
                    float tY = _image.Height / 2.0f;

                    switch (SizeMode)
                    {
                        // Size modes without a case below draw nothing further.
                        default:
                            return;
                        case EnumSizeMode.StretchImage:
                            {
                                //adjust running size
                                //adjust box
                                RectangleF br = _previousRectangle;
                                // Comparing aspect ratios decides which side limits the fit. When
                                // the section is relatively wider than the image, the height is
                                // fitted with a 2-pixel margin; otherwise the width is. For
                                // example, a 200x100 section with a 100x100 bitmap gives ratios 2
                                // and 1, so the box is 98x98 and centered on the section.
                                double imageRatio = ((double)_image.Width / (double)_image.Height);
                                double sectionRatio = Width / Height;
                                // The sign of CompareDoubles picks the branch; equal ratios return
                                // without drawing the image.
                                double ratioComp = SysMath.CompareDoubles(sectionRatio, imageRatio);

                                if (ratioComp > 0)
                                {
                                    //wider than sectionRatio
                                    br.Height = Height - 2;
                                    br.Width = Convert.ToSingle(br.Height * imageRatio);
                                    br.X = x - br.Width / 2.0f;
                                    br.Y = y - br.Height / 2.0f; //will be moved later;
                                }
                                else if (ratioComp < 0)
                                {
                                    //taller than sectionRatio
                                    br.Width = Width - 2;
                                    br.Height = Convert.ToSingle(br.Width / imageRatio);
                                    br.Y = y - br.Height / 2.0f;
                                    br.X = x - br.Width / 2.0f;
                                }
                                else //same ration initially which will never happen because it means images is already running
                                    return;

                                // Top alignment keeps the fitted width and X but moves the box to
                                // the section's top edge; any other alignment leaves it centered.
                                if (gToken.ImageAlign == EnumImageAlign.Top)
                                {
                                    br.Y = Y;
                                }

                                g.DrawImage(_image, br);
                                break;
                            }
                        case EnumSizeMode.Normal:
                            {
                                // An image smaller than the section in both dimensions is drawn at
                                // its own size, centered.
                                if (_image.Width < Width && _image.Height < Height)
                                {
                                    RectangleF r = new RectangleF(Convert.ToSingle(x - tX), Convert.ToSingle(y - tY), _image.Width, _image.Height);
                                    g.DrawImage(_image, r);
                                    return;
                                }

                                //_image is larger than section's boundaries
                                RectangleF destRect = new RectangleF(X, Y, Width, Height);
                                // Otherwise the section shows a centered crop: the source origin
                                // is the bitmap center minus half the section size. For example, a
                                // 300-pixel-wide bitmap in a 100-wide section gives source X 150 -
                                // 50 = 100, so bitmap columns 100 to 200 appear.
                                RectangleF srcRect = new RectangleF(tX - (x - X), tY - (y - Y), Width, Height);

                                g.DrawImage(_image, destRect, srcRect, GraphicsUnit.Pixel);
                                break;
                            }
                        case EnumSizeMode.CenterImage:
                            {
                                //image will be centered
                                if (_image.Width < Width && _image.Height < Height)
                                {
                                    RectangleF r = new RectangleF(Convert.ToSingle(x - tX), Convert.ToSingle(y - tY), _image.Width, _image.Height);
                                    g.DrawImage(_image, r);
                                    return;
                                }

                                RectangleF destRect = new RectangleF(X, Y, Width, Height);
                                // A larger image is cropped from the bitmap's top-left corner,
                                // with no scaling.
                                RectangleF srcRect = new RectangleF(0, 0, Width, Height);

                                g.DrawImage(_image, destRect, srcRect, GraphicsUnit.Pixel);
                                break;
                            }
                        case EnumSizeMode.AutoSize:
                            {
                                //like a textbox

                                if (_image.Width != Width)
                                {
                                    Width = _image.Width;
                                    Height = _image.Height;
                                    Clear(g);
                                    base.Draw(g);
                                }
                                g.DrawImage(_image, _previousRectangle);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary></summary>
        internal EnumSizeMode SizeMode
        {
            get
            {
                // Read from the token on every access, so a changed size mode shows on the next
                // Draw and also invalidates the cached bitmap.
                return ((GraphicToken)MyToken).SizeMode;
            }
        }

        /// <summary></summary>
        internal override List<PropertyInfo> GetProperties()
        {
            // Starts from the base list, removes the background-color entry and appends the
            // image-specific entries.
            List<PropertyInfo> infoList = base.GetProperties();

            //Remove Background color property since we dont support it
            PropertyInfo backgroundProp = infoList.Find(infoItem => infoItem != null && infoItem.PropertyToolTipID == PropertyToolTip.BackgroundColor);
            // Find returns null when no such entry exists, and then nothing is removed.
            if (backgroundProp != null)
                infoList.Remove(backgroundProp);

            GraphicToken gToken = (GraphicToken)MyToken;
            PropertyInfo info;

            info = new PropertyInfo(_xm8State, OprType.OprSizeMode, PropertyToolTip.SizeMode, gToken.SizeMode.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
            infoList.Add(info);
            
            info = new PropertyInfo(_xm8State, OprType.OprImageAlign, PropertyToolTip.ImageAlign, gToken.ImageAlign.ToString(), RS.REP_UI_PROP_MISC, CellEditorType.ComboBox);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprColor, PropertyToolTip.BorderColor, gToken.BorderColor.ToString(), RS.REP_UI_PROP_BORDER, CellEditorType.ColorEdit);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBorderStyle, PropertyToolTip.BorderStyle, gToken.BorderStyle.ToString(), RS.REP_UI_PROP_BORDER, CellEditorType.ComboBox);
            infoList.Add(info);

            info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.DrawBorder, gToken.DrawBorder.ToString(), RS.REP_UI_PROP_BORDER, CellEditorType.ComboBox);
            infoList.Add(info);

            // The treat-as-data and image-picker entries are offered only for user-created tokens.
            if (gToken.UserCreated)
            {
                info = new PropertyInfo(_xm8State, OprType.OprBool, PropertyToolTip.TreatAsData, gToken.TreatAsData.ToString(), RS.REP_UI_PROP_LAYOUT, CellEditorType.ComboBox);
                infoList.Add(info);

                // The image entry shows the decoded Image's ToString text, or an empty string when
                // there are no bytes. The bytes are decoded just to produce this text.
                string imageString = "";
                if (gToken.ImageBytes != null)
                {
                    MemoryStream stream = new MemoryStream(gToken.ImageBytes, false);
                    using (Image temp = Image.FromStream(stream, true))
                    {
                        imageString = temp.ToString();
                    }
                    stream.Close();
                }

                info = new PropertyInfo(_xm8State, OprType.OprDialogOpen, PropertyToolTip.Image, imageString, RS.REP_UI_PROP_LAYOUT, CellEditorType.ButtonEdit);
                infoList.Add(info);
            }

            return infoList;
        }
    }
}
