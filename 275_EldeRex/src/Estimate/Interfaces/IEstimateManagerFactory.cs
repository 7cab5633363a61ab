/*
 * Builds an IEstimateManager for a SelectedEstimateView from preferences, a support
 * FragmentManager and a saved state Bundle.
 */
using Android.Support.V4.App;
using Ixrerio.Busi.Transfer;
using EldeRex.AndroidShared;
using EldeRex.Estimate.Interfaces;

namespace EldeRex.Estimate.Interfaces
{
    public interface IEstimateManagerFactory
    {
		IEstimateManager CreateEstimateManager(SelectedEstimateView type, Preferences prefs, FragmentManager fm, Android.OS.Bundle savedState);
    }
}
