using Core.Sys;

namespace Sketch.MP.Settings
{
    /// <summary>
    /// A settings page's view, bound to its PreferencePagePresenter&lt;M&gt; through Initialize (written for this
    /// build: the tree lacks it; Sketch.UI.Settings' pages implement it, no caller names more than IViewControl's
    /// Initialize).
    /// </summary>
    public interface IPreferencePageView<P, M> : IViewControl<P, M> where P : Presenter<M> where M : IModel
    {
    }
}
