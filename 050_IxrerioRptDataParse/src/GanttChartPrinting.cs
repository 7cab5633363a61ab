/*
 * Turns a list of Gantt drawing elements into a multi-page landscape PDF in a temporary file and
 * returns that file's path, or null when it cannot. GeneratePdf scales the elements, hands them to
 * GanttChart to be split into page-sized sections, then draws each section with
 * RenderDrawingElement, topped by an optional company header and closed by a footer. The header is
 * drawn first on each page because the height it returns pushes every element on that page down.
 * CreateGanttChartAndPDF prepares a detail or summary helper from report settings, asks it for the
 * elements and header data, and passes them to GeneratePdf. The _pdfGenerationInProgress flag is
 * set once generation starts and cleared on every later exit path.
 */
#region Using statements

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Color = iTextSharp.text.BaseColor;
using Image = iTextSharp.text.Image;

#endregion

namespace Ixrerio.Rpt.DataParse
{
    /// <summary>
    /// Class for Printing GanttCharts and creating PDF files.
    /// </summary>
    public class GanttChartPrinting
    {
        #region Constants
            /// <summary>
            /// The PDF font
            /// </summary>
            private static readonly Font PdfFont = FontFactory.GetFont("Times-Roman", 10.0f, Color.Black);

            /// <summary>
            /// Padding added to measured text sizes.
            /// </summary>
            private const float TextMargin = .0625f;

            /// <summary>
            /// The size of the PDF margins (in points).
            /// </summary>
            private const float PdfMarginSize = 18.000f;
        #endregion

        #region Fields
            /// <summary>
            /// A reentrance flag.
            /// </summary>
            private bool _pdfGenerationInProgress;
        #endregion

