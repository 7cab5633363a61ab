using Core.UI;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;

namespace Ixrerio.UI.WizardPrefs
{
    /// <summary>
    /// Closes the generic window base over the staircase reference window's presenter and model, so
    /// ReferenceWindow.xaml's root element can name a non-generic class. Written from its callers
    /// (ReferenceWindow.xaml and ReferenceWindow.xaml.cs, whose IViewControl Initialize is
    /// WindowBase's), like SketchStaircaseRefWinWrapper beside it; no part held it.
    /// </summary>
    public class ReferenceWindowNewWrapper : WindowBase<StaircaseRefWinPresenter, StaircaseRefWinModel>
    {
    }
}
