/*
 * Defines the numeric identifiers for framing, stair, railing, fence, labor and hardware
 * materials. Each identifier carries a SketchResID resource key that supplies its display name.
 * Two negative sentinels come first, then a run that starts at 0 and rises by one per member in
 * declaration order, so each number depends on every member above it. FRAMING_ID_MAX closes that
 * run, and the members after it are marked Browsable(false) and sit above the bound. Some resource
 * keys are shared by more than one member, so a key does not identify a member on its own.
 */
using Sketch.CoreEnumerations;
using System.ComponentModel;

namespace Sketch.Interface
{
    /// <summary>
    /// The numeric value of this enumeration is stored as Framing.MaterialId (String32).
    /// The format should stay the same, although the order can be changed.
    /// </summary>
    public enum FRAME_MATERIAL_ID
    {
        /// <summary>
        /// No underlying type is declared, so every value is an int. This explicit -2 lies below
        /// the 0-based run, so no material number can collide with it however members lower down
        /// are added or moved.
        /// </summary>
        [SketchResID("SKT_PROPERTIES_MULTIPLE")]                  FRAMINGID_MULT = -2,
        /// <summary>
        /// This is the other explicit sentinel. Code that treats 0 up to FRAMING_ID_MAX as real
        /// materials must handle -1 and -2 on their own, because they fall outside that range.
        /// </summary>
        [SketchResID("NONE")]                                     FRAMINGID_NONE = -1,

        /// <summary>
        /// The explicit 0 anchors the run. Every later member takes the previous value plus one, so
        /// FRAMINGID_2x6 is 1, FRAMINGID_2x8 is 2, FRAMINGID_2x10 is 3 and FRAMINGID_2x12 is 4.
        /// Without the explicit 0 the value would still follow -1, but it would change if the
        /// sentinels above were edited.
        /// </summary>
        [SketchResID("TBLMAC_2x4_UINAME")]                        FRAMINGID_2x4 = 0,
        /// <summary>
        /// Blank lines and grouping have no effect on numbering. Only the count of members above a
        /// member decides its value.
        /// </summary>
        [SketchResID("TBLMAC_2x6_UINAME")]                        FRAMINGID_2x6,
        [SketchResID("TBLMAC_2x8_UINAME")]                        FRAMINGID_2x8,
        [SketchResID("TBLMAC_2x10_UINAME")]                       FRAMINGID_2x10,
        [SketchResID("TBLMAC_2x12_UINAME")]                       FRAMINGID_2x12,

        /// <summary>
        /// The TJI and truss block runs from 5 (FRAMINGID_TJI_9_LT) to 20 (FRAMINGID_TRUSS_22).
        /// Inserting one member anywhere above would move every value from here down by one,
        /// including values already stored.
        /// </summary>
        [SketchResID("TBLMAC_TJI_9_LT_UINAME")]                   FRAMINGID_TJI_9_LT,
        [SketchResID("TBLMAC_TJI_9_UINAME")]                      FRAMINGID_TJI_9,
        [SketchResID("TBLMAC_TJI_12_LT_UINAME")]                  FRAMINGID_TJI_12_LT,
        [SketchResID("TBLMAC_TJI_12_UINAME")]                     FRAMINGID_TJI_12,
        [SketchResID("TBLMAC_TJI_12_GT_UINAME")]                  FRAMINGID_TJI_12_GT,
        /// <summary>
        /// FRAMINGID_TJI_12_GT_GT is 10, and the same pattern repeats for sizes 14 and 16, ending
        /// at 18 for FRAMINGID_TJI_16_GT_GT.
        /// </summary>
        [SketchResID("TBLMAC_TJI_12_GT_GT_UINAME")]               FRAMINGID_TJI_12_GT_GT,
        [SketchResID("TBLMAC_TJI_14_LT_UINAME")]                  FRAMINGID_TJI_14_LT,
        [SketchResID("TBLMAC_TJI_14_UINAME")]                     FRAMINGID_TJI_14,
        [SketchResID("TBLMAC_TJI_14_GT_UINAME")]                  FRAMINGID_TJI_14_GT,
        [SketchResID("TBLMAC_TJI_14_GT_GT_UINAME")]               FRAMINGID_TJI_14_GT_GT,
        [SketchResID("TBLMAC_TJI_16_LT_UINAME")]                  FRAMINGID_TJI_16_LT,
        [SketchResID("TBLMAC_TJI_16_UINAME")]                     FRAMINGID_TJI_16,
        [SketchResID("TBLMAC_TJI_16_GT_UINAME")]                  FRAMINGID_TJI_16_GT,
        [SketchResID("TBLMAC_TJI_16_GT_GT_UINAME")]               FRAMINGID_TJI_16_GT_GT,
        /// <summary>
        /// FRAMINGID_TRUSS_16 is 19. Each name has its own key even where names differ only by a
        /// suffix, so these members show distinct labels.
        /// </summary>
        [SketchResID("TBLMAC_TRUSS_16_UINAME")]                   FRAMINGID_TRUSS_16,
        [SketchResID("TBLMAC_TRUSS_22_UINAME")]                   FRAMINGID_TRUSS_22,

        /// <summary>
        /// Beams take 21 through 24: FRAMINGID_BEAM_6 is 21 and FRAMINGID_BEAM_12 is 24.
        /// </summary>
        [SketchResID("TBLMAC_BEAM_6_UINAME")]                     FRAMINGID_BEAM_6,
        [SketchResID("TBLMAC_BEAM_8_UINAME")]                     FRAMINGID_BEAM_8,
        [SketchResID("TBLMAC_BEAM_10_UINAME")]                    FRAMINGID_BEAM_10,
        [SketchResID("TBLMAC_BEAM_12_UINAME")]                    FRAMINGID_BEAM_12,

        /// <summary>
        /// FRAMINGID_4X4E is 25 and FRAMINGID_6X6E is 26.
        /// </summary>
        [SketchResID("TBLMAC_4X4E_UINAME")]                       FRAMINGID_4X4E,
        [SketchResID("TBLMAC_6X6E_UINAME")]                       FRAMINGID_6X6E,

        /// <summary>
        /// FRAMINGID_2x4J is 27, but its resource key is the same as FRAMINGID_2x4, which is 0. The
        /// two show the same label yet keep different numbers. Only the number tells them apart,
        /// and a lookup from key back to member cannot decide between them. The same holds for the
        /// 2x6J through 2x12J members, 28 to 31, which match 1 to 4.
        /// </summary>
        [SketchResID("TBLMAC_2x4_UINAME")]                        FRAMINGID_2x4J,
        [SketchResID("TBLMAC_2x6_UINAME")]                        FRAMINGID_2x6J,
        [SketchResID("TBLMAC_2x8_UINAME")]                        FRAMINGID_2x8J,
        [SketchResID("TBLMAC_2x10_UINAME")]                       FRAMINGID_2x10J,
        [SketchResID("TBLMAC_2x12_UINAME")]                       FRAMINGID_2x12J,

        /// <summary>
        /// This F, T, C and R set for 2x4 takes 32 through 35, each with its own key, unlike the J
        /// group just above.
        /// </summary>
        [SketchResID("TBLMAC_2x4F_UINAME")]                       FRAMINGID_2x4F,
        [SketchResID("TBLMAC_2x4T_UINAME")]                       FRAMINGID_2x4T,
        [SketchResID("TBLMAC_2x4C_UINAME")]                       FRAMINGID_2x4C,
        [SketchResID("TBLMAC_2x4R_UINAME")]                       FRAMINGID_2x4R,

        /// <summary>
        /// FRAMINGID_5_4x6T1 is 36 and FRAMINGID_5_4x6T2 is 37.
        /// </summary>
        [SketchResID("TBLMAC_5_4x6T1_UINAME")]                    FRAMINGID_5_4x6T1,
        [SketchResID("TBLMAC_5_4x6T2_UINAME")]                    FRAMINGID_5_4x6T2,

