/*
 * Holds staircase framing and railing choices as enum construction types, string materials, counts
 * and heights, plus a copy method.
 */
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
	public interface IStaircaseConstrOpts
	{
		StaircaseFramingConstructionType StaircaseConstruction { get; set; }
		string StaircaseRoughStringers { get; set; }
		string StaircaseRisers { get; set; }
		string StaircaseTreads { get; set; }
		string StaircaseFinishedTreads { get; set; }
		string StaircaseStartingStep { get; set; }

		string StaircaseSkirtWall { get; set; }
		string StaircaseSkirtOpen { get; set; }

		int NumRoughStringers { get; set; }
		bool Exterior { get; set; }

		double StaircaseHandrailHeight { get; set; }
		double StaircaseNewelPostHeight { get; set; }

		/// <summary>
		/// The railing members start here, with their own construction type separate from
		/// StaircaseConstruction.
		/// </summary>
		RailFramingConstructionType StaircaseRailingConstruction { get; set; }
		string StaircaseRailingHandrails { get; set; }
		/// <summary>
		/// Balusters and fittings are typed as object, so implementers may store any kind of value
		/// and callers must cast it.
		/// </summary>
		object StaircaseRailingBalusters { get; set; }
		string StaircaseRailingNewels { get; set; }
		string StaircaseRailingFalseCapTreads { get; set; }
		object StaircaseRailingFittings { get; set; }
		int NumSCNewels { get; set; }
		string StaircaseRailingShoe { get; set; }
		string StaircaseRailingWallCap { get; set; }
		string StaircaseRailingVolute { get; set; }

		IStaircaseConstrOpts GetCopy();
	}
}
