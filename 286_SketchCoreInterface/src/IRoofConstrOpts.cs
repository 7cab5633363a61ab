/*
 * Holds roof framing choices as an enum method and spacing, string material selections, and counts
 * for ridges and hips.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public interface IRoofConstrOpts
    {
        RoofConstruction RoofConst { get; set; }
        FramingCenterID RoofCenters { get; set; }
        /// <summary>
        /// Two spacing values are kept, one named for stick framing, and the interface does not say
        /// which applies for a given RoofConst.
        /// </summary>
        FramingCenterID RoofCentersStick { get; set; }
        string RoofSheathing { get; set; }        
        string CommonRafters { get; set; }
        int RidgeCount { get; set; }
        string RidgeBeam { get; set; }
        int HipCount { get; set; }
        string HipRafters { get; set; }
        CollarTiePosition CollarTiePos { get; set; }
        string CollarTies { get; set; }
        string RoughFascia { get; set; }
    }
}
