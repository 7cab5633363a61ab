/*
 * Sketch menu view: refresh, errors, edit by name and id, delete confirmation and document change.
 */
namespace EldeRex.Sketch.SelectionMenus.Sketches
{
    public interface ISketchMenu
    {
        void RefreshList();
        void ShowError(string error);
        void ShowEditSketch(string name, long id);
        void ShowDeleteConfirmation(long id);
        void DocumentChanged();
    }
}
