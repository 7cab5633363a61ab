namespace Ixrerio.MP.EWD.Presenter {
	/// <summary>
	/// Types of possible tabs to display in the claim information.
	/// </summary>
	public enum ClaimInfoChildType {
		/// <summary>
		/// For Admin Info page.
		/// </summary>
		AdminInfo,
		/// <summary>
		/// For appraisal form page.
		/// </summary>
		AppraisalForm,
		/// <summary>
		/// For coverage loss page.
		/// </summary>
		CoverageLoss,
		/// <summary>
		/// For parameters page.
		/// </summary>
		Parameters,
		/// <summary>
		/// For Claim correspondences page.
		/// </summary>
		ClaimCorrespondence,
		/// <summary>
		/// For Narrative Report page.
		/// </summary>
		NarrativeReport,
		/// <summary>
		/// For Xact Info.
		/// </summary>
		XactInfo,
		/// <summary>
		/// For Report management.
		/// </summary>
		ReportManagement,
		/// <summary>
		/// For Services Assignment and Referrals.
		/// </summary>
		AssignmentReferral
	}
}
