/*
 * Lays a report's section tree out onto fixed-size pages and advances one page per call to
 * PaginateSinglePage, turning tokens into print objects on Page instances. On its first call
 * PaginateSinglePage prepares the font and color tables, the page size, the headers and the
 * footers. It then walks the body with PagifySinglePage, which places tokens that fit, breaks
 * before sections or tokens that do not, and removes what it has placed, so the tree shrinks as
 * pages are made. SetupHeaderAndFooter opens each new page, reserving top and bottom space for
 * report, first-page, section-page and repeated section headers and footers, and adds watermarks.
 * The _changePosition shift, the _newPage flag and the ref parent/current pair carry the resume
 * point from one call to the next, so later calls must pass back the section references the
 * previous call returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Core.Data;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Data.Res;
using Core.Sys;

namespace Core.Rpt.Print
{
    public class Paginator
    {
        /// <summary>
        /// UP_ANGLE is the rotation given to the angled watermark labels. DEFAULT_LETTERHEAD_HEIGHT
        /// is the top space reserved on a letterhead page when no first-page or report header
        /// applies to it and the report is not a sketch.
        /// </summary>
        private const int UP_ANGLE = 45;
        private const float DEFAULT_LETTERHEAD_HEIGHT = 1.5f;
        /// <summary>
        /// Shared by every demo watermark row; GetAllFonts adds it to its result even when no page
        /// used it.
        /// </summary>
        private static readonly Font _demoFont = new Font("Arial", 36, FontStyle.Bold | FontStyle.Italic);

        /// <summary>
        /// Starts at 0, so the first SetupHeaderAndFooter call treats the page as page one. It
        /// becomes 1 when that page opens, and later code uses it to choose which header and footer
        /// variants to print.
        /// </summary>
        private int _currentPageNumber;
        private Page _currentPage;
        private float _pageWidth;
        private float _pageHeight;
        /// <summary>
        /// Both reserved-space fields are reset to the report margins for each new page and then
        /// grow by the header, footer and section-header heights chosen for that page. Tokens are
        /// placed only when their bottom lies above _pageHeight minus _reservedSpaceBottom.
        /// </summary>
        private float _reservedSpaceTop;
        private float _reservedSpaceBottom;
        /// <summary>
        /// Lowest bottom edge reached so far on the open page, starting at the reserved top space.
        /// FillPage compares it with _tempPageHeight and stops when a filler copy does not raise
        /// it.
        /// </summary>
        private float _currentPageUsage;
        /// <summary>
        /// Printable height left on the page after the reserved top, the reserved bottom and the
        /// repeated section headers are subtracted.
        /// </summary>
        private float _tempPageHeight;

        /// <summary>
        /// The collection also owns the font and color tables that every AddToken call indexes
        /// into.
        /// </summary>
        private readonly PageCollection _pages = new PageCollection();
        /// <summary>
        /// Read by IsInContents, so an entry already listed there is not added to a page again.
        /// </summary>
        private readonly List<TableContentsEntryStruct> _tableContents = new List<TableContentsEntryStruct>();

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
        /// Subtracted from each token's real top, so content that moved to a new page starts just
        /// under the reserved space instead of at its position in the whole report.
        /// </summary>
        private float _changePosition;
        /// <summary>
        /// Counts placed body tokens. KeepTogether breaks happen only once it is above zero, so an
        /// oversize section at the very start is laid out instead of being pushed to an empty page.
        /// </summary>
        private int _tokensAdded;
        /// <summary>
        /// These two flags stop a section page header or footer from being added twice to the same
        /// page; PaginateSinglePage clears both whenever a new page is requested.
        /// </summary>
        private bool _pageFooterAdded;
        private bool _pageHeaderAdded;
        /// <summary>
        /// Description of the top-level section under BODY, passed with every token added to the
        /// page. It is reset at the start of each PagifySinglePage pass and filled again by
        /// SetLastTopSectionDesc.
        /// </summary>
        private string _lastTopSecDesc = "";
        
        /// <summary>
        /// Print objects added for the page-one report headers. They are kept so that
        /// SuppressHeader can take them off the page again when the content turns out to suppress
        /// the header.
        /// </summary>
        private readonly List<TokenPO> _rptFirstPgHeaderTokens = new List<TokenPO>();
        private readonly ICoreState _coreState;
        private readonly string _cultureName = "";
        /// <summary>
        /// Text repeated across the page by GenerateDemoWatermark; the trailing space keeps
        /// neighbouring copies apart.
        /// </summary>
        private readonly string _demoString = string.Concat(RS.JALTEREL_DEMO(ApplicationData.GetApplicationForDisplay()), " ");
        private readonly Random _random = new Random();
        /// <summary>
        /// For rotated watermark text
        /// </summary>
        public string LongAngledWaterMark { get; set; }

        /// <summary>
        /// For rotated watermark text
        /// </summary>
        public string ShortAngledWaterMark { get; set; }

        /// <summary>
        /// Signature of the recursive pagify pass, handed to FillPage so its filler copies are laid
        /// out the same way as normal content.
        /// </summary>
        private delegate void PagifyMethod(ref Section parent, ref Section current);
        
        private Report _report = new Report();
        /// <summary>
        /// True until the first page is opened, and set again whenever content no longer fits.
        /// SetupHeaderAndFooter opens a page only while it is true.
        /// </summary>
        private bool _newPage = true;

        /// <summary>
        /// The page size given here may be swapped later by SetPageDimensions to match the report
        /// orientation.
        /// </summary>
        public Paginator(ICoreState coreState, float pageWidth, float pageHeight,string cultureName)
        {
            _coreState = coreState;
            _pageWidth = pageWidth;
            _pageHeight = pageHeight;
            _cultureName = cultureName;
        }

        public Report Report
        {
            get { return _report ; }
            set { _report = value; }
        }

        public float PageWidth
        {
            get { return _pageWidth; }
            set { _pageWidth = value; }
        }

        public float PageHeight
        {
            get { return _pageHeight; }
            set { _pageHeight = value; }
        }

        public PageCollection Pages
        {
            get { return _pages; }
        }

        public float ReservedSpaceTop
        {
            get { return _reservedSpaceTop; }
            set { _reservedSpaceTop = value; }
        }


        public float ReservedSpaceBottom
        {
            get { return _reservedSpaceBottom; }
            set { _reservedSpaceBottom = value; }
        }


        /// <summary>
        /// Set by each pass when content stopped at a page break; PaginateSinglePage reads it to
        /// decide whether the page is finished.
        /// </summary>
        public bool NewPage
        {
            get { return _newPage; }
            set { _newPage = value; }
        }

        public string LastTopSectionDesc
        {
            get { return _lastTopSecDesc; }
            set { _lastTopSecDesc = value; }
        }


        public string Culture
        {
            get { return _cultureName; }
        }
		#region Single Thread Pagination 
        /// <summary>
        /// This method does not pagify the xml as a whole.
        /// It does it one section at a time.
        /// </summary>
        /// <param refname="parent"></param>
        /// <param refname="current"></param>
        private void PagifySinglePage(ref Section parent, [NotNull] ref Section current)
        {
            // Links the section to its caller so that GetRealTop and GetRealLeft can sum offsets
            // up the chain.
            current.Parent = parent;
            _lastTopSecDesc = "";
            // Opens a new page first when a break was requested, or adds a pending section page
            // header and footer to the open page.
            SetupHeaderAndFooter(true, ref current);
            // A section holding an external PDF is placed as one PDF print object at its real top,
            // and its children are not walked.
            if (current.HasEmbeddedPdf(false))
            {
                SetLastTopSectionDesc(current);
                SetHasATokenPrinted(current, true);
                _currentPage.AddToken(new PdfTokenPO {Pdf = current.ExternalPdf, Top = GetRealTop(current)},
                                      _lastTopSecDesc);
                _currentPage.HasBodyToken = true;
                _tokensAdded++;
                SetCurrentPgTableContent(current);
            }
            else
            {
                // Placed tokens and finished child sections are removed from Children and i is
                // stepped back, so the loop keeps reading the same index until a break or until
                // the list is empty.
                for (var i = 0; i < current.Children.Count; i++)
                {
                    // Runs for each child but only changes anything on page one before any body
                    // token has been placed.
                    SuppressHeader(current);
                    var t = current.Children[i] as Token;
                    if (t != null)
                    {
                        bool doBreak, doContinue;
                        // PagifyToken may remove the token and step i back, or ask for a break
                        // when the token falls below the printable area.
                        PagifyToken(t, current, true, ref i, out doBreak, out doContinue);
                        if (doContinue) continue;
                        if (doBreak) break;
                    }
                    else
                    {
                        var sec = current.Children[i] as Section;
                        if (sec == null) continue;
                        // A section header suppressed by the letterhead is dropped from the tree
                        // instead of being laid out.
                        if (SuppressSectionHeader(sec))
                        {
                            current.Remove(sec);
                            i--;
                            continue;
                        }

                        // Hands a pending contents entry down to this child, so the entry is
                        // recorded on the page where the child's first token lands.
                        SetTableContentInfo(current, sec);
                        sec.Parent = current; // need this for determining last top section description in the next call.                    
                        // Example: real top 9.8, height 1.0, _changePosition 0, page height 11 and
                        // reserved bottom 1.0 give 10.8 > 10, so once any token has been placed
                        // the whole section moves to the next page.
                        if (sec.KeepTogether)
                        {
                            if (GetRealTop(sec) + sec.Height - _changePosition > _pageHeight - _reservedSpaceBottom &&
                                _tokensAdded > 0)
                            {
                                // The section becomes current, so the next call starts again from
                                // it on a fresh page.
                                BreakAcrossPages(sec, ref current, out parent);
                                break;
                            }
                        }

                        if (sec.PageBreakBefore &&
                            _currentPage.HasBodyToken &&
                            _currentPage.NumTokens > 0) // second condition is to suppress pg break at start of report
                        {
                            BreakAcrossPages(sec, ref current, out parent);
                            break;
                        }

                        // The copy is taken before the recursive pass empties the section, so
                        // FillPage still has the last iteration's layout to repeat as blank rows.
                        Section origSection = null;
                        if (sec.IsFillPage && sec.LastIterativeSec)
                        {
                            origSection = (Section) sec.Copy();
                        }
                        // The recursion may replace sec with the deeper section where a break
                        // happened.
                        PagifySinglePage(ref current, ref sec);
                        FillPage(origSection, true, PagifySinglePage, ref current);

                        // A break inside the child leaves this pass pointing at that deeper
                        // section, so PaginateSinglePage resumes there.
                        if (_newPage)
                        {
                            SetBrokenAcrossPages(current);
                            current = sec;
                            parent = current.Parent;
                            break;
                        }

                        current.Remove(sec);
                        i--;
                    }
                }

                // The shift becomes the bottom of this section, so the content that follows it
                // starts at the top of the next page.
                if (!_newPage && current.PageBreakAfter)
                {
                    _changePosition = GetRealTop(current) + Section.GetObjectHeight(current);
                    SetBrokenAcrossPages(current);
                    _newPage = true;
                }
            }
        }

        /// <summary>
        /// Opens a new page when _newPage is set and either no page exists yet or the last page has
        /// used at least its reserved top space. Opening a page sets the reserved areas, the page
        /// number, the watermarks, the headers, the footers and the repeated section headers.
        /// Otherwise it only adds a section page header or footer that is not yet on the open page.
        /// </summary>
        private void SetupHeaderAndFooter(bool singlePg, [NotNull] ref Section current)
        {
            // True before any page exists, and while page one is still open.
            var firstPage = _currentPageNumber == 0 || (_currentPageNumber == 1 && !_newPage);
            // && binds tighter than ||, so this is true on the first page for PageOneLetterHead and on
            // every page for LetterHead.
            var isLetterHead = firstPage && _report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead ||
                               _report.LetterHeadOption == LetterHeadEnum.LetterHead;
            if (_newPage)
            {
                // when it is being PagifySinglePage and header is suppressed, 
                // for the first page, page wont be created here
                if (_currentPageUsage >= _reservedSpaceTop || _currentPageNumber == 0)
                {
                    _reservedSpaceTop = _report.TopMargin;
                    _reservedSpaceBottom = _report.BottomMargin;
                    var suppressHeader = IsSuppressHeader(current, true);
                    var suppressFooter = IsSuppressFooter(current, true);
                    if (firstPage && _firstPageHeader != null)
                    {
                        // A suppressed first-page header still reserves its height under any
                        // letterhead option, which leaves the space for the letterhead. The report
                        // header does so only with LetterHeadEnum.LetterHead.
                        if (!suppressHeader ||
                            _report.LetterHeadOption != LetterHeadEnum.Plain)
                        {
                            _reservedSpaceTop += _firstPageHeader.Height;
                        }
                    }
                    else if (_reportHeader != null)
                    {
                        if (!suppressHeader ||
                            _report.LetterHeadOption == LetterHeadEnum.LetterHead)
                        {
                            _reservedSpaceTop += _reportHeader.Height;
                        }
                    }
                    else if (isLetterHead && !_report.IsSketch)
                    {
                        // Reached only when no first-page or report header applies to this page.
                        _reservedSpaceTop += DEFAULT_LETTERHEAD_HEIGHT;
                    }


                    // this will set up the page header
                    SetSectionPageHeader(current, !singlePg, isLetterHead);

                    // On page one the first-page footer takes the place of the report footer. A
                    // suppressed footer reserves no space, unlike a suppressed header under a
                    // letterhead.
                    if (firstPage && _firstPageFooter != null && !suppressFooter)
                    {
                        _reservedSpaceBottom += _firstPageFooter.Height;
                    }
                    else if (_reportFooter != null && !suppressFooter)
                    {
                        _reservedSpaceBottom += (_reportFooter.Height);
                    }

                    // set up the page footer
                    SetSectionPageFooter(current, !singlePg);

                    // Height of the repeated headers for sections broken across pages. Here it is
                    // only measured (add is false); the tokens are added further down.
                    float secTopHeight = 0;
                    // this will set up the page header or all page header
                    if (_newPage && (_pages.Count > 0 || singlePg))
                    {
                        secTopHeight = AddSectionHeader(current, false);
                    }

                    // Example: page height 11, reserved top 1.5, reserved bottom 1.0 and section
                    // headers 0.4 leave 8.1 printable.
                    _tempPageHeight = _pageHeight - (_reservedSpaceBottom + _reservedSpaceTop + secTopHeight);
                    _currentPageUsage = _reservedSpaceTop + secTopHeight;

                    // A page that got no body tokens keeps its number, because PaginateSinglePage
                    // discards it and the next page takes its place.
                    if (!singlePg || _currentPage == null || _currentPage.HasBodyToken)
                        _currentPageNumber++;

                    _currentPage = new Page();
                    // When the demo watermark is available it is used instead of the angled
                    // watermarks.
                    if (_coreState.IsAvailable(AvailableEnum.ReportDemoWatermark))
                    {
                        GenerateDemoWatermark();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(LongAngledWaterMark))
                            GenerateAngledWatermark(LongAngledWaterMark, "LONG");
                        if (!string.IsNullOrEmpty(ShortAngledWaterMark))
                            GenerateAngledWatermark(ShortAngledWaterMark, "SHORT");
                    }
                    if (_report.Orientation == PaperOrientation.Landscape)
                        _currentPage.IsLandscape = true;


                    // this depends on _currentPageNumber to be 0 for 1st page
                    // and will be used in paginatesinglepage method as well
                    AddHeader(suppressHeader);
                    AddFooter(suppressFooter, false);
                    // Section headers are added before _reservedSpaceTop grows by their height, so
                    // AddSectionHeaderTokens places them just below the page header space.
                    AddSectionHeader(current, true);
                    _reservedSpaceTop += secTopHeight;
                    // Example: content broke at real top 12.0 and the reserved top is now 1.9, so
                    // _changePosition becomes 10.1 and that content prints at 1.9.
                    _changePosition -= _reservedSpaceTop;

                    _pages.Add(_currentPage);
                    _newPage = false;
                    return;
                }
            }

            // Reached when no new page is needed, or when the last page is still inside its
            // reserved top space and is reused.
            _newPage = false;
            if (singlePg)
            {
                if (!_pageHeaderAdded)
                {
                    SetSectionPageHeader(current, true, isLetterHead);
                    if (_sectionPgHeader != null)
                    {
                        // A section page header that starts mid-page takes its height from the
                        // remaining space and pushes later content down by the same amount.
                        _tempPageHeight -= _sectionPgHeader.Height;
                        _currentPageUsage += _sectionPgHeader.Height;
                        AddHeader(true); // adds the section header.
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
        /// Places one token on the open page when it fits, drops or splits tokens that cannot fit
        /// on any page, and otherwise asks for a page break. doBreak and doContinue tell the
        /// caller's loop what to do, and index is decremented whenever the token leaves Children.
        /// </summary>
        private void PagifyToken([NotNull] Token t, [NotNull] Section current, bool singlePg, ref int index, out bool doBreak, out bool doContinue)
        {
            doBreak = doContinue = false;
            if (singlePg) SetLastTopSectionDesc(t);
            if (t.NotShowOnUI)
            {
                if (singlePg)
                {
                    current.Remove(t);
                    index--;
                }
                doContinue = true;
                return;
            }
            t.Parent = current;
            var saveTop = t.Top;
            var saveLeft = t.Left;
            var tt = t as TextToken;
            if (tt != null)
            {
                // A text token inside a border keeps its own Top before the shift.
                if (tt.BorderParent == null)
                    t.Top = GetRealTop(t);
            }
            else
                t.Top = GetRealTop(t);

            // Moves the token into page coordinates. Example: real top 14.0 with _changePosition
            // 12.5 prints at 1.5, and the left edge gets the report left margin added.
            t.Top = t.Top - _changePosition;
            t.Left = GetRealLeft(t) + _report.LeftMargin;
            // The width is cut so that the token ends at the page edge.
            if ((t.Left + t.Width) > _pageWidth)
                t.Width = (_pageWidth - t.Left);

            var bt = t as BorderToken;

            if ((t.Top + t.Height) < (_pageHeight - _reservedSpaceBottom))
            {
                SetHasATokenPrinted(current, true);
                // The parent is cleared before the print object is made and the token is removed
                // from its section.
                t.Parent = null;
                _currentPage.AddToken(t, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                current.Remove(t);
                if (bt != null)
                {
                    bt.FixSubTokens();
                    foreach (Token subToken in bt.SubTokens)
                    {
                        subToken.Parent = null;
                        _currentPage.AddToken(subToken, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                    }
                }
                // Usage only grows, so a token placed higher than an earlier one leaves it
                // unchanged.
                if (t.Top + t.Height > _currentPageUsage)
                    _currentPageUsage = t.Top + t.Height;

                _currentPage.HasBodyToken = true;
                // The removal shifted the next child into this index, so the step back makes the
                // caller's loop read it next.
                index--;
                _tokensAdded++;
                SetCurrentPgTableContent(current);
            }
            else if (bt == null && (_pageHeight - _reservedSpaceTop - _reservedSpaceBottom) < t.Height)
            {
                //suppress it bcuz it wont fit anywhere
                current.Remove(t);
                index--;
                doContinue = true;
            }
            else
            {
                // A border too tall for any page is replaced by its sub tokens, inserted at its
                // own position, so they are paginated one by one.
                if (bt != null && t.Height > (_pageHeight - _reservedSpaceBottom - _reservedSpaceTop))
                {
                    bt.FixSubTokens();
                    var count = index;
                    for (var j = 0; j < bt.SubTokens.Count; j++)
                    {
                        current.Add(count, bt.SubTokens[j]);
                        count++;
                    }
                    current.Remove(t);
                    index--;
                    doContinue = true;
                }
                else
                {
                    // The original position is restored so the next page works out the token's
                    // real top again from its own values.
                    t.Top = saveTop;
                    t.Left = saveLeft;
                    _newPage = true;
                    // The token's real top becomes the shift for the next page;
                    // SetupHeaderAndFooter then reduces it by the reserved top space.
                    _changePosition = GetRealTop(t);
                    SetBrokenAcrossPages(current);
                    doBreak = true;
                }
            }
        }

        /// <summary>
        /// The entry is recorded on the page once and cleared from the section, so later tokens of
        /// the same section do not repeat it.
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

        private void SetLastTopSectionDesc([NotNull] Token t)
        {
            SetLastTopSectionDesc(t.Parent);
        }

        /// <summary>
        /// Runs only while no description is set. It walks up from the section to the ancestor
        /// whose parent is BODY and keeps that ancestor's description if it is not empty. Example:
        /// a token in C, under B, under A, under BODY yields A's description.
        /// </summary>
        private void SetLastTopSectionDesc(Section sec)
        {
            if (_lastTopSecDesc.Length == 0) // to fetch the very first top level section name even when it wont fit in the page
            {
                var s = "";

                if (sec != null)
                    s = sec.GetDescription(_cultureName);
                while (sec != null && sec.Parent != null && sec.Parent.Name != "BODY")
                {
                    sec = sec.Parent;
                    s = sec.GetDescription(_cultureName);
                }
                if (sec != null) // to fetch the very first top level section name even when it wont fit in the page
                {
                    if (s.Length > 0)
                    {
                        _lastTopSecDesc = s;
                    }
                }
            }
        }

        /// <summary>
        /// Moves a pending contents entry from parent to child and clears it on the parent, so the
        /// entry travels down to the first section that actually prints.
        /// </summary>
        private static void SetTableContentInfo([NotNull] Section parent, [NotNull] Section child)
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
        /// Marks the path broken, requests a new page and makes the section the resume point, using
        /// its real top as the shift for the next page.
        /// </summary>
        private void BreakAcrossPages([NotNull] Section sec, [NotNull] ref Section current, out Section parent)
        {
            _changePosition = GetRealTop(sec);
            _newPage = true;
            SetBrokenAcrossPages(current);
            current = sec;
            parent = current.Parent;
        }

        /// <summary>
        /// Repeats the last row of an iterative fill-page section as blank copies below the current
        /// content until the page is full.
        /// </summary>
        private void FillPage(Section origSection, bool singlePg, [NotNull] PagifyMethod pagifyMethod, [NotNull] ref Section current)
        {
            if (origSection != null && origSection.IsFillPage && origSection.LastIterativeSec)
            {
                var count = origSection.Children.Count;
                //first blank all the tokens
                for (var i = 0; i < count; i++)
                {
                    var t = origSection.Children[i] as Token;
                    if (t != null)
                        t.CurrentValue = "";

                    var label = origSection.Children[i] as LabelToken;
                    if (label != null)
                    {
                        label.Text = null;
                    }
                    else if (origSection.Children[i] is GraphicToken)
                    {
                        ((GraphicToken)origSection.Children[i]).ImageBytes = null;
                    }
                }

                // Copies are stacked from the current usage, with a zero shift so their tops are
                // used as set.
                var tempTop = _currentPageUsage;
                _changePosition = 0;
                // A pass whose pagified copy does not raise _currentPageUsage ends the loop. The
                // row top advances by the copy's height.
                while (origSection.Height + _currentPageUsage < _tempPageHeight)
                {
                    origSection.Parent = null;
                    origSection.Top = tempTop;
                    if (!singlePg)
                        origSection.Top -= _reservedSpaceTop;

                    // Each pass lays out a fresh copy, because pagifying removes children from the
                    // section it works on.
                    var s = (Section) origSection.Copy();
                    s.IsFillPage = false;
                    s.LastIterativeSec = false;

                    var usageBefore = _currentPageUsage;
                    pagifyMethod(ref current, ref s);
                    if (_currentPageUsage <= usageBefore)
                        break;

                    tempTop += s.Height;
                }
            }
        }

        /// <summary>
        /// Once the content turns out to suppress the header, this takes the page-one report header
        /// off the open page and shrinks the reserved top to the margin plus any section page
        /// header. It moves later tokens up by the same amount. Example: reserved top 2.5, margin
        /// 1.0, section header 0.5 give a shift of 1.0 and a reserved top of 1.5. A second call
        /// then adds 0 and changes nothing.
        /// </summary>
        private void SuppressHeader([NotNull] Section current)
        {
            if (_currentPageNumber == 1 && !_currentPage.HasBodyToken && IsSuppressHeader(current, true))
            {
                // remove the tokens added by the header towards the beginning
                RemoveHeaderTokens();
                float h = (_sectionPgHeader != null) ? _sectionPgHeader.Height : 0;
                _changePosition += _reservedSpaceTop - _report.TopMargin - h;
                _reservedSpaceTop = _report.TopMargin + h;
            }
        }

        /// <summary>
        /// Removes the print objects recorded by AddHeaderOrFooterChildren for the page-one report
        /// headers.
        /// </summary>
        private void RemoveHeaderTokens()
        {
            var tokens = _currentPage.Tokens;
            int count = _rptFirstPgHeaderTokens.Count;
            for (int i = 0; i < count; i++)
            {
                tokens.Remove(_rptFirstPgHeaderTokens[i]);
            }
        }

        /// <summary>
        /// PageOneLetterHead suppresses the section header only while page one is open, and
        /// LetterHead suppresses it on every page.
        /// </summary>
        private bool SuppressSectionHeader([NotNull] Section sec)
        {
            return sec.Name == "SECTION_HEADER" &&
                   sec.SuppressWLetterhead &&
                   (_report.LetterHeadOption == LetterHeadEnum.LetterHead ||
                    _report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead && _currentPageNumber == 1);
        }

        /// <summary>
        /// Returns true when the section or, with searchParent, any ancestor has SuppressHeader
        /// set, or when the chain of first children below it does. Example: a section whose first
        /// child's first child suppresses the header counts as suppressed.
        /// </summary>
        private static bool IsSuppressHeader([NotNull] Section s, bool searchParent)
        {
            Section sec = s;
            if (searchParent)
            {
                while (sec != null)
                {
                    if (sec.SuppressHeader)
                        return true;
                    sec = sec.Parent;
                }
            }
            if (s.Children.Count > 0)
            {
                var section = s.Children[0] as Section;
                if (section != null)
                    return (section.SuppressHeader || IsSuppressHeader(section, false));
            }
            return false;
        }

        /// <summary>
        /// Same search as IsSuppressHeader, applied to the SuppressFooter flag.
        /// </summary>
        private static bool IsSuppressFooter([NotNull] Section s, bool searchParent)
        {
            Section sec = s;
            if (searchParent)
            {
                while (sec != null)
                {
                    if (sec.SuppressFooter)
                        return true;
                    sec = sec.Parent;
                }
            }
            if (s.Children.Count > 0)
            {
                var section = s.Children[0] as Section;
                if (section != null)
                    return (section.SuppressFooter || IsSuppressFooter(section, false));
            }
            return false;
        }

        /// <summary>
        /// Loads the section page footer named by the section or its ancestors, grows it to fit its
        /// children, and reserves its height at the bottom. It clears the footer when the report
        /// has no footer section or none is named.
        /// </summary>
        private void SetSectionPageFooter([NotNull] Section current, bool searchParent)
        {
            string footerName;
            if (_footer != null && current.HasSectionPageFooter(out footerName, searchParent))
            {
                if (_report.GetSectionPageFooter(footerName, out _sectionPgFooter, _cultureName))
                {
                    var h = Section.TotalHeight(_sectionPgFooter.Children);
                    if (_sectionPgFooter.Height < h || _sectionPgFooter.SizeToContents)
                        _sectionPgFooter.Height = h;
                    _sectionPgFooter.Top = 0;
                    _reservedSpaceBottom += _sectionPgFooter.Height;
                }
            }
            else
                _sectionPgFooter = null;
        }

        /// <summary>
        /// Loads the section page header named by the section, grows it to fit its children, and
        /// reserves its height only when the page has no letterhead. It clears the header when the
        /// report has no header section or none is named.
        /// </summary>
        private void SetSectionPageHeader([NotNull] Section current, bool searchParent, bool isLetterHead)
        {
            string headerName;
            if (_header != null && current.HasSectionPageHeader(out headerName, searchParent))
            {
                if (_report.GetSectionPageHeader(headerName, out _sectionPgHeader, _cultureName))
                {
                    var h = Section.TotalHeight(_sectionPgHeader.Children);
                    if (_sectionPgHeader.Height < h || _sectionPgHeader.SizeToContents)
                        _sectionPgHeader.Height = h;

                    _sectionPgHeader.Top = 0;
                    if (!isLetterHead)
                    {
                        _reservedSpaceTop += _sectionPgHeader.Height;
                    }
                }
            }
            else
                _sectionPgHeader = null;
        }
#endregion

        /// <summary>
        /// Depth-first search for anything printable that also prunes on the way. Hidden tokens and
        /// child sections with nothing printable are removed, and the search returns at the first
        /// token that remains or the first subsection that has one.
        /// </summary>
        private static bool HasTokenToPrint([NotNull] Section s)
        {
            if (s.HasEmbeddedPdf(false))
                return true;
            var ret = false;
            for (var i = 0; i < s.Children.Count; i++)
            {
                var t = s.Children[i] as Token;
                if (t != null)
                {
                    if (t.NotShowOnUI)
                    {
                        s.Remove(t);
                        i--;
                        continue;
                    }
                    ret = true;
                    break;
                }
                // print this section?
                ret = HasTokenToPrint((Section) s.Children[i]);
                if (ret)
                    break;

                // dont print; remove it from secs or the contents field
                s.Remove(s.Children[i]);
                i--;
            }
            return ret;
        }

        /// <summary>
        /// Sums the Top of the object and of each parent. On pages after the first it stops after
        /// adding BODY's Top, which PrepareForPagination sets to 0. Example: a token at 0.2 in a
        /// section at 1.0 in BODY gives 1.2.
        /// </summary>
        private float GetRealTop(TokenBase o)
        {
            var retVal = 0.0f;
            while (o != null)
            {
                retVal += o.Top;
                var token = o as Token;
                if (token != null)
                {
                    o = token.Parent;
                }
                else
                {
                    var sec = o as Section;
                    if (sec != null)
                    {
                        if (sec.Name == _body.Name && _currentPageNumber > 1)
                            o = null;
                        else
                            o = sec.Parent;
                    }
                    else
                        o = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sums the Left of the object and of every parent up to the root.
        /// </summary>
        private static float GetRealLeft(TokenBase o)
        {
            var retVal = 0.0f;
            while (o != null)
            {
                retVal += o.Left;
                o = o.Parent;
            }
            return retVal;
        }


        /// <summary>
        /// Adds the color only once, so the returned list has no duplicates.
        /// </summary>
        private static void CheckForColor([NotNull] List<Color> l, Color c)
        {
            if (!l.Contains(c)) l.Add(c);
        }
#region Single Threaded Pagify Methods
        /// <summary>
        /// Adds the report or first-page header tokens to the open page. When the header is
        /// suppressed it adds a section page header instead, unless a letterhead covers this page.
        /// </summary>
        private void AddHeader(bool suppressHeader)
        {
            if (_header != null)
            {
                if (!suppressHeader)
                {
                    // The first-page header is printed only when no letterhead is used. The report
                    // header is printed on later pages unless letterhead is LetterHead, and on page 1
                    // only without letterhead.
                    if (_currentPageNumber == 1 && _firstPageHeader != null &&
                        _report.LetterHeadOption == LetterHeadEnum.Plain)
                    {
                        _firstPageHeader.Top = _report.TopMargin;
                        AddHeaderOrFooterChildren(_firstPageHeader, true, false);
                    }
                    else if (_reportHeader != null && ((_currentPageNumber > 1 &&
                                                        (_report.LetterHeadOption == LetterHeadEnum.Plain ||
                                                         _report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead)) ||
                                                       (_currentPageNumber == 1 &&
                                                        (_report.LetterHeadOption == LetterHeadEnum.Plain))))
                    {

                        _reportHeader.Top = _report.TopMargin;
                        AddHeaderOrFooterChildren(_reportHeader, true, false);
                    }
                }
                else if (_sectionPgHeader != null)
                {
                    if ((_report.LetterHeadOption == LetterHeadEnum.Plain ||
                         (_report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead && _currentPageNumber != 1)))
                    {
                        _sectionPgHeader.Top = _report.TopMargin;
                        AddHeaderOrFooterChildren(_sectionPgHeader, true, true);
                        _pageHeaderAdded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each visible token of a header or footer onto the page, offset by the section's
        /// position and the left margin, with border sub tokens handled the same way. Copies are
        /// used so the template sections stay unchanged for later pages.
        /// </summary>
        private void AddHeaderOrFooterChildren([NotNull] Section headerOrFooter, bool isHeader, bool isSecPageHeader)
        {
            for (var i = 0; i < headerOrFooter.Children.Count; i++)
            {
                var t = headerOrFooter.Children[i] as Token;
                if (t != null)
                {
                    if (!t.NotShowOnUI)
                    {
                        var tt = (Token) t.Copy();
                        tt.Top = tt.Top + headerOrFooter.Top;
                        tt.Left = tt.Left + _report.LeftMargin + headerOrFooter.Left;
                        tt.Parent = null;
                        _currentPage.AddToken(tt, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                        // Only page-one report header tokens are recorded, since only they may be
                        // removed again by SuppressHeader.
                        if (isHeader && _currentPageNumber == 1 && !isSecPageHeader)
                            _rptFirstPgHeaderTokens.Add(_currentPage.Tokens[_currentPage.Tokens.Count - 1]);
                        var bt = t as BorderToken;
                        if (bt != null)
                        {
                            bt.FixSubTokens();
                            foreach (Token t2 in bt.SubTokens)
                            {
                                var tt2 = (Token)t2.Copy();
                                tt2.Top = tt2.Top + headerOrFooter.Top;
                                tt2.Left = tt2.Left + _report.LeftMargin + headerOrFooter.Left;
                                tt2.Parent = null;
                                _currentPage.AddToken(tt2, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                                if (isHeader && _currentPageNumber == 1 && !isSecPageHeader)
                                    _rptFirstPgHeaderTokens.Add(_currentPage.Tokens[_currentPage.Tokens.Count - 1]);
                            }
                        }
                    }
                }
                else
                {
                    // actually this wont run
                    var sec = headerOrFooter.Children[i] as Section;
                    if (sec != null)
                    {
                        // The parent's offset is added for the nested pass and taken off
                        // afterwards, so the template keeps its own coordinates.
                        sec.Top = sec.Top + headerOrFooter.Top;
                        sec.Left = sec.Left + headerOrFooter.Left;
                        AddHeaderOrFooterChildren(sec, isHeader, isSecPageHeader);
                        sec.Top = sec.Top - headerOrFooter.Top;
                        sec.Left = sec.Left - headerOrFooter.Left;
                    }
                }
            }
        }

        /// <summary>
        /// Stacks footers upward from the bottom margin: the first-page or report footer first,
        /// then the section page footer above it. Example: page 11, margin 0.5, report footer 0.75,
        /// section footer 0.4 put them at 9.75 and 9.35. With footerAlreadyAdded only the section
        /// footer is placed.
        /// </summary>
        private void AddFooter(bool suppressFooter, bool footerAlreadyAdded)
        {
            if (_footer == null) return;
            var top = _pageHeight - _report.BottomMargin;
            if (_currentPageNumber == 1 && _firstPageFooter != null)
            {
                if (!suppressFooter)
                {
                    top -= _firstPageFooter.Height;
                    if (!footerAlreadyAdded)
                    {
                        _firstPageFooter.Top = top;
                        AddHeaderOrFooterChildren(_firstPageFooter, false, false);
                    }
                }
            }
            else if (_reportFooter != null && !suppressFooter)
            {
                top -= _reportFooter.Height;
                if (!footerAlreadyAdded)
                {
                    _reportFooter.Top = top;
                    AddHeaderOrFooterChildren(_reportFooter, false, false);
                }
            }
            if (_sectionPgFooter != null)
            {
                _sectionPgFooter.Top = top - _sectionPgFooter.Height;
                AddHeaderOrFooterChildren(_sectionPgFooter, false, false);
                _pageFooterAdded = true;
            }
        }

        
        /// <summary>
        /// Walks up the parent chain and, for each section broken across pages, places its section
        /// header below those of its ancestors. It returns the total height, and with add false it
        /// only measures. Example: an outer header of 0.3 and an inner one of 0.2 put the inner at
        /// 0.3 and return 0.5.
        /// </summary>
        private float AddSectionHeader(Section sec, bool add)
        {
            if (sec == null) return 0;
            float t = 0;
            if (sec.BrokenAcrossPages)
            {
                float t1 = 0;
                if (sec.Parent != null)
                {
                    t1 = AddSectionHeader(sec.Parent, add);
                    t = t1;
                }
                t += AddSectionHeaderTokens(sec.SectionHeader, t1, add);
            }
            else if (sec.Parent != null)
            {
                t = t + AddSectionHeader(sec.Parent, add);
            }
            return t;
        }

        /// <summary>
        /// Adds one section header at the given top unless the letterhead suppresses it on this
        /// page, and returns its height, or 0 when nothing is added.
        /// </summary>
        private float AddSectionHeaderTokens(Section sec, float top, bool add)
        {
            float h = 0;
            var suppLetterHead = _report.LetterHeadOption == LetterHeadEnum.LetterHead ||
                                 (_report.LetterHeadOption == LetterHeadEnum.PageOneLetterHead && _currentPageNumber == 1);
            if (sec != null && (!sec.SuppressWLetterhead || !suppLetterHead))
            {
                if (sec.SizeToContents)
                    sec.Height = Section.TotalHeight(sec.Children);
                sec.Top = top;
                sec.Left = GetRealLeft(sec);
                sec.Parent = null;
                if (add)
                {
                    foreach (TokenBase o in sec.Children)
                    {
                        var t = o as Token;
                        if (t != null)
                        {
                            var t1 = (Token) t.Copy();
                            t1.Parent = sec;
                            // The copy is parented to the header for a moment so GetRealTop adds
                            // the header's top; the reserved top space then moves it below the
                            // page header.
                            t1.Top = GetRealTop(t1) + _reservedSpaceTop;
                            t1.Left = GetRealLeft(sec) + t1.Left + _report.LeftMargin;
                            t1.Parent = null;
                            _currentPage.AddToken(t1, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                            var bt = t1 as BorderToken;
                            if (bt != null)
                            {
                                bt.FixSubTokens();
                                foreach (Token tt in bt.SubTokens)
                                {
                                    var tt1 = (Token) tt.Copy();
                                    tt1.Parent = null;
                                    _currentPage.AddToken(tt1, _lastTopSecDesc, _pages.ColorTable, _pages.FontTable, _cultureName);
                                }
                            }
                        }
                        else
                        {
                            // actually this wont run
                            var tmpSec = o as Section;
                            if (tmpSec != null)
                                h = h + AddSectionHeaderTokens(tmpSec, tmpSec.Top + top, true);
                        }
                    }
                }
                h = h + sec.Height;
            }
            return h;
        }

        /// <summary>
        /// Compares the entry text with the _record of each recorded contents entry.
        /// </summary>
        private bool IsInContents(string contentsRec)
        {
            var found = false;
            foreach (TableContentsEntryStruct s in _tableContents)
            {
                if (s._record == contentsRec)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Marks the section and each ancestor as broken across pages when it or the section below
        /// it has printed a token. AddSectionHeader then repeats their headers on the next page.
        /// </summary>
        private static void SetBrokenAcrossPages([NotNull] Section s)
        {
            s.BrokenAcrossPages = s.HasATokenPrinted;
            while (s.Parent != null)
            {
                s.Parent.BrokenAcrossPages = (s.HasATokenPrinted || s.Parent.HasATokenPrinted);
                s = s.Parent;
            }
        }

        /// <summary>
        /// Sets the flag on the section and on every ancestor, so each enclosing section counts as
        /// having printed.
        /// </summary>
        private static void SetHasATokenPrinted([NotNull] Section s, bool printed)
        {
            s.HasATokenPrinted = printed;
            while (s.Parent != null)
            {
                s.Parent.HasATokenPrinted = printed;
                s = s.Parent;
            }
        }

        /// <summary>
        /// Finds the BODY ancestor and reports true when there is none or when, after pruning,
        /// nothing printable remains under it.
        /// </summary>
        public static bool Cleanup(ref Section current)
        {
            Section tmp = current;
            while (tmp != null && tmp.Name != "BODY")
                tmp = tmp.Parent;
            if (tmp == null)
                return true;

            return !HasTokenToPrint(tmp);
        }
#endregion  

        #region Pre Pagination util funcs

        /// <summary>
        /// The font and color tables are filled before any token is added, because AddToken stores
        /// indexes into them. The headers and footers are sized before the first page reserves
        /// space for them.
        /// </summary>
        private void PrepareForPagination()
        {
            _pages.FontTable.AddRange(_report.GetAllFonts());
            _pages.ColorTable.AddRange(_report.GetAllColors());
            SetPageDimensions();
            SetHeader();
            SetFooter();
            // Sorting by position lets the pagify loop meet children from top to bottom.
            Section.SortObjectsByYX(_report.Children);
            // A report without a body gets an empty BODY section, so later walks still find one.
            _body = _report.GetBody() ?? new Section {Name = "BODY", Parent = _report};
            _body.Top = 0;
        }

        /// <summary>
        /// Makes width the longer side for landscape and the shorter side otherwise. Example: 8.5
        /// by 11 becomes 11 by 8.5 for landscape, and 11 by 8.5 becomes 8.5 by 11 for portrait.
        /// </summary>
        private void SetPageDimensions()
        {
            var pw = _pageWidth;
            var ph = _pageHeight;
            if (_report.Orientation == PaperOrientation.Landscape)
            {
                _pageWidth = pw > ph ? pw : ph;
                _pageHeight = pw > ph ? ph : pw;
            }
            else
            {
                _pageWidth = pw < ph ? pw : ph;
                _pageHeight = (pw < ph) ? _pageHeight : pw;
            }
        }

        /// <summary>
        /// Finds the first-page and report headers, grows each to the total height of its children
        /// when that is larger or when it sizes to contents, and moves each to top 0.
        /// </summary>
        private void SetHeader()
        {
            _header = _report.GetHeader();
            if (_header != null)
            {
                _firstPageHeader = _header.GetSection("FIRST_PAGE_HEADER");
                if (_firstPageHeader != null)
                {
                    var h = Section.TotalHeight(_firstPageHeader.Children);
                    if (_firstPageHeader.Height < h ||
                        _firstPageHeader.SizeToContents)
                        _firstPageHeader.Height = h;
                    _firstPageHeader.Top = 0;
                }

                _reportHeader = _header.GetSection("REPORT_HEADER");
                if (_reportHeader != null)
                {
                    var h = Section.TotalHeight(_reportHeader.Children);
                    if (_reportHeader.Height < h ||
                        _reportHeader.SizeToContents)
                        _reportHeader.Height = h;
                    _reportHeader.Top = 0;
                }
                _header.Top = 0;
            }
        }

        /// <summary>
        /// Finds the first-page and report footers and sizes them the same way SetHeader sizes the
        /// headers.
        /// </summary>
        private void SetFooter()
        {
            _footer = _report.GetFooter();
            if (_footer != null)
            {
                _firstPageFooter = _footer.GetSection("FIRST_PAGE_FOOTER");
                if (_firstPageFooter != null)
                {
                    var h = Section.TotalHeight(_firstPageFooter.Children);
                    if (_firstPageFooter.Height < h ||
                        _firstPageFooter.SizeToContents)
                        _firstPageFooter.Height = h;
                    _firstPageFooter.Top = 0;
                }

                _reportFooter = _footer.GetSection("REPORT_FOOTER");
                if (_reportFooter != null)
                {
                    var h = Section.TotalHeight(_reportFooter.Children);
                    if (_reportFooter.Height < h || _reportFooter.SizeToContents)
                        _reportFooter.Height = h;
                    _reportFooter.Top = 0;
                }
                _footer.Top = 0;
            }
        }
        #endregion

        /// <summary>
        /// A null parent starts a new run at BODY. Each call then repeats pagify passes until a
        /// page is finished or the body is exhausted, and leaves parent and current at the section
        /// where the next call resumes.
        /// </summary>
        public void PaginateSinglePage(ref Section parent, ref Section current)
        {
            if (parent == null)
            {
                PrepareForPagination();
                parent = _body.Parent;
                current = _body;
            }
            bool exitLoop = false;
            do
            {
                PagifySinglePage(ref parent, ref current);
                if (_newPage)
                {
                    _pageHeaderAdded = false;
                    _pageFooterAdded = false;
                    // A page that received no body tokens is discarded. The pass is repeated while
                    // the section still has children; otherwise empty sections are removed walking
                    // upward.
                    if (!_currentPage.HasBodyToken)
                    {
                        _pages.Clear();
                        if (current.Children.Count > 0) continue;
                        do
                        {
                            if (current.Name == "BODY" || current.Parent == null)
                            {
                                exitLoop = true;
                                break;
                            }
                            if (current.Parent.Name == "BODY")
                                _lastTopSecDesc = current.GetDescription(_cultureName);
                            parent.Remove(current);
                            current = parent;
                            parent = current.Parent;

                        } while (current.Children.Count == 0);
                        if (!exitLoop) continue;
                    }
                    exitLoop = true;
                }
                else
                {
                    // The pass finished the section without a break, so empty sections are removed
                    // walking upward until one with children remains. The run ends when BODY
                    // itself is empty.
                    while (current.Children.Count == 0)
                    {
                        if (current.Name == "BODY" || current.Parent == null)
                        {
                            if (!_currentPage.HasBodyToken)
                                _pages.Clear();
                            exitLoop = true;
                            break;
                        }
                        if (current.Children.Count == 0)
                        {
                            if (current.Parent.Name == "BODY")
                                _lastTopSecDesc = current.GetDescription(_cultureName);
                            parent.Remove(current);
                            current = parent;
                            parent = current.Parent;
                        }
                        else
                        {
                            current = current.Parent;
                            parent = current.Parent;
                        }
                    }
                }
            } while (!exitLoop);

            // The report watermark is attached to the page that is open when the call returns.
            if (_report.GetWatermark() != null)
                _currentPage.Watermark = (WaterMarkTokenPO) Page.GetPrintObject(_report.GetWatermark(), _pages.ColorTable, _pages.FontTable, _cultureName);
        }

        /// <summary>
        /// Fills the page with rows of the demo text in a light, semi-transparent blue. The text is
        /// measured on a scratch bitmap so that as many copies as fit go into 90 percent of the
        /// page width.
        /// </summary>
        private void GenerateDemoWatermark()
        {
            var img = new Bitmap(100, 100);
            var g = Graphics.FromImage(img);
            var demoStringSize = GraphicsHelp.MeasureDisplayStringWidth(g, _demoString, _demoFont);
            var size = g.MeasureString(_demoString, _demoFont);
            g.Dispose();
            img.Dispose();
            var width = _pageWidth * 0.9f;
            var demoToken = new LabelToken {Width = width};
            var demoTokenWidthInPixels = Converter.InchToPixels(width);
            // Example: if the converted width is 734 and one copy measures 180, Math.Floor gives 4
            // copies.
            var demoStringCount = (int) Math.Floor(demoTokenWidthInPixels/demoStringSize);
            for (var i = 0; i < demoStringCount; i++)
                demoToken.CurrentValue += _demoString;
            demoToken.Alignment = TextAlign.Left;
            demoToken.Font = _demoFont;
            demoToken.Left = _report.LeftMargin;

            // Red and green fall between 170 and 199, blue is 255 and alpha is 100.
            var r1 = _random.Next(30) + 170;
            var r2 = _random.Next(30) + 170;
            var color = Color.FromArgb(100, r1, r2, 255);
            demoToken.FontColor = color;
            _pages.ColorTable.Add(color);
            _pages.FontTable.Add(_demoFont);
            // Rows are spaced by the measured text height, converted by PointsToInches, plus a
            // random fraction below 1.
            var diff = Converter.PointsToInches(size.Height) + (float)_random.NextDouble();
            var bottom = _pageHeight * 0.9f;
            var index = 0;
            for (var i = _report.TopMargin; i < bottom; i += diff)
            {
                // Alignment cycles by row index: 0 center, 1 right, 2 left, 3 center, 4 left, 5
                // right.
                if (index % 3 == 0)
                    demoToken.Alignment = TextAlign.Center;
                else
                if (index % 2 == 0)
                    demoToken.Alignment = TextAlign.Left;
                else
                    demoToken.Alignment = TextAlign.Right;

                demoToken.Top = i;
                _currentPage.AddToken((Token)demoToken.Copy(), "", _pages.ColorTable, _pages.FontTable, _cultureName);
                index++;
            }
        }

        /// <summary>
        /// Adds one label rotated by UP_ANGLE in a 90-point font. The long text starts near the
        /// page bottom, and the short text starts half a page higher and one unit further right.
        /// </summary>
        private void GenerateAngledWatermark(string waterMarkString, string stringSize)
        {
            var ft = new Font("Arial", 90, FontStyle.Bold | FontStyle.Italic);
            var img = new Bitmap(100, 100);
            var g = Graphics.FromImage(img);
            var demoStringSize = GraphicsHelp.MeasureDisplayStringWidth(g, waterMarkString, ft);
            g.Dispose();
            img.Dispose();
            var demoToken = new LabelToken {Width = demoStringSize};
            demoToken.CurrentValue = waterMarkString;          
            demoToken.RotationAngle = UP_ANGLE;
            demoToken.Font = ft;
            Color color = Color.FromArgb(100, 185, 185, 255);
            demoToken.FontColor = color;
            _pages.ColorTable.Add(color);
            _pages.FontTable.Add(ft);
            demoToken.Left = (stringSize == "SHORT") ? 2 : 1;

            // Example: width 8.5 and height 11 give a bottom of about 9.71, so the long text is at
            // 9.71 and the short text at about 4.21.
            var bottom = _pageHeight - (_pageHeight/_pageWidth);
            demoToken.Top = (stringSize == "SHORT") ? bottom - _pageHeight/2 : bottom;
            _currentPage.AddToken((Token)demoToken.Copy(), "", _pages.ColorTable, _pages.FontTable, _cultureName);        
        }

        /// <summary>
        /// Collects the distinct background, border, font and line colors used by the print objects
        /// on every page, looked up through the shared color table.
        /// </summary>
        public List<Color> GetAllColors()
        {
            var result = new List<Color>();
            for (var i = 0; i < _pages.Count; i++)
            {
                for (var j = 0; j < _pages[i].Tokens.Count; j++)
                {
                    var t = _pages[i].Tokens[j];
                    CheckForColor(result, _pages.GetColor(t.BgColorIdx));
                    CheckForColor(result, _pages.GetColor(t.BorderColorIdx));
                    var tt = t as TextTokenPO;
                    if (tt != null)
                        CheckForColor(result, _pages.GetColor(tt.FontColorIdx));
                    else
                    {
                        var lt = t as LineTokenPO;
                        if (lt != null)
                            CheckForColor(result, _pages.GetColor(lt.LineColorIdx));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Collects the distinct fonts of the text print objects on every page, plus the demo font.
        /// </summary>
        public List<Font> GetAllFonts()
        {
            var result = new List<Font>();
            for (var i = 0; i < _pages.Count; i++)
            {
                var tokens = _pages[i].Tokens;
                for (var j = 0; j < tokens.Count; j++)
                {
                    var t = tokens[j] as TextTokenPO;
                    if (t != null)
                    {
                        var font = _pages.GetFont(t.FontIdx);
                        if (!result.Contains(font))
                            result.Add(font);
                    }
                }
            }
            if (!result.Contains(_demoFont))
                result.Add(_demoFont);
            return result;
        }

        #region To File methods
        public void ToFile(string path)
        {
        }

        public void ToFile(Section sec, string path)
        {
        }
        #endregion
    }
}
