/*
 * Exposes a run of text keys as static members of the partial class RS. Each parameterless
 * property passes a string literal spelled like its own name to RC.GetStr and returns that call's
 * result unchanged. The three methods do the same, but pass the key together with one
 * caller-supplied argument to a two-argument GetStr. Nothing is cached, stored or shared here, so
 * every read makes a fresh call and no member depends on another or on any call order. The partial
 * modifier lets other declarations of RS add more members to the same class in this namespace.
 */
using Core.Sys;
using Core.Sys.NoRes;

namespace Shared.Res {
    public partial class RS {
        /// <summary>
        /// Reading RS.INS_ADM_DATE_PROJECTED_COMPLETE runs this getter, which hands the literal
        /// "INS_ADM_DATE_PROJECTED_COMPLETE" to RC.GetStr and returns that result as is. The
        /// [NotNull] mark is metadata only: the getter adds no null check of its own, so the
        /// non-null promise rests entirely on what GetStr returns.
        /// </summary>
        [NotNull]
        public static string INS_ADM_DATE_PROJECTED_COMPLETE                { get { return RC.GetStr( "INS_ADM_DATE_PROJECTED_COMPLETE" ); } }

        /// <summary>
        /// The key sent is the string literal, not the property name. Renaming the property changes
        /// only what callers write and keeps the same key. Editing the literal changes which key is
        /// passed even though the property name stays the same.
        /// </summary>
        [NotNull]
        public static string INS_ADM_DATE_PROJECTED_START                   { get { return RC.GetStr( "INS_ADM_DATE_PROJECTED_START" ); } }

        [NotNull]
        public static string INS_ADM_DATE_RECEIVED                          { get { return RC.GetStr( "INS_ADM_DATE_RECEIVED" ); } }

        [NotNull]
        public static string INS_ADM_ESTIMATOR                              { get { return RC.GetStr( "INS_ADM_ESTIMATOR" ); } }

        [NotNull]
        public static string INS_ADM_INSURER                                { get { return RC.GetStr( "INS_ADM_INSURER" ); } }

        [NotNull]
        public static string INSPECT_AUTO_HIP_ROOF_WASTE_HELP               { get { return RC.GetStr( "INSPECT_AUTO_HIP_ROOF_WASTE_HELP" ); } }

        /// <summary>
        /// INSPECTION_PERFORMED and INSPECTION_TYPE_REQUIRED share a prefix but pass different
        /// literals, so they are two separate lookups. Nothing in this class links them or picks
        /// between them.
        /// </summary>
        [NotNull]
        public static string INSPECTION_PERFORMED                           { get { return RC.GetStr( "INSPECTION_PERFORMED" ); } }

        [NotNull]
        public static string INSPECTION_TYPE_REQUIRED                       { get { return RC.GetStr( "INSPECTION_TYPE_REQUIRED" ); } }

        [NotNull]
        public static string INSTALL_ID_NOT_FOUND                           { get { return RC.GetStr( "INSTALL_ID_NOT_FOUND" ); } }

        /// <summary>
        /// INSTANCE, INSTANCE_CHANGE_PROMPT_MESSAGE, INSTANCE_REQUIRED and INSTANCES_INVALID_ERROR
        /// are four independent getters. Changing the key of one leaves the other three untouched,
        /// because each holds its own literal.
        /// </summary>
        [NotNull]
        public static string INSTANCE                                       { get { return RC.GetStr( "INSTANCE" ); } }

        [NotNull]
        public static string INSTANCE_CHANGE_PROMPT_MESSAGE                 { get { return RC.GetStr( "INSTANCE_CHANGE_PROMPT_MESSAGE" ); } }

        [NotNull]
        public static string INSTANCE_REQUIRED                              { get { return RC.GetStr( "INSTANCE_REQUIRED" ); } }

        [NotNull]
        public static string INSTANCES_INVALID_ERROR                        { get { return RC.GetStr( "INSTANCES_INVALID_ERROR" ); } }

        [NotNull]
        public static string INSURED                                        { get { return RC.GetStr( "INSURED" ); } }

        [NotNull]
        public static string INTERSECTING_CUBES                             { get { return RC.GetStr( "INTERSECTING_CUBES" ); } }

        [NotNull]
        public static string INTO_EXISTING_PROJECT                          { get { return RC.GetStr( "INTO_EXISTING_PROJECT" ); } }

