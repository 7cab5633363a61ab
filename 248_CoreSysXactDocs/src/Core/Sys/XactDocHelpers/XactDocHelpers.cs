/*
 * Extension that loads a zipped document into an XactDoc and returns its DOM as an XDocument
 * wrapped in OK, or Fail when loading fails.
 */
using System.Xml.Linq;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

namespace Core.Sys.XactDocHelpers
{
    public static class XactDocHelpers
	{
        public static Result<XDocument> ToXDocument(this byte[] zippedXactDoc)
        {
            var xactDoc = new XactDoc();
            if (xactDoc.Load(zippedXactDoc, true))
            {
                // The DOM is turned into text and parsed again, so the returned XDocument is a
                // separate tree from the XactDoc's DOM.
                var xdoc = XDocument.Parse(xactDoc.GetDOM().ToString());
                return Result<XDocument>.OK(xdoc);
            }
            else
            {
                return Result<XDocument>.Fail();
            }
        }
    }
}
