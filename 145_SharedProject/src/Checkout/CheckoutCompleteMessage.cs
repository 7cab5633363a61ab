/*
 * Hub message announcing a finished checkout, with the project guid as its content and the profile
 * code kept alongside.
 */
using TinyMessenger;

namespace Shared.Project.Checkout
{
    public class CheckoutCompleteMessage : GenericTinyMessage<string>
    {
        public string ProfileCode { get; private set; }

        public CheckoutCompleteMessage(object sender, string content, string profileCode) : base(sender, content)
        {
            ProfileCode = profileCode;
        }
    }
}