        [NotNull]
        public static string INTO_NEW_PROJECT                               { get { return RC.GetStr( "INTO_NEW_PROJECT" ); } }

        [NotNull]
        public static string INVALID_EMAIL                                  { get { return RC.GetStr( "INVALID_EMAIL" ); } }

        [NotNull]
        public static string INVALID_IP_RANGE                               { get { return RC.GetStr( "INVALID_IP_RANGE" ); } }

        /// <summary>
        /// INVALID_IP_RANGE1 keeps the trailing 1 in its literal, so it passes a key distinct from
        /// INVALID_IP_RANGE above. The two can be edited or removed independently, and callers
        /// choose which one to read.
        /// </summary>
        [NotNull]
        public static string INVALID_IP_RANGE1                              { get { return RC.GetStr( "INVALID_IP_RANGE1" ); } }

        [NotNull]
        public static string INVALID_POSTAL                                 { get { return RC.GetStr( "INVALID_POSTAL" ); } }

        [NotNull]
        public static string INVALID_REQUEST                                { get { return RC.GetStr( "INVALID_REQUEST" ); } }

        [NotNull]
        public static string INVALID_USER                                   { get { return RC.GetStr( "INVALID_USER" ); } }

        /// <summary>
        /// INVALID_USER and INVALID_USER_OR_PASSWORD are separate keys, so a caller reporting a
        /// failed sign-in must pick one of them itself. Neither getter looks at any input; both
        /// take no parameters and always pass their fixed literal.
        /// </summary>
        [NotNull]
        public static string INVALID_USER_OR_PASSWORD                       { get { return RC.GetStr( "INVALID_USER_OR_PASSWORD" ); } }

        [NotNull]
        public static string INVENTORY                                      { get { return RC.GetStr( "INVENTORY" ); } }

        [NotNull]
        public static string ITEM                                           { get { return RC.GetStr( "ITEM" ); } }

        [NotNull]
        public static string ITEM_DESCRIPTION                               { get { return RC.GetStr( "ITEM_DESCRIPTION" ); } }

        [NotNull]
        public static string ITEM_DETAIL                                    { get { return RC.GetStr( "ITEM_DETAIL" ); } }

        [NotNull]
        public static string ITEM_NOT_IN_PRICE_LIST                         { get { return RC.GetStr( "ITEM_NOT_IN_PRICE_LIST" ); } }

        [NotNull]
        public static string ITEMS                                          { get { return RC.GetStr( "ITEMS" ); } }

        /// <summary>
        /// Unlike the properties, this is a method: the caller's arg0 goes, with the key, to the
        /// two-argument GetStr overload, so the result can vary with the argument. For example,
        /// ITEMS_PASTED(3) boxes the int 3 to object and passes "ITEMS_PASTED" and that boxed
        /// value. arg0 is marked [NotNull], but that mark is not checked here either; whatever the
        /// caller supplies is handed straight on.
        /// </summary>
        [NotNull]
        public static string ITEMS_PASTED( [NotNull] object arg0 )          { return RC.GetStr( "ITEMS_PASTED", arg0 ); }

        /// <summary>
        /// The singular and plural forms are separate methods, and neither inspects arg0. Choosing
        /// between ITEMS_REQUIRE_ATTENTION and ITEMS_REQUIRE_ATTENTION_PLURAL for a given count is
        /// therefore left to the caller. A count of 1 or of 5 is passed the same way by either
        /// method; only the key differs.
        /// </summary>
        [NotNull]
        public static string ITEMS_REQUIRE_ATTENTION( [NotNull] object arg0 ) { return RC.GetStr( "ITEMS_REQUIRE_ATTENTION", arg0 ); }

        /// <summary>
        /// The plural method mirrors the one above exactly except for its literal. A change to how
        /// the argument is passed should be made in both so that the pair stays consistent.
        /// </summary>
        [NotNull]
        public static string ITEMS_REQUIRE_ATTENTION_PLURAL( [NotNull] object arg0 ) { return RC.GetStr( "ITEMS_REQUIRE_ATTENTION_PLURAL", arg0 ); }

        /// <summary>
        /// From here on, the members are parameterless getters again. A property is read without
        /// parentheses, so turning one into a method, or a method into a property, changes every
        /// call site, not just this declaration.
        /// </summary>
        [NotNull]
        public static string JOB_TAX_TYPE                                   { get { return RC.GetStr( "JOB_TAX_TYPE" ); } }

