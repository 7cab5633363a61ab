/*
 * Breaks a report's tree of sections and tokens into pages of print objects. A caller drives it
 * through PaginateSinglePage, passing parent and current back in each time; every call runs
 * PagifySinglePage until a page overflows or the body is used up. PagifySinglePage walks a
 * section's children, places each token that fits onto _currentPage, removes it from the tree and
 * recurses into child sections. When something does not fit, the section is flagged as broken
 * across pages and the walk stops with current pointing where the next page resumes.
 * SetupHeaderAndFooter opens each new page, reserving space for margins, headers, footers,
 * repeated section headers and watermarks. All layout state (_currentPage, page usage, reserved
 * space, _changePosition) lives in fields shared by these methods.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.ResourceStrings.Report;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Report;
using System.IO.Compression;

namespace Jalterel.Core.Report.Print
{
    public class Paginator
    {
        #region Members

        private readonly ICurrentCultureInfo _currentCultureInfo;
        /// <summary>
        /// Also owns the shared color and font tables; every AddToken call below passes them in,
        /// and watermark colors and fonts are added to them.
        /// </summary>
        private readonly PageCollection _pages = new PageCollection();
        private Report _report;
        /// <summary>
        /// Number of pages started so far; stays 0 until the first page is opened. Header and
        /// footer choices compare it with 1, and GetRealTop stops at the body once it passes 1.
        /// </summary>
        private int _currentPageNumber = 0;
        /// <summary>
        /// Page that tokens are currently added to; SetupHeaderAndFooter replaces it with a fresh
        /// Page each time it opens a page.
        /// </summary>
        private Page _currentPage = null;
        /// <summary>
        /// Starts true so the first SetupHeaderAndFooter call opens page one; set again whenever
        /// content overflows or a section asks for a page break after it.
        /// </summary>
        private bool _newPage = true;

        /// <summary>
        /// Page size in inches; PrepareForPagination swaps width and height to match the report
        /// orientation.
        /// </summary>
        private float _pageWidth = 0;
        private float _pageHeight = 0;
        /// <summary>
        /// Distance from the page top taken up by the top margin, headers and repeated section
        /// headers; rebuilt every time a page is opened.
        /// </summary>
        private float _reservedSpaceTop = 0;
        /// <summary>
        /// Bottom margin plus footer heights; a token fits only if its bottom edge stays above
        /// _pageHeight minus this value.
        /// </summary>
        private float _reservedSpaceBottom = 0;
        /// <summary>
        /// Lowest bottom edge placed on the current page, measured from the page top; starts at the
        /// reserved top plus section header height and grows as tokens are added.
        /// </summary>
        private float _currentPageUsage = 0;
        /// <summary>
        /// Body height left for content on the current page. FillPage compares against it, and a
        /// section page header shrinks it.
        /// </summary>
        private float _tempPageHeight = 0;

        private Section _header;
        private Section _body;
        private Section _footer;
        private Section _reportHeader;
        private Section _firstPageHeader;
        private Section _reportFooter;
        private Section _firstPageFooter;
        private Section _sectionPgFooter;
        private Section _sectionPgHeader;

        /// <summary>
        /// Entries that IsInContents searches, so a contents record is not put on a page a second
        /// time.
        /// </summary>
        private List<TableContentsEntryStruct> _tableContents = new List<TableContentsEntryStruct>();

        /// <summary>
        /// Description of the top-level section that the tokens being placed belong to; passed with
        /// every AddToken. Reset to empty at the start of each PagifySinglePage, so the first
        /// description found afterwards wins.
        /// </summary>
        private string _lastTopSecDesc = "";
        /// <summary>
        /// Vertical offset subtracted from each token's real top so continued content begins just
        /// below the reserved space. Example: a token at real top 12.0 overflows, so this becomes
        /// 12.0; the next page reserves 1.5 at the top, giving 10.5, and the token then lands at
        /// 12.0 - 10.5 = 1.5.
        /// </summary>
        private float _changePosition = 0;
        /// <summary>
        /// Running count of body tokens placed; a keep-together section is only pushed to a new
        /// page once at least one token has been placed.
        /// </summary>
        private int _tokensAdded = 0;
        /// <summary>
        /// These two flags keep a section page footer and header from being added twice to one
        /// page; PaginateSinglePage clears both when a page overflows.
        /// </summary>
        private bool _pageFooterAdded = false;
        private bool _pageHeaderAdded = false;

        private IGeneralDataProvider _provider;

        private readonly string _demoString;
        private readonly bool _reportDemoWatermarkAvailable;

        /// <summary>
        /// Reserved at the top of a page that uses a letterhead but has no header sections, unless
        /// the report is a sketch.
        /// </summary>
        const float DEFAULT_LETTERHEAD_HEIGHT = 1.5f;                 //inches
        /// <summary>
        /// Rotation in degrees for the long and short angled watermarks.
        /// </summary>
        const int UP_ANGLE = 45;

        /// <summary>
        /// Static, so every instance shares it; GetAllFonts adds it to its result when no placed
        /// token already uses it.
        /// </summary>
        private static readonly Font _demoFont = new Font("Arial", 36, FontStyle.Bold | FontStyle.Italic);
        /// <summary>
        /// Print objects from the first-page or report header placed on page one, kept so
        /// RemoveHeaderTokens can take them off again when the first body section suppresses the
        /// header.
        /// </summary>
        private List<TokenPO> _rptFirstPgHeaderTokens = new List<TokenPO>();

        private readonly string _cultureName = "";

        /// <summary>
        /// Drives the color and row spacing of the demo watermark.
        /// </summary>
        private readonly Random _random = new Random();

        #endregion

        /// <summary>
        /// Only stores its inputs and builds the demo text once from the application name; page
        /// size is matched to the orientation later, in PrepareForPagination.
        /// </summary>
        public Paginator(ICurrentCultureInfo currentCultureInfo, Report report, IGeneralDataProvider provider, bool reportDemoWatermarkAvailable, float pageWidth, float pageHeight, string cultureName)
        {
            _currentCultureInfo = currentCultureInfo;

            _report = report;
            _provider = provider;
            _demoString = RS.JALTEREL_DEMO(_provider.GetApplicationForDisplay()) + " ";
            _reportDemoWatermarkAvailable = reportDemoWatermarkAvailable;

            _pageWidth = pageWidth;
            _pageHeight = pageHeight;

            _cultureName = cultureName;
        }

        /// <summary>
        /// When set and the demo watermark is off, this text is drawn rotated on every page opened;
        /// it is placed lower and further left than the short one.
        /// </summary>
        public string LongAngledWaterMark { get; set; }
        public string ShortAngledWaterMark { get; set; }

        public Report Report { get { return _report; } }
        public float PageWidth { get { return _pageWidth; } set { _pageWidth = value; } }
        public float PageHeight { get { return _pageHeight; } set { _pageHeight = value; } }
        public PageCollection Pages { get { return _pages; } }
        public float ReservedSpaceTop { get { return _reservedSpaceTop; } set { _reservedSpaceTop = value; } }
        public float ReservedSpaceBottom { get { return _reservedSpaceBottom; } set { _reservedSpaceBottom = value; } }
        /// <summary>
        /// Exposes the pending page-break flag, which the caller can read after PaginateSinglePage
        /// to learn whether content is left for another page.
        /// </summary>
        public bool NewPage { get { return _newPage; } set { _newPage = value; } }

        public string LastTopSectionDesc { get { return _lastTopSecDesc; } set { _lastTopSecDesc = value; } }
        public string Culture { get { return _cultureName; } }


        #region Pagination

        /// <summary>
        /// Same signature as PagifySinglePage, so FillPage can run the pagination step on each copy
        /// it makes.
        /// </summary>
        delegate void PagifyMethod(ref Section parent, ref Section current);

        /// <summary>
        /// Places the contents of current onto the page, depth first. On return, either the section
        /// is fully placed (its placed children have been removed) or _newPage is set and current
        /// and parent have been moved, through ref, to the section where the next page resumes.
        /// </summary>
        private void PagifySinglePage(ref Section parent, ref Section current)
        {
            // GetRealTop and GetRealLeft add up offsets through Parent links, so the link must be
            // set before any position is worked out.
            current.Parent = parent;

            _lastTopSecDesc = "";

            // Opens a new page if one is pending; otherwise adds this section's own page header
            // and footer if the page does not have them yet.
            SetupHeaderAndFooter(true, ref current);

            // A section with an embedded PDF becomes a single PDF token at its real top; its
            // children are never walked.
            if (current.HasEmbeddedPdf())
            {
                SetLastTopSectionDesc(current);
                SetHasATokenPrinted(current, true);
                _currentPage.AddToken(new PdfTokenPO() { Pdf = current.ExternalPdf, Top = GetRealTop(current) }, _lastTopSecDesc);
                _currentPage.HasBodyToken = true;
                _tokensAdded++;

                //in case the next section has no children, we need to sneak its table content in between
                SetCurrentPgTableContent(current);
                return;
            }

            // Callees remove children as they place them and lower i to match, so the loop reads
            // the next unplaced child.
            for (int i = 0; i < current.Children.Count; i++)
            {
                // Runs on every child but only acts on page one while no body token has been
                // placed yet.
                SuppressHeader(current);

                Token token = current.Children[i] as Token;

                if (token != null)
                {
                    bool doBreak, doContinue;
                    PagifyToken(token, current, true, ref i, out doBreak, out doContinue);
                    if (doContinue) continue;
                    if (doBreak) break;
                }
                else
                {
                    Section section = current.Children[i] as Section;
                    if (section != null)
                    {
                        // Section headers flagged to hide under a letterhead are dropped from the
                        // tree rather than placed.
                        if (SuppressSectionHeader(section))
                        {
                            current.Remove(section);
                            i--;
                            continue;
                        }
                        
                        // Passes a pending contents entry down to the child, so it is recorded on
                        // the page where the child's content actually appears.
                        SetTableContentInfo(current, section);
                        
                        //until fillpage is fixed, we need to do this
                        section.Parent = current;

                        // Keep-together check. Example: real top 9.0, height 2.0, _changePosition
                        // 0, page height 11, reserved bottom 1: 11.0 > 10.0, so the walk stops and
                        // the section resumes on the next page.
                        if (section.KeepTogether && (GetRealTop(section) + section.Height - _changePosition > _pageHeight - _reservedSpaceBottom) && _tokensAdded > 0)
                        {
                            BreakAcrossPages(section, ref current, out parent);
                            break;
                        }
                        // Added to support PageBreakBefore on Report Design section
                        if (section.PageBreakBefore && _currentPage.HasBodyToken && _currentPage.NumTokens > 0)
                        {
                            BreakAcrossPages(section, ref current, out parent);
                            break;
                        }                        

                        // The copy is taken before the recursion, because the recursion removes
                        // the section's children as it places them.
                        Section origFillPage = null;
                        if (section.IsFillPage && section.LastIterativeSec)
                            origFillPage = (Section)section.Copy();

                        // Recursion: the child is placed using current as its parent; if the child
                        // overflows, this call sets _newPage.
                        PagifySinglePage(ref current, ref section);

                        // Repeats blank copies of the template section to fill the rest of the
                        // page; does nothing when origFillPage is null.
                        FillPage(origFillPage, true, PagifySinglePage, ref current);
                        // The child overflowed, so the walk resumes from the child, and the caller
                        // gets it back through current and parent.
                        if (_newPage)
                        {
                            SetBrokenAcrossPages(current);
                            current = section;
                            parent = current.Parent;
                            break;
                        }

                        // The child was placed in full, so it leaves the tree, and i is lowered to
                        // match.
                        current.Remove(section);
                        i--;
                    }
                }
            }

            // Page break after: the next content starts a page whose offset equals this section's
            // bottom, so that content lands at the top of the new page.
            if (!_newPage && current.PageBreakAfter)
            {
                _changePosition = GetRealTop(current) + current.GetObjectHeight();
                SetBrokenAcrossPages(current);
                _newPage = true;
            }
        }

        /// <summary>
        /// Either opens a new page, working out reserved space and adding headers, footers,
        /// repeated section headers and watermarks, or, when no page is due, adds any section page
        /// header and footer still missing in single-page mode.
        /// </summary>
        private void SetupHeaderAndFooter(bool singlePg, ref Section current)
        {
            // Counts as the first page before any page exists, or while still on page one with no
            // break pending.
            bool isFirstPage = (_currentPageNumber == 0 || (_currentPageNumber == 1 && !_newPage));
            bool hasLetterHead = (isFirstPage && _report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead) || (_report.LetterHeadOption == LetterHeadEnum.LetterHead);

            if (_newPage)
            {
                // A pending break only opens a page once the current page's usage reaches its
                // reserved top, or when no page exists yet; otherwise the flag is dropped below
                // and the current page keeps filling.
                if (_currentPageUsage >= _reservedSpaceTop || _currentPageNumber == 0)
                {
                    // Reserved space is rebuilt from the margins for each page, then header and
                    // footer heights are added to it.
                    _reservedSpaceTop = _report.TopMargin;
                    _reservedSpaceBottom = _report.BottomMargin;

                    bool suppressHeader = IsSuppressHeader(current, true);
                    bool suppressFooter = IsSuppressFooter(current, true);

                    // The first-page header takes priority on page one. Under a letterhead its
                    // space is kept even when the header is suppressed; in plain mode suppression
                    // frees the space.
                    if (isFirstPage && _firstPageHeader != null && _firstPageHeader.HasChildren)
                    {
                        if (!suppressHeader || _report.LetterHeadOption != LetterHeadEnum.Plain)
                            _reservedSpaceTop += _firstPageHeader.Height;
                    }
                    else if (_reportHeader != null)
                    {
                        if (!suppressHeader || _report.LetterHeadOption == LetterHeadEnum.LetterHead)
                            _reservedSpaceTop += _reportHeader.Height;
                    }
                    else if (hasLetterHead)
                    {
                        if (!_report.IsSketch)
                            _reservedSpaceTop += DEFAULT_LETTERHEAD_HEIGHT;
                    }

                    // A section page header's height is added to the reserved top unless a
                    // letterhead is in use.
                    SetSectionPageHeader(current, !singlePg, hasLetterHead);

                    if (isFirstPage && _firstPageFooter != null && !suppressFooter)
                        _reservedSpaceBottom += _firstPageFooter.Height;
                    else if (_reportFooter != null && !suppressFooter)
                        _reservedSpaceBottom += _reportFooter.Height;

                    SetSectionPageFooter(current, !singlePg);

                    float secHeight = 0;

                    // Repeated headers of broken sections are measured only (add is false) so
                    // their height can be reserved; they are placed further down, once the page
                    // exists.
                    if (_newPage && (singlePg || _pages.Count > 0))
                    {
                        secHeight = AddSectionHeader(current, false);
                    }

                    // Example: page 11, reserved top 1.5, bottom 1.0, section headers 0.5 gives a
                    // body height of 8.0 and a starting usage of 2.0.
                    _tempPageHeight = _pageHeight - (_reservedSpaceBottom + _reservedSpaceTop + secHeight);
                    _currentPageUsage = _reservedSpaceTop + secHeight;

                    // In single-page mode a page that got no body token is reused under the same
                    // number.
                    if (!singlePg || _currentPage == null || _currentPage.HasBodyToken)
                        _currentPageNumber++;

                    _currentPage = new Page();
                    
                    // The demo watermark replaces the custom angled watermarks; they are never
                    // drawn together.
                    if (_reportDemoWatermarkAvailable)
                        GenerateDemoWatermark();
                    else
                    {
                        //watermarks
                        if (!string.IsNullOrEmpty(LongAngledWaterMark))
                            GenerateAngledWatermark(LongAngledWaterMark, "LONG");
                        if(!string.IsNullOrEmpty(ShortAngledWaterMark))
                            GenerateAngledWatermark(ShortAngledWaterMark, "SHORT");
                    }
                    if (_report.Orientation == PaperOrientation.Landscape)
                    {
                        _currentPage.IsLandscape = true;
                    }
                    
                    // Header, footer and section headers are placed before _reservedSpaceTop grows
                    // by secHeight, because AddSectionHeaderTokens positions tokens relative to
                    // the reserved top as it stands.
                    AddHeader(suppressHeader);
                    AddFooter(suppressFooter, false);
                    AddSectionHeader(current, true);

                    _reservedSpaceTop += secHeight;
                    // Body content continuing from the previous page is shifted down below the
                    // full reserved top.
                    _changePosition -= _reservedSpaceTop;

                    _pages.Add(_currentPage);
                    _newPage = false;
                    return;
                }
            }

            // No new page: single-page mode adds this section's own page header and footer once
            // per page, since the page may have been opened for a different section.
            _newPage = false;
            if (singlePg)
            {
                if (!_pageHeaderAdded)
                {
                    SetSectionPageHeader(current, true, hasLetterHead);
                    if (_sectionPgHeader != null)
                    {
                        // The header takes body space, so the body height shrinks, usage grows and
                        // lowering _changePosition pushes the following content down by the same
                        // amount.
                        _tempPageHeight -= _sectionPgHeader.Height;
                        _currentPageUsage += _sectionPgHeader.Height;
                        AddHeader(true);
                        _pageHeaderAdded = true;
                        _changePosition -= _sectionPgHeader.Height;
                    }
                }
                if (!_pageFooterAdded)
                {
                    SetSectionPageFooter(current, true);
                    if (_sectionPgFooter != null)
                    {
                        AddFooter(IsSuppressFooter(current, true), true);
                        _pageFooterAdded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Tries to place one token. doContinue tells the caller to move to the next index, doBreak
        /// that the page is full. index is lowered whenever the token leaves the child list, so the
        /// caller's loop stays aligned.
        /// </summary>
        private void PagifyToken(Token t, Section current, bool singlePg, ref int index, out bool doBreak, out bool doContinue)
        {
            doBreak = doContinue = false;

            MaybeStoreCustomFormTitle(t);

            if (singlePg)
                SetLastTopSectionDesc(t);

            // Hidden tokens are never printed; single-page mode also removes them from the tree.
            if (t.NotShowOnUI)
            {
                if (singlePg)
                {
                    current.Remove(t);
                    index = index - 1;
                }

                doContinue = true;
                return;
            }

            t.Parent = current;
            float origTop = t.Top, origLeft = t.Left;

            TextToken textToken = t as TextToken;

            // A text token inside a border keeps its stored top instead of being resolved through
            // its parents.
            if (textToken != null)
            {
                if (textToken.BorderParent == null)
                {
                    t.Top = GetRealTop(t);
                }
            }
            else
            {
                t.Top = GetRealTop(t);
            }

            // The top is shifted into page coordinates and the left is resolved through the parent
            // chain plus the left margin.
            t.Top -= _changePosition;
            t.Left = GetRealLeft(t) + _report.LeftMargin;

            //keep width  within page - right margin
            if (t.Left + t.Width > _pageWidth)
            {
                t.Width = _pageWidth - t.Left;
            }

            BorderToken borderToken = t as BorderToken;

            // Fits when its bottom is strictly above the reserved bottom area. Example: page 11,
            // reserved bottom 1.0, top 9.0, height 0.8: 9.8 < 10.0, so it is placed.
            if (t.Top + t.Height < _pageHeight - _reservedSpaceBottom)
            {
                SetHasATokenPrinted(current, true);
                // The parent is cleared before adding, and the token is then removed from the tree
                // so it is never placed again.
                t.Parent = null;
                _currentPage.AddToken(t, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);

                //remove the token we added
                current.Remove(t);

                // The border's sub-tokens are placed right after it on the same page.
                if (borderToken != null)
                {
                    borderToken.FixSubTokens();
                    foreach (Token tkn in borderToken.SubTokens)
                    {
                        tkn.Parent = null;
                        _currentPage.AddToken(tkn, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                    }
                }

                if ((t.Top + t.Height) > _currentPageUsage)
                {
                    _currentPageUsage = (t.Top + t.Height);
                }

                _currentPage.HasBodyToken = true;
                // The token left the child list, so the index steps back to keep the caller's loop
                // in place.
                index = index - 1;
                _tokensAdded++;

                //in case the previewing section doesn't have children, 
                //we need to sneak its table content in between
                SetCurrentPgTableContent(current);

                return;
            }

            //token is way too big to fit a page
            if (borderToken == null && _pageHeight - _reservedSpaceTop - _reservedSpaceBottom < t.Height)
            {
                current.Remove(t);
                //we need to adjust the index because we're still walking this list
                index = index - 1;
                doContinue = true;
                return;
            }

            // An oversized border has its sub-tokens spliced in at this index and the border
            // itself removed.
            if ((borderToken != null) && (t.Height > _pageHeight - _reservedSpaceBottom - _reservedSpaceTop))
            {
                borderToken.FixSubTokens();

                int ndx = index;
                for (int j = 0; j < borderToken.SubTokens.Count; j++)
                {
                    current.Add(ndx, borderToken.SubTokens[j]);
                    ndx++;
                }

                current.Remove(t);
                //step back so the first spliced sub-token is walked next
                index = index - 1;

                doContinue = true;
                return;
            }

            // The original coordinates are restored so the token can be positioned again on the
            // next page, using the new _changePosition.
            t.Top = origTop;
            t.Left = origLeft;

            _newPage = true;
            // The next page's offset starts at this token's real top; opening that page then
            // subtracts the reserved top from it.
            _changePosition = GetRealTop(t);
            SetBrokenAcrossPages(current);
            doBreak = true;
        }

        /// <summary>
        /// Holds the value of the last token named CUSTOM_FORM_TITLE met during pagination.
        /// </summary>
        public string CurrentCustomFormTitle { get; set; }

        private void MaybeStoreCustomFormTitle(Token t)
        {
            if (t.Name == "CUSTOM_FORM_TITLE")
                this.CurrentCustomFormTitle = t.CurrentValue;
        }

        /// <summary>
        /// Records a section's pending contents entry on the current page, then clears it so it is
        /// not recorded again; entries already found in _tableContents are skipped.
        /// </summary>
        private void SetCurrentPgTableContent(Section sec)
        {
            if (sec.TableContent && sec.ContentsEntry.Length > 0 && !IsInContents(sec.ContentsEntry))
            {
                _currentPage.AddTableContentsEntry(sec.ContentsEntry);
                sec.ContentsEntry = "";
                sec.TableContent = false;
            }
        }

        private void SetLastTopSectionDesc(Token t)
        {
            SetLastTopSectionDesc(t.Parent);
        }

        /// <summary>
        /// Walks up to the ancestor just below BODY and uses its description. Only sets the field
        /// while it is empty, and an empty description leaves it unchanged.
        /// </summary>
        private void SetLastTopSectionDesc(Section sec)
        {
            //This is the description of the section we will use for the toc and also the page down/up
            if (_lastTopSecDesc.Length == 0)
            {
                string sectionDescription = "";

                if (sec != null)
                    sectionDescription = sec.GetDescription(_cultureName);

                // Each step up replaces the description, so the top-level section's text wins over
                // its descendants'.
                while (sec != null && sec.Parent != null && sec.Parent.Name != "BODY")
                {
                    sec = sec.Parent;
                    sectionDescription = sec.GetDescription(_cultureName);
                }

                if (sectionDescription.Length > 0)
                    _lastTopSecDesc = sectionDescription;
            }
        }

        /// <summary>
        /// Moves a parent's contents entry to its child; the parent is cleared so the entry exists
        /// in one place only.
        /// </summary>
        private static void SetTableContentInfo(Section parent, Section child)
        {
            if (parent.TableContent && parent.ContentsEntry.Length > 0)
            {
                child.TableContent = true;
                child.ContentsEntry = parent.ContentsEntry;
                parent.TableContent = false;
                parent.ContentsEntry = "";
            }
        }

        /// <summary>
        /// Ends the page before sec: the next page's offset is sec's real top, current becomes sec
        /// so pagination resumes there, and parent follows it.
        /// </summary>
        private void BreakAcrossPages(Section sec, ref Section current, out Section parent)
        {
            _changePosition = GetRealTop(sec);
            _newPage = true;
            SetBrokenAcrossPages(current);
            current = sec;
            parent = current.Parent;
        }

        /// <summary>
        /// Fills the rest of the page with blank copies of a fill-page template. Example: template
        /// height 1.0, usage 6.0, body height 8.0: 7.0 &lt; 8.0, so a copy is placed at 6.0; usage
        /// becomes 7.0, then 8.0 &lt; 8.0 fails and filling stops.
        /// </summary>
        private void FillPage(Section origSection, bool singlePg, PagifyMethod pagifyMethod, ref Section current)
        {
            if (origSection != null && origSection.IsFillPage && origSection.LastIterativeSec)
            {
                //remove all data field contents from the tokens on the copied pages
                int numKids = origSection.Children.Count;
                // Data is cleared from the template so the copies show layout only: empty values,
                // no label text, no images.
                for (int i = 0; i < numKids; i++)
                {
                    Token tk = origSection.Children[i] as Token;

                    if (tk != null)
                    {
                        tk.CurrentValue = "";
                    }

                    LabelToken lblToken = origSection.Children[i] as LabelToken;

                    if (lblToken != null)
                    {
                        lblToken.Text = null;
                    }
                    else if (origSection.Children[i] is GraphicToken)
                    {
                        GraphicToken gt = (GraphicToken)origSection.Children[i];
                        gt.ImageBytes = null;
                    }
                }
                
                float startTop = _currentPageUsage;
                _changePosition = 0;

                // Copies are added while another full template height still fits in the remaining
                // body height, and stop once a copy no longer raises the page usage.
                while (origSection.Height + _currentPageUsage < _tempPageHeight)
                {
                    // With the parent cleared, Top alone gives the copy's absolute position,
                    // starting where the page's usage stood.
                    origSection.Parent = null;
                    origSection.Top = startTop;

                    if (!singlePg)
                        origSection.Top -= _reservedSpaceTop;

                    Section copiedSec = (Section)origSection.Copy();
                    copiedSec.IsFillPage = false;
                    copiedSec.LastIterativeSec = false;

                    float usageBefore = _currentPageUsage;
                    pagifyMethod(ref current, ref copiedSec);
                    // Stops once a copy no longer raises the page usage, for example when the copy
                    // placed nothing.
                    if (_currentPageUsage <= usageBefore)
                        break;

                    startTop += copiedSec.Height;
                }
            }
        }

        /// <summary>
        /// On page one, before any body token, a suppressed header is taken off the page and its
        /// space is freed. Example: reserved top 2.5, top margin 1.0, section header 0.5: 1.0 is
        /// freed, _changePosition grows by 1.0 so the body moves up, and the reserved top becomes
        /// 1.5.
        /// </summary>
        private void SuppressHeader(Section current)
        {
            if (_currentPageNumber == 1 && !_currentPage.HasBodyToken && IsSuppressHeader(current, true))
            {
                RemoveHeaderTokens();

                float sectionHeaderHeight = _sectionPgHeader != null ? _sectionPgHeader.Height : 0;
                _changePosition += (_reservedSpaceTop - _report.TopMargin - sectionHeaderHeight);
                _reservedSpaceTop = _report.TopMargin + sectionHeaderHeight;
            }
        }

        /// <summary>
        /// Removes the recorded page-one header print objects from the page's token list, matching
        /// each by reference.
        /// </summary>
        private void RemoveHeaderTokens()
        {
            List<TokenPO> tokens = _currentPage.Tokens;
            int count = _rptFirstPgHeaderTokens.Count;
            for (int i = 0; i < count; i++)
                tokens.Remove(_rptFirstPgHeaderTokens[i]);
        }

        /// <summary>
        /// True for a SECTION_HEADER marked to hide with a letterhead, when the letterhead applies
        /// to every page, or to page one while on page one.
        /// </summary>
        private bool SuppressSectionHeader(Section sec)
        {
            return sec.Name == "SECTION_HEADER" && sec.SuppressWLetterhead &&
                (_report.LetterHeadOption == LetterHeadEnum.LetterHead || (_report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead && _currentPageNumber == 1));
        }

        /// <summary>
        /// With searchParent, checks s and every ancestor; then follows the first-child chain down
        /// while the first child is a section. The recursive calls only look downward.
        /// </summary>
        private static bool IsSuppressHeader(Section s, bool searchParent)
        {
            Section sec = s;
            if (searchParent)
                do
                {
                    if (sec.SuppressHeader)
                        return true;

                    sec = sec.Parent;
                } while (sec != null);
            if (s.Children.Count > 0)
            {
                Section child = s.Children[0] as Section;
                if (child != null)
                    return child.SuppressHeader || IsSuppressHeader(child, false);
            }
            return false;
        }

        /// <summary>
        /// Same search as IsSuppressHeader, reading SuppressFooter instead.
        /// </summary>
        private static bool IsSuppressFooter(Section s, bool searchParent)
        {
            Section sec = s;
            if (searchParent)
                do
                {
                    if (sec.SuppressFooter)
                        return true;

                    sec = sec.Parent;
                } while (sec != null);
            if (s.Children.Count > 0)
            {
                Section child = s.Children[0] as Section;
                if (child != null)
                    return child.SuppressFooter || IsSuppressFooter(child, false);
            }
            return false;
        }

        /// <summary>
        /// Looks up the section page footer named by current or, with searchParent, by its
        /// ancestors. It grows to fit its contents (or always sizes to them when SizeToContents is
        /// set) and its height is added to the reserved bottom; with no name found, the field is
        /// cleared.
        /// </summary>
        private void SetSectionPageFooter(Section current, bool searchParent)
        {
            string footerName;
            if (_footer != null && current.HasSectionPageFooter(out footerName, searchParent))
            {
                if (_report.GetSectionPageFooter(footerName, out _sectionPgFooter, _cultureName))
                {
                    float totalHeight = Section.TotalHeight(_sectionPgFooter.Children);
                    //resize page footer
                    if ((_sectionPgFooter.Height < totalHeight) || _sectionPgFooter.SizeToContents)
                        _sectionPgFooter.Height = totalHeight;

                    _sectionPgFooter.Top = 0;
                    _reservedSpaceBottom += _sectionPgFooter.Height;
                }
            }
            else
            {
                _sectionPgFooter = null;
            }
        }

        /// <summary>
        /// Header counterpart of SetSectionPageFooter; under a letterhead the header is loaded but
        /// no top space is reserved for it.
        /// </summary>
        private void SetSectionPageHeader(Section current, bool searchParent, bool isLetterHead)
        {
            string headerName;
            if (_header != null && current.HasSectionPageHeader(out headerName, searchParent))
            {
                if (_report.GetSectionPageHeader(headerName, out _sectionPgHeader, _cultureName))
                {
                    float totalHeight = Section.TotalHeight(_sectionPgHeader.Children);
                    //resize page header
                    if ((_sectionPgHeader.Height < totalHeight) || _sectionPgHeader.SizeToContents)
                        _sectionPgHeader.Height = totalHeight;

                    _sectionPgHeader.Top = 0;
                    if (!isLetterHead)
                        _reservedSpaceTop += _sectionPgHeader.Height;
                }
            }
            else
            {
                _sectionPgHeader = null;
            }
        }

        /// <summary>
        /// Reports whether anything printable remains, pruning the tree along the way: hidden
        /// tokens and child sections with nothing printable are removed until the first printable
        /// item is found.
        /// </summary>
        private static bool HasTokenToPrint(Section s)
        {
            if (s.HasEmbeddedPdf())
                return true;

            bool hasToken = false;

            for (int i = 0; i < s.Children.Count; i++)
            {
                Token t = s.Children[i] as Token;

                if (t != null)
                {
                    if (t.NotShowOnUI)
                    {
                        s.Remove(t);
                        i--;
                        continue;
                    }

                    hasToken = true;
                    break;
                }
                else
                {
                    // Any child that is not a token is cast straight to Section.
                    hasToken = HasTokenToPrint((Section)s.Children[i]);
                    if (hasToken) break;

                    s.Remove(s.Children[i]);
                    i--;
                }
            }
            return hasToken;
        }

        /// <summary>
        /// Adds up Top through the parent chain. After page one the walk stops at the body section,
        /// so offsets above the body are left out. Example: token 0.5 in a section at 2.0 in the
        /// body at 0: 2.5.
        /// </summary>
        private float GetRealTop(TokenBase o)
        {
            float top = 0.0f;
            while (o != null)
            {
                top += o.Top;
                Token tk = o as Token;

                if (tk != null)
                {
                    o = tk.Parent;
                }
                else
                {
                    Section s = o as Section;
                    if (s != null)
                    {
                        if (s.Name == _body.Name && _currentPageNumber > 1)
                            o = null;
                        else
                            o = s.Parent;
                    }
                    else
                        o = null;
                }
            }
            return top;
        }

        /// <summary>
        /// Adds up Left through every parent, up to the root.
        /// </summary>
        private static float GetRealLeft(TokenBase o)
        {
            float left = 0.0f;
            while (o != null)
            {
                left += o.Left;
                o = o.Parent;
            }

            return left;
        }

        /// <summary>
        /// Adds c only if it is not already in the list, keeping the color list distinct.
        /// </summary>
        private static void CheckForColor(List<Color> l, Color c)
        {
            if (!l.Contains(c)) l.Add(c);
        }

        /// <summary>
        /// Without suppression, page one in plain mode gets the first-page header, else the report
        /// header is used in plain mode, or after page one with a page-one-only letterhead. With
        /// suppression, only the section page header is placed, in plain mode or after page one
        /// with a page-one-only letterhead.
        /// </summary>
        private void AddHeader(bool suppressHeader)
        {
            if (_header != null)
            {
                if (!suppressHeader)
                {
                    if (_currentPageNumber == 1 && _firstPageHeader != null && _firstPageHeader.HasChildren && _report.LetterHeadOption == LetterHeadEnum.Plain)
                    {
                        _firstPageHeader.Top = _report.TopMargin;
                        AddHeaderOrFooterChildren(_firstPageHeader, true, false);
                        return;
                    }
                    if (_reportHeader != null && (_currentPageNumber > 1 && (_report.LetterHeadOption == LetterHeadEnum.Plain || _report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead)
                        || (_currentPageNumber == 1 && _report.LetterHeadOption == LetterHeadEnum.Plain)))
                    {
                        _reportHeader.Top = _report.TopMargin;
                        AddHeaderOrFooterChildren(_reportHeader, true, false);
                        return;
                    }
                }
                else
                {
                    if (_sectionPgHeader != null)
                    {
                        if (_report.LetterHeadOption == LetterHeadEnum.Plain
                            || (_report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead && _currentPageNumber != 1))
                        {
                            _sectionPgHeader.Top = _report.TopMargin;
                            AddHeaderOrFooterChildren(_sectionPgHeader, true, true);
                            _pageHeaderAdded = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places copies of the visible tokens so the same header or footer template can be reused
        /// on every page. Copies are offset by the section's position and the left margin. Nested
        /// sections are shifted temporarily so their tokens pick up the outer offset, then
        /// restored.
        /// </summary>
        private void AddHeaderOrFooterChildren(Section headerOrFooter, bool isHeader, bool isSecPageHeader)
        {
            for (int i = 0; i < headerOrFooter.Children.Count; i++)
            {
                Token t = headerOrFooter.Children[i] as Token;

                if (t != null)
                {
                    if (!t.NotShowOnUI)
                    {
                        Token tCpy = (Token)t.Copy();
                        tCpy.Top += headerOrFooter.Top;
                        tCpy.Left += _report.LeftMargin + headerOrFooter.Left;
                        tCpy.Parent = null;
                        _currentPage.AddToken(tCpy, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);

                        // Page-one report header tokens are recorded so SuppressHeader can remove
                        // them again; section page headers are not recorded.
                        if (isHeader && _currentPageNumber == 1 && !isSecPageHeader)
                            _rptFirstPgHeaderTokens.Add(_currentPage.Tokens[_currentPage.Tokens.Count - 1]);

                        BorderToken borderToken = t as BorderToken;

                        if (borderToken != null)
                        {
                            borderToken.FixSubTokens();

                            foreach (Token tkn in borderToken.SubTokens)
                            {
                                Token tknCpy = (Token)tkn.Copy();
                                tknCpy.Top += headerOrFooter.Top;
                                tknCpy.Left += _report.LeftMargin + headerOrFooter.Left;
                                tknCpy.Parent = null;
                                _currentPage.AddToken(tknCpy, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);

                                if (isHeader && _currentPageNumber == 1 && !isSecPageHeader)
                                    _rptFirstPgHeaderTokens.Add(_currentPage.Tokens[_currentPage.Tokens.Count - 1]);
                            }
                        }
                    }
                }
                else
                {
                    Section sec = headerOrFooter.Children[i] as Section;
                    if (sec != null)
                    {
                        sec.Top += headerOrFooter.Top;
                        sec.Left += headerOrFooter.Left;
                        AddHeaderOrFooterChildren(sec, isHeader, isSecPageHeader);
                        sec.Top -= headerOrFooter.Top;
                        sec.Left -= headerOrFooter.Left;
                    }
                }
            }
        }

        /// <summary>
        /// Footers stack upward from the bottom margin. Example: page 11, bottom margin 0.5, report
        /// footer 0.75: footerTop is 9.75, and a 0.5 section page footer sits at 9.25.
        /// footerAlreadyAdded skips only the main footer tokens; footerTop is still worked out so
        /// the section footer stacks correctly.
        /// </summary>
        private void AddFooter(bool suppressFooter, bool footerAlreadyAdded)
        {
            if (_footer == null) return;

            float footerTop = _pageHeight - _report.BottomMargin;

            if (_currentPageNumber == 1 && _firstPageFooter != null)
            {
                if (!suppressFooter)
                {
                    footerTop -= _firstPageFooter.Height;

                    if (!footerAlreadyAdded)
                    {
                        _firstPageFooter.Top = footerTop;
                        AddHeaderOrFooterChildren(_firstPageFooter, false, false);
                    }
                }
            }
            else if (_reportFooter != null)
            {
                if (!suppressFooter)
                {
                    footerTop -= _reportFooter.Height;

                    if (!footerAlreadyAdded)
                    {
                        _reportFooter.Top = footerTop;
                        AddHeaderOrFooterChildren(_reportFooter, false, false);
                    }
                }
            }

            if (_sectionPgFooter != null)
            {
                _sectionPgFooter.Top = footerTop - _sectionPgFooter.Height;
                AddHeaderOrFooterChildren(_sectionPgFooter, false, false);
                _pageFooterAdded = true;
            }
        }

        /// <summary>
        /// Climbs from sec to the root. Each section broken across pages has its SectionHeader
        /// stacked below its ancestors' headers; returns the total height. With add false it only
        /// measures, though it still sets Top, Left and Parent on the header sections.
        /// </summary>
        private float AddSectionHeader(Section sec, bool add)
        {
            if (sec == null)
                return 0f;

            float totalHeight = 0f;

            if (sec.BrokenAcrossPages)
            {
                float parentSectionTop = 0;
                if (sec.Parent != null)
                {
                    parentSectionTop = AddSectionHeader(sec.Parent, add);
                    totalHeight += parentSectionTop;
                }
                totalHeight += AddSectionHeaderTokens(sec.SectionHeader, parentSectionTop, add);
            }
            else if (sec.Parent != null)
            {
                totalHeight += AddSectionHeader(sec.Parent, add);
            }

            return totalHeight;
        }

        /// <summary>
        /// Positions a section header at top and, when add is true, places copies of its tokens
        /// below the reserved top. Nested sections are placed recursively, and their heights count
        /// on top of this section's height. A header marked to hide with a letterhead is skipped
        /// and counts as 0.
        /// </summary>
        private float AddSectionHeaderTokens(Section sec, float top, bool add)
        {
            float totalHeight = 0f;
            bool isLetterHead = (_report.LetterHeadOption == LetterHeadEnum.LetterHead) ||
                (_report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead && _currentPageNumber == 1);

            if (sec != null && !(sec.SuppressWLetterhead && isLetterHead))
            {
                if (sec.SizeToContents)
                    sec.Height = Section.TotalHeight(sec.Children);

                sec.Top = top;
                sec.Left = GetRealLeft(sec);
                sec.Parent = null;

                if (add)
                {
                    foreach (TokenBase t in sec.Children)
                    {
                        Token token = t as Token;
                        if (token != null)
                        {
                            Token tCpy = (Token)token.Copy();
                            tCpy.Parent = sec;
                            // The copy is attached to sec long enough for GetRealTop to include
                            // sec's top, then detached before it is added.
                            tCpy.Top = GetRealTop(tCpy) + _reservedSpaceTop;
                            tCpy.Left = GetRealLeft(sec) + tCpy.Left + _report.LeftMargin;
                            tCpy.Parent = null;
                            _currentPage.AddToken(tCpy, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);

                            BorderToken borderToken = tCpy as BorderToken;

                            if (borderToken != null)
                            {
                                borderToken.FixSubTokens();
                                foreach (Token tkn in borderToken.SubTokens)
                                {
                                    Token tknCpy = (Token)tkn.Copy();
                                    tknCpy.Parent = null;
                                    _currentPage.AddToken(tknCpy, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                                }
                            }
                        }
                        else
                        {
                            Section s = t as Section;
                            if (s != null)
                            {
                                totalHeight += AddSectionHeaderTokens(s, s.Top + top, true);
                            }
                        }
                    }
                }

                totalHeight += sec.Height;
            }

            return totalHeight;
        }

        /// <summary>
        /// Linear search for a record among the stored contents entries.
        /// </summary>
        private bool IsInContents(string contentsRec)
        {
            bool isInContents = false;
            foreach (TableContentsEntryStruct tableEntriesEntry in this._tableContents)
            {
                if (tableEntriesEntry._record == contentsRec)
                {
                    isInContents = true;
                    break;
                }
            }
            return isInContents;
        }

        /// <summary>
        /// Marks s and its ancestors as broken across pages when they, or the child below them on
        /// the path, have printed something. AddSectionHeader then repeats their headers on the
        /// next page.
        /// </summary>
        private static void SetBrokenAcrossPages(Section s)
        {
            s.BrokenAcrossPages = s.HasATokenPrinted;

            while (s.Parent != null)
            {
                s.Parent.BrokenAcrossPages = s.HasATokenPrinted || s.Parent.HasATokenPrinted;
                s = s.Parent;
            }
        }

        /// <summary>
        /// Sets the printed flag on s and all of its ancestors.
        /// </summary>
        private static void SetHasATokenPrinted(Section s, bool printed)
        {
            s.HasATokenPrinted = printed;

            while (s.Parent != null)
            {
                s.Parent.HasATokenPrinted = printed;
                s = s.Parent;
            }
        }

        /// <summary>
        /// Finds the BODY ancestor of current. Returns true when there is none or nothing printable
        /// remains under it; the check prunes empty branches as it goes.
        /// </summary>
        public static bool Cleanup(ref Section current)
        {
            Section section = current;
            while (section != null && section.Name != "BODY")
                section = section.Parent;
            return section == null || (!HasTokenToPrint(section));
        }

        #endregion

        #region Garbage...

        /// <summary>
        /// Must run before any pagination: it fills the font and color tables from the report,
        /// fixes the page size, loads and resizes headers and footers, sorts the report's children
        /// and picks the body section.
        /// </summary>
        private void PrepareForPagination()
        {
            _pages.FontTable.AddRange(_report.GetAllFonts());
            _pages.ColorTable.AddRange(_report.GetAllColors());
            SetPageDimensions();
            SetHeader();
            SetFooter();
            _report.Children.SortObjectsByYX();
            // A report without a body gets an empty BODY section, so pagination still has a root
            // to walk.
            _body = _report.GetBody() ?? new Section(_report.OrientationData) { Name = "BODY", Parent = _report };
            _body.Top = 0;
       }

        /// <summary>
        /// Gives the longer side to width in landscape and to height in portrait. Example: 8.5 by
        /// 11 in landscape becomes 11 wide and 8.5 high.
        /// </summary>
        private void SetPageDimensions()
        {
            float _originalPageWidth = _pageWidth;
            float _originalPageHeihgt = _pageHeight;

            if (_report.Orientation == PaperOrientation.Landscape)
            {
                _pageWidth = (_originalPageWidth > _originalPageHeihgt) ? _originalPageWidth : _originalPageHeihgt;
                _pageHeight = (_originalPageWidth > _originalPageHeihgt) ? _originalPageHeihgt : _originalPageWidth;
            }
            else
            {
                _pageWidth = (_originalPageWidth < _originalPageHeihgt) ? _originalPageWidth : _originalPageHeihgt;
                _pageHeight = (_originalPageWidth < _originalPageHeihgt) ? _originalPageHeihgt : _originalPageWidth;
            }
        }

        /// <summary>
        /// Loads the first-page and report header sections, grows each to fit its contents (or
        /// always sizes to them when SizeToContents is set), and zeroes their tops so placement can
        /// set them per page.
        /// </summary>
        private void SetHeader()
        {
            _header = _report.GetHeader();

            //resize the header sections
            if (_header != null)
            {
                _firstPageHeader = _header.GetSection("FIRST_PAGE_HEADER");
                if (_firstPageHeader != null)
                {
                    float totalHeight = Section.TotalHeight(_firstPageHeader.Children);
                    if (_firstPageHeader.Height < totalHeight || _firstPageHeader.SizeToContents)
                    {
                        _firstPageHeader.Height = totalHeight;
                    }
                    _firstPageHeader.Top = 0;
                }

                _reportHeader = _header.GetSection("REPORT_HEADER");
                if (_reportHeader != null)
                {
                    float totalHeight = Section.TotalHeight(_reportHeader.Children);
                    if (_reportHeader.Height < totalHeight || _reportHeader.SizeToContents)
                    {
                        _reportHeader.Height = totalHeight;
                    }
                    _reportHeader.Top = 0;
                }

                _header.Top = 0;
            }
        }

        /// <summary>
        /// Footer counterpart of SetHeader, for the first-page and report footer sections.
        /// </summary>
        private void SetFooter()
        {
            _footer = _report.GetFooter();
            //resize the footer sections
            if (_footer != null)
            {
                _firstPageFooter = _footer.GetSection("FIRST_PAGE_FOOTER");
                if (_firstPageFooter != null)
                {
                    float totalHeight = Section.TotalHeight(_firstPageFooter.Children);
                    if (_firstPageFooter.Height < totalHeight || _firstPageFooter.SizeToContents)
                    {
                        _firstPageFooter.Height = totalHeight;
                    }
                    _firstPageFooter.Top = 0;
                }

                _reportFooter = _footer.GetSection("REPORT_FOOTER");
                if (_reportFooter != null)
                {
                    float totalHeight = Section.TotalHeight(_reportFooter.Children);
                    if (_reportFooter.Height < totalHeight || _reportFooter.SizeToContents)
                    {
                        _reportFooter.Height = totalHeight;
                    }
                    _reportFooter.Top = 0;
                }

                _footer.Top = 0;
            }
        }

        /// <summary>
        /// Advances pagination by about one page. A null parent means a first call, which prepares
        /// the report and starts at the body; after that the caller passes back the parent and
        /// current this method left behind.
        /// </summary>
        public void PaginateSinglePage(ref Section parent, ref Section current) 
        {
            if (parent == null)
            {
                PrepareForPagination();
                parent = _body.Parent;
                current = _body;
            }

            bool finished = false;

            do
            {
                PagifySinglePage(ref parent, ref current);

                // Nothing overflowed: climb out of emptied sections, removing each, until one with
                // children is left (then pagination repeats) or BODY is reached (then it ends).
                if (!_newPage)
                {
                    while (current.Children.Count == 0)
                    {
                        if (current.Name == "BODY" || current.Parent == null)
                        {
                            //if you have an empty section (with only text), remove everything
                            if (!_currentPage.HasBodyToken)
                            {
                                // The body is finished and the page has no body tokens, so the
                                // page collection is cleared.
                                _pages.Clear();
                            }
                        }
                        else
                        {
                            if (current.Children.Count == 0)
                            {
                                //save the section description
                                if (current.Parent.Name == "BODY")
                                    _lastTopSecDesc = current.GetDescription(_cultureName);

                                parent.Remove(current);
                                current = parent;
                                parent = current.Parent;
                                continue;           //required to make sure that all embedded child sections are processed 
                            }

                            current = current.Parent;
                            parent = current.Parent;
                        }

                        finished = true;
                        break;
                    }
                }
                else
                {
                    // A page overflowed: the per-page header and footer flags are reset for the
                    // next page.
                    _pageHeaderAdded = false;
                    _pageFooterAdded = false;
                    // An overflowing page with no body tokens is discarded. If the section still
                    // has children, pagination runs again and opens a new page; otherwise the
                    // empty sections are climbed out of and removed.
                    if (!_currentPage.HasBodyToken)
                    {
                        _pages.Clear();
                        if (current.Children.Count > 0)
                            continue;

                        do
                        {
                            if (current.Name == "BODY" || current.Parent == null)
                            {
                                finished = true;
                                break;
                            }

                            //save the section description
                            if (current.Parent.Name == "BODY")
                                _lastTopSecDesc = current.GetDescription(_cultureName);

                            parent.Remove(current);
                            current = parent;
                            parent = current.Parent;
                        } while (current.Children.Count == 0);

                        // Emptied sections remain above, so pagination runs again on the nearest
                        // one that still has children.
                        if (!finished)
                            continue;
                    }
                    finished = true;
                }
            } while (!finished);

            // A watermark token defined for this page number is attached to the current page when
            // it is set to print.
            WatermarkToken watermarkToken = _report.GetWatermark(_currentPageNumber);

            if (watermarkToken != null && watermarkToken.YesPrint)
            {
                _currentPage.Watermark = (WaterMarkTokenPO)Page.GetPrintObject(watermarkToken, _pages.ColorTable, _pages.FontTable, _cultureName);
            }
        }

        /// <summary>
        /// Measures the demo text on a scratch bitmap and repeats it as many times as fit in 90% of
        /// the page width. Rows run from the top margin down to 90% of the page height, spaced by
        /// the text height plus a random fraction of an inch. Example: an 8.5 inch page gives 7.65
        /// inches, and the floor of its pixel width divided by the text width is the repeat count.
        /// </summary>
        private void GenerateDemoWatermark()
        {
            Bitmap bm = new Bitmap(100, 100);
            Graphics g = Graphics.FromImage(bm);
            float stringWidth = g.MeasureDisplayStringWidth(_demoString, _demoFont);
            SizeF sizeF = g.MeasureString(_demoString, _demoFont);
            g.Dispose();
            bm.Dispose();

            float width = _pageWidth * 0.9f;
            LabelToken wl = new LabelToken(_report.OrientationData) { Width = width };

            int max = (int)Math.Floor(Converter.InchToPixels(width) / stringWidth);
            for (int i = 0; i < max; i++)
                wl.CurrentValue += _demoString;

            wl.Alignment = TextAlign.Left;
            wl.Font = _demoFont;
            wl.Left = _report.LeftMargin;

            //get the first random color
            int g1 = _random.Next(30) + 170;
            int b = _random.Next(30) + 170;
            Color c = Color.FromArgb(100, g1, b, 255);
            wl.FontColor = c;
            _pages.ColorTable.Add(c);
            _pages.FontTable.Add(_demoFont);

            float height = Converter.PointsToInches(sizeF.Height) + (float)_random.NextDouble();

            float maxHeight = _pageHeight * 0.9f;
            int n = 0;
            for (float clse = _report.TopMargin; clse < maxHeight; clse += height)
            {
                if (n % 3 == 0)
                    wl.Alignment = TextAlign.Left;
                else if (n % 2 == 0)
                    wl.Alignment = TextAlign.Left;
                else
                    wl.Alignment = TextAlign.Left;

                wl.Top = clse;
                _currentPage.AddToken((LabelToken)wl.Copy(), "", _pages.ColorTable, _pages.FontTable, _cultureName);
                n++;
            }
        }

        /// <summary>
        /// Draws one text line rotated 45 degrees in a 90 point font with a fixed translucent
        /// color. Its top is the page height minus the height-to-width ratio. Example: 11 by 8.5
        /// gives 11 - 1.294 = 9.706; the short mark sits half a page higher (4.206) and one inch
        /// further right.
        /// </summary>
        private void GenerateAngledWatermark(string waterMarkString, string stringSize)
        {
            var waterMarkFont = new Font("Arial", 90, FontStyle.Bold | FontStyle.Italic);

            Bitmap bm = new Bitmap(100, 100);
            Graphics g1 = Graphics.FromImage(bm);
            float stringWidth = g1.MeasureDisplayStringWidth(waterMarkString, waterMarkFont);
            g1.Dispose();
            bm.Dispose();

            LabelToken wl = new LabelToken(_report.OrientationData) { Width = stringWidth };
            wl.CurrentValue = waterMarkString;
            wl.RotationAngle = UP_ANGLE;
            wl.Font = waterMarkFont;
            Color c = Color.FromArgb(100,185,185,255);
            wl.FontColor = c;
            _pages.ColorTable.Add(c);
            _pages.FontTable.Add(waterMarkFont);

            if (string.Compare(stringSize, "SHORT") == 0)
                wl.Left = 2;
            else
                wl.Left = 1;

            float tempHeight = _pageHeight - (_pageHeight/_pageWidth);

            if (string.Compare(stringSize, "SHORT") == 0)
                wl.Top = tempHeight - (_pageHeight / 2f);
            else
                wl.Top = tempHeight;

            _currentPage.AddToken((LabelToken)wl.Copy(), "", _pages.ColorTable, _pages.FontTable, _cultureName);

            
        }

        /// <summary>
        /// Distinct colors used by the placed print objects: background and border for each, plus
        /// font color for text or line color for lines.
        /// </summary>
        public List<Color> GetAllColors()
        {
            List<Color> l = new List<Color>();
            for (int i = 0; i < _pages.Count; i++)
            {
                for (int j = 0; j < _pages[i].Tokens.Count; j++)
                {
                    TokenPO tpo = _pages[i].Tokens[j];
                    CheckForColor(l, _pages.GetColor(tpo.BgColorIdx));
                    CheckForColor(l, _pages.GetColor(tpo.BorderColorIdx));

                    TextTokenPO ttpo = tpo as TextTokenPO;
                    if (ttpo != null)
                    {
                        CheckForColor(l, _pages.GetColor(ttpo.FontColorIdx));
                    }
                    else
                    {
                        var ltpo = tpo as LineTokenPO;
                        if (ltpo != null)
                            CheckForColor(l, _pages.GetColor(ltpo.LineColorIdx));
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// Distinct fonts of placed text objects, with the demo font added when it is not already
        /// among them.
        /// </summary>
        public List<Font> GetAllFonts()
        {
            List<Font> list = new List<Font>();
            for (int i = 0; i < _pages.Count; i++)
            {
                var tokenPOs = _pages[i].Tokens;
                for (int j = 0; j < tokenPOs.Count; j++)
                {
                    TextTokenPO t = tokenPOs[j] as TextTokenPO;
                    if (t != null)
                    {
                        Font fo = _pages.GetFont(t.FontIdx);
                        if (!list.Contains(fo))
                            list.Add(fo);
                    }
                }
            }

            if (!list.Contains(_demoFont))
                list.Add(_demoFont);

            return list;
        }

        public void ToFile(string path)
        {
        }

        public void ToFile(Section sec, string path)
        {
        }

        #endregion
    }
}
