/*
 * A message that passes its sender and estimate key unchanged to the shared project message base.
 */
namespace Shared.Project.Checkout
{
    using Shared.Messages;
    using TinyMessenger;
    using Ixrerio.Interface.ITables;

    public class CheckoutCompleteMessage : BaseProjectMessage
    {
        public CheckoutCompleteMessage(object sender, EstimateKeyPlus estKey) : base(sender, estKey)
        {
        }
    }
}
