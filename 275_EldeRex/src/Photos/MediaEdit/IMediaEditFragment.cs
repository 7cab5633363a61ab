/*
 * Receives a MediaEditToolbar to set up, and the int ids of tools that are clicked.
 */
namespace EldeRex.Photos.MediaEdit
{
    public interface IMediaEditFragment
    {
        void SetupBottomToolbar(MediaEditToolbar bottomToolbar);
        void OnToolClicked(int toolId);
    }
}
