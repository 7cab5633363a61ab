/*
 * Defines the US electrical items as enum members, each tagged with an ItemCode string and a
 * GroupID number through attributes from Sketch.CoreEnumerations. Numeric values come only from
 * declaration order: NONE is 0, the tagged items run from 1 to 71, and COUNT ends the list at 72.
 * Each item code here is distinct, but many members share a GroupID, so a group number alone does
 * not identify one member.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// Only NONE has an explicit value, so inserting, removing or moving a member renumbers every
    /// later member and COUNT.
    /// </summary>
    public enum ElectricalItemsUS
    {
        /// <summary>
        /// NONE carries neither attribute, and as value 0 it is also the default of any unassigned
        /// field of this type.
        /// </summary>
        NONE = 0,
        /// <summary>
        /// Suffixed variants (+, ++, -) reuse the GroupID of their base code, as ELEOS+ does with
        /// 858.
        /// </summary>
        [ItemCode("ELEOS"), GroupID(858)]
        ELEOS,
        [ItemCode("ELEOS+"), GroupID(858)]
        ELEOS_PLUS,
        [ItemCode("ELE110"), GroupID(848)]
        ELE110,
        [ItemCode("ELE220"), GroupID(850)]
        ELE220,
        [ItemCode("ELEGFI"), GroupID(1944)]
        ELEGFI,
        [ItemCode("ELEOSS"), GroupID(835)]
        ELEOSS,
        [ItemCode("ELEOSS+"), GroupID(835)]
        ELEOSS_PLUS,
        [ItemCode("ELE110S"), GroupID(849)]
        ELE110S,
        /// <summary>
        /// This is not a suffixed variant, yet it shares group 848 with ELE110, so one group can
        /// span different base codes.
        /// </summary>
        [ItemCode("ELE110BOX"), GroupID(848)]
        ELE110BOX,
        [ItemCode("LITAV"), GroupID(2742)]
        LITAV,
        [ItemCode("LITAV+"), GroupID(2742)]
        LITAV_PLUS,
        [ItemCode("LITAV++"), GroupID(2742)]
        LITAV_PLUS_PLUS,
        [ItemCode("LITAV-"), GroupID(2742)]
        LITAV_MINUS,
        [ItemCode("LITFL"), GroupID(2782)]
        LITFL,
        [ItemCode("LITFL+"), GroupID(2782)]
        LITFL_PLUS,
        [ItemCode("LITFL++"), GroupID(2782)]
        LITFL_PLUS_PLUS,
        [ItemCode("LITFL-"), GroupID(2782)]
        LITFL_MINUS,
        /// <summary>
        /// Member names drop the hyphen of the item code (LITFL1-2 becomes LITFL12), so the
        /// attribute, not the member name, holds the exact code.
        /// </summary>
        [ItemCode("LITFL1-2"), GroupID(2787)]
        LITFL12,
        [ItemCode("LITFL1-2+"), GroupID(2787)]
        LITFL12_PLUS,
        [ItemCode("LITFL1-4"), GroupID(2790)]
        LITFL14,
        [ItemCode("LITFL1-4+"), GroupID(2790)]
        LITFL14_PLUS,
        [ItemCode("LITFL1-6"), GroupID(2793)]
        LITFL16,
        [ItemCode("LITFL1-6+"), GroupID(2793)]
        LITFL16_PLUS,
        [ItemCode("LITFL1-8"), GroupID(2796)]
        LITFL18,
        [ItemCode("LITFL1-8+"), GroupID(2796)]
        LITFL18_PLUS,
        [ItemCode("LITFL2-4"), GroupID(2799)]
        LITFL24,
        [ItemCode("LITFL2-4+"), GroupID(2799)]
        LITFL24_PLUS,
        [ItemCode("LITFL2-6"), GroupID(2802)]
        LITFL26,
        [ItemCode("LITFL2-6+"), GroupID(2802)]
        LITFL26_PLUS,
        [ItemCode("LITFL2-8"), GroupID(2805)]
        LITFL28,
        [ItemCode("LITFL2-8+"), GroupID(2805)]
        LITFL28_PLUS,
        [ItemCode("LITFL4-4"), GroupID(2808)]
        LITFL44,
        [ItemCode("LITFL4-4+"), GroupID(2808)]
        LITFL44_PLUS,
        [ItemCode("LITFL4-6"), GroupID(2811)]
        LITFL46,
        [ItemCode("LITFL4-6+"), GroupID(2811)]
        LITFL46_PLUS,
        [ItemCode("LITFL4-8"), GroupID(2814)]
        LITFL48,
        [ItemCode("LITFL4-8+"), GroupID(2814)]
        LITFL48_PLUS,
        [ItemCode("LITFLACT"), GroupID(2817)]
        LITFLACT,
        [ItemCode("LITFLACT2"), GroupID(2819)]
        LITFLACT2,
        [ItemCode("LITFLACT4"), GroupID(2821)]
        LITFLACT4,
        [ItemCode("LITFLC"), GroupID(2823)]
        LITFLC,
        [ItemCode("LITBAR2"), GroupID(2749)]
        LITBAR2,
        [ItemCode("LITBAR2+"), GroupID(2749)]
        LITBAR2_PLUS,
        [ItemCode("LITBAR3"), GroupID(2752)]
        LITBAR3,
        [ItemCode("LITBAR3+"), GroupID(2752)]
        LITBAR3_PLUS,
        [ItemCode("LITBAR4"), GroupID(2755)]
        LITBAR4,
        [ItemCode("LITBAR4+"), GroupID(2755)]
        LITBAR4_PLUS,
        [ItemCode("LITBAR5"), GroupID(2758)]
        LITBAR5,
        [ItemCode("LITBAR5+"), GroupID(2758)]
        LITBAR5_PLUS,
        [ItemCode("LITBAR6"), GroupID(2761)]
        LITBAR6,
        [ItemCode("LITBAR6+"), GroupID(2761)]
        LITBAR6_PLUS,
        [ItemCode("LITBAR8"), GroupID(2764)]
        LITBAR8,
        [ItemCode("LITBAR8+"), GroupID(2764)]
        LITBAR8_PLUS,
        [ItemCode("ELEFAN"), GroupID(1934)]
        ELEFAN,
        [ItemCode("ELEFAN+"), GroupID(1934)]
        ELEFAN_PLUS,
        [ItemCode("ELEFAN++"), GroupID(1934)]
        ELEFAN_PLUS_PLUS,
        [ItemCode("ELEFAN-"), GroupID(1934)]
        ELEFAN_MINUS,
        /// <summary>
        /// The member names add an ELE prefix that the item codes LITFN and LITFNL lack.
        /// </summary>
        [ItemCode("LITFN"), GroupID(2829)]
        ELELITFN,
        [ItemCode("LITFNL"), GroupID(2834)]
        ELELITFNL,
        [ItemCode("ELEBFAN"), GroupID(1849)]
        ELEBFAN,
        /// <summary>
        /// The &lt; and &gt; codes appear as L and G in member names, and unlike the plus and minus
        /// variants each has its own group: 1849, 1851 and 1853.
        /// </summary>
        [ItemCode("ELEBFAN<"), GroupID(1851)]
        ELEBFAN_L,
        [ItemCode("ELEBFAN>"), GroupID(1853)]
        ELEBFAN_G,

        /// <summary>
        /// All nine members from here on, including the RS and VLIT codes, share group 10524.
        /// </summary>
        [ItemCode("HVCBVENT"), GroupID(10524)]
        HVCBVENT,

        [ItemCode("HVCBVENT+"), GroupID(10524)]
        HVCBVENT_P,

        [ItemCode("HVCBVENT++"), GroupID(10524)]
        HVCBVENT_P_P,

        [ItemCode("HVCBVENT-"), GroupID(10524)]
        HVCBVENT_M,

        [ItemCode("HVCBVENTRS"), GroupID(10524)]
        HVCBVENT_RS,

        [ItemCode("HVCBVLIT"), GroupID(10524)]
        HVCBVLIT,

        [ItemCode("HVCBVLIT+"), GroupID(10524)]
        HVCBVLIT_P,

        [ItemCode("HVCBVLIT++"), GroupID(10524)]
        HVCBVLIT_P_P,

        [ItemCode("HVCBVLIT-"), GroupID(10524)]
        HVCBVLIT_M,

        /// <summary>
        /// COUNT has no attributes, and its value 72 equals the number of members declared before
        /// it, counting NONE.
        /// </summary>
        COUNT
    }
}
