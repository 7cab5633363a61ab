/*
 * Message whose string Content is the file name passed in as xssFileName.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public class GetAttachmentCompleteMessage : GenericTinyMessage<string>
    {
        public GetAttachmentCompleteMessage(object sender, string xssFileName) : base(sender, xssFileName)
        {
        }
    }
}
