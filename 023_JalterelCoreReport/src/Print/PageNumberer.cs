/*
 * Page event handler that writes a footer line at the bottom right of every page. It places a
 * template holding the total page count, then to its left the resource text for the current page,
 * then further left the page's section name in upper-case italics. The total is not known until
 * the end, so the template is filled once in OnCloseDocument, and that content appears wherever it
 * was placed. OnSectionIndexed must record a page's section name before that page ends for the
 * name to show.
 */
using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Report.Print
{
    public class PageNumberer : PdfPageEventHelper
    {
        private readonly BaseFont _font = BaseFont.CreateFont(BaseFont.HELVETICA, "Cp1252", BaseFont.EMBEDDED);
        private readonly BaseFont _italicFont = BaseFont.CreateFont(BaseFont.HELVETICA_OBLIQUE, "Cp1252", BaseFont.EMBEDDED);
        private PdfTemplate _pageNumberingTemplate;
        private Dictionary<uint, string> _sectionIndex = new Dictionary<uint, string>();
        private const float _fontSize = 12;
        private const float _pageNumberingRight = 30f;
        private const float _pageNumberingBottom = 30f;
        private const float _templateVerticalOffset = 4.8f;

        /// <summary>
        /// Registering the same page number again replaces its description, so the last call wins.
        /// </summary>
        public void OnSectionIndexed(uint pageNumber, string sectionDesc)
        {
            if (!_sectionIndex.ContainsKey(pageNumber))
                _sectionIndex.Add(pageNumber, sectionDesc);
            else
                _sectionIndex[pageNumber] = sectionDesc;
        }

        public override void OnOpenDocument(PdfWriter writer, Document document)
        {
            // The template is sized to fit "999" at 12 pt, so totals of up to three digits fit.
            float rightSideColumnWidth = _font.GetWidthPoint("999", _fontSize);
            _pageNumberingTemplate = writer.DirectContent.CreateTemplate(rightSideColumnWidth, 14.4f);
            _pageNumberingTemplate.SetFontAndSize(_font, _fontSize);
        }

        public override void OnEndPage(PdfWriter writer, Document pdfDocument)
        {
            PdfContentByte cb = writer.DirectContent;
            cb.SaveState();
            cb.SetFontAndSize(_font, _fontSize);

            //we're reusing a template here again to preserve document header/footer sizes across secs
            var x = pdfDocument.Right - _pageNumberingRight - _pageNumberingTemplate.Width;
            cb.AddTemplate(_pageNumberingTemplate, x, _pageNumberingBottom - _templateVerticalOffset);

            //left of the page counter we draw the section name in order of page numbering
            uint currentPage = (uint)writer.CurrentPageNumber;
            string pageLeftAlignedText = RS.RES_TOK_95900(currentPage);
            // The page text is placed so that it ends exactly at the template's left edge.
            float leftSideCreep = x - _font.GetWidthPoint(pageLeftAlignedText, _fontSize);

            cb.BeginText();
            cb.ShowTextAligned(Element.ALIGN_LEFT, pageLeftAlignedText, leftSideCreep, _pageNumberingBottom, 0);
            string sectionName = _sectionIndex.ContainsKey(currentPage) ? _sectionIndex[currentPage].ToUpper() : "";
            // A 20-point gap separates the section name from the page text; a page with no indexed
            // section draws an empty string.
            float sectionNameCreep = leftSideCreep - 20f - _font.GetWidthPoint(sectionName, _fontSize);

            //italicize the menu item name font
            cb.SetFontAndSize(_italicFont, _fontSize);
            cb.ShowTextAligned(Element.ALIGN_LEFT, sectionName, sectionNameCreep, _pageNumberingBottom, 0);
            cb.EndText();

            cb.RestoreState();
        }

        public override void OnCloseDocument(PdfWriter writer, Document pdfDocument)
        {
            _pageNumberingTemplate.BeginText();
            // At close the writer's current page number is one past the last page, hence the minus
            // one. The text sits 4.8 points up inside the template, which was placed 4.8 points
            // lower, so its baseline lands at 30 like the rest of the footer.
            _pageNumberingTemplate.ShowTextAligned(Element.ALIGN_LEFT, (writer.CurrentPageNumber - 1).ToString(), 0, _templateVerticalOffset, 0);
            _pageNumberingTemplate.EndText();
        }
    }
}
