/*
 * Wraps an image's address. The shared FailedImageResource points to FailedImage.jpg in the temp
 * folder and stands for any image that couldn't be made.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources
{
    using System;
    using System.IO;

    public class ImageResource
    {
        public static ImageResource FailedImageResource { get; } = new ImageResource
        {
            Src = new Uri(Path.Combine(Path.GetTempPath(), "FailedImage.jpg"))
        };

        public Uri Src { get; set; }
    }
}
