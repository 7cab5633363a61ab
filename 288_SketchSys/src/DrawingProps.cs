/*
 * Names the drawing property sets. They run from plain states such as default, background,
 * highlight, selected, temporary, hidden and invalid, through building parts, openings, roof
 * pieces and surfaces, to edit feedback, matching and scope targets, compass, snap lines, roof
 * walls, decks, exterior outlines and fences. Every member takes an implicit value counting up
 * from zero, so DEFAULT is 0, and inserting a member shifts every later value.
 */
using System.Runtime.CompilerServices;

namespace Sketch.Sys
{
    public enum DrawingProps
    {
        DEFAULT,
        BACKGROUND,
        BACKGROUND_3D,
        HIGHLIGHT,
        SELECTED,
        TEMP,
        UNDERLAY,
        HIDDEN,
        INVALID,
        ROOM,
        WALL,
        REF_OBJECT,
        RAIN_GUTTER,
        RIDGE_VENT,
        OFFRIDGE_VENT,
        ACT_AREA,
        OPENING,
        LABEL,
        STAIRS,
        WALL_OPENING,
        DOOR_OPENING,
        WINDOW_OPENING,
        ROOF,
        ROOF_FACE,
        LEVEL_VERTEX,
        ROOF_UNDERLAY,
        ROOF_UNDERLAY_REGION,
        ROOF_UNDERLAY_REGION_HIGHLIGHT,
        ROOF_UNDERLAY_REGION_HIGHLIGHT_ULAY,
        ROOF_UNDERLAY_REGION_UNCLIPPED,
        ROOF_UNDERLAY_EAVE_WALLS,
        MEASUREMENT,
        ORIENTATION,
        INSIDE_WALL_SURFACE,
        OUTSIDE_WALL_SURFACE,
        ZERO_THICK_WALL_SURFACE,
        FLOOR_SURFACE,
        CEILING_SURFACE,
        ROOF_SURFACE,
        SECTOR_SURFACE,
        STAIRS_SURFACE,
        WALL_OPENING_SURFACE,

        ELEVATION_WALL,
        AFFECTED_AREA_FLOOR,
        AFFECTED_AREA_CEILING,
        AFFECTED_AREA_WALL,
        EDGE_MOVE_EH,
        POINT_MOVE_EH,
        DRAG_FEEDBACK,

        SELECT_TARGET,
        MATCHING_ITEM,
        MATCHING_ITEM_OUT,
        MATCHING_ACT,
        MATCHING_ACT_OUT,
        SCOPE_TARGET_ITEM,
        SCOPE_TARGET_ACT,

        COMPASS,
        SNAP_LINE,

        ROOF_WALL, 
        ROOF_WALL_INVALID,
        ROOF_WALL_EMPTY,
        DECK,

        THIRD_PARTY_ROOF,

        SCALE_TOOL,

        AERIAL_LINE_SELECTED,

        EXTERIOR_SURFACE,
        EXTERIOR_OUTLINE,
        EXTERIOR_LOOP,

        FENCE,

        /// <summary>
        /// MAX comes last, so its value, 69, equals the number of members before it. A new member
        /// has to go above it to keep that so.
        /// </summary>
        MAX

    }
}
