/*
 * Single callback for the end of a sketch touch-up.
 */
namespace EldeRex.Sketch
{
    public interface ISketchTouch
    {
        void SketchTouchUpEnd();
    }
}
