using Sketch.CoreEnumerations;
using System.ComponentModel;

namespace Sketch.Sys
{
    /// <summary>
    /// The UiName keys follow declaration order; MAX_CEILING_TYPE counts the types and is hidden
    /// from browsing.
    /// </summary>
    public enum CeilingTypeID
    {
        [UiName("CEILING_TYPE_0")]
        FLAT_CEILING,

        [UiName("CEILING_TYPE_1")]
        STEPPED_CEILING,

        [UiName("CEILING_TYPE_2")]
        SLOPED_CEILING,

        [UiName("CEILING_TYPE_3")]
        NON_STANDARD_CEILING,

        [UiName("CEILING_TYPE_4")]
        PEAKED_CEILING,

        [UiName("CEILING_TYPE_5")]
        TRAY_CEILING,

        [UiName("CEILING_TYPE_6")]
        ATTIC_CEILING,

        /// <summary>
        /// Has to stay last so that it equals the number of ceiling types.
        /// </summary>
        [Browsable(false)] MAX_CEILING_TYPE
    }
}
