/*
 * Holds one time interval's average costs for assignments, estimates and projects as an immutable
 * record. The constructor sets all four readonly fields once, and they cannot change afterwards.
 */
using System;

namespace Ixrerio.Search.Models.AggregationResults
{
    public class ProjectCostAverages
    {
        /// <summary>
        /// Start of the time bucket these averages cover; the end of the bucket is not stored here.
        /// </summary>
        public readonly DateTime StartOfInterval;

        public readonly double AverageAssignmentCost;
        public readonly double AverageEstimateCost;
        public readonly double AverageProjectCost;

        public ProjectCostAverages(
            DateTime startOfInterval,
            double averageAssignmentCost,
            double averageEstimateCost,
            double averageProjectCost)
        {
            StartOfInterval = startOfInterval;
            AverageAssignmentCost = averageAssignmentCost;
            AverageEstimateCost = averageEstimateCost;
            AverageProjectCost = averageProjectCost;
        }
    }
}
