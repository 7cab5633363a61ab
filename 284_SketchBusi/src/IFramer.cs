/*
 * Common framer contract: run on a level with optional item generation, and delete a level's items
 * for one algorithm type.
 */
using Sketch.Interface;
using Sketch.CoreInterface;

using Sketch.Data;

namespace Sketch.Busi
{
    public interface IFramer : IAlgorithm
    {
        bool Execute(Level level, bool generateItems);
        void DeleteFramingItems(Level level, AlgorithmType calc);
    }
}