        [NotNull]
        public static string JOB_TYPE                                       { get { return RC.GetStr( "JOB_TYPE" ); } }

        [NotNull]
        public static string KEEP_PRICES                                    { get { return RC.GetStr( "KEEP_PRICES" ); } }

        [NotNull]
        public static string L_SHAPED                                       { get { return RC.GetStr( "L_SHAPED" ); } }

        /// <summary>
        /// LABOR_MINIMUM, LABOR_MINIMUMS and LABOR_MINIMUMS_SHORT are three distinct keys. Nothing
        /// here derives one from another: the short and plural forms are not built from the
        /// singular, but fetched by their own literal.
        /// </summary>
        [NotNull]
        public static string LABOR_MINIMUM                                  { get { return RC.GetStr( "LABOR_MINIMUM" ); } }

        [NotNull]
        public static string LABOR_MINIMUMS                                 { get { return RC.GetStr( "LABOR_MINIMUMS" ); } }

        [NotNull]
        public static string LABOR_MINIMUMS_SHORT                           { get { return RC.GetStr( "LABOR_MINIMUMS_SHORT" ); } }

        /// <summary>
        /// The LBL_ keys that follow use the same getter form. Every access calls GetStr again and
        /// nothing here holds the first result, so code that needs one fixed value across several
        /// uses must store it itself.
        /// </summary>
        [NotNull]
        public static string LBL_ACT                                        { get { return RC.GetStr( "LBL_ACT" ); } }

        [NotNull]
        public static string LBL_ADDONS_OPTIONS_HEAD                        { get { return RC.GetStr( "LBL_ADDONS_OPTIONS_HEAD" ); } }

        [NotNull]
        public static string LBL_ADDR_CITY                                  { get { return RC.GetStr( "LBL_ADDR_CITY" ); } }

        [NotNull]
        public static string LBL_ADDR_COUNTRY                               { get { return RC.GetStr( "LBL_ADDR_COUNTRY" ); } }

        /// <summary>
        /// LBL_ADDR_PROVINCE and LBL_ADDR_STATE, like LBL_ADDR_ZIP and LBL_FIELD_ZIP further down,
        /// are separate keys side by side. Deciding which one applies to a given address is left to
        /// the caller.
        /// </summary>
        [NotNull]
        public static string LBL_ADDR_PROVINCE                              { get { return RC.GetStr( "LBL_ADDR_PROVINCE" ); } }

        [NotNull]
        public static string LBL_ADDR_STATE                                 { get { return RC.GetStr( "LBL_ADDR_STATE" ); } }

        [NotNull]
        public static string LBL_ADDR_TYPE                                  { get { return RC.GetStr( "LBL_ADDR_TYPE" ); } }

        [NotNull]
        public static string LBL_ADDR_ZIP                                   { get { return RC.GetStr( "LBL_ADDR_ZIP" ); } }

        [NotNull]
        public static string LBL_ALL_USERS                                  { get { return RC.GetStr( "LBL_ALL_USERS" ); } }

        [NotNull]
        public static string LBL_ASSIGNMENTS                                { get { return RC.GetStr( "LBL_ASSIGNMENTS" ); } }

        [NotNull]
        public static string LBL_CLOUDPRINT_SETUP                           { get { return RC.GetStr( "LBL_CLOUDPRINT_SETUP" ); } }

        [NotNull]
        public static string LBL_CODE                                       { get { return RC.GetStr( "LBL_CODE" ); } }

        [NotNull]
        public static string LBL_COMPANY_HEADER                             { get { return RC.GetStr( "LBL_COMPANY_HEADER" ); } }

        [NotNull]
        public static string LBL_COMPANY_NAME                               { get { return RC.GetStr( "LBL_COMPANY_NAME" ); } }

        [NotNull]
        public static string LBL_COMPANYHEADER_LIST_EMPTY                   { get { return RC.GetStr( "LBL_COMPANYHEADER_LIST_EMPTY" ); } }

        [NotNull]
        public static string LBL_COVERAGE                                   { get { return RC.GetStr( "LBL_COVERAGE" ); } }

        /// <summary>
        /// The LBL_COVERAGE_ group is a run of independent getters. Adding a new coverage key means
        /// adding one more property of the same form; no list or table elsewhere in this class has
        /// to be updated.
        /// </summary>
        [NotNull]
        public static string LBL_COVERAGE_ALL                               { get { return RC.GetStr( "LBL_COVERAGE_ALL" ); } }

