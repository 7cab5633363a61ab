/*
 * Copies one project image document onto another while dest keeps its own nested objects. Scalar
 * fields are assigned directly. The annotation collection and the three image references (main,
 * annotation, thumbnail) are copied into the instances dest already holds. The
 * copyToIncludeExternalId flag is passed unchanged to the three image-reference copies, and the
 * collection move helpers call this with false.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Pricelist.Extensions;
    using Project.ProjDoc;

    public class ProjImageDocConstants
    {
        public const string IMAGE_ORDER_DELIM = "-";
    }

    public static class ProjImageDocExtensions
    {
        public static void CopyTo(this IProjImageDoc source, IProjImageDoc dest, bool copyToIncludeExternalId = true)
        {
            dest.ImageNumber = source.ImageNumber;
            dest.ID = source.ID;
            dest.FilterID = source.FilterID;
            dest.FromPhotoReport = source.FromPhotoReport;
            dest.IsGeneric = source.IsGeneric;
            dest.ImageType = source.ImageType;
            dest.InspectionImageMetaData = source.InspectionImageMetaData;
            dest.Type = source.Type;
            dest.Desc = source.Desc;
            dest.DateTaken = source.DateTaken;
            // Copies into dest's existing annotation collection rather than assigning the source's
            // collection reference to dest.
            source.AnnotationCollection.CopyTo(dest.AnnotationCollection);
            dest.TakenBy = source.TakenBy;
            dest.ExcludeFromReports = source.ExcludeFromReports;
            dest.Xscale = source.Xscale;
            dest.Yscale = source.Yscale;
            dest.Heading = source.Heading;
            dest.Latitude = source.Latitude;
            dest.Longitude = source.Longitude;
            dest.GroupID = source.GroupID;
            dest.MeasurementID = source.MeasurementID;
            dest.TextureID = source.TextureID;
            // Only these three calls receive copyToIncludeExternalId; every other field is copied
            // the same way whatever the flag holds.
            source.ImageReference.CopyTo(dest.ImageReference, copyToIncludeExternalId);
            source.AnnotationImageReference.CopyTo(dest.AnnotationImageReference, copyToIncludeExternalId);
            source.ThumbnailImageReference.CopyTo(dest.ThumbnailImageReference, copyToIncludeExternalId);
        }
    }
}
