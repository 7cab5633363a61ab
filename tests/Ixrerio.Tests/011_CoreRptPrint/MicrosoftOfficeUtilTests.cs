/*
 * Tests report printing helpers. Converting an Office file where Word is not installed reports
 * ConversionNotSupported and leaves the destination null. The table-of-contents footer places its
 * date box left of the page marker. A PDF page started through PDFRender keeps a named destination
 * without printing its number. Temporary files are created under the temp folder and deleted in
 * finally blocks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Core.Rpt.Data;
using Core.Rpt.Print;
using iTextSharp.text.pdf;
using Xunit;

namespace Ixrerio.Tests
{
    public class MicrosoftOfficeUtilTests
    {
        [Fact]
        public void WordFileIsNotConvertedWhereWordIsNotInstalled()
        {
            // A random file name keeps runs apart; the content is not a real document, because the
            // conversion is expected to stop before reading it.
            string source = Path.Combine(Path.GetTempPath(), "l26a-office-" + Path.GetRandomFileName() + ".docx");
            File.WriteAllText(source, "not really a document");
            try
            {
                string destination = null;
                Assert.False(MicrosoftOfficeUtil.IsWordInstalled);
                Assert.Equal(PdfConversionResult.ConversionNotSupported, MicrosoftOfficeUtil.ConvertOfficeFileToPdf(source, ref destination));
                Assert.Null(destination);
            }
            finally
            {
                File.Delete(source);
            }
        }

        [Fact]
        public void TheContentsFooterDateEndsLeftOfThePageMarker()
        {
            var entries = TableOfContents.GetAllTableOfContents(new Section { TableContent = true, ContentsEntry = "PL|C|Roof" });
            var toc = new TableOfContents(entries, 11F, 8.5F, new List<Color>(), new List<Font>());
            toc.CreateTableContents("en-US");

            // Tokens are found by value: the page marker "i" and the date text starting with "PL -
            // "; the date's right edge, Left plus Width, must not pass the marker's Left.
            var tokens = toc.Pages[0].Tokens;
            TokenPO marker = tokens.Single(t => t.CurrentValue == "i");
            TokenPO date = tokens.Single(t => t.CurrentValue != null && t.CurrentValue.StartsWith("PL - "));
            Assert.True(date.Left + date.Width <= marker.Left, "date box ends at " + (date.Left + date.Width));
        }

        [Fact]
        public void APdfPageKeepsItsDestinationWithoutPrintingItsNumber()
        {
            string file = Path.Combine(Path.GetTempPath(), "pdf-render-" + Path.GetRandomFileName() + ".pdf");
            var render = new PDFRender(null, 8.5F, 11F, null) { FileName = file };
            try
            {
                // StartPage is non-public, so it is invoked by reflection; the empty Page gives
                // Save one page to write.
                typeof(PDFRender).GetMethod("StartPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(render, new object[] { new Page() });
                Assert.True(render.Save());
                var reader = new PdfReader(file);
                // In PDF content a printed 0 would appear as the text literal "(0)"; it must be
                // absent from page 1 while the named destination "0" exists.
                Assert.DoesNotContain("(0)", Encoding.ASCII.GetString(reader.GetPageContent(1)));
                Assert.True(SimpleNamedDestination.GetNamedDestination(reader, false).ContainsKey("0"));
            }
            finally
            {
                render.Dispose();
                File.Delete(file);
            }
        }
    }
}
