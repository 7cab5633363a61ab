/*
 * Maps PrivilegeEnum members to quoted names and RS resources through an EnumDbUIList, and
 * PrivilegesBase uses that list to turn privileges into names and back. The list is built on the
 * first read of PrivilegeList and cached in an instance field, so later reads on the same instance
 * reuse it. PrivilegesDoc creates a new Privileges for every SetPrivilege and HasPrivilege call
 * with an enum argument, so the list is built again on each of those calls.
 */
using Core.Data.Props;
using Core.Data.Res;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Collections;

namespace Core.Data
{
    /// <summary>
    /// Concrete privilege catalogue for PrivilegeEnum that supplies only PrivilegeList. All name
    /// and enum conversions run through the base class methods.
    /// </summary>
    public class Privileges : PrivilegesBase<PrivilegeEnum>
    {
        /// <summary>
        /// Stays null until PrivilegeList is first read. After that it is assigned once and never
        /// replaced.
        /// </summary>
        private EnumDbUIList<PrivilegeEnum> _privilegeList;


        #region implemented abstract members of PrivilegesBase
        /// <summary>
        /// PrivilegeToName and NameToPrivilege in the base class call this getter on every lookup,
        /// so the first lookup on an instance triggers the build.
        /// </summary>
        public override EnumDbUIList<PrivilegeEnum> PrivilegeList
        {
            get
            {
                // PrivilegeEnum.Unknown is passed ahead of the entries as a separate first
                // argument. Each following entry pairs an enum member with a quoted name and an RS
                // resource. PrivilegeToName returns GetDbValue for a member, and PrivilegesDoc
                // stores that string as the key of a PrivilegeDoc. Editing an entry's strings can
                // therefore change which names match privileges already saved in a document. The
                // entries follow neither enum nor alphabetical order; for example,
                // BreakEstimateLocks comes after FactorEstimatesAll.
                if(_privilegeList == null)
                    _privilegeList = new EnumDbUIList<PrivilegeEnum>(PrivilegeEnum.Unknown,
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.AllowModifyMacros,"Macros - Modify", RS.PRIV_ALLOW_MOD_MACROS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ChangeUsersSecurityGroups,"Security Groups (user-only) - Change", RS.PRIV_CHG_USR_SEC),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.CopyEstimatesAll,"Projects - Duplicate", RS.PRIV_ALL_PROJ_DUP),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.CopyEstimatesUser,"Projects (user-only) - Duplicate", RS.PRIV_PROJ_DUP),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.CreateEstimatesUser,"Projects (user-only) - Create", RS.PRIV_PROJ_CREATE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.DeleteActivityReportEntries,"Reports - Delete Activity Report Entries", RS.PRIV_DELETE_ACTIVITY_REPORT_ENTRIES),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.DeleteContacts,"Contacts - Delete", RS.PRIV_DEL_CONTACTS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.DeleteEstimatesAll,"Projects - Delete", RS.PRIV_ALL_PROJ_DEL),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.DeleteEstimatesUser,"Projects (user-only) - Delete", RS.PRIV_PROJ_DEL),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.EditEstimatesAll,"Projects - Edit", RS.PRIV_ALL_PROJ_EDIT),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.EditEstimatesUser,"Projects (user-only) - Edit", RS.PRIV_PROJ_EDIT),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.EditUserCode,"Edit User Code", RS.PRIV_EDIT_USR_CODE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.FactorEstimatesAll,"Projects - Factor", RS.PRIV_ALL_PROJ_FACTOR),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.BreakEstimateLocks,"Projects - Break Locks", RS.PRIV_PROJ_UNLOCK),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.IHEditor,"IHEditor Admin", RS.PRIV_IHEDITOR),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyActivityReportEntries,"Reports - Modify Activity Report Entries", RS.PRIV_MODIFY_ACTIVITY_REPORT_ENTRIES),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyCompanyHeader,"Company Header - Modify", RS.PRIV_MOD_CH),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyCustomStatusIndicators,"Custom Status Indicators - Modify", RS.PRIV_MOD_CUSTOM_STATUS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyGlobalDepreciation,"Modify Global Depreciation", RS.PRIV_MODIFY_GLOBAL_DEPRECIATION),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifySharedData,"Shared Data - Modify", RS.PRIV_MODIFY_SHARED_DATA),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyModelOpeningStatement,"Model Opening Statement - Modify", RS.PRIV_MOD_MOS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyPasswords,"Passwords - Modify", RS.PRIV_MOD_PWD_ALL),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyPriceListFilters,"Price List Filters - Modify", RS.PRIV_MOD_PRICELIST_FILTERS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyPropertyClaimAgreement,"Property Claim Agreements - Modify", RS.PRIV_MOD_PCA),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifySecurityGroups,"Security Groups - Modify", RS.PRIV_MOD_SEC),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifySublimitMacros,"Sublimit Macros - Modify", RS.PRIV_MOD_SUBLIMIT_MACROS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifySystemSetup,"System Setup - Modify", RS.PRIV_MOD_SYS_SETUP),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyUserInformation,"User Setup (user-only) - Modify", RS.PRIV_MOD_USR_USR),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ModifyUserInformationAll,"User Setup - Modify", RS.PRIV_MOD_USR_ALL),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.OfficeTemplateEditor,"Office Template Editor", RS.PRIV_OFFICE_TEMPLATE_EDITOR),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.PerformFeedbackProcess,"Feedback - Perform Process", RS.PRIV_FEEDBACK),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ReassignEstimatesAll,"Projects - Re-assign", RS.PRIV_ALL_PROJ_REASGN),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ReassignEstimatesUser,"Projects (user-only) - Re-assign", RS.PRIV_PROJ_REASGN),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.RegisterXactNet,"XactNet - Register", RS.PRIV_XNET_REG),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.RenameEstimatesAll,"Projects - Rename", RS.PRIV_ALL_PROJ_REN),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.RenameEstimatesUser,"Projects (user-only) - Rename", RS.PRIV_PROJ_REN),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.RepriceEstimatesAll,"Projects - Re-price", RS.PRIV_ALL_PROJ_REPRICE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.RepriceEstimatesUser,"Projects (user-only) - Re-price", RS.PRIV_PROJ_REPRICE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ViewAllSmartObjects,"View All SmartObjects", RS.PRIV_VIEW_ALL_SMARTOBJECTS),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ViewEstimatesAll,"Projects - View", RS.PRIV_ALL_PROJ_OPEN),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.SeeEstimatesAll, "Projects - See", RS.PRIV_ALL_PROJ_SEE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ViewSecurityGroups,"Security Groups - View", RS.PRIV_SEC),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ViewSystemSetup,"System Setup - View", RS.PRIV_SYS_SETUP),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ViewUserSetup,"User Setup (user-only) - View", RS.PRIV_USR_USR),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.ViewUserSetupAll,"User Setup - View", RS.PRIV_USR_ALL),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.XactNet,"XactNet - Access", RS.PRIV_XNET),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.SoldeFen,"Valuations - Access", RS.PRIV_VALUE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.XferPublish,"Data Transfer - Publish", RS.PRIV_D_PUBLISH),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.XferRecv,"Data Transfer - Receive", RS.PRIV_D_RECEIVE),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.XferRequPL,"Data Transfer - Request Price List(s) from XactNet", RS.PRIV_REQ_PL),
                        new EnumDbUI<PrivilegeEnum>(PrivilegeEnum.XferSend,"Data Transfer - Send", RS.PRIV_D_SEND)
                    );
                // Returns the cached list, so every later read on this instance skips the
                // construction above.
                return _privilegeList;

            }
        }
        #endregion

    }


}
