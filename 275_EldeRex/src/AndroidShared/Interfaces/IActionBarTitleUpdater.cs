/*
 * Single parameterless hook that asks the implementer to refresh its action bar title.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IActionBarTitleUpdater
    {
        void UpdateActionBarTitle();
    }
}
