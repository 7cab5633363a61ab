/*
 * Photo edit events: annotate by album id and index, delete, move to album, crop-rotate and
 * finish, plus a flag for whether annotation is showing.
 */
namespace EldeRex.Photos.MediaEdit
{
    public interface IPhotoEditListener
    {
        bool IsAnnotationShowing { get; }

        void NotifyAnnotate(string photoAlbumId, int photoIndex);

        void NotifyDelete(int photoIndex);

        void NotifyMoveToAlbum();

        void NotifyCropRotate();

        void OnFinished(int photoIndex);
    }
}