        /// <summary>
        /// The 2x6 set of four takes 38 through 41. FRAMINGID_2x6R, at 41, is the last of it.
        /// </summary>
        [SketchResID("TBLMAC_2x6F_UINAME")]                       FRAMINGID_2x6F,
        [SketchResID("TBLMAC_2x6T_UINAME")]                       FRAMINGID_2x6T,
        [SketchResID("TBLMAC_2x6C_UINAME")]                       FRAMINGID_2x6C,
        [SketchResID("TBLMAC_2x6R_UINAME")]                       FRAMINGID_2x6R,

        /// <summary>
        /// FRAMINGID_2x8F is 42 and FRAMINGID_2x8T is 43. The blank lines between single entries
        /// from here on add no gaps.
        /// </summary>
        [SketchResID("TBLMAC_2x8F_UINAME")]                       FRAMINGID_2x8F,

        [SketchResID("TBLMAC_2x8T_UINAME")]                       FRAMINGID_2x8T,

        /// <summary>
        /// The pairs continue in steps of one: 2x10F is 44, 2x10T is 45, 2x12F is 46 and 2x12T is
        /// 47.
        /// </summary>
        [SketchResID("TBLMAC_2x10F_UINAME")]                      FRAMINGID_2x10F,

        [SketchResID("TBLMAC_2x10T_UINAME")]                      FRAMINGID_2x10T,

        [SketchResID("TBLMAC_2x12F_UINAME")]                      FRAMINGID_2x12F,

        [SketchResID("TBLMAC_2x12T_UINAME")]                      FRAMINGID_2x12T,

        /// <summary>
        /// FRAMINGID_5_4x6P is 48, FRAMINGID_2x6P is 49 and FRAMINGID_2x4P is 50. That makes 2x4P
        /// the last value before the marker comment below.
        /// </summary>
        [SketchResID("TBLMAC_5_4x6P_UINAME")]                     FRAMINGID_5_4x6P,

        [SketchResID("TBLMAC_2x6P_UINAME")]                       FRAMINGID_2x6P,

        [SketchResID("TBLMAC_2x4P_UINAME")]                       FRAMINGID_2x4P,

        //START OF FRAMING VECTOR MEMBER CID VALUES !!!!!!!!!!!!!!!!

        [SketchResID("TBLMAC_1x4H_UINAME")]                       FRAMINGID_1x4H,
        /// <summary>
        /// The marker comment above does not restart or offset the count. FRAMINGID_1x4H, just
        /// above, is 51, so this member is 52, FRAMINGID_1x6H is 53 and FRAMINGID_5_4x6H is 54.
        /// </summary>
        [SketchResID("TBLMAC_5_4x4H_UINAME")]                     FRAMINGID_5_4x4H,

        [SketchResID("TBLMAC_1x6H_UINAME")]                       FRAMINGID_1x6H,
        [SketchResID("TBLMAC_5_4x6H_UINAME")]                     FRAMINGID_5_4x6H,

        /// <summary>
        /// FRAMINGID_1x6V is 55 and FRAMINGID_1x6VI is 56.
        /// </summary>
        [SketchResID("TBLMAC_1x6V_UINAME")]                       FRAMINGID_1x6V,

        [SketchResID("TBLMAC_1x6VI_UINAME")]                      FRAMINGID_1x6VI,

        /// <summary>
        /// The 4X4 set takes 57 through 60. Its order is F, T, R, C, unlike the F, T, C, R order of
        /// the 2x4 and 2x6 sets, and each number follows this written order.
        /// </summary>
        [SketchResID("TBLMAC_4X4F_UINAME")]                       FRAMINGID_4X4F,
        [SketchResID("TBLMAC_4X4T_UINAME")]                       FRAMINGID_4X4T,
        [SketchResID("TBLMAC_4X4R_UINAME")]                       FRAMINGID_4X4R,
        [SketchResID("TBLMAC_4X4C_UINAME")]                       FRAMINGID_4X4C,

        /// <summary>
        /// FRAMINGID_4X6F is 61, FRAMINGID_4X6T is 62 and FRAMINGID_4X6E is 63.
        /// </summary>
        [SketchResID("TBLMAC_4X6F_UINAME")]                       FRAMINGID_4X6F,

        [SketchResID("TBLMAC_4X6T_UINAME")]                       FRAMINGID_4X6T,

        [SketchResID("TBLMAC_4X6E_UINAME")]                       FRAMINGID_4X6E,

        /// <summary>
        /// The 6X6 set takes 64 through 66 and has no R member.
        /// </summary>
        [SketchResID("TBLMAC_6X6F_UINAME")]                       FRAMINGID_6X6F,
        [SketchResID("TBLMAC_6X6T_UINAME")]                       FRAMINGID_6X6T,
        [SketchResID("TBLMAC_6X6C_UINAME")]                       FRAMINGID_6X6C,

        /// <summary>
        /// From here the keys drop the TBLMAC_ prefix and _UINAME suffix that most keys above use.
        /// The attribute takes any string, so a resource lookup must match these exact spellings.
        /// FRAMINGID_2x2F is 67 and FRAMINGID_2x2R is 70.
        /// </summary>
        [SketchResID("2X2F")]                                     FRAMINGID_2x2F,
        [SketchResID("2X2T")]                                     FRAMINGID_2x2T,
        [SketchResID("2X2C")]                                     FRAMINGID_2x2C,
        [SketchResID("2X2R")]                                     FRAMINGID_2x2R,

        /// <summary>
        /// FRAMINGID_2x2P is 71.
        /// </summary>
        [SketchResID("2X2P")]                                     FRAMINGID_2x2P,

        /// <summary>
        /// FRAMINGID_1x1_PIPE is 72 and FRAMINGID_1x1_CURVED_PIPE is 73.
        /// </summary>
        [SketchResID("1X1_PIPE")]                                 FRAMINGID_1x1_PIPE,

        [SketchResID("1X1_CURVED_PIPE")]                          FRAMINGID_1x1_CURVED_PIPE,

        /// <summary>
        /// FRAMINGID_4x4P is 74.
        /// </summary>
        [SketchResID("4X4P")]                                     FRAMINGID_4x4P,

        /// <summary>
        /// The top rail is 75 and the bottom rail is 76, so the LVL block below starts at 77.
        /// </summary>
        [SketchResID("2X4P_TOP_RAIL")]                            FRAMINGID_2X4P_TOP_RAIL,
        [SketchResID("2X4P_BOTTOM_RAIL")]                         FRAMINGID_2X4P_BOTTOM_RAIL,

        // LVL Material
        [SketchResID("TBLMAC_LVL_9M_UINAME")]                     FRAMINGID_LVL_9M,
        /// <summary>
        /// In the LVL group, FRAMINGID_LVL_9M, just above, is 77. This member is 78, and the group
        /// runs through 82 for FRAMINGID_LVL_14M_LT.
        /// </summary>
        [SketchResID("TBLMAC_LVL_12M_UINAME")]                    FRAMINGID_LVL_12M,
        [SketchResID("TBLMAC_LVL_14M_UINAME")]                    FRAMINGID_LVL_14M,
        [SketchResID("TBLMAC_LVL_9M_LT_UINAME")]                  FRAMINGID_LVL_9M_LT,
        [SketchResID("TBLMAC_LVL_12M_LT__UINAME")]                FRAMINGID_LVL_12M_LT,
        [SketchResID("TBLMAC_LVL_14M_LT_UINAME")]                 FRAMINGID_LVL_14M_LT,

