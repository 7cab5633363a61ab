// A stand-in for Report.NET (namespace Root.Reports), written for Core.UI.Reporting (217: GridReport and
// SLReport, a grid or smart list printed as a table): only the members those reports use. It does the real
// work in a small way: pages hold strings, lines and table containers placed in millimetres or points
// from the top left; the table layout manager lays rows into containers of a given height, asking for a
// new container (page) when a row does not fit, and repeats the column headers on each; RT.SavePDF runs
// the report's Create and writes the pages as a PDF with iTextSharp.LGPLv2.Core (Helvetica).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using iTextSharp.text.pdf;

namespace Root.Reports
{
    internal static class Units
    {
        public const float PointsPerMM = 72f / 25.4f;
        public static float MM(float mm) { return mm * PointsPerMM; }
        public static float ToMM(float pt) { return pt / PointsPerMM; }
    }

    /// <summary>
    /// Something placed on a page: its size in points, drawn with its top left at (x, y) from the page's top left.
    /// </summary>
    public abstract class RepObj
    {
        /// <summary>Horizontal alignment inside a table cell: 0 left, 0.5 centre, 1 right.</summary>
        public float rAlignH;
        /// <summary>Vertical shift as a share of the object's own height (0 keeps it on the row's top line).</summary>
        public float rAlignV;
        public abstract float rWidth { get; }
        public abstract float rHeight { get; }
        internal abstract void Write(PdfContentByte cb, float x, float y, float pageHeight);
    }

    public class FontDef
    {
        public FontDef(Report report, string sFontName)
        {
            FontName = sFontName;
        }

        public string FontName { get; private set; }
    }

    /// <summary>A font at a size in points.</summary>
    public class FontProp
    {
        public FontProp(FontDef fontDef, float rSizePoint)
        {
            FontDef = fontDef;
            rSize = rSizePoint;
        }

        public FontDef FontDef { get; private set; }
        public float rSize { get; set; }
        public bool bBold { get; set; }

        internal BaseFont BaseFont
        {
            get { return BaseFont.CreateFont(bBold ? BaseFont.HELVETICA_BOLD : BaseFont.HELVETICA, BaseFont.WINANSI, false); }
        }

        public float rWidth(string s)
        {
            return BaseFont.GetWidthPoint(s ?? string.Empty, rSize);
        }

        public float rLineFeed { get { return rSize * 1.2f; } }
        public float rLineFeedMM { get { return Units.ToMM(rLineFeed); } }

        /// <summary>The text cut at its end until it fits the width.</summary>
        public string sTruncateText(string s, float rWidthMax)
        {
            if (s == null)
                return string.Empty;
            while (s.Length > 0 && rWidth(s) > rWidthMax)
                s = s.Substring(0, s.Length - 1);
            return s;
        }

        public string sTruncateTextMM(string s, float rWidthMaxMM)
        {
            return sTruncateText(s, Units.MM(rWidthMaxMM));
        }
    }

    /// <summary>A font at a size in millimetres.</summary>
    public class FontPropMM : FontProp
    {
        public FontPropMM(FontDef fontDef, float rSizeMM) : base(fontDef, Units.MM(rSizeMM))
        {
        }
    }

    /// <summary>A pen of a width in points.</summary>
    public class PenProp
    {
        public PenProp(Report report, float rWidth, Color color)
        {
            this.rWidth = rWidth;
            this.color = color;
        }

        public float rWidth { get; set; }
        public Color color { get; set; }

        internal bool Visible { get { return color.A != 0 && rWidth > 0; } }
    }

    public class PenPropMM : PenProp
    {
        public PenPropMM(Report report, float rWidthMM, Color color) : base(report, Units.MM(rWidthMM), color)
        {
        }
    }

    public class RepString : RepObj
    {
        public RepString(FontProp fontProp, string sText)
        {
            this.fontProp = fontProp;
            this.sText = sText ?? string.Empty;
        }

        public FontProp fontProp { get; private set; }
        public string sText { get; set; }
        public override float rWidth { get { return fontProp.rWidth(sText); } }
        public override float rHeight { get { return fontProp.rLineFeed; } }

