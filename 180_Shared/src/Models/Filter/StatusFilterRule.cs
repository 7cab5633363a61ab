/*
 * Filter rule for a single ProjectStatus. Its Type sorts the status into the Active, Pending,
 * Completed, Closed or NoStatus bucket, DisplayName picks a translated label for it, and adding or
 * removing the rule switches that status on or off in the model.
 */
using Shared.Res;
using Jalterel.Core.Project;

namespace Shared.Models.Filter
{
    public class StatusFilterRule : FilterRule
    {
        public ProjectStatus Status { get; private set; }

        public StatusFilterRule(ProjectStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Maps each status to its bucket; for example Stale counts as Active and Archived as
        /// Closed. Failed, LockBroken, Unknown and any value not listed all give NoStatus.
        /// </summary>
        public static RuleType StatusRuleType(ProjectStatus status)
        {
            switch (status)
            {
                case ProjectStatus.New:
                case ProjectStatus.InProgress:
                case ProjectStatus.UnderReview:
                case ProjectStatus.Stale:
                    return RuleType.Active;
                case ProjectStatus.Pending:
                case ProjectStatus.LoadedForReview:
                    return RuleType.Pending;
                case ProjectStatus.Completed:
                case ProjectStatus.UploadSubmitted:
                    return RuleType.Completed;
                case ProjectStatus.Closed:
                case ProjectStatus.Archived:
                    return RuleType.Closed;
                case ProjectStatus.Unknown:
                case ProjectStatus.Failed:
                case ProjectStatus.LockBroken:
                    return RuleType.NoStatus;
                // Reached by statuses not named above, giving the same bucket as Unknown.
                default:
                    return RuleType.NoStatus;
            }
        }

        public override RuleType Type
        {
            get
            {
                // Computed from Status on every read, so CompareTo orders status rules by bucket
                // first and only then by label.
                return StatusRuleType(Status);
            }
        }

        public override string DisplayName {
            get
            {
                // UnderReview and Failed have no case here and take the default no-status label,
                // even though UnderReview sorts as Active.
                switch (Status)
                {
                    case ProjectStatus.New:
                        return RS.PR_ST_NEW;
                    case ProjectStatus.InProgress:
                        return RS.IN_PROGRESS;
                    case ProjectStatus.LoadedForReview:
                        return RS.PR_ST_QR_REVIEW;
                    case ProjectStatus.Pending:
                        return RS.PR_ST_PEND;
                    case ProjectStatus.Stale:
                        return RS.PR_ST_C_OUT;
                    case ProjectStatus.Completed:
                        return RS.COMPLETED;
                    case ProjectStatus.UploadSubmitted:
                        return RS.UPLOADED;
                    // Closed shows the PR_ST_REASGN label and Archived shows PR_ST_CLOSED, so the
                    // labels do not follow the enum names.
                    case ProjectStatus.Closed:
                        return RS.PR_ST_REASGN;
                    case ProjectStatus.Archived:
                        return RS.PR_ST_CLOSED;
                    case ProjectStatus.Unknown:
                        return RS.PR_ST_NO_STAT;
                    case ProjectStatus.LockBroken:
                        return RS.PR_ST_LOCKBROKEN;
                    default:
                        return RS.PR_ST_NO_STAT;
                }
            }
        }

        public override bool Equals(FilterRule rule)
        {
            // Matches only another StatusFilterRule with the same Status; other rule kinds give
            // null, which never equals a status.
            return (rule as StatusFilterRule)?.Status == Status;
        }

        public override void AddToModel(ProjectFilterModel model)
        {
            model.SetShowingStatus(Status, true);
        }

        public override void RemoveFromModel(ProjectFilterModel model)
        {
            model.SetShowingStatus(Status, false);
        }
    }
}
