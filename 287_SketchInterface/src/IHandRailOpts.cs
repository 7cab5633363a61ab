/*
 * Hand-rail options: a construction ID from Sketch.CoreEnumerations plus four part type names kept
 * as strings.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public interface IHandRailOpts
    {
        WallConstructionID HandRailingConstruction { get; set; }
        string HandRailingBalusterType { get; set; }
        string HandRailingCapType { get; set; }
        string HandRailingShoeType { get; set; }
        string HandRailingHandRailType { get; set; }
    }
}
