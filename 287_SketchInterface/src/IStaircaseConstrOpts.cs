/*
 * Staircase construction choices for a macro: construction type, and stringer, riser, tread,
 * starting step and skirt materials with a stringer count. It also holds an exterior switch,
 * handrail and newel heights, and a railing set whose balusters and fittings are Core.Data
 * documents rather than strings.
 */
using System;

namespace Sketch.Interface {
	public interface IStaircaseConstrOpts {
		StaircaseFramingEnums.ConstructionType StaircaseConstruction { get; set; }
		string StaircaseRoughStringers { get; set; }
		string StaircaseRisers { get; set; }
		string StaircaseTreads { get; set; }
		string StaircaseFinishedTreads { get; set; }
		string StaircaseStartingStep { get; set; }
		string StaircaseSkirtWall { get; set; }
		string StaircaseSkirtOpen { get; set; }
		Int32 NumRoughStringers { get; set; }
		bool Exterior { get; set; }
		double StaircaseHandrailHeight { get; set; }
		double StaircaseNewelPostHeight { get; set; }
		RailFramingEnums.ConstructionType StaircaseRailingConstruction { get; set; }
		String StaircaseRailingHandrails { get; set; }
		Core.Data.BalustersDoc StaircaseRailingBalusters { get; set; }
		String StaircaseRailingNewels { get; set; }
		String StaircaseRailingFalseCapTreads { get; set; }
		Core.Data.FittingsDoc StaircaseRailingFittings { get; set; }
		Int32 NumSCNewels { get; set; }
		String StaircaseRailingShoe { get; set; }
		String StaircaseRailingWallCap { get; set; }
		String StaircaseRailingVolute { get; set; }
		/// <summary>
		/// GetCopy is the one member of these option interfaces that returns another options
		/// instance.
		/// </summary>
		IStaircaseConstrOpts GetCopy();
	};
}