        // Stair Material
        [SketchResID("PAINT_GRADE")]                              FRAMINGID_1x12_16M,
        /// <summary>
        /// In the stair group, FRAMINGID_1x12_16M, above, is 83 and this member is 84. These keys
        /// name grades rather than sizes, so the size is carried only by the member name and
        /// number.
        /// </summary>
        [SketchResID("SOFTWOOD_STAIN_GRADE")]                     FRAMINGID_1x12_16S,
        [SketchResID("HARDWOOD_STAIN_GRADE")]                     FRAMINGID_1x12_16H,
        [SketchResID("PARTICLE_BOARD")]                           FRAMINGID_TREAD_12,
        [SketchResID("HARDWOOD")]                                 FRAMINGID_TREAD_H,
        [SketchResID("HARDWOOD_HIGH_GRADE")]                      FRAMINGID_TREAD_H_HG,
        /// <summary>
        /// FRAMINGID_TREAD_S, 89, and FRAMINGID_1x8_12S, 90, share one key. FRAMINGID_TREAD_H, 87,
        /// and FRAMINGID_1x8_12H, 91, share another. FRAMINGID_TREAD_H_HG, 88, and
        /// FRAMINGID_1x8_12H_HG, 92, share a third. Members in each pair show the same label and
        /// differ only by number.
        /// </summary>
        [SketchResID("SOFTWOOD")]                                 FRAMINGID_TREAD_S,
        [SketchResID("SOFTWOOD")]                                 FRAMINGID_1x8_12S,
        [SketchResID("HARDWOOD")]                                 FRAMINGID_1x8_12H,
        [SketchResID("HARDWOOD_HIGH_GRADE")]                      FRAMINGID_1x8_12H_HG,
        /// <summary>
        /// FRAMINGID_1x8_16M is 93 and FRAMINGID_1x8_16P is 94, which closes the stair group.
        /// </summary>
        [SketchResID("MDF")]                                      FRAMINGID_1x8_16M,
        [SketchResID("NUM2_PINE")]                                FRAMINGID_1x8_16P,

        // Framing Stair Strings
        [SketchResID("TBLMAC_RIM_UINAME")]                        FRAMINGID_RIM,
        /// <summary>
        /// FRAMINGID_RIM, above, is 95. This member is 96, and the group ends at 101 with
        /// FRAMINGID_RIM_LVL_16.
        /// </summary>
        [SketchResID("TBLMAC_RIM_GT_UINAME")]                     FRAMINGID_RIM_GT,
        [SketchResID("TBLMAC_RIM_GT_GT_UINAME")]                  FRAMINGID_RIM_GT_GT,
        [SketchResID("TBLMAC_RIM_GT_GT_GT_UINAME")]               FRAMINGID_RIM_GT_GT_GT,
        [SketchResID("TBLMAC_RIM_LVL_12_UINAME")]                 FRAMINGID_RIM_LVL_12,
        [SketchResID("TBLMAC_RIM_LVL_14_UINAME")]                 FRAMINGID_RIM_LVL_14,
        [SketchResID("TBLMAC_RIM_LVL_16_UINAME")]                 FRAMINGID_RIM_LVL_16,

        // Labor
        [SketchResID("TBLMAC_2x4J_LABOR_UINAME")]                 FRAMINGID_2x4J_LABOR,
        /// <summary>
        /// FRAMINGID_2x4J_LABOR, above, is 102, so this member is 103. The labor keys differ from
        /// the J material keys, so a labor member does not share a label with its material. The
        /// labor block runs through 120 for FRAMINGID_STR_RIS_LABOR.
        /// </summary>
        [SketchResID("TBLMAC_2x6J_LABOR_UINAME")]                 FRAMINGID_2x6J_LABOR,
        [SketchResID("TBLMAC_2x8J_LABOR_UINAME")]                 FRAMINGID_2x8J_LABOR,
        [SketchResID("TBLMAC_2x10J_LABOR_UINAME")]                FRAMINGID_2x10J_LABOR,
        [SketchResID("TBLMAC_2x12J_LABOR_UINAME")]                FRAMINGID_2x12J_LABOR,
        /// <summary>
        /// Plank labor members take 107 through 113, from FRAMINGID_PLANK_4_LABOR to
        /// FRAMINGID_PLANK_V_LABOR.
        /// </summary>
        [SketchResID("TBLMAC_PLANK_4_LABOR_UINAME")]              FRAMINGID_PLANK_4_LABOR,
        [SketchResID("TBLMAC_PLANK_6_LABOR_UINAME")]              FRAMINGID_PLANK_6_LABOR,
        [SketchResID("TBLMAC_PLANK_P4_LABOR_UINAME")]             FRAMINGID_PLANK_P4_LABOR,
        [SketchResID("TBLMAC_PLANK_P6_LABOR_UINAME")]             FRAMINGID_PLANK_P6_LABOR,
        [SketchResID("TBLMAC_PLANK_H4_LABOR_UINAME")]             FRAMINGID_PLANK_H4_LABOR,
        [SketchResID("TBLMAC_PLANK_H6_LABOR_UINAME")]             FRAMINGID_PLANK_H6_LABOR,
        [SketchResID("TBLMAC_PLANK_V_LABOR_UINAME")]              FRAMINGID_PLANK_V_LABOR,
        [SketchResID("TBLMAC_RAIL_LABOR_UINAME")]                 FRAMINGID_RAIL_LABOR,
        [SketchResID("TBLMAC_STR_STR_LABOR_UINAME")]              FRAMINGID_STR_STR_LABOR,
        [SketchResID("TBLMAC_FNC_SKRT_LABOR_UINAME")]             FRAMINGID_FNC_SKRT_LABOR,
        [SketchResID("TBLMAC_FNC_SKRT_O_LABOR_UINAME")]           FRAMINGID_FNC_SKRT_O_LABOR,
        [SketchResID("TBLMAC_STR_TRD_LABOR_UINAME")]              FRAMINGID_STR_TRD_LABOR,
        [SketchResID("TBLMAC_STR_TRD_P_LABOR_UINAME")]            FRAMINGID_STR_TRD_P_LABOR,
        [SketchResID("TBLMAC_STR_RIS_LABOR_UINAME")]              FRAMINGID_STR_RIS_LABOR,

        // Hardware Joists
        [SketchResID("TBLMAC_JOIST_HANGER_UINAME")]               FRAMINGID_JOIST_HANGER,
        /// <summary>
        /// FRAMINGID_JOIST_HANGER, above, is 121 and this member is 122. FRAMINGID_LAG_BOLT, below,
        /// is 123.
        /// </summary>
        [SketchResID("TBLMAC_JOIST_HANGER_GT_UINAME")]            FRAMINGID_JOIST_HANGER_GT,

        // Hardware Bolts
        [SketchResID("TBLMAC_LAG_BOLT_UINAME")]                   FRAMINGID_LAG_BOLT,

        // Railing Materials

        //Handrail
        [SketchResID("STANDARD")]                                 FRAMINGID_BAL_HANDRAIL_ST,
        /// <summary>
        /// FRAMINGID_BAL_HANDRAIL_ST, above, is 124. This member is 125 and
        /// FRAMINGID_BAL_HANDRAIL_HG is 126. The three keys here are general quality words with no
        /// material in them, so the label alone does not say which group a member belongs to.
        /// </summary>
        [SketchResID("ITEM_QUALITY_AVERAGE")]                     FRAMINGID_BAL_HANDRAIL_AV,
        [SketchResID("HIGH_DETAIL")]                              FRAMINGID_BAL_HANDRAIL_HG,

