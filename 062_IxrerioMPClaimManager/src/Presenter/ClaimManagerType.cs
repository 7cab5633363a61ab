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
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
		ActivityDiary,
		MergeDocuments,
	}
}
