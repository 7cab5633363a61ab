/*
 * Exposes named strings as static members of RS. Each member is a thin wrapper that hands a fixed
 * key literal to RC.GetStr and returns what that call gives back. Members with no values to fill
 * in are read-only properties. The rest are methods that forward their object arguments, in order,
 * right after the key. RS declares no fields and caches nothing, so every read calls RC.GetStr
 * afresh and no member needs another to run first. The literal in each member decides the key, not
 * the member's name, and the compiler does not check literals, so a mistyped key still builds and
 * only shows when it is read.
 */
namespace Core.Data.Res
{
    using System;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using Core.Sys;

    /// <summary>
    ///  RS - Resource String Shorthand.
    ///  Use this class to reference resource strings with intellisense type ahead.  Format is RS.NAME  or RC.GetStr("NAME")
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// Every member carries [NotNull], yet none looks at what RC.GetStr returns. The value
        /// passes to the caller unchanged, so the mark holds only as far as RC.GetStr keeps it.
        /// </summary>
        [NotNull]
        public static string CITY_ST_CODE_LABEL
        {
            // A getter with no backing field runs its body on each access, so two reads of
            // CITY_ST_CODE_LABEL make two calls to RC.GetStr. A caller that needs one stable value
            // should read it once and keep it.
            get
            {
                // The key literal is the member's name copied letter for letter. Every member
                // except COULD_NOT_BACKUP_THE_FOLLOWING_DATABASES keeps that match, but the
                // compiler does not enforce it, so renaming a member leaves its key as it was.
                return RC.GetStr("CITY_ST_CODE_LABEL");
            }
        }
        /// <summary>
        /// CITY_ST_ZIP_LABEL and CITY_ST_CODE_LABEL read separate keys, so editing one literal
        /// leaves the other's text alone even though the names differ by a single word.
        /// </summary>
        [NotNull]
        public static string CITY_ST_ZIP_LABEL
        {
            get
            {
                return RC.GetStr("CITY_ST_ZIP_LABEL");
            }
        }
        /// <summary>
        /// Single-word members like CLACKMANNAN pass their bare name as the key. Prefixes seen
        /// elsewhere, such as CMD_UI_ or CORE_, are therefore part of each literal itself; RS adds
        /// nothing to a key.
        /// </summary>
        [NotNull]
        public static string CLACKMANNAN
        {
            get
            {
                return RC.GetStr("CLACKMANNAN");
            }
        }
        [NotNull]
        public static string CLAIM_REP_CODE
        {
            get
            {
                return RC.GetStr("CLAIM_REP_CODE");
            }
        }
        [NotNull]
        public static string CLARE
        {
            get
            {
                return RC.GetStr("CLARE");
            }
        }
        /// <summary>
        /// CLEAR_ALL and CLEAR_FILTER take no values, so they are properties. CLEAR_SORTING_BY
        /// below takes one and is a method. Whether a key takes values is the only thing that
        /// decides the shape of a member here.
        /// </summary>
        [NotNull]
        public static string CLEAR_ALL
        {
            get
            {
                return RC.GetStr("CLEAR_ALL");
            }
        }
        [NotNull]
        public static string CLEAR_FILTER
        {
            get
            {
                return RC.GetStr("CLEAR_FILTER");
            }
        }
        /// <summary>
        /// The key takes one value, so this is a method: RS.CLEAR_SORTING_BY(x) becomes
        /// RC.GetStr("CLEAR_SORTING_BY", x). Because arg0 is typed object, a number or a string is
        /// accepted alike with no conversion here.
        /// </summary>
        [NotNull]
        public static string CLEAR_SORTING_BY([NotNull] object arg0)
        {
            // No null check runs before this call despite the [NotNull] mark on arg0. A null
            // argument reaches RC.GetStr as it is, and what happens then depends on that method
            // alone.
            return RC.GetStr("CLEAR_SORTING_BY", arg0);
        }
        [NotNull]
        public static string CLEARING_TABLES
        {
            get
            {
                return RC.GetStr("CLEARING_TABLES");
            }
        }
        [NotNull]
        public static string CLEVELAND
        {
            get
            {
                return RC.GetStr("CLEVELAND");
            }
        }
        /// <summary>
        /// The member name only echoes its key, and nothing in RS ties it to the text RC.GetStr
        /// returns. Code should not compare returned text against the member's name.
        /// </summary>
        [NotNull]
        public static string CLICK_HERE_TO_COMMENT_ON_THIS
        {
            get
            {
                return RC.GetStr("CLICK_HERE_TO_COMMENT_ON_THIS");
            }
        }
        /// <summary>
        /// CLICK_INSTANCE_TO_ADD, CLICK_INSTANCE_TO_REMOVE, CLICK_TO_ADD and CLICK_TO_REMOVE are
        /// four independent keys. Changing one literal affects only that member.
        /// </summary>
        [NotNull]
        public static string CLICK_INSTANCE_TO_ADD
        {
            get
            {
                return RC.GetStr("CLICK_INSTANCE_TO_ADD");
            }
        }
        [NotNull]
        public static string CLICK_INSTANCE_TO_REMOVE
        {
            get
            {
                return RC.GetStr("CLICK_INSTANCE_TO_REMOVE");
            }
        }
        [NotNull]
        public static string CLICK_TO_ADD
        {
            get
            {
                return RC.GetStr("CLICK_TO_ADD");
            }
        }
        [NotNull]
        public static string CLICK_TO_REMOVE
        {
            get
            {
                return RC.GetStr("CLICK_TO_REMOVE");
            }
        }
        [NotNull]
        public static string CLOSE
        {
            get
            {
                return RC.GetStr("CLOSE");
            }
        }
        [NotNull]
        public static string CLOSE_THIS_WINDOW_UPON
        {
            get
            {
                return RC.GetStr("CLOSE_THIS_WINDOW_UPON");
            }
        }
        [NotNull]
        public static string CLOSING_DOESNT_CANCEL
        {
            get
            {
                return RC.GetStr("CLOSING_DOESNT_CANCEL");
            }
        }
        [NotNull]
        public static string CLR
        {
            get
            {
                return RC.GetStr("CLR");
            }
        }
        [NotNull]
        public static string CLWYD
        {
            get
            {
                return RC.GetStr("CLWYD");
            }
        }
        /// <summary>
        /// The seven CMD_UI_ members, from ABORT to YES, are tied together by name only. No array
        /// or enum maps onto them here, so a further label needs its own property and literal.
        /// </summary>
        [NotNull]
        public static string CMD_UI_ABORT
        {
            get
            {
                return RC.GetStr("CMD_UI_ABORT");
            }
        }
        [NotNull]
        public static string CMD_UI_CANCEL
        {
            get
            {
                return RC.GetStr("CMD_UI_CANCEL");
            }
        }
        [NotNull]
        public static string CMD_UI_IGNORE
        {
            get
            {
                return RC.GetStr("CMD_UI_IGNORE");
            }
        }
        [NotNull]
        public static string CMD_UI_NO
        {
            get
            {
                return RC.GetStr("CMD_UI_NO");
            }
        }
        [NotNull]
        public static string CMD_UI_OK
        {
            get
            {
                return RC.GetStr("CMD_UI_OK");
            }
        }
        [NotNull]
        public static string CMD_UI_RETRY
        {
            get
            {
                return RC.GetStr("CMD_UI_RETRY");
            }
        }
        [NotNull]
        public static string CMD_UI_YES
        {
            get
            {
                return RC.GetStr("CMD_UI_YES");
            }
        }
        /// <summary>
        /// As a property this takes no values, so no figure such as a length can pass through it to
        /// RC.GetStr.
        /// </summary>
        [NotNull]
        public static string CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH
        {
            get
            {
                return RC.GetStr("CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH");
            }
        }
        /// <summary>
        /// Endings like COLON and LBL are part of the key. COMPANY_NAME_COLON and COMPANY_NAME_LBL
        /// below are two separate lookups that share nothing in RS.
        /// </summary>
        [NotNull]
        public static string CODE_COLON
        {
            get
            {
                return RC.GetStr("CODE_COLON");
            }
        }
        [NotNull]
        public static string COL_CURRENT_VERSION
        {
            get
            {
                return RC.GetStr("COL_CURRENT_VERSION");
            }
        }
        [NotNull]
        public static string COL_MOVE_TO_VERSION
        {
            get
            {
                return RC.GetStr("COL_MOVE_TO_VERSION");
            }
        }
        [NotNull]
        public static string COL_NEW
        {
            get
            {
                return RC.GetStr("COL_NEW");
            }
        }
        [NotNull]
        public static string COL_PROFILE
        {
            get
            {
                return RC.GetStr("COL_PROFILE");
            }
        }
        [NotNull]
        public static string COL_VERSION_LINK
        {
            get
            {
                return RC.GetStr("COL_VERSION_LINK");
            }
        }
        [NotNull]
        public static string COLLAPSE_UI
        {
            get
            {
                return RC.GetStr("COLLAPSE_UI");
            }
        }
        [NotNull]
        public static string COLLATE
        {
            get
            {
                return RC.GetStr("COLLATE");
            }
        }
        /// <summary>
        /// NONE is just another key among the seven COLOR_PALETTE_ members. RS gives it no special
        /// handling and returns RC.GetStr's result for it like the rest.
        /// </summary>
        [NotNull]
        public static string COLOR_PALETTE_BLUE
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_BLUE");
            }
        }
        [NotNull]
        public static string COLOR_PALETTE_BROWN
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_BROWN");
            }
        }
        [NotNull]
        public static string COLOR_PALETTE_GREEN
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_GREEN");
            }
        }
        [NotNull]
        public static string COLOR_PALETTE_NONE
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_NONE");
            }
        }
        [NotNull]
        public static string COLOR_PALETTE_PURPLE
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_PURPLE");
            }
        }
        [NotNull]
        public static string COLOR_PALETTE_RED
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_RED");
            }
        }
        [NotNull]
        public static string COLOR_PALETTE_YELLOW
        {
            get
            {
                return RC.GetStr("COLOR_PALETTE_YELLOW");
            }
        }
        /// <summary>
        /// The four COLOR_PICKER_ properties, AUTOMATIC through THEME_COLORS, each pass their own
        /// literal. None of them takes a value to choose among them.
        /// </summary>
        [NotNull]
        public static string COLOR_PICKER_AUTOMATIC
        {
            get
            {
                return RC.GetStr("COLOR_PICKER_AUTOMATIC");
            }
        }
        [NotNull]
        public static string COLOR_PICKER_RECENT_COLORS
        {
            get
            {
                return RC.GetStr("COLOR_PICKER_RECENT_COLORS");
            }
        }
        [NotNull]
        public static string COLOR_PICKER_STANDARD_COLORS
        {
            get
            {
                return RC.GetStr("COLOR_PICKER_STANDARD_COLORS");
            }
        }
        [NotNull]
        public static string COLOR_PICKER_THEME_COLORS
        {
            get
            {
                return RC.GetStr("COLOR_PICKER_THEME_COLORS");
            }
        }
        [NotNull]
        public static string COLORADO
        {
            get
            {
                return RC.GetStr("COLORADO");
            }
        }
        [NotNull]
        public static string COMMENTS_COLON
        {
            get
            {
                return RC.GetStr("COMMENTS_COLON");
            }
        }
        [NotNull]
        public static string COMMIT_EDIT
        {
            get
            {
                return RC.GetStr("COMMIT_EDIT");
            }
        }
        [NotNull]
        public static string COMMUNICATE_WITH_LORDEVEX
        {
            get
            {
                return RC.GetStr("COMMUNICATE_WITH_LORDEVEX");
            }
        }
        [NotNull]
        public static string COMMUNICATING_WITH_XACTNET
        {
            get
            {
                return RC.GetStr("COMMUNICATING_WITH_XACTNET");
            }
        }
        [NotNull]
        public static string COMPANY_NAME_COLON
        {
            get
            {
                return RC.GetStr("COMPANY_NAME_COLON");
            }
        }
        [NotNull]
        public static string COMPANY_NAME_LBL
        {
            get
            {
                return RC.GetStr("COMPANY_NAME_LBL");
            }
        }
        /// <summary>
        /// Where the seven COMPARISON_STEP_ members sit in this class says nothing about the order
        /// in which steps happen. Any such order is set by whatever code reads them.
        /// </summary>
        [NotNull]
        public static string COMPARISON_STEP_ADMIN
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_ADMIN");
            }
        }
        [NotNull]
        public static string COMPARISON_STEP_COMPARING
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_COMPARING");
            }
        }
        [NotNull]
        public static string COMPARISON_STEP_COVERAGES
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_COVERAGES");
            }
        }
        [NotNull]
        public static string COMPARISON_STEP_GROUPS
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_GROUPS");
            }
        }
        [NotNull]
        public static string COMPARISON_STEP_ITEMS
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_ITEMS");
            }
        }
        /// <summary>
        /// PROJ_1 and PROJ_2 are two keys with a digit in the name, not one key that takes a
        /// number. A third would need a new member, whereas a method such as CONCURRENT_USERS
        /// passes its values in.
        /// </summary>
        [NotNull]
        public static string COMPARISON_STEP_PROJ_1
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_PROJ_1");
            }
        }
        [NotNull]
        public static string COMPARISON_STEP_PROJ_2
        {
            get
            {
                return RC.GetStr("COMPARISON_STEP_PROJ_2");
            }
        }
        [NotNull]
        public static string COMPLETED_LBL
        {
            get
            {
                return RC.GetStr("COMPLETED_LBL");
            }
        }
        [NotNull]
        public static string COMPUTERNAME_HAS_NOT_BEEN_ASSIGNED
        {
            get
            {
                return RC.GetStr("COMPUTERNAME_HAS_NOT_BEEN_ASSIGNED");
            }
        }
        [NotNull]
        public static string CONCRETE
        {
            get
            {
                return RC.GetStr("CONCRETE");
            }
        }
        /// <summary>
        /// Two values are forwarded in order: RS.CONCURRENT_USERS(a, b) becomes
        /// RC.GetStr("CONCURRENT_USERS", a, b). Swapping a and b at the call site swaps what
        /// RC.GetStr gets in each position.
        /// </summary>
        [NotNull]
        public static string CONCURRENT_USERS([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("CONCURRENT_USERS", arg0, arg1);
        }
        /// <summary>
        /// CONFIDENCE_HIGH, CONFIDENCE_LOW and CONFIDENCE_NORMAL are three properties. Nothing here
        /// maps a level value onto them, so the caller picks the member.
        /// </summary>
        [NotNull]
        public static string CONFIDENCE_HIGH
        {
            get
            {
                return RC.GetStr("CONFIDENCE_HIGH");
            }
        }
        [NotNull]
        public static string CONFIDENCE_LOW
        {
            get
            {
                return RC.GetStr("CONFIDENCE_LOW");
            }
        }
        [NotNull]
        public static string CONFIDENCE_NORMAL
        {
            get
            {
                return RC.GetStr("CONFIDENCE_NORMAL");
            }
        }
        [NotNull]
        public static string CONFIG_CHECK_DESC
        {
            get
            {
                return RC.GetStr("CONFIG_CHECK_DESC");
            }
        }
        [NotNull]
        public static string CONFIGURATION_SETUP
        {
            get
            {
                return RC.GetStr("CONFIGURATION_SETUP");
            }
        }
        [NotNull]
        public static string CONFIGURE_APPLICATION
        {
            get
            {
                return RC.GetStr("CONFIGURE_APPLICATION");
            }
        }
        /// <summary>
        /// arg0 passes through untouched. RS does not format it or turn it into a string first, so
        /// any conversion is left to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string CONFIGURE_DATABASE_FAILED([NotNull] object arg0)
        {
            return RC.GetStr("CONFIGURE_DATABASE_FAILED", arg0);
        }
        [NotNull]
        public static string CONFIGURE_LICENSE_INFORMATION
        {
            get
            {
                return RC.GetStr("CONFIGURE_LICENSE_INFORMATION");
            }
        }
        [NotNull]
        public static string CONFIRM_DELETE
        {
            get
            {
                return RC.GetStr("CONFIRM_DELETE");
            }
        }
        /// <summary>
        /// CONFIRM_E_MAIL and CONFIRM_EMAIL_LBL below read different keys. Using one in place of
        /// the other changes what RC.GetStr is asked for.
        /// </summary>
        [NotNull]
        public static string CONFIRM_E_MAIL
        {
            get
            {
                return RC.GetStr("CONFIRM_E_MAIL");
            }
        }
        [NotNull]
        public static string CONFIRM_EMAIL_LBL
        {
            get
            {
                return RC.GetStr("CONFIRM_EMAIL_LBL");
            }
        }
        [NotNull]
        public static string CONFIRM_PASSWORD
        {
            get
            {
                return RC.GetStr("CONFIRM_PASSWORD");
            }
        }
        [NotNull]
        public static string CONFIRMATION_DIALOG
        {
            get
            {
                return RC.GetStr("CONFIRMATION_DIALOG");
            }
        }
        [NotNull]
        public static string CONNECTICUT
        {
            get
            {
                return RC.GetStr("CONNECTICUT");
            }
        }
        [NotNull]
        public static string CONNECTING_DIDNT_RESOLVE_ISSUE
        {
            get
            {
                return RC.GetStr("CONNECTING_DIDNT_RESOLVE_ISSUE");
            }
        }
        [NotNull]
        public static string CONNECTING_TO_LORDEVEX
        {
            get
            {
                return RC.GetStr("CONNECTING_TO_LORDEVEX");
            }
        }
        [NotNull]
        public static string CONNECTING_WILL_EXTEND_THIS
        {
            get
            {
                return RC.GetStr("CONNECTING_WILL_EXTEND_THIS");
            }
        }
        /// <summary>
        /// Each of the six CONNECTION_ERROR_ methods takes one value and forwards it under its own
        /// key. RS picks none of them itself, so matching a condition to the right member is left
        /// to the caller.
        /// </summary>
        [NotNull]
        public static string CONNECTION_ERROR_DATABASE_DOESNT_EXIST([NotNull] object arg0)
        {
            return RC.GetStr("CONNECTION_ERROR_DATABASE_DOESNT_EXIST", arg0);
        }
        [NotNull]
        public static string CONNECTION_ERROR_LAYOUT_NOT_UPDATED([NotNull] object arg0)
        {
            return RC.GetStr("CONNECTION_ERROR_LAYOUT_NOT_UPDATED", arg0);
        }
        [NotNull]
        public static string CONNECTION_ERROR_LAYOUT_SCRIPTED([NotNull] object arg0)
        {
            return RC.GetStr("CONNECTION_ERROR_LAYOUT_SCRIPTED", arg0);
        }
        [NotNull]
        public static string CONNECTION_ERROR_NO_ERROR([NotNull] object arg0)
        {
            // Even CONNECTION_ERROR_NO_ERROR requires arg0. Its signature has no overload without
            // it, so callers must supply a value here too.
            return RC.GetStr("CONNECTION_ERROR_NO_ERROR", arg0);
        }
        [NotNull]
        public static string CONNECTION_ERROR_SERVER_NOT_CONNECTED([NotNull] object arg0)
        {
            return RC.GetStr("CONNECTION_ERROR_SERVER_NOT_CONNECTED", arg0);
        }
        [NotNull]
        public static string CONNECTION_ERROR_SETTINGS_NOT_LOADED([NotNull] object arg0)
        {
            return RC.GetStr("CONNECTION_ERROR_SETTINGS_NOT_LOADED", arg0);
        }
        /// <summary>
        /// CONNECTION_NOT_ESTABLISHED_RECENTLY has the same one-value shape as the
        /// CONNECTION_ERROR_ methods but a different prefix. A search by that prefix will not find
        /// it.
        /// </summary>
        [NotNull]
        public static string CONNECTION_NOT_ESTABLISHED_RECENTLY([NotNull] object arg0)
        {
            return RC.GetStr("CONNECTION_NOT_ESTABLISHED_RECENTLY", arg0);
        }
        [NotNull]
        public static string CONTACT_COLON
        {
            get
            {
                return RC.GetStr("CONTACT_COLON");
            }
        }
        [NotNull]
        public static string CONTACT_INVALID_PH_NUM
        {
            get
            {
                return RC.GetStr("CONTACT_INVALID_PH_NUM");
            }
        }
        [NotNull]
        public static string CONTACT_LBL
        {
            get
            {
                return RC.GetStr("CONTACT_LBL");
            }
        }
        /// <summary>
        /// arg0 and arg1 go to RC.GetStr in that order, right after the key, just as in
        /// CONCURRENT_USERS.
        /// </summary>
        [NotNull]
        public static string CONTACT_SALES_FOR_FURTHER_ASSISTANCE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("CONTACT_SALES_FOR_FURTHER_ASSISTANCE", arg0, arg1);
        }
        [NotNull]
        public static string CONTACT_US
        {
            get
            {
                return RC.GetStr("CONTACT_US");
            }
        }
        [NotNull]
        public static string CONTENT_FILE_NAME
        {
            get
            {
                return RC.GetStr("CONTENT_FILE_NAME");
            }
        }
        [NotNull]
        public static string CONTENT_TOPIC
        {
            get
            {
                return RC.GetStr("CONTENT_TOPIC");
            }
        }
        /// <summary>
        /// CONTENTS_REPL_AMP_CLN and CONTENTS_REPL_AND_CLN differ by one word of the key. They are
        /// distinct lookups, so a change to one literal leaves the other untouched.
        /// </summary>
        [NotNull]
        public static string CONTENTS_CLEAN_ONLY
        {
            get
            {
                return RC.GetStr("CONTENTS_CLEAN_ONLY");
            }
        }
        [NotNull]
        public static string CONTENTS_CLEANING
        {
            get
            {
                return RC.GetStr("CONTENTS_CLEANING");
            }
        }
        [NotNull]
        public static string CONTENTS_ONLY
        {
            get
            {
                return RC.GetStr("CONTENTS_ONLY");
            }
        }
        [NotNull]
        public static string CONTENTS_REPL_AMP_CLN
        {
            get
            {
                return RC.GetStr("CONTENTS_REPL_AMP_CLN");
            }
        }
        [NotNull]
        public static string CONTENTS_REPL_AND_CLN
        {
            get
            {
                return RC.GetStr("CONTENTS_REPL_AND_CLN");
            }
        }
        [NotNull]
        public static string CONTENTS_REPLACEMENT
        {
            get
            {
                return RC.GetStr("CONTENTS_REPLACEMENT");
            }
        }
        [NotNull]
        public static string CONTINUE_USING_PROFILE_BY_ESTABLISHING_CONNECTION([NotNull] object arg0)
        {
            return RC.GetStr("CONTINUE_USING_PROFILE_BY_ESTABLISHING_CONNECTION", arg0);
        }
        /// <summary>
        /// COPIES, COPY and COPY_MENU are three separate keys. None is built from another, so each
        /// must be kept by itself.
        /// </summary>
        [NotNull]
        public static string COPIES
        {
            get
            {
                return RC.GetStr("COPIES");
            }
        }
        [NotNull]
        public static string COPY
        {
            get
            {
                return RC.GetStr("COPY");
            }
        }
        [NotNull]
        public static string COPY_MENU
        {
            get
            {
                return RC.GetStr("COPY_MENU");
            }
        }
        [NotNull]
        public static string COPYRIGHT_FOR_ABOUT([NotNull] object arg0)
        {
            return RC.GetStr("COPYRIGHT_FOR_ABOUT", arg0);
        }
        [NotNull]
        public static string COPYRIGHT_MESSSAGE([NotNull] object arg0)
        {
            // The literal matches the member name letter for letter. Renaming the member alone
            // leaves the key unchanged, while editing the literal alone changes which key
            // RC.GetStr receives.
            return RC.GetStr("COPYRIGHT_MESSSAGE", arg0);
        }
        [NotNull]
        public static string CORE_ALREADY_EXISTS
        {
            get
            {
                return RC.GetStr("CORE_ALREADY_EXISTS");
            }
        }
        [NotNull]
        public static string CORE_COUNTY_POSTCODE
        {
            get
            {
                return RC.GetStr("CORE_COUNTY_POSTCODE");
            }
        }
        /// <summary>
        /// CORE_DATA_NO, CORE_DATA_YES and CORE_DATA_UNSPEC are separate properties. Nothing here
        /// maps a bool or an unset value onto them, so the caller chooses the member.
        /// </summary>
        [NotNull]
        public static string CORE_DATA_NO
        {
            get
            {
                return RC.GetStr("CORE_DATA_NO");
            }
        }
        [NotNull]
        public static string CORE_DATA_QUAL
        {
            get
            {
                return RC.GetStr("CORE_DATA_QUAL");
            }
        }
        /// <summary>
        /// CORE_DATA_QUAL and CORE_DATA_QUALS are separate keys. RS has no plural logic, so picking
        /// one by count is the caller's job.
        /// </summary>
        [NotNull]
        public static string CORE_DATA_QUALS
        {
            get
            {
                return RC.GetStr("CORE_DATA_QUALS");
            }
        }
        [NotNull]
        public static string CORE_DATA_UNSPEC
        {
            get
            {
                return RC.GetStr("CORE_DATA_UNSPEC");
            }
        }
        [NotNull]
        public static string CORE_DATA_YES
        {
            get
            {
                return RC.GetStr("CORE_DATA_YES");
            }
        }
        [NotNull]
        public static string CORE_ENTER_XID
        {
            get
            {
                return RC.GetStr("CORE_ENTER_XID");
            }
        }
        [NotNull]
        public static string CORE_MATERIAL
        {
            get
            {
                return RC.GetStr("CORE_MATERIAL");
            }
        }
        [NotNull]
        public static string CORE_PASSWORD_COMPLEXITY_NOT_MET
        {
            get
            {
                return RC.GetStr("CORE_PASSWORD_COMPLEXITY_NOT_MET");
            }
        }
        [NotNull]
        public static string CORE_PASSWORD_REQUIRED
        {
            get
            {
                return RC.GetStr("CORE_PASSWORD_REQUIRED");
            }
        }
        [NotNull]
        public static string CORE_RIGHT
        {
            get
            {
                return RC.GetStr("CORE_RIGHT");
            }
        }
        [NotNull]
        public static string CORE_RTTUTILITY_INVALID_PATH_OR_FILE
        {
            get
            {
                return RC.GetStr("CORE_RTTUTILITY_INVALID_PATH_OR_FILE");
            }
        }
        [NotNull]
        public static string CORE_SERVER_COMMUNICATION_ERROR
        {
            get
            {
                return RC.GetStr("CORE_SERVER_COMMUNICATION_ERROR");
            }
        }
        /// <summary>
        /// Within the CORE_TBL_ group only CANT_LOCATE and FILE_NOT_EXIST take a value. The others
        /// are properties, so no detail can be attached to them without a new member.
        /// </summary>
        [NotNull]
        public static string CORE_TBL_CANT_INIT_SESSION
        {
            get
            {
                return RC.GetStr("CORE_TBL_CANT_INIT_SESSION");
            }
        }
        [NotNull]
        public static string CORE_TBL_CANT_LOCATE([NotNull] object arg0)
        {
            return RC.GetStr("CORE_TBL_CANT_LOCATE", arg0);
        }
        [NotNull]
        public static string CORE_TBL_CANT_RESET_SESSION
        {
            get
            {
                return RC.GetStr("CORE_TBL_CANT_RESET_SESSION");
            }
        }
        [NotNull]
        public static string CORE_TBL_CLEANUP
        {
            get
            {
                return RC.GetStr("CORE_TBL_CLEANUP");
            }
        }
        [NotNull]
        public static string CORE_TBL_FILE_NOT_EXIST([NotNull] object arg0)
        {
            return RC.GetStr("CORE_TBL_FILE_NOT_EXIST", arg0);
        }
        [NotNull]
        public static string CORE_TBL_UNZIP
        {
            get
            {
                return RC.GetStr("CORE_TBL_UNZIP");
            }
        }
        /// <summary>
        /// One value is forwarded after the key, the same as the other single-argument methods.
        /// </summary>
        [NotNull]
        public static string CORE_UI_EXTENDED_DUPLICATE_NOTE_TEMPLATE([NotNull] object arg0)
        {
            return RC.GetStr("CORE_UI_EXTENDED_DUPLICATE_NOTE_TEMPLATE", arg0);
        }
        [NotNull]
        public static string CORE_UI_EXTENDED_TEXT
        {
            get
            {
                return RC.GetStr("CORE_UI_EXTENDED_TEXT");
            }
        }
        /// <summary>
        /// CORE_UI_MAXIMUM and CORE_UI_MINIMUM take no numbers. Only CORE_UI_OUT_OF_RANGE below
        /// carries a value in, through arg0.
        /// </summary>
        [NotNull]
        public static string CORE_UI_MAXIMUM
        {
            get
            {
                return RC.GetStr("CORE_UI_MAXIMUM");
            }
        }
        [NotNull]
        public static string CORE_UI_MINIMUM
        {
            get
            {
                return RC.GetStr("CORE_UI_MINIMUM");
            }
        }
        [NotNull]
        public static string CORE_UI_OUT_OF_RANGE([NotNull] object arg0)
        {
            return RC.GetStr("CORE_UI_OUT_OF_RANGE", arg0);
        }
        [NotNull]
        public static string CORE_USER_DEFINED_ITEMS
        {
            get
            {
                return RC.GetStr("CORE_USER_DEFINED_ITEMS");
            }
        }
        [NotNull]
        public static string CORE_USR
        {
            get
            {
                return RC.GetStr("CORE_USR");
            }
        }
        [NotNull]
        public static string CORE_JALTEREL_ONLINE
        {
            get
            {
                return RC.GetStr("CORE_JALTEREL_ONLINE");
            }
        }
        [NotNull]
        public static string CORE_FENDANEX_ID
        {
            get
            {
                // This member sits out of alphabetical order, after CORE_JALTEREL_ONLINE. Order
                // in this file does not matter to the lookup, which goes by key alone.
                return RC.GetStr("CORE_FENDANEX_ID");
            }
        }
        [NotNull]
        public static string CORK
        {
            get
            {
                return RC.GetStr("CORK");
            }
        }
        [NotNull]
        public static string CORNWALL
        {
            get
            {
                return RC.GetStr("CORNWALL");
            }
        }
        /// <summary>
        /// The COULD_NOT_ members run to the end of the class and mix both shapes. Those with
        /// arguments forward them after the key, and the rest take none.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_ADD_COPIED_RECORD([NotNull] object arg0)
        {
            return RC.GetStr("COULD_NOT_ADD_COPIED_RECORD", arg0);
        }
        [NotNull]
        public static string COULD_NOT_ADD_PROGRAM_UPDATE
        {
            get
            {
                return RC.GetStr("COULD_NOT_ADD_PROGRAM_UPDATE");
            }
        }
        [NotNull]
        public static string COULD_NOT_ADD_TO_INVENTORY_TABLE
        {
            get
            {
                return RC.GetStr("COULD_NOT_ADD_TO_INVENTORY_TABLE");
            }
        }
        [NotNull]
        public static string COULD_NOT_ADD_TO_TABLE
        {
            get
            {
                return RC.GetStr("COULD_NOT_ADD_TO_TABLE");
            }
        }
        /// <summary>
        /// Two values: RS.COULD_NOT_ADD_TYPE_CODE(a, b) calls RC.GetStr("COULD_NOT_ADD_TYPE_CODE",
        /// a, b), with the order kept as written.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_ADD_TYPE_CODE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("COULD_NOT_ADD_TYPE_CODE", arg0, arg1);
        }
        [NotNull]
        public static string COULD_NOT_ASSIGN_LICENSE_TO_USER([NotNull] object arg0)
        {
            return RC.GetStr("COULD_NOT_ASSIGN_LICENSE_TO_USER", arg0);
        }
        [NotNull]
        public static string COULD_NOT_AUTHENTICATE
        {
            get
            {
                return RC.GetStr("COULD_NOT_AUTHENTICATE");
            }
        }
        [NotNull]
        public static string COULD_NOT_BACKUP_THE_FOLLOWING_DATABASES
        {
            get
            {
                // C# identifiers cannot hold parentheses, so the member is named with DATABASES
                // while its literal keeps "(S)". This is the one member whose key is not its own
                // name, and a text search for the key will not find the member.
                return RC.GetStr("COULD_NOT_BACKUP_THE_FOLLOWING_DATABASE(S)");
            }
        }
        [NotNull]
        public static string COULD_NOT_CLEAR_THE_FOLLOWING_TABLES
        {
            get
            {
                return RC.GetStr("COULD_NOT_CLEAR_THE_FOLLOWING_TABLES");
            }
        }
        /// <summary>
        /// COULD_NOT_CONNECT_TO_DATABASE and COULD_NOT_CONNECT_TO_DATABASE_TRY_AGAIN are separate
        /// keys. COULD_NOT_CONNECT_TO_SERVER below is a method that takes one value.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_CONNECT_TO_DATABASE
        {
            get
            {
                return RC.GetStr("COULD_NOT_CONNECT_TO_DATABASE");
            }
        }
        [NotNull]
        public static string COULD_NOT_CONNECT_TO_DATABASE_TRY_AGAIN
        {
            get
            {
                return RC.GetStr("COULD_NOT_CONNECT_TO_DATABASE_TRY_AGAIN");
            }
        }
        [NotNull]
        public static string COULD_NOT_CONNECT_TO_SERVER([NotNull] object arg0)
        {
            return RC.GetStr("COULD_NOT_CONNECT_TO_SERVER", arg0);
        }
        /// <summary>
        /// The single argument passes through as an object. Whatever form the caller gives it, RS
        /// hands it to RC.GetStr unchanged.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_CONVERT_USER_DOC_FROM_VERSION([NotNull] object arg0)
        {
            return RC.GetStr("COULD_NOT_CONVERT_USER_DOC_FROM_VERSION", arg0);
        }
        [NotNull]
        public static string COULD_NOT_CREATE_INDEX
        {
            get
            {
                return RC.GetStr("COULD_NOT_CREATE_INDEX");
            }
        }
        [NotNull]
        public static string COULD_NOT_CREATE_SMARTOBJECT
        {
            get
            {
                return RC.GetStr("COULD_NOT_CREATE_SMARTOBJECT");
            }
        }
        [NotNull]
        public static string COULD_NOT_CREATE_TABLE
        {
            get
            {
                return RC.GetStr("COULD_NOT_CREATE_TABLE");
            }
        }
        [NotNull]
        public static string COULD_NOT_DECRYPT_PRODUCT_DATA
        {
            get
            {
                return RC.GetStr("COULD_NOT_DECRYPT_PRODUCT_DATA");
            }
        }
        /// <summary>
        /// COULD_NOT_DELETE_DATABASE takes one value, while
        /// COULD_NOT_DELETE_THE_FOLLOWING_DATABASES below takes none. Names that belong with the
        /// latter are not passed through RS.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DELETE_DATABASE([NotNull] object arg0)
        {
            return RC.GetStr("COULD_NOT_DELETE_DATABASE", arg0);
        }
        [NotNull]
        public static string COULD_NOT_DELETE_FROM_TABLE
        {
            get
            {
                return RC.GetStr("COULD_NOT_DELETE_FROM_TABLE");
            }
        }
        [NotNull]
        public static string COULD_NOT_DELETE_THE_FOLLOWING_DATABASES
        {
            get
            {
                return RC.GetStr("COULD_NOT_DELETE_THE_FOLLOWING_DATABASES");
            }
        }
        /// <summary>
        /// A new member is added by copying this shape: [NotNull], then a getter or a method, then
        /// a literal key. Nothing else in RS registers members, so no list needs updating.
        /// </summary>
        [NotNull]
        public static string COULD_NOT_DELETE_THE_FOLLOWING_TABLES
        {
            get
            {
                return RC.GetStr("COULD_NOT_DELETE_THE_FOLLOWING_TABLES");
            }
        }
    }
}
