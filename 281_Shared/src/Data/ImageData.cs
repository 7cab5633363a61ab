/*
 * Holds one image's metadata and its byte content: the raw image, thumbnail and annotation. ID
 * starts as UnsetImageId (-1) until a real ID is assigned. The other -1 constants and
 * DefaultImageType are defaults declared here for other code.
 */
using Core.Sys;

namespace Shared.Data
{
    public class ImageData
    {
        public const int UnsetImageId = -1;

        public const int DefaultGrpId = -1;
        public const int DefaultIndex = -1;
        public const string DefaultImageType = "XS_IMG";

        public int ID { get; set; } = UnsetImageId;
        public string Name { get; set; }
        public string Description { get; set; }
        public string TakenBy { get; set; }
        public string MobileProjectPath { get; set; }
        public XWDateTime DateTaken { get; set; }
        public byte[] RawImage { get; set; }
        public byte[] Thumbnail { get; set; }
        public byte[] RawAnnotation { get; set; }
    }
}
