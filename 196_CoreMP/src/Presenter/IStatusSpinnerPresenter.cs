/*
 * Read-only status message text and a flag for whether it shows.
 */
namespace Core.MP.Presenter
{
    public interface IStatusSpinnerPresenter
    {
        bool IsStatusMessageVisible { get; }
        string StatusMessage { get; }
    }
}
