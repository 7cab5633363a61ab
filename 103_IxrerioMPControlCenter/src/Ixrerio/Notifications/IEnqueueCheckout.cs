/*
 * Queues a checkout task for the item named by a guid and a profile code.
 */
namespace Ixrerio.Notifications
{
    public interface IEnqueueCheckout
    {
        void EnqueueCheckoutTask(string guid, string profileCode);
    }
}
