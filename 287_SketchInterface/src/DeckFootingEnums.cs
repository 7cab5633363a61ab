/*
 * Lists the footing material choices for decks in a fixed order, with None at index 0 and
 * DeckFooting at index 1.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

#pragma warning disable SA1615 // Element return value should be documented.

namespace Sketch.Interface
{
    public static class DeckFootingEnums
    {
        public static FootingMaterialID[] gblDECK_FOOTINGS = new FootingMaterialID[] {
            FootingMaterialID.None,     // FTID_NONE
            FootingMaterialID.DeckFooting    // FTID_DECK_FOOTING
            };
    }
}
