/*
 * Converts integer item codes stored under an older numbering into ElectricalItemsUS values, and
 * holds fixed per-region lists of light fixture and fan items. ConvertPre25ItemUS casts the
 * incoming integer to the private Pre24IElectricalEnumsUS, whose members carry the older codes,
 * and returns the ElectricalItemsUS member with the same name. Small codes are cast through
 * unchanged, and every other code becomes NONE. The static lists are built once, when the class is
 * first used, and share no state with the converter. The US and UK lists use different enum types,
 * so a value from one region cannot go into the other region's list without a cast.
 */
using System.Collections.Generic;

namespace Sketch.Interface
{
    /// <summary>
    /// Declares only static members, so callers use it without creating an instance.
    /// </summary>
    public class ElectricalItemsUtil
    {
        /// <summary>
        /// Returns the current US item for a code read under the older numbering. The checks run in
        /// this order: a negative code gives NONE; then a name-for-name match on one of the old
        /// codes; then a straight cast for codes below 72; and NONE for anything left. Each old
        /// code maps to the member of the same name, so this depends only on ElectricalItemsUS
        /// defining those names, not on the numbers they hold there.
        /// </summary>
        public static ElectricalItemsUS ConvertPre25ItemUS(int oldEnum)
        {
            // This check must come before the switch, so that a negative code never reaches the
            // straight cast in the default branch. Without it, -1 would be below 72 and would come
            // back as (ElectricalItemsUS)-1 instead of NONE.
            if (oldEnum < 0)
                return ElectricalItemsUS.NONE;

            // In C#, casting an int to an enum succeeds even when no member has that value, so
            // unknown codes do not throw here; they match no case and land in default. For
            // example, 2744 matches LITAV, while 2747, which no member declares, goes to default.
            switch ((Pre24IElectricalEnumsUS) oldEnum)
            {
                // Each case returns the ElectricalItemsUS member whose name equals the matched old
                // member. Adding a code therefore needs both a new member in the private enum and
                // a new case here. A member without a case falls to default and, if its value is
                // 72 or more, returns NONE.
                case Pre24IElectricalEnumsUS.LITAV:
                    return ElectricalItemsUS.LITAV;
                case Pre24IElectricalEnumsUS.LITAV_PLUS:
                    return ElectricalItemsUS.LITAV_PLUS;
                case Pre24IElectricalEnumsUS.LITAV_PLUS_PLUS:
                    return ElectricalItemsUS.LITAV_PLUS_PLUS;
                case Pre24IElectricalEnumsUS.LITAV_MINUS:
                    return ElectricalItemsUS.LITAV_MINUS;
                case Pre24IElectricalEnumsUS.LITFL:
                    return ElectricalItemsUS.LITFL;
                case Pre24IElectricalEnumsUS.LITFL_PLUS:
                    return ElectricalItemsUS.LITFL_PLUS;
                case Pre24IElectricalEnumsUS.LITFL_PLUS_PLUS:
                    return ElectricalItemsUS.LITFL_PLUS_PLUS;
                case Pre24IElectricalEnumsUS.LITFL_MINUS:
                    return ElectricalItemsUS.LITFL_MINUS;
                case Pre24IElectricalEnumsUS.LITFL12:
                    return ElectricalItemsUS.LITFL12;
                case Pre24IElectricalEnumsUS.LITFL12_PLUS:
                    return ElectricalItemsUS.LITFL12_PLUS;
                case Pre24IElectricalEnumsUS.LITFL14:
                    return ElectricalItemsUS.LITFL14;
                case Pre24IElectricalEnumsUS.LITFL14_PLUS:
                    return ElectricalItemsUS.LITFL14_PLUS;
                case Pre24IElectricalEnumsUS.LITFL16:
                    return ElectricalItemsUS.LITFL16;
                case Pre24IElectricalEnumsUS.LITFL16_PLUS:
                    return ElectricalItemsUS.LITFL16_PLUS;
                case Pre24IElectricalEnumsUS.LITFL18:
                    return ElectricalItemsUS.LITFL18;
                case Pre24IElectricalEnumsUS.LITFL18_PLUS:
                    return ElectricalItemsUS.LITFL18_PLUS;
                case Pre24IElectricalEnumsUS.LITFL24:
                    return ElectricalItemsUS.LITFL24;
                case Pre24IElectricalEnumsUS.LITFL24_PLUS:
                    return ElectricalItemsUS.LITFL24_PLUS;
                case Pre24IElectricalEnumsUS.LITFL26:
                    return ElectricalItemsUS.LITFL26;
                case Pre24IElectricalEnumsUS.LITFL26_PLUS:
                    return ElectricalItemsUS.LITFL26_PLUS;
                case Pre24IElectricalEnumsUS.LITFL28:
                    return ElectricalItemsUS.LITFL28;
                case Pre24IElectricalEnumsUS.LITFL28_PLUS:
                    return ElectricalItemsUS.LITFL28_PLUS;
                case Pre24IElectricalEnumsUS.LITFL44:
                    return ElectricalItemsUS.LITFL44;
                case Pre24IElectricalEnumsUS.LITFL44_PLUS:
                    return ElectricalItemsUS.LITFL44_PLUS;
                case Pre24IElectricalEnumsUS.LITFL46:
                    return ElectricalItemsUS.LITFL46;
                case Pre24IElectricalEnumsUS.LITFL46_PLUS:
                    return ElectricalItemsUS.LITFL46_PLUS;
                case Pre24IElectricalEnumsUS.LITFL48:
                    return ElectricalItemsUS.LITFL48;
                case Pre24IElectricalEnumsUS.LITFL48_PLUS:
                    return ElectricalItemsUS.LITFL48_PLUS;
                case Pre24IElectricalEnumsUS.LITFLACT:
                    return ElectricalItemsUS.LITFLACT;
                case Pre24IElectricalEnumsUS.LITFLACT2:
                    return ElectricalItemsUS.LITFLACT2;
                case Pre24IElectricalEnumsUS.LITFLACT4:
                    return ElectricalItemsUS.LITFLACT4;
                case Pre24IElectricalEnumsUS.LITFLC:
                    return ElectricalItemsUS.LITFLC;
                case Pre24IElectricalEnumsUS.LITBAR2:
                    return ElectricalItemsUS.LITBAR2;
                case Pre24IElectricalEnumsUS.LITBAR2_PLUS:
                    return ElectricalItemsUS.LITBAR2_PLUS;
                case Pre24IElectricalEnumsUS.LITBAR3:
                    return ElectricalItemsUS.LITBAR3;
                case Pre24IElectricalEnumsUS.LITBAR3_PLUS:
                    return ElectricalItemsUS.LITBAR3_PLUS;
                case Pre24IElectricalEnumsUS.LITBAR4:
                    return ElectricalItemsUS.LITBAR4;
                case Pre24IElectricalEnumsUS.LITBAR4_PLUS:
                    return ElectricalItemsUS.LITBAR4_PLUS;
                case Pre24IElectricalEnumsUS.LITBAR5:
                    return ElectricalItemsUS.LITBAR5;
                case Pre24IElectricalEnumsUS.LITBAR5_PLUS:
                    return ElectricalItemsUS.LITBAR5_PLUS;
                case Pre24IElectricalEnumsUS.LITBAR6:
                    return ElectricalItemsUS.LITBAR6;
                case Pre24IElectricalEnumsUS.LITBAR6_PLUS:
                    return ElectricalItemsUS.LITBAR6_PLUS;
                case Pre24IElectricalEnumsUS.LITBAR8:
                    return ElectricalItemsUS.LITBAR8;
                case Pre24IElectricalEnumsUS.LITBAR8_PLUS:
                    return ElectricalItemsUS.LITBAR8_PLUS;
                // These codes sit well below the light codes in the old numbering. Even the
                // smallest, 835, is above the cast-through limit of 72, so none of them could be
                // handled by the default branch.
                case Pre24IElectricalEnumsUS.ELEFAN:
                    return ElectricalItemsUS.ELEFAN;
                case Pre24IElectricalEnumsUS.ELEFAN_PLUS:
                    return ElectricalItemsUS.ELEFAN_PLUS;
                case Pre24IElectricalEnumsUS.ELEFAN_PLUS_PLUS:
                    return ElectricalItemsUS.ELEFAN_PLUS_PLUS;
                case Pre24IElectricalEnumsUS.ELEFAN_MINUS:
                    return ElectricalItemsUS.ELEFAN_MINUS;
                case Pre24IElectricalEnumsUS.ELEOS:
                    return ElectricalItemsUS.ELEOS;
                case Pre24IElectricalEnumsUS.ELEOS_PLUS:
                    return ElectricalItemsUS.ELEOS_PLUS;
                case Pre24IElectricalEnumsUS.ELE110:
                    return ElectricalItemsUS.ELE110;
                case Pre24IElectricalEnumsUS.ELE220:
                    return ElectricalItemsUS.ELE220;
                case Pre24IElectricalEnumsUS.ELEGFI:
                    return ElectricalItemsUS.ELEGFI;
                case Pre24IElectricalEnumsUS.ELEOSS:
                    return ElectricalItemsUS.ELEOSS;
                case Pre24IElectricalEnumsUS.ELE110S:
                    return ElectricalItemsUS.ELE110S;
                default:
                    // Codes 0 to 71 are cast straight to ElectricalItemsUS with no lookup, so 50
                    // returns (ElectricalItemsUS)50 whether or not that enum names the value.
                    // Codes of 72 and above that matched no case, such as 100 or 2747, return
                    // NONE.
                    if(oldEnum < 72)
                        return (ElectricalItemsUS) oldEnum;
                    return ElectricalItemsUS.NONE;
            }
        }

