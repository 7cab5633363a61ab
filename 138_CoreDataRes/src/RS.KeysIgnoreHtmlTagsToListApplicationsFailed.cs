/*
 * Exposes text values as static read-only properties and static methods on RS, and each member
 * hands one fixed key string to RC.GetStr and returns that call's result unchanged. Properties
 * send only the key, while methods send the key followed by their object arguments in declared
 * order. No member keeps state, caches a result, checks its input or catches an exception, so
 * every access calls RC.GetStr again and members can be used in any order. Each member spells out
 * its key text separately, so the compiler does not tie a member's name to the key it sends.
 */
using Core.Sys;

namespace Core.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The getter has no backing field, so two reads of IGNORE_HTML_TAGS make two RC.GetStr
        /// calls. A caller that needs one value for a whole loop can read it once into a local.
        /// </summary>
        [NotNull]
        public static string IGNORE_HTML_TAGS
        {
            // The literal must stay spelled exactly as written. A rename of the property leaves
            // this string unchanged. An edit to the string changes the key RC.GetStr receives, and
            // every caller still compiles.
            get { return RC.GetStr("IGNORE_HTML_TAGS"); }
        }

        /// <summary>
        /// Same shape as the property above, with its own key. A failure inside RC.GetStr reaches
        /// the caller as is, because nothing here catches it.
        /// </summary>
        [NotNull]
        public static string IGNORE_WORDS_IN_ALL_UPPER_CASE
        {
            get { return RC.GetStr("IGNORE_WORDS_IN_ALL_UPPER_CASE"); }
        }

        [NotNull]
        public static string IGNORE_WORDS_WITH_DIGITS
        {
            get { return RC.GetStr("IGNORE_WORDS_WITH_DIGITS"); }
        }

        [NotNull]
        public static string ILLINOIS
        {
            get { return RC.GetStr("ILLINOIS"); }
        }

        [NotNull]
        public static string IMAGE
        {
            get { return RC.GetStr("IMAGE"); }
        }

        /// <summary>
        /// Two-argument form. arg0 and arg1 follow the key in that order, so
        /// IMAGE_0_NOT_FOUND_IN_1("a.png", "Photos") sends "a.png" second and "Photos" third. Both
        /// parameters are object, so a call site that swaps them still compiles.
        /// </summary>
        [NotNull]
        public static string IMAGE_0_NOT_FOUND_IN_1([NotNull] object arg0, [NotNull] object arg1)
        {
            // The key sent here contains the brace sequences {0} and {1} as part of its own text.
            // A text search for this key must include those characters.
            return RC.GetStr("IMAGE_{0}_NOT_FOUND_IN_{1}", arg0, arg1);
        }

        [NotNull]
        public static string IMAGE_FILES
        {
            get { return RC.GetStr("IMAGE_FILES"); }
        }

        [NotNull]
        public static string IMAGE_TOO_LARGE
        {
            get { return RC.GetStr("IMAGE_TOO_LARGE"); }
        }

        /// <summary>
        /// One-argument form whose key ends in the literal {0}. A null arg0 passes to RC.GetStr
        /// unchanged, because this method has no null check of its own beyond the NotNull marking.
        /// </summary>
        [NotNull]
        public static string IMAGES_MISSING_FILE_CREATED_AT_0([NotNull] object arg0)
        {
            return RC.GetStr("IMAGES_MISSING_FILE_CREATED_AT_{0}", arg0);
        }

        [NotNull]
        public static string IMPORT
        {
            get { return RC.GetStr("IMPORT"); }
        }

        /// <summary>
        /// The key text carries no placeholder markers, yet two arguments go with it. The argument
        /// count for a key cannot be read from the key, and here it is two.
        /// </summary>
        [NotNull]
        public static string IMPORT_FAILED_REASON([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("IMPORT_FAILED_REASON", arg0, arg1);
        }

        /// <summary>
        /// IMPORT_PATH, IMPORTING, IMPORTING_FILES and IMPORTING_REPORTS send four distinct keys.
        /// None of them is built from the IMPORT key above, so changing one leaves the others as
        /// they were.
        /// </summary>
        [NotNull]
        public static string IMPORT_PATH
        {
            get { return RC.GetStr("IMPORT_PATH"); }
        }

        [NotNull]
        public static string IMPORTING
        {
            get { return RC.GetStr("IMPORTING"); }
        }

        [NotNull]
        public static string IMPORTING_FILES
        {
            get { return RC.GetStr("IMPORTING_FILES"); }
        }

        [NotNull]
        public static string IMPORTING_REPORTS
        {
            get { return RC.GetStr("IMPORTING_REPORTS"); }
        }

        [NotNull]
        public static string INCH_ABBREV
        {
            get { return RC.GetStr("INCH_ABBREV"); }
        }

        [NotNull]
        public static string INCLUDE_ALL_ROOMS
        {
            get { return RC.GetStr("INCLUDE_ALL_ROOMS"); }
        }

        [NotNull]
        public static string INCREASE
        {
            get { return RC.GetStr("INCREASE"); }
        }

        [NotNull]
        public static string INCREMENT
        {
            get { return RC.GetStr("INCREMENT"); }
        }

        [NotNull]
        public static string INDIANA
        {
            get { return RC.GetStr("INDIANA"); }
        }

        [NotNull]
        public static string INFO
        {
            get { return RC.GetStr("INFO"); }
        }

        [NotNull]
        public static string INFO_BUTTON
        {
            get { return RC.GetStr("INFO_BUTTON"); }
        }

        [NotNull]
        public static string INFO_RENAME
        {
            get { return RC.GetStr("INFO_RENAME"); }
        }

        [NotNull]
        public static string INFO_RENAME_BUTTON
        {
            get { return RC.GetStr("INFO_RENAME_BUTTON"); }
        }

        [NotNull]
        public static string INFORMATION_ABBREV
        {
            get { return RC.GetStr("INFORMATION_ABBREV"); }
        }

        [NotNull]
        public static string INSERT
        {
            get { return RC.GetStr("INSERT"); }
        }

        [NotNull]
        public static string INSERT_BUTTON
        {
            get { return RC.GetStr("INSERT_BUTTON"); }
        }

        /// <summary>
        /// INSERT_TOKEN and INSERT_TOKEN1 send two different keys. The trailing digit belongs to
        /// the key text and is not an argument index. Neither property takes input.
        /// </summary>
        [NotNull]
        public static string INSERT_TOKEN
        {
            get { return RC.GetStr("INSERT_TOKEN"); }
        }

        [NotNull]
        public static string INSERT_TOKEN1
        {
            get { return RC.GetStr("INSERT_TOKEN1"); }
        }

        [NotNull]
        public static string INSTALL_APPLICATION_ONLY
        {
            get { return RC.GetStr("INSTALL_APPLICATION_ONLY"); }
        }

        [NotNull]
        public static string INSTALL_COUNT
        {
            get { return RC.GetStr("INSTALL_COUNT"); }
        }

        /// <summary>
        /// One argument follows a long key. The key must match character for character, because
        /// nothing here shortens or normalises it.
        /// </summary>
        [NotNull]
        public static string INSTALL_NEW_PROFILE_FROM_COMMAND_LINE_NOT_IMPLEMENTED_IN_VERSION([NotNull] object arg0)
        {
            return RC.GetStr("INSTALL_NEW_PROFILE_FROM_COMMAND_LINE_NOT_IMPLEMENTED_IN_VERSION", arg0);
        }

        [NotNull]
        public static string INSTALLED_PRODUCTS
        {
            get { return RC.GetStr("INSTALLED_PRODUCTS"); }
        }

        [NotNull]
        public static string INSTANCE
        {
            get { return RC.GetStr("INSTANCE"); }
        }

        /// <summary>
        /// Parameterless property. It is separate from the parameterized INSTANCE_CREATION_*
        /// methods below and sends a key with no arguments.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATED_SUCCESSFULLY
        {
            get { return RC.GetStr("INSTANCE_CREATED_SUCCESSFULLY"); }
        }

        /// <summary>
        /// Nine arguments, arg0 through arg8, follow the key in declared order. The call spans two
        /// lines but is a single call. None of the arguments is optional, so a caller must pass all
        /// nine.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_COMPLETE_MESSAGE([NotNull] object arg0, [NotNull] object arg1,
                                                                [NotNull] object arg2, [NotNull] object arg3, 
                                                                [NotNull] object arg4, [NotNull] object arg5, 
                                                                [NotNull] object arg6, [NotNull] object arg7, 
                                                                [NotNull] object arg8)
        {
            return RC.GetStr("INSTANCE_CREATION_COMPLETE_MESSAGE", arg0, arg1, arg2, arg3, arg4, 
                arg5, arg6, arg7, arg8);
        }

        /// <summary>
        /// The _ENGLISH counterpart takes seven arguments, not nine, so one argument list cannot
        /// serve both methods. Moving a call site from INSTANCE_CREATION_COMPLETE_MESSAGE to this
        /// method means dropping two arguments and rechecking which value lands in each position.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_COMPLETE_MESSAGE_ENGLISH([NotNull] object arg0, [NotNull] object arg1,
                                                          [NotNull] object arg2, [NotNull] object arg3,
                                                          [NotNull] object arg4, [NotNull] object arg5,
                                                          [NotNull] object arg6)
        {
            return RC.GetStr("INSTANCE_CREATION_COMPLETE_MESSAGE_ENGLISH", arg0, arg1, arg2, arg3, arg4,
                arg5, arg6);
        }

        /// <summary>
        /// This internal-error pair, unlike the completion pair, matches: this method and its
        /// _ENGLISH form both take nine arguments in the same order. One argument list can
        /// therefore feed both.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_ERROR_INTERNAL([NotNull] object arg0, [NotNull] object arg1,
                                                              [NotNull] object arg2, [NotNull] object arg3, 
                                                              [NotNull] object arg4, [NotNull] object arg5, 
                                                              [NotNull] object arg6, [NotNull] object arg7, 
                                                              [NotNull] object arg8)
        {
            return RC.GetStr("INSTANCE_CREATION_ERROR_INTERNAL", arg0, arg1, arg2, arg3, arg4, arg5, arg6, 
                arg7, arg8);
        }

        /// <summary>
        /// The key differs from the one above only by the _ENGLISH suffix, and the argument order
        /// is the same. Callers choose which of the two keys to send; nothing here picks for them.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_ERROR_INTERNAL_ENGLISH([NotNull] object arg0, [NotNull] object arg1,
                                                              [NotNull] object arg2, [NotNull] object arg3,
                                                              [NotNull] object arg4, [NotNull] object arg5,
                                                              [NotNull] object arg6, [NotNull] object arg7,
                                                              [NotNull] object arg8)
        {
            return RC.GetStr("INSTANCE_CREATION_ERROR_INTERNAL_ENGLISH", arg0, arg1, arg2, arg3, arg4, arg5, 
                arg6, arg7, arg8);
        }

        /// <summary>
        /// Three arguments. Its _ENGLISH counterpart below also takes three, so the pair can share
        /// one argument list.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_ERROR_MESSAGE([NotNull] object arg0, [NotNull] object arg1,
                                                             [NotNull] object arg2)
        {
            return RC.GetStr("INSTANCE_CREATION_ERROR_MESSAGE", arg0, arg1, arg2);
        }

        [NotNull]
        public static string INSTANCE_CREATION_ERROR_MESSAGE_ENGLISH([NotNull] object arg0, [NotNull] object arg1,
                                                                     [NotNull] object arg2)
        {
            return RC.GetStr("INSTANCE_CREATION_ERROR_MESSAGE_ENGLISH", arg0, arg1, arg2);
        }

        /// <summary>
        /// Four arguments. The _ENGLISH form below also takes four, in the same order.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_MESSAGE([NotNull] object arg0, [NotNull] object arg1,
                                                       [NotNull] object arg2, [NotNull] object arg3)
        {
            return RC.GetStr("INSTANCE_CREATION_MESSAGE", arg0, arg1, arg2, arg3);
        }

        [NotNull]
        public static string INSTANCE_CREATION_MESSAGE_ENGLISH([NotNull] object arg0, [NotNull] object arg1,
                                                                 [NotNull] object arg2, [NotNull] object arg3)
        {
            return RC.GetStr("INSTANCE_CREATION_MESSAGE_ENGLISH", arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// The key is sent exactly as spelled, with three S letters. A search for the two-S
        /// spelling finds neither this property nor its key.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_MESSSAGE_STRUCTURAL
        {
            get { return RC.GetStr("INSTANCE_CREATION_MESSSAGE_STRUCTURAL"); }
        }

        /// <summary>
        /// Parameterless, like the other plain INSTANCE_* properties here. Its result is whatever
        /// RC.GetStr returns for this key on each read.
        /// </summary>
        [NotNull]
        public static string INSTANCE_CREATION_TIMEOUT_WARNING
        {
            get { return RC.GetStr("INSTANCE_CREATION_TIMEOUT_WARNING"); }
        }

        [NotNull]
        public static string INSTANCE_ID_STR
        {
            get { return RC.GetStr("INSTANCE_ID_STR"); }
        }

        [NotNull]
        public static string INSTANCE_IN_LIST_ALLOWED
        {
            get { return RC.GetStr("INSTANCE_IN_LIST_ALLOWED"); }
        }

        /// <summary>
        /// INSTANCE_MOBILE_COMPLETE_EN, _FR and _NL are three separate methods with one argument
        /// each. No member here chooses among them, so the caller decides which key is sent.
        /// </summary>
        [NotNull]
        public static string INSTANCE_MOBILE_COMPLETE_EN([NotNull] object arg0)
        {
            return RC.GetStr("INSTANCE_MOBILE_COMPLETE_EN", arg0);
        }

        [NotNull]
        public static string INSTANCE_MOBILE_COMPLETE_FR([NotNull] object arg0)
        {
            return RC.GetStr("INSTANCE_MOBILE_COMPLETE_FR", arg0);
        }

        [NotNull]
        public static string INSTANCE_MOBILE_COMPLETE_NL([NotNull] object arg0)
        {
            return RC.GetStr("INSTANCE_MOBILE_COMPLETE_NL", arg0);
        }

        [NotNull]
        public static string INSTANCE_NOT_SET
        {
            get { return RC.GetStr("INSTANCE_NOT_SET"); }
        }

        [NotNull]
        public static string INSUF_PRIV
        {
            get { return RC.GetStr("INSUF_PRIV"); }
        }

        /// <summary>
        /// One argument follows the key. Unlike INSUF_PRIV above, which takes nothing, this member
        /// carries a value into the text.
        /// </summary>
        [NotNull]
        public static string INSUFFICIENT_RIGHTS_TO_MODIFY([NotNull] object arg0)
        {
            return RC.GetStr("INSUFFICIENT_RIGHTS_TO_MODIFY", arg0);
        }

        [NotNull]
        public static string INTERNAL_SERVER_ERROR
        {
            get { return RC.GetStr("INTERNAL_SERVER_ERROR"); }
        }

        [NotNull]
        public static string INVALID_ADDRESS_NEED_TO_CONNECT
        {
            get { return RC.GetStr("INVALID_ADDRESS_NEED_TO_CONNECT"); }
        }

        [NotNull]
        public static string INVALID_ADDRESS_TITLE
        {
            get { return RC.GetStr("INVALID_ADDRESS_TITLE"); }
        }

        /// <summary>
        /// INVALID_ADMIN_XID takes one argument, while INVALID_XID further down is a property with
        /// none. They send different keys and cannot replace each other.
        /// </summary>
        [NotNull]
        public static string INVALID_ADMIN_XID([NotNull] object arg0)
        {
            return RC.GetStr("INVALID_ADMIN_XID", arg0);
        }

        /// <summary>
        /// Two arguments. In INVALID_DATA_X_IN_Y("Zip", "Row 3"), "Zip" goes second and "Row 3"
        /// goes third, after the key.
        /// </summary>
        [NotNull]
        public static string INVALID_DATA_X_IN_Y([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("INVALID_DATA_X_IN_Y", arg0, arg1);
        }

        [NotNull]
        public static string INVALID_DEVICE_ID
        {
            get { return RC.GetStr("INVALID_DEVICE_ID"); }
        }

        [NotNull]
        public static string INVALID_EMAIL_ADDRESS
        {
            get { return RC.GetStr("INVALID_EMAIL_ADDRESS"); }
        }

        [NotNull]
        public static string INVALID_FILE_FORMAT
        {
            get { return RC.GetStr("INVALID_FILE_FORMAT"); }
        }

        [NotNull]
        public static string INVALID_IMAGE
        {
            get { return RC.GetStr("INVALID_IMAGE"); }
        }

        /// <summary>
        /// One argument follows the key. An object of any type can be passed, because the parameter
        /// is object and nothing here converts it.
        /// </summary>
        [NotNull]
        public static string INVALID_INSTALL([NotNull] object arg0)
        {
            return RC.GetStr("INVALID_INSTALL", arg0);
        }

        /// <summary>
        /// INVALID_IP_RANGE_LOGIN_ERROR, INVALID_IP_RANGE_STR and INVALID_IP_RANGE_WITH_EXAMPLE
        /// send three distinct keys. None takes input, and none depends on another.
        /// </summary>
        [NotNull]
        public static string INVALID_IP_RANGE_LOGIN_ERROR
        {
            get { return RC.GetStr("INVALID_IP_RANGE_LOGIN_ERROR"); }
        }

        [NotNull]
        public static string INVALID_IP_RANGE_STR
        {
            get { return RC.GetStr("INVALID_IP_RANGE_STR"); }
        }

        [NotNull]
        public static string INVALID_IP_RANGE_WITH_EXAMPLE
        {
            get { return RC.GetStr("INVALID_IP_RANGE_WITH_EXAMPLE"); }
        }

        /// <summary>
        /// INVALID_KEYCODE takes one argument. INVALID_KEYCODE_LENGTH below is a separate
        /// parameterless key and is not built from this one.
        /// </summary>
        [NotNull]
        public static string INVALID_KEYCODE([NotNull] object arg0)
        {
            return RC.GetStr("INVALID_KEYCODE", arg0);
        }

        [NotNull]
        public static string INVALID_KEYCODE_LENGTH
        {
            get { return RC.GetStr("INVALID_KEYCODE_LENGTH"); }
        }

        [NotNull]
        public static string INVALID_LOGIN
        {
            get { return RC.GetStr("INVALID_LOGIN"); }
        }

        /// <summary>
        /// One argument follows the key. Whatever object the caller passes goes to RC.GetStr
        /// unchanged.
        /// </summary>
        [NotNull]
        public static string INVALID_NET_DATA_PATH([NotNull] object arg0)
        {
            return RC.GetStr("INVALID_NET_DATA_PATH", arg0);
        }

        [NotNull]
        public static string INVALID_OS
        {
            get { return RC.GetStr("INVALID_OS"); }
        }

        [NotNull]
        public static string INVALID_PATH_WARNING
        {
            get { return RC.GetStr("INVALID_PATH_WARNING"); }
        }

        [NotNull]
        public static string INVALID_URL
        {
            get { return RC.GetStr("INVALID_URL"); }
        }

        [NotNull]
        public static string INVALID_VALUE
        {
            get { return RC.GetStr("INVALID_VALUE"); }
        }

        [NotNull]
        public static string INVALID_XID
        {
            get { return RC.GetStr("INVALID_XID"); }
        }

        [NotNull]
        public static string INVALID_ZIP_FILE
        {
            get { return RC.GetStr("INVALID_ZIP_FILE"); }
        }

        [NotNull]
        public static string INVALID_ZIPCODE
        {
            get { return RC.GetStr("INVALID_ZIPCODE"); }
        }

        [NotNull]
        public static string INVERNESS
        {
            get { return RC.GetStr("INVERNESS"); }
        }

        [NotNull]
        public static string IOWA
        {
            get { return RC.GetStr("IOWA"); }
        }

        /// <summary>
        /// The IP_* properties from here on each send their own key. IP_RANGE and IP_RANGES differ
        /// only by the final letter, so the keys must not be merged.
        /// </summary>
        [NotNull]
        public static string IP_ADDRESS_RANGE
        {
            get { return RC.GetStr("IP_ADDRESS_RANGE"); }
        }

        [NotNull]
        public static string IP_ALREADY_EXISTS
        {
            get { return RC.GetStr("IP_ALREADY_EXISTS"); }
        }

        [NotNull]
        public static string IP_RANGE
        {
            get { return RC.GetStr("IP_RANGE"); }
        }

        [NotNull]
        public static string IP_RANGE_ALREADY_EXISTS
        {
            get { return RC.GetStr("IP_RANGE_ALREADY_EXISTS"); }
        }

        [NotNull]
        public static string IP_RANGES
        {
            get { return RC.GetStr("IP_RANGES"); }
        }

        [NotNull]
        public static string IP_REG_TAB_DESCRIPTION
        {
            get { return RC.GetStr("IP_REG_TAB_DESCRIPTION"); }
        }

        [NotNull]
        public static string IP_REGISTRATION
        {
            get { return RC.GetStr("IP_REGISTRATION"); }
        }

        [NotNull]
        public static string IS_AN_ADMIN
        {
            get { return RC.GetStr("IS_AN_ADMIN"); }
        }

        /// <summary>
        /// IS_BLANK and IS_EMPTY send different keys, so code that picks one of them gets that
        /// key's result, not the other's.
        /// </summary>
        [NotNull]
        public static string IS_BLANK
        {
            get { return RC.GetStr("IS_BLANK"); }
        }

        [NotNull]
        public static string IS_EMPTY
        {
            get { return RC.GetStr("IS_EMPTY"); }
        }

        [NotNull]
        public static string IS_GREATER_THAN_THE_MAXIMUM_DATE_ALLOWED
        {
            get { return RC.GetStr("IS_GREATER_THAN_THE_MAXIMUM_DATE_ALLOWED"); }
        }

        [NotNull]
        public static string IS_IN_THE_FUTURE
        {
            get { return RC.GetStr("IS_IN_THE_FUTURE"); }
        }

        [NotNull]
        public static string IS_INTERNATIONAL
        {
            get { return RC.GetStr("IS_INTERNATIONAL"); }
        }

        [NotNull]
        public static string IS_LESS_THAN_THE_MINIMUM_DATE_ALLOWED
        {
            get { return RC.GetStr("IS_LESS_THAN_THE_MINIMUM_DATE_ALLOWED"); }
        }

        /// <summary>
        /// IS_NOT_EMPTY, IS_NOT_NULL and IS_NULL are independent keys. No member here derives one
        /// from another by adding or removing NOT.
        /// </summary>
        [NotNull]
        public static string IS_NOT_EMPTY
        {
            get { return RC.GetStr("IS_NOT_EMPTY"); }
        }

        [NotNull]
        public static string IS_NOT_NULL
        {
            get { return RC.GetStr("IS_NOT_NULL"); }
        }

        [NotNull]
        public static string IS_NULL
        {
            get { return RC.GetStr("IS_NULL"); }
        }

        [NotNull]
        public static string IS_ROOFING_ONLY
        {
            get { return RC.GetStr("IS_ROOFING_ONLY"); }
        }

        [NotNull]
        public static string ISLE_OF_WIGHT
        {
            get { return RC.GetStr("ISLE_OF_WIGHT"); }
        }

        [NotNull]
        public static string ITALIC
        {
            get { return RC.GetStr("ITALIC"); }
        }

        [NotNull]
        public static string ITEM
        {
            get { return RC.GetStr("ITEM"); }
        }

        /// <summary>
        /// ITEM_UPDATE_COMPLETE and ITEM_UPDATE_FAILED below each take one argument in the same
        /// position. A caller can pass the same value to either, depending on the outcome it
        /// reports.
        /// </summary>
        [NotNull]
        public static string ITEM_UPDATE_COMPLETE([NotNull] object arg0)
        {
            return RC.GetStr("ITEM_UPDATE_COMPLETE", arg0);
        }

        [NotNull]
        public static string ITEM_UPDATE_FAILED([NotNull] object arg0)
        {
            return RC.GetStr("ITEM_UPDATE_FAILED", arg0);
        }

        [NotNull]
        public static string JOB_TYPE_CONTENTS
        {
            get { return RC.GetStr("JOB_TYPE_CONTENTS"); }
        }

        /// <summary>
        /// JUMP_TO_PAGE and JUMP_TO_PAGE1 are two separate keys. As with INSERT_TOKEN1, the digit
        /// belongs to the key text.
        /// </summary>
        [NotNull]
        public static string JUMP_TO_PAGE
        {
            get { return RC.GetStr("JUMP_TO_PAGE"); }
        }

        [NotNull]
        public static string JUMP_TO_PAGE1
        {
            get { return RC.GetStr("JUMP_TO_PAGE1"); }
        }

        [NotNull]
        public static string KANSAS
        {
            get { return RC.GetStr("KANSAS"); }
        }

        [NotNull]
        public static string KENT
        {
            get { return RC.GetStr("KENT"); }
        }

        [NotNull]
        public static string KENTUCKY
        {
            get { return RC.GetStr("KENTUCKY"); }
        }

        [NotNull]
        public static string KERRY
        {
            get { return RC.GetStr("KERRY"); }
        }

        [NotNull]
        public static string KEYCODE_REFRESH_FAILS
        {
            get { return RC.GetStr("KEYCODE_REFRESH_FAILS"); }
        }

        [NotNull]
        public static string KILDARE
        {
            get { return RC.GetStr("KILDARE"); }
        }

        [NotNull]
        public static string KILKENNY
        {
            get { return RC.GetStr("KILKENNY"); }
        }

        [NotNull]
        public static string KINCARDINESHIRE
        {
            get { return RC.GetStr("KINCARDINESHIRE"); }
        }

        [NotNull]
        public static string KINROSS_SHIRE
        {
            get { return RC.GetStr("KINROSS_SHIRE"); }
        }

        [NotNull]
        public static string KIRKCUDBRIGHTSHIRE
        {
            get { return RC.GetStr("KIRKCUDBRIGHTSHIRE"); }
        }

        [NotNull]
        public static string LANARKSHIRE
        {
            get { return RC.GetStr("LANARKSHIRE"); }
        }

        [NotNull]
        public static string LANCASHIRE
        {
            get { return RC.GetStr("LANCASHIRE"); }
        }

        /// <summary>
        /// The LANGUAGE_* properties send one key per language, plus LANGUAGE_UNKNOWN. Nothing here
        /// maps a language code to a property, so callers choose the member directly.
        /// </summary>
        [NotNull]
        public static string LANGUAGE
        {
            get { return RC.GetStr("LANGUAGE"); }
        }

        [NotNull]
        public static string LANGUAGE_DUTCH
        {
            get { return RC.GetStr("LANGUAGE_DUTCH"); }
        }

        [NotNull]
        public static string LANGUAGE_ENGLISH
        {
            get { return RC.GetStr("LANGUAGE_ENGLISH"); }
        }

        [NotNull]
        public static string LANGUAGE_FRENCH
        {
            get { return RC.GetStr("LANGUAGE_FRENCH"); }
        }

        [NotNull]
        public static string LANGUAGE_GERMAN
        {
            get { return RC.GetStr("LANGUAGE_GERMAN"); }
        }

        [NotNull]
        public static string LANGUAGE_PORTUGUESE
        {
            get { return RC.GetStr("LANGUAGE_PORTUGUESE"); }
        }

        [NotNull]
        public static string LANGUAGE_SPANISH
        {
            get { return RC.GetStr("LANGUAGE_SPANISH"); }
        }

        [NotNull]
        public static string LANGUAGE_UNKNOWN
        {
            get { return RC.GetStr("LANGUAGE_UNKNOWN"); }
        }

        [NotNull]
        public static string LAOIS
        {
            get { return RC.GetStr("LAOIS"); }
        }

        [NotNull]
        public static string LARGE_FILE
        {
            get { return RC.GetStr("LARGE_FILE"); }
        }

        [NotNull]
        public static string LAST_LOGIN
        {
            get { return RC.GetStr("LAST_LOGIN"); }
        }

        [NotNull]
        public static string LAST_PAGE
        {
            get { return RC.GetStr("LAST_PAGE"); }
        }

        [NotNull]
        public static string LATER
        {
            get { return RC.GetStr("LATER"); }
        }

        [NotNull]
        public static string LATITUDE
        {
            get { return RC.GetStr("LATITUDE"); }
        }

        /// <summary>
        /// LCM_DIFFERENT takes nothing. LCM_DIFFERENT_PARAMS below takes two arguments and sends
        /// its own key; it does not reuse this one.
        /// </summary>
        [NotNull]
        public static string LCM_DIFFERENT
        {
            get { return RC.GetStr("LCM_DIFFERENT"); }
        }

        /// <summary>
        /// arg0 is sent before arg1, after the key. Both are object, so a call site that swaps them
        /// still compiles.
        /// </summary>
        [NotNull]
        public static string LCM_DIFFERENT_PARAMS([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("LCM_DIFFERENT_PARAMS", arg0, arg1);
        }

        [NotNull]
        public static string LEFT
        {
            get { return RC.GetStr("LEFT"); }
        }

        [NotNull]
        public static string LEICESTERSHIRE
        {
            get { return RC.GetStr("LEICESTERSHIRE"); }
        }

        [NotNull]
        public static string LEITRIM
        {
            get { return RC.GetStr("LEITRIM"); }
        }

        [NotNull]
        public static string LESS
        {
            get { return RC.GetStr("LESS"); }
        }

        [NotNull]
        public static string LEVEL
        {
            get { return RC.GetStr("LEVEL"); }
        }

        /// <summary>
        /// LICENSE, LICENSE_AGREEMENT and LICENSE_AGREEMENT_ADDENDUM are three distinct keys. A
        /// change to one leaves the others unaffected.
        /// </summary>
        [NotNull]
        public static string LICENSE
        {
            get { return RC.GetStr("LICENSE"); }
        }

        [NotNull]
        public static string LICENSE_AGREEMENT
        {
            get { return RC.GetStr("LICENSE_AGREEMENT"); }
        }

        [NotNull]
        public static string LICENSE_AGREEMENT_ADDENDUM
        {
            get { return RC.GetStr("LICENSE_AGREEMENT_ADDENDUM"); }
        }

        [NotNull]
        public static string LICENSE_CONFIG_APP_FAILED
        {
            get { return RC.GetStr("LICENSE_CONFIG_APP_FAILED"); }
        }
        
        [NotNull]
        public static string LICENSE_HAS_BEEN_UPDATED_BY_VELMERO
        {
            get { return RC.GetStr("LICENSE_HAS_BEEN_UPDATED_BY_VELMERO"); }
        }

        [NotNull]
        public static string LICENSE_START_DATE_ERROR
        {
            get { return RC.GetStr("LICENSE_START_DATE_ERROR"); }
        }

        [NotNull]
        public static string LICENSE_UPDATE_SAVE_ERROR
        {
            get { return RC.GetStr("LICENSE_UPDATE_SAVE_ERROR"); }
        }

        [NotNull]
        public static string LICENSED_USERS
        {
            get { return RC.GetStr("LICENSED_USERS"); }
        }

        [NotNull]
        public static string LICENSES
        {
            get { return RC.GetStr("LICENSES"); }
        }

        /// <summary>
        /// Two arguments in declared order after the key. Nothing here compares or validates the
        /// two values; they are passed through as given.
        /// </summary>
        [NotNull]
        public static string LICENSES_EXCEEDS_AVAILABLE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("LICENSES_EXCEEDS_AVAILABLE", arg0, arg1);
        }

        /// <summary>
        /// The three LICENSES_*_PROMPT properties send separate keys with no arguments. Each read
        /// calls RC.GetStr again.
        /// </summary>
        [NotNull]
        public static string LICENSES_REMAINING_PROMPT
        {
            get { return RC.GetStr("LICENSES_REMAINING_PROMPT"); }
        }

        [NotNull]
        public static string LICENSES_TO_ADD_PROMPT
        {
            get { return RC.GetStr("LICENSES_TO_ADD_PROMPT"); }
        }

        [NotNull]
        public static string LICENSES_TO_REMOVE_PROMPT
        {
            get { return RC.GetStr("LICENSES_TO_REMOVE_PROMPT"); }
        }

        [NotNull]
        public static string LIMERICK
        {
            get { return RC.GetStr("LIMERICK"); }
        }

        [NotNull]
        public static string LINCOLNSHIRE
        {
            get { return RC.GetStr("LINCOLNSHIRE"); }
        }

        [NotNull]
        public static string LINK_XID
        {
            get { return RC.GetStr("LINK_XID"); }
        }

        /// <summary>
        /// Parameterless, like most members here. Its key must match the property's text exactly,
        /// because nothing here links the property name to the string.
        /// </summary>
        [NotNull]
        public static string LIST_APPLICATIONS_FAILED
        {
            get { return RC.GetStr("LIST_APPLICATIONS_FAILED"); }
        }
    }
}
