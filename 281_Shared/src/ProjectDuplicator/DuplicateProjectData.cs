/*
 * Carries the outcome of a duplication: an error message or the new project's key.
 */
namespace Shared.ProjectDuplicator
{
	public class DuplicateProjectData
	{
		public string ErrorMessage { get; set; }
		public Ixrerio.Interface.ITables.EstimateKeyPlus EstKey { get; set; }
		public string ProfileCode { get; set; }
		public string ProjectCode { get; set; }
	}
}