        /// <summary>
        /// Private table of the codes the converter recognises; only member names and values
        /// matter. Members are grouped by name rather than sorted by value, so declaration order
        /// means nothing. The values are not consecutive: LITAV_MINUS through LITAV_PLUS_PLUS take
        /// 2743 to 2746, while the next light group starts at 2750, so 2747 to 2749 end up as NONE.
        /// </summary>
        private enum Pre24IElectricalEnumsUS
        {
            LITAV = 2744,
            LITAV_PLUS = 2745,
            LITAV_PLUS_PLUS = 2746,
            LITAV_MINUS = 2743,
            LITFL = 2784,
            LITFL_PLUS = 2785,
            LITFL_PLUS_PLUS = 2786,
            LITFL_MINUS = 2783,
            LITFL12 = 2788,
            LITFL12_PLUS = 2789,
            LITFL14 = 2791,
            LITFL14_PLUS = 2792,
            LITFL16 = 2794,
            LITFL16_PLUS = 2795,
            LITFL18 = 2797,
            LITFL18_PLUS = 2798,
            LITFL24 = 2800,
            LITFL24_PLUS = 2801,
            LITFL26 = 2803,
            LITFL26_PLUS = 2804,
            LITFL28 = 2806,
            LITFL28_PLUS = 2807,
            LITFL44 = 2809,
            LITFL44_PLUS = 2810,
            LITFL46 = 2812,
            LITFL46_PLUS = 2813,
            LITFL48 = 2815,
            LITFL48_PLUS = 2816,
            /// <summary>
            /// These four take every other value, 2818 to 2824, so an odd code such as 2819 matches
            /// nothing and converts to NONE.
            /// </summary>
            LITFLACT = 2818,
            LITFLACT2 = 2820,
            LITFLACT4 = 2822,
            LITFLC = 2824,
            LITBAR2 = 2750,
            LITBAR2_PLUS = 2751,
            LITBAR3 = 2753,
            LITBAR3_PLUS = 2754,
            LITBAR4 = 2756,
            LITBAR4_PLUS = 2757,
            LITBAR5 = 2759,
            LITBAR5_PLUS = 2760,
            LITBAR6 = 2762,
            LITBAR6_PLUS = 2763,
            LITBAR8 = 2765,
            LITBAR8_PLUS = 2766,
            ELEFAN = 1936,
            ELEFAN_PLUS = 1937,
            ELEFAN_PLUS_PLUS = 1938,
            /// <summary>
            /// ELEFAN_MINUS is declared after ELEFAN yet holds the lower value, 1935. The switch
            /// matches on value, so the order written here does not affect conversion.
            /// </summary>
            ELEFAN_MINUS = 1935,
            ELEOS = 859,
            ELEOS_PLUS = 860,
            ELE110 = 848,
            ELE220 = 851,
            ELEGFI = 1945,
            ELEOSS = 835,
            ELE110S = 849,
        }

