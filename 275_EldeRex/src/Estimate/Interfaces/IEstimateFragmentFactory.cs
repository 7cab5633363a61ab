/*
 * Creates a support Fragment for a tag string, given a Bundle of data.
 */
using Android.OS;
using Android.Support.V4.App;

namespace EldeRex.Estimate.Interfaces
{
    public interface IEstimateFragmentFactory
    {
        Fragment CreateFragment(string tag, Bundle data);
    }
}
