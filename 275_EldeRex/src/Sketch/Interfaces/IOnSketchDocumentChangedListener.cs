/*
 * Parameterless callback raised when the sketch document changes.
 */
namespace EldeRex.Sketch.Interfaces
{
    public interface IOnSketchDocumentChangedListener
    {
        void OnSketchDocumentChanged();
    }
}
