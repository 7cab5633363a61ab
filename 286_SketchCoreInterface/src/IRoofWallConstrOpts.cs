/*
 * Holds framing choices for roof walls, split into a framing group and a metal-stud group, each
 * with its own spacing value.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    public interface IRoofWallConstrOpts
    {
        WallConstructionID RoofWallConst { get; set; }
        string RoofWallFrameMat { get; set; }
        FramingCenterID RoofFramingWallCenter { get; set; }
        FrameWallTrimmerStyleID RoofFramingWallTrimmerStyle { get; set; }
        string RoofFramingWallSheathing { get; set; }
        bool RoofFramingUsePlates { get; set; }

        /// <summary>
        /// This metal-stud group keeps its own spacing, separate from RoofFramingWallCenter above.
        /// </summary>
        string RoofMetalStudMaterial { get; set; }
        FramingCenterID RoofMetalStudCenter { get; set; }
        string RoofHeadTrack { get; set; }
        string RoofFloorTrack { get; set; }
    }
}
