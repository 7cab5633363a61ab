/*
 * Renders queued 2D sketch primitives into a PDF page with iTextSharp. It also draws a title block
 * and a roof annotation table, and has a helper that concatenates PDF files. Start either creates
 * a document on a file or adopts content bytes supplied by a caller; InitNewPage then flips both
 * content bytes so y runs downward from the top-left, the same way as the GDI+ paths the
 * primitives carry. RenderOnePage draws the primitives collected in the inherited per-layer
 * dictionary, text on the upper content and shapes and images on the lower one, then clears them.
 * CreateNewPage resets scale and object count between pages, Finish undoes the flip, and
 * EndDocument closes the PDF.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;

using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Sys.Extras;
using Image = System.Drawing.Image;
using PageSize = iTextSharp.text.PageSize;
using Bitmap = System.Drawing.Bitmap;

namespace Sketch.Busi.Render2D
{
    /// <summary>
    /// Owns both PDF content bytes and a GDI+ bitmap whose Graphics is handed to the base class
    /// through SetGraphics; nothing here copies that bitmap into the PDF, it only backs measuring.
    /// </summary>
    public class Rendpdf : Rend2dOwnedGraphics
    {
        #region Ivars

        /// <summary>
        /// Set only by Start(filename, ...); it stays null when a caller supplies its own content
        /// bytes, and CreateNewPage then skips NewPage.
        /// </summary>
        private iTextSharp.text.Document _document;
        private PdfWriter _writer;
        /// <summary>
        /// Lower content layer: receives paths, images and image-filled polygons, so text drawn on
        /// _cb sits above them.
        /// </summary>
        private PdfContentByte _cbUnder;
        /// <summary>
        /// Upper content layer: receives text and the title block, and its PdfDocument supplies the
        /// margins and page size read for layout.
        /// </summary>
        private PdfContentByte _cb;
        /// <summary>
        /// Times-Roman in CP1252, not embedded; used for every text draw and measurement here, and
        /// replaced when Start receives a BaseFont as the second resource.
        /// </summary>
        private BaseFont _defaultBaseFont = BaseFont.CreateFont("Times-Roman", BaseFont.CP1252, false);
        /// <summary>
        /// Content-area size in points (page minus margins), set per page in InitNewPage and used
        /// for the measuring bitmap and GetRect.
        /// </summary>
        private int _width;
        private int _height;
        /// <summary>
        /// Read by CalculateFontScaleFactor: any count below 4 pins the font factor to its maximum.
        /// </summary>
        private int _numMajorObjs;
        /// <summary>
        /// Per-page reset value; with the parameterless constructor it stays 0, so each new page
        /// starts with the maximum font factor until SetNumMajorObjs raises the count.
        /// </summary>
        private readonly int _startNumMajorObjs;
        /// <summary>
        /// Shift that centres the viewport on the page; computed in RenderOnePage and added to
        /// every coordinate the draw helpers emit.
        /// </summary>
        private int _centerOffsetX;
        private int _centerOffsetY;
        /// <summary>
        /// Multiplier applied to font sizes, recomputed by CalculateFontScaleFactor on every
        /// GetTextSize call.
        /// </summary>
        private float _font_scale_factor;
        private float _font_roof_annotation;
        /// <summary>
        /// Bounds of _scaleX between which the font factor is interpolated; outside them it is
        /// pinned to MAX_FONT_SCALE_FACTOR or MIN_FONT_SCALE_FACTOR.
        /// </summary>
        private const float MAX_VIEW_SCALE_FACTOR = 0.030f;
        private const float MIN_VIEW_SCALE_FACTOR = 0.003f;
        private const float MAX_FONT_SCALE_FACTOR = 1.2f;
        private const float MIN_FONT_SCALE_FACTOR = 0.5f;
        /// <summary>
        /// Distance in points from the top margin down to the title rule; also the logo height and
        /// part of the band GetRect reserves for the title.
        /// </summary>
        private const int TITLE_LINE_OFFSET = 30;
        /// <summary>
        /// Used both as the 12-point title font size and as the vertical step between the title,
        /// insured and claim lines.
        /// </summary>
        private const int TITLE_OFFSET = 12;
        /// <summary>
        /// Extra points added between roof annotation rows.
        /// </summary>
        private const int PTS_GAP_ROOF_ANNOTATION = 2;
        /// <summary>
        /// Fixed view scale used while laying out the roof annotation table, in place of the page's
        /// fitted scale.
        /// </summary>
        private const float SCALE_ROOF_ANNOTATION = 0.02f;

        #endregion

        #region Lifetime

        /// <summary>
        /// Leaves _startNumMajorObjs at 0, so InitNewPage resets the count to 0 on every page.
        /// </summary>
        public Rendpdf()
        {
            _numMajorObjs = 0;
        }

        /// <summary>
        /// Stores the count both as the current value and as the per-page reset value read by
        /// InitNewPage.
        /// </summary>
        public Rendpdf(int numMajorObjs)
        {
            _numMajorObjs = _startNumMajorObjs = numMajorObjs;
        }

        #endregion

        #region Methods

        /// <summary>
        /// PDF user space is 72 units per inch, so points and pixels coincide for the base class's
        /// sizing.
        /// </summary>
        override public void GetDPI(out int dpiX, out int dpiY)
        {
            dpiX = 72;
            dpiY = 72;
        }

        /// <summary>
        /// The new count lasts only until the next page; InitNewPage restores the constructor's
        /// value.
        /// </summary>
        override public void SetNumMajorObjs(int numMajorObjs)
        {
            _numMajorObjs = numMajorObjs;
        }

        override public void CreateNewPage()
        {
            // Only a renderer that opened its own document can start a new PDF page; with
            // caller-supplied content bytes only the per-page state below is reset.
            if (_document != null)
                _document.NewPage();
            InitNewPage();
        }

        /// <summary>
        /// Resets everything tied to the page: content-area size, scale, viewport and projection
        /// (marked dirty so the base class refits them), object count, the axis flip and the
        /// measuring bitmap. Does nothing until both content bytes exist.
        /// </summary>
        private void InitNewPage()
        {
            if (_cb == null || _cbUnder == null)
                return;

            // Example: a 792 x 612 landscape Letter page with 36-point margins gives 720 x 540.
            _width = (int)_cb.PdfDocument.Right - (int)_cb.PdfDocument.Left;
            _height = (int)_cb.PdfDocument.Top - (int)_cb.PdfDocument.Bottom;
            _scaleX = 0;
            _scaleY = 0;
            _vpRect = new Rect();
            _scaleDirty = true;
            _proj = new double[6];

            // Scale, viewport, projection and object count are reset per page, so every page is
            // fitted and font-scaled on its own; the count goes back to the one this renderer was
            // made with.
            _numMajorObjs = _startNumMajorObjs;

            // flip the axes around
            _cb.ConcatCtm(1, 0, 0, -1, 0, _cb.PdfDocument.PageSize.Height);
            // The matrix (1,0,0,-1,0,H) maps y to H - y, putting the origin at the top-left with y
            // downward; applying it a second time restores the native space, which Finish and the
            // image draws rely on. Both layers get it so paths and text share coordinates.
            _cbUnder.ConcatCtm(1, 0, 0, -1, 0, _cb.PdfDocument.PageSize.Height);

            // Rebuilt after _width and _height are set so the bitmap matches the new content area.
            InitGraphics();
        }

        private void InitGraphics()
        {
            // The previous page's Graphics and bitmap are disposed before being replaced; on the
            // first page both are still null.
            if (_bmp != null)
            {
                _g.Dispose();
                _bmp.Dispose();
            }
            _bmp = new Bitmap(_width, _height);
            _g = Graphics.FromImage(_bmp);
            // Hands the Graphics to the base class; GetTextSize returns zero sizes until this has
            // run.
            SetGraphics(_g);
        }

        /// <summary>
        /// Returns the drawable area: content width by content height, less the band the title
        /// takes when hasTitle is set. Example: TopMargin 36 gives a clip offset of 36 + 12 + 30 =
        /// 78, so a height of 540 becomes 462; a height not above 78 is kept whole. The incoming X
        /// and Y are preserved.
        /// </summary>
        override public void GetRect(ref Rect rect, bool hasTitle)
        {
            double clipHeight = _height;
            if (hasTitle)
            {
                float clipOffset = _cb.PdfDocument.TopMargin + TITLE_OFFSET + TITLE_LINE_OFFSET;
                clipHeight = _height > clipOffset ? clipHeight - clipOffset : _height;
            }
            rect = new Rect(rect.X, rect.Y, _width, clipHeight);
        }

        override public bool Start(string filename)
        {
            // Defaults to landscape Letter.
            return Start(filename, PaperSizes.Letter, true);
        }

        /// <summary>
        /// Creates the document at the chosen page size, opens a writer on a new file
        /// (FileMode.Create overwrites an existing one) and passes its two content layers to the
        /// content-byte overload. Any exception, such as an unwritable path, is swallowed and
        /// reported as false.
        /// </summary>
        override public bool Start(string filename, PaperSizes paperSize, bool isLandscape)
        {
            bool retarg = false;
            try
            {
                _document = new iTextSharp.text.Document();
                iTextSharp.text.Rectangle pageRect = GetPageSizeRect(paperSize, isLandscape);
                _document.SetPageSize(pageRect);

                _writer = PdfWriter.GetInstance(_document, new FileStream(filename, FileMode.Create));
                _document.Open();
                if (false == Start(_writer.DirectContent, _writer.DirectContentUnder))
                    return false;
                retarg = true;
            }
            catch (Exception)
            {
            }

            return retarg;
        }

        /// <summary>
        /// Maps the sketch paper size to an iTextSharp rectangle; Rotate swaps width and height for
        /// landscape, and unknown values fall back to Letter.
        /// </summary>
        static private iTextSharp.text.Rectangle GetPageSizeRect(PaperSizes paperSize, bool isLandscape)
        {
            switch (paperSize)
            {
                case PaperSizes.Letter:
                    return isLandscape ? PageSize.Letter.Rotate() : PageSize.Letter;
                case PaperSizes.Legal:
                    return isLandscape ? PageSize.Legal.Rotate() : PageSize.Legal;
                case PaperSizes._11X17:
                    return isLandscape ? PageSize._11X17.Rotate() : PageSize._11X17;
                case PaperSizes.Arch_A:
                    return isLandscape ? PageSize.ArchA.Rotate() : PageSize.ArchA;
                case PaperSizes.Arch_B:
                    return isLandscape ? PageSize.ArchB.Rotate() : PageSize.ArchB;
                case PaperSizes.Arch_C:
                    return isLandscape ? PageSize.ArchC.Rotate() : PageSize.ArchC;
                case PaperSizes.Arch_D:
                    return isLandscape ? PageSize.ArchD.Rotate() : PageSize.ArchD;
                case PaperSizes.Arch_E:
                    return isLandscape ? PageSize.ArchE.Rotate() : PageSize.ArchE;
                case PaperSizes.A3:
                    return isLandscape ? PageSize.A3.Rotate() : PageSize.A3;
                case PaperSizes.A4:
                    return isLandscape ? PageSize.A4.Rotate() : PageSize.A4;
                case PaperSizes.A5:
                    return isLandscape ? PageSize.A5.Rotate() : PageSize.A5;
                case PaperSizes.B4:
                    return isLandscape ? PageSize.B4.Rotate() : PageSize.B4;
                case PaperSizes.B5:
                    return isLandscape ? PageSize.B5.Rotate() : PageSize.B5;
                default:
                    return isLandscape ? PageSize.Letter.Rotate() : PageSize.Letter;
            }
        }

        /// <summary>
        /// Adopts content bytes from a caller. directContentUnder may be a PdfContentByte or an
        /// object[] whose first item is the under layer and whose optional second item is a
        /// BaseFont to use instead of Times-Roman. Returns true only when both layers were
        /// resolved; InitNewPage runs either way and skips its work if one is missing.
        /// </summary>
        override public bool Start(object directContent, object directContentUnder)
        {
            _cb = directContent as PdfContentByte;
            _cbUnder = directContentUnder as PdfContentByte;

            // An object[] does not cast to PdfContentByte, so in that case _cbUnder is null here
            // and has to come from the array.
            object[] rendResources = directContentUnder as object[];
            if (rendResources != null)
            {
                if (rendResources.Length > 0)
                    _cbUnder = rendResources[0] as PdfContentByte;
                if (rendResources.Length > 1)
                {
                    BaseFont bf = rendResources[1] as iTextSharp.text.pdf.BaseFont;
                    if (bf != null)
                        _defaultBaseFont = bf;
                }
            }

            InitNewPage();
            return _cbUnder != null && _cb != null;
        }

        /// <summary>
        /// Draws any primitives still queued, then applies the flip once more to return both layers
        /// to PDF's native bottom-left space. Failures are swallowed.
        /// </summary>
        override public void Finish()
        {
            try
            {
                RenderOnePage();

                // flip the axes around
                if (_cb != null && _cbUnder != null)
                {
                    _cb.ConcatCtm(1, 0, 0, -1, 0, _cb.PdfDocument.PageSize.Height);
                    _cbUnder.ConcatCtm(1, 0, 0, -1, 0, _cb.PdfDocument.PageSize.Height);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws the title block and then the queued primitives. logo is used only if it is a
        /// System.Drawing.Image, and flip is not read here. Exceptions are swallowed, so a failure
        /// leaves whatever was already drawn on the page.
        /// </summary>
        override public void FinishOnePage(string sketchName, string levelName, string insured, string claimNum, object logo, string footerText, bool flip = false)
        {
            try
            {
                Image logoImage = logo as Image;
                RenderOnePageTitle(sketchName, levelName, insured, claimNum, logoImage, footerText);
                RenderOnePage();
            }
            catch (Exception)
            {
            }
        }

        public void RenderOnePageTitle(string sketchName, string levelName, string insured, string claimNum,
                                       Image logo, string footerText)
        {
            // Label strings come from RC.GetStr, so the title reads as the localized sketch label
            // and name followed by the localized level label and level name.
            string title = string.Format("{0}: {1}, {2}: {3}", RC.GetStr("SKETCH"), sketchName, RC.GetStr("LEVEL"), levelName);
            DrawTitle(_cb, title, logo, footerText);

            BaseFont bf = _defaultBaseFont;

            // Insured and claim number sit one and two 12-point steps below the top margin,
            // starting at the left margin.
            DrawText(_cb, insured, bf, TITLE_OFFSET, _cb.PdfDocument.LeftMargin, _cb.PdfDocument.TopMargin + TITLE_OFFSET);
            DrawText(_cb, claimNum, bf, TITLE_OFFSET, _cb.PdfDocument.LeftMargin, _cb.PdfDocument.TopMargin + TITLE_OFFSET + TITLE_OFFSET);
        }

        /// <summary>
        /// Centres the viewport on the page, clips both layers to it, then draws and empties the
        /// queued primitives. Example: page width 792 and viewport width 600 give _centerOffsetX =
        /// 96. Must run after the viewport is set, and every draw helper reads the offsets computed
        /// here.
        /// </summary>
        public void RenderOnePage()
        {
            _centerOffsetX = (int)(_cb.PdfDocument.PageSize.Width / 2 - (float)_vpRect.Width / 2);
            _centerOffsetY = (int)(_cb.PdfDocument.PageSize.Height / 2 - (float)_vpRect.Height / 2);

            _cb.SaveState();
            // Clip applies to the rectangle just defined and NewPath discards it without painting;
            // SaveState lets RestoreState remove the clip at the end.
            _cb.Rectangle((float)(_vpRect.X + _centerOffsetX), (float)(_vpRect.Y + _centerOffsetY), (float)_vpRect.Width, (float)_vpRect.Height);
            _cb.Clip();
            _cb.NewPath();

            _cbUnder.SaveState();
            _cbUnder.Rectangle((float)(_vpRect.X + _centerOffsetX), (float)(_vpRect.Y + _centerOffsetY), (float)_vpRect.Width, (float)_vpRect.Height);
            _cbUnder.Clip();
            _cbUnder.NewPath();

            // Layers (z-orders) are drawn in ascending id, so higher layers paint over lower ones. Text goes
            // on the top content, everything else on the under content, so text always sits above
            // shapes and images.
            foreach (int layerid in new SortedSet<int>(_primitives.Keys))
            {
                List<Primitive> primitives;
                if (_primitives.TryGetValue(layerid, out primitives))
                {
                    int count = primitives.Count;

                    for (int idx = 0; idx < count; idx++)
                    {
                        Primitive prim = primitives[idx];
                        switch (prim.TypeID)
                        {
                            case Primitive.PrimitiveType.Text:
                                DrawText(_cb, prim);
                                break;
                            case Primitive.PrimitiveType.Image:
                                DrawImage(_cbUnder, prim);
                                break;
                            case Primitive.PrimitiveType.NamedImage:
                                DrawNamedImage(_cbUnder, prim);
                                break;
                            case Primitive.PrimitiveType.ImagePolygon:
                                DrawImagePolygon(_cbUnder, prim);
                                break;
                            case Primitive.PrimitiveType.Angle:
                                // The angle glyph has no geometry of its own; CreateAnglePath
                                // appends its strokes to the primitive's path before it is drawn.
                                CreateAnglePath(prim);
                                DrawPath(_cbUnder, prim);
                                break;
                            case Primitive.PrimitiveType.Polygon:
                            // Unrecognised types fall through and are drawn as paths.
                            default:
                                DrawPath(_cbUnder, prim);
                                break;
                        }
                    }
                }
            }
            // Clearing here means each render draws only what was queued since the previous one.
            _primitives.Clear();

            _cb.RestoreState();
            _cbUnder.RestoreState();
        }

        /// <summary>
        /// Writes one line at the content area's bottom-left, raised by the text's
        /// ascent-plus-descent height; it uses the default font and an unflipped text matrix,
        /// unlike the other text calls here.
        /// </summary>
        override public void DrawTextDirect(string text, float fontSize, RenderBase2d.TextPosition position)
        {
            BaseFont bf = _defaultBaseFont;
            float charHt = bf.GetAscentPoint(text, fontSize) - bf.GetDescentPoint(text, fontSize);

            float x = _cb.PdfDocument.Left;
            float y = _cb.PdfDocument.Bottom + charHt;

            _cb.BeginText();
            _cb.SetFontAndSize(bf, fontSize);
            _cb.SetTextMatrix(1, 0, 0, 1, x, y);
            _cb.ShowText(text);
            _cb.EndText();
        }
        /// <summary>
        /// Draws a title block and then the roof annotation table on the top layer; the table text
        /// is split into rows and columns by DrawRoofAnnotationText.
        /// </summary>
        override public void RenderRoofAnnotation(string sketchName, string levelName, string roofAnnotation,
                                                  bool isMetric, object logo, string footerText)
        {
            string title = string.Format("{4} {0}: {1}, {2}: {3}", RC.GetStr("SKETCH"), sketchName, RC.GetStr("LEVEL"),
                                         levelName, RC.GetStr("PDF_ROOF_ANNOTATION"));
            DrawTitle(_cb, title, logo as Image, footerText);
            DrawRoofAnnotationText(_cb, roofAnnotation, isMetric);
        }

        /// <summary>
        /// Lays out rows of '|'-separated cells in up to four columns, the last three
        /// right-aligned. Scale, font size and angle are swapped to fixed values (0.02, 10 points,
        /// 0) for measuring and restored at the end. pos tracks the right edge of the current row,
        /// and offsetDir starts as the table width so pos minus offsetDir is the left edge.
        /// </summary>
        private void DrawRoofAnnotationText(PdfContentByte cb, string fmtText, bool isMetric)
        {
            BaseFont bf = _defaultBaseFont;
            List<string> lines = new List<string>();
            double charHt, whiteSpace;
            PointD pos = PointD.Origin;
            PointD offsetDir = new PointD(1.0, 0.0, 0.0);

            SysCore.ParseMultiLineText(fmtText, lines);

            _font_roof_annotation = (float)10.0;
            double maxWidth;
            double[] maxWidth2;

            float origFontSize = _fontSize;
            double origAngle = _fontAngle;
            double origScaleX = _scaleX;
            double origScaleY = _scaleY;
            _scaleX = SCALE_ROOF_ANNOTATION;
            _scaleY = SCALE_ROOF_ANNOTATION;
            _fontAngle = 0.0;
            _fontSize = _font_roof_annotation;
            // GetTextSize returns sizes divided by the scale, so multiplying by _scaleY converts
            // the height back to points.
            GetTextSize("Any Text", out whiteSpace, out charHt);
            charHt *= _scaleY;

            // maxWidth2 holds the widest cell of each column and maxWidth their sum plus two
            // column gaps, both in model units until scaled below.
            AdjustRoofAnnotationBoundingCubeWidth(fmtText, out maxWidth, out maxWidth2);
            maxWidth *= _scaleX;
            for (int ii = 0; ii < 4; ++ii)
                maxWidth2[ii] *= _scaleX;

            // Centres the table horizontally, then moves pos to its right edge. Example: a
            // 792-point page and a 300-point table start at x 246, and pos ends at 546.
            pos = new PointD((cb.PdfDocument.PageSize.Width - maxWidth) / 2,
                             cb.PdfDocument.TopMargin + TITLE_LINE_OFFSET + charHt, pos.Z);
            offsetDir = offsetDir.Multiply(maxWidth);
            pos = pos.Add(offsetDir);

            double spaceBetweenCols = GetRoofAnnotationSpaceBetweenColumns();

            for (int ii = 0; ii < lines.Count; ++ii)
            {
                string data = lines[ii];
                // Rows at index 1 and at the last index get a rule one text height above their
                // baseline.
                if (ii == 1 || ii == lines.Count - 1)
                {
                    // underline first and last row totals
                    cb.SaveState();
                    cb.MoveTo((float)pos.X, (float)(pos.Y - charHt));
                    cb.LineTo((float)(pos.X - offsetDir.X), (float)(pos.Y - charHt));
                    cb.Stroke();
                    cb.RestoreState();
                }
                string[] dataCols = data.Split("|".ToCharArray());
                string colName = dataCols.Length < 1 ? "" : dataCols[0];
                string colData = dataCols.Length < 2 ? "" : dataCols[1];
                string colM = "";
                string colEa = "";
                // Imperial rows carry a third and fourth column, metric rows only a third; in both
                // cases the last row drops its final column.
                if (!isMetric)
                {
                    colM = dataCols.Length < 3 ? "" : dataCols[2];
                    if (ii != lines.Count - 1)
                        colEa = dataCols.Length < 4 ? "" : dataCols[3];
                }
                else
                {
                    if (ii != lines.Count - 1)
                        colM = dataCols.Length < 3 ? "" : dataCols[2];
                }

                cb.BeginText();
                cb.SetFontAndSize(bf, _fontSize);
                // column 1
                PointD cnt = pos.Subtract(offsetDir);
                // The -1 in the text matrix cancels the page flip so glyphs read upright.
                cb.SetTextMatrix(1, 0, 0, -1, (float)cnt.X, (float)cnt.Y);
                cb.ShowText(colName);
                // column 2
                cnt = pos;
                PointD offsetDir2 = new PointD(1.0, 0.0, 0.0);
                offsetDir2 = offsetDir2.RotateXY((_fontAngle).ToTurnDegrees());
                whiteSpace = spaceBetweenCols;
                whiteSpace *= _scaleX;
                // Column 2 ends left of the widths of columns 3 and 4 plus two gaps; subtracting
                // the text's own width right-aligns it there.
                offsetDir2 = offsetDir2.Multiply(maxWidth2[2] + maxWidth2[3] + whiteSpace * 2);
                cnt = cnt.Subtract(offsetDir2);
                GetTextSize(colData, out whiteSpace, out charHt);
                whiteSpace *= _scaleX;
                whiteSpace /= _font_scale_factor; // Over correct
                cb.SetTextMatrix(1, 0, 0, -1, (float)(cnt.X - whiteSpace), (float)cnt.Y);
                cb.ShowText(colData);
                // column 3 (English Units)
                if (!isMetric || ii != lines.Count)
                {
                    cnt = pos;
                    offsetDir2 = new PointD(1.0, 0.0, 0.0);
                    offsetDir2 = offsetDir2.RotateXY((_fontAngle).ToTurnDegrees());
                    whiteSpace = spaceBetweenCols;
                    whiteSpace *= _scaleX;
                    whiteSpace /= _font_scale_factor; //Over correct
                    // Column 3 ends one gap plus column 4's width left of the right edge.
                    offsetDir2 = offsetDir2.Multiply(maxWidth2[3] + whiteSpace);
                    cnt = cnt.Subtract(offsetDir2);
                    GetTextSize(colM, out whiteSpace, out charHt);
                    whiteSpace *= _scaleX;
                    whiteSpace /= _font_scale_factor; // Over correct
                    cb.SetTextMatrix(1, 0, 0, -1, (float)(cnt.X - whiteSpace), (float)cnt.Y);
                    cb.ShowText(colM);
                }
                //  colum 4 (English Units)
                if (!isMetric && colEa.Length > 0)
                {
                    GetTextSize(colEa, out whiteSpace, out charHt);
                    whiteSpace *= _scaleX;
                    whiteSpace /= _font_scale_factor; // Over correct
                    // Column 4 is right-aligned on the table's right edge.
                    cb.SetTextMatrix(1, 0, 0, -1, (float)(pos.X - whiteSpace), (float)pos.Y);
                    cb.ShowText(colEa);
                }

                cb.EndText();

                if (ii + 1 < lines.Count)
                {
                    // The row step is the text direction turned 90 degrees; with angle 0 it points
                    // down the flipped page, by the text height plus PTS_GAP_ROOF_ANNOTATION.
                    offsetDir = new PointD(1.0, 0.0, 0.0);
                    offsetDir = offsetDir.RotateXY((_fontAngle).ToTurnDegrees());
                    offsetDir = offsetDir.RotateXY((90.0).ToTurnDegrees());
                    // charHt here is the height of the last measured cell, converted to points.
                    charHt *= _scaleY;
                    offsetDir = offsetDir.Multiply(charHt + PTS_GAP_ROOF_ANNOTATION);

                    pos = pos.Add(offsetDir);
                }
            }

            // Restoring the caller's scale and font state keeps later measuring on the page's
            // fitted scale.
            _fontSize = origFontSize;
            _fontAngle = origAngle;
            _scaleX = origScaleX;
            _scaleY = origScaleY;
        }

        /// <summary>
        /// Width of five spaces at the current font and scale, in model units, used as the gap
        /// between columns.
        /// </summary>
        double GetRoofAnnotationSpaceBetweenColumns()
        {
            double row, col;
            GetTextSize("     ", out row, out col);
            return row;
        }

        /// <summary>
        /// Measures every cell and keeps the widest width for each column index; GetTextSize's
        /// first out value is the width, though it lands in a variable named charHt. A row with
        /// fewer cells leaves the other columns' maxima unchanged.
        /// </summary>
        void AdjustRoofAnnotationBoundingCubeWidth(string fmtText, out double maxTotalWidth, out double[] maxWidth)
        {
            double[] max = new double[4];
            List<string> lines = new List<string>();
            SysCore.ParseMultiLineText(fmtText, lines);

            double charHt, whiteSpace;
            for (int ii = 0; ii < lines.Count; ++ii)
            {
                string data = lines[ii];

                string[] dataCols = data.Split("|".ToCharArray());

                for (int jj = 0; jj < dataCols.Length; ++jj)
                {
                    string colData = dataCols[jj];
                    GetTextSize(colData, out charHt, out whiteSpace);
                    if (charHt > max[jj])
                        max[jj] = charHt;
                }
            }

            double totalW = max[0] + max[1] + max[2] + max[3];
            double spaceBetweenCols = GetRoofAnnotationSpaceBetweenColumns();
            totalW += spaceBetweenCols * 2;

            maxTotalWidth = totalW;
            maxWidth = max;
        }

        /// <summary>
        /// Closes the PdfDocument behind the top layer, which writes out the file opened by Start;
        /// call it after the last page is drawn.
        /// </summary>
        override public void EndDocument()
        {
            _cb.PdfDocument.Close();
        }

        /// <summary>
        /// Concatenates every page of each source file into destinationFile, in order. Each page
        /// keeps its own rotated size, and pages rotated 90 or 270 degrees are placed with a
        /// quarter-turn matrix. Progress goes to the console; any exception, such as an empty
        /// sourceFiles array, is printed to standard error instead of thrown.
        /// </summary>
        public void MergeFiles(string destinationFile, string[] sourceFiles)
        {
            try
            {
                int f = 0;
                // we create a reader for a certain document 
                PdfReader reader = new PdfReader(sourceFiles[f]);
                // we retrieve the total number of pages 
                int n = reader.NumberOfPages;
                Console.WriteLine("There are " + n + " pages in the original file.");
                // step 1: creation of a document-object 
                iTextSharp.text.Document document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
                // step 2: we create a writer that listens to the document 
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(destinationFile, FileMode.Create));
                // step 3: we open the document 
                document.Open();
                PdfContentByte cb = writer.DirectContent;
                // step 4: we add content 
                // loop over the documents you want to concatenate 
                while (f < sourceFiles.Length)
                {
                    // PdfReader page numbers start at 1, so p is incremented before it is used.
                    int p = 0;
                    while (p < n)
                    {
                        p++;
                        // Setting the size before NewPage gives the new page this source page's
                        // dimensions.
                        document.SetPageSize(reader.GetPageSizeWithRotation(p));
                        document.NewPage();
                        PdfImportedPage page = writer.GetImportedPage(reader, p);
                        int rotation = reader.GetPageRotation(p);
                        if (rotation == 90 || rotation == 270)
                        {
                            // Matrix (0,-1,1,0) turns the imported page a quarter turn, and
                            // translating by the page height moves it back onto the page.
                            cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(p).Height);
                        }
                        else
                        {
                            cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                        }
                        Console.WriteLine("Processed page " + p);
                    }
                    f++;
                    // The next reader is opened only while files remain; the final reader is
                    // closed after the document.
                    if (f < sourceFiles.Length)
                    {
                        reader.Close();
                        reader = new PdfReader(sourceFiles[f]);
                        // we retrieve the total number of pages 
                        n = reader.NumberOfPages;
                        Console.WriteLine("There are " + n + " pages in the original file.");
                    }
                }
                // step 5: we close the document 
                document.Close();
                reader.Close();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Draws the title block on the given layer: a rule across the margins at TopMargin + 30,
        /// the title centred at TopMargin in 12-point text, an optional logo at the top right and
        /// an optional footer centred TopMargin above the page bottom. ComputeScaleFactor runs
        /// first, updating the base class's page scale.
        /// </summary>
        private void DrawTitle(PdfContentByte cb, string text, Image logo, string footerText)
        {
            ComputeScaleFactor();

            BaseFont bf = _defaultBaseFont;

            cb.SaveState();
            cb.MoveTo(cb.PdfDocument.LeftMargin, cb.PdfDocument.TopMargin + TITLE_LINE_OFFSET);
            cb.LineTo(cb.PdfDocument.PageSize.Width - cb.PdfDocument.RightMargin, cb.PdfDocument.TopMargin + TITLE_LINE_OFFSET);
            cb.Stroke();
            cb.RestoreState();

            // title
            cb.BeginText();
            cb.SetFontAndSize(bf, TITLE_OFFSET);
            float titleLen = bf.GetWidthPoint(text, TITLE_OFFSET);
            // Centring: half the page width minus half the measured text width.
            float titleX = (cb.PdfDocument.PageSize.Width / 2) - titleLen / 2;
            float titleY = cb.PdfDocument.TopMargin;
            cb.SetTextMatrix(1, 0, 0, -1, titleX, titleY);
            cb.ShowText(text);
            cb.EndText();

            //logo
            if (logo != null)
            {
                float imageHeight = TITLE_LINE_OFFSET;
                // The logo is scaled to 30 points high with its aspect ratio kept; a 200 x 100
                // logo becomes 60 points wide.
                float scaleRatio = (logo.Width * imageHeight) / logo.Height;
                // Placed a left-margin's distance in from the page's right edge, one title step
                // above the title baseline.
                PointD imagePos = new PointD(cb.PdfDocument.PageSize.Width - cb.PdfDocument.LeftMargin - scaleRatio, titleY - TITLE_OFFSET, 0.0);
                DrawImagePNG(cb, logo, imagePos, scaleRatio, imageHeight);
            }

            // bottom title
            if (!string.IsNullOrEmpty(footerText))
            {
                cb.BeginText();
                cb.SetFontAndSize(bf, TITLE_OFFSET);
                float bottomTitleLen = bf.GetWidthPoint(footerText, TITLE_OFFSET);
                float bottomTitleX = (cb.PdfDocument.PageSize.Width / 2) - bottomTitleLen / 2;
                float bottomTitleY = cb.PdfDocument.PageSize.Height - cb.PdfDocument.TopMargin;
                cb.SetTextMatrix(1, 0, 0, -1, bottomTitleX, bottomTitleY);
                cb.ShowText(footerText);
                cb.EndText();
            }
        }

        /// <summary>
        /// Draws one line of text with a y-flipped text matrix so glyphs read upright in the
        /// flipped page space; (x, y) is the baseline start.
        /// </summary>
        public void DrawText(PdfContentByte cb, string text, BaseFont bf, float fontSize, float x, float y)
        {
            cb.BeginText();
            cb.SetFontAndSize(bf, fontSize);
            cb.SetTextMatrix(1, 0, 0, -1, x, y);
            cb.ShowText(text);
            cb.EndText();
        }

        /// <summary>
        /// Measures text in model units for the base class. The font size is scaled by the font
        /// factor (a negative size becomes 10), measured in points with the default font, rounded
        /// up, then divided by the scale. Example: size 10 and factor 1.2 give 12 points; a width
        /// of 30.4 rounds up to 31, and at scale 0.02 it becomes 1550. Zero sizes come back when
        /// there is no Graphics or the scale is 0, and results above int.MaxValue are clamped.
        /// </summary>
        override public void GetTextSize(string text, out double textWidth, out double textHeight)
        {
            if (_g == null)
            {
                textWidth = textHeight = 0;
                return;
            }

            float curFontSize = _fontSize;
            // Both factors are recomputed on every call, so measurements follow the current scale
            // and object count.
            ComputeScaleFactor();
            CalculateFontScaleFactor();
            _fontSize = _fontSize < 0 ? 10.0f : _fontSize;

            _fontSize *= _font_scale_factor;
            if (SktMath.DoubleEQ(_scaleX, 0.0, 0.000001) || SktMath.DoubleEQ(_scaleY, 0.0, 0.000001))
            {
                textWidth = textHeight = 0;
            }
            else
            {
                BaseFont tempBf = _defaultBaseFont;
                float width = tempBf.GetWidthPoint(text, _fontSize);
                float height = tempBf.GetAscentPoint(text, _fontSize) - tempBf.GetDescentPoint(text, _fontSize);
                int w = (int)Math.Ceiling(width);
                int h = (int)Math.Ceiling(height);
                double wd = w / _scaleX;
                double hd = h / _scaleY;
                textWidth = wd > int.MaxValue ? int.MaxValue : SktMath.RoundDoubleToInt(wd);
                textHeight = hd > int.MaxValue ? int.MaxValue : SktMath.RoundDoubleToInt(hd);
            }
            // _fontSize is put back so the scaling applied here does not accumulate across calls.
            _fontSize = curFontSize;
        }

        /// <summary>
        /// Draws a text primitive on the top layer in its pen colour. prim.Point is treated as the
        /// top of the text, so the baseline is moved down by one text height measured with an 'A'.
        /// For angled text the matrix rotates by the negative angle with the y flip folded in, and
        /// the height offset is rotated with it.
        /// </summary>
        private void DrawText(PdfContentByte cb, Primitive prim)
        {
            float curFontSize = _fontSize;
            try
            {
                _fontSize = prim.FontSize;

                double charHt, whiteSpace;
                GetTextSize("A", out whiteSpace, out charHt);

                // GetTextSize restored _fontSize, so the font factor is applied again here for
                // drawing.
                _fontSize *= _font_scale_factor;
                BaseFont bf = _defaultBaseFont;
                cb.BeginText();
                cb.SetRgbColorFill(SysCore.GetRed(prim.PenColor), SysCore.GetGreen(prim.PenColor), SysCore.GetBlue(prim.PenColor));
                cb.SetFontAndSize(bf, _fontSize);

                float x = (float)prim.Point.X + _centerOffsetX;
                float y = (float)prim.Point.Y + _centerOffsetY;
                charHt *= _scaleY;

                if (SktMath.DoubleEQ(prim.Angle, 0.0))
                {
                    cb.SetTextMatrix(1f, 0f, 0f, -1f, x, y + (float)charHt);
                }
                else
                {
                    double radians = -(prim.Angle) * (Math.PI / 180.0);
                    float t_cos = (float)Math.Cos(radians);
                    float t_sin = (float)Math.Sin(radians);
                    double degrees = (prim.Angle) * (Math.PI / 180.0);
                    float yoff = (float)charHt * (float)Math.Sin(degrees);
                    float xoff = (float)charHt * (float)Math.Cos(degrees);
                    cb.SetTextMatrix(t_cos, t_sin, t_sin, -t_cos, x + yoff, y + xoff);
                }
                cb.ShowText(prim.Text);
                cb.SetTextMatrix(0, 0);
                cb.EndText();
            }
            catch (Exception)
            {
            }
            // Runs even after a swallowed exception, so the primitive's size never carries into
            // later text.
            _fontSize = curFontSize;
        }

        /// <summary>
        /// Builds the primitive's path, then fills and/or strokes it on the lower layer according
        /// to its fill type and style; any exception skips the primitive.
        /// </summary>
        private void DrawPath(PdfContentByte cbUnder, Primitive prim)
        {
            try
            {
                SetUpPath(prim, cbUnder);

                // Filling needs both a fill type and a fill style other than none. With RFT_BOTH
                // the outline takes the pen colour; otherwise it takes the fill colour so the edge
                // matches the fill.
                if (prim.RenderFillType != RenderFillType.RFT_NONE && (int)prim.FillStyle != (int)RenderFillStyle.RFS_NONE)
                {
                    if (prim.RenderFillType == RenderFillType.RFT_BOTH)
                    {
                        cbUnder.SetColorStroke(new iTextSharp.text.BaseColor(SysCore.GetRed(prim.PenColor), SysCore.GetGreen(prim.PenColor), SysCore.GetBlue(prim.PenColor)));
                    }
                    else
                    {
                        cbUnder.SetColorStroke(new iTextSharp.text.BaseColor(SysCore.GetRed(prim.FillColor), SysCore.GetGreen(prim.FillColor), SysCore.GetBlue(prim.FillColor)));
                    }

                    cbUnder.SetRgbColorFill(SysCore.GetRed(prim.FillColor), SysCore.GetGreen(prim.FillColor), SysCore.GetBlue(prim.FillColor));

                    cbUnder.FillStroke();
                }

                // Every type except RFT_FILL also strokes in the pen colour.
                if (prim.RenderFillType != RenderFillType.RFT_FILL)
                {
                    cbUnder.SetColorStroke(new iTextSharp.text.BaseColor(SysCore.GetRed(prim.PenColor), SysCore.GetGreen(prim.PenColor), SysCore.GetBlue(prim.PenColor)));
                    cbUnder.Stroke();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Places a System.Drawing image at pos with a given size; the title block uses it for the
        /// logo. The flip is undone around AddImage because image placement works from the
        /// lower-left corner, then reapplied afterwards.
        /// </summary>
        private void DrawImagePNG(PdfContentByte cbUnder, Image imagePNG, PointD pos, float width, float height)
        {
            try
            {
                if (imagePNG == null)
                    return;

                iTextSharp.text.Image img = GetPdfImage(imagePNG);

                // flip the axes around
                float pageHeight = 0;
                if (_cb != null && _cbUnder != null)
                {
                    pageHeight = _cb.PdfDocument.PageSize.Height;
                    _cb.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                    _cbUnder.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                }

                // Converts the top-left pos to a lower-left corner: with page height 612, pos.Y 24
                // and height 30 it gives 558.
                img.SetAbsolutePosition((float)pos.X, pageHeight - ((float)pos.Y + height));

                // ScalePercent takes percentages of the native size, so an image 120 units wide
                // drawn 60 points wide is scaled to 50%.
                float widthPercent = 100f * Math.Abs(width / img.Width);
                float heightPercent = 100f * Math.Abs(height / img.Height);

                img.ScalePercent(widthPercent, heightPercent);

                cbUnder.AddImage(img);

                if (_cb != null && _cbUnder != null)
                {
                    _cb.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                    _cbUnder.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws an image primitive whose Image holds encoded bytes, on the lower layer. The
        /// projected point is the top-left corner; it is converted to a lower-left corner in
        /// unflipped space by subtracting it and the image height from the page height. The flip is
        /// undone around AddImage as in DrawImagePNG.
        /// </summary>
        private void DrawImage(PdfContentByte cbUnder, Primitive prim)
        {
            try
            {
                if (prim.Image.Image == null)
                    return;
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(prim.Image.Image as byte[]);

                float pageHeight = 0;
                if (_cb != null && _cbUnder != null)
                {
                    pageHeight = _cb.PdfDocument.PageSize.Height;
                    _cb.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                    _cbUnder.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                }

                PointD projPt = Project(prim.Point);
                float x = (float)projPt.X + _centerOffsetX;
                float y = (float)projPt.Y + _centerOffsetY;
                y = pageHeight - y - prim.Height;

                // For a rotated image, a quad centred on the origin is rotated by the negative
                // angle. The movement of its first corner, and any negative extent of its bounding
                // box after it is moved into the positive quadrant, are subtracted from the
                // position before the image itself is rotated.
                if (!SktMathExt.EQ(prim.Angle, 0.0) && !SktMathExt.EQ(prim.Angle, 360.0))
                {
                    float halfW = (0.5f) * prim.Width;
                    float halfH = (0.5f) * prim.Height;

                    //Compute Center Of Rotation
                    PointD tl = new PointD(-halfW, halfH, 0);
                    PointD tr = new PointD(halfW, halfH, 0);
                    PointD bl = new PointD(halfW, -halfH, 0);
                    PointD br = new PointD(-halfW, -halfH, 0);
                    Polygon pg = new Polygon();
                    pg.SetAsQuad(tl, tr, bl, br);
                    pg.RotateXY((-prim.Angle).ToTurnDegrees());

                    PointD pt1 = pg.GetPoint(0);
                    double xoff = pt1.X - tl.X;
                    double yoff = pt1.Y - tl.Y;

                    //Apply the offsets for this rotation
                    x -= (float)xoff;
                    y -= (float)yoff;

                    PointD offset = new PointD(halfW, halfH, 0);
                    pg.Translate(offset);
                    //Compute Origin To Zero
                    PointD botLeft = new PointD();
                    PointD topRt = new PointD();
                    BoundingCube pgCube = pg.GetBoundingCube();
                    botLeft = pgCube.Lo;
                    topRt = pgCube.Hi;
                    double xshift = (botLeft.X < 0) ? -botLeft.X : 0;
                    double yshift = (botLeft.Y < 0) ? -botLeft.Y : 0;
                    x -= (float)xshift;
                    y -= (float)yshift;

                    img.RotationDegrees = (float)-prim.Angle;
                }

                img.SetAbsolutePosition(x, y);	//Lower left corner

                float width = 100f * Math.Abs((prim.Width) / img.Width);
                float height = 100f * Math.Abs((float)(prim.Height) / img.Height);

                img.ScalePercent(width, height);

                cbUnder.AddImage(img);

                if (_cb != null && _cbUnder != null)
                {
                    _cb.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                    _cbUnder.ConcatCtm(1, 0, 0, -1, 0, pageHeight);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Draws a named image from the base class's image store at the primitive's projected
        /// point. Unlike DrawImage it goes through PdfDocument.Add rather than the layer, and its
        /// position offset uses a measured text height scaled by the image's percentages.
        /// </summary>
        private void DrawNamedImage(PdfContentByte cbUnder, Primitive prim)
        {
            try
            {
                Image bitmapImage = GetImage(prim.ImageName);
                iTextSharp.text.Image pdfImage = GetPdfImage(bitmapImage);

                PointD projPt = Project(prim.Point);
                float x = (float)projPt.X + _centerOffsetX;
                float y = (float)projPt.Y + _centerOffsetY;

                double charHt, whiteSpace;
                GetTextSize("Any Text", out whiteSpace, out charHt);
                charHt *= _scaleY;

                // Percentages of the bitmap's pixel size: a primitive 50 wide over a 100-pixel
                // bitmap gives 50.
                float width = (float)prim.Width * 100 / bitmapImage.Size.Width;
                float height = (float)prim.Height * 100 / bitmapImage.Size.Height;
                double radians = prim.Angle * (Math.PI / 180.0);
                float yoff = (float)charHt * (float)Math.Sin(radians) * width / 100f;
                float xoff = (float)charHt * (float)Math.Cos(radians) * height / 100f;
                // Subtracting from the page height converts the flipped y to PDF's bottom-up
                // space.
                pdfImage.SetAbsolutePosition(x + yoff, ((iTextSharp.text.Rectangle)cbUnder.PdfDocument.PageSize).Height - (y + xoff));

                pdfImage.ScalePercent(width, height);

                pdfImage.Rotation = (float)((prim.Angle) * (Math.PI / 180.0));

                cbUnder.PdfDocument.Add(pdfImage);
            }

            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The image as a PDF image, passed as PNG bytes (iTextSharp.LGPLv2.Core takes no
        /// System.Drawing image).
        /// </summary>
        private static iTextSharp.text.Image GetPdfImage(Image image)
        {
            // ToArray copies the PNG bytes, so the stream can be disposed when the method returns.
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return iTextSharp.text.Image.GetInstance(ms.ToArray());
            }
        }

        /// <summary>
        /// Fills the primitive's path with a tiling pattern made from its named image, one tile per
        /// image at its scaled size, and strokes the outline.
        /// </summary>
        private void DrawImagePolygon(PdfContentByte cbUnder, Primitive prim)
        {
            try
            {
                Image bitmapImage = GetImage(prim.ImageName);
                iTextSharp.text.Image pdfImage = GetPdfImage(bitmapImage);

                PdfPatternPainter pattern = cbUnder.CreatePattern(pdfImage.ScaledWidth, pdfImage.ScaledHeight,
                                                                  pdfImage.ScaledWidth, pdfImage.ScaledHeight);

                pattern.AddImage(pdfImage, pdfImage.ScaledWidth, 0, 0, pdfImage.ScaledHeight, 0, 0);
                pattern.SetPatternMatrix(1, 0, 0, 1, 60, 60);

                // The pattern fill is set first; SetUpPath does not change the fill colour, so
                // FillStroke paints with the pattern.
                cbUnder.SetPatternFill(pattern);
                SetUpPath(prim, cbUnder);
                cbUnder.FillStroke();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Translates the primitive's GDI+ path into PDF path operators, shifted by the centring
        /// offsets, with round caps and joins at the pen width. GDI+ stores one type byte per
        /// point, and pointsIdx walks PathPoints alongside the type bytes. Type bytes not listed
        /// draw nothing.
        /// </summary>
        private void SetUpPath(Primitive prim, PdfContentByte cb)
        {
            cb.NewPath();
            cb.SetLineWidth(prim.PenWidth);
            cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
            cb.SetLineJoin(PdfContentByte.LINE_JOIN_ROUND);

            GraphicsPath gpath = GetPath(prim);
            if (gpath == null) return;

            int pointsIdx = 0;
            for (int idx = 0; idx < gpath.PathTypes.Length; idx++)
            {
                byte type = gpath.PathTypes[idx];
                switch (type)
                {
                    case 0x00: // PathPointTypeStart
                        cb.MoveTo(gpath.PathPoints[pointsIdx].X + _centerOffsetX, gpath.PathPoints[pointsIdx].Y + _centerOffsetY);
                        ++pointsIdx;
                        break;

                    case 0x01: // PathPointTypeLine
                        cb.LineTo(gpath.PathPoints[pointsIdx].X + _centerOffsetX, gpath.PathPoints[pointsIdx].Y + _centerOffsetY);
                        ++pointsIdx;
                        break;

                    case 0x03: // PathPointTypeBezier (control points are in the next two indeices)
                        cb.CurveTo(gpath.PathPoints[pointsIdx + 0].X + _centerOffsetX, gpath.PathPoints[pointsIdx + 0].Y + _centerOffsetY,   // Start control handle
                                   gpath.PathPoints[pointsIdx + 1].X + _centerOffsetX, gpath.PathPoints[pointsIdx + 1].Y + _centerOffsetY,   // End control handle
                                   gpath.PathPoints[pointsIdx + 2].X + _centerOffsetX, gpath.PathPoints[pointsIdx + 2].Y + _centerOffsetY);  // End point

                        // One Bezier segment uses three points and three type bytes; idx skips the
                        // two bytes the loop has not yet visited.
                        pointsIdx += 3;
                        idx += 2;
                        break;

                    case 0x81: // END PathPointTypeLine ORed with PathPointTypeCloseSubpath
                        cb.LineTo(gpath.PathPoints[pointsIdx].X + _centerOffsetX, gpath.PathPoints[pointsIdx].Y + _centerOffsetY);
                        cb.ClosePath();
                        ++pointsIdx;
                        break;
                    default:
                        break;
                }
            }
            // Disposed once its points are copied; when GetPath returns null nothing is drawn,
            // though the line settings above still apply.
            gpath.Dispose();
        }

        /// <summary>
        /// this calculates the path for the angle
        /// glyph ^
        /// </summary>
        /// <param name="prim"></param>
        private void CreateAnglePath(Primitive prim)
        {
            // Glyph points are laid out in a 25-unit design box relative to refPoint. The
            // transform scales them by Width/25 and Height/25 about refPoint, then rotates them by
            // the negative angle; for example, Width 50 stretches the 16-unit segments to 32. Each
            // call appends five two-point figures to the primitive's path.
            PointD refPoint = prim.Point;
            Transform angleXform = new Transform();
            PointD scale = new PointD(prim.Width / 25.0, prim.Height / 25.0, 1.0);

            PointD negRefPt = refPoint.Negate();
            angleXform.Translate(negRefPt);
            angleXform.Scale(scale);
            angleXform.RotateXY((-prim.Angle).ToTurnDegrees());
            angleXform.Translate(refPoint);

            // Left angle segment
            PointD[] pts1 = new PointD[2];
            pts1[0] = refPoint.NoZ();
            pts1[1] = new PointD(refPoint.X - 16, refPoint.Y + 10, 0.0);
            pts1[0] = angleXform.Matrix.Transform(pts1[0]);
            pts1[1] = angleXform.Matrix.Transform(pts1[1]);
            PathItem pi1 = new PathItem(PathItemType.Lines, pts1);
            Figure fig1 = new Figure();
            fig1.Add(pi1);
            prim.Path.Figures.Add(fig1);

            // Bottom horizontal line
            PointD[] pts2 = new PointD[2];
            pts2[0] = new PointD(refPoint.X - 16, refPoint.Y + 10, 0.0);
            pts2[1] = new PointD(refPoint.X, refPoint.Y + 10, 0.0);
            pts2[0] = angleXform.Matrix.Transform(pts2[0]);
            pts2[1] = angleXform.Matrix.Transform(pts2[1]);
            PathItem pi2 = new PathItem(PathItemType.Lines, pts2);
            Figure fig2 = new Figure();
            fig2.Add(pi2);
            prim.Path.Figures.Add(fig2);

            // Right angle segment
            PointD[] pts3 = new PointD[2];
            pts3[0] = new PointD(refPoint.X - 4, refPoint.Y - 4.0, 0.0);
            pts3[1] = new PointD(refPoint.X - 4 - 16, refPoint.Y - 4.0 + 10, 0.0);
            pts3[0] = angleXform.Matrix.Transform(pts3[0]);
            pts3[1] = angleXform.Matrix.Transform(pts3[1]);
            PathItem pi3 = new PathItem(PathItemType.Lines, pts3);
            Figure fig3 = new Figure();
            fig3.Add(pi3);
            prim.Path.Figures.Add(fig3);

            // Left at left angle end cap joint
            PointD[] pts4 = new PointD[2];
            pts4[0] = new PointD(refPoint.X - 4 + 2, refPoint.Y - 4.0 + 2.0, 0.0);
            pts4[1] = new PointD(refPoint.X - 4 - 2, refPoint.Y - 4.0 - 2.0, 0.0);
            pts4[0] = angleXform.Matrix.Transform(pts4[0]);
            pts4[1] = angleXform.Matrix.Transform(pts4[1]);
            PathItem pi4 = new PathItem(PathItemType.Lines, pts4);
            Figure fig4 = new Figure();
            fig4.Add(pi4);
            prim.Path.Figures.Add(fig4);

            // Left at right angle end cap joint
            PointD[] pts5 = new PointD[2];
            pts5[0] = new PointD(refPoint.X - 4 - 16 + 2, refPoint.Y - 4.0 + 10 + 2.0, 0.0);
            pts5[1] = new PointD(refPoint.X - 4 - 16 - 2, refPoint.Y - 4.0 + 10 - 2.0, 0.0);
            pts5[0] = angleXform.Matrix.Transform(pts5[0]);
            pts5[1] = angleXform.Matrix.Transform(pts5[1]);
            PathItem pi5 = new PathItem(PathItemType.Lines, pts5);
            Figure fig5 = new Figure();
            fig5.Add(pi5);
            prim.Path.Figures.Add(fig5);
        }

        /// <summary>
        /// Maps the view scale to a font multiplier. Fewer than 4 major objects or a scale above
        /// 0.030 give 1.2, and a scale below 0.003 gives 0.5. Otherwise the result is 0.5 + scale x
        /// 25.925928; for example, scale 0.01 gives about 0.76.
        /// </summary>
        private void CalculateFontScaleFactor()
        {
            if (_numMajorObjs < 4)
            {
                _font_scale_factor = MAX_FONT_SCALE_FACTOR;
                return;
            }
            if (_scaleX > MAX_VIEW_SCALE_FACTOR)
            {
                _font_scale_factor = MAX_FONT_SCALE_FACTOR;
                return;
            }
            if (_scaleX < MIN_VIEW_SCALE_FACTOR)
            {
                _font_scale_factor = MIN_FONT_SCALE_FACTOR;
                return;
            }
            _font_scale_factor = MIN_FONT_SCALE_FACTOR + (float)_scaleX * 25.925928f;
        }

        #endregion
    }

}
