/*
 * Read-only pair of title text and content description for an action bar.
 */
namespace EldeRex.AndroidShared.Interfaces
{
    public interface IActionBarTitle
    {
        string Title { get; }
        string ContentDescription { get; }
    }
}
