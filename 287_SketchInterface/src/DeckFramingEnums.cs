/*
 * Holds several fixed deck material lists, the supported hole, beam and end-board framing choices,
 * and two builders that turn a chosen joist or plank material into tag and item-code pairs. Each
 * builder maps the material to a labor ID through a private switch. It looks up that ID's code
 * with FramingMaterial.GetFullCode and pairs it with a tag that SKDDTags derives from the caller's
 * main tag. Every mapper falls back to FRAMINGID_NONE for a material it does not list, and the
 * builders treat that as adding nothing. All tables are public static arrays, so a write to an
 * element is seen by every user.
 */
using System.Collections.Generic;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public static class DeckFramingEnums
    {
        /// <summary>
        /// Joist sizes in ascending order from 2x4 to 2x12; any code that indexes into this array
        /// depends on these positions, and inserting an entry before the end shifts every later
        /// one.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRMDECKJ = { FRAME_MATERIAL_ID.FRAMINGID_2x4F,       //FRJ_2x4
                                                FRAME_MATERIAL_ID.FRAMINGID_2x6F,       //FRJ_2x6
                                                FRAME_MATERIAL_ID.FRAMINGID_2x8F,       //FRJ_2x8
                                                FRAME_MATERIAL_ID.FRAMINGID_2x10F,      //FRJ_2x10
                                                FRAME_MATERIAL_ID.FRAMINGID_2x12F       //FRJ_2x12
                                            };
        /// <summary>
        /// Every entry here has a case in GetPlankLabor, so each yields a labor pair from
        /// GetPlankLaborItemCodes: 2x4P gives PLANK_P4, 2x6P gives PLANK_P6, 1x4H gives PLANK_H4
        /// and 1x6H gives PLANK_H6.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRMDECKP = { FRAME_MATERIAL_ID.FRAMINGID_2x4P,       //FRP_2x4_P
                                                FRAME_MATERIAL_ID.FRAMINGID_2x6P,       //FRP_2x6_P
                                                FRAME_MATERIAL_ID.FRAMINGID_1x4H,       //FRP_1x4_H
                                                FRAME_MATERIAL_ID.FRAMINGID_1x6H        //FRP_1x6_H
        };
        /// <summary>
        /// Holds only the two smallest F sizes, which are also the first two entries of
        /// gblFRMDECKJ.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRMDECKF = { FRAME_MATERIAL_ID.FRAMINGID_2x4F,       //FRF_2x4
                                                FRAME_MATERIAL_ID.FRAMINGID_2x6F        //FRF_2x6
                                                };
        /// <summary>
        /// Like gblFRMDECKP, each entry maps to a plank labor ID: 5_4x6P to PLANK_P6, 1x6VI to
        /// PLANK_V, 5_4x4H to PLANK_H4 and 5_4x6H to PLANK_H6.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRMDECKPO = { FRAME_MATERIAL_ID.FRAMINGID_5_4x6P,   //FRPO_5_4x6_P
                                                FRAME_MATERIAL_ID.FRAMINGID_1x6VI,      //FRPO_1x6_VI
                                                FRAME_MATERIAL_ID.FRAMINGID_5_4x4H,     //FRPO_5_4x4_H
                                                FRAME_MATERIAL_ID.FRAMINGID_5_4x6H      //FRPO_5_4x6_H
        };
        public static FRAME_MATERIAL_ID[] gblFRMDECKB = { FRAME_MATERIAL_ID.FRAMINGID_2x8F,       //FRB_2x8_F
                                            FRAME_MATERIAL_ID.FRAMINGID_2x8F         // FRB_2x8F
         };

        /// <summary>
        /// Hole Framing types supported
        /// </summary>
        public static DeckHoleFraming[] HoleFramingTypes = { DeckHoleFraming.None,
                                                            DeckHoleFraming.Joist,
                                                            DeckHoleFraming.Plank,
                                                            DeckHoleFraming.Deck,
                                                            DeckHoleFraming.PostFooting
                                                            };

        /// <summary>
        /// Beam Framing types supported
        /// </summary>
        public static DeckBeamFraming[] BeamFramingTypes = { DeckBeamFraming.None,
                                                            DeckBeamFraming.DeckFraming
                                                            };

        /// <summary>
        /// End Board Framing types supported
        /// </summary>
        public static DeckEndBoardFraming[] EndBoardFramingTypes = { DeckEndBoardFraming.None,
                                                                    DeckEndBoardFraming.Rim,
                                                                    DeckEndBoardFraming.Fascia
                                                                    };

        /// <summary>
        /// Maps a joist material to the ID added under the hanger tag. The listed 2x4, 2x6 and 2x8
        /// variants all return FRAMINGID_2x8J_LABOR, and the 2x10 and 2x12 F and T variants return
        /// FRAMINGID_JOIST_HANGER_GT. Any other ID, such as a P or H size, returns FRAMINGID_NONE,
        /// so the caller skips the hanger pair.
        /// </summary>
        private static FRAME_MATERIAL_ID GetJoistHanger(FRAME_MATERIAL_ID joistMaterial)
        {
            switch (joistMaterial)
            {
                case FRAME_MATERIAL_ID.FRAMINGID_2x4F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4C:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4R:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6C:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6R:
                case FRAME_MATERIAL_ID.FRAMINGID_2x8F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x8T:

                    return FRAME_MATERIAL_ID.FRAMINGID_2x8J_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x10F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x10T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x12F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x12T:

                    return FRAME_MATERIAL_ID.FRAMINGID_JOIST_HANGER_GT;

                default:
                    break;
            }

            return FRAME_MATERIAL_ID.FRAMINGID_NONE;
        }

        /// <summary>
        /// Picks the labor ID by nominal size. The F, T, C and R variants of 2x4 and 2x6, and the F
        /// and T variants of 2x8, 2x10 and 2x12, each go to the J_LABOR ID of their own size. For
        /// example FRAMINGID_2x10T returns FRAMINGID_2x10J_LABOR, while FRAMINGID_2x10C, which has
        /// no case, returns FRAMINGID_NONE.
        /// </summary>
        private static FRAME_MATERIAL_ID GetJoistLabor(FRAME_MATERIAL_ID joistMaterial)
        {
            switch (joistMaterial)
            {
                case FRAME_MATERIAL_ID.FRAMINGID_2x4F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4C:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4R:

                    return FRAME_MATERIAL_ID.FRAMINGID_2x4J_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x6F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6C:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6R:
                    return FRAME_MATERIAL_ID.FRAMINGID_2x6J_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x8F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x8T:
                    return FRAME_MATERIAL_ID.FRAMINGID_2x8J_LABOR;


                case FRAME_MATERIAL_ID.FRAMINGID_2x10F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x10T:
                    return FRAME_MATERIAL_ID.FRAMINGID_2x10J_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x12F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x12T:

                    return FRAME_MATERIAL_ID.FRAMINGID_2x12J_LABOR;
                default:
                    break;
            }

            return FRAME_MATERIAL_ID.FRAMINGID_NONE;
        }

        /// <summary>
        /// Builds up to three pairs in a fixed order: labor, lag bolt, hanger. The list is never
        /// null but may be empty. For example FRAMINGID_2x10F gives the labor tag with the
        /// 2x10J_LABOR code, then the lag bolt tag with the lag bolt code, then the hanger tag with
        /// the JOIST_HANGER_GT code. FRAMINGID_2x4P, which neither mapper knows, gives at most the
        /// lag bolt pair.
        /// </summary>
        public static List<TagItemPair> GetJoistLaborItemCodes(string mainTagName, FRAME_MATERIAL_ID joistID)
        {
            List<TagItemPair> pairList1 = new List<TagItemPair>();

            FRAME_MATERIAL_ID joistLaborID = GetJoistLabor(joistID);

            if (joistLaborID != FRAME_MATERIAL_ID.FRAMINGID_NONE)
            {
                string laborCode = FramingMaterial.GetFullCode(joistLaborID);
                string joistLaborTag = SKDDTags.GetLaborTag(mainTagName);
                pairList1.Add(new TagItemPair(joistLaborTag, laborCode));
            }

            // The lag bolt pair depends only on whether the lag bolt has a non-empty code, not on
            // the joist chosen, so it is added for every joist ID.
            string lagBoltcode = FramingMaterial.GetFullCode(FRAME_MATERIAL_ID.FRAMINGID_LAG_BOLT);

            if (!string.IsNullOrEmpty(lagBoltcode))
            {
                string joistLagBoltTag = SKDDTags.GetDeckLagBoltTag(mainTagName);
                pairList1.Add(new TagItemPair(joistLagBoltTag, lagBoltcode));
            }

            FRAME_MATERIAL_ID joistHangerID = GetJoistHanger(joistID);

            if (joistHangerID != FRAME_MATERIAL_ID.FRAMINGID_NONE)
            {
                string joistHangerCode = FramingMaterial.GetFullCode(joistHangerID);
                string joistHangerTag = SKDDTags.GetDeckJoistHangerTag(mainTagName);
                pairList1.Add(new TagItemPair(joistHangerTag, joistHangerCode));
            }

            return pairList1;
        }

        /// <summary>
        /// Groups plank materials by width and finish into plank labor IDs. The F and T forms of
        /// 2x8, 2x10 and 2x12 share FRAMINGID_PLANK_6_LABOR with the x6 group, so FRAMINGID_2x12T
        /// returns the same ID as FRAMINGID_2x6F. Any unlisted ID returns FRAMINGID_NONE.
        /// </summary>
        private static FRAME_MATERIAL_ID GetPlankLabor(FRAME_MATERIAL_ID plankID)
        {
            switch (plankID)
            {
                case FRAME_MATERIAL_ID.FRAMINGID_2x4F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4C:
                case FRAME_MATERIAL_ID.FRAMINGID_2x4R:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_4_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x4P:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_P4_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_1x4H:
                case FRAME_MATERIAL_ID.FRAMINGID_5_4x4H:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_H4_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1:
                case FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6T:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6C:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6R:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_6_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_5_4x6P:
                case FRAME_MATERIAL_ID.FRAMINGID_2x6P:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_P6_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_1x6H:
                case FRAME_MATERIAL_ID.FRAMINGID_5_4x6H:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_H6_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_1x6V:
                case FRAME_MATERIAL_ID.FRAMINGID_1x6VI:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_V_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x8F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x8T:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_6_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x10F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x10T:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_6_LABOR;

                case FRAME_MATERIAL_ID.FRAMINGID_2x12F:
                case FRAME_MATERIAL_ID.FRAMINGID_2x12T:
                    return FRAME_MATERIAL_ID.FRAMINGID_PLANK_6_LABOR;


                default:
                    break;
            }

            return FRAME_MATERIAL_ID.FRAMINGID_NONE;
        }

        /// <summary>
        /// Returns a one-pair list holding the labor tag and code when the plank maps to a labor
        /// ID. When it maps to FRAMINGID_NONE the result is null, not an empty list, so unlike with
        /// GetJoistLaborItemCodes callers must check for null. For example FRAMINGID_4x4P has no
        /// case in GetPlankLabor and yields null.
        /// </summary>
        public static List<TagItemPair> GetPlankLaborItemCodes(string mainTagName, FRAME_MATERIAL_ID plankID)
        {
            List<TagItemPair> pairList1 = null;
            FRAME_MATERIAL_ID plankLaborID = GetPlankLabor(plankID);

            if (plankLaborID != FRAME_MATERIAL_ID.FRAMINGID_NONE)
            {
                string laborCode = FramingMaterial.GetFullCode(plankLaborID);
                pairList1 = new List<TagItemPair>();
                string plankLaborTag = SKDDTags.GetLaborTag(mainTagName);
                pairList1.Add(new TagItemPair(plankLaborTag, laborCode));
            }

            return pairList1;
        }
    }
}
