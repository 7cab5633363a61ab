/*
 * Launches group multi-select for a group id, noting whether it is in overview.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface IListViewNavigator
    {
        void LaunchGroupMultiSelectScreen(int groupId, bool inOverview);
    }
}