        [NotNull]
        public static string LBL_COVERAGE_APPLY_DEDUCTIBLE                  { get { return RC.GetStr( "LBL_COVERAGE_APPLY_DEDUCTIBLE" ); } }

        [NotNull]
        public static string LBL_COVERAGE_APPLY_LIMITS                      { get { return RC.GetStr( "LBL_COVERAGE_APPLY_LIMITS" ); } }

        [NotNull]
        public static string LBL_COVERAGE_DEDUCTIBLE                        { get { return RC.GetStr( "LBL_COVERAGE_DEDUCTIBLE" ); } }

        [NotNull]
        public static string LBL_COVERAGE_NAME_DWELLING                     { get { return RC.GetStr( "LBL_COVERAGE_NAME_DWELLING" ); } }

        [NotNull]
        public static string LBL_COVERAGE_NAME_FULL                         { get { return RC.GetStr( "LBL_COVERAGE_NAME_FULL" ); } }

        [NotNull]
        public static string LBL_COVERAGE_POLICY_LIMIT                      { get { return RC.GetStr( "LBL_COVERAGE_POLICY_LIMIT" ); } }

        [NotNull]
        public static string LBL_COVERAGE_RESERVE                           { get { return RC.GetStr( "LBL_COVERAGE_RESERVE" ); } }

        [NotNull]
        public static string LBL_COVERAGE_SPECIFIC                          { get { return RC.GetStr( "LBL_COVERAGE_SPECIFIC" ); } }

        [NotNull]
        public static string LBL_COVERAGE_TITLE                             { get { return RC.GetStr( "LBL_COVERAGE_TITLE" ); } }

        [NotNull]
        public static string LBL_COVERAGE_TYPE                              { get { return RC.GetStr( "LBL_COVERAGE_TYPE" ); } }

        [NotNull]
        public static string LBL_CREATED                                    { get { return RC.GetStr( "LBL_CREATED" ); } }

        [NotNull]
        public static string LBL_CURRENT_USER                               { get { return RC.GetStr( "LBL_CURRENT_USER" ); } }

        [NotNull]
        public static string LBL_DATE_NONE                                  { get { return RC.GetStr( "LBL_DATE_NONE" ); } }

        [NotNull]
        public static string LBL_DATES_TITLE                                { get { return RC.GetStr( "LBL_DATES_TITLE" ); } }

        [NotNull]
        public static string LBL_DEPRECIATION                               { get { return RC.GetStr( "LBL_DEPRECIATION" ); } }

        [NotNull]
        public static string LBL_EXT                                        { get { return RC.GetStr( "LBL_EXT" ); } }

        [NotNull]
        public static string LBL_EXTENSION_ABBREVIATION                     { get { return RC.GetStr( "LBL_EXTENSION_ABBREVIATION" ); } }

        [NotNull]
        public static string LBL_FIELD_ACCOUNT                              { get { return RC.GetStr( "LBL_FIELD_ACCOUNT" ); } }

        [NotNull]
        public static string LBL_FIELD_ACCOUNT_TYPE                         { get { return RC.GetStr( "LBL_FIELD_ACCOUNT_TYPE" ); } }

        [NotNull]
        public static string LBL_FIELD_CONFIRM_EMAIL                        { get { return RC.GetStr( "LBL_FIELD_CONFIRM_EMAIL" ); } }

        [NotNull]
        public static string LBL_FIELD_CONTACT                              { get { return RC.GetStr( "LBL_FIELD_CONTACT" ); } }

        [NotNull]
        public static string LBL_FIELD_DOCUMENT                             { get { return RC.GetStr( "LBL_FIELD_DOCUMENT" ); } }

        [NotNull]
        public static string LBL_FIELD_EMAIL                                { get { return RC.GetStr( "LBL_FIELD_EMAIL" ); } }

        [NotNull]
        public static string LBL_FIELD_HINT                                 { get { return RC.GetStr( "LBL_FIELD_HINT" ); } }

        [NotNull]
        public static string LBL_FIELD_NAME                                 { get { return RC.GetStr( "LBL_FIELD_NAME" ); } }

        [NotNull]
        public static string LBL_FIELD_PRIMARY                              { get { return RC.GetStr( "LBL_FIELD_PRIMARY" ); } }

        [NotNull]
        public static string LBL_FIELD_PRINTER                              { get { return RC.GetStr( "LBL_FIELD_PRINTER" ); } }

