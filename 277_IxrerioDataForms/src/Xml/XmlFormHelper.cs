/*
 * Counts the children of the estimate document's IMAGES element whose filterID attribute matches
 * the folder id, ignoring case. A null or empty folder id, or a missing IMAGES element, gives
 * zero. Every child is checked by walking siblings from the first one.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.Forms.Xml
{
    internal static class XmlFormHelper
    {
        public static int GetImageCount(Document estimateDocument, string folderId)
        {
            var images = EstPathInterface.GetElementFromDoc(estimateDocument, "IMAGES");
            var image = images?.FirstChild;
            var numOfImages = 0;

            if (!string.IsNullOrEmpty(folderId))
            {
                while (image != null)
                {
                    if (image.GetStringAttribute(XMLTagStrings.GetTag("filterID")).Equals(folderId, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        numOfImages++;
                    }
                    image = image.NextSib;
                }
            }

            return numOfImages;
        }
    }
}
