/*
 * Roof wall construction choices for a macro: construction kind, frame material, framing centers,
 * trimmer style, sheathing and a plates switch.
 */
namespace Sketch.Interface {
	public interface IRoofWallConstrOpts {
		WallConstructionID RoofWallConst { get; set; }
		string RoofWallFrameMat { get; set; }
		FramingCenterID RoofFramingWallCenter { get; set; }
		FrameWallTrimmerStyleID RoofFramingWallTrimmerStyle { get; set; }
		string RoofFramingWallSheathing { get; set; }
		bool RoofFramingUsePlates { get; set; }
	}
}
