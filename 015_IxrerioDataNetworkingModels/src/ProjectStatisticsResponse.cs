/*
 * Adds three project counts to BaseResponse: in progress, new assignments and completed.
 */
namespace Ixrerio.Data.NetworkingModels
{
	public class ProjectStatisticsResponse : BaseResponse
	{
		public int InProgressCount { get; set; }
		public int NewAssignmentsCount { get; set; }
		public int CompletedCount { get; set; }
	}
}