        //Railing
        [SketchResID("TBLMAC_BAL_BALUSTER_ST_UI")]                FRAMINGID_BAL_BALUSTER_ST,
        /// <summary>
        /// The railing keys from here end in _UI rather than _UINAME. Resource lookups must use the
        /// key exactly as written.
        /// </summary>
        [SketchResID("TBLMAC_BAL_BALUSTER_AV_UI")]                FRAMINGID_BAL_BALUSTER_AV,
        [SketchResID("TBLMAC_BAL_BALUSTER_HG_UI")]                FRAMINGID_BAL_BALUSTER_HG,
        [SketchResID("TBLMAC_BAL_BALUSTER_PR_UI")]                FRAMINGID_BAL_BALUSTER_PR,
        [SketchResID("TBLMAC_BAL_BALUSTER_M_UI")]                 FRAMINGID_BAL_BALUSTER_M,
        [SketchResID("TBLMAC_BAL_BALUSTER_MT2_UI")]               FRAMINGID_BAL_BALUSTER_MT2,
        [SketchResID("TBLMAC_BAL_BALUSTER_MB_UI")]                FRAMINGID_BAL_BALUSTER_MB,
        [SketchResID("TBLMAC_BAL_BALUSTER_MB2_UI")]               FRAMINGID_BAL_BALUSTER_MB2,
        [SketchResID("TBLMAC_BAL_BALUSTER_MK_UI")]                FRAMINGID_BAL_BALUSTER_MK,
        [SketchResID("TBLMAC_BAL_BALUSTER_MK2_UI")]               FRAMINGID_BAL_BALUSTER_MK2,
        [SketchResID("TBLMAC_BAL_BALUSTER_MS_UI")]                FRAMINGID_BAL_BALUSTER_MS,
        [SketchResID("TBLMAC_BAL_BALUSTER_MSH_UI")]               FRAMINGID_BAL_BALUSTER_MSH,

        // Newels
        [SketchResID("TBLMAC_BAL_NEWEL_ST_UI")]                   FRAMINGID_BAL_NEWEL_ST,
        /// <summary>
        /// The newel entries fall into two sets of three, BOX and BOXP, each with P, F and PD
        /// variants, numbered in the order written.
        /// </summary>
        [SketchResID("TBLMAC_BAL_NEWEL_AV_UI")]                   FRAMINGID_BAL_NEWEL_AV,
        [SketchResID("TBLMAC_BAL_NEWEL_HG_UI")]                   FRAMINGID_BAL_NEWEL_HG,
        [SketchResID("TBLMAC_BAL_NEWEL_BOX_P_UI")]                FRAMINGID_BAL_NEWEL_BOX_P,
        [SketchResID("TBLMAC_BAL_NEWEL_BOX_F_UI")]                FRAMINGID_BAL_NEWEL_BOX_F,
        [SketchResID("TBLMAC_BAL_NEWEL_BOX_PD_UI")]               FRAMINGID_BAL_NEWEL_BOX_PD,

        [SketchResID("TBLMAC_BAL_NEWEL_BOXP_P_UI")]               FRAMINGID_BAL_NEWEL_BOXP_P,
        [SketchResID("TBLMAC_BAL_NEWEL_BOXP_F_UI")]               FRAMINGID_BAL_NEWEL_BOXP_F,
        [SketchResID("TBLMAC_BAL_NEWEL_BOXP_PD_UI")]              FRAMINGID_BAL_NEWEL_BOXP_PD,

        // Fittings
        [SketchResID("TBLMAC_BAL_FITTINGS_E_AV_UI")]              FRAMINGID_BAL_FITTINGS_E_AV,
        /// <summary>
        /// The fitting keys pair E and GN with AV and HG.
        /// </summary>
        [SketchResID("TBLMAC_BAL_FITTINGS_E_HG_UI")]              FRAMINGID_BAL_FITTINGS_E_HG,
        [SketchResID("TBLMAC_BAL_FITTINGS_GN_AV_UI")]             FRAMINGID_BAL_FITTINGS_GN_AV,
        [SketchResID("TBLMAC_BAL_FITTINGS_GN_HG_UI")]             FRAMINGID_BAL_FITTINGS_GN_HG,

        // Steel Posts
        [SketchResID("TBLMAC_STL_POST_2_P_UI")]                   FRAMINGID_STL_POST_2_P,
        /// <summary>
        /// The steel post members pair sizes with P or SQ. Sizes 2, 4, 5, 6 and 8 have both forms
        /// and size 3 has only P, so the numbers do not step evenly by size.
        /// </summary>
        [SketchResID("TBLMAC_STL_POST_2_SQ_UI")]                  FRAMINGID_STL_POST_2_SQ,
        [SketchResID("TBLMAC_STL_POST_3_P_UI")]                   FRAMINGID_STL_POST_3_P,
        [SketchResID("TBLMAC_STL_POST_4_P_UI")]                   FRAMINGID_STL_POST_4_P,
        [SketchResID("TBLMAC_STL_POST_4_SQ_UI")]                  FRAMINGID_STL_POST_4_SQ,
        [SketchResID("TBLMAC_STL_POST_5_P_UI")]                   FRAMINGID_STL_POST_5_P,
        [SketchResID("TBLMAC_STL_POST_5_SQ_UI")]                  FRAMINGID_STL_POST_5_SQ,
        [SketchResID("TBLMAC_STL_POST_6_P_UI")]                   FRAMINGID_STL_POST_6_P,
        [SketchResID("TBLMAC_STL_POST_6_SQ_UI")]                  FRAMINGID_STL_POST_6_SQ,
        [SketchResID("TBLMAC_STL_POST_8_P_UI")]                   FRAMINGID_STL_POST_8_P,
        [SketchResID("TBLMAC_STL_POST_8_SQ_UI")]                  FRAMINGID_STL_POST_8_SQ,

        // Steel Drilled Posts
        [SketchResID("TBLMAC_DRILLED_PLATE_4")]                   FRAMINGID_DRILLED_PLATE_4,
        /// <summary>
        /// The drilled plate keys have no _UI or _UINAME suffix.
        /// </summary>
        [SketchResID("TBLMAC_DRILLED_PLATE_6")]                   FRAMINGID_DRILLED_PLATE_6,

        // Fences

        // Chain Link
        [SketchResID("TBLMAC_FENALU")]                            FRAMINGID_FENALU,
        /// <summary>
        /// The chain link keys are bare TBLMAC_ names with no suffix. They still differ from one
        /// another, so each member keeps a distinct label.
        /// </summary>
        [SketchResID("TBLMAC_FENALU_GT")]                         FRAMINGID_FENALU_GT,
        [SketchResID("TBLMAC_FENBW")]                             FRAMINGID_FENBW,
        [SketchResID("TBLMAC_FENBW_GT")]                          FRAMINGID_FENBW_GT,
        [SketchResID("TBLMAC_FENBWGT")]                           FRAMINGID_FENBWGT,
        [SketchResID("TBLMAC_FENBWGT_GT")]                        FRAMINGID_FENBWGT_GT,
        [SketchResID("TBLMAC_FENBWIRE")]                          FRAMINGID_FENBWIRE,
        [SketchResID("TBLMAC_FENBWIRE_GT")]                       FRAMINGID_FENBWIRE_GT,
        [SketchResID("TBLMAC_FENCL3")]                            FRAMINGID_FENCL3,
        [SketchResID("TBLMAC_FENCL4")]                            FRAMINGID_FENCL4,
        [SketchResID("TBLMAC_FENCL5")]                            FRAMINGID_FENCL5,
        [SketchResID("TBLMAC_FENCL6")]                            FRAMINGID_FENCL6,
        [SketchResID("TBLMAC_FENCL7")]                            FRAMINGID_FENCL7,
        [SketchResID("TBLMAC_FENCLV3")]                           FRAMINGID_FENCLV3,
        [SketchResID("TBLMAC_FENCLV4")]                           FRAMINGID_FENCLV4,
        [SketchResID("TBLMAC_FENCLV5")]                           FRAMINGID_FENCLV5,
        [SketchResID("TBLMAC_FENCLV6")]                           FRAMINGID_FENCLV6,
        [SketchResID("TBLMAC_FENMESH")]                           FRAMINGID_FENMESH,

