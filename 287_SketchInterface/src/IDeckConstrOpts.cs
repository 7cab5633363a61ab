/*
 * Holds the deck construction choices a macro carries: planking, joists, beams, ledger bolts, hole
 * framing, footings, posts, railing and end board framing. Each is a read-write property, so a
 * caller can both read and set it.
 */
using Core.Data.Estimation;

namespace Sketch.Interface {
	public interface IDeckConstrOpts {
		/// <summary>
		/// DeckConstruction reuses the floor construction enum, so it takes FLC_NONE, FLC_FRAMED,
		/// FLC_CONCRETE or FLC_CASTBEAM.
		/// </summary>
		FloorConstructionID DeckConstruction { get; set; }
		string PlankingType { get; set; }
		int PlankingAngle { get; set; }
		double PlankingSpacingDist { get; set; }
		string JoistType { get; set; }
		/// <summary>
		/// Joist and beam spacing use FramingCenterID and FramingCenterBeamID, whose NONE members
		/// are both -1.
		/// </summary>
		FramingCenterID JoistSpacing { get; set; }
		string FacingBoardType { get; set; }
		string BeamType { get; set; }
		int NumBeamMembers { get; set; }
		FramingCenterBeamID BeamSpacing { get; set; }
		DeckFramingEnums.BeamFraming BeamFraming { get; set; }
		double LedgerBoltSpacing { get; set; }
		DeckFramingEnums.HoleFramingType DeckHoleFraming { get; set; }
		/// <summary>
		/// Footing and railing construction reuse FootingConstructionID and WallConstructionID
		/// rather than deck-only enums.
		/// </summary>
		FootingConstructionID DeckFootingConstruction { get; set; }
		bool UseDeckPostAutoPlacement { get; set; }
		bool UseFootingCountingMethod { get; set; }
		int NumberOfPosts { get; set; }
		int NumberOfFootings { get; set; }
		int FootingType { get; set; }
		double FootingDiameter { get; set; }
		double FootingDepth { get; set; }
		string PostType { get; set; }
		double DeckPostSpacing { get; set; }
		double PostDepth { get; set; }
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
		DeckFramingEnums.EndBoardFraming DeckEndBoardFraming { get; set; }
	}
}
