/*
 * Wall construction choices for a macro: framing with foundation sill, stud material and centers,
 * header, top plates, trimmer style and sheathing. It also holds foundation wall rebar size and
 * spacing, a CMU block size, and cavity wall block, insulation and brick facing.
 */
using System;

namespace Sketch.Interface {
	public interface IWallConstrOpts {
		WallConstructionID WallConst { get; set; }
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

		String FoundationWallCMUBlockSize { get; set; }

		String CavityLWBlock { get; set; }

		String CavityInsulation { get; set; }
		String CavityBrickFacing { get; set; }
	}
}