        // Picket
        [SketchResID("TBLMAC_FENP")]                              FRAMINGID_FENP,
        /// <summary>
        /// The picket members follow the chain link block with no gap in numbering.
        /// </summary>
        [SketchResID("TBLMAC_FENP_GT")]                           FRAMINGID_FENP_GT,
        [SketchResID("TBLMAC_FENPRD2")]                           FRAMINGID_FENPRD2,
        [SketchResID("TBLMAC_FENPRD3")]                           FRAMINGID_FENPRD3,
        [SketchResID("TBLMAC_FENPRS2")]                           FRAMINGID_FENPRS2,
        [SketchResID("TBLMAC_FENPRS3")]                           FRAMINGID_FENPRS3,

        // Vinyl, Wood Fence
        [SketchResID("TBLMAC_FENVNL4")]                           FRAMINGID_FENVNL4,
        /// <summary>
        /// The vinyl and wood fence members pair a plain and a T form for wood sizes 4, 6 and 8.
        /// </summary>
        [SketchResID("TBLMAC_FENVNL6")]                           FRAMINGID_FENVNL6,
        [SketchResID("TBLMAC_FENWDF4")]                           FRAMINGID_FENWDF4,
        [SketchResID("TBLMAC_FENWDF4T")]                          FRAMINGID_FENWDF4T,
        [SketchResID("TBLMAC_FENWDF6")]                           FRAMINGID_FENWDF6,
        [SketchResID("TBLMAC_FENWDF6T")]                          FRAMINGID_FENWDF6T,
        [SketchResID("TBLMAC_FENWDF8")]                           FRAMINGID_FENWDF8,
        [SketchResID("TBLMAC_FENWDF8T")]                          FRAMINGID_FENWDF8T,

        /// <summary>
        /// The _PLS keys appear only in this group of four.
        /// </summary>
        [SketchResID("TBLMAC_FENWDFB4_PLS")]                      FRAMINGID_FENWDFB4_PLS,
        [SketchResID("TBLMAC_FENWDFB4T_PLS")]                     FRAMINGID_FENWDFB4T_PLS,
        [SketchResID("TBLMAC_FENWDFB6_PLS")]                      FRAMINGID_FENWDFB6_PLS,
        [SketchResID("TBLMAC_FENWDFB6T_PLS")]                     FRAMINGID_FENWDFB6T_PLS,

        /// <summary>
        /// This set of six pairs plain and T forms for sizes 4, 6 and 8.
        /// </summary>
        [SketchResID("TBLMAC_FENWDFBB4")]                         FRAMINGID_FENWDFBB4,
        [SketchResID("TBLMAC_FENWDFBB4T")]                        FRAMINGID_FENWDFBB4T,
        [SketchResID("TBLMAC_FENWDFBB6")]                         FRAMINGID_FENWDFBB6,
        [SketchResID("TBLMAC_FENWDFBB6T")]                        FRAMINGID_FENWDFBB6T,
        [SketchResID("TBLMAC_FENWDFBB8")]                         FRAMINGID_FENWDFBB8,
        [SketchResID("TBLMAC_FENWDFBB8T")]                        FRAMINGID_FENWDFBB8T,

        // Framing Steel Materials
        // Steel Beams
        [SketchResID("TBLMAC_STRFC_UI")]                          FRAMINGID_STRFC,
        /// <summary>
        /// FRAMINGID_STRFC has its own key, separate from the UK member FRAMINGID_UK_STRFC further
        /// down.
        /// </summary>
        [SketchResID("TBLMAC_STRFC_P_UI")]                        FRAMINGID_STRFC_P,

        // Stair Materials
        // Steel Treads
        [SketchResID("TBLMAC_STRTRD_P_UI")]                       FRAMINGID_STRTRD_P,
        /// <summary>
        /// The second "Stair Materials" heading only groups lines. The count simply continues from
        /// the steel beams, with nothing restarting here.
        /// </summary>
        [SketchResID("TBLMAC_STRTRDH_UI")]                        FRAMINGID_STRTRDH,
        [SketchResID("TBLMAC_STRTRDH_P_UI")]                      FRAMINGID_STRTRDH_P,
        [SketchResID("TBLMAC_STRTRDH_G_UI")]                      FRAMINGID_STRTRDH_G,
        [SketchResID("TBLMAC_STRTRDH_G_P_UI")]                    FRAMINGID_STRTRDH_G_P,
        [SketchResID("TBLMAC_STRTRDHC_UI")]                       FRAMINGID_STRTRDHC,
        [SketchResID("TBLMAC_STRTRDHC_G_UI")]                     FRAMINGID_STRTRDHC_G,
        [SketchResID("TBLMAC_STRTRDDD_UI")]                       FRAMINGID_STRTRDDD,
        [SketchResID("TBLMAC_STRTRDDD_G_UI")]                     FRAMINGID_STRTRDDD_G,
        [SketchResID("TBLMAC_STRTRDDF_UI")]                       FRAMINGID_STRTRDDF,
        [SketchResID("TBLMAC_STRTRDDS_UI")]                       FRAMINGID_STRTRDDS,
        [SketchResID("TBLMAC_STRTRDDS_G_UI")]                     FRAMINGID_STRTRDDS_G,

        // Fascia
        [SketchResID("TBLMAC_FNCSKRT_UI")]                        FRAMINGID_FNCSKRT,
        [SketchResID("TBLMAC_FNCSKRTH_UI")]                       FRAMINGID_FNCSKRTH,
        [SketchResID("TBLMAC_FNCSKRTO_UI")]                       FRAMINGID_FNCSKRTO,
        [SketchResID("TBLMAC_FNCSKRTOH_UI")]                      FRAMINGID_FNCSKRTOH,

        // Footing (sometimes called toe-kicks)
        [SketchResID("TBLMAC_FNCSKB_UI")]                         FRAMINGID_FNCSKB,
        [SketchResID("TBLMAC_FNCSKB_P_UI")]                       FRAMINGID_FNCSKB_P,

        // Braces
        [SketchResID("TBLMAC_FNCBALSHF_UI")]                      FRAMINGID_FNCBALSHF,
        [SketchResID("TBLMAC_FNCBALSHF_P_UI")]                    FRAMINGID_FNCBALSHF_P,
        [SketchResID("TBLMAC_FNCBALSHF_M_UI")]                    FRAMINGID_FNCBALSHF_M,

        // Big Treads
        [SketchResID("TBLMAC_FNC1X6_UI")]                         FRAMINGID_FNC1X6,
        [SketchResID("TBLMAC_FNC1X6H_UI")]                        FRAMINGID_FNC1X6H,
        [SketchResID("TBLMAC_FNC1X8_UI")]                         FRAMINGID_FNC1X8,

        // Apron
        [SketchResID("TBLMAC_FNCBAFTO_UI")]                       FRAMINGID_FNCBAFTO,
        [SketchResID("TBLMAC_FNCBAFTO_P_UI")]                     FRAMINGID_FNCBAFTO_P,
        [SketchResID("TBLMAC_FNCBAFV_UI")]                        FRAMINGID_FNCBAFV,
        [SketchResID("TBLMAC_FNCBAFV_P_UI")]                      FRAMINGID_FNCBAFV_P,

        // Stringer
        [SketchResID("TBLMAC_STRSTR_UI")]                         FRAMINGID_STRSTR,
        [SketchResID("TBLMAC_STRSTRT_UI")]                        FRAMINGID_STRSTRT,
        [SketchResID("TBLMAC_STRSTRE_UI")]                        FRAMINGID_STRSTRE,
        [SketchResID("TBLMAC_STRSTRC_UI")]                        FRAMINGID_STRSTRC,
        [SketchResID("TBLMAC_STRSTREX_UI")]                       FRAMINGID_STRSTREX,

