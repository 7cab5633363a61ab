/*
 * Metadata for a captured image: type, description, who took it and when, scale, heading,
 * position, group and measurement ids, and texture. It also holds annotations and external
 * references for the image, its annotation image and thumbnail. DateTaken is a non-nullable
 * DateTime, so an unset value reads as DateTime.MinValue.
 */
using System;


namespace Jalterel.Core.Pricelist
{
    public interface IImageDoc
    {
        string Type { get; set; }
        string Desc { get; set; }
        DateTime DateTaken { get; set; }
        IAnnotationCollectionDoc AnnotationCollection { get; }
        string TakenBy { get; set; }
        bool ExcludeFromReports { get; set; }
        double Xscale { get; set; }
        double Yscale { get; set; }
        double Heading { get; set; }
        double Latitude { get; set; }
        double Longitude { get; set; }
        int GroupID { get; set; }
        int MeasurementID { get; set; }
        string TextureID { get; set; }
        IExtFileReference ImageReference { get; }
        IExtFileReference AnnotationImageReference { get; }
        IExtFileReference ThumbnailImageReference { get; }
    }
}
