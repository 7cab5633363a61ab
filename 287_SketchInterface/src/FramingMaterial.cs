/*
 * Holds two hard-coded catalogues of framing, lumber, labour and fitting rows, one for US builds
 * and one for global builds, and answers lookups by FRAME_MATERIAL_ID against whichever one
 * HostSettings.IsGlobalProduct selects. Each row is an FM record whose constructor scales depth
 * and width into one shared unit, 127 per inch or 5 per millimetre, using that same flag. GetFM
 * scans the selected array for the first matching id, and GetFullCode and GetBaseCode use it to
 * return the cut-list code with or without its ending. The flag must hold its final value before
 * the static arrays are built.
 */
using Sketch.Utils;

namespace Sketch.Interface
{
    /// <summary>
    /// All of the FRAME_MATERIAL_ID IDs used in the program. 
    /// These must match the data in the framing-materials.xml file
    /// </summary>

    public class FramingMaterial
    {
        /// <summary>
        /// One immutable catalogue row. Every field is public readonly and set only in the
        /// constructor, so the FM that GetFM hands out is the single shared instance held in the
        /// static array, and no caller can reassign its fields. The constructor is internal, so
        /// rows can only be created inside this assembly, here by the two tables. Depth and width
        /// are stored already scaled; code that needs the figure as written in the table must
        /// divide by the factor the constructor used, 127 for the US table or 5 for the UK one.
        /// </summary>
        public class FM
        {
            /// <summary>
            /// Key that GetFM compares with ==. Nothing checks that it is unique within a table; if
            /// two rows in one table shared an id, GetFM would always return the earlier row and
            /// the later one could not be reached through any lookup in this class. Each table has
            /// its own set of ids, so an id can exist in one table and be absent from the other,
            /// which makes the lookup return null for that id in one mode only.
            /// </summary>
            public readonly FRAME_MATERIAL_ID ID;    // Material Enum

            /// <summary>
            /// Built from the uiNameRC argument. US rows pass upper-case identifiers such as
            /// TBLMAC_2x4_UINAME, while most UK rows pass finished English text such as 50mmx100mm
            /// or Place holder; both go through the same ResourceString constructor, so whatever
            /// that type does with its input applies to identifiers and plain text alike.
            /// </summary>
            public readonly ResourceString UiName; // Name shown in User Interface

            /// <summary>
            /// Depth in the shared internal unit, not in the unit written in the table; it comes
            /// from the third constructor argument. For the US 2x4 row the table holds 1.5, stored
            /// here as 1.5 × 127 = 190.5; for the UK 50mmx100mm row the table holds 50, stored as
            /// 50 × 5 = 250. Rows written with 0.0, such as the labour, stair-part and balustrade
            /// rows, store 0, so any volume built from this field is zero for them.
            /// </summary>
            public readonly double ActualDepth; // Used with addLength to calc Volume

            /// <summary>
            /// Width in the same internal unit as ActualDepth, from the fourth constructor
            /// argument. US 2x4: 3.5 × 127 = 444.5; UK 50mmx100mm: 100 × 5 = 500. Because both
            /// tables land in one unit, a 3.5-inch US width and an 88.9 mm width would both store
            /// 444.5. Depth comes before width in every row, so swapping the two numeric columns in
            /// a row silently swaps these fields with no error raised anywhere.
            /// </summary>
            public readonly double ActualWidth; // Used with addLength to calc Volume

            /// <summary>
            /// Operation code without its variant suffix. Several rows share one base code and
            /// differ only by EndingCode: US FRAMINGID_2x4, 2x4F, 2x4T, 2x4C and 2x4R all use
            /// FRM2X4X, so the base code alone does not identify a row. The MULT row in both tables
            /// stores an empty string here, and the NONE row stores NONE_OPTION, so an empty value
            /// is a real stored code rather than a missing one.
            /// </summary>
            public readonly string BaseCode; // Operation code used by TM for CutList data

            /// <summary>
            /// Filled from the fifth constructor argument, the first of the four booleans in each
            /// row, which the constructor names length. In the US table the 2x4 to 2x12 rows and
            /// the treated, cedar and post variants set it, while the TJI, beam, rim, LVL and
            /// labour rows do not. It does not follow VariableLength: the UK 2x2P and polymer rail
            /// rows leave it false while setting VariableLength true.
            /// </summary>
            public readonly bool AddLength; // Used with width and depth to calc Volume of material

            /// <summary>
            /// Second of the four booleans in each row. It is set together with AddLength on the
            /// dimensional lumber rows, and also on its own on many rows whose depth and width are
            /// 0.0, such as the US STRFC, STRTRD and FNCBAL rows and the UK treads, risers,
            /// spindles and newel posts. So a true value here says nothing about whether
            /// ActualDepth and ActualWidth are non-zero.
            /// </summary>
            public readonly bool EachItem;

            /// <summary>
            /// Third of the four booleans. Steel post and LVL rows set it while leaving AddLength
            /// false, and the BAL_HANDRAIL rows set it with zero depth and width, so none of the
            /// other flags can be inferred from this one.
            /// </summary>
            public readonly bool VariableLength; // If true, length is defined by the model.

            /// <summary>
            /// Fourth and last boolean of each row. In both tables the rows that set it are the
            /// BAL_BALUSTER, BAL_NEWEL and BAL_FITTINGS groups; all of them also carry zero depth
            /// and width and leave VariableLength false, so HasNoLength and VariableLength are
            /// never both true in the shown rows.
            /// </summary>
            public readonly bool HasNoLength;

            /// <summary>
            /// Suffix that GetFullCode appends to BaseCode. Values in the tables include the empty
            /// string, single letters such as E, T, C, R, H, S and M, markers such as +, ++, -,
            /// &lt; and &gt;, and combinations such as C+, H+, &gt;-, &gt;+ and T2. Some rows
            /// instead put the marker inside BaseCode, as in FRMIJ9&lt; or STRFC+, and keep this
            /// empty, so GetBaseCode keeps the marker for those rows but drops it for the others.
            /// </summary>
            public readonly string EndingCode; // The ending identifier including ^ +  < etc.

            /// <summary>
            /// Arguments follow the fixed order used by every table row: id, UI name, depth, width,
            /// base code, then the booleans AddLength, EachItem, VariableLength and HasNoLength,
            /// then the ending code. The four booleans are positional and unnamed in the rows, so
            /// inserting or reordering a parameter would silently shift their meaning in every row.
            /// Nothing is validated: null strings and zero or negative dimensions are stored as
            /// given. The scale factor is read from HostSettings.IsGlobalProduct as each row is
            /// built, which for the static tables happens during FramingMaterial's static field
            /// initialization.
            /// </summary>
            internal FM(FRAME_MATERIAL_ID id, string uiNameRC, double depth, double width, string code, bool length, bool eachItem, bool variableLen, bool hasNoLength, string endingCode)
            {
                // Stored unchanged; it is the only field GetFM compares, so a wrong id here makes
                // the row answer for another material.
                ID = id;
                // A new ResourceString is created for every row, so each FM owns its own instance
                // even when rows pass the same text, as with the many UK Place holder rows or the
                // US FRAMINGID_2x4 and FRAMINGID_2x4J rows, which both pass TBLMAC_2x4_UINAME.
                UiName = new ResourceString(uiNameRC);

                
                // The flag is read once per row, during construction, not on each later use of the
                // fields. Both static tables are initialized with the same flag value, so the
                // table that gblFramingLumber does not select is scaled by the same factor as the
                // active one; with the global flag set, US inch figures are multiplied by 5 rather
                // than 127. That inactive table is not reached through GetFM as long as the flag
                // keeps the value it had when the arrays were initialized.
                if(!HostSettings.IsGlobalProduct)
                { 
                    //US material.
                    ActualDepth = depth * 127.0d; 
                    // US path. The factor 127 equals 5 × 25.4, so an inch written in the US table
                    // and a millimetre converted to inches end up on the same internal scale as
                    // the UK path's 5 per millimetre. Examples: US 2x10 has depth 1.5 and width
                    // 9.25, stored as 190.5 and 1174.75; US 4X4F has 4.0 by 4.0, stored as 508 by
                    // 508; US LAG_BOLT has 5.0 by 0.5, stored as 635 by 63.5.
                    ActualWidth = width * 127.0d;
                }
                else
                {
                    //UK material.
                    ActualDepth = depth * 5.0d; 
                    // UK path: millimetres times 5. The UK 2x10 row, 50 by 250, becomes depth 250
                    // and width 1250. Rows written as inch-converted millimetres land exactly
                    // where the US table would: UK 1x1_PIPE 25.4 gives 127, the same as a 1-inch
                    // US value times 127, and the UK tread depth 28.575 gives 142.875, which
                    // equals 1.125 × 127, the US tread depth.
                    ActualWidth = width * 5.0d;
                }

                // Stored exactly as passed; no suffix is added here. The UK PLANK_6_LABOR row
                // builds its argument as JNFDKSL + >, which yields JNFDKSL>, so that row's base
                // already carries the > marker and its EndingCode stays empty.
                BaseCode = code;

                // The parameter is called length but it feeds AddLength. When editing a row, the
                // fifth argument is this flag, not a length value; no length is stored anywhere in
                // FM.
                AddLength = length;

                // Set from the second boolean. Unlike AddLength it is also true on rows with 0.0
                // depth and width, and for those rows ActualDepth × ActualWidth is 0, so this flag
                // alone does not guarantee a usable cross-section.
                EachItem  = eachItem;

                // Set from the third boolean. Its value does not follow from the dimensions: US
                // LVL_9M is 1.75 by 9.5 and sets it, while US RIM is 1.25 by 9.0 and does not,
                // even though both have non-zero sizes.
                VariableLength = variableLen;

                // Set from the fourth boolean. In the tables every row that sets this leaves
                // VariableLength false, and all such rows are balustrade parts with zero depth and
                // width.
                HasNoLength = hasNoLength;

                // Kept apart from BaseCode so GetBaseCode can return the shared stem while
                // GetFullCode returns stem plus suffix. An empty ending here makes the two methods
                // return the same text for that row, as for US FRAMINGID_2x4F, where both give
                // FRM2X4X.
                EndingCode = endingCode;
            }
        }

