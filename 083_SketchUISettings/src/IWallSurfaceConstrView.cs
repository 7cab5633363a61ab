using Sketch.CoreInterface;

namespace Sketch.UI.Settings
{
    /// <summary>
    /// The wall-surface settings page as an options view: hands out and takes the lining options (written for this
    /// build: the tree lacks it; SketchWallSurfaceOptsCtrl implements it, with the members it holds for it).
    /// </summary>
    public interface IWallSurfaceConstrView
    {
        IWallSurfaceConstrOpts GetOpts();
        void SetFields(IWallSurfaceConstrOpts opts);
    }
}
