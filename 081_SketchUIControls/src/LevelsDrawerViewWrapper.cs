namespace Sketch.UI.Controls
{
    using Core.UI;
    using Sketch.Interface;
    using Sketch.MP.Presenter;

    /// <summary>
    /// Wrapper to affiliate that the LevelsDrawer usercontrol respects all the rules of an
    /// MVP windowbase.
    /// </summary>
    public class LevelsDrawerViewWrapper 
        : WindowBase<LevelsDrawerPresenter, MP.Model.LevelsDrawerModel>
    {
    }

}