        internal override void Write(PdfContentByte cb, float x, float y, float pageHeight)
        {
            cb.BeginText();
            cb.SetFontAndSize(fontProp.BaseFont, fontProp.rSize);
            // The baseline sits one font size below the top.
            cb.ShowTextAligned(PdfContentByte.ALIGN_LEFT, sText, x, pageHeight - y - fontProp.rSize, 0);
            cb.EndText();
        }
    }

    /// <summary>A line from its place to (rDeltaX, rDeltaY) further on, in points, y downwards.</summary>
    public class RepLine : RepObj
    {
        public RepLine(PenProp penProp, float rDeltaX, float rDeltaY)
        {
            this.penProp = penProp;
            this.rDeltaX = rDeltaX;
            this.rDeltaY = rDeltaY;
        }

        public PenProp penProp { get; private set; }
        public float rDeltaX { get; private set; }
        public float rDeltaY { get; private set; }
        public override float rWidth { get { return Math.Abs(rDeltaX); } }
        public override float rHeight { get { return Math.Abs(rDeltaY); } }

        internal override void Write(PdfContentByte cb, float x, float y, float pageHeight)
        {
            if (!penProp.Visible)
                return;
            cb.SetLineWidth(penProp.rWidth);
            cb.SetRgbColorStroke(penProp.color.R, penProp.color.G, penProp.color.B);
            cb.MoveTo(x, pageHeight - y);
            cb.LineTo(x + rDeltaX, pageHeight - (y + rDeltaY));
            cb.Stroke();
        }
    }

    public class RepLineMM : RepLine
    {
        public RepLineMM(PenProp penProp, float rDeltaXMM, float rDeltaYMM) : base(penProp, Units.MM(rDeltaXMM), Units.MM(rDeltaYMM))
        {
        }
    }

    /// <summary>Objects placed relative to the container's top left.</summary>
    public class Container : RepObj
    {
        internal readonly List<KeyValuePair<PointF, RepObj>> Items = new List<KeyValuePair<PointF, RepObj>>();
        float _width;
        float _height;

        public Container(float rWidth, float rHeight)
        {
            _width = rWidth;
            _height = rHeight;
        }

        public override float rWidth { get { return _width; } }
        public override float rHeight { get { return _height; } }
        public float rHeightMM
        {
            get { return Units.ToMM(_height); }
            set { _height = Units.MM(value); }
        }

        public void Add(float rX, float rY, RepObj repObj)
        {
            Items.Add(new KeyValuePair<PointF, RepObj>(new PointF(rX, rY), repObj));
        }

        internal override void Write(PdfContentByte cb, float x, float y, float pageHeight)
        {
            foreach (KeyValuePair<PointF, RepObj> item in Items)
                item.Value.Write(cb, x + item.Key.X, y + item.Key.Y, pageHeight);
        }
    }

    public class Page : Container
    {
        readonly Report _report;

        /// <summary>Adds a new A4 portrait page to the report and makes it the current one.</summary>
        public Page(Report report) : base(Units.MM(210), Units.MM(297))
        {
            _report = report;
            report.AddPage(this);
            iPageNo = report.iPageCount;
        }

        /// <summary>1-based.</summary>
        public int iPageNo { get; private set; }

        public float rWidthMM { get { return Units.ToMM(PageWidth); } set { PageWidth = Units.MM(value); } }
        public new float rHeightMM { get { return Units.ToMM(PageHeight); } set { PageHeight = Units.MM(value); } }
        internal float PageWidth = Units.MM(210);
        internal float PageHeight = Units.MM(297);

        /// <summary>Turns the page: width and height change places.</summary>
        public void SetLandscape()
        {
            if (PageWidth < PageHeight)
            {
                float w = PageWidth;
                PageWidth = PageHeight;
                PageHeight = w;
            }
        }

        public void AddMM(float rX_MM, float rY_MM, RepObj repObj)
        {
            Add(Units.MM(rX_MM), Units.MM(rY_MM), repObj);
        }

        /// <summary>Centre top: the object's top middle at the point.</summary>
        public void AddCT_MM(float rX_MM, float rY_MM, RepObj repObj)
        {
            Add(Units.MM(rX_MM) - repObj.rWidth / 2, Units.MM(rY_MM), repObj);
        }

