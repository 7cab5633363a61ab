/*
 * Tool callbacks for undo, delete and an int annotation width change.
 */
namespace EldeRex.Photos.Annotations
{
    public interface IAnnotatePhotoToolsListener
    {
        void OnUndoClicked();

        void OnDeleteClicked();

        void OnAnnotationWidthChanged(int size);
    }
}
