/*
 * Id and StateType are read-only; title, visibility and view id are settable.
 */
namespace Ixdalor.Helpers.States
{
    public interface IState
    {
        string Id { get; }
        string Title { get; set; }
        StateType StateType { get; }
        bool Visible { get; set; }
        int ViewId { get; set; }
    }
}
