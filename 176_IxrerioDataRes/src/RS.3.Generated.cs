/*
 * Exposes a fixed set of text lookups as static members of RS. Each property or method hands one
 * string key, plus any caller values, to RC.GetStr and returns what that call yields. Members with
 * no values to pass are read-only properties, and members that need values are methods with object
 * parameters, which they forward in declaration order. Nothing is stored between calls, so every
 * read or call runs GetStr again, and no member depends on another or on any call order. The key
 * literal repeats the member name exactly, except where the key holds characters an identifier
 * can't contain.
 */
namespace Ixrerio.Data.Res
{   
    using Core.Sys;
    public static partial class RS
    {
        /// <summary>
        /// Two caller values go to GetStr in the order given, so swapping them at a call site swaps
        /// their positions in the call, since nothing here reorders or checks them. The NotNull
        /// marks are annotations only: this body never tests arg0 or arg1, so a null passes
        /// straight through to GetStr.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_ERR_CALC_SALES_TAX2([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("IXRERIO_XFR_ERR_CALC_SALES_TAX2", arg0, arg1);
        }

        /// <summary>
        /// The parameter is typed object, so a value type such as an int 42 is boxed at the call
        /// site before being forwarded. Any turning of it into text happens inside GetStr, not in
        /// this member.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_EXCLUDES([NotNull] object arg0)
        {
            return RC.GetStr("IXRERIO_XFR_EXCLUDES", arg0);
        }

        /// <summary>
        /// This is a property rather than a method because this key takes no caller values. The
        /// getter has no side effect of its own, so a caller reading it inside a loop can hoist the
        /// read into a local, which changes only how many times GetStr runs.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_EXEMPT
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_EXEMPT");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_GREEN([NotNull] object arg0)
        {
            return RC.GetStr("IXRERIO_XFR_GREEN", arg0);
        }

