/*
 * Subscribes observers under an int id; unsubscribing takes only that id.
 */
namespace EldeRex.Sketch.SketchCam
{
    public interface ISketchCamStateObservable
    {
        void Subscribe(int observerId, ISketchCamStateObserver observer);
        void Unsubscribe(int observerId);
    }
}
