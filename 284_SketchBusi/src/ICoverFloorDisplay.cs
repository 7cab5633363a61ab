/*
 * Draws flooring cuts for a room on a level, optionally for one child, bounded by the lo and hi
 * points.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public interface ICoverFloorDisplay
    {
        void DisplayFlooringCutsInRoom(Document pDoc, DisplayParams dp, Level pLevel, int drawingLevel, SktID? specificChild, bool carpetDisplayShift, eFlooringDisplay carpetDisplay, PointD lo, PointD hi);
    }
}
