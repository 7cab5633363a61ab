/*
 * Staircase framer that returns rough stringers, risers and treads as separate item sets.
 */
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IStaircaseFramer : IFramer, IAlgorithm
    {
        FramingItems GetRoughStringers();
        FramingItems GetRisers();
        FramingItems GetTreads();
    }
}
