/*
 * Maps sheathing-material IDs to a UI name and an order code, using one of two fixed tables that
 * is picked on every access by HostSettings.IsGlobalProduct. Every public lookup (by index, by UI
 * name, or by ID for the name or code) goes through the two private linear searches. On a miss,
 * those searches hand back a placeholder carrying SMD_NONE and empty strings, which the public
 * methods turn into SMD_NONE or null. GetIsTG and IsAvailable do not read the tables; they answer
 * from hard-coded ID lists, so those lists must change together with the tables. The product
 * setting is read on each call, so results follow it if it changes between calls.
 */
using System;

using Sketch.Data.Res;

namespace Sketch.Interface
{
    /// <summary>
    /// Utility class that provides easy access to information related to the different types
    /// of sheathing material. 
    /// </summary>
    /// <remarks>
    /// Sample usages:
    /// 
    /// // Retrieving the internal ID from the UI name
    /// SheathingMaterialID id = SheathingMaterial.GetID( "TextDisplayed" );
    /// 
    /// // Retrieving the code from the internal id
    /// string code = SheathingMaterial.GetCode( SheathingMaterialID.TREATED_1_2 );
    /// </remarks>
    /// <seealso cref="SheathingMaterialID"/>
    public class SheathingMaterial
    {
        /// <summary>
        /// One table row that ties an ID to its UI name and its code.
        /// </summary>
        private struct SMD
        {
            internal SMD( SheathingMaterialID id, string uiNameRC, string code )
            {
                // Assigning a zeroed struct to this makes every field definitely assigned before
                // the get-only properties are set, as a struct constructor requires.
                this = new SMD();

                this.ID = id;
                this.UIName = uiNameRC;
                this.Code = code;
            }

            /// <summary>
            /// All three values are fixed at construction; lookups compare ID by value and UIName
            /// by exact string equality.
            /// </summary>
            public SheathingMaterialID ID { get; }
            public string Code { get; }
            public string UIName { get; }
        }

