/*
 * Lets code show, hide or clear an indicator of network activity.
 */
namespace Shared.Networking.Config
{ 
    public interface INetworkActivity
    {
        bool IsNetworkActivityVisible { get; set; }

        void ClearNetworkActivity();
    }
}
