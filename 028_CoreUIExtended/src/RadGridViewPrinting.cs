// Writes a grid into a document, written from its caller (Ixrerio.UI.ProjMan's schedule editor prints a schedule's grid
// through it as PDF; the class is not in the tree): a section holding the title and a table of the grid's column
// headers and one row an item, the bound columns in display order, each as wide as it shows.
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Core.UI.Extended
{
    public static class RadGridViewPrinting
    {
        public static RadDocument CreateDocument(RadGridView grid, string title)
        {
            var document = new RadDocument();
            var section = new Section();
            document.Sections.Add(section);
            if (!string.IsNullOrEmpty(title))
            {
                var heading = new Paragraph();
                heading.Inlines.Add(new Span(title));
                section.Blocks.Add(heading);
            }

            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            var table = new Table();
            section.Blocks.Add(table);
            if (grid.ShowColumnHeaders)
            {
                var header = new TableRow();
                foreach (var column in columns)
                    header.Cells.Add(CreateCell(System.Convert.ToString(column.Header), column, Color.FromRgb(220, 220, 220), true));
                table.Rows.Add(header);
            }
            foreach (var item in grid.Items)
            {
                var row = new TableRow();
                foreach (var column in columns)
                {
                    var value = column.GetValueForItem(item);
                    row.Cells.Add(CreateCell(value != null ? value.ToString() : string.Empty, column, Colors.White, false));
                }
                table.Rows.Add(row);
            }
            return document;
        }

        private static TableCell CreateCell(string text, GridViewColumn column, Color background, bool isHeader)
        {
            var span = new Span(string.IsNullOrEmpty(text) ? " " : text) { FontSize = isHeader ? 9 : 8 };
            if (isHeader) span.FontWeight = FontWeights.Bold;
            var paragraph = new Paragraph { TextAlignment = isHeader ? RadTextAlignment.Center : RadTextAlignment.Left };
            paragraph.Inlines.Add(span);
            var cell = new TableCell { Background = background, PreferredWidth = new TableWidthUnit((float)column.ActualWidth) };
            cell.Blocks.Add(paragraph);
            return cell;
        }
    }
}
