/*
 * Framer that also accepts a room plus beam reference lines as a floor section.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IBeamBlockFramer : IFramer, IAlgorithm
    {
        void AddFloorSection(Room mainGroup, RefLines beams);
    }
}
