/*
 * A smart-object message carrying an attachment id and a Url; the caller supplies the type.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SimpleMessage : SmartObjectMessage
    {
        public string AttachmentId { get; set; }
        public string Url { get; set; }

        public SimpleMessage(int type) : base(type)
        {
        }
    }
}
