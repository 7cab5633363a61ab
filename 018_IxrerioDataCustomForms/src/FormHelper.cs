using Core.Sys;
using Core.Sys.ScaledXML;
using System;

namespace Ixrerio.Data.CustomForms
{
    internal static class FormHelper
    {
        /// <summary>
        /// Gets a count of images in the requested image folder.
        /// </summary>
        /// <returns>the number of images in the folder.</returns>
        public static int GetImageCount(Document estimateDocument, string folderId)
        {
            // FirstChild is taken straight off the IMAGES element, so the walk below visits only
            // its direct children, following sibling links.
            Element rootImageElement = EstPathInterface.GetElementFromDoc(estimateDocument, "IMAGES").FirstChild;
            int imageCount = default(int);
            // We need to filter image elements based on the incoming folderId.
            if (!string.IsNullOrEmpty(folderId))
            {
                for (Element imgElement = rootImageElement; imgElement != null; imgElement = imgElement.NextSib)
                {
                    // Folder ids match ignoring case, so "A1" and "a1" name the same folder.
                    if (imgElement.GetStringAttribute(XMLTagStrings.GetTag("filterID")).Equals(folderId, StringComparison.InvariantCultureIgnoreCase))
                        imageCount = checked(imageCount + 1);
                }
            }
            return imageCount;
        }
    }
}
