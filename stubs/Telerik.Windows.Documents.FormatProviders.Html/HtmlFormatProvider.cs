// Stand-in for Telerik's HtmlFormatProvider, for this project: writes each paragraph of a
// RadDocument as a <p> element of HTML-encoded text, as a fragment or inside a whole page as the
// export settings say.
using System.Net;
using System.Text;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlFormatProvider
    {
        public HtmlExportSettings ExportSettings { get; set; } = new HtmlExportSettings();

        public string Export(RadDocument document)
        {
            var body = new StringBuilder();
            foreach (string paragraph in document.Paragraphs)
            {
                body.Append("<p>").Append(WebUtility.HtmlEncode(paragraph)).Append("</p>");
            }

            if (ExportSettings != null && ExportSettings.DocumentExportLevel == DocumentExportLevel.Fragment)
            {
                return body.ToString();
            }
            return "<!DOCTYPE html><html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title></title></head><body>"
                + body + "</body></html>";
        }
    }
}
