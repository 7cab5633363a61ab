/*
 * Pushes a title string chosen by the caller onto the implementer's action bar.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface ISetActionBarTitle
    {
        void SetActionBarTitle(string title);
    }
}