        /// <summary>
        /// Eight UK light items with no NONE entry, unlike the fan lists and LightFixturesUS. The
        /// array is copied into a List in the order written, so positions by index follow this
        /// order.
        /// </summary>
        public static IReadOnlyList<ElectricalItemsUK> DefLightFixturesUK = new List<ElectricalItemsUK>(
            new[]
            {
                ElectricalItemsUK.LITAV,
                ElectricalItemsUK.LITAV_M,
                ElectricalItemsUK.LITAV_P,
                ElectricalItemsUK.LITAV_PP,
                ElectricalItemsUK.LITFL1_2,
                ElectricalItemsUK.LITFL1_2_P,
                ElectricalItemsUK.LITFL1_4, 
                ElectricalItemsUK.LITFL1_4_P
            });

        /// <summary>
        /// Twenty-eight UK light items, including all eight from DefLightFixturesUK, plus the
        /// LITCHAN variants, the larger LITFL sizes, and the RF entries. Like the other UK light
        /// lists, it has no NONE entry.
        /// </summary>
        public static IReadOnlyList<ElectricalItemsUK> KitchenLightFixturesUK = new List<ElectricalItemsUK>(
            new[]
            {
                ElectricalItemsUK.LITAV,
                ElectricalItemsUK.LITAV_M,
                ElectricalItemsUK.LITAV_P,
                ElectricalItemsUK.LITAV_PP,
                ElectricalItemsUK.LITCHAN_M,
                ElectricalItemsUK.LITCHAN_P,
                ElectricalItemsUK.LITCHAN_PP,
                ElectricalItemsUK.LITCHAN_GT_PP,
                ElectricalItemsUK.LITCHANC_P,
                ElectricalItemsUK.LITCHANC_PP,
                ElectricalItemsUK.LITCHANCRF,
                ElectricalItemsUK.LITCHANRF,
                ElectricalItemsUK.LITFL1_2,
                ElectricalItemsUK.LITFL1_2_P,
                ElectricalItemsUK.LITFL1_4,
                ElectricalItemsUK.LITFL1_4_P,
                ElectricalItemsUK.LITFL1_4RF,
                ElectricalItemsUK.LITFL1_6,
                ElectricalItemsUK.LITFL1_6_P,
                ElectricalItemsUK.LITFL1_8,
                ElectricalItemsUK.LITFL1_8_P,
                ElectricalItemsUK.LITFL2_4,
                ElectricalItemsUK.LITFL2_4_P,
                ElectricalItemsUK.LITFL2_6,
                ElectricalItemsUK.LITFL2_6_P,
                ElectricalItemsUK.LITFL2_8,
                ElectricalItemsUK.LITFL2_8_P,
                ElectricalItemsUK.LITFLRF
            });

