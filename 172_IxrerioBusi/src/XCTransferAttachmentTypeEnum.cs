/*
 * Enumerates the media kinds of a transferred attachment, with Unknown for anything else.
 */
namespace Ixrerio.Busi
{
    public enum XCTransferAttachmentTypeEnum
    {
        Text,
        Image,
        Sound,
        Video,
        Unknown,
    }
}
