/*
 * Exposes a fixed set of named text entries as static members of RS. Each member hands a key
 * string to RC.GetStr and returns whatever that call gives back. Members that insert no values are
 * read-only properties. Members that take values are methods that pack their arguments, in
 * parameter order, into a new Object array passed after the key. RS declares no fields, so nothing
 * is stored between reads, and callers may use the members in any order and any number of times.
 */
using System;

namespace Sketch.Data.Res
{
	/// <summary>
	/// A simple class for access to common string resources.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// Each property has only a getter and no backing field, so reading SELECT_LABELS_ONLY
		/// twice calls GetStr twice with the same key. The key literal matches the property name
		/// character for character. A rename refactor changes the name but leaves the literal as it
		/// was, so keep the two in step by hand when editing.
		/// </summary>
		public static String SELECT_LABELS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_LABELS_ONLY"); } }
		/// <summary>
		/// The global:: prefix makes the compiler resolve Sketch.Data.Res.RC from the root
		/// namespace. Without it, a type or namespace named Sketch declared inside Sketch.Data.Res
		/// or Sketch.Data would be searched first and could take over these calls.
		/// </summary>
		public static String SELECT_MISSING_WALLS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_MISSING_WALLS_ONLY"); } }
		public static String SELECT_NORMAL_WALLS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_NORMAL_WALLS_ONLY"); } }
		public static String SELECT_PHOTOS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_PHOTOS_ONLY"); } }
		public static String SELECT_REFERENCE_AREAS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_REFERENCE_AREAS_ONLY"); } }
		public static String SELECT_REFERENCE_LINES_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_REFERENCE_LINES_ONLY"); } }
		public static String SELECT_REFERENCE_OBJECTS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_REFERENCE_OBJECTS_ONLY"); } }
		public static String SELECT_REFERENCE_POINTS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_REFERENCE_POINTS_ONLY"); } }
		public static String SELECT_ROOF_WALLS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_ROOF_WALLS_ONLY"); } }
		public static String SELECT_ROOFS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_ROOFS_ONLY"); } }
		public static String SELECT_ROOMS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_ROOMS_ONLY"); } }
		public static String SELECT_STAIRS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_STAIRS_ONLY"); } }
		public static String SELECT_STANDARD_WALL_OPENINGS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_STANDARD_WALL_OPENINGS_ONLY"); } }
		public static String SELECT_UNDERLAY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_UNDERLAY"); } }
		public static String SELECT_VIEW { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_VIEW"); } }
		public static String SELECT_WALL_OPENINGS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_WALL_OPENINGS_ONLY"); } }
		public static String SELECT_WALL_SURFACES_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_WALL_SURFACES_ONLY"); } }
		public static String SELECT_WALLS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_WALLS_ONLY"); } }
		public static String SELECT_WINDOW_WALL_OPENINGS_ONLY { get { return global::Sketch.Data.Res.RC.GetStr("SELECT_WINDOW_WALL_OPENINGS_ONLY"); } }
		/// <summary>
		/// String is System.String, made available by the using directive at the top. It is the
		/// same type as the string keyword, so results can be compared, concatenated or passed on
		/// as ordinary strings.
		/// </summary>
		public static String SELECTED_TEXTURE { get { return global::Sketch.Data.Res.RC.GetStr("SELECTED_TEXTURE"); } }
		public static String SELECTIVE_VIEW { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW"); } }
		public static String SELECTIVE_VIEW_AREAS { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_AREAS"); } }
		public static String SELECTIVE_VIEW_EXTERIORSURFACES { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_EXTERIORSURFACES"); } }
		public static String SELECTIVE_VIEW_HIDE { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_HIDE"); } }
		public static String SELECTIVE_VIEW_OUTLINE { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_OUTLINE"); } }
		public static String SELECTIVE_VIEW_ROOFS { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_ROOFS"); } }
		public static String SELECTIVE_VIEW_ROOMS { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_ROOMS"); } }
		public static String SELECTIVE_VIEW_SHOW { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_SHOW"); } }
		public static String SELECTIVE_VIEW_TREES { get { return global::Sketch.Data.Res.RC.GetStr("SELECTIVE_VIEW_TREES"); } }
		public static String SEMI_COLON { get { return global::Sketch.Data.Res.RC.GetStr("SEMI_COLON"); } }
		/// <summary>
		/// Unlike its neighbours, this member is a method, because a C# property cannot take
		/// parameters. arg0 is typed Object, so a value-type argument such as an int is boxed
		/// before it goes into the one-element array. A null argument becomes a null element, but
		/// the array itself is always created. For example, SEPARATE_ROOMS(3) calls GetStr with the
		/// key SEPARATE_ROOMS and a fresh array whose only element is the boxed 3.
		/// </summary>
		public static String SEPARATE_ROOMS(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SEPARATE_ROOMS", new Object[] { arg0 }); }
		public static String SET_SCALE { get { return global::Sketch.Data.Res.RC.GetStr("SET_SCALE"); } }
		public static String SET_SCALE_OP_FIRST { get { return global::Sketch.Data.Res.RC.GetStr("SET_SCALE_OP_FIRST"); } }
		public static String SET_SCALE_OP_SECOND { get { return global::Sketch.Data.Res.RC.GetStr("SET_SCALE_OP_SECOND"); } }
		public static String SF { get { return global::Sketch.Data.Res.RC.GetStr("SF"); } }
		public static String SH { get { return global::Sketch.Data.Res.RC.GetStr("SH"); } }
		public static String SHAKES { get { return global::Sketch.Data.Res.RC.GetStr("SHAKES"); } }
		public static String SHAPE { get { return global::Sketch.Data.Res.RC.GetStr("SHAPE"); } }
		public static String SHARED { get { return global::Sketch.Data.Res.RC.GetStr("SHARED"); } }
		public static String SHEATHING { get { return global::Sketch.Data.Res.RC.GetStr("SHEATHING"); } }
		/// <summary>
		/// SHEATHING and SHEATHING1 pass different keys, because the trailing digit is part of the
		/// literal and not an index that RS interprets. The same holds for
		/// SHOW_ROOF_MEASUREMENT_LOCKS and SHOW_ROOF_MEASUREMENT_LOCKS1, and for SHOW_LABEL and
		/// SHOW_LABELS further down. Mixing them up at a call site compiles without complaint.
		/// </summary>
		public static String SHEATHING1 { get { return global::Sketch.Data.Res.RC.GetStr("SHEATHING1"); } }
		public static String SHINGLES { get { return global::Sketch.Data.Res.RC.GetStr("SHINGLES"); } }
		public static String SHOE_HEIGHT { get { return global::Sketch.Data.Res.RC.GetStr("SHOE_HEIGHT"); } }
		public static String SHORT_WALL_GREATER_THAN_ATTIC_OR_TALL_WALL { get { return global::Sketch.Data.Res.RC.GetStr("SHORT_WALL_GREATER_THAN_ATTIC_OR_TALL_WALL"); } }
		public static String SHORT_WALL_GREATER_THAN_PEAK_OR_TALL_WALL { get { return global::Sketch.Data.Res.RC.GetStr("SHORT_WALL_GREATER_THAN_PEAK_OR_TALL_WALL"); } }
		public static String SHORT_WALL_GREATER_THAN_TALL_WALL { get { return global::Sketch.Data.Res.RC.GetStr("SHORT_WALL_GREATER_THAN_TALL_WALL"); } }
		/// <summary>
		/// SHORT_WALL_HEIGHT_LOWERCASE is its own key. RS applies no case change to any result, so
		/// any difference in casing from a similar member comes only from what GetStr returns for
		/// this key. SKETCH_COUNT_LOWERCASE below follows the same rule.
		/// </summary>
		public static String SHORT_WALL_HEIGHT_LOWERCASE { get { return global::Sketch.Data.Res.RC.GetStr("SHORT_WALL_HEIGHT_LOWERCASE"); } }
		public static String SHORT_WALL_SHORTER_TALL { get { return global::Sketch.Data.Res.RC.GetStr("SHORT_WALL_SHORTER_TALL"); } }
		public static String SHOW_ABBREVIATED_NAMES { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ABBREVIATED_NAMES"); } }
		public static String SHOW_ADVANCED { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ADVANCED"); } }
		public static String SHOW_ALL_LEVELS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ALL_LEVELS"); } }
		public static String SHOW_ALL_MEASUREMENTS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ALL_MEASUREMENTS"); } }
		public static String SHOW_ANNOTATIONS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ANNOTATIONS"); } }
		public static String SHOW_BEARING_WALL { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_BEARING_WALL"); } }
		public static String SHOW_CEILING_SURFACES { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_CEILING_SURFACES"); } }
		public static String SHOW_CONSTRUCTION { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_CONSTRUCTION"); } }
		public static String SHOW_DEFAULT_TEXTURES { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_DEFAULT_TEXTURES"); } }
		public static String SHOW_FLOOR_COVERING { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_FLOOR_COVERING"); } }
		public static String SHOW_FLOORING_CUTS_WINDOW { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_FLOORING_CUTS_WINDOW"); } }
		public static String SHOW_FLOORING_CUTS_WINDOW_HAS_MANUAL_CUTS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_FLOORING_CUTS_WINDOW_HAS_MANUAL_CUTS"); } }
		public static String SHOW_FOOTINGS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_FOOTINGS"); } }
		public static String SHOW_FRAMING { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_FRAMING"); } }
		public static String SHOW_GRID { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_GRID"); } }
		public static String SHOW_GRID_3D { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_GRID_3D"); } }
		public static String SHOW_HELPER_IMAGE { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_HELPER_IMAGE"); } }
		public static String SHOW_LABEL { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_LABEL"); } }
		public static String SHOW_LABELS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_LABELS"); } }
		public static String SHOW_LEGEND { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_LEGEND"); } }
		public static String SHOW_MEASUREMENTS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_MEASUREMENTS"); } }
		public static String SHOW_ROOF_ANNOTATION { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ROOF_ANNOTATION"); } }
		public static String SHOW_ROOF_MEASUREMENT_LOCKS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ROOF_MEASUREMENT_LOCKS"); } }
		public static String SHOW_ROOF_MEASUREMENT_LOCKS1 { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_ROOF_MEASUREMENT_LOCKS1"); } }
		public static String SHOW_STAIRCASE_LABELS { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_STAIRCASE_LABELS"); } }
		public static String SHOW_TEXTURES_2D { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_TEXTURES_2D"); } }
		public static String SHOW_TIP_BOX { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_TIP_BOX"); } }
		public static String SHOW_UNDERLAY { get { return global::Sketch.Data.Res.RC.GetStr("SHOW_UNDERLAY"); } }
		public static String SHOWER { get { return global::Sketch.Data.Res.RC.GetStr("SHOWER"); } }
		public static String SIDING { get { return global::Sketch.Data.Res.RC.GetStr("SIDING"); } }
		public static String SILL { get { return global::Sketch.Data.Res.RC.GetStr("SILL"); } }
		public static String SILL_PLATE { get { return global::Sketch.Data.Res.RC.GetStr("SILL_PLATE"); } }
		public static String SILL_PLATE_MODE { get { return global::Sketch.Data.Res.RC.GetStr("SILL_PLATE_MODE"); } }
		public static String SILL_PLATE_UNDER_FLOOR { get { return global::Sketch.Data.Res.RC.GetStr("SILL_PLATE_UNDER_FLOOR"); } }
		public static String SILVER { get { return global::Sketch.Data.Res.RC.GetStr("SILVER"); } }
		public static String SILVERLIGHT_RENDER_HARDWARE_OFF { get { return global::Sketch.Data.Res.RC.GetStr("SILVERLIGHT_RENDER_HARDWARE_OFF"); } }
		public static String SINGLE { get { return global::Sketch.Data.Res.RC.GetStr("SINGLE"); } }
		public static String SINK { get { return global::Sketch.Data.Res.RC.GetStr("SINK"); } }
		/// <summary>
		/// The five SK_PLOT_1_EQ members are listed in text order of their suffixes, which puts 100
		/// before 20 and 200 before 50. The order has no effect on behaviour, because each member
		/// makes its own call with its own full key and no member refers to another.
		/// </summary>
		public static String SK_PLOT_1_EQ_10 { get { return global::Sketch.Data.Res.RC.GetStr("SK_PLOT_1_EQ_10"); } }
		public static String SK_PLOT_1_EQ_100 { get { return global::Sketch.Data.Res.RC.GetStr("SK_PLOT_1_EQ_100"); } }
		public static String SK_PLOT_1_EQ_20 { get { return global::Sketch.Data.Res.RC.GetStr("SK_PLOT_1_EQ_20"); } }
		public static String SK_PLOT_1_EQ_200 { get { return global::Sketch.Data.Res.RC.GetStr("SK_PLOT_1_EQ_200"); } }
		public static String SK_PLOT_1_EQ_50 { get { return global::Sketch.Data.Res.RC.GetStr("SK_PLOT_1_EQ_50"); } }
		public static String SKAPDOC_VRML_VIEW { get { return global::Sketch.Data.Res.RC.GetStr("SKAPDOC_VRML_VIEW"); } }
		/// <summary>
		/// arg0 is passed through unchanged. RS neither converts it to text nor checks it, so
		/// whatever the caller supplies reaches GetStr as the sole array element, at index 0.
		/// </summary>
		public static String SKBASE_BUILD_MSG_STR_TMP(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKBASE_BUILD_MSG_STR_TMP", new Object[] { arg0 }); }
		/// <summary>
		/// The _PLURAL variant passes two values where the singular passes one. Array positions
		/// follow parameter order: arg0 goes to index 0 and arg1 to index 1. Both are typed Object,
		/// so swapping the arguments at a call site compiles and simply swaps their positions in
		/// the array.
		/// </summary>
		public static String SKBASE_BUILD_MSG_STR_TMP_PLURAL(Object arg0, Object arg1) { return global::Sketch.Data.Res.RC.GetStr("SKBASE_BUILD_MSG_STR_TMP_PLURAL", new Object[] { arg0, arg1 }); }
		public static String SKCATALOG_APTYPEBLOCK { get { return global::Sketch.Data.Res.RC.GetStr("SKCATALOG_APTYPEBLOCK"); } }
		public static String SKDECK_DECK { get { return global::Sketch.Data.Res.RC.GetStr("SKDECK_DECK"); } }
		public static String SKDECK_FLC_FRAMED { get { return global::Sketch.Data.Res.RC.GetStr("SKDECK_FLC_FRAMED"); } }
		public static String SKDOC_DOCUMENT { get { return global::Sketch.Data.Res.RC.GetStr("SKDOC_DOCUMENT"); } }
		public static String SKDOC_DOCUMENTS { get { return global::Sketch.Data.Res.RC.GetStr("SKDOC_DOCUMENTS"); } }
		public static String SKETCH { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH"); } }
		public static String SKETCH_AREA_OF_FACE(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKETCH_AREA_OF_FACE", new Object[] { arg0 }); }
		/// <summary>
		/// The key literal does not encode how many values go with it, and RS performs no check on
		/// that count. A member's parameter list is therefore the only record of how many values
		/// are sent. Turning a property into a method, or adding a parameter, changes the public
		/// signature, so every caller has to be updated.
		/// </summary>
		public static String SKETCH_CONFIRM_DELETE(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKETCH_CONFIRM_DELETE", new Object[] { arg0 }); }
		public static String SKETCH_COUNT { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_COUNT"); } }
		public static String SKETCH_COUNT_LOWERCASE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_COUNT_LOWERCASE"); } }
		public static String SKETCH_CUSTOM_UPPER { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_CUSTOM_UPPER"); } }
		public static String SKETCH_DOOR { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_DOOR"); } }
		public static String SKETCH_FLOOR_COVERING { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_FLOOR_COVERING"); } }
		public static String SKETCH_HIP { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_HIP"); } }
		/// <summary>
		/// The SKETCH_IH_TAG members share a prefix, but each still makes its own separate GetStr
		/// call with its full name. RS offers no way to list or look up the group as a whole, so
		/// adding an entry to it means adding another property with a matching literal.
		/// </summary>
		public static String SKETCH_IH_TAG_BALUSTER_DOWEL { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_BALUSTER_DOWEL"); } }
		public static String SKETCH_IH_TAG_BALUSTER_METAL { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_BALUSTER_METAL"); } }
		public static String SKETCH_IH_TAG_BALUSTER_SQUARE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_BALUSTER_SQUARE"); } }
		public static String SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN"); } }
		public static String SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN"); } }
		public static String SKETCH_IH_TAG_FINISH_TREAD { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_FINISH_TREAD"); } }
		public static String SKETCH_IH_TAG_FINISHED_RISERS { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_FINISHED_RISERS"); } }
		public static String SKETCH_IH_TAG_FITTING { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_FITTING"); } }
		public static String SKETCH_IH_TAG_HANDRAIL { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_HANDRAIL"); } }
		public static String SKETCH_IH_TAG_NEWEL_BOX { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_NEWEL_BOX"); } }
		public static String SKETCH_IH_TAG_NEWEL_OVER_THE_POST { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_NEWEL_OVER_THE_POST"); } }
		public static String SKETCH_IH_TAG_NEWEL_POST_TO_POST { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_NEWEL_POST_TO_POST"); } }
		public static String SKETCH_IH_TAG_OTHERS { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_OTHERS"); } }
		public static String SKETCH_IH_TAG_RAILING_SHOE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_RAILING_SHOE"); } }
		public static String SKETCH_IH_TAG_RAILING_WALL_CAP { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_RAILING_WALL_CAP"); } }
		public static String SKETCH_IH_TAG_ROUGH_RISERS { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_ROUGH_RISERS"); } }
		public static String SKETCH_IH_TAG_ROUGH_TREAD { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_ROUGH_TREAD"); } }
		public static String SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE"); } }
		public static String SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE"); } }
		public static String SKETCH_IH_TAG_STARTING_STEP { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_STARTING_STEP"); } }
		public static String SKETCH_IH_TAG_STRINGERS { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_STRINGERS"); } }
		public static String SKETCH_IH_TAG_TURNOUT { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_TURNOUT"); } }
		public static String SKETCH_IH_TAG_VOLUTE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_IH_TAG_VOLUTE"); } }
		public static String SKETCH_INSPECTIONS { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_INSPECTIONS"); } }
		public static String SKETCH_ITEM_NOT_PRESENT_IN_PL(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ITEM_NOT_PRESENT_IN_PL", new Object[] { arg0 }); }
		public static String SKETCH_LT_LIVING { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_LT_LIVING"); } }
		public static String SKETCH_LT_NON_LIVING { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_LT_NON_LIVING"); } }
		public static String SKETCH_MENU_WINDOW { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_MENU_WINDOW"); } }
		public static String SKETCH_NAME_CODE_MUST_BE_UNIQUE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_NAME_CODE_MUST_BE_UNIQUE"); } }
		/// <summary>
		/// Because arg0 is Object, a caller can pass a number, a string or any other object. RS
		/// leaves the choice of type to the caller, and nothing in this class formats or rounds the
		/// value before it goes into the array.
		/// </summary>
		public static String SKETCH_NUMBER_OF_SQUARES_OF_FACE(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKETCH_NUMBER_OF_SQUARES_OF_FACE", new Object[] { arg0 }); }
		public static String SKETCH_PI_REQUEST_SUBMITTED { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_PI_REQUEST_SUBMITTED"); } }
		public static String SKETCH_PLACEMENT { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_PLACEMENT"); } }
		public static String SKETCH_PREFERENCES_ESTIMATE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_PREFERENCES_ESTIMATE"); } }
		public static String SKETCH_PREFERENCES_USER { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_PREFERENCES_USER"); } }
		public static String SKETCH_PROPERTIES { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_PROPERTIES"); } }
		public static String SKETCH_ROOF_ICE_WATER_BARRIER_AREA { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ROOF_ICE_WATER_BARRIER_AREA"); } }
		/// <summary>
		/// SKETCH_ROOF_ICE_WATER_BARRIER_AREA above and this _FACE method are separate keys. The
		/// property passes no values and the method passes one, so a caller picks the member by
		/// whether it has a value to supply. SKETCH_ROOF_UNDERLAY_AREA and its _FACE method below
		/// are paired the same way.
		/// </summary>
		public static String SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ROOF_ICE_WATER_BARRIER_AREA_FACE", new Object[] { arg0 }); }
		public static String SKETCH_ROOF_INSIGHT_REQUEST_SUBMITTED { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ROOF_INSIGHT_REQUEST_SUBMITTED"); } }
		public static String SKETCH_ROOF_UNDERLAY_AREA { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ROOF_UNDERLAY_AREA"); } }
		public static String SKETCH_ROOF_UNDERLAY_AREA_FACE(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ROOF_UNDERLAY_AREA_FACE", new Object[] { arg0 }); }
		public static String SKETCH_ROOM { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_ROOM"); } }
		public static String SKETCH_STAIRS { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_STAIRS"); } }
		public static String SKETCH_SURFACE_AREA { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_SURFACE_AREA"); } }
		public static String SKETCH_TAB_NAME_MUST_BE_UNIQUE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_TAB_NAME_MUST_BE_UNIQUE"); } }
		public static String SKETCH_TEMPLATE_GALLERY { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_TEMPLATE_GALLERY"); } }
		public static String SKETCH_TEST_APPLICATION { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_TEST_APPLICATION"); } }
		public static String SKETCH_TILE { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_TILE"); } }
		public static String SKETCH_TOTAL_PERIM_LEN { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_TOTAL_PERIM_LEN"); } }
		public static String SKETCH_WINDOW { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_WINDOW"); } }
		public static String SKETCH_WOOD { get { return global::Sketch.Data.Res.RC.GetStr("SKETCH_WOOD"); } }
		/// <summary>
		/// In this group, SKFM_FB_CONCRETE_CODE and SKFM_FB_CONCRETE_DESC are methods taking one
		/// value. SKFM_FD_CONCRETE_CODE and SKFM_FT_CONCRETE_CODE are plain properties. Code that
		/// moves from one of these keys to another has to switch between call syntax and property
		/// access, and supply or drop the argument accordingly.
		/// </summary>
		public static String SKFM_FB_CONCRETE_CODE(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKFM_FB_CONCRETE_CODE", new Object[] { arg0 }); }
		public static String SKFM_FB_CONCRETE_DESC(Object arg0) { return global::Sketch.Data.Res.RC.GetStr("SKFM_FB_CONCRETE_DESC", new Object[] { arg0 }); }
		public static String SKFM_FB_CONCRETE_LABOR_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FB_CONCRETE_LABOR_DESC"); } }
		public static String SKFM_FD_CONCRETE_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FD_CONCRETE_CODE"); } }
		public static String SKFM_FD_CONCRETE_LABOR_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FD_CONCRETE_LABOR_DESC"); } }
		public static String SKFM_FDR_LABOR_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FDR_LABOR_DESC"); } }
		public static String SKFM_FOUNDATION_WALLS { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FOUNDATION_WALLS"); } }
		public static String SKFM_FT_CONCRETE_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FT_CONCRETE_CODE"); } }
		public static String SKFM_FT_CONCRETE_LABOR_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FT_CONCRETE_LABOR_DESC"); } }
		public static String SKFM_FTR_LABOR_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_FTR_LABOR_DESC"); } }
		/// <summary>
		/// SKFM_JBAR_LABORDESC carries no number and stands apart from the numbered JBAR properties
		/// that follow. Each of those comes as a _CODE and _DESC pair. No member builds a key from
		/// a number, so adding another number means writing both properties with their literal keys
		/// spelled out.
		/// </summary>
		public static String SKFM_JBAR_LABORDESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR_LABORDESC"); } }
		public static String SKFM_JBAR42_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR42_CODE"); } }
		public static String SKFM_JBAR42_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR42_DESC"); } }
		public static String SKFM_JBAR43_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR43_CODE"); } }
		public static String SKFM_JBAR43_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR43_DESC"); } }
		public static String SKFM_JBAR44_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR44_CODE"); } }
		public static String SKFM_JBAR44_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR44_DESC"); } }
		public static String SKFM_JBAR47_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR47_CODE"); } }
		public static String SKFM_JBAR47_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR47_DESC"); } }
		public static String SKFM_JBAR52_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR52_CODE"); } }
		public static String SKFM_JBAR52_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR52_DESC"); } }
		public static String SKFM_JBAR53_CODE { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR53_CODE"); } }
		/// <summary>
		/// SKFM_JBAR53_DESC pairs with SKFM_JBAR53_CODE above it. As with every pair in this class,
		/// each member makes its own call, so a caller that needs both the code and the description
		/// makes two GetStr calls.
		/// </summary>
		public static String SKFM_JBAR53_DESC { get { return global::Sketch.Data.Res.RC.GetStr("SKFM_JBAR53_DESC"); } }

	}
}
