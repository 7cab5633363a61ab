/*
 * Holds the image address of one room's sketch thumbnail.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System;

    public class SketchGroupingThumbnail
    {
        public Uri ThumbnailImageSrc { get; set; }
    }
}
