/*
 * Exposes named string values as static read-only members, each forwarding a fixed key to
 * RC.GetStr and returning its result unchanged. Properties pass only the key, while the methods
 * near the end also pack their arguments into an object array, in parameter order, and pass it
 * with the key. RS keeps no fields, so it holds no state of its own. Every read goes back to
 * RC.GetStr, and what callers receive depends wholly on that call at that moment. In every member
 * shown, the key literal spells exactly the member's own name.
 */
namespace Sketch.Data.Res {

	public static partial class RS {

		#region MVVM Base Controls

		/// <summary>
		/// Every property here follows this pattern: a get-only accessor with no backing field.
		/// Callers cannot assign it, and each read makes a fresh RC.GetStr call rather than reusing
		/// an earlier result. Reading SKT_SERIF_FACE twice therefore calls
		/// RC.GetStr("SKT_SERIF_FACE") twice.
		/// </summary>
		public static string SKT_SERIF_FACE {
			get {
				// The string literal, not the property name, is what reaches RC.GetStr. Renaming
				// the property leaves the lookup unchanged, and editing the literal changes the
				// lookup while every caller still compiles. The two stay identical only because
				// they are kept in step by hand.
				return Sketch.Data.Res.RC.GetStr("SKT_SERIF_FACE");
			}
		}
		/// <summary>
		/// Shares the SKT_ prefix with the property above; the prefix is simply part of the literal
		/// and is neither added nor stripped anywhere in RS.
		/// </summary>
		public static string SKT_PROPERTIES_MULTIPLE {
			get {
				// No getter in RS catches anything, so an exception thrown by RC.GetStr reaches
				// whoever read the property, unchanged.
				return Sketch.Data.Res.RC.GetStr("SKT_PROPERTIES_MULTIPLE");
			}
		}

		#endregion

		#region Custom Controls

