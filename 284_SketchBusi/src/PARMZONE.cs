/*
 * Sorts a parameter value into one of five zones around the closed interval from 0.0 to 1.0.
 */
namespace Sketch.Busi
{
    public enum PARMZONE
    {
        PZ_LTZERO = 0,          // param < 0.0
        PZ_EQZERO = 1,          // param = 0.0
        PZ_OINTV01 = 2,         // 0.0 < param < 1.0
        PZ_EQONE = 3,           // param = 1
        PZ_GTONE = 4,           // param > 1.0
    }
}
