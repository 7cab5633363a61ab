using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// Parapet type with associated string IDs for ToString conversion.
    /// </summary>
    public enum ParapetTypeID
    {
        /// <summary>
        /// Each attribute holds a resource key used when the value is turned into text; a new
        /// member needs one too.
        /// </summary>
        [SketchResID("NONE")]
        NONE = 0,
        [SketchResID("PARAPET_MANUAL")]
        MANUAL,
        [SketchResID("PARAPET_ROOF_CONTOUR")]
        ROOF_CONTOUR,
    };
}
