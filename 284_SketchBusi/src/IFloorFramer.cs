/*
 * Floor framer: rooms with reference lines are added as sections, optionally as landings, and each
 * part kind is requested into a caller-supplied collection with an int result.
 */
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public interface IFloorFramer : IFramer, IAlgorithm 
    {
        int GetJoists(FramingItems framingItems);
        int GetRimBoards(FramingItems framingItems);
        int GetCrossBeams(FramingItems framingItems);
        int GetSillPlates(FramingItems framingItems );

        void AddFloorSection(Room room, RefLines refLines);
        void AddFloorSection(Room room, RefLines refLines, bool doLanding);
    }
}
