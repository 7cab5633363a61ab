/*
 * Exposes a read-only CoverageNavigator to whoever holds the provider.
 */
namespace EldeRex.ClaimInfo.Coverages
{
    public interface ICoverageNavigatorProvider
    {
		CoverageNavigator CoverageNavigator { get; }
    }
}
