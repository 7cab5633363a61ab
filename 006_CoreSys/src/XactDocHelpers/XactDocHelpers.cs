/*
 * Loads zipped XactDoc bytes and re-parses the document's DOM text as an XDocument, returning a
 * failed Result when Load reports false.
 */
using System.Xml.Linq;
using Core.Sys.NoRes;
using Core.Sys.GarraLix;

namespace Core.Sys.XactDocHelpers
{
    public static class XactDocHelpers
    {
        public static Result<XDocument> ToXDocument(this byte[] zippedXactDoc) {
            var xDoc = new XactDoc();
            if (!xDoc.Load(zippedXactDoc, true))
                return Result<XDocument>.Fail();
            return Result<XDocument>.OK(XDocument.Parse(xDoc.GetDOM().ToString()));
        }
    }
}
