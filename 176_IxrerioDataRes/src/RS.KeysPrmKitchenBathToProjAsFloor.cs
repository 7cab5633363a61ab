/*
 * Exposes named text entries as static members of RS. Each member fetches its string by key from
 * RC.GetStr at the moment it is read. Members without arguments are read-only properties, and
 * every one passes a key string spelled exactly like the property name, except
 * PROJ_AS_ADD_EDIT_LN_LT_LN. Members with arguments are methods: they put their arguments, in
 * parameter order, into a new object array and pass it along with the key. RS stores nothing
 * itself, so no call has to come before another, and each read does a new lookup.
 */
using Core.Sys;



namespace Ixrerio.Data.Res
    {
    public static partial class RS
        {
        /// <summary>
        /// Every property here has this shape. The getter has no backing field, so each read of
        /// RS.PRM_KITCHEN_BATH_COND makes a new RC.GetStr("PRM_KITCHEN_BATH_COND") call. A caller
        /// that needs the same text several times in one routine can keep it in a local. [NotNull]
        /// declares the result never null, but the getter adds no check of its own, so that promise
        /// rests on what RC.GetStr returns.
        /// </summary>
        [NotNull]
        public static string PRM_KITCHEN_BATH_COND { get { return RC.GetStr("PRM_KITCHEN_BATH_COND"); } }

        [NotNull]
        public static string PRM_KITCHEN_CABS { get { return RC.GetStr("PRM_KITCHEN_CABS"); } }

        /// <summary>
        /// The result is text, not a date. No DateTime is produced or parsed here, and
        /// PRM_THIS_INSP_DATE further down works the same way.
        /// </summary>
        [NotNull]
        public static string PRM_LAST_INSP_DATE { get { return RC.GetStr("PRM_LAST_INSP_DATE"); } }

        [NotNull]
        public static string PRM_LAWN { get { return RC.GetStr("PRM_LAWN"); } }

        [NotNull]
        public static string PRM_LAWN_CUT { get { return RC.GetStr("PRM_LAWN_CUT"); } }

        [NotNull]
        public static string PRM_LAWN_MAINTAINED { get { return RC.GetStr("PRM_LAWN_MAINTAINED"); } }

        [NotNull]
        public static string PRM_LEAD_PNT { get { return RC.GetStr("PRM_LEAD_PNT"); } }

        [NotNull]
        public static string PRM_LEAD_PNT_DESC { get { return RC.GetStr("PRM_LEAD_PNT_DESC"); } }

        [NotNull]
        public static string PRM_LIMBS_TRIMMED { get { return RC.GetStr("PRM_LIMBS_TRIMMED"); } }

        /// <summary>
        /// The key is matched exactly as the literal is written. Renaming this property with a
        /// refactoring tool leaves the key untouched, while editing only the literal changes which
        /// entry is fetched. Keep the two in step unless the key cannot be a legal identifier.
        /// </summary>
        [NotNull]
        public static string PRM_LINE_ITEM_AMT_OVERWRITE_WARNING { get { return RC.GetStr("PRM_LINE_ITEM_AMT_OVERWRITE_WARNING"); } }

        [NotNull]
        public static string PRM_LOAN_NUM { get { return RC.GetStr("PRM_LOAN_NUM"); } }

        [NotNull]
        public static string PRM_LOCKBOX { get { return RC.GetStr("PRM_LOCKBOX"); } }

        [NotNull]
        public static string PRM_LOCKBOX_CMB { get { return RC.GetStr("PRM_LOCKBOX_CMB"); } }

        [NotNull]
        public static string PRM_LOCKBOX_LOC { get { return RC.GetStr("PRM_LOCKBOX_LOC"); } }

        [NotNull]
        public static string PRM_LOCKBOX_SN { get { return RC.GetStr("PRM_LOCKBOX_SN"); } }

        [NotNull]
        public static string PRM_MAINTENANCE { get { return RC.GetStr("PRM_MAINTENANCE"); } }

        [NotNull]
        public static string PRM_MAP_GUIDE { get { return RC.GetStr("PRM_MAP_GUIDE"); } }

        [NotNull]
        public static string PRM_MOLD { get { return RC.GetStr("PRM_MOLD"); } }

        [NotNull]
        public static string PRM_NEPA_REPORT { get { return RC.GetStr("PRM_NEPA_REPORT"); } }

        [NotNull]
        public static string PRM_NEW_LOCKS { get { return RC.GetStr("PRM_NEW_LOCKS"); } }

        /// <summary>
        /// PRM_NO_EXPLAIN and PRM_YES_EXPLAIN are separate keys, as are PRM_NO_LOC and PRM_YES_LOC.
        /// No flag chooses between them, so the caller decides which member to read.
        /// </summary>
        [NotNull]
        public static string PRM_NO_EXPLAIN { get { return RC.GetStr("PRM_NO_EXPLAIN"); } }

        [NotNull]
        public static string PRM_NO_LOC { get { return RC.GetStr("PRM_NO_LOC"); } }

        [NotNull]
        public static string PRM_NON_APPROVED_BOARDING { get { return RC.GetStr("PRM_NON_APPROVED_BOARDING"); } }

        /// <summary>
        /// Although the name starts with NUM, this member takes no count and returns only text. Any
        /// number shown alongside it has to be supplied by the caller separately, and the same
        /// holds for the other PRM_NUM_ members.
        /// </summary>
        [NotNull]
        public static string PRM_NUM_BROKEN_WINDOWS { get { return RC.GetStr("PRM_NUM_BROKEN_WINDOWS"); } }

        [NotNull]
        public static string PRM_NUM_DEADBOLTS { get { return RC.GetStr("PRM_NUM_DEADBOLTS"); } }

        [NotNull]
        public static string PRM_NUM_DOORS_BOARDED { get { return RC.GetStr("PRM_NUM_DOORS_BOARDED"); } }

        [NotNull]
        public static string PRM_NUM_KNOB_SETS { get { return RC.GetStr("PRM_NUM_KNOB_SETS"); } }

        [NotNull]
        public static string PRM_NUM_LOCKBOXES { get { return RC.GetStr("PRM_NUM_LOCKBOXES"); } }

        [NotNull]
        public static string PRM_NUM_STORIES { get { return RC.GetStr("PRM_NUM_STORIES"); } }

        [NotNull]
        public static string PRM_OCCUPIED { get { return RC.GetStr("PRM_OCCUPIED"); } }

        [NotNull]
        public static string PRM_OTHER { get { return RC.GetStr("PRM_OTHER"); } }

        [NotNull]
        public static string PRM_OUTBUIDINGS_SECURED { get { return RC.GetStr("PRM_OUTBUIDINGS_SECURED"); } }

        [NotNull]
        public static string PRM_OUTLETS { get { return RC.GetStr("PRM_OUTLETS"); } }

        [NotNull]
        public static string PRM_OVEN { get { return RC.GetStr("PRM_OVEN"); } }

        [NotNull]
        public static string PRM_PERSONAL_PROP { get { return RC.GetStr("PRM_PERSONAL_PROP"); } }

        [NotNull]
        public static string PRM_PEST_CONTROL { get { return RC.GetStr("PRM_PEST_CONTROL"); } }

        [NotNull]
        public static string PRM_PHONE { get { return RC.GetStr("PRM_PHONE"); } }

        [NotNull]
        public static string PRM_PHOTOS { get { return RC.GetStr("PRM_PHOTOS"); } }

        [NotNull]
        public static string PRM_PIERS { get { return RC.GetStr("PRM_PIERS"); } }

        [NotNull]
        public static string PRM_PLUMBING { get { return RC.GetStr("PRM_PLUMBING"); } }

        [NotNull]
        public static string PRM_PLUMBING_EXT { get { return RC.GetStr("PRM_PLUMBING_EXT"); } }

        [NotNull]
        public static string PRM_PLUMBING_INT { get { return RC.GetStr("PRM_PLUMBING_INT"); } }

        [NotNull]
        public static string PRM_PLUMBING_LEAK { get { return RC.GetStr("PRM_PLUMBING_LEAK"); } }

        [NotNull]
        public static string PRM_PNT { get { return RC.GetStr("PRM_PNT"); } }

        [NotNull]
        public static string PRM_PNT_DMG { get { return RC.GetStr("PRM_PNT_DMG"); } }

        [NotNull]
        public static string PRM_POOL { get { return RC.GetStr("PRM_POOL"); } }

        [NotNull]
        public static string PRM_POOL_DRAINED { get { return RC.GetStr("PRM_POOL_DRAINED"); } }

        [NotNull]
        public static string PRM_POOL_FENCING { get { return RC.GetStr("PRM_POOL_FENCING"); } }

        [NotNull]
        public static string PRM_POOL_GATES_SECURED { get { return RC.GetStr("PRM_POOL_GATES_SECURED"); } }

        [NotNull]
        public static string PRM_POOL_REPAIRS { get { return RC.GetStr("PRM_POOL_REPAIRS"); } }

        [NotNull]
        public static string PRM_POOL_SECURED { get { return RC.GetStr("PRM_POOL_SECURED"); } }

        [NotNull]
        public static string PRM_PROBLEMS_NOTED { get { return RC.GetStr("PRM_PROBLEMS_NOTED"); } }

        [NotNull]
        public static string PRM_PROP_BROOM_SWEPT { get { return RC.GetStr("PRM_PROP_BROOM_SWEPT"); } }

        [NotNull]
        public static string PRM_PROP_DAMAGED { get { return RC.GetStr("PRM_PROP_DAMAGED"); } }

        [NotNull]
        public static string PRM_PROP_NEGLECTED { get { return RC.GetStr("PRM_PROP_NEGLECTED"); } }

        [NotNull]
        public static string PRM_PROP_SECURED { get { return RC.GetStr("PRM_PROP_SECURED"); } }

        [NotNull]
        public static string PRM_PROP_TYPE { get { return RC.GetStr("PRM_PROP_TYPE"); } }

        [NotNull]
        public static string PRM_PROP_VACANT { get { return RC.GetStr("PRM_PROP_VACANT"); } }

        [NotNull]
        public static string PRM_RANGE { get { return RC.GetStr("PRM_RANGE"); } }

        [NotNull]
        public static string PRM_REO_NUM { get { return RC.GetStr("PRM_REO_NUM"); } }

        [NotNull]
        public static string PRM_REPAIRED_BY_REMODEL { get { return RC.GetStr("PRM_REPAIRED_BY_REMODEL"); } }

        [NotNull]
        public static string PRM_ROOF { get { return RC.GetStr("PRM_ROOF"); } }

        [NotNull]
        public static string PRM_ROOF_COND { get { return RC.GetStr("PRM_ROOF_COND"); } }

        [NotNull]
        public static string PRM_ROOF_DMG { get { return RC.GetStr("PRM_ROOF_DMG"); } }

        /// <summary>
        /// Closely named keys such as PRM_ROOF_LEAK and PRM_ROOF_LEAKS are distinct entries. The
        /// getter passes the exact string, so a single trailing S selects a different entry, and
        /// mixing up the two properties at a call site still compiles.
        /// </summary>
        [NotNull]
        public static string PRM_ROOF_LEAK { get { return RC.GetStr("PRM_ROOF_LEAK"); } }

        [NotNull]
        public static string PRM_ROOF_LEAKS { get { return RC.GetStr("PRM_ROOF_LEAKS"); } }

        [NotNull]
        public static string PRM_ROOF_LEAKS_DMG { get { return RC.GetStr("PRM_ROOF_LEAKS_DMG"); } }

        [NotNull]
        public static string PRM_ROOF_LEAKS_DMG_LOC { get { return RC.GetStr("PRM_ROOF_LEAKS_DMG_LOC"); } }

        [NotNull]
        public static string PRM_ROOF_PREVENT_REPAIRS { get { return RC.GetStr("PRM_ROOF_PREVENT_REPAIRS"); } }

        [NotNull]
        public static string PRM_ROOF_REPAIRED { get { return RC.GetStr("PRM_ROOF_REPAIRED"); } }

        [NotNull]
        public static string PRM_ROOF_REPAIRS { get { return RC.GetStr("PRM_ROOF_REPAIRS"); } }

        [NotNull]
        public static string PRM_ROOF_REPL { get { return RC.GetStr("PRM_ROOF_REPL"); } }

        [NotNull]
        public static string PRM_ROOF_STRUCT { get { return RC.GetStr("PRM_ROOF_STRUCT"); } }

        [NotNull]
        public static string PRM_ROOF_STRUCT_REPAIR { get { return RC.GetStr("PRM_ROOF_STRUCT_REPAIR"); } }

        [NotNull]
        public static string PRM_RPZ { get { return RC.GetStr("PRM_RPZ"); } }

        [NotNull]
        public static string PRM_SANITARY { get { return RC.GetStr("PRM_SANITARY"); } }

        [NotNull]
        public static string PRM_SCOPE_EXT_DOORS { get { return RC.GetStr("PRM_SCOPE_EXT_DOORS"); } }

        [NotNull]
        public static string PRM_SCOPE_INT_DOORS { get { return RC.GetStr("PRM_SCOPE_INT_DOORS"); } }

        [NotNull]
        public static string PRM_SCOPE_MAINTENANCE { get { return RC.GetStr("PRM_SCOPE_MAINTENANCE"); } }

        [NotNull]
        public static string PRM_SCOPE_SINKS { get { return RC.GetStr("PRM_SCOPE_SINKS"); } }

        /// <summary>
        /// The section number is part of the key text, not an argument. Each number needs its own
        /// property: PRM_SEE_SECTION_18 and PRM_SEE_SECTION_9 are two separate lookups, and nothing
        /// is inserted at call time, unlike the methods below.
        /// </summary>
        [NotNull]
        public static string PRM_SEE_SECTION_18 { get { return RC.GetStr("PRM_SEE_SECTION_18"); } }

        [NotNull]
        public static string PRM_SEE_SECTION_9 { get { return RC.GetStr("PRM_SEE_SECTION_9"); } }

        [NotNull]
        public static string PRM_SEWER { get { return RC.GetStr("PRM_SEWER"); } }

        [NotNull]
        public static string PRM_SHOWERS { get { return RC.GetStr("PRM_SHOWERS"); } }

        [NotNull]
        public static string PRM_SHRUB { get { return RC.GetStr("PRM_SHRUB"); } }

        [NotNull]
        public static string PRM_SIGN_IN { get { return RC.GetStr("PRM_SIGN_IN"); } }

        [NotNull]
        public static string PRM_SIGNS { get { return RC.GetStr("PRM_SIGNS"); } }

        [NotNull]
        public static string PRM_SIGNS_POSTED { get { return RC.GetStr("PRM_SIGNS_POSTED"); } }

        [NotNull]
        public static string PRM_SINK { get { return RC.GetStr("PRM_SINK"); } }

        [NotNull]
        public static string PRM_SNOW { get { return RC.GetStr("PRM_SNOW"); } }

        [NotNull]
        public static string PRM_STAINED_CARPET { get { return RC.GetStr("PRM_STAINED_CARPET"); } }

        [NotNull]
        public static string PRM_STAIR_RAILING { get { return RC.GetStr("PRM_STAIR_RAILING"); } }

        [NotNull]
        public static string PRM_STEPS { get { return RC.GetStr("PRM_STEPS"); } }

        [NotNull]
        public static string PRM_STOVE { get { return RC.GetStr("PRM_STOVE"); } }

        [NotNull]
        public static string PRM_STRUCT_DEFECTS { get { return RC.GetStr("PRM_STRUCT_DEFECTS"); } }

        [NotNull]
        public static string PRM_STRUCT_DMG { get { return RC.GetStr("PRM_STRUCT_DMG"); } }

        [NotNull]
        public static string PRM_SUBFLOOR { get { return RC.GetStr("PRM_SUBFLOOR"); } }

        [NotNull]
        public static string PRM_SUMP_PUMP { get { return RC.GetStr("PRM_SUMP_PUMP"); } }

        [NotNull]
        public static string PRM_SUMP_PUMP_OPERATIONAL { get { return RC.GetStr("PRM_SUMP_PUMP_OPERATIONAL"); } }

        [NotNull]
        public static string PRM_SUMP_PUMP_POWER { get { return RC.GetStr("PRM_SUMP_PUMP_POWER"); } }

        [NotNull]
        public static string PRM_SWEPT { get { return RC.GetStr("PRM_SWEPT"); } }

        [NotNull]
        public static string PRM_TERMITE_REPAIRS { get { return RC.GetStr("PRM_TERMITE_REPAIRS"); } }

        [NotNull]
        public static string PRM_THERMOSTAT { get { return RC.GetStr("PRM_THERMOSTAT"); } }

        [NotNull]
        public static string PRM_THIS_INSP_DATE { get { return RC.GetStr("PRM_THIS_INSP_DATE"); } }

        [NotNull]
        public static string PRM_TILE_ENCLOSURE { get { return RC.GetStr("PRM_TILE_ENCLOSURE"); } }

        [NotNull]
        public static string PRM_TOILET { get { return RC.GetStr("PRM_TOILET"); } }

        [NotNull]
        public static string PRM_TOILETS_TAPED { get { return RC.GetStr("PRM_TOILETS_TAPED"); } }

        [NotNull]
        public static string PRM_TOXIC_GAS { get { return RC.GetStr("PRM_TOXIC_GAS"); } }

        [NotNull]
        public static string PRM_TRIPPING_HAZARDS { get { return RC.GetStr("PRM_TRIPPING_HAZARDS"); } }

        [NotNull]
        public static string PRM_TUBS { get { return RC.GetStr("PRM_TUBS"); } }

        [NotNull]
        public static string PRM_UNLOCKED { get { return RC.GetStr("PRM_UNLOCKED"); } }

        [NotNull]
        public static string PRM_USR_ITEMS { get { return RC.GetStr("PRM_USR_ITEMS"); } }

        [NotNull]
        public static string PRM_UTILITIES_ON { get { return RC.GetStr("PRM_UTILITIES_ON"); } }

        [NotNull]
        public static string PRM_UTILITIES_ON_LIST { get { return RC.GetStr("PRM_UTILITIES_ON_LIST"); } }

        [NotNull]
        public static string PRM_VEGETATION { get { return RC.GetStr("PRM_VEGETATION"); } }

        [NotNull]
        public static string PRM_VENDOR_ID { get { return RC.GetStr("PRM_VENDOR_ID"); } }

        [NotNull]
        public static string PRM_VENT_HOOD { get { return RC.GetStr("PRM_VENT_HOOD"); } }

        [NotNull]
        public static string PRM_VINYL { get { return RC.GetStr("PRM_VINYL"); } }

        [NotNull]
        public static string PRM_VIOLATION_NOTICE { get { return RC.GetStr("PRM_VIOLATION_NOTICE"); } }

        [NotNull]
        public static string PRM_VIOLATION_SIGN { get { return RC.GetStr("PRM_VIOLATION_SIGN"); } }

        [NotNull]
        public static string PRM_WALLPAPER { get { return RC.GetStr("PRM_WALLPAPER"); } }

        [NotNull]
        public static string PRM_WARNING { get { return RC.GetStr("PRM_WARNING"); } }

        [NotNull]
        public static string PRM_WATER { get { return RC.GetStr("PRM_WATER"); } }

        [NotNull]
        public static string PRM_WATER_DMG { get { return RC.GetStr("PRM_WATER_DMG"); } }

        [NotNull]
        public static string PRM_WATER_FEED_PLUGGED { get { return RC.GetStr("PRM_WATER_FEED_PLUGGED"); } }

        [NotNull]
        public static string PRM_WATER_HEATER { get { return RC.GetStr("PRM_WATER_HEATER"); } }

        [NotNull]
        public static string PRM_WATER_HEATER_DRAINED { get { return RC.GetStr("PRM_WATER_HEATER_DRAINED"); } }

        [NotNull]
        public static string PRM_WATER_HEATER_MISSING { get { return RC.GetStr("PRM_WATER_HEATER_MISSING"); } }

        [NotNull]
        public static string PRM_WATER_LEAK { get { return RC.GetStr("PRM_WATER_LEAK"); } }

        [NotNull]
        public static string PRM_WATER_LINES_DRAINED { get { return RC.GetStr("PRM_WATER_LINES_DRAINED"); } }

        [NotNull]
        public static string PRM_WATER_METER { get { return RC.GetStr("PRM_WATER_METER"); } }

        [NotNull]
        public static string PRM_WATER_OFF { get { return RC.GetStr("PRM_WATER_OFF"); } }

        [NotNull]
        public static string PRM_WATER_SUPPLY { get { return RC.GetStr("PRM_WATER_SUPPLY"); } }

        [NotNull]
        public static string PRM_WELL_DRAINED { get { return RC.GetStr("PRM_WELL_DRAINED"); } }

        [NotNull]
        public static string PRM_WINDOW_LOCKS { get { return RC.GetStr("PRM_WINDOW_LOCKS"); } }

        [NotNull]
        public static string PRM_WINDOWS { get { return RC.GetStr("PRM_WINDOWS"); } }

        [NotNull]
        public static string PRM_WINDOWS_BOARDED { get { return RC.GetStr("PRM_WINDOWS_BOARDED"); } }

        [NotNull]
        public static string PRM_WINTERIZATION { get { return RC.GetStr("PRM_WINTERIZATION"); } }

        [NotNull]
        public static string PRM_WINTERIZED { get { return RC.GetStr("PRM_WINTERIZED"); } }

        [NotNull]
        public static string PRM_WIRING { get { return RC.GetStr("PRM_WIRING"); } }

        [NotNull]
        public static string PRM_YARD_MAINTAINED { get { return RC.GetStr("PRM_YARD_MAINTAINED"); } }

        [NotNull]
        public static string PRM_YES_EXPLAIN { get { return RC.GetStr("PRM_YES_EXPLAIN"); } }

        [NotNull]
        public static string PRM_YES_ITEMS_LOC { get { return RC.GetStr("PRM_YES_ITEMS_LOC"); } }

        [NotNull]
        public static string PRM_YES_LOC { get { return RC.GetStr("PRM_YES_LOC"); } }

        /// <summary>
        /// Not every member uses the PRM_ prefix. From here on the keys use other stems, but the
        /// getter shape and the rule that key equals name still hold.
        /// </summary>
        [NotNull]
        public static string PROCESSING_SMARTOBJECTS { get { return RC.GetStr("PROCESSING_SMARTOBJECTS"); } }

        [NotNull]
        public static string PROFILE_CODE { get { return RC.GetStr("PROFILE_CODE"); } }

        /// <summary>
        /// This is a method rather than a property because it takes an argument. arg0 is wrapped in
        /// a one-element object array, so PROFILE_DOESNT_ALLOW_MODIFYING_LIST(x) calls RC.GetStr
        /// with this key and { x }. A new array is allocated on each call. Because the parameter is
        /// typed object, a value type passed in, such as an int, is boxed.
        /// </summary>
        [NotNull]
        public static string PROFILE_DOESNT_ALLOW_MODIFYING_LIST([NotNull] object arg0)
            {
            // The array is built inline at each call, so no argument from one call is kept for the
            // next. Passing the same argument twice simply produces two independent lookups.
            return RC.GetStr("PROFILE_DOESNT_ALLOW_MODIFYING_LIST", new object[] { arg0 });
            }

        /// <summary>
        /// This sits among argument-taking PROFILE_ members but takes none, so callers read it as a
        /// property without parentheses. Adding a parameter later would turn it into a method and
        /// break every existing call site.
        /// </summary>
        [NotNull]
        public static string PROFILE_NOT_AVAILABLE { get { return RC.GetStr("PROFILE_NOT_AVAILABLE"); } }

        /// <summary>
        /// PROFILE_NOT_INSTALLED and PROFILE_NOT_INSTALLED_ON_REMOTE_SERVER are two keys rather
        /// than one key with a flag. A caller picks local or remote wording by calling the matching
        /// method. Both take the same single argument.
        /// </summary>
        [NotNull]
        public static string PROFILE_NOT_INSTALLED([NotNull] object arg0)
            {
            return RC.GetStr("PROFILE_NOT_INSTALLED", new object[] { arg0 });
            }

        /// <summary>
        /// The argument travels as element 0 of a fresh array, the same as in
        /// PROFILE_NOT_INSTALLED. Code that switches between the two methods passes the same value,
        /// only under a different key.
        /// </summary>
        [NotNull]
        public static string PROFILE_NOT_INSTALLED_ON_REMOTE_SERVER([NotNull] object arg0)
            {
            return RC.GetStr("PROFILE_NOT_INSTALLED_ON_REMOTE_SERVER", new object[] { arg0 });
            }

        [NotNull]
        public static string PROFILE_SETTINGS_NOT_FOUND { get { return RC.GetStr("PROFILE_SETTINGS_NOT_FOUND"); } }

        /// <summary>
        /// PROFIT_DESC is the argument-free member of a pair. PROFIT_DESC_AND_PCT below uses a
        /// different key and takes one value, so callers choose by whether they have a value to
        /// supply.
        /// </summary>
        [NotNull]
        public static string PROFIT_DESC { get { return RC.GetStr("PROFIT_DESC"); } }

        /// <summary>
        /// With one argument, PROFIT_DESC_AND_PCT(v) sends the key "PROFIT_DESC_AND_PCT" and the
        /// array { v }. The value is passed as an object, unchanged, so any conversion or rounding
        /// of v has to be done by the caller before the call.
        /// </summary>
        [NotNull]
        public static string PROFIT_DESC_AND_PCT([NotNull] object arg0)
            {
            return RC.GetStr("PROFIT_DESC_AND_PCT", new object[] { arg0 });
            }

        [NotNull]
        public static string PROFIT_SCHEDULE { get { return RC.GetStr("PROFIT_SCHEDULE"); } }

        [NotNull]
        public static string PROGRAM_UPDATE_MUST_RUN_BEFORE_DATA_UPDATES { get { return RC.GetStr("PROGRAM_UPDATE_MUST_RUN_BEFORE_DATA_UPDATES"); } }

        [NotNull]
        public static string PROGRESS_REPORT { get { return RC.GetStr("PROGRESS_REPORT"); } }

        /// <summary>
        /// The digit belongs to the key text and cannot start a C# identifier. That is only
        /// possible here because it follows the PROJ_AS_ prefix, and the property still has no
        /// parameter for a width.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_8_FOOT_WIDER { get { return RC.GetStr("PROJ_AS_8_FOOT_WIDER"); } }

        /// <summary>
        /// This is the only member whose key differs from its name. The key contains '&gt;', which
        /// a C# identifier cannot hold, so the property has a different spelling. Searching the
        /// code for the key by the property name will miss this member, and renaming the property
        /// never changes the key.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_ADD_EDIT_LN_LT_LN { get { return RC.GetStr("PROJ_AS_ADD_EDIT_LN_>_LN"); } }

        [NotNull]
        public static string PROJ_AS_ALL_PTS_SAME { get { return RC.GetStr("PROJ_AS_ALL_PTS_SAME"); } }

        [NotNull]
        public static string PROJ_AS_BLOCK_FOUNDATION { get { return RC.GetStr("PROJ_AS_BLOCK_FOUNDATION"); } }

        /// <summary>
        /// This is the only three-argument member here. The arguments enter the array in
        /// declaration order, so PROJ_AS_CODE_VIOL(a, b, c) passes { a, b, c }, and swapping two
        /// arguments at a call site swaps their positions in what RC.GetStr receives. All three are
        /// marked [NotNull], but nothing here checks them before passing them on.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_CODE_VIOL([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
            {
            // The array length always equals the parameter count, which is three here. Adding or
            // removing a parameter changes the length of what RC.GetStr receives for this key.
            return RC.GetStr("PROJ_AS_CODE_VIOL", new object[] { arg0, arg1, arg2 });
            }

        [NotNull]
        public static string PROJ_AS_CONCRETE_FOUNDATION { get { return RC.GetStr("PROJ_AS_CONCRETE_FOUNDATION"); } }

        [NotNull]
        public static string PROJ_AS_CONT_XPERT { get { return RC.GetStr("PROJ_AS_CONT_XPERT"); } }

        [NotNull]
        public static string PROJ_AS_CROSS_SECTION_SHOWN { get { return RC.GetStr("PROJ_AS_CROSS_SECTION_SHOWN"); } }

        /// <summary>
        /// PROJ_AS_CROSSBRIDGING and PROJ_AS_CROSS_SECTION_SHOWN share a stem but are separate
        /// keys. The underscore is part of the key text, so dropping or adding one selects another
        /// entry.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_CROSSBRIDGING { get { return RC.GetStr("PROJ_AS_CROSSBRIDGING"); } }

        [NotNull]
        public static string PROJ_AS_CUTOUT_LARGER { get { return RC.GetStr("PROJ_AS_CUTOUT_LARGER"); } }

        [NotNull]
        public static string PROJ_AS_DOOR_OPENING { get { return RC.GetStr("PROJ_AS_DOOR_OPENING"); } }

        [NotNull]
        public static string PROJ_AS_DRYWALL { get { return RC.GetStr("PROJ_AS_DRYWALL"); } }

        /// <summary>
        /// PROJ_AS_DRYWALL_XPERT is a key separate from PROJ_AS_DRYWALL, in the same way that
        /// PROJ_AS_CONT_XPERT stands alone. Each suffix selects its own entry, and none is built
        /// from the other at run time.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_DRYWALL_XPERT { get { return RC.GetStr("PROJ_AS_DRYWALL_XPERT"); } }

        [NotNull]
        public static string PROJ_AS_END_WALL { get { return RC.GetStr("PROJ_AS_END_WALL"); } }

        [NotNull]
        public static string PROJ_AS_EXTERIOR_FOOTING { get { return RC.GetStr("PROJ_AS_EXTERIOR_FOOTING"); } }

        /// <summary>
        /// This last entry keeps the same getter shape as the rest. A new entry needs a property
        /// whose key literal is the name RC.GetStr is to look up. When the text takes values, use a
        /// method that wraps those values in an object array in parameter order.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_FLOOR_AREA_DESC { get { return RC.GetStr("PROJ_AS_FLOOR_AREA_DESC"); } }

        }
    }
