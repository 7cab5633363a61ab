/*
 * Maps a fixed set of text keys to static members of RS. Each read-only property passes its own
 * name as a string literal to Sketch.Data.Res.RC.GetStr and returns whatever that call gives back.
 * Each method does the same, but first packs its arguments, in parameter order, into a new object
 * array that goes along with the key. None of the members shown here hold fields or cache results,
 * so they can be read in any order, any number of times, and each read makes a fresh GetStr call.
 * Members are laid out in ordinal order of their names, which affects only where a reader finds
 * them, not how any lookup behaves.
 */
namespace Sketch.Data.Res {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public static partial class RS {
        /// <summary>
        /// Nothing is computed or stored when the class loads; the value is fetched only when the
        /// getter runs. The key is the literal "PROPOSED_EXISTING_BTN_PROPOSED", which matches the
        /// property name by hand only. Renaming the property with a refactoring tool leaves the
        /// literal unchanged, so callers use the new name while the lookup still asks for the old
        /// key. The reverse also holds: editing only the literal changes what every caller of this
        /// property receives, with no compile-time warning.
        /// </summary>
        public static string PROPOSED_EXISTING_BTN_PROPOSED {
            get {
                // The type is written with its full namespace because class RS itself declares a
                // string property named RC further down. Inside RS, a bare RC binds to that member
                // property rather than to the type, so RC.GetStr would try to call GetStr on a
                // string and fail to compile. Keep the qualified form in every getter and method
                // of this class, including any member added later. There is no try/catch or null
                // check here, so any exception or null from GetStr reaches the caller unchanged.
                return Sketch.Data.Res.RC.GetStr("PROPOSED_EXISTING_BTN_PROPOSED");
            }
        }
        
        /// <summary>
        /// This key differs from PROPOSED1 and from PROPOSED_EXISTING_BTN_PROPOSED only by its
        /// suffix. Each spelling is a separate lookup, so changing one of them has no effect on the
        /// other two.
        /// </summary>
        public static string PROPOSED_INITIAL_CAPS {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPOSED_INITIAL_CAPS");
            }
        }
        
