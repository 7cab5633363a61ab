/*
 * Exposes named text entries as static members of RS, and each one hands a string literal
 * identical to its own name to RC.GetStr and returns that call's result. Entries that need values
 * are methods that take arg0, and in two cases arg1, and forward them unchanged and in order.
 * Entries that need no values are read-only properties. RS holds no fields here, so calls share no
 * state and may be made in any order. Because RS is a partial class, every name here must also be
 * unique across RS's other parts, or the build fails.
 */
using Core.Sys.NoRes;
using Jalterel.Core.ResourceStrings;

namespace Shared.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The NotNullAttribute marks declare that the result and arg0 are non-null. The body
        /// itself checks nothing and passes arg0 straight to RC.GetStr. The parameter is typed
        /// object, so a value-type argument is boxed: IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE(3)
        /// passes a boxed int 3 after the key.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE", arg0);
        /// <summary>
        /// The literal key and the member name are kept identical by hand. Renaming a member with a
        /// refactoring tool does not change the literal, so the key sent to RC.GetStr would stay
        /// the old name.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_MAKE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_MAKE", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_MODEL([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_MODEL", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER", arg0);
        /// <summary>
        /// Like its neighbours, this takes exactly one argument. The signature is what fixes how
        /// many values reach RC.GetStr with this key, so a caller cannot pass more or fewer without
        /// a compile error.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_OCCUPANCY([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_OCCUPANCY", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_PILES_PIERS_WALLS([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_PILES_PIERS_WALLS", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_RESIDENCY([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_RESIDENCY", arg0);
        /// <summary>
        /// A method with parameters cannot share its name with a property in the same class. Adding
        /// a parameterless form of any IDS_REQ_FLD entry therefore needs a different name, not an
        /// overload-style property.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_SERIAL_NUMBER([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_SERIAL_NUMBER", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_TITLE_VERIFICATION([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_TITLE_VERIFICATION", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_RISK_TYPE_OF_BUILDING([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_RISK_TYPE_OF_BUILDING", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_STATE_CERTIFICATION([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_STATE_CERTIFICATION", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED", arg0);
        /// <summary>
        /// Each IDS_REQ method forwards only the key and arg0. Any work on the argument, such as
        /// turning a date into text, happens at the call site or inside RC.GetStr, not here.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_INITIAL_COV_DATE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_INITIAL_COV_DATE", arg0);
        /// <summary>
        /// IDS_REQ_LIMIT_EMPTY is the only IDS_REQ entry in this file with no parameters, so it is
        /// a property and not a method. As an expression-bodied getter it calls RC.GetStr on every
        /// read. RS caches nothing, so two reads are two separate calls.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_LIMIT_EMPTY => RC.GetStr("IDS_REQ_LIMIT_EMPTY");
        [NotNullAttribute]
        public static string IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_LOSS_REPORTING_ROOF_REPLACEMENT([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_LOSS_REPORTING_ROOF_REPLACEMENT", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_MANAGEMENT_INFORMATION_REVIEW([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_MANAGEMENT_INFORMATION_REVIEW", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_ONSITE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_ONSITE", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_ONSITE_PAYMENT([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_ONSITE_PAYMENT", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_PHONE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_PHONE", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_PL_JURIS([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_PL_JURIS", arg0);
        /// <summary>
        /// IDS_REQ_POLICY, IDS_REQ_POLICY_DATES and IDS_REQ_POLICY_TYPE are three distinct
        /// literals. Each is looked up on its own, and none of them reuses another's result.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_POLICY([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_POLICY", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_POLICY_DATES([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_POLICY_DATES", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_POLICY_TYPE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_POLICY_TYPE", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_PRELIM_RPT_DATE_OF_REPORT([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_PRELIM_RPT_DATE_OF_REPORT", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_PRICE_LIST([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_PRICE_LIST", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_PRINTED_ONSITE([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_PRINTED_ONSITE", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_ROOF_REPLACEMENT([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_ROOF_REPLACEMENT", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_ROOMS_AFFECTED([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_ROOMS_AFFECTED", arg0);
        /// <summary>
        /// IDS_REQ_TIME is one of only two members in this file that take two arguments. They are
        /// forwarded in declaration order: IDS_REQ_TIME(a, b) becomes RC.GetStr("IDS_REQ_TIME", a,
        /// b). Swapping them at a call site swaps their positions in that call.
        /// </summary>
        [NotNullAttribute]
        public static string IDS_REQ_TIME([NotNullAttribute] object arg0, [NotNullAttribute] object arg1) => RC.GetStr("IDS_REQ_TIME", arg0, arg1);
        [NotNullAttribute]
        public static string IDS_REQ_TOL([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_TOL", arg0);
        [NotNullAttribute]
        public static string IDS_REQ_WATER_LOSS([NotNullAttribute] object arg0) => RC.GetStr("IDS_REQ_WATER_LOSS", arg0);
        [NotNullAttribute]
        public static string IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE => RC.GetStr("IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE");
        [NotNullAttribute]
        public static string IGNORE => RC.GetStr("IGNORE");
        [NotNullAttribute]
        public static string IGNORE_DEPR_LESS_THAN => RC.GetStr("IGNORE_DEPR_LESS_THAN");
        /// <summary>
        /// IGNORE, IGNORE_DEPR_LESS_THAN and IGNORE_GCOP are separate keys. Sharing a prefix links
        /// nothing between them, and each literal is passed whole.
        /// </summary>
        [NotNullAttribute]
        public static string IGNORE_GCOP => RC.GetStr("IGNORE_GCOP");
        [NotNullAttribute]
        public static string IMAGE_LIBRARY => RC.GetStr("IMAGE_LIBRARY");
        [NotNullAttribute]
        public static string IMAGE_LIMIT_PER_SELECTION_WARNING => RC.GetStr("IMAGE_LIMIT_PER_SELECTION_WARNING");
        [NotNullAttribute]
        public static string IMAGE_LIMIT_WARNING => RC.GetStr("IMAGE_LIMIT_WARNING");
        [NotNullAttribute]
        public static string IMAGE_LIMIT_WARNING_SAVE_FROM_SERVER => RC.GetStr("IMAGE_LIMIT_WARNING_SAVE_FROM_SERVER");
        [NotNullAttribute]
        public static string IMAGE_PREVIEW => RC.GetStr("IMAGE_PREVIEW");
        [NotNullAttribute]
        public static string IMPORT => RC.GetStr("IMPORT");
        /// <summary>
        /// IMPORT_INTO_PARAMETER breaks the run of properties with a single object argument.
        /// Callers must call it with parentheses and a value, unlike IMPORT just above, which is
        /// read as a property.
        /// </summary>
        [NotNullAttribute]
        public static string IMPORT_INTO_PARAMETER([NotNullAttribute] object arg0) => RC.GetStr("IMPORT_INTO_PARAMETER", arg0);
        /// <summary>
        /// This is the second two-argument member. arg0 goes before arg1 in the call to RC.GetStr,
        /// so the caller's argument order decides which value lands in which position after the
        /// key.
        /// </summary>
        [NotNullAttribute]
        public static string IMPORT_PHOTO_PROGRESS_MSG([NotNullAttribute] object arg0, [NotNullAttribute] object arg1) => RC.GetStr("IMPORT_PHOTO_PROGRESS_MSG", arg0, arg1);
        [NotNullAttribute]
        public static string IMPORT_PROPERTY_INSIGHTS_DATA_FOR => RC.GetStr("IMPORT_PROPERTY_INSIGHTS_DATA_FOR");
        [NotNullAttribute]
        public static string IMPORT_SELECTED_PHOTOS => RC.GetStr("IMPORT_SELECTED_PHOTOS");
        [NotNullAttribute]
        public static string IMPORTING_PHOTOS_MSG => RC.GetStr("IMPORTING_PHOTOS_MSG");
        [NotNullAttribute]
        public static string IMPORTING_VIDEO_MSG => RC.GetStr("IMPORTING_VIDEO_MSG");
        [NotNullAttribute]
        public static string IMPRESSUM => RC.GetStr("IMPRESSUM");
        [NotNullAttribute]
        public static string IMPRESSUM_MSG => RC.GetStr("IMPRESSUM_MSG");
        [NotNullAttribute]
        public static string IN_PROGRESS => RC.GetStr("IN_PROGRESS");
        [NotNullAttribute]
        public static string INCEPTION_DATE => RC.GetStr("INCEPTION_DATE");
        [NotNullAttribute]
        public static string INCOMPATIBLE_BROWSER_ERROR => RC.GetStr("INCOMPATIBLE_BROWSER_ERROR");
        [NotNullAttribute]
        public static string INCORRECT_FORMAT => RC.GetStr("INCORRECT_FORMAT");
        [NotNullAttribute]
        public static string INFO => RC.GetStr("INFO");
        [NotNullAttribute]
        public static string INIT_DB_ERROR => RC.GetStr("INIT_DB_ERROR");
        /// <summary>
        /// A property getter cannot take arguments. Any entry here that later needs a value must
        /// become a method, and every caller that reads it as a property must then change to a
        /// call.
        /// </summary>
        [NotNullAttribute]
        public static string INIT_XACTCONTENTS => RC.GetStr("INIT_XACTCONTENTS");
        [NotNullAttribute]
        public static string INITIALIZING => RC.GetStr("INITIALIZING");
        [NotNullAttribute]
        public static string INITIALIZING_APP => RC.GetStr("INITIALIZING_APP");
        [NotNullAttribute]
        public static string INITIALIZING_MAP => RC.GetStr("INITIALIZING_MAP");
        [NotNullAttribute]
        public static string INITIALIZING_PROFILE_SYNC => RC.GetStr("INITIALIZING_PROFILE_SYNC");
        [NotNullAttribute]
        public static string INITIALIZING_SKETCH => RC.GetStr("INITIALIZING_SKETCH");
        [NotNullAttribute]
        public static string INITIALIZING_WORKSPACE => RC.GetStr("INITIALIZING_WORKSPACE");
        [NotNullAttribute]
        public static string INPUT_WALL_LENGTH => RC.GetStr("INPUT_WALL_LENGTH");
        [NotNullAttribute]
        public static string INS_ADM_AGENCY => RC.GetStr("INS_ADM_AGENCY");
        [NotNullAttribute]
        public static string INS_ADM_CLAIM_REP => RC.GetStr("INS_ADM_CLAIM_REP");
        [NotNullAttribute]
        public static string INS_ADM_CONTRACTOR => RC.GetStr("INS_ADM_CONTRACTOR");
        [NotNullAttribute]
        public static string INS_ADM_DATE_APPOINTMENT => RC.GetStr("INS_ADM_DATE_APPOINTMENT");
        [NotNullAttribute]
        public static string INS_ADM_DATE_CONTACTED => RC.GetStr("INS_ADM_DATE_CONTACTED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_CONTENTS_COMPLETED => RC.GetStr("INS_ADM_DATE_CONTENTS_COMPLETED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_ENTERED => RC.GetStr("INS_ADM_DATE_ENTERED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_EST_ASSIGNED => RC.GetStr("INS_ADM_DATE_EST_ASSIGNED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_EST_COMPLETED => RC.GetStr("INS_ADM_DATE_EST_COMPLETED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_INSPECTED => RC.GetStr("INS_ADM_DATE_INSPECTED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_JOB_BEGAN => RC.GetStr("INS_ADM_DATE_JOB_BEGAN");
        [NotNullAttribute]
        public static string INS_ADM_DATE_JOB_COMPLETED => RC.GetStr("INS_ADM_DATE_JOB_COMPLETED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_JOB_CONTRACTED => RC.GetStr("INS_ADM_DATE_JOB_CONTRACTED");
        [NotNullAttribute]
        public static string INS_ADM_DATE_OF_LOSS => RC.GetStr("INS_ADM_DATE_OF_LOSS");
        [NotNullAttribute]
        public static string INS_ADM_DATE_PROJECTED_COMPLETE => RC.GetStr("INS_ADM_DATE_PROJECTED_COMPLETE");
        [NotNullAttribute]
        public static string INS_ADM_DATE_PROJECTED_START => RC.GetStr("INS_ADM_DATE_PROJECTED_START");
        [NotNullAttribute]
        public static string INS_ADM_DATE_RECEIVED => RC.GetStr("INS_ADM_DATE_RECEIVED");
        [NotNullAttribute]
        public static string INS_ADM_ESTIMATOR => RC.GetStr("INS_ADM_ESTIMATOR");
        [NotNullAttribute]
        public static string INS_ADM_INSURER => RC.GetStr("INS_ADM_INSURER");
        [NotNullAttribute]
        public static string INSPECT_AUTO_HIP_ROOF_WASTE_HELP => RC.GetStr("INSPECT_AUTO_HIP_ROOF_WASTE_HELP");
        [NotNullAttribute]
        public static string INSPECTION_PERFORMED => RC.GetStr("INSPECTION_PERFORMED");
        [NotNullAttribute]
        public static string INSPECTION_TYPE_REQUIRED => RC.GetStr("INSPECTION_TYPE_REQUIRED");
        [NotNullAttribute]
        public static string INSTALL_ID_NOT_FOUND => RC.GetStr("INSTALL_ID_NOT_FOUND");
        [NotNullAttribute]
        public static string INSTANCE => RC.GetStr("INSTANCE");
        [NotNullAttribute]
        public static string INSTANCE_CHANGE_PROMPT_MESSAGE => RC.GetStr("INSTANCE_CHANGE_PROMPT_MESSAGE");
        /// <summary>
        /// INSTANCE, INSTANCE_ID and INSTANCE_REQUIRED do not depend on each other. Reading
        /// INSTANCE_ID does not read INSTANCE first.
        /// </summary>
        [NotNullAttribute]
        public static string INSTANCE_ID => RC.GetStr("INSTANCE_ID");
        [NotNullAttribute]
        public static string INSTANCE_REQUIRED => RC.GetStr("INSTANCE_REQUIRED");
        [NotNullAttribute]
        public static string INSTANCES_INVALID_ERROR => RC.GetStr("INSTANCES_INVALID_ERROR");
        [NotNullAttribute]
        public static string INSTANT_ACCESS_FROM_ANYWHERE => RC.GetStr("INSTANT_ACCESS_FROM_ANYWHERE");
        [NotNullAttribute]
        public static string INSTRUCTION_TEXT => RC.GetStr("INSTRUCTION_TEXT");
        [NotNullAttribute]
        public static string INSTRUCTIONS => RC.GetStr("INSTRUCTIONS");
        [NotNullAttribute]
        public static string INSUFFICIENT_CORNERS => RC.GetStr("INSUFFICIENT_CORNERS");
        [NotNullAttribute]
        public static string INSURED => RC.GetStr("INSURED");
        [NotNullAttribute]
        public static string INSURED_INFO => RC.GetStr("INSURED_INFO");
        [NotNullAttribute]
        public static string INTERSECTING_CUBES => RC.GetStr("INTERSECTING_CUBES");
        [NotNullAttribute]
        public static string INTO_EXISTING_PROJECT => RC.GetStr("INTO_EXISTING_PROJECT");
        [NotNullAttribute]
        public static string INTO_NEW_PROJECT => RC.GetStr("INTO_NEW_PROJECT");
        [NotNullAttribute]
        public static string INVALID_EMAIL => RC.GetStr("INVALID_EMAIL");
        [NotNullAttribute]
        public static string INVALID_IP_RANGE => RC.GetStr("INVALID_IP_RANGE");
        /// <summary>
        /// INVALID_IP_RANGE1 passes the literal with the trailing 1 exactly as written. It is a
        /// different key from INVALID_IP_RANGE two lines above, so changing either member leaves
        /// the other's lookup untouched.
        /// </summary>
        [NotNullAttribute]
        public static string INVALID_IP_RANGE1 => RC.GetStr("INVALID_IP_RANGE1");
        [NotNullAttribute]
        public static string INVALID_POSTAL => RC.GetStr("INVALID_POSTAL");
        [NotNullAttribute]
        public static string INVALID_PROFILE_MESSAGE => RC.GetStr("INVALID_PROFILE_MESSAGE");
        [NotNullAttribute]
        public static string INVALID_PROFILE_TITLE => RC.GetStr("INVALID_PROFILE_TITLE");
        [NotNullAttribute]
        public static string INVALID_REQUEST => RC.GetStr("INVALID_REQUEST");
        [NotNullAttribute]
        public static string INVALID_STATUS_COLOR_MAPPING => RC.GetStr("INVALID_STATUS_COLOR_MAPPING");
        [NotNullAttribute]
        public static string INVALID_USER => RC.GetStr("INVALID_USER");
        /// <summary>
        /// INVALID_USER and INVALID_USER_OR_PASSWORD are two independent keys. A caller chooses
        /// between them only by which property it reads.
        /// </summary>
        [NotNullAttribute]
        public static string INVALID_USER_OR_PASSWORD => RC.GetStr("INVALID_USER_OR_PASSWORD");
        [NotNullAttribute]
        public static string ISO_CLAIM_SEARCH => RC.GetStr("ISO_CLAIM_SEARCH");
        [NotNullAttribute]
        public static string ITEM => RC.GetStr("ITEM");
        [NotNullAttribute]
        public static string ITEM_ADDED => RC.GetStr("ITEM_ADDED");
        [NotNullAttribute]
        public static string ITEM_DESCRIPTION => RC.GetStr("ITEM_DESCRIPTION");
        [NotNullAttribute]
        public static string ITEM_DETAIL => RC.GetStr("ITEM_DETAIL");
        [NotNullAttribute]
        public static string ITEM_DETAIL_AGE_CELL_AGE_OF_ITEM => RC.GetStr("ITEM_DETAIL_AGE_CELL_AGE_OF_ITEM");
        [NotNullAttribute]
        public static string ITEM_DETAIL_AGE_CELL_FROM_YEAR_PURCHASED => RC.GetStr("ITEM_DETAIL_AGE_CELL_FROM_YEAR_PURCHASED");
        [NotNullAttribute]
        public static string ITEM_DETAIL_AGE_CELL_YEARS_OLD => RC.GetStr("ITEM_DETAIL_AGE_CELL_YEARS_OLD");
        [NotNullAttribute]
        public static string ITEM_NOT_IN_PRICE_LIST => RC.GetStr("ITEM_NOT_IN_PRICE_LIST");
        /// <summary>
        /// ITEM_REQUIRES_YOUR_ATTENTION takes no argument. The related ITEMS_REQUIRE_ATTENTION at
        /// the end of the class takes arg0 under a different key, so switching a caller from one to
        /// the other changes both the key and whether a value is passed.
        /// </summary>
        [NotNullAttribute]
        public static string ITEM_REQUIRES_YOUR_ATTENTION => RC.GetStr("ITEM_REQUIRES_YOUR_ATTENTION");
        [NotNullAttribute]
        public static string ITEMIZE_AND_PRICE_CONTENTS => RC.GetStr("ITEMIZE_AND_PRICE_CONTENTS");
        [NotNullAttribute]
        public static string ITEMS => RC.GetStr("ITEMS");
        /// <summary>
        /// From here to the end of the class, every member is a method with exactly one argument.
        /// Each forwards arg0 after its own key and returns RC.GetStr's result directly.
        /// </summary>
        [NotNullAttribute]
        public static string ITEMS_ADDED([NotNullAttribute] object arg0) => RC.GetStr("ITEMS_ADDED", arg0);
        /// <summary>
        /// Each _ERROR method has its own key, distinct from its success counterpart, and takes the
        /// same single argument. A caller passes its value to whichever of the two it calls, and
        /// this class does not choose between them.
        /// </summary>
        [NotNullAttribute]
        public static string ITEMS_ADDED_ERROR([NotNullAttribute] object arg0) => RC.GetStr("ITEMS_ADDED_ERROR", arg0);
        [NotNullAttribute]
        public static string ITEMS_COPIED([NotNullAttribute] object arg0) => RC.GetStr("ITEMS_COPIED", arg0);
        /// <summary>
        /// ITEMS_PASTED and ITEMS_COPIED are separate keys. Each call is independent and keeps no
        /// record of the other.
        /// </summary>
        [NotNullAttribute]
        public static string ITEMS_PASTED([NotNullAttribute] object arg0) => RC.GetStr("ITEMS_PASTED", arg0);
        [NotNullAttribute]
        public static string ITEMS_PASTED_ERROR([NotNullAttribute] object arg0) => RC.GetStr("ITEMS_PASTED_ERROR", arg0);
        /// <summary>
        /// ITEMS_REQUIRE_ATTENTION is the last member of this part of RS. Any entry added after it
        /// must follow the same pattern, a literal equal to its name plus forwarded arguments, so
        /// that its name and key stay the same.
        /// </summary>
        [NotNullAttribute]
        public static string ITEMS_REQUIRE_ATTENTION([NotNullAttribute] object arg0) => RC.GetStr("ITEMS_REQUIRE_ATTENTION", arg0);
    }
}
