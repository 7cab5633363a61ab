/*
 * Single click callback that receives the XactTextView that raised the click.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenTextViewListener
    {
        void OnClick(XactTextView view);
    }
}
