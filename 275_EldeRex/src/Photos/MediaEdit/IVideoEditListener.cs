/*
 * Video edit events: delete and finish, each with an int media index.
 */
namespace EldeRex.Photos.MediaEdit
{
    public interface IVideoEditListener
    {
        void NotifyDelete(int mediaIndex);
        void OnFinished(int mediaIndex);
    }
}
