/*
 * Supplies user-facing text as static members of RS. Each member hands one fixed key string to
 * RC.GetStr and returns the result unchanged. Most members are read-only properties that take no
 * input. The few that are methods take one or two objects and pass them to GetStr after the key,
 * in the order received. RS holds no fields, so nothing is cached here: every read makes a new
 * GetStr call, and no member needs another to be called first. Callers pick text by member name,
 * but only the literal key reaches GetStr.
 */
using System.Windows;

namespace Sketch.Data.Res {
    public static partial class RS {
		/// <summary>
		/// Every property below has this same shape: a getter that calls GetStr with a quoted key.
		/// The string literal, not the property name, decides what is fetched. Renaming the
		/// property leaves the lookup unchanged, but editing the literal changes it. The compiler
		/// does not check the literal, so a misspelled key still builds.
		/// </summary>
		public static string APDUI_FLOOR_WALLSURF_CEILING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_FLOOR_WALLSURF_CEILING_PLURAL");
			}
		}
	
		/// <summary>
		/// Singular and plural forms are separate keys, such as APDUI_FLOORING and
		/// APDUI_FLOORING_PLURAL. Nothing here chooses between them from a count. The caller
		/// decides which property to read.
		/// </summary>
		public static string APDUI_FLOORING {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_FLOORING");
			}
		}
	
		public static string APDUI_FLOORING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_FLOORING_PLURAL");
			}
		}
	
		public static string APDUI_HANDLE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_HANDLE");
			}
		}
	
		public static string APDUI_HANDLE_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_HANDLE_PLURAL");
			}
		}
	
		public static string APDUI_INNER_CASING {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_INNER_CASING");
			}
		}
	
		public static string APDUI_INNER_CASING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_INNER_CASING_PLURAL");
			}
		}
	
		/// <summary>
		/// APDUI_LEVEL and APDUI_LEVEL_PLURAL follow the same pairing. Reading one never triggers a
		/// read of the other.
		/// </summary>
		public static string APDUI_LEVEL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_LEVEL");
			}
		}
	
		public static string APDUI_LEVEL_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_LEVEL_PLURAL");
			}
		}
	
		public static string APDUI_OUTER_CASING {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_OUTER_CASING");
			}
		}
	
		public static string APDUI_OUTER_CASING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_OUTER_CASING_PLURAL");
			}
		}
	
		public static string APDUI_PERIM_CEILING {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_PERIM_CEILING");
			}
		}
	
		public static string APDUI_PERIM_CEILING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_PERIM_CEILING_PLURAL");
			}
		}
	
		public static string APDUI_PERIM_FLOOR {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_PERIM_FLOOR");
			}
		}
	
		public static string APDUI_PERIM_FLOOR_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_PERIM_FLOOR_PLURAL");
			}
		}
	
		/// <summary>
		/// APDUI_RISERS has no _PLURAL partner in this list, and neither does APDUI_TREADS. A
		/// caller wanting a separate plural form has no member for it here.
		/// </summary>
		public static string APDUI_RISERS {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_RISERS");
			}
		}
	
		public static string APDUI_ROOF_FACE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_ROOF_FACE");
			}
		}
	
		public static string APDUI_ROOF_FACE_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_ROOF_FACE_PLURAL");
			}
		}
	
		public static string APDUI_STAIR_SURFACE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_STAIR_SURFACE");
			}
		}
	
		public static string APDUI_STAIR_SURFACE_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_STAIR_SURFACE_PLURAL");
			}
		}
	
		public static string APDUI_TREADS {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_TREADS");
			}
		}
	
		public static string APDUI_WALL_OPENING {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALL_OPENING");
			}
		}
	
		public static string APDUI_WALLSURF_ABOVE_STAIRCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURF_ABOVE_STAIRCASE");
			}
		}
	
		public static string APDUI_WALLSURF_BELOW_STAIRCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURF_BELOW_STAIRCASE");
			}
		}
	
		public static string APDUI_WALLSURF_CEILING {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURF_CEILING");
			}
		}
	
		public static string APDUI_WALLSURF_CEILING_ABOVE_STAIRCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURF_CEILING_ABOVE_STAIRCASE");
			}
		}
	
		public static string APDUI_WALLSURF_CEILING_BELOW_STAIRCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURF_CEILING_BELOW_STAIRCASE");
			}
		}
	
		public static string APDUI_WALLSURF_CEILING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURF_CEILING_PLURAL");
			}
		}
	
		/// <summary>
		/// Entries are kept in alphabetical order of key, with an underscore sorting ahead of
		/// letters and digits. That is why APDUI_WALLSURFS comes after every APDUI_WALLSURF_ entry
		/// rather than among them. A new entry should go where this rule places it.
		/// </summary>
		public static string APDUI_WALLSURFS {
			get {
				return Sketch.Data.Res.RC.GetStr("APDUI_WALLSURFS");
			}
		}
	
		public static string APPGD {
			get {
				return Sketch.Data.Res.RC.GetStr("APPGD");
			}
		}
	
		/// <summary>
		/// Here the property name and the key differ. The key "APPGD-" contains a hyphen, which a
		/// C# identifier cannot hold, so the property ends in an underscore instead. Searching the
		/// code for the property name will not find the key string, and the reverse also holds.
		/// </summary>
		public static string APPGD_ {
			get {
				return Sketch.Data.Res.RC.GetStr("APPGD-");
			}
		}
	
		/// <summary>
		/// The key "APPGD+" contains a plus sign, which is not allowed in an identifier. The
		/// property spells it out as PLUS.
		/// </summary>
		public static string APPGDPLUS {
			get {
				return Sketch.Data.Res.RC.GetStr("APPGD+");
			}
		}
	
		/// <summary>
		/// The key "APPGD++" has two plus signs, spelled PLUSPLUS in the property name. This is the
		/// third of the three members whose name does not match its key exactly.
		/// </summary>
		public static string APPGDPLUSPLUS {
			get {
				return Sketch.Data.Res.RC.GetStr("APPGD++");
			}
		}
	
		public static string APPLY {
			get {
				return Sketch.Data.Res.RC.GetStr("APPLY");
			}
		}
	
		/// <summary>
		/// Members that need values are methods rather than properties. The argument is typed
		/// object, so a value type passed here is boxed at the call site. It goes to GetStr right
		/// after the key, and a call with a different argument gives that argument to GetStr
		/// instead.
		/// </summary>
		public static string APPLY_ACTIVITIES(object arg0) {
			return Sketch.Data.Res.RC.GetStr("APPLY_ACTIVITIES", arg0);
		}
	
		/// <summary>
		/// APPLY_ACTIVITY and APPLY_ACTIVITIES are separate keys. Each is called with its own
		/// single argument, and the method does not choose between them.
		/// </summary>
		public static string APPLY_ACTIVITY(object arg0) {
			return Sketch.Data.Res.RC.GetStr("APPLY_ACTIVITY", arg0);
		}
	
		/// <summary>
		/// Two arguments are passed in the order given: arg0 first, then arg1. Swapping them at the
		/// call site swaps the positions GetStr receives them in. Nothing here checks the types or
		/// the count.
		/// </summary>
		public static string APPLY_TO(object arg0, object arg1) {
			return Sketch.Data.Res.RC.GetStr("APPLY_TO", arg0, arg1);
		}
	
		public static string APPWL {
			get {
				return Sketch.Data.Res.RC.GetStr("APPWL");
			}
		}
	
		public static string AQUA {
			get {
				return Sketch.Data.Res.RC.GetStr("AQUA");
			}
		}
	
		public static string ARE_U_SURE_U_WANT_2_CANCEL_CHANGES_WILL_BE_LOST {
			get {
				return Sketch.Data.Res.RC.GetStr("ARE_U_SURE_U_WANT_2_CANCEL_CHANGES_WILL_BE_LOST");
			}
		}
	
		public static string ARE_U_SURE_U_WANT_2_CONTINUE {
			get {
				return Sketch.Data.Res.RC.GetStr("ARE_U_SURE_U_WANT_2_CONTINUE");
			}
		}
	
		public static string AREA {
			get {
				return Sketch.Data.Res.RC.GetStr("AREA");
			}
		}
	
		public static string AREA_IN_SY {
			get {
				return Sketch.Data.Res.RC.GetStr("AREA_IN_SY");
			}
		}
	
		/// <summary>
		/// AREA_LOWERCASE is its own key, not AREA converted to lower case. No case change is made
		/// here; any difference in casing comes from what GetStr returns for each key.
		/// </summary>
		public static string AREA_LOWERCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("AREA_LOWERCASE");
			}
		}
	
		/// <summary>
		/// ARIAL and ARIAL_BLACK return strings like every other member. No font object is built
		/// here, so a caller using the value as a font name passes on whatever text GetStr gives.
		/// </summary>
		public static string ARIAL {
			get {
				return Sketch.Data.Res.RC.GetStr("ARIAL");
			}
		}
	
		public static string ARIAL_BLACK {
			get {
				return Sketch.Data.Res.RC.GetStr("ARIAL_BLACK");
			}
		}
	
		public static string ATTIC_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("ATTIC_HEIGHT");
			}
		}
	
		public static string ATTIC_HEIGHT_LESS_THAN_SHORT_OR_TALL_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("ATTIC_HEIGHT_LESS_THAN_SHORT_OR_TALL_WALL");
			}
		}
	
		public static string ATTIC_WIDTH {
			get {
				return Sketch.Data.Res.RC.GetStr("ATTIC_WIDTH");
			}
		}
	
		/// <summary>
		/// This method forwards two arguments after the key, in the same order, just like APPLY_TO.
		/// </summary>
		public static string AUDIT_PASTE_FROM_ESTIMATE(object arg0, object arg1) {
			return Sketch.Data.Res.RC.GetStr("AUDIT_PASTE_FROM_ESTIMATE", arg0, arg1);
		}
	
		public static string AUTO {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO");
			}
		}
	
		public static string AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_CALC_INCLUDED_BUNDLE_IN_TOTAL");
			}
		}
	
		public static string AUTO_CALC_WASTE_NOTE_ERROR_MSG {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_CALC_WASTE_NOTE_ERROR_MSG");
			}
		}
	
		/// <summary>
		/// This member takes one argument, while the AUTO_ members around it are plain properties
		/// with no argument. Callers must supply the value here.
		/// </summary>
		public static string AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP(object arg0) {
			return Sketch.Data.Res.RC.GetStr("AUTO_CALC_WASTE_TOOLTIP_RIDGE_HIP", arg0);
		}
	
		public static string AUTO_CALCULATE {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_CALCULATE");
			}
		}
	
		public static string AUTO_CALCULATE_ROOF_WASTE {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_CALCULATE_ROOF_WASTE");
			}
		}
	
		public static string AUTO_CALCULATED_WASTE {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_CALCULATED_WASTE");
			}
		}
	
		public static string AUTO_FOUNDATION_SILL {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_FOUNDATION_SILL");
			}
		}
	
		public static string AUTO_GENERATE_CODE {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_GENERATE_CODE");
			}
		}
	
		public static string AUTO_STRETCH {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_STRETCH");
			}
		}
	
		public static string AUTO_UPDATE_CALCULATIONS_AND {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_UPDATE_CALCULATIONS_AND");
			}
		}
	
		public static string AUTO_WASTE_EAVE_STARTER {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_WASTE_EAVE_STARTER");
			}
		}
	
		public static string AUTO_WASTE_GENERATE_NOTE {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_WASTE_GENERATE_NOTE");
			}
		}
	
		public static string AUTO_WASTE_RAKE_STARTER {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_WASTE_RAKE_STARTER");
			}
		}
	
		public static string AUTO_WASTE_RIDGE_HIP_CAP {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_WASTE_RIDGE_HIP_CAP");
			}
		}
	
		public static string AUTO_WASTE_RIDGE_HIP_CAP_DESCRIPTIVE {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_WASTE_RIDGE_HIP_CAP_DESCRIPTIVE");
			}
		}
	
		public static string AUTO_WASTE_STARTER {
			get {
				return Sketch.Data.Res.RC.GetStr("AUTO_WASTE_STARTER");
			}
		}
	
		/// <summary>
		/// This method forwards a single argument after its key.
		/// </summary>
		public static string AUTOPLACE_COULD_NOT_ADD_ITEMS(object arg0) {
			return Sketch.Data.Res.RC.GetStr("AUTOPLACE_COULD_NOT_ADD_ITEMS", arg0);
		}
	
		/// <summary>
		/// The key is the single letter B. It sorts before B_WIDEST_WALL and BACK because a key
		/// that is a prefix of another comes first. An underscore also comes ahead of any letter.
		/// </summary>
		public static string B {
			get {
				return Sketch.Data.Res.RC.GetStr("B");
			}
		}
	
		public static string B_WIDEST_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("B_WIDEST_WALL");
			}
		}
	
		public static string BACK {
			get {
				return Sketch.Data.Res.RC.GetStr("BACK");
			}
		}
	
		public static string BAD_ITEM_SELECTED {
			get {
				return Sketch.Data.Res.RC.GetStr("BAD_ITEM_SELECTED");
			}
		}
	
		public static string BAD_ROOF_IMPORT {
			get {
				return Sketch.Data.Res.RC.GetStr("BAD_ROOF_IMPORT");
			}
		}
	
		public static string BALUSTER {
			get {
				return Sketch.Data.Res.RC.GetStr("BALUSTER");
			}
		}
	
		public static string BALUSTER_SPACING {
			get {
				return Sketch.Data.Res.RC.GetStr("BALUSTER_SPACING");
			}
		}
	
		/// <summary>
		/// BALUSTER1 is a separate key from BALUSTER; the digit belongs to the key and is not an
		/// index. It sorts after BALUSTER_SPACING because an underscore comes ahead of a digit in
		/// the order kept here.
		/// </summary>
		public static string BALUSTER1 {
			get {
				return Sketch.Data.Res.RC.GetStr("BALUSTER1");
			}
		}
	
		public static string BARREL_ARCH_RISES_LABEL {
			get {
				return Sketch.Data.Res.RC.GetStr("BARREL_ARCH_RISES_LABEL");
			}
		}
	
		public static string BASE_CEILING_HEIGHT_INVALID {
			get {
				return Sketch.Data.Res.RC.GetStr("BASE_CEILING_HEIGHT_INVALID");
			}
		}
	
		public static string BASE_FONT_SIZE {
			get {
				return Sketch.Data.Res.RC.GetStr("BASE_FONT_SIZE");
			}
		}
	
		public static string BASE_HEIGHT {
			get {
				return Sketch.Data.Res.RC.GetStr("BASE_HEIGHT");
			}
		}
	
		public static string BASE_LABEL {
			get {
				return Sketch.Data.Res.RC.GetStr("BASE_LABEL");
			}
		}
	
		public static string BASE_MAXHEIGHT_HEADER {
			get {
				return Sketch.Data.Res.RC.GetStr("BASE_MAXHEIGHT_HEADER");
			}
		}
	
		/// <summary>
		/// This method's key differs from the property just above it. BASE_MAXHEIGHT_HEADER_BEARING
		/// is not BASE_MAXHEIGHT_HEADER with an argument added, and calling one never calls the
		/// other.
		/// </summary>
		public static string BASE_MAXHEIGHT_HEADER_BEARING(object arg0) {
			return Sketch.Data.Res.RC.GetStr("BASE_MAXHEIGHT_HEADER_BEARING", arg0);
		}
	
		public static string BASE_TRIM {
			get {
				return Sketch.Data.Res.RC.GetStr("BASE_TRIM");
			}
		}
	
		public static string BATHROOM {
			get {
				return Sketch.Data.Res.RC.GetStr("BATHROOM");
			}
		}
	
		/// <summary>
		/// Every digit and underscore in this key is part of the literal passed to GetStr. Nothing
		/// here splits or parses the name.
		/// </summary>
		public static string BATHROOM_1_1_2_1_2_3_4_FULL {
			get {
				return Sketch.Data.Res.RC.GetStr("BATHROOM_1_1_2_1_2_3_4_FULL");
			}
		}
	
		/// <summary>
		/// BATHROOM1 sorts after BATHROOM_1_1_2_1_2_3_4_FULL because an underscore comes ahead of a
		/// digit. BATHTUB and BATHTUB1 follow the same pattern below.
		/// </summary>
		public static string BATHROOM1 {
			get {
				return Sketch.Data.Res.RC.GetStr("BATHROOM1");
			}
		}
	
		public static string BATHTUB {
			get {
				return Sketch.Data.Res.RC.GetStr("BATHTUB");
			}
		}
	
		public static string BATHTUB1 {
			get {
				return Sketch.Data.Res.RC.GetStr("BATHTUB1");
			}
		}
	
		public static string BAY {
			get {
				return Sketch.Data.Res.RC.GetStr("BAY");
			}
		}
	
		public static string BAY_WINDOW_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("BAY_WINDOW_TEMPLATE");
			}
		}
	
		public static string BAYWROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("BAYWROOF");
			}
		}
	
		public static string BEAM_AMP_BLOCK {
			get {
				return Sketch.Data.Res.RC.GetStr("BEAM_AMP_BLOCK");
			}
		}
	
		public static string BEAM_BLOCK {
			get {
				return Sketch.Data.Res.RC.GetStr("BEAM_BLOCK");
			}
		}
	
		public static string BEAM_FRAMING {
			get {
				return Sketch.Data.Res.RC.GetStr("BEAM_FRAMING");
			}
		}
	
		public static string BEAM_SPACING {
			get {
				return Sketch.Data.Res.RC.GetStr("BEAM_SPACING");
			}
		}
	
		public static string BEAM_TYPE {
			get {
				return Sketch.Data.Res.RC.GetStr("BEAM_TYPE");
			}
		}
	
		public static string BEARING_WALL_CTRL_B {
			get {
				return Sketch.Data.Res.RC.GetStr("BEARING_WALL_CTRL_B");
			}
		}
	
		public static string BEARING_WALLS {
			get {
				return Sketch.Data.Res.RC.GetStr("BEARING_WALLS");
			}
		}
	
		public static string BEIGE {
			get {
				return Sketch.Data.Res.RC.GetStr("BEIGE");
			}
		}
	
		public static string BELOW {
			get {
				return Sketch.Data.Res.RC.GetStr("BELOW");
			}
		}
	
		/// <summary>
		/// BELOW_LEVEL_ELEV, BELOW_LEVEL_ELEVATION and BELOW_LEVEL_ELEVATION1 are three distinct
		/// keys. Reading one gives no access to the others, so a caller must name the exact
		/// property it wants.
		/// </summary>
		public static string BELOW_LEVEL_ELEV {
			get {
				return Sketch.Data.Res.RC.GetStr("BELOW_LEVEL_ELEV");
			}
		}
	
		public static string BELOW_LEVEL_ELEVATION {
			get {
				return Sketch.Data.Res.RC.GetStr("BELOW_LEVEL_ELEVATION");
			}
		}
	
		public static string BELOW_LEVEL_ELEVATION1 {
			get {
				return Sketch.Data.Res.RC.GetStr("BELOW_LEVEL_ELEVATION1");
			}
		}
	
		public static string BELOW_LOWERCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("BELOW_LOWERCASE");
			}
		}
	
		public static string BELOW1 {
			get {
				return Sketch.Data.Res.RC.GetStr("BELOW1");
			}
		}
	
		public static string BLACK {
			get {
				return Sketch.Data.Res.RC.GetStr("BLACK");
			}
		}
	
		public static string BLOCK {
			get {
				return Sketch.Data.Res.RC.GetStr("BLOCK");
			}
		}
	
		public static string BLOCK_SIZE {
			get {
				return Sketch.Data.Res.RC.GetStr("BLOCK_SIZE");
			}
		}
	
		public static string BLUE {
			get {
				return Sketch.Data.Res.RC.GetStr("BLUE");
			}
		}
	
		/// <summary>
		/// Any colon in the returned text comes from GetStr's result for BLUE_COLON. No punctuation
		/// is added here, so BLUE and BLUE_COLON are separate lookups.
		/// </summary>
		public static string BLUE_COLON {
			get {
				return Sketch.Data.Res.RC.GetStr("BLUE_COLON");
			}
		}
	
		public static string BOTH {
			get {
				return Sketch.Data.Res.RC.GetStr("BOTH");
			}
		}
	
		public static string BOTH_SIDES {
			get {
				return Sketch.Data.Res.RC.GetStr("BOTH_SIDES");
			}
		}
	
		public static string BOTTOM {
			get {
				return Sketch.Data.Res.RC.GetStr("BOTTOM");
			}
		}
	
		public static string BOW {
			get {
				return Sketch.Data.Res.RC.GetStr("BOW");
			}
		}
	
		public static string BOW_WINDOW_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("BOW_WINDOW_TEMPLATE");
			}
		}
	
		public static string BOWWROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("BOWWROOF");
			}
		}
	
		public static string BOX {
			get {
				return Sketch.Data.Res.RC.GetStr("BOX");
			}
		}
	
		public static string BOX_WINDOW_TEMPLATE {
			get {
				return Sketch.Data.Res.RC.GetStr("BOX_WINDOW_TEMPLATE");
			}
		}
	
		public static string BOXWROOF {
			get {
				return Sketch.Data.Res.RC.GetStr("BOXWROOF");
			}
		}
	
		public static string BRICK {
			get {
				return Sketch.Data.Res.RC.GetStr("BRICK");
			}
		}
	
		public static string BRICK_FACING {
			get {
				return Sketch.Data.Res.RC.GetStr("BRICK_FACING");
			}
		}
	
		public static string BRIGHTNESS_COLON {
			get {
				return Sketch.Data.Res.RC.GetStr("BRIGHTNESS_COLON");
			}
		}
	
		/// <summary>
		/// The BS_ keys compare digit by digit as characters, not as numbers. BS_10 and BS_12
		/// therefore come before BS_4, BS_6 and BS_8. Nothing here maps a number to one of these
		/// members.
		/// </summary>
		public static string BS_10 {
			get {
				return Sketch.Data.Res.RC.GetStr("BS_10");
			}
		}
	
		public static string BS_12 {
			get {
				return Sketch.Data.Res.RC.GetStr("BS_12");
			}
		}
	
		public static string BS_4 {
			get {
				return Sketch.Data.Res.RC.GetStr("BS_4");
			}
		}
	
		public static string BS_6 {
			get {
				return Sketch.Data.Res.RC.GetStr("BS_6");
			}
		}
	
		public static string BS_8 {
			get {
				return Sketch.Data.Res.RC.GetStr("BS_8");
			}
		}
	
		public static string BTN_TIP_CROP_DISABLED {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN_TIP_CROP_DISABLED");
			}
		}
	
		public static string BTN_TIP_CROP_ENABLED {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN_TIP_CROP_ENABLED");
			}
		}
	
		public static string BTN_TIP_PERIMETER_DISABLED {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN_TIP_PERIMETER_DISABLED");
			}
		}
	
		public static string BTN_TIP_PERIMETER_ENABLED {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN_TIP_PERIMETER_ENABLED");
			}
		}
	
		/// <summary>
		/// BTN1, BTN2 and BTN3 are three fixed keys. No member here takes a button number and
		/// chooses among them.
		/// </summary>
		public static string BTN1 {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN1");
			}
		}
	
		public static string BTN2 {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN2");
			}
		}
	
		public static string BTN3 {
			get {
				return Sketch.Data.Res.RC.GetStr("BTN3");
			}
		}
	
		public static string BUILDING_CODE_REQUIREMENTS {
			get {
				return Sketch.Data.Res.RC.GetStr("BUILDING_CODE_REQUIREMENTS");
			}
		}
	
		public static string BUNDLE_ROUNDING_ADD {
			get {
				return Sketch.Data.Res.RC.GetStr("BUNDLE_ROUNDING_ADD");
			}
		}
	
		public static string BUNDLES_SQ {
			get {
				return Sketch.Data.Res.RC.GetStr("BUNDLES_SQ");
			}
		}
	
		public static string C_LONGEST_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("C_LONGEST_WALL");
			}
		}
	
		public static string CALC_INITIAL_CAPS {
			get {
				return Sketch.Data.Res.RC.GetStr("CALC_INITIAL_CAPS");
			}
		}
	
		public static string CALCULATED_PLACEMENT {
			get {
				return Sketch.Data.Res.RC.GetStr("CALCULATED_PLACEMENT");
			}
		}
	
		public static string CALCULATING_CARPET_FOR_CUT_NUMBER {
			get {
				return Sketch.Data.Res.RC.GetStr("CALCULATING_CARPET_FOR_CUT_NUMBER");
			}
		}
	
		public static string CAMERA_AT_BAD_ANGLE_TO_EDIT {
			get {
				return Sketch.Data.Res.RC.GetStr("CAMERA_AT_BAD_ANGLE_TO_EDIT");
			}
		}
	
		public static string CANCEL {
			get {
				return Sketch.Data.Res.RC.GetStr("CANCEL");
			}
		}
	
		/// <summary>
		/// CANCEL_INITIAL_CAPS is a separate key from CANCEL above, just as CALC_INITIAL_CAPS
		/// stands alone. No capitalization is applied in this code.
		/// </summary>
		public static string CANCEL_INITIAL_CAPS {
			get {
				return Sketch.Data.Res.RC.GetStr("CANCEL_INITIAL_CAPS");
			}
		}
	
		public static string CANNOT_GO_TOP_IF_BEARING {
			get {
				return Sketch.Data.Res.RC.GetStr("CANNOT_GO_TOP_IF_BEARING");
			}
		}
	
		/// <summary>
		/// The singular form is a method taking one argument, while the plural
		/// CANT_DELETE_SK_ALG_ITEMS below is a property taking none. Changing between them means
		/// changing the call shape, not just the name.
		/// </summary>
		public static string CANT_DELETE_SK_ALG_ITEM(object arg0) {
			return Sketch.Data.Res.RC.GetStr("CANT_DELETE_SK_ALG_ITEM", arg0);
		}
	
		public static string CANT_DELETE_SK_ALG_ITEMS {
			get {
				return Sketch.Data.Res.RC.GetStr("CANT_DELETE_SK_ALG_ITEMS");
			}
		}
	
		public static string CANT_REPLACE_SYSTEM_TEMPLATES {
			get {
				return Sketch.Data.Res.RC.GetStr("CANT_REPLACE_SYSTEM_TEMPLATES");
			}
		}
	
		public static string CARPET {
			get {
				return Sketch.Data.Res.RC.GetStr("CARPET");
			}
		}
	
		public static string CARPET_AND_VINYL {
			get {
				return Sketch.Data.Res.RC.GetStr("CARPET_AND_VINYL");
			}
		}
	
		public static string CARPET_CUT_CALCULATIONS {
			get {
				return Sketch.Data.Res.RC.GetStr("CARPET_CUT_CALCULATIONS");
			}
		}
	
		public static string CARPET_CUTS {
			get {
				return Sketch.Data.Res.RC.GetStr("CARPET_CUTS");
			}
		}
	
		/// <summary>
		/// CASING_BOTH, CASING_IN and CASING_OUT are three independent keys. Nothing here links
		/// them to the APDUI_INNER_CASING or APDUI_OUTER_CASING entries.
		/// </summary>
		public static string CASING_BOTH {
			get {
				return Sketch.Data.Res.RC.GetStr("CASING_BOTH");
			}
		}
	
		public static string CASING_IN {
			get {
				return Sketch.Data.Res.RC.GetStr("CASING_IN");
			}
		}
	
		public static string CASING_OUT {
			get {
				return Sketch.Data.Res.RC.GetStr("CASING_OUT");
			}
		}
	
		public static string CATEGORIZED {
			get {
				return Sketch.Data.Res.RC.GetStr("CATEGORIZED");
			}
		}
	
		public static string CAVITY_INCLUDE_CAVITY_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("CAVITY_INCLUDE_CAVITY_WALL");
			}
		}
	
		public static string CAVITY_WALL {
			get {
				return Sketch.Data.Res.RC.GetStr("CAVITY_WALL");
			}
		}
	
		public static string CAVITY_WALL_DEFAULTS {
			get {
				return Sketch.Data.Res.RC.GetStr("CAVITY_WALL_DEFAULTS");
			}
		}
	
		public static string CEILING {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING");
			}
		}
	
		public static string CEILING_AREA {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_AREA");
			}
		}
	
		public static string CEILING_AREA_ABOVE_STAIRCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_AREA_ABOVE_STAIRCASE");
			}
		}
	
		public static string CEILING_AREA_UNDER_STAIRCASE {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_AREA_UNDER_STAIRCASE");
			}
		}
	
		public static string CEILING_FINISH {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_FINISH");
			}
		}
	
		public static string CEILING_HEIGHT_COLON {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_HEIGHT_COLON");
			}
		}
	
		public static string CEILING_INSULATION {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_INSULATION");
			}
		}
	
		public static string CEILING_PLURAL {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_PLURAL");
			}
		}
	
		public static string CEILING_SURFACE {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_SURFACE");
			}
		}
	
		public static string CEILING_SURFACE_SHIFT_C {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_SURFACE_SHIFT_C");
			}
		}
	
		public static string CEILING_TEXTURE {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TEXTURE");
			}
		}
	
		public static string CEILING_TRIM {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TRIM");
			}
		}
	
		/// <summary>
		/// CEILING_TYPE_0 through CEILING_TYPE_6 are seven separate properties. No indexed accessor
		/// exists here, so a caller holding a number must map it to a property itself. There is no
		/// member for values outside 0 to 6.
		/// </summary>
		public static string CEILING_TYPE_0 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_0");
			}
		}
	
		public static string CEILING_TYPE_1 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_1");
			}
		}
	
		public static string CEILING_TYPE_2 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_2");
			}
		}
	
		public static string CEILING_TYPE_3 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_3");
			}
		}
	
		public static string CEILING_TYPE_4 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_4");
			}
		}
	
		public static string CEILING_TYPE_5 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_5");
			}
		}
	
		public static string CEILING_TYPE_6 {
			get {
				return Sketch.Data.Res.RC.GetStr("CEILING_TYPE_6");
			}
		}
	
		public static string CF {
			get {
				return Sketch.Data.Res.RC.GetStr("CF");
			}
		}
	
		public static string CHAIR_RAIL {
			get {
				return Sketch.Data.Res.RC.GetStr("CHAIR_RAIL");
			}
		}
	
		public static string CHANGE_ELEVATION {
			get {
				return Sketch.Data.Res.RC.GetStr("CHANGE_ELEVATION");
			}
		}
	
		public static string CHANGE_EXTERIOR_WALL_THICKNESS {
			get {
				return Sketch.Data.Res.RC.GetStr("CHANGE_EXTERIOR_WALL_THICKNESS");
			}
		}
	
		public static string CHANGE_ORIENTATION {
			get {
				return Sketch.Data.Res.RC.GetStr("CHANGE_ORIENTATION");
			}
		}
	
		public static string CHANGE_SPACE {
			get {
				return Sketch.Data.Res.RC.GetStr("CHANGE_SPACE");
			}
		}
	
		public static string CHANGE_THE_THICKNESS_OF_ALL {
			get {
				return Sketch.Data.Res.RC.GetStr("CHANGE_THE_THICKNESS_OF_ALL");
			}
		}
	
		public static string CHOOSE_VALID_CEILING {
			get {
				return Sketch.Data.Res.RC.GetStr("CHOOSE_VALID_CEILING");
			}
		}
	
		public static string CLAY {
			get {
				return Sketch.Data.Res.RC.GetStr("CLAY");
			}
		}
	
		public static string CLEAR_MANUAL_PLACEMENT {
			get {
				return Sketch.Data.Res.RC.GetStr("CLEAR_MANUAL_PLACEMENT");
			}
		}
	
		public static string CLOSE {
			get {
				return Sketch.Data.Res.RC.GetStr("CLOSE");
			}
		}
	
		public static string CLOSE_TIP_BOX {
			get {
				return Sketch.Data.Res.RC.GetStr("CLOSE_TIP_BOX");
			}
		}
	
		public static string CLOSED_CUT {
			get {
				return Sketch.Data.Res.RC.GetStr("CLOSED_CUT");
			}
		}
	
		public static string CLOTHES_DRYER_VENT {
			get {
				return Sketch.Data.Res.RC.GetStr("CLOTHES_DRYER_VENT");
			}
		}
	
		public static string CMU {
			get {
				return Sketch.Data.Res.RC.GetStr("CMU");
			}
		}
	
		public static string CMU_INCLUDE_CMU_WALL_LINE {
			get {
				return Sketch.Data.Res.RC.GetStr("CMU_INCLUDE_CMU_WALL_LINE");
			}
		}
	
		public static string CMU_WALL_DEFAULTS {
			get {
				return Sketch.Data.Res.RC.GetStr("CMU_WALL_DEFAULTS");
			}
		}
	
		/// <summary>
		/// Six CNCBB150 keys follow, each a plain property whose name matches its key exactly. They
		/// sort so that the form with D follows the one without it.
		/// </summary>
		public static string CNCBB150A_DESC {
			get {
				return Sketch.Data.Res.RC.GetStr("CNCBB150A_DESC");
			}
		}
	
		public static string CNCBB150AD_DESC {
			get {
				return Sketch.Data.Res.RC.GetStr("CNCBB150AD_DESC");
			}
		}
	
		public static string CNCBB150N_DESC {
			get {
				return Sketch.Data.Res.RC.GetStr("CNCBB150N_DESC");
			}
		}
	
		public static string CNCBB150ND_DESC {
			get {
				return Sketch.Data.Res.RC.GetStr("CNCBB150ND_DESC");
			}
		}
	
		public static string CNCBB150W_DESC {
			get {
				return Sketch.Data.Res.RC.GetStr("CNCBB150W_DESC");
			}
		}
	
		/// <summary>
		/// This is the final member. It returns GetStr's result for its key, like all the other
		/// getters in RS.
		/// </summary>
		public static string CNCBB150WD_DESC {
			get {
				return Sketch.Data.Res.RC.GetStr("CNCBB150WD_DESC");
			}
		}
	} // class
} // nm
