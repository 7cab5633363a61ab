/*
 * Hub message carrying one checkout progress report, plus the profile code of the checkout that
 * report belongs to.
 */
using TinyMessenger;

namespace Shared.Project.Checkout {
    public class CheckoutProgressMessage : GenericTinyMessage<CheckoutProjectModel.CheckoutProgressReport> {
        public string ProfileCode { get; private set; }

        public CheckoutProgressMessage(object sender, CheckoutProjectModel.CheckoutProgressReport content, string profileCode) : base(sender, content) {
            ProfileCode = profileCode;
        }
    }
}
