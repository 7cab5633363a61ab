/*
 * Void callback type whose only argument is a ProgressFormPresenter.
 */
using Core.MP.Presenter.UI;

namespace Core.MP.Model.UI
{
    public delegate void ProgressFormShowDelegate(ProgressFormPresenter progressFormPresenter);
}
