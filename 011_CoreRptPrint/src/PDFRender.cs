/*
 * Renders a list of reports into one PDF with iTextSharp. Render prepares each report and
 * estimates a page count for progress reporting. It then has a Paginator lay out one page at a
 * time, and each page's tokens are drawn by a DrawToken overload chosen by token type, writing to
 * the writer's direct content. The document and writer are created lazily through RsfDocument and
 * write to a temporary file. Save adds bookmarks built from TopSection, closes the document,
 * copies the file to FileName and deletes it. Dispose deletes every image file queued in
 * _imagesToRemove. Sketch drawing is handed to the SketchImage1 and SketchImage2 subscribers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using Core.Data;
using Core.Data.Res;
using Core.Rpt.Data;
using Core.Sys;
using Core.Interface.ITables;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;
using Rectangle = iTextSharp.text.Rectangle;
using Section = Core.Rpt.Data.Section;
using PageSize = Core.Rpt.Data.PageSize;
using iText = iTextSharp.text;

namespace Core.Rpt.Print
{
    /// <summary>
    /// Holds a 1x1 bitmap and its Graphics for the whole render, used by ChopText to measure text
    /// in pixels, so instances must be disposed to release them and the queued temporary images.
    /// </summary>
    public class PDFRender : IRenderer, IDisposable
    {
        #region Events
        /// <summary>
        /// ProgressInit fires once in Render, and only when the estimated page count is above zero;
        /// ProgressStep fires only when the paginator yields no page; ProgressClose fires from
        /// Dispose.
        /// </summary>
        public event PrintProgressInit ProgressInit;
        public event PrintProgressHandler ProgressStep;
        public event PrintProgressHandler ProgressClose;

        /// <summary>
        /// SketchImage1 handles sketch tokens whose SecondEstimate is false and SketchImage2 those
        /// where it is true; with neither subscribed, sketch tokens produce no output.
        /// </summary>
        public event SketchImageHandler SketchImage1;
        public event SketchImageHandler SketchImage2;
        #endregion

        #region Constructors
        /// <summary>
        /// pageWidth and pageHeight are in inches (RsfDocument multiplies them by 72 for points);
        /// the topSection list is kept by reference, and Render clears and refills it.
        /// </summary>
        public PDFRender(ICoreState coreState, float pageWidth, float pageHeight, List<TopSectionInfo> topSection)
        {
            _coreState = coreState;
            _paperSize = new SizeF(pageWidth, pageHeight);

            // The bitmap gets RESOLUTION dpi from PrepareGraphics, so widths measured through _g
            // are pixels at that resolution.
            _b = CreateDefaultBitmap(1, 1);
            _g = PrepareGraphics(_b);

            TopSection = topSection;

            _changedImgs = new List<String>();
        }

        /// <summary>
        /// Dispose(false) does nothing here, because all cleanup sits in the disposing branch;
        /// without an explicit Dispose the queued images are never deleted.
        /// </summary>
        ~PDFRender()
        {
            Dispose(false);
        }
        #endregion
        #region Dispose
        public void Dispose()
        {
            // The _disposed guard makes ProgressClose, the Graphics and bitmap disposal, and the
            // file deletions run at most once even when Dispose is called repeatedly.
            if( !_disposed )
            {
                Dispose( true );
            }

            _disposed = true;
            GC.SuppressFinalize( this );
        }

        protected virtual void Dispose(bool disposing)
        {
            if( disposing )
            {
                if( ProgressClose != null )
                {
                    ProgressClose("");
                }

                _g.Dispose();
                _b.Dispose();
                SketchImage1 = null;
                SketchImage2 = null;

                // The list can hold temporary JPEGs and the source image files that graphic tokens
                // loaded from disk, so those inputs are deleted too; null entries are skipped.
                foreach( String f in _imagesToRemove )
                {
                    if( f != null )
                    {
                        SysFile.SafeDeleteFile(f);
                    }
                }
            }
        }
        #endregion
        #region Drawing Methods
        /// <summary>
        /// The orientation change is tracked in _isRotated so the page size is rotated only when
        /// the page's orientation differs from the current one; SetPageSize applies from the
        /// following NewPage.
        /// </summary>
        private void StartPage([NotNull] Page p)
        {
            Document doc = RsfDocument;
            if( p.IsLandscape && !_isRotated )
            {
                doc.SetPageSize( doc.PageSize.Rotate() );
                _isRotated = true;
            }
            else if( !p.IsLandscape && _isRotated )
            {
                doc.SetPageSize( doc.PageSize.Rotate() );
                _isRotated = false;
            }

            doc.NewPage();
            // The named destination is NumPagesRendered as text, which RenderPage(Page) has
            // already incremented, so the first rendered page is "1"; CreateBookmarks points
            // outline entries at these names.
            doc.Add(new Chunk(" ").SetLocalDestination(NumPagesRendered.ToString()));

            if( p.Watermark != null )
            {
                // The watermark is drawn before any of the page's tokens, so later content paints
                // over it.
                DrawToken(p.Watermark);
            }
        }

        /// <summary>
        /// Draws a token's background fill and border. Coordinates arrive in inches and are
        /// converted to points. The rectangle is anchored at its lower-left corner, so the y passed
        /// is the flipped value of top plus height. Example: top 1in and height 0.5in on a 792pt
        /// page give 108pt, flipped to 684pt.
        /// </summary>
        private void DrawBox([NotNull] TokenPO t)
        {
            if (t == null)
            {
                return;
            }

            GraphicTokenPO gTPO = t as GraphicTokenPO;

            if (gTPO != null)
            {
                // For AutoSize the token takes the image's own pixel size in inches, so the box
                // border drawn below matches the picture rather than the designed size.
                if (gTPO.SizeMode == EnumSizeMode.AutoSize)
                {
                    // ImageBytes takes precedence over the file path in CurrentValue; a file that
                    // fails to load leaves the designed size unchanged.
                    if (gTPO.ImageBytes != null)
                    {
                        using (MemoryStream ms = new MemoryStream(gTPO.ImageBytes, false))
                        {
                            using (Image img = Image.FromStream(ms))
                            {
                                gTPO.Width = Converter.PixelsToInch(img.Width);
                                gTPO.Height = Converter.PixelsToInch(img.Height);
                            }
                        }
                    }
                    else if (!String.IsNullOrEmpty(gTPO.CurrentValue))
                    {
                        try
                        {
                            using (Image img = Image.FromFile(gTPO.CurrentValue, false))
                            {
                                gTPO.Width = Converter.PixelsToInch(img.Width);
                                gTPO.Height = Converter.PixelsToInch(img.Height);
                            }
                        }
                        catch 
                        {
                            // do nothing
                        }
                    }
                }
            }

            Color c = GetColorFromTable(t.BgColorIdx);
            // Transparency is detected by colour name, so only a colour literally named
            // "Transparent" skips the fill.
            bool noFill = (c.Name == "Transparent");
            if (!t.DrawBorder)
            {
                if (noFill)
                {
                    // token doesn't want a border and is set for a transparent background so return.
                    return;
                }
            }

            // Left and top are measured down from the page's top-left corner in report
            // coordinates; GetPDFTop flips them later.
            float left = Converter.InchesToPoints(t.Left);
            float top = Converter.InchesToPoints(t.Top);
            float width = Converter.InchesToPoints(t.Width);
            float height = Converter.InchesToPoints(t.Height);

            PdfContentByte content = _writer.DirectContent;

            // Line width, stroke colour, cap and dash are set on the shared DirectContent and stay
            // in effect for later drawing that does not reset them.
            if (t.DrawBorder)
            {
                content.SetLineWidth(Converter.InchesToPoints(t.BorderWidth));
                content.SetColorStroke(GetPDFColor((int)t.BorderColorIdx));

                switch (t.BorderStyle)
                {
                    case System.Drawing.Drawing2D.DashStyle.Solid:
                        break;
                    // Dot uses a 0.1pt dash, a 4pt gap and a 0.1pt phase with round caps, so each
                    // short dash renders as a dot; DashDot and DashDotDot use array patterns whose
                    // 0 entries become round dots; any other style gets 3pt on, 3pt off.
                    case System.Drawing.Drawing2D.DashStyle.Dot:
                        content.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                        content.SetLineDash(0.1f, 4f, 0.1f);
                        break;
                    case System.Drawing.Drawing2D.DashStyle.DashDot:
                        content.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                        content.SetLineDash(new float[] { 3f, 3f, 0f, 3f }, 0);
                        break;
                    case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                        content.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                        content.SetLineDash(new float[] { 3f, 3f, 0f, 3f, 0f}, 0);
                        break;
                    default:
                        content.SetLineDash(3f, 3f);
                        break;
                }
            }
            else
            {
                // Without a border the stroke is zero width and given the RGB of
                // Color.Transparent, because GetPDFColor drops the alpha channel.
                content.SetLineWidth(0f);
                content.SetColorStroke(GetPDFColor(Color.Transparent));
            }

            // Only tokens that are neither graphic nor sketch get a filled rectangle; the other
            // two are only stroked here, and graphic images are painted by their own DrawToken.
            if (!noFill &&
                !(t is GraphicTokenPO) && //We need to use drawImage instead of fillstroke because there is a weirdness in prression matrices that occurs when a ColumText
                //object is used to paint the text.  The result is that the matrices are left in an adptive rotation state, which offsets the actual calculated 
                //values on subsequent draws.
                !(t is SketchTokenPO))
            {
                content.SetColorFill(GetPDFColor(c));
                content.Rectangle(left, GetPDFTop(top + height), width, height);
                content.ClosePathFillStroke();
            }
            else
            {
                content.Rectangle(left, GetPDFTop(top + height), width, height);
                content.ClosePathStroke();
            }
        }

        /// <summary>
        /// Draws one text token, either as text or as a Code 39 barcode. A formatted token on the
        /// same Top as the previous formatted token is moved to start where that text ended.
        /// Example: previous Left 1.0in with measured Width 0.75in puts this token at Left 1.75in.
        /// _prevText is then updated with this token and its measured width.
        /// </summary>
        private void DrawToken(TextTokenPO t)
        {
            if (t == null)
            {
                return;
            }

            if (_prevText != null && _prevText.Formatted && t.Formatted &&
                SysMath.CompareDoubles(t.Top, _prevText.Top) == 0)
            {
                t.Left = _prevText.Left + _prevText.Width;
            }

            // Barcodes return before _prevText is updated, so a barcode does not become the anchor
            // for a following formatted text.
            if (t.PrintBarcode)
            {
                PrintAsBarcode(t);
                return;
            }

            // pixWidth is used only by ChopText, which compares it against GDI+ measurements taken
            // on the RESOLUTION-dpi surface; the point values feed iText.
            float pixWidth = Converter.InchToPixels(t.Width);
            float pointLeft = Converter.InchesToPoints(t.Left);
            float pointTop = Converter.InchesToPoints(t.Top);
            float pointWidth = Converter.InchesToPoints(t.Width);

            Font f;
            GetFont(t, out f);

            // previous text's width must be updated after it's been type-set
            t.Copy(_prevText);

            // Chop wrapping and rotated text both go through truncation, which trims
            // characters until the text fits the token's pixel width.
            if (t.WrappingStyle == WrapStyle.Chop || t.RotationAngle != 0)
            {
                ChopText(t, pixWidth, pointLeft, pointTop, pointWidth, f);
                return;
            }
            
            AddText(t, pointLeft, pointTop, pointWidth, f, GetPDFAlignment(t.Alignment));
            //The cheat for some purposes is to look at the previous fields width.  This way a number followed by a text
            //will appear to be next to each other.
            float cpw = PrintHelper.GetPDFStringWidth(t.CurrentValue, FontCache.GetITextFont(f, Color.Black));

            // The width stored is the typeset string's width in points converted back to inches,
            // not the token's designed width, which is what lets a following formatted token sit
            // immediately after the text.
            if (_prevText != null)
            {
                _prevText.Width = Converter.PointsToInches(cpw);
            }
        }

        /// <summary>
        /// Removes one trailing character at a time until the GDI+ width of CurrentValue fits
        /// pxWidth. The truncation is written back to the token, so later readers of CurrentValue
        /// see the shortened text. The iText width of what remains is then stored on _prevText.
        /// </summary>
        private void ChopText([NotNull] TextTokenPO t, float pxWidth, float ptLeft, float ptTop, float ptWidth, Font f)
        {
            Font font = f;
            // The measurement uses the font passed in; iText typesetting may give a slightly
            // different width than this GDI+ measure.
            float theWidth = GraphicsHelp.MeasureDisplayStringWidth(_g, t.CurrentValue, font);
            while( theWidth > pxWidth )
            {
                t.CurrentValue = t.CurrentValue.Remove(t.CurrentValue.Length - 1, 1);
                theWidth = GraphicsHelp.MeasureDisplayStringWidth(_g, t.CurrentValue, font);
            }

            AddText(t, ptLeft, ptTop, ptWidth, f, GetPDFAlignment(t.Alignment), t.RotationAngle);
            float cpw = PrintHelper.GetPDFStringWidth(t.CurrentValue, FontCache.GetITextFont(f, Color.Black));
            _prevText.Width = Converter.PointsToInches(cpw);
            return;
        }

        private void AddText([NotNull] TextTokenPO t, float ptLeft, float ptTop, float ptWidth, Font f, int alignment)
        {
            AddText(t, ptLeft, ptTop, ptWidth, f, alignment, 0);
        }

        /// <summary>
        /// Draws the token text with iText, either in a one-line column or rotated about a point.
        /// ptTop arrives in report points and is flipped here. The baseline is placed one line
        /// height below the token top, the line height being the height of "|" in the black font.
        /// Example: top 72pt on a 792pt page with a 10pt line height gives a baseline at y 710.
        /// </summary>
        private void AddText([NotNull] TextTokenPO t, float ptLeft, float ptTop, float ptWidth, Font f, int alignment, int rotateAngle)
        {
            ptTop = GetPDFTop(ptTop);
            PdfContentByte content = _writer.DirectContent;

            iText.Font font = FontCache.GetITextFont(f, GetColorFromTable(t.FontColorIdx));
            iText.Font blkFont = FontCache.GetITextFont(f, Color.Black);
            float textWidth = PrintHelper.GetPDFStringWidth(t.CurrentValue, blkFont);
            // Widening the column to the rounded-up text width keeps ColumnText from wrapping the
            // text. Example: 100.3pt of text in a 90pt token widens the column to 101pt.
            if( ptWidth < textWidth )
            {
                ptWidth = (float)Math.Ceiling(textWidth);
            }

            // Measuring "|" gives a line height that does not depend on the token's own
            // characters.
            SizeF sf = PrintHelper.GetPDFStringSize("|", blkFont);
            float height = sf.Height;

            if( rotateAngle == 0 )
            {
                ColumnText ct = new ColumnText(content);
                ct.SetSimpleColumn(new Paragraph(t.CurrentValue, font), ptLeft, ptTop - height, ptLeft + ptWidth, ptTop - height, 0f, alignment);
                ct.Go();
            }
            else
            {
                // ShowTextAligned anchors the phrase at (ptLeft, baseline) and rotates it by
                // rotateAngle degrees, with alignment applied relative to that point rather than
                // to the token width.
                ColumnText.ShowTextAligned(content, alignment, new Phrase(t.CurrentValue, font), ptLeft, ptTop - height, rotateAngle);
            }
        }

        private static int GetPDFAlignment(TextAlign align)
        {
            // Only Center and Right are mapped; every other alignment, justified included, falls
            // back to left.
            switch (align)
            {
                case TextAlign.Center:
                    return Element.ALIGN_CENTER;
                case TextAlign.Right:
                    return Element.ALIGN_RIGHT;
                default:
                    return Element.ALIGN_LEFT;
            }
        }

        private static iText.BaseColor GetPDFColor(Color c)
        {
            // iText receives only the RGB components, so any alpha in the System.Drawing colour is
            // lost.
            iText.BaseColor clr = new iText.BaseColor(c.R, c.G, c.B);
            return clr;
        }

        private Color GetColorFromTable(int colorIdx)
        {
            // Reads the current paginator's colour table, so _pt must already be set, which Render
            // does before any page is drawn.
            return _pt.Pages.ColorTable[colorIdx];
        }

        private iText.BaseColor GetPDFColor(int colorIdx)
        {
            return GetPDFColor(GetColorFromTable(colorIdx));
        }

        /// <summary>
        /// PDF's origin is the bottom-left corner, so a distance from the top becomes page height
        /// minus that distance. The current page size is used, so rotation matters: 72pt maps to
        /// 720 on a 792pt-high page and to 540 on a 612pt-high one.
        /// </summary>
        private float GetPDFTop(float topInPoints)
        {
            // PDF's measure top -> bottom and left -> right, thus page margins must be manually adjusted.
            return RsfDocument.PageSize.Height - (topInPoints);
        }

        private void GetFont([NotNull] TextTokenPO t, out Font f)
        {
            // Fonts come from the current paginator's font table by index, matching how
            // GetColorFromTable reads colours.
            f = _pt.Pages.GetFont(t.FontIdx);
        }

        /// <summary>
        /// A value of "1" draws the mark, an empty value draws nothing, and any other value draws
        /// the mark only when the token is UserCreated. The mark is stroked 0.4pt wide in the check
        /// colour, with the box's top already flipped to PDF coordinates.
        /// </summary>
        private void DrawToken([NotNull] CheckTokenPO t)
        {
            bool drawCheck;
            if (t.CurrentValue == "1")
            {
                drawCheck = true;
            }
            else if (t.CurrentValue.Length == 0)
            {
                return;
            }
            else
            {
                drawCheck = false;
            }

            if (drawCheck || t.UserCreated)
            {
                float left = Converter.InchesToPoints(t.Left);
                float top = GetPDFTop(Converter.InchesToPoints(t.Top));

                float width = Converter.InchesToPoints(t.Width);
                float height = Converter.InchesToPoints(t.Height);

                float halfHeight = height / 2f;
                float halfWidth = width / 2f;

                PdfContentByte content = _writer.DirectContent;
                content.SetColorStroke(GetPDFColor(t.CheckColorIdx));
                content.SetLineWidth(.4f);

                if (t.MarkType == CheckType.X)
                {
                    // X draws an X from the two diagonals of the box. Checkmark draws from the left
                    // middle down to the bottom centre, then up to the top right.
                    content.MoveTo(left, top - height);
                    content.LineTo(left + width, top);
                    content.ClosePathStroke();
                    content.MoveTo(left, top);
                    content.LineTo(left + width, top - height);
                    content.ClosePathStroke();
                }
                else if (t.MarkType == CheckType.Checkmark)
                {
                    // Example: a 14.4pt box at left 72 with top 720 strokes from (72, 712.8) to
                    // (79.2, 705.6), then on to (86.4, 720).
                    content.MoveTo(left, top - halfHeight);
                    content.LineTo(left + halfWidth, top - height);
                    content.ClosePathStroke();
                    content.MoveTo(left + halfWidth, top - height);
                    content.LineTo(left + width, top);
                    content.ClosePathStroke();
                }
            }
        }

        /// <summary>
        /// Draws a line token centred in its box. A horizontal line runs across the width at the
        /// box's vertical middle. A vertical line runs down the full height at the box's horizontal
        /// middle. LineHeight, in inches, sets the stroke thickness.
        /// </summary>
        private void DrawToken([NotNull] LineTokenPO t)
        {
            float offset;
            float left = Converter.InchesToPoints(t.Left);
            float top = Converter.InchesToPoints(t.Top);
            float width = Converter.InchesToPoints(t.Width);
            float height = Converter.InchesToPoints(t.Height);

            PdfContentByte content = _writer.DirectContent;

            content.SetColorStroke(GetPDFColor((int)t.LineColorIdx));
            // The fill colour is set as well because the path is closed with ClosePathFillStroke.
            content.SetColorFill(GetPDFColor((int)t.LineColorIdx));
            content.SetLineWidth(Converter.InchesToPoints(t.LineHeight));
            if (t.Direction == LineDirection.Horizontal)
            {
                // Example: top 2in (144pt) with height 0.1in (7.2pt) gives an offset of 3.6pt, so
                // the line sits at 147.6pt from the top, which is y 644.4 on a 792pt page.
                offset = height / 2;
                top = GetPDFTop(top + offset);
                
                content.MoveTo(left, top);
                content.LineTo(left + width, top);
            }
            else
            {
                // Vertical lines flip the top edge and draw downward by the full height, moving
                // left to the centre of the box's width.
                offset = width / 2;
                top = GetPDFTop(top);
                left += offset;
                content.MoveTo(left, top);
                content.LineTo(left, top - height);
            }

            content.ClosePathFillStroke();
        }

        /// <summary>
        /// Draws an image token. The image comes from ImageBytes or from the file named in
        /// CurrentValue, with the demo text stamped on it when that feature is available. It is
        /// written out as a 24-bit JPEG and placed according to SizeMode. Failures while loading
        /// from a file end the method without output; exceptions after that propagate, and the
        /// image is disposed either way.
        /// </summary>
        private void DrawToken([NotNull] GraphicTokenPO t)
        {
            Image tImage = null;
            try
            {
                bool doCompress = false;
                string picFile;
                if (t.ImageBytes == null)
                {
                    if (String.IsNullOrEmpty(t.CurrentValue))
                    {
                        return;
                    }

                    try
                    {
                        tImage = Image.FromFile(t.CurrentValue, false);
                        doCompress = ImageLoader.DoCompressOnImageFile(t.CurrentValue);
                        if (!_imagesToRemove.Contains(t.CurrentValue))
                        {
                            // original file coming in will now be removed when rendering is complete
                            _imagesToRemove.Add(t.CurrentValue);
                        }

                        // Graphics.FromImage throws for indexed-pixel images, which in this branch
                        // is caught and ends drawing of the token.
                        if (_coreState.IsAvailable(AvailableEnum.ReportDemoWatermark))
                        {
                            Graphics g = Graphics.FromImage(tImage);
                            GraphicsHelp.DrawDemoText(g); 
                            g.Dispose();
                        }

                        picFile = EnsureJpeg(tImage, t);
                    }
                    catch
                    {
                        return;
                    }
                }
                else
                {
                    using (MemoryStream tImageMS = new MemoryStream(t.ImageBytes, false))
                    {
                        tImage = Image.FromStream(tImageMS);
                    }

                    if (_coreState.IsAvailable(AvailableEnum.ReportDemoWatermark))
                    {
                        Graphics g = Graphics.FromImage(tImage);
                        GraphicsHelp.DrawDemoText(g); 
                        g.Dispose();
                    }

                    picFile = EnsureJpeg(tImage, t);
                }

                // EnsureJpeg returns CurrentValue unchanged for images that are already 24-bit
                // JPEGs, which can be empty or point to a missing file for byte-sourced images;
                // the image is then saved to a fresh temporary file instead.
                if (String.IsNullOrEmpty(picFile) || !File.Exists(picFile))
                {
                    picFile = Paths.GetTempFilename();
                    if (String.IsNullOrEmpty(picFile))
                    {
                        return;
                    }

                    SaveJpeg(tImage, picFile);
                    _imagesToRemove.Add(picFile);
                }

                float x; // left boundary of the image rectangle
                float y; // top boundary of the image rectangle
                float w; // width of the image rectangle
                float h; // height of the image rectangle
                Encoder encoder;
                EncoderParameters encoderParameters;
                float hCenter;  // center of the image rectangle, vertically
                float vCenter;  // center of the image rectangle, horizontally
                float finalWidth;
                float finalHeight;

                // Returns the token's box in pixels inset by one pixel on each side, its centre,
                // and the image's own pixel size as the starting finalWidth and finalHeight.
                GetDrawGraphicTokenDataPoints(t, tImage, out x, out y, out w, out h, out encoder, out encoderParameters,
                    out hCenter, out vCenter, out finalWidth, out finalHeight);

                EncoderParameter myEncoderParameter = new EncoderParameter(encoder, 20L);
                try
                {
                    encoderParameters.Param[0] = myEncoderParameter;

                    // AutoSize, CenterImage and Normal crop or re-save the image through
                    // DrawImage; StretchImage and any other mode scale it to the box keeping its
                    // aspect ratio.
                    switch (t.SizeMode)
                    {
                        case EnumSizeMode.AutoSize:
                        case EnumSizeMode.CenterImage:
                        case EnumSizeMode.Normal:
                            DrawImage(tImage, t, picFile, w, h, out finalWidth, out finalHeight);
                            tImage.Dispose();
                            break;
                        default:
                            RectangleF rectVal = StretchImage(tImage, x, y, w, h, hCenter, vCenter);
                            // Top alignment keeps the scaled rectangle's top on the box's inset
                            // top edge rather than centring it vertically.
                            if (t.ImageAlign == EnumImageAlign.Top)
                            {
                                rectVal.Y = y;
                            }

                            // When compression applies, the image is redrawn onto a 24-bit bitmap
                            // of the stretched size over white or the token background, saved over
                            // picFile and recorded in _changedImgs before being added.
                            if (doCompress)
                            {
                                using (Bitmap destImage = CreateDefaultBitmap((int)Math.Floor(rectVal.Width), (int)Math.Floor(rectVal.Height)))
                                {
                                    destImage.SetResolution(tImage.HorizontalResolution, tImage.VerticalResolution);
                                    using (Graphics tEditGraphics = Graphics.FromImage(destImage))
                                    {
                                        // JPEG has no alpha channel, so a transparent background
                                        // is painted white instead.
                                        if (_pt.Pages.GetColor(t.BgColorIdx).Name == "Transparent")
                                        {
                                            tEditGraphics.Clear(Color.White);
                                        }
                                        else
                                        {
                                            tEditGraphics.Clear(_pt.Pages.GetColor(t.BgColorIdx));
                                        }

                                        tEditGraphics.DrawImage(tImage, 0, 0, rectVal.Width, rectVal.Height);
                                        tImage.Dispose();

                                        SaveJpeg(destImage, picFile);
                                        _changedImgs.Add(picFile);

                                        finalWidth = w;
                                        finalHeight = h;

                                        AddImage(picFile, Converter.PixelsToPoints(rectVal.Left), Converter.PixelsToPoints(rectVal.Top),
                                                Converter.PixelsToPoints(rectVal.Width), Converter.PixelsToPoints(rectVal.Height));
                                    }
                                }
                            }
                            else
                            {
                                AddImage(picFile, Converter.PixelsToPoints(rectVal.Left), Converter.PixelsToPoints(rectVal.Top),
                                        Converter.PixelsToPoints(rectVal.Width), Converter.PixelsToPoints(rectVal.Height));
                            }
                            break;
                    }
                }
                finally
                {
                    myEncoderParameter.Dispose();
                }

                // Every mode except StretchImage is placed here from finalWidth and
                // finalHeight. For the compressed stretch path these were set to the box size, so
                // the image is added a second time.
                if( t.SizeMode != EnumSizeMode.StretchImage )
                {
                    // The height is added to the top here and subtracted again in the AddImage
                    // call, so the image's top edge lands on the token top.
                    float left = t.Left;
                    float top = t.Top + Converter.PixelsToInch(finalHeight);

                    // CenterImage shifts by half the leftover space in each direction; example:
                    // box width 300px and image width 200px move the image 50px right.
                    if( t.SizeMode == EnumSizeMode.CenterImage )
                    {
                        float wDiff = (w - finalWidth) / 2f;
                        left += Converter.PixelsToInch(wDiff);
                        float hDiff = (h - finalHeight) / 2f;
                        top += Converter.PixelsToInch(hDiff);
                    }

                    float tHeight = Converter.PixelsToPoints(finalHeight);
                    AddImage(picFile, Converter.InchesToPoints(left), Converter.InchesToPoints(top) - tHeight,
                            Converter.PixelsToPoints(finalWidth), tHeight);
                }
            }
            finally
            {
                if (tImage != null)
                {
                    tImage.Dispose();
                }
            } 
        }

        private void DrawToken([NotNull] SketchTokenPO t)
        {
            // Empty sketch tokens, or pages without any sketch subscriber, produce nothing here
            // beyond the box DrawBox already stroked.
            if (t.IsTokenEmpty || (SketchImage1 == null && SketchImage2 == null))
            {
                return;
            }

            PdfContentByte content = _writer.DirectContent;
            PdfContentByte under = _writer.DirectContentUnder;

            double dWidth, dHeight;
            // An ItemID of -1 takes the size from the token in inches converted to points;
            // otherwise RecHeight and RecWidth are passed through as given.
            if (SysMath.CompareDoubles(t.ItemID, -1) == 0)
            {
                dHeight = Converter.InchesToPoints(t.Height);
                dWidth = Converter.InchesToPoints(t.Width);
            }
            else
            {
                dHeight = t.RecHeight;
                dWidth = t.RecWidth;
            }

            double dPtLeft, dPtTop;
            // A token covering almost the whole page is anchored at 0,0; image type 668 is
            // positioned from the page's top-left corner; every other type is positioned relative
            // to the page centre.
            if (IsTokenFullPage(t))
            {
                dPtLeft = 0;
                dPtTop = 0;
            }
            else if (t.ImageType == 668)
            {
                // The top is flipped with the page height in the current orientation (width when
                // not portrait) and then lowered by the token height, giving a bottom-left anchor
                // in points.
                dPtLeft = Converter.InchesToPoints(t.Left);
                dPtTop = Converter.InchesToPoints((IsPortrait ? PageSize.Height : PageSize.Width) - t.Top) - dHeight;
            }
            else
            {
                // Left and top here are distances from the page centre converted to points, plus
                // half the token size, so the handlers receive centre-relative coordinates.
                float pageHalfHeight = PageSize.Height / 2;
                float pageHalfWidth = PageSize.Width / 2;
                //Just to clarify, command token not only represents true command tokens, but normal sketch tokens as well since they repeats.
                float pageHalfCmd = IsPortrait ? pageHalfWidth : pageHalfHeight;
                float pageHalfPort = IsPortrait ? pageHalfHeight : pageHalfWidth;
                dPtLeft = Converter.InchesToPoints(t.Left - pageHalfCmd) + dWidth / 2;
                dPtTop = Converter.InchesToPoints(t.Top - pageHalfPort) + dHeight / 2;
            }

            // The handlers receive both the foreground and background content layers so they can
            // draw on either.
            if( !t.SecondEstimate )
            {
                if( SketchImage1 != null )
                {
                    SketchImage1(dHeight, dWidth, dPtLeft, dPtTop, t.DocIdx, t.ImageType, t.PageIdx, t.ItemID, t.StructID, t.SketchFlags, content, under);
                }
            }
            else if( SketchImage2 != null )
            {
                SketchImage2(dHeight, dWidth, dPtLeft, dPtTop, t.DocIdx, t.ImageType, t.PageIdx, t.ItemID, t.StructID, t.SketchFlags, content, under);
            }
        }

        /// <summary>
        /// Treats a sketch as full-page when both its dimensions reach the page size minus 1.5 in
        /// the current orientation.
        /// </summary>
        private bool IsTokenFullPage([NotNull] SketchTokenPO t)
        {
            const double margin = 1.5;
            double portheight = PageSize.Height - margin;
            double portwidth = PageSize.Width - margin;
            double height = IsPortrait ? portheight : portwidth;
            double width = IsPortrait ? portwidth : portheight;

            // Example: with PageSize 8.5 by 11 and a portrait page, a token needs a height of at
            // least 9.5 and a width of at least 7.
            return t.Height >= height && t.Width >= width;
        }

        /// <summary>
        /// Caches iText images by file path in _pdfImages, so a path used again reuses the same
        /// instance; the cached instance keeps the content loaded at first use even if the file is
        /// re-saved later.
        /// </summary>
        private void AddImage([NotNull] String path, float ptLeft, float ptTop, float ptWidth, float ptHeight)
        {
            iText.Image ri;
            if( !_pdfImages.ContainsKey( path ) )
            {
                ri = iText.Image.GetInstance(path);
                if (ri != null)
                {
                    _pdfImages.Add(path, ri);
                }
            }
            else
            {
                ri = _pdfImages[path];
            }

            if (ri != null)
            {
                AddImage(ri, ptLeft, ptTop, ptWidth, ptHeight);
            }
        }

        private void AddImage([NotNull] iText.Image ri, float ptLeft, float ptTop, float ptWidth, float ptHeight)
        {
            // Scaling and position are set on the instance right before it is added, so reusing a
            // cached image for several placements is sound.
            ri.ScaleAbsolute(ptWidth, ptHeight);
            // ptTop is a distance from the page top; after flipping, the height is subtracted to
            // get the lower-left corner iText expects. Example: ptTop 72 and height 144 on a 792pt
            // page put the image at y 576.
            ri.SetAbsolutePosition(ptLeft, GetPDFTop(ptTop) - ptHeight);
            RsfDocument.Add(ri);
        }

        /// <summary>
        /// Computes the inset pixel box and centre used by the image size modes, and creates an
        /// EncoderParameters with one slot that the caller fills.
        /// </summary>
        private static void GetDrawGraphicTokenDataPoints([NotNull] GraphicTokenPO t, [NotNull] Image tImage, out float x, out float y,
                                          out float w, out float h, out Encoder encoder, out EncoderParameters encoderParameters, out float hCenter, out float vCenter,
                                          out float finalWidth, out float finalHeight)
        {

            float totalWidth = Converter.InchToPixels(t.Width);

            float totalHeight = Converter.InchToPixels(t.Height);

            /*
             * x and y are the left and upper most point (of the image in the canvas,
             * w and h are the boundaries of the image allowed within the canvas region
             */
            x = Converter.InchToPixels(t.Left) + 1;
            // Example: a token at 100px left and 601px wide gives x 101, w 599 and a horizontal
            // centre of 401, because half the width is truncated to an int.
            y = Converter.InchToPixels(t.Top) + 1;
            w = totalWidth - 2;
            h = totalHeight - 2;

            // hCenter and vCenter are the exact center of the new canvas area given the (x, y) and (w, h) points
            hCenter = x + (int)(totalWidth / 2.0);
            // hCenter is used as the x centre and vCenter as the y centre by ScaleRectIfNeeded.
            vCenter = y + (int)(totalHeight / 2.0);

            finalWidth = tImage.Width;
            finalHeight = tImage.Height;

            encoder = Encoder.SaveFlag;

            encoderParameters = new EncoderParameters(1);
        }

        /// <summary>
        /// This resizes a image if the image is not inside of the canvas control.  If the image is already inside the canvas, then
        /// nothing is done.  Note that for this to work, the image will eventually have to be resaved on disk before we do the 
        /// rendering to the report.  
        /// </summary>                                                                                                                                                                                                                                                             
        /// <param name="tImage">Image to be resized</param>
        /// <param name="w">Width Boundary</param>
        /// <param name="h">Height Boundary</param>
        /// <param name="finalWidth">Width of image after being resized</param>
        /// <param name="finalHeight">Height of image after being resized</param>
        private void DrawImage([NotNull] Image tImage, [NotNull] GraphicTokenPO t, string picFile, float w, float h, out float finalWidth, out float finalHeight)
        {
            // A file already re-saved by an earlier token is not cropped again; the current
            // image's size is reported as is.
            if (_changedImgs.Contains(picFile))
            {
                finalWidth = tImage.Width;
                finalHeight = tImage.Height;
                tImage.Dispose();
                return;
            }

            // An image that fits is redrawn unchanged onto a 24-bit bitmap at RESOLUTION dpi and
            // saved over picFile, so the file is a plain 24-bit JPEG.
            if (tImage.Width <= w && tImage.Height <= h)
            {
                RectangleF destRect = new RectangleF(0, 0, tImage.Width, tImage.Height);
                using (Bitmap destImage = CreateDefaultBitmap(tImage.Width, tImage.Height))
                {
                    using (Graphics tEditGraphics = PrepareGraphics(destImage))
                    {
                        tEditGraphics.DrawImage(tImage, destRect);
                        tImage.Dispose();

                        SaveJpeg(destImage, picFile);
                        _changedImgs.Add(picFile);

                        finalWidth = destImage.Width;
                        finalHeight = destImage.Height;
                    }
                }
            }
            else
            {
                float x = 0;
                float y = 0;
                float targetWidth = tImage.Width;
                float targetHeight = tImage.Height;
                float diffWidth;
                float diffHeight;

                // Oversized images are cropped, not scaled. Example: an 800x600 image in a 500x600
                // box with CenterImage loses 150px from each side and keeps the middle 500x600;
                // with Normal it keeps x 0 to 500.
                if (targetWidth > w)
                {
                    diffWidth = targetWidth - w;
                    // Normal keeps the top-left corner. The other crop modes take the centre
                    // of the overflow.
                    if (t.SizeMode != EnumSizeMode.Normal)
                    {
                        x = diffWidth / 2;
                    }

                    targetWidth -= diffWidth;
                }

                if (targetHeight > h)
                {
                    diffHeight = targetHeight - h;
                    if (t.SizeMode != EnumSizeMode.Normal)
                    {
                        y = diffHeight / 2;
                    }

                    targetHeight -= diffHeight;
                }

                RectangleF srcRect = new RectangleF(x, y, targetWidth, targetHeight);
                RectangleF destRect = new RectangleF(0, 0, targetWidth, targetHeight);
                using (Bitmap destImage = CreateDefaultBitmap((int)Math.Floor(targetWidth), (int)Math.Floor(targetHeight)))
                {
                    using (Graphics tEditGraphics = PrepareGraphics(destImage))
                    {
                        tEditGraphics.DrawImage(tImage, destRect, srcRect, GraphicsUnit.Pixel);
                        tImage.Dispose();
                        SaveJpeg(destImage, picFile);
                        _changedImgs.Add(picFile);

                        finalWidth = destImage.Width;
                        finalHeight = destImage.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Scales the image's aspect ratio to fit inside the box without distortion and returns the
        /// resulting rectangle in pixels.
        /// </summary>
        private static RectangleF StretchImage([NotNull] Image tImage, float x, float y, float w, float h, float hCenter, float vCenter)
        {
            /*
             * ratio is the ratio of the image's width to the image's height
             * controlRation is the ratio of the width of the boundary to the height of the boundary
             */
            float ratio = (float)tImage.Width / (float)tImage.Height;
            float controlRatio = w / h;
            RectangleF tempRec = new RectangleF(0, 0, 0, 0);

            tempRec = ScaleRectIfNeeded(x, y, w, h, hCenter, vCenter, ratio, controlRatio, tempRec);
            return tempRec;
        }

        private static RectangleF ScaleRectIfNeeded(float x, float y, float w, float h, float hCenter, float vCenter, float ratio, float controlRatio, RectangleF tempRec)
        {
            // A box relatively wider than the image keeps the full height and narrows the width; a
            // relatively taller box keeps the full width and shortens the height; equal ratios
            // fill the box at (x, y).
            if (controlRatio > ratio)
            {
                // the width of the image must be adjusted
                tempRec.Height = h;
                /*
                 * totalWidth is the ratio of the image's width and height, 
                 * and applying it to the height of the original control to get 
                 * the total width of the image to keep its original dimensions
                 */
                tempRec.Width = (float)Convert.ToDecimal(tempRec.Height * ratio);
                tempRec.X = hCenter - (tempRec.Width / 2);
                tempRec.Y = vCenter - (tempRec.Height / 2);
            }
            else if (controlRatio < ratio)
            {
                // the height must be adjusted
                tempRec.Width = w;
                // Example: a 400x200 image (ratio 2) in a 300x300 box gets width 300, height 150
                // and Y equal to the vertical centre minus 75.
                tempRec.Height = (float)Convert.ToDecimal(tempRec.Width / ratio);
                tempRec.Y = vCenter - (tempRec.Height / 2);
                tempRec.X = hCenter - (tempRec.Width / 2);
            }
            else
            {
                tempRec.Width = w;
                tempRec.Height = h;
                tempRec.Y = y;
                tempRec.X = x;
            }
            return tempRec;
        }
        
        /// <summary>
        /// Only images that are not 24-bit RGB JPEGs are written to a new temporary JPEG. The
        /// token's CurrentValue is repointed to that file and the file is queued for deletion.
        /// Otherwise the path already in CurrentValue is returned, which may be empty for images
        /// loaded from bytes.
        /// </summary>
        private string EnsureJpeg([NotNull] Image tImage, [NotNull] GraphicTokenPO t)
        {
            if (!Equals(tImage.RawFormat, ImageFormat.Jpeg) || tImage.PixelFormat != PixelFormat.Format24bppRgb)
            {
                t.CurrentValue = Paths.GetTempFilename();
                _imagesToRemove.Add(t.CurrentValue);

                SaveJpeg(tImage, t.CurrentValue);
            }
            return t.CurrentValue;
        }

        private static void SaveJpeg([NotNull] Image i, string path)
        {
            try
            {
                // A null path skips saving altogether.
                if (path != null)
                {
                    i.Save(path, ImageFormat.Jpeg);
                }
            }
            catch
            {
                // If the plain save throws, the image is copied to a Bitmap, converted to 24-bit
                // RGB when needed, encoded through XImage.DecreaseQuality at 100 and written over
                // the path.
                Bitmap image = new Bitmap(i);
                if (image.PixelFormat != PixelFormat.Format24bppRgb)
                {
                    image = image.Clone(new RectangleF(0, 0, image.Width, image.Height), PixelFormat.Format24bppRgb);
                }
                using (MemoryStream savedImageStream = Core.Sys.Drawing.XImage.DecreaseQuality(image, 100))
                {
                    using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        savedImageStream.WriteTo(fs);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the token text as a Code 39 barcode scaled to the token box; the text is
        /// upper-cased because basic Code 39 has no lowercase letters. An ArgumentException leaves
        /// the token blank.
        /// </summary>
        private void PrintAsBarcode([NotNull] TextTokenPO tPO)
        {
            try
            {
                Barcode39 code39 = new Barcode39();
                code39.Code = tPO.CurrentValue.ToUpper();

                PdfContentByte cb = _writer.DirectContent;
                // Passing null for both colours uses iText's default bar and text colours.
                iText.Image barImage = code39.CreateImageWithBarcode(cb, null, null);
                if (barImage != null)
                {
                    float ptLeft = Converter.InchesToPoints(tPO.Left);
                    float ptTop = Converter.InchesToPoints(tPO.Top);
                    float ptWidth = Converter.InchesToPoints(tPO.Width);
                    float ptHeight = Converter.InchesToPoints(tPO.Height);
                    AddImage(barImage, ptLeft, ptTop, ptWidth, ptHeight);
                }
            }
            catch (ArgumentException)
            {
            }
        }

        #endregion
        #region Methods

        private static bool PageIsPortrait([NotNull] PdfReader reader, int pgNum)
        {
            // Pages with equal width and height count as landscape, because the comparison is
            // strict.
            Rectangle rect = reader.GetPageSize(pgNum);
            return (rect.Width < rect.Height);
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// The two watermark strings are handed to each new Paginator, and StripEmbeddedPdfs is
        /// passed to FixSizeToContents for each report.
        /// </summary>
        public string LongAngledWaterMark { get; set; }
        public string ShortAngledWaterMark { get; set; }
        public bool StripEmbeddedPdfs { get; set; }

        /// <summary>
        /// Render overwrites this with each report in turn, and the current value is used for the
        /// PDF title and the watermark margins.
        /// </summary>
        public Report ReportToRender
        {
            get
            {
                return _report;
            }
            set
            {
                _report = value;
            }
        }

        public PageCollection Pages
        {
            get
            {
                return _pages;
            }
        }

        /// <summary>
        /// Copies into the existing collection so references already taken from Pages stay valid;
        /// null empties it.
        /// </summary>
        public void SetPages(PageCollection pgs)
        {
            _pages.Clear();
            if (pgs != null)
            {
                _pages.AddRange(pgs);
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        public RenderType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public List<Report> Reports
        {
            get
            {
                return _reports;
            }
            set
            {
                // The setter copies the items into the internal list, and null leaves it empty;
                // the getter returns that live list.
                _reports.Clear();
                if (value != null)
                {
                    _reports.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Bookmark tree filled while pages render and turned into the PDF outline by Save.
        /// </summary>
        public List<TopSectionInfo> TopSection { get; private set; }
        public bool DrawLandscapePagesAsPortrait
        {
            get
            {
                return _drawLandscapeAsPortrait;
            }
            set
            {
                _drawLandscapeAsPortrait = value;
            }
        }

        /// <summary>
        /// Counts pages passed to RenderPage(Page) and names each page's local destination; it is
        /// not reset by Render, and extra pages imported from an embedded PDF do not advance it.
        /// </summary>
        public int NumPagesRendered { get; private set; }
        #endregion
        #region Private Properties
        /// <summary>
        /// Creates the document and writer on first access. The page size is converted from inches
        /// to points, so 8.5 by 11 becomes 612 by 792, and margins are zero. The temp file is
        /// opened with CreateNew, so it must not already exist. _writer is set here, so drawing
        /// code may use it only after this property has been read.
        /// </summary>
        private Document RsfDocument
        {
            get
            {
                if (_rsfDoc == null)
                {
                    _rsfDoc = new Document(new Rectangle(0, 0, _paperSize.Width * 72, _paperSize.Height * 72));
                    _rsfDoc.SetMargins(0, 0, 0, 0); //We do our own paging
                    _writer = PdfWriter.GetInstance(_rsfDoc, new FileStream(_tempFile, FileMode.CreateNew));
                    _writer.SetFullCompression();
                    _writer.StrictImageSequence = true; 
                    _rsfDoc.Open();
                    if (_report != null && _report.ReportDesc != null)
                    {
                        // Reads _pt.Culture, which is safe because Render creates the paginator
                        // before the first page is started.
                        _rsfDoc.AddTitle(Report.GetDisplayString(_report.ReportDesc, _pt.Culture));
                    }
                    _rsfDoc.AddCreator(String.Format("{0} {1}", ApplicationData.ProductDataName, ApplicationData.Version));
                }

                return _rsfDoc;
            }
        }

        private bool IsPortrait
        {
            get
            {
                // The result is true when the paper is wider than tall and the page is rotated or
                // DrawLandscapePagesAsPortrait is set, or when the paper is not wider than tall
                // and is not rotated. Example: 8.5 by 11 unrotated gives true, and 11 by 8.5
                // unrotated without the flag gives false.
                bool orgIsPortrait = _paperSize.Width > _paperSize.Height;
                return orgIsPortrait && (_isRotated || _drawLandscapeAsPortrait) || !orgIsPortrait && !_isRotated;
            }
        }
        #endregion
        #region Save Methods
        public bool Save()
        {
            return Save(false);
        }

        public bool Save(bool fromExport)
        {
            try
            {
                // Bookmarks are added before Close because the outline must be written while the
                // document is still open.
                CreateBookmarks();

                RsfDocument.Close();
                if (_tempFile != null && FileName != null)
                {
                    // File.Copy does not overwrite, so an existing FileName throws, Save returns
                    // false and the temporary file is left in place.
                    File.Copy(_tempFile, FileName);
                }

                if( _tempFile != null )
                {
                    SysFile.SafeDeleteFile(_tempFile);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one top-level outline entry per TopSection item, with nested entries from SubInfo;
        /// each jumps to the local destination StartPage created for its page number.
        /// </summary>
        private void CreateBookmarks()
        {
            if (TopSection == null || TopSection.Count == 0)
            {
                return;
            }

            PdfContentByte content = _writer.DirectContent;
            PdfOutline root = content.RootOutline;
            foreach (TopSectionInfo tsi in TopSection)
            {
                AddBookmark(root, tsi);
            }
        }

        private static void AddBookmark(PdfOutline root, TopSectionInfo tsi)
        {
            if (tsi == null)
            {
                return;
            }

            // The destination name is the entry's page number as text, matching the names
            // StartPage gives each page; SubInfo must be non-null for the recursion.
            PdfOutline childRoot = new PdfOutline(root, PdfAction.GotoLocalPage(tsi._pageNum.ToString(), false), tsi._desc);
            foreach (TopSectionInfo tsiSub in tsi.SubInfo)
            {
                AddBookmark(childRoot, tsiSub);
            }
        }
        #endregion
        /// <summary>
        /// Renders all reports into the document and returns true. A first pass prepares each
        /// report and sums approximate heights for progress. A second pass creates a Paginator per
        /// report and renders pages one at a time. pageNum carries across reports so page numbers
        /// continue. Table-of-contents pages are rendered last, using the last paginator's colour
        /// and font tables.
        /// </summary>
        public bool Render(string cultureName, string profileCode)
        {
            // Compression is a static setting of every iText Document in the process; iTextSharp.LGPLv2.Core
            // holds Document.Compress fixed at true (a static readonly field), which is what this set.
            // Document.Compress = true;
            _pages.Clear();
            // pageNum counts printed pages and feeds page-number tokens and bookmarks;
            // NumPagesRendered separately counts pages rendered.
            int pageNum = 0;
            if (TopSection != null)
            {
                TopSection.Clear();
            }

            float approxHeight = 0;
            foreach (Report r in _reports)
            {
                // NOTES : FixForPrinting should be called before FixSizeToContents
                // otherwise, the details section in a report will within a few lines of the 
                // bottom of the size determined by the body section.
                OrientationData.orientationType = r.Orientation;
                // The orientation is set before FixForPrinting so the preparation uses the
                // report's own orientation.
                r.FixForPrinting(PrintFormat.PDF, cultureName);
                r.FixSizeToContents(StripEmbeddedPdfs);
                approxHeight += GetApproximateHeight(r.GetBody());
                _needsTOCPage = r.HasTOCEntry() || _needsTOCPage;
            }

            PrintProgressInit init = ProgressInit;
            if (init != null)
            {
                if (SysMath.CompareDoubles(approxHeight, 0) != 0)
                {
                    // The estimate truncates; example: 30in of approximate height on 11in paper
                    // gives 2 pages, and under one page gives 0, which suppresses ProgressInit.
                    _totalPages = (int)(approxHeight / _paperSize.Height);
                }
                if (_totalPages > 0)
                {
                    init("", new PrintProgress(RS.REPORTING_PRINT_RENDERING, _totalPages));
                }
            }

            for (int i = 0; i < _reports.Count; i++)
            {
                Report r = _reports[i];
                _report = r;
                OrientationData.orientationType = r.Orientation;
                Section parentSection = null;
                Section currentSection = null;
                Section body = r.GetBody();
                if (body != null)
                {
                    // The body height is recomputed from its children after FixSizeToContents; a
                    // zero-height body without an embedded PDF is skipped.
                    body.Height = Section.TotalHeight(body.Children);

                    if (!SysMath.IsZero(body.Height) || body.HasEmbeddedPdf(true))
                    {
                        _pt = new Paginator(_coreState, _paperSize.Width, _paperSize.Height, cultureName);
                        _pt.Report = r;
                        _pt.LongAngledWaterMark = LongAngledWaterMark;
                        _pt.ShortAngledWaterMark = ShortAngledWaterMark;
                        // The page list is cleared before each call so RenderPage sees only the
                        // page just paginated; the loop stops when RenderPage returns false or the
                        // paginator reports no new page.
                        do
                        {
                            _pt.Pages.Clear();
                            _pt.LastTopSectionDesc = "";
                        }
                        while (RenderPage(ref parentSection, ref currentSection, ref pageNum, cultureName) && _pt.NewPage);

                        _pt.Pages.Clear();
                        _pt.LastTopSectionDesc = "";
                    }
                }
            }

            // Entries are collected from rendered pages, so any table of contents exists only when
            // pages were rendered and _pt is already set.
            if (_tableContents.Count > 0)
            {
                TableOfContents toc =
                    new TableOfContents(_tableContents, _paperSize.Height, _paperSize.Width, _pt.Pages.ColorTable, _pt.Pages.FontTable);
                toc.CreateTableContents(cultureName);

                int pageCount = toc.Pages.Count;
                for (int i = 0; i < pageCount; i++)
                {
                    Page p = toc.Pages[i];
                    if (p != null)
                    {
                        //true means we're rendering the table of contents last.
                        RenderPage(p, ref pageNum, true);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Paginates and renders a single page of the current report.
        /// </summary>
        /// <returns>True if more pages of the report remain to be rendered.</returns>
        /// <param name="parentSec"></param>
        /// <param name="currentSec"></param>
        /// <param name="pageNum"></param>
        /// <param name="cultureName"></param>
        private bool RenderPage(ref Section parentSec, ref Section currentSec, ref int pageNum, string cultureName)
        {
            // Asks the paginator for the next page, advancing parentSec and currentSec through the
            // ref parameters.
            _pt.PaginateSinglePage(ref parentSec, ref currentSec);

            if (_pt.Pages.Count != 0)
            {
                Page pg = _pt.Pages[0];

                if (pg != null)
                {
                    RenderPage(pg, ref pageNum, false);
                }
            }
            else
            {
                // With no page produced, a blank page is still started and counted, and the
                // enclosing top section's bookmark is moved to it.
                StartPage(new Page());
                ++pageNum;
                UpdatePage(pageNum, currentSec, cultureName);

                // ProgressStep was listed in PageEvent under Rsfdoc.NewPage so I have to put it in after 1st 
                // page is rendered.  It should work but I put these lines in cuz there was a problem when previewing
                // report.
                if( ProgressStep != null && _totalPages > 0 && pageNum <= _totalPages )
                {
                        ProgressStep("");
                }

                return false;
            }

            // Once Paginator.Cleanup returns true for the current section, the report is finished.
            if (Paginator.Cleanup(ref currentSec))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts a PDF page for p, records its table-of-contents entries and bookmarks, then draws
        /// every token in order. Each token's box is drawn first, then the token itself by type.
        /// The page's tokens are cleared afterwards.
        /// </summary>
        private void RenderPage([NotNull] Page p, ref int pageNum, bool isTOC)
        {
            // Incremented before anything else so the TOC entries and the local destination name
            // both use the new count.
            NumPagesRendered++;

            if (p.TableOfContents.Count > 0)
            {
                foreach (string s in p.TableOfContents)
                {
                    TableContentsEntryStruct tableEntry = new TableContentsEntryStruct(s, NumPagesRendered);
                    _tableContents.Add(tableEntry);
                }
            }

            ++pageNum;

            StartPage(p);
            if (TopSection != null)
            {
                if (p.HasBodyToken || isTOC)
                {
                    // A TOC page adds a single entry titled RS.PRINT_TOC at its page number.
                    if (isTOC)
                    {
                        TopSectionInfo tsi;
                        tsi = new TopSectionInfo(RS.PRINT_TOC) { _pageNum = pageNum };
                        TopSection.Add(tsi);
                    }
                    else
                    {
                        // Names have "SubDoc" removed, and a name matching an existing top-level
                        // entry becomes a child of it. Example: "Summary" on page 3 and
                        // "SubDocSummary" on page 5 give a top-level Summary at 3 with a child at
                        // 5.
                        foreach (string s in p.TopSections)
                        {
                            bool found = false;
                            string s2 = s.Replace("SubDoc", "");

                            foreach (TopSectionInfo dest in TopSection)
                            {
                                if (s2 == dest._desc)
                                {
                                    TopSectionInfo subInfo = new TopSectionInfo(s2) { _pageNum = pageNum };
                                    dest.SubInfo.Add(subInfo);
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                TopSectionInfo tsi;
                                tsi = new TopSectionInfo(s2) { _pageNum = pageNum };
                                TopSection.Add(tsi);
                            }
                        }
                    }
                }
            }

            int num = p.NumTokens;
            for (int i = 0; i < num; i++)
            {
                TokenPO tok = p.Tokens[i];
                DrawBox(tok);
                PageNumberPO pop = tok as PageNumberPO;
                TextTokenPO ptPO = tok as TextTokenPO;
                if (pop != null)
                {
                    // The number is formatted with "N0" in the current culture, so 1234 prints as
                    // "1,234" under en-US.
                    pop.CurrentValue = pop.PreSymbol + pageNum.ToString("N0") + pop.PostSymbol;
                    DrawToken(ptPO);
                }
                else if (ptPO != null)
                {
                    DrawToken(ptPO);
                }
                else
                {
                    // The casts are tried in a fixed order and the first match wins, so a token
                    // matching several types goes to the earliest branch.
                    CheckTokenPO chkPO = tok as CheckTokenPO;
                    if (chkPO != null)
                    {
                        DrawToken(chkPO);
                    }
                    else
                    {
                        GraphicTokenPO gTPO = tok as GraphicTokenPO;
                        if (gTPO != null)
                        {
                            DrawToken(gTPO);
                        }
                        else
                        {
                            SketchTokenPO sPO = tok as SketchTokenPO;
                            if (sPO != null)
                            {
                                DrawToken(sPO);
                            }
                            else
                            {
                                LineTokenPO lPO = tok as LineTokenPO;
                                if (lPO != null)
                                {
                                    DrawToken(lPO);
                                }
                                else
                                {
                                    PdfTokenPO ao = tok as PdfTokenPO;
                                    if (ao != null)
                                    {
                                        DrawToken(ao);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            p.Tokens.Clear();
        }
        #region Private Methods

        /// <summary>
        /// Estimates a section's height by following only its last child. A nested section
        /// contributes its Top plus its own estimate, and a token contributes its Top. Token
        /// heights are ignored. Example: a last child section at Top 5 whose last token sits at Top
        /// 2 gives 7.
        /// </summary>
        private static float GetApproximateHeight(Section s)
        {
            if (s == null || s.ChildrenCount == 0)
            {
                return 0f;
            }

            int cnt = s.ChildrenCount;
            // A null or empty section yields 0.
            Section lastSec = s.Children[cnt - 1] as Section;
            if (lastSec != null)
            {
                Section rs = lastSec;
                return rs.Top + GetApproximateHeight(rs);
            }

            Token anyToken = (Token)s.Children[cnt - 1];
            return anyToken.Top;
        }

        private void UpdatePage(int pageNum, Section curSec, string cultureName)
        {
            // Walks from the current section up its parents until "BODY". The first top-level
            // TopSection entry whose description matches gets the new page number, and the walk
            // stops there. Sub entries are not checked.
            if (TopSection == null || curSec == null || curSec.Name == "BODY")
            {
                return;
            }

            int cnt = TopSection.Count;
            while (curSec != null && curSec.Name != "BODY")
            {
                for (int i = 0; i < cnt; i++)
                {
                    if (TopSection[i]._desc == curSec.GetDescription(cultureName))
                    {
                        TopSection[i]._pageNum = pageNum;
                        return;
                    }
                }

                curSec = curSec.Parent;
            }
        }

        /// <summary>
        /// Draws a page watermark image. The page area inside the report margins is computed in
        /// inches, the image is saved as a temporary JPEG, and the token is switched to
        /// StretchImage with a border. A ScalePercentage of -1 fits the image to the page area. Any
        /// other percentage scales the image's pixel size and centres it. Drawing is then handed to
        /// the graphic-token path.
        /// </summary>
        private void DrawToken([NotNull] WaterMarkTokenPO t)
        {
            float pageMargin = _report.LeftMargin;
            float topPageMargin = _report.TopMargin;
            float pageHeight = _paperSize.Height - _report.BottomMargin - _report.TopMargin;
            float pageWidth = _paperSize.Width - _report.RightMargin - _report.LeftMargin;

            Image tImage = null;
            try
            {
                // Every temporary path created here is queued for deletion when it is created.
                string picFile = Paths.GetTempFilename();
                _imagesToRemove.Add(picFile);

                if (t.ImageBytes == null)
                {
                    try
                    {
                        if (t.CurrentValue == null)
                        {
                            return;
                        }

                        // The source file is converted to a JPEG at picFile, CurrentValue is
                        // repointed to it and the source is queued for deletion.
                        tImage = Image.FromFile(t.CurrentValue, false);
                        SaveJpeg(tImage, picFile);
                        _imagesToRemove.Add(t.CurrentValue);
                        t.CurrentValue = picFile;
                        picFile = Paths.GetTempFilename();
                        _imagesToRemove.Add(picFile);
                    }
                    catch
                    {
                        return;
                    }
                }
                else
                {
                    using (MemoryStream tImageMS = new MemoryStream(t.ImageBytes, false))
                    {
                        tImage = Image.FromStream(tImageMS);
                    }

                    SaveJpeg(tImage, picFile);
                    t.CurrentValue = picFile;
                    picFile = Paths.GetTempFilename();
                    _imagesToRemove.Add(picFile);
                }
                /*
                 * We're going to force the image to be stretched, so set the EnumSizeMode to EnumSizeMode.StretchImage and draw it
                 * to the page using the margins to determine the total area with borders.
                 */
                t.SizeMode = EnumSizeMode.StretchImage;
                t.DrawBorder = true;

                if (t.ScalePercentage == -1)
                {
                    // Example: a 7.5 by 10 page area and an image ratio of 1.5 give a width of 7.5
                    // and a height of 5, with Y equal to 5 minus 2.5, so Top is 2.5 plus the top
                    // margin.
                    float ratio = (float)tImage.Width / (float)tImage.Height;
                    float controlRatio = pageWidth / pageHeight;
                    RectangleF tmpRec = new RectangleF(pageMargin, topPageMargin, pageWidth, pageHeight);

                    int iHalfWidth = (int)(Math.Ceiling(pageWidth / 2));
                    int iHalfHeight = (int)(Math.Ceiling(pageHeight / 2));
                    tmpRec = ScaleRectIfNeeded(pageMargin, topPageMargin, pageWidth, pageHeight, iHalfWidth, iHalfHeight, ratio, controlRatio, tmpRec);

                    t.Left = tmpRec.X + pageMargin;
                    t.Height = tmpRec.Height;
                    t.Width = tmpRec.Width;
                    t.Top = tmpRec.Y + topPageMargin;
                }
                else
                {
                    // Example: 50 percent of a 600x400 image gives 300x200 pixels, converted to
                    // inches and centred within the margins.
                    t.Width = Converter.PixelsToInch((float)(tImage.Width * (t.ScalePercentage * .01)));
                    t.Height = Converter.PixelsToInch((float)(tImage.Height * (t.ScalePercentage * .01)));
                    t.Left = (pageWidth * .5f) - (t.Width * .5f) + pageMargin;
                    t.Top = (pageHeight * .5f) - (t.Height * .5f) + topPageMargin;
                }

                DrawToken((GraphicTokenPO)t);
            }
            finally
            {
                if (tImage != null)
                {
                    tImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Imports every page of the token's embedded PDF at the origin without scaling. The first
        /// page goes onto the current page, and each later page starts a new document page, rotated
        /// when its orientation differs from the current one. The reader is released from the
        /// writer and closed even on failure.
        /// </summary>
        private void DrawToken([NotNull] PdfTokenPO t)
        {
            PdfReader reader = null;
            try
            {
                reader = new PdfReader(t.Pdf);
                for (int i = 1; i < reader.NumberOfPages + 1; i++)
                {
                    if (i > 1)
                    {
                        bool pdfIsPortrait = PageIsPortrait(reader, i);

                        // Only pages after the first are checked for orientation; extra pages get
                        // no local destination and do not advance pageNum or NumPagesRendered.
                        if (!pdfIsPortrait && !_isRotated)
                        {
                            RsfDocument.SetPageSize(RsfDocument.PageSize.Rotate());
                            _isRotated = true;
                        }
                        else if (pdfIsPortrait && _isRotated)
                        {
                            RsfDocument.SetPageSize(RsfDocument.PageSize.Rotate());
                            _isRotated = false;
                        }

                        RsfDocument.NewPage();
                    }
                    _writer.DirectContent.AddTemplate(_writer.GetImportedPage(reader, i), 0f, 0f);
                }
            }
            finally
            {
                if (reader != null)
                {
                    _writer.FreeReader(reader);
                    reader.Close();
                }
            }
        }

        [NotNull]
        private static Bitmap CreateDefaultBitmap(int width, int height)
        {
            // 24-bit RGB without alpha matches the pixel format EnsureJpeg expects, so JPEGs saved
            // from these bitmaps are not converted again.
            return new Bitmap(width, height, PixelFormat.Format24bppRgb);
        }

        private static Graphics PrepareGraphics([NotNull] Bitmap b)
        {
            // Setting the bitmap's resolution makes the returned Graphics report RESOLUTION dpi,
            // so pixel measurements and draws use 300 dpi.
            b.SetResolution(RESOLUTION, RESOLUTION);

            Graphics g = Graphics.FromImage(b);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            return g;
        }
        #endregion
        #region Private Members
        private PageCollection _pages = new PageCollection();
        private string _fileName = "";
        private RenderType _type = RenderType.PDF;
        private List<Report> _reports = new List<Report>();
        internal const int RESOLUTION = 300; //dpi
        internal const int DECIMAL_PLACES = 4;
        internal const float SPACING_AMOUNT = .1f;
        /// <summary>
        /// Paths deleted on Dispose; a StringCollection allows duplicates, and entries may include
        /// caller-supplied source files.
        /// </summary>
        private StringCollection _imagesToRemove = new StringCollection();
        private List<TableContentsEntryStruct> _tableContents = new List<TableContentsEntryStruct>();
        private SizeF _paperSize;
        private Bitmap _b;
        private Graphics _g;
        private Report _report;
        /// <summary>
        /// Holds the last drawn text token's position and measured width, which the next formatted
        /// token on the same line starts after.
        /// </summary>
        private TextTokenPO _prevText = new TextTokenPO();
        private int _totalPages;
        private bool _drawLandscapeAsPortrait;
        private bool _needsTOCPage;
        /// <summary>
        /// The paginator for the report being rendered; it supplies the colour and font tables, and
        /// Render replaces it for each report.
        /// </summary>
        private Paginator _pt;
        private bool _disposed;
        private Document _rsfDoc;
        private PdfWriter _writer;
        /// <summary>
        /// The temporary PDF path is chosen at construction and created by RsfDocument; Save
        /// deletes it after copying.
        /// </summary>
        private readonly String _tempFile = Paths.GetTempFilename(".pdf");
        private Dictionary<String, iText.Image> _pdfImages = new Dictionary<String, iText.Image>();

        /// <summary>
        /// Files already re-saved by DrawImage or the compressed stretch path; DrawImage uses it to
        /// skip cropping a file again.
        /// </summary>
        private List<String> _changedImgs;
        /// <summary>
        /// Whether the document's page size is currently the rotated form of the paper; StartPage,
        /// the embedded-PDF import and IsPortrait all read it.
        /// </summary>
        private bool _isRotated;
        private ICoreState _coreState;
        #endregion
    }
}
