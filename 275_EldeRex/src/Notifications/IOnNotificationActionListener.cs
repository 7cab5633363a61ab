/*
 * Callback for a project message action, identified by an EstimateKeyPlus.
 */
using Ixrerio.Interface.ITables;

namespace EldeRex.Notifications
{
    public interface IOnNotificationActionListener
    {
        void OnProjectMessageAction(EstimateKeyPlus estKey);
    }
}
