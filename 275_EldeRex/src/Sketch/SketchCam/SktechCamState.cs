/*
 * Declares an empty SktechCamState class with only a parameterless constructor.
 */
namespace EldeRex.Sketch.SketchCam
{
    class SktechCamState
    {
        public SktechCamState()
        {
        }
    }
}
