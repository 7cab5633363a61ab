/*
 * Keeps state observers keyed by an integer id and a list of HUD objects, seeded with one corner
 * marker at construction, and passes each viewport resize to every HUD object.
 */
using System.Collections.Generic;

namespace EldeRex.Sketch.SketchCam
{
    public class SketchCamStateMachine : ISketchCamStateObservable
    {
        private readonly Dictionary<int, ISketchCamStateObserver> stateObservers;
        private readonly List<ISketchCamHUDObject> HUDObjects;

        public SketchCamStateMachine()
        {
            stateObservers = new Dictionary<int, ISketchCamStateObserver>();
            HUDObjects = new List<ISketchCamHUDObject>();
            InitializeHUDObjects();
        }

        public void ViewportResized(int width, int height)
        {
            foreach(ISketchCamHUDObject hudObject in HUDObjects)
            {
                hudObject.ViewportResized(width, height);
            }
        }

        /// <summary>
        /// Dictionary.Add throws when the id is already subscribed, so an id must be unsubscribed
        /// before reuse.
        /// </summary>
        public void Subscribe(int observerId, ISketchCamStateObserver observer)
        {
            stateObservers.Add(observerId, observer);
        }

        /// <summary>
        /// An unknown id is ignored rather than throwing.
        /// </summary>
        public void Unsubscribe(int observerId)
        {
            if(stateObservers.ContainsKey(observerId))
            {
                stateObservers.Remove(observerId);
            }
        }

        /// <summary>
        /// Each further call adds another corner marker beside the one the constructor added.
        /// </summary>
        public void InitializeHUDObjects()
        {
            SketchCamHUDCornerMarker cornerMarker = new SketchCamHUDCornerMarker();
            HUDObjects.Add(cornerMarker);
        }
    }
}
