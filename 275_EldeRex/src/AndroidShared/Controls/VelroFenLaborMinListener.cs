/*
 * Callbacks for an XactLaborMinEntry, where the menu callback also receives an anchor View.
 */
using Android.Views;

namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenLaborMinListener
    {
        void OnLaborMinClick(XactLaborMinEntry view);
        void OnMenuClick(XactLaborMinEntry view, View anchor);
    }
}
