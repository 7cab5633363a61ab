/*
 * Describes one video taken during a project: numbering and filter IDs, metadata and type strings,
 * when and by whom it was taken, position, group, source IDs, storage file name and duration.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IProjVideoDoc
    {
        int VideoNumber { get; set; }
        int ID { get; set; }
        string FilterID { get; set; }
        string InspectionVideoMetaData { get; set; }
        //Inspection media type - (VideoType) Generated via the InspectionMediaType.cs
        string Type { get; set; }
        string Desc { get; set; }
        DateTime DateTaken { get; set; }
        string TakenBy { get; set; }
        /// <summary>
        /// Heading, Latitude and Longitude are plain doubles with no range checks in the type.
        /// </summary>
        double Heading { get; set; }
        double Latitude { get; set; }
        double Longitude { get; set; }
        int GroupID { get; set; }
        string OriginalApplicationID { get; set; }
        string OriginalProjectID { get; set; }
        string S3FileName { get; set; }
        /// <summary>
        /// Int with no unit stated by the interface.
        /// </summary>
        int Duration { get; set; }
    }
}
