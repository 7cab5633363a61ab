/*
 * Holds wall construction choices for several wall kinds at once: framing, foundation
 * reinforcement, CMU block, cavity wall, metal stud and masonry finish. All groups sit side by
 * side with one WallConst value, and the interface itself does not tie any group to it.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	public interface IWallConstrOpts
	{
		WallConstructionID WallConst { get; set; }
		/// <summary>
		/// The sill is kept both as a material string and as a FoundationSillID state.
		/// </summary>
		string FramingFoundationSill { get; set; }
		FoundationSillID FramingFoundationSillState { get; set; }
		string FramingWallMaterial { get; set; }
		FramingCenterID FramingWallCenter { get; set; }
		string FramingWallHeaderMaterial { get; set; }
		TopPlateID FramingWallTopPlates { get; set; }
		FrameWallTrimmerStyleID FramingWallTrimmerStyle { get; set; }
		string FramingWallSheathing { get; set; }
		string FoundationWallRebarSize { get; set; }
		double FoundationWallVerticleSpacing { get; set; }
		double FoundationWallHorizontalSpacing { get; set; }
		string FoundationWallCMUBlockSize { get; set; }
		string CavityLWBlock { get; set; }
		string CavityInsulation { get; set; }
		string CavityBrickFacing { get; set; }
		string MetalStudMaterial { get; set; }
		FramingCenterID MetalStudCenter { get; set; }
		string HeadTrack { get; set; }
		string FloorTrack { get; set; }
		string MasonryFinish { get; set; }
	}
}
