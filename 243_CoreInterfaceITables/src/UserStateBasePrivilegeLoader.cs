/*
 * Builds the privilege set a user has in one application. An unknown application or missing record
 * yields an empty set, and an admin record yields a super set. Any other record merges the
 * privilege docs of its roles, using only roles the role table holds under "--" whose CheckCRC is
 * true. In online builds for SolveLio_Contents companies, the user's legacy role codes may first
 * be rewritten and saved (on XactContentsMil instances), and roles outside an admin list lose one
 * privilege before merging.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Jalterel.Core.Project;

namespace Core.Interface.ITables
{
    public static class UserStateBasePrivilegeLoader
    {
        public static TestablePrivileges<PrivilegeEnum> LoadPrivileges(ApplicationEnum app,
            CompanyTypeEnum companyType, ICoreTables coreTables, UserRecord? userRecord)
        {
            var result = new TestablePrivileges<PrivilegeEnum>(new Privileges());

            if (app == ApplicationEnum.Unknown || userRecord == null)
            {
                return result;
            }

            // Admins skip both the role lookup and the role conversion.
            if (userRecord.IsAdmin)
            {
                result.IsSuper = true;
            }
            else
            {
                // Runs before GetRoleCodes so that any rewrite of the user doc happens before the
                // roles are read.
                ResetSolveLioContentsOnlineDefaultRole(coreTables, companyType, userRecord, app);

                foreach (var roleCode in userRecord.UserDoc.GetRoleCodes(app))
                {
                    // A role missing from the table, or one failing CheckCRC, adds nothing; with a
                    // null coreTables, no role is merged at all.
                    if (coreTables != null && coreTables.Role.Get(app, "--", roleCode, out var roleRecord) && roleRecord != null && roleRecord.CheckCRC)
                    {
                        var doc = roleRecord.PrivilegesDoc;
                        
                        DowngradePrivilegeIfNeeded(roleRecord.Code, doc, companyType);

                        result.Merge(doc);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Example: active roles DEFAULT, SCHEDULER, ABC become XC_DEFAULT, ABC, and the user is
        /// updated in the table. A list with none of the three special codes is left alone and
        /// nothing is written. Codes match case-sensitively here.
        /// </summary>
        private static void ResetSolveLioContentsOnlineDefaultRole(ICoreTables coreTables, CompanyTypeEnum companyType, UserRecord userRec, ApplicationEnum app)
        {
            if (BuildType.Online != BuildOnlineEnum.None
                && companyType == CompanyTypeEnum.SolveLio_Contents
                && coreTables != null
                && coreTables.InstanceType == InstanceType.XactContentsMil)
            {
                var rolesDoc = userRec.UserDoc.GetActiveRolesDoc(app);
                if (rolesDoc == null)
                {
                    return;
                }

                bool conversionNeeded = false;
                var newRoleList = new List<string>();

                foreach (var role in rolesDoc)
                {
                    if (role.Code == "DEFAULT_NO_ECS")
                    {
                        conversionNeeded = true;
                    }
                    else if (role.Code == "SCHEDULER")
                    {
                        // this role is required for XactContents Online, but not needed for Jalterel. 
                        // If it is present, the user got a new profile that included SCHEDULER. Remove it.
                        conversionNeeded = true;
                    }
                    else if (role.Code == "DEFAULT")
                    {
                        newRoleList.Add("XC_DEFAULT");
                        conversionNeeded = true;
                    }
                    else
                    {
                        newRoleList.Add(role.Code);
                    }
                }

                if (conversionNeeded)
                {
                    userRec.UserDoc.SetRolesFromCodes(app, newRoleList.ToArray());
                    coreTables.User.Update(userRec.Code, userRec);
                }
            }
        }

        /// <summary>
        /// The eight exempt codes match case-insensitively, so super is exempt just like SUPER. Any
        /// other role, such as VIEWER, has its doc moved from SL_OVRMP_REMOVE_SKETCH to
        /// SL_OVRMP_SELECT_PALLET.
        /// </summary>
        public static void DowngradePrivilegeIfNeeded(string roleCode, PrivilegesDoc? doc, CompanyTypeEnum companyType)
        {
            if (BuildType.Online != BuildOnlineEnum.None && 
                companyType == CompanyTypeEnum.SolveLio_Contents && 
                !(string.Compare(roleCode, "SECURITY", StringComparison.OrdinalIgnoreCase) == 0 || 
                  string.Compare(roleCode, "SECURITY_2T", StringComparison.OrdinalIgnoreCase) == 0 ||
                  string.Compare(roleCode, "SUPER", StringComparison.OrdinalIgnoreCase) == 0 || 
                  string.Compare(roleCode, "SUPER_2T", StringComparison.OrdinalIgnoreCase) == 0 ||
                  string.Compare(roleCode, "CORPORATE", StringComparison.OrdinalIgnoreCase) == 0 ||
                  string.Compare(roleCode, "CORPORATE_2T", StringComparison.OrdinalIgnoreCase) == 0 ||
                  string.Compare(roleCode, "XC_ADMIN", StringComparison.OrdinalIgnoreCase) == 0 ||
                  string.Compare(roleCode, "XC_ADMIN_2T", StringComparison.OrdinalIgnoreCase) == 0))
            {
                DowngradePrivilege(PrivilegeEnum.SL_OVRMP_REMOVE_SKETCH, PrivilegeEnum.SL_OVRMP_SELECT_PALLET, doc);
            }
        }

        private static void DowngradePrivilege(PrivilegeEnum from, PrivilegeEnum to, PrivilegesDoc? doc)
        {
            // Nothing changes for a null doc or one lacking the source privilege; the target is
            // granted only as a replacement.
            if (doc?.HasPrivilege(from) == true)
            {
                doc.SetPrivilege(from, false);
                doc.SetPrivilege(to, true);
            }
        }
    }
}
