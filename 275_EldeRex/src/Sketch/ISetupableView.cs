/*
 * Paired setup and teardown hooks for a view.
 */
namespace EldeRex.Sketch
{
    public interface ISetupableView
    {
        void OnSetupView();
        void OnTeardownView();
    }
}
