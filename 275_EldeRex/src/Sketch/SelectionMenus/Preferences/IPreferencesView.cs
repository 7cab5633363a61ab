/*
 * Single request to refresh the preferences list.
 */
namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public interface IPreferencesView
    {
        void RefreshList();
    }
}
