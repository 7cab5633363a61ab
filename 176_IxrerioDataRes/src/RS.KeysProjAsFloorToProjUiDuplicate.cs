/*
 * Exposes named text entries as static members of RS, each of which passes a fixed string key to
 * RC.GetStr and returns that result unchanged. Entries that take no values are read-only
 * properties. Entries that take values are methods whose Object arguments are forwarded to
 * RC.GetStr after the key, in the order they are declared. No state is kept here: every property
 * read and every method call makes a fresh RC.GetStr call, so nothing is cached between reads. For
 * most members the key is the member name spelled exactly. Where a key holds a character that an
 * identifier can't, the member name differs, and only the quoted key decides which entry is
 * fetched.
 */
using Core.Sys;

using System;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The [NotNull] on each return declares to callers and analysis tools that the string
        /// handed back is not null. The getter adds no check of its own, so that promise rests on
        /// what RC.GetStr returns. Because these members are properties and not const fields,
        /// PROJ_AS_FLOOR_FRAMING can't appear in an attribute argument, a case label or a default
        /// parameter value, which C# limits to compile-time constants.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_FLOOR_FRAMING
        {
            // The key literal selects the entry, not the property name. Renaming
            // PROJ_AS_FLOOR_FRAMING leaves the lookup intact, while a typo inside the quotes still
            // compiles and asks RC.GetStr for a different key.
            get { return RC.GetStr( "PROJ_AS_FLOOR_FRAMING" ); }
        }

        /// <summary>
        /// The trailing underscore belongs to both the method name and the key, so the key sent is
        /// "PROJ_AS_FLOOR_INFO_" with the underscore. Dropping it on only one side would leave the
        /// name and the key out of step. The [NotNull] on arg0 states that callers must pass a
        /// non-null value; nothing in this method enforces it.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_FLOOR_INFO_( [NotNull] Object arg0 )
        {
            // The argument goes to RC.GetStr directly after the key. Its type is Object, which is
            // why the file imports System, so a number, a string or any other value compiles here,
            // and what happens to it is up to RC.GetStr.
            return ( RC.GetStr( "PROJ_AS_FLOOR_INFO_", arg0 ) );
        }

        /// <summary>
        /// This entry takes one argument but has no trailing underscore, unlike PROJ_AS_FLOOR_INFO_
        /// above. Whether a member takes values can't be read from its name and is set only by its
        /// signature.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_FOUNDATION_INFO( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_AS_FOUNDATION_INFO", arg0 ) );
        }

        [NotNull]
        public static string PROJ_AS_FOUNDATION_XPERT
        {
            get { return RC.GetStr( "PROJ_AS_FOUNDATION_XPERT" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_ALL_POINTS
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_ALL_POINTS" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_HT_DIFF
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_HT_DIFF" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_PEAK_DIFF
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_PEAK_DIFF" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_PEAK_HT
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_PEAK_HT" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_PEAK_SHORT_DIFF
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_PEAK_SHORT_DIFF" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_PEAK_TALLER
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_PEAK_TALLER" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_SHORT_END_TALLER
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_SHORT_END_TALLER" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_SHORT_SHORTER
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_SHORT_SHORTER" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_SLOPED_CEIL
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_SLOPED_CEIL" ); }
        }

        /// <summary>
        /// The name and key end in an underscore, yet this is a property with no argument. Callers
        /// read PROJ_AS_FR_WALL_SQ_FOOTAGE_ without parentheses, and only the key reaches
        /// RC.GetStr.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_FR_WALL_SQ_FOOTAGE_
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_SQ_FOOTAGE_" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_WO_HT_EX_WL_HT
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_WO_HT_EX_WL_HT" ); }
        }

        [NotNull]
        public static string PROJ_AS_FR_WALL_WO_WIDTH_EX_LEN
        {
            get { return RC.GetStr( "PROJ_AS_FR_WALL_WO_WIDTH_EX_LEN" ); }
        }

        [NotNull]
        public static string PROJ_AS_FRAMED_WALL_INFO( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_AS_FRAMED_WALL_INFO", arg0 ) );
        }

        [NotNull]
        public static string PROJ_AS_FTG_HAS_LEN_NEEDS_DEPTH
        {
            get { return RC.GetStr( "PROJ_AS_FTG_HAS_LEN_NEEDS_DEPTH" ); }
        }

        [NotNull]
        public static string PROJ_AS_FTG_HAS_LEN_NEEDS_WIDTH
        {
            get { return RC.GetStr( "PROJ_AS_FTG_HAS_LEN_NEEDS_WIDTH" ); }
        }

        [NotNull]
        public static string PROJ_AS_GABLE_ROOF
        {
            get { return RC.GetStr( "PROJ_AS_GABLE_ROOF" ); }
        }

        [NotNull]
        public static string PROJ_AS_GROUPING_ASSEMB_XPERT
        {
            get { return RC.GetStr( "PROJ_AS_GROUPING_ASSEMB_XPERT" ); }
        }

        [NotNull]
        public static string PROJ_AS_HEADER
        {
            get { return RC.GetStr( "PROJ_AS_HEADER" ); }
        }

        [NotNull]
        public static string PROJ_AS_HIP_ROOF
        {
            get { return RC.GetStr( "PROJ_AS_HIP_ROOF" ); }
        }

        [NotNull]
        public static string PROJ_AS_INTERIOR_FOOTING
        {
            get { return RC.GetStr( "PROJ_AS_INTERIOR_FOOTING" ); }
        }

        [NotNull]
        public static string PROJ_AS_INTERSECTING_WALL
        {
            get { return RC.GetStr( "PROJ_AS_INTERSECTING_WALL" ); }
        }

        [NotNull]
        public static string PROJ_AS_LONG_SHORT_SAME
        {
            get { return RC.GetStr( "PROJ_AS_LONG_SHORT_SAME" ); }
        }

        [NotNull]
        public static string PROJ_AS_MIDDLE_LONGER
        {
            get { return RC.GetStr( "PROJ_AS_MIDDLE_LONGER" ); }
        }

        [NotNull]
        public static string PROJ_AS_MONOLITHIC_SLAB
        {
            get { return RC.GetStr( "PROJ_AS_MONOLITHIC_SLAB" ); }
        }

        [NotNull]
        public static string PROJ_AS_NAME_REQ
        {
            get { return RC.GetStr( "PROJ_AS_NAME_REQ" ); }
        }

        [NotNull]
        public static string PROJ_AS_NO_ZEROS
        {
            get { return RC.GetStr( "PROJ_AS_NO_ZEROS" ); }
        }

        [NotNull]
        public static string PROJ_AS_NOT_INSERT
        {
            get { return RC.GetStr( "PROJ_AS_NOT_INSERT" ); }
        }

        [NotNull]
        public static string PROJ_AS_NOT_TRIANGLE
        {
            get { return RC.GetStr( "PROJ_AS_NOT_TRIANGLE" ); }
        }

        /// <summary>
        /// The key sent is "PROJ_AS_OP_INFO_HT_&gt;_HT", while the identifier reads HT_LT_HT,
        /// because '&gt;' can't appear in a C# name. Anything that matches this entry by key text
        /// must use the '&gt;' spelling. Keeping the member name and the key in step is left to
        /// hand edits.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_OP_INFO_HT_LT_HT
        {
            get { return RC.GetStr( "PROJ_AS_OP_INFO_HT_>_HT" ); }
        }

        [NotNull]
        public static string PROJ_AS_OP_INFO_SQ_FOOTAGE
        {
            get { return RC.GetStr( "PROJ_AS_OP_INFO_SQ_FOOTAGE" ); }
        }

        /// <summary>
        /// The same substitution applies here: the name's WIDTH_LT_LN corresponds to WIDTH_&gt;_LN
        /// in the key. The call therefore passes "PROJ_AS_OP_INFO_WIDTH_&gt;_LN", and a search
        /// among keys for the member's own spelling finds nothing.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_OP_INFO_WIDTH_LT_LN
        {
            get { return RC.GetStr( "PROJ_AS_OP_INFO_WIDTH_>_LN" ); }
        }

        /// <summary>
        /// The other PROJ_AS_ members whose names end in INFO or INFO_, such as PROJ_AS_WALL_INFO,
        /// are methods that take one argument. This one is a property, so it is read without
        /// parentheses and forwards only the key.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_OPENING_INFO
        {
            get { return RC.GetStr( "PROJ_AS_OPENING_INFO" ); }
        }

        [NotNull]
        public static string PROJ_AS_PEAKED_WALL_PROBLEM
        {
            get { return RC.GetStr( "PROJ_AS_PEAKED_WALL_PROBLEM" ); }
        }

        [NotNull]
        public static string PROJ_AS_PERIM_HAS_LEN_NEEDS_DEPTH
        {
            get { return RC.GetStr( "PROJ_AS_PERIM_HAS_LEN_NEEDS_DEPTH" ); }
        }

        [NotNull]
        public static string PROJ_AS_PERIM_HAS_LEN_NEEDS_WIDTH
        {
            get { return RC.GetStr( "PROJ_AS_PERIM_HAS_LEN_NEEDS_WIDTH" ); }
        }

        [NotNull]
        public static string PROJ_AS_RECT_ROOF
        {
            get { return RC.GetStr( "PROJ_AS_RECT_ROOF" ); }
        }

        [NotNull]
        public static string PROJ_AS_ROOF_ASSEMB_XPERT
        {
            get { return RC.GetStr( "PROJ_AS_ROOF_ASSEMB_XPERT" ); }
        }

        /// <summary>
        /// This follows the one-argument pattern: arg0 is passed on unchanged after
        /// "PROJ_AS_ROOFING_INFO". A caller that has no value to supply must use a different
        /// member, since this one cannot be called without an argument.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_ROOFING_INFO( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_AS_ROOFING_INFO", arg0 ) );
        }

        [NotNull]
        public static string PROJ_AS_SAVE_CHANGES
        {
            get { return RC.GetStr( "PROJ_AS_SAVE_CHANGES" ); }
        }

        [NotNull]
        public static string PROJ_AS_SHEATHING
        {
            get { return RC.GetStr( "PROJ_AS_SHEATHING" ); }
        }

        [NotNull]
        public static string PROJ_AS_SHORT_END_SAME_AS_TALL_END
        {
            get { return RC.GetStr( "PROJ_AS_SHORT_END_SAME_AS_TALL_END" ); }
        }

        [NotNull]
        public static string PROJ_AS_SHORT_END_TALLER_THAN_TALL_END
        {
            get { return RC.GetStr( "PROJ_AS_SHORT_END_TALLER_THAN_TALL_END" ); }
        }

        [NotNull]
        public static string PROJ_AS_SHORT_LONGER
        {
            get { return RC.GetStr( "PROJ_AS_SHORT_LONGER" ); }
        }

        [NotNull]
        public static string PROJ_AS_SHORT_LONGER_MIDDLE
        {
            get { return RC.GetStr( "PROJ_AS_SHORT_LONGER_MIDDLE" ); }
        }

        [NotNull]
        public static string PROJ_AS_SHORT_TALLER_TALL
        {
            get { return RC.GetStr( "PROJ_AS_SHORT_TALLER_TALL" ); }
        }

        [NotNull]
        public static string PROJ_AS_SLOPED_SAME_HEIGHT
        {
            get { return RC.GetStr( "PROJ_AS_SLOPED_SAME_HEIGHT" ); }
        }

        [NotNull]
        public static string PROJ_AS_SOLIDBLOCKING
        {
            get { return RC.GetStr( "PROJ_AS_SOLIDBLOCKING" ); }
        }

        [NotNull]
        public static string PROJ_AS_SQ_FOOTAGE_GREATER
        {
            get { return RC.GetStr( "PROJ_AS_SQ_FOOTAGE_GREATER" ); }
        }

        [NotNull]
        public static string PROJ_AS_STUD_CENTERS
        {
            get { return RC.GetStr( "PROJ_AS_STUD_CENTERS" ); }
        }

        [NotNull]
        public static string PROJ_AS_SUPPORTING_WALL
        {
            get { return RC.GetStr( "PROJ_AS_SUPPORTING_WALL" ); }
        }

        [NotNull]
        public static string PROJ_AS_TALL_SAME_PEAK
        {
            get { return RC.GetStr( "PROJ_AS_TALL_SAME_PEAK" ); }
        }

        [NotNull]
        public static string PROJ_AS_TRAP_ROOF
        {
            get { return RC.GetStr( "PROJ_AS_TRAP_ROOF" ); }
        }

        [NotNull]
        public static string PROJ_AS_TRI_ROOF
        {
            get { return RC.GetStr( "PROJ_AS_TRI_ROOF" ); }
        }

        [NotNull]
        public static string PROJ_AS_UNDERLAYMENT
        {
            get { return RC.GetStr( "PROJ_AS_UNDERLAYMENT" ); }
        }

        [NotNull]
        public static string PROJ_AS_UNDERLAYMENT_LARGER
        {
            get { return RC.GetStr( "PROJ_AS_UNDERLAYMENT_LARGER" ); }
        }

        /// <summary>
        /// A single Object argument follows the key here as well. A null passed despite the
        /// [NotNull] marking still compiles and reaches RC.GetStr; the annotation only warns in
        /// tools that understand it.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_USED_BEFORE( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_AS_USED_BEFORE", arg0 ) );
        }

        [NotNull]
        public static string PROJ_AS_WALL_HEIGHT
        {
            get { return RC.GetStr( "PROJ_AS_WALL_HEIGHT" ); }
        }

        [NotNull]
        public static string PROJ_AS_WALL_INFO( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_AS_WALL_INFO", arg0 ) );
        }

        [NotNull]
        public static string PROJ_AS_WALL_LENGTH
        {
            get { return RC.GetStr( "PROJ_AS_WALL_LENGTH" ); }
        }

        [NotNull]
        public static string PROJ_AS_WALL_XPERT
        {
            get { return RC.GetStr( "PROJ_AS_WALL_XPERT" ); }
        }

        [NotNull]
        public static string PROJ_AS_WIDTH_LONGER_LENGTH
        {
            get { return RC.GetStr( "PROJ_AS_WIDTH_LONGER_LENGTH" ); }
        }

        [NotNull]
        public static string PROJ_AS_WIN_OPENING
        {
            get { return RC.GetStr( "PROJ_AS_WIN_OPENING" ); }
        }

        /// <summary>
        /// This member and PROJ_AS_WO_WIDTH_LT_WALL_LEN below both map LT in the name to '&gt;' in
        /// the key. Only the literal "PROJ_AS_WO_HEIGHT_&gt;_WALL_HT" is sent, so the property name
        /// has no part in the lookup.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_WO_HEIGHT_LT_WALL_HT
        {
            get { return RC.GetStr( "PROJ_AS_WO_HEIGHT_>_WALL_HT" ); }
        }

        [NotNull]
        public static string PROJ_AS_WO_SQ_FOOTAGE_EXCEEDS
        {
            get { return RC.GetStr( "PROJ_AS_WO_SQ_FOOTAGE_EXCEEDS" ); }
        }

        /// <summary>
        /// The property is reached in code as PROJ_AS_WO_WIDTH_LT_WALL_LEN, but RC.GetStr receives
        /// "PROJ_AS_WO_WIDTH_&gt;_WALL_LEN". Changing either spelling alone does not update the
        /// other.
        /// </summary>
        [NotNull]
        public static string PROJ_AS_WO_WIDTH_LT_WALL_LEN
        {
            get { return RC.GetStr( "PROJ_AS_WO_WIDTH_>_WALL_LEN" ); }
        }

        [NotNull]
        public static string PROJ_AS_XPERT_NOT_FOUND
        {
            get { return RC.GetStr( "PROJ_AS_XPERT_NOT_FOUND" ); }
        }

        /// <summary>
        /// One argument follows the key "PROJ_CEILING_HEIGHT". Because the parameter is Object, a
        /// value of any type is accepted at compile time, so a caller passing the wrong kind of
        /// value gets no compiler error.
        /// </summary>
        [NotNull]
        public static string PROJ_CEILING_HEIGHT( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_CEILING_HEIGHT", arg0 ) );
        }

        [NotNull]
        public static string PROJ_CODE_CONTAINS_SPACE_ERR
        {
            get { return RC.GetStr( "PROJ_CODE_CONTAINS_SPACE_ERR" ); }
        }

        [NotNull]
        public static string PROJ_CODE_INVALID_CHARS_AFTER_FINAL_DASH
        {
            get { return RC.GetStr( "PROJ_CODE_INVALID_CHARS_AFTER_FINAL_DASH" ); }
        }

        [NotNull]
        public static string PROJ_COPY_CANT_COPY_SELF
        {
            get { return RC.GetStr( "PROJ_COPY_CANT_COPY_SELF" ); }
        }

        [NotNull]
        public static string PROJ_COPY_IN_USE
        {
            get { return RC.GetStr( "PROJ_COPY_IN_USE" ); }
        }

        [NotNull]
        public static string PROJ_COPY_NOT_FOUND
        {
            get { return RC.GetStr( "PROJ_COPY_NOT_FOUND" ); }
        }

        [NotNull]
        public static string PROJ_COPY_REPRICE_FROM( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_COPY_REPRICE_FROM", arg0 ) );
        }

        [NotNull]
        public static string PROJ_COPY_UNABLE_TO_OPEN
        {
            get { return RC.GetStr( "PROJ_COPY_UNABLE_TO_OPEN" ); }
        }

        [NotNull]
        public static string PROJ_DATA_TRAN_XNET_NOT_ALLOW
        {
            get { return RC.GetStr( "PROJ_DATA_TRAN_XNET_NOT_ALLOW" ); }
        }

        [NotNull]
        public static string PROJ_DFLT_JURIS_NONE
        {
            get { return RC.GetStr( "PROJ_DFLT_JURIS_NONE" ); }
        }

        [NotNull]
        public static string PROJ_FILTER_BLANK
        {
            get { return RC.GetStr( "PROJ_FILTER_BLANK" ); }
        }

        [NotNull]
        public static string PROJ_FILTER_DATE_EMPTY
        {
            get { return RC.GetStr( "PROJ_FILTER_DATE_EMPTY" ); }
        }

        [NotNull]
        public static string PROJ_FILTER_DATE_TO_BEFORE_DATE_FROM
        {
            get { return RC.GetStr( "PROJ_FILTER_DATE_TO_BEFORE_DATE_FROM" ); }
        }

        /// <summary>
        /// Both this method and PROJ_FILTER_EXISTS_REPLACE below take one argument under distinct
        /// keys. The caller chooses which one to call, and neither calls the other.
        /// </summary>
        [NotNull]
        public static string PROJ_FILTER_EXISTS( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_FILTER_EXISTS", arg0 ) );
        }

        [NotNull]
        public static string PROJ_FILTER_EXISTS_REPLACE( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_FILTER_EXISTS_REPLACE", arg0 ) );
        }

        [NotNull]
        public static string PROJ_FILTER_NONE
        {
            get { return RC.GetStr( "PROJ_FILTER_NONE" ); }
        }

        [NotNull]
        public static string PROJ_FILTER_SMARTLIST
        {
            get { return RC.GetStr( "PROJ_FILTER_SMARTLIST" ); }
        }

        [NotNull]
        public static string PROJ_FILTER_UNABLE_TO_SAVE
        {
            get { return RC.GetStr( "PROJ_FILTER_UNABLE_TO_SAVE" ); }
        }

        [NotNull]
        public static string PROJ_INFO
        {
            get { return RC.GetStr( "PROJ_INFO" ); }
        }

        [NotNull]
        public static string PROJ_INVALID_VALUES
        {
            get { return RC.GetStr( "PROJ_INVALID_VALUES" ); }
        }

        [NotNull]
        public static string PROJ_MAN_CHARTS
        {
            get { return RC.GetStr( "PROJ_MAN_CHARTS" ); }
        }

        [NotNull]
        public static string PROJ_MAN_NO_WORKING_DAYS
        {
            get { return RC.GetStr( "PROJ_MAN_NO_WORKING_DAYS" ); }
        }

        [NotNull]
        public static string PROJ_MAN_PAGE
        {
            get { return RC.GetStr( "PROJ_MAN_PAGE" ); }
        }

        [NotNull]
        public static string PROJ_MAN_RESOURCES
        {
            get { return RC.GetStr( "PROJ_MAN_RESOURCES" ); }
        }

        [NotNull]
        public static string PROJ_MAN_SCHEDULES
        {
            get { return RC.GetStr( "PROJ_MAN_SCHEDULES" ); }
        }

        [NotNull]
        public static string PROJ_MAN_SETUP
        {
            get { return RC.GetStr( "PROJ_MAN_SETUP" ); }
        }

        [NotNull]
        public static string PROJ_MAN_TEMPLATES
        {
            get { return RC.GetStr( "PROJ_MAN_TEMPLATES" ); }
        }

        [NotNull]
        public static string PROJ_OPEN_NO_PRINT
        {
            get { return RC.GetStr( "PROJ_OPEN_NO_PRINT" ); }
        }

        [NotNull]
        public static string PROJ_UI_ADD_CH
        {
            get { return RC.GetStr( "PROJ_UI_ADD_CH" ); }
        }

        [NotNull]
        public static string PROJ_UI_ADD_WALL_INFO
        {
            get { return RC.GetStr( "PROJ_UI_ADD_WALL_INFO" ); }
        }

        /// <summary>
        /// This member shares its stem with the property PROJ_UI_ADD_WALL_INFO just above, but it
        /// is a separate entry under its own key. The property sends only "PROJ_UI_ADD_WALL_INFO",
        /// while this method sends "PROJ_UI_ADD_WALL_INFO_FOR" together with arg0.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_ADD_WALL_INFO_FOR( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_UI_ADD_WALL_INFO_FOR", arg0 ) );
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_ADDRESS_INCOMPLETE
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_ADDRESS_INCOMPLETE" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_AUTHENTICATING
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_AUTHENTICATING" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_CLICK_SET_LOCATION
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_CLICK_SET_LOCATION" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_CONNECTION_FAILED
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_CONNECTION_FAILED" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_DISCLAIMER
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_DISCLAIMER" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_DISCLAIMER_IMAGES_DONT_TRANSFER
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_DISCLAIMER_IMAGES_DONT_TRANSFER" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_DISCLAIMER_LINK_DESC
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_DISCLAIMER_LINK_DESC" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_DOWNLOAD_CANCELLED
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_DOWNLOAD_CANCELLED" ); }
        }

        /// <summary>
        /// Both arguments follow the key in the order written, arg0 first. Because both are typed
        /// Object, swapping them at a call site compiles without error, but RC.GetStr then receives
        /// each value in the other's position.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_AERIAL_DOWNLOAD_PROGRESS( [NotNull] Object arg0, [NotNull] Object arg1 )
        {
            return ( RC.GetStr( "PROJ_UI_AERIAL_DOWNLOAD_PROGRESS", arg0, arg1 ) );
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_DOWNLOAD_LORDEVEX_REG_REQ
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_DOWNLOAD_LORDEVEX_REG_REQ" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_ERROR_LOADING_IMAGES
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_ERROR_LOADING_IMAGES" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_IMPORTED_IMAGES
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_IMPORTED_IMAGES" ); }
        }

        /// <summary>
        /// Nothing ties either slot to a particular value, since both are untyped Object. A caller
        /// holding two numbers, say 40.5 and -74.2, must pass them in the order intended for this
        /// key, because the compiler can't catch a swap.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_AERIAL_LAT_LON( [NotNull] Object arg0, [NotNull] Object arg1 )
        {
            return ( RC.GetStr( "PROJ_UI_AERIAL_LAT_LON", arg0, arg1 ) );
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_LAT_LON_INCOMPLETE
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_LAT_LON_INCOMPLETE" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_NO_CONNECTION
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_NO_CONNECTION" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_PROVIDERS_NOT_AVAILABLE
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_PROVIDERS_NOT_AVAILABLE" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_SAVING_IMAGES
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_SAVING_IMAGES" ); }
        }

        [NotNull]
        public static string PROJ_UI_AERIAL_SEARCHING
        {
            get { return RC.GetStr( "PROJ_UI_AERIAL_SEARCHING" ); }
        }

        [NotNull]
        public static string PROJ_UI_ARCHIVED_PRICELIST_PROFILE
        {
            get { return RC.GetStr( "PROJ_UI_ARCHIVED_PRICELIST_PROFILE" ); }
        }

        [NotNull]
        public static string PROJ_UI_ARCHIVED_PROJECT_MODIFIED
        {
            get { return RC.GetStr( "PROJ_UI_ARCHIVED_PROJECT_MODIFIED" ); }
        }

        [NotNull]
        public static string PROJ_UI_ARCHIVED_PROJECT_NAME
        {
            get { return RC.GetStr( "PROJ_UI_ARCHIVED_PROJECT_NAME" ); }
        }

        [NotNull]
        public static string PROJ_UI_ARCHIVED_PROJECT_PROFILE
        {
            get { return RC.GetStr( "PROJ_UI_ARCHIVED_PROJECT_PROFILE" ); }
        }

        [NotNull]
        public static string PROJ_UI_AREA_MIS_WALLS
        {
            get { return RC.GetStr( "PROJ_UI_AREA_MIS_WALLS" ); }
        }

        [NotNull]
        public static string PROJ_UI_AREA_MIS_WALLS_OPENED
        {
            get { return RC.GetStr( "PROJ_UI_AREA_MIS_WALLS_OPENED" ); }
        }

        /// <summary>
        /// The argument is forwarded as the sole value after the key. This key is
        /// "PROJ_UI_BAD_CATCODE" with no underscore inside CATCODE, unlike the property
        /// PROJ_UI_CAT_CODE further down, so the two spellings name different entries.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_BAD_CATCODE( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_UI_BAD_CATCODE", arg0 ) );
        }

        [NotNull]
        public static string PROJ_UI_BAD_COLOR_SPACE
        {
            get { return RC.GetStr( "PROJ_UI_BAD_COLOR_SPACE" ); }
        }

        [NotNull]
        public static string PROJ_UI_BAD_IMAGE
        {
            get { return RC.GetStr( "PROJ_UI_BAD_IMAGE" ); }
        }

        [NotNull]
        public static string PROJ_UI_CAT_CODE
        {
            get { return RC.GetStr( "PROJ_UI_CAT_CODE" ); }
        }

        [NotNull]
        public static string PROJ_UI_CAT_DESC
        {
            get { return RC.GetStr( "PROJ_UI_CAT_DESC" ); }
        }

        [NotNull]
        public static string PROJ_UI_CATS
        {
            get { return RC.GetStr( "PROJ_UI_CATS" ); }
        }

        [NotNull]
        public static string PROJ_UI_CH_CODE
        {
            get { return RC.GetStr( "PROJ_UI_CH_CODE" ); }
        }

        [NotNull]
        public static string PROJ_UI_CH_NAME
        {
            get { return RC.GetStr( "PROJ_UI_CH_NAME" ); }
        }

        [NotNull]
        public static string PROJ_UI_CLOSE
        {
            get { return RC.GetStr( "PROJ_UI_CLOSE" ); }
        }

        [NotNull]
        public static string PROJ_UI_COUNT
        {
            get { return RC.GetStr( "PROJ_UI_COUNT" ); }
        }

        /// <summary>
        /// arg0 is the only value passed on. Each call does a new RC.GetStr lookup, so calling this
        /// twice with the same argument repeats the work rather than reusing the first result.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_CUR_ITEM( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_UI_CUR_ITEM", arg0 ) );
        }

        [NotNull]
        public static string PROJ_UI_DATA_TRANSFER
        {
            get { return RC.GetStr( "PROJ_UI_DATA_TRANSFER" ); }
        }

        /// <summary>
        /// The same name substitution applies here: the identifier PROJ_UI_DIM_NOT_LT_0 sends the
        /// key "PROJ_UI_DIM_NOT_&gt;_0". The trailing 0 is part of both spellings.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_DIM_NOT_LT_0
        {
            get { return RC.GetStr( "PROJ_UI_DIM_NOT_>_0" ); }
        }

        /// <summary>
        /// This follows the one-argument pattern: the value given as arg0 goes to RC.GetStr with
        /// "PROJ_UI_DUPLICATE_CH", and the result is returned as is, with no trimming or checks
        /// added here.
        /// </summary>
        [NotNull]
        public static string PROJ_UI_DUPLICATE_CH( [NotNull] Object arg0 )
        {
            return ( RC.GetStr( "PROJ_UI_DUPLICATE_CH", arg0 ) );
        }
    }
}