        /// <summary>Centred across the page at the height.</summary>
        public void AddCenteredMM(float rY_MM, RepObj repObj)
        {
            Add((PageWidth - repObj.rWidth) / 2, Units.MM(rY_MM), repObj);
        }
    }

    public abstract class Report
    {
        readonly List<Page> _pages = new List<Page>();

        internal void AddPage(Page page)
        {
            _pages.Add(page);
            page_Cur = page;
        }

        /// <summary>Builds the pages; RT.SavePDF calls it once.</summary>
        protected virtual void Create()
        {
        }

        internal void Build()
        {
            if (_pages.Count == 0)
                Create();
        }

        public Page page_Cur { get; private set; }
        public int iPageCount { get { return _pages.Count; } }
        public IEnumerable<Page> enum_Page { get { return _pages.ToArray(); } }

        internal void Save(Stream stream)
        {
            var document = new iTextSharp.text.Document();
            PdfWriter writer = PdfWriter.GetInstance(document, stream);
            bool opened = false;
            foreach (Page page in _pages)
            {
                document.SetPageSize(new iTextSharp.text.Rectangle(page.PageWidth, page.PageHeight));
                if (!opened)
                {
                    document.Open();
                    opened = true;
                }
                else
                    document.NewPage();
                PdfContentByte cb = writer.DirectContent;
                page.Write(cb, 0, 0, page.PageHeight);
                // An empty page still counts as a page.
                cb.SetLiteral(" ");
            }
            if (!opened)
            {
                document.Open();
                writer.DirectContent.SetLiteral(" ");
            }
            document.Close();
        }
    }

    /// <summary>Report.NET's run-time helpers.</summary>
    public static class RT
    {
        /// <summary>Builds the report and writes it to the file as a PDF; gives the file's name.</summary>
        public static string SavePDF(Report report, string sFileName)
        {
            report.Build();
            using (FileStream stream = new FileStream(sFileName, FileMode.Create, FileAccess.Write))
                report.Save(stream);
            return sFileName;
        }
    }

    /// <summary>How a cell's text is fitted to its column: both cut the text at its end to the width.</summary>
    public enum TextMode
    {
        TruncateEnd,
        NoExtraSpace
    }

    public class CellDef
    {
        public float rAlignH;
        public float rAlignV;
        public PenProp pp_LineBottom;
        public TextMode textMode = TextMode.TruncateEnd;

        internal CellDef Copy()
        {
            return (CellDef)MemberwiseClone();
        }
    }

    public abstract class TlmBase : IDisposable
    {
        public class NewContainerEventArgs : EventArgs
        {
            public NewContainerEventArgs(TlmBase tlm, Container container)
            {
                this.tlm = tlm;
                this.container = container;
            }

            public TlmBase tlm { get; private set; }
            public Container container { get; private set; }
        }

        public delegate void NewContainerEventHandler(object oSender, NewContainerEventArgs ea);

        /// <summary>Raised for every container the rows need, the first included; the handler places it on a page.</summary>
        public event NewContainerEventHandler eNewContainer;

        protected Container NewContainer(float rWidth, float rHeight)
        {
            var container = new Container(rWidth, rHeight);
            NewContainerEventHandler handler = eNewContainer;
            if (handler != null)
                handler(this, new NewContainerEventArgs(this, container));
            return container;
        }

        public abstract void Dispose();
    }

    public class TableLayoutManager : TlmBase
    {
        public class Column
        {
            public Column(TableLayoutManager tlm, string sHeader, float rWidth)
            {
                this.sHeader = sHeader ?? string.Empty;
                this.rWidth = rWidth;
                cellDef = tlm.cellDef.Copy();
                tlm._columns.Add(this);
            }

            public string sHeader { get; private set; }
            public float rWidth { get; set; }
            public CellDef cellDef { get; private set; }
        }

        public class ColumnMM : Column
        {
            public ColumnMM(TableLayoutManager tlm, string sHeader, float rWidthMM) : base(tlm, sHeader, Units.MM(rWidthMM))
            {
            }
        }

