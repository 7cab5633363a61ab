/*
 * Deck framer: a deck is added as a floor section, items are generated per group ID with a
 * removeOnly flag, and each lumber kind is read separately: posts, beams, cross beams, joists,
 * facing boards, planks, footings and ledger bolts.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface IDeckFramer : IFramer, IAlgorithm
    {
        void GenerateItems(int grpID, bool removeOnly);
        void AddFloorSection(Deck deck);
        FramingItems GetPosts();
        FramingItems GetBeams();
        FramingItems GetCrossBeams();
        FramingItems GetJoists();
        FramingItems GetFacingBoards();
        FramingItems GetDrawingPlanks();
        FramingItems GetPlanks();
        FootingItems GetFootings();
        FramingItems GetLedgerBolts();
    }
}
