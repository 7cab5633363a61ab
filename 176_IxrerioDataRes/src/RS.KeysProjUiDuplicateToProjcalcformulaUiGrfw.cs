#region Imports

using System;

using Core.Sys;

#endregion

namespace Ixrerio.Data.Res
{
    /// <summary>
    /// Localized string resources.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Cannot accept arg \"{0}\". Duplicte MOS.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_DUPLICATE_MOS([NotNull] object arg0)
        {
            // The id must match the resource key character for character, because the lookup is by
            // key and nothing here checks the spelling. Keeping it equal to the method name keeps
            // callers and the resource table easy to match up.
            const string id = "PROJ_UI_DUPLICATE_MOS";
            // The summary text has one placeholder, {0}, so exactly one argument is passed. If a
            // translation adds {1}, this call supplies nothing for it.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// Specified MOS(s) already exist in project catalog.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_DUPLICATE_MOS_INFO([NotNull] object arg0)
        {
            // The key equals the method name. Renaming one without the other splits the method
            // from its stored text.
            const string id = "PROJ_UI_DUPLICATE_MOS_INFO";
            // The summary text shows no {0}, yet one argument is still passed. A translation may
            // place it or leave it out, and the method signature stays the same either way.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// Edit custom status
        /// </summary>
        [NotNull]
        public static string PROJ_UI_EDIT_CH { get { return RC.GetStr("PROJ_UI_EDIT_CH"); } }
        /// <summary>
        /// Edit user wall info
        /// </summary>
        [NotNull]
        public static string PROJ_UI_EDIT_WALL_INFO { get { return RC.GetStr("PROJ_UI_EDIT_WALL_INFO"); } }
        /// <summary>
        /// Edit info for Wall {0}
        /// </summary>
        [NotNull]
        public static string PROJ_UI_EDIT_WALL_INFO_FOR([NotNull] object arg0)
        {
            // The key must stay equal to the stored entry. Translators edit the text under this
            // id, not under the method name.
            const string id = "PROJ_UI_EDIT_WALL_INFO_FOR";
            // With the summary text, a wall named "North" gives "Edit info for Wall North". The
            // argument fills {0}.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// C_ustom status
        /// </summary>
        [NotNull]
        public static string PROJ_UI_EMPTY_CH { get { return RC.GetStr("PROJ_UI_EMPTY_CH"); } }
        /// <summary>
        /// This estimate contains an item without a status.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_EST_CONTAINS_NO_STATUS { get { return RC.GetStr("PROJ_UI_EST_CONTAINS_NO_STATUS"); } }
        /// <summary>
        /// Estimate Note
        /// </summary>
        [NotNull]
        public static string PROJ_UI_EST_NOTE { get { return RC.GetStr("PROJ_UI_EST_NOTE"); } }
        /// <summary>
        /// Fee Note
        /// </summary>
        [NotNull]
        public static string PROJ_UI_FEE_NOTE { get { return RC.GetStr("PROJ_UI_FEE_NOTE"); } }
        /// <summary>
        /// 1.0pt
        /// </summary>
        [NotNull]
        public static string PROJ_UI_HH { get { return RC.GetStr("PROJ_UI_HH"); } }
        /// <summary>
        /// info
        /// </summary>
        [NotNull]
        public static string PROJ_UI_INFO { get { return RC.GetStr("PROJ_UI_INFO"); } }
        /// <summary>
        /// Could not find {0} \"{1}\".
        /// </summary>
        [NotNull]
        public static string PROJ_UI_ITEM_NOT_FOUND([NotNull] object arg0, [NotNull] object arg1)
        {
            // The key equals the method name. The two-argument shape must match a stored text that
            // uses both {0} and {1}.
            const string id = "PROJ_UI_ITEM_NOT_FOUND";
            // Argument order is fixed: arg0 fills {0}, the kind of item, and arg1 fills the quoted
            // {1}, its name. For example, ("wall", "W2") gives: Could not find wall "W2". Swapping
            // the arguments swaps the words in the message.
            return RC.GetStr (id, arg0, arg1);
        }
        /// <summary>
        /// Select Project Jurisdiction
        /// </summary>
        [NotNull]
        public static string PROJ_UI_JURIS_NAME { get { return RC.GetStr("PROJ_UI_JURIS_NAME"); } }
        /// <summary>
        /// Length must be > 0
        /// </summary>
        [NotNull]
        public static string PROJ_UI_LENGTH_NOT_LT_0 { get { return RC.GetStr("PROJ_UI_LENGTH_NOT_>_0"); } }
        /// <summary>
        /// 35pt
        /// </summary>
        [NotNull]
        public static string PROJ_UI_LL { get { return RC.GetStr("PROJ_UI_LL"); } }
        /// <summary>
        /// mcs
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MCS { get { return RC.GetStr("PROJ_UI_MCS"); } }
        /// <summary>
        /// Missing ceiling perimeter
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MIS_CEIL_PERIM { get { return RC.GetStr("PROJ_UI_MIS_CEIL_PERIM"); } }
        /// <summary>
        /// Missing opened ceiling perimeter
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MIS_CEIL_PERIM_OPENED { get { return RC.GetStr("PROJ_UI_MIS_CEIL_PERIM_OPENED"); } }
        /// <summary>
        /// Missing floor perimeter
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MIS_FLOOR_PERIM { get { return RC.GetStr("PROJ_UI_MIS_FLOOR_PERIM"); } }
        /// <summary>
        /// Missing opened floor perimeter
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MIS_FLOOR_PERIM_OPENED { get { return RC.GetStr("PROJ_UI_MIS_FLOOR_PERIM_OPENED"); } }
        /// <summary>
        /// Wall must have width, height and length greater than 0.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MISS_WALL_BAD_DIMS { get { return RC.GetStr("PROJ_UI_MISS_WALL_BAD_DIMS"); } }
        /// <summary>
        /// Wall length must be greater than zero.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MISSING_WALL_PROB_LENGTH { get { return RC.GetStr("PROJ_UI_MISSING_WALL_PROB_LENGTH"); } }
        /// <summary>
        /// Wall height must be greater than zero.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MISSING_WALL_PROP_HEIGHT { get { return RC.GetStr("PROJ_UI_MISSING_WALL_PROP_HEIGHT"); } }
        /// <summary>
        /// Missing Walls
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MISSING_WALLS { get { return RC.GetStr("PROJ_UI_MISSING_WALLS"); } }
        /// <summary>
        /// Missing Walls for {0}
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MISSING_WALLS_FOR([NotNull] object arg0)
        {
            // The key equals the method name, so it matches the stored entry the method reads.
            const string id = "PROJ_UI_MISSING_WALLS_FOR";
            // The argument fills {0}. For example, "Kitchen" gives "Missing Walls for Kitchen".
            // PROJ_UI_MISSING_WALLS is the form without a placeholder, for when there is nothing
            // to name.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// MOS
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MOS { get { return RC.GetStr("PROJ_UI_MOS"); } }
        /// <summary>
        /// MOS Name (Wall Name)
        /// </summary>
        [NotNull]
        public static string PROJ_UI_MOS_NAME { get { return RC.GetStr("PROJ_UI_MOS_NAME"); } }
        /// <summary>
        /// Estimate Items
        /// </summary>
        [NotNull]
        public static string PROJ_UI_NAVIGATOR_EST_ITEMS { get { return RC.GetStr("PROJ_UI_NAVIGATOR_EST_ITEMS"); } }
        /// <summary>
        /// Parameters
        /// </summary>
        [NotNull]
        public static string PROJ_UI_NAVIGATOR_PARAM { get { return RC.GetStr("PROJ_UI_NAVIGATOR_PARAM"); } }
        /// <summary>
        /// Summary
        /// </summary>
        [NotNull]
        public static string PROJ_UI_NAVIGATOR_SUM { get { return RC.GetStr("PROJ_UI_NAVIGATOR_SUM"); } }
        /// <summary>
        /// Estimate \"{0}\" has no pricelist associated with it.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_NO_ARCHIVED_PRICELIST { get { return RC.GetStr("PROJ_UI_NO_ARCHIVED_PRICELIST"); } }
        /// <summary>
        /// Estimate \"{0}\" has no project associated with it.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_NO_ARCHIVED_PROJECT { get { return RC.GetStr("PROJ_UI_NO_ARCHIVED_PROJECT"); } }
        /// <summary>
        /// "{0} Items, {1} Selected Items"
        /// </summary>
        [NotNull]
        public static string PROJ_UI_NUM_IT_NUM_SEL_IT([NotNull] object arg0, [NotNull] object arg1)
        {
            // The key equals the method name. The stored text is expected to hold {0} and {1}.
            const string id = "PROJ_UI_NUM_IT_NUM_SEL_IT";
            // arg0 is the total item count and arg1 the selected count, in that order. With the
            // summary text, (12, 3) gives "12 Items, 3 Selected Items". Passing them the other way
            // round shows the counts swapped.
            return RC.GetStr (id, arg0, arg1);
        }
        /// <summary>
        /// Opens Ceiling
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_CEIL { get { return RC.GetStr("PROJ_UI_OPENS_CEIL"); } }
        /// <summary>
        /// Opens Ceiling + Floor
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_CEIL_FLOOR { get { return RC.GetStr("PROJ_UI_OPENS_CEIL_FLOOR"); } }
        /// <summary>
        /// Opens Floor
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_FLOOR { get { return RC.GetStr("PROJ_UI_OPENS_FLOOR"); } }
        /// <summary>
        /// Opens
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_INTO { get { return RC.GetStr("PROJ_UI_OPENS_INTO"); } }
        /// <summary>
        /// Opens neither
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_NEITHER { get { return RC.GetStr("PROJ_UI_OPENS_NEITHER"); } }
        /// <summary>
        /// Opens to both
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_TO_BOTH { get { return RC.GetStr("PROJ_UI_OPENS_TO_BOTH"); } }
        /// <summary>
        /// Opens to ceiling
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_TO_CEILING { get { return RC.GetStr("PROJ_UI_OPENS_TO_CEILING"); } }
        /// <summary>
        /// Opens to floor
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_TO_FLOOR { get { return RC.GetStr("PROJ_UI_OPENS_TO_FLOOR"); } }
        /// <summary>
        /// Opens to open
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OPENS_TO_NONE { get { return RC.GetStr("PROJ_UI_OPENS_TO_NONE"); } }
        /// <summary>
        /// The estimate exceeds the allowed number of {0}s ({1}) or {2} per line.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_OVER_CHAR_OR_LINE_LIMIT([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
        {
            // The key equals the method name. The stored text uses three placeholders, so every
            // translation has to keep all three.
            const string id = "PROJ_UI_OVER_CHAR_OR_LINE_LIMIT";
            // The order follows the placeholders: arg0 is the unit word repeated in "{0}s", arg1
            // is the limit shown in parentheses, and arg2 is the per-line limit. With the summary
            // text, ("character", 500, 80) gives "The estimate exceeds the allowed number of
            // characters (500) or 80 per line."
            return RC.GetStr (id, arg0, arg1, arg2);
        }
        /// <summary>
        /// qty
        /// </summary>
        [NotNull]
        public static string PROJ_UI_QTY { get { return RC.GetStr("PROJ_UI_QTY"); } }
        /// <summary>
        /// Specify parameters for missing wall
        /// </summary>
        [NotNull]
        public static string PROJ_UI_SEL_MIS_WALL_TYPE { get { return RC.GetStr("PROJ_UI_SEL_MIS_WALL_TYPE"); } }
        /// <summary>
        /// Type
        /// </summary>
        [NotNull]
        public static string PROJ_UI_TYPE { get { return RC.GetStr("PROJ_UI_TYPE"); } }
        /// <summary>
        /// View Catalog Info
        /// </summary>
        [NotNull]
        public static string PROJ_UI_VIEW_CAT_INFO { get { return RC.GetStr("PROJ_UI_VIEW_CAT_INFO"); } }
        /// <summary>
        /// View custom status
        /// </summary>
        [NotNull]
        public static string PROJ_UI_VIEW_CH { get { return RC.GetStr("PROJ_UI_VIEW_CH"); } }
        /// <summary>
        /// Ixrerio \"{0}\" Estimate for Project, \"{1}\"
        /// </summary>
        [NotNull]
        public static string PROJ_UI_IXRERIO_EST([NotNull] object arg0, [NotNull] object arg1)
        {
            // The key equals the method name, so it matches the stored entry.
            const string id = "PROJ_UI_IXRERIO_EST";
            // arg0 fills the first quoted slot and arg1 the project name. With the summary text,
            // ("Basic", "Smith House") gives: Ixrerio "Basic" Estimate for Project, "Smith House".
            return RC.GetStr (id, arg0, arg1);
        }
        /// <summary>
        /// ---
        /// </summary>
        [NotNull]
        public static string PROJAB_NOT_APPLICABLE { get { return RC.GetStr("PROJAB_NOT_APPLICABLE"); } }
        /// <summary>
        /// Per {0}
        /// </summary>
        [NotNull]
        public static string PROJAB_PER_UNIT([NotNull] object arg0)
        {
            // The key equals the method name, so it matches the stored entry.
            const string id = "PROJAB_PER_UNIT";
            // The argument is the unit word placed after "Per". For example, "sq ft" gives "Per sq
            // ft". PROJAB_NOT_APPLICABLE is the entry without a placeholder, for cases with no
            // unit.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// Piece of material “{0}” not found
        /// </summary>
        [NotNull]
        public static string PROJACCUM_MIL_NOT_FOUND([NotNull] object arg0)
        {
            // The key equals the method name, so it matches the stored entry.
            const string id = "PROJACCUM_MIL_NOT_FOUND";
            // The argument fills the curly-quoted {0}, so the material name is shown inside
            // quotes. For example, "2x4 stud" gives: Piece of material “2x4 stud” not found.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// Price List not found
        /// </summary>
        [NotNull]
        public static string PROJACCUM_PL_NOT_FOUND { get { return RC.GetStr("PROJACCUM_PL_NOT_FOUND"); } }
        /// <summary>
        /// @BF_COUNT
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_BF_COUNT { get { return RC.GetStr("PROJCALCFORMULA_UI_BF_COUNT"); } }
        /// <summary>
        /// @BF_ERROR
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_BF_ERROR { get { return RC.GetStr("PROJCALCFORMULA_UI_BF_ERROR"); } }
        /// <summary>
        /// @bf_length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_BF_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_BF_LENGTH"); } }
        /// <summary>
        /// @bf_thick
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_BF_THICK { get { return RC.GetStr("PROJCALCFORMULA_UI_BF_THICK"); } }
        /// <summary>
        /// @bf_width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_BF_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_BF_WIDTH"); } }
        /// <summary>
        /// @CB_Count
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_CB_COUNT { get { return RC.GetStr("PROJCALCFORMULA_UI_CB_COUNT"); } }
        /// <summary>
        /// @CB_Height
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_CB_HEIGHT { get { return RC.GetStr("PROJCALCFORMULA_UI_CB_HEIGHT"); } }
        /// <summary>
        /// @CB_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_CB_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_CB_LENGTH"); } }
        /// <summary>
        /// @CB_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_CB_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_CB_WIDTH"); } }
        /// <summary>
        /// @COL_BAD_DIAMETER
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_BAD_DIAMETER { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_BAD_DIAMETER"); } }
        /// <summary>
        /// @COL_COUNT
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_COUNT { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_COUNT"); } }
        /// <summary>
        /// @COL_DIAMETER
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_DIAMETER { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_DIAMETER"); } }
        /// <summary>
        /// @COL_HEIGHT
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_HEIGHT { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_HEIGHT"); } }
        /// <summary>
        /// @COL_LENGTH
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_LENGTH"); } }
        /// <summary>
        /// @col_thickness
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_THICK { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_THICK"); } }
        /// <summary>
        /// @COL_TOO_WIDE
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_TOO_WIDE { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_TOO_WIDE"); } }
        /// <summary>
        /// @COL_WIDTH
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_COL_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_COL_WIDTH"); } }
        /// <summary>
        /// Could not convert \"{0}\" to a number.
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_CONVERT_ERROR([NotNull] object arg0)
        {
            // The key equals the method name, so it matches the stored entry.
            const string id = "PROJCALCFORMULA_UI_CONVERT_ERROR";
            // The argument is the text that failed to parse, shown in quotes. For example, "12ft"
            // gives: Could not convert "12ft" to a number. Passing the raw input rather than a
            // parsed value keeps the message meaningful when parsing fails.
            return RC.GetStr (id, arg0);
        }
        /// <summary>
        /// @DK_Area
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DK_AREA { get { return RC.GetStr("PROJCALCFORMULA_UI_DK_AREA"); } }
        /// <summary>
        /// @DK_SF_Deck
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DK_SF_DECK { get { return RC.GetStr("PROJCALCFORMULA_UI_DK_SF_DECK"); } }
        /// <summary>
        /// @DK_Thickness
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DK_THICK { get { return RC.GetStr("PROJCALCFORMULA_UI_DK_THICK"); } }
        /// <summary>
        /// @DK_Waste
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DK_WASTE { get { return RC.GetStr("PROJCALCFORMULA_UI_DK_WASTE"); } }
        /// <summary>
        /// @DRM_Count
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_COUNT { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_COUNT"); } }
        /// <summary>
        /// @DRM_Fascia_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_FASCIA_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_FASCIA_LENGTH"); } }
        /// <summary>
        /// @DRM_Header_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_HEADER_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_HEADER_LENGTH"); } }
        /// <summary>
        /// @DRM_Header_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_HEADER_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_HEADER_WIDTH"); } }
        /// <summary>
        /// @DRM_Long_Fascia
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_LONG_FASCIA { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_LONG_FASCIA"); } }
        /// <summary>
        /// @DRM_Long_Header
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_LONG_HEADER { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_LONG_HEADER"); } }
        /// <summary>
        /// @DRM_Missing_Length_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH"); } }
        /// <summary>
        /// @DRM_Rafter_Center
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_RAFTER_CENTER { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_RAFTER_CENTER"); } }
        /// <summary>
        /// @DRM_Rafter_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_RAFTER_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_RAFTER_LENGTH"); } }
        /// <summary>
        /// @DRM_Rafter_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_RAFTER_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_RAFTER_WIDTH"); } }
        /// <summary>
        /// @DRM_Ridge_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_RIDGE_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_RIDGE_LENGTH"); } }
        /// <summary>
        /// @DRM_Short_Rafter
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_SHORT_RAFTER { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_SHORT_RAFTER"); } }
        /// <summary>
        /// @DRM_Stud_Center
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_STUD_CENTER { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_STUD_CENTER"); } }
        /// <summary>
        /// @DRM_Stud_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_STUD_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_STUD_WIDTH"); } }
        /// <summary>
        /// @DRM_Wall_Height
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_WALL_HEIGHT { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_WALL_HEIGHT"); } }
        /// <summary>
        /// @DRM_Wall_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_DRM_WALL_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_DRM_WALL_WIDTH"); } }
        /// <summary>
        /// Maximum allowed value for argument {0} is {1}.
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_ERROR_MAX { get { return RC.GetStr("PROJCALCFORMULA_UI_ERROR_MAX"); } }
        /// <summary>
        /// Minimum allowed value for argument {0} is {1}.
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_ERROR_MIN { get { return RC.GetStr("PROJCALCFORMULA_UI_ERROR_MIN"); } }
        /// <summary>
        /// Invalid variable name ({0})
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_ERROR_NAME { get { return RC.GetStr("PROJCALCFORMULA_UI_ERROR_NAME"); } }
        /// <summary>
        /// Value for argument {0} cannot be 0.
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_ERROR_ZERO { get { return RC.GetStr("PROJCALCFORMULA_UI_ERROR_ZERO"); } }
        /// <summary>
        /// Value for argument {0} cannot be 0. Estimate will not be counted.
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY { get { return RC.GetStr("PROJCALCFORMULA_UI_ERROR_ZERO_IN_QUANTITY"); } }
        /// <summary>
        /// @FT_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FT_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_FT_LENGTH"); } }
        /// <summary>
        /// @FT_Thick
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FT_THICK { get { return RC.GetStr("PROJCALCFORMULA_UI_FT_THICK"); } }
        /// <summary>
        /// @FT_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FT_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_FT_WIDTH"); } }
        /// <summary>
        /// @FW_Count
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FW_COUNT { get { return RC.GetStr("PROJCALCFORMULA_UI_FW_COUNT"); } }
        /// <summary>
        /// @FW_Height
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FW_HEIGHT { get { return RC.GetStr("PROJCALCFORMULA_UI_FW_HEIGHT"); } }
        /// <summary>
        /// @FW_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FW_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_FW_LENGTH"); } }
        /// <summary>
        /// @FW_Thick
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_FW_THICK { get { return RC.GetStr("PROJCALCFORMULA_UI_FW_THICK"); } }
        /// <summary>
        /// @GAMB_Bundle
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GAMB_BUNDLE { get { return RC.GetStr("PROJCALCFORMULA_UI_GAMB_BUNDLE"); } }
        /// <summary>
        /// @GAMB_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GAMB_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GAMB_LENGTH"); } }
        /// <summary>
        /// @GAMB_Roof_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GAMB_ROOF_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GAMB_ROOF_WIDTH"); } }
        /// <summary>
        /// @GAMB_Upper_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GAMB_UPPER_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GAMB_UPPER_WIDTH"); } }
        /// <summary>
        /// @GAMB_Waste
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GAMB_WASTE { get { return RC.GetStr("PROJCALCFORMULA_UI_GAMB_WASTE"); } }
        /// <summary>
        /// @GAMB_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GAMB_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GAMB_WIDTH"); } }
        /// <summary>
        /// @GRF_Bundle
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_BUNDLE { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_BUNDLE"); } }
        /// <summary>
        /// @GRF_Roof1_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF1_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF1_LENGTH"); } }
        /// <summary>
        /// @GRF_Roof1_Rise
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF1_RISE { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF1_RISE"); } }
        /// <summary>
        /// @GRF_Roof1_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF1_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF1_WIDTH"); } }
        /// <summary>
        /// @GRF_Roof2_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF2_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF2_LENGTH"); } }
        /// <summary>
        /// @GRF_Roof2_Rise
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF2_RISE { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF2_RISE"); } }
        /// <summary>
        /// @GRF_Roof2_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF2_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF2_WIDTH"); } }
        /// <summary>
        /// @GRF_Roof3_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF3_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF3_LENGTH"); } }
        /// <summary>
        /// @GRF_Roof3_Rise
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF3_RISE { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF3_RISE"); } }
        /// <summary>
        /// @GRF_Roof3_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_ROOF3_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_ROOF3_WIDTH"); } }
        /// <summary>
        /// @GRF_Sizes
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF_SIZES { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF_SIZES"); } }
        /// <summary>
        /// @GRF2_Bundle
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_BUNDLE { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_BUNDLE"); } }
        /// <summary>
        /// @GRF2_Roof1_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF1_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF1_LENGTH"); } }
        /// <summary>
        /// @GRF2_Roof1_Rafter_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF1_RAFTER_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF1_RAFTER_LENGTH"); } }
        /// <summary>
        /// @GRF2_Roof2_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF2_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF2_LENGTH"); } }
        /// <summary>
        /// @GRF2_Roof2_Rafter_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF2_RAFTER_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF2_RAFTER_LENGTH"); } }
        /// <summary>
        /// @GRF2_Roof2_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTH"); } }
        /// <summary>
        /// @GRF2_Roof2_Widths
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF2_WIDTHS"); } }
        /// <summary>
        /// @GRF2_Roof3_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF3_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF3_LENGTH"); } }
        /// <summary>
        /// @GRF2_Roof3_Rafter_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF3_RAFTER_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF3_RAFTER_LENGTH"); } }
        /// <summary>
        /// @GRF2_Roof3_Width
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTH"); } }
        /// <summary>
        /// @GRF2_Roof3_Widths
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTHS { get { return RC.GetStr("PROJCALCFORMULA_UI_GRF2_ROOF3_WIDTHS"); } }
        /// <summary>
        /// @GRFW_Bundle
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRFW_BUNDLE { get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_BUNDLE"); } }
        /// <summary>
        /// @GRFW_Rafter1_Length
        /// </summary>
        [NotNull]
        public static string PROJCALCFORMULA_UI_GRFW_RAFTER1_LENGTH { get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_RAFTER1_LENGTH"); } }
    }
}
