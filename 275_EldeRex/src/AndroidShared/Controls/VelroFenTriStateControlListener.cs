/*
 * Change callback that passes only the XactTriStateControl sender, so any new state must be read
 * from it.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenTriStateControlListener
    {
        void OnChange(XactTriStateControl sender);
    }
}
