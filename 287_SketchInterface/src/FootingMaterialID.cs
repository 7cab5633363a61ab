using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public enum FootingMaterialID
    {
        /// <summary>
        /// The first member is 0, so None is the default value of an unset field.
        /// </summary>
        [SketchResID("NONE")]
        None,
        [SketchResID("DECK_FOOTING")]
        DeckFooting
    }
}
