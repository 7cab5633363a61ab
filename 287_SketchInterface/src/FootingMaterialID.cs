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
        DeckFooting,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        Concrete
    }
}
