/*
 * Manages the checkout state of projects across three forms: the estimate table record, the
 * project document info and the list items shown to the user. CanBreakProjectStatus and the
 * message helpers decide whether, and how, to ask the user to break a checkout. The
 * ClearProjectStatus overloads reset the ownership fields, either to a local project or back to
 * the status saved before checkout, and the Set helpers stamp a single status. The
 * AndUpdateDatabaseTable helpers load a record from the global state's estimate table, clear it as
 * local, apply a status setter and write it back.
 */
using System;
using Core.Sys;
using Shared.Data;
using Shared.Managers;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class ProjectStatusModel
    {
        #region Public Members

        public Action<UpdateEventArgs> NotificationHandler;
        public Action<EstimatePrimaryKey> ResetItemStatusHandler;
        public Action<EstimateProjectListDisplayItem> RequestProjectHandler;

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks run in order, and the first failure sets reason and returns false: closed, not
        /// checked out, insufficient privilege, then an existing local record that has been synced.
        /// Only developer mode, an admin user or the user holding the checkout pass the privilege
        /// check. A true result leaves reason empty.
        /// </summary>
        public bool CanBreakProjectStatus(EstimateProjectListDisplayItem item, out string reason)
        {
            reason = string.Empty;

            if (item.ProjectStatus == ProjectStatus.Closed)
            {
                reason = RS.THIS_PROJECT_HAS_BEEN_CLOSED;
                return false;
            }

            if (item.ProjectStatus != ProjectStatus.CheckedOut)
            {
                reason = RS.PROJECT_WAS_NOT_CHECKED_OUT(item.ProjectCode);
                return false;
            }

            var xm8State = GlobalXm8StateWrapper.Xm8State;
            var sameUser = xm8State.UserRecord.UserDoc.UserID.Equals(item.CheckedOutBy);
            if (!xm8State.IsAvailable(AvailableEnum.DEVELOPER) && !xm8State.UserRecord.IsAdmin && !sameUser)
            {
                reason = RS.MOBILE_INSUF_PRIV + 
                         "\n" + 
                         RS.PROJECT_CHECKED_OUT(item.ProjectCode, item.CheckedOutBy);
                return false;
            }

            EstimateRecord rec;
            // A local record with a non-empty sync time makes the break fail; the message chosen
            // depends on whether the checkout belongs to the current user.
            if (xm8State.Xm8Tables.Estimate.Get(item.ToKey(), out rec) &&
                !rec.LastTimeSynced.IsEmpty)
            {
                reason = sameUser
                    ? RS.BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN(item.ProjectCode)
                    : RS.BREAK_CHECK_OUT_STATUS_DIFFERENT_USER_SAME_MACHINE(item.ProjectCode);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null for a null item or a missing sync time. When isDownloading is true, the
        /// question depends on whether the current user code matches CheckedOutBy; otherwise a
        /// single question naming the holder and the sync time is used.
        /// </summary>
        public static string GetBreakProjectStatusQuestionMessage(EstimateProjectListDisplayItem item,
                                                                         bool isDownloading = true)
        {
            if (item == null || item.LastTimeSynced == null) return null;

            var xm8State = GlobalXm8StateWrapper.Xm8State;

            // Date and time are joined by one space for insertion into the question text.
            var syncTime = item.LastTimeSynced.ToShortDateString() + " " + item.LastTimeSynced.ToShortTimeString();
            var downloadQuestion = xm8State.UserCode == item.CheckedOutBy
                                       ? RS.BREAK_CHECK_OUT_STATUS_ON_SAME_USER(item.ProjectCode)
                                       : RS.BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER(item.ProjectCode, item.CheckedOutBy, syncTime);
            var nonDownloadQuestion = RS.BREAK_CHECKED_OUT_STATUS_QUESTION(item.ProjectCode, 
                                                                           item.CheckedOutBy, 
                                                                           syncTime);
            return isDownloading ? downloadQuestion : nonDownloadQuestion;
        }

        /// <summary>
        /// Button label for the break question: a plain yes when the current user code matches the
        /// checkout holder, otherwise a take-ownership label.
        /// </summary>
        public static string GetBreakProjectStatusQuestionConfirmationText(EstimateProjectListDisplayItem item)
        {
            var xm8State = GlobalXm8StateWrapper.Xm8State;

            return (xm8State.UserCode == item.CheckedOutBy) 
                       ? RS.YES 
                       : RS.TAKE_OWNERSHIP;
        }

        private void OnResetProjectStatus(EstimatePrimaryKey estKey)
        {
            var handler = ResetItemStatusHandler;
            if (handler != null) handler.Invoke(estKey);
        }

        private void OnUpdateNotification(UpdateEventArgs args)
        {
            var handler = NotificationHandler;
            if (handler != null) handler.Invoke(args);
        }

        /// <summary>
        /// Casts the estimate document to ProjectDoc, so any other document type throws
        /// InvalidCastException. The roof request is cleared from the estimate data only for a
        /// local reset.
        /// </summary>
        public static void ClearProjectStatus(EstData estData, bool local)
        {
            ClearProjectStatus(((ProjectDoc)estData.EstimateDoc).Info, local);
            if (local) {
                EstDataUtil.ClearRoofRequestMFN(estData);
            }
        }

        /// <summary>
        /// With local, the record becomes a Local project with its roof request, both XnID values
        /// and its assignment cleared; otherwise it goes back to the status saved at checkout. In
        /// both cases the checkout owner and sync time are emptied, and the owner becomes the
        /// current user.
        /// </summary>
        public static void ClearProjectStatus(EstimateRecord rec, bool local)
        {
            if (local)
            {
                rec.ProjectStatus = ProjectStatus.Local;
                rec.MobileCreateRoofRequest = false;
                rec.XnID = string.Empty;
                rec.XnID2 = string.Empty;
                EstDataUtil.ClearAssignmentStatus(rec);
            }
            else
            {
                rec.ProjectStatus  = rec.StatusBeforeCheckedOut;
            }
            rec.CheckedOutBy = string.Empty;
            rec.LastTimeSynced = new XWDateTime();
            // After this, a second non-local clear would copy Error into ProjectStatus.
            rec.StatusBeforeCheckedOut = ProjectStatus.Error;
            rec.MobileUpdateAction = MobileUpdateAction.None;
            rec.Unopened = false;
            rec.User = GlobalXm8StateWrapper.Xm8State.UserCode;
        }

        /// <summary>
        /// The same reset as the record overload, applied to the project document info, whose
        /// fields are named Status and DateTimeLastSynced; the XnID values are not touched here.
        /// </summary>
        private static void ClearProjectStatus(ProjInfoDoc info, bool local)
        {
            if (local)
            {
                info.Status = ProjectStatus.Local;
                info.MobileCreateRoofRequest = false;
                EstDataUtil.ClearAssignmentStatus(info);
            }
            else
            {
                info.Status = info.StatusBeforeCheckedOut;
            }
            info.CheckedOutBy = string.Empty;
            info.DateTimeLastSynced = new XWDateTime();
            info.StatusBeforeCheckedOut = ProjectStatus.Error;
            info.MobileUpdateAction = MobileUpdateAction.None;
            info.Unopened = false;
            info.User = GlobalXm8StateWrapper.Xm8State.UserCode;
        }

        /// <summary>
        /// List-item version; a local reset also empties Stamp and AssignmentName instead of
        /// calling the assignment helper.
        /// </summary>
        public static void ClearProjectStatus(ProjectListItem item, bool local)
        {
            if (local)
            {
                item.Status = ProjectStatus.Local;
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
            item.StatusBeforeCheckedOut = ProjectStatus.Error;
            item.MobileUpdateAction = MobileUpdateAction.None;
            item.Unopened = false;
            item.User = GlobalXm8StateWrapper.Xm8State.UserCode;
        }

        /// <summary>
        /// Each of these Set helpers overwrites only the status field of its argument; nothing else
        /// changes and nothing is saved.
        /// </summary>
        public static void SetBrokenLockProjectStatus(EstimateRecord rec)
        {
            rec.ProjectStatus = ProjectStatus.BrokenCheckedOut;
        }

        public static void SetClosedProjectStatus(EstimateRecord rec)
        {
            rec.ProjectStatus = ProjectStatus.Closed;
        }

        public static void SetProjectNotFoundProjectStatus(EstimateRecord rec)
        {
            rec.ProjectStatus = ProjectStatus.ProjectNotFound;
        }

        public static void SetReassignedProjectStatus(EstimateRecord rec)
        {
            rec.ProjectStatus = ProjectStatus.ReAssigned;
        }

        public static void SetBrokenLockProjectStatus(EstimateProjectListDisplayItem item)
        {
            item.ProjectStatus = ProjectStatus.BrokenCheckedOut;
        }

        public static void SetClosedProjectStatus(EstimateProjectListDisplayItem item)
        {
            item.ProjectStatus = ProjectStatus.Closed;
        }

        public static void SetCheckedOutProjectStatus(EstimateProjectListDisplayItem item)
        {
            item.ProjectStatus = ProjectStatus.CheckedOut;
        }

        public static void SetBrokenLockProjectStatus(ProjInfoDoc info)
        {
            info.Status = ProjectStatus.BrokenCheckedOut;
        }

        public static void SetCouldNotCompleteStatus(ProjectListItem item)
        {
            item.Status = ProjectStatus.Error;
        }

        /// <summary>
        /// The method group resolves to the EstimateRecord overload because the parameter is
        /// Action&lt;EstimateRecord&gt;.
        /// </summary>
        public static void SetBrokenLockProjectStatusAndUpdateDatabaseTable(IXm8State xm8State, EstimatePrimaryKey estKey)
        {
            SetProjectStatusAndUpdateDatabaseTable(xm8State, estKey, SetBrokenLockProjectStatus);
        }

        public static void SetProjectNotFoundProjectStatusAndUpdateDatabaseTable(IXm8State xm8State, 
                                                                                 EstimatePrimaryKey estKey)
        {
            SetProjectStatusAndUpdateDatabaseTable(xm8State, estKey, SetProjectNotFoundProjectStatus);
        }

        public static void SetReassignedProjectStatusAndUpdateDatabaseTable(IXm8State xm8State, 
                                                                            EstimatePrimaryKey estKey)
        {
            SetProjectStatusAndUpdateDatabaseTable(xm8State, estKey, SetReassignedProjectStatus);
        }

        /// <summary>
        /// Unlike the in-memory SetClosedProjectStatus overloads, this one also clears the record
        /// and saves it to the table.
        /// </summary>
        public static void SetClosedProjectStatus(IXm8State xm8State, EstimatePrimaryKey estKey)
        {
            SetProjectStatusAndUpdateDatabaseTable(xm8State, estKey, SetClosedProjectStatus);
        }
        
        /// <summary>
        /// Nothing happens when the key is not in the table. Otherwise the record is first reset as
        /// a local project and then the setter runs. For example, a reassigned project ends as
        /// ReAssigned with its owner and sync time empty, while a null setter leaves it Local.
        /// </summary>
        public static void SetProjectStatusAndUpdateDatabaseTable(IXm8State xm8State, 
                                                                     EstimatePrimaryKey estKey, 
                                                                     Action<EstimateRecord> updateProjectStatus)
        {
            LocalProjectListModel.Xm8StateSemaphore.Wait();
            var estimates = xm8State.Xm8Tables.Estimate;
            LocalProjectListModel.Xm8StateSemaphore.Release();

            EstimateRecord rec;
            if (estimates.Get(estKey, out rec))
            {
                ClearProjectStatus(rec, true);
                if(updateProjectStatus != null)
                    updateProjectStatus(rec);
                estimates.UpdateRec(estKey, rec);
            }
        }

        /// <summary>
        /// Covers the same three statuses that GetOwnershipChangedMessage has text for.
        /// </summary>
        public static bool HasOwnershipChanged(ProjectStatus projectStatus)
        {
            return projectStatus == ProjectStatus.BrokenCheckedOut || 
                   projectStatus == ProjectStatus.ProjectNotFound ||
                   projectStatus == ProjectStatus.ReAssigned;
        }

        /// <summary>
        /// Check against a server response: a throttled-lock error code counts as lost ownership
        /// whatever the status is, as do a broken lock or a reassignment in the response's own
        /// status enum.
        /// </summary>
        public static bool HasOwnershipChanged(ProjectResponse projectResponse)
        {
            return projectResponse.ErrorCode == ErrorCode.LockTrottled ||
                   projectResponse.ProjectStatus == Jalterel.Core.Project.ProjectStatus.LockBroken || 
                   projectResponse.ProjectStatus == Jalterel.Core.Project.ProjectStatus.Reassigned;
        }

        public static string GetOwnershipChangedMessage(ProjectStatus status)
        {
            switch (status)
            {
                case ProjectStatus.BrokenCheckedOut: return RS.OWNERSHIP_CHANGED_LOCK_BROKEN;
                case ProjectStatus.ProjectNotFound: return RS.OWNERSHIP_CHANGED_NOT_FOUND;
                case ProjectStatus.ReAssigned: return RS.OWNERSHIP_CHANGED_REASSIGNED;
                // Any other status yields an empty string, so there is text only where
                // HasOwnershipChanged(ProjectStatus) is true.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Resets the estimate as local, then removes invalid images using the given directory or,
        /// when none is passed, the preference's external files directory, and finally clears the
        /// Partial flag on the project info.
        /// </summary>
        public static void ResetEstimateStatusAsNewlyCreated(EstData estimateData,  string externalPath=null )
        {
            ClearProjectStatus(estimateData, true);

            var externalFilesDir = externalPath ?? FactoryManager.PreferenceFactory.Create().ExternalFilesDir;
            EstDataUtil.ClearInvalidImagesIfNeeded(estimateData, externalFilesDir);
            ((ProjectDoc)estimateData.EstimateDoc).Info.Partial = false;
        }

        #endregion
    }
}
