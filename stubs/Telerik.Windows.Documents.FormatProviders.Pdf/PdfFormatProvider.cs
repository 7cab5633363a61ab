// Stand-in for Telerik's PdfFormatProvider, for Ixrerio.UI.ProjMan (047), which exports schedules (a title paragraph and a
// table a section) as PDF: writes the document's sections on Letter pages in the section's orientation, paragraphs as
// lines of Helvetica text (bold spans in Helvetica-Bold, at the span's size, aligned as the paragraph) and tables as rows
// of bordered cells with their backgrounds, columns as wide as the first row's preferred widths (those without one
// sharing the rest of the line) scaled to the page, a row that does not fit going to the next page. Characters outside
// Windows-1252 print as '?'; a cell's text is cut to its width.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        private const float Margin = 36;
        private const float CellPadding = 2;

        public void Export(RadDocument document, Stream output)
        {
            var pages = new List<Page>();
            foreach (var section in document.Sections)
            {
                var orientation = section.PageOrientation ?? document.SectionDefaultPageOrientation;
                bool landscape = orientation == PageOrientation.Landscape || orientation == PageOrientation.Rotate270;
                var writer = new PageWriter(pages, landscape ? 792 : 612, landscape ? 612 : 792);
                foreach (var block in section.Blocks)
                {
                    if (block is Paragraph) writer.WriteParagraph((Paragraph)block, Margin, writer.Width - 2 * Margin);
                    else if (block is Table) writer.WriteTable((Table)block);
                }
            }
            if (pages.Count == 0) new PageWriter(pages, 612, 792).NewPage();
            WritePdf(pages, output);
        }

        private sealed class Page
        {
            public float Width, Height;
            public readonly StringBuilder Content = new StringBuilder();
        }

        private sealed class PageWriter
        {
            private readonly List<Page> _pages;
            private Page _page;
            private float _y;
            public readonly float Width, Height;

            public PageWriter(List<Page> pages, float width, float height)
            {
                _pages = pages;
                Width = width;
                Height = height;
            }

            public void NewPage()
            {
                _page = new Page { Width = Width, Height = Height };
                _pages.Add(_page);
                _y = Height - Margin;
            }

            private void Ensure(float height)
            {
                if (_page == null || (_y - height < Margin && _y < Height - Margin)) NewPage();
            }

            public void WriteParagraph(Paragraph paragraph, float x, float width)
            {
                float size = LineSize(paragraph);
                Ensure(size * 1.3f);
                _y -= size * 1.3f;
                DrawLine(paragraph, x, _y + size * 0.3f, width);
            }

            public void WriteTable(Table table)
            {
                if (table.Rows.Count == 0) return;
                float available = Width - 2 * Margin;
                // The first row's preferred widths give the columns; columns with none share the width left over.
                var columns = new List<float>();
                foreach (var cell in table.Rows[0].Cells)
                {
                    int span = Math.Max(cell.ColumnSpan, 1);
                    for (int i = 0; i < span; i++) columns.Add(cell.PreferredWidth.Value / span);
                }
                float known = columns.Where(w => w > 0).Sum();
                int unknown = columns.Count(w => w <= 0);
                float share = unknown > 0 ? Math.Max(available - known, unknown * 20f) / unknown : 0;
                columns = columns.Select(w => w > 0 ? w : share).ToList();
                float total = columns.Sum();
                if (total > available) columns = columns.Select(w => w * available / total).ToList();

                foreach (var row in table.Rows)
                {
                    float height = row.Cells.Select(c => CellHeight(c)).DefaultIfEmpty(10).Max();
                    Ensure(height);
                    _y -= height;
                    float x = Margin;
                    int column = 0;
                    foreach (var cell in row.Cells)
                    {
                        int span = Math.Max(cell.ColumnSpan, 1);
                        float width = 0;
                        for (int i = 0; i < span; i++) width += column + i < columns.Count ? columns[column + i] : (columns.Count > 0 ? columns.Last() : 50);
                        column += span;
                        DrawCell(cell, x, _y, width, height);
                        x += width;
                    }
                }
                _y -= 6;
            }

            private static float CellHeight(TableCell cell)
            {
                float height = 2 * CellPadding;
                foreach (var paragraph in cell.Blocks.OfType<Paragraph>()) height += LineSize(paragraph) * 1.2f;
                return Math.Max(height, 10);
            }

            private void DrawCell(TableCell cell, float x, float y, float width, float height)
            {
                var c = cell.Background;
                if (c.A != 0)
                    _page.Content.AppendFormat(CultureInfo.InvariantCulture, "{0:0.###} {1:0.###} {2:0.###} rg {3:0.##} {4:0.##} {5:0.##} {6:0.##} re f 0 g\n",
                        c.R / 255f, c.G / 255f, c.B / 255f, x, y, width, height);
                _page.Content.AppendFormat(CultureInfo.InvariantCulture, "0.5 w {0:0.##} {1:0.##} {2:0.##} {3:0.##} re S\n", x, y, width, height);
                float top = y + height - CellPadding;
                foreach (var paragraph in cell.Blocks.OfType<Paragraph>())
                {
                    float size = LineSize(paragraph);
                    top -= size * 1.2f;
                    DrawLine(paragraph, x + CellPadding, top + size * 0.25f, width - 2 * CellPadding);
                }
            }

            private void DrawLine(Paragraph paragraph, float x, float baseline, float width)
            {
                float offset = (float)paragraph.LeftIndent;
                foreach (var span in paragraph.Inlines.OfType<Span>())
                {
                    float size = (float)span.FontSize;
                    string font = span.FontWeight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight() ? "F2" : "F1";
                    string text = Fit(span.Text ?? string.Empty, size, width - offset);
                    float textWidth = TextWidth(text, size);
                    float start = x + offset;
                    if (paragraph.TextAlignment == RadTextAlignment.Center) start = x + Math.Max(0, (width - textWidth) / 2);
                    else if (paragraph.TextAlignment == RadTextAlignment.Right) start = x + Math.Max(0, width - textWidth);
                    _page.Content.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1:0.##} Tf {2:0.##} {3:0.##} Td ({4}) Tj ET\n",
                        font, size, start, baseline, Escape(text));
                    offset += textWidth;
                }
            }

            private static float LineSize(Paragraph paragraph)
            {
                return paragraph.Inlines.OfType<Span>().Select(s => (float)s.FontSize).DefaultIfEmpty(12).Max();
            }
        }

        // Helvetica's average width is about half its size; a text is cut where it would pass the width.
        private static float TextWidth(string text, float size) { return text.Length * size * 0.5f; }

        private static string Fit(string text, float size, float width)
        {
            int max = (int)Math.Max(0, width / (size * 0.5f));
            return text.Length <= max ? text : text.Substring(0, max);
        }

        private static readonly Encoding Ansi = Encoding.GetEncoding(1252, new EncoderReplacementFallback("?"), new DecoderReplacementFallback("?"));

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (byte b in Ansi.GetBytes(text))
            {
                if (b == '(' || b == ')' || b == '\\') result.Append('\\').Append((char)b);
                else if (b < 32 || b > 126) result.Append('\\').Append(Convert.ToString(b, 8).PadLeft(3, '0'));
                else result.Append((char)b);
            }
            return result.ToString();
        }

        private static void WritePdf(List<Page> pages, Stream output)
        {
            var objects = new List<string>();
            // 1 catalog, 2 page tree, 3 and 4 the fonts, then a page and its content for each page.
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add("<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (5 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
            for (int i = 0; i < pages.Count; i++)
            {
                objects.Add(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>",
                    pages[i].Width, pages[i].Height, 6 + 2 * i));
                string content = pages[i].Content.ToString();
                objects.Add("<< /Length " + Encoding.ASCII.GetByteCount(content) + " >>\nstream\n" + content + "endstream");
            }

            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Action<string> write = s => { var bytes = Encoding.ASCII.GetBytes(s); pdf.Write(bytes, 0, bytes.Length); };
            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = pdf.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets) write(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            pdf.Position = 0;
            pdf.CopyTo(output);
        }
    }
}
