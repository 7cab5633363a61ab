/*
 * Copies a project video document onto another by plain assignment of its scalar fields: number,
 * IDs, capture details, location, duration, group, origin IDs and S3FileName.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Project.ProjDoc;

    public static class ProjVideoDocExtensions
    {
        public static void CopyTo(this IProjVideoDoc source, IProjVideoDoc dest, bool copyToIncludeExternalId = true)
        {
            dest.VideoNumber = source.VideoNumber;
            dest.ID = source.ID;
            dest.FilterID = source.FilterID;
            dest.InspectionVideoMetaData = source.InspectionVideoMetaData;
            dest.Type = source.Type;
            dest.Desc = source.Desc;
            dest.DateTaken = source.DateTaken;
            dest.TakenBy = source.TakenBy;
            dest.Heading = source.Heading;
            dest.Latitude = source.Latitude;
            dest.Longitude = source.Longitude;
            dest.Duration = source.Duration;
            dest.GroupID = source.GroupID;
            // The origin IDs and S3FileName carry over, so a copy points to the same original
            // project and stored file name as its source.
            dest.OriginalApplicationID = source.OriginalApplicationID;
            dest.OriginalProjectID = source.OriginalProjectID;
            dest.S3FileName = source.S3FileName;
        }
    }
}
