/*
 * Exposes text entries as static members of RS, and each member passes a fixed key string to
 * RC.GetStr and returns what that call gives back. Entries that need no values are read-only
 * properties. Entries whose text takes values are methods with one to three object parameters,
 * which they pass on after the key in the order received. No field or cache is declared here, so
 * every read makes a fresh RC.GetStr call. Callers reach any entry by member name alone, with no
 * instance to create and no setup call in this code.
 */
using Core.Sys;
namespace Core.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// The property name and the key literal are the same text here. Renaming the property
        /// leaves the lookup alone, but editing the literal changes which key reaches RC.GetStr.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_CHANGED_DATABASE
        {
            get
            {
                // The getter runs this call on every access. Two reads in a row make two separate
                // RC.GetStr calls, because nothing stores the first result.
                return RC.GetStr("SUCCESSFULLY_CHANGED_DATABASE");
            }
        }
        /// <summary>
        /// Like the entry above, this is a getter with no parameters. Nothing here can put a table
        /// count or table name into the text, because RC.GetStr gets only the key.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_CLEARED_TABLES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_CLEARED_TABLES");
            }
        }
        /// <summary>
        /// The cleared, created, dropped, exported and loaded table messages are separate keys.
        /// None of them is built from a shared stem at run time, so each has to be renamed on its
        /// own.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_CREATED_TABLES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_CREATED_TABLES");
            }
        }
        /// <summary>
        /// The member name ends in a plain S, but its key ends in "(S)". Parentheses cannot appear
        /// in an identifier, so the name and the key differ here and only the literal decides the
        /// lookup.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_DELETED_DATABASES
        {
            get
            {
                // The literal has to keep "(S)" exactly as written, because dropping the
                // parentheses would send a different key to RC.GetStr than the entry it is meant
                // to read.
                return RC.GetStr("SUCCESSFULLY_DELETED_DATABASE(S)");
            }
        }
        [NotNull]
        public static string SUCCESSFULLY_DROPPED_TABLES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_DROPPED_TABLES");
            }
        }
        [NotNull]
        public static string SUCCESSFULLY_EXPORTED_TABLES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_EXPORTED_TABLES");
            }
        }
        /// <summary>
        /// The property name and its key share one spelling. The literal is the only thing passed
        /// to RC.GetStr, so it must keep that exact spelling even if the property is renamed.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_LOADED_TALBES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_LOADED_TALBES");
            }
        }
        /// <summary>
        /// This is the same "(S)" case as the deleted-databases entry: the member name has a bare S
        /// and the literal keeps the parentheses.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_RESTORED_DATABASES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_RESTORED_DATABASE(S)");
            }
        }
        [NotNull]
        public static string SUCCESSFULLY_SAVED
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_SAVED");
            }
        }
        /// <summary>
        /// This text is still read through a getter with no parameters. Which ranges were invalid
        /// cannot be inserted by this call, so any such detail has to be shown by the caller next
        /// to it.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_SAVED_BUT_INVALID_IP_RANGES
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_SAVED_BUT_INVALID_IP_RANGES");
            }
        }
        /// <summary>
        /// Another fixed message. The getter passes only the key, so the returned text is the same
        /// on every read unless RC.GetStr itself returns something different.
        /// </summary>
        [NotNull]
        public static string SUCCESSFULLY_SYNC_USER_DATA
        {
            get
            {
                return RC.GetStr("SUCCESSFULLY_SYNC_USER_DATA");
            }
        }
        /// <summary>
        /// Place-name entries like this one sit among the message keys and use the same getter
        /// shape, with nothing in the code grouping them apart from the rest.
        /// </summary>
        [NotNull]
        public static string SUFFOLK
        {
            get
            {
                return RC.GetStr("SUFFOLK");
            }
        }
        [NotNull]
        public static string SUITE_ABBREV
        {
            get
            {
                return RC.GetStr("SUITE_ABBREV");
            }
        }
        [NotNull]
        public static string SUITE_COUNTY_SL
        {
            get
            {
                return RC.GetStr("SUITE_COUNTY_SL");
            }
        }
        /// <summary>
        /// The data path comes back as a plain string from RC.GetStr, like every other entry here.
        /// This member does no path joining or checking of its own.
        /// </summary>
        [NotNull]
        public static string SUITE_DATA_PATH
        {
            get
            {
                return RC.GetStr("SUITE_DATA_PATH");
            }
        }
        [NotNull]
        public static string SUITE_NAME
        {
            get
            {
                return RC.GetStr("SUITE_NAME");
            }
        }
        [NotNull]
        public static string SUITE_STATE_SL
        {
            get
            {
                return RC.GetStr("SUITE_STATE_SL");
            }
        }
        /// <summary>
        /// This is a fixed error text with no parameters, so the call site cannot pass a count or a
        /// device into it.
        /// </summary>
        [NotNull]
        public static string SUITE_UI_DEVICE_MULT_IMAGES_ERR
        {
            get
            {
                return RC.GetStr("SUITE_UI_DEVICE_MULT_IMAGES_ERR");
            }
        }
        [NotNull]
        public static string SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS
        {
            get
            {
                return RC.GetStr("SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS");
            }
        }
        /// <summary>
        /// This is a method rather than a property because it forwards two values. Its key carries
        /// a _FORMAT suffix, so it reads a different entry from the
        /// SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS property just above, although the two sit side by
        /// side.
        /// </summary>
        [NotNull]
        public static string SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS_FORMAT([NotNull] object arg0, [NotNull] object arg1)
        {
            // arg0 and arg1 go to RC.GetStr after the key, in the order received. Swapping them at
            // the call site swaps what RC.GetStr receives in those positions.
            return RC.GetStr("SUITE_UI_IMAGE_VIEW_EXPORT_SUCCESS_FORMAT", arg0, arg1);
        }
        /// <summary>
        /// This method takes one value. For example, SUITE_UI_IMAGE_VIEW_OVERWRITE(x) becomes
        /// RC.GetStr("SUITE_UI_IMAGE_VIEW_OVERWRITE", x).
        /// </summary>
        [NotNull]
        public static string SUITE_UI_IMAGE_VIEW_OVERWRITE([NotNull] object arg0)
        {
            return RC.GetStr("SUITE_UI_IMAGE_VIEW_OVERWRITE", arg0);
        }
        /// <summary>
        /// Like the overwrite entry, this forwards one value after its own key. The two methods
        /// differ only in the key literal.
        /// </summary>
        [NotNull]
        public static string SUITE_UI_IMAGE_VIEW_WRITE_ERROR([NotNull] object arg0)
        {
            return RC.GetStr("SUITE_UI_IMAGE_VIEW_WRITE_ERROR", arg0);
        }
        [NotNull]
        public static string SUN
        {
            get
            {
                return RC.GetStr("SUN");
            }
        }
        [NotNull]
        public static string SUPER
        {
            get
            {
                return RC.GetStr("SUPER");
            }
        }
        /// <summary>
        /// SUPPORT and the three SUPPORT_ entries after it share a prefix but are four separate
        /// keys. Reading SUPPORT never involves the longer ones.
        /// </summary>
        [NotNull]
        public static string SUPPORT
        {
            get
            {
                return RC.GetStr("SUPPORT");
            }
        }
        [NotNull]
        public static string SUPPORT_HAS_ALREADY_SWAPPED
        {
            get
            {
                return RC.GetStr("SUPPORT_HAS_ALREADY_SWAPPED");
            }
        }
        [NotNull]
        public static string SUPPORT_PHONE_NUMBER
        {
            get
            {
                return RC.GetStr("SUPPORT_PHONE_NUMBER");
            }
        }
        /// <summary>
        /// The property name and key match letter for letter. This entry takes no values, so an
        /// address cannot be passed in through this member.
        /// </summary>
        [NotNull]
        public static string SUPPORT_SWAPPED_XN_ADDRESS_TEXT
        {
            get
            {
                return RC.GetStr("SUPPORT_SWAPPED_XN_ADDRESS_TEXT");
            }
        }
        [NotNull]
        public static string SURREY
        {
            get
            {
                return RC.GetStr("SURREY");
            }
        }
        [NotNull]
        public static string SUTHERLAND
        {
            get
            {
                return RC.GetStr("SUTHERLAND");
            }
        }
        /// <summary>
        /// This is a plain getter, read the same way as the messages. The code does not mark which
        /// entries are labels and which are messages.
        /// </summary>
        [NotNull]
        public static string SYNC_USER_XID
        {
            get
            {
                return RC.GetStr("SYNC_USER_XID");
            }
        }
        [NotNull]
        public static string SYS_SKIPPED_ITEM
        {
            get
            {
                return RC.GetStr("SYS_SKIPPED_ITEM");
            }
        }
        /// <summary>
        /// Unlike the table messages that are properties, this method takes arg0 and passes it
        /// straight after the key. The object parameter type lets a caller pass any value without
        /// converting it first.
        /// </summary>
        [NotNull]
        public static string TABLE_DOESNT_EXIST([NotNull] object arg0)
        {
            return RC.GetStr("TABLE_DOESNT_EXIST", arg0);
        }
        [NotNull]
        public static string TABLE_DOESNT_STORE_BLOBS_ON_FILE_SYSTEM([NotNull] object arg0)
        {
            return RC.GetStr("TABLE_DOESNT_STORE_BLOBS_ON_FILE_SYSTEM", arg0);
        }
        /// <summary>
        /// There is no parameter here, so this text cannot name the table. Compare
        /// TABLE_DOESNT_EXIST above, which forwards one value.
        /// </summary>
        [NotNull]
        public static string TABLE_DROPPED_COULDNT_RECREATE
        {
            get
            {
                return RC.GetStr("TABLE_DROPPED_COULDNT_RECREATE");
            }
        }
        /// <summary>
        /// This forwards a single value after the key, with the same shape as the other
        /// one-argument table messages.
        /// </summary>
        [NotNull]
        public static string TABLE_NOT_IN_DATA_SET([NotNull] object arg0)
        {
            return RC.GetStr("TABLE_NOT_IN_DATA_SET", arg0);
        }
        [NotNull]
        public static string TABLE_SETUP_IS_ALREADY_IN_PROGRESS
        {
            get
            {
                return RC.GetStr("TABLE_SETUP_IS_ALREADY_IN_PROGRESS");
            }
        }
        /// <summary>
        /// The AND and OR joiners are plain properties, while every comparison entry between them
        /// is a method. A caller describing a combined filter reads the joiner separately from each
        /// comparison text.
        /// </summary>
        [NotNull]
        public static string TAG_FILTER_AND_TEXT
        {
            get
            {
                return RC.GetStr("TAG_FILTER_AND_TEXT");
            }
        }
        /// <summary>
        /// Each comparison in this group has a _NEGATIVE twin with the same parameter list, and the
        /// two differ only in key. Choosing between them is up to the caller, because no member
        /// here branches on a flag.
        /// </summary>
        [NotNull]
        public static string TAG_FILTER_BEGINS_WITH([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_BEGINS_WITH", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_BEGINS_WITH_NEGATIVE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_BEGINS_WITH_NEGATIVE", arg0, arg1);
        }
        /// <summary>
        /// BETWEEN is the only comparison that forwards three values, arg0 to arg2 in order. Its
        /// negative twin has the same count, so switching between the two needs no change to the
        /// arguments.
        /// </summary>
        [NotNull]
        public static string TAG_FILTER_BETWEEN([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
        {
            return RC.GetStr("TAG_FILTER_BETWEEN", arg0, arg1, arg2);
        }
        [NotNull]
        public static string TAG_FILTER_BETWEEN_NEGATIVE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
        {
            return RC.GetStr("TAG_FILTER_BETWEEN_NEGATIVE", arg0, arg1, arg2);
        }
        /// <summary>
        /// CONTAIN and its twin take two values, like BEGINS_WITH and ENDS_WITH. Only the key
        /// literal tells these members apart.
        /// </summary>
        [NotNull]
        public static string TAG_FILTER_CONTAIN([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_CONTAIN", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_CONTAIN_NEGATIVE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_CONTAIN_NEGATIVE", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_ENDS_WITH([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_ENDS_WITH", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_ENDS_WITH_NEGATIVE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_ENDS_WITH_NEGATIVE", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_EQUALS([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_EQUALS", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_EQUALS_NEGATIVE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_EQUALS_NEGATIVE", arg0, arg1);
        }
        /// <summary>
        /// The greater-than and less-than entries also take exactly two values. The parameter count
        /// is fixed by the signature, so a call with a third value would not compile.
        /// </summary>
        [NotNull]
        public static string TAG_FILTER_GREATER_THAN([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_GREATER_THAN", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_GREATER_THAN_NEGATIVE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_GREATER_THAN_NEGATIVE", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_LESS_THAN([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_LESS_THAN", arg0, arg1);
        }
        [NotNull]
        public static string TAG_FILTER_LESS_THAN_NEGATIVE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("TAG_FILTER_LESS_THAN_NEGATIVE", arg0, arg1);
        }
        /// <summary>
        /// The OR joiner pairs with the AND joiner above. Both are fixed texts with no parameters.
        /// </summary>
        [NotNull]
        public static string TAG_FILTER_OR_TEXT
        {
            get
            {
                return RC.GetStr("TAG_FILTER_OR_TEXT");
            }
        }
        /// <summary>
        /// The TAG_TYPE entries are eight plain properties, one per type name, with no parameters.
        /// Adding a type means adding another getter with its own key literal.
        /// </summary>
        [NotNull]
        public static string TAG_TYPE_CONTACT
        {
            get
            {
                return RC.GetStr("TAG_TYPE_CONTACT");
            }
        }
        [NotNull]
        public static string TAG_TYPE_CURRENCY
        {
            get
            {
                return RC.GetStr("TAG_TYPE_CURRENCY");
            }
        }
        [NotNull]
        public static string TAG_TYPE_DATE
        {
            get
            {
                return RC.GetStr("TAG_TYPE_DATE");
            }
        }
        /// <summary>
        /// TAG_TYPE_DATE and TAG_TYPE_DATETIME are separate keys. The shorter one is not a prefix
        /// lookup for the longer one.
        /// </summary>
        [NotNull]
        public static string TAG_TYPE_DATETIME
        {
            get
            {
                return RC.GetStr("TAG_TYPE_DATETIME");
            }
        }
        [NotNull]
        public static string TAG_TYPE_NUMBER
        {
            get
            {
                return RC.GetStr("TAG_TYPE_NUMBER");
            }
        }
        [NotNull]
        public static string TAG_TYPE_PICKLIST
        {
            get
            {
                return RC.GetStr("TAG_TYPE_PICKLIST");
            }
        }
        [NotNull]
        public static string TAG_TYPE_RESOURCE
        {
            get
            {
                return RC.GetStr("TAG_TYPE_RESOURCE");
            }
        }
        [NotNull]
        public static string TAG_TYPE_TEXT
        {
            get
            {
                return RC.GetStr("TAG_TYPE_TEXT");
            }
        }
        /// <summary>
        /// This forwards one value after the key, so the text can carry whatever object the caller
        /// passes for the profile.
        /// </summary>
        [NotNull]
        public static string TARGET_VERSION_NOT_SPECIFIED_FOR_PROFILE([NotNull] object arg0)
        {
            return RC.GetStr("TARGET_VERSION_NOT_SPECIFIED_FOR_PROFILE", arg0);
        }
        [NotNull]
        public static string TEESSIDE
        {
            get
            {
                return RC.GetStr("TEESSIDE");
            }
        }
        [NotNull]
        public static string TEMPORARY
        {
            get
            {
                return RC.GetStr("TEMPORARY");
            }
        }
        [NotNull]
        public static string TENNESSEE
        {
            get
            {
                return RC.GetStr("TENNESSEE");
            }
        }
        [NotNull]
        public static string TEXAS
        {
            get
            {
                return RC.GetStr("TEXAS");
            }
        }
        /// <summary>
        /// The TEXT_ entries here are fixed strings with no parameters, read through the same
        /// getter pattern as the messages.
        /// </summary>
        [NotNull]
        public static string TEXT_BEING_CHECKED
        {
            get
            {
                return RC.GetStr("TEXT_BEING_CHECKED");
            }
        }
        [NotNull]
        public static string TEXT_EDITOR
        {
            get
            {
                return RC.GetStr("TEXT_EDITOR");
            }
        }
        [NotNull]
        public static string TEXT_LOWERCASE
        {
            get
            {
                return RC.GetStr("TEXT_LOWERCASE");
            }
        }
        [NotNull]
        public static string TEXT_TO_FIND
        {
            get
            {
                return RC.GetStr("TEXT_TO_FIND");
            }
        }
        /// <summary>
        /// Each of the THE_..._FIELD_CANNOT_BE_BLANK entries is a property with no parameters, one
        /// per field. Each field's text is therefore its own key rather than one text with the
        /// field name passed in.
        /// </summary>
        [NotNull]
        public static string THE_ADDRESS_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_ADDRESS_FIELD_CANNOT_BE_BLANK");
            }
        }
        [NotNull]
        public static string THE_CITY_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_CITY_FIELD_CANNOT_BE_BLANK");
            }
        }
        [NotNull]
        public static string THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_COMPANY_NAME_FIELD_CANNOT_BE_BLANK");
            }
        }
        [NotNull]
        public static string THE_CONTENT_HAS_BEEN_CHANGED_WOULD_YOU_LIKE_TO_SAVE_IT
        {
            get
            {
                return RC.GetStr("THE_CONTENT_HAS_BEEN_CHANGED_WOULD_YOU_LIKE_TO_SAVE_IT");
            }
        }
        [NotNull]
        public static string THE_COUNTY_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_COUNTY_FIELD_CANNOT_BE_BLANK");
            }
        }
        /// <summary>
        /// This method takes two values and forwards them in order after the key, unlike the
        /// blank-field properties around it.
        /// </summary>
        [NotNull]
        public static string THE_DATEDESC_MESSAGE([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("THE_DATEDESC_MESSAGE", arg0, arg1);
        }
        [NotNull]
        public static string THE_EMAIL_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_EMAIL_FIELD_CANNOT_BE_BLANK");
            }
        }
        /// <summary>
        /// This key is different from THE_EMAIL_FIELD_CANNOT_BE_BLANK just above, although both
        /// deal with an empty email field. The two are read independently.
        /// </summary>
        [NotNull]
        public static string THE_EMAIL_FIELD_EMPTY_NO_TRANSFER
        {
            get
            {
                return RC.GetStr("THE_EMAIL_FIELD_EMPTY_NO_TRANSFER");
            }
        }
        /// <summary>
        /// The key contains "{0}" with braces, which cannot appear in an identifier, so the member
        /// name has a bare 0 in that place. The literal must keep the braces, and the single value
        /// is forwarded after it.
        /// </summary>
        [NotNull]
        public static string THE_FILE_0_DOES_NOT_EXIST_YOU_MUST_RUN_FROM_IXRERIO([NotNull] object arg0)
        {
            return RC.GetStr("THE_FILE_{0}_DOES_NOT_EXIST_YOU_MUST_RUN_FROM_IXRERIO", arg0);
        }
        /// <summary>
        /// Both table-creation messages take one value, passed after their own key. They differ
        /// only in the literal.
        /// </summary>
        [NotNull]
        public static string THE_FOLLOWING_TABLE_COULD_NOT_BE_CREATED([NotNull] object arg0)
        {
            return RC.GetStr("THE_FOLLOWING_TABLE_COULD_NOT_BE_CREATED", arg0);
        }
        [NotNull]
        public static string THE_FOLLOWING_TABLE_EXISTED_BUT_HAD_A_DIFFERENT_LAYOUT([NotNull] object arg0)
        {
            return RC.GetStr("THE_FOLLOWING_TABLE_EXISTED_BUT_HAD_A_DIFFERENT_LAYOUT", arg0);
        }
        [NotNull]
        public static string THE_STATE_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_STATE_FIELD_CANNOT_BE_BLANK");
            }
        }
        [NotNull]
        public static string THE_STEWARTRY_OF_KIRKCUDBRIGHT
        {
            get
            {
                return RC.GetStr("THE_STEWARTRY_OF_KIRKCUDBRIGHT");
            }
        }
        [NotNull]
        public static string THE_USER_NAME_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_USER_NAME_FIELD_CANNOT_BE_BLANK");
            }
        }
        [NotNull]
        public static string THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK");
            }
        }
        [NotNull]
        public static string THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED
        {
            get
            {
                // The key holds dots ("XACTNET.HOME", "FENDANEX.HOME") that cannot appear in an
                // identifier, so the property spells them "DOT". The literal has to keep the
                // dotted form, or this text no longer lines up with its entry.
                return RC.GetStr("THE_XACTNET_ADDRESSES_XACTNET.HOME_AND_FENDANEX.HOME_ARE_RESERVED");
            }
        }
        [NotNull]
        public static string THE_ZIP_CODE_FIELD_CANNOT_BE_BLANK
        {
            get
            {
                return RC.GetStr("THE_ZIP_CODE_FIELD_CANNOT_BE_BLANK");
            }
        }
        /// <summary>
        /// This takes no value, so unlike the entries with parameters it cannot name the code that
        /// was looked up.
        /// </summary>
        [NotNull]
        public static string THE_ZIP_CODE_WAS_NOT_FOUND
        {
            get
            {
                return RC.GetStr("THE_ZIP_CODE_WAS_NOT_FOUND");
            }
        }
        /// <summary>
        /// The braces in "{0}" and "{1}" appear as bare 0 and 1 in the member name. For example,
        /// THERE_ARE_CURRENTLY_0_USERS_ASSIGNED_LICENSES_IN_1(5, x) calls RC.GetStr with the key,
        /// then 5, then x.
        /// </summary>
        [NotNull]
        public static string THERE_ARE_CURRENTLY_0_USERS_ASSIGNED_LICENSES_IN_1([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("THERE_ARE_CURRENTLY_{0}_USERS_ASSIGNED_LICENSES_IN_{1}", arg0, arg1);
        }
        /// <summary>
        /// This has the same brace-to-digit naming as the entry above. Two values are forwarded in
        /// order after the key.
        /// </summary>
        [NotNull]
        public static string THERE_ARE_CURRENTLY_0_USERS_USING_1([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("THERE_ARE_CURRENTLY_{0}_USERS_USING_{1}", arg0, arg1);
        }
        [NotNull]
        public static string THERE_ARE_NO_TOPICS_FOUND
        {
            get
            {
                return RC.GetStr("THERE_ARE_NO_TOPICS_FOUND");
            }
        }
        [NotNull]
        public static string THERE_WAS_A_PROBLEM_UNPACKING_THE_HELP_FILES
        {
            get
            {
                return RC.GetStr("THERE_WAS_A_PROBLEM_UNPACKING_THE_HELP_FILES");
            }
        }
        /// <summary>
        /// This is returned as text like every other entry here. The member itself opens and reads
        /// no file.
        /// </summary>
        [NotNull]
        public static string THIRDPARTY_INI
        {
            get
            {
                return RC.GetStr("THIRDPARTY_INI");
            }
        }
        [NotNull]
        public static string THIS_PRODUCT_IS_PROTECTED_BY
        {
            get
            {
                return RC.GetStr("THIS_PRODUCT_IS_PROTECTED_BY");
            }
        }
        [NotNull]
        public static string THIS_USER_NOT_AN_ADMIN
        {
            get
            {
                return RC.GetStr("THIS_USER_NOT_AN_ADMIN");
            }
        }
        [NotNull]
        public static string THIS_VIDEO_REQUIRES_ADOBE
        {
            get
            {
                return RC.GetStr("THIS_VIDEO_REQUIRES_ADOBE");
            }
        }
        /// <summary>
        /// THU and THUMBNAILS share a prefix but are separate keys, each with its own getter.
        /// </summary>
        [NotNull]
        public static string THU
        {
            get
            {
                return RC.GetStr("THU");
            }
        }
        [NotNull]
        public static string THUMBNAILS
        {
            get
            {
                return RC.GetStr("THUMBNAILS");
            }
        }
        [NotNull]
        public static string TIME_OUT
        {
            get
            {
                return RC.GetStr("TIME_OUT");
            }
        }
        [NotNull]
        public static string TIPPERARY
        {
            get
            {
                return RC.GetStr("TIPPERARY");
            }
        }
        /// <summary>
        /// The TMPLT_TYPE entries from here to the end are all properties with no parameters.
        /// Several come as a base key and an _SD companion, such as TMPLT_TYPE_ADMIN and
        /// TMPLT_TYPE_ADMIN_SD, and each companion is its own literal rather than a suffix added at
        /// run time.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_ADMIN
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_ADMIN");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_ADMIN_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_ADMIN_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_AERIAL_SKETCH
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_AERIAL_SKETCH");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_CM
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_CM");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_CM_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_CM_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_CONTENTS
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_CONTENTS");
            }
        }
        /// <summary>
        /// The _DEPR entries are separate keys from their base entries in the same way. Renaming
        /// the base property does not affect them.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_CONTENTS_DEPR
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_CONTENTS_DEPR");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_CUSTOM_FORMS
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_CUSTOM_FORMS");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST_COMPARISON
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_COMPARISON");
            }
        }
        /// <summary>
        /// EST_COMPARISON has both a _REV and an _SD companion, so there are three keys for that
        /// base, each read by its own getter.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_EST_COMPARISON_REV
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_COMPARISON_REV");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST_COMPARISON_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_COMPARISON_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST_DEPR
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_DEPR");
            }
        }
        /// <summary>
        /// EST_NON_XCO and EST_XCO are two distinct keys, and neither is derived from the other.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_EST_NON_XCO
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_NON_XCO");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST_PT
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_PT");
            }
        }
        /// <summary>
        /// EST_PT_NO_UPDATE extends the EST_PT key text, but each property passes only its own
        /// literal to RC.GetStr.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_EST_PT_NO_UPDATE
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_PT_NO_UPDATE");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_EST_XCO
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_EST_XCO");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_FEMA_FLOOD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_FEMA_FLOOD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_IMG
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_IMG");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_IMG_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_IMG_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_MERGED
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_MERGED");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_MERGED_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_MERGED_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_NESTED
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_NESTED");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_NESTED_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_NESTED_SD");
            }
        }
        /// <summary>
        /// The two flood entries, with and without the NON_ prefix, are separate keys. A third
        /// entry, with an estimate-depreciation suffix, follows as its own key too.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_NON_FEMA_FLOOD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_NON_FEMA_FLOOD_ESTIMATE_DEPRECIATION
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_NON_FEMA_FLOOD_ESTIMATE_DEPRECIATION");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_PL
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_PL");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_PL_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_PL_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_QR
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_QR");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_QR_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_QR_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_SKETCH
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_SKETCH");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_SKETCH_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_SKETCH_SD");
            }
        }
        /// <summary>
        /// The member name and the key both spell the joiner as _AND_, so the literal needs no
        /// substitution like the dotted key above.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_T_AND_M
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_T_AND_M");
            }
        }
        /// <summary>
        /// TMPLT_TYPE_VAL and the VAL_ entries after it are independent keys. Reading the base
        /// returns only its own entry's text.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_VAL");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_VAL_AGR
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_VAL_AGR");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_VAL_AGR_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_VAL_AGR_SD");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_VAL_COM
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_VAL_COM");
            }
        }
        [NotNull]
        public static string TMPLT_TYPE_VAL_COM_SD
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_VAL_COM_SD");
            }
        }
        /// <summary>
        /// The last member has the same getter shape. A new entry goes inside the class braces as
        /// another property or method with its own key literal.
        /// </summary>
        [NotNull]
        public static string TMPLT_TYPE_VAL_CONDO_AB
        {
            get
            {
                return RC.GetStr("TMPLT_TYPE_VAL_CONDO_AB");
            }
        }
    } //RS
} //Core.Data.Res
