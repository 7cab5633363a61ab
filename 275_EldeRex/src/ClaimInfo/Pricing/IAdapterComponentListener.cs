/*
 * Click callback that names the adapter, a component id and the row position.
 */
using Android.Widget;

namespace EldeRex.ClaimInfo.Pricing
{
    public interface IAdapterComponentListener
    {
        void OnClick(BaseAdapter adapter, int componentId, int position);
    }
}