        const float Padding = 0.5f * Units.PointsPerMM;
        readonly FontProp _headerFont;
        readonly List<Column> _columns = new List<Column>();
        List<RepObj>[] _row;
        Container _container;
        float _y;
        bool _closed;

        public TableLayoutManager(FontProp headerFont)
        {
            _headerFont = headerFont;
            cellDef = new CellDef();
            headerCellDef = new CellDef();
        }

        public CellDef cellDef { get; private set; }
        public CellDef headerCellDef { get; private set; }
        public float rContainerHeight { get; set; }
        public float rContainerHeightMM
        {
            get { return Units.ToMM(rContainerHeight); }
            set { rContainerHeight = Units.MM(value); }
        }

        public float rWidth
        {
            get
            {
                float w = 0;
                foreach (Column c in _columns)
                    w += c.rWidth;
                return w;
            }
        }

        public float rWidthMM { get { return Units.ToMM(rWidth); } }

        /// <summary>Scales every column so that the table is the given width.</summary>
        public void ScaleWidthMM(float rWidthNewMM)
        {
            float w = rWidth;
            if (w <= 0)
                return;
            float scale = Units.MM(rWidthNewMM) / w;
            foreach (Column c in _columns)
                c.rWidth *= scale;
        }

        public void NewRow()
        {
            FlushRow();
            _row = new List<RepObj>[_columns.Count];
            for (int i = 0; i < _row.Length; i++)
                _row[i] = new List<RepObj>();
        }

        public void Add(int iCol, RepObj repObj)
        {
            if (_row == null)
                NewRow();
            _row[iCol].Add(repObj);
        }

        float RowHeight(List<RepObj>[] row)
        {
            float h = _headerFont.rLineFeed;
            foreach (List<RepObj> cell in row)
                foreach (RepObj o in cell)
                    h = Math.Max(h, o.rHeight);
            return h + 2 * Padding;
        }

        void StartContainer()
        {
            _container = NewContainer(rWidth, rContainerHeight);
            _y = 0;
            var header = new List<RepObj>[_columns.Count];
            for (int i = 0; i < header.Length; i++)
                header[i] = new List<RepObj> { new RepString(_headerFont, _columns[i].sHeader) };
            WriteRow(header, true);
        }

        void FlushRow()
        {
            if (_row == null)
                return;
            List<RepObj>[] row = _row;
            _row = null;
            if (_container == null || _y + RowHeight(row) > _container.rHeight)
                StartContainer();
            WriteRow(row, false);
        }

        void WriteRow(List<RepObj>[] row, bool header)
        {
            float height = RowHeight(row);
            float x = 0;
            for (int i = 0; i < _columns.Count; i++)
            {
                Column column = _columns[i];
                CellDef def = header ? headerCellDef : column.cellDef;
                float inner = Math.Max(0, column.rWidth - 2 * Padding);
                float used = 0;
                var placed = new List<RepObj>();
                foreach (RepObj o in row[i])
                {
                    RepObj obj = o;
                    var s = obj as RepString;
                    if (s != null)
                        obj = new RepString(s.fontProp, s.fontProp.sTruncateText(s.sText, inner - used)) { rAlignH = s.rAlignH, rAlignV = s.rAlignV };
                    placed.Add(obj);
                    used += obj.rWidth;
                }
                // Objects of a cell follow one another from left to right; the cell's alignment places the run.
                float cx = x + Padding + Math.Max(0, inner - used) * def.rAlignH;
                foreach (RepObj obj in placed)
                {
                    float cy = _y + Padding + Math.Max(0, height - 2 * Padding - obj.rHeight) * def.rAlignV + obj.rHeight * obj.rAlignV;
                    _container.Add(cx, cy, obj);
                    cx += obj.rWidth;
                }
                if (def.pp_LineBottom != null)
                    _container.Add(x, _y + height, new RepLine(def.pp_LineBottom, column.rWidth, 0));
                x += column.rWidth;
            }
            _y += height;
        }

        /// <summary>Lays out the last row.</summary>
        public override void Dispose()
        {
            if (_closed)
                return;
            _closed = true;
            FlushRow();
            if (_container == null && _columns.Count > 0)
                StartContainer();
        }
    }
}
