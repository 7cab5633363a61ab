/*
 * Turns saved framing selections into SKDDItem descriptors and price-list item codes, keyed by
 * FRAME_MATERIAL_ID and by several older wall, header, block and spacing ids. Every
 * region-dependent lookup branches on HostSettings.IsGlobalProduct and picks one of two parallel
 * sets of data: the US and UK MLID arrays, the two length tables in GetPossibleLengths, and the
 * two halves of each labor-code switch. GetStaticItem is the hub. It reads the FramingMaterial
 * record for an id and fills sizes and purchaseable ranges. It then either expands stock-length
 * codes from GetPossibleLengths together with the MLID persist name, or builds one code that it
 * checks against an optional price list. Last, it appends extra items from a
 * GetAdditionalItemsFunc such as GetRoofLaborItemCodes or GetWallLaborItemCodes. The length
 * dictionaries _set1, _set2 and _set3 are shared static state: they are built lazily and handed to
 * callers by reference.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;

namespace Sketch.Interface
{
    /// <summary>
    /// Every member is static, so callers use the class without an instance; results depend on
    /// HostSettings.IsGlobalProduct at the moment of each call.
    /// </summary>
    public class DataDrivenMethods
    {
        /// <summary>
        /// Precut plus stock lengths for US 2x4 and 2x6. It is built on the first precut request
        /// and the same instance is returned to every later caller.
        /// </summary>
        private static Dictionary<string, double> _set1;
        /// <summary>
        /// Seven stock lengths shared by US 2x4/2x6 without precuts and by the long US dimensional
        /// and hardwood group. It is filled only through PopulateSet.
        /// </summary>
        private static Dictionary<string, double> _set2;
        /// <summary>
        /// Five stock lengths shared by the US post, engineered and 5/4 treated group. It is built
        /// on first use in GetPossibleLengths.
        /// </summary>
        private static Dictionary<string, double> _set3;

        /// <summary>
        /// Codes returned by GetWallStudSize; they equal the persist names of FRAMINGID_2x4 and
        /// FRAMINGID_2x6 in both MLID tables.
        /// </summary>
        public const string FRAMING_MID_2x4_CODE = "2x4";
        public const string FRAMING_MID_2x6_CODE = "2x6";

        // The persist names of the none and auto entries of the SKDD option lists (as the price
        // list writes them); named by Sketch.Busi.
        public const string NONE_OPTION = "NONE_OPTION";
        public const string AUTO_OPTION = "AUTO_OPTION";

        /// <summary>
        /// Spacing values turned into persist strings by GetNewFramingCenterPersistName through
        /// double.ToString(), so the integral ones print with no decimal point, e.g. 16 gives "16".
        /// </summary>
        public const double OC_SPACING_INCHES_12 = 12;
        public const double OC_SPACING_INCHES_16 = 16;
		/// <summary>
		/// The only non-integral spacing; its string form depends on the current culture's decimal
		/// separator, "19.2" or "19,2".
		/// </summary>
		public const double OC_SPACING_INCHES_19_2 = 19.2d;
        public const double OC_SPACING_INCHES_24 = 24;
        public const double OC_SPACING_INCHES_36 = 36;
        public const double OC_SPACING_INCHES_48 = 48;
        public const double OC_SPACING_INCHES_4 = 4;
        public const double OC_SPACING_INCHES_6 = 6;
        public const double OC_SPACING_INCHES_8 = 8;
        public const double OC_SPACING_INCHES_10 = 10;

        #region Resources
        /// <summary>
        /// Resource-backed names whose first two keys match the FrameWallStudSizeID members
        /// FWSS_TWO_X_FOUR and FWSS_TWO_X_SIX. These are static fields that are not readonly, so an
        /// assignment replaces the value for every user.
        /// </summary>
        public static ResourceString FRAMING_MID_2x4 = new ResourceString("FWSS_TWO_X_FOUR");
        public static ResourceString FRAMING_MID_2x6 = new ResourceString("FWSS_TWO_X_SIX");
        public static ResourceString FRAMING_MID_2x8 = new ResourceString("FWSS_TWO_X_EIGHT");
        public static ResourceString FRAMING_MID_2x10 = new ResourceString("FWSS_TWO_X_TEN");
        public static ResourceString FRAMING_MID_2x12 = new ResourceString("FWSS_TWO_X_TWELVE");

        /// <summary>
        /// Block item codes returned by GetCMUBlockSize for BS_4 through BS_12; the 4 code has no
        /// trailing plus sign, and the strings are returned exactly as written.
        /// </summary>
        public const string FRAMING_CMU_BLOCK_4 = "MASBL4";
        public const string FRAMING_CMU_BLOCK_6 = "MASBL6+";
        public const string FRAMING_CMU_BLOCK_8 = "MASBL8+";
        public const string FRAMING_CMU_BLOCK_10 = "MASBL10+";
        public const string FRAMING_CMU_BLOCK_12 = "MASBL12+";
        #endregion

        #region MLID list
        // Remember to keep list US/UK parity
        private static readonly MLID[] _gblMLID_US = new MLID[]
        {
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4, "2x4", "2x4"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6, "2x6", "2x6"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x8, "2x8", "2x8"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x10, "2x10", "2x10"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x12, "2x12", "2x12"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4E, "4x4 - Engineered", "4X4E"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6E, "6x6 - Engineered", "6X6E"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4F, "2x4 - Fir/Larch", "2x4F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4T, "2x4 - Treated", "2x4T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4C, "2x4 Cedar", "2x4C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4R, "2x4 - Redwood", "2x4R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1, "5/4 x 6 - Treated #1", "5_4x6T1"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2, "5/4 x 6 - Treated #2", "5_4x6T2"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6F, "2x6 - Fir/Larch", "2x6F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6T, "2x6 - Treated", "2x6T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6C, "2x6 - Cedar", "2x6C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6R, "2x6 - Redwood", "2x6R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x8F, "2x8 - Fir/Larch", "2x8F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x8T, "2x8 - Treated", "2x8T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x10F, "2x10 - Fir/Larch", "2x10F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x10T, "2x10 - Treated", "2x10T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x12F, "2x12 - Fir/Larch", "2x12F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x12T, "2x12 - Treated", "2x12T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6P, "5/4x6 - Polymer", "5_4x6P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6P, "2x6 - Polymer", "2x6P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4P, "2x4 - Polymer", "2x4P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x4H, "1x4 - Hardwood", "1x4H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x4H, "5/4x4 - Hardwood", "5_4x4H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x6H, "1x6 - Hardwood", "1x6H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6H, "5/4x6 - Hardwood", "5_4x6H"),
			new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x6V, "1x6 - Vinyl", "1x6V"),
			new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x6VI, "1x6 - Vinyl Interlocking", "1x6VI"),
			new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4F, "4x4 - Fir/Larch", "4X4F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4T, "4x4 - Treated", "4X4T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4R, "4x4 - Redwood", "4X4R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4C, "4x4 - Cedar", "4X4C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X6F, "4x6 - Fir/Larch", "4X6F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X6T, "4x6 - Treated", "4X6T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X6E, "4x6 - Engineered", "4X6E"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6F, "6x6 - Fir/Larch", "6X6F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6T, "6x6 - Treated", "6X6T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6C, "6x6 - Cedar", "6X6C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2F, "2x2 - Fir/Larch", "2x2F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2T, "2x2 - Treated", "2x2T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2C, "2x2 - Cedar", "2x2C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2R, "2x2 - Redwood", "2x2R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4x4P, "4x4 - Polymer", "4x4P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x12_16M, "Paint grade", "1x12_16M"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x12_16S, "Softwood - Stain grade", "1x12_16S"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x12_16H, "Hardwood - Stain grade", "1x12_16H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_TREAD_12, "Particle Board", "TREAD_12"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_12S, "Softwood", "1x8_12S"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H, "Hardwood", "1x8_12H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H_HG, "Hardwood - High grade", "1x8_12H_HG"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_16M, "MDF", "1x8_16M"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_16P, "#2 Pine", "1x8_16P")
        };

        /// <summary>
        /// Holds the same FRAME_MATERIAL_ID values with the same persist names, in the same order,
        /// as the US table; only the display names differ. GetDDMultiLengthID therefore yields one
        /// persist name in either region while the name shown to the user changes. An id added to
        /// one table and not the other makes GetMLID return null for it in the other region.
        /// </summary>
        private static readonly MLID[] _gblMLID_UK = new MLID[]
        {
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4, "50mmx100mm", "2x4"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6, "50mmx150mm", "2x6"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x8, "50mmx200mm", "2x8"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x10, "50mmx250mm", "2x10"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x12, "50mmx300mm", "2x12"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4E, "100mmx100mm - Engineered", "4X4E"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6E, "150mmx150mm - Engineered", "6X6E"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4F, "50mmx100mm - Fir/Larch", "2x4F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4T, "50mmx100mm - Treated", "2x4T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4C, "50mmx100mm - Cedar", "2x4C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4R, "50mmx100mm - Redwood", "2x4R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1, "32mx150mm - Treated - Premium grade", "5_4x6T1"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2, "32mmx150mm - Treated", "5_4x6T2"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6F, "50mmx150mm - Fir/Larch", "2x6F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6T, "50mmx150 - Treated", "2x6T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6C, "50mmx150mm - Cedar", "2x6C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6R, "50mmx150mm - Redwood", "2x6R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x8F, "50mmx200mm - Fir/Larch", "2x8F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x8T, "50mmx200mm - Treated", "2x8T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x10F, "50mmx250mm - Fir/Larch", "2x10F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x10T, "50mmx250mm - Treated", "2x10T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x12F, "50mmx300mm - Fir/Larch", "2x12F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x12T, "50mmx300mm - Treated", "2x12T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6P, "32mmx150mm - Polymer", "5_4x6P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x6P, "50x150mm - Polymer", "2x6P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x4P, "50mmx100mm - Polymer", "2x4P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x4H, "25mmx100mm - Ipe Hardwd", "1x4H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x4H, "32mmx100mm - Ipe Hardwd", "5_4x4H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x6H, "25mmx150mm - Ipe Hardwd", "1x6H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_5_4x6H, "32mmx150mm - Ipe Hardwd", "5_4x6H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x6V, "50mmx150mm - Vinyl", "1x6V"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x6VI, "50mmx150mm - Vinyl  Interlocking", "1x6VI"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4F, "100mmx100mm - Fir/Larch post", "4X4F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4T, "100mmx100mm - Treated Timber", "4X4T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4R, "100mmx100mm - Redwood", "4X4R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X4C, "100mmx100mm - Cedar post", "4X4C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X6F, "100mmx150mm - Fir/Larch", "4X6F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X6T, "100mmx150mm Treated Timber", "4X6T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4X6E, "100mmx150mm - Engineered", "4X6E"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6F, "150mmx150mm - Fir/Larch", "6X6F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6T, "150mmx150mm - Treated Timber", "6X6T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_6X6C, "150mmx150mm - Cedar", "6X6C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2F, "50mmx50mm - Fir/Larch", "2x2F"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2T, "50mmx50mm - Treated", "2x2T"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2C, "50mmx50mm - Cedar", "2x2C"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_2x2R, "50mmx50mm - Redwood", "2x2R"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_4x4P, "100x100 - Polymer", "4x4P"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x12_16M, "MDF", "1x12_16M"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x12_16S, "Softwood", "1x12_16S"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x12_16H, "Hardwood", "1x12_16H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_TREAD_12, "Particle Board", "TREAD_12"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_12S, "Softwood", "1x8_12S"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H, "Hardwood", "1x8_12H"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H_HG, "Hardwood  - High Grade", "1x8_12H_HG"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_16M, "MDF", "1x8_16M"),
            new MLID(FRAME_MATERIAL_ID.FRAMINGID_1x8_16P, "#2 Pine", "1x8_16P")
        };

        /// <summary>
        /// Linear search of the current region's table, so the first entry whose ID matches wins.
        /// Ids absent from the table, such as the beam ids, give null, and GetDDMultiLengthID
        /// passes that on as null outputs.
        /// </summary>
        public static MLID GetMLID(FRAME_MATERIAL_ID id)
        {
            // The flag is read on every call, so a change to IsGlobalProduct takes effect on the
            // next lookup; true selects the UK table.
            MLID[] mlids = !HostSettings.IsGlobalProduct ? _gblMLID_US : _gblMLID_UK;

            foreach (MLID m in mlids)
            {
                if (id == m.ID)
                    return m;
            }

            return null;
        }
        #endregion

        #region Wall
        /// <summary>
        /// Reverse lookup from a persist code to a FRAME_MATERIAL_ID by brute force. It casts each
        /// integer from 0 to 404 to the enum, builds a static item for it, and compares that item's
        /// PersistName with propCode using exact, case-sensitive equality. The first match wins.
        /// Because each candidate goes through GetStaticItem and a new SKDDItem, one call can build
        /// up to 405 items.
        /// </summary>
        public static FRAME_MATERIAL_ID GetFramingIDFromCode(string propCode, ISketchTranslator translator)
        {
            if (!string.IsNullOrEmpty(propCode))
            {
                // The bound is fixed here and not taken from the enum, so values of 405 or more
                // are never tried. Integers in range that are not declared members are still cast
                // and passed on, and FramingMaterial.GetFM decides whether anything comes back for
                // them.
                int count = 405;

                for (int i = 0; i < count; i++)
                {
                    FRAME_MATERIAL_ID id = (FRAME_MATERIAL_ID) i;
                    // The lightest form of the item is built: no price list, no length codes and
                    // no precuts. Only the identity fields matter for the comparison.
                    SKDDItem skddItem = GetStaticItem(id, null, false, false, translator);

                    // A null item means GetFM had no record or the base code was empty, and that
                    // id is simply skipped.
                    if (skddItem != null && skddItem.PersistName == propCode)
                        return id;
                }
            }

            // Returned for a null or empty code, and for a code that no id in the scanned range
            // matches.
            return FRAME_MATERIAL_ID.FRAMINGID_NONE;
        }

        /// <summary>
        /// Walks every declared SheathingMaterialID in enum order and skips those
        /// SheathingMaterial.IsAvailable rejects. It returns the first one whose code equals
        /// propCode exactly, and SMD_NONE when none does.
        /// </summary>
        public static SheathingMaterialID GetSheathingIDFromCode(string propCode)
        {
            foreach (int value in Enum.GetValues(typeof(SheathingMaterialID)))
            {
                if (SheathingMaterial.IsAvailable((SheathingMaterialID)value))
                {
                    // A null code is compared as an empty string, so the comparison never sees
                    // null; a null propCode therefore matches nothing and ends at SMD_NONE.
                    string code = SheathingMaterial.GetCode((SheathingMaterialID)value) ?? "";

                    if (code == propCode)
                        return (SheathingMaterialID)value;
                }
            }
            
            return SheathingMaterialID.SMD_NONE;
        }

        /// <summary>
        /// Maps a spacing choice to its stored string by formatting the matching constant.
        /// FRMC_NONE and any value without a case return null, so callers must read null as no
        /// spacing.
        /// </summary>
        public static string GetNewFramingCenterPersistName(FramingCenterID id)
        {
            switch (id)
            {
                case FramingCenterID.FRMC_NONE:
                    return null;

                case FramingCenterID.FRMC_TWELVE:
                    return OC_SPACING_INCHES_12.ToString();

                case FramingCenterID.FRMC_SIXTEEN:
                    return OC_SPACING_INCHES_16.ToString();

                case FramingCenterID.FRMC_NINETEEN_TWO:
                    // This is the only case whose output varies with culture, because the value
                    // has a fractional part.
                    return OC_SPACING_INCHES_19_2.ToString();

                case FramingCenterID.FRMC_TWENTIFOUR:
                    return OC_SPACING_INCHES_24.ToString();

                case FramingCenterID.FRMC_THIRTY_SIX:
                    return OC_SPACING_INCHES_36.ToString();

                case FramingCenterID.FRMC_FOURTY_EIGHT:
                    return OC_SPACING_INCHES_48.ToString();

                case FramingCenterID.FRMC_FOUR:
                    return OC_SPACING_INCHES_4.ToString();

                case FramingCenterID.FRMC_SIX:
                    return OC_SPACING_INCHES_6.ToString();

                case FramingCenterID.FRMC_EIGHT:
                    return OC_SPACING_INCHES_8.ToString();

                case FramingCenterID.FRMC_TEN:
                    return OC_SPACING_INCHES_10.ToString();
            }

            return null;
        }

        /// <summary>
        /// Only the 2x4 and 2x6 stud sizes have codes; any other FrameWallStudSizeID gives an empty
        /// string, not null.
        /// </summary>
        public static string GetWallStudSize(FrameWallStudSizeID id)
        {
            if (id == FrameWallStudSizeID.FWSS_TWO_X_FOUR)
                return FRAMING_MID_2x4_CODE;
            if (id == FrameWallStudSizeID.FWSS_TWO_X_SIX)
                return FRAMING_MID_2x6_CODE;

            return "";
        }

        /// <summary>
        /// Converts an older block size id to a block item code. An id with no case leaves newWidth
        /// at its initial empty string, and that is returned.
        /// </summary>
        public static string GetCMUBlockSize(BlockSizeID oldBlockSizeID)
        {
            string newWidth = "";

            switch (oldBlockSizeID)
            {
                case BlockSizeID.BS_4:
                    newWidth = FRAMING_CMU_BLOCK_4;
                    break;

                case BlockSizeID.BS_6:
                    newWidth = FRAMING_CMU_BLOCK_6;
                    break;

                case BlockSizeID.BS_8:
                    newWidth = FRAMING_CMU_BLOCK_8;
                    break;

                case BlockSizeID.BS_10:
                    newWidth = FRAMING_CMU_BLOCK_10;
                    break;

                case BlockSizeID.BS_12:
                    newWidth = FRAMING_CMU_BLOCK_12;
                    break;
            }

            return newWidth;
        }

        /// <summary>
        /// Convenience overload that discards the display name; it returns null when the id is not
        /// in the current region's MLID table.
        /// </summary>
        public static string GetDDMultiLengthID(FRAME_MATERIAL_ID oldID)
        {
            string displayName;

            return GetDDMultiLengthID(oldID, out displayName);
        }

        /// <summary>
        /// Returns the persist name of the region's MLID entry and puts its display name in
        /// displayName. Both are null together when GetMLID finds nothing, so either one works as
        /// the found test. Example: FRAMINGID_2x6 under the UK table gives "2x6" with displayName
        /// "50mmx150mm".
        /// </summary>
        public static string GetDDMultiLengthID(FRAME_MATERIAL_ID oldID, out string displayName)
        {
            MLID mlid = GetMLID(oldID);

            if (mlid != null)
            {
                displayName = mlid.UIName;
                return mlid.PersistName;               
            }

            displayName = null;
            return null;
        }

        /// <summary>
        /// Converts an integer header size to a code. Dimensional and engineered sizes go through
        /// the MLID persist name. Beam sizes use FramingMaterial.GetBaseCode, because beam ids are
        /// not in the MLID tables and GetDDMultiLengthID would return null for them. Unmatched
        /// values return null. GetWallHeaderFramingID repeats the same tests in the same order and
        /// must be changed along with this method.
        /// </summary>
        public static string GetHeaderSize(int oldHeaderID)
        {
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_TWO_X_FOUR)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_2x4);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_TWO_X_SIX)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_2x6);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_TWO_X_EIGHT)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_2x8);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_TWO_X_TEN)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_2x10);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_TWO_X_TWELVE)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_2x12);

            // FWHS_FRMBMM2X6 is mapped only outside the global product. In the global product that
            // value passes this test and, unless it equals one of the later constants, ends at
            // null.
            if (!HostSettings.IsGlobalProduct && oldHeaderID == FrameWallHeaderSizeID.FWHS_FRMBMM2X6)
                return FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BEAM_6);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_FRMBMM2X8)
                return FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BEAM_8);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_FRMBMM2X10)
                return FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BEAM_10);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_FRMBMM2X12)
                return FramingMaterial.GetBaseCode(FRAME_MATERIAL_ID.FRAMINGID_BEAM_12);

            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_FOUR_X_FOUR_ENG)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_4X4E);
            if (oldHeaderID == FrameWallHeaderSizeID.FWHS_SIX_X_SIX_ENG)
                return GetDDMultiLengthID(FRAME_MATERIAL_ID.FRAMINGID_6X6E);

            return null;
        }

        /// <summary>
        /// Same tests as GetHeaderSize, but it returns the FRAME_MATERIAL_ID instead of a code and
        /// FRAMINGID_NONE instead of null. That includes FWHS_FRMBMM2X6 in the global product.
        /// </summary>
        public static FRAME_MATERIAL_ID GetWallHeaderFramingID(int headerID)
        {
            if (headerID == FrameWallHeaderSizeID.FWHS_TWO_X_FOUR)
                return FRAME_MATERIAL_ID.FRAMINGID_2x4;
            if (headerID == FrameWallHeaderSizeID.FWHS_TWO_X_SIX)
                return FRAME_MATERIAL_ID.FRAMINGID_2x6;
            if (headerID == FrameWallHeaderSizeID.FWHS_TWO_X_EIGHT)
                return FRAME_MATERIAL_ID.FRAMINGID_2x8;
            if (headerID == FrameWallHeaderSizeID.FWHS_TWO_X_TEN)
                return FRAME_MATERIAL_ID.FRAMINGID_2x10;
            if (headerID == FrameWallHeaderSizeID.FWHS_TWO_X_TWELVE)
                return FRAME_MATERIAL_ID.FRAMINGID_2x12;

            if (!HostSettings.IsGlobalProduct && headerID == FrameWallHeaderSizeID.FWHS_FRMBMM2X6)
                return FRAME_MATERIAL_ID.FRAMINGID_BEAM_6;
            if (headerID == FrameWallHeaderSizeID.FWHS_FRMBMM2X8)
                return FRAME_MATERIAL_ID.FRAMINGID_BEAM_8;
            if (headerID == FrameWallHeaderSizeID.FWHS_FRMBMM2X10)
                return FRAME_MATERIAL_ID.FRAMINGID_BEAM_10;
            if (headerID == FrameWallHeaderSizeID.FWHS_FRMBMM2X12)
                return FRAME_MATERIAL_ID.FRAMINGID_BEAM_12;

            if (headerID == FrameWallHeaderSizeID.FWHS_FOUR_X_FOUR_ENG)
                return FRAME_MATERIAL_ID.FRAMINGID_4X4E;
            if (headerID == FrameWallHeaderSizeID.FWHS_SIX_X_SIX_ENG)
                return FRAME_MATERIAL_ID.FRAMINGID_6X6E;

            return FRAME_MATERIAL_ID.FRAMINGID_NONE;
        }
        #endregion

        /// <summary>
        /// Signature for supplying extra tagged items to GetStaticItem; GetRoofLaborItemCodes and
        /// GetWallLaborItemCodes both fit it. A null return is allowed and adds nothing.
        /// </summary>
        public delegate List<TagItemPair> GetAdditionalItemsFunc(string mainTagName, FRAME_MATERIAL_ID id);

        /// <summary>
        /// Builds an SKDDItem for a framing material from its FramingMaterial record, and returns
        /// null when there is no record or its base code is empty. Materials whose record sets
        /// AddLength get a multi-length identity from the MLID table and, on request, one item code
        /// per stock length. All others get a single code of base plus ending, named from the price
        /// list when one is given. Items from addItemsFunc are appended last.
        /// </summary>
        public static SKDDItem GetStaticItem(FRAME_MATERIAL_ID id, IPriceList pl, bool getMultiLenCode, bool usePrecuts, string tagName, GetAdditionalItemsFunc addItemsFunc, ISketchTranslator translator)
        {
            FramingMaterial.FM fm = FramingMaterial.GetFM(id);

            if (fm == null)
                return null;

            string itemBaseCode = fm.BaseCode;
            string endCode = fm.EndingCode;

            // AddLength chooses between the multi-length branch and the single-code branch below.
            // VariableLength separately switches on the purchaseable range.
            bool addLen = fm.AddLength;
            double width = fm.ActualWidth;
            double depth = fm.ActualDepth;
            bool variableLen = fm.VariableLength;

            // Checked after the record is read: a record with no base code can produce no item
            // code, so no item is built for it.
            if (string.IsNullOrEmpty(itemBaseCode))
                return null;

            // The item starts with an empty code. Only the single-code branch sets ItemCode;
            // multi-length items keep the empty code and carry their codes in MultLengthItemCodes.
            SKDDItem skddItem = new SKDDItem(tagName, "", translator);

            // A value of -1 in the record means no actual size, and the item's own default is then
            // kept.
            if (width != -1)
                skddItem.Width = width;

            if (depth != -1)
                skddItem.Depth = depth;

            // The range comes from GetPurchaseableMinMax, which leaves all three values at 0 for
            // ids it has no case or band for. A variable-length id missing there therefore gets a
            // zero range.
            if (variableLen)
            {
                double min, max, inc;

                GetPurchaseableMinMax(id, out min, out max, out inc);
                skddItem.PurchaseableMinLength = min;
                skddItem.PurchaseableMaxLength = max;
                skddItem.PurchaseableIncrement = inc;
            }

            if (addLen)
            {
                string shortName;

                // For ids missing from the region's MLID table, MultiLengthID becomes null and
                // SetUntranslatedName receives null.
                skddItem.MultiLengthID = GetDDMultiLengthID(id, out shortName);
                skddItem.SetUntranslatedName(shortName);

                // Callers that pass false, such as GetFramingIDFromCode, get no length codes and
                // skip the dictionary lookup entirely.
                if (getMultiLenCode)
                {
                    // ht is null for ids with no case in GetPossibleLengths, and then no codes are
                    // added. usePrecuts only changes the result for US 2x4 and 2x6.
                    Dictionary<string, double> ht = GetPossibleLengths(id, usePrecuts);

                    if (ht != null)
                    {
                        // Each code is the base code, then the length key, then the ending code:
                        // for base B, ending E and US key "10" the entry is B10E mapped to 15240.
                        // The UK key "3" gives B3E, so the key text and not its numeric value
                        // shapes the code.
                        foreach (KeyValuePair<string, double> kvp in ht)
                            skddItem.MultLengthItemCodes.Add(itemBaseCode + kvp.Key + endCode, kvp.Value);
                    }
                }
            }
            else
            {
                // Single-code materials have no length key, so the code is just the base followed
                // by the ending.
                skddItem.ItemCode = itemBaseCode + endCode;

                // Without a price list, the item gets no name and NotFoundInPL keeps the SKDDItem
                // default.
                if (pl != null)
                {
                    IPLItem plItem = pl.GetPLItem(skddItem.ItemCode);

                    // A price-list hit names the item with its description; a miss marks the item
                    // rather than failing the build.
                    if (plItem != null)
                        skddItem.SetUntranslatedName(plItem.Description);
                    else
                        skddItem.NotFoundInPL = true;
                }
            }

            // Extra items are requested with this item's tag so the function can derive its tags
            // from it. Each returned pair is checked with IsDuplicateItem, and only accepted pairs
            // become child SKDDItems that share the same translator.
            if (addItemsFunc != null)
            {
                List<TagItemPair> tagList = addItemsFunc(tagName, id);

                if (tagList != null)
                {
                    foreach (TagItemPair pair in tagList)
                    {
                        if (!skddItem.IsDuplicateItem(pair.Tag, pair.ItemCode))
                        {
                            SKDDItem skddAddItem = new SKDDItem(pair.Tag, pair.ItemCode, translator);
                            skddItem.AdditionalItems.Add(skddAddItem);
                        }
                    }
                }
            }

            return skddItem;
        }

        /// <summary>
        /// For the options' write-only bridges that turn a saved material id into its persist name:
        /// no price list and no translator, as the id-to-code tables alone give the name.
        /// </summary>
        public static SKDDItem GetStaticItem(FRAME_MATERIAL_ID id)
        {
            // Uses false for both length flags, so the result never carries length codes and, with
            // no price list, no price-list name.
            return GetStaticItem(id, null, false, false, null);
        }

        /// <summary>
        /// Forwards with an empty tag and no additional-items function, so the result's
        /// AdditionalItems gets nothing added here.
        /// </summary>
        public static SKDDItem GetStaticItem(FRAME_MATERIAL_ID id, IPriceList pl, bool getMultiLenCode, bool usePrecuts, ISketchTranslator translator)
        {
            return GetStaticItem(id, pl, getMultiLenCode, usePrecuts, "", null, translator);
        }

        /// <summary>
        /// Square-foot materials have no lengths or sizes. The item is only a code from
        /// SquareFootMaterial.GetCode plus, when a price list is given, the same
        /// name-or-NotFoundInPL lookup as the single-code branch of the framing overload.
        /// </summary>
        public static SKDDItem GetStaticItem(SquareFootMaterialID id, IPriceList pl, ISketchTranslator translator)
        {
            SKDDItem skddItem = new SKDDItem(translator)
            {
                ItemCode = SquareFootMaterial.GetCode(id)
            };

            if (pl != null)
            {
                IPLItem plItem = pl.GetPLItem(skddItem.ItemCode);

                if (plItem != null)
                    skddItem.SetUntranslatedName(plItem.Description);
                else
                    skddItem.NotFoundInPL = true;
            }

            return skddItem;
        }

        /// <summary>
        /// Returns the stock lengths of a multi-length id as a map from the key text inserted into
        /// item codes to a numeric length. The US and UK tables differ in both keys and values, and
        /// ids with no case give null. In the US tables three groups return cached shared
        /// dictionaries, while every other case fills a new one, so callers must not modify what
        /// they receive.
        /// </summary>
        public static Dictionary<string, double> GetPossibleLengths(FRAME_MATERIAL_ID id, bool usePrecuts)
        {
            // Only cases that break out of the switch return this dictionary; the cached US cases
            // discard it.
            Dictionary<string, double> ht = new Dictionary<string, double>();

            if (!HostSettings.IsGlobalProduct)
            {
                switch (id)
                {
                    case FRAME_MATERIAL_ID.FRAMINGID_2x4:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x6:
                    {
                        // Precuts put three "P" keys ahead of seven stock keys. Without precuts,
                        // 2x4 and 2x6 share _set2 with the wider dimensional group.
                        if (usePrecuts)
                        {
                            // Built once and kept from then on. In the stock keys the value grows
                            // by 3048 for each step of 2 in the key: "8" gives 12192 and "10"
                            // gives 15240.
                            if (_set1 == null)
                            {
                                _set1 = new Dictionary<string, double>();
                                _set1.Add("8P", 11763.375);
                                _set1.Add("9P", 13287.375);
                                _set1.Add("10P", 14811.375);
                                _set1.Add("8", 12192);
                                _set1.Add("10", 15240);
                                _set1.Add("12", 18288);
                                _set1.Add("14", 21336);
                                _set1.Add("16", 24384);
                                _set1.Add("18", 27432);
                                _set1.Add("20", 30480);
                            }

                            // The cached instance itself is returned, so every precut caller
                            // shares one dictionary.
                            return _set1;
                        }
                        else
                        {
                            // PopulateSet must run before _set2 is read, because the field stays
                            // null until its first call.
                            PopulateSet();

                            return _set2;
                        }
                    }
                    // These ids share the seven-entry _set2, the same stock list that 2x4 and 2x6
                    // use without precuts.
                    case FRAME_MATERIAL_ID.FRAMINGID_2x8:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x10:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x12:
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
                    case FRAME_MATERIAL_ID.FRAMINGID_2x10F:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x10T:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x12F:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x12T:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x4H:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x4H:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x6H:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6H:
                    {
                        PopulateSet();

                        return _set2;
                    }
                    // These ids share _set3, the five entries from "8" to "16" with the same
                    // values as in _set2.
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4E:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6E:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4F:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4T:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X6F:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X6E:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6F:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6T:
                    {
                        if (_set3 == null)
                        {
                            _set3 = new Dictionary<string, double>();
                            _set3.Add("8", 12192);
                            _set3.Add("10", 15240);
                            _set3.Add("12", 18288);
                            _set3.Add("14", 21336);
                            _set3.Add("16", 24384);
                        }

                        return _set3;
                    }
                    // From here on every case fills the fresh ht, so each call gets its own
                    // dictionary. These three ids get only the "8" length.
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4R:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4C:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6C:
                    {
                        ht.Add("8", 12192);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6P:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x6P:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x4P:
                    {
                        ht.Add("12", 18288);
                        ht.Add("16", 24384);
                        ht.Add("20", 30480);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_1x6V:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x6VI:
                    {
                        ht.Add("12", 18288);
                        ht.Add("16", 24384);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_4X6T:
                    {
                        ht.Add("16", 24384);
                        ht.Add("20", 30480);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2F:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2T:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2C:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2R:
                    {
                        ht.Add("8", 12192);
                        break;
                    }
                    // An empty key means the multi-length code for 4x4P is the base code followed
                    // directly by the ending code.
                    case FRAME_MATERIAL_ID.FRAMINGID_4x4P:
                    {
                        ht.Add("", 6604);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_1x12_16M:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x12_16S:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x12_16H:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_16M:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_16P:
                    {
                        ht.Add("16", 24384);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_TREAD_12:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_12S:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_12H:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_12H_HG:
                    {
                        ht.Add("12", 18288);
                        break;
                    }
                    // Any id not listed gives null rather than an empty dictionary; GetStaticItem
                    // then adds no length codes.
                    default:
                    {
                        return null;
                    }
                }
            }
            else
            {
                // In the global product every case fills the fresh ht, so no dictionary is shared
                // between calls. Keys are independent text: "3" maps to 15000 and "6" to 30000
                // while "36" maps to 18000, so a key cannot be parsed to get its length.
                switch (id)
                {
                    case FRAME_MATERIAL_ID.FRAMINGID_2x4:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x6:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x8:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x10:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x12:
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
                    case FRAME_MATERIAL_ID.FRAMINGID_2x10F:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x10T:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x12F:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x12T:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x4H:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x4H:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x6H:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6H:
                    {
                        // Seven global dimensional lengths from 12000 to 30000 in steps of 3000.
                        ht.Add("24", 12000);
                        ht.Add("3", 15000);
                        ht.Add("36", 18000);
                        ht.Add("42", 21000);
                        ht.Add("48", 24000);
                        ht.Add("54", 27000);
                        ht.Add("6", 30000);
                        break;
                    }
                    // The same first five entries as the dimensional group, stopping at "48" with
                    // 24000.
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4E:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6E:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1:
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4F:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4T:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4R:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X4C:
                    case FRAME_MATERIAL_ID.FRAMINGID_4X6E:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6F:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6T:
                    case FRAME_MATERIAL_ID.FRAMINGID_6X6C:
                    {
                        ht.Add("24", 12000);
                        ht.Add("3", 15000);
                        ht.Add("36", 18000);
                        ht.Add("42", 21000);
                        ht.Add("48", 24000);
                        break;
                    }
                    // In the US tables 4X6F shares _set3, but here it gets only "48".
                    case FRAME_MATERIAL_ID.FRAMINGID_4X6F:
                    {
                        ht.Add("48", 24000);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_5_4x6P:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x6P:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x4P:
                    {
                        ht.Add("24", 12000);
                        ht.Add("48", 24000);
                        ht.Add("60", 30000);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_1x6V:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x6VI:
                    {
                        ht.Add("24", 12000);
                        ht.Add("48", 24000);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_4X6T:
                    {
                        ht.Add("48", 24000);
                        ht.Add("6", 30000);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2F:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2T:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2C:
                    case FRAME_MATERIAL_ID.FRAMINGID_2x2R:
                    {
                        ht.Add("24", 12000);
                        break;
                    }
                    // Empty key again, with 6600 where the US table has 6604.
                    case FRAME_MATERIAL_ID.FRAMINGID_4x4P:
                    {
                        ht.Add("", 6600);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_1x12_16M:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x12_16S:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x12_16H:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_16M:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_16P:
                    {
                        ht.Add("48", 24000);
                        break;
                    }
                    case FRAME_MATERIAL_ID.FRAMINGID_TREAD_12:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_12S:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_12H:
                    case FRAME_MATERIAL_ID.FRAMINGID_1x8_12H_HG:
                    {
                        ht.Add("36", 18000);
                        break;
                    }
                    default:
                    {
                        return null;
                    }
                }
            }

            return ht;
        }

        /// <summary>
        /// Builds _set2 on the first call and leaves it unchanged on every later one. Both branches
        /// of GetPossibleLengths that return _set2 call it first.
        /// </summary>
        private static void PopulateSet()
        {
            if (_set2 == null)
            {
                _set2 = new Dictionary<string, double>();
                _set2.Add("8", 12192);
                _set2.Add("10", 15240);
                _set2.Add("12", 18288);
                _set2.Add("14", 21336);
                _set2.Add("16", 24384);
                _set2.Add("18", 27432);
                _set2.Add("20", 30480);
            }
        }

        /// <summary>
        /// Gives the minimum, maximum and increment for variable-length purchase of a framing id,
        /// each passed through SktMath.RoundDoubleToInt. All three start at 0 and stay 0 for ids
        /// that match no case and fall outside both numeric bands in the default branch.
        /// GetStaticItem copies the outputs onto the item when the material is variable length.
        /// </summary>
        public static void GetPurchaseableMinMax(FRAME_MATERIAL_ID id, out double minLen, out double maxLen, out double incLen)
        {
            minLen = maxLen = incLen = 0;

            switch (id)
            {
                // Minimum and maximum are equal, so only one length is purchaseable, though an
                // increment is still set.
                case FRAME_MATERIAL_ID.FRAMINGID_2x2P:
                {
                    minLen = Interface.Extras.SktMath.RoundDoubleToInt(18288);
                    maxLen = Interface.Extras.SktMath.RoundDoubleToInt(18288);
                    incLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);

                    break;
                }
                case FRAME_MATERIAL_ID.FRAMINGID_2X4P_TOP_RAIL:
                case FRAME_MATERIAL_ID.FRAMINGID_2X4P_BOTTOM_RAIL:
                {
                    minLen = Interface.Extras.SktMath.RoundDoubleToInt(9525);
                    maxLen = Interface.Extras.SktMath.RoundDoubleToInt(9525);
                    incLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);

                    break;
                }
                // Example: min 3048, max 60960 and step 3048 give (60960 - 3048) / 3048 + 1 = 20
                // purchaseable lengths.
                case FRAME_MATERIAL_ID.FRAMINGID_LVL_9M:
                case FRAME_MATERIAL_ID.FRAMINGID_LVL_12M:
                case FRAME_MATERIAL_ID.FRAMINGID_LVL_14M:
                case FRAME_MATERIAL_ID.FRAMINGID_LVL_9M_LT:
                case FRAME_MATERIAL_ID.FRAMINGID_LVL_12M_LT:
                case FRAME_MATERIAL_ID.FRAMINGID_LVL_14M_LT:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM_GT:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT_GT:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_12:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_14:
                case FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_16:
                {
                    minLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);
                    maxLen = Interface.Extras.SktMath.RoundDoubleToInt(60960);
                    incLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);
                    break;
                }
                // From 3048 to 9144 in steps of 1524: 3048, 4572, 6096, 7620 and 9144.
                case FRAME_MATERIAL_ID.FRAMINGID_TREAD_H:
                case FRAME_MATERIAL_ID.FRAMINGID_TREAD_H_HG:
                case FRAME_MATERIAL_ID.FRAMINGID_TREAD_S:
                {
                    minLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);
                    maxLen = Interface.Extras.SktMath.RoundDoubleToInt(9144);
                    incLen = Interface.Extras.SktMath.RoundDoubleToInt(1524);
                    break;
                }
                // From 6096 to 24384 in steps of 3048, which is seven lengths.
                case FRAME_MATERIAL_ID.FRAMINGID_CONC_CLEAT_5X5:
                case FRAME_MATERIAL_ID.FRAMINGID_CONC_CLEAT_5X5WC:
                case FRAME_MATERIAL_ID.FRAMINGID_CONC_CLEAT_6X5:
                {
                    minLen = Interface.Extras.SktMath.RoundDoubleToInt(6096);
                    maxLen = Interface.Extras.SktMath.RoundDoubleToInt(24384);
                    incLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);
                    break;
                }
                default:
                {
                    // Ids without a named case fall back to bands of their underlying integer
                    // value, so the enum's numbering matters: renumbering members moves them in or
                    // out of these ranges. Named cases are matched first, so an id inside a band
                    // that also has its own case uses that case.
                    int value = (int)id;

                    // Values 5 to 18 inclusive get the same range as the LVL and rim group above.
                    if (value >= 5 && value <= 18)
                    {
                        minLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);
                        maxLen = Interface.Extras.SktMath.RoundDoubleToInt(60960);
                        incLen = Interface.Extras.SktMath.RoundDoubleToInt(3048);
                    }
                    else if (value >= 152 && value <= 162)
                    {
                        // Values 152 to 162 inclusive start at 1524 and step by 1524 up to 60960.
                        minLen = Interface.Extras.SktMath.RoundDoubleToInt(1524);
                        maxLen = Interface.Extras.SktMath.RoundDoubleToInt(60960);
                        incLen = Interface.Extras.SktMath.RoundDoubleToInt(1524);
                    }
                    break;
                }
            }
        }

        #region Roof
        /// <summary>
        /// Additional-items function for roofs: each of the five dimensional sizes gets three labor
        /// pairs, one per slope-band tag built from mainTagName. Other ids return an empty list,
        /// never null. The low-slope code is specific to each size, while the steeper codes are
        /// shared between sizes.
        /// </summary>
        public static List<TagItemPair> GetRoofLaborItemCodes(string mainTagName, FRAME_MATERIAL_ID id)
        {
            List<TagItemPair> skddTagsAndItems = new List<TagItemPair>();
            // All three tags are built before the switch, even for ids that end up with no pairs.
            string stickLaborTag_Slope_LE4 = SKDDTags.GetRoofLaborTag(mainTagName, SKDDTags.RoofLaborType.SLOPE_LE4);
            string stickLaborTag_Slope_GT4 = SKDDTags.GetRoofLaborTag(mainTagName, SKDDTags.RoofLaborType.SLOPE_GT4);
            string stickLaborTag_Slope_GT9 = SKDDTags.GetRoofLaborTag(mainTagName, SKDDTags.RoofLaborType.SLOPE_GT9);

            switch (id)
            {
                case FRAME_MATERIAL_ID.FRAMINGID_2x4:
                    {
                        // Only 2x4 and 2x8 have their own steep-slope members; the other sizes
                        // borrow theirs.
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_LE4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_5_9)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT9, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_9_12)));
                        break;
                    }
                case FRAME_MATERIAL_ID.FRAMINGID_2x6:
                    {
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_LE4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x6)));
                        // 2x6 reuses the 2x4 steep-slope members for both steeper bands.
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_5_9)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT9, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_9_12)));
                        break;
                    }
                case FRAME_MATERIAL_ID.FRAMINGID_2x8:
                    {
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_LE4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_5_9)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT9, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_9_12)));
                        break;
                    }
                case FRAME_MATERIAL_ID.FRAMINGID_2x10:
                    {
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_LE4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x10)));
                        // 2x10, and 2x12 below, reuse the 2x8 steep-slope members for both steeper
                        // bands.
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_5_9)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT9, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_9_12)));
                        break;
                    }
                case FRAME_MATERIAL_ID.FRAMINGID_2x12:
                    {
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_LE4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x12)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT4, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_5_9)));
                        skddTagsAndItems.Add(new TagItemPair(stickLaborTag_Slope_GT9, GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_9_12)));
                        break;
                    }
            }
            return skddTagsAndItems;
        }

        
        /// <summary>
        /// Private keys for GetRoofLaborItemCode. The switches match only the member names; the
        /// numeric values are never read in this class.
        /// </summary>
        enum STICK_FRAMING_MATERIAL_LABOR
        {
            SFML_STICK_2x4 = 0,
            SFML_STICK_2x6 = 1,
            SFML_STICK_2x8 = 2,
            SFML_STICK_2x10 = 3,
            SFML_STICK_2x12 = 4,
            SFML_STICK_2x4_STP_5_9 = 5,
            SFML_STICK_2x8_STP_5_9 = 6,
            SFML_STICK_2x4_STP_9_12 = 7,
            SFML_STICK_2x8_STP_9_12 = 8
        }

        /// <summary>
        /// Picks a roof labor code by region, and each switch covers every member; a value outside
        /// the enum returns the initial empty string. In both regions the STP_9_12 code is the
        /// STP_5_9 code plus a trailing "&gt;", e.g. "FRMRFA4L" and "FRMRFA4L&gt;".
        /// </summary>
        private static string GetRoofLaborItemCode(STICK_FRAMING_MATERIAL_LABOR laborID)
        {
            string st = "";

            if (HostSettings.IsGlobalProduct)
            {
                switch (laborID)
                {
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4:
                        {
                            st = "RFGRFLM10L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x6:
                        {
                            st = "RFGRFLM15L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8:
                        {
                            st = "RFGRFLM20L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x10:
                        {
                            st = "RFGRFLM25L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x12:
                        {
                            st = "RFGRFLM30L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_5_9:
                        {
                            st = "RFGRFA10L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_5_9:
                        {
                            st = "RFGRFA20L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_9_12:
                        {
                            st = "RFGRFA10L>";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_9_12:
                        {
                            st = "RFGRFA20L>";
                            break;
                        }
                }
            }
            else
            {
                switch (laborID)
                {
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4:
                        {
                            st = "FRMRF4LFL";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x6:
                        {
                            st = "FRMRF6LFL";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8:
                        {
                            st = "FRMRF8LFL";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x10:
                        {
                            st = "FRMRF10LFL";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x12:
                        {
                            st = "FRMRF12LFL";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_5_9:
                        {
                            st = "FRMRFA4L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_5_9:
                        {
                            st = "FRMRFA8L";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x4_STP_9_12:
                        {
                            st = "FRMRFA4L>";
                            break;
                        }
                    case STICK_FRAMING_MATERIAL_LABOR.SFML_STICK_2x8_STP_9_12:
                        {
                            st = "FRMRFA8L>";
                            break;
                        }
                }
            }
            return st;
        }
        #endregion

        #region Wall method
        /// <summary>
        /// Additional-items function for walls. For 2x4 it takes every WALL_FRAMING_LABOR member
        /// whose value is 12 or less, and for 2x6 every member at 13 or more, all under one tag
        /// from SKDDTags.GetLaborTag; any other id gets none of these. A pair with the fixed tag
        /// SKDDWS_ARC_LBR is appended in every case, so the list is never empty.
        /// </summary>
        public static List<TagItemPair> GetWallLaborItemCodes(string mainTagName, FRAME_MATERIAL_ID id)
        {
            List<TagItemPair> skddTagsAndItems = new List<TagItemPair>();
            string laborTag = SKDDTags.GetLaborTag(mainTagName);

            // The split relies on the enum's numbering: 2x4 members must sit at 12 and below and
            // 2x6 members at 13 and above, or they land under the wrong size. Enum.GetValues
            // returns members sorted by value, so the pairs come out in numeric order.
            foreach (WALL_FRAMING_LABOR resVal in Enum.GetValues(typeof(WALL_FRAMING_LABOR)))
            {
                if (id == FRAME_MATERIAL_ID.FRAMINGID_2x4)
                {
                    // Several members map to one code, so the same tag and code can appear more
                    // than once; GetStaticItem checks each pair with IsDuplicateItem before adding
                    // it.
                    if ((int)resVal <= 12)
                        skddTagsAndItems.Add(new TagItemPair(laborTag, GetWallFramingLaborItem(resVal)));
                }
                else if (id == FRAME_MATERIAL_ID.FRAMINGID_2x6)
                {
                    if ((int)resVal >= 13)
                        skddTagsAndItems.Add(new TagItemPair(laborTag, GetWallFramingLaborItem(resVal)));
                }
            }

            string tempStr;

            // This code depends only on the region, not on the material id.
            if (!HostSettings.IsGlobalProduct)
                tempStr = "FRMRAD";
            else
                tempStr = "JNFCURADD";

            // Added after the loop, so it is always the last pair.
            skddTagsAndItems.Add(new TagItemPair("SKDDWS_ARC_LBR", tempStr));

            return skddTagsAndItems;
        }

        /// <summary>
        /// Maps a wall labor member to a code by region, and members with no case in the active
        /// region return an empty string. The global table keeps load and non-load members apart at
        /// every size, while the US table gives them the same code from 4 through 12 and splits
        /// them only at 16.
        /// </summary>
        public static string GetWallFramingLaborItem(WALL_FRAMING_LABOR id)
        {
            string st = "";

            if (HostSettings.IsGlobalProduct)
            {
                switch (id)
                {
                    // Global codes follow one pattern: JNF10 for 2x4 and JNF15 for 2x6, SMB for
                    // load and SM for non-load, then "<<" for 4 and 6, "<" for 8 to 12, nothing
                    // for 16 and ">" for 24.
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_6:
                        {
                            st = "JNF10SMB<<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_6:
                        {
                            st = "JNF10SM<<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_10:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_12:
                        {
                            st = "JNF10SMB<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_10:
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_12:
                        {
                            st = "JNF10SM<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_16:
                        {
                            st = "JNF10SMB";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_16:
                        {
                            st = "JNF10SM";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_24:
                        {
                            st = "JNF10SM>";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_6:
                        {
                            st = "JNF15SMB<<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_6:
                        {
                            st = "JNF15SM<<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_10:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_12:
                        {
                            st = "JNF15SMB<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_10:
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_12:
                        {
                            st = "JNF15SM<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_16:
                        {
                            st = "JNF15SMB";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_16:
                        {
                            st = "JNF15SM";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_24:
                        {
                            st = "JNF15SM>";
                            break;
                        }
                }
            }
            else
            {
                switch (id)
                {
                    // US codes put the 4 and 6 members, load or not, on one code and the 8 and 10
                    // members on another; only the NON_LOAD_24 member gets a code ending in ">".
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_6:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_6:
                        {
                            st = "FRM4SFBL4";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_10:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_10:
                        {
                            st = "FRM4SFBL8";
                            break;
                        }
                    // NON_LOAD_12 and LOAD_12 sit in separate cases here but return the same
                    // FRM4SFBL< code; the same holds for the 2x6 pair with FRM6SFBL<.
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_12:
                        {
                            st = "FRM4SFBL<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_6:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_4:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_6:
                        {
                            st = "FRM6SFBL4";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_10:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_8:
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_10:
                        {
                            st = "FRM6SFBL8";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_12:
                        {
                            st = "FRM6SFBL<";
                            break;
                        }
                    // At 16 load and non-load differ in the US table too: the non-load code drops
                    // the B, FRM4SFL against FRM4SFBL.
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_16:
                        {
                            st = "FRM4SFL";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_NON_LOAD_24:
                        {
                            st = "FRM4SFL>";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_12:
                        {
                            st = "FRM4SFBL<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X4_LOAD_16:
                        {
                            st = "FRM4SFBL";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_16:
                        {
                            st = "FRM6SFL";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_NON_LOAD_24:
                        {
                            st = "FRM6SFL>";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_12:
                        {
                            st = "FRM6SFBL<";
                            break;
                        }
                    case WALL_FRAMING_LABOR.WFL_2X6_LOAD_16:
                        {
                            st = "FRM6SFBL";
                            break;
                        }
                }
            }
            return st;
        }
        #endregion
    }
}
