// Stand-in for Telerik's PdfFormatProvider, for Ixrerio.UI.ProjMan (047), which exports schedules (a title paragraph and a
// table a section) as PDF: hands the document's sections on to iTextSharp.LGPLv2.Core, each on Letter pages in the
// section's orientation; paragraphs in Helvetica (bold spans in Helvetica-Bold, at the span's size, aligned and indented
// as the paragraph), tables with their cells' backgrounds and column spans, columns as wide as the first row's preferred
// widths (those without one sharing the rest of the line), scaled to the page.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Paragraph = Telerik.Windows.Documents.Model.Paragraph;
using Table = Telerik.Windows.Documents.Model.Table;
using PdfParagraph = iTextSharp.text.Paragraph;

namespace Telerik.Windows.Documents.FormatProviders.Pdf
{
    public class PdfFormatProvider
    {
        private const float Margin = 36;

        public void Export(RadDocument document, Stream output)
        {
            var pdf = new Document(PageSize.Letter, Margin, Margin, Margin, Margin);
            var writer = PdfWriter.GetInstance(pdf, output);
            writer.CloseStream = false;
            foreach (var section in document.Sections)
            {
                var orientation = section.PageOrientation ?? document.SectionDefaultPageOrientation;
                bool landscape = orientation == PageOrientation.Landscape || orientation == PageOrientation.Rotate270;
                pdf.SetPageSize(landscape ? PageSize.Letter.Rotate() : PageSize.Letter);
                if (pdf.IsOpen()) pdf.NewPage(); else pdf.Open();
                foreach (var block in section.Blocks)
                {
                    if (block is Paragraph) pdf.Add(ToPdf((Paragraph)block));
                    else if (block is Table && ((Table)block).Rows.Count > 0) pdf.Add(ToPdf((Table)block, pdf.PageSize.Width - 2 * Margin));
                }
            }
            if (!pdf.IsOpen()) pdf.Open();
            writer.PageEmpty = false;
            pdf.Close();
        }

        private static PdfParagraph ToPdf(Paragraph paragraph)
        {
            var result = new PdfParagraph { IndentationLeft = (float)paragraph.LeftIndent };
            if (paragraph.TextAlignment == RadTextAlignment.Center) result.Alignment = Element.ALIGN_CENTER;
            else if (paragraph.TextAlignment == RadTextAlignment.Right) result.Alignment = Element.ALIGN_RIGHT;
            foreach (var span in paragraph.Inlines.OfType<Span>())
            {
                bool bold = span.FontWeight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight();
                result.Add(new Chunk(span.Text ?? string.Empty, FontFactory.GetFont(bold ? FontFactory.HELVETICA_BOLD : FontFactory.HELVETICA, (float)span.FontSize)));
            }
            return result;
        }

        private static PdfPTable ToPdf(Table table, float available)
        {
            // The first row's preferred widths give the columns; columns with none share the width left over.
            var columns = table.Rows[0].Cells.SelectMany(c => Enumerable.Repeat((float)c.PreferredWidth.Value / Math.Max(c.ColumnSpan, 1), Math.Max(c.ColumnSpan, 1))).ToList();
            float known = columns.Where(w => w > 0).Sum();
            int unknown = columns.Count(w => w <= 0);
            float share = unknown > 0 ? Math.Max(available - known, unknown * 20f) / unknown : 0;
            var widths = columns.Select(w => w > 0 ? w : share).ToArray();
            var result = new PdfPTable(widths.Length) { TotalWidth = Math.Min(widths.Sum(), available), LockedWidth = true, HorizontalAlignment = Element.ALIGN_LEFT };
            result.SetWidths(widths);
            foreach (var row in table.Rows)
            {
                foreach (var cell in row.Cells)
                {
                    var pdfCell = new PdfPCell { Colspan = Math.Max(cell.ColumnSpan, 1), Padding = 2 };
                    if (cell.Background.A != 0) pdfCell.BackgroundColor = new BaseColor(cell.Background.R, cell.Background.G, cell.Background.B);
                    foreach (var paragraph in cell.Blocks.OfType<Paragraph>()) pdfCell.AddElement(ToPdf(paragraph));
                    result.AddCell(pdfCell);
                }
                result.CompleteRow();
            }
            return result;
        }
    }
}
