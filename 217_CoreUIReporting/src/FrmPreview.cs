/*
 * A WinForms print-preview window that shows one or more PDF files, each as a tab in _tcViewer,
 * with a single page viewer moved into whichever tab is selected. Init stores the file and
 * description lists and builds the tabs in LoadPDFFiles while _loading blocks tab-change events.
 * ShowPDF then opens the selected file into the one shared _document, which the page, thumbnail
 * and bookmark viewers all display. Toolbar buttons, menu items, keys and the mouse wheel route to
 * shared helpers for zoom (clamped in ZoomTo), paging, text search and printing. Zoom, page
 * layout, navigation tab and window position are saved on closing and restored at the end of Init
 * through the core state's dialog document.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using System.Collections.Generic;
using Core.Data.Res;
using Core.Sys;

using Core.Interface.ITables;
using Core.Rpt.Print;

namespace Core.UI.Reporting {
    /// <summary>
    /// Summary description for FrmPreview.
    /// </summary>
    public class FrmPreview : CoreForm {

        /// <summary>
        /// Tag names written by SaveWindowInfo and read back by RestoreWindowInfo; renaming one
        /// leaves values already saved under the old name unread.
        /// </summary>
        const string TAG_ZOOM = "ZoomFactor";
        const string TAG_PAGE_VIEW = "PageView";
        const string TAG_NAV = "Navigation";
        /// <summary>
        /// Added or subtracted by ZoomIn and ZoomOut before ZoomTo clamps the result, e.g. 1.0
        /// becomes 1.3 on zoom in, while 0.2 on zoom out gives -0.1, which is raised to MinZoom
        /// (0.125 as set in InitializeComponent).
        /// </summary>
        const double ZOOM_INCREMENT = 0.3;

        /// <summary>
        /// Path of the file in the selected tab, set by ShowPDF; Print reports it through
        /// SentToPrinter and Save As copies it.
        /// </summary>
        string _currentPdfFile;
        /// <summary>
        /// Print settings shared by Print and PrintAll and passed by ref to
        /// MiscPrint.LaunchPrintDialog, which may replace them; null until a caller sets
        /// PdfPrintSettings, PrintAll creates them, or the dialog supplies them.
        /// </summary>
        PrintSettingsWrapper _settings;
        /// <summary>
        /// Result of the last search; Find Next is enabled only after OpenSearch finds a match, and
        /// ResetSearch disables it again.
        /// </summary>
        TallComponents.PDF.TextExtraction.TextMatchEnumerator _searchMatches = null;
        /// <summary>
        /// True while LoadPDFFiles clears and adds tabs, so the SelectedIndexChanged events raised
        /// by that rebuild do not make ShowPDF read a half-built tab list.
        /// </summary>
        bool _loading = false;
        /// <summary>
        /// Kept for saving and restoring window info; when null, both RestoreWindowInfo and
        /// SaveWindowInfo do nothing.
        /// </summary>
        ICoreState _coreState = null;
        /// <summary>
        /// Zoom captured when a zoom cursor mode is chosen and after each ZoomTo;
        /// _pageViewer_MouseDown writes it back to the viewer before stepping, so each click steps
        /// from the zoom this form last set.
        /// </summary>
        double _zoomFactor = 0;

        /// <summary>
        /// Event raised to notify when a document has been sent to the Printer.
        /// </summary>
        public event SentToPrinterHandler SentToPrinter;

        /// <summary>
        /// Event raised when a Signature menu is clicked.
        /// </summary>
        public event SignatureHandler SignatureClick;

        /// <summary>
        /// Parallel to _pdfDescs: entry i of _pdfDescs is the tab caption and window title for file
        /// i, and LoadPDFFiles and ShowPDF index both lists with the same index, so the description
        /// list needs at least as many entries.
        /// </summary>
        List<string> _pdfFiles = new List<string>();
        List<string> _pdfDescs = new List<string>();
        /// <summary>
        /// True means fit the page on Load; RestoreWindowInfo clears it when a saved zoom exists,
        /// and the five-argument Init sets it from zoomToFit.
        /// </summary>
        bool _defaultZoom = true;

        /// <summary>
        /// Filter entries for Save As, cleared and refilled on each click.
        /// </summary>
        readonly List<string> _extList = new List<string>();

        System.ComponentModel.IContainer components;

        /// <summary>
        /// The one document opened by ShowPDF; the page, thumbnail and bookmark viewers are bound
        /// to it in InitializeComponent, so opening a file here updates all three.
        /// </summary>
        TallComponents.PDF.Document _document;
        /// <summary>
        /// The single viewer control; ShowPDF detaches it from its current parent and adds it to
        /// the selected tab.
        /// </summary>
        TallComponents.Interaction.WinForms.Controls.StandardPagesViewer _pageViewer;

        /// <summary>
        /// Navigation panel with the Thumbnails and Bookmarks tabs; its selected index is saved
        /// under TAG_NAV.
        /// </summary>
        TabControl _tcNavigation;
        TabPage _tbBookmarks;
        TallComponents.Interaction.WinForms.Controls.BookmarksViewer _bookmarksViewer1;
        TabPage _tbThumbs;
        TallComponents.Interaction.WinForms.Controls.ThumbnailsViewer _thumbnailsViewer1;

        /// <summary>
        /// Object passed to the SignatureClick handlers.
        /// </summary>
        public object ProjAbForSignature { get; set; }

        TabControl _tcViewer;
        TabPage _tabPage1;

        ImageList _imageList1;
        MainMenu _mainMenu1;
        MenuItem _menuItemFile;
        MenuItem _menuItemSaveAs;
        MenuItem _menuItem12;
        MenuItem _menuItemPrint;
        MenuItem _miPrintAll;
        MenuItem _menuItemExit;
        MenuItem _menuItemView;
        MenuItem _menuItemToolbar;
        MenuItem _menuItemOutline;
        MenuItem _menuItem1;
        MenuItem _menuItemZoomOut;
        MenuItem _menuItemZoomIn;
        MenuItem _menuItem4;
        MenuItem _menuItemFirtsPage;
        MenuItem _menuItemPreviousPage;
        MenuItem _menuItemNextPage;
        MenuItem _menuItemLastPage;
        ToolBar _toolBar1;
        ToolBarButton _printButton;
        ToolBarButton _separator1;
        ToolBarButton _zoomOutButton;
        ToolBarButton _zoomInButton;
        ToolBarButton _separator2;
        ToolBarButton _firstPageButton;
        ToolBarButton _previousPageButton;
        ToolBarButton _nextPageButton;
        ToolBarButton _lastPageButton;

        ToolBarButton _p1Button;
        ToolBarButton _p2Button;
        ToolBarButton _hand;

        MenuItem menuItem1;
        MenuItem menuItem2;
        StatusStrip _statusStrip1;
        private ToolStripStatusLabel _toolStripStatusLabel1;
        ToolBarButton _btnFindNext;
        ToolBarButton _btnFind;
        MenuItem menuItem4;
        MenuItem _miFind;
        ToolBarButton _seperator3;
        ToolBarButton _sperator4;
        MenuItem _miFindNext;
        ToolBarButton _btnReset;
        MenuItem menuItem3;
        MenuItem _menuItemTools;
        private MenuItem _menuItemSignature;

        /// <summary>
        /// Set by PreviewKeyDown when Up is pressed on the first page; the next page-change event
        /// moves back to page 0 and clears the flag.
        /// </summary>
        bool _keyUpOnPageZero;

        /// <summary>
        /// Menu texts are replaced only after InitializeComponent has created the menu; MouseWheel
        /// is wired here because the designer code does not subscribe it, and KeyPreview lets
        /// FrmPreview_KeyDown see keys before the focused control does.
        /// </summary>
        public FrmPreview() {
            InitializeComponent();
            base.ReplaceLanguage();

            FormBase.ReplaceLanguage("Core.UI.Reporting.FrmPreview._mainMenu1", _mainMenu1);

            _pageViewer.MouseWheel += new System.Windows.Forms.MouseEventHandler(_pageViewer_MouseWheel);

            KeyPreview = true;
        }

        /// <summary>
        /// Initialises the Preview window
        /// </summary>
        /// <param name="coreState"></param>
        /// <param name="fileNames"></param>
        /// <param name="reportDescs"></param>
        /// <param name="saveAsPriv"></param>
        public void Init(ICoreState coreState, List<string> fileNames, List<string> reportDescs, bool saveAsPriv) {
            //If there is no user, then don't allow saving.
            //Or if they aren't assigned the sys save privilege.
            if (coreState == null || !saveAsPriv) {
                _menuItemSaveAs.Visible = false;
            }

            // Only handlers attached before Init make the Tools menu visible; a handler added
            // later leaves it hidden.
            _menuItemTools.Visible = (SignatureClick != null);

            base.Initialize(coreState);
            _coreState = coreState;

            // The caller's list objects are stored, not copies, so later Clear and Add calls in
            // CloseCurrentPdfAndLoadNewPdf change those lists too.
            _pdfFiles = fileNames;
            _pdfDescs = reportDescs;

            // Tabs must exist before ShowPDF reads the selected tab index; RestoreWindowInfo runs
            // after the document is open, so a saved page layout and zoom apply to it.
            LoadPDFFiles();
            ShowPDF();

            RestoreWindowInfo();
        }

        /// <summary>
        /// Initialises the Preview window
        /// </summary>
        /// <param name="coreState"></param>
        /// <param name="fileName"></param>
        /// <param name="reportDesc"></param>
        /// <param name="saveAsPriv"></param>
        public void Init(ICoreState coreState, string fileName, string reportDesc, bool saveAsPriv) {
            // Wraps the single file and description in one-element lists for the list overload.
            var fileNames = new List<string> { fileName };
            var reportDescs = new List<string> { reportDesc };

            Init(coreState, fileNames, reportDescs, saveAsPriv);
        }

        /// <summary>
        /// True when the last Init of the print views' form opened its document; false, with OpenDocumentException,
        /// when the file could not be read (a damaged PDF), so the caller can say why.
        /// </summary>
        public bool SuccessfullyOpenedDocument { get; private set; }

        /// <summary>
        /// The exception caught by the five-argument Init when it failed, or null after a
        /// successful Init.
        /// </summary>
        public Exception OpenDocumentException { get; private set; }

        /// <summary>
        /// Initialises the Preview window as Ixrerio.UI.Print's views ask: Save As as with the privilege, the page
        /// fitted on load when zoomToFit (unless a saved zoom is restored), the pages in one scrolling column when
        /// continuousPages. A document that cannot be opened is reported through SuccessfullyOpenedDocument.
        /// </summary>
        public void Init(ICoreState coreState, List<string> fileNames, List<string> reportDescs, bool zoomToFit, bool continuousPages) {
            // Set before Init so that RestoreWindowInfo, which runs inside it, can still clear the
            // flag when a saved zoom exists.
            _defaultZoom = zoomToFit;
            // Any exception from the four-argument Init, including one from opening the file, is
            // recorded instead of thrown; the form may then be only partly set up.
            try {
                Init(coreState, fileNames, reportDescs, true);
                SuccessfullyOpenedDocument = true;
                OpenDocumentException = null;
            } catch (Exception e) {
                SuccessfullyOpenedDocument = false;
                OpenDocumentException = e;
                return;
            }
            // Applied after Init, so it overrides a restored page layout; it is skipped when
            // opening failed because of the early return.
            if (continuousPages) {
                _pageViewer.PageLayout = TallComponents.Interaction.WinForms.PageLayout.OneColumn;
            }
        }

        /// <summary>
        /// Single-file form of the overload above, wrapping both arguments in one-element lists.
        /// </summary>
        public void Init(ICoreState coreState, string fileName, string reportDesc, bool zoomToFit, bool continuousPages) {
            Init(coreState, new List<string> { fileName }, new List<string> { reportDesc }, zoomToFit, continuousPages);
        }

        /// <summary>
        /// Returns the PDF print settings.
        /// </summary>
        public PrintSettingsWrapper PdfPrintSettings {
            get {
                return _settings;
            }
            set {
                _settings = value;
            }
        }

        /// <summary>
        /// Gets the current zoom factor
        /// </summary>
        public double ZoomFactor {
            // Read straight from the viewer, so it includes zoom changes made by the viewer's own
            // cursor modes and not only those through ZoomTo.
            get {
                return _pageViewer.ZoomFactor;
            }
        }

        /// <summary>
        /// Loops through all the pdf files within _pdfFiles and prints them.
        /// </summary>
        /// <param name="showDialog"></param>
        /// <param name="fireSentToPrinter"></param>
        public void PrintAll(bool showDialog, bool fireSentToPrinter) {
            //If we query more that one report,
            //force all pages of the report to be printed.
            //We cannot print a range. Make sure the PageRange menu is disabled.
            if (_pdfFiles.Count > 1) {
                // Settings are created here when absent so the page-range flag can be set before
                // the dialog opens; with a single file the settings are left unchanged.
                if (_settings == null || !_settings.DisablePageRange) {
                    if (_settings == null) {
                        _settings = new PrintSettingsWrapper();
                    }
                    _settings.DisablePageRange = true;
                }
            }

            // Without the dialog, _settings must already hold settings; only the multi-file branch
            // above creates them here.
            if (showDialog) {
                // A false result (for example when the dialog is cancelled) stops before anything
                // is printed or any event is raised.
                if (!MiscPrint.LaunchPrintDialog(CoreState, _pageViewer.Document, _pageViewer.CurrentPageIndex, ref _settings)) {
                    return;
                }
            }

            // The is-check wraps the controller only once, so repeated prints do not nest
            // status-dialog controllers inside one another.
            if (!(_settings.PrintSettings.PrintController is PrintControllerWithStatusDialog)) {
                _settings.PrintSettings.PrintController = new PrintControllerWithStatusDialog(_settings.PrintSettings.PrintController);
            }
            try {
                // Each file is opened in its own Document, apart from the displayed _document, and
                // disposed by the using block.
                foreach (string fileName in _pdfFiles) {
                    using (var doc = new TallComponents.PDF.Document()) {
                        doc.Open(fileName);
                        if (_settings.DisablePageRange) {
                            // Overrides any page range in the settings so that every page of this
                            // document prints.
                            MiscPrint.ForceAllPagesToPrint(_settings.PrintSettings, doc);
                        }
                        doc.Print(_settings.PrintSettings);
                        doc.Close();
                    }
                }
            } catch (Win32Exception e) {
                // Only Win32Exception is caught; files after the failing one are not printed and
                // SentToPrinter is not raised.
                MessageBoxOld.Warning(this, RS.WIN_PRINT_ERROR(e.Message));
                return;
            }

            // The toolbar Print button passes true here and the Print All menu item passes false.
            if (fireSentToPrinter) {
                if (SentToPrinter != null) {
                    SentToPrinter(_pdfFiles);
                }
            }
        }

        /// <summary>
        /// Reduces the view to one file: both lists are cleared and refilled, LoadPDFFiles leaves a
        /// single tab, and ShowPDF opens it.
        /// </summary>
        public void CloseCurrentPdfAndLoadNewPdf(string fileName, string reportDesc) {
            _pdfFiles.Clear();
            _pdfFiles.Add(fileName);

            _pdfDescs.Clear();
            _pdfDescs.Add(reportDesc);
            LoadPDFFiles();
            ShowPDF();
        }
        #region Window Management
        #region Window Management
        /// <summary>
        /// Restores the saved window, zoom, page view and navigation settings.
        /// </summary>
        internal void RestoreWindowInfo() {
            // Nothing is restored without core state; values not saved keep their designer
            // defaults.
            if (_coreState != null) {
                DialogDoc dlogDoc;

                if (_coreState.DialogsDoc.GetFromID((int)DialogIDEnum.PrintPreviewWindowID, out dlogDoc)) {
                    SetWindowInfo(dlogDoc.WindowInfo, true);

                    Tag tag;

                    if (dlogDoc.Tags.GetTagByName(TAG_PAGE_VIEW, out tag)) {
                        // The layout is saved as an int inside a Number-typed tag, so it is
                        // converted back to int before the cast to the enum.
                        _pageViewer.PageLayout = (TallComponents.Interaction.WinForms.PageLayout)Convert.ToInt32(tag.GetValue());
                    }

                    // Read as a float and stored in the viewer; a restored zoom turns off
                    // fit-to-page on Load.
                    if (dlogDoc.Tags.GetTagByName(TAG_ZOOM, out tag)) {
                        _pageViewer.ZoomFactor = Convert.ToSingle(tag.GetValue());
                        _defaultZoom = false;
                    }

                    if (dlogDoc.Tags.GetTagByName(TAG_NAV, out tag)) {
                        _tcNavigation.SelectedIndex = Convert.ToInt32(tag.GetValue());
                    }
                }
            }
        }

        /// <summary>
        /// Called from FormClosing; it builds a new tag collection that replaces any tags already
        /// stored for this dialog.
        /// </summary>
        internal void SaveWindowInfo() {
            if (_coreState != null) {
                WindowInfo wif = GetWindowInfo();

                var tags = new TagCollection();

                // All three tags are typed Number, and RestoreWindowInfo reads them back with
                // Convert.
                var zoomTag = new Tag {Name = TAG_ZOOM, Type = TagTypeEnum.Number};
                zoomTag.SetValue(_pageViewer.ZoomFactor);

                var pageViewTag = new Tag {Name = TAG_PAGE_VIEW, Type = TagTypeEnum.Number};
                pageViewTag.SetValue((int)_pageViewer.PageLayout);

                var navigationTag = new Tag {Name = TAG_NAV, Type = TagTypeEnum.Number};
                navigationTag.SetValue(_tcNavigation.SelectedIndex);

                tags.Add(zoomTag);
                tags.Add(pageViewTag);
                tags.Add(navigationTag);

                DialogDoc dlogDoc;

                // Updates the stored dialog entry in place when one exists, otherwise adds a new
                // one with the same ID.
                if (_coreState.DialogsDoc.GetFromID((int)DialogIDEnum.PrintPreviewWindowID, out dlogDoc)) {
                    dlogDoc.WindowInfo = wif;
                    dlogDoc.Tags = tags;
                } else {
                    dlogDoc = new DialogDoc {ID = DialogIDEnum.PrintPreviewWindowID, WindowInfo = wif, Tags = tags};
                    _coreState.DialogsDoc.AddOrUpdate(dlogDoc);
                }
            }
        }
        #endregion
        #endregion

        #region Private Methods
        #region Private Methods
        /// <summary>
        /// Fills the Tab control with tabs, one for each pdf file.
        /// </summary>
        private void LoadPDFFiles() {
            // Clearing and adding tabs can change the selected index; the flag makes ShowPDF and
            // the tab handler ignore those changes.
            _loading = true;
            _tcViewer.TabPages.Clear();

            for (int i = 0; i < _pdfFiles.Count; i++) {
                // One tab per file, captioned with the matching description; an empty description
                // is replaced later by ShowPDF.
                var page = new TabPage(_pdfDescs[i]);
                _tcViewer.TabPages.Add(page);
            }

            _loading = false;
        }

        /// <summary>
        /// Removes the bookmarks tab when the document has at most one bookmark,
        /// and adds it back when the document has more.
        /// </summary>
        void DeleteBookMarkSectionIfNotRequired() {
            // Zero or one bookmark hides the Bookmarks tab and more shows it, e.g. 1 bookmark
            // removes it and 3 add it back; it runs on each ShowPDF so switching files updates the
            // panel.
            var removeBookMarkSection = _document.Bookmarks.Count <= 1;
            var containsBookMarkSection = _tcNavigation.Controls.Contains(_tbBookmarks);
            if (removeBookMarkSection) {
                if (containsBookMarkSection) {
                    _tcNavigation.Controls.Remove(_tbBookmarks);
                }
            } else if (!containsBookMarkSection) {
                _tcNavigation.Controls.Add(_tbBookmarks);
            }
        }
        /// <summary>
        /// Displays the currently selected pdf file in the tabcontrol.
        /// </summary>
        void ShowPDF() {
            // Skipped while LoadPDFFiles is rebuilding; the caller then calls ShowPDF once the
            // tabs are complete.
            if (_loading) {
                return;
            }

            // Closing first keeps _document holding one file at a time before the selected file is
            // opened.
            if (_document.HasDocument) {
                _document.Close();
            }

            // Clears the selected text and hides Find Next, since matches from a previous document
            // no longer apply.
            ResetSearch();

            // A control has one parent, so the viewer is removed from its old tab before being
            // added to the selected one.
            if (_pageViewer.Parent != null) {
                _pageViewer.Parent.Controls.Remove(_pageViewer);
            }
            //Cache the index
            var tabIndex = _tcViewer.SelectedIndex;
            // Uses the selected tab index; with no tabs SelectedIndex is -1, so an empty file list
            // cannot be shown.
            _currentPdfFile = _pdfFiles[tabIndex];
            _document.Open(_currentPdfFile);

            // An empty description gets a default built from the application display name and is
            // stored back in the list, so later visits reuse it.
            if (_pdfDescs[tabIndex].Length == 0) {
                _pdfDescs[tabIndex] = RS.REP_PRINT_UI_DEFAULT_DESC(ApplicationData.GetApplicationForDisplay());
            }

            Text = RS.REP_PRINT_UI_PREVIEW(_pdfDescs[tabIndex]);
            _tcViewer.SelectedTab.Controls.Add(_pageViewer);

            _tcViewer.SelectedTab.Text = _pdfDescs[tabIndex];
            UpdatePageNumber();

            SetupPrintMenuOptions();

            _miPrintAll.Visible = _tcViewer.TabPages.Count > 1;

            if (_miPrintAll.Visible) {
                _menuItemPrint.Shortcut = Shortcut.None;
                _miPrintAll.Shortcut = Shortcut.CtrlP;
            }

            // Focus goes to the viewer so paging and zoom keys reach it straight away.
            _pageViewer.Focus();

            DeleteBookMarkSectionIfNotRequired();
        }

        /// <summary>
        /// With more than one tab Ctrl+P runs Print All, otherwise it prints the current file; both
        /// items are set each time so the shortcut is on exactly one of them.
        /// </summary>
        private void SetupPrintMenuOptions() {
            _miPrintAll.Visible = _tcViewer.TabPages.Count > 1;
            if (_miPrintAll.Visible) {
                _menuItemPrint.Shortcut = Shortcut.None;
                _miPrintAll.Shortcut = Shortcut.CtrlP;
            } else {
                _menuItemPrint.Shortcut = Shortcut.CtrlP;
                _miPrintAll.Shortcut = Shortcut.None;
            }
        }

        /// <summary>
        /// Lets the user pick a PDF file and shows it in the viewer.
        /// </summary>
        void Open() {
            // Replaces whatever is shown with the chosen file under a fixed description;
            // cancelling leaves the view unchanged.
            using (var openFileDlg = new OpenFileDialog()) {
                openFileDlg.Filter = "*.pdf|*.pdf";

                if (openFileDlg.ShowDialog(this) == DialogResult.OK) {
                    CloseCurrentPdfAndLoadNewPdf(openFileDlg.FileName, "Third Party PDF");
                }
            }
        }

        /// <summary>
        /// ResetSearch runs before the dialog, so even a cancelled search clears the previous
        /// selection and hides Find Next.
        /// </summary>
        void OpenSearch() {
            using (FrmSearch searchForm = new FrmSearch()) {
                ResetSearch();

                if (searchForm.ShowDialog(this) == DialogResult.OK) {
                    var criteria = new TallComponents.PDF.TextExtraction.TextFindCriteria(searchForm.SearchString, false, searchForm.CaseSensitive);

                    _searchMatches = _document.Find(criteria);
                    // Reset then MoveNext moves to the first match; a false result means the
                    // document has no match.
                    _searchMatches.Reset();

                    if (!_searchMatches.MoveNext()) {
                        MessageBoxOld.Warning(this, RS.PREVIEW_NO_MATCHES);
                    } else {
                        EnableFindNext();
                        SelectText();
                    }
                }
            }
        }

        void ResetSearch() {
            _pageViewer.SelectText(null);
            _btnFindNext.Visible = false;
            _miFindNext.Enabled = false;
        }

        void EnableFindNext() {
            _btnFindNext.Visible = true;
            _miFindNext.Enabled = true;
        }

        /// <summary>
        /// Wraps past the last match: when MoveNext fails it resets and moves to the first one,
        /// e.g. with 3 matches the fourth Find Next selects match 1 again.
        /// </summary>
        void FindNext() {
            if (!_searchMatches.MoveNext()) {
                _searchMatches.Reset();
                _searchMatches.MoveNext();
            }

            SelectText();
        }

        void SelectText() {
            // The page holding the match is shown first, then the match is highlighted on it.
            _pageViewer.CurrentPageIndex = _searchMatches.Current.Page.Index;
            _pageViewer.SelectText(_searchMatches.Current);
            _pageViewer.Focus();
        }

        /// <summary>
        /// Prints the document using the showprintdialog.
        /// </summary>
        void Print() {
            // Clears a page-range restriction left by PrintAll, so the single-document dialog
            // offers a range again.
            if (_settings != null) {
                _settings.DisablePageRange = false;
            }

            if (!MiscPrint.LaunchPrintDialog(CoreState, _pageViewer.Document, _pageViewer.CurrentPageIndex, ref _settings)) {
                return;
            }

            if (!(_settings.PrintSettings.PrintController is PrintControllerWithStatusDialog)) {
                _settings.PrintSettings.PrintController = new PrintControllerWithStatusDialog(_settings.PrintSettings.PrintController);
            }

            // Prints the displayed document with the range chosen in the dialog; the event reports
            // only the current file.
            _pageViewer.Document.Print(_settings.PrintSettings);

            if (SentToPrinter != null) {
                SentToPrinter(new List<string>(new[] {_currentPdfFile}));
            }
        }
        /// <summary>
        /// Zoom by an interval of 30%
        /// </summary>
        void ZoomIn() {
            ZoomTo(_pageViewer.ZoomFactor + ZOOM_INCREMENT);
        }
        /// <summary>
        /// Zoom out by an interval of 30%
        /// </summary>
        void ZoomOut() {
            ZoomTo(_pageViewer.ZoomFactor - ZOOM_INCREMENT);
        }

        /// <summary>
        /// Zoom to a specified zoom factor
        /// </summary>
        /// <param name="zoomFactor"></param>
        void ZoomTo(double zoomFactor) {
            // Clamps to the viewer's limits, e.g. a request for 65 with MaxZoom 64 sets 64.
            if (zoomFactor < _pageViewer.MinZoom) {
                _pageViewer.ZoomFactor = _pageViewer.MinZoom;
            } else if (zoomFactor > _pageViewer.MaxZoom) {
                _pageViewer.ZoomFactor = _pageViewer.MaxZoom;
            } else {
                _pageViewer.ZoomFactor = zoomFactor;
            }

            // Records the clamped value that _pageViewer_MouseDown writes back before the next
            // step.
            _zoomFactor = _pageViewer.ZoomFactor;
        }

        /// <summary>
        /// Resets the zoom to fit page.
        /// </summary>
        void ResetZoom() {
            // Also leaves a zoom cursor mode, so clicks stop changing the zoom.
            _pageViewer.ZoomToFitPage();
            _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.Normal;
        }

        /// <summary>
        /// The dialog counts pages from 1 and the viewer from 0: choosing page 5 sets index 4, and
        /// 0 maps to the first page rather than to index -1.
        /// </summary>
        void GoTo() {
            using (FrmGoTo gotoForm = new FrmGoTo()) {
                gotoForm.MaxPage = _document.Pages.Count;
                gotoForm.MinPage = 1;
                gotoForm.SetPage(_pageViewer.CurrentPageIndex + 1);

                if (gotoForm.ShowDialog(this) == DialogResult.OK) {
                    if (gotoForm.SelectedPage == 0) {
                        _pageViewer.CurrentPageIndex = 0;
                    } else {
                        _pageViewer.CurrentPageIndex = gotoForm.SelectedPage - 1;
                    }
                }
            }
        }

        void UpdatePageNumber() {
            // Shown 1-based, e.g. index 0 of a 12-page document reads as page 1 of 12.
            _toolStripStatusLabel1.Text = RS.PAGE_STATUS(_pageViewer.CurrentPageIndex + 1, _document.Pages.Count);
        }

        /// <summary>
        /// Returns the extension based on the index of the file type.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        static string GetSelectedExtension(int index) {
            // Switch the index to find out which filetype was selected.  
            switch (index) {
                case 1: return "pdf";

                default: return "pdf";
            }
        }


        #endregion
        #endregion

        #region Event Handlers
        #region Event Handlers
        /// <summary>
        /// The toolbar Print button prints every loaded file after the dialog and raises
        /// SentToPrinter; the hand button is hidden in the designer.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
            if (e.Button == _printButton) {
                 PrintAll(true,true);
            } else if (e.Button == _zoomOutButton) {
                ZoomOut();
            } else if (e.Button == _zoomInButton) {
                ZoomIn();
            } else if (e.Button == _hand) {
                _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.Normal;
            } else if (e.Button == _firstPageButton) {
                _pageViewer.CurrentPageIndex = 0;
            } else if (e.Button == _previousPageButton) {
                _pageViewer.GoToPreviousPage();
            } else if (e.Button == _nextPageButton) {
                _pageViewer.GoToNextPage();
            } else if (e.Button == _lastPageButton) {
                // The last page index is the page count minus one, e.g. 12 pages give index 11.
                _pageViewer.CurrentPageIndex = _pageViewer.Document.Pages.Count - 1;
            } else if (e.Button == _p2Button) {
                _pageViewer.PageLayout = TallComponents.Interaction.WinForms.PageLayout.TwoPages;
            } else if (e.Button == _p1Button) {
                _pageViewer.PageLayout = TallComponents.Interaction.WinForms.PageLayout.SinglePage;
            } else if (e.Button == _btnFind) {
                OpenSearch();
            } else if (e.Button == _btnFindNext) {
                FindNext();
            } else if (e.Button == _btnReset) {
                ResetZoom();
            }
        }
        private void _tcViewer_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Only change the selected file when the tab is changed.
            if (_loading) {
                return;
            }

            ShowPDF();
        }
        /// <summary>
        /// Records the zoom, switches to the zoom-out cursor mode, and writes the zoom back, so
        /// choosing the mode leaves the zoom as it was; _pageViewer_MouseDown then steps from that
        /// value on each click.
        /// </summary>
        private void _menuItemZoomOut_Click(object sender, System.EventArgs e) {
            _zoomFactor = _pageViewer.ZoomFactor;

            _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.ZoomOut;
            _pageViewer.ZoomFactor = _zoomFactor;
        }

        private void menuItem1_Click(object sender, System.EventArgs e) {
            // Change the mouse cursor mode to normal.
            _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.Normal;
        }

        /// <summary>
        /// Same as the zoom-out item, but for the zoom-in cursor mode.
        /// </summary>
        private void _menuItemZoomIn_Click(object sender, System.EventArgs e) {
            _zoomFactor = _pageViewer.ZoomFactor;

            _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.ZoomIn;
            _pageViewer.ZoomFactor = _zoomFactor;
        }

        private void _menuItemFirtsPage_Click(object sender, System.EventArgs e) {
            _pageViewer.CurrentPageIndex = 0;
        }

        private void _menuItemPreviousPage_Click(object sender, System.EventArgs e) {
            _pageViewer.GoToPreviousPage();
        }

        private void _menuItemNextPage_Click(object sender, System.EventArgs e) {
            _pageViewer.GoToNextPage();
        }

        private void _menuItemLastPage_Click(object sender, System.EventArgs e) {
            _pageViewer.CurrentPageIndex = _pageViewer.Document.Pages.Count - 1;
        }

        /// <summary>
        /// Hiding the toolbar moves both tab controls up by its height and grows them by the same
        /// amount, e.g. with a 28-pixel toolbar _tcViewer at top 34 moves to 6; showing it reverses
        /// this, which works while the toolbar height stays the same.
        /// </summary>
        private void _menuItemToolbar_Click(object sender, System.EventArgs e) {
            if (_menuItemToolbar.Checked) {
                _toolBar1.Visible = false;
                _menuItemToolbar.Checked = false;

                _tcViewer.Top -= _toolBar1.Height;
                _tcViewer.Height += _toolBar1.Height;

                _tcNavigation.Top -= _toolBar1.Height;
                _tcNavigation.Height += _toolBar1.Height;
            } else {
                _toolBar1.Visible = true;
                _menuItemToolbar.Checked = true;

                _tcViewer.Top += _toolBar1.Height;
                _tcViewer.Height -= _toolBar1.Height;

                _tcNavigation.Top += _toolBar1.Height;
                _tcNavigation.Height -= _toolBar1.Height;
            }
        }

        /// <summary>
        /// Hiding the navigation panel shifts the viewer tabs left by its width and widens them,
        /// e.g. 164 pixels in the designer layout; showing the panel undoes the shift.
        /// </summary>
        private void _menuItemOutline_Click(object sender, System.EventArgs e) {
            if (_menuItemOutline.Checked) {
                _tcNavigation.Visible = false;
                _tcViewer.Left -= _tcNavigation.Width;
                _tcViewer.Width += _tcNavigation.Width;


                _menuItemOutline.Checked = false;
            } else {
                _tcNavigation.Visible = true;
                _tcViewer.Left += _tcNavigation.Width;
                _tcViewer.Width -= _tcNavigation.Width;

                _menuItemOutline.Checked = true;
            }
        }

        /// <summary>
        /// PreviewKeyDown runs before the viewer handles the key, so the flag is set while the page
        /// is still 0; if the key then changes the page, _pageViewer_CurrentPageChanged moves back
        /// to page 0.
        /// </summary>
        private void _pageViewer_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            if (e.KeyCode == Keys.Up && _pageViewer.CurrentPageIndex == 0) {
                _keyUpOnPageZero = true;
            }
        }

        /// <summary>
        /// Escape only leaves a zoom cursor mode; plus and minus zoom from both the numeric keypad
        /// and the main keyboard.
        /// </summary>
        private void _pageViewer_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                if (_pageViewer.CursorMode == TallComponents.Interaction.WinForms.CursorMode.ZoomIn ||
                    _pageViewer.CursorMode == TallComponents.Interaction.WinForms.CursorMode.ZoomOut) {
                    _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.Normal;
                    e.Handled = true;
                    return;
                }
            } 

            if (e.KeyCode == Keys.Add || e.KeyCode == Keys.Oemplus) {
                ZoomIn();
                e.Handled = true;
            } else if (e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemMinus) {
                ZoomOut();
                e.Handled = true;
            }
        }

        private void menuItem2_Click(object sender, System.EventArgs e) {
            GoTo();
        }

        /// <summary>
        /// In a zoom cursor mode each click first restores the zoom this form last set, then steps
        /// it once by ZOOM_INCREMENT through ZoomIn or ZoomOut.
        /// </summary>
        private void _pageViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            switch (_pageViewer.CursorMode) {
                case TallComponents.Interaction.WinForms.CursorMode.ZoomOut:
                    _pageViewer.ZoomFactor = _zoomFactor;
                    ZoomOut();
                    break;
                case TallComponents.Interaction.WinForms.CursorMode.ZoomIn:
                    _pageViewer.ZoomFactor = _zoomFactor;
                    ZoomIn();
                    break;
            }
        }

        /// <summary>
        /// The flag is cleared on every page change, so it affects only the change straight after
        /// the Up key.
        /// </summary>
        private void _pageViewer_CurrentPageChanged(object sender, System.EventArgs e) {
            if (_keyUpOnPageZero && _pageViewer.CurrentPageIndex != 0) {
                _pageViewer.CurrentPageIndex = 0;
            }

            _keyUpOnPageZero = false;
            UpdatePageNumber();
        }

        private void toolStripStatusLabel1_Click_1(object sender, System.EventArgs e) {
            GoTo();
        }

        private void _miFind_Click(object sender, System.EventArgs e) {
            OpenSearch();
        }

        private void _miFindNext_Click(object sender, System.EventArgs e) {
            FindNext();
        }

        /// <summary>
        /// Escape first leaves a zoom cursor mode; only an Escape in normal mode closes the form.
        /// </summary>
        private void FrmPreview_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == Keys.Escape) {
                e.Handled = true;
                if (_pageViewer.CursorMode == TallComponents.Interaction.WinForms.CursorMode.ZoomIn ||
                    _pageViewer.CursorMode == TallComponents.Interaction.WinForms.CursorMode.ZoomOut) {
                    _pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.Normal;
                } else {
                    Close();
                }
            } else if (e.KeyCode == Keys.PageUp &&
                _pageViewer.CurrentPageIndex == 0) {
                _pageViewer.CurrentPageIndex = 1;
            }
        }

        /// <summary>
        /// Fits the page unless a saved zoom was restored or Init was asked not to fit.
        /// </summary>
        private void FrmPreview_Load(object sender, System.EventArgs e) {
            if (_defaultZoom) {
                _pageViewer.ZoomToFitPage();
            }

            _pageViewer.Focus();
        }

        private void menuItem3_Click(object sender, System.EventArgs e) {
            ResetZoom();
        }

        /// <summary>
        /// Only Control alone zooms, because ModifierKeys must equal Keys.Control exactly; a
        /// positive delta zooms in and any other zooms out.
        /// </summary>
        void _pageViewer_MouseWheel(object sender, MouseEventArgs e) {
            if (ModifierKeys == Keys.Control) {
                if (e.Delta > 0) {
                    ZoomIn();
                } else {
                    ZoomOut();
                }
            }
        }

        private void _menuItemExit_Click(object sender, System.EventArgs e) {
            Close();
        }

        private void _menuItemPrint_Click(object sender, System.EventArgs e) {
            Print();
        }

        private void _miPrintAll_Click(object sender, System.EventArgs e) {
            PrintAll(true, false);
        }

        /// <summary>
        /// Saves zoom, layout and window info on every close, including closing by Escape.
        /// </summary>
        private void FrmPreview_FormClosing(object sender, FormClosingEventArgs e) {
            SaveWindowInfo();
        }

        private void _menuItemSaveAs_Click(object sender, System.EventArgs e) {
            _extList.Clear();
            _extList.Add("*.pdf|PDF File");

            // Use the SaveDialog to encapsulate the extension list so that the user can chose what extension to save the file with.
            using (SaveFileDialog dlog = new SaveFileDialog()) {
                int i = 0;
                string filterString = "";

                // Joins the entries with "|" separators; with the single entry added above the
                // filter is the entry itself.
                foreach (string ext in _extList) {
                    if (i > 0) {
                        filterString += "|";
                    }

                    filterString += ext;
                    i++;
                }

                dlog.Filter = filterString;
                dlog.OverwritePrompt = true;

                // We only want to copy the file if the user has clicked the OK button.
                if (dlog.ShowDialog(this) == DialogResult.OK) {
                    try {
                        //Get the extension from the selected filter index.
                        string extension = "." + GetSelectedExtension(dlog.FilterIndex);
                        string fileName = dlog.FileName;

                        // Contains is used rather than EndsWith, so a name with ".pdf" anywhere in
                        // it is not extended, e.g. "a.pdf.bak" stays as it is.
                        if (!fileName.Contains(extension)) {
                            fileName += extension;
                        }

                        // Copy the original file to the new location.
                        File.Copy(_currentPdfFile, fileName, true);
                        // Resets the copy's attributes, so attributes copied from the source, such
                        // as read-only, are cleared.
                        File.SetAttributes(fileName, FileAttributes.Normal);
                    } catch {
                        MessageBoxOld.Warning(this, "Unable to save file to the specified location.");
                    }
                }
            }
        }

        /// <summary>
        /// Passes the form and ProjAbForSignature to the attached handlers; nothing happens when
        /// none are attached.
        /// </summary>
        private void _menuItemSignature_Click(object sender, EventArgs e) {
            if (SignatureClick != null) {
                SignatureClick(this, ProjAbForSignature);
            }
        }
        #endregion
        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // The container holds the components created with it in InitializeComponent, among
            // them _document, the image list and the main menu.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds the thumbnail and bookmark viewers to both _document and _pageViewer so they
        /// follow the page shown; _pageViewer starts inside _tabPage1, which is removed when
        /// LoadPDFFiles clears the tabs.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            TallComponents.PDF.Spacing spacing1 = new TallComponents.PDF.Spacing();
            TallComponents.PDF.Spacing spacing2 = new TallComponents.PDF.Spacing();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmPreview));
            this._document = new TallComponents.PDF.Document(this.components);
            this._tcNavigation = new System.Windows.Forms.TabControl();
            this._tbThumbs = new System.Windows.Forms.TabPage();
            this._thumbnailsViewer1 = new TallComponents.Interaction.WinForms.Controls.ThumbnailsViewer();
            this._pageViewer = new TallComponents.Interaction.WinForms.Controls.StandardPagesViewer();
            this._tbBookmarks = new System.Windows.Forms.TabPage();
            this._bookmarksViewer1 = new TallComponents.Interaction.WinForms.Controls.BookmarksViewer();
            this._tcViewer = new System.Windows.Forms.TabControl();
            this._tabPage1 = new System.Windows.Forms.TabPage();
            this._imageList1 = new System.Windows.Forms.ImageList(this.components);
            this._mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this._menuItemFile = new System.Windows.Forms.MenuItem();
            this._menuItemSaveAs = new System.Windows.Forms.MenuItem();
            this._menuItem12 = new System.Windows.Forms.MenuItem();
            this._menuItemPrint = new System.Windows.Forms.MenuItem();
            this._miPrintAll = new System.Windows.Forms.MenuItem();
            this._menuItemExit = new System.Windows.Forms.MenuItem();
            this._menuItemView = new System.Windows.Forms.MenuItem();
            this._menuItemToolbar = new System.Windows.Forms.MenuItem();
            this._menuItemOutline = new System.Windows.Forms.MenuItem();
            this._menuItem1 = new System.Windows.Forms.MenuItem();
            this._menuItemZoomOut = new System.Windows.Forms.MenuItem();
            this._menuItemZoomIn = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this._menuItem4 = new System.Windows.Forms.MenuItem();
            this._menuItemFirtsPage = new System.Windows.Forms.MenuItem();
            this._menuItemPreviousPage = new System.Windows.Forms.MenuItem();
            this._menuItemNextPage = new System.Windows.Forms.MenuItem();
            this._menuItemLastPage = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this._miFind = new System.Windows.Forms.MenuItem();
            this._miFindNext = new System.Windows.Forms.MenuItem();
            this._menuItemTools = new System.Windows.Forms.MenuItem();
            this._menuItemSignature = new System.Windows.Forms.MenuItem();
            this._toolBar1 = new System.Windows.Forms.ToolBar();
            this._printButton = new System.Windows.Forms.ToolBarButton();
            this._separator1 = new System.Windows.Forms.ToolBarButton();
            this._zoomOutButton = new System.Windows.Forms.ToolBarButton();
            this._zoomInButton = new System.Windows.Forms.ToolBarButton();
            this._btnReset = new System.Windows.Forms.ToolBarButton();
            this._hand = new System.Windows.Forms.ToolBarButton();
            this._separator2 = new System.Windows.Forms.ToolBarButton();
            this._firstPageButton = new System.Windows.Forms.ToolBarButton();
            this._previousPageButton = new System.Windows.Forms.ToolBarButton();
            this._nextPageButton = new System.Windows.Forms.ToolBarButton();
            this._lastPageButton = new System.Windows.Forms.ToolBarButton();
            this._seperator3 = new System.Windows.Forms.ToolBarButton();
            this._p1Button = new System.Windows.Forms.ToolBarButton();
            this._p2Button = new System.Windows.Forms.ToolBarButton();
            this._sperator4 = new System.Windows.Forms.ToolBarButton();
            this._btnFind = new System.Windows.Forms.ToolBarButton();
            this._btnFindNext = new System.Windows.Forms.ToolBarButton();
            this._statusStrip1 = new System.Windows.Forms.StatusStrip();
            this._toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._tcNavigation.SuspendLayout();
            this._tbThumbs.SuspendLayout();
            this._tbBookmarks.SuspendLayout();
            this._tcViewer.SuspendLayout();
            this._tabPage1.SuspendLayout();
            this._statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _document
            // 
            this._document.Security = null;
            // 
            // _tcNavigation
            // 
            this._tcNavigation.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this._tcNavigation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this._tcNavigation.Controls.Add(this._tbThumbs);
            this._tcNavigation.Controls.Add(this._tbBookmarks);
            this._tcNavigation.Location = new System.Drawing.Point(0, 54);
            this._tcNavigation.Name = "_tcNavigation";
            this._tcNavigation.SelectedIndex = 0;
            this._tcNavigation.Size = new System.Drawing.Size(164, 525);
            this._tcNavigation.TabIndex = 5;
            // 
            // _tbThumbs
            // 
            this._tbThumbs.Controls.Add(this._thumbnailsViewer1);
            this._tbThumbs.Location = new System.Drawing.Point(4, 4);
            this._tbThumbs.Name = "_tbThumbs";
            this._tbThumbs.Padding = new System.Windows.Forms.Padding(3);
            this._tbThumbs.Size = new System.Drawing.Size(156, 499);
            this._tbThumbs.TabIndex = 1;
            this._tbThumbs.Text = "Thumbnails";
            this._tbThumbs.UseVisualStyleBackColor = true;
            // 
            // _thumbnailsViewer1
            // 
            this._thumbnailsViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._thumbnailsViewer1.Document = this._document;
            this._thumbnailsViewer1.DrawPageNumbers = false;
            this._thumbnailsViewer1.DrawPagesViewerRectangles = true;
            this._thumbnailsViewer1.HideHorizontalScrollbar = false;
            this._thumbnailsViewer1.HideVerticalScrollbar = false;
            this._thumbnailsViewer1.HorizontalAlignment = TallComponents.PDF.HorizontalAlignment.Left;
            this._thumbnailsViewer1.HoverCursor = null;
            this._thumbnailsViewer1.Location = new System.Drawing.Point(3, 3);
            this._thumbnailsViewer1.MaxZoom = 0.8;
            this._thumbnailsViewer1.MinZoom = 0.02;
            this._thumbnailsViewer1.Name = "_thumbnailsViewer1";
            this._thumbnailsViewer1.PagesViewer = this._pageViewer;
            this._thumbnailsViewer1.Size = new System.Drawing.Size(150, 493);
            this._thumbnailsViewer1.TabIndex = 0;
            this._thumbnailsViewer1.Text = "thumbnailsViewer1";
            this._thumbnailsViewer1.VerticalAlignment = TallComponents.PDF.VerticalAlignment.Top;
            this._thumbnailsViewer1.VisibleLeft = 0D;
            this._thumbnailsViewer1.VisibleTop = 0D;
            this._thumbnailsViewer1.ZoomFactor = 0.125D;
            // 
            // _pageViewer
            // 
            this._pageViewer.CurrentPageIndex = -1;
            this._pageViewer.CursorMode = TallComponents.Interaction.WinForms.CursorMode.Normal;
            this._pageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pageViewer.Document = this._document;
            spacing1.Bottom = 4D;
            spacing1.Left = 4D;
            spacing1.Right = 4D;
            spacing1.Top = 4D;
            this._pageViewer.DocumentMargin = spacing1;
            this._pageViewer.EnableAnnotations = true;
            this._pageViewer.HideHorizontalScrollbar = false;
            this._pageViewer.HideVerticalScrollbar = false;
            this._pageViewer.HighlightAnnotations = false;
            this._pageViewer.HighlightFields = false;
            this._pageViewer.HorizontalAlignment = TallComponents.PDF.HorizontalAlignment.Left;
            this._pageViewer.HoverCursor = null;
            this._pageViewer.Location = new System.Drawing.Point(3, 3);
            this._pageViewer.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this._pageViewer.MaxZoom = 64D;
            this._pageViewer.MinZoom = 0.125D;
            this._pageViewer.Name = "_pageViewer";
            this._pageViewer.PageLayout = TallComponents.Interaction.WinForms.PageLayout.SinglePage;
            spacing2.Bottom = 10D;
            spacing2.Left = 10D;
            spacing2.Right = 10D;
            spacing2.Top = 10D;
            this._pageViewer.PageSpacing = spacing2;
            this._pageViewer.ShowOverflowMarker = false;
            this._pageViewer.Size = new System.Drawing.Size(748, 512);
            this._pageViewer.TabIndex = 0;
            this._pageViewer.Text = "6";
            this._pageViewer.TextSelectMode = TallComponents.Interaction.WinForms.TextSelectMode.Normal;
            this._pageViewer.VerticalAlignment = TallComponents.PDF.VerticalAlignment.Top;
            this._pageViewer.VisibleLeft = 0D;
            this._pageViewer.VisibleTop = 0D;
            this._pageViewer.ZoomFactor = 1D;
            this._pageViewer.ZoomMode = TallComponents.Interaction.WinForms.ZoomMode.FreeZoom;
            this._pageViewer.CurrentPageChanged += new System.EventHandler(this._pageViewer_CurrentPageChanged);
            this._pageViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this._pageViewer_KeyDown);
            this._pageViewer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._pageViewer_MouseDown);
            this._pageViewer.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._pageViewer_PreviewKeyDown);
            // 
            // _tbBookmarks
            // 
            this._tbBookmarks.Controls.Add(this._bookmarksViewer1);
            this._tbBookmarks.Location = new System.Drawing.Point(4, 4);
            this._tbBookmarks.Name = "_tbBookmarks";
            this._tbBookmarks.Padding = new System.Windows.Forms.Padding(3);
            this._tbBookmarks.Size = new System.Drawing.Size(156, 499);
            this._tbBookmarks.TabIndex = 0;
            this._tbBookmarks.Text = "Bookmarks";
            this._tbBookmarks.UseVisualStyleBackColor = true;
            // 
            // _bookmarksViewer1
            // 
            this._bookmarksViewer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._bookmarksViewer1.Document = this._document;
            this._bookmarksViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._bookmarksViewer1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._bookmarksViewer1.Location = new System.Drawing.Point(3, 3);
            this._bookmarksViewer1.Name = "_bookmarksViewer1";
            this._bookmarksViewer1.PagesViewer = this._pageViewer;
            this._bookmarksViewer1.Size = new System.Drawing.Size(150, 493);
            this._bookmarksViewer1.TabIndex = 0;
            // 
            // _tcViewer
            // 
            this._tcViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._tcViewer.Controls.Add(this._tabPage1);
            this._tcViewer.Location = new System.Drawing.Point(166, 34);
            this._tcViewer.Name = "_tcViewer";
            this._tcViewer.SelectedIndex = 0;
            this._tcViewer.Size = new System.Drawing.Size(762, 544);
            this._tcViewer.TabIndex = 6;
            this._tcViewer.SelectedIndexChanged += new System.EventHandler(this._tcViewer_SelectedIndexChanged);
            // 
            // _tabPage1
            // 
            this._tabPage1.Controls.Add(this._pageViewer);
            this._tabPage1.Location = new System.Drawing.Point(4, 22);
            this._tabPage1.Name = "_tabPage1";
            this._tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this._tabPage1.Size = new System.Drawing.Size(754, 518);
            this._tabPage1.TabIndex = 0;
            this._tabPage1.Text = "tabPage1";
            this._tabPage1.UseVisualStyleBackColor = true;
            // 
            // _imageList1
            // 
            this._imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageList1.ImageStream")));
            this._imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this._imageList1.Images.SetKeyName(0, "");
            this._imageList1.Images.SetKeyName(1, "");
            this._imageList1.Images.SetKeyName(2, "");
            this._imageList1.Images.SetKeyName(3, "");
            this._imageList1.Images.SetKeyName(4, "1page_mode.png");
            this._imageList1.Images.SetKeyName(5, "2page_mode.png");
            this._imageList1.Images.SetKeyName(6, "back_page.png");
            this._imageList1.Images.SetKeyName(7, "first_page.png");
            this._imageList1.Images.SetKeyName(8, "forward_page.png");
            this._imageList1.Images.SetKeyName(9, "last_page.png");
            this._imageList1.Images.SetKeyName(10, "search.png");
            this._imageList1.Images.SetKeyName(11, "search_again.png");
            this._imageList1.Images.SetKeyName(12, "zoom_reset2.png");
            // 
            // _mainMenu1
            // 
            this._mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuItemFile,
            this._menuItemView,
            this._menuItemTools});
            // 
            // _menuItemFile
            // 
            this._menuItemFile.Index = 0;
            this._menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuItemSaveAs,
            this._menuItem12,
            this._menuItemPrint,
            this._miPrintAll,
            this._menuItemExit});
            this._menuItemFile.Text = "File";
            // 
            // _menuItemSaveAs
            // 
            this._menuItemSaveAs.Index = 0;
            this._menuItemSaveAs.Text = "&Save As...";
            this._menuItemSaveAs.Click += new System.EventHandler(this._menuItemSaveAs_Click);
            // 
            // _menuItem12
            // 
            this._menuItem12.Index = 1;
            this._menuItem12.Text = "-";
            // 
            // _menuItemPrint
            // 
            this._menuItemPrint.Index = 2;
            this._menuItemPrint.Text = "Print...";
            this._menuItemPrint.Click += new System.EventHandler(this._menuItemPrint_Click);
            // 
            // _miPrintAll
            // 
            this._miPrintAll.Index = 3;
            this._miPrintAll.Text = "Print All...";
            this._miPrintAll.Visible = false;
            this._miPrintAll.Click += new System.EventHandler(this._miPrintAll_Click);
            // 
            // _menuItemExit
            // 
            this._menuItemExit.Index = 4;
            this._menuItemExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
            this._menuItemExit.Text = "Exit";
            this._menuItemExit.Click += new System.EventHandler(this._menuItemExit_Click);
            // 
            // _menuItemView
            // 
            this._menuItemView.Index = 1;
            this._menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuItemToolbar,
            this._menuItemOutline,
            this._menuItem1,
            this._menuItemZoomOut,
            this._menuItemZoomIn,
            this.menuItem1,
            this.menuItem3,
            this._menuItem4,
            this._menuItemFirtsPage,
            this._menuItemPreviousPage,
            this._menuItemNextPage,
            this._menuItemLastPage,
            this.menuItem2,
            this.menuItem4,
            this._miFind,
            this._miFindNext});
            this._menuItemView.Text = "View";
            // 
            // _menuItemToolbar
            // 
            this._menuItemToolbar.Checked = true;
            this._menuItemToolbar.Index = 0;
            this._menuItemToolbar.Text = "Toolbar";
            this._menuItemToolbar.Click += new System.EventHandler(this._menuItemToolbar_Click);
            // 
            // _menuItemOutline
            // 
            this._menuItemOutline.Checked = true;
            this._menuItemOutline.Index = 1;
            this._menuItemOutline.Text = "Report Outline";
            this._menuItemOutline.Click += new System.EventHandler(this._menuItemOutline_Click);
            // 
            // _menuItem1
            // 
            this._menuItem1.Index = 2;
            this._menuItem1.Text = "-";
            // 
            // _menuItemZoomOut
            // 
            this._menuItemZoomOut.Index = 3;
            this._menuItemZoomOut.Text = "Zoom Out";
            this._menuItemZoomOut.Click += new System.EventHandler(this._menuItemZoomOut_Click);
            // 
            // _menuItemZoomIn
            // 
            this._menuItemZoomIn.Index = 4;
            this._menuItemZoomIn.Text = "Zoom In";
            this._menuItemZoomIn.Click += new System.EventHandler(this._menuItemZoomIn_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 5;
            this.menuItem1.Text = "Hand Tool";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 6;
            this.menuItem3.Text = "Reset Zoom";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // _menuItem4
            // 
            this._menuItem4.Index = 7;
            this._menuItem4.Text = "-";
            // 
            // _menuItemFirtsPage
            // 
            this._menuItemFirtsPage.Index = 8;
            this._menuItemFirtsPage.Text = "First Page";
            this._menuItemFirtsPage.Click += new System.EventHandler(this._menuItemFirtsPage_Click);
            // 
            // _menuItemPreviousPage
            // 
            this._menuItemPreviousPage.Index = 9;
            this._menuItemPreviousPage.Text = "Previous Page";
            this._menuItemPreviousPage.Click += new System.EventHandler(this._menuItemPreviousPage_Click);
            // 
            // _menuItemNextPage
            // 
            this._menuItemNextPage.Index = 10;
            this._menuItemNextPage.Text = "Next Page";
            this._menuItemNextPage.Click += new System.EventHandler(this._menuItemNextPage_Click);
            // 
            // _menuItemLastPage
            // 
            this._menuItemLastPage.Index = 11;
            this._menuItemLastPage.Text = "Last Page";
            this._menuItemLastPage.Click += new System.EventHandler(this._menuItemLastPage_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 12;
            this.menuItem2.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            this.menuItem2.Text = "Jump to page...";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 13;
            this.menuItem4.Text = "-";
            // 
            // _miFind
            // 
            this._miFind.Index = 14;
            this._miFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this._miFind.Text = "Find...";
            this._miFind.Click += new System.EventHandler(this._miFind_Click);
            // 
            // _miFindNext
            // 
            this._miFindNext.Index = 15;
            this._miFindNext.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this._miFindNext.Text = "Find Next";
            this._miFindNext.Click += new System.EventHandler(this._miFindNext_Click);
            // 
            // _menuItemTools
            // 
            this._menuItemTools.Index = 2;
            this._menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._menuItemSignature});
            this._menuItemTools.Text = "Tools";
            // 
            // _menuItemSignature
            // 
            this._menuItemSignature.Index = 0;
            this._menuItemSignature.Text = "Signature";
            this._menuItemSignature.Click += new System.EventHandler(this._menuItemSignature_Click);
            // 
            // _toolBar1
            // 
            this._toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._printButton,
            this._separator1,
            this._zoomOutButton,
            this._zoomInButton,
            this._btnReset,
            this._hand,
            this._separator2,
            this._firstPageButton,
            this._previousPageButton,
            this._nextPageButton,
            this._lastPageButton,
            this._seperator3,
            this._p1Button,
            this._p2Button,
            this._sperator4,
            this._btnFind,
            this._btnFindNext});
            this._toolBar1.DropDownArrows = true;
            this._toolBar1.ImageList = this._imageList1;
            this._toolBar1.Location = new System.Drawing.Point(0, 0);
            this._toolBar1.Name = "_toolBar1";
            this._toolBar1.ShowToolTips = true;
            this._toolBar1.Size = new System.Drawing.Size(929, 28);
            this._toolBar1.TabIndex = 7;
            this._toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // _printButton
            // 
            this._printButton.ImageIndex = 0;
            this._printButton.Name = "_printButton";
            this._printButton.ToolTipText = "Print";
            // 
            // _separator1
            // 
            this._separator1.ImageIndex = 10;
            this._separator1.Name = "_separator1";
            this._separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _zoomOutButton
            // 
            this._zoomOutButton.ImageIndex = 1;
            this._zoomOutButton.Name = "_zoomOutButton";
            this._zoomOutButton.ToolTipText = "Zoom Out";
            // 
            // _zoomInButton
            // 
            this._zoomInButton.ImageIndex = 2;
            this._zoomInButton.Name = "_zoomInButton";
            this._zoomInButton.ToolTipText = "Zoom In";
            // 
            // _btnReset
            // 
            this._btnReset.ImageIndex = 12;
            this._btnReset.Name = "_btnReset";
            this._btnReset.ToolTipText = "Reset zoom";
            // 
            // _hand
            // 
            this._hand.Name = "_hand";
            this._hand.ToolTipText = "Hand tool";
            this._hand.Visible = false;
            // 
            // _separator2
            // 
            this._separator2.Name = "_separator2";
            this._separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _firstPageButton
            // 
            this._firstPageButton.ImageIndex = 7;
            this._firstPageButton.Name = "_firstPageButton";
            this._firstPageButton.ToolTipText = "First Page";
            // 
            // _previousPageButton
            // 
            this._previousPageButton.ImageIndex = 6;
            this._previousPageButton.Name = "_previousPageButton";
            this._previousPageButton.ToolTipText = "Previous Page";
            // 
            // _nextPageButton
            // 
            this._nextPageButton.ImageIndex = 8;
            this._nextPageButton.Name = "_nextPageButton";
            this._nextPageButton.ToolTipText = "Next Page";
            // 
            // _lastPageButton
            // 
            this._lastPageButton.ImageIndex = 9;
            this._lastPageButton.Name = "_lastPageButton";
            this._lastPageButton.ToolTipText = "Last Page";
            // 
            // _seperator3
            // 
            this._seperator3.Name = "_seperator3";
            this._seperator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _p1Button
            // 
            this._p1Button.ImageIndex = 4;
            this._p1Button.Name = "_p1Button";
            this._p1Button.ToolTipText = "View single pages";
            // 
            // _p2Button
            // 
            this._p2Button.ImageIndex = 5;
            this._p2Button.Name = "_p2Button";
            this._p2Button.ToolTipText = "View pages side-by-side";
            // 
            // _sperator4
            // 
            this._sperator4.Name = "_sperator4";
            this._sperator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // _btnFind
            // 
            this._btnFind.ImageIndex = 10;
            this._btnFind.Name = "_btnFind";
            this._btnFind.ToolTipText = "Find";
            // 
            // _btnFindNext
            // 
            this._btnFindNext.ImageIndex = 11;
            this._btnFindNext.Name = "_btnFindNext";
            this._btnFindNext.ToolTipText = "Find Next";
            this._btnFindNext.Visible = false;
            // 
            // _statusStrip1
            // 
            this._statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._toolStripStatusLabel1});
            this._statusStrip1.Location = new System.Drawing.Point(0, 580);
            this._statusStrip1.Name = "_statusStrip1";
            this._statusStrip1.Size = new System.Drawing.Size(929, 22);
            this._statusStrip1.TabIndex = 8;
            this._statusStrip1.Text = "statusStrip1";
            // 
            // _toolStripStatusLabel1
            // 
            this._toolStripStatusLabel1.Name = "_toolStripStatusLabel1";
            this._toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
            this._toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this._toolStripStatusLabel1.Click += new System.EventHandler(this.toolStripStatusLabel1_Click_1);
            // 
            // FrmPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(929, 602);
            this.Controls.Add(this._statusStrip1);
            this.Controls.Add(this._toolBar1);
            this.Controls.Add(this._tcViewer);
            this.Controls.Add(this._tcNavigation);
            this.Menu = this._mainMenu1;
            this.MinimizeBox = false;
            this.Name = "FrmPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPreview_FormClosing);
            this.Load += new System.EventHandler(this.FrmPreview_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPreview_KeyDown);
            this._tcNavigation.ResumeLayout(false);
            this._tbThumbs.ResumeLayout(false);
            this._tbBookmarks.ResumeLayout(false);
            this._tcViewer.ResumeLayout(false);
            this._tabPage1.ResumeLayout(false);
            this._statusStrip1.ResumeLayout(false);
            this._statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
