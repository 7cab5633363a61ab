/*
 * Exposes a set of read-only string values, each obtained by passing one fixed key to
 * Data.Res.RC.GetStr, plus two methods that forward a single argument along with their key.
 * Nothing here holds a field or any state: every read of a property runs the lookup again, so the
 * value reflects whatever GetStr returns at that moment. Most key literals repeat their member's
 * name character for character, casing included. Where a key contains a hyphen, the member name
 * uses an underscore instead, because a C# identifier can't hold a hyphen. The members are
 * independent of each other, so none needs to be read before another.
 */
namespace Sketch.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// Each getter in this class has the same shape: no null check, no trimming and no
		/// formatting of its own. It makes a single GetStr call with a literal key whose text,
		/// here, equals the property name, and it returns whatever GetStr yields for that key
		/// unchanged.
		/// </summary>
		public static string SLAB_REBAR_SIZE_7
		{
			get
			{
				// At run time only this literal decides which entry is read, and the property name
				// is never consulted. Renaming the property leaves the lookup as it was, while
				// editing the string changes which entry comes back.
				return Data.Res.RC.GetStr("SLAB_REBAR_SIZE_7");
			}
		}



		/// <summary>
		/// SIZE_7 and SIZE_8 are two separate literal keys. No code here builds a key from a
		/// number, so supporting another size means adding another property with its own literal.
		/// </summary>
		public static string SLAB_REBAR_SIZE_8
		{
			get
			{
				return Data.Res.RC.GetStr("SLAB_REBAR_SIZE_8");
			}
		}



		public static string SLAB_REINFORCEMENT
		{
			get
			{
				return Data.Res.RC.GetStr("SLAB_REINFORCEMENT");
			}
		}



		public static string SLAB_REINFORCEMENT_WIRE_MESH
		{
			get
			{
				return Data.Res.RC.GetStr("SLAB_REINFORCEMENT_WIRE_MESH");
			}
		}



		public static string SLAB_THICKNESS
		{
			get
			{
				return Data.Res.RC.GetStr("SLAB_THICKNESS");
			}
		}



		public static string SLATE
		{
			get
			{
				return Data.Res.RC.GetStr("SLATE");
			}
		}



		public static string SLATE_BLUE
		{
			get
			{
				return Data.Res.RC.GetStr("SLATE_BLUE");
			}
		}



		public static string SLOPE_COLON
		{
			get
			{
				return Data.Res.RC.GetStr("SLOPE_COLON");
			}
		}



		public static string SNAP_GRID
		{
			get
			{
				return Data.Res.RC.GetStr("SNAP_GRID");
			}
		}



		public static string SOFTWOOD
		{
			get
			{
				return Data.Res.RC.GetStr("SOFTWOOD");
			}
		}



		public static string SOFTWOOD_STAIN_GRADE
		{
			get
			{
				return Data.Res.RC.GetStr("SOFTWOOD_STAIN_GRADE");
			}
		}



		public static string SOLID_INCLUDE_SOLID_WALL_LINE
		{
			get
			{
				return Data.Res.RC.GetStr("SOLID_INCLUDE_SOLID_WALL_LINE");
			}
		}



		public static string SOLID_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("SOLID_WALL");
			}
		}



		public static string SOLID_WALL_DEFAULTS
		{
			get
			{
				return Data.Res.RC.GetStr("SOLID_WALL_DEFAULTS");
			}
		}



		public static string SOLUTION
		{
			get
			{
				return Data.Res.RC.GetStr("SOLUTION");
			}
		}



		/// <summary>
		/// The SPEECH_ members share a prefix only by naming. Each passes its own complete key, and
		/// nothing here groups or enumerates them.
		/// </summary>
		public static string SPEECH_ADD_ROOM
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_ADD_ROOM");
			}
		}



		public static string SPEECH_HARDWARE_NOT_SETUP
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_HARDWARE_NOT_SETUP");
			}
		}



		public static string SPEECH_OK
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_OK");
			}
		}



		public static string SPEECH_RECOGNITION
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_RECOGNITION");
			}
		}



		public static string SPEECH_RECOGNITION_AMP_AUDIO
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_RECOGNITION_AMP_AUDIO");
			}
		}



		public static string SPEECH_RECOGNITION_CONFIDENCE
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_RECOGNITION_CONFIDENCE");
			}
		}



		public static string SPEECH_ROOM_NAME
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_ROOM_NAME");
			}
		}



		public static string SPEECH_SHAPE
		{
			get
			{
				return Data.Res.RC.GetStr("SPEECH_SHAPE");
			}
		}



		public static string SPLIT_SCREEN_HORIZONTALLY
		{
			get
			{
				return Data.Res.RC.GetStr("SPLIT_SCREEN_HORIZONTALLY");
			}
		}



		public static string SPLIT_SCREEN_VERTICALLY
		{
			get
			{
				return Data.Res.RC.GetStr("SPLIT_SCREEN_VERTICALLY");
			}
		}



		/// <summary>
		/// SQ is a separate key from SQ_FT_UPPERCASE and SQUARE below. The getter applies no case
		/// change or abbreviation, so any difference in the returned text comes from the entries
		/// themselves.
		/// </summary>
		public static string SQ
		{
			get
			{
				return Data.Res.RC.GetStr("SQ");
			}
		}



		public static string SQ_FT_UPPERCASE
		{
			get
			{
				return Data.Res.RC.GetStr("SQ_FT_UPPERCASE");
			}
		}



		public static string SQUARE
		{
			get
			{
				return Data.Res.RC.GetStr("SQUARE");
			}
		}



		/// <summary>
		/// The area-unit members return text only. No conversion between square feet, metres,
		/// millimetres or yards is done in this code.
		/// </summary>
		public static string SQUARE_FEET
		{
			get
			{
				return Data.Res.RC.GetStr("SQUARE_FEET");
			}
		}



		public static string SQUARE_METERS
		{
			get
			{
				return Data.Res.RC.GetStr("SQUARE_METERS");
			}
		}



		public static string SQUARE_MILLIMETERS
		{
			get
			{
				return Data.Res.RC.GetStr("SQUARE_MILLIMETERS");
			}
		}



		public static string SQUARE_YARDS
		{
			get
			{
				return Data.Res.RC.GetStr("SQUARE_YARDS");
			}
		}



		public static string STAIRCASE_CUSTOM
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_CUSTOM");
			}
		}



		public static string STAIRCASE_L_SHAPED
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_L_SHAPED");
			}
		}



		public static string STAIRCASE_PROPERTIES
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_PROPERTIES");
			}
		}



		public static string STAIRCASE_REGULAR
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_REGULAR");
			}
		}



		/// <summary>
		/// STAIRCASE_REGULAR_WITH_LANDING and STAIR_REGULAR_W_LND further down use unrelated keys.
		/// Nothing here links them or falls back from one to the other.
		/// </summary>
		public static string STAIRCASE_REGULAR_WITH_LANDING
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_REGULAR_WITH_LANDING");
			}
		}



		public static string STAIRCASE_SUM_OF_ABOVE_AND_BELOW
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_SUM_OF_ABOVE_AND_BELOW");
			}
		}



		public static string STAIRCASE_T_SHAPED
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_T_SHAPED");
			}
		}



		public static string STAIRCASE_U_SHAPED
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_U_SHAPED");
			}
		}



		public static string STAIRCASE_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_WALL");
			}
		}



		public static string STAIRCASE_WALL_PLURAL
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_WALL_PLURAL");
			}
		}



		public static string STAIRCASE_WIDTH
		{
			get
			{
				return Data.Res.RC.GetStr("STAIRCASE_WIDTH");
			}
		}



		/// <summary>
		/// Property name and key differ here: the key is STAIR-REGULAR with a hyphen, which can't
		/// appear in an identifier, so the property uses an underscore in its place. Code that
		/// derived a key from the member name would get STAIR_REGULAR and miss this entry, so the
		/// literal is the only source of the key.
		/// </summary>
		public static string STAIR_REGULAR
		{
			get
			{
				return Data.Res.RC.GetStr("STAIR-REGULAR");
			}
		}



		/// <summary>
		/// This follows the same mapping as STAIR_REGULAR. Only the hyphen after STAIR becomes an
		/// underscore in the property name, and the key's later underscores stay as they are, so
		/// STAIR_REGULAR_W_LND reads the key STAIR-REGULAR_W_LND. The STAIR_ members through
		/// STAIR_U_SHAPED all follow this rule.
		/// </summary>
		public static string STAIR_REGULAR_W_LND
		{
			get
			{
				return Data.Res.RC.GetStr("STAIR-REGULAR_W_LND");
			}
		}



		public static string STAIR_STD_L_SHAPED
		{
			get
			{
				return Data.Res.RC.GetStr("STAIR-STD_L_SHAPED");
			}
		}



		public static string STAIR_T_SHAPED
		{
			get
			{
				return Data.Res.RC.GetStr("STAIR-T_SHAPED");
			}
		}



		public static string STAIR_U_SHAPE_LRG_LND
		{
			get
			{
				return Data.Res.RC.GetStr("STAIR-U_SHAPE_LRG_LND");
			}
		}



		public static string STAIR_U_SHAPED
		{
			get
			{
				return Data.Res.RC.GetStr("STAIR-U_SHAPED");
			}
		}



		public static string STANDARD
		{
			get
			{
				return Data.Res.RC.GetStr("STANDARD");
			}
		}



		public static string STEP_FLASHING
		{
			get
			{
				return Data.Res.RC.GetStr("STEP_FLASHING");
			}
		}



		public static string STEP_LENGTH_LABEL
		{
			get
			{
				return Data.Res.RC.GetStr("STEP_LENGTH_LABEL");
			}
		}



		public static string STEP_STYLE
		{
			get
			{
				return Data.Res.RC.GetStr("STEP_STYLE");
			}
		}



		public static string STIARCASE_U_SHAPED_WITH_LANDING
		{
			get
			{
				return Data.Res.RC.GetStr("STIARCASE_U_SHAPED_WITH_LANDING");
			}
		}



		public static string STICK
		{
			get
			{
				return Data.Res.RC.GetStr("STICK");
			}
		}



		public static string STICK_INCLUDE_ROOF_STICK
		{
			get
			{
				return Data.Res.RC.GetStr("STICK_INCLUDE_ROOF_STICK");
			}
		}



		public static string STONE
		{
			get
			{
				return Data.Res.RC.GetStr("STONE");
			}
		}



		/// <summary>
		/// The STR_MENU_IMPORT_ members keep the STR_ prefix inside the key as well. The literal is
		/// the whole name, not the name with the prefix removed.
		/// </summary>
		public static string STR_MENU_IMPORT_PROPERTY_INSIGHT
		{
			get
			{
				return Data.Res.RC.GetStr("STR_MENU_IMPORT_PROPERTY_INSIGHT");
			}
		}



		public static string STR_MENU_IMPORT_ROOF_AS_LINES
		{
			get
			{
				return Data.Res.RC.GetStr("STR_MENU_IMPORT_ROOF_AS_LINES");
			}
		}



		public static string STR_MENU_IMPORT_ROOF_AS_WIREFRAME
		{
			get
			{
				return Data.Res.RC.GetStr("STR_MENU_IMPORT_ROOF_AS_WIREFRAME");
			}
		}



		public static string STR_MENU_IMPORT_ROOF_MEASUREMENTS
		{
			get
			{
				return Data.Res.RC.GetStr("STR_MENU_IMPORT_ROOF_MEASUREMENTS");
			}
		}



		/// <summary>
		/// Ten STRUCT_BTN_TEXT_ keys follow, for DECK, DOORWAY, EXTERIOR, FENCE, MISSING_WALL,
		/// ROOF, ROOM, STAIRCASE, WALL and WINDOW. The STRUCT_BTN_TIP_ block below has the same ten
		/// suffixes, so adding a suffix to one block without the other leaves the two sets
		/// unmatched.
		/// </summary>
		public static string STRUCT_BTN_TEXT_DECK
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_DECK");
			}
		}



		public static string STRUCT_BTN_TEXT_DOORWAY
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_DOORWAY");
			}
		}



		public static string STRUCT_BTN_TEXT_EXTERIOR
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_EXTERIOR");
			}
		}



		public static string STRUCT_BTN_TEXT_FENCE
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_FENCE");
			}
		}



		public static string STRUCT_BTN_TEXT_MISSING_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_MISSING_WALL");
			}
		}



		public static string STRUCT_BTN_TEXT_ROOF
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_ROOF");
			}
		}



		public static string STRUCT_BTN_TEXT_ROOM
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_ROOM");
			}
		}



		public static string STRUCT_BTN_TEXT_STAIRCASE
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_STAIRCASE");
			}
		}



		public static string STRUCT_BTN_TEXT_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_WALL");
			}
		}



		public static string STRUCT_BTN_TEXT_WINDOW
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TEXT_WINDOW");
			}
		}



		/// <summary>
		/// Each TIP key mirrors the TEXT key with the same suffix. The two blocks are separate
		/// lookups, and neither is derived from the other.
		/// </summary>
		public static string STRUCT_BTN_TIP_DECK
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_DECK");
			}
		}



		public static string STRUCT_BTN_TIP_DOORWAY
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_DOORWAY");
			}
		}



		public static string STRUCT_BTN_TIP_EXTERIOR
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_EXTERIOR");
			}
		}



		public static string STRUCT_BTN_TIP_FENCE
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_FENCE");
			}
		}



		public static string STRUCT_BTN_TIP_MISSING_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_MISSING_WALL");
			}
		}



		public static string STRUCT_BTN_TIP_ROOF
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_ROOF");
			}
		}



		public static string STRUCT_BTN_TIP_ROOM
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_ROOM");
			}
		}



		public static string STRUCT_BTN_TIP_STAIRCASE
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_STAIRCASE");
			}
		}



		public static string STRUCT_BTN_TIP_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_WALL");
			}
		}



		public static string STRUCT_BTN_TIP_WINDOW
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCT_BTN_TIP_WINDOW");
			}
		}



		/// <summary>
		/// This is a method rather than a property because it takes a value: it calls the
		/// two-argument GetStr overload with the fixed key and passes arg0 through unchanged. For
		/// example, STRUCTURE_SELECTION_BTN_TIP(3) becomes GetStr("STRUCTURE_SELECTION_BTN_TIP",
		/// 3). The parameter is object, so a boxed number, a string or null all compile, and how
		/// the value is used or rejected is left to GetStr.
		/// </summary>
		public static string STRUCTURE_SELECTION_BTN_TIP(object arg0)
		{
			return Data.Res.RC.GetStr("STRUCTURE_SELECTION_BTN_TIP", arg0);
		}



		/// <summary>
		/// Despite the shared prefix, _ALL and _DROPDOWN are parameterless properties with their
		/// own keys. They don't go through the STRUCTURE_SELECTION_BTN_TIP method above.
		/// </summary>
		public static string STRUCTURE_SELECTION_BTN_TIP_ALL
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCTURE_SELECTION_BTN_TIP_ALL");
			}
		}



		public static string STRUCTURE_SELECTION_BTN_TIP_DROPDOWN
		{
			get
			{
				return Data.Res.RC.GetStr("STRUCTURE_SELECTION_BTN_TIP_DROPDOWN");
			}
		}



		public static string STUCCO
		{
			get
			{
				return Data.Res.RC.GetStr("STUCCO");
			}
		}



		public static string STUD_MATERIAL
		{
			get
			{
				return Data.Res.RC.GetStr("STUD_MATERIAL");
			}
		}



		public static string STUDY_MODE_SPACE
		{
			get
			{
				return Data.Res.RC.GetStr("STUDY_MODE_SPACE");
			}
		}



		public static string SUBGROUP_ABBREVIATIONS_ONLY
		{
			get
			{
				return Data.Res.RC.GetStr("SUBGROUP_ABBREVIATIONS_ONLY");
			}
		}



		public static string SUBGROUP_BOTH
		{
			get
			{
				return Data.Res.RC.GetStr("SUBGROUP_BOTH");
			}
		}



		public static string SUBGROUP_LABELING
		{
			get
			{
				return Data.Res.RC.GetStr("SUBGROUP_LABELING");
			}
		}



		public static string SUBGROUP_LABELING_TOOLTIP
		{
			get
			{
				return Data.Res.RC.GetStr("SUBGROUP_LABELING_TOOLTIP");
			}
		}



		public static string SUBGROUP_NAMES_ONLY
		{
			get
			{
				return Data.Res.RC.GetStr("SUBGROUP_NAMES_ONLY");
			}
		}



		public static string SUBLABELS_MENU
		{
			get
			{
				return Data.Res.RC.GetStr("SUBLABELS_MENU");
			}
		}



		/// <summary>
		/// SUBROOF_TYPE_UI_NAMES_1 and _2 are two fixed keys. Nothing here maps an index or enum to
		/// them, so callers pick the property directly.
		/// </summary>
		public static string SUBROOF_TYPE_UI_NAMES_1
		{
			get
			{
				return Data.Res.RC.GetStr("SUBROOF_TYPE_UI_NAMES_1");
			}
		}



		public static string SUBROOF_TYPE_UI_NAMES_2
		{
			get
			{
				return Data.Res.RC.GetStr("SUBROOF_TYPE_UI_NAMES_2");
			}
		}



		public static string SUBROOFS
		{
			get
			{
				return Data.Res.RC.GetStr("SUBROOFS");
			}
		}



		public static string SUBROOM_CANT_BE_DIM_IN_CLIENT
		{
			get
			{
				return Data.Res.RC.GetStr("SUBROOM_CANT_BE_DIM_IN_CLIENT");
			}
		}



		public static string SUBROOMS
		{
			get
			{
				return Data.Res.RC.GetStr("SUBROOMS");
			}
		}



		/// <summary>
		/// This uses the same forwarding pattern as STRUCTURE_SELECTION_BTN_TIP: the key SUMMARY_OF
		/// and arg0 go to the two-argument GetStr. For example, SUMMARY_OF("Level 1") calls
		/// GetStr("SUMMARY_OF", "Level 1").
		/// </summary>
		public static string SUMMARY_OF(object arg0)
		{
			return Data.Res.RC.GetStr("SUMMARY_OF", arg0);
		}



		/// <summary>
		/// This is its own key, not SUMMARY_OF called with an argument. The two return whatever
		/// their separate entries hold.
		/// </summary>
		public static string SUMMARY_OF_SELECTED_GROUPS
		{
			get
			{
				return Data.Res.RC.GetStr("SUMMARY_OF_SELECTED_GROUPS");
			}
		}



		public static string SWING
		{
			get
			{
				return Data.Res.RC.GetStr("SWING");
			}
		}



		/// <summary>
		/// SY and SY0 are two distinct keys that differ only by the trailing 0, and the getters
		/// read them independently.
		/// </summary>
		public static string SY
		{
			get
			{
				return Data.Res.RC.GetStr("SY");
			}
		}



		public static string SY0
		{
			get
			{
				return Data.Res.RC.GetStr("SY0");
			}
		}



		public static string SYMBOL_CATEGORY_MISC
		{
			get
			{
				return Data.Res.RC.GetStr("SYMBOL_CATEGORY_MISC");
			}
		}



		public static string SYSTEM_PREFERENCES
		{
			get
			{
				return Data.Res.RC.GetStr("SYSTEM_PREFERENCES");
			}
		}



		public static string T_RIDGE
		{
			get
			{
				return Data.Res.RC.GetStr("T_RIDGE");
			}
		}



		public static string T_VALLEY
		{
			get
			{
				return Data.Res.RC.GetStr("T_VALLEY");
			}
		}



		public static string TAB_ANNOTATION
		{
			get
			{
				return Data.Res.RC.GetStr("TAB_ANNOTATION");
			}
		}



		public static string TAB_EDIT
		{
			get
			{
				return Data.Res.RC.GetStr("TAB_EDIT");
			}
		}



		public static string TAB_ESTIMATE
		{
			get
			{
				return Data.Res.RC.GetStr("TAB_ESTIMATE");
			}
		}



		public static string TAB_VALBENIX_ITEMS
		{
			get
			{
				return Data.Res.RC.GetStr("TAB_VALBENIX_ITEMS");
			}
		}



		public static string TAB_VIEW
		{
			get
			{
				return Data.Res.RC.GetStr("TAB_VIEW");
			}
		}



		public static string TABLET_PC_OPTIONS
		{
			get
			{
				return Data.Res.RC.GetStr("TABLET_PC_OPTIONS");
			}
		}



		public static string TAGS_COLON
		{
			get
			{
				return Data.Res.RC.GetStr("TAGS_COLON");
			}
		}



		/// <summary>
		/// Like every getter here, this only returns the stored text for its key. Nothing in this
		/// code applies the value to any setting.
		/// </summary>
		public static string TAHOMA
		{
			get
			{
				return Data.Res.RC.GetStr("TAHOMA");
			}
		}



		public static string TALL_DECK_RAILING_HEIGHT
		{
			get
			{
				return Data.Res.RC.GetStr("TALL_DECK_RAILING_HEIGHT");
			}
		}



		public static string TALL_WALL_HEIGHT_LOWERCASE
		{
			get
			{
				return Data.Res.RC.GetStr("TALL_WALL_HEIGHT_LOWERCASE");
			}
		}



		/// <summary>
		/// The TALL_WALL_ members only fetch text. No height comparison between tall, short, attic
		/// or peak values is made here.
		/// </summary>
		public static string TALL_WALL_LESS_THAN_SHORT_OR_GREATER_THAN_ATTIC
		{
			get
			{
				return Data.Res.RC.GetStr("TALL_WALL_LESS_THAN_SHORT_OR_GREATER_THAN_ATTIC");
			}
		}



		public static string TALL_WALL_LESS_THAN_SHORT_OR_GREATER_THAN_PEAK
		{
			get
			{
				return Data.Res.RC.GetStr("TALL_WALL_LESS_THAN_SHORT_OR_GREATER_THAN_PEAK");
			}
		}



		public static string TALL_WALL_LESS_THAN_SHORT_WALL
		{
			get
			{
				return Data.Res.RC.GetStr("TALL_WALL_LESS_THAN_SHORT_WALL");
			}
		}



		public static string TALL_WALL_TALLER_SHORT
		{
			get
			{
				return Data.Res.RC.GetStr("TALL_WALL_TALLER_SHORT");
			}
		}



		/// <summary>
		/// The TBLMAC_ keys below end in _UINAME and carry their sizes and letter suffixes
		/// verbatim, such as 1x4H or 2x10F. Each is a separate entry, and the size inside the key
		/// is never parsed.
		/// </summary>
		public static string TBLMAC_1x4H_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_1x4H_UINAME");
			}
		}



		public static string TBLMAC_1x6H_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_1x6H_UINAME");
			}
		}



		public static string TBLMAC_1x6V_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_1x6V_UINAME");
			}
		}



		public static string TBLMAC_1x6VI_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_1x6VI_UINAME");
			}
		}



		public static string TBLMAC_2x10_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x10_UINAME");
			}
		}



		public static string TBLMAC_2x10F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x10F_UINAME");
			}
		}



		/// <summary>
		/// The J_LABOR keys for 2x10, 2x12, 2x4, 2x6 and 2x8 sit beside the plain, F and T keys of
		/// the same size as unrelated lookups.
		/// </summary>
		public static string TBLMAC_2x10J_LABOR_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x10J_LABOR_UINAME");
			}
		}



		public static string TBLMAC_2x10T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x10T_UINAME");
			}
		}



		public static string TBLMAC_2x12_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x12_UINAME");
			}
		}



		public static string TBLMAC_2x12F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x12F_UINAME");
			}
		}



		public static string TBLMAC_2x12J_LABOR_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x12J_LABOR_UINAME");
			}
		}



		public static string TBLMAC_2x12T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x12T_UINAME");
			}
		}



		public static string TBLMAC_2x2C_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x2C_UINAME");
			}
		}



		public static string TBLMAC_2x2F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x2F_UINAME");
			}
		}



		public static string TBLMAC_2x2R_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x2R_UINAME");
			}
		}



		public static string TBLMAC_2x2T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x2T_UINAME");
			}
		}



		public static string TBLMAC_2x4_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4_UINAME");
			}
		}



		public static string TBLMAC_2x4C_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4C_UINAME");
			}
		}



		public static string TBLMAC_2x4F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4F_UINAME");
			}
		}



		public static string TBLMAC_2x4J_LABOR_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4J_LABOR_UINAME");
			}
		}



		public static string TBLMAC_2x4P_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4P_UINAME");
			}
		}



		public static string TBLMAC_2x4R_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4R_UINAME");
			}
		}



		public static string TBLMAC_2x4T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x4T_UINAME");
			}
		}



		public static string TBLMAC_2x6_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6_UINAME");
			}
		}



		public static string TBLMAC_2x6C_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6C_UINAME");
			}
		}



		public static string TBLMAC_2x6F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6F_UINAME");
			}
		}



		public static string TBLMAC_2x6J_LABOR_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6J_LABOR_UINAME");
			}
		}



		public static string TBLMAC_2x6P_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6P_UINAME");
			}
		}



		public static string TBLMAC_2x6R_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6R_UINAME");
			}
		}



		public static string TBLMAC_2x6T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x6T_UINAME");
			}
		}



		public static string TBLMAC_2x8_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x8_UINAME");
			}
		}



		public static string TBLMAC_2x8F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x8F_UINAME");
			}
		}



		public static string TBLMAC_2x8J_LABOR_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x8J_LABOR_UINAME");
			}
		}



		public static string TBLMAC_2x8T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_2x8T_UINAME");
			}
		}



		/// <summary>
		/// The 4X4 and 6X6 keys use an uppercase X, while 4x4P and the 1x and 2x keys use
		/// lowercase. Each literal copies its property's casing and no case folding happens here,
		/// so whether a differently cased key would match is up to GetStr.
		/// </summary>
		public static string TBLMAC_4X4C_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X4C_UINAME");
			}
		}



		public static string TBLMAC_4X4E_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X4E_UINAME");
			}
		}



		public static string TBLMAC_4X4F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X4F_UINAME");
			}
		}



		public static string TBLMAC_4x4P_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4x4P_UINAME");
			}
		}



		public static string TBLMAC_4X4R_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X4R_UINAME");
			}
		}



		public static string TBLMAC_4X4T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X4T_UINAME");
			}
		}



		public static string TBLMAC_4X6E_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X6E_UINAME");
			}
		}



		public static string TBLMAC_4X6F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X6F_UINAME");
			}
		}



		public static string TBLMAC_4X6T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_4X6T_UINAME");
			}
		}



		/// <summary>
		/// The TBLMAC_5_ keys add a 5_ segment before the size. T1 and T2 on 4x6 are two separate
		/// entries, not an index.
		/// </summary>
		public static string TBLMAC_5_4x4H_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_5_4x4H_UINAME");
			}
		}



		public static string TBLMAC_5_4x6H_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_5_4x6H_UINAME");
			}
		}



		public static string TBLMAC_5_4x6P_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_5_4x6P_UINAME");
			}
		}



		public static string TBLMAC_5_4x6T1_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_5_4x6T1_UINAME");
			}
		}



		public static string TBLMAC_5_4x6T2_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_5_4x6T2_UINAME");
			}
		}



		public static string TBLMAC_6X6C_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_6X6C_UINAME");
			}
		}



		public static string TBLMAC_6X6E_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_6X6E_UINAME");
			}
		}



		public static string TBLMAC_6X6F_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_6X6F_UINAME");
			}
		}



		public static string TBLMAC_6X6T_UINAME
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_6X6T_UINAME");
			}
		}



		/// <summary>
		/// The baluster keys end in _UI rather than _UINAME, matching their property names, so each
		/// literal must be copied exactly as it stands.
		/// </summary>
		public static string TBLMAC_BAL_BALUSTER_AV_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_AV_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_HG_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_HG_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_M_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_M_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_MB_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MB_UI");
			}
		}



		/// <summary>
		/// Keys with a trailing 2, such as MB2 and MK2, are separate entries from MB and MK. The
		/// digit is part of the literal, not a number the code computes.
		/// </summary>
		public static string TBLMAC_BAL_BALUSTER_MB2_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MB2_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_MK_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MK_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_MK2_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MK2_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_MS_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MS_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_MSH_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MSH_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_MT2_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_MT2_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_PR_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_PR_UI");
			}
		}



		public static string TBLMAC_BAL_BALUSTER_ST_UI
		{
			get
			{
				return Data.Res.RC.GetStr("TBLMAC_BAL_BALUSTER_ST_UI");
			}
		}
	}
}
