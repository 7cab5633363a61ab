using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// The model of a preferences page that PreferencePagePresenter&lt;M&gt; works on (written for this build: the
    /// tree lacks it). The pages' models implement it; nothing is called through it, so it only marks them.
    /// </summary>
    public interface IPreferenceModel : IModel
    {
    }
}
