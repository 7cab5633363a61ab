
/*
 * Enumerates the kinds of attachment: annotation, thumbnail, image and video.
 */
namespace Ixrerio.Busi
{
    public enum AttachmentType
    {
        ANNOTATION,
        THUMBNAIL,
        IMAGE,
        VIDEO
    }
}
