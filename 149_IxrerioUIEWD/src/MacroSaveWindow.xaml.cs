/*
 * Gives the macro save window the generic window base, bound to the macro save presenter and
 * model, with no members of its own.
 */
using Core.UI;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.EWD.Presenter.Macro;

namespace Ixrerio.UI.EWD
{
    public class MacroSaveViewWindow : WindowBase<MacroSavePresenter, MacroSaveModel>
    {
    }
}
