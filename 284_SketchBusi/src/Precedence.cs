/*
 * Lists sketch object categories and is internal because no access modifier is given. Members have
 * no explicit values, so each value is its position, from SP_LABEL at zero to SP_IGNORE at
 * twenty-two, and reordering them shifts every later value.
 */
using Sketch.Busi;

namespace Sketch.Busi
{
    enum Precedence
    {
        SP_LABEL,
        SP_ANNOTATION,
        SP_VERTEX,
        SP_WALL_OPENING_IN_ELEV,
        SP_COVERING_CUT,
        SP_WALL_OPENING,
        SP_WALL,
        SP_REF_OBJECT,
        SP_REF_AREA,
        SP_CUSTOM_SHAPE,
        SP_SECTOR_WALL,
        SP_ROOF_WALL,
        SP_WALL_SURFACE,
        SP_ROOM,
        SP_ROOF_LINE,
        SP_ROOF,
        SP_ROOF_WIRE_POINT,
        SP_ROOF_WIRE_LINE,
        SP_ROOF_WIRE_FACE,
        SP_ROOF_WIRE_FRAME,
        SP_SNAP_LINE,
        SP_UNDERLAY_IMAGE,
        SP_IGNORE
    }
}
