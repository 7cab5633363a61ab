/*
 * Pairs the copy-from-project presenter and model types in a window, adding no logic of its own.
 */
namespace Ixrerio.UI.Proj
{
    using Core.UI;

    using Ixrerio.MP.Proj.Model.Project;
    using Ixrerio.MP.Proj.Presenter.Project;

    public class CopyFromProjectViewWrapper : WindowBase<CopyFromProjectPresenter, CopyFromProjectModel>
    {
        public CopyFromProjectViewWrapper()
        {
        }
    }
}
