/*
 * Closes the generic WindowBase over the select-statements presenter and model for the view to
 * derive from.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Presenter.Preferences;
namespace Ixrerio.UI.Setup
{
    public class SelectStatementsViewWrapper : WindowBase<SelectStatementsPresenter, SelectStatementsModel>
    {
    }
}
