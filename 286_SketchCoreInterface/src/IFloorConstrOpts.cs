/*
 * Declares settable floor construction options: a FloorConstructionID plus three groups of values.
 * These cover a framed floor (joists, spacing, sheathing, rim board and optional beams), a
 * concrete slab (thickness, rebar and two spacings) and a cast beam floor (six part names as
 * strings).
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IFloorConstrOpts
	{
		FloorConstructionID FloorConst { get; set; }

		// framing floor stuff
		string FramingFloorJoists { get; set; }
		FramingCenterID FramingFloorCenter { get; set; }
		string FramingFloorSheathing { get; set; }
		string RimBoard { get; set; }
		bool FramingFloorDoBeams { get; set; }
		string FramingFloorBeams { get; set; }

		//stuff for Concrete Slab
		double SlabFloorThickness { get; set; }
		bool SlabFloorIsReinforced { get; set; }
		string SlabFloorRebarSize { get; set; }
		double SlabFloorVertSpacing { get; set; }
		double SlabFloorHorzSpacing { get; set; }

		//stuff for Cast Beam
		string CastBeamBeamBlock { get; set; }
		string CastBeamInsulation { get; set; }
		string CastBeamSlab { get; set; }
		string CastBeamReinforce { get; set; }
		string CastBeamReinforceMesh { get; set; }
		string CastBeamFloorScreed { get; set; }
	}
}
