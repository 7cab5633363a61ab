/*
 * Declares the settable options for building a deck. It holds a FloorConstructionID for the deck
 * itself, then framing choices for planking, joists, facing boards, beams, the ledger and deck
 * holes. Footing and post values come next, then railing parts and spacing, and finally end board
 * framing. Part types are plain strings, sizes and spacings are doubles, counts are ints, and the
 * construction and framing kinds use named types.
 */
namespace Sketch.CoreInterface
{
	using Sketch.CoreEnumerations;

	public interface IDeckConstrOpts
	{
		FloorConstructionID DeckConstruction { get; set; }

		// deck planking options
		string PlankingType { get; set; }
		int PlankingAngle { get; set; }
		double PlankingSpacingDist { get; set; }
		string JoistType { get; set; }
		FramingCenterID JoistSpacing { get; set; }
		string FacingBoardType { get; set; }
		string BeamType { get; set; }
		int NumBeamMembers { get; set; }
		FramingCenterBeamID BeamSpacing { get; set; }
		DeckBeamFraming BeamFraming { get; set; }

		double LedgerBoltSpacing { get; set; }
		DeckHoleFraming DeckHoleFraming { get; set;}

		// deck footing options
		FootingConstructionID DeckFootingConstruction { get; set; }
		bool UseDeckPostAutoPlacement { get; set; }
		bool UseFootingCountingMethod { get; set; }
		int NumberOfPosts { get; set; }
		int NumberOfFootings { get; set; }
		/// <summary>
		/// FootingType is an int, unlike the string part types around it, so it takes a number
		/// rather than a part name.
		/// </summary>
		int FootingType { get; set; }
		double FootingDiameter { get; set; }
		double FootingDepth { get; set; }
		string PostType { get; set; }
		double DeckPostSpacing { get; set; }
		double PostDepth { get; set; }
		
		// deck railing options
		WallConstructionID RailingConstruction { get; set; }
		string RailingBalusterType { get; set; }
		string RailingCapType { get; set; }
		string RailingShoeType { get; set; }
		string RailingHandRailType { get; set; }
		string RailingPostType { get; set; }

		double RailingBalusterSpacing { get; set; }
		double RailingHeight { get; set; }
		double RailingPostSpacing { get; set; }
		double RailingShoeHeight { get; set; }

		// deck end board options
		DeckEndBoardFraming DeckEndBoardFraming { get; set; }
	}
}
