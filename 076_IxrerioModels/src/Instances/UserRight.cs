/*
 * Lists the rights an instance user can hold, each tagged with a Description attribute that
 * carries its display text.
 */
using System.ComponentModel;

namespace Ixrerio.Models.Instances
{
    /// <summary>
    /// Represents the rights available to instance users.
    /// </summary>
    public enum UserRight
    {
        /// <summary>
        /// Members carry no explicit values, so they number from 0 in declaration order: HasDesktop
        /// is 0 and AdminHistoryView is 12, and inserting a member shifts every later value.
        /// </summary>
        [Description("Desktop")]
        HasDesktop,

        [Description("Online")]
        HasOnline,

        [Description("Mobile")]
        HasMobile,

        [Description("Admin Users - View")]
        AdminUsersView,

        [Description("Admin Users - Edit")]
        AdminUsersEdit,

        [Description("Admin User Groups - View")]
        AdminUserGroupsView,

        [Description("Admin User Groups - Edit")]
        AdminUserGroupsEdit,

        [Description("Admin Licenses - View")]
        AdminLicensesView,

        [Description("Admin Settings - View")]
        AdminSettingsView,

        [Description("Admin Settings - Edit")]
        AdminSettingsEdit,

        [Description("Admin Notification - View")]
        AdminNotificationsView,

        [Description("Admin Notification - Send")]
        AdminNotificationsSend,

        [Description("Admin History - View")]
        AdminHistoryView
    }
}
