/*
 * A message whose content is a checkout progress report, with that report's estimate key exposed
 * directly.
 */
namespace Shared.Project.Checkout
{
    using TinyMessenger;
    using Ixrerio.Interface.ITables;

    public class CheckoutProgressMessage : GenericTinyMessage<CheckoutProjectModel.CheckoutProgressReport>
    {
        public CheckoutProgressMessage (object sender, CheckoutProjectModel.CheckoutProgressReport content) : base(sender, content)
        {
        }

        /// <summary>
        /// Reads through Content on every access rather than storing its own copy of the key.
        /// </summary>
        public EstimateKeyPlus EstKey
        {
            get { return this.Content.EstKey; }
        }
    }
}
