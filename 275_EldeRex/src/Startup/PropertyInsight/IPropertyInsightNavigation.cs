/*
 * Two navigation calls: the project selection fragment or the property insight fragment.
 */
namespace EldeRex.Startup.PropertyInsight
{
    public interface IPropertyInsightNavigation
    {
        void LaunchProjectSelectionFragment();
        void LaunchPropertyInsightFragment();
    }
}
