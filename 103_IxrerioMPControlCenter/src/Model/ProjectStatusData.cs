/*
 * Holds a project's status, status affix and current mobile action for data binding, and turns
 * them into one display label. Setting Status, Affix or ActionStatus raises a change for
 * DisplayStatus, which rebuilds the label on each read through the static
 * ConvertStatusToDisplayString. That method takes the status text from ConvertStatusToString and
 * appends an affix in parentheses from ConvertAffixToString, which checks the four static status
 * lists to decide whether an affix applies. GetStatusAffix works out an affix from an assignment
 * name and two flags, without touching instance state.
 */
namespace Ixrerio.MP.ControlCenter.Model
{
    using System;
    using System.Collections.Generic;
    using Core.Sys;
    using Core.Sys.Windows;
    using Jalterel.Core.Project;
    using Ixrerio.Data.Res;
    using ResourceStrings = Jalterel.Core.ResourceStrings.Data.RS;
    using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;

    /// <summary>
    /// POCO for project status data.
    /// </summary>
    public class ProjectStatusData
        : NotifyingData
    {
        private ProjectStatus _status;
        private StatusAffix _affix;
        /// <summary>
        /// Set only by the constructor; the only place it changes the label is the LockBroken text
        /// in ConvertStatusToString.
        /// </summary>
        private readonly bool _isCloudProject;
        private ActionStatus _actionStatus;

        #region Properties

        public ActionStatus ActionStatus
        {
            get => _actionStatus;
            // This setter has no equality check, so both notifications are raised on every
            // assignment, even when the value is unchanged.
            set
            {
                _actionStatus = value;
                OnChange(nameof(ActionStatus));
                // DisplayStatus has no backing field, so bindings re-read it only when this
                // notification is raised.
                OnChange(nameof(DisplayStatus));
            }
        }

        public ProjectStatus Status
        {
            get => _status;
            set
            {
                // Returns early on an unchanged value, so repeated sets raise no notifications.
                if (_status == value)
                {
                    return;
                }

                _status = value;
                OnChange(nameof(Status));
                OnChange(nameof(DisplayStatus));
            }
        }

        public StatusAffix Affix
        {
            get => _affix;
            set
            {
                if (value == _affix)
                {
                    return;
                }

                _affix = value;
                // DisplayStatus is the property that depends on the affix, so this notification is
                // what makes bindings redraw the label.
                OnChange(nameof(DisplayStatus));
            }
        }

        /// <summary>
        /// Computed on every read from the current fields, so it always reflects the latest Status,
        /// Affix and ActionStatus.
        /// </summary>
        public string DisplayStatus =>
            ConvertStatusToDisplayString(_isCloudProject, _status, _affix, ActionStatus);

        #endregion

        #region Constructors

        /// <summary>
        /// When statusAffix is null, _affix keeps the default value of StatusAffix, and
        /// ActionStatus starts at its default value as well.
        /// </summary>
        public ProjectStatusData(bool isCloudProject, ProjectStatus projectStatus, StatusAffix? statusAffix = null)
        {
            _status = projectStatus;
            _isCloudProject = isCloudProject;

            if (statusAffix != null)
            {
                _affix = statusAffix.Value;
            }
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Example: action None, status Assigned and any affix gives the assigned status text
        /// followed by " (" plus RS.ASSIGNMENT_ABBREV plus ")", because the Assigned status always
        /// forces that affix.
        /// </summary>
        public static string ConvertStatusToDisplayString(bool isCloudProject, ProjectStatus status, StatusAffix affix, ActionStatus actionStatus = ActionStatus.None)
        {
            string statusString;
            string affixString;
            switch (actionStatus)
            {
                // While a sync or delete is running, the label is empty, and neither status nor
                // affix is looked at.
                case ActionStatus.Syncing:
                case ActionStatus.Deleting:
                    return string.Empty;

                // A pending upload or download replaces the status text and drops any affix.
                case ActionStatus.PendingUpload:
                    statusString = Shared.Res.RS.MOBILE_ACTION_UPLOAD_PENDING;
                    affixString = string.Empty;
                    break;
                case ActionStatus.PendingDownload:
                    statusString = Shared.Res.RS.MOBILE_ACTION_DOWNLOAD_PENDING;
                    affixString = string.Empty;
                    break;
                case ActionStatus.None:
                    // ProgressLock shows the locked text in place of the status. The affix is
                    // still computed: with status InProgress it adds nothing, but with status
                    // Review the label becomes the locked text plus " (QR)".
                    statusString = affix == StatusAffix.ProgressLock
                        ? Shared.Res.RS.LOCKED
                        : ConvertStatusToString(status, isCloudProject);

                    affixString = ConvertAffixToString(affix, status);
                    break;
                // Any other ActionStatus value gives an empty label.
                default:
                    statusString = string.Empty;
                    affixString = string.Empty;
                    break;
            }
            return $"{statusString}{affixString}";
        }

        /// <summary>
        /// Statuses that may carry the Assignment affix. Assigned is also listed here, but
        /// ConvertAffixToString handles Assigned by status before it reaches this list.
        /// </summary>
        private static readonly List<ProjectStatus> AsgnStatuses =
            new List<ProjectStatus>
            {
                ProjectStatus.ADMDL,
                ProjectStatus.Assigned,
                ProjectStatus.CheckedOut,
                ProjectStatus.Completed,
                ProjectStatus.Downloaded,
                ProjectStatus.InProgress,
                ProjectStatus.ReassignedInProgress,
                ProjectStatus.Pending,
                ProjectStatus.Uploaded
            };

        /// <summary>
        /// Statuses that may carry the Collaborate affix; unlike the assignment list, it leaves out
        /// Assigned and Pending.
        /// </summary>
        private static readonly List<ProjectStatus> CollabStatuses =
            new List<ProjectStatus>
            {
                ProjectStatus.ADMDL,
                ProjectStatus.CheckedOut,
                ProjectStatus.Completed,
                ProjectStatus.Downloaded,
                ProjectStatus.InProgress,
                ProjectStatus.ReassignedInProgress,
                ProjectStatus.Uploaded
            };

        /// <summary>
        /// Statuses that may carry the FieldAssignment affix; this list also leaves out Downloaded.
        /// </summary>
        private static readonly List<ProjectStatus> FieldStatuses =
            new List<ProjectStatus>
            {
                ProjectStatus.ADMDL,
                ProjectStatus.CheckedOut,
                ProjectStatus.Completed,
                ProjectStatus.InProgress,
                ProjectStatus.ReassignedInProgress,
                ProjectStatus.Uploaded,
            };

        /// <summary>
        /// Statuses that may carry the QR affix; it matches the assignment list except that Pending
        /// is missing.
        /// </summary>
        private static readonly List<ProjectStatus> QrStatuses =
            new List<ProjectStatus>
            {
                ProjectStatus.ADMDL,
                ProjectStatus.Assigned,
                ProjectStatus.CheckedOut,
                ProjectStatus.Completed,
                ProjectStatus.Downloaded,
                ProjectStatus.InProgress,
                ProjectStatus.ReassignedInProgress,
                ProjectStatus.Uploaded
            };

        /// <summary>
        /// Maps each status to one resource string. Most come from RS, but LockBroken,
        /// LockBrokenAndNotFound and Pending use the ResourceStrings alias.
        /// </summary>
        public static string ConvertStatusToString(ProjectStatus status, bool isCloudProject)
        {
            string result;
            switch (status)
            {
                case ProjectStatus.ADMDL:
                    result = RS.PROJECT_STATUS_ADMDL;
                    break;

                case ProjectStatus.Assigned:
                    result = RS.PROJECT_STATUS_ASSIGNED;
                    break;

                case ProjectStatus.CheckedOut:
                    result = RS.PROJECT_STATUS_CHECKED_OUT;
                    break;

                case ProjectStatus.Closed:
                    result = RS.PROJECT_STATUS_CLOSED;
                    break;

                case ProjectStatus.Completed:
                    result = RS.PROJECT_STATUS_COMPLETED;
                    break;

                case ProjectStatus.Count:
                    result = RS.PROJECT_STATUS_COUNT;
                    break;

                case ProjectStatus.Downloaded:
                    result = RS.PROJECT_STATUS_DOWNLOADED;
                    break;

                case ProjectStatus.InProgress:
                    result = RS.PROJECT_STATUS_IN_PROGRESS;
                    break;

                // Cloud projects show a broken lock as in progress; other projects show the
                // lock-broken text.
                case ProjectStatus.LockBroken:
                    result = isCloudProject
                        ? RS.PROJECT_STATUS_IN_PROGRESS
                        : ResourceStrings.PR_ST_LOCKBROKEN;
                    break;

                case ProjectStatus.LockBrokenAndNotFound:
                    result = ResourceStrings.PR_ST_LOCKBROKEN_NOT_FOUND;
                    break;

                case ProjectStatus.New:
                    result = RS.PROJECT_STATUS_NEW;
                    break;

                case ProjectStatus.NoStatus:
                    result = RS.PROJECT_STATUS_NO_STATUS;
                    break;

                case ProjectStatus.Pending:
                    result = ResourceStrings.PR_ST_PEND;
                    break;

                case ProjectStatus.ReAssigned:
                    result = RS.PROJECT_STATUS_REASSIGNED;
                    break;

                case ProjectStatus.ReassignedInProgress:
                    result = RS.PROJECT_STATUS_REASSIGNED_IN_PROGRESS;
                    break;

                case ProjectStatus.Review:
                    result = RS.PROJECT_STATUS_REVIEW;
                    break;

                case ProjectStatus.SupplementalInfoNeeded:
                    result = RS.PROJECT_STATUS_SUPPLEMENTAL_INFO_NEEDED;
                    break;

                case ProjectStatus.Uploaded:
                    result = RS.PROJECT_STATUS_UPLOADED;
                    break;

                case ProjectStatus.XScopeInProgress:
                    result = RS.PROJECT_STATUS_XSCOPE_IN_PROGRESS;
                    break;

                // Any status not listed above, including values outside the enum, is shown with
                // the canceled text.
                default:
                    result = RS.CANCELED;
                    break;
            }
            return result;
        }

        /// <summary>
        /// The status is checked first: Assigned, Review and XScopeInProgress get a fixed affix
        /// whatever the affix argument is. Only other statuses look at the affix, and then only
        /// when the status is in that affix's list.
        /// </summary>
        private static string ConvertAffixToString(StatusAffix affix, ProjectStatus status)
        {
            string affixString;
            switch (status)
            {
                case ProjectStatus.Assigned:
                    affixString = RS.ASSIGNMENT_ABBREV;
                    break;

            case ProjectStatus.Review:
                    // Unlike the other branches, this uses a literal string rather than a
                    // resource, so its text is not localized.
                    affixString = "QR";
                    break;

            case ProjectStatus.XScopeInProgress:
                    affixString = RS.ALTABEX_ABBREV;
                    break;
                default:
                    switch (affix)
                    {
                        case StatusAffix.None:
                        case StatusAffix.ProgressLock:
                            // Returns directly here; string.Empty would also pass through the
                            // wrapping check below unchanged.
                            return string.Empty;

                        case StatusAffix.Assignment:
                            affixString = AsgnStatuses.Contains(status)
                                ? RS.ASSIGNMENT_ABBREV
                                : string.Empty;
                            break;

                        case StatusAffix.FieldAssignment:
                            affixString = FieldStatuses.Contains(status)
                                ? RS.FIELD_ASSIGNMENT_ABBREV
                                : string.Empty;
                            break;

                        case StatusAffix.QR:
                            affixString = QrStatuses.Contains(status)
                                ? RS.QUALITY_REVIEW_ABBREV
                                : string.Empty;
                            break;

                        case StatusAffix.Collaborate:
                            affixString = CollabStatuses.Contains(status)
                                ? RS.COLLABORATION_ABBREV
                                : string.Empty;
                            break;

                        default:
                            affixString = string.Empty;
                            break;
                    }

                    break;
            }

            // A non-empty affix is wrapped with a leading space, so "QR" becomes " (QR)", ready to
            // be appended straight after the status text.
            return affixString.IsNullOrEmpty() ? affixString : $" ({affixString})";
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins: progLock, then the name
        /// "XFLDESTX", then the name "QR", then isCollab, then any non-empty name. For example,
        /// name "QR" with isCollab true gives QR, and an empty name with both flags false gives
        /// None.
        /// </summary>
        public static StatusAffix GetStatusAffix(string asgnName, bool isCollab, bool progLock)
        {
            StatusAffix statusAffix;

            if (progLock)
            {
                statusAffix = StatusAffix.ProgressLock;
            }
            else if (asgnName == "XFLDESTX")
            {
                statusAffix = StatusAffix.FieldAssignment;
            }
            else if (asgnName == "QR")
            {
                statusAffix = StatusAffix.QR;
            }
            else if (isCollab)
            {
                statusAffix = StatusAffix.Collaborate;
            }
            else if (!asgnName.IsNullOrEmpty())
            {
                statusAffix = StatusAffix.Assignment;
            }
            else
            {
                statusAffix = StatusAffix.None;
            }

            return statusAffix;
        }

        #endregion
    }
}
