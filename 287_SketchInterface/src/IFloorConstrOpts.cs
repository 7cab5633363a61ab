/*
 * Floor construction choices for a macro, in three property sets: framing (joists, centers,
 * sheathing, rim board and optional beams), slab (thickness, reinforcement switch, rebar size and
 * spacing), and cast beam (block, insulation, slab, reinforcement, mesh and screed).
 */
namespace Sketch.Interface {
	public interface IFloorConstrOpts {
		FloorConstructionID FloorConst { get; set; }
		string FramingFloorJoists { get; set; }
		FramingCenterID FramingFloorCenter { get; set; }
		string FramingFloorSheathing { get; set; }
		string RimBoard { get; set; }
		/// <summary>
		/// FramingFloorDoBeams is a switch kept apart from the FramingFloorBeams material string.
		/// </summary>
		bool FramingFloorDoBeams { get; set; }
		string FramingFloorBeams { get; set; }

		double SlabFloorThickness { get; set; }
		bool SlabFloorIsReinforced { get; set; }
		string SlabFloorRebarSize { get; set; }
		double SlabFloorVertSpacing { get; set; }
		double SlabFloorHorzSpacing { get; set; }

		string CastBeamBeamBlock { get; set; }
		string CastBeamInsulation { get; set; }
		string CastBeamSlab { get; set; }
		string CastBeamReinforce { get; set; }
		string CastBeamReinforceMesh { get; set; }
		string CastBeamFloorScreed { get; set; }
	}
}
