using Core.Sys;

namespace Sketch.MP.Settings
{
    /// <summary>
    /// The model of a settings page that PreferencePagePresenter&lt;M&gt; works on (written for this
    /// build: the tree lacks it; every settings model of this part implements it).
    /// </summary>
    public interface IPreferenceModel : IModel
    {
    }
}
