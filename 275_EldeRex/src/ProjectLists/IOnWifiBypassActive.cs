/*
 * Single parameterless call that resets the wifi bypass on stop, with no scope.
 */
namespace EldeRex.ProjectLists
{
    public interface IOnWifiBypassActive
    {
        void ResetWifiBypassOnStop();
    }
}
