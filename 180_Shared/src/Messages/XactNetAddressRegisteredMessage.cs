/*
 * Message pairing a string Content with a settable XactNetAddressRegisteredSuccessfully flag,
 * which the constructor sets.
 */
using TinyMessenger;

namespace Shared.Messages
{
    public class XactNetAddressRegisteredMessage : GenericTinyMessage<string>
    {
        public bool XactNetAddressRegisteredSuccessfully { get; set; }
        public XactNetAddressRegisteredMessage(object sender, string content, bool xactNetAddressRegisteredSuccessfully) : base(sender, content) { XactNetAddressRegisteredSuccessfully = xactNetAddressRegisteredSuccessfully; }
    }
}
