/*
 * Exposes a set of static, get-only string properties on RS. Each one passes a single fixed key to
 * RC.GetStr and returns that call's result unchanged. In every getter the key literal is spelled
 * exactly like the property's own name, so callers use a checked member name instead of typing the
 * key themselves. No property has a backing field. Every read therefore makes a new call, and
 * nothing here shares state between properties or depends on the order of calls.
 */
namespace Sketch.Data.Res {
	public static partial class RS {
		
		/// <summary>
		/// The getter has no field and no caching, so reading MENU_EXTERIOR_SURFACE_RESET twice
		/// calls RC.GetStr twice. A caller that needs the same text many times, for example in a
		/// loop, can read it once into a local variable.
		/// </summary>
		public static string MENU_EXTERIOR_SURFACE_RESET {
			get {
				// The compiler does not check the key literal against the property name. If either
				// is renamed without the other, the code still builds, but the property then asks
				// for a different key. Renames must keep both in step.
				return Sketch.Data.Res.RC.GetStr("MENU_EXTERIOR_SURFACE_RESET");
			}
		}
		
		public static string MENU_FACTORING {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_FACTORING");
			}
		}
		
		public static string MENU_FENCE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_FENCE");
			}
		}
		
		/// <summary>
		/// MENU_FLIP_HORIZ and MENU_FLIP_VERT differ only in their key suffix. If the two literals
		/// were swapped, each property would return the other's text and nothing would report an
		/// error. The same holds for every pair of keys that share a prefix.
		/// </summary>
		public static string MENU_FLIP_HORIZ {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_FLIP_HORIZ");
			}
		}
		
		public static string MENU_FLIP_VERT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_FLIP_VERT");
			}
		}
		
		public static string MENU_FRONT_LEFT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_FRONT_LEFT");
			}
		}
		
		public static string MENU_FRONT_RIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_FRONT_RIGHT");
			}
		}
		
		public static string MENU_GENERATE_EXT_WALLS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_GENERATE_EXT_WALLS");
			}
		}
		
		public static string MENU_GENERATE_ROOMS_FROM_SURFS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_GENERATE_ROOMS_FROM_SURFS");
			}
		}
		
		/// <summary>
		/// The key is passed exactly as written, including case and every underscore. The longer
		/// MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS below uses the short forms ANS, SEL and OBJS, so
		/// that spelling must be copied as it stands.
		/// </summary>
		public static string MENU_VALBENIX_ITEMS_RESET_ALL_ANSWERS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VALBENIX_ITEMS_RESET_ALL_ANSWERS");
			}
		}
		
		public static string MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS");
			}
		}
		
		public static string MENU_GLOBAL_EST_CHANGES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_GLOBAL_EST_CHANGES");
			}
		}
		
		public static string MENU_GRAYSCALE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_GRAYSCALE");
			}
		}
		
		public static string MENU_HAND {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_HAND");
			}
		}
		
		public static string MENU_HIGH_DETAIL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_HIGH_DETAIL");
			}
		}
		
		public static string MENU_IMPORT_ROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_IMPORT_ROOF");
			}
		}
		
		public static string MENU_IMPORT_SKYNET {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_IMPORT_SKYNET");
			}
		}
		
		/// <summary>
		/// MENU_IMPORT_SKYNET_TIP has its own key and is not built from MENU_IMPORT_SKYNET plus a
		/// suffix. Changing the _TIP key does not affect the MENU_IMPORT_SKYNET text, and the
		/// reverse is also true.
		/// </summary>
		public static string MENU_IMPORT_SKYNET_TIP {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_IMPORT_SKYNET_TIP");
			}
		}
		
		public static string MENU_IMPORT_UNDERLAY {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_IMPORT_UNDERLAY");
			}
		}
		
		public static string MENU_INSPECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_INSPECT");
			}
		}
		
		public static string MENU_INVERT_IMAGE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_INVERT_IMAGE");
			}
		}
		
		public static string MENU_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_LINE");
			}
		}
		
		public static string MENU_LOAD_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_LOAD_TEMPLATE");
			}
		}
		
		public static string MENU_LOAD_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_LOAD_VIEW");
			}
		}
		
		public static string MENU_MACRO_SMARTLIST {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_MACRO_SMARTLIST");
			}
		}
		
		public static string MENU_MISSING_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_MISSING_WALL");
			}
		}
		
		/// <summary>
		/// MENU_NORMAL_DETAIL and MENU_HIGH_DETAIL above are separate keys. No property here takes
		/// a detail level as an argument, so callers choose between them with their own branching.
		/// </summary>
		public static string MENU_NORMAL_DETAIL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_NORMAL_DETAIL");
			}
		}
		
		public static string MENU_ONLINE_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ONLINE_TEMPLATE");
			}
		}
		
		public static string MENU_ORIENT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ORIENT");
			}
		}
		
		public static string MENU_ORIENT_LAYDIRECTION {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ORIENT_LAYDIRECTION");
			}
		}
		
		public static string MENU_OUTLINE_ONLY {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_OUTLINE_ONLY");
			}
		}
		
		public static string MENU_PASTE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_PASTE");
			}
		}
		
		public static string MENU_PHOTO {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_PHOTO");
			}
		}
		
		/// <summary>
		/// MENU_PLAN_VIEW, MENU_LOAD_VIEW and MENU_SAVE_VIEW all end in VIEW but are unrelated
		/// lookups. Each getter sends only its own literal, so no key is derived from another.
		/// </summary>
		public static string MENU_PLAN_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_PLAN_VIEW");
			}
		}
		
		public static string MENU_PRINT_LEVEL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_PRINT_LEVEL");
			}
		}
		
		public static string MENU_PROPERTIES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_PROPERTIES");
			}
		}
		
		public static string MENU_RECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_RECT");
			}
		}
		
		public static string MENU_REDO {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_REDO");
			}
		}
		
		public static string MENU_REF_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_REF_LINE");
			}
		}
		
		public static string MENU_REF_OBJECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_REF_OBJECT");
			}
		}
		
		public static string MENU_REF_POINT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_REF_POINT");
			}
		}
		
		public static string MENU_RENAME {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_RENAME");
			}
		}
		
		/// <summary>
		/// No arguments reach RC.GetStr, only the key. Any text that depends on runtime values must
		/// therefore be assembled by the caller from the returned string.
		/// </summary>
		public static string MENU_RESET_DOCKING_TO_DEFAULT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_RESET_DOCKING_TO_DEFAULT");
			}
		}
		
		public static string MENU_ROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ROOF");
			}
		}
		
		public static string MENU_ROOF_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ROOF_HEIGHT");
			}
		}
		
		public static string MENU_ROOM {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ROOM");
			}
		}
		
		public static string MENU_ROTATE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ROTATE");
			}
		}
		
		public static string MENU_SAVE_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SAVE_TEMPLATE");
			}
		}
		
		public static string MENU_SAVE_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SAVE_VIEW");
			}
		}
		
		public static string MENU_SCALE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SCALE");
			}
		}
		
		public static string MENU_SECTOR {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SECTOR");
			}
		}
		
		public static string MENU_SELECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SELECT");
			}
		}
		
		public static string MENU_SELECT_UNDERLAY {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SELECT_UNDERLAY");
			}
		}
		
		public static string MENU_SEPARATE_ROOMS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SEPARATE_ROOMS");
			}
		}
		
		public static string MENU_SHOW_ANNOTATIONS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_ANNOTATIONS");
			}
		}
		
		public static string MENU_SHOW_CATALOG {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_CATALOG");
			}
		}
		
		public static string MENU_SHOW_FILTER {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_FILTER");
			}
		}
		
		/// <summary>
		/// MENU_SHOW_FLOORING_CUT_LINES and MENU_SHOW_FLOORING_CUT_PRINT_LINES share every word
		/// except PRINT. Code that picks between them must name the exact property, because no
		/// shared method chooses one based on a flag.
		/// </summary>
		public static string MENU_SHOW_FLOORING_CUT_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_FLOORING_CUT_LINES");
			}
		}
		
		public static string MENU_SHOW_FLOORING_CUT_PRINT_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_FLOORING_CUT_PRINT_LINES");
			}
		}
		
		public static string MENU_SHOW_GRID {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_GRID");
			}
		}
		
		public static string MENU_SHOW_ITEM_LIST {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_ITEM_LIST");
			}
		}
		
		public static string MENU_SHOW_MSR {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_MSR");
			}
		}
		
		public static string MENU_SHOW_OBJECT_LABELS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_OBJECT_LABELS");
			}
		}
		
		public static string MENU_SHOW_PHOTOS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_PHOTOS");
			}
		}
		
		public static string MENU_SHOW_PROP_WIN {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_PROP_WIN");
			}
		}
		
		public static string MENU_SHOW_SCOPE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_SCOPE");
			}
		}
		
		public static string MENU_SHOW_SYMBOLS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_SYMBOLS");
			}
		}
		
		public static string MENU_SHOW_UNDERLAY {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SHOW_UNDERLAY");
			}
		}
		
		/// <summary>
		/// The SKYNET keys use both CORRESPOND and CORRESPONDENCE: MENU_SKYNET_CORRESPOND_ENTER
		/// here and MENU_SKYNET_CORRESPONDENCE_SELECT next. Each literal must stay exactly as
		/// spelled for its own property.
		/// </summary>
		public static string MENU_SKYNET_CORRESPOND_ENTER {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_CORRESPOND_ENTER");
			}
		}
		
		public static string MENU_SKYNET_CORRESPONDENCE_SELECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_CORRESPONDENCE_SELECT");
			}
		}
		
		public static string MENU_SKYNET_CREATE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_CREATE");
			}
		}
		
		public static string MENU_SKYNET_CROP_IMAGE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_CROP_IMAGE");
			}
		}
		
		public static string MENU_SKYNET_EDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_EDGE");
			}
		}
		
		public static string MENU_SKYNET_FLAT_RIDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_FLAT_RIDGE");
			}
		}
		
		public static string MENU_SKYNET_GO {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_GO");
			}
		}
		
		public static string MENU_SKYNET_HIP_RIDGE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_HIP_RIDGE");
			}
		}
		
		public static string MENU_SKYNET_INTERIOR_LINES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_INTERIOR_LINES");
			}
		}
		
		public static string MENU_SKYNET_ORIENTATION {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_ORIENTATION");
			}
		}
		
		public static string MENU_SKYNET_PERIMETER {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_PERIMETER");
			}
		}
		
		public static string MENU_SKYNET_PHOTOS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_PHOTOS");
			}
		}
		
		public static string MENU_SKYNET_PICTOMETRY_ACCEPT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_PICTOMETRY_ACCEPT");
			}
		}
		
		public static string MENU_SKYNET_ROTATE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_ROTATE");
			}
		}
		
		/// <summary>
		/// MENU_SKYNET_ROTATE_AUTO extends the MENU_SKYNET_ROTATE key with a suffix. The two remain
		/// independent reads, and reading one never triggers the other.
		/// </summary>
		public static string MENU_SKYNET_ROTATE_AUTO {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_ROTATE_AUTO");
			}
		}
		
		public static string MENU_SKYNET_VALLEY {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SKYNET_VALLEY");
			}
		}
		
		public static string MENU_SNAP_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SNAP_LINE");
			}
		}
		
		public static string MENU_SNAP_TO_GRID {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SNAP_TO_GRID");
			}
		}
		
		public static string MENU_SPLIT_HORIZONTAL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SPLIT_HORIZONTAL");
			}
		}
		
		public static string MENU_SPLIT_VERTICAL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SPLIT_VERTICAL");
			}
		}
		
		public static string MENU_STAIRS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_STAIRS");
			}
		}
		
		public static string MENU_STUDY {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_STUDY");
			}
		}
		
		/// <summary>
		/// MENU_SUBLABEL_BOTH, MENU_SUBLABEL_NAMES and MENU_SUBLABEL_NUMBERS form a trio of
		/// separate lookups. Adding a fourth option means adding another property with its own key,
		/// because nothing here builds the key from a value.
		/// </summary>
		public static string MENU_SUBLABEL_BOTH {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SUBLABEL_BOTH");
			}
		}
		
		public static string MENU_SUBLABEL_NAMES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SUBLABEL_NAMES");
			}
		}
		
		public static string MENU_SUBLABEL_NUMBERS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_SUBLABEL_NUMBERS");
			}
		}
		
		public static string MENU_TEMPLATE_LIST {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_TEMPLATE_LIST");
			}
		}
		
		public static string MENU_TEXT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_TEXT");
			}
		}
		
		public static string MENU_TOOLBAR_ANNOTATION {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_TOOLBAR_ANNOTATION");
			}
		}
		
		public static string MENU_TOOLBAR_TOOLS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_TOOLBAR_TOOLS");
			}
		}
		
		public static string MENU_UNDO {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_UNDO");
			}
		}
		
		/// <summary>
		/// The MENU_VIEW_ properties cover BACK, FRONT, LEFT, RIGHT and TOP, plus LIST and
		/// PROPERTIES. No mapping from a direction value to a property exists here. For example,
		/// code holding a direction must itself map "left" to MENU_VIEW_LEFT.
		/// </summary>
		public static string MENU_VIEW_BACK {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_BACK");
			}
		}
		
		public static string MENU_VIEW_FRONT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_FRONT");
			}
		}
		
		public static string MENU_VIEW_LEFT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_LEFT");
			}
		}
		
		public static string MENU_VIEW_LIST {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_LIST");
			}
		}
		
		public static string MENU_VIEW_PROPERTIES {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_PROPERTIES");
			}
		}
		
		public static string MENU_VIEW_RIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_RIGHT");
			}
		}
		
		public static string MENU_VIEW_TOP {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_VIEW_TOP");
			}
		}
		
		public static string MENU_WALK {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_WALK");
			}
		}
		
		public static string MENU_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_WALL");
			}
		}
		
		/// <summary>
		/// MENU_ZOOM starts the zoom group, followed by DEFAULT, EXTENTS, FOR_PRINT, IN, OUT and
		/// SEL. Each is an independent static read, and they have no ordering or dependency on each
		/// other.
		/// </summary>
		public static string MENU_ZOOM {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM");
			}
		}
		
		public static string MENU_ZOOM_DEFAULT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM_DEFAULT");
			}
		}
		
		public static string MENU_ZOOM_EXTENTS {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM_EXTENTS");
			}
		}
		
		public static string MENU_ZOOM_FOR_PRINT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM_FOR_PRINT");
			}
		}
		
		public static string MENU_ZOOM_IN {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM_IN");
			}
		}
		
		public static string MENU_ZOOM_OUT {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM_OUT");
			}
		}
		
		public static string MENU_ZOOM_SEL {
			get {
				return Sketch.Data.Res.RC.GetStr("MENU_ZOOM_SEL");
			}
		}
		
		public static string MERGE_SNAP {
			get {
				return Sketch.Data.Res.RC.GetStr("MERGE_SNAP");
			}
		}
		
		public static string MESSAGE_SENT {
			get {
				return Sketch.Data.Res.RC.GetStr("MESSAGE_SENT");
			}
		}
		
		/// <summary>
		/// METAL is a key of its own, not a prefix lookup. Reading it returns one result and does
		/// not combine the METAL_ALUMINUM through METAL_STEEL entries that follow.
		/// </summary>
		public static string METAL {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL");
			}
		}
		
		public static string METAL_ALUMINUM {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_ALUMINUM");
			}
		}
		
		public static string METAL_BRASS {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_BRASS");
			}
		}
		
		public static string METAL_BRONZE {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_BRONZE");
			}
		}
		
		public static string METAL_COPPER {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_COPPER");
			}
		}
		
		public static string METAL_STEEL {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_STEEL");
			}
		}
		
		/// <summary>
		/// METAL_STUD, METAL_STUD_DEFAULTS and METAL_STUD_INCLUDE are three distinct keys nested by
		/// prefix. Renaming the base key does not rename the longer two, so each must be changed on
		/// its own.
		/// </summary>
		public static string METAL_STUD {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_STUD");
			}
		}
		
		public static string METAL_STUD_DEFAULTS {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_STUD_DEFAULTS");
			}
		}
		
		public static string METAL_STUD_INCLUDE {
			get {
				return Sketch.Data.Res.RC.GetStr("METAL_STUD_INCLUDE");
			}
		}
		
		public static string METERS_SQUARED {
			get {
				return Sketch.Data.Res.RC.GetStr("METERS_SQUARED");
			}
		}
		
		public static string MISSING_WALL_DEFAULTS {
			get {
				return Sketch.Data.Res.RC.GetStr("MISSING_WALL_DEFAULTS");
			}
		}
		
		public static string MISSING_WALL_PROPERTIES {
			get {
				return Sketch.Data.Res.RC.GetStr("MISSING_WALL_PROPERTIES");
			}
		}
		
		public static string MOBILE_COPY_PASTE {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_COPY_PASTE");
			}
		}
		
		/// <summary>
		/// The MOBILE_LEVEL_ series spells its ordinals into the key: 2ND, 3RD and 4TH, then
		/// BASEMENT, CRAWL, MAIN and ROOF. No property accepts a level number, so a fifth level
		/// would need a new property and key.
		/// </summary>
		public static string MOBILE_LEVEL_2ND {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_2ND");
			}
		}
		
		public static string MOBILE_LEVEL_3RD {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_3RD");
			}
		}
		
		public static string MOBILE_LEVEL_4TH {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_4TH");
			}
		}
		
		public static string MOBILE_LEVEL_BASEMENT {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_BASEMENT");
			}
		}
		
		public static string MOBILE_LEVEL_CRAWL {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_CRAWL");
			}
		}
		
		public static string MOBILE_LEVEL_MAIN {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_MAIN");
			}
		}
		
		public static string MOBILE_LEVEL_ROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_ROOF");
			}
		}
		
		/// <summary>
		/// MOBILE_LEVEL_ROOF2 and MOBILE_LEVEL_ROOF3 append a digit with no underscore, while
		/// MOBILE_LEVEL_ROOF has none. The literals must keep that exact form.
		/// </summary>
		public static string MOBILE_LEVEL_ROOF2 {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_ROOF2");
			}
		}
		
		public static string MOBILE_LEVEL_ROOF3 {
			get {
				return Sketch.Data.Res.RC.GetStr("MOBILE_LEVEL_ROOF3");
			}
		}
		
		public static string MORE {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE");
			}
		}
		
		/// <summary>
		/// The MORE_BTN_TEXT_ keys pair one-to-one with the MORE_BTN_TIP_ keys for EXISTING,
		/// INSPECT, SNAP_LINE and UNDERLAY. Each of the four has both a TEXT and a TIP property,
		/// and these are still separate lookups.
		/// </summary>
		public static string MORE_BTN_TEXT_EXISTING {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TEXT_EXISTING");
			}
		}
		
		public static string MORE_BTN_TEXT_INSPECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TEXT_INSPECT");
			}
		}
		
		public static string MORE_BTN_TEXT_SNAP_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TEXT_SNAP_LINE");
			}
		}
		
		public static string MORE_BTN_TEXT_UNDERLAY {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TEXT_UNDERLAY");
			}
		}
		
		public static string MORE_BTN_TIP_EXISTING {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TIP_EXISTING");
			}
		}
		
		public static string MORE_BTN_TIP_INSPECT {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TIP_INSPECT");
			}
		}
		
		public static string MORE_BTN_TIP_SNAP_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TIP_SNAP_LINE");
			}
		}
		
		public static string MORE_BTN_TIP_UNDERLAY {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_BTN_TIP_UNDERLAY");
			}
		}
		
		public static string MORE_EDIT_ADD_NEW_SKETCH {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_ADD_NEW_SKETCH");
			}
		}
		
		public static string MORE_EDIT_ADJUST_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_ADJUST_HEIGHT");
			}
		}
		
		public static string MORE_EDIT_CUSTOM_ROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_CUSTOM_ROOF");
			}
		}
		
		public static string MORE_EDIT_DELETE_SKETCH {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_DELETE_SKETCH");
			}
		}
		
		public static string MORE_EDIT_GROUPING {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_GROUPING");
			}
		}
		
		public static string MORE_EDIT_RENAME {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_RENAME");
			}
		}
		
		public static string MORE_EDIT_RENAME_SKETCH {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_EDIT_RENAME_SKETCH");
			}
		}
		
		/// <summary>
		/// MORE_VIEW_BTN_LOAD_VIEW_TIP puts TIP at the end. The FULLSCREEN and SAVE_VIEW entries
		/// below put TEXT or TIP after BTN instead. Callers must use whichever spelling each
		/// property has, because the pattern is not uniform.
		/// </summary>
		public static string MORE_VIEW_BTN_LOAD_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_LOAD_VIEW");
			}
		}

		public static string MORE_VIEW_BTN_LOAD_VIEW_TIP {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_LOAD_VIEW_TIP");
			}
		}
		
		/// <summary>
		/// MORE_VIEW_BTN_TEXT_FULLSCREEN and MORE_VIEW_BTN_TIP_FULLSCREEN form a text and tip pair.
		/// The same shape repeats for SAVE_VIEW, giving two pairs in this block.
		/// </summary>
		public static string MORE_VIEW_BTN_TEXT_FULLSCREEN {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_TEXT_FULLSCREEN");
			}
		}
		
		public static string MORE_VIEW_BTN_TEXT_SAVE_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_TEXT_SAVE_VIEW");
			}
		}

		public static string MORE_VIEW_BTN_TIP_FULLSCREEN {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_TIP_FULLSCREEN");
			}
		}

		public static string MORE_VIEW_BTN_TIP_SAVE_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_TIP_SAVE_VIEW");
			}
		}
		
		public static string MORE_VIEW_BTN_VISIBLE_WINDOWS {
			get {
				return Sketch.Data.Res.RC.GetStr("MORE_VIEW_BTN_VISIBLE_WINDOWS");
			}
		}
		
		public static string MULTIPLE {
			get {
				return Sketch.Data.Res.RC.GetStr("MULTIPLE");
			}
		}
		
		public static string MULTIPLE_ROOMS {
			get {
				return Sketch.Data.Res.RC.GetStr("MULTIPLE_ROOMS");
			}
		}
		
		public static string MUST_HAVE_A_LEVEL {
			get {
				return Sketch.Data.Res.RC.GetStr("MUST_HAVE_A_LEVEL");
			}
		}
		
		/// <summary>
		/// NAME, NAME_LABEL, NAME1 and NAMES are four distinct keys. The result of NAME is never
		/// reused to produce the others; each getter makes its own call with its own literal.
		/// </summary>
		public static string NAME {
			get {
				return Sketch.Data.Res.RC.GetStr("NAME");
			}
		}
		
		public static string NAME_ALREADY_USED {
			get {
				return Sketch.Data.Res.RC.GetStr("NAME_ALREADY_USED");
			}
		}
		
		public static string NAME_AND_CODE_REQUIRED {
			get {
				return Sketch.Data.Res.RC.GetStr("NAME_AND_CODE_REQUIRED");
			}
		}
		
		public static string NAME_LABEL {
			get {
				return Sketch.Data.Res.RC.GetStr("NAME_LABEL");
			}
		}
		
		public static string NAME1 {
			get {
				return Sketch.Data.Res.RC.GetStr("NAME1");
			}
		}
		
		public static string NAMES {
			get {
				return Sketch.Data.Res.RC.GetStr("NAMES");
			}
		}
		
		public static string NAVY {
			get {
				return Sketch.Data.Res.RC.GetStr("NAVY");
			}
		}
		
		public static string NEITHER {
			get {
				return Sketch.Data.Res.RC.GetStr("NEITHER");
			}
		}
		
		/// <summary>
		/// NEW and NEW_INITIAL_CAPS are separate entries. No case change is applied to the returned
		/// value here, so any difference in capitalisation comes from the separate keys.
		/// </summary>
		public static string NEW {
			get {
				return Sketch.Data.Res.RC.GetStr("NEW");
			}
		}
		
		/// <summary>
		/// NEW_CODE_COLON and NEW_NAME_COLON are their own keys. This code never appends a colon to
		/// another entry, so a caller needing the colon form reads these properties directly.
		/// </summary>
		public static string NEW_CODE_COLON {
			get {
				return Sketch.Data.Res.RC.GetStr("NEW_CODE_COLON");
			}
		}
		
		public static string NEW_INITIAL_CAPS {
			get {
				return Sketch.Data.Res.RC.GetStr("NEW_INITIAL_CAPS");
			}
		}
		
		public static string NEW_NAME_COLON {
			get {
				return Sketch.Data.Res.RC.GetStr("NEW_NAME_COLON");
			}
		}
		
		public static string NEXT {
			get {
				return Sketch.Data.Res.RC.GetStr("NEXT");
			}
		}
		
		public static string NEXT_VIEW {
			get {
				return Sketch.Data.Res.RC.GetStr("NEXT_VIEW");
			}
		}
		
		public static string NO {
			get {
				return Sketch.Data.Res.RC.GetStr("NO");
			}
		}
		
		public static string NO_FOUNDATION_SILL {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_FOUNDATION_SILL");
			}
		}
		
		public static string NO_LEVEL_FOUND {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_LEVEL_FOUND");
			}
		}
		
		public static string NO_OF_RISERS {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_OF_RISERS");
			}
		}
		
		public static string NO_POTENTIAL_INSPECTION_ISSUES_LEVEL {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_POTENTIAL_INSPECTION_ISSUES_LEVEL");
			}
		}
		
		public static string NO_PROPERTIES_AVAILABLE {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_PROPERTIES_AVAILABLE");
			}
		}
		
		/// <summary>
		/// The NO_STAIRS_ keys each name a separate condition, and each has its own property.
		/// Nothing here checks those conditions or picks between the messages; that choice rests
		/// with the caller.
		/// </summary>
		public static string NO_STAIRS_HIGHER_THAN_MAX_CEILING_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_STAIRS_HIGHER_THAN_MAX_CEILING_HEIGHT");
			}
		}
		
		/// <summary>
		/// The 0 in NO_STAIRS_LOWER_THAN_0 is part of the key literal, not a formatted value. The
		/// getter passes no number, so the returned text is not formatted with any value here.
		/// </summary>
		public static string NO_STAIRS_LOWER_THAN_0 {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_STAIRS_LOWER_THAN_0");
			}
		}
		
		public static string NO_STAIRS_NON_FLAT_CEILING {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_STAIRS_NON_FLAT_CEILING");
			}
		}
		
		public static string NO_STAIRS_NON_RECT_ROOM {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_STAIRS_NON_RECT_ROOM");
			}
		}
		
		public static string NO_STAIRS_REFERENCE_AREA {
			get {
				return Sketch.Data.Res.RC.GetStr("NO_STAIRS_REFERENCE_AREA");
			}
		}
		
		public static string NON_LIVING_AREA {
			get {
				return Sketch.Data.Res.RC.GetStr("NON_LIVING_AREA");
			}
		}
		
		public static string NON_STANDARD_CEILINGS_INVALID {
			get {
				return Sketch.Data.Res.RC.GetStr("NON_STANDARD_CEILINGS_INVALID");
			}
		}
		
		/// <summary>
		/// NONE, NONE_EXCLUDE_FLOOR and NONE_EXCLUDE_FOOTING end the list. They are three separate
		/// lookups sharing a prefix, and the two longer keys are not derived from NONE.
		/// </summary>
		public static string NONE {
			get {
				return Sketch.Data.Res.RC.GetStr("NONE");
			}
		}
		
		public static string NONE_EXCLUDE_FLOOR {
			get {
				return Sketch.Data.Res.RC.GetStr("NONE_EXCLUDE_FLOOR");
			}
		}
		
		public static string NONE_EXCLUDE_FOOTING {
			get {
				return Sketch.Data.Res.RC.GetStr("NONE_EXCLUDE_FOOTING");
			}
		}
	}
}
