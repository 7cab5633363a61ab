/*
 * HUD object with int position and size that is told when the viewport is resized.
 */
namespace EldeRex.Sketch.SketchCam
{
    public interface ISketchCamHUDObject
    {
        int X { get; }
        int Y { get; }
        int Width { get; }
        int Height { get; }

        void ViewportResized(int Width, int Height);
    }
}
