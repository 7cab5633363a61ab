/*
 * Loads compressed document bytes and parses the text of its DOM into an XDocument. A failed load
 * returns a failed Result, while invalid XML makes XDocument.Parse throw.
 */
namespace Core.Sys.XactDocHelpers
{
    using System.Xml.Linq;

    public static class XactDocHelpers
    {
        public static Result<XDocument> ToXDocument(this byte[] zippedXactDoc)
        {
            XactDoc xactDoc = new XactDoc();

            if (!xactDoc.Load(zippedXactDoc, compressed: true))
            {
                return Result<XDocument>.Fail();
            }

            return Result<XDocument>.OK(XDocument.Parse(xactDoc.GetDOM().ToString()));
        }
    }
}
