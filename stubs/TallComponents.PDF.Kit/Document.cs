// A stand-in for TallComponents PDFKit.NET's document model (TallComponents.PDF, .Printing, .TextExtraction),
// written for Core.UI.Reporting (217): FrmPreview opens a PDF, counts its pages and bookmarks, finds text and
// prints; PrintDialog reads page sizes and the print settings. Only those members. A document is read with
// iTextSharp.LGPLv2.Core. Text search looks for the words as literal strings in each page's content stream
// (what a simple PDF such as the reports of this program writes); text drawn through font subsets or
// hex strings is not found. Printing needs a Windows printer: with none (or with a printer, as this
// stand-in cannot rasterize PDF pages) Print throws the Win32Exception the print spooler gives.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using TallComponents.PDF.Printing;
using TallComponents.PDF.TextExtraction;

namespace TallComponents.PDF
{
    /// <summary>
    /// Opening a document reads each page's size with its rotation applied and its raw content
    /// stream, decoded as Latin-1 (code page 28591) so that every byte becomes one character. Find
    /// then counts non-overlapping occurrences in those strings. WholeWords is stored but Find
    /// never reads it, and a match records only its page and text, with no position. The bookmark
    /// count is the length of the outline list that iTextSharp returns. PrintSettings turns range
    /// text such as "1-3,5" into 0-based indices and formats runs of consecutive indices back into
    /// ranges. Text that is empty or does not read gives null. Clone copies the page settings and
    /// the index array, but the copy shares its PrinterSettings with the original.
    /// </summary>
    public enum HorizontalAlignment { Left, Center, Right }

    public enum VerticalAlignment { Top, Center, Bottom }

    public enum UnitType { Inch, Metric, Point }

    public class Spacing
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class Page
    {
        internal Page(Document document, int index, double width, double height)
        {
            Document = document;
            Index = index;
            VisualWidth = width;
            VisualHeight = height;
        }

        public Document Document { get; private set; }
        /// <summary>0-based.</summary>
        public int Index { get; private set; }
        /// <summary>In points, as the page is shown (its rotation applied).</summary>
        public double VisualWidth { get; private set; }
        public double VisualHeight { get; private set; }
    }

    public class PageCollection
    {
        readonly List<Page> _pages = new List<Page>();
        internal List<Page> List { get { return _pages; } }
        public int Count { get { return _pages.Count; } }
        public Page this[int index] { get { return _pages[index]; } }
    }

    public class BookmarkCollection
    {
        internal int _count;
        public int Count { get { return _count; } }
    }

    /// <summary>The document's security handler; the preview sets none.</summary>
    public class Security
    {
    }

    public class Document : Component
    {
        readonly PageCollection _pages = new PageCollection();
        readonly BookmarkCollection _bookmarks = new BookmarkCollection();
        readonly List<string> _pageTexts = new List<string>();

        public Document()
        {
        }

        public Document(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public PageCollection Pages { get { return _pages; } }
        public BookmarkCollection Bookmarks { get { return _bookmarks; } }
        public Security Security { get; set; }
        public bool HasDocument { get; private set; }

        public void Open(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                Open(stream);
        }

        public void Open(Stream stream)
        {
            Close();
            PdfReader reader = new PdfReader(stream);
            try
            {
                for (int i = 1; i <= reader.NumberOfPages; i++)
                {
                    iTextSharp.text.Rectangle size = reader.GetPageSizeWithRotation(i);
                    _pages.List.Add(new Page(this, i - 1, size.Width, size.Height));
                    _pageTexts.Add(Encoding.GetEncoding(28591).GetString(reader.GetPageContent(i) ?? new byte[0]));
                }
                var outline = SimpleBookmark.GetBookmark(reader);
                _bookmarks._count = outline == null ? 0 : outline.Count;
            }
            finally
            {
                reader.Close();
            }
            HasDocument = true;
        }

        public void Close()
        {
            _pages.List.Clear();
            _pageTexts.Clear();
            _bookmarks._count = 0;
            HasDocument = false;
        }

        /// <summary>The places the words stand, page by page.</summary>
        public TextMatchEnumerator Find(TextFindCriteria criteria)
        {
            var matches = new List<TextMatch>();
            StringComparison comparison = criteria.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (!string.IsNullOrEmpty(criteria.Text))
            {
                for (int i = 0; i < _pageTexts.Count; i++)
                {
                    int at = _pageTexts[i].IndexOf(criteria.Text, comparison);
                    while (at >= 0)
                    {
                        matches.Add(new TextMatch(_pages[i], criteria.Text));
                        at = _pageTexts[i].IndexOf(criteria.Text, at + criteria.Text.Length, comparison);
                    }
                }
            }
            return new TextMatchEnumerator(matches);
        }

        public void Print(PrintSettings settings)
        {
            const int ERROR_INVALID_PRINTER_NAME = 1801;
            const int ERROR_NOT_SUPPORTED = 50;
            System.Drawing.Printing.PrinterSettings printer = settings.PrinterSettings.SystemPrinterSettings;
            if (!printer.IsValid)
                throw new Win32Exception(ERROR_INVALID_PRINTER_NAME, "The printer name is invalid: " + printer.PrinterName);
            throw new Win32Exception(ERROR_NOT_SUPPORTED, "PDF pages cannot be sent to a printer here.");
        }
    }
}

namespace TallComponents.PDF.TextExtraction
{
    public class TextFindCriteria
    {
        public TextFindCriteria(string text, bool wholeWords, bool matchCase)
        {
            Text = text;
            WholeWords = wholeWords;
            MatchCase = matchCase;
        }