        #region Methods
            /// <summary>
            /// Generates a PDF summary of the specified elements and returns the location of the saved PDF file.
            /// </summary>
            /// <returns></returns>
            [NotNull]
            public String GeneratePdf([NotNull] List<DrawingElement> elements, CompanyHeaderDoc headerDoc, String scheduleName)
            {
                // All element geometry is multiplied by this factor before pagination, so page
                // splits are computed on the shrunken chart.
                const double scale = 0.7000;

                // Some minor scaling
                foreach (var drawingElement in elements)
                {
                    // The scaling changes the caller's elements in place; for example an element
                    // with Left 100 and Width 40 ends up with Left 70 and Width 28.
                    drawingElement.Height *= scale;
                    drawingElement.Width *= scale;
                    drawingElement.Left *= scale;
                    drawingElement.Top *= scale;
                    // CornerRadius is rebuilt rather than edited because each corner is scaled; a
                    // BottomLeft of 10 becomes 7, which later sets the circle radius.
                    var radii = drawingElement.CornerRadius;
                    drawingElement.CornerRadius = new CornerRadius(radii.TopLeft * scale, radii.TopRight * scale, radii.BottomRight * scale, radii.BottomLeft * scale);
                }

                // Don't generate if we're already generating
                if (_pdfGenerationInProgress)
                {
                    // A second call made while one is running returns null without opening a file,
                    // though the elements have already been scaled by then.
                    return null;
                }
                else
                {
                    // From here on, every return path must clear this flag again, or later calls
                    // will keep returning null.
                    _pdfGenerationInProgress = true;
                }

                // Get a temp PDF filename to save to
                String filepath = GetTempFileName(@".pdf");
                // A null temp path is treated as failure, so the flag is cleared before returning.
                if (filepath == null)
                {
                    _pdfGenerationInProgress = false;
                    return null;
                }

                // Actually set the page size
                var size = new Rectangle(
                    0f,
                    0f,
                    Converter.InchesToPoints(Core.Rpt.Data.PageSize.Height),
                    Converter.InchesToPoints(Core.Rpt.Data.PageSize.Width));

                // Open a Document with that size
                var doc = new Document(size, PdfMarginSize, PdfMarginSize, PdfMarginSize, PdfMarginSize);
                // Kept outside the try so the catch block can tell whether the stream was created
                // before closing it.
                FileStream stream = null;
                // Left unassigned here; the catch block always returns, so the writer is assigned
                // whenever execution reaches the rendering loop.
                PdfWriter writer;
                try
                {
                    // Prepare a PDF with that Document
                    stream = new FileStream(filepath, FileMode.Create);
                    // Binds the writer to the document and stream; this must happen before
                    // doc.Open so the writer receives the output.
                    writer = GetPdfWriter(doc, stream);
                    // Rendering below writes to writer.DirectContent, which needs the document to
                    // be open.
                    doc.Open(); // Open the document
                }
                catch
                {
                    // Cleanup runs only if the document managed to open; otherwise nothing is
                    // deleted and only the flag is reset.
                    if (doc.IsOpen())
                    {
                        // A single chunk gives the document content, so closing it can finish
                        // before the partial file is deleted.
                        doc.Add(new Chunk('c'));
                        doc.Close();
                        if (File.Exists(filepath))
                        {
                            // The stream is released before File.Delete so the file is no longer
                            // held open.
                            if (stream != null)
                            {
                                stream.Close();
                                stream.Dispose();
                            }
                            File.Delete(filepath);
                        }
                    }
                    // Cleared last so that a failure in the steps above still ends in a null
                    // return with the flag reset.
                    _pdfGenerationInProgress = false;
                    return null;
                }

                // Abort if null
                if (elements == null)
                {
                    // Same cleanup pattern as above: give the document content, close it, and
                    // remove the half-written file.
                    if (doc.IsOpen())
                    {
                        doc.Add(new Chunk('c'));
                        doc.Close();
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }
                    _pdfGenerationInProgress = false;
                    return null;
                }

                // Split into Row sections
                GanttChart gantt = new GanttChart(elements);
                // The split receives the page minus both margins on each side; for a page 792
                // points wide that leaves 792 - 36 = 756 points across.
                var pages = gantt.SplitIntoPages(doc.PageSize.Width - (2 * PdfMarginSize), doc.PageSize.Height - (2 * PdfMarginSize));
                // SplitIntoPages returns null when there are no top header rows or when the page
                // is not larger than the row header width or top rows height, so no PDF is kept in
                // those cases.
                if (pages == null)
                {
                    // The opened document and temp file are discarded here, exactly as in the
                    // null-elements path.
                    if (doc.IsOpen())
                    {
                        doc.Add(new Chunk('c'));
                        doc.Close();
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }
                    _pdfGenerationInProgress = false;
                    return null;
                }

                // Go through and render each of the rows as a PDF
                var content = writer.DirectContent;
                // Stays 0 when no company header is printed, so elements are placed directly under
                // the top margin.
                float headerHeight = 0;
                foreach (var row in pages)
                {
                    // A header is drawn only when a header document with a non-empty Code is
                    // supplied; it is redrawn on every page.
                    if (headerDoc != null && !string.IsNullOrEmpty(headerDoc.Code))
                    {
                        // The returned height is how far every element on this page is shifted
                        // down.
                        headerHeight = CreateCompanyHeader(headerDoc, content, doc);
                    }

                    // Each section holds rows whose header cell, if any, is drawn before the row's
                    // other elements.
                    foreach (var chartrow in row.Rows)
                    {
                        // Rows may have no header cell, so it is only drawn when present.
                        if (chartrow.Header != null) 
                        {
                            RenderDrawingElement(writer, content, chartrow.Header, headerHeight);
                        }
                        foreach (var drawingElement in chartrow.Elements)
                        {
                            RenderDrawingElement(writer, content, drawingElement, headerHeight);
                        }
                    }
                    // The footer is added before NewPage so its page number matches the page just
                    // filled.
                    CreateFooter(content, doc, scheduleName);
                    // Called after every section, including the last.
                    doc.NewPage();
                }

                // Close the document
                doc.Close();
                // Success path: the flag is cleared and the path of the finished PDF is returned.
                _pdfGenerationInProgress = false;
                return filepath;
            }

