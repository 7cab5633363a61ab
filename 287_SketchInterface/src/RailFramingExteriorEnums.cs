/*
 * Holds the rail material tables, the rail orientation choice and the labor ID used for rail
 * framing. Each table is a public static array that starts with FRAMINGID_NONE at index 0, and the
 * remaining entries keep a fixed order that any index into the table relies on. Because the tables
 * are fields rather than properties, every caller shares one instance, and a write to an element
 * is seen by all.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

#pragma warning disable SA1615 // Element return value should be documented.
namespace Sketch.Interface
{
    public static class RailFramingExteriorEnums
    {
        /// <summary>
        /// This field is public, static and writable. It holds the same ID as
        /// FenceFramingEnums.FENCE_FRAMING_LABOR, but assigning one does not change the other.
        /// </summary>
        public static FRAME_MATERIAL_ID FRAMING_LABOR = FRAME_MATERIAL_ID.FRAMINGID_RAIL_LABOR;
        /// <summary>
        /// The enum is nested in the static class, so it is referenced as
        /// RailFramingExteriorEnums.RailOrientation. Vertical is 0 and Horizontal is 1, and each
        /// carries a resource key through SketchResIDAttribute.
        /// </summary>
        public enum RailOrientation
        {
            [SketchResIDAttribute("RAIL_ORIENT_HORIZ")]
            Vertical,
            [SketchResIDAttribute("RAIL_ORIENT_VERT")]
            Horizontal,
            /// <summary>
            /// Max is 2, the count of real values, so a loop from 0 up to but not including Max
            /// visits Vertical and Horizontal.
            /// </summary>
            Max
        }
        /// <summary>
        /// Covers 2x2 in F, T, C, R and P forms, two pipe entries, 2x4 and 2x6 in F, T, C and R
        /// forms, and 4x4P, for 17 entries at indices 0 to 16.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRM_RAIL_BALUSTER = new FRAME_MATERIAL_ID[] {
            FRAME_MATERIAL_ID.FRAMINGID_NONE,       // RLBA_NONE,
            FRAME_MATERIAL_ID.FRAMINGID_2x2F,       // RLBA_2x2_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x2T,       // RLBA_2x2_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x2C,       // RLBA_2x2_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x2R,       // RLBA_2x2_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x2P,       // RLBA_2x2_P,
            FRAME_MATERIAL_ID.FRAMINGID_1x1_PIPE,      // RLBA_1x1_PIPE,
            FRAME_MATERIAL_ID.FRAMINGID_1x1_CURVED_PIPE,      // RLBA_1x1_CURVE_PIPE,
            FRAME_MATERIAL_ID.FRAMINGID_2x4F,       // RLBA_2x4_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4T,       // RLBA_2x4_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4C,       // RLBA_2x4_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4R,       // RLBA_2x4_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6F,       // RLBA_2x6_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6T,       // RLBA_2x6_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6C,       // RLBA_2x6_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6R,       // RLBA_2x6_RU,
            FRAME_MATERIAL_ID.FRAMINGID_4x4P,       // RLBA_4x4P
            };
        /// <summary>
        /// Grouped by post size, with 4x4 first, then 4x6 and 6x6; 15 entries at indices 0 to 14.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRM_RAIL_POSTS = new FRAME_MATERIAL_ID[] {
            FRAME_MATERIAL_ID.FRAMINGID_NONE,           // RLP_NONE,
            FRAME_MATERIAL_ID.FRAMINGID_4X4F,           // RLP_4X4_FU,
            FRAME_MATERIAL_ID.FRAMINGID_4X4T,           // RLP_4X4_TU,
            FRAME_MATERIAL_ID.FRAMINGID_4X4E,           // RLP_4X4ERT_FU,
            FRAME_MATERIAL_ID.FRAMINGID_4X4R,          // RLP_4X4R_RU,
            FRAME_MATERIAL_ID.FRAMINGID_4X4C,           // RLP_4X4C_CU
            FRAME_MATERIAL_ID.FRAMINGID_4X6F,           // RLP_4X6_FU,
            FRAME_MATERIAL_ID.FRAMINGID_4X6T,           // RLP_4X6_TU,
            FRAME_MATERIAL_ID.FRAMINGID_4X6E,           // RLP_4X6ERT_FU
            FRAME_MATERIAL_ID.FRAMINGID_6X6F,           // RLP_6X6_FU,
            FRAME_MATERIAL_ID.FRAMINGID_6X6T,           // RLP_6X6_TU,
            FRAME_MATERIAL_ID.FRAMINGID_6X6C,           // RLP_6X6_FC,
            FRAME_MATERIAL_ID.FRAMINGID_6X6E,           // RLP_6X6_FE,
            FRAME_MATERIAL_ID.FRAMINGID_4x4P,           // RLP_4X4P
            FRAME_MATERIAL_ID.FRAMINGID_4X6T           // RLP_4X6_TU,                        
            };
        /// <summary>
        /// The cap and shoe tables hold the same first eleven entries, so index 5 is FRAMINGID_2x6F
        /// in both. Only index 11 differs: the cap table has the top-rail P form there.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRM_RAIL_CAP = new FRAME_MATERIAL_ID[] {
            FRAME_MATERIAL_ID.FRAMINGID_NONE,       // RLCP_NONE,
            FRAME_MATERIAL_ID.FRAMINGID_2x4F,           // RLCP_2x4_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4T,           // RLCP_2x4_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4C,           // RLCP_2x4_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4R,           // RLCP_2x4_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6F,           // RLCP_2x6_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6T,           // RLCP_2x6_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6C,           // RLCP_2x6_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6R,           // RLCP_2x6_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x8F,           // RLCP_2x8_F,
            FRAME_MATERIAL_ID.FRAMINGID_2x8T,           // RLCP_2x8_T,
			FRAME_MATERIAL_ID.FRAMINGID_2X4P_TOP_RAIL           // RLCP_2X4_P,
            };
        /// <summary>
        /// Matches gblFRM_RAIL_CAP up to index 10, while index 11 holds FRAMINGID_2X4P_BOTTOM_RAIL.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRM_RAIL_SHOE = new FRAME_MATERIAL_ID[] {
            FRAME_MATERIAL_ID.FRAMINGID_NONE,       // RLS_NONE,
            FRAME_MATERIAL_ID.FRAMINGID_2x4F,           // RLS_2x4_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4T,           // RLS_2x4_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4C,           // RLS_2x4_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4R,           // RLS_2x4_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6F,           // RLS_2x6_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6T,           // RLS_2x6_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6C,           // RLS_2x6_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6R,           // RLS_2x6_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x8F,           // RLS_2x8_F,
            FRAME_MATERIAL_ID.FRAMINGID_2x8T,           // RLS_2x8_T,
			FRAME_MATERIAL_ID.FRAMINGID_2X4P_BOTTOM_RAIL
        };
        /// <summary>
        /// Matches the first eleven entries of the cap and shoe tables but has no P entry, so index
        /// 11, which is valid for those tables, is out of range here.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRM_RAIL_RAIL = new FRAME_MATERIAL_ID[] {
            FRAME_MATERIAL_ID.FRAMINGID_NONE,       // RLR_NONE,
            FRAME_MATERIAL_ID.FRAMINGID_2x4F,           // RLR_2x4_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4T,           // RLR_2x4_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4C,           // RLR_2x4_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x4R,           // RLR_2x4_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6F,           // RLR_2x6_FU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6T,           // RLR_2x6_TU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6C,           // RLR_2x6_CU,
            FRAME_MATERIAL_ID.FRAMINGID_2x6R,           // RLR_2x6_RU,
            FRAME_MATERIAL_ID.FRAMINGID_2x8F,           // RLR_2x8_F,
            FRAME_MATERIAL_ID.FRAMINGID_2x8T            // RLR_2x8_T
        };
    }
}