        /// <summary>
        /// Builds a new array on every read, so each loop below rebuilds it whenever it reads it.
        /// Entry order matters, because in the non-global product GetID(int) treats a position in
        /// this array as the index.
        /// </summary>
        static SMD[] _gblSMD
        {
            get
            {
                if (HostSettings.IsGlobalProduct)
                {
                    // Global product: UIName holds the display text itself. IDs such as
                    // TREATED_1_2 are absent from this table, so lookups for them miss.
                    return new SMD[]
                    {
                    new SMD( SheathingMaterialID.CDX_PLYWOOD_1_2, "12mm WBP Plywood", "JNFSH12" ),
                    new SMD( SheathingMaterialID.WAFERBOARD_1_2, "11mm OSB", "JNFSHO11" ),
                    new SMD( SheathingMaterialID.CDX_PLYWOOD_3_4, "18mm WBP Plywood", "JNFSH18" ),
                    new SMD( SheathingMaterialID.PLYWOOD_UK_9MM, "9mm WBP Plywood", "JNFSH9" ),
                    new SMD( SheathingMaterialID.T_G_CHIPBOARD_UK_18MM, "18mm T&G Chipboard", "JNFSH18TGC" ),
                    new SMD( SheathingMaterialID.O_S_BOARD_UK_08, "Oriented Strand Board (OSB) - Ext. - 08 x 2440 x 1220mm", "JNFOSB08" ),
                    new SMD( SheathingMaterialID.O_S_BOARD_UK_11, "Oriented Strand Board (OSB) - Ext. - 11 x 2440 x 1220mm", "JNFOSB11" ),
                    new SMD( SheathingMaterialID.FOIL_FACED_FOAM_UK_12MM, "Foil faced foam - 12mm", "JNFSHF12" ),
                    new SMD( SheathingMaterialID.FOIL_FACED_FOAM_UK_18MM, "Foil faced foam - 18mm", "JNFSHF18" ),
                    new SMD( SheathingMaterialID.FOIL_FACED_FOAM_UK_25MM, "Foil faced foam - 25mm", "JNFSHF25" ),
                    new SMD( SheathingMaterialID.INSUL_PANEL_UK_88MM, "Insulated panel (nail base) - 88mm", "JNFSHINS" ),
                    new SMD( SheathingMaterialID.INSUL_PANEL_UK_165MM, "Insulated panel (nail base) - 165mm", "JNFSHINS>" ),
                    new SMD( SheathingMaterialID.MARINE_PLYWOOD_UK_12MM, "Marine-plywood-12mm- BS 1088", "JNFSHM12" ),
                    new SMD( SheathingMaterialID.MARINE_PLYWOOD_UK_18MM, "Marine-plywood-18mm- BS 1088", "JNFSHM18" ),
                    new SMD( SheathingMaterialID.PLYWOOD_EXTERIOR_UK_04, "Plywood - Exterior - 04 x 2440 x 1220mm", "JNFWBP04" ),
                    new SMD( SheathingMaterialID.PLYWOOD_EXTERIOR_UK_06, "Plywood - Exterior - 06 x 2440 x 1220mm", "JNFWBP06" ),
                    new SMD( SheathingMaterialID.PLYWOOD_EXTERIOR_UK_09, "Plywood - Exterior - 09 x 2440 x 1220mm", "JNFWBP09" ),
                    new SMD( SheathingMaterialID.PLYWOOD_EXTERIOR_UK_12, "Plywood - Exterior - 12 x 2440 x 1220mm", "JNFWBP12" ),
                    new SMD( SheathingMaterialID.PLYWOOD_EXTERIOR_UK_18, "Plywood - Exterior - 18 x 2440 x 1220mm", "JNFWBP18" ),
                    new SMD( SheathingMaterialID.PLYWOOD_EXTERIOR_UK_25, "Plywood - Exterior - 25 x 2440 x 1220mm", "JNFWBP25" ),
                    new SMD( SheathingMaterialID.T_G_WAFERBOARD_3_4, "OSB - 18mm - Tongue and groove", "JNFSHO18T" ),
                    new SMD( SheathingMaterialID.SPACED_UK_25X150MM, "Spaced 25 x 150mm Softwood", "JNFSH25X15" )
                    };
                }
                else
                {
                    // Non-global product: UIName holds a resource key rather than text. Positions
                    // 0 to 11 are the indexes GetID(int) accepts; for example, index 1 yields
                    // TREATED_1_2.
                    return new SMD[]
                    {
                    new SMD( SheathingMaterialID.CDX_PLYWOOD_1_2, "1_2_CDX_PLYWOOD_DESC", "FRMSH1/2" ),
                    new SMD( SheathingMaterialID.TREATED_1_2, "1_2_TREATED_DESC", "FRMSH1/2T" ),
                    new SMD( SheathingMaterialID.WAFERBOARD_1_2, "1_2_WAFERBOARD_DESC", "FRMSHW1/2" ),
                    new SMD( SheathingMaterialID.CDX_PLYWOOD_5_8, "5_8_CDX_PLYWOOD_DESC", "FRMSH5/8" ),
                    new SMD( SheathingMaterialID.TREATED_5_8, "5_8_TREATED_DESC", "FRMSH5/8T" ),
                    new SMD( SheathingMaterialID.WAFERBOARD_5_8, "5_8_WAFERBOARD_DESC", "FRMSHW5/8" ),
                    new SMD( SheathingMaterialID.T_G_PLYWOOD_5_8, "5_8_T_G_PLYWOOD_DESC", "FRMSH5/8TG" ),
                    new SMD( SheathingMaterialID.CDX_PLYWOOD_3_4, "3_4_CDX_PLYWOOD_DESC", "FRMSH3/4" ),
                    new SMD( SheathingMaterialID.TREATED_3_4, "3_4_TREATED_DESC", "FRMSH3/4T" ),
                    new SMD( SheathingMaterialID.T_G_PLYWOOD_3_4, "3_4_T_G_PLYWOOD_DESC", "FRMSH3/4TG" ),
                    new SMD( SheathingMaterialID.T_G_WAFERBOARD_3_4, "3_4_T_G_WAFERBOARD_DESC", "FRMSHW3/4T" ),
                    new SMD( SheathingMaterialID.T_G_PLYWOOD_1_1_8, "1_1_8_T_G_PLYWOOD_DESC", "FRMSH1TG" )
                    };
                }
            }
        }

