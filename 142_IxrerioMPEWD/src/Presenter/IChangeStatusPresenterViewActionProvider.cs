/*
 * Declares hooking view events to a presenter and later unhooking them.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    public interface IChangeStatusPresenterViewActionProvider
    {
        void AttachEvents(ChangeStatusPresenter presenter);
        void DetachEvents();
    }
}
