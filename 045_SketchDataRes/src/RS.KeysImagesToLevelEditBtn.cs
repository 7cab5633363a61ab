/*
 * Turns fixed string keys into named static members of RS, so callers write RS.IMPORT_MENU instead
 * of passing a quoted key around. Each member is a one-line expression body that hands its key to
 * RC.GetStr and returns whatever comes back. No fields are declared, so nothing is cached and
 * every read makes a fresh lookup. Members whose text needs values are methods taking object
 * parameters, and they forward those values to GetStr in the order declared. The quoted key, not
 * the member name, decides which entry is fetched: renaming a member leaves lookups unchanged,
 * while editing a key string changes what every caller gets.
 */
namespace Sketch.Data.Res
{
    public static partial class RS
    {
        #region IMAGE
        /// <summary>
        /// Because this is an expression-bodied getter (=&gt;), GetStr runs on each access rather
        /// than once when RS loads, so reading IMAGES twice makes two calls. Here the member name
        /// and the key are the same text, which is the pattern for most entries below.
        /// </summary>
        public static string IMAGES => Sketch.Data.Res.RC.GetStr("IMAGES");
        public static string IMAGE_TOOL => Sketch.Data.Res.RC.GetStr("IMAGE_TOOL");
        /// <summary>
        /// The tooltip keys in this group take no arguments and return the fetched text as it
        /// stands.
        /// </summary>
        public static string IMAGE_BTN_TIP_TEST_SQ => Sketch.Data.Res.RC.GetStr("IMAGE_BTN_TIP_TEST_SQ");
        public static string IMAGE_BTN_TIP_WIND => Sketch.Data.Res.RC.GetStr("IMAGE_BTN_TIP_WIND");
        public static string IMAGE_BTN_TIP_WIND_AREA => Sketch.Data.Res.RC.GetStr("IMAGE_BTN_TIP_WIND_AREA");
        /// <summary>
        /// Takes three values and passes them to GetStr positionally as arg0, arg1, arg2. Swapping
        /// them at a call site changes which value goes into which slot of the returned text.
        /// Nothing here checks the count, type or nullness of the values, since all three are plain
        /// object.
        /// </summary>
        public static string IMAGE_INSPECTION_FACE_TOOLTIP_MULT_NUM(object arg0, object arg1, object arg2)
            => Sketch.Data.Res.RC.GetStr("IMAGE_INSPECTION_FACE_TOOLTIP_MULT_NUM", arg0, arg1, arg2);
        /// <summary>
        /// Same shape and argument order as the MULT_NUM method but a different key, so the caller
        /// picks the wording by choosing which method to call, not by passing a flag.
        /// </summary>
        public static string IMAGE_INSPECTION_FACE_TOOLTIP_SINGLE_NUM(object arg0, object arg1, object arg2)
            => Sketch.Data.Res.RC.GetStr("IMAGE_INSPECTION_FACE_TOOLTIP_SINGLE_NUM", arg0, arg1, arg2);
        /// <summary>
        /// Two values, forwarded in order; the first goes in as arg0, the second as arg1.
        /// </summary>
        public static string IMAGE_NOTE_HAIL_AND_WIND(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_HAIL_AND_WIND", arg0, arg1);
        /// <summary>
        /// IMAGE_NOTE_HAIL_HIT is a property with no argument, while IMAGE_NOTE_HAIL_HITS_PLURAL
        /// below takes one, so choosing between the two entries is left to the caller.
        /// </summary>
        public static string IMAGE_NOTE_HAIL_HIT => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_HAIL_HIT");
        public static string IMAGE_NOTE_HAIL_HITS_PLURAL(object arg0) => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_HAIL_HITS_PLURAL", arg0);
        public static string IMAGE_NOTE_USER_MARKED_REPLACE(object arg0) => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_USER_MARKED_REPLACE", arg0);
        /// <summary>
        /// Same pairing as the hail entries: a no-argument property here and a one-argument method
        /// for the plural key.
        /// </summary>
        public static string IMAGE_NOTE_WIND_HIT => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_WIND_HIT");
        public static string IMAGE_NOTE_WIND_HITS_PLURAL(object arg0) => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_WIND_HITS_PLURAL", arg0);
        public static string IMAGE_NOTE_WITHIN_TEST_AREA(object arg0) => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_WITHIN_TEST_AREA", arg0);
        /// <summary>
        /// Two values forwarded in order as arg0 and arg1; the member's order is the only thing
        /// tying each value to its slot.
        /// </summary>
        public static string IMAGE_NOTE_X_ON_FACE(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("IMAGE_NOTE_X_ON_FACE", arg0, arg1);
        /// <summary>
        /// One value forwarded as arg0 to the IMAGE_PROMPT entry.
        /// </summary>
        public static string IMAGE_PROMPT(object arg0) => Sketch.Data.Res.RC.GetStr("IMAGE_PROMPT", arg0);
        #endregion

        #region IMPORT
        /// <summary>
        /// Entries in this region share the IMPORT prefix; keys that take no values are properties,
        /// the rest are methods.
        /// </summary>
        public static string IMPORT => Sketch.Data.Res.RC.GetStr("IMPORT");
        public static string IMPORT_MENU => Sketch.Data.Res.RC.GetStr("IMPORT_MENU");
        public static string IMPORT_IMAGE_CONTAINS_MULT_VIEWS => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_CONTAINS_MULT_VIEWS");
        public static string IMPORT_IMAGE_DXF_CONVERTER_NOT_AVAILABLE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_DXF_CONVERTER_NOT_AVAILABLE");
        public static string IMPORT_IMAGE_ERROR_LOADING_IMAGE_FILE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_ERROR_LOADING_IMAGE_FILE");
        /// <summary>
        /// IMPORT_IMAGE_FILE_NOT_LOADED and IMPORT_IMAGE_FILES_NOT_LOADED are separate keys, and
        /// each takes exactly one value, so the caller chooses the key as well as supplying the
        /// value.
        /// </summary>
        public static string IMPORT_IMAGE_FILE_NOT_LOADED(object arg0) => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_FILE_NOT_LOADED", arg0);
        public static string IMPORT_IMAGE_FILE_NOT_SUPPORTED => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_FILE_NOT_SUPPORTED");
        public static string IMPORT_IMAGE_FILES_NOT_LOADED(object arg0) => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_FILES_NOT_LOADED", arg0);
        public static string IMPORT_IMAGE_INVALID_IMAGE_FILE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_INVALID_IMAGE_FILE");
        public static string IMPORT_IMAGE_INVALID_SCALE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_INVALID_SCALE");
        public static string IMPORT_IMAGE_NEED_TO_SET_SCALE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_NEED_TO_SET_SCALE");
        public static string IMPORT_IMAGE_NOT_AVAILABLE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_NOT_AVAILABLE");
        public static string IMPORT_IMAGE_SELECT_IMAGE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_SELECT_IMAGE");
        /// <summary>
        /// IMPORT_IMAGE_SET_SCALE_FIRST_END and IMPORT_IMAGE_SET_SCALE_OTHER_END are two
        /// independent lookups; nothing here links or orders them.
        /// </summary>
        public static string IMPORT_IMAGE_SET_SCALE_FIRST_END => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_SET_SCALE_FIRST_END");
        public static string IMPORT_IMAGE_SET_SCALE_OTHER_END => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_SET_SCALE_OTHER_END");
        public static string IMPORT_IMAGE_TOO_LARGE => Sketch.Data.Res.RC.GetStr("IMPORT_IMAGE_TOO_LARGE");
        /// <summary>
        /// One value forwarded as arg0 under the IMPORT_SOURCE key.
        /// </summary>
        public static string IMPORT_SOURCE(object arg0) => Sketch.Data.Res.RC.GetStr("IMPORT_SOURCE", arg0);
        public static string IMPORT_UNDERLAY_IMAGE => Sketch.Data.Res.RC.GetStr("IMPORT_UNDERLAY_IMAGE");
        #endregion

        #region IMPORTED
        /// <summary>
        /// The IMPORTED prefix forms its own region, apart from IMPORT, because the key text
        /// differs.
        /// </summary>
        public static string IMPORTED_UNDERLAY_IMAGE => Sketch.Data.Res.RC.GetStr("IMPORTED_UNDERLAY_IMAGE");
        public static string IMPORTED_UNDERLAY_SHIFT_U => Sketch.Data.Res.RC.GetStr("IMPORTED_UNDERLAY_SHIFT_U");
        #endregion

        #region IMPROPER
        public static string IMPROPER_SELECTION => Sketch.Data.Res.RC.GetStr("IMPROPER_SELECTION");
        #endregion

        #region IN
        /// <summary>
        /// This region also holds INCLUDE_ and INPUT keys: regions group members by the leading
        /// letters of the key, so a new member belongs under the region whose name its key starts
        /// with.
        /// </summary>
        public static string IN_FROM_LEFT_EAVE_LABEL => Sketch.Data.Res.RC.GetStr("IN_FROM_LEFT_EAVE_LABEL");
        public static string INCLUDE_2ND_SINK_FOR_3_4_AND => Sketch.Data.Res.RC.GetStr("INCLUDE_2ND_SINK_FOR_3_4_AND");
        public static string INCLUDE_DISHWASHER_HOOKUP => Sketch.Data.Res.RC.GetStr("INCLUDE_DISHWASHER_HOOKUP");
        public static string INCLUDE_FLOOR_DRAIN => Sketch.Data.Res.RC.GetStr("INCLUDE_FLOOR_DRAIN");
        public static string INCLUDE_REFRIGERATOR_WATER => Sketch.Data.Res.RC.GetStr("INCLUDE_REFRIGERATOR_WATER");
        public static string INCLUDE_ROUGH_IN_PLUMBING => Sketch.Data.Res.RC.GetStr("INCLUDE_ROUGH_IN_PLUMBING");
        /// <summary>
        /// INPUT is fetched under the key INPUT exactly as spelled.
        /// </summary>
        public static string INPUT => Sketch.Data.Res.RC.GetStr("INPUT");
        #endregion

        #region INS
        /// <summary>
        /// In these INS entries the digits are part of the key, so INSBI10 and INSBI12 are separate
        /// lookups with no shared logic.
        /// </summary>
        public static string INSBI10 => Sketch.Data.Res.RC.GetStr("INSBI10");
        public static string INSBI12 => Sketch.Data.Res.RC.GetStr("INSBI12");
        public static string INSBI14 => Sketch.Data.Res.RC.GetStr("INSBI14");
        public static string INSBI16 => Sketch.Data.Res.RC.GetStr("INSBI16");
        public static string INSBI24 => Sketch.Data.Res.RC.GetStr("INSBI24");
        public static string INSBI6 => Sketch.Data.Res.RC.GetStr("INSBI6");
        public static string INSBI8 => Sketch.Data.Res.RC.GetStr("INSBI8");
        public static string INSBIC10 => Sketch.Data.Res.RC.GetStr("INSBIC10");
        public static string INSBIC12 => Sketch.Data.Res.RC.GetStr("INSBIC12");
        public static string INSBIC6 => Sketch.Data.Res.RC.GetStr("INSBIC6");
        public static string INSBIC8 => Sketch.Data.Res.RC.GetStr("INSBIC8");
        public static string INSBT10 => Sketch.Data.Res.RC.GetStr("INSBT10");
        public static string INSBT12 => Sketch.Data.Res.RC.GetStr("INSBT12");
        public static string INSBT2 => Sketch.Data.Res.RC.GetStr("INSBT2");
        public static string INSBT4 => Sketch.Data.Res.RC.GetStr("INSBT4");
        /// <summary>
        /// An identifier cannot contain '+', so the member spells it PLUS while the key keeps the
        /// symbol: INSBT4PLUS fetches "INSBT4+". Searching the source for the member name will not
        /// find the key text.
        /// </summary>
        public static string INSBT4PLUS => Sketch.Data.Res.RC.GetStr("INSBT4+");
        /// <summary>
        /// Same mapping applied twice: INSBT4PLUSPLUS fetches "INSBT4++", a different entry from
        /// INSBT4PLUS and from INSBT4.
        /// </summary>
        public static string INSBT4PLUSPLUS => Sketch.Data.Res.RC.GetStr("INSBT4++");
        /// <summary>
        /// No symbol mapping here; the member name and key INSBT4R12 are identical.
        /// </summary>
        public static string INSBT4R12 => Sketch.Data.Res.RC.GetStr("INSBT4R12");
        public static string INSBT6 => Sketch.Data.Res.RC.GetStr("INSBT6");
        /// <summary>
        /// PLUS again stands for '+': INSBT6PLUS fetches "INSBT6+".
        /// </summary>
        public static string INSBT6PLUS => Sketch.Data.Res.RC.GetStr("INSBT6+");
        public static string INSBT6R20 => Sketch.Data.Res.RC.GetStr("INSBT6R20");
        public static string INSCW10 => Sketch.Data.Res.RC.GetStr("INSCW10");
        public static string INSCW12 => Sketch.Data.Res.RC.GetStr("INSCW12");
        public static string INSCW4 => Sketch.Data.Res.RC.GetStr("INSCW4");
        public static string INSCW6 => Sketch.Data.Res.RC.GetStr("INSCW6");
        public static string INSCW8 => Sketch.Data.Res.RC.GetStr("INSCW8");
        /// <summary>
        /// INSERT_MENU and INSERT_ROOM sit in the INS region because the grouping goes by key
        /// prefix, not by meaning.
        /// </summary>
        public static string INSERT_MENU => Sketch.Data.Res.RC.GetStr("INSERT_MENU");
        public static string INSERT_ROOM => Sketch.Data.Res.RC.GetStr("INSERT_ROOM");
        /// <summary>
        /// The _DESC suffix is literal key text here, so INSFBE100_DESC fetches "INSFBE100_DESC"
        /// unchanged.
        /// </summary>
        public static string INSFBE100_DESC => Sketch.Data.Res.RC.GetStr("INSFBE100_DESC");
        public static string INSFBE25_DESC => Sketch.Data.Res.RC.GetStr("INSFBE25_DESC");
        public static string INSFBE50_DESC => Sketch.Data.Res.RC.GetStr("INSFBE50_DESC");
        public static string INSFBE75_DESC => Sketch.Data.Res.RC.GetStr("INSFBE75_DESC");
        public static string INSGLC100_DESC => Sketch.Data.Res.RC.GetStr("INSGLC100_DESC");
        public static string INSGLC50_DESC => Sketch.Data.Res.RC.GetStr("INSGLC50_DESC");
        public static string INSGLC65_DESC => Sketch.Data.Res.RC.GetStr("INSGLC65_DESC");
        public static string INSGLC75_DESC => Sketch.Data.Res.RC.GetStr("INSGLC75_DESC");
        public static string INSGLC85_DESC => Sketch.Data.Res.RC.GetStr("INSGLC85_DESC");
        public static string INSRBD1 => Sketch.Data.Res.RC.GetStr("INSRBD1");
        /// <summary>
        /// An identifier cannot contain '.', so DOT stands for it: INSRBD1DOT5 fetches "INSRBD1.5".
        /// </summary>
        public static string INSRBD1DOT5 => Sketch.Data.Res.RC.GetStr("INSRBD1.5");
        /// <summary>
        /// Here the underscore stands for '/', so INSRBD1_2 fetches "INSRBD1/2". In the _DESC
        /// members the underscore is the key's own, so the key cannot be worked out from the member
        /// name alone; check the quoted literal.
        /// </summary>
        public static string INSRBD1_2 => Sketch.Data.Res.RC.GetStr("INSRBD1/2");
        public static string INSRBD2 => Sketch.Data.Res.RC.GetStr("INSRBD2");
        /// <summary>
        /// Same slash mapping: INSRBD3_4 fetches "INSRBD3/4".
        /// </summary>
        public static string INSRBD3_4 => Sketch.Data.Res.RC.GetStr("INSRBD3/4");
        /// <summary>
        /// No symbol mapping: INSRBDL1 and INSRBDL2 are fetched under their names exactly.
        /// </summary>
        public static string INSRBDL1 => Sketch.Data.Res.RC.GetStr("INSRBDL1");
        public static string INSRBDL2 => Sketch.Data.Res.RC.GetStr("INSRBDL2");
        public static string INSRFC100_DESC => Sketch.Data.Res.RC.GetStr("INSRFC100_DESC");
        public static string INSRFC50_DESC => Sketch.Data.Res.RC.GetStr("INSRFC50_DESC");
        public static string INSRFC65_DESC => Sketch.Data.Res.RC.GetStr("INSRFC65_DESC");
        public static string INSRFC80_DESC => Sketch.Data.Res.RC.GetStr("INSRFC80_DESC");
        public static string INSSB10 => Sketch.Data.Res.RC.GetStr("INSSB10");
        public static string INSSB12 => Sketch.Data.Res.RC.GetStr("INSSB12");
        public static string INSSB4 => Sketch.Data.Res.RC.GetStr("INSSB4");
        public static string INSSB6 => Sketch.Data.Res.RC.GetStr("INSSB6");
        public static string INSSB8 => Sketch.Data.Res.RC.GetStr("INSSB8");
        /// <summary>
        /// INSUFFICIENT_DATA is grouped under INS only because of its leading letters.
        /// </summary>
        public static string INSUFFICIENT_DATA => Sketch.Data.Res.RC.GetStr("INSUFFICIENT_DATA");
        public static string INSULATION => Sketch.Data.Res.RC.GetStr("INSULATION");
        public static string INSULATION_BOARD => Sketch.Data.Res.RC.GetStr("INSULATION_BOARD");
        public static string INSULATION_DEFAULTS => Sketch.Data.Res.RC.GetStr("INSULATION_DEFAULTS");
        public static string INSULATION_PLURAL => Sketch.Data.Res.RC.GetStr("INSULATION_PLURAL");
        public static string INSULATION_PREFERENCES => Sketch.Data.Res.RC.GetStr("INSULATION_PREFERENCES");
        public static string INSULATION_TYPE => Sketch.Data.Res.RC.GetStr("INSULATION_TYPE");
        /// <summary>
        /// INSULATION1 and INSULATION are distinct keys, and each returns only its own entry.
        /// </summary>
        public static string INSULATION1 => Sketch.Data.Res.RC.GetStr("INSULATION1");
        /// <summary>
        /// Another _DESC run; as with the INSFBE and INSGLC groups, the underscore is part of the
        /// key.
        /// </summary>
        public static string INSXPS25_DESC => Sketch.Data.Res.RC.GetStr("INSXPS25_DESC");
        public static string INSXPS30_DESC => Sketch.Data.Res.RC.GetStr("INSXPS30_DESC");
        public static string INSXPS35_DESC => Sketch.Data.Res.RC.GetStr("INSXPS35_DESC");
        public static string INSXPS40_DESC => Sketch.Data.Res.RC.GetStr("INSXPS40_DESC");
        public static string INSXPS50_DESC => Sketch.Data.Res.RC.GetStr("INSXPS50_DESC");
        public static string INSXPS60_DESC => Sketch.Data.Res.RC.GetStr("INSXPS60_DESC");
        #endregion

        #region INTERIOR
        /// <summary>
        /// The INTERIOR keys take no values.
        /// </summary>
        public static string INTERIOR_WALL => Sketch.Data.Res.RC.GetStr("INTERIOR_WALL");
        public static string INTERIOR_WALL_AREA => Sketch.Data.Res.RC.GetStr("INTERIOR_WALL_AREA");
        #endregion

        #region INTERNAL
        /// <summary>
        /// INTERNAL_ keys form their own region, apart from INTERIOR, because the prefix text
        /// differs.
        /// </summary>
        public static string INTERNAL_DECK_RAILING_AREA => Sketch.Data.Res.RC.GetStr("INTERNAL_DECK_RAILING_AREA");
        public static string INTERNAL_WALL_AREA => Sketch.Data.Res.RC.GetStr("INTERNAL_WALL_AREA");
        #endregion

        #region INVALID
        /// <summary>
        /// Most INVALID_ entries are plain properties; the few that need values are methods.
        /// </summary>
        public static string INVALID_BARREL_ROOF => Sketch.Data.Res.RC.GetStr("INVALID_BARREL_ROOF");
        public static string INVALID_GABLE_ROOF_RIDGE => Sketch.Data.Res.RC.GetStr("INVALID_GABLE_ROOF_RIDGE");
        public static string INVALID_GABLE_ROOF_SLOPE => Sketch.Data.Res.RC.GetStr("INVALID_GABLE_ROOF_SLOPE");
        public static string INVALID_GABLE_ROOF_SLOPE_LENGTH => Sketch.Data.Res.RC.GetStr("INVALID_GABLE_ROOF_SLOPE_LENGTH");
        public static string INVALID_GAMBREL_ROOF_RIDGE => Sketch.Data.Res.RC.GetStr("INVALID_GAMBREL_ROOF_RIDGE");
        public static string INVALID_GAMBREL_ROOF_SLOPE_LENGTH => Sketch.Data.Res.RC.GetStr("INVALID_GAMBREL_ROOF_SLOPE_LENGTH");
        public static string INVALID_GEOMETRY_MESSAGE => Sketch.Data.Res.RC.GetStr("INVALID_GEOMETRY_MESSAGE");
        /// <summary>
        /// One value forwarded as arg0 under INVALID_GLOBAL_VAR.
        /// </summary>
        public static string INVALID_GLOBAL_VAR(object arg0) => Sketch.Data.Res.RC.GetStr("INVALID_GLOBAL_VAR", arg0);
        public static string INVALID_HIP_ROOF_RIDGE => Sketch.Data.Res.RC.GetStr("INVALID_HIP_ROOF_RIDGE");
        /// <summary>
        /// One value forwarded as arg0; the returned text is whatever GetStr builds from that key
        /// and value.
        /// </summary>
        public static string INVALID_LOCKING_FOR_PROPERTY_PROMPT(object arg0) => Sketch.Data.Res.RC.GetStr("INVALID_LOCKING_FOR_PROPERTY_PROMPT", arg0);
        public static string INVALID_RISER_COUNT => Sketch.Data.Res.RC.GetStr("INVALID_RISER_COUNT");
        public static string INVALID_ROOF_CONFIG_HALF_HIP => Sketch.Data.Res.RC.GetStr("INVALID_ROOF_CONFIG_HALF_HIP");
        public static string INVALID_ROOF_CONFIG_OVERLAPPING_HIP_ENDS => Sketch.Data.Res.RC.GetStr("INVALID_ROOF_CONFIG_OVERLAPPING_HIP_ENDS");
        /// <summary>
        /// The _PL and _SINGLE variants below are separate keys, each taking one value, so the
        /// caller picks the key to match what it is reporting.
        /// </summary>
        public static string INVALID_ROOF_GENERATE_EXTERIOR_WALL_PL(object arg0) => Sketch.Data.Res.RC.GetStr("INVALID_ROOF_GENERATE_EXTERIOR_WALL_PL", arg0);
        public static string INVALID_ROOF_GENERATE_EXTERIOR_WALL_SINGLE(object arg0) => Sketch.Data.Res.RC.GetStr("INVALID_ROOF_GENERATE_EXTERIOR_WALL_SINGLE", arg0);
        public static string INVALID_ROOF_OVERHANGS => Sketch.Data.Res.RC.GetStr("INVALID_ROOF_OVERHANGS");
        public static string INVALID_ROOF_WALL_FACE => Sketch.Data.Res.RC.GetStr("INVALID_ROOF_WALL_FACE");
        public static string INVALID_SLED_ROOF_EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("INVALID_SLED_ROOF_EAVE_HEIGHT");
        public static string INVALID_SLED_ROOF_SLOPE_LENGTH => Sketch.Data.Res.RC.GetStr("INVALID_SLED_ROOF_SLOPE_LENGTH");
        public static string INVALID_STAIRCASE_ANGLED_TREADS => Sketch.Data.Res.RC.GetStr("INVALID_STAIRCASE_ANGLED_TREADS");
        /// <summary>
        /// The trailing underscore is in both the member name and the key, so a rename that drops
        /// it from only one of them would leave the two mismatched.
        /// </summary>
        public static string INVALID_VALUES_FOR_PROPERTIES_PROMPT_(object arg0) => Sketch.Data.Res.RC.GetStr("INVALID_VALUES_FOR_PROPERTIES_PROMPT_", arg0);
        #endregion

        #region IRREGULAR
        /// <summary>
        /// IRREGULAR is fetched under the key IRREGULAR exactly as named.
        /// </summary>
        public static string IRREGULAR => Sketch.Data.Res.RC.GetStr("IRREGULAR");
        #endregion

        #region IS
        public static string IS_REINFORCED => Sketch.Data.Res.RC.GetStr("IS_REINFORCED");
        #endregion

        #region ISSUE
        /// <summary>
        /// ISSUE is a plain lookup; the two members after it share the prefix but have different
        /// shapes.
        /// </summary>
        public static string ISSUE => Sketch.Data.Res.RC.GetStr("ISSUE");
        /// <summary>
        /// Two values forwarded in order as arg0 and arg1.
        /// </summary>
        public static string ISSUE_NUM_OF_COUNT(object arg0, object arg1) => Sketch.Data.Res.RC.GetStr("ISSUE_NUM_OF_COUNT", arg0, arg1);
        /// <summary>
        /// ISSUE_XX_OF_XX takes no values, unlike ISSUE_NUM_OF_COUNT, so it returns the fetched
        /// entry as it stands.
        /// </summary>
        public static string ISSUE_XX_OF_XX => Sketch.Data.Res.RC.GetStr("ISSUE_XX_OF_XX");
        #endregion

        #region IT
        public static string IT_IS_THE_RESPONSIBILITY_OF => Sketch.Data.Res.RC.GetStr("IT_IS_THE_RESPONSIBILITY_OF");
        #endregion

        #region ITEM
        public static string ITEM => Sketch.Data.Res.RC.GetStr("ITEM");
        /// <summary>
        /// ITEM_IN_LIST and ITEMS_IN_LIST further down are separate keys, each taking one value
        /// forwarded as arg0.
        /// </summary>
        public static string ITEM_IN_LIST(object arg0) => Sketch.Data.Res.RC.GetStr("ITEM_IN_LIST", arg0);
        public static string ITEM_LIST_CANT_EDIT_EST_SUM_ITEMS => Sketch.Data.Res.RC.GetStr("ITEM_LIST_CANT_EDIT_EST_SUM_ITEMS");
        /// <summary>
        /// One value forwarded as arg0 under ITEM_LIST_PARAM.
        /// </summary>
        public static string ITEM_LIST_PARAM(object arg0) => Sketch.Data.Res.RC.GetStr("ITEM_LIST_PARAM", arg0);
        public static string ITEM_NOT_AVAILABLE => Sketch.Data.Res.RC.GetStr("ITEM_NOT_AVAILABLE");
        public static string ITEM_PREFIX => Sketch.Data.Res.RC.GetStr("ITEM_PREFIX");
        /// <summary>
        /// The ITEM_QUALITY_ keys are independent lookups; no ordering or mapping between them
        /// exists here.
        /// </summary>
        public static string ITEM_QUALITY_AVERAGE => Sketch.Data.Res.RC.GetStr("ITEM_QUALITY_AVERAGE");
        public static string ITEM_QUALITY_DELUXE => Sketch.Data.Res.RC.GetStr("ITEM_QUALITY_DELUXE");
        public static string ITEM_QUALITY_MOBILE_HOME => Sketch.Data.Res.RC.GetStr("ITEM_QUALITY_MOBILE_HOME");
        public static string ITEM_QUALITY_PREMIUM => Sketch.Data.Res.RC.GetStr("ITEM_QUALITY_PREMIUM");
        public static string ITEM_QUALITY_UNFINISHED => Sketch.Data.Res.RC.GetStr("ITEM_QUALITY_UNFINISHED");
        /// <summary>
        /// The digit and the _COLON suffix are literal key text, so ITEM1_COLON fetches
        /// "ITEM1_COLON".
        /// </summary>
        public static string ITEM1_COLON => Sketch.Data.Res.RC.GetStr("ITEM1_COLON");
        public static string ITEMS_IN_LIST(object arg0) => Sketch.Data.Res.RC.GetStr("ITEMS_IN_LIST", arg0);
        /// <summary>
        /// One value forwarded as arg0 under ITEMS_SELECTED.
        /// </summary>
        public static string ITEMS_SELECTED(object arg0) => Sketch.Data.Res.RC.GetStr("ITEMS_SELECTED", arg0);
        #endregion

        #region IW
        public static string IW => Sketch.Data.Res.RC.GetStr("IW");
        #endregion

        #region J
        /// <summary>
        /// J_BAR_SPACING and J_BAR_TYPE keep the underscore after J, while the JBAR entries below
        /// have none, so the two spellings fetch from different keys.
        /// </summary>
        public static string J_BAR_SPACING => Sketch.Data.Res.RC.GetStr("J_BAR_SPACING");
        public static string J_BAR_TYPE => Sketch.Data.Res.RC.GetStr("J_BAR_TYPE");
        /// <summary>
        /// The digits in each JBAR key are literal key text; every JBAR entry is a separate lookup.
        /// </summary>
        public static string JBAR426_DESC => Sketch.Data.Res.RC.GetStr("JBAR426_DESC");
        public static string JBAR436_DESC => Sketch.Data.Res.RC.GetStr("JBAR436_DESC");
        public static string JBAR446_DESC => Sketch.Data.Res.RC.GetStr("JBAR446_DESC");
        public static string JBAR476_DESC => Sketch.Data.Res.RC.GetStr("JBAR476_DESC");
        public static string JBAR526_DESC => Sketch.Data.Res.RC.GetStr("JBAR526_DESC");
        public static string JBAR536_DESC => Sketch.Data.Res.RC.GetStr("JBAR536_DESC");
        public static string JBAR546_DESC => Sketch.Data.Res.RC.GetStr("JBAR546_DESC");
        public static string JBAR576_DESC => Sketch.Data.Res.RC.GetStr("JBAR576_DESC");
        /// <summary>
        /// The JOIST keys take no values.
        /// </summary>
        public static string JOIST_HEIGHT => Sketch.Data.Res.RC.GetStr("JOIST_HEIGHT");
        public static string JOIST_SPACING => Sketch.Data.Res.RC.GetStr("JOIST_SPACING");
        public static string JOIST_TYPE_COLON => Sketch.Data.Res.RC.GetStr("JOIST_TYPE_COLON");
        public static string JOISTS => Sketch.Data.Res.RC.GetStr("JOISTS");
        #endregion

        #region K
        /// <summary>
        /// KITCHEN and KITCHEN_LAUNDRY are distinct keys.
        /// </summary>
        public static string KITCHEN => Sketch.Data.Res.RC.GetStr("KITCHEN");
        public static string KITCHEN_LAUNDRY => Sketch.Data.Res.RC.GetStr("KITCHEN_LAUNDRY");
        #endregion

        #region L
        /// <summary>
        /// Fetched under the one-letter key L, like every other member here.
        /// </summary>
        public static string L => Sketch.Data.Res.RC.GetStr("L");
        public static string L_SHAPED_ROOM => Sketch.Data.Res.RC.GetStr("L_SHAPED_ROOM");
        /// <summary>
        /// LABELS, LABELS_SHIFT_L and LABELS1 below are three separate keys with no shared logic.
        /// </summary>
        public static string LABEL_FONT_SIZE => Sketch.Data.Res.RC.GetStr("LABEL_FONT_SIZE");
        public static string LABELING => Sketch.Data.Res.RC.GetStr("LABELING");
        public static string LABELS => Sketch.Data.Res.RC.GetStr("LABELS");
        public static string LABELS_SHIFT_L => Sketch.Data.Res.RC.GetStr("LABELS_SHIFT_L");
        public static string LABELS1 => Sketch.Data.Res.RC.GetStr("LABELS1");
        public static string LAMINATED => Sketch.Data.Res.RC.GetStr("LAMINATED");
        public static string LANDING => Sketch.Data.Res.RC.GetStr("LANDING");
        public static string LANDSCAPE => Sketch.Data.Res.RC.GetStr("LANDSCAPE");
        /// <summary>
        /// One value forwarded as arg0 under LATITUDE_PARAM.
        /// </summary>
        public static string LATITUDE_PARAM(object arg0) => Sketch.Data.Res.RC.GetStr("LATITUDE_PARAM", arg0);
        public static string LAUNDRY_COLON => Sketch.Data.Res.RC.GetStr("LAUNDRY_COLON");
        public static string LEDGER_BOLT_SPACING => Sketch.Data.Res.RC.GetStr("LEDGER_BOLT_SPACING");
        /// <summary>
        /// LEFT, LEFT_EAVE_HEIGHT, LEFT_FACE_RAFTER_LABEL and LEFT_HAND are independent lookups,
        /// grouped only by prefix.
        /// </summary>
        public static string LEFT => Sketch.Data.Res.RC.GetStr("LEFT");
        public static string LEFT_EAVE_HEIGHT => Sketch.Data.Res.RC.GetStr("LEFT_EAVE_HEIGHT");
        public static string LEFT_FACE_RAFTER_LABEL => Sketch.Data.Res.RC.GetStr("LEFT_FACE_RAFTER_LABEL");
        public static string LEFT_HAND => Sketch.Data.Res.RC.GetStr("LEFT_HAND");
        public static string LEGEND => Sketch.Data.Res.RC.GetStr("LEGEND");
        public static string LENGTH => Sketch.Data.Res.RC.GetStr("LENGTH");
        /// <summary>
        /// LEVEL and LEVEL_DEFAULTS take no values.
        /// </summary>
        public static string LEVEL => Sketch.Data.Res.RC.GetStr("LEVEL");
        public static string LEVEL_DEFAULTS => Sketch.Data.Res.RC.GetStr("LEVEL_DEFAULTS");
        /// <summary>
        /// The three LEVEL_EDIT_BTN_TEXT keys are plain properties, each returning its own entry,
        /// and none takes a value.
        /// </summary>
        public static string LEVEL_EDIT_BTN_TEXT_DELETE => Sketch.Data.Res.RC.GetStr("LEVEL_EDIT_BTN_TEXT_DELETE");
        public static string LEVEL_EDIT_BTN_TEXT_INSERT_ABOVE => Sketch.Data.Res.RC.GetStr("LEVEL_EDIT_BTN_TEXT_INSERT_ABOVE");
        public static string LEVEL_EDIT_BTN_TEXT_INSERT_BELOW => Sketch.Data.Res.RC.GetStr("LEVEL_EDIT_BTN_TEXT_INSERT_BELOW");
        #endregion
    }
}
