/*
 * Gives each text entry a static member on RS that hands one fixed string key to RC.GetStr and
 * returns the result unchanged. Entries that need no values are read-only properties. Entries that
 * take values are methods that pass the key first, then their one or two Object arguments in
 * declared order. The class keeps no state and needs no call order: every read or call goes to
 * RC.GetStr again. The quoted key, not the member name, decides what is asked for, so renaming a
 * member leaves the lookup alone while editing a key string changes it.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// NotNull on the return is only a declaration. No member in this class tests what
        /// RC.GetStr hands back, so the promise rests entirely on RC.GetStr and not on anything
        /// done here.
        /// </summary>
        [NotNull]
        public static String QR_RESET_ROOM_QUESTION
        {
            // The key is passed exactly as written, case and underscores included. Here it matches
            // the property name character for character, as it does for most members below, but
            // that match is a habit of the code, not a rule it enforces.
            get { return RC.GetStr("QR_RESET_ROOM_QUESTION"); }            
        }
        
        [NotNull]
        public static String QR_SALES_TAX_MODIFICATION
        {
            get { return RC.GetStr("QR_SALES_TAX_MODIFICATION"); }            
        }
        
        [NotNull]
        public static String QR_TOTAL_CHANGES
        {
            // Each read is a fresh call, because nothing is cached in this class: reading
            // QR_TOTAL_CHANGES twice calls RC.GetStr twice. A caller that needs the text many
            // times in a loop can keep the first result in a local.
            get { return RC.GetStr("QR_TOTAL_CHANGES"); }            
        }
        
        [NotNull]
        public static String QR_TOTAL_ERROR_PERCENT
        {
            // This key contains a percent sign, which a C# identifier cannot hold, so the property
            // spells it PERCENT while the key keeps the sign. Changing the key to match the
            // property name would make this property ask for a different key.
            get { return RC.GetStr("QR_TOTAL_ERROR_%"); }            
        }
        
        [NotNull]
        public static String QR_TOTAL_EST_ORIGINAL
        {
            get { return RC.GetStr("QR_TOTAL_EST_ORIGINAL"); }            
        }
        
        [NotNull]
        public static String QR_TOTAL_OVERWRITES
        {
            get { return RC.GetStr("QR_TOTAL_OVERWRITES"); }            
        }
        
        [NotNull]
        public static String QR_TOTAL_UNDERWRITES
        {
            get { return RC.GetStr("QR_TOTAL_UNDERWRITES"); }            
        }
        
        [NotNull]
        public static String QR_WIZARD_TITLE
        {
            get { return RC.GetStr("QR_WIZARD_TITLE"); }            
        }
        
        [NotNull]
        public static String QUALIFIED
        {
            get { return RC.GetStr("QUALIFIED"); }            
        }
        
        [NotNull]
        public static String QUALIFY_RESOURCE
        {
            // Keys are compared as whole strings. QUALIFIED and QUALIFY_RESOURCE share a stem but
            // are two separate lookups, and nothing here derives one from the other.
            get { return RC.GetStr("QUALIFY_RESOURCE"); }            
        }
        
        [NotNull]
        public static String QUALITY_REVIEW_ABBREV
        {
            get { return RC.GetStr("QUALITY_REVIEW_ABBREV"); }            
        }
        
        [NotNull]
        public static String QUANTITY_LABEL
        {
            get { return RC.GetStr("QUANTITY_LABEL"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_ADD_ITEM_INFO_NOTE
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_ADD_ITEM_INFO_NOTE"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_ITEM_SCENE
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_ITEM_SCENE"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_LINE_ITEM_ATTACH
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_LINE_ITEM_ATTACH"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_LINPAD_ALWAYS_SHOW
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_LINPAD_ALWAYS_SHOW"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_SUMMARY_EDIT
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_SUMMARY_EDIT"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_TICK_SHEET
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_TICK_SHEET"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_MENU_VIEW_ITEM_INFO
        {
            get { return RC.GetStr("QUICK_ENTRY_MENU_VIEW_ITEM_INFO"); }            
        }
        
        [NotNull]
        public static String QUICK_ENTRY_UNDO_NON_XPERT
        {
            get { return RC.GetStr("QUICK_ENTRY_UNDO_NON_XPERT"); }            
        }
        
        [NotNull]
        public static String QUICKCOPY
        {
            // QUICKCOPY, QUICKCOPY_COMPLETE and the QUICKCOPY_PROJECT_CREATED method below use
            // three distinct keys. Sharing a prefix links them in no way in this code.
            get { return RC.GetStr("QUICKCOPY"); }            
        }
        
        [NotNull]
        public static String QUICKCOPY_COMPLETE
        {
            get { return RC.GetStr("QUICKCOPY_COMPLETE"); }            
        }
        
        /// <summary>
        /// Unlike the properties, this entry takes values. arg0 and arg1 follow the key in that
        /// order, so swapping them at a call site swaps where each value is placed in the call to
        /// RC.GetStr. Both parameters are Object, so an int or other value type is boxed on the way
        /// in.
        /// </summary>
        [NotNull]
        public static String QUICKCOPY_PROJECT_CREATED([NotNull] Object arg0, [NotNull] Object arg1)
        {
            // The arguments are forwarded as received. No null test or conversion happens first;
            // the NotNull marks on the parameters state an expectation but change nothing in this
            // method.
            return RC.GetStr("QUICKCOPY_PROJECT_CREATED",arg0,arg1);
            
        }
        
        [NotNull]
        public static String RAFTER_CENTERS
        {
            get { return RC.GetStr("RAFTER_CENTERS"); }            
        }
        
        [NotNull]
        public static String RAFTER_CENTERS_LABEL
        {
            get { return RC.GetStr("RAFTER_CENTERS_LABEL"); }            
        }
        
        [NotNull]
        public static String RAFTER_LENGTH_LABEL
        {
            get { return RC.GetStr("RAFTER_LENGTH_LABEL"); }            
        }
        
        [NotNull]
        public static String RAFTER_WIDTH
        {
            get { return RC.GetStr("RAFTER_WIDTH"); }            
        }
        
        [NotNull]
        public static String RAFTER_WIDTH_LABEL
        {
            get { return RC.GetStr("RAFTER_WIDTH_LABEL"); }            
        }
        
        [NotNull]
        public static String RAILING_SHOE
        {
            get { return RC.GetStr("RAILING_SHOE"); }            
        }
        
        [NotNull]
        public static String RAILING_WALL_CAP
        {
            get { return RC.GetStr("RAILING_WALL_CAP"); }            
        }
        
        [NotNull]
        public static String RC_COV_HELP
        {
            get { return RC.GetStr("RC_COV_HELP"); }            
        }
        
        [NotNull]
        public static String RC_PROOF_OF_LOSS_REPORT
        {
            get { return RC.GetStr("RC_PROOF_OF_LOSS_REPORT"); }            
        }
        
        [NotNull]
        public static String RCD_EMAIL
        {
            // RCD_EMAIL, RCD_FAX, RCD_PHONE and RCD_XAN are four independent properties with four
            // keys. Adding another entry means writing one more property in the same one-line form
            // with its own key string.
            get { return RC.GetStr("RCD_EMAIL"); }            
        }
        
        [NotNull]
        public static String RCD_FAX
        {
            get { return RC.GetStr("RCD_FAX"); }            
        }
        
        [NotNull]
        public static String RCD_PHONE
        {
            get { return RC.GetStr("RCD_PHONE"); }            
        }
        
        [NotNull]
        public static String RCD_XAN
        {
            get { return RC.GetStr("RCD_XAN"); }            
        }
        
        [NotNull]
        public static String READ_ONLY_PL([NotNull] Object arg0)
        {
            // A single value follows the key. Calling RC.GetStr with the key alone, as the
            // properties do, would pass no value for this entry.
            return RC.GetStr("READ_ONLY_PL",arg0);
            
        }
        
        [NotNull]
        public static String READING_SMARTOBJECT
        {
            get { return RC.GetStr("READING_SMARTOBJECT"); }            
        }
        
        [NotNull]
        public static String REAL_TIME_TRAINING
        {
            get { return RC.GetStr("REAL_TIME_TRAINING"); }            
        }
        
        [NotNull]
        public static String REALLY_WANT_TO_UNINSTALL_NETWORK
        {
            get { return RC.GetStr("REALLY_WANT_TO_UNINSTALL_NETWORK"); }            
        }
        
        /// <summary>
        /// REASON is a method, not a property, so callers must write parentheses and supply a
        /// value. Turning any entry from property to method or back breaks every call site at
        /// compile time, which makes such changes easy to find but never silent.
        /// </summary>
        [NotNull]
        public static String REASON([NotNull] Object arg0)
        {
            return RC.GetStr("REASON",arg0);
            
        }
        
        [NotNull]
        public static String RECEIPT_AMOUNT
        {
            get { return RC.GetStr("RECEIPT_AMOUNT"); }            
        }
        
        [NotNull]
        public static String RECENT_PROJECTS
        {
            get { return RC.GetStr("RECENT_PROJECTS"); }            
        }
        
        [NotNull]
        public static String RECESSED_CEILING_LENGTH_LABEL
        {
            get { return RC.GetStr("RECESSED_CEILING_LENGTH_LABEL"); }            
        }
        
        [NotNull]
        public static String RECESSED_CEILING_WIDTH_LABEL
        {
            get { return RC.GetStr("RECESSED_CEILING_WIDTH_LABEL"); }            
        }
        
        [NotNull]
        public static String RECORD_ONLY
        {
            get { return RC.GetStr("RECORD_ONLY"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENT
        {
            // RECORD_PAYMENT here, and RECORD_PAYMENTS_RECORD_PAYMENT and
            // RECORD_PAYMENTS_RECORD_PAYMENTS further down, are three near-identical keys. Picking
            // the wrong property still compiles but fetches a different entry.
            get { return RC.GetStr("RECORD_PAYMENT"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_ACV_PAYMENT_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_ACV_PAYMENT_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_CANCEL
        {
            get { return RC.GetStr("RECORD_PAYMENTS_CANCEL"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_CHECK_NUMBER_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_CHECK_NUMBER_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_COVERAGES_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_COVERAGES_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_DATE_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_DATE_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_DEFERRED_PAYMENT_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_DEFERRED_PAYMENT_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_INCLUDE_INTERNAL_NOTES
        {
            get { return RC.GetStr("RECORD_PAYMENTS_INCLUDE_INTERNAL_NOTES"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_INCLUDE_LINE_ITEM_NOTES
        {
            get { return RC.GetStr("RECORD_PAYMENTS_INCLUDE_LINE_ITEM_NOTES"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_INCLUDE_SYSTEM_NOTES
        {
            get { return RC.GetStr("RECORD_PAYMENTS_INCLUDE_SYSTEM_NOTES"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_NOTES_COMMENTS_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_NOTES_COMMENTS_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_OVERPAYMENT_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_OVERPAYMENT_COLON"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_PAYMENT_PREVIEW
        {
            get { return RC.GetStr("RECORD_PAYMENTS_PAYMENT_PREVIEW"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_RECORD_PAYMENT
        {
            get { return RC.GetStr("RECORD_PAYMENTS_RECORD_PAYMENT"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_RECORD_PAYMENTS
        {
            get { return RC.GetStr("RECORD_PAYMENTS_RECORD_PAYMENTS"); }            
        }
        
        [NotNull]
        public static String RECORD_PAYMENTS_TOTAL_PAYMENT_COLON
        {
            get { return RC.GetStr("RECORD_PAYMENTS_TOTAL_PAYMENT_COLON"); }            
        }
        
        [NotNull]
        public static String RECOVERABLE
        {
            get { return RC.GetStr("RECOVERABLE"); }            
        }
        
        [NotNull]
        public static String RECTANGULAR
        {
            get { return RC.GetStr("RECTANGULAR"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_BUILD_SL
        {
            get { return RC.GetStr("RECYCLE_BIN_BUILD_SL"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_EMPTY
        {
            get { return RC.GetStr("RECYCLE_BIN_EMPTY"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_EMPTY_WARNING
        {
            get { return RC.GetStr("RECYCLE_BIN_EMPTY_WARNING"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_ERROR_LOG_TITLE
        {
            get { return RC.GetStr("RECYCLE_BIN_ERROR_LOG_TITLE"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_MOVE_FAILURE
        {
            get { return RC.GetStr("RECYCLE_BIN_MOVE_FAILURE"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_MOVE_FILES
        {
            get { return RC.GetStr("RECYCLE_BIN_MOVE_FILES"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_MOVE_NEW_LOCATION
        {
            get { return RC.GetStr("RECYCLE_BIN_MOVE_NEW_LOCATION"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_MOVE_SUCCESS
        {
            get { return RC.GetStr("RECYCLE_BIN_MOVE_SUCCESS"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_NONE
        {
            get { return RC.GetStr("RECYCLE_BIN_NONE"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_PATH_FAILURE([NotNull] Object arg0)
        {
            // Like the other RECYCLE_BIN methods that follow, this takes exactly one Object and
            // passes it after its own key. The RECYCLE_BIN properties around it pass the key
            // alone.
            return RC.GetStr("RECYCLE_BIN_PATH_FAILURE",arg0);
            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_RESTORE_ASSIGNMENT([NotNull] Object arg0)
        {
            return RC.GetStr("RECYCLE_BIN_RESTORE_ASSIGNMENT",arg0);
            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_RESTORE_FAILED
        {
            get { return RC.GetStr("RECYCLE_BIN_RESTORE_FAILED"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_RESTORE_NAME_CHANGED([NotNull] Object arg0)
        {
            // The restore entries split by argument count. RECYCLE_BIN_RESTORE_FAILED is a
            // property, while RECYCLE_BIN_RESTORE_NAME_CHANGED and RECYCLE_BIN_RESTORE_SUCCESS
            // each need one value. Code switching between these outcomes must also switch between
            // reading a property and calling a method.
            return RC.GetStr("RECYCLE_BIN_RESTORE_NAME_CHANGED",arg0);
            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_RESTORE_SUCCESS([NotNull] Object arg0)
        {
            return RC.GetStr("RECYCLE_BIN_RESTORE_SUCCESS",arg0);
            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_SELECT_ONE_DELETE
        {
            get { return RC.GetStr("RECYCLE_BIN_SELECT_ONE_DELETE"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_SELECT_ONE_RESTORE
        {
            get { return RC.GetStr("RECYCLE_BIN_SELECT_ONE_RESTORE"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_TITLE
        {
            get { return RC.GetStr("RECYCLE_BIN_TITLE"); }            
        }
        
        [NotNull]
        public static String RECYCLE_BIN_UNABLE_TO_ACCESS
        {
            get { return RC.GetStr("RECYCLE_BIN_UNABLE_TO_ACCESS"); }            
        }
        
        [NotNull]
        public static String REF_SRCH_SELECTED_ROOMS
        {
            // The key holds parentheses, which cannot appear in an identifier, so the property
            // drops them: the key ends in ROOM(S) while the name ends in ROOMS.
            get { return RC.GetStr("REF_SRCH_SELECTED_ROOM(S)"); }            
        }
        
        [NotNull]
        public static String REFER
        {
            get { return RC.GetStr("REFER"); }            
        }
        
        [NotNull]
        public static String REFER_FAILED
        {
            get { return RC.GetStr("REFER_FAILED"); }            
        }
        
        [NotNull]
        public static String REFER_SEND_ANOTHER
        {
            get { return RC.GetStr("REFER_SEND_ANOTHER"); }            
        }
        
        [NotNull]
        public static String REFERENCE
        {
            get { return RC.GetStr("REFERENCE"); }            
        }
        
        [NotNull]
        public static String REFERENCE_SEARCH
        {
            get { return RC.GetStr("REFERENCE_SEARCH"); }            
        }
        
        [NotNull]
        public static String REFERENCE_SEARCH_FOR([NotNull] Object arg0)
        {
            // REFERENCE_SEARCH above is a property and REFERENCE_SEARCH_FOR is a method with its
            // own key. The method does not build on the property's text; each goes to RC.GetStr on
            // its own.
            return RC.GetStr("REFERENCE_SEARCH_FOR",arg0);
            
        }
        
        [NotNull]
        public static String REFERRAL_ASSIGNMENT_CREATED
        {
            get { return RC.GetStr("REFERRAL_ASSIGNMENT_CREATED"); }            
        }
        
        [NotNull]
        public static String REFERRAL_INFORMATION_NOT_FOUND
        {
            get { return RC.GetStr("REFERRAL_INFORMATION_NOT_FOUND"); }            
        }
        
        [NotNull]
        public static String REFINE_BY_BRAND([NotNull] Object arg0)
        {
            return RC.GetStr("REFINE_BY_BRAND",arg0);
            
        }
        
        [NotNull]
        public static String REFINE_BY_PRICE([NotNull] Object arg0, [NotNull] Object arg1)
        {
            // Two values are passed here, in the order arg0 then arg1. REFINE_BY_PRICE_MIN_ONLY
            // below is a separate key taking one value, so a caller holding only one number uses
            // that member, not this one with a placeholder second argument.
            return RC.GetStr("REFINE_BY_PRICE",arg0,arg1);
            
        }
        
        [NotNull]
        public static String REFINE_BY_PRICE_MIN_ONLY([NotNull] Object arg0)
        {
            return RC.GetStr("REFINE_BY_PRICE_MIN_ONLY",arg0);
            
        }
        
        [NotNull]
        public static String REFINE_BY_VENDOR([NotNull] Object arg0)
        {
            return RC.GetStr("REFINE_BY_VENDOR",arg0);
            
        }
        
        [NotNull]
        public static String REFINE_PLACEHOLDER
        {
            get { return RC.GetStr("REFINE_PLACEHOLDER"); }            
        }
        
        [NotNull]
        public static String REFINE_RESULTS
        {
            get { return RC.GetStr("REFINE_RESULTS"); }            
        }
        
        [NotNull]
        public static String REFINE_RESULTS_BY_SEARCH
        {
            get { return RC.GetStr("REFINE_RESULTS_BY_SEARCH"); }            
        }
        
        [NotNull]
        public static String REFRESH
        {
            get { return RC.GetStr("REFRESH"); }            
        }
        
        [NotNull]
        public static String REFRESH_FILTER
        {
            get { return RC.GetStr("REFRESH_FILTER"); }            
        }
        
        [NotNull]
        public static String REFRESHING_LANGUAGE
        {
            get { return RC.GetStr("REFRESHING_LANGUAGE"); }            
        }
        
        [NotNull]
        public static String REGION_POSTAL_CODE_RANGE_OVERLAP([NotNull] Object arg0, [NotNull] Object arg1)
        {
            // REGION_POSTAL_CODE_RANGE_OVERLAP and REGION_ZIP_CODE_RANGE_OVERLAP have the same
            // shape of two Object values but different keys. Neither member falls back on the
            // other, so a caller chooses one explicitly.
            return RC.GetStr("REGION_POSTAL_CODE_RANGE_OVERLAP",arg0,arg1);
            
        }
        
        [NotNull]
        public static String REGION_REQUIRES_JALTEREL_26
        {
            // The digits are part of the key and are passed unchanged. The member takes no value,
            // so they are not filled in from anywhere at run time.
            get { return RC.GetStr("REGION_REQUIRES_JALTEREL_26"); }            
        }
        
        [NotNull]
        public static String REGION_ZIP_CODE_RANGE_OVERLAP([NotNull] Object arg0, [NotNull] Object arg1)
        {
            return RC.GetStr("REGION_ZIP_CODE_RANGE_OVERLAP",arg0,arg1);
            
        }
        
        [NotNull]
        public static String REGISTER_WITH_XACTNET
        {
            get { return RC.GetStr("REGISTER_WITH_XACTNET"); }            
        }
        
        [NotNull]
        public static String REGISTER_JALTEREL_TO_INSTALL_PROFILES
        {
            get { return RC.GetStr("REGISTER_JALTEREL_TO_INSTALL_PROFILES"); }            
        }
        
        [NotNull]
        public static String REINF_BLOCK
        {
            get { return RC.GetStr("REINF_BLOCK"); }            
        }
        
        [NotNull]
        public static String REINF_CONCRETE
        {
            get { return RC.GetStr("REINF_CONCRETE"); }            
        }
        
        [NotNull]
        public static String REINF_CONCRETE_SHEAR
        {
            get { return RC.GetStr("REINF_CONCRETE_SHEAR"); }            
        }
        
        [NotNull]
        public static String REINSPECTION_MADE
        {
            get { return RC.GetStr("REINSPECTION_MADE"); }            
        }
        
        [NotNull]
        public static String REINSPECTION_PLUS_REPORT
        {
            get { return RC.GetStr("REINSPECTION_PLUS_REPORT"); }            
        }
        
        [NotNull]
        public static String RELATED_SMART_OBJECTS_REMOVED([NotNull] Object arg0)
        {
            return RC.GetStr("RELATED_SMART_OBJECTS_REMOVED",arg0);
            
        }
        
        [NotNull]
        public static String REMAINING_RC_BENEFITS
        {
            get { return RC.GetStr("REMAINING_RC_BENEFITS"); }            
        }
        
        [NotNull]
        public static String REMIND_ME
        {
            get { return RC.GetStr("REMIND_ME"); }            
        }
        
        [NotNull]
        public static String REMOD_COPY_CLIENT
        {
            get { return RC.GetStr("REMOD_COPY_CLIENT"); }            
        }
        
        [NotNull]
        public static String REMOD_COPY_INSURED
        {
            get { return RC.GetStr("REMOD_COPY_INSURED"); }            
        }
        
        [NotNull]
        public static String REMOTE_PATH_PROMPT
        {
            get { return RC.GetStr("REMOTE_PATH_PROMPT"); }            
        }
        
        [NotNull]
        public static String REMOTE_SERVER
        {
            get { return RC.GetStr("REMOTE_SERVER"); }            
        }
        
        [NotNull]
        public static String REMOTE_SERVER_LOGIN
        {
            get { return RC.GetStr("REMOTE_SERVER_LOGIN"); }            
        }
        
        [NotNull]
        public static String REMOTE_SERVER_PROMPT
        {
            get { return RC.GetStr("REMOTE_SERVER_PROMPT"); }            
        }
        
        [NotNull]
        public static String REMOVE
        {
            get { return RC.GetStr("REMOVE"); }            
        }
        
        [NotNull]
        public static String THUMB_VIEW
        {
            // THUMB_VIEW sits among the REMOVE entries rather than in alphabetical order. Member
            // order in a class has no effect on lookup, which goes by the key alone.
            get { return RC.GetStr("THUMB_VIEW"); }            
        }
        
        [NotNull]
        public static String REMOVE_FROM_LIST
        {
            get { return RC.GetStr("REMOVE_FROM_LIST"); }            
        }
        
        [NotNull]
        public static String REMOVE_ITEMS_FROM_LIST_OPTION
        {
            get { return RC.GetStr("REMOVE_ITEMS_FROM_LIST_OPTION"); }            
        }
        
        [NotNull]
        public static String REMOVE_LBL
        {
            get { return RC.GetStr("REMOVE_LBL"); }            
        }
        
        [NotNull]
        public static String REMOVE_OP
        {
            get { return RC.GetStr("REMOVE_OP"); }            
        }
        
        [NotNull]
        public static String REMOVE_ORIGINAL_DESCRIPTION
        {
            get { return RC.GetStr("REMOVE_ORIGINAL_DESCRIPTION"); }            
        }
        
        [NotNull]
        public static String REMOVE_PAYMENT_TRACKER
        {
            get { return RC.GetStr("REMOVE_PAYMENT_TRACKER"); }            
        }
        
        [NotNull]
        public static String REMOVE_PRICE
        {
            get { return RC.GetStr("REMOVE_PRICE"); }            
        }
        
        [NotNull]
        public static String REMOVE_SAVED_QR_DATA
        {
            get { return RC.GetStr("REMOVE_SAVED_QR_DATA"); }            
        }
        
        [NotNull]
        public static String REMOVE_TEMPORARY_LICENSE
        {
            get { return RC.GetStr("REMOVE_TEMPORARY_LICENSE"); }            
        }
        
        [NotNull]
        public static String REMOVED
        {
            get { return RC.GetStr("REMOVED"); }            
        }
        
        [NotNull]
        public static String REMOVED_AND_REPLACED
        {
            // The key contains an ampersand, which an identifier cannot hold, so the property
            // spells it AND. This is the third member whose name and key differ, after the percent
            // and parentheses cases.
            get { return RC.GetStr("REMOVED_&_REPLACED"); }            
        }
        
        [NotNull]
        public static String REMOVED_PAYMENTS_PRIOR_SUPPLEMENT([NotNull] Object arg0, [NotNull] Object arg1)
        {
            // Two values follow the key in declared order. A call like
            // REMOVED_PAYMENTS_PRIOR_SUPPLEMENT(a, b) passes a first and b second, exactly as
            // received.
            return RC.GetStr("REMOVED_PAYMENTS_PRIOR_SUPPLEMENT",arg0,arg1);
            
        }
        
        [NotNull]
        public static String RENAME
        {
            get { return RC.GetStr("RENAME"); }            
        }
        
        [NotNull]
        public static String RENAMED_TO([NotNull] Object arg0)
        {
            // RENAMED_TO takes one value, while RENAME above is a plain property. The two use
            // different keys and are not derived from each other.
            return RC.GetStr("RENAMED_TO",arg0);
            
        }
        
        [NotNull]
        public static String REP_BY_CONTRACTOR
        {
            get { return RC.GetStr("REP_BY_CONTRACTOR"); }            
        }
        
        [NotNull]
        public static String REP_BY_HOMEOWNER
        {
            get { return RC.GetStr("REP_BY_HOMEOWNER"); }            
        }
        
        [NotNull]
        public static String REP_DATAPARSE_TMPLT_LOAD_ERR
        {
            get { return RC.GetStr("REP_DATAPARSE_TMPLT_LOAD_ERR"); }            
        }
        
        [NotNull]
        public static String REP_DATAPARSE_TOK_EVAL_ERR([NotNull] Object arg0, [NotNull] Object arg1)
        {
            // REP_DATAPARSE_TOK_EVAL_ERR takes two values and REP_DATAPARSE_TOK_LVL_ERR below
            // takes one. REP_DATAPARSE_TMPLT_LOAD_ERR above takes none. Each count is fixed by its
            // signature, so callers cannot pass more or fewer.
            return RC.GetStr("REP_DATAPARSE_TOK_EVAL_ERR",arg0,arg1);
            
        }
        
        [NotNull]
        public static String REP_DATAPARSE_TOK_LVL_ERR([NotNull] Object arg0)
        {
            return RC.GetStr("REP_DATAPARSE_TOK_LVL_ERR",arg0);
            
        }
        
        [NotNull]
        public static String REP_UI_ALL_SEC_POI_FIXED
        {
            get { return RC.GetStr("REP_UI_ALL_SEC_POI_FIXED"); }            
        }
        
        [NotNull]
        public static String REP_UI_ALL_TOK_POI_FIXED
        {
            get { return RC.GetStr("REP_UI_ALL_TOK_POI_FIXED"); }            
        }
        
        [NotNull]
        public static String REP_UI_APP_DB_ERR
        {
            get { return RC.GetStr("REP_UI_APP_DB_ERR"); }            
        }
        
        [NotNull]
        public static String REP_UI_BODY_DEL_WARNING
        {
            get { return RC.GetStr("REP_UI_BODY_DEL_WARNING"); }            
        }
        
        [NotNull]
        public static String REP_UI_CANNOT_SAVE_CHANGES_TO_PERM
        {
            // The REP_UI entries up to here are plain properties. The one after this is the only
            // REP_UI member that takes a value.
            get { return RC.GetStr("REP_UI_CANNOT_SAVE_CHANGES_TO_PERM"); }            
        }
        
        [NotNull]
        public static String REP_UI_CANNOT_SAVE_FIRST_FOOTER_TOO_BIG([NotNull] Object arg0)
        {
            // The single argument is forwarded after the key, as in the other one-value methods.
            // Entries follow the same one-line pattern all the way down, so extending the class
            // means adding members in this form with a new key.
            return RC.GetStr("REP_UI_CANNOT_SAVE_FIRST_FOOTER_TOO_BIG",arg0);
            
        }
        
    }
}