        // Steel Riser
        [SketchResID("TBLMAC_STRRISER_UI")]                       FRAMINGID_STRRISER,
        [SketchResID("TBLMAC_STRRISER_G_UI")]                     FRAMINGID_STRRISER_G,
        [SketchResID("TBLMAC_STRRISER_P_UI")]                     FRAMINGID_STRRISER_P,
        [SketchResID("TBLMAC_STRRISER_G_P_UI")]                   FRAMINGID_STRRISER_G_P,
        [SketchResID("TBLMAC_STRRISERC_UI")]                      FRAMINGID_STRRISERC,
        [SketchResID("TBLMAC_STRRISERC_G_UI")]                    FRAMINGID_STRRISERC_G,
        [SketchResID("TBLMAC_STRRISERH_UI")]                      FRAMINGID_STRRISERH,
        [SketchResID("TBLMAC_STRRISERH_P_UI")]                    FRAMINGID_STRRISERH_P,
        [SketchResID("TBLMAC_STRRISERH_G_UI")]                    FRAMINGID_STRRISERH_G,
        [SketchResID("TBLMAC_STRRISERH_G_P_UI")]                  FRAMINGID_STRRISERH_G_P,
        /// <summary>
        /// FRAMINGID_STRTRD and its two G variants stand after the riser members. Their position
        /// here, not the earlier tread group, fixes their numbers.
        /// </summary>
        [SketchResID("TBLMAC_STRTRD_UI")]                         FRAMINGID_STRTRD,
        [SketchResID("TBLMAC_STRTRD_G_UI")]                       FRAMINGID_STRTRD_G,
        [SketchResID("TBLMAC_STRTRD_G_P_UI")]                     FRAMINGID_STRTRD_G_P,

        // Hand Rail
        [SketchResID("TBLMAC_FNCHR_UI")]                          FRAMINGID_FNCHR,
        [SketchResID("TBLMAC_FNCHR_P_UI")]                        FRAMINGID_FNCHR_P,
        [SketchResID("TBLMAC_FNCHRH_UI")]                         FRAMINGID_FNCHRH,
        [SketchResID("TBLMAC_FNCHRH_P_UI")]                       FRAMINGID_FNCHRH_P,
        [SketchResID("TBLMAC_FNCHRH_P_P_UI")]                     FRAMINGID_FNCHRH_P_P,
        [SketchResID("TBLMAC_TMBRL_UI")]                          FRAMINGID_TMBRL,
        [SketchResID("TBLMAC_FNCHRPH_UI")]                        FRAMINGID_FNCHRPH,
        [SketchResID("TBLMAC_FNCHRPH_P_UI")]                      FRAMINGID_FNCHRPH_P,
        [SketchResID("TBLMAC_FNCHRPS_UI")]                        FRAMINGID_FNCHRPS,
        [SketchResID("TBLMAC_FNCHRPS_P_UI")]                      FRAMINGID_FNCHRPS_P,

        // Balusters
        [SketchResID("TBLMAC_FNCBALD_UI")]                        FRAMINGID_FNCBALD,
        [SketchResID("TBLMAC_FNCBALD_P_UI")]                      FRAMINGID_FNCBALD_P,
        [SketchResID("TBLMAC_FNCBALD_P_P_UI")]                    FRAMINGID_FNCBALD_P_P,
        [SketchResID("TBLMAC_FNCBALD_M_UI")]                      FRAMINGID_FNCBALD_M,
        [SketchResID("TBLMAC_FNCBALS_UI")]                        FRAMINGID_FNCBALS,
        [SketchResID("TBLMAC_FNCBALS_P_UI")]                      FRAMINGID_FNCBALS_P,
        [SketchResID("TBLMAC_FNCBALS_P_P_UI")]                    FRAMINGID_FNCBALS_P_P,
        [SketchResID("TBLMAC_FNCBALS_M_UI")]                      FRAMINGID_FNCBALS_M,

        // Form Baseboard
        [SketchResID("TBLMAC_FNCBAM_UI")]                         FRAMINGID_FNCBAM,
        [SketchResID("TBLMAC_FNCBAMB_UI")]                        FRAMINGID_FNCBAMB,
        [SketchResID("TBLMAC_FNCBAMB2_UI")]                       FRAMINGID_FNCBAMB2,
        [SketchResID("TBLMAC_FNCBAMK_UI")]                        FRAMINGID_FNCBAMK,
        [SketchResID("TBLMAC_FNCBAMK2_UI")]                       FRAMINGID_FNCBAMK2,
        [SketchResID("TBLMAC_FNCBAMS_UI")]                        FRAMINGID_FNCBAMS,
        [SketchResID("TBLMAC_FNCBAMSH_UI")]                       FRAMINGID_FNCBAMSH,
        [SketchResID("TBLMAC_FNCBAM2_UI")]                        FRAMINGID_FNCBAM2,

        // Oriental
        [SketchResID("TBLMAC_ORIBALB_UI")]                        FRAMINGID_ORIBALB,
        [SketchResID("TBLMAC_ORIBALB_P_UI")]                      FRAMINGID_ORIBALB_P,
        [SketchResID("TBLMAC_ORIBALT_UI")]                        FRAMINGID_ORIBALT,
        [SketchResID("TBLMAC_ORIBALT_P_UI")]                      FRAMINGID_ORIBALT_P,

        // Newells
        [SketchResID("TBLMAC_FNCNPTO_UI")]                        FRAMINGID_FNCNPTO,
        [SketchResID("TBLMAC_FNCNPTO_P_UI")]                      FRAMINGID_FNCNPTO_P,
        [SketchResID("TBLMAC_FNCNPTOH_UI")]                       FRAMINGID_FNCNPTOH,
        [SketchResID("TBLMAC_FNCNPTOH_P_UI")]                     FRAMINGID_FNCNPTOH_P,
        [SketchResID("TBLMAC_FNCNPT_UI")]                         FRAMINGID_FNCNPT,
        [SketchResID("TBLMAC_FNCNPT_P_UI")]                       FRAMINGID_FNCNPT_P,
        [SketchResID("TBLMAC_FNCNPTH_UI")]                        FRAMINGID_FNCNPTH,
        [SketchResID("TBLMAC_FNCNPTH_P_UI")]                      FRAMINGID_FNCNPTH_P,
        [SketchResID("TBLMAC_FNCNPB_UI")]                         FRAMINGID_FNCNPB,
        [SketchResID("TBLMAC_FNCNPB_P_UI")]                       FRAMINGID_FNCNPB_P,
        [SketchResID("TBLMAC_FNCNPB_P_P_UI")]                     FRAMINGID_FNCNPB_P_P,
        [SketchResID("TBLMAC_FNCNPBH_UI")]                        FRAMINGID_FNCNPBH,
        [SketchResID("TBLMAC_FNCNPBH_P_UI")]                      FRAMINGID_FNCNPBH_P,
        [SketchResID("TBLMAC_FNCNPBH_P_P_UI")]                    FRAMINGID_FNCNPBH_P_P,

        // Townhouse
        [SketchResID("TBLMAC_TMBRLPST_UI")]                       FRAMINGID_TMBRLPST,
        [SketchResID("TBLMAC_FRM4X4TU36_UI")]                     FRAMINGID_FRM4X4TU36,
        [SketchResID("TBLMAC_FRM4X4TU42_UI")]                     FRAMINGID_FRM4X4TU42,
        [SketchResID("TBLMAC_FRM4X4TU60_UI")]                     FRAMINGID_FRM4X4TU60,

