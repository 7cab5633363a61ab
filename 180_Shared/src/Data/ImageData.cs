using Core.Sys;

namespace Shared.Data
{
    /// <summary>
    /// An actual image representation; all content plus metadata
    /// </summary>
    public class ImageData
    {
        #region MagicConstants

        /// <summary>
        /// An "empty"/unset id
        /// </summary>
        public const int UnsetImageId = -1;
        /// <summary>
        /// Default Grouping Id (used in XS_IOS and XS_IMG); Won't be shown unless there are images without any grouping
        /// </summary>
        public const int DefaultGrpId = -1;
        /// <summary>
        /// Default Index (used in XS_IOS and XS_IMG); Won't be shown unless there are images without any grouping
        /// </summary>
        public const int DefaultIndex = -1;
        /// <summary>
        /// Default Image Type; used anywhere we have images, but no file type associated with the image
        /// </summary>
        public const string DefaultImageType = "XS_IMG";

        #endregion MagicConstants

        #region InspectionOverview Data

        /// <summary>
        /// UnsetImageId marks an ID that has not been assigned.
        /// </summary>
        public int ID { get; set; } = UnsetImageId;
        public string Name { get; set; }
        public string Description { get; set; }
        public string TakenBy { get; set; }
        public string MobileProjectPath { get; set; }
        public XWDateTime DateTaken { get; set; }
        /// <summary>
        /// RawImage, Thumbnail and RawAnnotation stay null until set; no constructor fills them.
        /// </summary>
        public byte[] RawImage { get; set; }
        public byte[] Thumbnail { get; set; }
        public byte[] RawAnnotation { get; set; }

        #endregion InspectionOverview Data

        #region Constructor
        public ImageData()
        {
        }
        #endregion Constructor
    }
}
