/*
 * Observer told which SketchCamStateId, Corner1 or Corner2, changed.
 */
namespace EldeRex.Sketch.SketchCam
{
    public enum SketchCamStateId
    {
        Corner1,
        Corner2
    };

    public interface ISketchCamStateObserver
    {
        void StateChanged(SketchCamStateId stateId);
    }
}
