/*
 * Callback that receives a Perspective value.
 */
namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public interface IPerspectiveChangeListener
    {
        void OnPerspectiveChanged(Perspective perspective);
    }
}
