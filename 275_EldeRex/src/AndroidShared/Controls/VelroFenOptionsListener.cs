/*
 * Click callback from an XactOptions view that passes an integer id along with the view.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenOptionsListener
    {
        void OnClick(XactOptions view, int id);
    }
}