        /// <summary>
        /// Returns a reference to one of the two static arrays each time it is read; no copy is
        /// made. Because it is a property, GetFM evaluates it on every loop step, so the flag is
        /// read repeatedly during a single lookup. It is declared above the arrays it returns,
        /// which works because a property body runs only when called, after the static fields
        /// exist. Switching the flag after initialization would change which array comes back here
        /// but would not rescale that array's rows.
        /// </summary>
        static FM[] gblFramingLumber 
            => HostSettings.IsGlobalProduct ? gblFramingLumberUK : gblFramingLumberUS;

        /// <summary>
        /// Returns the 'FM' struct associated with 'FRAME_MATERIAL_ID'
        /// </summary>
        /// <param name="id">Id associated with material</param>
        /// <returns>null on failure.</returns>
        public static FM GetFM(FRAME_MATERIAL_ID id)
        {
            // The row count is taken once from the selected table; with a steady flag the loop
            // then indexes that same array through the property on every step.
            int count = gblFramingLumber.Length;
            // Linear scan from index 0 on every call; nothing caches results. A lookup for a row
            // near the end of the long US table, such as FRAMINGID_FNCBALFGN_P, walks every
            // earlier row before matching.
            for (int i = 0; i < count; i++)
            {
                // Plain enum equality. The first row whose ID matches ends the scan, so row order
                // decides which entry wins if an id is ever listed twice in one table.
                if (gblFramingLumber[i].ID == id)
                    return gblFramingLumber[i];
            }

            // Reached when no row in the active table has the id. This happens for ids listed in
            // only one table: with the global flag set, FRAMINGID_BEAM_6 or FRAMINGID_TJI_16_LT
            // gives null; without it, any FRAMINGID_UK_ id such as FRAMINGID_UK_FENCL12 gives
            // null. No exception is thrown, so callers must check for null.
            return null;
        }
        /// <summary>
        /// Returns the complete cut-list code for an id in the active table, or null when GetFM
        /// finds no row. With the US table, FRAMINGID_2x4T gives FRM2X4X + T = FRM2X4XT,
        /// FRAMINGID_6X6C gives FRM6X6X + C+ = FRM6X6XC+, and FRAMINGID_2x4F gives FRM2X4X. With
        /// the UK table, FRAMINGID_2x4T gives JNF5X10T because that row puts the variant letter in
        /// the base and leaves the ending empty. FRAMINGID_MULT yields an empty string, not null.
        /// </summary>
        public static string GetFullCode(FRAME_MATERIAL_ID id)
        {
            // Delegates the lookup so the table choice and the first-match rule live only in
            // GetFM.
            FM fm = GetFM(id);
            // A missing row is the only failure case handled here. Every row in the shown tables
            // passes string literals for both code fields, so a found row has non-null BaseCode
            // and EndingCode.
            if (fm != null)
            {
                // Builds a new string on each call. In C#, concatenating a null string operand
                // treats it as empty, so even a row with a null part would produce a string rather
                // than throw.
                return fm.BaseCode + fm.EndingCode;
            }
            // Returning null rather than an empty string keeps an unknown id distinct from the
            // MULT row, whose full code is the empty string.
            return null;
        }
        /// <summary>
        /// Returns only the stem, which groups variants: US FRAMINGID_2x4, 2x4F, 2x4T, 2x4C and
        /// 2x4R all give FRM2X4X, and US BAL_BALUSTER_ST, _AV, _HG and _PR all give FNCBALB. It
        /// does not group rows whose marker lives inside BaseCode, such as US TJI_9_LT (FRMIJ9&lt;)
        /// and TJI_9 (FRMIJ9), which return different values. Returns null when the id is not in
        /// the active table.
        /// </summary>
        public static string GetBaseCode(FRAME_MATERIAL_ID id)
        {
            // Same scan as GetFullCode, repeated on each call; a caller needing both codes for one
            // id can call GetFM once and read BaseCode and EndingCode from the returned row.
            FM fm = GetFM(id);
            // Only an unknown id fails this check. Rows with an empty BaseCode, such as
            // FRAMINGID_MULT, pass it and return the empty string.
            if (fm != null)
            {
                // EndingCode is ignored here. For UK FRAMINGID_4X4T this returns JNF10S, dropping
                // the T that GetFullCode would append, and UK FRAMINGID_4X4F, 4X4R and 4X4C return
                // the same JNF10S.
                return fm.BaseCode;
            }
            // Same failure value as GetFullCode, so callers can test both methods for a missing id
            // in the same way.
            return null;
        }

