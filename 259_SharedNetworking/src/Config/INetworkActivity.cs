/*
 * Exposes a settable flag for whether network activity is shown, plus a method that clears it.
 */
namespace Shared.Networking.Config
{ 
    public interface INetworkActivity
    {
        bool IsNetworkActivityVisible { get; set; }

        void ClearNetworkActivity();
    }
}
