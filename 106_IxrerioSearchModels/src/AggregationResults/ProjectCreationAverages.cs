/*
 * Immutable pair of average creation counts; the project average is worked out on each read rather
 * than stored.
 */
namespace Ixrerio.Search.Models.AggregationResults
{
    public class ProjectCreationAverages
    {
        public readonly double AverageAssignmentsCreated;
        public readonly double AverageEstimatesCreated;

        public double AverageProjectsCreated
        {
            // Sum of the two averages, e.g. 2.5 assignments plus 1.5 estimates gives 4.0 projects.
            get { return AverageAssignmentsCreated + AverageEstimatesCreated; }
        }

        public ProjectCreationAverages(
            double averageAssignmentsCreated,
            double averageEstimatesCreated)
        {
            AverageAssignmentsCreated = averageAssignmentsCreated;
            AverageEstimatesCreated = averageEstimatesCreated;
        }
    }
}
