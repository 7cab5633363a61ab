/*
 * Change callback with a nullable bool state, so null is a possible third value besides true and
 * false.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenYesNoWithMultiControlListener
    {
        void OnChange(bool? state, XactYesNoWithMultiControl sender);
    }
}
