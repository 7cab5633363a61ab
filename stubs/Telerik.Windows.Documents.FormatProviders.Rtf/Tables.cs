// More of the Telerik document stand-in, for Ixrerio.UI.ProjMan (047) and Core.UI.Extended (028), which write a grid into
// a document of sections, title paragraphs and tables and export it to PDF (see the PDF provider's stand-in): the
// section and table elements, the page orientation and layout settings, and the sizes the document is measured with.
// The stand-in does no layout of its own: Measure and Arrange only record the size; the PDF provider lays out the pages.
using System.Collections.Generic;
using System.Windows.Media;

namespace Telerik.Windows.Documents.Layout
{
    /// <summary>How a paragraph's lines are aligned.</summary>
    public enum RadTextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    /// <summary>Space around a section's content (149's comparison print sets a section's page margin).</summary>
    public partial struct Padding
    {
        public Padding(int left, int top, int right, int bottom) : this() { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
    }
}

namespace Telerik.Windows.Documents.Model
{
    public partial class RadDocument
    {
        /// <summary>The largest size a document is measured with.</summary>
        public static readonly SizeF MAX_DOCUMENT_SIZE = new SizeF(float.MaxValue, float.MaxValue);

        /// <summary>The sections, in order (a document built in code; the RTF text stays in the paragraphs).</summary>
        public List<Section> Sections { get; } = new List<Section>();

        /// <summary>The orientation of sections that set none.</summary>
        public PageOrientation SectionDefaultPageOrientation { get; set; }

        public DocumentLayoutMode LayoutMode { get; set; }

        /// <summary>The size the document asked for when last measured.</summary>
        public SizeF DesiredSize { get; private set; }

        public void Measure(SizeF availableSize) { DesiredSize = availableSize; }

        public void Arrange(RectangleF finalRect) { DesiredSize = finalRect.Size; }
    }

    /// <summary>A block-level element: a paragraph or a table.</summary>
    public abstract class Block : DocumentElement { }

    /// <summary>A section of a document: its blocks, on pages of one orientation.</summary>
    public partial class Section : DocumentElement
    {
        public List<Block> Blocks { get; } = new List<Block>();

        /// <summary>The section's child elements (Telerik's DocumentElement.Children; for a section, its blocks).</summary>
        public new List<Block> Children { get { return Blocks; } }

        /// <summary>The space around the section's content on its pages (held; the PDF stand-in keeps its own margin).</summary>
        public Telerik.Windows.Documents.Layout.Padding PageMargin { get; set; }

        /// <summary>The section's own orientation; null takes the document's default.</summary>
        public PageOrientation? PageOrientation { get; set; }
    }

    /// <summary>A table: its rows.</summary>
    public class Table : Block
    {
        public List<TableRow> Rows { get; } = new List<TableRow>();
    }

    /// <summary>A row of a table: its cells.</summary>
    public class TableRow : DocumentElement
    {
        public List<TableCell> Cells { get; } = new List<TableCell>();
    }

    /// <summary>A cell of a table: its blocks, width, background and how many columns it spans.</summary>
    public class TableCell : DocumentElement
    {
        public List<Block> Blocks { get; } = new List<Block>();
        public TableWidthUnit PreferredWidth { get; set; }
        public Color Background { get; set; } = Colors.Transparent;
        public int ColumnSpan { get; set; } = 1;
    }

    /// <summary>A width in device-independent units.</summary>
    public struct TableWidthUnit
    {
        public TableWidthUnit(float value) : this() { Value = value; }

        public float Value { get; private set; }
    }

    public enum PageOrientation
    {
        Portrait,
        Landscape,
        Rotate180,
        Rotate270
    }

    public enum DocumentLayoutMode
    {
        Flow,
        Paged
    }

    public struct SizeF
    {
        public SizeF(float width, float height) : this() { Width = width; Height = height; }

        public float Width { get; private set; }
        public float Height { get; private set; }
    }

    public struct PointF
    {
        public static readonly PointF Empty = new PointF();

        public PointF(float x, float y) : this() { X = x; Y = y; }

        public float X { get; private set; }
        public float Y { get; private set; }
    }

    public struct RectangleF
    {
        public RectangleF(PointF location, SizeF size) : this() { Location = location; Size = size; }

        public PointF Location { get; private set; }
        public SizeF Size { get; private set; }
    }
}
