/*
 * Holds the roof framing tables: the joist type bit flags, the joist material list, the subfascia
 * list, and a spacing list with two accessors over it. The joist list is a property that builds a
 * new array on each read and picks its contents from HostSettings.IsGlobalProduct, while the other
 * tables are shared public static arrays. FRC_GetCount and FRC_GetID read gblFRC, which is
 * declared after them. Static field initializers finish before any static method of the class
 * runs, so that order in the file does not matter.
 */
using Sketch.CoreInterface;
using CoreFramingCenters = Sketch.CoreEnumerations.FramingCenterID;
#pragma warning disable SA1615 // Element return value should be documented.
namespace Sketch.Interface
{
    public static class RoofFramingEnums
    {
        // The roof joist type flags FrameRoof sets and tests (one bit each, tested in the order
        // subfascia, ridge, rake, common, else jack). Named by Sketch.Busi; their values are
        // assigned here, the tree holds them nowhere.
        public const int ROOF_JOISTTYPEFLAG_COMMON = 0x01;
        public const int ROOF_JOISTTYPEFLAG_JACK = 0x02;
        public const int ROOF_JOISTTYPEFLAG_RAKE = 0x04;
        public const int ROOF_JOISTTYPEFLAG_RIDGE = 0x08;
        /// <summary>
        /// The flags are distinct powers of two, so they combine with bitwise OR: COMMON with RIDGE
        /// is 0x09, and all five together are 0x1F.
        /// </summary>
        public const int ROOF_JOISTTYPEFLAG_SUBFACIA = 0x10;

        /// <summary>
        /// Unlike most tables here, neither list starts with FRAMINGID_NONE. The two lists agree up
        /// to index 10, FRAMINGID_TJI_12_GT_GT. Only the non-global list holds FRAMINGID_BEAM_6 at
        /// index 11, so each later beam sits one place further on than in the global list; for
        /// example FRAMINGID_BEAM_8 is index 12 in one list and index 11 in the other.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRJ
        {
            get
            {
                if (!HostSettings.IsGlobalProduct)
                {
                    return new FRAME_MATERIAL_ID[] {
                            FRAME_MATERIAL_ID.FRAMINGID_2x4,                // FRJ_2x4,
                            FRAME_MATERIAL_ID.FRAMINGID_2x6,                // FRJ_2x6,
                            FRAME_MATERIAL_ID.FRAMINGID_2x8,                // FRJ_2x8
                            FRAME_MATERIAL_ID.FRAMINGID_2x10,               // FRJ_2x10
                            FRAME_MATERIAL_ID.FRAMINGID_2x12,               // FRJ_2x12
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_9_LT,           // FRJ_TJI9_LT,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_9,              // FRJ_TJI9,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12_LT,          // FRJ_TJI12_LT,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12,             // FRJ_TJI12,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT,          // FRJ_TJI12_GT,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT_GT,       // FRJ_TJI12_GT_GT,
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_6,             // RFJ_BEAM_6
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_8,             // RFJ_BEAM_8
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_10,            // RFJ_BEAM_10
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_12,            // RFJ_BEAM_12
                            };
                }

                return new FRAME_MATERIAL_ID[] {
                            FRAME_MATERIAL_ID.FRAMINGID_2x4,                // FRJ_2x4,
                            FRAME_MATERIAL_ID.FRAMINGID_2x6,                // FRJ_2x6,
                            FRAME_MATERIAL_ID.FRAMINGID_2x8,                // FRJ_2x8
                            FRAME_MATERIAL_ID.FRAMINGID_2x10,               // FRJ_2x10
                            FRAME_MATERIAL_ID.FRAMINGID_2x12,               // FRJ_2x12
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_9_LT,           // FRJ_TJI9_LT,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_9,              // FRJ_TJI9,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12_LT,          // FRJ_TJI12_LT,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12,             // FRJ_TJI12,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT,          // FRJ_TJI12_GT,
                            FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT_GT,       // FRJ_TJI12_GT_GT,
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_8,             // RFJ_BEAM_8
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_10,            // RFJ_BEAM_10
                            FRAME_MATERIAL_ID.FRAMINGID_BEAM_12,            // RFJ_BEAM_12                            
                };
            }
        }       
        /// <summary>
        /// Returns the current length of gblFRC, which is 6 as initialized. Because gblFRC is a
        /// writable field, reassigning it changes this count.
        /// </summary>
        public static int FRC_GetCount()
        {
            return gblFRC.Length;
        }

        /// <summary>
        /// There is no bounds check, so an idx below 0, or at or above FRC_GetCount(), throws
        /// IndexOutOfRangeException; FRC_GetID(6) does so with the initial table.
        /// </summary>
        public static CoreFramingCenters FRC_GetID(int idx)
        {
            return gblFRC[idx];
        }

        /// <summary>
        /// Index 0 is NONE, indices 1 to 5 are the lumber sizes 2x4 to 2x12, and indices 6 to 9 are
        /// rim forms in increasing GT order.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblSubFascia = new FRAME_MATERIAL_ID[] {
            FRAME_MATERIAL_ID.FRAMINGID_NONE,   // FRUTIL_NONE
            FRAME_MATERIAL_ID.FRAMINGID_2x4,    // FRUTIL_2X4
            FRAME_MATERIAL_ID.FRAMINGID_2x6,    // FRUTIL_2X6
            FRAME_MATERIAL_ID.FRAMINGID_2x8,    // FRUTIL_2X8
            FRAME_MATERIAL_ID.FRAMINGID_2x10,   // FRUTIL_2X10
            FRAME_MATERIAL_ID.FRAMINGID_2x12,   // FRUTIL_2X12
            FRAME_MATERIAL_ID.FRAMINGID_RIM,    // FRUTIL_RIM_JOIST
            FRAME_MATERIAL_ID.FRAMINGID_RIM_GT,  // FRUTIL_RIM_GT
            FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT,  // FRUTIL_RIM_GT_GT
            FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT_GT, // FRUTIL_RIM_GT_GT_GT
            };

        /// <summary>
        /// Starts at FRMC_SIXTEEN with no NONE entry, so index 0 is a real spacing here, whereas in
        /// GeneralFramingEnums.gblFRAMING_CENTER index 0 is FRMC_NONE.
        /// </summary>
        public static CoreFramingCenters[] gblFRC = {
			CoreFramingCenters.FRMC_SIXTEEN,         //Centers.Sixteen          
			CoreFramingCenters.Twenty,          //Centers.Twenty           
			CoreFramingCenters.FRMC_TWENTIFOUR,      //Centers.TwentyFour       
			CoreFramingCenters.TwentyFourCVOne, //Centers.TwentyFourCVOne  
			CoreFramingCenters.TwentyFourCVTwo, //Centers.TwentyFourCVTwo  
			CoreFramingCenters.TwentyFourCVThree,//Centers.TwentyFourCVThree
        };
    }
}
