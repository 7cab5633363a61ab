/*
 * Callback told whether the done-selection state is now visible.
 */
namespace EldeRex.Sketch
{
    public interface IDoneSelectionStateListener
    {
        void OnDoneSelectionStateChange(bool visible);
    }
}