        [NotNull]
        public static string LBL_FIELD_USER_NAME                            { get { return RC.GetStr( "LBL_FIELD_USER_NAME" ); } }

        [NotNull]
        public static string LBL_FIELD_XACTNET_ADDRESS                      { get { return RC.GetStr( "LBL_FIELD_XACTNET_ADDRESS" ); } }

        [NotNull]
        public static string LBL_FIELD_ZIP                                  { get { return RC.GetStr( "LBL_FIELD_ZIP" ); } }

        [NotNull]
        public static string LBL_GROUPED_ITEMS                              { get { return RC.GetStr( "LBL_GROUPED_ITEMS" ); } }

        [NotNull]
        public static string LBL_HEADER                                     { get { return RC.GetStr( "LBL_HEADER" ); } }

        [NotNull]
        public static string LBL_HOME                                       { get { return RC.GetStr( "LBL_HOME" ); } }

        [NotNull]
        public static string LBL_IMAGE                                      { get { return RC.GetStr( "LBL_IMAGE" ); } }

        [NotNull]
        public static string LBL_INFO                                       { get { return RC.GetStr( "LBL_INFO" ); } }

        /// <summary>
        /// LBL_ITEMS_LIST_EMPTY and LBL_ITEMS_LIST_EMPTY_FILTER are two keys. Whether a filter is
        /// active is not checked here, so the caller decides which one to read.
        /// </summary>
        [NotNull]
        public static string LBL_ITEMS_LIST_EMPTY                           { get { return RC.GetStr( "LBL_ITEMS_LIST_EMPTY" ); } }

        [NotNull]
        public static string LBL_ITEMS_LIST_EMPTY_FILTER                    { get { return RC.GetStr( "LBL_ITEMS_LIST_EMPTY_FILTER" ); } }

        [NotNull]
        public static string LBL_LOSS_CAUSE                                 { get { return RC.GetStr( "LBL_LOSS_CAUSE" ); } }

        [NotNull]
        public static string LBL_LOSS_CLAIM                                 { get { return RC.GetStr( "LBL_LOSS_CLAIM" ); } }

        [NotNull]
        public static string LBL_LOSS_CODE                                  { get { return RC.GetStr( "LBL_LOSS_CODE" ); } }

        [NotNull]
        public static string LBL_LOSS_POLICY                                { get { return RC.GetStr( "LBL_LOSS_POLICY" ); } }

        [NotNull]
        public static string LBL_LOSS_TYPE                                  { get { return RC.GetStr( "LBL_LOSS_TYPE" ); } }

        [NotNull]
        public static string LBL_MACRO_LIST_ITEMS_EMPTY                     { get { return RC.GetStr( "LBL_MACRO_LIST_ITEMS_EMPTY" ); } }

        [NotNull]
        public static string LBL_MAP                                        { get { return RC.GetStr( "LBL_MAP" ); } }

        [NotNull]
        public static string LBL_MODEL_STATEMENTS                           { get { return RC.GetStr( "LBL_MODEL_STATEMENTS" ); } }

        [NotNull]
        public static string LBL_MODELSTATEMENT_LIST_EMPTY                  { get { return RC.GetStr( "LBL_MODELSTATEMENT_LIST_EMPTY" ); } }

        [NotNull]
        public static string LBL_NEW_CONSTRUCTION                           { get { return RC.GetStr( "LBL_NEW_CONSTRUCTION" ); } }

        [NotNull]
        public static string LBL_NEW_PRICE_LIST                             { get { return RC.GetStr( "LBL_NEW_PRICE_LIST" ); } }

        [NotNull]
        public static string LBL_NEW_PROJECT                                { get { return RC.GetStr( "LBL_NEW_PROJECT" ); } }

        [NotNull]
        public static string LBL_NO_PRICE_LIST_SELECTED                     { get { return RC.GetStr( "LBL_NO_PRICE_LIST_SELECTED" ); } }

        [NotNull]
        public static string LBL_NO_PROFILES_FOR_FILTER                     { get { return RC.GetStr( "LBL_NO_PROFILES_FOR_FILTER" ); } }

        [NotNull]
        public static string LBL_NOTES_TITLE                                { get { return RC.GetStr( "LBL_NOTES_TITLE" ); } }

        [NotNull]
        public static string LBL_NOTIFICATIONS                              { get { return RC.GetStr( "LBL_NOTIFICATIONS" ); } }