            /// <summary>
            /// Creates the footer.
            /// </summary>
            /// <param name="content">The content.</param>
            /// <param name="document">The document.</param>
            /// <param name="scheduleName">Name of the schedule.</param>
            /// <returns></returns>
            private void CreateFooter(PdfContentByte content, Document document, string scheduleName)
            {
                // Unlike PdfFont, this font is fetched without an explicit color.
                var footerPdfFont = FontFactory.GetFont("Times-Roman", 10.0f);
                // Width of date strings
                var scheduleNamePdfFontUsed = footerPdfFont.GetCalculatedBaseFont(false);
                // The schedule name's width widens the left column so the name fits on one line.
                var strWidth = scheduleNamePdfFontUsed.GetWidthPoint(scheduleName, footerPdfFont.Size) + TextMargin;
                // date does not need a width
                var strHeight = scheduleNamePdfFontUsed.GetAscentPoint(scheduleName, footerPdfFont.Size) + TextMargin;
                // Black with zero alpha, set as both stroke and fill before the footer text is
                // written.
                Color col = new Color(0x00, 0x00, 0x00, 0x00);
                content.SetColorStroke(col);
                content.SetColorFill(col);
                // Half the name's width is later taken off the right edge of the date's column.
                var offset = 0.5f * strWidth;

                var column = new ColumnText(content);
                // The schedule name is written left-aligned, starting 20 points in from the left
                // edge near the page bottom.
                column.SetSimpleColumn(new Paragraph(scheduleName, footerPdfFont), 20f, 20f, 100f + strWidth, strHeight, 0f, Element.ALIGN_LEFT);
                column.Go();

                column = new ColumnText(content);
                // The "d" format gives the current date as a short date in the current culture,
                // centered in a column that ends half the name's width short of the page edge.
                column.SetSimpleColumn(new Paragraph(System.DateTime.Now.ToString("d"), footerPdfFont), 20f, 20f, document.PageSize.Width - offset, strHeight, 0f, Element.ALIGN_CENTER);
                column.Go();

                column = new ColumnText(content);
                // The page number comes from the writer's current page, right-aligned 20 points
                // from the page's right edge.
                column.SetSimpleColumn(new Paragraph(string.Format("Page: {0}", content.PdfWriter.CurrentPageNumber), footerPdfFont), 20f, 20f, document.PageSize.Width - 20f, strHeight, 0f, Element.ALIGN_RIGHT);
                column.Go();
            }

            /// <summary>
            /// Creates the company header.
            /// </summary>
            /// <param name="companyHeader">The company header.</param>
            /// <param name="content">The content.</param>
            /// <param name="document">The document.</param>
            /// <returns></returns>
            private static float CreateCompanyHeader(CompanyHeaderDoc companyHeader, PdfContentByte content, Document document)
            {
                // Accumulates the vertical space used by the name and rule so the info text can be
                // placed beneath them.
                float col2Offset = 0;
                // PDF y grows upward, so the header's top is measured down from the page height:
                // page top, less 10 points, less the top margin.
                float headerTopAbsolute = content.PdfDocument.PageSize.Height - 10.0f - content.PdfDocument.TopMargin;
                float imgHeight = 0;
                // The logo is optional; without it imgHeight stays 0 and the text height alone
                // decides the return value.
                if (companyHeader.Image != null)
                {
                    // add image, then image information y offset
                    Image img = Image.GetInstance(companyHeader.Image);
                    // Fits the image within a 75 by 75 point box while keeping its aspect ratio.
                    img.ScaleToFit(75f, 75f);
                    Paragraph p = new Paragraph();
                    p.Add(img);
                    // For example, a logo scaled to 60 points tall reserves 70 points of header
                    // height.
                    imgHeight = img.PlainHeight + 10;
                    // The image goes through the document's flowing layout, unlike the text below,
                    // which is placed at absolute positions on the content layer.
                    document.Add(p);
                }

                // The company name uses 12-point bold Times-Roman; its measured size sets the name
                // column.
                var headerFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD);
                // column 2
                var headerPdfFontUsed = headerFont.GetCalculatedBaseFont(false);
                var strWidth = headerPdfFontUsed.GetWidthPoint(companyHeader.Name, headerFont.Size) + TextMargin;
                var strHeight = headerPdfFontUsed.GetAscentPoint(companyHeader.Name, headerFont.Size) + TextMargin;
                
                // Same zero-alpha black used in the footer, applied to the stroke of the rule
                // drawn below.
                Color col = new Color(0x00, 0x00, 0x00, 0x00);
                content.SetColorStroke(col);
                // set right margin
                var offset = 0.5f * (10 - strHeight);