        /// <summary>
        /// US catalogue, dimensions as inch figures, depth before width. Each row reads id, UI
        /// name, depth, width, base code, AddLength, EachItem, VariableLength, HasNoLength, ending
        /// code. Labour rows and many stair, fence and balustrade rows carry 0.0 for both
        /// dimensions, giving 0 ActualDepth and ActualWidth. Row order matters only for GetFM's
        /// first-match rule. An id added here but not to gblFramingLumberUK is not found when the
        /// global flag is set, and the reverse holds for ids added only there.
        /// </summary>
        static readonly FM[] gblFramingLumberUS =
        {
            new FM(FRAME_MATERIAL_ID.FRAMINGID_MULT, "SKT_PROPERTIES_MULTIPLE", 0.0        ,  0.0, "",            false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_NONE, "NONE"                   , 0.0        ,  0.0, "NONE_OPTION", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4 , "TBLMAC_2x4_UINAME"      , 1.5        ,  3.5, "FRM2X4X",     true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6 , "TBLMAC_2x6_UINAME"      , 1.5        ,  5.5, "FRM2X6X",     true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8 , "TBLMAC_2x8_UINAME",       1.5        ,  7.25, "FRM2X8X",     true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10, "TBLMAC_2x10_UINAME",      1.5        ,  9.25, "FRM2X10X",    true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12, "TBLMAC_2x12_UINAME",      1.5        , 11.25, "FRM2X12X",    true,  true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_9_LT , "TBLMAC_TJI_9_LT_UINAME" , 2.0    ,  9.0, "FRMIJ9<",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_9    , "TBLMAC_TJI_9_UINAME"    , 2.0    ,  9.0, "FRMIJ9" ,    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12_LT, "TBLMAC_TJI_12_LT_UINAME", 2.0    , 12.0, "FRMIJ12<",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12   , "TBLMAC_TJI_12_UINAME",    2.0    , 12.0, "FRMIJ12",     false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT, "TBLMAC_TJI_12_GT_UINAME", 2.0    , 12.0, "FRMIJ12>",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT_GT, "TBLMAC_TJI_12_GT_GT_UINAME", 2.0  , 12.0, "FRMIJ12>>", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14_LT, "TBLMAC_TJI_14_LT_UINAME", 2.0        , 14.0, "FRMIJ14<",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14   , "TBLMAC_TJI_14_UINAME",    2.0        , 14.0, "FRMIJ14",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14_GT, "TBLMAC_TJI_14_GT_UINAME", 2.0        , 14.0, "FRMIJ14>",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14_GT_GT, "TBLMAC_TJI_14_GT_GT_UINAME",2.0   , 14.0, "FRMIJ14>>",  false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16_LT, "TBLMAC_TJI_16_LT_UINAME", 2.0        , 16.0, "FRMIJ16<",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16   , "TBLMAC_TJI_16_UINAME",    2.0        , 16.0, "FRMIJ16",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16_GT, "TBLMAC_TJI_16_GT_UINAME", 2.0        , 16.0, "FRMIJ16>",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16_GT_GT, "TBLMAC_TJI_16_GT_GT_UINAME",2.0   , 16.0, "FRMIJ16>>",  false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TRUSS_16, "TBLMAC_TRUSS_16_UINAME", 2.0  , 16.0,     "FRMFLTR<", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TRUSS_22, "TBLMAC_TRUSS_22_UINAME", 2.0  , 22.0,     "FRMFLTR", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_6 , "TBLMAC_BEAM_6_UINAME", 2.0     ,  6.0, "FRMBMM2X6"  , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_8 , "TBLMAC_BEAM_8_UINAME", 2.0     ,  8.0, "FRMBMM2X8"  , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_10, "TBLMAC_BEAM_10_UINAME", 2.0    , 10.0, "FRMBMM2X10" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_12, "TBLMAC_BEAM_12_UINAME", 2.0    , 12.0, "FRMBMM2X12" , false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4E      , "TBLMAC_4X4E_UINAME",  4.0 ,  4.0,  "FRM4X4X" , true,  true,  true,  false, "E"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6E    , "TBLMAC_6X6E_UINAME",  6.0,     6.0, "FRM6X6X",     true,  true,  true,  false, "E"),
 
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4J      , "TBLMAC_2x4_UINAME"  ,  1.5 ,  3.5, "FRMJ4LF"  , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6J      , "TBLMAC_2x6_UINAME"  ,  1.5 ,  5.5, "FRMJ6LF"  , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8J      , "TBLMAC_2x8_UINAME"  ,  1.5 , 7.25, "FRMJ8LF"  , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10J     , "TBLMAC_2x10_UINAME" ,  1.5 , 9.25, "FRMJ10LF" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12J     , "TBLMAC_2x12_UINAME" ,  1.5 , 11.25, "FRMJ12LF", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4F  , "TBLMAC_2x4F_UINAME" , 1.5  ,  3.5, "FRM2X4X",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4T  , "TBLMAC_2x4T_UINAME" , 1.5  ,  3.5, "FRM2X4X",     true,  true,  true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4C  , "TBLMAC_2x4C_UINAME" , 1.5  ,  3.5, "FRM2X4X",     true,  true,  true,  false, "C"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4R  , "TBLMAC_2x4R_UINAME" , 1.5  ,  3.5, "FRM2X4X",     true,  true,  true,  false, "R"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1,"TBLMAC_5_4x6T1_UINAME", 1.25,  5.5, "FRM5/4T",    true,  true,  true,  false, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2,"TBLMAC_5_4x6T2_UINAME", 1.25,  5.5, "FRM5/4T",    true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6F  , "TBLMAC_2x6F_UINAME" , 1.5  ,  5.5, "FRM2X6X",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6T  , "TBLMAC_2x6T_UINAME" , 1.5  ,  5.5, "FRM2X6X",     true,  true,  true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6C  , "TBLMAC_2x6C_UINAME" , 1.5  ,  5.5, "FRM2X6X",     true,  true,  true,  false, "C"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6R  , "TBLMAC_2x6R_UINAME" , 1.5  ,  5.5, "FRM2X6X",     true,  true,  true,  false, "R"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8F  , "TBLMAC_2x8F_UINAME" , 1.5  ,  7.5, "FRM2X8X",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8T  , "TBLMAC_2x8T_UINAME" , 1.5  ,  7.5, "FRM2X8X",     true,  true,  true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10F , "TBLMAC_2x10F_UINAME", 1.5  ,  9.5, "FRM2X10X",    true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10T , "TBLMAC_2x10T_UINAME", 1.5  ,  9.5, "FRM2X10",     true,  true,  true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12F , "TBLMAC_2x12F_UINAME", 1.5  , 11.5, "FRM2X12X",    true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12T , "TBLMAC_2x12T_UINAME", 1.5  , 11.5, "FRM2X12",     true,  true,  true,  false, "T"),
 
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6P , "TBLMAC_5_4x6P_UINAME", 1.25,  5.5, "FRMDKP6",    true,  true,  true,  false, "<"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6P   , "TBLMAC_2x6P_UINAME" , 1.5  , 5.5, "FRMDKP6",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4P   , "TBLMAC_2x4P_UINAME" , 1.5  , 3.5, "FRMDKP4",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x4H   , "TBLMAC_1x4H_UINAME" , 0.75 , 3.5, "FRMDKH4",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x4H , "TBLMAC_5_4x4H_UINAME", 1.25 , 3.5, "FRMDKH4",    true,  true,  true,  false, ">"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x6H   , "TBLMAC_1x6H_UINAME" , 0.75 , 5.5, "FRMDKH6",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6H , "TBLMAC_5_4x6H_UINAME", 1.25,  5.5, "FRMDKH6",    true,  true,  true,  false, ">"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x6V   , "TBLMAC_1x6V_UINAME" , 0.75,  5.5, "FRMDKV6",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x6VI  , "TBLMAC_1x6VI_UINAME", 0.75,  5.5, "FRMDKV6",     true,  true,  true,  false, "+"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2T,  "2X2T", 1.5, 1.5, "FRM2X2X", true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2C,  "2X2C", 1.5, 1.5, "FRM2X2X", true,  true, true,  false, "C"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2R,  "2X2R", 1.5, 1.5, "FRM2X2X", true,  true, true,  false, "R"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2F,  "2X2F", 1.5, 1.5, "FRM2X2X", true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2P,  "2X2P", 1.5, 1.5, "FRM2X212WP", false,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x1_PIPE,        "1X1_PIPE",      1.0, 1.0, "FRMDKRLBM",  false,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x1_CURVED_PIPE, "1X1_CURVED_PIPE", 1.0, 1.0, "FRMDKRLBMB", false,  true, true,  false, ""),
 
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4F,  "TBLMAC_4X4F_UINAME", 4.0,     4.0, "FRM4X4X", true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4T,  "TBLMAC_4X4T_UINAME", 4.0,     4.0, "FRM4X4X", true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4C,  "TBLMAC_4X4C_UINAME", 4.0,     4.0, "FRM4X4X", true,  true, true,  false, "C"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4R,  "TBLMAC_4X4R_UINAME", 4.0,     4.0, "FRM4X4X", true,  true, true,  false, "R"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6F,  "TBLMAC_6X6F_UINAME", 6.0,     6.0, "FRM6X6X", true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6T,  "TBLMAC_6X6T_UINAME", 6.0,     6.0, "FRM6X6X", true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6C,  "TBLMAC_6X6C_UINAME", 6.0,     6.0, "FRM6X6X", true,  true, true,  false, "C+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X6F,  "TBLMAC_4X6F_UINAME", 4.0,     6.0, "FRM4X6X", true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X6T,  "TBLMAC_4X6T_UINAME", 4.0,     6.0, "FRM4X6X", true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X6E,  "TBLMAC_4X6E_UINAME", 4.0,     6.0, "FRM4X6X", true,  true, true,  false, "E"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_4x4P,  "4X4P",3.5,      3.5, "FRMDKRLNWP",  true,  true, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2X4P_TOP_RAIL,    "2X4P_TOP_RAIL",    1.5,     3.5, "FRMDKRLWPT",  false,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2X4P_BOTTOM_RAIL, "2X4P_BOTTOM_RAIL", 1.5,     3.5, "FRMDKRLWPB",  false,  true, true,  false, ""),
            
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM, "TBLMAC_RIM_UINAME", 1.25, 9.0, "FRMJSTR",      false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_GT, "TBLMAC_RIM_GT_UINAME", 1.25, 12.0, "FRMJSTR>",     false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT, "TBLMAC_RIM_GT_GT_UINAME", 1.125, 14.0, "FRMJSTR>>",    false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT_GT, "TBLMAC_RIM_GT_GT_GT_UINAME", 1.125, 16.0, "FRMJSTR>>>",   false,  false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_12, "TBLMAC_RIM_LVL_12_UINAME", 1.3125, 11.875, "FRMJSTRL12",      false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_14, "TBLMAC_RIM_LVL_14_UINAME", 1.3125, 14.0, "FRMJSTRL14",      false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_16, "TBLMAC_RIM_LVL_16_UINAME", 1.3125, 16.0, "FRMJSTRL16",      false,  false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_9M , "TBLMAC_LVL_9M_UINAME" , 1.75,    9.5, "FRMLVL9M",   false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_9M_LT , "TBLMAC_LVL_9M_LT_UINAME" , 1.75,    11.875, "FRMLVL9M",   false,  false, true,  false, "<"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_12M , "TBLMAC_LVL_12M_UINAME", 1.75,   14.0, "FRMLVL12M",  false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_12M_LT , "TBLMAC_LVL_12M_LT__UINAME", 1.25,    9.5, "FRMLVL12M",   false,  false, true,  false, "<"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_14M , "TBLMAC_LVL_14M_UINAME", 1.3125, 11.875, "FRMLVL14M",  false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_14M_LT , "TBLMAC_LVL_14M_LT_UINAME", 1.3125, 14.0, "FRMLVL14M",  false,  false, true,  false, "<"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x12_16M,     "PAINT_GRADE",              1.0, 12.0, "FNC1X12", true, true, true, false, "M"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x12_16S,     "SOFTWOOD_STAIN_GRADE",     1.0, 12.0, "FNC1X12", true, true, true, false, "S"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x12_16H,     "HARDWOOD_STAIN_GRADE",     1.0, 12.0, "FNC1X12", true, true, true, false, "H"),
 
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_12,     "PARTICLE_BOARD",           1.125, 11.25, "STRTRDM", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_H,      "HARDWOOD",                 1.125, 11.25, "STRTRDM", false,  true,  true,  false, "H"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_H_HG,   "HARDWOOD_HIGH_GRADE",      1.125, 11.25, "STRTRDM", false,  true,  true,  false, "H+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_S,      "SOFTWOOD",                 1.125, 11.25, "STRTRDM", false,  true,  true,  false, "S"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_12S,      "SOFTWOOD",                 1.0,   8.0,    "FNC1X8",  true,  true,  true,  false, "S"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H,      "HARDWOOD",                 1.0,   8.0,    "FNC1X8",  true,  true,  true,  false, "H"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H_HG,   "HARDWOOD_HIGH_GRADE",      1.0,   8.0,    "FNC1X8",  true,  true,  true,  false, "H+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_16M,      "MDF",                      1.0,   8.0,    "FNC1X8X", true,  true,  true,  false, "M"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_16P,      "NUM2_PINE",                1.0,   8.0,    "FNC1X8X", true,  true,  true,  false, "P"),
 
             // --- Labor
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4J_LABOR    , "TBLMAC_2x4J_LABOR_UINAME" , 0.0,  0.0, "FRMJ4L" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6J_LABOR    , "TBLMAC_2x6J_LABOR_UINAME" , 0.0,  0.0, "FRMJ6L" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8J_LABOR    , "TBLMAC_2x8J_LABOR_UINAME" , 0.0,  0.0, "FRMJ8L" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10J_LABOR   , "TBLMAC_2x10J_LABOR_UINAME", 0.0,  0.0, "FRMJ10L" ,false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12J_LABOR   , "TBLMAC_2x12J_LABOR_UINAME", 0.0,  0.0, "FRMJ12L" ,false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_4_LABOR , "TBLMAC_PLANK_4_LABOR_UINAME" , 0.0, 0.0, "FRMDKL4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_6_LABOR , "TBLMAC_PLANK_6_LABOR_UINAME" , 0.0, 0.0, "FRMDKL6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_P4_LABOR, "TBLMAC_PLANK_P4_LABOR_UINAME", 0.0, 0.0, "FRMDKLP4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_P6_LABOR, "TBLMAC_PLANK_P6_LABOR_UINAME", 0.0, 0.0, "FRMDKLP6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_H4_LABOR, "TBLMAC_PLANK_H4_LABOR_UINAME", 0.0, 0.0, "FRMDKLH4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_H6_LABOR, "TBLMAC_PLANK_H6_LABOR_UINAME", 0.0, 0.0, "FRMDKLH6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_V_LABOR , "TBLMAC_PLANK_V_LABOR_UINAME" , 0.0, 0.0, "FRMDKLV", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RAIL_LABOR    , "TBLMAC_RAIL_LABOR_UINAME" , 0.0,  0.0, "FRMDKRLL", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STR_STR_LABOR , "TBLMAC_STR_STR_LABOR_UINAME" , 0.0,  0.0, "STRSTRLAB", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNC_SKRT_LABOR, "TBLMAC_FNC_SKRT_LABOR_UINAME", 0.0, 0.0, "FNCSKRTL", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNC_SKRT_O_LABOR,"TBLMAC_FNC_SKRT_O_LABOR_UINAME",0.0,0.0, "FNCSKRTLO", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STR_TRD_LABOR , "TBLMAC_STR_TRD_LABOR_UINAME" , 0.0,  0.0, "STRTRDLAB", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STR_TRD_P_LABOR,"TBLMAC_STR_TRD_P_LABOR_UINAME",0.0,   0.0, "STRTRDLAB+", false,false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STR_RIS_LABOR , "TBLMAC_STR_RIS_LABOR_UINAME" , 0.0,  0.0, "STRRISLAB", false, false, false, false, ""),

            // Support materials.
            new FM(FRAME_MATERIAL_ID.FRAMINGID_JOIST_HANGER  , "TBLMAC_JOIST_HANGER_UINAME",  2.0, 3.5, "FRMFRHNG" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_JOIST_HANGER_GT,"TBLMAC_JOIST_HANGER_GT_UINAME",2.0, 9.25,"FRMFRHNG>" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LAG_BOLT,       "TBLMAC_LAG_BOLT_UINAME", 5.0,  0.5,  "FRMLGBLT5" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_ST,"STANDARD", 0.0,  0.0, "FNCBALHR" , false, false, true,  false, "-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_AV,"ITEM_QUALITY_AVERAGE", 0.0,  0.0, "FNCBALHR" , false, false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_HG, "HIGH_DETAIL", 0.0,  0.0, "FNCBALHR" , false, false, true,  false, "+"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_ST,  "TBLMAC_BAL_BALUSTER_ST_UI", 0.0,  0.0, "FNCBALB" , false, false, false, true, "-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_AV,  "TBLMAC_BAL_BALUSTER_AV_UI", 0.0,  0.0, "FNCBALB" , false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_HG,  "TBLMAC_BAL_BALUSTER_HG_UI", 0.0,  0.0, "FNCBALB" , false, false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_PR,  "TBLMAC_BAL_BALUSTER_PR_UI", 0.0,  0.0, "FNCBALB" , false, false, false, true, "++"),
            
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_M,   "TBLMAC_BAL_BALUSTER_M_UI", 0.0,  0.0, "FNCBALBM" , false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MT2, "TBLMAC_BAL_BALUSTER_MT2_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "T2"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MB,  "TBLMAC_BAL_BALUSTER_MB_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "B"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MB2, "TBLMAC_BAL_BALUSTER_MB2_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "B2"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MK,  "TBLMAC_BAL_BALUSTER_MK_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "K"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MK2, "TBLMAC_BAL_BALUSTER_MK2_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "K2"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MS,  "TBLMAC_BAL_BALUSTER_MS_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "S"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MSH, "TBLMAC_BAL_BALUSTER_MSH_UI", 0.0,  0.0, "FNCBALBM", false, false, false, true, "SH"),
            
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_ST,    "TBLMAC_BAL_NEWEL_ST_UI", 0.0,  0.0, "FNCBALN", false, false, false, true, "-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_AV,    "TBLMAC_BAL_NEWEL_AV_UI", 0.0,  0.0, "FNCBALN", false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_HG,    "TBLMAC_BAL_NEWEL_HG_UI", 0.0,  0.0, "FNCBALN", false, false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_P, "TBLMAC_BAL_NEWEL_BOX_P_UI", 0.0,  0.0, "FNCNPBM", false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_F, "TBLMAC_BAL_NEWEL_BOX_F_UI", 0.0,  0.0, "FNCNPBM", false, false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_PD,"TBLMAC_BAL_NEWEL_BOX_PD_UI", 0.0,  0.0, "FNCNPBM", false, false, false, true, "++"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_P, "TBLMAC_BAL_NEWEL_BOXP_P_UI", 0.0,  0.0, "FNCNPBHM", false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_F, "TBLMAC_BAL_NEWEL_BOXP_F_UI", 0.0,  0.0, "FNCNPBHM", false, false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_PD,"TBLMAC_BAL_NEWEL_BOXP_PD_UI", 0.0,  0.0, "FNCNPBHM", false, false, false, true, "++"),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_E_AV,  "TBLMAC_BAL_FITTINGS_E_AV_UI", 0.0,  0.0, "FNCBALFE" , false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_E_HG,  "TBLMAC_BAL_FITTINGS_E_HG_UI", 0.0,  0.0, "FNCBALFE" , false, false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_GN_AV, "TBLMAC_BAL_FITTINGS_GN_AV_UI", 0.0,  0.0, "FNCBALGN", false, false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_GN_HG, "TBLMAC_BAL_FITTINGS_GN_HG_UI", 0.0,  0.0, "FNCBALGN", false, false, false, true, "+"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_2_P, "TBLMAC_STL_POST_2_P_UI",   3.0, 3.0, "STLPSTR2", false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_2_SQ,"TBLMAC_STL_POST_2_SQ_UI",  3.0, 3.0, "STLPST2",  false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_3_P, "TBLMAC_STL_POST_3_P_UI",   3.0, 3.0, "STLCOL3P", false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_4_P, "TBLMAC_STL_POST_4_P_UI",   4.0, 4.0, "STLCOL4P", false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_4_SQ,"TBLMAC_STL_POST_4_SQ_UI",  4.0, 4.0, "STLCOL4ST",false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_5_P, "TBLMAC_STL_POST_5_P_UI",   4.0, 4.0, "STLPSTR5", false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_5_SQ, "TBLMAC_STL_POST_5_SQ_UI",  4.0, 4.0, "STLPST5",  false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_6_P, "TBLMAC_STL_POST_6_P_UI",   6.0, 6.0, "STLCOL6P", false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_6_SQ,"TBLMAC_STL_POST_6_SQ_UI",  6.0, 6.0, "STLCOL6ST",false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_8_P, "TBLMAC_STL_POST_8_P_UI",   8.0, 8.0, "STLCOL8P", false, false, true, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_8_SQ, "TBLMAC_STL_POST_8_SQ_UI",  8.0, 8.0, "STLCOL8ST",false, false, true, false, ""),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_DRILLED_PLATE_4, "TBLMAC_DRILLED_PLATE_4", 1.5, 3.5, "FRMDBP4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_DRILLED_PLATE_6, "TBLMAC_DRILLED_PLATE_6", 1.5, 5.5, "FRMDBP6", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENALU    , "TBLMAC_FENALU"    , 2.0, 48.0,   "FENALU", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENALU_GT , "TBLMAC_FENALU_GT" , 2.0, 72.0,   "FENALU>",false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENBW     , "TBLMAC_FENBW"     , 2.0, 48.0,   "FENBW", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENBW_GT  , "TBLMAC_FENBW_GT"  , 2.0, 72.0,   "FENBW>", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENBWGT   , "TBLMAC_FENBWGT"   , 2.0, 48.0,   "FENBWGT", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENBWGT_GT, "TBLMAC_FENBWGT_GT", 2.0, 72.0,   "FENBWGT>", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENBWIRE,   "TBLMAC_FENBWIRE"   , 2.0, 48.0,   "FENBWIRE", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENBWIRE_GT,"TBLMAC_FENBWIRE_GT", 2.0, 60.0,   "FENBWIRE>", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCL3    , "TBLMAC_FENCL3"    , 2.0, 36.0,   "FENCL3", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCL4    , "TBLMAC_FENCL4"    , 2.0, 48.0,   "FENCL4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCL5    , "TBLMAC_FENCL5"    , 2.0, 60.0,   "FENCL5", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCL6    , "TBLMAC_FENCL6"    , 2.0, 72.0,   "FENCL6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCL7    , "TBLMAC_FENCL7"    , 2.0, 84.0,   "FENCL7", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCLV3   , "TBLMAC_FENCLV3"   , 2.0, 36.0,   "FENCLV3", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCLV4   , "TBLMAC_FENCLV4"   , 2.0, 48.0,   "FENCLV4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCLV5   , "TBLMAC_FENCLV5"   , 2.0, 60.0,   "FENCLV5", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENCLV6   , "TBLMAC_FENCLV6"   , 2.0, 72.0,   "FENCLV6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENMESH   , "TBLMAC_FENMESH"   , 2.0, 48.0,   "FENMESH", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENP      , "TBLMAC_FENP"      , 2.0, 48.0,   "FENP", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENP_GT   , "TBLMAC_FENP_GT"   , 2.0, 72.0,   "FENP>", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENPRD2   , "TBLMAC_FENPRD2"   , 2.0, 48.0,   "FENPRD2", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENPRD3   , "TBLMAC_FENPRD3"   , 2.0, 60.0,   "FENPRD3", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENPRS2   , "TBLMAC_FENPRS2"   , 2.0, 48.0,   "FENPRS2", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENPRS3   , "TBLMAC_FENPRS3"   , 2.0, 60.0,   "FENPRS3", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENVNL4   , "TBLMAC_FENVNL4"   , 2.0, 48.0,   "FENVNL4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENVNL6   , "TBLMAC_FENVNL6"   , 2.0, 72.0,   "FENVNL6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDF4   , "TBLMAC_FENWDF4"   , 2.0, 48.0,   "FENWDF4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDF4T  , "TBLMAC_FENWDF4T"  , 2.0, 48.0,   "FENWDF4T", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDF6   , "TBLMAC_FENWDF6"   , 2.0, 72.0,   "FENWDF6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDF6T  , "TBLMAC_FENWDF6T"  , 2.0, 72.0,   "FENWDF6T", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDF8   , "TBLMAC_FENWDF8"   , 2.0, 96.0,   "FENWDF8", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDF8T  , "TBLMAC_FENWDF8T"  , 2.0, 96.0,   "FENWDF8T", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFB4_PLS , "TBLMAC_FENWDFB4_PLS"  , 2.0, 48.0,   "FENWDFB4+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFB4T_PLS , "TBLMAC_FENWDFB4T_PLS" , 2.0, 48.0,   "FENWDFB4T+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFB6_PLS , "TBLMAC_FENWDFB6_PLS" , 2.0, 72.0,   "FENWDFB6+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFB6T_PLS , "TBLMAC_FENWDFB6T_PLS", 2.0, 72.0,   "FENWDFB6T+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB4  , "TBLMAC_FENWDFBB4"  , 2.0, 48.0,   "FENWDFBB4", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB4T , "TBLMAC_FENWDFBB4T" , 2.0, 48.0,   "FENWDFBB4T", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB6  , "TBLMAC_FENWDFBB6"  , 2.0, 72.0,   "FENWDFBB6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB6T , "TBLMAC_FENWDFBB6T" , 2.0, 72.0,   "FENWDFBB6T", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB8  , "TBLMAC_FENWDFBB8"  , 2.0, 96.0,   "FENWDFBB8", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB8T , "TBLMAC_FENWDFBB8T" , 2.0, 96.0,   "FENWDFBB8T", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRFC,    "TBLMAC_STRFC_UI",      0.0, 0.0, "STRFC", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRFC_P,  "TBLMAC_STRFC_P_UI",    0.0, 0.0, "STRFC+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRD_P, "TBLMAC_STRTRD_P_UI",    0.0, 0.0, "STRTRD+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDH,     "TBLMAC_STRTRDH_UI",    0.0, 0.0, "STRTRDH", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDH_P,   "TBLMAC_STRTRDH_P_UI",  0.0, 0.0, "STRTRDH+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDH_G,   "TBLMAC_STRTRDH_G_UI",  0.0, 0.0, "STRTRDH>", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDH_G_P, "TBLMAC_STRTRDH_G_P_UI",0.0, 0.0, "STRTRDH>+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDHC,    "TBLMAC_STRTRDHC_UI",    0.0, 0.0, "STRTRDHC", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDHC_G,  "TBLMAC_STRTRDHC_G_UI",  0.0, 0.0, "STRTRDHC>", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDDD, "TBLMAC_STRTRDDD_UI",  0.0, 0.0, "STRTRDDD", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDDD_G, "TBLMAC_STRTRDDD_G_UI",0.0, 0.0, "STRTRDDD>", false, true, false, false, ""),
            
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDDF,    "TBLMAC_STRTRDDF_UI", 0.0, 0.0, "STRTRDDF", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDDS,    "TBLMAC_STRTRDDS_UI", 0.0, 0.0, "STRTRDDS", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRDDS_G,  "TBLMAC_STRTRDDS_G_UI",0.0, 0.0, "STRTRDDS>", false, true, false, false, ""),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCSKRT,      "TBLMAC_FNCSKRT_UI",    0.0, 0.0, "FNCSKRT", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCSKRTH,     "TBLMAC_FNCSKRTH_UI",    0.0, 0.0, "FNCSKRTH", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCSKRTO,     "TBLMAC_FNCSKRTO_UI",    0.0, 0.0, "FNCSKRTO", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCSKRTOH,    "TBLMAC_FNCSKRTOH_UI",    0.0, 0.0, "FNCSKRTOH", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCSKB,  "TBLMAC_FNCSKB_UI",  0.0, 0.0, "FNCSKB", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCSKB_P,  "TBLMAC_FNCSKB_P_UI",  0.0, 0.0, "FNCSKB+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALSHF,   "TBLMAC_FNCBALSHF_UI",  0.0, 0.0, "FNCBALSHF", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALSHF_P, "TBLMAC_FNCBALSHF_P_UI",0.0, 0.0, "FNCBALSHF+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALSHF_M, "TBLMAC_FNCBALSHF_M_UI",0.0, 0.0, "FNCBALSHF-", false, false, false, false, ""),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNC1X6,         "TBLMAC_FNC1X6_UI",   0.0, 0.0, "FNC1X6", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNC1X6H,        "TBLMAC_FNC1X6H_UI",   0.0, 0.0, "FNC1X6H", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNC1X8,         "TBLMAC_FNC1X8_UI",   0.0, 0.0, "FNC1X8", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAFTO,     "TBLMAC_FNCBAFTO_UI", 0.0, 0.0, "FNCBAFTO", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAFTO_P,   "TBLMAC_FNCBAFTO_P_UI",0.0, 0.0, "FNCBAFTO+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAFV,      "TBLMAC_FNCBAFV_UI", 0.0, 0.0, "FNCBAFV", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAFV_P,    "TBLMAC_FNCBAFV_P_UI",0.0, 0.0, "FNCBAFV+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRSTR,     "TBLMAC_STRSTR_UI",  0.0, 0.0, "STRSTR", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRSTRT,    "TBLMAC_STRSTRT_UI", 0.0, 0.0, "STRSTRT", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRSTRE,    "TBLMAC_STRSTRE_UI", 0.0, 0.0, "STRSTRE", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRSTRC,    "TBLMAC_STRSTRC_UI", 0.0, 0.0, "STRSTRC", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRSTREX, "TBLMAC_STRSTREX_UI",0.0, 0.0, "STRSTREX", false, false, false, false, ""),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISER,     "TBLMAC_STRRISER_UI",     0.0, 0.0, "STRRISER", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISER_G,   "TBLMAC_STRRISER_G_UI",   0.0, 0.0, "STRRISER>", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISER_P,   "TBLMAC_STRRISER_P_UI",   0.0, 0.0, "STRRISER+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISER_G_P, "TBLMAC_STRRISER_G_P_UI", 0.0, 0.0, "STRRISER>+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISERC,    "TBLMAC_STRRISERC_UI",    0.0, 0.0, "STRRISERC", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISERC_G,  "TBLMAC_STRRISERC_G_UI",  0.0, 0.0, "STRRISERC>", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISERH,       "TBLMAC_STRRISERH_UI",       0.0, 0.0, "STRRISERH", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_P,     "TBLMAC_STRRISERH_P_UI",     0.0, 0.0, "STRRISRH+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_G,     "TBLMAC_STRRISERH_G_UI",     0.0, 0.0, "STRRISERH>", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRRISERH_G_P,   "TBLMAC_STRRISERH_G_P_UI",   0.0, 0.0, "STRRISRH>+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRD,     "TBLMAC_STRTRD_UI",    0.0, 0.0, "STRTRD", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRD_G,   "TBLMAC_STRTRD_G_UI",  0.0, 0.0, "STRTRD>", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STRTRD_G_P, "TBLMAC_STRTRD_G_P_UI",0.0, 0.0, "STRTRD>+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHR,   "TBLMAC_FNCHR_UI",   0.0, 0.0, "FNCHR", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHR_P, "TBLMAC_FNCHR_P_UI", 0.0, 0.0, "FNCHR+", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRH,     "TBLMAC_FNCHRH_UI",        0.0, 0.0, "FNCHRH", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRH_P,   "TBLMAC_FNCHRH_P_UI",      0.0, 0.0,   "FNCHRH+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRH_P_P, "TBLMAC_FNCHRH_P_P_UI",    0.0, 0.0, "FNCHRH++", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TMBRL,      "TBLMAC_TMBRL_UI",         0.0, 0.0, "TMBRL", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRPH,      "TBLMAC_FNCHRPH_UI", 0.0, 0.0, "FNCHRPH", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRPH_P,    "TBLMAC_FNCHRPH_P_UI", 0.0, 0.0, "FNCHRPH+", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRPS,      "TBLMAC_FNCHRPS_UI", 0.0, 0.0, "FNCHRPS", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCHRPS_P,    "TBLMAC_FNCHRPS_P_UI", 0.0, 0.0, "FNCHRPS+", false, false, false, false, ""),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALD,       "TBLMAC_FNCBALD_UI", 0.0, 0.0, "FNCBALD", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_P,     "TBLMAC_FNCBALD_P_UI", 0.0, 0.0, "FNCBALD+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_P_P,   "TBLMAC_FNCBALD_P_P_UI", 0.0, 0.0, "FNCBALD++", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALD_M,     "TBLMAC_FNCBALD_M_UI", 0.0, 0.0, "FNCBALD-", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALS,       "TBLMAC_FNCBALS_UI", 0.0, 0.0, "FNCBALS", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_P,     "TBLMAC_FNCBALS_P_UI", 0.0, 0.0, "FNCBALS+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_P_P,   "TBLMAC_FNCBALS_P_P_UI", 0.0, 0.0, "FNCBALS++", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALS_M,     "TBLMAC_FNCBALS_M_UI", 0.0, 0.0, "FNCBALS-", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAM,         "TBLMAC_FNCBAM_UI", 0.0, 0.0, "FNCBALM", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAMB,        "TBLMAC_FNCBAMB_UI", 0.0, 0.0, "FNCBALMB", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAMB2,       "TBLMAC_FNCBAMB2_UI", 0.0, 0.0, "FNCBALMB2", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAMK,        "TBLMAC_FNCBAMK_UI", 0.0, 0.0, "FNCBALMK", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAMK2,       "TBLMAC_FNCBAMK2_UI", 0.0, 0.0, "FNCBALMK2", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAMS,        "TBLMAC_FNCBAMS_UI", 0.0, 0.0, "FNCBALMS", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAMSH,       "TBLMAC_FNCBAMSH_UI", 0.0, 0.0, "FNCBALMSH", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBAM2,        "TBLMAC_FNCBAM2_UI", 0.0, 0.0, "FNCBALMT2", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_ORIBALB,       "TBLMAC_ORIBALB_UI", 0.0, 0.0, "ORIBALB", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_ORIBALB_P,     "TBLMAC_ORIBALB_P_UI", 0.0, 0.0, "ORIBALB+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_ORIBALT,       "TBLMAC_ORIBALT_UI", 0.0, 0.0, "ORIBALT", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_ORIBALT_P,     "TBLMAC_ORIBALT_P_UI", 0.0, 0.0, "ORIBALT+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPTO,        "TBLMAC_FNCNPTO_UI", 0.0, 0.0, "FNCNPTO", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPTO_P,      "TBLMAC_FNCNPTO_P_UI", 0.0, 0.0, "FNCNPTO+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPTOH,      "TBLMAC_FNCNPTOH_UI", 0.0, 0.0, "FNCNPTOH", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPTOH_P,    "TBLMAC_FNCNPTOH_P_UI", 0.0, 0.0, "FNCNPTOH+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPT,         "TBLMAC_FNCNPT_UI", 0.0, 0.0, "FNCNPT", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPT_P,       "TBLMAC_FNCNPT_P_UI", 0.0, 0.0, "FNCNPT+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPTH,       "TBLMAC_FNCNPTH_UI", 0.0, 0.0, "FNCNPTH", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPTH_P,     "TBLMAC_FNCNPTH_P_UI", 0.0, 0.0,  "FNCNPTH+", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPB,        "TBLMAC_FNCNPB_UI", 0.0, 0.0,     "FNCNPB", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPB_P,      "TBLMAC_FNCNPB_P_UI", 0.0, 0.0,    "FNCNPB+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPB_P_P,    "TBLMAC_FNCNPB_P_P_UI", 0.0, 0.0,  "FNCNPB++", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH,       "TBLMAC_FNCNPBH_UI", 0.0, 0.0,     "FNCNPBH", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH_P,     "TBLMAC_FNCNPBH_P_UI", 0.0, 0.0,   "FNCNPBH+", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCNPBH_P_P,   "TBLMAC_FNCNPBH_P_P_UI", 0.0, 0.0, "FNCNPBH++", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_TMBRLPST,       "TBLMAC_TMBRLPST_UI", 0.0, 0.0,"TMBRLPST", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FRM4X4TU36,    "TBLMAC_FRM4X4TU36_UI", 0.0, 0.0, "FRM4X4TU36", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FRM4X4TU42,    "TBLMAC_FRM4X4TU42_UI", 0.0, 0.0, "FRM4X4TU42", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FRM4X4TU60,    "TBLMAC_FRM4X4TU60_UI", 0.0, 0.0, "FRM4X4TU60", false, true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALES,      "TBLMAC_FNCBALES_UI", 0.0, 0.0, "FNCBAFE", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALES_P,    "TBLMAC_FNCBALES_P_UI", 0.0, 0.0, "FNCBAFE+", false, true, false, false, ""),
            
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALFGN,     "TBLMAC_FNCBALFGN_UI", 0.0, 0.0, "FNCBAFGN", false, true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_FNCBALFGN_P,   "TBLMAC_FNCBALFGN_P_UI", 0.0, 0.0, "FNCBAFGN+", false, true, false, false, ""),
        };

        /// <summary>
        /// UK dimensions are in millimetres. The constructor multiplies them by 5, reaching the
        /// same internal unit as the US table's factor of 127 per inch. Entries sized from inch
        /// figures hold those figures converted to millimetres, such as 25.4 for one inch. This
        /// table has UK-only ids and lacks some US ids, such as FRAMINGID_TJI_16_LT and
        /// FRAMINGID_BEAM_6.
        /// </summary>
        static readonly FM[] gblFramingLumberUK =
        {
            new FM(FRAME_MATERIAL_ID.FRAMINGID_MULT,            "SKT_PROPERTIES_MULTIPLE",                    0.0,     0.0, "",           false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_NONE,            "NONE"          ,                              0.0,     0.0, "NONE_OPTION",false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4,             "50mmx100mm",                                  50,     100, "JNF5X10X",    true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6,             "50mmx150mm",                                  50,     150, "JNF5X15X",    true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8,             "50mmx200mm",                                  50,     200, "JNF5X20X",    true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10,            "50mmx250mm",                                  50,     250, "JNF5X25X",    true,  true, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12,            "50mmx300mm",                                  50,     300, "JNF5X30X",    true,  true, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_9_LT,        "I-joist - 240mm deep - 38mm flange",        38,     245, "JNFIJ24<",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_9,           "I-joist - 245mm deep - 45mm flange",        45,     245, "JNFIJ24",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12_LT,       "I-joist - 300mm deep - 38mm flange",        38,     300, "JNFIJ30<",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12,          "I-joist - 300mm deep - 45mm flange",        45,     300, "JNFIJ30",     false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT,       "I-joist - 300mm deep - 58mm flange",        58,     300, "JNFIJ30>",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_12_GT_GT,    "I-joist - 300mm deep - 89mm flange",        89,     300, "JNFIJ30>>",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14_LT,       "I-joist - 350mm deep - 38mm flange",        38,     350, "JNFIJ35<",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14,          "I-joist - 350mm deep - 45mm flange",        45,     350, "JNFIJ35",     false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14_GT,        "I-joist - 350mm deep - 58mm flange",        58,     350, "JNFIJ35>",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_14_GT_GT,     "I-joist - 350mm deep - 89mm flange",        89,     350, "JNFIJ35>>",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16,           "I-joist - 400mm deep - 45mm flange",        45,     400, "JNFIJ40",     false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16_GT,        "I-joist - 400mm deep - 58mm flange",        58,     400, "JNFIJ40>",    false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TJI_16_GT_GT,     "I-joist - 400mm deep - 89mm flange",        89,     400, "JNFIJ40>>",   false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_TRUSS_16,        "Floor trusses - up to 400mm deep"  ,       50.8,   406.4, "JNFFLTR<",   false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TRUSS_22,        "Floor trusses - up to 550mm deep"  ,       50.8,   558.8, "JNFFLTR",    false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_8 ,         "Beam - LVL - 45x200mm",                    45,     200, "JNFBML20", false, false, false, false, "")  ,
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_10,         "Beam - LVL - 45x240mm",                    45,     240, "JNFBML24", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_12,         "Beam - LVL - 45x300mm",                    45,     300, "JNFBML30", false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4E,            "100mmx100mm - Engineered",                 100,     100, "JNF10S",   true,  true,  true,  false, "E"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6E,            "150mmx150mm - Engineered",             150,     150, "JNF15S",     true,  true,  true,  false, "E"),
 
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4J,      "50mmx100mm Joist - w/blocking",               50,     100, "JNFJ10LM" ,  false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6J,      "50mmx150mm Joist - w/blocking",               50,     150, "JNFJ15LM" ,  false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8J,      "50mmx200mm Joist - w/blocking",               50,     200, "JNFJ20LM" ,  false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10J,     "50mmx250mm Joist - w/blocking",               50,     250, "JNFJ25LM" , false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12J,     "50mmx300mm Joist - w/blocking",               50,     300, "JNFJ30LM" , false, false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4F,       "50mmx100mm - Fir/Larch",                     50,     100, "JNF5X10", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4T,       "50mmx100mm - Treated",                       50,     100, "JNF5X10T", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4C,       "50mmx100mm - Cedar",                         50,     100, "JNF5X10C", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4R,       "50mmx100mm - Redwood",                       50,     100, "JNF5X10R", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T1,    "32mx150mm - Treated - Premium grade",        32,     150, "JNF32T",   true,  true,  true,  false, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6T2,    "32mmx150mm - Treated",                       32,     150, "JNF32T",   true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6F,       "50mmx150mm - Fir/Larch",                      50,     150, "JNF5X15X", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6T,       "50mmx150 - Treated",                         50,     150, "JNF5X15T", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6C,       "50mmx150mm - Cedar",                          50,     150, "JNF5X15C", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6R,       "50mmx150mm - Redwood",                       50,     150, "JNF5X15R", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8F,       "50mmx200mm - Fir/Larch",                      50,     200, "JNF5X20X", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8T,       "50mmx200mm - Treated",                       50,     200, "JNF5X20T", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10F,      "50mmx250mm - Fir/Larch",                      50,     250, "JNF5X25X", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10T,      "50mmx250mm - Treated",                        50,     250, "JNF5X25T",  true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12F,      "50mmx300mm - Fir/Larch",                      50,     300, "JNF5X30X",  true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12T,      "50mmx300mm - Treated",                      50,     300, "JNF5X30T",     true,  true,  true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6P,     "32mmx150mm - Polymer",                       32,     150, "JNFDKP",     true,  true,  true,  false, ">-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6P,       "50x150mm - Polymer",                          50,     150, "JNFDKP",     true,  true,  true,  false, ">"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4P,       "50mmx100mm - Polymer",                        50,     100, "JNFDKP",     true, true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x4H,       "25mmx100mm - Ipe Hardwd",                     25,     100, "JNFDKH",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x4H,     "32mmx100mm - Ipe Hardwd",                     32,     100, "JNFDKH",     true, true,  true,  false, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x6H,       "25mmx150mm - Ipe Hardwd",                     25,     150, "JNFDKH",     true,  true,  true,  false, ">"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6H,     "32mmx150mm - Ipe Hardwd",                     32,     150, "JNFDKH",     true,  true,  true,  false, ">+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x6V,       "50mmx150mm - Vinyl",                          50,     150, "JNFDKV",     true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x6VI,      "50mmx150mm - Vinyl  Interlocking",            50,     150, "JNFDKV",     true,  true,  true,  false, "+"),


            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4F,  "100mmx100mm - Fir/Larch post",  100,     100, "JNF10S",     true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4T,  "100mmx100mm - Treated Timber",  100,     100, "JNF10S",     true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4R,  "100mmx100mm - Redwood",         100,     100, "JNF10S",     true,  true, true,  false, "R"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X4C,  "100mmx100mm - Cedar post",      100,     100, "JNF10S",     true,  true, true,  false, "C"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X6F,  "100mmx150mm - Fir/Larch",       100,     150, "JNF1015X",   true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X6T,  "100mmx150mm Treated Timber",    100,     150, "JNF1015T",   true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_4X6E,  "100mmx150mm - Engineered",      100,     150, "JNF1015E",   true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6F,  "150mmx150mm - Fir/Larch",       150,     150, "JNF15S",     true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6T,  "150mmx150mm - Treated Timber",  150,     150, "JNF15S",     true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_6X6C,  "150mmx150mm - Cedar",           150,     150, "JNF15S",     true,  true, true,  false, "C"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2F,  "50mmx50mm - Fir/Larch", 50,      50, "JNF5X5X",    true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2T,  "50mmx50mm - Treated",   50,      50, "JNF5X5X",    true,  true, true,  false, "T"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2C,  "50mmx50mm - Cedar",     50,      50, "JNF5X5X",    true,  true, true,  false, "C"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2R,  "50mmx50mm - Redwood",   50,      50, "JNF5X5X",    true,  true, true,  false, "R"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x2P,  "50mmx50mm - Polymer",   50,      50, "JNF5X5WP36",     false,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x1_PIPE,        "Metal Tube Baluster",      25.4, 25.4, "JNFDKRLAM",   false, true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x1_CURVED_PIPE, "Arc Style Metal Baluster", 25.4, 25.4, "JNFDKRLAAM",  false, true, true,  false, ""),



            new FM(FRAME_MATERIAL_ID.FRAMINGID_4x4P,  "100x100 - Polymer", 100,     100, "JNFDKRLNP",   true,  true, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2X4P_TOP_RAIL,    "50mmx100mm - Polymer (Top Rail)",     50.0,     100, "JNFDKRLPT",  false,  true, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_2X4P_BOTTOM_RAIL, "50mmx100mm - Polymer (Bottom Rail)",  50.0,     100, "JNFDKRLPB",  false,  true, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_9M , "45mmx240mm LVL timber",  45,   240, "JNFLVL24M",    false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_12M, "45mmx300mm LVL timber",  45,   300, "JNFLVL30M",    false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_14M, "45mmx360mm LVL timber",  45,   360, "JNFLVL36M",    false,  false, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_9M_LT , "33mmx240mm LVL timber",  33,    240, "JNFLVL24M<",   false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_12M_LT, "33mmx300mm LVL timber",  33,    300, "JNFLVL30M<",   false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LVL_14M_LT, "39mmx360mm LVL timber",  39,    360, "JNFLVL36M<",  false,  false, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x12_16M,     "MDF",     25, 300, "FNC2530M42",  true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x12_16S,     "Softwood",25, 300, "FNC2530S42",  true,  true, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x12_16H,     "Hardwood",25, 300, "FNC2530H42",  true,  true, true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_12,     "Particle Board",  28.575, 285.75, "STRTRDM12", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_H,      "Hardwood",        28.575, 285.75, "STRTRDMH", false,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_H_HG,   "Hardwood - High Grade", 28.575, 285.75, "STRTRDMH+", false,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_S,      "Softwood",        28.575, 285.75, "STRTRDMS", false,  true,  true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_12S,      "Softwood",        25,  200,    "FNC2520S36",  true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H,      "Hardwood",        25,  200,    "FNC252H36",  true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_12H_HG,   "Hardwood  - High Grade",25,  200,    "FNC252H36+",  true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_16M,      "MDF",             25,  200,    "FNC2520M48", true,  true,  true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_1x8_16P,      "#2 Pine",         25,  200,    "FNC2520P48", true,  true,  true,  false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM, "Rim joist - engineered - 45x235-245mm", 45, 235, "JNFJRE24", false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_GT, "Rim joist - engineered - 45x300-310mm", 45, 300, "JNFJSTE30", false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT, "Rim joist - engineered - 45x350-360mm", 45, 350, "JNFJSTE35", false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_GT_GT_GT, "Rim joist - engineered - 89x400-410mm", 89, 400, "JNFJSTE40>", false,  false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_12, "Rim joist - engineered LVL - 33x235-245mm", 33, 235, "JNFJSTL30", false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_14, "Rim joist - engineered LVL - 33x300-310mm", 33, 300, "JNFJSTL35", false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RIM_LVL_16, "Rim joist - engineered LVL - 33x350-360mm", 33, 350, "JNFJSTL40", false,  false, false, false, ""),

            // ---- Labor
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x4J_LABOR,              "Labour to install joist - floor or ceiling - 50x100mm",50,  100, "JNFJ10L",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x6J_LABOR,              "Labour to install joist - floor or ceiling - 50x150mm",50,  150, "JNFJ15L",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x8J_LABOR,              "Labour to install joist - floor or ceiling - 50x200mm",50,  200, "JNFJ20L",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x10J_LABOR,             "Labour to install joist - floor or ceiling - 50x250mm",50,  250, "JNFJ25L",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_2x12J_LABOR,             "Labour to install joist - floor or ceiling - 50x300mm",50,  300, "JNFJ30L",   false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_4_LABOR,           "Deck planking - 100mm softwood  - Labour only (per M2)",0.0,0.0, "JNFDKSL",   false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_6_LABOR,           "Deck planking 150mm softwood - Labour only (per M2)",0.0,   0.0, "JNFDKSL" + ">", false, false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_P4_LABOR,          "100mm wood polymer decking - Labour only (per M2)", 0.0,   0.0, "JNFDKPL",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_P6_LABOR,          "150mm wood polymer decking - Labour only (per M2)",0.0,     0.0, "JNFDKPL>", false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_H4_LABOR,          "Decking 100mm hardwood (Ipe) - Labour only (per M2)",0.0,   0.0, "JNFDKH",   false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_H6_LABOR,          "Decking 150mm hardwood (Ipe) - Labour only (per M2)",0.0,   0.0, "JNFDKH>",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_PLANK_V_LABOR,           "Vinyl decking - Labour only (per M2)", 0.0,0.0, "JNFDKVL",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_RAIL_LABOR,              "Deck handrail/guardrail - Labour only",       0.0, 0.0, "JNFDKRLL", false,  false, false, false, ""),

            // Support materials.
            new FM(FRAME_MATERIAL_ID.FRAMINGID_JOIST_HANGER,            "Framing Hanger",               50.0,    90.0,     "JNFTJH",   false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_JOIST_HANGER_GT,         "Framing hanger - large",       50.0,   235.0,     "JNFTJH>",  false,  false, false, false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_LAG_BOLT,                "Lag Bolt",                    127.0,    12.0,     "JNFLGBLT5",false,  false, false, false, ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_ST,         "Place holder", 0.0,    0.0, "FNCBALHR",    false,  false, true,  false, "-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_AV,         "Place holder", 0.0,    0.0, "FNCBALHR",    false,  false, true,  false, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_HANDRAIL_HG,         "Place holder", 0.0,    0.0, "FNCBALHR",    false,  false, true,  false, "+"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_ST,         "Place holder", 0.0,    0.0, "FNCBALB",     false,  false, false, true, "-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_AV,         "Place holder", 0.0,    0.0, "FNCBALB",     false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_HG,         "Place holder", 0.0,    0.0, "FNCBALB",     false,  false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_PR,         "Place holder", 0.0,    0.0, "FNCBALB",     false,  false, false, true, "++"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_M,          "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MT2,        "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "T2"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MB,         "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "B"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MB2,        "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "B2"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MK,         "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "K"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MK2,        "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "K2"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MS,         "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "S"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_BALUSTER_MSH,        "Place holder", 0.0,    0.0, "FNCBALBM",    false,  false, false, true, "SH"),
            
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_ST,            "Place holder", 0.0,    0.0, "FNCBALN",     false,  false, false, true, "-"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_AV,            "Place holder", 0.0,    0.0, "FNCBALN",     false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_HG,            "Place holder", 0.0,    0.0, "FNCBALN",     false,  false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_P,         "Place holder", 0.0,    0.0, "FNCNPBM",     false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_F,         "Place holder", 0.0,    0.0, "FNCNPBM",     false,  false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOX_PD,        "Place holder", 0.0,    0.0, "FNCNPBM",     false,  false, false, true, "++"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_P,        "Place holder", 0.0,    0.0, "FNCNPBHM",    false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_F,        "Place holder", 0.0,    0.0, "FNCNPBHM",    false,  false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_NEWEL_BOXP_PD,       "Place holder", 0.0,    0.0, "FNCNPBHM",    false,  false, false, true, "++"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_E_AV,       "Place holder", 0.0,    0.0, "FNCBALFE",    false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_E_HG,       "Place holder", 0.0,    0.0, "FNCBALFE",    false,  false, false, true, "+"),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_GN_AV,      "Place holder", 0.0,    0.0, "FNCBALGN",    false,  false, false, true, ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_BAL_FITTINGS_GN_HG,      "Place holder", 0.0,    0.0, "FNCBALGN",    false,  false, false, true, "+"),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_2_P,            "50mm Steel Pipe Post",             50.0,    50.0, "STLPSTR2",  false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_2_SQ,           "50mm Steel Square Post",           50.0,    50.0, "STLPST2",   false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_3_P,            "75mm Steel Pipe Post.",            75.0,    75.0, "STLCOL3P",  false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_4_P,            "100mm Steel Pipe Post",            100.0,  100.0, "STLCOL4P",  false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_4_SQ,           "100mm Steel Square Post",          100.0,  100.0, "STLCOL4ST", false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_5_P,            "120mm Steel Pipe Post",            120.0,  120.0, "STLPSTR5",  false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_5_SQ,           "125mm Steel Square Post",          120.0,  120.0, "STLPST5",   false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_6_P,            "150mm Steel Pipe Post",            150.0,  150.0, "STLCOL6P",  false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_6_SQ,           "150mm Steel Square Post",          150.0,  150.0, "STLCOL6ST", false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_8_P,            "200mm Steel Pipe Post",            200.0,  200.0, "STLCOL8P",  false,  false,  true, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_STL_POST_8_SQ,           "200mm Steel Square Post",          200.0,  200.0, "STLCOL8ST", false,  false,  true, false,  ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_DRILLED_PLATE_4,         "100mm Drilled Plate",              50,     100, "JNFDSP100",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_DRILLED_PLATE_6,         "150mm Drilled Plate",              50,     150, "JNFDSP150",   false,  false,  false, false,  ""),

            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCL12,              "Chain link fence - 1200mm high", 2.0,   1200.0, "FENCL12",     false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCL18,              "Chain link fence - 1800mm high", 2.0,   1800.0, "FENCL18",     false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCL9,               "Chain link fence - 900mm high", 2.0,     900.0, "FENCL9",      false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLFR12,            "Chain link fabric - galvanised - 1200mm", 2.0,1200.0, "FENCLFR12", false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLFR18,            "Chain link fabric - galvanised - 1800mm", 2.0,1800.0, "FENCLFR18", false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLFR9,             "Chain link fabric - galvanised - 900mm", 2.0,  900.0, "FENCLFR9",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLGTS12,           "Chain link fence gate - 1200mm high - swinging", 2.0, 1200.0, "FENCLGTS12",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLGTS18,           "Chain link fence gate - 1800mm high - swinging", 2.0, 1800.0, "FENCLGTS18",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLGTS9,            "Chain link fence gate - 900mm high - swinging", 2.0,   900.0, "FENCLGTS9",    false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFBB12,           "Wood fence - lap or closed - 1200mm high - panel", 2.0, 1200.0, "FENWDFBB12",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFBB18,           "Wood fence - lap or closed - 1800mm high - panel", 2.0, 1800.0, "FENWDFBB18",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFBB9,            "Wood fence - lap or closed - 900mm high - panel", 2.0,   900.0, "FENWDFBB9",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFCP12,           "Wood fence - lap/closed - 1200mm high - with concrete post", 2.0, 1200.0, "FENWDFCP12",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFCP18,           "Wood fence - lap/closed - 1800mm high - with concrete post", 2.0, 1800.0, "FENWDFCP18",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFCP9,            "Wood fence - lap/closed - 900mm high - with concrete post", 2.0,   900.0, "FENWDFCP9",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFTP12,           "Wood fence - lap/closed - 1200mm high - with timber post", 2.0, 1200.0, "FENWDFTP12",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFTP18,           "Wood fence - lap/closed - 1800mm high - with timber post", 2.0, 1800.0, "FENWDFTP18",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFTP9,            "Wood fence - lap/closed - 900mm high - with timber post", 2.0,   900.0, "FENWDFTP9",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDGT12,            "Wood gate - 900 x 1200mm high - softwood", 2.0, 1200.0, "FENWDGT12",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDGT18,            "Wood gate - 900 x 1800mm high - softwood", 2.0, 1800.0, "FENWDGT18",  false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDGT9,             "Wood gate - 900 x 900mm high - softwood", 2.0,   900.0, "FENWDGT9",   false,  false,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRTRHW,              "Tread - hardwood (oak)", 0.0, 0.0, "STRTRHW",   false,  true,  false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPHW,            "Entry step - hardwood - single", 0.0, 0.0, "STRSTEPHW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPHW_P,          "Entry step - hardwood - double", 0.0, 0.0, "STRSTEPHW+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPSW,            "Entry step - softwood - single", 0.0, 0.0, "STRSTEPSW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTEPSW_P,          "Entry step - softwood - double", 0.0, 0.0, "STRSTEPSW+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPHW,              "Stair Skirt/Apron - wall side - hardwood", 0.0, 0.0, "STRAPHW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPL,               "Stair Skirt/Apron - wall side - Labour only", 0.0, 0.0, "STRAPL", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPMDF,             "Stair Skirt/Apron - wall side - MDF", 0.0, 0.0, "STRAPMDF", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPSW,              "Stair Skirt/Apron - wall side - softwood", 0.0, 0.0, "STRAPSW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRAPOL,              "Stair Skirt/Apron - open side - Labour only", 0.0, 0.0, "STRAPOL", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALBRF,            "Balustrade - baserail & fillet", 0.0, 0.0, "STRBALBRF", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALBRF_P,          "Balustrade - baserail & fillet - High grade", 0.0, 0.0, "STRBALBRF+", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALBRF_M,          "Balustrade - baserail & fillet - Standard grade", 0.0, 0.0, "STRBALBRF-", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFOC,             "Balustrade - opening cap", 0.0, 0.0, "STRBAFOC", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFOC_P,           "Balustrade - opening cap - High grade", 0.0, 0.0, "STRBAFOC+", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFOC_M,           "Balustrade - opening cap - Standard grade", 0.0, 0.0, "STRBAFOC-", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV,              "Balustrade - volute", 0.0, 0.0, "STRBAFV", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV_P,            "Balustrade - volute - High grade", 0.0, 0.0, "STRBAFV+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFV_M,            "Balustrade - volute - Standard grade", 0.0, 0.0, "STRBAFV-", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTRHW,             "Cut or closed string - hardwood", 0.0, 0.0, "STRSTRHW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSTRSW,             "Cut or closed string - softwood", 0.0, 0.0, "STRSTRSW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRRISHW,             "Riser - hardwood (oak)", 0.0, 0.0, "STRRISHW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRRISSW,             "Riser - softwood", 0.0, 0.0, "STRRISSW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRTRSW,              "Tread - softwood", 0.0, 0.0, "STRTRSW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPHW,             "Handrail - post to post - hardwood - round/oval", 0.0, 0.0, "STRHRPHW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPHW_P,           "Handrail - post to post - hardwood - detailed profile", 0.0, 0.0, "STRHRPHW+", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPSW,             "Handrail - post to post - softwood - round/oval", 0.0, 0.0, "STRHRPSW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRPSW_P,           "Handrail - post to post - softwood - detailed profile", 0.0, 0.0, "STRHRPSW+", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRRRF,             "Handrail - wall mounted - Remove & refit", 0.0, 0.0, "STRHRRRF", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWHW,             "Handrail - wall mounted - hardwood - round/oval", 0.0, 0.0, "STRHRWHW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWHW_P,           "Handrail - wall mounted - hardwood - detailed profile", 0.0, 0.0, "STRHRWHW+", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWSW,             "Handrail - wall mounted - softwood - round/oval", 0.0, 0.0, "STRHRWSW", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRHRWSW_P,           "Handrail - wall mounted - softwood - detailed profile", 0.0, 0.0, "STRHRWSW+", false,  false, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL,               "Balustrade", 0.0, 0.0, "STRBAL", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL_P,             "Balustrade - High grade", 0.0, 0.0, "STRBAL+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL_P_P,           "Balustrade - Premium grade", 0.0, 0.0, "STRBAL++", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAL_M,             "Balustrade - Standard grade", 0.0, 0.0, "STRBAL-", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBALRF,             "Balustrade - Remove & refit", 0.0, 0.0, "STRBALRF", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHW,              "Spindle - hardwood - plain", 0.0, 0.0, "STRSPHW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHW_P,            "Spindle - hardwood - fluted", 0.0, 0.0, "STRSPHW+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHWT,             "Spindle - hardwood - turned", 0.0, 0.0, "STRSPHWT", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPHWT_P,           "Spindle - hardwood - turned w/detail", 0.0, 0.0, "STRSPHWT+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPM,               "Spindle - metal - plain", 0.0, 0.0, "STRSPM", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPM_P,             "Spindle - metal - w/wood", 0.0, 0.0, "STRSPM+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSW,              "Spindle - softwood - plain", 0.0, 0.0, "STRSPSW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSW_P,            "Spindle - softwood - fluted", 0.0, 0.0, "STRSPSW+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSWT,             "Spindle - softwood - turned", 0.0, 0.0, "STRSPSWT", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRSPSWT_P,           "Spindle - softwood - turned w/detail", 0.0, 0.0, "STRSPSWT+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHW,              "Newel post - hardwood - plain", 0.0, 0.0, "STRNPHW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHW_P,            "Newel post - hardwood - fluted", 0.0, 0.0, "STRNPHW+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHWT,             "Newel post - hardwood - turned", 0.0, 0.0, "STRNPHWT", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPHWT_P,           "Newel post - hardwood - turned w/detail", 0.0, 0.0, "STRNPHWT+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSW,              "Newel post - softwood - plain", 0.0, 0.0, "STRNPSW", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSW_P,            "Newel post - softwood - fluted", 0.0, 0.0, "STRNPSW+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSWT,             "Newel post - softwood - turned", 0.0, 0.0, "STRNPSWT", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRNPSWT_P,           "Newel post - softwood - turned w/detail", 0.0, 0.0, "STRNPSWT+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFGN,             "Balustrade - gooseneck assembly", 0.0, 0.0, "STRBAFGN", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFGN_P,           "Balustrade - gooseneck assembly - High grade", 0.0, 0.0, "STRBAFGN+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFGN_M,           "Balustrade - gooseneck assembly - Standard grade", 0.0, 0.0, "STRBAFGN-", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFUE,             "Balustrade - up ramp or over easing", 0.0, 0.0, "STRBAFUE", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFUE_P,           "Balustrade - up ramp or over easing - High grade", 0.0, 0.0, "STRBAFUE+", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRBAFUE_M,           "Balustrade - up ramp or over easing - Standard grade", 0.0, 0.0, "STRBAFUE-", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRFC,           "False cap - riser & tread - no return", 0.0, 0.0, "STRFC", false,  true, false, false,  ""),
            new FM(FRAME_MATERIAL_ID.FRAMINGID_UK_STRFC_P,           "False cap - riser & tread - open tread - with return", 0.0, 0.0, "STRFC+", false,  true, false, false,  "")
        };
    }
}
