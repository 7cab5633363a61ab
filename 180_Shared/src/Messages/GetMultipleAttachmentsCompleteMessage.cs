/*
 * Message whose Content is a dictionary from string keys to a MultipleAttachmentStatus, each
 * holding a success flag and a file name for that entry.
 */
using System.Collections.Generic;
using TinyMessenger;

namespace Shared.Messages
{
    public class GetMultipleAttachmentsCompleteMessage : GenericTinyMessage<Dictionary<string, GetMultipleAttachmentsCompleteMessage.MultipleAttachmentStatus>>
    {
        public GetMultipleAttachmentsCompleteMessage(object sender, Dictionary<string, MultipleAttachmentStatus> list) : base(sender, list)
        {
        }

        public class MultipleAttachmentStatus
        {
            public bool Success;
            public string FileName;
        }
    }
}
