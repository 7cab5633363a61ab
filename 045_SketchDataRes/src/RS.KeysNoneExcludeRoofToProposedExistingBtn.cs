/*
 * Exposes read-only static accessors, each of which hands a fixed key string to
 * Sketch.Data.Res.RC.GetStr and returns that call's result unchanged. Parameterless members are
 * properties that pass only the key. The few members that take arguments are methods: they wrap
 * the arguments, in the order given, in a new object array passed after the key. Nothing is stored
 * here and no call order is required, and each read calls GetStr again rather than reusing an
 * earlier result. In most members the key literal equals the member name. Where a key contains
 * '-', '+' or '/', which C# identifiers cannot hold, the name substitutes other characters, so the
 * literal, not the name, is what reaches GetStr.
 */
namespace Sketch.Data.Res {
    public static partial class RS {
        
        /// <summary>
        /// Static and getter-only, so callers read it without an instance and cannot assign it. The
        /// key is a literal, so renaming the property leaves the key sent to GetStr unchanged,
        /// while editing the string changes it.
        /// </summary>
        public static string NONE_EXCLUDE_ROOF {
            get {
                return Sketch.Data.Res.RC.GetStr("NONE_EXCLUDE_ROOF");
            }
        }
        
        /// <summary>
        /// Differs from the roof key above only in its last word. A typo in either literal would
        /// still compile and would pass a different key to GetStr, so such mistakes surface only at
        /// run time.
        /// </summary>
        public static string NONE_EXCLUDE_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("NONE_EXCLUDE_WALL");
            }
        }
        
        /// <summary>
        /// Nothing in this class builds, trims or changes case on keys. The literal, underscores
        /// included, is the whole of what GetStr receives.
        /// </summary>
        public static string NONE_LT_GT {
            get {
                return Sketch.Data.Res.RC.GetStr("NONE_LT_GT");
            }
        }
        
        public static string NOT_AVAILABLE {
            get {
                return Sketch.Data.Res.RC.GetStr("NOT_AVAILABLE");
            }
        }
        
        /// <summary>
        /// A method rather than a property because it takes a value. arg0 is placed at index 0 of a
        /// fresh one-element object array that follows the key into GetStr. The parameter is typed
        /// object, so a value type such as an int is boxed on the way in. A null arg0 still
        /// produces a one-element array holding null, not a null array.
        /// </summary>
        public static string NOT_DIMENSIONED_IN_SKETCH(object arg0) {
            return Sketch.Data.Res.RC.GetStr("NOT_DIMENSIONED_IN_SKETCH", new object[] { arg0 });
        }
        
        /// <summary>
        /// Plain property: no parameters and no branching, and one GetStr call per read.
        /// NOT_STAIRWAY_TYPE below has the same shape with its own key.
        /// </summary>
        public static string NOT_ROOF_TYPE {
            get {
                return Sketch.Data.Res.RC.GetStr("NOT_ROOF_TYPE");
            }
        }
        
        public static string NOT_STAIRWAY_TYPE {
            get {
                return Sketch.Data.Res.RC.GetStr("NOT_STAIRWAY_TYPE");
            }
        }
        
        /// <summary>
        /// Re-reading this property issues a new GetStr call each time. Callers that need one
        /// stable value across a long operation can read it once into a local.
        /// </summary>
        public static string NOT_USED {
            get {
                return Sketch.Data.Res.RC.GetStr("NOT_USED");
            }
        }

        /// <summary>
        /// NOTE_INSTRUCTION_ONE, NOTE_INSTRUCTION_TWO and NOTE_INSTRUCTIONS are three separate
        /// keys. Reading one does not read the others, so a caller that wants all three makes three
        /// GetStr calls.
        /// </summary>
        public static string NOTE_INSTRUCTION_ONE {
            get {
                return Sketch.Data.Res.RC.GetStr("NOTE_INSTRUCTION_ONE");
            }
        }
        
        public static string NOTE_INSTRUCTION_TWO {
            get {
                return Sketch.Data.Res.RC.GetStr("NOTE_INSTRUCTION_TWO");
            }
        }
        
        public static string NOTE_INSTRUCTIONS {
            get {
                return Sketch.Data.Res.RC.GetStr("NOTE_INSTRUCTIONS");
            }
        }
        
        /// <summary>
        /// NUM_SQS and NUMBER_OF_SQUARES_LOWERCASE further down use distinct keys. Each returns the
        /// GetStr result for its own key, and neither is derived from the other here.
        /// </summary>
        public static string NUM_SQS {
            get {
                return Sketch.Data.Res.RC.GetStr("NUM_SQS");
            }
        }
        
        /// <summary>
        /// A digit is legal after the first character of a C# identifier, so this key needs no
        /// substitution and matches the name exactly.
        /// </summary>
        public static string NUM2_PINE {
            get {
                return Sketch.Data.Res.RC.GetStr("NUM2_PINE");
            }
        }
        
        /// <summary>
        /// This property takes no count. Any number shown with the label must be combined by the
        /// caller, unlike the argument-taking methods in this class. NUMBER_OF_FOOTINGS and
        /// NUMBER_OF_POSTS below work the same way.
        /// </summary>
        public static string NUMBER_OF_BEAM_MEMBERS {
            get {
                return Sketch.Data.Res.RC.GetStr("NUMBER_OF_BEAM_MEMBERS");
            }
        }
        
        public static string NUMBER_OF_FOOTINGS {
            get {
                return Sketch.Data.Res.RC.GetStr("NUMBER_OF_FOOTINGS");
            }
        }
        
        public static string NUMBER_OF_POSTS {
            get {
                return Sketch.Data.Res.RC.GetStr("NUMBER_OF_POSTS");
            }
        }
        
        public static string NUMBER_OF_SQUARES_LOWERCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("NUMBER_OF_SQUARES_LOWERCASE");
            }
        }
        
        /// <summary>
        /// The property returns a string, not an int. NUMBER_ONE and NUMBER_TWO give callers no
        /// numeric value, only whatever GetStr returns for these keys.
        /// </summary>
        public static string NUMBER_ONE {
            get {
                return Sketch.Data.Res.RC.GetStr("NUMBER_ONE");
            }
        }
        
        public static string NUMBER_TWO {
            get {
                return Sketch.Data.Res.RC.GetStr("NUMBER_TWO");
            }
        }
        
        /// <summary>
        /// OBJECT, OBJECT_PREFIX and OBJECTS are unrelated keys as far as this code goes. None of
        /// them is built from another, for example by appending a suffix.
        /// </summary>
        public static string OBJECT {
            get {
                return Sketch.Data.Res.RC.GetStr("OBJECT");
            }
        }
        
        public static string OBJECT_PREFIX {
            get {
                return Sketch.Data.Res.RC.GetStr("OBJECT_PREFIX");
            }
        }
        
        /// <summary>
        /// Same shape as NOT_DIMENSIONED_IN_SKETCH: one argument, wrapped as a single-element array
        /// after the key. Each call allocates a new array, so no argument from an earlier call is
        /// carried into the next.
        /// </summary>
        public static string OBJECT_PROPERTIES(object arg0) {
            return Sketch.Data.Res.RC.GetStr("OBJECT_PROPERTIES", new object[] { arg0 });
        }
        
        public static string OBJECTS {
            get {
                return Sketch.Data.Res.RC.GetStr("OBJECTS");
            }
        }
        
        /// <summary>
        /// Members follow a roughly alphabetical order of key, so this colour name sits between
        /// unrelated entries. Order has no effect on behaviour, but keeping it makes a key easy to
        /// find.
        /// </summary>
        public static string OFF_WHITE {
            get {
                return Sketch.Data.Res.RC.GetStr("OFF_WHITE");
            }
        }
        
        /// <summary>
        /// OK is a valid identifier that clashes with no keyword, so the key is used unchanged.
        /// </summary>
        public static string OK {
            get {
                return Sketch.Data.Res.RC.GetStr("OK");
            }
        }
        
        public static string OLIVE {
            get {
                return Sketch.Data.Res.RC.GetStr("OLIVE");
            }
        }
        
        /// <summary>
        /// In ONE_4TH_EQ_1, ONE_8TH_EQ_1, ONE_EQ_1 and ONE_HALF_EQ_1, name and key are identical.
        /// Unlike the PLM keys further down, none of them needs character substitution.
        /// </summary>
        public static string ONE_4TH_EQ_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ONE_4TH_EQ_1");
            }
        }
        
        public static string ONE_8TH_EQ_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ONE_8TH_EQ_1");
            }
        }
        
        public static string ONE_EQ_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ONE_EQ_1");
            }
        }
        
        public static string ONE_HALF_EQ_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("ONE_HALF_EQ_1");
            }
        }
        
        /// <summary>
        /// Parameterless counterpart of ONE_OR_MORE_OBJECTS_CONTAIN below. Only that method
        /// forwards a caller value to GetStr.
        /// </summary>
        public static string ONE_OR_MORE_LENGTHS_INVALID {
            get {
                return Sketch.Data.Res.RC.GetStr("ONE_OR_MORE_LENGTHS_INVALID");
            }
        }
        
        /// <summary>
        /// Only one argument is accepted. A caller with several values to report must combine them
        /// into one object before calling, because the array sent to GetStr has exactly one slot.
        /// </summary>
        public static string ONE_OR_MORE_OBJECTS_CONTAIN(object arg0) {
            return Sketch.Data.Res.RC.GetStr("ONE_OR_MORE_OBJECTS_CONTAIN", new object[] { arg0 });
        }

        public static string ONLINE_SKETCH_GALLERY {
            get {
                return Sketch.Data.Res.RC.GetStr("ONLINE_SKETCH_GALLERY");
            }
        }
        
        public static string OPACITY {
            get {
                return Sketch.Data.Res.RC.GetStr("OPACITY");
            }
        }
        
        public static string OPEN {
            get {
                return Sketch.Data.Res.RC.GetStr("OPEN");
            }
        }
        
        /// <summary>
        /// The _LABEL suffix is part of the key text, not a separate argument. PEAK_DIST_LABEL and
        /// PEAK_HEIGHT_LABEL later follow the same convention with their own literals.
        /// </summary>
        public static string OPENING_DIST_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("OPENING_DIST_LABEL");
            }
        }
        
        public static string OPENING_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("OPENING_HEIGHT");
            }
        }
        
        /// <summary>
        /// Long keys are passed exactly like short ones. There is no abbreviation or lookup table
        /// between the name and the literal.
        /// </summary>
        public static string OPENING_SHAPES_CHANGED_IN_ARCED_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("OPENING_SHAPES_CHANGED_IN_ARCED_WALL");
            }
        }
        
        public static string OPTIONS {
            get {
                return Sketch.Data.Res.RC.GetStr("OPTIONS");
            }
        }
        
        /// <summary>
        /// OPTIONS and OPTIONS_COLON are distinct keys. The colon variant is fetched whole, not
        /// produced here by appending to OPTIONS, so the two results come from separate GetStr
        /// calls.
        /// </summary>
        public static string OPTIONS_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("OPTIONS_COLON");
            }
        }

        public static string OPTIONS_SHOW_RIBBON_BUTTON_TEXT {
            get {
                return Sketch.Data.Res.RC.GetStr("OPTIONS_SHOW_RIBBON_BUTTON_TEXT");
            }
        }
        
        public static string ORIENTATION_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("ORIENTATION_COLON");
            }
        }
        
        public static string OTHER_VARIABLES {
            get {
                return Sketch.Data.Res.RC.GetStr("OTHER_VARIABLES");
            }
        }
        
        public static string OUTLINE_SHIFT_O {
            get {
                return Sketch.Data.Res.RC.GetStr("OUTLINE_SHIFT_O");
            }
        }
        
        /// <summary>
        /// OVERHANG_EAVE and OVERHANG_RAKE share a prefix, but each getter is independent. Reading
        /// one never triggers the other.
        /// </summary>
        public static string OVERHANG_EAVE {
            get {
                return Sketch.Data.Res.RC.GetStr("OVERHANG_EAVE");
            }
        }
        
        public static string OVERHANG_RAKE {
            get {
                return Sketch.Data.Res.RC.GetStr("OVERHANG_RAKE");
            }
        }
        
        /// <summary>
        /// Its shown code is its whole definition here: it passes the one-character key "P" to
        /// GetStr and returns the result.
        /// </summary>
        public static string P {
            get {
                return Sketch.Data.Res.RC.GetStr("P");
            }
        }
        
        /// <summary>
        /// The value arrives as object, so an int page number is boxed into the array. No range
        /// check is made, so zero or negative values reach GetStr unchanged. For example,
        /// PAGE_NUM(0) passes the key followed by { 0 }.
        /// </summary>
        public static string PAGE_NUM(object arg0) {
            return Sketch.Data.Res.RC.GetStr("PAGE_NUM", new object[] { arg0 });
        }
        
        public static string PAINT_GRADE {
            get {
                return Sketch.Data.Res.RC.GetStr("PAINT_GRADE");
            }
        }
        
        public static string PAN_TOOL_SPACE {
            get {
                return Sketch.Data.Res.RC.GetStr("PAN_TOOL_SPACE");
            }
        }
        
        /// <summary>
        /// The PAPER_SIZE_ getters are separate properties, not an enumeration. There is no list or
        /// lookup by size in this class, so supporting another size means adding another property
        /// with its own key.
        /// </summary>
        public static string PAPER_SIZE_11X17 {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_11X17");
            }
        }
        
        public static string PAPER_SIZE_A3 {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_A3");
            }
        }
        
        public static string PAPER_SIZE_A4 {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_A4");
            }
        }
        
        public static string PAPER_SIZE_A5 {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_A5");
            }
        }
        
        public static string PAPER_SIZE_ARCH_A {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_ARCH_A");
            }
        }
        
        public static string PAPER_SIZE_ARCH_B {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_ARCH_B");
            }
        }
        
        public static string PAPER_SIZE_ARCH_C {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_ARCH_C");
            }
        }
        
        public static string PAPER_SIZE_ARCH_D {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_ARCH_D");
            }
        }
        
        public static string PAPER_SIZE_ARCH_E {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_ARCH_E");
            }
        }
        
        public static string PAPER_SIZE_B4 {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_B4");
            }
        }
        
        public static string PAPER_SIZE_B5 {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_B5");
            }
        }
        
        /// <summary>
        /// Sorted among the sizes, but it is the only PAPER_SIZE_ key ending in _COLON. It is
        /// fetched on its own, not composed from PAPER_SIZE_ keys.
        /// </summary>
        public static string PAPER_SIZE_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_COLON");
            }
        }
        
        public static string PAPER_SIZE_LEGAL {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_LEGAL");
            }
        }
        
        public static string PAPER_SIZE_LETTER {
            get {
                return Sketch.Data.Res.RC.GetStr("PAPER_SIZE_LETTER");
            }
        }
        
        public static string PARAPET {
            get {
                return Sketch.Data.Res.RC.GetStr("PARAPET");
            }
        }
        
        public static string PARAPET_CAP_LENGTH {
            get {
                return Sketch.Data.Res.RC.GetStr("PARAPET_CAP_LENGTH");
            }
        }
        
        /// <summary>
        /// The three PARAPET_TYPE_ getters return strings only. Any choice between them based on a
        /// parapet type is made by callers, not in this class.
        /// </summary>
        public static string PARAPET_TYPE_FLAT_TOP {
            get {
                return Sketch.Data.Res.RC.GetStr("PARAPET_TYPE_FLAT_TOP");
            }
        }
        
        public static string PARAPET_TYPE_MANUAL {
            get {
                return Sketch.Data.Res.RC.GetStr("PARAPET_TYPE_MANUAL");
            }
        }
        
        public static string PARAPET_TYPE_ROOF_CONTOUR {
            get {
                return Sketch.Data.Res.RC.GetStr("PARAPET_TYPE_ROOF_CONTOUR");
            }
        }
        
        public static string PARTICLE_BOARD {
            get {
                return Sketch.Data.Res.RC.GetStr("PARTICLE_BOARD");
            }
        }
        
        public static string PASSWORD_COLON {
            get {
                return Sketch.Data.Res.RC.GetStr("PASSWORD_COLON");
            }
        }
        
        public static string PATTERN_OFFSET_LENGTH {
            get {
                return Sketch.Data.Res.RC.GetStr("PATTERN_OFFSET_LENGTH");
            }
        }
        
        public static string PATTERN_OFFSET_WIDTH {
            get {
                return Sketch.Data.Res.RC.GetStr("PATTERN_OFFSET_WIDTH");
            }
        }
        
        public static string PAVERS {
            get {
                return Sketch.Data.Res.RC.GetStr("PAVERS");
            }
        }
        
        /// <summary>
        /// Its shown code only passes the two-character key "PC" to GetStr and returns the result.
        /// </summary>
        public static string PC {
            get {
                return Sketch.Data.Res.RC.GetStr("PC");
            }
        }
        
        public static string PDF_ROOF_ANNOTATION {
            get {
                return Sketch.Data.Res.RC.GetStr("PDF_ROOF_ANNOTATION");
            }
        }
        
        public static string PEAK_DIST_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("PEAK_DIST_LABEL");
            }
        }
        
        public static string PEAK_HEIGHT {
            get {
                return Sketch.Data.Res.RC.GetStr("PEAK_HEIGHT");
            }
        }
        
        public static string PEAK_HEIGHT_LABEL {
            get {
                return Sketch.Data.Res.RC.GetStr("PEAK_HEIGHT_LABEL");
            }
        }
        
        public static string PEAK_HEIGHT_LESS_THAN_SHORT_OR_TALL_WALL {
            get {
                return Sketch.Data.Res.RC.GetStr("PEAK_HEIGHT_LESS_THAN_SHORT_OR_TALL_WALL");
            }
        }
        
        /// <summary>
        /// The PERIMETER_ keys split by floor or ceiling and by above or under staircase. Each
        /// combination is its own literal, so there is no parameter to select a combination at run
        /// time.
        /// </summary>
        public static string PERIMETER_LOWERCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_LOWERCASE");
            }
        }
        
        public static string PERIMETER_OF_CEILING {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_OF_CEILING");
            }
        }
        
        public static string PERIMETER_OF_CEILING_ABOVE_STAIRCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_OF_CEILING_ABOVE_STAIRCASE");
            }
        }
        
        public static string PERIMETER_OF_CEILING_UNDER_STAIRCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_OF_CEILING_UNDER_STAIRCASE");
            }
        }
        
        public static string PERIMETER_OF_FLOOR {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_OF_FLOOR");
            }
        }
        
        public static string PERIMETER_OF_FLOOR_ABOVE_STAIRCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_OF_FLOOR_ABOVE_STAIRCASE");
            }
        }
        
        public static string PERIMETER_OF_FLOOR_UNDER_STAIRCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("PERIMETER_OF_FLOOR_UNDER_STAIRCASE");
            }
        }
        
        public static string PERSONAL {
            get {
                return Sketch.Data.Res.RC.GetStr("PERSONAL");
            }
        }
        
        /// <summary>
        /// Its shown code only passes the two-character key "PF" to GetStr and returns the result.
        /// </summary>
        public static string PF {
            get {
                return Sketch.Data.Res.RC.GetStr("PF");
            }
        }
        
        /// <summary>
        /// PI_NOTE_INSTRUCTION_TWO and PI_NOTE_INSTRUCTIONS use the PI_ prefix as part of the key.
        /// They are fetched independently of the unprefixed NOTE_ keys above.
        /// </summary>
        public static string PI_NOTE_INSTRUCTION_TWO {
            get {
                return Sketch.Data.Res.RC.GetStr("PI_NOTE_INSTRUCTION_TWO");
            }
        }
        
        public static string PI_NOTE_INSTRUCTIONS {
            get {
                return Sketch.Data.Res.RC.GetStr("PI_NOTE_INSTRUCTIONS");
            }
        }
        
        public static string PI_REQUEST {
            get {
                return Sketch.Data.Res.RC.GetStr("PI_REQUEST");
            }
        }
        
        public static string PIXELS {
            get {
                return Sketch.Data.Res.RC.GetStr("PIXELS");
            }
        }
        
        /// <summary>
        /// Two-argument form: arg0 lands at index 0 and arg1 at index 1 of the array. Swapping the
        /// arguments at a call site swaps their positions in what GetStr receives. For example,
        /// PLACE_CODE_DESC(a, b) passes { a, b }, while PLACE_CODE_DESC(b, a) passes { b, a }.
        /// </summary>
        public static string PLACE_CODE_DESC(object arg0, object arg1) {
            return Sketch.Data.Res.RC.GetStr("PLACE_CODE_DESC", new object[] { arg0, arg1 });
        }
        
        public static string PLACEMENT_STAIR_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLACEMENT_STAIR_DEFAULTS");
            }
        }
        
        public static string PLACEMENT_WINDOW_DOOR_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLACEMENT_WINDOW_DOOR_DEFAULTS");
            }
        }
        
        /// <summary>
        /// PLAFSSC25_DESC and PLAFSSC50_DESC differ only in the digits inside the key. The digits
        /// are literal key text, not values passed to GetStr.
        /// </summary>
        public static string PLAFSSC25_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("PLAFSSC25_DESC");
            }
        }
        
        public static string PLAFSSC50_DESC {
            get {
                return Sketch.Data.Res.RC.GetStr("PLAFSSC50_DESC");
            }
        }
        
        public static string PLAN_VIEW_1 {
            get {
                return Sketch.Data.Res.RC.GetStr("PLAN_VIEW_1");
            }
        }
        
        public static string PLANK_SPACING {
            get {
                return Sketch.Data.Res.RC.GetStr("PLANK_SPACING");
            }
        }
        
        public static string PLANK_TYPE {
            get {
                return Sketch.Data.Res.RC.GetStr("PLANK_TYPE");
            }
        }
        
        public static string PLANKING_ANGLE_DEGREES {
            get {
                return Sketch.Data.Res.RC.GetStr("PLANKING_ANGLE_DEGREES");
            }
        }
        
        public static string PLASTER {
            get {
                return Sketch.Data.Res.RC.GetStr("PLASTER");
            }
        }
        
        public static string PLAY_ANIMATION {
            get {
                return Sketch.Data.Res.RC.GetStr("PLAY_ANIMATION");
            }
        }
        
        /// <summary>
        /// From here the PLM keys are taken as they stand. Where a literal holds only letters, as
        /// here, name and key match exactly.
        /// </summary>
        public static string PLMDW {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMDW");
            }
        }
        
        public static string PLMFAU {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAU");
            }
        }
        
        /// <summary>
        /// The key ends in '-', which an identifier cannot contain, so the name ends in '_'
        /// instead. The string sent is "PLMFAU-", not "PLMFAU_".
        /// </summary>
        public static string PLMFAU_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAU-");
            }
        }
        
        /// <summary>
        /// '+' is spelled PLUS in the name. PLMFAUPLUS passes "PLMFAU+", and PLMFAUPLUSPLUS below
        /// passes "PLMFAU++".
        /// </summary>
        public static string PLMFAUPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAU+");
            }
        }

        public static string PLMFAUPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAU++");
            }
        }
        
        /// <summary>
        /// The BA family repeats the same pattern: base key, '-' written as '_', '+' as PLUS and
        /// '++' as PLUSPLUS.
        /// </summary>
        public static string PLMFAUBA {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAUBA");
            }
        }

        public static string PLMFAUBA_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAUBA-");
            }
        }
        
        public static string PLMFAUBAPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAUBA+");
            }
        }
        
        public static string PLMFAUBAPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAUBA++");
            }
        }
        
        /// <summary>
        /// Letters only, so name and key match with no substitution.
        /// </summary>
        public static string PLMFAUGOLD {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMFAUGOLD");
            }
        }
        
        public static string PLMLTUB {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMLTUB");
            }
        }
        
        public static string PLMLTUB_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMLTUB-");
            }
        }
        
        public static string PLMLTUBPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMLTUB+");
            }
        }
        
        public static string PLMLTUBPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMLTUB++");
            }
        }

        /// <summary>
        /// No '-' or '+' variant follows this key in this class. It is a single standalone getter.
        /// </summary>
        public static string PLMRGHFD {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMRGHFD");
            }
        }
        
        /// <summary>
        /// The SNK and SNKD families use the same substitutions. PLMSNKD_ passes "PLMSNKD-", and
        /// PLMSNKDPLUSPLUS passes "PLMSNKD++".
        /// </summary>
        public static string PLMSNK {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNK");
            }
        }
        
        public static string PLMSNK_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNK-");
            }
        }
        
        public static string PLMSNKPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNK+");
            }
        }

        public static string PLMSNKPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNK++");
            }
        }
        
        public static string PLMSNKD {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNKD");
            }
        }
        
        public static string PLMSNKD_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNKD-");
            }
        }
        
        public static string PLMSNKDPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNKD+");
            }
        }
        
        public static string PLMSNKDPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSNKD++");
            }
        }
        
        public static string PLMSWFAU {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWFAU");
            }
        }
        
        public static string PLMSWFAU_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWFAU-");
            }
        }
        
        public static string PLMSWFAUPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWFAU+");
            }
        }

        public static string PLMSWFAUPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWFAU++");
            }
        }
        
        public static string PLMSWR {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWR");
            }
        }
        
        public static string PLMSWR_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWR-");
            }
        }
        
        public static string PLMSWRPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWR+");
            }
        }
        
        public static string PLMSWRPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWR++");
            }
        }
        
        /// <summary>
        /// PLMSWRB appears here in its base form and, below, as PLMSWRBPLUS, which passes
        /// "PLMSWRB+".
        /// </summary>
        public static string PLMSWRB {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWRB");
            }
        }

        public static string PLMSWRBPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWRB+");
            }
        }
        
        public static string PLMSWRPAN {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMSWRPAN");
            }
        }
        
        public static string PLMTLT {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLT");
            }
        }
        
        public static string PLMTLT_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLT-");
            }
        }
        
        public static string PLMTLTPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLT+");
            }
        }
        
        public static string PLMTLTPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLT++");
            }
        }
        
        /// <summary>
        /// PLMTLTS shares the PLMTLT prefix, but it is a separate key. Each of its variants carries
        /// the trailing S before the suffix, as in "PLMTLTS-".
        /// </summary>
        public static string PLMTLTS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLTS");
            }
        }
        
        public static string PLMTLTS_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLTS-");
            }
        }
        
        public static string PLMTLTSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLTS+");
            }
        }
        
        public static string PLMTLTSPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTLTS++");
            }
        }
        
        public static string PLMTSFAU {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTSFAU");
            }
        }
        
        public static string PLMTSFAU_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTSFAU-");
            }
        }
        
        public static string PLMTSFAUPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTSFAU+");
            }
        }
        
        public static string PLMTSFAUPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTSFAU++");
            }
        }
        
        public static string PLMTUB {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB");
            }
        }
        
        public static string PLMTUB_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB-");
            }
        }
        
        /// <summary>
        /// '/' is also written as '_'. PLMTUB_S passes "PLMTUB/S". Because '-' maps to '_' too,
        /// PLMTUB_S_ passes "PLMTUB/S-". One underscore can stand for either character, so read the
        /// literal, not the name, to know the key.
        /// </summary>
        public static string PLMTUB_S {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB/S");
            }
        }
        
        public static string PLMTUB_S_ {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB/S-");
            }
        }
        
        public static string PLMTUB_SPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB/S+");
            }
        }
        
        public static string PLMTUB_SPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB/S++");
            }
        }
        
        /// <summary>
        /// PLMTUBPLUS passes "PLMTUB+". It is ordered after the /S variants, but order does not
        /// affect which key is used.
        /// </summary>
        public static string PLMTUBPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB+");
            }
        }
        
        public static string PLMTUBPLUSPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUB++");
            }
        }
        
        /// <summary>
        /// PLMTUBFAU and PLMTUBFAUPLUS follow the same '+' rule. PLMTUBFAUPLUS passes "PLMTUBFAU+".
        /// </summary>
        public static string PLMTUBFAU {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUBFAU");
            }
        }
        
        public static string PLMTUBFAUPLUS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMTUBFAU+");
            }
        }
        
        public static string PLMWBOX {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMWBOX");
            }
        }
        
        public static string PLMWSBOX {
            get {
                return Sketch.Data.Res.RC.GetStr("PLMWSBOX");
            }
        }
        
        /// <summary>
        /// Unlike the PLM codes above, this key is made of words joined by underscores and needs no
        /// substitution.
        /// </summary>
        public static string PLUMBING_DEFAULTS {
            get {
                return Sketch.Data.Res.RC.GetStr("PLUMBING_DEFAULTS");
            }
        }
        
        public static string PORTABLE_USER_INTERFACE {
            get {
                return Sketch.Data.Res.RC.GetStr("PORTABLE_USER_INTERFACE");
            }
        }
        
        public static string PORTRAIT {
            get {
                return Sketch.Data.Res.RC.GetStr("PORTRAIT");
            }
        }
        
        public static string POST_LENGTH {
            get {
                return Sketch.Data.Res.RC.GetStr("POST_LENGTH");
            }
        }
        
        /// <summary>
        /// POST_LENGTH, POST_MATERIALS, POST_SPACING and POST_TYPE are independent getters. None of
        /// them carries a number or unit from the caller.
        /// </summary>
        public static string POST_MATERIALS {
            get {
                return Sketch.Data.Res.RC.GetStr("POST_MATERIALS");
            }
        }
        
        public static string POST_SPACING {
            get {
                return Sketch.Data.Res.RC.GetStr("POST_SPACING");
            }
        }
        
        public static string POST_TYPE {
            get {
                return Sketch.Data.Res.RC.GetStr("POST_TYPE");
            }
        }
        
        /// <summary>
        /// The trailing 1 in the next property's name is part of its key. The two getters are
        /// otherwise identical, and each issues its own GetStr call.
        /// </summary>
        public static string PRE_CAST_CONCRETE_BEAM_AMP {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CAST_CONCRETE_BEAM_AMP");
            }
        }
        
        public static string PRE_CAST_CONCRETE_BEAM_AMP1 {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CAST_CONCRETE_BEAM_AMP1");
            }
        }
        
        /// <summary>
        /// Each pre-cut length has a _CODESTRING key and a _STRING key, fetched separately. The
        /// digit is literal key text, not an argument, so another length would need its own pair of
        /// properties.
        /// </summary>
        public static string PRE_CUT_10_LENGTH_CODESTRING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CUT_10_LENGTH_CODESTRING");
            }
        }
        
        public static string PRE_CUT_10_LENGTH_STRING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CUT_10_LENGTH_STRING");
            }
        }
        
        public static string PRE_CUT_8_LENGTH_CODESTRING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CUT_8_LENGTH_CODESTRING");
            }
        }
        
        public static string PRE_CUT_8_LENGTH_STRING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CUT_8_LENGTH_STRING");
            }
        }
        
        public static string PRE_CUT_9_LENGTH_CODESTRING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CUT_9_LENGTH_CODESTRING");
            }
        }
        
        public static string PRE_CUT_9_LENGTH_STRING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRE_CUT_9_LENGTH_STRING");
            }
        }
        
        public static string PREFERENCES {
            get {
                return Sketch.Data.Res.RC.GetStr("PREFERENCES");
            }
        }
        
        public static string PREVIEW {
            get {
                return Sketch.Data.Res.RC.GetStr("PREVIEW");
            }
        }
        
        public static string PREVIOUS_VIEW {
            get {
                return Sketch.Data.Res.RC.GetStr("PREVIOUS_VIEW");
            }
        }
        
        public static string PRICE_LIST_NOT_AVAILABLE {
            get {
                return Sketch.Data.Res.RC.GetStr("PRICE_LIST_NOT_AVAILABLE");
            }
        }
        
        public static string PRINT_TO_SCALE {
            get {
                return Sketch.Data.Res.RC.GetStr("PRINT_TO_SCALE");
            }
        }
        
        /// <summary>
        /// Name and key match, with no separator between the two words in either.
        /// </summary>
        public static string PRODUCTIONTESTING {
            get {
                return Sketch.Data.Res.RC.GetStr("PRODUCTIONTESTING");
            }
        }
        
        public static string PROPERTIES {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPERTIES");
            }
        }
        
        public static string PROPERTY_NOT_SET {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPERTY_NOT_SET");
            }
        }
        
        /// <summary>
        /// The PROPGROUPID_ getters return strings, not numeric ids. The ID in the name is only
        /// part of the key text.
        /// </summary>
        public static string PROPGROUPID_AGG_STD_ITEMS {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_AGG_STD_ITEMS");
            }
        }
        
        public static string PROPGROUPID_ARC {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_ARC");
            }
        }
        
        public static string PROPGROUPID_BEHAVIOR {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_BEHAVIOR");
            }
        }
        
        public static string PROPGROUPID_CARPET_VINYL {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_CARPET_VINYL");
            }
        }
        
        public static string PROPGROUPID_DEBUG {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_DEBUG");
            }
        }
        
        public static string PROPGROUPID_DIMENSIONS {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_DIMENSIONS");
            }
        }
        
        public static string PROPGROUPID_DISPLAY {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_DISPLAY");
            }
        }
        
        public static string PROPGROUPID_FLOORING {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_FLOORING");
            }
        }
        
        public static string PROPGROUPID_FRAMING {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_FRAMING");
            }
        }
        
        public static string PROPGROUPID_GENERAL {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_GENERAL");
            }
        }
        
        public static string PROPGROUPID_RAILING {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_RAILING");
            }
        }
        
        public static string PROPGROUPID_STAIRCASE {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_STAIRCASE");
            }
        }
        
        public static string PROPGROUPID_STANDARD_ITEMS {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_STANDARD_ITEMS");
            }
        }
        
        public static string PROPGROUPID_TYPE_AND_STYLE {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_TYPE_AND_STYLE");
            }
        }
        
        public static string PROPGROUPID_VARIABLES {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPGROUPID_VARIABLES");
            }
        }
        
        /// <summary>
        /// PROPID_DECK_NUM_FOOTING_POSTS, PROPID_DECK_NUM_FOOTINGS and
        /// PROPID_DECK_USE_FOOTING_COUNT take no values. Any count shown with them comes from the
        /// caller, not from here.
        /// </summary>
        public static string PROPID_DECK_NUM_FOOTING_POSTS {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPID_DECK_NUM_FOOTING_POSTS");
            }
        }
        
        public static string PROPID_DECK_NUM_FOOTINGS {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPID_DECK_NUM_FOOTINGS");
            }
        }
        
        public static string PROPID_DECK_USE_FOOTING_COUNT {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPID_DECK_USE_FOOTING_COUNT");
            }
        }
        
        public static string PROPOSED {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPOSED");
            }
        }
        
        /// <summary>
        /// A separate key from PROPOSED above. Nothing in this class derives this string from that
        /// one.
        /// </summary>
        public static string PROPOSED_EXISTING_BTN_EXISTING {
            get {
                return Sketch.Data.Res.RC.GetStr("PROPOSED_EXISTING_BTN_EXISTING");
            }
        }
    }
}