        // European
        [SketchResID("TBLMAC_FNCBALES_UI")]                       FRAMINGID_FNCBALES,
        [SketchResID("TBLMAC_FNCBALES_P_UI")]                     FRAMINGID_FNCBALES_P,
        [SketchResID("TBLMAC_FNCBALFGN_UI")]                      FRAMINGID_FNCBALFGN,
        [SketchResID("TBLMAC_FNCBALFGN_P_UI")]                    FRAMINGID_FNCBALFGN_P,

        //UK Material Variations

        // UK Stairs
        [SketchResID("TBLMAC_UK_STRSTRHW_UI")]                    FRAMINGID_UK_STRSTRHW,
        [SketchResID("TBLMAC_UK_STRSTRSW_UI")]                    FRAMINGID_UK_STRSTRSW,
        [SketchResID("TBLMAC_UK_STRRISHW_UI")]                    FRAMINGID_UK_STRRISHW,
        [SketchResID("TBLMAC_UK_STRRISSW_UI")]                    FRAMINGID_UK_STRRISSW,
        [SketchResID("TBLMAC_UK_STRTRHW_UI")]                     FRAMINGID_UK_STRTRHW,
        [SketchResID("TBLMAC_UK_STRTRSW_UI")]                     FRAMINGID_UK_STRTRSW,
        [SketchResID("TBLMAC_UK_STRSTEPHW_UI")]                   FRAMINGID_UK_STRSTEPHW,
        [SketchResID("TBLMAC_UK_STRSTEPHW_P_UI")]                 FRAMINGID_UK_STRSTEPHW_P,
        [SketchResID("TBLMAC_UK_STRSTEPSW_UI")]                   FRAMINGID_UK_STRSTEPSW,
        [SketchResID("TBLMAC_UK_STRSTEPSW_P_UI")]                 FRAMINGID_UK_STRSTEPSW_P,
        [SketchResID("TBLMAC_UK_STRAPHW_UI")]                     FRAMINGID_UK_STRAPHW,
        [SketchResID("TBLMAC_UK_STRAPL_UI")]                      FRAMINGID_UK_STRAPL,
        [SketchResID("TBLMAC_UK_STRAPMDF_UI")]                    FRAMINGID_UK_STRAPMDF,
        [SketchResID("TBLMAC_UK_STRAPSW_UI")]                     FRAMINGID_UK_STRAPSW,
        [SketchResID("TBLMAC_UK_STRAPOL_UI")]                     FRAMINGID_UK_STRAPOL,
        [SketchResID("TBLMAC_UK_STRHRPHW_UI")]                    FRAMINGID_UK_STRHRPHW,
        [SketchResID("TBLMAC_UK_STRHRPHW_P_UI")]                  FRAMINGID_UK_STRHRPHW_P,
        [SketchResID("TBLMAC_UK_STRHRPSW_UI")]                    FRAMINGID_UK_STRHRPSW,
        [SketchResID("TBLMAC_UK_STRHRPSW_P_UI")]                  FRAMINGID_UK_STRHRPSW_P,
        [SketchResID("TBLMAC_UK_STRHRRRF_UI")]                    FRAMINGID_UK_STRHRRRF,
        [SketchResID("TBLMAC_UK_STRHRWHW_UI")]                    FRAMINGID_UK_STRHRWHW,
        [SketchResID("TBLMAC_UK_STRHRWHW_P_UI")]                  FRAMINGID_UK_STRHRWHW_P,
        [SketchResID("TBLMAC_UK_STRHRWSW_UI")]                    FRAMINGID_UK_STRHRWSW,
        [SketchResID("TBLMAC_UK_STRHRWSW_P_UI")]                  FRAMINGID_UK_STRHRWSW_P,
        [SketchResID("TBLMAC_UK_STRNPHW_UI")]                     FRAMINGID_UK_STRNPHW,
        [SketchResID("TBLMAC_UK_STRNPHW_P_UI")]                   FRAMINGID_UK_STRNPHW_P,
        [SketchResID("TBLMAC_UK_STRNPHWT_UI")]                    FRAMINGID_UK_STRNPHWT,
        [SketchResID("TBLMAC_UK_STRNPHWT_P_UI")]                  FRAMINGID_UK_STRNPHWT_P,
        [SketchResID("TBLMAC_UK_STRNPSW_UI")]                     FRAMINGID_UK_STRNPSW,
        [SketchResID("TBLMAC_UK_STRNPSW_P_UI")]                   FRAMINGID_UK_STRNPSW_P,
        [SketchResID("TBLMAC_UK_STRNPSWT_UI")]                    FRAMINGID_UK_STRNPSWT,
        [SketchResID("TBLMAC_UK_STRNPSWT_P_UI")]                  FRAMINGID_UK_STRNPSWT_P,
        [SketchResID("TBLMAC_UK_STRBAFGN_UI")]                    FRAMINGID_UK_STRBAFGN,
        [SketchResID("TBLMAC_UK_STRBAFGN_P_UI")]                  FRAMINGID_UK_STRBAFGN_P,
        [SketchResID("TBLMAC_UK_STRBAFGN_M_UI")]                  FRAMINGID_UK_STRBAFGN_M,
        [SketchResID("TBLMAC_UK_STRBAFUE_UI")]                    FRAMINGID_UK_STRBAFUE,
        [SketchResID("TBLMAC_UK_STRBAFUE_P_UI")]                  FRAMINGID_UK_STRBAFUE_P,
        [SketchResID("TBLMAC_UK_STRBAFUE_M_UI")]                  FRAMINGID_UK_STRBAFUE_M,
        [SketchResID("TBLMAC_UK_STRBAL_UI")]                      FRAMINGID_UK_STRBAL,
        [SketchResID("TBLMAC_UK_STRBAL_P_UI")]                    FRAMINGID_UK_STRBAL_P,
        [SketchResID("TBLMAC_UK_STRBAL_P_P_UI")]                  FRAMINGID_UK_STRBAL_P_P,
        [SketchResID("TBLMAC_UK_STRBAL_M_UI")]                    FRAMINGID_UK_STRBAL_M,
        [SketchResID("TBLMAC_UK_STRBALRF_UI")]                    FRAMINGID_UK_STRBALRF,
        [SketchResID("TBLMAC_UK_STRSPHW_UI")]                     FRAMINGID_UK_STRSPHW,
        [SketchResID("TBLMAC_UK_STRSPHW_P_UI")]                   FRAMINGID_UK_STRSPHW_P,
        [SketchResID("TBLMAC_UK_STRSPHWT_UI")]                    FRAMINGID_UK_STRSPHWT,
        [SketchResID("TBLMAC_UK_STRSPHWT_P_UI")]                  FRAMINGID_UK_STRSPHWT_P,
        [SketchResID("TBLMAC_UK_STRSPM_UI")]                      FRAMINGID_UK_STRSPM,
        [SketchResID("TBLMAC_UK_STRSPM_P_UI")]                    FRAMINGID_UK_STRSPM_P,
        [SketchResID("TBLMAC_UK_STRSPSW_UI")]                     FRAMINGID_UK_STRSPSW,
        [SketchResID("TBLMAC_UK_STRSPSW_P_UI")]                   FRAMINGID_UK_STRSPSW_P,
        [SketchResID("TBLMAC_UK_STRSPSWT_UI")]                    FRAMINGID_UK_STRSPSWT,
        [SketchResID("TBLMAC_UK_STRSPSWT_UI")]                    FRAMINGID_UK_STRSPSWT_P,
        [SketchResID("TBLMAC_UK_STRFC_UI")]                       FRAMINGID_UK_STRFC,
        [SketchResID("TBLMAC_UK_STRFC_P_UI")]                     FRAMINGID_UK_STRFC_P,
        [SketchResID("TBLMAC_UK_STRBALBRF_UI")]                   FRAMINGID_UK_STRBALBRF,
        [SketchResID("TBLMAC_UK_STRBALBRF_P_UI")]                 FRAMINGID_UK_STRBALBRF_P,
        [SketchResID("TBLMAC_UK_STRBALBRF_M_UI")]                 FRAMINGID_UK_STRBALBRF_M,
        [SketchResID("TBLMAC_UK_STRBAFOC_UI")]                    FRAMINGID_UK_STRBAFOC,
        [SketchResID("TBLMAC_UK_STRBAFOC_P_UI")]                  FRAMINGID_UK_STRBAFOC_P,
        [SketchResID("TBLMAC_UK_STRBAFOC_M_UI")]                  FRAMINGID_UK_STRBAFOC_M,
        [SketchResID("TBLMAC_UK_STRBAFV_UI")]                     FRAMINGID_UK_STRBAFV,
        [SketchResID("TBLMAC_UK_STRBAFV_P_UI")]                   FRAMINGID_UK_STRBAFV_P,
        [SketchResID("TBLMAC_UK_STRBAFV_M_UI")]                   FRAMINGID_UK_STRBAFV_M,

