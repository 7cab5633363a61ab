/*
 * Single parameterless call that resets an assigned-scope wifi bypass on stop.
 */
namespace EldeRex.ProjectLists
{
    public interface IOnAssignedWifiBypassActive
    {
        void AssignedScopeResetWifiBypassOnStop();
    }
}
