namespace Ixrerio.MP.ClaimManager.Presenter
{
	/// <summary>
	/// Names the claim manager report and form screens.
	/// </summary>
	public enum ClaimManagerType
	{
		LossRecap,
		ActivityReport,
		ClaimReports,
		FloodFormsAdministration,
		AgreedAppraisal,
		GaltavexReports,
		GaltavexForms,
		AssignmentReferral,
		PropertyInsight,
	}
}
