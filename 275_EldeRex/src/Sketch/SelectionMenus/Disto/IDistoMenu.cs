/*
 * Menu updates: refresh, connected, disconnected, failed, and connecting shown at a position.
 */
namespace EldeRex.Sketch.SelectionMenus.Disto
{
    public interface IDistoMenu
    {
        void RefreshList();
        void DistoConnected();
        void DistoDisconnected();
        void DistoFailedToConnect();
        void ShowDistoConnecting(int pos);
    }
}
