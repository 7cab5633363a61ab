/*
 * Answers permission questions about projects from the global state object and reads it again on
 * every access, so results follow user or profile changes. Most project rights pass outright for
 * admins. Otherwise a right is checked in an own-projects or all-projects variant, chosen by
 * comparing the project's user with the current user code. Deleting an assigned, active project
 * also needs a right in that project's profile, which is checked by briefly switching the global
 * profile and then switching back.
 */
namespace Shared.Util
{
    public static class UserRightsUtil
    {
        /// <summary>
        /// Each property is evaluated on every read, and admin status short-circuits the
        /// availability lookup.
        /// </summary>
        public static bool CanCreateProjectsUser => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CreateEstimatesUser);
        public static bool CanEditProjectsUser => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.EditEstimatesUser);
        public static bool CanEditProjectsAll => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.EditEstimatesAll);
        public static bool CanDeleteProjectsUser => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DeleteEstimatesUser);
        public static bool CanDeleteProjectsAll => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DeleteEstimatesAll);

        private static bool CanDuplicateProjectsUser => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CopyEstimatesUser);
        private static bool CanDuplicateProjectsAll => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.CopyEstimatesAll);
        public static bool CanRepriceProjectsUser => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.RepriceEstimatesUser);
        public static bool CanViewProjectsAll => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin || Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ViewEstimatesAll);

        /// <summary>
        /// Users with this right have purchased Xactcontents
        /// </summary>
        public static bool HasPurchasedXactContents => Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.HAS_PURCHASED_XACTCONTENTS);

        /// <summary>
        /// Unlike the project rights above, these rights are not granted to admins automatically.
        /// </summary>
        public static bool CanAdjustGrandTotal => Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ADJUST_GRAND_TOTAL);
        public static bool CanRequestDataFromXNet => Shared.Data.GlobalXm8StateWrapper.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.RequestDataFromXNet);
        /// <summary>
        /// True only when the current user's license type is Limited.
        /// </summary>
        public static bool IsLimitedUser => Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.UserDoc.LicenseType ==
                                            Core.Data.LicenseTypeEnum.Limited;

        public static bool CanRenameProjects(Ixrerio.Busi.EstimateData.EstData estData)
        {
            // Projects that have been synced can not be renamed.
            if (!estData.EstimateDoc.Info.DateTimeLastSynced.IsEmpty)
                return false;

            // Admin status is checked only after the synced test, so admins cannot rename synced
            // projects either.
            if (Shared.Data.GlobalXm8StateWrapper.Xm8State.UserRecord.IsAdmin)
                return true;

            // The rename rights are read from the estimate's own state object, while the owner
            // comparison uses the global user code. Example: an owner equal to UserCode checks
            // RenameEstimatesUser, and any other owner checks RenameEstimatesAll.
            var state = estData.Xm8State;

            return estData.EstimateDoc.Info.User == Shared.Data.GlobalXm8StateWrapper.Xm8State.UserCode
                ? state.IsAvailable(Core.Interface.ITables.AvailableEnum.RenameEstimatesUser)
                : state.IsAvailable(Core.Interface.ITables.AvailableEnum.RenameEstimatesAll);
        }

        public static bool CanModifyCompanyHeader(Ixrerio.Busi.EstimateData.EstData estData)
        {
            // There is no admin shortcut here; the result depends only on the estimate's state.
            return estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ModifyCompanyHeader);
        }

        public static bool CanModifyOpeningClosingStatements(Ixrerio.Busi.EstimateData.EstData estData)
        {
            return estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.ModifyModelOpeningStatement);
        }

        public static bool CanDuplicateProject(Shared.Models.ProjectListItem info)
        {
            if (info == null)
                return false;

            // An owner match selects the own-projects copy right and any other owner selects the
            // all-projects right; both pass for admins.
            return info.User == Shared.Data.GlobalXm8StateWrapper.Xm8State.UserCode ? CanDuplicateProjectsUser : CanDuplicateProjectsAll;
        }

        public static bool CanOpenOrRequestProject(Shared.Models.ProjectListItem info)
        {
            if (info == null)
                return false;

            // Opening or requesting a project is governed by the edit rights.
            return info.User == Shared.Data.GlobalXm8StateWrapper.Xm8State.UserCode ? CanEditProjectsUser : CanEditProjectsAll;
        }

        public static bool CanOpenOrRequestProject(string user)
        {
            if (user == null)
                return false;

            // Same rule as the overload above, applied to a bare user code, with null refused
            // before the comparison.
            return user == Shared.Data.GlobalXm8StateWrapper.Xm8State.UserCode ? CanEditProjectsUser : CanEditProjectsAll;
        }

        public static bool CanDeleteProject(Shared.Models.ProjectListItem info)
        {
            if (info == null)
                return false;

            // Because && short-circuits, the profile check runs only when this right passes, so
            // the global profile is switched only when needed.
            var profileRightCanDelete = info.User == Shared.Data.GlobalXm8StateWrapper.Xm8State.UserCode
                ? CanDeleteProjectsUser
                : CanDeleteProjectsAll;

            // If the project that was selected has been assigned and the project is still active, 
            // a check must be done against the profile the project will be deleted against.
            return profileRightCanDelete && ProfileFeatureCanDelete(info);
        }

        private static bool ProfileFeatureCanDelete(Shared.Models.ProjectListItem info)
        {
            // Unassigned projects and projects already in Deleted status need no profile check;
            // only assigned projects in another status reach the profile switch.
            return !info.Assignment || info.Status == ProjectStatus.Deleted || ProfileFeatureCanDelete(info.ProfileCode);
        }

        private static bool ProfileFeatureCanDelete(string profileCode)
        {
            string errorMessage; 
            // Changes the shared global state: the profile is switched to the project's profile,
            // DeleteAsgn is read there, and then the profile recorded beforehand is restored, so
            // callers see the original profile afterward.
            var xm8State = Shared.Data.GlobalXm8StateWrapper.Xm8State;

            string currentProfile = xm8State.ProfileCode;
            xm8State.ChangeProfile(profileCode, out errorMessage);

            bool canDelete = xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.DeleteAsgn);

            // Revert profile and return result
            xm8State.ChangeProfile(currentProfile, out errorMessage);
            return canDelete;
        }
    }
}