        [NotNull]
        public static string LBL_OPTIONS                                    { get { return RC.GetStr( "LBL_OPTIONS" ); } }

        [NotNull]
        public static string LBL_OTHER                                      { get { return RC.GetStr( "LBL_OTHER" ); } }

        [NotNull]
        public static string LBL_PERSONNEL_TITLE                            { get { return RC.GetStr( "LBL_PERSONNEL_TITLE" ); } }

        [NotNull]
        public static string LBL_PHONE                                      { get { return RC.GetStr( "LBL_PHONE" ); } }

        [NotNull]
        public static string LBL_PHONE_NUMBER                               { get { return RC.GetStr( "LBL_PHONE_NUMBER" ); } }

        [NotNull]
        public static string LBL_PHOTO_ANNOTATION_TEXT                      { get { return RC.GetStr( "LBL_PHOTO_ANNOTATION_TEXT" ); } }

        [NotNull]
        public static string LBL_PHOTO_ANNOTATION_TITLE                     { get { return RC.GetStr( "LBL_PHOTO_ANNOTATION_TITLE" ); } }

        [NotNull]
        public static string LBL_PHOTO_DATE                                 { get { return RC.GetStr( "LBL_PHOTO_DATE" ); } }

        [NotNull]
        public static string LBL_PHOTOS_EMPTY                               { get { return RC.GetStr( "LBL_PHOTOS_EMPTY" ); } }

        [NotNull]
        public static string LBL_PHOTOS_TITLE                               { get { return RC.GetStr( "LBL_PHOTOS_TITLE" ); } }

        [NotNull]
        public static string LBL_PL_NAME                                    { get { return RC.GetStr( "LBL_PL_NAME" ); } }

        [NotNull]
        public static string LBL_PRECISE_ANGLE                              { get { return RC.GetStr( "LBL_PRECISE_ANGLE" ); } }

        [NotNull]
        public static string LBL_PRICE                                      { get { return RC.GetStr( "LBL_PRICE" ); } }

        [NotNull]
        public static string LBL_PRICE_LIST_ITEMS_EMPTY                     { get { return RC.GetStr( "LBL_PRICE_LIST_ITEMS_EMPTY" ); } }

        [NotNull]
        public static string LBL_PRICING_TITLE                              { get { return RC.GetStr( "LBL_PRICING_TITLE" ); } }

        [NotNull]
        public static string LBL_PRINT                                      { get { return RC.GetStr( "LBL_PRINT" ); } }

        [NotNull]
        public static string LBL_PRINTING                                   { get { return RC.GetStr( "LBL_PRINTING" ); } }

        [NotNull]
        public static string LBL_PROJECT_PREVIEW                            { get { return RC.GetStr( "LBL_PROJECT_PREVIEW" ); } }

        [NotNull]
        public static string LBL_REASONS                                    { get { return RC.GetStr( "LBL_REASONS" ); } }

        [NotNull]
        public static string LBL_REFRESH                                    { get { return RC.GetStr( "LBL_REFRESH" ); } }

        [NotNull]
        public static string LBL_REMOVE                                     { get { return RC.GetStr( "LBL_REMOVE" ); } }

        [NotNull]
        public static string LBL_REPORT_TEXT_TITLE                          { get { return RC.GetStr( "LBL_REPORT_TEXT_TITLE" ); } }

        [NotNull]
        public static string LBL_REPORTS_TITLE                              { get { return RC.GetStr( "LBL_REPORTS_TITLE" ); } }

        [NotNull]
        public static string LBL_REQUEST_PL_BY_NAME                         { get { return RC.GetStr( "LBL_REQUEST_PL_BY_NAME" ); } }

        [NotNull]
        public static string LBL_RETRIEVING_PRINTERS                        { get { return RC.GetStr( "LBL_RETRIEVING_PRINTERS" ); } }

        [NotNull]
        public static string LBL_ROADS                                      { get { return RC.GetStr( "LBL_ROADS" ); } }

        [NotNull]
        public static string LBL_SAVE                                       { get { return RC.GetStr( "LBL_SAVE" ); } }

        [NotNull]
        public static string LBL_SCOPE_TYPE                                 { get { return RC.GetStr( "LBL_SCOPE_TYPE" ); } }

        [NotNull]
        public static string LBL_SETTINGS                                   { get { return RC.GetStr( "LBL_SETTINGS" ); } }

