/*
 * Enumerates the rights an internal administrator's role can grant, each with a Description giving
 * its display text. Regions only group members for reading; every value after the first two is
 * fixed explicitly, so declaration order has no effect on the numbers.
 */
using System.ComponentModel;

namespace Ixrerio.Models.Users.InternalAdmins
{
    /// <summary>
    /// Exposes the available rights for internal administrators.
    /// </summary>
    public enum InternalAdminRight
    {
        #region Generic
        /// <summary>
        /// NoRightsRequired and AccessAllInstances take implicit values 0 and 1; a member added
        /// after AccessAllInstances without a value would get 2, the same number as
        /// LegacyIpRegistrationView, which C# allows.
        /// </summary>
        [Description("No rights required.")]
        NoRightsRequired,
        [Description("Access all instances.")]
        AccessAllInstances,
        #endregion

        #region XAD

        #region User Management
        /// <summary>
        /// Legacy members are declared out of numeric order; together they use every value from 2
        /// to 20 except 13.
        /// </summary>
        [Description("Users - View")]
        LegacyUserView = 6,

        [Description("Users - Modify")]
        LegacyUserModify = 7,

        [Description("Users - Add Bulk")]
        LegacyUserAddBulk = 18,
        #endregion

        #region Instance Management
        [Description("Instances - View")]
        LegacyInstanceView = 4,

        [Description("Instances - Modify")]
        LegacyInstanceModify = 5,
        #endregion

        #region IP Registration Management
        [Description("IP Registrations - View")]
        LegacyIpRegistrationView = 2,

        [Description("IP Registrations - Modify")]
        LegacyIpRegistrationModify = 3,
        #endregion

        #region Role Management
        [Description("Roles - View")]
        LegacyRoleView = 9,

        [Description("Roles - Modify (no rights)")]
        LegacyRoleModifyNoRights = 12,

        [Description("Roles - Modify (customer admin)")]
        LegacyRoleModifyCustomerAdmin = 8,

        [Description("Roles - Modify (support level 1)")]
        LegacyRoleModifySupportLevel1 = 20,

        [Description("Roles - Modify (support level 2)")]
        LegacyRoleModifySupportLevel2 = 11,

        [Description("Roles - Modify (TAM)")]
        LegacyRoleModifyTam = 10,

        [Description("Roles - Modify (super admin)")]
        LegacyRoleModifySuperAdmin = 19,
        #endregion

        #region Estimate Management
        [Description("Estimates - View")]
        LegacyEstimatesView = 16,

        [Description("Estimates - Modify")]
        LegacyEstimatesModify = 14,

        [Description("Estimates - Delete")]
        LegacyEstimatesDelete = 15,
        #endregion

        #region Report Management
        [Description("Reports - View")]
        LegacyReportsView = 17,
        #endregion

        #endregion

        #region Phoenix

        #region User Management
        /// <summary>
        /// Newer rights use 101 to 106 and 120 to 126, kept clear of the legacy range.
        /// </summary>
        [Description("Users - View")]
        InternalAdminUsersView = 101,

        [Description("Users - Edit")]
        InternalAdminUsersEdit = 102,
        #endregion

        #region Group Management
        [Description("Groups - View")]
        InternalAdminGroupsView = 103,

        [Description("Groups - Edit")]
        InternalAdminGroupsEdit = 104,
        #endregion

        #region Profile Management
        [Description("Profiles - View")]
        ViewProfiles = 105,

        [Description("Profiles - Edit")]
        EditProfiles = 106,
        #endregion

        #region Instance Management
        /// <summary>
        /// Its description matches LegacyInstanceView's, just as InternalAdminUsersView matches
        /// LegacyUserView's, so mapping display text back to a member is ambiguous for these pairs.
        /// </summary>
        [Description("Instances - View")]
        InstanceView = 120,

        [Description("Instances - Edit")]
        InstanceEdit = 121,

        [Description("Instances - Create")]
        InstanceCreate = 122,

        [Description("Receives IXRERIO Emails")]
        RecievesEmails = 123,

        [Description("Edit Profiles on Instance")]
        EditInstanceProfiles = 124,

        [Description("Edit Licenses on Instance")]
        EditInstanceLicenses = 125,

        /// <summary>
        /// Because values are explicit, a new member can take any unused number; reusing one, such
        /// as 126, would make two names share a value.
        /// </summary>
        [Description("Edit Users on Instance")]
        EditInstanceUsers = 126
        #endregion

        #endregion
    }
}