        /// <summary>
        /// Searches by ID. With isIDIndex false, it matches on each entry's ID. With isIDIndex
        /// true, the non-global product instead treats the numeric value of id as a position in the
        /// table, while the global product still matches on the ID.
        /// </summary>
        private static bool InternalGetSMD( SheathingMaterialID id, out SMD smd, bool isIDIndex )
        {
            int cnt = _gblSMD.Length;

            for( int i = 0; i < cnt; i++ )
            {
                if (isIDIndex)
                {
                    // Example: in the non-global product, an id cast from 3 matches at i == 3 and
                    // returns the CDX_PLYWOOD_5_8 entry. In the global product, the same value
                    // matches only an entry whose ID has that numeric value.
                    if (HostSettings.IsGlobalProduct ? _gblSMD[ i ].ID == id : i == (int)id)
                    {
                        smd = _gblSMD[ i ];
                        return true;
                    }
                }
                else if( _gblSMD[i].ID == id )
                {
                    smd = _gblSMD[i];
                    return true;
                }
            }

            // The out parameter is still assigned on a miss; callers check the return value before
            // using it.
            smd = new SMD( SheathingMaterialID.SMD_NONE, "", "" );
            return false;
        }

        /// <summary>
        /// Exact, case-sensitive match on UIName in the active table. A resource key therefore
        /// matches only in the non-global product, and display text only in the global one.
        /// </summary>
        private static bool InternalGetSMD( string uiName, out SMD smd )
        {
            int cnt = _gblSMD.Length;

            for( int i = 0; i < cnt; i++ )
            {
                if( _gblSMD[i].UIName == uiName )
                {
                    smd = _gblSMD[i];
                    return true;
                }
            }

            // Same placeholder as the ID search, so both misses look alike to callers.
            smd = new SMD( SheathingMaterialID.SMD_NONE, "", "" );
            return false;
        }

        /// <summary>
        /// Determines whether the specified SheathingMaterialID is T&G sheathing material
        /// </summary>
        /// <param name="id"><see cref="SheathingMaterialID">Specify T&G sheathing material type to check</see></param>
        /// <returns>T&G or not</returns>
        /// <remarks>T_G_WAFERBOARD_3_4 is always T&G; T_G_PLYWOOD_5_8, T_G_PLYWOOD_3_4 and T_G_PLYWOOD_1_1_8 only when not the global product</remarks>
        public static bool GetIsTG( SheathingMaterialID id )
        {
            // Only these four IDs can yield true. The three plywood IDs count only outside the
            // global product, which matches their presence only in the non-global table.
            bool global = HostSettings.IsGlobalProduct;

            return id == SheathingMaterialID.T_G_WAFERBOARD_3_4 ||
                (!global && (id == SheathingMaterialID.T_G_PLYWOOD_5_8 ||
                id == SheathingMaterialID.T_G_PLYWOOD_3_4 ||
                id == SheathingMaterialID.T_G_PLYWOOD_1_1_8));
        }

        /// <summary>
        /// Convenience method to generate a collection, such as an enum, for SheathingMaterial types without
        /// hard coding the index. The index should be used as both the index and the value parameter of
        /// the StructComboBoxXRef.
        /// </summary>
        /// <param name="index">Index of SMD</param>
        /// <returns>SheathingMaterialID for index</returns>
        public static SheathingMaterialID GetID(int index)
        {
            // A negative or too-large index finds no entry and falls through to SMD_NONE.
            SMD smd;
            // The int is cast to the enum only to reuse the index-aware search; the enum value
            // itself is compared only in the global product.
            if( InternalGetSMD( (SheathingMaterialID)index, out smd, true ) )
                return smd.ID;

            return SheathingMaterialID.SMD_NONE;
        }

        /// <summary>
        /// Retrieves the internal ID for the SheathingMaterial type stored in the UI name (e.g. 1_2_CDX_PLYWOOD_DESC).
        /// </summary>
        /// <param name="uiName">UI name</param>
        /// <returns>SheathingMateriaID for UI name</returns>
        public static SheathingMaterialID GetID( string uiName )
        {
            // A null or unknown name compares unequal to every entry and yields SMD_NONE without
            // throwing.
            SMD smd;
            if( InternalGetSMD( uiName, out smd ) )
                return smd.ID;

            return SheathingMaterialID.SMD_NONE;
        }