        [NotNull]
        public static string LBL_SETTINGS_CLOUDPRINT                        { get { return RC.GetStr( "LBL_SETTINGS_CLOUDPRINT" ); } }

        [NotNull]
        public static string LBL_SETTINGS_SELECTED_LANGUAGE                 { get { return RC.GetStr( "LBL_SETTINGS_SELECTED_LANGUAGE" ); } }

        /// <summary>
        /// The LBL_SORT_BY_ getters only supply text for each key. They hold no sort state and do
        /// not order anything themselves.
        /// </summary>
        [NotNull]
        public static string LBL_SORT_BY_APPOINTMENT_DATE                   { get { return RC.GetStr( "LBL_SORT_BY_APPOINTMENT_DATE" ); } }

        [NotNull]
        public static string LBL_SORT_BY_CLAIM_NUMBER                       { get { return RC.GetStr( "LBL_SORT_BY_CLAIM_NUMBER" ); } }

        [NotNull]
        public static string LBL_SORT_BY_INSURED_LAST_NAME                  { get { return RC.GetStr( "LBL_SORT_BY_INSURED_LAST_NAME" ); } }

        [NotNull]
        public static string LBL_SORT_BY_LAST_MODIFIED                      { get { return RC.GetStr( "LBL_SORT_BY_LAST_MODIFIED" ); } }

        [NotNull]
        public static string LBL_SORT_BY_PROJECT_NAME                       { get { return RC.GetStr( "LBL_SORT_BY_PROJECT_NAME" ); } }

        [NotNull]
        public static string LBL_TAX_JURISDICTION                           { get { return RC.GetStr( "LBL_TAX_JURISDICTION" ); } }

        [NotNull]
        public static string LBL_TEMP_ADDRESS                               { get { return RC.GetStr( "LBL_TEMP_ADDRESS" ); } }

        [NotNull]
        public static string LBL_TOTAL                                      { get { return RC.GetStr( "LBL_TOTAL" ); } }

        [NotNull]
        public static string LBL_TYPE                                       { get { return RC.GetStr( "LBL_TYPE" ); } }

        [NotNull]
        public static string LBL_URL                                        { get { return RC.GetStr( "LBL_URL" ); } }

        [NotNull]
        public static string LBL_USER                                       { get { return RC.GetStr( "LBL_USER" ); } }

        [NotNull]
        public static string LBL_VERSION                                    { get { return RC.GetStr( "LBL_VERSION" ); } }

        [NotNull]
        public static string LBL_VIDEOS_EMPTY                               { get { return RC.GetStr( "LBL_VIDEOS_EMPTY" ); } }

        /// <summary>
        /// Like the other getters, LBL_LORDEVEX_REGISTRATION passes a literal spelled exactly as
        /// its name. Keeping that match lets a reader go from a member to its key, or back, by
        /// searching for one string.
        /// </summary>
        [NotNull]
        public static string LBL_LORDEVEX_REGISTRATION                  { get { return RC.GetStr( "LBL_LORDEVEX_REGISTRATION" ); } }

        [NotNull]
        public static string LEARN_MORE                                     { get { return RC.GetStr( "LEARN_MORE" ); } }

        [NotNull]
        public static string LEGAL                                          { get { return RC.GetStr( "LEGAL" ); } }

        [NotNull]
        public static string LENGTH                                         { get { return RC.GetStr( "LENGTH" ); } }

        [NotNull]
        public static string LESS                                           { get { return RC.GetStr( "LESS" ); } }

        [NotNull]
        public static string LEVEL_NAME                                     { get { return RC.GetStr( "LEVEL_NAME" ); } }

        [NotNull]
        public static string LICENSE_AGREEMENT                              { get { return RC.GetStr( "LICENSE_AGREEMENT" ); } }

        [NotNull]
        public static string LIKEABILITY_ALERT_MESSAGE                      { get { return RC.GetStr( "LIKEABILITY_ALERT_MESSAGE" ); } }

        [NotNull]
        public static string LINE                                           { get { return RC.GetStr( "LINE" ); } }

        /// <summary>
        /// LIST_VIEW ends this partial declaration. A new key added here should follow the same
        /// form: [NotNull] on the member, then either a getter calling RC.GetStr with the literal
        /// name, or a method taking object arg0 when callers must supply a value.
        /// </summary>
        [NotNull]
        public static string LIST_VIEW                                      { get { return RC.GetStr( "LIST_VIEW" ); } }
    }
}
