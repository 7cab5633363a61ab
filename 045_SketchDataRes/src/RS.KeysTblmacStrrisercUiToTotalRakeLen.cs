/*
 * Exposes a flat set of static string members, each of which passes a fixed key to RC.GetStr and
 * returns that call's result unchanged. In every case the key literal is spelled exactly like the
 * member that passes it, so callers reach a string by member name instead of typing the key. Every
 * member is an expression-bodied getter with no backing field, so nothing is stored in this class
 * and each read makes a fresh GetStr call. One member, THIRD_PARTY_ROOF_IMPORT_MESSAGE, takes an
 * argument and hands it on in a one-element object array through a second GetStr overload.
 */
using System.Runtime.CompilerServices;

namespace Sketch.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The getter has no backing field, so reading this property twice calls GetStr twice; a
        /// caller that uses the value many times in a loop can read it once into a local. The key
        /// is a string literal, so renaming the property leaves the key as it was, and the two
        /// spellings then no longer match.
        /// </summary>
        public static string TBLMAC_STRRISERC_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRRISERC_UI");
        public static string TBLMAC_STRRISERH_G_P_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRRISERH_G_P_UI");
        public static string TBLMAC_STRRISERH_G_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRRISERH_G_UI");
        public static string TBLMAC_STRRISERH_P_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRRISERH_P_UI");
        public static string TBLMAC_STRRISERH_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRRISERH_UI");
        public static string TBLMAC_STRSTR_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRSTR_UI");
        public static string TBLMAC_STRSTRC_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRSTRC_UI");
        public static string TBLMAC_STRSTRE_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRSTRE_UI");
        public static string TBLMAC_STRSTREX_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRSTREX_UI");
        public static string TBLMAC_STRSTRT_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRSTRT_UI");
        public static string TBLMAC_STRTRD_G_P_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRD_G_P_UI");
        public static string TBLMAC_STRTRD_G_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRD_G_UI");
        public static string TBLMAC_STRTRD_P_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRD_P_UI");
        public static string TBLMAC_STRTRD_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRD_UI");
        public static string TBLMAC_STRTRDDD_G_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDDD_G_UI");
        public static string TBLMAC_STRTRDDD_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDDD_UI");
        public static string TBLMAC_STRTRDDF_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDDF_UI");
        public static string TBLMAC_STRTRDDS_G_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDDS_G_UI");
        public static string TBLMAC_STRTRDDS_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDDS_UI");
        public static string TBLMAC_STRTRDH_G_P_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDH_G_P_UI");
        public static string TBLMAC_STRTRDH_G_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDH_G_UI");
        public static string TBLMAC_STRTRDH_P_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDH_P_UI");
        public static string TBLMAC_STRTRDH_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDH_UI");
        public static string TBLMAC_STRTRDHC_G_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDHC_G_UI");
        public static string TBLMAC_STRTRDHC_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_STRTRDHC_UI");
        /// <summary>
        /// Members in this run differ only by a number and a suffix, but each still passes its own
        /// whole name. For example, TBLMAC_TJI_12_GT_UINAME sends the single string
        /// "TBLMAC_TJI_12_GT_UINAME", so the key is never assembled from the number and suffix
        /// parts.
        /// </summary>
        public static string TBLMAC_TJI_12_GT_GT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_12_GT_GT_UINAME");
        public static string TBLMAC_TJI_12_GT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_12_GT_UINAME");
        public static string TBLMAC_TJI_12_LT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_12_LT_UINAME");
        public static string TBLMAC_TJI_12_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_12_UINAME");
        public static string TBLMAC_TJI_14_GT_GT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_14_GT_GT_UINAME");
        public static string TBLMAC_TJI_14_GT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_14_GT_UINAME");
        public static string TBLMAC_TJI_14_LT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_14_LT_UINAME");
        public static string TBLMAC_TJI_14_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_14_UINAME");
        public static string TBLMAC_TJI_16_GT_GT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_16_GT_GT_UINAME");
        public static string TBLMAC_TJI_16_GT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_16_GT_UINAME");
        public static string TBLMAC_TJI_16_LT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_16_LT_UINAME");
        public static string TBLMAC_TJI_16_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_16_UINAME");
        public static string TBLMAC_TJI_9_LT_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_9_LT_UINAME");
        public static string TBLMAC_TJI_9_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TJI_9_UINAME");
        public static string TBLMAC_TMBRL_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_TMBRL_UI");
        public static string TBLMAC_TMBRLPST_UI => Sketch.Data.Res.RC.GetStr("TBLMAC_TMBRLPST_UI");
        public static string TBLMAC_TRUSS_16_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TRUSS_16_UINAME");
        public static string TBLMAC_TRUSS_22_UINAME => Sketch.Data.Res.RC.GetStr("TBLMAC_TRUSS_22_UINAME");
        /// <summary>
        /// Short keys such as this one work the same way as the long ones: the two-letter string is
        /// passed whole, with no prefix added here.
        /// </summary>
        public static string TC => Sketch.Data.Res.RC.GetStr("TC");
        public static string TEAL => Sketch.Data.Res.RC.GetStr("TEAL");
        public static string TEMPLATE_BTN_TEXT_LOAD => Sketch.Data.Res.RC.GetStr("TEMPLATE_BTN_TEXT_LOAD");
        public static string TEMPLATE_BTN_TEXT_SAVE => Sketch.Data.Res.RC.GetStr("TEMPLATE_BTN_TEXT_SAVE");
        public static string TEMPLATE_BTN_TIP_LOAD => Sketch.Data.Res.RC.GetStr("TEMPLATE_BTN_TIP_LOAD");
        public static string TEMPLATE_BTN_TIP_SAVE => Sketch.Data.Res.RC.GetStr("TEMPLATE_BTN_TIP_SAVE");
        public static string TEMPLATE_CANT_CONTAIN_UPGRADE_ITEMS => Sketch.Data.Res.RC.GetStr("TEMPLATE_CANT_CONTAIN_UPGRADE_ITEMS");
        public static string TEMPLATE_CANT_OVERWRITE_INSTANCE_DATA => Sketch.Data.Res.RC.GetStr("TEMPLATE_CANT_OVERWRITE_INSTANCE_DATA");
        public static string TEMPLATE_LIST => Sketch.Data.Res.RC.GetStr("TEMPLATE_LIST");
        /// <summary>
        /// TEMPLATE_LIST1 and TEMPLATE_LIST above are two distinct keys and make two separate
        /// GetStr calls. Nothing in this class relates one to the other.
        /// </summary>
        public static string TEMPLATE_LIST1 => Sketch.Data.Res.RC.GetStr("TEMPLATE_LIST1");
        public static string TEMPLATE_NAME_COLON => Sketch.Data.Res.RC.GetStr("TEMPLATE_NAME_COLON");
        public static string TERRAIN => Sketch.Data.Res.RC.GetStr("TERRAIN");
        public static string TEST_NEW_SYMBOL => Sketch.Data.Res.RC.GetStr("TEST_NEW_SYMBOL");
        public static string TEXT => Sketch.Data.Res.RC.GetStr("TEXT");
        public static string TEXT_EDITOR => Sketch.Data.Res.RC.GetStr("TEXT_EDITOR");
        public static string TEXTURE_PREVIEW => Sketch.Data.Res.RC.GetStr("TEXTURE_PREVIEW");
        public static string TEXTURENAME => Sketch.Data.Res.RC.GetStr("TEXTURENAME");
        public static string TEXTURES => Sketch.Data.Res.RC.GetStr("TEXTURES");
        public static string THERMOSTAT => Sketch.Data.Res.RC.GetStr("THERMOSTAT");
        public static string THIRD_PARTY => Sketch.Data.Res.RC.GetStr("THIRD_PARTY");
        public static string THIRD_PARTY_LEVEL => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_LEVEL");
        /// <summary>
        /// Unlike its neighbours this is a method, so callers must supply arg0. It is wrapped as
        /// new object[]{arg0} and passed with the key to the two-argument GetStr overload. A
        /// value-type argument such as 5 is boxed into the array as an object. A null arg0 gives an
        /// array of length one holding null, not a null array.
        /// </summary>
        public static string THIRD_PARTY_ROOF_IMPORT_MESSAGE(object arg0) => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_ROOF_IMPORT_MESSAGE",new object[]{arg0});
        /// <summary>
        /// THIRD_PARTY_ROOF_WARNING and the _1 to _4 members below are five separate keys. No loop
        /// or index builds them, so a caller that needs all five must read each property in turn.
        /// </summary>
        public static string THIRD_PARTY_ROOF_WARNING => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_ROOF_WARNING");
        public static string THIRD_PARTY_ROOF_WARNING_1 => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_ROOF_WARNING_1");
        public static string THIRD_PARTY_ROOF_WARNING_2 => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_ROOF_WARNING_2");
        public static string THIRD_PARTY_ROOF_WARNING_3 => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_ROOF_WARNING_3");
        public static string THIRD_PARTY_ROOF_WARNING_4 => Sketch.Data.Res.RC.GetStr("THIRD_PARTY_ROOF_WARNING_4");
        /// <summary>
        /// These keys contain digits, yet each is a plain string literal. Nothing here parses or
        /// computes anything from the numbers in the names.
        /// </summary>
        public static string THREE_16TH_EQ_1 => Sketch.Data.Res.RC.GetStr("THREE_16TH_EQ_1");
        public static string THREE_32TH_EQ_1 => Sketch.Data.Res.RC.GetStr("THREE_32TH_EQ_1");
        public static string THREE_4TH_EQ_1 => Sketch.Data.Res.RC.GetStr("THREE_4TH_EQ_1");
        public static string THREE_8TH_EQ_1 => Sketch.Data.Res.RC.GetStr("THREE_8TH_EQ_1");
        public static string THREE_QUARTER => Sketch.Data.Res.RC.GetStr("THREE_QUARTER");
        public static string THREETAB => Sketch.Data.Res.RC.GetStr("THREETAB");
        public static string THRESHOLD => Sketch.Data.Res.RC.GetStr("THRESHOLD");
        public static string TIMBER_STUD_DEFAULTS => Sketch.Data.Res.RC.GetStr("TIMBER_STUD_DEFAULTS");
        public static string TIMBER_STUD_INCLUDE => Sketch.Data.Res.RC.GetStr("TIMBER_STUD_INCLUDE");
        public static string TIMES_NEW_ROMAN => Sketch.Data.Res.RC.GetStr("TIMES_NEW_ROMAN");
        public static string TIP_BOX => Sketch.Data.Res.RC.GetStr("TIP_BOX");
        public static string TIP_INFO_CROP_OP_CROP => Sketch.Data.Res.RC.GetStr("TIP_INFO_CROP_OP_CROP");
        public static string TIP_INFO_CROP_OP_TAB => Sketch.Data.Res.RC.GetStr("TIP_INFO_CROP_OP_TAB");
        public static string TIP_INFO_INTERIOR_OP_ADD_LINE => Sketch.Data.Res.RC.GetStr("TIP_INFO_INTERIOR_OP_ADD_LINE");
        public static string TIP_INFO_INTERIOR_OP_MANUAL_ADD => Sketch.Data.Res.RC.GetStr("TIP_INFO_INTERIOR_OP_MANUAL_ADD");
        public static string TIP_INFO_INTERIOR_OP_MOVE_LINE => Sketch.Data.Res.RC.GetStr("TIP_INFO_INTERIOR_OP_MOVE_LINE");
        public static string TIP_INFO_INTERIOR_OP_TAB_IF_NEEDED => Sketch.Data.Res.RC.GetStr("TIP_INFO_INTERIOR_OP_TAB_IF_NEEDED");
        public static string TIP_INFO_PERIM_OP_FINDER_DRAG => Sketch.Data.Res.RC.GetStr("TIP_INFO_PERIM_OP_FINDER_DRAG");
        public static string TIP_INFO_PERIM_OP_FINDER_MANUAL_ADD => Sketch.Data.Res.RC.GetStr("TIP_INFO_PERIM_OP_FINDER_MANUAL_ADD");
        public static string TIP_INFO_PERIM_OP_FINDER_MOVE_LINE => Sketch.Data.Res.RC.GetStr("TIP_INFO_PERIM_OP_FINDER_MOVE_LINE");
        public static string TIP_INFO_PERIM_OP_FINDER_OTHER_TOOLS => Sketch.Data.Res.RC.GetStr("TIP_INFO_PERIM_OP_FINDER_OTHER_TOOLS");
        public static string TIP_INFO_ROTATE_OP_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_ROTATE_OP_PT1");
        public static string TIP_INFO_ROTATE_OP_PT2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_ROTATE_OP_PT2");
        /// <summary>
        /// The VALBENIX members that follow come in numbered pairs such as FILTERS_1 and FILTERS_2.
        /// Each member of a pair is its own key with its own GetStr call, not one string split in
        /// two by this code.
        /// </summary>
        public static string TIP_INFO_SELECT_OP_ENTER_AERIAL_NO_UNDERLAY => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_ENTER_AERIAL_NO_UNDERLAY");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ACTION_ADD_OBJ => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ACTION_ADD_OBJ");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ACTION_FILTERS_1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ACTION_FILTERS_1");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ACTION_FILTERS_2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ACTION_FILTERS_2");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ICE_WATER_BARRIER => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_ICE_WATER_BARRIER");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_NO_ACTION_FILTERS_1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_NO_ACTION_FILTERS_1");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_NO_ACTION_FILTERS_2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_NO_ACTION_FILTERS_2");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_OTHER_OPT_SELECTED_1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_OTHER_OPT_SELECTED_1");
        public static string TIP_INFO_SELECT_OP_VALBENIX_ITEMS_OTHER_OPT_SELECTED_2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_VALBENIX_ITEMS_OTHER_OPT_SELECTED_2");
        public static string TIP_INFO_SELECT_OP_UNDERLAY_INSERTED => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_UNDERLAY_INSERTED");
        public static string TIP_INFO_SELECT_OP_UNDERLAY_SELECTED => Sketch.Data.Res.RC.GetStr("TIP_INFO_SELECT_OP_UNDERLAY_SELECTED");
        public static string TIP_INFO_SKYNET_OP_AUTO_ADD_LINES => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_AUTO_ADD_LINES");
        public static string TIP_INFO_SKYNET_OP_AUTO_BEFORE_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_AUTO_BEFORE_PT1");
        public static string TIP_INFO_SKYNET_OP_AUTO_MOVE => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_AUTO_MOVE");
        public static string TIP_INFO_SKYNET_OP_AUTO_UNKNOWN_AND_ZOOM => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_AUTO_UNKNOWN_AND_ZOOM");
        public static string TIP_INFO_SKYNET_OP_EDGE_AFTER_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_EDGE_AFTER_PT1");
        public static string TIP_INFO_SKYNET_OP_EDGE_BEFORE_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_EDGE_BEFORE_PT1");
        public static string TIP_INFO_SKYNET_OP_EDGE_ZOOM => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_EDGE_ZOOM");
        public static string TIP_INFO_SKYNET_OP_HIP_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_HIP_PT1");
        public static string TIP_INFO_SKYNET_OP_HIP_PT2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_HIP_PT2");
        public static string TIP_INFO_SKYNET_OP_RIDGE_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_RIDGE_PT1");
        public static string TIP_INFO_SKYNET_OP_RIDGE_PT2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_RIDGE_PT2");
        public static string TIP_INFO_SKYNET_OP_VALLEY_PT1 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_VALLEY_PT1");
        public static string TIP_INFO_SKYNET_OP_VALLEY_PT2 => Sketch.Data.Res.RC.GetStr("TIP_INFO_SKYNET_OP_VALLEY_PT2");
        public static string TIP_INFO_SLOPE_FINDER_ADJUST_INDEPENDENT_ROOF => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_ADJUST_INDEPENDENT_ROOF");
        public static string TIP_INFO_SLOPE_FINDER_ALIGN_FIRST_POINT => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_ALIGN_FIRST_POINT");
        public static string TIP_INFO_SLOPE_FINDER_ALIGN_SECOND_POINT => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_ALIGN_SECOND_POINT");
        public static string TIP_INFO_SLOPE_FINDER_ALIGN_THIRD_POINT => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_ALIGN_THIRD_POINT");
        public static string TIP_INFO_SLOPE_FINDER_CALC_VERTICAL_VECTOR => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_CALC_VERTICAL_VECTOR");
        public static string TIP_INFO_SLOPE_FINDER_CALCULATING_TRY_IMAGE => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_CALCULATING_TRY_IMAGE");
        public static string TIP_INFO_SLOPE_FINDER_CALCULATING_VERT => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_CALCULATING_VERT");
        public static string TIP_INFO_SLOPE_FINDER_SELECT_OBLIQUE_IMAGE => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_SELECT_OBLIQUE_IMAGE");
        public static string TIP_INFO_SLOPE_FINDER_SET_INDIVIDUAL_SLOPE => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_SET_INDIVIDUAL_SLOPE");
        public static string TIP_INFO_SLOPE_FINDER_SET_SLOPES => Sketch.Data.Res.RC.GetStr("TIP_INFO_SLOPE_FINDER_SET_SLOPES");
        public static string TIP_TEXT_CUT_PASTE_DOORS_WINDOWS => Sketch.Data.Res.RC.GetStr("TIP_TEXT_CUT_PASTE_DOORS_WINDOWS");
        public static string TIP_TEXT_EDIT_OP_NO_ACTIVITIES => Sketch.Data.Res.RC.GetStr("TIP_TEXT_EDIT_OP_NO_ACTIVITIES");
        public static string TIP_TEXT_HAND_OP => Sketch.Data.Res.RC.GetStr("TIP_TEXT_HAND_OP");
        public static string TIP_TEXT_MOVE_OP => Sketch.Data.Res.RC.GetStr("TIP_TEXT_MOVE_OP");
        public static string TIP_TEXT_NAME_MOVE_OP => Sketch.Data.Res.RC.GetStr("TIP_TEXT_NAME_MOVE_OP");
        /// <summary>
        /// The _0 and _1 suffixes exist only in the key text. No member in this class picks between
        /// the two by number, so the caller chooses which property to read.
        /// </summary>
        public static string TIP_TEXT_PASTE_OP_0 => Sketch.Data.Res.RC.GetStr("TIP_TEXT_PASTE_OP_0");
        public static string TIP_TEXT_PASTE_OP_1 => Sketch.Data.Res.RC.GetStr("TIP_TEXT_PASTE_OP_1");
        public static string TIP_TEXT_SKT_ORIENT_OP => Sketch.Data.Res.RC.GetStr("TIP_TEXT_SKT_ORIENT_OP");
        public static string TIP_TEXT_VERTEX_MOVE => Sketch.Data.Res.RC.GetStr("TIP_TEXT_VERTEX_MOVE");
        public static string TIP_TEXT_WALL_MOVE_OP => Sketch.Data.Res.RC.GetStr("TIP_TEXT_WALL_MOVE_OP");
        /// <summary>
        /// Single-word keys like TITLE and TOILET follow the same pattern as every other member
        /// here, and GetStr receives the word exactly as written.
        /// </summary>
        public static string TITLE => Sketch.Data.Res.RC.GetStr("TITLE");
        public static string TOILET => Sketch.Data.Res.RC.GetStr("TOILET");
        public static string TOOL_EDIT => Sketch.Data.Res.RC.GetStr("TOOL_EDIT");
        public static string TOOL_REFERENCE => Sketch.Data.Res.RC.GetStr("TOOL_REFERENCE");
        public static string TOOL_STRUCTURAL => Sketch.Data.Res.RC.GetStr("TOOL_STRUCTURAL");
        public static string TOOL_TEMPLATE => Sketch.Data.Res.RC.GetStr("TOOL_TEMPLATE");
        public static string TOOL_TIP_IMAGE_SEGMENTER_ADD => Sketch.Data.Res.RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_ADD");
        public static string TOOL_TIP_IMAGE_SEGMENTER_ADD_ALL => Sketch.Data.Res.RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_ADD_ALL");
        public static string TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE => Sketch.Data.Res.RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE");
        public static string TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE_ALL => Sketch.Data.Res.RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_EXCLUDE_ALL");
        public static string TOOL_TIP_IMAGE_SEGMENTER_INCLUDE => Sketch.Data.Res.RC.GetStr("TOOL_TIP_IMAGE_SEGMENTER_INCLUDE");
        public static string TOOLBAR_DISPLAY_DEFINITION => Sketch.Data.Res.RC.GetStr("TOOLBAR_DISPLAY_DEFINITION");
        public static string TOOLBAR_FINE_TUNE => Sketch.Data.Res.RC.GetStr("TOOLBAR_FINE_TUNE");
        public static string TOOLBAR_PALETTE => Sketch.Data.Res.RC.GetStr("TOOLBAR_PALETTE");
        public static string TOOLBAR_QUICK_ESTIMATE => Sketch.Data.Res.RC.GetStr("TOOLBAR_QUICK_ESTIMATE");
        public static string TOOLBAR_SHOW_ACTIVITIES => Sketch.Data.Res.RC.GetStr("TOOLBAR_SHOW_ACTIVITIES");
        public static string TOOLBAR_SHOW_INVENTORY => Sketch.Data.Res.RC.GetStr("TOOLBAR_SHOW_INVENTORY");
        public static string TOOLBAR_SHOW_LINE_ITEMS => Sketch.Data.Res.RC.GetStr("TOOLBAR_SHOW_LINE_ITEMS");
        public static string TOOLS => Sketch.Data.Res.RC.GetStr("TOOLS");
        public static string TOP_LABEL => Sketch.Data.Res.RC.GetStr("TOP_LABEL");
        public static string TOTAL => Sketch.Data.Res.RC.GetStr("TOTAL");
        public static string TOTAL_AREA => Sketch.Data.Res.RC.GetStr("TOTAL_AREA");
        public static string TOTAL_EAVE_LEN => Sketch.Data.Res.RC.GetStr("TOTAL_EAVE_LEN");
        public static string TOTAL_EXTERIOR_WALL_HEIGHT => Sketch.Data.Res.RC.GetStr("TOTAL_EXTERIOR_WALL_HEIGHT");
        public static string TOTAL_FLASH_LEN => Sketch.Data.Res.RC.GetStr("TOTAL_FLASH_LEN");
        public static string TOTAL_HIP_LEN_LOWERCASE => Sketch.Data.Res.RC.GetStr("TOTAL_HIP_LEN_LOWERCASE");
        /// <summary>
        /// Like every other member here, this returns GetStr's result directly, with no null check,
        /// trimming or fallback in this class. Whatever GetStr returns for a key, including null,
        /// reaches the caller as it is.
        /// </summary>
        public static string TOTAL_RAKE_LEN => Sketch.Data.Res.RC.GetStr("TOTAL_RAKE_LEN");
    }
}
