/*
 * Maps fixed text keys to static members of XVRS; each member hands its key to XVRC.GetStr and
 * returns that call's result unchanged. Members with no arguments are read-only properties.
 * Members that take arguments are methods that pack those values, in order, into a new object
 * array and pass it with the key. The class has no fields, so nothing is cached, no member depends
 * on another, and every read calls XVRC.GetStr again. Member names follow the key text, with most
 * punctuation spelled out as words and a leading underscore where the key opens with a digit,
 * underscore or placeholder.
 */
namespace Ixrerio.Data.XVRes
{
    /// <summary>
    /// Declared static and given no fields, so there is no instance to create and no shared state
    /// to set up before use. The NotNull attribute on each member marks its result as non-null, but
    /// nothing here checks the value that comes back; that promise rests entirely on XVRC.GetStr.
    /// </summary>
    public static class XVRS
    {
        /// <summary>
        /// The key keeps its outer parentheses, which a C# identifier cannot hold, so the name
        /// drops them; a lookup for the same words without parentheses would be a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BASED_ON_SHELLED_CORN {
              get {
                 return XVRC.GetStr("(BASED_ON_SHELLED_CORN)");
              }
        }

        /// <summary>
        /// Its key differs from the one below only by the word NOT, so editing one entry's text
        /// never changes the other.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SQFT_IS_IN_ADDITION_TO_PRIMARY_STRUCTURE {
              get {
                 // The parentheses in the literal are part of the key; the property name carries
                 // only the words between them.
                 return XVRC.GetStr("(SQFT_IS_IN_ADDITION_TO_PRIMARY_STRUCTURE)");
              }
        }

        /// <summary>
        /// Counterpart of SQFT_IS_IN_ADDITION_TO_PRIMARY_STRUCTURE; a caller choosing between the
        /// two picks a different key, not a flag passed to a shared one.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SQFT_IS_NOT_IN_ADDITION_TO_PRIMARY_STRUCTURE {
              get {
                 return XVRC.GetStr("(SQFT_IS_NOT_IN_ADDITION_TO_PRIMARY_STRUCTURE)");
              }
        }

        /// <summary>
        /// The name starts with _0 because an identifier may not start with a digit, and 0 marks
        /// that the key's {0} slot comes first; the slot sits inside the key's parentheses.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0_SqDOT_FtDOT([Core.Sys.NotNull] object arg0)
        {
          // The literal is the whole key, including the {0} item in .NET composite-format syntax,
          // so the first element of the array goes in that position.
          string str = "_({0}_Sq._Ft.)";
          // A new one-slot array is built on every call, so two callers never share it; for arg0 =
          // 250 the call that follows is XVRC.GetStr(str, { 250 }).
          object[] objArray1 = new object[1];
          objArray1[0] = arg0;
          // A null arg0 is stored in the array as is, since the NotNull mark on the parameter is
          // not checked in this method; how a null is treated depends on XVRC.GetStr.
          return XVRC.GetStr(str, objArray1);
        }

        /// <summary>
        /// The key both starts and ends with an underscore, and the name copies both, so it stays
        /// apart from any plain AND key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _AND_ {
              get {
                 return XVRC.GetStr("_AND_");
              }
        }

        /// <summary>
        /// The key text ends in a closing parenthesis that no identifier could hold, so the
        /// literal, not the name, is the reference for the exact key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _EACH {
              get {
                 return XVRC.GetStr("_EACH)");
              }
        }

        /// <summary>
        /// DOT in the name stands for the period that closes the key; the leading underscore is the
        /// key's own first character.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("_IS_INVALID.");
              }
        }

        /// <summary>
        /// The key ends with a closing parenthesis, while the key of _SQDOT_FTDOT_ below ends with
        /// an underscore; the two names differ only by that trailing underscore, and picking one
        /// picks a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _SQDOT_FTDOT {
              get {
                 return XVRC.GetStr("_SQ._FT.)");
              }
        }

        /// <summary>
        /// Trailing underscore in both name and key marks this as the underscore-ended variant of
        /// the _SQ._FT. text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _SQDOT_FTDOT_ {
              get {
                 return XVRC.GetStr("_SQ._FT._");
              }
        }

        /// <summary>
        /// The apostrophe in ARCHITECT'S cannot appear in an identifier, so the name drops it; {0}
        /// opens the key, hence the leading underscore and 0.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0_FOR_ARCHITECTS_FEES([Core.Sys.NotNull] object arg0) {
              // With arg0 = "10%" the call below passes this key together with the array { "10%"
              // }.
              string xvStr = "{0}_FOR_ARCHITECT'S_FEES";
              // Collection-initializer form; it yields the same one-element array as the
              // element-by-element assignment in _0_SqDOT_FtDOT.
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// NEWLINE in the key is plain text, not a line break, and the key keeps the hyphen in
        /// NON-DUPLICATE that the name replaces with an underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0_IS_A_DUPLICATE_NAMEDOTNEWLINEPLEASE_ENTER_A_NON_DUPLICATE_NAMEDOT([Core.Sys.NotNull] object arg0) {
              // {0} opens the key, so the caller's value lands before IS_A_DUPLICATE_NAME; any
              // further array element would have no slot to fill.
              string xvStr = "{0}_IS_A_DUPLICATE_NAME.NEWLINEPLEASE_ENTER_A_NON-DUPLICATE_NAME.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// One slot, one argument: the _0_ prefix of the name marks that the key begins with {0}.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0_IS_A_REQUIRED_FIELD([Core.Sys.NotNull] object arg0) {
              string xvStr = "{0}_IS_A_REQUIRED_FIELD";
              // For arg0 = "City" the array passed is { "City" }; the key text itself stays fixed.
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Method form of the missing-from-hierarchy message;
        /// ELDAVIO_IS_MISSING_FROM_THE_ITEM_HIERARCHY near the end is a fixed-text property with no
        /// slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0_IS_MISSING_FROM_THE_ITEM_HIERARCHY([Core.Sys.NotNull] object arg0) {
              string xvStr = "{0}_IS_MISSING_FROM_THE_ITEM_HIERARCHY";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The words GREATER_THAN_ZERO are fixed text; no limit value is passed, only the subject
        /// that fills {0}.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0_MUST_BE_GREATER_THAN_ZERO([Core.Sys.NotNull] object arg0) {
              string xvStr = "{0}_MUST_BE_GREATER_THAN_ZERO";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Here 0 is literal key text, not a placeholder: the key starts with 0%, so this is a
        /// property taking no argument, unlike the _0_ methods above it.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0PERCENT_FOR_OVERHEAD_AND_PROFIT {
              get {
                 // PERCENT in the name stands for the % sign that follows the literal 0 in the
                 // key.
                 return XVRC.GetStr("0%_FOR_OVERHEAD_AND_PROFIT");
              }
        }

        /// <summary>
        /// Same literal 0% opening as the overhead entry; these two keys differ only in their last
        /// word.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _0PERCENT_FOR_PERMITS {
              get {
                 return XVRC.GetStr("0%_FOR_PERMITS");
              }
        }

        /// <summary>
        /// The key is the single digit 1; the underscore prefix exists only because an identifier
        /// cannot begin with a digit.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _1 {
              get {
                 return XVRC.GetStr("1");
              }
        }

        /// <summary>
        /// DOT stands for the decimal point, so the key is 1.5; _2DOT5 and _3DOT5 follow the same
        /// pattern.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _1DOT5 {
              get {
                 return XVRC.GetStr("1.5");
              }
        }

        /// <summary>
        /// The key joins 1.5 and BATH with an underscore; it is a separate key from _1DOT5, not
        /// built from it.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _1DOT5_BATH {
              get {
                 return XVRC.GetStr("1.5_BATH");
              }
        }

        /// <summary>
        /// The slash in the key 1/2 cannot appear in an identifier and becomes an underscore, so
        /// _1_2 and _1_1_2 look alike but hand over different keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _1_2 {
              get {
                 return XVRC.GetStr("1/2");
              }
        }

        /// <summary>
        /// Slash-bearing counterpart of _1DOT5_BATH; the two keys write the half differently and
        /// are looked up separately.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _1_2_BATH {
              get {
                 return XVRC.GetStr("1/2_BATH");
              }
        }

        /// <summary>
        /// The key is 1_1/2: its first underscore is real and its second stands for a slash, which
        /// the name cannot show, so the literal is the reference.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _1_1_2 {
              get {
                 return XVRC.GetStr("1_1/2");
              }
        }

        /// <summary>
        /// Digits and words in one key; the leading underscore again only satisfies the identifier
        /// rule.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _10_OR_MORE {
              get {
                 return XVRC.GetStr("10_OR_MORE");
              }
        }

        /// <summary>
        /// Plain digit key; among the single-digit members only 1, 2, 3, 4, 8 and 9 are defined.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _2 {
              get {
                 return XVRC.GetStr("2");
              }
        }

        [Core.Sys.NotNull]
        static public string _2DOT5 {
              get {
                 return XVRC.GetStr("2.5");
              }
        }

        /// <summary>
        /// The hyphen and percent sign in 20-50% become an underscore and PERCENT;
        /// LESS_THAN_20PERCENT and MORE_THAN_50PERCENT use keys of the same form.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _20_50PERCENT {
              get {
                 return XVRC.GetStr("20-50%");
              }
        }

        [Core.Sys.NotNull]
        static public string _3 {
              get {
                 return XVRC.GetStr("3");
              }
        }

        /// <summary>
        /// Decimal key 3.5, spelled with DOT like the 1.5 and 2.5 members.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _3DOT5 {
              get {
                 return XVRC.GetStr("3.5");
              }
        }

        /// <summary>
        /// Slash key 3/4; its BATH variant below is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _3_4 {
              get {
                 return XVRC.GetStr("3/4");
              }
        }

        /// <summary>
        /// Key 3/4_BATH, parallel to 1/2_BATH and 1.5_BATH.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _3_4_BATH {
              get {
                 return XVRC.GetStr("3/4_BATH");
              }
        }

        /// <summary>
        /// Plain digit key 4.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _4 {
              get {
                 return XVRC.GetStr("4");
              }
        }

        /// <summary>
        /// Plain digit key 8; no members exist for 5, 6 or 7, so adding one means a new property
        /// and a matching key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string _8 {
              get {
                 return XVRC.GetStr("8");
              }
        }

        [Core.Sys.NotNull]
        static public string _9 {
              get {
                 return XVRC.GetStr("9");
              }
        }

        /// <summary>
        /// Full-word quality label; ABOVE_AVERAGE_QUALITY_ABBREV below is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ABOVE_AVERAGE {
              get {
                 return XVRC.GetStr("ABOVE_AVERAGE");
              }
        }

        /// <summary>
        /// The same full-name and ABBREV pairing appears for ECONOMY, CUSTOM, PREMIUM and STANDARD,
        /// while MINIMAL_FINISH has only the ABBREV form here.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ABOVE_AVERAGE_QUALITY_ABBREV {
              get {
                 return XVRC.GetStr("ABOVE_AVERAGE_QUALITY_ABBREV");
              }
        }

        /// <summary>
        /// {0} sits just before the closing colon; arg0 = 2 passes this key with { 2 }.
        /// BELOW_GRADE_LEVEL_0COLON has the same shape.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ABOVE_GRADE_LEVEL_0COLON([Core.Sys.NotNull] object arg0) {
              string xvStr = "ABOVE_GRADE_LEVEL_{0}:";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// ABOVE_GRADE_ROOM and BELOW_GRADE_ROOM differ only in their first word and are separate
        /// keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ABOVE_GRADE_ROOM {
              get {
                 return XVRC.GetStr("ABOVE_GRADE_ROOM");
              }
        }

        [Core.Sys.NotNull]
        static public string ADD {
              get {
                 return XVRC.GetStr("ADD");
              }
        }

        /// <summary>
        /// Progress-style text with no value slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ADDING_ADDITIONAL_LABOR {
              get {
                 return XVRC.GetStr("ADDING_ADDITIONAL_LABOR");
              }
        }

        [Core.Sys.NotNull]
        static public string ADDING_USER_DEFINED_ADDITIONAL_FEATURES {
              get {
                 return XVRC.GetStr("ADDING_USER_DEFINED_ADDITIONAL_FEATURES");
              }
        }

        /// <summary>
        /// ADDITION and ADDITIONAL_ are distinct keys; one is not a prefix lookup of the other.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ADDITION {
              get {
                 return XVRC.GetStr("ADDITION");
              }
        }

        /// <summary>
        /// The trailing underscore is part of the key, and the name keeps it so ADDITIONAL_ cannot
        /// collide with a key lacking it.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ADDITIONAL_ {
              get {
                 return XVRC.GetStr("ADDITIONAL_");
              }
        }

        [Core.Sys.NotNull]
        static public string ADDITIONAL_FEATURES {
              get {
                 return XVRC.GetStr("ADDITIONAL_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string ADDITIONAL_FIREPLACE_OPTIONS {
              get {
                 return XVRC.GetStr("ADDITIONAL_FIREPLACE_OPTIONS");
              }
        }

        [Core.Sys.NotNull]
        static public string ADDITIONAL_INTERIOR_UPGRADES {
              get {
                 return XVRC.GetStr("ADDITIONAL_INTERIOR_UPGRADES");
              }
        }

        /// <summary>
        /// NUMBER in the name stands for the # sign at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ADDITIONAL_OCCUPANCY_NUMBER {
              get {
                 return XVRC.GetStr("ADDITIONAL_OCCUPANCY_#");
              }
        }

        /// <summary>
        /// Same # ending as ADDITIONAL_OCCUPANCY_NUMBER; only the middle word differs.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ADDITIONAL_USE_NUMBER {
              get {
                 return XVRC.GetStr("ADDITIONAL_USE_#");
              }
        }

        [Core.Sys.NotNull]
        static public string ADDITIONAL_USES {
              get {
                 return XVRC.GetStr("ADDITIONAL_USES");
              }
        }

        /// <summary>
        /// NEWLINE here is literal key text after an underscore; CITY_, STATE_, STREET_, ZIP_ and
        /// the other _IS_INVALID_NEWLINE members share this ending.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ADDRESS_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("ADDRESS_IS_INVALID_NEWLINE");
              }
        }

        /// <summary>
        /// Trailing underscore is part of the key; COMMERCIAL_, RESIDENTIAL_ and
        /// MANUFACTURED_HOMES_ are built the same way.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AGRICULTURAL_ {
              get {
                 return XVRC.GetStr("AGRICULTURAL_");
              }
        }

        [Core.Sys.NotNull]
        static public string AIR_CONDITIONING {
              get {
                 return XVRC.GetStr("AIR_CONDITIONING");
              }
        }

        /// <summary>
        /// 100 is fixed text inside the key, with PERCENT standing for %; the limit is not a
        /// parameter.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AIR_CONDITIONING_SYSTEMS_GREATER_THAN_100PERCENT {
              get {
                 return XVRC.GetStr("AIR_CONDITIONING_SYSTEMS_GREATER_THAN_100%");
              }
        }

        /// <summary>
        /// One-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ALL {
              get {
                 return XVRC.GetStr("ALL");
              }
        }

        [Core.Sys.NotNull]
        static public string ALTERNATIVE_ENERGY {
              get {
                 return XVRC.GetStr("ALTERNATIVE_ENERGY");
              }
        }

        [Core.Sys.NotNull]
        static public string AMOUNT {
              get {
                 return XVRC.GetStr("AMOUNT");
              }
        }

        /// <summary>
        /// Each double underscore in the name stands for a comma and underscore in the key, and the
        /// &amp; between CABINETRY and COUNTERTOPS is dropped from the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLIANCES__CABINETRY_AND_COUNTERTOPS__OTHER_FEATURES {
              get {
                 return XVRC.GetStr("APPLIANCES,_CABINETRY_&_COUNTERTOPS,_OTHER_FEATURES");
              }
        }

        /// <summary>
        /// DOTDOTDOT stands for the three periods ending the key; common fixtures has only this
        /// dotted form, unlike foundation, room count, structure and style.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_COMMON_FIXTURES_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("APPLYING_COMMON_FIXTURES_DEFAULTS...");
              }
        }

        /// <summary>
        /// General form with no subject word; the subject-specific APPLYING_ members are separate
        /// keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_DEFAULTS {
              get {
                 return XVRC.GetStr("APPLYING_DEFAULTS");
              }
        }

        /// <summary>
        /// Undotted form; the member below adds the three periods and is a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_FOUNDATION_DEFAULTS {
              get {
                 return XVRC.GetStr("APPLYING_FOUNDATION_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of APPLYING_FOUNDATION_DEFAULTS; changing the text of one leaves the other
        /// as it was.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_FOUNDATION_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("APPLYING_FOUNDATION_DEFAULTS...");
              }
        }

        /// <summary>
        /// Undotted form of the room count entry.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_ROOM_COUNT_DEFAULTS {
              get {
                 return XVRC.GetStr("APPLYING_ROOM_COUNT_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of APPLYING_ROOM_COUNT_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_ROOM_COUNT_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("APPLYING_ROOM_COUNT_DEFAULTS...");
              }
        }

        /// <summary>
        /// Structural options, like common fixtures, appear only in the dotted form.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_STRUCTURAL_OPTIONS_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("APPLYING_STRUCTURAL_OPTIONS_DEFAULTS...");
              }
        }

        /// <summary>
        /// Undotted form of the structure entry.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_STRUCTURE_DEFAULTS {
              get {
                 return XVRC.GetStr("APPLYING_STRUCTURE_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of APPLYING_STRUCTURE_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_STRUCTURE_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("APPLYING_STRUCTURE_DEFAULTS...");
              }
        }

        /// <summary>
        /// Undotted form of the style entry.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_STYLE_DEFAULTS {
              get {
                 return XVRC.GetStr("APPLYING_STYLE_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of APPLYING_STYLE_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string APPLYING_STYLE_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("APPLYING_STYLE_DEFAULTS...");
              }
        }

        /// <summary>
        /// The apostrophe in ARCHITECT'S is dropped from the name, as in _0_FOR_ARCHITECTS_FEES.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ARCHITECTS_FEES_SCHEDULE {
              get {
                 return XVRC.GetStr("ARCHITECT'S_FEES_SCHEDULE");
              }
        }

        /// <summary>
        /// The key wraps UPGRADES_ONLY in parentheses that the name omits.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AS_BUILT_UPGRADES_ONLY {
              get {
                 return XVRC.GetStr("AS_BUILT_(UPGRADES_ONLY)");
              }
        }

        /// <summary>
        /// The key is identical to the member name, _MSG suffix included.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AS_BUILT_WORKSHEET_INSTRUCTIONS_MSG {
              get {
                 return XVRC.GetStr("AS_BUILT_WORKSHEET_INSTRUCTIONS_MSG");
              }
        }

        /// <summary>
        /// Key identical to the name; its companion AS_BUILT_WORKSHEET_INSTRUCTIONS_MSG is a
        /// separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AS_BUILT_WORKSHEET_NOTE {
              get {
                 return XVRC.GetStr("AS_BUILT_WORKSHEET_NOTE");
              }
        }

        /// <summary>
        /// Fixed message with no slot for which structure is incomplete.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AT_LEAST_ONE_AUXILIARY_STRUCTURE_IS_NOT_COMPLETE {
              get {
                 return XVRC.GetStr("AT_LEAST_ONE_AUXILIARY_STRUCTURE_IS_NOT_COMPLETE");
              }
        }

        /// <summary>
        /// Key identical to the name; no piece of equipment is passed in.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AT_LEAST_ONE_FIXTURE_OR_PIECE_OF_EQUIPMENT_MUST_BE_SELECTED_FOR_GRAIN_LEG_ELEVATOR {
              get {
                 return XVRC.GetStr("AT_LEAST_ONE_FIXTURE_OR_PIECE_OF_EQUIPMENT_MUST_BE_SELECTED_FOR_GRAIN_LEG_ELEVATOR");
              }
        }

        /// <summary>
        /// Same AT_LEAST_ONE_ opening as the auxiliary-structure message, with WINDOW_ITEM in place
        /// of the structure.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AT_LEAST_ONE_WINDOW_ITEM_IS_NOT_COMPLETE {
              get {
                 return XVRC.GetStr("AT_LEAST_ONE_WINDOW_ITEM_IS_NOT_COMPLETE");
              }
        }

        /// <summary>
        /// Single-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED {
              get {
                 return XVRC.GetStr("ATTACHED");
              }
        }

        /// <summary>
        /// The key ends in an underscore with nothing to fill; ATTACHED_BUILDING_0 below puts a {0}
        /// slot in that position and takes the caller's value.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_ {
              get {
                 return XVRC.GetStr("ATTACHED_BUILDING_");
              }
        }

        /// <summary>
        /// For arg0 = 3 the array passed is { 3 }, and {0} sits at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The key has two underscores after the colon, and the name's COLON__ keeps both, so the
        /// literal and the name line up here.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON__LENGTH_AND_WIDTH_DO_NOT_MATCH_TOTAL_SQUARE_FOOTAGEDOT([Core.Sys.NotNull] object arg0) {
              // The final period is part of the key and appears as DOT in the name.
              string xvStr = "ATTACHED_BUILDING_{0}:__LENGTH_AND_WIDTH_DO_NOT_MATCH_TOTAL_SQUARE_FOOTAGE.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same ATTACHED_BUILDING_{0}: opening as its neighbours; only the fixed text after the
        /// colon changes.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON__TOTAL_SQUARE_FOOTAGE_DOES_NOT_EQUAL_SUMMED_SQUARE_FOOTAGES_OF_USES_IN_BUILDINGDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:__TOTAL_SQUARE_FOOTAGE_DOES_NOT_EQUAL_SUMMED_SQUARE_FOOTAGES_OF_USES_IN_BUILDING.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// One slot only; which measurement is invalid is fixed by the key, not passed in.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON__TOTAL_SQUARE_FOOTAGE_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:__TOTAL_SQUARE_FOOTAGE_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// arg0 fills {0} after ATTACHED_BUILDING_ and arg1 fills {1} before QUALITY; with (3,
        /// "Retail") the array is { 3, "Retail" }, and swapping the arguments swaps the slots.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_1COLON_QUALITY_IS_INVALIDDOT([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "ATTACHED_BUILDING_{0}:_{1}:_QUALITY_IS_INVALID.";
              // Two-element array in parameter order; its length matches the highest slot index
              // plus one.
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same two-slot shape as the quality message, with SQUARE_FOOTAGE as the fixed tail.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_1COLON_SQUARE_FOOTAGE_IS_INVALIDDOT([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "ATTACHED_BUILDING_{0}:_{1}:_SQUARE_FOOTAGE_IS_INVALID.";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same two-slot shape again, with USE as the fixed tail.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_1COLON_USE_IS_INVALIDDOT([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "ATTACHED_BUILDING_{0}:_{1}:_USE_IS_INVALID.";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// One slot for the building; the PRIMARY_BUILDINGCOLON_BUSHEL_CAPACITY_IS_INVALIDDOT
        /// counterpart further down takes no argument.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_BUSHEL_CAPACITY_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:_BUSHEL_CAPACITY_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Single-slot attached-building form; the primary-building diameter message is a property.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_DIAMETER_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:_DIAMETER_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Single-slot attached-building form for height.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_HEIGHT_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:_HEIGHT_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Single-slot attached-building form for length.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_LENGTH_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:_LENGTH_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Single-slot attached-building form for width; the five measurement messages share this
        /// shape.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_BUILDING_0COLON_WIDTH_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "ATTACHED_BUILDING_{0}:_WIDTH_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// EXT in the name and key are the same text; nothing is expanded.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_EXT_WALL_TYPE {
              get {
                 return XVRC.GetStr("ATTACHED_EXT_WALL_TYPE");
              }
        }

        [Core.Sys.NotNull]
        static public string ATTACHED_STRUCT_ROOF_COVER {
              get {
                 return XVRC.GetStr("ATTACHED_STRUCT_ROOF_COVER");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_STRUCTURE_FLOOR_COVERING {
              get {
                 return XVRC.GetStr("ATTACHED_STRUCTURE_FLOOR_COVERING");
              }
        }

        [Core.Sys.NotNull]
        static public string ATTACHED_STRUCTURE_INTERIOR_WALL_FINISH {
              get {
                 return XVRC.GetStr("ATTACHED_STRUCTURE_INTERIOR_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string ATTACHED_STRUCTURE_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("ATTACHED_STRUCTURE_WALL_MATERIALS");
              }
        }

        /// <summary>
        /// Plural group label, separate from ATTACHED and ATTACHED_BUILDING_.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ATTACHED_STRUCTURES {
              get {
                 return XVRC.GetStr("ATTACHED_STRUCTURES");
              }
        }

        [Core.Sys.NotNull]
        static public string ATTACHED_STRUCUTRE_CEILING_FINISH {
              get {
                 return XVRC.GetStr("ATTACHED_STRUCUTRE_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string ATTACHED_STRUT_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("ATTACHED_STRUT_EXT_WALL_FINISH");
              }
        }

        /// <summary>
        /// COLON stands for the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AUXILIARY_STRUCTURES_TOTALCOLON {
              get {
                 return XVRC.GetStr("AUXILIARY_STRUCTURES_TOTAL:");
              }
        }

        /// <summary>
        /// The slash in WALL/CEILING becomes an underscore in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string AWH_REQUIRED_FOR_WALL_CEILING_FINISH_MESSAGE {
              get {
                 return XVRC.GetStr("AWH_REQUIRED_FOR_WALL/CEILING_FINISH_MESSAGE");
              }
        }

        /// <summary>
        /// The key is BALCONY(IES); the parentheses are dropped from the name, leaving BALCONYIES.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BALCONYIES {
              get {
                 return XVRC.GetStr("BALCONY(IES)");
              }
        }

        /// <summary>
        /// Key identical to the name; the hyphenated BUILT-IN form is a different set of keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BALCONY_BUILT_IN_BENCHES {
              get {
                 return XVRC.GetStr("BALCONY_BUILT_IN_BENCHES");
              }
        }

        [Core.Sys.NotNull]
        static public string BALCONY_MATERIAL {
              get {
                 return XVRC.GetStr("BALCONY_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string BALCONY_OTHER {
              get {
                 return XVRC.GetStr("BALCONY_OTHER");
              }
        }

        [Core.Sys.NotNull]
        static public string BALCONY_RAILING {
              get {
                 return XVRC.GetStr("BALCONY_RAILING");
              }
        }

        /// <summary>
        /// One of several BALCONY_ keys that match their names exactly.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BALCONY_SIZE {
              get {
                 return XVRC.GetStr("BALCONY_SIZE");
              }
        }

        [Core.Sys.NotNull]
        static public string BALCONY_STAIRCASES {
              get {
                 return XVRC.GetStr("BALCONY_STAIRCASES");
              }
        }

        /// <summary>
        /// Parenthesized note in the key is flattened into the name with underscores.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BALCONY_STAIRCASES_ENTER_NUMBER_OF_STAIRCASES {
              get {
                 return XVRC.GetStr("BALCONY_STAIRCASES_(ENTER_NUMBER_OF_STAIRCASES)");
              }
        }

        /// <summary>
        /// Same parenthesized-suffix pattern as the entry above; the two keys share only their
        /// opening words.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BALCONY_STAIRCASES_FOR_ALL_BALCONIES {
              get {
                 return XVRC.GetStr("BALCONY_STAIRCASES_(FOR_ALL_BALCONIES)");
              }
        }

        /// <summary>
        /// Key identical to the name; CONDO_UNIT___BARE_WALLS_IN_ is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BARE_WALLS_IN {
              get {
                 return XVRC.GetStr("BARE_WALLS_IN");
              }
        }

        [Core.Sys.NotNull]
        static public string BASE_MOLDING {
              get {
                 return XVRC.GetStr("BASE_MOLDING");
              }
        }

        /// <summary>
        /// Single-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BASEMENT {
              get {
                 return XVRC.GetStr("BASEMENT");
              }
        }

        [Core.Sys.NotNull]
        static public string BATH {
              get {
                 return XVRC.GetStr("BATH");
              }
        }

        /// <summary>
        /// Double underscores stand for comma-underscore pairs, as in the appliances entry.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATH_FIXTURES__VANITY_CABINETS_AND_TOPS__OTHER_FEATURES {
              get {
                 return XVRC.GetStr("BATH_FIXTURES,_VANITY_CABINETS_AND_TOPS,_OTHER_FEATURES");
              }
        }

        /// <summary>
        /// Triple underscore in the name stands for _/_ in the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATH_FIXTURES___FEATURES {
              get {
                 return XVRC.GetStr("BATH_FIXTURES_/_FEATURES");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATH_VANITY_LIGHTS {
              get {
                 return XVRC.GetStr("BATH_VANITY_LIGHTS");
              }
        }

        /// <summary>
        /// The key is BATHROOM(S), and BATHROOM_PLURAL_UI_NAME is a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOMS {
              get {
                 return XVRC.GetStr("BATHROOM(S)");
              }
        }

        /// <summary>
        /// Triple underscore stands for the _-_ run in the key; every BATHROOM___ member below
        /// follows this pattern.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM___BATHTUBS {
              get {
                 return XVRC.GetStr("BATHROOM_-_BATHTUBS");
              }
        }

        /// <summary>
        /// Same BATHROOM_-_ prefix; only the fixture word changes.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM___BIDETS {
              get {
                 return XVRC.GetStr("BATHROOM_-_BIDETS");
              }
        }

        [Core.Sys.NotNull]
        static public string BATHROOM___COMMODES {
              get {
                 return XVRC.GetStr("BATHROOM_-_COMMODES");
              }
        }

        /// <summary>
        /// NEW_VANITY_FEATURES also exists without the BATHROOM_-_ prefix, as a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM___NEW_VANITY_FEATURES {
              get {
                 return XVRC.GetStr("BATHROOM_-_NEW_VANITY_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string BATHROOM___OTHER {
              get {
                 return XVRC.GetStr("BATHROOM_-_OTHER");
              }
        }

        [Core.Sys.NotNull]
        static public string BATHROOM___SEPARATE_SHOWERS {
              get {
                 return XVRC.GetStr("BATHROOM_-_SEPARATE_SHOWERS");
              }
        }

        /// <summary>
        /// SINKS also has a plain key of its own further down.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM___SINKS {
              get {
                 return XVRC.GetStr("BATHROOM_-_SINKS");
              }
        }

        [Core.Sys.NotNull]
        static public string BATHROOM___VANITY_CABINETRY {
              get {
                 return XVRC.GetStr("BATHROOM_-_VANITY_CABINETRY");
              }
        }

        /// <summary>
        /// Same BATHROOM_-_ pattern; VANITY_TOPS also exists as a plain key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM___VANITY_TOPS {
              get {
                 return XVRC.GetStr("BATHROOM_-_VANITY_TOPS");
              }
        }

        /// <summary>
        /// Key identical to the name; compare FAMILY_ROOM_PLURAL_UI_NAME.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM_PLURAL_UI_NAME {
              get {
                 return XVRC.GetStr("BATHROOM_PLURAL_UI_NAME");
              }
        }

        /// <summary>
        /// Key identical to the name; KITCHEN_UPGRADES is its kitchen counterpart.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHROOM_UPGRADES {
              get {
                 return XVRC.GetStr("BATHROOM_UPGRADES");
              }
        }

        /// <summary>
        /// Singular form; BATHTUBS below is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHTUB {
              get {
                 return XVRC.GetStr("BATHTUB");
              }
        }

        /// <summary>
        /// Plural counterpart of BATHTUB.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BATHTUBS {
              get {
                 return XVRC.GetStr("BATHTUBS");
              }
        }

        /// <summary>
        /// Single-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BEDROOM {
              get {
                 return XVRC.GetStr("BEDROOM");
              }
        }

        /// <summary>
        /// Mirror of ABOVE_GRADE_LEVEL_0COLON: the level value goes into {0} just before the colon.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BELOW_GRADE_LEVEL_0COLON([Core.Sys.NotNull] object arg0) {
              string xvStr = "BELOW_GRADE_LEVEL_{0}:";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string BELOW_GRADE_ROOM {
              get {
                 return XVRC.GetStr("BELOW_GRADE_ROOM");
              }
        }

        /// <summary>
        /// Singular form; BIDETS below is separate.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BIDET {
              get {
                 return XVRC.GetStr("BIDET");
              }
        }

        [Core.Sys.NotNull]
        static public string BIDETS {
              get {
                 return XVRC.GetStr("BIDETS");
              }
        }

        /// <summary>
        /// Single-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BILLING {
              get {
                 return XVRC.GetStr("BILLING");
              }
        }

        /// <summary>
        /// Two sentences in one key with literal NEWLINE between them; the two periods appear as
        /// DOT in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BLANK_ADDITION_NAMES_ARE_NOT_ALLOWEDDOTNEWLINEPLEASE_ENTER_A_NAMEDOT {
              get {
                 return XVRC.GetStr("BLANK_ADDITION_NAMES_ARE_NOT_ALLOWED.NEWLINEPLEASE_ENTER_A_NAME.");
              }
        }

        /// <summary>
        /// Both names start with BUILT_IN, but this key uses underscores while BUILT_IN's key uses
        /// a hyphen.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BUILT_IN_AB {
              get {
                 return XVRC.GetStr("BUILT_IN_AB");
              }
        }

        /// <summary>
        /// The key is BUILT-IN; the hyphen cannot be in an identifier, so the name uses an
        /// underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BUILT_IN {
              get {
                 return XVRC.GetStr("BUILT-IN");
              }
        }

        /// <summary>
        /// Hyphenated key with a colon and a trailing underscore, spelled COLON_ in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BUILT_IN_BENCHESCOLON_ {
              get {
                 return XVRC.GetStr("BUILT-IN_BENCHES:_");
              }
        }

        /// <summary>
        /// Plain form with no building prefix or slot, unlike the ATTACHED_BUILDING_ and
        /// PRIMARY_BUILDING: versions.
        /// </summary>
        [Core.Sys.NotNull]
        static public string BUSHEL_CAPACITY_IS_INVALID {
              get {
                 return XVRC.GetStr("BUSHEL_CAPACITY_IS_INVALID");
              }
        }

        /// <summary>
        /// The slash in CABINET/VANITY is an underscore in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CABINET_VANITY_FEATURES {
              get {
                 return XVRC.GetStr("CABINET/VANITY_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string CABINETRY {
              get {
                 return XVRC.GetStr("CABINETRY");
              }
        }

        [Core.Sys.NotNull]
        static public string CABINETS {
              get {
                 return XVRC.GetStr("CABINETS");
              }
        }

        /// <summary>
        /// Progress text; the CALCULATING_ keys have no value slots.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CALCULATING_ARCHITECT_FEES {
              get {
                 return XVRC.GetStr("CALCULATING_ARCHITECT_FEES");
              }
        }

        /// <summary>
        /// The key ends with an underscore and has no slot, so whatever name follows it is not
        /// passed through this member.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CALCULATING_FINAL_VALUATION_FOR_ {
              get {
                 return XVRC.GetStr("CALCULATING_FINAL_VALUATION_FOR_");
              }
        }

        /// <summary>
        /// Undotted form of the results entry.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CALCULATING_RESULTS {
              get {
                 return XVRC.GetStr("CALCULATING_RESULTS");
              }
        }

        /// <summary>
        /// Dotted twin of CALCULATING_RESULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CALCULATING_RESULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("CALCULATING_RESULTS...");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CALCULATING_SUBTOTALS {
              get {
                 return XVRC.GetStr("CALCULATING_SUBTOTALS");
              }
        }

        [Core.Sys.NotNull]
        static public string CALCULATING_THE_QUANTITIES {
              get {
                 return XVRC.GetStr("CALCULATING_THE_QUANTITIES");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CALCULATING_THE_STRUCTURE_VARIABLES {
              get {
                 return XVRC.GetStr("CALCULATING_THE_STRUCTURE_VARIABLES");
              }
        }

        /// <summary>
        /// Country key; USA near the end is its counterpart.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CANADA {
              get {
                 return XVRC.GetStr("CANADA");
              }
        }

        /// <summary>
        /// Single-word key; CANCEL_LOSE_CHANGES_PROMPT is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CANCEL {
              get {
                 return XVRC.GetStr("CANCEL");
              }
        }

        /// <summary>
        /// Key identical to the name, _PROMPT suffix included.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CANCEL_LOSE_CHANGES_PROMPT {
              get {
                 return XVRC.GetStr("CANCEL_LOSE_CHANGES_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string CAR {
              get {
                 return XVRC.GetStr("CAR");
              }
        }

        /// <summary>
        /// Key identical to the name with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CARPET_WAS_INSTALLED_OVER_EXISTING_HARDWOOD {
              get {
                 return XVRC.GetStr("CARPET_WAS_INSTALLED_OVER_EXISTING_HARDWOOD");
              }
        }

        /// <summary>
        /// Single-word key; the CARPORT_ members below are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CARPORT {
              get {
                 return XVRC.GetStr("CARPORT");
              }
        }

        /// <summary>
        /// Carport keys use FLOOR_COVER where DECK uses FLOOR_COVERING, so names in these structure
        /// families are not uniform and each literal must be checked.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CARPORT_CEILING_FINISH {
              get {
                 return XVRC.GetStr("CARPORT_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string CARPORT_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("CARPORT_EXT_WALL_FINISH");
              }
        }

        /// <summary>
        /// FLOOR_COVER form; compare DECK_FLOOR_COVERING.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CARPORT_FLOOR_COVER {
              get {
                 return XVRC.GetStr("CARPORT_FLOOR_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string CARPORT_INT_WALL_FINISH {
              get {
                 return XVRC.GetStr("CARPORT_INT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string CARPORT_ROOF_COVER {
              get {
                 return XVRC.GetStr("CARPORT_ROOF_COVER");
              }
        }

        /// <summary>
        /// Storage space appears only in the carport family.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CARPORT_STORAGE_SPACE {
              get {
                 return XVRC.GetStr("CARPORT_STORAGE_SPACE");
              }
        }

        /// <summary>
        /// WALL_MATERIALS ending shared with deck, garage, greenhouse, porch and sunroom.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CARPORT_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("CARPORT_WALL_MATERIALS");
              }
        }

        /// <summary>
        /// Singular form; CEILING_FINISHES below is separate.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CEILING_FINISH {
              get {
                 return XVRC.GetStr("CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string CEILING_FINISHES {
              get {
                 return XVRC.GetStr("CEILING_FINISHES");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CHAIR_RAIL {
              get {
                 return XVRC.GetStr("CHAIR_RAIL");
              }
        }

        [Core.Sys.NotNull]
        static public string CHANDELIER {
              get {
                 return XVRC.GetStr("CHANDELIER");
              }
        }

        /// <summary>
        /// Plural counterpart of CHANDELIER.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CHANDELIERS {
              get {
                 return XVRC.GetStr("CHANDELIERS");
              }
        }

        /// <summary>
        /// The key ends at ATTACHED with no slot for the object.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CHECK_HERE_TO_INCLUDE_COST_OF_ATTACHED {
              get {
                 return XVRC.GetStr("CHECK_HERE_TO_INCLUDE_COST_OF_ATTACHED");
              }
        }

        [Core.Sys.NotNull]
        static public string CHECK_HERE_TO_INCLUDE_ELECTRICAL_FEATURES {
              get {
                 return XVRC.GetStr("CHECK_HERE_TO_INCLUDE_ELECTRICAL_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string CHECK_HERE_TO_INCLUDE_EXTERIOR_DOORS {
              get {
                 return XVRC.GetStr("CHECK_HERE_TO_INCLUDE_EXTERIOR_DOORS");
              }
        }

        /// <summary>
        /// Longest of the CHECK_HERE_TO_INCLUDE_ keys; all of them match their names exactly.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CHECK_HERE_TO_INCLUDE_INTERIOR_FINISH_OF_OTHER_ATTACHED {
              get {
                 return XVRC.GetStr("CHECK_HERE_TO_INCLUDE_INTERIOR_FINISH_OF_OTHER_ATTACHED");
              }
        }

        [Core.Sys.NotNull]
        static public string CHECK_HERE_TO_INCLUDE_LIGHTING {
              get {
                 return XVRC.GetStr("CHECK_HERE_TO_INCLUDE_LIGHTING");
              }
        }

        /// <summary>
        /// Same _IS_INVALID_NEWLINE ending as the address message.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CITY_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("CITY_IS_INVALID_NEWLINE");
              }
        }

        /// <summary>
        /// COLON here is part of the key text itself, not a : sign, unlike the members whose names
        /// end in COLON.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CITY_PROVINCE_POSTAL_COLON {
              get {
                 return XVRC.GetStr("CITY_PROVINCE_POSTAL_COLON");
              }
        }

        /// <summary>
        /// Same literal COLON word ending as CITY_PROVINCE_POSTAL_COLON.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CITY_STATE_ZIP_COLON {
              get {
                 return XVRC.GetStr("CITY_STATE_ZIP_COLON");
              }
        }

        /// <summary>
        /// _IS_INVALID_NEWLINE ending again; ERROR_MESSAGE_CLAIM_NUMBER is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CLAIM_NUMBER_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("CLAIM_NUMBER_IS_INVALID_NEWLINE");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CLICK_HERE_TO_ADD_ANOTHER_ADDITION {
              get {
                 return XVRC.GetStr("CLICK_HERE_TO_ADD_ANOTHER_ADDITION");
              }
        }

        [Core.Sys.NotNull]
        static public string CLOSE {
              get {
                 return XVRC.GetStr("CLOSE");
              }
        }

        [Core.Sys.NotNull]
        static public string CMC_BATHROOMS {
              get {
                 return XVRC.GetStr("CMC_BATHROOMS");
              }
        }

        [Core.Sys.NotNull]
        static public string CMC_KITCHENS {
              get {
                 return XVRC.GetStr("CMC_KITCHENS");
              }
        }

        /// <summary>
        /// Progress text with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COLLAPSING_THE_LIKE_ITEMS {
              get {
                 return XVRC.GetStr("COLLAPSING_THE_LIKE_ITEMS");
              }
        }

        /// <summary>
        /// ZERO is fixed text, not a value passed in.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COMBINATION_HEATING_AND_AIR_CONDITIONING_VALUES_EQUAL_ZERO {
              get {
                 return XVRC.GetStr("COMBINATION_HEATING_AND_AIR_CONDITIONING_VALUES_EQUAL_ZERO");
              }
        }

        /// <summary>
        /// Trailing underscore is part of the key, as with AGRICULTURAL_.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COMMERCIAL_ {
              get {
                 return XVRC.GetStr("COMMERCIAL_");
              }
        }

        [Core.Sys.NotNull]
        static public string COMMODES {
              get {
                 return XVRC.GetStr("COMMODES");
              }
        }

        [Core.Sys.NotNull]
        static public string COMMON_FIXTURES {
              get {
                 return XVRC.GetStr("COMMON_FIXTURES");
              }
        }

        /// <summary>
        /// Plain form; the two CONDO_UNIT___ variants add a dash and a suffix.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CONDO_UNIT {
              get {
                 return XVRC.GetStr("CONDO_UNIT");
              }
        }

        /// <summary>
        /// Triple underscore stands for _-_, and the key ends with an underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CONDO_UNIT___AS_BUILT_ {
              get {
                 return XVRC.GetStr("CONDO_UNIT_-_AS_BUILT_");
              }
        }

        /// <summary>
        /// Same _-_ pattern; BARE_WALLS_IN also exists as a plain key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CONDO_UNIT___BARE_WALLS_IN_ {
              get {
                 return XVRC.GetStr("CONDO_UNIT_-_BARE_WALLS_IN_");
              }
        }

        [Core.Sys.NotNull]
        static public string CONFIGURATION {
              get {
                 return XVRC.GetStr("CONFIGURATION");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CONFIGURATION_NOT_SELECTED {
              get {
                 return XVRC.GetStr("CONFIGURATION_NOT_SELECTED");
              }
        }

        [Core.Sys.NotNull]
        static public string CONSTRUCTION_CLASS {
              get {
                 return XVRC.GetStr("CONSTRUCTION_CLASS");
              }
        }

        [Core.Sys.NotNull]
        static public string COOLING_SYSTEMS {
              get {
                 return XVRC.GetStr("COOLING_SYSTEMS");
              }
        }

        /// <summary>
        /// Undotted, uncoloned form; the member below adds :_ and is a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COST_BREAKDOWN_FOR_ADDITIONAL_FEATURES {
              get {
                 return XVRC.GetStr("COST_BREAKDOWN_FOR_ADDITIONAL_FEATURES");
              }
        }

        /// <summary>
        /// COLON_ in the name stands for :_ at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COST_BREAKDOWN_FOR_ADDITIONAL_FEATURESCOLON_ {
              get {
                 return XVRC.GetStr("COST_BREAKDOWN_FOR_ADDITIONAL_FEATURES:_");
              }
        }

        /// <summary>
        /// The key holds two ampersands in a row, which the name spells ANDAND.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COST_BREAKDOWN_FOR_EQUIPMENT_ANDAND_FIXTURES {
              get {
                 return XVRC.GetStr("COST_BREAKDOWN_FOR_EQUIPMENT_&&_FIXTURES");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COST_BREAKDOWN_FOR_STRUCTURAL_FEATURES {
              get {
                 return XVRC.GetStr("COST_BREAKDOWN_FOR_STRUCTURAL_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string COUNT {
              get {
                 return XVRC.GetStr("COUNT");
              }
        }

        /// <summary>
        /// The slash in COUNTER/VANITY is an underscore in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string COUNTER_VANITY_TOPS {
              get {
                 return XVRC.GetStr("COUNTER/VANITY_TOPS");
              }
        }

        [Core.Sys.NotNull]
        static public string COUNTERTOPS {
              get {
                 return XVRC.GetStr("COUNTERTOPS");
              }
        }

        [Core.Sys.NotNull]
        static public string CROWN_MOLDING {
              get {
                 return XVRC.GetStr("CROWN_MOLDING");
              }
        }

        [Core.Sys.NotNull]
        static public string CUSTOM {
              get {
                 return XVRC.GetStr("CUSTOM");
              }
        }

        /// <summary>
        /// ABBREV variant of CUSTOM.
        /// </summary>
        [Core.Sys.NotNull]
        static public string CUSTOM_QUALITY_ABBREV {
              get {
                 return XVRC.GetStr("CUSTOM_QUALITY_ABBREV");
              }
        }

        /// <summary>
        /// Key identical to the name, _PROMPT suffix included.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DATA_CHANGED_AFFECTING_OTHER_ANSWERS_PROMPT {
              get {
                 return XVRC.GetStr("DATA_CHANGED_AFFECTING_OTHER_ANSWERS_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string DATE_ASSIGNED {
              get {
                 return XVRC.GetStr("DATE_ASSIGNED");
              }
        }

        /// <summary>
        /// Separate from ERROR_MESSAGE_DATE_ASSIGNED and its _EMPTY form; the three keys do not
        /// share text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DATE_ASSIGNED_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("DATE_ASSIGNED_IS_INVALID_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string DATE_CONTACTED {
              get {
                 return XVRC.GetStr("DATE_CONTACTED");
              }
        }

        [Core.Sys.NotNull]
        static public string DATE_ENTERED {
              get {
                 return XVRC.GetStr("DATE_ENTERED");
              }
        }

        [Core.Sys.NotNull]
        static public string DATE_INSPECTED {
              get {
                 return XVRC.GetStr("DATE_INSPECTED");
              }
        }

        /// <summary>
        /// Same _IS_INVALID_NEWLINE ending as the other date messages.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DATE_INSPECTED_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("DATE_INSPECTED_IS_INVALID_NEWLINE");
              }
        }

        /// <summary>
        /// Generic date form with no field name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DATE_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("DATE_IS_INVALID_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string DATE_OF_LOSS {
              get {
                 return XVRC.GetStr("DATE_OF_LOSS");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK {
              get {
                 return XVRC.GetStr("DECK");
              }
        }

        /// <summary>
        /// The key is DECK/BALCONY_#; the slash becomes an underscore and # becomes NUMBER.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DECK_BALCONY_NUMBER {
              get {
                 return XVRC.GetStr("DECK/BALCONY_#");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK_CEILING_FINISH {
              get {
                 return XVRC.GetStr("DECK_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("DECK_EXT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK_FEATURES {
              get {
                 return XVRC.GetStr("DECK_FEATURES");
              }
        }

        /// <summary>
        /// Deck uses FLOOR_COVERING where carport and garage use FLOOR_COVER.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DECK_FLOOR_COVERING {
              get {
                 return XVRC.GetStr("DECK_FLOOR_COVERING");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK_INT_WALL_FINISH {
              get {
                 return XVRC.GetStr("DECK_INT_WALL_FINISH");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DECK_PATIO_ENCLOSED_NOT_COVERED {
              get {
                 return XVRC.GetStr("DECK_PATIO_ENCLOSED_NOT_COVERED");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK_ROOF_COVER {
              get {
                 return XVRC.GetStr("DECK_ROOF_COVER");
              }
        }

        /// <summary>
        /// DECK_FEATURES and DECK_ROOM_FEATURES are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DECK_ROOM_FEATURES {
              get {
                 return XVRC.GetStr("DECK_ROOM_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string DECK_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("DECK_WALL_MATERIALS");
              }
        }

        [Core.Sys.NotNull]
        static public string DECORATIVE_BEAMS {
              get {
                 return XVRC.GetStr("DECORATIVE_BEAMS");
              }
        }

        [Core.Sys.NotNull]
        static public string DELETE {
              get {
                 return XVRC.GetStr("DELETE");
              }
        }

        /// <summary>
        /// SLASHSLASH is literal text in the key between {0} and {1}, not two slash characters;
        /// arg0 and arg1 fill those slots in order.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DELIMITER_MISSING_IN_IH_IN_0SLASHSLASH1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              // The key text is copied unchanged, SLASHSLASH included.
              string xvStr = "DELIMITER_MISSING_IN_IH_IN_{0}SLASHSLASH{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string DESCRIPTION {
              get {
                 return XVRC.GetStr("DESCRIPTION");
              }
        }

        [Core.Sys.NotNull]
        static public string DETACHED_STRUCTURES {
              get {
                 return XVRC.GetStr("DETACHED_STRUCTURES");
              }
        }

        /// <summary>
        /// = in the key becomes EQ; the key ends with an underscore and has no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DIAMETER_EQ_ {
              get {
                 return XVRC.GetStr("DIAMETER_=_");
              }
        }

        /// <summary>
        /// The trailing 0 is a literal digit in the key DIAMETER_=_0, not a placeholder, so this is
        /// a property with no argument.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DIAMETER_EQ_0 {
              get {
                 return XVRC.GetStr("DIAMETER_=_0");
              }
        }

        /// <summary>
        /// Plain diameter message, without a building prefix.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DIAMETER_IS_INVALID {
              get {
                 return XVRC.GetStr("DIAMETER_IS_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string DIGITAL_IMAGES {
              get {
                 return XVRC.GetStr("DIGITAL_IMAGES");
              }
        }

        /// <summary>
        /// Singular form; DISHWASHERS below is separate.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DISHWASHER {
              get {
                 return XVRC.GetStr("DISHWASHER");
              }
        }

        [Core.Sys.NotNull]
        static public string DISHWASHERS {
              get {
                 return XVRC.GetStr("DISHWASHERS");
              }
        }

        [Core.Sys.NotNull]
        static public string DONE {
              get {
                 return XVRC.GetStr("DONE");
              }
        }

        [Core.Sys.NotNull]
        static public string DOORS {
              get {
                 return XVRC.GetStr("DOORS");
              }
        }

        /// <summary>
        /// The key wraps EXTERIOR in parentheses; EXTERIOR_DOORS is a different key in the other
        /// word order.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DOORS_EXTERIOR {
              get {
                 return XVRC.GetStr("DOORS_(EXTERIOR)");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string DUPLICATE_OCCUPANCIES {
              get {
                 return XVRC.GetStr("DUPLICATE_OCCUPANCIES");
              }
        }

        /// <summary>
        /// Key identical to the name; THE_EAVE_HEIGHT_IS_INVALIDDOT is a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string EAVE_HEIGHT_INVALID {
              get {
                 return XVRC.GetStr("EAVE_HEIGHT_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string ECONOMY {
              get {
                 return XVRC.GetStr("ECONOMY");
              }
        }

        /// <summary>
        /// ABBREV variant of ECONOMY.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ECONOMY_QUALITY_ABBREV {
              get {
                 return XVRC.GetStr("ECONOMY_QUALITY_ABBREV");
              }
        }

        [Core.Sys.NotNull]
        static public string ELECTRICAL_FEATURES {
              get {
                 return XVRC.GetStr("ELECTRICAL_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string ENCLOSURE {
              get {
                 return XVRC.GetStr("ENCLOSURE");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ENCLOSURECOLON {
              get {
                 return XVRC.GetStr("ENCLOSURE:");
              }
        }

        [Core.Sys.NotNull]
        static public string ENCLOSURES {
              get {
                 return XVRC.GetStr("ENCLOSURES");
              }
        }

        [Core.Sys.NotNull]
        static public string ENTRY {
              get {
                 return XVRC.GetStr("ENTRY");
              }
        }

        /// <summary>
        /// Single-word key; the ERROR_MESSAGE_ members are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ERROR {
              get {
                 return XVRC.GetStr("ERROR");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_ADDRESS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_ADDRESS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_BATHROOM {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_BATHROOM");
              }
        }

        /// <summary>
        /// In each ERROR_MESSAGE_ member the key is identical to the name, short suffixes included.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_BGU_100 {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_BGU_100");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_BGU_QUALITY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_BGU_QUALITY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_CITY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_CITY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_CLAIM_EMPTY_INCOMPLETE {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_CLAIM_EMPTY_INCOMPLETE");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_CLAIM_NUMBER {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_CLAIM_NUMBER");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_ASSIGNED {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_ASSIGNED");
              }
        }

        /// <summary>
        /// _EMPTY variants are separate keys from their base forms.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_ASSIGNED_EMPTY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_ASSIGNED_EMPTY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_CONTACTED {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_CONTACTED");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_ENTERED {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_ENTERED");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_INSPECTED {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_INSPECTED");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_INSPECTED_EMPTY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_INSPECTED_EMPTY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_OF_LOSS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_OF_LOSS");
              }
        }

        /// <summary>
        /// _EMPTY form of the date-of-loss message.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_DATE_OF_LOSS_EMPTY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_DATE_OF_LOSS_EMPTY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_EWF {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_EWF");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_FM {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_FM");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_FS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_FS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_HOME_ADDRESS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_HOME_ADDRESS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_INTERVIEWER {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_INTERVIEWER");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_INTERVIEWER_EMPTY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_INTERVIEWER_EMPTY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_IPWS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_IPWS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_IWS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_IWS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_KITCHEN {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_KITCHEN");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_OWNER_NAME {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_OWNER_NAME");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_POLICY_EMPTY_INCOMPLETE {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_POLICY_EMPTY_INCOMPLETE");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_POLICY_INVALID {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_POLICY_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_POLICY_NUMBER {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_POLICY_NUMBER");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_PROPERTY_ADDRESS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_PROPERTY_ADDRESS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_PROPERTY_CITY {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_PROPERTY_CITY");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_PROPERTY_NAME {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_PROPERTY_NAME");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_PROPERTY_STATE {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_PROPERTY_STATE");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_PROPERTY_ZIP {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_PROPERTY_ZIP");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_RC {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_RC");
              }
        }

        /// <summary>
        /// RC and RC2 are two separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_RC2 {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_RC2");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_RFS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_RFS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_RO {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_RO");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_ROS {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_ROS");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_STATE {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_STATE");
              }
        }

        /// <summary>
        /// Combined form; ERROR_MESSAGE_STATE and ERROR_MESSAGE_ZIP also exist separately.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_STATE_AND_ZIP {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_STATE_AND_ZIP");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_WD {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_WD");
              }
        }

        [Core.Sys.NotNull]
        static public string ERROR_MESSAGE_ZIP {
              get {
                 return XVRC.GetStr("ERROR_MESSAGE_ZIP");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ESTIMATE_ORIGINALLY_VALUATION {
              get {
                 return XVRC.GetStr("ESTIMATE_ORIGINALLY_VALUATION");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR {
              get {
                 return XVRC.GetStr("EXTERIOR");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_BALCONIES {
              get {
                 return XVRC.GetStr("EXTERIOR_BALCONIES");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_BALCONY {
              get {
                 return XVRC.GetStr("EXTERIOR_BALCONY");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_DOORS {
              get {
                 return XVRC.GetStr("EXTERIOR_DOORS");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_FEATURE_UPGRADES {
              get {
                 return XVRC.GetStr("EXTERIOR_FEATURE_UPGRADES");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_FEATURES {
              get {
                 return XVRC.GetStr("EXTERIOR_FEATURES");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string EXTERIOR_FINISHCOLON {
              get {
                 return XVRC.GetStr("EXTERIOR_FINISH:");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_SHELL_ONLY {
              get {
                 return XVRC.GetStr("EXTERIOR_SHELL_ONLY");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_WALL_FINISH {
              get {
                 return XVRC.GetStr("EXTERIOR_WALL_FINISH");
              }
        }

        /// <summary>
        /// The key ends with %. which the name spells PERCENTDOT.
        /// </summary>
        [Core.Sys.NotNull]
        static public string EXTERIOR_WALL_FINISH_ADD_TO_LESS_THAN_100PERCENTDOT {
              get {
                 return XVRC.GetStr("EXTERIOR_WALL_FINISH_ADD_TO_LESS_THAN_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_WALL_SYSTEMS {
              get {
                 return XVRC.GetStr("EXTERIOR_WALL_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string EXTERIOR_WALL_TYPE {
              get {
                 return XVRC.GetStr("EXTERIOR_WALL_TYPE");
              }
        }

        /// <summary>
        /// Size word; SMALL, MEDIUM and LARGE are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string EXTRA_LARGE {
              get {
                 return XVRC.GetStr("EXTRA_LARGE");
              }
        }

        [Core.Sys.NotNull]
        static public string FAMILY {
              get {
                 return XVRC.GetStr("FAMILY");
              }
        }

        /// <summary>
        /// Plural UI-name key, the same pattern as BATHROOM_PLURAL_UI_NAME.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FAMILY_ROOM_PLURAL_UI_NAME {
              get {
                 return XVRC.GetStr("FAMILY_ROOM_PLURAL_UI_NAME");
              }
        }

        [Core.Sys.NotNull]
        static public string FAMILY_ROOM_UI_NAME {
              get {
                 return XVRC.GetStr("FAMILY_ROOM_UI_NAME");
              }
        }

        [Core.Sys.NotNull]
        static public string FEATURES {
              get {
                 return XVRC.GetStr("FEATURES");
              }
        }

        /// <summary>
        /// The key's slot {0:C} adds the C format specifier, which in .NET composite formatting
        /// requests currency form; arg0 = 125000 is passed as { 125000 }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FINAL_VALUATIONCOLON__0COLONC([Core.Sys.NotNull] object arg0) {
              string xvStr = "FINAL_VALUATION:__{0:C}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The key ends with a question mark that the name drops.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FINAL_VALUATION_NOT_YET_CALCULATED_AND_SECTIONS_NOT_COMPLETEDDOT_CALCULATE_AND_PRINT {
              get {
                 return XVRC.GetStr("FINAL_VALUATION_NOT_YET_CALCULATED_AND_SECTIONS_NOT_COMPLETED._CALCULATE_AND_PRINT?");
              }
        }

        [Core.Sys.NotNull]
        static public string FINISH_AND_FEATURE_ITEMS_HAVE_NOT_BEEN_REVIEWEDDOT {
              get {
                 return XVRC.GetStr("FINISH_AND_FEATURE_ITEMS_HAVE_NOT_BEEN_REVIEWED.");
              }
        }

        [Core.Sys.NotNull]
        static public string FINISH_AND_FEATURES {
              get {
                 return XVRC.GetStr("FINISH_AND_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string FINISHED_ROOMS_NOT_DEFINED {
              get {
                 return XVRC.GetStr("FINISHED_ROOMS_NOT_DEFINED");
              }
        }

        /// <summary>
        /// {0} is the last thing in the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FINISHED_SQUARE_FOOTAGE_ERROR_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "FINISHED_SQUARE_FOOTAGE_ERROR_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Key identical to the name; TOTAL_SQUARE_FOOTAGE_IS_REQUIRED is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FINISHED_SQUARE_FOOTAGE_IS_REQUIRED {
              get {
                 return XVRC.GetStr("FINISHED_SQUARE_FOOTAGE_IS_REQUIRED");
              }
        }

        [Core.Sys.NotNull]
        static public string FIREPLACE_SYSTEMS {
              get {
                 return XVRC.GetStr("FIREPLACE_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string FIREPLACES {
              get {
                 return XVRC.GetStr("FIREPLACES");
              }
        }

        [Core.Sys.NotNull]
        static public string FIXTURES {
              get {
                 return XVRC.GetStr("FIXTURES");
              }
        }

        /// <summary>
        /// Triple underscore stands for _/_.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FIXTURES___EQUIPMENT {
              get {
                 return XVRC.GetStr("FIXTURES_/_EQUIPMENT");
              }
        }

        /// <summary>
        /// Same text as FIXTURES___EQUIPMENT plus :_ at the end, a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FIXTURES___EQUIPMENTCOLON_ {
              get {
                 return XVRC.GetStr("FIXTURES_/_EQUIPMENT:_");
              }
        }

        [Core.Sys.NotNull]
        static public string FLAT_STYLE_ROOF_MATERIAL_WARNING {
              get {
                 return XVRC.GetStr("FLAT_STYLE_ROOF_MATERIAL_WARNING");
              }
        }

        /// <summary>
        /// The comma and &amp; in the key become a double underscore and the word AND-free gap in
        /// the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FLOOR__WALL_AND_CEILING_FINISHES {
              get {
                 return XVRC.GetStr("FLOOR,_WALL_&_CEILING_FINISHES");
              }
        }

        [Core.Sys.NotNull]
        static public string FLOOR_COVERING {
              get {
                 return XVRC.GetStr("FLOOR_COVERING");
              }
        }

        /// <summary>
        /// Plural of FLOOR_COVERING.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FLOOR_COVERINGS {
              get {
                 return XVRC.GetStr("FLOOR_COVERINGS");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FLOOR_MATERIALCOLON {
              get {
                 return XVRC.GetStr("FLOOR_MATERIAL:");
              }
        }

        [Core.Sys.NotNull]
        static public string FLOOR_SYSTEMS {
              get {
                 return XVRC.GetStr("FLOOR_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string FLOORING {
              get {
                 return XVRC.GetStr("FLOORING");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION {
              get {
                 return XVRC.GetStr("FOUNDATION");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_CONSTRUCTION {
              get {
                 return XVRC.GetStr("FOUNDATION_CONSTRUCTION");
              }
        }

        /// <summary>
        /// PERCENTDOT is the %. ending; ADD here, ADD_UP in the foundation wall message.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FOUNDATION_CONSTRUCTION_DO_NOT_ADD_TO_100PERCENTDOT {
              get {
                 return XVRC.GetStr("FOUNDATION_CONSTRUCTION_DO_NOT_ADD_TO_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_MATERAILS {
              get {
                 return XVRC.GetStr("FOUNDATION_MATERAILS");
              }
        }

        /// <summary>
        /// FOUNDATION_MATERIAL and FOUNDATION_MATERIALS pass different keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FOUNDATION_MATERIAL {
              get {
                 return XVRC.GetStr("FOUNDATION_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_MATERIALS {
              get {
                 return XVRC.GetStr("FOUNDATION_MATERIALS");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_OPTIONS {
              get {
                 return XVRC.GetStr("FOUNDATION_OPTIONS");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_SHAPE {
              get {
                 return XVRC.GetStr("FOUNDATION_SHAPE");
              }
        }

        /// <summary>
        /// Dotted form; THE_FOUNDATION_SHAPE_IS_INVALIDDOT is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FOUNDATION_SHAPE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("FOUNDATION_SHAPE_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_SLOPE {
              get {
                 return XVRC.GetStr("FOUNDATION_SLOPE");
              }
        }

        [Core.Sys.NotNull]
        static public string FOUNDATION_SLOPE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("FOUNDATION_SLOPE_IS_INVALID.");
              }
        }

        /// <summary>
        /// Key says ADD_UP_TO, while the construction message says ADD_TO, so the two are not
        /// interchangeable.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FOUNDATION_WALL_DO_NOT_ADD_UP_TO_100PERCENTDOT {
              get {
                 return XVRC.GetStr("FOUNDATION_WALL_DO_NOT_ADD_UP_TO_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string FULL {
              get {
                 return XVRC.GetStr("FULL");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FULL_BATH {
              get {
                 return XVRC.GetStr("FULL_BATH");
              }
        }

        /// <summary>
        /// arg0 fills the function slot and arg1 the path slot; with ("F", "P") the array is { "F",
        /// "P" }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string FUNCTION_0_USED_IN_PATH_1_NOT_FOUND_IN_DICTIONARYDOT([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "FUNCTION_{0}_USED_IN_PATH_{1}_NOT_FOUND_IN_DICTIONARY.";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The slash in GARAGE/DECKS becomes an underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string GARAGE_DECKS {
              get {
                 return XVRC.GetStr("GARAGE/DECKS");
              }
        }

        /// <summary>
        /// Garage family: FLOOR_COVER, not FLOOR_COVERING.
        /// </summary>
        [Core.Sys.NotNull]
        static public string GARAGE_CEILING_FINISH {
              get {
                 return XVRC.GetStr("GARAGE_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string GARAGE_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("GARAGE_EXT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string GARAGE_FLOOR_COVER {
              get {
                 return XVRC.GetStr("GARAGE_FLOOR_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string GARAGE_INT_WALL_FINISH {
              get {
                 return XVRC.GetStr("GARAGE_INT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string GARAGE_ROOF_COVER {
              get {
                 return XVRC.GetStr("GARAGE_ROOF_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string GARAGE_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("GARAGE_WALL_MATERIALS");
              }
        }

        /// <summary>
        /// Progress text with no slot; the four GATHERING_ keys match their names.
        /// </summary>
        [Core.Sys.NotNull]
        static public string GATHERING_ITEM_PRICES {
              get {
                 return XVRC.GetStr("GATHERING_ITEM_PRICES");
              }
        }

        [Core.Sys.NotNull]
        static public string GATHERING_PRICE_LIST_ITEMS {
              get {
                 return XVRC.GetStr("GATHERING_PRICE_LIST_ITEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string GATHERING_STRUCTURE_INFORMATION {
              get {
                 return XVRC.GetStr("GATHERING_STRUCTURE_INFORMATION");
              }
        }

        [Core.Sys.NotNull]
        static public string GATHERING_USER_INPUT {
              get {
                 return XVRC.GetStr("GATHERING_USER_INPUT");
              }
        }

        [Core.Sys.NotNull]
        static public string GLOBAL {
              get {
                 return XVRC.GetStr("GLOBAL");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string GREATER_BASEMENT_ROOM_QUALITY_PROMPT {
              get {
                 return XVRC.GetStr("GREATER_BASEMENT_ROOM_QUALITY_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string GREENHOUSE_CEILING_FINISH {
              get {
                 return XVRC.GetStr("GREENHOUSE_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string GREENHOUSE_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("GREENHOUSE_EXT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string GREENHOUSE_FLOOR_COVER {
              get {
                 return XVRC.GetStr("GREENHOUSE_FLOOR_COVER");
              }
        }

        /// <summary>
        /// Greenhouse uses INT_WALL_MATERIAL where the other families use INT_WALL_FINISH.
        /// </summary>
        [Core.Sys.NotNull]
        static public string GREENHOUSE_INT_WALL_MATERIAL {
              get {
                 return XVRC.GetStr("GREENHOUSE_INT_WALL_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string GREENHOUSE_ROOF_COVER {
              get {
                 return XVRC.GetStr("GREENHOUSE_ROOF_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string GREENHOUSE_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("GREENHOUSE_WALL_MATERIALS");
              }
        }

        [Core.Sys.NotNull]
        static public string HALL {
              get {
                 return XVRC.GetStr("HALL");
              }
        }

        [Core.Sys.NotNull]
        static public string HANDICAP_ACCESS {
              get {
                 return XVRC.GetStr("HANDICAP_ACCESS");
              }
        }

        /// <summary>
        /// Single-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string HEATED {
              get {
                 return XVRC.GetStr("HEATED");
              }
        }

        [Core.Sys.NotNull]
        static public string HEATING {
              get {
                 return XVRC.GetStr("HEATING");
              }
        }

        /// <summary>
        /// The &amp; and commas of the key are dropped, and ETC. becomes ETCDOT.
        /// </summary>
        [Core.Sys.NotNull]
        static public string HEATING_AND_AC_UPGRADES__FIREPLACES__ETCDOT {
              get {
                 return XVRC.GetStr("HEATING_&_AC_UPGRADES,_FIREPLACES,_ETC.");
              }
        }

        [Core.Sys.NotNull]
        static public string HEATING_AND_COOLING_COMBINATION_SYSTEMS {
              get {
                 return XVRC.GetStr("HEATING_AND_COOLING_COMBINATION_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string HEATING_SYSTEMS {
              get {
                 return XVRC.GetStr("HEATING_SYSTEMS");
              }
        }

        /// <summary>
        /// Like the air-conditioning entry, 100 and % are fixed text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string HEATING_SYSTEMS_GREATER_THAN_100PERCENT {
              get {
                 return XVRC.GetStr("HEATING_SYSTEMS_GREATER_THAN_100%");
              }
        }

        /// <summary>
        /// Ends in a bare colon; HEIGHTCOLON_ below adds an underscore and is a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string HEIGHTCOLON {
              get {
                 return XVRC.GetStr("HEIGHT:");
              }
        }

        /// <summary>
        /// Underscore-ended twin of HEIGHTCOLON.
        /// </summary>
        [Core.Sys.NotNull]
        static public string HEIGHTCOLON_ {
              get {
                 return XVRC.GetStr("HEIGHT:_");
              }
        }

        /// <summary>
        /// Plain height message with no building prefix.
        /// </summary>
        [Core.Sys.NotNull]
        static public string HEIGHT_IS_INVALID {
              get {
                 return XVRC.GetStr("HEIGHT_IS_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string HISTORIC_HOMES {
              get {
                 return XVRC.GetStr("HISTORIC_HOMES");
              }
        }

        [Core.Sys.NotNull]
        static public string HOME {
              get {
                 return XVRC.GetStr("HOME");
              }
        }

        [Core.Sys.NotNull]
        static public string HOME_SPECIALTY_SYSTEMS {
              get {
                 return XVRC.GetStr("HOME_SPECIALTY_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string HOME_SYSTEMS {
              get {
                 return XVRC.GetStr("HOME_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string HOME_SYSTEMS_UPGRADES {
              get {
                 return XVRC.GetStr("HOME_SYSTEMS_UPGRADES");
              }
        }

        [Core.Sys.NotNull]
        static public string IDS_MSG_PROMPT_UPDATE_PL {
              get {
                 return XVRC.GetStr("IDS_MSG_PROMPT_UPDATE_PL");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ILLUMINATIONCOLON {
              get {
                 return XVRC.GetStr("ILLUMINATION:");
              }
        }

        [Core.Sys.NotNull]
        static public string INCLUDE {
              get {
                 return XVRC.GetStr("INCLUDE");
              }
        }

        /// <summary>
        /// INCLUDED and NOT_INCLUDED are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INCLUDED {
              get {
                 return XVRC.GetStr("INCLUDED");
              }
        }

        /// <summary>
        /// COLON_ stands for :_ before the slot, so the value follows a colon and underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INCORRECT_FORMAT_FOR_YR_CALCCOLON_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "INCORRECT_FORMAT_FOR_YR_CALC:_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string INTERIOR {
              get {
                 return XVRC.GetStr("INTERIOR");
              }
        }

        /// <summary>
        /// The undotted NEWLINE twin below is a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INTERIOR_CEILING_FINISH_DOES_NOT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("INTERIOR_CEILING_FINISH_DOES_NOT_TOTAL_100%.");
              }
        }

        /// <summary>
        /// The key ends ._NEWLINE, with NEWLINE as literal text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INTERIOR_CEILING_FINISH_DOES_NOT_TOTAL_100PERCENTDOT_NEWLINE {
              get {
                 return XVRC.GetStr("INTERIOR_CEILING_FINISH_DOES_NOT_TOTAL_100%._NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_DOORS {
              get {
                 return XVRC.GetStr("INTERIOR_DOORS");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_FEATURES {
              get {
                 return XVRC.GetStr("INTERIOR_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_FINISH_UPGRADES {
              get {
                 return XVRC.GetStr("INTERIOR_FINISH_UPGRADES");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_FINISHES {
              get {
                 return XVRC.GetStr("INTERIOR_FINISHES");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_FLOOR_MATERIAL_DOES_NOT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("INTERIOR_FLOOR_MATERIAL_DOES_NOT_TOTAL_100%.");
              }
        }

        /// <summary>
        /// The key says PERCENTAGE_NOT_100, unlike the floor-material message above that says
        /// DOES_NOT_TOTAL.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INTERIOR_FLOOR_MATERIAL_PERCENTAGE_NOT_100PERCENTDOT_NEWLINE {
              get {
                 return XVRC.GetStr("INTERIOR_FLOOR_MATERIAL_PERCENTAGE_NOT_100%._NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_OPTIONS {
              get {
                 return XVRC.GetStr("INTERIOR_OPTIONS");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_PARTITION_WALLS {
              get {
                 return XVRC.GetStr("INTERIOR_PARTITION_WALLS");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_WALL_FINISH_DOES_NOT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("INTERIOR_WALL_FINISH_DOES_NOT_TOTAL_100%.");
              }
        }

        /// <summary>
        /// ADD_TO form; compare the _DOES_NOT_TOTAL_ wording used for finishes.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INTERIOR_WALL_MATERIAL_DO_NOT_ADD_TO_100PERCENTDOT {
              get {
                 return XVRC.GetStr("INTERIOR_WALL_MATERIAL_DO_NOT_ADD_TO_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERIOR_WALL_SYSTEMS {
              get {
                 return XVRC.GetStr("INTERIOR_WALL_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string INTERVIEWER_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("INTERVIEWER_IS_INVALID_NEWLINE");
              }
        }

        /// <summary>
        /// Short IH form; INVALID_ITEM_HIERARCHY_ENTRY_0_UNDER_1 below is a separate key with the
        /// same two slots.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INVALID_IH_ENTRY_0_UNDER_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "INVALID_IH_ENTRY_{0}_UNDER_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// arg0 fills the entry slot and arg1 the parent slot, in that order.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INVALID_ITEM_HIERARCHY_ENTRY_0_UNDER_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "INVALID_ITEM_HIERARCHY_ENTRY_{0}_UNDER_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Two slots: the category in {0} and the item in {1}.
        /// </summary>
        [Core.Sys.NotNull]
        static public string INVALID_MH_SUBTOTAL_CATEGORY_0_FOR_ITEM_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "INVALID_MH_SUBTOTAL_CATEGORY_{0}_FOR_ITEM_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string IRREGULAR {
              get {
                 return XVRC.GetStr("IRREGULAR");
              }
        }

        [Core.Sys.NotNull]
        static public string ITEM_HIERARCHY_RETRIEVED {
              get {
                 return XVRC.GetStr("ITEM_HIERARCHY_RETRIEVED");
              }
        }

        /// <summary>
        /// EQUALS is spelled out in this key, while DIAMETER_EQ_ has a real = sign.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ITEMS_EQUALS_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "ITEMS_EQUALS_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string KITCHEN {
              get {
                 return XVRC.GetStr("KITCHEN");
              }
        }

        /// <summary>
        /// The key is KITCHEN(S), and the combined member below reuses the (S) form for both words.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHENS {
              get {
                 return XVRC.GetStr("KITCHEN(S)");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHENS_AND_BATHROOMS {
              get {
                 return XVRC.GetStr("KITCHEN(S)_AND_BATHROOM(S)");
              }
        }

        /// <summary>
        /// # precedes the slot, so for arg0 = 2 the key KITCHEN_#{0} is passed with { 2 }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN_NUMBER0([Core.Sys.NotNull] object arg0) {
              string xvStr = "KITCHEN_#{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Size and dimensions are fixed text, apostrophes included; only the kitchen number fills
        /// {0}.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN_NUMBER0___EXTRA_LARGE___18X12([Core.Sys.NotNull] object arg0) {
              string xvStr = "KITCHEN_#{0}_-_EXTRA_LARGE_-_(18'X12')";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same numbered pattern with the large size text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN_NUMBER0___LARGE___15X11([Core.Sys.NotNull] object arg0) {
              string xvStr = "KITCHEN_#{0}_-_LARGE_-_(15'X11')";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same numbered pattern with the medium size text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN_NUMBER0___MEDIUM___11X10([Core.Sys.NotNull] object arg0) {
              string xvStr = "KITCHEN_#{0}_-_MEDIUM_-_(11'X10')";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same numbered pattern with the small size text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN_NUMBER0___SMALL___9X6([Core.Sys.NotNull] object arg0) {
              string xvStr = "KITCHEN_#{0}_-_SMALL_-_(9'X6')";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Triple underscore stands for _-_, as in the BATHROOM___ members.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN___CABINETRY {
              get {
                 return XVRC.GetStr("KITCHEN_-_CABINETRY");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___COUNTERTOPS {
              get {
                 return XVRC.GetStr("KITCHEN_-_COUNTERTOPS");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___DISHWASHERS {
              get {
                 return XVRC.GetStr("KITCHEN_-_DISHWASHERS");
              }
        }

        /// <summary>
        /// Unnumbered property form of the extra-large kitchen text; the numbered method above is a
        /// different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN___EXTRA_LARGE___18X12 {
              get {
                 return XVRC.GetStr("KITCHEN_-_EXTRA_LARGE_-_(18'X12')");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___LARGE___15X11 {
              get {
                 return XVRC.GetStr("KITCHEN_-_LARGE_-_(15'X11')");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___MEDIUM___11X10 {
              get {
                 return XVRC.GetStr("KITCHEN_-_MEDIUM_-_(11'X10')");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___NEW_CABINET_FEATURES {
              get {
                 return XVRC.GetStr("KITCHEN_-_NEW_CABINET_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___OTHER {
              get {
                 return XVRC.GetStr("KITCHEN_-_OTHER");
              }
        }

        /// <summary>
        /// The key has _-_ after KITCHEN and _/_ between RANGE and OVENS; both become triple
        /// underscores in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN___RANGE___OVENS {
              get {
                 return XVRC.GetStr("KITCHEN_-_RANGE_/_OVENS");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___RANGE_HOODS {
              get {
                 return XVRC.GetStr("KITCHEN_-_RANGE_HOODS");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN___REFRIGERATORS {
              get {
                 return XVRC.GetStr("KITCHEN_-_REFRIGERATORS");
              }
        }

        /// <summary>
        /// Unnumbered form of the small kitchen text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHEN___SMALL___9X6 {
              get {
                 return XVRC.GetStr("KITCHEN_-_SMALL_-_(9'X6')");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN_APPLIANCES {
              get {
                 return XVRC.GetStr("KITCHEN_APPLIANCES");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN_NOOK {
              get {
                 return XVRC.GetStr("KITCHEN_NOOK");
              }
        }

        [Core.Sys.NotNull]
        static public string KITCHEN_UPGRADES {
              get {
                 return XVRC.GetStr("KITCHEN_UPGRADES");
              }
        }

        /// <summary>
        /// KITCHENS_AND_BATHS and KITCHENS_AND_BATHROOMS are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string KITCHENS_AND_BATHS {
              get {
                 return XVRC.GetStr("KITCHENS_AND_BATHS");
              }
        }

        [Core.Sys.NotNull]
        static public string LANAI_QUALITY {
              get {
                 return XVRC.GetStr("LANAI_QUALITY");
              }
        }

        /// <summary>
        /// Size word; EXTRA_LARGE is separate.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LARGE {
              get {
                 return XVRC.GetStr("LARGE");
              }
        }

        [Core.Sys.NotNull]
        static public string LAUNDRY_UTILITY_PANTRY {
              get {
                 return XVRC.GetStr("LAUNDRY_UTILITY_PANTRY");
              }
        }

        /// <summary>
        /// THE_LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE near the end is a separate
        /// key with THE in front.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE {
              get {
                 return XVRC.GetStr("LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LENGTHCOLON {
              get {
                 return XVRC.GetStr("LENGTH:");
              }
        }

        [Core.Sys.NotNull]
        static public string LENGTH_IS_INVALID {
              get {
                 return XVRC.GetStr("LENGTH_IS_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string LESS {
              get {
                 return XVRC.GetStr("LESS");
              }
        }

        [Core.Sys.NotNull]
        static public string LESS_DETAIL {
              get {
                 return XVRC.GetStr("LESS_DETAIL");
              }
        }

        /// <summary>
        /// 20 and % are fixed text; compare MORE_THAN_50PERCENT.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LESS_THAN_20PERCENT {
              get {
                 return XVRC.GetStr("LESS_THAN_20%");
              }
        }

        [Core.Sys.NotNull]
        static public string LESSER_KEY_ROOM_QUALITY_PROMPT {
              get {
                 return XVRC.GetStr("LESSER_KEY_ROOM_QUALITY_PROMPT");
              }
        }

        /// <summary>
        /// COLON_ stands for :_ at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LEVELSCOLON_ {
              get {
                 return XVRC.GetStr("LEVELS:_");
              }
        }

        [Core.Sys.NotNull]
        static public string LIGHTING {
              get {
                 return XVRC.GetStr("LIGHTING");
              }
        }

        /// <summary>
        /// Commas in the key give double underscores, and MISC. gives MISCDOT.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LIGHTING__DOORS__STAIRCASES__MISCDOT_OTHER_UPGRADES {
              get {
                 return XVRC.GetStr("LIGHTING,_DOORS,_STAIRCASES,_MISC._OTHER_UPGRADES");
              }
        }

        [Core.Sys.NotNull]
        static public string LIGHTS_ADDED {
              get {
                 return XVRC.GetStr("LIGHTS_ADDED");
              }
        }

        /// <summary>
        /// The % sign is fixed text right after the slot; for arg0 = 15 the array is { 15 }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LINE_ITEM_PRICES_FACTORED_0PERCENT_FOR_OVERALL_QUALITY([Core.Sys.NotNull] object arg0) {
              string xvStr = "LINE_ITEM_PRICES_FACTORED_{0}%_FOR_OVERALL_QUALITY";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The key spells BUILT-IN with a hyphen that the name turns into an underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LINEAR_LENGTH_OF_BUILT_IN_BENCHES {
              get {
                 return XVRC.GetStr("LINEAR_LENGTH_OF_BUILT-IN_BENCHES");
              }
        }

        /// <summary>
        /// Same hyphenated key plus a parenthesized suffix.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LINEAR_LENGTH_OF_BUILT_IN_BENCHES_FOR_ALL_BALCONIES {
              get {
                 return XVRC.GetStr("LINEAR_LENGTH_OF_BUILT-IN_BENCHES_(FOR_ALL_BALCONIES)");
              }
        }

        [Core.Sys.NotNull]
        static public string LIVING {
              get {
                 return XVRC.GetStr("LIVING");
              }
        }

        [Core.Sys.NotNull]
        static public string LIVING_DINING {
              get {
                 return XVRC.GetStr("LIVING_DINING");
              }
        }

        /// <summary>
        /// Dotted progress text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string LOADING_PAGE_DATADOTDOTDOT {
              get {
                 return XVRC.GetStr("LOADING_PAGE_DATA...");
              }
        }

        [Core.Sys.NotNull]
        static public string LOG_FILE_C_IH_LOG_CREATED {
              get {
                 return XVRC.GetStr("LOG_FILE_C_IH_LOG_CREATED");
              }
        }

        /// <summary>
        /// The key is L-SHAPE; the hyphen becomes an underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string L_SHAPE {
              get {
                 return XVRC.GetStr("L-SHAPE");
              }
        }

        [Core.Sys.NotNull]
        static public string MANUFACTURED_HOME_COVERAGE_TYPE_DESCRIPTION {
              get {
                 return XVRC.GetStr("MANUFACTURED_HOME_COVERAGE_TYPE_DESCRIPTION");
              }
        }

        [Core.Sys.NotNull]
        static public string MANUFACTURED_HOMES_ {
              get {
                 return XVRC.GetStr("MANUFACTURED_HOMES_");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MATERIALCOLON {
              get {
                 return XVRC.GetStr("MATERIAL:");
              }
        }

        [Core.Sys.NotNull]
        static public string MATERIAL_IS_A_REQUIRED_FIELD_FOR_THIS_WINDOW_TYPE {
              get {
                 return XVRC.GetStr("MATERIAL_IS_A_REQUIRED_FIELD_FOR_THIS_WINDOW_TYPE");
              }
        }

        /// <summary>
        /// The key text holds no placeholder; arg0 reaches XVRC.GetStr only through the array, so
        /// its use depends on that call.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MAXIMUM_SIZE_DOUBLE_WIDE([Core.Sys.NotNull] object arg0) {
              string xvStr = "MAXIMUM_SIZE_DOUBLE_WIDE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same argument-without-placeholder shape as the double-wide maximum.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MAXIMUM_SIZE_SINGLE_WIDE([Core.Sys.NotNull] object arg0) {
              string xvStr = "MAXIMUM_SIZE_SINGLE_WIDE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string MEDIUM {
              get {
                 return XVRC.GetStr("MEDIUM");
              }
        }

        [Core.Sys.NotNull]
        static public string MEMBRANE {
              get {
                 return XVRC.GetStr("MEMBRANE");
              }
        }

        [Core.Sys.NotNull]
        static public string MINIMAL_FINISH_QUALITY_ABBREV {
              get {
                 return XVRC.GetStr("MINIMAL_FINISH_QUALITY_ABBREV");
              }
        }

        /// <summary>
        /// Minimum double-wide form, same shape as the maximum forms above.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MINIMUM_SIZE_DOUBLE_WIDE([Core.Sys.NotNull] object arg0) {
              string xvStr = "MINIMUM_SIZE_DOUBLE_WIDE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Triple-wide minimum, again one argument and no {0} in the key text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MINIMUM_SIZE_TRIPLE_WIDE([Core.Sys.NotNull] object arg0) {
              string xvStr = "MINIMUM_SIZE_TRIPLE_WIDE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string MISCELLANEOUS_CUSTOM_UPGRADES_YOU_CAN_DEFINE {
              get {
                 return XVRC.GetStr("MISCELLANEOUS_CUSTOM_UPGRADES_YOU_CAN_DEFINE");
              }
        }

        /// <summary>
        /// One slot for the text being reported.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MISMATCHED_PARENS_IN_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "MISMATCHED_PARENS_IN_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string MIXED_UINAME {
              get {
                 return XVRC.GetStr("MIXED_UINAME");
              }
        }

        [Core.Sys.NotNull]
        static public string MORE {
              get {
                 return XVRC.GetStr("MORE");
              }
        }

        /// <summary>
        /// MORE_DETAIL and LESS_DETAIL are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MORE_DETAIL {
              get {
                 return XVRC.GetStr("MORE_DETAIL");
              }
        }

        /// <summary>
        /// 50 and % are fixed text in the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string MORE_THAN_50PERCENT {
              get {
                 return XVRC.GetStr("MORE_THAN_50%");
              }
        }

        /// <summary>
        /// The key is N/A; the slash becomes an underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string N_A {
              get {
                 return XVRC.GetStr("N/A");
              }
        }

        /// <summary>
        /// _IS_EMPTY_NEWLINE ending with NEWLINE as literal text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NAME_IS_EMPTY_NEWLINE {
              get {
                 return XVRC.GetStr("NAME_IS_EMPTY_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string NEW_CABINET_FEATURES {
              get {
                 return XVRC.GetStr("NEW_CABINET_FEATURES");
              }
        }

        /// <summary>
        /// _ADDED variant is a separate key from NEW_CABINET_FEATURES.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NEW_CABINET_FEATURES_ADDED {
              get {
                 return XVRC.GetStr("NEW_CABINET_FEATURES_ADDED");
              }
        }

        [Core.Sys.NotNull]
        static public string NEW_FEATURES {
              get {
                 return XVRC.GetStr("NEW_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string NEW_LIGHTS {
              get {
                 return XVRC.GetStr("NEW_LIGHTS");
              }
        }

        [Core.Sys.NotNull]
        static public string NEW_VANITY_FEATURES {
              get {
                 return XVRC.GetStr("NEW_VANITY_FEATURES");
              }
        }

        /// <summary>
        /// _ADDED variant is separate from NEW_VANITY_FEATURES.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NEW_VANITY_FEATURES_ADDED {
              get {
                 return XVRC.GetStr("NEW_VANITY_FEATURES_ADDED");
              }
        }

        /// <summary>
        /// The key starts with the literal word NEWLINE joined straight onto PLEASE, with no
        /// underscore between.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NEWLINEPLEASE_CORRECT_THE_MARKED_FIELDS_OR_DELETE_THE_ADDITIONDOT {
              get {
                 return XVRC.GetStr("NEWLINEPLEASE_CORRECT_THE_MARKED_FIELDS_OR_DELETE_THE_ADDITION.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO {
              get {
                 return XVRC.GetStr("NO");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NO_BASEMENT_ROOMS_PROMPT {
              get {
                 return XVRC.GetStr("NO_BASEMENT_ROOMS_PROMPT");
              }
        }

        /// <summary>
        /// {0} closes the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NO_DATA_FOUND_UNDER_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "NO_DATA_FOUND_UNDER_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string NO_FINISHED_ROOMS_HAVE_BEEN_DEFINEDDOT {
              get {
                 return XVRC.GetStr("NO_FINISHED_ROOMS_HAVE_BEEN_DEFINED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_ITEM_QUALITY_ENTEREDDOT {
              get {
                 return XVRC.GetStr("NO_ITEM_QUALITY_ENTERED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_ORIGINAL_ITEM_ENTEREDDOT {
              get {
                 return XVRC.GetStr("NO_ORIGINAL_ITEM_ENTERED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_ORIGINAL_ITEM_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_ORIGINAL_ITEM_SELECTED.");
              }
        }

        /// <summary>
        /// Combines the two NO_ORIGINAL and NO_REPLACEMENT messages into one key; it is not built
        /// from them.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NO_ORIGINAL_ITEM_SELECTED_AND_NO_REPLACEMENT_ITEM_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_ORIGINAL_ITEM_SELECTED_AND_NO_REPLACEMENT_ITEM_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_ORIGINAL_KITCHEN_SIZE_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_ORIGINAL_KITCHEN_SIZE_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_PRICE_LIST_HAS_BEEN_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_PRICE_LIST_HAS_BEEN_SELECTED.");
              }
        }

        /// <summary>
        /// NO_QUANTITY_ENTEREDDOT and NO_REPLACEMENT_QUANTITY_ENTEREDDOT are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NO_QUANTITY_ENTEREDDOT {
              get {
                 return XVRC.GetStr("NO_QUANTITY_ENTERED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_REPLACEMENT_ITEM_ENTEREDDOT {
              get {
                 return XVRC.GetStr("NO_REPLACEMENT_ITEM_ENTERED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_REPLACEMENT_ITEM_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_REPLACEMENT_ITEM_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_REPLACEMENT_PERCENTAGE_ENTEREDDOT {
              get {
                 return XVRC.GetStr("NO_REPLACEMENT_PERCENTAGE_ENTERED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_REPLACEMENT_QUALITY_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_REPLACEMENT_QUALITY_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_REPLACEMENT_QUANTITY_ENTEREDDOT {
              get {
                 return XVRC.GetStr("NO_REPLACEMENT_QUANTITY_ENTERED.");
              }
        }

        [Core.Sys.NotNull]
        static public string NO_TAX_JURISDICTION_HAS_BEEN_SELECTEDDOT {
              get {
                 return XVRC.GetStr("NO_TAX_JURISDICTION_HAS_BEEN_SELECTED.");
              }
        }

        /// <summary>
        /// NONE and NONE_LOWER_CASE below are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NONE {
              get {
                 return XVRC.GetStr("NONE");
              }
        }

        [Core.Sys.NotNull]
        static public string NONE_LOWER_CASE {
              get {
                 return XVRC.GetStr("NONE_LOWER_CASE");
              }
        }

        [Core.Sys.NotNull]
        static public string NOOK {
              get {
                 return XVRC.GetStr("NOOK");
              }
        }

        /// <summary>
        /// The comma and question mark in the key are dropped from the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NOT_ALL_INFO_SEEN__ACCEPT_AND_MARK_COMPLETE {
              get {
                 return XVRC.GetStr("NOT_ALL_INFO_SEEN,_ACCEPT_AND_MARK_COMPLETE?");
              }
        }

        [Core.Sys.NotNull]
        static public string NOT_INCLUDED {
              get {
                 return XVRC.GetStr("NOT_INCLUDED");
              }
        }

        [Core.Sys.NotNull]
        static public string NOTES {
              get {
                 return XVRC.GetStr("NOTES");
              }
        }

        /// <summary>
        /// The argument is packed into the array, but the key text has no {0} item.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NOTIFY_MISSING_ITEMS_MESSAGE([Core.Sys.NotNull] object arg0) {
              string xvStr = "NOTIFY_MISSING_ITEMS_MESSAGE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string NUMBER_OF_END_WALLSCOLON {
              get {
                 return XVRC.GetStr("NUMBER_OF_END_WALLS:");
              }
        }

        [Core.Sys.NotNull]
        static public string NUMBER_OF_EXTERIOR_WALLSCOLON {
              get {
                 return XVRC.GetStr("NUMBER_OF_EXTERIOR_WALLS:");
              }
        }

        [Core.Sys.NotNull]
        static public string NUMBER_OF_STALLSCOLON {
              get {
                 return XVRC.GetStr("NUMBER_OF_STALLS:");
              }
        }

        [Core.Sys.NotNull]
        static public string OCCUPANCY {
              get {
                 return XVRC.GetStr("OCCUPANCY");
              }
        }

        /// <summary>
        /// Triple underscore stands for _-_ at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string OCCUPANCY___ {
              get {
                 return XVRC.GetStr("OCCUPANCY_-_");
              }
        }

        [Core.Sys.NotNull]
        static public string OK {
              get {
                 return XVRC.GetStr("OK");
              }
        }

        [Core.Sys.NotNull]
        static public string ONE_OR_MORE_LEVELS_IS_NOT_VALID {
              get {
                 return XVRC.GetStr("ONE_OR_MORE_LEVELS_IS_NOT_VALID");
              }
        }

        [Core.Sys.NotNull]
        static public string OPTIONS {
              get {
                 return XVRC.GetStr("OPTIONS");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER {
              get {
                 return XVRC.GetStr("OTHER");
              }
        }

        /// <summary>
        /// NUMBER stands for the # ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string OTHER_ATTACHMENT_NUMBER {
              get {
                 return XVRC.GetStr("OTHER_ATTACHMENT_#");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER_EXTERIOR_FEATURES {
              get {
                 return XVRC.GetStr("OTHER_EXTERIOR_FEATURES");
              }
        }

        /// <summary>
        /// _ADDED variant of OTHER_EXTERIOR_FEATURES.
        /// </summary>
        [Core.Sys.NotNull]
        static public string OTHER_EXTERIOR_FEATURES_ADDED {
              get {
                 return XVRC.GetStr("OTHER_EXTERIOR_FEATURES_ADDED");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER_FEATURES {
              get {
                 return XVRC.GetStr("OTHER_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER_FEATURES_ADDED {
              get {
                 return XVRC.GetStr("OTHER_FEATURES_ADDED");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER_INTERIOR_FEATURES {
              get {
                 return XVRC.GetStr("OTHER_INTERIOR_FEATURES");
              }
        }

        /// <summary>
        /// _ADDED variant of OTHER_INTERIOR_FEATURES.
        /// </summary>
        [Core.Sys.NotNull]
        static public string OTHER_INTERIOR_FEATURES_ADDED {
              get {
                 return XVRC.GetStr("OTHER_INTERIOR_FEATURES_ADDED");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER_KITCHEN_UPGRADES {
              get {
                 return XVRC.GetStr("OTHER_KITCHEN_UPGRADES");
              }
        }

        [Core.Sys.NotNull]
        static public string OTHER_LIGHTS {
              get {
                 return XVRC.GetStr("OTHER_LIGHTS");
              }
        }

        [Core.Sys.NotNull]
        static public string OUTDOOR_APPLIANCES {
              get {
                 return XVRC.GetStr("OUTDOOR_APPLIANCES");
              }
        }

        [Core.Sys.NotNull]
        static public string OUTDOOR_COUNTERTOP_MATERIAL {
              get {
                 return XVRC.GetStr("OUTDOOR_COUNTERTOP_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string OUTDOOR_FLOOR_COVERING {
              get {
                 return XVRC.GetStr("OUTDOOR_FLOOR_COVERING");
              }
        }

        /// <summary>
        /// Key identical to the name; PERMITS_SCHEDULE is its sibling.
        /// </summary>
        [Core.Sys.NotNull]
        static public string OVERHEAD_AND_PROFIT_SCHEDULE {
              get {
                 return XVRC.GetStr("OVERHEAD_AND_PROFIT_SCHEDULE");
              }
        }

        [Core.Sys.NotNull]
        static public string OVERVIEW {
              get {
                 return XVRC.GetStr("OVERVIEW");
              }
        }

        [Core.Sys.NotNull]
        static public string PARAMETERS {
              get {
                 return XVRC.GetStr("PARAMETERS");
              }
        }

        /// <summary>
        /// The key has both an = sign and the word SIGN, spelled EQ_SIGN in the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PATH_NOT_FOLLOWED_BY_EQ_SIGN_IN_LINE_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "PATH_NOT_FOLLOWED_BY_=_SIGN_IN_LINE_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Triple underscore stands for _/_.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PATIO___DECK_COVER {
              get {
                 return XVRC.GetStr("PATIO_/_DECK_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string PATIO___DECKS {
              get {
                 return XVRC.GetStr("PATIO_/_DECKS");
              }
        }

        /// <summary>
        /// PATIOS___DECKS and PATIO___DECKS differ by one letter and are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PATIOS___DECKS {
              get {
                 return XVRC.GetStr("PATIOS_/_DECKS");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PCC_BSMT_GRG_WARNING {
              get {
                 return XVRC.GetStr("PCC_BSMT_GRG_WARNING");
              }
        }

        [Core.Sys.NotNull]
        static public string PCC_GARAGE_SF_WARNING {
              get {
                 return XVRC.GetStr("PCC_GARAGE_SF_WARNING");
              }
        }

        [Core.Sys.NotNull]
        static public string PCC_INVALID_CONFIG_WARNING {
              get {
                 return XVRC.GetStr("PCC_INVALID_CONFIG_WARNING");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PERCENT_OF_BASEMENT_THAT_IS_FINISHEDCOLON {
              get {
                 return XVRC.GetStr("PERCENT_OF_BASEMENT_THAT_IS_FINISHED:");
              }
        }

        [Core.Sys.NotNull]
        static public string PERCENT_OF_LOWEST_LEVEL_THAT_IS_FINISHEDCOLON {
              get {
                 return XVRC.GetStr("PERCENT_OF_LOWEST_LEVEL_THAT_IS_FINISHED:");
              }
        }

        [Core.Sys.NotNull]
        static public string PERMITS_SCHEDULE {
              get {
                 return XVRC.GetStr("PERMITS_SCHEDULE");
              }
        }

        /// <summary>
        /// {0} sits between PL_ and _DOES_NOT_EXIST.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PL_0_DOES_NOT_EXISTDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "PL_{0}_DOES_NOT_EXIST.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// arg0, arg1 and arg2 fill {0}, {1} and {2} in that order; the three-element array keeps
        /// the same order.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PL_DESC_0_SPECIFIES_CAT_AND_SEL_IN_IH_1_2([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
              string xvStr = "PL_DESC_{0}_SPECIFIES_CAT_AND_SEL_IN_IH_{1}_{2}";
              object[] args = new object[] { arg0, arg1, arg2};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same three-slot shape as the CAT_AND_SEL message; only the fixed text differs.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PL_DESC_0_SPECIFIES_PL_ITEM_IN_IH_1_2([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
              string xvStr = "PL_DESC_{0}_SPECIFIES_PL_ITEM_IN_IH_{1}_{2}";
              object[] args = new object[] { arg0, arg1, arg2};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// DOTNEWLINE stands for a period followed by the literal word NEWLINE.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PLEASE_SELECT_THE_NUMBER_OF_STORIESDOTNEWLINE {
              get {
                 return XVRC.GetStr("PLEASE_SELECT_THE_NUMBER_OF_STORIES.NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string PLEASE_WAIT {
              get {
                 return XVRC.GetStr("PLEASE_WAIT");
              }
        }

        /// <summary>
        /// Same _IS_INVALID_NEWLINE ending as the other field messages.
        /// </summary>
        [Core.Sys.NotNull]
        static public string POLICY_NUMBER_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("POLICY_NUMBER_IS_INVALID_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string POOL_LANAI_MISMATCH_PROMPT {
              get {
                 return XVRC.GetStr("POOL_LANAI_MISMATCH_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string POOL_MATERIAL {
              get {
                 return XVRC.GetStr("POOL_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string POOLS_AND_SPAS {
              get {
                 return XVRC.GetStr("POOLS_AND_SPAS");
              }
        }

        /// <summary>
        /// The key is PORCH/PATIO_#.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PORCH_PATIO_NUMBER {
              get {
                 return XVRC.GetStr("PORCH/PATIO_#");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_CEILING_FINISH {
              get {
                 return XVRC.GetStr("PORCH_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("PORCH_EXT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_FLOOR_COVER {
              get {
                 return XVRC.GetStr("PORCH_FLOOR_COVER");
              }
        }

        /// <summary>
        /// Porch has both FLOOR_COVER and FLOOR_COVERING keys, and they are separate.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PORCH_FLOOR_COVERING {
              get {
                 return XVRC.GetStr("PORCH_FLOOR_COVERING");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_INT_WALL_FINISH {
              get {
                 return XVRC.GetStr("PORCH_INT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_PATIO {
              get {
                 return XVRC.GetStr("PORCH_PATIO");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_ROOF_COVER {
              get {
                 return XVRC.GetStr("PORCH_ROOF_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string PORCH_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("PORCH_WALL_MATERIALS");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string POST_TYPECOLON {
              get {
                 return XVRC.GetStr("POST_TYPE:");
              }
        }

        [Core.Sys.NotNull]
        static public string PREMIUM {
              get {
                 return XVRC.GetStr("PREMIUM");
              }
        }

        /// <summary>
        /// ABBREV variant of PREMIUM.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PREMIUM_QUALITY_ABBREV {
              get {
                 return XVRC.GetStr("PREMIUM_QUALITY_ABBREV");
              }
        }

        /// <summary>
        /// Two values are packed into the array, but the key text has no slot items.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PREVIOUS_BASEMENT_QUALITY_HIGHER_THAN_STRUCTURAL_QUALITY_PROMPT([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "PREVIOUS_BASEMENT_QUALITY_HIGHER_THAN_STRUCTURAL_QUALITY_PROMPT";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// {0} is followed by a fixed period; SUGGESTED_OVERALL_QUALITY_TEXT_0DOT has the same
        /// shape.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PREVIOUS_OVERALL_QUALITY_TEXT_0DOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "PREVIOUS_OVERALL_QUALITY_TEXT_{0}.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string PRICE_LIST {
              get {
                 return XVRC.GetStr("PRICE_LIST");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY {
              get {
                 return XVRC.GetStr("PRIMARY");
              }
        }

        /// <summary>
        /// PRIMARY and PRIMARY_ differ only by the trailing underscore.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_ {
              get {
                 return XVRC.GetStr("PRIMARY_");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDING {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:");
              }
        }

        /// <summary>
        /// One slot for the use, where the attached-building version needs two; for "Office" the
        /// array is { "Office" }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_0COLON_QUALITY_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "PRIMARY_BUILDING:_{0}:_QUALITY_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Single-slot primary-building form for square footage.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_0COLON_SQUARE_FOOTAGE_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "PRIMARY_BUILDING:_{0}:_SQUARE_FOOTAGE_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Single-slot primary-building form for use.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_0COLON_USE_IS_INVALIDDOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "PRIMARY_BUILDING:_{0}:_USE_IS_INVALID.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Property with no slot, unlike ATTACHED_BUILDING_0COLON_BUSHEL_CAPACITY_IS_INVALIDDOT,
        /// which takes the building number.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_BUSHEL_CAPACITY_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_BUSHEL_CAPACITY_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_DIAMETER_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_DIAMETER_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_HEIGHT_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_HEIGHT_IS_INVALID.");
              }
        }

        /// <summary>
        /// Fixed-text form; the attached-building version takes a slot and has a double underscore
        /// after its colon.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_LENGTH_AND_WIDTH_DO_NOT_MATCH_TOTAL_SQUARE_FOOTAGEDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_LENGTH_AND_WIDTH_DO_NOT_MATCH_TOTAL_SQUARE_FOOTAGE.");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_LENGTH_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_LENGTH_IS_INVALID.");
              }
        }

        /// <summary>
        /// Fixed-text form of the summed-square-footage check for the primary building.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_TOTAL_SQUARE_FOOTAGE_DOES_NOT_EQUAL_SUMMED_SQUARE_FOOTAGES_OF_USES_IN_BUILDINGDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_TOTAL_SQUARE_FOOTAGE_DOES_NOT_EQUAL_SUMMED_SQUARE_FOOTAGES_OF_USES_IN_BUILDING.");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_TOTAL_SQUARE_FOOTAGE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_TOTAL_SQUARE_FOOTAGE_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string PRIMARY_BUILDINGCOLON_WIDTH_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("PRIMARY_BUILDING:_WIDTH_IS_INVALID.");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PRIMARY_USE_COSTCOLON {
              get {
                 return XVRC.GetStr("PRIMARY_USE_COST:");
              }
        }

        [Core.Sys.NotNull]
        static public string PROFILE {
              get {
                 return XVRC.GetStr("PROFILE");
              }
        }

        /// <summary>
        /// PROFILE and PROFILE_CAPS are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string PROFILE_CAPS {
              get {
                 return XVRC.GetStr("PROFILE_CAPS");
              }
        }

        [Core.Sys.NotNull]
        static public string PROPERTY {
              get {
                 return XVRC.GetStr("PROPERTY");
              }
        }

        [Core.Sys.NotNull]
        static public string PROPERTY_SLOPE {
              get {
                 return XVRC.GetStr("PROPERTY_SLOPE");
              }
        }

        [Core.Sys.NotNull]
        static public string PURPOSE {
              get {
                 return XVRC.GetStr("PURPOSE");
              }
        }

        [Core.Sys.NotNull]
        static public string PURPOSE_OR_USE {
              get {
                 return XVRC.GetStr("PURPOSE_OR_USE");
              }
        }

        [Core.Sys.NotNull]
        static public string QUALITY {
              get {
                 return XVRC.GetStr("QUALITY");
              }
        }

        /// <summary>
        /// QUALITY and QUALITYCOLON differ only by the colon.
        /// </summary>
        [Core.Sys.NotNull]
        static public string QUALITYCOLON {
              get {
                 return XVRC.GetStr("QUALITY:");
              }
        }

        [Core.Sys.NotNull]
        static public string QUALITY_IS_INVALID {
              get {
                 return XVRC.GetStr("QUALITY_IS_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string QUALITY_WIZARD {
              get {
                 return XVRC.GetStr("QUALITY_WIZARD");
              }
        }

        /// <summary>
        /// The key is RAILING/WALL_TYPE:.
        /// </summary>
        [Core.Sys.NotNull]
        static public string RAILING_WALL_TYPECOLON {
              get {
                 return XVRC.GetStr("RAILING/WALL_TYPE:");
              }
        }

        /// <summary>
        /// Triple underscore stands for _/_.
        /// </summary>
        [Core.Sys.NotNull]
        static public string RANGE___OVENS {
              get {
                 return XVRC.GetStr("RANGE_/_OVENS");
              }
        }

        [Core.Sys.NotNull]
        static public string RANGE_HOOD {
              get {
                 return XVRC.GetStr("RANGE_HOOD");
              }
        }

        [Core.Sys.NotNull]
        static public string RANGE_HOODS {
              get {
                 return XVRC.GetStr("RANGE_HOODS");
              }
        }

        /// <summary>
        /// RANGE_OVEN and RANGE___OVENS are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string RANGE_OVEN {
              get {
                 return XVRC.GetStr("RANGE_OVEN");
              }
        }

        /// <summary>
        /// REAPPLYING_ keys mirror the APPLYING_ ones, each in an undotted and a dotted form.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REAPPLYING_FOUNDATION_DEFAULTS {
              get {
                 return XVRC.GetStr("REAPPLYING_FOUNDATION_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of REAPPLYING_FOUNDATION_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REAPPLYING_FOUNDATION_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("REAPPLYING_FOUNDATION_DEFAULTS...");
              }
        }

        [Core.Sys.NotNull]
        static public string REAPPLYING_ROOM_COUNT_DEFAULTS {
              get {
                 return XVRC.GetStr("REAPPLYING_ROOM_COUNT_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of REAPPLYING_ROOM_COUNT_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REAPPLYING_ROOM_COUNT_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("REAPPLYING_ROOM_COUNT_DEFAULTS...");
              }
        }

        [Core.Sys.NotNull]
        static public string REAPPLYING_STRUCTURE_DEFAULTS {
              get {
                 return XVRC.GetStr("REAPPLYING_STRUCTURE_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of REAPPLYING_STRUCTURE_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REAPPLYING_STRUCTURE_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("REAPPLYING_STRUCTURE_DEFAULTS...");
              }
        }

        [Core.Sys.NotNull]
        static public string REAPPLYING_STYLE_DEFAULTS {
              get {
                 return XVRC.GetStr("REAPPLYING_STYLE_DEFAULTS");
              }
        }

        /// <summary>
        /// Dotted twin of REAPPLYING_STYLE_DEFAULTS.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REAPPLYING_STYLE_DEFAULTSDOTDOTDOT {
              get {
                 return XVRC.GetStr("REAPPLYING_STYLE_DEFAULTS...");
              }
        }

        [Core.Sys.NotNull]
        static public string RECTANGLE {
              get {
                 return XVRC.GetStr("RECTANGLE");
              }
        }

        /// <summary>
        /// END and START are separate keys; nothing here joins them.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REDUNDANT_UPGRADES_END {
              get {
                 return XVRC.GetStr("REDUNDANT_UPGRADES_END");
              }
        }

        [Core.Sys.NotNull]
        static public string REDUNDANT_UPGRADES_START {
              get {
                 return XVRC.GetStr("REDUNDANT_UPGRADES_START");
              }
        }

        [Core.Sys.NotNull]
        static public string REFRIGERATOR {
              get {
                 return XVRC.GetStr("REFRIGERATOR");
              }
        }

        [Core.Sys.NotNull]
        static public string REFRIGERATORS {
              get {
                 return XVRC.GetStr("REFRIGERATORS");
              }
        }

        [Core.Sys.NotNull]
        static public string REMOVE {
              get {
                 return XVRC.GetStr("REMOVE");
              }
        }

        /// <summary>
        /// Progress text with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REMOVING_EXISTING_DATA_RECORDS {
              get {
                 return XVRC.GetStr("REMOVING_EXISTING_DATA_RECORDS");
              }
        }

        [Core.Sys.NotNull]
        static public string REMOVING_EXISTING_LINE_ITEMS {
              get {
                 return XVRC.GetStr("REMOVING_EXISTING_LINE_ITEMS");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string REQUIRED_FIELD_NOTE {
              get {
                 return XVRC.GetStr("REQUIRED_FIELD_NOTE");
              }
        }

        [Core.Sys.NotNull]
        static public string RESIDENTIAL_ {
              get {
                 return XVRC.GetStr("RESIDENTIAL_");
              }
        }

        [Core.Sys.NotNull]
        static public string RESULTS {
              get {
                 return XVRC.GetStr("RESULTS");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_COVERING {
              get {
                 return XVRC.GetStr("ROOF_COVERING");
              }
        }

        /// <summary>
        /// ROOF_COVERING and ROOF_COVERINGCOLON differ only by the colon.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ROOF_COVERINGCOLON {
              get {
                 return XVRC.GetStr("ROOF_COVERING:");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_COVERING_DO_NOT_ADD_TO_100PERCENTDOT {
              get {
                 return XVRC.GetStr("ROOF_COVERING_DO_NOT_ADD_TO_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_FEATURES {
              get {
                 return XVRC.GetStr("ROOF_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_MATERIAL {
              get {
                 return XVRC.GetStr("ROOF_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_STRUCTURE {
              get {
                 return XVRC.GetStr("ROOF_STRUCTURE");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_SYSTEMS {
              get {
                 return XVRC.GetStr("ROOF_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOF_TYPE {
              get {
                 return XVRC.GetStr("ROOF_TYPE");
              }
        }

        /// <summary>
        /// Colon-ended twin of ROOF_TYPE.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ROOF_TYPECOLON {
              get {
                 return XVRC.GetStr("ROOF_TYPE:");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOM_FEATURES {
              get {
                 return XVRC.GetStr("ROOM_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string ROOM_TYPE {
              get {
                 return XVRC.GetStr("ROOM_TYPE");
              }
        }

        [Core.Sys.NotNull]
        static public string SAVING_CURRENT_DATA {
              get {
                 return XVRC.GetStr("SAVING_CURRENT_DATA");
              }
        }

        /// <summary>
        /// Dotted twin of SAVING_CURRENT_DATA.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SAVING_CURRENT_DATADOTDOTDOT {
              get {
                 return XVRC.GetStr("SAVING_CURRENT_DATA...");
              }
        }

        [Core.Sys.NotNull]
        static public string SAVING_CURRENT_PAGE_DATA {
              get {
                 return XVRC.GetStr("SAVING_CURRENT_PAGE_DATA");
              }
        }

        [Core.Sys.NotNull]
        static public string SAVING_MASTER_INFORMATION {
              get {
                 return XVRC.GetStr("SAVING_MASTER_INFORMATION");
              }
        }

        /// <summary>
        /// Dotted form with no undotted SAVING_PAGE_DATA twin.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SAVING_PAGE_DATADOTDOTDOT {
              get {
                 return XVRC.GetStr("SAVING_PAGE_DATA...");
              }
        }

        [Core.Sys.NotNull]
        static public string SAVING_VALUATION {
              get {
                 return XVRC.GetStr("SAVING_VALUATION");
              }
        }

        [Core.Sys.NotNull]
        static public string SCREENED_LANAI {
              get {
                 return XVRC.GetStr("SCREENED_LANAI");
              }
        }

        [Core.Sys.NotNull]
        static public string SECOND_STORY_LOFT {
              get {
                 return XVRC.GetStr("SECOND_STORY_LOFT");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SECTION_W_SAME_TAG_MESSAGE {
              get {
                 return XVRC.GetStr("SECTION_W_SAME_TAG_MESSAGE");
              }
        }

        /// <summary>
        /// The key is SECTIONS_NOT_FULLY_COMPLETED.__CALCULATEANYWAY?, with CALCULATEANYWAY as one
        /// word.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SECTIONS_NOT_FULLY_COMPLETEDDOT__CALCULATEANYWAY {
              get {
                 return XVRC.GetStr("SECTIONS_NOT_FULLY_COMPLETED.__CALCULATEANYWAY?");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SELECT_THE_OVERALL_QUALITY_FOR_THIS_STRUCTURE_AND_THEN_CLICK_ON_OKCOLON {
              get {
                 return XVRC.GetStr("SELECT_THE_OVERALL_QUALITY_FOR_THIS_STRUCTURE_AND_THEN_CLICK_ON_OK:");
              }
        }

        [Core.Sys.NotNull]
        static public string SEPARATE_SHOWER {
              get {
                 return XVRC.GetStr("SEPARATE_SHOWER");
              }
        }

        [Core.Sys.NotNull]
        static public string SEPARATE_SHOWERS {
              get {
                 return XVRC.GetStr("SEPARATE_SHOWERS");
              }
        }

        [Core.Sys.NotNull]
        static public string SHAPE {
              get {
                 return XVRC.GetStr("SHAPE");
              }
        }

        /// <summary>
        /// COLON_ stands for :_ at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SHAPECOLON_ {
              get {
                 return XVRC.GetStr("SHAPE:_");
              }
        }

        [Core.Sys.NotNull]
        static public string SINKS {
              get {
                 return XVRC.GetStr("SINKS");
              }
        }

        [Core.Sys.NotNull]
        static public string SITE_ACCESS {
              get {
                 return XVRC.GetStr("SITE_ACCESS");
              }
        }

        /// <summary>
        /// This key is SITE_BUILT_ATTACHMENT_#, with underscores throughout.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SITE_BUILT_ATTACHMENT_NUMBER {
              get {
                 return XVRC.GetStr("SITE_BUILT_ATTACHMENT_#");
              }
        }

        /// <summary>
        /// This key is SITE-BUILT_ATTACHMENT_, with a hyphen, so the two similar names hand over
        /// differently spelled keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SITE_BUILT_ATTACHMENT_ {
              get {
                 return XVRC.GetStr("SITE-BUILT_ATTACHMENT_");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SIZECOLON {
              get {
                 return XVRC.GetStr("SIZE:");
              }
        }

        [Core.Sys.NotNull]
        static public string SKETCH {
              get {
                 return XVRC.GetStr("SKETCH");
              }
        }

        [Core.Sys.NotNull]
        static public string SMALL {
              get {
                 return XVRC.GetStr("SMALL");
              }
        }

        [Core.Sys.NotNull]
        static public string SPECIALTY_SYSTEMS {
              get {
                 return XVRC.GetStr("SPECIALTY_SYSTEMS");
              }
        }

        [Core.Sys.NotNull]
        static public string SPORTS_COURT_ROOM_FEATURES {
              get {
                 return XVRC.GetStr("SPORTS_COURT_ROOM_FEATURES");
              }
        }

        [Core.Sys.NotNull]
        static public string SQUARE_FEET {
              get {
                 return XVRC.GetStr("SQUARE_FEET");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SQUARE_FOOTAGECOLON {
              get {
                 return XVRC.GetStr("SQUARE_FOOTAGE:");
              }
        }

        /// <summary>
        /// {0} closes the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SQUARE_FOOTAGE_DETAIL_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "SQUARE_FOOTAGE_DETAIL_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string SQUARE_FOOTAGE_DISCREPANCY_ERROR_MESSAGE {
              get {
                 return XVRC.GetStr("SQUARE_FOOTAGE_DISCREPANCY_ERROR_MESSAGE");
              }
        }

        [Core.Sys.NotNull]
        static public string SQUARE_FOOTAGE_IS_INVALID {
              get {
                 return XVRC.GetStr("SQUARE_FOOTAGE_IS_INVALID");
              }
        }

        /// <summary>
        /// Dotted twin of SQUARE_FOOTAGE_IS_INVALID.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SQUARE_FOOTAGE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("SQUARE_FOOTAGE_IS_INVALID.");
              }
        }

        /// <summary>
        /// The first 0 in the key is a literal digit, and only the last slot is {0}; for arg0 =
        /// 5000 the array is { 5000 }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SQUARE_FOOTAGE_MUST_BE_GREATER_THAN_0_AND_LESS_THAN_0DOTNEWLINE([Core.Sys.NotNull] object arg0) {
              string xvStr = "SQUARE_FOOTAGE_MUST_BE_GREATER_THAN_0_AND_LESS_THAN_{0}.NEWLINE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string STAIRCASES_AND_CONVEYANCES {
              get {
                 return XVRC.GetStr("STAIRCASES_AND_CONVEYANCES");
              }
        }

        [Core.Sys.NotNull]
        static public string STANDARD {
              get {
                 return XVRC.GetStr("STANDARD");
              }
        }

        /// <summary>
        /// ABBREV variant of STANDARD.
        /// </summary>
        [Core.Sys.NotNull]
        static public string STANDARD_QUALITY_ABBREV {
              get {
                 return XVRC.GetStr("STANDARD_QUALITY_ABBREV");
              }
        }

        [Core.Sys.NotNull]
        static public string STATE_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("STATE_IS_INVALID_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string STORIES {
              get {
                 return XVRC.GetStr("STORIES");
              }
        }

        /// <summary>
        /// 6 is a literal digit in the key; no height is passed in.
        /// </summary>
        [Core.Sys.NotNull]
        static public string STORY_HEIGHT_LESS_THAN_6_FTDOT {
              get {
                 return XVRC.GetStr("STORY_HEIGHT_LESS_THAN_6_FT.");
              }
        }

        [Core.Sys.NotNull]
        static public string STREET_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("STREET_IS_INVALID_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string STRUCTURAL_FEATURES {
              get {
                 return XVRC.GetStr("STRUCTURAL_FEATURES");
              }
        }

        /// <summary>
        /// COLON_ stands for :_ at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string STRUCTURAL_FEATURESCOLON_ {
              get {
                 return XVRC.GetStr("STRUCTURAL_FEATURES:_");
              }
        }

        [Core.Sys.NotNull]
        static public string STRUCTURAL_OPTIONS {
              get {
                 return XVRC.GetStr("STRUCTURAL_OPTIONS");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string STRUCTURAL_OPTIONS_DO_NOT_APPLY {
              get {
                 return XVRC.GetStr("STRUCTURAL_OPTIONS_DO_NOT_APPLY");
              }
        }

        [Core.Sys.NotNull]
        static public string STRUCTURE {
              get {
                 return XVRC.GetStr("STRUCTURE");
              }
        }

        [Core.Sys.NotNull]
        static public string STRUCTURE_STYLE {
              get {
                 return XVRC.GetStr("STRUCTURE_STYLE");
              }
        }

        /// <summary>
        /// Mirror of PREVIOUS_OVERALL_QUALITY_TEXT_0DOT, with one slot before a fixed period.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SUGGESTED_OVERALL_QUALITY_TEXT_0DOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "SUGGESTED_OVERALL_QUALITY_TEXT_{0}.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string SUNROOM {
              get {
                 return XVRC.GetStr("SUNROOM");
              }
        }

        /// <summary>
        /// The sunroom family has the same six finish and material keys as garage.
        /// </summary>
        [Core.Sys.NotNull]
        static public string SUNROOM_CEILING_FINISH {
              get {
                 return XVRC.GetStr("SUNROOM_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string SUNROOM_EXT_WALL_FINISH {
              get {
                 return XVRC.GetStr("SUNROOM_EXT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string SUNROOM_FLOOR_COVER {
              get {
                 return XVRC.GetStr("SUNROOM_FLOOR_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string SUNROOM_INT_WALL_FINISH {
              get {
                 return XVRC.GetStr("SUNROOM_INT_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string SUNROOM_ROOF_COVER {
              get {
                 return XVRC.GetStr("SUNROOM_ROOF_COVER");
              }
        }

        [Core.Sys.NotNull]
        static public string SUNROOM_WALL_MATERIALS {
              get {
                 return XVRC.GetStr("SUNROOM_WALL_MATERIALS");
              }
        }

        [Core.Sys.NotNull]
        static public string SYSTEMS {
              get {
                 return XVRC.GetStr("SYSTEMS");
              }
        }

        /// <summary>
        /// Three slots in order: tag, then the two IH parts.
        /// </summary>
        [Core.Sys.NotNull]
        static public string TAG_0_ALREADY_USED_IN_IH_1_2([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
              string xvStr = "TAG_{0}_ALREADY_USED_IN_IH_{1}_{2}";
              object[] args = new object[] { arg0, arg1, arg2};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Here 0 is literal key text, not a slot, so this is a property.
        /// </summary>
        [Core.Sys.NotNull]
        static public string TAG_S_0_GENERAL {
              get {
                 return XVRC.GetStr("TAG_S_0_GENERAL");
              }
        }

        [Core.Sys.NotNull]
        static public string TAG_S_BASEMENT_ROOM {
              get {
                 return XVRC.GetStr("TAG_S_BASEMENT_ROOM");
              }
        }

        [Core.Sys.NotNull]
        static public string TAX_JURISDICTION_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("TAX_JURISDICTION_IS_INVALID_NEWLINE");
              }
        }

        /// <summary>
        /// Key identical to the name apart from the dot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_AVERAGE_STORY_HEIGHT_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_AVERAGE_STORY_HEIGHT_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_COUNTERS_ARE_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_COUNTERS_ARE_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_EAVE_HEIGHT_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_EAVE_HEIGHT_IS_INVALID.");
              }
        }

        /// <summary>
        /// Full sentence with a fixed 100%.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_EXTERIOR_WALL_CONSTRUCTION_PERCENTAGE_DOES_NOT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_EXTERIOR_WALL_CONSTRUCTION_PERCENTAGE_DOES_NOT_TOTAL_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_EXTERIOR_WALL_MATERIAL_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_EXTERIOR_WALL_MATERIAL_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_EXTERIOR_WALL_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_EXTERIOR_WALL_MATERIAL_PERCENTAGE_DOESN'T_TOTAL_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FLOOR_COVERING_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_FLOOR_COVERING_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_MATERIAL_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_MATERIAL_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_MATERIAL_PERCENTAGE_DOESN'T_TOTAL_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_PERCENTAGE_DOESN'T_TOTAL_100%.");
              }
        }

        /// <summary>
        /// HAS_NOT_BEEN_SELECTED and WAS_NOT_SELECTED below are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_SHAPE_HAS_NOT_BEEN_SELECTEDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_SHAPE_HAS_NOT_BEEN_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_SHAPE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_SHAPE_IS_INVALID.");
              }
        }

        /// <summary>
        /// Past-tense twin of the HAS_NOT_BEEN_SELECTED shape message.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_SHAPE_WAS_NOT_SELECTEDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_SHAPE_WAS_NOT_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_SLOPE_HAS_NOT_BEEN_SELECTEDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_SLOPE_HAS_NOT_BEEN_SELECTED.");
              }
        }

        /// <summary>
        /// Past-tense twin of the slope message.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_SLOPE_WAS_NOT_SELECTEDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_SLOPE_WAS_NOT_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_TYPE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_TYPE_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_FOUNDATION_TYPE_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_FOUNDATION_TYPE_PERCENTAGE_DOESN'T_TOTAL_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_INTERIOR_FINISH_UPGRADES_CEILING_FINISH {
              get {
                 return XVRC.GetStr("THE_INTERIOR_FINISH_UPGRADES_CEILING_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_INTERIOR_FINISH_UPGRADES_FLOOR_COVERING {
              get {
                 return XVRC.GetStr("THE_INTERIOR_FINISH_UPGRADES_FLOOR_COVERING");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_INTERIOR_FINISH_UPGRADES_WALL_FINISH {
              get {
                 return XVRC.GetStr("THE_INTERIOR_FINISH_UPGRADES_WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_INTERIOR_WALL_FINISH_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_INTERIOR_WALL_FINISH_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_INTERIOR_WALL_MATERIAL_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_INTERIOR_WALL_MATERIAL_PERCENTAGE_DOESN'T_TOTAL_100%.");
              }
        }

        /// <summary>
        /// THE-prefixed twin of LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE {
              get {
                 return XVRC.GetStr("THE_LENGTH_AND_WIDTH_DO_NOT_MATCH_THE_GIVEN_SQUARE_FOOTAGE");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_NUMBER_OF_STORIES_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_NUMBER_OF_STORIES_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_NUMBER_OF_UNITS_IS_INVALID {
              get {
                 return XVRC.GetStr("THE_NUMBER_OF_UNITS_IS_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_ROOF_MATERIAL_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_ROOF_MATERIAL_IS_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_ROOF_TYPE_HAS_NOT_BEEN_SELECTEDDOT {
              get {
                 return XVRC.GetStr("THE_ROOF_TYPE_HAS_NOT_BEEN_SELECTED.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_SUPPORTING_WALLS_PERCENTAGE_DOESNT_TOTAL_100PERCENTDOT {
              get {
                 return XVRC.GetStr("THE_SUPPORTING_WALLS_PERCENTAGE_DOESN'T_TOTAL_100%.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_TOTAL_SQUARE_FOOTAGE_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_TOTAL_SQUARE_FOOTAGE_IS_INVALID.");
              }
        }

        /// <summary>
        /// The key stops at LESS_THAN with no slot for the figure.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_TOTAL_SQUARE_FOOTAGE_IS_LESS_THAN {
              get {
                 return XVRC.GetStr("THE_TOTAL_SQUARE_FOOTAGE_IS_LESS_THAN");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_TOTAL_SQUARE_FOOTAGE_OF_FINISHED {
              get {
                 return XVRC.GetStr("THE_TOTAL_SQUARE_FOOTAGE_OF_FINISHED");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_TYPE_OF_CONSTRUCTION_PERCENTAGES {
              get {
                 return XVRC.GetStr("THE_TYPE_OF_CONSTRUCTION_PERCENTAGES");
              }
        }

        /// <summary>
        /// The key has a comma before NEWLINE that the name drops.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_VALUATION_CANNOT_BE_MARKED_COMPLETED_YET_NEWLINE_MISSING_INFORMATIONDOT {
              get {
                 return XVRC.GetStr("THE_VALUATION_CANNOT_BE_MARKED_COMPLETED_YET,NEWLINE_MISSING_INFORMATION.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_VANITY_TOPS_ARE_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_VANITY_TOPS_ARE_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string THE_YEAR_BUILT_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_YEAR_BUILT_IS_INVALID.");
              }
        }

        /// <summary>
        /// {0} closes the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_YEAR_THE_HOME_WAS_BUILT_IS_LESS_THAN_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "THE_YEAR_THE_HOME_WAS_BUILT_IS_LESS_THAN_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("THE_YEAR_THE_STRUCTURE_WAS_BUILT_IS_INVALID.");
              }
        }

        /// <summary>
        /// The key contains ADDITION(S), and the name drops the parentheses.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THE_YEAR_THE_STRUCTURE_WAS_BUILT_MUST_BE_EQUAL_TO_OR_LESS_THAN_THE_YEAR_THE_ADDITIONS_WERE_BUILTDOT {
              get {
                 return XVRC.GetStr("THE_YEAR_THE_STRUCTURE_WAS_BUILT_MUST_BE_EQUAL_TO_OR_LESS_THAN_THE_YEAR_THE_ADDITION(S)_WERE_BUILT.");
              }
        }

        /// <summary>
        /// {0} closes the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "THERE_IS_NO_DATA_IN_ITEM_HIERARCHY_FOR_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// TIMES stands for the asterisks around the key text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string TIMESNEW_ADDITIONTIMES {
              get {
                 return XVRC.GetStr("*NEW_ADDITION*");
              }
        }

        /// <summary>
        /// Same asterisk wrapping as the new-addition key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string TIMESNO_REPLACEMENTTIMES {
              get {
                 return XVRC.GetStr("*NO_REPLACEMENT*");
              }
        }

        [Core.Sys.NotNull]
        static public string TOILET {
              get {
                 return XVRC.GetStr("TOILET");
              }
        }

        [Core.Sys.NotNull]
        static public string TOTAL {
              get {
                 return XVRC.GetStr("TOTAL");
              }
        }

        /// <summary>
        /// 100 and the period are fixed text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string TOTAL_PERCENTAGE_REPLACED_IS_GREATER_THAN_100DOT {
              get {
                 return XVRC.GetStr("TOTAL_PERCENTAGE_REPLACED_IS_GREATER_THAN_100.");
              }
        }

        [Core.Sys.NotNull]
        static public string TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALIDDOT {
              get {
                 return XVRC.GetStr("TOTAL_SQUARE_FOOTAGE_FINISHED_LIVING_AREA_INVALID.");
              }
        }

        [Core.Sys.NotNull]
        static public string TOTAL_SQUARE_FOOTAGE_IS_REQUIRED {
              get {
                 return XVRC.GetStr("TOTAL_SQUARE_FOOTAGE_IS_REQUIRED");
              }
        }

        [Core.Sys.NotNull]
        static public string TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGEDOT {
              get {
                 return XVRC.GetStr("TOTAL_SQUARE_FOOTAGE_LESS_THAN_ADDITIONS_TOTAL_SQUARE_FOOTAGE.");
              }
        }

        /// <summary>
        /// {0} closes the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string TOTAL_SQUARE_FOOTAGE_OF_ALL_BUILDINGS_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "TOTAL_SQUARE_FOOTAGE_OF_ALL_BUILDINGS_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string TYPECOLON {
              get {
                 return XVRC.GetStr("TYPE:");
              }
        }

        [Core.Sys.NotNull]
        static public string TYPE_IS_A_REQUIRED_FIELD {
              get {
                 return XVRC.GetStr("TYPE_IS_A_REQUIRED_FIELD");
              }
        }

        [Core.Sys.NotNull]
        static public string TYPE_OF_CONSTRUCTION {
              get {
                 return XVRC.GetStr("TYPE_OF_CONSTRUCTION");
              }
        }

        [Core.Sys.NotNull]
        static public string TYPE_OF_CONSTRUCTIONCOLON {
              get {
                 return XVRC.GetStr("TYPE_OF_CONSTRUCTION:");
              }
        }

        /// <summary>
        /// The slot is followed by literal _NEWLINE text.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNABLE_TO_EVALUATE_0_NEWLINE([Core.Sys.NotNull] object arg0) {
              string xvStr = "UNABLE_TO_EVALUATE_{0}_NEWLINE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string UNABLE_TO_EVALUATE_EXPRESSIONS {
              get {
                 return XVRC.GetStr("UNABLE_TO_EVALUATE_EXPRESSIONS");
              }
        }

        /// <summary>
        /// Two slots: page in {0} and parent in {1}.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNABLE_TO_FIND_PAGE_0_UNDER_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "UNABLE_TO_FIND_PAGE_{0}_UNDER_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string UNABLE_TO_FIND_ROOM_IN_CALCULATEQUANTITIES {
              get {
                 return XVRC.GetStr("UNABLE_TO_FIND_ROOM_IN_CALCULATEQUANTITIES");
              }
        }

        [Core.Sys.NotNull]
        static public string UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NO_STATUS_CHANGE_NOTICE {
              get {
                 return XVRC.GetStr("UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NO_STATUS_CHANGE_NOTICE");
              }
        }

        [Core.Sys.NotNull]
        static public string UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NOTICE {
              get {
                 return XVRC.GetStr("UNABLE_TO_OBTAIN_QUESTIONS_FROM_IH_NOTICE");
              }
        }

        /// <summary>
        /// The key spells READ-ONLY with a hyphen.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNABLE_TO_OPEN_VALUATION_READ_ONLY_NOTICE {
              get {
                 return XVRC.GetStr("UNABLE_TO_OPEN_VALUATION_READ-ONLY_NOTICE");
              }
        }

        [Core.Sys.NotNull]
        static public string UNABLE_TO_READ_IH {
              get {
                 return XVRC.GetStr("UNABLE_TO_READ_IH");
              }
        }

        [Core.Sys.NotNull]
        static public string UNABLE_TO_RETRIEVE_ZIP_CODE_TABLE {
              get {
                 return XVRC.GetStr("UNABLE_TO_RETRIEVE_ZIP_CODE_TABLE");
              }
        }

        [Core.Sys.NotNull]
        static public string UNIT_SIZE {
              get {
                 return XVRC.GetStr("UNIT_SIZE");
              }
        }

        [Core.Sys.NotNull]
        static public string UNKNOWN {
              get {
                 return XVRC.GetStr("UNKNOWN");
              }
        }

        /// <summary>
        /// Three slots: command, then the two hierarchy parts.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_COMMAND_0_USED_IN_ITEM_HIERARCHY_1_2([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
              string xvStr = "UNKNOWN_COMMAND_{0}_USED_IN_ITEM_HIERARCHY_{1}_{2}";
              object[] args = new object[] { arg0, arg1, arg2};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Two slots: tag and location.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_DECK_SHAPE_TAG_0_IN_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "UNKNOWN_DECK_SHAPE_TAG_{0}_IN_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Same two-slot shape as INVALID_IH_ENTRY_0_UNDER_1 with a different key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_IH_ENTRY_0_UNDER_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "UNKNOWN_IH_ENTRY_{0}_UNDER_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// COLON_ stands for :_ before the slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_OPTIONCOLON_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "UNKNOWN_OPTION:_{0}";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The key puts single quotes around {0}.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_QUESTION_SECTION_0_IN_DEFAULT_ROOM_DATA([Core.Sys.NotNull] object arg0) {
              string xvStr = "UNKNOWN_QUESTION_SECTION_'{0}'_IN_DEFAULT_ROOM_DATA";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// SLASHSLASH is literal text between {1} and {2}, as in
        /// DELIMITER_MISSING_IN_IH_IN_0SLASHSLASH1.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_ROOM_TYPE_0_USED_IN_ITEM_HIERARCHY_1SLASHSLASH2([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1, [Core.Sys.NotNull] object arg2) {
              string xvStr = "UNKNOWN_ROOM_TYPE_{0}_USED_IN_ITEM_HIERARCHY_{1}SLASHSLASH{2}";
              object[] args = new object[] { arg0, arg1, arg2};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// arg0 fills the value slot and arg1 the variable slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_VALUE_0_FOR_VARIABLE_1_IN_ITEM_HIERARCHY_HEADER([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "UNKNOWN_VALUE_{0}_FOR_VARIABLE_{1}_IN_ITEM_HIERARCHY_HEADER";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string UNKNOWN_VAR_0_IN_DEFAULT_ROOM_DATA([Core.Sys.NotNull] object arg0) {
              string xvStr = "UNKNOWN_VAR_'{0}'_IN_DEFAULT_ROOM_DATA";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// One-slot form; the _1 method below is a separate key with a second slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_VARIABLE_0_IN_ITEM_HIERARCHY_HEADER([Core.Sys.NotNull] object arg0) {
              string xvStr = "UNKNOWN_VARIABLE_{0}_IN_ITEM_HIERARCHY_HEADER";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Two-slot counterpart that adds the header value after the variable.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UNKNOWN_VARIABLE_0_IN_ITEM_HIERARCHY_HEADER_1([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "UNKNOWN_VARIABLE_{0}_IN_ITEM_HIERARCHY_HEADER_{1}";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string UPDATE_CLIENT_INFO_IN_XC_PROMPT {
              get {
                 return XVRC.GetStr("UPDATE_CLIENT_INFO_IN_XC_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string UPDATES_TO_THE_EXTERIOR_OF_THE_UNIT {
              get {
                 return XVRC.GetStr("UPDATES_TO_THE_EXTERIOR_OF_THE_UNIT");
              }
        }

        /// <summary>
        /// Country key paired with CANADA.
        /// </summary>
        [Core.Sys.NotNull]
        static public string USA {
              get {
                 return XVRC.GetStr("USA");
              }
        }

        [Core.Sys.NotNull]
        static public string USE {
              get {
                 return XVRC.GetStr("USE");
              }
        }

        [Core.Sys.NotNull]
        static public string USECOLON {
              get {
                 return XVRC.GetStr("USE:");
              }
        }

        /// <summary>
        /// Triple underscore stands for _-_ at the end of the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string USE___ {
              get {
                 return XVRC.GetStr("USE_-_");
              }
        }

        [Core.Sys.NotNull]
        static public string USE_IS_INVALID {
              get {
                 return XVRC.GetStr("USE_IS_INVALID");
              }
        }

        /// <summary>
        /// Singular form; USER_DEFINED_FEATURES below is separate.
        /// </summary>
        [Core.Sys.NotNull]
        static public string USER_DEFINED_FEATURE {
              get {
                 return XVRC.GetStr("USER_DEFINED_FEATURE");
              }
        }

        [Core.Sys.NotNull]
        static public string USER_DEFINED_FEATURES {
              get {
                 return XVRC.GetStr("USER_DEFINED_FEATURES");
              }
        }

        /// <summary>
        /// The apostrophe in CAN'T is dropped from the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string VAL_SAVE_AS_CANT_LOCK_PROMPT {
              get {
                 return XVRC.GetStr("VAL_SAVE_AS_CAN'T_LOCK_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string VALUATIONDOT {
              get {
                 return XVRC.GetStr("VALUATION.");
              }
        }

        /// <summary>
        /// The key ends with the literal text NEWLINE_NEWLINE after a colon.
        /// </summary>
        [Core.Sys.NotNull]
        static public string VALUATION_CANNOT_BE_MARKED_COMPLETE_YET__FOLLOWING_INFO_MISSINGCOLONNEWLINE_NEWLINE {
              get {
                 return XVRC.GetStr("VALUATION_CANNOT_BE_MARKED_COMPLETE_YET,_FOLLOWING_INFO_MISSING:NEWLINE_NEWLINE");
              }
        }

        /// <summary>
        /// Same ending as the mark-complete message, with PRINTED. in place of the first clause.
        /// </summary>
        [Core.Sys.NotNull]
        static public string VALUATION_CANNOT_BE_PRINTEDDOT_FOLLOWING_INFORMATION_MISSINGCOLONNEWLINE_NEWLINE {
              get {
                 return XVRC.GetStr("VALUATION_CANNOT_BE_PRINTED._FOLLOWING_INFORMATION_MISSING:NEWLINE_NEWLINE");
              }
        }

        [Core.Sys.NotNull]
        static public string VALUATION_TOTALS_CANNOT_BE_CALCULATED_PROMPT {
              get {
                 return XVRC.GetStr("VALUATION_TOTALS_CANNOT_BE_CALCULATED_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string VALUES_CHANGED_AFFECTING_DEFAULT_FOUNDATION_VALUES_PROMPT {
              get {
                 return XVRC.GetStr("VALUES_CHANGED_AFFECTING_DEFAULT_FOUNDATION_VALUES_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string VALUES_CHANGED_AFFECTING_DEFAULT_ROOM_COUNT_STRUCTURE_VALUES_PROMPT {
              get {
                 return XVRC.GetStr("VALUES_CHANGED_AFFECTING_DEFAULT_ROOM_COUNT_STRUCTURE_VALUES_PROMPT");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string VALUES_CHANGED_AFFECTING_DEFAULT_STYLE_VALUES_PROMPT {
              get {
                 return XVRC.GetStr("VALUES_CHANGED_AFFECTING_DEFAULT_STYLE_VALUES_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string VANITY_CABINET {
              get {
                 return XVRC.GetStr("VANITY_CABINET");
              }
        }

        [Core.Sys.NotNull]
        static public string VANITY_CABINETRY {
              get {
                 return XVRC.GetStr("VANITY_CABINETRY");
              }
        }

        [Core.Sys.NotNull]
        static public string VANITY_TOPS {
              get {
                 return XVRC.GetStr("VANITY_TOPS");
              }
        }

        /// <summary>
        /// VERSION_CHANGED_ keys are three separate messages.
        /// </summary>
        [Core.Sys.NotNull]
        static public string VERSION_CHANGED_START_UP_MESSAGE {
              get {
                 return XVRC.GetStr("VERSION_CHANGED_START_UP_MESSAGE");
              }
        }

        [Core.Sys.NotNull]
        static public string VERSION_CHANGED_STATUS_COMPLETED_PROMPT {
              get {
                 return XVRC.GetStr("VERSION_CHANGED_STATUS_COMPLETED_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string VERSION_CHANGED_STATUS_IN_PROGRESS_PROMPT {
              get {
                 return XVRC.GetStr("VERSION_CHANGED_STATUS_IN_PROGRESS_PROMPT");
              }
        }

        [Core.Sys.NotNull]
        static public string VIEW {
              get {
                 return XVRC.GetStr("VIEW");
              }
        }

        [Core.Sys.NotNull]
        static public string WALL_FINISH {
              get {
                 return XVRC.GetStr("WALL_FINISH");
              }
        }

        [Core.Sys.NotNull]
        static public string WALL_FINISHES {
              get {
                 return XVRC.GetStr("WALL_FINISHES");
              }
        }

        [Core.Sys.NotNull]
        static public string WALL_MATERIALS {
              get {
                 return XVRC.GetStr("WALL_MATERIALS");
              }
        }

        /// <summary>
        /// The comma after WARNING becomes a double underscore; {0} sits before the final period.
        /// </summary>
        [Core.Sys.NotNull]
        static public string WARNING__JALTEREL_NOT_DESIGNED_FOR_VALUATIONS_ON_HOMES_BUILT_BEFORE_0DOT([Core.Sys.NotNull] object arg0) {
              string xvStr = "WARNING,_JALTEREL_NOT_DESIGNED_FOR_VALUATIONS_ON_HOMES_BUILT_BEFORE_{0}.";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        [Core.Sys.NotNull]
        static public string WATTAGECOLON {
              get {
                 return XVRC.GetStr("WATTAGE:");
              }
        }

        /// <summary>
        /// COLON marks the : ending the key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string WIDTHCOLON {
              get {
                 return XVRC.GetStr("WIDTH:");
              }
        }

        [Core.Sys.NotNull]
        static public string WIDTH_IS_INVALID {
              get {
                 return XVRC.GetStr("WIDTH_IS_INVALID");
              }
        }

        [Core.Sys.NotNull]
        static public string WINDOW_DENSITY {
              get {
                 return XVRC.GetStr("WINDOW_DENSITY");
              }
        }

        [Core.Sys.NotNull]
        static public string WINDOW_FEATURES {
              get {
                 return XVRC.GetStr("WINDOW_FEATURES");
              }
        }

        /// <summary>
        /// Key identical to the name.
        /// </summary>
        [Core.Sys.NotNull]
        static public string WINDOW_MATERIAL {
              get {
                 return XVRC.GetStr("WINDOW_MATERIAL");
              }
        }

        [Core.Sys.NotNull]
        static public string WINDOW_SIZE {
              get {
                 return XVRC.GetStr("WINDOW_SIZE");
              }
        }

        [Core.Sys.NotNull]
        static public string WINDOW_TRIM {
              get {
                 return XVRC.GetStr("WINDOW_TRIM");
              }
        }

        [Core.Sys.NotNull]
        static public string WINDOW_TYPE {
              get {
                 return XVRC.GetStr("WINDOW_TYPE");
              }
        }

        [Core.Sys.NotNull]
        static public string WINDOWS {
              get {
                 return XVRC.GetStr("WINDOWS");
              }
        }

        [Core.Sys.NotNull]
        static public string WITH {
              get {
                 return XVRC.GetStr("WITH");
              }
        }

        /// <summary>
        /// Single-word key with no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string WORKSHEET {
              get {
                 return XVRC.GetStr("WORKSHEET");
              }
        }

        [Core.Sys.NotNull]
        static public string WRITING_AUXILIARY_STRUCTURE_ITEMS_TO_THE_PROJECT {
              get {
                 return XVRC.GetStr("WRITING_AUXILIARY_STRUCTURE_ITEMS_TO_THE_PROJECT");
              }
        }

        [Core.Sys.NotNull]
        static public string WRITING_THE_ITEMS_TO_THE_PROJECT {
              get {
                 return XVRC.GetStr("WRITING_THE_ITEMS_TO_THE_PROJECT");
              }
        }

        /// <summary>
        /// Fixed-text counterpart of _0_IS_MISSING_FROM_THE_ITEM_HIERARCHY; this one has no slot.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ELDAVIO_IS_MISSING_FROM_THE_ITEM_HIERARCHY {
              get {
                 return XVRC.GetStr("ELDAVIO_IS_MISSING_FROM_THE_ITEM_HIERARCHY");
              }
        }

        /// <summary>
        /// The key lacks the THE found in THE_YEAR_BUILT_IS_INVALIDDOT.
        /// </summary>
        [Core.Sys.NotNull]
        static public string YEAR_BUILT_IS_INVALIDDOT {
              get {
                 return XVRC.GetStr("YEAR_BUILT_IS_INVALID.");
              }
        }

        /// <summary>
        /// Two slots: lower bound in {0} and upper bound in {1}; for (1800, 2100) the array is {
        /// 1800, 2100 }.
        /// </summary>
        [Core.Sys.NotNull]
        static public string YEAR_BUILT_MUST_BE_GREATER_THAN_0_AND_LESS_THAN_1DOTNEWLINE([Core.Sys.NotNull] object arg0, [Core.Sys.NotNull] object arg1) {
              string xvStr = "YEAR_BUILT_MUST_BE_GREATER_THAN_{0}_AND_LESS_THAN_{1}.NEWLINE";
              object[] args = new object[] { arg0, arg1};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// The key wraps {0} in parentheses; the member below adds .NEWLINE.
        /// </summary>
        [Core.Sys.NotNull]
        static public string YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_0([Core.Sys.NotNull] object arg0) {
              string xvStr = "YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_({0})";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// NEWLINE twin of the method above, a separate key.
        /// </summary>
        [Core.Sys.NotNull]
        static public string YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_0DOTNEWLINE([Core.Sys.NotNull] object arg0) {
              string xvStr = "YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_({0}).NEWLINE";
              object[] args = new object[] { arg0};
              return XVRC.GetStr(xvStr, args);
        }

        /// <summary>
        /// YES and NO are separate keys.
        /// </summary>
        [Core.Sys.NotNull]
        static public string YES {
              get {
                 return XVRC.GetStr("YES");
              }
        }

        /// <summary>
        /// Same _IS_INVALID_NEWLINE ending as the other field messages.
        /// </summary>
        [Core.Sys.NotNull]
        static public string ZIP_IS_INVALID_NEWLINE {
              get {
                 return XVRC.GetStr("ZIP_IS_INVALID_NEWLINE");
              }
        }
    }
}