        /// <summary>
        /// The trailing digit is part of the key itself, not an index or a version selector. GetStr
        /// receives "PROPOSED1" exactly as written, just as RAIL_CONSTRUCTION1, RAILING_CAP1 and
        /// the other numbered names below pass their own full spelling.
        /// </summary>
        public static string PROPOSED1 {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPOSED1");
            }
        }
        
        public static string PURCHASE_OK {
            get {
                return Sketch.Data.Res.RC.GetStr("PURCHASE_OK");
            }
        }
        
        public static string PURPLE {
            get {
                return Sketch.Data.Res.RC.GetStr("PURPLE");
            }
        }
        
        public static string QUANTITIES {
            get {
                return Sketch.Data.Res.RC.GetStr("QUANTITIES");
            }
        }
        
        public static string QUANTITY_INITIAL_CAPS {
            get {
                return Sketch.Data.Res.RC.GetStr("QUANTITY_INITIAL_CAPS");
            }
        }
        
        public static string QUARTER {
            get {
                return Sketch.Data.Res.RC.GetStr("QUARTER");
            }
        }
        
        public static string QUICK_ACCESS_BTN_COPY {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_COPY");
            }
        }
        
        public static string QUICK_ACCESS_BTN_CTRL {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_CTRL");
            }
        }
        
        public static string QUICK_ACCESS_BTN_CUT {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_CUT");
            }
        }
        
        public static string QUICK_ACCESS_BTN_DELETE {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_DELETE");
            }
        }
        
        public static string QUICK_ACCESS_BTN_NEW {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_NEW");
            }
        }
        
        public static string QUICK_ACCESS_BTN_PASTE {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_PASTE");
            }
        }
        
        public static string QUICK_ACCESS_BTN_PROPERTIES {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_PROPERTIES");
            }
        }
        
        public static string QUICK_ACCESS_BTN_SELECT {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_SELECT");
            }
        }
        
        public static string QUICK_ACCESS_BTN_SHIFT {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_SHIFT");
            }
        }
        
        public static string QUICK_ACCESS_BTN_UNDO {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_ACCESS_BTN_UNDO");
            }
        }
        
        public static string QUICK_REFERENCE_MATERIAL {
            get {
                return Sketch.Data.Res.RC.GetStr("QUICK_REFERENCE_MATERIAL");
            }
        }
        
        /// <summary>
        /// The key is the single character "R", passed through like any other key. Because it is so
        /// short, a plain text search for the literal matches far more than this member; search for
        /// RS.R or the property reference instead when tracing callers.
        /// </summary>
        public static string R {
            get {
                return Sketch.Data.Res.RC.GetStr("R");
            }
        }
        
        public static string RAFTER_CENTERS_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("RAFTER_CENTERS_COLON");
            }
        }
        
        public static string RAIL_CONSTRUCTION {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_CONSTRUCTION");
            }
        }
        
        /// <summary>
        /// Paired with RAIL_CONSTRUCTION above it, but with its own key "RAIL_CONSTRUCTION1". The
        /// two getters share no code path beyond GetStr, so they can return different values.
        /// </summary>
        public static string RAIL_CONSTRUCTION1 {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_CONSTRUCTION1");
            }
        }
        
        public static string RAIL_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_HEIGHT");
            }
        }
        
        public static string RAIL_ORIENT_HORIZ {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_ORIENT_HORIZ");
            }
        }
        
        public static string RAIL_ORIENT_VERT {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_ORIENT_VERT");
            }
        }
        
        public static string RAIL_POST {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_POST");
            }
        }
        
        public static string RAIL_POST_SPACING {
            get {
                return Sketch.Data.Res.RC.GetStr("RAIL_POST_SPACING");
            }
        }
        
        public static string RAILING_CAP {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_CAP");
            }
        }
        
        /// <summary>
        /// Like the other names ending in 1, this looks up a key separate from RAILING_CAP. Callers
        /// pick between the two purely by which property they name.
        /// </summary>
        public static string RAILING_CAP1 {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_CAP1");
            }
        }
        
        public static string RAILING_CONSTRUCTION {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_CONSTRUCTION");
            }
        }
        
        public static string RAILING_LABOR {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_LABOR");
            }
        }
        
        public static string RAILING_PROPERTIES {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_PROPERTIES");
            }
        }
        
        public static string RAILING_PROPERTIES1 {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_PROPERTIES1");
            }
        }
        
        public static string RAILING_SHOE_PLATE {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_SHOE_PLATE");
            }
        }
        
        public static string RAILING_SHOE_PLATE1 {
            get {
                return Sketch.Data.Res.RC.GetStr("RAILING_SHOE_PLATE1");
            }
        }
        
        public static string RAKE_OVERHANG {
            get {
                return Sketch.Data.Res.RC.GetStr("RAKE_OVERHANG");
            }
        }
        
        /// <summary>
        /// This property is what forces the fully qualified Sketch.Data.Res.RC in every lookup of
        /// this class. By C# name lookup, a member of the enclosing class hides a same-named type
        /// of the enclosing namespace. The getter itself behaves like its neighbours and passes the
        /// key "RC". Renaming or removing it would make a bare RC refer to the type again, but the
        /// qualified calls work either way.
        /// </summary>
        public static string RC {
            get {
                return Sketch.Data.Res.RC.GetStr("RC");
            }
        }
        
        public static string REBAR_HORIZONTAL_SPACING {
            get {
                return Sketch.Data.Res.RC.GetStr("REBAR_HORIZONTAL_SPACING");
            }
        }
        
        public static string REBAR_SIZE {
            get {
                return Sketch.Data.Res.RC.GetStr("REBAR_SIZE");
            }
        }
        
        public static string REBAR_VERTICAL_SPACING {
            get {
                return Sketch.Data.Res.RC.GetStr("REBAR_VERTICAL_SPACING");
            }
        }
        
        public static string RECESS_DIST_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("RECESS_DIST_LABEL");
            }
        }
        
        public static string RED {
            get {
                return Sketch.Data.Res.RC.GetStr("RED");
            }
        }
        
        public static string RED_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("RED_COLON");
            }
        }
        
        /// <summary>
        /// A method instead of a property because it needs a caller-supplied value. Each call
        /// allocates a new one-element array holding arg0, so calls never share or alter an
        /// argument array. Since the parameter is typed object, value types such as int are boxed
        /// into it. A null argument still yields a one-element array whose only element is null;
        /// GetStr is never handed a null array from here.
        /// </summary>
        public static string REF_AREA_PROPERTIES_FORM_TITLE(object arg0) {
            // The array is built explicitly, not through a params parameter, so this call always
            // reaches the GetStr overload that takes an object array as its second argument, even
            // when arg0 is itself an object array. If arg0 were passed alone, a params overload
            // could accept that array as the whole argument list and spread it out instead of
            // keeping it as one element.
            return Sketch.Data.Res.RC.GetStr("REF_AREA_PROPERTIES_FORM_TITLE", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// Same shape as REF_AREA_PROPERTIES_FORM_TITLE; only the key differs. The four
        /// REF_*_PROPERTIES_FORM_TITLE methods each take exactly one argument, so a call site that
        /// needs two values cannot use them unchanged.
        /// </summary>
        public static string REF_BLOCK_PROPERTIES_FORM_TITLE(object arg0) {
            return Sketch.Data.Res.RC.GetStr("REF_BLOCK_PROPERTIES_FORM_TITLE", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// One argument, wrapped as element 0 of a fresh array, with key
        /// "REF_LINE_PROPERTIES_FORM_TITLE".
        /// </summary>
        public static string REF_LINE_PROPERTIES_FORM_TITLE(object arg0) {
            return Sketch.Data.Res.RC.GetStr("REF_LINE_PROPERTIES_FORM_TITLE", new object[] {
                        arg0});
        }
        
        /// <summary>
        /// One argument, wrapped as element 0 of a fresh array, with key
        /// "REF_POINT_PROPERTIES_FORM_TITLE".
        /// </summary>
        public static string REF_POINT_PROPERTIES_FORM_TITLE(object arg0) {
            return Sketch.Data.Res.RC.GetStr("REF_POINT_PROPERTIES_FORM_TITLE", new object[] {
                        arg0});
        }
        
        public static string REFERENCE_AREA {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_AREA");
            }
        }
        
        /// <summary>
        /// REFERENCE_AREA_ABBREV and REFERENCE_AREA_OLD_ABBREV are two separate keys with no link
        /// in this code. Choosing one over the other is left entirely to the caller.
        /// </summary>
        public static string REFERENCE_AREA_ABBREV {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_AREA_ABBREV");
            }
        }
        
        public static string REFERENCE_AREA_OLD_ABBREV {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_AREA_OLD_ABBREV");
            }
        }
        
        public static string REFERENCE_AREAS {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_AREAS");
            }
        }
        
        public static string REFERENCE_BLOCK_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BLOCK_DEFAULTS");
            }
        }
        
        /// <summary>
        /// The REFERENCE_BTN_TEXT_* getters and the matching REFERENCE_BTN_TIP_* getters form five
        /// pairs: AREA, BLOCK, LINE, POINT and SHAPE. Each of the ten is an independent key, so
        /// adding a new kind means adding both members by hand.
        /// </summary>
        public static string REFERENCE_BTN_TEXT_AREA {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TEXT_AREA");
            }
        }
        
        public static string REFERENCE_BTN_TEXT_BLOCK {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TEXT_BLOCK");
            }
        }
        
        public static string REFERENCE_BTN_TEXT_LINE {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TEXT_LINE");
            }
        }
        
        public static string REFERENCE_BTN_TEXT_POINT {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TEXT_POINT");
            }
        }
        
        public static string REFERENCE_BTN_TEXT_SHAPE {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TEXT_SHAPE");
            }
        }
        
        public static string REFERENCE_BTN_TIP_AREA {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TIP_AREA");
            }
        }
        
        public static string REFERENCE_BTN_TIP_BLOCK {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TIP_BLOCK");
            }
        }
        
        public static string REFERENCE_BTN_TIP_LINE {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TIP_LINE");
            }
        }
        
        public static string REFERENCE_BTN_TIP_POINT {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TIP_POINT");
            }
        }
        
        public static string REFERENCE_BTN_TIP_SHAPE {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_BTN_TIP_SHAPE");
            }
        }
        
        public static string REFERENCE_OBJECT {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_OBJECT");
            }
        }
        
        public static string REFERENCE_OBJECT_ABBREV {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_OBJECT_ABBREV");
            }
        }
        
        public static string REFERENCE_OBJECT_PRINT {
            get {
                return Sketch.Data.Res.RC.GetStr("REFERENCE_OBJECT_PRINT");
            }
        }
        
        public static string REGRESSION_TEST {
            get {
                return Sketch.Data.Res.RC.GetStr("REGRESSION_TEST");
            }
        }
        
        public static string REMOVE_AREA_BEHIND {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_AREA_BEHIND");
            }
        }
        
        public static string REMOVE_CEILING_ABOVE {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_CEILING_ABOVE");
            }
        }
        
        public static string REMOVE_FLOOR_BEHIND {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_FLOOR_BEHIND");
            }
        }
        
        public static string REMOVE_ITEM {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_ITEM");
            }
        }
        
        public static string REMOVE_LF_AREA_BEHIND_BLOCK {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_LF_AREA_BEHIND_BLOCK");
            }
        }
        
        public static string REMOVE_LF_AREA_BEHIND_BLOCK_CEILING {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_LF_AREA_BEHIND_BLOCK_CEILING");
            }
        }
        
        public static string REMOVE_LINEAR_BEHIND {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_LINEAR_BEHIND");
            }
        }
        
        public static string REMOVE_LINEAR_BEHIND_CEILING {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_LINEAR_BEHIND_CEILING");
            }
        }
        
        /// <summary>
        /// The REMOVE_* getters here differ only in their key text. Nothing in this class checks
        /// that a caller picks the ABOVE, BEHIND or UNDER variant that suits its situation.
        /// </summary>
        public static string REMOVE_SF_AREA_ABOVE_BLOCK {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_SF_AREA_ABOVE_BLOCK");
            }
        }
        
        public static string REMOVE_SF_AREA_BEHIND_BLOCK {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_SF_AREA_BEHIND_BLOCK");
            }
        }
        
        public static string REMOVE_SF_AREA_UNDER_BLOCK {
            get {
                return Sketch.Data.Res.RC.GetStr("REMOVE_SF_AREA_UNDER_BLOCK");
            }
        }
        
        public static string RENAME_ELLIPSIS {
            get {
                return Sketch.Data.Res.RC.GetStr("RENAME_ELLIPSIS");
            }
        }
        
        public static string RENAME_SKETCH_PAGE {
            get {
                return Sketch.Data.Res.RC.GetStr("RENAME_SKETCH_PAGE");
            }
        }
        
        public static string RENAME_TEMPLATE {
            get {
                return Sketch.Data.Res.RC.GetStr("RENAME_TEMPLATE");
            }
        }
        
        public static string REPORT_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("REPORT_DEFAULTS");
            }
        }
        
        public static string RESET {
            get {
                return Sketch.Data.Res.RC.GetStr("RESET");
            }
        }
        
        public static string RIBBON_BAR_EXPAND {
            get {
                return Sketch.Data.Res.RC.GetStr("RIBBON_BAR_EXPAND");
            }
        }
        
        public static string RIBBON_BAR_HIDE {
            get {
                return Sketch.Data.Res.RC.GetStr("RIBBON_BAR_HIDE");
            }
        }
        
        public static string RIBBON_BAR_MINIMIZE {
            get {
                return Sketch.Data.Res.RC.GetStr("RIBBON_BAR_MINIMIZE");
            }
        }
        
        public static string RIDGE {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE");
            }
        }
        
        public static string RIDGE_DIST_GREATER_PREV_RIDGE {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE_DIST_GREATER_PREV_RIDGE");
            }
        }
        
        public static string RIDGE_DIST_LESS_WIDTH_ROOF {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE_DIST_LESS_WIDTH_ROOF");
            }
        }
        
        public static string RIDGE_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE_HEIGHT");
            }
        }
        
        /// <summary>
        /// The only member here with three parameters. They go into the array in declaration order,
        /// so RIDGE_HEIGHT_INVALID(a, b, c) builds { a, b, c } with a at index 0 and c at index 2.
        /// Swapping two arguments at a call site swaps their positions in the array. The compiler
        /// cannot catch that, because every parameter is object.
        /// </summary>
        public static string RIDGE_HEIGHT_INVALID(object arg0, object arg1, object arg2) {
            // A new three-element array is created on every call, and no arity check is made here.
            // A null for any argument is kept as a null element at that index, not dropped, so the
            // array length is always three.
            return Sketch.Data.Res.RC.GetStr("RIDGE_HEIGHT_INVALID", new object[] {
                        arg0,
                        arg1,
                        arg2});
        }
        
        public static string RIDGE_IS_POSITIONED_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE_IS_POSITIONED_LABEL");
            }
        }
        
        public static string RIDGE_RISES_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE_RISES_LABEL");
            }
        }
        
        public static string RIDGE1 {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGE1");
            }
        }
        
        public static string RIDGES {
            get {
                return Sketch.Data.Res.RC.GetStr("RIDGES");
            }
        }
        
        public static string RIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("RIGHT");
            }
        }
        
        public static string RIGHT_EAVE_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("RIGHT_EAVE_HEIGHT");
            }
        }
        
        public static string RIGHT_FACE_RAFTER_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("RIGHT_FACE_RAFTER_LABEL");
            }
        }
        
        public static string RIGHT_HAND {
            get {
                return Sketch.Data.Res.RC.GetStr("RIGHT_HAND");
            }
        }
        
        public static string RIM_BOARD {
            get {
                return Sketch.Data.Res.RC.GetStr("RIM_BOARD");
            }
        }
        
        public static string RISER_COUNT {
            get {
                return Sketch.Data.Res.RC.GetStr("RISER_COUNT");
            }
        }
        
        public static string ROLL_SIZE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROLL_SIZE");
            }
        }
        
        public static string ROLLBUNDLES_SQ {
            get {
                return Sketch.Data.Res.RC.GetStr("ROLLBUNDLES_SQ");
            }
        }
        
        public static string ROOF_ANNOTATION {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_ANNOTATION");
            }
        }
        
        public static string ROOF_ANNOTATIONS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_ANNOTATIONS");
            }
        }
        
        public static string ROOF_CONSTRUCTION_DEFAULT {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_CONSTRUCTION_DEFAULT");
            }
        }
        
        public static string ROOF_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_DEFAULTS");
            }
        }
        
        public static string ROOF_DIM_CANNOT_BE_MODIFIED {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_DIM_CANNOT_BE_MODIFIED");
            }
        }
        
        public static string ROOF_DIM_INVALID {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_DIM_INVALID");
            }
        }
        
        /// <summary>
        /// A single-argument method among properties with similar ROOF_ prefixes. Callers must pass
        /// a value and call it as ROOF_END(x); it cannot be read as RS.ROOF_END. The argument
        /// becomes element 0 of a new one-element array.
        /// </summary>
        public static string ROOF_END(object arg0) {
            return Sketch.Data.Res.RC.GetStr("ROOF_END", new object[] {
                        arg0});
        }
        
        public static string ROOF_FRAMING_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_FRAMING_DEFAULTS");
            }
        }
        
        public static string ROOF_IMPORT_SELECTION {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_IMPORT_SELECTION");
            }
        }
        
        public static string ROOF_LOWERCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_LOWERCASE");
            }
        }
        
        public static string ROOF_MATERIAL {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_MATERIAL");
            }
        }
        
        public static string ROOF_MEASUREMENT {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_MEASUREMENT");
            }
        }
        
        /// <summary>
        /// Like ROOF_MEASUREMENT_ROUNDING, ROOF_ROUNDING and ROUND_TO_NEAREST_SQUARE, this only
        /// returns a lookup result for its key. No rounding is done anywhere in this class.
        /// </summary>
        public static string ROOF_MEASUREMENT_ROUNDING {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_MEASUREMENT_ROUNDING");
            }
        }
        
        public static string ROOF_MEASUREMENT_ROUNDING1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_MEASUREMENT_ROUNDING1");
            }
        }
        
        public static string ROOF_PROP_MEASURED_FROM_LEVEL {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_PROP_MEASURED_FROM_LEVEL");
            }
        }
        
        public static string ROOF_PROPS_ALL_LOCKED_MESSAGE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_PROPS_ALL_LOCKED_MESSAGE");
            }
        }
        
        public static string ROOF_PROPS_AUTO_ADJUSTED {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_PROPS_AUTO_ADJUSTED");
            }
        }
        
        public static string ROOF_PROPS_AUTO_ADJUSTED_HEADER {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_PROPS_AUTO_ADJUSTED_HEADER");
            }
        }
        
        public static string ROOF_REQUEST {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_REQUEST");
            }
        }
        
        public static string ROOF_ROUNDING {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_ROUNDING");
            }
        }
        
        public static string ROOF_SPAN_CANNOT_BE_MODIFIED {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_SPAN_CANNOT_BE_MODIFIED");
            }
        }
        
        public static string ROOF_STICK_FRAMING_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_STICK_FRAMING_DEFAULTS");
            }
        }
        
        /// <summary>
        /// The numbered ROOF_TYPE_UI_NAMES_* properties run from _1 to _11, eleven in all, each a
        /// separate property with its own literal key. There is no indexer or array over them, so
        /// code that wants the name for a given number must map each number to its property itself.
        /// A twelfth entry would need a new member written by hand.
        /// </summary>
        public static string ROOF_TYPE_UI_NAMES_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_1");
            }
        }
        
        /// <summary>
        /// _10 and _11 appear right after _1 because names are ordered as text, where "10" sorts
        /// before "2". This placement has no effect on behaviour: each property still passes
        /// exactly its own key, and _2 is not derived from _10 or any neighbour.
        /// </summary>
        public static string ROOF_TYPE_UI_NAMES_10 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_10");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_11 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_11");
            }
        }
        
        /// <summary>
        /// Resumes the numeric run after _11; the key is "ROOF_TYPE_UI_NAMES_2".
        /// </summary>
        public static string ROOF_TYPE_UI_NAMES_2 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_2");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_3 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_3");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_4 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_4");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_5 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_5");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_6 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_6");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_7 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_7");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_8 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_8");
            }
        }
        
        public static string ROOF_TYPE_UI_NAMES_9 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_TYPE_UI_NAMES_9");
            }
        }
        
        public static string ROOF_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WALL");
            }
        }
        
        public static string ROOF_WALL_CONSTRUCTION {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WALL_CONSTRUCTION");
            }
        }
        
        public static string ROOF_WALL_FRAMING_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WALL_FRAMING_DEFAULTS");
            }
        }
        
        public static string ROOF_WALLS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WALLS");
            }
        }
        
        public static string ROOF_WIRE_AREA_DEFAULT_NAME {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_AREA_DEFAULT_NAME");
            }
        }
        
        public static string ROOF_WIRE_FACE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_FACE");
            }
        }
        
        public static string ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_FACE_FRAMING_AFFECTS_ENTIRE_ROOF");
            }
        }
        
        /// <summary>
        /// The ROOF_WIRE_FACE_INVALID_* getters only supply text for a key. The conditions they
        /// name, several shared lines or ridges that are not parallel, are not checked here, and
        /// reading these properties changes no state.
        /// </summary>
        public static string ROOF_WIRE_FACE_INVALID_MULTI_SHARED_LINES {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_FACE_INVALID_MULTI_SHARED_LINES");
            }
        }
        
        public static string ROOF_WIRE_FACE_INVALID_NON_PARALLEL_RIDGES {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_FACE_INVALID_NON_PARALLEL_RIDGES");
            }
        }
        
        /// <summary>
        /// Singular and plural forms such as ROOF_WIRE_FACE and ROOF_WIRE_FACE_PLURAL, or
        /// ROOF_WIRE_LINE and ROOF_WIRE_LINE_PLURAL, are separate keys. No count is passed in, so
        /// the caller decides which form to read.
        /// </summary>
        public static string ROOF_WIRE_FACE_PLURAL {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_FACE_PLURAL");
            }
        }
        
        public static string ROOF_WIRE_LINE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_LINE");
            }
        }
        
        public static string ROOF_WIRE_LINE_PLURAL {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOF_WIRE_LINE_PLURAL");
            }
        }
        
        public static string ROOFS_LOWERCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOFS_LOWERCASE");
            }
        }
        
        public static string ROOM {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM");
            }
        }
        
        public static string ROOM_CAPTURE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_CAPTURE");
            }
        }
        
        public static string ROOM_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_DEFAULTS");
            }
        }
        
        public static string ROOM_NAME {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_NAME");
            }
        }
        
        public static string ROOM_NAME_REQUIRED {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_NAME_REQUIRED");
            }
        }
        
        public static string ROOM_PROPERTIES_ROOMNAME {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_PROPERTIES_ROOMNAME");
            }
        }
        
        public static string ROOM_TYPE_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_TYPE_COLON");
            }
        }
        
        public static string ROOM_TYPE1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOM_TYPE1");
            }
        }
        
        public static string ROOMS_BELOW_STAIRS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOMS_BELOW_STAIRS");
            }
        }
        
        public static string ROOMS_UNDER_STAIRS {
            get {
                return Sketch.Data.Res.RC.GetStr("ROOMS_UNDER_STAIRS");
            }
        }
        
        /// <summary>
        /// The ROTATE_* getters differ only in their key; no angle value is passed or computed
        /// here. The digits and underscore in "ROTATE_22_5" are part of the literal key text, not a
        /// number this class parses.
        /// </summary>
        public static string ROTATE_22_5 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROTATE_22_5");
            }
        }
        
        public static string ROTATE_45 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROTATE_45");
            }
        }
        
        public static string ROTATE_90 {
            get {
                return Sketch.Data.Res.RC.GetStr("ROTATE_90");
            }
        }
        
        public static string ROTATE_FREE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROTATE_FREE");
            }
        }
        
        public static string ROTATE_MODE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROTATE_MODE");
            }
        }
        
        public static string ROTATE_ORTHO {
            get {
                return Sketch.Data.Res.RC.GetStr("ROTATE_ORTHO");
            }
        }
        
        public static string ROUGH_FASCIA {
            get {
                return Sketch.Data.Res.RC.GetStr("ROUGH_FASCIA");
            }
        }
        
        public static string ROUND_TO_NEAREST_SQUARE {
            get {
                return Sketch.Data.Res.RC.GetStr("ROUND_TO_NEAREST_SQUARE");
            }
        }
        
        public static string RUNS_OF_REBAR {
            get {
                return Sketch.Data.Res.RC.GetStr("RUNS_OF_REBAR");
            }
        }
        
        public static string SATURATION_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("SATURATION_COLON");
            }
        }
        
        public static string SAVE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE");
            }
        }
        
        public static string SAVE_AMP_EXIT {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_AMP_EXIT");
            }
        }
        
        /// <summary>
        /// SAVE_BMP_FILTER, SAVE_DXF_FILTER and SAVE_XAML_FILTER each return GetStr's result as is.
        /// This class does not check or reshape that text, so whatever format a consumer needs has
        /// to hold in the looked-up values themselves.
        /// </summary>
        public static string SAVE_BMP_FILTER {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_BMP_FILTER");
            }
        }
        
        public static string SAVE_BMP_TITLE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_BMP_TITLE");
            }
        }
        
        public static string SAVE_DXF_FILTER {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_DXF_FILTER");
            }
        }
        
        public static string SAVE_DXF_TITLE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_DXF_TITLE");
            }
        }
        
        public static string SAVE_ESTIMATE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_ESTIMATE");
            }
        }
        
        public static string SAVE_MESSAGE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_MESSAGE");
            }
        }
        
        public static string SAVE_TEMPLATE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_TEMPLATE");
            }
        }
        
        public static string SAVE_VIEW {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_VIEW");
            }
        }
        
        public static string SAVE_XAML_FILTER {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_XAML_FILTER");
            }
        }
        
        public static string SAVE_XAML_TITLE {
            get {
                return Sketch.Data.Res.RC.GetStr("SAVE_XAML_TITLE");
            }
        }
        
        public static string SCALE {
            get {
                return Sketch.Data.Res.RC.GetStr("SCALE");
            }
        }
        
        public static string SCALE_CUSTOM {
            get {
                return Sketch.Data.Res.RC.GetStr("SCALE_CUSTOM");
            }
        }
        
        /// <summary>
        /// SCALE1 is independent of SCALE and SCALE_CUSTOM; all three are separate literal keys
        /// looked up on every read.
        /// </summary>
        public static string SCALE1 {
            get {
                return Sketch.Data.Res.RC.GetStr("SCALE1");
            }
        }
        
        public static string SEAT {
            get {
                return Sketch.Data.Res.RC.GetStr("SEAT");
            }
        }
        
        /// <summary>
        /// The SELECT_* getters return lookup text only; nothing in this class selects anything.
        /// Each read calls GetStr again, as with every other member.
        /// </summary>
        public static string SELECT_ALL {
            get {
                return Sketch.Data.Res.RC.GetStr("SELECT_ALL");
            }
        }
        
        public static string SELECT_ARROWS_ONLY {
            get {
                return Sketch.Data.Res.RC.GetStr("SELECT_ARROWS_ONLY");
            }
        }
        
        public static string SELECT_DOOR_WALL_OPENINGS_ONLY {
            get {
                return Sketch.Data.Res.RC.GetStr("SELECT_DOOR_WALL_OPENINGS_ONLY");
            }
        }
        
        public static string SELECT_EXTERIOR_WALL_SURFACES_ONLY {
            get {
                return Sketch.Data.Res.RC.GetStr("SELECT_EXTERIOR_WALL_SURFACES_ONLY");
            }
        }
        
        /// <summary>
        /// The last member, and like the rest a stateless pass-through of its own name as the key.
        /// A new member added anywhere in this class should follow the same pattern: the fully
        /// qualified GetStr call, a literal key matching the member name, and an explicit object
        /// array when arguments are needed.
        /// </summary>
        public static string SELECT_INTERIOR_WALL_SURFACES_ONLY {
            get {
                return Sketch.Data.Res.RC.GetStr("SELECT_INTERIOR_WALL_SURFACES_ONLY");
            }
        }
    }
}
