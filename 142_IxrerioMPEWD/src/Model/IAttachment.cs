/*
 * Contract for an object holding attachment state: two flags, a text and an AttachmentTypeEnum
 * kind, each both readable and writable.
 */
using Core.Data;
namespace Ixrerio.MP.EWD.Model
{
    public interface IAttachment
    {
        bool IsAttachment
        {
            get;
            set;
        }

        string AttachmentText
        {
            get;
            set;
        }

        bool IsAttached
        {
            get;
            set;
        }

        AttachmentTypeEnum AttachmentType
        {
            get;
            set;
        }
    }
}