		/// <summary>
		/// Keys in this region begin with SKYNET. The bare SKYNET key is looked up on its own, and
		/// the longer keys below are separate lookups, not built by appending text to this one.
		/// </summary>
		public static string SKYNET {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET");
			}
		}
		/// <summary>
		/// Button text and tip keys are fetched independently. The only link between a _TEXT_
		/// member and a _TIP_ member is their naming, so one can be added, removed or renamed
		/// without affecting the other.
		/// </summary>
		public static string SKYNET_BTN_TEXT_AUTO {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_AUTO");
			}
		}
		public static string SKYNET_BTN_TIP_AUTO {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_AUTO");
			}
		}
		public static string SKYNET_BTN_TEXT_CREATE_FACES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_CREATE_FACES");
			}
		}
		public static string SKYNET_BTN_TIP_CREATE_FACES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_CREATE_FACES");
			}
		}
		public static string SKYNET_BTN_TEXT_CREATE_ROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_CREATE_ROOF");
			}
		}
		public static string SKYNET_BTN_TIP_CREATE_ROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_CREATE_ROOF");
			}
		}
		public static string SKYNET_BTN_TEXT_CREATE_ROOF_WIRE_FRAME {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_CREATE_ROOF_WIRE_FRAME");
			}
		}
		/// <summary>
		/// Member order has no effect on results, because each getter stands alone. A new entry can
		/// go anywhere in the class, as long as its name is unique across all parts of the partial
		/// class, since a duplicate member name in another part fails to compile.
		/// </summary>
		public static string SKYNET_BTN_TIP_DRAW_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_DRAW_LINES");
			}
		}
		public static string SKYNET_BTN_TEXT_EDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_EDGE");
			}
		}
		public static string SKYNET_BTN_TIP_EDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_EDGE");
			}
		}
		public static string SKYNET_BTN_TEXT_EXIT_SLOPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_EXIT_SLOPE");
			}
		}
		public static string SKYNET_BTN_TIP_ENTER_CROP_OP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_ENTER_CROP_OP");
			}
		}
		public static string SKYNET_BTN_TIP_ENTER_SELECT_OP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_ENTER_SELECT_OP");
			}
		}
		public static string SKYNET_BTN_TIP_ENTER_SLOPE_SETTER {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_ENTER_SLOPE_SETTER");
			}
		}
		/// <summary>
		/// Reads of this member and its _TIP_ partner are two separate RC.GetStr calls; fetching
		/// one never fetches or caches the other.
		/// </summary>
		public static string SKYNET_BTN_TEXT_EXIT_AERIAL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_EXIT_AERIAL");
			}
		}
		public static string SKYNET_BTN_TIP_EXIT_AERIAL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_EXIT_AERIAL");
			}
		}
		public static string SKYNET_BTN_TIP_EXIT_SLOPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_EXIT_SLOPE");
			}
		}
		public static string SKYNET_BTN_TEXT_FIND_PERIMETER_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_FIND_PERIMETER_LINES");
			}
		}
		public static string SKYNET_BTN_TIP_FIND_PERIMETER_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_FIND_PERIMETER_LINES");
			}
		}
		public static string SKYNET_BTN_TEXT_FIND_INTERIOR_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_FIND_INTERIOR_LINES");
			}
		}
		public static string SKYNET_BTN_TIP_FIND_INTERIOR_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_FIND_INTERIOR_LINES");
			}
		}
		public static string SKYNET_BTN_TEXT_HIP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_HIP");
			}
		}
		public static string SKYNET_BTN_TIP_HIP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_HIP");
			}
		}
		/// <summary>
		/// SKYNET_BTN_TIP_LEVEL_SLICE and SKYNET_BTN_TIP_LEVEL_SLICE_APPLY are distinct keys. One
		/// being a prefix of the other changes nothing, because the full literal is passed on each
		/// call.
		/// </summary>
		public static string SKYNET_BTN_TIP_LEVEL_SLICE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_LEVEL_SLICE");
			}
		}
		public static string SKYNET_BTN_TIP_LEVEL_SLICE_APPLY {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_LEVEL_SLICE_APPLY");
			}
		}
		public static string SKYNET_BTN_TEXT_LEVEL_SLICE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_LEVEL_SLICE");
			}
		}
		public static string SKYNET_BTN_TEXT_ORIENTATION {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_ORIENTATION");
			}
		}
		public static string SKYNET_BTN_TIP_ORIENTATION {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_ORIENTATION");
			}
		}
		public static string SKYNET_BTN_TEXT_RIDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_RIDGE");
			}
		}
		public static string SKYNET_BTN_TIP_RIDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_RIDGE");
			}
		}
		/// <summary>
		/// Some keys in this region appear only in a _TEXT_ form and others only in a _TIP_ form;
		/// each member is still a complete, independent lookup.
		/// </summary>
		public static string SKYNET_BTN_TEXT_ROTATE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_ROTATE");
			}
		}
		public static string SKYNET_BTN_TEXT_SET_SLOPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_SET_SLOPE");
			}
		}
		public static string SKYNET_BTN_TEXT_VALLEY {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_VALLEY");
			}
		}
		public static string SKYNET_BTN_TIP_VALLEY {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TIP_VALLEY");
			}
		}
		public static string SKYNET_BTN_TEXT_CROP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKYNET_BTN_TEXT_CROP");
			}
		}

		#endregion

		#region Elements
		/// <summary>
		/// Keys in this region use several prefixes: SKWALL, SKWSURF, SKWOPEN, SKVIEW, SKTMPLAT,
		/// SKT and SLAB. RS treats them all the same way, and the region only groups them in
		/// source.
		/// </summary>
		public static string SKWALL_WALLS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWALL_WALLS");
			}
		}
		/// <summary>
		/// SKWALL_EXTERIORS here and SKWALL_EXTERIOR further down are different literals and
		/// therefore separate lookups; nothing in RS derives the singular from the plural or the
		/// reverse.
		/// </summary>
		public static string SKWALL_EXTERIORS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWALL_EXTERIORS");
			}
		}
		public static string SKWSURF_WALL_SURFACES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWSURF_WALL_SURFACES");
			}
		}
		public static string SKWOPEN_WALL_OPENINGS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWOPEN_WALL_OPENINGS");
			}
		}
		public static string SKWALL_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWALL_WALL");
			}
		}
		public static string SKWALL_INTERIOR {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWALL_INTERIOR");
			}
		}
		public static string SKWALL_EXTERIOR {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWALL_EXTERIOR");
			}
		}
		public static string SKWSURF_WALL_SURFACE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWSURF_WALL_SURFACE");
			}
		}
		public static string SKWOPEN_WALL_OPENING {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWOPEN_WALL_OPENING");
			}
		}
		public static string SKWOPEN_RIGHT_HAND {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWOPEN_RIGHT_HAND");
			}
		}
		public static string SKWOPEN_LEFT_HAND {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWOPEN_LEFT_HAND");
			}
		}
		/// <summary>
		/// The VIEWS and VIEW pair, like the WALLS and WALL pair above, are two unrelated calls
		/// that differ only in their key text.
		/// </summary>
		public static string SKVIEW_VIEWS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKVIEW_VIEWS");
			}
		}
		public static string SKVIEW_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("SKVIEW_VIEW");
			}
		}
		public static string SKTMPLAT_TEMPLATES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTMPLAT_TEMPLATES");
			}
		}
		public static string SKTMPLAT_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTMPLAT_TEMPLATE");
			}
		}
		public static string SKWALL_WALL_ELEVATION_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("SKWALL_WALL_ELEVATION_VIEW");
			}
		}
		public static string SKT_ROOF_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_ROOF_LINE");
			}
		}
		public static string SKT_ROOF_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_ROOF_LINES");
			}
		}
		public static string SLAB {
			get {
				return Sketch.Data.Res.RC.GetStr("SLAB");
			}
		}
		/// <summary>
		/// Sizes 3 through 6 are four fixed properties, not a computed key; the digit is typed into
		/// both the name and the literal. A further size needs its own property, unlike the methods
		/// at the end of the class, which take arguments.
		/// </summary>
		public static string SLAB_REBAR_SIZE_3 {
			get {
				return Sketch.Data.Res.RC.GetStr("SLAB_REBAR_SIZE_3");
			}
		}
		public static string SLAB_REBAR_SIZE_4 {
			get {
				return Sketch.Data.Res.RC.GetStr("SLAB_REBAR_SIZE_4");
			}
		}
		public static string SLAB_REBAR_SIZE_5 {
			get {
				return Sketch.Data.Res.RC.GetStr("SLAB_REBAR_SIZE_5");
			}
		}
		public static string SLAB_REBAR_SIZE_6 {
			get {
				return Sketch.Data.Res.RC.GetStr("SLAB_REBAR_SIZE_6");
			}
		}

		#endregion

		#region Compositional Elements

		/// <summary>
		/// Uses the same forwarding pattern under the SKTPROPDEF prefix. The getter is static and
		/// stores nothing, so reading it has no side effect within RS itself.
		/// </summary>
		public static string SKTPROPDEF_FITTINGS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTPROPDEF_FITTINGS");
			}
		}
		public static string SKTPROPDEF_REMOVE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTPROPDEF_REMOVE");
			}
		}
		public static string SKTPROPDEF_BALUSTERS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTPROPDEF_BALUSTERS");
			}
		}
		public static string SKTPROPDEF_RAILING_NUM_BALUSTERS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTPROPDEF_RAILING_NUM_BALUSTERS");
			}
		}
		public static string SKTPROPDEF_PARTIAL_MISSING_WALL_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTPROPDEF_PARTIAL_MISSING_WALL_HEIGHT");
			}
		}
		public static string SKTPROPDEF_WALL_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKTPROPDEF_WALL_HEIGHT");
			}
		}

		#endregion

		#region Wall Openings

		/// <summary>
		/// SKT_WOP, SKT_WSH and SKT_WT keys sit in one region but are otherwise unrelated lookups;
		/// no member here maps one group onto another.
		/// </summary>
		public static string SKT_WOP_STANDARD {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WOP_STANDARD");
			}
		}
		public static string SKT_WSH_CUSTOM {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_CUSTOM");
			}
		}
		public static string SKT_WSH_FLAT_ARCH {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_FLAT_ARCH");
			}
		}
		public static string SKT_WSH_OCTAGON {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_OCTAGON");
			}
		}
		public static string SKT_WSH_RECT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_RECT");
			}
		}
		public static string SKT_WSH_ROUND {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_ROUND");
			}
		}
		public static string SKT_WSH_ROUND_ARCH {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_ROUND_ARCH");
			}
		}
		public static string SKT_WSH_TRAPEZOID {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_TRAPEZOID");
			}
		}
		public static string SKT_WSH_TRIANGLE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WSH_TRIANGLE");
			}
		}
		public static string SKT_WT_AWNING {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_AWNING");
			}
		}
		public static string SKT_WT_CASEMENT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_CASEMENT");
			}
		}
		public static string SKT_WT_FIXED {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_FIXED");
			}
		}
		public static string SKT_WT_GARDEN {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_GARDEN");
			}
		}
		public static string SKT_WT_HORIZ_SLIDING {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_HORIZ_SLIDING");
			}
		}
		public static string SKT_WT_HUNG {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_HUNG");
			}
		}
		public static string SKT_WT_HUNG_DOUBLE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_HUNG_DOUBLE");
			}
		}
		public static string SKT_WT_HUNG_SINGLE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_WT_HUNG_SINGLE");
			}
		}

		#endregion

		#region GUI Elements

		/// <summary>
		/// Menu entries come as a label key and a separate _TOOLTIP key, each read through its own
		/// call.
		/// </summary>
		public static string SKT_MENU_SAVE_REPORT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_SAVE_REPORT");
			}
		}
		public static string SKT_MENU_SAVE_REPORT_TOOLTIP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_SAVE_REPORT_TOOLTIP");
			}
		}
		public static string SKT_MENU_LOAD {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_LOAD");
			}
		}
		public static string SKT_MENU_LOAD_TOOLTIP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_LOAD_TOOLTIP");
			}
		}
		public static string SKT_MENU_SAVE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_SAVE");
			}
		}
		public static string SKT_MENU_SAVE_TOOLTIP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_SAVE_TOOLTIP");
			}
		}
		public static string SKT_MENU_USER_PREFS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_USER_PREFS");
			}
		}
		public static string SKT_MENU_USER_PREFS_TOOLTIP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_MENU_USER_PREFS_TOOLTIP");
			}
		}
		public static string SKT_USER_PREFS_APPLY_ON_RESTART {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_USER_PREFS_APPLY_ON_RESTART");
			}
		}
		/// <summary>
		/// Like every property, this returns whatever RC.GetStr gives back for the key as a string.
		/// RS does no parsing or conversion of the returned text.
		/// </summary>
		public static string SKT_GUI_FONT_SIZE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_GUI_FONT_SIZE");
			}
		}
		public static string SKT_VIEW_DEFAULT_PRINT_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_VIEW_DEFAULT_PRINT_VIEW");
			}
		}
		public static string SKT_VIEW_THUMBNAIL_PRINT_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_VIEW_THUMBNAIL_PRINT_VIEW");
			}
		}

		#endregion

		#region Result Messages

		/// <summary>
		/// Result messages send only the key, with no argument array. Nothing from the caller can
		/// be merged into the returned string through RS, so a message that needs values belongs
		/// with the methods at the end of the class.
		/// </summary>
		public static string SKT_RESULT_BAD_ARC_RESET {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_ARC_RESET");
			}
		}
		public static string SKT_RESULT_BAD_FLOOR_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_FLOOR_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_DIST_LEVEL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_DIST_LEVEL");
			}
		}
		public static string SKT_RESULT_BAD_OBJECT_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_OBJECT_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_REFERENCE_OBJECT_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_REFERENCE_OBJECT_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_REFERENCE_OBJECT_WIDTH {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_REFERENCE_OBJECT_WIDTH");
			}
		}
		public static string SKT_RESULT_BAD_DOOR_STYLE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_DOOR_STYLE");
			}
		}
		public static string SKT_RESULT_BAD_DOOR_TYPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_DOOR_TYPE");
			}
		}
		public static string SKT_RESULT_DOUBLE_DOOR_NA {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_DOUBLE_DOOR_NA");
			}
		}
		public static string SKT_RESULT_BAD_DIST_TO_ATTIC {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_DIST_TO_ATTIC");
			}
		}
		public static string SKT_RESULT_BAD_WINDOW_TYPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_WINDOW_TYPE");
			}
		}
		public static string SKT_RESULT_BAD_GROUP_TYPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_GROUP_TYPE");
			}
		}
		public static string SKT_RESULT_BAD_CUSTOM_GROUP_NAME {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_CUSTOM_GROUP_NAME");
			}
		}
		public static string SKT_RESULT_BAD_ARC_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_ARC_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_ATTIC_WIDTH {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_ATTIC_WIDTH");
			}
		}
		public static string SKT_RESULT_BAD_ATTIC_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_ATTIC_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_CEILING_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_CEILING_HEIGHT");
			}
		}
		public static string SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT");
			}
		}
		public static string SKT_RESULT_HEIGHT_BASE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_BASE");
			}
		}
		public static string SKT_RESULT_HEIGHT_INVALID {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_INVALID");
			}
		}
		public static string SKT_RESULT_HEIGHT_TOO_BIG {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_TOO_BIG");
			}
		}
		public static string SKT_RESULT_HEIGHT_TOO_SMALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_TOO_SMALL");
			}
		}
		public static string SKT_RESULT_HEIGHT_TOP {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_HEIGHT_TOP");
			}
		}
		public static string SKT_RESULT_INVALID_RISER_COUNT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_INVALID_RISER_COUNT");
			}
		}
		public static string SKT_RESULT_WIDTH_INVALID {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_WIDTH_INVALID");
			}
		}
		public static string SKT_RESULT_WIDTH_TOO_BIG {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_WIDTH_TOO_BIG");
			}
		}
		public static string SKT_RESULT_WIDTH_TOO_SMALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_WIDTH_TOO_SMALL");
			}
		}
		public static string SKT_RESULT_NOT_A_REAL_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_NOT_A_REAL_WALL");
			}
		}
		public static string SKT_RESULT_LINE_BAD_DIST_FLOOR {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_LINE_BAD_DIST_FLOOR");
			}
		}
		public static string SKT_RESULT_POINT_BAD_DIST_FLOOR {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_POINT_BAD_DIST_FLOOR");
			}
		}
		public static string SKT_RESULT_WOP_BAD_DIST_FLOOR {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_WOP_BAD_DIST_FLOOR");
			}
		}
		public static string SKT_RESULT_SECTOR_BAD_DIST_FLOOR {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_SECTOR_BAD_DIST_FLOOR");
			}
		}
		public static string SKT_RESULT_DIST_TO_PEAK_LT1 {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_DIST_TO_PEAK_LT1");
			}
		}
		public static string SKT_RESULT_BAD_EAVE_UPPER_LOWER {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_EAVE_UPPER_LOWER");
			}
		}
		public static string SKT_RESULT_BAD_EXSURF_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_EXSURF_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_PEAK_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_PEAK_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_PARAPET_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_PARAPET_HEIGHT");
			}
		}
		public static string SKT_RESULT_BAD_PARAPET_THICKNESS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_PARAPET_THICKNESS");
			}
		}
		public static string SKT_RESULT_BAD_WALL_THICKNESS {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS");
			}
		}
		/// <summary>
		/// The trailing 2 is part of the literal. This is a separate key from
		/// SKT_RESULT_BAD_WALL_THICKNESS, not an index into it or an overload of it.
		/// </summary>
		public static string SKT_RESULT_BAD_WALL_THICKNESS2 {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_WALL_THICKNESS2");
			}
		}
		public static string SKT_RESULT_BAD_CEILING_TYPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_CEILING_TYPE");
			}
		}
		public static string SKT_RESULT_BAD_DOOR_ANGLE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_DOOR_ANGLE");
			}
		}
		public static string SKT_RESULT_BAD_OPENING_SHAPE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_BAD_OPENING_SHAPE");
			}
		}
		public static string SKT_RESULT_UNABLE_TO_PASTE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_UNABLE_TO_PASTE");
			}
		}
		public static string SKT_RESULT_MSG_ATTIC_TALLER_TALL_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_ATTIC_TALLER_TALL_WALL");
			}
		}
		public static string SKT_RESULT_MSG_DOOR_STYLE_NA {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_DOOR_STYLE_NA");
			}
		}
		/// <summary>
		/// The property takes no input, so no null or empty check is made here; any username or
		/// password text stays with the caller, and only the fixed key is passed on.
		/// </summary>
		public static string SKT_RESULT_MSG_INVALID_USER_PASS_COMBO {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_INVALID_USER_PASS_COMBO");
			}
		}
		public static string SKT_RESULT_MSG_NAME_CANT_BE_EMPTY {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_NAME_CANT_BE_EMPTY");
			}
		}
		public static string SKT_RESULT_MSG_PASSWORD_CANT_BE_EMPTY {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_PASSWORD_CANT_BE_EMPTY");
			}
		}
		public static string SKT_RESULT_MSG_PEAK_TALLER_SHORT_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_PEAK_TALLER_SHORT_WALL");
			}
		}
		public static string SKT_RESULT_MSG_PEAK_TALLER_TALL_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_PEAK_TALLER_TALL_WALL");
			}
		}
		public static string SKT_RESULT_MSG_SUCCESSFUL_UPLOAD {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_SUCCESSFUL_UPLOAD");
			}
		}
		public static string SKT_RESULT_MSG_UNABLE_TO_UPLOAD {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_UNABLE_TO_UPLOAD");
			}
		}
		public static string SKT_RESULT_MSG_USERNAME_CANT_BE_EMPTY {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_RESULT_MSG_USERNAME_CANT_BE_EMPTY");
			}
		}
		/// <summary>
		/// These two keys lack the RESULT segment yet sit in this region. The region groups source
		/// only and has no effect on the lookup.
		/// </summary>
		public static string SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_SECTOR_MUST_BE_CONTAINED_IN_A_SINGLE_FACE");
			}
		}
		public static string SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_SHAPE_MUST_BE_CONTAINED_IN_A_SINGLE_FACE");
			}
		}

		#endregion

		#region Help

		/// <summary>
		/// The STANDALONE_REPORT_OPTIONS keys share a prefix, but each of the three is fetched on
		/// its own call.
		/// </summary>
		public static string SKT_STANDALONE_REPORT_OPTIONS_TITLE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_STANDALONE_REPORT_OPTIONS_TITLE");
			}
		}
		public static string SKT_STANDALONE_REPORT_OPTIONS_SAVE {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_STANDALONE_REPORT_OPTIONS_SAVE");
			}
		}
		public static string SKT_STANDALONE_REPORT_OPTIONS_PREVIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_STANDALONE_REPORT_OPTIONS_PREVIEW");
			}
		}
		public static string SKT_PDF_REPORT_FAILED {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_PDF_REPORT_FAILED");
			}
		}
		public static string SKT_TEMP_FILE_FAILED {
			get {
				return Sketch.Data.Res.RC.GetStr("SKT_TEMP_FILE_FAILED");
			}
		}

		#endregion

		#region RS Compositions:

		/// <summary>
		/// Methods in this region take their values as object and pass them, with the key, to the
		/// GetStr overload that accepts an object array. A value-type argument is boxed on the
		/// call, so SKT_ROOF_DIM_PAGE_ELEV_LEVEL(2) sends the key with a one-element array holding
		/// a boxed 2. Passing null yields a one-element array whose element is null, not a null
		/// array.
		/// </summary>
		public static string SKT_ROOF_DIM_PAGE_ELEV_LEVEL(object arg0) {
			return Sketch.Data.Res.RC.GetStr("SKT_ROOF_DIM_PAGE_ELEV_LEVEL", new object[] { arg0 });
		}
		/// <summary>
		/// Arguments are placed in declaration order. SKT_ROOF_DIM_PAGE_ELEV_LEVEL2(a, b) sends {
		/// a, b }, with a at index 0 and b at index 1, so swapping them at the call site swaps
		/// their positions in the array.
		/// </summary>
		public static string SKT_ROOF_DIM_PAGE_ELEV_LEVEL2(object arg0, object arg1) {
			return Sketch.Data.Res.RC.GetStr("SKT_ROOF_DIM_PAGE_ELEV_LEVEL2", new object[] { arg0, arg1 });
		}
		/// <summary>
		/// A new array is created on every call, so the array RC.GetStr receives is never shared
		/// with another call made through RS.
		/// </summary>
		public static string SKT_ROOM_GEN_PAGE_FORM_NAME(object arg0, object arg1) {
			return Sketch.Data.Res.RC.GetStr("SKT_ROOM_GEN_PAGE_FORM_NAME", new object[] { arg0, arg1 });
		}
		/// <summary>
		/// SKT_WALL_EXT and SKT_WALL_INT differ only in their key; both wrap their single argument
		/// in the same way.
		/// </summary>
		public static string SKT_WALL_EXT(object arg0) {
			return Sketch.Data.Res.RC.GetStr("SKT_WALL_EXT", new object[] { arg0 });
		}
		/// <summary>
		/// Adding or removing a parameter changes the length of the array passed with the key.
		/// Giving SKT_ROOM_GEN_PAGE_FORM_NAME a third argument, for example, would make it send
		/// three elements instead of two, so callers and key must agree on the count.
		/// </summary>
		public static string SKT_WALL_INT(object arg0) {
			return Sketch.Data.Res.RC.GetStr("SKT_WALL_INT", new object[] { arg0 });
		}

		#endregion

	}

}
