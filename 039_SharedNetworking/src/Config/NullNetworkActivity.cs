/*
 * INetworkActivity that shows nothing: the flag always reads false, and setting or clearing it has
 * no effect.
 */
namespace Shared.Networking.Config
{
    public class NullNetworkActivity : INetworkActivity
    {

        public bool IsNetworkActivityVisible
        {
            get { return false; }
            set { }
        }
        public void ClearNetworkActivity()
        {
        }
    }
}