        // UK Fences
        [SketchResID("TBLMAC_FENCCFP_UI")]                        FRAMINGID_UK_FENCCFP,
        [SketchResID("TBLMAC_FENCL12_UI")]                        FRAMINGID_UK_FENCL12,
        [SketchResID("TBLMAC_FENCL18_UI")]                        FRAMINGID_UK_FENCL18,
        [SketchResID("TBLMAC_FENCL9_UI")]                         FRAMINGID_UK_FENCL9,
        [SketchResID("TBLMAC_FENCLFR12_UI")]                      FRAMINGID_UK_FENCLFR12,
        [SketchResID("TBLMAC_FENCLFR18_UI")]                      FRAMINGID_UK_FENCLFR18,
        [SketchResID("TBLMAC_FENCLFR9_UI")]                       FRAMINGID_UK_FENCLFR9,
        [SketchResID("TBLMAC_FENCLGTS12_UI")]                     FRAMINGID_UK_FENCLGTS12,
        [SketchResID("TBLMAC_FENCLGTS18_UI")]                     FRAMINGID_UK_FENCLGTS18,
        [SketchResID("TBLMAC_FENCLGTS9_UI")]                      FRAMINGID_UK_FENCLGTS9,
        [SketchResID("TBLMAC_FENHERDEL_UI")]                      FRAMINGID_UK_FENHERDEL,
        [SketchResID("TBLMAC_FENHERHDB_UI")]                      FRAMINGID_UK_FENHERHDB,
        [SketchResID("TBLMAC_FENHERHDH_UI")]                      FRAMINGID_UK_FENHERHDH,
        [SketchResID("TBLMAC_FENHERSDB_UI")]                      FRAMINGID_UK_FENHERSDB,
        [SketchResID("TBLMAC_FENHERSDH_UI")]                      FRAMINGID_UK_FENHERSDH,
        [SketchResID("TBLMAC_FENLAB_UI")]                         FRAMINGID_UK_FENLAB,
        [SketchResID("TBLMAC_FENLABL_UI")]                        FRAMINGID_UK_FENLABL,
        [SketchResID("TBLMAC_FENPOST14_UI")]                      FRAMINGID_UK_FENPOST14,
        [SketchResID("TBLMAC_FENPOST18_UI")]                      FRAMINGID_UK_FENPOST18,
        [SketchResID("TBLMAC_FENPOST24_UI")]                      FRAMINGID_UK_FENPOST24,
        [SketchResID("TBLMAC_FENTRWD18_UI")]                      FRAMINGID_UK_FENTRWD18,
        [SketchResID("TBLMAC_FENTRWD24_UI")]                      FRAMINGID_UK_FENTRWD24,
        [SketchResID("TBLMAC_FENWDFBB12_UI")]                     FRAMINGID_UK_FENWDFBB12,
        [SketchResID("TBLMAC_FENWDFBB18_UI")]                     FRAMINGID_UK_FENWDFBB18,
        [SketchResID("TBLMAC_FENWDFBB9_UI")]                      FRAMINGID_UK_FENWDFBB9,
        [SketchResID("TBLMAC_FENWDFCP12_UI")]                     FRAMINGID_UK_FENWDFCP12,
        [SketchResID("TBLMAC_FENWDFCP18_UI")]                     FRAMINGID_UK_FENWDFCP18,
        [SketchResID("TBLMAC_FENWDFCP9_UI")]                      FRAMINGID_UK_FENWDFCP9,
        [SketchResID("TBLMAC_FENWDFTP12_UI")]                     FRAMINGID_UK_FENWDFTP12,
        [SketchResID("TBLMAC_FENWDFTP18_UI")]                     FRAMINGID_UK_FENWDFTP18,
        [SketchResID("TBLMAC_FENWDFTP9_UI")]                      FRAMINGID_UK_FENWDFTP9,
        [SketchResID("TBLMAC_FENWDGT12_UI")]                      FRAMINGID_UK_FENWDGT12,
        [SketchResID("TBLMAC_FENWDGT18_UI")]                      FRAMINGID_UK_FENWDGT18,
        [SketchResID("TBLMAC_FENWDGT9_UI")]                       FRAMINGID_UK_FENWDGT9,
        // Concrete cleats, named by DataDrivenMethods.GetPurchaseableMinMax; not in the material
        // tables, so no item is built for them.
        FRAMINGID_CONC_CLEAT_5X5,
        FRAMINGID_CONC_CLEAT_5X5WC,
        FRAMINGID_CONC_CLEAT_6X5,

        /// <summary>
        /// The run from 0 has no gaps, so this value equals the number of members from
        /// FRAMINGID_2x4 through FRAMINGID_CONC_CLEAT_6X5. A check of the form id &lt;
        /// FRAMING_ID_MAX also admits the three cleat members. Browsable(false) marks this member
        /// as not for display in component-model based UI.
        /// </summary>
        [Browsable(false)]                                        FRAMING_ID_MAX,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Lumber sizes of old documents' index tables (DocumentPrefsOld.ConvertFramingIndicesToEnums); they
        // stand after FRAMING_ID_MAX, so counts and range checks below it are unchanged, and have no
        // material-table entry (FramingMaterial.GetFM gives null).
        [Browsable(false)]                                        FMID_DF_NO_2_1x4,
        /// <summary>
        /// FMID_DF_NO_2_1x4, above, is FRAMING_ID_MAX + 1 and this member is + 2. None of these
        /// members has a SketchResID, so reflection finds no resource key for them.
        /// </summary>
        [Browsable(false)]                                        FMID_DF_NO_2_1x6,
        [Browsable(false)]                                        FMID_DF_NO_2_2x14,
        [Browsable(false)]                                        FMID_DF_NO_2_2x16,
        [Browsable(false)]                                        FMID_DF_NO_2_3x4,
        [Browsable(false)]                                        FMID_DF_NO_2_3x6,
        [Browsable(false)]                                        FMID_DF_NO_2_3x8,
        [Browsable(false)]                                        FMID_DF_NO_2_3x10,
        [Browsable(false)]                                        FMID_DF_NO_2_3x12,
        [Browsable(false)]                                        FMID_DF_NO_2_4x10,
        [Browsable(false)]                                        FMID_DF_NO_2_4x12,
        [Browsable(false)]                                        FMID_DF_NO_2_4x14,
        [Browsable(false)]                                        FMID_DF_NO_2_4x16,
        /// <summary>
        /// As the last member, this is FRAMING_ID_MAX + 14, the highest value in the enum.
        /// Enum.GetValues lists it last, since values are sorted and it is largest.
        /// </summary>
        [Browsable(false)]                                        FMID_DONT_USE_STEEL_Cee3005_14gauge
    }
}
