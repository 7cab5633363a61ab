/*
 * Renders a list of reports into one PDF file with iTextSharp. Render prepares every report, then
 * drives a Paginator for each one, a page at a time. Each page it produces is opened in a document
 * that is created on first use, and the page's tokens are sent by type to drawing methods for
 * boxes, text, barcodes, check marks, images, sketches, lines and embedded PDFs. Report positions
 * are in inches and become points, with the top flipped because PDF's origin is bottom-left.
 * Table-of-contents entries gathered during rendering become extra pages at the end. Save then
 * adds bookmarks, closes the temporary PDF and copies it to FileName, and Dispose deletes the
 * temporary images.
 */
namespace Jalterel.Core.Report.Print
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using Section = Jalterel.Core.Report.Section;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using Pricelist.Busi;
    using Project.AnswerBase;
    using Project.Busi;
    using Project.Report;
    using Calculations;
    using Collections;
    using Imaging;
    using Image = System.Drawing.Image;
    using Font = System.Drawing.Font;
    using Color = System.Drawing.Color;
    using Rectangle = iTextSharp.text.Rectangle;
    using DataRS = ResourceStrings.Data.RS;
    using ReportRS = ResourceStrings.Report.RS;

    public class PDFRender : IDisposable, IRenderer
    {
        #region Fields

        /// <summary>
        /// Culture information passed unchanged to each Paginator that Render creates.
        /// </summary>
        private readonly ICurrentCultureInfo _currentCultureInfo;
        private IGeneralDataProvider _provider;
        /// <summary>
        /// Paths of JPEG files that DrawImage or the compression branch has already rewritten.
        /// DrawImage checks this list so that a file it has already cropped is not cropped again.
        /// </summary>
        private readonly List<string> _changedImgs;
        /// <summary>
        /// Page list exposed through IRenderer. Render clears it, and SetPages replaces its
        /// contents.
        /// </summary>
        private PageCollection _pages = new PageCollection();
        /// <summary>
        /// Destination path. Save copies the finished temporary PDF here.
        /// </summary>
        private string _fileName = "";
        private RenderType _type = RenderType.PDF;
        /// <summary>
        /// Paper width and height in inches. RsfDocument multiplies them by 72 to get the PDF page
        /// size in points.
        /// </summary>
        private readonly SizeF _paperSize;
        /// <summary>
        /// Reports rendered in list order into the single output document.
        /// </summary>
        private readonly List<Report> _reports = new List<Report>();
        /// <summary>
        /// Temporary and source image files queued for deletion by Dispose(true).
        /// </summary>
        private readonly StringCollection _imagesToRemove = new StringCollection();
        /// <summary>
        /// A 1x1 bitmap with a Graphics at 300 dpi. They are used only to measure string widths in
        /// ChopText and are disposed in Dispose(true).
        /// </summary>
        private readonly Bitmap _b;
        private readonly Graphics _g;
        /// <summary>
        /// Report currently being rendered. Margins, default font, orientation and the page-event
        /// helper name are read from it.
        /// </summary>
        private Report _report;
        /// <summary>
        /// Document and writer, created together on the first read of RsfDocument and then reused
        /// for every page.
        /// </summary>
        private Document _rsfDoc;
        private PdfWriter _writer;
        /// <summary>
        /// Approximate page count, used only for progress reporting. While it stays zero, no
        /// progress init or step is raised.
        /// </summary>
        private int _totalPages;
        /// <summary>
        /// Bookmark tree. Render clears it, RenderPage and UpdatePage fill in page numbers, and
        /// CreateBookmarks turns it into PDF outlines.
        /// </summary>
        private List<TopSectionInfo> _topSection;
        /// <summary>
        /// Read by IsPortrait, so that landscape paper can be treated as portrait.
        /// </summary>
        private bool _drawLandscapeAsPortrait;
        private bool _needsTOCPage;
        /// <summary>
        /// Paginator for the report being rendered, replaced for each report. Colour and font
        /// lookups read its Pages tables, so it must be set before any token is drawn.
        /// </summary>
        private Paginator _pt;
        private bool _disposed;
        /// <summary>
        /// Table-of-contents entries gathered from rendered pages. At the end of Render they become
        /// extra pages.
        /// </summary>
        private readonly List<TableContentsEntryStruct> _tableContents = new List<TableContentsEntryStruct>();
        /// <summary>
        /// Temporary PDF path reserved in the constructor. RsfDocument opens it with CreateNew, and
        /// Save deletes it after copying.
        /// </summary>
        private readonly string _tempFile;
        /// <summary>
        /// Copy of the last drawn text token. A formatted text token on the same Top starts where
        /// this one ended.
        /// </summary>
        private TextTokenPO _prevText = new TextTokenPO();
        /// <summary>
        /// iText images cached by file path, so each file is read once however many times it is
        /// placed.
        /// </summary>
        private Dictionary<string, iTextSharp.text.Image> _pdfImages = new Dictionary<string, iTextSharp.text.Image>();
        /// <summary>
        /// True while the document page size is rotated away from the paper's own orientation.
        /// StartPage and the embedded-PDF drawing keep it in step with the page size.
        /// </summary>
        private bool _isRotated;
        /// <summary>
        /// Demo-watermark availability, read once from the provider in the constructor.
        /// </summary>
        private readonly bool _reportDemoWatermarkAvailable;
        /// <summary>
        /// Null until CompressImages is first read; after that it caches the decision.
        /// </summary>
        private bool? _compressImages;

        internal const int RESOLUTION = 300;
        internal const int DECIMAL_PLACES = 4;
        internal const float SPACING_AMOUNT = 0.1f;

        /// <summary>
        /// Rotation values that ChangeOrientation compares with the document's page rotation: 0 for
        /// portrait and 90 for landscape.
        /// </summary>
        public const int PORTRAIT_DEGREES = 0;
        public const int LANDSCAPE_DEGREES = 90;
        public const int INVERTED_PORTRAIT_DEGREES = 180;
        public const int INVERTED_LANDSCAPE_DEGREES = 270;
        #endregion

        #region Events

        /// <summary>
        /// Raised once in Render with the estimated page count, and only when that estimate is
        /// above zero.
        /// </summary>
        public event PrintProgressInit ProgressInit;
        /// <summary>
        /// Raised from RenderPage when the paginator produced no page and the page number is still
        /// within the estimate.
        /// </summary>
        public event PrintProgressHandler ProgressStep;
        /// <summary>
        /// Raised with an empty string during Dispose(true).
        /// </summary>
        public event PrintProgressHandler ProgressClose;
        /// <summary>
        /// Drawing callbacks for sketch tokens. SketchImage2 is used when the token's
        /// SecondEstimate is set, and SketchImage1 otherwise.
        /// </summary>
        public event Project.AnswerBase.SketchImageHandler SketchImage1;
        public event Project.AnswerBase.SketchImageHandler SketchImage2;
        /// <summary>
        /// Raised by StartPage with the rendered-page count and the page's first top-section name.
        /// GetPageEventHelper subscribes a PageNumberer to it.
        /// </summary>
        public event Action<uint, string> SectionIndexed;

        #endregion

        #region Constructors
        /// <summary>
        /// Finalizer path. Dispose(false) releases nothing, because all cleanup sits under the
        /// disposing branch.
        /// </summary>
        ~PDFRender()
        {
            Dispose(false);
        }

        /// <summary>
        /// The provider is queried right away, for watermark availability and for a temporary .pdf
        /// name. The topSection list is stored by reference, so Render clears the caller's own list
        /// and then fills it.
        /// </summary>
        public PDFRender(ICurrentCultureInfo currentCultureInfo, IGeneralDataProvider provider, float pageWidth,
                         float pageHeight, List<TopSectionInfo> topSection)
        {
            _reportDemoWatermarkAvailable = provider.IsAvailable(Project.AvailableEnum.ReportDemoWatermark);
            _tempFile = provider.GetTempFilename("", ".pdf");
            _paperSize = new SizeF(pageWidth, pageHeight);
            _currentCultureInfo = currentCultureInfo;
            _provider = provider;

            // Measuring surface for ChopText. PrepareGraphics sets it to 300 dpi, so widths are
            // measured at print resolution.
            _b = CreateDefaultBitmap(1, 1);
            _g = PrepareGraphics(_b);
            TopSection = topSection;
            _changedImgs = new List<string>();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Cleanup runs once; _disposed guards later calls, and the finalizer is suppressed because
        /// nothing is left for it to do.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
            }
            _disposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing set, raises ProgressClose, releases the measuring graphics and bitmap,
        /// detaches the sketch callbacks and deletes every queued image file. The temporary PDF is
        /// not deleted here; Save deletes it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (ProgressClose != null)
                {
                    ProgressClose("");
                }
                _g.Dispose();
                _b.Dispose();
                SketchImage1 = null;
                SketchImage2 = null;
                foreach (var imageFile in _imagesToRemove)
                {
                    if (imageFile != null)
                    {
                        global::Core.Sys.SysFile.SafeDeleteFile(imageFile);
                    }
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Worked out from the provider's image quality on first read, then cached for the life of
        /// the renderer.
        /// </summary>
        public bool CompressImages
        {
            get
            {
                if (!_compressImages.HasValue)
                {
                    _compressImages = ImageQuality.CompressForPdf(_provider.ImageQuality);
                }
                return _compressImages.Value;
            }
        }


        /// <summary>
        /// Watermark texts handed to each new Paginator in Render.
        /// </summary>
        public string LongAngledWaterMark { get; set; }

        public string ShortAngledWaterMark { get; set; }


        /// <summary>
        /// Passed to FixSizeToContents for each report before pagination.
        /// </summary>
        public bool StripEmbeddedPdfs { get; set; }

        public Report ReportToRender
        {
            get { return _report; }
            set { _report = value; }
        }

        #endregion

        #region IRenderer Members

        public PageCollection Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// Copies the given pages into the existing list. Null leaves the list empty.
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
            get { return _fileName; }
            set { _fileName = value; }
        }

        public RenderType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The setter copies into the existing list rather than keeping the caller's list. Null
        /// clears it.
        /// </summary>
        public List<Report> Reports
        {
            get { return _reports; }
            set
            {
                _reports.Clear();
                if (value != null)
                {
                    _reports.AddRange(value);
                }
            }
        }

        public List<TopSectionInfo> TopSection { get; private set; }

        public bool DrawLandscapePagesAsPortrait
        {
            get { return _drawLandscapeAsPortrait; }
            set { _drawLandscapeAsPortrait = value; }
        }

        /// <summary>
        /// Counts pages drawn through RenderPage(Page, ...), table-of-contents pages included. It
        /// is not reset by Render. StartPage names each page's local destination with this count,
        /// and TOC entries record it.
        /// </summary>
        public int NumPagesRendered { get; private set; }

        /// <summary>
        /// Created on first access: a page of paperSize times 72 points (8.5 x 11 in gives 612 x
        /// 792 pt), zero margins, and a writer streaming to the temp file. Full compression is on,
        /// and StrictImageSequence keeps images in the order they were added relative to other
        /// content. Later reads return the same document.
        /// </summary>
        private Document RsfDocument
        {
            get
            {
                if (_rsfDoc == null)
                {
                    _rsfDoc =
                        new Document(new Rectangle(0, 0, _paperSize.Width * 72.0f, _paperSize.Height * 72.0f));
                    _rsfDoc.SetMargins(0, 0, 0, 0);
                    _writer = PdfWriter.GetInstance(_rsfDoc, new FileStream(_tempFile, FileMode.CreateNew));
                    _writer.SetFullCompression();
                    _writer.StrictImageSequence = true;

                    // The page event must be attached before Open so that it also sees the first
                    // page. This reads _report, so a report must be current by the first access.
                    _writer.PageEvent = GetPageEventHelper(_report.PdfPageEventHelper);


                    _rsfDoc.Open();

                    // The title uses _pt's culture, so this branch needs a Paginator to exist.
                    if ((_report != null) && (_report.ReportDesc != null))
                    {
                        _rsfDoc.AddTitle(Report.GetDisplayString(_report.ReportDesc, _pt.Culture));
                    }
                    _rsfDoc.AddCreator(string.Format("{0} {1}",
                                                     _provider.GetProductDataName(),
                                                     _provider.GetApplicationVersion()));
                }
                return _rsfDoc;
            }
        }

        /// <summary>
        /// Effective orientation of the current page. Landscape paper (width &gt; height) counts as
        /// portrait when the page is rotated or DrawLandscapePagesAsPortrait is set. Portrait paper
        /// counts as portrait only while unrotated. For example, 8.5 x 11 in paper is portrait
        /// until a landscape page sets _isRotated.
        /// </summary>
        private bool IsPortrait
        {
            get
            {
                var isLandscape = _paperSize.Width > _paperSize.Height;
                return (isLandscape && (_isRotated || _drawLandscapeAsPortrait)) ||
                       (!isLandscape && !_isRotated);
            }
        }

        public bool Save()
        {
            return Save(false);
        }

        /// <summary>
        /// Bookmarks go in before Close, because the outline is written when the document closes.
        /// Any exception, including File.Copy refusing an existing destination, returns false, and
        /// then the temporary file is not deleted. fromExport is not read here.
        /// </summary>
        public bool Save(bool fromExport)
        {
            try
            {
                CreateBookmarks();
                RsfDocument.Close();

                if ((_tempFile != null) && (_fileName != null))
                {
                    // File.Copy without overwrite, so an existing FileName throws and Save returns
                    // false.
                    File.Copy(_tempFile, _fileName);
                }

                if (_tempFile != null)
                {
                    global::Core.Sys.SysFile.SafeDeleteFile(_tempFile);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one outline entry for each top section, with sub-sections nested under it. Nothing
        /// happens when there are no sections.
        /// </summary>
        private void CreateBookmarks()
        {
            if (TopSection == null || TopSection.Count == 0)
            {
                return;
            }

            var root = _writer.DirectContent.RootOutline;
            foreach (var topSectionInfo in TopSection)
            {
                AddBookmark(root, topSectionInfo);
            }
        }

        /// <summary>
        /// Each outline entry links to a local destination named by the stored page number as text.
        /// StartPage creates a destination on each page, named with the rendered-page count.
        /// Sub-entries recurse under their parent's outline.
        /// </summary>
        private static void AddBookmark(PdfOutline root, TopSectionInfo tsi)
        {
            if (tsi == null)
            {
                return;
            }

            var bookmark = new PdfOutline(root, PdfAction.GotoLocalPage(tsi._pageNum.ToString(), false), tsi._desc);
            foreach (var subInfo in tsi.SubInfo)
            {
                AddBookmark(bookmark, subInfo);
            }
        }

        /// <summary>
        /// Two passes. The first fixes every report for PDF printing and sizes it to its contents,
        /// so the height estimate and TOC flag see final sizes. The second paginates and draws each
        /// report. pageNum runs on across reports, so numbering is continuous. It returns true once
        /// the loop ends.
        /// </summary>
        public bool Render(string cultureName, string profileCode)
        {

            _pages.Clear();

            var pageNum = 0;

            // The top-section list is rebuilt during rendering, so entries from an earlier run are
            // dropped.
            if (TopSection != null)
            {
                TopSection.Clear();
            }

            var approxHeight = 0.0f;
            foreach (var r in _reports)
            {
                r.FixForPrinting(PrintFormat.PDF, cultureName, null);
                r.FixSizeToContents(StripEmbeddedPdfs);
                approxHeight += GetApproximateHeight(r.GetBody());
                _needsTOCPage = r.HasTOCEntry() || _needsTOCPage;
            }

            // The estimate is computed only when someone listens to ProgressInit. For example,
            // 27.5 in of content on 11 in paper gives (int)2.5 = 2 pages.
            var progress = ProgressInit;
            if (progress != null)
            {
                if (SysMath.CompareDoubles(approxHeight, 0) != 0)
                {
                    _totalPages = (int) (approxHeight / _paperSize.Height);
                }
                if (_totalPages > 0)
                {
                    progress("", new PrintProgress(DataRS.REPORTING_PRINT_RENDERING, _totalPages));
                }
            }
            // Each report in turn becomes _report, because the drawing methods read margins and
            // fonts from it.
            for (var count = 0; count < _reports.Count; count++)
            {
                var report = _reports[count];
                _report = report;
                Section parentSec = null;
                Section currentSec = null;
                var body = report.GetBody();
                if (body == null)
                {
                    continue;
                }
                // Body height is recomputed from its children. A report whose body has zero height
                // and no embedded PDF is skipped without a paginator.
                body.Height = Section.TotalHeight(body.Children);
                if (!SysMath.IsZero(body.Height) || body.HasEmbeddedPdf(true))
                {
                    _pt = new Paginator(_currentCultureInfo, report, _provider, _reportDemoWatermarkAvailable,
                                        _paperSize.Width,
                                        _paperSize.Height, cultureName)
                        {
                            LongAngledWaterMark = LongAngledWaterMark,
                            ShortAngledWaterMark = ShortAngledWaterMark
                        };


                    // Each pass clears the paginator's page buffer and last section description,
                    // then renders one page. parentSec and currentSec are passed by ref so that
                    // the next pass resumes where this page stopped. The loop ends when RenderPage
                    // returns false or the paginator no longer asks for a new page.
                    do
                    {
                        _pt.Pages.Clear();
                        _pt.LastTopSectionDesc = "";
                    } while (RenderPage(ref parentSec, ref currentSec, ref pageNum, cultureName) && _pt.NewPage);

                    _pt.Pages.Clear();
                    _pt.LastTopSectionDesc = "";
                }
            }

            // TOC pages are built from the collected entries with the colour and font tables of
            // the last Paginator and the first report's orientation. They are drawn as extra pages
            // with isTOC set.
            if (_tableContents.Count > 0)
            {
                var tblOfContent = new TableOfContents(_tableContents, _paperSize.Height, _paperSize.Width,
                                                       _pt.Pages.ColorTable, _pt.Pages.FontTable);
                tblOfContent.CreateTableContents(cultureName, _reports[0].OrientationData);
                for (int i = tblOfContent.Pages.Count, j = 0; j < i; j++)
                {
                    var pg = tblOfContent.Pages[j];
                    if (pg != null)
                    {
                        RenderPage(pg, ref pageNum, true);
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// With no helper name, a plain PdfPageEventHelper is used. Otherwise a PageNumberer is
        /// created and subscribed to SectionIndexed, so it hears the section name of each started
        /// page. This runs once, because RsfDocument builds the writer once.
        /// </summary>
        private IPdfPageEvent GetPageEventHelper(string pdfPageEventHelper)
        {
            IPdfPageEvent pdfPageEvent;
            if (string.IsNullOrEmpty(pdfPageEventHelper))
            {
                pdfPageEvent = new PdfPageEventHelper();
            }
            else
            {
                pdfPageEvent = new PageNumberer();
                SectionIndexed += ((PageNumberer) pdfPageEvent).OnSectionIndexed;
            }
            return pdfPageEvent;
        }

        /// <summary>
        /// Asks the paginator for one page. If none comes back, a blank page is still started, the
        /// page number advanced and the current section's bookmark page updated, and false ends the
        /// report's loop. Otherwise only the first buffered page is drawn. Paginator.Cleanup then
        /// decides whether the report is finished (false) or more pages follow (true).
        /// </summary>
        private bool RenderPage(ref Section parentSec, ref Section currentSec, ref int pageNum, string cultureName)
        {
            _pt.PaginateSinglePage(ref parentSec, ref currentSec);
            if (_pt.Pages.Count == 0)
            {
                StartPage(new Page());
                pageNum++;
                UpdatePage(pageNum, currentSec, cultureName);
                // ProgressStep is raised only in this branch, and never beyond the estimated
                // total.
                if (ProgressStep != null && _totalPages > 0 && pageNum <= _totalPages)
                {
                    ProgressStep("");
                }
                return false;
            }
            else
            {
                var pg = _pt.Pages[0];
                if (pg != null)
                {
                    RenderPage(pg, ref pageNum, false);
                }
            }

            if (Paginator.Cleanup(ref currentSec))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// NumPagesRendered is incremented before the TOC entries are read, so each entry records
        /// the 1-based index of this page. pageNum is advanced separately for printed numbers and
        /// bookmarks. Tokens are cleared after drawing so the page's buffers are not kept.
        /// </summary>
        private void RenderPage(Page p, ref int pageNum, bool isTOC)
        {
            NumPagesRendered++;
            if (p.TableOfContents.Count > 0)
            {
                foreach (var pgNumAndEntry in p.TableOfContents)
                {
                    var toc = new TableContentsEntryStruct(pgNumAndEntry, NumPagesRendered);
                    _tableContents.Add(toc);
                }
            }

            pageNum++;
            StartPage(p);

            // The single & is a non-short-circuit OR; both operands are plain booleans.
            if (TopSection != null && (p.HasBodyToken | isTOC))
            {
                if (isTOC)
                {
                    // A TOC page adds its own top-level bookmark, pointing at this page.
                    var tsi = new TopSectionInfo(DataRS.PRINT_TOC)
                    {
                        _pageNum = pageNum
                    };
                    TopSection.Add(tsi);
                }
                else
                {
                    // "SubDoc" is removed from each name before matching; "SubDocTerms" becomes
                    // "Terms". A name matching an existing top-level entry adds a child pointing
                    // at this page. Otherwise it becomes a new top-level entry.
                    foreach (var temp in p.TopSections)
                    {
                        var tempUpdated = false;
                        var temp2 = temp.Replace("SubDoc", "");
                        foreach (var section in TopSection)
                        {
                            if (temp2 == section._desc)
                            {
                                var tsip = new TopSectionInfo(temp2) {_pageNum = pageNum};
                                section.SubInfo.Add(tsip);
                                tempUpdated = true;
                                break;
                            }
                        }
                        if (!tempUpdated)
                        {
                            var tsip = new TopSectionInfo(temp2)
                            {
                                _pageNum = pageNum
                            };
                            TopSection.Add(tsip);
                        }
                    }
                }
            }
            var count = p.NumTokens;
            // For every token, DrawBox draws background and border first, then the content goes to
            // the DrawToken overload for its type. PageNumberPO is tested before TextTokenPO, so a
            // page number gets its value before being drawn as text.
            for (var i = 0; i < count; i++)
            {
                var t = p.Tokens[i];
                DrawBox(t);
                var pnPO = t as PageNumberPO;
                var tPO = t as TextTokenPO;

                if (pnPO != null)
                {
                    // The value is PreSymbol, the number, then PostSymbol. "N0" adds group
                    // separators for the current culture, so with PreSymbol "Page " page 1234 can
                    // read "Page 1,234". The token is drawn through its TextTokenPO cast, and
                    // DrawToken returns at once if that cast is null.
                    pnPO.CurrentValue = pnPO.PreSymbol + pageNum.ToString("N0") + pnPO.PostSymbol;
                    DrawToken(tPO);
                }
                else if (tPO != null)
                {
                    DrawToken(tPO);
                }
                else
                {
                    var cPO = t as CheckTokenPO;
                    if (cPO != null)
                    {
                        DrawToken(cPO);
                    }
                    else
                    {
                        var gPO = t as GraphicTokenPO;
                        if (gPO != null)
                        {
                            DrawToken(gPO, false);
                        }
                        else
                        {
                            var sketchPO = t as SketchTokenPO;
                            if (sketchPO != null)
                            {
                                DrawToken(sketchPO);
                            }
                            else
                            {
                                var lPO = t as LineTokenPO;
                                if (lPO != null)
                                {
                                    DrawLine(lPO);
                                }
                                else
                                {
                                    var pdfPO = t as PdfTokenPO;
                                    if (pdfPO != null)
                                    {
                                        DrawToken(pdfPO);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            p.Tokens.Clear();
        }

        #endregion

        /// <summary>
        /// Orientation must change before NewPage, because iText applies a new page size at the
        /// next page. The space chunk carries a local destination named by NumPagesRendered, which
        /// bookmarks point at. A blank page started from RenderPage(ref ...) reuses the previous
        /// count.
        /// </summary>
        private void StartPage(Page p)
        {
            var doc = RsfDocument;
            if (p.IsLandscape && !_isRotated)
            {
                ChangeOrientation(doc, PaperOrientation.Landscape);
                _isRotated = true;
            }
            else if (!p.IsLandscape && _isRotated)
            {
                ChangeOrientation(doc, PaperOrientation.Portrait);
                _isRotated = false;
            }
            doc.NewPage();
            doc.Add(new Chunk(" ").SetLocalDestination(NumPagesRendered.ToString()));

            if (p.Watermark != null)
            {
                // The watermark ends up on the under-content layer, so the page content drawn
                // later covers it.
                DrawToken(p.Watermark);
            }

            if (p.TopSections.Any())
            {
                // When the first top section is the custom-form resource token, the paginator's
                // current custom form title is reported in its place.
                var customFormToken = ReportRS.RES_TOK_22000;
                var sectionName = p.TopSections.First();
                sectionName = sectionName == customFormToken ? _pt.CurrentCustomFormTitle : sectionName;
                var sectionIndexed = SectionIndexed;
                if (sectionIndexed != null)
                {
                    sectionIndexed((uint) NumPagesRendered, sectionName);
                }
            }
        }

        /// <summary>
        /// Rotate swaps the page's width and height and adds 90 to its rotation, so the method
        /// repeats until the rotation is 90 for landscape or 0 for portrait. Going from 90 to
        /// portrait takes three turns (180, 270, 0). An odd number of swaps leaves a portrait
        /// shape.
        /// </summary>
        private static void ChangeOrientation(Document doc, PaperOrientation orientation)
        {
            doc.SetPageSize(doc.PageSize.Rotate());
            var rotation = orientation == PaperOrientation.Landscape ? LANDSCAPE_DEGREES : PORTRAIT_DEGREES;
            if (doc.PageSize.Rotation != rotation)
            {
                ChangeOrientation(doc, orientation);
            }
        }

        /// <summary>
        /// Estimates height from the last child only. A nested section adds its Top to its own
        /// estimate; a token gives just its Top, not its height. For example, a last section at Top
        /// 8 whose last token sits at Top 2.5 gives 10.5. Null or childless sections give 0.
        /// </summary>
        private static float GetApproximateHeight(Section s)
        {
            if (s == null || s.ChildrenCount == 0)
            {
                return 0.0f;
            }

            var count = s.ChildrenCount;
            var sectionMaybe = s.Children[count - 1] as Section;
            if (sectionMaybe != null)
            {
                var section = sectionMaybe;
                return section.Top + GetApproximateHeight(section);
            }
            return ((Token) s.Children[count - 1]).Top;
        }

        /// <summary>
        /// Walks from the current section up through its parents and stops below BODY. The first
        /// top-level entry whose description matches in this culture gets the page number.
        /// Sub-entries are not searched.
        /// </summary>
        private void UpdatePage(int pageNum, Section curSec, string cultureName)
        {
            if ((TopSection == null) || (curSec == null) || (curSec.Name == "BODY"))
            {
                return;
            }

            int len = TopSection.Count, i;
            do
            {
                for (i = 0; i < len; i++)
                {
                    if (TopSection[i]._desc == curSec.GetDescription(cultureName))
                    {
                        TopSection[i]._pageNum = pageNum;
                        return;
                    }
                }
                curSec = curSec.Parent;
            } while (curSec != null && curSec.Name != "BODY");
        }

        #region Render Methods

        /// <summary>
        /// Works out the printable area inside the report margins. The paper's width and height are
        /// swapped when the report is not portrait. The watermark image, from a file or from bytes,
        /// is saved again as a temporary JPEG, and the token points at that file. A file that
        /// cannot be loaded, or a null path, skips the watermark.
        /// </summary>
        private void DrawToken(WaterMarkTokenPO t)
        {
            var mL = _report.LeftMargin;
            var mT = _report.TopMargin;
            var paperHeight = _report.Orientation == PaperOrientation.Portrait ? _paperSize.Height : _paperSize.Width;
            var paperWidth = _report.Orientation == PaperOrientation.Portrait ? _paperSize.Width : _paperSize.Height;
            var availableHeight = paperHeight - _report.BottomMargin - _report.TopMargin;
            var availableWidth = paperWidth - _report.RightMargin - _report.LeftMargin;
            Image image = null;
            try
            {
                var imagePath = _provider.GetTempFilename("", "");
                _imagesToRemove.Add(imagePath);
                if (t.ImageBytes == null)
                {
                    try
                    {
                        if (t.CurrentValue == null)
                        {
                            return;
                        }
                        image = Image.FromFile(t.CurrentValue, false);
                        SaveJpeg(image, imagePath);
                        // The source file is queued for deletion too, together with the new JPEG
                        // copy.
                        _imagesToRemove.Add(t.CurrentValue);
                        t.CurrentValue = imagePath;
                        imagePath = _provider.GetTempFilename("", "");
                        _imagesToRemove.Add(imagePath);
                    }
                    catch
                    {
                        return;
                    }
                }
                else
                {
                    using (var ms = new MemoryStream(t.ImageBytes, false))
                    {
                        image = Image.FromStream(ms);
                    }
                    SaveJpeg(image, imagePath);
                    t.CurrentValue = imagePath;
                    imagePath = _provider.GetTempFilename("", "");
                    _imagesToRemove.Add(imagePath);
                }

                t.SizeMode = EnumSizeMode.StretchImage;
                t.DrawBorder = true;

                // -1 means fit to the printable area while keeping the aspect ratio. The centres
                // are rounded up to whole inches (an available width of 7.5 gives centerX 4). The
                // margins are then added back, because the fitted rectangle is relative to the
                // area.
                if (t.ScalePercentage == -1)
                {
                    var currentRatio = (float) image.Width/image.Height;
                    var controlRatio = availableWidth/availableHeight;
                    var orgRect = new RectangleF(mL, mT, availableWidth, availableHeight);

                    var centerX = (int) Math.Ceiling(availableWidth/2.0);
                    var centerY = (int) Math.Ceiling(availableHeight/2.0);

                    orgRect = ScaleRectIfNeeded(mL, mT, availableWidth, availableHeight, centerX, centerY, currentRatio,
                                                controlRatio, orgRect);

                    t.Left = orgRect.X + mL;
                    t.Height = orgRect.Height;
                    t.Width = orgRect.Width;
                    t.Top = orgRect.Y + mT;
                }
                else
                {
                    // A percentage scales the pixel size before it is converted to inches. A 600 x
                    // 300 px image at 50 % becomes 300 x 150 px, then is centred in the area.
                    t.Width = Converter.PixelsToInch((float) (image.Width*(t.ScalePercentage*0.01)));
                    t.Height = Converter.PixelsToInch((float) (image.Height*(t.ScalePercentage*0.01)));
                    t.Left = (availableWidth*0.5f) - (t.Width*0.5f) + mL;
                    t.Top = (availableHeight*0.5f) - (t.Height*0.5f) + mT;
                }

                // Forced to stretch mode and drawn as a watermark, which places it on the
                // under-content layer.
                DrawToken(t, true);
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// Imports every page of the embedded PDF. Page 1 goes onto the current document page at
        /// the origin. Each later page opens a new document page, rotating the page size first when
        /// that page's orientation differs, and updates _isRotated to match.
        /// </summary>
        private void DrawToken(PdfTokenPO t)
        {
            PdfReader reader = null;
            try
            {
                reader = new PdfReader(t.Pdf);

                // iText page numbers start at 1, so the loop runs 1 to NumberOfPages inclusive.
                for (var i = 1; i < reader.NumberOfPages + 1; i++)
                {
                    if (i > 1)
                    {
                        var isPortrait = PageIsPortrait(reader, i);

                        if (!isPortrait && !_isRotated)
                        {
                            RsfDocument.SetPageSize(RsfDocument.PageSize.Rotate());
                            _isRotated = true;
                        }
                        else if (isPortrait && _isRotated)
                        {
                            RsfDocument.SetPageSize(RsfDocument.PageSize.Rotate());
                            _isRotated = false;
                        }
                        RsfDocument.NewPage();
                    }

                    _writer.DirectContent.AddTemplate(_writer.GetImportedPage(reader, i), 0, 0);
                }
            }
            finally
            {
                // The writer must release the reader before the reader is closed.
                if (reader != null)
                {
                    _writer.FreeReader(reader);
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Draws the text as a Code 39 barcode image filling the token's rectangle. The value is
        /// upper-cased because basic Code 39 has no lower-case letters. An ArgumentException from
        /// the barcode library is swallowed and nothing is drawn.
        /// </summary>
        private void PrintAsBarcode(TextTokenPO tPO)
        {
            try
            {
                var uc39 = new Barcode39 {Code = tPO.CurrentValue.ToUpper()};


                var cb = _writer.DirectContent;

                var img = uc39.CreateImageWithBarcode(cb, null, null);

                if (img != null)
                {
                    var x = Converter.InchesToPoints(tPO.Left);
                    var y = Converter.InchesToPoints(tPO.Top);
                    var w = Converter.InchesToPoints(tPO.Width);
                    var h = Converter.InchesToPoints(tPO.Height);

                    AddImage(img, x, y, w, h, false);
                }
            }
            catch (ArgumentException)
            {
            }
        }

        #endregion

        #region Static Helpers

        /// <summary>
        /// Strictly taller than wide counts as portrait; a square page counts as landscape.
        /// </summary>
        private static bool PageIsPortrait(PdfReader reader, int pgNum)
        {
            var r = reader.GetPageSize(pgNum);
            return r.Width < r.Height;
        }

        #region Image Methods

        /// <summary>
        /// Loads the image from its file or from embedded bytes. It stamps demo text on it when
        /// required and makes sure a JPEG file exists for iText. Normal, AutoSize and CenterImage
        /// are cropped and placed at natural size; every other mode is fitted to the box keeping
        /// the aspect ratio. A load failure or a missing temp path skips the token.
        /// </summary>
        private void DrawToken(GraphicTokenPO graphicToken, bool isWatermark)
        {
            Image tImage = null;
            try
            {
                string picFile;

                if (graphicToken.ImageBytes == null)
                {
                    if (string.IsNullOrEmpty(graphicToken.CurrentValue))
                    {
                        return;
                    }
                    try
                    {
                        tImage = Image.FromFile(graphicToken.CurrentValue, false);
                        // The source file is queued for deletion once only, because the same path
                        // can appear on many tokens.
                        if (!_imagesToRemove.Contains(graphicToken.CurrentValue))
                        {
                            _imagesToRemove.Add(graphicToken.CurrentValue);
                        }

                        if (_reportDemoWatermarkAvailable)
                        {
                            using (var watermarkGraphics = Graphics.FromImage(tImage))
                            {
                                GraphicsHelp.DrawDemoText(watermarkGraphics, _provider);
                            }
                        }

                        picFile = EnsureJpeg(tImage, graphicToken);
                    }
                    catch
                    {
                        return;
                    }
                }
                else
                {
                    using (var ms = new MemoryStream(graphicToken.ImageBytes, false))
                    {
                        tImage = Image.FromStream(ms);
                    }

                    if (_reportDemoWatermarkAvailable)
                    {
                        using (var watermarkGraphics = Graphics.FromImage(tImage))
                        {
                            GraphicsHelp.DrawDemoText(watermarkGraphics, _provider);
                        }
                    }

                    picFile = EnsureJpeg(tImage, graphicToken);
                }
                // Fallback when no usable file came back, for example a byte image that was
                // already a 24-bit JPEG. A fresh temporary JPEG is written from the image.
                if (string.IsNullOrEmpty(picFile) || !File.Exists(picFile))
                {
                    picFile = _provider.GetTempFilename("", "");
                    if (string.IsNullOrEmpty(picFile))
                    {
                        return;
                    }
                    SaveJpeg(tImage, picFile);
                    _imagesToRemove.Add(picFile);
                }

                float x;
                float y;
                float w;
                float h;
                float hCenter;
                float vCenter;
                float finalWidth;
                float finalHeight;

                GetDrawGraphicTokenDataPoints(graphicToken, tImage, out x, out y, out w, out h, out hCenter, out vCenter,
                                              out finalWidth, out finalHeight);

                // Natural-size modes only crop here, into picFile; the image is placed by the
                // block that follows the switch.
                switch (graphicToken.SizeMode)
                {
                    case EnumSizeMode.AutoSize:
                    case EnumSizeMode.CenterImage:
                    case EnumSizeMode.Normal:
                        DrawImage(tImage, graphicToken, picFile, w, h, ref finalWidth, ref finalHeight);
                        tImage.Dispose();
                        break;
                    default:
                        // The fitted rectangle is in pixels, centred in the box. Top alignment
                        // then pins it to the box's top edge.
                        var temp = StretchImage(tImage, x, y, w, h, hCenter, vCenter);

                        if (graphicToken.ImageAlign == EnumImageAlign.Top)
                        {
                            temp.Y = y;
                        }

                        // With compression on, the image is redrawn at the fitted size, shrinking
                        // large sources before embedding. A transparent background becomes white,
                        // because JPEG has no alpha. The result overwrites picFile, which is
                        // marked as changed.
                        if (CompressImages)
                        {
                            using (var bmp = CreateDefaultBitmap((int) Math.Floor(temp.Width), (int) Math.Floor(temp.Height)))
                            {
                                bmp.SetResolution(tImage.HorizontalResolution, tImage.VerticalResolution);
                                using (var newGraphics = Graphics.FromImage(bmp))
                                {
                                    if (_pt.Pages.GetColor(graphicToken.BgColorIdx).Name == "Transparent")
                                    {
                                        newGraphics.Clear(Color.White);
                                    }
                                    else
                                    {
                                        newGraphics.Clear(_pt.Pages.GetColor(graphicToken.BgColorIdx));
                                    }
                                    newGraphics.DrawImage(tImage, 0, 0, temp.Width, temp.Height);
                                    tImage.Dispose();
                                    SaveJpeg(bmp, picFile);
                                    _changedImgs.Add(picFile);
                                    finalWidth = w;
                                    finalHeight = h;
                                }
                            }
                        }

                        AddImage(picFile, Converter.PixelsToPoints(temp.Left), Converter.PixelsToPoints(temp.Top),
                                 Converter.PixelsToPoints(temp.Width), Converter.PixelsToPoints(temp.Height),
                                 isWatermark);

                        break;
                }

                // Add caption

                if (graphicToken.SizeMode != EnumSizeMode.StretchImage)
                {
                    // The height is added in inches and then taken back off in points, which puts
                    // the image's top at the token's Top. CenterImage adds half the spare width
                    // and height to centre the cropped image in the box.
                    var layerTop = graphicToken.Top;
                    var layerLeft = graphicToken.Left;

                    layerTop = layerTop + Converter.PixelsToInch(finalHeight);

                    if (graphicToken.SizeMode == EnumSizeMode.CenterImage)
                    {
                        var maxSpaceWidth = (w - finalWidth)/2;
                        layerLeft = layerLeft + Converter.PixelsToInch(maxSpaceWidth);

                        maxSpaceWidth = (h - finalHeight)/2;
                        layerTop = layerTop + Converter.PixelsToInch(maxSpaceWidth);
                    }

                    var captionHeight = Converter.PixelsToPoints(finalHeight);

                    AddImage(picFile, Converter.InchesToPoints(layerLeft),
                             Converter.InchesToPoints(layerTop) - captionHeight,
                             Converter.PixelsToPoints(finalWidth), captionHeight, isWatermark);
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

        /// <summary>
        /// Sketches are drawn by external callbacks straight onto the PDF content layers. Size
        /// comes from the token in points when ItemID is -1, and from its recorded RecHeight and
        /// RecWidth otherwise. Nothing is drawn for empty tokens or when neither callback is
        /// attached.
        /// </summary>
        private void DrawToken(SketchTokenPO t)
        {
            if (t.IsTokenEmpty || (SketchImage1 == null && SketchImage2 == null))
            {
                return;
            }
            var directContent = _writer.DirectContent;
            var directContentUnder = _writer.DirectContentUnder;
            double height;
            double width;

            if (SysMath.CompareDoubles(t.ItemID, -1) == 0)
            {
                height = Converter.InchesToPoints(t.Height);
                width = Converter.InchesToPoints(t.Width);
            }
            else
            {
                height = t.RecHeight;
                width = t.RecWidth;
            }

            double top;
            double left;

            // A token that nearly fills the page is placed at the origin.
            if (IsTokenFullPage(t))
            {
                left = 0;
                top = 0;
            }
            else
            {
                // For ImageType 668, top is the token's bottom edge measured up from the page
                // bottom, using the page height for the current orientation.
                if (t.ImageType == 668)
                {

                    left = Converter.InchesToPoints(t.Left);
                    top = Converter.InchesToPoints(
                        (IsPortrait ? _paperSize.Height : _paperSize.Width) - t.Top)
                          - height;
                }
                else
                {
                    // Other image types use offsets from half the paper size, plus half the sketch
                    // size. On 8.5 x 11 in portrait paper the bases are 4.25 and 5.5 in, so a Left
                    // of 4.25 in gives a left of 0 plus half the width.
                    var checkSizeWidth = _paperSize.Height/2.0f;
                    var checkSizeHeight = _paperSize.Width/2.0f;

                    var marginBasisX = IsPortrait ? checkSizeHeight : checkSizeWidth;
                    var marginBasisY = IsPortrait ? checkSizeWidth : checkSizeHeight;

                    left = Converter.InchesToPoints(t.Left - marginBasisX) + width/2.0f;
                    top = Converter.InchesToPoints(t.Top - marginBasisY) + height/2.0f;
                }
            }

            var sketchImageHandler = t.SecondEstimate ? SketchImage2 : SketchImage1;
            if (sketchImageHandler != null)
            {
                // When the report has its own font, both layers are set to it and its default size
                // for the callback, and restored afterwards.
                var reportBaseFont = GetReportBaseFont(_report);
                Action<PdfContentByte, PdfContentByte> setupFunction = GetSetupFunction(reportBaseFont,
                                                                                        _report.DefaultFont.
                                                                                            SizeInPoints);
                if (setupFunction != null)
                {
                    setupFunction(directContent, directContentUnder);
                }

                sketchImageHandler(height, width, left, top, t.DocIdx, t.ImageType, t.PageIdx, t.ItemID, t.StructID,
                                   t.LevelID, t.RoofGroupID, t.SketchFlags, directContent, directContentUnder,
                                   reportBaseFont);

                var cleanupFunction = GetCleanupFunction(setupFunction);

                if (cleanupFunction != null)
                {
                    cleanupFunction(directContent, directContentUnder);
                }
            }
        }

        /// <summary>
        /// Returns null when the report has no font of its own. Callers treat null as "no font
        /// setup".
        /// </summary>
        private static BaseFont GetReportBaseFont(Report report)
        {
            if (!report.HasFont)
            {
                return null;
            }
            var reportBaseFont = FontServices.GetBaseFontFromFile(report.FontFileName);
            return reportBaseFont;
        }

        /// <summary>
        /// Saves the graphics state of both layers, then sets the report font and size on each.
        /// Returns null without a font, so no save is made.
        /// </summary>
        private Action<PdfContentByte, PdfContentByte> GetSetupFunction(BaseFont reportBaseFont, float fontSize)
        {
            if (reportBaseFont != null)
            {
                Action<PdfContentByte, PdfContentByte> setupFunction = (directContent, directContentUnder) =>
                                                                           {
                                                                               directContent.SaveState();
                                                                               directContentUnder.SaveState();
                                                                               directContent.SetFontAndSize(
                                                                                   reportBaseFont, fontSize);
                                                                               directContentUnder.SetFontAndSize(
                                                                                   reportBaseFont, fontSize);
                                                                           };
                return setupFunction;
            }
            return null;
        }

        /// <summary>
        /// Restores both layers. It is returned only when a setup existed, so each SaveState has
        /// exactly one RestoreState.
        /// </summary>
        private Action<PdfContentByte, PdfContentByte> GetCleanupFunction(
            Action<PdfContentByte, PdfContentByte> setupFunction)
        {
            if (setupFunction != null)
            {
                Action<PdfContentByte, PdfContentByte> cleanupFunction = (directContent, directContentUnder) =>
                                                                             {
                                                                                 directContent.RestoreState();
                                                                                 directContentUnder.RestoreState();
                                                                             };
                return cleanupFunction;
            }
            return null;
        }

        /// <summary>
        /// Full page means within 1.5 in of the paper size in both directions, for the current
        /// orientation. On 8.5 x 11 in portrait paper a token at least 7 x 9.5 in counts.
        /// </summary>
        private bool IsTokenFullPage(SketchTokenPO t)
        {
            const double margin = 1.5;
            var paperHeight = _paperSize.Height - margin;
            var paperWidth = _paperSize.Width - margin;
            var portHeight = IsPortrait ? paperHeight : paperWidth;
            var portWidth = IsPortrait ? paperWidth : paperHeight;

            return t.Height >= portHeight && t.Width >= portWidth;
        }

        /// <summary>
        /// Loads each path once with iText and caches it. Later calls with the same path reuse the
        /// first instance. Nothing is placed when loading returns null.
        /// </summary>
        private void AddImage(string path, float ptLeft, float ptTop, float ptWidth, float ptHeight, bool isWatermark)
        {
            iTextSharp.text.Image ri;
            if (!_pdfImages.ContainsKey(path))
            {
                ri = iTextSharp.text.Image.GetInstance(path);
                if (ri != null)
                {
                    _pdfImages.Add(path, ri);
                }
            }
            else
            {
                ri = _pdfImages[path];
            }

            if (ri == null)
            {
                return;
            }

            AddImage(ri, ptLeft, ptTop, ptWidth, ptHeight, isWatermark);
        }

        /// <summary>
        /// The size and position are set on the shared instance just before each add.
        /// SetAbsolutePosition takes the bottom-left corner, so on a 792 pt page a top of 72 pt and
        /// height of 144 pt gives y = 576. Watermarks go under all page content; other images are
        /// added through the document.
        /// </summary>
        private void AddImage(iTextSharp.text.Image ri, float ptLeft, float ptTop, float ptWidth,
                              float ptHeight, bool isWatermark)
        {
            ri.ScaleAbsolute(ptWidth, ptHeight);
            ri.SetAbsolutePosition(ptLeft, GetPdfTop(ptTop) - ptHeight);

            if (isWatermark)
            {
                _writer.DirectContentUnder.AddImage(ri);
            }
            else
            {
                RsfDocument.Add(ri);
            }
        }

        /// <summary>
        /// Converts the token box to pixels, inset by one pixel on every side so the image sits
        /// inside the border. Centres are truncated: a 301 px wide box gives hCenter = x + 150. The
        /// final size starts as the image's own pixel size.
        /// </summary>
        private static void GetDrawGraphicTokenDataPoints(GraphicTokenPO t, Image tImage, out float x, out float y,
                                                          out float w, out float h, out float hCenter,
                                                          out float vCenter,
                                                          out float finalWidth, out float finalHeight)
        {
            var width = Converter.InchToPixels(t.Width);
            var height = Converter.InchToPixels(t.Height);
            x = Converter.InchToPixels(t.Left) + 1.0f;
            y = Converter.InchToPixels(t.Top) + 1.0f;
            w = width - 2.0f;
            h = height - 2.0f;
            hCenter = x + (int) (width/2.0f);
            vCenter = y + (int) (height/2.0f);
            finalWidth = tImage.Width;
            finalHeight = tImage.Height;
        }

        /// <summary>
        /// Crops the image to the box and saves it over picFile, reporting the saved size through
        /// finalWidth and finalHeight. A file already in _changedImgs is only measured.
        /// </summary>
        private void DrawImage(Image tImage, GraphicTokenPO t, string picFile,
                               float w, float h, ref float finalWidth, ref float finalHeight)
        {
            if (_changedImgs.Contains(picFile))
            {
                finalWidth = tImage.Width;
                finalHeight = tImage.Height;
                tImage.Dispose();
                return;
            }

            // An image that fits is redrawn unchanged into a 24-bit, 300 dpi bitmap so the saved
            // JPEG has a uniform format.
            if (tImage.Width <= w && tImage.Height <= h) // Clip and Image Fits
            {
                var destRect = new RectangleF(0, 0, tImage.Width, tImage.Height);
                using (var newBitmap = CreateDefaultBitmap(tImage.Width, tImage.Height))
                {
                    using (var newGraphics = PrepareGraphics(newBitmap))
                    {
                        newGraphics.DrawImage(tImage, destRect);
                        tImage.Dispose();
                        SaveJpeg(newBitmap, picFile);
                        _changedImgs.Add(picFile);
                        finalWidth = newBitmap.Width;
                        finalHeight = newBitmap.Height;
                    }
                }
            }
            else
            {
                // make a rectangle to crop from
                float xDifference = 0;
                float yDifference = 0;
                float imgWidth = tImage.Width;
                float imgHeight = tImage.Height;
                // Extra width is cut away. Normal keeps the left edge; other modes cut evenly from
                // both sides. A 500 px image in a 300 px box gives a remainder of 200; CenterImage
                // then keeps pixels 100 to 400.
                if (imgWidth > w)
                {
                    float remainder = imgWidth - w;
                    if (t.SizeMode != EnumSizeMode.Normal)
                    {
                        xDifference = remainder/2.0f;
                    }
                    imgWidth = imgWidth - remainder;
                }


                if (imgHeight > h)
                {
                    float remainder = imgHeight - h;
                    if (t.SizeMode != EnumSizeMode.Normal)
                    {
                        yDifference = remainder/2.0f;
                    }
                    imgHeight = imgHeight - remainder;
                }

                var srcRect = new RectangleF(xDifference, yDifference, imgWidth, imgHeight);
                var destRect = new RectangleF(0, 0, imgWidth, imgHeight);

                using (var newBitmap = CreateDefaultBitmap((int) Math.Floor(imgWidth), (int) Math.Floor(imgHeight)))
                {
                    using (var newGraphics = PrepareGraphics(newBitmap))
                    {
                        newGraphics.DrawImage(tImage, destRect, srcRect, GraphicsUnit.Pixel);
                        tImage.Dispose();
                        SaveJpeg(newBitmap, picFile);
                        _changedImgs.Add(picFile);
                        finalWidth = newBitmap.Width;
                        finalHeight = newBitmap.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Fits the image inside the box, keeping its aspect ratio, centred on the given centre
        /// point.
        /// </summary>
        private static RectangleF StretchImage(Image tImage, float x, float y,
                                               float w, float h, float hCenter,
                                               float vCenter)
        {
            var currentRatio = (float) tImage.Width/tImage.Height;
            var controlRatio = w/h;
            var finalRec = new RectangleF(0, 0, 0, 0);

            finalRec = ScaleRectIfNeeded(x, y, w, h, hCenter, vCenter, currentRatio, controlRatio, finalRec);

            return finalRec;
        }

        /// <summary>
        /// If the box is wider in ratio than the image, heights are matched. If narrower, widths
        /// are matched. Equal ratios fill the box at x, y. Example: a 400 x 200 box (ratio 2) and a
        /// 100 x 100 image (ratio 1) give a 200 x 200 rectangle at hCenter - 100, vCenter - 100.
        /// </summary>
        private static RectangleF ScaleRectIfNeeded(float x, float y, float w, float h, float hCenter, float vCenter,
            float ratio, float controlRatio, RectangleF tempRec)
        {
            if (controlRatio > ratio)
            {
                // Match heights
                tempRec.Height = h;
                tempRec.Width = (float) Convert.ToDecimal(tempRec.Height*ratio);

                tempRec.X = hCenter - tempRec.Width/2.0f;
                tempRec.Y = vCenter - tempRec.Height/2.0f;
            }
            else if (controlRatio < ratio)
            {
                // Match widths
                tempRec.Width = w;
                tempRec.Height = (float) Convert.ToDecimal(tempRec.Width/ratio);

                tempRec.Y = vCenter - tempRec.Height/2.0f;
                tempRec.X = hCenter - tempRec.Width/2.0f;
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
        /// An image that is not already a 24-bit RGB JPEG is saved as one to a new temporary file.
        /// The token then points there and the file is queued for deletion. Returns the token's
        /// current path either way.
        /// </summary>
        private string EnsureJpeg(Image tImage, GraphicTokenPO t)
        {
            if (!Equals(tImage.RawFormat, ImageFormat.Jpeg) || tImage.PixelFormat != PixelFormat.Format24bppRgb)
            {
                t.CurrentValue = _provider.GetTempFilename("", "");
                _imagesToRemove.Add(t.CurrentValue);
                SaveJpeg(tImage, t.CurrentValue);
            }
            return t.CurrentValue;
        }

        /// <summary>
        /// Saves as JPEG, and does nothing for a null path. If GDI+ fails, the image is copied into
        /// a bitmap, converted to 24-bit RGB if needed, encoded through DecreaseQualityMemoryStream
        /// at 100, and written over the path.
        /// </summary>
        private static void SaveJpeg(Image i, string path)
        {
            try
            {
                if (path != null)
                {
                    i.Save(path, ImageFormat.Jpeg);
                }
            }
            catch
            {
                var bmp = new Bitmap(i);
                if (bmp.PixelFormat != PixelFormat.Format24bppRgb)
                {
                    bmp = bmp.Clone(new RectangleF(0, 0, bmp.Width, bmp.Height), PixelFormat.Format24bppRgb);
                }

                using (var ms = ImageManipulation.DecreaseQualityMemoryStream(bmp, 100))
                {
                    using (var windowsStream = new FileStream(path, FileMode.Create, FileAccess.Write,
                                                              FileShare.None))
                    {
                        ms.WriteTo(windowsStream);
                    }
                }
            }
        }

        /// <summary>
        /// 24 bits per pixel with no alpha, matching what SaveJpeg writes.
        /// </summary>
        private static Bitmap CreateDefaultBitmap(int width, int height)
        {
            return new Bitmap(width, height, PixelFormat.Format24bppRgb);
        }

        /// <summary>
        /// Sets 300 dpi on the bitmap and high-quality smoothing, compositing, interpolation and
        /// pixel offset. The caller owns and disposes the returned Graphics.
        /// </summary>
        private static Graphics PrepareGraphics(Bitmap b)
        {
            b.SetResolution(300, 300);
            var g = Graphics.FromImage(b);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.High;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            return g;
        }

        #endregion

        #region Lines, colors and shapes

        /// <summary>
        /// Strokes a line through the middle of the token's box: across for horizontal lines, down
        /// for vertical ones. Colour, width and dash settings are wrapped in save and restore so
        /// they do not leak to later drawing.
        /// </summary>
        private void DrawLine(LineTokenPO lineToken)
        {
            float w1;
            var x = Converter.InchesToPoints(lineToken.Left);
            var y = Converter.InchesToPoints(lineToken.Top);
            var w = Converter.InchesToPoints(lineToken.Width);
            var h = Converter.InchesToPoints(lineToken.Height);
            var cb = _writer.DirectContent;
            cb.SaveState();

            cb.SetColorStroke(GetPDFColor(lineToken.LineColorIdx));
            cb.SetColorFill(GetPDFColor(lineToken.LineColorIdx));
            cb.SetLineWidth(Converter.InchesToPoints(DetermineLineThickness(lineToken)));

            switch (lineToken.LineStyle)
            {
                // Round caps turn the 0.1 pt dashes, 4 pt apart, into dots. In the dash-dot
                // patterns the zero-length segments likewise draw as dots.
                case DashStyle.Dot:
                    cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                    cb.SetLineDash(0.1f, 4f, 0.1f);
                    break;
                case DashStyle.DashDot:
                    cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                    cb.SetLineDash(new[]
                                   {
                                       3f, 3f, 0f, 3f
                                   }, 0);
                    break;
                case DashStyle.DashDotDot:
                    cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                    cb.SetLineDash(new[]
                                   {
                                       3f, 3f, 0f, 3f, 0f
                                   }, 0);
                    break;
                case DashStyle.Solid:
                    break;
                default:
                    cb.SetLineDash(3, 3);
                    break;
            }

            // Horizontal example: Top 1 in and Height 0.02 in give 72.72 pt from the top, which is
            // y = 719.28 on a 792 pt page.
            if (lineToken.Direction == LineDirection.Horizontal)
            {
                w1 = h/2;
                y = GetPdfTop(y + w1);
                cb.MoveTo(x, y);
                cb.LineTo(x + w, y);
            }
            else
            {
                w1 = w/2;
                y = GetPdfTop(y);
                x += w1;
                cb.MoveTo(x, y);
                cb.LineTo(x, y - h);
            }
            cb.Stroke();
            cb.RestoreState();
        }

        /// <summary>
        /// Draws a token's background and border before its content. AutoSize graphics are first
        /// resized to the image's pixel size in inches, and that new size also applies when the
        /// image is drawn. Tokens with no border and a transparent background draw nothing.
        /// </summary>
        private void DrawBox(TokenPO token)
        {
            if (token == null)
            {
                return;
            }
            var bmpImg = token as GraphicTokenPO;
            if (bmpImg != null && bmpImg.SizeMode == EnumSizeMode.AutoSize)
            {
                if (bmpImg.ImageBytes == null)
                {
                    if (!string.IsNullOrEmpty(bmpImg.CurrentValue))
                    {
                        // A file that cannot be opened leaves the token size as it was.
                        try
                        {
                            using (Image newImage = Image.FromFile(bmpImg.CurrentValue, false))
                            {
                                bmpImg.Width = Converter.PixelsToInch(newImage.Width);
                                bmpImg.Height = Converter.PixelsToInch(newImage.Height);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    using (var ms = new MemoryStream(bmpImg.ImageBytes, false))
                    {
                        using (Image newImage = Image.FromStream(ms))
                        {
                            bmpImg.Width = Converter.PixelsToInch(newImage.Width);
                            bmpImg.Height = Converter.PixelsToInch(newImage.Height);
                        }
                    }
                }
            }

            var c = GetColorFromTable(token.BgColorIdx);
            var transparent = c.Name == "Transparent";
            if (!token.DrawBorder && transparent)
            {
                return;
            }
            var ptLeft = Converter.InchesToPoints(token.Left);
            var ptTop = Converter.InchesToPoints(token.Top);
            var ptWidth = Converter.InchesToPoints(token.Width);
            var ptHeight = Converter.InchesToPoints(token.Height);

            var cb = _writer.DirectContent;
            cb.SaveState();
            if (token.DrawBorder)
            {
                cb.SetLineWidth(Converter.InchesToPoints(token.BorderWidth));
                cb.SetColorStroke(GetPDFColor(token.BorderColorIdx));
                switch (token.BorderStyle)
                {
                    case DashStyle.Solid:
                        break;
                    case DashStyle.Dot:
                        cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                        cb.SetLineDash(0.1f, 4f, 0.1f);
                        break;
                    case DashStyle.DashDot:
                        cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                        cb.SetLineDash(new[] {3f, 3f, 0f, 3f}, 0);
                        break;
                    case DashStyle.DashDotDot:
                        cb.SetLineCap(PdfContentByte.LINE_CAP_ROUND);
                        cb.SetLineDash(new[] {3f, 3f, 0f, 3f, 0f}, 0);
                        break;
                    default:
                        cb.SetLineDash(3, 3);
                        break;
                }
            }
            else
            {
                cb.SetLineWidth(0);
                cb.SetColorStroke(GetPDFColor(Color.Transparent));
            }


            // Only tokens with a visible background and no image or sketch are filled; the others
            // get just the outline. iText's rectangle origin is the bottom-left corner, so the
            // bottom edge (top + height) is flipped.
            if (!transparent && !(token is GraphicTokenPO) && !(token is SketchTokenPO))
            {
                cb.SetColorFill(GetPDFColor(c));
                cb.RoundRectangle(ptLeft, GetPdfTop(ptTop + ptHeight),
                                  ptWidth, ptHeight, token.BorderRadius);
                cb.ClosePathFillStroke();
            }
            else
            {
                cb.RoundRectangle(ptLeft, GetPdfTop(ptTop + ptHeight), ptWidth,
                                  ptHeight, token.BorderRadius);
                cb.ClosePathStroke();
            }
            cb.RestoreState();
        }



        #endregion

        #endregion

        #region Text

        /// <summary>
        /// A positive LineHeight is used as given. Otherwise 0.0125 in, about 0.9 pt at 72 points
        /// per inch.
        /// </summary>
        private float DetermineLineThickness(LineTokenPO lineToken)
        {
            if (lineToken.LineHeight > 0)
            {
                return lineToken.LineHeight;
            }
            return 0.0125f;
        }

        /// <summary>
        /// A formatted token on the same Top as the previous formatted token starts where that one
        /// ended. Barcodes bypass text layout. Tokens with no wrapping or with rotation are cut to
        /// fit; others go through column layout. _prevText.Width then takes the drawn width for the
        /// next token.
        /// </summary>
        private void DrawToken(TextTokenPO t)
        {
            if (t == null)
            {
                return;
            }

            if (_prevText != null && _prevText.Formatted && t.Formatted && SysMath.CompareDoubles(t.Top, _prevText.Top) == 0)
            {
                t.Left = _prevText.Left + _prevText.Width;
            }

            if (t.PrintBarcode)
            {
                PrintAsBarcode(t);
                return;
            }

            var pxWidth = Converter.InchToPixels(t.Width);
            var ptLeft = Converter.InchesToPoints(t.Left);
            var ptTop = Converter.InchesToPoints(t.Top);
            var ptWidth = Converter.InchesToPoints(t.Width);
            Font f;
            GetFont(t, out f);

            // _prevText is updated before drawing, so the next token chains from this one.
            t.Copy(_prevText);

            if (t.WrappingStyle == WrapStyle.NoWrapping || t.RotationAngle != 0)
            {
                ChopText(t, pxWidth, ptLeft, ptTop, ptWidth, f);
                return;
            }

            AddText(t, ptLeft, ptTop, ptWidth, f, GetPDFAlignment(t.Alignment));
            var myWidth = PrintHelper.GetPDFStringWidth(t.CurrentValue,
                                                              FontCache.GetITextFont(f, Color.Black));

            if (_prevText != null)
            {
                _prevText.Width = Converter.PointsToInches(myWidth);
            }
        }

        /// <summary>
        /// Removes characters from the end until the GDI+ width at 300 dpi fits the token's pixel
        /// width. "Invoice total" might become "Invoice tot". The shortened text is drawn with the
        /// token's rotation.
        /// </summary>
        private void ChopText(TextTokenPO t, float pxWidth, float ptLeft, float ptTop, float ptWidth, Font f)
        {
            Font newFont = f;
            var curWidth = GraphicsHelp.MeasureDisplayStringWidth(_g, t.CurrentValue, newFont);
            while (curWidth > pxWidth)
            {
                t.CurrentValue = t.CurrentValue.Remove(t.CurrentValue.Length - 1, 1);
                curWidth = GraphicsHelp.MeasureDisplayStringWidth(_g, t.CurrentValue, newFont);
            }

            AddText(t, ptLeft, ptTop, ptWidth, f, GetPDFAlignment(t.Alignment), t.RotationAngle);
            var myWidth = PrintHelper.GetPDFStringWidth(t.CurrentValue,
                                                              FontCache.GetITextFont(f, Color.Black));

            _prevText.Width = Converter.PointsToInches(myWidth);
        }

        private void AddText(TextTokenPO t, float ptLeft, float ptTop, float ptWidth, Font f, int alignment)
        {
            AddText(t, ptLeft, ptTop, ptWidth, f, alignment, 0);
        }

        /// <summary>
        /// The column is widened, rounding up, to the text's own PDF width so that one line never
        /// wraps: a 101.3 pt string in a 90 pt box gets 102 pt. The height of "|" serves as the
        /// line height when placing the text below the flipped top.
        /// </summary>
        private void AddText(TextTokenPO t, float ptLeft, float ptTop, float ptWidth, Font f,
                             int alignment, int rotateAngle)
        {
            ptTop = GetPdfTop(ptTop);

            var cb = _writer.DirectContent;

            var textFont = FontCache.GetITextFont(f, GetColorFromTable(t.FontColorIdx));

            var itf = FontCache.GetITextFont(f, Color.Black);
            var pdfWidth = PrintHelper.GetPDFStringWidth(t.CurrentValue, itf);
            if (ptWidth < pdfWidth)
            {
                ptWidth = (float) Math.Ceiling(pdfWidth);
            }

            var s = PrintHelper.GetPDFStringSize(@"|", itf);
            var pdfHeight = s.Height;

            if (rotateAngle == 0)
            {
                var ct = new ColumnText(cb);
                ct.SetSimpleColumn(new Paragraph(t.CurrentValue, textFont), ptLeft, ptTop - pdfHeight,
                                   ptLeft + ptWidth, ptTop - pdfHeight, 0, alignment);
                ct.Go();
            }
            else
            {
                // Rotated text is placed as a single phrase at the same point, turned by
                // rotateAngle degrees and aligned around that point.
                ColumnText.ShowTextAligned(cb, alignment, new Phrase(t.CurrentValue, textFont), ptLeft, ptTop - pdfHeight, rotateAngle);
            }
        }

        /// <summary>
        /// Center and Right map to iText constants. Every other value is left-aligned.
        /// </summary>
        private static int GetPDFAlignment(TextAlign align)
        {
            switch (align)
            {
                case TextAlign.Center:
                    return Element.ALIGN_CENTER;
                case TextAlign.Right:
                    return Element.ALIGN_RIGHT;
            }
            return Element.ALIGN_LEFT;
        }

        /// <summary>
        /// Only R, G and B are kept, so alpha is dropped; Color.Transparent becomes white.
        /// </summary>
        private static iTextSharp.text.BaseColor GetPDFColor(Color c)
        {
            return new iTextSharp.text.BaseColor(c.R, c.G, c.B);
        }

        /// <summary>
        /// Indexes the current Paginator's colour table, so _pt must be set.
        /// </summary>
        private Color GetColorFromTable(int colorIdx)
        {
            return _pt.Pages.ColorTable[colorIdx];
        }

        private iTextSharp.text.BaseColor GetPDFColor(int colorIdx)
        {
            return GetPDFColor(GetColorFromTable(colorIdx));
        }

        /// <summary>
        /// Uses the current document page height, which follows rotation. A 72 pt top on a 792 pt
        /// page gives 720.
        /// </summary>
        private float GetPdfTop(float topInPoints)
        {
            return RsfDocument.PageSize.Height - topInPoints;
        }

        /// <summary>
        /// The report's default font applies only when the token has no font and the report has
        /// one. Otherwise the font comes from the paginator's font table.
        /// </summary>
        private void GetFont(TextTokenPO t, out Font f)
        {
            if (!t.HasFont && _report.HasFont)
            {
                f = _report.DefaultFont;
            }
            else
            {
                f = _pt.Pages.GetFont(t.FontIdx);
            }
        }

        #endregion

        #region Check

        /// <summary>
        /// "1" marks the box and an empty value draws nothing. Any other value draws only on
        /// user-created tokens. Past that check, the same mark is drawn as for "1".
        /// </summary>
        private void DrawToken(CheckTokenPO t)
        {
            bool markThis;

            if (t.CurrentValue == "1")
            {
                markThis = true;
            }
            else if (t.CurrentValue.Length == 0)
            {
                return;
            }
            else
            {
                markThis = false;
            }

            if (!markThis && !t.UserCreated)
            {
                return;
            }
            var ptLeft = Converter.InchesToPoints(t.Left);
            var ptTop = GetPdfTop(Converter.InchesToPoints(t.Top));
            var ptWidth = Converter.InchesToPoints(t.Width);
            var ptHeight = Converter.InchesToPoints(t.Height);
            var ptVCenter = ptHeight/2.0f;
            var ptHCenter = ptWidth/2.0f;

            var cb = _writer.DirectContent;

            cb.SetColorStroke(GetPDFColor(t.CheckColorIdx));
            // A fixed 0.4 pt stroke in the check colour, drawn straight on the direct content.
            cb.SetLineWidth(0.4f);
            if (t.MarkType == CheckType.X)
            {
                // Begin bottom left, end top right
                cb.MoveTo(ptLeft, ptTop - ptHeight);
                cb.LineTo(ptLeft + ptWidth, ptTop);
                cb.ClosePathStroke();

                // Begin top left, end bottom right
                cb.MoveTo(ptLeft, ptTop);
                cb.LineTo(ptLeft + ptWidth, ptTop - ptHeight);
                cb.ClosePathStroke();
            }
            else if (t.MarkType == CheckType.Checkmark)
            {
                // Begin left-middle, end bottom-middle
                cb.MoveTo(ptLeft, ptTop - ptVCenter);
                cb.LineTo(ptLeft + ptHCenter, ptTop - ptHeight);
                cb.ClosePathStroke();

                // Begin bottom-middle, end top-right
                cb.MoveTo(ptLeft + ptHCenter, ptTop - ptHeight);
                cb.LineTo(ptLeft + ptWidth, ptTop);
                cb.ClosePathStroke();
            }
        }


        #endregion
    } // End of PdfRender Class
}