                // Moves down one text height so the name sits below the header top.
                headerTopAbsolute -= strHeight;
                var column = new ColumnText(content);
                // The name column starts 100 points from the left, leaving room for the logo, and
                // is exactly as wide as the measured name.
                column.SetSimpleColumn(new Paragraph(companyHeader.Name, headerFont), 100f, headerTopAbsolute + offset, 100f + strWidth, headerTopAbsolute + offset, 0f, Element.ALIGN_CENTER);
                column.Go();
                // 18 points of vertical space are reserved for the name line.
                col2Offset += 18f;

                // Draws a half-point-tall rule 5 points under the name, from x 100 to 22 points
                // short of the page's right edge.
                content.Rectangle(100, headerTopAbsolute - 5f, content.PdfDocument.PageSize.Width - 122, 0.5f);
                content.FillStroke();
                // Another 8 points for the rule and gap, making col2Offset 26 before the info
                // block.
                col2Offset += 8f;

                // The info block switches to 10-point regular Times-Roman.
                headerFont = FontFactory.GetFont("Times-Roman", 10.0f);
                headerPdfFontUsed = headerFont.GetCalculatedBaseFont(false);
                strHeight = headerPdfFontUsed.GetAscentPoint(companyHeader.Info, headerFont.Size) + TextMargin;
                // set right margin
                offset = 0.5f * (10 - strHeight);

                // Recomputed from the page top instead of being adjusted, so the info starts 26
                // points below the top margin.
                headerTopAbsolute = content.PdfDocument.PageSize.Height - content.PdfDocument.TopMargin - col2Offset;
                // Create a new paragraph since the custInfo may be bigger than the width, and as such, we need to wrap lines before SetSimpleColumn will work.
                var heading = new Paragraph(companyHeader.Info.Replace("\r", ""), headerFont);
                column = new ColumnText(content);
                // The column is 200 points tall with 10-point leading, so long info text wraps
                // inside it instead of running off the page.
                column.SetSimpleColumn(100f, headerTopAbsolute + offset, content.PdfDocument.PageSize.Width, headerTopAbsolute - 200f, 10.0f, Element.ALIGN_LEFT);
                column.AddText(heading);
                column.Go();

                // Counts info lines by CRLF breaks only, to estimate the block's height.
                string[] str = System.Text.RegularExpressions.Regex.Split(companyHeader.Info, "\r\n");
                // For example, three lines give 3 * 10 + 26 + 5 = 61 points.
                var size = (str.Length * 10) + col2Offset + 5;

                // Returns whichever is taller, text or logo; with 61 points of text and an
                // 85-point image, 85 is returned.
                if (size > imgHeight)
                {
                    return size;
                }
                return imgHeight;
            }

