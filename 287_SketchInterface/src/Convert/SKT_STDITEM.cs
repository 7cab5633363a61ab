/*
 * Lists standard building items as integer codes, from flooring and ceilings through walls,
 * roofing, openings and trim.
 */
using M = Sketch.Interface.Properties.Resources;

namespace Sketch.Interface.Convert
{
    public enum SKT_STDITEM
    {
        /// <summary>
        /// Only NONE has an explicit value, and each later member is one more than the last, so
        /// FLOOR_SYSTEM is 1 and CEILING_TRIM is 29. Inserting a member renumbers every one after
        /// it.
        /// </summary>
        STDITEM_NONE = 0,
        STDITEM_FLOOR_SYSTEM,	// all flooring
        STDITEM_SUBFLOOR,		// choices that form base for floor coverings
        STDITEM_UNDERLAYMENT,	// thin material on top of subfloor (ex: luan, masonite)
        STDITEM_FLOOR_PAD,
        STDITEM_FLOOR_COVERING,
        STDITEM_CEILING_SURFACE,
        STDITEM_CEILING_TEXTURE,
        STDITEM_CEILING_FINISH,
        STDITEM_WALL_CONSTRUCTION,

        /// <summary>
        /// The blank line does not break the count, so INSULATION is 10.
        /// </summary>
        STDITEM_INSULATION,
        STDITEM_ROOF_SHEATHING,
        STDITEM_ROOF_COVERING,
        STDITEM_FRAME,
        STDITEM_CASING_IN,
        STDITEM_CASING_OUT,
        STDITEM_CASING_BOTH,
        STDITEM_OPENING_FINISH,
        STDITEM_WINDOW,
        STDITEM_SILL,

        STDITEM_DOOR,
        STDITEM_LOCKSET,
        STDITEM_THRESHOLD,
        STDITEM_WALL_SURFACE,
        STDITEM_WALL_TEXTURE,
        STDITEM_WALL_FINISH,
        STDITEM_WALL_COVERING,
        STDITEM_BASE_TRIM,
        STDITEM_CHAIR_RAIL,
        STDITEM_CEILING_TRIM,
    };
}
