/*
 * Unpacks a checkout error message into its sending checkout model and its project exception; each
 * as cast gives null if the type differs.
 */
using Shared.Project;
using Shared.Project.Checkout;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class ErrorCheckoutInfo
    {
        public ProjectException ProjectException { get; }

        public CheckoutProjectModel CheckoutModel { get; }

        public ErrorCheckoutInfo(ErrorCheckingProjectOutMessage message)
        {
            CheckoutModel = message.Sender as CheckoutProjectModel;
            ProjectException = message.Content as ProjectException;
        }
    }
}
