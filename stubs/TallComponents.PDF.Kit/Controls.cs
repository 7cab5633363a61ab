// A stand-in for TallComponents' WinForms viewer and print controls (TallComponents.Interaction.WinForms),
// written for Core.UI.Reporting (217): FrmPreview's page, thumbnail and bookmark viewers and PrintDialog's
// printer list, paper-size list and preview box. Each is a plain WinForms control holding the members the
// forms set and read: the page viewer keeps the current page and zoom within the document's pages and the
// zoom limits; the printer list shows the installed printers. They draw no PDF pages.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using TallComponents.PDF;
using TallComponents.PDF.Printing;
using TallComponents.PDF.TextExtraction;

namespace TallComponents.Interaction.WinForms
{
    public enum CursorMode { Normal, ZoomIn, ZoomOut, Pan }

    public enum PageLayout { SinglePage, TwoPages, OneColumn, TwoColumns }

    public enum TextSelectMode { Normal, Rectangle }

    public enum ZoomMode { FreeZoom, FitWidth, FitPage }
}

namespace TallComponents.Interaction.WinForms.Events
{
    public class UnhandledExceptionEventArgs : EventArgs
    {
        public UnhandledExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}

namespace TallComponents.Interaction.WinForms.Controls
{
    public class PagesViewer : Control
    {
        int _currentPageIndex = -1;
        double _zoomFactor = 1;

        public Document Document { get; set; }
        public Spacing DocumentMargin { get; set; }
        public Spacing PageSpacing { get; set; }
        public bool HideHorizontalScrollbar { get; set; }
        public bool HideVerticalScrollbar { get; set; }
        public PDF.HorizontalAlignment HorizontalAlignment { get; set; }
        public PDF.VerticalAlignment VerticalAlignment { get; set; }
        public Cursor HoverCursor { get; set; }
        public double MinZoom { get; set; }
        public double MaxZoom { get; set; }
        public double VisibleLeft { get; set; }
        public double VisibleTop { get; set; }

        public double ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; Invalidate(); }
        }

        public event EventHandler CurrentPageChanged;

        /// <summary>-1 when no document is shown; kept within the document's pages.</summary>
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
            set
            {
                int count = Document == null ? 0 : Document.Pages.Count;
                int index = count == 0 ? -1 : Math.Max(0, Math.Min(value, count - 1));
                if (index == _currentPageIndex)
                    return;
                _currentPageIndex = index;
                EventHandler handler = CurrentPageChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }
    }

    public class StandardPagesViewer : PagesViewer
    {
        public CursorMode CursorMode { get; set; }
        public PageLayout PageLayout { get; set; }
        public TextSelectMode TextSelectMode { get; set; }
        public ZoomMode ZoomMode { get; set; }
        public bool EnableAnnotations { get; set; }
        public bool HighlightAnnotations { get; set; }
        public bool HighlightFields { get; set; }
        public bool ShowOverflowMarker { get; set; }
        public TextMatch SelectedText { get; private set; }

        public void GoToNextPage()
        {
            CurrentPageIndex = CurrentPageIndex + (PageLayout == PageLayout.TwoPages ? 2 : 1);
        }

        public void GoToPreviousPage()
        {
            CurrentPageIndex = Math.Max(0, CurrentPageIndex - (PageLayout == PageLayout.TwoPages ? 2 : 1));
        }

        /// <summary>The zoom at which the current page fits the control.</summary>
        public void ZoomToFitPage()
        {
            if (Document == null || CurrentPageIndex < 0)
                return;
            Page page = Document.Pages[CurrentPageIndex];
            double zoom = Math.Min(Width / Math.Max(1, page.VisualWidth * 96 / 72), Height / Math.Max(1, page.VisualHeight * 96 / 72));
            ZoomFactor = Math.Max(MinZoom, MaxZoom > 0 ? Math.Min(MaxZoom, zoom) : zoom);
        }

        public void SelectText(TextMatch match)
        {
            SelectedText = match;
            Invalidate();
        }
    }

    public class ThumbnailsViewer : PagesViewer
    {
        public bool DrawPageNumbers { get; set; }
        public bool DrawPagesViewerRectangles { get; set; }
        public PagesViewer PagesViewer { get; set; }
    }

    public class BookmarksViewer : Control
    {
        public Document Document { get; set; }
        public PagesViewer PagesViewer { get; set; }
        public BorderStyle BorderStyle { get; set; }
    }

    public class PrinterListControl : ComboBox
    {
        PrintSettings _printSettings;

        public event EventHandler<Events.UnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Setting it lists the installed printers and selects the settings' printer.</summary>
        public PrintSettings PrintSettings
        {
            get { return _printSettings; }
            set
            {
                _printSettings = value;
                Items.Clear();
                if (value == null)
                    return;
                try
                {
                    foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                        Items.Add(printer);
                    SelectedItem = value.PrinterSettings.SystemPrinterSettings.PrinterName;
                }
                catch (Exception e)
                {
                    EventHandler<Events.UnhandledExceptionEventArgs> handler = UnhandledException;
                    if (handler == null)
                        throw;
                    handler(this, new Events.UnhandledExceptionEventArgs(e));
                }
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_printSettings != null && SelectedItem != null)
                _printSettings.PrinterSettings.SystemPrinterSettings.PrinterName = (string)SelectedItem;
            base.OnSelectedIndexChanged(e);
        }
    }

    public class PaperSizeListControl : ComboBox
    {
        public event EventHandler<Events.UnhandledExceptionEventArgs> UnhandledException;
        public PrintSettings PrintSettings { get; set; }
        public UnitType Unit { get; set; }
    }

    public class PrintPreviewControl : Control
    {
        public event EventHandler<Events.UnhandledExceptionEventArgs> UnhandledException;
        public PrintSettings PrintSettings { get; set; }
        public BorderStyle BorderStyle { get; set; }

        Page _page;

        public Page Page
        {
            get { return _page; }
            set { _page = value; Invalidate(); }
        }

        /// <summary>The factor the page is printed at on the settings' paper (1 when it is printed at its own size).</summary>
        public double PageScaling
        {
            get
            {
                if (_page == null || PrintSettings == null || PrintSettings.PagePrintSettings.UsePdfPageSize ||
                    !PrintSettings.PagePrintSettings.ScaleToFit || PrintSettings.PagePrintSettings.PaperSize == null)
                    return 1;
                PaperSize paper = PrintSettings.PagePrintSettings.PaperSize;
                return Math.Min(paper.Width * 0.72 / _page.VisualWidth, paper.Height * 0.72 / _page.VisualHeight);
            }
        }
    }
}
