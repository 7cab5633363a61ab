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
        /// Follows the ceiling types above so that it equals their number; the members after it
        /// are hidden from browsing like it.
        /// </summary>
        [Browsable(false)] MAX_CEILING_TYPE,

        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] None,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] MATCH_ROOM_ABOVE,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] CT_VAULTED,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] CT_TRAY_CURVE,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] TRAY_RECESSED,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] STAIR_SLANTED,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] STAIR_CUSTOM,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] CREATE_ROOM_CEILING_TYPE_BALCONY,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] CREATE_ROOM_CEILING_TYPE_DECK,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] BLADE_WALLS_0,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] WC_ON_FRAMING,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        [Browsable(false)] LABEL_SELECT,
    }
}
