/*
 * Provides three DisplayString overloads that turn the deck framing enums for beams, holes and end
 * boards into RS resource labels. Each overload maps None to the shared NONE resource and falls
 * back to the enum name for unlisted values. Callers therefore use DisplayString the same way on
 * any of the three types.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
	public static class DeckFramingExtensions
	{
		public static string DisplayString(this DeckBeamFraming id)
		{
			string result;
			switch (id)
			{
				// None reuses the generic NONE label shared with other enums, not a deck-specific
				// string.
				case DeckBeamFraming.None:
					result = RS.NONE;
					break;
				case DeckBeamFraming.DeckBeamUnderJoists:
					result = RS.DECK_BEAM_UNDER_JOISTS;
					break;
				case DeckBeamFraming.DeckBeamUnderJoistsWithBlocking:
					result = RS.DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING;
					break;
				case DeckBeamFraming.DeckBeamInJoists:
					result = RS.DECK_BEAM_IN_JOISTS;
					break;
				default:
					result = id.ToString();
					break;
			}
			return result;
		}

		/// <summary>
		/// This overload handles hole framing. C# picks among the three overloads by the argument's
		/// enum type.
		/// </summary>
		public static string DisplayString(this DeckHoleFraming type)
		{
			string result;
			switch (type)
			{
				case DeckHoleFraming.None:
					result = RS.NONE;
					break;
				case DeckHoleFraming.FaceBoardOnly:
					result = RS.DECK_HOLE_FRAMING_FACE_BOARD_ONLY;
					break;
				case DeckHoleFraming.CrossBeams:
					result = RS.DECK_HOLE_FRAMING_CROSS_BEAMS;
					break;
				case DeckHoleFraming.PostAndBeam:
					result = RS.DECK_HOLE_FRAMING_POST_AND_BEAM;
					break;
				default:
					result = type.ToString();
					break;
			}
			return result;
		}

		public static string DisplayString(this DeckEndBoardFraming id)
		{
			string result;
			switch (id)
			{
				case DeckEndBoardFraming.None:
					result = RS.NONE;
					break;
				case DeckEndBoardFraming.Ledger:
					result = RS.DECK_END_BOARD_LEDGER;
					break;
				case DeckEndBoardFraming.Rim:
					result = RS.DECK_END_BOARD_RIM;
					break;
				case DeckEndBoardFraming.Beam:
					result = RS.DECK_END_BOARD_BEAM;
					break;
				default:
					result = id.ToString();
					break;
			}
			return result;
		}
	}
}