        [NotNull]
        public static string IXRERIO_XFR_HOMEOWNER
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_HOMEOWNER");
            }
        }

        /// <summary>
        /// The key literal and the member name share the same spelling, letter for letter. Renaming
        /// the member without editing the literal, or the reverse, breaks the tie between the name
        /// callers use and the text passed to GetStr.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_INLUDES([NotNull] object arg0)
        {
            return RC.GetStr("IXRERIO_XFR_INLUDES", arg0);
        }

        [NotNull]
        public static string IXRERIO_XFR_MARGIN_MARKUP
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_MARGIN_MARKUP");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_MIL_ITEM
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_MIL_ITEM");
            }
        }

        /// <summary>
        /// NON_OP and OP are separate keys with separate getters. Neither is built from the other
        /// by adding or removing a prefix in code.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_NON_OP
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_NON_OP");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_NOTE([NotNull] object arg0)
        {
            return RC.GetStr("IXRERIO_XFR_NOTE", arg0);
        }

        [NotNull]
        public static string IXRERIO_XFR_OP
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_OP");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_OTHER
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_OTHER");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_QUALITY([NotNull] object arg0)
        {
            return RC.GetStr("IXRERIO_XFR_QUALITY", arg0);
        }

        [NotNull]
        public static string IXRERIO_XFR_REFERENCE([NotNull] object arg0)
        {
            return RC.GetStr("IXRERIO_XFR_REFERENCE", arg0);
        }

        /// <summary>
        /// TAXABLE and EXEMPT are separate keys read by separate getters. Nothing here derives one
        /// from the other or treats them as a pair.
        /// </summary>
        [NotNull]
        public static string IXRERIO_XFR_TAXABLE
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_TAXABLE");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_UNKNOWN_DERIVED_CLASS
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_UNKNOWN_DERIVED_CLASS");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_USER_DEF_MISC_ITEM
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_USER_DEF_MISC_ITEM");
            }
        }

        [NotNull]
        public static string IXRERIO_XFR_UTYPED_COMP_USED
        {
            get
            {
                return RC.GetStr("IXRERIO_XFR_UTYPED_COMP_USED");
            }
        }

        /// <summary>
        /// The change of prefix from IXRERIO_XFR_ to XML_ and then XS_ has no effect in this code.
        /// Prefixes are just part of each key string, and no member groups or filters by them.
        /// </summary>
        [NotNull]
        public static string XML_ASG_IMPORT_MENU
        {
            get
            {
                return RC.GetStr("XML_ASG_IMPORT_MENU");
            }
        }

        [NotNull]
        public static string XNET_UP_DESC
        {
            get
            {
                return RC.GetStr("XNET_UP_DESC");
            }
        }

        [NotNull]
        public static string XNET_UP_PRODUCT
        {
            get
            {
                return RC.GetStr("XNET_UP_PRODUCT");
            }
        }

        [NotNull]
        public static string XNET_UP_SHOW_REJECT
        {
            get
            {
                return RC.GetStr("XNET_UP_SHOW_REJECT");
            }
        }

        [NotNull]
        public static string XNET_UP_SIZE
        {
            get
            {
                return RC.GetStr("XNET_UP_SIZE");
            }
        }

        [NotNull]
        public static string XNET_UP_TARGET
        {
            get
            {
                return RC.GetStr("XNET_UP_TARGET");
            }
        }

        [NotNull]
        public static string XS_ADD_USR_PROMPT
        {
            get
            {
                return RC.GetStr("XS_ADD_USR_PROMPT");
            }
        }

        [NotNull]
        public static string XS_ALL_USERS
        {
            get
            {
                return RC.GetStr("XS_ALL_USERS");
            }
        }

        [NotNull]
        public static string XS_BLACKBERRY
        {
            get
            {
                return RC.GetStr("XS_BLACKBERRY");
            }
        }

        [NotNull]
        public static string XS_CANCELING
        {
            get
            {
                return RC.GetStr("XS_CANCELING");
            }
        }

        [NotNull]
        public static string XS_CLAIMFILENUM
        {
            get
            {
                return RC.GetStr("XS_CLAIMFILENUM");
            }
        }

        [NotNull]
        public static string XS_CONFIRM_UNREGISTER
        {
            get
            {
                return RC.GetStr("XS_CONFIRM_UNREGISTER");
            }
        }

        /// <summary>
        /// The one argument is forwarded untouched. This member gives it no meaning and does not
        /// inspect it, so a null or an empty string reaches GetStr just as the caller passed it.
        /// </summary>
        [NotNull]
        public static string XS_CONNECT_FAIL([NotNull] object arg0)
        {
            return RC.GetStr("XS_CONNECT_FAIL", arg0);
        }

        [NotNull]
        public static string XS_CONVERTED
        {
            get
            {
                return RC.GetStr("XS_CONVERTED");
            }
        }

        [NotNull]
        public static string XS_DEL_SCOPE
        {
            get
            {
                return RC.GetStr("XS_DEL_SCOPE");
            }
        }

        [NotNull]
        public static string XS_DELETE_FAILED([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XS_DELETE_FAILED", arg0, arg1);
        }

        [NotNull]
        public static string XS_DEVICE_ID
        {
            get
            {
                return RC.GetStr("XS_DEVICE_ID");
            }
        }

        [NotNull]
        public static string XS_ERROR
        {
            get
            {
                return RC.GetStr("XS_ERROR");
            }
        }

        [NotNull]
        public static string XS_ESX_ERROR
        {
            get
            {
                return RC.GetStr("XS_ESX_ERROR");
            }
        }

        /// <summary>
        /// Five values, the widest signature in this list, are forwarded as GetStr(key, arg0, arg1,
        /// arg2, arg3, arg4). The signature has no optional parameters, so a caller must supply all
        /// five even when some are not needed.
        /// </summary>
        [NotNull]
        public static string XS_EXCEEDED_LICENSE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3, [NotNull] object arg4)
        {
            return RC.GetStr("XS_EXCEEDED_LICENSE", arg0, arg1, arg2, arg3, arg4);
        }

        [NotNull]
        public static string XS_FAILED_TO_DOWNLOAD
        {
            get
            {
                return RC.GetStr("XS_FAILED_TO_DOWNLOAD");
            }
        }

        [NotNull]
        public static string XS_FAILED_TO_SEND([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XS_FAILED_TO_SEND", arg0, arg1);
        }

        [NotNull]
        public static string XS_FORMS_DATA_ERROR
        {
            get
            {
                return RC.GetStr("XS_FORMS_DATA_ERROR");
            }
        }

        [NotNull]
        public static string XS_GET_FORMS_ERROR
        {
            get
            {
                return RC.GetStr("XS_GET_FORMS_ERROR");
            }
        }

        [NotNull]
        public static string XS_GET_IMAGE_ERROR
        {
            get
            {
                return RC.GetStr("XS_GET_IMAGE_ERROR");
            }
        }

        [NotNull]
        public static string XS_GET_VN_ERROR
        {
            get
            {
                return RC.GetStr("XS_GET_VN_ERROR");
            }
        }

        [NotNull]
        public static string XS_IMP_FORMS
        {
            get
            {
                return RC.GetStr("XS_IMP_FORMS");
            }
        }

        [NotNull]
        public static string XS_IMP_GRPS
        {
            get
            {
                return RC.GetStr("XS_IMP_GRPS");
            }
        }

        [NotNull]
        public static string XS_IMP_IMGS
        {
            get
            {
                return RC.GetStr("XS_IMP_IMGS");
            }
        }

        [NotNull]
        public static string XS_IMP_NO_PL
        {
            get
            {
                return RC.GetStr("XS_IMP_NO_PL");
            }
        }

        [NotNull]
        public static string XS_IMP_SCOPE
        {
            get
            {
                return RC.GetStr("XS_IMP_SCOPE");
            }
        }

        /// <summary>
        /// Each of the nine IMPORT_FAILED getters from here on reads only its own key. Choosing
        /// which one fits a given failure is left entirely to the caller.
        /// </summary>
        [NotNull]
        public static string XS_IMPORT_FAILED
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_ADDRESSES
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_ADDRESSES");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_CLIENT
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_CLIENT");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_FORMS
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_FORMS");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_GROUPS
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_GROUPS");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_IMAGES
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_IMAGES");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_ITEMS
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_ITEMS");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_PHONES
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_PHONES");
            }
        }

        [NotNull]
        public static string XS_IMPORT_FAILED_REFERENCE
        {
            get
            {
                return RC.GetStr("XS_IMPORT_FAILED_REFERENCE");
            }
        }

        [NotNull]
        public static string XS_IPHONE
        {
            get
            {
                return RC.GetStr("XS_IPHONE");
            }
        }

        [NotNull]
        public static string XS_ITUNES
        {
            get
            {
                return RC.GetStr("XS_ITUNES");
            }
        }

        /// <summary>
        /// The one value is typed object, so a caller may pass a date, a string or anything else.
        /// This member applies no formatting, culture or null handling of its own.
        /// </summary>
        [NotNull]
        public static string XS_LAST_SYNC([NotNull] object arg0)
        {
            return RC.GetStr("XS_LAST_SYNC", arg0);
        }

        [NotNull]
        public static string XS_MACROS_SENT_SUCCESS
        {
            get
            {
                return RC.GetStr("XS_MACROS_SENT_SUCCESS");
            }
        }

        [NotNull]
        public static string XS_MISSING_GROUPS
        {
            get
            {
                return RC.GetStr("XS_MISSING_GROUPS");
            }
        }

        [NotNull]
        public static string XS_NEW_USER
        {
            get
            {
                return RC.GetStr("XS_NEW_USER");
            }
        }

        [NotNull]
        public static string XS_NOT_REGISTERED
        {
            get
            {
                return RC.GetStr("XS_NOT_REGISTERED");
            }
        }

        [NotNull]
        public static string XS_OPTIONS([NotNull] object arg0)
        {
            return RC.GetStr("XS_OPTIONS", arg0);
        }

        [NotNull]
        public static string XS_PHONE_NUMBER
        {
            get
            {
                return RC.GetStr("XS_PHONE_NUMBER");
            }
        }

        [NotNull]
        public static string XS_PRM_CRT_NEW_PROJ
        {
            get
            {
                return RC.GetStr("XS_PRM_CRT_NEW_PROJ");
            }
        }

        [NotNull]
        public static string XS_PRM_IMPORT_TO_PROJ
        {
            get
            {
                return RC.GetStr("XS_PRM_IMPORT_TO_PROJ");
            }
        }

        [NotNull]
        public static string XS_PRM_PROJECT
        {
            get
            {
                return RC.GetStr("XS_PRM_PROJECT");
            }
        }

        [NotNull]
        public static string XS_REG_FAIL([NotNull] object arg0)
        {
            return RC.GetStr("XS_REG_FAIL", arg0);
        }

        [NotNull]
        public static string XS_REG_SUCCESSFUL
        {
            get
            {
                return RC.GetStr("XS_REG_SUCCESSFUL");
            }
        }

        [NotNull]
        public static string XS_REGISTER_MSG([NotNull] object arg0)
        {
            return RC.GetStr("XS_REGISTER_MSG", arg0);
        }

        [NotNull]
        public static string XS_REGISTER_XACTNET_MSG([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XS_REGISTER_XACTNET_MSG", arg0, arg1);
        }

        [NotNull]
        public static string XS_RET_SCOPE
        {
            get
            {
                return RC.GetStr("XS_RET_SCOPE");
            }
        }

        [NotNull]
        public static string XS_SCOPE
        {
            get
            {
                return RC.GetStr("XS_SCOPE");
            }
        }

        /// <summary>
        /// Both values are forwarded as given. If the same object is passed for arg0 and arg1, it
        /// simply appears twice in the GetStr call.
        /// </summary>
        [NotNull]
        public static string XS_SCOPE_EXISTS_OVRWRT([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XS_SCOPE_EXISTS_OVRWRT", arg0, arg1);
        }

        [NotNull]
        public static string XS_SEND_FEATURES_NOT_SUPPORTED([NotNull] object arg0)
        {
            return RC.GetStr("XS_SEND_FEATURES_NOT_SUPPORTED", arg0);
        }

        /// <summary>
        /// The XS_SEND_FNS_ getters from here on take no caller values. Any detail about which item
        /// triggered one of them has to be combined with the returned string by the caller.
        /// </summary>
        [NotNull]
        public static string XS_SEND_FNS_CONTAINS_ADDITIONAL_COVERAGE
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_CONTAINS_ADDITIONAL_COVERAGE");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_CONTAINS_CALC_XPERT
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_CONTAINS_CALC_XPERT");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_CONTAINS_NON_SKETCH_ROOM_WITH_ITEM
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_CONTAINS_NON_SKETCH_ROOM_WITH_ITEM");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_CONTAINS_NON_STANDARD_AVAIL
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_CONTAINS_NON_STANDARD_AVAIL");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_CONTAINS_SUB_COVERAGE
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_CONTAINS_SUB_COVERAGE");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_CREDIT_ITEM
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_CREDIT_ITEM");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_IMAGE_TYPE_ITEM
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_IMAGE_TYPE_ITEM");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_PRICE_NOTE
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_PRICE_NOTE");
            }
        }

        [NotNull]
        public static string XS_SEND_FNS_UNATTACHED_NOTE
        {
            get
            {
                return RC.GetStr("XS_SEND_FNS_UNATTACHED_NOTE");
            }
        }

        [NotNull]
        public static string XS_SEND_PROJECT_IS_LOCKED
        {
            get
            {
                return RC.GetStr("XS_SEND_PROJECT_IS_LOCKED");
            }
        }

        [NotNull]
        public static string XS_SEND_READONLY_ESTIMATE
        {
            get
            {
                return RC.GetStr("XS_SEND_READONLY_ESTIMATE");
            }
        }

        [NotNull]
        public static string XS_SENDING
        {
            get
            {
                return RC.GetStr("XS_SENDING");
            }
        }

        [NotNull]
        public static string XS_SENDING_MACROS
        {
            get
            {
                return RC.GetStr("XS_SENDING_MACROS");
            }
        }

        [NotNull]
        public static string XS_SERVER_VIEW([NotNull] object arg0)
        {
            return RC.GetStr("XS_SERVER_VIEW", arg0);
        }

        [NotNull]
        public static string XS_SKETCH_LEVEL_ERROR
        {
            get
            {
                return RC.GetStr("XS_SKETCH_LEVEL_ERROR");
            }
        }

        /// <summary>
        /// The four XS_STAT_ methods share one shape, each forwarding a single value under its own
        /// key. They differ only in the key literal, so copying one to make another means changing
        /// that literal too.
        /// </summary>
        [NotNull]
        public static string XS_STAT_DWNLDED([NotNull] object arg0)
        {
            return RC.GetStr("XS_STAT_DWNLDED", arg0);
        }

        [NotNull]
        public static string XS_STAT_IMPRTD([NotNull] object arg0)
        {
            return RC.GetStr("XS_STAT_IMPRTD", arg0);
        }

        [NotNull]
        public static string XS_STAT_RTRND([NotNull] object arg0)
        {
            return RC.GetStr("XS_STAT_RTRND", arg0);
        }

        [NotNull]
        public static string XS_STAT_SENT([NotNull] object arg0)
        {
            return RC.GetStr("XS_STAT_SENT", arg0);
        }

        [NotNull]
        public static string XS_SYNCING
        {
            get
            {
                return RC.GetStr("XS_SYNCING");
            }
        }

        [NotNull]
        public static string XS_UNREGISTER
        {
            get
            {
                return RC.GetStr("XS_UNREGISTER");
            }
        }

        /// <summary>
        /// Of the XS_USB_ members, only XS_USB_PHONES_DONT_MATCH takes caller values, two of them.
        /// Every other one in this group is a getter with no parameters.
        /// </summary>
        [NotNull]
        public static string XS_USB_CANT_CONNECT
        {
            get
            {
                return RC.GetStr("XS_USB_CANT_CONNECT");
            }
        }

        [NotNull]
        public static string XS_USB_CANT_SEND_CMD
        {
            get
            {
                return RC.GetStr("XS_USB_CANT_SEND_CMD");
            }
        }

        [NotNull]
        public static string XS_USB_DEV_MGR_ERROR
        {
            get
            {
                return RC.GetStr("XS_USB_DEV_MGR_ERROR");
            }
        }

        [NotNull]
        public static string XS_USB_NO_DEVICES
        {
            get
            {
                return RC.GetStr("XS_USB_NO_DEVICES");
            }
        }

        [NotNull]
        public static string XS_USB_NOT_RUNNING
        {
            get
            {
                return RC.GetStr("XS_USB_NOT_RUNNING");
            }
        }

        [NotNull]
        public static string XS_USB_PHONE_DISCONNECT
        {
            get
            {
                return RC.GetStr("XS_USB_PHONE_DISCONNECT");
            }
        }

        /// <summary>
        /// The two values keep their order. Passing the phone details the other way round puts them
        /// in the other positions of the GetStr call, because nothing here tells them apart.
        /// </summary>
        [NotNull]
        public static string XS_USB_PHONES_DONT_MATCH([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XS_USB_PHONES_DONT_MATCH", arg0, arg1);
        }

        [NotNull]
        public static string XS_USB_RCV_TIMEOUT
        {
            get
            {
                return RC.GetStr("XS_USB_RCV_TIMEOUT");
            }
        }

        [NotNull]
        public static string XS_USER
        {
            get
            {
                return RC.GetStr("XS_USER");
            }
        }

        [NotNull]
        public static string XS_USER_DOES_NOT_EXIST([NotNull] object arg0)
        {
            return RC.GetStr("XS_USER_DOES_NOT_EXIST", arg0);
        }

        /// <summary>
        /// The key keeps the mixed-case Xx of the member name, unlike its all-capital neighbours.
        /// The literal must stay as written, case included, for the key to remain the same string.
        /// </summary>
        [NotNull]
        public static string XS_USING_Xx([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XS_USING_Xx", arg0, arg1);
        }

        /// <summary>
        /// Four values are forwarded in order. For example, passing 3, 5, 10, 20 hands GetStr
        /// exactly 3, 5, 10, 20 after the key, and the member does not compare or validate them.
        /// </summary>
        [NotNull]
        public static string XS_USING_Xx_OF_Yy([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3)
        {
            return RC.GetStr("XS_USING_Xx_OF_Yy", arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// XV_AGRICULTURAL through XV_RESIDENTIAL and the XV_VAL_ getters form parallel lists of
        /// keys, but no code here maps one list onto the other. Any pairing, such as AGRICULTURAL
        /// with VAL_AGR, is up to callers.
        /// </summary>
        [NotNull]
        public static string XV_AGRICULTURAL
        {
            get
            {
                return RC.GetStr("XV_AGRICULTURAL");
            }
        }

        [NotNull]
        public static string XV_COMMERCIAL
        {
            get
            {
                return RC.GetStr("XV_COMMERCIAL");
            }
        }

        [NotNull]
        public static string XV_CONDOASBUILT
        {
            get
            {
                return RC.GetStr("XV_CONDOASBUILT");
            }
        }

        [NotNull]
        public static string XV_CONDOBAREWALL
        {
            get
            {
                return RC.GetStr("XV_CONDOBAREWALL");
            }
        }

        [NotNull]
        public static string XV_INSUF_PRIV
        {
            get
            {
                return RC.GetStr("XV_INSUF_PRIV");
            }
        }

        [NotNull]
        public static string XV_MANUFACTUREDHOME
        {
            get
            {
                return RC.GetStr("XV_MANUFACTUREDHOME");
            }
        }

        /// <summary>
        /// This is one of only two XV_ members that take values, and it takes two. The other is
        /// XV_RP_NOPL with one, and XV_VAL_IN_USE also takes one.
        /// </summary>
        [NotNull]
        public static string XV_NOPL_SYSTEM([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("XV_NOPL_SYSTEM", arg0, arg1);
        }

        [NotNull]
        public static string XV_RESIDENTIAL
        {
            get
            {
                return RC.GetStr("XV_RESIDENTIAL");
            }
        }

        [NotNull]
        public static string XV_RP_NOPL([NotNull] object arg0)
        {
            return RC.GetStr("XV_RP_NOPL", arg0);
        }

        [NotNull]
        public static string XV_STATUS_NOT_CHANGED
        {
            get
            {
                return RC.GetStr("XV_STATUS_NOT_CHANGED");
            }
        }

        [NotNull]
        public static string XV_VAL_AGR
        {
            get
            {
                return RC.GetStr("XV_VAL_AGR");
            }
        }

        [NotNull]
        public static string XV_VAL_CAB
        {
            get
            {
                return RC.GetStr("XV_VAL_CAB");
            }
        }

        [NotNull]
        public static string XV_VAL_CBWI
        {
            get
            {
                return RC.GetStr("XV_VAL_CBWI");
            }
        }

        [NotNull]
        public static string XV_VAL_COM
        {
            get
            {
                return RC.GetStr("XV_VAL_COM");
            }
        }

        [NotNull]
        public static string XV_VAL_IN_USE([NotNull] object arg0)
        {
            return RC.GetStr("XV_VAL_IN_USE", arg0);
        }

        [NotNull]
        public static string XV_VAL_MH
        {
            get
            {
                return RC.GetStr("XV_VAL_MH");
            }
        }

        [NotNull]
        public static string XV_VAL_OPEN
        {
            get
            {
                return RC.GetStr("XV_VAL_OPEN");
            }
        }

        [NotNull]
        public static string XV_VAL_RES
        {
            get
            {
                return RC.GetStr("XV_VAL_RES");
            }
        }

        /// <summary>
        /// YEAR_VIEW, YEARS and YEARS_S are three distinct keys. Only YEARS_S accepts a value, so
        /// callers wanting a count in the text must use that one.
        /// </summary>
        [NotNull]
        public static string YEAR_VIEW
        {
            get
            {
                return RC.GetStr("YEAR_VIEW");
            }
        }

        [NotNull]
        public static string YEARS
        {
            get
            {
                return RC.GetStr("YEARS");
            }
        }

        /// <summary>
        /// The key is YEARS_(S), not YEARS_S. Parentheses can't appear in a C# identifier, so the
        /// member name drops them while the literal keeps them, and a search for the member name as
        /// key text will miss this entry.
        /// </summary>
        [NotNull]
        public static string YEARS_S([NotNull] object arg0)
        {
            return RC.GetStr("YEARS_(S)", arg0);
        }

        [NotNull]
        public static string YES
        {
            get
            {
                return RC.GetStr("YES");
            }
        }

        [NotNull]
        public static string YOU_NEED_TO_CONNECT_SOON([NotNull] object arg0, [NotNull] object arg1)
        {
            return RC.GetStr("YOU_NEED_TO_CONNECT_SOON", arg0, arg1);
        }

        [NotNull]
        public static string ZERO_AGE
        {
            get
            {
                return RC.GetStr("ZERO_AGE");
            }
        }

        [NotNull]
        public static string ZERO_DEPRECIATION
        {
            get
            {
                return RC.GetStr("ZERO_DEPRECIATION");
            }
        }

        [NotNull]
        public static string ZERO_UNIT_PRICE
        {
            get
            {
                return RC.GetStr("ZERO_UNIT_PRICE");
            }
        }

        [NotNull]
        public static string ZIP_CITY
        {
            get
            {
                return RC.GetStr("ZIP_CITY");
            }
        }

        /// <summary>
        /// The key literal holds quote marks and a {0} that an identifier can't carry, so the
        /// member name uses _0 in their place. The braces are part of the key string here and are
        /// not filled in by this member, which passes arg0 as a separate value.
        /// </summary>
        [NotNull]
        public static string ZIP_FILE_DOES_NOT_CONTAIN_FILE_0([NotNull] object arg0)
        {
            return RC.GetStr("ZIP_FILE_DOES_NOT_CONTAIN_FILE_'{0}'", arg0);
        }

        [NotNull]
        public static string ZIP_JURISDICTIONS([NotNull] object arg0)
        {
            return RC.GetStr("ZIP_JURISDICTIONS", arg0);
        }

        [NotNull]
        public static string ZIP_POSTAL
        {
            get
            {
                return RC.GetStr("ZIP_POSTAL");
            }
        }

        [NotNull]
        public static string ZIP_REGION_SETTINGS
        {
            get
            {
                return RC.GetStr("ZIP_REGION_SETTINGS");
            }
        }

        /// <summary>
        /// From here on, the members no longer follow the alphabetical order the list keeps up to
        /// ZIP_REGION_SETTINGS. Scanning for a key by its place in that order will miss these last
        /// three.
        /// </summary>
        [NotNull]
        public static string ESTIMATE_ORIGINALLY_VALUATION([NotNull] object arg0)
        {
            return RC.GetStr("ESTIMATE_ORIGINALLY_VALUATION", arg0);
        }

        /// <summary>
        /// XV_AGRICULTURAL_360 and XV_AGRICULTURAL are unrelated as far as this code goes. Each
        /// getter reads only its own key, with no fallback from one to the other.
        /// </summary>
        [NotNull]
        public static string XV_AGRICULTURAL_360
        {
            get
            {
                return RC.GetStr("XV_AGRICULTURAL_360");
            }
        }

        /// <summary>
        /// XV_COMMERCIAL_360 likewise stands apart from XV_COMMERCIAL. Editing one getter's key has
        /// no effect on the other.
        /// </summary>
        [NotNull]
        public static string XV_COMMERCIAL_360
        {
            get
            {
                return RC.GetStr("XV_COMMERCIAL_360");
            }
        }
    }
}
