/*
 * Footing construction choices for a macro: the construction kind, height and width, J-bar type,
 * spacer distance, and rebar size and count.
 */
using System;

namespace Sketch.Interface {
	public interface IFootingConstrOpts {
		FootingConstructionID FootingConstruction { get; set; }
		double FootingHeight { get; set; }
		double FootingWidth { get; set; }
		string FootingJBarType { get; set; }
		double FootingSpacerDist { get; set; }

		string FootingRebarSize { get; set; }
		Int32 FootingRebarCount { get; set; }
	};
}