            /// <summary>
            /// Renders out the element.
            /// </summary>
            /// <param name="writer">The writer.</param>
            /// <param name="content">The content.</param>
            /// <param name="element">The element.</param>
            /// <param name="headerHeight">The header height.</param>
            private static void RenderDrawingElement(
                [NotNull] PdfWriter writer, 
                [NotNull] PdfContentByte content, 
                [NotNull] DrawingElement element,
                float headerHeight)
            {
                // Null content or element draws nothing and leaves the graphics state untouched.
                if (content == null || element == null)
                {
                    return;
                }

                // Parse the colorings
                System.Windows.Media.Color backgroundColor = Colors.Black;
                // A solid brush sets the fill directly, keeping its alpha so translucent cells
                // stay translucent.
                var backgroundAsSolidColor = element.Background as SolidColorBrush;
                if (backgroundAsSolidColor != null)
                {
                    var color = backgroundAsSolidColor.Color;
                    backgroundColor = color;
                    content.SetColorFill(new iTextSharp.text.BaseColor(color.R, color.G, color.B, color.A));
                }
                else
                {
                    // A gradient brush becomes an axial shading fill built from its first and last
                    // stops.
                    var backgroundAsGradientBrush = element.Background as GradientBrush;
                    if (backgroundAsGradientBrush != null)
                    {
                        var gradient = GetGradientPattern(writer, element, content, backgroundAsGradientBrush, headerHeight);
                        content.SetShadingFill(gradient);

                        // The gradient is converted back to a WPF color only so its alpha can set
                        // fill opacity below.
                        backgroundColor = GanttChartColor.GetColorFromInt((new ShadingColor(gradient)).ToArgb());
                    }
                    else
                    {
                        // Any other brush, or none, gives a fully transparent white fill, so the
                        // cell draws at most its border.
                        backgroundColor = System.Windows.Media.Color.FromArgb(0, 0, 0, 0);
                        content.SetColorFill(new iTextSharp.text.BaseColor(255, 255, 255, 0));
                    }
                }

                // A non-solid or missing border brush gives a transparent stroke, so no visible
                // border is drawn.
                Color borderColor = Color.Black;
                System.Windows.Media.Color windowsBorderColor = Colors.Black;
                var borderAsSolidColor = element.BorderBrush as SolidColorBrush;
                if (borderAsSolidColor != null)
                {
                    windowsBorderColor = borderAsSolidColor.Color;
                    borderColor = new iTextSharp.text.BaseColor(windowsBorderColor.R, windowsBorderColor.G, windowsBorderColor.B, windowsBorderColor.A);
                }
                else
                {
                    windowsBorderColor = System.Windows.Media.Color.FromArgb(0, 0, 0, 0);
                    borderColor = new iTextSharp.text.BaseColor(0, 0, 0, 0);
                }

                // The stroke color must be set before FillStroke for the border to use it.
                content.SetColorStroke(borderColor);

                // Setup the state used to render the shapae
                PdfGState gs = new PdfGState();
                // The alpha channel maps to opacity from 0 to 1; an alpha of 128 gives about 0.5.
                gs.FillOpacity = backgroundColor.A / 255f;
                gs.StrokeOpacity = windowsBorderColor.A / 255f;

                // Try (badly called because this is not a try block, but iText convention) to draw the shape
                content.SaveState();
                // Applied inside SaveState so the opacity settings end with this element at
                // RestoreState.
                content.SetGState(gs);

                // Get the correct frame from the Top/LeftMargins
                float xPos = (float)element.Left + content.PdfDocument.LeftMargin;
                // Flips from the top-down WPF layout to PDF's bottom-up coordinates; with page
                // height 612, Top 100, Height 20, top margin 18 and header 61, yPos is 612 - 100 -
                // 20 - 18 - 61 = 413.
                float yPos = content.PdfDocument.PageSize.Height - (float)element.Top - (float)element.Height - content.PdfDocument.TopMargin - headerHeight;
                float height = (float)element.Height;
                float width = (float)element.Width;

                // Check if it is rounded, or just a simple rectangle
                var cornerRadius = element.CornerRadius;
                // Only the bottom-left radius is checked; any positive value draws a circle
                // instead of the element's rectangle.
                if (cornerRadius.BottomLeft > 0)
                {
                    // Circle with radius (x ,y)
                    content.SetLineWidth((float)element.BorderThickness.Left);
                    // The circle sits in the element's lower-left corner with a diameter of twice
                    // this radius; the element's width and height do not affect it.
                    var radius = (float)element.CornerRadius.BottomLeft;
                    content.Circle(xPos + radius, yPos + radius, radius);
                }
                else
                {
                    // Rectangle at (x , y, width, height)
                    content.Rectangle(xPos, yPos, width, height);
                }

                // Fills and strokes the path just built, using the colors and opacities set above.
                content.FillStroke();

                // Fill in with text, if present
                if (!string.IsNullOrWhiteSpace(element.Text))
                {
                    // Text uses the fill opacity, so a transparent background would hide it;
                    // opacity is raised to 1 for the text.
                    if (backgroundColor.A == 0)
                    {
                        gs.FillOpacity = 1;
                        content.SetGState(gs);
                    }

                    // Text is measured with the shared 10-point font to decide whether it fits
                    // inside the element.
                    var font = PdfFont.GetCalculatedBaseFont(false);
                    var textWidth = font.GetWidthPoint(element.Text, PdfFont.Size) + TextMargin;
                    var textHeight = font.GetAscentPoint(element.Text, PdfFont.Size) + TextMargin;
                    
                    // Skip rendering text if it doesn't fit.
                    if (textWidth < width && textHeight < height)
                    {
                        // Centers the text vertically; a 20-point-tall element with 8-point text
                        // gives an offset of 6.
                        var offset = 0.5f * (height - textHeight);
                        var column = new ColumnText(content);
                        // A zero-height column spanning the element's width centers the text
                        // horizontally at the computed baseline.
                        column.SetSimpleColumn(new Paragraph(element.Text, PdfFont), xPos, yPos + offset, xPos + width, yPos + offset, 0f, Element.ALIGN_CENTER);
                        column.Go();
                    }
                }

                // All done, restore
                content.RestoreState();
            }

