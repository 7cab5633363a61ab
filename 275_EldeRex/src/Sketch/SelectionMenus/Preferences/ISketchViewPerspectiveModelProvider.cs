/*
 * Supplies a SketchViewPerspectiveModel on request.
 */
namespace EldeRex.Sketch.SelectionMenus.Preferences
{
    public interface ISketchViewPerspectiveModelProvider
    {
        SketchViewPerspectiveModel ProvidePerspectiveModel();
    }
}
