/*
 * Roof construction choices for a macro: construction kind, rafter centers with a separate
 * RoofCentersStick value, and sheathing, rafter, ridge, hip, collar tie and fascia materials. It
 * also holds the ridge and hip counts and the collar tie position.
 */
using System;

namespace Sketch.Interface {
	public interface IRoofConstrOpts {
		RoofConstruction RoofConst { get; set; }
		FramingCenterID RoofCenters { get; set; }
		FramingCenterID RoofCentersStick { get; set; }
		string RoofSheathing { get; set; }
		string CommonRafters { get; set; }
		Int32 RidgeCount { get; set; }
		string RidgeBeam { get; set; }
		Int32 HipCount { get; set; }
		string HipRafters { get; set; }
		CollarTiePosition CollarTiePos { get; set; }
		string CollarTies { get; set; }
		string RoughFascia { get; set; }
	};
}
