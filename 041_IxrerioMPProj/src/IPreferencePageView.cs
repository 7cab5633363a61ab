using Core.Sys;

namespace Ixrerio.MP.Proj
{
    /// <summary>
    /// A preference page's view, bound to its PreferencePagePresenter&lt;M&gt; through Initialize (written for this
    /// build: the tree lacks it; Ixrerio.UI.Setup's pages implement it, no caller names more than IViewControl's
    /// Initialize; as Sketch.MP.Settings' own).
    /// </summary>
    public interface IPreferencePageView<P, M> : IViewControl<P, M> where P : Presenter<M> where M : IModel
    {
    }
}
