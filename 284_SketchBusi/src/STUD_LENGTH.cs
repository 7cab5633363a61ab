/*
 * Stud length choices, numbered from zero in the order listed.
 */
namespace Sketch.Busi
{
    public enum STUD_LENGTH
    {
        EIGHT_FOOT = 0,
        NINETY_TWO_ONE_HALF,
        NINE_FOOT,
        TEN_FOOT,
        TWELVE_FOOT,
        FOURTEEN_FOOT,
        SIXTEEN_FOOT,
    }  /* STUD_LENGTH */

}
