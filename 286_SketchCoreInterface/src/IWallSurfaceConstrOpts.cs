/*
 * Holds a wall lining choice as a layer enum plus board and finish strings.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public interface IWallSurfaceConstrOpts
    {
        LiningLayerID LiningLayer { get; set; }
        string LiningBoard { get; set; }
        string LiningFinish { get; set; }
    }
}