        public string Text { get; private set; }
        public bool WholeWords { get; private set; }
        public bool MatchCase { get; private set; }
    }

    public class TextMatch
    {
        internal TextMatch(Page page, string text)
        {
            Page = page;
            Text = text;
        }

        public Page Page { get; private set; }
        public string Text { get; private set; }
    }

    public class TextMatchEnumerator : System.Collections.IEnumerator
    {
        readonly List<TextMatch> _matches;
        int _index = -1;

        internal TextMatchEnumerator(List<TextMatch> matches)
        {
            _matches = matches;
        }

        public TextMatch Current { get { return _matches[_index]; } }
        object System.Collections.IEnumerator.Current { get { return Current; } }

        public bool MoveNext()
        {
            if (_index + 1 >= _matches.Count)
                return false;
            _index++;
            return true;
        }

        public void Reset()
        {
            _index = -1;
        }
    }
}

namespace TallComponents.PDF.Printing
{
    /// <summary>The printer the settings print on, as System.Drawing names it.</summary>
    public class PrinterSettings
    {
        public PrinterSettings()
        {
            SystemPrinterSettings = new System.Drawing.Printing.PrinterSettings();
        }

        public System.Drawing.Printing.PrinterSettings SystemPrinterSettings { get; set; }
    }

    public class PagePrintSettings
    {
        public bool AutoRotate { get; set; }
        public bool ScaleToFit { get; set; }
        public bool UsePrintableArea { get; set; }
        public bool UsePdfPageSize { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        /// <summary>In hundredths of an inch.</summary>
        public PaperSize PaperSize { get; set; }

        internal PagePrintSettings Clone()
        {
            return (PagePrintSettings)MemberwiseClone();
        }
    }

    public class PrintSettings
    {
        int[] _indices;

        public PrintSettings()
        {
            PrinterSettings = new PrinterSettings();
            PagePrintSettings = new PagePrintSettings
            {
                AutoRotate = true,
                ScaleToFit = true,
                PaperSize = new PaperSize("Letter", 850, 1100)
            };
            Copies = 1;
            PrintController = new StandardPrintController();
        }

        public PrinterSettings PrinterSettings { get; set; }
        public PagePrintSettings PagePrintSettings { get; set; }
        public PrintController PrintController { get; set; }
        public int Copies { get; set; }
        public bool Collate { get; set; }

        /// <summary>
        /// The pages to print as 0-based indices; null when the range text does not read.
        /// </summary>
        public int[] PagesAsIndices
        {
            get { return _indices; }
            set { _indices = value; }
        }

        /// <summary>
        /// The pages to print as 1-based numbers and ranges, as "1-3,5". Text that does not read sets no pages.
        /// </summary>
        public string PagesAsString
        {
            get
            {
                if (_indices == null)
                    return string.Empty;
                var parts = new List<string>();
                for (int i = 0; i < _indices.Length; i++)
                {
                    int start = _indices[i];
                    while (i + 1 < _indices.Length && _indices[i + 1] == _indices[i] + 1)
                        i++;
                    parts.Add(start == _indices[i] ? (start + 1).ToString() : (start + 1) + "-" + (_indices[i] + 1));
                }
                return string.Join(",", parts.ToArray());
            }
            set
            {
                _indices = Parse(value);
            }
        }

        static int[] Parse(string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
                return null;
            var pages = new List<int>();
            foreach (string part in text.Split(','))
            {
                string[] ends = part.Split('-');
                int from, to;
                if (ends.Length == 1 && int.TryParse(ends[0].Trim(), out from))
                    to = from;
                else if (ends.Length == 2 && int.TryParse(ends[0].Trim(), out from) && int.TryParse(ends[1].Trim(), out to))
                {
                }
                else
                    return null;
                if (from < 1 || to < from)
                    return null;
                for (int p = from; p <= to; p++)
                    pages.Add(p - 1);
            }
            return pages.ToArray();
        }

        public PrintSettings Clone()
        {
            var copy = (PrintSettings)MemberwiseClone();
            copy.PagePrintSettings = PagePrintSettings.Clone();
            copy._indices = _indices == null ? null : (int[])_indices.Clone();
            return copy;
        }
    }
}
