/*
 * Unit and measurement-kind enums; SKT_MSR_TYPE starts at 1, so zero names no member.
 */
namespace Sketch.Busi
{
public enum SKT_DIM_UNIT
{
    SKT_DIM_COUNT = 0,
    SKT_DIM_INCH,
    SKT_DIM_FOOT,
    SKT_DIM_YARD,
    SKT_DIM_SQUARE,
    SKT_DIM_METER,
}  /* SKT_DIM_UNIT */

public enum SKT_MSR_TYPE
{
    MMT_LINEAR = 1,
    MMT_ANGULAR,
    MMT_LINEAR_3D,
}  /* SKT_MSR_TYPE */
}
