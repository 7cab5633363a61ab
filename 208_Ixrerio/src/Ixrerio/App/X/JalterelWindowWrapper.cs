/*
 * Binds the window base to its presenter and model types for JalterelWindow.
 */
using Core.UI;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;

namespace Ixrerio.App.X
{
    public class JalterelWindowWrapper : WindowBase<JalterelWindowPresenter, JalterelWindowModel>
    {
        public JalterelWindowWrapper()
        { }
    }
}
