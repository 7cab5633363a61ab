/*
 * Exposes a fixed set of named strings, each obtained by passing a literal key to RC.GetStr at the
 * moment the member is read. Most members are read-only static properties whose key text matches
 * the member name. A few are static methods that forward one or two object arguments along with
 * the key. RS stores nothing itself, so each read makes a fresh call and no result is kept between
 * reads. The class is static and partial, so it is never instantiated and callers reach every
 * member through the type name.
 */
using Core.Sys.NoRes;

namespace Shared.Res
{
    public static partial class RS
    {
        /// <summary>
        /// A C# identifier cannot start with a digit, so the property gets a leading underscore
        /// while the key passed to RC.GetStr keeps the digit first. Callers write
        /// RS._3D_FORCE_TOUCH_EXPLANATION, but the lookup uses "3D_FORCE_TOUCH_EXPLANATION". Any
        /// new key that starts with a digit needs the same treatment, and the underscore must not
        /// be copied into the literal.
        /// </summary>
        [NotNull] public static string _3D_FORCE_TOUCH_EXPLANATION { get { return RC.GetStr ("3D_FORCE_TOUCH_EXPLANATION"); } }
        /// <summary>
        /// The same underscore rule applies here: the key starts with "3D" and the property name
        /// with "_3D". Because the two texts differ, searching for the key will not find call
        /// sites; search for the underscored name instead.
        /// </summary>
        [NotNull] public static string _3D_FORCE_TOUCH_VERTEX_ANGLE_EXPLANATION { get { return RC.GetStr ("3D_FORCE_TOUCH_VERTEX_ANGLE_EXPLANATION"); } }
        /// <summary>
        /// Key and name are tied only by convention. The literal is what RC.GetStr receives, so
        /// renaming the property leaves the lookup unchanged. Editing the literal changes which
        /// entry is read, even though every caller still compiles.
        /// </summary>
        [NotNull] public static string A_MOBILE_LICENSE { get { return RC.GetStr ("A_MOBILE_LICENSE"); } }
        /// <summary>
        /// As with every property here, there is no setter, so callers cannot assign a different
        /// text through RS. The only way to change what is returned is through what RC.GetStr gives
        /// back for this key.
        /// </summary>
        [NotNull] public static string A_PROFILE_IS_REQUIRED { get { return RC.GetStr ("A_PROFILE_IS_REQUIRED"); } }
        [NotNull] public static string A_PROJECT_NAME_IS_REQUIRED { get { return RC.GetStr ("A_PROJECT_NAME_IS_REQUIRED"); } }
        /// <summary>
        /// Each getter has no backing field, so reading RS.ACCELEROMETER twice calls RC.GetStr
        /// twice. Whatever that call returns at each moment is what the caller sees, and RS itself
        /// never holds an older result.
        /// </summary>
        [NotNull] public static string ACCELEROMETER { get { return RC.GetStr ("ACCELEROMETER"); } }
        [NotNull] public static string ACCEPT { get { return RC.GetStr ("ACCEPT"); } }
        [NotNull] public static string ACCEPT_FAILED { get { return RC.GetStr ("ACCEPT_FAILED"); } }
        [NotNull] public static string ACCOUNT_CONFIRMATION { get { return RC.GetStr ("ACCOUNT_CONFIRMATION"); } }
        [NotNull] public static string ACCOUNT_DISABLED { get { return RC.GetStr ("ACCOUNT_DISABLED"); } }
        [NotNull] public static string ACCOUNT_EXPIRED { get { return RC.GetStr ("ACCOUNT_EXPIRED"); } }
        [NotNull] public static string ACCOUNT_EXPIRED_NO_LONGER_ACTIVE { get { return RC.GetStr ("ACCOUNT_EXPIRED_NO_LONGER_ACTIVE"); } }
        [NotNull] public static string ACCOUNT_LOCKED_MSG { get { return RC.GetStr ("ACCOUNT_LOCKED_MSG"); } }
        [NotNull] public static string ACCOUNT_LOGIN { get { return RC.GetStr ("ACCOUNT_LOGIN"); } }
        [NotNull] public static string ACCOUNT_LOGIN_MESSAGE { get { return RC.GetStr ("ACCOUNT_LOGIN_MESSAGE"); } }
        [NotNull] public static string ACCOUNT_LOGOUT_MESSAGE { get { return RC.GetStr ("ACCOUNT_LOGOUT_MESSAGE"); } }
        [NotNull] public static string ACROSS_ALL_COVERAGES { get { return RC.GetStr ("ACROSS_ALL_COVERAGES"); } }
        [NotNull] public static string ACT { get { return RC.GetStr ("ACT"); } }
        [NotNull] public static string ACTION_ITEM { get { return RC.GetStr ("ACTION_ITEM"); } }
        [NotNull] public static string ACTIONS { get { return RC.GetStr ("ACTIONS"); } }
        [NotNull] public static string ACV { get { return RC.GetStr ("ACV"); } }
        [NotNull] public static string ADD { get { return RC.GetStr ("ADD"); } }
        [NotNull] public static string ADD_A_NEW_TEXT_NOTE { get { return RC.GetStr ("ADD_A_NEW_TEXT_NOTE"); } }
        [NotNull] public static string ADD_A_NEW_VOICE_NOTE { get { return RC.GetStr ("ADD_A_NEW_VOICE_NOTE"); } }
        [NotNull] public static string ADD_ABOVE { get { return RC.GetStr ("ADD_ABOVE"); } }
        [NotNull] public static string ADD_ADDRESS { get { return RC.GetStr ("ADD_ADDRESS"); } }
        [NotNull] public static string ADD_ALBUM { get { return RC.GetStr ("ADD_ALBUM"); } }
        [NotNull] public static string ADD_ANOTHER { get { return RC.GetStr ("ADD_ANOTHER"); } }
        [NotNull] public static string ADD_AT_LEAST_ONE_PROFILE { get { return RC.GetStr ("ADD_AT_LEAST_ONE_PROFILE"); } }
        [NotNull] public static string ADD_BELOW { get { return RC.GetStr ("ADD_BELOW"); } }
        [NotNull] public static string ADD_COMPANY_HEADER { get { return RC.GetStr ("ADD_COMPANY_HEADER"); } }
        [NotNull] public static string ADD_CONTACT { get { return RC.GetStr ("ADD_CONTACT"); } }
        [NotNull] public static string ADD_CONTENTS_BY_FIRST_SELECTING_A_PRICE_LIST { get { return RC.GetStr ("ADD_CONTENTS_BY_FIRST_SELECTING_A_PRICE_LIST"); } }
        [NotNull] public static string ADD_COVERAGE { get { return RC.GetStr ("ADD_COVERAGE"); } }
        [NotNull] public static string ADD_DATE_ON_IMAGES { get { return RC.GetStr ("ADD_DATE_ON_IMAGES"); } }
        [NotNull] public static string ADD_EDIT_STMT { get { return RC.GetStr ("ADD_EDIT_STMT"); } }
        [NotNull] public static string ADD_FOUNDATION_SILL { get { return RC.GetStr ("ADD_FOUNDATION_SILL"); } }
        [NotNull] public static string ADD_ITEM { get { return RC.GetStr ("ADD_ITEM"); } }
        [NotNull] public static string ADD_ITEMS { get { return RC.GetStr ("ADD_ITEMS"); } }
        /// <summary>
        /// Unlike the properties, this member is a method because a property getter cannot take
        /// parameters. arg0 and arg1 are passed after the key in that order, so swapping them at a
        /// call site swaps what RC.GetStr receives. Both are typed object, so any value, including
        /// a boxed number, is accepted. The NotNull attributes are metadata and do not by
        /// themselves stop a null at run time.
        /// </summary>
        [NotNull] public static string ADD_ITEMS_TO_MACRO_QUESTION ([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr ("ADD_ITEMS_TO_MACRO_QUESTION", arg0, arg1); }
        /// <summary>
        /// This name resembles ADD_ITEMS_TO_MACRO_QUESTION above, but it is a separate key read
        /// with no arguments. The two members are unrelated: one is a property and the other a
        /// method, and each passes its own literal.
        /// </summary>
        [NotNull] public static string ADD_ITEMS_TO_SELECTED_FOLDERS { get { return RC.GetStr ("ADD_ITEMS_TO_SELECTED_FOLDERS"); } }
        [NotNull] public static string ADD_LABOR_MINIMUM { get { return RC.GetStr ("ADD_LABOR_MINIMUM"); } }
        [NotNull] public static string ADD_LEVEL { get { return RC.GetStr ("ADD_LEVEL"); } }
        [NotNull] public static string ADD_LEVEL_ROOM_FOLDER { get { return RC.GetStr ("ADD_LEVEL_ROOM_FOLDER"); } }
        [NotNull] public static string ADD_LINE_ITEM { get { return RC.GetStr ("ADD_LINE_ITEM"); } }
        [NotNull] public static string ADD_MEDIA { get { return RC.GetStr ("ADD_MEDIA"); } }
        [NotNull] public static string ADD_MODEL_STATEMENT { get { return RC.GetStr ("ADD_MODEL_STATEMENT"); } }
        [NotNull] public static string ADD_NEW_COVERAGE { get { return RC.GetStr ("ADD_NEW_COVERAGE"); } }
        [NotNull] public static string ADD_NEW_LEVEL { get { return RC.GetStr ("ADD_NEW_LEVEL"); } }
        [NotNull] public static string ADD_NOTE { get { return RC.GetStr ("ADD_NOTE"); } }
        [NotNull] public static string ADD_NOTE_OPTIONAL { get { return RC.GetStr ("ADD_NOTE_OPTIONAL"); } }
        [NotNull] public static string ADD_PHONE { get { return RC.GetStr ("ADD_PHONE"); } }
        [NotNull] public static string ADD_PHOTO_FROM_MSG { get { return RC.GetStr ("ADD_PHOTO_FROM_MSG"); } }
        [NotNull] public static string ADD_SKETCH_DOC { get { return RC.GetStr ("ADD_SKETCH_DOC"); } }
        [NotNull] public static string ADD_SUBLIMIT { get { return RC.GetStr ("ADD_SUBLIMIT"); } }
        [NotNull] public static string ADD_TITLE { get { return RC.GetStr ("ADD_TITLE"); } }
        [NotNull] public static string ADD_TO_EXISTING { get { return RC.GetStr ("ADD_TO_EXISTING"); } }
        [NotNull] public static string ADD_TO_MACRO { get { return RC.GetStr ("ADD_TO_MACRO"); } }
        /// <summary>
        /// This method takes two arguments like ADD_ITEMS_TO_MACRO_QUESTION but reads the key
        /// "ADD_TO_MACRO_QUESTION". It sits beside the argument-free property ADD_TO_MACRO, which
        /// reads a different key. Callers must pick the method form when they have values to
        /// supply.
        /// </summary>
        [NotNull] public static string ADD_TO_MACRO_QUESTION ([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr ("ADD_TO_MACRO_QUESTION", arg0, arg1); }
        [NotNull] public static string ADD_TYPE_OF_LOSS { get { return RC.GetStr ("ADD_TYPE_OF_LOSS"); } }
        [NotNull] public static string ADD_VOICE_NOTE { get { return RC.GetStr ("ADD_VOICE_NOTE"); } }
        [NotNull] public static string ADDED { get { return RC.GetStr ("ADDED"); } }
        [NotNull] public static string ADDED_TO { get { return RC.GetStr ("ADDED_TO"); } }
        [NotNull] public static string ADDING_IMAGES { get { return RC.GetStr ("ADDING_IMAGES"); } }
        [NotNull] public static string ADDING_NEW_PROJECT { get { return RC.GetStr ("ADDING_NEW_PROJECT"); } }
        [NotNull] public static string ADDING_PRICE_LIST_TO_DB { get { return RC.GetStr ("ADDING_PRICE_LIST_TO_DB"); } }
        [NotNull] public static string ADDITIONAL { get { return RC.GetStr ("ADDITIONAL"); } }
        [NotNull] public static string ADDITIONAL_INFO_REQUIRED { get { return RC.GetStr ("ADDITIONAL_INFO_REQUIRED"); } }
        [NotNull] public static string ADDONS { get { return RC.GetStr ("ADDONS"); } }
        [NotNull] public static string ADDRESS { get { return RC.GetStr ("ADDRESS"); } }
        [NotNull] public static string ADDRESS_TYPE { get { return RC.GetStr ("ADDRESS_TYPE"); } }
        [NotNull] public static string ADDRESS_TYPE_BILLING { get { return RC.GetStr ("ADDRESS_TYPE_BILLING"); } }
        [NotNull] public static string ADDRESS_TYPE_BUSINESS { get { return RC.GetStr ("ADDRESS_TYPE_BUSINESS"); } }
        [NotNull] public static string ADDRESS_TYPE_HOME { get { return RC.GetStr ("ADDRESS_TYPE_HOME"); } }
        [NotNull] public static string ADDRESS_TYPE_MAILING { get { return RC.GetStr ("ADDRESS_TYPE_MAILING"); } }
        [NotNull] public static string ADDRESS_TYPE_PROPERTY { get { return RC.GetStr ("ADDRESS_TYPE_PROPERTY"); } }
        [NotNull] public static string ADDRESS_TYPE_RISK { get { return RC.GetStr ("ADDRESS_TYPE_RISK"); } }
        [NotNull] public static string ADDRESS_XACTNET_MAIN { get { return RC.GetStr ("ADDRESS_XACTNET_MAIN"); } }
        [NotNull] public static string ADJUSTED_AMOUNT { get { return RC.GetStr ("ADJUSTED_AMOUNT"); } }
        [NotNull] public static string ADJUSTER_FCN { get { return RC.GetStr ("ADJUSTER_FCN"); } }
        [NotNull] public static string ADJUSTER_FILE_NUMBER { get { return RC.GetStr ("ADJUSTER_FILE_NUMBER"); } }
        [NotNull] public static string ADJUSTER_NUMBER { get { return RC.GetStr ("ADJUSTER_NUMBER"); } }
        [NotNull] public static string ADJUSTING_COMPANY { get { return RC.GetStr ("ADJUSTING_COMPANY"); } }
        /// <summary>
        /// Digits are allowed after the first character of an identifier, so unlike
        /// _3D_FORCE_TOUCH_EXPLANATION this name needs no underscore prefix and matches its key
        /// exactly.
        /// </summary>
        [NotNull] public static string ADM_30_WORKING_DAYS { get { return RC.GetStr ("ADM_30_WORKING_DAYS"); } }
        [NotNull] public static string ADM_500_PERSON_DAYS { get { return RC.GetStr ("ADM_500_PERSON_DAYS"); } }
        [NotNull] public static string ADM_ADDRESS { get { return RC.GetStr ("ADM_ADDRESS"); } }
        [NotNull] public static string ADM_AGENCY { get { return RC.GetStr ("ADM_AGENCY"); } }
        [NotNull] public static string ADM_CLAIM_REP { get { return RC.GetStr ("ADM_CLAIM_REP"); } }
        [NotNull] public static string ADM_CONTRACTOR { get { return RC.GetStr ("ADM_CONTRACTOR"); } }
        [NotNull] public static string ADM_DATE_ASSIGNED { get { return RC.GetStr ("ADM_DATE_ASSIGNED"); } }
        [NotNull] public static string ADM_DATE_CONTACTED { get { return RC.GetStr ("ADM_DATE_CONTACTED"); } }
        [NotNull] public static string ADM_DATE_CONTENTS_COMPLETED { get { return RC.GetStr ("ADM_DATE_CONTENTS_COMPLETED"); } }
        [NotNull] public static string ADM_DATE_ENTERED { get { return RC.GetStr ("ADM_DATE_ENTERED"); } }
        [NotNull] public static string ADM_DATE_INSPECTED { get { return RC.GetStr ("ADM_DATE_INSPECTED"); } }
        [NotNull] public static string ADM_DATE_OF_LOSS { get { return RC.GetStr ("ADM_DATE_OF_LOSS"); } }
        [NotNull] public static string ADM_DATE_PROJECTED_COMPLETE { get { return RC.GetStr ("ADM_DATE_PROJECTED_COMPLETE"); } }
        [NotNull] public static string ADM_DATE_PROJECTED_START { get { return RC.GetStr ("ADM_DATE_PROJECTED_START"); } }
        [NotNull] public static string ADM_DATE_RECEIVED { get { return RC.GetStr ("ADM_DATE_RECEIVED"); } }
        [NotNull] public static string ADM_DENIAL_NOTES { get { return RC.GetStr ("ADM_DENIAL_NOTES"); } }
        [NotNull] public static string ADM_DENIAL_OPTION { get { return RC.GetStr ("ADM_DENIAL_OPTION"); } }
        [NotNull] public static string ADM_EMAIL { get { return RC.GetStr ("ADM_EMAIL"); } }
        [NotNull] public static string ADM_ESTIMATED_ONSITE { get { return RC.GetStr ("ADM_ESTIMATED_ONSITE"); } }
        [NotNull] public static string ADM_ESTIMATOR { get { return RC.GetStr ("ADM_ESTIMATOR"); } }
        [NotNull] public static string ADM_FIRST_NAME { get { return RC.GetStr ("ADM_FIRST_NAME"); } }
        [NotNull] public static string ADM_ONSITE { get { return RC.GetStr ("ADM_ONSITE"); } }
        [NotNull] public static string ADM_ONSITE_PAYMENT { get { return RC.GetStr ("ADM_ONSITE_PAYMENT"); } }
        [NotNull] public static string ADM_PHONE { get { return RC.GetStr ("ADM_PHONE"); } }
        [NotNull] public static string ADM_PRINTED_ONSITE { get { return RC.GetStr ("ADM_PRINTED_ONSITE"); } }
        [NotNull] public static string ADM_REFERENCE { get { return RC.GetStr ("ADM_REFERENCE"); } }
        [NotNull] public static string ADM_ROOMS_AFFECTED { get { return RC.GetStr ("ADM_ROOMS_AFFECTED"); } }
        [NotNull] public static string ADM_WATER_LOSS_CAT { get { return RC.GetStr ("ADM_WATER_LOSS_CAT"); } }
        [NotNull] public static string ADMIN { get { return RC.GetStr ("ADMIN"); } }
        [NotNull] public static string ADVANCED { get { return RC.GetStr ("ADVANCED"); } }
        [NotNull] public static string ADVANCED_OPTIONS { get { return RC.GetStr ("ADVANCED_OPTIONS"); } }
        [NotNull] public static string AERIAL_IMAGERY { get { return RC.GetStr ("AERIAL_IMAGERY"); } }
        /// <summary>
        /// This is the single-argument form: the key and arg0 go to RC.GetStr together, whereas the
        /// argument-free properties pass only the key. Turning this member into a property would
        /// drop arg0 from the call, so every caller would lose the value it supplies.
        /// </summary>
        [NotNull] public static string AFTER_TOTAL ([NotNull] object arg0) { return RC.GetStr ("AFTER_TOTAL", arg0); }
        [NotNull] public static string AGE_FROM_DATE_PURCHACED { get { return RC.GetStr ("AGE_FROM_DATE_PURCHACED"); } }
        [NotNull] public static string AGE_IN_YEARS { get { return RC.GetStr ("AGE_IN_YEARS"); } }
        [NotNull] public static string AGENCY { get { return RC.GetStr ("AGENCY"); } }
        [NotNull] public static string AGGREGATE { get { return RC.GetStr ("AGGREGATE"); } }
        [NotNull] public static string AGREEMENT_LINK { get { return RC.GetStr ("AGREEMENT_LINK"); } }
        [NotNull] public static string AIM_AT_TARGET { get { return RC.GetStr ("AIM_AT_TARGET"); } }
        [NotNull] public static string ALBUM { get { return RC.GetStr ("ALBUM"); } }
        [NotNull] public static string ALBUM_NAME { get { return RC.GetStr ("ALBUM_NAME"); } }
        [NotNull] public static string ALBUMS { get { return RC.GetStr ("ALBUMS"); } }
        [NotNull] public static string ALGORITHM_FLOORING_HOLE { get { return RC.GetStr ("ALGORITHM_FLOORING_HOLE"); } }
        [NotNull] public static string ALL_EXTERIOR { get { return RC.GetStr ("ALL_EXTERIOR"); } }
        [NotNull] public static string ALL_INTERIOR { get { return RC.GetStr ("ALL_INTERIOR"); } }
        [NotNull] public static string ALL_LEVELS { get { return RC.GetStr ("ALL_LEVELS"); } }
        [NotNull] public static string ALL_PHOTOS { get { return RC.GetStr ("ALL_PHOTOS"); } }
        [NotNull] public static string ALL_PROJECTS { get { return RC.GetStr ("ALL_PROJECTS"); } }
        [NotNull] public static string ALL_USER { get { return RC.GetStr ("ALL_USER"); } }
        [NotNull] public static string ALL_VIDEOS { get { return RC.GetStr ("ALL_VIDEOS"); } }
        [NotNull] public static string ALREADY_REGISTERED { get { return RC.GetStr ("ALREADY_REGISTERED"); } }
        /// <summary>
        /// The property name and key match character for character even when long. The literal is
        /// passed exactly as written, so any change to it, including letter case, changes the
        /// string sent to RC.GetStr.
        /// </summary>
        [NotNull] public static string AN_ISSUE_RELATED_TO_YOUR_COMPANYS_SECURITY_SETTINGS { get { return RC.GetStr ("AN_ISSUE_RELATED_TO_YOUR_COMPANYS_SECURITY_SETTINGS"); } }
        [NotNull] public static string AN_ONLINE_INSTANCE { get { return RC.GetStr ("AN_ONLINE_INSTANCE"); } }
        [NotNull] public static string AN_FENDANEX_ID { get { return RC.GetStr ("AN_FENDANEX_ID"); } }
        [NotNull] public static string ANNOTATED_IMAGE_MODIFIED { get { return RC.GetStr ("ANNOTATED_IMAGE_MODIFIED"); } }
        [NotNull] public static string ANNOTATION { get { return RC.GetStr ("ANNOTATION"); } }
        [NotNull] public static string ANNOTATIONS { get { return RC.GetStr ("ANNOTATIONS"); } }
        [NotNull] public static string ANSWER_CENTER { get { return RC.GetStr ("ANSWER_CENTER"); } }
        [NotNull] public static string APP_UPDATES { get { return RC.GetStr ("APP_UPDATES"); } }
        [NotNull] public static string APPLY { get { return RC.GetStr ("APPLY"); } }
        [NotNull] public static string APPLY_DEDUCTIBLE { get { return RC.GetStr ("APPLY_DEDUCTIBLE"); } }
        [NotNull] public static string APPLY_FACTOR { get { return RC.GetStr ("APPLY_FACTOR"); } }
        [NotNull] public static string APPLY_ITEM_DETAIL_CHANGE_TO_THIS_ITEM { get { return RC.GetStr ("APPLY_ITEM_DETAIL_CHANGE_TO_THIS_ITEM"); } }
        [NotNull] public static string APPLY_LIMITS { get { return RC.GetStr ("APPLY_LIMITS"); } }
        [NotNull] public static string APPLY_MACRO { get { return RC.GetStr ("APPLY_MACRO"); } }
        /// <summary>
        /// Whatever the caller passes as arg0 is forwarded unchanged with the key
        /// "APPLY_MACRO_DESCRIPTION". The property APPLY_MACRO on the line above reads a different
        /// key and takes nothing, so the two are not interchangeable.
        /// </summary>
        [NotNull] public static string APPLY_MACRO_DESCRIPTION ([NotNull] object arg0) { return RC.GetStr ("APPLY_MACRO_DESCRIPTION", arg0); }
        [NotNull] public static string APPLY_O_AND_P { get { return RC.GetStr ("APPLY_O_AND_P"); } }
        [NotNull] public static string APPLY_SPACE { get { return RC.GetStr ("APPLY_SPACE"); } }
        [NotNull] public static string APPLY_TO { get { return RC.GetStr ("APPLY_TO"); } }
        [NotNull] public static string APRIL { get { return RC.GetStr ("APRIL"); } }
        [NotNull] public static string ARCHIVE_VALUATION_FAILED { get { return RC.GetStr ("ARCHIVE_VALUATION_FAILED"); } }
        [NotNull] public static string AREA { get { return RC.GetStr ("AREA"); } }
        [NotNull] public static string AREAS_ROOMS { get { return RC.GetStr ("AREAS_ROOMS"); } }
        [NotNull] public static string ASCENDING { get { return RC.GetStr ("ASCENDING"); } }
        [NotNull] public static string ASK_A_QUESTION { get { return RC.GetStr ("ASK_A_QUESTION"); } }
        [NotNull] public static string ASK_TO_CANCEL { get { return RC.GetStr ("ASK_TO_CANCEL"); } }
        [NotNull] public static string ASSIGNMENT { get { return RC.GetStr ("ASSIGNMENT"); } }
        [NotNull] public static string ASSIGNMENT_NOT_FOUND { get { return RC.GetStr ("ASSIGNMENT_NOT_FOUND"); } }
        /// <summary>
        /// The trailing 2 is part of the key, so this reads a different entry from
        /// ASSIGNMENT_NOT_FOUND above. The two members are independent, and changing one leaves the
        /// other as it is.
        /// </summary>
        [NotNull] public static string ASSIGNMENT_NOT_FOUND2 { get { return RC.GetStr ("ASSIGNMENT_NOT_FOUND2"); } }
        [NotNull] public static string ASSIGNMENT_TYPE { get { return RC.GetStr ("ASSIGNMENT_TYPE"); } }
        [NotNull] public static string ASSIGNMENT_UPDATE { get { return RC.GetStr ("ASSIGNMENT_UPDATE"); } }
        [NotNull] public static string ASSIGNMENTS { get { return RC.GetStr ("ASSIGNMENTS"); } }
        [NotNull] public static string ATTACH_ESTIMATE_ITEMS { get { return RC.GetStr ("ATTACH_ESTIMATE_ITEMS"); } }
        /// <summary>
        /// A new member follows the same template. Use a static read-only property whose literal
        /// key matches the name, or a method with object parameters if the entry needs values. Put
        /// NotNull on the return and on each parameter, as the existing members do.
        /// </summary>
        [NotNull] public static string ATTACHMENTS { get { return RC.GetStr ("ATTACHMENTS"); } }
    }
}