            /// <summary>
            /// Gets the gradient pattern from a wpf gradient brush.
            /// </summary>
            /// <returns></returns>
            [NotNull]
            private static PdfShadingPattern GetGradientPattern([NotNull] PdfWriter writer, [NotNull] DrawingElement element, [NotNull] PdfContentByte content, [NotNull] GradientBrush b, float headerHeight)
            {
                // Uses the same page position as RenderDrawingElement so the shading lines up with
                // the shape it fills.
                float xPos = (float)element.Left + content.PdfDocument.LeftMargin;
                // This is the same flipped Y as in RenderDrawingElement, header height included.
                float yPos1 = content.PdfDocument.PageSize.Height - (float)element.Top - (float)element.Height - content.PdfDocument.TopMargin - headerHeight;
                // yPos2 is the element's top edge in PDF coordinates, one element height above
                // yPos1.
                float yPos2 = yPos1 + (float)element.Height;

                var gradStops = b.GradientStops;
                // Only the first and last stops are read; any stops in between are ignored.
                var startColor = gradStops[0].Color;
                var endColor = gradStops[gradStops.Count - 1].Color;
                Color colorStop = new Color(startColor.R, startColor.G, startColor.B, startColor.A);
                // Despite the names, colorStop holds the first stop's color and colorStart holds
                // the last.
                Color colorStart = new Color(endColor.R, endColor.G, endColor.B, endColor.A);

                // The shading always runs vertically from the top edge (first stop) to the bottom
                // edge (last stop), whatever direction the WPF brush uses.
                PdfShading axial = PdfShading.SimpleAxial(writer, xPos, yPos2, xPos, yPos1, colorStop, colorStart);
                PdfShadingPattern pattern = new PdfShadingPattern(axial);
                return pattern;
            }

            /// <summary>
            /// Gets the PDF writer from the passed in pdfDoc and FileStream.
            /// </summary>
            /// <param name="pdfDoc">PDF doc.</param>
            /// <param name="fileStream">The file stream.</param>
            /// <returns></returns>
            [NotNull]
            protected virtual PdfWriter GetPdfWriter([NotNull] Document pdfDoc, [NotNull] FileStream fileStream)
            {
                // Being virtual and protected, a subclass can supply a different writer for the
                // same document and stream.
                return PdfWriter.GetInstance(pdfDoc, fileStream);
            }

            /// <summary>
            /// Gets a temporary Windows path with a filename of the same, replacing the .TMP with the specified file extension.
            /// If no extension is specified, .TMP remains the file extension.
            /// </summary>
            /// <param name="filePath">The file path.</param>
            /// <returns></returns>
            [NotNull]
            protected virtual String GetTempFileName([NotNull] String filePath)
            {
                // GeneratePdf treats a null result here as a failure and stops before creating any
                // file.
                return Paths.GetTempFilename(filePath);
            }

