/*
 * Immutable creation counts for assignments and estimates in one interval. The project total is
 * worked out from them, so it always matches the two stored fields.
 */
using System;

namespace Ixrerio.Search.Models.AggregationResults
{
    public class ProjectCreationTotals
    {
        public readonly DateTime StartOfInterval;

        public readonly long TotalAssignmentsCreated;
        public readonly long TotalEstimatesCreated;

        public long TotalProjectsCreated
        {
            // Recomputed on every read, e.g. 3 assignments and 4 estimates give 7 projects.
            get { return TotalAssignmentsCreated + TotalEstimatesCreated; }
        }

        public ProjectCreationTotals(
            DateTime startOfInterval,
            long totalAssignmentsCreated,
            long totalEstimatesCreated)
        {
            StartOfInterval = startOfInterval;
            TotalAssignmentsCreated = totalAssignmentsCreated;
            TotalEstimatesCreated = totalEstimatesCreated;
        }
    }
}