        /// <summary>
        /// Holds the same eight entries, in the same order, as DefLightFixturesUK. It is still a
        /// separate List built from its own array, so changing one declaration leaves the other
        /// unchanged.
        /// </summary>
        public static IReadOnlyList<ElectricalItemsUK> BathroomLightFixturesUK = new List<ElectricalItemsUK>(
            new[]
            {
                ElectricalItemsUK.LITAV,
                ElectricalItemsUK.LITAV_M,
                ElectricalItemsUK.LITAV_P,
                ElectricalItemsUK.LITAV_PP,
                ElectricalItemsUK.LITFL1_2,
                ElectricalItemsUK.LITFL1_2_P,
                ElectricalItemsUK.LITFL1_4, 
                ElectricalItemsUK.LITFL1_4_P
            });

        /// <summary>
        /// NONE comes first, so it sits at index 0. Next come the forty-four light members that
        /// ConvertPre25ItemUS maps, in the same order as its cases. ELELITFN and ELELITFNL come
        /// last; they have no case in the converter.
        /// </summary>
        public static IReadOnlyList<ElectricalItemsUS> LightFixturesUS = new List<ElectricalItemsUS>(
            new[]
            {
                ElectricalItemsUS.NONE, ElectricalItemsUS.LITAV, ElectricalItemsUS.LITAV_PLUS,
                ElectricalItemsUS.LITAV_PLUS_PLUS, ElectricalItemsUS.LITAV_MINUS, ElectricalItemsUS.LITFL,
                ElectricalItemsUS.LITFL_PLUS, ElectricalItemsUS.LITFL_PLUS_PLUS, ElectricalItemsUS.LITFL_MINUS,
                ElectricalItemsUS.LITFL12, ElectricalItemsUS.LITFL12_PLUS, ElectricalItemsUS.LITFL14,
                ElectricalItemsUS.LITFL14_PLUS, ElectricalItemsUS.LITFL16, ElectricalItemsUS.LITFL16_PLUS,
                ElectricalItemsUS.LITFL18, ElectricalItemsUS.LITFL18_PLUS, ElectricalItemsUS.LITFL24,
                ElectricalItemsUS.LITFL24_PLUS, ElectricalItemsUS.LITFL26, ElectricalItemsUS.LITFL26_PLUS,
                ElectricalItemsUS.LITFL28, ElectricalItemsUS.LITFL28_PLUS, ElectricalItemsUS.LITFL44,
                ElectricalItemsUS.LITFL44_PLUS, ElectricalItemsUS.LITFL46, ElectricalItemsUS.LITFL46_PLUS,
                ElectricalItemsUS.LITFL48, ElectricalItemsUS.LITFL48_PLUS, ElectricalItemsUS.LITFLACT,
                ElectricalItemsUS.LITFLACT2, ElectricalItemsUS.LITFLACT4, ElectricalItemsUS.LITFLC,
                ElectricalItemsUS.LITBAR2, ElectricalItemsUS.LITBAR2_PLUS, ElectricalItemsUS.LITBAR3,
                ElectricalItemsUS.LITBAR3_PLUS, ElectricalItemsUS.LITBAR4, ElectricalItemsUS.LITBAR4_PLUS,
                ElectricalItemsUS.LITBAR5, ElectricalItemsUS.LITBAR5_PLUS, ElectricalItemsUS.LITBAR6,
                ElectricalItemsUS.LITBAR6_PLUS, ElectricalItemsUS.LITBAR8, ElectricalItemsUS.LITBAR8_PLUS,
                ElectricalItemsUS.ELELITFN, ElectricalItemsUS.ELELITFNL
            });

