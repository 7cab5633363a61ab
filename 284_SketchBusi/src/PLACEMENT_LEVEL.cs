/*
 * Names five placement levels, PL_0 to PL_4, each valued at its own level number.
 */
namespace Sketch.Busi
{
    public enum PLACEMENT_LEVEL
    {
        PL_0 = 0,
        PL_1 = 1,
        PL_2 = 2,
        PL_3 = 3,
        PL_4 = 4,
    }
}
