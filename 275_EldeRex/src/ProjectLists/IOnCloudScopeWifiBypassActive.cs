/*
 * Single parameterless call that resets a cloud-scope wifi bypass on stop.
 */
namespace EldeRex.ProjectLists
{
    public interface IOnCloudScopeWifiBypassActive
    {
        void CloudResetWifiBypassOnStop();
    }
}
