/*
 * Supplies an ISelectionStateHandler on request.
 */
namespace EldeRex.Photos.MediaList
{
    public interface ISelectionStateHandlerProvider
    {
        ISelectionStateHandler GetSelectionStateHandler();
    }
}