        /// <summary>
        /// Seventeen US fan items with NONE at index 0, followed by the HVCBVENT, HVCBVLIT and
        /// ELEBFAN groups. The four ELEFAN members at the end are the only entries here that
        /// ConvertPre25ItemUS maps from old codes.
        /// </summary>
        public static IReadOnlyList<ElectricalItemsUS> FansUS = new List<ElectricalItemsUS>(new[]
        {
            ElectricalItemsUS.NONE,
            ElectricalItemsUS.HVCBVENT,
            ElectricalItemsUS.HVCBVENT_P,
            ElectricalItemsUS.HVCBVENT_P_P,
            ElectricalItemsUS.HVCBVENT_M,
            ElectricalItemsUS.HVCBVENT_RS,
            ElectricalItemsUS.HVCBVLIT,
            ElectricalItemsUS.HVCBVLIT_P,
            ElectricalItemsUS.HVCBVLIT_P_P,
            ElectricalItemsUS.HVCBVLIT_M,
            ElectricalItemsUS.ELEBFAN,
            ElectricalItemsUS.ELEBFAN_G,
            ElectricalItemsUS.ELEBFAN_L,
            ElectricalItemsUS.ELEFAN,
            ElectricalItemsUS.ELEFAN_PLUS,
            ElectricalItemsUS.ELEFAN_PLUS_PLUS,
            ElectricalItemsUS.ELEFAN_MINUS,
        });

        /// <summary>
        /// Ten UK fan items with NONE at index 0, matching the layout of FansUS. This list holds
        /// ElectricalItemsUK values, so it cannot be compared with the US lists without a cast.
        /// </summary>
        public static IReadOnlyList<ElectricalItemsUK> FansUK = new List<ElectricalItemsUK>(new[]
        {
            ElectricalItemsUK.NONE,
            ElectricalItemsUK.ELEFAN,
            ElectricalItemsUK.ELEBFAN,
            ElectricalItemsUK.ELEBFAN_M,
            ElectricalItemsUK.ELEBFAN_P,
            ElectricalItemsUK.ELEBFANL,
            ElectricalItemsUK.ELEBFANL_L,
            ElectricalItemsUK.ELEBFANL_G,
            ElectricalItemsUK.ELEFANRF,
            ElectricalItemsUK.ELEBFANRF
        });
    }
}
