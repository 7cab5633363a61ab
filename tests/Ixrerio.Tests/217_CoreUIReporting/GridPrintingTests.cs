/*
 * Prints a two-row GridView to PDF through GridPrinting, then reads the file back with iTextSharp
 * to check its location, its name and the text drawn on its single page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Core.UI.Reporting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using iTextSharp.text.pdf;
using Xunit;

namespace Ixrerio.Tests
{
    public class GridPrintingTests
    {
        public class Part
        {
            public string Name { get; set; }
            public int Qty { get; set; }
        }

        /// <summary>
        /// Two Part rows are bound as a list, and the Name and Qty headers the test looks for come
        /// from Part's properties.
        /// </summary>
        static GridView Grid()
        {
            var grid = new GridControl { Size = new Size(400, 300) };
            var view = new GridView();
            grid.MainView = view;
            grid.DataSource = new List<Part> { new Part { Name = "Bolt", Qty = 3 }, new Part { Name = "Nut", Qty = 10 } };
            return view;
        }

        /// <summary>
        /// Requires exactly one page and decodes its raw content stream as ISO-8859-1, one
        /// character per byte, so text drawn as PDF literal strings shows up as "(Bolt)" and the
        /// like.
        /// </summary>
        static string PageText(string pdf)
        {
            var reader = new PdfReader(pdf);
            try
            {
                Assert.Equal(1, reader.NumberOfPages);
                return Encoding.GetEncoding(28591).GetString(reader.GetPageContent(1));
            }
            finally
            {
                reader.Close();
            }
        }

        [Fact]
        public void GridIsPrintedToAPdfTableWithTitleHeadersAndRows()
        {
            string pdf = new GridPrinting { GridView = Grid() }.SendToPDF(new[] { "Parts list" }, "l26a-grid", false, true);
            try
            {
                // The file is named after the second argument plus .pdf, inside the program's temp
                // folder.
                Assert.Equal(Path.Combine(Core.Data.Paths.TempPath, "l26a-grid.pdf"), pdf);
                string text = PageText(pdf);
                foreach (string shown in new[] { "(Parts list)", "(Name)", "(Qty)", "(Bolt)", "(Nut)", "(10)" })
                    Assert.Contains(shown, text);
            }
            finally
            {
                File.Delete(pdf);
            }
        }

        [Fact]
        public void ASecondPrintOfTheSameNameGetsANumberedFile()
        {
            var printing = new GridPrinting { GridView = Grid() };
            string first = printing.SendToPDF(new[] { "Parts" }, "l26a-twice", false, true);
            string second = printing.SendToPDF(new[] { "Parts" }, "l26a-twice", false, true);
            try
            {
                Assert.NotEqual(first, second);
                // The first file still exists, so the second gets 1 appended before the extension.
                // Both files are deleted afterwards.
                Assert.EndsWith("l26a-twice1.pdf", second);
            }
            finally
            {
                File.Delete(first);
                File.Delete(second);
            }
        }
    }
}
