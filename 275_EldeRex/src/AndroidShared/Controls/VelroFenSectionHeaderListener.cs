/*
 * Single click callback that receives the clicked XactSectionHeader as its only argument.
 */
namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenSectionHeaderListener
    {
        void OnClick(XactSectionHeader view);
    }
}
