/*
 * Exposes resource text as static members of the partial class RS, each forwarding a fixed key to
 * RC.GetStr and returning what comes back. Parameterless entries are properties that do the lookup
 * on every read, so nothing is cached in this class. Entries that need values are methods that
 * pack their arguments, in declared order, into an object array passed to RC.GetStr along with the
 * key. No member keeps state, so the members can be called in any order.
 */
namespace Core.Data.Res
{
    using Core.Sys;

    public static partial class RS
    {
        /// <summary>
        /// RC.GetStr receives the string literal, not the property name, so renaming a member
        /// leaves its lookup unchanged, while editing the literal changes it.
        /// </summary>
        [NotNull] 
		public static string XWADMIN_MAX_USERS_LOWER_THAN_USERS_COUNT { get { return RC.GetStr("XWADMIN_MAX_USERS_LOWER_THAN_USERS_COUNT"); } }
        [NotNull] 
		public static string XWADMIN_NO_LICENSES { get { return RC.GetStr("XWADMIN_NO_LICENSES"); } }
        [NotNull] 
		public static string XWADMIN_ONLINE_ONLY_DESC([NotNull] object arg0) { return RC.GetStr("XWADMIN_ONLINE_ONLY_DESC", new object[] {arg0}); }
        [NotNull] 
		public static string XWADMIN_SERVER { get { return RC.GetStr("XWADMIN_SERVER"); } }
        [NotNull] 
		public static string XWADMIN_UNABLE_CREATE_USER_DATA { get { return RC.GetStr("XWADMIN_UNABLE_CREATE_USER_DATA"); } }
        [NotNull] 
		public static string XWADMIN_UNABLE_CREATE_USER_UNIQUE { get { return RC.GetStr("XWADMIN_UNABLE_CREATE_USER_UNIQUE"); } }
        [NotNull] 
		public static string XWADMIN_USER_ADDED { get { return RC.GetStr("XWADMIN_USER_ADDED"); } }
        [NotNull] 
		public static string XWADMIN_USER_ADDED_EMAIL_ISSUE { get { return RC.GetStr("XWADMIN_USER_ADDED_EMAIL_ISSUE"); } }
        [NotNull] 
		public static string XWADMIN_USER_NEEDS_TO_LOGIN { get { return RC.GetStr("XWADMIN_USER_NEEDS_TO_LOGIN"); } }
        [NotNull] 
		public static string XWAPP_NO_REMOTE_DRIVE([NotNull] object arg0) { return RC.GetStr("XWAPP_NO_REMOTE_DRIVE", new object[] {arg0}); }
        [NotNull] 
		public static string XWEB_COMPANY_TYPE { get { return RC.GetStr("XWEB_COMPANY_TYPE"); } }
        /// <summary>
        /// Y and YES use separate keys, so each is looked up on its own.
        /// </summary>
        [NotNull] 
		public static string Y { get { return RC.GetStr("Y"); } }
        [NotNull] 
		public static string YES { get { return RC.GetStr("YES"); } }
        [NotNull] 
		public static string YES_TO_ALL { get { return RC.GetStr("YES_TO_ALL"); } }
        [NotNull] 
		public static string YOU_HAVE_CHANGED_PERMISSIONS_FOR { get { return RC.GetStr("YOU_HAVE_CHANGED_PERMISSIONS_FOR"); } }
        [NotNull] 
		public static string YOU_HAVE_UNSAVED_CHANGES { get { return RC.GetStr("YOU_HAVE_UNSAVED_CHANGES"); } }
        [NotNull] 
		public static string YOU_MUST_SELECT_A_WINDOW_CONTENT { get { return RC.GetStr("YOU_MUST_SELECT_A_WINDOW_CONTENT"); } }
        [NotNull] 
		public static string YOU_SHOULD_HAVE_DISABLED_THE_BACK_BUTTON { get { return RC.GetStr("YOU_SHOULD_HAVE_DISABLED_THE_BACK_BUTTON"); } }
        [NotNull] 
		public static string YOU_SHOULD_HAVE_DISABLED_THE_NEXT_BUTTON { get { return RC.GetStr("YOU_SHOULD_HAVE_DISABLED_THE_NEXT_BUTTON"); } }
        [NotNull] 
		public static string YOUR_ACCESS_TO_THIS_ACCOUNT_HAS_BEEN_DISABLED { get { return RC.GetStr("YOUR_ACCESS_TO_THIS_ACCOUNT_HAS_BEEN_DISABLED"); } }
        [NotNull] 
		public static string YOUR_ACCOUNT_HAS_BEEN_LOCKED { get { return RC.GetStr("YOUR_ACCOUNT_HAS_BEEN_LOCKED"); } }
        [NotNull] 
		public static string YOUR_SUBSCRIPTION_HAS_MOST_LIKELY_EXPIRED([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) { return RC.GetStr("YOUR_SUBSCRIPTION_HAS_MOST_LIKELY_EXPIRED", new object[] {arg0, arg1, arg2, arg3}); }
        [NotNull] 
		public static string YUKON_TERRITORY { get { return RC.GetStr("YUKON_TERRITORY"); } }
        [NotNull] 
		public static string ZERO_LICENSES_NOT_ALLOWED { get { return RC.GetStr("ZERO_LICENSES_NOT_ALLOWED"); } }
        [NotNull] 
		public static string ZIP_CITY { get { return RC.GetStr("ZIP_CITY"); } }
        [NotNull] 
		public static string ZOOM_IN { get { return RC.GetStr("ZOOM_IN"); } }
        /// <summary>
        /// ZOOM_IN1 has its own key, distinct from ZOOM_IN, so the two are looked up independently.
        /// </summary>
        [NotNull] 
		public static string ZOOM_IN1 { get { return RC.GetStr("ZOOM_IN1"); } }
        [NotNull] 
		public static string ZOOM_OUT { get { return RC.GetStr("ZOOM_OUT"); } }
        [NotNull] 
		public static string ZOOM_OUT1 { get { return RC.GetStr("ZOOM_OUT1"); } }
    }
}
