/*
 * Passes notification checkout requests unchanged to the global sync queue's static enqueue
 * method.
 */
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.Notifications
{
    public class CheckoutFromNotification : IEnqueueCheckout
    {
        public void EnqueueCheckoutTask(string guid, string profileCode)
        {
            GlobalSyncQueue.EnqueueCheckoutTask(guid, profileCode);
        }
    }
}
