using System;
using Core.Sys;
using Shared.Util;
using Shared.Data;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Res;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    /// <summary>
    /// Holds project check-out rules for the project list: whether a lock may be broken, the
    /// prompts shown before breaking it, and resetting status on records, info documents and list
    /// items.
    /// </summary>
    public class ProjectStatusModel
    {
        public Action<UpdateEventArgs> NotificationHandler;

        public Action<string, string> ResetItemStatusHandler;

        public Action<EstimateProjectListDisplayItem> RequestProjectHandler;

        /// <summary>
        /// Returns false with a user-facing reason at the first rule that fails; reason is empty
        /// only when true is returned.
        /// </summary>
        public bool CanBreakProjectStatus(EstimateProjectListDisplayItem item, out string reason)
        {
            reason = string.Empty;
            if (item.ProjectStatus != ProjectStatus.CheckedOut)
            {
                reason = Res.RS.PROJECT_WAS_NOT_CHECKED_OUT(item.ProjectCode);
                return false;
            }

            // The break is refused only when all three are missing: the break-project feature,
            // admin rights and ownership of the checkout. Any one of them is enough.
            var xm8State = GlobalXm8StateWrapper.Xm8State;
            var isProjectOwner = xm8State.UserRecord.UserDoc.UserID.Equals(item.CheckedOutBy);
            if (!xm8State.IsAvailable(AvailableEnum.ProjectStatusBreakProject) && !xm8State.UserRecord.IsAdmin && !isProjectOwner)
            {
                reason = Res.RS.MOBILE_INSUF_PRIV + "\n" + Res.RS.PROJECT_CHECKED_OUT(item.ProjectCode, item.CheckedOutBy);
                return false;
            }

            // A local copy that has already been synced means this machine holds the checkout, so
            // breaking it here is refused. The message depends on whether the current user is the
            // one who checked it out.
            EstimateRecord record;
            if (xm8State.Xm8Tables.Estimate.Get(item.ProfileCode, item.ProjectCode, out record) && !record.LastTimeSynced.IsEmpty)
            {
                reason = isProjectOwner ? Res.RS.BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN(item.ProjectCode) : Res.RS.BREAK_CHECK_OUT_STATUS_DIFFERENT_USER_SAME_MACHINE(item.ProjectCode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null for a null item or one without a sync time, so callers must handle a
        /// missing message.
        /// </summary>
        public static string GetBreakProjectStatusQuestionMessage(EstimateProjectListDisplayItem item)
        {
            if (item == null || item.LastTimeSynced == null)
            {
                return null;
            }

            var xm8State = GlobalXm8StateWrapper.Xm8State;
            var projectLastTimeSynced = item.LastTimeSynced.ToShortDateString() + " " + item.LastTimeSynced.ToShortTimeString();

            // This compares UserCode, while CanBreakProjectStatus compares UserDoc.UserID, so the
            // two checks read different fields.
            if (xm8State.UserCode != item.CheckedOutBy)
            {
                return Res.RS.BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER(item.ProjectCode, item.CheckedOutBy, projectLastTimeSynced);
            }
            else
            {
                return Res.RS.BREAK_CHECK_OUT_STATUS_ON_SAME_USER(item.ProjectCode);
            }
        }

        /// <summary>
        /// The confirm button reads as taking ownership when another user holds the checkout, and
        /// as a plain yes otherwise.
        /// </summary>
        public static string GetBreakProjectStatusQuestionConfirmationText(EstimateProjectListDisplayItem item)
        {
            if (GlobalXm8StateWrapper.Xm8State.UserCode != item.CheckedOutBy)
            {
                return Res.RS.TAKE_OWNERSHIP;
            }
            else
            {
                return Res.RS.YES;
            }
        }

        private void OnResetProjectStatus(string profile, string code)
        {
            // Copies the delegate to a local first so a concurrent unsubscribe between the null
            // check and the call cannot cause a null call.
            var handler = ResetItemStatusHandler;
            if (handler != null)
            {
                handler(profile, code);
            }
        }

        private void OnUpdateNotification(UpdateEventArgs args)
        {
            var handler = NotificationHandler;
            if (handler != null)
            {
                handler(args);
            }
        }

        /// <summary>
        /// Clears the info document first; only a local reset also drops the roof request data on
        /// the estimate.
        /// </summary>
        public static void ClearProjectStatus(EstData estData, bool local)
        {
            ClearProjectStatus(estData.EstimateDoc.Info, local);
            if (local)
            {
                EstDataUtil.ClearRoofRequestMFN(estData);
            }
        }

        /// <summary>
        /// local true resets the record to a fresh Open copy and drops its roof request, both XnID
        /// fields and the assignment. local false restores the status saved before checkout. Both
        /// paths clear checkout ownership and sync time and hand the record to the current user.
        /// </summary>
        public static void ClearProjectStatus(EstimateRecord rec, bool local)
        {
            if (local)
            {
                rec.ProjectStatus = ProjectStatus.Open;
                rec.MobileCreateRoofRequest = false;
                rec.XnID = string.Empty;
                rec.XnID2 = string.Empty;
                EstDataUtil.ClearAssignmentStatus(rec);
            }
            else
            {
                rec.ProjectStatus = rec.StatusBeforeCheckedOut;
            }
            rec.CheckedOutBy = string.Empty;
            // An empty XWDateTime marks the record as never synced; CanBreakProjectStatus relies
            // on IsEmpty.
            rec.LastTimeSynced = new XWDateTime();
            rec.StatusBeforeCheckedOut = ProjectStatus.Unknown;
            rec.MobileUpdateAction = MobileUpdateAction.NoPending;
            rec.Unopened = false;
            rec.User = GlobalXm8StateWrapper.Xm8State.UserCode;
        }

        /// <summary>
        /// Mirrors the EstimateRecord overload for the info document; the same fields must stay in
        /// step across the three overloads.
        /// </summary>
        private static void ClearProjectStatus(ProjInfoDoc info, bool local)
        {
            if (local)
            {
                info.Status = ProjectStatus.Open;
                info.MobileCreateRoofRequest = false;
                EstDataUtil.ClearAssignmentStatus(info);
            }
            else
            {
                info.Status = info.StatusBeforeCheckedOut;
            }
            info.CheckedOutBy = string.Empty;
            info.DateTimeLastSynced = new XWDateTime();
            info.StatusBeforeCheckedOut = ProjectStatus.Unknown;
            info.MobileUpdateAction = MobileUpdateAction.NoPending;
            info.Unopened = false;
            info.User = GlobalXm8StateWrapper.Xm8State.UserCode;
        }

        /// <summary>
        /// The list item version also clears Stamp and AssignmentName, which play the role of the
        /// assignment reset on the local path.
        /// </summary>
        public static void ClearProjectStatus(ProjectListItem item, bool local)
        {
            if (local)
            {
                item.Status = ProjectStatus.Open;
                item.Stamp = string.Empty;
                item.AssignmentName = string.Empty;
                item.MobileCreateRoofRequest = false;
            }
            else
            {
                item.Status = item.StatusBeforeCheckedOut;
            }
            item.CheckedOutBy = string.Empty;
            item.LastTimeSynced = new XWDateTime();
            item.StatusBeforeCheckedOut = ProjectStatus.Unknown;
            item.MobileUpdateAction = MobileUpdateAction.NoPending;
            item.Unopened = false;
            item.User = GlobalXm8StateWrapper.Xm8State.UserCode;
        }

        /// <summary>
        /// Sets the project status to BrokenLock.
        /// </summary>
        /// <param name="rec">The local record containing the estimate data.</param>
        public static void SetBrokenLockProjectStatus(EstimateRecord rec)
        {
            rec.ProjectStatus = ProjectStatus.BrokenLock;
        }

        /// <summary>
        /// Sets the project status to closed.
        /// </summary>
        /// <param name="rec">The local record containing the estimate data.</param>
        public static void SetClosedProjectStatus(EstimateRecord rec)
        {
            rec.ProjectStatus = ProjectStatus.Closed;
        }

        /// <summary>
        /// Sets the project status to BrokenLock.
        /// </summary>
        /// <param name="item">The Estimate Project List item.</param>
        public static void SetBrokenLockProjectStatus(EstimateProjectListDisplayItem item)
        {
            item.ProjectStatus = ProjectStatus.BrokenLock;
        }

        /// <summary>
        /// Sets the project status to closed.
        /// </summary>
        /// <param name="item">The Estimate Project List item.</param>
        public static void SetClosedProjectStatus(EstimateProjectListDisplayItem item)
        {
            item.ProjectStatus = ProjectStatus.Closed;
        }

        /// <summary>
        /// Sets the project status to CheckedOut.
        /// </summary>
        /// <param name="item">The Estimate Project List item.</param>
        public static void SetCheckedOutProjectStatus(EstimateProjectListDisplayItem item)
        {
            item.ProjectStatus = ProjectStatus.CheckedOut;
        }

        /// <summary>
        /// Sets the project status to BrokenLock on the local info document.
        /// </summary>
        /// <param name="info">The local info document.</param>
        public static void SetBrokenLockProjectStatus(ProjInfoDoc info)
        {
            info.Status = ProjectStatus.BrokenLock;
        }

        /// <summary>
        /// Sets the project status to CouldNotComplete.
        /// </summary>
        /// <param name="item">The project item to change.</param>
        public static void SetCouldNotCompleteStatus(ProjectListItem item)
        {
            item.Status = ProjectStatus.CouldNotComplete;
        }

        /// <summary>
        /// Sets the project status to BrokenLock on the local estimate.
        /// </summary>
        /// <param name="xm8State">An instance of the Xm8State.</param>
        /// <param name="profile">The local profile code.</param>
        /// <param name="code">The local project code.</param>
        public static void SetBrokenLockProjectStatusIfNeeded(IXm8State xm8State, string profile, string code)
        {
            SetProjectStatus(xm8State, profile, code, SetBrokenLockProjectStatus);
        }

        /// <summary>
        /// Sets the project status to Closed on the local estimate.
        /// </summary>
        /// <param name="xm8State">An instance of the Xm8State.</param>
        /// <param name="profile">The local profile code.</param>
        /// <param name="code">The local project code.</param>
        public static void SetClosedProjectStatus(IXm8State xm8State, string profile, string code)
        {
            SetProjectStatus(xm8State, profile, code, SetClosedProjectStatus);
        }

        /// <summary>
        /// Sets the project status to the desired ProjectStatus on the local estimate.
        /// </summary>
        /// <param name="xm8State">An instance of the Xm8State.</param>
        /// <param name="profile">The local profile code.</param>
        /// <param name="code">The local project code.</param>
        /// <param name="updateProjectStatus">The action to set the project status.</param>
        public static void SetProjectStatus(IXm8State xm8State, string profile, string code, Action<EstimateRecord> updateProjectStatus)
        {
            LocalProjectListModel.Xm8StateSemaphore.Wait();
            var estimateTable = xm8State.Xm8Tables.Estimate;
            LocalProjectListModel.Xm8StateSemaphore.Release();

            EstimateRecord rec;
            if (estimateTable.Get(profile, code, out rec))
            {
                // Runs a full local reset before the given status is applied, so the action's
                // status wins over Open.
                ClearProjectStatus(rec, true);
                updateProjectStatus(rec);
                estimateTable.UpdateRec(profile, code, rec);
            }
        }

        /// <summary>
        /// Returns if the lock has been broken on the local item.
        /// </summary>
        /// <param name="item">The item to check in the local estimate list.</param>
        /// <returns>Returns true if the lock has been broken.</returns>
        public static bool IsLockBroken(ProjectListItem item)
        {
            return item.Status == ProjectStatus.BrokenLock;
        }

        /// <summary>
        /// Returns the lock message to show if the lock has been broken.
        /// </summary>
        /// <param name="status">The status which could be BrokenLock or Deleted.</param>
        /// <returns>Returns the correct lock detected message.</returns>
        public static string GetLocalProjectLockBrokenMessage(ProjectStatus status)
        {
            // Any status other than BrokenLock or Deleted gives an empty string, not null.
            switch (status)
            {
                case ProjectStatus.BrokenLock:
                    return Res.RS.PROJECT_CHECKED_OUT_RESET;
                case ProjectStatus.Deleted:
                    return Res.RS.PROJECT_CHECKED_OUT_RESET_NOT_FOUND;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Resets the estimate from a mobile original creation to a new mobile creation.
        /// </summary>
        /// <param name="estimateData">A <see cref="EstData"/> instance.</param>
        /// <param name="externalPath">Optional argument for a different CommonExtDir, without using the default.</param>
        public static void ResetEstimateStatusAsNewlyCreated(EstData estimateData, string externalPath = null)
        {
            // Clears the invalid images after the status reset, using the preference external
            // directory when no path is given. Partial is then cleared so the estimate counts as
            // complete.
            ClearProjectStatus(estimateData, true);
            EstDataUtil.ClearInvalidImagesIfNeeded(estimateData, externalPath ?? FactoryManager.PreferenceFactory.Create().ExternalFilesDir);
            estimateData.EstimateDoc.Info.Partial = false;
        }
    }
}