            /// <summary>
            /// Creates the gantt chart UI and matching PDF.
            /// </summary>
            /// <param name="state">The state.</param>
            /// <param name="chartType">Type of the chart.</param>
            /// <param name="headerDisplay">The header display.</param>
            /// <param name="startTime">The start time.</param>
            /// <param name="endTime">The end time.</param>
            /// <param name="selectedSchedules">The selected schedules.</param>
            /// <param name="showResources">if set to <c>true</c> [show resources].</param>
            /// <param name="showSchedules">if set to <c>true</c> [show schedules].</param>
            /// <param name="helper">The helper.</param>
            /// <returns></returns>
            [NotNull]
            public String CreateGanttChartAndPDF(
                [NotNull] IXm8State state,
                [NotNull] GanttChartType chartType,
                [NotNull] TopHeaderDisplay headerDisplay,
                [NotNull] string startTime,
                [NotNull] string endTime,
                [NotNull] List<string> selectedSchedules,
                bool showResources,
                bool showSchedules,
                [NotNull] out GanttChartHelper helper)
            {
                // The data object is shared with the helper built below, which reads the state and
                // flags set on it.
                var ganttChartData = new GanttChartData();
                ganttChartData.Xm8State = state;
                // The out parameter must be assigned on every path; it keeps this null only if
                // chartType matches neither case.
                helper = null;

                switch (chartType)
                {
                    case GanttChartType.Detail:
                        {
                            // The detail chart uses only the first selected schedule; with an
                            // empty list FirstOrDefault passes null.
                            helper = new GanttChartDetailHelper(ganttChartData);
                            helper.InitializeResources();
                            helper.ModelLoaded();
                            // Fixed layout widths for the right side, top header and left side,
                            // set after the model loads.
                            helper.Data.RightSideTotalWidth = 1000;
                            helper.Data.TopHeaderTotalWidth = 1000;
                            helper.Data.LeftSideTotalWidth = 100;
                            helper.Data.TopHeaderDisplayType = headerDisplay;
                            // An empty callback is passed, so nothing runs once the schedule is
                            // set.
                            helper.SetSchedule(selectedSchedules.FirstOrDefault(),()=>{});
                            break;
                        }

                    case GanttChartType.Summary:
                        {
                            // The show flags are set before the helper is constructed so it can
                            // see them.
                            ganttChartData.ShowResources = showResources;
                            ganttChartData.ShowSchedules = showSchedules;

                            helper = new GanttChartSummaryHelper(ganttChartData);
                            // Resource docs start as an empty list before InitializeResources
                            // runs.
                            ganttChartData.ResourceDocs = new List<SchedulableResourceDoc>();
                            helper.InitializeResources();
                            helper.ModelLoaded();
                            helper.Data.RightSideTotalWidth = 1000;
                            helper.Data.TopHeaderTotalWidth = 1000;
                            helper.Data.LeftSideTotalWidth = 100;
                            helper.Data.TopHeaderDisplayType = headerDisplay;
                            DateTime startDateTime;
                            // A time that fails to parse leaves the helper's StartTime as it was,
                            // with no error.
                            if (DateTime.TryParse(startTime, out startDateTime))
                            {
                                // Parsed times are wrapped as UTC XWDateTime values.
                                helper.Data.StartTime = new XWDateTime(startDateTime, SaveFormat.Utc);
                            }
                            DateTime endDateTime;
                            if (DateTime.TryParse(endTime, out endDateTime))
                            {
                                helper.Data.EndTime = new XWDateTime(endDateTime, SaveFormat.Utc);
                            }
                            // All selected schedules are passed, again with an empty callback.
                            helper.SchedulesSelected(selectedSchedules, () => { });
                            break;
                        }
                }

                CompanyHeaderDoc headerDoc = null;
                // Header data is available only when the helper has loaded a schedulable days doc;
                // otherwise no company header is printed.
                if (helper.Data.SchedulableDaysDoc != null)
                {
                    headerDoc = helper.Data.SchedulableDaysDoc.CompanyHeader;
                }
                // The helper's elements are passed to GeneratePdf, which scales them in place.
                var elements = helper.GenerateDrawingElements(true);
                // A fresh printer is used, so its reentrance flag is separate from this
                // instance's.
                var printer = new GanttChartPrinting();
                // The string passed here is the left footer text on every page; a null path means
                // generation failed or was already running.
                var path = printer.GeneratePdf(elements, headerDoc, "TEST");
                return path;
            }

            /// <summary>
            /// Creates the gantt chart UI and matching PDF.
            /// </summary>
            /// <param name="state">The state.</param>
            /// <param name="upload">The upload.</param>
            /// <param name="helper">The helper.</param>
            /// <returns></returns>
            [NotNull]
            public String CreateGanttChartAndPDF([NotNull] IXm8State state, [NotNull] UploadToXAData upload, [NotNull] out GanttChartHelper helper)
            {
                // Start and end times are turned into strings here and parsed back only on the
                // summary path; the detail path ignores them.
                var path = CreateGanttChartAndPDF(state, upload.GanttChartType, upload.TopHeaderDisplay, upload.StartTime.ToString(), upload.EndTime.ToString(), upload.ScheduleNames, upload.ShowResources, upload.ShowSchedules, out helper);
                return path;
            }
        #endregion
    }
}
