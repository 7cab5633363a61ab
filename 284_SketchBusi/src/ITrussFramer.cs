/*
 * Truss roof framer: truss items per level, removal per level, and truss generation for one roof
 * together with its overbuild roofs.
 */
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public interface ITrussFramer : IFramer, IAlgorithm 
    {
        void GetTrussFramingItems(Level level, FramingItems framingItems);
        void RemovedGeneratedItems(Level level);
        void GenerateTrusses(StdRoof2 roof, StdRoof2s overbuildRoofs);
    }
}
