/*
 * Provides localized texts through the static partial class RS, one member per string-table key.
 * Each property getter calls RC.GetStr with its key on every read. Each method passes its key and
 * its arguments, in declaration order, to the same lookup. Nothing is cached or shared between
 * members, so members may be called in any order. Both [NotNull] and RC are used without
 * qualification, so they must resolve through this using or through the enclosing namespace.
 * Because RS is partial, each member name here must differ from every name in the class's other
 * parts, or the build fails.
 */
using Core.Sys.NoRes;

namespace Shared.Res
{
    /// <summary>
    /// The members of RS that the callers read and that only the other copy of this class declares
    /// (261_SharedRes/src/RS*.cs, kept out of the build). Same keys and forms as there.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// ADD_A_FOLDER and ADD_FOLDER are separate keys, so their texts can differ even though the
        /// names nearly match. Each getter passes only its own key to RC.GetStr.
        /// </summary>
        [NotNull] public static string ADD_A_FOLDER { get { return RC.GetStr ("ADD_A_FOLDER"); } }
        [NotNull] public static string ADD_FOLDER { get { return RC.GetStr ("ADD_FOLDER"); } }
        [NotNull] public static string APPOINTMENT_COLON { get { return RC.GetStr ("APPOINTMENT_COLON"); } }
        /// <summary>
        /// This is a method because the text takes one value. Passing an int, for example
        /// RS.ATTEMPT_NUMBER_SIGN_X(2), boxes it to object and produces the call
        /// RC.GetStr("ATTEMPT_NUMBER_SIGN_X", 2).
        /// </summary>
        [NotNull] public static string ATTEMPT_NUMBER_SIGN_X([NotNull] object arg0) { return RC.GetStr ("ATTEMPT_NUMBER_SIGN_X", arg0); }
        [NotNull] public static string CLEAN_ACT { get { return RC.GetStr ("CLEAN_ACT"); } }
        [NotNull] public static string COMPLETE_AND_SEND_FIELD_ASSIGNMENT { get { return RC.GetStr ("COMPLETE_AND_SEND_FIELD_ASSIGNMENT"); } }
        [NotNull] public static string CONNECTION_LOST { get { return RC.GetStr ("CONNECTION_LOST"); } }
        [NotNull] public static string CONNECTION_RE_ESTABLISHED { get { return RC.GetStr ("CONNECTION_RE_ESTABLISHED"); } }
        [NotNull] public static string CREATED_COLON { get { return RC.GetStr ("CREATED_COLON"); } }
        [NotNull] public static string CREATE_FORM { get { return RC.GetStr ("CREATE_FORM"); } }
        /// <summary>
        /// This takes one value in the same way. RS.DELAY_COLON_X_SECONDS(5) becomes
        /// RC.GetStr("DELAY_COLON_X_SECONDS", 5). This class does no unit or number formatting of
        /// the value; it hands the object on as received.
        /// </summary>
        [NotNull] public static string DELAY_COLON_X_SECONDS([NotNull] object arg0) { return RC.GetStr ("DELAY_COLON_X_SECONDS", arg0); }
        /// <summary>
        /// DISTANT_FUTURE and DISTANT_PAST are two independent keys. Neither getter refers to the
        /// other.
        /// </summary>
        [NotNull] public static string DISTANT_FUTURE { get { return RC.GetStr ("DISTANT_FUTURE"); } }
        [NotNull] public static string DISTANT_PAST { get { return RC.GetStr ("DISTANT_PAST"); } }
        /// <summary>
        /// This method takes two values. They reach RC.GetStr in the same order as the parameters:
        /// RS.DOWNLOAD_ATTEMPT(a, b) calls RC.GetStr("DOWNLOAD_ATTEMPT", a, b). Swapping the
        /// arguments at a call site swaps them in the lookup as well.
        /// </summary>
        [NotNull] public static string DOWNLOAD_ATTEMPT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr ("DOWNLOAD_ATTEMPT", arg0, arg1); }
        [NotNull] public static string DOWNLOAD_FAILED { get { return RC.GetStr ("DOWNLOAD_FAILED"); } }
        [NotNull] public static string DOWNLOAD_FORM { get { return RC.GetStr ("DOWNLOAD_FORM"); } }
        [NotNull] public static string DOWNLOAD_FORM_ATTACHMENT { get { return RC.GetStr ("DOWNLOAD_FORM_ATTACHMENT"); } }
        [NotNull] public static string DOWNLOAD_FORM_ATTACHMENT_THUMBNAIL { get { return RC.GetStr ("DOWNLOAD_FORM_ATTACHMENT_THUMBNAIL"); } }
        [NotNull] public static string EDIT_FOLDER { get { return RC.GetStr ("EDIT_FOLDER"); } }
        [NotNull] public static string ERROR_CONTACT_SUPPORT { get { return RC.GetStr ("ERROR_CONTACT_SUPPORT"); } }
        [NotNull] public static string ERROR_FORM_TEMPLATES_NEED_AN_UPDATE { get { return RC.GetStr ("ERROR_FORM_TEMPLATES_NEED_AN_UPDATE"); } }
        [NotNull] public static string ESTIMATE_AND_ROOM_TYPE { get { return RC.GetStr ("ESTIMATE_AND_ROOM_TYPE"); } }
        [NotNull] public static string FEEDBACK_RECORDED { get { return RC.GetStr ("FEEDBACK_RECORDED"); } }
        [NotNull] public static string FORM_ACTION_COULD_NOT_COMPLETE_POOR_CONNECTION { get { return RC.GetStr ("FORM_ACTION_COULD_NOT_COMPLETE_POOR_CONNECTION"); } }
        [NotNull] public static string FORM_INCOMPATIBLE_ERROR { get { return RC.GetStr ("FORM_INCOMPATIBLE_ERROR"); } }
        [NotNull] public static string FORM_INCOMPATIBLE_PHOTOS_ERROR { get { return RC.GetStr ("FORM_INCOMPATIBLE_PHOTOS_ERROR"); } }
        [NotNull] public static string FOR_BETTER_SUGGESTIONS { get { return RC.GetStr ("FOR_BETTER_SUGGESTIONS"); } }
        [NotNull] public static string GENERAL_FORM_ACTION { get { return RC.GetStr ("GENERAL_FORM_ACTION"); } }
        [NotNull] public static string GLOBAL_SYNC_DESCRIPTION { get { return RC.GetStr ("GLOBAL_SYNC_DESCRIPTION"); } }
        [NotNull] public static string INDICATES_A_REQUIRED_FIELD { get { return RC.GetStr ("INDICATES_A_REQUIRED_FIELD"); } }
        [NotNull] public static string INVENTORY { get { return RC.GetStr ("INVENTORY"); } }
        [NotNull] public static string LOSS_AND_ROOM_TYPE { get { return RC.GetStr ("LOSS_AND_ROOM_TYPE"); } }
        [NotNull] public static string LOSS_DATE_INDEX { get { return RC.GetStr ("LOSS_DATE_INDEX"); } }
        [NotNull] public static string MODIFIED_COLON { get { return RC.GetStr ("MODIFIED_COLON"); } }
        [NotNull] public static string MONTH { get { return RC.GetStr ("MONTH"); } }
        [NotNull] public static string NEW_FOLDERS_UNAVAILABLE_AT_THIS_DEPTH { get { return RC.GetStr ("NEW_FOLDERS_UNAVAILABLE_AT_THIS_DEPTH"); } }
        [NotNull] public static string NEXT_MONTH { get { return RC.GetStr ("NEXT_MONTH"); } }
        [NotNull] public static string NEXT_WEEK { get { return RC.GetStr ("NEXT_WEEK"); } }
        [NotNull] public static string NEXT_YEAR { get { return RC.GetStr ("NEXT_YEAR"); } }
        [NotNull] public static string NO_CONNECTION { get { return RC.GetStr ("NO_CONNECTION"); } }
        [NotNull] public static string OWNERSHIP_CHANGED_LOCK_BROKEN { get { return RC.GetStr ("OWNERSHIP_CHANGED_LOCK_BROKEN"); } }
        [NotNull] public static string OWNERSHIP_CHANGED_NOT_FOUND { get { return RC.GetStr ("OWNERSHIP_CHANGED_NOT_FOUND"); } }
        [NotNull] public static string OWNERSHIP_CHANGED_REASSIGNED { get { return RC.GetStr ("OWNERSHIP_CHANGED_REASSIGNED"); } }
        [NotNull] public static string PAST_MONTH { get { return RC.GetStr ("PAST_MONTH"); } }
        [NotNull] public static string PAST_WEEK { get { return RC.GetStr ("PAST_WEEK"); } }
        [NotNull] public static string PAST_YEAR { get { return RC.GetStr ("PAST_YEAR"); } }
        [NotNull] public static string PLEASE_COMPLETE_THE_REQUIRED_FIELDS { get { return RC.GetStr ("PLEASE_COMPLETE_THE_REQUIRED_FIELDS"); } }
        [NotNull] public static string POLICY_INDEX { get { return RC.GetStr ("POLICY_INDEX"); } }
        [NotNull] public static string PROCEED_CONFIRMATION { get { return RC.GetStr ("PROCEED_CONFIRMATION"); } }
        [NotNull] public static string PROPGROUPID_FLOOR_CONCRETE { get { return RC.GetStr ("PROPGROUPID_FLOOR_CONCRETE"); } }
        [NotNull] public static string PROPGROUPID_FLOOR_FRAMING { get { return RC.GetStr ("PROPGROUPID_FLOOR_FRAMING"); } }
        [NotNull] public static string PROPGROUPID_MITIGATION { get { return RC.GetStr ("PROPGROUPID_MITIGATION"); } }
        [NotNull] public static string PROPGROUPID_WALL_CMU { get { return RC.GetStr ("PROPGROUPID_WALL_CMU"); } }
        [NotNull] public static string PROPGROUPID_WALL_CONCRETE { get { return RC.GetStr ("PROPGROUPID_WALL_CONCRETE"); } }
        [NotNull] public static string PROPGROUPID_WALL_FRAMING { get { return RC.GetStr ("PROPGROUPID_WALL_FRAMING"); } }
        [NotNull] public static string RECOMMENDED_FOR_YOU { get { return RC.GetStr ("RECOMMENDED_FOR_YOU"); } }
        [NotNull] public static string RECOMMENDING_NEW { get { return RC.GetStr ("RECOMMENDING_NEW"); } }
        [NotNull] public static string REFRESHING_DATA { get { return RC.GetStr ("REFRESHING_DATA"); } }
        /// <summary>
        /// This is the second two-value method. It follows the same rule: arg0 comes before arg1 in
        /// the call to RC.GetStr.
        /// </summary>
        [NotNull] public static string RELATED_TO_AND([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr ("RELATED_TO_AND", arg0, arg1); }
        [NotNull] public static string SELECT_FOLDER_BEFORE_ADDING_ITEM { get { return RC.GetStr ("SELECT_FOLDER_BEFORE_ADDING_ITEM"); } }
        [NotNull] public static string SERVER_COMMUNICATION_ERROR_TASK_CANCELED { get { return RC.GetStr ("SERVER_COMMUNICATION_ERROR_TASK_CANCELED"); } }
        [NotNull] public static string SET_ESTIMATE_AND_ROOM_TYPE { get { return RC.GetStr ("SET_ESTIMATE_AND_ROOM_TYPE"); } }
        [NotNull] public static string SET_LOSS_AND_ROOM_TYPE { get { return RC.GetStr ("SET_LOSS_AND_ROOM_TYPE"); } }
        [NotNull] public static string SET_TYPE_OF_ESTIMATE { get { return RC.GetStr ("SET_TYPE_OF_ESTIMATE"); } }
        [NotNull] public static string SET_TYPE_OF_LOSS { get { return RC.GetStr ("SET_TYPE_OF_LOSS"); } }
        /// <summary>
        /// The three SET_YOUR_* getters each use their own key literal exactly as written. A caller
        /// picks among them by member; nothing here links one to another.
        /// </summary>
        [NotNull] public static string SET_YOUR_ROOM_TYPE_FOR { get { return RC.GetStr ("SET_YOUR_ROOM_TYPE_FOR"); } }
        [NotNull] public static string SET_YOUR_TYPE_OF_ESIMATE_FOR { get { return RC.GetStr ("SET_YOUR_TYPE_OF_ESIMATE_FOR"); } }
        [NotNull] public static string SET_YOUR_TYPE_OF_LOSS_FOR { get { return RC.GetStr ("SET_YOUR_TYPE_OF_LOSS_FOR"); } }
        [NotNull] public static string SIMPLY_TAP_ADD_FOLDER { get { return RC.GetStr ("SIMPLY_TAP_ADD_FOLDER"); } }
        [NotNull] public static string SKPROPDEF_IS_CONTAINMENT_BARRIER { get { return RC.GetStr ("SKPROPDEF_IS_CONTAINMENT_BARRIER"); } }
        [NotNull] public static string SLOW_CONNECTION { get { return RC.GetStr ("SLOW_CONNECTION"); } }
        [NotNull] public static string SOME_REQUIRED_FIELDS_ARE_NOT_ANSWERED { get { return RC.GetStr ("SOME_REQUIRED_FIELDS_ARE_NOT_ANSWERED"); } }
        [NotNull] public static string SYNC { get { return RC.GetStr ("SYNC"); } }
        [NotNull] public static string SYNC_GLOBAL_DATA { get { return RC.GetStr ("SYNC_GLOBAL_DATA"); } }
        [NotNull] public static string SYNC_PROJECT { get { return RC.GetStr ("SYNC_PROJECT"); } }
        /// <summary>
        /// This is the only member in this part whose key literal differs from its name. The key
        /// contains two periods, which a C# identifier cannot hold, so the name spells each one as
        /// DOT. Renaming the member does not affect the lookup, but editing the literal does.
        /// </summary>
        [NotNull] public static string THE_XACTNET_ADDRESSES_XACTNETDOTHOME_AND_FENDANEXDOTHOME_ARE_RESERVED { get { return RC.GetStr ("THE_XACTNET_ADDRESSES_XACTNET.HOME_AND_FENDANEX.HOME_ARE_RESERVED"); } }
        [NotNull] public static string THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK { get { return RC.GetStr ("THE_XACTNET_ADDRESS_FIELD_CANNOT_BE_BLANK"); } }
        [NotNull] public static string UPDATE_FORM { get { return RC.GetStr ("UPDATE_FORM"); } }
        [NotNull] public static string UPDATE_NOW { get { return RC.GetStr ("UPDATE_NOW"); } }
        [NotNull] public static string UPDATE_REQUIRED { get { return RC.GetStr ("UPDATE_REQUIRED"); } }
        [NotNull] public static string UPLOAD_ATTACHMENT { get { return RC.GetStr ("UPLOAD_ATTACHMENT"); } }
        /// <summary>
        /// This has the same two-value form as DOWNLOAD_ATTEMPT. RS.UPLOAD_ATTEMPT(a, b) calls
        /// RC.GetStr("UPLOAD_ATTEMPT", a, b), with the order kept.
        /// </summary>
        [NotNull] public static string UPLOAD_ATTEMPT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr ("UPLOAD_ATTEMPT", arg0, arg1); }
        [NotNull] public static string UPLOAD_FORM_ATTACHMENT { get { return RC.GetStr ("UPLOAD_FORM_ATTACHMENT"); } }
        [NotNull] public static string UPLOAD_IMAGE { get { return RC.GetStr ("UPLOAD_IMAGE"); } }
        [NotNull] public static string UPLOAD_OR_ATTACH_UNLINKED_PHOTOS { get { return RC.GetStr ("UPLOAD_OR_ATTACH_UNLINKED_PHOTOS"); } }
        [NotNull] public static string UPLOAD_OR_ATTACH_UNLINKED_VIDEOS { get { return RC.GetStr ("UPLOAD_OR_ATTACH_UNLINKED_VIDEOS"); } }
        [NotNull] public static string UPLOAD_VIDEO { get { return RC.GetStr ("UPLOAD_VIDEO"); } }
        [NotNull] public static string UPLOAD_VOICE_NOTE { get { return RC.GetStr ("UPLOAD_VOICE_NOTE"); } }
        [NotNull] public static string VERIFY_IMAGES_UPLOADED_COMPLETELY { get { return RC.GetStr ("VERIFY_IMAGES_UPLOADED_COMPLETELY"); } }
        [NotNull] public static string VERIFY_VIDEOS_UPLOADED_COMPLETELY { get { return RC.GetStr ("VERIFY_VIDEOS_UPLOADED_COMPLETELY"); } }
        [NotNull] public static string WEATHER { get { return RC.GetStr ("WEATHER"); } }
        [NotNull] public static string WOULD_YOU_LIKE_TO_MAKE_A_COPY_BEFORE_DELETED { get { return RC.GetStr ("WOULD_YOU_LIKE_TO_MAKE_A_COPY_BEFORE_DELETED"); } }
        /// <summary>
        /// X_IS_NOW_CANCELLED and X_IS_NOW_CLOSED each take one value and use separate keys. The
        /// same argument therefore yields two different lookups.
        /// </summary>
        [NotNull] public static string X_IS_NOW_CANCELLED([NotNull] object arg0) { return RC.GetStr ("X_IS_NOW_CANCELLED", arg0); }
        [NotNull] public static string X_IS_NOW_CLOSED([NotNull] object arg0) { return RC.GetStr ("X_IS_NOW_CLOSED", arg0); }
        /// <summary>
        /// Members here are listed in ordinal order, where letters sort before an underscore. That
        /// is why YOUR_PROGRESS_WILL_BE_SAVED comes before YOU_CAN_ADD_OR_EDIT_SELECTION. The order
        /// has no effect at run time.
        /// </summary>
        [NotNull] public static string YEAR { get { return RC.GetStr ("YEAR"); } }
        [NotNull] public static string YOUR_PROGRESS_WILL_BE_SAVED { get { return RC.GetStr ("YOUR_PROGRESS_WILL_BE_SAVED"); } }
        [NotNull] public static string YOU_CAN_ADD_OR_EDIT_SELECTION { get { return RC.GetStr ("YOU_CAN_ADD_OR_EDIT_SELECTION"); } }
    }
}