        /// <summary>
        /// Retrieves the client resource string ID.
        /// </summary>
        /// <param name="id">SMD ID</param>
        /// <returns>Client resource string ID</returns>
        public static string GetClientResStrID( SheathingMaterialID id )
        {
            // Returns the stored UIName, which is a resource key only in the non-global product
            // and the display text in the global one. Returns null when the ID is not in the
            // active table.
            SMD smd;
            if( InternalGetSMD( id, out smd, false ) )
                return smd.UIName;

            return null;
        }

        /// <summary>
        /// Retrieves the code for the specified SMD ID.
        /// </summary>
        /// <param name="id">SMD ID</param>
        /// <returns>Code corresponding to the ID</returns>
        public static string GetCode( SheathingMaterialID id )
        {
            // For example, TREATED_1_2 gives "FRMSH1/2T" in the non-global product. In the global
            // product that ID is not in the table, so the result is null.
            SMD smd;
            if( InternalGetSMD( id, out smd, false ) )
                return smd.Code;

            return null;
        }

        /// <summary>
        /// Determines if specified SMD ID is available
        /// </summary>
        /// <param name="id">SMD ID</param>
        /// <returns>Available or not</returns>
        public static bool IsAvailable( SheathingMaterialID id )
        {
            // Each list holds exactly the IDs of the matching table in _gblSMD, so the result is
            // true just when a lookup by ID would succeed. Adding a table entry needs the same ID
            // added to the matching list here.
            if( !HostSettings.IsGlobalProduct )
            {
                // Non-global list: the twelve IDs of the second table, including TREATED and T&G
                // plywood sizes that the global table omits.
                return id == SheathingMaterialID.CDX_PLYWOOD_1_2
                    || id == SheathingMaterialID.TREATED_1_2
                    || id == SheathingMaterialID.WAFERBOARD_1_2
                    || id == SheathingMaterialID.CDX_PLYWOOD_5_8
                    || id == SheathingMaterialID.TREATED_5_8
                    || id == SheathingMaterialID.WAFERBOARD_5_8
                    || id == SheathingMaterialID.T_G_PLYWOOD_5_8
                    || id == SheathingMaterialID.CDX_PLYWOOD_3_4
                    || id == SheathingMaterialID.TREATED_3_4
                    || id == SheathingMaterialID.T_G_PLYWOOD_3_4
                    || id == SheathingMaterialID.T_G_WAFERBOARD_3_4
                    || id == SheathingMaterialID.T_G_PLYWOOD_1_1_8;
            }
            else if( id == SheathingMaterialID.CDX_PLYWOOD_1_2 ||
                id == SheathingMaterialID.WAFERBOARD_1_2 ||
                id == SheathingMaterialID.CDX_PLYWOOD_3_4 ||
                id == SheathingMaterialID.T_G_CHIPBOARD_UK_18MM ||
                id == SheathingMaterialID.PLYWOOD_UK_9MM ||
                id == SheathingMaterialID.O_S_BOARD_UK_08 ||
                id == SheathingMaterialID.O_S_BOARD_UK_11 ||
                id == SheathingMaterialID.FOIL_FACED_FOAM_UK_12MM ||
                id == SheathingMaterialID.FOIL_FACED_FOAM_UK_18MM ||
                id == SheathingMaterialID.FOIL_FACED_FOAM_UK_25MM ||
                id == SheathingMaterialID.INSUL_PANEL_UK_88MM ||
                id == SheathingMaterialID.INSUL_PANEL_UK_165MM ||
                id == SheathingMaterialID.MARINE_PLYWOOD_UK_12MM ||
                id == SheathingMaterialID.MARINE_PLYWOOD_UK_18MM ||
                id == SheathingMaterialID.PLYWOOD_EXTERIOR_UK_04 ||
                id == SheathingMaterialID.PLYWOOD_EXTERIOR_UK_06 ||
                id == SheathingMaterialID.PLYWOOD_EXTERIOR_UK_09 ||
                id == SheathingMaterialID.PLYWOOD_EXTERIOR_UK_12 ||
                id == SheathingMaterialID.PLYWOOD_EXTERIOR_UK_18 ||
                id == SheathingMaterialID.PLYWOOD_EXTERIOR_UK_25 ||
                id == SheathingMaterialID.T_G_WAFERBOARD_3_4 ||
                id == SheathingMaterialID.SPACED_UK_25X150MM )
                return true;
            else
                return false;
        }
    }
}
