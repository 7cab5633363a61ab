/*
 * Callback that receives the XactEditTextWithButton whose button was clicked.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenEditTextWithButtonListener
    {
        void OnButtonClick(XactEditTextWithButton view);
    }
}
